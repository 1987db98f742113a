/*
 * Stand-in for Kernel32.dll's SetThreadExecutionState, which keeps Windows from sleeping while the
 * program asks it to. Here it keeps the requested state and answers the one before, as Windows
 * does. Built as libKernel32.so, which Mono loads for DllImport("Kernel32.dll").
 */
static unsigned int executionState = 0x80000000u;	/* ES_CONTINUOUS */

unsigned int SetThreadExecutionState(unsigned int state)
{
	unsigned int previous = executionState;
	executionState = state;
	return previous;
}
