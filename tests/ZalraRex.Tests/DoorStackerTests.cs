/*
 * Exercises StateMachineLockingDoor and StateMachineStacker on bare input and output points, with
 * no controller. Inputs are set by hand with UpdateStateFromController and outputs come from
 * Rig.Out. Logged records each output write as its name with + or -. Completion events land in the
 * done and moved queues and Rig.Next waits for them, so each test states an order of output writes
 * and the event that ends it. A new instance per test gives every test fresh points.
 */
using System.Collections.Concurrent;
using System.Linq;
using Xunit;

namespace ZalraRex.Tests
{
    /// <summary>A locking door and a stacker behind it; the door's locked sensor follows its lock output.</summary>
    public class DoorStackerTests
    {
        readonly InputPoint closed = new InputPoint(20, "DoorClosed", "I:20"), locked = new InputPoint(21, "DoorLocked", "I:21");
        readonly InputPoint empty = new InputPoint(22, "Empty", "I:22"), over = new InputPoint(23, "OverTravel", "I:23");
        /// <summary>
        /// Door completions, from locks and unlocks alike, in the order they occur.
        /// </summary>
        readonly BlockingCollection<IEventArgs> done = new BlockingCollection<IEventArgs>();
        /// <summary>
        /// Writes of logged outputs as the name plus + or -; a log that stays empty shows that no
        /// output was written.
        /// </summary>
        readonly BlockingCollection<string> log = new BlockingCollection<string>();
        readonly BlockingCollection<IEventArgs> moved = new BlockingCollection<IEventArgs>();

        OutputPoint Logged(OutputPoint o)
        {
            // Returns the same output, so a Rig.Out call can be wrapped in place.
            o.WriteBack += (a, s, n) => log.Add(n + (s ? "+" : "-"));
            return o;
        }

        StateMachineLockingDoor Door(OutputPoint lockOut, int timeoutMs, SafetySystem s = null)
        {
            // Without a safety system, one is made with an empty guard list and input 11.
            var d = new StateMachineLockingDoor("Door", closed, locked, lockOut, timeoutMs,
                s ?? new SafetySystem("Cell", false, new ItemList<InputPoint>(), new InputPoint(11, "Enabled", "I:11"), null));
            // Every completion goes to done, whether it succeeded or failed.
            d.StateMachineCompleteEvent += done.Add;
            return d;
        }

        [Fact]
        public void LockAndUnlockCompleteOnLockedFeedback()
        {
            // The door is closed first, because a lock on an open door completes at once with an
            // error.
            closed.UpdateStateFromController(true);
            // Passing locked makes the locked sensor follow this output; without it, as in the
            // timeout tests, the lock never gets its feedback.
            var lockOut = Rig.Out(45, "DoorLock", false, locked);
            var d = Door(lockOut, 3000);
            d.LockDoor();
            Assert.Equal("Door Completed", Rig.Next(done).Description);
            Assert.True(lockOut.On && locked.On);
            d.UnLockDoor();
            Assert.False(Rig.Next(done).IsError);
            Assert.True(lockOut.Off && locked.Off);
        }

        [Fact]
        public void LockIsRefusedWhileOpenAndSkippedWhenAlreadyLocked()
        {
            var d = Door(Logged(Rig.Out(45, "DoorLock", false)), 3000);
            // closed is still off, so this lock is refused with an error.
            d.LockDoor();
            var e = Rig.Next(done);
            Assert.True(e.IsError);
            Assert.Equal("Door must be closed before locking may be achieved", e.Description);
            locked.UpdateStateFromController(true);
            // Already locked: the lock completes without error and without writing the lock
            // output, as the empty log shows.
            d.LockDoor();
            Assert.False(Rig.Next(done).IsError);
            Assert.Equal(0, log.Count);
        }

        [Fact]
        public void LockWithoutFeedbackTimesOut()
        {
            closed.UpdateStateFromController(true);
            // 100 ms with no feedback ends the lock in an error that names the step that timed
            // out.
            Door(Rig.Out(45, "DoorLock", false), 100).LockDoor();
            var e = Rig.Next(done);
            Assert.True(e.IsError);
            Assert.Equal("Timeout executing Start Lock Door", e.Description);
        }

        [Fact]
        public void SafetyViolationUnlocksDoor()
        {
            // The guard starts on; dropping it violates the safety system the door watches.
            var guard = new InputPoint(true, 10, "Guard", "I:10", 0);
            var s = Rig.Enabled(guard, new InputPoint(11, "Enabled", "I:11"), null);
            // The lock output starts on, so the violation can only show up as a write that turns
            // it off.
            Door(Logged(Rig.Out(45, "DoorLock", true)), 3000, s);
            guard.UpdateStateFromController(false);
            Assert.Equal("DoorLock-", Rig.Next(log));
        }

