/*
 * Stores the primary and headset audio device names and the headset-active flag under
 * Config/AudioDev. It reads them as a name-to-text table from GetAllOptions and writes each back
 * with creation allowed. The manager passed in must implement IPrefManagerEx and be open.
 */
using System;

using System.Collections;

namespace CydeLia
{

	public class AudioDev : IAudioDev
	{
		public const string SECTION = "Config/AudioDev";
		public const string PRIM = "Primary";
		public const string HEADS = "Headset";
		public const string ACTIVE = "HeadsetIsActive";
		private IPrefManagerEx Ipme;

		public AudioDev()
		{
		}

		public AudioDev( IPrefManager ipm ) : this()
		{
			IPrefManagerEx ipme = ipm as IPrefManagerEx;
			(this as IAudioDev).SetPrefManager(ipme);
		}

		AudioDevValues IAudioDev.GetValues()
		{
			AudioDevValues rc;
			rc = new AudioDevValues();
			Hashtable hash = Ipme.GetAllOptions(SECTION);
			if ( hash.ContainsKey(PRIM) )
				rc.Primary = hash[PRIM] as string;
			if ( hash.ContainsKey(HEADS) )
				rc.Headset = hash[HEADS] as string;
			if ( hash.ContainsKey(ACTIVE) ) 
			{
				string sactive = hash[ACTIVE] as string;
				int iactive;
				// Accepts either an integer, where "0" is false and any other number such as "2"
				// is true, or the "True"/"False" text that SetValues writes; other text throws
				// FormatException.
				rc.IsHeadsetActive = int.TryParse(sactive, out iactive) ? iactive != 0 : Convert.ToBoolean(sactive);
			}
			return rc;
		}

		void IAudioDev.SetValues( AudioDevValues vals )
		{
			Hashtable hash = new Hashtable();
			hash.Add( PRIM, vals.Primary );
			hash.Add( HEADS, vals.Headset );
			hash.Add( ACTIVE, vals.IsHeadsetActive.ToString() );
			// Missing elements are created in Hashtable enumeration order, which is not the order
			// of the Add calls.
			foreach ( string key in hash.Keys )
			{
				string xkey = SECTION + "/" + key;
				Ipme.SetOption(xkey, hash[key] as string, true);
			}
		}

		void IAudioDev.SetPrefManager(IPrefManager ip )
		{
			this.Ipme = ip as IPrefManagerEx;
		}
	}
}
