/*
 * Drives one axis of a Trio controller by turning axis operations into command strings or
 * global-variable writes on the shared TrioController. A move writes its target value to global
 * 104 and then the move's address to global 103. Completion comes back through NewCompleteEvent,
 * which matches the ID against those two addresses. Jogging and stopping switch the soft limits
 * between jog and default values, and skip any that are zero. UpdateAxisParameters receives status
 * snapshots, caches position, velocity, limit flags and enable state, and raises limit events only
 * when the axis enters a limit.
 */
using System;
using ZalraRex;



namespace TrioControllerDriver
{
    /// <summary>
    /// Trio Motion Control Axis
    /// </summary>
    public class TrioMotionAxis : MotionAxis, IMotionAxis
    {
        #region Member variables
        protected double _actualPosition;
        protected double _actualVelocity;
        protected TrioController _trio;
        protected int _axisNumber;
        /// <summary>
        /// The previous value is kept so that UpdateAxisParameters can detect the change from false
        /// to true.
        /// </summary>
        protected bool _inNegativeLimit;
        protected bool _inPositiveLimit;
        protected double _negativeLimit;
        protected double _positiveLimit;
        /// <summary>
        /// Jog and default limits of 0 mean the controller limit is left unchanged; JogPositive,
        /// JogNegative and Stop check for this.
        /// </summary>
        protected double _negativeJogLimit;
        protected double _positiveJogLimit;
        protected double _negativeDefaultLimit;
        protected double _positiveDefaultLimit;
        protected bool _isEnabled;
        /// <summary>
        /// Written to global 103 by AbsoluteMove and matched in NewCompleteEvent. With the
        /// six-argument constructor it stays 0, so a completion ID of 0 matches.
        /// </summary>
        protected int _absMoveAddress;
        /// <summary>
        /// Written to global 103 by RelativeMove and matched in NewCompleteEvent in the same way as
        /// _absMoveAddress.
        /// </summary>
        protected int _relMoveAddress;

        #endregion

        #region Events

        public event MotionCompleteEventHandler HomeCompleteEvent;
        public event MotionCompleteEventHandler MotionCompleteEvent;
        public event MotionAxisParameterUpdateEventHandler MotionAxisParameterUpdateEvent;
        public event EnhancedEventHandler MotionAxisLimitEvent;
        public event EnhancedEventHandler ErrorEvent;

        #endregion;

        #region ctor
        /// <summary>
        /// Fields not declared here, such as _name, _maxVelocity and _parameterUpdateTimer, belong
        /// to MotionAxis.
        /// </summary>
        public TrioMotionAxis(TrioController Trio, int AxisNumber, string AxisName, string PositionUnits, string VelocityUnits, int MaxSpeed,
            double PositiveJogLimit, double NegativeJogLimit, double PositiveDefaultLimit, double NegativeDefaultLimit, int AbsMoveAddress, int RelMoveAddress)
        {
            _trio = Trio;
            _name = AxisName;
            _axisNumber = AxisNumber;
            _positionUnits = PositionUnits;
            _velocityUnits = VelocityUnits;
            _maxVelocity = MaxSpeed;
            _parameterUpdateTimer.Elapsed += new System.Timers.ElapsedEventHandler(_parameterUpdateTimer_Elapsed);
            _parameterUpdateTimer.Enabled = true;
            _positiveDefaultLimit = PositiveDefaultLimit;
            _negativeDefaultLimit = NegativeDefaultLimit;
            _positiveJogLimit = PositiveJogLimit;
            _negativeJogLimit = NegativeJogLimit;

            _absMoveAddress = AbsMoveAddress;
            _relMoveAddress = RelMoveAddress;
        }

        /// <summary>
        /// Leaves every jog and default limit at 0, so Jog and Stop never rewrite the controller's
        /// limits. Both move addresses also stay 0.
        /// </summary>
        public TrioMotionAxis(TrioController Trio, int AxisNumber, string AxisName, string PositionUnits, string VelocityUnits, int MaxSpeed)
        {
            _trio = Trio;
            _name = AxisName;
            _axisNumber = AxisNumber;
            _positionUnits = PositionUnits;
            _velocityUnits = VelocityUnits;
            _maxVelocity = MaxSpeed;
            _parameterUpdateTimer.Elapsed += new System.Timers.ElapsedEventHandler(_parameterUpdateTimer_Elapsed);
            _parameterUpdateTimer.Enabled = true;
            _positiveDefaultLimit = 0;
            _negativeDefaultLimit = 0;
            _positiveJogLimit = 0;
            _negativeJogLimit = 0;
        }

