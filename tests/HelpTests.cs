/*
 * F1 help: the help keyword of the control asked reaches Windows HTML Help (its stand-in writes
 * each request to standard error) as the context ID, with the help file beside the program.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CallaTor.SoftPhone.GUI;
using CallaTor.SoftPhone.GUI.ConfigurationControl;
using Xunit;

namespace Tests
{
	public class HelpTests
	{
		/// <summary>
		/// POSIX file-descriptor calls from the C library, used to redirect descriptor 2.
		/// </summary>
		[DllImport("libc")] private static extern int dup(int fd);
		[DllImport("libc")] private static extern int dup2(int fd, int toFd);
		[DllImport("libc")] private static extern int close(int fd);

		/// <summary>What native code writes to standard error while the action runs.</summary>
		private static string NativeStandardError(Action action)
		{
			string file = Path.GetTempFileName();
			// Native writes go straight to descriptor 2, so the descriptor itself is redirected
			// rather than Console.Error; the finally restores the saved copy and closes it even if
			// the action throws.
			int saved = dup(2);
			using (FileStream capture = new FileStream(file, FileMode.Create))
			{
				// On Unix the handle is the file descriptor, so dup2 makes descriptor 2 write into
				// the capture file.
				dup2((int)capture.SafeFileHandle.DangerousGetHandle(), 2);
				try { action(); }
				finally { dup2(saved, 2); close(saved); }
			}
			// Read only after the stream is closed, so all the text written is in the file.
			return File.ReadAllText(file);
		}

		[Fact]
		public void F1OnAnAdvancedValueAsksForTheEnginesContextInTheHelpFile()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				string asked = null;
				bool sent = false;
				// The first pass takes the configuration request and answers with one parameter
				// whose context_id is 4, then returns false; later passes return false until that
				// parameter's control exists.
				TestEnv.WhenShown<Options>(o => {
					if (!sent)
					{
						sent = face.Engine.Receive() == "<get_cfg_info/>";
						face.Engine.Send("<cfg_info><section section_name=\"Call Server\"><parameter parm_id=\"CC_EXTENSION\" parm_name=\"Extension\" " +
							"value=\"201\" type=\"TEXT\" modifiable=\"yes\" context_id=\"4\"/></section></cfg_info>");
						return false;
					}
					GenericText extension = OptionsTests.Advanced<GenericText>(o, "CC_EXTENSION");
					if (extension == null) return false;
					TextBox box = extension.Controls.OfType<TextBox>().First();
					// OnHelpRequested is protected, so it is invoked by reflection with the
					// arguments F1 would give.
					MethodInfo f1 = typeof(Control).GetMethod("OnHelpRequested", BindingFlags.NonPublic | BindingFlags.Instance);
					asked = NativeStandardError(() => f1.Invoke(box, new object[] { new HelpEventArgs(Point.Empty) }));
					o.Close();
					return true;
				});
				face.Tray.Configure(null, EventArgs.Empty);
				string file = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "CallaTor_Model_8602_Softphone.chm");
				// The engine's context_id arrives as the context number, beside the full path of
				// the help file in the program's folder.
				Assert.Equal("HtmlHelp: " + file + ", context 4\n", asked);
			}
		}
	}
}
