/*
 * Window tasks of the tray: the animated rectangle that shows a window going into the tray or
 * coming out of it (User32's DrawAnimatedRects), and showing a window again without activating
 * it. Also keeps the PC from sleeping while the program runs, if the user wants that (Kernel32's
 * SetThreadExecutionState).
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CallaTor.Win32
{
	public class WindowHelper
	{
		private const int IDANI_CAPTION = 3;
		private const uint ES_CONTINUOUS = 0x80000000;
		private const uint ES_SYSTEM_REQUIRED = 0x00000001;

		[StructLayout(LayoutKind.Sequential)]
		private struct RECT
		{
			public int Left, Top, Right, Bottom;

			public RECT(Rectangle r)
			{
				Left = r.Left; Top = r.Top; Right = r.Right; Bottom = r.Bottom;
			}
		}

		[DllImport("User32.dll")]
		private static extern bool DrawAnimatedRects(IntPtr hwnd, int idAni, ref RECT lprcFrom, ref RECT lprcTo);

		[DllImport("Kernel32.dll")]
		private static extern uint SetThreadExecutionState(uint esFlags);

		/// <summary>The notification area: the corner at the bottom right of the working area.</summary>
		private static Rectangle TrayArea(Form form)
		{
			Rectangle area = Screen.GetWorkingArea(form);
			return new Rectangle(area.Right - 32, area.Bottom - 16, 16, 16);
		}

		public static void AnimateToTray(Form form)
		{
			RECT from = new RECT(form.Bounds), to = new RECT(TrayArea(form));
			DrawAnimatedRects(form.Handle, IDANI_CAPTION, ref from, ref to);
		}

		public static void AnimateFromTray(Form form)
		{
			RECT from = new RECT(TrayArea(form)), to = new RECT(form.Bounds);
			DrawAnimatedRects(form.Handle, IDANI_CAPTION, ref from, ref to);
		}

		/// <summary>Shows the window of the handle again, as it was before it was hidden.</summary>
		public static void UnhideWindowNA(IntPtr handle)
		{
			Control window = Control.FromHandle(handle);
			if (window != null)
				window.Visible = true;
		}

		/// <summary>Keeps the PC from going to sleep until AllowPCToHibernate.</summary>
		public static void DoNotAllowPCToHibernate()
		{
			SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED);
		}

		public static void AllowPCToHibernate()
		{
			SetThreadExecutionState(ES_CONTINUOUS);
		}
	}
}
