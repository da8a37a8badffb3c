/*
 * Shows a laser's status and power and the state of an assist-gas pressure sensor and solenoid,
 * and lets the user set power with a slider. Init stores the laser and I/O points, subscribes
 * handlers to their events, seeds the displays from current values and asks the laser for its
 * status. Laser and I/O events may arrive off the UI thread, so every handler posts its display
 * change to the UI thread with BeginInvoke. _laser stays null until Init runs, so Init must come
 * before any slider scroll reaches trackBarPower_Scroll.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace ZalraRex
{
    public partial class LaserManualControl : UserControl
    {
        private ILaser _laser;
        private InputPoint _assistGasPressureSensor;
        private OutputPoint _assistGasSolenoid;

        #region Constructor and Closing
        /// <summary>
        /// Manual control user control constructor
        /// </summary>
        public LaserManualControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialization of control
        /// </summary>
        /// <param name="laser"></param>
        public void Init(ILaser laser, InputPoint AssistGasPressureSensor, OutputPoint AssistGasSolenoid)
        {
            this._assistGasSolenoid = AssistGasSolenoid;
            _assistGasSolenoid.NewState += new UpdateIOPoint(_assistGasSolenoid_NewState);
            this._assistGasPressureSensor = AssistGasPressureSensor;
            _assistGasPressureSensor.NewState += new UpdateIOPoint(_assistGasPressureSensor_NewState);
            // Seeds the pressure indicator from the sensor's current State so it is correct before
            // any NewState event arrives: true shows Green "OK", false shows Red "Too Low".
            this._gasPressureSensor.ColorSelected = _assistGasPressureSensor.State ?
                StatusIndicator.Colors.Green : StatusIndicator.Colors.Red;
            this._gasPressureSensor.ButtonLabelText = _assistGasPressureSensor.State ?
                "OK" : "Too Low";
            // Ends in the laser-only overload, so both overloads share the same laser setup.
            Init(laser);

        }


        /// <summary>
        /// Initialization of control
        /// </summary>
        /// <param name="laser"></param>
        public void Init(ILaser laser)
        {
            _laser = laser;
            lblPowerUnits.Text = laser.LaserPowerUnits;


            // The foreach casts each child to StatusIndicator, which holds because the designer
            // adds only StatusIndicator controls here; any other control type added to this group
            // box would throw InvalidCastException. With the designer's 5 indicators and a height
            // of 180, each becomes 180 / 5 - 5 = 31 pixels tall.
            foreach (StatusIndicator si in gpBoxLaserControl.Controls)
            {
                si.Height = gpBoxLaserControl.Height / gpBoxLaserControl.Controls.Count - 5;
                si.AddressWidth = 75;
            }

            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even number
            // (42.5 gives 42). The result must lie within the track bar's 0 to 100 range or
            // setting Value throws.
            trackBarPower.Value = Convert.ToInt32(_laser.LaserPower);
            // Shows the rounded slider value, e.g. 42 becomes "42.0"; later power events replace
            // this text with the laser's reported value.
            txtCurrentPower.Text = trackBarPower.Value + ".0";
            _laser.LaserSoftwareEnable = true;

            _laser.UpdateLaserPowerEvent += new UpdateLaserPowerEventHandlerDelegate(_laser_UpdateLaserPowerEvent);
            _laser.LaserStatusEvent += new EnhancedEventHandler(_laser_LaserStatusEvent);
            _laser.LaserErrorEvent += new EnhancedEventHandler(_laser_LaserErrorEvent);
            // Called after the handlers are subscribed, so the status it produces can reach
            // _laser_LaserStatusEvent.
            _laser.GetStatus();
        }

        #region Sub gas controls
        void _assistGasSolenoid_NewState(int address, bool state)
        {
            // Always posts with BeginInvoke without checking InvokeRequired, so the control's
            // window handle must exist when the solenoid reports a change.
            this.BeginInvoke(new MethodInvoker(delegate
            {
                _gasOn.ColorSelected = state ? 
                    StatusIndicator.Colors.Green :
                    StatusIndicator.Colors.Red;
                _gasOn.ButtonLabelText = state ?
                    "ON" : "OFF";
            }));
        }

        void _assistGasPressureSensor_NewState(int address, bool state)
        {
            this.BeginInvoke(new MethodInvoker(delegate
            {
                _gasPressureSensor.ColorSelected = state ?
                    StatusIndicator.Colors.Green :
                    StatusIndicator.Colors.Red;
                _gasPressureSensor.ButtonLabelText = state ?
                    "OK" : "Too Low";
            }));
        }


        private void _gasOn_StatusIndicatorStateChange(StatusIndicatorUpdateArgs e)
        {

        }
        #endregion

        #region Laser Stuff
        private void _softwareEnable_StatusIndicatorStateChange(StatusIndicatorUpdateArgs e)
        {

        }

        private void _fireLaser_StatusIndicatorStateChange(StatusIndicatorUpdateArgs e)
        {

        }
        #endregion

        #region Laser Event Handling

        /// <summary>
        /// Passes the event to the status handler first so the indicator shows the description; a
        /// message box is added only when IsError is set.
        /// </summary>
        private void _laser_LaserErrorEvent(IEventArgs e)
        {
            _laser_LaserStatusEvent(e);
            if (e.IsError)
            {
                this.BeginInvoke(new MethodInvoker(delegate 
                {
                    MessageBox.Show(this, "Error: " + e.Description, _laser.Name + " Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }
        /// <summary>
        /// Checks run in order and are case-sensitive: text containing "Enabled" gives Green even
        /// if it also contains "Firing"; "Firing" alone gives Yellow; any other text gives Red.
        /// </summary>
        private void SetIndicatorDisplay(string text)
        {
            _status.ButtonLabelText = text;
            if (text.Contains("Enabled"))
                _status.ColorSelected = StatusIndicator.Colors.Green;
            else if (text.Contains("Firing"))
                _status.ColorSelected = StatusIndicator.Colors.Yellow;
            else
                _status.ColorSelected = StatusIndicator.Colors.Red;
        }
        private void _laser_LaserStatusEvent(IEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate { SetIndicatorDisplay(e.Description); }));
            }
            else
                SetIndicatorDisplay(e.Description);
        }

        /// <summary>
        /// The "0.0##" format shows one to three decimals, e.g. 12 gives "12.0" and 12.34567 gives
        /// "12.346".
        /// </summary>
        private void _laser_UpdateLaserPowerEvent(double Power)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate { txtCurrentPower.Text = Power.ToString("0.0##"); }));
            }
            else
                txtCurrentPower.Text = Power.ToString("0.0##");
        }
        #endregion

        #region Slider Stuff
        /// <summary>
        /// Scroll fires repeatedly while the thumb is dragged, so each intermediate value is sent
        /// to the laser. If the setter throws, the error is shown but the slider keeps the new
        /// value.
        /// </summary>
        private void trackBarPower_Scroll(object sender, EventArgs e)
        {
            try
            {
                _laser.LaserPower = trackBarPower.Value;
            }
            catch (Exception m)
            {
                MessageBox.Show(this, "Error: " + m.Message, _laser.Name + " Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #endregion
    }
}
