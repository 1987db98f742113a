/*
 * Declares reading and writing of AudioDevValues settings, with a preference manager supplied
 * through SetPrefManager.
 */
namespace CydeLia
{
	/// <summary>
	/// IAudioDev interface.
	/// </summary>
	public interface IAudioDev
	{
        AudioDevValues GetValues();
        void SetValues(AudioDevValues values2Set);
        void SetPrefManager(IPrefManager ip);
	}
}
