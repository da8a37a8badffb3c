using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ApplicatorReaderInterface;
using GardeLin.Properties;
using TrioControllerDriver;
using TrioControllerStandIn;
using YamahaControllerDriver;
using YamahaControllerStandIn;
using ZalraRex;
using Xunit;

namespace GardeLin.Tests
{
    /// <summary>
    /// The machine as Program joins it, against the stand-ins: the Trio controller stand-in on
    /// 127.0.0.1:3240 with its wiring file and a socat pty pair, a Yamaha stand-in on a pty pair for
    /// each axis, the RFID reader stand-in in process, and databases in a temporary folder.
    /// </summary>
    public sealed class Machine : IDisposable
    {
        public const int Ms = 20000;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "gardelin-" + Guid.NewGuid().ToString("N"));
        private readonly List<Process> _links = new List<Process>();

        public TrioStandIn TrioDevice;
        public YamahaStandIn LabelAppAxisDevice, TapePositAxisDevice;
        public TrioController Trio;
        public YamahaController LabelAppAxis, TapePositAxis;
        public IOContainer IO;
        public SafetySystem Safety;

        public Machine()
        {
            try
            {
                Start();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        private void Start()
        {
            Directory.CreateDirectory(_dir);
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "GardeLin.slnx")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            Settings.Default.DatabaseProfilesConnectionString = "Data Source=" + _dir + "/Profiles.sdf";
            Settings.Default.DatabaseLoggingConnectionString = "Data Source=" + _dir + "/Logging.sdf";
            Settings.Default.TrioControllerIPAddress = "127.0.0.1";
            Settings.Default.TrioControllerComPort = Link("trio");
            Settings.Default.YamahaLabelApplicationComPort = Link("yamaha-label");
            Settings.Default.YamahaTapePositionerComPort = Link("yamaha-tape");
            TrioDevice = new TrioStandIn(Path.Combine(_dir, "trio-dev"), 3240, Path.Combine(root, "stubs/TrioControllerStandIn/wiring.txt"));
            LabelAppAxisDevice = new YamahaStandIn(Path.Combine(_dir, "yamaha-label-dev"));
            TapePositAxisDevice = new YamahaStandIn(Path.Combine(_dir, "yamaha-tape-dev"));

            DatabaseSchema.CreateIfMissing();
            Trio = new TrioController("Trio", Settings.Default.TrioControllerIPAddress, Settings.Default.TrioControllerComPort);
            LabelAppAxis = new YamahaController("Label Application Axis", Settings.Default.YamahaLabelApplicationComPort);
            TapePositAxis = new YamahaController("Tape Positioner Axis", Settings.Default.YamahaTapePositionerComPort);
            IO = new IOContainer(Trio, LabelAppAxis, TapePositAxis);
            Safety = new SafetySystem("Safety System", false,
                new ItemList<InputPoint>(IO.GetInput(Settings.Default.InputEstopButton), IO.GetInput(Settings.Default.InputGuardClosed)),
                IO.GetInput(Settings.Default.InputSystemEnabled), IO.GetInput(Settings.Default.InputSystemPressureOk));
        }

        /// <summary>The reader control as Program makes it, with its Speedway stand-in in reach.</summary>
        public class StandInReaderControl : ReaderControl
        {
            public StandInReaderControl()
                : base(Settings.Default.ReaderIPAddress, Settings.Default.ReaderTxPowerdBm, Settings.Default.ReaderAntennas) { }
            public NorthernApex.RFID.Impinj.Speedway Reader { get { return mSpeedway; } }
        }

        /// <summary>
        /// A label applicator with its own reader, whose stand-in brings a blank tag with each
        /// product, stopped and not initialized.
        /// </summary>
        public StateMachineLabelApplicator NewApplicator()
        {
            return new StateMachineLabelApplicator("Label Applicator", Safety, IO, new RFIDTagManager("RFID Reader", new StandInReaderControl()));
        }

        /// <summary>A socat pty pair DIR/NAME-dev (the device's end) and DIR/NAME-app (the program's); returns the program's end.</summary>
        private string Link(string name)
        {
            string dev = Path.Combine(_dir, name + "-dev"), app = Path.Combine(_dir, name + "-app");
            _links.Add(Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + dev + " pty,raw,echo=0,link=" + app)
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true }));
            for (int i = 0; i < 100 && !(File.Exists(dev) && File.Exists(app)); i++)
                Thread.Sleep(50);
            return app;
        }

        /// <summary>Runs a sequence and returns its completion (null when none came in time).</summary>
        public static IEventArgs Run(StateMachine sm, Action start)
        {
            IEventArgs done = null;
            ManualResetEvent ended = new ManualResetEvent(false);
            EnhancedEventHandler h = e => { if (done == null) { done = e; ended.Set(); } };
            sm.StateMachineCompleteEvent += h;
            start();
            ended.WaitOne(Ms);
            sm.StateMachineCompleteEvent -= h;
            return done;
        }

        /// <summary>The rows of the tag log, with the columns named.</summary>
        public static DataTable TagLog(string Columns)
        {
            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = new SqlCeConnection(Settings.Default.DatabaseLoggingConnectionString);
            cmd.CommandText = "SELECT " + Columns + " FROM LOGGINGTABLE";
            DataSet ds = new DataSet();
            cmd.Connection.Open();
            new SqlCeDataAdapter(cmd).Fill(ds);
            cmd.Connection.Close();
            return ds.Tables[0];
        }

        /// <summary>Waits until the condition holds; false when it did not within the time.</summary>
        public static bool Until(Func<bool> condition)
        {
            for (int i = 0; i < Ms / 20 && !condition(); i++)
                Thread.Sleep(20);
            return condition();
        }

        public void Dispose()
        {
            try { if (Trio != null) Trio.Quit(); } catch (Exception) { }
            // The serial connections' read timers would otherwise still tick when the test domain
            // unloads.
            if (LabelAppAxis != null) ((ByteStreamConnection)LabelAppAxis.Connection).Disconnect();
            if (TapePositAxis != null) ((ByteStreamConnection)TapePositAxis.Connection).Disconnect();
            if (TrioDevice != null) TrioDevice.Dispose();
            if (LabelAppAxisDevice != null) LabelAppAxisDevice.Dispose();
            if (TapePositAxisDevice != null) TapePositAxisDevice.Dispose();
            foreach (Process p in _links)
            {
                p.Kill();
                p.WaitForExit(2000);
            }
            Directory.Delete(_dir, true);
            // Mono's timer scheduler keeps what the machine started for a while after this: the
            // stand-in's delayed inputs (150 ms), and the axes' parameter timers, which tick once 500 ms
            // after their start and whose stopped entries it drops only at their next tick, 1 s after
            // the start. Were the test domain to unload then, its thread abort could hit the scheduler
            // while it sorts them, and the unload would never end.
            Thread.Sleep(1500);
        }
    }

    [CollectionDefinition("Machine")]
    public class MachineCollection : ICollectionFixture<Machine> { }
}
