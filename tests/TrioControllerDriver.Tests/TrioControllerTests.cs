/*
 * Runs the TrioController end to end against TrioStandIn, one job per test. Each test gets a new
 * Rig and a queue of motion-complete events. Tests add input and output points before Init, so
 * that Init reads and joins them. They then drive the controller and wait with Rig.Until or
 * Rig.Next for the wired inputs, axis lines or completions that follow. Rig.Got checks which
 * command lines the simulated controller received, and so shows which link a write took.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using Xunit;
using ZalraRex;

namespace TrioControllerDriver.Tests
{
    /// <summary>The driver against the controller stand-in, one job a test.</summary>
    public class TrioControllerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so every test has its own socat pair and
        /// controller. The assembly-wide serial setting keeps two rigs from holding port 3240 at
        /// once.
        /// </summary>
        readonly Rig r = new Rig();
        readonly BlockingCollection<TrioMotionCompleteEventArgs> mc = new BlockingCollection<TrioMotionCompleteEventArgs>();

        public TrioControllerTests()
        {
            r.Trio.MotionCompleteEvent += e => mc.Add(e);
        }

        public void Dispose() { r.Dispose(); }

        [Fact]
        public void InitReadsInputsAndSendsInitialOutputs()
        {
            // The points must exist before Init, which reads their states; the asserts right after
            // Init show 19 read as on and 20 as off.
            InputPoint extended = r.In(19), retracted = r.In(20);
            r.IO.OutputPoints.Add(new OutputPoint(35, "LockPadLiftRetract", true));
            r.Trio.Init(r.IO);
            // Checked at once after Init, before the initial output on 35 has moved the cylinder;
            // the Until below then waits for the two inputs to swap.
            Assert.True(extended.State);
            Assert.False(retracted.State);
            Rig.Until(() => retracted.State && !extended.State, "cylinder follows its initial output");
            Assert.True(r.Got("OP 35 1"));
        }

        [Fact]
        public void InitFailsWithItsMessageWhenNothingAnswers()
        {
            // Frees port 3240 and the first socat pair before building a rig in which nothing
            // answers on either link.
            r.Dispose();
            using (var none = new Rig(false))
            {
                var ex = Assert.Throws<TraceException>(() => none.Trio.Init(none.IO));
                Assert.Equal("A Connection to the Trio Motion Controller could not be established.", ex.Message);
            }
        }

        [Fact]
        public void OutputPointWriteReachesControllerAndItsSensor()
        {
            InputPoint sensor = r.In(29);
            var valve = new OutputPoint(37, "TapeClampPad", false);
            r.IO.OutputPoints.Add(valve);
            r.Trio.Init(r.IO);
            // TurnOn on the point reaches the controller because Init joined the output points;
            // the sensor at 29 follows it through the wiring.
            valve.TurnOn();
            Rig.Until(() => sensor.State, "tape clamp pad extended");
            Assert.True(r.Got("OP 37 1"));
        }

        [Fact]
        public void Output38OffGoesOverSerial()
        {
            InputPoint clamped = r.In(25);
            r.Trio.Init(r.IO);
            // The on write is confirmed through its sensor before switching off, so the off
            // command is the only later write for output 38.
            r.Trio.SetOutput(38, true);
            Rig.Until(() => clamped.State, "clamp extended");
            r.Trio.SetOutput(38, false);
            Rig.Until(() => !clamped.State, "clamp retracted");
            // Output 38 off must go out as serial 0 and never as an OP line.
            Assert.True(r.Got("serial 0"));
            Assert.False(r.Got("OP 38 0"));
        }

        [Fact]
        public void GlobalAndSystemVariablesAreWrittenAndReadBack()
        {
            r.Trio.Init(r.IO);
            r.Trio.SetGlobalVariable(1005, 2.5);
            // Axis 1 is selected with BASE 1 1 as part of this write, which the Got check below
            // confirms.
            r.Trio.SetSystemVariable("SPEED", 1, 40);
            // Polled rather than read once, because the writes are answered asynchronously.
            Rig.Until(() => r.Trio.ReadDirectGlobalVariable(1005) == 2.5, "VR 1005");
            Rig.Until(() => r.Trio.ReadDirectSystemVariable("SPEED") == 40, "SPEED of axis 1");
            Assert.True(r.Got("BASE 1 1"));
        }

        [Fact]
        public void FastExecutionProgramRunsByByteAndCompletes()
        {
            r.Trio.Init(r.IO);
            var pg = new TrioProgramFastExecution(r.Trio, "APPLY LABEL", 176, 103);
            pg.Run();
            var e = Rig.Next(mc);
            Assert.Equal(176, e.Address);
            Assert.Equal(0, e.Error);
            Assert.Equal(1, e.Axis);
            // The program starts by a single serial byte: 176 − 100 = 76, the ASCII code of L.
            Assert.True(r.Got("serial L"), "byte 76 = 176 - 100");
        }

        [Fact]
        public void FastExecutionStopCancelsWithError()
        {
            r.Trio.Init(r.IO);
            var pg = new TrioProgramFastExecution(r.Trio, "AUTO MODE", 178, 103);
            pg.Run();
            // Stop is held back until the start byte (178 − 100 = 78, ASCII N) has arrived. The
            // start and the cancel use different links and could otherwise reach the controller
            // out of order.
            Rig.Until(() => r.Got("serial N"), "start byte 78 (the start and the cancel take different links)");
            pg.Stop();
            var e = Rig.Next(mc);
            Assert.Equal(178, e.Address);
            // A cancelled run completes with error 1, and the cancel itself is the global-variable
            // write SETVR 1001 1.
            Assert.Equal(1, e.Error);
            Assert.True(r.Got("SETVR 1001 1"));
        }

        [Fact]
        public void NamedProgramRunsAndStops()
        {
            InputPoint enabled = r.In(10);
            r.Trio.Init(r.IO);
            Assert.True(enabled.State);
            // 16 is the address the completion reports, as the assertion below shows.
            var pg = new TrioProgram(r.Trio, "ENABLE_ALL", 160, 16);
            pg.Run();
            var e = Rig.Next(mc);
            Assert.Equal(16, e.Address);
            Assert.Equal(0, e.Error);
            // Running ENABLE_ALL drops input 10, which reads as active low.
            Rig.Until(() => !enabled.State, "system enabled input (active low)");
            // A second run is stopped straight away; its completion carries error 1 and the
            // controller receives STOP with the program name.
            pg.Run();
            pg.Stop();
            Assert.Equal(1, Rig.Next(mc).Error);
            Assert.True(r.Got("STOP ENABLE_ALL"));
        }

        [Fact]
        public void InputChangeReachesInputPoint()
        {
            InputPoint p = r.In(5);
            r.Trio.Init(r.IO);
            // Turns input 5 on inside the simulated controller; the driver learns of it only
            // through the controller's status lines.
            r.Stand.Command("in 5 1");
            Rig.Until(() => p.State, "input 5 on");
        }

        /// <summary>A jog runs into the positive jog limit; the axis line reports it as a limit.</summary>
        [Fact]
        public void AxisInformationReachesAxisWithLimit()
        {
            r.Trio.Init(r.IO);
            var axis = new TrioMotionAxis(r.Trio, 0, "Tape", "mm", "mm/s", 100, 50, 0, 0, 0, 171, 170);
            // The axis receives only its own axis lines; without this handler its position and
            // limit flags would never change.
            r.Trio.AxisInformationEvent += e => { if (e.Axis == axis.Number) axis.UpdateAxisParameters(e); };
            var limits = new BlockingCollection<string>();
            axis.MotionAxisLimitEvent += e => limits.Add(e.Description);
            axis.JogPositive();
            // The limit event and the reported position both come from the axis line that follows
            // the jog.
            Assert.Equal("Positive Limit Encountered on Tape", Rig.Next(limits));
            Assert.Equal(50, axis.ActualPosition);
            Assert.True(axis.InPositiveLimit);
        }

        [Fact]
        public void AxisMoveCompletesAtTarget()
        {
            r.Trio.Init(r.IO);
            var axis = new TrioMotionAxis(r.Trio, 1, "Label", "mm", "mm/s", 100, 148, 0, 0, 0, 173, 172);
            // Completions reach the axis only through NewCompleteEvent, and the axis-number filter
            // keeps other axes' completions out.
            r.Trio.MotionCompleteEvent += e => { if (e.Axis == axis.Number) axis.NewCompleteEvent(e.Address, e.Error); };
            r.Trio.AxisInformationEvent += e => { if (e.Axis == axis.Number) axis.UpdateAxisParameters(e); };
            var done = new BlockingCollection<MotionCompleteEventArgs>();
            axis.MotionCompleteEvent += e => done.Add(e);
            axis.AbsoluteMove(12.5);
            Assert.False(Rig.Next(done).IsError);
            // The completion can arrive before the axis line that carries the final position, so
            // the position is polled.
            Rig.Until(() => axis.ActualPosition == 12.5, "position 12.5");
        }

        [Fact]
        public void WatchdogReportsConnectedThenNotConnected()
        {
            // Reads the private _ConnectedTimer by reflection and shortens its period to 300 ms
            // before Init. If the field is renamed, GetField returns null and this line throws.
            var t = (System.Timers.Timer)typeof(TrioController).GetField("_ConnectedTimer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(r.Trio);
            t.Interval = 300;
            var states = new BlockingCollection<string>();
            r.Trio.TrioConnectedUpdateEvent += e => states.Add(e.Description);
            r.Trio.Init(r.IO);
            Assert.Equal(TrioController.CONNECTED, Rig.Next(states));
            // Disposing Stand silences both links, so a following watchdog tick reports
            // NOTCONNECTED.
            r.Stand.Dispose();
            Assert.Equal(TrioController.NOTCONNECTED, Rig.Next(states));
        }

        /// <summary>Writes that go out on the serial link are sent, not communication errors.</summary>
        [Fact]
        public void SerialWritesRaiseNoError()
        {
            var errors = new BlockingCollection<string>();
            r.Trio.TrioError += e => errors.Add(e.Description);
            r.Trio.Init(r.IO);
            // Output 38 off and VR 1023 both go out on serial; any write reported as a
            // communication error would land in errors.
            r.Trio.SetOutput(38, false);
            r.Trio.SetGlobalVariable(1023, 1);
            r.Trio.SetGlobalVariable(1005, 2.5);
            // VR 1005 is queued behind the serial writes, so its read-back means they have been
            // handled before the empty check.
            Rig.Until(() => r.Trio.ReadDirectGlobalVariable(1005) == 2.5, "VR 1005 behind the serial writes");
            Assert.Empty(errors);
        }

        [Fact]
        public void QueuedCommandRaisesNoError()
        {
            var errors = new BlockingCollection<string>();
            r.Trio.TrioError += e => errors.Add(e.Description);
            r.Trio.Init(r.IO);
            // A free-form command goes out wrapped as EXECUTE followed by the text, as the Got
            // check shows.
            r.Trio.QueueCommand("SPEED AXIS(1)=40");
            r.Trio.SetGlobalVariable(1005, 2.5);
            Rig.Until(() => r.Trio.ReadDirectGlobalVariable(1005) == 2.5, "VR 1005 behind the command");
            Assert.True(r.Got("EXECUTE SPEED AXIS(1)=40"));
            Assert.Empty(errors);
        }

        /// <summary>With a comma decimal separator the controller's numbers still have a dot.</summary>
        [Fact]
        public void CommaDecimalCultureKeepsControllerNumbers()
        {
            // Both the default and the current thread culture are switched, because threads the
            // driver starts take the default culture, not the test thread's.
            CultureInfo before = CultureInfo.DefaultThreadCurrentCulture, own = Thread.CurrentThread.CurrentCulture;
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                r.Trio.Init(r.IO);
                var axis = new TrioMotionAxis(r.Trio, 1, "Label", "mm", "mm/s", 100, 148, 0, 0, 0, 173, 172);
                r.Trio.AxisInformationEvent += e => { if (e.Axis == axis.Number) axis.UpdateAxisParameters(e); };
                axis.SetCommandedVelocity(40.5);
                axis.AbsoluteMove(12.5);
                Rig.Until(() => axis.ActualPosition == 12.5, "position 12.5");
                // Velocity 40.5 must survive the trip out and back, which fails if either side
                // formats or parses it with a comma.
                Assert.Equal(40.5, axis.ActualVelocity);
            }
            finally
            {
                // Restored in finally, because the tests run one after another in the same process
                // and would otherwise inherit de-DE.
                CultureInfo.DefaultThreadCurrentCulture = before;
                Thread.CurrentThread.CurrentCulture = own;
            }
        }
    }
}
