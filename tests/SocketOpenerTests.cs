using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SocketOpenerTests
{
    private static Socket listen(int backlog)
    {
        Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        listener.Bind(new IPEndPoint(IPAddress.Loopback, 0));
        listener.Listen(backlog);
        return listener;
    }

    private static int portOf(Socket socket)
    {
        return ((IPEndPoint)socket.LocalEndPoint).Port;
    }

    [Fact]
    public void ConnectsByHostAndByAddressFromALocalAddressAndPort()
    {
        using (Socket listener = listen(10))
        {
            // Passes the timeout to makeSocket in milliseconds.
            java.net.Socket socket = new ftp.SocketOpener("127.0.0.1", portOf(listener)).makeSocket(10000);
            Assert.Equal(portOf(listener), socket.getPort());
            socket.close();

            java.net.InetAddress loopback = java.net.InetAddress.getByName("127.0.0.1");
            int localPort;
            // Takes a port from a listener that is then closed, so it can be bound locally.
            using (Socket free = listen(1)) localPort = portOf(free);
            socket = new ftp.SocketOpener(loopback, portOf(listener), loopback, localPort).makeSocket(10000);
            Assert.Equal(localPort, socket.getLocalPort());
            socket.close();
        }
    }

    [Fact]
    public void ARefusedPortGivesTheConnectErrorNotATimeout()
    {
        Socket listener = listen(1);
        int port = portOf(listener);
        // Closing the listener makes the port refuse connections.
        listener.Close();

        java.io.IOException error = Assert.Throws<java.io.IOException>(() => new ftp.SocketOpener("127.0.0.1", port).makeSocket(10000));
        // InterruptedIOException marks a timeout, so a refusal must give the plain IOException.
        Assert.IsNotType<java.io.InterruptedIOException>(error);
    }

    [Fact]
    public void AConnectThatCannotFinishTimesOutAndTheOpenerConnectsAgainLater()
    {
        // A backlog of 0 with no Accept keeps the accept queue small.
        using (Socket listener = listen(0))
        {
            // Nothing accepts, so the accept queue fills: the first connect that does not
            // finish within a second is one whose handshake the listener drops.
            List<Socket> fillers = new List<Socket>();
            while (true)
            {
                Socket filler = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                fillers.Add(filler);
                filler.Blocking = false;
                try { filler.Connect(listener.LocalEndPoint); } catch (SocketException) { }
                // A socket becomes writable once it connects; the first that does not within one
                // second ends the loop.
                if (!filler.Poll(1000000, SelectMode.SelectWrite)) break;
            }
            ftp.SocketOpener opener = new ftp.SocketOpener("127.0.0.1", portOf(listener));

            java.io.InterruptedIOException timeout = Assert.Throws<java.io.InterruptedIOException>(() => opener.makeSocket(1000));
            // The message is the fixed timeout text.
            Assert.Equal("Operation timed out", timeout.Message);

            // Draining the queue lets the same opener connect after its timeout.
            new Thread(() => { try { while (true) listener.Accept(); } catch (Exception) { } }) { IsBackground = true }.Start();
            java.net.Socket socket = opener.makeSocket(20000);
            Assert.Equal(portOf(listener), socket.getPort());
            socket.close();
            // The fillers stay open until here so the queue stays full during the timeout check.
            foreach (Socket filler in fillers) filler.Close();
        }
    }
}
