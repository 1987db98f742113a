/*
 * Reads and writes logging settings in the Config/Log section of the preference XML and computes
 * the log folder beside the preference file. GetValues takes all children of the section as a
 * name-to-text table and converts each field without checking whether its key is present.
 * SetValues writes every field back with creation allowed. An open IPrefManagerEx must first be
 * set through a constructor or SetPrefManager.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.XPath;


namespace CydeLia
{
	public class LogPref : ILogPref
	{
		private const	 string    LOG_SUBDIR	 = "Logs";

		private const    string    SECTION = "Config/Log";
		private const    string    LOG_GUI = "gui";
		private const    string    LOG_ENG = "eng";
		private const    string    LOG_EAL = "eal";
		private const    string    LOG_CPC = "cpcom";
		private const    string    NUM_FILES = "NumFiles";
		private const    string    FILE_SIZE = "FileSize";
		private const    string    LOG_LEVEL = "LogLev";
		private const    string	   REMOTE_IP = "RemoteLogIP";
		private const    string		REMOTE_PORT = "RemoteLogPort";

		private IPrefManagerEx Ipme;

		public LogPref()
		{
		}

		public LogPref( IPrefManager ipm ) : this()
		{
			IPrefManagerEx ipme = ipm as IPrefManagerEx;
			(this as ILogPref).SetPrefManager(ipme);
		}

		public LogPref( IPrefManagerEx ipme) : this()
		{
			(this as ILogPref).SetPrefManager(ipme);
		}

		void ILogPref.SetPrefManager(IPrefManager ip)
		{
			this.Ipme = ip as IPrefManagerEx;
		}

		public string GetLogPath()
		{
			string path = null;

			// The folder comes from GetFileName, which recomputes the default preference path, not
			// from the file actually opened.
			path = System.IO.Path.GetDirectoryName(Ipme.GetFileName());
			path = System.IO.Path.Combine(path, LOG_SUBDIR);

			// Because the folder is created here, GetValues also creates it as a side effect.
			if ( ! Directory.Exists(path) ) 
			{
				Directory.CreateDirectory(path);
			}
			return path;
		}

		LogPrefValues ILogPref.GetValues()
		{
			LogPrefValues rc;
			rc = new LogPrefValues();
			Hashtable hash = Ipme.GetAllOptions(SECTION);

			// A missing key gives null, which Convert.ToBoolean turns into false; otherwise the
			// text must be "True" or "False" in any case, so "1" throws FormatException.
			rc.gui = Convert.ToBoolean(hash[LOG_GUI] as string);
			rc.eal = Convert.ToBoolean(hash[LOG_EAL] as string);
			rc.eng = Convert.ToBoolean(hash[LOG_ENG] as string);
			rc.cpcom = Convert.ToBoolean(hash[LOG_CPC] as string);
			// Int16 caps these at 32767; a larger stored FileSize throws OverflowException, and a
			// missing value becomes 0.
			rc.NumFiles = Convert.ToInt16(hash[NUM_FILES] as string);
			rc.FileSize = Convert.ToInt16(hash[FILE_SIZE] as string);
			int ilev = Convert.ToInt32(hash[LOG_LEVEL] as string);
			// An undefined number leaves level at its default rather than throwing.
			if ( Enum.IsDefined(typeof(LogLevel), ilev) )
				rc.level = (LogLevel)ilev;
			rc.FilePath = GetLogPath();
			rc.RemoteIP = hash[REMOTE_IP] as string;
			rc.RemotePort = Convert.ToInt16(hash[REMOTE_PORT] as string);
			return rc;
		}

		void ILogPref.SetValues(LogPrefValues vts )
		{
			// bool.ToString writes "True" or "False", which the Convert.ToBoolean calls in
			// GetValues read back.
			Ipme.SetOption(SECTION + "/" + LOG_GUI, vts.gui.ToString(), true);
			Ipme.SetOption(SECTION + "/" + LOG_EAL, vts.eal.ToString(), true);
			Ipme.SetOption(SECTION + "/" + LOG_ENG, vts.eng.ToString(), true);
			Ipme.SetOption(SECTION + "/" + LOG_CPC, vts.cpcom.ToString(), true);
			Ipme.SetOptionInt(SECTION + "/" + NUM_FILES, vts.NumFiles, true);
			Ipme.SetOptionInt(SECTION + "/" + FILE_SIZE, vts.FileSize, true);
			Ipme.SetOptionInt(SECTION + "/" + LOG_LEVEL, (int)vts.level, true);
			Ipme.SetOption(SECTION + "/" + REMOTE_IP, vts.RemoteIP, true);
			Ipme.SetOptionInt(SECTION + "/" + REMOTE_PORT, vts.RemotePort, true);
		}

	}
}
