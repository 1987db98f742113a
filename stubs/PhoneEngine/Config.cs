/*
 * Configuration and status of the PhoneEngine stand-in (not the real phone engine): the parameters
 * that get_cfg_info reports and set_cfg_info changes, with their types, defaults and value checks,
 * and the status sections built from the engine's state.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PhoneEngine
{
    class Parameter
    {
        public string Section, Id, Name, Type, Value, Values;
        public bool Modifiable;

        public Parameter(string section, string id, string name, string type, string value, string values = null, bool modifiable = true)
        {
            Section = section; Id = id; Name = name; Type = type; Value = value; Values = values; Modifiable = modifiable;
        }
    }

    public partial class Engine
    {
        const int MaxText = 128;    // longest TEXT/PASSWORD value kept, so replies stay well under 8 KB
        const string EndpointMode = "attached";
        const string FirmwareVersion = "8.2(1.0.0)", DspVersion = "DSP-1.(9.0.0)";

        readonly List<Parameter> config = new List<Parameter>();

        void InitConfig()
        {
            const string cs = "Call Server", net = "Network", log = "Logging";
            config.Add(new Parameter(cs, "CC_SRV_PRI_IP", "Primary Call Server", "IP_ADDR", ""));
            config.Add(new Parameter(cs, "CC_SRV_SEC_IP", "Secondary Call Server", "IP_ADDR", "0.0.0.0"));
            config.Add(new Parameter(cs, "CC_SRV_PORT", "Call Server Port", "PORT", "5060"));
            config.Add(new Parameter(cs, "CC_EXTENSION", "Extension", "TEXT", "201"));
            config.Add(new Parameter(cs, "CC_PASSWORD", "Extension Password", "PASSWORD", "1234"));
            config.Add(new Parameter(cs, "CC_ENDPOINT_TYPE", "Endpoint Type", "TEXT", "IT8602", null, false));
            config.Add(new Parameter(net, "NET_DEVICE_ID", "Device ID", "DEVICE_ID", "00:0A:1B:2C:3D:4E"));
            config.Add(new Parameter(net, "NET_VOICE_TOS", "Voice TOS Byte", "HEX", "B8"));
            config.Add(new Parameter(net, "NET_KEEPALIVE", "Keep-alive Seconds", "NUMBER", "30", "10-60;120"));
            config.Add(new Parameter(net, "NET_CODEC", "Voice Codec", "CHOICE", "G.711u", "G.711u;G.711a;G.729"));
            config.Add(new Parameter(net, "NET_VAD", "Silence Suppression", "ENABLED_DISABLED", "disabled"));
            config.Add(new Parameter(log, "LOG_PATH", "Log Folder", "TEXT", @"C:\CallaTor\Logs"));
            config.Add(new Parameter(log, "LOG_LEVEL", "Log Level", "CHOICE", "INFO", "ERROR;WARNING;INFO;DEBUG"));
            config.Add(new Parameter(log, "LOG_TRACE", "Message Trace", "ENABLED_DISABLED", "enabled"));
        }

        Parameter FindParameter(string id)
        {
            return config.Find(p => p.Id == id);
        }

        string ConfigValue(string id)
        {
            Parameter p = FindParameter(id);
            return p != null ? p.Value : "";
        }

        /// <summary>Configured means the primary call server is a dotted IPv4 address other than 0.0.0.0.</summary>
        bool IsConfigured()
        {
            string ip = ConfigValue("CC_SRV_PRI_IP");
            return IsIPv4(ip) && ip != "0.0.0.0";
        }

        void SetConfig(string id, string value)
        {
            Parameter p = FindParameter(id);
            if (p != null && p.Modifiable && Valid(p, value)) {
                p.Value = value;
                Send("<set_cfg_success parm_id=\"" + Esc(id) + "\"/>");
                Publish(false);     // the extension shows on the idle display
            }
            else {
                Send("<bad_set_cfg parm_id=\"" + Esc(id) + "\"/>");
            }
        }

        static bool Valid(Parameter p, string v)
        {
            if (v == null) {
                return false;
            }
            switch (p.Type) {
                case "PORT":
                    return Digits(v, 5) && int.Parse(v) <= 65535;
                case "NUMBER":
                    return Digits(v, 9) && InRanges(int.Parse(v), p.Values);
                case "HEX":
                    return v.Length > 0 && v.Length <= 16 && Hex(v);
                case "IP_ADDR":
                    return IsIPv4(v);
                case "DEVICE_ID": {
                    string[] parts = v.Split(':');
                    return parts.Length == 6 && Array.TrueForAll(parts, s => s.Length == 2 && Hex(s));
                }
                case "CHOICE":
                    return Array.IndexOf((p.Values ?? "").Split(';'), v) >= 0;
                case "ENABLED_DISABLED":
                    return v == "enabled" || v == "disabled";
                default:    // TEXT, PASSWORD
                    return v.Length > 0 && v.Length <= MaxText;
            }
        }

        static bool Digits(string s, int maxLength)
        {
            if (s.Length == 0 || s.Length > maxLength) {
                return false;
            }
            foreach (char c in s) {
                if (c < '0' || c > '9') {
                    return false;
                }
            }
            return true;
        }

        static bool Hex(string s)
        {
            foreach (char c in s) {
                if (Uri.IsHexDigit(c) == false) {
                    return false;
                }
            }
            return true;
        }

        static bool IsIPv4(string s)
        {
            string[] parts = (s ?? "").Split('.');
            return parts.Length == 4 && Array.TrueForAll(parts, x => Digits(x, 3) && int.Parse(x) <= 255);
        }

        /// <summary>Ranges look like "10-60;120": a value must fall in one of them.</summary>
        static bool InRanges(int n, string ranges)
        {
            foreach (string r in (ranges ?? "").Split(';')) {
                string[] ends = r.Split('-');
                int lo, hi;
                if (ends.Length == 1 && int.TryParse(ends[0], out lo) && n == lo) {
                    return true;
                }
                if (ends.Length == 2 && int.TryParse(ends[0], out lo) && int.TryParse(ends[1], out hi) && n >= lo && n <= hi) {
                    return true;
                }
            }
            return false;
        }

        string ConfigSections()
        {
            List<string[]> items = new List<string[]>();
            foreach (Parameter p in config) {
                string extra = (p.Values != null ? " values=\"" + Esc(p.Values) + "\"" : "")
                    + " type=\"" + p.Type + "\" modifiable=\"" + YesNo(p.Modifiable) + "\"";
                items.Add(new string[] { p.Section, p.Id, p.Name, p.Value, extra });
            }
            return Sections(items);
        }

        string StatusSections()
        {
            List<string[]> items = new List<string[]>();
            Action<string, string, string, string> add = (s, id, name, value) => items.Add(new string[] { s, id, name, value, " type=\"TEXT\"" });
            string server = ConfigValue("CC_SRV_PRI_IP");
            add("Connection", "CONNECTED", "Connected", YesNo(connected));
            add("Connection", "CONFIGURED", "Configured", YesNo(IsConfigured()));
            add("Connection", "CALL_SERVER", "Call Server", server.Length > 0 ? server : "none");
            add("Connection", "CALL_SERVER_SEC", "Secondary Call Server", ConfigValue("CC_SRV_SEC_IP"));
            add("Connection", "EXTENSION", "Extension", ConfigValue("CC_EXTENSION"));
            add("Connection", "ENDPOINT", "Endpoint", "IT8602 " + FirmwareVersion + " " + DspVersion);
            for (int i = 0; i < lines.Length; i++) {
                add("Lines", i == 4 ? "LINE_IC" : "LINE" + (i + 1), i == 4 ? "Intercom" : "Line " + (i + 1), LineStatus(i));
            }
            add("Features", "DND", "Do Not Disturb", OnOff(dnd));
            add("Features", "FORWARD", "Call Forwarding", OnOff(forward));
            add("Features", "MSG_WAITING", "Messages Waiting", messages.ToString());
            add("Features", "MUTE", "Mute", OnOff(mute));
            add("Features", "TEXT_ENTRY", "Text Entry Mode", OnOff(textEntry));
            add("Features", "AUTO_DND", "Auto DND", autoDnd);
            add("Features", "DND_NUMBER", "DND Number", dndNumber);
            add("Features", "DND_MESSAGE", "DND Message", dndMessage);
            add("Audio", "AUDIO_PRIMARY", "Primary Device", audioPrimary);
            add("Audio", "AUDIO_HEADSET", "Headset Device", audioHeadset);
            add("Audio", "AUDIO_RING", "Ring Device", audioRing);
            add("Audio", "AUDIO_ACTIVE", "Active Device", audioActive);
            add("Audio", "AUDIO_DUAL_RING", "Dual Device Ring", audioDualRing);
            add("Audio", "AUDIO_ECHO", "Echo Algorithm", audioEcho);
            return Sections(items);
        }

        /// <summary>Items are {section, parm_id, parm_name, value, extra attributes}, grouped in order.</summary>
        static string Sections(List<string[]> items)
        {
            StringBuilder sb = new StringBuilder();
            string section = null;
            for (int i = 0; i < items.Count; i++) {
                string[] it = items[i];
                if (it[0] != section) {
                    if (section != null) {
                        sb.Append("</section>");
                    }
                    section = it[0];
                    sb.Append("<section section_name=\"" + Esc(section) + "\">");
                }
                sb.Append("<parameter parm_id=\"" + Esc(it[1]) + "\" parm_name=\"" + Esc(it[2]) + "\" value=\"" + Esc(it[3]) + "\""
                    + it[4] + " context_id=\"" + (i + 1) + "\"/>");
            }
            if (section != null) {
                sb.Append("</section>");
            }
            return sb.ToString();
        }
    }
}
