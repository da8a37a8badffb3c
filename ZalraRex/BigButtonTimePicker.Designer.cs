namespace ZalraRex
{
    partial class BigButtonTimePicker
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnUp = new System.Windows.Forms.Button();
            this.timePickControl = new System.Windows.Forms.DateTimePicker();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblDown = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(43, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(16, 31);
            this.panel1.TabIndex = 4;
            // 
            // btnUp
            // 
            this.btnUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnUp.Image = global::ZalraRex.Properties.Resources.UpArrow;
            this.btnUp.Location = new System.Drawing.Point(0, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(43, 31);
            this.btnUp.TabIndex = 3;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // timePickControl
            // 
            this.timePickControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.timePickControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timePickControl.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.timePickControl.Location = new System.Drawing.Point(59, 0);
            this.timePickControl.Name = "timePickControl";
            this.timePickControl.ShowUpDown = true;
            this.timePickControl.Size = new System.Drawing.Size(133, 29);
            this.timePickControl.TabIndex = 5;
            this.timePickControl.ValueChanged += new System.EventHandler(this.timePickControl_ValueChanged);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(192, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(16, 31);
            this.panel2.TabIndex = 6;
            // 
            // lblDown
            // 
            this.lblDown.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDown.Image = global::ZalraRex.Properties.Resources.DownArrow;
            this.lblDown.Location = new System.Drawing.Point(208, 0);
            this.lblDown.Name = "lblDown";
            this.lblDown.Size = new System.Drawing.Size(43, 31);
            this.lblDown.TabIndex = 7;
            this.lblDown.Click += new System.EventHandler(this.lblDown_Click);
            // 
            // BigButtonTimePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblDown);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.timePickControl);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnUp);
            this.Name = "BigButtonTimePicker";
            this.Size = new System.Drawing.Size(257, 31);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.DateTimePicker timePickControl;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblDown;
    }
}
