/*
 * Creates a hidden native window and registers it through the Windows Terminal Services API for
 * session change messages of the current session. Each such message becomes a SessionChange event
 * on the WindowsSessionNotifier. The notifier builds its private listener in its constructor, and
 * the listener keeps a reference back to the notifier. WndProc calls OnSessionChange, which wraps
 * the session code from WParam in a WindowsSessionEventArgs. The notifier's Dispose, or else the
 * listener's finalizer, undoes the registration and destroys the window.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CallaTor.Win32
{
	/// <summary>
	/// A WindowsSessionNotifier receives session notification
	/// events from Windows.
	/// 
	/// Some Windows messaging services are available only after a 
	/// window is created. This class creates a hidden window and 
	/// uses it for this purpose.
	/// </summary>
	public class WindowsSessionNotifier : IDisposable
	{
		/// <summary>
		/// Receive notification about Windows Sessions.
		/// </summary>
		private sealed class WSNWindowListener : NativeWindow
		{
			/// <summary>
			/// Back-reference used by WndProc to raise the notifier's event.
			/// </summary>
			private WindowsSessionNotifier wsn;
			[DllImport("WtsApi32.dll")]
			private static extern bool WTSRegisterSessionNotification
				( IntPtr hWnd, int dwFlags );
			[DllImport("WtsApi32.dll")]
			private static extern bool WTSUnRegisterSessionNotification
				( IntPtr hWnd );
			/// <summary>
			/// Only NOTIFY_FOR_THIS_SESSION is passed, so messages are limited to the session the
			/// process runs in.
			/// </summary>
			private const int NOTIFY_FOR_ALL_SESSIONS = 1;
			private const int NOTIFY_FOR_THIS_SESSION = 0;


			[DllImport("infologwrapper.dll")]
			public static extern void LogMsg( LogErrEnum.ErrorLogType level, string msg );


			/// <summary>
			/// Constructor for WindowListener.
			/// </summary>
			/// <param name="owner">Owner WindowsSessionNotifier.</param>
			public WSNWindowListener(WindowsSessionNotifier owner) 
			{
				wsn = owner;
				// Create a basic window
				CreateParams cp = new CreateParams();
				// Mono's X11 layer needs a caption, even an empty one.
				cp.Caption = String.Empty;
				// A default CreateParams gives a plain window that is never shown; it exists only
				// to receive messages.
				CreateHandle( cp );
				// Registration needs a real handle, so a failed CreateHandle is caught here in
				// debug builds.
				System.Diagnostics.Debug.Assert( Handle != IntPtr.Zero );
				// Registration is attempted only from version 5.1 on, where the session API first
				// came; otherwise the window exists but receives no session messages.
				if (Environment.OSVersion.Version >= new Version(5, 1))
				{
					try
					{
						// The returned bool is not checked. A missing DLL or entry point is
						// written to the console and the log instead of failing construction.
						WTSRegisterSessionNotification( Handle, NOTIFY_FOR_THIS_SESSION );
					}
					catch( DllNotFoundException )
					{
						Console.WriteLine("WtsApi32.dll missing.");
						LogMsg( LogErrEnum.ErrorLogType.ERR, "WSNWindowListener(): WtsApi32.dll missing." );
					}
					catch( EntryPointNotFoundException )
					{
						Console.WriteLine("Foreign or corrupt WtsApi32.dll.");
						LogMsg( LogErrEnum.ErrorLogType.ERR, "WSNWindowListener(): Foreign or corrupt WtsApi32.dll." );
					}
				}
			}


			/// <summary>
			/// Destructor for WindowListener.
			/// </summary>
			~WSNWindowListener() 
			{
				Dispose();
			}

			/// <summary>
			/// Undoes the registration and destroys the window, on the thread that calls it.
			/// </summary>
			public void Dispose()
			{
				// Uses the same version test as the constructor, so unregistering is tried only
				// where registering was.
				if (Environment.OSVersion.Version >= new Version(5, 1))
				{
					try
					{
						WTSUnRegisterSessionNotification( Handle );
					}
					catch( DllNotFoundException )
					{
						Console.WriteLine("WtsApi32.dll missing.");
						LogMsg( LogErrEnum.ErrorLogType.ERR, "~WSNWindowListener(): WtsApi32.dll missing." );
					}
					catch( EntryPointNotFoundException )
					{
						Console.WriteLine("Foreign or corrupt WtsApi32.dll.");
						LogMsg( LogErrEnum.ErrorLogType.ERR, "~WSNWindowListener(): Foreign or corrupt WtsApi32.dll." );
					}
				}
				// The window is destroyed only after unregistering, because the unregister call
				// needs the handle. Mono cannot destroy a window from the finalizer thread; the
				// process is ending then, and the window goes with it.
				try
				{
					DestroyHandle();
				}
				catch( InvalidCastException )
				{
				}
				GC.SuppressFinalize( this );
			}

			/// <summary>
			/// WndProc - listen for session change notifications
			/// </summary>
			/// <param name="m">Message</param>
			protected override void WndProc(ref Message m) 
			{
				const int WM_WTSSESSION_CHANGE = 0x02B1;

				// WM_WTSSESSION_CHANGE carries the kind of change in WParam; other messages skip
				// this branch.
				if ( m.Msg == WM_WTSSESSION_CHANGE ) 
				{
					wsn.OnSessionChange( 
						(WindowsSessionEvent)m.WParam.ToInt32() 
						);
				}
				// Every message, session changes included, still goes to default processing.
				base.WndProc( ref m );
			}

		} // class WindowListener


		/// <summary>
		/// Keeps the listener, and with it the hidden window, alive as long as the notifier.
		/// </summary>
		private WSNWindowListener listener; 


		/// <summary>
		/// WindowsSessionNotifier constructor
		/// </summary>
		public WindowsSessionNotifier()
		{
			listener = new WSNWindowListener( this );
		}

		/// <summary>
		/// Releases the registration and the hidden window; call it on the thread that made the
		/// notifier.
		/// </summary>
		public void Dispose()
		{
			listener.Dispose();
		}

		/// <summary>
		/// Invoking SessionChange raises a session change event.
		/// </summary>
		public event WindowsSessionEventHandler SessionChange;

		/// <summary>
		/// Wraps the code in WindowsSessionEventArgs and raises SessionChange with the notifier as
		/// sender.
		/// </summary>
		protected void OnSessionChange( WindowsSessionEvent wse ) 
		{
			// We could just use Invoke, but this extra function lets us
			// raise the event from inside the WindowListener.
			if ( SessionChange != null )
				SessionChange( this, new WindowsSessionEventArgs( wse ) );
		}
	} // class WindowsSessionNotifier

	/// <summary>
	/// An EventArgs subclass for sending information about window session events
	/// </summary>
	public class WindowsSessionEventArgs : EventArgs
	{

		/// <summary>
		/// Session event
		/// </summary>
		protected WindowsSessionEvent sessionEvent;

		/// <summary>
		/// Session event
		/// </summary>
		public WindowsSessionEvent SessionEvent
		{
			get
			{
				return sessionEvent;
			}
		}

		/// <summary>
		/// WindowsSessionEventArgs constructor
		/// </summary>
		/// <param name="wse">The session event received</param>
		public WindowsSessionEventArgs( WindowsSessionEvent wse )
		{
			// The event code is fixed at construction; SessionEvent only reads it.
			sessionEvent = wse;
		}

	} // class WindowsSessionEventArgs
}
