/*
 * A user control for extending or retracting one air cylinder by hand while watching its outputs
 * and sensors. Init must be called before Go is clicked. It stores the cylinder and adds a status
 * indicator for each of its points that is not null. Go sends the motion chosen by the radio
 * buttons to the cylinder. When the checkbox is ticked, Go also subscribes a completion dialog
 * that is removed again when the event arrives or the command throws.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalraRex
{
    public partial class AirCylinderManualControl : UserControl
    {
        StateMachineAirCylinder _AirCylinder;

       

        public AirCylinderManualControl()
        {
            InitializeComponent();

           
        }

        /// <summary>
        /// Titles the frame with the cylinder name, so a cylinder named "Clamp" gives "Clamp Manual
        /// Control". Each indicator is added only when its point is not null, so a cylinder lacking
        /// a point simply has no indicator for it.
        /// </summary>
        public void Init(StateMachineAirCylinder AirCylinder)
        {
            gpboxName.Text = AirCylinder.Name + " Manual Control";
            this._AirCylinder = AirCylinder;


            if (_AirCylinder.ExtendOutput != null)
            {
                gpBoxOutputs.Controls.Add(new StatusIndicator(_AirCylinder.ExtendOutput, "Extend", "ON", "OFF", false, false));
            }
            if (_AirCylinder.RetractOutput != null)
            {
                gpBoxOutputs.Controls.Add(new StatusIndicator(_AirCylinder.RetractOutput, "Retract", "ON", "OFF", false, false));
            }
            if (_AirCylinder.ExtendedInput != null)
            {
                gpboxSensors.Controls.Add(new StatusIndicator(_AirCylinder.ExtendedInput, "Extended", "ON", "OFF", false));
            }
            if (_AirCylinder.RetractedInput != null)
            {
                gpboxSensors.Controls.Add(new StatusIndicator(_AirCylinder.RetractedInput, "Retracted", "ON", "OFF", false));
            }
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            try
            {
                if (chkboxMotionCompleteEvent.Checked)
                {
                    // Removed first so a second Go before completion still shows one dialog.
                    _AirCylinder.StateMachineCompleteEvent -= new EnhancedEventHandler(_AirCylinder_StateMachineCompleteEvent);
                    _AirCylinder.StateMachineCompleteEvent += new EnhancedEventHandler(_AirCylinder_StateMachineCompleteEvent);
                }

                // Retract is sent whenever Extend is not checked, and the designer starts the
                // control with Retract checked.
                if (rdbtnExtend.Checked)
                {
                    _AirCylinder.ExtendCylinder();
                }
                else
                {
                    _AirCylinder.RetractCylinder();
                }
            }
            catch (Exception m)
            {
                // Removing the handler when the command throws stops a later completion from
                // showing a dialog for this failed Go.
                _AirCylinder.StateMachineCompleteEvent -= new EnhancedEventHandler(_AirCylinder_StateMachineCompleteEvent);
                MessageBox.Show(this, "Error: " + m.Message, "Error");
            }
        }

        void _AirCylinder_StateMachineCompleteEvent(IEventArgs e)
        {
            // The completion event may arrive off the UI thread, so the dialog and the unsubscribe
            // are marshalled with BeginInvoke. The handler removes itself, so each ticked Go shows
            // at most one dialog, with e.IsError choosing the caption.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                _AirCylinder.StateMachineCompleteEvent -= new EnhancedEventHandler(_AirCylinder_StateMachineCompleteEvent);
                MessageBox.Show(this, "Air Cylinder " + e.Description, e.IsError ? "Error" : "Complete");
                return;
            }));

            
        }

    }
}
