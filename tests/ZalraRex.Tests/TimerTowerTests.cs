/*
 * Tests InputTriggerTimer against one shared Eye input, and TowerLightManager against three logged
 * outputs. Timer events are recorded as the timer's name followed by its IsTimeElapsed value, so
 * "TTrue" means timer T fired with its elapsed flag set. NoMore asserts that nothing fires for a
 * given window. Tower tests record each output write as the output's name plus "+" or "-", in the
 * order written.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace ZalraRex.Tests
{
    public class InputTriggerTimerTests
    {
        readonly InputPoint eye = new InputPoint(9, "Eye", "I:9");
        readonly BlockingCollection<string> fired = new BlockingCollection<string>();

        /// <summary>
        /// Builds a timer watching eye, with the given time in ms; the third constructor argument
        /// is always true here.
        /// </summary>
        InputTriggerTimer Timer(string name, int ms, bool shutOffOnClear, bool oneShot)
        {
            var t = new InputTriggerTimer(eye, ms, true, shutOffOnClear, oneShot, name);
            t.TimerDoneEvent += (s, e) => fired.Add(name + ((InputTriggerTimer)s).IsTimeElapsed);
            return t;
        }

        /// <summary>
        /// Fails if any timer event arrives within ms, naming the unexpected one in the message.
        /// </summary>
        void NoMore(int ms)
        {
            string x;
            Assert.False(fired.TryTake(out x, ms), "unexpected " + x);
        }

        [Fact]
        public void InputReachingTriggerStateFiresOnceAfterScanTime()
        {
            // 150 ms of silence shows the timer does not start while Eye is off; once it is on,
            // the timer fires once after 50 ms and does not repeat within 200 ms.
            Timer("T", 50, true, false);
            NoMore(150);
            Rig.Set(eye, true);
            Assert.Equal("TTrue", Rig.Next(fired));
            NoMore(200);
        }

        [Fact]
        public void LeavingTriggerStateStopsOnlyATimerThatShutsOffOnClear()
        {
            // Both timers run 200 ms, and Eye clears straight after setting, so only Keep may
            // fire.
            Timer("Clear", 200, true, false);
            Timer("Keep", 200, false, false);
            Rig.Set(eye, true);
            Rig.Set(eye, false);
            Assert.Equal("KeepTrue", Rig.Next(fired));
            NoMore(300);
        }

        [Fact]
        public void OneShotLeavesItsInputAfterFiringWhileRepeatingTimerRearms()
        {
            // Both fire on the first trigger; after Eye goes off and on again, only the repeating
            // timer fires.
            Timer("One", 30, false, true);
            Timer("Rep", 30, false, false);
            Rig.Set(eye, true);
            // The two timers fire in no fixed order, so the names are sorted before comparing.
            Assert.Equal(new[] { "OneTrue", "RepTrue" }, new[] { Rig.Next(fired), Rig.Next(fired) }.OrderBy(x => x));
            Rig.Set(eye, false);
            Rig.Set(eye, true);
            Assert.Equal("RepTrue", Rig.Next(fired));
            NoMore(200);
        }

        [Fact]
        public void TimerStartsAtOnceWithoutInputOrWithInputAlreadyInTriggerState()
        {
            // Eye is on before Held is built, and Free watches no input, so both must start at
            // once without any input change.
            Rig.Set(eye, true);
            Timer("Held", 30, true, true);
            var free = new InputTriggerTimer(30, "Free", true);
            free.TimerDoneEvent += (s, e) => fired.Add("Free");
            Assert.Equal(new[] { "Free", "HeldTrue" }, new[] { Rig.Next(fired), Rig.Next(fired) }.OrderBy(x => x));
        }

        [Fact]
        public void ResetClearsElapsedFlagAndStopsRunningTimer()
        {
            // After the first firing, Reset clears IsTimeElapsed; the second trigger restarts the
            // timer, and a Reset within its 100 ms must stop it, leaving 300 ms silent.
            var t = Timer("T", 100, false, false);
            Rig.Set(eye, true);
            Rig.Next(fired);
            t.Reset();
            Assert.False(t.IsTimeElapsed);
            Rig.Set(eye, false);
            Rig.Set(eye, true);
            t.Reset();
            NoMore(300);
        }

        [Fact]
        public void ResetAfterQuitOrAfterAOneShotFiredDoesNotThrow()
        {
            var one = Timer("One", 30, false, true);
            Rig.Set(eye, true);
            Assert.Equal("OneTrue", Rig.Next(fired));
            Thread.Sleep(100);   // the one-shot quits on its timer thread once its handlers return
            one.Reset();
            var t = Timer("T", 30, false, false);
            // Reset after Quit, like Reset after the one-shot quits itself, must not throw.
            t.Quit();
            t.Reset();
            Assert.False(one.IsTimeElapsed || t.IsTimeElapsed);
        }
    }

    public class TowerLightTests
    {
        readonly BlockingCollection<string> writes = new BlockingCollection<string>();
        readonly OutputPoint amber, red, green;
        readonly TowerLightManager tower;

        public TowerLightTests()
        {
            amber = Light(40, "Amber");
            red = Light(41, "Red");
            green = Light(42, "Green");
            // Constructor order is amber, red, green, matching the fields above.
            tower = new TowerLightManager(amber, red, green);
        }

        OutputPoint Light(int address, string name)
        {
            var o = Rig.Out(address, name, false);
            o.WriteBack += (a, s, n) => writes.Add(n + (s ? "+" : "-"));
            return o;
        }

        [Fact]
        public void SolidStateLightsOnlyItsColourAndReportsEveryChange()
        {
            var changes = new List<string>();
            // StateChanged reports old>new for every call, even a repeat of the same state, though
            // the repeat writes nothing.
            tower.StateChanged += (o, n) => changes.Add(o + ">" + n);
            tower.ChangeState(TowerLightManager.States.SolidRed);
            tower.ChangeState(TowerLightManager.States.SolidGreen);
            tower.ChangeState(TowerLightManager.States.SolidGreen);
            // Red- comes before Green+, so changing state turns the previous colour off before
            // lighting the next.
            Assert.Equal("Red+ Red- Green+", string.Join(" ", writes));
            Assert.Equal(new[] { "Off>SolidRed", "SolidRed>SolidGreen", "SolidGreen>SolidGreen" }, changes);
        }

        [Fact]
        public void BlinkingTogglesItsColourUntilOff()
        {
            // Green is on before blinking starts, so the first write expected from the tower is
            // Green- before amber toggles.
            green.TurnOn();
            Assert.Equal("Green+", Rig.Next(writes));
            tower.ChangeState(TowerLightManager.States.BlinkyAmber);
            Assert.Equal("Green- Amber+ Amber- Amber+", string.Join(" ", Enumerable.Range(0, 4).Select(i => Rig.Next(writes))));
            tower.ChangeState(TowerLightManager.States.Off);
            // 100 ms lets the last toggle land; the count must then stay unchanged for 900 ms,
            // showing the blinking stopped with every light off.
            Thread.Sleep(100);
            int n = writes.Count;
            Thread.Sleep(900);
            Assert.Equal(n, writes.Count);
            Assert.True(amber.Off && red.Off && green.Off);
        }
    }
}
