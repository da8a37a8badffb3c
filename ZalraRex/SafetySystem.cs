using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Timers;
using System.Threading;
using System.Runtime.CompilerServices;

namespace ZalraRex {
    ///<summary>Abstract base class representing a Safety System.</summary>
    public abstract class SafetySystemBase {
        /// <summary>Raised when a Status Indicator needs to update its message</summary>
        [method: MethodImplAttribute(MethodImplOptions.Synchronized)]
        public event StatusIndicatorUpdate StatusIndicatorUpdateEvent;
        /// <summary>Raised when a Safety System information needs to be passed</summary>
        public event SafetySystemEventDelegate SafetySystemEvent;
        /// <summary>Name of this Safety System</summary>
        protected string _name;
        ///<summary>Post a SafetySystemEvent event when the system is enabled.</summary>
        protected virtual void SendEnableEvent() {
            // A null event has no subscribers, and invoking it would throw.
            if (SafetySystemEvent != null) {
                SafetySystemEvent(new SafetySystemEventArgs(true));
            }
            //post status indicator update
            SendStatusIndicatorUpdateEvent("System Enabled",StatusIndicator.Colors.Green);
        }
        /// <summary>Post a SafetySystemEvent event when the system has been violated.</summary>
        /// <param name="Violator">Name of safety input that caused the safety system to be violated.</param>
        protected virtual void SendViolationEvent(string Violator) {
            if (SafetySystemEvent != null) {
                SafetySystemEvent(new SafetySystemEventArgs(false,false,true,Violator));
            }
            //post status indicator update
            SendStatusIndicatorUpdateEvent(Violator,StatusIndicator.Colors.Red);
        }
        ///<summary>Post a SafetySystemEvent event when the system has been violated.</summary>
        protected virtual void SendViolationEvent() {
            SendSafetyEvent(false, false, true, string.Empty);
            //post status indicator update
            SendStatusIndicatorUpdateEvent("System Violated",StatusIndicator.Colors.Red);
        }//end of SendViolationEvent()
        ///<summary>Post a SafetySystemEvent event when the air pressure is too low.</summary>
        protected virtual void SendAirPressureEvent() {
            if (SafetySystemEvent != null) {
                SafetySystemEvent(new SafetySystemEventArgs(true,true));
            }
        }//end of SendAirPressureEvent()
        /// <summary>Post a SafetySystemEvent event.</summary>
        /// <param name="SystemEnabled">Whether the system is enabled or not</param>
        /// <param name="AirPressureTooLow">Whether the air pressure was too low to enable</param>
        /// <param name="SystemViolated">Whether the system was violated while enabled</param>
        /// <param name="Violator">Name of safety input that caused the safety system to be violated</param>
        protected virtual void SendSafetyEvent(bool SystemEnabled, bool AirPressureTooLow, bool SystemViolated, string Violator) {
            if (SafetySystemEvent != null) {
                SafetySystemEvent(new SafetySystemEventArgs(SystemEnabled, AirPressureTooLow, SystemViolated, Violator));
            }
        }//end of SendSafetyEvent()
        /// <summary> Post a status indicator update event</summary>
        /// <param name="Description">Message describing current system status</param>
        /// <param name="Color">Indicator's new color</param>
        protected void SendStatusIndicatorUpdateEvent(string Description, StatusIndicator.Colors Color) {
            if(StatusIndicatorUpdateEvent != null) {
                StatusIndicatorUpdateEvent(new StatusIndicatorUpdateArgs(Description, Color));
            }
        }//end of SendStatusIndicatorUpdateEvent(string, StatusIndicator.Colors)
        /// <summary>Initial status indicator information for this Safety System</summary>
        public StatusIndicatorUpdateArgs UpdateInfo {
            // Always reports "Not Enabled" in red, whatever the current state, and builds a new
            // object on each call.
            get { return new StatusIndicatorUpdateArgs("Not Enabled", _name, StatusIndicator.Colors.Red); }
        }
    }//end of class SafetySystemBase

