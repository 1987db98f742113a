/*
 * Declares the component's base dual interface, which can be called through its vtable or by
 * DispId. In a ComImport interface the declaration order fixes the vtable slots, so these members
 * must stay in this order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PlantronicsDevice {
    [Guid("230E904A-3A59-49BC-9C7B-217541ECD8E4"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IDevice {
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        void AttachHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDeviceHandler);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        void DetachHandler();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void ShutdownPNP();
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void StartupPNP();
    }
}
