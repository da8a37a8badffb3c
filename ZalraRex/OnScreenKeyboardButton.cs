using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalraRex
{
    /// <summary>
    /// A button that shows an on-screen keyboard form on touch panels without a physical keyboard.
    /// </summary>
    public class OnScreenKeyboardButton : UserControl
    {
        private OnScreenKeyboardForm oskf;
        Control _focusControl;

        /// <summary>
        /// Creates an on screen keyboard button for touch panels without a keyboard
        /// </summary>
        public OnScreenKeyboardButton()
        {
            InitializeComponent();
            // One form is created up front and reused on every click.
            oskf = new OnScreenKeyboardForm();
        }

        /// <summary>
        /// Returns the control that will receive text from the keyboard.
        /// </summary>
        public Control FocusControl
        {
            get { return _focusControl; }
            set { _focusControl = value; }
        }

        /// <summary>
        /// Sets the position of the OnScreenKeyboardForm
        /// </summary>
        /// <param name="X">The left of the OnScreenKeyboardForm</param>
        /// <param name="Y">The top of the OnScreenKeyboardForm</param>
        public void PositionKeyboard(int X, int Y)
        {
            // This applies only to the current form instance. A replacement created after a Close
            // starts at its own default location.
            oskf.Location = new Point(X, Y);
        }

        /// <summary>
        /// Closes the on screen keyboard form if shown
        /// </summary>
        public void CloseKeyboard()
        {
            // Closing a modeless form disposes it, so the next Show throws and the click handler
            // builds a new form.
            oskf.Close();
        }

        private void btnOnScreenKeyboard_Click(object sender, EventArgs e)
        {
            try
            {
                oskf.Show();
            }
            catch (Exception)
            {
                try
                {
                    // Recreate the form once. A second failure is only logged.
                    oskf = new OnScreenKeyboardForm();
                    oskf.Show();
                }
                catch (Exception ex)
                {

                    new TraceEntry("OnScreenKeyboardButton Error: " + ex.Message, System.Diagnostics.TraceLevel.Info, "ZalraRex");
                }
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Button btnOnScreenKeyboard;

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
            // The keyboard is a top-level form, so closing the hosting window does not close it.
            if (disposing) oskf.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOnScreenKeyboard = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOnScreenKeyboard
            // 
            this.btnOnScreenKeyboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOnScreenKeyboard.Image = global::ZalraRex.Properties.Resources.KeyboardKey;
            this.btnOnScreenKeyboard.Location = new System.Drawing.Point(0, 0);
            this.btnOnScreenKeyboard.Name = "btnOnScreenKeyboard";
            this.btnOnScreenKeyboard.Size = new System.Drawing.Size(36, 36);
            this.btnOnScreenKeyboard.TabIndex = 0;
            this.btnOnScreenKeyboard.UseVisualStyleBackColor = true;
            this.btnOnScreenKeyboard.Click += new System.EventHandler(this.btnOnScreenKeyboard_Click);
            // 
            // OnScreenKeyboardButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOnScreenKeyboard);
            this.Name = "OnScreenKeyboardButton";
            this.Size = new System.Drawing.Size(36, 36);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
