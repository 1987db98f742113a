/*
 * Example of the CydeLia calls that the soft phone makes nowhere: context help, the log,
 * call-control and audio-device preferences, and the password challenge. Each works on the real
 * files in the preferences folder and prints what it got.
 */
using System;
using CydeLia;

namespace CydeLiaExample
{
	public static class Program
	{
		public static void Main()
		{
			// Open comes before any lookup and Close after the last one; FindByKey returns a
			// CHelpData whose key, id, stat, Prior and msg fields are printed.
			IContextHelper help = new ContextHelper();
			help.Open();
			CHelpData entry = help.FindByKey("connect_btn");
			Console.WriteLine("Help {0}: id {1}, status {2}, priority {3}: {4}", entry.key, entry.id, entry.stat, entry.Prior, entry.msg);
			Console.WriteLine("Help by id 100: {0}", help.FindByID(100).key);
			help.Close();

			// One PrefManager is opened and handed to every preference object below; Save and
			// Close at the end act on it.
			IPrefManager core = new PrefManager();
			core.Open();
			Console.WriteLine("Core preferences: {0}", core.File);

			ILogPref log = new LogPref(core);
			// Read, change, write, read again: only level and NumFiles change, so FileSize and
			// FilePath print as they were read, and the second GetValues shows what SetValues
			// stored.
			LogPrefValues logValues = log.GetValues();
			logValues.level = LogLevel.Debug;
			logValues.NumFiles = 3;
			log.SetValues(logValues);
			logValues = log.GetValues();
			Console.WriteLine("Log: level {0}, {1} files of {2} KB in {3}", logValues.level, logValues.NumFiles, logValues.FileSize, logValues.FilePath);

			ICallCtrlPref callCtrl = new CallCtrlPref(core);
			CallCtrlValues server = callCtrl.GetPrimaryValues();
			server.ip_addr = "10.0.0.5";
			server.udp_port = 5060;
			callCtrl.SetPrimaryValues(server);
			// GetValues, not GetPrimaryValues, supplies the printed server.
			server = callCtrl.GetValues();
			Console.WriteLine("Call server: {0} udp {1} tcp {2}; default device ID: {3}", server.ip_addr, server.udp_port, server.tcp_port, callCtrl.IsDefault());

			IAudioDev audio = new AudioDev(core);
			AudioDevValues devices = audio.GetValues();
			devices.Primary = "Speakers";
			devices.Headset = "USB Headset";
			devices.IsHeadsetActive = true;
			audio.SetValues(devices);
			devices = audio.GetValues();
			Console.WriteLine("Audio: primary {0}, headset {1}, headset active {2}", devices.Primary, devices.Headset, devices.IsHeadsetActive);

			IPassword password = new Password(core);
			password.Set("secret");
			// BitConverter.ToString prints the response bytes as hex pairs joined by hyphens, such
			// as 0A-1B.
			byte[] response = password.GetMD5Chal(new byte[] { 1, 2, 3, 4 });
			Console.WriteLine("Challenge response: {0}", BitConverter.ToString(response));

			core.Save();
			core.Close();
		}
	}
}
