using System;
using System.Windows.Forms;

namespace ZalraRex
{
    partial class StateMachineManualControl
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
            this.groupBoxState = new System.Windows.Forms.GroupBox();
            this.comboBoxStates = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBoxCycle = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCycleCount = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownCycles = new System.Windows.Forms.NumericUpDown();
            this.btnStart = new System.Windows.Forms.Button();
            this.groupBoxStep = new System.Windows.Forms.GroupBox();
            this.btnStartStep = new System.Windows.Forms.Button();
            this.btnStep = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lstboxSteps = new System.Windows.Forms.ListBox();
            this.groupBoxState.SuspendLayout();
            this.groupBoxCycle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCycles)).BeginInit();
            this.groupBoxStep.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxState
            // 
            this.groupBoxState.Controls.Add(this.comboBoxStates);
            this.groupBoxState.Controls.Add(this.label4);
            this.groupBoxState.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxState.Location = new System.Drawing.Point(0, 0);
            this.groupBoxState.Name = "groupBoxState";
            this.groupBoxState.Size = new System.Drawing.Size(401, 60);
            this.groupBoxState.TabIndex = 2;
            this.groupBoxState.TabStop = false;
            this.groupBoxState.Text = "Select Function";
            // 
            // comboBoxStates
            // 
            this.comboBoxStates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStates.FormattingEnabled = true;
            this.comboBoxStates.Location = new System.Drawing.Point(3, 33);
            this.comboBoxStates.Name = "comboBoxStates";
            this.comboBoxStates.Size = new System.Drawing.Size(154, 21);
            this.comboBoxStates.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Location = new System.Drawing.Point(3, 16);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Function/Command";
            // 
            // groupBoxCycle
            // 
            this.groupBoxCycle.Controls.Add(this.label3);
            this.groupBoxCycle.Controls.Add(this.txtCycleCount);
            this.groupBoxCycle.Controls.Add(this.label2);
            this.groupBoxCycle.Controls.Add(this.numericUpDownCycles);
            this.groupBoxCycle.Controls.Add(this.btnStart);
            this.groupBoxCycle.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxCycle.Location = new System.Drawing.Point(0, 60);
            this.groupBoxCycle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.groupBoxCycle.Name = "groupBoxCycle";
            this.groupBoxCycle.Size = new System.Drawing.Size(401, 67);
            this.groupBoxCycle.TabIndex = 3;
            this.groupBoxCycle.TabStop = false;
            this.groupBoxCycle.Text = "Cycle Control";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(215, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Cycle Count";
            // 
            // txtCycleCount
            // 
            this.txtCycleCount.Location = new System.Drawing.Point(218, 34);
            this.txtCycleCount.Name = "txtCycleCount";
            this.txtCycleCount.ReadOnly = true;
            this.txtCycleCount.Size = new System.Drawing.Size(100, 20);
            this.txtCycleCount.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(111, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Cycles";
            // 
            // numericUpDownCycles
            // 
            this.numericUpDownCycles.Location = new System.Drawing.Point(114, 34);
            this.numericUpDownCycles.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownCycles.Name = "numericUpDownCycles";
            this.numericUpDownCycles.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownCycles.TabIndex = 4;
            this.numericUpDownCycles.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(19, 31);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 3;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // groupBoxStep
            // 
            this.groupBoxStep.Controls.Add(this.btnStartStep);
            this.groupBoxStep.Controls.Add(this.btnStep);
            this.groupBoxStep.Controls.Add(this.label1);
            this.groupBoxStep.Controls.Add(this.lstboxSteps);
            this.groupBoxStep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxStep.Location = new System.Drawing.Point(0, 127);
            this.groupBoxStep.Name = "groupBoxStep";
            this.groupBoxStep.Size = new System.Drawing.Size(401, 513);
            this.groupBoxStep.TabIndex = 4;
            this.groupBoxStep.TabStop = false;
            this.groupBoxStep.Text = "Step Control";
            // 
            // btnStartStep
            // 
            this.btnStartStep.Location = new System.Drawing.Point(19, 33);
            this.btnStartStep.Name = "btnStartStep";
            this.btnStartStep.Size = new System.Drawing.Size(75, 23);
            this.btnStartStep.TabIndex = 4;
            this.btnStartStep.Text = "Start";
            this.btnStartStep.UseVisualStyleBackColor = true;
            this.btnStartStep.Click += new System.EventHandler(this.btnStartStep_Click);
            // 
            // btnStep
            // 
            this.btnStep.Location = new System.Drawing.Point(105, 33);
            this.btnStep.Name = "btnStep";
            this.btnStep.Size = new System.Drawing.Size(75, 23);
            this.btnStep.TabIndex = 2;
            this.btnStep.Text = "Step";
            this.btnStep.UseVisualStyleBackColor = true;
            this.btnStep.Click += new System.EventHandler(this.btnStep_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Steps";
            // 
            // lstboxSteps
            // 
            this.lstboxSteps.FormattingEnabled = true;
            this.lstboxSteps.Location = new System.Drawing.Point(3, 76);
            this.lstboxSteps.Name = "lstboxSteps";
            this.lstboxSteps.Size = new System.Drawing.Size(395, 303);
            this.lstboxSteps.TabIndex = 0;
            // 
            // StateMachineManualControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxStep);
            this.Controls.Add(this.groupBoxCycle);
            this.Controls.Add(this.groupBoxState);
            this.Name = "StateMachineManualControl";
            this.Size = new System.Drawing.Size(401, 640);
            this.groupBoxState.ResumeLayout(false);
            this.groupBoxState.PerformLayout();
            this.groupBoxCycle.ResumeLayout(false);
            this.groupBoxCycle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCycles)).EndInit();
            this.groupBoxStep.ResumeLayout(false);
            this.groupBoxStep.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox groupBoxState;
        private GroupBox groupBoxCycle;
        private Label label3;
        private TextBox txtCycleCount;
        private Label label2;
        private NumericUpDown numericUpDownCycles;
        private Button btnStart;
        private GroupBox groupBoxStep;
        private Button btnStartStep;
        private Button btnStep;
        private Label label1;
        private ListBox lstboxSteps;
        private Label label4;
        private ComboBox comboBoxStates;
    }
}
