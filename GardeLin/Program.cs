/*
 * Builds the machine's objects at startup and runs the manual-control window until logout. The
 * schema is made ready first. The three controllers are then wrapped in one IOContainer, and the
 * safety system, RFID manager and label applicator all take their points from it, so it must exist
 * before them. ManualControl receives every piece through Init, and Application.Run blocks until
 * the logout handler closes the form. Any exception thrown during setup or the run ends in an
 * error message box.
 */
using System;
using System.Windows.Forms;
using ApplicatorReaderInterface;
using GardeLin.Properties;
using TrioControllerDriver;
using YamahaControllerDriver;
using ZalraRex;

namespace GardeLin
{
    /// <summary>
    /// Starts the machine: the controllers, the I/O map, the safety system, the RFID reader and
    /// the label applicator, then the manual-control window. Logout closes the window.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            try
            {
                // This runs before any controller is built, so anything it throws reaches the
                // message box below before any port is opened.
                DatabaseSchema.CreateIfMissing();

                TrioController trio = new TrioController("Trio", Settings.Default.TrioControllerIPAddress, Settings.Default.TrioControllerComPort);
                YamahaController labelAppAxis = new YamahaController("Label Application Axis", Settings.Default.YamahaLabelApplicationComPort);
                YamahaController tapePositAxis = new YamahaController("Tape Positioner Axis", Settings.Default.YamahaTapePositionerComPort);
                IOContainer systemIO = new IOContainer(trio, labelAppAxis, tapePositAxis);

                // The e-stop and guard inputs are looked up by their configured addresses in the
                // same IOContainer that the applicator uses.
                ItemList<InputPoint> safetyInputs = new ItemList<InputPoint>(
                    systemIO.GetInput(Settings.Default.InputEstopButton), systemIO.GetInput(Settings.Default.InputGuardClosed));
                SafetySystem safety = new SafetySystem("Safety System", false, safetyInputs,
                    systemIO.GetInput(Settings.Default.InputSystemEnabled), systemIO.GetInput(Settings.Default.InputSystemPressureOk));

                RFIDTagManager rfidReader = new RFIDTagManager("RFID Reader",
                    new ReaderControl(Settings.Default.ReaderIPAddress, Settings.Default.ReaderTxPowerdBm, Settings.Default.ReaderAntennas));
                StateMachineLabelApplicator labelApplicator = new StateMachineLabelApplicator("Label Applicator", safety, systemIO, rfidReader);

                ManualControl manualControl = new ManualControl();
                Form window = new Form();
                window.Text = "GardeLin";
                // The form is sized from the control before Dock is set, so the window opens at
                // the control's own size and the control then fills it.
                window.ClientSize = manualControl.Size;
                manualControl.Dock = DockStyle.Fill;
                window.Controls.Add(manualControl);
                manualControl.Init(safety, systemIO, labelApplicator, labelAppAxis, tapePositAxis);
                manualControl.LogoutEvent += delegate { window.Close(); };
                Application.Run(window);
                // This is reached only after Application.Run returns, which happens once the
                // logout handler has closed the form.
                trio.Quit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GardeLin", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
