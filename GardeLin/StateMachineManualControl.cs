/*
 * Gives manual buttons that each start one label-applicator operation on the
 * StateMachineLabelApplicator passed to Init: Init, Align Label, Acquire Label, Apply Label and
 * Tag. Each click subscribes the shared completion handler before starting its operation. The
 * handler shows the completion description in a message box and unsubscribes itself. Init must be
 * called before any button is clicked.
 */
using System;
using System.Windows.Forms;
using ZalraRex;
using YamahaControllerDriver;
using GardeLin.Properties;

namespace GardeLin
{
    public class StateMachineManualControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnRFID;
        private Button btnInit;
        private Button btnApplyLabel;
        private Button btnAlignFirstLabel;
        private Button btnAcquire;
        /// <summary>
        /// Stays null until Init is called. Every click handler dereferences it, so a click before
        /// Init throws NullReferenceException.
        /// </summary>
        StateMachineLabelApplicator _labelApplicatorSM;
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
            this.btnRFID = new System.Windows.Forms.Button();
            this.btnInit = new System.Windows.Forms.Button();
            this.btnApplyLabel = new System.Windows.Forms.Button();
            this.btnAlignFirstLabel = new System.Windows.Forms.Button();
            this.btnAcquire = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnRFID
            // 
            this.btnRFID.Location = new System.Drawing.Point(189, 247);
            this.btnRFID.Name = "btnRFID";
            this.btnRFID.Size = new System.Drawing.Size(75, 23);
            this.btnRFID.TabIndex = 99;
            this.btnRFID.Text = "Tag";
            this.btnRFID.UseVisualStyleBackColor = true;
            this.btnRFID.Click += new System.EventHandler(this.btnRFID_Click);
            // 
            // btnInit
            // 
            this.btnInit.Location = new System.Drawing.Point(189, 54);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new System.Drawing.Size(75, 23);
            this.btnInit.TabIndex = 98;
            this.btnInit.Text = "Init";
            this.btnInit.UseVisualStyleBackColor = true;
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
            // 
            // btnApplyLabel
            // 
            this.btnApplyLabel.Location = new System.Drawing.Point(189, 202);
            this.btnApplyLabel.Name = "btnApplyLabel";
            this.btnApplyLabel.Size = new System.Drawing.Size(75, 23);
            this.btnApplyLabel.TabIndex = 97;
            this.btnApplyLabel.Text = "Apply Label";
            this.btnApplyLabel.UseVisualStyleBackColor = true;
            this.btnApplyLabel.Click += new System.EventHandler(this.btnApplyLabel_Click);
            // 
            // btnAlignFirstLabel
            // 
            this.btnAlignFirstLabel.Location = new System.Drawing.Point(189, 97);
            this.btnAlignFirstLabel.Name = "btnAlignFirstLabel";
            this.btnAlignFirstLabel.Size = new System.Drawing.Size(75, 23);
            this.btnAlignFirstLabel.TabIndex = 96;
            this.btnAlignFirstLabel.Text = "Align Label";
            this.btnAlignFirstLabel.UseVisualStyleBackColor = true;
            this.btnAlignFirstLabel.Click += new System.EventHandler(this.btnAlignFirstLabel_Click);
            // 
            // btnAcquire
            // 
            this.btnAcquire.Location = new System.Drawing.Point(189, 146);
            this.btnAcquire.Name = "btnAcquire";
            this.btnAcquire.Size = new System.Drawing.Size(75, 36);
            this.btnAcquire.TabIndex = 100;
            this.btnAcquire.Text = "Acquire Label";
            this.btnAcquire.UseVisualStyleBackColor = true;
            this.btnAcquire.Click += new System.EventHandler(this.btnAcquire_Click);
            // 
            // StateMachineManualControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnAcquire);
            this.Controls.Add(this.btnRFID);
            this.Controls.Add(this.btnInit);
            this.Controls.Add(this.btnApplyLabel);
            this.Controls.Add(this.btnAlignFirstLabel);
            this.Name = "StateMachineManualControl";
            this.Size = new System.Drawing.Size(635, 369);
            this.ResumeLayout(false);

        }

        #endregion

        public StateMachineManualControl()
        {
            InitializeComponent();
           
       }
        
        /// <summary>
        /// Only stores the reference and attaches no event, because each click subscribes for its
        /// own run.
        /// </summary>
        public void Init(StateMachineLabelApplicator LabelApplicator)
        {
            _labelApplicatorSM = LabelApplicator;
        }
          
        
        private void _labelApplicatorSM_StateMachineCompleteEvent(IEventArgs e)
        {
            // The handler unsubscribes itself, so a click's subscription lasts for one completion
            // only. Each click subscribes again. The completion comes on the state machine's thread,
            // so BeginInvoke shows the message on the UI thread.
            _labelApplicatorSM.StateMachineCompleteEvent -= _labelApplicatorSM_StateMachineCompleteEvent;
            // BeginInvoke requires the control's window handle to exist. It returns at once, so
            // the state machine's thread does not wait for the message box to close.
            this.BeginInvoke(new MethodInvoker(() => MessageBox.Show(e.Description)));
        }

    
        private void btnApplyLabel_Click(object sender, EventArgs e)
        {
            // The subscription comes before the start so that a sequence finishing quickly still
            // raises the message. Removing it first keeps a single subscription when an earlier
            // click is still waiting for its completion.
            _labelApplicatorSM.StateMachineCompleteEvent -= _labelApplicatorSM_StateMachineCompleteEvent;
            // All five buttons share this one handler. If two sequences start before either
            // finishes, they share one subscription, and only the first completion raised shows a
            // message.
            _labelApplicatorSM.StateMachineCompleteEvent += _labelApplicatorSM_StateMachineCompleteEvent;
            _labelApplicatorSM.ClampAndApply();
			
        }

        /// <summary>
        /// Uses the same subscribe-then-start pattern as Apply Label, here starting the first-label
        /// alignment sequence.
        /// </summary>
        private void btnAlignFirstLabel_Click(object sender, EventArgs e)
        {
            _labelApplicatorSM.StateMachineCompleteEvent -= _labelApplicatorSM_StateMachineCompleteEvent;
            _labelApplicatorSM.StateMachineCompleteEvent += _labelApplicatorSM_StateMachineCompleteEvent;
            _labelApplicatorSM.FindFirstLabel();
			
        }

        /// <summary>
        /// Uses the same pattern, starting the applicator's Init sequence.
        /// </summary>
        private void btnInit_Click(object sender, EventArgs e)
        {
            _labelApplicatorSM.StateMachineCompleteEvent -= _labelApplicatorSM_StateMachineCompleteEvent;
            _labelApplicatorSM.StateMachineCompleteEvent += _labelApplicatorSM_StateMachineCompleteEvent;
            _labelApplicatorSM.Init();
        }

        /// <summary>
        /// Uses the same pattern, starting the tag write-and-read sequence.
        /// </summary>
        private void btnRFID_Click(object sender, EventArgs e)
        {
            _labelApplicatorSM.StateMachineCompleteEvent -= _labelApplicatorSM_StateMachineCompleteEvent;
            _labelApplicatorSM.StateMachineCompleteEvent += _labelApplicatorSM_StateMachineCompleteEvent;
            _labelApplicatorSM.WriteReadTag();
        }

        /// <summary>
        /// Uses the same pattern, starting acquire-and-apply.
        /// </summary>
        private void btnAcquire_Click(object sender, EventArgs e)
        {
            _labelApplicatorSM.StateMachineCompleteEvent -= _labelApplicatorSM_StateMachineCompleteEvent;
            _labelApplicatorSM.StateMachineCompleteEvent += _labelApplicatorSM_StateMachineCompleteEvent;
            _labelApplicatorSM.AcquireAndApplyLabel();
        }
        

    }
}
