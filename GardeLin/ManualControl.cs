/*
 * A tabbed WinForms control for running the machine by hand. After construction, Init must be
 * called: it hands each child control the axis, air-cylinder state machine, Trio program, serial
 * connection or IO container it drives. It also stores the IO container for the button handlers
 * and registers names with the debug view. The buttons enable the system, write a Trio global
 * variable, or raise LogoutEvent.
 */
using System;
using System.Windows.Forms;
using ZalraRex;
using GardeLin.Properties;


namespace GardeLin
{
    public partial class ManualControl : UserControl
    {
        /// <summary>
        /// Set only by Init and read by the button handlers, so it stays null until Init has run.
        /// </summary>
        IOContainer _systemIO;

        public ManualControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each child control gets its source from one of the five arguments. Axis and Trio program
        /// controls take members of SystemIO. Cylinder, vacuum and RFID controls take members of
        /// SystemStateMachine. The two serial debug panels take the two axis connections.
        /// </summary>
        public void Init(SafetySystem Safety, IOContainer SystemIO, 
                         StateMachineLabelApplicator SystemStateMachine,
                         ZalraRex.IDeviceConnectionDebug LabelAppAxis, 
                         ZalraRex.IDeviceConnectionDebug TapePositAxis
                         )
        {
            _systemIO = SystemIO;
            manualControlSafetySystem1.Init(Safety);

            axisManualControlLabelApplicator.Init(SystemIO.LabelApplicationAxis);
            airCylinderManualControlLabelApplication.Init(SystemStateMachine.LabelApplyVerticalSM);
            manualControlVacuumPuffLabelApplication.Init(SystemStateMachine.LabelApplicationVacuumPuff);

            airCylinderManualControlProductClamp1.Init(SystemStateMachine.StateMachineProductHoldDown.ProductClamp1SM);
            airCylinderManualControlProductClamp2.Init(SystemStateMachine.StateMachineProductHoldDown.ProductClamp2SM);
            // The extra true argument is passed through to the reader control unchanged.
            readerManualControlRFID.Init(SystemStateMachine.RfidReader, true);

            axisManualControlTapePositioner.Init(SystemIO.TapePositioningAxis);
            airCylinderManualControlRollerTensionLock.Init(SystemStateMachine.TensionRollerLiftSM);
            airCylinderManualControlTapePositioningClamp.Init(SystemStateMachine.TapeClampPadSM);
            airCylinderManualControlTapeTensionLockClamp.Init(SystemStateMachine.TensionLockPadLiftSM);

            trioProgramManualControlAcquireLabel.Init(SystemIO.AcquireLabelPG);
            trioProgramManualControlPrepareToAcquireLabel.Init(SystemIO.PrepareToAcquireLabelPG);
            trioProgramManualControlTakeUpReel.Init(SystemIO.TakeUpReelPG);
            trioProgramManualControlApplyLabel.Init(SystemIO.ApplyLabelPG);
            trioProgramManualControlClampProduct.Init(SystemIO.ClampProductPG);
            trioProgramManualControlAutoMode.Init(SystemIO.AutoModePG);
            trioProgramManualControlFindRegMark.Init(SystemIO.FindFirstRegistrationMarkPG);

            serialDeviceDebugLabelApplicator.Init(LabelAppAxis);
            serialDeviceDebugTapePositioner.Init(TapePositAxis);

            ioPanel1.Init(SystemIO, 20, 150);

            stateMachineManualControl1.Init(SystemStateMachine);

            // Each debug item is registered by name before systemDebugLabelApp.Init runs. Init
            // receives the file name from the DebugFileNameToAutoLoad setting. The product
            // hold-down name is added twice, once here and once further down.
            systemDebugLabelApp.AddDebugItem(SystemStateMachine.Name);
            systemDebugLabelApp.AddDebugItem(SystemStateMachine.StateMachineProductHoldDown.Name);
            systemDebugLabelApp.AddDebugItem("IO");
            systemDebugLabelApp.AddDebugItem(SystemStateMachine.RfidReader.Name);
            systemDebugLabelApp.AddDebugItem(SystemIO.LabelApplicationAxis.Name);
            systemDebugLabelApp.AddDebugItem(SystemStateMachine.LabelApplyVerticalSM.Name);
            systemDebugLabelApp.AddDebugItem(SystemStateMachine.LabelApplicationVacuumPuff.Name);
            systemDebugLabelApp.AddDebugItem(SystemStateMachine.StateMachineProductHoldDown.Name);
            systemDebugLabelApp.AddDebugItem(SystemStateMachine.StateMachineProductHoldDown.ProductClamp1SM.Name);
            systemDebugLabelApp.AddDebugItem(SystemStateMachine.StateMachineProductHoldDown.ProductClamp2SM.Name);
            systemDebugLabelApp.AddDebugItem(SystemIO.TapePositioningAxis.Name);
            systemDebugLabelApp.AddDebugItem(SystemStateMachine.TensionRollerLiftSM.Name);
            systemDebugLabelApp.AddDebugItem(SystemStateMachine.TapeClampPadSM.Name);
            systemDebugLabelApp.AddDebugItem(SystemStateMachine.TensionLockPadLiftSM.Name);
            systemDebugLabelApp.AddDebugItem(SystemIO.Trio.Name);
            // The Trio name is reused with a suffix, so a Trio named "X" also registers "XStatus"
            // and "XMC".
            systemDebugLabelApp.AddDebugItem(SystemIO.Trio.Name + "Status");
            systemDebugLabelApp.AddDebugItem(SystemIO.Trio.Name + "MC");
            systemDebugLabelApp.AddDebugItem(LabelAppAxis.Name);
            systemDebugLabelApp.AddDebugItem(LabelAppAxis.Connection.Name);
            systemDebugLabelApp.AddDebugItem(TapePositAxis.Name);
            systemDebugLabelApp.AddDebugItem(TapePositAxis.Connection.Name);
            systemDebugLabelApp.AddDebugItem("operatorInterfaceMain");
            systemDebugLabelApp.Init(Settings.Default.DebugFileNameToAutoLoad);
        }

        /// <summary>
        /// Goes through the IO container stored by Init, so it relies on Init having run first.
        /// </summary>
        private void btnSystemEnable_Click(object sender, EventArgs e)
        {
            _systemIO.SystemEnable();
        }

        private void btnTrioReport_Click(object sender, EventArgs e)
        {
            // Writes the value 1 to Trio global variable 1022; nothing else is done here.
            _systemIO.Trio.SetGlobalVariable(1022, 1);
        }

        /// <summary>
        /// Backing delegate for LogoutEvent; it is null while no handler is subscribed.
        /// </summary>
        EnhancedEventHandler _logoutEvent;
        /// <summary>
        /// The custom accessors keep subscribers in the private delegate _logoutEvent, which the Logout
        /// button raises.
        /// </summary>
        public event EnhancedEventHandler LogoutEvent
        {
            add { _logoutEvent += value; }
            remove { _logoutEvent -= value; }
        }

        private void btnLogout_Click(object sender, EventArgs e)
        {
            // With no subscribers, the click does nothing. Otherwise each handler gets a new
            // EventParams.
            if (_logoutEvent != null)
                _logoutEvent(new EventParams());
        }
    }
}
