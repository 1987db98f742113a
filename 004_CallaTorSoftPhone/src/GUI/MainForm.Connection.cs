/*
 * The main window's connection to the phone engine (IServerConnection). Connect opens a new link
 * to the engine named in the program's configuration and walks its states: readyForConfigQuery,
 * waitingForConfigOK (<get_is_configured/>), waitingForConnectComplete (<connect/>), and connected
 * once progress says complete. Disconnect sends <disconnect/>. A one-second check finds a link
 * whose reader has ended (disconnectingByCore) and an engine that does not answer, which is tried
 * again after a pause (waitingForRetryTimer). A locked session disconnects by OS (disconnectingByOS,
 * then waitingForOSOnly).
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using CallaTor.SoftPhone.Communication;

namespace CallaTor.SoftPhone.GUI
{
	public partial class MainForm : IServerConnection
	{
		private const int AnswerTimeoutSeconds = 5;
		private const int RetrySeconds = 10;

		private SocketECPComm link;
		private ConnectionState status = ConnectionState.waitingForUser;
		private string details = "";
		private string contextID = "";
		private Timer linkCheck;
		private DateTime deadline;
		/// <summary>The versions that the engine's endpoint message gave.</summary>
		private string coreVersion = "";
		private string dspVersion = "";

		public event EventHandler StatusChanged;
		public event EventHandler DetailsChanged;

		public ConnectionState Status { get { return status; } }
		public string Details { get { return details; } }
		public string ContextID { get { return contextID; } }

		public void Connect()
		{
			if (link != null) return;
			if (linkCheck == null)
			{
				linkCheck = new Timer();
				linkCheck.Interval = 1000;
				linkCheck.Tick += new EventHandler(linkCheck_Tick);
				linkCheck.Start();
			}
			SetStatus(ConnectionState.readyForConfigQuery);
			link = NewLink();
			if (email == null)
			{
				email = new EMail(link, appPref);
				email.GuiVersion = Application.ProductVersion;
			}
			else
				email.EcpLink = link;
			audioDevices.EcpLink = link;
			link.EndpointEvent += new EndpointEventHandler(link_EndpointEvent);
			link.DisplayEvent += new DisplayEventHandler(link_DisplayEvent);
			link.LampEvent += new LampEventHandler(link_LampEvent);
			link.IsConfiguredEvent += new IsConfiguredEventHandler(link_IsConfiguredEvent);
			link.ProgressEvent += new ProgressEventHandler(link_ProgressEvent);
			link.BadSetConfigEvent += new BadSetConfigEventHandler(link_BadSetConfigEvent);
			Key.Link = link;
			if (!link.Connect())
			{
				CloseLink("Connecting failed@The link to the phone engine could not be opened.");
				Retry();
				return;
			}
			Await("<get_is_configured/>", ConnectionState.waitingForConfigOK);
		}

		/// <summary>Sends a step of the connection and waits in the given state for its answer.</summary>
		private void Await(string command, ConnectionState waiting)
		{
			link.Command(command);
			deadline = DateTime.Now.AddSeconds(AnswerTimeoutSeconds);
			SetStatus(waiting);
		}

		/// <summary>A link to the engine that the program's configuration names, not yet open.</summary>
		private SocketECPComm NewLink()
		{
			return new SocketECPComm(ConfigurationManager.AppSettings["EngineAddress"], Convert.ToInt32(ConfigurationManager.AppSettings["EnginePort"]), this);
		}

		/// <summary>The open link for a dialog, or one not yet open while there is none.</summary>
		private SocketECPComm LinkForDialog()
		{
			return link != null ? link : NewLink();
		}

		/// <summary>
		/// The session is locked or ends: the link is closed until the session is unlocked.
		/// </summary>
		private void DisconnectByOS()
		{
			if (link != null)
			{
				SetStatus(ConnectionState.disconnectingByOS);
				link.Command("<disconnect/>");
				CloseLink("Disconnected while the session is locked.");
			}
			SetStatus(ConnectionState.waitingForOSOnly);
		}

		public void Disconnect()
		{
			if (link == null)
			{
				if (status == ConnectionState.waitingForRetryTimer) SetStatus(ConnectionState.waitingForUser);
				return;
			}
			SetStatus(ConnectionState.disconnectingByUser);
			link.Command("<disconnect/>");
			CloseLink("Disconnected.");
			SetStatus(ConnectionState.waitingForUser);
		}

		/// <summary>Ends the link, if there is one, and notes why in the details.</summary>
		private void CloseLink(string why)
		{
			if (link == null) return;
			link.Dispose();
			link = null;
			Key.Link = null;
			if (why != null) SetDetails(why, "");
		}

		private void Retry()
		{
			deadline = DateTime.Now.AddSeconds(RetrySeconds);
			SetStatus(ConnectionState.waitingForRetryTimer);
		}

		private void SetStatus(ConnectionState newStatus)
		{
			if (status == newStatus) return;
			status = newStatus;
			ShowConnectionState();
			if (StatusChanged != null) StatusChanged(this, EventArgs.Empty);
			if (ConnectionStatusChanged != null) ConnectionStatusChanged(this, EventArgs.Empty);
		}

		private void SetDetails(string info, string context)
		{
			details = info != null ? info : "";
			contextID = context != null ? context : "";
			if (DetailsChanged != null) DetailsChanged(this, EventArgs.Empty);
		}

		private void linkCheck_Tick(object sender, EventArgs e)
		{
			bool waiting = status == ConnectionState.waitingForConfigOK || status == ConnectionState.waitingForConnectComplete;
			if (link != null && !link.IsConnected && (waiting || status == ConnectionState.connected))
			{
				SetStatus(ConnectionState.disconnectingByCore);
				CloseLink("Connection lost@The phone engine closed the link.");
				SetStatus(ConnectionState.waitingForUser);
			}
			else if (waiting && DateTime.Now > deadline)
			{
				CloseLink("Connecting failed@The phone engine does not answer.");
				Retry();
			}
			else if (status == ConnectionState.waitingForRetryTimer && DateTime.Now > deadline)
			{
				Connect();
			}
		}

		private void link_EndpointEvent(object sender, EndpointEventArgs e)
		{
			coreVersion = e.Firmware;
			dspVersion = e.DSP;
			email.CoreVersion = coreVersion;
			email.DspVersion = dspVersion;
		}

		private void link_IsConfiguredEvent(object sender, IsConfiguredEventArgs e)
		{
			if (sender != link || status != ConnectionState.waitingForConfigOK) return;
			if (e.IsConfigured)
			{
				Await("<connect/>", ConnectionState.waitingForConnectComplete);
			}
			else
			{
				// The link stays open for Options to read and change the engine's configuration.
				SetDetails("The phone is not configured.", "");
				SetStatus(ConnectionState.waitingForUser);
				// Started from a timer tick rather than from within this event, so the dialog runs
				// in the window's own message loop.
				Later(1, ConfigureEngine);
			}
		}

		/// <summary>
		/// Opens Options on the Advanced tab for an engine that is not configured. After OK the
		/// engine is asked again over the same link, so its answers to the new values still
		/// arrive; after Cancel the link closes.
		/// </summary>
		private void ConfigureEngine()
		{
			if (ShowOptions(true) && link != null)
			{
				Await("<get_is_configured/>", ConnectionState.waitingForConfigOK);
			}
			else
			{
				CloseLink(null);
			}
		}

		private void link_BadSetConfigEvent(object sender, BadSetConfigEventArgs e)
		{
			MessageBox.Show(this, "The phone did not accept the new value of " + e.ParmId + ".", "CallaTor 8602",
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void link_ProgressEvent(object sender, ProgressEventArgs e)
		{
			if (sender != link) return;
			SetDetails(e.Info, e.ContextID);
			if (e.Status == "complete" && status == ConnectionState.waitingForConnectComplete)
			{
				SetStatus(ConnectionState.connected);
			}
			else if (e.Status == "failed")
			{
				CloseLink(null);
				SetStatus(ConnectionState.waitingForUser);
			}
		}

		private void link_DisplayEvent(object sender, DisplayEventArgs e)
		{
			if (sender != link) return;
			if (e.Cls) display.ClearScreen();
			try
			{
				// The wire counts rows 1-6; the display writes rows 0-5.
				display.Write(e.DisplayText, e.Row - 1, e.Col);
			}
			catch (ArgumentOutOfRangeException ex)
			{
				SocketECPComm.LogMsg(LogErrEnum.ErrorLogType.ERR, "Display message out of range: " + ex.Message);
			}
		}

		private void link_LampEvent(object sender, LampEventArgs e)
		{
			if (sender != link) return;
			ApplyLamp(e.Id, e.Cadence, e.Color);
		}
	}
}
