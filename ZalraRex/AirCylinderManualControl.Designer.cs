using System;
using System.Windows.Forms;

namespace ZalraRex
{
    partial class AirCylinderManualControl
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
            this.gpboxPosition = new System.Windows.Forms.GroupBox();
            this.rdbtnRetract = new System.Windows.Forms.RadioButton();
            this.rdbtnExtend = new System.Windows.Forms.RadioButton();
            this.btnGo = new System.Windows.Forms.Button();
            this.gpboxSensors = new System.Windows.Forms.GroupBox();
            this.gpboxName = new System.Windows.Forms.GroupBox();
            this.chkboxMotionCompleteEvent = new System.Windows.Forms.CheckBox();
            this.gpBoxOutputs = new System.Windows.Forms.GroupBox();
            this.gpboxPosition.SuspendLayout();
            this.gpboxName.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpboxPosition
            // 
            this.gpboxPosition.Controls.Add(this.rdbtnRetract);
            this.gpboxPosition.Controls.Add(this.rdbtnExtend);
            this.gpboxPosition.Location = new System.Drawing.Point(39, 33);
            this.gpboxPosition.Name = "gpboxPosition";
            this.gpboxPosition.Size = new System.Drawing.Size(121, 83);
            this.gpboxPosition.TabIndex = 7;
            this.gpboxPosition.TabStop = false;
            this.gpboxPosition.Text = "Cylinder Position";
            // 
            // rdbtnRetract
            // 
            this.rdbtnRetract.AutoSize = true;
            this.rdbtnRetract.Checked = true;
            this.rdbtnRetract.Location = new System.Drawing.Point(30, 50);
            this.rdbtnRetract.Name = "rdbtnRetract";
            this.rdbtnRetract.Size = new System.Drawing.Size(60, 17);
            this.rdbtnRetract.TabIndex = 2;
            this.rdbtnRetract.TabStop = true;
            this.rdbtnRetract.Text = "Retract";
            this.rdbtnRetract.UseVisualStyleBackColor = true;
            // 
            // rdbtnExtend
            // 
            this.rdbtnExtend.AutoSize = true;
            this.rdbtnExtend.Location = new System.Drawing.Point(30, 27);
            this.rdbtnExtend.Name = "rdbtnExtend";
            this.rdbtnExtend.Size = new System.Drawing.Size(58, 17);
            this.rdbtnExtend.TabIndex = 1;
            this.rdbtnExtend.Text = "Extend";
            this.rdbtnExtend.UseVisualStyleBackColor = true;
            // 
            // btnGo
            // 
            this.btnGo.Location = new System.Drawing.Point(39, 134);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(74, 31);
            this.btnGo.TabIndex = 6;
            this.btnGo.Text = "Go";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // gpboxSensors
            // 
            this.gpboxSensors.Location = new System.Drawing.Point(192, 33);
            this.gpboxSensors.Name = "gpboxSensors";
            this.gpboxSensors.Size = new System.Drawing.Size(121, 83);
            this.gpboxSensors.TabIndex = 8;
            this.gpboxSensors.TabStop = false;
            this.gpboxSensors.Text = "Sensors";
            // 
            // gpboxName
            // 
            this.gpboxName.Controls.Add(this.gpBoxOutputs);
            this.gpboxName.Controls.Add(this.chkboxMotionCompleteEvent);
            this.gpboxName.Controls.Add(this.gpboxPosition);
            this.gpboxName.Controls.Add(this.gpboxSensors);
            this.gpboxName.Controls.Add(this.btnGo);
            this.gpboxName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpboxName.Location = new System.Drawing.Point(0, 0);
            this.gpboxName.Name = "gpboxName";
            this.gpboxName.Size = new System.Drawing.Size(497, 178);
            this.gpboxName.TabIndex = 9;
            this.gpboxName.TabStop = false;
            this.gpboxName.Text = "Air Cylinder Manual Control";
            // 
            // chkboxMotionCompleteEvent
            // 
            this.chkboxMotionCompleteEvent.AutoSize = true;
            this.chkboxMotionCompleteEvent.Location = new System.Drawing.Point(156, 142);
            this.chkboxMotionCompleteEvent.Name = "chkboxMotionCompleteEvent";
            this.chkboxMotionCompleteEvent.Size = new System.Drawing.Size(168, 17);
            this.chkboxMotionCompleteEvent.TabIndex = 9;
            this.chkboxMotionCompleteEvent.Text = "Show Motion Complete Dialog";
            this.chkboxMotionCompleteEvent.UseVisualStyleBackColor = true;
            // 
            // gpBoxOutputs
            // 
            this.gpBoxOutputs.Location = new System.Drawing.Point(344, 33);
            this.gpBoxOutputs.Name = "gpBoxOutputs";
            this.gpBoxOutputs.Size = new System.Drawing.Size(121, 83);
            this.gpBoxOutputs.TabIndex = 9;
            this.gpBoxOutputs.TabStop = false;
            this.gpBoxOutputs.Text = "Outputs";
            // 
            // AirCylinderManualControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpboxName);
            this.Name = "AirCylinderManualControl";
            this.Size = new System.Drawing.Size(497, 178);
            this.gpboxPosition.ResumeLayout(false);
            this.gpboxPosition.PerformLayout();
            this.gpboxName.ResumeLayout(false);
            this.gpboxName.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gpboxPosition;
        private System.Windows.Forms.RadioButton rdbtnRetract;
        private System.Windows.Forms.RadioButton rdbtnExtend;
        private System.Windows.Forms.Button btnGo;
        private System.Windows.Forms.GroupBox gpboxSensors;
        private System.Windows.Forms.GroupBox gpboxName;
        private System.Windows.Forms.CheckBox chkboxMotionCompleteEvent;
        private System.Windows.Forms.GroupBox gpBoxOutputs;
    }
}
