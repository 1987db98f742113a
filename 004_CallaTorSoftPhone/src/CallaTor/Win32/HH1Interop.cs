/*
 * Opens a topic of a compiled HTML help file (.chm) through Windows HTML Help (hhctrl.ocx).
 * Where HTML Help is missing the call throws, and every caller catches that; under Mono the
 * stand-in stubs/native/hhctrl.c answers instead.
 */
using System;
using System.Runtime.InteropServices;

namespace CallaTor.Win32
{
	public class HH1Interop
	{
		private const uint HH_HELP_CONTEXT = 0x000F;

		[DllImport("hhctrl.ocx", CharSet = CharSet.Auto)]
		private static extern IntPtr HtmlHelp(IntPtr hwndCaller, string pszFile, uint uCommand, IntPtr dwData);

		/// <summary>Shows the topic with the given context ID of the help file.</summary>
		public static IntPtr HtmlHelp_HelpContext(int hwndCaller, string file, uint contextID)
		{
			return HtmlHelp(new IntPtr(hwndCaller), file, HH_HELP_CONTEXT, new IntPtr(contextID));
		}
	}
}
