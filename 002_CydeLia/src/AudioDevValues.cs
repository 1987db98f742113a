/*
 * Holds two device strings, Primary and Headset, and a flag for whether the headset is active.
 */
namespace CydeLia
{
	/// <summary>
	/// AudioDevValues
	/// </summary>
	public struct AudioDevValues
	{
        public string Primary;
        public string Headset;
        public bool IsHeadsetActive;
	}
}
