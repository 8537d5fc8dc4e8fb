/*
 * Parses the host, the port and a long from the arguments, opens a socket through SocketOpener,
 * prints its local and remote ports, then closes it.
 */
using System;

/// <summary>
/// Opens one socket with SocketOpener: Example HOST PORT TIMEOUT_MS.
/// </summary>
public class Example
{
    public static void Main(string[] args)
    {
        try
        {
            java.net.Socket socket = new ftp.SocketOpener(args[0], int.Parse(args[1])).makeSocket(long.Parse(args[2]));
            Console.WriteLine("Connected from local port " + socket.getLocalPort() + " to remote port " + socket.getPort());
            socket.close();
        }
        catch (Exception e)
        {
            // Missing or unparsable arguments also end up here, printed as the exception type and
            // its message.
            Console.WriteLine(e.GetType().FullName + ": " + e.Message);
        }
    }
}
