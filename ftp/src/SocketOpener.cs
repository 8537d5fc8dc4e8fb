using System;
using System.Runtime.CompilerServices;

namespace ftp
{
	using com.ms.vjsharp.cor;

	/// <summary> A utility class that encapsulates an execution framework
	/// for opening sockets.
	/// 
	/// The execution framework supplied by this version of the class
	/// creates a thread to actually open the socket.  The 'opener'
	/// then waits a specified time for the thread to finish.  If the
	/// thread manages to open the socket in time, then everything works
	/// fine.  If the timer expires before the thread returns, then the
	/// connection attempt is aborted and an InterruptedIOException is
	/// thrown.
	/// 
	/// Almost all of the code in this class is boilerplate intended to handle
	/// all of the possible cases for socket creation:
	/// 
	/// host/port (host may be a string or an InetAddress object)
	/// host/port/localaddr/localport (host is a string or an InetAddress)
	///   localaddr must, of course, be an InetAddress
	/// InetAddress/port
	/// InetAddress/port/localaddr/localport
	/// 
	/// Note that no security checks are made here.  The underlying code that
	/// creates the Socket connection will do all of the appropriate security
	/// checking.
	/// 
	/// </summary>
	/// <seealso cref="java.net.Socket">
	/// </seealso>
	/// <seealso cref="java.net.InetAddress">
	/// </seealso>
	/// <seealso cref="java.io.InterruptedIOException">
	/// </seealso>
	public   class SocketOpener
	{
		[JavaFlags(0)]
		public SocketFactory socketFactory;

		//the socket that we want to open;
		[JavaFlags(0)]
		public java.net.Socket socket;

		//so that we know whether an exception occurred
		[JavaFlags(0)]
		public java.io.IOException ioexception;

		/// <summary> Create a SocketOpener that will try to create a Socket to the host at 
		/// the specified port
		/// 
		/// </summary>
		/// <param name="host">Hostname at which to make Socket connection
		/// </param>
		/// <param name="port">Port number @ host to connect to
		/// </param>
		public SocketOpener(System.String host, System.Int32 port)
		{
			// The factory is fixed once here and reused by every makeSocket call, so the same
			// opener can be asked again after a failure.
			this.socketFactory = new HostPortFactory(this, host, port);
		}

		/// <summary> Create a SocketOpener that will try to create a Socket to the InetAddress
		/// at the specified port
		/// 
		/// </summary>
		/// <param name="address">Address at which to make Socket connection
		/// </param>
		/// <param name="port">Port number @ host to connect to
		/// </param>
		public SocketOpener(java.net.InetAddress address, System.Int32 port)
		{
			// Same as the host form, but no name lookup happens when connecting.
			this.socketFactory = new AddressPortFactory(this, address, port);
		}


		/// <summary> Create a SocketOpener that will try to create a Socket to the host at 
		/// the specified port using the specified Sockets' local address and port
		/// 
		/// </summary>
		/// <param name="host">Hostname to which to make Socket connection
		/// </param>
		/// <param name="port">Port number @ host to connect to
		/// </param>
		/// <param name="localAddr">Address from which to connect to host
		/// </param>
		/// <param name="localPort">Port on local host from which to make Socket connection
		/// </param>
		public SocketOpener(System.String host, System.Int32 port, java.net.InetAddress localAddr, System.Int32 localPort)
		{
			// The local address and port are kept as given and only used when the socket is made.
			this.socketFactory = new HostPortLocalFactory(this, host, port, localAddr, localPort);
		}


		/// <summary> Create a SocketOpener that will try to create a Socket to the InetAddress
		/// at the specified port using the specified Sockets' local address and port
		/// 
		/// </summary>
		/// <param name="address">Address to which to make Socket connection
		/// </param>
		/// <param name="port">Port number @ host to connect to
		/// </param>
		/// <param name="localAddr">Address from which to connect to host
		/// </param>
		/// <param name="localPort">Port on local host from which to make Socket connection
		/// </param>
		public SocketOpener(java.net.InetAddress address, System.Int32 port, java.net.InetAddress localAddr, System.Int32 localPort)
		{
			// Both remote and local addresses are already resolved objects.
			this.socketFactory = new AddressPortLocalFactory(this, address, port, localAddr, localPort);
		}

