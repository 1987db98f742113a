/*
 * Picks the audio devices the softphone engine uses and keeps that choice in step with the user's
 * preferences, the phone's connection state and an attached integrated headset. Device lists come
 * from two sources. On XP they come from the Win32 mixer helper. On Vista they come from the voice
 * engine wrapper's capture and playout lists, and the "handles" kept for Vista are list indexes,
 * not mixer handles. A request method builds an audio_device_cmd XML string and sends it over
 * ecpLink. The engine answers through AudioDeviceEvent, which either confirms the acquisition or
 * retries, up to three times. Headset COM events are passed on as events only while a supported
 * headset is attached, and they keep the headset ringer in step with ringing calls.
 */
using System;
using CallaTor.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CallaTor.SoftPhone.Communication;
using CydeLia;
using System.Security;
using System.Text;

namespace CallaTor.SoftPhone
{
	internal partial class AudioDeviceManager : IDisposable
	{
		#region Integrated audio APIs
		/// <summary>
		/// LogMsg
		/// </summary>
		[DllImport("infologwrapper.dll")]
		public static extern void LogMsg(LogErrEnum.ErrorLogType level,
										 [MarshalAs(UnmanagedType.LPStr), In] 
											string msg);
		/// <summary>
		/// InitVEWithNoChannel
		/// </summary>
		[DllImport("GIPSLibWrapper.dll")]
		public static extern int InitVEWithNoChannel();

		/// <summary>
		/// CloseVEWithNoChannel
		/// </summary>
		[DllImport("GIPSLibWrapper.dll")]
		public static extern int CloseVEWithNoChannel();

		/// <summary>
		/// GetNumDevsRecording
		/// </summary>
		[DllImport("GIPSLibWrapper.dll")]
		public static extern int GetNumDevsRecording();

		/// <summary>
		/// GetRecordingDevName
		/// </summary>
		[DllImport("GIPSLibWrapper.dll")]
		public static extern int GetRecordingDevName([In]int index, StringBuilder devName, [In]int len);

		/// <summary>
		/// GetNumDevsPlayout
		/// </summary>
		[DllImport("GIPSLibWrapper.dll")]
		public static extern int GetNumDevsPlayout();

		/// <summary>
		/// GetPlayoutDevName
		/// </summary>
		[DllImport("GIPSLibWrapper.dll")]
		public static extern int GetPlayoutDevName([In]int index, StringBuilder devName, [In]int len);
		#endregion

		#region attributes
		/// <summary>
		/// RENDER_TYPE and CAPTURE_TYPE are not read anywhere in this class.
		/// </summary>
		private const int RENDER_TYPE = 0;
		private const int CAPTURE_TYPE = 1;

		/// <summary>
		/// These labels are the preference values that mean "use separate input, output and ring
		/// devices" rather than one system device. GetSystemDeviceCandidates appends the label that
		/// matches the OS as the last list entry, so the same string must be used in both places.
		/// </summary>
		private const string CUSTOM_IF_TEXT_XP = "Custom";
		private const string CUSTOM_IF_TEXT_VISTA = "Vista Audio Devices";

		/// <summary>
		/// Assigned after construction through EcpLink. Every request method does nothing unless
		/// this link exists, has a Command delegate and is connected.
		/// </summary>
		private CallaTor.SoftPhone.Communication.SocketECPComm ecpLink;
		/// <summary>
		/// Created once in the constructor so the EcpLink setter can detach exactly the delegate it
		/// attached, even after the link is swapped.
		/// </summary>
		private CallaTor.SoftPhone.Communication.AudioDeviceEventHandler audioDeviceEventHandler;
		/// <summary>
		/// Static, so one headset object is shared by every instance and by the static
		/// candidate-listing methods. It is null when headset support could not start, and every
		/// use checks for that.
		/// </summary>
		static PlantronicsDevice.CDeviceClass pdev;
		/// <summary>
		/// Set only by pdev_DeviceAttached after the headset's name is found among the audio
		/// devices, and cleared by pdev_DeviceDetached. It gates all headset events, the ringer and
		/// headset requests.
		/// </summary>
		private bool supportedDigitalHeadsetAttached;
		/// <summary>
		/// Static cache of the headset's device name, refreshed whenever a listing method can read
		/// pdev.DeviceName. It is the name filtered out by GetAudioDevWithNoHeadset.
		/// </summary>
		static string plantronicsHeadsetDeviceName;

		/// <summary>
		/// -1 means nothing requested. On XP it is an open mixer handle. On Vista it is an index
		/// into the voice engine's device list. acquiredMixerHandle copies it once the engine
		/// confirms the device.
		/// </summary>
		private int requestedMixerHandle = -1;
		private int audioInMixerHandle = -1;
		private int audioOutMixerHandle = -1;
		private int ringOutMixerHandle = -1;
		/// <summary>
		/// Static one-shot flag: while set, GetAudioDevWithNoHeadset keeps the next entry without
		/// filtering and then clears the flag.
		/// </summary>
		static private bool bACWFlag = false;
		static private bool bVistaOS = false;
		/// <summary>
		/// Starts equal to requestedMixerHandle (-1) and is updated only in
		/// ecpLink_AudioDeviceEvent when the engine reports the requested device.
		/// </summary>
		private int acquiredMixerHandle;
		private int requestedAudioInHandle = -1;
		private int requestedAudioOutHandle = -1;

		private string acquiredMicName;
		private string acquiredSpeakerName;
		private string acquiredMixerName;

		private int acquiredMicHandle;
		private int acquiredSpeakerHandle;

		/// <summary>
		/// Tells the response handler whether to judge the engine's reply by the headset name or by
		/// the primary name, and which request RetryRequest and ResubmitCurrentRequest repeat.
		/// </summary>
		private bool headsetRequested = false;
		/// <summary>
		/// Last headset_active state reported by the engine. It is compared on each event so
		/// HeadsetActiveChanged fires only on a real change.
		/// </summary>
		private bool headsetActive;
		/// <summary>
		/// Counts consecutive failed acquisitions. It is reset to 0 on success, and after three
		/// retries the failure event is raised instead.
		/// </summary>
		private int retryCounter;

		AppPref appPrefs = null;

		IPhoneStatus phoneStatus;

		/// <summary>
		/// Instance copies of the device lists filled by pdev_DeviceAttached. The request methods
		/// use their own local lists of the same name instead.
		/// </summary>
		private string[] aidevList;
		private string[] aodevList;
		#endregion

		#region Events
		public event EventHandler HeadsetAttached = null;
		public event EventHandler HeadsetDetached = null; 
		public event EventHandler HeadsetFlashPressed = null;
		public event EventHandler HeadsetTalkPressed = null;
		public event EventHandler HeadsetAudioEnabledChanged = null; 
		public event EventHandler HeadsetActiveChanged = null; 
		public event EventHandler DeviceAcquisitionFailed = null;
		public event EventHandler DeviceAcquisitionSucceeded = null;
		#endregion

		private bool m_initVE = false;
	
		/// <summary>
		/// Order matters here. The preference and phone-status handlers are wired before headset
		/// support starts, so a headset that is already attached can be reported during
		/// construction. The ringer is synced at once rather than waiting for the first
		/// RingingCallsChanged.
		/// </summary>
		public AudioDeviceManager(AppPref prefs, IPhoneStatus phoneStatus)
		{
			this.appPrefs = prefs;
			// Changes to dual-device ring and to the system interface share one handler, and both
			// lead to ResubmitCurrentRequest.
			this.appPrefs.DualDeviceRingChanged += new EventHandler(appPrefs_SystemAudioInterfaceChanged);
			this.appPrefs.SystemAudioInterfaceChanged += new EventHandler(appPrefs_SystemAudioInterfaceChanged);
			this.appPrefs.EchoAlgorithmChanged += new EventHandler(appPrefs_EchoAlgorithmChanged);

			this.audioDeviceEventHandler = new CallaTor.SoftPhone.Communication.AudioDeviceEventHandler(ecpLink_AudioDeviceEvent);
			// Copies -1 into the acquired handle, so nothing counts as acquired until the engine
			// confirms a request.
			acquiredMixerHandle = requestedMixerHandle;

			acquiredSpeakerHandle = -1;
			acquiredMicHandle = -1;

			
			LogMsg(LogErrEnum.ErrorLogType.DBG, "AudioDeviceManager - calling InitVEWithNoChannel()...");
			// Initialises the voice engine without a channel so its capture and playout device
			// lists can be queried. The return value is ignored.
			InitVEWithNoChannel();
			this.m_initVE = true;

			this.phoneStatus = phoneStatus;
			this.phoneStatus.RingingCallsChanged += new EventHandler(phoneStatus_RingingCallsChanged);
			// Called directly with EventArgs.Empty so the ringer reflects calls that were already
			// ringing before subscription.
			phoneStatus_RingingCallsChanged(this, EventArgs.Empty);

			this.phoneStatus.ConnectionStatusChanged += new EventHandler(phoneStatus_ConnectionStatusChanged);

			// pdev is tested right after this call. A null pdev is only logged, and headset
			// support then stays off for this instance.
			StartPlantronicsSupport();

			if (pdev == null)
			{
				string err = string.Format("AudioDeviceManager() - FAILED to StartPlatronicsSupport(), pdev == null");
				LogMsg(LogErrEnum.ErrorLogType.ERR, err);
			}
			else
			{
				// An already attached headset raises no attach event of its own here, so the
				// attach handler is called by hand to run the same name matching.
				if (pdev.IsAttached)
					this.pdev_DeviceAttached(this);
				// headsetRequested is set whenever a headset object exists, even if no headset is
				// attached. ResubmitCurrentRequest still needs supportedDigitalHeadsetAttached
				// before it asks for the headset.
				headsetRequested = true;
				// Copies the static OS flag into the mixer helper. It is copied only on this path,
				// where pdev is non-null.
				AudioMixerHelper.bVistaOS = bVistaOS;
			}
		}
		/// <summary>
		/// Creates the shared headset object, hands its events to this manager and starts its
		/// plug-and-play watching. Without the headset's COM driver the object cannot be created;
		/// that is logged and pdev stays null.
		/// </summary>
		private void StartPlantronicsSupport()
		{
			try
			{
				pdev = new PlantronicsDevice.CDeviceClass();
				pdev.DeviceAttached += new PlantronicsDevice.IDeviceEvents_DeviceAttachedEventHandler(pdev_DeviceAttached);
				pdev.DeviceDetached += new PlantronicsDevice.IDeviceEvents_DeviceDetachedEventHandler(pdev_DeviceDetached);
				pdev.FlashPressed += new PlantronicsDevice.IDeviceEvents_FlashPressedEventHandler(pdev_FlashPressed);
				pdev.TalkPressed += new PlantronicsDevice.IDeviceEvents_TalkPressedEventHandler(pdev_TalkPressed);
				pdev.AudioEnabledChanged += new PlantronicsDevice.IDeviceEvents_AudioEnabledChangedEventHandler(pdev_AudioEnabledChanged);
				pdev.StartupPNP();
			}
			catch (Exception e)
			{
				LogMsg(LogErrEnum.ErrorLogType.ERR, "StartPlantronicsSupport(): no headset support: " + e.Message);
				pdev = null;
			}
		}

