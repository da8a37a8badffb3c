using System;

namespace ZalraRex
{
    //=====================================================================
    //  Class: KeyboardEventArgs
    //  
    //  Description: Class for passing Keyboard information with the Keyboard KeyDown or KeyUp Events
    //    
    //=====================================================================
    public class KeyboardEventArgs : EventArgs
    {
        //=====================================================================
        //  Declaration of variables used by class
        //=====================================================================
        readonly string pvtKeyboardKeyPressed;

        //=====================================================================
        //  Description: Constructor for this class
        //    
        //  Parameters:
        //    KeyboardKeyPressed - String containing key that was pressed
        //  
        //  Returns:  N/A
        //   
        //=====================================================================
        public KeyboardEventArgs(string KeyboardKeyPressed)
        {
            pvtKeyboardKeyPressed = KeyboardKeyPressed;
        }//end public KeyboardEventArgs()

        //=====================================================================
        //  Description: Returns the key that was pressed in string format
        //    
        //  Parameters:  N/A
        //  
        //  Returns:
        //    string
        //   
        //=====================================================================
        public string KeyboardKeyPressed { get { return pvtKeyboardKeyPressed; } }

    }//end public class KeyboardEventArgs : EventArgs
}

namespace ZalraRex
{
    /// <summary>
    /// This class allows vacuum for the Wheel to come on and report back down for the indicated time.
    /// If no time is needed simply use 0 and it will continue until the Stop function is called.
    /// </summary>
    public class Vacuum : IVacuum
    {
        #region Events

        /// <summary>
        /// This event occurs when the indicated vacuum level has been attained
        /// </summary>
        public event EnhancedEventHandler VacuumReachedEvent;

        /// <summary>
        /// This event occures when the vacuum period is finished.
        /// </summary>
        public event EnhancedEventHandler VacuumCompleteEvent;

        #endregion
        #region Local vars

        /// <summary>
        /// This is the OutputPoint that indicates the state of the vacuum pump and valve of this object
        /// </summary>
        protected OutputPoint _vacuumOutput;

        /// <summary>
        /// This is the InputPoint that indicates the level of vacuum of this object
        /// </summary>
        protected InputPoint _vacuumInput;

        /// <summary>
        /// This timer monitors how long the Vacuum is supposed to last
        /// </summary>
        protected System.Timers.Timer _vacuumTmr;

        /// <summary>
        /// This timer delays for the amount of time defined at construction to allow the system to reach the required vacuum
        /// before indicating that this vacuum timer has completed.
        /// </summary>
        protected System.Timers.Timer _vacuumReachLevelTmr;
        private readonly object _checkLock = new object();

        /// <summary>
        /// This is the local name of this object
        /// </summary>
        protected string _name;

        /// <summary>
        /// This is the local MS time of the _vacuumTmr
        /// </summary>
        protected int _vacuumTimeMS;

        #endregion

        #region Contructors
        /// <summary>
        /// Overridable constructor 
        /// </summary>
        /// <param name="Name">Object Name</param>
        /// <param name="VacuumInput">Comming from a vacuum pump</param>
        /// <param name="VacuumOutput">Goes to vacuum valve</param>
        public Vacuum(string Name, InputPoint VacuumInput, OutputPoint VacuumOutput)
        {
            _name = Name;
            _vacuumInput = VacuumInput;
            _vacuumOutput = VacuumOutput;

            // AutoReset is left at its default of true, so the elapse handler stops this timer
            // through StopVacuum to end it after one period.
            _vacuumTmr = new System.Timers.Timer();
            _vacuumTmr.Elapsed += new System.Timers.ElapsedEventHandler(_vacuumTmr_Elapsed);
            // Without the settle delay constructor, this timer gets no Elapsed handler. The check
            // then runs only when the input turns on.
            _vacuumReachLevelTmr = new System.Timers.Timer();
        }//end Vacuum

