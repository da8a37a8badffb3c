// Stand-in for the Trio motion controller (a device), for TrioControllerDriver and GardeLin.
// It is a plain stand-in, not the controller: it listens on 127.0.0.1 for the text lines of the
// AxSyleRo stand-in (stubs/AxTormeDor/AxSyleRo.cs: OPEN, OP, SETVR, GETVR, IN, BASE, SETVARIABLE,
// GETVARIABLE, EXECUTE, RUN, STOP), keeps VRs, inputs, outputs and two axes, and owns the device
// end of the serial line (a pty of a socat pair). There it answers the serial test ("1", or VR 1023
// set to 1) with "seq,OK", a program start (VR 103 = address, sent as one byte address-100, or RUN
// by name) with "seq,MC,addr,error,axis" after the program's time, "2" with "seq,AX,..." lines and
// "3" with "seq,IO,..." lines of all inputs. Standard input (or Command) takes:
//   in ADDR 0|1          set an input (sends "seq,IO,addr,state")
//   mc ADDR ERROR [AXIS] send a completion with that error code (numbers decimal)
//   axis N STATUS        set axis N's status word (bit 512 forward limit, 1024 reverse) and send AX
//   labels 0|1           0: the tape has run out of labels, so a pick leaves the pad empty
//   raw TEXT             send TEXT as it is
//   quit                 (at the end of standard input it serves on until stopped)
// The wiring file (wiring.txt beside this file) says which input follows which output, and which
// programs pick a label onto the applicator pad (held by a vacuum output) or place it off the pad.
// Start: mono TrioControllerStandIn.exe SERIAL-DEVICE-PTY [TCP-PORT (3240)] [WIRING-FILE]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace TrioControllerStandIn
{
    public class TrioStandIn : IDisposable
    {
        private class Prog { public string Name; public int Address, Axis, SetInput = -1, SetState, IfInput = -1, IfState, Output = -1; public string Move; }
        private class Follow { public int Input, Output = -1, Vr = -1; public bool Invert, Label; }
        private class Axis { public double Position, Speed, FsLimit = 200, RsLimit; public int Status; }

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly object _lock = new object();
        private readonly Dictionary<int, double> _vr = new Dictionary<int, double>();
        private readonly bool[] _inputs = new bool[256], _outputs = new bool[256];
        private readonly Axis[] _axes = { new Axis(), new Axis() };
        private readonly List<Prog> _progs = new List<Prog>();
        private readonly List<Follow> _follows = new List<Follow>();
        private readonly Dictionary<int, Timer> _running = new Dictionary<int, Timer>();
        private readonly Dictionary<string, double> _variables = new Dictionary<string, double>();
        private int _delay = 150, _base, _seq;
        private TcpListener _listener;
        private FileStream _serialIn, _serialOut;
        private volatile bool _stopped, _labelOnPad, _labels = true;

        /// <summary>Lines received over TCP and serial (lock it to read).</summary>
        public readonly List<string> Received = new List<string>();
        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public TrioStandIn(string serialDevice, int port, string wiringFile)
        {
            if (wiringFile != null) ReadWiring(File.ReadAllLines(wiringFile));
            foreach (Follow f in _follows) _inputs[f.Input] = f.Invert;
            _serialIn = new FileStream(serialDevice, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _serialOut = new FileStream(serialDevice, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Background(AcceptLoop);
            Background(SerialLoop);
        }

        private void ReadWiring(string[] lines)
        {
            foreach (string raw in lines)
            {
                string[] w = raw.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                if (w[0] == "delay") _delay = int.Parse(w[1]);
                else if (w[0] == "init") _inputs[int.Parse(w[1])] = true;
                else if (w[0] == "in")
                {
                    Follow f = new Follow { Input = int.Parse(w[1]), Invert = w.Length > 4 && w[4] == "not", Label = w.Length > 4 && w[4] == "label" };
                    if (w[2] == "vr") f.Vr = int.Parse(w[3]); else f.Output = int.Parse(w[3]);
                    _follows.Add(f);
                }
                else if (w[0] == "prog")
                {
                    Prog p = new Prog { Name = w[1], Address = int.Parse(w[2]), Axis = int.Parse(w[3]) };
                    if (w.Length > 6 && w[4] == "set") { p.SetInput = int.Parse(w[5]); p.SetState = int.Parse(w[6]); }
                    if (w.Length > 9 && w[7] == "if") { p.IfInput = int.Parse(w[8]); p.IfState = int.Parse(w[9]); }
                    else if (w.Length > 4) p.Move = w[4];
                    if (w.Length > 5 && (p.Move == "pick" || p.Move == "place")) p.Output = int.Parse(w[5]);
                    _progs.Add(p);
                }
            }
        }

        private static void Background(ThreadStart work)
        {
            new Thread(work) { IsBackground = true }.Start();
        }

        #region Serial line
        /// <summary>Sends one line with the next sequence number (hex; after FF it restarts at 0).</summary>
        public void Send(string body)
        {
            lock (_lock)
            {
                SendRaw(_seq.ToString("X") + "," + body);
                _seq = (_seq + 1) % 256;
            }
        }

        private void SendRaw(string line)
        {
            lock (_lock)
            {
                byte[] b = Encoding.ASCII.GetBytes(line + "\r\n");
                try { _serialOut.Write(b, 0, b.Length); _serialOut.Flush(); } catch (Exception) { }
            }
        }

        private void SerialLoop()
        {
            byte[] buf = new byte[64];
            while (!_stopped)
            {
                int n;
                try { n = _serialIn.Read(buf, 0, buf.Length); } catch (Exception) { if (_stopped) return; Thread.Sleep(50); continue; }
                if (_stopped) return;
                if (n <= 0) { Thread.Sleep(20); continue; }
                for (int i = 0; i < n; i++) SerialByte(buf[i]);
            }
        }

        private void SerialByte(byte b)
        {
            lock (Received) Received.Add("serial " + (b >= 32 && b < 127 ? ((char)b).ToString() : "byte " + b));
            if (b == '1') Send("OK");
            else if (b == '0') SetOutput(38, false);
            else if (b == '2') { SendAxis(0); SendAxis(1); }
            else if (b == '3') { for (int i = 0; i < 32; i++) Send("IO," + i.ToString("X") + "," + (_inputs[i] ? 1 : 0)); }
            else if (b != '\r' && b != '\n') StartProgram(b + 100);
        }

        private void SendAxis(int n)
        {
            Axis a = _axes[n];
            Send(string.Format(Inv, "AX,{0:X},{1},{2},{3:X},0", n, a.Position, a.Speed, a.Status));
        }
        #endregion

        #region I/O and programs
        public void SetInput(int address, bool state)
        {
            _inputs[address] = state;
            Send("IO," + address.ToString("X") + "," + (state ? 1 : 0));
        }

        private void SetOutput(int address, bool state)
        {
            _outputs[address] = state;
            Send("IO," + address.ToString("X") + "," + (state ? 1 : 0));
            Drive(f => f.Output == address);
        }

        /// <summary>
        /// Inputs wired to a written output or VR follow it after the delay, to its state at that
        /// time (so quick writes end in the last one); a label-sensing input is on only while a
        /// label is on the pad as well.
        /// </summary>
        private void Drive(Predicate<Follow> wired)
        {
            foreach (Follow f in _follows)
            {
                if (!wired(f)) continue;
                Follow g = f;
                new Timer(x => { lock (_lock) SetInput(g.Input, Senses(g, g.Output >= 0 ? _outputs[g.Output] : _vr.ContainsKey(g.Vr) && _vr[g.Vr] != 0)); }, null, _delay, Timeout.Infinite);
            }
        }

        private bool Senses(Follow f, bool state)
        {
            return state != f.Invert && (!f.Label || _labelOnPad);
        }

        /// <summary>Starts the program with this address (VR 103); it completes after the delay.</summary>
        private void StartProgram(int address)
        {
            _vr[103] = address;
            Prog p = _progs.Find(x => x.Name == "-" && x.Address == address) ?? new Prog { Address = address };
            Run(p);
        }

        private void Run(Prog p)
        {
            lock (_lock)
            {
                Timer t = null;
                t = new Timer(x => Complete(p, t, 0), null, _delay, Timeout.Infinite);
                Cancel(p.Address);
                _running[p.Address] = t;
            }
        }

        private void Complete(Prog p, Timer t, int error)
        {
            lock (_lock)
            {
                Timer current;
                if (!_running.TryGetValue(p.Address, out current) || current != t) return;
                _running.Remove(p.Address);
                t.Dispose();
            }
            if (error == 0)
            {
                double target;
                _vr.TryGetValue(104, out target);
                Axis a = _axes[p.Axis];
                if (p.Move == "abs") { a.Position = target; a.Status = 0; }
                if (p.Move == "rel") { a.Position += target; a.Status = 0; }
                if (p.Name == "HOME") { foreach (Axis h in _axes) { h.Position = 0; h.Status = 0; } }
                if (p.Move == "pick" || p.Move == "place") Hold(p.Output, p.Move == "pick");
                if (p.SetInput >= 0 && (p.IfInput < 0 || _inputs[p.IfInput] == (p.IfState != 0))) SetInput(p.SetInput, p.SetState != 0);
            }
            Send(string.Format("MC,{0:X},{1:X},{2:X}", p.Address, error, p.Axis));
            if (p.Move != null || p.Name == "HOME") SendAxis(p.Axis);
            if (p.Name == "ENABLE_ALL") { SendAxis(0); SendAxis(1); }
        }

        /// <summary>
        /// A label program ends with the label held on the pad by the vacuum output (pick), or off
        /// the pad with that output off (place); the inputs that follow the output have it at once.
        /// </summary>
        private void Hold(int output, bool held)
        {
            _labelOnPad = held && _labels;
            _outputs[output] = held;
            Send("IO," + output.ToString("X") + "," + (held ? 1 : 0));
            foreach (Follow f in _follows) if (f.Output == output) SetInput(f.Input, Senses(f, held));
        }

        /// <summary>Ends a running program early with error 1 (manual cancel).</summary>
        private void Cancel(int address)
        {
            Timer t;
            lock (_lock) if (!_running.TryGetValue(address, out t)) return;
            Complete(_progs.Find(x => x.Address == address) ?? new Prog { Address = address }, t, 1);
        }

        private Prog Named(string name)
        {
            return _progs.Find(x => x.Name == name) ?? new Prog { Name = name, Address = 0 };
        }
        #endregion

        #region TCP (AxSyleRo)
        private void AcceptLoop()
        {
            while (!_stopped)
            {
                TcpClient c;
                try { c = _listener.AcceptTcpClient(); } catch (Exception) { return; }
                Background(() => Serve(c));
            }
        }

        private void Serve(TcpClient c)
        {
            using (c)
            {
                StreamReader r = new StreamReader(c.GetStream());
                StreamWriter w = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\n" };
                string line;
                try
                {
                    while (!_stopped && (line = r.ReadLine()) != null)
                    {
                        string reply;
                        try { reply = Call(line.Trim()); } catch (Exception) { reply = "ERR"; }
                        w.WriteLine(reply);
                    }
                }
                catch (IOException) { }
            }
        }

        /// <summary>Carries out one AxSyleRo call and returns its reply line.</summary>
        public string Call(string line)
        {
            lock (Received) Received.Add(line);
            int sp = line.IndexOf(' ');
            string verb = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1);
            string[] a = rest.Split(' ');
            switch (verb)
            {
                case "OPEN": return "OK";
                case "OP": SetOutput(int.Parse(a[0]), a[1] != "0"); return "OK";
                case "SETVR":
                    int vr = int.Parse(a[0]);
                    double v = double.Parse(a[1], Inv);
                    _vr[vr] = v;
                    Drive(f => f.Vr == vr);
                    if (vr == 1023 && v == 1) Send("OK");
                    if (vr == 103) StartProgram((int)v);
                    if (vr == 1001 && v == 1) { List<int> run; lock (_lock) run = new List<int>(_running.Keys); run.ForEach(Cancel); }
                    return "OK";
                case "GETVR":
                    double g;
                    _vr.TryGetValue(int.Parse(a[0]), out g);
                    return "OK " + g.ToString("R", Inv);
                case "IN":
                    int bits = 0;
                    for (int i = int.Parse(a[1]); i >= int.Parse(a[0]); i--) bits = (bits << 1) | (_inputs[i] ? 1 : 0);
                    return "OK " + bits;
                case "BASE": _base = int.Parse(a[1]); return "OK";
                case "SETVARIABLE": _variables[a[0] + "," + _base] = double.Parse(a[1], Inv); return "OK";
                case "GETVARIABLE":
                    double s;
                    _variables.TryGetValue(a[0] + "," + _base, out s);
                    return "OK " + s.ToString("R", Inv);
                case "RUN": Run(Named(rest)); return "OK";
                case "STOP": Cancel(Named(rest).Address); return "OK";
                case "EXECUTE": Execute(rest); return "OK";
            }
            return "ERR";
        }

        /// <summary>
        /// Carries out the axis commands the driver sends: SPEED, FS_LIMIT, RS_LIMIT, FORWARD and
        /// REVERSE (the jog runs to the limit) and CANCEL; other commands are taken and ignored.
        /// </summary>
        private void Execute(string command)
        {
            Match m = Regex.Match(command, @"^(\w+) AXIS\((\d+)\)\s*(?:=\s*(\S+))?");
            if (!m.Success || int.Parse(m.Groups[2].Value) > 1) return;
            int n = int.Parse(m.Groups[2].Value);
            Axis a = _axes[n];
            double v = m.Groups[3].Success ? double.Parse(m.Groups[3].Value, Inv) : 0;
            switch (m.Groups[1].Value)
            {
                case "SPEED": a.Speed = v; break;
                case "FS_LIMIT": a.FsLimit = v; break;
                case "RS_LIMIT": a.RsLimit = v; break;
                case "FORWARD": a.Position = a.FsLimit; a.Status = 512; SendAxis(n); break;
                case "REVERSE": a.Position = a.RsLimit; a.Status = 1024; SendAxis(n); break;
            }
        }
        #endregion

        /// <summary>Carries out one line of standard input; false for quit.</summary>
        public bool Command(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return true;
            string[] a = w.Length > 1 ? w[1].Split(' ') : new string[0];
            switch (w[0])
            {
                case "quit": return false;
                case "in": SetInput(int.Parse(a[0]), a[1] != "0"); break;
                case "mc": Send(string.Format("MC,{0:X},{1:X},{2:X}", int.Parse(a[0]), int.Parse(a[1]), a.Length > 2 ? int.Parse(a[2]) : 0)); break;
                case "axis": _axes[int.Parse(a[0])].Status = int.Parse(a[1]); SendAxis(int.Parse(a[0])); break;
                case "raw": SendRaw(w[1]); break;
                case "labels": _labels = a[0] != "0"; break;
                default: Console.Error.WriteLine("unknown: " + line); break;
            }
            return true;
        }

        public void Dispose()
        {
            _stopped = true;
            _listener.Stop();
            _serialIn.Dispose();
            _serialOut.Dispose();
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: TrioControllerStandIn.exe SERIAL-DEVICE-PTY [TCP-PORT] [WIRING-FILE]");
                return 2;
            }
            using (TrioStandIn s = new TrioStandIn(args[0], args.Length > 1 ? int.Parse(args[1]) : 3240, args.Length > 2 ? args[2] : null))
            {
                Console.WriteLine("Trio controller stand-in on 127.0.0.1:" + s.Port + ", serial " + args[0]);
                string line;
                while ((line = Console.ReadLine()) != null && s.Command(line)) { }
                // Without standard input (end of file) it serves on until it is stopped.
                if (line == null) Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
