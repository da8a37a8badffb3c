/*
 * Gives one program a small Run/Stop panel. Init must be called first to bind the ITrioProgram.
 * Run subscribes to the program's completion event, raises RunParamsEventHandler and then runs the
 * program. The completion handler unsubscribes itself and, if the checkbox is ticked, posts a
 * message box to the UI thread. Stop unsubscribes before stopping, so a stopped run brings no
 * dialog from this subscription.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalraRex; 

namespace TrioControllerDriver
{
    public class TrioProgramManualControl : UserControl
    {
        ITrioProgram _program;

        #region designer
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gpBoxCommand;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.CheckBox chkbxMotionComplete;
        private System.Windows.Forms.Button btnStop;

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
            this.gpBoxCommand = new System.Windows.Forms.GroupBox();
            this.chkbxMotionComplete = new System.Windows.Forms.CheckBox();
            this.btnRun = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.gpBoxCommand.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpBoxCommand
            // 
            this.gpBoxCommand.Controls.Add(this.btnStop);
            this.gpBoxCommand.Controls.Add(this.btnRun);
            this.gpBoxCommand.Controls.Add(this.chkbxMotionComplete);
            this.gpBoxCommand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpBoxCommand.Location = new System.Drawing.Point(0, 0);
            this.gpBoxCommand.Name = "gpBoxCommand";
            this.gpBoxCommand.Size = new System.Drawing.Size(200, 190);
            this.gpBoxCommand.TabIndex = 44;
            this.gpBoxCommand.TabStop = false;
            this.gpBoxCommand.Text = "Program Name";
            // 
            // chkbxMotionComplete
            // 
            this.chkbxMotionComplete.AutoSize = true;
            this.chkbxMotionComplete.Checked = true;
            this.chkbxMotionComplete.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbxMotionComplete.Location = new System.Drawing.Point(23, 95);
            this.chkbxMotionComplete.Name = "chkbxMotionComplete";
            this.chkbxMotionComplete.Size = new System.Drawing.Size(145, 17);
            this.chkbxMotionComplete.TabIndex = 24;
            this.chkbxMotionComplete.Text = "Program Complete Dialog";
            this.chkbxMotionComplete.UseVisualStyleBackColor = true;
            // 
            // btnRun
            // 
            this.btnRun.Location = new System.Drawing.Point(22, 30);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(60, 50);
            this.btnRun.TabIndex = 25;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(108, 30);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(60, 50);
            this.btnStop.TabIndex = 26;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // TrioProgramManualControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpBoxCommand);
            this.Name = "TrioProgramManualControl";
            this.Size = new System.Drawing.Size(200, 190);
            this.gpBoxCommand.ResumeLayout(false);
            this.gpBoxCommand.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region ctor
        /// <summary>
        /// Leaves _program null, so clicking either button before Init throws.
        /// </summary>
        public TrioProgramManualControl()
        {
            InitializeComponent();
        }
        #endregion

        #region member functions

        /// <summary>
        /// Init the program control
        /// </summary>        
        public void Init(ITrioProgram program)
        {
            _program = program;
            gpBoxCommand.Text = program.Name + " Manual Control";           
        }

        /// <summary>
        /// Overwrites the title that Init set.
        /// </summary>
        public string Caption
        {
            set { gpBoxCommand.Text = value; }
        }

        /// <summary>
        /// Unsubscribing first limits each subscription to one dialog. BeginInvoke posts the
        /// message box to the control's thread, whatever thread raised the event.
        /// </summary>
        private void _program_ProgramCompleteEvent(MotionCompleteEventArgs e)
        {
            //unsubscribe
            _program.ProgramCompleteEvent -= new MotionCompleteEventHandler(_program_ProgramCompleteEvent);
            if (chkbxMotionComplete.Checked)
            {
                this.BeginInvoke((MethodInvoker)delegate()
                {
                    MessageBox.Show(this, _program.Name + ((e.IsError) ? " Failed" : " Completed"), _program.Name + ((e.IsError) ? " Failed" : " Completed"), MessageBoxButtons.OK, ((e.IsError == true) ? MessageBoxIcon.Error : MessageBoxIcon.Exclamation));
                });
            }
        }

        #endregion
        public bool ProgramCompleteEventDialog
        {
            get { return chkbxMotionComplete.Checked; }
            set { chkbxMotionComplete.Checked = value; }
        }
        #region event handlers

        private void btnRun_Click(object sender, EventArgs e)
        {
            // Each click adds one subscription, so two clicks before completion subscribe twice,
            // and each completion removes only one of them.
            _program.ProgramCompleteEvent += new MotionCompleteEventHandler(_program_ProgramCompleteEvent);
            if (RunParamsEventHandler != null)
            {
                RunParamsEventHandler(new EventParams());
            }
            _program.Run();
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            //unsubscribe
            _program.ProgramCompleteEvent -= new MotionCompleteEventHandler(_program_ProgramCompleteEvent);
            _program.Stop();
        }
        public event EnhancedEventHandler RunParamsEventHandler;
        #endregion

    }
}
