/*
 * Wraps the Windows multimedia mixer API in winmm.dll as static helpers: the native structures and
 * constants come first, then methods that open a mixer, find a volume control, and read or write a
 * volume or boolean mute value. A caller opens a mixer with MixerOpen to get a handle. It passes
 * that handle with a target type and a component type to FindVolumeControlID to get a control ID.
 * It then hands the handle and ID to GetVolumeAndBounds, GetVolume, SetVolume or the mute methods,
 * and ends with MixerClose. The shared static flag bVistaOS picks which of two entry points most
 * native calls use, so it must be set before any helper runs.
 */
using System;
using System.Runtime.InteropServices;

namespace CallaTor.Win32
{
    /// <summary>
    /// Only static helpers and interop structures live here, and the private constructor below
    /// stops callers from creating instances.
    /// </summary>
    public sealed class AudioMixerHelper
    {
        // Mixer apis, constants and structure definations

        public const int MMSYSERR_NOERROR = 0;
        /// <summary>
        /// These lengths set the SizeConst of the fixed inline character arrays in the structures,
        /// so they must match the native header or Marshal.SizeOf and the field offsets will be
        /// wrong.
        /// </summary>
        public const int MAXPNAMELEN = 32;
        public const int MIXER_LONG_NAME_CHARS = 64;
        public const int MIXER_SHORT_NAME_CHARS = 16;
        /// <summary>
        /// These are fdwInfo flags for GetLineInfo: DESTINATION picks a line by dwDestination
        /// alone, while SOURCE picks source dwSource of destination dwDestination.
        /// </summary>
        public const int MIXER_GETLINEINFOF_TARGETTYPE = 0x00000004;
        public const int MIXER_GETLINEINFOF_COMPONENTTYPE = 0x00000003;
        public const int MIXER_GETLINEINFOF_LINEID =      0x00000002;
        public const int MIXER_GETLINEINFOF_SOURCE =      0x00000001;
        public const int MIXER_GETLINEINFOF_DESTINATION = 0x00000000;
        /// <summary>
        /// FindVolumeControlID compares these target types against MIXERLINE.dwType.
        /// </summary>
        public const int MIXERLINE_TARGETTYPE_UNDEFINED = 0;
        public const int MIXERLINE_TARGETTYPE_WAVEOUT =   1;
        public const int MIXERLINE_TARGETTYPE_WAVEIN =    2;
        public const int MIXERLINE_TARGETTYPE_MIDIOUT =   3;
        public const int MIXERLINE_TARGETTYPE_MIDIIN =    4;
        public const int MIXERLINE_TARGETTYPE_AUX =       5;
        public const int MIXER_GETCONTROLDETAILSF_VALUE = 0;
        public const int MIXER_GETLINECONTROLSF_ONEBYTYPE = 0x00000002;
        public const int MIXER_GETLINECONTROLSF_ONEBYID = 0x00000001;
        public const int MIXER_GETLINECONTROLSF_ALL = 0x00000000;
        public const int MIXER_SETCONTROLDETAILSF_VALUE = 0;
        
