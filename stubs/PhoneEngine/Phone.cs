/*
 * Phone state of the PhoneEngine stand-in (not the real phone engine): the lines CALL1-4 and IC,
 * DND, forwarding, mute, messages and a small menu model; the key handling that changes them; and
 * the 6x16 display and lamps computed from them and sent when they change.
 */
using System;
using System.Collections.Generic;

namespace PhoneEngine
{
    enum LineState { Idle, Ringing, Active, Held }

    enum Menu { None, Directory, Calls, Messages, Program, Review }

    class Line
    {
        public LineState State;
        public string Number = "";
    }

    public partial class Engine
    {
        /// <summary>What the display shows: two text rows and left/right soft-key choices on rows 3-6.</summary>
        class Screen
        {
            public string Top = "", Second = "";
            public string[] Left = new string[4], Right = new string[4];
            public int Line = -1;   // the line the screen is about, if any
        }

        static readonly string[] ProgNumbers = { "6001", "6002", "6003", "6004", "6005" };
        static readonly string[,] DirectoryEntries = { { "OPERATOR", "0" }, { "SALES", "5100" }, { "SUPPORT", "5200" } };

        readonly Line[] lines = { new Line(), new Line(), new Line(), new Line(), new Line() };  // CALL1-4, IC
        bool dnd, forward, mute, textEntry;
        int messages;
        string lastDialled = "";
        Menu menu = Menu.None;
        int progShown;      // PROG key last pressed in program/review mode, 0 for none
        string[] sentRows;
        readonly Dictionary<string, string> sentLamps = new Dictionary<string, string>();

        void Key(string id)
        {
            int n;
            if (id.Length > 1 && id[0] == 'S' && int.TryParse(id.Substring(1), out n) && n >= 1 && n <= 8) {
                SoftKey(n);
            }
            else if (id.Length > 1 && id[0] == 'F' && int.TryParse(id.Substring(1), out n)) {
                FeatureKey(n);
            }
            else if (id == "EM") {
                textEntry = !textEntry;
            }
            else {
                Write("!! unknown key " + id);
                return;
            }
            Publish(false);
        }

        void FeatureKey(int n)
        {
            if (n >= 1 && n <= 5) {
                LineKey(n - 1);
            }
            else if (n >= 16 && n <= 20) {
                if (menu == Menu.Program || menu == Menu.Review) {
                    progShown = n - 15;
                }
                else {
                    Dial("PROG " + (n - 15) + " " + ProgNumbers[n - 16]);
                }
            }
            else {
                switch (n) {
                    case 6: mute = Find(LineState.Active) >= 0 && !mute; break;
                    case 7: dnd = !dnd; break;
                    case 8: dnd = true; break;
                    case 9: dnd = false; break;
                    case 10: ToggleMenu(Menu.Program); break;
                    case 11: if (lastDialled.Length > 0) { Dial(lastDialled); } break;
                    case 12: ToggleMenu(Menu.Review); break;
                    case 14: ToggleMenu(Menu.Messages); break;
                    case 15: forward = !forward; break;
                    case 21: { int i = Find(LineState.Ringing); if (i >= 0) { MakeActive(i); } break; }
                    default: Write("!! key F" + n + " does nothing here"); break;
                }
            }
        }

        void ToggleMenu(Menu m)
        {
            menu = menu == m ? Menu.None : m;
            progShown = 0;
        }

        /// <summary>A line key starts a call on an idle line, answers a ringing one, ends the active one, resumes a held one.</summary>
        void LineKey(int i)
        {
            switch (lines[i].State) {
                case LineState.Idle:
                    lines[i].Number = i == 4 ? "100" : "500" + (i + 1);
                    if (i < 4) {
                        lastDialled = lines[i].Number;
                    }
                    MakeActive(i);
                    break;
                case LineState.Active:
                    EndCall(i);
                    break;
                default:
                    MakeActive(i);
                    break;
            }
        }

