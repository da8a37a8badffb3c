namespace ZalraRex
{
    partial class OnScreenKeyboardForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.onScreenKeyboardcontrol1 = new OnScreenKeyboardcontrol();
            this.lblClose = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // onScreenKeyboardcontrol1
            // 
            this.onScreenKeyboardcontrol1.KeyboardType = KeyboardType.Standard;
            this.onScreenKeyboardcontrol1.Location = new System.Drawing.Point(2, 2);
            this.onScreenKeyboardcontrol1.Name = "onScreenKeyboardcontrol1";
            this.onScreenKeyboardcontrol1.Size = new System.Drawing.Size(993, 282);
            this.onScreenKeyboardcontrol1.TabIndex = 0;
            // 
            // lblClose
            // 
            this.lblClose.BackColor = System.Drawing.Color.Gray;
            this.lblClose.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClose.Location = new System.Drawing.Point(939, 228);
            this.lblClose.Margin = new System.Windows.Forms.Padding(0);
            this.lblClose.Name = "lblClose";
            this.lblClose.Size = new System.Drawing.Size(53, 53);
            this.lblClose.TabIndex = 1;
            this.lblClose.Text = "X";
            this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
            // 
            // OnScreenKeyboardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(997, 285);
            this.Controls.Add(this.lblClose);
            this.Controls.Add(this.onScreenKeyboardcontrol1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Location = new System.Drawing.Point(0, 400);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OnScreenKeyboardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "On Screen Keyboard";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.OnScreenKeyboardForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private OnScreenKeyboardcontrol onScreenKeyboardcontrol1;
        private System.Windows.Forms.Label lblClose;
    }
}
