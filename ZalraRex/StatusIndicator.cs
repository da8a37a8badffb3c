using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;



namespace ZalraRex
{
    /// <summary>
    /// One row of the panel: an address label in the left pane and, in the right pane, either a
    /// plain label or a button-style checkbox showing a coloured ball. The current colour is stored
    /// in the image's Tag.
    /// </summary>
    public class StatusIndicator : UserControl
    {
        #region StatusIndicator Classes

        /// <summary>
        /// None clears the image. The other values choose a ball image and, when ColorBackground is
        /// on, a label back colour.
        /// </summary>
        public enum Colors
        {
            Green,
            Red,
            Yellow,
            Blue,
            None
        }


        private int _address;
        private bool _bigColors;
        private bool _colorBackground;
        private OutputPoint _outputPoint;
        private InputPoint _inputPoint;
        private IActionStatusUpdater _actionUpdater;
        private IStatusUpdater _statusUpdater;
        private string _ioOnText;
        private string _ioOffText;



        public StatusIndicator()
        {
            _outputPoint = null;
            _actionUpdater = null;
            _statusUpdater = null;
            _ioOffText = "OFF";
            _ioOnText = "ON";


            InitializeComponent();
            _bigColors = false;
            // The designer loads the green ball image. Tagging it lets ColorSelected read back
            // Green before any colour is set, because unboxing a null Tag would throw.
            labelIndicator.Image.Tag = Colors.Green;
            // CheckedChanged also fires when Checked is changed from code, so
            // IndicatorButtonPressed triggers the same toggle as a click.
            checkBoxIndicator.CheckedChanged += new EventHandler(checkBoxIndicator_CheckedChanged);
        }
       

        /// <summary>
        /// This overload does not run the default constructor, so _ioOnText and _ioOffText stay
        /// unset. It is not bound to any point or updater.
        /// </summary>
        public StatusIndicator(int Address, string AddressLabelText, string ButtonIndicatorText, Colors InitialColor, bool IndicatorIsButton)
        {

            // This must run first, because every property below writes to child controls created
            // here.
            InitializeComponent();
            labelIndicator.Image.Tag = Colors.Green;
            checkBoxIndicator.CheckedChanged += new EventHandler(checkBoxIndicator_CheckedChanged);

            ColorSelected = InitialColor;
            _address = Address;
            ButtonLabelText = ButtonIndicatorText;
            this.AddressLabelText = AddressLabelText;
            this.IndicatorIsButton = IndicatorIsButton;
        }

        /// <summary>
        /// AddressWidth becomes the SplitterDistance. Panel2MinSize is 40, so at the designed width
        /// of 249 and the default 4-pixel splitter the value can be at most about 205.
        /// </summary>
        public StatusIndicator(int Address, string AddressLabelText, string ButtonIndicatorText, Colors InitialColor, bool IndicatorIsButton, int AddressWidth):this(Address, AddressLabelText, ButtonIndicatorText, InitialColor, IndicatorIsButton)
        {
            this.AddressWidth = AddressWidth;            
        }

        public StatusIndicator(int Address, string AddressLabelText, string ButtonIndicatorText, Colors InitialColor, bool IndicatorIsButton, int AddressWidth, DockStyle DS, int Height):this(Address, AddressLabelText, ButtonIndicatorText, InitialColor, IndicatorIsButton, AddressWidth)
        {
            this.Dock = DS;
            this.Height = Height;
        }
        
