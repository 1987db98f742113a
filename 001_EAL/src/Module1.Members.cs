/*
 * Module1's fields for the core's managers it keeps, and the core's own functions that its helpers
 * call. EndpointControl sets mediaManager when it starts the core.
 */
internal partial class Module1 {
	/// <summary>The core's media manager, which EnableAudioDx and DisableAudioDx switch.</summary>
	internal static unsafe cpcom.MediaManager* mediaManager;
	/// <summary>The core's database manager, which the address, port and password setters write into.</summary>
	internal static unsafe cpcom.DBManager* dbManager;
	/// <summary>The media manager whose RTCP host name CopyDescriptionFiltered copies.</summary>
	internal static unsafe cpcom.MediaManager* descriptionMediaManager;

	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "RaiseEvent", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe void RaiseEvent(EAL.EALEvent_t* evt);
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "ReleaseLastReference", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe void ReleaseLastReference(CallaTor.IT8602.EAL.HelpManager* manager);
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "CreateInstance", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe int CreateInstance(ComPointer* pointer, _GUID* clsid, IUnknown* pOuter, uint dwClsContext);
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "blz", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern void blz();
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "blx", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern void blx();
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "ReportLengthError", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern void ReportLengthError();
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "Allocate", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe EAL.EALCommand_t** Allocate(std.Allocator* allocator, uint count);
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "RunUdpThread", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe uint RunUdpThread(EAL.EALUDP_t* udp, void* param);
	[System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "EncodeCharacter", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern unsafe uint EncodeCharacter(uint character, sbyte* buffer, uint bufferSize);
}
