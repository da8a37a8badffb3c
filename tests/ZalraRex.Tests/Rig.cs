using System;
using System.Collections.Concurrent;
using System.IO;
using System.Windows.Forms;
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

        /// <summary>Sets an input and waits until its handlers have heard of it.</summary>
        public static void Set(InputPoint p, bool state)
        {
            var heard = new ManualResetEvent(false);
            UpdateIOPoint h = (a, s) => { if (s == state) heard.Set(); };
            p.NewState += h;
            p.UpdateStateFromController(state);
            Assert.True(heard.WaitOne(Ms));
            p.NewState -= h;
        }

        /// <summary>Pumps this thread's window messages until the condition holds.</summary>
        public static void Pump(Func<bool> done)
        {
            var until = DateTime.Now.AddMilliseconds(Ms);
            while (!done() && DateTime.Now < until) { Application.DoEvents(); Thread.Sleep(10); }
            Assert.True(done(), "not reached within " + Ms + " ms");
        }

        /// <summary>
        /// The folder Logger and SystemDebug look in: the assembly's folder lowercased (the same folder on
        /// Windows; under Mono a twin, or the real one where MONO_IOMAP maps the call). Made if missing.
        /// </summary>
        public static string LowerAppDir()
        {
            string dir = Path.GetDirectoryName(typeof(Logger).Assembly.Location).ToLower();
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Deletes a file made under LowerAppDir, in either tree, then the folders on both paths that are
        /// left empty, up to where the two paths meet (never recursively).
        /// </summary>
        public static void Clean(string lowerFile)
        {
            string real = Path.GetDirectoryName(typeof(Logger).Assembly.Location);
            Func<string, string> r = p => p.Length > real.Length ? real + p.Substring(real.Length) : real.Substring(0, p.Length);
            File.Delete(lowerFile);
            File.Delete(r(lowerFile));
            for (string d = Path.GetDirectoryName(lowerFile); d != r(d); d = Path.GetDirectoryName(d))
                foreach (var x in new[] { d, r(d) })
                    try { Directory.Delete(x); } catch (IOException) { }
        }

        public static T Find<T>(Control c, string name) where T : Control
        {
            return (T)c.Controls.Find(name, true)[0];
        }

        /// <summary>A shown form holding the control, for handle-bound work (BeginInvoke, PerformClick).</summary>
        public static Form Host(Control c)
        {
            var f = new Form();
            f.Controls.Add(c);
            f.Show();
            return f;
        }
    }
}
