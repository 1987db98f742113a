/*
 * Stand-in for the few User32.dll calls the program makes. DrawAnimatedRects draws the window
 * animation of Windows; here there is no such animation, so it only answers that it is done.
 * Built as libUser32.so, which Mono loads for DllImport("User32.dll").
 */
typedef struct { int left, top, right, bottom; } RECT;

int DrawAnimatedRects(void *hwnd, int idAni, const RECT *from, const RECT *to)
{
	(void)hwnd; (void)idAni; (void)from; (void)to;
	return 1;
}
