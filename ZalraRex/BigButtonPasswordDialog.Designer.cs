namespace ZalraRex
{
    partial class BigButtonPasswordDialog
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
            this.btnCancelNo = new System.Windows.Forms.Button();
            this.btnOKYes = new System.Windows.Forms.Button();
            this.passField = new System.Windows.Forms.TextBox();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.onScreenKeyboardButton1 = new ZalraRex.OnScreenKeyboardButton();
            this.SuspendLayout();
            // 
            // btnCancelNo
            // 
            this.btnCancelNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancelNo.Location = new System.Drawing.Point(250, 126);
            this.btnCancelNo.Name = "btnCancelNo";
            this.btnCancelNo.Size = new System.Drawing.Size(100, 60);
            this.btnCancelNo.TabIndex = 3;
            this.btnCancelNo.Text = "Cancel";
            this.btnCancelNo.UseVisualStyleBackColor = true;
            // 
            // btnOKYes
            // 
            this.btnOKYes.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOKYes.Location = new System.Drawing.Point(101, 126);
            this.btnOKYes.Name = "btnOKYes";
            this.btnOKYes.Size = new System.Drawing.Size(100, 60);
            this.btnOKYes.TabIndex = 2;
            this.btnOKYes.Text = "OK";
            this.btnOKYes.UseVisualStyleBackColor = true;
            this.btnOKYes.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // passField
            // 
            this.passField.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.passField.Location = new System.Drawing.Point(129, 69);
            this.passField.MaxLength = 64;
            this.passField.Name = "passField";
            this.passField.PasswordChar = '*';
            this.passField.Size = new System.Drawing.Size(200, 29);
            this.passField.TabIndex = 0;
            // 
            // lblPrompt
            // 
            this.lblPrompt.AutoSize = true;
            this.lblPrompt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrompt.Location = new System.Drawing.Point(26, 72);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(97, 24);
            this.lblPrompt.TabIndex = 7;
            this.lblPrompt.Text = "Password:";
            this.lblPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblInstructions
            // 
            this.lblInstructions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(26, 9);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(383, 48);
            this.lblInstructions.TabIndex = 9;
            this.lblInstructions.Text = "Enter an alphanumeric password by using a combination of A-Z, a-z, and 0-9.";
            // 
            // onScreenKeyboardButton1
            // 
            this.onScreenKeyboardButton1.FocusControl = null;
            this.onScreenKeyboardButton1.Location = new System.Drawing.Point(360, 66);
            this.onScreenKeyboardButton1.Name = "onScreenKeyboardButton1";
            this.onScreenKeyboardButton1.Size = new System.Drawing.Size(36, 36);
            this.onScreenKeyboardButton1.TabIndex = 10;
            this.onScreenKeyboardButton1.Visible = false;
            // 
            // BigButtonPasswordDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 213);
            this.Controls.Add(this.onScreenKeyboardButton1);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.passField);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.btnCancelNo);
            this.Controls.Add(this.btnOKYes);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(438, 247);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(438, 247);
            this.Name = "BigButtonPasswordDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Enter Password";
            this.Load += new System.EventHandler(this.BigButtonPasswordDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnCancelNo;
        private System.Windows.Forms.Button btnOKYes;
        private System.Windows.Forms.TextBox passField;
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Label lblInstructions;
        private OnScreenKeyboardButton onScreenKeyboardButton1;
    }
}
