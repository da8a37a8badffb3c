/*
 * InputTriggerTimer starts a System.Timers.Timer when a watched input, plain or debounced, enters
 * a chosen state. It can stop the timer again when the input leaves that state. On expiry it sets
 * an elapsed flag, raises TimerDoneEvent, and for one-shot timers calls Quit, which detaches it
 * from the input. A third constructor runs the timer with no input at all. Elapsed arrives on a
 * thread-pool thread, so timer callbacks, input callbacks and Quit can overlap; each method
 * therefore reads _timer into a local once. ConnectedEventArgs carries a connection flag, and
 * ZoneInput pairs an input with an active flag.
 */
using System;
using System.Timers;

namespace ZalraRex
{
    public class InputTriggerTimer
    {
        System.Timers.Timer _timer;
        /// <summary>
        /// Set true only by _timer_Elapsed and cleared by Reset or by a clearing input; being
        /// public, it can also be written from outside, unlike the read-only IsTimeElapsed.
        /// </summary>
        public bool _IsTimeElapsed = false;
        private InputPoint _InputToTriggerOn;
        private DebouncedInputPoint _DebouncedInputToTriggerOn;
        private bool _triggerState;
        private bool _shutOffTimerOnClear;
        private bool _isOneShot;
        private string _triggerName;
        private string _inputName;

        public event EventHandler TimerDoneEvent;

        public InputTriggerTimer(InputPoint InputToTriggerOn, int ScanTime, bool TriggerState, bool ShutOffTimerOnClear, bool IsOneShot,string Name)
        {
            _InputToTriggerOn = InputToTriggerOn;
            _triggerName = Name;
            _inputName = InputToTriggerOn.Name;
            _triggerState = TriggerState;
            _isOneShot = IsOneShot;
            _shutOffTimerOnClear = ShutOffTimerOnClear;
            // ScanTime is the interval in milliseconds, and the new timer starts disabled.
            _timer = new Timer(ScanTime);
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            if (IsOneShot)
            {
                _timer.AutoReset = false;
            }
            _InputToTriggerOn.NewState += new UpdateIOPoint(_InputToTriggerOn_NewState);
            // An input that is already in the trigger state at construction would otherwise wait
            // for its next NewState event before the countdown began.
            if (_InputToTriggerOn.State == TriggerState)
            {
                _timer.Enabled = true;
            }
        }

        public InputTriggerTimer(DebouncedInputPoint DebouncedInputToTriggerOn, int ScanTime, bool TriggerState, bool ShutOffTimerOnClear, bool IsOneShot, string Name)
        {
            _DebouncedInputToTriggerOn = DebouncedInputToTriggerOn;
            _triggerName = Name;
            _inputName = DebouncedInputToTriggerOn.Name;
            _triggerState = TriggerState;
            _shutOffTimerOnClear = ShutOffTimerOnClear;
            _isOneShot = IsOneShot;
            _timer = new Timer(ScanTime);
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            if (IsOneShot)
            {
                _timer.AutoReset = false;
            }
            _DebouncedInputToTriggerOn.NewState += new UpdateIOPoint(_InputToTriggerOn_NewState);
            if (_DebouncedInputToTriggerOn.State == TriggerState)
            {
                _timer.Enabled = true;
            }
        }

        /// <summary>
        /// Starts counting at once. Because _timer_Elapsed disables the timer and no input is
        /// attached, nothing in this class re-enables it after the first expiry.
        /// </summary>
        public InputTriggerTimer(int ScanTime, string Name, bool IsOneShot)
        {
            _triggerName = Name;
            _inputName = string.Empty;
            _isOneShot = IsOneShot;
            _timer = new Timer(ScanTime);
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            if (IsOneShot)
            {
                _timer.AutoReset = false;
            }
            _timer.Enabled = true;
        }

