namespace GardeLin
{
    partial class ManualControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnLogout = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.onScreenKeyboardButton1 = new ZalraRex.OnScreenKeyboardButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageSafetySystem = new System.Windows.Forms.TabPage();
            this.btnSystemEnable = new System.Windows.Forms.Button();
            this.manualControlSafetySystem1 = new ZalraRex.ManualControlSafetySystem();
            this.tabPageLabelApplicatorAxis = new System.Windows.Forms.TabPage();
            this.manualControlVacuumPuffLabelApplication = new ZalraRex.ManualControlVacuumPuff();
            this.airCylinderManualControlLabelApplication = new ZalraRex.AirCylinderManualControl();
            this.axisManualControlLabelApplicator = new ZalraRex.AxisManualControl();
            this.tabPageLabelApplication = new System.Windows.Forms.TabPage();
            this.readerManualControlRFID = new ZalraRex.ReaderManualControl();
            this.airCylinderManualControlProductClamp2 = new ZalraRex.AirCylinderManualControl();
            this.airCylinderManualControlProductClamp1 = new ZalraRex.AirCylinderManualControl();
            this.tabPageTapePositionerAxis = new System.Windows.Forms.TabPage();
            this.airCylinderManualControlTapeTensionLockClamp = new ZalraRex.AirCylinderManualControl();
            this.airCylinderManualControlTapePositioningClamp = new ZalraRex.AirCylinderManualControl();
            this.airCylinderManualControlRollerTensionLock = new ZalraRex.AirCylinderManualControl();
            this.axisManualControlTapePositioner = new ZalraRex.AxisManualControl();
            this.tabPageTrio = new System.Windows.Forms.TabPage();
            this.btnTrioReport = new System.Windows.Forms.Button();
            this.trioProgramManualControlFindRegMark = new TrioControllerDriver.TrioProgramManualControl();
            this.trioProgramManualControlAutoMode = new TrioControllerDriver.TrioProgramManualControl();
            this.trioProgramManualControlApplyLabel = new TrioControllerDriver.TrioProgramManualControl();
            this.trioProgramManualControlClampProduct = new TrioControllerDriver.TrioProgramManualControl();
            this.serialDeviceDebugTrio = new ZalraRex.SerialDeviceDebug();
            this.trioProgramManualControlAcquireLabel = new TrioControllerDriver.TrioProgramManualControl();
            this.trioProgramManualControlPrepareToAcquireLabel = new TrioControllerDriver.TrioProgramManualControl();
            this.trioProgramManualControlTakeUpReel = new TrioControllerDriver.TrioProgramManualControl();
            this.tabPageYamahas = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.serialDeviceDebugTapePositioner = new ZalraRex.SerialDeviceDebug();
            this.serialDeviceDebugLabelApplicator = new ZalraRex.SerialDeviceDebug();
            this.tabPageIO = new System.Windows.Forms.TabPage();
            this.ioPanel1 = new ZalraRex.IOPanel();
            this.tabPageSystemDebug = new System.Windows.Forms.TabPage();
            this.systemDebugLabelApp = new ZalraRex.SystemDebug();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.settingsManager1 = new GardeLin.SettingsManager();
            this.tabPageStateMachines = new System.Windows.Forms.TabPage();
            this.stateMachineManualControl1 = new GardeLin.StateMachineManualControl();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageSafetySystem.SuspendLayout();
            this.tabPageLabelApplicatorAxis.SuspendLayout();
            this.tabPageLabelApplication.SuspendLayout();
            this.tabPageTapePositionerAxis.SuspendLayout();
            this.tabPageTrio.SuspendLayout();
            this.tabPageYamahas.SuspendLayout();
            this.tabPageIO.SuspendLayout();
            this.tabPageSystemDebug.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.tabPageStateMachines.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnLogout
            // 
            this.btnLogout.Location = new System.Drawing.Point(7, 230);
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.Size = new System.Drawing.Size(49, 46);
            this.btnLogout.TabIndex = 2;
            this.btnLogout.Text = "Logout";
            this.btnLogout.UseVisualStyleBackColor = true;
            this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.onScreenKeyboardButton1);
            this.panel1.Controls.Add(this.btnLogout);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(60, 621);
            this.panel1.TabIndex = 2;
            // 
            // onScreenKeyboardButton1
            // 
            this.onScreenKeyboardButton1.FocusControl = null;
            this.onScreenKeyboardButton1.Location = new System.Drawing.Point(12, 298);
            this.onScreenKeyboardButton1.Name = "onScreenKeyboardButton1";
            this.onScreenKeyboardButton1.Size = new System.Drawing.Size(36, 36);
            this.onScreenKeyboardButton1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(60, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1067, 621);
            this.panel2.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageSafetySystem);
            this.tabControl1.Controls.Add(this.tabPageLabelApplicatorAxis);
            this.tabControl1.Controls.Add(this.tabPageLabelApplication);
            this.tabControl1.Controls.Add(this.tabPageTapePositionerAxis);
            this.tabControl1.Controls.Add(this.tabPageTrio);
            this.tabControl1.Controls.Add(this.tabPageYamahas);
            this.tabControl1.Controls.Add(this.tabPageIO);
            this.tabControl1.Controls.Add(this.tabPageSystemDebug);
            this.tabControl1.Controls.Add(this.tabPageSettings);
            this.tabControl1.Controls.Add(this.tabPageStateMachines);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1067, 621);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPageSafetySystem
            // 
            this.tabPageSafetySystem.Controls.Add(this.btnSystemEnable);
            this.tabPageSafetySystem.Controls.Add(this.manualControlSafetySystem1);
            this.tabPageSafetySystem.Location = new System.Drawing.Point(4, 22);
            this.tabPageSafetySystem.Name = "tabPageSafetySystem";
            this.tabPageSafetySystem.Size = new System.Drawing.Size(1059, 595);
            this.tabPageSafetySystem.TabIndex = 10;
            this.tabPageSafetySystem.Text = "Safety System";
            this.tabPageSafetySystem.UseVisualStyleBackColor = true;
            // 
            // btnSystemEnable
            // 
            this.btnSystemEnable.Location = new System.Drawing.Point(13, 17);
            this.btnSystemEnable.Name = "btnSystemEnable";
            this.btnSystemEnable.Size = new System.Drawing.Size(115, 81);
            this.btnSystemEnable.TabIndex = 1;
            this.btnSystemEnable.Text = "System Enable";
            this.btnSystemEnable.UseVisualStyleBackColor = true;
            this.btnSystemEnable.Click += new System.EventHandler(this.btnSystemEnable_Click);
            // 
            // manualControlSafetySystem1
            // 
            this.manualControlSafetySystem1.Location = new System.Drawing.Point(3, 3);
            this.manualControlSafetySystem1.Name = "manualControlSafetySystem1";
            this.manualControlSafetySystem1.Size = new System.Drawing.Size(498, 480);
            this.manualControlSafetySystem1.TabIndex = 0;
            // 
            // tabPageLabelApplicatorAxis
            // 
            this.tabPageLabelApplicatorAxis.Controls.Add(this.manualControlVacuumPuffLabelApplication);
            this.tabPageLabelApplicatorAxis.Controls.Add(this.airCylinderManualControlLabelApplication);
            this.tabPageLabelApplicatorAxis.Controls.Add(this.axisManualControlLabelApplicator);
            this.tabPageLabelApplicatorAxis.Location = new System.Drawing.Point(4, 22);
            this.tabPageLabelApplicatorAxis.Name = "tabPageLabelApplicatorAxis";
            this.tabPageLabelApplicatorAxis.Size = new System.Drawing.Size(1059, 595);
            this.tabPageLabelApplicatorAxis.TabIndex = 3;
            this.tabPageLabelApplicatorAxis.Text = "Label Applicator Axis";
            this.tabPageLabelApplicatorAxis.UseVisualStyleBackColor = true;
            // 
            // manualControlVacuumPuffLabelApplication
            // 
            this.manualControlVacuumPuffLabelApplication.Location = new System.Drawing.Point(491, 276);
            this.manualControlVacuumPuffLabelApplication.Name = "manualControlVacuumPuffLabelApplication";
            this.manualControlVacuumPuffLabelApplication.Size = new System.Drawing.Size(381, 362);
            this.manualControlVacuumPuffLabelApplication.TabIndex = 2;
            // 
            // airCylinderManualControlLabelApplication
            // 
            this.airCylinderManualControlLabelApplication.Location = new System.Drawing.Point(3, 265);
            this.airCylinderManualControlLabelApplication.Name = "airCylinderManualControlLabelApplication";
            this.airCylinderManualControlLabelApplication.Size = new System.Drawing.Size(482, 182);
            this.airCylinderManualControlLabelApplication.TabIndex = 1;
            // 
            // axisManualControlLabelApplicator
            // 
            this.axisManualControlLabelApplicator.Location = new System.Drawing.Point(3, 3);
            this.axisManualControlLabelApplicator.Name = "axisManualControlLabelApplicator";
            this.axisManualControlLabelApplicator.Size = new System.Drawing.Size(698, 256);
            this.axisManualControlLabelApplicator.TabIndex = 0;
            // 
            // tabPageLabelApplication
            // 
            this.tabPageLabelApplication.Controls.Add(this.readerManualControlRFID);
            this.tabPageLabelApplication.Controls.Add(this.airCylinderManualControlProductClamp2);
            this.tabPageLabelApplication.Controls.Add(this.airCylinderManualControlProductClamp1);
            this.tabPageLabelApplication.Location = new System.Drawing.Point(4, 22);
            this.tabPageLabelApplication.Name = "tabPageLabelApplication";
            this.tabPageLabelApplication.Size = new System.Drawing.Size(1059, 595);
            this.tabPageLabelApplication.TabIndex = 5;
            this.tabPageLabelApplication.Text = "Label Application Station";
            this.tabPageLabelApplication.UseVisualStyleBackColor = true;
            // 
            // readerManualControlRFID
            // 
            this.readerManualControlRFID.Location = new System.Drawing.Point(506, 3);
            this.readerManualControlRFID.Name = "readerManualControlRFID";
            this.readerManualControlRFID.Size = new System.Drawing.Size(409, 318);
            this.readerManualControlRFID.TabIndex = 2;
            // 
            // airCylinderManualControlProductClamp2
            // 
            this.airCylinderManualControlProductClamp2.Location = new System.Drawing.Point(3, 187);
            this.airCylinderManualControlProductClamp2.Name = "airCylinderManualControlProductClamp2";
            this.airCylinderManualControlProductClamp2.Size = new System.Drawing.Size(497, 178);
            this.airCylinderManualControlProductClamp2.TabIndex = 1;
            // 
            // airCylinderManualControlProductClamp1
            // 
            this.airCylinderManualControlProductClamp1.Location = new System.Drawing.Point(3, 3);
            this.airCylinderManualControlProductClamp1.Name = "airCylinderManualControlProductClamp1";
            this.airCylinderManualControlProductClamp1.Size = new System.Drawing.Size(497, 178);
            this.airCylinderManualControlProductClamp1.TabIndex = 0;
            // 
            // tabPageTapePositionerAxis
            // 
            this.tabPageTapePositionerAxis.Controls.Add(this.airCylinderManualControlTapeTensionLockClamp);
            this.tabPageTapePositionerAxis.Controls.Add(this.airCylinderManualControlTapePositioningClamp);
            this.tabPageTapePositionerAxis.Controls.Add(this.airCylinderManualControlRollerTensionLock);
            this.tabPageTapePositionerAxis.Controls.Add(this.axisManualControlTapePositioner);
            this.tabPageTapePositionerAxis.Location = new System.Drawing.Point(4, 22);
            this.tabPageTapePositionerAxis.Name = "tabPageTapePositionerAxis";
            this.tabPageTapePositionerAxis.Size = new System.Drawing.Size(1059, 595);
            this.tabPageTapePositionerAxis.TabIndex = 4;
            this.tabPageTapePositionerAxis.Text = "TapePositionerAxis";
            this.tabPageTapePositionerAxis.UseVisualStyleBackColor = true;
            // 
            // airCylinderManualControlTapeTensionLockClamp
            // 
            this.airCylinderManualControlTapeTensionLockClamp.Location = new System.Drawing.Point(494, 187);
            this.airCylinderManualControlTapeTensionLockClamp.Name = "airCylinderManualControlTapeTensionLockClamp";
            this.airCylinderManualControlTapeTensionLockClamp.Size = new System.Drawing.Size(497, 178);
            this.airCylinderManualControlTapeTensionLockClamp.TabIndex = 6;
            // 
            // airCylinderManualControlTapePositioningClamp
            // 
            this.airCylinderManualControlTapePositioningClamp.Location = new System.Drawing.Point(494, 3);
            this.airCylinderManualControlTapePositioningClamp.Name = "airCylinderManualControlTapePositioningClamp";
            this.airCylinderManualControlTapePositioningClamp.Size = new System.Drawing.Size(497, 178);
            this.airCylinderManualControlTapePositioningClamp.TabIndex = 5;
            // 
            // airCylinderManualControlRollerTensionLock
            // 
            this.airCylinderManualControlRollerTensionLock.Location = new System.Drawing.Point(3, 265);
            this.airCylinderManualControlRollerTensionLock.Name = "airCylinderManualControlRollerTensionLock";
            this.airCylinderManualControlRollerTensionLock.Size = new System.Drawing.Size(471, 178);
            this.airCylinderManualControlRollerTensionLock.TabIndex = 4;
            // 
            // axisManualControlTapePositioner
            // 
            this.axisManualControlTapePositioner.Location = new System.Drawing.Point(3, 3);
            this.axisManualControlTapePositioner.Name = "axisManualControlTapePositioner";
            this.axisManualControlTapePositioner.Size = new System.Drawing.Size(485, 256);
            this.axisManualControlTapePositioner.TabIndex = 2;
            // 
            // tabPageTrio
            // 
            this.tabPageTrio.Controls.Add(this.btnTrioReport);
            this.tabPageTrio.Controls.Add(this.trioProgramManualControlFindRegMark);
            this.tabPageTrio.Controls.Add(this.trioProgramManualControlAutoMode);
            this.tabPageTrio.Controls.Add(this.trioProgramManualControlApplyLabel);
            this.tabPageTrio.Controls.Add(this.trioProgramManualControlClampProduct);
            this.tabPageTrio.Controls.Add(this.serialDeviceDebugTrio);
            this.tabPageTrio.Controls.Add(this.trioProgramManualControlAcquireLabel);
            this.tabPageTrio.Controls.Add(this.trioProgramManualControlPrepareToAcquireLabel);
            this.tabPageTrio.Controls.Add(this.trioProgramManualControlTakeUpReel);
            this.tabPageTrio.Location = new System.Drawing.Point(4, 22);
            this.tabPageTrio.Name = "tabPageTrio";
            this.tabPageTrio.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTrio.Size = new System.Drawing.Size(1059, 595);
            this.tabPageTrio.TabIndex = 0;
            this.tabPageTrio.Text = "Trio Page";
            this.tabPageTrio.UseVisualStyleBackColor = true;
            // 
            // btnTrioReport
            // 
            this.btnTrioReport.Location = new System.Drawing.Point(716, 432);
            this.btnTrioReport.Name = "btnTrioReport";
            this.btnTrioReport.Size = new System.Drawing.Size(75, 23);
            this.btnTrioReport.TabIndex = 101;
            this.btnTrioReport.Text = "Trio Report";
            this.btnTrioReport.UseVisualStyleBackColor = true;
            this.btnTrioReport.Click += new System.EventHandler(this.btnTrioReport_Click);
            // 
            // trioProgramManualControlFindRegMark
            // 
            this.trioProgramManualControlFindRegMark.Location = new System.Drawing.Point(490, 390);
            this.trioProgramManualControlFindRegMark.Name = "trioProgramManualControlFindRegMark";
            this.trioProgramManualControlFindRegMark.ProgramCompleteEventDialog = true;
            this.trioProgramManualControlFindRegMark.Size = new System.Drawing.Size(186, 122);
            this.trioProgramManualControlFindRegMark.TabIndex = 11;
            // 
            // trioProgramManualControlAutoMode
            // 
            this.trioProgramManualControlAutoMode.Location = new System.Drawing.Point(490, 134);
            this.trioProgramManualControlAutoMode.Name = "trioProgramManualControlAutoMode";
            this.trioProgramManualControlAutoMode.ProgramCompleteEventDialog = true;
            this.trioProgramManualControlAutoMode.Size = new System.Drawing.Size(186, 122);
            this.trioProgramManualControlAutoMode.TabIndex = 10;
            // 
            // trioProgramManualControlApplyLabel
            // 
            this.trioProgramManualControlApplyLabel.Location = new System.Drawing.Point(682, 134);
            this.trioProgramManualControlApplyLabel.Name = "trioProgramManualControlApplyLabel";
            this.trioProgramManualControlApplyLabel.ProgramCompleteEventDialog = true;
            this.trioProgramManualControlApplyLabel.Size = new System.Drawing.Size(186, 122);
            this.trioProgramManualControlApplyLabel.TabIndex = 9;
            // 
            // trioProgramManualControlClampProduct
            // 
            this.trioProgramManualControlClampProduct.Location = new System.Drawing.Point(490, 6);
            this.trioProgramManualControlClampProduct.Name = "trioProgramManualControlClampProduct";
            this.trioProgramManualControlClampProduct.ProgramCompleteEventDialog = true;
            this.trioProgramManualControlClampProduct.Size = new System.Drawing.Size(186, 122);
            this.trioProgramManualControlClampProduct.TabIndex = 7;
            // 
            // serialDeviceDebugTrio
            // 
            this.serialDeviceDebugTrio.Location = new System.Drawing.Point(35, 6);
            this.serialDeviceDebugTrio.Name = "serialDeviceDebugTrio";
            this.serialDeviceDebugTrio.Size = new System.Drawing.Size(426, 475);
            this.serialDeviceDebugTrio.TabIndex = 6;
            // 
            // trioProgramManualControlAcquireLabel
            // 
            this.trioProgramManualControlAcquireLabel.Location = new System.Drawing.Point(490, 262);
            this.trioProgramManualControlAcquireLabel.Name = "trioProgramManualControlAcquireLabel";
            this.trioProgramManualControlAcquireLabel.ProgramCompleteEventDialog = true;
            this.trioProgramManualControlAcquireLabel.Size = new System.Drawing.Size(186, 122);
            this.trioProgramManualControlAcquireLabel.TabIndex = 5;
            // 
            // trioProgramManualControlPrepareToAcquireLabel
            // 
            this.trioProgramManualControlPrepareToAcquireLabel.Location = new System.Drawing.Point(682, 6);
            this.trioProgramManualControlPrepareToAcquireLabel.Name = "trioProgramManualControlPrepareToAcquireLabel";
            this.trioProgramManualControlPrepareToAcquireLabel.ProgramCompleteEventDialog = true;
            this.trioProgramManualControlPrepareToAcquireLabel.Size = new System.Drawing.Size(186, 122);
            this.trioProgramManualControlPrepareToAcquireLabel.TabIndex = 4;
            // 
            // trioProgramManualControlTakeUpReel
            // 
            this.trioProgramManualControlTakeUpReel.Location = new System.Drawing.Point(682, 262);
            this.trioProgramManualControlTakeUpReel.Name = "trioProgramManualControlTakeUpReel";
            this.trioProgramManualControlTakeUpReel.ProgramCompleteEventDialog = true;
            this.trioProgramManualControlTakeUpReel.Size = new System.Drawing.Size(186, 122);
            this.trioProgramManualControlTakeUpReel.TabIndex = 3;
            // 
            // tabPageYamahas
            // 
            this.tabPageYamahas.Controls.Add(this.label2);
            this.tabPageYamahas.Controls.Add(this.label1);
            this.tabPageYamahas.Controls.Add(this.serialDeviceDebugTapePositioner);
            this.tabPageYamahas.Controls.Add(this.serialDeviceDebugLabelApplicator);
            this.tabPageYamahas.Location = new System.Drawing.Point(4, 22);
            this.tabPageYamahas.Name = "tabPageYamahas";
            this.tabPageYamahas.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageYamahas.Size = new System.Drawing.Size(1059, 595);
            this.tabPageYamahas.TabIndex = 1;
            this.tabPageYamahas.Text = "Yamaha Manual Controls";
            this.tabPageYamahas.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(147, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Label Applicator Yamaha Axis";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(503, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(145, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Tape Positioner Yamaha Axis";
            // 
            // serialDeviceDebugTapePositioner
            // 
            this.serialDeviceDebugTapePositioner.Location = new System.Drawing.Point(506, 51);
            this.serialDeviceDebugTapePositioner.Name = "serialDeviceDebugTapePositioner";
            this.serialDeviceDebugTapePositioner.Size = new System.Drawing.Size(413, 475);
            this.serialDeviceDebugTapePositioner.TabIndex = 1;
            // 
            // serialDeviceDebugLabelApplicator
            // 
            this.serialDeviceDebugLabelApplicator.Location = new System.Drawing.Point(30, 51);
            this.serialDeviceDebugLabelApplicator.Name = "serialDeviceDebugLabelApplicator";
            this.serialDeviceDebugLabelApplicator.Size = new System.Drawing.Size(413, 475);
            this.serialDeviceDebugLabelApplicator.TabIndex = 0;
            // 
            // tabPageIO
            // 
            this.tabPageIO.Controls.Add(this.ioPanel1);
            this.tabPageIO.Location = new System.Drawing.Point(4, 22);
            this.tabPageIO.Name = "tabPageIO";
            this.tabPageIO.Size = new System.Drawing.Size(1059, 595);
            this.tabPageIO.TabIndex = 7;
            this.tabPageIO.Text = "System IO";
            this.tabPageIO.UseVisualStyleBackColor = true;
            // 
            // ioPanel1
            // 
            this.ioPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ioPanel1.Location = new System.Drawing.Point(0, 0);
            this.ioPanel1.Name = "ioPanel1";
            this.ioPanel1.Size = new System.Drawing.Size(1059, 595);
            this.ioPanel1.TabIndex = 0;
            // 
            // tabPageSystemDebug
            // 
            this.tabPageSystemDebug.Controls.Add(this.systemDebugLabelApp);
            this.tabPageSystemDebug.Location = new System.Drawing.Point(4, 22);
            this.tabPageSystemDebug.Name = "tabPageSystemDebug";
            this.tabPageSystemDebug.Size = new System.Drawing.Size(1059, 595);
            this.tabPageSystemDebug.TabIndex = 8;
            this.tabPageSystemDebug.Text = "System Debug";
            this.tabPageSystemDebug.UseVisualStyleBackColor = true;
            // 
            // systemDebugLabelApp
            // 
            this.systemDebugLabelApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemDebugLabelApp.Location = new System.Drawing.Point(0, 0);
            this.systemDebugLabelApp.Name = "systemDebugLabelApp";
            this.systemDebugLabelApp.Size = new System.Drawing.Size(1059, 595);
            this.systemDebugLabelApp.TabIndex = 0;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.settingsManager1);
            this.tabPageSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new System.Drawing.Size(1059, 595);
            this.tabPageSettings.TabIndex = 9;
            this.tabPageSettings.Text = "Settings";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // settingsManager1
            // 
            this.settingsManager1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsManager1.Location = new System.Drawing.Point(0, 0);
            this.settingsManager1.Name = "settingsManager1";
            this.settingsManager1.Size = new System.Drawing.Size(1059, 595);
            this.settingsManager1.TabIndex = 0;
            // 
            // tabPageStateMachines
            // 
            this.tabPageStateMachines.Controls.Add(this.stateMachineManualControl1);
            this.tabPageStateMachines.Location = new System.Drawing.Point(4, 22);
            this.tabPageStateMachines.Name = "tabPageStateMachines";
            this.tabPageStateMachines.Size = new System.Drawing.Size(1059, 595);
            this.tabPageStateMachines.TabIndex = 11;
            this.tabPageStateMachines.Text = "StateMachines";
            this.tabPageStateMachines.UseVisualStyleBackColor = true;
            // 
            // stateMachineManualControl1
            // 
            this.stateMachineManualControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stateMachineManualControl1.Location = new System.Drawing.Point(0, 0);
            this.stateMachineManualControl1.Name = "stateMachineManualControl1";
            this.stateMachineManualControl1.Size = new System.Drawing.Size(1059, 595);
            this.stateMachineManualControl1.TabIndex = 0;
            // 
            // ManualControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "ManualControl";
            this.Size = new System.Drawing.Size(1127, 621);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageSafetySystem.ResumeLayout(false);
            this.tabPageLabelApplicatorAxis.ResumeLayout(false);
            this.tabPageLabelApplication.ResumeLayout(false);
            this.tabPageTapePositionerAxis.ResumeLayout(false);
            this.tabPageTrio.ResumeLayout(false);
            this.tabPageYamahas.ResumeLayout(false);
            this.tabPageYamahas.PerformLayout();
            this.tabPageIO.ResumeLayout(false);
            this.tabPageSystemDebug.ResumeLayout(false);
            this.tabPageSettings.ResumeLayout(false);
            this.tabPageStateMachines.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnLogout;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageSafetySystem;
        private System.Windows.Forms.Button btnSystemEnable;
        private ZalraRex.ManualControlSafetySystem manualControlSafetySystem1;
        private System.Windows.Forms.TabPage tabPageLabelApplicatorAxis;
        private ZalraRex.ManualControlVacuumPuff manualControlVacuumPuffLabelApplication;
        private ZalraRex.AirCylinderManualControl airCylinderManualControlLabelApplication;
        private ZalraRex.AxisManualControl axisManualControlLabelApplicator;
        private System.Windows.Forms.TabPage tabPageLabelApplication;
        private ZalraRex.ReaderManualControl readerManualControlRFID;
        private ZalraRex.AirCylinderManualControl airCylinderManualControlProductClamp2;
        private ZalraRex.AirCylinderManualControl airCylinderManualControlProductClamp1;
        private System.Windows.Forms.TabPage tabPageTapePositionerAxis;
        private ZalraRex.AirCylinderManualControl airCylinderManualControlTapeTensionLockClamp;
        private ZalraRex.AirCylinderManualControl airCylinderManualControlTapePositioningClamp;
        private ZalraRex.AirCylinderManualControl airCylinderManualControlRollerTensionLock;
        private ZalraRex.AxisManualControl axisManualControlTapePositioner;
        private System.Windows.Forms.TabPage tabPageTrio;
        private System.Windows.Forms.Button btnTrioReport;
        private TrioControllerDriver.TrioProgramManualControl trioProgramManualControlFindRegMark;
        private TrioControllerDriver.TrioProgramManualControl trioProgramManualControlAutoMode;
        private TrioControllerDriver.TrioProgramManualControl trioProgramManualControlApplyLabel;
        private TrioControllerDriver.TrioProgramManualControl trioProgramManualControlClampProduct;
        private ZalraRex.SerialDeviceDebug serialDeviceDebugTrio;
        private TrioControllerDriver.TrioProgramManualControl trioProgramManualControlAcquireLabel;
        private TrioControllerDriver.TrioProgramManualControl trioProgramManualControlPrepareToAcquireLabel;
        private TrioControllerDriver.TrioProgramManualControl trioProgramManualControlTakeUpReel;
        private System.Windows.Forms.TabPage tabPageYamahas;
        private ZalraRex.SerialDeviceDebug serialDeviceDebugLabelApplicator;
        private System.Windows.Forms.TabPage tabPageIO;
        private ZalraRex.IOPanel ioPanel1;
        private System.Windows.Forms.TabPage tabPageSystemDebug;
        private ZalraRex.SystemDebug systemDebugLabelApp;
        private System.Windows.Forms.TabPage tabPageSettings;
        private SettingsManager settingsManager1;
        private System.Windows.Forms.TabPage tabPageStateMachines;
        private StateMachineManualControl stateMachineManualControl1;
        private System.Windows.Forms.Label label1;
        private ZalraRex.SerialDeviceDebug serialDeviceDebugTapePositioner;
        private System.Windows.Forms.Label label2;
        private ZalraRex.OnScreenKeyboardButton onScreenKeyboardButton1;
    }
}
