// Stands in for the J# runtime (vjslib): java.net.Socket and InetAddress over System.Net. A failed
// lookup or connect is thrown as java.io.IOException.
using System.Net;
using System.Net.Sockets;

namespace java.net
{
    public class InetAddress
    {
        internal readonly IPAddress address;

        private InetAddress(IPAddress address) { this.address = address; }

        public static InetAddress getByName(string host)
        {
            try
            {
                return new InetAddress(Dns.GetHostAddresses(host)[0]);
            }
            catch (SocketException e)
            {
                // A host that does not resolve gives plain java.io.IOException in this stub,
                // whereas Java throws its subclass UnknownHostException.
                throw new java.io.IOException(e.Message);
            }
        }
    }

    public class Socket
    {
        private readonly System.Net.Sockets.Socket socket;

        public Socket(string host, int port) : this(InetAddress.getByName(host), port, null, 0) { }
        public Socket(InetAddress address, int port) : this(address, port, null, 0) { }
        public Socket(string host, int port, InetAddress localAddr, int localPort) : this(InetAddress.getByName(host), port, localAddr, localPort) { }

        public Socket(InetAddress address, int port, InetAddress localAddr, int localPort)
        {
            socket = new System.Net.Sockets.Socket(address.address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                if (localAddr != null || localPort != 0)
                {
                    socket.Bind(new IPEndPoint(localAddr != null ? localAddr.address : IPAddress.Any, localPort));
                }
                socket.Connect(new IPEndPoint(address.address, port));
            }
            catch (SocketException e)
            {
                socket.Close();
                // Java throws ConnectException, another IOException subclass, for a refused
                // connection; this stub throws plain IOException.
                throw new java.io.IOException(e.Message);
            }
        }

        public int getPort() { return ((IPEndPoint)socket.RemoteEndPoint).Port; }
        public int getLocalPort() { return ((IPEndPoint)socket.LocalEndPoint).Port; }
        public void close() { socket.Close(); }
    }
}
