using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

namespace Client
{
	// 'event' delegates; these are called on the GUI thread to update the client GUI
	public delegate void DataReceivedHandler(double value1, double value2, double value3, double value4);
	public delegate void DisconnectedHandler();

	/// <summary>
	/// This class is responsible for the client network communication. It reads 
	/// asynchronously from the network and it signals the GUI thread to update the controls.
	/// </summary>
	public class ClientReader
	{		
		public event DataReceivedHandler DataReceived;
		public event DisconnectedHandler Disconnected;
		
		/// <summary>
		/// Constructs a new ClientReader that connects to the specified node and port.
		/// </summary>
		/// <param name="form">The form on which the GUI controls reside.</param>
		/// <param name="node">The node (IP address or host name) to connect to.</param>
		/// <param name="port">The port number to connect to on that node.</param>
		public ClientReader(Form form, string node, int port)
		{
			// 32 bytes hold exactly one set of four 8-byte doubles. The reader wraps the same
			// array, so what BeginRead writes is what ReadDouble sees, in little-endian order.
			buffer = new byte [32];
			reader = new BinaryReader(new MemoryStream(buffer));
			
			this.node = node;
			this.port = port;

			this.form = form;
		}	
        
		/// <returns>True if the connection was successful and false otherwise.</returns>
		public bool Start()
		{
			client = new TcpClient();
			try
			{
				client.Connect(node, port);
			}
			catch(SocketException)
			{				
				return false;
			}

			networkStream = client.GetStream();			
			received = 0;
			// Only a SocketException from Connect counts as failure. Once connected, reading
			// continues in callbacks until the server closes.
			networkStream.BeginRead(buffer, 0, buffer.Length, new AsyncCallback(OnRead), null);
			return true;
		}
	     
		/// <summary>
		/// This method is called by the TCP/IP stack when data arrives on the network stream.
		/// </summary>
		/// <param name="ar">State object holding information about the operation.</param>
		private void OnRead(IAsyncResult ar)
		{	
			int bytesRead = 0;
			try
			{
				// bytesRead stays 0 if EndRead throws, so a failed read also ends in the
				// disconnect path of the finally block.
				bytesRead = networkStream.EndRead(ar);
				if (bytesRead == 0)
				{
					return;
				}
				// wait until a complete set of values has arrived
				received += bytesRead;
				// A set may arrive in pieces. After 20 bytes, for example, the next read asks for
				// 12 more at offset 20.
				if (received < buffer.Length)
				{
					return;
				}
				// Reset before decoding so the next BeginRead starts a new set at offset 0.
				received = 0;
				reader.BaseStream.Seek(0, SeekOrigin.Begin);
				double value1 = reader.ReadDouble();
				double value2 = reader.ReadDouble();
				double value3 = reader.ReadDouble();
				double value4 = reader.ReadDouble();
				
				// this call will cause the GUI to update
				form.Invoke(DataReceived, new object[] {value1, value2, value3, value4});					
			}
			catch(Exception x)
			{
				Console.WriteLine("Exception {0}", x.Message);
			}
			finally
			{
				// if no bytes were read, then we need to close the connection
				if (bytesRead == 0)
				{
					Console.WriteLine("Disconnected");
					client.Close();
					form.Invoke(Disconnected, null);
				}
				else
				{
					// ask for more data
					networkStream.BeginRead(buffer, received, buffer.Length - received, new AsyncCallback(OnRead), null);
				}
			}
		}		
		
		private TcpClient client;
		private NetworkStream networkStream;
		private byte[] buffer;
		private int received;
		private BinaryReader reader;
		private string node;
		private int port;
		private Form form;		
	}
}