        /// <summary>
        /// Constructor allowing for a delay prior to determining if the vacuum has been reached. This
        /// is helpful if the vacuum input needs and the vacuum valve are Open VLT and the state
        /// of both need to settle to the on state before being checked for the on state
        /// </summary>
        /// <param name="Name">Object Name</param>
        /// <param name="VacuumInput">Comming from a vacuum pump</param>
        /// <param name="VacuumOutput">Goes to vacuum valve</param>
        /// <param name="DelayVacuumSettleInputSwitchMS">Delay to read the state of the vacuum input</param>
        public Vacuum(string Name, InputPoint VacuumInput, OutputPoint VacuumOutput, int DelayVacuumSettleInputSwitchMS)
            : this(Name, VacuumInput, VacuumOutput)
        {
            // This must be greater than zero, or the Timer throws ArgumentException during
            // construction.
            _vacuumReachLevelTmr.Interval = DelayVacuumSettleInputSwitchMS;
            _vacuumReachLevelTmr.Elapsed += new System.Timers.ElapsedEventHandler(_vacuumReachLevelTmr_Elapsed);
        }//end Vacuum

        #endregion

        #region private functions

        private void _vacuumTmr_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            new TraceEntry("Vacuum Time Done", System.Diagnostics.TraceLevel.Info, _name);

            // The vacuum is stopped before VacuumCompleteEvent is raised, so listeners see the
            // output already off. In VacuumAndPuff the puff is also started before the event.
            StopVacuum();

            if (VacuumCompleteEvent != null)
            {
                VacuumCompleteEvent(new EventParams(_name, "Vacuum Complete"));
            }

        }//end _vacuumTmr_Elapsed

