/*
 * Engine: a stand-in for the local phone engine and the call server behind it, not the real one.
 * It serves the ECP link (one ASCII XML message per UDP datagram on 127.0.0.1), answers the sender
 * of each datagram, and computes its replies from its state. Typed commands (ring, drop, msg...)
 * make incoming calls and messages by hand. Call state, display and lamps: Phone.cs.
 * Configuration: Config.cs.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace PhoneEngine
{
    public partial class Engine : IDisposable
    {
        const string Usage = "commands: ring N [caller] | drop N | msg on [count] | msg off | state | help | quit   (N = 1..4 or ic)";

        readonly object sync = new object();
        readonly Socket socket;
        Thread reader;
        volatile bool stopping;
        EndPoint client;        // sender of the last datagram: where unsolicited messages go
        bool connected;
        int contextId;

        // SERVER settings and audio devices, kept for status
        string autoDnd = "off", dndNumber = "", dndMessage = "";
        string audioPrimary = "", audioHeadset = "", audioRing = "", audioActive = "primary_device", audioDualRing = "0", audioEcho = "";

        /// <summary>The bound UDP port (the OS-chosen one when constructed with 0).</summary>
        public int Port { get; private set; }

        /// <summary>Where datagrams ("&lt;- ", "-&gt; ") and notes are logged; Console.Out by default, null for none.</summary>
        public TextWriter Log { get; set; }

        public Engine(int port)
        {
            Log = Console.Out;
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new IPEndPoint(IPAddress.Loopback, port));
            socket.ReceiveTimeout = 200;    // lets the reader notice Dispose
            Port = ((IPEndPoint)socket.LocalEndPoint).Port;
            InitConfig();
        }

        public void Start()
        {
            lock (sync) {
                if (reader != null) {
                    return;
                }
                reader = new Thread(ReadLoop) { IsBackground = true, Name = "PhoneEngine reader" };
                reader.Start();
            }
        }

        public void Dispose()
        {
            stopping = true;
            if (reader != null && reader != Thread.CurrentThread) {
                reader.Join(2000);
            }
            socket.Close();
        }

        void ReadLoop()
        {
            byte[] buf = new byte[65536];
            while (!stopping) {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int count;
                try {
                    count = socket.ReceiveFrom(buf, ref from);
                }
                catch (SocketException) {
                    continue;   // receive timeout, or a reset reported for an earlier send
                }
                catch (ObjectDisposedException) {
                    break;
                }
                if (stopping) {
                    break;
                }
                string text = Encoding.ASCII.GetString(buf, 0, count).Trim();
                lock (sync) {
                    Write("<- " + text);
                    client = from;
                    try {
                        Handle(text);
                    }
                    catch (Exception e) {
                        Write("!! error handling message: " + e.Message);
                    }
                }
            }
        }

        /// <summary>Dispatches one received message on its root element name.</summary>
        void Handle(string text)
        {
            XmlReader x;
            try {
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                x = XmlReader.Create(new StringReader(text), settings);
                x.MoveToContent();
            }
            catch (XmlException) {
                Write("!! not XML, ignored");
                return;
            }
            switch (x.NodeType == XmlNodeType.Element ? x.Name : "") {
                case "get_is_configured":
                    Send("<is_configured_evt configured=\"" + YesNo(IsConfigured()) + "\"/>");
                    break;
                case "connect":
                    Connect();
                    break;
                case "disconnect":
                    connected = false;
                    break;
                case "key":
                    if (connected) {
                        Key(x.GetAttribute("id") ?? "");
                    }
                    else {
                        Write("!! key ignored: not connected");
                    }
                    break;
                case "get_cfg_info":
                    Send("<cfg_info>" + ConfigSections() + "</cfg_info>");
                    break;
                case "set_cfg_info":
                    SetConfig(x.GetAttribute("parm_id"), x.GetAttribute("value"));
                    break;
                case "get_status_info":
                    Send(connected ? "<status_info>" + StatusSections() + "</status_info>" : "<bad_get_status/>");
                    break;
                case "get_debug_info":
                    Send("<get_debug_info><config_info>" + ConfigSections() + "</config_info><status_info>"
                        + StatusSections() + "</status_info></get_debug_info>");
                    break;
                case "SERVER":
                    autoDnd = Clip(x.GetAttribute("AUTODND") ?? autoDnd);
                    dndNumber = Clip(x.GetAttribute("DNDNumber") ?? dndNumber);
                    dndMessage = Clip(x.GetAttribute("DNDMessage") ?? dndMessage);
                    break;
                case "audio_device_cmd":
                    AudioDevice(x);
                    break;
                default:
                    Write("!! unknown message ignored");
                    break;
            }
        }

        void Connect()
        {
            string ctx = (++contextId).ToString();
            if (!IsConfigured()) {
                // Text after '@' is the failure shown to the user; context ids 1030-1038 mark failures.
                Send("<progress status=\"failed\" info=\"Connection failed@The phone is not configured.\" context_id=\"1030\"/>");
                return;
            }
            connected = true;
            string server = ConfigValue("CC_SRV_PRI_IP");
            Send("<endpoint type=\"IT8602\" mode=\"" + EndpointMode + "\" fw_ver=\"" + FirmwareVersion + "\" dsp_ver=\"" + DspVersion + "\"/>");
            Send(Progress("pending", "Contacting call server " + server, 10, ctx));
            Send(Progress("pending", "Registering with call server " + server, 50, ctx));
            Send(Progress("pending", "Loading extension " + ConfigValue("CC_EXTENSION"), 80, ctx));
            Send(Progress("complete", "Connected", 100, ctx));
            menu = Menu.None;
            Publish(true);
        }

        static string Progress(string status, string info, int pct, string ctx)
        {
            return "<progress status=\"" + status + "\" info=\"" + Esc(info) + "\" pct_complete=\"" + pct + "\" context_id=\"" + ctx + "\"/>";
        }

        void AudioDevice(XmlReader x)
        {
            string primary = x.GetAttribute("pri_device_id"), headset = x.GetAttribute("headset_device_id");
            string waveIn = x.GetAttribute("win_device_id"), waveOut = x.GetAttribute("waveout_device_id");
            if (primary == null && headset == null && (waveIn != null || waveOut != null)) {
                primary = waveIn;       // custom form: input as primary, output as headset
                headset = waveOut;
                audioRing = Clip(x.GetAttribute("ringot_device") ?? "");
            }
            else {
                audioRing = "";
            }
            audioPrimary = Clip(primary ?? "");
            audioHeadset = Clip(headset ?? "");
            audioActive = string.Equals(x.GetAttribute("active_device"), "headset_device", StringComparison.OrdinalIgnoreCase)
                ? "headset_device" : "primary_device";
            audioDualRing = x.GetAttribute("dual_device_ring") ?? audioDualRing;
            audioEcho = Clip(x.GetAttribute("echo_algorithm") ?? audioEcho);
            Send("<audio_device_evt primary_device=\"" + Esc(audioPrimary) + "\" headset_device=\"" + Esc(audioHeadset)
                + "\" active_device=\"" + audioActive + "\"/>");
        }

        /// <summary>Runs one typed console command and returns a short reply.</summary>
        public string Command(string line)
        {
            string[] w = (line ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) {
                return "";
            }
            lock (sync) {
                switch (w[0].ToLowerInvariant()) {
                    case "ring": {
                        int i = LineArg(w);
                        if (i < 0) {
                            return "usage: ring N [caller]   (N = 1..4 or ic)";
                        }
                        if (lines[i].State != LineState.Idle) {
                            return LineTitle(i) + " is busy (" + lines[i].State + ")";
                        }
                        lines[i].State = LineState.Ringing;
                        lines[i].Number = w.Length > 2 ? Clip(string.Join(" ", w, 2, w.Length - 2)) : (i == 4 ? "Ext 202" : "555-010" + (i + 1));
                        menu = Menu.None;
                        return LineTitle(i) + " ringing from " + lines[i].Number + Sent();
                    }
                    case "drop": {
                        int i = LineArg(w);
                        if (i < 0) {
                            return "usage: drop N   (N = 1..4 or ic)";
                        }
                        if (lines[i].State == LineState.Idle) {
                            return LineTitle(i) + " is already idle";
                        }
                        EndCall(i);
                        return LineTitle(i) + " dropped by the far end" + Sent();
                    }
                    case "msg":
                        if (w.Length >= 2 && w[1].Equals("on", StringComparison.OrdinalIgnoreCase)) {
                            int n = 2;
                            if (w.Length > 2 && (!int.TryParse(w[2], out n) || n < 1 || n > 99)) {
                                return "usage: msg on [count 1..99]";
                            }
                            messages = n;
                            return messages + " messages waiting" + Sent();
                        }
                        if (w.Length == 2 && w[1].Equals("off", StringComparison.OrdinalIgnoreCase)) {
                            messages = 0;
                            return "no messages waiting" + Sent();
                        }
                        return "usage: msg on [count] | msg off";
                    case "state":
                        return StateText();
                    case "help":
                        return Usage;
                    case "quit":
                        return "bye";
                    default:
                        return "unknown command '" + w[0] + "'; " + Usage;
                }
            }
        }

        /// <summary>Publishes the change made by a command, and says whether anyone saw it.</summary>
        string Sent()
        {
            Publish(false);
            return connected && client != null ? "" : " (not connected: nothing sent)";
        }

        static int LineArg(string[] w)
        {
            int n;
            if (w.Length < 2) {
                return -1;
            }
            if (w[1].Equals("ic", StringComparison.OrdinalIgnoreCase)) {
                return 4;
            }
            return int.TryParse(w[1], out n) && n >= 1 && n <= 4 ? n - 1 : -1;
        }

        string StateText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("connected=" + YesNo(connected) + " configured=" + YesNo(IsConfigured()));
            sb.Append(" server=" + (ConfigValue("CC_SRV_PRI_IP").Length > 0 ? ConfigValue("CC_SRV_PRI_IP") : "(none)"));
            sb.Append(" client=" + (client != null ? client.ToString() : "(none)") + Environment.NewLine);
            for (int i = 0; i < lines.Length; i++) {
                sb.Append((i == 4 ? "ic" : "line" + (i + 1)) + "=" + LineStatus(i) + (i < 4 ? ", " : Environment.NewLine));
            }
            sb.Append("dnd=" + OnOff(dnd) + " fwd=" + OnOff(forward) + " mute=" + OnOff(mute) + " messages=" + messages
                + " textentry=" + OnOff(textEntry) + " menu=" + menu);
            return sb.ToString();
        }

        /// <summary>Sends one message to the client (the last sender) and logs it.</summary>
        void Send(string message)
        {
            if (client == null) {
                Write("!! no client to send to: " + message);
                return;
            }
            byte[] bytes = Encoding.ASCII.GetBytes(message);
            if (bytes.Length >= 8192) {
                Write("!! message over 8 KB");
            }
            try {
                socket.SendTo(bytes, client);
                Write("-> " + message);
            }
            catch (Exception e) {
                Write("!! send failed: " + e.Message);
            }
        }

        void Write(string text)
        {
            TextWriter log = Log;
            if (log != null) {
                log.WriteLine(text);
                log.Flush();
            }
        }

        /// <summary>XML-escapes text for attributes and content; non-ASCII becomes a character reference.</summary>
        static string Esc(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s ?? "") {
                switch (c) {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '"': sb.Append("&quot;"); break;
                    case '\'': sb.Append("&apos;"); break;
                    default:
                        if (c < 32 || c > 126) {
                            sb.Append("&#" + (int)c + ";");
                        }
                        else {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        static string Clip(string s)
        {
            return s.Length > MaxText ? s.Substring(0, MaxText) : s;
        }

        static string YesNo(bool b) { return b ? "yes" : "no"; }
        static string OnOff(bool b) { return b ? "on" : "off"; }
    }
}
