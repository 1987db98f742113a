/*
 * The coclass interface of the component: it carries the default interface's Guid, and CoClass
 * makes `new CDevice()` create a CDeviceClass. It joins the methods of IDevice with the events of
 * IDeviceEvents_Event.
 */
using System.Runtime.InteropServices;

namespace PlantronicsDevice {
    [ComImport, Guid("230E904A-3A59-49BC-9C7B-217541ECD8E4"), CoClass(typeof(CDeviceClass))]
    public interface CDevice : IDevice, IDeviceEvents_Event {
    }
}
