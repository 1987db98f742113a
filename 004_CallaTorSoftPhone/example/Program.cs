/*
 * Example of MessageBoxCheck, the message dialog with a "don't show again" box that nothing in the
 * soft phone shows. It shows a message and prints the result. Once the box was checked, the choice
 * is kept for this user in the preferences, and a later run shows nothing and prints the default
 * result.
 */
using System;
using System.Drawing;
using CallaTor.SoftPhone.GUI;
using CydeLia;

namespace MessageBoxCheckExample
{
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			AppPref pref = new AppPref();
			pref.openPreferences();
			using (MessageBoxCheck box = new MessageBoxCheck(pref, "ExampleMessage"))
			{
				box.TitleBarText = "MessageBoxCheck example";
				box.TextArea = "The phone engine restarts to apply the new settings. Continue?";
				box.CheckBoxText = "Don't show this message again";
				box.MessageAreaIcon = SystemIcons.Question;
				box.CurrentButtonStyle = MessageBoxCheck.ButtonStyle.YES_NO;
				Console.WriteLine("Result: {0}", box.ShowDialog(null));
			}
			pref.savePreferences();
		}
	}
}
