/*
 * The preferences file: values round-trip through it, defaults come back, and the rules of the
 * manager beneath (defaults written on first read, bools stored as text); the password challenge
 * and the audio devices on the stored file; context help by ID.
 */
using System.IO;
using CydeLia;
using Xunit;

namespace Tests
{
	public class PreferencesTests
	{
		private static AppPref Open()
		{
			AppPref pref = new AppPref();
			pref.openPreferences();
			return pref;
		}

		[Fact]
		public void AValueRoundTripsThroughTheFile()
		{
			AppPref pref = Open();
			pref.techSupportEmail = "help@example.com";
			pref.transparencyPercentage = 35;
			pref.savePreferences();

			AppPref reread = Open();
			Assert.Equal("help@example.com", reread.techSupportEmail);
			Assert.Equal(35, reread.transparencyPercentage);
		}

		[Fact]
		public void DefaultPreferencesRestoresTheDefaults()
		{
			AppPref pref = Open();
			pref.alwaysOnTop = true;
			pref.dndIdleTimeout = 99;
			pref.savePreferences();

			pref.defaultPreferences();
			Assert.False(pref.alwaysOnTop);
			Assert.Equal(15, pref.dndIdleTimeout);
			Assert.False(Open().alwaysOnTop);
			TestEnv.SaveAudioInterface(pref);
		}

		[Fact]
		public void ManagerRules()
		{
			IPrefManager pm = new PrefManager();
			pm.Open();
			Assert.True(pm.IsOpen);
			// A missing key is created with its default on first read.
			Assert.Equal("x", pm.GetFirstOption("Config/New/Key", "x"));
			Assert.Equal("x", pm.GetFirstOption("Config/New/Key", "y"));
			// Bools are stored as text and read back either way round.
			pm.SetOption("Config/Flag", true.ToString(), true);
			Assert.True(pm.GetOptionBool("Config/Flag", "false"));
			// Without allowCreate nothing is written.
			pm.SetOption("Config/Absent", "1", false);
			Assert.Null(pm.GetFirstOption("Config/Absent", null));
			// An empty key gives the options of all nodes.
			Assert.Equal("5", ((IPrefManagerEx)pm).GetAllOptions("")["NumFiles"]);
			pm.Delete();
			Assert.False(pm.IsOpen);
			Assert.False(File.Exists(pm.GetFileName()));
			// Delete removes the file opened by name, not the default one.
			string other = Path.Combine(Path.GetDirectoryName(pm.GetFileName()), "other.xml");
			File.WriteAllText(other, "<Config/>");
			pm.Open(other);
			pm.Delete();
			Assert.False(File.Exists(other));
		}

		[Fact]
		public void PasswordAndAudioDevicesReadTheStoredFile()
		{
			IPrefManager core = new PrefManager();
			core.Open();
			// A challenge before any password is stored is answered for the empty password.
			IPassword password = new Password(core);
			byte[] chal = new byte[] { 1, 2, 3, 4 };
			Assert.Equal(System.Security.Cryptography.MD5.Create().ComputeHash(chal), password.GetMD5Chal(chal));
			// The headset flag stored as a number, as the documented format shows.
			IAudioDev audio = new AudioDev(core);
			core.SetOption("Config/AudioDev/HeadsetIsActive", "1", false);
			Assert.True(audio.GetValues().IsHeadsetActive);
			core.Delete();
		}

		[Fact]
		public void ContextHelpIsFoundByIDAndAnUnknownIDMisses()
		{
			IContextHelper help = new ContextHelper();
			help.Open();
			CHelpData entry = help.FindByID(200);
			Assert.Equal("options_btn", entry.key);
			Assert.Equal(200, entry.id);
			Assert.Equal("Opens the options.", entry.msg);
			Assert.Equal(CHelpData.Unknown.key, help.FindByID(999).key);
			help.Close();
		}
	}
}