		#region Properties
		public SocketECPComm EcpLink
		{
			get { return this.ecpLink; }
			// Moves the event subscription from the old link to the new one, so responses from a
			// replaced link no longer reach this manager. The value must not be null, because the
			// new link is subscribed without a check.
			set
			{
				if (this.ecpLink != null)
				{
					this.ecpLink.AudioDeviceEvent -= this.audioDeviceEventHandler;
				}
				this.ecpLink = value;
				this.ecpLink.AudioDeviceEvent += this.audioDeviceEventHandler;
			}
		}

		/// <summary>
		/// Converts the requested mixer handle into a mixer ID. ecpLink_AudioDeviceEvent compares
		/// this ID with the ID found for the device the engine reports, on XP only.
		/// </summary>
		protected int RequestedMixerId
		{
			get { return AudioMixerHelper.GetMixerId(this.requestedMixerHandle); }
		}
		public int RequestedMixerHandle
		{
			get { return this.requestedMixerHandle; }
		}
		public int AcquiredMixerHandle
		{
			get { return this.acquiredMixerHandle; }
		}
		public int AcquiredMicHandle
		{
			get { return this.acquiredMicHandle; }
		}
        public int AcquiredSpeakerHandle
        {
            get { return this.acquiredSpeakerHandle; }
        }
        public string AcquiredMicName
        {
            get { return acquiredMicName; }
        }
        public string AcquiredSpeakerName
        {
            get { return this.acquiredSpeakerName; }
        }
		public string AcquiredMixerName
		{
			get { return this.acquiredMixerName; }
		}
		
		#endregion

		#region Destructor / Disposer
		/// <summary>
		/// The finalizer passes false, so the headset is not shut down from the finalizer thread.
		/// Voice engine close and mixer handle release still run.
		/// </summary>
		~AudioDeviceManager()
		{
			Dispose(false);
		}

		#endregion