    ///<summary>Represents one system that contains a collection of safety inputs that can be enabled or disabled collectively.</summary>
    public class SafetySystem : SafetySystemBase, IStatusUpdater {
        //class fields
        private ItemList<InputPoint> _safetyInputs;
        private InputPoint _systemEnabled;
        private InputPoint _airPressure;
        private ItemList<OutputPoint> _doorLocks;
        private OutputPoint _enableMCR;
        private bool _lockDoorsOnEnable = true;
        /// <summary>Post an event for a change in the system's status.</summary>
        public event EnhancedEventHandler CancelEvent;
        /// <summary>Re-initializes a <see cref="SafetySystem"/> object.</summary>
        public SafetySystem() {
            _cancel = false;
        }//end of SafetySystem()
        /// <summary>Initializes a <see cref="SafetySystem"/> object with an air pressure hook up.</summary>
        /// <param name="Name">Name of Safety System</param>
        /// <param name="IsSlave">System will be treated as slave</param>
        /// <param name="SafetyInputs">An <see cref="ItemList">ItemList</see> of digital inputs that need to be kept make for the system to remain enabled.</param>
        /// <param name="SystemEnable">A digital input that represents whether the system is enabled or not.</param>
        /// <param name="AirPressure">A digital input that represents whether the Air Pressure is high enough.</param>
        public SafetySystem(string Name, bool IsSlave, ItemList<InputPoint> SafetyInputs, InputPoint SystemEnable, InputPoint AirPressure)
            : this() {
            _isSlave        = IsSlave;
            _name           = Name;
            _systemEnabled  = SystemEnable;
            _safetyInputs   = SafetyInputs;
            // SystemEnable must be non-null. Safety inputs are not watched yet; they are hooked
            // only when this input goes true.
            _systemEnabled.NewState += new UpdateIOPoint(_systemEnable_NewState);

            // Without an air input there is no air timer, and IsAirPressureOK reports true.
            if (AirPressure != null) {
                _airPressure = AirPressure;
                _airCheckTimer = new System.Timers.Timer(2000);
                _airCheckTimer.Elapsed += new ElapsedEventHandler(_airCheckTimer_Elapsed);
            }
            // These stay null unless a longer constructor sets them. With no MCR output,
            // SystemEnable returns without doing anything.
            _doorLocks      = null;
            _enableMCR      = null;
        }//end of SafetySystem(ItemList,InputPoint,InputPoint)
        /// <summary>Initializes a <see cref="SafetySystem"/> object with an air pressure hook up and door locks.</summary>
        ///<param name="Name">Name of Safety System</param>
        /// <param name="IsSlave">System will be treated as slave</param>
        /// <param name="SafetyInputs">An <see cref="ItemList">ItemList</see> of digital inputs that need to be kept on for the system to remain enabled.</param>
        /// <param name="SystemEnable">A Digital Input that represents whether the system is enabled or not.</param>
        /// <param name="AirPressure">A Digital Input that represents whether the Air Pressure is high enough.</param>
        /// <param name="DoorLocks">An <see cref="ItemList">ItemList</see> of <see cref="OutputPoint">Output Points</see> that lock the doors when they are turned on.</param>
        public SafetySystem(string Name, bool IsSlave, ItemList<InputPoint> SafetyInputs, InputPoint SystemEnable, InputPoint AirPressure, ItemList<OutputPoint> DoorLocks)
            : this(Name, IsSlave, SafetyInputs, SystemEnable, AirPressure) {
            _doorLocks = DoorLocks;
        }//end of SafetySystem(ItemList, IOPoint, IOPoint, ItemList)
        /// <summary>Initializes a <see cref="SafetySystem"/> object with an air pressure hook up, door locks, and manual master control hook up.</summary>
        /// <param name="Name">Name of Safety System</param>
        /// <param name="IsSlave">System will be treated as slave</param>
        /// <param name="SafetyInputs">An <see cref="ItemList">ItemList</see> of digital inputs that need to be kept on for the system to remain enabled.</param>
        /// <param name="SystemEnable">A Digital Input that represents whether the system is enabled or not.</param>
        /// <param name="AirPressure">A Digital Input that represents whether the Air Pressure is high enough.</param>
        /// <param name="DoorLocks">An <see cref="ItemList">ItemList</see> of <see cref="OutputPoint">Output Points</see> that lock the doors when they are turned on.</param>
        /// <param name="EnableMCR">A Digital Output that tells the Safety controller to enable this system.</param>
        /// <param name="DelayMCR">Time in milliseconds after enabling MCR to check if system is enabled.</param>
        public SafetySystem(string Name, bool IsSlave, ItemList<InputPoint> SafetyInputs, InputPoint SystemEnable, InputPoint AirPressure, ItemList<OutputPoint> DoorLocks, OutputPoint EnableMCR, int DelayMCR)
            : this(Name, IsSlave, SafetyInputs, SystemEnable, AirPressure) {
            _doorLocks = DoorLocks;
            _enableMCR = EnableMCR;
            _systemEnableTimer = new System.Timers.Timer(DelayMCR);
            _systemEnableTimer.Elapsed += new ElapsedEventHandler(_systemEnableTimer_Elapsed);
        }//end of SafetySystem(string,ItemList,IOPoint,IOPoint,ItemList,IOPoint,int)
        /// <summary>Unhooks/Hooks an an event handler onto/from the safety inputs and air pressure </summary>
        /// <param name="HookEvents">Hook/Unhook Events</param>
        protected void HookUnhookSafetyInputEvents(bool HookEvents) {
            if (HookEvents) {
                if (SafetyInputs != null) {
                    foreach (InputPoint i in _safetyInputs) {
                        i.NewState += new UpdateIOPoint(SafetyInput_NewState);
                    }
                }
                if (_airPressure != null) {
                    _airPressure.NewState += new UpdateIOPoint(_airPressure_NewState);
                }
            } else {
                if (SafetyInputs != null) {
                    foreach (InputPoint i in _safetyInputs) {
                        // Removing with a new delegate works because delegates compare equal by
                        // target and method. Removing one that is not attached does nothing.
                        i.NewState -= new UpdateIOPoint(SafetyInput_NewState);
                    }
                }
                if (_airPressure != null) {
                    _airPressure.NewState -= new UpdateIOPoint(_airPressure_NewState);
                }
            }
        }//end of HookUnhookSafetyInputEvents()
        /// <summary>Post a SafetySystemEvent event. </summary>
        protected override void SendEnableEvent() {
            base.SendEnableEvent();
        }//end of SendEnableEvent()
        /// <summary>Post a SafetySystemEvent event when the air pressure is too low. Also cancel the system.</summary>
        protected override void SendAirPressureEvent() {
            // Acts only when air is off while the system is enabled, so the timer check and rising
            // air edges otherwise do nothing. Inputs are unhooked first so that a later input drop
            // is not also reported as a violation.
            if (_airPressure.Off && _systemEnabled.State) {
                HookUnhookSafetyInputEvents(false);
                _cancel = true;
                base.SendAirPressureEvent();
                UnlockDoors();
            }            
        }//end of SendAirPressureEvent()
        /// <summary>Post a SafetySystemEvent event when the system has been violated</summary>
        /// <param name="Violator">Name of safety input that caused the safety system to be violated</param>
        protected override void SendViolationEvent(string Violator) {
            // Cancel is set and the doors unlocked before subscribers hear of the violation.
            _cancel = true;
            UnlockDoors();
            base.SendViolationEvent(Violator);
        }//end of SendViolationEvent(string)
        /// <summary>
        /// Runs on a thread-pool thread every DelayMCR ms after SystemEnable. The first tick finds
        /// the MCR output still on and turns it off, which makes a pulse one interval long. The
        /// next tick stops the timer, waits 250 ms and checks the enable input. With DelayMCR 500
        /// the output is on from 0 to about 500 ms, and the check runs near 1250 ms.
        /// </summary>
        void _systemEnableTimer_Elapsed(object sender, ElapsedEventArgs e) {
            if (_enableMCR.Off) {
                _systemEnableTimer.Stop();
                Thread.Sleep(250);

                if(!this._systemEnabled.On) {
                    string violator = GetViolatorName();

                    // This is reported as a violated, not-enabled event. " - Check Doors" is added
                    // only when door locks exist and the violator's name contains "Pressure". If
                    // no violator is found, the message ends after the colon.
                    SendSafetyEvent(false, false, true, "System Could Not Be Enabled: " + violator + (_doorLocks != null && violator.Contains("Pressure") ? " - Check Doors" : ""));
                }
            } else {
                _enableMCR.TurnOff();
            }
        }
        /// <summary>
        /// Every air edge goes through SendAirPressureEvent, which decides whether to act.
        /// </summary>
        void _airPressure_NewState(int address, bool state) {
            SendAirPressureEvent();
        }
        /// <summary>
        /// Stopping first makes this a single check 2 s after each enable.
        /// </summary>
        void _airCheckTimer_Elapsed(object sender, ElapsedEventArgs e) {
            _airCheckTimer.Stop();
            SendAirPressureEvent();
        }
        //Hooked up to _systemEnabled object passed in constructor
        void _systemEnable_NewState(int address, bool state) {
            // if system enabled, subscribe to the saftey inputs and send an enable event.
            if (state) {
                new TraceEntry("Enabling System", TraceLevel.Info, _name);
                // The inputs are hooked and cancel is cleared before the enable event goes out. A
                // falling enable input is not handled here, so handlers still hooked from an
                // earlier enable are removed before hooking again.
                HookUnhookSafetyInputEvents(false);
                HookUnhookSafetyInputEvents(true);
                _cancel = false;
                SendEnableEvent();
                if (_airCheckTimer != null) {
                    _airCheckTimer.Start();
                }
            }
        }//end of _systemEnable_NewState()
        //Hooked up to each item in _safetyInputs
        //args contains information on the safety input that lost power causing this system to be violated.
        void SafetyInput_NewState(int address, bool state) {
            // Every handler is removed on any state change, rising or falling. After this the
            // system ignores its safety inputs until the enable input goes true again. Only a
            // falling input whose address matches is reported.
            HookUnhookSafetyInputEvents(false); //unsubscribe to all events
            //if the safety input's state is low (0 0r false): send a violation event
            if (!state && this._safetyInputs != null) {
                foreach(InputPoint input in _safetyInputs) {
                    if(address == input.Address) {
                        SendViolationEvent(input.Name);
                        break;
                    }
                }
            }
        }//end of SafetyInput_NewState()        
        ///<summary>Enable the system. Lock the doors first (if hooked up).</summary>
        public void SystemEnable() {
            //Do not allow to enable if no manual master control IO hookup.
            if (_enableMCR == null) return;
            // The doors are locked before the MCR output goes on. The 250 ms sleep blocks the
            // calling thread.
            if (_lockDoorsOnEnable) {
                LockDoors();
                Thread.Sleep(250); //give time for the doors to be locked.
            }
            //enable safety controller system.
            _enableMCR.TurnOn();
            // _systemEnableTimer exists whenever _enableMCR is non-null, because only the
            // constructor taking EnableMCR sets either of them.
            _systemEnableTimer.Start();
        }//end of SystemEnable()
        ///<summary>Check if the system is enabled </summary>
        ///<returns>true if the system is enabled, false otherwise.</returns>
        public bool IsEnabled() {
            return _systemEnabled.State;
        }//end of IsEnabled()
        /// <summary>Check if air pressure is suffecient </summary>
        /// <returns>true if air pressure input is on. false otherwise.</returns>
        public bool IsAirPressureOK() {
            if(_airPressure == null) return true;
            return _airPressure.On;
        }//end of IsAirPressureOK()
        ///<summary>Check if any of the safety inputs have been violated.</summary>
        ///<returns>true if any safety input is violated, false otherwise.</returns>
        public bool IsViolated() {
            if (_safetyInputs == null) return false;
            // No violation is reported while the system is enabled, nor when there is no input
            // list, even if air is low.
            if (_systemEnabled.On)
                return false;
            foreach (InputPoint input in _safetyInputs) {
                if (!input.State) return true;
            }
            // Low air counts as a violation only after every safety input passes.
            if (_airPressure != null && _airPressure.Off) return true;
            return false;
        }//end of IsViolated()
        ///<summary>Return the name of the safety input that is violated. </summary>
        ///<remarks>Multiple safety inputs can be violated at the same time. 
        /// This function only returns the name of the first one found violated.</remarks>
        ///<returns>Name of the first safety input violated.</returns>
        public string GetViolatorName() {
            // Checks run in the same order as IsViolated, so the name is that of the first cause.
            // An empty string means none was found.
            if (_safetyInputs == null) return "";
            if (_systemEnabled.On)
                return "";
            foreach (InputPoint input in _safetyInputs) {
                if (!input.State) return input.Name;
            }
            if (_airPressure != null && _airPressure.Off) return _airPressure.Name;
            return "";
        }//end of GetViolatorName()
        ///<summary>Lock the doors hooked up to the output points passed in the constructor. </summary>
        ///<returns>true if successfuly activated the output points, false otherwise.</returns>
        public bool LockDoors() {
            if (_doorLocks != null) {
                foreach (OutputPoint door in _doorLocks) {
                    door.TurnOn();
                }
                // Returns true even for an empty list, and false only when no door locks were
                // given.
                return true;
            }
            return false;
        }//end of LockDoors()
        ///<summary>Unlock the doors hooked up to the output points passed in the constructor. </summary>
        public void UnlockDoors() {
            if (_doorLocks != null) {
                foreach (OutputPoint door in _doorLocks)
                    door.TurnOff();
            }
        }//end of UnlockDoors()
        private System.Timers.Timer _airCheckTimer;
        private bool _cancel;//check this to determine if the system has been disabled manually.
        private System.Timers.Timer _systemEnableTimer;
        private bool _isSlave;
        public ItemList<InputPoint> SafetyInputs { get { return _safetyInputs; } }
        public string Name { get { return _name; } }
        public bool IsSlave { get { return _isSlave; } }
        public ItemList<OutputPoint> DoorLocks { get { return _doorLocks; } }
        public InputPoint AirPressureOK { get { return _airPressure; } }
        public bool LockDoorsOnEnable { get { return _lockDoorsOnEnable; } set { _lockDoorsOnEnable = value; } }
        /// <summary>
        /// Allows access to underlaying system enable input 
        /// </summary>
        public InputPoint SystemEnabledInput { get { return _systemEnabled; } }
        ///<summary>Cancel the system.</summary>
        ///<remarks>Once this property is set to true, the system cannot be enabled again unless it is set to false.</remarks>
        public bool Cancel {
            get { return _cancel; }
            set {
                // Setting true is always accepted. Setting false is refused silently while the
                // enable input is off, a violation is found or air is low, and no CancelEvent is
                // raised then.
                if (_systemEnabled.Off && !value) return; //Do not allow to enable if !systemEnable
                if (IsViolated() && !value) return; //Do not allow to enable if the system is violated
                if (!IsAirPressureOK() && !value) return; //Do not allow to enable if air pressure is low
                _cancel = value;
                // Raised on every accepted set, even when the value does not change.
                if (CancelEvent != null) {
                    if (value == true) {
                        CancelEvent(new ErrorEventArgs(_name, "Cancel Pressed"));
                    } else {
                        CancelEvent(new EventParams(_name, "Enabled"));
                    }
                }
            }
        }//end Cancel
    }//end of class SafetySystem

