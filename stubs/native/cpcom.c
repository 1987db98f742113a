/*
 * Stand-in for cpcom, the native telephony core that 001_EAL drives. Only the calls that a job
 * makes are here: creating the core, taking its media manager, restarting the voice and RTP stacks
 * with the media on or off (the audio diagnostics switch), and releasing the core. The media
 * manager keeps the state it is given in its first byte; each call is written to standard error.
 * Built as libcpcom.so; EAL.dll.config maps the core's mangled C++ names to these functions.
 */
#include <stdbool.h>
#include <stdio.h>
#include <stdlib.h>

typedef struct {
	bool mediaEnabled;
} MediaManager;

typedef struct {
	MediaManager media;
} ITPcore;

ITPcore *_ITPcore_GetControllerObject(void)
{
	ITPcore *core = calloc(1, sizeof(ITPcore));
	fprintf(stderr, "cpcom: core %p created\n", (void *)core);
	return core;
}

/* ???0MediaManager@cpcom@@QAE@PAUITPcore@2@@Z: the core's media manager. */
MediaManager *MediaManager_Get(ITPcore *core)
{
	fprintf(stderr, "cpcom: media manager %p of core %p\n", (void *)&core->media, (void *)core);
	return &core->media;
}

/* ?RestartVoiceAndRtpStacks@MediaManager@cpcom@@QAEX_N@Z */
void MediaManager_RestartVoiceAndRtpStacks(MediaManager *media, bool enabled)
{
	media->mediaEnabled = enabled;
	fprintf(stderr, "cpcom: RestartVoiceAndRtpStacks(%s) on media manager %p\n", enabled ? "true" : "false", (void *)media);
}

/* ?Delete@ITPcore@cpcom@@QAEXXZ */
void ITPcore_Delete(ITPcore *core)
{
	fprintf(stderr, "cpcom: core %p released\n", (void *)core);
	free(core);
}
