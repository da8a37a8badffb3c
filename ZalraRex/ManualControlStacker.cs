/*
 * Gives manual control of one stacker: Init binds an IStacker, titles the group box with its name
 * and fills the status group with indicators for its inputs and outputs. Each command button calls
 * a motion method on the stacker, first subscribing a self-removing completion handler when
 * Display Motion Complete is checked, and the speed radio buttons set the stacker's MoveSpeed.
 * Init must run before any button or radio change, since every handler uses _stacker.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalraRex
{
    public partial class ManualControlStacker : UserControl
    {
        IStacker _stacker;

        public ManualControlStacker()
        {
            InitializeComponent();
        }

        public void Init(IStacker Stacker)
        {
            _stacker = Stacker;
            groupBoxStacker.Text = Stacker.Name;

            groupBoxStatus.Controls.Add(new StatusIndicator(_stacker.StackerEmptyInput));
            groupBoxStatus.Controls.Add(new StatusIndicator(_stacker.StackerOverTravelInput));
            groupBoxStatus.Controls.Add(new StatusIndicator(_stacker.StackerMoveUpOutput, false));
            groupBoxStatus.Controls.Add(new StatusIndicator(_stacker.StackerMoveDownOutput, false));
            groupBoxStatus.Controls.Add(new StatusIndicator(_stacker.StackerMoveSlowOutput, false));
            groupBoxStatus.Controls.Add(new StatusIndicator(_stacker.StackerDirectionClockWiseOutput, false));
        }

        /// <summary>
        /// Adds an extra input to the same status group, alongside the indicators created by Init.
        /// </summary>
        public void AddInput(InputPoint Input)
        {
            groupBoxStatus.Controls.Add(new StatusIndicator(Input));
        }

        private void btnMoveUpNext_Click(object sender, EventArgs e)
        {
            if(chkbxMotionComplete.Checked)
            {
                // One subscription is added per click while the box is checked, so two clicks
                // before completion leave two handlers attached.
                _stacker.StateMachineCompleteEvent += new EnhancedEventHandler(_stacker_StateMachineCompleteEvent);
            }
            _stacker.MoveUpNext();
        }

        private void _stacker_StateMachineCompleteEvent(IEventArgs e)
        {
            // Removes one subscription on the first call, so each subscription reports only one
            // completion.
            _stacker.StateMachineCompleteEvent -= new EnhancedEventHandler(_stacker_StateMachineCompleteEvent);
            try
            {
                MethodInvoker methodInvoker = new MethodInvoker(() => { MessageBox.Show(this, "Stacker " + e.Description, e.IsError ? "Error" : "Complete"); });
                // BeginInvoke posts the message box to the control's UI thread and returns at
                // once; any exception, such as one from a control without a window handle, is
                // ignored.
                this.BeginInvoke(methodInvoker);
            }
            catch (Exception ) { }
        }

        private void btnMoveDownNext_Click(object sender, EventArgs e)
        {
            if (chkbxMotionComplete.Checked)
            {
                _stacker.StateMachineCompleteEvent += new EnhancedEventHandler(_stacker_StateMachineCompleteEvent);
            }

            _stacker.MoveDownNext();
        }        

        private void btnOverTravel_Click(object sender, EventArgs e)
        {
            if (chkbxMotionComplete.Checked)
            {
                _stacker.StateMachineCompleteEvent += new EnhancedEventHandler(_stacker_StateMachineCompleteEvent);
            }
            _stacker.MoveToOverTravel();
        }

        private void btnEmpty_Click(object sender, EventArgs e)
        {
            if (chkbxMotionComplete.Checked)
            {
                _stacker.StateMachineCompleteEvent += new EnhancedEventHandler(_stacker_StateMachineCompleteEvent);
            }
            _stacker.MoveToEmpty();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            if (chkbxMotionComplete.Checked)
            {
                _stacker.StateMachineCompleteEvent += new EnhancedEventHandler(_stacker_StateMachineCompleteEvent);
            }
            _stacker.Stop();
        }

        private void radioButtonStackerSpeed_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Both radio buttons share this handler, so one switch raises it twice, once per
                // button, and each time the speed is taken from radioButtonFast alone.
                _stacker.MoveSpeed = radioButtonFast.Checked ? StateMachineStacker.Speeds.FAST : StateMachineStacker.Speeds.SLOW;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error : " + ex.Message, "Error");
            }
        }
    }
}
