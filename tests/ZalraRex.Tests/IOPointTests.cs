/*
 * Exercises the digital I/O layer. InputPoint and OutputPoint react to controller updates by
 * raising NewState, NowOn/NowOff, ReadBack and WriteBack events. IOPoints looks points up and
 * clears outputs, and DebouncedInputPoint filters an input. Events are collected in
 * BlockingCollection queues and read with Rig.Next, so the tests still hold if handlers run on
 * another thread. Each test builds its own points, so no state is shared between tests.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace ZalraRex.Tests
{
    public class IOPointTests
    {
        enum Names { InputDoorClosed }

        [Fact]
        public void ControllerUpdateRaisesNewStateThenNowOn()
        {
            var ip = new InputPoint(5, "Start", "I:5");
            var got = new BlockingCollection<string>();
            // NewState passes the point's address and new state, so address 5 and true give
            // "5:True". The two asserts below expect NewState to be raised before NowOn.
            ip.NewState += (a, s) => got.Add(a + ":" + s);
            ip.NowOn += () => got.Add("on");
            ip.UpdateStateFromController(true);
            Assert.True(ip.State);
            Assert.Equal("5:True", Rig.Next(got));
            Assert.Equal("on", Rig.Next(got));
        }

        [Fact]
        public void QuickOnThenOffRaisesBothTransitions()
        {
            var ip = new InputPoint(7, "Eye", "I:7");
            var gate = new ManualResetEvent(false);
            var got = new BlockingCollection<string>();
            // Every NewState handler blocks on the gate, so both transitions are pending before
            // either is recorded. Sorting afterwards checks that neither the on nor the off edge
            // is lost, without depending on their order.
            ip.NewState += (a, s) => { gate.WaitOne(Rig.Ms); got.Add(s.ToString()); };
            ip.NowOn += () => got.Add("on");
            ip.NowOff += () => got.Add("off");
            ip.UpdateStateFromController(true);
            ip.UpdateStateFromController(false);
            gate.Set();
            var all = new List<string>();
            for (int i = 0; i < 4; i++) all.Add(Rig.Next(got));
            // An ordinal sort puts uppercase before lowercase, giving False, True, off, on.
            all.Sort(System.StringComparer.Ordinal);
            Assert.Equal(new[] { "False", "True", "off", "on" }, all);
        }

        [Fact]
        public void InvertedInputHoldsLogicalStateAndReadsBackRawLevel()
        {
            // The trailing true marks the input as inverted. A raw true from the controller
            // becomes logical State false and raises NowOff, while Read reports the raw level true
            // through ReadBack.
            var ip = new InputPoint(6, "AirOK", "I:6", true);
            var got = new BlockingCollection<string>();
            ip.NowOff += () => got.Add("off");
            ip.ReadBack += (a, s, n) => got.Add(n + "=" + s);
            ip.UpdateStateFromController(true);
            Assert.Equal("off", Rig.Next(got));
            Assert.False(ip.State);
            ip.Read();
            Assert.Equal("AirOK=True", Rig.Next(got));
        }

        [Fact]
        public void OutputWritesOnlyWhenDifferentFromReportedState()
        {
            var op = new OutputPoint(33, "Valve", false);
            var w = new List<string>();
            op.WriteBack += (a, s, n) => w.Add(a + n + s);
            // The first TurnOn writes because the reported state is still off. After the
            // controller reports true, the second TurnOn writes nothing. Setting Off then writes
            // false, which gives exactly two WriteBack entries.
            op.TurnOn();
            op.UpdateStateFromController(true);
            op.TurnOn();
            op.Off = true;
            Assert.Equal(new[] { "33ValveTrue", "33ValveFalse" }, w);
        }

        [Fact]
        public void LookupByNameOrLabelAndMissingPointRaisesIOError()
        {
            var io = new IOPoints();
            io.InputPoints.Add(new InputPoint(1, "Start", "I:1"));
            io.OutputPoints.Add(new OutputPoint(40, "Horn"));
            IEventArgs err = null;
            // Lookups by label and by address succeed and leave err null. Only the failed lookup
            // of Stop returns null and raises an error whose description contains that name.
            io.IOError += e => err = e;
            Assert.Equal("Start", io.GetInput("I:1").Name);
            Assert.Equal("Horn", io.GetOutput(40).Name);
            Assert.Null(err);
            Assert.Null(io.GetInput("Stop"));
            Assert.True(err.IsError);
            Assert.Contains("Stop", err.Description);
        }

        [Fact]
        public void ClearOutputsTurnsOffOutputsThatAreOn()
        {
            var io = new IOPoints();
            var w = new List<string>();
            // A starts on and B starts off, so ClearOutputs writes false to A only.
            foreach (var o in new[] { new OutputPoint(40, "A", true), new OutputPoint(41, "B", false) })
            {
                o.WriteBack += (a, s, n) => w.Add(n + s);
                io.OutputPoints.Add(o);
            }
            io.ClearOutputs();
            Assert.Equal(new[] { "AFalse" }, w);
        }

        [Fact]
        public void EnumNameBecomesSpacedName()
        {
            // InputDoorClosed loses its Input prefix and is split at capitals into Door Closed.
            Assert.Equal("Door Closed", IOPoint.GetInputName(Names.InputDoorClosed));
        }

        [Fact]
        public void DebounceSwitchesOnAtOnceAndOffAfterSampleRun()
        {
            var ip = new InputPoint(8, "Label", "I:8");
            // Going by the asserts, this point turns on from the first true update. It still
            // reports on right after the input drops, and raises NewState false only later.
            var d = new DebouncedInputPoint(ip, 1, 3, 20);
            var got = new BlockingCollection<bool>();
            d.NewState += (a, s) => got.Add(s);
            ip.UpdateStateFromController(true);
            Assert.True(Rig.Next(got));
            // SpinUntil is needed because State may be set on another thread after the NewState
            // event was queued.
            Assert.True(SpinWait.SpinUntil(() => d.State, Rig.Ms));
            ip.UpdateStateFromController(false);
            Assert.True(d.State);
            Assert.False(Rig.Next(got));
        }

        [Fact]
        public void DebounceWithOneSampleSwitchesAtOnceBothWays()
        {
            var ip = new InputPoint(8, "Label", "I:8");
            // This instance is built with three arguments instead of four. Here the false update
            // is also delivered as NewState false, with no check that State stays on first.
            var d = new DebouncedInputPoint(ip, 1, 20);
            var got = new BlockingCollection<bool>();
            d.NewState += (a, s) => got.Add(s);
            ip.UpdateStateFromController(true);
            Assert.True(Rig.Next(got));
            Assert.True(SpinWait.SpinUntil(() => d.State, Rig.Ms));
            ip.UpdateStateFromController(false);
            Assert.False(Rig.Next(got));
        }
    }
}
