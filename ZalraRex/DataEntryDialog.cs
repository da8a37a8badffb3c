/*
 * Prompts for a number within given bounds. The controls are built in code here, and the
 * NumericUpDown shows two decimal places. AcceptButton and CancelButton map Enter to OK and Escape
 * to Cancel. The caller reads ResultData after checking DialogResult.
 */
using System;
using System.Windows.Forms;
using ZalraRex.Properties;

namespace ZalraRex
{
    /// <summary>
    /// Used to get numeric data from an operator
    /// </summary>
    public class DataEntryDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnOK;
        private Label lblDirections;
        private Button btnCancel;
        private NumericUpDown numericUpDownData;

        /// <summary>
        /// Gets the result as a double
        /// </summary>
        public double ResultData
        {
            get
            {
                // Returns the control's current value whether the dialog ended with OK or Cancel.
                return (double)numericUpDownData.Value;
            }
        }

        /// <summary>
        /// Dialog used to get numeric data from a user
        /// </summary>
        /// <param name="Caption"></param>
        /// <param name="Directions"></param>
        /// <param name="Data"></param>
        /// <param name="Max"></param>
        /// <param name="Min"></param>
        public DataEntryDialog(string Caption, string Directions, double Data, double Max, double Min)
        {
            InitializeComponent();
            lblDirections.Text = Directions;
            this.Text = Caption;
            // The bounds are set before Value because NumericUpDown throws
            // ArgumentOutOfRangeException for a value outside its range, and the default range is
            // 0 to 100. For example, Data 250 with Max 500 fails unless Maximum is raised first.
            // The decimal casts throw OverflowException for NaN or infinity.
            numericUpDownData.Maximum = (decimal)Max;
            numericUpDownData.Minimum = (decimal)Min;
            numericUpDownData.Value = (decimal)Data;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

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
            this.btnOK = new System.Windows.Forms.Button();
            this.lblDirections = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.numericUpDownData = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownData)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(40, 115);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 45);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblDirections
            // 
            this.lblDirections.Location = new System.Drawing.Point(37, 22);
            this.lblDirections.Name = "lblDirections";
            this.lblDirections.Size = new System.Drawing.Size(228, 38);
            this.lblDirections.TabIndex = 2;
            this.lblDirections.Text = "label1";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(190, 115);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 45);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // numericUpDownData
            // 
            this.numericUpDownData.DecimalPlaces = 2;
            this.numericUpDownData.Location = new System.Drawing.Point(40, 76);
            this.numericUpDownData.Name = "numericUpDownData";
            this.numericUpDownData.Size = new System.Drawing.Size(225, 20);
            this.numericUpDownData.TabIndex = 4;
            this.numericUpDownData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DataEntryDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(305, 180);
            this.Controls.Add(this.numericUpDownData);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblDirections);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataEntryDialog";
            this.ShowIcon = false;
            this.Text = "DataEntryDialog";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownData)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
