using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZalraRex {
    /// <summary>Provides a dialog box with a progress bar</summary>
    public class frmProgressDialog : Form {
        private bool _closedByParent;
        private bool _closedByButton;
        private System.ComponentModel.IContainer components;
        private Button btnProgress;
        private ProgressBar prgsBar;
        private Label lblText;
        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread and can set the bar
        /// directly. It is owned by components and disposed with it.
        /// </summary>
        private Timer tmrProgress;
        
        ///<summary>Create a default iterration of the frmProgressDialog object.</summary>
        public frmProgressDialog() {
            InitializeComponent();
        }//end of frmProgressDialog()

        ///<summary>Create a frmProgressDialog.</summary>
        ///<param name="Caption">Caption above the progress bar</param>
        ///<param name="Message">Message above the caption (default is "")</param>
        public frmProgressDialog(string Caption, string Message)
            : this() {
            // Text sets the window title.
            Text = Caption;
            lblText.Text = Message;
        }//end of frmProgressDialog(string, string)

        ///<summary>Create a frmProgressDialog with a progress bar.</summary>
        ///<param name="Caption">Caption above the progress bar</param>
        ///<param name="Message">Message above the caption (default is "")</param>
        ///<param name="ShowProgressBar">Whether to show the progress bar or not (default is false)</param>
        public frmProgressDialog(string Caption, string Message, bool ShowProgressBar)
            : this(Caption, Message) {
            prgsBar.Visible = ShowProgressBar;
        }//end of frmProgressDialog(string, string, bool)

        ///<summary>Create a frmProgressDialog with a progress bar and without a cancel button.</summary>
        ///<param name="Caption">Caption above the progress bar</param>
        ///<param name="Message">Message above the caption (default is "")</param>
        ///<param name="ShowProgressBar">Whether to show the progress bar or not (default is false)</param>
        ///<param name="DontShowButton">Whether to show the cancel button or not (default is false)</param>
        public frmProgressDialog(string Caption, string Message, bool ShowProgressBar, bool DontShowButton)
            : this(Caption, Message, ShowProgressBar) {
            // The flag is inverted: true hides the button.
            btnProgress.Visible = !DontShowButton; //show button if DontShowButton is false
        }//end of frmProgressDialog(string, string, bool, bool)
        ///<summary>Create a frmProgressDialog.</summary>
        ///<param name="Caption">Caption above the progress bar</param>
        ///<param name="Message">Message above the caption (default is "")</param>
        ///<param name="ShowProgressBar">Whether to show the progress bar or not (default is false)</param>
        ///<param name="Button">Button Result for the button (default is Cancel).</param>
        public frmProgressDialog(string Caption, string Message, bool ShowProgressBar, DialogResult Button)
            : this(Caption, Message, ShowProgressBar) {
            // The button shows the enum name, so DialogResult.Abort reads "Abort".
            btnProgress.DialogResult = Button;
            btnProgress.Text = Button.ToString();
        }//end of frmProgressDialog(string, string, bool, DialogResult)

        ///<summary>Create a frmProgressDialog with a progress bar.</summary>
        ///<param name="Caption">Caption above the progress bar</param>
        ///<param name="Message">Message above the caption (default is "")</param>
        ///<param name="Button">Button Result for the button (default is Cancel).</param>
        public frmProgressDialog(string Caption, string Message, DialogResult Button)
            : this(Caption, Message, true, Button) {
        }//end of frmProgressDialog(string, string, DialogResult)

        ///<summary>Get the <see cref="ProgressBar">ProgressBar</see></summary>
        public ProgressBar PrgressBar { get { return prgsBar; } }

        ///<summary>Get/Set the progress timer interval in milliseconds</summary>
        public int ProgressTickMS { get { return tmrProgress.Interval; } set { tmrProgress.Interval = value; } }

        ///<summary>Allow the parent form to programatically close and set the DialogResult for this form to OK.</summary>
        public void CloseDialog() {
            // Set before Close so that FormClosing reports OK instead of the button's result.
            _closedByParent = true;
            Close();
        }//end of CloseDialog()

        //Tick event for the progress bar timer. Iterates the progress bar to the next value, or to the starting value if 
        //it has reached the maximum value.
        private void tmrProgress_Tick(object sender, System.EventArgs e) {
            // The bar loops forever. PerformStep adds Step and stops at Maximum, and the next tick
            // resets it to Minimum. With the defaults of 0 to 100 and step 10, ten ticks fill the
            // bar and the eleventh empties it.
            if (this.prgsBar.Value < this.prgsBar.Maximum)
                this.prgsBar.PerformStep();
            else
                this.prgsBar.Value = this.prgsBar.Minimum;
        }//end of tmrProgress_Tick()

        //Click event for the cancel button
        private void btnProgress_Click(object sender, EventArgs e) {
            _closedByButton = true;
            Close();
        }//end of btnProgress_Click()

        private void frmProgressDialog_FormClosing(object sender, FormClosingEventArgs e) {
            // A parent close takes priority over the button. Closing any other way, such as from
            // the title bar, leaves DialogResult untouched here.
            if (_closedByParent)
                this.DialogResult = DialogResult.OK;
            else if (_closedByButton)
                this.DialogResult = this.btnProgress.DialogResult;
        }//end of frmProgressDialog_FormClosing()
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }//end of Dispose()
        //Setup components on the form.
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.btnProgress = new System.Windows.Forms.Button();
            this.prgsBar = new System.Windows.Forms.ProgressBar();
            this.lblText = new System.Windows.Forms.Label();
            this.tmrProgress = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // btnProgress
            // 
            this.btnProgress.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnProgress.Location = new System.Drawing.Point(108, 141);
            this.btnProgress.Name = "btnProgress";
            this.btnProgress.Size = new System.Drawing.Size(76, 28);
            this.btnProgress.TabIndex = 0;
            this.btnProgress.Text = "Cancel";
            this.btnProgress.Click += new System.EventHandler(this.btnProgress_Click);
            // 
            // prgsBar
            // 
            this.prgsBar.Location = new System.Drawing.Point(22, 79);
            this.prgsBar.Name = "prgsBar";
            this.prgsBar.Size = new System.Drawing.Size(246, 45);
            this.prgsBar.TabIndex = 1;
            // 
            // lblText
            // 
            this.lblText.Location = new System.Drawing.Point(21, 20);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(247, 46);
            this.lblText.TabIndex = 2;
            this.lblText.Text = "lblText";
            // 
            // tmrProgress
            // 
            this.tmrProgress.Enabled = true;
            this.tmrProgress.Tick += new System.EventHandler(this.tmrProgress_Tick);
            // 
            // frmProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnProgress;
            this.ClientSize = new System.Drawing.Size(294, 178);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.prgsBar);
            this.Controls.Add(this.btnProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(300, 210);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 210);
            this.Name = "frmProgressDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmProgressDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmProgressDialog_FormClosing);
            this.ResumeLayout(false);

        }//end of InitializeComponent()
    }//end of class frmProgressDialog
}//end of namespace ZalraRex
