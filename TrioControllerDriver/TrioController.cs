/*
 * Drives a motion controller through two channels: an ActiveX object for direct calls and a serial
 * port that carries short commands out and comma-separated message lines back. Callers put
 * commands in a synchronized output queue: outputs, global variables, system variables, program
 * start or stop, and raw text. A 10 ms timer drains that queue in order. It writes some addresses
 * to the serial port as single characters or bytes and sends the rest as ActiveX calls. Incoming
 * lines are read into an input queue, and a second 10 ms timer parses them into IO,
 * motion-complete, axis, OK and error messages, raises events for them, and drops repeated
 * sequence numbers. A 10 s timer watches for OK lines and reports connection changes. Init must
 * succeed before the timers start, and Quit stops them and closes both channels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using AxTormeDor;
using ZalraRex;
using System.IO.Ports;
using System.Diagnostics;

namespace TrioControllerDriver
{
    // Trio Events
    public delegate void TrioMotionCompleteEventHandler(TrioMotionCompleteEventArgs e);
    /// <summary>
    /// Raised with one axis's position, velocity, status and enabled flag, parsed from an AX line.
    /// </summary>
    public delegate void TrioAxisInformationEventHandler(TrioAxisUpdateEventArgs e);


    /// <summary>
    /// The Set..., Run..., Stop... and QueueCommand methods only enqueue, so their effect comes on
    /// a later output tick; the Read... methods and the two ...Direct methods call the ActiveX
    /// object at once.
    /// </summary>
    public class TrioController : IDeviceConnectionDebug, IDeviceConnection, IController, IStatusUpdater
    {
        #region Event Declarations
        /// <summary>
        /// Raised for each MC line with its hex-parsed address, error and axis.
        /// </summary>
        public event TrioMotionCompleteEventHandler MotionCompleteEvent;
        /// <summary>
        /// Raised for each IO line with the hex input address and whether the state field was
        /// exactly 1.
        /// </summary>
        public event UpdateIOPoint IOPointUpdateEvent;
        /// <summary>
        /// Raised when a queued command returns false, or when either queue timer catches an
        /// exception.
        /// </summary>
        public event EnhancedEventHandler TrioError;
        /// <summary>
        /// Raised by the connection timer only when the state differs from the one seen at the
        /// previous tick.
        /// </summary>
        public event EnhancedEventHandler TrioConnectedUpdateEvent;
        public event TrioAxisInformationEventHandler AxisInformationEvent;
        /// <summary>
        /// Raised with the raw line for every incoming line that gets past the sequence check and
        /// field parsing, whatever its message type.
        /// </summary>
        public event EnhancedEventHandler DataReceivedEvent;
        #endregion Event Declarations

        #region TrioGlobalVariables

        // Update all axis parameters *user makes this call
        public const int TRIO_UPDATE_AXIS_PARAMS = 1020;
        // Stop complete
        public const int TRIO_STOP_COMPLETE = 15;	
        // Program Complete - This MUST match the ERROR that is coming from the Controller
        public const int TRIO_PROGRAM_COMPLETE = 16;
        // Home complete
        public const int TRIO_HOME_COMPLETE = 11;
        // Motion Complete 
        public const int TRIO_MOTION_COMPLETE = 10;
        // Home error
        public const int TRIO_HOME_ERROR = 13;
        // Motion Error
        public const int TRIO_MOTION_ERROR = 12;
        // Cancel flag
        private const int CANCEL_FLAG = 1001;
        // Serial Test flag
        private const int TRIO_SERIAL_TEST = 1023;
        
        // Connected String
        public const string CONNECTED = "Connected";
        /// <summary>
        /// These two strings are the text carried by connection events and status indicator
        /// updates.
        /// </summary>
        public const string NOTCONNECTED = "Not Connected";

        #endregion

        #region Private Variables

        // Name of controller
        private string _name;

        // Controller object
        private AxSyleRo _controller;

        // Container for Activex object
        private ActiveXContainerForm _controllerForm;

        // Queue of commands to sent to Trio
        private Queue _outputQ;

        // Queue of other data to be read from Trio
        private Queue<string> _inputQ;

        // Timers for queue checking
        private System.Timers.Timer _outputQtimer, _inputQtimer, _ConnectedTimer;

        // Connected flag
        private bool _isConnected;
        /// <summary>
        /// Holds the value _isConnected had at the previous connection-timer tick; comparing the
        /// two finds transitions.
        /// </summary>
        private bool _connectionHistory;

        // COM Port object
        private SerialPort _AsyncPort;

        // Message sequence to find behind messages
        private ArrayList _messageSequenceList;

       
        #endregion Private Variables




        /// <summary>
        /// Used both for incoming lines and for RunCommand parameters. Because a carriage return
        /// splits too, any trailing one left by ReadLine becomes its own empty field and does not
        /// stick to the last value.
        /// </summary>
        private char[] splits = new char[] { ',', '\r' };

        #region TrioController Constructor and Destructor stuff

        // Constructor
        public TrioController(string Name, string IPaddress, string ComPort)
        {
            _name = Name;
            // The ActiveX control lives on a container form, and the controller object is taken
            // from that form; its host address is the IP passed in.
            _controllerForm = new ActiveXContainerForm();
            _controller = _controllerForm.Controller;
            _controller.HostAddress = IPaddress;

            // Synchronized because callers enqueue from their own threads while the output timer
            // dequeues on a thread-pool thread.
            _outputQ = Queue.Synchronized(new Queue());
            // Filled by the serial data handler and drained by the input timer; both do so while
            // holding the port lock.
            _inputQ = new Queue<string>();
            _messageSequenceList = new ArrayList();

            // Timers created with an interval are not enabled, so neither queue is serviced until
            // Init turns them on.
            _outputQtimer = new Timer(10);
            _outputQtimer.Elapsed += new ElapsedEventHandler(_outputQtimer_Elapsed);
            _inputQtimer = new Timer(10);
            // Mono never raises DataReceived, so each tick also reads waiting bytes with the same
            // handler. The port lock keeps ticks and the event from reading or parsing at once.
            _inputQtimer.Elapsed += (s, e) => { if (!System.Threading.Monitor.TryEnter(_AsyncPort)) return; try { if (_AsyncPort.IsOpen && _AsyncPort.BytesToRead > 0) _AsyncPort_DataReceived(s, null); _inputQtimer_Elapsed(s, e); } finally { System.Threading.Monitor.Exit(_AsyncPort); } };
            // The connection check runs every 10 s, which gives each serial test request that long
            // to be answered with an OK line.
            _ConnectedTimer = new Timer(10000);
            _ConnectedTimer.Elapsed += new ElapsedEventHandler(_ConnectedTimer_Elapsed);

            // 9600 baud, even parity, 7 data bits, one stop bit.
            _AsyncPort = new SerialPort(ComPort, 9600, Parity.Even, 7, StopBits.One);
            // Applies to each ReadLine in Init and in the data handler. If a partial line does not
            // complete within 1 s, ReadLine throws TimeoutException, which the handler logs.
            _AsyncPort.ReadTimeout = 1000;
        }

        /// <summary>
        /// Runs on a serial port worker thread, or from the input timer under Mono. It reads whole
        /// lines while bytes remain and queues non-empty ones; parsing is left to the input timer.
        /// </summary>
        private void _AsyncPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Monitor locks are reentrant, so when the input timer calls this while already
            // holding the port lock, the call does not block.
            lock (_AsyncPort)
            try
            {
                String ReceivedData = string.Empty;
                // ReadLine may take several buffered lines in one pass and waits up to ReadTimeout
                // for the end of a partial one.
                while (_AsyncPort.BytesToRead > 0)
                {
                    ReceivedData = _AsyncPort.ReadLine();
                    // Empty lines are dropped here, so the input queue never gets an empty entry
                    // from this handler.
                    if (ReceivedData != string.Empty)
                    {
                        _inputQ.Enqueue(ReceivedData);
                        new TraceEntry("Data Recieved From Trio: " + ReceivedData, TraceLevel.Verbose, _name);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only logged; lines read before the failure are already queued and are still
                // parsed.
                new TraceEntry("Port Error: " + ex.Message, TraceLevel.Error, _name);
            }
        }


        #endregion TrioController Constructor and Destructor stuff

        #region Callback

        /// <summary>
        /// Handle output writeback
        /// </summary>
        /// <param name="address"></param>
        /// <param name="state"></param>
        private void output_WriteBack(int address, bool state, string name)
        {
            // Invoked by an output point's write-back. It queues the change like any SetOutput, so
            // it is sent on a later output tick.
            SetOutput(address, state);
        }

        public void WriteOutputDirect(int address, bool state)
        {
            new TraceEntry("Setting direct output " + address + " to :" + state, TraceLevel.Info, _name);
            // Bypasses the output queue, so it can reach the controller ahead of commands queued
            // earlier; on is sent as 1 and off as 0.
            _controller.Op(address, (state ? 1 : 0));
            new TraceEntry("Set output", TraceLevel.Info, _name);
        }


        #endregion Callback




        #region Output Queue Handling

        /// <summary>
        /// Send command to Trio
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _outputQtimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Drains the output queue in FIFO order. The timer is stopped while draining so a slow
            // ActiveX or serial call cannot overlap the next 10 ms tick. It is restarted at the
            // end, even after an exception, while the port is open.
            bool result = false;
            // An empty queue returns before the timer is touched, so it keeps ticking.
            if (_outputQ.Count <= 0) return;
            _outputQtimer.Enabled = false;

            try
            {
                while (_outputQ.Count > 0)
                {
                    result = false;
                    object Command = _outputQ.Dequeue();
                    new TraceEntry("Dequeued Something To Send To Trio: " + Command.ToString(), TraceLevel.Verbose, _name);

                    // Routing compares the exact runtime type, so each command class maps to one
                    // branch; any other object, such as the strings from QueueCommand, is sent as
                    // text to Execute.
                    Type t = Command.GetType();

                    // Program to start
                    if (t == typeof(Program))
                    {
                        Program prog = (Program)Command;
                        // Break and start
                        if (prog.Start)
                        {
                            new TraceEntry("Starting Program", TraceLevel.Verbose, _name);
                            result = _controller.Run(prog.Name, null);
                        }
                        // Break and stop
                        else
                        {
                            result = _controller.Stop(prog.Name, null);
                        }

                        new TraceEntry(string.Format("{0} Program: {1}, Result={2}", (prog.Start ? "Running" : "Stopping"), prog.Name, result), TraceLevel.Info, _name);
                    }

                    // Turn output on or off
                    else if (t == typeof(Output))
                    {
                        Output output = (Output)Command;

                        // Address 38 set off, and address 80 in either state, each go out as a
                        // single character on the serial port and count as success at once.
                        // Address 38 set on goes through Op like any other address.
                        if (output.Address == 38 && !output.State)
                        {
                            _AsyncPort.Write("0");
                            result = true;
                        }
                        else if (output.Address == 80)
                        {
                            _AsyncPort.Write("1");
                            result = true;
                        }
                        else
                        {
                            // Op takes 1 for on and 0 for off; a false return ends this drain.
                            result = _controller.Op(output.Address, (output.State ? 1 : 0));
                        }

                        new TraceEntry(string.Format("Set Output: {0}, State={1}, Result={2}", output.Address, output.State, result), TraceLevel.Info, _name);
                    }
                    // Set global variable
                    else if (t == typeof(GlobalVariable))
                    {
                        GlobalVariable gvar = (GlobalVariable)Command;

                        // IRQ's do not have a writeback
                        if (gvar.Address >= TRIO_UPDATE_AXIS_PARAMS) 
                        {
                            if (gvar.Address == TRIO_UPDATE_AXIS_PARAMS)
                            {
                                _AsyncPort.Write("2");
                                result = true;
                            }
                            else if (gvar.Address == TRIO_SERIAL_TEST)
                            {
                                _AsyncPort.Write("1");
                                result = true;
                            }
                            else if (gvar.Address == 1022)
                            {
                                _AsyncPort.Write("3");
                                result = true;
                            }
                            else
                            {
                                result = _controller.SetVr(gvar.Address, gvar.Value);
                            }

                            new TraceEntry(string.Format("Set Global Status Var: {0}, Value={1}, Result={2}", gvar.Address, gvar.Value, result), TraceLevel.Verbose, _name);
                        }
                        else if (gvar.Address == 103)
                        {
                            // For address 103, a value of 0 is set through SetVr like any
                            // variable; any other value goes out as one raw serial byte instead.
                            if (gvar.Value == 0)
                            {
                                result = _controller.SetVr(gvar.Address, gvar.Value);
                                new TraceEntry(string.Format("Set Global Var: {0}, Value={1}, Result={2}", gvar.Address, gvar.Value, result), TraceLevel.Verbose, _name);
                            }
                            else
                            {
                                Byte[] data = new Byte[1];
                                // The byte is the value less 100; for example, value 105 sends
                                // byte 5.
                                data[0] = (Byte)(gvar.Value - 100.0);
                                _AsyncPort.Write(data, 0, 1);
                                result = true;
                                new TraceEntry(string.Format("Set Global Program Start Var: {0}, Value={1}, StrVal={2}", gvar.Address, gvar.Value, data[0]), TraceLevel.Verbose, _name);
                            }
                        }
                        else
                        {
                            result = _controller.SetVr(gvar.Address, gvar.Value);
                            new TraceEntry(string.Format("Set Global Var: {0}, Value={1}, Result={2}", gvar.Address, gvar.Value, result), TraceLevel.Verbose, _name);
                        }
                    }

                    // Set System Variable
                    else if (t == typeof(SystemVariable))
                    {
                        SystemVariable svar = (SystemVariable)Command;
                        // Base selects svar.Axis before SetVariable sets the named parameter.
                        _controller.Base(1, svar.Axis);
                        result = _controller.SetVariable(svar.Name, svar.Value);
                        new TraceEntry(string.Format("Set System Var: {0}, Value={1}, Axis={2}, Result={3}", svar.Name, svar.Value, svar.Axis, result), TraceLevel.Info, _name);
                    }
                    // Do other commands
                    else
                    {
                        // ToString of the dequeued object is sent as a command line; for queued
                        // strings that is the string itself.
                        result = _controller.Execute(Command.ToString());
                        new TraceEntry("Executing: " + Command.ToString(), TraceLevel.Info, _name);
                    }


                    // The first command that returns false ends the drain. It is already dequeued
                    // and is not retried; commands behind it stay queued for the next tick.
                    if (!result)
                    {
                        break;
                    }

                }
                // Check for errors
                if (!result)
                {
                    // At most one error event per tick, raised after the loop when the last
                    // command sent returned false.
                    if (TrioError != null)
                    {
                        TrioError(new TracingErrorEventArgs(_name, "Error communicating with Trio Motion Controller.  Check connections and restart machine if necessary."));
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers an exception from any step, including serial writes on a closed port. The
                // message ends with the exception text, and the command in progress is already
                // dequeued.
                if (TrioError != null)
                {
                    TrioError(new TracingErrorEventArgs(_name, "Trio Motion Controller is not connected.  Check connections and restart machine if necessary." + ex.Message));
                }
            }

            // After Quit closes the port, IsOpen is false, so a running tick leaves the timer off.
            // This lock pairs with the one in Quit.
            lock (_AsyncPort) _outputQtimer.Enabled = _AsyncPort.IsOpen;
        }
        #endregion Output Queue Handling

        private void _ConnectedTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Events fire only on a change. Example: Init sets the flag, so the first tick sees
            // true against a false history and raises Connected. If an OK line arrives before the
            // next tick, true against true raises nothing; if none arrives, false against true
            // raises Not Connected, and later false ticks raise nothing.
            if (_isConnected)
            {
                if (!_connectionHistory)
                {
                    if (TrioConnectedUpdateEvent != null)
                    {
                        TrioConnectedUpdateEvent(new EventParams(_name, CONNECTED));
                    }
                    if (StatusIndicatorUpdateEvent != null)
                    {
                        StatusIndicatorUpdateEvent(new StatusIndicatorUpdateArgs(CONNECTED, _name, StatusIndicator.Colors.Green));
                    }
                }
            }
            else
            {
                if (_connectionHistory)
                {
                    if (TrioConnectedUpdateEvent != null)
                    {
                        // The not-connected event carries TracingErrorEventArgs, while the
                        // connected one carries EventParams.
                        TrioConnectedUpdateEvent(new TracingErrorEventArgs(_name, NOTCONNECTED));
                    }

                    if (StatusIndicatorUpdateEvent != null)
                    {
                        StatusIndicatorUpdateEvent(new StatusIndicatorUpdateArgs(NOTCONNECTED, _name, StatusIndicator.Colors.Red));
                    }
                }

            }
            // The history keeps this tick's state before the flag is cleared.
            _connectionHistory = _isConnected;
            // The flag is cleared after each check, so only an OK line parsed during the next 10 s
            // can set it again.
            _isConnected = false;
            // Queued rather than sent directly; the output timer turns this address into the
            // character 1 on the serial port.
            SetGlobalVariable(TRIO_SERIAL_TEST, 1);
            

        }

        #region Input Queue Handling

        /// <summary>
        /// Handle Input queue fromTrio
        /// All messages that the trio sends via the serial port come here
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _inputQtimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // An empty queue returns at once, before the timer is disabled.
            if (_inputQ.Count <= 0) return;
            _inputQtimer.Enabled = false;
            string data;
            int sequenceNumber;

            try
            {
                while (_inputQ.Count > 0)
                {
                    data = _inputQ.Dequeue();
                    new TraceEntry("Data Dequeued From Trio: " + data, TraceLevel.Verbose, _name);
                    // An empty entry ends this pass and leaves later lines for the next tick.
                    if (data == string.Empty)
                    {
                        _inputQtimer.Enabled = true;
                        return;
                    }
                    // Example: "1A,IO,5,1\r" splits into "1A", "IO", "5", "1" and a trailing empty
                    // field.
                    string[] SplitData = data.Split(splits);

                    try
                    {
                        // The first field is a hex sequence number; "1A" gives 26. If it does not
                        // parse, the line is dropped and the pass ends.
                        sequenceNumber = Int32.Parse(SplitData[0], System.Globalization.NumberStyles.HexNumber);
                    }
                    catch
                    {
                        new TraceEntry("Bad Data from Trio: " + data.Trim(), TraceLevel.Verbose, _name);
                        _inputQtimer.Enabled = true;
                        return;
                    }
                    // Sequence 0 restarts tracking. Example: after 0, 1 and 2 a second 1 is
                    // dropped; a later 0 resets the list to {0}, so 1 is accepted again.
                    if (sequenceNumber == 0)
                    {
                        _messageSequenceList.Clear();
                        _messageSequenceList.Add(sequenceNumber);
                    }
                    else
                    {
                        // A number already seen since the last 0 marks a repeated line; it is
                        // logged and dropped, and later lines wait for the next tick.
                        if (_messageSequenceList.Contains(sequenceNumber))
                        {
                            new TraceEntry("Data from Trio: " + data.Trim(), TraceLevel.Verbose, _name);
                            _inputQtimer.Enabled = true;
                            return;
                        }
                        else
                        {
                            // The list grows by one entry for each new number until the next 0
                            // clears it.
                            _messageSequenceList.Add(sequenceNumber);
                        }
                    }

                    // Input changed
                    if (SplitData[1] == "IO")
                    {

                        new TraceEntry("Data from Trio: " + data.Trim(), TraceLevel.Verbose, _name);
                        int inAddress;
                        bool state;

                        try
                        {
                            // The address is hex, but the state goes through decimal conversion
                            // and counts as on only when it equals 1; "1A,IO,5,1" gives input 5
                            // on.
                            inAddress = Int32.Parse(SplitData[2], System.Globalization.NumberStyles.HexNumber);
                            state = (Convert.ToInt32(SplitData[3]) == 1 ? true : false);
                            new TraceEntry("IO Data from Trio: " + data.Trim(), TraceLevel.Verbose, _name);
                        }
                        catch
                        {
                            new TraceEntry("Bad IO Data from Trio: " + data.Trim(), TraceLevel.Verbose, _name);
                            _inputQtimer.Enabled = true;
                            return;
                        }

                        new TraceEntry(string.Format("Input Changed: {0}, State={1}", inAddress, state), TraceLevel.Verbose, _name);

                        // Notify listeners
                        if (IOPointUpdateEvent != null)
                        {
                            IOPointUpdateEvent(inAddress, state);
                        }
                    }


                    // Motion Complete
                    // 0 = No Error
                    // 1 = Manual Cancel
                    // 10 = ERROR MOTION STALLED
                    // 12 = ERROR WHILE READING MOTION STATUS
                    // These MOTION errors are standard.  Customer routines should start at 20        
                    else if (SplitData[1] == "MC")
                    {
                        int myAddress;
                        int myError;
                        int axis;

                        try
                        {
                            // All three fields are hex: "3,MC,14,0,2" gives address 20, error 0
                            // and axis 2, and an error field of "A" would be 10.
                            myAddress = Int32.Parse(SplitData[2], System.Globalization.NumberStyles.HexNumber);
                            myError = Int32.Parse(SplitData[3], System.Globalization.NumberStyles.HexNumber);
                            axis = Int32.Parse(SplitData[4], System.Globalization.NumberStyles.HexNumber);
                            new TraceEntry("MC Data from Trio: " + data.Trim(), TraceLevel.Verbose, _name + "MC");
                        }
                        catch
                        {
                            new TraceEntry("Bad MC Data from Trio: " + data.Trim(), TraceLevel.Verbose, _name + "MC");
                            _inputQtimer.Enabled = true;
                            return;
                        }

                        new TraceEntry(string.Format("Motion Complete: {0}", myAddress), TraceLevel.Info, _name);

                        // Notify Cutting statemachine
                        if (MotionCompleteEvent != null)
                        {
                            MotionCompleteEvent(new TrioMotionCompleteEventArgs(myAddress, myError, axis));
                        }
                    }

                    else if (SplitData[1] == "AX")
                    {
                        int axis;
                        double position;
                        double velocity;
                        int status;
                        int enabled;

                        try
                        {
                            // The axis, status and enabled fields are hex. Example:
                            // "4,AX,1,12.5,-3,0,0" gives axis 1, position 12.5, velocity -3,
                            // status 0 and enabled field 0.
                            axis = Int32.Parse(SplitData[2], System.Globalization.NumberStyles.HexNumber);
                            // Position and velocity are decimal with a dot, whatever the PC's
                            // regional settings.
                            position = Double.Parse(SplitData[3], System.Globalization.CultureInfo.InvariantCulture);
                            velocity = Double.Parse(SplitData[4], System.Globalization.CultureInfo.InvariantCulture);
                            status = Int32.Parse(SplitData[5], System.Globalization.NumberStyles.HexNumber);
                            enabled = Int32.Parse(SplitData[6], System.Globalization.NumberStyles.HexNumber);
                            new TraceEntry("Axis Data from Trio: " + data.Trim(), TraceLevel.Verbose, _name + "Status");
                        }
                        catch
                        {
                            new TraceEntry("Bad Axis Data from Trio: " + data.Trim(), TraceLevel.Verbose, _name + "Status");
                            _inputQtimer.Enabled = true;
                            return;
                        }

                        new TraceEntry(string.Format("Axis {0} Information - Position: {1} Velocity: {2}", axis, position, velocity), TraceLevel.Info, _name + "Status");

                        // Notify Cutting statemachine
                        if (AxisInformationEvent != null)
                        {
                            // Enabled is passed as true when the enabled field is 0 and false for
                            // any other value.
                            AxisInformationEvent(new TrioAxisUpdateEventArgs(axis, position, velocity, status, (enabled == 0)));
                        }

                    }
                    // We got a connected message
                    else if (SplitData[1] == "OK")
                    {
                        new TraceEntry("Connection Status Data from Trio: " + data.Trim(), TraceLevel.Verbose, _name + "Status");
                        // Read and cleared by the connection timer; this line is the only place
                        // after Init that sets the flag.
                        _isConnected = true;
                    }
                    // Need to log error messages
                    else if (SplitData[1] == "ER")
                    {
                        // Logged at error level; apart from DataReceivedEvent, no event is raised
                        // for it.
                        new TraceEntry("Error Data from Trio: " + data.Trim(), TraceLevel.Error, _name);
                    }
                    //  There should not be anything else coming from Trio
                    else
                    {
                        new TraceEntry("Other Data from Trio: " + data.Trim(), TraceLevel.Verbose, _name + "Status");
                    }

                    if (DataReceivedEvent != null)
                    {
                        // Reached by every accepted line, including OK, ER and unknown types.
                        // Lines that returned early above do not reach it.
                        DataReceivedEvent(new EventParams(_name, data));
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by an event handler, ends the pass; the
                // lines still queued wait for the next tick.
                if (TrioError != null)
                {
                    TrioError(new TracingErrorEventArgs(_name, "Trio Motion Controller is not connected.  Check connections and restart machine if necessary." + ex.Message));
                }
            }

            // Re-enabled on every normal exit path, so ticks resume after the pass.
            _inputQtimer.Enabled = true;
        }



        #endregion Input Queue Handling

        #region Init and Quit
        /// <summary>
        /// Init the comm to the trio
        /// Get the inputs for init state
        /// Set outputs to init state
        /// </summary>
        public void Init(IOPoints ioPoints)
        {
            // Open is tried at most twice with the same arguments: the first ++i gives 1 and
            // allows one retry, and the second gives 2 and stops the loop.
            bool Opened = _controller.Open(2, 0xCA8);
            int i = 0;
            while (!Opened && (++i < 2))
            {
                Opened = _controller.Open(2, 0xCA8);
            }
            if (!Opened)
            {
                throw new TraceException(_name, "A Connection to the Trio Motion Controller could not be established.");
            }
            // Opened only after the ActiveX connection succeeds; a failure here throws from
            // SerialPort itself.
            _AsyncPort.Open();

            // Set through SetVr directly, because the output queue is not serviced until the
            // timers start at the end of Init.
            _controller.SetVr(TRIO_SERIAL_TEST, 1);

            
            try
            {
                // Read STARTUP MESSAGE
                string line = _AsyncPort.ReadLine();
                // The first line, read while blocking for up to ReadTimeout, must contain OK. A
                // timeout, null or any other text falls into the catch and becomes the startup
                // TraceException.
                if (line == null || !line.Contains("OK"))
                {
                    throw new Exception();
                }
                _isConnected = true;

            }
            catch
            {
                throw new TraceException(typeof(TrioController), _name, "The startup program on the Trio Motion Controller could not be started.  Please cycle power on system and try again.");
            }

            // Attached only after the startup line is read, so the handler cannot take that line
            // first. The inputs below are then read directly, and the output initial states are
            // only queued.
            _AsyncPort.DataReceived += new SerialDataReceivedEventHandler(_AsyncPort_DataReceived);
            

            // Get the inputs for init state
            foreach (InputPoint inputPoint in ioPoints.InputPoints)
            {
                // Get initial reading from controller
                inputPoint.UpdateStateFromController(ReadDirectIOPoint(inputPoint.Address));
            }

            // Set outputs to init state
            foreach (OutputPoint outputPoint in ioPoints.OutputPoints)
            {
                // Setup callback
                outputPoint.WriteBack += new WriteOutputBack(output_WriteBack);

                // Set to init state
                SetOutput(outputPoint.Address, outputPoint.State);
            }

            // Start the queue handling
            _outputQtimer.Enabled = true;
            // Enabling the output timer just above sends the output states queued in the loop; the
            // input and connection timers start last.
            _inputQtimer.Enabled = true;
            _ConnectedTimer.Enabled = true;
        }


        /// <summary>
        /// Free any resources
        /// </summary>
        public void Quit()
        {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method.
            _AsyncPort.DataReceived -= new SerialDataReceivedEventHandler(_AsyncPort_DataReceived);
            // The port is closed before the timers are disabled, so a tick running now sees IsOpen
            // false and does not re-enable its timer.
            _AsyncPort.Close();
            // Under the port lock, so a tick that is running cannot turn a timer on again.
            lock (_AsyncPort) { _outputQtimer.Enabled = false; _inputQtimer.Enabled = false; }
            _ConnectedTimer.Enabled = false;
            // Commands not yet sent are discarded.
            _outputQ.Clear();
            // The ActiveX connection is closed last, after nothing more can be dequeued toward it.
            _controller.Close();
        }
        #endregion Init and Quit



        #region API

        public void SendTerminalCommand(string Command)
        {
        }


        /// <summary>
        /// Command Trio to stop all axes
        /// </summary>
        public bool Cancel
        {
            set
            {
                // Queues CANCEL_FLAG (1001) as 1 or 0. That address is below 1020 and is not 103,
                // so the output timer sends it with SetVr. The property has no getter.
                SetGlobalVariable(CANCEL_FLAG, (value ? 1 : 0));
                if (value)
                {
                    new TraceEntry("Cancel Sent to Trio", TraceLevel.Verbose, "Cutting State Machine");
                }

            }
        }

        /// <summary>
        /// Queue commands to be sent
        /// </summary>
        public void QueueCommand(string command)
        {
            // The output timer sends the string with Execute, since it matches none of the command
            // classes.
            _outputQ.Enqueue(command);
            new TraceEntry(string.Format("Enqueueing Command To Send To Trio: {0}", command), TraceLevel.Verbose, _name);
        }

        public void SendDirectCommand(string command)
        {
            // Sent at once, ahead of anything still queued.
            _controller.Execute(command);
        }

        /// <summary>
        /// Read directly from the controller, skip the output queue
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public double ReadDirectGlobalVariable(int address)
        {
            double val;
            // Convert.ToInt16 throws OverflowException for addresses outside -32768 to 32767.
            _controller.GetVr(Convert.ToInt16(address), out val);
            return val;
        }

        /// <summary>
        /// Get System Variable Directly from Controller 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public double ReadDirectSystemVariable(string name)
        {
            double val;
            // Reads by name only; unlike the queued SetSystemVariable path, it makes no Base call
            // first.
            _controller.GetVariable(name, out val);
            return val;
        }

        /// <summary>
        /// Read input directly from controller
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool ReadDirectIOPoint(int address)
        {
            int val;
            // Passing the same start and end address reads one input; any nonzero result is true.
            _controller.In(Convert.ToInt16(address), Convert.ToInt16(address), out val);
            return Convert.ToBoolean(val);
        }

        /// <summary>
        /// Starts Trio BASIC program on Trio
        /// </summary>
        /// <param name="name">Program name</param>
        public void RunProgram(string name)
        {
            // The Program is created with Start true, so the output timer calls Run.
            _outputQ.Enqueue(new Program(name));
            new TraceEntry(string.Format("Enqueueing StartProgram To Send To Trio: {0}", name), TraceLevel.Verbose, _name);
        }

        public void RunCommand(string Command, string Params)
        {

            // Set global variables if any are being sent
            if (Params != null && Params.Length > 0)
            {
                // Params alternate address and value; for example "100,5,101,2.5" queues variable
                // 100 as 5 and variable 101 as 2.5, then the program.
                string[] parts = Params.Split(splits);
                for (int i = 0; i < parts.Length; i += 2)
                {
                    if ((i % 2) == 0)
                    {
                        try
                        {
                            // The value is parsed with a dot as the decimal point. An odd number
                            // of parts, or text that does not convert, throws a TraceException;
                            // pairs queued before that stay queued, and the program is not run.
                            SetGlobalVariable(Convert.ToInt32(parts[i]), Convert.ToDouble(parts[i + 1], System.Globalization.CultureInfo.InvariantCulture));
                        }
                        catch (Exception exc)
                        {
                            new TraceEntry("Invalid Trio Debug parameters: " + Params + " Details: " + exc.Message, TraceLevel.Error, _name);
                            throw new TraceException(_name, "The Parameters entered are not in the correct format.");
                        }
                    }
                }
            }

            // Queued after the variables, so the FIFO output queue sets them before the program
            // starts.
            RunProgram(Command);
        }


        /// <summary>
        /// Stops Trio program
        /// </summary>
        /// <param name="name">Program name</param>
        public void StopProgram(string name)
        {
            // Start false makes the output timer call Stop instead of Run.
            _outputQ.Enqueue(new Program(name, false));
            new TraceEntry(string.Format("Enqueueing StopProgram To Send To Trio: {0}", name), TraceLevel.Verbose, _name);

        }







        /// <summary>
        /// Queue IO Accessor
        /// </summary>
        /// <param name="address"></param>
        /// <param name="state"></param>
        public void SetOutput(int address, bool state)
        {
            _outputQ.Enqueue(new Output(address, state));
            new TraceEntry(string.Format("Enqueueing SetOutput To Send To Trio: {0} {1}", address, state), TraceLevel.Verbose, _name);
        }

        /// <summary>
        /// Queue Data Setter
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        public void SetGlobalVariable(int address, double value)
        {
            // The GlobalVariable constructor converts the address to Int16, so an address outside
            // that range throws here in the caller and nothing is queued.
            _outputQ.Enqueue(new GlobalVariable(address, value));
            new TraceEntry(string.Format("Enqueueing SetGlobalVar To Send To Trio: {0} {1}", address, value), TraceLevel.Verbose, _name);
        }


        public void SetSystemVariable(string name, int axis, double value)
        {
            // On the output tick, Base selects the axis and then SetVariable sets the parameter by
            // name.
            _outputQ.Enqueue(new SystemVariable(name, axis, value));
            new TraceEntry(string.Format("Enqueueing SetSystemVar To Send To Trio: {0} {1} {2}", name, axis, value), TraceLevel.Verbose, _name);
        }
        #endregion API

        #region Command Classes
        /// <summary>
        /// Queued output change; the output timer sends it with Op, except for the addresses it
        /// writes to the serial port.
        /// </summary>
        private class Output
        {
            public int Address;
            public bool State;

            public Output(int address, bool state)
            {
                Address = address;
                State = state;
            }
        }

        /// <summary>
        /// Queued global variable write; the output timer routes it by address to SetVr or the
        /// serial port.
        /// </summary>
        private class GlobalVariable
        {
            public Int16 Address;
            public double Value;

            public GlobalVariable(int address, double value)
            {
                // Throws OverflowException for addresses outside the Int16 range.
                Address = Convert.ToInt16(address);
                Value = value;
            }
        }

        private class SystemVariable
        {
            public string Name;
            public double Value;
            public int Axis;

            public SystemVariable(string name, int axis, double value)
            {
                Name = name;
                Axis = axis;
                Value = value;
            }
        }

        /// <summary>
        /// Queued program start or stop, told apart by Start.
        /// </summary>
        private class Program
        {
            public string Name;
            /// <summary>
            /// Defaults to true, so the one-argument constructor means run.
            /// </summary>
            public bool Start = true;

            public Program(string name)
            {
                Name = name;
            }

            public Program(string name, bool start)
            {
                Name = name;
                Start = start;
            }
        }
        #endregion Command Classes

        #region Port

        public string PortName
        {
            get
            {
                return _AsyncPort.PortName;
            }
        }

        #endregion Port




        #region IDeviceConnectionDebug Members

        public string Name
        {
            get { return _name; }
        }

        public IByteStreamConnection Connection
        {
            // Returns null; this device offers no byte stream connection.
            get { return null; }
        }

        protected ItemList<string> _commands = new ItemList<string>();

        public ZalraRex.ItemList<string> Commands
        {
            get { return _commands; }
        }

        #endregion

        #region IStatusUpdater Members


        /// <summary>
        /// Raised only by the connection timer, with green on a change to connected and red on a
        /// change to not connected.
        /// </summary>
        public event StatusIndicatorUpdate StatusIndicatorUpdateEvent;

        public StatusIndicatorUpdateArgs UpdateInfo
        {
            // Always reports Not Connected with no colour (None). Live state is sent only
            // through StatusIndicatorUpdateEvent.
            get { return new StatusIndicatorUpdateArgs(NOTCONNECTED, _name, StatusIndicator.Colors.None); }
        }

        #endregion




    }

    public class TrioMotionCompleteEventArgs
    {
        private int _error;
        private int _address;
        private int _axis;

        /// <summary>
        /// The two-argument form leaves Axis at 0; the input timer uses the three-argument form.
        /// </summary>
        public TrioMotionCompleteEventArgs(int address, int error)
        {
            _error = error;
            _address = address;
        }
        public TrioMotionCompleteEventArgs(int address, int error, int axis)
            : this(address, error)
        {
            _axis = axis;
        }

        public int Error
        {
            get { return _error; }
            set { _error = value; }
        }
        public int Address
        {
            get { return _address; }
            set { _address = value; }
        }
        public int Axis
        {
            get { return _axis; }
            set { _axis = value; }
        }
    }

    public class TrioAxisUpdateEventArgs
    {
        private int _axis;
        private double _position;
        private double _velocity;
        private int _status;
        private bool _enabled;
        /// <summary>
        /// Takes enabled as already worked out by the caller; the input timer passes true when the
        /// AX enabled field is 0.
        /// </summary>
        public TrioAxisUpdateEventArgs(int axis, double position, double velocity, int status, bool enabled)
        {
            _axis = axis;
            _position = position;
            _velocity = velocity;
            _status = status;
            _enabled = enabled;
        }

        public int Axis
        {
            get { return _axis; }
            set { _axis = value; }
        }

        public double Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public double Velocity
        {
            get { return _velocity; }
            set { _velocity = value; }
        }

        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }



}
