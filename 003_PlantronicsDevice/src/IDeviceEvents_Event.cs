/*
 * The .NET event view of IDeviceEvents: one event per callback, with the delegate types of
 * Interop.PlantronicsDevice.cs. ComEventInterface names IDeviceEvents_EventProvider, which turns
 * each subscription into a connection-point advise on the component.
 */
using System.Runtime.InteropServices;

namespace PlantronicsDevice {
    [ComEventInterface(typeof(IDeviceEvents), typeof(IDeviceEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface IDeviceEvents_Event {
        event IDeviceEvents_DeviceAttachedEventHandler DeviceAttached;
        event IDeviceEvents_DeviceDetachedEventHandler DeviceDetached;
        event IDeviceEvents_AudioEnabledChangedEventHandler AudioEnabledChanged;
        event IDeviceEvents_TalkPressedEventHandler TalkPressed;
        event IDeviceEvents_FlashPressedEventHandler FlashPressed;
        event IDeviceEvents_SmartPressedEventHandler SmartPressed;
        event IDeviceEvents_ButtonPressedEventHandler ButtonPressed;
        event IDeviceEvents_MuteChangedEventHandler MuteChanged;
    }
}