        /// <summary>
        /// Creates a status indicator with custom settings
        /// </summary>
        /// <param name="AddressLabelText">The text to show next the the indicator.  Normally the control name of the specified control</param>
        /// <param name="ButtonIndicatorText">The text to show in the button</param>
        /// <param name="UseBigColors">True to use large colors.  False for normal colors</param>
        /// <param name="UseBackgroundColors">True to change the background color in addition to the indicator ball color</param>
        /// <param name="InitialColor">The initial color of the indicator</param>
        /// <param name="AddressWidth">Specifies the width of the label that contains the Section Name Value</param>
        /// <param name="Height">Specifies the overall height of the indicator</param>
        public StatusIndicator(string AddressLabelText, string ButtonIndicatorText, bool UseBigColors, bool UseBackgroundColors, Colors InitialColor, int AddressWidth, int Height) :this()
        {

            this.Dock = DockStyle.Top;
            this.Height = Height;
            // Set these fields before ColorSelected, because the setter reads them to pick the
            // image size and back colour. Assigning the fields afterwards does not redraw.
            _bigColors = UseBigColors;
            _colorBackground = UseBackgroundColors;
            ColorSelected = InitialColor;
            ButtonLabelText = ButtonIndicatorText;
            this.AddressLabelText = AddressLabelText;
            IndicatorIsButton = false;
        }

        /// <summary>
        /// Display an indicator for the state of the Input Point
        /// </summary>
        /// <param name="Input"></param>
        public StatusIndicator(InputPoint Input)
            : this()
        {
            _ioOnText = "ON";
            _ioOffText = "OFF";
            
            this.Dock = DockStyle.Top;
            this.Height = 40;
            AddressWidth = 150;
            ColorSelected = Input.State ? Colors.Green : Colors.Red;
            ButtonLabelText = Input.State ? _ioOnText : _ioOffText;
            // Inputs show Name above Label, while the output constructors put Label above Name.
            AddressLabelText = Input.Name + "\n" + Input.Label;
            IndicatorIsButton = false;
            
            // The event may be raised on a non-UI thread, so IO_NewState marshals it to the UI
            // thread.
            _inputPoint = Input;
            Input.NewState += new UpdateIOPoint(IO_NewState);
        }

        /// <summary>
        /// Display an indicator for the state of the Input Point
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="OnText">Text to display when the point is on</param>
        /// <param name="OffText">Text to display when the point is off</param>
        /// <param name="UseBigColors">True to use large colors.  False for normal colors</param>
        public StatusIndicator(InputPoint Input, string OnText, string OffText, bool UseBigColors)
            : this(Input)
        {
            LargeColors = UseBigColors;
            _ioOnText = OnText;
            _ioOffText = OffText;
            // This recomputes the text because this(Input) chose it with the default ON/OFF
            // strings.
            ButtonLabelText = Input.State ? _ioOnText : _ioOffText;
        }

        /// <summary>
        /// Display an indicator for the state of the Input Point
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="DisplayText">Text to display in the address label</param>
        /// <param name="OnText">Text to display when the point is on</param>
        /// <param name="OffText">Text to display when the point is off</param>
        /// <param name="UseBigColors">True to use large colors.  False for normal colors</param>
        public StatusIndicator(InputPoint Input, string DisplayText, string OnText, string OffText, bool UseBigColors)
            : this(Input)
        {
            LargeColors = UseBigColors;
            _ioOnText = OnText;
            _ioOffText = OffText;
            ButtonLabelText = Input.State ? _ioOnText : _ioOffText;
            AddressLabelText = DisplayText;
        }

        /// <summary>
        /// Display an indicator for the state of the Output Point
        /// </summary>
        /// <param name="Output"></param>
        public StatusIndicator(OutputPoint Output)
            : this()
        {
            this.Dock = DockStyle.Top;
            this.Height = 30;
            AddressWidth = 150;
            ColorSelected = Output.State ? Colors.Green : Colors.Red;
            ButtonLabelText = Output.State ? _ioOnText : _ioOffText;
            AddressLabelText = Output.Label + "\n" + Output.Name;
            IndicatorIsButton = true;
            // From here on, a checkbox toggle writes the inverse of the point's current state back
            // to the point.
            _outputPoint = Output;
            _outputPoint.NewState += new UpdateIOPoint(IO_NewState);
        }