		/// <summary> Creates the Socket. Waits <timeout> milliseconds
		/// for the Socket to be created, after which point it gives
		/// up.  If the Thread that is used to create the Socket manages
		/// to return in time, then everything works fine.  If not, then
		/// an InterruptedIOException is thrown and the routines that
		/// want to open a Socket have to try some other implementation
		/// 
		/// </summary>
		/// <param name="timeout">time in milliseconds for which we wait to open a socket
		/// </param>
		/// <returns> A Socket
		/// </returns>
		/// <exception cref="java.io.IOException">If the timeout expires and we do not create a Socket
		/// </exception>
		[MethodImpl(MethodImplOptions.Synchronized), JavaThrownExceptions("1;java/io/IOException;")]
		public virtual java.net.Socket makeSocket(long timeout)
		{
			// Clear both results first so a socket or error left by an earlier call is never
			// reported again; the method is synchronized because these fields are shared by every
			// call on this opener.
			socket = null;
			ioexception = null;

			java.lang.Thread worker = new MakeSocketThread(this);


			worker.setName("MakeSocketThread");
			// As a daemon, a worker still blocked in a connect does not keep the process alive
			// after everything else ends.
			worker.setDaemon(true);
			worker.start();

			// An interrupt while waiting is swallowed and execution falls through to the checks
			// below, so it usually surfaces as the timeout error.
			try
			{
				// Waits at most timeout milliseconds; under Java's join, a timeout of 0 waits
				// until the worker finishes.
				worker.join(timeout);
			}
			catch (java.lang.InterruptedException)
			{
			}
			// The worker is stopped whether or not it finished; for a worker that already returned
			// this has no effect.
			worker.stop();

			// The worker sets at most one of the two fields, so a connection error is passed on
			// unchanged ahead of any timeout report.
			if (ioexception != null)
				throw ioexception;
			// Neither field set means the worker did not finish within the timeout, or ended on
			// something other than an IOException.
			if (socket == null)
			{
				throw new java.io.InterruptedIOException("Operation timed out");
			}
			return socket;
		}

		/// <summary> An interface to a Socket creator.
		/// 
		/// </summary>
		[JavaFlags(1544), JavaInterface]
			public interface SocketFactory
		{
			/// <summary>
			/// Called on the worker thread and may block for as long as the connect takes.
			/// </summary>
			[JavaThrownExceptions("1;java/io/IOException;")]
			java.net.Socket makeSocket();
		}

		/// <summary>
		/// Each factory only holds its arguments; nothing is checked or connected until makeSocket
		/// runs on the worker.
		/// </summary>
		[JavaFlags(32), InnerAttribute, JavaInterfaces("1;ftp/SocketOpener+SocketFactory;")]
		public  class HostPortFactory : SocketFactory
		{

			/// <summary>
			/// Kept as given; makeSocket here does not use it.
			/// </summary>
			private SocketOpener f_SocketOpener;

			[JavaFlags(16)]
			public readonly System.String host;

			[JavaFlags(16)]
			public readonly System.Int32 port;

			[JavaThrownExceptions("1;java/io/IOException;")]
			public virtual java.net.Socket makeSocket()
			{
				// Given a name, the socket resolves the host itself, so the lookup happens on the
				// worker and counts against the timeout.
				return new java.net.Socket(host, port);
			}

			public HostPortFactory(SocketOpener enclosing_instance, System.String host, System.Int32 port)
			{
				this.f_SocketOpener = enclosing_instance;
				this.host = host;
				this.port = port;
			}
		}

		[JavaFlags(32), InnerAttribute, JavaInterfaces("1;ftp/SocketOpener+SocketFactory;")]
			public  class AddressPortFactory : SocketFactory
		{

