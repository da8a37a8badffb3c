/*
 * Checks that events from the main controller device reach IOContainer. Input changes must update
 * the point at that address, program completion codes must become error text, and an axis move
 * must report completion and its new position. A second class builds its own Machine under the
 * de-DE culture to check that axis speeds are written with a decimal point. It sits outside the
 * shared collection, and its using block releases the controller port again.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using GardeLin.Properties;
using ZalraRex;
using Xunit;

namespace GardeLin.Tests
{
    /// <summary>Controller events from the Trio stand-in reach IOContainer's points, programs and axes.</summary>
    [Collection("Machine")]
    public class IOContainerTests
    {
        private readonly Machine _m;

        public IOContainerTests(Machine m)
        {
            _m = m;
        }

        [Fact]
        public void IOChangeReachesTheInputOrOutputAtItsAddress()
        {
            InputPoint confirm = _m.IO.GetInput(Settings.Default.InputLabelConfirm);
            _m.TrioDevice.Command("in 5 1");
            // The change reaches the point through a controller event, so the test polls with
            // Until instead of reading the point once.
            Assert.True(Machine.Until(() => confirm.On));
            _m.TrioDevice.Command("in 5 0");
            Assert.True(Machine.Until(() => confirm.Off));

            // The same "in" command also drives an output address, so a controller report updates
            // the configured trigger OutputPoint.
            OutputPoint trigger = _m.IO.GetOutput(Settings.Default.OutputBarcodeReaderTrigger);
            _m.TrioDevice.Command("in 44 1");
            Assert.True(Machine.Until(() => trigger.On));
            _m.TrioDevice.Command("in 44 0");
            Assert.True(Machine.Until(() => trigger.Off));
        }

        [Theory]
        [InlineData(0, null)]
        [InlineData(9000, "Registration mark not found")]
        [InlineData(9100, "Label not found")]
        [InlineData(8000, "Motion not enabled")]
        [InlineData(8100, "Reject label area full")]
        [InlineData(905, "InputGuardClosed InputLabelConfirm")]
        public void ProgramCompletionCarriesTheErrorText(int error, string text)
        {
            // The blocking collection hands the completion from the event's thread to the test,
            // with a timeout.
            BlockingCollection<MotionCompleteEventArgs> done = new BlockingCollection<MotionCompleteEventArgs>();
            MotionCompleteEventHandler h = e => done.Add(e);
            _m.IO.AcquireLabelPG.ProgramCompleteEvent += h;
            // Makes the controller report the acquire-label program as finished with the given
            // code. Code 0 must give no error.
            _m.TrioDevice.Command("mc " + IOContainer.TRIO_ACQUIRE_LABEL_PROGRAM_START + " " + error);
            MotionCompleteEventArgs c;
            bool came = done.TryTake(out c, Machine.Ms);
            // The handler is removed before asserting, so a failing test leaves nothing attached
            // to the shared program.
            _m.IO.AcquireLabelPG.ProgramCompleteEvent -= h;

            Assert.True(came);
            Assert.Equal(text != null, c.IsError);
            if (text != null)
                Assert.Equal("Error (" + text + ") in ACQUIRE_LABEL Program", c.ErrorDescription);
        }

        [Fact]
        public void AxisMoveCompletesAndReportsItsPosition()
        {
            BlockingCollection<MotionCompleteEventArgs> done = new BlockingCollection<MotionCompleteEventArgs>();
            MotionCompleteEventHandler h = e => done.Add(e);
            IMotionAxis axis = _m.IO.LabelApplicationAxis;
            axis.MotionCompleteEvent += h;
            axis.AbsoluteMove(42.5);
            MotionCompleteEventArgs c;
            bool came = done.TryTake(out c, Machine.Ms);
            axis.MotionCompleteEvent -= h;

            Assert.True(came);
            Assert.False(c.IsError);
            // Position is polled with Until, so it may arrive after the completion event.
            Assert.True(Machine.Until(() => axis.ActualPosition == 42.5));
        }
    }

    /// <summary>
    /// A machine of its own, built under a culture whose decimal separator is a comma (outside the
    /// shared machine's collection, since a machine holds the controller's port).
    /// </summary>
    public class IOContainerCultureTests
    {
        [Fact]
        public void AxisSpeedsReachTheControllerWithADecimalPoint()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The two speeds are saved so the finally block can restore them for the other tests.
            double jog = Settings.Default.AxisAcquireLabelVelocityMMperSec, creep = Settings.Default.AxisTapePositionerFindRegMarkVelocityMMperSec;
            Settings.Default.AxisAcquireLabelVelocityMMperSec = 12.5;
            Settings.Default.AxisTapePositionerFindRegMarkVelocityMMperSec = 2.25;
            Machine m;
            try
            {
                // Only the Machine construction runs under de-DE, where 12.5 would print as 12,5.
                // The speed commands sent at startup therefore show whether the formatting ignores
                // the culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                m = new Machine();
            }
            finally
            {
                // Restored even if construction throws, so neither the culture nor the speeds
                // carry into other tests.
                Thread.CurrentThread.CurrentCulture = culture;
                Settings.Default.AxisAcquireLabelVelocityMMperSec = jog;
                Settings.Default.AxisTapePositionerFindRegMarkVelocityMMperSec = creep;
            }
            using (m)
            {
                Func<string, bool> sent = line => { lock (m.TrioDevice.Received) return m.TrioDevice.Received.Contains(line); };
                // The creep speed goes to axis 0 and the jog speed to axes 0 and 1, each written
                // with a point. Only the first check waits, and the other two are read straight
                // after it.
                Assert.True(Machine.Until(() => sent("EXECUTE CREEP AXIS(0) = 2.25")));
                Assert.True(sent("EXECUTE JOGSPEED AXIS(1) = 12.5"));
                Assert.True(sent("EXECUTE JOGSPEED AXIS(0) = 12.5"));
            }
        }
    }
}
