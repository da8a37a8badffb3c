using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace ZalraRex.Tests
{
    public class SocketConnectionTests
    {
        [Fact]
        public void ConnectToAPortWithNoListenerThrows()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var c = new SocketConnection("Socket", "\r\n");
            c.Init("127.0.0.1", port);
            Assert.ThrowsAny<Exception>(() => c.Connect());
            Assert.False(c.IsConnected);
        }
    }
}