        public void Quit()
        {
            // Clearing _timer lets an Elapsed callback that arrives late see null and leave the
            // timer alone. Each use reads _timer once into a local, so a Quit on another thread
            // cannot null it between the test and the use.
            Timer timer = _timer;
            if (timer != null)
            {
                timer.Enabled = false;
                _timer = null;
            }
            if (_InputToTriggerOn != null)
            {
                // Removing a freshly built delegate works because delegate removal matches on
                // target and method, not on instance.
                _InputToTriggerOn.NewState -= new UpdateIOPoint(_InputToTriggerOn_NewState);
                _InputToTriggerOn = null;
            }
            if (_DebouncedInputToTriggerOn != null)
            {
                _DebouncedInputToTriggerOn.NewState -= new UpdateIOPoint(_InputToTriggerOn_NewState);
                _DebouncedInputToTriggerOn = null;
            }
        }

        private void _InputToTriggerOn_NewState(int address, bool state)
        {
            // An input event that arrives while Quit runs finds no timer and is ignored.
            Timer timer = _timer;
            if (timer == null) return;
            // Example with TriggerState true and ShutOffTimerOnClear true: the input goes true and
            // the timer is enabled; it goes false before the interval ends, so the timer stops and
            // the flag clears; the next true counts a full interval again.
            if (state == _triggerState)
            {
                timer.Enabled = true;
                new TraceEntry("TriggerTimer " + _triggerName + " State Triggered for Input: " + _inputName,System.Diagnostics.TraceLevel.Info, "IO");
                new TraceEntry("TriggerTimer " + _triggerName + " State Triggered ", System.Diagnostics.TraceLevel.Verbose, "System Status");
            }
            else // for fall out of eye here since its true==false
            {
                // When this flag is false, leaving the trigger state is ignored and the countdown
                // still completes and fires.
                if (_shutOffTimerOnClear)
                {
                    timer.Enabled = false;
                    _IsTimeElapsed = false;
                    new TraceEntry("TriggerTimer " + _triggerName + " State Cleared for Input: " + _inputName, System.Diagnostics.TraceLevel.Info, "IO");
                    new TraceEntry("TriggerTimer " + _triggerName + " State Cleared ", System.Diagnostics.TraceLevel.Verbose, "System Status");
                }
            }
        }

        /// <summary>
        /// Even a repeating timer is disabled here, so each arming fires at most once until the
        /// input re-enters the trigger state. Handlers already see IsTimeElapsed true when the
        /// event is raised. After Quit, a late callback skips the flag but still raises the event.
        /// </summary>
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            new TraceEntry("TriggerTimer " + _triggerName + " Fired for Input: " + _inputName, System.Diagnostics.TraceLevel.Info, "IO");
            new TraceEntry("TriggerTimer " + _triggerName + " Fired ", System.Diagnostics.TraceLevel.Verbose, "System Status");
            Timer timer = _timer;
            if (timer != null)
            {
                timer.Enabled = false;
                _IsTimeElapsed = true;
            }
            if (TimerDoneEvent != null)
            {
                TimerDoneEvent(this, new EventArgs());
            }
            if (_isOneShot)
            {
                // Runs after the event so that handlers finish first; the detach from the input
                // keeps a one-shot timer from ever re-arming.
                Quit();
            }
        }

        public bool IsTimeElapsed
        {
            get { return _IsTimeElapsed; }
        }

        /// <summary>
        /// Stops the timer and clears the flag without restarting it. The next change into
        /// TriggerState arms it again. After Quit only the flag is cleared.
        /// </summary>
        public void Reset()
        {
            Timer timer = _timer;
            if (timer != null) timer.Enabled = false;    
            _IsTimeElapsed= false;

        }
    }

    /// <summary>
    /// Event data for io connection event
    /// </summary>
    public class ConnectedEventArgs : EventArgs
    {
        private bool _connected;

        public ConnectedEventArgs(bool connected)
        {
            this._connected = connected;
        }


        public bool Connected
        {
            get { return this._connected; }
            set { this._connected = value; }
        }
    }

    /// <summary>
    /// A "zone" that can be enabled or disabled
    /// </summary>
    public class ZoneInput
    {
        bool _active;
        InputPoint _input;

        public ZoneInput(InputPoint Zone)
        {
            _input = Zone;
            // A zone starts inactive; Active changes only when a caller sets it, independent of
            // the input's state.
            _active = false;
        }

        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public InputPoint Zone
        {
            get { return _input; }
            set { _input = value; }
        }
    }
}
