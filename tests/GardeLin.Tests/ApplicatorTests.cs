/*
 * Drives StateMachineLabelApplicator sequences against the shared Machine fixture. The tests check
 * completion args, the lines the driver sent to the main controller, cylinder inputs, counters and
 * the tag log. Inputs are forced by sending text commands such as "in N V" to the controller
 * device, and the sent lines are read from its Received list under a lock on that list.
 * Machine.Run starts a sequence and hands back its completion args. Inputs and State that a test
 * changes are set back within the same test.
 */
using System.Linq;
using GardeLin.Properties;
using ZalraRex;
using Xunit;

namespace GardeLin.Tests
{
    /// <summary>The label applicator's sequences against the stand-ins, reaching their completion or their error text.</summary>
    [Collection("Machine")]
    public class ApplicatorTests
    {
        private readonly Machine _m;
        private readonly StateMachineLabelApplicator _sm;

        public ApplicatorTests(Machine m)
        {
            _m = m;
            // Each test gets its own applicator, and the exact counts asserted below assume that
            // its counters start at zero.
            _sm = m.NewApplicator();
        }

        private bool Sent(string line)
        {
            // Lines are matched whole, so a check must name the exact text the driver sends.
            lock (_m.TrioDevice.Received) return _m.TrioDevice.Received.Contains(line);
        }

        /// <summary>The driver starts a program by address as one serial byte, address - 100.</summary>
        private bool Started(int address)
        {
            // For example, Started(103) looks for "serial " followed by the character whose code
            // is 3.
            return Sent("serial " + (char)(address - 100));
        }

        private void Forget()
        {
            // Clears earlier traffic, so the Started checks match only what this test's sequence
            // sent.
            lock (_m.TrioDevice.Received) _m.TrioDevice.Received.Clear();
        }

        private int TagsLogged()
        {
            // Counts log rows by selecting just the ID column.
            return Machine.TagLog("ID").Rows.Count;
        }

        [Fact]
        public void InitSetsTheCylindersAndHomesBothAxesThroughTheYamahas()
        {
            // Init homes both axes, and each axis device records the home command it received.
            IEventArgs done = Machine.Run(_sm, _sm.Init);

            Assert.NotNull(done);
            Assert.False(done.IsError, done.Description);
            Assert.True(Machine.Until(() => _sm.Initialized));   // set once the completed sequence returns
            lock (_m.LabelAppAxisDevice.Received) Assert.Contains("@ORG", _m.LabelAppAxisDevice.Received);
            lock (_m.TapePositAxisDevice.Received) Assert.Contains("@ORG", _m.TapePositAxisDevice.Received);
            Assert.True(_sm.TensionLockPadLiftSM.ExtendedInput.On);
        }

        [Fact]
        public void InitThatFailsLeavesTheMachineNotInitialized()
        {
            _m.TrioDevice.Command("in 23 0");   // the label apply vertical cylinder never reports retracted
            // Waits until the cylinder's state machine sees the input before Init starts, so the
            // failure does not depend on timing.
            Assert.True(Machine.Until(() => _sm.LabelApplyVerticalSM.RetractedInput.Off));
            IEventArgs done = Machine.Run(_sm, _sm.Init);
            // The input is restored at once, before any assert can fail, so later tests see the
            // cylinder retracted again.
            _m.TrioDevice.Command("in 23 1");

            Assert.NotNull(done);
            Assert.True(done.IsError);
            System.Threading.Thread.Sleep(500);   // the init thread ends just after the completion
            Assert.False(_sm.Initialized);
        }

        [Fact]
        public void FindFirstLabelRunsPrepareThenFindRegistrationMark()
        {
            Forget();
            IEventArgs done = Machine.Run(_sm, _sm.FindFirstLabel);

            Assert.NotNull(done);
            Assert.False(done.IsError, done.Description);
            // Both program starts must have been sent, but this check does not test their order.
            Assert.True(Started(IOContainer.TRIO_PREPARE_ACQUIRE_LABEL_PROGRAM_START));
            Assert.True(Started(IOContainer.TRIO_FIND_REGISTRATION_MARK_PROGRAM_START));
        }

