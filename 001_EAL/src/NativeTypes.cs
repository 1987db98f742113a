/*
 * The native types that Module1 and EndpointControl point at. They live in the core (cpcom), the C++
 * runtime and Windows, and the managed code only passes their addresses on, so each is an empty
 * struct here in the namespace the code names.
 */
namespace cpcom
{
	/// <summary>
	/// Each struct here is empty, so C# gives it a size of one byte: a pointer to it may be stored
	/// and passed on, but never dereferenced, indexed or stepped with pointer arithmetic, which
	/// would move by that byte rather than by the native size.
	/// </summary>
	internal struct CmdHandler { }
	internal struct ConnManager { }
	internal struct DBManager { }
	/// <summary>
	/// Module1.CreateTPcore returns an ITPcore pointer, from which Module1.GetMediaManager takes
	/// the MediaManager that EndpointControl keeps and stores in Module1.mediaManager.
	/// </summary>
	internal struct ITPcore { }
	internal struct MediaManager { }
}

namespace std
{
	internal struct AllocatorRef { }
	internal struct ConstVectorIterator { }
	internal struct IteratorBase { }
	internal struct UShortString { }
	internal struct WString { }
	/// <summary>
	/// Module1.Allocate takes an Allocator pointer and returns pointers to EALCommand_t pointers.
	/// </summary>
	internal struct Allocator { }
	internal struct String { }
	internal struct Vector { }
	internal struct VectorIterator { }
	internal struct _Container_base { }
	internal struct _Iterator_base { }
	internal struct _Range_checked_iterator_tag { }
	internal struct _Scalar_ptr_iterator_tag { }
	internal struct _Unchanged_checked_iterator_base_type_tag { }
	internal struct _Undefined_move_tag { }
	internal struct exception { }
	internal struct logic_error { }
	internal struct random_access_iterator_tag { }
	internal struct runtime_error { }
}

namespace EAL
{
	internal struct EALApi_t { }
	internal struct EALAudioDeviceEvent_t { }
	internal struct EALCommand_t { }
	internal struct EALConfigInfoEvent_t { }
	internal struct EALDisplayEvent_t { }
	/// <summary>
	/// RaiseEvent takes a pointer to this event, and RunUdpThread takes one to EALUDP_t.
	/// </summary>
	internal struct EALEvent_t { }
	internal struct EALGetDbgInfoEvent_t { }
	internal struct EALInfoEvent_t { }
	internal struct EALInvalidGetConfigEvent_t { }
	internal struct EALInvalidGetStatusEvent_t { }
	internal struct EALInvalidSetConfigEvent_t { }
	internal struct EALIsConfigEvent_t { }
	internal struct EALKeyCommand_t { }
	internal struct EALLampEvent_t { }
	internal struct EALMediaEvent_t { }
	internal struct EALProgressEvent_t { }
	internal struct EALStatusInfoEvent_t { }
	internal struct EALToneEvent_t { }
	internal struct EALUDP_t { }
	internal struct EALValidSetConfigEvent_t { }
}

namespace CallaTor.IT8602.EAL
{
	internal struct ContextHelpData { }
	/// <summary>
	/// ReleaseLastReference takes a HelpManager pointer.
	/// </summary>
	internal struct HelpManager { }
}

namespace timed
{
	internal struct Event { }
}

namespace CydeLia
{
	internal struct IContextHelper { }
}

internal struct Display { }
internal struct EndpointEventWatcher { }
internal struct InfoLog { }
internal struct IDisplayWatcher { }
internal struct IKeysetListener { }
internal struct ILampWatcher { }
internal struct IMediaListener { }
internal struct IToneListener { }
/// <summary>
/// IUnknown, _GUID and ComPointer are argument types of Module1.CreateInstance: the pointer
/// argument, the class ID and the outer object.
/// </summary>
internal struct IUnknown { }
internal struct _GUID { }
internal struct ComPointer { }
internal struct tagVARIANT { }
internal struct _variant_t { }
internal struct _bstr_t
{
	/// <summary>
	/// Nested so that its name reads _bstr_t.Data_t, as in the native type.
	/// </summary>
	internal struct Data_t { }
}
internal struct tagWAVEOUTCAPSA { }
internal struct tagWAVEINCAPSA { }
internal struct in_addr { }
internal struct sockaddr { }
internal struct fd_set { }
internal struct timeval { }
internal struct WSAData { }
internal struct _RTL_CRITICAL_SECTION { }
internal struct _s__ThrowInfo { }
internal struct _EXCEPTION_POINTERS { }
