/*
 * The component types of the mixer lines that the selected sound card's record looks for, as a
 * mixer line's dwComponentType gives them: the speakers destination, and the wave-out and
 * microphone sources that feed it.
 */
namespace CallaTor.Win32
{
	public static class MixerLineType
	{
		public const int SpeakersDestination = AudioMixerHelper.MIXERLINE_COMPONENTTYPE_DST_SPEAKERS;
		public const int WaveOutSource = AudioMixerHelper.MIXERLINE_COMPONENTTYPE_SRC_WAVEOUT;
		public const int MicrophoneSource = AudioMixerHelper.MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE;
	}
}
