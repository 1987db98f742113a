/*
 * Event data for endpoint details, configuration sets, configured state, progress, rejected
 * parameters and audio devices; each class copies its constructor arguments into private fields
 * read through getters, and the two empty Bad classes signal only by their type.
 */
using System;

namespace CallaTor.SoftPhone.Communication
{
	#region EventArgs
	public class EndpointEventArgs : EventArgs
	{
		private string type;
		private string mode;
		private string firmware;
		private string dsp;

		public string Type		{get {return type;} }
		public string Mode		{get {return mode;} }
		public string Firmware	{get {return firmware;} }
		public string DSP		{get {return dsp;} }

		/// <summary>
		/// All four strings are stored as given, and null is accepted.
		/// </summary>
		public EndpointEventArgs(string type, string mode, string firmware, string dsp)
		{
			this.type = type;
			this.mode = mode;
			this.firmware = firmware;
			this.dsp = dsp;
		}
	}

	public class ConfigEventArgs : EventArgs
	{
		/// <summary>
		/// The array reference is kept, not copied, so changes made by the sender or by any handler
		/// are seen by all.
		/// </summary>
		private ConfigElement[] configElements;
		public ConfigElement[] ConfigElements
		{
			get {return configElements;}
		}

		public ConfigEventArgs(ConfigElement[] configElements)
		{
			this.configElements = configElements;
		}
	}

	public class IsConfiguredEventArgs : EventArgs
	{
		private bool isConfigured;

		public bool IsConfigured
		{
			get {return isConfigured;}
		}

		public IsConfiguredEventArgs(bool configured)
		{
			isConfigured = configured;
		}
	}

	public class ProgressEventArgs : EventArgs
	{
		private string status;
		private int percentComplete;
		private string info;
		private string contextID;

		public string Status          {get{return status;}}
		public int    PercentComplete {get{return percentComplete;}}
		public string Info            {get{return info;}}
		public string ContextID       {get{return contextID;}}

		/// <summary>
		/// pctComplete is stored without a range check, so this class alone does not ensure a value
		/// from 0 to 100.
		/// </summary>
		public ProgressEventArgs(string status, int pctComplete, string info, string contextID)
		{
			this.status = status;
			this.percentComplete = pctComplete;
			this.info = info;
			this.contextID = contextID;
		}
	}

	public class BadSetConfigEventArgs : EventArgs
	{
		private string parmId;

		public string ParmId
		{
			get {return parmId;}
		}

		public BadSetConfigEventArgs(string parmId)
		{
			this.parmId = parmId;
		}
	}

	/// <summary>
	/// Has no fields, so handlers learn only that the event occurred.
	/// </summary>
	public class BadGetStatusEventArgs : EventArgs
	{
	}

	public class BadDbgInfoEventArgs : EventArgs
	{
	}

	public class AudioDeviceEventArgs : System.EventArgs
	{
		private string primaryName;
		private string headsetName;
		private bool headsetActive;

		public string PrimaryName       {get{return primaryName;}}
		public string HeadsetName       {get{return headsetName;}}
		public bool   HeadsetActive     {get{return headsetActive;}}

		/// <summary>
		/// Stores both names and the active flag as given, without null checks.
		/// </summary>
		public AudioDeviceEventArgs(string primaryName, string headsetName, bool headsetActive)
		{
			this.primaryName = primaryName;
			this.headsetName = headsetName;
			this.headsetActive = headsetActive;
		}
	}
	#endregion
}