        [Fact]
        public void ClampAndApplyRunsClampAndApplyThenReleasesTheProduct()
        {
            Forget();
            IEventArgs done = Machine.Run(_sm, _sm.ClampAndApply);

            Assert.NotNull(done);
            Assert.False(done.IsError, done.Description);
            Assert.True(Started(IOContainer.TRIO_CLAMP_PRODUCT_PROGRAM_START));
            Assert.True(Started(IOContainer.TRIO_APPLY_LABEL_PROGRAM_START));
            // Clamp 1 reading retracted after completion shows that the product was released at
            // the end of the sequence.
            Assert.True(_sm.StateMachineProductHoldDown.ProductClamp1SM.RetractedInput.On);
        }

        [Fact]
        public void AcquireAndApplyWritesLogsAndCountsTheTag()
        {
            int logged = TagsLogged();
            uint serial = _sm.RfidReader.NextTag.SerialNumber;
            // AcquireAndApplyLabel is run in the Running state, and State is put back to Stopped
            // once Run returns.
            _sm.State = StateMachineLabelApplicator.States.Running;
            IEventArgs done = Machine.Run(_sm, _sm.AcquireAndApplyLabel);
            _sm.State = StateMachineLabelApplicator.States.Stopped;

            Assert.NotNull(done);
            Assert.False(done.IsError, done.Description);
            // One good count, one new log row and a serial one higher together show that the tag
            // was written, logged, and that NextTag advanced.
            Assert.Equal(1, _sm.ProductionCounterGood.CurrentCount);
            Assert.Equal(logged + 1, TagsLogged());
            Assert.Equal(serial + 1, _sm.RfidReader.NextTag.SerialNumber);
        }

        [Fact]
        public void AcquireAndApplyWithNoTagInTheFieldCountsItBadAndRejectsTheLabel()
        {
            ((Machine.StandInReaderControl)_sm.RfidReader.ReaderCtrl).Reader.TagInField = false;
            Forget();
            _sm.State = StateMachineLabelApplicator.States.Running;
            IEventArgs done = Machine.Run(_sm, _sm.AcquireAndApplyLabel);
            _sm.State = StateMachineLabelApplicator.States.Stopped;

            Assert.NotNull(done);
            Assert.True(done.IsError);
            // A tag that cannot be written is reported with the label verify text, counted bad,
            // and followed by the reject program.
            Assert.Equal(Settings.Default.ErrorTextLabelProgramVerifyFailed, done.Description);
            Assert.Equal(1, _sm.ProductionCounterBad.CurrentCount);
            Assert.True(Started(IOContainer.TRIO_REJECT_LABEL_PROGRAM_START));
        }

        [Fact]
        public void StartWithNoLabelsOnTheTapeEndsInLabelNotFound()
        {
            _m.TrioDevice.Command("labels 0");
            _sm.State = StateMachineLabelApplicator.States.Running;
            IEventArgs done = Machine.Run(_sm, () => _sm.Start());
            // The label count is restored before the asserts, so a failing assert cannot leave the
            // tape empty for later tests.
            _m.TrioDevice.Command("labels 1");

            Assert.NotNull(done);
            Assert.True(done.IsError);
            Assert.Equal(Settings.Default.ErrorTextLabelNotFound, done.Description);
            Assert.True(Machine.Until(() => _sm.State == StateMachineLabelApplicator.States.Running));   // put back after the fault
            _sm.State = StateMachineLabelApplicator.States.Stopped;
        }

        [Fact]
        public void WriteReadTagWritesAndVerifiesTheNextTag()
        {
            IEventArgs done = Machine.Run(_sm, _sm.WriteReadTag);

            Assert.NotNull(done);
            Assert.False(done.IsError);
            Assert.True(_sm.RfidReader.TagsCompared);
        }

