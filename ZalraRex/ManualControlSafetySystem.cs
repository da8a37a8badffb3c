/*
 * A user control that shows the safety system's state and lets the operator request system enable.
 * Init must run before the button is used. It keeps the safety system, subscribes to its event and
 * fills the Status box in this order: one indicator per door lock output, one per safety input,
 * then the enabled and air pressure inputs.
 */
using System;
using System.Windows.Forms;

namespace ZalraRex
{
    public partial class ManualControlSafetySystem : UserControl
    {
        SafetySystem _safety;

        public ManualControlSafetySystem()
        {
            InitializeComponent();
        }

        public void Init(SafetySystem Safety)
        {
            this._safety = Safety;
            _safety.SafetySystemEvent += new SafetySystemEventDelegate(_safety_SafetySystemEvent);


            

            if (Safety.DoorLocks != null)
            {
                foreach (OutputPoint output in Safety.DoorLocks)
                {
                    gpBoxStatus.Controls.Add(new StatusIndicator(output));
                }
            }
            if (Safety.SafetyInputs != null)
            {
                foreach (InputPoint input in Safety.SafetyInputs)
                {
                    gpBoxStatus.Controls.Add(new StatusIndicator(input));
                }
            }

            gpBoxStatus.Controls.Add(new StatusIndicator(Safety.SystemEnabledInput));
            gpBoxStatus.Controls.Add(new StatusIndicator(Safety.AirPressureOK));

            // Splits the box height evenly. For example, 480 pixels and 6 indicators give 80 each,
            // set to 79 to leave a 1-pixel gap. The count cannot be zero here, since two
            // indicators are always added just above.
            int height = gpBoxStatus.Height / gpBoxStatus.Controls.Count;

            foreach (StatusIndicator control in gpBoxStatus.Controls)
            {
                control.Height = height - 1;
            }
        }

        void _safety_SafetySystemEvent(SafetySystemEventArgs e)
        {
        }

        private void _safety_EnabledEvent(IEventArgs e)
        {
        }

        private void btnEnable_Click(object sender, EventArgs e)
        {
            _safety.SystemEnable();
        }
    }
}
