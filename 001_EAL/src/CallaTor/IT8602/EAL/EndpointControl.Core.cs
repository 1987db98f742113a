/*
 * EndpointControl's other half: the constructor starts the core through Module1 and keeps the
 * core's media manager in Module1.mediaManager; the finalizer releases the core. Dispose runs the
 * same cleanup directly.
 */
namespace CallaTor.IT8602.EAL
{
	public partial class EndpointControl
	{
		private unsafe cpcom.ITPcore* core;
		private unsafe cpcom.MediaManager* media;

		public unsafe EndpointControl()
		{
			core = Module1.CreateTPcore();
			media = Module1.GetMediaManager(core);
			Module1.mediaManager = media;
		}

		~EndpointControl()
		{
			ReleaseCore();
		}

		/// <summary>
		/// Releases the core once. The media manager goes with it, so Module1 stops naming it
		/// unless another EndpointControl has started a core since.
		/// </summary>
		private unsafe void ReleaseCore()
		{
			if (core == null) return;
			if (Module1.mediaManager == media) Module1.mediaManager = null;
			Module1.ReleaseTelephonyCore(core);
			core = null;
			media = null;
		}
	}
}
