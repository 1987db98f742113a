/*
 * The functions the endpoint layer imports from the core (cpcom), the C runtime, Windows, bxl and
 * bzh, and the helpers built on them: the address, port and password setters, the event raisers,
 * and the std::vector, _bstr_t and _variant_t helpers.
 */
internal partial class Module1 {
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "???0MediaManager@cpcom@@QAE@PAUITPcore@2@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe cpcom.MediaManager* GetMediaManager(cpcom.ITPcore* p0);
    /// <summary>
    /// Binds the narrow std::string copy constructor. With this-call, p0 is the storage being built
    /// and p1 the string copied, and the constructed p0 is returned.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "??0?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QAE@ABV01@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe std.String* CopyString(std.String* p0, std.String* p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?_Tidy@?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QAEX_N@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void ReleaseString(std.String* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?c_str@?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QBEPBDXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe sbyte* GetStringData(std.String* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "??0?$basic_string@GU?$char_traits@G@std@@V?$allocator@G@2@@std@@QAE@ABV01@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe std.UShortString* CopyUShortString(std.UShortString* p0, std.UShortString* p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "??0?$basic_string@_WU?$char_traits@_W@std@@V?$allocator@_W@2@@std@@QAE@ABV01@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe std.WString* CopyWString(std.WString* p0, std.WString* p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "GetPlayoutDevName", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int GetPlayoutDevName(int p0, sbyte* p1, int p2);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "GetRecordingDevName", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int GetRecordingDevName(int p0, sbyte* p1, int p2);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?EnableHidInput@MediaManager@cpcom@@QAE_N_N@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool EnableHidInput(cpcom.MediaManager* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?EnableVqe@MediaManager@cpcom@@QAE_N_N@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool EnableVqe(cpcom.MediaManager* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?SendUdpData@MediaManager@cpcom@@QAEHIPADH@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int SendUdpData(cpcom.MediaManager* p0, int p1, int p2, int p3);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?SetMmTicTime@MediaManager@cpcom@@QAEHH@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int SetMmTicTime(cpcom.MediaManager* p0, int p1, int p2);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?SetVoiceQuality@MediaManager@cpcom@@QAEHIPAD@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int SetVoiceQuality(cpcom.MediaManager* p0, int p1, sbyte* p2, int p3);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?SetAcceptedTelephoneEvent@MediaManager@cpcom@@QAEHHPADH@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int SetAcceptedTelephoneEvent(cpcom.MediaManager* p0, int p1, sbyte* p2, int p3);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?SetBroadcastMode@MediaManager@cpcom@@QAEHH@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int SetBroadcastMode(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?StartPlayout@MediaManager@cpcom@@QAEHXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int StartPlayout(cpcom.MediaManager* p0);
    /// <summary>
    /// Returns the calling thread's numeric id, which, unlike a thread handle, never needs closing.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetCurrentThreadId", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern uint GetCurrentThreadId();
    /// <summary>
    /// Binds the C runtime strstr. It returns a pointer into p0 at the first occurrence of p1, or
    /// null when p1 does not occur. The strstr wrapper further down forwards to it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "strstr", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe sbyte* FindSubstring(sbyte* p0, sbyte* p1);
    /// <summary>
    /// Fills the structure at p1 with the capabilities of output device p0. p2 must be the size of
    /// that structure. A zero return means success; any other value is a multimedia error code.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WINMM.DLL", EntryPoint = "waveOutGetDevCapsA", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe uint waveOutGetDevCapsA(uint p0, tagWAVEOUTCAPSA* p1, uint p2);
    /// <summary>
    /// Input-side counterpart of waveOutGetDevCapsA: reads the capabilities of recording device p0
    /// into p1, with the same size rule and zero-for-success result.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WINMM.DLL", EntryPoint = "waveInGetDevCapsA", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe uint waveInGetDevCapsA(uint p0, tagWAVEINCAPSA* p1, uint p2);
    /// <summary>
    /// Returns how many wave output devices exist. Valid device numbers for waveOutGetDevCapsA run
    /// from zero to one less than this count, so a count of 3 allows 0, 1 and 2.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WINMM.DLL", EntryPoint = "waveOutGetNumDevs", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern uint waveOutGetNumDevs();
    /// <summary>
    /// Count of wave input devices. It bounds the device numbers accepted by waveInGetDevCapsA in
    /// the same way.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WINMM.DLL", EntryPoint = "waveInGetNumDevs", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern uint waveInGetNumDevs();
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?ClearLog@DBManager@cpcom@@QAEXXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void ClearLog(cpcom.DBManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?ConnectDB@DBManager@cpcom@@QAE_NXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool ConnectDB(cpcom.DBManager* p0);
    /// <summary>
    /// Binds the C runtime atoi. It skips leading whitespace, reads an optional sign and decimal
    /// digits, and stops at the first other character. "12ab" gives 12, and text with no leading
    /// digits gives 0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "atoi", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int atoi(sbyte* p0);
    /// <summary>
    /// Imports _ITPcore_InfoLog_Hook from the bxl library as a cdecl function with no arguments
    /// that returns an InfoLog pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("bxl", EntryPoint = "_ITPcore_InfoLog_Hook", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe InfoLog* GetInfoLog();
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?AddVariableToSet@DBManager@cpcom@@QAEXPAD@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void AddVariableToSet(cpcom.DBManager* p0, sbyte* p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?AddLogErrToDB@DBManager@cpcom@@QAEXPAD@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void AddLogErrToDB(cpcom.DBManager* p0, sbyte* p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?AddLogStringToDB@DBManager@cpcom@@QAE_NPBDW4EStringPos@1@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool AddLogStringToDB(cpcom.DBManager* p0, byte* p1);
    /// <summary>
    /// Binds the static ConnManager::Get accessor, which takes no object and returns a ConnManager
    /// pointer. GetConnectionAddress calls it on every use instead of keeping the pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?Get@ConnManager@cpcom@@SAPAV12@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe cpcom.ConnManager* GetConnManager();
    /// <summary>
    /// Binds ConnManager::GetClientPort on the object p0, returning a 16-bit value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetClientPort@ConnManager@cpcom@@QAEGXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe ushort GetConnPort(cpcom.ConnManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?SetCurrentAudioPort@DBManager@cpcom@@QAEXG@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void SetCurrentAudioPort(cpcom.DBManager* p0, ushort p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetCurrentAudioPort@DBManager@cpcom@@QAEGXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe ushort GetCurrentAudioPort(cpcom.DBManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?SetCurrentAudioCodec@DBManager@cpcom@@QAEXG@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void SetCurrentAudioCodec(cpcom.DBManager* p0, ushort p1);
    /// <summary>
    /// Binds atol, whose result is int-sized on Windows just like atoi's. SetPrimaryPort and
    /// SetSecondaryPort parse port text with it, so the same stop-at-first-non-digit rule applies.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "atol", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int atol(sbyte* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetCurrentAudioCodec@DBManager@cpcom@@QAEGXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe ushort GetCurrentAudioCodec(cpcom.DBManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?SetTelephoneEventPayload@DBManager@cpcom@@QAEXHPAD@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void SetTelephoneEventPayload(cpcom.DBManager* p0, int p1, sbyte* p2);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetTelephoneEventPayload@DBManager@cpcom@@QAE_NHPADK@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool GetTelephoneEventPayload(cpcom.DBManager* p0, int p1, sbyte* p2, uint p3);
    /// <summary>
    /// Binds the exported _ITPcore_GetControllerObject function. It returns an ITPcore pointer of
    /// the kind the this-call imports taking cpcom.ITPcore* operate on.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "_ITPcore_GetControllerObject", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe cpcom.ITPcore* CreateTPcore();
    /// <summary>
    /// Appends at most p2 characters of p1 to the end of p0 and always writes a terminator after
    /// them. p0 therefore needs room for its current length, plus p2, plus one byte.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "strncat", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe sbyte* strncat(sbyte* p0, sbyte* p1, uint p2);
    /// <summary>
    /// Copies at most p2 characters and pads with zeros when p1 is shorter. It writes no terminator
    /// when p1 is p2 characters or longer, which is why GetConnectionAddress terminates the result
    /// itself.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "strncpy", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);
    /// <summary>
    /// Binds the std::exception copy constructor: builds p0 from p1 and returns p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "??0exception@std@@QAE@ABV01@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe std.exception* CopyException(std.exception* p0, std.exception* p1);
    /// <summary>
    /// Binds the runtime's scalar operator delete, the release counterpart of the operator new
    /// bound by AllocateBlock.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "??3@YAXPAX@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void ReleaseBlock(void* p0);
    /// <summary>
    /// Binds the runtime's scalar operator new for a block of p0 bytes. Memory obtained here is to
    /// be returned through ReleaseBlock.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "??2@YAPAXI@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* AllocateBlock(uint p0);
    /// <summary>
    /// Binds the C runtime free. DestroyVector, FreeVectorStorage and
    /// DeallocateBlock hand element storage to it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "free", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void free(void* p0);
    /// <summary>
    /// Binds the virtual std::exception destructor. It must run exactly once for each object built
    /// by CopyException or another constructor.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "??1exception@std@@UAE@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void DestroyException(std.exception* p0);
    /// <summary>
    /// Binds MediaManager::IsMediaRunning on p0. The U1 marshalling matches the one-byte C++ bool;
    /// reading it as a four-byte BOOL would pick up three unrelated bytes.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?IsMediaRunning@MediaManager@cpcom@@QAE_NXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool IsMediaRunning(cpcom.MediaManager* p0);
    /// <summary>
    /// Puts the COM object behind p0 into its running state. A negative result signals failure,
    /// following the HRESULT sign rule.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("OLEAUT32.DLL", EntryPoint = "OleRun", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int OleRun(IUnknown* p0);
    /// <summary>
    /// Creates an object of class p0, optionally aggregated under p1, in the contexts p2, and
    /// writes its interface for identifier p3 into *p4. COM must already be initialised on the
    /// calling thread. On failure the result is negative and *p4 is set to null.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("OLE32.DLL", EntryPoint = "CoCreateInstance", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);
    /// <summary>
    /// Converts the multibyte text p1 into at most p2 wide characters at p0 under the current
    /// locale. It returns the count converted, excluding the terminator, or (uint)-1 when it meets
    /// an invalid sequence.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "mbstowcs", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe uint mbstowcs(char* p0, sbyte* p1, uint p2);
    /// <summary>
    /// Frees a local memory handle. It returns null on success and the handle itself on failure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "LocalFree", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* LocalFree(void* p0);
    /// <summary>
    /// Clears whatever p0 holds and then deep-copies p1 into it, so p0 must already be a valid
    /// variant. CopyVariant calls VariantInit first for exactly that reason.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("OLEAUT32.DLL", EntryPoint = "VariantCopy", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);
    /// <summary>
    /// Marks p0 as an empty variant without freeing anything, which makes uninitialised memory a
    /// valid target for VariantCopy.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("OLEAUT32.DLL", EntryPoint = "VariantInit", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void VariantInit(tagVARIANT* p0);
    /// <summary>
    /// Releases a BSTR obtained from SysAllocString. A null pointer is accepted and ignored.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("OLEAUT32.DLL", EntryPoint = "SysFreeString", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void SysFreeString(char* p0);
    /// <summary>
    /// Atomically adds one to *p0 and returns the incremented value, so concurrent callers each
    /// observe a distinct count.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "InterlockedIncrement", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int InterlockedIncrement(int* p0);
    /// <summary>
    /// Allocates a BSTR copy of the null-terminated wide text p0 and returns null when memory runs
    /// out. The result must be released with SysFreeString.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("OLEAUT32.DLL", EntryPoint = "SysAllocString", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe char* SysAllocString(char* p0);
    /// <summary>
    /// Raises a _com_error for the HRESULT p0 and does not return normally. ThrowIfFailed,
    /// CopyVariant, CreateComInstance and GetComInterface route their failures through it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "_com_issue_error", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void _com_issue_error(int p0);
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "??$_set_new_handler@$0A@@@YAP6AHI@ZP6AH0@Z@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* _set_new_handler(uint p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "??1Display@cpcom@@AAE@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void DestroyDisplay(Display* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?AddWatcher@Display@cpcom@@QAEXPAULampWatcher@2@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe ILampWatcher* AddLampWatcher(ILampWatcher* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?RemoveWatcher@Display@cpcom@@QAEXPAULampWatcher@2@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void RemoveLampWatcher(ILampWatcher* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?AddWatcher@Display@cpcom@@QAEXPAUdisplayWatcher@2@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe IDisplayWatcher* AddDisplayWatcher(IDisplayWatcher* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?RemoveWatcher@Display@cpcom@@QAEXPAUdisplayWatcher@2@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void RemoveDisplayWatcher(IDisplayWatcher* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?AddWatcher@MediaManager@cpcom@@QAEXPAUmediaListener@2@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe IMediaListener* AddMediaListener(IMediaListener* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?RemoveWatcher@MediaManager@cpcom@@QAEXPAUmediaListener@2@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void RemoveMediaListener(IMediaListener* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?AddWatcher@MediaManager@cpcom@@QAEXPAUtoneListener@2@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe IToneListener* AddToneListener(IToneListener* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?RemoveWatcher@MediaManager@cpcom@@QAEXPAUtoneListener@2@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void RemoveToneListener(IToneListener* p0);
    /// <summary>
    /// Imports the entry bzh from the library bzh as a cdecl function with no arguments that
    /// returns an ITPcore pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("bzh", EntryPoint = "bzh", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe cpcom.ITPcore* CreateTelephonyCore();
    /// <summary>
    /// Binds ITPcore::GetCommandHandler, yielding the CmdHandler object that DispatchCommand
    /// operates on.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetCommandHandler@ITPcore@cpcom@@QAEPAVCmdHandler@2@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe cpcom.CmdHandler* GetCmdHandler(cpcom.ITPcore* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?RestartServer@ITPcore@cpcom@@QAEX_N@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void RestartServer(cpcom.ITPcore* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1);
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "inet_ntoa", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe sbyte* inet_ntoa(in_addr p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?RestartVoiceAndRtpStacks@MediaManager@cpcom@@QAEX_N@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void RestartVoiceAndRtpStacks(cpcom.MediaManager* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "??1Display@cpcom@@UAE@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void DestroyDisplayVirtual(Display* p0);
    /// <summary>
    /// Releases a critical section's resources. No thread may own it or wait on it at that point,
    /// and it cannot be entered again until InitializeCriticalSection runs on it anew.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "DeleteCriticalSection", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?StopPlayout@MediaManager@cpcom@@QAEHXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void StopPlayout(cpcom.DBManager* p0);
    /// <summary>
    /// Must run once on a critical section before any EnterCriticalSection or LeaveCriticalSection
    /// is applied to it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "InitializeCriticalSection", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);
    /// <summary>
    /// Binds ITPcore::GetMediaListener and returns the media listener held by the core p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetMediaListener@ITPcore@cpcom@@QAEPAUmediaListener@2@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe IMediaListener* GetMediaListener(cpcom.ITPcore* p0);
    /// <summary>
    /// Binds ITPcore::GetToneListener and returns the tone listener held by the core p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetToneListener@ITPcore@cpcom@@QAEPAUtoneListener@2@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe IToneListener* GetToneListener(cpcom.ITPcore* p0);
    /// <summary>
    /// Binds ITPcore::GetLampWatcher and returns the lamp watcher held by the core p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetLampWatcher@ITPcore@cpcom@@QAEPAULampWatcher@2@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe ILampWatcher* GetLampWatcher(cpcom.ITPcore* p0);
    /// <summary>
    /// Binds ITPcore::GetDisplayWatcher and returns the display watcher held by the core p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetDisplayWatcher@ITPcore@cpcom@@QAEPAUdisplayWatcher@2@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe IDisplayWatcher* GetDisplayWatcher(cpcom.ITPcore* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?ConnectDB@DBManager@cpcom@@QAE_NXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool ConnectDatabase(cpcom.DBManager* p0);
    /// <summary>
    /// Binds ITPcore::GetDBManager. It returns a DBManager pointer, the type held in dbManager,
    /// which the address, port and password setters below write into.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetDBManager@ITPcore@cpcom@@QAEPAVDBManager@2@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe cpcom.DBManager* GetDatabaseManager(cpcom.ITPcore* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?RestartServer@ITPcore@cpcom@@QAEXXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void RestartServer(cpcom.ITPcore* p0);
    /// <summary>
    /// Suspends the calling thread for p0 milliseconds. With 0, it only gives up the rest of the
    /// time slice to another ready thread, which is how ResetEventSystem uses it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "Sleep", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void Sleep(uint p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?Delete@ITPcore@cpcom@@QAEXXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void ReleaseTelephonyCore(cpcom.ITPcore* p0);
    /// <summary>
    /// Leaves a critical section owned by the calling thread. Entry is recursive for the owner, so
    /// each EnterCriticalSection needs its own matching leave on the same thread.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "LeaveCriticalSection", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?Instance@ITPcore@cpcom@@SA_NXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool IsTelephonyCoreReady(cpcom.ITPcore* p0);
    /// <summary>
    /// Blocks until the calling thread owns the critical section. InitializeCriticalSection must
    /// have run on it first.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EnterCriticalSection", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);
    /// <summary>
    /// Binds timed::Event::Cancel. ResetUdpTimer applies it to the event embedded in an EALUDP_t,
    /// and StopTimedEvent binds the very same entry.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?Cancel@Event@timed@@QAEXXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void CancelTimedEvent(timed.Event* p0);
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int __CxxQueryExceptionSize();
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int __CxxDetectRethrow(void* p0);
    /// <summary>
    /// Part of the runtime's C++ exception machinery, used when native exceptions cross managed
    /// frames. Each registration made here is to be undone by __CxxUnregisterExceptionObject.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetDnsIp1@MediaManager@cpcom@@QAEIXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe uint GetDnsIp1(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetRtpPort@MediaManager@cpcom@@QAEGXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe ushort GetRtpPort(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetDtmfAudioPort@MediaManager@cpcom@@QAEHXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int GetDtmfAudioPort(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetDtmfAudioCodec@MediaManager@cpcom@@QAEHXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int GetDtmfAudioCodec(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetBroadcastMode@MediaManager@cpcom@@QAEHXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int GetBroadcastMode(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetRxRtcpHostName@MediaManager@cpcom@@QAEPADXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe sbyte* GetRxRtcpHostName(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetRxRtcpSendDscp@MediaManager@cpcom@@QAEEXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe byte GetRxRtcpSendDscp(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetAutoNatDetect@MediaManager@cpcom@@QAE_NXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool GetAutoNatDetect(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetEnableHidInput@MediaManager@cpcom@@QAE_NXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool GetEnableHidInput(cpcom.MediaManager* p0);
    /// <summary>
    /// Binds the static MediaManager::Version, a cdecl call that takes no object. It returns a
    /// pointer to null-terminated text, which CopyVersionText copies out.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?Version@MediaManager@cpcom@@KAPADXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe sbyte* GetVersionText();
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetPayloadType@MediaManager@cpcom@@QAEHPADH@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int GetPayloadType(cpcom.MediaManager* p0, sbyte* p1, int p2);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetNatMedia@MediaManager@cpcom@@QAE_NPAGPAI2222@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool GetNatMedia(cpcom.MediaManager* p0, ushort* p1, uint* p2, uint* p3, uint* p4);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetMmTicTime@MediaManager@cpcom@@QAEHXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int GetMmTicTime(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetEnableMmTic@MediaManager@cpcom@@QAE_NXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool GetEnableMmTic(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetCodingDelay@MediaManager@cpcom@@QAEIXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe uint GetCodingDelay(cpcom.MediaManager* p0);
    /// <summary>
    /// Converts a 32-bit value from host to network byte order. On little-endian x86 this reverses
    /// the bytes, so 0x0A000001 becomes 0x0100000A.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "htonl", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern uint htonl(uint p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?StartServer@MediaManager@cpcom@@QAEHXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe ushort StartServer(cpcom.MediaManager* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetTxRtcpReceiveDscp@MediaManager@cpcom@@QAEGXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe ushort GetTxRtcpReceiveDscp(cpcom.MediaManager* p0);
    /// <summary>
    /// Binds ConnManager::GetPrimaryDestIp. It returns a pointer to text that GetConnectionAddress
    /// copies into a caller buffer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?GetPrimaryDestIp@ConnManager@cpcom@@QAEPADXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe sbyte* GetConnAddress(cpcom.ConnManager* p0);
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "isprint", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int isprint(int p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "??0?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QAE@PBD@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe std.String* ConstructString(std.String* p0, sbyte* p1, uint p2);
    /// <summary>
    /// Binds the std::string constructor that takes a null-terminated char pointer. p0 is the
    /// uninitialised string storage, p1 the source characters, and p0 is returned once built.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "??0?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QAE@PBD@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe std.String* ConstructString(std.String* p0, sbyte* p1);
    /// <summary>
    /// Binds std::string::compare against a C string. The result is zero when the texts are equal,
    /// negative when p0 sorts first, and positive otherwise.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?compare@?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QBEHPBD@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int CompareStringToChars(std.String* p0, sbyte* p1);
    /// <summary>
    /// Looks up the value named by the path p1 inside the version block p0. It sets *p2 to a
    /// pointer into that same block and *p3 to the value's length, so the block must stay allocated
    /// while the value is used.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("VERSION.dll", EntryPoint = "VerQueryValueA", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int VerQueryValueA(void* p0, sbyte* p1, void** p2, uint* p3);
    /// <summary>
    /// Fills p3, which must be at least p2 bytes as reported by GetFileVersionInfoSizeA, with the
    /// version block of file p0. p1 is ignored.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("VERSION.dll", EntryPoint = "GetFileVersionInfoA", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int GetFileVersionInfoA(sbyte* p0, uint p1, uint p2, void* p3);
    /// <summary>
    /// First step in reading version resources. It returns the byte size of file p0's version
    /// block, or zero on failure; the caller allocates that much before GetFileVersionInfoA and
    /// VerQueryValueA.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("VERSION.dll", EntryPoint = "GetFileVersionInfoSizeA", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe uint GetFileVersionInfoSizeA(sbyte* p0, uint* p1);
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "isalpha", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int isalpha(int p0);
    /// <summary>
    /// Reports an invalid parameter through the runtime's handler. The checked-iterator helpers
    /// below call it when an ownership or bounds check fails.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "_invalid_parameter_noinfo", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void _invalid_parameter_noinfo();
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "_CxxThrowException", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?what@exception@std@@UBEPBDXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe std.exception* GetExceptionMessage(std.exception* p0);
    /// <summary>
    /// Copies p3 bytes from p2 to p0 correctly even when the areas overlap, after checking that the
    /// destination space p1 is at least p3. It returns zero on success. The range helpers pass the
    /// same byte count for both, so the size comparison never rejects their copies.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "memmove_s", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int memmove_s(void* p0, uint p1, void* p2, uint p3);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "??0exception@std@@QAE@ABQBD@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe std.exception* ConstructException(std.exception* p0, sbyte** p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "??_7type_info@@6B@", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe sbyte* GetTypeInfoVtable();
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "??_7?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@6B@", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe sbyte* GetStringVtable();
    /// <summary>
    /// Compares at most p2 characters and stops early at a terminator. Zero means equal over that
    /// span, so "abcd" and "abcx" compare equal when p2 is 3.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "strncmp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int strncmp(sbyte* p0, sbyte* p1, uint p2);
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "isdigit", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int isdigit(int p0);
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "isspace", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int isspace(int p0);
    /// <summary>
    /// Binds CmdHandler::Execute on the handler p0 with a one-byte flag, an unsigned value and a
    /// text pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?Execute@CmdHandler@cpcom@@QAEX_NIPAD@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void DispatchCommand(cpcom.CmdHandler* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1, uint p2, sbyte* p3);
    /// <summary>
    /// Compares two null-terminated strings, ignoring ASCII letter case, so "Port" and "PORT" give
    /// zero.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "_stricmp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int _stricmp(sbyte* p0, sbyte* p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?Restarting@ITPcore@cpcom@@QAE_NXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool IsRestarting(cpcom.ITPcore* p0);
    /// <summary>
    /// Sends p2 bytes from p1 on socket p0 to the address p4 of length p5. It returns the number of
    /// bytes sent, or -1 on failure, with the reason available from WSAGetLastError. SendUdpBuffer
    /// loops over it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "sendto", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int sendto(uint p0, sbyte* p1, int p2, int p3, sockaddr* p4, int p5);
    /// <summary>
    /// Returns the upper-case form of a letter and leaves any other value unchanged, so 'a' gives
    /// 'A' and '5' stays '5'.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "toupper", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int toupper(int p0);
    /// <summary>
    /// Receives one datagram of at most p2 bytes into p1 and stores the sender's address in p4. *p5
    /// must hold the size of p4 on entry and is updated to the address length. It returns the byte
    /// count, or -1 on failure; a datagram longer than p2 fails and its excess is lost.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "recvfrom", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int recvfrom(uint p0, sbyte* p1, int p2, int p3, sockaddr* p4, int* p5);
    /// <summary>
    /// Returns the calling thread's last error code. The next failing API call overwrites it, so it
    /// must be read immediately after the call of interest.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetLastError", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern uint GetLastError();
    /// <summary>
    /// Returns a pseudo-handle that always means "the calling thread". It needs no CloseHandle, and
    /// it cannot name this thread to a different thread.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetCurrentThread", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* GetCurrentThread();
    /// <summary>
    /// Changes the scheduling priority of thread p0 within its process's priority class. A zero
    /// result means failure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "SetThreadPriority", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int SetThreadPriority(void* p0, int p1);
    /// <summary>
    /// Closes a kernel handle; a nonzero result means success. The handle value must not be used
    /// afterwards.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "CloseHandle", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int CloseHandle(void* p0);
    /// <summary>
    /// Stores thread p0's exit code at *p1. While the thread still runs, the stored value is
    /// STILL_ACTIVE (259), so a thread that itself returns 259 cannot be told apart by this call
    /// alone.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetExitCodeThread", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int GetExitCodeThread(void* p0, uint* p1);
    /// <summary>
    /// Waits until a socket in p1, p2 or p3 is readable, writable or has an exception, or until the
    /// timeout p4 elapses. It rewrites the sets to hold only ready sockets and returns their
    /// number: 0 on timeout, -1 on failure. On Windows p0 is ignored, and a null p4 waits without
    /// limit.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "select", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int select(int p0, fd_set* p1, fd_set* p2, fd_set* p3, timeval* p4);
    /// <summary>
    /// Releases socket p0. Its handle value must not be used afterwards, and a nonzero result is an
    /// error readable through WSAGetLastError.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "closesocket", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int closesocket(uint p0);
    /// <summary>
    /// Disables sending, receiving or both on socket p0, according to p1, without releasing the
    /// socket. closesocket still has to follow.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "shutdown", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int shutdown(uint p0, int p1);
    /// <summary>
    /// Binds the same timed::Event::Cancel entry as CancelTimedEvent, under a second name.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?Cancel@Event@timed@@QAEXXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void StopTimedEvent(timed.Event* p0);
    /// <summary>
    /// Attaches socket p0 to the local address at p1 of length p2. The port inside must already be
    /// in network byte order, as htons produces.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "bind", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int bind(uint p0, sockaddr* p1, int p2);
    /// <summary>
    /// Swaps the two bytes of a 16-bit value into network order on x86, so port 5060 (0x13C4)
    /// becomes 0xC413.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "htons", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern ushort htons(ushort p0);
    /// <summary>
    /// Creates a socket for address family p0, type p1 and protocol p2, and returns its handle. On
    /// failure it returns INVALID_SOCKET, all bits set. WSAStartup must have succeeded first.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "socket", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern uint socket(int p0, int p1, int p2);
    /// <summary>
    /// Ends one WSAStartup registration. Each successful WSAStartup needs exactly one matching
    /// WSACleanup.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "WSACleanup", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int WSACleanup();
    /// <summary>
    /// Returns the last Windows Sockets error of the calling thread. It must be read right after
    /// the failing socket call, before another call replaces it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "WSAGetLastError", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int WSAGetLastError();
    /// <summary>
    /// Initialises Windows Sockets for the version p0, major in the low byte and minor in the high
    /// byte, so 0x0202 requests 2.2, and fills p1 with details. It returns zero on success and must
    /// precede every other socket call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("WS2_32.dll", EntryPoint = "WSAStartup", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int WSAStartup(ushort p0, WSAData* p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?Execute@Event@timed@@QAEXXZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void ExecuteTimedEvent(timed.Event* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "?Start@Event@timed@@QAEPAV12@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe timed.Event* StartTimedEvent(timed.Event* p0);
    /// <summary>
    /// Parses p0 as an integer in base p2; base 0 lets a 0x or leading-0 prefix choose the base. It
    /// stores at *p1 where parsing stopped and clamps out-of-range values to the long limits.
    /// "0x1Fz" with base 0 yields 31 and leaves *p1 at 'z'.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "strtol", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int strtol(sbyte* p0, sbyte** p1, int p2);
    /// <summary>
    /// Binds _tolower, which converts correctly only when handed an upper-case letter. Callers must
    /// check the character first, unlike with the full tolower.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "_tolower", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int _tolower(int p0);
    /// <summary>
    /// Copies p2 bytes from p1 to p0, handling overlapping areas, and returns p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr71.dll", EntryPoint = "memmove", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* memmove(void* p0, void* p1, uint p2);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "_getFiberPtrId", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* _getFiberPtrId();
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "_amsg_exit", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void _amsg_exit(int p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "__security_init_cookie", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void __security_init_cookie();
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "ReportManagedError", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void ReportManagedError(string p0, System.Exception p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "ReportError", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void ReportError(string p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "AbortProcess", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void AbortProcess();
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "ChainExceptions", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void ChainExceptions(System.Exception p0, System.Exception p1);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "RegisterUnloadHandler", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void RegisterUnloadHandler(System.EventHandler p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "_cexit", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void _cexit();
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    [System.Runtime.InteropServices.DllImport("cpcom", EntryPoint = "terminate", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void terminate();
    /// <summary>
    /// Reads the message of a native std::logic_error. Its std::string member is taken to start 12
    /// bytes into the object, and GetStringData returns that string's characters. Nothing is
    /// copied, so the pointer lives only as long as the exception object.
    /// </summary>
    internal static unsafe sbyte* GetLogicErrorMessage(std.logic_error* error) {
        return GetStringData((std.String*)((nint)error + 12));
    }
    /// <summary>
    /// Same layout rule for std::runtime_error: the string member at byte 12, its characters
    /// returned through GetStringData without copying.
    /// </summary>
    internal static unsafe sbyte* GetRuntimeErrorMessage(std.runtime_error* error) {
        return GetStringData((std.String*)((nint)error + 12));
    }
    /// <summary>
    /// Stores the key pointer itself, not a copy of its characters, in the first field of the help
    /// data and returns the same help data. The key text must therefore outlive the structure.
    /// </summary>
    internal static unsafe CallaTor.IT8602.EAL.ContextHelpData* InitContextHelpData(CallaTor.IT8602.EAL.ContextHelpData* helpData, sbyte* key) {
        *(sbyte**)helpData = key;
        return helpData;
    }
    /// <summary>
    /// Hands the primary server address to SetTelephoneEventPayload on dbManager with index 0. The
    /// text is passed through unparsed. The result is false, with nothing stored, only when
    /// dbManager is null, and true otherwise.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SetPrimaryIpAddress(sbyte* ipAddr) {
        // A null dbManager means there is nothing to write into. The method reports failure instead
        // of passing a null object to the this-call import.
        if (dbManager == null) {
            return false;
        }
        SetTelephoneEventPayload(dbManager, 0, ipAddr);
        return true;
    }
    /// <summary>
    /// Same as SetPrimaryIpAddress except that the address goes to index 1, the secondary slot, of
    /// SetTelephoneEventPayload.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SetSecondaryIpAddress(sbyte* ipAddr) {
        if (dbManager == null) {
            return false;
        }
        SetTelephoneEventPayload(dbManager, 1, ipAddr);
        return true;
    }
    /// <summary>
    /// Parses the port text with atol and stores it on dbManager through SetCurrentAudioCodec. The
    /// result is false only when dbManager is null; text without a number still stores port 0 and
    /// reports true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SetPrimaryPort(sbyte* port) {
        if (dbManager == null) {
            return false;
        }
        // atol stops at the first non-digit, so "5060x" gives 5060 and "x" gives 0.
        int portNumber = atol(port);
        // The cast keeps only the low 16 bits: 70000 becomes 70000 - 65536 = 4464, and -1 becomes
        // 65535.
        SetCurrentAudioCodec(dbManager, (ushort)portNumber);
        return true;
    }
    /// <summary>
    /// Mirror of SetPrimaryPort for the other port, stored through SetCurrentAudioPort. The same
    /// atol parsing, null-dbManager check and 16-bit truncation apply.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SetSecondaryPort(sbyte* port) {
        if (dbManager == null) {
            return false;
        }
        int portNumber = atol(port);
        SetCurrentAudioPort(dbManager, (ushort)portNumber);
        return true;
    }
    /// <summary>
    /// Makes the caller's buffer an empty string by writing a terminator at its first byte, and
    /// always reports true. password must point to writable memory, since it is not checked for
    /// null.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ClearPassword(sbyte* password) {
        *password = 0;
        return true;
    }
    /// <summary>
    /// Passes the password text to AddVariableToSet on dbManager. As with the other setters, the
    /// result is false only when dbManager is null.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SetPassword(sbyte* password) {
        if (dbManager == null) {
            return false;
        }
        AddVariableToSet(dbManager, password);
        return true;
    }
    /// <summary>
    /// Upcasts the event to the common EALEvent_t and hands it to RaiseEvent. The cast is sound
    /// only because every specific event type begins with the EALEvent_t layout, which the offset
    /// readers further down also rely on.
    /// </summary>
    internal static unsafe void RaiseIsConfigEvent(EAL.EALIsConfigEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Configuration-info event, upcast and passed to RaiseEvent like the other Raise helpers.
    /// </summary>
    internal static unsafe void RaiseConfigInfoEvent(EAL.EALConfigInfoEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Keeps the standard strstr name for callers and delegates to the FindSubstring import.
    /// </summary>
    internal static unsafe sbyte* strstr(sbyte* _Str, sbyte* _SubStr) {
        return FindSubstring(_Str, _SubStr);
    }
    /// <summary>
    /// Debug-info event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseGetDbgInfoEvent(EAL.EALGetDbgInfoEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Treats the byte at offset 4 of the help manager as "active" when nonzero. ReleaseHelpManager
    /// uses that same byte as a reference count, so the manager counts as active while at least one
    /// reference remains.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsHelpManagerActive(CallaTor.IT8602.EAL.HelpManager* manager) {
        return *(byte*)((nint)manager + 4) != 0;
    }
    /// <summary>
    /// Applies the HRESULT sign rule. Negative values are failures and are raised through
    /// _com_issue_error. Zero and positive success codes, such as 1, return silently.
    /// </summary>
    internal static void ThrowIfFailed(int hr) {
        if (hr < 0) {
            _com_issue_error(hr);
        }
    }
    /// <summary>
    /// Copy helper for _bstr_t. The object holds only a pointer to shared data, so the copy takes
    /// the same pointer and adds one to the reference count at byte 8 of that data. A null data
    /// pointer is copied without any counting.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe _bstr_t* CopyBstr(_bstr_t* target, _bstr_t* source) {
        int data = *(int*)source;
        *(int*)target = data;
        // Both objects now point at the same data, so the count must rise before either releases
        // it. Otherwise the first release would free data the other still uses.
        if (data != 0) {
            InterlockedIncrement((int*)(data + 8));
        }
        return target;
    }
    /// <summary>
    /// Adds one reference for the data of an existing _bstr_t, and does nothing when its data
    /// pointer is null.
    /// </summary>
    internal static unsafe void AddRefBstr(_bstr_t* bstr) {
        uint data = (uint)(*(int*)bstr);
        if (data != 0u) {
            InterlockedIncrement((int*)(data + 8u));
        }
    }
    /// <summary>
    /// Increments the count at byte 8 of the shared data and returns the value read back
    /// afterwards; for example, 1 becomes 2 when one other holder exists. The caller must pass
    /// non-null data, since there is no check here.
    /// </summary>
    internal static unsafe uint AddRefBstrData(_bstr_t.Data_t* data) {
        _bstr_t.Data_t* refCount = (_bstr_t.Data_t*)((nint)data + 8);
        InterlockedIncrement((int*)refCount);
        return (uint)(*(int*)refCount);
    }
    /// <summary>
    /// Builds target as a deep copy of varSrc. VariantInit comes first because VariantCopy clears
    /// its destination before copying, and clearing uninitialised memory would release random
    /// pointers.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe _variant_t* CopyVariant(_variant_t* target, _variant_t* varSrc) {
        VariantInit((tagVARIANT*)target);
        int hr = VariantCopy((tagVARIANT*)target, (tagVARIANT*)varSrc);
        // On failure the target has already been initialised as empty, and the error is raised
        // instead of returned.
        if (hr < 0) {
            _com_issue_error(hr);
        }
        return target;
    }
    /// <summary>
    /// Drops one reference kept in the byte at offset 4. A count of 0 is left alone, a count above
    /// 1 is decremented, and the last reference (count 1) is handed to ReleaseLastReference instead
    /// of being decremented to zero here.
    /// </summary>
    internal static unsafe void ReleaseHelpManager(CallaTor.IT8602.EAL.HelpManager* manager) {
        byte refCount = *(byte*)((nint)manager + 4);
        if (refCount != 0) {
            // Adding 255 and truncating to 8 bits subtracts one: 3 + 255 = 258, and 258 mod 256 =
            // 2.
            if (refCount > 1u) {
                *(sbyte*)((nint)manager + 4) = (sbyte)(refCount + 255);
            } else {
                ReleaseLastReference(manager);
            }
        }
    }
    /// <summary>
    /// Asks CreateInstance to create the COM object of class clsid into the smart pointer, and
    /// returns the same pointer. Negative results raise a _com_error, except for one specific
    /// failure code, which is let through silently. The caller must therefore be ready for an empty
    /// pointer, which GetComInterface checks for.
    /// </summary>
    internal static unsafe ComPointer* CreateComInstance(ComPointer* pointer, _GUID* clsid, IUnknown* pOuter, uint dwClsContext) {
        *(int*)pointer = 0;
        // The stored interface was zeroed just above, so it has a defined null value before
        // CreateInstance runs; that is the value GetComInterface tests.
        int hr = CreateInstance(pointer, clsid, pOuter, dwClsContext);
        if (hr < 0 && hr != -2147467262) {
            _com_issue_error(hr);
        }
        return pointer;
    }
    /// <summary>
    /// Returns the raw interface held in the first word of the smart pointer. Because a null
    /// pointer raises a fixed COM error through _com_issue_error, callers never continue with a
    /// null IContextHelper.
    /// </summary>
    internal static unsafe CydeLia.IContextHelper* GetComInterface(ComPointer* pointer) {
        if (*(int*)pointer == 0) {
            _com_issue_error(-2147467261);
        }
        return *(CydeLia.IContextHelper**)pointer;
    }
    /// <summary>
    /// Reads the message pointer stored at byte 40 of an event. The event readers here use this
    /// layout: inline text from byte 4, an int code at 36, this pointer at 40 and a socket error at
    /// 44.
    /// </summary>
    internal static unsafe sbyte* GetEventMessage(EAL.EALEvent_t* evt) {
        return *(sbyte**)((nint)evt + 40);
    }
    /// <summary>
    /// Reads the enabled flag kept in the byte at offset 52 of the API object; any nonzero value
    /// counts as true. SetApiEnabled writes the same byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsApiEnabled(EAL.EALApi_t* api) {
        return *(byte*)((nint)api + 52) != 0;
    }
    /// <summary>
    /// Treats the byte at offset 112 of the UDP object as its bound flag, with nonzero meaning set.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsUdpBound(EAL.EALUDP_t* udp) {
        return *(byte*)((nint)udp + 112) != 0;
    }
    /// <summary>
    /// Cancels the timed event embedded 140 bytes into the UDP object. The event is part of the
    /// object itself, not a separate allocation, so no pointer is dereferenced to reach it.
    /// </summary>
    internal static unsafe void ResetUdpTimer(EAL.EALUDP_t* udp) {
        CancelTimedEvent((timed.Event*)((nint)udp + 140));
    }
    /// <summary>
    /// Reads the 16-bit port stored at byte 60 of the UDP object, in whatever byte order it was
    /// written.
    /// </summary>
    internal static unsafe ushort GetUdpLocalPort(EAL.EALUDP_t* udp) {
        return *(ushort*)((nint)udp + 60);
    }
    /// <summary>
    /// Returns the int stored at byte 68 of the UDP object.
    /// </summary>
    internal static unsafe int GetUdpSocket(EAL.EALUDP_t* udp) {
        return *(int*)((nint)udp + 68);
    }
    /// <summary>
    /// Stores the listener pointer at byte 8 of the key command without taking any reference. The
    /// listener must stay alive for as long as the command may use it.
    /// </summary>
    internal static unsafe void SetKeysetListener(EAL.EALKeyCommand_t* command, IKeysetListener* listener) {
        *(IKeysetListener**)((nint)command + 8) = listener;
    }
    /// <summary>
    /// Info event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseInfoEvent(EAL.EALInfoEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Calls blz, yields the rest of the time slice with Sleep(0) so other ready threads can run,
    /// and then calls blx. The yield sits between the two calls.
    /// </summary>
    internal static void ResetEventSystem() {
        blz();
        Sleep(0u);
        blx();
    }
    /// <summary>
    /// Display event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseDisplayEvent(EAL.EALDisplayEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Progress event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseProgressEvent(EAL.EALProgressEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Lamp event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseLampEvent(EAL.EALLampEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Tone event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseToneEvent(EAL.EALToneEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Media event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseMediaEvent(EAL.EALMediaEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Copies the text GetRxRtcpHostName returns for descriptionMediaManager into description, then
    /// cuts it off at the first character isprint rejects, so control bytes never reach the caller.
    /// When descriptionMediaManager is null it returns false and leaves description untouched;
    /// otherwise it returns true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CopyDescriptionFiltered(sbyte* description) {
        if (descriptionMediaManager == null) {
            return false;
        }
        // The copy has no length limit and includes the terminator, so description must hold the
        // whole text plus one byte.
        sbyte* source = GetRxRtcpHostName(descriptionMediaManager);
        sbyte* target = description;
        sbyte current;
        do {
            current = *source;
            *target = current;
            source++;
            target++;
        } while (current != 0);
        // An empty result is skipped, because the do-while below advances before testing and would
        // otherwise read past the terminator.
        if (*description != 0) {
            sbyte* position = description;
            // A rejected character becomes a terminator, but the scan runs on to the original end.
            // The visible string still ends at the first rejection, so "AB\tC" becomes "AB".
            do {
                if (isprint(*position) == 0) {
                    *position = 0;
                }
                position++;
            } while (*position != 0);
        }
        return true;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool GetConnectionAddress(sbyte* ipAddr) {
        cpcom.ConnManager* connManager = GetConnManager();
        // strncpy writes no terminator when the source fills all 15 characters, so the next line
        // places one at byte 15. A shorter source is zero-padded up to byte 15 by strncpy itself.
        strncpy(ipAddr, GetConnAddress(connManager), 15u);
        *(sbyte*)((nint)ipAddr + 15) = 0;
        return true;
    }
    /// <summary>
    /// Copies the version text, terminator included, into version with no length limit, so the
    /// buffer must fit the whole text. It always returns true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CopyVersionText(sbyte* version) {
        sbyte* source = GetVersionText();
        sbyte* target = version;
        sbyte current;
        do {
            current = *source;
            *target = current;
            source++;
            target++;
        } while (current != 0);
        return true;
    }
    /// <summary>
    /// Status-info event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseStatusInfoEvent(EAL.EALStatusInfoEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Clears the first word of an iterator base, leaving it attached to no container, and returns
    /// the same iterator.
    /// </summary>
    internal static unsafe std._Iterator_base* ResetIteratorBase(std._Iterator_base* iterator) {
        *(int*)iterator = 0;
        return iterator;
    }
    /// <summary>
    /// Returns the name pointer stored at byte 4 of a command. The characters are not copied.
    /// </summary>
    internal static unsafe sbyte* GetCommandName(EAL.EALCommand_t* command) {
        return *(sbyte**)((nint)command + 4);
    }
    /// <summary>
    /// Nulls the vector's three pointers: bytes 4, 8 and 12 hold the first element, the end of the
    /// elements and the end of the storage. That is the empty state the helpers below read as size
    /// 0 and capacity 0. Byte 0 is left as it was.
    /// </summary>
    internal static unsafe std.Vector* InitVector(std.Vector* vector) {
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
        return vector;
    }
    /// <summary>
    /// Frees the element block through free when one exists, then nulls all three pointers. A
    /// later GetVectorSize or GetVectorCapacity then returns 0, and a repeated call frees nothing
    /// twice.
    /// </summary>
    internal static unsafe void DestroyVector(std.Vector* vector) {
        uint first = (uint)(*(int*)((nint)vector + 4));
        if (first != 0u) {
            free((void*)first);
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }
    /// <summary>
    /// Builds a checked iterator positioned at the vector's end-of-elements pointer at byte 8. It
    /// first checks that the first-element pointer does not lie beyond that pointer, and calls
    /// _invalid_parameter_noinfo otherwise. The iterator records the vector in its first word and
    /// the position in its second.
    /// </summary>
    internal static unsafe std.VectorIterator* CreateVectorEndIterator(std.Vector* vector, std.VectorIterator* iterator) {
        EAL.EALCommand_t** last = *(EAL.EALCommand_t***)((nint)vector + 8);
        *(int*)iterator = 0;
        // For an empty vector both pointers are null, so 0 <= 0 passes.
        if (!((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)last)) {
            _invalid_parameter_noinfo();
        }
        *(std.Vector**)iterator = vector;
        *(EAL.EALCommand_t***)((nint)iterator + 4) = last;
        return iterator;
    }
    /// <summary>
    /// The element count is (end of elements - first) / 4, since each element is a 4-byte pointer:
    /// first 0x1000 and end 0x100C give 12 / 4 = 3. A null first pointer means no storage, and the
    /// count is 0 without reading the end.
    /// </summary>
    internal static unsafe uint GetVectorSize(std.Vector* vector) {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int size;
        if (first == 0u) {
            size = 0;
        } else {
            // Subtraction binds tighter than the shift, so this is (end - first) >> 2.
            size = *(int*)((nint)vector + 8) - (int)first >> 2;
        }
        return (uint)size;
    }
    /// <summary>
    /// Returns the address of element _Pos, computed as first + _Pos * 4, so position 2 with first
    /// at 0x1000 is 0x1008. The position must be below the element count; a null first pointer or
    /// an out-of-range position calls _invalid_parameter_noinfo.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** GetVectorElementAt(std.Vector* vector, uint _Pos) {
        uint first = (uint)(*(int*)((nint)vector + 4));
        if (first == 0u || _Pos >= (uint)(*(int*)((nint)vector + 8) - (int)first >> 2)) {
            _invalid_parameter_noinfo();
        }
        return (EAL.EALCommand_t**)((int)(_Pos * 4u) + *(int*)((nint)vector + 4));
    }
    /// <summary>
    /// Builds a checked iterator positioned at the first-element pointer at byte 4, after checking
    /// that it does not exceed the end-of-elements pointer at byte 8.
    /// </summary>
    internal static unsafe std.VectorIterator* CreateVectorBeginIterator(std.Vector* vector, std.VectorIterator* iterator) {
        EAL.EALCommand_t** first = *(EAL.EALCommand_t***)((nint)vector + 4);
        *(int*)iterator = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8)))) {
            _invalid_parameter_noinfo();
        }
        *(std.Vector**)iterator = vector;
        *(EAL.EALCommand_t***)((nint)iterator + 4) = first;
        return iterator;
    }
    /// <summary>
    /// Empties the vector and, for a nonzero capacity, allocates room for that many elements
    /// through Allocate. The first and end-of-elements pointers are set to the block start, and the
    /// end of storage to start + capacity * 4; capacity 5 at 0x2000 gives 0x2014. The result is
    /// true after allocating.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ReserveVectorCapacity(std.Vector* vector, uint _Capacity) {
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
        // A capacity of 0 allocates nothing and reports false, leaving the vector in the empty
        // state set just above.
        if (_Capacity == 0u) {
            return false;
        }
        // 1073741823 is the largest element count whose byte size still fits in 32 bits
        // (1073741823 * 4 = 4294967292). Larger requests go to ReportLengthError before any byte
        // size is computed.
        if (1073741823u < _Capacity) {
            ReportLengthError();
        }
        // After allocation the vector holds no elements yet: first and end of elements coincide,
        // and only the capacity pointer moves ahead.
        EAL.EALCommand_t** storage = Allocate((std.Allocator*)vector, _Capacity);
        *(EAL.EALCommand_t***)((nint)vector + 4) = storage;
        *(EAL.EALCommand_t***)((nint)vector + 8) = storage;
        *(int*)((nint)vector + 12) = (int)((int)_Capacity * 4 + (nint)storage);
        return true;
    }
    /// <summary>
    /// Same release as DestroyVector: the block is freed when present and all three pointers are
    /// nulled, so repeated calls are harmless.
    /// </summary>
    internal static unsafe void FreeVectorStorage(std.Vector* vector) {
        uint first = (uint)(*(int*)((nint)vector + 4));
        if (first != 0u) {
            free((void*)first);
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }
    /// <summary>
    /// The allocator holds no state, so constructing one just returns the object passed in.
    /// </summary>
    internal static unsafe std.AllocatorRef* InitAllocator(std.AllocatorRef* allocator, std.Allocator* _Al) {
        return allocator;
    }
    /// <summary>
    /// Stateless allocator access: the allocator given is the allocator returned.
    /// </summary>
    internal static unsafe std.Allocator* GetAllocator(std.Allocator* allocator) {
        return allocator;
    }
    /// <summary>
    /// Assigning one stateless allocator to another changes nothing, so the target is returned as
    /// is.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.Allocator* AssignAllocator(std.Allocator* allocator, std.Allocator* other) {
        return allocator;
    }
    /// <summary>
    /// Creates a checked iterator at _Ptr owned by _Pvector. It requires a non-null owner and a
    /// position within first through end of elements, with the end itself allowed. A failed check
    /// calls _invalid_parameter_noinfo.
    /// </summary>
    internal static unsafe std.VectorIterator* InitVectorIterator(std.VectorIterator* iterator, EAL.EALCommand_t** _Ptr, std._Container_base* _Pvector) {
        *(int*)iterator = 0;
        // The owner's bytes 4 and 8 are the same first and end-of-elements pointers the vector
        // helpers use.
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8)))) {
            _invalid_parameter_noinfo();
        }
        *(std._Container_base**)iterator = _Pvector;
        *(EAL.EALCommand_t***)((nint)iterator + 4) = _Ptr;
        return iterator;
    }
    /// <summary>
    /// Counts the elements between two iterators as (left position - right position) / 4; 0x1010
    /// and 0x1004 give 12 / 4 = 3, and the result is negative when the left one comes first. Both
    /// iterators must belong to the same non-null container.
    /// </summary>
    internal static unsafe int GetIteratorDistance(std.VectorIterator* iterator, std.ConstVectorIterator* _Right) {
        uint container = (uint)(*(int*)iterator);
        if (container == 0u || (int)container != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)iterator + 4) - *(int*)((nint)_Right + 4) >> 2;
    }
    /// <summary>
    /// Capacity counts allocated slots as (end of storage - first) / 4, and is 0 when no block
    /// exists. Capacity 5 at 0x2000 reads 0x2014 - 0x2000 = 20, divided by 4.
    /// </summary>
    internal static unsafe uint GetVectorCapacity(std.Vector* vector) {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int capacity;
        if (first == 0u) {
            capacity = 0;
        } else {
            capacity = *(int*)((nint)vector + 12) - (int)first >> 2;
        }
        return (uint)capacity;
    }
    /// <summary>
    /// Always 1073741823, the same element limit ReserveVectorCapacity enforces, whatever the
    /// vector holds.
    /// </summary>
    internal static unsafe uint GetVectorMaxSize(std.Vector* vector) {
        return 1073741823u;
    }
    /// <summary>
    /// Pointer elements have no destructor, so clearing a range has no per-element work.
    /// </summary>
    internal static unsafe void ClearVectorRange(std.Vector* vector, EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last) {
    }
    /// <summary>
    /// Writes the pointer *_Val into _Count consecutive slots starting at _Ptr and returns the slot
    /// after the last one, _Ptr + _Count * 4. A count of 0 writes nothing and returns _Ptr.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** UninitFillN(std.Vector* vector, EAL.EALCommand_t** _Ptr, uint _Count, EAL.EALCommand_t** _Val) {
        EAL.EALCommand_t** position;
        uint remaining = _Count;
        position = _Ptr;
        if (0u < _Count) {
            // Each store copies the whole 4-byte pointer at once through an int, and the slot
            // pointer then advances 4 bytes.
            do {
                *(int*)position = *(int*)_Val;
                remaining = remaining - 1u;
                position = (EAL.EALCommand_t**)((nint)position + 4);
            } while (remaining > 0u);
        }
        return (EAL.EALCommand_t**)((int)(_Count * 4u) + (nint)_Ptr);
    }
    /// <summary>
    /// Releases the whole block through free at once, so the element count is not needed.
    /// </summary>
    internal static unsafe void DeallocateBlock(std.Allocator* allocator, EAL.EALCommand_t** _Ptr, uint count) {
        free((void*)_Ptr);
    }
    /// <summary>
    /// Const counterpart of InitVectorIterator, with the same owner and range checks.
    /// </summary>
    internal static unsafe std.ConstVectorIterator* InitConstVectorIterator(std.ConstVectorIterator* iterator, EAL.EALCommand_t** _Ptr, std._Container_base* _Pvector) {
        *(int*)iterator = 0;
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8)))) {
            _invalid_parameter_noinfo();
        }
        *(std._Container_base**)iterator = _Pvector;
        *(EAL.EALCommand_t***)((nint)iterator + 4) = _Ptr;
        return iterator;
    }
    /// <summary>
    /// Const counterpart of GetIteratorDistance: the same same-container check, then the byte
    /// difference divided by 4.
    /// </summary>
    internal static unsafe int GetConstIteratorDistance(std.ConstVectorIterator* iterator, std.ConstVectorIterator* _Right) {
        uint container = (uint)(*(int*)iterator);
        if (container == 0u || (int)container != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)iterator + 4) - *(int*)((nint)_Right + 4) >> 2;
    }
    /// <summary>
    /// Clears the owner word, so the iterator starts attached to no container.
    /// </summary>
    internal static unsafe std.IteratorBase* InitIteratorBase(std.IteratorBase* iterator) {
        *(int*)iterator = 0;
        return iterator;
    }
    /// <summary>
    /// The allocator reports the same 1073741823-element limit as GetVectorMaxSize.
    /// </summary>
    internal static unsafe uint GetAllocatorMaxSize(std.Allocator* allocator) {
        return 1073741823u;
    }
    /// <summary>
    /// Copies the elements of [_First, _Last) to _Ptr and returns the slot just after the last one
    /// copied. 0x1000 to 0x100C is 3 elements, or 12 bytes, ending at _Ptr + 12. memmove_s keeps
    /// the result correct when the ranges overlap, and an empty range copies nothing.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** MoveVectorRange(std.Vector* vector, EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, EAL.EALCommand_t** _Ptr) {
        int byteCount;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        byteCount = (int)count * 4;
        nint end = byteCount + (nint)_Ptr;
        if (count > 0u) {
            // The same byte count serves as both destination space and length, so memmove_s's size
            // comparison never rejects this copy.
            memmove_s((void*)_Ptr, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return (EAL.EALCommand_t**)end;
    }
    /// <summary>
    /// Stores *_Val into every slot from _First up to, but not including, _Last. Equal bounds mean
    /// an empty range, so nothing is stored.
    /// </summary>
    internal static unsafe void FillRange(EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, EAL.EALCommand_t** _Val) {
        EAL.EALCommand_t** position = _First;
        if ((nint)_First != (nint)_Last) {
            do {
                *(int*)position = *(int*)_Val;
                position = (EAL.EALCommand_t**)((nint)position + 4);
            } while ((nint)position != (nint)_Last);
        }
    }
    /// <summary>
    /// Backward variant: _Dest marks the end of the destination, so the copy lands in [_Dest -
    /// bytes, _Dest), and that start is returned. With 3 elements and _Dest at 0x2010, the copy
    /// starts at 0x2004. memmove_s keeps shifts toward higher addresses correct despite the
    /// overlap.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** MoveBackwardRange(EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, EAL.EALCommand_t** _Dest) {
        int byteCount;
        EAL.EALCommand_t** start;
        int count = (int)((nint)_Last - (nint)_First >> 2);
        byteCount = count * 4;
        // Start is computed even for an empty range, in which case it equals _Dest and nothing is
        // copied.
        start = (EAL.EALCommand_t**)((nint)_Dest - byteCount);
        if (count > 0) {
            memmove_s((void*)start, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return start;
    }
    /// <summary>
    /// Pointer elements need no destruction, so the range is left as is.
    /// </summary>
    internal static unsafe void DestroyRange(EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, std.Allocator* _Al) {
    }
    /// <summary>
    /// Fills _Count slots from _First with *_Val. The allocator is not used because pointer slots
    /// need no construction.
    /// </summary>
    internal static unsafe void FillCountWithAlloc(EAL.EALCommand_t** _First, uint _Count, EAL.EALCommand_t** _Val, std.Allocator* _Al) {
        EAL.EALCommand_t** position;
        uint remaining = _Count;
        position = _First;
        if (0u < _Count) {
            do {
                *(int*)position = *(int*)_Val;
                remaining = remaining - 1u;
                position = (EAL.EALCommand_t**)((nint)position + 4);
            } while (remaining > 0u);
        }
    }
    /// <summary>
    /// Forward copy with the same arithmetic as MoveVectorRange, returning _Dest plus the bytes
    /// copied. The allocator plays no part.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** MoveRangeWithAlloc(EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, EAL.EALCommand_t** _Dest, std.Allocator* _Al) {
        int byteCount;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        byteCount = (int)count * 4;
        nint end = byteCount + (nint)_Dest;
        if (count > 0u) {
            memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return (EAL.EALCommand_t**)end;
    }
    /// <summary>
    /// The iterator is already a raw pointer slot, so unwrapping it means reading the pointer it
    /// holds.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** GetIteratorBase(EAL.EALCommand_t*** _It) {
        return *_It;
    }
    /// <summary>
    /// Fills [_First, _Last) with *_Val, advancing _First itself instead of a local copy; equal
    /// bounds store nothing.
    /// </summary>
    internal static unsafe void FillRangeDirect(EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, EAL.EALCommand_t** _Val) {
        if ((nint)_First != (nint)_Last) {
            do {
                *(int*)_First = *(int*)_Val;
                _First = (EAL.EALCommand_t**)((nint)_First + 4);
            } while ((nint)_First != (nint)_Last);
        }
    }
    /// <summary>
    /// Tag selector: only the type of the returned tag matters for choosing the random-access
    /// overload, so tag is returned unchanged.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* SelectRandomAccessTag(std.random_access_iterator_tag* tag, EAL.EALCommand_t*** first, EAL.EALCommand_t*** second) {
        return tag;
    }
    /// <summary>
    /// Returns a default tag value whose type alone steers overload selection.
    /// </summary>
    internal static unsafe std._Undefined_move_tag SelectUndefinedMoveTag(EAL.EALCommand_t*** iterator) {
        return default(std._Undefined_move_tag);
    }
    /// <summary>
    /// Same backward copy as MoveBackwardRange, reached with tag arguments that carry no data. The
    /// result is _Dest minus count * 4.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** MoveRangeDispatch(EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, EAL.EALCommand_t** _Dest, std.random_access_iterator_tag _First_dest_cat, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag checkedTag) {
        int byteCount;
        EAL.EALCommand_t** start;
        int count = (int)((nint)_Last - (nint)_First >> 2);
        byteCount = count * 4;
        start = (EAL.EALCommand_t**)((nint)_Dest - byteCount);
        if (count > 0) {
            memmove_s((void*)start, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return start;
    }
    /// <summary>
    /// Type-only tag marking the elements as plain scalar pointers.
    /// </summary>
    internal static unsafe std._Scalar_ptr_iterator_tag SelectScalarPtrTag(EAL.EALCommand_t*** first, EAL.EALCommand_t*** second) {
        return default(std._Scalar_ptr_iterator_tag);
    }
    /// <summary>
    /// Scalar pointer elements: no per-element destruction is needed.
    /// </summary>
    internal static unsafe void DestroyRangeScalar(EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, std.Allocator* _Al, std._Scalar_ptr_iterator_tag scalarTag) {
    }
    /// <summary>
    /// Same counted fill as FillCountWithAlloc. The tag arguments only select this overload and are
    /// not read.
    /// </summary>
    internal static unsafe void FillCountDispatch(EAL.EALCommand_t** _First, uint _Count, EAL.EALCommand_t** _Val, std.Allocator* allocator, std._Scalar_ptr_iterator_tag scalarTag, std._Range_checked_iterator_tag checkedTag) {
        EAL.EALCommand_t** position;
        uint remaining = _Count;
        position = _First;
        if (0u < _Count) {
            do {
                *(int*)position = *(int*)_Val;
                remaining = remaining - 1u;
                position = (EAL.EALCommand_t**)((nint)position + 4);
            } while (remaining > 0u);
        }
    }
    /// <summary>
    /// Forward copy identical to MoveRangeWithAlloc, returning _Dest plus the bytes copied.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** MoveRangeAllocDispatch(EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, EAL.EALCommand_t** _Dest, std.Allocator* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag checkedTag) {
        int byteCount;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        byteCount = (int)count * 4;
        nint end = byteCount + (nint)_Dest;
        if (count > 0u) {
            memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return (EAL.EALCommand_t**)end;
    }
    /// <summary>
    /// Returns the pointer held by _It. The tag states that the iterator's base type is unchanged,
    /// so no unwrapping beyond one read is needed.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** GetCheckedIteratorBase(EAL.EALCommand_t*** _It, std._Unchanged_checked_iterator_base_type_tag baseTag) {
        return *_It;
    }
    /// <summary>
    /// Backward copy again, returning the destination start _Dest - count * 4; the tags carry no
    /// data.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** MoveRangeRandomDispatch(EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, EAL.EALCommand_t** _Dest, std.random_access_iterator_tag categoryTag, std._Scalar_ptr_iterator_tag scalarTag, std._Range_checked_iterator_tag checkedTag) {
        int byteCount;
        EAL.EALCommand_t** start;
        int count = (int)((nint)_Last - (nint)_First >> 2);
        byteCount = count * 4;
        start = (EAL.EALCommand_t**)((nint)_Dest - byteCount);
        if (count > 0) {
            memmove_s((void*)start, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return start;
    }
    /// <summary>
    /// Counted fill without an allocator: _Count copies of *_Val from _First, and nothing when
    /// _Count is 0.
    /// </summary>
    internal static unsafe void FillCountNoAlloc(EAL.EALCommand_t** _First, uint _Count, EAL.EALCommand_t** _Val) {
        EAL.EALCommand_t** position;
        uint remaining = _Count;
        position = _First;
        if (0u < _Count) {
            do {
                *(int*)position = *(int*)_Val;
                remaining = remaining - 1u;
                position = (EAL.EALCommand_t**)((nint)position + 4);
            } while (remaining > 0u);
        }
    }
    /// <summary>
    /// Forward copy returning the slot after the last copied element, as in the other forward
    /// moves.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** MoveRangeAlloc(EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, EAL.EALCommand_t** _Dest, std.Allocator* _Al) {
        int byteCount;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        byteCount = (int)count * 4;
        nint end = byteCount + (nint)_Dest;
        if (count > 0u) {
            memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return (EAL.EALCommand_t**)end;
    }
    /// <summary>
    /// Returns tag as given; the iterator argument only supplies its type for overload choice.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* SelectRandomTagFromIter(std.random_access_iterator_tag* tag, EAL.EALCommand_t*** iterator) {
        return tag;
    }
    /// <summary>
    /// Counted fill whose tag arguments select this version and are otherwise unused.
    /// </summary>
    internal static unsafe void FillCountRandomDispatch(EAL.EALCommand_t** _First, uint _Count, EAL.EALCommand_t** _Val, std.random_access_iterator_tag categoryTag, std._Range_checked_iterator_tag checkedTag) {
        EAL.EALCommand_t** position;
        uint remaining = _Count;
        position = _First;
        if (0u < _Count) {
            do {
                *(int*)position = *(int*)_Val;
                remaining = remaining - 1u;
                position = (EAL.EALCommand_t**)((nint)position + 4);
            } while (remaining > 0u);
        }
    }
    /// <summary>
    /// Forward copy with scalar-pointer tags and the same arithmetic as the other forward moves: 2
    /// elements copied to 0x3000 end at 0x3008.
    /// </summary>
    internal static unsafe EAL.EALCommand_t** MoveRangeScalarDispatch(EAL.EALCommand_t** _First, EAL.EALCommand_t** _Last, EAL.EALCommand_t** _Dest, std.Allocator* allocator, std._Scalar_ptr_iterator_tag scalarTag, std._Range_checked_iterator_tag checkedTag) {
        int byteCount;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        byteCount = (int)count * 4;
        nint end = byteCount + (nint)_Dest;
        if (count > 0u) {
            memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return (EAL.EALCommand_t**)end;
    }
    /// <summary>
    /// Counted fill that advances _First and _Count in place. A count of 0 writes nothing.
    /// </summary>
    internal static unsafe void FillCountCheckedDispatch(EAL.EALCommand_t** _First, uint _Count, EAL.EALCommand_t** _Val, std._Range_checked_iterator_tag checkedTag) {
        if (0u < _Count) {
            do {
                *(int*)_First = *(int*)_Val;
                _Count = _Count - 1u;
                _First = (EAL.EALCommand_t**)((nint)_First + 4);
            } while (_Count > 0u);
        }
    }
    /// <summary>
    /// Audio-device event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseAudioDeviceEvent(EAL.EALAudioDeviceEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Invalid get-config event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseInvalidGetConfigEvent(EAL.EALInvalidGetConfigEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Invalid get-status event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseInvalidGetStatusEvent(EAL.EALInvalidGetStatusEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Invalid set-config event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseInvalidSetConfigEvent(EAL.EALInvalidSetConfigEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Valid set-config event, upcast to EALEvent_t and passed to RaiseEvent.
    /// </summary>
    internal static unsafe void RaiseValidSetConfigEvent(EAL.EALValidSetConfigEvent_t* evt) {
        RaiseEvent((EAL.EALEvent_t*)evt);
    }
    /// <summary>
    /// Returns the address of the text stored inline from byte 4 of the event, not a separate
    /// allocation, so it stays valid as long as the event does. The code at byte 36 follows it,
    /// leaving at most 32 bytes for the text.
    /// </summary>
    internal static unsafe sbyte* GetEventText(EAL.EALEvent_t* evt) {
        return (sbyte*)((nint)evt + 4);
    }
    /// <summary>
    /// Reads the int code at byte 36 of the event.
    /// </summary>
    internal static unsafe int GetEventCode(EAL.EALEvent_t* evt) {
        return *(int*)((nint)evt + 36);
    }
    /// <summary>
    /// Stores a socket error code at byte 44, which GetEventSocketError reads back. No other field
    /// changes.
    /// </summary>
    internal static unsafe void SetEventSocketError(EAL.EALEvent_t* evt, int sockError) {
        *(int*)((nint)evt + 44) = sockError;
    }
    /// <summary>
    /// Reads back the socket error stored by SetEventSocketError at byte 44.
    /// </summary>
    internal static unsafe int GetEventSocketError(EAL.EALEvent_t* evt) {
        return *(int*)((nint)evt + 44);
    }
    /// <summary>
    /// Writes the flag as a single byte at offset 52, the byte IsApiEnabled tests.
    /// </summary>
    internal static unsafe void SetApiEnabled(EAL.EALApi_t* api, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool flag) {
        *(bool*)((nint)api + 52) = flag;
    }
    /// <summary>
    /// Thread start routine with the Windows signature. The untyped parameter is the EALUDP_t; it
    /// is passed to RunUdpThread both typed and raw, and RunUdpThread's result is returned.
    /// </summary>
    internal static unsafe uint UdpThreadEntry(void* param) {
        return RunUdpThread((EAL.EALUDP_t*)param, param);
    }
    /// <summary>
    /// Sends iStillToSend bytes from pBuffer to the destination stored in the UDP object, repeating
    /// sendto until every byte is accepted, and returns the total sent. A zero or negative count
    /// sends nothing and returns 0.
    /// </summary>
    internal static unsafe int SendUdpBuffer(EAL.EALUDP_t* udp, sbyte* pBuffer, int iStillToSend) {
        int totalSent = 0;
        if (iStillToSend > 0) {
            // The socket, destination address and address length come from bytes 64, 72 and 88 of
            // the object. The 16 bytes from 72 to 88 hold the sockaddr.
            int* addressLength = (int*)((nint)udp + 88);
            sockaddr* destination = (sockaddr*)((nint)udp + 72);
            int* socketHandle = (int*)((nint)udp + 64);
            do {
                // The full remaining count is offered each time; sendto reports how much of it
                // went out.
                int sent = sendto((uint)(*socketHandle), pBuffer, iStillToSend, 0, destination, *addressLength);
                // Any failed sendto returns -1 at once, even if an earlier pass already sent part
                // of the buffer, so the caller cannot tell how much arrived.
                if (sent < 0) {
                    return -1;
                }
                // A partial send advances the pointer and shrinks the remaining count: 1000 bytes
                // sent as 600 and then 400 end with totalSent 1000 and iStillToSend 0.
                iStillToSend = iStillToSend - sent;
                totalSent = sent + totalSent;
                pBuffer = pBuffer + sent;
            } while (iStillToSend > 0);
        }
        return totalSent;
    }
    /// <summary>
    /// Encodes each byte of unencodedString through EncodeCharacter into encodedStringBuffer,
    /// appends a terminator when room remains, and returns the space left in the buffer, not the
    /// length written.
    /// </summary>
    internal static unsafe int EncodeStringToBuffer(sbyte* unencodedString, sbyte* encodedStringBuffer, uint bufferSize) {
        sbyte* source = unencodedString;
        sbyte* target = encodedStringBuffer;
        bool encoded = true;
        while (*source != 0) {
            // The loop stops at the source terminator, when the space reaches 0, or after a byte
            // for which EncodeCharacter wrote nothing.
            if (bufferSize == 0u || !encoded) {
                break;
            }
            // Masking with 255 passes bytes above 127 as 128 to 255 instead of the negative value
            // an sbyte would sign-extend to, so -23 becomes 233.
            int written = (int)EncodeCharacter((uint)(*source & 255), target, bufferSize);
            target = target + written;
            bufferSize = bufferSize - (uint)written;
            source++;
            // A count of zero or less from EncodeCharacter ends the loop at the next check, though
            // source has already moved past that byte.
            encoded = written > 0;
        }
        // With bufferSize 10 and "ab" encoded at one byte each, 8 remains, so the terminator goes
        // at offset 2 and 8 is returned. When the space is used up exactly, no terminator is
        // written.
        if (bufferSize > 0u) {
            *target = 0;
        }
        return (int)bufferSize;
    }
}
