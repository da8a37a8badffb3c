/*
 * Runs a stacker lift's up and down motor outputs as a set of steps on the StateMachine base
 * class. Go picks a step from CurrentState and starts it as a task with StartSMTask. Each step
 * first sends the optional locking door through its own state machine. It then runs an iterator
 * that yields a WaitFor only if the target input is not already reached. The WaitFor wrapper sets
 * _timeoutMS, subscribes an input handler and switches the outputs; that handler stops the motor
 * and calls SetMRE. The fast moves skip this machinery and drive the outputs directly.
 */
using System.Collections.Generic;
using System;
using System.Timers;
using System.Diagnostics;
using System.Threading;

namespace ZalraRex
{
    public class StateMachineStacker : StateMachine, IStacker
    {
        /// <summary>
        /// Go reads this value to pick the step to run. It starts as MoveToOverTravel and is
        /// changed only through the CurrentState setter. MoveToEmpty also selects the over-travel
        /// timeout in MoveUpNextStarterThread.
        /// </summary>
        public enum States
        {
            MoveUpNext,
            MoveDownNext,
            MoveToOverTravel,
            MoveToEmpty,
            Stop,
            LockDoor,
            UnLockDoor
        }

        /// <summary>
        /// The MoveSpeed setter maps SLOW to the slow output turned on and FAST to it turned off.
        /// </summary>
        public enum Speeds
        {
            FAST, SLOW
        }

        private InputPoint _stackerEmptyInput;
        private InputPoint _stackerOverTravelInput;
        private OutputPoint _stackerMoveUpOutput;          // Detach clutch and move body up
        private OutputPoint _stackerMoveDownOutput;        // Detach clutch and move body down
        private OutputPoint _stackerDirectionClockWiseOutput;   // Direction. - goes up if move detached, down is move down detached
        private OutputPoint _stackerMoveSlowOutput;        // NOT Master/Slave safe
        private StateMachineLockingDoor _door;

        /// <summary>
        /// Timeout for ordinary up and down steps; the next field is used for over-travel moves and
        /// for MoveToEmpty.
        /// </summary>
        private int _stackerMoveTimeoutMS;
        private int _stackerLowerOverTravelPositionTimeoutMS;
        private States _currentState;
        private Speeds _moveSpeed;

        /// <summary>
        /// Without a door _door stays null, so DoorLockUnlock skips the door and MoveUp/MoveDown
        /// skip the lock check. The four WaitFor objects are built once here and reused by every
        /// step.
        /// </summary>
        public StateMachineStacker(
            string Name,
            SafetySystem Safety,
            InputPoint StackerEmpty, 
            InputPoint StackerOverTravel, 
            OutputPoint StackerMoveUp, 
            OutputPoint StackerMoveDown, 
            OutputPoint StackerDirectionClockWise,
            OutputPoint StackerMoveSlow,
            int StackerMoveTimeoutMS,
            int StackerLowerOverTravelPositionTimeoutMS )
        {
            _safetyManager = Safety;
            _name = Name;
            _currentState = States.MoveToOverTravel;
            _stackerEmptyInput   = StackerEmpty;
            _stackerOverTravelInput   = StackerOverTravel;
            _stackerMoveUpOutput = StackerMoveUp;
            _stackerMoveSlowOutput = StackerMoveSlow;
            _stackerMoveDownOutput = StackerMoveDown;
            _stackerDirectionClockWiseOutput = StackerDirectionClockWise;
            _stackerMoveTimeoutMS = StackerMoveTimeoutMS;
            _stackerLowerOverTravelPositionTimeoutMS = StackerLowerOverTravelPositionTimeoutMS;
            // Assigns the field rather than MoveSpeed, so the slow output is not driven until the
            // property is first set.
            _moveSpeed = Speeds.SLOW;

            WaitForStackerMoveUp = new WaitFor(StartStackerMoveUp);
            WaitForStackerMoveDown = new WaitFor(StartStackerMoveDown);
            WaitForStackerMoveOverTravel = new WaitFor(StartStackerLowerOverTravel);
            WaitForDoor = new WaitFor(StartDoor);
        }

