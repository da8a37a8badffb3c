/*
 * Wires digital I/O points, two motion axes and a set of motion programs to one Trio controller,
 * then relays the controller's events back to them. The constructor does the setup in this order:
 * it registers the input and output points on the base lists, hands this object to the
 * controller's Init, and subscribes to four controller events. It then builds the axis and program
 * lists, writes settings into controller global variables and queues axis speed commands. After
 * that the controller drives everything through the private handlers. Completions go to the
 * program and axis whose address and number match, I/O changes go to the matching point, and
 * connection changes go to status subscribers. The handlers only read the two routing lists and
 * the base point lists, which are filled once during construction.
 */
using System;
using System.Globalization;
using TrioControllerDriver;
using YamahaControllerDriver;
using ZalraRex;

namespace GardeLin
{
    /// <summary>
    /// Inherits the InputPoints and OutputPoints lists that the constructor fills and the I/O
    /// handler searches; the status event and UpdateInfo near the end of the class carry its
    /// status-indicator output.
    /// </summary>
    public class IOContainer : ZalraRex.IOPoints, ZalraRex.IStatusUpdater
    {

        #region Enumerations

        /// <summary>
        /// Ordinals matter here: entries 0 to 31 are inputs and 32 to 47 outputs, LookupErrorCode
        /// turns unmatched error codes back into names by ordinal, and the output ordinals 32 to 44
        /// equal the literal addresses the constructor gives those same outputs. Inserting or
        /// reordering entries changes both. None of the spare entries is registered as a point.
        /// </summary>
        public enum IOPointNames
        {
            InputTargetID,
            InputRejectID,
            InputPartPresentLeft,
            InputPartPresentRight,
            InputDereelerSlackDetection,
            InputLabelConfirm,
            InputSpare06,
            InputSpare07,
            InputGuardLocked,
            InputGuardClosed,
            InputSystemEnabled,
            InputEstopButton,
            InputSpare12,
            InputSpare13,
            InputSpare14,
            InputSpare15,
            InputLabelApplicationVacuumOn,
            InputTensionRollerLiftExtended,
            InputTensionRollerLiftRetracted,
            InputTensionLockPadLiftExtended,
            InputTensionLockPadLiftRetracted,
            InputLabelApplyVerticalMid,
            InputLabelApplyVerticalExtended,
            InputLabelApplyVerticalRetracted,
            InputProductClamp1Retracted,
            InputProductClamp1Extended,
            InputProductClamp2Retracted,
            InputProductClamp2Extended,
            InputTapeClampPadRetracted,
            InputTapeClampPadExtended,
            InputSystemPressureOk,
            InputSpare31,
            OutputLabelApplicationVacuumOn,
            OutputLabelApplicationPuffOn,
            OutputLabelApplyVerticalExtend,
            OutputTensionLockPadLiftRetract,
            OutputTensionRollerLiftRetract,
            OutputTapeClampPadExtend,
            OutputProductClampExtend,
            OutputGuardLockSolenoidOn,
            OutputSystemEnableOn,
            OutputSystemEstopControl,
            OutputLabelApplicationDriveEnable,
            OutputTapePositioningDriveEnable,
            OutputBarcodeReaderTrigger,
            OutputSpare45,
            OutputSpare46,
            OutputSpare47
        }



        #endregion

        /// <summary>
        /// Program numbers on the controller, each handed to one TrioProgramFastExecution together
        /// with TRIO_PROGRAM_START; the run from 174 to 180 has no repeats, so each program object
        /// gets its own number.
        /// </summary>
        public const int TRIO_ACQUIRE_LABEL_PROGRAM_START = 175;
        public const int TRIO_PREPARE_ACQUIRE_LABEL_PROGRAM_START = 174;
        public const int TRIO_APPLY_LABEL_PROGRAM_START = 176;
        public const int TRIO_CLAMP_PRODUCT_PROGRAM_START = 177;
        public const int TRIO_AUTO_MODE_PROGRAM_START = 178;
        /// <summary>
        /// Derived from the auto-mode number: 178 + 1 = 179 here and 178 + 2 = 180 for reject, so
        /// changing TRIO_AUTO_MODE_PROGRAM_START moves both of these with it.
        /// </summary>
        public const int TRIO_FIND_REGISTRATION_MARK_PROGRAM_START = TRIO_AUTO_MODE_PROGRAM_START + 1;
        public const int TRIO_REJECT_LABEL_PROGRAM_START = TRIO_AUTO_MODE_PROGRAM_START + 2;
        /// <summary>
        /// Used only as the program number of the CLEAR PROGRAM object.
        /// </summary>
        public const int TRIO_CLEAR_PROGRAM = 0;
        