        /// <summary>
        /// Timer callbacks run on thread pool threads, so the events raised from here do not arrive
        /// on the UI thread.
        /// </summary>
        private void _vacuumReachLevelTmr_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            CheckVacuumReached();
        }

        private void _vacuumInput_NowOn()
        {
            CheckVacuumReached();
        }

        #endregion
        #region protected Functions

        /// <summary>
        /// Determines if the vacuum has been reached since the initial turn on of the vacuum pump.
        /// Will generate the VacuumReachedEvent event
        /// </summary>
        protected void CheckVacuumReached()
        {
            // Stopping the settle timer here keeps a later elapse from running the check a second
            // time when the input has already triggered it. The settle timer runs from StartVacuum
            // until the first check, so a caller that finds it already stopped, under the lock,
            // came second (the timer and the input call in on different threads) and leaves.
            lock (_checkLock)
            {
                if (!_vacuumReachLevelTmr.Enabled) return;
                _vacuumReachLevelTmr.Stop();
            }
            // The handler is removed with a new delegate instance, which matches the one added in
            // StartVacuum because delegates compare by target and method. Removing it means
            // whichever of the settle timer or the input turning on comes first is the only one
            // that runs the check for this start.
            _vacuumInput.NowOn -= new UpdateIOPointState(_vacuumInput_NowOn);
            if (_vacuumInput.Off)
            {
                new TraceEntry("Vacuum not attained", System.Diagnostics.TraceLevel.Info, _name);
                if (VacuumReachedEvent != null)
                {
                    // A failure raises both events with ErrorEventArgs, so a listener on either
                    // one learns the cycle ended without vacuum.
                    VacuumReachedEvent(new ErrorEventArgs(_name, "Vacuum Not Attained"));
                }

                if (VacuumCompleteEvent != null)
                {
                    VacuumCompleteEvent(new ErrorEventArgs(_name, "Vacuum Not Attained"));
                }
                // StopVacuum runs after the events, so listeners are notified while the output is
                // still on.
                StopVacuum();
            }
            else
            {
                new TraceEntry("Vacuum attained", System.Diagnostics.TraceLevel.Info, _name);
                if (VacuumReachedEvent != null)
                {
                    VacuumReachedEvent(new EventParams(_name, "Vacuum Attained"));
                }
                // The timed period is counted only from the moment vacuum is attained, not from
                // StartVacuum. With a 500 MS settle delay and a 2000 MS vacuum time, completion
                // comes about 2500 MS after the output turns on.
                if (_vacuumTimeMS > 0)
                {
                    _vacuumTmr.Start();
                }
            }
        }//end protected void CheckVacuumReached

        #endregion

        #region Public Functions
        /// <summary>
        /// This function turns the Vacuum valve on and starts the vacuum monitoring timer.  If
        /// VacuumTimeMS is 0 or less the vacuum runs until StopVacuum is called.
        /// </summary>
        public void StartVacuum(int VacuumTimeMS)
        {
            new TraceEntry("Starting Vacuum for: " + (VacuumTimeMS > 0 ? VacuumTimeMS.ToString() : "Infinity") + " MS", System.Diagnostics.TraceLevel.Info, _name);

            _vacuumTimeMS = VacuumTimeMS;
            // System.Timers.Timer rejects an Interval of zero or less, so the interval is set only
            // for a positive time. A non-positive time leaves the vacuum timer unstarted, and the
            // vacuum then runs until StopVacuum.
            if (VacuumTimeMS > 0)
            {
                _vacuumTmr.Interval = VacuumTimeMS;
            }
            // The handler and the settle timer are armed before the output turns on so that an
            // input change caused by turning the output on is not missed.
            _vacuumInput.NowOn += new UpdateIOPointState(_vacuumInput_NowOn);

            _vacuumReachLevelTmr.Start();

            _vacuumOutput.TurnOn();

        }//end StartVacuum()

        /// <summary>
        /// This function turns the Vacuum valve on and starts the vacuum monitoring.  The vacuum
        /// never times out and runs until StopVacuum is called.
        /// </summary>
        public void StartVacuum()
        {
            StartVacuum(0);
        }

        /// <summary>
        /// This function checks the state of the vacuum input without affecting anything.
        /// </summary>
        /// <returns>True if vacuum is attained, false if it is not.</returns>
        public bool CheckVacuum()
        {
            new TraceEntry("Checking Vacuum: " + _vacuumInput.State.ToString(), System.Diagnostics.TraceLevel.Info, _name);
            // This only reads the input; no timer, handler or output is changed.
            return _vacuumInput.On;
        }

        /// <summary>
        /// This function turn off the Vacuum valve and stops the vacuum monitoring timers.  This
        /// function also terminates the work due to vacuum being attained or the timer time out.
        /// </summary>
        public virtual void StopVacuum()
        {
            new TraceEntry("Vacuum Stopping", System.Diagnostics.TraceLevel.Info, _name);

            _vacuumOutput.TurnOff();

            _vacuumReachLevelTmr.Stop();
            _vacuumInput.NowOn -= new UpdateIOPointState(_vacuumInput_NowOn);

            // Stop on a disabled timer has no effect, so the Enabled test only skips a needless
            // call.
            if (_vacuumTmr.Enabled)
            {
                _vacuumTmr.Stop();
            }

        }//end StopVacuum()

        #endregion
        #region Public Properties

        /// <summary>
        /// Returns the objects name
        /// </summary>
        public string Name { get { return _name; } }

        /// <summary>
        /// Returns the OutputPoint used by this object for indicating and turning on the Vacuum motor and valve
        /// </summary>
        public OutputPoint VacuumOutput { get { return _vacuumOutput; } }

        /// <summary>
        /// Returns the InputPoint used by this object for monitoring when the vacuum has been attained (Just prior to this objects work being done)
        /// </summary>
        public InputPoint VacuumInput { get { return _vacuumInput; } }

        #endregion
    }//end class Vacuum 
}

namespace ZalraRex
{
    /// <summary>
    /// This object allows vacuum and puff for the holding device.  If no times are defined then
    /// Infinity vacuum and an untimed puff will be used.
    /// </summary>
    public class VacuumAndPuff : Vacuum, IVacuumAndPuff
    {
        #region Local var's

        IPuffer _puffer;
        int _puffTimeMS;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor, Creates a vacuum object that uses the indicated puffer
        /// </summary>
        /// <param name="Puffer">Puffer started after the vacuum stops</param>
        /// <param name="Name">Name of this vacuum object used with the TraceEntry Class</param>
        /// <param name="VacuumInput">InputPoint that detects a vacuum has been attained within the parts holder</param>
        /// <param name="VacuumOutput">OutputPoint that activates the vacuum pump and vacuum valve</param>
        /// <param name="DelayVacuumSettleInputSwitchMS">MS to wait before checking if vaccum has been obtained</param>
        public VacuumAndPuff(IPuffer Puffer, string Name, InputPoint VacuumInput, OutputPoint VacuumOutput, int DelayVacuumSettleInputSwitchMS)
            : base(Name, VacuumInput, VacuumOutput, DelayVacuumSettleInputSwitchMS)
        {
            _puffer = Puffer;
        }