        [Fact]
        public void StartEnablesTheSafetySystemAndRunsThreeProductsInARow()
        {
            // Guard closed (9) and system enabled (10) are active low; the stand-in's enable
            // program enables the system while the guard is closed.
            _m.TrioDevice.Command("in 9 0");
            // Input 10 high makes the system read disabled. The wait below confirms this, so Start
            // itself has to enable it.
            _m.TrioDevice.Command("in 10 1");
            Assert.True(Machine.Until(() => !_m.Safety.IsEnabled()));
            int logged = TagsLogged();
            _sm.State = StateMachineLabelApplicator.States.Running;
            // Three Start runs in one Running session must each complete cleanly. The counters and
            // three distinct logged tags show that each product got its own verified tag.
            for (int product = 1; product <= 3; product++)
            {
                IEventArgs done = Machine.Run(_sm, () => _sm.Start());
                Assert.NotNull(done);
                Assert.False(done.IsError, done.Description);
            }
            _sm.State = StateMachineLabelApplicator.States.Stopped;

            Assert.True(_m.Safety.IsEnabled());
            Assert.Equal(3, _sm.ProductionCounterGood.CurrentCount);
            Assert.Equal(3, _sm.ShiftCounterGood.CurrentCount);
            // Skip(logged) keeps only the rows this test added, assuming the log returns rows in
            // insertion order.
            var rows = Machine.TagLog("TagData, ResultCode").Rows.Cast<System.Data.DataRow>().Skip(logged).ToList();
            Assert.Equal(3, rows.Count);
            Assert.All(rows, r => Assert.EndsWith(", Verified", (string)r["ResultCode"]));
            Assert.Equal(3, rows.Select(r => r["TagData"]).Distinct().Count());
        }

        [Fact]
        public void StartInSetupPlacesTheTestLabel()
        {
            _sm.State = StateMachineLabelApplicator.States.Setup;
            IEventArgs done = Machine.Run(_sm, () => _sm.Start());
            _sm.State = StateMachineLabelApplicator.States.Stopped;

            Assert.NotNull(done);
            Assert.False(done.IsError, done.Description);
        }

        [Fact]
        public void StartWithTheGuardOpenNamesIt()
        {
            // Disables the system and opens the guard (input 9 high), so the enable attempt fails
            // and its message names the guard.
            _m.TrioDevice.Command("in 10 1");
            _m.TrioDevice.Command("in 9 1");
            Assert.True(Machine.Until(() => !_m.Safety.IsEnabled() && _m.IO.GetInput(Settings.Default.InputGuardClosed).Off));
            IEventArgs done = Machine.Run(_sm, () => _sm.Start());
            _m.TrioDevice.Command("in 9 0");
            _m.TrioDevice.Command("in 10 0");

            Assert.NotNull(done);
            Assert.True(done.IsError);
            Assert.Equal("Safety System Cannot be Enabled - Check: Guard Closed", done.Description);
            Machine.Until(() => _m.Safety.IsEnabled());   // the enable clears the violation's cancel
        }

        [Fact]
        public void StopWhenIdleReleasesTheClamp()
        {
            // Extends the clamp directly through its output, without the state machine, so that
            // Stop has something to release.
            _m.IO.GetOutput(Settings.Default.OutputProductClampExtend).TurnOn();
            Assert.True(Machine.Until(() => _sm.StateMachineProductHoldDown.ProductClamp1SM.ExtendedInput.On));

            // Stop returns true when no sequence is running, and it still retracts the clamp.
            Assert.True(_sm.Stop());
            Assert.True(Machine.Until(() => _sm.StateMachineProductHoldDown.ProductClamp1SM.RetractedInput.On));
        }

        [Fact]
        public void StopDuringASequenceRunsTheClearProgram()
        {
            Forget();
            _m.TrioDevice.Command("in 2 1");   // the product stays on its sensor, so the release waits
            System.Threading.ManualResetEvent releasing = new System.Threading.ManualResetEvent(false);
            // The release's "Start Move" status means the sequence is now waiting on the product
            // sensor, which is the moment Stop is called.
            _sm.StateMachineStatusEvent += e => { if (e.Description.StartsWith("Start Move")) releasing.Set(); };
            IEventArgs done = null;
            // Run blocks until completion, so it runs on its own thread while this thread calls
            // Stop.
            System.Threading.Thread run = new System.Threading.Thread(() => done = Machine.Run(_sm, _sm.ClampAndApply));
            run.Start();
            Assert.True(releasing.WaitOne(Machine.Ms));

            // False means a sequence was active. The stop then shows up as the line SETVR 103 0
            // sent to the controller.
            Assert.False(_sm.Stop());
            Assert.True(Machine.Until(() => Sent("SETVR 103 0")));
            // Freeing the sensor lets the sequence finish, and it still completes without error
            // after the stop.
            _m.TrioDevice.Command("in 2 0");
            run.Join();
            Assert.NotNull(done);
            Assert.False(done.IsError, done.Description);
        }
    }
}
