/*
 * The Module1 members that its code uses and the decompiled file does not declare: the core's
 * managers that it keeps, and the core's own functions that it calls. Their types are those of
 * their uses. EndpointControl sets mediaManager when it starts the core.
 */
internal partial class Module1 {
	/// <summary>The core's media manager, which EnableAudioDx and DisableAudioDx switch.</summary>
	internal static unsafe cpcom.MediaManager* mediaManager;
	/// <summary>The core's database manager, which the address, port and password setters write into.</summary>
	internal static unsafe cpcom.DBManager* abk;
	/// <summary>The media manager whose name GetRxRtcpHostName gives.</summary>
	internal static unsafe cpcom.MediaManager* abi;

	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "bqw", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe void bqw(EAL.EALEvent_t* evt);
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "bkx", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe void bkx(CallaTor.IT8602.EAL.HelpManager* manager);
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "blc", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe int blc(ComPointer* pointer, _GUID* clsid, IUnknown* pOuter, uint dwClsContext);
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "blz", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern void blz();
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "blx", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern void blx();
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "bpc", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern void bpc();
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "bpe", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe EAL.EALCommand_t** bpe(std.Allocator* allocator, uint count);
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "bui", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe uint bui(EAL.EALUDP_t* udp, void* param);
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "buq", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe uint buq(uint character, sbyte* buffer, uint bufferSize);
}