        /// <summary>
        /// Always throws after creating a TraceEntry, so an axis can only be built with a
        /// controller and an axis number.
        /// </summary>
        public TrioMotionAxis()
        {
            new TraceEntry("Invalid Method to Init TrioMotionAxis", System.Diagnostics.TraceLevel.Error, "IO");
            throw new Exception("Invalid Method to Init TrioMotionAxis");
        }

        #endregion

        #region IMotionAxis Members

        public int Number
        {
            get { return _axisNumber; }
        }

        public double ActualPosition
        {
            get { return _actualPosition; }
        }

        public double NegativeLimit
        {
            get
            {
                return _negativeLimit;
            }
            // Any value is stored and queued, including zero or positive values. InvariantCulture
            // keeps '.' as the decimal mark, e.g. -12.5 on axis 2 gives 'RS_LIMIT AXIS(2)=-12.5'.
            set
            {
                _negativeLimit = value;
                _trio.QueueCommand(String.Format(System.Globalization.CultureInfo.InvariantCulture, "RS_LIMIT AXIS({0})={1}", _axisNumber, value));
            }
        }

        public double PositiveLimit
        {
            get
            {
                return _positiveLimit;
            }
            set
            {
                // Values of 0 or below are dropped silently, so neither the cached field nor the
                // controller changes, unlike NegativeLimit.
                if (value > 0)
                {
                    _positiveLimit = value;
                    _trio.QueueCommand(String.Format(System.Globalization.CultureInfo.InvariantCulture, "FS_LIMIT AXIS({0})={1}", _axisNumber, value));
                }
            }
        }

        /// <summary>
        /// Both move kinds put their value in global 104; only the address written to 103 tells
        /// them apart.
        /// </summary>
        public void RelativeMove(double Distance)
        {
            _trio.SetGlobalVariable(104, Distance);
            _trio.SetGlobalVariable(103, _relMoveAddress);
        }

        public void AbsoluteMove(double Position)
        { 
            _trio.SetGlobalVariable(104, Position);
            _trio.SetGlobalVariable(103, _absMoveAddress);
        }

        /// <summary>
        /// Stop runs first, so motion is cancelled and the default limits are restored. Non-zero
        /// jog limits then override those limits before FORWARD is queued. Without a culture
        /// argument the current culture formats the axis number, which is an integer.
        /// </summary>
        public void JogPositive()
        {
            Stop();
            if (_positiveJogLimit != 0)
            {
                PositiveLimit = _positiveJogLimit;
            }
            if (_negativeJogLimit != 0)
            {
                NegativeLimit = _negativeJogLimit;
            }
            _trio.QueueCommand(String.Format("FORWARD AXIS({0})", _axisNumber));
        }

        /// <summary>
        /// Follows the same sequence as JogPositive, but queues REVERSE.
        /// </summary>
        public void JogNegative()
        {
            Stop();
            if (_positiveJogLimit != 0)
            {
                PositiveLimit = _positiveJogLimit;
            }
            if (_negativeJogLimit != 0)
            {
                NegativeLimit = _negativeJogLimit;
            }
            _trio.QueueCommand(String.Format("REVERSE AXIS({0})", _axisNumber));
        }

        /// <summary>
        /// CANCEL is queued before the default limits are restored. Default limits of 0 are
        /// skipped, and PositiveLimit also ignores a negative positive default.
        /// </summary>
        public void Stop()
        {
            _trio.QueueCommand(String.Format("CANCEL AXIS({0})", _axisNumber));
            if (_positiveDefaultLimit != 0)
            {
                PositiveLimit = _positiveDefaultLimit;
            }
            if (_negativeDefaultLimit != 0)
            {
                NegativeLimit = _negativeDefaultLimit;
            }
        }

        /// <summary>
        /// Stop restores the default limits first, then the controller program named HOME is
        /// started by name.
        /// </summary>
        public void Home()
        {
            this.Stop();
            _trio.RunProgram("HOME");
        }

        public void SetCommandedVelocityPercent(double Velocity)
        {
            // Scales the percentage by _maxVelocity with no range check, e.g. 25 with a maximum of
            // 400 queues 'SPEED AXIS(n)=100'. Values above 100 or below 0 are sent as they are.
            _trio.QueueCommand(String.Format(System.Globalization.CultureInfo.InvariantCulture, "SPEED AXIS({0})={1}", _axisNumber, (Velocity / 100.0) * _maxVelocity));
        }

