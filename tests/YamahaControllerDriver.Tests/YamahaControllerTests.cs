/*
 * Drives a YamahaController over a serial connection to a socat pty whose other end YamahaStandIn
 * answers; one test instead uses TCP against a bare TcpListener. Through Watch, each reply the
 * controller parses becomes a string in _events: OK, POS with the value, or ERR with its text.
 * Exchange pairs every command with one such event, so the device sees the commands one at a time.
 * _stand.Received lists the lines the device got, in order, and is read under its lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using YamahaControllerStandIn;
using ZalraRex;

namespace YamahaControllerDriver.Tests
{
    /// <summary>
    /// A YamahaController on a SerialPortConnection to one end of a socat pty pair, as GardeLin's
    /// Program makes it, with the controller stand-in on the other end. The test process needs
    /// LD_PRELOAD=ptyshim.so (stubs/ptyshim) for SerialPort.Open on a pty.
    /// </summary>
    public class YamahaControllerTests : IDisposable
    {
        /// <summary>
        /// Bound in milliseconds for every event wait, for the TCP read timeout and for the socat
        /// shutdown.
        /// </summary>
        const int Ms = 5000;
        readonly Process _socat;
        readonly string _link;
        readonly YamahaStandIn _stand;
        readonly YamahaController _axis;
        readonly BlockingCollection<string> _events = new BlockingCollection<string>();

        public YamahaControllerTests()
        {
            // _link keeps the base path so that Dispose can delete both link names.
            string b = _link = Path.Combine(Path.GetTempPath(), "yamaha" + Guid.NewGuid().ToString("N").Substring(0, 8));
            _socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + b + "dev pty,raw,echo=0,link=" + b + "app") { UseShellExecute = false });
            // Waits up to 100 × 50 ms for socat to create both links before the device and the
            // controller open them.
            for (int i = 0; i < 100 && !(File.Exists(b + "dev") && File.Exists(b + "app")); i++) Thread.Sleep(50);
            _stand = new YamahaStandIn(b + "dev");
            _axis = new YamahaController("Axis", b + "app");
            // Only the pty controller is watched here; the TCP test watches its own controller
            // into the same queue.
            Watch(_axis);
        }

        void Watch(YamahaController axis)
        {
            // All three handlers feed one queue, so an unexpected error shows up as the wrong
            // string in Next instead of going unnoticed.
            axis.ResponseOKEvent += e => _events.Add("OK");
            axis.ResponsePositionEvent += p => _events.Add("POS " + p);
            axis.ResponseDataErrorEvent += e => _events.Add("ERR " + e.Description);
        }

        /// <summary>
        /// Shuts down in order: the controller's connection first, then the device, then socat,
        /// then the link names.
        /// </summary>
        public void Dispose()
        {
            ((ByteStreamConnection)_axis.Connection).Disconnect();
            _stand.Dispose();
            try { _socat.Kill(); _socat.WaitForExit(Ms); } catch (Exception) { }
            File.Delete(_link + "dev");
            File.Delete(_link + "app");
        }

        string Next()
        {
            string e;
            Assert.True(_events.TryTake(out e, Ms), "no event within " + Ms + " ms");
            return e;
        }

        /// <summary>
        /// Collects every reply across all Exchange calls of a test, so the final All check covers
        /// each one.
        /// </summary>
        readonly List<string> _replies = new List<string>();

        /// <summary>Runs each action, waits for its reply event and returns the lines the device got.</summary>
        string[] Exchange(params Action[] actions)
        {
            // Waiting for each reply before the next action keeps commands from overlapping on the
            // device. The array returned is everything Received so far, not only this call's
            // lines.
            foreach (Action a in actions)
            {
                a();
                _replies.Add(Next());
            }
            lock (_stand.Received) return _stand.Received.ToArray();
        }

        [Fact]
        public void EachCommandReachesTheDeviceAndItsOkTheOkEvent()
        {
            // Move(12.3456, 50) must go out rounded to two places, 12.35, and every command
            // carries the @ prefix.
            string[] got = Exchange(_axis.Home, () => _axis.Servo(true), () => _axis.Servo(false), _axis.ResetAlarm,
                _axis.JogPositive, _axis.JogNegative, () => _axis.Move(12.3456, 50));
            Assert.Equal(new[] { "@ORG", "@SRVO 1", "@SRVO 0", "@ALMRST", "@XINC", "@XDEC", "@MOVD 12.35,50" }, got);
            Assert.All(_replies, r => Assert.Equal("OK", r));
        }

        [Fact]
        public void PositionReplyReachesThePositionEvent()
        {
            // The move sets the device's position, which the later GetPosition reply reports as
            // 7.5.
            _axis.Move(7.5, 10);
            Assert.Equal("OK", Next());
            _axis.GetPosition();
            Assert.Equal("POS 7.5", Next());
        }

        /// <summary>
        /// Under a culture whose decimal separator is a comma, a move still goes out with a decimal
        /// point, the terminal's MOVD values still read with one, and so does a position reply.
        /// </summary>
        [Fact]
        public void DecimalsUseAPointUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, fallback = CultureInfo.DefaultThreadCurrentCulture;
            try
            {
                // Both cultures are set because the controller's reading thread may take the
                // default culture rather than the test thread's.
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
                // The terminal form parses "7.5,10" and must send it on unchanged, not as 7,5.
                string[] got = Exchange(() => _axis.Move(12.3456, 50), () => _axis.RunCommand("MOVD", "7.5,10"));
                Assert.Equal(new[] { "@MOVD 12.35,50", "@MOVD 7.5,10" }, got);
                BlockingCollection<double> positions = new BlockingCollection<double>();
                // A second handler collects the parsed double itself, so the check is made on the
                // number rather than on its string.
                _axis.ResponsePositionEvent += p => positions.Add(p);
                _axis.GetPosition();
                double position;
                Assert.True(positions.TryTake(out position, Ms));
                Assert.Equal(7.5, position);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentCulture = fallback;
            }
        }

        /// <summary>Stop's control character draws NG, a reply that is neither OK nor a number.</summary>
        [Fact]
        public void StopGetsNgWhichIsAnInvalidReply()
        {
            _axis.Stop();
            Assert.Equal("ERR Yamaha Controller Position Response: NG is not valid.", Next());
            // Stop sends @ followed by the control character with code 3, not a named command.
            lock (_stand.Received) Assert.Equal("@\x03", _stand.Received[0]);
        }

        [Fact]
        public void MachineReferenceOutOfToleranceIsAnError()
        {
            // Send pushes an unsolicited line from the device. 80% is outside the accepted band
            // and x% cannot be read at all; both messages must match exactly.
            _stand.Send("80%");
            Assert.Equal("ERR Yamaha Controller Machine Reference: 80% is not withing tolerance.", Next());
            _stand.Send("x%");
            Assert.Equal("ERR Yamaha Controller Machine Reference Response: x% is not valid.", Next());
        }

        /// <summary>An in-range machine reference (bounds inclusive) raises no event.</summary>
        [Fact]
        public void MachineReferenceWithinToleranceRaisesNothing()
        {
            _stand.Send("75%");
            // Gives the 75% line time to be handled. The OK sent after it proves that no event
            // came first, since Next would otherwise return that event.
            Thread.Sleep(300);
            _stand.Send("OK");
            Assert.Equal("OK", Next());
            Assert.Empty(_events);
        }

        /// <summary>
        /// The debug terminal's command names run their commands; MOVD takes its values apart;
        /// a MOVD with a missing value is traced, not thrown; an unknown name sends nothing.
        /// </summary>
        [Fact]
        public void RunCommandByTerminalNames()
        {
            // Catch collects Trace output so the traced MOVD failure can be checked.
            var trace = new Catch();
            Trace.Listeners.Add(trace);
            try
            {
                // Every terminal name except MOVD runs with empty arguments, and Exchange keeps
                // the device lines in the order of Commands.
                foreach (string name in _axis.Connection.Commands)
                    if (name != "MOVD") Exchange(() => _axis.RunCommand(name, ""));
                string[] got = Exchange(() => _axis.RunCommand("MOVD", "12.5,50"));
                // The five names give ORG, SRVO 1, SRVO 0, ?POS and ALMRST, and MOVD adds its two
                // values.
                Assert.Equal(new[] { "@ORG", "@SRVO 1", "@SRVO 0", "@?POS", "@ALMRST", "@MOVD 12.5,50" }, got);
                // One value short: the failure is traced and nothing is sent. XINC is not a
                // terminal name and sends nothing either, so the count stays at 6 after the wait.
                _axis.RunCommand("MOVD", "12.5");
                _axis.RunCommand("XINC", "");
                Thread.Sleep(300);
                lock (_stand.Received) Assert.Equal(6, _stand.Received.Count);
                Assert.Contains(trace.Lines, l => l.Contains("Error [Axis] Error: "));
            }
            finally { Trace.Listeners.Remove(trace); }
        }

        [Fact]
        public void TcpConstructorTalksToAListener()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var axis = new YamahaController("Tcp", "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
                Watch(axis);
                // Accept returns once the controller built above has connected.
                using (TcpClient device = listener.AcceptTcpClient())
                {
                    NetworkStream s = device.GetStream();
                    // Makes a stalled read throw after Ms instead of hanging the test.
                    s.ReadTimeout = Ms;
                    axis.Home();
                    // Bytes are read until they end in CR LF, because one Read may return only
                    // part of the line.
                    byte[] buf = new byte[64];
                    int n = 0;
                    while (!Encoding.ASCII.GetString(buf, 0, n).EndsWith("\r\n")) n += s.Read(buf, n, buf.Length - n);
                    Assert.Equal("@ORG\r\n", Encoding.ASCII.GetString(buf, 0, n));
                    // The reply ends in CR LF like the pty replies; the controller must turn it
                    // into the OK event.
                    s.Write(Encoding.ASCII.GetBytes("OK\r\n"), 0, 4);
                    Assert.Equal("OK", Next());
                    ((ByteStreamConnection)axis.Connection).Disconnect();
                }
            }
            finally { listener.Stop(); }
        }

        /// <summary>
        /// Records both Write and WriteLine, each under the list's lock, because the test reads
        /// Lines while the controller may still be tracing.
        /// </summary>
        class Catch : TraceListener
        {
            public readonly List<string> Lines = new List<string>();
            public override void Write(string message) { lock (Lines) Lines.Add(message); }
            public override void WriteLine(string message) { lock (Lines) Lines.Add(message); }
        }
    }
}
