/*
 * Drives SafetySystem and SafetySystemManager through InputPoint updates and checks the events,
 * Cancel changes and output writes that follow. The guard and enable inputs are instance fields,
 * so every test starts with fresh ones; the guard reads on from construction and enable off.
 * Several tests mimic the safety relay by wiring an output's WriteBack to turn enable on, closing
 * the loop that enabling waits for. Events are queued in BlockingCollections and read with
 * Rig.Next.
 */
using System.Collections.Concurrent;
using Xunit;

namespace ZalraRex.Tests
{
    public class SafetyTests
    {
        readonly InputPoint guard = new InputPoint(true, 10, "Guard", "I:10", 0), enable = new InputPoint(11, "Enabled", "I:11");
        readonly BlockingCollection<SafetySystemEventArgs> ev = new BlockingCollection<SafetySystemEventArgs>();
        readonly BlockingCollection<IEventArgs> cancels = new BlockingCollection<IEventArgs>();

        SafetySystem WithMcr(OutputPoint doorLock, OutputPoint mcr)
        {
            // Only this helper supplies an MCR output, which SystemEnable drives while waiting for
            // the enable input.
            var s = new SafetySystem("Cell", false, new ItemList<InputPoint>(guard), enable, null, new ItemList<OutputPoint>(doorLock), mcr, 50);
            s.SafetySystemEvent += ev.Add;
            return s;
        }

        [Fact]
        public void SystemEnableLocksDoorsAndPulsesMcrUntilEnabled()
        {
            var doorLock = Rig.Out(42, "DoorLock", false);
            var mcr = Rig.Out(43, "MCR", false);
            // Acts as the safety relay: as soon as the MCR is written on, the enable input reports
            // true.
            mcr.WriteBack += (a, s, n) => { if (s) enable.UpdateStateFromController(true); };
            var ss = WithMcr(doorLock, mcr);
            ss.SystemEnable();
            Assert.True(Rig.Next(ev).SystemEnabled);
            // After a successful enable the door lock has been driven on and Cancel is clear.
            Assert.True(doorLock.On && ss.IsEnabled() && !ss.Cancel);
        }

        [Fact]
        public void SystemEnableThatDoesNotTakeNamesViolator()
        {
            // With the guard open, SystemEnable cannot take. The event names the open guard after
            // a fixed prefix.
            guard.UpdateStateFromController(false);
            WithMcr(Rig.Out(42, "DoorLock", false), Rig.Out(43, "MCR", false)).SystemEnable();
            var e = Rig.Next(ev);
            Assert.True(e.SystemViolated && !e.SystemEnabled);
            Assert.Equal("System Could Not Be Enabled: Guard", e.Violator);
        }

        [Fact]
        public void GuardDropWhileEnabledViolatesCancelsAndUnlocks()
        {
            var doorLock = Rig.Out(42, "DoorLock", true);
            // Built without an MCR output, so the system becomes enabled only through the enable
            // input itself.
            var ss = new SafetySystem("Cell", false, new ItemList<InputPoint>(guard), enable, null, new ItemList<OutputPoint>(doorLock));
            ss.SafetySystemEvent += ev.Add;
            enable.UpdateStateFromController(true);
            Assert.True(Rig.Next(ev).SystemEnabled);
            guard.UpdateStateFromController(false);
            var e = Rig.Next(ev);
            Assert.True(e.SystemViolated);
            Assert.Equal("Guard", e.Violator);
            // Dropping the guard while enabled sets Cancel and drives the door lock off.
            Assert.True(ss.Cancel && doorLock.Off);
        }

        [Fact]
        public void ReEnabledSystemReportsAGuardDropOnce()
        {
            var ss = new SafetySystem("Cell", false, new ItemList<InputPoint>(guard), enable, null);
            ss.SafetySystemEvent += ev.Add;
            // Enable goes on, off and on again, giving two enabled events. The guard drop
            // afterwards must still be reported exactly once, which the 300 ms TryTake checks.
            Rig.Set(enable, true);
            Rig.Set(enable, false);
            Rig.Set(enable, true);
            Assert.True(Rig.Next(ev).SystemEnabled && Rig.Next(ev).SystemEnabled);
            guard.UpdateStateFromController(false);
            Assert.Equal("Guard", Rig.Next(ev).Violator);
            SafetySystemEventArgs again;
            Assert.False(ev.TryTake(out again, 300), "violation reported twice");
        }

