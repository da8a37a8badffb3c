/*
 * Modal password prompt. OK accepts only non-empty text made of A-Z, a-z and 0-9, then sets
 * DialogResult.OK and closes; Cancel closes through its DialogResult. The caller reads the text
 * with getPass afterward. Load clears the field, so a reused instance opens blank.
 */
using System;
using System.Windows.Forms;

namespace ZalraRex
{
    public partial class BigButtonPasswordDialog : Form
    {
        public BigButtonPasswordDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The on-screen keyboard button is hidden by the designer, so it appears only when this
        /// overload asks for it.
        /// </summary>
        public BigButtonPasswordDialog(bool ShowOnScreenKeyboardButton) : this()
        {
            onScreenKeyboardButton1.Visible = ShowOnScreenKeyboardButton;
        }

        private void BigButtonPasswordDialog_Load(object sender, EventArgs e)
        {
            passField.Text = string.Empty;
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            
            // Needed because the regex check finds no disallowed character in an empty string and
            // would accept it.
            if (passField.TextLength == 0)
            {
                BigBtnMessageBox.Show("Please enter a valid password.", "Input Error", BigBtnMessageBox.Buttons.OK, BigBtnMessageBox.Icons.Error);
            }
            else
            {
                if (IsAlphaNumeric(passField.Text))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    BigBtnMessageBox.Show("Please enter an alphanumeric password. Please try again.", "Input Error", BigBtnMessageBox.Buttons.OK, BigBtnMessageBox.Icons.Error);
                }
            }
        }

        private bool IsAlphaNumeric(string str)
        {
            // Matches any character outside the ASCII ranges. For example, "abc1" has no match and
            // is accepted, while "ab c" matches the space and is rejected; accented letters are
            // rejected too.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9]");
            return !reg.IsMatch(str);
        }

        public string getPass()
        {
            return passField.Text;
        }
    }
}
