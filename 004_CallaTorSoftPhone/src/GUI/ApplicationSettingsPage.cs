/*
 * Runs the setup-wizard page where the user enters a technical-support e-mail address and picks an
 * endpoint audio interface. The constructor starts the voice engine, fills the combo box,
 * preselects the saved device and enables the Advanced button only for the custom entry. The
 * custom entry is the single fixed entry on Vista, or the XP custom entry among the system
 * candidates. Each control that fails validation is recorded in invalidHash, and Next is enabled
 * only while that table is empty. WizardNext and WizardFinish copy the choices into appPref and
 * pass device IDs to SetSoundDevicesByID, and Finish also saves the preferences and sets the close
 * flag. A custom choice is accepted only once the audio-in, audio-out and ring-out interfaces in
 * appPref are non-empty; the AdvancedAudioInterface dialog behind the Advanced button receives
 * appPref.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CallaTor.SoftPhone.GUI.ConfigurationWizard;
using CydeLia;

namespace CallaTor.SoftPhone.GUI
{
	/// <summary>
	/// Wizard page that owns the e-mail box, the audio combo box and the Advanced button, and
	/// writes the user's choices into the shared AppPref object.
	/// </summary>
	public class ApplicationSettingsPage : InternalWizardPage
	{
		/// <summary>
		/// Native logger; every diagnostic on this page, including caught constructor errors, goes
		/// through it.
		/// </summary>
		[ DllImport( "infologwrapper.dll" ) ]
		public static extern void LogMsg(LogErrEnum.ErrorLogType level, string msg);

		/// <summary>
		/// Called once from the constructor, before any device is listed or set.
		/// </summary>
		[DllImport("GIPSLibWrapper.dll")]
		public static extern int InitVE();
		/// <summary>
		/// Non-custom XP paths pass the same combo index as both input and output, while custom
		/// paths pass appPref.audioInSelID and audioOutSelID.
		/// </summary>
		[DllImport("GIPSLibWrapper.dll")]
		public static extern int SetSoundDevicesByID(int inDevID, int outDevID);

		private System.Windows.Forms.ErrorProvider	errorProvider;
		private CydeLia.AppPref					appPref;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label email_lbl;
		private System.Windows.Forms.Label audio_lbl;
		private System.Windows.Forms.ComboBox audio_ddb;
		private System.Windows.Forms.Button customedBtn;
		private System.Windows.Forms.TextBox email_tbx;
		private AdvancedAudioInterface customedDlg = null;
		private System.Windows.Forms.ToolTip toolTip;

		/// <summary>
		/// These messages are stored as values in invalidHash, and WizardNext shows one of them
		/// when it cancels.
		/// </summary>
		private const string	EMAIL				= "Invalid e-mail address!";
		private const string	AUDIO_INTERFACE		= "Unspecified endpoint audio interface!";
		private const string	CUSTOMED_INTERFACES = "Unspecified customed audio interfaces!";

		/// <summary>
		/// Device names in the same order as the combo box items, so an index into this array is
		/// also a combo index; on Vista it holds only the custom entry.
		/// </summary>
		private string[]	m_devList;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Entries that stand for a custom device set; which one applies depends on
		/// appPref.getVistaOS().
		/// </summary>
		private const string	CUSTOM_IF_TEXT_XP		= "Custom";
		private const string	CUSTOM_IF_TEXT_VISTA	= "Vista Audio Devices";
		/// <summary>
		/// Maps each invalid control to its error message; Next is enabled only while this table is
		/// empty.
		/// </summary>
		private Hashtable		invalidHash				= new Hashtable();
		/// <summary>
		/// Makes the first selection change, raised by the constructor's own preselection, return
		/// early so the hint labels the constructor set stay as they are.
		/// </summary>
		bool	bFirstStarted							= false;
		/// <summary>
		/// True when the only XP candidate is the custom entry; preselection is then skipped and an
		/// error box is shown.
		/// </summary>
		bool	bNoAudioDevs							= false;

		/// <summary>
		/// InitializeComponent must run first because every later step uses the controls it
		/// creates.
		/// </summary>
		public ApplicationSettingsPage( CydeLia.AppPref _appPref )
		{
			InitializeComponent();

			//Set control help request event handlers
			foreach( Control c in this.Controls )
			{
				// Only direct children get this handler here; the controls inside panel1 are bound
				// to it in InitializeComponent.
				c.HelpRequested += new HelpEventHandler( control_HelpRequested );
			}

			//Start Help System.
			string path = string.Empty;
			path = System.Windows.Forms.Application.ExecutablePath;
			// Keeps the executable's directory and appends the help file name.
			path = System.IO.Path.Combine( System.IO.Path.GetDirectoryName( path ), "CallaTor_Model_8602_Softphone.chm" );
			helpProvider.HelpNamespace = path;
			
			appPref						= _appPref;

			// Set Instance
			SelAudioDeviceInfo.Instance().SetVistaOS(appPref.getVistaOS());
			SetToolTips();
			// Any exception during setup is only logged, so the page still opens with whatever was
			// filled in before the failure.
			try 
			{
				LogMsg(LogErrEnum.ErrorLogType.DBG, "ApplicationSettingsPage(), initializing Voice Engine...");
				// The voice engine is initialised before devices are listed or passed to it.
				InitVE();
				bFirstStarted		= true;
				customedDlg			= null;

				label1.Visible		= false;
				label2.Visible		= false;
				label3.Visible		= false;

				// Prefills the e-mail box from the saved preferences.
				email_tbx.Text		= appPref.techSupportEmail;

				AudioDeviceManager.setACWFlag(true);

				// Cleared so the box holds only the entries enumerated below.
				audio_ddb.Items.Clear();

				if( appPref != null )
				{
					// On Vista the list is a single custom entry; real devices are chosen in the
					// advanced dialog.
					if (appPref.getVistaOS())
					{
						AudioDeviceManager.setVistaOS(true);
						LogMsg(LogErrEnum.ErrorLogType.DBG, @"ApplicationSettingsPage.cs: calling AccessVistaMultiMediaAPI()...");
						AccessVistaMultiMediaAPI();
					}
					else
					{
						AudioDeviceManager.setVistaOS(false);
						m_devList = AudioDeviceManager.GetSystemDeviceCandidates();
						for (int i=0; i<m_devList.Length; i++)
						{
							string msg = string.Format( "m_devList[{0}]: {1}", i, m_devList[i] );
							LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
						}
						// For the case of single "Custom" simply
						if (m_devList.Length == 1 && m_devList[0].Equals(CUSTOM_IF_TEXT_XP))
						{
							// If there is only one candidate sound device, then
							// the device value of the only is "Custom".
							bNoAudioDevs = true;
						}
						// Added in m_devList order so that combo indexes match array indexes.
						audio_ddb.Items.AddRange(m_devList);
					}

					if (!bNoAudioDevs)
					{
						// If the saved name is not among the items, the selection stays unset and
						// the search below chooses the item.
						audio_ddb.SelectedItem = appPref.systemAudioInterface;
						int num = 0;
						int savedIdx = -1;

						// Linear search for the saved name; for items {"A","B","Custom"} and saved
						// "B", savedIdx becomes 1, and it stays -1 when there is no match.
						for (num	= 0; num < m_devList.Length; num++)
						{
							if ( appPref.systemAudioInterface.Equals(m_devList[num]) )
							{
								savedIdx	= num;
								break;
							}
						}

						// If there is no saved sound device, or saved one is not valid, set the first one in drop-down list.
						if (savedIdx < 0)
						{
							// With no usable saved device, the first entry is selected and the two
							// hint lines are shown.
							if (m_devList.Length > 0)
							{
								label1.Text			= "  Please select an audio interface from the drop-down list!";
								label2.Text			= "  Otherwise, the system default will be used.";
								label1.Visible		= true;
								label2.Visible		= true;
								label3.Visible		= false;
								audio_ddb.SelectedIndex	= 0;
							}
						}
						else
						{
							audio_ddb.SelectedIndex	= savedIdx;
						}

						// If device value is "Custom" or "Vista Audio Devices" we make adnaced buton enable.
						if (audio_ddb.SelectedItem != null)
						{
							// The Advanced button is enabled only when the selected item is the
							// custom entry for the current OS.
							if (appPref.getVistaOS())
							{
								if ( audio_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_VISTA) )
									this.customedBtn.Enabled	= true;
								else
									this.customedBtn.Enabled	= false;
							}
							else
							{
								if ( audio_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_XP) )
									this.customedBtn.Enabled	= true;
								else
									this.customedBtn.Enabled	= false;
							}
						}
						else
							this.customedBtn.Enabled = false;
					}
					else
						MessageBox.Show(this, "There is no enabled audio interface in your system. Please exit the 8602, install and enable audio interfaces in your system and restart the 8602 Softphone!", "CallaTor 8602 Messages", MessageBoxButtons.OK, MessageBoxIcon.Error);

				}//End of if( appPref != null )
			}
			catch (System.Exception e)
			{
				// The failure is logged at debug level and not rethrown.
				string msg = string.Format("ApplicationSettingPage.cs:: Error: {0}", e.Message);
				LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
			}
		}//End of ApplicationSettingsPage( CydeLia.AppPref _appPref )

		/*
		 *  Selects the custom device type in audio_ddb
		 */
		public void	SelCustomedItem()
		{
			// Does nothing when appPref is null.
			if( appPref != null )
			{
				if (appPref.getVistaOS())
				{
					audio_ddb.SelectedItem		= CUSTOM_IF_TEXT_VISTA;
				}
				else
				{
					audio_ddb.SelectedItem		= CUSTOM_IF_TEXT_XP;
				}
			}

		}

		/// <summary>
		/// Records errorMsg against audio_ddb; a non-null message disables Next, and null removes
		/// the entry and re-enables Next if no other errors remain.
		/// </summary>
		public void	ResetNextButton(string errorMsg)
		{
			updateInvalidHash(audio_ddb, errorMsg);
		}

		/// <summary>
		/// Falls back to false when no preferences were given.
		/// </summary>
		public bool isVistaOS()
		{
			if (appPref != null)
				return appPref.getVistaOS();
			else
				return false;
		}

		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			LogMsg(LogErrEnum.ErrorLogType.DBG, "In ApplicationSettingsPage()." );
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Reset so a later page instance starts without a pending skip flag.
			bFirstStarted = false;
			base.Dispose( disposing );
		}


		protected void	SetToolTips()
		{
			toolTip.SetToolTip( this.email_tbx,			"Enter the technical support email address!" );
			// The combo-box tooltip wording depends on the OS flag in appPref.
			if (isVistaOS())
				toolTip.SetToolTip( this.audio_ddb,		"For Vista OS, you have to click the button 'Advanced...' to specify your audio device interfaces." );
			else
				toolTip.SetToolTip( this.audio_ddb,		"To customize your audio device settings, please select 'Custom' and click the 'Advanced...' button." );
			toolTip.SetToolTip( this.customedBtn,		"Click this button to do customized audio device settings!" );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout; it also binds SetActive, WizardNext, WizardFinish and QueryCancel to
		/// their handlers, and the e-mail box's Enter and Validating events.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.errorProvider	= new System.Windows.Forms.ErrorProvider(this.components);
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.email_lbl = new System.Windows.Forms.Label();
			this.audio_lbl = new System.Windows.Forms.Label();
			this.email_tbx = new System.Windows.Forms.TextBox();
			this.audio_ddb = new System.Windows.Forms.ComboBox();
			this.customedBtn = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// bannerUC
			// 
			this.bannerUC.Size = new System.Drawing.Size(512, 72);
			this.bannerUC.Subtitle = "Enter an e-mail address for technical support and select the default audio device." +
				"";
			this.bannerUC.Title = "Application Settings";
			// 
			// errorProvider
			// 
			// No BlinkRate of 0 here: NeverBlink already stops the blinking, and Mono's ErrorProvider
			// takes the rate as its timer interval, which must not be 0.
			this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
			// 
			// email_lbl
			// 
			this.email_lbl.AutoSize = true;
			this.email_lbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.email_lbl, "1201");
			this.helpProvider.SetHelpNavigator(this.email_lbl, System.Windows.Forms.HelpNavigator.Topic);
			this.email_lbl.Location = new System.Drawing.Point(176, 16);
			this.email_lbl.Name = "email_lbl";
			this.helpProvider.SetShowHelp(this.email_lbl, false);
			this.email_lbl.Size = new System.Drawing.Size(194, 13);
			this.email_lbl.TabIndex = 0;
			this.email_lbl.Text = "Technical support e-mail address";
			this.email_lbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.email_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
			// 
			// audio_lbl
			// 
			this.audio_lbl.AutoSize = true;
			this.audio_lbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.audio_lbl, "1200");
			this.helpProvider.SetHelpNavigator(this.audio_lbl, System.Windows.Forms.HelpNavigator.Topic);
			this.audio_lbl.Location = new System.Drawing.Point(176, 80);
			this.audio_lbl.Name = "audio_lbl";
			this.helpProvider.SetShowHelp(this.audio_lbl, false);
			this.audio_lbl.Size = new System.Drawing.Size(144, 13);
			this.audio_lbl.TabIndex = 0;
			this.audio_lbl.Text = "Endpoint audio interface";
			this.audio_lbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.audio_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
			// 
			// email_tbx
			// 
			this.email_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.email_tbx, "1201");
			this.helpProvider.SetHelpNavigator(this.email_tbx, System.Windows.Forms.HelpNavigator.Topic);
			this.email_tbx.Location = new System.Drawing.Point(176, 40);
			this.email_tbx.MaxLength = 320;
			this.email_tbx.Name = "email_tbx";
			this.helpProvider.SetShowHelp(this.email_tbx, false);
			this.email_tbx.Size = new System.Drawing.Size(160, 20);
			this.email_tbx.TabIndex = 1;
			this.email_tbx.Enter += new System.EventHandler(this.TextBox_OnEnter);
			this.email_tbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
			this.email_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_OnValidating);
			// 
			// audio_ddb
			// 
			this.audio_ddb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.audio_ddb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.audio_ddb, "1200");
			this.helpProvider.SetHelpNavigator(this.audio_ddb, System.Windows.Forms.HelpNavigator.Topic);
			this.audio_ddb.Location = new System.Drawing.Point(176, 112);
			this.audio_ddb.Name = "audio_ddb";
			this.helpProvider.SetShowHelp(this.audio_ddb, false);
			this.audio_ddb.Size = new System.Drawing.Size(175, 22);
			this.audio_ddb.TabIndex = 2;
			this.audio_ddb.SelectedIndexChanged += new System.EventHandler(this.audio_ddb_SelectedIndexChanged);
			this.audio_ddb.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
			// 
			// customedBtn
			// 
			this.helpProvider.SetHelpKeyword(this.customedBtn, "1411");
			this.helpProvider.SetHelpNavigator(this.customedBtn, System.Windows.Forms.HelpNavigator.Topic);
			this.customedBtn.Location = new System.Drawing.Point(357, 112);
			this.customedBtn.Name = "customedBtn";
			this.helpProvider.SetShowHelp(this.customedBtn, false);
			this.customedBtn.Size = new System.Drawing.Size(88, 24);
			this.customedBtn.TabIndex = 3;
			this.customedBtn.Text = "Advanced...";
			this.customedBtn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
			this.customedBtn.Click += new System.EventHandler(this.customedBtn_Click);
			// 
			// label1
			// 
			this.label1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.label1.Location = new System.Drawing.Point(8, 264);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(360, 16);
			this.label1.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 280);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(360, 16);
			this.label2.TabIndex = 0;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 296);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(360, 16);
			this.label3.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.email_tbx);
			this.panel1.Controls.Add(this.customedBtn);
			this.panel1.Controls.Add(this.audio_ddb);
			this.panel1.Controls.Add(this.audio_lbl);
			this.panel1.Controls.Add(this.email_lbl);
			this.panel1.Location = new System.Drawing.Point(8, 80);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(496, 168);
			this.panel1.TabIndex = 0;
			// 
			// ApplicationSettingsPage
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "ApplicationSettingsPage";
			this.Size = new System.Drawing.Size(512, 336);
			this.QueryCancel += new System.ComponentModel.CancelEventHandler(this.ApplicationSettingsPage_WizardCancel);
			this.WizardFinish += new System.ComponentModel.CancelEventHandler(this.ApplicationSettingsPage_WizardFinish);
			this.WizardNext += new WizardPageEventHandler(this.ApplicationSettingsPage_WizardNext);
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.ApplicationSettingsPage_SetActive);
			this.Controls.SetChildIndex(this.bannerUC, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// On Vista the combo box receives exactly one item, the custom entry.
		/// </summary>
		private void	AccessVistaMultiMediaAPI()
		{
			string msg	= string.Format( @"ApplicationSettingsPage.cs: In AccessVistaMultiMediaAPI()...", new object[0]);
			LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
			// We have only one audio device interface.
			m_devList		= new string[1];
			// set our crients card name in the first
			m_devList[m_devList.Length - 1]	= CUSTOM_IF_TEXT_VISTA;
			audio_ddb.Items.AddRange(m_devList);
		}

		/// <summary>
		/// Validating right away makes the Next button reflect the prefilled e-mail before the user
		/// types anything.
		/// </summary>
		private void ApplicationSettingsPage_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
		{
			SetWizardButtons( WizardButtons.Back | WizardButtons.Next );
			TextBox_OnValidating( email_tbx, new CancelEventArgs() );
			email_tbx.Focus();
		}

		/// <summary>
		/// Selects the whole text on entry, so typing replaces the old address.
		/// </summary>
		private void TextBox_OnEnter(object sender, System.EventArgs e)
		{
			 ((System.Windows.Forms.TextBox)sender).SelectAll();
		}

		/// <summary>
		/// Empty handler; cancelling the wizard is never blocked here.
		/// </summary>
		private void ApplicationSettingsPage_WizardCancel(object sender, System.ComponentModel.CancelEventArgs e)
		{
			
		}

		/*
		 *	When "Finish" button clicked, this function is called.
		 */
		private void ApplicationSettingsPage_WizardFinish(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The e-mail is copied to appPref even when nothing below runs; with no selected
			// device nothing is saved.
			appPref.techSupportEmail			= email_tbx.Text;
			string msg;

			bool bCanClose = true;
			if ( audio_ddb.SelectedItem != null )
			{
				//	type of custom selected
				bool bIsCustomSelected = true;
				// The selection counts as custom only when it equals the OS-specific custom entry.
				if (isVistaOS())
					{
					if ( ! audio_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_VISTA) )
						bIsCustomSelected 	= false;
					}
				else
					{
					if ( ! audio_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_XP) )
						bIsCustomSelected 	= false;
				}

				if( bIsCustomSelected == false )
				{
					//  type of no-custom selected
					if( audio_ddb.Items.Count > 1 )
					{
						{
							// Walks the items to find the selected one's index; if it is the
							// special device AudioDeviceManager returns, the next item is stored
							// instead. For {"A","H","B"} with H selected, "B" and 2 are stored.
							int audioItemCount = 0;
							IEnumerator iter = audio_ddb.Items.GetEnumerator();
							while (iter.MoveNext())
							{
								// Writes each visited item to the console while searching.
								System.Console.WriteLine( "index: {0}, iter->str: {1}", audioItemCount, iter.Current.ToString() );

								if ( iter.Current.ToString().Equals( audio_ddb.SelectedItem.ToString() ) )
								{
									if ( ! iter.Current.ToString().Equals(AudioDeviceManager.getPlantronicsHeadsetDevice()) )
									{
										appPref.systemAudioInterface	= audio_ddb.SelectedItem.ToString();
										appPref.systemAudioSelID		= audioItemCount;
										break;
									}

									// If there are any more devices, take the next one
									if ( iter.MoveNext() )
									{
										appPref.systemAudioInterface	= iter.Current.ToString();
										// set the value to the next iterate's value
										appPref.systemAudioSelID		= ++audioItemCount;
										break;
									}

									// if there are no more devices simply set Preference struct to unselected
									appPref.systemAudioInterface	= string.Empty;
									appPref.systemAudioSelID		= audioItemCount;
									break;
								}
								++audioItemCount;
							}
						}  
					}
					else
					{
						// A one-item list stores that item with index 0.
						appPref.systemAudioInterface	= audio_ddb.SelectedItem.ToString();
						appPref.systemAudioSelID		= 0;
					}

					// The block below therefore runs on every non-custom finish.
					bCanClose = true;
					if ( bCanClose == true )
					{
						// On Vista the custom in/out IDs are passed even for a non-custom pick; on
						// XP the chosen index is used for both directions.
						if (appPref.getVistaOS())
						{
							try
							{
								msg	= string.Format("* VISTA - Not customed IF - ApplicationSettingsPage_WizardFinish(): calling SetSoundDevicesByID({0}, {1})", appPref.audioInSelID, appPref.audioOutSelID);
								LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
								SetSoundDevicesByID(appPref.audioInSelID, appPref.audioOutSelID);
							}
							catch(EntryPointNotFoundException exc)
							{
								msg = string.Format("* VISTA - Not customed IF - ApplicationSettingsPage_WizardFinish(): {0}, {1}", exc.Message, exc.StackTrace);
								// Only a missing native entry point is caught here; the XP branch
								// catches nothing.
								LogMsg(LogErrEnum.ErrorLogType.ERR, msg);
							}
						}
						else
						{
							// The selected device is loaded by name before its index is passed to
							// the engine.
							SelAudioDeviceInfo.Instance().LoadSelAudioDev(appPref.systemAudioInterface);
							msg = string.Format("* XP - Not customed IF - ApplicationSettingsPage_WizardFinish(): calling SetSoundDevicesByID({0}, {1})", 
								appPref.systemAudioSelID, appPref.systemAudioSelID);
							LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
							SetSoundDevicesByID(appPref.systemAudioSelID, appPref.systemAudioSelID);
						}

						// Ring-out follows the system device in the non-custom case.
						appPref.ringOutInterface		= appPref.systemAudioInterface;

						appPref.ringOutSelID			= appPref.systemAudioSelID;

						// Preferences are saved before closing is allowed.
						appPref.savePreferences();

						SetCloseFlag(true);
					}
				}
				else
				{
					// type of custom selected
					if( appPref.audioInInterface != null 
						&& ! appPref.audioInInterface.ToString().Equals("")
						&& appPref.audioOutInterface != null
						&& ! appPref.audioOutInterface.ToString().Equals("")
						&& appPref.ringOutInterface != null 
						&& ! appPref.ringOutInterface.ToString().Equals("") )
					{
						// The condition above already requires a non-empty ring-out, so
						// dual-device ringing is always set in this branch.
						if ( appPref.ringOutInterface.Length > 0 )
							appPref.dualDeviceRing	= true;

						bCanClose = true;
						SetCloseFlag(true);
					}
					else
					{
						//The user did not select or did not save the customed audio interface settings. Please go back and select one!

						bCanClose = false;
						// Keeps the wizard open and marks audio_ddb invalid, which disables Next.
						SetCloseFlag(false);
						updateInvalidHash(audio_ddb, AUDIO_INTERFACE);
					}

					if ( bCanClose == true )
					{
						if (appPref.getVistaOS())
						{
							try
							{
								msg	= string.Format("* VISTA - Customed IF - ApplicationSettingsPage_WizardFinish(): calling SetSoundDevicesByID({0}, {1})", appPref.audioInSelID, appPref.audioOutSelID);
								LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
								SetSoundDevicesByID(appPref.audioInSelID, appPref.audioOutSelID);
							}
							catch(EntryPointNotFoundException exc)
							{
								msg = string.Format("*** VISTA - Customed IF - ApplicationSettingsPage_WizardFinish(): {0}, {1}", exc.Message, exc.StackTrace);
								LogMsg(LogErrEnum.ErrorLogType.ERR, msg);
							}
						}
						else
						{
							msg = string.Format("* XP - Customed IF - ApplicationSettingsPage_WizardFinish(): calling SetSoundDevicesByID({0}, {1})", appPref.audioInSelID, appPref.audioOutSelID);
							LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
							SetSoundDevicesByID(appPref.audioInSelID, appPref.audioOutSelID);
						}

						// Custom settings are saved only after the devices are passed to the
						// engine.
						appPref.savePreferences();
					}
				}// Else - is not customed.
			}
		}

		/// <summary>
		/// Whitespace-only text is cleared to empty and raises no error, so "   " becomes "" and
		/// passes; only the control named email_tbx is checked as an e-mail address.
		/// </summary>
		private void TextBox_OnValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string	name		= ((System.Windows.Forms.TextBox)sender).Name;
			string	text		= ((System.Windows.Forms.TextBox)sender).Text;
			string	errorMsg	= null;

			if( ValidationHelper.IsWhiteSpace(text) )
				((System.Windows.Forms.TextBox)sender).Text = String.Empty;
			else
			{
				if( name == "email_tbx" && !ValidationHelper.IsEmail(text) )
					errorMsg = EMAIL;
			}

			// The invalid table and the error icon are updated together with the same message.
			updateInvalidHash( sender, errorMsg );
			errorProvider.SetError((System.Windows.Forms.Control)sender, errorMsg);
		}


		/// <summary>
		/// Any old entry for sender is removed first; then either the new error is added or Next is
		/// re-enabled if no errors remain. With both e-mail and audio invalid, fixing the e-mail
		/// leaves one entry and Next stays disabled.
		/// </summary>
		private void updateInvalidHash(object sender, string errorMsg)
		{
			if(invalidHash.ContainsKey(sender))
				invalidHash.Remove(sender);

			if(errorMsg == null)
			{
				if(invalidHash.Count == 0)
					WizardNextButtonEnabled(true);
			}
			else
			{
				invalidHash.Add(sender, errorMsg);
				WizardNextButtonEnabled(false);
			}
		}

		/*
		 *	How to handle the next event of wizard. This function is called when user clicked "next" botton on the first page.
		 */
		private void ApplicationSettingsPage_WizardNext(object sender, CallaTor.SoftPhone.GUI.ConfigurationWizard.WizardPageEventArgs e)
		{
			string errorMsg = null;
			string msg;

			// Hint lines are hidden once the user moves on.
			label1.Visible		= false;
			label2.Visible		= false;
			label3.Visible		= false;

			appPref.techSupportEmail	= email_tbx.Text;

			if ( audio_ddb.SelectedItem != null )
			{
				//	type of custom selected
				bool bIsCustomSelected = false;

				if (isVistaOS())
				{
					if ( audio_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_VISTA) )
						bIsCustomSelected		= true;
				}
				else
				{
					if ( audio_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_XP) )
						bIsCustomSelected		= true;
				}

				if( bIsCustomSelected == false )
				{
					//  type of no-custom selected
					if ( audio_ddb.SelectedItem != null )
					{
						// The combo index is stored as the device ID for the engine.
						appPref.systemAudioInterface	= audio_ddb.SelectedItem.ToString();
						appPref.systemAudioSelID		= audio_ddb.SelectedIndex;
					}
					else
					{
						appPref.systemAudioInterface	= string.Empty;
						appPref.systemAudioSelID		= 0;

						errorMsg = AUDIO_INTERFACE;
						updateInvalidHash(audio_ddb, errorMsg);
					}

					msg	= string.Format("*** ApplicationSettingsPage_WizardNext(): systemAudioInterface: {0}, selIdx: {1}", appPref.systemAudioInterface, appPref.systemAudioSelID);
					LogMsg(LogErrEnum.ErrorLogType.DBG, msg);

					// Here the Vista path passes the combo index for both directions.
					if (appPref.getVistaOS())
					{
						try
						{
							msg = string.Format("* VISTA - Not customed IF - ApplicationSettingsPage_WizardNext(): calling SetSoundDevicesByID({0}, {1})", appPref.systemAudioSelID, appPref.systemAudioSelID);
							LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
							SetSoundDevicesByID(appPref.systemAudioSelID, appPref.systemAudioSelID);
						}
						catch(EntryPointNotFoundException exc)
						{
							msg = string.Format("*** ApplicationSettingsPage_WizardNext(): {0}, {1}", exc.Message, exc.StackTrace);
							LogMsg(LogErrEnum.ErrorLogType.ERR, msg);
						}
					}
					else
					{
						SelAudioDeviceInfo.Instance().LoadSelAudioDev(appPref.systemAudioInterface);
						msg = string.Format("* XP - Not customed IF - ApplicationSettingsPage_WizardNext(): calling SetSoundDevicesByID({0}, {1})", appPref.systemAudioSelID, appPref.systemAudioSelID);
						LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
						SetSoundDevicesByID(appPref.systemAudioSelID, appPref.systemAudioSelID);
					}
				}
				else
				{
					// type of custom selected
					if( appPref.audioInInterface != null 
						&& ! appPref.audioInInterface.Equals("")
						&& appPref.audioOutInterface != null
						&& ! appPref.audioOutInterface.Equals("")
						&& appPref.ringOutInterface != null 
						&& ! appPref.ringOutInterface.Equals("") )
					{
						// The custom entry's name and index are stored as the system interface.
						appPref.systemAudioInterface	= audio_ddb.SelectedItem.ToString();
						appPref.systemAudioSelID		= audio_ddb.SelectedIndex;

						if (appPref.getVistaOS())
						{
							msg	= string.Format("* VISTA - Customed IF - ApplicationSettingsPage_WizardNext(): calling SetSoundDevicesByID({0}, {1})", appPref.audioInSelID, appPref.audioOutSelID);
							LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
							SetSoundDevicesByID(appPref.audioInSelID, appPref.audioOutSelID);
						}
						else
						{
							msg = string.Format("* XP - Customed IF - ApplicationSettingsPage_WizardNext(): calling SetSoundDevicesByID({0}, {1})", appPref.audioInSelID, appPref.audioOutSelID);
							LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
							SetSoundDevicesByID(appPref.audioInSelID, appPref.audioOutSelID);
						}
					}
					else
					{
						//The user did not select or did not save the customed audio interface settings. Please go back and select one!

						MessageBox.Show(this, "***You did not select or did not save your customed audio interface settings. Please select and save them!",
							"CallaTor 8602", MessageBoxButtons.OK, MessageBoxIcon.Error);

						// Keeps the wizard open until the custom devices are saved.
						SetCloseFlag(false);

						errorMsg = CUSTOMED_INTERFACES;
						updateInvalidHash(audio_ddb, errorMsg);
					}
				}// Else - is not customed.
			}

			// Any remaining error cancels navigation, shows the message of the first entry the
			// enumerator yields and focuses that control.
			if ( invalidHash.Count != 0 ) 
			{
				e.Cancel = true;

				IDictionaryEnumerator enumerator = invalidHash.GetEnumerator();								
				if ( enumerator.MoveNext() )									
				{														
					MessageBox.Show( this, enumerator.Value.ToString(), "CallaTor 8602", MessageBoxButtons.OK, MessageBoxIcon.Warning );					
					((Control)enumerator.Key).Focus();						
				}														
			}
		}

		private void audio_ddb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Consumes the one-time skip set by the constructor.
			if (bFirstStarted)
			{
				bFirstStarted			= false;
				return;
			}

			label1.Visible		= false;
			label2.Visible		= false;
			label3.Visible		= false;

			string	errorMsg		= null;

			if ( audio_ddb.SelectedItem != null )
			{
				// Same enable rule as in the constructor: only the custom entry enables Advanced.
				if (isVistaOS())
				{
					if ( audio_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_VISTA) )
						this.customedBtn.Enabled	= true;
				else
					this.customedBtn.Enabled	= false;
				}
				else
				{
					if ( audio_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_XP) )
						this.customedBtn.Enabled	= true;
					else
						this.customedBtn.Enabled	= false;
				}


			}
			else
			{
				this.customedBtn.Enabled	= false;
				// No selection marks audio_ddb invalid and disables Next.
				errorMsg					= AUDIO_INTERFACE;
			}

			updateInvalidHash( audio_ddb, errorMsg );
		}

		///<summary>
		///	Called when F1 on an "active" control in the dialog.
		///</summary>
		private void control_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			//Control returns topic for current context.
			Control ctrl = (Control) sender;
			// The help keyword is parsed as a uint and passed to HTML Help; an empty keyword or
			// any parse or call error shows nothing.
			string helpKeyword = helpProvider.GetHelpKeyword( ctrl );
			if ( helpKeyword != null && helpKeyword != "" ) 
			{
				try 
				{
					//	UInt is unsigned integer
					uint helpID = uint.Parse( helpKeyword );
					CallaTor.Win32.HH1Interop.HtmlHelp_HelpContext( 0, helpProvider.HelpNamespace, helpID );
				}
				catch (System.Exception) 
				{
				}
			}
			// Marked handled so the default help behaviour does not also run.
			hlpevent.Handled = true;
		}

		private void customedBtn_Click(object sender, System.EventArgs e)
		{
			// The dialog is created once and reused on later clicks.
			if ( customedDlg == null )
				customedDlg		= new AdvancedAudioInterface(appPref, this);
			if ( customedDlg != null )
			{
				int iRes = customedDlg.LoadAudioDevices();

				// A result of -1 from LoadAudioDevices means no device was found, so the error box
				// is shown instead of the dialog.
				if(iRes != -1)
					customedDlg.ShowDialog();
				else
				{
					MessageBox.Show(this, "There is no enabled audio interface in your system. Please exit the 8602, install and enable audio interfaces in your system and restart the 8602 Softphone!", "CallaTor 8602 Messages", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
	}// End of class.
} //End of namespace.
