namespace ZalraRex
{
    partial class ManualControlVacuumPuff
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
            this.gpBoxVacuumAndPuff = new System.Windows.Forms.GroupBox();
            this.gpBoxVacuum = new System.Windows.Forms.GroupBox();
            this.radioButtonTimedVac = new System.Windows.Forms.RadioButton();
            this.radioButtonVacuumStayOn = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownVacuumTime = new System.Windows.Forms.NumericUpDown();
            this.btnStartVacuum = new System.Windows.Forms.Button();
            this.btnStopVacuum = new System.Windows.Forms.Button();
            this.gpBoxPuff = new System.Windows.Forms.GroupBox();
            this.checkBoxPuffAfterVacuum = new System.Windows.Forms.CheckBox();
            this.btnPuff = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownPuffTime = new System.Windows.Forms.NumericUpDown();
            this.gpBoxStatus = new System.Windows.Forms.GroupBox();
            this.chkbxPuffComplete = new System.Windows.Forms.CheckBox();
            this.chkbxVacuumComplete = new System.Windows.Forms.CheckBox();
            this.gpBoxVacuumAndPuff.SuspendLayout();
            this.gpBoxVacuum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVacuumTime)).BeginInit();
            this.gpBoxPuff.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPuffTime)).BeginInit();
            this.SuspendLayout();
            // 
            // gpBoxVacuumAndPuff
            // 
            this.gpBoxVacuumAndPuff.Controls.Add(this.gpBoxStatus);
            this.gpBoxVacuumAndPuff.Controls.Add(this.gpBoxPuff);
            this.gpBoxVacuumAndPuff.Controls.Add(this.gpBoxVacuum);
            this.gpBoxVacuumAndPuff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpBoxVacuumAndPuff.Location = new System.Drawing.Point(0, 0);
            this.gpBoxVacuumAndPuff.Name = "gpBoxVacuumAndPuff";
            this.gpBoxVacuumAndPuff.Size = new System.Drawing.Size(381, 362);
            this.gpBoxVacuumAndPuff.TabIndex = 0;
            this.gpBoxVacuumAndPuff.TabStop = false;
            this.gpBoxVacuumAndPuff.Text = "Vacuum Puff Manual Control";
            // 
            // gpBoxVacuum
            // 
            this.gpBoxVacuum.Controls.Add(this.chkbxVacuumComplete);
            this.gpBoxVacuum.Controls.Add(this.btnStopVacuum);
            this.gpBoxVacuum.Controls.Add(this.btnStartVacuum);
            this.gpBoxVacuum.Controls.Add(this.label1);
            this.gpBoxVacuum.Controls.Add(this.numericUpDownVacuumTime);
            this.gpBoxVacuum.Controls.Add(this.radioButtonVacuumStayOn);
            this.gpBoxVacuum.Controls.Add(this.radioButtonTimedVac);
            this.gpBoxVacuum.Location = new System.Drawing.Point(11, 19);
            this.gpBoxVacuum.Name = "gpBoxVacuum";
            this.gpBoxVacuum.Size = new System.Drawing.Size(205, 184);
            this.gpBoxVacuum.TabIndex = 0;
            this.gpBoxVacuum.TabStop = false;
            this.gpBoxVacuum.Text = "Vacuum";
            // 
            // radioButtonTimedVac
            // 
            this.radioButtonTimedVac.AutoSize = true;
            this.radioButtonTimedVac.Location = new System.Drawing.Point(18, 42);
            this.radioButtonTimedVac.Name = "radioButtonTimedVac";
            this.radioButtonTimedVac.Size = new System.Drawing.Size(96, 17);
            this.radioButtonTimedVac.TabIndex = 0;
            this.radioButtonTimedVac.Text = "Timed Vacuum";
            this.radioButtonTimedVac.UseVisualStyleBackColor = true;
            // 
            // radioButtonVacuumStayOn
            // 
            this.radioButtonVacuumStayOn.AutoSize = true;
            this.radioButtonVacuumStayOn.Checked = true;
            this.radioButtonVacuumStayOn.Location = new System.Drawing.Point(18, 19);
            this.radioButtonVacuumStayOn.Name = "radioButtonVacuumStayOn";
            this.radioButtonVacuumStayOn.Size = new System.Drawing.Size(130, 17);
            this.radioButtonVacuumStayOn.TabIndex = 1;
            this.radioButtonVacuumStayOn.TabStop = true;
            this.radioButtonVacuumStayOn.Text = "Vacuum Until Shut Off";
            this.radioButtonVacuumStayOn.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(41, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Vacuum Time (milliseconds)";
            // 
            // numericUpDownVacuumTime
            // 
            this.numericUpDownVacuumTime.Location = new System.Drawing.Point(44, 79);
            this.numericUpDownVacuumTime.Maximum = new decimal(new int[] {
            120000,
            0,
            0,
            0});
            this.numericUpDownVacuumTime.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownVacuumTime.Name = "numericUpDownVacuumTime";
            this.numericUpDownVacuumTime.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownVacuumTime.TabIndex = 10;
            this.numericUpDownVacuumTime.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // btnStartVacuum
            // 
            this.btnStartVacuum.Location = new System.Drawing.Point(13, 129);
            this.btnStartVacuum.Name = "btnStartVacuum";
            this.btnStartVacuum.Size = new System.Drawing.Size(79, 44);
            this.btnStartVacuum.TabIndex = 1;
            this.btnStartVacuum.Text = "Start Vacuum";
            this.btnStartVacuum.UseVisualStyleBackColor = true;
            this.btnStartVacuum.Click += new System.EventHandler(this.btnStartVacuum_Click);
            // 
            // btnStopVacuum
            // 
            this.btnStopVacuum.Location = new System.Drawing.Point(113, 129);
            this.btnStopVacuum.Name = "btnStopVacuum";
            this.btnStopVacuum.Size = new System.Drawing.Size(79, 44);
            this.btnStopVacuum.TabIndex = 11;
            this.btnStopVacuum.Text = "Stop Vacuum";
            this.btnStopVacuum.UseVisualStyleBackColor = true;
            this.btnStopVacuum.Click += new System.EventHandler(this.btnStopVacuum_Click);
            // 
            // gpBoxPuff
            // 
            this.gpBoxPuff.Controls.Add(this.chkbxPuffComplete);
            this.gpBoxPuff.Controls.Add(this.btnPuff);
            this.gpBoxPuff.Controls.Add(this.label2);
            this.gpBoxPuff.Controls.Add(this.checkBoxPuffAfterVacuum);
            this.gpBoxPuff.Controls.Add(this.numericUpDownPuffTime);
            this.gpBoxPuff.Location = new System.Drawing.Point(222, 21);
            this.gpBoxPuff.Name = "gpBoxPuff";
            this.gpBoxPuff.Size = new System.Drawing.Size(148, 182);
            this.gpBoxPuff.TabIndex = 1;
            this.gpBoxPuff.TabStop = false;
            this.gpBoxPuff.Text = "Puff";
            // 
            // checkBoxPuffAfterVacuum
            // 
            this.checkBoxPuffAfterVacuum.AutoSize = true;
            this.checkBoxPuffAfterVacuum.Location = new System.Drawing.Point(17, 19);
            this.checkBoxPuffAfterVacuum.Name = "checkBoxPuffAfterVacuum";
            this.checkBoxPuffAfterVacuum.Size = new System.Drawing.Size(112, 17);
            this.checkBoxPuffAfterVacuum.TabIndex = 0;
            this.checkBoxPuffAfterVacuum.Text = "Puff After Vacuum";
            this.checkBoxPuffAfterVacuum.UseVisualStyleBackColor = true;
            // 
            // btnPuff
            // 
            this.btnPuff.Location = new System.Drawing.Point(38, 127);
            this.btnPuff.Name = "btnPuff";
            this.btnPuff.Size = new System.Drawing.Size(79, 44);
            this.btnPuff.TabIndex = 12;
            this.btnPuff.Text = "Start Puff";
            this.btnPuff.UseVisualStyleBackColor = true;
            this.btnPuff.Click += new System.EventHandler(this.btnPuff_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Puff Time (milliseconds)";
            // 
            // numericUpDownPuffTime
            // 
            this.numericUpDownPuffTime.Location = new System.Drawing.Point(17, 61);
            this.numericUpDownPuffTime.Maximum = new decimal(new int[] {
            120000,
            0,
            0,
            0});
            this.numericUpDownPuffTime.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownPuffTime.Name = "numericUpDownPuffTime";
            this.numericUpDownPuffTime.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownPuffTime.TabIndex = 14;
            this.numericUpDownPuffTime.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // gpBoxStatus
            // 
            this.gpBoxStatus.Location = new System.Drawing.Point(11, 206);
            this.gpBoxStatus.Margin = new System.Windows.Forms.Padding(20);
            this.gpBoxStatus.Name = "gpBoxStatus";
            this.gpBoxStatus.Size = new System.Drawing.Size(359, 144);
            this.gpBoxStatus.TabIndex = 2;
            this.gpBoxStatus.TabStop = false;
            this.gpBoxStatus.Text = "Status";
            // 
            // chkbxPuffComplete
            // 
            this.chkbxPuffComplete.AutoSize = true;
            this.chkbxPuffComplete.Location = new System.Drawing.Point(17, 96);
            this.chkbxPuffComplete.Name = "chkbxPuffComplete";
            this.chkbxPuffComplete.Size = new System.Drawing.Size(129, 17);
            this.chkbxPuffComplete.TabIndex = 15;
            this.chkbxPuffComplete.Text = "Display Puff Complete";
            this.chkbxPuffComplete.UseVisualStyleBackColor = true;
            // 
            // chkbxVacuumComplete
            // 
            this.chkbxVacuumComplete.AutoSize = true;
            this.chkbxVacuumComplete.Location = new System.Drawing.Point(19, 105);
            this.chkbxVacuumComplete.Name = "chkbxVacuumComplete";
            this.chkbxVacuumComplete.Size = new System.Drawing.Size(149, 17);
            this.chkbxVacuumComplete.TabIndex = 16;
            this.chkbxVacuumComplete.Text = "Display Vacuum Complete";
            this.chkbxVacuumComplete.UseVisualStyleBackColor = true;
            // 
            // ManualControlVacuumPuff
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpBoxVacuumAndPuff);
            this.Name = "ManualControlVacuumPuff";
            this.Size = new System.Drawing.Size(381, 362);
            this.gpBoxVacuumAndPuff.ResumeLayout(false);
            this.gpBoxVacuum.ResumeLayout(false);
            this.gpBoxVacuum.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVacuumTime)).EndInit();
            this.gpBoxPuff.ResumeLayout(false);
            this.gpBoxPuff.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPuffTime)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gpBoxVacuumAndPuff;
        private System.Windows.Forms.GroupBox gpBoxVacuum;
        private System.Windows.Forms.RadioButton radioButtonVacuumStayOn;
        private System.Windows.Forms.RadioButton radioButtonTimedVac;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownVacuumTime;
        private System.Windows.Forms.Button btnStopVacuum;
        private System.Windows.Forms.Button btnStartVacuum;
        private System.Windows.Forms.GroupBox gpBoxPuff;
        private System.Windows.Forms.Button btnPuff;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxPuffAfterVacuum;
        private System.Windows.Forms.NumericUpDown numericUpDownPuffTime;
        private System.Windows.Forms.GroupBox gpBoxStatus;
        private System.Windows.Forms.CheckBox chkbxPuffComplete;
        private System.Windows.Forms.CheckBox chkbxVacuumComplete;

    }
}