    ///<summary>Class representing a manager for <see cref="SafetySystem"/> objects.</summary>
    /// he manager manages two outptus. One for the manual master control, and the other for the safety controller itself.
    ///It is ready when both the safety system and the manual master control are both enabled.
    public class SafetySystemManager : SafetySystemBase, IActionStatusUpdater, IStatusUpdater {
        /// <summary>Re-initialize a <see cref="SafetySystemManager"/> Object.</summary>
        /// <param name="SafetyInputs">An <see cref="ItemList">ItemList</see> of Estops that enable or disable all <see cref="SafetySystem"/>s.</param>
        /// <param name="SafetySystems">An <see cref="ItemList">ItemList</see> of <see cref="SafetySystem"/> objects.</param>
        /// <param name="EnableSystem">The <see cref="OutputPoint">OutputPoint</see> that enables or disables all of the passed in <see cref="SafetySystem"/> objects.</param>
        /// <param name="EnableMCR">The <see cref="OutputPoint">OutputPoint</see> that enables or disables the manual master control.</param>
        public SafetySystemManager(ItemList<InputPoint> SafetyInputs, ItemList<SafetySystem> SafetySystems, OutputPoint EnableSystem, OutputPoint EnableMCR) {
            // The name is fixed, so UpdateInfo always shows "Safety System".
            _name = "Safety System";
            _eStopInputs = SafetyInputs;
            _safetySystems = SafetySystems;
            _enableSystem = EnableSystem;
            _enableMCR = EnableMCR;

            // Both lists must be non-null, since foreach over null throws.
            foreach (InputPoint input in _eStopInputs) {
                input.NewState += new UpdateIOPoint(Estop_NewState);
            }
            foreach (SafetySystem system in _safetySystems) {
                system.SafetySystemEvent += new SafetySystemEventDelegate(ss_SafetySystemEvent);
            }
            _enableTimer = new System.Timers.Timer(50);
            _enableTimer.Elapsed += new ElapsedEventHandler(_enableTimer_Elapsed);
        }//end of SafetySystemManager()

        
        void ss_SafetySystemEvent(SafetySystemEventArgs e) {
            int notEnabledCount = 0;
            foreach (SafetySystem safetySystem in _safetySystems) {
                if (!safetySystem.IsEnabled()) notEnabledCount++;
            }
            // Equality means none is enabled.
            // An empty list also takes this branch, since 0 equals 0.
            if (notEnabledCount == _safetySystems.Count) {
                SendViolationEvent();
                return;
            }

            // Each non-slave that is not enabled makes its own SendViolationEvent call, so one
            // incoming event can cause several. A slave that is not enabled only turns the
            // indicator yellow.
            foreach (SafetySystem safetySystem in _safetySystems) {
                if (!safetySystem.IsEnabled() && !safetySystem.IsSlave) {
                    SendViolationEvent();
                }
                else if (safetySystem.IsSlave && !safetySystem.IsEnabled()) {
                    SendStatusIndicatorUpdateEvent(safetySystem.Name + " Not Enabled",StatusIndicator.Colors.Yellow);
                }
            }
        }//end of ss_SafetySystemEvent()
        ///<summary>Cancel all of the <see cref="SafetySystem"/> objects passed into the constructor.</summary>
        public void Cancel() {
            foreach (SafetySystem system in _safetySystems) {
                system.Cancel = true;
            }
        }//end of Cancel()


