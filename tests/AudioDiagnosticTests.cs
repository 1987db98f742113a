/*
 * Audio Diagnostic: the tray's Enable/Disable and Options' OK switch the core's audio diagnostics
 * through EndpointControl (001_EAL), seen in the media manager of the core stand-in.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CallaTor.IT8602.EAL;
using CallaTor.SoftPhone.GUI;
using Xunit;

namespace Tests
{
	public class AudioDiagnosticTests
	{
		/// <summary>
		/// What the core stand-in's media manager was last given (its first byte). Mono's
		/// reflection boxes a pointer field wrongly, so Module1.mediaManager is read with IL.
		/// </summary>
		private static bool CoreAudioDx()
		{
			DynamicMethod read = new DynamicMethod("media", typeof(IntPtr), Type.EmptyTypes, typeof(EndpointControl).Module, true);
			ILGenerator il = read.GetILGenerator();
			il.Emit(OpCodes.Ldsfld, typeof(EndpointControl).Assembly.GetType("Module1").GetField("mediaManager", BindingFlags.Static | BindingFlags.NonPublic));
			il.Emit(OpCodes.Ret);
			return Marshal.ReadByte((IntPtr)read.Invoke(null, null)) != 0;
		}

		private static MenuItem[] TrayPair(FaceOnPeer face) { return TestEnv.Field<MenuItem[]>(face.Tray, "audioDxItems"); }

		[Fact]
		public void TheTraysEnableAndDisableReachTheCore()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				TrayPair(face)[0].PerformClick();
				Assert.True(CoreAudioDx());
				Assert.True(face.Form.appPref.diagnosticRecording);
				TrayPair(face)[1].PerformClick();
				Assert.False(CoreAudioDx());
				Assert.False(face.Form.appPref.diagnosticRecording);
			}
		}

		[Fact]
		public void OptionsOkWithEnableReachesTheCoreAndGreysTheTraysEnable()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				TrayPair(face)[1].PerformClick();
				TestEnv.WhenShown<Options>(o => {
					TabControl tabs = TestEnv.Find<TabControl>(o, "tabControl");
					tabs.SelectedTab = tabs.TabPages["other_tab"];
					TestEnv.Find<Button>(o, "enableDxBtn").PerformClick();
					TestEnv.Find<ComboBox>(o, "audioInterface_ddb").SelectedIndex = 0;
					TestEnv.Find<Button>(o, "okay_btn").PerformClick();
					return true;
				});
				face.Tray.Configure(null, EventArgs.Empty);
				Assert.True(CoreAudioDx());
				Assert.False(TrayPair(face)[0].Enabled);
				Assert.True(TrayPair(face)[1].Enabled);
			}
		}
	}
}