        /// <summary>
        /// Stacker with Locking Door
        /// </summary>
        public StateMachineStacker(
            string Name,
            SafetySystem Safety,
            InputPoint StackerEmpty,
            InputPoint StackerOverTravel,
            OutputPoint StackerMoveUp,
            OutputPoint StackerMoveDown,
            OutputPoint StackerDirectionClockWise,
            OutputPoint StackerMoveSlow,
            int StackerMoveTimeoutMS,
            int StackerLowerOverTravelPositionTimeoutMS,
            StateMachineLockingDoor Door)
            : this(Name, Safety, StackerEmpty, StackerOverTravel, StackerMoveUp, StackerMoveDown, StackerDirectionClockWise, StackerMoveSlow, StackerMoveTimeoutMS, StackerLowerOverTravelPositionTimeoutMS )
        {
            // Runs after the chained constructor, so all other fields are already set when the
            // door is attached.
            _door = Door;
        }

        public void MoveUpNext()
        {
            StartSMTask(MoveUpNextStarterThread);
        }

        public void MoveDownNext()
        {
            StartSMTask(MoveDownNextStarterThread);
        }

        public void MoveToOverTravel()
        {
            StartSMTask(MoveToBottomStarterThread);
        }

        /// <summary>
        /// Does nothing if the over-travel input is already on. Completion is reported through
        /// MoveToBottomComplete, not through the base class task events.
        /// </summary>
        public void MoveToBottom()
        {
            if (_stackerOverTravelInput.Off)
            {
                this.UnsynchronizedFastMoveDown();
                // The handler stops the motor at the limit and detaches itself; the stepped down
                // and over-travel iterators also detach it.
                _stackerOverTravelInput.NowOn += new UpdateIOPointState(_stackerOverTravelInputFastMoveDown_NowOn);
            }
        }

        private void _stackerOverTravelInputFastMoveDown_NowOn()
        {
            // Detach first so MoveToBottomComplete fires once per fast move, even if the input
            // bounces; the motor stops at the limit before the event is raised.
            _stackerOverTravelInput.NowOn -= new UpdateIOPointState(_stackerOverTravelInputFastMoveDown_NowOn);
            StopMove();
            if (MoveToBottomComplete != null)
            {
                this.MoveToBottomComplete(new EventParams(_name, "At Bottom"));
            }
            
        }

        /// <summary>
        /// Shares the MoveUpNext starter. The only difference is the longer timeout, chosen because
        /// _currentState is MoveToEmpty, so calling this while another state is set uses the normal
        /// timeout.
        /// </summary>
        public void MoveToEmpty()
        {
            StartSMTask(MoveUpNextStarterThread);
        }

        public void Stop()
        {
            StartSMTask(StopStarterThread);
        }

        public void LockDoor()
        {
            // The bool travels as the task's data object and is cast back in
            // LockDoorStarterThread; UnLockDoor passes false the same way.
            StartSMTask(LockDoorStarterThread, true);
        }

        public void UnLockDoor()
        {
            StartSMTask(LockDoorStarterThread, false);
        }


        /// <summary>
        /// Needs a door, since _door is used without a check. It polls the locked input at most 10
        /// times, 100 ms apart, so about one second, then calls MoveDown either way. MoveDown
        /// throws if the door is still unlocked.
        /// </summary>
        public void UnsynchronizedFastMoveDown()
        {
            if (_stackerOverTravelInput.Off)
            {
                _door.DoorLockOutput.TurnOn();
                this.MoveSpeed = Speeds.FAST;

                for (int i = 0; i < 10; i++)
                {
                    if (_door.DoorLockedInput.On)
                        break;
                    Thread.Sleep(100);
                }                 
                MoveDown();
            }
        }

