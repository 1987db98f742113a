/*
 * The program's start: runs the main window (in demo mode with the argument GUIonly), and shows
 * UnhandledExceptionCatcher for any exception that nothing else catches, on the interface thread
 * or on another thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CallaTor.SoftPhone.GUI;

namespace CallaTor.SoftPhone
{
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) { ShowUnhandled(e.Exception); };
			AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs e) { ShowUnhandled(e.ExceptionObject); };

			MainForm main = new MainForm();
			if (Array.IndexOf(args, "GUIonly") >= 0) main.StartDemo();
			Application.Run(main);
			// Finalizers of what the window left behind run now, while the console is still
			// open; Mono closes it before its own last run of finalizers.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Shows the details in the catcher dialog, then ends the program.
		/// </summary>
		private static void ShowUnhandled(object exception)
		{
			using (UnhandledExceptionCatcher catcher = new UnhandledExceptionCatcher(exception.ToString()))
			{
				catcher.ShowDialog();
			}
			Environment.Exit(1);
		}
	}
}
