/*
 * Keeps a UDP link to a local phone engine and turns the engine's XML datagrams into events that
 * run on the interface thread. Connect opens a connected datagram socket and starts a background
 * reader. The reader passes each datagram to ProcessEventString, which reads only the root element
 * name and calls a Handle method. Each Handle method extracts values by string search or with
 * XmlTextReader, then calls an On method that posts the subscribed delegate through the
 * ISynchronizeInvoke. SendCommand sends the other way and moves to the interface thread before
 * writing. The shared connected flag stops both directions.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml;

namespace CallaTor.SoftPhone.Communication {

    /// <summary>
    /// Each instance owns one socket and one reader thread at a time. The reader thread is created
    /// with the object and started by Connect, and Dispose, or the next Connect, closes the socket.
    /// </summary>
    public class SocketECPComm : LocalComm, IDisposable {

        /// <summary>
        /// Fixed by the constructor and never changed. Connect makes it the socket's default
        /// remote, so Send needs no address and Receive only delivers datagrams from this address
        /// and port.
        /// </summary>
        private System.Net.IPEndPoint mEcpHost;
        /// <summary>
        /// Null until Connect creates it, and set back to null by Dispose. SendCommand and
        /// ReadThread touch it only while connected is true.
        /// </summary>
        private System.Net.Sockets.Socket mSocket;
        /// <summary>
        /// Built in the constructor and started in Connect. A Thread object can be started only
        /// once, so Connect builds a new one when the link connects again.
        /// </summary>
        private Thread mReader;
        /// <summary>
        /// Every On method and SendCommand call BeginInvoke on this object, so it must be non-null
        /// from construction onward. It decides which thread handlers and socket writes run on.
        /// </summary>
        private ISynchronizeInvoke mSyncMarshal;
        /// <summary>
        /// Written by the reader thread when the end-of-call lamp pattern arrives, and by the
        /// constructor and Dispose. GetPhoneStatus reads it from the caller's thread without a
        /// lock.
        /// </summary>
        private SocketECPComm.phoneStatus mPhoneStatus;

        /// <summary>
        /// Every diagnostic in this class goes through this native export. P/Invoke resolves it on
        /// first use, so if the DLL cannot be loaded, the first log call throws
        /// DllNotFoundException wherever it happens.
        /// </summary>
        [DllImport("infologwrapper.dll")]
        public static extern void LogMsg(LogErrEnum.ErrorLogType level, String msg);

        #region Events

        /// <summary>
        /// Synchronized accessors lock on this instance, so subscriptions from several threads are
        /// serialized. The On methods read the backing field directly and hand the delegate to
        /// BeginInvoke.
        /// </summary>
        private DisplayEventHandler _DisplayEvent;
        public event DisplayEventHandler DisplayEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DisplayEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DisplayEvent -= value; }
        }

        /// <summary>
        /// Raised for lamp datagrams with the raw id, ipm and color text. The end-of-call status is
        /// updated separately, before this event is considered.
        /// </summary>
        private LampEventHandler _LampEvent;
        public event LampEventHandler LampEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _LampEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _LampEvent -= value; }
        }

        private MediaEventHandler _MediaEvent;
        public event MediaEventHandler MediaEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _MediaEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _MediaEvent -= value; }
        }

        private EndpointEventHandler _EndpointEvent;
        public event EndpointEventHandler EndpointEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _EndpointEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _EndpointEvent -= value; }
        }

        /// <summary>
        /// Raised for cfg_info datagrams. The array holds one element per parameter, in document
        /// order, with status_info false.
        /// </summary>
        private ConfigEventHandler _ConfigEvent;
        public event ConfigEventHandler ConfigEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _ConfigEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _ConfigEvent -= value; }
        }

        private IsConfiguredEventHandler _IsConfiguredEvent;
        public event IsConfiguredEventHandler IsConfiguredEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _IsConfiguredEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _IsConfiguredEvent -= value; }
        }

        private ProgressEventHandler _ProgressEvent;
        public event ProgressEventHandler ProgressEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _ProgressEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _ProgressEvent -= value; }
        }

        private BadSetConfigEventHandler _BadSetConfigEvent;
        public event BadSetConfigEventHandler BadSetConfigEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _BadSetConfigEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _BadSetConfigEvent -= value; }
        }

        /// <summary>
        /// Raised for status_info datagrams. It reuses ConfigEventArgs, and every element is marked
        /// as status info, read-only and of type text.
        /// </summary>
        private StatusEventHandler _StatusEvent;
        public event StatusEventHandler StatusEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _StatusEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _StatusEvent -= value; }
        }

        private BadGetStatusEventHandler _BadGetStatusEvent;
        public event BadGetStatusEventHandler BadGetStatusEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _BadGetStatusEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _BadGetStatusEvent -= value; }
        }

        /// <summary>
        /// Raised for get_debug_info datagrams. Each element's status_info flag depends on whether
        /// it followed a config_info or a status_info element.
        /// </summary>
        private DbgInfoEventHandler _DbgInfoEvent;
        public event DbgInfoEventHandler DbgInfoEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DbgInfoEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DbgInfoEvent -= value; }
        }

        private BadDbgInfoEventHandler _BadDbgInfoEvent;
        public event BadDbgInfoEventHandler BadDbgInfoEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _BadDbgInfoEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _BadDbgInfoEvent -= value; }
        }

        /// <summary>
        /// Raised for audio_device_evt datagrams, carrying the decoded device names and whether the
        /// headset is the active device.
        /// </summary>
        private AudioDeviceEventHandler _AudioDeviceEvent;
        public event AudioDeviceEventHandler AudioDeviceEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _AudioDeviceEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _AudioDeviceEvent -= value; }
        }

        #endregion

        /// <summary>
        /// Returns an empty string instead of throwing if the endpoint cannot be read.
        /// </summary>
        public string HostIP {
            get {
                string hostIP = "";
                try {
                    hostIP = mEcpHost.Address.ToString();
                }
                catch (Exception) {}
                return hostIP;
            }
        }

        /// <summary>
        /// Falls back to -1, which is outside the valid port range 0 to 65535, so callers can tell
        /// a failed read from a real port.
        /// </summary>
        public int HostPort {
            get {
                int hostPort = -1;
                try {
                    hostPort = mEcpHost.Port;
                } catch (Exception) {}
                return hostPort;
            }
        }

        /// <summary>
        /// idle is set at construction and by Dispose. callEnded is set when the reader sees a root
        /// element with exactly three attributes: id F5, ipm OFF and color red.
        /// </summary>
        public enum phoneStatus {
            idle = 0,
            callEnded,
            active
        }

        /// <summary>
        /// Returns the last value written. Once callEnded is set, only Dispose resets it to idle.
        /// </summary>
        public SocketECPComm.phoneStatus GetPhoneStatus() {
            return this.mPhoneStatus;
        }


        /// <summary>
        /// IPAddress.Parse throws FormatException for text that is not an IP address, so
        /// construction fails before any field is set. No socket or network activity happens here.
        /// </summary>
        public SocketECPComm(string ipAddress, int portNum, ISynchronizeInvoke sync) {
            IPAddress hostIP = IPAddress.Parse(ipAddress);
            this.mEcpHost = new IPEndPoint(hostIP, portNum);
            this.mSyncMarshal = sync;
            this.mPhoneStatus = SocketECPComm.phoneStatus.idle;

            // The reader thread is only created here; Connect starts it once the socket exists and
            // connected is true.
            this.mReader = new Thread(new ThreadStart(this.ReadThread));
            this.mReader.Name = "GUI.ECPReader";
            // A background thread cannot keep the process alive, so a reader still blocked in
            // Receive does not stop the application from exiting.
            this.mReader.IsBackground = true;

            // set the command delegate
            this.commandDelegate = new CommandCallback(SendCommand);
        }

        // finalizer A.K.A. destructor
        ~SocketECPComm() {
            // Dispose(false) does no work, so finalization neither disconnects nor closes the
            // socket. Only an explicit Dispose call releases them.
            this.Dispose(false);
        }
        
        /// <summary>
        /// Falls back to an empty string if the endpoint cannot be formatted.
        /// </summary>
        public override String ToString() {
            string temp = "";
            try {
                temp = "SocketECPComm " + this.mEcpHost.ToString();
            }
            catch (Exception) {}
            return temp;
        }

        /// <summary>
        /// Returns true at once if already connected. On success the socket exists, connected is
        /// true and the reader is running. On a SocketException the error is logged and false is
        /// returned with connected still false and no thread started.
        /// </summary>
        public override bool Connect() {
            if(this.connected)
                return true; // already connected
            
            //mEcpHost is already set
            try {
                // A socket left by an earlier connection was only shut down; it is closed here.
                if(this.mSocket != null)
                    this.mSocket.Close();
                this.mSocket = new System.Net.Sockets.Socket
                    (
                    AddressFamily.InterNetwork,
                    SocketType.Dgram,
                    ProtocolType.Udp
                    );
                // For UDP this sends no packet. It only fixes the default remote, so later Send
                // calls need no address and Receive drops datagrams from other sources.
                this.mSocket.Connect(this.mEcpHost);
            }
            catch (System.Net.Sockets.SocketException e) {

                Console.WriteLine(e.ToString());
                string errmsg = String.Format("Error creating socket: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, errmsg);

                return false;
            }

            try {
                this.mSocket.SetSocketOption(SocketOptionLevel.Udp, SocketOptionName.Debug, 1);
            }
            catch (System.Net.Sockets.SocketException e) {
                // Not every platform has the debug option for UDP; the link works without it.
                LogMsg(LogErrEnum.ErrorLogType.WRN, String.Format("UDP debug option not set: {0}", e.Message));
            }
            // Must be set before Start, because ReadThread checks connected as its loop condition
            // and would exit at once if it were still false.
            this.connected = true;
            Console.WriteLine("Starting GUI ECP Reader Thread");
            LogMsg(LogErrEnum.ErrorLogType.DBG, "Starting GUI ECP Reader Thread.");
            // A Thread object starts only once, so a link connected before gets a new reader.
            if((this.mReader.ThreadState & ThreadState.Unstarted) == 0) {
                this.mReader = new Thread(new ThreadStart(this.ReadThread));
                this.mReader.Name = "GUI.ECPReader";
                this.mReader.IsBackground = true;
            }
            // Start returns at once, and the reader then blocks in Receive on its own thread.
            this.mReader.Start();
            Console.WriteLine("Connect Complete.");
            LogMsg(LogErrEnum.ErrorLogType.DBG, "Connect Complete.");

            return true;
        }

        /// <summary>
        /// Clears connected first, then shuts the socket down so a Receive blocked in the reader
        /// returns or throws, and the reader sees the flag and leaves its loop. Returns true when
        /// already disconnected, and false only when Shutdown throws SocketException. The socket is
        /// not closed here; Dispose closes it.
        /// </summary>
        public override bool Disconnect() {
            

            if(!this.connected)
                return true; // already disconnected
            // Everyone reading from/writing to the socket already knows to skip
            // extraneous operations when we're not connected

            this.mReader.Priority = ThreadPriority.AboveNormal;

            Console.WriteLine("LocalComm.cs::Disconnect(): setting connected = false.");
            LogMsg(LogErrEnum.ErrorLogType.DBG, "LocalComm.cs::Disconnect(): setting connected = false.");
            // Must happen before Shutdown. ReadThread treats the wake-up caused by Shutdown as a
            // normal exit only if connected is already false, and SendCommand also stops sending
            // from this point.
            this.connected = false;

            try {
                this.mSocket.Shutdown(SocketShutdown.Both);
            }
            catch (System.Net.Sockets.SocketException e) {
                Console.WriteLine(e.ToString());
                string errmsg = String.Format("Error shutting down socket: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, errmsg);

                return false;
            }
            catch (System.ObjectDisposedException e1) {
                // An ObjectDisposedException means the socket was already closed. It is logged,
                // and Disconnect still goes on to wait for the reader and return true.
                Console.WriteLine(e1.ToString());
                string errmsg = String.Format("ObjectDisposedException: {0}", e1.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, errmsg);
            }
            catch (Exception e2) {
                // Any other failure is logged with only its message, and Disconnect still falls
                // through to the reader wait.
                string errmsg = String.Format("LocalComm.cs: Disconnect(): Failed shutting down socket: {0}", e2.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errmsg);
            }
            

            // wait for the reader thread to stop,
            // but only...
            this.mReader.Join(100);

            // ...alert the user if the reader thread was slow to stop
            if(this.mReader.ThreadState != ThreadState.Stopped) {
                // Join(100) waits at most 100 ms. A reader that is still running is only logged,
                // and Disconnect returns true either way.
                Console.WriteLine("Reader thread ({0}) slow to quit", this.mReader.Name);
                string errmsg = String.Format("Reader thread {0} slow to quit", this.mReader.Name);
                LogMsg(LogErrEnum.ErrorLogType.DBG, errmsg);
                
            }

            return true;
        }

        /// <summary>
        /// Runs on the background reader until connected becomes false or an unexpected exception
        /// occurs. Each pass receives one datagram into a fresh 8192-byte buffer, decodes it as
        /// ASCII, trims it, and dispatches it only if it starts with '&lt;' and ends with '&gt;'.
        /// Handlers run inside ProcessEventString on this thread, but they only post delegates, so
        /// receiving resumes without waiting for the interface.
        /// </summary>
        private void ReadThread() {

            LogMsg(LogErrEnum.ErrorLogType.DBG, "------------ SocketECPComm Thread started. ------------");

            string readString = null;
            while(connected) {
                string logstr;
                try {
                    string debugmsg;
                    byte[] buf = new Byte[8192];
                    int count = 0;
                    // Blocks until a datagram arrives. A count of zero, as can happen after
                    // Shutdown, decodes to an empty string.
                    count = mSocket.Receive(buf, buf.Length, SocketFlags.None);
                    // ASCII decoding turns bytes above 127 into '?', so non-ASCII text from the
                    // engine reaches the handlers altered.
                    debugmsg = System.Text.Encoding.ASCII.GetString(buf,0,count);
                    logstr = String.Format("Received msg {0}", debugmsg);
                    LogMsg(LogErrEnum.ErrorLogType.DBG, logstr);
                    // Checked right after Receive because Disconnect clears the flag while this
                    // thread is blocked. The wake-up caused by Shutdown must end the loop rather
                    // than be parsed as a message.
                    if(!connected) {
                        LogMsg(LogErrEnum.ErrorLogType.DBG, "Reader of 'SocketECPComm Thread' done because we are not connected.");

                        break;
                    }

                    if (debugmsg != null) {
                        // Encoding.GetString never returns null, so readString is refreshed on
                        // every pass, and a datagram of only whitespace becomes an empty string.
                        readString = debugmsg.Trim();
                    }
                    if(readString != null && readString.Length > 0) {
                        // all valid messages start with '<' and end with '>'
                        if(readString.StartsWith("<") && readString.EndsWith(">")) {
                            // Example: a datagram holding <lamp id="F5" ipm="OFF" color="red"/>
                            // plus a trailing newline trims to text that starts with '<' and ends
                            // with '>', so it is dispatched. A datagram holding plain text is
                            // logged as a bad event and the loop reads on.
                            ProcessEventString(readString);
                        }
                        else {
                            logstr = String.Format("Bad ECP Event: {0}", readString);
                            LogMsg(LogErrEnum.ErrorLogType.ERR, logstr);

                        }
                    }
                    else {
                        // if we get an empty/null readString, we're out
                        if(readString == null) {
                            LogMsg(LogErrEnum.ErrorLogType.ERR, "The readString is null.");
                            connected = false;
                        }
                        else {
                            // An empty datagram is only logged, and the loop keeps reading.
                            LogMsg(LogErrEnum.ErrorLogType.ERR, "The readString is empty.");
                        }
                    }
                }
                catch (System.Net.Sockets.SocketException se) {
                    // A SocketException while still connected is swallowed and the loop retries
                    // the receive, so a single failed receive does not stop the reader.
                    if (!connected) {
                        logstr = String.Format("SocketException: {0}", se.ToString());
                        LogMsg(LogErrEnum.ErrorLogType.DBG, logstr);
                        LogMsg(LogErrEnum.ErrorLogType.DBG, "Got the above socketException while receiving b/c we were disconnected.");
                        break;
                    }
                }
                catch (Exception e) {
                        
                    // Any other exception ends the reader. If connected was still true it is
                    // cleared, so SendCommand refuses further commands and a later Disconnect
                    // returns at once.
                    logstr = String.Format("Reader got Exception: {0}", e.ToString());
                    LogMsg(LogErrEnum.ErrorLogType.ERR, logstr);

                        
                    if(connected) {
                        // if we are still connected, TERMINATE because we don't know
                        // what happened!
                        connected = false;
                        LogMsg(LogErrEnum.ErrorLogType.ERR, "Unexpected error when receiving data; closing reader.");
                        break;
                    }
                        
                    break;
                }
            }
      
            LogMsg(LogErrEnum.ErrorLogType.DBG, "------------ SocketECPComm Thread terminated. ------------");
        }

        /// <summary>
        /// Reads only the first node to choose a handler. Most handlers then re-parse the raw
        /// string, while the audio handler reads attributes from this reader, which is left on the
        /// root element. The end-of-call check runs before dispatch, so the phone status is updated
        /// even if the lamp handler later rejects the same message.
        /// </summary>
        private void ProcessEventString(string es) {
            string temp = String.Format("ProcessEventString(): received {0}", es );
            
            StringReader sr = new StringReader(es);
            XmlTextReader xtr = new XmlTextReader(sr);
            // With no resolver, the reader does not fetch external resources, such as a DTD, that
            // a message may reference.
            xtr.XmlResolver = null;

            // peek at the first bits of the event to avoid processing certain messages that
            // we should not pass to client
            try {
                xtr.Read();
                // All three checks must hold on a root element with exactly three attributes.
                // Example: <lamp id="F5" ipm="OFF" color="red"/> sets callEnded, while the same
                // element with a fourth attribute, or with ipm="F", leaves the status unchanged.
                if(xtr.AttributeCount == 3) { // keep from null-ref'ing
                    if(xtr.GetAttribute("id") != null && xtr.GetAttribute("id").Equals("F5")) {
                        if(xtr.GetAttribute("ipm") != null && xtr.GetAttribute("ipm").Equals("OFF")) {
                            if(xtr.GetAttribute("color") != null && xtr.GetAttribute("color").Equals("red")) {
                                mPhoneStatus = SocketECPComm.phoneStatus.callEnded;
                            }
                        }
                    }
                } 
            }
            catch (XmlException e) {
                // Only an error on the first node lands here. The message is logged and dropped
                // without raising any event.
                Console.WriteLine(e.Message);
                Console.WriteLine("Text of message: {0}", es);

                temp = String.Format("XmlException: {0}", e.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                temp = String.Format("Text of message: {0}", es);
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return; // we're really already done
            }
            // assume next thing is an event
            System.Diagnostics.Debug.Assert(xtr.NodeType == XmlNodeType.Element);

            // Dispatch uses the name of the first node, so a message that begins with an XML
            // declaration or a comment falls to the default branch. Names are matched
            // case-sensitively here, unlike element names inside the config handlers.
            switch(xtr.Name) {
                // endpoints
                case "endpoint":
                {
                    if(!HandleEndpointEvent(es)) {
                        temp = String.Format("Endpoint event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                    }
                    break;
                }
                // progress
                case "progress":
                {
                    if(!HandleProgressEvent(es)) {
                        temp = String.Format("Progress event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                    }
                    break;
                }
                // is_configured
                case "is_configured_evt":
                {
                    if(!HandleIsConfiguredEvent(es)) {
                        temp = String.Format("IsConfigured event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                    }
                    break;
                }
                // lamps
                case "lamp":
                {
                    if(!HandleLampEvent(es)) {
                        temp = String.Format("Lamp event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                    }
                    break;
                }
                // display updates
                case "display":
                {
                    if(!HandleDisplayEvent(es)) {
                        temp = String.Format("Display event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                    }
                    break;
                }
                // media events
                case "media":
                {
                    if(!HandleMediaEvent(es)) {
                        temp = String.Format("Media event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                    }
                    break;
                }
                // tone events -- we do nothing for these
                case "tone":
                {
                    // Tone messages are accepted without any event or log line.
                    break;
                }
                // Audio Device event
                case "audio_device_evt":
                {
                    // Receives the reader itself, still positioned on the root element, rather
                    // than the raw string.
                    if(!HandleAudioDeviceEvent(xtr)) {
                        temp = String.Format("Audio Device event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                    }
                    break;
                }
                // config info
                case "cfg_info":
                {
                    if(!HandleConfigEvent(es)) {
                        temp = String.Format("Configuration Info event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                    }
                    break;
                }
                // status info
                case "status_info":
                {
                    if(!HandleStatusEvent(es)) {
                        temp = String.Format("Status Info event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                    }
                    break;
                }
                // get dbg info
                case "get_debug_info":
                {
                    if(!HandleGetDebugInfoEvent(es)) {
                        temp = String.Format("Get Debug Info event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                    }
                    break;
                }
                // bad get cfg
                case "bad_get_cfg":
                {
                    // bad_get_cfg has no handler and no event; it is only logged as an error.
                    temp = String.Format("Unexpected ECP Event: {0}", es);
                    LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                    break;
                }
                // set cfg success
                case "set_cfg_success":
                {
                    // A successful configuration set raises nothing. Only bad_set_cfg reaches
                    // subscribers.
                    break;
                }
                // bad set cfg
                case "bad_set_cfg":
                {
                    if(!HandleBadSetConfigEvent(es)) {
                        temp = String.Format("Bad Set Configuration event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                    }
                    break;
                }
                // bad get status
                case "bad_get_status":
                {
                    if(!HandleBadGetStatusEvent(es)) {
                        temp = String.Format("Bad Get Status event malformed: {0}", es);
                        LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                    }
                    break;
                }
                default:
                {

                    // Any root name not listed above is logged with the full message text and
                    // otherwise ignored.
                    temp = String.Format("Unsupported ECP Event: {0}", es);
                    LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Extracts row, col, text and the clear flag by string search, not XML parsing. Returns
        /// false without raising an event when a required piece is missing or a bounded quote
        /// search fails. Example: &lt;display row="2" col="10" clr_scr="yes"&gt;Hi&lt;/display&gt;
        /// gives row 2, col 10, text Hi and clearScreen true.
        /// </summary>
        protected bool HandleDisplayEvent(string displayEvent) {
            string temp;
            int i, j, row, col;
            string dispText;
            bool clearScreen = false;

            try {
                // get the row of this display segment
                i = displayEvent.IndexOf("row=\"");
                if (i == -1) {
                    return false;
                }
                i += "row=\"".Length;
                // IndexOf with count 2 looks only at the two characters after the opening quote,
                // so the row can be one digit. With row="12" the quote falls outside that window,
                // IndexOf returns -1, the length goes negative, and Substring throws
                // ArgumentOutOfRangeException, which is caught below.
                row = System.Convert.ToInt32(displayEvent.Substring(i, displayEvent.IndexOf('"', i, 2) - i));

                // get the col of this display segment
                i = displayEvent.IndexOf("col=\"");
                if (i == -1) {
                    return false;
                }
                i += "col=\"".Length;
                // Count 3 allows one or two digits for the column. With col="10" the quote is
                // found two characters in, giving a length of 2.
                col = System.Convert.ToInt32(displayEvent.Substring(i, displayEvent.IndexOf('"', i, 3) - i));
           
                // skip all the attribute settings
                i = displayEvent.IndexOf('>');
                // The first '>' in the message is taken as the end of the start tag, so the text
                // begins right after it.
                if (i == -1) {
                    return false;
                }
                // If </display> is absent, as in a self-closing element, IndexOf returns -1,
                // Substring throws, and the event is rejected. The text found is then decoded with
                // XMLHelper.decodeFromXML.
                i += 1;
                // find the text occupying row
                dispText = displayEvent.Substring(i, displayEvent.IndexOf("</display>", i) - i);
                // decode it from xml safe format
                dispText = XMLHelper.decodeFromXML(dispText);

                // get the clearscreen attribute, only not false if its true!
                j = displayEvent.IndexOf("clr_scr=\"");
                // clr_scr is optional. A missing attribute, or any value other than exactly
                // lowercase yes, leaves clearScreen false. Count 4 covers values of up to three
                // characters.
                if (j != -1) {
                    j += "clr_scr=\"".Length;
                    clearScreen = ("yes" == displayEvent.Substring(j, displayEvent.IndexOf('"',j,4) - j));
                }
            
            }
            catch(ArgumentNullException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleDisplayEvent(): ArgumentNullException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }
            catch(ArgumentOutOfRangeException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleDisplayEvent(): ArgumentOutOfRangeException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }
    
            // Reached only after every extraction succeeded, so nothing is posted for a rejected
            // message.
            OnDisplayEvent(new DisplayEventArgs(dispText, row, col, clearScreen));

            return true;
        }

        /// <summary>
        /// All three attributes are required and passed on as raw text, with no check of their
        /// values. Each quote search is bounded: id can be at most three characters, ipm at most
        /// six, and color at most six (yellow). A longer value makes IndexOf return -1, and the
        /// message is reported as malformed.
        /// </summary>
        protected bool HandleLampEvent(string lampEvent) {
            string temp;
            int i;
            string id;  // id=""    id
            string ipm; // ipm=""   F for off, N for on, B for blink, I for inverted
            string color; // color="" red, yellow, brown or green for "unchanged"

            try {
                // Searches the whole message, so the first id=" found anywhere is used, even if it
                // is not on the lamp element.
                i = lampEvent.IndexOf("id=\"");
                if (i == -1) {
                    return false;
                }
                i += "id=\"".Length;
                id = lampEvent.Substring(i, lampEvent.IndexOf('"', i, 4) - i);

                i = lampEvent.IndexOf("ipm=\"");
                if (i == -1) {
                    return false;
                }
                i += "ipm=\"".Length;
                ipm = lampEvent.Substring(i, lampEvent.IndexOf('"', i, 7) - i);

                i = lampEvent.IndexOf("color=\"");
                if (i == -1) {
                    return false;
                }
                i += "color=\"".Length;
                color = lampEvent.Substring(i, lampEvent.IndexOf('"', i, Math.Min(7, lampEvent.Length - i)) - i);
            }
            catch(ArgumentNullException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleLampEvent(): ArgumentNullException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }
            catch(ArgumentOutOfRangeException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleLampEvent(): ArgumentOutOfRangeException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }

            // The event is posted only when all three values were found.
            OnLampEvent(new LampEventArgs(id, ipm, color));

            return true;

        }

        /// <summary>
        /// The search text includes the element name and one space, so it matches only a start tag
        /// written as &lt;media event=" with exactly one space. The value runs to the next quote,
        /// with no length limit.
        /// </summary>
        protected bool HandleMediaEvent(string mediaEvent) {
            string temp;
            int i;
            string mediaEventText;

            try {
                i = mediaEvent.IndexOf("media event=\"");
                if (i == -1) {
                    return false;
                }
                i += "media event=\"".Length;
                mediaEventText = mediaEvent.Substring(i, mediaEvent.IndexOf('"', i) - i);
            }
            catch(ArgumentNullException e) {
                Console.WriteLine(e.ToString());

                temp = String.Format("HandleMediaEvent(): ArgumentNullException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }
            catch(ArgumentOutOfRangeException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleMediaEvent(): ArgumentOutOfRangeException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }

            OnMediaEvent(new MediaEventArgs(mediaEventText));

            return true;

        }

        /// <summary>
        /// Each search pattern starts with a space, so an attribute whose name merely ends in type,
        /// mode, fw_ver or dsp_ver is not matched. All four attributes are required, and each
        /// value runs to the next quote.
        /// </summary>
        protected bool HandleEndpointEvent(string epEvent) {
            string temp;
            int i;
            string type;   // type=""    mp70, dt800
            string mode;   // mode=""    attached, detached
            string fwver;  // fw_ver=""  14.1(0.0.0), PDC-0.(9.0.0), DSP-1.(9.0.0)

            string dspver; // dsp_ver="" 10.0(0.0.0)

            try {
                i = epEvent.IndexOf(" type=\"");
                if (i == -1) {
                    return false;
                }
                i += " type=\"".Length;
                type = epEvent.Substring(i, epEvent.IndexOf('"', i) - i);

                i = epEvent.IndexOf(" mode=\"");
                if (i == -1) {
                    return false;
                }
                i += " mode=\"".Length;
                mode = epEvent.Substring(i, epEvent.IndexOf('"', i) - i);

                i = epEvent.IndexOf(" fw_ver=\"");
                if (i == -1) {
                    return false;
                }
                i += " fw_ver=\"".Length;
                fwver = epEvent.Substring(i, epEvent.IndexOf('"', i) - i);

                i = epEvent.IndexOf(" dsp_ver=\"");
                if (i == -1) {
                    return false;
                }
                i += " dsp_ver=\"".Length;
                dspver = epEvent.Substring(i, epEvent.IndexOf('"', i) - i);
            }
            catch(ArgumentNullException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleEndpointEvent(): ArgumentNullException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }
            catch(ArgumentOutOfRangeException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleEndpoingEvent(): ArgumentOutOfRangeException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }

            // The event is posted only when all four values were found.
            OnEndpointEvent(new EndpointEventArgs(type, mode, fwver, dspver));

            return true;
        }



        /// <summary>
        /// Walks the whole message with XmlTextReader and compares element names after ToUpper, so
        /// &lt;Section&gt; and &lt;SECTION&gt; are treated alike. A section_name applies to every
        /// following parameter until the next section element. Only XmlException is caught: if the
        /// tail of the message is malformed, everything collected so far is dropped and no event is
        /// raised.
        /// </summary>
        protected bool HandleConfigEvent(string rawXml) {
            string temp;
            System.Collections.ArrayList alConfig = new System.Collections.ArrayList();
            string currentSection = String.Empty;
            
            try {

                System.IO.StringReader sr = new System.IO.StringReader(rawXml);
                System.Xml.XmlTextReader xtr = new XmlTextReader(sr);
                xtr.XmlResolver = null;

                // ConfigElement is a value type, because these field writes are what make the
                // local usable. Every field must be assigned before Add, and Add stores a boxed
                // copy, so reusing e for the next parameter leaves earlier entries intact. A new
                // field in ConfigElement must be set in all three parameter handlers.
                ConfigElement e;        
                while(xtr.Read()) {

                    if(xtr.NodeType == System.Xml.XmlNodeType.Element) {
                        switch(xtr.Name.ToUpper()) {
                            
                            // we found a group of parameters related to a single subsystem
                            case "SECTION":
                            {
                                // Null when the attribute is missing, and that null is then copied
                                // into each parameter's section.
                                currentSection = xtr.GetAttribute("section_name");
                                break;
                            }

                            // parameter containing configuration value
                            case "PARAMETER":
                            {
                                                        
                                e.parm_id = xtr.GetAttribute("parm_id");
                                e.parm_name = xtr.GetAttribute("parm_name");
                                // Left null when the attribute is missing, unlike values and
                                // context_id, which default to an empty string.
                                e.parm_value = xtr.GetAttribute("value");
                                e.parm_values = ((xtr.GetAttribute("values") != null) ? xtr.GetAttribute("values") : String.Empty);
                                e.type = xtr.GetAttribute("type");
                                // Case-sensitive: only exactly yes gives true, and Yes or YES give
                                // false.
                                e.modifiable = ("yes" == xtr.GetAttribute("modifiable")) ? true : false;
                                // won't be a status info parameter
                                e.status_info = false;

                                
                                
                                e.context_id = ((xtr.GetAttribute("context_id") != null) ? xtr.GetAttribute("context_id") : String.Empty);

                                e.section = currentSection;

                                alConfig.Add(e);
                                break;
                            }

                            // non-config parameter
                            case "PARAMETER_GROUP":
                            // The root element, PARAMETER_GROUP and any other element leave the
                            // current section unchanged.
                            default:
                            {
                                break;
                            }
                        }
                    }
                }

            }
            catch(XmlException e) {
                Console.WriteLine(e.Message);
                temp = String.Format("HandleConfigEvent(): XmlException: {0}", e.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }

            OnConfigEvent(new ConfigEventArgs((ConfigElement[])alConfig.ToArray(typeof(ConfigElement))));

            return true;
        }

        /// <summary>
        /// configured="yes", "YES" or "Yes" give true through the case-insensitive compare, while
        /// "no", an empty value or any other text give false. A missing attribute rejects the
        /// message.
        /// </summary>
        protected bool HandleIsConfiguredEvent(string icEvent) {
            string temp;
            int i;
            string configured; // configured=""  yes or no

            try {
                i = icEvent.IndexOf("configured=\"");
                if (i == -1) {
                    return false;
                }
                i += "configured=\"".Length;
                configured = icEvent.Substring(i, icEvent.IndexOf('"', i) - i);
            }
            catch(ArgumentNullException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleIsConfiguredEvent(): ArgumentNullException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }
            catch(ArgumentOutOfRangeException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleIsConfiguredEvent(): ArgumentOutOfRangeException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }
            
            // if string.compare(configured, "YES", true) == 0) -> ignoring case, equal strings

            IsConfiguredEventArgs e2 = new IsConfiguredEventArgs((string.Compare(configured, "YES", true) == 0) ? true : false);
            OnIsConfiguredEvent(e2);

            return true;
        }

        /// <summary>
        /// status and info are required. pct_complete and context_id are optional and default to -1
        /// and an empty string, so subscribers see -1 when no percentage was sent. The percentage
        /// must be 0 to 100 and at most three digits, because its quote search covers four
        /// characters. pct_complete="45" gives 45, while "150" is parsed and then rejected.
        /// </summary>
        protected bool HandleProgressEvent(string progressEvent) {
            string temp;
            int i;
            int progressPct = -1;
            string status; // "pending" or "complete"
            string info;
            string contextID = "";

            try {
                i = progressEvent.IndexOf("status=\"");
                if (i == -1) {
                    return false;
                }
                i += "status=\"".Length;
                status = progressEvent.Substring(i, progressEvent.IndexOf('"', i) - i);

                i = progressEvent.IndexOf("pct_complete=\"");
                if (i != -1) {
                    i += "pct_complete=\"".Length;
                    progressPct = System.Convert.ToInt32(progressEvent.Substring(i, progressEvent.IndexOf('"', i, 4) - i));
                    if(progressPct < 0 || progressPct > 100) {
                        return false;
                    }
                }

                i = progressEvent.IndexOf("info=\"");
                if (i == -1) {
                    return false;
                }
                i += "info=\"".Length;
                info = progressEvent.Substring(i, progressEvent.IndexOf('"', i) - i);
                
                // context_id is looked up on its own, and contextID stays empty when it is absent.
                i = progressEvent.IndexOf("context_id=\"");
                if (i != -1) {
                    i += "context_id=\"".Length;
                    contextID = progressEvent.Substring(i, progressEvent.IndexOf('"', i) - i);
                }
            }
            catch(ArgumentNullException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleProgessEvent(): ArgumentNullException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }
            catch(ArgumentOutOfRangeException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleProgessEvent(): ArgumentOutOfRangeException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }

            OnProgressEvent(new ProgressEventArgs(status, progressPct, info, contextID));

            return true;
        }

        /// <summary>
        /// Reports only the first parm_id value found in the message. A message without one is
        /// rejected and no event is raised.
        /// </summary>
        protected bool HandleBadSetConfigEvent(string rawXml) {
            string temp;
            int i;
            string failedParmID;

            try {
                i = rawXml.IndexOf("parm_id=\"");
                if (i == -1) {
                    return false;
                }
                i += "parm_id=\"".Length;
                
                failedParmID = rawXml.Substring(i, rawXml.IndexOf('"', i) - i);
                
            }
            catch(ArgumentNullException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleBadSetConfigEvent(): ArgumentNullException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                
                return false;
            }
            catch(ArgumentOutOfRangeException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleBadSetConfigEvent(): ArgumentOutOfRangeException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR,temp);

                return false;
            }

            OnBadSetConfigEvent(new BadSetConfigEventArgs(failedParmID));

            return true;
        }

        /// <summary>
        /// Same walk as HandleConfigEvent, but every parameter is forced to read-only text with no
        /// choice list and status_info true, whatever type or modifiable attributes the message
        /// carries. The result goes out on StatusEvent.
        /// </summary>
        protected bool HandleStatusEvent(string rawXml) {
            string temp;
            System.Collections.ArrayList alConfig = new System.Collections.ArrayList();
            string currentSection = String.Empty;
            
            try {

                System.IO.StringReader sr = new System.IO.StringReader(rawXml);
                System.Xml.XmlTextReader xtr = new XmlTextReader(sr);
                xtr.XmlResolver = null;

                ConfigElement e;        
                while(xtr.Read()) {

                    if(xtr.NodeType == System.Xml.XmlNodeType.Element) {
                        switch(xtr.Name.ToUpper()) {
                            
                            // we found a group of parameters related to a single subsystem
                            case "SECTION":
                            {
                                currentSection = xtr.GetAttribute("section_name");
                                break;
                            }

                            // parameter containing configuration value
                            case "PARAMETER":
                            {
                                        
                                e.parm_id = xtr.GetAttribute("parm_id");
                                e.parm_name = xtr.GetAttribute("parm_name");
                                
                                e.parm_values = String.Empty;

                                e.parm_value = xtr.GetAttribute("value");

                                e.type = "text";
                                e.modifiable = false;


                                // definitely is a status info parameter
                                e.status_info = true;
                                                                
                                e.context_id = ((xtr.GetAttribute("context_id") != null) ? xtr.GetAttribute("context_id") : String.Empty);

                                e.section = currentSection;

                                alConfig.Add(e);
                                break;
                            }

                            // non-config parameter
                            case "PARAMETER_GROUP":
                            default:
                            {
                                break;
                            }
                        }
                    }
                }

            }
            catch(XmlException e) {
                Console.WriteLine(e.Message);
                temp = String.Format("HandleStatusEvent(): XmlException: {0}", e.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                return false;
            }

            OnStatusEvent(new ConfigEventArgs((ConfigElement[])alConfig.ToArray(typeof(ConfigElement))));

            return true;
        }

        /// <summary>
        /// Ignores the message content and always raises BadGetStatusEvent, so this branch never
        /// logs a malformed event.
        /// </summary>
        protected bool HandleBadGetStatusEvent(string rawXml) {
            OnBadGetStatusEvent(new BadGetStatusEventArgs());
            return true;
        }

        /// <summary>
        /// Handles configuration and status parameters in one message. A config_info element clears
        /// the flag and a status_info element sets it, and each later parameter takes its current
        /// value, so document order decides the classification. Example: parameters after
        /// &lt;status_info&gt; are marked as status info until a later &lt;config_info&gt;. All
        /// parameters are read-only text, and the result goes out on DbgInfoEvent.
        /// </summary>
        protected bool HandleGetDebugInfoEvent(string rawXml) {
            string temp;
            
            System.Collections.ArrayList alConfig = new System.Collections.ArrayList();
            string currentSection = String.Empty;
            bool isStatusInfo = false;
            
            try {

                System.IO.StringReader sr = new System.IO.StringReader(rawXml);
                System.Xml.XmlTextReader xtr = new XmlTextReader(sr);
                xtr.XmlResolver = null;

                ConfigElement e;        
                while(xtr.Read()) {

                    if(xtr.NodeType == System.Xml.XmlNodeType.Element) {
                        switch(xtr.Name.ToUpper()) {
                            case "CONFIG_INFO": {
                                isStatusInfo = false;
                                break;
                            }
                            case "STATUS_INFO": {
                                isStatusInfo = true;
                                break;
                            }
                            
                            // we found a group of parameters related to a single subsystem
                            case "SECTION":
                            {
                                currentSection = xtr.GetAttribute("section_name");
                                break;
                            }

                            // parameter containing configuration value
                            case "PARAMETER":
                            {
                                        
                                e.parm_id = xtr.GetAttribute("parm_id");
                                e.parm_name = xtr.GetAttribute("parm_name");
                                e.parm_values = String.Empty;
                                e.parm_value = xtr.GetAttribute("value");
                                e.type = "text";
                                e.modifiable = false;
                                e.status_info = isStatusInfo;
                                
                                e.context_id = ((xtr.GetAttribute("context_id") != null) ? xtr.GetAttribute("context_id") : String.Empty);

                                e.section = currentSection;

                                alConfig.Add(e);
                                break;
                            }

                            // non-config parameter
                            case "PARAMETER_GROUP":
                            default:
                            {
                                break;
                            }
                        }
                    }
                }

            }
            catch(XmlException e) {
                Console.WriteLine(e.Message);
                temp = String.Format("HandleGetDebugInfoEvent(): XmlException: {0}", e.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }

            OnGetDebugInfoEvent(new ConfigEventArgs((ConfigElement[])alConfig.ToArray(typeof(ConfigElement))));

            return true;
        }


        /// <summary>
        /// Reads attributes from the reader that ProcessEventString left on the root element, so it
        /// must run before that reader moves. Format and overflow exceptions from decoding reject
        /// the message.
        /// </summary>
        protected bool HandleAudioDeviceEvent(System.Xml.XmlTextReader xtr) {
            string temp;

            string primaryDevice = String.Empty;
            string headsetDevice = String.Empty;
            bool isHeadsetDevice;

            try  {
                primaryDevice = CallaTor.SoftPhone.Communication.XMLHelper.decodeFromXML(xtr.GetAttribute("primary_device"));
                headsetDevice = CallaTor.SoftPhone.Communication.XMLHelper.decodeFromXML(xtr.GetAttribute("headset_device"));
            }
            catch (System.FormatException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleAudioDeviceEvent(): FormatException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);

                return false;
            }
            catch (System.OverflowException e) {
                Console.WriteLine(e.ToString());
                temp = String.Format("HandleAudioDeviceEvent(): OverflowException: {0}", e.ToString());
                LogMsg(LogErrEnum.ErrorLogType.ERR, temp);
                return false;
            }

            // Compared with ignoreCase true, so active_device="HEADSET_DEVICE" selects the
            // headset. Any other value, or a missing attribute (null compares as less than any
            // string), gives false.
            isHeadsetDevice = (String.Compare(xtr.GetAttribute("active_device"), "headset_device", true) == 0) ;
            OnAudioDeviceEvent(new AudioDeviceEventArgs(primaryDevice, headsetDevice, isHeadsetDevice));

            return true;
        }

        /// <summary>
        /// BeginInvoke posts the delegate to the interface thread with this object as sender and
        /// returns at once, so the reader never waits for a handler. With no subscriber, nothing is
        /// posted. Every On method below follows this pattern.
        /// </summary>
        protected void OnDisplayEvent(DisplayEventArgs e) {
            if (_DisplayEvent != null) {
                this.mSyncMarshal.BeginInvoke(_DisplayEvent, new object[] { this, e } );
            }
        }

        protected void OnLampEvent(LampEventArgs e) {
            if (_LampEvent != null) {
                this.mSyncMarshal.BeginInvoke(_LampEvent, new object[] { this, e });
            }
        }

        protected void OnMediaEvent(MediaEventArgs e) {
            if (_MediaEvent != null) {
                this.mSyncMarshal.BeginInvoke(_MediaEvent, new object[] { this, e });
            }
        }

        protected void OnEndpointEvent(EndpointEventArgs e) {
            if (_EndpointEvent != null) {
                this.mSyncMarshal.BeginInvoke(_EndpointEvent, new object[] { this, e });
            }
        }

        protected void OnConfigEvent(ConfigEventArgs e) {
            if (_ConfigEvent != null) {
                this.mSyncMarshal.BeginInvoke(_ConfigEvent, new object[] { this, e });
            }
        }

        protected void OnIsConfiguredEvent(IsConfiguredEventArgs e) {
            if (_IsConfiguredEvent != null) {
                this.mSyncMarshal.BeginInvoke(_IsConfiguredEvent, new object[] { this, e });
            }
        }

        protected void OnProgressEvent(ProgressEventArgs e) {
            if (_ProgressEvent != null) {
                this.mSyncMarshal.BeginInvoke(_ProgressEvent, new object[] { this, e });
            }
        }

        protected void OnBadSetConfigEvent(BadSetConfigEventArgs e) {
            if (_BadSetConfigEvent != null) {
                this.mSyncMarshal.BeginInvoke(_BadSetConfigEvent, new object[] { this, e });
            }
        }

        /// <summary>
        /// Status results reuse ConfigEventArgs and go to StatusEvent rather than ConfigEvent.
        /// </summary>
        protected void OnStatusEvent(ConfigEventArgs e) {
                if (_StatusEvent != null) {
                    this.mSyncMarshal.BeginInvoke(_StatusEvent, new object[] { this, e });
            }
        }

        protected void OnBadGetStatusEvent(BadGetStatusEventArgs e) {
            if (_BadGetStatusEvent != null) {
                this.mSyncMarshal.BeginInvoke(_BadGetStatusEvent, new object[] { this, e });
            }
        }

        /// <summary>
        /// get_debug_info results go to DbgInfoEvent.
        /// </summary>
        protected void OnGetDebugInfoEvent(ConfigEventArgs e) {
            if (_DbgInfoEvent != null) {
                this.mSyncMarshal.BeginInvoke(_DbgInfoEvent, new object[] { this, e });
            }
        }

        protected void OnBadDebugInfoEvent(ConfigEventArgs e) {
            if (_BadDbgInfoEvent != null) {
                this.mSyncMarshal.BeginInvoke(_BadDbgInfoEvent, new object[] { this, e });
            }
        }

        protected void OnAudioDeviceEvent(AudioDeviceEventArgs e) {
                if (_AudioDeviceEvent != null) {
                    this.mSyncMarshal.BeginInvoke(_AudioDeviceEvent, new object[] { this, e });
                }
        }

        
       
        /// <summary>
        /// Returns false when not connected or when commandDelegate is null. Otherwise it returns
        /// true, including for null or empty commands, which are only logged, and for calls from
        /// another thread, which are re-posted to the interface thread and return true before the
        /// send happens. A failure in the re-posted call returns false there, and the original
        /// caller never sees it.
        /// </summary>
        protected bool SendCommand(String command) {
            if(!connected || commandDelegate == null) {
                return false; // already disconnected
            }

            if (command != null && command.Length > 0) {

                Console.WriteLine("**** Received cmd: {0}", command);

                string logMsg;

                logMsg = String.Format("**** Received cmd: {0}", command);
                LogMsg(LogErrEnum.ErrorLogType.DBG, logMsg);


                if (this.mSyncMarshal.InvokeRequired) {
                    // Re-entering through the marshal puts every socket write on the interface
                    // thread, so sends never overlap. The re-posted call passes the connected
                    // check again before sending.
                    this.mSyncMarshal.BeginInvoke(new CommandCallback(SendCommand), new object[1] { command });
                }
                else {

                    try {
                        int bytesSent = 0;
                        int totalSent = 0;
                        int offset = 0;

                        Console.WriteLine("Sending {0}", command);
                        logMsg = String.Format("Sending {0}", command);
                        LogMsg(LogErrEnum.ErrorLogType.DBG, logMsg);

                        // Encoded as ASCII to match the decoding on receive; characters outside
                        // ASCII are sent as '?'.
                        byte[] buf = Encoding.ASCII.GetBytes(command);
                        int messageSize = buf.Length;
                        Console.Write("Buff size {0} bytes, ", messageSize);

                        // Loops until the whole buffer is sent, moving offset forward by each
                        // returned count. For a datagram socket a successful Send covers the whole
                        // buffer, so one pass is typical: a 12-byte command sends 12 bytes and
                        // messageSize reaches 0.
                        while  (messageSize > 0)  {
                            bytesSent = this.mSocket.Send(buf, offset, messageSize, SocketFlags.None);

                            if(bytesSent >= 0) {
                                messageSize -= bytesSent;
                                offset += bytesSent;
                                totalSent += bytesSent;
                            }
                            else { 
                                break;
                            }
                        }

                    } 
                    catch(ObjectDisposedException e) {
                            logMsg = String.Format("Error sending: ObjectDisposedException: {0}", e.ToString());
                            LogMsg(LogErrEnum.ErrorLogType.ERR, logMsg);
                            return false;
                    }
                    catch(ArgumentOutOfRangeException e) {
                        logMsg = String.Format("Error sending: ArgumentOutOfRangeException: {0}",e.ToString());
                        LogMsg(LogErrEnum.ErrorLogType.ERR, logMsg);
                        return false;
                    }
                    catch (System.Net.Sockets.SocketException e) {
                        logMsg = String.Format("Error sending: SocketException: {0}", e.ToString());
                        LogMsg(LogErrEnum.ErrorLogType.ERR, logMsg);

                        return false;
                    }
                    catch (Exception e) {
                        logMsg = String.Format("Error sending: Exception: {0}", e.ToString());
                        LogMsg(LogErrEnum.ErrorLogType.ERR, logMsg);
                        return  false;
                    }
                }
                
            } else  {
                // A null command is logged as an error and an empty one as a warning. Neither
                // reaches the socket, yet both return true.
                if( command == null) {
                    LogMsg(LogErrEnum.ErrorLogType.ERR, "Command is null.");
                }
                else {
                    LogMsg(LogErrEnum.ErrorLogType.WRN, "Command is empty.");
                }
            }
            return true;
        }

    #region IDisposable Members

        /// <summary>
        /// Public entry point that runs the disposing path, which disconnects and closes the
        /// socket.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
        }
        
        /// <summary>
        /// Only the disposing path does any work: it disconnects, resets the phone status to idle,
        /// closes and clears the socket, and leaves connected false. A second call finds connected
        /// false and the socket null, so it does nothing further.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if(disposing) {
 				// Runs before Close so the reader is told to stop, and the socket shut down,
 				// before its handle is released.
 				this.Disconnect();
                this.mPhoneStatus = SocketECPComm.phoneStatus.idle;
                if(this.mSocket != null) {

                    // Shutdown in Disconnect leaves the handle open; Close releases it.
                    this.mSocket.Close(); // allows socket and corresponding resources to be freed
                    this.mSocket = null;
                }

                if(this.connected) {
                    this.connected = false;
                }
            }
        }

    #endregion
    }
}
