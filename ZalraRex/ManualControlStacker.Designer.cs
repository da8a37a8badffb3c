namespace ZalraRex
{
    partial class ManualControlStacker
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBoxStacker = new System.Windows.Forms.GroupBox();
            this.groupBoxStatus = new System.Windows.Forms.GroupBox();
            this.groupBoxControl = new System.Windows.Forms.GroupBox();
            this.groupBoxSpeed = new System.Windows.Forms.GroupBox();
            this.radioButtonSlow = new System.Windows.Forms.RadioButton();
            this.radioButtonFast = new System.Windows.Forms.RadioButton();
            this.btnStop = new System.Windows.Forms.Button();
            this.chkbxMotionComplete = new System.Windows.Forms.CheckBox();
            this.btnEmpty = new System.Windows.Forms.Button();
            this.btnOverTravel = new System.Windows.Forms.Button();
            this.btnMoveDownNext = new System.Windows.Forms.Button();
            this.btnMoveUpNext = new System.Windows.Forms.Button();
            this.groupBoxStacker.SuspendLayout();
            this.groupBoxControl.SuspendLayout();
            this.groupBoxSpeed.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxStacker
            // 
            this.groupBoxStacker.Controls.Add(this.groupBoxStatus);
            this.groupBoxStacker.Controls.Add(this.groupBoxControl);
            this.groupBoxStacker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxStacker.Location = new System.Drawing.Point(0, 0);
            this.groupBoxStacker.Name = "groupBoxStacker";
            this.groupBoxStacker.Size = new System.Drawing.Size(532, 360);
            this.groupBoxStacker.TabIndex = 0;
            this.groupBoxStacker.TabStop = false;
            this.groupBoxStacker.Text = "Stacker";
            // 
            // groupBoxStatus
            // 
            this.groupBoxStatus.Location = new System.Drawing.Point(220, 20);
            this.groupBoxStatus.Margin = new System.Windows.Forms.Padding(20);
            this.groupBoxStatus.Name = "groupBoxStatus";
            this.groupBoxStatus.Size = new System.Drawing.Size(289, 328);
            this.groupBoxStatus.TabIndex = 1;
            this.groupBoxStatus.TabStop = false;
            this.groupBoxStatus.Text = "Status";
            // 
            // groupBoxControl
            // 
            this.groupBoxControl.Controls.Add(this.groupBoxSpeed);
            this.groupBoxControl.Controls.Add(this.btnStop);
            this.groupBoxControl.Controls.Add(this.chkbxMotionComplete);
            this.groupBoxControl.Controls.Add(this.btnEmpty);
            this.groupBoxControl.Controls.Add(this.btnOverTravel);
            this.groupBoxControl.Controls.Add(this.btnMoveDownNext);
            this.groupBoxControl.Controls.Add(this.btnMoveUpNext);
            this.groupBoxControl.Location = new System.Drawing.Point(20, 20);
            this.groupBoxControl.Margin = new System.Windows.Forms.Padding(20);
            this.groupBoxControl.Name = "groupBoxControl";
            this.groupBoxControl.Size = new System.Drawing.Size(173, 328);
            this.groupBoxControl.TabIndex = 0;
            this.groupBoxControl.TabStop = false;
            this.groupBoxControl.Text = "Control";
            // 
            // groupBoxSpeed
            // 
            this.groupBoxSpeed.Controls.Add(this.radioButtonSlow);
            this.groupBoxSpeed.Controls.Add(this.radioButtonFast);
            this.groupBoxSpeed.Location = new System.Drawing.Point(18, 245);
            this.groupBoxSpeed.Name = "groupBoxSpeed";
            this.groupBoxSpeed.Size = new System.Drawing.Size(134, 51);
            this.groupBoxSpeed.TabIndex = 0;
            this.groupBoxSpeed.TabStop = false;
            this.groupBoxSpeed.Text = "Speed";
            // 
            // radioButtonSlow
            // 
            this.radioButtonSlow.AutoSize = true;
            this.radioButtonSlow.Checked = true;
            this.radioButtonSlow.Location = new System.Drawing.Point(6, 19);
            this.radioButtonSlow.Name = "radioButtonSlow";
            this.radioButtonSlow.Size = new System.Drawing.Size(48, 17);
            this.radioButtonSlow.TabIndex = 1;
            this.radioButtonSlow.TabStop = true;
            this.radioButtonSlow.Text = "Slow";
            this.radioButtonSlow.UseVisualStyleBackColor = true;
            this.radioButtonSlow.CheckedChanged += new System.EventHandler(this.radioButtonStackerSpeed_CheckedChanged);
            // 
            // radioButtonFast
            // 
            this.radioButtonFast.AutoSize = true;
            this.radioButtonFast.Location = new System.Drawing.Point(85, 19);
            this.radioButtonFast.Name = "radioButtonFast";
            this.radioButtonFast.Size = new System.Drawing.Size(45, 17);
            this.radioButtonFast.TabIndex = 0;
            this.radioButtonFast.Text = "Fast";
            this.radioButtonFast.UseVisualStyleBackColor = true;
            this.radioButtonFast.CheckedChanged += new System.EventHandler(this.radioButtonStackerSpeed_CheckedChanged);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(18, 201);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(134, 38);
            this.btnStop.TabIndex = 5;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // chkbxMotionComplete
            // 
            this.chkbxMotionComplete.AutoSize = true;
            this.chkbxMotionComplete.Location = new System.Drawing.Point(18, 305);
            this.chkbxMotionComplete.Name = "chkbxMotionComplete";
            this.chkbxMotionComplete.Size = new System.Drawing.Size(142, 17);
            this.chkbxMotionComplete.TabIndex = 4;
            this.chkbxMotionComplete.Text = "Display Motion Complete";
            this.chkbxMotionComplete.UseVisualStyleBackColor = true;
            // 
            // btnEmpty
            // 
            this.btnEmpty.Location = new System.Drawing.Point(18, 157);
            this.btnEmpty.Name = "btnEmpty";
            this.btnEmpty.Size = new System.Drawing.Size(134, 38);
            this.btnEmpty.TabIndex = 3;
            this.btnEmpty.Text = "Move To Empty";
            this.btnEmpty.UseVisualStyleBackColor = true;
            this.btnEmpty.Click += new System.EventHandler(this.btnEmpty_Click);
            // 
            // btnOverTravel
            // 
            this.btnOverTravel.Location = new System.Drawing.Point(18, 113);
            this.btnOverTravel.Name = "btnOverTravel";
            this.btnOverTravel.Size = new System.Drawing.Size(134, 38);
            this.btnOverTravel.TabIndex = 2;
            this.btnOverTravel.Text = "Move to Over Travel";
            this.btnOverTravel.UseVisualStyleBackColor = true;
            this.btnOverTravel.Click += new System.EventHandler(this.btnOverTravel_Click);
            // 
            // btnMoveDownNext
            // 
            this.btnMoveDownNext.Location = new System.Drawing.Point(18, 69);
            this.btnMoveDownNext.Name = "btnMoveDownNext";
            this.btnMoveDownNext.Size = new System.Drawing.Size(134, 38);
            this.btnMoveDownNext.TabIndex = 1;
            this.btnMoveDownNext.Text = "Move Down to Next Item";
            this.btnMoveDownNext.UseVisualStyleBackColor = true;
            this.btnMoveDownNext.Click += new System.EventHandler(this.btnMoveDownNext_Click);
            // 
            // btnMoveUpNext
            // 
            this.btnMoveUpNext.Location = new System.Drawing.Point(18, 25);
            this.btnMoveUpNext.Name = "btnMoveUpNext";
            this.btnMoveUpNext.Size = new System.Drawing.Size(134, 38);
            this.btnMoveUpNext.TabIndex = 0;
            this.btnMoveUpNext.Text = "Move Up to Next Item";
            this.btnMoveUpNext.UseVisualStyleBackColor = true;
            this.btnMoveUpNext.Click += new System.EventHandler(this.btnMoveUpNext_Click);
            // 
            // ManualControlStacker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxStacker);
            this.Name = "ManualControlStacker";
            this.Size = new System.Drawing.Size(532, 360);
            this.groupBoxStacker.ResumeLayout(false);
            this.groupBoxControl.ResumeLayout(false);
            this.groupBoxControl.PerformLayout();
            this.groupBoxSpeed.ResumeLayout(false);
            this.groupBoxSpeed.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxStacker;
        private System.Windows.Forms.GroupBox groupBoxStatus;
        private System.Windows.Forms.GroupBox groupBoxControl;
        private System.Windows.Forms.Button btnMoveUpNext;
        private System.Windows.Forms.Button btnEmpty;
        private System.Windows.Forms.Button btnOverTravel;
        private System.Windows.Forms.Button btnMoveDownNext;
        private System.Windows.Forms.CheckBox chkbxMotionComplete;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.GroupBox groupBoxSpeed;
        private System.Windows.Forms.RadioButton radioButtonSlow;
        private System.Windows.Forms.RadioButton radioButtonFast;
    }
}
