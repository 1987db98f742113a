/*
 * Stand-in for the few User32.dll calls the program makes. DrawAnimatedRects draws the window
 * animation of Windows; here there is no such animation, so it only answers that it is done.
 * SystemParametersInfo keeps the one setting the program changes, whether the screen saver is
 * active, and answers it when asked. Built as libUser32.so, which Mono loads for
 * DllImport("User32.dll").
 */
#define SPI_GETSCREENSAVEACTIVE 16
#define SPI_SETSCREENSAVEACTIVE 17

typedef struct { int left, top, right, bottom; } RECT;

static int screenSaverActive = 1;

int DrawAnimatedRects(void *hwnd, int idAni, const RECT *from, const RECT *to)
{
	(void)hwnd; (void)idAni; (void)from; (void)to;
	return 1;
}

int SystemParametersInfo(unsigned int action, unsigned int param, void *pvParam, unsigned int winIni)
{
	(void)winIni;
	switch (action) {
	case SPI_SETSCREENSAVEACTIVE:
		screenSaverActive = param != 0;
		return 1;
	case SPI_GETSCREENSAVEACTIVE:
		if (pvParam == 0) return 0;
		*(int *)pvParam = screenSaverActive;
		return 1;
	default:
		return 0;
	}
}
