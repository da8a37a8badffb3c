using System.Collections.Concurrent;
using System.Threading;
using Xunit;

// The tests share thread-pool and timer threads, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalraRex.Tests
{
    /// <summary>Test rig: a controller that reports each output write back into the point.</summary>
    static class Rig
    {
        public const int Ms = 5000;

        /// <summary>An output whose writes come back from the controller into it and into the inputs that follow it.</summary>
        public static OutputPoint Out(int address, string name, bool initial, params IOPoint[] follow)
        {
            var o = new OutputPoint(address, name, initial);
            o.WriteBack += (a, s, n) => { o.UpdateStateFromController(s); foreach (var f in follow) f.UpdateStateFromController(s); };
            return o;
        }

        public static T Next<T>(BlockingCollection<T> q)
        {
            T x;
            Assert.True(q.TryTake(out x, Ms), "no event within " + Ms + " ms");
            return x;
        }

        /// <summary>A safety system with one guard, enabled through its enable input.</summary>
        public static SafetySystem Enabled(InputPoint guard, InputPoint enable, InputPoint air)
        {
            var s = new SafetySystem("Cell", false, new ItemList<InputPoint>(guard), enable, air);
            var up = new ManualResetEvent(false);
            s.SafetySystemEvent += e => { if (e.SystemEnabled) up.Set(); };
            enable.UpdateStateFromController(true);
            Assert.True(up.WaitOne(Ms));
            return s;
        }
    }
}
