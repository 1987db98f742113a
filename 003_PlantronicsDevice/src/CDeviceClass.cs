/*
 * Declares the component's creatable COM class so .NET code can create it with new and call it
 * directly. ComImport with the Guid makes the runtime create the COM object from that class ID.
 * Every extern InternalCall member has no .NET body; the runtime forwards it to the matching COM
 * interface method. ComSourceInterfaces names IDeviceEvents as the interface the object raises
 * events through. Of the IDevice1 members, the device name, attach state, audio and ringer are
 * public on the class; the others are implemented explicitly and are reached after casting the
 * object to IDevice1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PlantronicsDevice {
    [ComSourceInterfaces("PlantronicsDevice.IDeviceEvents\0\0"), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("5A4D0BA9-741D-4BBA-AAF9-3DBA499C41EB"), ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class CDeviceClass : IDevice, CDevice, IDeviceEvents_Event, IDevice1 {
        /// <summary>
        /// The handler is marshaled as IDispatch, so any object passed here is exposed to the
        /// component through IDispatch.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AttachHandler(
            [In, MarshalAs(UnmanagedType.IDispatch)] object pDeviceHandler);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DetachHandler();
        /// <summary>
        /// These are explicit IDevice1 versions of the public methods, used when the object is
        /// called through an IDevice1 reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void PlantronicsDevice.IDevice1.AttachHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDeviceHandler);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void PlantronicsDevice.IDevice1.DetachHandler();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void PlantronicsDevice.IDevice1.ShutdownPNP();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void PlantronicsDevice.IDevice1.StartupPNP();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ShutdownPNP();
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartupPNP();

        public virtual extern bool AudioEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In][MethodImpl(MethodImplOptions.InternalCall)] set; }

        extern object PlantronicsDevice.IDevice1.AttachedHandler { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

        public virtual extern string DeviceName { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        extern string PlantronicsDevice.IDevice1.DevicePath { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        extern ushort PlantronicsDevice.IDevice1.FirmwareVersion { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern bool IsAttached { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern bool PlantronicsDevice.IDevice1.Mute { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern ushort PlantronicsDevice.IDevice1.ProductID { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Ringer is write-only, because IDevice1 declares only a setter for it.
        /// </summary>
        public virtual extern bool Ringer { [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern ushort PlantronicsDevice.IDevice1.VendorID { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern event IDeviceEvents_DeviceAttachedEventHandler DeviceAttached;
        public virtual extern event IDeviceEvents_DeviceDetachedEventHandler DeviceDetached;
        public virtual extern event IDeviceEvents_AudioEnabledChangedEventHandler AudioEnabledChanged;
        public virtual extern event IDeviceEvents_TalkPressedEventHandler TalkPressed;
        public virtual extern event IDeviceEvents_FlashPressedEventHandler FlashPressed;
        public virtual extern event IDeviceEvents_SmartPressedEventHandler SmartPressed;
        public virtual extern event IDeviceEvents_ButtonPressedEventHandler ButtonPressed;
        public virtual extern event IDeviceEvents_MuteChangedEventHandler MuteChanged;
    }
}
