/*
 * Holds two independent flags for the USB headset, whether it is connected and whether it is
 * active, with no logic linking them.
 */
namespace CallaTor.SoftPhone.GUI
{
	public class AudioDeviceSnapshot
	{
		private bool plantronicsCS50USBConnected;
		private bool plantronicsCS50USBActive;

		public AudioDeviceSnapshot()
		{
		}

		public bool PlantronicsCS50USBConnected 
		{ 
			get{ return plantronicsCS50USBConnected; }
			set{ plantronicsCS50USBConnected = value; }
		}

		public bool PlantronicsCS50USBActive
		{ 
			get{ return plantronicsCS50USBActive; }
			set{ plantronicsCS50USBActive = value; }
		}
	}
}
