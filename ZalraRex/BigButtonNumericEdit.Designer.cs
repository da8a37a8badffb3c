namespace ZalraRex
{
    partial class BigButtonNumericEdit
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
            this.numericUpDownControl = new System.Windows.Forms.NumericUpDown();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownControl)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(43, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(16, 31);
            this.panel1.TabIndex = 2;
            // 
            // numericUpDownControl
            // 
            this.numericUpDownControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.numericUpDownControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.numericUpDownControl.Location = new System.Drawing.Point(59, 0);
            this.numericUpDownControl.Name = "numericUpDownControl";
            this.numericUpDownControl.Size = new System.Drawing.Size(72, 29);
            this.numericUpDownControl.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(131, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(16, 31);
            this.panel2.TabIndex = 4;
            // 
            // btnDown
            // 
            this.btnDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDown.Image = global::ZalraRex.Properties.Resources.DownArrow;
            this.btnDown.Location = new System.Drawing.Point(147, 0);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(43, 31);
            this.btnDown.TabIndex = 5;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnUp.Image = global::ZalraRex.Properties.Resources.UpArrow;
            this.btnUp.Location = new System.Drawing.Point(0, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(43, 31);
            this.btnUp.TabIndex = 1;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // BigButtonNumericEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.numericUpDownControl);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnUp);
            this.Name = "BigButtonNumericEdit";
            this.Size = new System.Drawing.Size(676, 31);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownControl)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.NumericUpDown numericUpDownControl;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnDown;
    }
}
