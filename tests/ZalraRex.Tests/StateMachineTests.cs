/*
 * Runs the cylinder and sequence state machines end to end with real input and output points. Each
 * test starts a move or sequence and takes completion events, in arrival order, from a blocking
 * collection that the Watch helper subscribes. Output writes are seen through WriteBack handlers,
 * and Started turns the first write into a wait handle. A test uses that handle either to prove
 * nothing was written or to act only once a move has begun. xUnit builds a fresh instance per
 * test, so the points and collections never carry state from one test to the next.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace ZalraRex.Tests
{
    /// <summary>The state machine's paths, driven through StateMachineAirCylinder with real points.</summary>
    public class AirCylinderTests
    {
        /// <summary>
        /// Sensor inputs for Extended and Retracted; tests that call UpdateStateFromController
        /// change only their own instance.
        /// </summary>
        readonly InputPoint ext = new InputPoint(1, "Extended", "I:1"), ret = new InputPoint(2, "Retracted", "I:2");
        /// <summary>
        /// Receives every StateMachineCompleteEvent, including the rejection events raised for
        /// calls made while a move runs.
        /// </summary>
        readonly BlockingCollection<IEventArgs> done = new BlockingCollection<IEventArgs>();

        /// <summary>
        /// Subscribes before the move is started and returns the same cylinder, so a test can chain
        /// the starting call onto it.
        /// </summary>
        StateMachineAirCylinder Watch(StateMachineAirCylinder c)
        {
            c.StateMachineCompleteEvent += done.Add;
            return c;
        }

        /// <summary>
        /// Signals on the first write to o; WaitOne(0) then proves no write happened, and
        /// WaitOne(Rig.Ms) waits until a move has started.
        /// </summary>
        static ManualResetEvent Started(OutputPoint o)
        {
            var m = new ManualResetEvent(false);
            o.WriteBack += (a, s, n) => m.Set();
            return m;
        }

        [Fact]
        public void ExtendSwitchesValvesAndCompletesOnSensor()
        {
            // The retract valve starts on, and the final assertion expects it off, so an extend
            // must switch both valves.
            var retOut = Rig.Out(34, "RetractValve", true);
            // ext is handed to the output so the extend write can bring the Extended sensor on;
            // MissingSensorEdgeTimesOut leaves it out and times out instead.
            var extOut = Rig.Out(33, "ExtendValve", false, ext);
            Watch(new StateMachineAirCylinder("Cyl", ext, ret, extOut, retOut, 3000, 10, null)).ExtendCylinder();
            var e = Rig.Next(done);
            Assert.False(e.IsError);
            Assert.Equal("Cyl Completed", e.Description);
            Assert.True(extOut.On && retOut.Off);
        }

        [Fact]
        public void ExtendWhenAlreadyExtendedCompletesWithoutWriting()
        {
            // Extended is already on, so the cylinder is at its target; the test expects
            // completion with the valve never written, as moved stays unset.
            ext.UpdateStateFromController(true);
            var extOut = Rig.Out(33, "ExtendValve", false);
            var moved = Started(extOut);
            Watch(new StateMachineAirCylinder("Cyl", ext, ret, extOut, 3000, 0, null)).ExtendCylinder();
            Assert.False(Rig.Next(done).IsError);
            Assert.False(moved.WaitOne(0));
        }

        [Fact]
        public void RetractWithoutRetractedSensorCompletesWhenExtendedGoesOff()
        {
            // The retracted input is null (see the constructor call below), so completion must
            // come from Extended going off, which the output's link to ext supplies when the valve
            // is written off.
            ext.UpdateStateFromController(true);
            var extOut = Rig.Out(33, "ExtendValve", true, ext);
            Watch(new StateMachineAirCylinder("Cyl", ext, null, extOut, 3000, 0, null)).RetractCylinder();
            Assert.False(Rig.Next(done).IsError);
            Assert.True(extOut.Off && ext.Off);
        }

        [Fact]
        public void RetractWithoutRetractedSensorWhenAlreadyRetractedCompletes()
        {
            // Extended is off and there is no retracted input, so the cylinder already counts as
            // retracted and must complete normally well within the 500 ms timeout.
            var extOut = Rig.Out(33, "ExtendValve", false);
            Watch(new StateMachineAirCylinder("Cyl", ext, null, extOut, 500, 0, null)).RetractCylinder();
            var e = Rig.Next(done);
            // e.Description is the failure message, so an unexpected error shows its text.
            Assert.False(e.IsError, e.Description);
            Assert.Equal("Cyl Completed", e.Description);
        }

        [Fact]
        public void UnsafeInputStopsMoveBeforeAnyWrite()
        {
            // ClampOpen is never turned on; passed as a checked input, its state must stop the
            // extend before any write, with its name in the error.
            var clamp = new InputPoint(3, "ClampOpen", "I:3");
            var extOut = Rig.Out(33, "ExtendValve", false, ext);
            var moved = Started(extOut);
            Watch(new StateMachineAirCylinder("Cyl", ext, ret, new ItemList<InputPoint>(clamp), extOut, 3000, 0, null)).ExtendCylinder();
            var e = Rig.Next(done);
            Assert.True(e.IsError);
            Assert.Contains("ClampOpen", e.Description);
            Assert.False(moved.WaitOne(0));
        }

        [Fact]
        public void MissingSensorEdgeTimesOut()
        {
            // The output has no link to Extended, so the sensor edge never comes and the 100 ms
            // timeout ends the move with an error.
            Watch(new StateMachineAirCylinder("Cyl", ext, ret, Rig.Out(33, "ExtendValve", false), 100, 0, null)).ExtendCylinder();
            var e = Rig.Next(done);
            Assert.True(e.IsError);
            Assert.Equal("Timeout executing Cylinder Extend", e.Description);
        }

        [Fact]
        public void MidStrokeInputDroppingDuringSettleFails()
        {
            var mid = new InputPoint(4, "Mid", "I:4");
            // Mid turns itself back off as soon as it comes on, so it has dropped by the end of
            // the 20 ms wait; the cylinder must recheck it and fail.
            mid.NowOn += () => mid.UpdateStateFromController(false);
            var extOut = Rig.Out(33, "ExtendValve", false, mid);
            Watch(new StateMachineAirCylinder("Cyl", ext, ret, mid, extOut, null, 3000, 20, null)).ExtendCylinderMidStroke();
            var e = Rig.Next(done);
            Assert.True(e.IsError);
            Assert.Equal("Cylinder Did Not Extend Mid Stroke", e.Description);
        }

        [Fact]
        public void CallsWhileRunningAreRejected()
        {
            // No input link and a 2000 ms timeout keep the first move running long enough for the
            // rejected calls below.
            var extOut = Rig.Out(33, "ExtendValve", false);
            var started = Started(extOut);
            var c = Watch(new StateMachineAirCylinder("Cyl", ext, ret, extOut, 2000, 0, null));
            c.ExtendCylinder();
            // Waiting for the valve write ensures the first move is running before the second
            // call.
            Assert.True(started.WaitOne(Rig.Ms));
            c.ExtendCylinder();
            // Each rejected call raises its own completion event, while the first move carries on
            // until its timeout event arrives last.
            Assert.Contains("already executing", Rig.Next(done).Description);
            c.ExtendCylinder();
            Assert.Contains("already executing", Rig.Next(done).Description);
            Assert.StartsWith("Timeout", Rig.Next(done).Description);
        }

        [Fact]
        public void SafetyCancelDuringMoveEndsAsCanceled()
        {
            // s is the safety object passed as the cylinder's last argument; the move starts only
            // because it is enabled.
            var s = Rig.Enabled(new InputPoint(true, 10, "Guard", "I:10", 0), new InputPoint(11, "Enabled", "I:11"), null);
            var extOut = Rig.Out(33, "ExtendValve", false);
            var started = Started(extOut);
            Watch(new StateMachineAirCylinder("Cyl", ext, ret, extOut, 3000, 0, s)).ExtendCylinder();
            Assert.True(started.WaitOne(Rig.Ms));
            // Setting Cancel mid-move must end the move with a non-error "Canceled" result.
            s.Cancel = true;
            var e = Rig.Next(done);
            Assert.False(e.IsError);
            Assert.Equal("Canceled", e.Description);
        }

        [Fact]
        public void SafetyViolationDuringMoveEndsAsError()
        {
            InputPoint guard = new InputPoint(true, 10, "Guard", "I:10", 0), enable = new InputPoint(11, "Enabled", "I:11");
            var s = Rig.Enabled(guard, enable, null);
            var extOut = Rig.Out(33, "ExtendValve", false);
            var started = Started(extOut);
            Watch(new StateMachineAirCylinder("Cyl", ext, ret, extOut, 3000, 0, s)).ExtendCylinder();
            Assert.True(started.WaitOne(Rig.Ms));
            // Dropping enable and then guard while the valve is driven must end the move with an
            // error rather than a cancel.
            enable.UpdateStateFromController(false);
            guard.UpdateStateFromController(false);
            var e = Rig.Next(done);
            Assert.True(e.IsError);
            Assert.Equal("Safety System Violation", e.Description);
        }
    }

    /// <summary>A sequence written like the real state machines, for the step paths a cylinder has no use for.</summary>
    public class SequenceTests
    {
        /// <summary>
        /// Minimal StateMachine that sets the base fields in its constructor and runs its steps as
        /// an iterator through CallStateMachine, on the task that StartSMTask starts.
        /// </summary>
        class Seq : StateMachine
        {
            readonly WaitFor[] _steps;
            public bool Failed;
            public Seq(bool singleStepping, params WaitFor[] steps)
            {
                _name = "Seq";
                _timeoutMS = 3000;
                _singleStepping = singleStepping;
                _steps = steps;
            }
            public void Run() { StartSMTask(o => CallStateMachine(Steps, true)); }
            /// <summary>
            /// Hooking the child's completion to ChildStateMachineComplete is what lets a child's
            /// error end this sequence.
            /// </summary>
            public void WaitForChild(StateMachine child) { child.StateMachineCompleteEvent += ChildStateMachineComplete; }
            IEnumerable<WaitFor> Steps() { foreach (var s in _steps) yield return s; }
            protected override void Cleanup() { }
            /// <summary>
            /// Records that the base called OnError; the failing-step test polls it with SpinUntil
            /// because it may be set after the completion event.
            /// </summary>
            public override void OnError() { Failed = true; }
        }

        readonly BlockingCollection<string> ran = new BlockingCollection<string>();
        readonly BlockingCollection<IEventArgs> done = new BlockingCollection<IEventArgs>();

        /// <summary>
        /// Each step logs its name to ran, sets the error out-parameter to error, sets the second
        /// flag, and returns the name; Step("B", "jammed") is the failing case.
        /// </summary>
        WaitFor Step(string name, string error = "")
        {
            return (ref string e, ref bool already) => { ran.Add(name); e = error; already = true; return name; };
        }

        Seq Watch(Seq s)
        {
            s.StateMachineCompleteEvent += done.Add;
            s.Run();
            return s;
        }

        [Fact]
        public void SingleSteppingReleasesOneStepPerCall()
        {
            // With single stepping on, no step runs until SingleStep is called, which the 100 ms
            // empty wait below confirms.
            var s = Watch(new Seq(true, Step("A"), Step("B")));
            string x;
            Assert.False(ran.TryTake(out x, 100));
            // A rejected second run leaves the running one single-stepping.
            s.Run();
            Assert.Contains("already executing", Rig.Next(done).Description);
            s.SingleStep();
            Assert.Equal("A", Rig.Next(ran));
            // A second 100 ms wait shows that one SingleStep releases exactly one step.
            Assert.False(ran.TryTake(out x, 100));
            s.SingleStep();
            Assert.Equal("B", Rig.Next(ran));
            Assert.Equal("Seq Completed", Rig.Next(done).Description);
        }

        [Fact]
        public void FailingStepEndsRunAndSkipsLaterSteps()
        {
            // B reports "jammed", so the run must end with that error and C must never run.
            var s = Watch(new Seq(false, Step("A"), Step("B", "jammed"), Step("C")));
            var e = Rig.Next(done);
            Assert.True(e.IsError);
            Assert.Equal("jammed", e.Description);
            // ToArray keeps arrival order, so this checks both which steps ran and their order.
            Assert.Equal(new[] { "A", "B" }, ran.ToArray());
            Assert.True(SpinWait.SpinUntil(() => s.Failed, Rig.Ms));
        }

        [Fact]
        public void ThrowingStepEndsRunWithErrorEvent()
        {
            // The exception's message must become the completion description with IsError set.
            Watch(new Seq(false, (ref string e, ref bool a) => { throw new InvalidOperationException("no air"); }));
            var d = Rig.Next(done);
            Assert.True(d.IsError);
            Assert.Equal("no air", d.Description);
        }

        [Fact]
        public void ChildErrorFailsWaitingParent()
        {
            // No output is linked to Extended and the timeout is 100 ms, so this child always
            // times out.
            var cyl = new StateMachineAirCylinder("Cyl", new InputPoint(1, "Extended", "I:1"), new InputPoint(2, "Retracted", "I:2"),
                new OutputPoint(33, "ExtendValve"), 100, 0, null);
            Seq s = null;
            // s is declared first so the lambda can reach it; the step subscribes the parent to
            // the child before starting the extend, so the child's completion cannot be missed.
            s = new Seq(false, (ref string e, ref bool a) => { s.WaitForChild(cyl); cyl.ExtendCylinder(); return "Extend"; });
            Watch(s);
            var d = Rig.Next(done);
            Assert.True(d.IsError);
            // The parent's completion carries the child's timeout description.
            Assert.Equal("Timeout executing Cylinder Extend", d.Description);
        }
    }
}
