/*
 * The engine link: ECP messages become events, commands reach the engine's UDP port, and the
 * parsing rules that guard each message.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CallaTor.SoftPhone.Communication;
using Xunit;

namespace Tests
{
	/// <summary>
	/// xUnit makes a new instance for each test and disposes it afterwards, so every test gets a
	/// fresh link, peer and event list.
	/// </summary>
	public class EcpLinkTests : IDisposable
	{
		/// <summary>
		/// The peer plays the engine on a port of its own; the link below is pointed at it on
		/// loopback.
		/// </summary>
		private readonly UdpPeer engine = new UdpPeer();
		private readonly SocketECPComm link;
		/// <summary>
		/// Filled by the event handlers and read by Next; every access locks the list, and each add
		/// pulses it so a waiting Next wakes.
		/// </summary>
		private readonly List<EventArgs> events = new List<EventArgs>();

		public EcpLinkTests()
		{
			link = new SocketECPComm("127.0.0.1", engine.Port, new SyncInvoke());
			// Every event kind lands in the same list, so Next returns whatever the message raised
			// first, whatever its type.
			link.DisplayEvent += (s, e) => Add(e);
			link.LampEvent += (s, e) => Add(e);
			link.EndpointEvent += (s, e) => Add(e);
			link.ProgressEvent += (s, e) => Add(e);
			link.IsConfiguredEvent += (s, e) => Add(e);
			link.ConfigEvent += (s, e) => Add(e);
			link.BadSetConfigEvent += (s, e) => Add(e);
			Assert.True(link.Connect());
			// The engine learns the program's port from its first datagram.
			link.Command("<get_is_configured/>");
			Assert.Equal("<get_is_configured/>", engine.Receive());
		}

		private void Add(EventArgs e) { lock (events) { events.Add(e); Monitor.PulseAll(events); } }

		/// <summary>
		/// Clears older events, sends one message, then waits once for up to wait milliseconds; it
		/// returns the first event cast to T, or null when none came, which is how the rejection
		/// checks pass with a 300 ms wait.
		/// </summary>
		private T Next<T>(string message, int wait = 2000) where T : EventArgs
		{
			lock (events) events.Clear();
			engine.Send(message);
			lock (events)
			{
				// The count is checked under the same lock Add takes, so an event that arrived
				// between the send and this line is seen without waiting, and its pulse cannot be
				// missed.
				if (events.Count == 0) Monitor.Wait(events, wait);
				return events.Count == 0 ? null : (T)events[0];
			}
		}

		/// <summary>
		/// The link is disposed before the peer.
		/// </summary>
		public void Dispose() { link.Dispose(); engine.Dispose(); }

		[Fact]
		public void MessagesBecomeEventsAndCommandsReachTheEngine()
		{
			// The entity is decoded, and clr_scr="yes" becomes Cls true.
			DisplayEventArgs d = Next<DisplayEventArgs>("<display row=\"2\" col=\"10\" clr_scr=\"yes\">A &amp; B</display>");
			Assert.Equal("A & B", d.DisplayText);
			Assert.Equal(2, d.Row);
			Assert.Equal(10, d.Col);
			Assert.True(d.Cls);
			// ToString shows row:col and the text between bars; braces in the text come out
			// unchanged.
			Assert.Equal("DisplayEventArgs [1:0] |{1}|", Next<DisplayEventArgs>("<display row=\"1\" col=\"0\">{1}</display>").ToString());

			// The ipm attribute is exposed as Cadence.
			LampEventArgs l = Next<LampEventArgs>("<lamp id=\"F1\" ipm=\"B\" color=\"yellow\"/>");
			Assert.Equal("F1", l.Id);
			Assert.Equal("B", l.Cadence);
			Assert.Equal("yellow", l.Color);
			Assert.Equal("red", Next<LampEventArgs>("<lamp id=\"F7\" ipm=\"N\" color=\"red\"/>").Color);

			EndpointEventArgs ep = Next<EndpointEventArgs>("<endpoint type=\"IT8602\" mode=\"attached\" fw_ver=\"8.2(1.0.0)\" dsp_ver=\"DSP-1.(9.0.0)\"/>");
			Assert.Equal("attached", ep.Mode);
			Assert.Equal("8.2(1.0.0)", ep.Firmware);

			// pct_complete is parsed as a number, while context_id stays a string.
			ProgressEventArgs p = Next<ProgressEventArgs>("<progress status=\"complete\" info=\"Connected\" pct_complete=\"100\" context_id=\"7\"/>");
			Assert.Equal("complete", p.Status);
			Assert.Equal(100, p.PercentComplete);
			Assert.Equal("7", p.ContextID);

			Assert.True(Next<IsConfiguredEventArgs>("<is_configured_evt configured=\"yes\"/>").IsConfigured);

			// values is kept as the raw range text, and modifiable="yes" becomes true.
			ConfigEventArgs c = Next<ConfigEventArgs>("<cfg_info><section section_name=\"Net\"><parameter parm_id=\"P\" parm_name=\"Port\" value=\"5\" values=\"1-9\" type=\"PORT\" modifiable=\"yes\"/></section></cfg_info>");
			Assert.Equal("Net", c.ConfigElements[0].section);
			Assert.Equal("1-9", c.ConfigElements[0].parm_values);
			Assert.True(c.ConfigElements[0].modifiable);

			Assert.Equal("X", Next<BadSetConfigEventArgs>("<bad_set_cfg parm_id=\"X\"/>").ParmId);

			link.Command("<get_cfg_info/>");
			Assert.Equal("<get_cfg_info/>", engine.Receive());
		}

		[Fact]
		public void MalformedMessagesRaiseNothing()
		{
			// A two-digit row, a progress above 100 and a lamp id of four letters are rejected.
			Assert.Null(Next<DisplayEventArgs>("<display row=\"12\" col=\"0\">x</display>", 300));
			// 100 is accepted in the test above, so 101 is the first value past the range.
			Assert.Null(Next<ProgressEventArgs>("<progress status=\"pending\" info=\"i\" pct_complete=\"101\"/>", 300));
			Assert.Null(Next<LampEventArgs>("<lamp id=\"F100\" ipm=\"N\" color=\"red\"/>", 300));
			// A text that is not XML is dropped, and the reader goes on.
			Assert.Null(Next<DisplayEventArgs>("hello", 300));
			// A valid display right after the junk still raises its event, so the reader did not
			// stop.
			Assert.NotNull(Next<DisplayEventArgs>("<display row=\"1\" col=\"0\">ok</display>"));
			Assert.True(link.IsConnected);
		}

		[Fact]
		public void CommandsNeedAConnection()
		{
			Assert.True(link.Disconnect());
			Assert.False(link.IsConnected);
			// With no connection, Command reports false.
			Assert.False(link.Command("<get_cfg_info/>"));
			// Connecting again gives a working link both ways.
			Assert.True(link.Connect());
			link.Command("<get_cfg_info/>");
			Assert.Equal("<get_cfg_info/>", engine.Receive());
			Assert.NotNull(Next<DisplayEventArgs>("<display row=\"1\" col=\"0\">ok</display>"));
		}
	}
}
