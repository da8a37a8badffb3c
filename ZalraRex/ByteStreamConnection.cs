using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Diagnostics;
using System.Net.Sockets;

namespace ZalraRex
{
    /// <summary>
    /// Base class for byte stream connections through TCP or serial port.  Both inherrit this class
    /// and so far, all they need to implement is the Send, Connect, and Disconnect functions.
    /// </summary>
    public abstract class ByteStreamConnection : IByteStreamConnection, ITerminal
    {
        public abstract void Send(string Data);
        public abstract bool Connect();
        public abstract void Disconnect();
        public abstract string ConnectionName { get; }

        public event EnhancedEventHandler DataReceivedEvent;

        protected ItemList<string> _commands = new ItemList<string>();
        protected StringBuilder _recievedBuffer = new StringBuilder();
        protected string _endOfTransmission = string.Empty;
        protected bool _isConnected = false;
        string _name;

        public ByteStreamConnection(string Name, string EOT)
        {
            _name = Name;
            _endOfTransmission = EOT;
        }

        public ByteStreamConnection()
        {
        }

        public void SendTerminalCommand(string Command)
        {
            Send(Command);
        }

        /// <summary>
        /// Add a valid command to this connection. Any command that
        /// is sent through this connection goes through this list.
        /// </summary>
        /// <param name="Command"></param>
        public void AddCommand(string Command)
        {
            _commands.Add(Command);
        }

        /// <summary>
        /// Bytes are decoded as UTF-8 and passed to Send(string), so the serial link appends the
        /// end marker to them too. Invalid UTF-8 sequences become replacement characters.
        /// </summary>
        public virtual void Send(byte[] Data)
        {
            Send(Encoding.UTF8.GetString(Data));
        }

        protected void OnDataReceived(string Data)
        {
            if (DataReceivedEvent != null)
            {
                DataReceivedEvent(new EventParams(_name,Data));
            }
        }

        /// <summary>
        /// Drops any partial message collected so far.
        /// </summary>
        public void ClearInputBuffer()
        {
            lock (_recievedBuffer)
            _recievedBuffer.Remove(0, _recievedBuffer.Length);
        }
        
        public string EndOfTransmission
        {
            get { return _endOfTransmission; }
            set { _endOfTransmission = value; }
        }

        #region IByteStreamConnection Members


        public bool IsConnected
        {
            get { return _isConnected; }
        }

        public string Name
        {
            get { return _name; }
        }

        public ItemList<string> Commands
        {
            get { return _commands; }
        }

        #endregion


        /// <summary>
        /// Removes every occurrence of each character anywhere in the string, not only at the ends.
        /// For example, "\r12\n3\r" with {'\r','\n'} gives "123".
        /// </summary>
        static public string TrimIt(string TrimStr, char[] TrimChars)
        {
            for (int cnt = 0; cnt < TrimChars.Length; cnt++)
                TrimStr = TrimStr.Replace(TrimChars[cnt].ToString(), "");
            return (TrimStr);
        }
       
    }

    /// <summary>
    /// Allows sending and recieving data across the serial port.
    /// </summary>
    public class SerialPortConnection : ByteStreamConnection, IByteStreamConnection, ITerminal
    {
        //data fields
        SerialPort _port;
        // Mono's SerialPort never raises DataReceived: while the port is open this timer also runs
        // the read when bytes are waiting.
        System.Timers.Timer _readTimer;

        /// <summary>
        /// The connection cannot be used until Init creates the port, because Connect, Send,
        /// Disconnect and ConnectionName all read _port.
        /// </summary>
        public SerialPortConnection(string Name, string EOT) : base(Name,EOT)
        {
         }