        StateMachineStacker Stacker(OutputPoint up, OutputPoint lockOut, int doorMs, int moveMs)
        {
            // Closing the door here lets every stacker built through this helper lock its door
            // before it moves.
            closed.UpdateStateFromController(true);
            // Down, Dir and Slow are logged, and the same moveMs is passed for both time
            // arguments; Up is supplied by the caller so each test decides what it triggers.
            var s = new StateMachineStacker("Stacker", null, empty, over, up, Logged(Rig.Out(47, "Down", false)),
                Logged(Rig.Out(48, "Dir", false)), Logged(Rig.Out(49, "Slow", false)), moveMs, moveMs, Door(lockOut, doorMs));
            s.StateMachineCompleteEvent += moved.Add;
            return s;
        }

        [Fact]
        public void MoveUpNextLocksDoorThenMovesUpUntilEmpty()
        {
            var up = Logged(Rig.Out(46, "Up", false));
            // Turning Up on acts as reaching the next item: empty turns true at once, which ends
            // the upward move.
            up.WriteBack += (a, s, n) => { if (s) empty.UpdateStateFromController(true); };
            Stacker(up, Rig.Out(45, "DoorLock", false, locked), 3000, 3000).MoveUpNext();
            Assert.Equal("Stacker Completed", Rig.Next(moved).Description);
            Assert.True(locked.On);
            // Direction is set before the motor starts and cleared after it stops: Dir+, Up+, Up-,
            // Dir-.
            Assert.Equal("Dir+ Up+ Up- Dir-", string.Join(" ", Enumerable.Range(0, 4).Select(i => Rig.Next(log))));
        }

        [Fact]
        public void MoveThatNeverReachesEmptyTimesOutAndStopsMotor()
        {
            // After 100 ms without empty the move times out, yet the same four writes show that
            // the motor and the direction are still switched off.
            Stacker(Logged(Rig.Out(46, "Up", false)), Rig.Out(45, "DoorLock", false, locked), 3000, 100).MoveUpNext();
            var e = Rig.Next(moved);
            Assert.True(e.IsError);
            Assert.Equal("Timeout executing Stacker Move Up", e.Description);
            Assert.Equal("Dir+ Up+ Up- Dir-", string.Join(" ", Enumerable.Range(0, 4).Select(i => Rig.Next(log))));
        }

        [Fact]
        public void FastMoveToBottomStopsMotorAtOverTravel()
        {
            var s = Stacker(Logged(Rig.Out(46, "Up", false)), Rig.Out(45, "DoorLock", false, locked), 3000, 3000);
            s.MoveToBottomComplete += moved.Add;
            s.MoveToBottom();
            // Moving to the bottom writes only Down; reaching over travel then ends the move.
            Assert.Equal("Down+", Rig.Next(log));
            over.UpdateStateFromController(true);
            Assert.Equal("At Bottom", Rig.Next(moved).Description);
            Assert.Equal("Down-", Rig.Next(log));
        }

        [Fact]
        public void StackerWithoutDoorMovesUpUntilEmpty()
        {
            var up = Logged(Rig.Out(46, "Up", false));
            up.WriteBack += (a, st, n) => { if (st) empty.UpdateStateFromController(true); };
            // Built without a door, the stacker moves straight away, and the same four writes
            // follow.
            var s = new StateMachineStacker("Stacker", null, empty, over, up, Logged(Rig.Out(47, "Down", false)),
                Logged(Rig.Out(48, "Dir", false)), Logged(Rig.Out(49, "Slow", false)), 3000, 3000);
            s.StateMachineCompleteEvent += moved.Add;
            s.MoveUpNext();
            Assert.Equal("Stacker Completed", Rig.Next(moved).Description);
            Assert.Equal("Dir+ Up+ Up- Dir-", string.Join(" ", Enumerable.Range(0, 4).Select(i => Rig.Next(log))));
        }

        [Fact]
        public void DoorThatDoesNotLockFailsMoveBeforeMotorStarts()
        {
            // The lock output has no feedback, so the door times out after 100 ms. The error
            // carries the door's name as a prefix, and none of the stacker's outputs was written.
            Stacker(Logged(Rig.Out(46, "Up", false)), Rig.Out(45, "DoorLock", false), 100, 3000).MoveUpNext();
            var e = Rig.Next(moved);
            Assert.True(e.IsError);
            Assert.Equal("Door: Timeout executing Start Lock Door", e.Description);
            Assert.Equal(0, log.Count);
        }
    }
}
