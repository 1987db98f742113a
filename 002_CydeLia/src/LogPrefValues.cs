/*
 * Defines the log level choice and the LogPrefValues struct, which holds four on/off flags, a file
 * count and size, the file path, and a remote IP and port.
 */
using System;

namespace CydeLia
{
    /// <summary>
	/// Set the log level required for the dispring window.  bit 0 is error, bit 1 is warning, bit 2 is debug
	/// bit 3 is up and bit 4 is down
	/// </summary>
	public enum LogLevel
	{
		/// <summary>
		/// These numbers differ from ErrorLogType, where DBG is 4 and UP is 2, so convert between
		/// the two by name rather than by cast.
		/// </summary>
		Err 					= 0, 		//ERR_LOG_LEVEL			
		Warn					= 1, 		// WRN_LOG_LEVEL			
		Debug					= 2, 		// DBG_LOG_LEVEL			
		Ups					= 3, 		// UP_LOG_LEVEL		
		Downs					= 4, 		// DWN_LOG_LEVEL		
		All						= 5 		// ALL_LOG_LEVEL			
	}

	/// <summary>
	/// LogPrefValues struct.
	/// </summary>
	public struct LogPrefValues
	{
        public bool gui;
        public bool eng;
        public bool eal;
        public bool cpcom;
        public Int16 NumFiles;
        public Int16 FileSize;
        public LogLevel level;
        public string FilePath;
        public string RemoteIP;
        public Int16 RemotePort;
	}




}
