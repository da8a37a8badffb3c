/*
 * A time-only DateTimePicker with large up and down controls around it. Each click focuses the
 * picker and sends an arrow key, so the selected hour, minute or second field moves just as it
 * would with the picker's own spin buttons. Value changes are forwarded through ValueChangedEvent.
 */
using System;
using System.Windows.Forms;

namespace ZalraRex
{
    public partial class BigButtonTimePicker : UserControl
    {
        public BigButtonTimePicker()
        {
            InitializeComponent();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            timePickControl.Focus();
            // Focus comes first because SendKeys delivers the key to the active control; without
            // it the arrow would go to whatever control held focus.
            SendKeys.Send("{UP}");
        }

        /// <summary>
        /// The Actual Time picker part of the control
        /// </summary>
        public DateTimePicker TimePickerControl
        {
            get { return timePickControl; }
        }

        /// <summary>
        /// Sets the time to display
        /// </summary>
        /// <param name="NewTime"></param>
        public void SetTime(DateTime NewTime)
        {
            timePickControl.Value = NewTime;
        }

        /// <summary>
        /// Gets the current time
        /// </summary>
        /// <returns></returns>
        public DateTime GetTime()
        {
            return timePickControl.Value;
        }

        private void lblDown_Click(object sender, EventArgs e)
        {
            timePickControl.Focus();
            SendKeys.Send("{DOWN}");
        }

        private void timePickControl_ValueChanged(object sender, EventArgs e)
        {
            if (ValueChangedEvent != null)
            {
                // Also fires when SetTime changes the value, not only on user input.
                ValueChangedEvent(timePickControl.Value);
            }
        }

        public event ValueChangedDelegate ValueChangedEvent;
    }
}
