/*
 * Stand-in for infologwrapper.dll, the program's logger. LogMsg(level, msg) writes one line with
 * the level's name to standard error. Built as libinfologwrapper.so, which Mono loads for
 * DllImport("infologwrapper.dll").
 */
#include <stdio.h>

static const char *level_names[] = { "ERR", "WRN", "UP", "DWN", "DBG" };

void LogMsg(int level, const char *msg)
{
	const char *name = (level >= 0 && level < 5) ? level_names[level] : "???";
	fprintf(stderr, "[%s] %s\n", name, msg ? msg : "");
	fflush(stderr);
}
