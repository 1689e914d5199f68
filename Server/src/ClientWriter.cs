using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Server
{
	/// <summary>
	/// Handles client TCP connection.
	/// </summary>
	class ClientWriter : TcpClient
	{
		// Keep references to networkStream, memoryStream, and writer
		// as class members to avoid repeated creation and destruction.
		NetworkStream networkStream;
		MemoryStream  memoryStream;
		BinaryWriter  writer;
		
		// The TCP connection is closed from two different threads; the 
		// networkStream reader thread and the UI updating thread. Need a
		// threadsafe flag to identify when connection is closed.
		bool closed;

		// The remote end point is kept, because a closed socket can no longer report it.
		EndPoint remoteEndPoint;

		/// <summary>
		/// Creates an object to forward data to a single client.
		/// </summary>
		/// <param name="s">The network socket connection.</param>
		public ClientWriter(Socket s) 
		{
			memoryStream = new MemoryStream();
			writer       = new BinaryWriter(memoryStream);
			// Attaching the accepted socket makes GetStream usable; the stream must be obtained
			// after this assignment.
			this.Client  = s;
			remoteEndPoint = s.RemoteEndPoint;
			
			Console.WriteLine("Client {0} Connected", s.RemoteEndPoint);
			
			networkStream = GetStream();
		}

		/// <summary>
		/// Gets whether the network connection is closed.
		/// </summary>
		public bool Closed
		{
			get
			{
				return closed;
			}
		}

		/// <summary>
		/// Sends four floating point values to client, as double-precision floats.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <param name="value3">Third value.</param>
		/// <param name="value4">Fourth value.</param>
		public void SendData(double value1, double value2, double value3, double value4)
		{
			// Rewind to the start so each frame overwrites the previous one; the frame is always
			// 32 bytes, four 8-byte doubles.
			writer.Seek(0, SeekOrigin.Begin);
			writer.Write(value1);
			writer.Write(value2);
			writer.Write(value3);
			writer.Write(value4);
			writer.Flush();

			WriteBuffer();
		}

		/// <summary>
		/// Asynchronously writes current stream buffer to client.
		/// </summary>
		private void WriteBuffer()
		{			
			// set 'handled' to true if event is to be considered handled
			bool handled = false;
			// ToArray copies the frame, so the next SendData can rewind the stream while this
			// write is still pending; the copy holds exactly the first Position bytes.
			byte[] buffer = memoryStream.ToArray();

			try
			{
				// write asynchronously to client
				networkStream.BeginWrite(buffer, 0, (int) memoryStream.Position, new AsyncCallback(OnWrite), null);

				// set handled flag to tell finally block the method was successful.
				handled = true;
			}
	
			catch(Exception ex)
			{
				// trap, log exception and continue
				WriteException(ex);
			}

			finally
			{
				// if not handled, the client is no longer responding. Close the stream.
				if(!handled)
					DoClose();
			}
		}

		/// <summary>
		/// Completes the async write.
		/// </summary>
		/// <param name="ar"></param>
		private void OnWrite(IAsyncResult ar)
		{
			// set 'handled' to true if event is to be considered handled
			bool handled = false;

			// EndWrite runs on a thread-pool thread, not the UI thread, so DoClose can be reached
			// from either thread.
			try
			{
				// complete write
				networkStream.EndWrite(ar);

				// set handled flag to tell finally block the method was successful.
				handled = true;
			}
			catch(Exception ex)
			{
				// trap, log exception and continue
				WriteException(ex);
			}
			finally
			{
				// if not handled the client is no longer responding. Close the stream.
				if(!handled)
					DoClose();
			}		
		}

		/// <summary>
		/// Handles write errors.
		/// </summary>
		/// <param name="e">The exception thrown.</param>
		private void WriteException(Exception e) 
		{
			// The kept end point is logged, so logging after Close does not fail.
			Console.WriteLine("Exception {0} from client {1}", 
				e.Message, remoteEndPoint);
		}

		/// <summary>
		/// Closes client connection.
		/// </summary>
		private void DoClose()
		{
			// prevent multiple simultaneous calls to close connection stream; the flag is
			// tested and set under one lock so only one thread closes
			lock(this)
			{
				if(closed)
					return;
				closed = true;
			}
			
			// log disconnection to server
			Console.WriteLine("Client {0} Disconnected", remoteEndPoint);
				
			// close the TCP connection
			try
			{
				// Closing the TcpClient first releases the socket; a SocketException here is
				// ignored so the stream close still runs.
				Close();			
			}
			catch(SocketException) {}	
			
			// close the network stream
			networkStream.Close();		
		}
	}
}
