/*
 * Drives a label applicator. Public methods start worker sequences that initialise the machine,
 * find and acquire labels from the tape, reject marked labels, clamp the product, write an RFID
 * tag and release the product. Each sequence is an iterator that points a Current field (program,
 * cylinder or axis) at a device and then yields a WaitFor. The matching start function reads that
 * field, subscribes a completion handler and starts the device; the handler records any error and
 * calls SetMRE. Reject marks seen during acquisition pass through a queue, so a label's reject
 * decision arrives after later acquisitions. Errors force the Fault state and shut off vacuum,
 * puff and clamp.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ZalraRex;
using TrioControllerDriver;
using ApplicatorReaderInterface;
using System.Diagnostics;
using YamahaControllerDriver;
using GardeLin.Properties;
using CALVENEX = ApplicatorReaderInterface.CALVENEX;
namespace GardeLin
{
	/// <summary>
	/// Implements IStatusUpdater through StatusIndicatorUpdateEvent and UpdateInfo. Writing the
	/// State property is the only path that raises the indicator event, so code that assigns
	/// _currentState directly leaves the indicator unchanged.
	/// </summary>
	public class StateMachineLabelApplicator: StateMachine, IStatusUpdater
	{
		/// <summary>
		/// This output is never switched in this class; it is only handed out through
		/// BarcodeReaderTrigger.
		/// </summary>
		private OutputPoint _barcodeReaderTrigger;
		
		#region Device Objects
		//Aircylinders
		private StateMachineAirCylinder _stateMachineAirCylinderTensionRollerLift;
		private StateMachineAirCylinder _stateMachineAirCylinderTensionLockPadLift;
		private StateMachineAirCylinder _stateMachineAirCylinderLabelApplyVertical;
		private StateMachineAirCylinder _stateMachineAirCylinderTapeClampPad;
		/// <summary>
		/// Cylinder that the next WaitForAirCylinderSM acts on. A sequence sets this field and its
		/// IntendedMotion before yielding that wait, and Cleanup detaches the handler from whatever
		/// cylinder it points at.
		/// </summary>
		private StateMachineAirCylinder _stateMachineAirCylinderCurrent;
		
		//Hold Down Air Cylinders
		private StateMachineProductHoldDown _stateMachineProductHoldDown;
		
		//Vacuums
		private IVacuumAndPuff _vacuumPuffLabelApplication;
		
		//Motion Axis
		private IMotionAxis _motionAxisLabelApplicator;
		private IMotionAxis _motionAxisTapePositioner;
		/// <summary>
		/// Axis that the next WaitForAxisHome homes. It is set by StateMachineInit before each home
		/// wait.
		/// </summary>
		private IMotionAxis _motionAxisCurrent;
		

		//Programs
		private ITrioProgram _programFindRegistrationMark;
		private ITrioProgram _programPrepareToAdvance;
		private ITrioProgram _programAcquireLabel;
		private ITrioProgram _programTakeupReel;
		private ITrioProgram _programApplyLabel;
		private ITrioProgram _programClampProduct;
		private ITrioProgram _programAuto;
		/// <summary>
		/// Program that StartProgram runs next. Every program sequence assigns it right before
		/// yielding WaitForProgramComplete, and Cleanup detaches from it.
		/// </summary>
		private ITrioProgram _programCurrent;
		private ITrioProgram _programRejectLabel;
		private ITrioProgram _programSystemEnable;
		private ITrioProgram _programClear;
		
		//Inputs
		private InputPoint _inputTakeUpReel;
		private InputPoint _inputRejectMark;
		private InputPoint _inputIndexMark;
		
		//Reader
		private RFIDTagManager _rfidReader;

		//Counters
		private Counter _counterProductionGood;
		private Counter _counterShiftGood;
		private Counter _counterProductionBad;
		private Counter _counterShiftBad;
		/// <summary>
		/// Backing field of LabelNotFound. The program completion handler sets it when a program
		/// error carries the label-not-found text, and Start sets it after the initial reject.
		/// </summary>
		private bool _registrationNotFound;
		/// <summary>
		/// Decision for the label now on the applicator, taken from the head of the reject queue
		/// after each acquire. When true, ThreadFindAndAquireLabel sends the label to the reject
		/// program instead of keeping it.
		/// </summary>
		private bool _rejectCurrentLabel;
		private States _currentState;

		#endregion
		//Store stored state machine properties i.e. Status for UI
		//Operator Status etc
		#region State Machine Properties
		private StatusUpdate _operatorStatus;
		/// <summary>
		/// Attempt budget for ThreadFindAndAquireLabel. Zero means use RetriesRegistrationFindMin,
		/// and the first call overwrites the zero, so later calls keep that value until Start sets
		/// the field again.
		/// </summary>
		private int _findLabelIterationLimit;
		/// <summary>
		/// True only after a completed init and label threading. Start reruns the whole init when
		/// this is false, and OnError clears it on a safety or air pressure problem.
		/// </summary>
		private bool _initialized;
		/// <summary>
		/// FIFO of reject flags, one per acquired label. Start seeds it with two true entries, so
		/// the flag read after an acquire belongs to an earlier label rather than the one just
		/// acquired.
		/// </summary>
		private Queue<bool> _queueRejectMark;
		/// <summary>
		/// Latched by the reject mark input while the acquire program runs. It is cleared before
		/// each acquire and each find, then pushed onto the reject queue.
		/// </summary>
		private bool _rejectMark;
		#endregion
		//Store state defines here
		#region State Machine Defines
		public enum States : int
		{
			Initializing = 0x0102,
			Running = 0x0200,
			Locating = 0x0300,
			Stopped = 0x0401,
			Ready = 0x0503,
			Fault = 0x0601,
			Setup = 0x0703
		}
		#endregion
		//Store Wait For objects 
		#region State Machine Process Waits
		private WaitFor WaitForAirCylinderSM;
		private WaitFor WaitForAxisMotion;
		private WaitFor WaitForAxisHome;
		private WaitFor WaitForProgramComplete;
		private WaitFor WaitForHoldDownComplete;
		private WaitFor WaitForRFIDWriteComplete;
		private WaitFor WaitForRFIDReadComplete;
		private WaitFor WaitForTakeUpReelNoSlack;
		private WaitFor WaitForSystemEnabled;
		#endregion

		#region Status Data
		/// <summary>
		/// Holds the derived value computed in the LabelApplyPosition setter, not the raw value
		/// that was assigned.
		/// </summary>
		private double _labelApplyPosition;
		#endregion

		/// <summary>
		/// Takes inputs, outputs, cylinders, vacuum, axes and program callers from IOSystem using
		/// point names from Settings. It then builds the WaitFor helpers, counters and reject
		/// queue, and fills the fixed fields of the next RFID tag. The reject mark and product
		/// clamp inputs are subscribed here for the object's lifetime.
		/// </summary>
		public StateMachineLabelApplicator(string Name, SafetySystem Safety, IOContainer IOSystem, RFIDTagManager RFIDReader)
		{
			//Has to be first thing due to property that updates status indicator
			_currentState = States.Stopped;
			// Starting at true means no label counts as good before the reject queue supplies a
			// decision.
			_rejectCurrentLabel = true;	// keep track of any bad marks or stripped tags
			
			_name = Name;
			_safetyManager = Safety;
			
			_operatorStatus = new StatusUpdate();
			
			#region I/O Setup
			//Inputs
			_inputTakeUpReel = IOSystem.GetInput(Settings.Default.InputDereelerSlackDetection);
			_inputRejectMark = IOSystem.GetInput(Settings.Default.InputRejectID);
			// Subscribed once and not removed in Cleanup. The handler only latches _rejectMark,
			// which StateMachineAcquireLabel reads after the acquire program.
			_inputRejectMark.NowOn += _inputRejectMark_NowOn;
			_inputIndexMark = IOSystem.GetInput(Settings.Default.InputTargetID);
			// this input monitors any mark scanned during label acquisition and will throw a fault if the target sensor doesn't see correct number of edges
			IOSystem.GetInput(Settings.Default.InputProductClamp1Retracted).NowOff += ProductClampRetracted_NowOff;
			
			//Outputs
			_barcodeReaderTrigger = IOSystem.GetOutput(Settings.Default.OutputBarcodeReaderTrigger);
			#endregion

			#region I/O Group Setup - Air Cylinders, Vacuums
			//Hold Down Air Cylinders
			_stateMachineProductHoldDown = new StateMachineProductHoldDown
				(
					"Product Hold Down",
					Safety,
					IOSystem
				);
			
			//Tension Roller Lift Air Cylinder
			_stateMachineAirCylinderTensionRollerLift = new StateMachineAirCylinder
				(
					"Tension Roller Lift",
					IOSystem.GetInput(Settings.Default.InputTensionRollerLiftExtended),
					IOSystem.GetInput(Settings.Default.InputTensionRollerLiftRetracted) ,
					(OutputPoint)null,
					IOSystem.GetOutput(Settings.Default.OutputTensionRollerLiftRetract) ,
					Settings.Default.TimeoutAirCylinderMotionMS,
					Settings.Default.DelayAirCyliderSettleMS,
					Safety
				);
			
			//Tension Roller Lock 
			_stateMachineAirCylinderTensionLockPadLift = new StateMachineAirCylinder
				(
					"Tension Lock Pad Lift",
					IOSystem.GetInput(Settings.Default.InputTensionLockPadLiftExtended),
					IOSystem.GetInput(Settings.Default.InputTensionLockPadLiftRetracted) ,
					(OutputPoint)null,
					IOSystem.GetOutput(Settings.Default.OutputTensionLockPadLiftRetract) ,
					Settings.Default.TimeoutAirCylinderMotionMS,
					Settings.Default.DelayAirCyliderSettleMS,
					Safety
				);
			
			//Tape Clamp Pad
			_stateMachineAirCylinderTapeClampPad = new StateMachineAirCylinder
				(
					"Tape Clamp Pad",
					IOSystem.GetInput(Settings.Default.InputTapeClampPadExtended),
					IOSystem.GetInput(Settings.Default.InputTapeClampPadRetracted) ,
					IOSystem.GetOutput(Settings.Default.OutputTapeClampPadExtend),
					Settings.Default.TimeoutAirCylinderMotionMS,
					Settings.Default.DelayAirCyliderSettleMS,
					Safety
				);
			
			//Label Apply Vertical
			_stateMachineAirCylinderLabelApplyVertical = new StateMachineAirCylinder
				(
					"Label Apply Vertical",
					IOSystem.GetInput(Settings.Default.InputLabelApplyVerticalExtended),
					IOSystem.GetInput(Settings.Default.InputLabelApplyVerticalRetracted) ,
					IOSystem.GetInput(Settings.Default.InputLabelApplyVerticalMid),
					IOSystem.GetOutput(Settings.Default.OutputLabelApplyVerticalExtend) ,
					null,
					Settings.Default.TimeoutAirCylinderMotionMS,
					Settings.Default.DelayAirCyliderSettleMS,
					Safety
				);
			
			// Gives the Current cylinder a real device before any sequence runs, because Cleanup
			// dereferences it.
			_stateMachineAirCylinderCurrent = _stateMachineAirCylinderLabelApplyVertical;
			
			//Vacuums
			//Label Application Vacuum Puffer
			_vacuumPuffLabelApplication = new VacuumAndPuff
				(
					new Puffer
					(
						"Label Application Puff",
						IOSystem.GetOutput(Settings.Default.OutputLabelApplicationPuffOn)
					),
					"Label Application Vaccuum",
					IOSystem.GetInput(Settings.Default.InputLabelApplicationVacuumOn),
					IOSystem.GetOutput(Settings.Default.OutputLabelApplicationVacuumOn)
				);
			
			_rfidReader = RFIDReader;
			
			#endregion

			#region Device Setup - Axes, Programs
			//Motion Setup
			//Axes
			_motionAxisLabelApplicator = IOSystem.LabelApplicationAxis;
			_motionAxisTapePositioner = IOSystem.TapePositioningAxis;
			
			//Program Callers
			_programAcquireLabel = IOSystem.AcquireLabelPG;
			_programFindRegistrationMark = IOSystem.FindFirstRegistrationMarkPG;
			_programTakeupReel = IOSystem.TakeUpReelPG;
			_programAuto = IOSystem.AutoModePG;
			_programPrepareToAdvance = IOSystem.PrepareToAcquireLabelPG;
			_programApplyLabel = IOSystem.ApplyLabelPG;
			_programClampProduct = IOSystem.ClampProductPG;
			_programRejectLabel = IOSystem.RejectLabelPG;
			_programSystemEnable = IOSystem.SystemEnablePG;
			_programClear = IOSystem.ClearPG;
			
			#endregion
			
			#region WaitFor Objects
			//Cylinder Wait Helper
			WaitForAirCylinderSM = 
				new WaitFor(StartMoveAirCylinderSM);
			
			//Home Wait Helper
			WaitForAxisHome =
				new WaitFor(StartAxisHome);
			
			//Program Wait Helper
			WaitForProgramComplete = 
				new WaitFor(StartProgram);
			
			WaitForHoldDownComplete = 
				new WaitFor(StartHoldDown);
			
			WaitForRFIDWriteComplete =
				new WaitFor(StartRFIDWrite);

			WaitForRFIDReadComplete =
				new WaitFor(StartRFIDRead);
			
			WaitForTakeUpReelNoSlack =
				new WaitFor(StartTakeUpReelNoSlack);
			
			WaitForSystemEnabled =
				new WaitFor(StartSystemEnable);
			
			#endregion
			
			#region State Machine Setup
			_stateMachineAirCylinderCurrent = _stateMachineAirCylinderLabelApplyVertical;
			
			// Cleanup also dereferences the axis and program Current fields, so they start out
			// pointing at real devices.
			_motionAxisCurrent = _motionAxisLabelApplicator;
			_programCurrent = _programTakeupReel;
			#endregion
			
			#region Production Related Setup - Counters etc
			_counterProductionBad = new Counter("Failed For Batch");
			_counterProductionGood = new Counter("Passed For Batch");
			_counterShiftBad = new Counter("Failed For Shift");
			_counterShiftGood = new Counter("Passed For Shift");
			#endregion
			
			// The queue is empty until Start seeds it. Dequeuing from an empty queue yields true,
			// which means reject.
			_queueRejectMark = new Queue<bool>();
			#region RFID Setup
			//Setup Location Indipendendent Settings
			_rfidReader.NextTag.AFICode = (CALVENEX.AFICode)Settings.Default.RFID_EPC_AFI;
			_rfidReader.NextTag.MfrCode = (CALVENEX.ManufacturerCode)Settings.Default.RFID_EPC_MfrCode;
			_rfidReader.NextTag.FilterType = (CALVENEX.FilterTypeCode)Settings.Default.RFID_EPC_FilterValue;
			_rfidReader.NextTag.Plant = (CALVENEX.PlantCode)Settings.Default.RFID_EPC_PlantCode;
			_rfidReader.NextTag.StationId = (UInt32)Settings.Default.RFID_EPC_StationId;
			// Set once at construction and not refreshed anywhere in this class.
			_rfidReader.NextTag.MfrDate = DateTime.Now;
			
			//Updated at acquire based on current time
			_rfidReader.NextTag.Shift = ShiftManager.GetShiftFromCurrentTime();
			
			_rfidReader.NextTag.SerialNumber = 1; //Start with 1 instead of zero
			#endregion
			// The indicator shows Not Ready until an apply cycle reaches its Ready point.
			_operatorStatus.RaiseStatus("Not Ready", StatusIndicator.Colors.Yellow);
		}
		
		/// <summary>
		/// Each public action hands its starter to StartSMTask and returns without waiting. Results
		/// arrive later through the base class complete, status and error events.
		/// </summary>
		public void FindFirstLabel()
		{
			StartSMTask(StarterThreadFindFirstLabel);
		}
		
		public void ClampAndApply()
		{
			StartSMTask(StarterThreadClampAndApply);
		}
		
		public void AcquireAndApplyLabel()
		{
			StartSMTask(StarterThreadAcquireAndApplyLabel);
		}

		public void Init()
		{
			StartSMTask(StarterThreadInit);
		}

		/// <summary>
		/// Writes the next tag on its own, with no clamp, database log, counter update or serial
		/// number increment.
		/// </summary>
		public void WriteReadTag()
		{
			StartSMTask(StarterThreadWriteReadTag);
		}

		/// <summary>
		/// A nonzero limit overrides the registration retry count used by ThreadFindAndAquireLabel.
		/// A limit equal to RetriesRegistrationFindMin raises the label-not-found error; any other
		/// limit raises the label-not-acquired error.
		/// </summary>
		public void Start(int FindLabelIterationLimit)
		{
			_findLabelIterationLimit = FindLabelIterationLimit;
			StartSMTask(StarterThreadStart);
		}
		
		/// <summary>
		/// Zero makes ThreadFindAndAquireLabel fall back to RetriesRegistrationFindMin.
		/// </summary>
		public void Start()
		{
			_findLabelIterationLimit = 0;
			StartSMTask(StarterThreadStart);

		}
		
		/// <summary>
		/// Setting Stopped through State updates the indicator. The running sequences poll
		/// CheckStoppedState between steps and end themselves there.
		/// </summary>
		public bool Stop()
		{
			State = States.Stopped;
			
			new TraceEntry("Stopped Called", TraceLevel.Info, Name);
			if(_inProcess)
			{
				new TraceEntry("Clearing In Process Program", TraceLevel.Info, Name);
				// A sequence is in progress, so the clear program is run and false is returned.
				// The product clamp output is left as it is in that case.
				_programClear.Run();
				return false;
			}
			// Idle path: the clamp 1 extend output is switched off and true is returned.
			_stateMachineProductHoldDown.ProductClamp1SM.ExtendOutput.TurnOff();
			return true;
		}

		#region Starters
		private void StarterThreadInit(object data)
		{
			_safetyManager.Cancel = false;
			//Force execution of state machine init
			//Make sure Init occurs before thread ends
			// Only an init sequence that completed marks the machine initialized.
			_initialized = CallStateMachine(StateMachineInit, true);
		}
		
		/// <summary>
		/// Full start. It enables the safety system if needed, runs init and label threading when
		/// the machine is not initialized or holds no label, then enters the acquire and apply
		/// cycle.
		/// </summary>
		private void StarterThreadStart(object data)
		{
			_safetyManager.Cancel = false;
			
			if(!_safetyManager.IsEnabled())
			{
				// With the safety system down, nothing about the tape is trusted. The queue is
				// emptied, the current label is marked for reject and a full init is forced below.
				_queueRejectMark.Clear();
				RejectCurrentLabel = true;
				_initialized = false;
				// The first safety input found off ends the start with an error naming that input,
				// and the enable program is not run.
				foreach(InputPoint input in _safetyManager.SafetyInputs)
				{
					if(input.Off)
					{
						//Logic input not high - violation
						//Raise violation event
						this.RaiseErrorEvent("Safety System Cannot be Enabled - Check: " + input.Name);
						return;
					}
				}

				//Go to safety system enable
				_programSystemEnable.Run();
				//Guard this - for some reason auto apply was running
				//before safety system was turned on.
				System.Threading.Thread.Sleep(3000);
				// Enable is checked once after the fixed 3 second wait; there is no retry.
				if(!_safetyManager.IsEnabled())
				{
					//failed - stop let user run again
					this.RaiseErrorEvent("Safety System Could Not be Enabled");
					return;
				}
			}
			//Safety system cleared
			//Just continue execution
			StateMachineLabelApplicator.States s = _currentState;
			// s keeps the state from before StateMachineInit switches to Initializing, and it is
			// restored afterwards so the Running or Setup mode chosen by the caller survives. This
			// block runs when init is needed or when vacuum does not hold a label.
			if(!_initialized || !CheckLabelApplicatorVacuum())
			{
				if(!_initialized)
				{
					//init from not initialized state
					_queueRejectMark.Clear();
					RejectCurrentLabel = true;
					if(!CallStateMachine(StateMachineInit)) return;
					if(!CallStateMachine(StateMachineRejectLabel)) return;
					// Trace of the seed: the queue becomes [T,T]. The next acquire pushes its mark
					// m1 to give [T,T,m1], then dequeues T, so that label is rejected. Each later
					// acquire keeps three entries queued before the dequeue.
					EnqueueRejectQueue(true);//First label still on applicator
					EnqueueRejectQueue(true);//second label is 'rejected'
					LabelNotFound = true;
					_initialized = true;
					State = s;
					// Index mark input off: the tape is first run to a registration mark, then two
					// acquire and reject pairs clear the labels. Input on: the find is skipped and
					// only the two pairs run.
					if(_inputIndexMark.Off)
					{
						if(!CallStateMachine(StateMachineFindFirstLabel)) return;
						if(!CallStateMachine(StateMachineAcquireLabel)) return;
						if(!CallStateMachine(StateMachineRejectLabel)) return;

						//Thread find acquire
						if(!CallStateMachine(StateMachineAcquireLabel)) return;
						if(!CallStateMachine(StateMachineRejectLabel)) return;
						//Fall through to apply
					}
					else
					{
						//If in position to add has passed index mark
						//Acquire labels 1 and 2
						if(!CallStateMachine(StateMachineAcquireLabel)) return;
						if(!CallStateMachine(StateMachineRejectLabel)) return;
						if(!CallStateMachine(StateMachineAcquireLabel)) return;
						if(!CallStateMachine(StateMachineRejectLabel)) return;
						//Fall through to further aquire and apply
					}
					//Getting here means this label not acquired -
					//3rd label will be a 'reject' and the 2nd is next to be applied
				}

				//thread aquire an apply
				if(!ThreadFindAndAquireLabel()) return;
				//Fall through to start again, looks like first run
			}
			//Safety system enabled and already initialized - can enter apply loop again with no init
			StarterThreadAcquireAndApplyLabel(null);
		}
		
		/// <summary>
		/// Returns true when a usable label is on the applicator. It returns false after a stop,
		/// after a failed sub-sequence, or after the attempt budget is spent, in which case an
		/// error has been raised.
		/// </summary>
		private bool ThreadFindAndAquireLabel()
		{
			// When RequireVacuumAtLabelAcquire is off, CheckLabelApplicatorVacuum always returns
			// true, so this method returns at once without acquiring.
			if(CheckLabelApplicatorVacuum()) return true;
				
			// Saved so that it can be put back after the not-found error, because RaiseErrorEvent
			// switches the state to Fault.
			StateMachineLabelApplicator.States s = this.State;
			new TraceEntry("Calling ThreadFindAndAquireLabel", TraceLevel.Info, Name);
			
			if(CheckStoppedState()) return false;
			
			#region Initial Find Label
			// The replacement is stored in the field, so it persists for later calls.
			if(_findLabelIterationLimit == 0) _findLabelIterationLimit = Settings.Default.RetriesRegistrationFindMin;
			
			Int32 Loop = 0;	
			//loop until find label or fail
			do
			{
				//Attempt acquire
				if(CheckStoppedState()) return false;
				
				if(!CallStateMachine(StateMachineAcquireLabel)) return false;
				
				if(CheckStoppedState()) return false;
				
				// A label is kept only when vacuum holds it and the queued decision does not
				// reject it; otherwise it is rejected and the attempt is counted. Example with a
				// limit of 3: three rejected attempts take Loop to 1, 2 and 3, and the loop exits.
				if(!CheckLabelApplicatorVacuum() || RejectCurrentLabel)
				{
					//caclled enter reject until reg found
					if(!CallStateMachine(StateMachineRejectLabel)) return false;

					if(CheckStoppedState()) return false;
					
					Loop++;
					new TraceEntry(string.Format("Loop {0} of ThreadFindAndAquireLabel: AcquireLabel", Loop), TraceLevel.Info, Name);
				}
				else
				{
					new TraceEntry("Exiting ThreadFindAndAquireLabel: true", TraceLevel.Info, Name);
					return true;
				}
				
				//break and stop - 
				//only exits this loop when the needed max iterations has been exceeded
				//or the label has been found i.e. return true
			}while(Loop < _findLabelIterationLimit);
			
			if(Loop >= _findLabelIterationLimit)
			{
				// Only the default budget is reported as a missing registration mark, and only
				// that branch restores the saved state.
				if(_findLabelIterationLimit == Settings.Default.RetriesRegistrationFindMin)
				{
					//Assume failed to find label
					RaiseErrorEvent(Settings.Default.ErrorTextLabelNotFound);
					this.State = s; //This can be overwritten by the error event
				}
				else
				{
					RaiseErrorEvent(Settings.Default.ErrorTextLabelNotAcquired);
				}
				return false;
			}
			new TraceEntry("Exiting ThreadFindAndAquireLabel: true2", TraceLevel.Info, Name);
			return true;
			#endregion
		}
		
		/// <summary>
		/// One apply cycle: make sure a label is held, then work according to the current state.
		/// Running clamps the product and writes and checks the tag; Setup runs the vacuum
		/// placement test. Afterwards it releases the product, acquires the next label and raises
		/// complete. In any other state only the status, release and next acquire run.
		/// </summary>
		private void StarterThreadAcquireAndApplyLabel(object data)
		{
			#region Acquire
			bool bError = false;
			
			if(!CheckLabelApplicatorVacuum())
			{
				if(!ThreadFindAndAquireLabel()) return;
			}

			// The indicator turns green once a label is held and the product can be handled.
			_operatorStatus.RaiseStatus("Ready", StatusIndicator.Colors.Green);
			#endregion

			#region Apply
			//clamp product here
			//the rfid lag in the product is now under the applicator
			//now is a good time to write to the tag because the PLC is
			//waiting for a triiger from the scanners to apply
			
			if(_currentState == States.Running)
			{
				// Running mode: clamp the product, then write, log and verify the tag, update the
				// counters and reject on a compare failure.
				if(!CallStateMachine(StateMachineClampProduct))return;
				
				if(CheckStoppedState()) return;
				#region Write RFID
				
				//Check shift number - reset serial number in new shift
				UInt32 Shift = ShiftManager.GetShiftFromCurrentTime();
				// Shift change example: NextTag.Shift is 1 and the current shift is 2, so serial
				// numbers are reset, the shift is set to 2 and both shift counters go to zero. The
				// batch counters keep counting.
				if(_rfidReader.NextTag.Shift != Shift)
				{
					new TraceEntry("Reset Tag Serial Numbers and set shift to: " + Shift.ToString(), TraceLevel.Info, Name);
					_rfidReader.NextTag.ResetSerialNumber();
					_rfidReader.NextTag.Shift = Shift;
					_counterShiftGood.CurrentCount = 0;
					_counterShiftBad.CurrentCount = 0;
				}
				
				//attempt to write
				if(!_rfidReader.WriteNextTag())
				{
					// A failed write is only traced. The cycle goes on, and the tag comparison
					// below decides good or bad.
					new TraceEntry(string.Format("Tag Write/Read Error: {0}", _rfidReader.StatusMsg), TraceLevel.Info, Name);
				}
				// The status event carries the tag text as it stood before the serial number
				// increment below.
				this.RaiseStatusEvent("Tag Data:" + _rfidReader.NextTag.ToString());
				
				//Log in database
				Database.LogTagEvent(_rfidReader.NextTag.ToString(),
				                     _rfidReader.StatusMsg,
				                     "",
				                     _rfidReader.ReaderCtrl.WriteAttempts,
				                     _rfidReader.ProcessTime_Write_ms,
				                     _rfidReader.ProcessTime_Read_ms,
				                     DateTime.Now);
				
				new TraceEntry(string.Format("Logging Tag Info: Status: {0} WriteAttempts: {1} ReadTime: {2} WriteTime: {3}"
				                             ,_rfidReader.StatusMsg
				                             ,_rfidReader.ReaderCtrl.WriteAttempts
				                             ,_rfidReader.ProcessTime_Write_ms
				                             ,_rfidReader.ProcessTime_Read_ms
				                            ),
				               TraceLevel.Info, Name);
				
				//Update counters
				new TraceEntry("Incrementing Tag Serial Number", TraceLevel.Info, Name);
				// Incremented after every write attempt, successful or not, so each cycle uses a
				// new serial number.
				_rfidReader.NextTag.IncrementSerialNumber();
				
				new TraceEntry(string.Format("Comparing Tags: {0}", _rfidReader.TagsCompared), TraceLevel.Info, Name);
				// TagsCompared is read after the write. True counts a good label in both the batch
				// and shift counters.
				if(_rfidReader.TagsCompared)
				{
					new TraceEntry("Tags Compared Successfully", TraceLevel.Info, Name);
					_counterProductionGood.Increment();
					_counterShiftGood.Increment();
				}
				else
				{
					//Label is not blown off because it could potentially result in a work stoppage (each label costs more than the product)
					//just mark, count and indicate error
					new TraceEntry("Tags Compared Unsuccessfully", TraceLevel.Info, Name);
					_counterProductionBad.Increment();
					_counterShiftBad.Increment();
					
					//Enter Reject State
					if(!CallStateMachine(StateMachineRejectLabel)) return;
					
					// bError makes the cycle show Failed, release the product and raise the
					// verify-failed error instead of acquiring the next label.
					bError = true;
					
				}
				#endregion
			}
			else if(_currentState == States.Setup)
			{
				// Setup mode: clamp, then read the application vacuum to tell whether a label is
				// still present. While vacuum is seen, reject and reacquire and try again, up to
				// RetriesLabelAcquire passes.
				bool isLabelOnProduct = false;
				int retries = 0;
				// apply test - Have operator use Lab Note Registration Verification Data Logging Form to verify
				// registration mark accuracy, tape flag placement on test label and vacuum leak test of tape & placement on test board provided in applicator
				do
				{
					if(!CallStateMachine(StateMachineClampProduct)) return;
					// check product in applicator area (there may be state issues with the old state machine that was allowing the vac to turn on when the product wasnt there) 
					_vacuumPuffLabelApplication.StartVacuum();
					
					// wait for any vacuum
					for (int i = 0 ; i < 10 ; i++) {
						// Up to 10 reads 100 ms apart, about one second in total, stopping at the
						// first read that shows vacuum.
						isLabelOnProduct = _vacuumPuffLabelApplication.CheckVacuum();
						if (isLabelOnProduct)
							break;
						System.Threading.Thread.Sleep(100);
					}
					
					new TraceEntry("Check Vac after setup apply - Vac: " + isLabelOnProduct.ToString(), TraceLevel.Info, Name);
					_vacuumPuffLabelApplication.StopVacuum();
					// Vacuum seen counts a retry, rejects the label and acquires a fresh one, then
					// the loop clamps again. No vacuum ends the loop with success.
					if (isLabelOnProduct)
					{
						retries ++;
						
						// if product is in applicator, make sure tape is cleared, then acquire another label to clear path to the applicator for product clamping for applying
						if(!CallStateMachine(StateMachineRejectLabel)) return;
						if(!ThreadFindAndAquireLabel()) return;
					}
				} while(isLabelOnProduct && retries < Settings.Default.RetriesLabelAcquire);
				// Example with RetriesLabelAcquire of 3: vacuum seen on three passes takes retries
				// to 3, so the error is raised and the method returns before the product is
				// released.
				if (retries >= Settings.Default.RetriesLabelAcquire) {
					RaiseErrorEvent(Settings.Default.ErrorTextLabelCouldNotBePlaced);
					return;
				}
			}
			#endregion
			#region Complete Output
			// The operator status is set before the release, so it shows the outcome while the
			// product is still clamped.
			if(bError)
			{
				_operatorStatus.RaiseStatus("Failed", StatusIndicator.Colors.Red);
			}
			else
			{
				_operatorStatus.RaiseStatus("Complete", StatusIndicator.Colors.Green);
			}
			#endregion

			//again force safety to occur
			if(!CallStateMachine(StateMachineReleaseProduct)) return;
			// The release runs before this error, so the product is unclamped even when
			// verification failed.
			if(bError)
			{
				RaiseErrorEvent(Settings.Default.ErrorTextLabelProgramVerifyFailed);
				return;
			}
			
			#region Loop
			if(CheckStoppedState()) return;
			// Acquires the next label so the applicator already holds one when the complete event
			// fires.
			if(!ThreadFindAndAquireLabel()) return;
			#endregion

			#region Complete
			
			if(CheckStoppedState()) return;
			
			// Complete is raised only when no stop was seen and the next label was acquired.
			base.RaiseCompleteEvent();
			base.RaiseStatusEvent("Cycle Complete");
			#endregion
		}
		
        /// <summary>
        /// Writes and traces the comparison result, then raises complete whether or not the write
        /// succeeded.
        /// </summary>
        private void StarterThreadWriteReadTag(object data)
        {
        	#region Write RFID
		
			//attempt to write
			if (!_rfidReader.WriteNextTag())
			{
				new TraceEntry(string.Format("Tag Write/Read Error: {0}", _rfidReader.StatusMsg), TraceLevel.Info, Name);
			}
			new TraceEntry(string.Format("Comparing Tags: {0}", _rfidReader.TagsCompared), TraceLevel.Info, Name);
			#endregion

			base.RaiseCompleteEvent();
        }
		
		//Thread for only finding the first label
		private void StarterThreadFindFirstLabel(object data)
		{
			//again force safety to occur
			if(!CallStateMachine(StateMachineFindFirstLabel, true)) return;
		}
		
		//Thread for only applying label - used in run mode
		//and called by an application event
		private void StarterThreadClampAndApply(object data)
		{
			#region Apply
			//don't reject - because of the potential to get out synch
			if(!CallStateMachine(StateMachineClampProduct)) return;
			if(!CallStateMachine(StateMachineApplyLabel)) return;
			#endregion
			//again force safety to occur
			if(!CallStateMachine(StateMachineReleaseProduct, true)) return;
		}
		#endregion

		#region WaitFor State Machine Helpers
		#region Start Functions
		/// <summary>
		/// Moves _stateMachineAirCylinderCurrent toward its IntendedMotion. _timeoutMS is set to
		/// -1, so completion or failure comes from the cylinder state machine, which was built with
		/// TimeoutAirCylinderMotionMS.
		/// </summary>
		private string StartMoveAirCylinderSM(ref string error, ref bool QuitBeforeExecute)
		{
			string Action = @"Start Air Cylinder Move " + _stateMachineAirCylinderCurrent.Name;
			
			RaiseStatusEvent(Action);
			try
			{
				_timeoutMS = -1;
				new TraceEntry(string.Format("Starting {0}: {1}", Action, _stateMachineAirCylinderCurrent.IntendedMotion), TraceLevel.Info, Name);
				// The handler is attached before the move starts, so a fast completion is still
				// caught. Cleanup removes it.
				_stateMachineAirCylinderCurrent.StateMachineCompleteEvent += _currentAirCylinderSM_StateMachineCompleteEvent;
				_stateMachineAirCylinderCurrent.MoveCylinderBasedOnIntended();
				new TraceEntry(Action, TraceLevel.Info, Name);
			}
			catch (Exception e)
			{
				// Any exception becomes the error string, and Action is returned in every case so
				// the wait can report what it was doing.
				new TraceEntry(Action + ": " + e.Message, TraceLevel.Info, Name);
				error = e.Message;
			}
			return Action;
		}
		
		/// <summary>
		/// Homes _motionAxisCurrent within TimeoutAxisHomeMS. HomeCompleteEvent is routed to the
		/// same handler used for motion completion.
		/// </summary>
		private string StartAxisHome(ref string error, ref bool QuitBeforeExecute)
		{
			string Action = "Start Axis Home " + _motionAxisCurrent.Name;
			
			RaiseStatusEvent(Action);
			try
			{
				_timeoutMS = Settings.Default.TimeoutAxisHomeMS;
				new TraceEntry(string.Format("Starting {0}: HOME", Action), TraceLevel.Info, Name);
				_motionAxisCurrent.HomeCompleteEvent += _motionAxisCurrent_MotionCompleteEvent;
				_motionAxisCurrent.Home();
				new TraceEntry(Action, TraceLevel.Info, Name);
			}
			catch (Exception e)
			{
				new TraceEntry(Action + ": " + e.Message, TraceLevel.Info, Name);
				error = e.Message;
			}
			return Action;
		}

		/// <summary>
		/// Go carries out whatever IntendedState the sequence set before yielding; there is no
		/// timeout value here.
		/// </summary>
		private string StartHoldDown(ref string error, ref bool QuitBeforeExecute)
		{
			string Action = @"Start Move " + _stateMachineProductHoldDown.Name;
			
			RaiseStatusEvent(Action);
			try
			{
				_timeoutMS = -1;
				new TraceEntry(string.Format("Starting {0}: {1}", Action, _stateMachineProductHoldDown.IntendedState), TraceLevel.Info, Name);
				_stateMachineProductHoldDown.StateMachineCompleteEvent += _stateMachineProductHoldDown_StateMachineCompleteEvent;
				_stateMachineProductHoldDown.Go();
				new TraceEntry(Action, TraceLevel.Info, Name);
			}
			catch (Exception e)
			{
				new TraceEntry(Action + ": " + e.Message, TraceLevel.Info, Name);
				error = e.Message;
			}
			return Action;
		}
		
		//additional error handling here - essential for exiting fully into run mode
		private string StartTakeUpReelNoSlack(ref string error, ref bool QuitBeforeExecute)
		{
			// When the slack input is already on, QuitBeforeExecute is set, yet the takeup program
			// still runs. When it is off, the input's NowOn event ends the wait, bounded by
			// TimeoutSlackTakeupMS.
			string Action = @"Start Take Up Reel No Slack";
			
			RaiseStatusEvent(Action);
			try
			{
				_timeoutMS = Settings.Default.TimeoutSlackTakeupMS;
				new TraceEntry(string.Format("Starting {0}", Action), TraceLevel.Info, Name);
				if(_inputTakeUpReel.Off)
				{
					new TraceEntry("Set Takeup Event", TraceLevel.Info, Name);
					_inputTakeUpReel.NowOn += _inputTakeUpReel_NowOn;
				}
				else
				{
					new TraceEntry("Takeup already has tension - quit before execute", TraceLevel.Info, Name);
					QuitBeforeExecute = true;
				}
				//Go
				_programTakeupReel.Run();
				new TraceEntry(Action, TraceLevel.Info, Name);
				
			}
			catch (Exception e)
			{
				new TraceEntry(Action + ": " + e.Message, TraceLevel.Info, Name);
				error = e.Message;
			}
			return Action;
		}
		
		/// <summary>
		/// Runs the program that the calling sequence put in _programCurrent. The completion
		/// handler is attached before Run so the completion is not missed.
		/// </summary>
		private string StartProgram(ref string error, ref bool QuitBeforeExecute)
		{
			string Action = @"Start Program " + _programCurrent.Name;
			RaiseStatusEvent(Action);
			try
			{
				if(_programClampProduct == _programCurrent)
				{
					_timeoutMS = -1;	//This does not have a need for a timeout - never exits until clamped which will not happen if there is no product
				}
				else
				{
					_timeoutMS = Settings.Default.TimeoutProgramMS;
				}
				new TraceEntry(string.Format("Starting {0}", Action), TraceLevel.Info, Name);
				_programCurrent.ProgramCompleteEvent += _programCurrent_ProgramCompleteEvent;
				_programCurrent.Run();
				new TraceEntry(Action, TraceLevel.Info, Name);
				
			}
			catch (Exception e)
			{
				new TraceEntry(Action + ": " + e.Message, TraceLevel.Info, Name);
				error = e.Message;
			}
			return Action;
		}
		
		private string StartRFIDWrite(ref string error, ref bool QuitBeforeExecute)
		{
			string Action = @"Write RFID";
			RaiseStatusEvent(Action);
			try
			{
				_timeoutMS = Settings.Default.TimeoutProgramMS;
				new TraceEntry(string.Format("Starting {0}", Action), TraceLevel.Info, Name);

				new TraceEntry(Action, TraceLevel.Info, Name);
				
			}
			catch (Exception e)
			{
				new TraceEntry(Action + ": " + e.Message, TraceLevel.Info, Name);
				error = e.Message;
			}
			return Action;
		}

		private string StartRFIDRead(ref string error, ref bool QuitBeforeExecute)
		{
			string Action = @"Read RFID";
			RaiseStatusEvent(Action);
			try
			{
				_timeoutMS = Settings.Default.TimeoutProgramMS;
				new TraceEntry(string.Format("Starting {0}", Action), TraceLevel.Info, Name);

				new TraceEntry(Action, TraceLevel.Info, Name);
				
			}
			catch (Exception e)
			{
				new TraceEntry(Action + ": " + e.Message, TraceLevel.Info, Name);
				error = e.Message;
			}
			return Action;
		}
		/// <summary>
		/// Does nothing when safety is already enabled. Otherwise it fails with the first safety
		/// input that is off, or subscribes to the safety event and runs the enable program. The
		/// subscription comes first so that the resulting event is caught.
		/// </summary>
		private string StartSystemEnable(ref string error, ref bool QuitBeforeExecute)
		{
			string Action = @"System Enable";
			RaiseStatusEvent(Action);
			try
			{
				_timeoutMS = Settings.Default.TimeoutProgramMS;
				new TraceEntry(string.Format("Starting {0}", Action), TraceLevel.Info, Name);
				
				if(_safetyManager.IsEnabled())
				{
					QuitBeforeExecute = true;
				}
				else
				{
					//Check for problems before enable
					foreach(InputPoint input in _safetyManager.SafetyInputs)
					{
						if(input.Off)
						{
							error = "Safety System Cannot be Enabled - Check: " + input.Name;
							return Action;
						}
					}

					//Wait for event
					_safetyManager.SafetySystemEvent += _safetyManager_SystemEnableEvent;
					//Enable
					_programSystemEnable.Run();
				}

				new TraceEntry(Action, TraceLevel.Info, Name);
				
			}
			catch (Exception e)
			{
				new TraceEntry(Action + ": " + e.Message, TraceLevel.Info, Name);
				error = e.Message;
			}
			return Action;
		}
		#endregion
		#endregion
		#region Errors & Exceptions
		/// <summary>
		/// Every error goes through here: the state becomes Fault, the base event is raised, then
		/// OnError shuts down the outputs.
		/// </summary>
		protected override void RaiseErrorEvent(string Message)
		{
			//Override IO and set to fault
			State = States.Fault;
			base.RaiseErrorEvent(Message);
			OnError();
		}
		#endregion
		#region State Machine Methods
		
		#region Helpers
		/// <summary>
		/// Example: Running 0x0200 gives the label "Running" and colour value 0x00, since only the
		/// low byte is passed as the colour.
		/// </summary>
		private void RaiseStatusIndicatorEvent()
		{
			if(StatusIndicatorUpdateEvent != null)
			{
				StatusIndicatorUpdateEvent(new StatusIndicatorUpdateArgs(_currentState.ToString(), "Status", (StatusIndicator.Colors)((int)_currentState & 0xFF)));
			}
		}
		
		private IEnumerable<WaitFor> StateMachinePrepareToAdvance()
		{
			new TraceEntry("Starting Prepare To Advance", TraceLevel.Info, Name);
			_programCurrent = _programPrepareToAdvance;
			yield return WaitForProgramComplete;
			
		}
		
		/// <summary>
		/// Runs the prepare program, clears the mark and not-found flags, then runs the
		/// registration find program. A not-found program error sets LabelNotFound rather than
		/// _error.
		/// </summary>
		private IEnumerable<WaitFor> StateMachineFindFirstLabel()
		{
			new TraceEntry("Starting Find First Label", TraceLevel.Info, Name);
			_programCurrent = _programPrepareToAdvance;
			yield return WaitForProgramComplete;
			_rejectMark = false;
			LabelNotFound = false;	//Not really used in initialization
			
			//This program will go until a reg mark is found - unless it hits the PE photoeye
			_programCurrent = _programFindRegistrationMark;
			yield return WaitForProgramComplete;		
			
		}

		private IEnumerable<WaitFor> StateMachineWriteReadLabel()
		{
			new TraceEntry("Starting Write And Read Label", TraceLevel.Info, Name);
			yield return WaitForRFIDWriteComplete;

		}
		
		/// <summary>
		/// The reject input may set _rejectMark while the acquire program runs. Its value is queued
		/// afterwards, and the decision for the current label is taken from the head of the queue,
		/// not from this acquisition.
		/// </summary>
		private IEnumerable<WaitFor> StateMachineAcquireLabel()
		{
			new TraceEntry("Starting Acquire Label", TraceLevel.Info, Name);
			_rejectMark = false;
			LabelNotFound = false;	//Not really used in initialization
			_programCurrent = _programAcquireLabel;
			yield return WaitForProgramComplete;
			
			//Track marks
			EnqueueRejectQueue(_rejectMark);
			RejectCurrentLabel = DequeueRejectQueue();
		}
		
		private IEnumerable<WaitFor> StateMachineAuto()
		{
			new TraceEntry("Starting Auto Apply Label", TraceLevel.Info, Name);
			_programCurrent = _programAuto;
			yield return WaitForProgramComplete;
		}

		/// <summary>
		/// Runs the reject program on whatever label is on the applicator. It does not touch the
		/// reject queue.
		/// </summary>
		private IEnumerable<WaitFor> StateMachineRejectLabel()
		{
			new TraceEntry("Starting Reject Label", TraceLevel.Info, Name);
			_programCurrent = _programRejectLabel;
			yield return WaitForProgramComplete;
		}
		
		private IEnumerable<WaitFor> StateMachineApplyLabel()
		{
			new TraceEntry("Starting Apply Label", TraceLevel.Info, Name);
			_programCurrent = _programApplyLabel;
			yield return WaitForProgramComplete;
		}
		
		private IEnumerable<WaitFor> StateMachineClampProduct()
		{
			new TraceEntry("Starting Clamp Product", TraceLevel.Info, Name);
			_programCurrent = _programClampProduct;
			yield return WaitForProgramComplete;
		}
		
		/// <summary>
		/// Sets the hold down to disengage and unclamp. WaitForHoldDownComplete then runs
		/// StartHoldDown, which calls Go.
		/// </summary>
		private IEnumerable<WaitFor> StateMachineReleaseProduct()
		{
			new TraceEntry("Starting Release Product", TraceLevel.Info, Name);
			_stateMachineProductHoldDown.IntendedState = StateMachineProductHoldDown.States.DisengageAndUnclamp;
			yield return WaitForHoldDownComplete;
		}
		#endregion
		
		/// <summary>
		/// Brings the mechanism to a known position in a fixed order: cylinders, both axes home,
		/// product unclamped, takeup slack cleared, then the tension lock pad lifted. Any failed
		/// wait ends the sequence before later steps.
		/// </summary>
		private IEnumerable<WaitFor> StateMachineInit()
		{
			new TraceEntry("Starting Init", TraceLevel.Info, Name);

			// Set through State so the indicator updates. Callers such as Start save and restore
			// their own state around this sequence.
			this.State = States.Initializing;
			
			//Stop takeup reel
			_programTakeupReel.Stop();

			#region Cylinders To Home
			//Axis Cylinders To Home
			_stateMachineAirCylinderCurrent = _stateMachineAirCylinderLabelApplyVertical;
			_stateMachineAirCylinderCurrent.IntendedMotion = 
				StateMachineAirCylinder.IntendedCylinderMotion.Retract;
			yield return WaitForAirCylinderSM;

			//Tension Rollers Down
			_stateMachineAirCylinderCurrent = _stateMachineAirCylinderTensionRollerLift;
			_stateMachineAirCylinderCurrent.IntendedMotion = 
				StateMachineAirCylinder.IntendedCylinderMotion.Extend;
			yield return WaitForAirCylinderSM;
			
			//Tension Pad Down
			_stateMachineAirCylinderCurrent = _stateMachineAirCylinderTensionLockPadLift;
			_stateMachineAirCylinderCurrent.IntendedMotion = 
				StateMachineAirCylinder.IntendedCylinderMotion.Retract;
			yield return WaitForAirCylinderSM;
			
			//Tape Clamp Pad
			_stateMachineAirCylinderCurrent = _stateMachineAirCylinderTapeClampPad;
			_stateMachineAirCylinderCurrent.IntendedMotion =
				StateMachineAirCylinder.IntendedCylinderMotion.Retract;
			yield return WaitForAirCylinderSM;
			
			//Axes Go Home
			_motionAxisCurrent = _motionAxisTapePositioner;
			// The tape positioner homes before the label applicator, and each home is bounded by
			// TimeoutAxisHomeMS.
			yield return WaitForAxisHome;
			_motionAxisCurrent = _motionAxisLabelApplicator;
			yield return WaitForAxisHome;
			
			//Product Holddown
			_stateMachineProductHoldDown.IntendedState = 
				StateMachineProductHoldDown.States.Unclamp;
			yield return WaitForHoldDownComplete;
			
			//Error - receive input from takeup reel that slack return occurred
			//Takeup should be configured to not have false alarms
			//Press permissive relaus on in takeup
			yield return WaitForTakeUpReelNoSlack;
			
			//Tension Pad Up
			_stateMachineAirCylinderCurrent = _stateMachineAirCylinderTensionLockPadLift;
			_stateMachineAirCylinderCurrent.IntendedMotion = 
				StateMachineAirCylinder.IntendedCylinderMotion.Extend;
			// The lock pad lift comes only after the takeup reel has reported or already had no
			// slack.
			yield return WaitForAirCylinderSM;
			#endregion

		}
				
		private IEnumerable<WaitFor> StateMachineSystemEnable()
		{
			new TraceEntry("Starting System Enable", TraceLevel.Info, Name);
			yield return WaitForSystemEnabled;
		}
		#endregion
		
		public IVacuumAndPuff LabelApplicationVacuumPuff
		{
			get 
			{
				return _vacuumPuffLabelApplication;
			}
		}
		
		public StateMachineAirCylinder TensionRollerLiftSM
		{
			get
			{
				return _stateMachineAirCylinderTensionRollerLift;
			}
		}

		public StateMachineAirCylinder TensionLockPadLiftSM
		{
			get
			{
				return _stateMachineAirCylinderTensionLockPadLift;
			}
		}
		
		public StateMachineAirCylinder LabelApplyVerticalSM
		{
			get
			{
				return _stateMachineAirCylinderLabelApplyVertical;
			}
		}

		public StateMachineAirCylinder TapeClampPadSM
		{
			get
			{
				return _stateMachineAirCylinderTapeClampPad;
			}
		}
		
		public StateMachineProductHoldDown StateMachineProductHoldDown
		{
			get
			{
				return _stateMachineProductHoldDown;
			}
		}
		
		public RFIDTagManager RfidReader
		{
			get 
			{
				return _rfidReader;
			}
		}
		
		public StateMachineLabelApplicator.States CurrentState
		{
			get
			{
				return _currentState;
			}
		}
		
		public OutputPoint BarcodeReaderTrigger
		{
			get
			{
				return _barcodeReaderTrigger;
			}
		}
		/// <summary>
		/// The setter is the only place that raises the status indicator event, and it raises it on
		/// every assignment, even when the value is unchanged.
		/// </summary>
		public StateMachineLabelApplicator.States State
		{
			get
			{
				return _currentState;
			}
			set
			{
				_currentState = value;
				RaiseStatusIndicatorEvent();
			}
		}
		
		public Counter ProductionCounterGood
		{
			get
			{
				return _counterProductionGood;
			}
		}
		
		public Counter ShiftCounterGood
		{
			get
			{
				return _counterShiftGood;
			}
		}

		public Counter ProductionCounterBad
		{
			get
			{
				return _counterProductionBad;
			}
		}
		
		public Counter ShiftCounterBad
		{
			get
			{
				return _counterShiftBad;
			}
		}
		
		/// <summary>
		/// Every assignment writes a trace entry, including ones made from the program completion
		/// handler.
		/// </summary>
		public Boolean LabelNotFound
		{
			get
			{
				return _registrationNotFound;
			}
			set	
			{
				_registrationNotFound = value;
				new TraceEntry("Setting RegistrationNotFound to: " + _registrationNotFound.ToString(), TraceLevel.Info, Name);
			}
		}
		
		public Boolean RejectCurrentLabel
		{
			get
			{
				return _rejectCurrentLabel;
			}
			set	
			{
				_rejectCurrentLabel = value;
				new TraceEntry("Setting RejectCurrentLabel to: " + _rejectCurrentLabel.ToString(), TraceLevel.Info, Name);
			}
		}
		
		/// <summary>
		/// The setter stores AxisLabelApplicationLabelApplyOffsetMM minus the given value and
		/// passes it to the takeup reel program. Example: an offset of 50 and a value of 12 give
		/// 38, so the getter returns 38, not 12.
		/// </summary>
		public Double LabelApplyPosition
		{
			get 
			{
				return _labelApplyPosition;
			}
			set
			{
				// Update applicator move program with apply offset
				_labelApplyPosition = Settings.Default.AxisLabelApplicationLabelApplyOffsetMM - value;
				new TraceEntry("Setting LabelApplyPosition to: " + _labelApplyPosition.ToString(), TraceLevel.Info, Name);
				((TrioProgramTakeUpReel)_programTakeupReel).SetLabelApplyPosition(_labelApplyPosition);
			}
		}
		
		public Boolean Initialized
		{
			get
			{
				return _initialized;
			}
		}
		
		public StatusUpdate OperatorStatus
		{
			get
			{
				return _operatorStatus;
			}
		}
		
		#region Cleanup
		/// <summary>
		/// Detaches the completion handlers from the devices that the Current fields point to at
		/// this moment, plus the takeup input and safety event. The reject mark and clamp input
		/// handlers stay attached.
		/// </summary>
		protected override void Cleanup ()
		{
			//Remove events
			_stateMachineAirCylinderCurrent.StateMachineCompleteEvent -= _currentAirCylinderSM_StateMachineCompleteEvent;
			_motionAxisCurrent.HomeCompleteEvent -= _motionAxisCurrent_MotionCompleteEvent;
			_motionAxisCurrent.MotionCompleteEvent -= _motionAxisCurrent_MotionCompleteEvent;
			_programCurrent.ProgramCompleteEvent -= _programCurrent_ProgramCompleteEvent;
			_stateMachineProductHoldDown.StateMachineCompleteEvent -= _stateMachineProductHoldDown_StateMachineCompleteEvent;
			_inputTakeUpReel.NowOn -= _inputTakeUpReel_NowOn;
			_safetyManager.SafetySystemEvent -= _safetyManager_SystemEnableEvent;
		}
		#endregion

		#region Front Panel Operator Events
		/// <summary>
		/// Raised only by RaiseStatusIndicatorEvent, which runs whenever State is assigned.
		/// </summary>
		public event StatusIndicatorUpdate StatusIndicatorUpdateEvent;

		public StatusIndicatorUpdateArgs UpdateInfo
		{
			get
			{
				// The colour here is always Green whatever the state. Only
				// RaiseStatusIndicatorEvent derives the colour from the state value.
				return new StatusIndicatorUpdateArgs(_currentState.ToString(), StatusIndicator.Colors.Green);
			}
		}
		#endregion

		#region Event Handlers
		#region Local
		/// <summary>
		/// A motion or home error is stored in _error. SetMRE is called in both cases so the
		/// waiting sequence resumes. The trace reads "NO Error" on success and an empty word on
		/// error.
		/// </summary>
		private void _motionAxisCurrent_MotionCompleteEvent(MotionCompleteEventArgs e)
		{
			new TraceEntry(string.Format("{0} Completed with {1} Error.  Details: {2}",
				e.Sender, (e.IsError) ? "" : "NO", e.ErrorDescription), TraceLevel.Info, Name);
			if(e.IsError)
			{
				_error = e.Sender + ": " + e.ErrorDescription;
			}
			SetMRE();
		}
		
		private void _currentAirCylinderSM_StateMachineCompleteEvent(IEventArgs e)
		{
			new TraceEntry(string.Format("{0} Completed with {1} Error.  Details: {2}",
				e.Sender, (e.IsError) ? "" : "NO", e.Description), TraceLevel.Info, Name);
			if(e.IsError)
			{
				_error = e.Sender + ": " + e.Description;
			}
			SetMRE();
		}
		
		/// <summary>
		/// A program error whose text contains the label-not-found setting only sets LabelNotFound,
		/// so it does not become a wait error. Any other error is stored in _error.
		/// </summary>
		private void _programCurrent_ProgramCompleteEvent(MotionCompleteEventArgs e)
		{
			new TraceEntry(string.Format("{0} Completed with {1} Error.  Details: {2}",
				e.Sender, (e.IsError) ? "" : "NO", e.ErrorDescription), TraceLevel.Info, Name);
			if(e.IsError)
			{
				//check to see if it failed for registration not found
				if(e.ErrorDescription.Contains(Settings.Default.ErrorTextLabelNotFound))
				{
					LabelNotFound = true;
				}
				else
				{
					//Filter not really needed now 
					_error = e.Sender + ": " + e.ErrorDescription;
				}
			}
			SetMRE();
		}
		
		private void _stateMachineProductHoldDown_StateMachineCompleteEvent(IEventArgs e)
		{
			new TraceEntry(string.Format("{0} Completed with {1} Error.  Details: {2}",
				e.Sender, (e.IsError) ? "" : "NO", e.Description), TraceLevel.Info, Name);
			if(e.IsError)
			{
				_error = e.Sender + ": " + e.Description;
			}
			SetMRE();
		}
		
		private void _rfidReader_WriteEvent(WriteEventArgs e)
		{
			new TraceEntry(string.Format("RFID Write Completed with {0} Error.  Details: {1}",
				(e.IsError) ? "" : "NO", e.Error), TraceLevel.Info, Name);
			if(e.IsError)
			{
				_error = @"RFID Write Error: " + e.Error;
			}
			SetMRE();
		}
		
		private void StateMachineLabelApplicator_WriteVerifyEvent(WriteEventArgs e)
		{
			new TraceEntry(string.Format("RFID Write Verify Completed with {0} Error.  Details: {1}",
				(e.IsError) ? "" : "NO", e.Error), TraceLevel.Info, Name);
			if(e.IsError)
			{
				_error = @"RFID Write Error: " + e.Error;
			}
			SetMRE();
		}

        private void _rfidReader_ReaderEvent(ReaderEventArgs e)
        {
            SetMRE();
        }
		
		
		
		/// <summary>
		/// Ends the takeup wait as soon as the slack input turns on.
		/// </summary>
		private void _inputTakeUpReel_NowOn()
		{
			new TraceEntry("Takeup Reel slack input now on", TraceLevel.Info, Name);
			
			SetMRE();
		}
		
		/// <summary>
		/// Only latches the flag; StateMachineAcquireLabel clears it before the program and queues
		/// it afterwards.
		/// </summary>
		private void _inputRejectMark_NowOn()
		{
			new TraceEntry("Reject mark input now on", TraceLevel.Info, Name);
			_rejectMark = true;
		}
		
		/// <summary>
		/// The indicator goes red Busy whenever the clamp 1 retracted input turns off.
		/// </summary>
		private void ProductClampRetracted_NowOff()
		{
			new TraceEntry("Product Clamp Retract Now Off", TraceLevel.Info, Name);
			//label just became available
			//update cluster
			_operatorStatus.RaiseStatus("Busy", StatusIndicator.Colors.Red);
		}
		
		/// <summary>
		/// A disabled report stores the violator text in _error. SetMRE is called either way.
		/// </summary>
		private void _safetyManager_SystemEnableEvent(SafetySystemEventArgs e)
		{
			new TraceEntry("Safety System Event For SM", TraceLevel.Info, Name);
			
			if(e.SystemEnabled)
			{
				new TraceEntry("Safety System Enabled Event For SM", TraceLevel.Info, Name);
			}
			else
			{
				new TraceEntry("Safety System Not Enabled Event For SM", TraceLevel.Info, Name);
				_error = e.Violator;
			}
			
			SetMRE();
		}
		#endregion
		#endregion
		#region Reject Queue
		private void EnqueueRejectQueue(bool Reject)
		{
			new TraceEntry(string.Format("Enqueueing {0} to reject queue", Reject), TraceLevel.Verbose, Name);			
			_queueRejectMark.Enqueue(Reject);
			new TraceEntry(string.Format("Enqueued {0} to reject queue.  Queue Count: {1}", Reject, _queueRejectMark.Count.ToString()), TraceLevel.Verbose, Name);
		}
		
		/// <summary>
		/// Returns true, meaning reject, when the queue is empty. A label is therefore only
		/// accepted when a queued false entry reaches the head.
		/// </summary>
		private bool DequeueRejectQueue()
		{
			new TraceEntry("Attempting Dequeue from reject queue.  Queue Count: " + _queueRejectMark.Count.ToString(), TraceLevel.Verbose, Name);
			bool Reject = true;
			if(_queueRejectMark.Count > 0)
			{
				Reject = _queueRejectMark.Dequeue();
				new TraceEntry(string.Format("Dequeueing {0} from reject queue", Reject), TraceLevel.Verbose, Name);
			}
			else
			{
				new TraceEntry("Nothing to dequeue from reject queue", TraceLevel.Verbose, Name);
			}
			return Reject;
		}
		#endregion
		#region Helpers
		
		//Check Label Appicator Vacuum - Setting Controll
		private bool CheckLabelApplicatorVacuum()
		{
			// Vacuum is always read and traced. RequireVacuumAtLabelAcquire decides whether the
			// reading counts or true is returned instead.
			bool hasVaccuum = _vacuumPuffLabelApplication.CheckVacuum();
			if(Settings.Default.RequireVacuumAtLabelAcquire)
			{
				new TraceEntry(string.Format("Checking Label Applicator Vacuum: {0}", hasVaccuum), TraceLevel.Info, Name);
				return hasVaccuum;
			}
			
			new TraceEntry(string.Format("Simulating Label Applicator Vacuum: true Actual: {0}", hasVaccuum), TraceLevel.Info, Name);
			return true;
		}
		
		//Check for stop - used so stop will occur during long waits 
		//when the applications top button is pressed
		private bool CheckStoppedState()
		{
			// Polled between steps so that Stop takes effect during long sequences. On Stopped it
			// raises complete and a "Cycle Stopped" status, then returns true so the caller
			// returns.
			new TraceEntry("Checking Stopped State", TraceLevel.Info, Name);
			
			//Check stopped state
			if(_currentState == States.Stopped)
			{
				RaiseCompleteEvent();
				RaiseStatusEvent("Cycle Stopped");
				return true;
			}
			return false;
		}
		#endregion
		/// <summary>
		/// Stops the vacuum and puff, switches off the clamp 1 extend output, shows Not Ready and
		/// sets Fault.
		/// </summary>
		public override void OnError ()
		{
			_vacuumPuffLabelApplication.StopVacuum();
			_vacuumPuffLabelApplication.Puffer.StopPuff();
			_stateMachineProductHoldDown.ProductClamp1SM.ExtendOutput.TurnOff();
			_operatorStatus.RaiseStatus("Not Ready", StatusIndicator.Colors.Yellow);
			State = States.Fault;
			// A safety violation, a disabled safety system or low air pressure clears
			// _initialized, so the next Start runs the full init and label threading.
			if(_safetyManager.IsViolated() || !_safetyManager.IsEnabled() || !_safetyManager.IsAirPressureOK())
			{
				_initialized = false;
			}
		}
	}
}
