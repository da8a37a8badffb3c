/*
 * Builds one connected driver per test. socat makes a pty pair; TrioStandIn serves one end and TCP
 * port 3240, and a TrioController opens the other end and the same host. Input points added with
 * In receive the controller's updates by address through one handler. Dispose tears the parts down
 * in reverse order. Until and Next are the shared bounded waits, both limited to Ms.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using TrioControllerStandIn;
using Xunit;
using ZalraRex;

// The tests share the controller port 3240 and timer threads, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TrioControllerDriver.Tests
{
    /// <summary>
    /// Test rig: a socat pty pair, the controller stand-in on its device end and port 3240 (with
    /// stubs/TrioControllerStandIn/wiring.txt), and a TrioController on the other end, joined to
    /// its I/O points as GardeLin's IOContainer joins them.
    /// </summary>
    sealed class Rig : IDisposable
    {
        /// <summary>
        /// Upper bound in milliseconds for every wait in Until and Next and for the socat shutdown.
        /// </summary>
        public const int Ms = 5000;
        readonly Process _socat;
        readonly string _dev, _com;
        public readonly TrioStandIn Stand;
        public readonly TrioController Trio;
        public readonly IOPoints IO = new IOPoints();

        public Rig(bool standIn = true)
        {
            // A random eight-character suffix keeps the link paths of successive rigs from
            // colliding in the temp folder.
            string b = Path.Combine(Path.GetTempPath(), "trio" + Guid.NewGuid().ToString("N").Substring(0, 8));
            _dev = b + "dev";
            _com = b + "com";
            _socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + _dev + " pty,raw,echo=0,link=" + _com) { UseShellExecute = false });
            // Polls for both links for up to 100 × 50 ms = 5 s. It does not fail here, so a
            // missing link surfaces as a constructor error below.
            for (int i = 0; i < 100 && !(File.Exists(_dev) && File.Exists(_com)); i++) Thread.Sleep(50);
            try
            {
                // With standIn false nothing serves the device end or the port; the failed-Init
                // test relies on this.
                if (standIn) Stand = new TrioStandIn(_dev, 3240, Path.Combine(Path.GetDirectoryName(typeof(Rig).Assembly.Location), "wiring.txt"));
                Trio = new TrioController("Trio", "127.0.0.1", _com);
            }
            catch (Exception)
            {
                // A throwing constructor hands no object to the caller, so without this the socat
                // process and any TrioStandIn already started would outlive the test.
                Dispose();
                throw;
            }
            Trio.IOPointUpdateEvent += (a, s) =>
            {
                // The list is searched on every update, so points added with In after construction
                // still receive updates; only the first point with a matching address is set.
                foreach (InputPoint p in IO.InputPoints) if (p.Address == a) { p.UpdateStateFromController(s); return; }
            };
        }

        public InputPoint In(int address)
        {
            var p = new InputPoint(address, "In" + address, "I" + address);
            IO.InputPoints.Add(p);
            return p;
        }

        public void Dispose()
        {
            // Quit failures are swallowed so that Stand and socat are still released; Trio is null
            // when its construction failed.
            try { if (Trio != null) Trio.Quit(); } catch (Exception) { }
            if (Stand != null) Stand.Dispose();
            try { _socat.Kill(); _socat.WaitForExit(Ms); } catch (Exception) { }
        }

        public static void Until(Func<bool> condition, string what)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(sw.ElapsedMilliseconds < Ms, "not within " + Ms + " ms: " + what);
                Thread.Sleep(10);
            }
        }

        public static T Next<T>(BlockingCollection<T> q)
        {
            T x;
            Assert.True(q.TryTake(out x, Ms), "no event within " + Ms + " ms");
            return x;
        }

        public bool Got(string line)
        {
            // Locks the Received list while searching it, so the search does not overlap a change
            // made under the same lock.
            lock (Stand.Received) return Stand.Received.Contains(line);
        }
    }
}
