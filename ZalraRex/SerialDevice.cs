/*
 * Base for a device on a serial port: it wraps outgoing text in send markers and buffers incoming
 * text, then splits it into messages on the receive markers. Each message goes to the ProcessData
 * override and to DataReceivedEvent. A subclass must assign _port and the markers, call Init, then
 * Connect. SendData closes the _mrePortAccess gate and writes, optionally queuing the command.
 * Replies arrive through DataReceived or the poll timer and restart the read timer. Once the line
 * is quiet, the read timer reopens the gate and ReadData parses the buffer, pairing each message
 * with the oldest queued command. A timeout timer reports sends that get no parsed reply in time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.IO.Ports;
using System.Collections;
using System.Timers;
using System.Runtime.CompilerServices;
using System.Diagnostics; 

namespace ZalraRex
{
    public abstract class SerialDevice
    {
        public event EnhancedEventHandler SerialDeviceErrorEvent;
        public event EnhancedEventHandler SerialDeviceReadTimeoutEvent;
        public event EnhancedEventHandler DataReceivedEvent;
        /// <summary>
        /// Send markers are added around every write; empty means nothing is added.
        /// </summary>
        protected string _sendSOT = string.Empty;
        protected string _sendEOT = string.Empty;
        /// <summary>
        /// Receive markers delimit messages in ReadData; a message is only recognised once
        /// _receiveEOT has arrived.
        /// </summary>
        protected string _receiveSOT = string.Empty;
        protected string _receiveEOT = string.Empty;
        protected SerialPort _port;
        /// <summary>
        /// Holds received text not yet parsed; both the port handler and ReadData lock on it.
        /// </summary>
        private StringBuilder _recievedB = new StringBuilder();
        protected ItemList<String> _commands = new ItemList<string>();
        protected String _name;
        /// <summary>
        /// Starts signaled. SendData resets it when it writes. It is set again by the read timer,
        /// an "OK" reply, a send failure or Connect.
        /// </summary>
        protected ManualResetEvent _mrePortAccess = new ManualResetEvent(true);
        /// <summary>
        /// Set by Init: the read timer fires ProcessIntervalMS after the last received chunk, and
        /// the timeout timer fires TimeoutMS after a send.
        /// </summary>
        protected System.Timers.Timer _tmrRead;
        protected System.Timers.Timer _tmrTimeout;
        // Mono's SerialPort never raises DataReceived: while the port is open this timer also runs
        // the read when bytes are waiting.
        private System.Timers.Timer _tmrPoll;

        /// <summary>
        /// Set only by Init; Connect refuses to run without it.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Holds sent command strings (without markers) in send order. Entries are only added when
        /// _useCommandQ is true, and Connect empties it.
        /// </summary>
        protected Queue _commandQ;
        protected bool _useCommandQ;
        protected SerialDevice()
        {
        }

        /// <summary>
        /// Stops the read timer and closes the port on finalization; any exception, for example
        /// null fields when Init never ran, is swallowed.
        /// </summary>
        ~SerialDevice()
        {
            try
            {
                _tmrRead.Stop();
                _port.Close();
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Takes every complete message from the buffer and splits it. For example, with no SOT and
        /// EOT "\r", the buffer "A\rB\rC" yields "A" then "B", and "C" stays buffered. With SOT
        /// "&lt;" and EOT "&gt;", the input "&lt;A&gt;x&gt;&lt;B&gt;" yields "A&gt;x" then "B". An
        /// EOT not directly followed by SOT is treated as message content.
        /// </summary>
        private void ReadData()
        {
            lock (_recievedB)
            try
            {
                if (_recievedB.Length == 0)
                    return;
                
                // LastIndexOf takes all complete messages in one pass; anything after the last
                // terminator waits for the next call.
                int eot = _recievedB.ToString().LastIndexOf(_receiveEOT);

                if (eot < 0)   //we don't have any messages to process yet; so we bail 
                    return; 
                
                string testString = _recievedB.ToString();
                eot += _receiveEOT.Length; 
                // The taken text is removed from the buffer before parsing, so if parsing throws,
                // those messages are dropped rather than retried.
                _recievedB.Remove(0, eot);
                testString = testString.Substring(0, eot);
                
                //just for tracing
                if (_port.Encoding != Encoding.ASCII)
                {
                    // Non-ASCII encodings are traced as hex bytes instead of raw text.
                    new TraceEntry("stripping from input: " + BitConverter.ToString(_port.Encoding.GetBytes(testString)), TraceLevel.Info, _name);
                }
                else
                {
                    new TraceEntry("stripping from input: " + testString, TraceLevel.Info, _name);
                }

                int tempPtr = 0; 
                int currentEOT = 0;
                // Each pass consumes one message. tempPtr moves to just past that message's
                // terminator, and the loop ends when at most one character remains.
                while (testString.Length > tempPtr + 1)
                {
                    string command = string.Empty; 
                    lock (_commandQ)
                    if (_useCommandQ && _commandQ.Count>0)
                    {
                        // Pairs this message with the oldest command still waiting; if queuing is
                        // off or the queue is empty, Command is empty.
                        command = _commandQ.Dequeue().ToString();
                    }
                    //position the current End of text after the first termination according to the tempPtr
                    currentEOT = testString.IndexOf(_receiveEOT, tempPtr) + _receiveEOT.Length;
                    //is there start of text?
                    if (_receiveSOT.Length > 0)
                    {
                        int currentSOT = testString.IndexOf(_receiveSOT, currentEOT);
                        // Advances the end to a later terminator until the SOT found after it sits
                        // exactly at that end, so terminators inside a message are skipped.
                        while (currentSOT != currentEOT)   //did the next SOT line up with the termination? if not then we should position the beginning of text indicator differently
                        {
                            int nextEOT = testString.IndexOf(_receiveEOT, currentEOT) + _receiveEOT.Length;
                            // IndexOf returned -1, so nextEOT is below the marker length: no
                            // further terminator exists, and the current end is kept.
                            if (nextEOT < _receiveEOT.Length)//this is just to make sure we don't end up in an infinite loop 
                                break; //did we hit a terminator?  
                            currentEOT = nextEOT;
                            currentSOT = testString.IndexOf(_receiveSOT, currentEOT);
                        }
                    }
                    string parsedString = testString.Substring(tempPtr, currentEOT - tempPtr);
                    if (_receiveEOT.Length > 0)
                        parsedString = parsedString.Remove(parsedString.LastIndexOf(_receiveEOT));
                    if (_receiveSOT.Length > 0)
                        parsedString = parsedString.Remove(parsedString.IndexOf(_receiveSOT), _receiveSOT.Length);
                    tempPtr = currentEOT;

                    if (_port.Encoding != Encoding.ASCII)
                    {
                        new TraceEntry("Returning parsed message: " + BitConverter.ToString(_port.Encoding.GetBytes(parsedString)), TraceLevel.Info, _name);
                    }
                    else
                    {
                        new TraceEntry("Returning parsed message: " + parsedString, TraceLevel.Info, _name);
                    }
                    // A parsed message counts as the reply, so the timeout for the send is
                    // cancelled before the message is handled.
                    _tmrTimeout.Stop(); 
                    ProcessData(true, parsedString, command);
                    
                    if (DataReceivedEvent!=null)
                    {
                        DataReceivedEvent(new EventParams(_name, parsedString)); 
                    }
                }
            }
            catch (Exception ex)
            {
                new TraceEntry("Error: " + ex.Message, TraceLevel.Error, _name);
                if (SerialDeviceErrorEvent != null)
                {
                    // Parsing errors are traced and passed to subscribers as ErrorEventArgs;
                    // nothing is rethrown.
                    SerialDeviceErrorEvent(new ErrorEventArgs(_name, "Error: " + ex.Message));
                }
                return;
            }
        }

        #region Public Properties

        public string PortName
        {
            get { return _port.PortName; }
        }

        public ItemList<String> Commands
        {
            get { return _commands; }
        }

        public String DeviceName
        {
            get { return _name; }
        }

        public bool IsOpen
        {
            get { return _port.IsOpen; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The port is opened before any handlers or the poll timer are attached, so a failed Open
        /// leaves nothing subscribed. Commands queued in an earlier session are cleared, and the
        /// gate is opened last.
        /// </summary>
        public void Connect()
        {
            if (!_initialized)
            {
                throw new TraceException(_name, "Device is not initialized");
            }
            _port.Open();
            _port.DataReceived += new SerialDataReceivedEventHandler(_port_DataReceived);
            _tmrPoll.Start();
            
            lock (_commandQ) _commandQ.Clear();

            _tmrRead.Elapsed += new ElapsedEventHandler(_tmrRead_Elapsed);
            _tmrTimeout.Elapsed += new ElapsedEventHandler(_tmrTimeout_Elapsed);

            GC.KeepAlive(_tmrRead);
            _mrePortAccess.Set();
        }

        public void Connect(string PortName)
        {
            // SerialPort refuses a name change while open, so this overload only works on a closed
            // port.
            _port.PortName = PortName;
            Connect();
        }

        /// <summary>
        /// Stops the read and poll timers before closing so they stop scheduling reads. The timeout
        /// timer keeps its state, but its handler is detached.
        /// </summary>
        public void Disconnect()
        {
            _tmrRead.Stop();
            _tmrPoll.Stop();
            _port.Close();
            _port.DataReceived -= new SerialDataReceivedEventHandler(_port_DataReceived);
            _tmrRead.Elapsed -= new ElapsedEventHandler(_tmrRead_Elapsed);
            _tmrTimeout.Elapsed -= new ElapsedEventHandler(_tmrTimeout_Elapsed);
        }

        /// <summary>
        /// Unlike Connect(string), this checks IsOpen first and throws a TraceException with the
        /// device name.
        /// </summary>
        protected void SetPort(string PortName)
        {
            if (IsOpen)
            {
                throw new TraceException(_name, "Port must be closed to set port name");
            }
            _port.PortName = PortName;
        }

        #region Protected Methods

        /// <summary>
        /// Intervals are in milliseconds. Timers are created stopped, and the poll timer, once
        /// started by Connect, fires every 10 ms. The poll handler passes null event args, which
        /// the port handler never reads.
        /// </summary>
        protected virtual void Init(int ProcessIntervalMS, int TimeoutMS)
        {
            _commandQ = new Queue();
            _tmrRead = new System.Timers.Timer(ProcessIntervalMS);
            _tmrTimeout = new System.Timers.Timer(TimeoutMS);
            _tmrPoll = new System.Timers.Timer(10);
            _tmrPoll.Elapsed += delegate { if (_port.IsOpen && _port.BytesToRead > 0) _port_DataReceived(_port, null); };
            _initialized = true; 
        }

        /// <summary>
        /// The encoding is applied to the existing _port, so the subclass must assign _port before
        /// calling this overload.
        /// </summary>
        protected virtual void Init(int ProcessIntervalMS, int TimeoutMS, Encoding PortEncoding)
        {
            _port.Encoding = PortEncoding;
            Init(ProcessIntervalMS, TimeoutMS);

        }

        protected void SendData(byte[] data)
        {
            // Bytes are decoded with the port encoding, and SerialPort.Write re-encodes them with
            // the same encoding.
            SendData(_port.Encoding.GetString(data));
        }

        protected void SendData(string data, string ReceiveEOT)
        {
            // The new terminator stays in effect for all later replies, not just this one.
            _receiveEOT = ReceiveEOT;
            SendData(data);
        }

        protected void SendData(string data)
        {
            // The lock makes concurrent senders queue up, while the gate is released by timer and
            // pool threads that never take this lock. WaitOne waits up to 3 s for the previous
            // exchange to finish.
            lock (_mrePortAccess)
            try
            {
                if (!_mrePortAccess.WaitOne(3000))
                {
                    throw new Exception("Serial Port has not been released");
                }
                _tmrTimeout.Start();
                // Even if no reply comes, the read timer fires after ProcessIntervalMS and reopens
                // the gate; each incoming chunk restarts that countdown.
                _tmrRead.Start();
                
                // An empty string writes nothing and leaves the gate open, but it still arms both
                // timers.
                if (data.Length > 0)  //We have something to send
                {
                    if (_port.Encoding != Encoding.ASCII)
                    {
                        new TraceEntry("Sending Data: " + BitConverter.ToString(_port.Encoding.GetBytes(data)), TraceLevel.Verbose, _name);
                    }
                    else
                    {
                        new TraceEntry("Sending Data: " + data, TraceLevel.Verbose, _name);
                    }
                    _mrePortAccess.Reset();
                    // For example, with empty SOT and EOT "\r", "PING" is written as "PING\r",
                    // while the queue stores "PING".
                    _port.Write(_sendSOT + data + _sendEOT);//send the data with the start- and end-of-text tags
                    if (_useCommandQ)
                    {
                        lock (_commandQ) _commandQ.Enqueue(data);
                    }

                }
            }
            catch (Exception ex)
            {
                // Reopens the gate so the next send is not blocked, then rethrows with port
                // details; only the message of the original exception is kept.
                _mrePortAccess.Set(); 
                throw new TraceException(_name, string.Format("Communication Failure sending data to {0} on Port {1}. Details: {2}", _name, _port.PortName, ex.Message));
            }
        }
        #endregion

        /// <summary>
        /// Hook for subclasses, called once per parsed message and once per "OK" chunk. Both
        /// callers pass MessageIsComplete as true and data without markers.
        /// </summary>
        protected virtual void ProcessData(bool MessageIsComplete, string data, string Command)
        {
        }

        //event handler; the poll timer runs it too, so one reader at a time holds the buffer
        private void _port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            lock (_recievedB)
            try
            {
                // Stops the read timer while new data comes in (at once, so the queued restart below
                // cannot run before it). Restarting it after appending means ReadData runs only once
                // the line has been quiet for the full interval.
                ReadTimerControl(false);
                String Received = _port.ReadExisting();
                if (_port.Encoding != Encoding.ASCII)
                {
                    new TraceEntry("Reading Data: " + BitConverter.ToString(_port.Encoding.GetBytes(Received)), TraceLevel.Verbose, _name);
                }
                else
                {
                    new TraceEntry("Reading Data: " + Received, TraceLevel.Verbose, _name);
                }
                // A chunk containing "OK" anywhere is not buffered at all. The read timer stays
                // stopped, and "OK" is reported directly. The check is per ReadExisting chunk, so
                // an "OK" split across two chunks is buffered as ordinary text.
                if (Received.Contains("OK"))
                {
                    ThreadPool.QueueUserWorkItem(SendDataDirect, "OK");  
                }
                else
                {
                    _recievedB.Append(Received);
                    ThreadPool.QueueUserWorkItem(ReadTimerControl, true);
                }
            }
            catch (Exception er)
            {
                new TraceEntry("Communication Failure reading data from " + _name + ". Details: " + er.Message, TraceLevel.Error, _name);
                if (SerialDeviceErrorEvent != null)
                {
                    SerialDeviceErrorEvent(new ErrorEventArgs(_name, "Communication Failure reading data from " + _name + ". Details: " + er.Message));
                }
            }
        }
        /// <summary>
        /// Completes the exchange for an "OK" reply: it cancels the timeout, reopens the gate and
        /// passes "OK" with the oldest command. DataReceivedEvent is not raised, and the queue is
        /// not checked against _useCommandQ.
        /// </summary>
        private void SendDataDirect(object state)
        {
            new TraceEntry("Sending Data Direct: " + state.ToString(), TraceLevel.Verbose, _name);
            _tmrTimeout.Stop();
            _mrePortAccess.Set();
            string command;
            lock (_commandQ) command = _commandQ.Count > 0 ? _commandQ.Dequeue().ToString() : string.Empty;
            ProcessData(true, state.ToString(), command); 
        }

        /// <summary>
        /// Takes an object so it can run as a thread-pool WaitCallback; true starts the read timer,
        /// false stops it.
        /// </summary>
        private void ReadTimerControl(object state)
        {
            if ((bool)state)
            {
                _tmrRead.Start();
            }
            else
            {
                _tmrRead.Stop() ;
            }
        }

        /// <summary>
        /// Stopping first makes the timer one-shot. The gate reopens before parsing, so ProcessData
        /// may send again without waiting, even if no complete message had arrived.
        /// </summary>
        private void _tmrRead_Elapsed(object sender, ElapsedEventArgs e)
        {
            _tmrRead.Stop();
            _mrePortAccess.Set();
            ReadData();
        }
        //--End Event Handlers--


        private void _tmrTimeout_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping makes the timeout fire once per send. Nothing else is reset, so the gate
            // still waits for the read timer.
            _tmrTimeout.Stop();

            new TraceEntry(String.Format("Timeout Reading data from {0} on port {1}.  No response for {2} milliseconds", _name, _port.PortName, _tmrTimeout.Interval), TraceLevel.Verbose, _name);
            if (SerialDeviceReadTimeoutEvent != null)
            {
                SerialDeviceReadTimeoutEvent(new ErrorEventArgs(_name, String.Format("Timeout Reading data from {0} on port {1}.  No response for {2} milliseconds", _name, _port.PortName, _tmrTimeout.Interval)));
            }

        }
        /// <summary>
        /// By default a terminal command is sent like any data, with the send markers and command
        /// queuing applied.
        /// </summary>
        public virtual void SendTerminalCommand(string Command)
        {
            SendData(Command);
        }

        #endregion
    }
}
