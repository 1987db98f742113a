/*
 * Declares the COM contracts a .NET caller uses to work with a headset runtime object.
 * IDeviceHandler and its extension IDeviceHandler1 are called into to attach, detach, read
 * identity and set audio and ringer state. IDeviceEvents, IDeviceHandlerEvents, IPNPWatcherEvents
 * and IPowerWatcherEvents are callback contracts that the COM side invokes on a sink. None of the
 * members has a .NET body: the runtime routes each call through the COM object, either by vtable
 * slot or by IDispatch::Invoke with the DispId. Because matching is by slot or DispId rather than
 * by name, member order and DispId values must stay as declared.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PlantronicsDevice
{

    /// <summary>
    /// Callback contract for attach, detach, audio, button and mute events. It is IDispatch-only,
    /// so each callback is matched purely by DispId. Renaming a method is harmless, but changing a
    /// DispId stops that handler from being invoked. Ids run 1 to 7, then jump to 101 for
    /// MuteChanged, which is the same id the Mute property uses on IDeviceHandler.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("8E1F1ED7-1352-4988-9FEC-267B3F29FAAD"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDeviceEvents
    {
        /// <param name="pSender">[in] IDispatch*</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void DeviceAttached([In, MarshalAs(UnmanagedType.IDispatch)] object pSender);

        /// <param name="pSender">[in] IDispatch*</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void DeviceDetached([In, MarshalAs(UnmanagedType.IDispatch)] object pSender);

        /// <param name="pSender">[in] IDispatch*</param>
        /// <param name="bAudioEnabled">[in] VARIANT_BOOL</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void AudioEnabledChanged([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] bool bAudioEnabled);

        /// <param name="pSender">[in] IDispatch*</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        void TalkPressed([In, MarshalAs(UnmanagedType.IDispatch)] object pSender);

        /// <param name="pSender">[in] IDispatch*</param>
        /// <param name="nButton">[in] int</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        void FlashPressed([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] int nButton);

        /// <param name="pSender">[in] IDispatch*</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        void SmartPressed([In, MarshalAs(UnmanagedType.IDispatch)] object pSender);

        /// <param name="pSender">[in] IDispatch*</param>
        /// <param name="Button">[in] Button</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        void ButtonPressed([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] Button Button);

        /// <param name="pSender">[in] IDispatch*</param>
        /// <param name="bMute">[in] VARIANT_BOOL</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(101)]
        void MuteChanged([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] bool bMute);
    }

    /// <summary>
    /// Each delegate below repeats the parameter list of one IDeviceEvents method, marshaling
    /// attributes included, so a .NET handler for that single event has a matching shape.
    /// ComVisible(false) keeps these delegates hidden from COM clients.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDeviceEvents_AudioEnabledChangedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] bool bAudioEnabled);

    /// <summary>
    /// Detach and attach handlers receive only pSender, marshaled as an IDispatch object, with no
    /// other payload.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDeviceEvents_DeviceDetachedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pSender);

    [ComVisible(false)]
    public delegate void IDeviceEvents_DeviceAttachedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pSender);

    /// <summary>
    /// nButton arrives as a plain int, and nothing here checks or limits its range.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDeviceEvents_FlashPressedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] int nButton);

    [ComVisible(false)]
    public delegate void IDeviceEvents_TalkPressedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pSender);

    /// <summary>
    /// Button is passed through as its declared type, with no conversion or validation at this
    /// boundary.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDeviceEvents_ButtonPressedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] Button Button);

    /// <summary>
    /// bMute arrives as VARIANT_BOOL: 0 becomes false and any other value, normally VARIANT_TRUE
    /// (-1), becomes true.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDeviceEvents_MuteChangedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] bool bMute);

    [ComVisible(false)]
    public delegate void IDeviceEvents_SmartPressedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pSender);

    /// <summary>
    /// Interface the caller invokes on the device object. It has no InterfaceType attribute, so it
    /// defaults to InterfaceIsDual, and early-bound calls use vtable slots in declaration order.
    /// Inserting, removing or reordering members shifts every later slot and calls the wrong COM
    /// method. No member uses PreserveSig, so a failing HRESULT is thrown as a COMException rather
    /// than returned.
    /// </summary>
    [ComImport, Guid("B934BCFE-0114-4897-851D-F9CB6BB7FE15"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDeviceHandler
    {
        /// <summary>
        /// _Initialize Method
        /// </summary>
        /// <param name="bstrDevicePath">[in] BSTR</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void _Initialize([In, MarshalAs(UnmanagedType.BStr)] string bstrDevicePath);

        /// <summary>
        /// Attach Method
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void Attach();

        /// <summary>
        /// Detach Method
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void Detach();

        /// <summary>
        /// IsAttached Property
        /// </summary>
        [DispId(4)]
        bool IsAttached
        {
            // A bool with no MarshalAs is marshaled as VARIANT_BOOL in COM interop, so any nonzero
            // value reads as true.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(4)]
            get;
        }

        /// <summary>
        /// DevicePath Property
        /// </summary>
        [DispId(5)]
        string DevicePath
        {
            // The returned BSTR is converted into a managed string, and a null BSTR comes back as
            // null.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// AudioEnabled Property
        /// </summary>
        [DispId(6)]
        bool AudioEnabled
        {
            // AudioEnabled is the only read-write property on this interface. Its getter and
            // setter share DispId 6 and differ only in invoke kind (property get versus put).
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(6)]
            get;

            // The setter returns nothing, so a refused change surfaces only as a COMException. The
            // event interfaces carry a matching AudioEnabledChanged callback with the same bool
            // payload.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(6)]
            [param: In]
            set;
        }

        /// <summary>
        /// Ringer Property
        /// </summary>
        [DispId(7)]
        bool Ringer
        {
            // Ringer declares only a setter, so its current state cannot be read back through this
            // interface.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(7)]
            [param: In]
            set;
        }

        /// <summary>
        /// Mute Property
        /// </summary>
        [DispId(101)]
        bool Mute
        {
            // Only a getter is declared for Mute. It shares DispId 101 with the MuteChanged
            // callbacks on both event interfaces.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(101)]
            get;
        }

        /// <summary>
        /// VendorID Property
        /// </summary>
        [DispId(102)]
        ushort VendorID
        {
            // ushort limits the value to 0–65535, the width of a USB vendor ID. For example, a raw
            // 0x1234 reads back as 4660.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(102)]
            get;
        }

        /// <summary>
        /// ProductID Property
        /// </summary>
        [DispId(103)]
        ushort ProductID
        {
            // ProductID has the same 16-bit range as VendorID.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(103)]
            get;
        }

        /// <summary>
        /// FirmwareVersion Property
        /// </summary>
        [DispId(104)]
        ushort FirmwareVersion
        {
            // FirmwareVersion arrives as one 16-bit number, and this interface does not split it
            // into parts.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(104)]
            get;
        }

        /// <summary>
        /// ProductString Property
        /// </summary>
        [DispId(105)]
        string ProductString
        {
            // ProductString is returned as a BSTR and converted the same way as DevicePath, null
            // included.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary>
    /// Second callback contract with the same payloads as IDeviceEvents minus attach and detach.
    /// Its DispIds restart at 1: AudioEnabledChanged is 1 here and 3 there, and TalkPressed is 2
    /// here against 4 there. Because dispatch is by DispId, the same method name maps to different
    /// ids in the two interfaces. A sink must therefore be built for the interface it is actually
    /// connected to. Only MuteChanged keeps 101 in both.
    /// </summary>
    [ComImport, Guid("50D22AF9-DFAB-44D6-80FF-9E67379E6B7E"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDeviceHandlerEvents
    {
        /// <param name="pSender">[in] IDispatch*</param>
        /// <param name="bAudioEnabled">[in] VARIANT_BOOL</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void AudioEnabledChanged([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] bool bAudioEnabled);

        /// <param name="pSender">[in] IDispatch*</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void TalkPressed([In, MarshalAs(UnmanagedType.IDispatch)] object pSender);

        /// <param name="pSender">[in] IDispatch*</param>
        /// <param name="nButton">[in] int</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void FlashPressed([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] int nButton);

        /// <param name="pSender">[in] IDispatch*</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        void SmartPressed([In, MarshalAs(UnmanagedType.IDispatch)] object pSender);

        /// <param name="pSender">[in] IDispatch*</param>
        /// <param name="Button">[in] Button</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        void ButtonPressed([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] Button Button);

        /// <param name="pSender">[in] IDispatch*</param>
        /// <param name="bMute">[in] VARIANT_BOOL</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(101)]
        void MuteChanged([In, MarshalAs(UnmanagedType.IDispatch)] object pSender, [In] bool bMute);
    }

    /// <summary>
    /// Extends IDeviceHandler with AudioEnabledWait. COM interop does not lay out inherited
    /// interface members in the derived vtable. Every base member is therefore redeclared with new,
    /// in the same order and with the same DispIds, before the added property. Dropping or
    /// reordering these lines shifts AudioEnabledWait's slot. Casting a COM object to this
    /// interface performs a QueryInterface for its GUID and throws InvalidCastException if the
    /// object does not support it.
    /// </summary>
    [ComImport, Guid("FB960475-E8C6-42A2-9C73-5BE674816A5A"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDeviceHandler1 : IDeviceHandler
    {
        /// <summary>
        /// _Initialize Method
        /// </summary>
        /// <param name="bstrDevicePath">[in] BSTR</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        new void _Initialize([In, MarshalAs(UnmanagedType.BStr)] string bstrDevicePath);

        /// <summary>
        /// Attach Method
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        new void Attach();

        /// <summary>
        /// Detach Method
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        new void Detach();

        /// <summary>
        /// IsAttached Property
        /// </summary>
        [DispId(4)]
        new bool IsAttached
        {
            // From here to ProductString, each redeclaration must mirror the base member exactly,
            // so that slots 1 through 10 line up with IDeviceHandler.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(4)]
            get;
        }

        /// <summary>
        /// DevicePath Property
        /// </summary>
        [DispId(5)]
        new string DevicePath
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// AudioEnabled Property
        /// </summary>
        [DispId(6)]
        new bool AudioEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(6)]
            get;

            // The setter keeps DispId 6 and the In parameter attribute of the base declaration.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(6)]
            [param: In]
            set;
        }

        /// <summary>
        /// Ringer Property
        /// </summary>
        [DispId(7)]
        new bool Ringer
        {
            // As in the base interface, Ringer stays write-only.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(7)]
            [param: In]
            set;
        }

        /// <summary>
        /// Mute Property
        /// </summary>
        [DispId(101)]
        new bool Mute
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(101)]
            get;
        }

        /// <summary>
        /// VendorID Property
        /// </summary>
        [DispId(102)]
        new ushort VendorID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(102)]
            get;
        }

        /// <summary>
        /// ProductID Property
        /// </summary>
        [DispId(103)]
        new ushort ProductID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(103)]
            get;
        }

        /// <summary>
        /// FirmwareVersion Property
        /// </summary>
        [DispId(104)]
        new ushort FirmwareVersion
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(104)]
            get;
        }

        /// <summary>
        /// ProductString Property
        /// </summary>
        [DispId(105)]
        new string ProductString
        {
            // ProductString is the last base slot, so AudioEnabledWait must follow it to remain
            // the first added member.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// AudioEnabledWait Property
        /// </summary>
        [DispId(8)]
        bool AudioEnabledWait
        {
            // AudioEnabledWait takes DispId 8, the next id after Ringer's 7. Only a setter is
            // declared, so callers cannot read the value back.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(8)]
            [param: In]
            set;
        }
    }

    /// <summary>
    /// Callback contract for plug-and-play changes, dispatched by DispId like the device event
    /// interfaces. DeviceInserted and DeviceRemoved pass a device instance ID as a BSTR, which
    /// arrives as a managed string or null. QueryChangeConfig carries no arguments and returns
    /// nothing.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("E857EE59-662A-4706-9348-09CFCBD5943D")]
    public interface IPNPWatcherEvents
    {
        /// <summary>
        /// DeviceInserted Method
        /// </summary>
        /// <param name="bstrDeviceInstanceID">[in] BSTR</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void DeviceInserted([In, MarshalAs(UnmanagedType.BStr)] string bstrDeviceInstanceID);

        /// <summary>
        /// DeviceRemoved Method
        /// </summary>
        /// <param name="bstrDeviceInstanceID">[in] BSTR</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void DeviceRemoved([In, MarshalAs(UnmanagedType.BStr)] string bstrDeviceInstanceID);

        /// <summary>
        /// QueryChangeConfig Method
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void QueryChangeConfig();
    }

    /// <summary>
    /// Callback contract for power transitions. Suspending and Resuming take no arguments, so a
    /// sink learns only which of the two occurred.
    /// </summary>
    [ComImport, Guid("2A9388FB-B533-4D88-91BA-0132F324832B"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPowerWatcherEvents
    {
        /// <summary>
        /// Suspending Method
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void Suspending();

        /// <summary>
        /// Resuming Method
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void Resuming();
    }
}
