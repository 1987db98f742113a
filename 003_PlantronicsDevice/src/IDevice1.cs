/*
 * Extends the base interface with the device's identity, audio, mute, ringer and handler
 * properties. COM interop does not carry inherited members into a ComImport interface's vtable, so
 * the four IDevice methods are redeclared first with new, in the same order, and the property
 * accessors follow in slot order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PlantronicsDevice {
    [ComImport]
    [Guid("90A7FF12-39F5-4FEB-ABC7-9496E31B92F9"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDevice1 : IDevice {
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        new void AttachHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDeviceHandler);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        new void DetachHandler();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        new void ShutdownPNP();
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        new void StartupPNP();
        /// <summary>
        /// AudioEnabled is the only property here with both a getter and a setter.
        /// </summary>
        [DispId(3)]
        bool AudioEnabled { [MethodImpl(MethodImplOptions.InternalCall)][DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(3)] [param: In] set; }
        [DispId(10)]
        object AttachedHandler { [DispId(10), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(105)]
        string DeviceName { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] [DispId(105)] get; }
        [DispId(5)]
        string DevicePath { [MethodImpl(MethodImplOptions.InternalCall)][DispId(5)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(104)]
        ushort FirmwareVersion { [MethodImpl(MethodImplOptions.InternalCall)][DispId(104)] get; }
        [DispId(6)]
        bool IsAttached { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// 0x65 is 101, the same DispId the getter uses, so both attributes name one member;
        /// ProductID (103 and 0x67) and VendorID (0x66, which is 102) follow the same pattern.
        /// </summary>
        [DispId(0x65)]
        bool Mute { [MethodImpl(MethodImplOptions.InternalCall)][DispId(101)] get; }
        [DispId(103)]
        ushort ProductID { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Ringer has only a setter, so its value can be written but never read back through this
        /// interface.
        /// </summary>
        [DispId(4)]
        bool Ringer { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }
        [DispId(0x66)]
        ushort VendorID { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