        /// <summary>
        /// Nothing here subscribes to an input, so the motor keeps running until StopMove is
        /// reached through Stop, OnError or another step.
        /// </summary>
        public void UnsynchronizedFastMoveUp()
        {
            if (_stackerEmptyInput.Off)
            {
                _door.DoorLockOutput.TurnOn();
                this.MoveSpeed = Speeds.FAST;

                for (int i = 0; i < 10; i++)
                {
                    if (_door.DoorLockedInput.On)
                        break;
                    Thread.Sleep(100);
                }
                MoveUp();
            }
        }

        /// <summary>
        /// Determine next state and call accordingly
        /// </summary>
        public void Go()
        {
            new TraceEntry("Running State: " + _currentState.ToString(), TraceLevel.Info, Name);
            switch (_currentState)
            {
                case States.MoveUpNext:
                    this.MoveUpNext();
                    break;
                case States.MoveDownNext:
                    this.MoveDownNext();
                    break;
                case States.MoveToOverTravel:
                    this.MoveToOverTravel();
                    break;
                case States.MoveToEmpty:
                    this.MoveToEmpty();
                    break;
                case States.Stop:
                    this.Stop();
                    break;
                case States.LockDoor:
                    this.LockDoor();
                    break;
                case States.UnLockDoor:
                    this.UnLockDoor();
                    break;
                default:
                    // Only reachable for a value cast into States outside its named members.
                    throw new TraceException(_name, "No New State Selected");
            }
        }

        #region ThreadStarters

        private void MoveUpNextStarterThread(object data)
        {
            // Stacker has only ever door associated.  Feeder may share it.
            if (!DoorLockUnlock(true))
                return;
            
            // Example: with state MoveToEmpty the wait uses
            // _stackerLowerOverTravelPositionTimeoutMS; with MoveUpNext it uses
            // _stackerMoveTimeoutMS. StartStackerMoveUp does not set the timeout itself, so it
            // must be set here first.
            if (_currentState == States.MoveToEmpty)
                _timeoutMS = _stackerLowerOverTravelPositionTimeoutMS;
            else
                _timeoutMS = _stackerMoveTimeoutMS;

            if(!CallStateMachine(this.StateMachineStackerMoveUp, true))
                return;
            
            // Turns the outputs off again after a successful wait, even though the input handler
            // has already stopped them.
            StopMove();
        }

        private void MoveDownNextStarterThread(object data)
        {
            // Stacker has only ever door associated.  Feeder may share it.
            if (!DoorLockUnlock(true))
                return;

            if(!CallStateMachine(this.StateMachineStackerMoveDown, true))
                return;

            StopMove();
        }

        /// <summary>
        /// Of the move starters, only this one catches exceptions and turns them into an error
        /// event.
        /// </summary>
        private void MoveToBottomStarterThread(object data)
        {
            try
            {
                // Stacker has only ever door associated.  Feeder may share it.
                if (!DoorLockUnlock(true))
                    return;

                if(!CallStateMachine(this.StateMachineStackerMoveOverTravel, true))
                    return;    
                
                StopMove();                
            }
            catch (Exception ex)
            {
                RaiseErrorEvent(ex.Message);
            }
        }

        /// <summary>
        /// Needs no door handling or CallStateMachine; it drops the outputs and calls SetMRE
        /// directly.
        /// </summary>
        private void StopStarterThread(object data)
        {
            StopMove();
            SetMRE();            
        }

