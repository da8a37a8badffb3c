/*
 * Provides a manual control panel for one motion axis: jog buttons that move while held, an
 * absolute or relative command move, homing, a velocity percentage slider, live position and
 * velocity readouts, and an IO status box. Init binds the axis, sets the unit labels, subscribes
 * to parameter updates and starts a timer that mirrors the axis enable state onto the whole
 * control, so Init must run before any button or public member touches the axis. Home and Move
 * subscribe to the error and completion events just before issuing the command. The completion,
 * error and Stop paths remove those subscriptions again, and a jog press drops the completion
 * ones. Events that arrive off the UI thread are marshalled with BeginInvoke before they update
 * controls or show dialogs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable 1591

namespace ZalraRex
{
    public partial class AxisManualControl : UserControl
    {
        /// <summary>
        /// The axis bound by Init; it stays null until then, and every handler below dereferences
        /// it.
        /// </summary>
        private IMotionAxis _axis;
        /// <summary>
        /// When true, the control itself pushes ActualPosition and ActualVelocity through the
        /// update handler after stop, homing, move completion and slider changes, instead of
        /// relying only on the axis raising MotionAxisParameterUpdateEvent.
        /// </summary>
        private bool _updateAxisInfoManually;

        public AxisManualControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes with the axis to control
        /// </summary>
        /// <param name="axis"></param>
        public void Init(IMotionAxis axis)
        {
            _axis = axis;
            this.groupBoxAxisManualControl.Text = _axis.Name + " Manual Control";
            lblPositionUnits.Text = _axis.PositionUnits;
            lblMoveUnits.Text = _axis.PositionUnits;
            lblVelocityUnits.Text = _axis.VelocityUnits;
            // Parameter updates can be raised from a non-UI thread; the handler marshals them
            // before writing the text boxes.
            _axis.MotionAxisParameterUpdateEvent += new MotionAxisParameterUpdateEventHandler(_axis_MotionAxisParameterUpdateEvent);
            // Starts the 250 ms enable poll only now, because its tick reads _axis and would fail
            // before an axis is bound.
            tmrEnableCheck.Enabled = true;
        }

        /// <summary>
        /// Initialize, and update axis info manually
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="ManuallyUpdateAxisInfo"></param>
        public void Init(IMotionAxis axis, bool ManuallyUpdateAxisInfo)
        {
            // The flag is stored first, and the one-argument overload then does all the binding.
            _updateAxisInfoManually = ManuallyUpdateAxisInfo;
            Init(axis);
        }

        public void AddInputPoint(InputPoint Input)
        {
            gpBoxIO.Controls.Add(new StatusIndicator(Input));
            this.AlignIOBoxStatusIndicators();
        }

        public void AddOutputPoint(OutputPoint Output)
        {
            gpBoxIO.Controls.Add(new StatusIndicator(Output));
            this.AlignIOBoxStatusIndicators();
        }

        public void AddOutputPoint(OutputPoint Output, bool UseButton)
        {
            gpBoxIO.Controls.Add(new StatusIndicator(Output, UseButton));
            this.AlignIOBoxStatusIndicators();
        }

        public void AddActionStatusUpdater(IActionStatusUpdater ActionStatusUpdater)
        {
            gpBoxIO.Controls.Add(new StatusIndicator(ActionStatusUpdater));
            this.AlignIOBoxStatusIndicators();
        }

        /// <summary>
        /// Gives every indicator half the IO box width for its address column; it is rerun after
        /// each add so that earlier indicators stay aligned with the new one.
        /// </summary>
        private void AlignIOBoxStatusIndicators()
        {
            // The cast assumes the IO box holds only StatusIndicator controls, which holds as long
            // as the Add methods above are the only way controls enter it.
            foreach (StatusIndicator stat in this.gpBoxIO.Controls)
            {
                stat.AddressWidth = (this.gpBoxIO.Width / 2);
            }
        }

        /// <summary>
        /// Expose Axis
        /// </summary>
        public IMotionAxis Axis
        {
            get { return _axis; }
        }

        /// <summary>
        /// Exposes visibility setting on the command move controls
        /// </summary>
        public bool HideCommandMoveControls
        {
            // Set-only; true hides the whole Command Move group, which removes the Move, Home,
            // mode and distance controls together.
            set { this.gpBoxCommandMove.Visible = !value; }
        }

        /// <summary>
        /// Stops the axis and cancels future motions on the axis
        /// </summary>
        public void Cancel()
        {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method, and removing a handler that was never added changes nothing.
            _axis.HomeCompleteEvent -= new MotionCompleteEventHandler(_axis_HomeCompleteEvent);
            _axis.MotionCompleteEvent -= new MotionCompleteEventHandler(_axis_MotionCompleteEvent);
            _axis.ErrorEvent -= new EnhancedEventHandler(_axis_ErrorEvent);
            _axis.Stop();
        }

        private void _axis_ErrorEvent(IEventArgs e)
        {
            // Cancel drops all three subscriptions first, so a failing command reports once and
            // its completion event shows no second dialog.
            Cancel();
            if (this.InvokeRequired)
            {
                // The text passed is the event description followed by ". Motion"; with IsError
                // true, a description D shows "D. Motion Failed for " plus the axis name.
                this.BeginInvoke(new ShowAxisManualControlMessageBoxDelegate(ShowAxisManualControlMessageBox), new object[] { e.Description + ". Motion", e.IsError });
            }
            else
            {
                ShowAxisManualControlMessageBox(e.Description + ". Motion", e.IsError);
            }
        }

        public Image StopButtonImage
        {
            set
            {
                btnStop.Image = value;
                // The text is cleared so that the image alone shows on the button; the two jog
                // image setters below do the same.
                btnStop.Text = "";
            }
        }

        public Image MovePositiveButtonImage
        {
            set { 
                btnJogPositive.Image = value;
                btnJogPositive.Text = "";
            }
        }

        public Image MoveNegativeButtonImage
        {
            set {
                btnJogNegative.Image = value;
                btnJogNegative.Text = "";
            }
        }

        #region Motion Control

        private void _axis_HomeCompleteEvent(MotionCompleteEventArgs e)
        {
            // A home is a one-shot command, so both of its subscriptions are removed before the
            // dialog appears.
            _axis.ErrorEvent -= new EnhancedEventHandler(_axis_ErrorEvent);
            _axis.HomeCompleteEvent -= new MotionCompleteEventHandler(_axis_HomeCompleteEvent);
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ShowAxisManualControlMessageBoxDelegate(ShowAxisManualControlMessageBox), new object[] { "Home", e.IsError });
            }
            else
            {
                ShowAxisManualControlMessageBox("Home", e.IsError);
            }

            if (_updateAxisInfoManually)
            {
                // Refreshes the readouts with the final actual values when the axis is not raising
                // updates itself.
                this._axis_MotionAxisParameterUpdateEvent(new MotionAxisParameterUpdateEventArgs(_axis.ActualPosition, _axis.ActualVelocity));
            }
        }

        private void _axis_MotionCompleteEvent(MotionCompleteEventArgs e)
        {
            _axis.ErrorEvent -= new EnhancedEventHandler(_axis_ErrorEvent);
            _axis.MotionCompleteEvent -= new MotionCompleteEventHandler(_axis_MotionCompleteEvent);
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ShowAxisManualControlMessageBoxDelegate(ShowAxisManualControlMessageBox), new object[] { "Motion", e.IsError });
            }
            else
            {
                ShowAxisManualControlMessageBox("Motion", e.IsError);
            }

            if (_updateAxisInfoManually)
            {
                this._axis_MotionAxisParameterUpdateEvent(new MotionAxisParameterUpdateEventArgs(_axis.ActualPosition, _axis.ActualVelocity));
            }
            // Issues a Stop after the completion has been handled.
            _axis.Stop();
        }

        private void ShowAxisManualControlMessageBox(string motion, bool isError)
        {
            // The checkbox starts checked, so dialogs appear unless the user turns them off; the
            // title is the first part alone, for example "Home Completed".
            if (chkbxMotionComplete.Checked)
            {
                // Success uses the exclamation icon and failure the error icon, with the axis name
                // added only to the message body.
                MessageBox.Show(this, motion + (isError ? " Failed" : " Completed") + " for " + _axis.Name,
                    (motion + (isError ? " Failed" : " Completed")),
                    MessageBoxButtons.OK,
                    (isError ? MessageBoxIcon.Error : MessageBoxIcon.Exclamation));
            }
        }

        private void _axis_MotionAxisParameterUpdateEvent(MotionAxisParameterUpdateEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the update without blocking the caller's thread.
                this.BeginInvoke(new UpdateMotionParamsDelegate(UpdateAxisParams), new object[] { e });
            }
            else
            {
                UpdateAxisParams(e);
            }
        }

        private void UpdateAxisParams(MotionAxisParameterUpdateEventArgs parameters)
        {
            // Any exception while updating the readouts or the slider is reported in a dialog
            // instead of leaving the event handler.
            try
            {
                txtCurrentPosition.Text = parameters.Position.ToString();
                txtCurrentVelocity.Text = parameters.Velocity.ToString();

                // The slider is seeded from the live speed only while it still reads 0, so a value
                // the user has set is never overwritten. For example, velocity 25 (or -25 in a
                // negative jog) with MaxVelocity 50 gives 50; a speed above MaxVelocity gives 100.
                if (trackBarVelocity.Value == 0)
                {
                    trackBarVelocity.Value = Math.Min(trackBarVelocity.Maximum, (int)((100.0 * Math.Abs(parameters.Velocity)) / _axis.MaxVelocity));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error: " + ex.Message, "Error");
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            this.Stop();
        }

        private void tbarVelocityPercent_Scroll(object sender, EventArgs e)
        {
            // The slider range is 0 to 100, so the value is sent as a percentage of the axis
            // maximum velocity.
            _axis.SetCommandedVelocityPercent(this.trackBarVelocity.Value);
            if (_updateAxisInfoManually)
            {
                this._axis_MotionAxisParameterUpdateEvent(new MotionAxisParameterUpdateEventArgs(_axis.ActualPosition, _axis.ActualVelocity));
            }
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
            // An obstruction cancels the command before any subscription is made, so no completion
            // dialog can follow.
            if (!this.IsObstructed())
            {
                // Removed first so repeated clicks keep a single subscription of each.
                _axis.ErrorEvent -= new EnhancedEventHandler(_axis_ErrorEvent);
                _axis.HomeCompleteEvent -= new MotionCompleteEventHandler(_axis_HomeCompleteEvent);
                _axis.ErrorEvent += new EnhancedEventHandler(_axis_ErrorEvent);
                _axis.HomeCompleteEvent += new MotionCompleteEventHandler(_axis_HomeCompleteEvent);
                _axis.Home();
            }
        }

        private void btnGoCommandMove_Click(object sender, EventArgs e)
        {
            if (!this.IsObstructed())
            {
                _axis.ErrorEvent -= new EnhancedEventHandler(_axis_ErrorEvent);
                _axis.MotionCompleteEvent -= new MotionCompleteEventHandler(_axis_MotionCompleteEvent);
                _axis.ErrorEvent += new EnhancedEventHandler(_axis_ErrorEvent);
                _axis.MotionCompleteEvent += new MotionCompleteEventHandler(_axis_MotionCompleteEvent);
                // Absolute Move is checked by default; the spinner allows -100 to 1000 with three
                // decimals, and its value is converted to double for either move type.
                if (rdbtnAbsMove.Checked)
                {
                    _axis.AbsoluteMove((double)numericUpDownMoveUnits.Value);
                }
                else
                {
                    _axis.RelativeMove((double)numericUpDownMoveUnits.Value);
                }
            }
        }

        private void tmrEnableCheck_Tick(object sender, EventArgs e)
        {
            // Disabling the UserControl disables all of its child controls, so every button is
            // unusable while the axis reports itself disabled.
            this.Enabled = _axis.IsEnabled;
        }


        private void btnJogNegative_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing either jog button stops the axis, which is what makes the jog last only
            // while the button is held.
            this.Stop();
        }

        private void btnJogPositive_MouseUp(object sender, MouseEventArgs e)
        {
            this.Stop();
        }

        /// <summary>
        /// Allows the jog to take place while the button is held down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnJogPositive_MouseDown(object sender, MouseEventArgs e)
        {
            // Clears any pending home or move completion so that a jog does not raise a completion
            // dialog for an earlier command; the error subscription is left in place.
            this._axis.HomeCompleteEvent -= new MotionCompleteEventHandler(this._axis_HomeCompleteEvent);
            this._axis.MotionCompleteEvent -= new MotionCompleteEventHandler(this._axis_MotionCompleteEvent);
            if (!this.IsObstructed())
            {
                this._axis.JogPositive();
            }
        }

        /// <summary>
        /// Allows the jog to occur while the button is held down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnJogNegative_MouseDown(object sender, MouseEventArgs e)
        {
            this._axis.HomeCompleteEvent -= new MotionCompleteEventHandler(this._axis_HomeCompleteEvent);
            this._axis.MotionCompleteEvent -= new MotionCompleteEventHandler(this._axis_MotionCompleteEvent);
            if (!this.IsObstructed())
            {
                this._axis.JogNegative();
            }
        }

        private void Stop()
        {
            // Shared by the Stop button and by jog release; it drops every subscription so that a
            // halted command reports neither completion nor error afterwards.
            this._axis.HomeCompleteEvent -= new MotionCompleteEventHandler(this._axis_HomeCompleteEvent);
            this._axis.MotionCompleteEvent -= new MotionCompleteEventHandler(this._axis_MotionCompleteEvent);
            this._axis.ErrorEvent -= new EnhancedEventHandler(this._axis_ErrorEvent);
            this._axis.Stop();
            if (_updateAxisInfoManually)
            {
                this._axis_MotionAxisParameterUpdateEvent(new MotionAxisParameterUpdateEventArgs(_axis.ActualPosition, _axis.ActualVelocity));
            }
        }

        /// <summary>
        /// Determines if the axis is obstructed
        /// </summary>
        /// <returns></returns>
        private bool IsObstructed()
        {
            string obstruction = this._axis.CheckObstructed;
            // Any result other than the empty string counts as obstructed, including null, and its
            // text is shown to the user before the command is refused.
            if (obstruction != string.Empty)
            {
                MessageBox.Show(this, "Error: " + obstruction, "Error: Axis Obstruction");
                return true;
            }
            return false;
        }

        #endregion

    }
}
#pragma warning restore 1591
