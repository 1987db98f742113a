/*
 * Keeps a notification-area icon in step with a phone status source and a six-line display view,
 * and drives a context menu that either acts directly (connect, disconnect, do-not-disturb, exit)
 * or raises public delegate fields that the host wires up. The constructor builds the menu and
 * icons, subscribes to status and display-line events, and calls both handlers once so the icon,
 * tooltip and menu match the current state before any event fires. MinimizeToTray and
 * RestoreFromTray hide and unhide the host and its tool-window owned forms, and the host's
 * VisibleChanged keeps the icon shown whenever the host is hidden. Dispose removes the same
 * subscriptions and releases the notify icon and the five loaded icons.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using CallaTor.Win32;

namespace CallaTor.SoftPhone.GUI
{
    public class TrayPresence : Component
    {
        #region needed for debugging
        /// <summary>
        /// Native trace call used by the exit and disconnect handlers, next to their Console
        /// output, to record each call before it starts and after it returns.
        /// </summary>
        [DllImport("infologwrapper.dll")]
        public extern static void LogMsg(LogErrEnum.ErrorLogType level, string msg);
        #endregion

        /// <summary>
        /// The constructor casts this to MainForm to read appPref, so it must be a MainForm when
        /// constructed.
        /// </summary>
        private Form               host          = null;
        private NotifyIcon         ni            = null;
        /// <summary>
        /// The five status icons are loaded once and swapped into ni.Icon by
        /// ProcessPhoneStatusChange. This component owns them and disposes them.
        /// </summary>
        private Icon               idle          = null;
        private Icon               mail          = null;
        private Icon               dnd           = null;
        private Icon               mailAndDnd    = null;
        private Icon               disconnected  = null;
        private ISixLineDisplayView display       = null;
        private IPhoneStatus       phoneStatus   = null;
        private IServerConnection  serverConnection = null;

        /// <summary>
        /// Kept in fields, unlike the other menu items, because ProcessPhoneStatusChange changes
        /// their Checked, Enabled, Visible and Text as the status changes.
        /// </summary>
        private MenuItem           menuChoiceDND        = null;
        private MenuItem           menuChoiceConnect    = null;
        private MenuItem           menuChoiceDisconnect = null;

        public TrayPresence( Form host, IPhoneStatus phone, ISixLineDisplayView sixLineDisplay, IServerConnection sc )
        {
            this.host = host;
            display = sixLineDisplay;
            phoneStatus = phone;
            serverConnection = sc;

            ni = new NotifyIcon();
            // start again to fix #11138
            menuChoiceDND = new MenuItem( "Do &Not Disturb", new EventHandler( ni_DND ) );
            menuChoiceConnect = new MenuItem( "&Connect", new EventHandler( ni_Connect ) );
            menuChoiceDisconnect = new MenuItem( "&Disconnect", new EventHandler( ni_Disconnect ) );
            // end again

            audioDxItems = new MenuItem[2];
            // Exactly one of this pair is enabled, chosen from the saved diagnosticRecording
            // preference by the same rule as setAudioDxMenuItems. For example, if recording is on,
            // Enable is greyed and Disable is clickable.
            MenuItem dxEnabledMenuItem = new MenuItem("Enable", new EventHandler(dxEnabled_Click));
            MenuItem dxDisabledMenuItem = new MenuItem("Disable", new EventHandler(dxDisabled_Click));

            if ((host as MainForm).appPref.diagnosticRecording) {
                dxEnabledMenuItem.Enabled = false;
                dxDisabledMenuItem.Enabled = true;
            }
            else if (!(host as MainForm).appPref.diagnosticRecording) {
                dxEnabledMenuItem.Enabled = true;
                dxDisabledMenuItem.Enabled = false;
            }

            audioDxItems[0] = dxEnabledMenuItem;
            audioDxItems[1] = dxDisabledMenuItem;

            // A "-" caption makes a separator. The Open item must stay at index 0 because it is
            // marked as the default item just below.
            ni.ContextMenu = new ContextMenu( new MenuItem[] {
                new MenuItem( "&Open " + host.Text, new EventHandler( ni_DoubleClick ) ),
                new MenuItem("-"),
                menuChoiceDND,
                new MenuItem("-"),
                new MenuItem( "&Status Information", new EventHandler( ni_StatusClick ) ),
                new MenuItem( "S&erver Connection", new EventHandler( ni_ConnectionClick ) ),
                new MenuItem("-"),
                new MenuItem( "8602 O&ptions", new EventHandler( ni_ConfigureClick ) ),
                new MenuItem( "&About the 8602", new EventHandler( ni_AboutClick ) ),
                new MenuItem("-"),
                new MenuItem( "&Help", new MenuItem[] {
                    new MenuItem( "&Help Menu", new EventHandler( ni_HelpClick ) ), 
                    new MenuItem( "&E-mail Tech Support", new EventHandler( ni_EmailClick ) ),
                    new MenuItem( "Audio Diagnos&tic", audioDxItems)
                } ),
                new MenuItem("-"),
                menuChoiceConnect,
                menuChoiceDisconnect,
                new MenuItem( "E&xit", new EventHandler( ni_CloseApp ) )
            } );
            // The default item is the one the double-click handler mirrors. Both run
            // ni_DoubleClick.
            ni.ContextMenu.MenuItems[0].DefaultItem = true;

            // Each icon is loaded from an embedded resource named relative to the namespace of
            // TrayPresence.
            idle = new System.Drawing.Icon(typeof(TrayPresence), "Icons.Tray Idle.ico");
            mail = new System.Drawing.Icon(typeof(TrayPresence), "Icons.Tray Mail.ico");
            dnd = new System.Drawing.Icon(typeof(TrayPresence), "Icons.Tray DND.ico");
            mailAndDnd = new System.Drawing.Icon(typeof(TrayPresence), "Icons.Tray Mail and DND.ico");
            disconnected = new System.Drawing.Icon(typeof(TrayPresence), "Icons.Tray Disconnect.ico");
            
            phoneStatus.InDNDModeChanged += new EventHandler( ProcessPhoneStatusChange );
            phoneStatus.MessagesWaitingChanged += new EventHandler( ProcessPhoneStatusChange );
            phoneStatus.ConnectionStatusChanged += new EventHandler( ProcessPhoneStatusChange );
            // This direct call sets the icon and the menu state for the current status instead of
            // waiting for the first change event. The menu fields must already exist at this
            // point.
            ProcessPhoneStatusChange( this, EventArgs.Empty );

            // Both line events share one handler because the tooltip is rebuilt from both lines
            // every time.
            display.Line1Changed += new EventHandler( display_Top2Changed );
            display.Line2Changed += new EventHandler( display_Top2Changed );
            display_Top2Changed( this, EventArgs.Empty );

            ni.DoubleClick += new EventHandler( ni_DoubleClick );
            ni.Click += new EventHandler( ni_Click );
            // Whenever the host becomes hidden, the tray icon is shown, so the app is never left
            // without a visible way back.
            host.VisibleChanged += new EventHandler(host_VisibleChanged);
        }

        /// <summary>
        /// Picks the icon by priority: any state other than connected wins, then mail plus DND,
        /// then mail, then DND, then idle. For example, connected with messages waiting and DND off
        /// gives mail, while disconnected with messages waiting gives disconnected.
        /// </summary>
        private void ProcessPhoneStatusChange( object sender, EventArgs e )
        {
            if ( phoneStatus.ConnectionStatus != ConnectionState.connected )
            {
                ni.Icon = disconnected;
            }
            else if ( phoneStatus.MessagesWaiting && phoneStatus.InDNDMode )
            {
                ni.Icon = mailAndDnd;
            }
            else if ( phoneStatus.MessagesWaiting )
            {
                ni.Icon = mail;
            }
            else if ( phoneStatus.InDNDMode )
            {
                ni.Icon = dnd;
            }
            else
            {
                ni.Icon = idle;
            }

            menuChoiceDND.Checked = phoneStatus.InDNDMode;
            // Do-not-disturb can only be toggled while connected, but its check mark always
            // follows InDNDMode.
            menuChoiceDND.Enabled = (phoneStatus.ConnectionStatus == ConnectionState.connected);

            // start fix #15514
            if (phoneStatus.ConnectionStatus == ConnectionState.connected) 
            {
                menuChoiceConnect.Visible = false;
                menuChoiceDisconnect.Text = "&Disconnect";
                menuChoiceDisconnect.Visible = true;
            }
            else if ((phoneStatus.ConnectionStatus == ConnectionState.waitingForUser) ||
                     (phoneStatus.ConnectionStatus == ConnectionState.waitingForConfigOK))
            {
                menuChoiceConnect.Visible = true;
                menuChoiceConnect.Enabled = (phoneStatus.ConnectionStatus == ConnectionState.waitingForUser);
                menuChoiceDisconnect.Visible = false;
            }
            else if (phoneStatus.ConnectionStatus != ConnectionState.disconnectingByUser)
            {
                menuChoiceConnect.Visible = false;
                menuChoiceDisconnect.Text = "Stay &Disconnected";
                menuChoiceDisconnect.Visible = true;
            }
            // end fix #15514
        }


        /// <summary>
        /// Removing handlers with new delegate instances works because delegate equality compares
        /// the target and the method. The icon is hidden before the NotifyIcon is disposed.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                phoneStatus.InDNDModeChanged -= new EventHandler( ProcessPhoneStatusChange );
                phoneStatus.MessagesWaitingChanged -= new EventHandler( ProcessPhoneStatusChange );
                phoneStatus.ConnectionStatusChanged -= new EventHandler( ProcessPhoneStatusChange );
                display.Line1Changed -= new EventHandler( display_Top2Changed );
                display.Line2Changed -= new EventHandler( display_Top2Changed );
                host.VisibleChanged -= new EventHandler(host_VisibleChanged);
                ni.Visible = false;
                ni.Dispose();
                idle.Dispose();
                mail.Dispose();
                dnd.Dispose();
                mailAndDnd.Dispose();
                disconnected.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Sets Normal first, because MinimizedToTray only reports true for a Normal window and
        /// RestoreFromTray asserts Normal. It then activates the host and pulls it back onto the
        /// screen.
        /// </summary>
        private void ni_DoubleClick( object sender, EventArgs e )
        {
            host.WindowState = FormWindowState.Normal;
            if ( MinimizedToTray )
                RestoreFromTray();
            host.Activate();

            makeSureHostIsVisible();
        }

        /// <summary>
        /// Sets Normal before hiding so that MinimizedToTray reads true afterwards. Only owned
        /// forms with tool-window borders are hidden; other owned forms are left as they are.
        /// </summary>
        public void MinimizeToTray()
        {
            host.WindowState = FormWindowState.Normal;
            WindowHelper.AnimateToTray( host );
            host.Hide();
            foreach ( Form f in host.OwnedForms )
            {
                if ( f.FormBorderStyle == FormBorderStyle.FixedToolWindow || 
                     f.FormBorderStyle == FormBorderStyle.SizableToolWindow ) 
                {
                    f.Hide();
                }
            }
            ni.Visible = true;
        }

        /// <summary>
        /// Unhides through window handles rather than Form.Show. Activation is left to the caller;
        /// ni_DoubleClick calls host.Activate afterwards.
        /// </summary>
        public void RestoreFromTray()
        {
            Debug.Assert( host.WindowState == FormWindowState.Normal );
            WindowHelper.AnimateFromTray( host );
            WindowHelper.UnhideWindowNA( host.Handle );
            foreach ( Form f in host.OwnedForms )
            {
                if ( f.FormBorderStyle == FormBorderStyle.FixedToolWindow || 
                     f.FormBorderStyle == FormBorderStyle.SizableToolWindow ) 
                {
                    WindowHelper.UnhideWindowNA( f.Handle );
                }
            }
        }

        public void Hide()
        {
            // The icon is removed only while the host is visible, so a hidden host is never left
            // without an icon.
            if ( host.Visible == true )
                ni.Visible = false;
        }

        public void Show()
        {
            ni.Visible = true;
        }

        public bool MinimizedToTray
        {
            // True only when the icon shows, the host is hidden and the window state is Normal. A
            // hidden host that is minimized or maximized does not count.
            get { return ni.Visible && !host.Visible && host.WindowState == FormWindowState.Normal; }
        }

        public void makeSureHostIsVisible()
        {
            // A MainForm host uses its own check. Any other host is moved only when it lies almost
            // entirely outside the working area, with a 5-pixel margin.
            if (host is MainForm)
                (host as MainForm).MakeSureFormIsOnScreen();
            else
            {
                int leftSide = host.Left;
                int rightSide = host.Right;
                int topSide = host.Top;
                int bottomSide = host.Bottom;
                int width = host.Width;
                int height = host.Height;

                //check to see if softphone is inside border
                if (leftSide > (Screen.GetWorkingArea(host).Right - 5))
                    host.Left = (Screen.GetWorkingArea(host).Right - width);
                else if (rightSide < (Screen.GetWorkingArea(host).Left + 5))
                    host.Left = (Screen.GetWorkingArea(host).Left);

                // Same test vertically. For example, with a working-area Bottom of 1040, a Top of
                // 1050 is more than 1035, so Top becomes 1040 minus the height. A Top of 1030
                // leaves the window where it is.
                if (topSide > (Screen.GetWorkingArea(host).Bottom - 5))
                    host.Top = (Screen.GetWorkingArea(host).Bottom - height);
                else if (bottomSide < (Screen.GetWorkingArea(host).Top + 5))
                    host.Top = (Screen.GetWorkingArea(host).Top);
            }
        }

        private void host_VisibleChanged(object sender, EventArgs e)
        {
            if (host.Visible == false)
                ni.Visible = true;
        }

        private void display_Top2Changed( object sender, EventArgs e )
        {
            // The tooltip is Line1, plus a newline and Line2 only when Line2 is non-empty. For
            // example, "Ready" and "" give just "Ready".
            ni.Text = display.Line1;
            if ( display.Line2.Length != 0 )
            {
                ni.Text += "\n" + display.Line2;
            }
        }

        /// <summary>
        /// A single click does nothing here. The context menu still opens on a right-click.
        /// </summary>
        private void ni_Click( object sender, EventArgs e )
        {
        }

        private void ni_CloseApp( object sender, EventArgs e )
        {
            Console.WriteLine("Calling Close()");
            // The trace is written before and after Close, so the log shows whether Close
            // returned.
            LogMsg(LogErrEnum.ErrorLogType.DBG, "Calling Close()...");
            host.Close();
            Console.WriteLine("Close() returned.");
            LogMsg(LogErrEnum.ErrorLogType.DBG, "Closed() returned.");
        }

        private void ni_DND( object sender, EventArgs e )
        {
            // Toggles do-not-disturb by clicking the phone's F7 key. When turning it on (the item
            // is unchecked), the window is brought up first. The check mark changes only when the
            // status event arrives, not here.
            MenuItem menuItem = sender as MenuItem;
            if ( menuItem != null )
            {
                Key dnd = new Key( KeyMap.DND );
                if ( menuItem.Checked == false )
                {
                    ni_DoubleClick( this, EventArgs.Empty );
                }

                dnd.PerformClick();
            }
        }

        #region  menu options
        /// <summary>
        /// Menu actions are public delegate fields rather than events. Each is raised only when
        /// set, with the clicked MenuItem as the sender.
        /// </summary>
        public EventHandler About;
        private void ni_AboutClick( object sender, EventArgs e )
        {
            if ( About != null )
            {
                About( sender, e );
            }
        }

        public EventHandler Help;
        private void ni_HelpClick( object sender, EventArgs e )
        {
            if ( Help != null )
            {
                Help( sender, e );
            }
        }

        public EventHandler Configure;
        private void ni_ConfigureClick( object sender, EventArgs e )
        {
            if ( Configure != null )
            {
                Configure( sender, e );
            }
        }

        public EventHandler Status;
        private void ni_StatusClick( object sender, EventArgs e )
        {
            if ( Status != null )
            {
                Status( sender, e );
            }
        }

        private void ni_Connect( object sender, EventArgs e )
        {
            // The menu items are not changed here. They follow once ConnectionStatusChanged fires.
            serverConnection.Connect();
        }

        private void ni_Disconnect( object sender, EventArgs e )
        {
            Console.WriteLine("Calling Disconnect()");
            LogMsg(LogErrEnum.ErrorLogType.DBG, "Calling Disconnect()...");
            // Bracketed by traces like exit, so the log shows whether Disconnect returned.
            serverConnection.Disconnect();
            Console.WriteLine("Disconnect() returned.");
            LogMsg(LogErrEnum.ErrorLogType.DBG, "Disconnect() returned.");
        }

        public EventHandler Email;
        private void ni_EmailClick( object sender, EventArgs e )
        {
            if ( Email != null )
            {
                Email( sender, e );
            }
        }

        public EventHandler Connection;
        private void ni_ConnectionClick( object sender, EventArgs e )
        {
            if ( Connection != null )
            {
                Connection( sender, e );
            }
        }
        #endregion menu options

        #region diagnostic option
        /// <summary>
        /// Raised after the Enable/Disable pair has been flipped, so the menu already reflects the
        /// new recording state.
        /// </summary>
        public  EventHandler dxEnable;
        public  EventHandler dxDisable;
        private MenuItem[]   audioDxItems;
        private void dxEnabled_Click(object sender, EventArgs e)
        {
            setAudioDxMenuItems(true);

            if (dxEnable != null) {
                dxEnable(sender,e);
            }
        }

        private void dxDisabled_Click(object sender, EventArgs e)
        {
            setAudioDxMenuItems(false);

            if (dxDisable != null) {
                dxDisable(sender,e);
            }
        }

        public bool IconVisible
        {
            get { return ni.Visible; }
        }

        /// <summary>
        /// True means recording is on: Enable is greyed and Disable is clickable. False gives the
        /// reverse. The host can call this to keep the pair in step.
        /// </summary>
        public  void setAudioDxMenuItems(bool val)
        {
            if (val) {
                audioDxItems[0].Enabled = false;
                audioDxItems[1].Enabled = true;
            }
            else if (!val) {
                audioDxItems[0].Enabled = true;
                audioDxItems[1].Enabled = false;
            }
        }
        #endregion diagnostic option
    }
}