        /// <summary>
        /// GetDevCaps fills this structure, and FindVolumeControlID uses cDestinations as the bound
        /// of its destination scan.
        /// </summary>
        public struct MIXERCAPS
        {
            public short wMid;
            public short wPid;
            public int vDriverVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAXPNAMELEN)] public string szPname;
            public int fdwSupport;
            public int cDestinations;
        }

        /// <summary>
        /// Field order and sizes mirror the native line structure, whose target sub-structure is
        /// flattened into dwType through szPname. dwDestination and dwSource are inputs; dwLineID,
        /// dwType, dwComponentType and cConnections are the outputs that drive the line search.
        /// </summary>
        public struct MIXERLINE
        {
            public int cbStruct;        
            public int dwDestination;   
            public int dwSource ;        
            public int dwLineID;         
            public int fdwLine;          
            /// <summary>
            /// This is declared as IntPtr so its width follows the process pointer size, as the
            /// native pointer-sized field does.
            /// </summary>
            public IntPtr dwUser;           
            public int dwComponentType;  
            public int cChannels;        
            public int cConnections;     
            public int cControls;        
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=MIXER_SHORT_NAME_CHARS)]public string szShortName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=MIXER_LONG_NAME_CHARS)]public string szName; 
            public int dwType;
            public int dwDeviceID;
            public short wMid;
            public short wPid;
            public int vDriverVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=MAXPNAMELEN)] public string szPname;
        }

        /// <summary>
        /// dwControl carries a control type for ONEBYTYPE lookups and a control ID for ONEBYID
        /// lookups. pamxctrl must point to an unmanaged buffer of cControls times cbmxctrl bytes,
        /// which the API fills.
        /// </summary>
        public struct MIXERLINECONTROLS
        {
            public int  cbStruct;
            public int dwLineID;
            public int dwControl;
            public int cControls;
            public int cbmxctrl;
            public IntPtr pamxctrl;
        }

        /// <summary>
        /// paDetails points to an unmanaged buffer of cbDetails bytes per value. With cChannels 1
        /// and cMultipleItems 0, the helpers read or write one value that is treated as applying to
        /// all channels.
        /// </summary>
        public struct MIXERCONTROLDETAILS
        {
            public int cbStruct;            
            public int dwControlID;         
            public int cChannels;           
            public int cMultipleItems;
            public int cbDetails;           
            public IntPtr paDetails;                    
        }
            
             
        public const int MIXERCONTROL_CT_CLASS_FADER =      0x50000000;
        public const int MIXERCONTROL_CT_UNITS_UNSIGNED =   0x00030000;
        /// <summary>
        /// Class bits OR unit bits give 0x50000000 | 0x00030000 = 0x50030000, and the volume fader
        /// is the next subtype, 0x50030001.
        /// </summary>
        public const int MIXERCONTROL_CONTROLTYPE_FADER = (MIXERCONTROL_CT_CLASS_FADER | MIXERCONTROL_CT_UNITS_UNSIGNED);
        public const int MIXERCONTROL_CONTROLTYPE_VOLUME = (MIXERCONTROL_CONTROLTYPE_FADER + 1); 

        public const int MIXERCONTROL_CT_CLASS_SWITCH =     0x20000000;
        public const int MIXERCONTROL_CT_SC_SWITCH_BOOLEAN= 0x00000000;
        public const int MIXERCONTROL_CT_UNITS_BOOLEAN =    0x00010000;
        /// <summary>
        /// The boolean switch type is 0x20000000 | 0 | 0x00010000 = 0x20010000, so MUTE below works
        /// out to 0x20010002.
        /// </summary>
        public const int MIXERCONTROL_CONTROLTYPE_BOOLEAN= MIXERCONTROL_CT_CLASS_SWITCH 
                                                       | MIXERCONTROL_CT_SC_SWITCH_BOOLEAN
                                                       | MIXERCONTROL_CT_UNITS_BOOLEAN;
        public const int MIXERCONTROL_CONTROLTYPE_MUTE = MIXERCONTROL_CONTROLTYPE_BOOLEAN + 2; 
        
        /// <summary>
        /// Destination component types count up from 0 and source types from 4096, so SPEAKERS is 4
        /// and MICROPHONE is 4099. FindVolumeControlID matches its componentType argument against
        /// source lines.
        /// </summary>
        public const int MIXERLINE_COMPONENTTYPE_DST_FIRST =        0;
        public const int MIXERLINE_COMPONENTTYPE_DST_SPEAKERS =    (MIXERLINE_COMPONENTTYPE_DST_FIRST + 4);
        public const int MIXERLINE_COMPONENTTYPE_DST_WAVEIN =      (MIXERLINE_COMPONENTTYPE_DST_FIRST + 7);
        public const int MIXERLINE_COMPONENTTYPE_DST_VOICEIN =     (MIXERLINE_COMPONENTTYPE_DST_FIRST + 8);
        public const int MIXERLINE_COMPONENTTYPE_SRC_FIRST =         4096;
        public const int MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE =  (MIXERLINE_COMPONENTTYPE_SRC_FIRST + 3);
        public const int MIXERLINE_COMPONENTTYPE_SRC_LINE =        (MIXERLINE_COMPONENTTYPE_SRC_FIRST + 2);
        public const int MIXERLINE_COMPONENTTYPE_SRC_WAVEOUT =     (MIXERLINE_COMPONENTTYPE_SRC_FIRST + 8);
        public const int MIXERLINE_COMPONENTTYPE_SRC_COMPACTDISC = (MIXERLINE_COMPONENTTYPE_SRC_FIRST + 5);
        /// <summary>
        /// These are the window messages sent to the window passed to MixerOpen when a line or a
        /// control on the open mixer changes.
        /// </summary>
        public const int MM_MIXM_LINE_CHANGE = 0x3D0; 
        public const int MM_MIXM_CONTROL_CHANGE = 0x3D1; 

        /// <summary>
        /// Both reserved arrays pad the native bounds and metrics unions. lMinimum, lMaximum and
        /// four reserved ints fill six 32-bit slots, and cSteps with five reserved ints fills six
        /// more, so Marshal.SizeOf matches the native size.
        /// </summary>
        public struct MIXERCONTROL
        {
            public int  cbStruct;
            public int dwControlID;
            public int dwControlType;
            public int fdwControl;
            public int cMultipleItems;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=MIXER_SHORT_NAME_CHARS)]public string szShortName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=MIXER_LONG_NAME_CHARS)]public string szName;
            public int lMinimum;
            public int lMaximum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]public int[] reserved1After2;
            public int cSteps;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]public int[] reserved2After1;
        }

        public uint MMRESULT;
        
        /// <summary>
        /// MixerOpen passes this flag only when it gets a non-zero window handle, so change
        /// notifications go to that window.
        /// </summary>
        private const int CALLBACK_WINDOW = 0x00010000;

        /// <summary>
        /// Each value is one 32-bit int, and non-zero means the switch is on. For a mute control,
        /// that means muted.
        /// </summary>
        public struct MIXERCONTROLDETAILS_BOOLEAN
        {
            public int fValue;
        }

        /// <summary>
        /// This holds one unsigned value per channel entry, in the range given by the control's
        /// lMinimum and lMaximum.
        /// </summary>
        public struct MIXERCONTROLDETAILS_UNSIGNED
        {
            public UInt32 dwValue;
        }

        /// <summary>
        /// Every helper reads this process-wide switch to choose between the plain-named and
        /// A-suffixed imports. It starts false, so the A-suffixed ones are used until a caller sets
        /// it.
        /// </summary>
        public static bool bVistaOS = false;

        /// <summary>
        /// Each import returns an MMRESULT code, which the helpers compare with MMSYSERR_NOERROR
        /// where they check it.
        /// </summary>
        [DllImport("winmm.dll")] 
        static extern int mixerClose(int hmx);
        
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)] 
        static extern int mixerGetControlDetailsA(int hmxobj, ref MIXERCONTROLDETAILS pmxcd, int fdwDetails);
        
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)] 
        static extern int mixerGetDevCapsA(int uMxId,out MIXERCAPS pmxcaps, int cbmxcaps);
        
        [DllImport("winmm.dll")] 
        static extern int mixerGetID(int hmxobj, out int pumxID, int fdwId);
        
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)] 
        static extern int mixerGetLineControlsA(int hmxobj, ref MIXERLINECONTROLS pmxlc, int fdwControls);
        
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)] 
        static extern int mixerGetLineInfoA(int hmxobj, ref MIXERLINE pmxl, int fdwInfo);
        
        [DllImport("winmm.dll")] 
        static extern int mixerGetNumDevs();
        
        [DllImport("winmm.dll")] 
        static extern int mixerMessage(int hmx, int uMsg, int dwParam1, int dwParam2);
        
        [DllImport("winmm.dll")] 
        static extern int mixerOpen(out int phmx, int uMxId, int dwCallback, int dwInstance, int fdwOpen);
        
        /// <summary>
        /// This import has no A-suffixed twin, so SetVolume and SetMuteState call it whatever
        /// bVistaOS holds.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        static extern int mixerSetControlDetails(int hmxobj, ref MIXERCONTROLDETAILS pmxcd, int fdwDetails);
    
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)] 
        static extern int mixerGetControlDetails(int hmxobj, ref MIXERCONTROLDETAILS pmxcd, int fdwDetails);
        
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)] 
        static extern int mixerGetDevCaps(int uMxId,out MIXERCAPS pmxcaps, int cbmxcaps);
        
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)] 
        static extern int mixerGetLineControls(int hmxobj, ref MIXERLINECONTROLS pmxlc, int fdwControls);
        
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)] 
        static extern int mixerGetLineInfo(int hmxobj, ref MIXERLINE pmxl, int fdwInfo);
        
        // AudioMixerHelper Class Constructor replacement
        private AudioMixerHelper()
        {
            System.Console.WriteLine("AudioMixerHelper() constructor.");
        }
        
        /// <summary>
        /// Returns the volume fader ID for the first destination line whose target type equals
        /// targetType, or -1. It first asks that destination for its own volume control. If there
        /// is none, it walks the destination's source lines and takes the volume control of the
        /// first one whose component type equals componentType. For example, targetType WAVEIN with
        /// componentType 4099 falls back to the microphone source feeding the recording
        /// destination.
        /// </summary>
        public static int FindVolumeControlID(int mixerHandle, int targetType, int componentType)
        {
            // The -1 result means no matching line or control was found, and callers must check
            // for it before using the ID.
            int volControlID = -1;
            MIXERCAPS mxcaps; 
            
            if (bVistaOS)
                mixerGetDevCaps(mixerHandle, out mxcaps, Marshal.SizeOf(typeof(MIXERCAPS)));
            else    
                mixerGetDevCapsA(mixerHandle, out mxcaps, Marshal.SizeOf(typeof(MIXERCAPS)));
            int destinationCount = mxcaps.cDestinations;
            
            MIXERLINE ml = new AudioMixerHelper.MIXERLINE();
            int destIndex;          // Loop counter
            bool matchFound = false;
            // The condition tests matchFound, so the loop stops right after a match, with
            // destIndex already one past it. The matched line is carried forward in ml, not by the
            // index.
            for(destIndex=0; destIndex<destinationCount && !matchFound; destIndex++)
            {
                ml.dwDestination = destIndex;
                // ml is reused for every query, so dwSource is reset here rather than left from an
                // earlier call.
                ml.dwSource = 0;
                GetLineInfo(mixerHandle, ref ml, MIXER_GETLINEINFOF_DESTINATION);
                // dwType is the target type of the destination just read, for example 1 for
                // WAVEOUT or 2 for WAVEIN.
                matchFound = ml.dwType == targetType;
                
            }
            // Did we find a matching destination line?
            if (matchFound)
            {
                // GetControlID writes volControlID only on success, so a false result leaves it at
                // -1 and triggers the source search.
                bool getControlIDSuccess = GetControlID(mixerHandle, ml.dwLineID, MIXERCONTROL_CONTROLTYPE_VOLUME, ref volControlID);
                if (!getControlIDSuccess)
                {
                    // The source count must be captured here, because each SOURCE query below
                    // overwrites ml, including cConnections, with the source line's data.
                    int sourceCount = ml.cConnections;
                    bool sourceMatchFound = false;
                    // The counter now indexes sources, and dwDestination still holds the matched
                    // destination, so each query reads a source of that destination.
                    for(destIndex=0; destIndex<sourceCount && !sourceMatchFound; destIndex++)
                    {
                        ml.dwSource = destIndex;
                        GetLineInfo(mixerHandle, ref ml, MIXER_GETLINEINFOF_SOURCE);
                        sourceMatchFound = ml.dwComponentType == componentType;
                       
                    }
                    // Did we find a matching source line?
                    if (sourceMatchFound)
                    {
                        // If the matched source has no volume control, volControlID stays -1.
                        GetControlID(mixerHandle, ml.dwLineID, MIXERCONTROL_CONTROLTYPE_VOLUME, ref volControlID);
                    }
                }
            }

            return volControlID;
        }
        
        /// <summary>
        /// Asks for the single control whose type is controlType on line ml. The value goes into
        /// dwControl with ONEBYTYPE, so it must be a control type such as
        /// MIXERCONTROL_CONTROLTYPE_MUTE. It returns that control's ID, or -1 on failure. The
        /// request and the decoded MIXERCONTROL are handed back too, so callers can read names or
        /// bounds; on failure mxc stays default. The control buffer is freed before returning, so
        /// the request's pamxctrl no longer points at it.
        /// </summary>
        public static int FindCtrlInfoByType(int mixerHandle, MIXERLINE ml, int controlType, out MIXERLINECONTROLS mxlc, out MIXERCONTROL mxc)
        {
            int theControlID = -1;
            mxlc = new MIXERLINECONTROLS();
            mxc = new MIXERCONTROL();
            int sizeMixerCtrl = Marshal.SizeOf(typeof(MIXERCONTROL));
            // The buffer holds exactly one MIXERCONTROL, matching cControls 1 and cbmxctrl, and
            // the API writes the found control into it.
            mxlc.pamxctrl = Marshal.AllocCoTaskMem(sizeMixerCtrl);
            // The API reads cbStruct to learn the size of the structure it was given.
            mxlc.cbStruct = Marshal.SizeOf(mxlc);
            mxlc.dwLineID = ml.dwLineID; 
            mxlc.dwControl = controlType;
            mxlc.cControls = 1;                                        
            mxlc.cbmxctrl = sizeMixerCtrl;
                    
            int result;
            if (bVistaOS)
                result = mixerGetLineControls(mixerHandle, ref mxlc, MIXER_GETLINECONTROLSF_ONEBYTYPE);
            else    
                result = mixerGetLineControlsA(mixerHandle, ref mxlc, MIXER_GETLINECONTROLSF_ONEBYTYPE);
            
            if (result == MMSYSERR_NOERROR)
            {
                // PtrToStructure copies the native bytes into a managed MIXERCONTROL, turning the
                // fixed ANSI arrays into strings.
                mxc = (MIXERCONTROL)Marshal.PtrToStructure(mxlc.pamxctrl, typeof(MIXERCONTROL));
                theControlID = mxc.dwControlID;
            }
            Marshal.FreeCoTaskMem(mxlc.pamxctrl);

            return theControlID;
        }

        /// <summary>
        /// Makes the same by-type request as FindCtrlInfoByType but reports success as a bool and
        /// writes id only on success. A failed lookup therefore leaves the caller's value, such as
        /// -1, untouched, which FindVolumeControlID relies on.
        /// </summary>
        public static bool GetControlID(int mixerHandle, int lineID, int controlType, ref int id)
        { 
            MIXERLINECONTROLS mlc = new MIXERLINECONTROLS();
            int sizeMixerCtrl = Marshal.SizeOf(typeof(MIXERCONTROL));
            mlc.pamxctrl = Marshal.AllocCoTaskMem(sizeMixerCtrl);
            mlc.cbStruct = Marshal.SizeOf(mlc);
            mlc.dwLineID = lineID; 
            mlc.dwControl = controlType;
            mlc.cControls = 1;                                        
            mlc.cbmxctrl = sizeMixerCtrl;
                    
            int result;
            if (bVistaOS)
                result = mixerGetLineControls(mixerHandle, ref mlc, MIXER_GETLINECONTROLSF_ONEBYTYPE);
            else    
                result = mixerGetLineControlsA(mixerHandle, ref mlc, MIXER_GETLINECONTROLSF_ONEBYTYPE);
                        
            if (result == MMSYSERR_NOERROR)
            {
                MIXERCONTROL mc = (MIXERCONTROL)Marshal.PtrToStructure(mlc.pamxctrl, typeof(MIXERCONTROL));
                id = mc.dwControlID;
            }
            Marshal.FreeCoTaskMem(mlc.pamxctrl);

            return result == MMSYSERR_NOERROR;
        }

        /// <summary>
        /// Looks the control up by ID with ONEBYID, so dwControl holds the ID and dwLineID is left
        /// for the API. On success it copies the bounds and then reads the current value through
        /// GetVolume. On failure all three outputs stay 0. For example, a fader reporting 0 and
        /// 65535 yields min 0 and max 65535.
        /// </summary>
        public static void GetVolumeAndBounds(int mixerHandle, int volControlID, out uint currentVolume, out uint min, out uint max)
        {
            currentVolume = 0;
            min = 0;
            max = 0;
            MIXERLINECONTROLS mlc = new MIXERLINECONTROLS();
            int sizeMixerCtrl = Marshal.SizeOf(typeof(MIXERCONTROL));
            mlc.pamxctrl = Marshal.AllocCoTaskMem(sizeMixerCtrl);
            mlc.cbStruct = Marshal.SizeOf(mlc);
            mlc.dwControl = volControlID;                                        
            mlc.cControls = 1;                                        
            mlc.cbmxctrl = sizeMixerCtrl;

            int result;
            if (bVistaOS)
                result = mixerGetLineControls(mixerHandle, ref mlc, MIXER_GETLINECONTROLSF_ONEBYID);
            else    
                result = mixerGetLineControlsA(mixerHandle, ref mlc, MIXER_GETLINECONTROLSF_ONEBYID);
            
            if (MMSYSERR_NOERROR == result)
            {
                MIXERCONTROL mc = (MIXERCONTROL)Marshal.PtrToStructure(mlc.pamxctrl, typeof(MIXERCONTROL));
                // The signed native bounds are reinterpreted as unsigned, matching the unsigned
                // units of a volume fader.
                min = (uint)mc.lMinimum;
                max = (uint)mc.lMaximum;        
                GetVolume(mixerHandle, volControlID, out currentVolume);
            }
            Marshal.FreeCoTaskMem(mlc.pamxctrl);
        } 

        /// <summary>
        /// Reads one unsigned value through a single-channel request into a freshly allocated
        /// unmanaged buffer, then copies it out of that buffer. A failed request reports 0.
        /// </summary>
        public static void GetVolume(int mixerHandle, int volControlID, out uint currentVolume)
        {
            int sizeOfDetails = Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_UNSIGNED));
            MIXERCONTROLDETAILS mcd = new MIXERCONTROLDETAILS();
            mcd.cbStruct = Marshal.SizeOf(mcd);
            mcd.dwControlID = volControlID;
            mcd.paDetails = Marshal.AllocCoTaskMem(sizeOfDetails);
            mcd.cChannels = 1;                                        
            mcd.cMultipleItems = 0;
            mcd.cbDetails = sizeOfDetails;
            int result;
            if (bVistaOS)
                result = mixerGetControlDetails(mixerHandle, ref mcd, MIXER_GETCONTROLDETAILSF_VALUE);
            else    
                result = mixerGetControlDetailsA(mixerHandle, ref mcd, MIXER_GETCONTROLDETAILSF_VALUE);
        
            MIXERCONTROLDETAILS_UNSIGNED udetail = (MIXERCONTROLDETAILS_UNSIGNED)Marshal.PtrToStructure(mcd.paDetails, typeof(MIXERCONTROLDETAILS_UNSIGNED));
            Marshal.FreeCoTaskMem(mcd.paDetails);
            currentVolume = (result == MMSYSERR_NOERROR) ? udetail.dwValue : 0;
        }

        /// <summary>
        /// The value should lie between the min and max that GetVolumeAndBounds reports for the
        /// same control. It is marshaled into an unmanaged buffer and passed in a single-channel
        /// request.
        /// </summary>
        public static void SetVolume(int mixerHandle, int volControlID, uint volume)
        {
            int sizeOfDetails = Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_UNSIGNED));

            // New structure
            MIXERCONTROLDETAILS mcd = new MIXERCONTROLDETAILS();
            mcd.cbStruct = Marshal.SizeOf(mcd);
            mcd.dwControlID = volControlID;
            mcd.paDetails = Marshal.AllocCoTaskMem(sizeOfDetails);
            mcd.cChannels = 1; 
            mcd.cMultipleItems = 0;
            mcd.cbDetails = sizeOfDetails;
            
            MIXERCONTROLDETAILS_UNSIGNED udetail = new MIXERCONTROLDETAILS_UNSIGNED();
            udetail.dwValue = volume;    // Set volume
            // fDeleteOld is false because the buffer was just allocated and holds no earlier
            // structure to release.
            Marshal.StructureToPtr(udetail, mcd.paDetails, false);
            
            mixerSetControlDetails(mixerHandle, ref mcd, MIXER_SETCONTROLDETAILSF_VALUE); // set volume
            Marshal.FreeCoTaskMem(mcd.paDetails);
        }

        /// <summary>
        /// Reads the boolean value of the control volControlID names, so that ID should identify a
        /// switch such as one found with MIXERCONTROL_CONTROLTYPE_MUTE. Non-zero means muted, and a
        /// failed call reports 0.
        /// </summary>
        public static void GetMuteState(int mixerHandle, int volControlID, out int muteState)
        {
            MIXERCONTROLDETAILS_BOOLEAN details;
            MIXERCONTROLDETAILS mcdtl = new MIXERCONTROLDETAILS();
            mcdtl.cbStruct = Marshal.SizeOf(mcdtl);
            mcdtl.dwControlID = volControlID;
            mcdtl.cChannels = 1;                                        
            mcdtl.cMultipleItems = 0;

            int sizeMixerControlDetailsBoolean = Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_BOOLEAN));
            mcdtl.cbDetails = sizeMixerControlDetailsBoolean;
            mcdtl.paDetails = Marshal.AllocHGlobal(Marshal.SizeOf(sizeMixerControlDetailsBoolean));
    
            int retcode;
            // Both branches behave the same except for which import they call. Either one returns
            // early with muteState 0 when the call fails.
            if (bVistaOS)
            {
                if ((retcode = mixerGetControlDetails(mixerHandle, ref mcdtl, MIXER_GETCONTROLDETAILSF_VALUE)) != MMSYSERR_NOERROR)
                {
                    Marshal.FreeHGlobal(mcdtl.paDetails);
                    muteState = 0;
                    return;
                }
                details = (MIXERCONTROLDETAILS_BOOLEAN)Marshal.PtrToStructure(mcdtl.paDetails, typeof(MIXERCONTROLDETAILS_BOOLEAN));         
                muteState = details.fValue;
        
            }
            else
            {    
                if ((retcode = mixerGetControlDetailsA(mixerHandle, ref mcdtl, MIXER_GETCONTROLDETAILSF_VALUE)) != MMSYSERR_NOERROR)
                {
                    Marshal.FreeHGlobal(mcdtl.paDetails);
                    muteState = 0;
                    return;
                }
                details = (MIXERCONTROLDETAILS_BOOLEAN)Marshal.PtrToStructure(mcdtl.paDetails, typeof(MIXERCONTROLDETAILS_BOOLEAN));         
                muteState = details.fValue;
            }
            Marshal.FreeHGlobal(mcdtl.paDetails);
        }

        /// <summary>
        /// Writes muteSwitch as the single boolean value of control ctrlID, so 1 mutes and 0
        /// unmutes when ctrlID is a mute control.
        /// </summary>
        public static void SetMuteState(int mixerHandle, int ctrlID, int muteSwitch)
        {
            int sizeOfDetails = Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_BOOLEAN));
            MIXERCONTROLDETAILS mcd = new MIXERCONTROLDETAILS();
            mcd.cbStruct = Marshal.SizeOf(mcd);
            mcd.dwControlID = ctrlID;
            mcd.paDetails = Marshal.AllocCoTaskMem(sizeOfDetails);
            mcd.cChannels = 1;                                        
            mcd.cMultipleItems = 0;
            mcd.cbDetails = sizeOfDetails;

            MIXERCONTROLDETAILS_BOOLEAN udetail = new MIXERCONTROLDETAILS_BOOLEAN ();
            udetail.fValue = muteSwitch;    // Set mute
            Marshal.StructureToPtr(udetail, mcd.paDetails, false);

            // set mute
            mixerSetControlDetails(mixerHandle, ref mcd, MIXER_SETCONTROLDETAILSF_VALUE);
            Marshal.FreeCoTaskMem(mcd.paDetails);
        }
        
        /// <summary>
        /// A zero hWnd opens the mixer with no notification flag. Any other handle adds
        /// CALLBACK_WINDOW, so line and control change messages go to that window. The returned
        /// handle is what the other helpers take.
        /// </summary>
        public static void MixerOpen(out int mixerHandle, int mixerID, IntPtr hWnd)
        {
            mixerOpen(out mixerHandle, mixerID, (int)hWnd, 0, ((int)hWnd == 0)?0:CALLBACK_WINDOW);        
        }
        
        /// <summary>
        /// Releases a handle from MixerOpen, after which that handle must not be passed to the
        /// other helpers.
        /// </summary>
        public static void MixerClose(int mixerHandle)
        {
            mixerClose(mixerHandle);
        }
        
        /// <summary>
        /// Valid mixer IDs run from 0 to this count minus 1; with 2 devices, MixerOpen and
        /// GetDevCaps accept IDs 0 and 1.
        /// </summary>
        public static int GetNumDevs()
        {
            return mixerGetNumDevs();        
        }
        
        /// <summary>
        /// Returns the MMRESULT of the capabilities query for device id. On success,
        /// mc.cDestinations gives the number of destination lines.
        /// </summary>
        public static int GetDevCaps(int id, out MIXERCAPS mc)
        {
            mc = new AudioMixerHelper.MIXERCAPS();
            if (bVistaOS)
                return mixerGetDevCaps(id, out mc, 
                            Marshal.SizeOf(mc));        
            else
                return mixerGetDevCapsA(id, out mc, 
                            Marshal.SizeOf(mc));        
        }
        
        /// <summary>
        /// Sets cbStruct on every call so callers need not. fdwInfo decides which input fields of
        /// ml pick the line, and the call overwrites ml with that line's data.
        /// </summary>
        public static int GetLineInfo(int handle, ref MIXERLINE ml, int fdwInfo)
        {
            ml.cbStruct = Marshal.SizeOf(ml);
            if (bVistaOS)
                return mixerGetLineInfo(handle, ref ml, fdwInfo);        
            else
                return mixerGetLineInfoA(handle, ref ml, fdwInfo);        
        }
        
        /// <summary>
        /// Passes 0 as the object flags and returns the ID the call writes into mixerID.
        /// </summary>
        public static int GetMixerId(int handle)
        {
            int mixerID;
            mixerGetID(handle, out mixerID, 0);                
            return mixerID;        
        }

    }
}