        /// <summary>
        /// Display an indicator for the state of the Output Point
        /// </summary>
        /// <param name="Output"></param>
        /// <param name="UseButton">True to use as a button.  False to not be clickable</param>
        public StatusIndicator(OutputPoint Output, bool UseButton)
            : this()
        {
            this.Dock = DockStyle.Top;
            this.Height = 30;
            AddressWidth = 150;
            ColorSelected = Output.State ? Colors.Green : Colors.Red;
            ButtonLabelText = Output.State ? _ioOnText : _ioOffText;
            AddressLabelText = Output.Label + "\n" + Output.Name;
            IndicatorIsButton = UseButton;
            _outputPoint = Output;
            _outputPoint.NewState += new UpdateIOPoint(IO_NewState);
        }


        /// <summary>
        /// Display an indicator for a simple variable that can be updated through the StatusIndicatorUpdate event.
        /// </summary>
        /// <param name="Updater"></param>
        public StatusIndicator(IStatusUpdater Updater)
            : this()
        {
            this.Dock = DockStyle.Top;
            this.Height = 30;
            // UpdateInfo supplies the initial colour and texts, and later changes arrive through
            // the event.
            ColorSelected = Updater.UpdateInfo.Color;
            ButtonLabelText = Updater.UpdateInfo.ButtonLabelText;
            AddressLabelText = Updater.UpdateInfo.AddressLabelText;
            IndicatorIsButton = false;
            
            _statusUpdater = Updater;
            _statusUpdater.StatusIndicatorUpdateEvent += new StatusIndicatorUpdate(_statusUpdater_StatusIndicatorUpdateEvent);
        }

        /// <summary>
        /// Display an indicator for a simple variable that can be updated by by the object.
        /// Clicking this indictor will raise StatusUpdateAction method.
        /// </summary>
        /// <param name="Updater"></param>
        public StatusIndicator(IActionStatusUpdater Updater)
            : this()
        {
            this.Dock = DockStyle.Top;
            this.Height = 30;
            ColorSelected = Updater.UpdateInfo.Color;
            ButtonLabelText = Updater.UpdateInfo.ButtonLabelText;
            AddressLabelText = Updater.UpdateInfo.AddressLabelText;
            // Shown as a button so that a click reaches StatusUpdateAction through CheckedChanged.
            IndicatorIsButton = true;
            
            _actionUpdater = Updater;
            _actionUpdater.StatusIndicatorUpdateEvent += new StatusIndicatorUpdate(_statusUpdater_StatusIndicatorUpdateEvent);
        }

        /// <summary>
        /// Display an indicator for the state of the Output Point
        /// </summary>
        /// <param name="Output"></param>
        /// <param name="OnText">Text to display when the point is on</param>
        /// <param name="OffText">Text to display when the point is off</param>
        /// <param name="UseBigColors">True to use large colors.  False for normal colors</param>
        public StatusIndicator(OutputPoint Output, string OnText, string OffText, bool UseBigColors)
            : this(Output)
        {
            LargeColors = UseBigColors;
            _ioOnText = OnText;
            _ioOffText = OffText;
            ButtonLabelText = Output.State ? _ioOnText : _ioOffText;
        }

        /// <summary>
        /// Display an indicator for the state of the Output Point
        /// </summary>
        /// <param name="Output"></param>
        /// <param name="DisplayText">Text to display in the address label</param>
        /// <param name="OnText">Text to display when the point is on</param>
        /// <param name="OffText">Text to display when the point is off</param>
        /// <param name="UseBigColors">True to use large colors.  False for normal colors</param>
        public StatusIndicator(OutputPoint Output, string DisplayText, string OnText, string OffText, bool UseBigColors, bool UseButton)
            : this(Output)
        {
            this.Dock = DockStyle.Top;
            this.Height = 30;
            AddressWidth = 150;
            // Set before ColorSelected below so that the image is chosen at the requested size.
            _bigColors = UseBigColors;
            _ioOnText = OnText;
            _ioOffText = OffText;
            ColorSelected = Output.State ? Colors.Green : Colors.Red;
            ButtonLabelText = Output.State ? _ioOnText : _ioOffText;
            AddressLabelText = DisplayText;
            IndicatorIsButton = UseButton;
            _outputPoint = Output;
            // this(Output) hooked the event already; it is removed first so it is hooked once.
            _outputPoint.NewState -= new UpdateIOPoint(IO_NewState);
            _outputPoint.NewState += new UpdateIOPoint(IO_NewState);
        }

