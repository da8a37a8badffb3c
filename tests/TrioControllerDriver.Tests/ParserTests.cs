/*
 * Feeds hand-written status lines to a TrioController through the simulated controller's raw
 * command and checks what its events report. Each test gets a new Rig. The constructor queues
 * every IO point update as "address=state", so the assertions read the updates in arrival order
 * with Rig.Next. The lines have the form sequence,type,field,... and the tests fix hex parsing,
 * repeat filtering and which malformed lines are dropped.
 */
using System;
using System.Collections.Concurrent;
using Xunit;
using ZalraRex;

namespace TrioControllerDriver.Tests
{
    /// <summary>The driver's rules for the status lines, fed as raw lines by the stand-in.</summary>
    public class ParserTests : IDisposable
    {
        readonly Rig r = new Rig();
        readonly BlockingCollection<string> io = new BlockingCollection<string>();

        public ParserTests()
        {
            // Subscribed before Init so that no update raised from Init onward is missed; the
            // string form lets each order check be a single comparison.
            r.Trio.IOPointUpdateEvent += (a, s) => io.Add(a + "=" + s);
            r.Trio.Init(r.IO);
        }

        public void Dispose() { r.Dispose(); }

        [Fact]
        public void FieldsAreHex()
        {
            var mc = new BlockingCollection<TrioMotionCompleteEventArgs>();
            r.Trio.MotionCompleteEvent += e => mc.Add(e);
            // B0 and 14 are hex, so the motion-complete line must report address 176 and error 20;
            // the IO field 1F is input 31.
            r.Stand.Command("raw 0,MC,B0,14,1");
            r.Stand.Command("raw 1A,IO,1F,1");
            var m = Rig.Next(mc);
            Assert.Equal(176, m.Address);
            Assert.Equal(20, m.Error);
            Assert.Equal("31=True", Rig.Next(io));
        }

        [Fact]
        public void RepeatedSequenceNumberIsDroppedUntilZero()
        {
            // Sequence 5 straight after 5 is a repeat, so the line for input 3 is dropped. 6 is
            // new, 0 always passes and resets the check, and so the 5 after it is accepted again.
            foreach (string l in new[] { "0,IO,1,1", "5,IO,2,1", "5,IO,3,1", "6,IO,4,1", "0,IO,5,1", "5,IO,6,1" })
                r.Stand.Command("raw " + l);
            Assert.Equal("1=True", Rig.Next(io));
            Assert.Equal("2=True", Rig.Next(io));
            Assert.Equal("4=True", Rig.Next(io));
            Assert.Equal("5=True", Rig.Next(io));
            Assert.Equal("6=True", Rig.Next(io));
        }

        /// <summary>
        /// A non-hex sequence number or IO field drops the line; a line of unknown type passes on;
        /// IO state is on only for 1.
        /// </summary>
        [Fact]
        public void BadLinesAreDropped()
        {
            var passed = new BlockingCollection<string>();
            // Trimmed so the description can be compared with the raw line text.
            r.Trio.DataReceivedEvent += e => passed.Add(e.Description.Trim());
            foreach (string l in new[] { "0,IO,1,1", "ZZ,IO,2,1", "2,IO,QQ,1", "3", "4,IO,5,2" })
                r.Stand.Command("raw " + l);
            Assert.Equal("1=True", Rig.Next(io));
            Assert.Equal("5=False", Rig.Next(io));
            Assert.Equal(new[] { "0,IO,1,1", "3", "4,IO,5,2" }, new[] { Rig.Next(passed), Rig.Next(passed), Rig.Next(passed) });
        }
    }
}
