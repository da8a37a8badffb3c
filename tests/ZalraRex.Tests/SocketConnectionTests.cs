/*
 * Checks SocketConnection against real loopback sockets. It covers a refused connect, an
 * unanswered connect, a peer that closes, and the splitting of received bytes into CRLF-terminated
 * messages. Every test takes a free port by binding to port 0, so tests never share a port.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace ZalraRex.Tests
{
    public class SocketConnectionTests
    {
        [Fact]
        public void ConnectToAPortWithNoListenerThrows()
        {
            // The port is bound only to learn a free number, then stopped, so nothing listens
            // there and Connect is refused.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var c = new SocketConnection("Socket", "\r\n");
            c.Init("127.0.0.1", port);
            Assert.ThrowsAny<Exception>(() => c.Connect());
            Assert.False(c.IsConnected);
        }

        [Fact]
        public void ConnectToADeviceThatDoesNotAnswerGivesUpAfterItsTimeout()
        {
            // A listener whose accept queue is full drops further connection requests unanswered.
            var busy = new TcpListener(IPAddress.Loopback, 0);
            // A non-blocking Connect throws a would-block SocketException at once, which is
            // ignored. Eight attempts against a backlog of 1 fill the queue, and the sleep lets
            // them settle.
            busy.Start(1);
            int port = ((IPEndPoint)busy.LocalEndpoint).Port;
            var waiting = new List<Socket>();
            try
            {
                for (int i = 0; i < 8; i++)
                {
                    var s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { Blocking = false };
                    try { s.Connect(IPAddress.Loopback, port); } catch (SocketException) { }
                    waiting.Add(s);
                }
                Thread.Sleep(200);
                var c = new SocketConnection("Socket", "\r\n");
                c.Init("127.0.0.1", port);
                // Connect runs on a task, so a hang fails the assert instead of stalling the test.
                // The task must end within Rig.Ms with a fault and leave the connection closed.
                var connect = Task.Run(() => c.Connect());
                Assert.True(((IAsyncResult)connect).AsyncWaitHandle.WaitOne(Rig.Ms), "Connect still waits");
                Assert.NotNull(connect.Exception);
                Assert.False(c.IsConnected);
            }
            finally
            {
                busy.Stop();
                foreach (var s in waiting) s.Close();
            }
        }

        [Fact]
        public void EachMessageOfOneReceiveIsDelivered()
        {
            var device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            var c = new SocketConnection("Socket", "\r\n");
            c.Init("127.0.0.1", ((IPEndPoint)device.LocalEndpoint).Port);
            var data = new BlockingCollection<string>();
            c.DataReceivedEvent += e => data.Add(e.Description);
            Assert.True(c.Connect());
            using (var peer = device.AcceptSocket())
                try
                {
                    // A and B are complete messages, while C stays buffered until its CRLF arrives
                    // in a later receive.
                    peer.Send(Encoding.UTF8.GetBytes("A\r\nB\r\nC"));
                    Assert.Equal("A", Rig.Next(data));
                    Assert.Equal("B", Rig.Next(data));
                    peer.Send(Encoding.UTF8.GetBytes("\r\n"));
                    Assert.Equal("C", Rig.Next(data));
                }
                finally { c.Disconnect(); device.Stop(); }
        }

        [Fact]
        public void ALinkClosedByTheDeviceIsNoLongerConnected()
        {
            var device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            var c = new SocketConnection("Socket", "\r\n");
            c.Init("127.0.0.1", ((IPEndPoint)device.LocalEndpoint).Port);
            Assert.True(c.Connect());
            // Only the device side closes the link, and nothing is sent afterwards. IsConnected
            // must turn false on its own within about five seconds.
            device.AcceptSocket().Close();
            device.Stop();
            for (int i = 0; i < 100 && c.IsConnected; i++) Thread.Sleep(50);
            Assert.False(c.IsConnected);
        }
    }
}
