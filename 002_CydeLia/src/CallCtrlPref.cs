/*
 * Maps call-control server settings between the preference XML and a CallCtrlValues record, for a
 * primary and a secondary server section. Reads call GetAllOptions to pull every child element of
 * a section into a name-to-text table, then convert the known names. Writes build the same table
 * and push each entry back as section + "/" + name, with creation allowed. IsDefault reads the
 * device ID on its own. Every call goes through Ipme, so a constructor or SetPrefManager must
 * first supply a manager that implements IPrefManagerEx and is already open.
 */
using System;
using System.Collections;

namespace CydeLia
{
	/*! \brief Manage call control preferences.
	* Implements generic preference interface to access
	* a register number and device name to the SVP / CCM network.
	*/
	public class CallCtrlPref : ICallCtrlPref
	{
		public const string PRIMARY_SECTION = "Config/Phone/CallControl/PrimaryServer";
		public const string SECONDARY_SECTION = "Config/Phone/CallControl/SecondaryServer";

		public const string TCP_PORT  = "TCP_port";
		public const string UDP_PORT  = "UDP_port";
		public const string KEEPALIVE_TIMEOUT  = "KeepaliveTimeout";
		public const string CONNECT_TIMEOUT  = "ConnectTimeout";
		public const string MAX_ATT  = "MaxAttempts";
		public const string IP_ADDR   = "IP";
		public const string DEVID_KEY = "Config/Phone/DeviceID";
		public const string DEFAULT_DEVID_VAL = "000000000000";
		public const string INVALID_FF_DEVID_VAL = "FFFFFFFFFFFF";

		private IPrefManagerEx Ipme;

		public CallCtrlPref()
		{
		}

		public CallCtrlPref( IPrefManager ipm ) : this()
		{
			// An IPrefManager that does not also implement IPrefManagerEx becomes null here, and
			// every later read or write then fails on the null field.
			IPrefManagerEx ipme = ipm as IPrefManagerEx;
			(this as ICallCtrlPref).SetPrefManager(ipme);
		}

		public CallCtrlPref( IPrefManagerEx ipme ) : this()
		{
			(this as ICallCtrlPref).SetPrefManager(ipme);
		}

		CallCtrlValues ICallCtrlPref.GetValues()
		{
			return GetValues(PRIMARY_SECTION);
		}

		CallCtrlValues ICallCtrlPref.GetPrimaryValues()
		{
			return GetValues(PRIMARY_SECTION);
		}

		CallCtrlValues ICallCtrlPref.GetSecondaryValues() 
		{
			return GetValues(SECONDARY_SECTION);
		}

		private CallCtrlValues GetValues(string section)
		{
			CallCtrlValues rc;
			rc = new CallCtrlValues();
			// Keys are element names under the first node matching the section path; if two
			// siblings share a name, only the first one's text is kept. On a closed manager this
			// returns null and the ContainsKey below throws.
			Hashtable hash = Ipme.GetAllOptions(section);
			string val = string.Empty;
			// step thru the generic settings and convert to property-like vars
			if ( hash.ContainsKey(TCP_PORT) )
			{
				val = hash[TCP_PORT] as string;
				// Parsed as base 10 into 16 bits, so "5060" gives 5060 while "70000" throws
				// OverflowException; a missing element leaves the field at its default.
				rc.tcp_port = Convert.ToUInt16(val, 10);
			}

			val = string.Empty;
			if ( hash.ContainsKey(UDP_PORT) )
			{
				val = hash[UDP_PORT] as string;
				rc.udp_port = Convert.ToUInt16(val, 10);
			}

			val = string.Empty;
			if (hash.ContainsKey(KEEPALIVE_TIMEOUT))
			{
				val=hash[KEEPALIVE_TIMEOUT] as string;
				rc.keepalive_tmout = Convert.ToUInt16(val, 10);
			}
			val = string.Empty;
			if (hash.ContainsKey(CONNECT_TIMEOUT))
			{
				val=hash[CONNECT_TIMEOUT] as string;
				rc.connect_timeout = Convert.ToUInt16(val, 10);
			}
			// A missing IP element yields an empty string rather than null.
			rc.ip_addr = string.Empty;
			if ( hash.ContainsKey(IP_ADDR) )
				rc.ip_addr = hash[IP_ADDR] as string;
			return rc;
		}

		void ICallCtrlPref.SetValues(CallCtrlValues _val)
		{
			SetValues( PRIMARY_SECTION, _val );
		}

		void ICallCtrlPref.SetPrimaryValues(CallCtrlValues _val)
		{
			SetValues( PRIMARY_SECTION, _val );
		}

		void ICallCtrlPref.SetSecondaryValues(CallCtrlValues _val)
		{
			SetValues( SECONDARY_SECTION, _val );
		}

		private void SetValues(string section, CallCtrlValues _val)
		{
			Hashtable hash = new Hashtable();
			hash.Add( IP_ADDR,   _val.ip_addr );
			hash.Add( TCP_PORT,  _val.tcp_port.ToString() );
			hash.Add( UDP_PORT,  _val.udp_port.ToString() );
			hash.Add( KEEPALIVE_TIMEOUT, _val.keepalive_tmout.ToString() );
			hash.Add( CONNECT_TIMEOUT, _val.connect_timeout.ToString() );

			// now write the params out to the preference file
			foreach ( string key in hash.Keys )
			{
				string xkey = section + "/" + key;
				Ipme.SetOption( xkey, hash[key] as string, true);
			}
		}

		/// <summary>@brief Determine if the number in the config file is the default
		/// (otherwise considered invalid) Device ID..
		/// @return true if the preference file has the same value as DEFAULT_DEVID_VAL.</summary>
		bool ICallCtrlPref.IsDefault() 
		{
			// With no DeviceID element, GetFirstOption with a null default returns null without
			// creating one, and the ID counts as default.
			bool isDef = true;
			string devId = Ipme.GetFirstOption(DEVID_KEY, null);
			if ( devId != null ) 
			{
				// The comparison ignores case, so "ffffffffffff" counts as the all-F value just as
				// "FFFFFFFFFFFF" does.
				isDef = (string.Compare(devId, DEFAULT_DEVID_VAL, true) == 0) ? true : false;
				if ( ! isDef ) 
					isDef = (string.Compare(devId, INVALID_FF_DEVID_VAL, true) == 0) ? true : false;
			}
			return isDef;
		}

		void ICallCtrlPref.SetPrefManager(IPrefManager ip )
		{
			this.Ipme = ip as IPrefManagerEx;
		}
	}
}
