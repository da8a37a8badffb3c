/*
 * Drives a product hold-down made of two product-present sensors and two air-cylinder clamps.
 * Public methods record an intended state, then start a sequence through StartSMTask. Each
 * sequence is an iterator that yields the positioning and clamping WaitFor steps in the order that
 * state needs. Each step's start method reads the sensors and does one of three things: quits
 * early when the target is already met, reports an error, or moves the clamps and attaches
 * handlers. The handlers call SetMRE once both sensors of a pair reach the target. _intendedState
 * is read by the step methods and handlers, and Cleanup detaches every handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using ZalraRex;
using YamahaControllerDriver;
using GardeLin.Properties;

namespace GardeLin
{
    /// <summary>
    /// The name, safety manager, timeout and error fields this class writes, and the StartSMTask,
    /// CallStateMachine, SetMRE and RaiseStatusEvent members it calls, come from the StateMachine
    /// base chain.
    /// </summary>
    public class StateMachineProductHoldDown : StateMachine
    {
        #region class StateMachineProductHoldDown Declarations

        //Enumerations

        public enum States { EngageAndClamp, DisengageAndUnclamp, Unclamp };

        //StateMachine Objects
        private StateMachineAirCylinder _stateMachineAirCylinderProductClamp1;
        private StateMachineAirCylinder _stateMachineAirCylinderProductClamp2;

        //Input Objects
        private InputPoint _inputProductPresentLeft;
        /// <summary>
        /// A step counts the product as in place only when both present sensors are on, and as
        /// removed only when both are off.
        /// </summary>
        private InputPoint _inputProductPresentRight;

        //Variables
        States _intendedState = States.EngageAndClamp;

        private WaitFor WaitForProductPositioning; 
        private WaitFor WaitForProductClamping;

        #endregion

        #region Properties

        /// <summary>
        /// Setting this starts nothing. Go reads it to choose a sequence, and the step methods and
        /// sensor handlers read it while a sequence runs.
        /// </summary>
        public States IntendedState
        {
            get
            {
                return _intendedState;
            }
            set
            {
                _intendedState = value;
            }
        }

        public StateMachineAirCylinder ProductClamp1SM
        {
            get
            {
                return _stateMachineAirCylinderProductClamp1;
            }
        }
        public StateMachineAirCylinder ProductClamp2SM
        {
            get
            {
                return _stateMachineAirCylinderProductClamp2;
            }
        }
        #endregion
        #region Public Methods

        public StateMachineProductHoldDown(string Name, SafetySystem Safety, IOContainer IOSystem)
        {
            _name = Name;
            _safetyManager = Safety;

            // Both cylinders are given the same extend output. The step methods therefore call
            // ExtendCylinder and RetractCylinder on clamp 1 only, then watch the retracted sensors
            // of both clamps.
            _stateMachineAirCylinderProductClamp1 = new StateMachineAirCylinder("Product Clamp 1", IOSystem.GetInput(Settings.Default.InputProductClamp1Extended),
                                                                             IOSystem.GetInput(Settings.Default.InputProductClamp1Retracted),
                                                                             IOSystem.GetOutput(Settings.Default.OutputProductClampExtend),
                                                                             Settings.Default.TimeoutAirCylinderMotionMS, 0, Safety);
            _stateMachineAirCylinderProductClamp2 = new StateMachineAirCylinder("Product Clamp 2", IOSystem.GetInput(Settings.Default.InputProductClamp2Extended),
                                                                             IOSystem.GetInput(Settings.Default.InputProductClamp2Retracted),
                                                                             IOSystem.GetOutput(Settings.Default.OutputProductClampExtend),
                                                                             Settings.Default.TimeoutAirCylinderMotionMS, 0, Safety);
            _inputProductPresentLeft = IOSystem.GetInput(Settings.Default.InputPartPresentLeft);
            _inputProductPresentRight = IOSystem.GetInput(Settings.Default.InputPartPresentRight);

            // The delegates are bound once here, so every sequence yields the same two WaitFor
            // instances.
            WaitForProductPositioning = new WaitFor(StartProductPositioning);
            WaitForProductClamping = new WaitFor(StartProductClamping);
        }

        public void EngageAndClampProduct()
        {
            if (_intendedState != States.EngageAndClamp)
                _intendedState = States.EngageAndClamp;
                
            // Passes the starter to StartSMTask as a WaitCallback. The intended state is set first
            // because the step methods read it.
            StartSMTask(new WaitCallback(StarterThreadEngageAndClamp));
        }

        public void Unclamp()
        {
            // Records DisengageAndUnclamp rather than Unclamp. StartProductClamping then takes its
            // retract branch and also its early quit when both retracted sensors are already on, a
            // check it makes only for DisengageAndUnclamp. A later Go() therefore runs the full
            // disengage sequence.
            _intendedState = States.DisengageAndUnclamp;
                
            StartSMTask(new WaitCallback(StarterThreadUnclamp));
        }

        /// <summary>
        /// Dispatches on the recorded state. Choosing States.Unclamp lands in Unclamp(), which
        /// rewrites the state to DisengageAndUnclamp.
        /// </summary>
        public void Go()
        {
            switch (_intendedState)
            {
                case States.EngageAndClamp:
                    EngageAndClampProduct();
                    break;

                case States.DisengageAndUnclamp:
                    DisengageAndUnclampProduct();
                    break;

                case States.Unclamp:
                    Unclamp();
                    break;
            }
        }

        public void DisengageAndUnclampProduct()
        {
            if (_intendedState != States.DisengageAndUnclamp)
                _intendedState = States.DisengageAndUnclamp;
                
            StartSMTask(new WaitCallback(StarterThreadDisengageAndUnclamp));
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Ignores the data argument. CallStateMachine receives the iterator method, and the
        /// WaitFor steps it yields make up the sequence.
        /// </summary>
        private void StarterThreadEngageAndClamp(object data)
        {
            CallStateMachine(new StateMachineMethod(StateMachineEngageAndClampProduct), true);
        }

        private void StarterThreadDisengageAndUnclamp(object data)
        {
            CallStateMachine(new StateMachineMethod(StateMachineDisengageAndUnclampProduct), true);
        }

        private void StarterThreadUnclamp(object data)
        {
            CallStateMachine(new StateMachineMethod(StateMachineUnclampProduct), true);
        }

        #endregion Private Methods

        #region State Machine Immediate Methods Executed as Wait Conditions are Met
        /// <summary>
        /// This is the first step of engage and the last step of disengage. It moves nothing and
        /// only watches the product-present sensors.
        /// </summary>
        string StartProductPositioning(ref string error, ref bool QuitBeforeExecute)
        {
            string taskName = "Start Product Positioning";

            RaiseStatusEvent(taskName);

            try
            {
                // Each step writes _timeoutMS for itself: -1 here, and the configured
                // TimeoutProductClampMS in the clamping step.
                _timeoutMS = -1;
                // Any state other than EngageAndClamp, including Unclamp, is traced as DISENGAGE.
                new TraceEntry(String.Format("Starting {0}:{1}", taskName, _intendedState == States.EngageAndClamp ? "ENGAGE" : "DISENGAGE"),
                                TraceLevel.Info, Name);
                // Example: during disengage, if both sensors are already off, the target is met.
                // QuitBeforeExecute is set and no handler is attached.
                if ((_intendedState == States.DisengageAndUnclamp) && _inputProductPresentLeft.Off && _inputProductPresentRight.Off)
                {
                    new TraceEntry("Product Already Disengaged - Quit before executing: " + taskName, TraceLevel.Info, Name);
                    QuitBeforeExecute = true;
                }
                else if ((_intendedState == States.EngageAndClamp) && _inputProductPresentLeft.On && _inputProductPresentRight.On)
                {
                    new TraceEntry("Product Already Engaged - Quit before executing: " + taskName, TraceLevel.Info, Name);
                    QuitBeforeExecute = true;
                }
                else
                {
                    // Handlers attach only when the target is not yet met. They stay attached
                    // until Cleanup, and every change of either sensor calls
                    // _inputProductPresent_NewState.
                    new TraceEntry("Product Not Positioned Setting events: " + taskName, TraceLevel.Info, Name);
                    _inputProductPresentLeft.NewState += new UpdateIOPoint(_inputProductPresent_NewState);
                    _inputProductPresentRight.NewState += new UpdateIOPoint(_inputProductPresent_NewState);
                }
                new TraceEntry(taskName, TraceLevel.Info, Name);
            }
            catch (Exception exception)
            {
                new TraceEntry(taskName + ": " + exception.Message, TraceLevel.Info, Name);
                // Exceptions are traced and passed back through error, not rethrown.
                error = exception.Message;
            }

            return taskName;
        }

        string StartProductClamping(ref string error, ref bool QuitBeforeExecute)
        {
            string taskName = "Start Product Clamping";

            RaiseStatusEvent(taskName);

            try
            {
                
                _timeoutMS = Settings.Default.TimeoutProductClampMS;
                new TraceEntry(String.Format("Starting {0}:{1}", taskName, _intendedState == States.EngageAndClamp ? "ENGAGE" : "DISENGAGE"),
                                TraceLevel.Info, Name);
                // Unclamping counts as done only when both retracted sensors are on; one alone
                // does not count.
                if ((_intendedState == States.DisengageAndUnclamp) && _stateMachineAirCylinderProductClamp1.RetractedInput.On && _stateMachineAirCylinderProductClamp2.RetractedInput.On)
                {
                    new TraceEntry("Product Already UnClamped - Quit before executing: " + taskName, TraceLevel.Info, Name);
                    QuitBeforeExecute = true;
                }
                else if ((_intendedState == States.EngageAndClamp) && (_stateMachineAirCylinderProductClamp1.ExtendedInput.On || _stateMachineAirCylinderProductClamp2.ExtendedInput.On))
                {
                    // A clamp that already shows extended before clamping starts is reported as no
                    // product, and no cylinder is moved.
                    new TraceEntry("Product Clamps Extended - No Product Found: " + taskName, TraceLevel.Info, Name);

                    error = "Product Clamps Extended - No Product Found";
                }
                else if (_intendedState == States.EngageAndClamp)
                {
                    new TraceEntry("Begin Product Clamping: " + taskName, TraceLevel.Info, Name);
                    // NowOff is subscribed before ExtendCylinder, so the clamps leaving retracted
                    // cannot fire before a handler is attached.
                    _stateMachineAirCylinderProductClamp1.RetractedInput.NowOff += new UpdateIOPointState(ProductClampRetractedInput_NowOff);
                    _stateMachineAirCylinderProductClamp2.RetractedInput.NowOff += new UpdateIOPointState(ProductClampRetractedInput_NowOff);
                    _stateMachineAirCylinderProductClamp1.ExtendCylinder();
                }
                else
                {
                    // Reached for any state other than EngageAndClamp that did not quit above,
                    // including Unclamp. The NowOn handlers then wait for both retracted sensors.
                    new TraceEntry("Begin Product UnClamping: " + taskName, TraceLevel.Info, Name);
                    _stateMachineAirCylinderProductClamp1.RetractedInput.NowOn += new UpdateIOPointState(ProductClampRetractedInput_NowOn);
                    _stateMachineAirCylinderProductClamp2.RetractedInput.NowOn += new UpdateIOPointState(ProductClampRetractedInput_NowOn);
                    _stateMachineAirCylinderProductClamp1.RetractCylinder();
                }
                new TraceEntry(taskName, TraceLevel.Info, Name);
            }
            catch (Exception exception)
            {
                new TraceEntry(taskName + ": " + exception.Message, TraceLevel.Info, Name);
                error = exception.Message;
            }

            return taskName;
        }

        /// <summary>
        /// Ignores its address and state arguments and reads both sensors afresh, so the result is
        /// the same whichever sensor changed. When only one sensor has changed, the call just
        /// writes a trace.
        /// </summary>
        void _inputProductPresent_NewState(int address, bool state)
        {
            new TraceEntry(String.Format("Product Present Sensor States: {0}:{1}  {2}:{3} Intended State: {4}", _inputProductPresentLeft.Name, _inputProductPresentLeft.On ? "ON" : "OFF", 
                                            _inputProductPresentRight.Name, _inputProductPresentRight.On ? "ON" : "OFF", _intendedState), 
                                            TraceLevel.Info, Name);

            // Example: during disengage the left sensor goes off first, and this call returns
            // without SetMRE. When the right sensor also goes off, both are off and SetMRE is
            // called.
            if (_intendedState == States.DisengageAndUnclamp && _inputProductPresentLeft.Off && _inputProductPresentRight.Off)
            {
                SetMRE();
                return;
            }

            if (_intendedState == States.EngageAndClamp && _inputProductPresentLeft.On && _inputProductPresentRight.On)
            {
                SetMRE();
                return;
            }
        }
        /// <summary>
        /// Runs for each retracted sensor that turns on while unclamping. SetMRE waits for both.
        /// </summary>
        void ProductClampRetractedInput_NowOn()
        {
            new TraceEntry(String.Format("Product Clamp Sensor States: {0}:{1}  {2}:{3} Intended State: {4}", _stateMachineAirCylinderProductClamp1.RetractedInput.Name, _stateMachineAirCylinderProductClamp1.RetractedInput.On ? "ON" : "OFF",
                                            _stateMachineAirCylinderProductClamp2.RetractedInput.Name, _stateMachineAirCylinderProductClamp2.RetractedInput.On ? "ON" : "OFF", _intendedState),
                                            TraceLevel.Info, Name);

            if (_stateMachineAirCylinderProductClamp2.RetractedInput.On && _stateMachineAirCylinderProductClamp1.RetractedInput.On)
            {
                
                SetMRE();
            }
        }
        void ProductClampRetractedInput_NowOff()
        {
            new TraceEntry(String.Format("Product Clamp Sensor States: {0}:{1}  {2}:{3} Intended State: {4}", _stateMachineAirCylinderProductClamp1.RetractedInput.Name, _stateMachineAirCylinderProductClamp1.RetractedInput.On ? "ON" : "OFF",
                                            _stateMachineAirCylinderProductClamp2.RetractedInput.Name, _stateMachineAirCylinderProductClamp2.RetractedInput.On ? "ON" : "OFF", _intendedState),
                                            TraceLevel.Info, Name);

            if (_stateMachineAirCylinderProductClamp2.RetractedInput.Off && _stateMachineAirCylinderProductClamp1.RetractedInput.Off)
            {
                // Gives the clamps 250 ms after both leave retracted before the extended sensors
                // are read. This blocks the thread that raised the sensor event.
                Thread.Sleep(250);
                // A clamp that reaches full extension is treated as finding no product, and _error
                // is set. Clamps stopped short leave _error untouched. SetMRE is called in both
                // cases.
                if (_stateMachineAirCylinderProductClamp1.ExtendedInput.On || _stateMachineAirCylinderProductClamp2.ExtendedInput.On)
                {
                    new TraceEntry("Product Clamps Extended Fully - No Product Found", TraceLevel.Info, Name);
                    _error =  "Product Clamps Extended Fully - No Product Found";

                }
                SetMRE();
            }
        }
        #endregion State Machine Immediate Methods Executed as Wait Conditions are Met

        #region Cleanup Event Interconnections

        /// <summary>
        /// Removes all six subscriptions the step methods may add. A new delegate for the same
        /// method and instance compares equal to the one added, so it removes that subscription.
        /// </summary>
        protected override void Cleanup()
        {
            _inputProductPresentLeft.NewState -= new UpdateIOPoint(_inputProductPresent_NewState);
            _inputProductPresentRight.NewState -= new UpdateIOPoint(_inputProductPresent_NewState);
            _stateMachineAirCylinderProductClamp1.RetractedInput.NowOn -= new UpdateIOPointState(ProductClampRetractedInput_NowOn);
            _stateMachineAirCylinderProductClamp2.RetractedInput.NowOn -= new UpdateIOPointState(ProductClampRetractedInput_NowOn);
            _stateMachineAirCylinderProductClamp1.RetractedInput.NowOff -= new UpdateIOPointState(ProductClampRetractedInput_NowOff);
            _stateMachineAirCylinderProductClamp2.RetractedInput.NowOff -= new UpdateIOPointState(ProductClampRetractedInput_NowOff);
        }

        #endregion Cleanup Event Interconnections

        #region Overides
        /// <summary>
        /// Retracts both clamps on error. They share one extend output, so both calls act on the
        /// same output.
        /// </summary>
        public override void OnError()
        {
            _stateMachineAirCylinderProductClamp1.RetractCylinder();
            _stateMachineAirCylinderProductClamp2.RetractCylinder();
        }

        #endregion

        #region States
        #region state EngageAndClampProduct

        /// <summary>
        /// Engage order: wait until both product sensors are on, then clamp.
        /// </summary>
        IEnumerable<WaitFor> StateMachineEngageAndClampProduct()
        {

            new TraceEntry("Starting Product Engage", TraceLevel.Info, Name);
            yield return WaitForProductPositioning;

            yield return WaitForProductClamping;

        }
        #endregion state EngageAndClampProduct
        #region state DisengageAndUnclampProduct

        /// <summary>
        /// Disengage reverses engage: unclamp first, then wait until both product sensors are off.
        /// </summary>
        IEnumerable<WaitFor> StateMachineDisengageAndUnclampProduct()
        {

            new TraceEntry("Starting Product Disengage", TraceLevel.Info, Name);
            yield return WaitForProductClamping;

            yield return WaitForProductPositioning;


        }
        #endregion state DisengageAndUnclampProduct
        #region state UnclampProduct

        /// <summary>
        /// Unclamp only: a single clamping step, with no wait on the product sensors.
        /// </summary>
        IEnumerable<WaitFor> StateMachineUnclampProduct()
        {

            new TraceEntry("Starting Product Unclamp", TraceLevel.Info, Name);
            yield return WaitForProductClamping;
        }
        #endregion state UnclampProduct

        #endregion States
    }
}
