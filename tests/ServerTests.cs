using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Server;
using Xunit;

namespace Tests
{
	public class ServerTests
	{
		readonly ServerForm form;
		readonly int port = Loop.FreePort();

		public ServerTests()
		{
			Loop.SetPort(typeof(ServerForm), port);
			form = new ServerForm();
			form.Show();
		}

		T Control<T>(string name) where T : Control
		{
			return (T) form.Controls[name];
		}

		TcpClient Connect()
		{
			return new TcpClient("127.0.0.1", port);
		}

		/// <summary>
		/// Reads frames until one matches.
		/// </summary>
		static bool Receives(TcpClient client, Func<double[], bool> match, int milliseconds = 3000)
		{
			BinaryReader reader = new BinaryReader(client.GetStream());
			return Loop.Until(() =>
			{
				while (client.Available >= 32)
				{
					double[] frame = { reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble() };
					if (match(frame))
						return true;
				}
				return false;
			}, milliseconds);
		}

		[Fact]
		public void Frames_follow_the_channel_boxes()
		{
			using (TcpClient client = Connect())
			{
				// square period 5: -1 in the first 2.5 seconds
				Assert.True(Receives(client, f => f[1] == 1 && f[2] >= -1 && f[2] <= 1 && f[2] != 0 && f[3] == -1));

				Control<CheckBox>("booleanBox").Checked = false;
				Control<CheckBox>("sineOnBox").Checked = false;
				Control<CheckBox>("squareOnBox").Checked = false;
				Assert.True(Receives(client, f => f[1] == 0 && f[2] == 0 && f[3] == 0));

				Control<ComboBox>("squarePeriodBox").SelectedIndex = 0;
				Control<CheckBox>("squareOnBox").Checked = true;
				Assert.True(Receives(client, f => f[3] == 1, 1500));
				Assert.True(Receives(client, f => f[3] == -1, 1500));
			}
		}

		[Fact]
		public void Pulse_is_one_for_a_second()
		{
			using (TcpClient client = Connect())
			{
				Assert.True(Receives(client, f => f[0] == 0));
				Control<Button>("pulseButton").PerformClick();
				DateTime start = DateTime.Now;
				Assert.True(Receives(client, f => f[0] == 1));
				Assert.True(Receives(client, f => f[0] == 0));
				Assert.InRange((DateTime.Now - start).TotalSeconds, 0.9, 2);
			}
		}

		[Fact]
		public void Generator_status_stops_and_resumes_frames()
		{
			using (TcpClient client = Connect())
			{
				Assert.True(Receives(client, f => true));
				Control<CheckBox>("generatorStatusBox").Checked = false;
				Loop.Pump(200);
				if (client.Available > 0)
					client.GetStream().Read(new byte[client.Available], 0, client.Available);
				Loop.Pump(300);
				Assert.Equal(0, client.Available);

				Control<CheckBox>("generatorStatusBox").Checked = true;
				Assert.True(Receives(client, f => true));
			}
		}

		[Fact]
		public void Writer_sends_each_frame_as_given_and_survives_a_late_send()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			using (TcpClient client = new TcpClient("127.0.0.1", ((IPEndPoint) listener.LocalEndpoint).Port))
			{
				Type type = typeof(ServerForm).Assembly.GetType("Server.ClientWriter");
				object writer = Activator.CreateInstance(type, listener.AcceptSocket());
				MethodInfo sendData = type.GetMethod("SendData");
				// frames sent faster than they are written must not overwrite one another
				for (int i = 0; i < 200; i++)
					sendData.Invoke(writer, new object[] { i, i, i, i });
				BinaryReader reader = new BinaryReader(client.GetStream());
				for (int i = 0; i < 200 * 4; i++)
					Assert.Equal(i / 4, reader.ReadDouble());

				// a send that comes after the writer closed itself is dropped quietly
				client.Close();
				Assert.True(Loop.Until(() =>
				{
					sendData.Invoke(writer, new object[] { 0, 0, 0, 0 });
					return (bool) type.GetProperty("Closed").GetValue(writer);
				}));
				sendData.Invoke(writer, new object[] { 0, 0, 0, 0 });
			}
			listener.Stop();
		}

		[Fact]
		public void Client_that_went_away_is_dropped()
		{
			object generator = typeof(ServerForm).GetField("generator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			ArrayList writers = (ArrayList) generator.GetType().GetField("writers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(generator);
			using (TcpClient gone = Connect())
			using (TcpClient staying = Connect())
			{
				Assert.True(Receives(gone, f => true));
				Assert.True(Receives(staying, f => true));
				Assert.Equal(2, writers.Count);

				gone.Close();
				Assert.True(Loop.Until(() => writers.Count == 1));
				Assert.True(Receives(staying, f => true));
			}
		}
	}
}
