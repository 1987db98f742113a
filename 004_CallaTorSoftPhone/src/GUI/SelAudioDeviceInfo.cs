/*
 * Keeps one shared record of the chosen sound card's mixer. It finds the mixer whose product name
 * matches, opens it, and walks its destinations to the speakers line. Under that line it records
 * the wave-out and microphone source lines, each with its mute control. LoadSelAudioDev drives
 * this and closes and resets the previous mixer first when the name changes, so the getters and
 * mute setters only give meaningful results after a load that matched. Mute states are cached in
 * fields: getSpkMute, getMicMute and getWOMute re-read the mixer, while the Flags getters return
 * the cache, and the Vista methods read and write mute through m_device into the same cached
 * fields.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using CallaTor.Win32;
// The Vista endpoint type, from NAudio's Core Audio wrappers.
using CoreAudioApi = NAudio.CoreAudioApi;

//
// Singleton
//
namespace CallaTor.SoftPhone.GUI
{
    /// <summary>
    /// Only Instance() creates an object, because the constructor is private, so every caller
    /// shares the same loaded mixer state.
    /// </summary>
    public sealed class SelAudioDeviceInfo
    {
        /// <summary>
        /// Product name of the loaded mixer. Null means nothing is loaded, and LoadSelAudioDev uses
        /// that to choose the first-load path.
        /// </summary>
        private String m_mixerName = null;
        /// <summary>
        /// Stays -1 until LoadSelectedMixer opens a mixer; Dispose and LoadSelAudioDev close it
        /// only when it differs from -1.
        /// </summary>
        private int m_mixerHandle = -1;
        /// <summary>
        /// Position of the matching mixer in the device enumeration, or -1 when no name matched.
        /// </summary>
        private int m_mixerIdx = -1;
        /// <summary>
        /// Destination index of the speakers line and the mixer source indexes of the microphone
        /// and wave-out lines within it; -1 means not found.
        /// </summary>
        private int m_spkLineIdx = -1;
        private int m_wiLineIdx = -1;
        private int m_woSrcLineIdx = -1;

        /// <summary>
        /// Cached mute states. They start at 0, CleanUpObj sets them to -1, and the loaders, the
        /// get methods and the setters overwrite them.
        /// </summary>
        private int m_spkMute = 0;
        private int m_woMute = 0;
        private int m_micMute = 0;

        /// <summary>
        /// Positions in m_srcMixerLines, not mixer source indexes: the list holds only wave-out and
        /// microphone lines, in the order they were met.
        /// </summary>
        private int m_wiListIdx = -1;
        private int m_woListIdx = -1;

        private AudioMixerHelper.MIXERCAPS m_mc;
        private AudioMixerHelper.MIXERLINE m_destSpkMixerLine;
        /// <summary>
        /// Holds MIXERLINE values in an untyped ArrayList; readers cast entries back to
        /// AudioMixerHelper.MIXERLINE.
        /// </summary>
        private ArrayList m_srcMixerLines;

        /// <summary>
        /// Value from FindCtrlInfoByType for the speaker mute control, passed to GetMuteState and
        /// SetMuteState; the code treats -1 as no control found.
        /// </summary>
        private int m_spkCtrlIdx = -1;
        private AudioMixerHelper.MIXERLINECONTROLS m_spkMuteCtrlMxlc;
        private AudioMixerHelper.MIXERCONTROL m_spkMuteCtrlParamInfo;

        /// <summary>
        /// Same scheme as the speaker fields, for the mute control of the wave-out source line.
        /// </summary>
        private int m_woCtrlIdx = -1;
        private AudioMixerHelper.MIXERLINECONTROLS m_woMuteCtrlMxlc;
        private AudioMixerHelper.MIXERCONTROL m_woMuteCtrlParamInfo;

        /// <summary>
        /// Same scheme again, for the mute control of the microphone source line.
        /// </summary>
        private int m_micCtrlIdx = -1;
        private AudioMixerHelper.MIXERLINECONTROLS m_micMuteCtrlMxlc;
        private AudioMixerHelper.MIXERCONTROL m_micMuteCtrlParamInfo;

        /// <summary>
        /// Name, handle and index read by LoadSelectedAudioInMixer, kept apart from the m_mixer
        /// fields.
        /// </summary>
        private String m_aiMixerName = null;
        private int m_aiMixerHandle = -1;
        private int m_aiMixerIdx = -1;

        /* Instance */
        private static SelAudioDeviceInfo instance;

        /* Vista OS */
        private bool m_bIsVistaOS = false;
        /// <summary>
        /// Endpoint used by the Vista mute methods; while it is null they touch only the cached
        /// fields.
        /// </summary>
        private CoreAudioApi.MMDevice m_device = null;

        private SelAudioDeviceInfo() 
        { 
        }

        /// <summary>
        /// Native logging entry point; every diagnostic message in this class goes through it with
        /// a LogErrEnum.ErrorLogType level.
        /// </summary>
        [DllImport("infologwrapper.dll")]
        public static extern void LogMsg(LogErrEnum.ErrorLogType level, string msg);

        /// <summary>
        /// Stores the flag and copies it into AudioMixerHelper.bVistaOS, so the helper and this
        /// class see the same OS choice.
        /// </summary>
        public void SetVistaOS(bool val)
        {
            m_bIsVistaOS = val;
            AudioMixerHelper.bVistaOS = m_bIsVistaOS;
        }

        // Load audio device
        //    use MixerProperties and System Volume
        public void LoadSelAudioDev(String name) 
        {
            // A null or empty name is logged as an error and leaves any current mixer loaded and
            // open.
            if ((null == name) || (name.Equals("")))
            {
                LogMsg(LogErrEnum.ErrorLogType.ERR, "@@@@@@ LoadSelAudioDev(): no name specified to load mixer");
                return;
            }

            // First load: there is no old handle or state to release.
            if (null == m_mixerName)
            {
                m_mixerName = name;
                LoadSelectedMixer();
            }
            else
            {
                // A different name releases the old handle and resets every index before loading.
                // The same name does nothing, so the state is not re-read from the mixer.
                if ((null != m_mixerName) && !(m_mixerName.Equals(name)))
                {
                    if (-1 != m_mixerHandle)
                        AudioMixerHelper.MixerClose(m_mixerHandle);

                    // CleanUpObj reads m_mixerName.Length, so it has to run while the old name is
                    // still set, before the new name is assigned.
                    CleanUpObj();

                    m_mixerName = name;
                    LoadSelectedMixer();
                }
            }
        }

        /// <summary>
        /// Linear search over all mixers that compares product names with case-sensitive
        /// String.Equals. It returns the first matching index, or -1 for a null, empty or unmatched
        /// name. It uses a local caps struct and opens nothing, so the loaded state is left alone.
        /// </summary>
        public int GetMixerIDByName(String devName)
        {
            if (null != devName)
            {
                string s = string.Format("GetMixerIDByName(): devName: {0}", devName);
                LogMsg(LogErrEnum.ErrorLogType.DBG, s);
            }

            if ((null == devName) || (devName.Equals("")))
            {
                LogMsg(LogErrEnum.ErrorLogType.ERR, "@@@@@@ GetMixerIDByName(): no name specified to find the mixerID");
                return -1;
            }

            int numMixers = AudioMixerHelper.GetNumDevs();
            AudioMixerHelper.MIXERCAPS mc;

            for (int i = 0; i < numMixers; i++)
            {
                AudioMixerHelper.GetDevCaps(i, out mc);

                if (devName.Equals(mc.szPname))
                {
                    return i;
                }
            }

            return -1;
        }

        private static object syncLock = new object(); 
        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the object exists, and the
        /// inner test stops two threads that both saw null from each creating one.
        /// </summary>
        public static SelAudioDeviceInfo Instance()
        {
            if (null == instance) 
            { 
                lock (SelAudioDeviceInfo.syncLock)
                { 
                    if (null == instance) 
                    { 
                        instance = new SelAudioDeviceInfo(); 
                    } 
                }
            }

            return instance; 
        }

        // Load mixer object from the selected device    
        private void LoadSelectedMixer()
        {
            // Works from the name LoadSelAudioDev just stored; with a null name only the closing
            // debug log runs.
            if (null != m_mixerName)
            {
                int numMixers = AudioMixerHelper.GetNumDevs();
                int numDest = 0;

                //
                // Find mixer that has the same name
                //
                for (int i = 0; i < numMixers; i++)
                {
                    // Each call overwrites m_mc, so after the loop it holds the caps of the
                    // matched mixer, or of the last mixer enumerated when none matched.
                    AudioMixerHelper.GetDevCaps(i, out m_mc);

                    if (m_mixerName.Equals(m_mc.szPname))
                    {
                        m_mixerIdx = i;
                        // cDestinations bounds the destination loop below; numDest stays 0 when
                        // nothing matched.
                        numDest = m_mc.cDestinations;
                        break;
                    }
                }

                //
                // Look for the appropriate speaker/mic line of that mixer
                //
                if (m_mixerIdx > -1)
                {
                    // The mixer is opened only when a name matched, and the handle is then used
                    // for every line and control query in this method.
                    AudioMixerHelper.MixerOpen(out m_mixerHandle, m_mixerIdx, (IntPtr) 0 );
                    
                    for (int i = 0; i < numDest; i++)
                    {
                        // A fresh struct for each destination. dwDestination and dwSource are set
                        // before GetLineInfo with the DESTINATION flag fills in the rest.
                        m_destSpkMixerLine = new AudioMixerHelper.MIXERLINE();
                        m_destSpkMixerLine.dwDestination = i;
                        m_destSpkMixerLine.dwSource = 0;
                        AudioMixerHelper.GetLineInfo(m_mixerHandle, ref m_destSpkMixerLine, AudioMixerHelper.MIXER_GETLINEINFOF_DESTINATION);
                        
                        // Only the first destination whose component type is SpeakersDestination
                        // is used, because the break at the end of this block ends the search. If
                        // none matches, m_destSpkMixerLine keeps the last destination queried
                        // while m_spkLineIdx stays -1, which is why the speaker line getters test
                        // m_spkLineIdx.
                        if ((MixerLineType.SpeakersDestination == m_destSpkMixerLine.dwComponentType))
                        {
                            m_spkLineIdx = i;

                            //
                            // Get Volume/Mute control
                            //
                            m_spkCtrlIdx = AudioMixerHelper.FindCtrlInfoByType(m_mixerHandle, m_destSpkMixerLine, AudioMixerHelper.MIXERCONTROL_CONTROLTYPE_MUTE, out m_spkMuteCtrlMxlc, out m_spkMuteCtrlParamInfo);
                            // The mute state is read only when a mute control was found; otherwise
                            // m_spkMute keeps its earlier value.
                            if (-1 != m_spkCtrlIdx)
                            {
                                // Get the current Control status
                                AudioMixerHelper.GetMuteState(m_mixerHandle, m_spkCtrlIdx, out m_spkMute);
                            }

                            //
                            // Find wave and mic out source lines in speaker line
                            //
                            int numConnections = m_destSpkMixerLine.cConnections;
                            // A new list for each load. index counts only the entries added, so
                            // for sources [line-in, wave-out, mic] m_woSrcLineIdx is 1 and
                            // m_wiLineIdx is 2, but m_woListIdx is 0 and m_wiListIdx is 1.
                            m_srcMixerLines = new ArrayList();

                            int index = 0;
                            // cConnections of the speakers line is the number of sources feeding
                            // it; each one is queried by destination i and source s.
                            for (int s = 0; s < numConnections; s++)
                            {
                                AudioMixerHelper.MIXERLINE sourceMixerLine = new AudioMixerHelper.MIXERLINE();
                                sourceMixerLine.dwDestination = i;
                                sourceMixerLine.dwSource = s;
                                AudioMixerHelper.GetLineInfo(m_mixerHandle, ref sourceMixerLine, AudioMixerHelper.MIXER_GETLINEINFOF_SOURCE);

                                // If a type appears more than once, later lines overwrite its
                                // index, list position and control fields, but every match is
                                // still appended to the list.
                                if (MixerLineType.WaveOutSource == sourceMixerLine.dwComponentType)
                                {
                                    m_woSrcLineIdx = s;

                                    // The add and the recording of its list position happen under
                                    // the list's SyncRoot, the same lock CleanUpObj takes when it
                                    // clears the list.
                                    lock (m_srcMixerLines.SyncRoot) 
                                    { 
                                        m_srcMixerLines.Add(sourceMixerLine);
                                        m_woListIdx = index++;
                                    }

                                    //
                                    // Get Volume/Mute control
                                    //
                                    m_woCtrlIdx = AudioMixerHelper.FindCtrlInfoByType(m_mixerHandle, sourceMixerLine, AudioMixerHelper.MIXERCONTROL_CONTROLTYPE_MUTE, out m_woMuteCtrlMxlc, out m_woMuteCtrlParamInfo);
                                    if (-1 != m_woCtrlIdx)
                                    {
                                        AudioMixerHelper.GetMuteState(m_mixerHandle, m_woCtrlIdx, out m_woMute);
                                    }

                                }
                                else if (MixerLineType.MicrophoneSource == sourceMixerLine.dwComponentType)
                                {
                                    // Same steps as the wave-out branch, filling the microphone's
                                    // source index, list position and mute control.
                                    m_wiLineIdx = s;

                                    lock (m_srcMixerLines.SyncRoot) 
                                    { 
                                       m_srcMixerLines.Add(sourceMixerLine);
                                        m_wiListIdx = index++;
                                    }

                                    //
                                    // Get Volume/Mute control
                                    //
                                    m_micCtrlIdx = AudioMixerHelper.FindCtrlInfoByType(m_mixerHandle, sourceMixerLine, AudioMixerHelper.MIXERCONTROL_CONTROLTYPE_MUTE, out m_micMuteCtrlMxlc, out m_micMuteCtrlParamInfo);
                                    if (-1 != m_micCtrlIdx)
                                    {
                                        AudioMixerHelper.GetMuteState(m_mixerHandle, m_micCtrlIdx, out m_micMute);
                                    }
                                }
                            }

                            // Stops after the first speakers destination, so later destinations
                            // are never examined.
                            break;
                        }
                    }
                }
            }

            // Logged whether or not a mixer was found; an m_mixerIdx of -1 in the log means no
            // name matched.
            string s1 = string.Format("@@@@@@ LoadSelectedMixer(): m_mixerIdx: {0}, m_mixerName: {1}", m_mixerIdx, m_mixerName); 
            LogMsg(LogErrEnum.ErrorLogType.DBG, s1);
        }

        // Load audio input device
        //    use MixerProperties and System Volume
        //
        private void LoadSelectedAudioInMixer()
        {
            // Same search and line walk as LoadSelectedMixer, keyed on m_aiMixerName and opening
            // into m_aiMixerHandle. The line, control and mute fields it fills are the ones
            // LoadSelectedMixer fills, so whichever load runs later wins.
            if (null != m_aiMixerName)
            {
                
                int numMixers = AudioMixerHelper.GetNumDevs();
                int numDest = 0;

                //
                // Find mixer that has the same name
                //
                for (int i = 0; i < numMixers; i++)
                {
                    AudioMixerHelper.GetDevCaps(i, out m_mc);

                    if (m_aiMixerName.Equals(m_mc.szPname))
                    {
                        m_aiMixerIdx = i;
                        numDest = m_mc.cDestinations;
                        break;
                    }
                }

                //
                // Look for the appropriate speaker/mic line of that mixer
                //
                if (m_aiMixerIdx > -1)
                {
                    AudioMixerHelper.MixerOpen(out m_aiMixerHandle, m_aiMixerIdx, (IntPtr)0);

                    for (int i = 0; i < numDest; i++)
                    {
                        m_destSpkMixerLine = new AudioMixerHelper.MIXERLINE();
                        m_destSpkMixerLine.dwDestination = i;
                        m_destSpkMixerLine.dwSource = 0;
                        AudioMixerHelper.GetLineInfo(m_mixerHandle, ref m_destSpkMixerLine, AudioMixerHelper.MIXER_GETLINEINFOF_DESTINATION);

                        if ((MixerLineType.SpeakersDestination == m_destSpkMixerLine.dwComponentType))
                        {
                            m_spkLineIdx = i;

                            //
                            // Get Volume/Mute control
                            //
                            m_spkCtrlIdx = AudioMixerHelper.FindCtrlInfoByType(m_mixerHandle, m_destSpkMixerLine, AudioMixerHelper.MIXERCONTROL_CONTROLTYPE_MUTE, out m_spkMuteCtrlMxlc, out m_spkMuteCtrlParamInfo);
                            if (-1 != m_spkCtrlIdx)
                            {
                                // Get the current Control status
                                AudioMixerHelper.GetMuteState(m_mixerHandle, m_spkCtrlIdx, out m_spkMute);
                            }

                            //
                            // Find wave and mic out source lines in speaker line
                            //
                            int numConnections = m_destSpkMixerLine.cConnections;
                            m_srcMixerLines = new ArrayList();

                            int index = 0;
                            for (int s = 0; s < numConnections; s++)
                            {
                                AudioMixerHelper.MIXERLINE sourceMixerLine = new AudioMixerHelper.MIXERLINE();
                                sourceMixerLine.dwDestination = i;
                                sourceMixerLine.dwSource = s;
                                AudioMixerHelper.GetLineInfo(m_mixerHandle, ref sourceMixerLine, AudioMixerHelper.MIXER_GETLINEINFOF_SOURCE);

                                if (MixerLineType.WaveOutSource == sourceMixerLine.dwComponentType)
                                {
                                    m_woSrcLineIdx = s;

                                    lock (m_srcMixerLines.SyncRoot)
                                    {
                                        m_srcMixerLines.Add(sourceMixerLine);
                                        m_woListIdx = index++;
                                    }

                                    //
                                    // Get Volume/Mute control
                                    //
                                    m_woCtrlIdx = AudioMixerHelper.FindCtrlInfoByType(m_mixerHandle, sourceMixerLine, AudioMixerHelper.MIXERCONTROL_CONTROLTYPE_MUTE, out m_woMuteCtrlMxlc, out m_woMuteCtrlParamInfo);
                                    if (-1 != m_woCtrlIdx)
                                    {
                                        AudioMixerHelper.GetMuteState(m_mixerHandle, m_woCtrlIdx, out m_woMute);
                                    }

                                }
                                else if (MixerLineType.MicrophoneSource == sourceMixerLine.dwComponentType)
                                {
                                    m_wiLineIdx = s;

                                    lock (m_srcMixerLines.SyncRoot)
                                    {
                                        m_srcMixerLines.Add(sourceMixerLine);
                                        m_wiListIdx = index++;
                                    }

                                    //
                                    // Get Volume/Mute control
                                    //
                                    m_micCtrlIdx = AudioMixerHelper.FindCtrlInfoByType(m_mixerHandle, sourceMixerLine, AudioMixerHelper.MIXERCONTROL_CONTROLTYPE_MUTE, out m_micMuteCtrlMxlc, out m_micMuteCtrlParamInfo);
                                    if (-1 != m_micCtrlIdx)
                                    {
                                        AudioMixerHelper.GetMuteState(m_mixerHandle, m_micCtrlIdx, out m_micMute);
                                    }
                                }
                            }

                            break;
                        }
                    }
                }
            }

            string s1 = string.Format("@@@@@@ LoadSelectedAudioInMixer(): m_mixerIdx: {0}, m_mixerName: {1}", 
                                      m_mixerIdx, m_mixerName); 
            LogMsg(LogErrEnum.ErrorLogType.DBG, s1);
        }

        //
        // Clean up
        //
        private void CleanUpObj()
        {
            // Requires a non-null m_mixerName, which LoadSelAudioDev guarantees on the only path
            // that calls this. The handle is only forgotten here, not closed, so the caller closes
            // it first.
            int len = m_mixerName.Length;
            m_mixerName.Remove(0, len);

            m_mixerName = null;
            m_mixerHandle = -1;
            m_mixerIdx = -1;
            m_spkLineIdx = -1;
            m_woSrcLineIdx = -1;
            m_spkCtrlIdx = -1;
            m_woCtrlIdx = -1;
            m_micCtrlIdx = -1;

            // -1 marks each mute state as unknown until the next load reads it.
            m_spkMute = m_woMute = m_micMute = -1;

            // m_srcMixerLines is null until a speakers line has been found, so the list positions
            // are reset on both paths.
            if (null != m_srcMixerLines)
            {
                lock (m_srcMixerLines.SyncRoot) 
                { 
                    m_srcMixerLines.Clear();
                    m_wiListIdx = m_woListIdx = -1;
                }
            }
            else
            {
                m_wiListIdx = m_woListIdx = -1;
            }
        }

        /// <summary>
        /// Closes the mixer handle if one was opened and forgets it and the mixer's index, and
        /// clears the name, so the next LoadSelAudioDev takes the first-load path even for the
        /// same name.
        /// </summary>
        public void Dispose() 
        {
            string s = string.Format("@@@@@@ SelAudioDeviceInfo::Dispose()" );
            LogMsg(LogErrEnum.ErrorLogType.DBG, s);
            if (-1 != m_mixerHandle)
            {
                AudioMixerHelper.MixerClose(m_mixerHandle);
                m_mixerHandle = -1;
                Console.WriteLine("@@@@@@ SelAudioDeviceInfo::Dispose(): closed mixer handle.");
            }

            m_mixerIdx = -1;
            m_mixerName = null;
        }   


        public String getDevName()
        {
            return m_mixerName;
        }

        public String getSpkLineName()
        {
            String value = "";

            // m_destSpkMixerLine may hold a non-speaker destination, or nothing, when no speakers
            // line was found, so only a valid index returns its name; otherwise the result is an
            // empty string.
            if (m_spkLineIdx > -1)
                value = m_destSpkMixerLine.szName;
            
            return value;
        }

        public Int32  getSpkLineID()
        {
            // Returns -1 under the same condition the name getter uses for its empty string.
            if (m_spkLineIdx > -1)
                return m_destSpkMixerLine.dwLineID;

            return -1;
        }

        public String getSpkCtrlName()
        {
            // Not guarded: returns what the last FindCtrlInfoByType call for the speaker line left
            // in the struct.
            return m_spkMuteCtrlParamInfo.szName;
        }

        public Int32 getSpkCtrlID()
        {
            return m_spkMuteCtrlParamInfo.dwControlID;
        }

        public String getSpkCtrlType()
        {
            // A fixed label, since every line here is searched only for a mute control.
            return "MIXERCONTROL_CONTROLTYPE_MUTE";
        }

        public Int32 getSpkCtrlFlags()
        {
            // Returns the cached state without querying the mixer; getSpkMute gives a fresh value.
            return m_spkMute;
        }

        public void setSpkMute(int val)
        {
            // The cache is updated before the mixer write, and it keeps val whatever the write
            // does, because no result is checked.
            m_spkMute = val;

            AudioMixerHelper.SetMuteState(m_mixerHandle, m_spkCtrlIdx, val);
        }

        public int getSpkMute()
        {
            //
            // Get up-to-date status
            //
            AudioMixerHelper.GetMuteState( m_mixerHandle, m_spkCtrlIdx, out m_spkMute );

            // The hardware value has just been written into m_spkMute, so this call also refreshes
            // what getSpkCtrlFlags returns later.
            return m_spkMute;
        }

        public String getWOLineName()
        {
            String value = "";

            // m_woListIdx is a position in m_srcMixerLines, not the mixer source index; -1 gives
            // an empty name.
            if ( m_woListIdx > -1 )
               value = ((AudioMixerHelper.MIXERLINE) m_srcMixerLines[m_woListIdx]).szName;
            
            return value;
        }

        public Int32  getWOLineID()
        {
            // Returns -1 when no wave-out line was recorded.
            if ( m_woListIdx > -1 )
               return ((AudioMixerHelper.MIXERLINE) m_srcMixerLines[m_woListIdx]).dwLineID;

            return -1;
        }

        public String getWOCtrlName()
        {
            return m_woMuteCtrlParamInfo.szName;
        }

        public Int32 getWOCtrlID()
        {
            return m_woMuteCtrlParamInfo.dwControlID;
        }

        public String getWOCtrlType()
        {
            return "MIXERCONTROL_CONTROLTYPE_MUTE";
        }

        public Int32 getWOCtrlFlags()
        {
            // Cached wave-out state; getWOMute re-reads it on non-Vista systems.
            return m_woMute;
        }

        /// <summary>
        /// Queries the mixer whatever m_bIsVistaOS says; GetMicMuteVista is the endpoint path.
        /// </summary>
        public int getMicMute()
        {
            //
            // Get up-to-date status
            //
            AudioMixerHelper.GetMuteState(m_mixerHandle, m_micCtrlIdx, out m_micMute);

            return m_micMute;
        }

        public void setWOMute(int val)
        {  
            // Same order as setSpkMute: the cache first, then the mixer write through the wave-out
            // control.
            m_woMute = val;

            AudioMixerHelper.SetMuteState(m_mixerHandle, m_woCtrlIdx, val);
            
        }

        public int getWOMute()
        {
            // On Vista the mixer is not queried, and the cached m_woMute, as last set or loaded,
            // is returned.
            if (m_bIsVistaOS)
            {
            }
            else
            {
                //
                // Get up-to-date status
                //
                AudioMixerHelper.GetMuteState( m_mixerHandle, m_woCtrlIdx, out m_woMute );
            }

            return m_woMute;
        }

        public String getWILineName()
        {
            String value = "";

            // Same pattern as the wave-out getters, using the microphone's list position.
            if ( m_wiListIdx > -1 )
               value = ((AudioMixerHelper.MIXERLINE) m_srcMixerLines[m_wiListIdx]).szName;
            
            return value;
        }

        public Int32  getWILineID()
        {
            if ( m_wiListIdx > -1 )
               return ((AudioMixerHelper.MIXERLINE) m_srcMixerLines[m_wiListIdx]).dwLineID;

            return -1;
        }

        public String getWICtrlName()
        {
            return m_micMuteCtrlParamInfo.szName;
        }

        public Int32 getWICtrlID()
        {
            return m_micMuteCtrlParamInfo.dwControlID;
        }

        public String getWICtrlType()
        {
            return "MIXERCONTROL_CONTROLTYPE_MUTE";
        }

        public Int32 getWICtrlFlags()
        {
            // Cached microphone state without a mixer query.
            return m_micMute;
        }

        public void setMicMute(int val)
        {  
            // Updates the cache, then writes the mute through the microphone control.
            m_micMute = val;

            AudioMixerHelper.SetMuteState(m_mixerHandle, m_micCtrlIdx, val);
            
        }


        //
        // Vista OS-support method
        //
        public void SetSpkMuteVista(int devID, int val)
        {
            // The cache is updated even when not on Vista or when m_device is null, so
            // GetSpkMuteVista then returns val.
            m_spkMute = val;

            // Any positive val means mute: 1 or 2 mute, while 0 and -1 unmute.
            bool m = (val > 0) ? true : false;

            if (m_bIsVistaOS)
            { 
                if (null != m_device)
                {
                    m_device.AudioEndpointVolume.Mute = m;
                }
            }
        }

        public int GetSpkMuteVista(int devID)
        {
            // Outside Vista, or with no device, the cached value is returned unchanged. Otherwise
            // the endpoint mute is mapped to 1 or 0 and cached.
            if (m_bIsVistaOS)
            {
                if (null != m_device)
                {
                    bool mute = m_device.AudioEndpointVolume.Mute;

                    if (mute)
                        m_spkMute = 1;
                    else
                        m_spkMute = 0;
                   
                }
            }
            return m_spkMute;
        }
        public void SetMicMuteVista(int devID, int val)
        {
            // Mirrors SetSpkMuteVista for m_micMute, with the same positive-means-mute rule.
            m_micMute = val;

            bool m = (val > 0) ? true : false;

            if (m_bIsVistaOS)
            { 
                if (null != m_device)
                {
                    m_device.AudioEndpointVolume.Mute = m;
                }
            }
        }

        public int GetMicMuteVista(int devID)
        {
            // Mirrors GetSpkMuteVista, caching the endpoint state in m_micMute.
            if (m_bIsVistaOS)
            {
                if (null != m_device)
                {
                    bool mute = m_device.AudioEndpointVolume.Mute;

                    if (mute)
                        m_micMute = 1;
                    else
                        m_micMute = 0;
                   
                }
            }
            return m_micMute;
        }

        public void SetSpeakerVolumeVista(int devID, float volume)
        { 
        }

        public float GetSpeakerVolumeVista(int devID)
        {
            return 0;
        }

        public void SetMicVolumeVista(int devID, float volume)
        {
        }

        public float GetMicVolumeVista(int devID)
        {
            return 0;
        }
    }

}
