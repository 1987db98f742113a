/*
 * Receives the device's COM event callbacks and passes each one on to a .NET delegate.
 * IDeviceEvents_EventProvider creates one helper per subscription, advises it on the component's
 * connection point, stores the returned cookie in m_dwCookie and sets exactly one delegate field.
 * Every callback then checks only its own field, so a helper built for one event ignores all the
 * others.
 */
namespace PlantronicsDevice
{
    /// <summary>
    /// ClassInterface None stops the runtime from generating a class interface, so COM callers
    /// reach this object only through the interfaces it implements.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class IDeviceEvents_SinkHelper : IDeviceEvents
    {
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise; the provider hands it back to Unadvise to
        /// end this helper's subscription, and it is 0 until the provider assigns it.
        /// </summary>
        public int m_dwCookie;
        public IDeviceEvents_AudioEnabledChangedEventHandler m_AudioEnabledChangedDelegate;
        public IDeviceEvents_ButtonPressedEventHandler m_ButtonPressedDelegate;
        public IDeviceEvents_DeviceAttachedEventHandler m_DeviceAttachedDelegate;
        public IDeviceEvents_DeviceDetachedEventHandler m_DeviceDetachedDelegate;
        public IDeviceEvents_FlashPressedEventHandler m_FlashPressedDelegate;
        public IDeviceEvents_MuteChangedEventHandler m_MuteChangedDelegate;
        public IDeviceEvents_SmartPressedEventHandler m_SmartPressedDelegate;
        public IDeviceEvents_TalkPressedEventHandler m_TalkPressedDelegate;

        /// <summary>
        /// The constructor is internal, so only code in this assembly, such as the event provider,
        /// creates helpers; every delegate starts null, so a callback that arrives before the
        /// provider assigns one is dropped.
        /// </summary>
        internal IDeviceEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_DeviceAttachedDelegate = null;
            this.m_DeviceDetachedDelegate = null;
            this.m_AudioEnabledChangedDelegate = null;
            this.m_TalkPressedDelegate = null;
            this.m_FlashPressedDelegate = null;
            this.m_SmartPressedDelegate = null;
            this.m_ButtonPressedDelegate = null;
            this.m_MuteChangedDelegate = null;
        }

        public void AudioEnabledChanged(object pSender, bool Enabled)
        {
            // The field is copied to a local before the null test, so the delegate cannot turn
            // null between the test and the call.
            IDeviceEvents_AudioEnabledChangedEventHandler handler = this.m_AudioEnabledChangedDelegate;
            if (handler != null)
            {
                handler(pSender, Enabled);
            }
        }

        public void ButtonPressed(object pSender, Button key)
        {
            // A helper made for any other event has a null ButtonPressed field, so the Button
            // value goes nowhere from that helper.
            IDeviceEvents_ButtonPressedEventHandler handler = this.m_ButtonPressedDelegate;
            if (handler != null)
            {
                handler(pSender, key);
            }
        }

        public void DeviceAttached(object pSender)
        {
            IDeviceEvents_DeviceAttachedEventHandler handler = this.m_DeviceAttachedDelegate;
            if (handler != null)
            {
                handler(pSender);
            }
        }

        public void DeviceDetached(object pSender)
        {
            IDeviceEvents_DeviceDetachedEventHandler handler = this.m_DeviceDetachedDelegate;
            if (handler != null)
            {
                handler(pSender);
            }
        }

        public void FlashPressed(object pSender, int nButton)
        {
            IDeviceEvents_FlashPressedEventHandler handler = this.m_FlashPressedDelegate;
            if (handler != null)
            {
                handler(pSender, nButton);
            }
        }

        public void MuteChanged(object pSender, bool isMute)
        {
            IDeviceEvents_MuteChangedEventHandler handler = this.m_MuteChangedDelegate;
            if (handler != null)
            {
                handler(pSender, isMute);
            }
        }

        public void SmartPressed(object pSender)
        {
            IDeviceEvents_SmartPressedEventHandler handler = this.m_SmartPressedDelegate;
            if (handler != null)
            {
                handler(pSender);
            }
        }

        public void TalkPressed(object pSender)
        {
            IDeviceEvents_TalkPressedEventHandler handler = this.m_TalkPressedDelegate;
            if (handler != null)
            {
                handler(pSender);
            }
        }
    }
}
