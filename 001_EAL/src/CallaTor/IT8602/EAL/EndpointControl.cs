/*
 * Switches the endpoint's audio on or off through the media manager held by Module1, and disposes
 * by running the finalizer's cleanup directly.
 */
namespace CallaTor.IT8602.EAL
{
    using System;
    using System.CodeDom.Compiler;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices.ComTypes;

    public partial class EndpointControl
    {
        private unsafe Display* display;
        private unsafe global::EAL.EALUDP_t* guiCommunication;
        private unsafe EndpointEventWatcher* eventWatcher;
        private bool m_isVistaOS;

        public unsafe void EnableAudioDx()
        {
            // With no media manager yet, both audio calls do nothing rather than fail.
            if (Module1.mediaManager != null)
            {
                Module1.RestartVoiceAndRtpStacks(Module1.mediaManager, true);
            }
        }

        public unsafe void DisableAudioDx()
        {
            if (Module1.mediaManager != null)
            {
                Module1.RestartVoiceAndRtpStacks(Module1.mediaManager, false);
            }
        }

        public void Dispose()
        {
            // Suppressing finalization first stops the garbage collector from running Finalize a
            // second time after this direct call.
            GC.SuppressFinalize(this);
            ReleaseCore();
        }
    }
}