        /// <summary>
        /// Constructor, Creates a vacuum object
        /// </summary>
        /// <param name="Puffer">Puffer started after the vacuum stops</param>
        /// <param name="Name">Name of this vacuum object used with the TraceEntry Class</param>
        /// <param name="VacuumInput">InputPoint that detects a vacuum has been attained within the parts holder</param>
        /// <param name="VacuumOutput">OutputPoint that activates the vacuum pump and vacuum valve</param>
        public VacuumAndPuff(IPuffer Puffer, string Name, InputPoint VacuumInput, OutputPoint VacuumOutput)
            : base(Name, VacuumInput, VacuumOutput)
        {
            _puffer = Puffer;
        }
        #endregion

        #region Public Functions


        /// <summary>
        /// This function initializes a vacuum for infinity time and then starts the puffer
        /// with its default puff once the vacuum stops.
        /// </summary>
        public void StartVacuumThenPuff()
        {
            // Minus one makes StopVacuum call StartPuff without a time.
            StartVacuumThenPuff(0, -1);
        }

        /// <summary>
        /// This function initializes a vacuum for infinity time followed by a pulse allowing the blow 
        /// device to be turned on and off for the indicated value in MS.
        /// </summary>
        /// <param name="PuffTimeMS">Time in MS that the blow device will be on.</param>
        public void StartVacuumThenPuff(int PuffTimeMS)
        {
            // A vacuum time of 0 means the puff comes only after StopVacuum is called.
            StartVacuumThenPuff(0, PuffTimeMS);
        }

        /// <summary>
        /// This function initializes a Vacuum for the indicated amount of time followed by 
        /// a puff for the indicated time once the vacuum stops.
        /// If the VacuumTimeMS is 0 then the vacuum runs until stopped and if the PuffTimeMS is
        /// negative then the puffer is started without a time.
        /// </summary>
        /// <param name="VacuumTimeMS">Time in MS that the Vacuum is on</param>
        /// <param name="PuffTimeMS">Time in MS that the puffer is on</param>
        public void StartVacuumThenPuff(int VacuumTimeMS, int PuffTimeMS)
        {
            new TraceEntry("Starting Vacuum for: " + (VacuumTimeMS > 0 ? VacuumTimeMS.ToString() : "Infinity") + " MS and Puffer for: " + (PuffTimeMS) + " MS after vacuum completes", System.Diagnostics.TraceLevel.Info, _name);

            // The puff time is stored before the vacuum starts, because StopVacuum can run from a
            // timer thread and reads it there.
            _puffTimeMS = PuffTimeMS;
            StartVacuum(VacuumTimeMS);

        }//end StartVacuumThenPuff()

        /// <summary>
        /// This function turns off the Vacuum and, if vacuum was attained, starts the puffer
        /// for the puff time given when the vacuum was started.
        /// </summary>
        public override void StopVacuum()
        {
            // The input is read before the base call turns the output off, because the vacuum
            // level may drop once the output is off. The puff follows only if vacuum was still
            // held at that moment.
            bool WasOn = this._vacuumInput.On;

            base.StopVacuum();

            new TraceEntry("Vacuum Stopped " + (WasOn ? "" : "NOT ") + "Starting Puffer", System.Diagnostics.TraceLevel.Info, _name);

            if (WasOn)
            {
                // A puff time of zero is still passed to StartPuff as a time. Only a negative
                // value selects the untimed StartPuff.
                if (_puffTimeMS >= 0)
                {
                    _puffer.StartPuff(_puffTimeMS);
                }
                else
                {
                    _puffer.StartPuff();
                }
            }
        }//end StopVacuum()

        #endregion
        #region Public Properties
        /// <summary>
        /// Returns the puffer object tied to the indicated vacuum object
        /// </summary>
        public IPuffer Puffer { get { return _puffer; } }
        #endregion

    }//end public class VacuumAndPuff
}
