/*
 * Runs a sequence of steps yielded by an iterator of WaitFor delegates, blocking after each step
 * until that step's work signals _mre or the timeout expires. CallStateMachine drives the loop on
 * the calling thread; a step may start work elsewhere with StartSMTask, and that work, a child
 * machine's completion or a safety event wakes the wait through SetMRE. For the length of a run,
 * safety manager events are subscribed so a violation or cancel cuts the current wait short, and
 * the Cancel flag then ends the run. Outcomes go out through StateMachineCompleteEvent, and
 * _inProcess rejects a second run while one is active.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Threading;

namespace ZalraRex
{
    public abstract class StateMachine
    {
        /// <summary>
        /// Signalled when the current step's work is done; reset after every step and by
        /// StartSMTask so each wait needs a fresh signal.
        /// </summary>
        protected ManualResetEvent _mre = new ManualResetEvent(false);
        /// <summary>
        /// Gates each step while single-stepping; SingleStep sets it, and CallStateMachine resets
        /// it after every wait so one call releases exactly one step.
        /// </summary>
        protected ManualResetEvent _singleStepMRE = new ManualResetEvent(false);
        protected string _name;
        protected string _error;

        protected SafetySystem _safetyManager;
        /// <summary>
        /// Per-step limit in milliseconds passed to WaitOne; with WaitHandle semantics, -1 waits
        /// indefinitely.
        /// </summary>
        protected int _timeoutMS;
        /// <summary>
        /// _singleStepping makes every step wait for SingleStep; _inProcess is true from the start
        /// of a run until it ends on any path, except when a run is rejected.
        /// </summary>
        protected bool _singleStepping, _inProcess;

        public event EnhancedEventHandler StateMachineCompleteEvent;
        public event EnhancedEventHandler StateMachineStatusEvent;
        public event StatusIndicatorUpdateEventHandler StateMachineStatusIndicatorEvent;

        /// <summary>
        /// Called after every step, whether the step succeeded, failed or was canceled, before the
        /// error and cancel checks.
        /// </summary>
        protected abstract void Cleanup();

        #region Public Methods
        /// <summary>
        /// Single step a state machine
        /// </summary>
        public void SingleStep()
        {
            // If called while no step is waiting, the signal remains set and releases the next
            // step's wait.
            _singleStepMRE.Set();
        }
        #endregion

        #region Events
        /// <summary>
        /// Acts only on error arguments; waking the wait lets the loop see the safety manager's
        /// Cancel flag and end the run.
        /// </summary>
        private void _safetyManagerCancel_Event(IEventArgs e)
        {
            if (e.IsError)
            {
                new TraceEntry("Safey Manager Cancel Event: " + e.Description, TraceLevel.Info, _name);
                SetMRE();
            }
        }
        /// <summary>
        /// Outside a run the violation is reported as an error status event; inside a run it wakes
        /// the current wait so the cancel check can run.
        /// </summary>
        private void _safetyManager_SafetySystemEvent(SafetySystemEventArgs e)
        {
            if (e.AirPressureTooLow || e.SystemViolated)
            {
                new TraceEntry("Safey Manager Event: " + e.Violator, TraceLevel.Info, _name);
                if (!_inProcess)
                    RaiseStatusEvent(_name, "Safety Manager Event: " + e.Violator, true);

                SetMRE();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The name of this state machine
        /// </summary>
        public string Name { get { return _name; } }
        /// <summary>
        /// The state machine timeout in MS
        /// </summary>
        public int TimeoutMS { get { return _timeoutMS; } }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Subscribes both safety handlers for the duration of a run; every exit path that follows
        /// CallStateMachine's setup removes them again.
        /// </summary>
        protected void SetupSafetyManager()
        {
            if (_safetyManager != null)
            {
                _safetyManager.SafetySystemEvent += new SafetySystemEventDelegate(_safetyManager_SafetySystemEvent);
                _safetyManager.CancelEvent += new EnhancedEventHandler(_safetyManagerCancel_Event);
            }
        }

        protected void CleanupSafetyManager()
        {
            if (_safetyManager != null)
            {
                // Removal works with a new delegate instance because delegates compare equal when
                // their target and method match.
                _safetyManager.SafetySystemEvent -= new SafetySystemEventDelegate(_safetyManager_SafetySystemEvent);
                _safetyManager.CancelEvent -= new EnhancedEventHandler(_safetyManagerCancel_Event);
            }
        }

        protected void RaiseCompleteEvent()
        {
            RaiseCompleteEvent(false);
        }

        /// <summary>
        /// Exceptions thrown by subscribers are caught and traced so they do not reach the caller.
        /// </summary>
        protected void RaiseCompleteEvent(bool IsError)
        {
            try
            {
                if (StateMachineCompleteEvent != null)
                {
                    if (IsError)
                        StateMachineCompleteEvent(new ErrorEventArgs(_name, _name + " Completed"));
                    else
                        StateMachineCompleteEvent(new EventParams(_name, _name + " Completed"));
                }
            }
            catch (Exception m)
            {
                new TraceEntry("Error: " + m.Message, TraceLevel.Error, _name);
            }
        }

        /// <summary>
        /// Records the message in _error and raises the completion event as an error; exceptions
        /// from handlers are not caught here.
        /// </summary>
        protected virtual void RaiseErrorEvent(string Message)
        {
            _error = Message;
            new TraceEntry(Message, TraceLevel.Error, _name);
            if (StateMachineCompleteEvent != null)
            {
                StateMachineCompleteEvent(new ErrorEventArgs(_name, Message));
            }
        }

        protected void RaiseStatusEvent(string Message)
        {
            RaiseStatusEvent(_name, Message);
        }

        protected void RaiseStatusEvent(string Sender, string Message)
        {
            new TraceEntry(Message, TraceLevel.Info, _name);
            if (StateMachineStatusEvent != null)
            {
                StateMachineStatusEvent(new EventParams(Sender, Message));
            }
        }

        /// <summary>
        /// Traces only when a handler is subscribed, unlike the two-argument overload, which always
        /// traces.
        /// </summary>
        protected void RaiseStatusEvent(string Sender, string Message, bool IsError)
        {
            if (StateMachineStatusEvent != null)
            {
                if (IsError)
                {
                    new TraceEntry(Message, TraceLevel.Error, _name);
                    StateMachineStatusEvent(new ErrorEventArgs(Sender, Message));
                }
                else
                {
                    new TraceEntry(Message, TraceLevel.Info, _name);
                    StateMachineStatusEvent(new EventParams(Sender, Message));
                }
            }
        }

        protected void RaiseStatusIndicatorEvent(string Description, string Status,
            StatusIndicator.Colors Color)
        {
            new TraceEntry(Description + ": " + Status, TraceLevel.Info, _name);
            if (StateMachineStatusIndicatorEvent != null)
            {
                StateMachineStatusIndicatorEvent(new StatusIndicatorUpdateEventArgs(Description, Status, Color));
            }
        }

        /// <summary>
        /// Both events are reset before the work is queued, so a signal left from an earlier step
        /// cannot satisfy the next wait; the method then runs on a thread-pool thread.
        /// </summary>
        protected void StartSMTask(WaitCallback method)
        {
            new TraceEntry("Resetting MRE", TraceLevel.Verbose, _name);
            _mre.Reset();
            _singleStepMRE.Reset();
            ThreadPool.QueueUserWorkItem(method);
        }

        protected void StartSMTask(WaitCallback method, object state)
        {
            new TraceEntry("Resetting MRE with new state", TraceLevel.Verbose, _name);
            _mre.Reset();
            _singleStepMRE.Reset();
            ThreadPool.QueueUserWorkItem(method, state);
        }

        /// <summary>
        /// Meant for a child machine's completion event: a child error is copied into _error, so
        /// after the wait wakes, the parent's step fails with the child's description.
        /// </summary>
        protected void ChildStateMachineComplete(IEventArgs e)
        {
            if (e.IsError)
                _error = e.Description;

            new TraceEntry(e.Sender + " Completed with " + (e.IsError ? "error" : "success"),
                TraceLevel.Info, _name);
            SetMRE();
        }

        protected void SetMRE()
        {
            new TraceEntry("Setting MRE", TraceLevel.Verbose, _name);
            _mre.Set();
        }
        #endregion

        #region Protected Virtual Methods
        /// <summary>
        /// Called after an exception is caught durign the state machine execution.
        /// </summary>
        public virtual void OnError()
        {
        }

        /// <summary>
        /// Called when a state machine completes and no exception was caught and raised.
        /// </summary>
        protected virtual void OnComplete()
        {
        }
        #endregion

        #region Protected Orchestray Methods
        /// <summary>
        /// Runs without raising the completion event on success; failures still raise it.
        /// </summary>
        protected bool CallStateMachine(StateMachineMethod SMMethod)
        {
            return CallStateMachine(SMMethod, false);
        }

        /// <summary>
        /// Returns true only when every step finished with no error and no cancel. Completion
        /// handlers run synchronously while _inProcess is still true, so a handler that calls
        /// CallStateMachine again is rejected.
        /// </summary>
        protected bool CallStateMachine(StateMachineMethod SMMethod, bool SignalWhenDone)
        {
            try
            {
                #region Check/Mark the state machine as in process
                if (_inProcess)
                {
                    // A local, and _singleStepping untouched, so the running execution is left as it is.
                    string error = "State machine already executing!  Wait until current execution complete.";
                    new TraceEntry(error, TraceLevel.Error, _name);
                    if (StateMachineCompleteEvent != null)
                    {
                        StateMachineCompleteEvent(
                            new TracingErrorEventArgs(_name, error));
                    }
                    return false;
                }
                else
                    _inProcess = true;

                bool IsAlreadyDone = false;
                #endregion

                SetupSafetyManager();
                // The iterator runs lazily: code between yields in SMMethod executes as
                // enumeration advances, and exceptions it throws land in the outer catch.
                foreach (WaitFor method in SMMethod())
                {
                    // Cleared before each step so only errors from this step count.
                    _error = string.Empty;

                    try
                    {
                        #region Check to see if we should be pausing for user input
                        if (_singleStepping)
                        {
                            _singleStepMRE.WaitOne();
                            _singleStepMRE.Reset();
                        }
                        #endregion
                    }
                    catch (Exception x)
                    {
                        new TraceEntry("Error: " + x.Message, TraceLevel.Error, _name);
                    }

                    new TraceEntry("Starting Next State", TraceLevel.Verbose, _name);

                    IsAlreadyDone = false;
                    // The step starts its work and reports through its ref arguments: setting
                    // IsAlreadyDone skips the wait, and setting _error skips the wait and fails
                    // the run. The returned description is used only in trace and error text.
                    string description = method(ref _error, ref IsAlreadyDone);
                    #region Check to see if we should wait for this state
                    if (IsAlreadyDone)
                    {
                        new TraceEntry("No need to execute " + description, TraceLevel.Verbose, _name);
                    }
                    else
                    {
                        new TraceEntry("Waiting for " + description, TraceLevel.Verbose, _name);
                    }
                    if (_error == string.Empty)
                    {
                        if (_safetyManager == null || _safetyManager.Cancel == false)
                        {
                            try
                            {
                                // WaitOne returns false on timeout, which becomes an error such as
                                // "Timeout executing Homing" for a step described as "Homing". The
                                // wait is also skipped when Cancel is already set.
                                if ((!IsAlreadyDone) && (!_mre.WaitOne(_timeoutMS, false)))
                                {
                                    _error = "Timeout executing " + description;
                                }
                            }
                            catch (Exception x)
                            {
                                new TraceEntry("Error: " + x.Message, TraceLevel.Error, _name);
                            }
                        }
                    }

                    #endregion
                    #region Cleanup and error check
                    Cleanup();
                    // Resets the signal so the next step waits for its own completion.
                    _mre.Reset();

                    // On error: trace, unsubscribe, raise the error completion event, clear
                    // single-stepping, call OnError, then clear _inProcess last.
                    if (_error != string.Empty)
                    {
                        new TraceEntry("Error in " + description + " Details: " + _error,
                            TraceLevel.Error, _name);
                        CleanupSafetyManager();
                        if (StateMachineCompleteEvent != null)
                        {
                            StateMachineCompleteEvent(
                                new TracingErrorEventArgs(_name, _error));
                        }
                        _singleStepping = false;
                        OnError();
                        _inProcess = false;
                        return false;
                    }
                    #endregion

                    #region Cancel and safety check
                    // Checked after every step, including one whose wait a safety event cut short.
                    // A violation or disabled system is reported as an error, "Safety System
                    // Violation" or "Safety System Not Enabled"; any other cancel is reported as a
                    // plain "Canceled" event. Both return false.
                    if (_safetyManager != null && _safetyManager.Cancel)
                    {
                        if (_safetyManager.IsViolated() || _safetyManager.IsEnabled() == false)
                        {
                            new TraceEntry(description + " interrupted by Safety System.", TraceLevel.Info, _name);
                            CleanupSafetyManager();
                            if (StateMachineCompleteEvent != null)
                            {
                                StateMachineCompleteEvent(
                                    new ErrorEventArgs(_name, "Safety System " +
                                    (_safetyManager.IsViolated() ? "Violation" : "Not Enabled")));
                            }
                        }
                        else
                        {
                            new TraceEntry(description + " Canceled.", TraceLevel.Info, _name);
                            CleanupSafetyManager();
                            if (StateMachineCompleteEvent != null)
                            {
                                StateMachineCompleteEvent(
                                    new EventParams(_name, "Canceled"));
                            }
                        }
                        _singleStepping = false;
                        OnError();
                        _inProcess = false;
                        return false;
                    }
                    #endregion
                    new TraceEntry(description + " completed.", TraceLevel.Verbose, _name);
                }
                #region Completed, Hopefully Successfully
                // Reached once enumeration ends. _error can be non-empty here only if set by
                // iterator code after its last yield, or if the iterator yielded nothing and
                // _error kept a value from before the run.
                if (_error != string.Empty)
                {
                    new TraceEntry(_name + " completed with error. Details: " + _error, TraceLevel.Error, _name);

                    _singleStepping = false;
                    CleanupSafetyManager();
                    _inProcess = false;
                    if (StateMachineCompleteEvent != null)
                    {
                        StateMachineCompleteEvent(new TracingErrorEventArgs(_name, _error));
                    }
                    return false;
                }
                else
                    new TraceEntry(_name + " completed.", TraceLevel.Info, _name);

                _singleStepping = false;
                _inProcess = false;
                // OnComplete runs before the safety handlers are removed and before the optional
                // completion event.
                OnComplete();
                CleanupSafetyManager();

                if (SignalWhenDone && StateMachineCompleteEvent != null)
                {
                    StateMachineCompleteEvent(new EventParams(_name, _name + " Completed"));
                }
                return true;
                #endregion

            }
            catch (Exception x)
            {
                // Any exception from the iterator, a step, Cleanup, OnComplete or a handler ends
                // here: trace, unsubscribe, allow new runs, then report it through
                // RaiseErrorEvent.
                new TraceEntry(x.Message, TraceLevel.Error, _name);
                CleanupSafetyManager();
                _inProcess = false;
                RaiseErrorEvent(x.Message);
                return false;
            }
        }
        #endregion
    }
}
