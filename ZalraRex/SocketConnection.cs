/*
 * Runs a TCP client on top of ByteStreamConnection that frames text messages with the
 * EndOfTransmission marker. Call Init first, then Connect, which waits up to one second and posts
 * the first asynchronous receive. Each receive callback decodes UTF-8, appends the text to the
 * shared receive buffer under a lock, passes every complete message to OnDataReceived, and then
 * posts the next receive. Send writes the data plus the marker synchronously. A failed Connect and
 * Disconnect both close the socket, so Init is needed again before reconnecting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;

namespace ZalraRex
{
	public class SocketConnection : ByteStreamConnection
	{
		#region Member Variables
		Socket			_socket;
		string			_ipAddress;
		int				_port;
		/// <summary>
		/// Decoder state carries over between callbacks, which works because the code keeps only
		/// one receive outstanding at a time.
		/// </summary>
		Decoder			_decoder;
		#endregion

		#region Constructor
		public SocketConnection(string Name, string EOT)
			: base(Name, EOT)
		{
		}
		#endregion

		#region Data Handling Methods
		public void Init(string IPAddress, int Port)
		{
			try
			{
				_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				// These timeouts apply to synchronous calls such as Send; the BeginReceive loop
				// waits without a limit.
				_socket.ReceiveTimeout = 1000;
				_socket.SendTimeout = 1000;
				_socket.NoDelay = true;
				_port = Port;
				_ipAddress = IPAddress;
				// Keeps a character split across two receives whole.
				_decoder = Encoding.UTF8.GetDecoder();
			}
			catch (Exception ex)
			{
				// If creating the socket throws, the address and port are not stored yet, so the
				// message shows earlier values or null and 0.
				new TraceEntry(string.Format("Error Initializing Socket {0} Port {1}:{2}", _ipAddress, _port, ex.Message), TraceLevel.Error, Name);

				throw ex;
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. Each call handles every marker in the buffer, then posts
		/// the next receive.
		/// </summary>
		private void _socket_ReceiveAsyncCallback(IAsyncResult ar)
		{
            string message;
			try
			{
				// If the socket is no longer connected, the method returns without posting a
				// receive, which ends the read loop without clearing _isConnected.
				if ( _socket.Connected )
				{
                    // get connection info from the state object
                    StateObject so = (StateObject)ar.AsyncState;
                    if ( so != null )
                    {
                        // get data
                        SocketError socketError;
                        // Using the out SocketError overload means socket errors come back as a
                        // code here and do not throw.
                        int receiveByteCount = _socket.EndReceive(ar, out socketError);
                        // The decoder can hold back the trailing bytes of a split multibyte
                        // character. For example, 3 bytes made of "A" plus the first two bytes of
                        // a 3-byte character yield 1 char now, and the held bytes are completed on
                        // the next receive.
                        char[] receiveChars = new char[_decoder.GetCharCount(so.Buffer, 0, receiveByteCount)];
                        _decoder.GetChars(so.Buffer, 0, receiveByteCount, receiveChars, 0);
                        string receiveData = new string(receiveChars);
                        new TraceEntry("Read Data: " + receiveData, TraceLevel.Verbose, Name);

                        // On zero bytes or an error no new receive is posted, so reading stops
                        // and the connection is marked closed.
                        if ( receiveByteCount > 0 && socketError == SocketError.Success )
                        {
                            // append to rcv buffer
                            lock (_recievedBuffer)
                            {
                                _recievedBuffer.Append(receiveData);

                                // check for end of transmission
                                while ( _recievedBuffer.ToString().Contains(EndOfTransmission))
                                {
                                    // get substring of data
                                    new TraceEntry("End Of Transmission Found - Calling OnDataReceived", TraceLevel.Info, Name);
                                    // Takes the text before the first marker; it is empty if the
                                    // buffer begins with the marker. With marker "#", the buffer
                                    // "A#B#C" gives "A" and then "B", and "C" stays in the buffer.
                                    message = _recievedBuffer.ToString(0, _recievedBuffer.ToString().IndexOf(EndOfTransmission));
                                    // Removes the message together with its marker, so the next
                                    // loop pass searches the remaining text.
                                    _recievedBuffer.Remove(0, _recievedBuffer.ToString().IndexOf(EndOfTransmission) + EndOfTransmission.Length);

                                    // The handler runs on the callback thread while the lock is
                                    // held; other threads that lock _recievedBuffer wait until it
                                    // returns.
                                    OnDataReceived(message);
                                }
                                if ( _recievedBuffer.Length > 0 )
                                {
                                    new TraceEntry("End Of Transmission Not Found", TraceLevel.Info, Name);
                                }
                            }

                            StateObject nso = new StateObject();
                            // Each receive gets a fresh StateObject. Every buffer has the same
                            // 8191 bytes, so so.Buffer.Length matches nso.Buffer.
                            _socket.BeginReceive(nso.Buffer, 0, so.Buffer.Length, SocketFlags.None, new AsyncCallback(_socket_ReceiveAsyncCallback), nso);
                        }
                        else
                        {
                            new TraceEntry(string.Format("Read Error - BytesRead: {0} ErrorCode: {1}", receiveByteCount, socketError), TraceLevel.Error, Name);
                            // Only the flag changes here; the socket stays open until Disconnect
                            // or Init.
                            _isConnected = false;
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// This also covers EndReceive on a socket that was closed while a receive was
				// pending; the loop stops and the connection is marked down.
				new TraceEntry(string.Format("Error Reading Socket {0} Port {1}:{2}", _ipAddress, _port, ex.Message), TraceLevel.Error, Name);
				_isConnected = false;
			}
		}

		public override void Send(string Data)
		{
			try
			{
				ClearInputBuffer();

				int sentByteCount = 0;

				new TraceEntry("Sending Data: " + Data, TraceLevel.Verbose, Name);
				// The byte count can be larger than the character count for non-ASCII text, so the
				// check below compares bytes.
				byte[] buffer = Encoding.UTF8.GetBytes(Data + _endOfTransmission);
				sentByteCount = _socket.Send(buffer);
				// A short send is treated as a failure and is not retried.
				if ( sentByteCount != buffer.Length )
				{
					new TraceEntry( string.Format("Error Writing to Socket {0} Port {1}: BytesSent: {2} BufferLength: {3}", _ipAddress, _port, sentByteCount, buffer.Length), TraceLevel.Error, Name);
					throw new Exception("Socket Send Error");
				}
			}
			catch (Exception ex)
			{
				new TraceEntry(string.Format("Error Writing to Socket {0} Port {1}:{2}", _ipAddress, _port, ex.Message), TraceLevel.Error, Name);

				throw ex;
			}
		}
		#endregion

		#region Socket Connection Methods
		public override bool Connect()
		{
			try
			{
                IAsyncResult aResult = _socket.BeginConnect(_ipAddress, _port, null, null);
				if ( aResult != null )
				{
					// Waits at most 1000 ms for the connect to complete.
					bool success = aResult.AsyncWaitHandle.WaitOne( 1000, false );
					if (success)
					{
						// A refused connect also signals the handle; EndConnect throws for it.
						_socket.EndConnect( aResult );
						// setup read callback
						StateObject so = new StateObject();
						_socket.BeginReceive(so.Buffer, 0, so.Buffer.Length, SocketFlags.None, new AsyncCallback(_socket_ReceiveAsyncCallback), so);
						_isConnected = true;
					}
					else
					{
						// close the socket, which ends the pending connect
						// Closing here means Init is needed before another Connect attempt.
						_socket.Close();
						_isConnected = false;
						new TraceEntry(string.Format("Timeout Connecting Socket {0} Port {1}", _ipAddress, _port), TraceLevel.Error, Name);
						throw new Exception(string.Format("Timeout Connecting Socket {0} Port {1}", _ipAddress, _port));
					}
				}
				else
				{
					_socket.Close();
					_isConnected = false;
					new TraceEntry(string.Format("Cannot Connect To Socket {0} Port {1}", _ipAddress, _port), TraceLevel.Error, Name);
					throw new Exception(string.Format("Cannot Connect To Socket {0} Port {1}", _ipAddress, _port));
				}

				_isConnected = true;
			}
			catch (Exception ex)
			{
				new TraceEntry(string.Format("Error Connecting Socket {0} Port {1}:{2}", _ipAddress, _port, ex.Message), TraceLevel.Error, Name);
				_socket.Close();
				_isConnected = false;

				throw ex;
			}

			// On success this returns true; every failure path throws and does not return false.
			return _isConnected;
		}

		public override void Disconnect()
		{
			try
			{
				// Shutdown throws on a socket that is not connected; the catch still closes it and
				// clears the flag.
				_socket.Shutdown(SocketShutdown.Both);
				_socket.Close();
				_isConnected = false;
			}
			catch (Exception ex)
			{
				new TraceEntry(string.Format("Error Disconnecting Socket {0} Port {1}:{2}", _ipAddress, _port, ex.Message), TraceLevel.Error, Name);
				_socket.Close();
				_isConnected = false;
			}
		}
		#endregion

		#region Properties
		public override string ConnectionName
		{
			// Before Init this yields ":0", because the address is null and the port is 0.
			get { return _ipAddress + ":" + _port.ToString(); }
		}
		#endregion

		// State object for receiving data from remote device.
        private class StateObject
        {
            // Client socket.
            public Socket WorkSocket = null;
            // Size of receive buffer.
            public const int BUFFER_SIZE = 8192;
            // Receive buffer.
            public byte[] Buffer = new byte[BUFFER_SIZE - 1];
        }
	}
}
