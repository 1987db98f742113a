/*
 * The phone face: the main window connected to an engine. Display messages reach the six-line
 * display, keys reach the engine, the connection walks its states, and lamps set the phone status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CallaTor.SoftPhone;
using CallaTor.SoftPhone.GUI;
using Xunit;

namespace Tests
{
	/// <summary>A main window whose engine is a bare UDP peer that the test speaks for.</summary>
	public class FaceOnPeer : IDisposable
	{
		public readonly UdpPeer Engine = new UdpPeer(UdpPeer.ConfiguredPort);
		public readonly MainForm Form = new MainForm();
		/// <summary>The sound devices asked for on connecting, when an interface is saved.</summary>
		public readonly string DeviceCommand;

		public FaceOnPeer()
		{
			Form.Show();
			Assert.Equal("<get_is_configured/>", Engine.Receive());
			Engine.Send("<is_configured_evt configured=\"yes\"/>");
			Assert.True(TestEnv.PumpUntil(() => Form.Status == ConnectionState.waitingForConnectComplete));
			Assert.Equal("<connect/>", Engine.Receive());
			if (Form.appPref.systemAudioInterface != "") DeviceCommand = Engine.Receive();
			Engine.Send("<progress status=\"complete\" info=\"Connected\" pct_complete=\"100\" context_id=\"1\"/>");
			Assert.True(TestEnv.PumpUntil(() => Form.Status == ConnectionState.connected));
		}

		public SixLineDisplay Display { get { return Form.Controls.OfType<SixLineDisplay>().First(); } }

		public Key Key(string id) { return Form.Controls.OfType<Key>().First(k => k.Name == id); }

		public TrayPresence Tray { get { return TestEnv.Field<TrayPresence>(Form, "tray"); } }

		/// <summary>Sends the messages, then one more display write, and waits until that shows.</summary>
		public void Send(params string[] messages)
		{
			foreach (string m in messages) Engine.Send(m);
			Engine.Send("<display row=\"6\" col=\"0\">sync</display>");
			Assert.True(TestEnv.PumpUntil(() => Display.RHSChoice4 == "sync" || Display.LHSChoice4 == "sync"));
			Engine.Send("<display row=\"6\" col=\"0\">    </display>");
			Assert.True(TestEnv.PumpUntil(() => Display.LHSChoice4 == ""));
		}

		public void Dispose()
		{
			Form.Close();
			Form.Dispose();
			Engine.Dispose();
		}
	}

	public class PhoneFaceTests
	{
		[Fact]
		public void DisplayMessagesFillTheRowsAndSoftKeyChoices()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				face.Send("<display row=\"1\" col=\"0\" clr_scr=\"yes\">CallaTor 8602</display>",
					"<display row=\"2\" col=\"4\">Ext 201</display>",
					"<display row=\"3\" col=\"0\">DIR        CALLS</display>",
					"<display row=\"4\" col=\"13\">DND</display>");
				SixLineDisplay d = face.Display;
				Assert.Equal("CallaTor 8602", d.Line1);
				Assert.Equal("Ext 201", d.Line2);
				Assert.Equal("DIR", d.LHSChoice1);
				Assert.Equal("CALLS", d.RHSChoice1);
				Assert.Equal("DND", d.RHSChoice2);
				Assert.Equal("", d.LHSChoice2);
			}
		}

		[Fact]
		public void AKeyClickReachesTheEngine()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				face.Send("<display row=\"3\" col=\"0\">HOLD</display>");
				face.Key("S1").PerformClick();
				Assert.Equal("<key id=\"S1\"/>", face.Engine.Receive());
				face.Key(KeyMap.CALL2).PerformClick();
				Assert.Equal("<key id=\"F2\"/>", face.Engine.Receive());
				// A key on no form reaches the engine too.
				new Key(KeyMap.DND).PerformClick();
				Assert.Equal("<key id=\"F7\"/>", face.Engine.Receive());
			}
		}

		[Fact]
		public void TheConnectionWalksItsStatesAgainstTheStandIn()
		{
			using (PhoneEngine.Engine engine = new PhoneEngine.Engine(UdpPeer.ConfiguredPort))
			{
				engine.Log = null;
				engine.Start();
				using (UdpPeer admin = new UdpPeer())
				{
					admin.Ask(engine.Port, "<set_cfg_info parm_id=\"CC_SRV_PRI_IP\" value=\"10.0.0.5\" />");
				}
				MainForm form = new MainForm();
				List<ConnectionState> states = new List<ConnectionState>();
				form.StatusChanged += delegate { states.Add(form.Status); };
				form.Show();
				Assert.True(TestEnv.PumpUntil(() => form.Status == ConnectionState.connected));
				Assert.Equal(new[] { ConnectionState.readyForConfigQuery, ConnectionState.waitingForConfigOK,
					ConnectionState.waitingForConnectComplete, ConnectionState.connected }, states.ToArray());
				Assert.Equal("Connected", form.Details);
				Assert.True(TestEnv.PumpUntil(() => form.Controls.OfType<SixLineDisplay>().First().Line1 == "CallaTor 8602"));

				form.Disconnect();
				Assert.Equal(ConnectionState.waitingForUser, form.Status);
				Assert.Contains(ConnectionState.disconnectingByUser, states);
				form.Close();
			}
		}

		[Fact]
		public void LampsSetThePhoneStatus()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				MainForm f = face.Form;
				int callChanges = 0, dndChanges = 0;
				f.CallStatusChanged += delegate { callChanges++; };
				f.InDNDModeChanged += delegate { dndChanges++; };
				face.Send("<lamp id=\"F2\" ipm=\"B\" color=\"green\"/>", "<lamp id=\"F5\" ipm=\"I\" color=\"amber\"/>",
					"<lamp id=\"F7\" ipm=\"N\" color=\"red\"/>", "<lamp id=\"F14\" ipm=\"N\" color=\"red\"/>",
					"<lamp id=\"SP\" ipm=\"N\" color=\"green\"/>", "<lamp id=\"EM\" ipm=\"N\" color=\"green\"/>");
				Assert.Equal(CallKeyFlags.call2, f.RingingCalls);
				Assert.Equal(CallKeyFlags.ic, f.RecallingCalls);
				Assert.False(f.CallActive);
				Assert.True(f.InDNDMode && f.MessagesWaiting && f.SPLampOn && f.InTextEntryMode);
				Assert.Equal("B", face.Key(KeyMap.CALL2).LampCadence);
				Assert.Equal(2, callChanges);
				Assert.Equal(1, dndChanges);
			}
		}
	}

	public class PhoneFaceRuleTests
	{
		[Fact]
		public void RowsAndColumnsOutOfRangeWriteNothing()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				face.Send("<display row=\"1\" col=\"0\">kept</display>",
					"<display row=\"7\" col=\"0\">row seven</display>",
					"<display row=\"0\" col=\"0\">row zero</display>",
					"<display row=\"1\" col=\"16\">col sixteen</display>",
					"<display row=\"2\" col=\"13\">ABCDEF</display>");
				Assert.Equal("kept", face.Display.Line1);
				// Text past column 15 is cut off.
				Assert.Equal("ABC", face.Display.Line2);
				Assert.Equal(ConnectionState.connected, face.Form.Status);
			}
		}

		[Fact]
		public void ClearScreenBlanksEveryRowFirst()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				face.Send("<display row=\"1\" col=\"0\">old top</display>", "<display row=\"3\" col=\"0\">OLD</display>",
					"<display row=\"2\" col=\"0\" clr_scr=\"yes\">new</display>");
				Assert.Equal("", face.Display.Line1);
				Assert.Equal("new", face.Display.Line2);
				Assert.Equal("", face.Display.LHSChoice1);
				Assert.False(face.Key("S1").Enabled);
			}
		}

		[Fact]
		public void LampCadencesMapToCallStates()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				MainForm f = face.Form;
				int ringingChanges = 0;
				f.RingingCallsChanged += delegate { ringingChanges++; };
				face.Send("<lamp id=\"F1\" ipm=\"B\" color=\"green\"/>", "<lamp id=\"F1\" ipm=\"B\" color=\"green\"/>");
				Assert.Equal(CallKeyFlags.call1, f.RingingCalls);
				Assert.Equal(1, ringingChanges);
				face.Send("<lamp id=\"F1\" ipm=\"N\" color=\"green\"/>", "<lamp id=\"F3\" ipm=\"I\" color=\"yellow\"/>");
				Assert.Equal((CallKeyFlags)0, f.RingingCalls);
				Assert.True(f.CallActive);
				Assert.Equal(CallKeyFlags.call3, f.RecallingCalls);
				face.Send("<lamp id=\"F1\" ipm=\"F\" color=\"red\"/>", "<lamp id=\"F3\" ipm=\"OFF\" color=\"red\"/>");
				Assert.False(f.CallActive);
				Assert.Equal((CallKeyFlags)0, f.RecallingCalls);
				Assert.Equal(5, f.EnabledCallKeyCount);
			}
		}

		[Fact]
		public void AReaderThatEndedIsReportedAndTheKeysStop()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				List<ConnectionState> states = new List<ConnectionState>();
				face.Form.StatusChanged += delegate { states.Add(face.Form.Status); };
				face.Engine.Send("<lamp id=\"F1\" ipm=\"N\" color=\"green\"/>");
				// A row that is no number ends the reader.
				face.Engine.Send("<display row=\"x\" col=\"0\">bad</display>");
				Assert.True(TestEnv.PumpUntil(() => face.Form.Status == ConnectionState.waitingForUser));
				Assert.Equal(new[] { ConnectionState.disconnectingByCore, ConnectionState.waitingForUser }, states.ToArray());
				Assert.False(face.Form.CallActive);
				Assert.Equal(0, face.Form.EnabledCallKeyCount);
				Assert.NotEmpty(face.Form.Details);
			}
		}
	}
}
