/*
 * Everything works through the one IDeviceConnectionDebug handed to Init, which fills the command
 * list and labels and starts the trace logger. Run passes the selected command and the params text
 * to RunCommand. Return in the terminal sends its last line through SendTerminalCommand. While the
 * traffic checkbox is ticked, received data is appended to the terminal on the UI thread. Dispose
 * detaches the data handler so the connection keeps no reference to a disposed control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace ZalraRex
{
    /// <summary>
    /// A debug panel for one device connection: a list of runnable commands, a trace log, and a
    /// terminal whose traffic display can be switched on.
    /// </summary>
    public class SerialDeviceDebug : UserControl
    {

        /// <summary>
        /// Null until Init. The Run and Return handlers catch the resulting exception and show it,
        /// but the checkbox handler has no try block.
        /// </summary>
        IDeviceConnectionDebug _deviceConnection;
        /// <summary>
        /// Goes up by 2 for each received line and is reset to 0 by Delete.
        /// </summary>
        int _terminalLine;

        /// <summary>
        /// Creates a user control for debugging device connections
        /// </summary>
        public SerialDeviceDebug()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets up debug controls for the specified device connection.
        /// </summary>
        /// <param name="SerialDevice">The SerialDevice to debug</param>
        public void Init(IDeviceConnectionDebug SerialDevice)
        {
            _deviceConnection = SerialDevice;
            lblComPort.Text = SerialDevice.Connection.ConnectionName;
            // The logger starts at Error level. The designer turns on its level selection, so the
            // user can change it later.
            debugLoggerControlSerialDevice.SetupTraceListener(SerialDevice.Connection.Name, System.Diagnostics.TraceLevel.Error);
            // Prefixes the name to the label's current text, so a second call prefixes it again.
            lblTerminalName.Text = SerialDevice.Name + " " + lblTerminalName.Text;
            // Commands are appended to the list, never replaced.
            foreach (string command in SerialDevice.Connection.Commands)
            {
                AddCommand(command);
            }


        }

        /// <summary>
        /// ComboBox.Items.Add does not check for duplicates, so adding a command twice lists it
        /// twice.
        /// </summary>
        public void AddCommand(string Command)
        {
            cmbCommands.Items.Add(Command);
        }

        /// <summary>
        /// A null array throws in the foreach.
        /// </summary>
        public void AddCommands(string[] Commands)
        {
            foreach (string command in Commands)
                cmbCommands.Items.Add(command);

        }

        /// <summary>
        /// KeyDown fires before the Return inserts a new line, so the last line is the one being
        /// typed when the caret is at the end.
        /// </summary>
        private void txtTerminal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    // Lines holds an empty array while the terminal is empty, so the index is -1
                    // and the exception reaches the message box. Example: after ">ok" plus a
                    // newline has been received and "GO" is typed, Lines is {">ok", "GO"} and "GO"
                    // is sent. The Return key is not suppressed, so the newline is still inserted
                    // after the send.
                    _deviceConnection.Connection.SendTerminalCommand(txtDeviceTerminal.Lines[txtDeviceTerminal.Lines.Length-1]);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                _terminalLine = 0;
            }
        }

        void _serialDevice_DataReceivedEvent(IEventArgs e)
        {
            // Data arrives from the connection's thread and is posted to the UI thread. The ">"
            // marks received lines.
            BeginInvoke(new MethodInvoker(() =>
                {
                    txtDeviceTerminal.AppendText(">" + e.Description + Environment.NewLine);                    
                    _terminalLine += 2;
                }));
        }

        private void btnRunProgram_Click(object sender, EventArgs e)
        {
            try
            {
                // With no command selected, SelectedItem is null, and the resulting exception is
                // shown in the message box.
                _deviceConnection.RunCommand(cmbCommands.SelectedItem.ToString(), txtParams.Text);
            }
            catch (Exception ex)
            {
                // Passing this makes the control's form the owner of the message box.
                MessageBox.Show(this, ex.Message);
            }
        }

        private void chkbxShowTerminalTraffic_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxShowTerminalTraffic.Checked)
            {
                // CheckedChanged fires only when the value changes, so ticks and unticks alternate
                // and at most one subscription is active at a time.
                _deviceConnection.Connection.DataReceivedEvent += new EnhancedEventHandler(_serialDevice_DataReceivedEvent);
            }
            else
            {
                // Removal works with a new delegate, because delegate equality compares target and
                // method. Each uncheck removes one earlier subscription.
                _deviceConnection.Connection.DataReceivedEvent -= new EnhancedEventHandler(_serialDevice_DataReceivedEvent);
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private DebugLoggerControl debugLoggerControlSerialDevice;
        private Panel panel1;
        private Label label1;
        private TextBox txtParams;
        private Button btnRunProgram;
        private ComboBox cmbCommands;
        private Label lblMotorName;
        private Label lblComPort;
        private Label label3;
        private Label lblTerminalName;
        private RichTextBox txtDeviceTerminal;
        private CheckBox chkbxShowTerminalTraffic;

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
            if (disposing && _deviceConnection != null)
            {
                // If the checkbox is unticked, nothing is subscribed and this removal does
                // nothing.
                _deviceConnection.Connection.DataReceivedEvent -= new EnhancedEventHandler(_serialDevice_DataReceivedEvent);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.debugLoggerControlSerialDevice = new DebugLoggerControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkbxShowTerminalTraffic = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtParams = new System.Windows.Forms.TextBox();
            this.btnRunProgram = new System.Windows.Forms.Button();
            this.cmbCommands = new System.Windows.Forms.ComboBox();
            this.lblMotorName = new System.Windows.Forms.Label();
            this.lblComPort = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblTerminalName = new System.Windows.Forms.Label();
            this.txtDeviceTerminal = new System.Windows.Forms.RichTextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // debugLoggerControlSerialDevice
            // 
            this.debugLoggerControlSerialDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.debugLoggerControlSerialDevice.Location = new System.Drawing.Point(0, 146);
            this.debugLoggerControlSerialDevice.Name = "debugLoggerControlSerialDevice";
            this.debugLoggerControlSerialDevice.NumberOfLinesInLog = 1000;
            this.debugLoggerControlSerialDevice.ShowLoggingLevelSelection = true;
            this.debugLoggerControlSerialDevice.Size = new System.Drawing.Size(413, 213);
            this.debugLoggerControlSerialDevice.TabIndex = 28;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkbxShowTerminalTraffic);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtParams);
            this.panel1.Controls.Add(this.btnRunProgram);
            this.panel1.Controls.Add(this.cmbCommands);
            this.panel1.Controls.Add(this.lblMotorName);
            this.panel1.Controls.Add(this.lblComPort);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(413, 146);
            this.panel1.TabIndex = 29;
            // 
            // chkbxShowTerminalTraffic
            // 
            this.chkbxShowTerminalTraffic.AutoSize = true;
            this.chkbxShowTerminalTraffic.Location = new System.Drawing.Point(9, 123);
            this.chkbxShowTerminalTraffic.Name = "chkbxShowTerminalTraffic";
            this.chkbxShowTerminalTraffic.Size = new System.Drawing.Size(129, 17);
            this.chkbxShowTerminalTraffic.TabIndex = 35;
            this.chkbxShowTerminalTraffic.Text = "Show Terminal Traffic";
            this.chkbxShowTerminalTraffic.UseVisualStyleBackColor = true;
            this.chkbxShowTerminalTraffic.CheckedChanged += new System.EventHandler(this.chkbxShowTerminalTraffic_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 34;
            this.label1.Text = "Params";
            // 
            // txtParams
            // 
            this.txtParams.Location = new System.Drawing.Point(83, 64);
            this.txtParams.Name = "txtParams";
            this.txtParams.Size = new System.Drawing.Size(252, 20);
            this.txtParams.TabIndex = 33;
            // 
            // btnRunProgram
            // 
            this.btnRunProgram.Location = new System.Drawing.Point(248, 96);
            this.btnRunProgram.Name = "btnRunProgram";
            this.btnRunProgram.Size = new System.Drawing.Size(87, 27);
            this.btnRunProgram.TabIndex = 32;
            this.btnRunProgram.Text = "Run";
            this.btnRunProgram.Click += new System.EventHandler(this.btnRunProgram_Click);
            // 
            // cmbCommands
            // 
            this.cmbCommands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCommands.FormattingEnabled = true;
            this.cmbCommands.Location = new System.Drawing.Point(83, 25);
            this.cmbCommands.Name = "cmbCommands";
            this.cmbCommands.Size = new System.Drawing.Size(252, 21);
            this.cmbCommands.TabIndex = 31;
            // 
            // lblMotorName
            // 
            this.lblMotorName.AutoSize = true;
            this.lblMotorName.Location = new System.Drawing.Point(6, 28);
            this.lblMotorName.Name = "lblMotorName";
            this.lblMotorName.Size = new System.Drawing.Size(59, 13);
            this.lblMotorName.TabIndex = 30;
            this.lblMotorName.Text = "Commands";
            // 
            // lblComPort
            // 
            this.lblComPort.AutoSize = true;
            this.lblComPort.Location = new System.Drawing.Point(82, 9);
            this.lblComPort.Name = "lblComPort";
            this.lblComPort.Size = new System.Drawing.Size(50, 13);
            this.lblComPort.TabIndex = 29;
            this.lblComPort.Text = "Com Port";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 28;
            this.label3.Text = "Connection:";
            // 
            // lblTerminalName
            // 
            this.lblTerminalName.AutoSize = true;
            this.lblTerminalName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTerminalName.Location = new System.Drawing.Point(0, 359);
            this.lblTerminalName.Name = "lblTerminalName";
            this.lblTerminalName.Size = new System.Drawing.Size(47, 13);
            this.lblTerminalName.TabIndex = 31;
            this.lblTerminalName.Text = "Terminal";
            // 
            // txtDeviceTerminal
            // 
            this.txtDeviceTerminal.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtDeviceTerminal.Location = new System.Drawing.Point(0, 372);
            this.txtDeviceTerminal.Name = "txtDeviceTerminal";
            this.txtDeviceTerminal.Size = new System.Drawing.Size(413, 100);
            this.txtDeviceTerminal.TabIndex = 32;
            this.txtDeviceTerminal.Text = "";
            this.txtDeviceTerminal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTerminal_KeyDown);
            // 
            // SerialDeviceDebug
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtDeviceTerminal);
            this.Controls.Add(this.lblTerminalName);
            this.Controls.Add(this.debugLoggerControlSerialDevice);
            this.Controls.Add(this.panel1);
            this.Name = "SerialDeviceDebug";
            this.Size = new System.Drawing.Size(413, 475);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
       
    }
}