        /// <summary>
        /// MUST Be called first to initialize the port
        /// </summary>
        public void Init(string PortName, int BaudRate, Parity parity, int DataBits, StopBits stopBits)
        {
            try
            {
                // The port is only opened in Connect.
                _port = new SerialPort(PortName, BaudRate, parity, DataBits, stopBits);
                // ReadExisting and Write both use UTF-8, the same encoding Send(byte[]) decodes
                // with.
                _port.Encoding= Encoding.UTF8;
                _port.DataReceived += new SerialDataReceivedEventHandler(_port_DataReceived);
                _readTimer = new System.Timers.Timer(10);
                _readTimer.Elapsed += delegate { if (_port.IsOpen && _port.BytesToRead > 0) _port_DataReceived(_port, null); };
            }
            catch (Exception ex)
            {
                new TraceEntry(string.Format("Error Initializing Port {0}:{1}", PortName, ex.Message), TraceLevel.Error, Name);
                throw ex;
            }
        }

        /// <summary>
        /// SerialPort raises this on a secondary thread, and a message can arrive in several
        /// pieces. Text is gathered in _recievedBuffer until the end marker shows up. The read
        /// timer runs it too, so one reader at a time holds the buffer.
        /// </summary>
        private void _port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            lock (_recievedBuffer)
            try
            {
                string data = _port.ReadExisting();
                new TraceEntry("Byte Data: " + data, TraceLevel.Verbose, Name);
                _recievedBuffer.Append(data);

                while (_recievedBuffer.ToString().Contains(EndOfTransmission))
                {
                    new TraceEntry("End Of Transmission Found - Calling OnDataReceived", TraceLevel.Info, Name);
                    // Each pass delivers the text before the first marker, and a partial tail
                    // stays buffered for the next event. For example, buffer "AB\r\nCD\r\nE"
                    // with marker "\r\n" delivers "AB", then "CD", and keeps "E".
                    string dataString = _recievedBuffer.ToString(0, _recievedBuffer.ToString().IndexOf(EndOfTransmission));
                    _recievedBuffer.Remove(0, _recievedBuffer.ToString().IndexOf(EndOfTransmission) + EndOfTransmission.Length);
                    OnDataReceived(dataString);
                }
                if (_recievedBuffer.Length > 0)
                {
                    new TraceEntry("End Of Transmission Not Found", TraceLevel.Info, Name);
                }
            }catch (Exception ex)
            {
                // Read errors are traced and not rethrown.
                new TraceEntry(string.Format("Error Reading Port {0}:{1}", _port.PortName, ex.Message), TraceLevel.Error, Name);
            }

        }

        /// <summary>
        /// Sends a string across the serial port adding the endOfTransmission characters to it.
        /// </summary>
        /// <param name="Data"></param>
        public override void Send(string Data)
        {
            try
            {
                // The driver's input buffer and the collected text are both discarded, so only
                // data received after this send builds the next message. Any unread incoming data
                // is lost.
                _port.DiscardInBuffer();
                ClearInputBuffer();
                new TraceEntry("Sending Data: " + Data , TraceLevel.Verbose, Name);
                _port.Write(Data+EndOfTransmission);
            }
            catch (Exception ex)
            {
                new TraceEntry(string.Format("Error Writing To Port {0}:{1}", _port.PortName, ex.Message), TraceLevel.Error, Name);
                throw ex;
            }
        }

        /// <summary>
        /// Opens the serial port
        /// </summary>
        /// <returns></returns>
        public override bool Connect()
        {
            try
            {
                _port.Open();
                _readTimer.Start();
                // Returns true on success. A failed open throws instead of returning false.
                _isConnected = true;
            }
            catch (Exception ex)
            {
                new TraceEntry(string.Format("Error Connecting Port {0}:{1}", _port.PortName, ex.Message), TraceLevel.Error, Name);
                _isConnected = false;
                throw ex;
            }

            return _isConnected;
        }
#region IByteStreamConnection Members

        public override void Disconnect()
        {
            try
            {
                // Errors on close are traced and swallowed, and the connection is marked
                // disconnected either way.
                _readTimer.Stop();
                _port.Close();
                _isConnected = false;
            }
            catch (Exception ex)
            {
                new TraceEntry(string.Format("Error Disconnecting Port {0}:{1}", _port.PortName, ex.Message), TraceLevel.Error, Name);
                _isConnected = false;
            }
        }
        #endregion

        public override string ConnectionName
        {
            // This is the operating system's port name, not the Name given to the constructor.
            get { return _port.PortName; }
        }

        public SerialPort Port
        {
            get { return _port; }
        }
    }
}