        /// <summary>
        /// IOPoint Address where the Trio Controller Motion Cotnrol programs are defined.  
        /// </summary>
        public const int TRIO_PROGRAM_START = 103;
        /// <summary>
        /// Indices of controller global variables; the constructor writes one setting into each
        /// with SetGlobalVariable, for example the label axis home position into 1005 and the tape
        /// positioner home position into 1004.
        /// </summary>
        public const int TRIO_AXIS_LABEL_APPLICATION_HOME_POSITION_MM = 1005;
        public const int TRIO_AXIS_TAPE_POSITIONER_HOME_POSITION_MM = 1004;

        /// <summary>
        /// Registration-mark spacing, offset and acquire-move distance go to 1006, 1007 and 1008
        /// from their settings.
        /// </summary>
        public const int TRIO_REGISTRATION_MARK_INTERVAL_DISTANCE_MM = 1006;
        public const int TRIO_REGISTRATION_MARK_TO_LABEL_OFFSET_MM = 1007;
        public const int TRIO_ACQUIRE_LABEL_MOVE_DISTANCE_MM = 1008;
        public const int TRIO_CONTROL_TAKEUP_REEL = 1009;
        public const int TRIO_ENABLE_PULSE_LENGTH_MS = 1010;
        public const int TRIO_POST_ENABLE_PULSE_SETTLE_TIME_MS = 1011;

        public const int TRIO_AXIS_LABEL_APPLICATION_ACQUIRE_POSITION_MM = 1012;
        public const int TRIO_AXIS_LABEL_APPLICATION_REJECT_POSITION_MM = 1013;
        public const int TRIO_AXIS_LABEL_APPLICATION_APPLY_POSITION_MM = 1014;
        public const int TRIO_AXIS_LABEL_ACQUIRE_RETRIES = 1016;

        /// <summary>
        /// Delay and retry indices, also filled from settings in the constructor.
        /// </summary>
        public const int TRIO_LABEL_APPLICATION_APPLY_TIME_MS = 1017;
        public const int TRIO_PRODUCT_CLAMP_SETTLE_TIME_MS = 1018;
        public const int TRIO_PRODUCT_CLAMP_ENGAGE_DELAY_BEFORE_CLAMP_TIME_MS = 1019;


        /// <summary>
        /// Error values reported in a motion-complete event; LookupErrorCode maps these four to
        /// settings text and decodes any other nonzero value as two enum positions.
        /// </summary>
        public const int TRIO_ERROR_CODE_REGISTRATION_MARK_NOT_FOUND = 9000;
        public const int TRIO_ERROR_CODE_LABEL_NOT_FOUND = 9100;
        public const int TRIO_ERROR_CODE_MOTION_NOT_ENABLED = 8000;
        public const int TRIO_ERROR_CODE_REJECT_LABEL_AREA_FULL = 8100;


        /// <summary>
        /// One field per controller program, each created once in the constructor and exposed
        /// read-only below; all except _takeUpReelPG also go into _trioPrograms.
        /// </summary>
        TrioControllerDriver.ITrioProgram _prepareToAcquireLabelPG;
        TrioControllerDriver.ITrioProgram _acquireLabelPG;
        TrioControllerDriver.ITrioProgram _systemEnablePG;
        TrioControllerDriver.ITrioProgram _applyLabelPG;
        TrioControllerDriver.ITrioProgram _clampProductPG;
        TrioControllerDriver.ITrioProgram _takeUpReelPG;
        TrioControllerDriver.ITrioProgram _autoModePG;
        TrioControllerDriver.ITrioProgram _findRegMarkPG;
        TrioControllerDriver.ITrioProgram _rejectLabelPG;
        TrioControllerDriver.ITrioProgram _clearPG;

        /// <summary>
        /// Both axes are created in the constructor and added to _trioMotionAxes, which the
        /// axis-information and motion-complete handlers search by axis number.
        /// </summary>
        HybridYamahaTrioAxis _labelApplicationAxis;
        HybridYamahaTrioAxis _tapePositioningAxis;
        TrioController _trioController;

        /// <summary>
        /// Lists the event handlers search to route controller events; this class fills them once
        /// in the constructor and never changes them afterwards.
        /// </summary>
        ItemList<HybridYamahaTrioAxis> _trioMotionAxes;
        ItemList<TrioControllerDriver.ITrioProgram> _trioPrograms;


