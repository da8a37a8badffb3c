/*
 * Tests Vacuum, Puffer and VacuumAndPuff by recording output writes as the output's name plus "+"
 * or "-", and collecting their completion events. Each vacuum test either links the vacuum output
 * to the VacuumOK input so the vacuum is reached, or leaves it unlinked so it never is.
 */
using System.Collections.Concurrent;
using Xunit;

namespace ZalraRex.Tests
{
    public class VacuumPuffTests
    {
        readonly InputPoint vin = new InputPoint(7, "VacuumOK", "I:7");
        readonly BlockingCollection<string> log = new BlockingCollection<string>();
        readonly BlockingCollection<IEventArgs> puffed = new BlockingCollection<IEventArgs>();

        OutputPoint Logged(OutputPoint o)
        {
            o.WriteBack += (a, s, n) => log.Add(n + (s ? "+" : "-"));
            return o;
        }

        /// <summary>
        /// Puffer driving a logged output at address 41 for ms milliseconds, its events collected
        /// in puffed.
        /// </summary>
        Puffer NewPuffer(int ms)
        {
            var p = new Puffer("Puffer", Logged(Rig.Out(41, "Puff", false)), ms);
            p.PufferEvent += puffed.Add;
            return p;
        }

        [Fact]
        public void VacuumReachedOnInputThenStopsAfterItsTime()
        {
            // vout is linked to vin, so vacuum is reached; after the 50 ms run the complete event
            // must report no error with the output already off.
            var vout = Rig.Out(40, "Vacuum", false, vin);
            var v = new Vacuum("Vac", vin, vout);
            var ev = new BlockingCollection<string>();
            v.VacuumReachedEvent += e => ev.Add("reached" + e.IsError);
            v.VacuumCompleteEvent += e => ev.Add("complete" + e.IsError + vout.State);
            v.StartVacuum(50);
            Assert.Equal("reachedFalse", Rig.Next(ev));
            Assert.Equal("completeFalseFalse", Rig.Next(ev));
        }

        [Fact]
        public void VacuumNotReachedAfterSettleRaisesBothErrors()
        {
            var vout = Logged(Rig.Out(40, "Vacuum", false));
            // Without a link, vin stays off; after 50 ms both events must be errors, and the
            // output must have been switched on and then off.
            var v = new Vacuum("Vac", vin, vout, 50);
            var ev = new BlockingCollection<IEventArgs>();
            v.VacuumReachedEvent += ev.Add;
            v.VacuumCompleteEvent += ev.Add;
            v.StartVacuum(1000);
            Assert.True(Rig.Next(ev).IsError);
            Assert.Equal("Vacuum Not Attained", Rig.Next(ev).Description);
            Assert.Equal("Vacuum+", Rig.Next(log));
            Assert.Equal("Vacuum-", Rig.Next(log));
        }

        [Fact]
        public void PuffFollowsTimedVacuumForItsOwnTime()
        {
            // The vacuum runs 50 ms, then the puff runs 80 ms; the log order shows the vacuum is
            // off before the puff starts.
            var vp = new VacuumAndPuff(NewPuffer(5000), "VP", vin, Logged(Rig.Out(40, "Vacuum", false, vin)));
            vp.StartVacuumThenPuff(50, 80);
            Assert.Equal("Puff Complete", Rig.Next(puffed).Description);
            Assert.Equal("Vacuum+ Vacuum- Puff+ Puff-", string.Join(" ", log));
        }

        [Fact]
        public void NoPuffWhenVacuumWasNotHeld()
        {
            // vin never comes on and the vacuum is stopped at once, so no puff may follow; only
            // the puffer's output is logged, so log must stay empty.
            var vp = new VacuumAndPuff(NewPuffer(50), "VP", vin, Rig.Out(40, "Vacuum", false));
            vp.StartVacuumThenPuff(50);
            vp.StopVacuum();
            IEventArgs e;
            Assert.False(puffed.TryTake(out e, 300));
            Assert.Equal(0, log.Count);
        }

        [Fact]
        public void StopPuffEndsPuffWithoutEvent()
        {
            // Stopping before the 200 ms puff ends must switch the output off and raise no event
            // within 400 ms.
            var p = NewPuffer(200);
            p.StartPuff();
            p.StopPuff();
            IEventArgs e;
            Assert.False(puffed.TryTake(out e, 400));
            Assert.Equal("Puff+ Puff-", string.Join(" ", log));
        }
    }
}