        void SoftKey(int n)
        {
            Screen s = BuildScreen();
            string label = n % 2 == 1 ? s.Left[(n - 1) / 2] : s.Right[(n - 1) / 2];
            if (string.IsNullOrEmpty(label)) {
                return;
            }
            switch (label) {
                case "ANSWER": case "RESUME": MakeActive(s.Line); break;
                case "IGNORE": case "END": case "XFER": EndCall(s.Line); break;
                case "HOLD": lines[s.Line].State = LineState.Held; mute = false; break;
                case "MUTE": mute = !mute; break;
                case "DIR": menu = Menu.Directory; break;
                case "CALLS": menu = Menu.Calls; break;
                case "FWD": forward = !forward; break;
                case "DND": dnd = !dnd; break;
                case "REDIAL": Dial(lastDialled); break;
                case "CLEAR": messages = 0; break;
                case "EXIT": menu = Menu.None; progShown = 0; break;
                default:
                    for (int d = 0; d < DirectoryEntries.GetLength(0); d++) {
                        if (DirectoryEntries[d, 0] == label) {
                            Dial(label + " " + DirectoryEntries[d, 1]);
                        }
                    }
                    break;
            }
        }

        /// <summary>Calls a number on the first idle CALL line; does nothing when all four are busy.</summary>
        void Dial(string number)
        {
            for (int i = 0; i < 4; i++) {
                if (lines[i].State == LineState.Idle) {
                    lines[i].Number = number;
                    lastDialled = number;
                    MakeActive(i);
                    return;
                }
            }
            Write("!! no idle line to call " + number);
        }

        /// <summary>Makes line i the active call; any other active call goes on hold.</summary>
        void MakeActive(int i)
        {
            for (int j = 0; j < lines.Length; j++) {
                if (j != i && lines[j].State == LineState.Active) {
                    lines[j].State = LineState.Held;
                }
            }
            lines[i].State = LineState.Active;
            mute = false;
            menu = Menu.None;
        }

        void EndCall(int i)
        {
            if (lines[i].State == LineState.Active) {
                mute = false;
            }
            lines[i].State = LineState.Idle;
            lines[i].Number = "";
        }

        int Find(LineState state)
        {
            return Array.FindIndex(lines, l => l.State == state);
        }

        static string LineTitle(int i)
        {
            return i == 4 ? "Intercom" : "Line " + (i + 1);
        }

        string LineStatus(int i)
        {
            Line l = lines[i];
            return l.State == LineState.Idle ? "Idle" : (l.State == LineState.Held ? "On Hold" : l.State.ToString()) + " " + l.Number;
        }

        Screen BuildScreen()
        {
            Screen s = new Screen();
            int ringing = Find(LineState.Ringing), active = Find(LineState.Active), held = Find(LineState.Held);
            if (ringing >= 0) {
                s.Line = ringing;
                s.Top = ringing == 4 ? "Intercom Ringing" : "Call " + (ringing + 1) + " Ringing";
                s.Second = lines[ringing].Number;
                Choices(s, 0, "ANSWER", "IGNORE");
            }
            else if (menu == Menu.Directory) {
                s.Top = "Directory";
                s.Second = "Select to call";
                Choices(s, 0, DirectoryEntries[0, 0], DirectoryEntries[1, 0]);
                Choices(s, 1, DirectoryEntries[2, 0], null);
                Choices(s, 3, null, "EXIT");
            }
            else if (menu == Menu.Calls) {
                s.Top = "Recent Calls";
                s.Second = lastDialled.Length > 0 ? lastDialled : "No calls";
                Choices(s, 0, lastDialled.Length > 0 ? "REDIAL" : null, null);
                Choices(s, 3, null, "EXIT");
            }
            else if (menu == Menu.Messages) {
                s.Top = "Messages";
                s.Second = messages > 0 ? messages + (messages == 1 ? " Message" : " Messages") : "No Messages";
                Choices(s, 0, messages > 0 ? "CLEAR" : null, null);
                Choices(s, 3, null, "EXIT");
            }
            else if (menu == Menu.Program || menu == Menu.Review) {
                s.Top = menu == Menu.Program ? "Program Mode" : "Review Mode";
                s.Second = progShown > 0 ? "PROG " + progShown + " = " + ProgNumbers[progShown - 1] : "Press PROG key";
                Choices(s, 3, null, "EXIT");
            }
            else if (active >= 0) {
                s.Line = active;
                s.Top = LineTitle(active) + " Active";
                s.Second = lines[active].Number;
                Choices(s, 0, "HOLD", "END");
                Choices(s, 1, "XFER", "MUTE");
            }
            else if (held >= 0) {
                s.Line = held;
                s.Top = LineTitle(held) + " On Hold";
                s.Second = lines[held].Number;
                Choices(s, 0, "RESUME", "END");
            }
            else {
                s.Top = "CallaTor 8602";
                s.Second = dnd ? "DND" : forward ? "Forward On" : messages > 0 ? messages + (messages == 1 ? " Message" : " Messages")
                    : "Ext " + ConfigValue("CC_EXTENSION");
                Choices(s, 0, "DIR", "CALLS");
                Choices(s, 1, "FWD", "DND");
            }
            return s;
        }

