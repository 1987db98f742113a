/*
 * Stand-in for GIPSLibWrapper.dll, the voice engine the program uses to list, choose and test its
 * sound devices. This machine has no sound device the program could use, so the engine offers the
 * two sound cards of the winmm stand-in, "Stand-in Sound Card" and "Stand-in USB Audio", as its
 * playout and its recording devices, under the same names and in the same order, so that the
 * mixer's and the engine's indexes agree. It makes no sound: it keeps what it is told and answers
 * from that. Opening and closing pair up (closing what is not open is an error); the volumes are
 * kept (0-255); the output and input levels (0-9) follow the volume while playout or the level
 * check runs, and are 0 otherwise; a recording keeps how long it ran, and playing it back as the
 * microphone lasts that long. Functions answer 0 on success and -1 on an error. Built as
 * libGIPSLibWrapper.so, which Mono loads for DllImport("GIPSLibWrapper.dll").
 */
#include <string.h>
#include <time.h>

#define MAX_VOLUME 255
#define MAX_LEVEL 9

static const char *deviceNames[] = { "Stand-in Sound Card", "Stand-in USB Audio" };
#define NUM_PLAYOUT ((int)(sizeof deviceNames / sizeof deviceNames[0]))
#define NUM_RECORDING NUM_PLAYOUT

static int openWithChannel, openWithNoChannel;
static int inDevice, outDevice;
static int speakerVolume = MAX_VOLUME / 2, micVolume = MAX_VOLUME / 2;
static int speakerCheck, sendPlayout, sendPlayoutListen, micLevelCheck;
static int recording, playingAsMic;
static double recordStart, recordLength, playEnd;

static double now(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec + ts.tv_nsec / 1e9;
}

static int closeOne(int *count)
{
	if (*count == 0) return -1;
	(*count)--;
	return 0;
}

int InitVE(void) { openWithChannel++; return 0; }
int CloseVE(void) { return closeOne(&openWithChannel); }
int InitVEWithNoChannel(void) { openWithNoChannel++; return 0; }
int CloseVEWithNoChannel(void) { return closeOne(&openWithNoChannel); }

int GetNumDevsPlayout(void) { return NUM_PLAYOUT; }
int GetNumDevsRecording(void) { return NUM_RECORDING; }

static int copyName(int index, int count, char *buf, int len)
{
	if (index < 0 || index >= count || buf == 0 || len < 1) return -1;
	strncpy(buf, deviceNames[index], len - 1);
	buf[len - 1] = '\0';
	return 0;
}

int GetPlayoutDevName(int index, char *buf, int len) { return copyName(index, NUM_PLAYOUT, buf, len); }
int GetRecordingDevName(int index, char *buf, int len) { return copyName(index, NUM_RECORDING, buf, len); }

int SetSoundDevicesByID(int in, int out)
{
	if (in < 0 || in >= NUM_RECORDING || out < 0 || out >= NUM_PLAYOUT) return -1;
	inDevice = in;
	outDevice = out;
	return 0;
}

/* Nonzero arguments ask whether a playout or a recording device is there. */
int IsAudioAvail(int playout, int record)
{
	return (!playout || NUM_PLAYOUT > 0) && (!record || NUM_RECORDING > 0);
}

static int setVolume(int *volume, int level)
{
	if (level < 0 || level > MAX_VOLUME) return -1;
	*volume = level;
	return 0;
}

int SetSpeakerVolume(int level) { return setVolume(&speakerVolume, level); }
int GetSpeakerVolume(void) { return speakerVolume; }
int SetMicVolume(int level) { return setVolume(&micVolume, level); }
int GetMicVolume(void) { return micVolume; }

/* The test sound on the speaker. */
void OnSpeakerCheck(void) { speakerCheck = 1; }
void OnSpeakerOff(void) { speakerCheck = 0; }

int StartSendPlayout(void) { sendPlayout = 1; return 0; }
int StopSendPlayout(void) { sendPlayout = 0; return 0; }
/* Plays the microphone back on the speaker. */
int StartSendPlayoutListen(void) { sendPlayoutListen = 1; return 0; }
int StopSendPlayoutListen(void) { sendPlayoutListen = 0; return 0; }

int StartMicInputLevelCheck(void) { micLevelCheck = 1; return 0; }
int StopMicInputLevelCheck(void) { micLevelCheck = 0; return 0; }

int IsPlayingFileAsMic(void)
{
	if (playingAsMic && now() >= playEnd) playingAsMic = 0;
	return playingAsMic;
}

int GetOutputLevel(void)
{
	if (!(speakerCheck || sendPlayout || sendPlayoutListen)) return 0;
	return speakerVolume * MAX_LEVEL / MAX_VOLUME;
}

int GetInputLevel(void)
{
	if (!(micLevelCheck || IsPlayingFileAsMic())) return 0;
	return micVolume * MAX_LEVEL / MAX_VOLUME;
}

int StartRecordingMic(void)
{
	recording = 1;
	recordStart = now();
	return 0;
}

/* Keeps how long the recording ran; stopping when nothing records keeps the last one. */
int StopRecordingMic(void)
{
	if (!recording) return -1;
	recording = 0;
	recordLength = now() - recordStart;
	return 0;
}

int PlayPCMAsMic(void)
{
	if (recordLength <= 0) return -1;
	playingAsMic = 1;
	playEnd = now() + recordLength;
	return 0;
}

int StopPlayingFileAsMic(void)
{
	int wasPlaying = IsPlayingFileAsMic();
	playingAsMic = 0;
	return wasPlaying ? 0 : -1;
}