        /// <summary>
        /// A true e-stop state means the e-stop is pulled, matching the check in EnableSystem.
        /// Every true state cancels all systems, whatever the address.
        /// </summary>
        void Estop_NewState(int address, bool state) {
            if (state) {
                foreach (InputPoint input in _eStopInputs) {
                    if (input.Address == address) {
                        SendViolationEvent();
                    }
                }
                Cancel();
            }
        }//end of Estop_NewState()
        /// <summary>
        /// Runs every 50 ms after EnableSystem resets _enablePulses to 0. The counter is raised
        /// before the test, so ticks 1 to 3 toggle the enable output and tick 4 ends the sequence.
        /// Starting from off, the output is on at 50 ms, off at 100, on at 150 and forced off at
        /// 200. The systems are checked after a further 200 ms.
        /// </summary>
        void _enableTimer_Elapsed(object sender, ElapsedEventArgs e) {
            _enablePulses++;
            if (_enablePulses < 4) {
                if (this._enableSystem.Off) {
                    _enableSystem.On = true;
                } else {
                    _enableSystem.On = false;
                }
            } else {
                _enableTimer.Stop();
                _enableSystem.On = false;
                System.Threading.Thread.Sleep(200);
                // Only a non-slave system can stop the enable event here; a slave that stayed off
                // is ignored.
                foreach (SafetySystem ss in _safetySystems) {
                    if (!ss.IsEnabled() && !ss.IsSlave) {
                        SendViolationEvent();
                        return;
                    }
                }
                SendEnableEvent();
            }
        }//end of _enableTimer_Elapsed()
        ///<summary>Enable all of the <see cref="SafetySystem"/> objects passed into the constructor and the <see cref="OutputPoint">OutputPoint</see> passed in.</summary>
        ///<returns>true if all of the safety inputs are ON, false otherwise.</returns>
        public bool EnableSystem() {
            // The MCR output is turned on before the checks and stays on even when this method
            // returns false.
            _enableMCR.On = true;
            foreach (InputPoint input in _eStopInputs) {
                if (input.State) return false; //an estop is pulled.
            }
            int enabledCount = 0;
            foreach (SafetySystem system in _safetySystems) {
                // A violated slave does not block enabling. IsViolated is false for a system that
                // is already enabled.
                if (system.IsViolated() && !system.IsSlave) {
                    return false;
                }
                if (system.IsEnabled()) enabledCount++;
            }
            // Nothing needs pulsing when all systems are already enabled. An empty list also
            // returns true here.
            if (enabledCount == _safetySystems.Count) {
                return true;
            }
            _enablePulses = 0;
            _enableTimer.Start();
            // True here means the pulse sequence has started, not that the systems are enabled.
            // The outcome arrives later as events.
            return true;
        }//end of EnableSystem()
        private ItemList<InputPoint> _eStopInputs;
        private ItemList<SafetySystem> _safetySystems;
        private OutputPoint _enableSystem;
        private OutputPoint _enableMCR;
        private System.Timers.Timer _enableTimer;
        private int _enablePulses;
        public ItemList<InputPoint> EStopInputs { get { return _eStopInputs; } }
        public ItemList<SafetySystem> SafetySystems { get { return _safetySystems; } }

