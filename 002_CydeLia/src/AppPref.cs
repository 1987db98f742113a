/*
 * Keeps the client's user settings as paths into an XML preferences document that is handled by a
 * PrefManager. The constructor points that manager at an embedded default config resource and a
 * default file name. Every property goes through the manager on each get. On set, it writes
 * through the manager and then raises its own Changed event, so nothing is cached in this class.
 * Start with Windows is the exception: its state lives in the Windows Run registry key and is
 * mirrored into the file. Call openPreferences before relying on stored values, savePreferences to
 * persist them, and defaultPreferences to discard them and reopen. "Don't show again" flags are
 * kept per dialog and per filtered user name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace CydeLia
{
    /// <summary>
    /// Each setting pairs an XML path constant with a default that is always text, even for int and
    /// bool settings, because the manager's getters take the default in string form. Bool setters
    /// store value.ToString(), so values written here read "True" or "False", while the defaults
    /// are lowercase "true" or "false".
    /// </summary>
    public class AppPref
    {
        // These constants were used in v7, so don't change them without also changing
        // the install scripts for v7/Server and v7/Clients.
        private const string WIN_START_REG = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
        /// <summary>
        /// Appended to Application.StartupPath to build the command stored in the Run key, so the
        /// executable must sit in the startup directory under exactly this name.
        /// </summary>
        private const string IT8602_EXE = "IT8602_IP_SoftPhone.exe";

        // XML file paths
        private const string TECH_SUPPORT_EMAIL = "Config/TechSupportEmail";	// technical support email address

        private const string TECH_SUPPORT_EMAIL_DEFAULT = "";	// No default

        //v7 in UI-->System Audio Interface
        private const string AUDIO_INTERFACE = "Config/SystemAudioInterface";	// audio interface being used
        private const string AUDIO_INTERFACE_DEFAULT = "";							// None

        private const string DUAL_DEV_RING = "Config/DualDeviceRing";			// ring speaker every time a ringer does?
        private const string DUAL_DEV_RING_DEFAULT = "true";

        private const string AUDIO_IN_IF = "Config/AudioInInterface";					// audio in interface selected
        private const string AUDIO_IN_IF_DEFAULT = "";									// none selected

        private const string AUDIO_OUT_IF = "Config/AudioOutInterface";					// audio out interface selected
        private const string AUDIO_OUT_IF_DEFAULT = "";									// none selected

        private const string RING_OUT_IF = "Config/RingOutInterface";					// ring out interface selected
        private const string RING_OUT_IF_DEFAULT = "";									// none selected

        private const string AUDIO_SEL_ID = "Config/SystemAudioSelectedID";			// audio interface device ID
        private const string AUDIO_SEL_IDDEFAULT = "0";								// first device id

        private const string AUDIO_IN_SEL_ID = "Config/AudioInSelID";					// audio in device ID
        private const string AUDIO_IN_SEL_IDDEFAULT = "0";							// first id

        private const string AUDIO_OUT_SEL_ID = "Config/AudioOutSelID";				// audio out device ID
        private const string AUDIO_OUT_SEL_IDDEFAULT = "0";							// first id

        private const string RING_OUT_SEL_ID = "Config/RingOutSelID";					// ring out device ID
        private const string RING_OUT_SEL_IDDEFAULT = "0";							// first id


        private const string ALWAYS_ON_TOP = "Config/AlwaysOnTop";						// keep application always on top
        private const string ALWAYS_ON_TOP_DEFAULT = "false";							// off


        private const string RUN_ON_WIN_START = "Config/RunOnWindowsStart";			// start the application with windows
        private const string RUN_ON_WIN_START_DEFAULT = "false";						// off

        private const string SHOW_APP_ON_RING = "Config/AppOnRing/Show";				// show (or hide) application on ring
        private const string SHOW_APP_ON_RING_DEFAULT = "true";						// on

        private const string MAKE_ACTIVE_ON_RING = "Config/AppOnRing/MakeActive";		// bring application be on top if ringing
        private const string MAKE_ACTIVE_ON_RING_DEFAULT = "false";					//no effect if show if show/hidden = "false"

        private const string NO_SLEEP_WHEN_RUNNING = "Config/NoSleep/WhenRunning";		// disable sleep while application running
        private const string NO_SLEEP_WHEN_RUNNING_DEFAULT = "true";					// on

        private const string NO_SAVER_ON_CALL = "Config/NoScreenSaver/OnCall";			// disable screen saver while application in call
        private const string NO_SAVER_ON_CALL_DEFAULT = "true";						// both settings turn on or off the screensaver while in a call

        private const string NO_SAVER_WHEN_RUNNING = "Config/NoScreenSaver/WhenRunning";	// disable screen saver while application running
        private const string NO_SAVER_WHEN_RUNNING_DEFAULT = "false";					// off

        private const string STARTUP_AUTOMATIC = "Config/StartupWakeup/Automatic";		// automatic wakeup on startup
        private const string STARTUP_AUTOMATIC_DEFAULT = "false";						// off
        private const string STARTUP_PROMPT = "Config/StartupWakeup/Prompt";			// prompt for wakeup on startup
        private const string STARTUP_PROMPT_DEFAULT = "false";							// off

        private const string DND_EXIT_ENABLED = "Config/DndExit/Enabled";				// enable exit from DND when message is selected
        private const string DND_EXIT_ENABLED_DEFAULT = "false";						// off

        private const string DND_EXIT_MESSAGE_NUM = "Config/DndExit/MessageNumber";		// DND exit message number
        private const string DND_EXIT_MESSAGE_NUM_DEFAULT = "01";						// not selectable

        private const string DND_EXIT_MESSAGE_STR = "Config/DndExit/MessageString";		// DND exit message string
        private const string DND_EXIT_MESSAGE_STR_DEFAULT = "";							// none

        private const string DND_IDLE_ENABLED = "Config/DndIdle/Enabled";				// enable when PC is idle
        private const string DND_IDLE_ENABLED_DEFAULT = "false";						// off

        private const string DND_IDLE_MESSAGE_NUM = "Config/DndIdle/MessageNumber";		// DND idle message number
        private const string DND_IDLE_MESSAGE_NUM_DEFAULT = "01";						// not selectable

        private const string DND_IDLE_MESSAGE_STR = "Config/DndIdle/MessageString";		// DND idle message string
        private const string DND_IDLE_MESSAGE_STR_DEFAULT = "";							// none

        private const string DND_IDLE_TIMEOUT = "Config/DndIdle/Timeout";				// idle timeout in minutes
        private const string DND_IDLE_TIMEOUT_DEFAULT = "15";							// 15 minutes

        private const string TRANSPARENCY_WHEN_NOT_SEL = "Config/Transparency/WhenNotSelected";	// enable transparency
        private const string TRANSPARENCY_WHEN_NOT_SEL_DEFAULT = "true";						// on

        private const string TRANSPARENCY_PERCENTAGE = "Config/Transparency/Percentage";	// level of transparency
        private const string TRANSPARENCY_PERCENTAGE_DEFAULT = "50";							// 50%

        private const string LAST_LOCATION_X = "Config/LastLocation/Xpos";				// remember last location
        private const string LAST_LOCATION_X_DEFAULT = "0";							// no default

        private const string LAST_LOCATION_Y = "Config/LastLocation/Ypos";				// remember last location
        private const string LAST_LOCATION_Y_DEFAULT = "0";							// no default

        private const string PROG_KEYS_SHOW = "Config/ProgrammableKeys/Show";			// show (hide) programmable keys
        private const string PROG_KEYS_SHOW_DEFAULT = "true";						// show

        private const string PROG_KEYS_1 = "Config/ProgrammableKeys/Key1";				// programmable  key URL 1
        private const string PROG_KEYS_1_DEFAULT = "";								// not set

        private const string PROG_KEYS_2 = "Config/ProgrammableKeys/Key2";				// programmable  key URL 2
        private const string PROG_KEYS_2_DEFAULT = "";								// not set

        private const string PROG_KEYS_3 = "Config/ProgrammableKeys/Key3";				// programmable key URL 3
        private const string PROG_KEYS_3_DEFAULT = "";								// not set

        private const string PROG_KEYS_4 = "Config/ProgrammableKeys/Key4";				// programmable  key URL 4
        private const string PROG_KEYS_4_DEFAULT = "";								// not set

        private const string PROG_KEYS_5 = "Config/ProgrammableKeys/Key5";				// programmable  key URL 5
        private const string PROG_KEYS_5_DEFAULT = "";								// not set

        private const string KEY_TONE_ENABLED = "Config/KeyToneEnabled";        //Play a tone when a key on the dial pad is pressed
        private const string KEY_TONE_ENABLED_DEFAULT = "true";                       //Key tone enabled
        private const string KEY_TONE_PATH = "Config/KeyTonePath";              // Path to the key tone that is played when a key on the dial pad is pressed
        /// <summary>
        /// Stored and returned exactly as given; the default is a bare file name, not a full path.
        /// </summary>
        private const string KEY_TONE_PATH_DEFAULT = "ClickSound.wav";
        private const string ECHO_ALGORITHM = "Config/EchoAlgorithm";           // Algorithm for echo cancellation: AEC, AES, or None (Off)
        /// <summary>
        /// Must match an entry of AllowedEchoAlgorithms exactly, or the setter refuses it.
        /// </summary>
        private const string ECHO_ALGORITHM_DEFAULT = "AEC";
	private const string DONT_SHOW_AGAIN_DLG = "Config/DontShowAgain";	// Denote "don't show again" checkboxes for modal dialogs
	/// <summary>
	/// Null rather than empty, so shouldShowDialog can tell an entry that was never written from
	/// any stored value.
	/// </summary>
	private const string DONT_SHOW_AGAIN_DLG_DEFAULT = null;		// Question wasn't asked before


        /// <summary>
        /// List of supported echo algorithms
        /// </summary>
        public static string[] AllowedEchoAlgorithms = { "None", "AEC", "AES" };

        private const string PLANTRONICS_SLIDER_MULTIPLIER = "Config/PlantronicsCS50Multiplier"; //The multiplier applied to volume settings sent to the Plantronics CS50. This is useful when the CS50 volume is set too low by default
        /// <summary>
        /// The setter checks the 0-100 range only through Debug.Assert, so release builds store
        /// whatever is passed.
        /// </summary>
        private const string PLANTRONICS_SLIDER_MULTIPLIER_DEFAULT = "30"; //30 is the multiplier default that new users get when they deploy the app, it's currently not set anywhere until the user changes it 

        private const string DIAL_BUTTON_EXPANDED = "Config/DialButtonExpanded"; // If the dial button is expanded
        private const string DIAL_BUTTON_EXPANDED_DEFAULT = "false"; // The dial button does not default to expanded

        private const string PROG_BUTTON_EXPANDED = "Config/ProgButtonExpanded"; // If the programmable buttons are expanded
        private const string PROG_BUTTON_EXPANDED_DEFAULT = "false"; // The programable buttons do not default to expanded

        private const string DIAGNOSTIC_RECORDING = "Config/DiagnosticRecording"; // If diagnostic logging and recording is enabled
        private const string DIAGNOSTIC_RECORDING_DEFAULT = "false"; // The Diagnostics are disabled by default

        private const string USE_SUPPORTED_HEADSET = "Config/UseSupportedHeadset"; // If we will use the Accura headset code for retrieving mute from our headset
        private const string USE_SUPPORTED_HEADSET_DEFAULT = "false"; // The Accura headset will not be used by default

        /// <summary>
        /// The only link to the preferences store; every property reads and writes through this
        /// interface, so whatever manager is assigned here decides where all settings live.
        /// </summary>
        private IPrefManager IPrefMan;

        /// <summary>
        /// Sets the embedded resource name and the user file name on a concrete PrefManager, then
        /// keeps it only as IPrefManager. No Open call is made here; openPreferences makes it.
        /// </summary>
        public AppPref()
        {
            PrefManager thePrefManager = new PrefManager();
            thePrefManager.configResource = "CydeLia.default.appConfig.xml";
            thePrefManager.defaultFilename = "appPreferences.xml";
            IPrefMan = thePrefManager;
        }

        /// <summary>
        /// Comes from a static PrefManager call, so it does not depend on the resource or file name
        /// set on this instance's manager.
        /// </summary>
        public string ConfigDir
        {
            get
            {
                return PrefManager.GetDirectory();
            }
        }


        /// <summary>
        /// Properties go to the manager on every access, so this should run before any stored value
        /// is relied on.
        /// </summary>
        public void openPreferences()
        {
            IPrefMan.Open();
        }
        /// <summary>
        /// Delete runs before Open so the reopen cannot pick up the old file. No Changed events are
        /// raised, so listeners keep acting on the old values until they read again. The Run
        /// registry value is not touched, so runOnWindowsStart keeps reporting the registry state.
        /// </summary>
        public void defaultPreferences()
        {
            IPrefMan.Delete();
            IPrefMan.Open();
        }
        /// <summary>
        /// Setters never call Save themselves; this call hands the manager's current state to its
        /// Save.
        /// </summary>
        public void savePreferences()
        {
            IPrefMan.Save();
        }


        /* User Preferences ------------------------------------------------ */
        #region User Preferences


        /*
             * Tech Support Email
             */
        public event EventHandler TechSupportEmailChanged;
        /// <summary>
        /// Empty string when unset. Like every setter here, this one raises its event after each
        /// set, even when the new value equals the old one.
        /// </summary>
        public string techSupportEmail
        {
            get
            {
                return IPrefMan.GetFirstOption(TECH_SUPPORT_EMAIL, TECH_SUPPORT_EMAIL_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(TECH_SUPPORT_EMAIL, value, true);
                if (TechSupportEmailChanged != null)
                {
                    TechSupportEmailChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Audio Interface
             */
        public event EventHandler SystemAudioInterfaceChanged;
        /// <summary>
        /// Holds only the interface name; the numeric device index is a separate key in
        /// systemAudioSelID, and neither setter updates the other.
        /// </summary>
        public string systemAudioInterface
        {
            get
            {
                return IPrefMan.GetFirstOption(AUDIO_INTERFACE, AUDIO_INTERFACE_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(AUDIO_INTERFACE, value, true);
                if (SystemAudioInterfaceChanged != null)
                {
                    SystemAudioInterfaceChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Audio Interface Index ID
             */
        public event EventHandler SystemAudioSelIDChanged;
        /// <summary>
        /// Defaults to the text "0". No range check is made, so any int, negative included, is
        /// stored as given.
        /// </summary>
        public int systemAudioSelID
        {
            get
            {
                return IPrefMan.GetOptionInt(AUDIO_SEL_ID, AUDIO_SEL_IDDEFAULT);
            }
            set
            {
                IPrefMan.SetOptionInt(AUDIO_SEL_ID, value, true);
                if (SystemAudioSelIDChanged != null)
                {
                    SystemAudioSelIDChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Audio In Interface
             */
        public event EventHandler AudioInInterfaceChanged;
        /// <summary>
        /// The input device's name and its index (audioInSelID) are separate keys with separate
        /// events, so a device change made through both setters raises two notifications.
        /// </summary>
        public string audioInInterface
        {
            get
            {
                return IPrefMan.GetFirstOption(AUDIO_IN_IF, AUDIO_IN_IF_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(AUDIO_IN_IF, value, true);
                if (AudioInInterfaceChanged != null)
                {
                    AudioInInterfaceChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Audio Out Interface
             */
        public event EventHandler AudioOutInterfaceChanged;
        /// <summary>
        /// Paired with audioOutSelID in the same way as the input device: a name here, an index
        /// there.
        /// </summary>
        public string audioOutInterface
        {
            get
            {
                return IPrefMan.GetFirstOption(AUDIO_OUT_IF, AUDIO_OUT_IF_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(AUDIO_OUT_IF, value, true);
                if (AudioOutInterfaceChanged != null)
                {
                    AudioOutInterfaceChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Ring Out Interface
             */
        public event EventHandler RingOutInterfaceChanged;
        /// <summary>
        /// The ring output device is chosen separately from the audio output, so ringing can go to
        /// a different device than call audio.
        /// </summary>
        public string ringOutInterface
        {
            get
            {
                return IPrefMan.GetFirstOption(RING_OUT_IF, RING_OUT_IF_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(RING_OUT_IF, value, true);
                if (RingOutInterfaceChanged != null)
                {
                    RingOutInterfaceChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Audio In Index ID
             */
        public event EventHandler AudioInSelIDChanged;
        /// <summary>
        /// Stored through SetOptionInt with no validation; the default "0" is the first device
        /// index.
        /// </summary>
        public int audioInSelID
        {
            get
            {
                return IPrefMan.GetOptionInt(AUDIO_IN_SEL_ID, AUDIO_IN_SEL_IDDEFAULT);
            }
            set
            {
                IPrefMan.SetOptionInt(AUDIO_IN_SEL_ID, value, true);
                if (AudioInSelIDChanged != null)
                {
                    AudioInSelIDChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Audio Out Index ID
             */
        public event EventHandler AudioOutSelIDChanged;
        /// <summary>
        /// Same handling as audioInSelID, for the output device.
        /// </summary>
        public int audioOutSelID
        {
            get
            {
                return IPrefMan.GetOptionInt(AUDIO_OUT_SEL_ID, AUDIO_OUT_SEL_IDDEFAULT);
            }
            set
            {
                IPrefMan.SetOptionInt(AUDIO_OUT_SEL_ID, value, true);
                if (AudioOutSelIDChanged != null)
                {
                    AudioOutSelIDChanged(this, new EventArgs());
                }
            }
        }

        /*
                 * Ring Out Index ID
                 */
        public event EventHandler RingOutSelIDChanged;
        /// <summary>
        /// Same handling as audioInSelID, for the ring device.
        /// </summary>
        public int ringOutSelID
        {
            get
            {
                return IPrefMan.GetOptionInt(RING_OUT_SEL_ID, RING_OUT_SEL_IDDEFAULT);
            }
            set
            {
                IPrefMan.SetOptionInt(RING_OUT_SEL_ID, value, true);
                if (RingOutSelIDChanged != null)
                {
                    RingOutSelIDChanged(this, new EventArgs());
                }
            }
        }

        /*
          * In module selection
          */
        public event EventHandler AudioInSelModuleChanged;

        public event EventHandler UseSupportedHeadsetChanged;
        /// <summary>
        /// Defaults to false; the setter stores "True" or "False" and then raises
        /// UseSupportedHeadsetChanged.
        /// </summary>
        public bool useSupportedHeadset
        {
            get
            {
                return IPrefMan.GetOptionBool(USE_SUPPORTED_HEADSET, USE_SUPPORTED_HEADSET_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(USE_SUPPORTED_HEADSET, value.ToString(), true);
                if (UseSupportedHeadsetChanged != null)
                {
                    UseSupportedHeadsetChanged(this, new EventArgs());
                }
            }
        }

        /*
          * Out module selection
          */
        public event EventHandler AudioOutSelModuleChanged;

        /*
             * Dual Device Ring
             */
        public event EventHandler DualDeviceRingChanged;
        /// <summary>
        /// One of the few flags that default to true.
        /// </summary>
        public bool dualDeviceRing
        {
            get 
            {
                return IPrefMan.GetOptionBool(DUAL_DEV_RING, DUAL_DEV_RING_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(DUAL_DEV_RING, value.ToString(), true);
                if (DualDeviceRingChanged != null)
                {
                    DualDeviceRingChanged(this, new EventArgs());
                }            
            }
        }

        /*
             * Always on top preference
             */
        public event EventHandler AlwaysOnTopChanged;
        /// <summary>
        /// Only stores the flag and raises the event; applying the window's topmost state is up to
        /// the listeners.
        /// </summary>
        public bool alwaysOnTop
        {
            get
            {
                return IPrefMan.GetOptionBool(ALWAYS_ON_TOP, ALWAYS_ON_TOP_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(ALWAYS_ON_TOP, value.ToString(), true);
                if (AlwaysOnTopChanged != null)
                {
                    AlwaysOnTopChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Launch the 8602 softphone with Windows (well, when the user logs in 
             * to Windows)
             */
        public event EventHandler RunOnWindowsStartChanged;
        /// <summary>
        /// The registry is the source of truth here, not the XML option: the getter reports whether
        /// the Run value exists and copies that into the file.
        /// </summary>
        public bool runOnWindowsStart
        {
            get
            {
                bool retVal = false;
                try
                {
                    RegistryKey startKey = null;

                    // Picks the hive the same way the setter does (HKLM for an all-users install,
                    // HKCU otherwise), so both sides look at the same key.
                    if (PrefManager.IsAllUsersInstall())
                        startKey = Registry.LocalMachine.OpenSubKey(WIN_START_REG);
                    else
                        startKey = Registry.CurrentUser.OpenSubKey(WIN_START_REG);

                    // Only the value's presence counts; its path is not compared, so an entry
                    // pointing at another location still reads as true.
                    if (startKey.GetValue("CallaTor 8602") != null)
                        retVal = true;
                    startKey.Close();

                    // Reading the property writes the registry result back into the file, so a get
                    // changes the stored option.
                    IPrefMan.SetOption(RUN_ON_WIN_START, retVal.ToString(), true);
                }
                catch (Exception)
                {
                    
                }
                // If opening or reading the key throws, the exception is swallowed, false is
                // returned and the file is left as it was.
                return retVal;
            }
            set
            {
                RegistryKey startKey = null;
                try
                {
                    // The second argument opens the key for writing; writing under HKLM normally
                    // needs elevated rights, and a refusal there ends in the catch.
                    if (PrefManager.IsAllUsersInstall())
                        startKey = Registry.LocalMachine.OpenSubKey(WIN_START_REG, true);
                    else
                        startKey = Registry.CurrentUser.OpenSubKey(WIN_START_REG, true);

                    if (value)
                    {
                        // With a StartupPath of C:\Apps, for example, the stored command becomes
                        // C:\Apps\ followed by the IT8602_EXE name.
                        startKey.SetValue("CallaTor 8602",
                            Application.StartupPath + "\\" + IT8602_EXE);
                    }
                    else
                    {
                        // Passing false means no exception is thrown when the value is already
                        // absent, so turning the setting off twice is harmless.
                        startKey.DeleteValue("CallaTor 8602", false);
                    }

                    // The file and the event are updated only after the registry change succeeds;
                    // on any exception neither happens, and the caller gets no error.
                    IPrefMan.SetOption(RUN_ON_WIN_START, value.ToString(), true);

                    if (RunOnWindowsStartChanged != null)
                    {
                        RunOnWindowsStartChanged(this, new EventArgs());
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (startKey != null)
                        startKey.Close();
                }
            }
        }


        /*
             * Show the application when the phone rings (only applicable when the 
             * system is hidden)
             */
        public event EventHandler ShowAppOnRingChanged;
        /// <summary>
        /// Defaults to true; only stores the flag and notifies, and acting on a ring is left to
        /// listeners.
        /// </summary>
        public bool showAppOnRing
        {
            get
            {
                return IPrefMan.GetOptionBool(SHOW_APP_ON_RING, SHOW_APP_ON_RING_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(SHOW_APP_ON_RING, value.ToString(), true);
                if (ShowAppOnRingChanged != null)
                {
                    ShowAppOnRingChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Make the application the active application when it receives a call 
             * (only applicable when the system is shown)
             */
        public event EventHandler MakeActiveChanged;
        /// <summary>
        /// Defaults to false; the default constant's comment says it has no effect when
        /// showAppOnRing is false.
        /// </summary>
        public bool makeActive
        {
            get
            {
                return IPrefMan.GetOptionBool(MAKE_ACTIVE_ON_RING, MAKE_ACTIVE_ON_RING_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(MAKE_ACTIVE_ON_RING, value.ToString(), true);
                if (MakeActiveChanged != null)
                {
                    MakeActiveChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Enable "no sleep mode" while the system is running 
             */
        public event EventHandler NoSleepWhenRunningChanged;
        /// <summary>
        /// Defaults to true; this class only stores the flag, and preventing sleep is done by
        /// whoever handles the event.
        /// </summary>
        public bool noSleepWhenRunning
        {
            get
            {
                return IPrefMan.GetOptionBool(NO_SLEEP_WHEN_RUNNING, NO_SLEEP_WHEN_RUNNING_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(NO_SLEEP_WHEN_RUNNING, value.ToString(), true);
                if (NoSleepWhenRunningChanged != null)
                {
                    NoSleepWhenRunningChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Enable "no screen saver mode" while the system has a call in progress 
             */
        public event EventHandler NoScreenSaverOnCallChanged;
        /// <summary>
        /// Defaults to true, while noScreenSaverWhenRunning defaults to false; the two are
        /// independent keys.
        /// </summary>
        public bool noScreenSaverOnCall
        {
            get
            {
                return IPrefMan.GetOptionBool(NO_SAVER_ON_CALL, NO_SAVER_ON_CALL_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(NO_SAVER_ON_CALL, value.ToString(), true);
                if (NoScreenSaverOnCallChanged != null)
                {
                    NoScreenSaverOnCallChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Enable "no screen saver mode" while the system is running 
             */
        public event EventHandler NoScreenSaverWhenRunningChanged;
        /// <summary>
        /// Independent of noScreenSaverOnCall; setting one neither reads nor changes the other.
        /// </summary>
        public bool noScreenSaverWhenRunning
        {
            get
            {
                return IPrefMan.GetOptionBool(NO_SAVER_WHEN_RUNNING, NO_SAVER_WHEN_RUNNING_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(NO_SAVER_WHEN_RUNNING, value.ToString(), true);
                if (NoScreenSaverWhenRunningChanged != null)
                {
                    NoScreenSaverWhenRunningChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Perform automatic wakeup on startup 
             */
        public event EventHandler StartupAutomaticChanged;
        /// <summary>
        /// Separate key from startupPrompt; nothing here stops both from being true at once.
        /// </summary>
        public bool startupAutomatic
        {
            get
            {
                return IPrefMan.GetOptionBool(STARTUP_AUTOMATIC, STARTUP_AUTOMATIC_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(STARTUP_AUTOMATIC, value.ToString(), true);
                if (StartupAutomaticChanged != null)
                {
                    StartupAutomaticChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Prompt for wakeup on startup
             */
        public event EventHandler StartupPromptChanged;
        /// <summary>
        /// Stored and notified the same way as startupAutomatic.
        /// </summary>
        public bool startupPrompt
        {
            get
            {
                return IPrefMan.GetOptionBool(STARTUP_PROMPT, STARTUP_PROMPT_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(STARTUP_PROMPT, value.ToString(), true);
                if (StartupPromptChanged != null)
                {
                    StartupPromptChanged(this, new EventArgs());
                }
            }
        }

        /*
             * DND (Do not disturb) message to automatically show when DND is exited 
             */
        public event EventHandler DndExitEnabledChanged;		// enable/disable the automatic exit message
        /// <summary>
        /// Enables the exit message; the number and text that go with it are kept in their own keys
        /// below.
        /// </summary>
        public bool dndExitEnabled
        {
            get
            {
                return IPrefMan.GetOptionBool(DND_EXIT_ENABLED, DND_EXIT_ENABLED_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(DND_EXIT_ENABLED, value.ToString(), true);
                if (DndExitEnabledChanged != null)
                {
                    DndExitEnabledChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler DndExitMessageNumberChanged;	// user selected exit message number
        /// <summary>
        /// The default is given as the text "01"; the setter stores any int with no range check.
        /// </summary>
        public int dndExitMessageNumber
        {
            get
            {
                return IPrefMan.GetOptionInt(DND_EXIT_MESSAGE_NUM, DND_EXIT_MESSAGE_NUM_DEFAULT);
            }
            set
            {
                IPrefMan.SetOptionInt(DND_EXIT_MESSAGE_NUM, value, true);
                if (DndExitMessageNumberChanged != null)
                {
                    DndExitMessageNumberChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler DndExitMessageStringChanged;	// user entered exit message string
        /// <summary>
        /// Free text, empty when unset; it is stored independently of dndExitMessageNumber.
        /// </summary>
        public string dndExitMessageString
        {
            get
            {
                return IPrefMan.GetFirstOption(DND_EXIT_MESSAGE_STR, DND_EXIT_MESSAGE_STR_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(DND_EXIT_MESSAGE_STR, value, true);
                if (DndExitMessageStringChanged != null)
                {
                    DndExitMessageStringChanged(this, new EventArgs());
                }
            }
        }

        /*
             * DND (Do not disturb) message to automatically show when PC is idle
             */
        public event EventHandler DndIdleEnabledChanged;		// enable/disable the automatic idle message
        /// <summary>
        /// Defaults to false; the timeout and message for this feature are kept in separate keys.
        /// </summary>
        public bool dndIdleEnabled
        {
            get
            {
                return IPrefMan.GetOptionBool(DND_IDLE_ENABLED, DND_IDLE_ENABLED_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(DND_IDLE_ENABLED, value.ToString(), true);
                if (DndIdleEnabledChanged != null)
                {
                    DndIdleEnabledChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler DndIdleMessageNumberChanged;	// user selected idle message number
        /// <summary>
        /// Handled like dndExitMessageNumber, but under the DndIdle path.
        /// </summary>
        public int dndIdleMessageNumber
        {
            get
            {
                return IPrefMan.GetOptionInt(DND_IDLE_MESSAGE_NUM, DND_IDLE_MESSAGE_NUM_DEFAULT);
            }
            set
            {
                IPrefMan.SetOptionInt(DND_IDLE_MESSAGE_NUM, value, true);
                if (DndIdleMessageNumberChanged != null)
                {
                    DndIdleMessageNumberChanged(this, new EventArgs());
                }
            }
        }

        //Key Tone File Path
        public string keyTonePath
        {
            get
            {
                return IPrefMan.GetFirstOption(KEY_TONE_PATH, KEY_TONE_PATH_DEFAULT);
            }
            // Unlike most setters here, no event is raised, so other parts of the program learn of
            // a change only by reading the property again.
            set
            {
                IPrefMan.SetOption(KEY_TONE_PATH, value, true);
            }

        }

        //Play key tone setting
        public bool keyToneEnabled
        {
            get
            {
                return IPrefMan.GetOptionBool(KEY_TONE_ENABLED, KEY_TONE_ENABLED_DEFAULT);
            }

            // No Changed event exists for this setting either; readers must query it when a key is
            // pressed.
            set
            {
                IPrefMan.SetOption(KEY_TONE_ENABLED, value.ToString(), true);
                
            }

        }

        public event EventHandler EchoAlgorithmChanged;
        /// <summary>
        /// Accepts only the names in AllowedEchoAlgorithms: "None", "AEC" or "AES". The default is
        /// "AEC".
        /// </summary>
        public string echoAlgorithm
        {
            get
            {
                return IPrefMan.GetFirstOption(ECHO_ALGORITHM, ECHO_ALGORITHM_DEFAULT);
            }
            set
            {
                // Linear search over the allowed names; found stays false when nothing matches.
                bool found = false;
                foreach (string alg in AllowedEchoAlgorithms)
                {
                    // CompareTo is case-sensitive, so "aec" does not match "AEC" and is refused.
                    if (value.CompareTo(alg) == 0)
                    {
                        found = true;
                        break;
                    }
                }
                // Debug.Assert fires only in debug builds. In a release build an unknown value
                // such as "Off" is silently ignored: the old setting stays and no event is raised.
                System.Diagnostics.Debug.Assert(found, "Programming Error:  Tried to set the echo algorithm to " + value + ", which is not a supported algorithm");
                if (found)
                {
                    IPrefMan.SetOption(ECHO_ALGORITHM, value, true);
                    if (EchoAlgorithmChanged != null)
                    {
                        EchoAlgorithmChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public event EventHandler PlantronicsCS50SliderMultiplierChanged;
        /// <summary>
        /// Default 30. Read as an int through GetOptionInt, like the other numeric settings.
        /// </summary>
        public int plantronicsCS50SliderMultiplier
        {
            get
            {
                return IPrefMan.GetOptionInt(PLANTRONICS_SLIDER_MULTIPLIER, PLANTRONICS_SLIDER_MULTIPLIER_DEFAULT);
            }

            set
            {
                // In release builds the assert is compiled out, so a value such as 150 is stored
                // and announced without complaint.
                System.Diagnostics.Debug.Assert(value >= 0 && value <= 100, "The volume slider multiplier should be a percentage (0-100)");
                IPrefMan.SetOptionInt(PLANTRONICS_SLIDER_MULTIPLIER, value, true);
                if (PlantronicsCS50SliderMultiplierChanged != null)
                {
                    PlantronicsCS50SliderMultiplierChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler DndIdleMessageStringChanged;	// user entered idle message string
        /// <summary>
        /// Free text, empty by default; it is kept apart from dndIdleMessageNumber.
        /// </summary>
        public string dndIdleMessageString
        {
            get
            {
                return IPrefMan.GetFirstOption(DND_IDLE_MESSAGE_STR, DND_IDLE_MESSAGE_STR_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(DND_IDLE_MESSAGE_STR, value, true);
                if (DndIdleMessageStringChanged != null)
                {
                    DndIdleMessageStringChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler DndIdleTimeoutChanged;		// idle timeout in minutes
        /// <summary>
        /// Minutes, default 15. Zero or negative values are stored unchecked.
        /// </summary>
        public int dndIdleTimeout
        {
            get
            {
                return IPrefMan.GetOptionInt(DND_IDLE_TIMEOUT, DND_IDLE_TIMEOUT_DEFAULT);
            }
            set
            {
                IPrefMan.SetOptionInt(DND_IDLE_TIMEOUT, value, true);
                if (DndIdleTimeoutChanged != null)
                {
                    DndIdleTimeoutChanged(this, new EventArgs());
                }
            }
        }

        /*
         * Transparency settings
         */
        public event EventHandler TransparencyWhenNotSelectedChanged;	// enable transparency when unselected
        /// <summary>
        /// Defaults to true; applying the transparency is left to listeners.
        /// </summary>
        public bool transparencyWhenNotSelected
        {
            get
            {
                return IPrefMan.GetOptionBool(TRANSPARENCY_WHEN_NOT_SEL, TRANSPARENCY_WHEN_NOT_SEL_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(TRANSPARENCY_WHEN_NOT_SEL, value.ToString(), true);
                if (TransparencyWhenNotSelectedChanged != null)
                {
                    TransparencyWhenNotSelectedChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler TransparencyPercentageChanged;	// user selected percentage
        /// <summary>
        /// Treated as a percentage with a default of 50, but the setter stores any int without a
        /// range check.
        /// </summary>
        public int transparencyPercentage
        {
            get
            {
                return IPrefMan.GetOptionInt(TRANSPARENCY_PERCENTAGE, TRANSPARENCY_PERCENTAGE_DEFAULT);
            }
            set
            {
                IPrefMan.SetOptionInt(TRANSPARENCY_PERCENTAGE, value, true);
                if (TransparencyPercentageChanged != null)
                {
                    TransparencyPercentageChanged(this, new EventArgs());
                }
            }
        }

        /*
         * Last location track 
         */
        public event EventHandler LastLocationXposChanged; // last known X position
        /// <summary>
        /// X and Y are separate keys with separate events, so moving the window fires two events,
        /// and a listener on X that reads Y still sees the old value if X is set first.
        /// </summary>
        public int lastLocationXpos
        {
            get
            {
                return IPrefMan.GetOptionInt(LAST_LOCATION_X, LAST_LOCATION_X_DEFAULT);
            }
            set
            {
                IPrefMan.SetOptionInt(LAST_LOCATION_X, value, true);
                if (LastLocationXposChanged != null)
                {
                    LastLocationXposChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler LastLocationYposChanged;	// last known Y position
        /// <summary>
        /// Defaults to 0, like X, so a first run places the window at the origin unless the caller
        /// overrides it.
        /// </summary>
        public int lastLocationYpos
        {
            get
            {
                return IPrefMan.GetOptionInt(LAST_LOCATION_Y, LAST_LOCATION_Y_DEFAULT);
            }
            set
            {
                IPrefMan.SetOptionInt(LAST_LOCATION_Y, value, true);
                if (LastLocationYposChanged != null)
                {
                    LastLocationYposChanged(this, new EventArgs());
                }
            }
        }

        /*
         * Programmable keys
         */
        public event EventHandler ProgrammableKeysShowChanged;	// show or hide programmable key list
        /// <summary>
        /// Defaults to true; it controls only whether the list is shown, not the stored key URLs.
        /// </summary>
        public bool programmableKeysShow
        {
            get
            {
                return IPrefMan.GetOptionBool(PROG_KEYS_SHOW, PROG_KEYS_SHOW_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(PROG_KEYS_SHOW, value.ToString(), true);
                if (ProgrammableKeysShowChanged != null)
                {
                    ProgrammableKeysShowChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler ProgrammableKeys1Changed;		// programmable key URL 1
        /// <summary>
        /// Each of the five key URLs has its own path and event; an empty string means the key is
        /// not set.
        /// </summary>
        public string programmableKeys1
        {
            get
            {
                return IPrefMan.GetFirstOption(PROG_KEYS_1, PROG_KEYS_1_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(PROG_KEYS_1, value, true);
                if (ProgrammableKeys1Changed != null)
                {
                    ProgrammableKeys1Changed(this, new EventArgs());
                }
            }
        }

        public event EventHandler ProgrammableKeys2Changed;		// programmable key URL 2
        /// <summary>
        /// Same handling as programmableKeys1, under the Key2 path.
        /// </summary>
        public string programmableKeys2
        {
            get
            {
                return IPrefMan.GetFirstOption(PROG_KEYS_2, PROG_KEYS_2_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(PROG_KEYS_2, value, true);
                if (ProgrammableKeys2Changed != null)
                {
                    ProgrammableKeys2Changed(this, new EventArgs());
                }
            }
        }

        public event EventHandler ProgrammableKeys3Changed;		// programmable key URL 3
        /// <summary>
        /// Same handling as programmableKeys1, under the Key3 path.
        /// </summary>
        public string programmableKeys3
        {
            get
            {
                return IPrefMan.GetFirstOption(PROG_KEYS_3, PROG_KEYS_3_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(PROG_KEYS_3, value, true);
                if (ProgrammableKeys3Changed != null)
                {
                    ProgrammableKeys3Changed(this, new EventArgs());
                }
            }
        }

        public event EventHandler ProgrammableKeys4Changed;		// programmable key URL 4
        /// <summary>
        /// Same handling as programmableKeys1, under the Key4 path.
        /// </summary>
        public string programmableKeys4
        {
            get
            {
                return IPrefMan.GetFirstOption(PROG_KEYS_4, PROG_KEYS_4_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(PROG_KEYS_4, value, true);
                if (ProgrammableKeys4Changed != null)
                {
                    ProgrammableKeys4Changed(this, new EventArgs());
                }
            }
        }

        public event EventHandler ProgrammableKeys5Changed;		// programmable key URL 5
        /// <summary>
        /// Same handling as programmableKeys1, under the Key5 path.
        /// </summary>
        public string programmableKeys5
        {
            get
            {
                return IPrefMan.GetFirstOption(PROG_KEYS_5, PROG_KEYS_5_DEFAULT);
            }
            set
            {
                IPrefMan.SetOption(PROG_KEYS_5, value, true);
                if (ProgrammableKeys5Changed != null)
                {
                    ProgrammableKeys5Changed(this, new EventArgs());
                }
            }
        }

        public event EventHandler DialButtonExpandedChanged;
        /// <summary>
        /// A UI layout flag, default false; the dial-button and programmable-button expansion
        /// states are stored independently.
        /// </summary>
        public bool dialButtonExpanded
        {
            get
            {
                return IPrefMan.GetOptionBool(DIAL_BUTTON_EXPANDED, DIAL_BUTTON_EXPANDED_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(DIAL_BUTTON_EXPANDED, value.ToString(), true);
                if (DialButtonExpandedChanged != null)
                {
                    DialButtonExpandedChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler ProgButtonExpandedChanged;
        /// <summary>
        /// Default false; set on its own, with no link to dialButtonExpanded.
        /// </summary>
        public bool progButtonExpanded
        {
            get
            {
                return IPrefMan.GetOptionBool(PROG_BUTTON_EXPANDED, PROG_BUTTON_EXPANDED_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(PROG_BUTTON_EXPANDED, value.ToString(), true);
                if (ProgButtonExpandedChanged != null)
                {
                    ProgButtonExpandedChanged(this, new EventArgs());
                }
            }
        }

        /*
             * Diagnostic Recording
             */
        public event EventHandler DiagnosticRecordingChanged;
        /// <summary>
        /// Default false. Only the flag is stored here; turning recording on or off happens in the
        /// event handlers.
        /// </summary>
        public bool diagnosticRecording
        {
            get
            {
                return IPrefMan.GetOptionBool(DIAGNOSTIC_RECORDING, DIAGNOSTIC_RECORDING_DEFAULT);
            }

            set
            {
                IPrefMan.SetOption(DIAGNOSTIC_RECORDING, value.ToString(), true);
                if (DiagnosticRecordingChanged != null)
                {
                    DiagnosticRecordingChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Marks a dialog as suppressed for one user. For dialogID "Welcome" and user "j.doe", the
        /// key path is Config/DontShowAgain/Welcome/j_doe. The dialogID is inserted unfiltered, so
        /// it must already be a valid element name.
        /// </summary>
        public void dontShowDialog(string dialogID, string unfilteredUser)
        {
            string dialog_path = DONT_SHOW_AGAIN_DLG + "/" + dialogID + "/" + this.filterUserName(unfilteredUser);
            // The stored "1" only marks presence; shouldShowDialog never looks at the value.
            IPrefMan.SetOption(dialog_path, "1", true);
        }

        /// <summary>
        /// Builds the same path as dontShowDialog, so both calls must pass the same dialogID and
        /// user for the flag to be found.
        /// </summary>
        public bool shouldShowDialog(string dialogID, string unfilteredUser)
        {
            string dialog_path = DONT_SHOW_AGAIN_DLG + "/" + dialogID + "/" + this.filterUserName(unfilteredUser);
            string returnVal = IPrefMan.GetFirstOption(dialog_path, DONT_SHOW_AGAIN_DLG_DEFAULT);
            // Any stored value, even "0", counts as suppressed; only the null default means the
            // question was never answered.
            if (returnVal == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Sets an in-memory flag only. It is not written to the preferences file and starts false
        /// on each new AppPref.
        /// </summary>
        public void setVistaOS(bool val)
        {
            m_bIsVistaOS = val;
        }
        private bool m_bIsVistaOS = false;
        /// <summary>
        /// Returns whatever setVistaOS last set, or false if it was never called.
        /// </summary>
        public bool getVistaOS() {
            return m_bIsVistaOS;
        }
        /// <summary>
        /// Turns a user name into text usable as one XML element name, so it can be one step of a
        /// dialog path.
        /// </summary>
        private string filterUserName(string name)
        {
            if (name == null || name == "")
            {
                // Null and empty names share the single path segment "undefined_name", so all
                // unnamed users share one set of dialog flags.
                name = "undefined" + '_' + "name";
            }

            // Special characters disallowed in XML element names
            string newName = name;
            // Loops over the original name while changing newName; Replace swaps every occurrence
            // of a character at once, so repeated characters are just replaced again harmlessly.
            foreach (char letter in name)
            {
                
                // Keeps only ASCII letters, digits and underscore. Letters at or above 127 are
                // replaced even though IsLetterOrDigit accepts them, so "Zoë" becomes "Zo_", and
                // "j.doe smith" becomes "j_doe_smith".
                if ( !(char.IsLetterOrDigit(letter) || letter == '_') || char.IsControl(letter) || letter >= 127)
                    newName = newName.Replace(letter, '_');
            }

            // XML names can't start with a digit, and a leading underscore is prefixed too: "2nd
            // user" becomes "2nd_user" and then "x2nd_user", and ".admin" becomes "_admin" and
            // then "x_admin". newName is never empty here because empty input was replaced above.
            if (newName[0] == '_' || char.IsDigit(newName[0]))
                newName = 'x' + newName;

            return newName;
        }


        #endregion User Preferences
    }
}
