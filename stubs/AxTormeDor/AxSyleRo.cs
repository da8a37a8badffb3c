// Stand-in for AxTormeDor.AxSyleRo, the Windows Forms wrapper of the Trio motion controller's
// ActiveX control. There is no COM or ActiveX here: this is a plain Control that sends each call as
// one text line over TCP to HostAddress on the port Open names, and takes the reply line as the
// call's result ("OK" or "OK value"; anything else is a failure). The Trio controller stand-in
// (stubs/TrioControllerStandIn) answers these lines.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace AxTormeDor
{
    /// <summary>
    /// Plain control standing in for the controller's ActiveX control; only the members the driver,
    /// its container form and AxSyleRoEventMulticaster use.
    /// </summary>
    public class AxSyleRo : Control, ISupportInitialize
    {
        private readonly object _lock = new object();
        private TcpClient _client;
        private StreamReader _reader;
        private StreamWriter _writer;

        #region Events
        public event EventHandler OnReceiveChannel5;
        public event EventHandler OnReceiveChannel6;
        public event EventHandler OnReceiveChannel7;
        public event EventHandler OnReceiveChannel9;
        public event EventHandler OnBufferOverrunChannel5;
        public event EventHandler OnBufferOverrunChannel6;
        public event EventHandler OnBufferOverrunChannel7;
        public event EventHandler OnBufferOverrunChannel9;

        internal void RaiseOnOnReceiveChannel5(object sender, EventArgs e) { if (OnReceiveChannel5 != null) OnReceiveChannel5(sender, e); }
        internal void RaiseOnOnReceiveChannel6(object sender, EventArgs e) { if (OnReceiveChannel6 != null) OnReceiveChannel6(sender, e); }
        internal void RaiseOnOnReceiveChannel7(object sender, EventArgs e) { if (OnReceiveChannel7 != null) OnReceiveChannel7(sender, e); }
        internal void RaiseOnOnReceiveChannel9(object sender, EventArgs e) { if (OnReceiveChannel9 != null) OnReceiveChannel9(sender, e); }
        internal void RaiseOnOnBufferOverrunChannel5(object sender, EventArgs e) { if (OnBufferOverrunChannel5 != null) OnBufferOverrunChannel5(sender, e); }
        internal void RaiseOnOnBufferOverrunChannel6(object sender, EventArgs e) { if (OnBufferOverrunChannel6 != null) OnBufferOverrunChannel6(sender, e); }
        internal void RaiseOnOnBufferOverrunChannel7(object sender, EventArgs e) { if (OnBufferOverrunChannel7 != null) OnBufferOverrunChannel7(sender, e); }
        internal void RaiseOnOnBufferOverrunChannel9(object sender, EventArgs e) { if (OnBufferOverrunChannel9 != null) OnBufferOverrunChannel9(sender, e); }
        #endregion

        #region Properties
        /// <summary>
        /// Address of the controller; Open connects to it.
        /// </summary>
        public string HostAddress { get; set; }

        /// <summary>
        /// Persisted control state. Kept only so the designer code can set it.
        /// </summary>
        public AxHost.State OcxState { get; set; }
        #endregion

        #region ISupportInitialize
        public void BeginInit() { }
        public void EndInit() { }
        #endregion

        #region Link
        /// <summary>
        /// Connects to HostAddress on port PortMode (PortType 2 is Ethernet).
        /// </summary>
        public bool Open(short PortType, int PortMode)
        {
            lock (_lock)
            {
                Close();
                try
                {
                    _client = new TcpClient();
                    if (!_client.ConnectAsync(HostAddress, PortMode).Wait(2000)) throw new IOException("timeout");
                    _client.ReceiveTimeout = 2000;
                    NetworkStream s = _client.GetStream();
                    _reader = new StreamReader(s);
                    _writer = new StreamWriter(s) { AutoFlush = true, NewLine = "\n" };
                }
                catch
                {
                    Close();
                    return false;
                }
                return Call("OPEN " + PortType) != null;
            }
        }

        public void Close()
        {
            lock (_lock)
            {
                if (_client != null) _client.Close();
                _client = null;
                _reader = null;
                _writer = null;
            }
        }

        /// <summary>
        /// Sends one line and returns the text after "OK" of the reply, or null on failure.
        /// </summary>
        private string Call(string line)
        {
            lock (_lock)
            {
                if (_writer == null) return null;
                try
                {
                    _writer.WriteLine(line);
                    string reply = _reader.ReadLine();
                    if (reply == null || !reply.StartsWith("OK")) return null;
                    return reply.Substring(2).Trim();
                }
                catch (Exception)
                {
                    Close();
                    return null;
                }
            }
        }

        private static string F(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static double D(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Commands
        public bool Run(string Program, object Process) { return Call("RUN " + Program) != null; }
        public bool Stop(string Program, object Process) { return Call("STOP " + Program) != null; }
        public bool Op(int Output, int State) { return Call("OP " + Output + " " + State) != null; }
        public bool SetVr(short Vr, double Value) { return Call("SETVR " + Vr + " " + F(Value)) != null; }
        public bool Base(int Axes, int Axis) { return Call("BASE " + Axes + " " + Axis) != null; }
        public bool SetVariable(string Name, double Value) { return Call("SETVARIABLE " + Name + " " + F(Value)) != null; }
        public bool Execute(string Command) { return Call("EXECUTE " + Command) != null; }

        public bool GetVr(short Vr, out double Value)
        {
            string r = Call("GETVR " + Vr);
            Value = (r == null) ? 0 : D(r);
            return r != null;
        }

        public bool GetVariable(string Name, out double Value)
        {
            string r = Call("GETVARIABLE " + Name);
            Value = (r == null) ? 0 : D(r);
            return r != null;
        }

        /// <summary>
        /// Reads inputs StartChannel..StopChannel as bits of Value (StartChannel is bit 0).
        /// </summary>
        public bool In(short StartChannel, short StopChannel, out int Value)
        {
            string r = Call("IN " + StartChannel + " " + StopChannel);
            Value = (r == null) ? 0 : int.Parse(r, CultureInfo.InvariantCulture);
            return r != null;
        }
        #endregion
    }
}
