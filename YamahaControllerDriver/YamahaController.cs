/*
 * Drives a Yamaha motion controller over a serial port or a TCP socket, turning method calls into
 * text commands and replies into events. Either constructor builds the connection, then calls
 * LoadCommands, which registers the command names, hooks the data-received handler and connects,
 * so the object is live once it is constructed. Send puts the start code in front of each outgoing
 * command. Each incoming reply is trimmed of CR and LF and then classified: a reply with the
 * percent marker is checked as a machine reference, a reply containing OK raises the OK event, and
 * any other reply is parsed as a position. RunCommand maps the registered command names back onto
 * the same methods.
 */
using System;
using System.Globalization;
using ZalraRex;

namespace YamahaControllerDriver
{
    #region YamahaController
    /// <summary>
    /// Signature for position listeners; the value they receive is parsed from a reply using the
    /// invariant culture.
    /// </summary>
    public delegate void PositionUpdate(double Position);

    #region YamahaController Class
    public class YamahaController : IController, IStatusUpdater, IDeviceConnectionDebug, IDeviceConnection
    {
        #region Commands
        private const String HOME_COMMAND = "ORG";
        private const String MOVE_COMMAND = "MOVD";
        private const String SERVO_COMMAND = "SRVO";
        private const String POSITION_QUERY = "?POS";
        private const String JOG_POSITIVE = "XINC";
        private const String JOG_NEGATIVE = "XDEC";
        private const String ALARM_RESET = "ALMRST";
        
        /// <summary>
        /// Both reply markers are the same character, so the handler treats every reply containing
        /// it as a machine reference and never as a position.
        /// </summary>
        private const String MACHINE_REFERENCE_RESPONSE = "%";
        private const String POSITION_RESPONSE = "%";
        private const String START_CODE = "@";
        private const String OK_RESPONSE = "OK";
        private const String NG_RESPONSE = "NG";
        private const String ILLEGAL_RESPONSE = "illegal type";

        /// <summary>
        /// Accepted machine reference range, inclusive at both ends: 25 and 75 pass, while 24 and
        /// 76 raise an error.
        /// </summary>
        private const int MACHINE_REFERENCE_PERCENT_MAX = 75;
        private const int MACHINE_REFERENCE_PERCENT_MIN = 25;
        #endregion

        #region Fields
        private const String _EOT = "\r\n";
        #endregion

        #region Events
        /// <summary>
        /// These backing delegates stay null until a handler is added through the matching event,
        /// which is why each raise below checks for null first.
        /// </summary>
        EnhancedEventHandler ResponseDataErrorDelegate; // delegate for our event
        EnhancedEventHandler ResponseOKDelegate; // delegate for our event
        PositionUpdate ResponsePositionDelegate; // delegate for our event

        /// <summary>
        /// Event fired when errors occur
        /// </summary>
        public event EnhancedEventHandler ResponseDataErrorEvent
        {
            add { ResponseDataErrorDelegate += value; }
            remove { ResponseDataErrorDelegate -= value; }
        }

        /// <summary>
        /// Event fired when command return OK
        /// </summary>
        public event EnhancedEventHandler ResponseOKEvent
        {
            add { ResponseOKDelegate += value; }
            remove { ResponseOKDelegate -= value; }
        }

        /// <summary>
        /// Position event
        /// </summary>
        public event PositionUpdate ResponsePositionEvent
        {
            add { ResponsePositionDelegate += value; }
            remove { ResponsePositionDelegate -= value; }
        }
        #endregion

        #region Members

        private IByteStreamConnection _streamConnection;
        private String _name;
        private char[] trim = { '\r', '\n' };
        private char[] seps = { ',', '\r' };
        /// <summary>
        /// Control character that Stop sends in place of a named command; Send still puts the start
        /// code in front of it.
        /// </summary>
        private String CANCEL = Convert.ToString((char)0x03);

