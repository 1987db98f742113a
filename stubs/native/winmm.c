/*
 * Stand-in for the mixer calls of winmm.dll, the sound-card mixer of Windows. This machine has no
 * sound card the program could use, so the stand-in offers two cards of its own, "Stand-in Sound
 * Card" (index 0) and "Stand-in USB Audio" (index 1). Each has a playback line (speakers, fed by
 * wave out and the microphone) and a recording line (microphone, into wave in). On each card the
 * speakers and their two sources each have a mute switch, which keeps what it is set to. Mixers
 * are opened and closed for real: a handle names its card until it is closed.
 * Built as libwinmm.so, which Mono loads for DllImport("winmm.dll").
 */
#include <string.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALHANDLE 5
#define MIXERR_INVALLINE 1024
#define MIXERR_INVALCONTROL 1025
#define MIXER_GETLINEINFOF_DESTINATION 0
#define MIXER_GETLINEINFOF_SOURCE 1
#define MIXER_GETLINECONTROLSF_ONEBYID 1
#define MIXER_GETLINECONTROLSF_ONEBYTYPE 2
#define CONTROLTYPE_MUTE 0x20010002
#define TARGETTYPE_WAVEOUT 1
#define TARGETTYPE_WAVEIN 2
#define COMPONENTTYPE_DST_SPEAKERS 4
#define COMPONENTTYPE_DST_WAVEIN 7
#define COMPONENTTYPE_SRC_MICROPHONE 4099
#define COMPONENTTYPE_SRC_WAVEOUT 4104
#define HANDLE_BASE 0x1000
/* Windows sets no small limit on open mixer handles, so the table is large. */
#define MAX_OPEN 65536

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

typedef struct {
	int cbStruct, dwLineID, dwControl, cControls, cbmxctrl;
	void *pamxctrl;
} MIXERLINECONTROLS;

typedef struct {
	int cbStruct, dwControlID, dwControlType, fdwControl, cMultipleItems;
	char szShortName[16];
	char szName[64];
	int lMinimum, lMaximum, reserved1[4], cSteps, reserved2[5];
} MIXERCONTROL;

typedef struct {
	int cbStruct, dwControlID, cChannels, cMultipleItems, cbDetails;
	void *paDetails;
} MIXERCONTROLDETAILS;

static const char *cardNames[] = { "Stand-in Sound Card", "Stand-in USB Audio" };
#define NUM_CARDS ((int)(sizeof cardNames / sizeof cardNames[0]))
/* The card of each open handle plus one; 0 is a free slot. */
static int openHandles[MAX_OPEN];

/* A mixer ID is either the card's index or an open handle of it. */
static int cardOf(int idOrHandle)
{
	if (idOrHandle >= 0 && idOrHandle < NUM_CARDS) return idOrHandle;
	if (idOrHandle >= HANDLE_BASE && idOrHandle < HANDLE_BASE + MAX_OPEN && openHandles[idOrHandle - HANDLE_BASE])
		return openHandles[idOrHandle - HANDLE_BASE] - 1;
	return -1;
}

int mixerGetNumDevs(void)
{
	return NUM_CARDS;
}

