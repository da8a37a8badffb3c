/*
 * Runs a SerialDevice subclass over a pseudo-terminal pair against _stand, which answers its
 * commands, and also checks SerialPortConnection and the SerialDeviceDebug panel. The constructor
 * starts socat, waits for both link files, opens _stand on the dev end and connects the robot on
 * the app end. Dispose undoes these steps in reverse order. Robot frames each command with an @
 * start and a CRLF end and uses the command queue, so each reply reaches ProcessData with the
 * command it answers. Line and Device let a test inject received data without a port.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using YamahaControllerStandIn;

namespace ZalraRex.Tests
{
    /// <summary>
    /// A serial device class as a real one is written (framing, reply handling) on one end of a socat
    /// pty pair, the Yamaha controller stand-in on the other. Needs LD_PRELOAD=ptyshim.so (tests/run).
    /// </summary>
    public class SerialDeviceTests : IDisposable
    {
        class Robot : SerialDevice
        {
            public readonly BlockingCollection<string> Replies = new BlockingCollection<string>();
            public Robot(string port, bool init)
            {
                _name = "Robot";
                _port = new SerialPort(port, 9600);
                _sendSOT = "@";
                _sendEOT = _receiveEOT = "\r\n";
                _useCommandQ = true;
                // Init runs only when init is true. A Robot built without it throws on Connect,
                // which the timeout test checks.
                if (init) Init(50, 400);
            }
            public void Send(string command) { SendData(command); }
            public string ReceiveSOT { set { _receiveSOT = value; } }
            /// <summary>
            /// Each reply is recorded as command=reply, so replies that answer no queued command
            /// show an empty command part.
            /// </summary>
            protected override void ProcessData(bool complete, string data, string command) { Replies.Add(command + "=" + data); }
        }

        class Line : ByteStreamConnection
        {
            public Line() : base("Line", "\r\n") { }
            public override void Send(string Data) { }
            public override bool Connect() { return true; }
            public override void Disconnect() { }
            public override string ConnectionName { get { return "line"; } }
            public void Receive(string data) { OnDataReceived(data); }
        }

        class Device : IDeviceConnectionDebug
        {
            public readonly Line Line = new Line();
            public string Name { get { return "Device"; } }
            public IByteStreamConnection Connection { get { return Line; } }
            public void RunCommand(string Command, string Params) { }
        }

        readonly Process _socat;
        readonly string _link = Path.Combine(Path.GetTempPath(), "zrx" + Guid.NewGuid().ToString("N").Substring(0, 8));
        readonly YamahaStandIn _stand;
        readonly Robot _robot;

        public SerialDeviceTests()
        {
            _socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + _link + "dev pty,raw,echo=0,link=" + _link + "app") { UseShellExecute = false });
            // Waits up to 100 × 50 ms, about five seconds, for socat to create both the dev and
            // app links.
            for (int i = 0; i < 100 && !(File.Exists(_link + "dev") && File.Exists(_link + "app")); i++) Thread.Sleep(50);
            _stand = new YamahaStandIn(_link + "dev");
            _robot = new Robot(_link + "app", true);
            _robot.Connect();
        }

        public void Dispose()
        {
            _robot.Disconnect();
            _stand.Dispose();
            // Kill can throw if socat has already exited. That is ignored so the link files still
            // get deleted.
            try { _socat.Kill(); _socat.WaitForExit(Rig.Ms); } catch (Exception) { }
            File.Delete(_link + "dev");
            File.Delete(_link + "app");
        }

        [Fact]
        public void FramedCommandsGetTheirRepliesPairedInOrder()
        {
            var data = new BlockingCollection<string>();
            _robot.DataReceivedEvent += e => data.Add(e.Description);
            _robot.Send("MOVD 12.5,50");
            // Replies arrive in send order, each paired with its own command. The first item on
            // data is 12.5, so the OK reply to MOVD raised no DataReceivedEvent.
            Assert.Equal("MOVD 12.5,50=OK", Rig.Next(_robot.Replies));
            _robot.Send("?POS");
            Assert.Equal("?POS=12.5", Rig.Next(_robot.Replies));
            Assert.Equal("12.5", Rig.Next(data));
            _robot.Send("BAD");
            Assert.Equal("BAD=NG", Rig.Next(_robot.Replies));
            // Received is locked because it is filled as data arrives. All three commands must
            // have gone out in order with the @ prefix.
            lock (_stand.Received) Assert.Equal(new[] { "@MOVD 12.5,50", "@?POS", "@BAD" }, _stand.Received);
        }

        [Fact]
        public void AnOkReplyEndsTheReadTimeout()
        {
            var timeouts = new BlockingCollection<IEventArgs>();
            _robot.SerialDeviceReadTimeoutEvent += timeouts.Add;
            _robot.Send("SRVO 1");
            Assert.Equal("SRVO 1=OK", Rig.Next(_robot.Replies));
            // No timeout event within a second after OK shows that an OK reply ends the wait for a
            // reply.
            Assert.False(timeouts.TryTake(out _, 1000));
        }

        [Fact]
        public void ReplyTimeoutAndUninitializedConnectAreErrors()
        {
            var timeouts = new BlockingCollection<IEventArgs>();
            _robot.SerialDeviceReadTimeoutEvent += timeouts.Add;
            // The empty command is expected to get no reply, so the timeout event fires with a
            // description that names the device.
            _robot.Send("");
            Assert.StartsWith("Timeout Reading data from Robot", Rig.Next(timeouts).Description);
            Assert.Equal("Device is not initialized", Assert.Throws<TraceException>(() => new Robot(_link + "app", false).Connect()).Message);
        }

        [Fact]
        public void BackToBackRepliesWithAStartMarkerArriveOneByOne()
        {
            _robot.ReceiveSOT = "@";
            // C has no trailing CRLF yet is expected to be delivered. The empty command part shows
            // these replies were not matched to any sent command.
            _stand.Send("@A\r\n@B\r\n@C");
            Assert.Equal("=A", Rig.Next(_robot.Replies));
            Assert.Equal("=B", Rig.Next(_robot.Replies));
            Assert.Equal("=C", Rig.Next(_robot.Replies));
        }

        [Fact]
        public void SerialPortConnectionDeliversEachMessageOfAChunk()
        {
            // The robot holds the app end open, so it is disconnected before a plain
            // SerialPortConnection opens the same link.
            _robot.Disconnect();
            var c = new SerialPortConnection("Serial", "\r\n");
            c.Init(_link + "app", 9600, Parity.None, 8, StopBits.One);
            var data = new BlockingCollection<string>();
            c.DataReceivedEvent += e => data.Add(e.Description);
            c.Connect();
            try
            {
                // One chunk carries two messages, and each must be delivered separately. B is
                // expected even though no CRLF follows it.
                _stand.Send("A\r\nB");
                Assert.Equal("A", Rig.Next(data));
                Assert.Equal("B", Rig.Next(data));
            }
            finally { c.Disconnect(); }
        }

        [Fact]
        public void ClosedDebugPanelNoLongerShowsTraffic()
        {
            var device = new Device();
            var panel = new SerialDeviceDebug();
            panel.Init(device);
            var form = Rig.Host(panel);
            // Traffic is shown only while this box is ticked. Received data appears in the
            // terminal prefixed with >, which is the condition given to Rig.Pump.
            Rig.Find<CheckBox>(panel, "chkbxShowTerminalTraffic").Checked = true;
            device.Line.Receive("A");
            Rig.Pump(() => Rig.Find<RichTextBox>(panel, "txtDeviceTerminal").Text.Contains(">A"));
            // Closing the host form disposes the panel. The receive that follows must not throw
            // after the panel is gone.
            form.Close();
            Assert.True(panel.IsDisposed);
            device.Line.Receive("B");
        }
    }
}