        #endregion
        #region Constructor
        /// <summary>
        /// Contructor, opens and initializes Port with Name
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Port"></param>
        public YamahaController(String Name, String Port)
        {
            _name = Name;
            // The connection is given the CR LF terminator and a name built from the controller
            // name. The serial settings are 9600 baud, odd parity, 8 data bits, one stop bit, RTS
            // handshaking and DTR raised, and all of them are set before LoadCommands connects.
            _streamConnection = new SerialPortConnection(Name + "Serial Connection", _EOT);
            ((SerialPortConnection)_streamConnection).Init(Port, 9600, System.IO.Ports.Parity.Odd, 8, System.IO.Ports.StopBits.One);
            ((SerialPortConnection)_streamConnection).Port.Handshake = System.IO.Ports.Handshake.RequestToSend;
            ((SerialPortConnection)_streamConnection).Port.DtrEnable = true;
            LoadCommands();
        }

        /// <summary>
        /// Constructor, opens and initializes Port with Name by socket, not serial.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="IPAddress"></param>
        /// <param name="Port"></param>
        public YamahaController(String Name, String IPAddress, int Port)
        {
            _name = Name;
            // Socket variant with the same terminator; like the serial constructor, it connects
            // through LoadCommands at the end.
            _streamConnection = new SocketConnection(Name + "Socket Connection", _EOT);
            ((SocketConnection)_streamConnection).Init(IPAddress, Port);
            LoadCommands();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets available commands, called from constructor
        /// </summary>
        public void LoadCommands()
        {
            // Registered names must match the case labels in RunCommand character for character,
            // because RunCommand dispatches on the exact string. Each call subscribes the handler
            // again and calls Connect again, so a second call after construction makes every reply
            // handled twice.
            _streamConnection.AddCommand(MOVE_COMMAND);
            _streamConnection.AddCommand("ORG (HOME)");
            _streamConnection.AddCommand("SRVO 1 (SERVO ON)");
            _streamConnection.AddCommand("SRVO 0 (SERVO OFF)");
            _streamConnection.AddCommand("?POS (GET POSITION)");
            _streamConnection.AddCommand("ALMRST (ALARM RESET)");
            _streamConnection.DataReceivedEvent += new EnhancedEventHandler(_streamConnection_DataReceivedEvent);
            _streamConnection.Connect();
        }

        /// <summary>
        /// Gets Name of the Connection
        /// </summary>
        public String Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Returns a handle to the Connection
        /// </summary>
        public IByteStreamConnection Connection
        {
            get
            {
                return _streamConnection;
            }
        }

        /// <summary>
        /// Handles Data Received Event
        /// </summary>
        /// <param name="e"></param>
        void _streamConnection_DataReceivedEvent(IEventArgs e)
        {
            // Checks run in this order: percent marker, then OK, then numeric position. For
            // example, "%50" parses to 50, lies inside 25..75 and raises nothing; "%80" raises an
            // error; "OK" raises the OK event; "12.5" raises a position of 12.5; "NG" fails the
            // number parse and raises a position error.
            string response = e.Description.Trim(trim);
            if (response.Contains(MACHINE_REFERENCE_RESPONSE)) // machine reference return value
            {
                int value = 0;
                // Removing the marker leaves the number; "%abc" fails this parse and goes to the
                // invalid-response error.
                if (int.TryParse(response.Replace(MACHINE_REFERENCE_RESPONSE, ""), out value))
                {
                    // A value inside the range raises no event at all.
                    if (value > MACHINE_REFERENCE_PERCENT_MAX || value < MACHINE_REFERENCE_PERCENT_MIN)
                    {
                        if (ResponseDataErrorDelegate != null)
                        {
                            ResponseDataErrorDelegate(new ErrorEventArgs(_name, "Yamaha Controller Machine Reference: " + response + " is not withing tolerance."));
                            return;
                        }
                    }
                }
                else
                {
                    if (ResponseDataErrorDelegate != null)
                    {
                        ResponseDataErrorDelegate(new ErrorEventArgs(_name, "Yamaha Controller Machine Reference Response: " + response + " is not valid."));
                        return;
                    }
                }
            }
            else if (response.Contains(OK_RESPONSE))
            {
                if (ResponseOKDelegate != null)
                {
                    ResponseOKDelegate(new EventParams(_name, "Yamaha Controller Operation Succeeded"));

                    return;
                }
            }
            else
            {
                double pos = 0;
                // Invariant culture with thousands separators allowed, so "1,234.5" reads as
                // 1234.5 whatever the machine locale is.
                if (double.TryParse(response, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out pos))
                {
                    if (ResponsePositionDelegate != null)
                    {
                        ResponsePositionDelegate(pos);
                        return;
                    }
                }
                else
                {
                    if (ResponseDataErrorDelegate != null)
                    {
                        ResponseDataErrorDelegate(new ErrorEventArgs(_name, "Yamaha Controller Position Response: " + response + " is not valid."));
                    }
                }
            }
        }

        public void Move(double Position, int Speed)
        {
            // Position is rounded to two decimals and written with a dot as the decimal separator;
            // Move(10.456, 50) sends "@MOVD 10.46,50". Speed is passed through unchecked.
            Send(String.Format(CultureInfo.InvariantCulture, "{0} {1},{2}", MOVE_COMMAND, Math.Round(Position, 2), Speed));
        }

        public void Home()
        {
            Send(HOME_COMMAND);
        }

        public void Servo(bool On)
        {
            // Servo(true) sends "@SRVO 1" and Servo(false) sends "@SRVO 0".
            Send(String.Format("{0} {1}", SERVO_COMMAND, On ? 1 : 0));
        }

        public void ResetAlarm()
        {
            Send(ALARM_RESET);
        }
        public void GetPosition()
        {
            Send(POSITION_QUERY);
        }

        public void Stop()
        {
            // Sends the control character held in CANCEL rather than a mnemonic.
            Send(CANCEL);
        }
        
        public void JogPositive()
        {
            Send(JOG_POSITIVE);
        }

        public void JogNegative()
        {
            Send(JOG_NEGATIVE);
        }

        private void Send(String Message)
        {
            // Every command method ends here, so the start code is always the first character
            // sent.
            _streamConnection.Send(START_CODE + Message);
        }
        /// <summary>
        /// Runs an Arbitrary Command sent from the networks page
        /// </summary>
        /// <param name="Command"></param>
        /// <param name="Params"></param>
        #region RunCommand
        public void RunCommand(String Command, String Params)
        {
            try
            {
                char[] seps = { ',' };
                // Params holds comma-separated values, and only MOVD reads them, as position and
                // then speed: "10.5,20" calls Move(10.5, 20). A null Params throws at Split before
                // any command runs, even for commands that take no values.
                String[] values = Params.Split(seps);

                // A command name not listed here does nothing and raises no error.
                switch (Command) // calls the appropriate function, accorrding to the parameters
                {
                    case "ORG (HOME)":
                        {
                            Home();
                            break;
                        }
                    case MOVE_COMMAND:
                        {
                            // Missing or malformed values throw here and end in the catch below;
                            // for example, Params "10.5" leaves values[1] out of range.
                            Move(Double.Parse(values[0], CultureInfo.InvariantCulture), Int32.Parse(values[1]));
                            break;
                        }
                    case "SRVO 1 (SERVO ON)":
                        {
                            Servo(true);
                            break;
                        }
                    case "SRVO 0 (SERVO OFF)":
                        {
                            Servo(false);
                            break;
                        }
                    case "?POS (GET POSITION)":
                        {
                            GetPosition();
                            break;
                        }
                    case "ALMRST (ALARM RESET)":
                        {
                            ResetAlarm();
                            break;
                        }

                }
            }
            catch (Exception ex)
            {
                // Failures are only recorded as an error-level trace entry under the controller
                // name; no event is raised and the caller is not told.
                new TraceEntry("Error: " + ex.Message, System.Diagnostics.TraceLevel.Error, _name); // handle any errors thrown.
            }
        }
        #endregion

        #endregion

        #region StatusIndicator Support
        /// <summary>
        /// Backing delegate for StatusIndicatorUpdateEvent; the event accessors combine and remove
        /// its handlers.
        /// </summary>
        StatusIndicatorUpdate StatusIndicatorUpdateDelegate;

        /// <summary>
        /// Interface required for IStatusUpdater
        /// </summary>
        public event StatusIndicatorUpdate StatusIndicatorUpdateEvent
        {
            add { StatusIndicatorUpdateDelegate += value; }
            remove { StatusIndicatorUpdateDelegate -= value; }
        }

        /// <summary>
        /// Property required for IStatusUpdater
        /// </summary>
        public StatusIndicatorUpdateArgs UpdateInfo
        {
            get { return null; } // This driver has no status to provide.
        }
        #endregion

    }

    #endregion
    #endregion 
}
