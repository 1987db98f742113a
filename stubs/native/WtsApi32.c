/*
 * Stand-in for the two WtsApi32.dll calls of the session notifier. Windows posts a window that
 * registers here a message when the session is locked, unlocked or ended; this machine has no such
 * session manager, so a registration is kept per window, is accepted, and no message ever comes.
 * Built as libWtsApi32.so, which Mono loads for DllImport("WtsApi32.dll").
 */
#define MAX_WINDOWS 16

static void *registered[MAX_WINDOWS];

int WTSRegisterSessionNotification(void *hwnd, int flags)
{
	(void)flags;
	for (int i = 0; i < MAX_WINDOWS; i++)
		if (registered[i] == 0 || registered[i] == hwnd) { registered[i] = hwnd; return 1; }
	return 0;
}

int WTSUnRegisterSessionNotification(void *hwnd)
{
	for (int i = 0; i < MAX_WINDOWS; i++)
		if (registered[i] == hwnd) { registered[i] = 0; return 1; }
	return 0;
}
