using System;

namespace ZalraRex
{
    partial class ManualControlSafetySystem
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
            this.btnEnable = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gpBoxStatus = new System.Windows.Forms.GroupBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnEnable
            // 
            this.btnEnable.Location = new System.Drawing.Point(16, 25);
            this.btnEnable.Name = "btnEnable";
            this.btnEnable.Size = new System.Drawing.Size(93, 54);
            this.btnEnable.TabIndex = 0;
            this.btnEnable.Text = "System Enable";
            this.btnEnable.UseVisualStyleBackColor = true;
            this.btnEnable.Click += new System.EventHandler(this.btnEnable_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnEnable);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(155, 480);
            this.panel1.TabIndex = 0;
            // 
            // gpBoxStatus
            // 
            this.gpBoxStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpBoxStatus.Location = new System.Drawing.Point(155, 0);
            this.gpBoxStatus.Name = "gpBoxStatus";
            this.gpBoxStatus.Size = new System.Drawing.Size(343, 480);
            this.gpBoxStatus.TabIndex = 3;
            this.gpBoxStatus.TabStop = false;
            this.gpBoxStatus.Text = "Status";
            // 
            // ManualControlSafetySystem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpBoxStatus);
            this.Controls.Add(this.panel1);
            this.Name = "ManualControlSafetySystem";
            this.Size = new System.Drawing.Size(498, 480);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnEnable;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gpBoxStatus;
    }
}