        #endregion //StatusIndicator Classes

        /// <summary>
        /// Runs on every Checked change in either direction. The output is flipped from its own
        /// state, and the checkbox's Checked value is never consulted.
        /// </summary>
        private void checkBoxIndicator_CheckedChanged(object sender, EventArgs e)
        {
            if (_actionUpdater != null)
            {
                _actionUpdater.StatusUpdateAction();
            }

            if (_outputPoint != null)
            {
                _outputPoint.State = !_outputPoint.State;
            }
        }
        
        /// <summary>
        /// BeginInvoke only posts the update and returns. It throws if the handle does not exist
        /// yet or is already destroyed, and that exception is logged here. An exception inside
        /// UpdateIOState after posting surfaces later on the UI thread, not in this catch.
        /// </summary>
        void IO_NewState(int address, bool state)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new UpdateIOStateDelegate(UpdateIOState), new object[] { state });
                }
                else
                {
                    UpdateIOState(state);
                }
            }
            catch (Exception e)
            {
                new TraceEntry(string.Format("Error Setting Status Indicator address: {0}, state {1}.  Details: {2}", address, state, e.Message), System.Diagnostics.TraceLevel.Error, "System");
            }

        }

        /// <summary>
        /// Green and the on-text mean true. Red and the off-text mean false.
        /// </summary>
        private void UpdateIOState(bool state)
        {
            ColorSelected = state ? Colors.Green : Colors.Red;
            ButtonLabelText = state ? _ioOnText : _ioOffText;
        }

        private void _statusUpdater_StatusIndicatorUpdateEvent(StatusIndicatorUpdateArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    BeginInvoke(new UpdateStatusUpdaterDelegate(UpdateStatusUpdater), new object[] { e });
                }
                else
                {
                    UpdateStatusUpdater(e);
                }
            }
            catch (Exception ex)
            {
                new TraceEntry(string.Format("Error Setting Status Indicator ButtonLabel: {0}, AddressLabel {1}.  Details: {2}", e.ButtonLabelText, e.AddressLabelText, ex.Message), System.Diagnostics.TraceLevel.Error, "System");
            }
        }

        /// <summary>
        /// The colour is always applied. An empty string means keep the current text. A null text
        /// is not equal to string.Empty, so it is assigned and clears the label.
        /// </summary>
        private void UpdateStatusUpdater(StatusIndicatorUpdateArgs e)
        {

            ColorSelected = e.Color;

            if (e.ButtonLabelText != string.Empty)
            {
                ButtonLabelText = e.ButtonLabelText;
            }

            if (e.AddressLabelText != string.Empty)
            {
                AddressLabelText = e.AddressLabelText;
            }


        }



        
       


        #region DataMembers
        /// <summary>
        /// Sets or returns the address of the item
        /// </summary>
        public int Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Toggles the size of the indictor image
        /// </summary>
        public bool LargeColors
        {
            get { return _bigColors; }
            set
            {
                // This must be set before the reassignment below, which picks the *48 or normal
                // resource from it.
                _bigColors = value;
                ColorSelected = ColorSelected; //force an image reload
            }
        }


        /// <summary>
        /// Sets the color of the background of the labels
        /// </summary>
        public bool ColorBackground
        {
            get { return _colorBackground; }
            set
            {
                // Nothing is repainted here; the new setting takes effect on the next
                // ColorSelected assignment.
                _colorBackground = value;
            }
        }

        /// <summary>
        /// Sets or returns the color of the indicator
        /// </summary>
        public Colors ColorSelected
        {
            // The colour is read back from Image.Tag, so every image the setter assigns must be
            // tagged. A null image maps to None.
            get
            {
                if (labelIndicator.Image == null) return Colors.None;
                return (Colors)labelIndicator.Image.Tag;
            }
            set
            {
                // Back colours change only when _colorBackground is true. Otherwise the previous
                // back colour stays. Each resource read builds a new bitmap, so the one replaced
                // here is disposed once neither control shows it.
                Image oldImage = labelIndicator.Image;
                switch (value)
                {
                    case Colors.Green:
                        if (_bigColors)
                        {
                            labelIndicator.Image = Properties.Resources.bullet_ball_glass_green48;      
                        }
                        else
                        {
                            labelIndicator.Image = Properties.Resources.bullet_ball_glass_green;
                        }
                        if (_colorBackground)
                        {
                            labelIndicator.BackColor = Color.Lime;
                        }
                        break;

                    case Colors.Red:
                        if (_bigColors)
                        {
                            labelIndicator.Image = Properties.Resources.bullet_ball_glass_red48;
                        }
                        else
                        {
                            labelIndicator.Image = Properties.Resources.bullet_ball_glass_red;
                        }

                        if (_colorBackground)
                        {
                            labelIndicator.BackColor = Color.Coral;
                        }
                        break;
                    case Colors.Yellow:
                        if (_bigColors)
                        {
                            labelIndicator.Image = Properties.Resources.bullet_ball_glass_yellow48;
                        }
                        else
                        {
                            labelIndicator.Image = Properties.Resources.bullet_ball_glass_yellow;
                        }

                        if (_colorBackground)
                        {
                            labelIndicator.BackColor = Color.Yellow;
                        }

                        break;
                    case Colors.Blue:


                        if (_bigColors)
                        {
                            labelIndicator.Image = Properties.Resources.bullet_ball_glass_blue48;
                        }
                        else
                        {
                            labelIndicator.Image = Properties.Resources.bullet_ball_glass_blue;
                        }
                        
                        if (_colorBackground)
                        {
                            labelIndicator.BackColor = Color.LightSkyBlue;                         
                        }

                        break;
                    case Colors.None:
                        labelIndicator.Image = null;
                        if (_colorBackground)
                        {
                            labelIndicator.BackColor = Color.Transparent;
                        }
                        break;
                    // Only reached for values cast outside the enum. The small green image is
                    // shown but tagged with the raw value, which the getter then returns.
                    default:
                        labelIndicator.Image = Properties.Resources.bullet_ball_glass_green;
                        break;

                }
                if (labelIndicator.Image != null)
                {
                    labelIndicator.Image.Tag = value;
                }
                // The checkbox shares the label's image, so switching IndicatorIsButton keeps the
                // same colour.
                checkBoxIndicator.Image = labelIndicator.Image;                
                if (oldImage != null && oldImage != labelIndicator.Image) oldImage.Dispose();
            }
        }

        /// <summary>
        /// Gets or sets the text associated with the address
        /// </summary>
        public string AddressLabelText
        {
            get
            {
                return lblAddress.Text;
            }
            set
            {
                lblAddress.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text in the button associated with the indicator light
        /// </summary>
        public string ButtonLabelText
        {
            get
            {
                return checkBoxIndicator.Text;
            }
            set
            {
                // Both controls get the text so that either display mode shows it. The getter
                // reads the checkbox.
                checkBoxIndicator.Text = value;
                labelIndicator.Text = value;
            }
        }

        /// <summary>
        /// Sets or returns the width of the address element
        /// </summary>
        public int AddressWidth
        {
            get
            {
                return splitContainer.SplitterDistance;
            }
            set
            {
                splitContainer.SplitterDistance = value;
            }
        }

        /// <summary>
        /// Gets or sets the state of the IndicatorButton
        /// </summary>
        public bool IndicatorButtonPressed
        {
            get 
            {
                return checkBoxIndicator.Checked;
            }
            // Setting a different value raises CheckedChanged, which flips a bound output or runs
            // the action.
            set 
            {
                checkBoxIndicator.Checked = value;
            }
        }

        /// <summary>
        /// Returns the Address label
        /// </summary>
        public Label AddressLabel
        {
            get
            {
                return lblAddress;
            }

        }


        /// <summary>
        /// Sets the visibity of the indicator button or indicator label
        /// </summary>
        public bool IndicatorIsButton
        {
            get
            {
                // Control.Visible reads false while any parent is hidden, so this can return false
                // even after true was set.
                return checkBoxIndicator.Visible;
            }
            set
            {
                checkBoxIndicator.Visible = value;
                labelIndicator.Visible = !value;
            }
        }
        
        /// <summary>
        /// Returns the Button Indicator
        /// </summary>
        public CheckBox ButtonIndicator
        {
            get 
            { 
                return checkBoxIndicator; 
            }
        }

        /// <summary>
        /// Returns the Label Indicator
        /// </summary>
        public Label LabelIndicator
        {
            get
            {
                return labelIndicator;
            }
        }

        public SplitContainer Splitter
        {
            get
            {
                return splitContainer;
            }
        }
        #endregion //DataMembers

        #region Windows Form Designer generated code
        
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Used with BeginInvoke to carry the argument across to the UI thread.
        /// </summary>
        private delegate void UpdateIOStateDelegate(bool state);
        private delegate void UpdateStatusUpdaterDelegate(StatusIndicatorUpdateArgs e);        
        private SplitContainer splitContainer;
        private Label lblAddress;
        private CheckBox checkBoxIndicator;
        private Label labelIndicator;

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
            // The points and updaters outlive this control, so their events are unhooked here.
            if (disposing && _inputPoint != null) _inputPoint.NewState -= new UpdateIOPoint(IO_NewState);
            if (disposing && _outputPoint != null) _outputPoint.NewState -= new UpdateIOPoint(IO_NewState);
            if (disposing && _statusUpdater != null) _statusUpdater.StatusIndicatorUpdateEvent -= new StatusIndicatorUpdate(_statusUpdater_StatusIndicatorUpdateEvent);
            if (disposing && _actionUpdater != null) _actionUpdater.StatusIndicatorUpdateEvent -= new StatusIndicatorUpdate(_statusUpdater_StatusIndicatorUpdateEvent);
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.lblAddress = new System.Windows.Forms.Label();
            this.labelIndicator = new System.Windows.Forms.Label();
            this.checkBoxIndicator = new System.Windows.Forms.CheckBox();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.lblAddress);
            this.splitContainer.Panel1MinSize = 0;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.labelIndicator);
            this.splitContainer.Panel2.Controls.Add(this.checkBoxIndicator);
            this.splitContainer.Panel2MinSize = 40;
            this.splitContainer.Size = new System.Drawing.Size(249, 52);
            this.splitContainer.SplitterDistance = 83;
            this.splitContainer.TabIndex = 3;
            this.splitContainer.Text = "splitContainer2";
            // 
            // lblAddress
            // 
            this.lblAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAddress.Location = new System.Drawing.Point(0, 0);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(83, 52);
            this.lblAddress.TabIndex = 0;
            this.lblAddress.Text = "Address";
            this.lblAddress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIndicator
            // 
            this.labelIndicator.BackColor = System.Drawing.SystemColors.Control;
            this.labelIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelIndicator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelIndicator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelIndicator.Image = global::ZalraRex.Properties.Resources.bullet_ball_glass_green;
            this.labelIndicator.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIndicator.Location = new System.Drawing.Point(0, 0);
            this.labelIndicator.Name = "labelIndicator";
            this.labelIndicator.Size = new System.Drawing.Size(162, 52);
            this.labelIndicator.TabIndex = 1;
            this.labelIndicator.Text = "Name";
            this.labelIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelIndicator.Visible = false;
            // 
            // checkBoxIndicator
            // 
            this.checkBoxIndicator.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxIndicator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxIndicator.Image = global::ZalraRex.Properties.Resources.bullet_ball_glass_green;
            this.checkBoxIndicator.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxIndicator.Location = new System.Drawing.Point(0, 0);
            this.checkBoxIndicator.Name = "checkBoxIndicator";
            this.checkBoxIndicator.Size = new System.Drawing.Size(162, 52);
            this.checkBoxIndicator.TabIndex = 0;
            this.checkBoxIndicator.Text = "Name";
            this.checkBoxIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // StatusIndicator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "StatusIndicator";
            this.Size = new System.Drawing.Size(249, 52);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

  

   

}
