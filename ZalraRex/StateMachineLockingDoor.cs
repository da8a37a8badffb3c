/*
 * Locks and unlocks a door through one output, watching a locked-feedback input and a door-closed
 * input, on top of the StateMachine base. LockDoor and UnLockDoor hand a starter to StartSMTask.
 * The starter checks the current state, then either completes at once, raises an error, or runs a
 * one-step state machine. That step switches the output and subscribes to the feedback input so
 * that its change calls SetMRE. A safety-system violation switches the output off, and Cleanup
 * detaches the feedback handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace ZalraRex
{
    public class StateMachineLockingDoor : StateMachine, ILockingDoor
    {
        private InputPoint _doorClosedInput;
        private InputPoint _doorLockedInput;
        private OutputPoint _doorLockOutput;
        /// <summary>
        /// Target used by Go; it defaults to false, so Go unlocks unless IntendToLock was set.
        /// </summary>
        private bool _intendToLock;
        /// <summary>
        /// Subscribes to the safety system at once, so Safety must not be null. The two WaitFor
        /// delegates are built once and reused for every run, and DoorLockTimeoutMS is stored in
        /// the base's _timeoutMS.
        /// </summary>
        public StateMachineLockingDoor(String Name, InputPoint DoorClosedInput, InputPoint DoorLockedInput, OutputPoint DoorLockOutput, int DoorLockTimeoutMS, SafetySystem Safety)
        {
            _name = Name;
            _safetyManager = Safety;
            _safetyManager.SafetySystemEvent += new SafetySystemEventDelegate(_safetyManager_SafetySystemEvent);
            _doorClosedInput = DoorClosedInput;
            _doorLockedInput = DoorLockedInput;
            _doorLockOutput = DoorLockOutput;
            _timeoutMS = DoorLockTimeoutMS;
            WaitForDoorToLock = new WaitFor(StartLockingDoor);
            WaitForDoorToUnLock = new WaitFor(StartUnLockingDoor);
        }

        public void LockDoor()
        {
            StartSMTask(new WaitCallback(LockDoorStarterThread));
        }

        public void UnLockDoor()
        {
            StartSMTask(new WaitCallback(UnLockDoorStarterThread));
        }

        public void Go()
        {
            if (_intendToLock)
            {
                LockDoor();
            }
            else
            {
                UnLockDoor();
            }
        }

        public bool IntendToLock
        {
            get
            {
                return _intendToLock;
            }
            set
            {
                _intendToLock = value;
            }
        }

        private void LockDoorStarterThread(Object data)
        {

            // The locked check comes first, so a door whose feedback already reads locked
            // completes even when the closed input is off, and the output is not touched.
            if (CheckLocked())
            {
                new TraceEntry("Door already locked", TraceLevel.Verbose, _name);
                RaiseCompleteEvent();
                return;
            }

            // An open door produces an error event and leaves the output unchanged.
            if (_doorClosedInput.Off)
            {
                new TraceEntry("Door must be closed before locking may be achieved", TraceLevel.Verbose, _name);
                RaiseErrorEvent(_name + " must be closed before locking may be achieved");
                return;
            }

            if (!CallStateMachine(new StateMachineMethod(StateMachineLockDoor), true))
            {
                return;
            }
        }

        private void UnLockDoorStarterThread(Object data)
        {
            // Unlocking needs no door-closed check. If feedback already reads unlocked, the output
            // is still turned off before completing, so the output matches the feedback.
            if (!CheckLocked())
            {
                Unlock();
                RaiseCompleteEvent();
                return;
            }

            if (!CallStateMachine(new StateMachineMethod(StateMachineUnLockDoor), true))
            {
                return;
            }
        }

        /// <summary>
        /// As an iterator, its trace line runs only when the base starts enumerating it, not when
        /// the delegate is created.
        /// </summary>
        private IEnumerable<WaitFor> StateMachineLockDoor()
        {
            new TraceEntry("Starting Lock Door", TraceLevel.Info, Name);
            yield return WaitForDoorToLock;
        }

        private IEnumerable<WaitFor> StateMachineUnLockDoor()
        {
            new TraceEntry("Starting UnLock Door", TraceLevel.Info, Name);
            yield return WaitForDoorToUnLock;
        }

        /// <summary>
        /// The handler is attached before the output turns on, so a feedback change that follows
        /// immediately is not missed. Exceptions are returned through error rather than thrown, and
        /// QuitBeforeExecute is left as given.
        /// </summary>
        private string StartLockingDoor(ref string error, ref bool QuitBeforeExecute)
        {
            string StateMachineName = "Start Lock Door";
            RaiseStatusEvent(StateMachineName);
            try
            {
                new TraceEntry(String.Format("Starting {0}", StateMachineName), TraceLevel.Info, Name);
                _doorLockedInput.NowOn += new UpdateIOPointState(_doorLockedInput_NowOn);
                Lock();
                new TraceEntry(StateMachineName, TraceLevel.Info, Name);
            }
            catch (Exception ex)
            {
                new TraceEntry(StateMachineName + ": " + ex.Message, TraceLevel.Info, Name);
                error = ex.Message;
            }
            return StateMachineName;

        }

        private string StartUnLockingDoor(ref string error, ref bool QuitBeforeExecute)
        {
            
            string StateMachineName = "Start UnLock Door";
            RaiseStatusEvent(StateMachineName);
            try
            {
                new TraceEntry(String.Format("Starting {0}", StateMachineName), TraceLevel.Info, Name);
                // As in locking, the NowOff handler is attached before the output changes.
                _doorLockedInput.NowOff += new UpdateIOPointState(_doorLockedInput_NowOff);
                Unlock();
                new TraceEntry(StateMachineName, TraceLevel.Info, Name);
            }
            catch (Exception ex)
            {
                new TraceEntry(StateMachineName + ": " + ex.Message, TraceLevel.Info, Name);
                error = ex.Message;
            }
            return StateMachineName;
        }

        /// <summary>
        /// Lock means the output on and unlock means the output off; the state machine, Go and the
        /// safety handler all switch the door through these two methods.
        /// </summary>
        private void Lock()
        {
            new TraceEntry("Lock Called", TraceLevel.Info, Name);
            _doorLockOutput.TurnOn();
        }

        private void Unlock()
        {
            new TraceEntry("Unlock Called", TraceLevel.Info, Name);
            _doorLockOutput.TurnOff();
        }

        private bool CheckLocked()
        {
            new TraceEntry(String.Format("Door {0}", _doorLockedInput.On ? "Locked" : "unlocked"), TraceLevel.Info, Name);
            return _doorLockedInput.On;
        }

        /// <summary>
        /// Both feedback edges call the base's SetMRE; which edge counts depends on which handler
        /// the current step attached.
        /// </summary>
        private void _doorLockedInput_NowOn()
        {
            new TraceEntry("Door is locked", TraceLevel.Info, Name);
            SetMRE();
        }

        private void _doorLockedInput_NowOff()
        {
            new TraceEntry("Door is unlocked", TraceLevel.Info, Name);
            SetMRE();
        }

        /// <summary>
        /// Only a violation acts, and it only turns the lock output off; it does not cancel a
        /// running lock task. Failures are traced and raised as an error event.
        /// </summary>
        private void _safetyManager_SafetySystemEvent(SafetySystemEventArgs e)
        {
            try
            {
                if (e.SystemViolated)
                {
                    Unlock();
                }
            }
            catch (Exception er)
            {
                new TraceEntry("Door unlock error on estop: " + er.Message, TraceLevel.Error, _name);
                RaiseErrorEvent("Door unlock error on estop: " + er.Message); 
            }
        }

        /// <summary>
        /// Removes both feedback handlers whichever one the last step attached, so neither fires
        /// after the task ends.
        /// </summary>
        protected override void Cleanup()
        {
            _doorLockedInput.NowOn -= new UpdateIOPointState(_doorLockedInput_NowOn);
            _doorLockedInput.NowOff -= new UpdateIOPointState(_doorLockedInput_NowOff);
        }

        public InputPoint DoorClosedInput
        {
            get { return _doorClosedInput; }
        }

        public InputPoint DoorLockedInput
        {
            get { return _doorLockedInput; }
        }

        public OutputPoint DoorLockOutput
        {
            get { return _doorLockOutput; }
        }

        /// <summary>
        /// Assigned in the constructor and yielded by the two state-machine iterators.
        /// </summary>
        WaitFor WaitForDoorToLock;
        WaitFor WaitForDoorToUnLock;
    }



}