        [Fact]
        public void CancelCannotBeClearedWhileEnableInputIsOff()
        {
            var ss = new SafetySystem("Cell", false, new ItemList<InputPoint>(guard), enable, null);
            ss.CancelEvent += cancels.Add;
            // Setting Cancel raises Cancel Pressed, but clearing it is refused while enable is off
            // and raises nothing. Once enable is on, clearing works and raises Enabled.
            ss.Cancel = true;
            ss.Cancel = false;
            Assert.True(ss.Cancel);
            Assert.Equal("Cancel Pressed", Rig.Next(cancels).Description);
            Assert.Equal(0, cancels.Count);
            enable.UpdateStateFromController(true);
            ss.Cancel = false;
            Assert.False(ss.Cancel);
            Assert.Equal("Enabled", Rig.Next(cancels).Description);
        }

        [Fact]
        public void AirPressureLossWhileEnabledCancels()
        {
            // Passed to Rig.Enabled as the air-pressure input. Its drop while enabled raises
            // AirPressureTooLow and sets Cancel.
            var air = new InputPoint(true, 12, "AirPressure", "I:12", 0);
            var ss = Rig.Enabled(guard, enable, air);
            ss.SafetySystemEvent += ev.Add;
            air.UpdateStateFromController(false);
            Assert.True(Rig.Next(ev).AirPressureTooLow);
            Assert.True(ss.Cancel);
        }

        SafetySystemManager Manager(InputPoint estop, SafetySystem ss, OutputPoint enableSystem)
        {
            // The e-stop and the zone system each go in a one-item list, and the MCR output is
            // fixed at address 44.
            return new SafetySystemManager(new ItemList<InputPoint>(estop), new ItemList<SafetySystem>(ss), enableSystem, Rig.Out(44, "MCR", false));
        }

        [Fact]
        public void ManagerPulsesEnableOutputAndReportsEnabled()
        {
            var log = new BlockingCollection<string>();
            var enableSystem = Rig.Out(43, "EnableSystem", false);
            // Records every write to the enable output, and the first on write sets the enable
            // input. The expected +-+- means EnableSystem gives exactly two on/off pulses.
            enableSystem.WriteBack += (a, s, n) => { log.Add(s ? "+" : "-"); if (s) enable.UpdateStateFromController(true); };
            var m = Manager(new InputPoint(13, "EStop", "I:13"), new SafetySystem("Cell", false, new ItemList<InputPoint>(guard), enable, null), enableSystem);
            m.SafetySystemEvent += ev.Add;
            Assert.True(m.EnableSystem());
            Assert.True(Rig.Next(ev).SystemEnabled);
            Assert.Equal("+-+-", string.Concat(log));
        }

        [Fact]
        public void ManagerReportsAZoneViolationInRed()
        {
            var m = Manager(new InputPoint(13, "EStop", "I:13"), Rig.Enabled(guard, enable, null), Rig.Out(43, "EnableSystem", false));
            var status = new BlockingCollection<StatusIndicatorUpdateArgs>();
            m.SafetySystemEvent += ev.Add;
            m.StatusIndicatorUpdateEvent += status.Add;
            Rig.Set(enable, false);   // the safety relay drops with the guard
            // The manager reports the zone's violation with the system no longer enabled, and sets
            // its status indicator red.
            guard.UpdateStateFromController(false);
            var e = Rig.Next(ev);
            Assert.True(e.SystemViolated && !e.SystemEnabled);
            Assert.Equal(StatusIndicator.Colors.Red, Rig.Next(status).Color);
        }

        [Fact]
        public void EStopCancelsEverySystemAndBlocksEnable()
        {
            var estop = new InputPoint(13, "EStop", "I:13");
            var ss = new SafetySystem("Cell", false, new ItemList<InputPoint>(guard), enable, null);
            ss.CancelEvent += cancels.Add;
            var m = Manager(estop, ss, Rig.Out(43, "EnableSystem", false));
            // Pressing the e-stop cancels the zone with Cancel Pressed and makes EnableSystem
            // refuse, returning false.
            estop.UpdateStateFromController(true);
            Assert.Equal("Cancel Pressed", Rig.Next(cancels).Description);
            Assert.True(ss.Cancel);
            Assert.False(m.EnableSystem());
        }
    }
}
