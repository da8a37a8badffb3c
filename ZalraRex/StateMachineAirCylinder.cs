/*
 * Drives a pneumatic cylinder through extend, mid-stroke extend and retract moves on one or two
 * solenoid outputs, taking each move as done on a position sensor edge. A public move method only
 * queues a worker through StartSMTask. The worker reports completion at once if the cylinder is
 * already in place, reports an error if any safe-to-move input is off, and otherwise runs a
 * one-step state machine through CallStateMachine. That step's WaitFor delegate attaches a sensor
 * handler and then switches the outputs. The handler detaches all handlers via Cleanup, sleeps for
 * the settle time and calls SetMRE.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace ZalraRex
{
    public class StateMachineAirCylinder : StateMachine
    {
        /// <summary>
        /// Must not be null: ExtendCylinder and StartExtend dereference it unconditionally. With no
        /// retracted sensor, its off edge also stands for retracted.
        /// </summary>
        private InputPoint _extendedInput;
        /// <summary>
        /// May be null; the retract path then watches the extended input going off instead.
        /// </summary>
        private InputPoint _retractedInput;
        /// <summary>
        /// Set only by the mid-travel constructor; ExtendCylinderMidStroke reports an error while
        /// it is null.
        /// </summary>
        private InputPoint _midInput;
        /// <summary>
        /// Every input listed must be on before any move starts; null skips the check.
        /// </summary>
        private ItemList<InputPoint> _safeToMoveInputList;

        /// <summary>
        /// Either output may be null and each Start method skips a null one, so a single-solenoid
        /// cylinder needs only the extend output.
        /// </summary>
        private OutputPoint _extendOutput;
        private OutputPoint _retractOutput;

        /// <summary>
        /// Milliseconds each sensor handler sleeps after its edge before calling SetMRE.
        /// </summary>
        private int _settleTimeMS;

        /// <summary>
        /// Read only by MoveCylinderBasedOnIntended.
        /// </summary>
        private IntendedCylinderMotion _intendedMotion;

        //========================================================================
        public StateMachineAirCylinder(string Name, InputPoint ExtendedInput, InputPoint RetractedInput, OutputPoint ExtendOutput, int ExtendRetractTimeoutMS, int MotionSettleTimeMS, SafetySystem SafetyManager)
            : this(Name, ExtendedInput, RetractedInput, ExtendOutput, null, ExtendRetractTimeoutMS, MotionSettleTimeMS, SafetyManager)
        {
        }
        //========================================================================
        public StateMachineAirCylinder(string Name, InputPoint ExtendedInput, InputPoint RetractedInput, OutputPoint ExtendOutput, OutputPoint RetractOutput, int ExtendRetractTimeoutMS, int MotionSettleTimeMS, SafetySystem SafetyManager)
        {
            // Every other constructor chains to this one, so the extend and retract WaitFor
            // delegates always exist.
            _name = Name;

            _extendedInput = ExtendedInput;
            _retractedInput = RetractedInput;
            _safeToMoveInputList = null;

            _extendOutput = ExtendOutput;
            _retractOutput = RetractOutput;

            // Inherited fields; this class stores them and never reads them.
            _timeoutMS = ExtendRetractTimeoutMS;
            _settleTimeMS = MotionSettleTimeMS;
            _safetyManager = SafetyManager;

            // These wrap the Start methods that the state machine iterators below yield.
            WaitForExtendDone = new WaitFor(StartExtend);
            WaitForRetractDone = new WaitFor(StartRetract);
        }
        //========================================================================
        public StateMachineAirCylinder(string Name, InputPoint ExtendedInput, InputPoint RetractedInput, ItemList<InputPoint> SafeToMoveInputList, OutputPoint ExtendOutput, int ExtendRetractTimeoutMS, int MotionSettleTimeMS, SafetySystem SafetyManager)
            : this(Name, ExtendedInput, RetractedInput, SafeToMoveInputList, ExtendOutput, null, ExtendRetractTimeoutMS, MotionSettleTimeMS, SafetyManager)
        {
        }
        //========================================================================
        public StateMachineAirCylinder(string Name, InputPoint ExtendedInput, InputPoint RetractedInput, ItemList<InputPoint> SafeToMoveInputList, OutputPoint ExtendOutput, OutputPoint RetractOutput, int ExtendRetractTimeoutMS, int MotionSettleTimeMS, SafetySystem SafetyManager)
            : this(Name, ExtendedInput, RetractedInput, ExtendOutput, RetractOutput, ExtendRetractTimeoutMS, MotionSettleTimeMS, SafetyManager)
        {
            // Overwrites the null stored by the chained constructor.
            _safeToMoveInputList = SafeToMoveInputList;
        }

        //========================================================================
        // Constructor for Pneumatic 2 position air cylinder with Mid Travel Input
        public StateMachineAirCylinder(string Name, InputPoint ExtendedInput, InputPoint RetractedInput, InputPoint MidInput, OutputPoint ExtendOutput, OutputPoint RetractOutput, int ExtendRetractTimeoutMS, int MotionSettleTimeMS, SafetySystem SafetyManager)
            : this(Name, ExtendedInput, RetractedInput, ExtendOutput, RetractOutput, ExtendRetractTimeoutMS, MotionSettleTimeMS, SafetyManager)
        {
            _midInput = MidInput;
            // WaitForExtendMidDone exists only when this constructor ran. ExtendCylinderMidStroke
            // avoids reaching it otherwise by first checking _midInput, which only this
            // constructor sets.
            WaitForExtendMidDone = new WaitFor(StartExtendMid);
        }

        #region Accessors


        public OutputPoint ExtendOutput
        {
            get
            {
                return _extendOutput;
            }
        }

        public OutputPoint RetractOutput
        {
            get
            {
                return _retractOutput;
            }
        }

        public InputPoint RetractedInput
        {
            get
            {
                return _retractedInput;
            }
        }

        public InputPoint ExtendedMidInput
        {
            get
            {
                return _midInput;
            }
        }

        public ItemList<InputPoint> SafeToMoveInputList
        {
            get
            {
                return _safeToMoveInputList;
            }
        }

        public InputPoint ExtendedInput
        {
            get
            {
                return _extendedInput;
            }
        }

        /// <summary>
        /// Setting this moves nothing; MoveCylinderBasedOnIntended reads it later to pick the move.
        /// </summary>
        public IntendedCylinderMotion IntendedMotion
        {
            get
            {
                return _intendedMotion;
            }
            set
            {
                _intendedMotion = value;
            }
        }

        #endregion Accessors

        #region Custom State Machine Delegates

        //========================================================================
        private string StartExtend(ref string error, ref bool QuitBeforeExecute)
        {
            try
            {
                new TraceEntry("Starting Extend Cylinder", TraceLevel.Info, this.Name);

                //initialize the actions in the state machine here
                _extendedInput.NowOn += new UpdateIOPointState(_extendedInput_NowOn);

                // The sensor handler is attached above before either output switches, so an edge
                // arriving right after the valve moves is still caught. The retract solenoid is
                // released before the extend solenoid is energised.
                if (_retractOutput != null)
                    _retractOutput.Off = true;
                if (_extendOutput != null)
                    _extendOutput.On = true;

                new TraceEntry("Extending Cylinder", TraceLevel.Info, this.Name);
            }
            catch (Exception e)
            {
                // Failures are traced at Info level, not Error, and handed back through error.
                new TraceEntry("Extend Cylinder Error: " + e.Message, TraceLevel.Info, this.Name);
                error = e.Message;
            }

            // The state name is returned on success and failure alike.
            return "Cylinder Extend";
        }

        //========================================================================
        // Extend Mid stroke state machine method
        private string StartExtendMid(ref string error, ref bool QuitBeforeExecute)
        {
            try
            {
                new TraceEntry("Starting Extend Mid Stroke Cylinder", TraceLevel.Info, this.Name);

                // initialize the mid stroke input and fire the high speed extend
                _midInput.NowOn += new UpdateIOPointState(_midInput_NowOn);

                // Outputs switch exactly as for a full extend; only the watched sensor differs, so
                // this move ends on the mid sensor's on edge.
                if (_retractOutput != null)
                    _retractOutput.Off = true;
                if (_extendOutput != null)
                    _extendOutput.On = true;

                new TraceEntry("Extending Mid Stroke Cylinder", TraceLevel.Info, this.Name);
            }
            catch (Exception e)
            {
                new TraceEntry("Extend Mid Stroke Cylinder Error: " + e.Message, TraceLevel.Info, this.Name);
                error = e.Message;
            }

            return "Cylinder Extend Mid Stroke";
        }

        //========================================================================
        private string StartRetract(ref string error, ref bool QuitBeforeExecute)
        {
            try
            {
                new TraceEntry("Starting Retract Cylinder", TraceLevel.Info, this.Name);

                // Without a retracted sensor, the extended input going off is taken as retracted;
                // if it is already off, no edge will come and there is nothing to wait for.
                if (_retractedInput != null)
                    _retractedInput.NowOn += new UpdateIOPointState(_nowRetracted);
                else if (_extendedInput.Off)
                    QuitBeforeExecute = true;
                else
                    _extendedInput.NowOff += new UpdateIOPointState(_nowRetracted);
                // Outputs switch even when QuitBeforeExecute was just set, so the retract solenoid
                // is still driven when the cylinder already reads retracted.
                if (_extendOutput != null)
                    _extendOutput.On = false;
                if (_retractOutput != null)
                    _retractOutput.On = true;

                new TraceEntry("Retracting Cylinder", TraceLevel.Info, this.Name);
            }
            catch (Exception e)
            {
                new TraceEntry("Retract Cylinder Error: " + e.Message, TraceLevel.Info, this.Name);
                error = e.Message;
            }

            return "Cylinder Retract";
        }
        #endregion Custom State Machine Delegates


        #region Thread Handling Methods
        //========================================================================
        private void ExtendCylinder(object data)
        {
            // Already extended: report completion without touching the outputs or starting the
            // state machine.
            if (_extendedInput.On)
            {
                RaiseCompleteEvent();
                return;
            }

            // The first safe-to-move input found off aborts the move before any output changes,
            // and the error names it.
            if (_safeToMoveInputList != null)
            {
                foreach (InputPoint safe in _safeToMoveInputList)
                {
                    if (safe.Off)
                    {
                        RaiseErrorEvent(string.Format("{0} cannot extend because {1} input is not in the safe position", _name, safe.Name));
                        return;
                    }
                }
            }

            // The move proper begins in StartExtend once the state machine yields
            // WaitForExtendDone.
            CallStateMachine(StateMachineExtendCylinder, true);
        }

        //========================================================================
        private void ExtendCylinderMidStroke(object data)
        {
            // Checked first because _midInput is dereferenced below, and WaitForExtendMidDone
            // exists only when a mid input was supplied.
            if (_midInput == null)
            {
                RaiseErrorEvent(string.Format("The mid position input for {0} has not been defined.", _name));
                return;
            }

            // The mid sensor already on counts as done, with no outputs switched.
            if (_midInput.On)
            {
                RaiseCompleteEvent();
                return;
            }

            if (_safeToMoveInputList != null)
            {
                foreach (InputPoint safe in _safeToMoveInputList)
                {
                    if (safe.Off)
                    {
                        RaiseErrorEvent(string.Format("{0} cannot extend mid stroke because {1} input is not in the safe position", _name, safe.Name));
                        return;
                    }
                }
            }

            CallStateMachine(StateMachineExtendCylinderMidStroke, true);
        }

        //========================================================================
        private void RetractCylinder(object data)
        {
            // With no retracted sensor there is no early completion here; StartRetract sets
            // QuitBeforeExecute instead when the extended input is already off.
            if ((_retractedInput != null) && _retractedInput.On)
            {
                RaiseCompleteEvent();
                return;
            }

            if (_safeToMoveInputList != null)
            {
                foreach (InputPoint safe in _safeToMoveInputList)
                {
                    if (safe.Off)
                    {
                        RaiseErrorEvent(string.Format("{0} cannot retract because {1} input is not in the safe position", _name, safe.Name));
                        return;
                    }
                }
            }

            CallStateMachine(StateMachineRetractCylinder, true);
        }


        //========================================================================
        //Sets MRE Allowing 'Downstream' Process to Continue
        private void _extendedInput_NowOn()
        {
            // Handlers are added afresh on every move, so detaching them all first handles each
            // edge once and keeps repeated moves from stacking duplicate handlers.
            Cleanup();
            new TraceEntry("Cylinder Extended input fired, waiting to settle", TraceLevel.Verbose, this.Name);

            // settle input to prevent probing errors
            Thread.Sleep(_settleTimeMS);

            // The sleep blocks whichever thread raised the sensor event; for example, a 200 ms
            // settle time delays SetMRE by 200 ms.
            new TraceEntry("Cylinder Extended", TraceLevel.Info, this.Name);

            SetMRE();
        }
        //========================================================================
        //Sets MRE Allowing 'Downstream' Process to Continue
        private void _nowRetracted()
        {
            // Serves both retract paths: the retracted sensor's on edge and, with no such sensor,
            // the extended sensor's off edge.
            Cleanup();
            new TraceEntry("Cylinder Retracted input fired, waiting to settle", TraceLevel.Verbose, this.Name);

            // settle input to prevent probing errors
            Thread.Sleep(_settleTimeMS);

            new TraceEntry("Cylinder Retracted", TraceLevel.Info, this.Name);

            SetMRE();
        }

        /// <summary>
        /// Sets MRE after the mid stroke input has settled, flagging an error if it turned off.
        /// </summary>
        //========================================================================
        private void _midInput_NowOn()
        {
            Cleanup();
            new TraceEntry("Cylinder Extended Mid Stroke input fired, waiting to settle", TraceLevel.Verbose, this.Name);

            // settle input to prevent probing errors
            Thread.Sleep(_settleTimeMS);
            // The sensor is checked again after settling. If it has gone off, _error is set and
            // traced at Error level, but SetMRE still runs.
            if (_midInput.Off)
            {
                _error = "Cylinder Did Not Extend Mid Stroke";
                new TraceEntry(_error, TraceLevel.Error, this.Name);
            }
            else
                new TraceEntry("Cylinder Extended Mid Stroke", TraceLevel.Info, this.Name);
            SetMRE();
        }
        #endregion Thread Handling Methods

        #region Exposed Methods

        //========================================================================
        public void RetractCylinder()
        {
            // Returns right after queuing; the outcome comes back later through the worker's
            // complete or error events or the state machine.
            StartSMTask(new WaitCallback(RetractCylinder));
        }
        //========================================================================
        public void ExtendCylinder()
        {
            StartSMTask(new WaitCallback(ExtendCylinder));
        }

        //========================================================================
        public void ExtendCylinderMidStroke()
        {
            StartSMTask(new WaitCallback(ExtendCylinderMidStroke));
        }

        //========================================================================
        //moves the cylinder based on intended motion
        public void MoveCylinderBasedOnIntended()
        {
            // Each case calls the public method, so the move runs as a queued task like a direct
            // call.
            switch (_intendedMotion)
            {
                case IntendedCylinderMotion.Retract:
                    {
                        RetractCylinder();
                    } break;
                case IntendedCylinderMotion.Extend:
                    {
                        ExtendCylinder();
                    } break;
                case IntendedCylinderMotion.ExtendMidStroke:
                    {
                        ExtendCylinderMidStroke();
                    } break;
                // A value outside the three enum members starts nothing.
                default:
                    {
                    } break;
            }
        }

        #endregion Exposed Methods

        //========================================================================
        protected override void Cleanup()
        {
            // Null checks are needed because the retracted and mid sensors may be absent. A new
            // delegate equals the one added earlier, since delegate equality compares target and
            // method, so the right handler is removed whichever move ran.
            if (_retractedInput != null)
                _retractedInput.NowOn -= new UpdateIOPointState(_nowRetracted);
            if (_extendedInput != null)
            {
                _extendedInput.NowOn -= new UpdateIOPointState(_extendedInput_NowOn);
                _extendedInput.NowOff -= new UpdateIOPointState(_nowRetracted);
            }
            if (_midInput != null)
                _midInput.NowOn -= new UpdateIOPointState(_midInput_NowOn);

        }

        #region State Machines
        /// <summary>
        /// Each iterator yields one of these once, so every state machine has a single step.
        /// </summary>
        private WaitFor WaitForExtendDone;
        private WaitFor WaitForRetractDone;
        private WaitFor WaitForExtendMidDone;

        /// <summary>
        /// Iterator bodies run lazily, so this trace entry is created when enumeration starts, not
        /// when the method is called.
        /// </summary>
        private IEnumerable<WaitFor> StateMachineRetractCylinder()
        {
            new TraceEntry("Starting Retract State Machine", TraceLevel.Info, this.Name);
            //retract cylinder
            yield return WaitForRetractDone;
        }

        private IEnumerable<WaitFor> StateMachineExtendCylinder()
        {
            new TraceEntry("Starting Extend State Machine", TraceLevel.Info, this.Name);
            //extend cylinder
            yield return WaitForExtendDone;
        }

        private IEnumerable<WaitFor> StateMachineExtendCylinderMidStroke()
        {
            new TraceEntry("Starting Extend mid Stroke State Machine", TraceLevel.Info, this.Name);
            //extend mid stroke
            yield return WaitForExtendMidDone;
        }
        #endregion State Machines

        /// <summary>
        /// Picks which public move MoveCylinderBasedOnIntended starts.
        /// </summary>
        public enum IntendedCylinderMotion { Retract, Extend, ExtendMidStroke } ;
    }
}
