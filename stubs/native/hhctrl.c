/*
 * Stand-in for the HtmlHelp call of Windows HTML Help (hhctrl.ocx), the viewer that opens a topic
 * of the .chm help file. This machine has no such viewer: a request for a topic by context ID
 * (HH_HELP_CONTEXT) is written to standard error with the help file and the ID, and answered with
 * a window handle of its own; it opens no file and draws nothing. Any other command returns 0, as
 * HTML Help does for a call it cannot carry out. Built as libhhctrl.so, mapped for hhctrl.ocx in
 * CallaTorSoftPhone.exe.config; under Mono the file name arrives as UTF-8.
 */
#include <stdio.h>
#include <stdint.h>

#define HH_HELP_CONTEXT 0x0F

static int viewerWindow;

void *HtmlHelp(void *hwndCaller, const char *file, unsigned int command, uintptr_t data)
{
	(void)hwndCaller;
	if (command != HH_HELP_CONTEXT)
		return 0;
	fprintf(stderr, "HtmlHelp: %s, context %lu\n", file ? file : "(no file)", (unsigned long)data);
	fflush(stderr);
	return &viewerWindow;
}
