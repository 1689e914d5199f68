using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Client;
using Client.UI;
using Prodige.Drawing;
using Xunit;

namespace Tests
{
	public class ClientTests
	{
		static byte[] Frame(double value1, double value2, double value3, double value4)
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(value1);
			writer.Write(value2);
			writer.Write(value3);
			writer.Write(value4);
			return stream.ToArray();
		}

		static float BarWidth(HorizontalGauge gauge)
		{
			return gauge.Elements[1].Width;
		}

		[Fact]
		public void Form_shows_a_frame_that_arrives_in_pieces()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			typeof(ClientForm).GetField("node", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "127.0.0.1");
			Loop.SetPort(typeof(ClientForm), ((IPEndPoint) listener.LocalEndpoint).Port);
			ClientForm form = new ClientForm();
			form.Show();
			DataDisplay display = (DataDisplay) ((Canvas) form.Controls[0]).Picture;
			LED led1 = display.Elements.OfType<LED>().Last();
			HorizontalGauge gauge3 = display.Elements.OfType<HorizontalGauge>().First();
			float fullWidth = BarWidth(gauge3);

			using (Socket server = listener.AcceptSocket())
			{
				byte[] frame = Frame(1, 0, 0, -1);
				server.Send(frame, 0, 20, SocketFlags.None);
				Loop.Pump(100);
				Assert.False(led1.On);
				server.Send(frame, 20, 12, SocketFlags.None);
				Assert.True(Loop.Until(() => led1.On));
				Assert.Equal(fullWidth / 2, BarWidth(gauge3), 3);
			}
			Loop.Pump(200);
			form.Close();
			listener.Stop();
		}

		[Fact]
		public void Reader_reports_disconnect_and_refused_connection()
		{
			Form form = new Form();
			// Invoke needs the form's handle.
			IntPtr handle = form.Handle;
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			ClientReader reader = new ClientReader(form, "127.0.0.1", port);
			bool disconnected = false;
			reader.Disconnected += delegate { disconnected = true; };

			Assert.True(reader.Start());
			listener.AcceptSocket().Close();
			Assert.True(Loop.Until(() => disconnected));

			listener.Stop();
			Assert.False(new ClientReader(form, "127.0.0.1", port).Start());
			form.Dispose();
		}

		[Fact]
		public void Leds_light_only_above_zero()
		{
			DataDisplay display = new DataDisplay();
			LED led2 = display.Elements.OfType<LED>().First();
			LED led1 = display.Elements.OfType<LED>().Last();

			display.Value1 = 0.5;
			display.Value2 = 1;
			Assert.True(led1.On && led2.On);
			Assert.Equal("OnGreen", led1.Elements[1].Style);
			Assert.Equal("OnRed", led2.Elements[1].Style);
			Assert.True(led1.Elements[0].Visible);

			foreach (double value in new[] { 0, -1, double.NaN })
			{
				display.Value1 = value;
				Assert.False(led1.On);
				Assert.Equal("OffGreen", led1.Elements[1].Style);
				Assert.False(led1.Elements[0].Visible);
			}
		}

		[Fact]
		public void Gauge_bar_follows_value_and_stays_inside_border()
		{
			HorizontalGauge gauge = new HorizontalGauge();
			gauge.Value = 0.25F;
			Assert.Equal(24, BarWidth(gauge), 3);
			gauge.Value = 2;
			Assert.Equal(96, BarWidth(gauge), 3);
			gauge.Value = -1;
			Assert.Equal(1, BarWidth(gauge), 3);

			gauge.Value = 1;
			foreach (FSize size in new[] { new FSize(200, 40), new FSize(10, 10) })
			{
				gauge.Size = size;
				gauge.Location = new Vector(50, 60);
				FRectangle border = gauge.Elements[0].Bounds;
				FRectangle bar = gauge.Elements[1].Bounds;
				Assert.Equal(new FRectangle(50, 60, Math.Max(size.Width, 28), Math.Max(size.Height, 28)), border);
				Assert.Equal(new FRectangle(54, 64, border.Width - 8, border.Height - 8), bar);
			}
		}
	}
}
