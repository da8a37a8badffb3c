namespace ZalraRex
{
    partial class ReaderManualControl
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
            this.btnRFIDStopScan = new System.Windows.Forms.Button();
            this.btnRFIDAutoScan = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownScanTime = new System.Windows.Forms.NumericUpDown();
            this.gpBoxReader = new System.Windows.Forms.GroupBox();
            this.richTextBoxRFID = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnWriteTest = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScanTime)).BeginInit();
            this.gpBoxReader.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRFIDStopScan
            // 
            this.btnRFIDStopScan.Location = new System.Drawing.Point(245, 18);
            this.btnRFIDStopScan.Name = "btnRFIDStopScan";
            this.btnRFIDStopScan.Size = new System.Drawing.Size(69, 39);
            this.btnRFIDStopScan.TabIndex = 5;
            this.btnRFIDStopScan.Text = "Stop Scan";
            this.btnRFIDStopScan.UseVisualStyleBackColor = true;
            this.btnRFIDStopScan.Click += new System.EventHandler(this.btnRFIDStopScan_Click);
            // 
            // btnRFIDAutoScan
            // 
            this.btnRFIDAutoScan.Location = new System.Drawing.Point(151, 17);
            this.btnRFIDAutoScan.Name = "btnRFIDAutoScan";
            this.btnRFIDAutoScan.Size = new System.Drawing.Size(76, 40);
            this.btnRFIDAutoScan.TabIndex = 4;
            this.btnRFIDAutoScan.Text = "Scan";
            this.btnRFIDAutoScan.UseVisualStyleBackColor = true;
            this.btnRFIDAutoScan.Click += new System.EventHandler(this.btnRFIDAutoScan_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Scan Time (seconds)";
            // 
            // numericUpDownScanTime
            // 
            this.numericUpDownScanTime.Location = new System.Drawing.Point(12, 33);
            this.numericUpDownScanTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownScanTime.Name = "numericUpDownScanTime";
            this.numericUpDownScanTime.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownScanTime.TabIndex = 8;
            this.numericUpDownScanTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // gpBoxReader
            // 
            this.gpBoxReader.Controls.Add(this.richTextBoxRFID);
            this.gpBoxReader.Controls.Add(this.label2);
            this.gpBoxReader.Controls.Add(this.panel1);
            this.gpBoxReader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpBoxReader.Location = new System.Drawing.Point(0, 0);
            this.gpBoxReader.Name = "gpBoxReader";
            this.gpBoxReader.Size = new System.Drawing.Size(409, 318);
            this.gpBoxReader.TabIndex = 10;
            this.gpBoxReader.TabStop = false;
            this.gpBoxReader.Text = "Reader Manual Control";
            // 
            // richTextBoxRFID
            // 
            this.richTextBoxRFID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxRFID.Location = new System.Drawing.Point(3, 104);
            this.richTextBoxRFID.Name = "richTextBoxRFID";
            this.richTextBoxRFID.Size = new System.Drawing.Size(403, 211);
            this.richTextBoxRFID.TabIndex = 13;
            this.richTextBoxRFID.Text = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(3, 91);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Read Data";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnWriteTest);
            this.panel1.Controls.Add(this.btnRFIDAutoScan);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnRFIDStopScan);
            this.panel1.Controls.Add(this.numericUpDownScanTime);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(403, 75);
            this.panel1.TabIndex = 11;
            // 
            // btnWriteTest
            // 
            this.btnWriteTest.Location = new System.Drawing.Point(327, 18);
            this.btnWriteTest.Name = "btnWriteTest";
            this.btnWriteTest.Size = new System.Drawing.Size(69, 39);
            this.btnWriteTest.TabIndex = 9;
            this.btnWriteTest.Text = "Test Write";
            this.btnWriteTest.UseVisualStyleBackColor = true;
            this.btnWriteTest.Visible = false;
            this.btnWriteTest.Click += new System.EventHandler(this.btnWriteTest_Click);
            // 
            // ReaderManualControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpBoxReader);
            this.Name = "ReaderManualControl";
            this.Size = new System.Drawing.Size(409, 318);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScanTime)).EndInit();
            this.gpBoxReader.ResumeLayout(false);
            this.gpBoxReader.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnRFIDStopScan;
        private System.Windows.Forms.Button btnRFIDAutoScan;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownScanTime;
        private System.Windows.Forms.GroupBox gpBoxReader;
        private System.Windows.Forms.RichTextBox richTextBoxRFID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnWriteTest;
    }
}
