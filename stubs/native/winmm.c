/*
 * Stand-in for the mixer calls of winmm.dll, the sound-card mixer of Windows. This machine has no
 * sound card the program could use, so the stand-in offers one card of its own, "Stand-in Sound
 * Card", with a playback line (speakers, fed by wave out) and a recording line (microphone, into
 * wave in). Mixers are opened and closed for real: a handle names its card until it is closed.
 * Built as libwinmm.so, which Mono loads for DllImport("winmm.dll").
 */
#include <string.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALHANDLE 5
#define MIXERR_INVALLINE 1024
#define MIXER_GETLINEINFOF_DESTINATION 0
#define TARGETTYPE_WAVEOUT 1
#define TARGETTYPE_WAVEIN 2
#define COMPONENTTYPE_DST_SPEAKERS 4
#define COMPONENTTYPE_DST_WAVEIN 7
#define HANDLE_BASE 0x1000
#define MAX_OPEN 64

typedef struct {
	short wMid, wPid;
	int vDriverVersion;
	char szPname[32];
	int fdwSupport;
	int cDestinations;
} MIXERCAPS;

typedef struct {
	int cbStruct, dwDestination, dwSource, dwLineID, fdwLine;
	void *dwUser;
	int dwComponentType, cChannels, cConnections, cControls;
	char szShortName[16];
	char szName[64];
	int dwType, dwDeviceID;
	short wMid, wPid;
	int vDriverVersion;
	char szPname[32];
} MIXERLINE;

static const char *cardName = "Stand-in Sound Card";
static int openHandles[MAX_OPEN];

/* A mixer ID is either the card's index or an open handle of it. */
static int cardOf(int idOrHandle)
{
	if (idOrHandle == 0) return 0;
	if (idOrHandle >= HANDLE_BASE && idOrHandle < HANDLE_BASE + MAX_OPEN && openHandles[idOrHandle - HANDLE_BASE])
		return 0;
	return -1;
}

int mixerGetNumDevs(void)
{
	return 1;
}

int mixerGetDevCapsA(int id, MIXERCAPS *caps, int size)
{
	(void)size;
	if (cardOf(id) < 0) return MMSYSERR_BADDEVICEID;
	memset(caps, 0, sizeof *caps);
	caps->vDriverVersion = 0x0100;
	strncpy(caps->szPname, cardName, sizeof caps->szPname - 1);
	caps->cDestinations = 2;
	return MMSYSERR_NOERROR;
}

int mixerGetDevCaps(int id, MIXERCAPS *caps, int size)
{
	return mixerGetDevCapsA(id, caps, size);
}

int mixerOpen(int *handle, int id, int callback, int instance, int flags)
{
	(void)callback; (void)instance; (void)flags;
	*handle = 0;
	if (cardOf(id) < 0) return MMSYSERR_BADDEVICEID;
	for (int i = 1; i < MAX_OPEN; i++) {
		if (!openHandles[i]) {
			openHandles[i] = 1;
			*handle = HANDLE_BASE + i;
			return MMSYSERR_NOERROR;
		}
	}
	return MMSYSERR_INVALHANDLE;
}

int mixerClose(int handle)
{
	if (handle < HANDLE_BASE + 1 || handle >= HANDLE_BASE + MAX_OPEN || !openHandles[handle - HANDLE_BASE])
		return MMSYSERR_INVALHANDLE;
	openHandles[handle - HANDLE_BASE] = 0;
	return MMSYSERR_NOERROR;
}

int mixerGetID(int handle, int *id, int flags)
{
	(void)flags;
	if (cardOf(handle) < 0) return MMSYSERR_INVALHANDLE;
	*id = 0;
	return MMSYSERR_NOERROR;
}

/* Describes destination 0 (speakers) or 1 (recording) of the card. */
int mixerGetLineInfoA(int handle, MIXERLINE *line, int flags)
{
	if (cardOf(handle) < 0) return MMSYSERR_INVALHANDLE;
	if (flags != MIXER_GETLINEINFOF_DESTINATION || line->dwDestination < 0 || line->dwDestination > 1)
		return MIXERR_INVALLINE;
	int playback = line->dwDestination == 0;
	line->dwSource = 0;
	line->dwLineID = line->dwDestination;
	line->fdwLine = 1;	/* active */
	line->dwComponentType = playback ? COMPONENTTYPE_DST_SPEAKERS : COMPONENTTYPE_DST_WAVEIN;
	line->cChannels = playback ? 2 : 1;
	line->cConnections = 1;
	line->cControls = 0;
	strncpy(line->szShortName, playback ? "Speakers" : "Recording", sizeof line->szShortName - 1);
	strncpy(line->szName, playback ? "Speakers" : "Recording Control", sizeof line->szName - 1);
	line->dwType = playback ? TARGETTYPE_WAVEOUT : TARGETTYPE_WAVEIN;
	line->dwDeviceID = 0;
	strncpy(line->szPname, cardName, sizeof line->szPname - 1);
	return MMSYSERR_NOERROR;
}

int mixerGetLineInfo(int handle, MIXERLINE *line, int flags)
{
	return mixerGetLineInfoA(handle, line, flags);
}
