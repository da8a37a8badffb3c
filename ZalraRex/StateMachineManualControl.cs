/*
 * A user control for driving a stepping state machine by hand, either as a single cycle or one
 * step at a time. Init must be called first, to store the machine and bind its state list to the
 * combo box. Both Start buttons clear the step list, subscribe to the completion and status events
 * and start the selected state. Each status description is appended on the UI thread, and
 * completion unsubscribes both handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalraRex
{
    public partial class StateMachineManualControl : UserControl
    {
        private ISteppingStateMachine _sm = null;

        public StateMachineManualControl()
        {
            InitializeComponent();
        }

        public void Init(ISteppingStateMachine SM)
        {
            this._sm = SM;

            comboBoxStates.DataSource = _sm.GetStates();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            lstboxSteps.Items.Clear();

            _sm.StateMachineCompleteEvent += new EnhancedEventHandler(_sm_StateMachineCompleteEvent);
            _sm.StateMachineStatusEvent += new EnhancedEventHandler(_sm_StateMachineStatusEvent);

            _sm.SingleCycle(comboBoxStates.SelectedItem.ToString());
        }

        void _sm_StateMachineCompleteEvent(IEventArgs e)
        {
            _sm.StateMachineCompleteEvent -= new EnhancedEventHandler(_sm_StateMachineCompleteEvent);
            _sm.StateMachineStatusEvent -= new EnhancedEventHandler(_sm_StateMachineStatusEvent);
        }

        void _sm_StateMachineStatusEvent(IEventArgs e)
        {
            // The status event may be raised off the UI thread, and the ListBox must only be
            // changed on its own thread, hence BeginInvoke.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                lstboxSteps.Items.Add(e.Description);
            }));
            
        }

        private void btnStep_Click(object sender, EventArgs e)
        {
            this._sm.SingleStep();
        }

        private void btnStartStep_Click(object sender, EventArgs e)
        {
            _sm.StateMachineCompleteEvent += new EnhancedEventHandler(_sm_StateMachineCompleteEvent);
            _sm.StateMachineStatusEvent += new EnhancedEventHandler(_sm_StateMachineStatusEvent);

            lstboxSteps.Items.Clear();
           
            _sm.StartSingleStepping(comboBoxStates.SelectedItem.ToString());
        }
    }
}
