/*
 * Turns .NET event subscriptions for the device events into COM connection-point advises and back
 * again. Each add_ method finds the connection point on first use, creates a fresh
 * IDeviceEvents_SinkHelper, advises it, records its cookie, sets the one delegate field for that
 * event and keeps the helper in a list. Each remove_ method finds the first helper that holds an
 * equal delegate for that event and unadvises it. When that was the last helper, it releases the
 * connection point and drops the list, so the next add starts over through Init. All adds and
 * removes lock on the provider instance, which serializes changes to the shared list and
 * connection point.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace PlantronicsDevice {
    internal sealed partial class IDeviceEvents_EventProvider : IDeviceEvents_Event, IDisposable {
        /// <summary>
        /// Set once by the constructor and kept for the provider's lifetime; Init asks it for the
        /// connection point each time one is needed again.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per successful add, in subscription order; it is null before the
        /// first add and again after the last helper is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means no live connection; the add_ methods test this field, not the list, to decide
        /// whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for the interface ID built from the byte array and starts
        /// a new empty helper list. If FindConnectionPoint throws, m_ConnectionPoint stays null and
        /// the add that called Init fails without advising anything.
        /// </summary>
        private void Init() {
            IConnectionPoint ppcp = null;
            Guid riid = new Guid(new byte[] { 0xd7, 0x1e, 0x1f, 0x8e, 0x52, 0x13, 0x88, 0x49, 0x9f, 0xec, 0x26, 0x7b, 0x3f, 0x29, 250, 0xad });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppcp);
            this.m_ConnectionPoint = ppcp;
            // Replacing the list here loses no helpers: Init runs only while m_ConnectionPoint is
            // null, and the remove methods set that field to null only together with the list.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Subscribes value through its own sink helper and its own advise connection. The other add_
        /// methods below do the same for their event and differ only in which delegate field they
        /// set. Adding the same delegate twice creates two helpers and two advises, so it is then
        /// called twice per event.
        /// Unsubscribes one registration of value; the other remove_ methods repeat this logic for
        /// their own delegate field. Nothing happens if no helper list exists or no helper holds an
        /// equal delegate. Only the first match is removed, so a delegate added twice needs two
        /// removes.
        /// </summary>
        public event IDeviceEvents_AudioEnabledChangedEventHandler AudioEnabledChanged {
            add {
                // Locking on the provider keeps concurrent adds and removes from racing on Init, the
                // list or the connection point; the finally releases the lock even when Advise throws.
                Monitor.Enter(this);
                try {
                    if (this.m_ConnectionPoint == null) {
                        this.Init();
                    }
                    IDeviceEvents_SinkHelper element = new IDeviceEvents_SinkHelper();
                    // Advise registers the helper with the COM object and returns the cookie needed to
                    // unregister it. If Advise throws, the helper is never stored and no delegate is
                    // set.
                    this.m_ConnectionPoint.Advise(element, out element.m_dwCookie);
                    // The delegate is set only after Advise returns, so an event the component raises
                    // in between reaches a helper with a null field and is dropped.
                    element.m_AudioEnabledChangedDelegate = value;
                    // The helper is kept in the list so the matching remove method can find it by
                    // delegate and recover its cookie.
                    this.m_aEventSinkHelpers.Add(element);
                } finally {
                    Monitor.Exit(this);
                }
            }
            remove {
                Monitor.Enter(this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        // count is read before any removal, so the later count > 1 test asks whether
                        // other helpers remain. With three helpers, count is 3, one is removed, two
                        // remain and the connection point is kept. With one helper, count is 1 and the
                        // connection is torn down.
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IDeviceEvents_SinkHelper helper = (IDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Delegate.Equals compares the target and the method, so a new
                                // delegate that wraps the same method on the same object matches the
                                // stored one.
                                if (helper.m_AudioEnabledChangedDelegate != null && helper.m_AudioEnabledChangedDelegate.Equals(value)) {
                                    // The helper leaves the list before Unadvise runs; if Unadvise
                                    // throws, the helper stays out of the list and the exception
                                    // leaves after the lock is released.
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count > 1) {
                                        // The loop must end right after RemoveAt, because the list has
                                        // shifted and count no longer matches it.
                                        break;
                                    }
                                    // The last helper is gone, so the runtime wrapper's reference to
                                    // the connection point is released and both fields are set to
                                    // null; the next add_ call then runs Init again.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            } while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit(this);
                }
            }
        }

        public event IDeviceEvents_ButtonPressedEventHandler ButtonPressed {
            add {
                Monitor.Enter(this);
                try {
                    if (this.m_ConnectionPoint == null) {
                        this.Init();
                    }
                    IDeviceEvents_SinkHelper element = new IDeviceEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(element, out element.m_dwCookie);
                    // Only the ButtonPressed field is filled, so this helper forwards button events
                    // and returns at once from every other callback.
                    element.m_ButtonPressedDelegate = value;
                    this.m_aEventSinkHelpers.Add(element);
                } finally {
                    Monitor.Exit(this);
                }
            }
            remove {
                Monitor.Enter(this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IDeviceEvents_SinkHelper helper = (IDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Helpers created for other events have a null ButtonPressed field and
                                // are skipped.
                                if (helper.m_ButtonPressedDelegate != null && helper.m_ButtonPressedDelegate.Equals(value)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count > 1) {
                                        break;
                                    }
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            } while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit(this);
                }
            }
        }

        public event IDeviceEvents_DeviceAttachedEventHandler DeviceAttached {
            add {
                Monitor.Enter(this);
                try {
                    if (this.m_ConnectionPoint == null) {
                        this.Init();
                    }
                    IDeviceEvents_SinkHelper element = new IDeviceEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(element, out element.m_dwCookie);
                    // Only the DeviceAttached field is filled; the helper's other callbacks find null
                    // and do nothing.
                    element.m_DeviceAttachedDelegate = value;
                    this.m_aEventSinkHelpers.Add(element);
                } finally {
                    Monitor.Exit(this);
                }
            }
            remove {
                Monitor.Enter(this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IDeviceEvents_SinkHelper helper = (IDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Matching uses only the DeviceAttached field, so removing a
                                // DeviceAttached handler never touches helpers subscribed to other
                                // events, even if they hold the same delegate object.
                                if (helper.m_DeviceAttachedDelegate != null && helper.m_DeviceAttachedDelegate.Equals(value)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count > 1) {
                                        break;
                                    }
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            } while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit(this);
                }
            }
        }

        public event IDeviceEvents_DeviceDetachedEventHandler DeviceDetached {
            add {
                Monitor.Enter(this);
                try {
                    if (this.m_ConnectionPoint == null) {
                        this.Init();
                    }
                    IDeviceEvents_SinkHelper element = new IDeviceEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(element, out element.m_dwCookie);
                    element.m_DeviceDetachedDelegate = value;
                    this.m_aEventSinkHelpers.Add(element);
                } finally {
                    Monitor.Exit(this);
                }
            }
            remove {
                Monitor.Enter(this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IDeviceEvents_SinkHelper helper = (IDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                if (helper.m_DeviceDetachedDelegate != null && helper.m_DeviceDetachedDelegate.Equals(value)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count > 1) {
                                        break;
                                    }
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            } while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit(this);
                }
            }
        }

        public event IDeviceEvents_FlashPressedEventHandler FlashPressed {
            add {
                Monitor.Enter(this);
                try {
                    if (this.m_ConnectionPoint == null) {
                        this.Init();
                    }
                    IDeviceEvents_SinkHelper element = new IDeviceEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(element, out element.m_dwCookie);
                    // FlashPressed handlers receive the button number exactly as the component
                    // passes it; the helper does not change it.
                    element.m_FlashPressedDelegate = value;
                    this.m_aEventSinkHelpers.Add(element);
                } finally {
                    Monitor.Exit(this);
                }
            }
            remove {
                Monitor.Enter(this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IDeviceEvents_SinkHelper helper = (IDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // A null field marks a helper that belongs to another event and is
                                // skipped; because Equals on a stored delegate is false for null,
                                // passing a null value removes nothing.
                                if (helper.m_FlashPressedDelegate != null && helper.m_FlashPressedDelegate.Equals(value)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count > 1) {
                                        break;
                                    }
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            } while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit(this);
                }
            }
        }

        public event IDeviceEvents_MuteChangedEventHandler MuteChanged {
            add {
                Monitor.Enter(this);
                try {
                    if (this.m_ConnectionPoint == null) {
                        this.Init();
                    }
                    IDeviceEvents_SinkHelper element = new IDeviceEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(element, out element.m_dwCookie);
                    element.m_MuteChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(element);
                } finally {
                    Monitor.Exit(this);
                }
            }
            remove {
                Monitor.Enter(this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IDeviceEvents_SinkHelper helper = (IDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Only this one match is unadvised; any other helper holding the same
                                // MuteChanged delegate stays advised and keeps forwarding.
                                if (helper.m_MuteChangedDelegate != null && helper.m_MuteChangedDelegate.Equals(value)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count > 1) {
                                        break;
                                    }
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            } while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit(this);
                }
            }
        }

        public event IDeviceEvents_SmartPressedEventHandler SmartPressed {
            add {
                Monitor.Enter(this);
                try {
                    if (this.m_ConnectionPoint == null) {
                        this.Init();
                    }
                    IDeviceEvents_SinkHelper element = new IDeviceEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(element, out element.m_dwCookie);
                    element.m_SmartPressedDelegate = value;
                    this.m_aEventSinkHelpers.Add(element);
                } finally {
                    Monitor.Exit(this);
                }
            }
            remove {
                Monitor.Enter(this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IDeviceEvents_SinkHelper helper = (IDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                if (helper.m_SmartPressedDelegate != null && helper.m_SmartPressedDelegate.Equals(value)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count > 1) {
                                        break;
                                    }
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            } while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit(this);
                }
            }
        }

        public event IDeviceEvents_TalkPressedEventHandler TalkPressed {
            add {
                Monitor.Enter(this);
                try {
                    if (this.m_ConnectionPoint == null) {
                        this.Init();
                    }
                    IDeviceEvents_SinkHelper element = new IDeviceEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(element, out element.m_dwCookie);
                    // As in the other add_ methods, the cookie is stored before the delegate, so any
                    // helper a remove can find by delegate already carries its cookie.
                    element.m_TalkPressedDelegate = value;
                    this.m_aEventSinkHelpers.Add(element);
                } finally {
                    Monitor.Exit(this);
                }
            }
            remove {
                Monitor.Enter(this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IDeviceEvents_SinkHelper helper = (IDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                if (helper.m_TalkPressedDelegate != null && helper.m_TalkPressedDelegate.Equals(value)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count > 1) {
                                        break;
                                    }
                                    // This is the same teardown as in the other remove_ methods;
                                    // afterwards m_aEventSinkHelpers is null, so later removes return
                                    // at once until an add calls Init.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            } while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Runs the cleanup, then GC.SuppressFinalize tells the garbage collector not to run it
        /// again from the finalizer.
        /// </summary>
        public void Dispose() {
            this.Cleanup();
            GC.SuppressFinalize(this);
        }

        ~IDeviceEvents_EventProvider() {
            this.Cleanup();
        }

        /// <summary>
        /// Unadvises every sink helper still registered and releases the connection point, so the
        /// component holds no sink of this provider afterwards.
        /// </summary>
        private void Cleanup() {
            Monitor.Enter(this);
            try {
                if (this.m_ConnectionPoint != null) {
                    foreach (IDeviceEvents_SinkHelper helper in this.m_aEventSinkHelpers) {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            } catch (Exception) {
                // The component may already be gone; there is nothing left to release then.
            } finally {
                this.m_ConnectionPoint = null;
                this.m_aEventSinkHelpers = null;
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Casts the component's object to IConnectionPointContainer, which throws
        /// InvalidCastException if the object does not support that interface. The connection point
        /// is not looked up until the first add.
        /// </summary>
        public IDeviceEvents_EventProvider(object comObject) {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)comObject;
        }
    }
}
