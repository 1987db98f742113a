/*
 * The phone status of the main window (IPhoneStatus), driven by the engine's lamps. A call key's
 * lamp blinking (B) means the line rings, winking (I) that it recalls, steady (N) that its call is
 * active. The DND, MSG, speakerphone (SP) and text-entry (EM) lamps give the other states. Each
 * property raises its changed event only when it changes, and any change on the call keys also
 * raises CallStatusChanged. Every lamp shows on its key too.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI
{
	public partial class MainForm : IPhoneStatus
	{
		/// <summary>The speakerphone lamp, which has no key of its own.</summary>
		private const string SPLAMP = "SP";

		private CallKeyFlags ringingCalls;
		private CallKeyFlags recallingCalls;
		private CallKeyFlags activeCalls;
		private bool callActive;
		private int enabledCallKeyCount;
		private bool spLampOn;
		private bool inTextEntryMode;
		private bool inDNDMode;
		private bool messagesWaiting;

		public event EventHandler CallActiveChanged;
		public event EventHandler RingingCallsChanged;
		public event EventHandler RecallingCallsChanged;
		public event EventHandler EnabledCallKeyCountChanged;
		public event EventHandler SPLampOnChanged;
		public event EventHandler InTextEntryModeChanged;
		public event EventHandler InDNDModeChanged;
		public event EventHandler MessagesWaitingChanged;
		public event EventHandler ConnectionStatusChanged;
		public event EventHandler CallStatusChanged;

		public bool CallActive { get { return callActive; } }
		public CallKeyFlags RingingCalls { get { return ringingCalls; } }
		public CallKeyFlags RecallingCalls { get { return recallingCalls; } }
		public int EnabledCallKeyCount { get { return enabledCallKeyCount; } }
		public bool SPLampOn { get { return spLampOn; } }
		public bool InTextEntryMode { get { return inTextEntryMode; } }
		public bool InDNDMode { get { return inDNDMode; } }
		public bool MessagesWaiting { get { return messagesWaiting; } }
		public ConnectionState ConnectionStatus { get { return status; } }
		public ToolTip Tip { get { return tip; } }

		private bool Change<T>(ref T field, T value, EventHandler changed)
		{
			if (EqualityComparer<T>.Default.Equals(field, value)) return false;
			field = value;
			if (changed != null) changed(this, EventArgs.Empty);
			return true;
		}

		private void ApplyLamp(string id, string cadence, string color)
		{
			Key key;
			if (keys.TryGetValue(id, out key)) key.SetLamp(cadence, color);

			bool lit = cadence == "N" || cadence == "B" || cadence == "I";
			int index = Array.FindIndex(callKeys, k => k.Name == id);
			if (index >= 0)
			{
				CallKeyFlags flag = (CallKeyFlags)(1 << index);
				bool changed = Change(ref ringingCalls, cadence == "B" ? ringingCalls | flag : ringingCalls & ~flag, RingingCallsChanged);
				changed |= Change(ref recallingCalls, cadence == "I" ? recallingCalls | flag : recallingCalls & ~flag, RecallingCallsChanged);
				activeCalls = cadence == "N" ? activeCalls | flag : activeCalls & ~flag;
				changed |= Change(ref callActive, activeCalls != 0, CallActiveChanged);
				if (changed && CallStatusChanged != null) CallStatusChanged(this, EventArgs.Empty);
				return;
			}
			switch (id)
			{
				case KeyMap.DND: Change(ref inDNDMode, lit, InDNDModeChanged); break;
				case KeyMap.MSG: Change(ref messagesWaiting, lit, MessagesWaitingChanged); break;
				case KeyMap.ENTRYMODE: Change(ref inTextEntryMode, lit, InTextEntryModeChanged); break;
				case SPLAMP: Change(ref spLampOn, lit, SPLampOnChanged); break;
			}
		}

		/// <summary>
		/// The keys work only while connected. Out of a connection the display is blank and every
		/// lamp dark.
		/// </summary>
		private void ShowConnectionState()
		{
			bool connected = status == ConnectionState.connected;
			foreach (Key key in keys.Values) key.Enabled = connected;
			Change(ref enabledCallKeyCount, Array.FindAll(callKeys, k => k.Enabled).Length, EnabledCallKeyCountChanged);
			if (!connected)
			{
				display.ClearScreen();
				foreach (string id in keys.Keys) ApplyLamp(id, "F", "red");
				ApplyLamp(SPLAMP, "F", "red");
				ApplyLamp(KeyMap.ENTRYMODE, "F", "red");
			}
		}
	}
}
