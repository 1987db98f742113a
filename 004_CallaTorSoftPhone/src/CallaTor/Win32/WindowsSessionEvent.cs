/*
 * The kinds of session change that Windows reports in WM_WTSSESSION_CHANGE's WParam, and the
 * handler type of WindowsSessionNotifier.SessionChange.
 */
namespace CallaTor.Win32
{
	/// <summary>
	/// Values are the WTS_* codes, so WndProc casts WParam straight to this type.
	/// </summary>
	public enum WindowsSessionEvent
	{
		ConsoleConnect = 1,
		ConsoleDisconnect = 2,
		RemoteConnect = 3,
		RemoteDisconnect = 4,
		SessionLogon = 5,
		SessionLogoff = 6,
		SessionLock = 7,
		SessionUnlock = 8,
		SessionRemoteControl = 9
	}

	public delegate void WindowsSessionEventHandler( object sender, WindowsSessionEventArgs e );
}