int mixerGetDevCapsA(int id, MIXERCAPS *caps, int size)
{
	(void)size;
	int card = cardOf(id);
	if (card < 0) return MMSYSERR_BADDEVICEID;
	memset(caps, 0, sizeof *caps);
	caps->vDriverVersion = 0x0100;
	strncpy(caps->szPname, cardNames[card], sizeof caps->szPname - 1);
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
	int card = cardOf(id);
	if (card < 0) return MMSYSERR_BADDEVICEID;
	for (int i = 1; i < MAX_OPEN; i++) {
		if (!openHandles[i]) {
			openHandles[i] = card + 1;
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
	int card = cardOf(handle);
	if (card < 0) return MMSYSERR_INVALHANDLE;
	*id = card;
	return MMSYSERR_NOERROR;
}

/* The sources of each destination: wave out and the microphone feed the speakers, the microphone
 * feeds the recording line. A source's line ID is its number plus one, times 0x10000, plus its
 * destination's. */
static const int sourceTypes[2][2] = { { COMPONENTTYPE_SRC_WAVEOUT, COMPONENTTYPE_SRC_MICROPHONE }, { COMPONENTTYPE_SRC_MICROPHONE } };
static const int sourceCounts[2] = { 2, 1 };

/* The mute switches of each card, by control ID: the speakers' (line 0), wave out's (0x10000) and
 * the microphone's on the speakers (0x20000). */
static const int muteLines[] = { 0x00000, 0x10000, 0x20000 };
#define NUM_MUTES ((int)(sizeof muteLines / sizeof muteLines[0]))
static int muted[NUM_CARDS][NUM_MUTES];

/* Fills in a line of the card, active, with what the caller gives. */
static int describeLine(MIXERLINE *line, int card, int id, int componentType, int channels, int connections, int controls,
	const char *shortName, const char *name, int targetType)
{
	line->dwLineID = id;
	line->fdwLine = 1;	/* active */
	line->dwComponentType = componentType;
	line->cChannels = channels;
	line->cConnections = connections;
	line->cControls = controls;
	strncpy(line->szShortName, shortName, sizeof line->szShortName - 1);
	strncpy(line->szName, name, sizeof line->szName - 1);
	line->dwType = targetType;
	line->dwDeviceID = card;
	strncpy(line->szPname, cardNames[card], sizeof line->szPname - 1);
	return MMSYSERR_NOERROR;
}

static int sourceLineInfo(MIXERLINE *line, int card)
{
	int d = line->dwDestination, s = line->dwSource;
	if (d < 0 || d > 1 || s < 0 || s >= sourceCounts[d]) return MIXERR_INVALLINE;
	int mic = sourceTypes[d][s] == COMPONENTTYPE_SRC_MICROPHONE;
	int id = (s + 1) * 0x10000 + d, controls = 0;
	for (int c = 0; c < NUM_MUTES; c++)
		if (muteLines[c] == id) controls++;
	return describeLine(line, card, id, sourceTypes[d][s], mic ? 1 : 2, 0, controls,
		mic ? "Microphone" : "Wave", mic ? "Microphone" : "Wave", mic ? TARGETTYPE_WAVEIN : TARGETTYPE_WAVEOUT);
}

/* Describes destination 0 (speakers) or 1 (recording) of the card, or one of its sources. */
int mixerGetLineInfoA(int handle, MIXERLINE *line, int flags)
{
	int card = cardOf(handle);
	if (card < 0) return MMSYSERR_INVALHANDLE;
	if (flags == MIXER_GETLINEINFOF_SOURCE) return sourceLineInfo(line, card);
	if (flags != MIXER_GETLINEINFOF_DESTINATION || line->dwDestination < 0 || line->dwDestination > 1)
		return MIXERR_INVALLINE;
	int playback = line->dwDestination == 0;
	line->dwSource = 0;
	return describeLine(line, card, line->dwDestination, playback ? COMPONENTTYPE_DST_SPEAKERS : COMPONENTTYPE_DST_WAVEIN,
		playback ? 2 : 1, sourceCounts[line->dwDestination], playback ? 1 : 0,
		playback ? "Speakers" : "Recording", playback ? "Speakers" : "Recording Control", playback ? TARGETTYPE_WAVEOUT : TARGETTYPE_WAVEIN);
}

int mixerGetLineInfo(int handle, MIXERLINE *line, int flags)
{
	return mixerGetLineInfoA(handle, line, flags);
}

/* Finds a mute switch by its control ID (ONEBYID) or by the type on a line (ONEBYTYPE). */
int mixerGetLineControlsA(int handle, MIXERLINECONTROLS *controls, int flags)
{
	if (cardOf(handle) < 0) return MMSYSERR_INVALHANDLE;
	for (int c = 0; c < NUM_MUTES; c++) {
		int found = flags == MIXER_GETLINECONTROLSF_ONEBYID ? controls->dwControl == c
			: flags == MIXER_GETLINECONTROLSF_ONEBYTYPE && controls->dwControl == CONTROLTYPE_MUTE && controls->dwLineID == muteLines[c];
		if (!found) continue;
		MIXERCONTROL *control = controls->pamxctrl;
		memset(control, 0, sizeof *control);
		control->cbStruct = sizeof *control;
		control->dwControlID = c;
		control->dwControlType = CONTROLTYPE_MUTE;
		control->fdwControl = 1;	/* uniform: one value for all channels */
		strncpy(control->szShortName, "Mute", sizeof control->szShortName - 1);
		strncpy(control->szName, "Mute", sizeof control->szName - 1);
		control->lMaximum = 1;
		controls->dwLineID = muteLines[c];
		return MMSYSERR_NOERROR;
	}
	return MIXERR_INVALCONTROL;
}

/* Reads a mute switch: 1 when muted, 0 when not. */
int mixerGetControlDetailsA(int handle, MIXERCONTROLDETAILS *details, int flags)
{
	(void)flags;
	int card = cardOf(handle);
	if (card < 0) return MMSYSERR_INVALHANDLE;
	if (details->dwControlID < 0 || details->dwControlID >= NUM_MUTES) return MIXERR_INVALCONTROL;
	*(int *)details->paDetails = muted[card][details->dwControlID];
	return MMSYSERR_NOERROR;
}

/* Sets a mute switch: nonzero mutes. */
int mixerSetControlDetails(int handle, MIXERCONTROLDETAILS *details, int flags)
{
	(void)flags;
	int card = cardOf(handle);
	if (card < 0) return MMSYSERR_INVALHANDLE;
	if (details->dwControlID < 0 || details->dwControlID >= NUM_MUTES) return MIXERR_INVALCONTROL;
	muted[card][details->dwControlID] = *(int *)details->paDetails != 0;
	return MMSYSERR_NOERROR;
}
