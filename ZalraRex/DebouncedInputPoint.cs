using System.Timers;


namespace ZalraRex
{
    /// <summary>
    /// This polls the input's State on a timer and changes its own state only after a run of
    /// identical samples. The run length can differ for switching on and switching off.
    /// </summary>
    public class DebouncedInputPoint
    {
        #region members
        InputPoint _input;
        ItemList<bool> _sampleList;
        bool _state;        
        int _samplesToSwitchToOn = 0;
        int _samplesToSwitchToOff = 0;
        Timer _sampleTimer;
        #endregion
        #region events
        public event UpdateIOPoint NewState;
        #endregion


        #region constructor
        /// <summary>
        /// Constructor for a DebouncedInputPoint.  
        /// This class basically does a majority rule voting after X samples in a row of hysterises to smooth out issues with jitter and measurement flakiness.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="SamplesToSwitchStateToOn">Number of samples that are the same before releasing the state change to on</param>
        /// <param name="SamplesToSwitchStateToOff">Number of samples that are the same before releasing the state change to off</param>
        /// <param name="SampleFrequencyMS">Frequency of the samples</param>
        public DebouncedInputPoint(InputPoint input, int SamplesToSwitchStateToOn, int SamplesToSwitchStateToOff, int SampleFrequencyMS)
        {
            _input = input;
            // It starts from the input's current state with no samples.
            _state = input.State;
            _sampleList = new ItemList<bool>();
            _samplesToSwitchToOn = SamplesToSwitchStateToOn;
            _samplesToSwitchToOff = SamplesToSwitchStateToOff;
            // A count of 1 in either direction is handled through the input's NewState event, so
            // that direction switches at once rather than on a timer tick.
            if(_samplesToSwitchToOff == 1  || _samplesToSwitchToOn == 1)
               _input.NewState += new UpdateIOPoint(_input_NewState);
            
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so NewState handlers run
            // there too.
            _sampleTimer = new Timer(SampleFrequencyMS);
            _sampleTimer.Elapsed += new ElapsedEventHandler(_sampleTimer_Elapsed);
            _sampleTimer.Enabled = true;
        }

        void _input_NewState(int address, bool state)
        {
            // The count is chosen by the direction of the change: going off when currently on,
            // going on when currently off.
            int comparison = 0;
            if (_state == true)
            {
                comparison = _samplesToSwitchToOff;
            }
            else
            {
                comparison = _samplesToSwitchToOn;
            }
            if (comparison == 1 &&  state != _state) //instant switch
            {
                // Clearing the samples stops a partial run from before the instant switch from
                // counting later.
                _sampleList.Clear();
                new TraceEntry("Changing State for debounced input " + _input.Name + " to : " +
                    (state ? "ON" : "OFF"), System.Diagnostics.TraceLevel.Info, "IO");
                if (NewState != null)
                    NewState(_input.Address, state);
                _state = state;
            }
            

        }

         /// <summary>
        /// Constructor for a DebouncedInputPoint.  
        /// This class basically does a majority rule voting after X samples in a row of hysterises to smooth out issues with jitter and measurement flakiness.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="SamplesToSwitchState">Number of samples that are the same before releasing the state change</param>
        /// <param name="SampleFrequencyMS">Frequency of the samples</param>
        public DebouncedInputPoint(InputPoint input, int SamplesToSwitchState, int SampleFrequencyMS)
        {
            _input = input;
            _state = input.State;
            _sampleList = new ItemList<bool>();
            _samplesToSwitchToOn = SamplesToSwitchState;
            _samplesToSwitchToOff = SamplesToSwitchState;
            if (SamplesToSwitchState == 1)
               _input.NewState += new UpdateIOPoint(_input_NewState);
            _sampleTimer = new Timer(SampleFrequencyMS);
            _sampleTimer.Elapsed += new ElapsedEventHandler(_sampleTimer_Elapsed);
            _sampleTimer.Enabled = true;

        }
        void _sampleTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is disabled while sampling so ticks cannot overlap. If a NewState handler
            // throws, the re-enable is skipped and sampling stops.
            _sampleTimer.Enabled = false;
            bool clear = false;
            bool reading = _input.State;
            int comparison = 0;
            if (_state == true)
            {
                comparison = _samplesToSwitchToOff;
            }
            else
            {
                comparison = _samplesToSwitchToOn;
            }
            // A count of 1 or less never switches here; only the event handler switches such a
            // direction.
            if (comparison > 1)
            {
                //determine if all the local samples are the same (not the same as leading edge).  if there should be no changes.
                foreach (bool B in _sampleList)
                {
                    // Any sample that differs from the current reading restarts the run with just
                    // that reading.
                    if (reading != B)
                    {
                        clear = true;
                        break;

                    }


                }


                if (clear)
                {
                    _sampleList.Clear();
                    _sampleList.Add(reading);

                }
                else
                {
                    // The list is capped at the count. With a count of 3 and 100 ms ticks, a
                    // change is released on the third matching tick, about 200 to 300 ms after it
                    // appears.
                    if (_sampleList.Count < comparison)
                        _sampleList.Add(reading);

                    if ((_state != reading) && _sampleList.Count == comparison)
                    {
                        new TraceEntry("Changing State for debounced input " + _input.Name + " to : " +
                            (reading ? "ON" : "OFF"), System.Diagnostics.TraceLevel.Info, "IO");
                        if (NewState != null)
                            NewState(_input.Address, reading);
                        _state = reading;
                    }
                }
            }
            _sampleTimer.Enabled = true;
        }
        #endregion

        #region Properties
        public bool State { get { return _state; } }
        public string Name {get {return _input.Name;}}
        public InputPoint Input { get { return _input; } }
        #endregion
    }
}