        #region IActionStatusUpdater Members
        /// <summary>
        /// The result is discarded, so failures surface only through events.
        /// </summary>
        public void StatusUpdateAction() {
            EnableSystem();
        }
        #endregion
    }//end of Safety System Manager

    ///<summary>Information passed with a SafetySystemEvent.</summary>
    public class SafetySystemEventArgs {
        /// <summary>
        /// Set once by the constructor and exposed read-only.
        /// </summary>
        private bool _airPressureTooLow;
        private bool _systemEnabled;
        private bool _systemViolated;
        private string _violator;
        /// <param name="SystemEnabled">Whether the system is enabled or not</param>
        public SafetySystemEventArgs(bool SystemEnabled)
            : this(SystemEnabled, false) {
        }
        /// <param name="SystemEnabled">Whether the system is enabled or not</param>
        /// <param name="AirPressureTooLow">Whether the air pressure was too low to enable</param>
        public SafetySystemEventArgs(bool SystemEnabled, bool AirPressureTooLow)
            : this(SystemEnabled, AirPressureTooLow, false, string.Empty) {
        }
        /// <param name="SystemEnabled">Whether the system is enabled or not</param>
        /// <param name="SystemViolated">Whether the system was violated while enabled</param>
        /// <param name="Violator">Name of safety input that caused the safety system to be violated</param>
        public SafetySystemEventArgs(bool SystemEnabled, bool SystemViolated, string Violator)
            : this(SystemEnabled, false, SystemViolated, Violator) {
        }
        /// <param name="SystemEnabled">Whether the system is enabled or not</param>
        /// <param name="AirPressureTooLow">Whether the air pressure was too low to enable</param>
        /// <param name="SystemViolated">Whether the system was violated while enabled</param>
        /// <param name="Violator">Name of safety input that caused the safety system to be violated</param>
        public SafetySystemEventArgs(bool SystemEnabled, bool AirPressureTooLow, bool SystemViolated, string Violator) {
            _systemEnabled = SystemEnabled;
            _airPressureTooLow = AirPressureTooLow;
            _systemViolated = SystemViolated;
            _violator = Violator;
        }
        public bool AirPressureTooLow { get { return _airPressureTooLow; } }
        public bool SystemEnabled { get { return _systemEnabled; } }
        public bool SystemViolated { get { return _systemViolated; } }
        public string Violator { get { return _violator; } }
    }//end of class SafetySystemEventArgs
}//end of namespace ZalraRex