			private SocketOpener f_SocketOpener;

			[JavaFlags(16)]
			public readonly java.net.InetAddress address;

			[JavaFlags(16)]
			public readonly System.Int32 port;

			[JavaThrownExceptions("1;java/io/IOException;")]
			public virtual java.net.Socket makeSocket()
			{
				// The address is already resolved, so only the connect itself is timed.
				return new java.net.Socket(address, port);
			}

			public AddressPortFactory(SocketOpener enclosing_instance, java.net.InetAddress address, System.Int32 port)
			{
				this.f_SocketOpener = enclosing_instance;
				this.address = address;
				this.port = port;
			}
		}

		[JavaFlags(32), InnerAttribute, JavaInterfaces("1;ftp/SocketOpener+SocketFactory;")]
			public  class HostPortLocalFactory : SocketFactory
		{

			private SocketOpener f_SocketOpener;

			[JavaFlags(16)]
			public readonly System.String host;

			[JavaFlags(16)]
			public readonly java.net.InetAddress localAddr;

			[JavaFlags(16)]
			public readonly System.Int32 localPort;

			[JavaFlags(16)]
			public readonly System.Int32 port;

			[JavaThrownExceptions("1;java/io/IOException;")]
			public virtual java.net.Socket makeSocket()
			{
				// Binds to localAddr and localPort before connecting; the host name is still
				// resolved on the worker.
				return new java.net.Socket(host, port, localAddr, localPort);
			}

			public HostPortLocalFactory(SocketOpener enclosing_instance, System.String host, System.Int32 port, java.net.InetAddress localAddr, System.Int32 localPort)
			{
				this.f_SocketOpener = enclosing_instance;
				this.host = host;
				this.port = port;
				this.localAddr = localAddr;
				this.localPort = localPort;
			}
		}

		[JavaFlags(32), InnerAttribute, JavaInterfaces("1;ftp/SocketOpener+SocketFactory;")]
			public  class AddressPortLocalFactory : SocketFactory
		{

			private SocketOpener f_SocketOpener;

			[JavaFlags(16)]
			public readonly java.net.InetAddress address;

			[JavaFlags(16)]
			public readonly java.net.InetAddress localAddr;

			[JavaFlags(16)]
			public readonly System.Int32 localPort;

			[JavaFlags(16)]
			public readonly System.Int32 port;

			[JavaThrownExceptions("1;java/io/IOException;")]
			public virtual java.net.Socket makeSocket()
			{
				// Binds to localAddr and localPort before connecting to the already resolved
				// address.
				return new java.net.Socket(address, port, localAddr, localPort);
			}

			public AddressPortLocalFactory(SocketOpener enclosing_instance, java.net.InetAddress address, System.Int32 port, java.net.InetAddress localAddr, System.Int32 localPort)
			{
				this.f_SocketOpener = enclosing_instance;
				this.address = address;
				this.port = port;
				this.localAddr = localAddr;
				this.localPort = localPort;
			}
		}

		/// <summary>
		/// Worker that makes one connection attempt through the opener's factory and then ends; one
		/// is created for each makeSocket call.
		/// </summary>
		[JavaFlags(32), InnerAttribute]
			public  class MakeSocketThread : java.lang.Thread
		{

			private SocketOpener f_SocketOpener;
			public override void  run()
			{
				try
				{
					// Runs on the worker thread; the result is handed back only through the
					// opener's fields, which makeSocket reads after join.
					f_SocketOpener.socket = f_SocketOpener.socketFactory.makeSocket();
				}
				catch (java.io.IOException e)
				{
					// Only IOException is captured here; any other exception ends the worker with
					// both fields still null, which the caller reports as a timeout.
					f_SocketOpener.ioexception = e;
				}
			}

			public MakeSocketThread(SocketOpener enclosing_instance)
			{
				this.f_SocketOpener = enclosing_instance;
			}
		}
	}
}
