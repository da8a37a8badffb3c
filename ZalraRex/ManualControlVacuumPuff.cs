/*
 * A user control for manually running an IVacuumAndPuff device. Init must run before any button is
 * clicked, because it stores the device and adds status indicators for the vacuum input, the
 * vacuum output and the puff output. Each start or puff click first removes this control's
 * completion handlers, then adds them back only when the matching "Display ... Complete" box is
 * checked. Each handler removes itself once it fires and shows its message on the UI thread.
 * Exceptions from the device calls inside the try blocks are reported in a message box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalraRex
{
    public partial class ManualControlVacuumPuff : UserControl
    {
        IVacuumAndPuff _vacAndPuff;
        public ManualControlVacuumPuff()
        {
            InitializeComponent();

        }
        public void Init(IVacuumAndPuff VacuumAndPuff)
        {
            _vacAndPuff = VacuumAndPuff;
            gpBoxVacuumAndPuff.Text = VacuumAndPuff.Name;
            this.gpBoxStatus.Controls.Add(new StatusIndicator(VacuumAndPuff.VacuumInput));
            this.gpBoxStatus.Controls.Add(new StatusIndicator(VacuumAndPuff.VacuumOutput));
            this.gpBoxStatus.Controls.Add(new StatusIndicator(VacuumAndPuff.Puffer.PuffOutput));
        }

        private void btnStartVacuum_Click(object sender, EventArgs e)
        {
            // Removing before adding keeps repeated clicks from piling up handlers. Removing a
            // handler that is not subscribed does nothing, and delegates to the same method on the
            // same instance compare equal.
            _vacAndPuff.VacuumCompleteEvent -= new EnhancedEventHandler(_vacAndPuff_VacuumCompleteEvent);
            _vacAndPuff.Puffer.PufferEvent -= new EnhancedEventHandler(Puffer_PufferEvent);
            try
            {
                if (chkbxVacuumComplete.Checked)
                    _vacAndPuff.VacuumCompleteEvent += new EnhancedEventHandler(_vacAndPuff_VacuumCompleteEvent);
                if (checkBoxPuffAfterVacuum.Checked)
                {
                    if (chkbxPuffComplete.Checked)
                        _vacAndPuff.Puffer.PufferEvent += new EnhancedEventHandler(Puffer_PufferEvent);

                    // Timed mode passes the vacuum time and the puff time. Otherwise the
                    // one-argument overload gets only the puff time.
                    if (radioButtonTimedVac.Checked == true)
                    {
                        // Both up-downs are limited to 10–120000, so casting the decimal to int
                        // always fits. For example, the default 300 becomes 300.
                        _vacAndPuff.StartVacuumThenPuff((int)this.numericUpDownVacuumTime.Value, (int)this.numericUpDownPuffTime.Value);
                    }
                    else
                    {

                        _vacAndPuff.StartVacuumThenPuff((int)this.numericUpDownPuffTime.Value);
                    }
                }
                else
                {
                    if (radioButtonTimedVac.Checked == true)
                    {
                        _vacAndPuff.StartVacuum((int)this.numericUpDownVacuumTime.Value);
                    }
                    else
                    {
                        _vacAndPuff.StartVacuum();
                    }
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error: " + ex.Message, "Error");
            }
        }

        void Puffer_PufferEvent(IEventArgs e)
        {
            // Unsubscribing here makes the message fire once per click. BeginInvoke queues the
            // message box onto the thread that created this control.
            _vacAndPuff.Puffer.PufferEvent -= new EnhancedEventHandler(Puffer_PufferEvent);
            this.BeginInvoke(new MethodInvoker(() =>
            {
                // For example, Description "Puff", IsError false and Sender "P1" show "Puff
                // Completed for P1".
                MessageBox.Show(this, e.Description + (e.IsError ? " Failed" : " Completed") + " for " + e.Sender);
                return;
            }));


        }


        void _vacAndPuff_VacuumCompleteEvent(IEventArgs e)
        {
            _vacAndPuff.VacuumCompleteEvent -= new EnhancedEventHandler(_vacAndPuff_VacuumCompleteEvent);
            this.BeginInvoke(new MethodInvoker(() =>
            {
                MessageBox.Show(this, e.Description + (e.IsError ? " Failed" : " Completed") + " for " + e.Sender);
                return;
            }));
        }

        private void btnStopVacuum_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the vacuum handler is dropped here, so stopping shows no vacuum-complete
                // message. A pending puff handler stays subscribed.
                _vacAndPuff.VacuumCompleteEvent -= new EnhancedEventHandler(_vacAndPuff_VacuumCompleteEvent);
                _vacAndPuff.StopVacuum();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error: " + ex.Message, "Error");
            }
        }

        private void btnPuff_Click(object sender, EventArgs e)
        {
            // A manual puff also cancels any pending vacuum-complete message from an earlier
            // start.
            _vacAndPuff.VacuumCompleteEvent -= new EnhancedEventHandler(_vacAndPuff_VacuumCompleteEvent);
            _vacAndPuff.Puffer.PufferEvent -= new EnhancedEventHandler(Puffer_PufferEvent);
            try
            {
                if (chkbxPuffComplete.Checked)
                    _vacAndPuff.Puffer.PufferEvent += new EnhancedEventHandler(Puffer_PufferEvent);
                _vacAndPuff.Puffer.StartPuff((int)this.numericUpDownPuffTime.Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error: " + ex.Message, "Error");
            }
        }
    }
}
