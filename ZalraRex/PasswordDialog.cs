/*
 * A modal dialog that collects a password and can also require a matching confirmation entry and
 * show a live strength estimate. The constructor flags choose which of these appear. Each
 * keystroke in the password box can recompute the estimate from which character classes the text
 * contains. OK runs its checks in order and closes with DialogResult.OK only when all pass. The
 * caller then reads the text with getPass.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace ZalraRex
{
    public class PasswordDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.TextBox passField;
        private System.Windows.Forms.TextBox confirmField;
        private System.Windows.Forms.Label lblPassConfirm;
		private System.Windows.Forms.Label entropyStatus;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        /// <summary>
        /// When false, keystrokes skip the estimate and the status label is blanked.
        /// </summary>
        private bool _passStrengthInfo;
        /// <summary>
        /// When true, OK also needs confirmField to be filled and equal to passField.
        /// </summary>
        private bool _requireConfirm;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Controls exist only after InitializeComponent, so the label and visibility changes must
        /// follow it. The designer starts the confirmation pair hidden, and only this branch shows
        /// it.
        /// </summary>
        public PasswordDialog(bool PasswordStrengthInfo, bool RequireConfirm)
        {
            _passStrengthInfo = PasswordStrengthInfo;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            if (!_passStrengthInfo)
                entropyStatus.Text = "";
            _requireConfirm = RequireConfirm;
            if (RequireConfirm) {
                confirmField.Visible = true;
                lblPassConfirm.Visible = true;
            }
        }
        /// <summary>
        /// Neither strength information nor confirmation is used.
        /// </summary>
        public PasswordDialog()
            :this(false,false)
        {
        }
        /// <summary>
        /// Chains through the default constructor, so confirmation and strength info stay off.
        /// Passing false for HideTextEntered sets PasswordChar to '\0', which shows the typed
        /// characters in passField.
        /// </summary>
        public PasswordDialog(string FormText, string InstructionText, string PromptText, bool HideTextEntered) :
            this() {
                this.Text = FormText;
                this.lblInstructions.Text = InstructionText;
                this.lblPrompt.Text = PromptText;
                this.passField.PasswordChar = (HideTextEntered ? '*' : '\0');
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
			this.label1 = new System.Windows.Forms.Label();
			this.lblInstructions = new System.Windows.Forms.Label();
			this.lblPrompt = new System.Windows.Forms.Label();
			this.passField = new System.Windows.Forms.TextBox();
			this.confirmField = new System.Windows.Forms.TextBox();
			this.lblPassConfirm = new System.Windows.Forms.Label();
			this.entropyStatus = new System.Windows.Forms.Label();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 8);
			this.label1.TabIndex = 0;
			// 
			// lblInstructions
			// 
			this.lblInstructions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblInstructions.Location = new System.Drawing.Point(8, 24);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(304, 48);
			this.lblInstructions.TabIndex = 1;
			this.lblInstructions.Text = "Enter an alphanumeric password by using a combination of A-Z, a-z, and 0-9.";
			// 
			// lblPrompt
			// 
			this.lblPrompt.AutoSize = true;
			this.lblPrompt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPrompt.Location = new System.Drawing.Point(8, 80);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new System.Drawing.Size(56, 13);
			this.lblPrompt.TabIndex = 2;
			this.lblPrompt.Text = "Password:";
			this.lblPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// passField
			// 
			this.passField.Location = new System.Drawing.Point(83, 80);
			this.passField.MaxLength = 64;
			this.passField.Name = "passField";
			this.passField.PasswordChar = '*';
			this.passField.Size = new System.Drawing.Size(200, 20);
			this.passField.TabIndex = 0;
			this.passField.TextChanged += new System.EventHandler(this.passField_TextChanged);
			// 
			// confirmField
			// 
			this.confirmField.Location = new System.Drawing.Point(82, 104);
			this.confirmField.MaxLength = 64;
			this.confirmField.Name = "confirmField";
			this.confirmField.PasswordChar = '*';
			this.confirmField.Size = new System.Drawing.Size(200, 20);
			this.confirmField.TabIndex = 1;
			this.confirmField.Visible = false;
			// 
			// lblPassConfirm
			// 
			this.lblPassConfirm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPassConfirm.Location = new System.Drawing.Point(16, 104);
			this.lblPassConfirm.Name = "lblPassConfirm";
			this.lblPassConfirm.Size = new System.Drawing.Size(40, 16);
			this.lblPassConfirm.TabIndex = 4;
			this.lblPassConfirm.Text = "Confirm:";
			this.lblPassConfirm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblPassConfirm.Visible = false;
			// 
			// entropyStatus
			// 
			this.entropyStatus.Location = new System.Drawing.Point(8, 136);
			this.entropyStatus.Name = "entropyStatus";
			this.entropyStatus.Size = new System.Drawing.Size(312, 32);
			this.entropyStatus.TabIndex = 6;
			// 
			// okBtn
			// 
			this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okBtn.Location = new System.Drawing.Point(160, 168);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 3;
			this.okBtn.Text = "OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelBtn.Location = new System.Drawing.Point(240, 168);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 4;
			this.cancelBtn.Text = "Cancel";
			// 
			// PasswordDialog
			// 
			this.AcceptButton = this.okBtn;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(320, 197);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.entropyStatus);
			this.Controls.Add(this.confirmField);
			this.Controls.Add(this.lblPassConfirm);
			this.Controls.Add(this.passField);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.lblInstructions);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswordDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter Password";
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        private void okBtn_Click(object sender, System.EventArgs e)
        {
            // The checks run in this order and stop at the first failure. The dialog stays open so
            // the user can try again.
            if (passField.TextLength == 0)
            {
                MessageBox.Show(this,"Please enter a valid password.","Input Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
            if (_requireConfirm && confirmField.TextLength == 0)
            {
                MessageBox.Show(this, "Please re-enter the password to confirm it.", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // string.Equals compares ordinally, so case matters: "Abc" and "abc" do not match.
            if (_requireConfirm && !passField.Text.Equals(confirmField.Text))
            {
                MessageBox.Show(this, "The passwords do not match. Please try again.", "Password matching Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // This runs after the match check, so "abc!" typed twice still fails here.
            if (!IsAlphaNumeric(passField.Text))
            {
                MessageBox.Show(this, "Please enter an alphanumeric password. Please try again.", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Setting DialogResult on a modal form makes ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
            this.Close();

        }//end of okBtn_Click()
        private void passField_TextChanged(object sender, System.EventArgs e)
        {
            if (_passStrengthInfo)
                checkEffectiveBitSize(passField.TextLength);
        }//end of passField_TextChanged()
        /// <summary>
        /// Returns the raw text. Read it after ShowDialog has returned OK.
        /// </summary>
        public string getPass()
        {
            return passField.Text;
        }
        /// <summary>
        /// passSize is the text length, and the pool size comes from the classes found in the same
        /// text.
        /// </summary>
        private void checkEffectiveBitSize(int passSize)
        {
            int charSet = 0;
            string status = "";
            charSet = getCharSetUsed(passField.Text);

            // This is log2(charSet^length), which equals length × log2(charSet). Eight lowercase
            // letters give 8 × 4.70 ≈ 37.6, shown as a 38-bit key and rated mediocre. Empty text
            // gives Pow(0, 0) = 1 and 0 bits, and text of no counted class also gives 0 bits.
            double entropy = Math.Max(0, Math.Log(System.Math.Pow(charSet, passSize)) / Math.Log(2));
            // Bands run from 0 to 32 weak, above 32 to 64 mediocre, above 64 to 128 OK, and beyond
            // that great. Ten characters mixing lower case, upper case and digits give a pool of
            // 62 and 10 × 5.95 ≈ 59.5 bits, shown as a mediocre 60-bit key.
            if (entropy <= 32)
                status = "weak;";
            else if (entropy <= 64)
                status = "mediocre;";
            else if (entropy <= 128)
                status = "OK;";
            else if (entropy > 128)
                status = "great;";
            entropyStatus.Text = "Your password is " + status + " it is equivalent to a " + Math.Round(entropy, 0) + "-bit key.";
        }//end of checkEffectiveBitSize()
        /// <summary>
        /// The pool is the sum of the sizes of the classes present, not a count of distinct
        /// characters. So "aB3" gives 10 + 26 + 26 = 62, and all four classes give 93.
        /// </summary>
        private int getCharSetUsed(string pass)
        {
            int charSet = 0;
            if (containsNumbers(pass)) charSet += 10;           //+10
            if (containsLowerCaseChars(pass)) charSet += 26;    //+26
            if (containsUpperCaseChars(pass)) charSet += 26;    //+26
            if (containsPunctuation(pass)) charSet += 31;       //+31          = 93
            return charSet;
        }//end of getCharSetUsed
        private bool containsNumbers(string str)
        {
            Regex regexp = new Regex("[\\d]");
            return regexp.IsMatch(str);
        }//end of containsNumbers()
        private bool containsLowerCaseChars(string str)
        {
            Regex regexp = new Regex("[a-z]");
            return regexp.IsMatch(str);
        }//end of containsLowerCaseChars()
        private bool containsUpperCaseChars(string str)
        {
            Regex regexp = new Regex("[A-Z]");
            return regexp.IsMatch(str);
        }//end of containsUpperCaseChars()
        private bool containsPunctuation(string str)
        //these are the punctuation chars in the Ascii chart:  !"#$%&'()*+,-./ and :;<=>?@ and [\]^_` and {|}~
        {
            // \W matches any character that is not a letter, digit or underscore. The underscore
            // is listed separately because \W excludes it.
            Regex regexp = new Regex("[\\W|_]");
            return regexp.IsMatch(str);
        }//end of containsPunctuation()
        private bool IsAlphaNumeric(string str)
        {
            // This searches for any character outside the three ranges and returns the negation.
            // An empty string would pass, but okBtn_Click rejects empty input earlier.
            Regex regexp = new Regex("[^a-zA-Z0-9]");
            return (! regexp.IsMatch(str));
        }//end of IsAlphaNumeric()
    }//end of class PasswordDialog
}//end of namespace ZalraRex