		#region Device Acquisition
		/// <summary>
		/// Sends the user's non-headset choice to the engine and returns whether a command was
		/// accepted for sending. An empty systemAudioInterface sends nothing and returns false. The
		/// Custom label sends the separate input, output and ring devices. Any other value is
		/// treated as one device name. For example, "Speakers/Mic" goes to RequestAudioDevice,
		/// while "Vista Audio Devices" on Vista with both audioIn and audioOut set goes to
		/// RequestCustomedAudioDevices with those three names.
		/// </summary>
		public bool RequestSystemDevice()
		{
			// request the selected device or auto-select a device
			bool sentCommand = false;
			bool calledSingleDeviceAPI = false;
			LogMsg(LogErrEnum.ErrorLogType.DBG, "In RequestSystemDevice().");
			
			String dispString;
			// The check is against String.Empty, so a null systemAudioInterface would fail at the
			// ToString call below.
			if(this.appPrefs.systemAudioInterface != String.Empty)
			{
				bool useCustomedIF = false;
				dispString = string.Format("In RequestSystemDevice(): appPrefs.systemAudioInterface: {0}", this.appPrefs.systemAudioInterface.ToString());
				LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
                // The Custom label is compared with the string for the current OS only. On Vista
                // the XP label "Custom" is treated as an ordinary device name, and the reverse
                // holds on XP.
                if (this.appPrefs.getVistaOS())
                {
                    if (this.appPrefs.systemAudioInterface.ToString().Equals(CUSTOM_IF_TEXT_VISTA))
					{
                        LogMsg(LogErrEnum.ErrorLogType.DBG, "Vista - In RequestSystemDevice(): setting useCustomedIF = true.");
                        useCustomedIF = true;
					}
				}
				else
				{
					if (this.appPrefs.systemAudioInterface.ToString().Equals(CUSTOM_IF_TEXT_XP))
					{
                        LogMsg(LogErrEnum.ErrorLogType.DBG, "XP - In RequestSystemDevice(): setting useCustomedIF = true.");
                        useCustomedIF = true;
					}
				}
				// calledSingleDeviceAPI is set only on this path, so the fallback below
				// can run only after a single-device request returned false.
				if (!useCustomedIF)
				{
					dispString = string.Format("In RequestSystemDevice(): calling RequestAudioDevice({0})...", this.appPrefs.systemAudioInterface);
					LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
					sentCommand = RequestAudioDevice(this.appPrefs.systemAudioInterface, false);
					calledSingleDeviceAPI = true;
				}
				else
				{
                    // Custom mode with both input and output chosen. ringOutInterface is passed as
                    // given, and the request method sends nothing when it is empty.
                    if (this.appPrefs.audioInInterface != null && !this.appPrefs.audioInInterface.ToString().Equals("") &&
                        this.appPrefs.audioOutInterface != null && !this.appPrefs.audioOutInterface.ToString().Equals(""))
                    {
                        dispString = string.Format("In RequestSystemDevice(): calling RequestCustomedAudioDevices(in: {0}, out: {1}, ringOut: {2})", this.appPrefs.audioInInterface, this.appPrefs.audioOutInterface, this.appPrefs.ringOutInterface);
                        LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

                        sentCommand = RequestCustomedAudioDevices(this.appPrefs.audioInInterface, this.appPrefs.audioOutInterface, this.appPrefs.ringOutInterface, false);
                    }
                    else
                    {
                        dispString = string.Format("In RequestSystemDevice(): calling RequestCustomedAudioDevices(systemIFIn: {0}, systemIFOut: {1}, systemIFRingOut: {2})", this.appPrefs.systemAudioInterface, this.appPrefs.systemAudioInterface, this.appPrefs.ringOutInterface);
                        LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

                        // With no separate input or output chosen, the system interface value,
                        // which is the Custom label itself here, is passed as both input and
                        // output.
                        sentCommand = RequestCustomedAudioDevices(this.appPrefs.systemAudioInterface, this.appPrefs.systemAudioInterface, this.appPrefs.ringOutInterface, false);
                    }
				}
			}
			// Fallback after a failed single-device request: the first entry from
			// GetSystemDeviceCandidates is requested once, unless the list holds only the Custom
			// label. Its result does not change the value returned.
			if (calledSingleDeviceAPI && !sentCommand)
			{
				string[] dev = GetSystemDeviceCandidates();
				if (dev.Length > 1)
				{
					dispString = string.Format("In RequestSystemDevice(): calling RequestAudioDevice(dev[0]: {0})", dev[0]);
					LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
					RequestAudioDevice(dev[0], false);
				}
				else
				{
					if (!supportedDigitalHeadsetAttached)
					{
						MessageBox.Show("There are no suitable audio devices available on this computer.\nThe 8602 can neither play back the remote caller's voice nor send\nyour voice to the remote caller without a suitable audio device.",
							"CallaTor 8602", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						MessageBox.Show(String.Format("You cannot disable the integrated headset since it is the only\nsuitable audio device available on this computer."),
							"CallaTor 8602", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			return sentCommand;
		}

		/// <summary>
		/// Asks the engine to use the integrated headset. It does nothing and returns false unless
		/// a supported headset is attached. It also updates useSupportedHeadset from whether a
		/// headset name could be read.
		/// </summary>
		public bool RequestDigitalHeadset()
		{
			bool sentCommand = false;
			string headsetName= string.Empty;
			LogMsg(LogErrEnum.ErrorLogType.DBG, "In RequestDigitalHeadset().");
			// headsetName stays empty when reading DeviceName throws a COM exception, for example
			// when the device has gone. That case takes the else branch and turns
			// useSupportedHeadset off.
			if (supportedDigitalHeadsetAttached)
			{
				try
				{	
					headsetName = pdev.DeviceName;
				}
				catch(System.Runtime.InteropServices.COMException)
				{
				}
				
				if (headsetName.Length > 0)
				{
                    // On Vista the headset is sent through the three-device command, with the
                    // headset as both input and output. The ring device is the preferred ring-out
                    // device if one is set, otherwise the headset itself.
                    if (this.appPrefs != null && this.appPrefs.getVistaOS())
                    {
                        string dispString = string.Format("In RequestSystemDevice(): calling RequestAudioDevice(headset: {0})...", headsetName);
                        LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

                        if (this.appPrefs.ringOutInterface != null && !this.appPrefs.ringOutInterface.ToString().Equals(""))
                            sentCommand = RequestCustomedAudioDevices(headsetName, headsetName, this.appPrefs.ringOutInterface, true);
                        else
                            sentCommand = RequestCustomedAudioDevices(headsetName, headsetName, headsetName, true);
                    }
                    else
                    {
                        string dispString = string.Format("In RequestSystemDevice(): calling RequestAudioDevice(headset: {0})...", headsetName);
                        LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

                        // On XP the headset is requested as one mixer by its name, and
                        // RequestAudioDevice marks it as the active headset device.
                        sentCommand = RequestAudioDevice(headsetName, true);
                    }
					if (this.appPrefs != null)
					{
						this.appPrefs.useSupportedHeadset = true;
					}
				}
				else
				{
					if (this.appPrefs != null)
					{
						this.appPrefs.useSupportedHeadset = false;
					}
				}
			}
			return sentCommand;
		}

		/// <summary>
		/// Requests one named device, or clears the selection when mixerName is empty, and returns
		/// true only when a command naming a found device was sent. The device is found by a
		/// substring match in the voice engine lists on Vista, or by an exact, case-insensitive
		/// mixer name on XP. For a headset, the primary device is the system interface unless that
		/// is the Custom label or empty, in which case the ring-out device is used.
		/// </summary>
		private bool RequestAudioDevice(String mixerName, bool headsetDevice)
		{
			bool retFlag = false;
			string primaryDeviceID;
			string headsetDeviceID = string.Empty;
			string activeDevice = string.Empty;

			int dualDeviceRing;
			string echoAlgorithm = string.Empty;
			string strCmd;
			string dispString = string.Empty;
			string customedIF = string.Empty;
			
            dispString = string.Format("RequestAudioDevice() - mixerName: {0}, headsetDevice: {1}", mixerName, headsetDevice);
            LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

            if (this.appPrefs != null)
			{
				// useSupportedHeadset is refreshed from the attach state on every request, before
				// the link is checked, so it changes even when nothing is sent.
				this.appPrefs.useSupportedHeadset = this.supportedDigitalHeadsetAttached;
					if (this.appPrefs.getVistaOS())
						customedIF = CUSTOM_IF_TEXT_VISTA;
					else
						customedIF = CUSTOM_IF_TEXT_XP;
			}
			// Without a connected link, nothing is sent and the method returns false. No state
			// other than useSupportedHeadset changes.
			if (ecpLink != null && (ecpLink.Command != null) && this.ecpLink.IsConnected)
			{
				{
					int tempHandle;
					
					// An empty name leads to the clearing command in the else branch. A non-empty
					// name must first be found among the devices.
					if (mixerName != string.Empty)
					{
						tempHandle = -1;
						// primary device is chosen
						if (this.appPrefs != null && this.appPrefs.getVistaOS())
						{
							bool matched = false;
							int numRecDevs;
							int numPlayDevs;
                            // The engine is initialised again before each lookup, so the lists
                            // reflect devices plugged in since the last query.
                            LogMsg(LogErrEnum.ErrorLogType.DBG, "RequestAudioDevice(): calling InitVEWithNoChannel()....");
							InitVEWithNoChannel();
							this.m_initVE = true;
							string[] aidevList, aodevList;
							
							// call GIPS API to get device list; 
							LogMsg(LogErrEnum.ErrorLogType.DBG, "RequestAudioDevice.cs: calling VE APIs to get capture devices()...");
							// Capture devices are searched first, then playout devices only if
							// none matched. tempHandle takes the index within whichever list
							// matched, so the same number can mean different devices depending on
							// the list.
							numRecDevs = GetNumDevsRecording();
							if (numRecDevs > 0)
							{
								aidevList = new string[numRecDevs];
								for (int i = 0; i < numRecDevs; i++)
								{
									StringBuilder audioDevName = new StringBuilder(256);
									GetRecordingDevName(i, audioDevName, audioDevName.Capacity + 1);
									aidevList[i] = audioDevName.ToString();
								}

								if (aidevList != null && aidevList.Length > 0)
								{
									for (int i = 0; !matched && i < aidevList.Length; i++)
									{
										// Contains is a case-sensitive substring test. For
										// example, mixerName "USB Headset" matches a capture entry
										// "Microphone (USB Headset)", and the first match wins.
										matched = aidevList[i].Contains(mixerName);
										dispString = string.Format("RequestAudioDevice() - VISTA - mixerName: {0}, aidevList[{1}]: {2}, matched: {3}",
											mixerName, i, aidevList[i], matched);
										LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
										if (matched)
										{
											tempHandle = i;
											break;
										}
									}
								}
							}
							if (!matched)
							{
								LogMsg(LogErrEnum.ErrorLogType.DBG, "RequestAudioDevice.cs: calling VE APIs to get playout devices()...");
								numPlayDevs = GetNumDevsPlayout();
								if (numPlayDevs > 0)
								{
									aodevList = new string[numPlayDevs];
									for (int i = 0; i < numPlayDevs; i++)
									{
										StringBuilder audioDevName = new StringBuilder(256);
										GetPlayoutDevName(i, audioDevName, audioDevName.Capacity + 1);
										aodevList[i] = audioDevName.ToString();
									}

									if (aodevList != null && aodevList.Length > 0)
									{
										for (int i = 0; !matched && i < aodevList.Length; i++)
										{
											matched = aodevList[i].Contains(mixerName);
											dispString = string.Format("RequestAudioDevice() - VISTA - mixerName: {0}, aodevList[{1}]: {2}, matched: {3}",
												mixerName, i, aodevList[i], matched);
											LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
											if (matched)
											{
												tempHandle = i;
												break;
											}
										}
									}
								}
							}
							dispString = string.Format("RequestAudioDevice() - Vista, tempHandle: {0}", tempHandle);
							LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
						}
						else
						{
							// XP path: opens the mixer whose product name equals mixerName,
							// ignoring case, or returns -1.
							tempHandle = OpenMixerByName(mixerName);
							dispString = string.Format("RequestAudioDevice() - NOT Vista, tempHandle: {0}", tempHandle);
							LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
						}
					
						// -1 means the name matched no device, so only a warning is logged, no
						// command is sent and false is returned.
						if (tempHandle != -1)
						{

						
							// A headset request succeeds only while the headset is still marked
							// attached. When it is not, retFlag stays false and the temporary
							// handle is closed below.
							if (headsetDevice)
							{
								retFlag = this.supportedDigitalHeadsetAttached;
								// Example: a systemAudioInterface of "Speakers" becomes the
								// primary device. The Custom label or an empty value falls back to
								// ringOutInterface, which keeps the Custom label out of
								// pri_device_id.
								if (this.appPrefs.systemAudioInterface != null && (!this.appPrefs.systemAudioInterface.ToString().Equals(customedIF)
									&& (!this.appPrefs.systemAudioInterface.ToString().Equals(""))))
								{
									primaryDeviceID = this.appPrefs.systemAudioInterface;
								}
								else
								{
									primaryDeviceID = this.appPrefs.ringOutInterface;
								}
								headsetDeviceID = mixerName;
								activeDevice = "headset_device";
								headsetRequested = true;
                                dualDeviceRing = this.appPrefs.dualDeviceRing ? 1 : 0;
								echoAlgorithm = this.appPrefs.echoAlgorithm;
							}
							else
							{
								retFlag = true;
								primaryDeviceID = mixerName;
								activeDevice = "primary_device";
								headsetRequested = false;
								// Dual-device ring is forced to 0 when no ring-out device is
								// configured. Otherwise the ring-out device is sent in the
								// headset_device_id slot together with the user's dual-ring
								// setting.
								if (this.appPrefs.ringOutInterface == null || this.appPrefs.ringOutInterface.ToString().Equals(""))
									dualDeviceRing = 0;
								else
								{
									dualDeviceRing = this.appPrefs.dualDeviceRing ? 1 : 0;
									headsetDeviceID = this.appPrefs.ringOutInterface;
								}
								echoAlgorithm = this.appPrefs.echoAlgorithm;
							}

							if (retFlag == true)
							{
								// close previously requested mixer, if any
                                AudioMixerHelper.MixerClose(this.requestedMixerHandle);

								// The previously requested mixer is closed first and then
								// replaced, so only the newest request's handle is kept for later
								// release.
								this.requestedMixerHandle = tempHandle;

								// Device names are inserted as XML attribute values.
								// SecurityElement.Escape replaces characters such as quotes and
								// angle brackets that would otherwise break the attribute.
								// dual_device_ring is written as 0 or 1.
								strCmd = "<audio_device_cmd pri_device_id=\"" + SecurityElement.Escape(primaryDeviceID) +
											  "\" headset_device_id=\"" + SecurityElement.Escape(headsetDeviceID) +
											  "\" active_device=\"" + activeDevice +
											  "\" dual_device_ring=\"" + dualDeviceRing +
											  "\" echo_algorithm=\"" + SecurityElement.Escape(echoAlgorithm) + "\"/>";
	
								this.ecpLink.Command(strCmd);

								dispString = "*** Sending cmd: " + strCmd;
								LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
							}
							else
							{
								// A rejected headset request releases the handle it just opened
								// and leaves requestedMixerHandle unchanged.
								AudioMixerHelper.MixerClose(tempHandle);
							}
						}
						else
						{
							dispString = string.Format("RequestAudioDevice() - tempHandle: {0}, headsetDevice: {1}, requestedMixerHandle: {2}",
								tempHandle, headsetDevice, requestedMixerHandle);
							LogMsg(LogErrEnum.ErrorLogType.WRN, dispString);
						}
					}
					else
					{
						// An empty name clears the selection: no headset is requested, no handle
						// is kept, and the engine is told to use an empty primary device with echo
						// algorithm "None". This path leaves the method returning false even
						// though a command was sent.
						headsetRequested = false;
						requestedMixerHandle = -1;

						strCmd = "<audio_device_cmd pri_device_id=\"\"" +
							" headset_device_id=\"\"" +
							" active_device=\"primary_device\"" +
							" dual_device_ring=\"0\"" + 
							" echo_algorithm=\"None\"/>";
                        dispString = string.Format("RequestAudioDevice() - mixerName is empty, headsetDevice: {0}, requestedMixerHandle: {1}",
							headsetDevice, requestedMixerHandle);
						LogMsg(LogErrEnum.ErrorLogType.WRN, dispString);

		
						this.ecpLink.Command(strCmd);
					}
				}
			}
			return retFlag;
		}

		/// <summary>
		/// Requests separate input, output and ring devices. On Vista they are matched by substring
		/// in the voice engine lists. On XP they are opened as mixers by exact name. It returns true
		/// only when a command naming the devices was sent. The input and output indexes or handles
		/// are kept as the acquired mic and speaker handles, and the input one also becomes
		/// requestedMixerHandle.
		/// </summary>
		private bool RequestCustomedAudioDevices(String inDevName, String outDevName, String ringDevName, bool headsetDevice)
		{
			bool retFlag = false;
			string primaryDeviceInID = string.Empty;
			string primaryDeviceOutID = string.Empty;
			string headsetDeviceID = string.Empty;
			string activeDevice = string.Empty;

			int dualDeviceRing = 0;
			string echoAlgorithm = string.Empty;
			string strCmd;
			string dispString;
			string customedIF = string.Empty;
			
			if (this.appPrefs != null)
			{
				this.appPrefs.useSupportedHeadset = this.supportedDigitalHeadsetAttached;
				if (this.appPrefs.getVistaOS())
					customedIF = CUSTOM_IF_TEXT_VISTA;
				else
					customedIF = CUSTOM_IF_TEXT_XP;
			}

            dispString = string.Format("RequestCustomedAudioDevices() - inDevName: {0}, outDevName: {1}, ringDevName: {2}",
				inDevName, outDevName, ringDevName);
			LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
			
			if (ecpLink != null && (ecpLink.Command != null) && this.ecpLink.IsConnected)
			{
				{
					int tempHandle1, tempHandle2, tempHandle3;
					string[] aidevList, aodevList;
					
					// All three names must be non-empty. Otherwise the clearing command in the
					// else branch is sent instead.
					if (inDevName != string.Empty && outDevName != string.Empty && ringDevName != string.Empty)
					{
						// primary device is chosen
						if (this.appPrefs != null && this.appPrefs.getVistaOS())
						{
							bool matched = false;
							// The indexes start at 0 and change only on a match, so a name that
							// matches nothing selects device 0 of its list. For example, if the
							// input name is not found among three capture devices, inIdx stays 0.
							int numRecDevs = 0, inIdx = 0;
							int numPlayDevs = 0, outIdx = 0, ringIdx = 0;
							LogMsg(LogErrEnum.ErrorLogType.DBG,"RequestCustomedAudioDevices(): calling InitVEWithNoChannel()....");
							InitVEWithNoChannel();
							this.m_initVE = true;
							
							// call GIPS API to get device list; 
							LogMsg(LogErrEnum.ErrorLogType.DBG,"RequestCustomedAudioDevices.cs: calling VE APIs to get capture devices()...");
							// The capture list is searched only for the input name. The output and
							// ring names are both searched in the playout list below.
							numRecDevs = GetNumDevsRecording();
							if (numRecDevs > 0)
							{
								aidevList = new string[numRecDevs];
								for (int i = 0; i < numRecDevs; i++)
								{
									StringBuilder audioDevName = new StringBuilder(256);
									GetRecordingDevName(i, audioDevName, audioDevName.Capacity + 1);
									aidevList[i] = audioDevName.ToString();

								}
								matched = false;
								if (aidevList != null && aidevList.Length > 0)
								{

									dispString = string.Format("RequestCustomedAudioDevices() - aidevList.len: {0}", aidevList.Length);
									LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
								for (int i = 0; !matched && i < aidevList.Length; i++)
								{
									// Substring match, as in RequestAudioDevice. The first capture
									// entry containing inDevName gives inIdx.
									matched = aidevList[i].Contains(inDevName);
                                    dispString = string.Format("RequestCustomedAudioDevices() - VISTA - inDevName: {0}, aidevList[{1}]: {2}, matched: {3}",
                                                                inDevName, i, aidevList[i], matched);
                                    LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
                                        if (matched == true)
									{
										dispString = string.Format("RequestCustomedAudioDevices() - VISTA - audio-in FOUND: aidevList[{0}]: {1}", i, aidevList[i]);
										LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
										inIdx = i;
										break;
									}
                                }
								}
							}

							LogMsg(LogErrEnum.ErrorLogType.DBG,"RequestCustomedAudioDevices.cs: calling VE APIs to get playout devices()...");
							// The playout list is read once and searched twice, first for the
							// output name and then for the ring name. matched is reset before each
							// search.
							numPlayDevs = GetNumDevsPlayout();
							if (numPlayDevs > 0)
							{
								aodevList = new string[numPlayDevs];
								for (int i = 0; i < numPlayDevs; i++)
								{
									StringBuilder audioDevName = new StringBuilder(256);
									GetPlayoutDevName(i, audioDevName, audioDevName.Capacity + 1);
									aodevList[i] = audioDevName.ToString();
								}

								matched = false;
								if (aodevList != null && aodevList.Length > 0)
								{
									dispString = string.Format("RequestCustomedAudioDevices() - aodevList.len: {0}", aodevList.Length);
									LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
									for (int i = 0; !matched && i < aodevList.Length; i++)
									{
										matched = aodevList[i].Contains(outDevName);
										dispString = string.Format("RequestCustomedAudioDevices() - VISTA - outDevName: {0}, aodevList[{1}]: {2}, matched: {3}",
											outDevName, i, aodevList[i], matched);
										LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
										if (matched == true)
										{
											dispString = string.Format("RequestCustomedAudioDevices() - VISTA - audio-out FOUND: aodevList[{0}]: {1}", i, aodevList[i]);
											LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
											outIdx = i;
											break;
										}
									}
								}

								matched = false;
								for (int i = 0; !matched && i < aodevList.Length; i++)
								{
									matched = aodevList[i].Contains(ringDevName);
                                    dispString = string.Format("RequestCustomedAudioDevices() - VISTA - ringDevName: {0}, aodevList[{1}]: {2}, matched: {3}",
                                                                ringDevName, i, aodevList[i], matched);
                                    LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
									if (matched == true)
									{
										dispString = string.Format("RequestCustomedAudioDevices() - VISTA - ring-out FOUND: aodevList[{0}]: {1}", i, aodevList[i]);
										LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
										ringIdx = i;
										break;
									}
								}
							}
							// Indexes are used only when both lists were non-empty. Otherwise all
							// three are set to -1 and the request is abandoned with a warning.
							if (numRecDevs > 0 && numPlayDevs > 0)
							{
                                tempHandle1 = inIdx;
                                tempHandle2 = outIdx;
                                tempHandle3 = ringIdx;
                                dispString = string.Format("RequestCustomedAudioDevices() - inIdx: {0}, outIdx: {1}, ringIdx: {2}",inIdx, outIdx, ringIdx);
                                LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
							}
							else
							{
								tempHandle1 = tempHandle2 = tempHandle3 = -1;
							}
						}
						else
						{
							// XP path: each name is opened separately, so the same device named
							// twice gets its own handle each time.
							tempHandle1 = OpenMixerByName(inDevName);
							tempHandle2 = OpenMixerByName(outDevName);
							tempHandle3 = OpenMixerByName(ringDevName);
						}
					
						// Any -1 means a device was not found, so nothing is sent. On Vista this
						// happens only when a device list was empty.
						if (tempHandle1 != -1 && tempHandle2 != -1 && tempHandle3 != -1)
						{

						
							if (headsetDevice)
							{
								// The headset branch needs the headset still attached. The value
								// built in primaryDeviceOutID here is not part of the command sent
								// below, which always uses the three names passed in.
								retFlag = this.supportedDigitalHeadsetAttached;
								if (this.appPrefs.systemAudioInterface != null && (!this.appPrefs.systemAudioInterface.ToString().Equals(customedIF)
									&& (!this.appPrefs.systemAudioInterface.ToString().Equals(""))))
								{
									primaryDeviceOutID = this.appPrefs.systemAudioInterface;
								}
								else
								{
									primaryDeviceOutID = this.appPrefs.ringOutInterface;
								}
								headsetDeviceID = inDevName;
								activeDevice = "headset_device";
								headsetRequested = true;
                                dualDeviceRing = this.appPrefs.dualDeviceRing ? 1 : 0;
								echoAlgorithm = this.appPrefs.echoAlgorithm;
							}
							else
							{
								dispString = string.Format("RequestCustomedAudioDevices() - setting retFlag true.");
								LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

								retFlag = true;
								primaryDeviceInID = inDevName;
								primaryDeviceOutID = outDevName;
								activeDevice = "primary_device";
								headsetRequested = false;
								if (this.appPrefs.ringOutInterface == null || this.appPrefs.ringOutInterface.ToString().Equals(""))
									dualDeviceRing = 0;
								else
								{
									dualDeviceRing = this.appPrefs.dualDeviceRing ? 1 : 0;
									headsetDeviceID = this.appPrefs.ringOutInterface;
								}
								echoAlgorithm = this.appPrefs.echoAlgorithm;
							}

							if (retFlag == true)
							{
                                // Unlike the single-device command, this one carries separate
                                // input, output and ring attribute names. The spellings
                                // "win_device_id", "waveout_device_id" and "ringot_device" are
                                // what the engine receives, so they must stay as written.
                                strCmd = "<audio_device_cmd win_device_id=\"" + SecurityElement.Escape(inDevName) +
											  "\" waveout_device_id=\"" + SecurityElement.Escape(outDevName) +
								              "\" ringot_device=\"" + SecurityElement.Escape(ringDevName) +
										      "\" active_device=\"" + activeDevice +
											  "\" dual_device_ring=\"" + dualDeviceRing +
											  "\" echo_algorithm=\"" + SecurityElement.Escape(echoAlgorithm) + "\"/>";
	
								this.ecpLink.Command(strCmd);

								dispString = "*** Sending cmd: " + strCmd;
								LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

								// close previously requested output and ring mixers, if any
								if (this.audioOutMixerHandle != -1)
									AudioMixerHelper.MixerClose(this.audioOutMixerHandle);
								if (this.ringOutMixerHandle != -1)
									AudioMixerHelper.MixerClose(this.ringOutMixerHandle);

                                // Input and output also become the acquired mic and speaker
                                // handles as soon as the command is sent, before the engine has
                                // replied.
                                audioInMixerHandle = this.acquiredMicHandle = tempHandle1;
                                audioOutMixerHandle = this.acquiredSpeakerHandle = tempHandle2;
								ringOutMixerHandle = tempHandle3;
								if (this.requestedMixerHandle != -1)
								{
									AudioMixerHelper.MixerClose(this.requestedMixerHandle);
								}

								// The input handle doubles as the requested mixer, so
								// ecpLink_AudioDeviceEvent and Dispose treat it as the current
								// request.
								this.requestedMixerHandle = this.audioInMixerHandle;
								dispString = string.Format("RequestCustomedAudioDevices() - audioInMixerHandle: {0}, audioOutMixerHandle: {1}, ringOutMixerHandle: {2}, requestedMixerHandle: {3}, acquiredMicHandle: {4}, acquiredSpeakerHandle: {5}",
									this.audioInMixerHandle, this.audioOutMixerHandle, this.ringOutMixerHandle,
                                    this.requestedMixerHandle, this.acquiredMicHandle, this.acquiredSpeakerHandle);
								LogMsg(LogErrEnum.ErrorLogType.DBG,dispString);
							}
							else
							{
								// A rejected headset request releases all three temporary handles.
								AudioMixerHelper.MixerClose(tempHandle1);
								AudioMixerHelper.MixerClose(tempHandle2);
								AudioMixerHelper.MixerClose(tempHandle3);
							}
						}
						else
						{
							// Nothing is sent, so the devices that were found are released again.
							if (tempHandle1 != -1)
								AudioMixerHelper.MixerClose(tempHandle1);
							if (tempHandle2 != -1)
								AudioMixerHelper.MixerClose(tempHandle2);
							if (tempHandle3 != -1)
								AudioMixerHelper.MixerClose(tempHandle3);
							dispString = string.Format("RequestCustomedAudioDevices() - tempHandle1: {0}, tempHandle2: {1}, tempHandle3: {2}, headsetDevice: {3}, requestedMixerHandle: {4}",
								tempHandle1, tempHandle2, tempHandle3, headsetDevice, requestedMixerHandle);
							LogMsg(LogErrEnum.ErrorLogType.WRN, dispString);
						}
					}
					else
					{
						// Same clearing command as in RequestAudioDevice, sent when any of the
						// three names is empty.
						headsetRequested = false;
						requestedMixerHandle = -1;

						strCmd = "<audio_device_cmd pri_device_id=\"\"" +
							" headset_device_id=\"\"" +
							" active_device=\"primary_device\"" +
							" dual_device_ring=\"0\"" + 
							" echo_algorithm=\"None\"/>";
						dispString = string.Format("RequestCustomedAudioDevices() - audioInDev, audioOutDev are empty, headsetDevice: {0}, requestedMixerHandle: {1}",
							headsetDevice, requestedMixerHandle);
						LogMsg(LogErrEnum.ErrorLogType.WRN, dispString);

		
						this.ecpLink.Command(strCmd);
					}
				}
			}
			return retFlag;
		}

		#endregion
		#region Get Headset Device Name Related Methods

		/// <summary>
		/// Returns the cached static name, which is null until some method reads pdev.DeviceName
		/// successfully.
		/// </summary>
		public static string getPlantronicsHeadsetDevice()
		{
			return plantronicsHeadsetDeviceName;
		}

		/// <summary>
		/// The flag is one-shot: GetAudioDevWithNoHeadset clears it after letting one entry through
		/// unfiltered.
		/// </summary>
		public static void setACWFlag(bool isACW)
		{
			String dispString;
            dispString = string.Format("*** In setACWFlag(): setting bACWFlag to: {0}", isACW);
            LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
			bACWFlag = isACW;
		}

		/// <summary>
		/// Stores the OS flag used by GetSystemDeviceCandidates and copied into AudioMixerHelper by
		/// the constructor.
		/// </summary>
		public static void setVistaOS(bool val)
		{
			bVistaOS = val;
		}

		/// <summary>
		/// Returns the first numElems entries of strArray without the attached headset's device.
		/// numElems must not exceed strArray.Length. A null strArray or numElems of 0 returns an
		/// array of numElems empty slots. Negative numElems throws when the array is created.
		/// </summary>
		public static string[] GetAudioDevWithNoHeadset(string[] strArray, int numElems)
		{
			int maxElems = numElems;
			int strArrayIdx = 0;
			string hn;

			string[] candidates = new string[maxElems];
			String dispString = string.Format ("*** In GetAudioDevWithNoHeadset(): numElems: {0}", numElems);
			LogMsg (LogErrEnum.ErrorLogType.DBG, dispString);

            hn = plantronicsHeadsetDeviceName;
			
			// Headset state is checked for each entry, so a headset that detaches mid-loop stops
			// the filtering for the remaining entries.
			if (strArray != null && maxElems > 0)
			{
				for (int i = 0; i < maxElems; i++)
				{
					hn = plantronicsHeadsetDeviceName;
                        // With no headset attached, every entry is kept, empty strings included.
                        if (pdev != null && pdev.IsAttached)
                        {
						dispString = string.Format("*** In GetAudioDevWithNoHeadset(): WITH headset attached!");
						LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

						try
						{
							hn = pdev.DeviceName;

							plantronicsHeadsetDeviceName = pdev.DeviceName;
						}
						catch(System.Runtime.InteropServices.COMException)
						{
						}
						// While bACWFlag is set, this entry is kept as is and the flag is cleared,
						// so only one entry bypasses the filter. Example: ["Plantronics X",
						// "Speakers"] with the flag set keeps "Plantronics X" and then filters
						// "Speakers" normally.
						if (bACWFlag)
						{
							dispString = string.Format("*** In GetAudioDevWithNoHeadset(): including headset...");
							LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

							candidates[strArrayIdx++] = strArray[i];
							bACWFlag = false;
						}
						else
						{
                                dispString = string.Format("*** In GetAudioDevWithNoHeadset(): excluding headset...: strArray[{0}]: {1}, headset: {2}", i, strArray[i], hn);
							LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

								// An entry is dropped if it contains the headset name or is empty.
								// Example: with headset "Plantronics", ["Speakers", "Plantronics
								// USB", ""] gives ["Speakers"].
								if ((!strArray[i].Contains(hn) && (strArray[i].Length > 0)))
								candidates[strArrayIdx++] = strArray[i];
						}
					}
					else
					{
						dispString = string.Format("*** In GetAudioDevWithNoHeadset(): NO headset attached!");
						LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

						candidates[strArrayIdx++] = strArray[i];
					}
				}
				dispString = string.Format("*** In GetAudioDevWithNoHeadset(): candidateCount: {0}", strArrayIdx);
				LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

					// The candidates are copied into an array of exactly the count kept, so no
					// trailing null slots are returned.
					string[] retCandidates = new string[strArrayIdx];
                    Array.Copy(candidates, retCandidates, strArrayIdx);
				for (int i = 0; i < retCandidates.Length; i++)
				{
					dispString = String.Format("candidates[{0}]: {1}", i, retCandidates[i]); 
					LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
				}
				return retCandidates;
			}
			else
				return candidates;
		}

		/// <summary>
		/// Lists mixers that have both a dwType 2 destination and a dwType 1 destination, and then
		/// always appends the OS's Custom label as the last entry. The result therefore has at
		/// least one element. Example: two qualifying mixers on XP give ["A", "B", "Custom"].
		/// </summary>
		public static string[] GetSystemDeviceCandidates()
		{
			String dispString;
			int numDevs;
			string[] candidates;
			// The result can hold at most numDevs real names plus the label.
			numDevs = AudioMixerHelper.GetNumDevs();
			dispString = string.Format("*** numDevs: {0}", numDevs);
			LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

			candidates = new string[numDevs];
			int idx = 0;
			AudioMixerHelper.MIXERCAPS mc;

			for (int i = 0; i < numDevs; i++)
			{
				AudioMixerHelper.GetDevCaps(i, out mc);

				// The mixer is opened by the product name reported for index i, so its line
				// information can be queried.
				int tmpHandle = OpenMixerByName(mc.szPname);

				AudioMixerHelper.MIXERLINE mixerline = new AudioMixerHelper.MIXERLINE ();
				bool got_wavein = false;
				bool got_waveout = false;

				// Only source 0 of each destination is asked for. The loop stops as soon as both
				// kinds have been seen.
				for (int j = 0; j < mc.cDestinations; j++)
				{
					mixerline.dwDestination = j;
					mixerline.dwSource = 0;

					AudioMixerHelper.GetLineInfo(tmpHandle, ref mixerline, AudioMixerHelper.MIXER_GETLINEINFOF_DESTINATION);

					// dwType 2 sets got_wavein and dwType 1 sets got_waveout. Other values leave
					// both flags unchanged.
					if (mixerline.dwType == AudioMixerHelper.MIXERLINE_TARGETTYPE_WAVEIN)
						got_wavein = true;
					if (mixerline.dwType == AudioMixerHelper.MIXERLINE_TARGETTYPE_WAVEOUT)
						got_waveout = true;
					
					if (got_wavein && got_waveout)
					{
						break;
					}
				} // end of for loop
				AudioMixerHelper.MixerClose(tmpHandle);
				
				dispString = string.Format("*** GetSystemDeviceCandidates(): mc.szPname: {0}", mc.szPname);
				LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

				// Only devices that have both kinds of line are kept. Reading pdev.DeviceName here
				// refreshes the static headset-name cache, and the device is not filtered by it.
				if (got_wavein && got_waveout )
				{
					string hn = plantronicsHeadsetDeviceName;
                    if (pdev != null && pdev.IsAttached)
                    {
						try
						{
							hn = pdev.DeviceName;

							plantronicsHeadsetDeviceName = pdev.DeviceName;
						}
						catch(System.Runtime.InteropServices.COMException)
						{
						}
					}
					dispString = string.Format("*** GetSystemDeviceCandidates(): mc.szPname: {0} is full-duplex.", mc.szPname);
					LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
					candidates[idx++] = mc.szPname;
				}
			}
			// One extra slot is allocated so the Custom label can follow the idx device names.
			string[] retCandidates = new string[idx + 1];
			Array.Copy(candidates, retCandidates, idx);
			// The label follows the static bVistaOS flag, which setVistaOS sets, not the
			// preference object the request methods check.
			if (bVistaOS)
				retCandidates[retCandidates.Length - 1] = CUSTOM_IF_TEXT_VISTA;
			else
				retCandidates[retCandidates.Length - 1] = CUSTOM_IF_TEXT_XP;
			for (int i = 0; i < retCandidates.Length; i++)
			{
				dispString = String.Format("candidates[{0}]: {1}", i, retCandidates[i]); 
				LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
			}

			return retCandidates;
		}

		/// <summary>
		/// Keeps mixers for which a dwType 2 destination was seen. The loop stops at the first
		/// dwType 2, so got_waveout matters only when a dwType 1 comes earlier. Either way the kept
		/// condition reduces to got_wavein. Unlike GetSystemDeviceCandidates, no Custom label is
		/// added.
		/// </summary>
		public static string[] GetAudioInCandidates()
		{
			int numDevs;
			string[] candidates;
			numDevs = AudioMixerHelper.GetNumDevs();
			
			candidates = new string[numDevs];
			int idx = 0;
			AudioMixerHelper.MIXERCAPS mc;

			string hn;

			for (int i = 0; i < numDevs; i++)
			{
				AudioMixerHelper.GetDevCaps(i, out mc);

				int tmpHandle = OpenMixerByName(mc.szPname);

				AudioMixerHelper.MIXERLINE mixerline = new AudioMixerHelper.MIXERLINE ();
				bool got_waveout = false;
				bool got_wavein = false;

				for (int j = 0; j < mc.cDestinations; j++)
				{
					mixerline.dwDestination = j;
					mixerline.dwSource = 0;

					AudioMixerHelper.GetLineInfo(tmpHandle, ref mixerline, AudioMixerHelper.MIXER_GETLINEINFOF_DESTINATION);

					if (mixerline.dwType == AudioMixerHelper.MIXERLINE_TARGETTYPE_WAVEIN)
						got_wavein = true;
					if (mixerline.dwType == AudioMixerHelper.MIXERLINE_TARGETTYPE_WAVEOUT)
						got_waveout = true;
					
					// Both branches break, so scanning ends on the first dwType 2 destination.
					if (got_waveout && got_wavein)
					{
						break;
					}
					else if (got_wavein)
					{
						break;
					}
				} // end of for loop
				AudioMixerHelper.MixerClose(tmpHandle);
				
				// Equivalent to got_wavein alone, since the second operand of the OR already
				// covers the first.
				if (got_waveout && got_wavein || got_wavein)
				{
					hn = plantronicsHeadsetDeviceName;
                    if (pdev != null && pdev.IsAttached)
                    {
						try
						{
							hn = pdev.DeviceName;

							plantronicsHeadsetDeviceName = pdev.DeviceName;
						}
						catch(System.Runtime.InteropServices.COMException)
						{
						}
					}
					candidates[idx++] = mc.szPname;
				}
			}

			string[] retCandidates = new string[idx];
			Array.Copy(candidates, retCandidates, idx);

			return retCandidates;
		}
		/// <summary>
		/// Mirror of GetAudioInCandidates with the line types swapped: it keeps mixers with a
		/// dwType 1 destination and stops scanning at the first one.
		/// </summary>
		public static string[] GetAudioOutCandidates()
		{
			int numDevs;
			string[] candidates;
			numDevs = AudioMixerHelper.GetNumDevs();
			
			candidates = new string[numDevs];
			int idx = 0;
			AudioMixerHelper.MIXERCAPS mc;

			string hn;

			for (int i = 0; i < numDevs; i++)
			{
				AudioMixerHelper.GetDevCaps(i, out mc);

				int tmpHandle = OpenMixerByName(mc.szPname);

				AudioMixerHelper.MIXERLINE mixerline = new AudioMixerHelper.MIXERLINE ();
				bool got_waveout = false;
				bool got_wavein = false;

				for (int j = 0; j < mc.cDestinations; j++)
				{
					mixerline.dwDestination = j;
					mixerline.dwSource = 0;

					AudioMixerHelper.GetLineInfo(tmpHandle, ref mixerline, AudioMixerHelper.MIXER_GETLINEINFOF_DESTINATION);

					if (mixerline.dwType == AudioMixerHelper.MIXERLINE_TARGETTYPE_WAVEIN)
						got_wavein = true;
					if (mixerline.dwType == AudioMixerHelper.MIXERLINE_TARGETTYPE_WAVEOUT)
						got_waveout = true;
					
                    // Both branches break, so scanning ends on the first dwType 1 destination.
                    if (got_wavein && got_waveout)
                    {
                        break;
                    }
                    else if (got_waveout)
                    {
                        break;
                    }
                } // end of for loop
				AudioMixerHelper.MixerClose(tmpHandle);
				// Equivalent to got_waveout alone. The headset name cache is refreshed as a side
				// effect, as in the other listing methods.
				if (got_wavein && got_waveout || got_waveout)
				{
					hn = plantronicsHeadsetDeviceName;
                    if (pdev != null && pdev.IsAttached)
                    {
						try
						{
							hn = pdev.DeviceName;

							plantronicsHeadsetDeviceName = pdev.DeviceName;
						}
						catch(System.Runtime.InteropServices.COMException)
						{
						}
					}
					candidates[idx++] = mc.szPname;
				}
			}

			string[] retCandidates = new string[idx];
			Array.Copy(candidates, retCandidates, idx);

			return retCandidates;
		}

		/// <summary>
		/// Returns the mixer ID for an exact, case-insensitive product name, or -1. The handle
		/// opened for the lookup is closed again before returning.
		/// </summary>
		public static int FindMixerIdByName(string name)
		{
			int mixerId = -1;
			int tempHandle;
			string dispString = string.Format("FindMixerIdByName() - name: {0}", name);
			LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
			tempHandle = OpenMixerByName(name);
			dispString = string.Format("FindMixerIdByName() - tempHandle: {0}", tempHandle);
			LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

			// The ID is read before the handle is closed, because the handle is needed for the
			// lookup.
			if (tempHandle != -1)
			{
				mixerId = CallaTor.Win32.AudioMixerHelper.GetMixerId(tempHandle);
				CallaTor.Win32.AudioMixerHelper.MixerClose(tempHandle);
			}
		
			return mixerId;
		}

		/// <summary>
		/// Returns the index of the first voice engine capture device whose name contains name, or
		/// -1 when there is none or the list is empty. Unlike the request methods, it does not
		/// initialise the voice engine first.
		/// </summary>
		public static int FindMicIdByName(string name)
		{
			int micId = -1;
			var aidevList = new string[0];
			bool matched = false;
			var dispString = string.Format("FindMicIdByName() - name: {0}", name);
			LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
			
			// call GIPS API to get device list; 
			LogMsg(LogErrEnum.ErrorLogType.DBG, "FindMicIdByName(): calling VE APIs to get capture devices()...");
			// Names are read into 256-character buffers. A name longer than that arrives cut
			// short, and matching is done against what was received.
			int numRecDevs = GetNumDevsRecording();
			if (numRecDevs > 0)
			{
				aidevList = new string[numRecDevs];
				for (int i = 0; i < numRecDevs; i++)
				{
					StringBuilder audioDevName = new StringBuilder(256);
					GetRecordingDevName(i, audioDevName, audioDevName.Capacity + 1);
					dispString = string.Format("FindMicIdByName(): capture device[{0}]: {1}", i, audioDevName.ToString());
					LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
					aidevList[i] = audioDevName.ToString();
				}

				if (aidevList != null && aidevList.Length > 0)
				{
					// The loop stops on the first match, so a short name such as "USB" picks the
					// lowest-numbered device that contains it.
					for (var i = 0; !matched && i < aidevList.Length; i++)
					{
						matched = aidevList[i].Contains(name);
                        dispString = string.Format("FindMicIdByName() - VISTA - mixerName: {0}, aidevList[{1}]: {2}, matched: {3}",
                                                    name, i, aidevList[i], matched);
                        LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

                        if (matched)
						{
							micId = i;
							break;
						}
					}
				}
			}

			return micId;
		}

		/// <summary>
		/// Playout counterpart of FindMicIdByName: it returns the first playout index whose name
		/// contains name, or -1.
		/// </summary>
		public static int FindSpeakerIdByName(string name)
		{
			int speakerId = -1;
			var aodevList = new string[0];
			bool matched = false;
			var dispString = string.Format("FindSpeakerIdByName() - name: {0}", name);
			LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
			LogMsg(LogErrEnum.ErrorLogType.DBG, "FindSpeakerIdByName(): calling VE APIs to get playout devices()...");
			int numPlayDevs = GetNumDevsPlayout();
			if (numPlayDevs > 0)
			{
				aodevList = new string[numPlayDevs];
				for (int i = 0; i < numPlayDevs; i++)
				{
					StringBuilder audioDevName = new StringBuilder(256);
					GetPlayoutDevName(i, audioDevName, audioDevName.Capacity + 1);
					dispString = string.Format("FindSpeakerIdByName(): playout device[{0}]: {1}", i, audioDevName.ToString());
					LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
					aodevList[i] = audioDevName.ToString();
				}

				if (aodevList != null && aodevList.Length > 0)
				{
					// First substring match wins, as in FindMicIdByName.
					for (var i = 0; !matched && i < aodevList.Length; i++)
					{
						matched = aodevList[i].Contains(name);
                        dispString = string.Format("FindSpeakerIdByName() - VISTA - mixerName: {0}, aodevList[{1}]: {2}, matched: {3}",
                                                    name, i, aodevList[i], matched);
                        LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
                        if (matched)
						{
							speakerId = i;
							break;
						}
					}
				}
			}

			return speakerId;
		}

		/// <summary>
		/// Returns an open mixer handle, not an ID, for the first device whose product name equals
		/// name ignoring case, or -1. Each handle that does not match is closed again; only the
		/// matching handle is returned to the caller, who must close it.
		/// </summary>
		public static int OpenMixerByName(string name)
		{
			int mixerId = -1;
			int numDevs = AudioMixerHelper.GetNumDevs();
			int tmpH;
			AudioMixerHelper.MIXERCAPS mc;
			for (int i = 0; i < numDevs; i++)
			{
				// The return codes of MixerOpen and GetDevCaps are not checked, so a device that
				// fails to open is compared using whatever caps came back.
				AudioMixerHelper.MixerOpen(out tmpH, i, IntPtr.Zero);
				AudioMixerHelper.GetDevCaps(tmpH, out mc);
				// The comparison is case-insensitive and the whole name must match. Example: "usb
				// audio" matches "USB Audio" but not "USB Audio Device".
				if (string.Compare(mc.szPname, name, true) == 0)
				{
					mixerId = tmpH;
					break;
				}
				AudioMixerHelper.MixerClose(tmpH);
			}

			return mixerId;
		}
		#endregion Get Headset Device Name Related Methods

		#region Headset-Related Code
		/// <summary>
		/// Marks the headset as supported only if its name is found among the audio devices, so a
		/// headset the audio system does not expose raises no HeadsetAttached. Vista searches the
		/// voice engine capture list and then the playout list by substring. XP needs an exact
		/// mixer-name match.
		/// </summary>
		private void pdev_DeviceAttached(object pSender)
		{
            string dispString = string.Format("pdev_DeviceAttached() - pdev.DeviceName: {0}", pdev.DeviceName);
            LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
            // pdev must be non-null here, because DeviceName is read for logging before any check.
            if (this.appPrefs != null && this.appPrefs.getVistaOS())
            {
                bool matched = false;
                dispString = string.Format("pdev_DeviceAttached() - in Window Vista");
                LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

                LogMsg(LogErrEnum.ErrorLogType.DBG, "pdev_DeviceAttached(): calling InitVEWithNoChannel()....");
                InitVEWithNoChannel();
                this.m_initVE = true;

                // call GIPS API to get device list; 
                LogMsg(LogErrEnum.ErrorLogType.DBG, "pdev_DeviceAttached.cs: calling VE APIs to get capture devices()...");
                int numRecDevs = GetNumDevsRecording();
                if (numRecDevs > 0)
                {
                    // These lists are stored in the instance fields, so they stay available after
                    // the handler returns.
                    aidevList = new string[numRecDevs];
                    for (int i = 0; i < numRecDevs; i++)
                    {
                        StringBuilder audioDevName = new StringBuilder(256);
                        GetRecordingDevName(i, audioDevName, audioDevName.Capacity + 1);
                        dispString = string.Format("pdev_DeviceAttached.cs: capture device[{0}]: {1}", i, audioDevName.ToString());
                        LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
                        aidevList[i] = audioDevName.ToString();
                    }
                    if (aidevList != null)
                    {
                        dispString = string.Format("pdev_DeviceAttached() - aidevList.Len: {0}", aidevList.Length); 
                        LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

                        for (int i = 0; !matched && i < aidevList.Length; i++)
                        {
                            // Substring match against the headset name. The first capture entry
                            // containing it is enough to stop the search.
                            matched = aidevList[i].Contains(pdev.DeviceName);
                            dispString = string.Format("pdev_DeviceAttached() - pdev.DeviceName: {0}, aidevList[{1}]: {2}, matched: {3}",
                                                        pdev.DeviceName, i, aidevList[i], matched);
                            LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
                            if (matched)
                            {
                                dispString = string.Format("pdev_DeviceAttached() - FOUND: aidevList[{0}]: {1}", i, aidevList[i]);
                                LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
                                break;
                            }
                        }
                    }
                }
                // The playout list is searched only when no capture device matched the headset
                // name.
                if (!matched)
                {
                    LogMsg(LogErrEnum.ErrorLogType.DBG, "pdev_DeviceAttached.cs: calling VE APIs to get playout devices()...");
                    int numPlayDevs = GetNumDevsPlayout();
                    if (numPlayDevs > 0)
                    {
                        aodevList = new string[numPlayDevs];
                        for (int i = 0; i < numPlayDevs; i++)
                        {
                            StringBuilder audioDevName = new StringBuilder(256);
                            GetPlayoutDevName(i, audioDevName, audioDevName.Capacity + 1);
                            dispString = string.Format("pdev_DeviceAttached.cs: playout device[{0}]: {1}", i, audioDevName.ToString());
                            LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
                            aodevList[i] = audioDevName.ToString();
                        }
                        if (!matched && aodevList != null)
                        {
                            for (int i = 0; !matched && i < aodevList.Length; i++)
                            {
                                matched = aodevList[i].Contains(pdev.DeviceName);
                                dispString = string.Format("pdev_DeviceAttached() - pdev.DeviceName: {0}, aodevList[{1}]: {2}, matched: {3}",
                                                            pdev.DeviceName, i, aodevList[i], matched);
                                LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
                                if (matched)
                                {
                                    dispString = string.Format("pdev_DeviceAttached() - FOUND: aodevList[{0}]: {1}", i, aodevList[i]);
                                    LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
                                    break;
                                }
                            }
                        }
                    }
                }

                // On a match, the attach state is set before the event is raised, so
                // HeadsetAttached handlers already see IsHeadsetAttached as true.
                if (matched)
                {
                    dispString = string.Format("pdev_DeviceAttached() - setting supportedDigitalHeadsetAttached to true.");
                    LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
                    supportedDigitalHeadsetAttached = true;
                    if (this.appPrefs != null)
                        this.appPrefs.useSupportedHeadset = true;
                    LogMsg(LogErrEnum.ErrorLogType.DBG, "VISTA - In pdev_DeviceAttached: calling OnHeadsetAttached()");
                    OnHeadsetAttached();
                }
            }
            else
            {
                // XP path: FindMixerIdByName opens and then closes the mixer, so no handle is kept
                // from this check.
                if ((FindMixerIdByName(pdev.DeviceName) != -1))
                {
                    supportedDigitalHeadsetAttached = true;
                    if (this.appPrefs != null)
                        this.appPrefs.useSupportedHeadset = true;
                    LogMsg(LogErrEnum.ErrorLogType.DBG, "XP - In pdev_DeviceAttached: calling OnHeadsetAttached()");
                    OnHeadsetAttached();
                }
            }
        }

		/// <summary>
		/// Acts only if the headset had been accepted as supported, so a detach after a failed
		/// attach match raises no HeadsetDetached.
		/// </summary>
		private void pdev_DeviceDetached(object pSender)
		{
			LogMsg(LogErrEnum.ErrorLogType.DBG, "In pdev_DeviceDetached.");
			// The flag and the preference are cleared before the event is raised, so handlers
			// already see the headset as gone.
			if (supportedDigitalHeadsetAttached)
			{
				supportedDigitalHeadsetAttached = false;
				if (this.appPrefs != null)
					this.appPrefs.useSupportedHeadset = false;
				LogMsg(LogErrEnum.ErrorLogType.DBG, "In pdev_DeviceDetached: calling OnHeadsetDetached()");
				OnHeadsetDetached();
			}
		}

		/// <summary>
		/// The handler is called only when subscribers exist, so raising this with no listeners
		/// does nothing.
		/// </summary>
		protected void OnHeadsetAttached()
		{
			LogMsg(LogErrEnum.ErrorLogType.DBG, "In OnHeadsetAttached().");
			if (this.HeadsetAttached != null)
			{
				LogMsg(LogErrEnum.ErrorLogType.DBG, "In OnHeadsetAttached(): HeadsetAttached != null.");
				this.HeadsetAttached(this, EventArgs.Empty);
			}
		}

		protected void OnHeadsetDetached()
		{
			if (this.HeadsetDetached != null)
			{
				this.HeadsetDetached(this, EventArgs.Empty);
			}
		}

		public bool IsHeadsetAttached
		{
			get { return this.supportedDigitalHeadsetAttached; }
		}

		/// <summary>
		/// Button presses are passed on only while the headset is accepted as supported. nButton is
		/// not used.
		/// </summary>
		private void pdev_FlashPressed(object pSender, int nButton)
		{
			if (supportedDigitalHeadsetAttached)
			{
				OnHeadsetFlashPressed();
			}
		}

		private void pdev_TalkPressed(object pSender)
		{
			if (supportedDigitalHeadsetAttached)
			{
				OnHeadsetTalkPressed();
			}
		}

		protected void OnHeadsetFlashPressed()
		{
			if (this.HeadsetFlashPressed != null)
			{
				this.HeadsetFlashPressed(this, EventArgs.Empty);
			}
		}

		protected void OnHeadsetTalkPressed()
		{
			if (this.HeadsetTalkPressed != null)
			{
				this.HeadsetTalkPressed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The new audio state is not passed on. Listeners and the ringer read it again from pdev
		/// through HeadsetAudioEnabled.
		/// </summary>
		private void pdev_AudioEnabledChanged(object pSender, bool bAudioEnabled)
		{
			if (supportedDigitalHeadsetAttached)
			{
				OnHeadsetAudioEnabledChanged();
			}
		}

		/// <summary>
		/// The ringer is updated before listeners run, so it already reflects the new audio state
		/// when they are called.
		/// </summary>
		protected void OnHeadsetAudioEnabledChanged()
		{
			UpdateHeadsetRingerStatus();
			if (this.HeadsetAudioEnabledChanged != null)
			{
				this.HeadsetAudioEnabledChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Reports false when no supported headset is attached or when reading from the device
		/// throws a COM exception.
		/// </summary>
		public bool HeadsetAudioEnabled
		{
			get
			{
				bool audioEnabled = false;

				if (supportedDigitalHeadsetAttached)
				{
					try
					{
						audioEnabled = pdev.AudioEnabled;
					}
					catch(System.Runtime.InteropServices.COMException)
					{
					}
				}

				return audioEnabled;
			}

			// Setting does nothing without a supported headset. A COM failure is logged and
			// swallowed, so callers get no error.
			set
			{
				try
				{
					if (supportedDigitalHeadsetAttached)
						pdev.AudioEnabled = value;
				}
				catch(System.Runtime.InteropServices.COMException ex)
				{
					LogMsg(LogErrEnum.ErrorLogType.ERR, "HeadsetAudioEnabled(): cannot set AudioEnabled; either device was removed or device out of range." );
					string dispString = string.Format("Error: {0}", ex.Message);
					LogMsg(LogErrEnum.ErrorLogType.ERR, dispString);
				}
			}
		}
		#endregion


		/// <summary>
		/// Handles the engine's reply to a device command. An actual change in headset activity
		/// updates the ringer and raises HeadsetActiveChanged. If a headset was requested but is
		/// not active, the request is retried. Otherwise, on XP, the reported device's mixer ID
		/// must equal the requested one. A match confirms acquisition and resets the retry count; a
		/// mismatch retries.
		/// </summary>
		private void ecpLink_AudioDeviceEvent(object sender, AudioDeviceEventArgs e)
		{
			string dispString;
			LogMsg(LogErrEnum.ErrorLogType.DBG, "ecpLink_AudioDeviceEvent.");

			// The old value is kept so the change event fires only when the state flips, not on
			// every reply.
			bool oldHeadsetActive = headsetActive;
			headsetActive = e.HeadsetActive;
			if (oldHeadsetActive != headsetActive)
				OnHeadsetActiveChanged();

			// A retry here calls RequestDigitalHeadset, which sends a new command whose reply
			// comes back into this same handler. retryCounter is what ends that loop.
			if (headsetRequested && !e.HeadsetActive)
			{
				Console.WriteLine("Headset requested but not obtained.");
				LogMsg(LogErrEnum.ErrorLogType.WRN, "Headset requested but not obtained.");

				RetryRequest();
			}
			else
			{
				bool deviceMismatch;

				// The engine's headset name is checked for headset requests and its primary name
				// for system requests.
				string deviceAcquired = headsetRequested ? e.HeadsetName : e.PrimaryName;
				dispString = string.Format("*** 1. ecpLink_AudioDeviceEvent(): deviceAcquired: {0}, headsetName: {1}, primName: {2}",
					deviceAcquired, e.HeadsetName, e.PrimaryName);
				LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);

				// On Vista no mismatch check is made, so any reply that is not a failed headset
				// request counts as success.
				if (this.appPrefs != null && this.appPrefs.getVistaOS())
                    deviceMismatch = false;
				else
				{
					dispString = string.Format("*** 2. ecpLink_AudioDeviceEvent(): deviceAcquired: {0}, headsetName: {1}, primName: {2}",
						deviceAcquired, e.HeadsetName, e.PrimaryName);
					LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
					// Example: requested mixer ID 1, reported device name resolves to 0, so this
					// is a mismatch and a retry follows. A name that opens no mixer gives -1,
					// which also mismatches unless nothing was requested.
					deviceMismatch = FindMixerIdByName(deviceAcquired) != RequestedMixerId;
				}

				if (deviceMismatch)
				{
					Console.WriteLine("Acquired audio-device's ID doesn't match requested device's ID.");
					LogMsg(LogErrEnum.ErrorLogType.WRN, "Acquired audio-device's ID doesn't match requested device's ID.");
					RetryRequest();
				}
				else
				{
					// The request is promoted to acquired only after the engine's confirmation.
					this.acquiredMixerHandle = this.requestedMixerHandle;
					dispString = string.Format("*** ecpLink_AudioDeviceEvent(): acquiredMixerHandle: {0}.",
						acquiredMixerHandle);
					LogMsg(LogErrEnum.ErrorLogType.DBG, dispString);
					// Reset so a later failure gets the full three retries again.
					retryCounter = 0;
					OnDeviceAcquisitionSucceeded();
				}
				LogMsg(LogErrEnum.ErrorLogType.DBG, "ecpLink_AudioDeviceEvent- !headsetRequested");
			}
		}

		/// <summary>
		/// Allows three retries in a row. With retryCounter at 0, 1 and 2 the last request is sent
		/// again. At 3, DeviceAcquisitionFailed is raised and the counter is not reset. Only a
		/// later success resets it, so further failures keep raising the failure event.
		/// </summary>
		private void RetryRequest()
		{
			// The headset or system path is chosen from headsetRequested, which the preceding
			// request set.
			if (this.retryCounter < 3)
			{
				retryCounter++;
				if (headsetRequested)
				{
					RequestDigitalHeadset();
				}
				else
				{
					RequestSystemDevice();
				}
			}
			else
			{
				OnDeviceAcquisitionFailed();
			}
		}

		public bool HeadsetActive
		{
			get { return this.headsetActive; }
		}

		/// <summary>
		/// As with the audio-enabled change, the ringer is updated before listeners are told.
		/// </summary>
		protected void OnHeadsetActiveChanged()
		{
			UpdateHeadsetRingerStatus();
			if (this.HeadsetActiveChanged != null)
			{
				this.HeadsetActiveChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The headset rings only when a call is ringing, the engine reports the headset active,
		/// and the headset's own audio link is off. Example: an incoming call with the headset
		/// active and audio off sets Ringer true; once the user enables audio, it becomes false.
		/// </summary>
		private void UpdateHeadsetRingerStatus()
		{
			if (supportedDigitalHeadsetAttached)
			{
				try
				{
					// Reading or writing pdev can throw if the device has gone. Such errors are
					// ignored and the ringer keeps its last state.
					pdev.Ringer = phoneStatus.RingingCalls != (CallKeyFlags)0 && headsetActive && !pdev.AudioEnabled;
				}
				catch(System.Runtime.InteropServices.COMException)
				{
				}

			}
		}

		protected void OnDeviceAcquisitionFailed()
		{
			if (this.DeviceAcquisitionFailed != null)
			{
				this.DeviceAcquisitionFailed(this, EventArgs.Empty);
			}
		}

		protected void OnDeviceAcquisitionSucceeded()
		{
			if (this.DeviceAcquisitionSucceeded != null)
			{
				this.DeviceAcquisitionSucceeded(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Runs on every change in ringing calls, including calls stopping, so the ringer turns off
		/// when the last call stops ringing.
		/// </summary>
		private void phoneStatus_RingingCallsChanged(object sender, EventArgs e)
		{
			UpdateHeadsetRingerStatus();
		}

		/// <summary>
		/// Also wired to DualDeviceRingChanged, since both settings are part of the command sent to
		/// the engine.
		/// </summary>
		private void appPrefs_SystemAudioInterfaceChanged(object sender, EventArgs e)
		{
			ResubmitCurrentRequest();
		}

		/// <summary>
		/// Sends the current selection again, but only while connecting or connected. While
		/// disconnected the change is simply picked up at the next connection through
		/// phoneStatus_ConnectionStatusChanged.
		/// </summary>
		private void ResubmitCurrentRequest()
		{
			if (phoneStatus.ConnectionStatus == ConnectionState.waitingForConnectComplete ||
				phoneStatus.ConnectionStatus == ConnectionState.connected)
			{
				// The headset is asked for again only if it was requested and is still attached.
				// Otherwise the system device is requested.
				if (headsetRequested && supportedDigitalHeadsetAttached)
				{
					RequestDigitalHeadset();
				}
				else
				{
					RequestSystemDevice();
				}
			}
		}

		/// <summary>
		/// Only the move to waitingForConnectComplete triggers a request, so each new connection
		/// receives the current device choice once before it completes.
		/// </summary>
		private void phoneStatus_ConnectionStatusChanged(object sender, EventArgs e)
		{
			if (phoneStatus.ConnectionStatus == ConnectionState.waitingForConnectComplete)
			{
				ResubmitCurrentRequest();
			}
		}

		/// <summary>
		/// The echo algorithm is sent in every device command, so a change needs the full request
		/// sent again.
		/// </summary>
		private void appPrefs_EchoAlgorithmChanged(object sender, EventArgs e)
		{
			ResubmitCurrentRequest();
		}

		#region IDisposable Members

		/// <summary>
		/// Finalization is suppressed first, so the finalizer cannot run Dispose(false) after this
		/// explicit cleanup.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			this.Dispose(true);
		}
		#endregion

		/// <summary>
		/// Shared cleanup for Dispose and the finalizer. Only explicit disposal shuts down the
		/// headset's plug-and-play handling and unsubscribes from the preferences, phone status and
		/// link. Both paths close the voice engine and, once each, every mixer handle that is not
		/// -1.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Exceptions from a headset object that is no longer valid or not set are ignored, so
			// disposal continues to release the audio resources.
			if (disposing)
			{
				try
				{
					if( pdev != null )
						pdev.ShutdownPNP();
				}
				catch(System.Runtime.InteropServices.InvalidComObjectException)
				{
				}
				catch(System.NullReferenceException)
				{
				}

				// The preferences, the phone status and the link outlive this manager, so their
				// events must no longer reach it.
				this.appPrefs.DualDeviceRingChanged -= new EventHandler(appPrefs_SystemAudioInterfaceChanged);
				this.appPrefs.SystemAudioInterfaceChanged -= new EventHandler(appPrefs_SystemAudioInterfaceChanged);
				this.appPrefs.EchoAlgorithmChanged -= new EventHandler(appPrefs_EchoAlgorithmChanged);
				this.phoneStatus.RingingCallsChanged -= new EventHandler(phoneStatus_RingingCallsChanged);
				this.phoneStatus.ConnectionStatusChanged -= new EventHandler(phoneStatus_ConnectionStatusChanged);
				if (this.ecpLink != null)
					this.ecpLink.AudioDeviceEvent -= this.audioDeviceEventHandler;
			}
			// Closes the voice engine opened by the constructor and by each Vista lookup.
			LogMsg(LogErrEnum.ErrorLogType.DBG, "AudioDeviceManager - calling CloseVEWithNoChannel()...");
			CloseVEWithNoChannel();
			this.m_initVE = false;

			// Each stored handle is closed once: a custom request keeps its input handle in
			// requestedMixerHandle, audioInMixerHandle and acquiredMicHandle, and its output handle
			// in audioOutMixerHandle and acquiredSpeakerHandle. On Vista these fields hold device
			// indexes, not mixer handles, and they are still passed to MixerClose.
			// requestedMixerHandle and the in, out and ring handles are not reset to -1
			// afterwards.
			if (requestedMixerHandle != -1)
				AudioMixerHelper.MixerClose(requestedMixerHandle);
			if (audioInMixerHandle != -1 && audioInMixerHandle != requestedMixerHandle)
				AudioMixerHelper.MixerClose(audioInMixerHandle);
			if (audioOutMixerHandle != -1)
				AudioMixerHelper.MixerClose(audioOutMixerHandle);
			if (ringOutMixerHandle != -1)
				AudioMixerHelper.MixerClose(ringOutMixerHandle);
			if (requestedAudioInHandle != -1)
			{
				AudioMixerHelper.MixerClose(requestedAudioInHandle);
				requestedAudioInHandle = -1;
			}
			if (requestedAudioOutHandle != -1)
			{
				AudioMixerHelper.MixerClose(requestedAudioOutHandle);
				requestedAudioOutHandle = -1;
			}

            if (acquiredMicHandle != -1 && acquiredMicHandle != audioInMixerHandle)
            {
                AudioMixerHelper.MixerClose(this.acquiredMicHandle);
                acquiredMicHandle = -1;
            }
            if (this.acquiredSpeakerHandle != -1 && this.acquiredSpeakerHandle != audioOutMixerHandle)
            {
                AudioMixerHelper.MixerClose(this.acquiredSpeakerHandle);
                acquiredSpeakerHandle = -1;
            }
            // The cached names are cleared so no device name remains referenced after disposal.
            if (this.acquiredMicName != null)
            {
                this.acquiredMicName = null;
            }
            if (this.acquiredSpeakerName != null)
                this.acquiredSpeakerName = null;
            if (acquiredMixerName != null)
                this.acquiredMixerName = null;
		}
	}
}
