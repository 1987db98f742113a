/*
 * Helpers shared by the tests: a private preferences folder, a message pump for window tests, a
 * synchronous ISynchronizeInvoke, and a UDP peer on 127.0.0.1 that plays the engine's side.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Method)]
	internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Tests
{
	public static class TestEnv
	{
		public static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "softphone-tests-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// Points the preferences folder (the user's application data) at a fresh temporary
		/// folder before any test opens the preferences, and saves an audio interface there.
		/// </summary>
		static TestEnv()
		{
			Directory.CreateDirectory(ConfigHome);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
			CydeLia.AppPref pref = new CydeLia.AppPref();
			pref.openPreferences();
			SaveAudioInterface(pref);
		}

		/// <summary>
		/// Saves an endpoint audio interface, as the configuration wizard does, so that a main
		/// window goes straight on to connect; the default preferences name none.
		/// </summary>
		public static void SaveAudioInterface(CydeLia.AppPref pref)
		{
			pref.systemAudioInterface = "Stand-in Sound Card";
			pref.savePreferences();
		}

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void BeforeAnyTest() { }

		public static string PrefDir { get { return Path.Combine(ConfigHome, "CallaTor", "CallaTor 8602"); } }

		/// <summary>A private field of the program's own objects, for looking at what they show.</summary>
		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>The named control anywhere inside a form.</summary>
		public static T Find<T>(Control root, string name) where T : Control
		{
			return (T)root.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Once a visible form of type T is open and the step says it is done with it, stops. The
		/// step runs from a timer, so it runs inside the form's own modal loop.
		/// </summary>
		public static void WhenShown<T>(Func<T, bool> step) where T : Form
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate {
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null) return;
				timer.Stop();
				if (step(form)) timer.Dispose(); else timer.Start();
			};
			timer.Start();
		}

		/// <summary>Closes the next message box and gives its text.</summary>
		public static void AnswerMessageBox(Action<string> seen)
		{
			Type box = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate {
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == box && f.Visible);
				if (form == null) return;
				timer.Dispose();
				System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				seen((string)box.GetField("msgbox_text", field).GetValue(form));
				((Button[])box.GetField("buttons", field).GetValue(form))
					.First(b => b != null && (b.Text.Replace("&", "") == "Yes" || b.Text.Replace("&", "") == "OK")).PerformClick();
			};
			timer.Start();
		}

		/// <summary>Runs the window message loop until the condition holds or the time is up.</summary>
		public static bool PumpUntil(Func<bool> condition, int ms = 3000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			while (!condition())
			{
				if (DateTime.Now > end) return false;
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
			return true;
		}
	}

	/// <summary>Runs every posted delegate at once on the posting thread.</summary>
	public class SyncInvoke : ISynchronizeInvoke
	{
		public bool InvokeRequired { get { return false; } }
		public IAsyncResult BeginInvoke(Delegate method, object[] args) { method.DynamicInvoke(args); return null; }
		public object EndInvoke(IAsyncResult result) { return null; }
		public object Invoke(Delegate method, object[] args) { return method.DynamicInvoke(args); }
	}

	/// <summary>The engine's end of the link: receives commands and answers the last sender.</summary>
	public class UdpPeer : IDisposable
	{
		public readonly UdpClient Client;
		private IPEndPoint last;

		public UdpPeer(int port = 0)
		{
			Client = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
			Client.Client.ReceiveTimeout = 3000;
		}

		/// <summary>The port the program's configuration names for the engine.</summary>
		public static int ConfiguredPort { get { return Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["EnginePort"]); } }

		public int Port { get { return ((IPEndPoint)Client.Client.LocalEndPoint).Port; } }

		public string Receive()
		{
			IPEndPoint from = null;
			byte[] data = Client.Receive(ref from);
			last = from;
			return Encoding.ASCII.GetString(data);
		}

		public void Send(string message)
		{
			byte[] data = Encoding.ASCII.GetBytes(message);
			Client.Send(data, data.Length, last);
		}

		/// <summary>Sends a message to a port on 127.0.0.1 and gives the answer.</summary>
		public string Ask(int port, string message)
		{
			byte[] data = Encoding.ASCII.GetBytes(message);
			Client.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, port));
			return Receive();
		}

		public void Dispose() { Client.Close(); }
	}
}