        private void LockDoorStarterThread(object data)
        {
            try
            {
                // The complete event is raised only when the door step succeeded; a false result
                // raises nothing here.
                if (DoorLockUnlock((bool)data))
                    RaiseCompleteEvent();
            }
            catch (Exception ex)
            {
                RaiseErrorEvent("Door Lock Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns true at once when there is no door. Otherwise it returns the result of running
        /// the door iterator.
        /// </summary>
        private bool DoorLockUnlock(bool Lock)
        {
            // With no door there is nothing to lock or unlock, so moves go ahead unlocked.
            if (_door == null)
            {
                new TraceEntry("Stacker Doesn't have a door", TraceLevel.Info, Name);
                return true;
            }

            // Must be set before CallStateMachine, because StartDoor reads it for the trace and
            // the door's Go acts on it.
            _door.IntendToLock = Lock;

            if(!CallStateMachine(this.StateMachineDoor))
               return false;

            return true;
        }


        #endregion

        #region WaitFor Wrappers

        /// <summary>
        /// The wrappers catch exceptions and report them through the error ref, so a locked-door
        /// failure in MoveUp reaches the base class as a string, not an exception.
        /// </summary>
        private string StartStackerMoveUp(ref string error, ref bool QuitBeforeExecute)
        {
            string result = "Stacker Move Up";

            RaiseStatusEvent(result);

            try
            {
                new TraceEntry( String.Format("Starting {0}", result), TraceLevel.Info, Name);  
                // Subscribed before the motor starts, so reaching the empty input stops the move.
                // The handler stays attached and is removed only in Cleanup.
                _stackerEmptyInput.NowOn += new UpdateIOPointState(_stackerEmptyInput_NowOn);
                MoveUp();
                new TraceEntry(result, TraceLevel.Info, Name);
            }
            catch (Exception ex)
            {
                new TraceEntry(result + ": " + ex.Message, TraceLevel.Info, Name);
                error = ex.Message;
            }

            return result;
        }

        private string StartStackerMoveDown(ref string error, ref bool QuitBeforeExecute)
        {
            string result = "Stacker Move Down";

            RaiseStatusEvent(result);

            try
            {
                // Resets the timeout here, so a down step always uses the normal move timeout
                // whatever ran before.
                _timeoutMS = _stackerMoveTimeoutMS;
                new TraceEntry(string.Format("Starting {0}", result), TraceLevel.Info, Name);  
                // The down step ends when the empty input turns off, that is, once the stack has
                // dropped clear of that sensor.
                _stackerEmptyInput.NowOff += new UpdateIOPointState(_stackerEmptyInput_NowOff);
                MoveDown();
                new TraceEntry(result, TraceLevel.Info, Name);
            }
            catch (Exception ex)
            {
                new TraceEntry(result + ": " + ex.Message, TraceLevel.Info, Name);
                error = ex.Message;
            }

            return result;
        }

        private string StartStackerLowerOverTravel(ref string error, ref bool QuitBeforeExecute)
        {
            string result = "Stacker Move To Lower Over Travel";

            RaiseStatusEvent(result);

            try
            {
                // Over-travel moves can take longer, so they get their own timeout.
                _timeoutMS = _stackerLowerOverTravelPositionTimeoutMS;
                new TraceEntry(string.Format("Starting {0}", result), TraceLevel.Info, Name);  
                _stackerOverTravelInput.NowOn += new UpdateIOPointState(_stackerOverTravelInput_NowOn);
                MoveDown();
                new TraceEntry(result, TraceLevel.Info, Name);
            }
            catch (Exception ex)
            {
                new TraceEntry(result + ": " + ex.Message, TraceLevel.Info, Name);
                error = ex.Message;
            }

            return result;
        }

        private string StartDoor(ref string error, ref bool QuitBeforeExecute)
        {
            string result = "Lock/unlock Stacker door";

            RaiseStatusEvent(result);

            try
            {
                // Uses -1 for the door wait instead of either configured timeout.
                _timeoutMS = -1;
                new TraceEntry(string.Format("Starting {0} to {1}", result, (_door.IntendToLock) ? "Lock" : "Unlock"), TraceLevel.Info, Name);  
                // Subscribing before Go means a completion raised during Go is still handled.
                _door.StateMachineCompleteEvent += new EnhancedEventHandler(_door_StateMachineCompleteEvent);
                _door.Go();
                new TraceEntry(result, TraceLevel.Info, Name);
            }
            catch (Exception ex)
            {
                new TraceEntry(result + ": " + ex.Message, TraceLevel.Info, Name);
                error = ex.Message;
            }

            return result;
        }

        #endregion

        #region Stacker Outputs

        /// <summary>
        /// Checks the lock before any output changes, so a throw leaves the outputs as they were.
        /// The opposite output is turned off before this one is switched on.
        /// </summary>
        private void MoveUp()
        {
            new TraceEntry("MoveUp Called", TraceLevel.Info, Name);
            if (_door != null)
                if (_door.DoorLockedInput.Off)
                    throw new TraceException(_name, "Door must be locked prior to moving up: " + _name);

            _stackerMoveDownOutput.TurnOff();
            _stackerDirectionClockWiseOutput.TurnOn();
            _stackerMoveUpOutput.TurnOn();
        }

        private void MoveDown()
        {
            new TraceEntry("MoveDown Called", TraceLevel.Info, Name);
            if (_door != null)
                if (_door.DoorLockedInput.Off)
                    throw new TraceException(_name, "Door must be locked prior to moving down: " + _name);

            _stackerMoveUpOutput.TurnOff();
            _stackerDirectionClockWiseOutput.TurnOff();
            _stackerMoveDownOutput.TurnOn();
        }

        /// <summary>
        /// The slow output is left as it is, so the chosen speed holds for the next move.
        /// </summary>
        private void StopMove()
        {
            new TraceEntry("Stop Called", TraceLevel.Info, Name);  
            _stackerMoveUpOutput.TurnOff();
            _stackerMoveDownOutput.TurnOff();
            _stackerDirectionClockWiseOutput.TurnOff();
        }

        #endregion

        #region IO event handlers

        /// <summary>
        /// This handler and the next two share one job: they end a WaitFor by dropping the outputs
        /// and calling SetMRE.
        /// </summary>
        private void _stackerEmptyInput_NowOn()
        {
            new TraceEntry(_stackerEmptyInput.ToString(), TraceLevel.Info, Name);  

            StopMove();
            SetMRE();
        }

        private void _stackerEmptyInput_NowOff()
        {
            new TraceEntry(_stackerEmptyInput.ToString(), TraceLevel.Info, Name);  

            StopMove();
            SetMRE();
        }

        private void _stackerOverTravelInput_NowOn()
        {
            new TraceEntry(_stackerOverTravelInput.ToString(), TraceLevel.Info, Name);  

            StopMove();
            SetMRE();
        }

        #endregion

        /// <summary>
        /// A door error is copied into _error for the base class, and SetMRE runs in both cases so
        /// the wait always ends.
        /// </summary>
        private void _door_StateMachineCompleteEvent(IEventArgs e)
        {
            // The format puts an empty word for an error ("Completed with  Error") and "NO" for
            // success.
            new TraceEntry(String.Format("{0} Completed with {1} Error.  Details: {2}", e.Sender, e.IsError ? "" : "NO", e.Description), TraceLevel.Info, Name);  

            if (e.IsError)
                _error = e.Sender + ": " + e.Description;

            SetMRE();
        }

        #region Additions.  Override.

        /// <summary>
        /// Use this to clean up any event handlers you have attached in the constructor
        /// for public I/O events.  The I/O does not get cleaned up during DisposeInternal.
        /// </summary>
        protected override void Cleanup()
        {
            // Removing with a new delegate instance works because delegates compare equal by
            // target and method.
            _stackerEmptyInput.NowOn -= new UpdateIOPointState(_stackerEmptyInput_NowOn);
            _stackerEmptyInput.NowOff -= new UpdateIOPointState(_stackerEmptyInput_NowOff);
            _stackerOverTravelInput.NowOn -= new UpdateIOPointState(_stackerOverTravelInput_NowOn);
            
            // The door handler is only ever attached when a door exists, so it is removed only
            // then.
            if (_door != null)
                _door.StateMachineCompleteEvent -= new EnhancedEventHandler(_door_StateMachineCompleteEvent);

            _stackerOverTravelInput.NowOn -= new UpdateIOPointState(_stackerOverTravelInputFastMoveDown_NowOn);            
        }

        /// <summary>
        /// Any error drops the move and direction outputs, whichever step was running.
        /// </summary>
        public override void OnError()
        {
            StopMove();     
        }

        #endregion

        /// <summary>
        /// Raised only from the MoveToBottom fast-move path, once the over-travel input turns on.
        /// </summary>
        public event EnhancedEventHandler MoveToBottomComplete;

        // property members
        public InputPoint StackerEmptyInput
        {
            get { return _stackerEmptyInput; }
        }

        public InputPoint StackerOverTravelInput
        {
            get { return _stackerOverTravelInput; }
        }

        public OutputPoint StackerMoveUpOutput
        {
            get { return _stackerMoveUpOutput; }
        }

        public OutputPoint StackerMoveDownOutput
        {
            get { return _stackerMoveDownOutput; }
        }

        public OutputPoint StackerMoveSlowOutput
        {
            get { return _stackerMoveSlowOutput; }
        }

        public OutputPoint StackerDirectionClockWiseOutput
        {
            get { return _stackerDirectionClockWiseOutput; }
        }

        public StateMachineLockingDoor LockingDoor
        {
            get { return _door; }
        }

        public States CurrentState
        {
            get { return _currentState; }
            set { _currentState = value; }
        }

        public Speeds MoveSpeed
        {
            get { return _moveSpeed; }
            // The setter drives the output right away, so changing speed while moving takes effect
            // at once.
            set 
            {
                _moveSpeed = value;
                if (_moveSpeed == Speeds.SLOW)
                    _stackerMoveSlowOutput.TurnOn();
                else
                    _stackerMoveSlowOutput.TurnOff();
            }
        }

        #region StateMachines

        /// <summary>
        /// Yields nothing when the empty input is already on, so the step has nothing to wait for
        /// and the starter goes straight to StopMove.
        /// </summary>
        private IEnumerable<WaitFor> StateMachineStackerMoveUp()
        {
            new TraceEntry("Starting Stacker Move Up", TraceLevel.Info, Name);  
            if (_stackerEmptyInput.Off)
                yield return WaitForStackerMoveUp;
        }

        private IEnumerable<WaitFor> StateMachineStackerMoveDown()
        {
            new TraceEntry("Starting Stacker Move Down", TraceLevel.Info, Name);  
            // Detaching the fast-move handler means reaching over-travel during a stepped move
            // does not also raise MoveToBottomComplete.
            _stackerOverTravelInput.NowOn -= new UpdateIOPointState(_stackerOverTravelInputFastMoveDown_NowOn);
            // Example: with over-travel off and empty on it waits for the move; if over-travel is
            // on or empty is off it yields nothing.
            if (_stackerOverTravelInput.Off && _stackerEmptyInput.On)
                yield return WaitForStackerMoveDown;
        }

        private IEnumerable<WaitFor> StateMachineStackerMoveOverTravel()
        {
            new TraceEntry("Starting Stacker Move To Over Travel", TraceLevel.Info, Name);  
            _stackerOverTravelInput.NowOn -= new UpdateIOPointState(_stackerOverTravelInputFastMoveDown_NowOn);
            if (_stackerOverTravelInput.Off)
                yield return WaitForStackerMoveOverTravel;
        }

        /// <summary>
        /// Always yields the door wait. A missing door is handled earlier in DoorLockUnlock, which
        /// never runs this iterator when _door is null.
        /// </summary>
        private IEnumerable<WaitFor> StateMachineDoor()
        {
            new TraceEntry("Starting Stacker Lock Door", TraceLevel.Info, Name);  
            yield return WaitForDoor;
        }

        #endregion

        #region WaitFors

        /// <summary>
        /// Built once in the constructor from the Start wrappers and yielded by the iterators
        /// above.
        /// </summary>
        private WaitFor WaitForStackerMoveUp;
        private WaitFor WaitForStackerMoveDown;
        private WaitFor WaitForStackerMoveOverTravel;
        private WaitFor WaitForDoor;

        #endregion
    }
}