        public void SetCommandedVelocity(double Velocity)
        {
            // Only the upper bound is enforced here, e.g. with a maximum of 400, a speed of 450
            // throws and 400 is queued.
            if (Velocity > _maxVelocity)
            {
                throw new TraceInvalidArgumentException(_name, "Commanded Velocity", Velocity.ToString(), "0", _maxVelocity.ToString());
            }
            _trio.QueueCommand(String.Format(System.Globalization.CultureInfo.InvariantCulture, "SPEED AXIS({0})={1}", _axisNumber, Velocity));
        }

        public double ActualVelocity
        {
            get { return _actualVelocity; }
        }

        public bool InNegativeLimit
        {
            get { return _inNegativeLimit; }
        }

        public bool InPositiveLimit
        {
            get { return _inPositiveLimit; }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
        }

        public string CheckObstructed
        {
            get { return String.Empty; }
        }

        public IController Controller
        {
            get { return _trio; }
        }

        /// <summary>
        /// Completions whose ID matches neither move address are ignored. Error 0 raises the event
        /// as a success, and any other code raises it flagged as an error.
        /// </summary>
        public void NewCompleteEvent(int ID, int Error)
        {
            if ((ID == _relMoveAddress) || (ID == _absMoveAddress))
            {
                if (MotionCompleteEvent == null)
                {
                    return;
                }
                if (Error == 0)
                {
                    MotionCompleteEvent(new MotionCompleteEventArgs(_name));
                }
                else
                {
                    MotionCompleteEvent(new MotionCompleteEventArgs(_name, true));
                }
            }
        }

        /// <summary>
        /// Status mask 1024 sets the negative-limit flag and mask 512 the positive-limit flag. Each
        /// limit event fires only on the change from clear to set. The enable state is copied last,
        /// and then the position and velocity are published.
        /// </summary>
        public void UpdateAxisParameters(TrioAxisUpdateEventArgs parameters)
        {
            _actualPosition = parameters.Position;
            _actualVelocity = parameters.Velocity;
            // Saved before being overwritten so the rising edge can be detected, e.g. old false
            // with Status 1024 raises the event, and a next update again with 1024 raises nothing.
            bool _tempInNegLimit = _inNegativeLimit;
            _inNegativeLimit = Convert.ToBoolean(parameters.Status & 1024);
            if ((!_tempInNegLimit) && (_inNegativeLimit))
            {
                if (MotionAxisLimitEvent != null)
                {
                    MotionAxisLimitEvent(new EventParams(_name, "Negative Limit Encountered on " + _name));
                }
            }
            bool _tempInPosLimit = _inPositiveLimit;
            _inPositiveLimit = Convert.ToBoolean(parameters.Status & 512);
            if ((!_tempInPosLimit) && (_inPositiveLimit))
            {
                if (MotionAxisLimitEvent != null)
                {
                    MotionAxisLimitEvent(new EventParams(_name, "Positive Limit Encountered on " + _name));
                }
            }
            _isEnabled = parameters.Enabled;

            if (MotionAxisParameterUpdateEvent != null)
            {
                MotionAxisParameterUpdateEvent(new MotionAxisParameterUpdateEventArgs(parameters.Position, parameters.Velocity));
            }
        }

        /// <summary>
        /// The handler detaches itself and stops the timer on the first tick, so it runs only once.
        /// </summary>
        private void _parameterUpdateTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _parameterUpdateTimer.Elapsed -= new System.Timers.ElapsedEventHandler(_parameterUpdateTimer_Elapsed);
            _parameterUpdateTimer.Enabled = false;
        }

        #endregion
        
        #region IMotionAxis Interface Members Implementation
        /// <summary>
        /// Explicit interface members forward to MotionAxis, so callers going through IMotionAxis
        /// see the values the constructor set there.
        /// </summary>
        int IMotionAxis.MaxVelocity
        {
            get { return base.MaxVelocity; }
        }
        string IMotionAxis.Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }
        string IMotionAxis.PositionUnits
        {
            get { return base.PositionUnits; }
            set { base.PositionUnits = value; }
        }
        string IMotionAxis.VelocityUnits
        {
            get { return base.VelocityUnits; }
            set { base.VelocityUnits = value; }
        }
        #endregion
    }

}
