#pragma warning disable 1591

namespace ZalraRex
{
    partial class AxisManualControl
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
            this.components = new System.ComponentModel.Container();
            this.groupBoxAxisManualControl = new System.Windows.Forms.GroupBox();
            this.lblMaxVelocity = new System.Windows.Forms.Label();
            this.lblMidVelocity = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.trackBarVelocity = new System.Windows.Forms.TrackBar();
            this.lblVelocityUnits = new System.Windows.Forms.Label();
            this.txtCurrentVelocity = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lblPositionUnits = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gpBoxJog = new System.Windows.Forms.GroupBox();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnJogPositive = new System.Windows.Forms.Button();
            this.btnJogNegative = new System.Windows.Forms.Button();
            this.gpBoxCommandMove = new System.Windows.Forms.GroupBox();
            this.chkbxMotionComplete = new System.Windows.Forms.CheckBox();
            this.btnHome = new System.Windows.Forms.Button();
            this.btnGoCommandMove = new System.Windows.Forms.Button();
            this.lblMoveUnits = new System.Windows.Forms.Label();
            this.numericUpDownMoveUnits = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.rdbtnRelMove = new System.Windows.Forms.RadioButton();
            this.rdbtnAbsMove = new System.Windows.Forms.RadioButton();
            this.txtCurrentPosition = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tmrEnableCheck = new System.Windows.Forms.Timer(this.components);
            this.gpBoxIO = new System.Windows.Forms.GroupBox();
            this.groupBoxAxisManualControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVelocity)).BeginInit();
            this.gpBoxJog.SuspendLayout();
            this.gpBoxCommandMove.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMoveUnits)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxAxisManualControl
            // 
            this.groupBoxAxisManualControl.Controls.Add(this.gpBoxIO);
            this.groupBoxAxisManualControl.Controls.Add(this.lblMaxVelocity);
            this.groupBoxAxisManualControl.Controls.Add(this.lblMidVelocity);
            this.groupBoxAxisManualControl.Controls.Add(this.label4);
            this.groupBoxAxisManualControl.Controls.Add(this.trackBarVelocity);
            this.groupBoxAxisManualControl.Controls.Add(this.lblVelocityUnits);
            this.groupBoxAxisManualControl.Controls.Add(this.txtCurrentVelocity);
            this.groupBoxAxisManualControl.Controls.Add(this.label6);
            this.groupBoxAxisManualControl.Controls.Add(this.lblPositionUnits);
            this.groupBoxAxisManualControl.Controls.Add(this.label1);
            this.groupBoxAxisManualControl.Controls.Add(this.gpBoxJog);
            this.groupBoxAxisManualControl.Controls.Add(this.gpBoxCommandMove);
            this.groupBoxAxisManualControl.Controls.Add(this.txtCurrentPosition);
            this.groupBoxAxisManualControl.Controls.Add(this.label2);
            this.groupBoxAxisManualControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxAxisManualControl.Location = new System.Drawing.Point(0, 0);
            this.groupBoxAxisManualControl.Name = "groupBoxAxisManualControl";
            this.groupBoxAxisManualControl.Size = new System.Drawing.Size(698, 256);
            this.groupBoxAxisManualControl.TabIndex = 41;
            this.groupBoxAxisManualControl.TabStop = false;
            this.groupBoxAxisManualControl.Text = "Manual Control";
            // 
            // lblMaxVelocity
            // 
            this.lblMaxVelocity.AutoSize = true;
            this.lblMaxVelocity.Location = new System.Drawing.Point(246, 170);
            this.lblMaxVelocity.Name = "lblMaxVelocity";
            this.lblMaxVelocity.Size = new System.Drawing.Size(25, 13);
            this.lblMaxVelocity.TabIndex = 49;
            this.lblMaxVelocity.Text = "100";
            // 
            // lblMidVelocity
            // 
            this.lblMidVelocity.AutoSize = true;
            this.lblMidVelocity.Location = new System.Drawing.Point(130, 170);
            this.lblMidVelocity.Name = "lblMidVelocity";
            this.lblMidVelocity.Size = new System.Drawing.Size(19, 13);
            this.lblMidVelocity.TabIndex = 50;
            this.lblMidVelocity.Text = "50";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 170);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 13);
            this.label4.TabIndex = 48;
            this.label4.Text = "0";
            // 
            // trackBarVelocity
            // 
            this.trackBarVelocity.Location = new System.Drawing.Point(9, 136);
            this.trackBarVelocity.Maximum = 100;
            this.trackBarVelocity.Name = "trackBarVelocity";
            this.trackBarVelocity.Size = new System.Drawing.Size(262, 45);
            this.trackBarVelocity.TabIndex = 24;
            this.trackBarVelocity.TickFrequency = 10;
            this.trackBarVelocity.Scroll += new System.EventHandler(this.tbarVelocityPercent_Scroll);
            // 
            // lblVelocityUnits
            // 
            this.lblVelocityUnits.AutoSize = true;
            this.lblVelocityUnits.Location = new System.Drawing.Point(239, 218);
            this.lblVelocityUnits.Name = "lblVelocityUnits";
            this.lblVelocityUnits.Size = new System.Drawing.Size(31, 13);
            this.lblVelocityUnits.TabIndex = 53;
            this.lblVelocityUnits.Text = "Units";
            // 
            // txtCurrentVelocity
            // 
            this.txtCurrentVelocity.Location = new System.Drawing.Point(149, 215);
            this.txtCurrentVelocity.Name = "txtCurrentVelocity";
            this.txtCurrentVelocity.ReadOnly = true;
            this.txtCurrentVelocity.Size = new System.Drawing.Size(88, 20);
            this.txtCurrentVelocity.TabIndex = 52;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(146, 199);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(81, 13);
            this.label6.TabIndex = 51;
            this.label6.Text = "Current Velocity";
            // 
            // lblPositionUnits
            // 
            this.lblPositionUnits.AutoSize = true;
            this.lblPositionUnits.Location = new System.Drawing.Point(106, 218);
            this.lblPositionUnits.Name = "lblPositionUnits";
            this.lblPositionUnits.Size = new System.Drawing.Size(31, 13);
            this.lblPositionUnits.TabIndex = 47;
            this.lblPositionUnits.Text = "Units";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 118);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 45;
            this.label1.Text = "Velocity (%)";
            // 
            // gpBoxJog
            // 
            this.gpBoxJog.Controls.Add(this.btnStop);
            this.gpBoxJog.Controls.Add(this.btnJogPositive);
            this.gpBoxJog.Controls.Add(this.btnJogNegative);
            this.gpBoxJog.Location = new System.Drawing.Point(9, 20);
            this.gpBoxJog.Name = "gpBoxJog";
            this.gpBoxJog.Size = new System.Drawing.Size(262, 84);
            this.gpBoxJog.TabIndex = 46;
            this.gpBoxJog.TabStop = false;
            this.gpBoxJog.Text = "Jogging";
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(183, 19);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(60, 50);
            this.btnStop.TabIndex = 3;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnJogPositive
            // 
            this.btnJogPositive.Location = new System.Drawing.Point(100, 18);
            this.btnJogPositive.Name = "btnJogPositive";
            this.btnJogPositive.Size = new System.Drawing.Size(60, 50);
            this.btnJogPositive.TabIndex = 2;
            this.btnJogPositive.Text = "Jog +";
            this.btnJogPositive.UseVisualStyleBackColor = true;
            this.btnJogPositive.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnJogPositive_MouseDown);
            this.btnJogPositive.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnJogPositive_MouseUp);
            // 
            // btnJogNegative
            // 
            this.btnJogNegative.Location = new System.Drawing.Point(16, 19);
            this.btnJogNegative.Name = "btnJogNegative";
            this.btnJogNegative.Size = new System.Drawing.Size(60, 50);
            this.btnJogNegative.TabIndex = 1;
            this.btnJogNegative.Text = "Jog -";
            this.btnJogNegative.UseVisualStyleBackColor = true;
            this.btnJogNegative.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnJogNegative_MouseDown);
            this.btnJogNegative.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnJogNegative_MouseUp);
            // 
            // gpBoxCommandMove
            // 
            this.gpBoxCommandMove.Controls.Add(this.chkbxMotionComplete);
            this.gpBoxCommandMove.Controls.Add(this.btnHome);
            this.gpBoxCommandMove.Controls.Add(this.btnGoCommandMove);
            this.gpBoxCommandMove.Controls.Add(this.lblMoveUnits);
            this.gpBoxCommandMove.Controls.Add(this.numericUpDownMoveUnits);
            this.gpBoxCommandMove.Controls.Add(this.label3);
            this.gpBoxCommandMove.Controls.Add(this.rdbtnRelMove);
            this.gpBoxCommandMove.Controls.Add(this.rdbtnAbsMove);
            this.gpBoxCommandMove.Location = new System.Drawing.Point(285, 20);
            this.gpBoxCommandMove.Name = "gpBoxCommandMove";
            this.gpBoxCommandMove.Size = new System.Drawing.Size(191, 224);
            this.gpBoxCommandMove.TabIndex = 43;
            this.gpBoxCommandMove.TabStop = false;
            this.gpBoxCommandMove.Text = "Command Move";
            // 
            // chkbxMotionComplete
            // 
            this.chkbxMotionComplete.AutoSize = true;
            this.chkbxMotionComplete.Checked = true;
            this.chkbxMotionComplete.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbxMotionComplete.Location = new System.Drawing.Point(22, 124);
            this.chkbxMotionComplete.Name = "chkbxMotionComplete";
            this.chkbxMotionComplete.Size = new System.Drawing.Size(168, 17);
            this.chkbxMotionComplete.TabIndex = 24;
            this.chkbxMotionComplete.Text = "Show Motion Complete Dialog";
            this.chkbxMotionComplete.UseVisualStyleBackColor = true;
            // 
            // btnHome
            // 
            this.btnHome.Location = new System.Drawing.Point(108, 150);
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new System.Drawing.Size(60, 50);
            this.btnHome.TabIndex = 23;
            this.btnHome.Text = "Home";
            this.btnHome.UseVisualStyleBackColor = true;
            this.btnHome.Click += new System.EventHandler(this.btnHome_Click);
            // 
            // btnGoCommandMove
            // 
            this.btnGoCommandMove.Location = new System.Drawing.Point(22, 150);
            this.btnGoCommandMove.Name = "btnGoCommandMove";
            this.btnGoCommandMove.Size = new System.Drawing.Size(60, 50);
            this.btnGoCommandMove.TabIndex = 6;
            this.btnGoCommandMove.Text = "Move";
            this.btnGoCommandMove.UseVisualStyleBackColor = true;
            this.btnGoCommandMove.Click += new System.EventHandler(this.btnGoCommandMove_Click);
            // 
            // lblMoveUnits
            // 
            this.lblMoveUnits.AutoSize = true;
            this.lblMoveUnits.Location = new System.Drawing.Point(136, 95);
            this.lblMoveUnits.Name = "lblMoveUnits";
            this.lblMoveUnits.Size = new System.Drawing.Size(31, 13);
            this.lblMoveUnits.TabIndex = 5;
            this.lblMoveUnits.Text = "Units";
            // 
            // numericUpDownMoveUnits
            // 
            this.numericUpDownMoveUnits.DecimalPlaces = 3;
            this.numericUpDownMoveUnits.Location = new System.Drawing.Point(22, 93);
            this.numericUpDownMoveUnits.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownMoveUnits.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.numericUpDownMoveUnits.Name = "numericUpDownMoveUnits";
            this.numericUpDownMoveUnits.Size = new System.Drawing.Size(108, 20);
            this.numericUpDownMoveUnits.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(121, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Move Distance/Position";
            // 
            // rdbtnRelMove
            // 
            this.rdbtnRelMove.AutoSize = true;
            this.rdbtnRelMove.Location = new System.Drawing.Point(22, 51);
            this.rdbtnRelMove.Name = "rdbtnRelMove";
            this.rdbtnRelMove.Size = new System.Drawing.Size(94, 17);
            this.rdbtnRelMove.TabIndex = 2;
            this.rdbtnRelMove.Text = "Relative Move";
            this.rdbtnRelMove.UseVisualStyleBackColor = true;
            // 
            // rdbtnAbsMove
            // 
            this.rdbtnAbsMove.AutoSize = true;
            this.rdbtnAbsMove.Checked = true;
            this.rdbtnAbsMove.Location = new System.Drawing.Point(22, 28);
            this.rdbtnAbsMove.Name = "rdbtnAbsMove";
            this.rdbtnAbsMove.Size = new System.Drawing.Size(96, 17);
            this.rdbtnAbsMove.TabIndex = 1;
            this.rdbtnAbsMove.TabStop = true;
            this.rdbtnAbsMove.Text = "Absolute Move";
            this.rdbtnAbsMove.UseVisualStyleBackColor = true;
            // 
            // txtCurrentPosition
            // 
            this.txtCurrentPosition.Location = new System.Drawing.Point(16, 215);
            this.txtCurrentPosition.Name = "txtCurrentPosition";
            this.txtCurrentPosition.ReadOnly = true;
            this.txtCurrentPosition.Size = new System.Drawing.Size(88, 20);
            this.txtCurrentPosition.TabIndex = 42;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 199);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 13);
            this.label2.TabIndex = 41;
            this.label2.Text = "Current Position";
            // 
            // tmrEnableCheck
            // 
            this.tmrEnableCheck.Interval = 250;
            this.tmrEnableCheck.Tick += new System.EventHandler(this.tmrEnableCheck_Tick);
            // 
            // gpBoxIO
            // 
            this.gpBoxIO.Location = new System.Drawing.Point(492, 20);
            this.gpBoxIO.Name = "gpBoxIO";
            this.gpBoxIO.Size = new System.Drawing.Size(197, 224);
            this.gpBoxIO.TabIndex = 54;
            this.gpBoxIO.TabStop = false;
            this.gpBoxIO.Text = "IO Status";
            // 
            // AxisManualControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxAxisManualControl);
            this.Name = "AxisManualControl";
            this.Size = new System.Drawing.Size(698, 256);
            this.groupBoxAxisManualControl.ResumeLayout(false);
            this.groupBoxAxisManualControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVelocity)).EndInit();
            this.gpBoxJog.ResumeLayout(false);
            this.gpBoxCommandMove.ResumeLayout(false);
            this.gpBoxCommandMove.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMoveUnits)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxAxisManualControl;
        private System.Windows.Forms.Label lblPositionUnits;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gpBoxJog;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnJogPositive;
        private System.Windows.Forms.Button btnJogNegative;
        private System.Windows.Forms.GroupBox gpBoxCommandMove;
        private System.Windows.Forms.Button btnHome;
        private System.Windows.Forms.Button btnGoCommandMove;
        private System.Windows.Forms.Label lblMoveUnits;
        private System.Windows.Forms.NumericUpDown numericUpDownMoveUnits;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rdbtnRelMove;
        private System.Windows.Forms.RadioButton rdbtnAbsMove;
        private System.Windows.Forms.TextBox txtCurrentPosition;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblMidVelocity;
        private System.Windows.Forms.Label lblMaxVelocity;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblVelocityUnits;
        private System.Windows.Forms.TextBox txtCurrentVelocity;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TrackBar trackBarVelocity;
        private System.Windows.Forms.CheckBox chkbxMotionComplete;
        private System.Windows.Forms.Timer tmrEnableCheck;
        private System.Windows.Forms.GroupBox gpBoxIO;
    }
}
#pragma warning restore 1591