        /// <summary>
        /// Order matters: the points are registered before Init gets this object, the handlers are
        /// attached next, and only then are axes, programs, global variables and axis commands set
        /// up. LabelAppAxis and TapePositAxis are wrapped by the two hybrid axes rather than kept
        /// as fields.
        /// </summary>
        public IOContainer(TrioController Controller, YamahaControllerDriver.YamahaController LabelAppAxis, YamahaControllerDriver.YamahaController TapePositAxis)
        {
            _trioController = Controller;

            // Each input takes its address from a setting, its name from the matching enum entry
            // and its label from a lookup on the same setting value, so changing a wiring setting
            // moves address and label together.
            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputTargetID,
                                     IOPoint.GetInputName(IOPointNames.InputTargetID),
                                     IOPoint.GetInputLabel(Properties.Settings.Default.InputTargetID)));


            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputRejectID,
                                     IOPoint.GetInputName(IOPointNames.InputRejectID),
                                     IOPoint.GetInputLabel(Properties.Settings.Default.InputRejectID)));


            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputPartPresentLeft,
                                     IOPoint.GetInputName(IOPointNames.InputPartPresentLeft),
                                     IOPoint.GetInputLabel(Properties.Settings.Default.InputPartPresentLeft)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputPartPresentRight,
                                   IOPoint.GetInputName(IOPointNames.InputPartPresentRight),
                                   IOPoint.GetInputLabel(Properties.Settings.Default.InputPartPresentRight)));


            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputDereelerSlackDetection,
                                    IOPoint.GetInputName(IOPointNames.InputDereelerSlackDetection),
                                    IOPoint.GetInputLabel(Properties.Settings.Default.InputDereelerSlackDetection)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputLabelConfirm,
                                   IOPoint.GetInputName(IOPointNames.InputLabelConfirm),
                                   IOPoint.GetInputLabel(Properties.Settings.Default.InputLabelConfirm)));


            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputGuardLocked,
                                   IOPoint.GetInputName(IOPointNames.InputGuardLocked),
                                   IOPoint.GetInputLabel(Properties.Settings.Default.InputGuardLocked)));

            // Guard closed and system enabled pass an extra true argument that every other input
            // omits.
            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputGuardClosed,
                                   IOPoint.GetInputName(IOPointNames.InputGuardClosed),
                                   IOPoint.GetInputLabel(Properties.Settings.Default.InputGuardClosed), true));


            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputSystemEnabled,
                                   IOPoint.GetInputName(IOPointNames.InputSystemEnabled),
                                   IOPoint.GetInputLabel(Properties.Settings.Default.InputSystemEnabled), true));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputEstopButton,
                                   IOPoint.GetInputName(IOPointNames.InputEstopButton),
                                   IOPoint.GetInputLabel(Properties.Settings.Default.InputEstopButton)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputLabelApplicationVacuumOn,
                                   IOPoint.GetInputName(IOPointNames.InputLabelApplicationVacuumOn),
                                   IOPoint.GetInputLabel(Properties.Settings.Default.InputLabelApplicationVacuumOn)));


            // Extended and retracted feedback for one actuator are separate points, each with its
            // own address setting, so the two can be read independently.
            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputTensionRollerLiftExtended,
                                   IOPoint.GetInputName(IOPointNames.InputTensionRollerLiftExtended),
                                   IOPoint.GetInputLabel(Properties.Settings.Default.InputTensionRollerLiftExtended)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputTensionRollerLiftRetracted,
                                   IOPoint.GetInputName(IOPointNames.InputTensionRollerLiftRetracted),
                                   IOPoint.GetInputLabel(Properties.Settings.Default.InputTensionRollerLiftRetracted)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputTensionLockPadLiftExtended,
                                   IOPoint.GetInputName(IOPointNames.InputTensionLockPadLiftExtended),
                                   IOPoint.GetInputLabel(Properties.Settings.Default.InputTensionLockPadLiftExtended)));


            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputTensionLockPadLiftRetracted,
                                  IOPoint.GetInputName(IOPointNames.InputTensionLockPadLiftRetracted),
                                  IOPoint.GetInputLabel(Properties.Settings.Default.InputTensionLockPadLiftRetracted)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputLabelApplyVerticalMid,
                                   IOPoint.GetInputName(IOPointNames.InputLabelApplyVerticalMid),
                                   IOPoint.GetInputLabel(Properties.Settings.Default.InputLabelApplyVerticalMid)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputLabelApplyVerticalExtended,
                                  IOPoint.GetInputName(IOPointNames.InputLabelApplyVerticalExtended),
                                  IOPoint.GetInputLabel(Properties.Settings.Default.InputLabelApplyVerticalExtended)));


            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputLabelApplyVerticalRetracted,
                                  IOPoint.GetInputName(IOPointNames.InputLabelApplyVerticalRetracted),
                                  IOPoint.GetInputLabel(Properties.Settings.Default.InputLabelApplyVerticalRetracted)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputProductClamp1Retracted,
                                  IOPoint.GetInputName(IOPointNames.InputProductClamp1Retracted),
                                  IOPoint.GetInputLabel(Properties.Settings.Default.InputProductClamp1Retracted)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputProductClamp1Extended,
                                  IOPoint.GetInputName(IOPointNames.InputProductClamp1Extended),
                                  IOPoint.GetInputLabel(Properties.Settings.Default.InputProductClamp1Extended)));


            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputProductClamp2Retracted,
                                  IOPoint.GetInputName(IOPointNames.InputProductClamp2Retracted),
                                  IOPoint.GetInputLabel(Properties.Settings.Default.InputProductClamp2Retracted)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputProductClamp2Extended,
                                  IOPoint.GetInputName(IOPointNames.InputProductClamp2Extended),
                                  IOPoint.GetInputLabel(Properties.Settings.Default.InputProductClamp2Extended)));


            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputTapeClampPadRetracted,
                                  IOPoint.GetInputName(IOPointNames.InputTapeClampPadRetracted),
                                  IOPoint.GetInputLabel(Properties.Settings.Default.InputTapeClampPadRetracted)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputTapeClampPadExtended,
                                  IOPoint.GetInputName(IOPointNames.InputTapeClampPadExtended),
                                  IOPoint.GetInputLabel(Properties.Settings.Default.InputTapeClampPadExtended)));

            base.InputPoints.Add(new InputPoint(Properties.Settings.Default.InputSystemPressureOk,
                                  IOPoint.GetInputName(IOPointNames.InputSystemPressureOk),
                                  IOPoint.GetInputLabel(Properties.Settings.Default.InputSystemPressureOk)));






            // Outputs use literal addresses 32 to 44, the enum ordinals of the same entries, while
            // the setting only feeds the label lookup; changing an output setting therefore
            // changes its label, not the address the I/O handler matches against.
            base.OutputPoints.Add(new ZalraRex.OutputPoint(32, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputLabelApplicationVacuumOn), OutputPoint.GetOutputName(IOPointNames.OutputLabelApplicationVacuumOn), false));
            base.OutputPoints.Add(new ZalraRex.OutputPoint(33, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputLabelApplicationPuffOn), OutputPoint.GetOutputName(IOPointNames.OutputLabelApplicationPuffOn), false));
            base.OutputPoints.Add(new ZalraRex.OutputPoint(34, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputLabelApplyVerticalExtend), OutputPoint.GetOutputName(IOPointNames.OutputLabelApplyVerticalExtend), false));
            // This is the only output constructed with true as its last argument.
            base.OutputPoints.Add(new ZalraRex.OutputPoint(35, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputTensionLockPadLiftRetract), OutputPoint.GetOutputName(IOPointNames.OutputTensionLockPadLiftRetract), true));
            base.OutputPoints.Add(new ZalraRex.OutputPoint(36, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputTensionRollerLiftRetract), OutputPoint.GetOutputName(IOPointNames.OutputTensionRollerLiftRetract), false));
            base.OutputPoints.Add(new ZalraRex.OutputPoint(37, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputTapeClampPadExtend), OutputPoint.GetOutputName(IOPointNames.OutputTapeClampPadExtend), false));
            base.OutputPoints.Add(new ZalraRex.OutputPoint(38, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputProductClampExtend), OutputPoint.GetOutputName(IOPointNames.OutputProductClampExtend), false));
            base.OutputPoints.Add(new ZalraRex.OutputPoint(39, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputGuardLockSolenoidOn), OutputPoint.GetOutputName(IOPointNames.OutputGuardLockSolenoidOn), false));

            base.OutputPoints.Add(new ZalraRex.OutputPoint(40, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputSystemEnableOn), OutputPoint.GetOutputName(IOPointNames.OutputSystemEnableOn), false));
            base.OutputPoints.Add(new ZalraRex.OutputPoint(41, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputSystemEstopControl), OutputPoint.GetOutputName(IOPointNames.OutputSystemEstopControl), false));

            base.OutputPoints.Add(new ZalraRex.OutputPoint(42, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputLabelApplicationDriveEnable), OutputPoint.GetOutputName(IOPointNames.OutputLabelApplicationDriveEnable), false));
            base.OutputPoints.Add(new ZalraRex.OutputPoint(43, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputTapePositioningDriveEnable), OutputPoint.GetOutputName(IOPointNames.OutputTapePositioningDriveEnable), false));
            base.OutputPoints.Add(new ZalraRex.OutputPoint(44, OutputPoint.GetOutputLabel(Properties.Settings.Default.OutputBarcodeReaderTrigger), OutputPoint.GetOutputName(IOPointNames.OutputBarcodeReaderTrigger), false));

            // Runs after all 25 inputs and 13 outputs are in the base lists, so the controller
            // receives this container fully populated.
            _trioController.Init(this);

            // Completion and axis-information events feed the two routing handlers, which search
            // the axis and program lists built further down.
            _trioController.MotionCompleteEvent += new TrioMotionCompleteEventHandler(Trio_MotionCompleteEvent);
            _trioController.AxisInformationEvent += new TrioAxisInformationEventHandler(_trioController_AxisInformationEvent);

            // I/O changes go to the point-update handler, and connection changes go to the handler
            // that relays them to status subscribers.
            _trioController.IOPointUpdateEvent += new UpdateIOPoint(_trioController_IOPointUpdateEvent);
            _trioController.TrioConnectedUpdateEvent += new EnhancedEventHandler(_trioController_TrioConnectedUpdateEvent);

            _trioMotionAxes = new ItemList<HybridYamahaTrioAxis>();


            // Axis 1 handles label application; its maximum velocity and home position come from
            // settings, and the Yamaha controller passed in is wrapped here. The tape positioning
            // axis below is given 0, so the two are built with different numbers.
            _labelApplicationAxis = new HybridYamahaTrioAxis(_trioController,
                                               1, "Label Application Axis", "mm", "mm/s",
                                              Properties.Settings.Default.AxisLabelApplicationMaxVelocityMMperSec,
                                              148.0,
                                              0.0,
                                              Properties.Settings.Default.AxisLabelApplicationHomePositionMM,
                                              173, 172, LabelAppAxis);

            _tapePositioningAxis = new HybridYamahaTrioAxis(_trioController,
                                             0, "Tape Positioning Axis", "mm", "mm/s",
                                             Properties.Settings.Default.AxisTapePositionerMaxVelocityMMperSec,
                                             50.0,
                                             0.0,
                                             Properties.Settings.Default.AxisTapePositionerHomePositionMM,
                                             171, 170, TapePositAxis);


            // Routing compares each event's axis with the Number of these entries, in this order.
            _trioMotionAxes.Add(_labelApplicationAxis);
            _trioMotionAxes.Add(_tapePositioningAxis);


            _trioPrograms = new ItemList<ITrioProgram>();

            // Each fast-execution program pairs its own program number with the shared
            // TRIO_PROGRAM_START address.
            _prepareToAcquireLabelPG = new TrioProgramFastExecution(_trioController, "PREPARE TO ACQUIRE LABEL",
                                                                     TRIO_PREPARE_ACQUIRE_LABEL_PROGRAM_START, TRIO_PROGRAM_START);

            _acquireLabelPG = new TrioProgramFastExecution(_trioController, "ACQUIRE_LABEL",
                                                                     TRIO_ACQUIRE_LABEL_PROGRAM_START, TRIO_PROGRAM_START);

            _applyLabelPG = new TrioProgramFastExecution(_trioController, "APPLY LABEL",
                                                                     TRIO_APPLY_LABEL_PROGRAM_START, TRIO_PROGRAM_START);

            _clampProductPG = new TrioProgramFastExecution(_trioController, "CLAMP PRODUCT",
                                                                     TRIO_CLAMP_PRODUCT_PROGRAM_START, TRIO_PROGRAM_START);

            _autoModePG = new TrioProgramFastExecution(_trioController, "AUTO MODE",
                                                                     TRIO_AUTO_MODE_PROGRAM_START, TRIO_PROGRAM_START);

            _findRegMarkPG = new TrioProgramFastExecution(_trioController, "FIND REG MARK",
                                                                     TRIO_FIND_REGISTRATION_MARK_PROGRAM_START, TRIO_PROGRAM_START);

            _rejectLabelPG = new TrioProgramFastExecution(_trioController, "REJECT LABEL",
                                                                     TRIO_REJECT_LABEL_PROGRAM_START, TRIO_PROGRAM_START);

            _clearPG = new TrioProgramFastExecution(_trioController, "CLEAR PROGRAM",
                                                                     TRIO_CLEAR_PROGRAM, TRIO_PROGRAM_START);

            // Unlike the others, the enable program is a plain TrioProgram built with its own
            // arguments instead of TRIO_PROGRAM_START.
            _systemEnablePG = new TrioProgram(_trioController, "ENABLE_ALL", 160, 16);
            // Built from only the controller and a name.
            _takeUpReelPG = new TrioProgramTakeUpReel(_trioController, "TAKE UP REEL");

            // Registration order is also search order in Trio_MotionCompleteEvent, which stops at
            // the first program whose Address matches. _takeUpReelPG is not added, so completions
            // are never routed to it from that handler.
            _trioPrograms.Add(_prepareToAcquireLabelPG);
            _trioPrograms.Add(_acquireLabelPG);
            _trioPrograms.Add(_applyLabelPG);
            _trioPrograms.Add(_clampProductPG);
            _trioPrograms.Add(_autoModePG);
            _trioPrograms.Add(_systemEnablePG);
            _trioPrograms.Add(_findRegMarkPG);
            _trioPrograms.Add(_rejectLabelPG);
            _trioPrograms.Add(_clearPG);


            // Pushes settings into controller globals through the index constants; for example,
            // AxisLabelApplicationHomePositionMM lands in variable 1005 and
            // AxisTapePositionerHomePositionMM in 1004.
            _trioController.SetGlobalVariable(TRIO_AXIS_LABEL_APPLICATION_HOME_POSITION_MM, Properties.Settings.Default.AxisLabelApplicationHomePositionMM);
            _trioController.SetGlobalVariable(TRIO_AXIS_TAPE_POSITIONER_HOME_POSITION_MM, Properties.Settings.Default.AxisTapePositionerHomePositionMM);
            _trioController.SetGlobalVariable(TRIO_REGISTRATION_MARK_INTERVAL_DISTANCE_MM, Properties.Settings.Default.AxisTapePositionerRegistrationMarkIntervalMM);
            _trioController.SetGlobalVariable(TRIO_REGISTRATION_MARK_TO_LABEL_OFFSET_MM, Properties.Settings.Default.AxisTapePositionerRegistrationMoveOffsetMM);
            _trioController.SetGlobalVariable(TRIO_ACQUIRE_LABEL_MOVE_DISTANCE_MM, Properties.Settings.Default.AxesAcquireLabelMoveDistanceMM);
            _trioController.SetGlobalVariable(TRIO_ENABLE_PULSE_LENGTH_MS, Properties.Settings.Default.EnablePulseWidthTimeMS);
            _trioController.SetGlobalVariable(TRIO_POST_ENABLE_PULSE_SETTLE_TIME_MS, Properties.Settings.Default.EnableSettleTimeMS);
            _trioController.SetGlobalVariable(TRIO_AXIS_LABEL_APPLICATION_ACQUIRE_POSITION_MM, Properties.Settings.Default.AxisLabelApplicationLabelAcquirePositionMM);
            _trioController.SetGlobalVariable(TRIO_AXIS_LABEL_APPLICATION_REJECT_POSITION_MM, Properties.Settings.Default.AxisLabelApplicationLabelRejectPositionMM);
            _trioController.SetGlobalVariable(TRIO_AXIS_LABEL_APPLICATION_APPLY_POSITION_MM, Properties.Settings.Default.AxisLabelApplicationLabelApplyPositionMM);

            // Apply time, clamp settle time and label acquire retries go to 1017, 1018 and 1016.
            _trioController.SetGlobalVariable(TRIO_LABEL_APPLICATION_APPLY_TIME_MS, Properties.Settings.Default.DelayLabelApplicationTimeMS);
            _trioController.SetGlobalVariable(TRIO_PRODUCT_CLAMP_SETTLE_TIME_MS, Properties.Settings.Default.DelayProductClampSettleTimeMS);
            _trioController.SetGlobalVariable(TRIO_AXIS_LABEL_ACQUIRE_RETRIES, Properties.Settings.Default.RetriesLabelAcquire);
            
            // Clamp engage delay goes to 1019.
            _trioController.SetGlobalVariable(TRIO_PRODUCT_CLAMP_ENGAGE_DELAY_BEFORE_CLAMP_TIME_MS, Properties.Settings.Default.DelayProductClampEngageDelayBeforeClampTimeMS);

            //Set some axis parameters 

            _trioController.QueueCommand(string.Format(CultureInfo.InvariantCulture, "SPEED AXIS({0}) = {1}", _labelApplicationAxis.Number, Properties.Settings.Default.AxisLabelApplicationMaxVelocityMMperSec));
            // InvariantCulture keeps a decimal point in the command text whatever the PC's
            // regional settings; a velocity of 12.5 on an axis numbered 0 becomes "SPEED AXIS(0) =
            // 12.5", not "12,5".
            _trioController.QueueCommand(string.Format(CultureInfo.InvariantCulture, "SPEED AXIS({0}) = {1}", _tapePositioningAxis.Number, Properties.Settings.Default.AxisTapePositionerMaxVelocityMMperSec));
            // Both jog speeds take the same AxisAcquireLabelVelocityMMperSec setting.
            _trioController.QueueCommand(string.Format(CultureInfo.InvariantCulture, "JOGSPEED AXIS({0}) = {1}", _labelApplicationAxis.Number, Properties.Settings.Default.AxisAcquireLabelVelocityMMperSec));
            _trioController.QueueCommand(string.Format(CultureInfo.InvariantCulture, "JOGSPEED AXIS({0}) = {1}", _tapePositioningAxis.Number, Properties.Settings.Default.AxisAcquireLabelVelocityMMperSec));
            // CREEP is set on the tape positioning axis alone, using the find-registration-mark
            // velocity.
            _trioController.QueueCommand(string.Format(CultureInfo.InvariantCulture, "CREEP AXIS({0}) = {1}", _tapePositioningAxis.Number, Properties.Settings.Default.AxisTapePositionerFindRegMarkVelocityMMperSec));

            // Adds the two names to the controller's Commands collection.
            _trioController.Commands.Add("ENABLE_ALL");
            _trioController.Commands.Add("DISABLE_ALL");

         }


        /// <summary>
        /// Starts the ENABLE_ALL program; this is the same object SystemEnablePG returns, so
        /// calling SystemEnablePG.Run() has the same effect.
        /// </summary>
        public void SystemEnable()
        {
            _systemEnablePG.Run();
        }






        #region Public Members
        /// <summary>
        /// Read-only access to the objects built in the constructor; each property returns the same
        /// instance on every call.
        /// </summary>
        public TrioControllerDriver.ITrioProgram PrepareToAcquireLabelPG { get { return _prepareToAcquireLabelPG; } }
        public TrioControllerDriver.ITrioProgram AcquireLabelPG { get { return _acquireLabelPG; } }
        public TrioControllerDriver.ITrioProgram TakeUpReelPG { get { return _takeUpReelPG; } }
        public TrioControllerDriver.ITrioProgram ClampProductPG { get { return _clampProductPG; } }
        public TrioControllerDriver.ITrioProgram ApplyLabelPG { get { return _applyLabelPG; } }
        public TrioControllerDriver.ITrioProgram AutoModePG { get { return _autoModePG; } }
        public TrioControllerDriver.ITrioProgram FindFirstRegistrationMarkPG { get { return _findRegMarkPG; } }
        /// <summary>
        /// The axes are exposed as IMotionAxis, hiding their hybrid type from callers.
        /// </summary>
        public IMotionAxis LabelApplicationAxis { get { return _labelApplicationAxis; } }
        public IMotionAxis TapePositioningAxis { get { return _tapePositioningAxis; } }
        /// <summary>
        /// The same controller whose events this class handles.
        /// </summary>
        public TrioController Trio { get { return _trioController; } }
        public TrioControllerDriver.ITrioProgram RejectLabelPG { get { return _rejectLabelPG; } }
        public TrioControllerDriver.ITrioProgram SystemEnablePG { get { return _systemEnablePG; } }
        public TrioControllerDriver.ITrioProgram ClearPG { get { return _clearPG; } }

        /// <summary>
        /// Turns a nonzero error from a motion-complete event into text: four known codes take
        /// their message from settings, and any other value is split into two enum positions whose
        /// names are joined with a space.
        /// </summary>
        private string LookupErrorCode(int ErrorCode)
        {
            string ErrorText = string.Empty;



            switch (ErrorCode)
            {
                case TRIO_ERROR_CODE_REGISTRATION_MARK_NOT_FOUND:
                    ErrorText = Properties.Settings.Default.ErrorTextRegistrationIndexNotFound;
                    break;
                case TRIO_ERROR_CODE_LABEL_NOT_FOUND:
                    ErrorText = Properties.Settings.Default.ErrorTextLabelNotFound;
                    break;

                case TRIO_ERROR_CODE_MOTION_NOT_ENABLED:
                    ErrorText = Properties.Settings.Default.ErrorTextMotionNotEnabled;
                    break;

                case TRIO_ERROR_CODE_REJECT_LABEL_AREA_FULL:
                    ErrorText = Properties.Settings.Default.ErrorTextRejectFull;
                    break;

                default:
                    // Worked example: 1234 gives RowIndex 12 and PosIndex 34, which name
                    // InputSpare12 and OutputLabelApplyVerticalExtend, so the text is
                    // "InputSpare12 OutputLabelApplyVerticalExtend".
                    int RowIndex = ErrorCode / 100;
                    int PosIndex = ErrorCode % 100;
                    // Enum.GetName returns null for a position with no entry, above 47 or below 0,
                    // and string concatenation treats null as empty; 9050 therefore yields just a
                    // single space.
                    ErrorText = System.Enum.GetName(typeof(IOContainer.IOPointNames), RowIndex) + " " + System.Enum.GetName(typeof(IOContainer.IOPointNames), PosIndex);
                    break;

            }


            return ErrorText;

        }



        #endregion

        #region Private Members





        /// <summary>
        /// Passes axis data to every listed axis whose number matches; unlike the completion
        /// handler there is no break, so the search always covers the whole list.
        /// </summary>
        void _trioController_AxisInformationEvent(TrioAxisUpdateEventArgs e)
        {
            //Update the correct axis

            foreach (TrioMotionAxis TrioAxis in _trioMotionAxes)
            {
                if (e.Axis == TrioAxis.Number)
                {
                    TrioAxis.UpdateAxisParameters(e);
                }

            }
        }

        /// <summary>
        /// Routes one completion twice: first to the program whose Address equals the event
        /// address, then, independently, to the axis whose number equals the event axis. A match in
        /// the first loop does not skip the second.
        /// </summary>
        void Trio_MotionCompleteEvent(TrioMotionCompleteEventArgs e)
        {
            //Check to see if the program that completed is one of ours, if so, route the event

            foreach (TrioProgram TrioProgramX in _trioPrograms)
            {
                if (e.Address == TrioProgramX.Address)
                {
                    // Zero means success and passes false; any other value is converted to text by
                    // LookupErrorCode and passed as a string instead.
                    if (e.Error == 0)
                    {
                        TrioProgramX.NewCompleteEvent(false);
                    }
                    else
                    {
                        TrioProgramX.NewCompleteEvent(LookupErrorCode(e.Error));
                    }
                    // Only the first program with a matching address is notified.
                    break;
                }
            }
            //Update the correct axis
            foreach (TrioMotionAxis TrioAxis in _trioMotionAxes)
            {
                if (e.Axis == TrioAxis.Number)
                {

                    // The axis receives the raw address and error code, not the looked-up text.
                    TrioAxis.NewCompleteEvent(e.Address, e.Error);
                    break;
                }
            }
        }

        /// <summary>
        /// Searches inputs first and returns on a match, so an address shared by an input and an
        /// output only updates the input. Otherwise the first matching output is updated, and an
        /// unknown address is ignored.
        /// </summary>
        void _trioController_IOPointUpdateEvent(int address, bool state)
        {

            //Check to see if address is one of  ours and update appropriately

            foreach (InputPoint InputPointX in this.InputPoints)
            {
                if (InputPointX.Address == address)
                {
                    InputPointX.UpdateStateFromController(state);
                    return;

                }

            }


            foreach (OutputPoint OutputPointX in this.OutputPoints)
            {
                if (OutputPointX.Address == address)
                {
                    OutputPointX.UpdateStateFromController(state);
                    break;

                }
            }


        }

        /// <summary>
        /// Relays connection changes to status subscribers; with none attached the event is
        /// dropped.
        /// </summary>
        void _trioController_TrioConnectedUpdateEvent(IEventArgs e)
        {


            //Route event out 

            if (_statusIndicatorUpdate != null)
            {
                StatusIndicator.Colors Color;
                // The check is case-sensitive: any description containing "Not", such as "Not
                // Connected", sets the indicator red. Everything else sets it green.
                if (e.Description.Contains("Not"))
                {
                    Color = StatusIndicator.Colors.Red;
                }
                else
                {
                    Color = StatusIndicator.Colors.Green;
                }

                // The description is passed through unchanged alongside the chosen colour.
                _statusIndicatorUpdate(new StatusIndicatorUpdateArgs(e.Description, Color));

            }



        }
        #endregion

        #region Event handlers and Delegates

      
        /// <summary>
        /// Backing delegate for the event below; the connection handler checks it for null before
        /// invoking it.
        /// </summary>
        StatusIndicatorUpdate _statusIndicatorUpdate;
        public event StatusIndicatorUpdate StatusIndicatorUpdateEvent
        {
            // Synchronized makes add and remove lock on this instance, so concurrent subscriptions
            // and removals run one at a time.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _statusIndicatorUpdate += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _statusIndicatorUpdate -= value;
            }
        }

        /// <summary>
        /// Every call returns a new "Not Connected" / red value, whatever the current connection
        /// state.
        /// </summary>
        public StatusIndicatorUpdateArgs UpdateInfo
        {
            // Unlike connection updates, this value also carries "Digital I/O" as a second text.
            get { return new StatusIndicatorUpdateArgs("Not Connected", "Digital I/O", StatusIndicator.Colors.Red); }
        }

        #endregion





    }
}
