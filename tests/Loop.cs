using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The forms share one message loop, pumped by the test's own thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	static class Loop
	{
		/// <summary>
		/// Pumps the message loop until the condition holds or the time runs out.
		/// </summary>
		public static bool Until(Func<bool> condition, int milliseconds = 5000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.ElapsedMilliseconds > milliseconds)
					return false;
				Application.DoEvents();
				Thread.Sleep(5);
			}
			return true;
		}

		public static void Pump(int milliseconds)
		{
			Until(() => false, milliseconds);
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// Sets the port a form's Main would have parsed from the command line.
		/// </summary>
		public static void SetPort(Type form, int port)
		{
			form.GetField("port", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, port);
		}
	}
}