        static void Choices(Screen s, int row, string left, string right)
        {
            s.Left[row] = left;
            s.Right[row] = right;
        }

        /// <summary>Six rows of exactly 16 characters: text rows 1-2, then left choice at column 0 and right choice ending at column 15.</summary>
        static string[] Render(Screen s)
        {
            string[] rows = new string[6];
            rows[0] = Fit(s.Top, 16).PadRight(16);
            rows[1] = Fit(s.Second, 16).PadRight(16);
            for (int r = 0; r < 4; r++) {
                string right = Fit(s.Right[r] ?? "", 14);
                string left = Fit(s.Left[r] ?? "", right.Length > 0 ? 14 - right.Length : 16);
                rows[r + 2] = left.PadRight(16 - right.Length) + right;
            }
            return rows;
        }

        static string Fit(string s, int max)
        {
            return s.Length > max ? s.Substring(0, max) : s;
        }

        /// <summary>Lamp id -> "ipm color", in sending order.</summary>
        List<KeyValuePair<string, string>> Lamps()
        {
            List<KeyValuePair<string, string>> l = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < lines.Length; i++) {
                string[] cadence = { "F red", "B green", "N green", "I amber" };
                l.Add(new KeyValuePair<string, string>("F" + (i + 1), cadence[(int)lines[i].State]));
            }
            l.Add(new KeyValuePair<string, string>("F6", mute ? "N red" : "F red"));
            l.Add(new KeyValuePair<string, string>("F7", dnd ? "N red" : "F red"));
            l.Add(new KeyValuePair<string, string>("F14", messages > 0 ? "N red" : "F red"));
            l.Add(new KeyValuePair<string, string>("F15", forward ? "N green" : "F green"));
            l.Add(new KeyValuePair<string, string>("SP", Find(LineState.Active) >= 0 ? "N green" : "F green"));
            l.Add(new KeyValuePair<string, string>("EM", textEntry ? "N green" : "F green"));
            return l;
        }

        /// <summary>Sends the display (whole screen, if it changed) and the lamps that changed; everything when all is set.</summary>
        void Publish(bool all)
        {
            if (!connected || client == null) {
                return;
            }
            string[] rows = Render(BuildScreen());
            if (all || sentRows == null || string.Join("|", rows) != string.Join("|", sentRows)) {
                for (int r = 0; r < 6; r++) {
                    Send("<display row=\"" + (r + 1) + "\" col=\"0\"" + (r == 0 ? " clr_scr=\"yes\"" : "") + ">" + Esc(rows[r]) + "</display>");
                }
                sentRows = rows;
            }
            if (all) {
                sentLamps.Clear();
            }
            foreach (KeyValuePair<string, string> lamp in Lamps()) {
                string old;
                bool known = sentLamps.TryGetValue(lamp.Key, out old);
                if (known && old == lamp.Value) {
                    continue;
                }
                string[] v = lamp.Value.Split(' ');
                if (lamp.Key == "F5" && known && v[0] == "F") {
                    Send("<lamp id=\"F5\" ipm=\"OFF\" color=\"red\"/>");    // an intercom call ended
                }
                else {
                    Send("<lamp id=\"" + lamp.Key + "\" ipm=\"" + v[0] + "\" color=\"" + v[1] + "\"/>");
                }
                sentLamps[lamp.Key] = lamp.Value;
            }
        }
    }
}
