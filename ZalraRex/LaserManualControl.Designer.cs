namespace ZalraRex
{
    partial class LaserManualControl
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
            this.lblMaxVelocity = new System.Windows.Forms.Label();
            this.lblMidVelocity = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.trackBarPower = new System.Windows.Forms.TrackBar();
            this.lblPowerUnits = new System.Windows.Forms.Label();
            this.txtCurrentPower = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gpBoxLaserControl = new System.Windows.Forms.GroupBox();
            this._softwareEnable = new ZalraRex.StatusIndicator();
            this._fireLaser = new ZalraRex.StatusIndicator();
            this._status = new ZalraRex.StatusIndicator();
            this.gpBoxLaserPower = new System.Windows.Forms.GroupBox();
            this._gasOn = new ZalraRex.StatusIndicator();
            this._gasPressureSensor = new ZalraRex.StatusIndicator();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPower)).BeginInit();
            this.gpBoxLaserControl.SuspendLayout();
            this.gpBoxLaserPower.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMaxVelocity
            // 
            this.lblMaxVelocity.AutoSize = true;
            this.lblMaxVelocity.Location = new System.Drawing.Point(241, 70);
            this.lblMaxVelocity.Name = "lblMaxVelocity";
            this.lblMaxVelocity.Size = new System.Drawing.Size(25, 13);
            this.lblMaxVelocity.TabIndex = 60;
            this.lblMaxVelocity.Text = "100";
            // 
            // lblMidVelocity
            // 
            this.lblMidVelocity.AutoSize = true;
            this.lblMidVelocity.Location = new System.Drawing.Point(125, 70);
            this.lblMidVelocity.Name = "lblMidVelocity";
            this.lblMidVelocity.Size = new System.Drawing.Size(19, 13);
            this.lblMidVelocity.TabIndex = 61;
            this.lblMidVelocity.Text = "50";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 13);
            this.label4.TabIndex = 59;
            this.label4.Text = "0";
            // 
            // trackBarPower
            // 
            this.trackBarPower.Location = new System.Drawing.Point(4, 36);
            this.trackBarPower.Maximum = 100;
            this.trackBarPower.Name = "trackBarPower";
            this.trackBarPower.Size = new System.Drawing.Size(262, 45);
            this.trackBarPower.TabIndex = 54;
            this.trackBarPower.TickFrequency = 10;
            this.trackBarPower.Scroll += new System.EventHandler(this.trackBarPower_Scroll);
            // 
            // lblPowerUnits
            // 
            this.lblPowerUnits.AutoSize = true;
            this.lblPowerUnits.Location = new System.Drawing.Point(104, 111);
            this.lblPowerUnits.Name = "lblPowerUnits";
            this.lblPowerUnits.Size = new System.Drawing.Size(31, 13);
            this.lblPowerUnits.TabIndex = 64;
            this.lblPowerUnits.Text = "Units";
            // 
            // txtCurrentPower
            // 
            this.txtCurrentPower.Location = new System.Drawing.Point(14, 108);
            this.txtCurrentPower.Name = "txtCurrentPower";
            this.txtCurrentPower.ReadOnly = true;
            this.txtCurrentPower.Size = new System.Drawing.Size(88, 20);
            this.txtCurrentPower.TabIndex = 63;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 92);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(74, 13);
            this.label6.TabIndex = 62;
            this.label6.Text = "Current Power";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 57;
            this.label2.Text = "Power (%)";
            // 
            // gpBoxLaserControl
            // 
            this.gpBoxLaserControl.Controls.Add(this._gasPressureSensor);
            this.gpBoxLaserControl.Controls.Add(this._gasOn);
            this.gpBoxLaserControl.Controls.Add(this._softwareEnable);
            this.gpBoxLaserControl.Controls.Add(this._fireLaser);
            this.gpBoxLaserControl.Controls.Add(this._status);
            this.gpBoxLaserControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpBoxLaserControl.Location = new System.Drawing.Point(0, 0);
            this.gpBoxLaserControl.Name = "gpBoxLaserControl";
            this.gpBoxLaserControl.Size = new System.Drawing.Size(267, 180);
            this.gpBoxLaserControl.TabIndex = 67;
            this.gpBoxLaserControl.TabStop = false;
            this.gpBoxLaserControl.Text = "Laser Control/Status";
            // 
            // _softwareEnable
            // 
            this._softwareEnable.Address = 0;
            this._softwareEnable.AddressLabelText = "Software Enable";
            this._softwareEnable.AddressWidth = 88;
            this._softwareEnable.ButtonLabelText = "Enabled";
            this._softwareEnable.ColorSelected = ZalraRex.StatusIndicator.Colors.Green;
            this._softwareEnable.Dock = System.Windows.Forms.DockStyle.Top;
            this._softwareEnable.IndicatorButtonPressed = true;
            this._softwareEnable.IndicatorIsButton = true;
            this._softwareEnable.Location = new System.Drawing.Point(3, 84);
            this._softwareEnable.Name = "_softwareEnable";
            this._softwareEnable.Size = new System.Drawing.Size(261, 34);
            this._softwareEnable.TabIndex = 2;
            // 
            // _fireLaser
            // 
            this._fireLaser.Address = 0;
            this._fireLaser.AddressLabelText = "Laser On/Off";
            this._fireLaser.AddressWidth = 88;
            this._fireLaser.ButtonLabelText = "OFF";
            this._fireLaser.ColorSelected = ZalraRex.StatusIndicator.Colors.Red;
            this._fireLaser.Dock = System.Windows.Forms.DockStyle.Top;
            this._fireLaser.IndicatorButtonPressed = false;
            this._fireLaser.IndicatorIsButton = true;
            this._fireLaser.Location = new System.Drawing.Point(3, 50);
            this._fireLaser.Name = "_fireLaser";
            this._fireLaser.Size = new System.Drawing.Size(261, 34);
            this._fireLaser.TabIndex = 1;
            // 
            // _status
            // 
            this._status.Address = 0;
            this._status.AddressLabelText = "Status";
            this._status.AddressWidth = 84;
            this._status.ButtonLabelText = "Connected";
            this._status.ColorSelected = ZalraRex.StatusIndicator.Colors.Green;
            this._status.Dock = System.Windows.Forms.DockStyle.Top;
            this._status.IndicatorButtonPressed = false;
            this._status.IndicatorIsButton = false;
            this._status.Location = new System.Drawing.Point(3, 16);
            this._status.Name = "_status";
            this._status.Size = new System.Drawing.Size(261, 34);
            this._status.TabIndex = 0;
            // 
            // gpBoxLaserPower
            // 
            this.gpBoxLaserPower.Controls.Add(this.label2);
            this.gpBoxLaserPower.Controls.Add(this.label6);
            this.gpBoxLaserPower.Controls.Add(this.lblMaxVelocity);
            this.gpBoxLaserPower.Controls.Add(this.txtCurrentPower);
            this.gpBoxLaserPower.Controls.Add(this.lblMidVelocity);
            this.gpBoxLaserPower.Controls.Add(this.lblPowerUnits);
            this.gpBoxLaserPower.Controls.Add(this.label4);
            this.gpBoxLaserPower.Controls.Add(this.trackBarPower);
            this.gpBoxLaserPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpBoxLaserPower.Location = new System.Drawing.Point(0, 180);
            this.gpBoxLaserPower.Name = "gpBoxLaserPower";
            this.gpBoxLaserPower.Size = new System.Drawing.Size(267, 135);
            this.gpBoxLaserPower.TabIndex = 68;
            this.gpBoxLaserPower.TabStop = false;
            this.gpBoxLaserPower.Text = "Laser Power";
            // 
            // _gasOn
            // 
            this._gasOn.Address = 0;
            this._gasOn.AddressLabelText = "Purge Assist Gas";
            this._gasOn.AddressWidth = 92;
            this._gasOn.ButtonLabelText = "OFF";
            this._gasOn.ColorSelected = ZalraRex.StatusIndicator.Colors.Red;
            this._gasOn.Dock = System.Windows.Forms.DockStyle.Top;
            this._gasOn.IndicatorButtonPressed = false;
            this._gasOn.IndicatorIsButton = true;
            this._gasOn.Location = new System.Drawing.Point(3, 118);
            this._gasOn.Name = "_gasOn";
            this._gasOn.Size = new System.Drawing.Size(261, 34);
            this._gasOn.TabIndex = 3;
            // 
            // _gasPressureSensor
            // 
            this._gasPressureSensor.Address = 0;
            this._gasPressureSensor.AddressLabelText = "Assist Gas Pressure";
            this._gasPressureSensor.AddressWidth = 88;
            this._gasPressureSensor.ButtonLabelText = "OK";
            this._gasPressureSensor.ColorSelected = ZalraRex.StatusIndicator.Colors.Green;
            this._gasPressureSensor.Dock = System.Windows.Forms.DockStyle.Top;
            this._gasPressureSensor.IndicatorButtonPressed = false;
            this._gasPressureSensor.IndicatorIsButton = false;
            this._gasPressureSensor.Location = new System.Drawing.Point(3, 152);
            this._gasPressureSensor.Name = "_gasPressureSensor";
            this._gasPressureSensor.Size = new System.Drawing.Size(261, 34);
            this._gasPressureSensor.TabIndex = 4;
            // 
            // LaserManualControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpBoxLaserPower);
            this.Controls.Add(this.gpBoxLaserControl);
            this.Name = "LaserManualControl";
            this.Size = new System.Drawing.Size(267, 315);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPower)).EndInit();
            this.gpBoxLaserControl.ResumeLayout(false);
            this.gpBoxLaserPower.ResumeLayout(false);
            this.gpBoxLaserPower.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lblMaxVelocity;
        private System.Windows.Forms.Label lblMidVelocity;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TrackBar trackBarPower;
        private System.Windows.Forms.Label lblPowerUnits;
        private System.Windows.Forms.TextBox txtCurrentPower;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gpBoxLaserControl;
        private System.Windows.Forms.GroupBox gpBoxLaserPower;
        private StatusIndicator _status;
        private StatusIndicator _fireLaser;
        private StatusIndicator _softwareEnable;
        private StatusIndicator _gasOn;
        private StatusIndicator _gasPressureSensor;
    }
}
