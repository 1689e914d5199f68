using System;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Collections;

namespace Server
{
	/// <summary>
	/// Generates four signals that are updated on a timer at a regular interval.
	/// Signals are sent to attached clients. Client connections are accepted during
	/// the timer tick, which creates new ClientWriter objects to transmit data
	/// to specified clients. Metrics for the 4 data streams are updated during
	/// the timer tick.
	/// </summary>
	class SignalGenerator
	{		
		/// <summary>
		/// Updates signal values whenever a Timer tick occurs.
		/// </summary>
		private Timer		timer;

		/// <summary>
		/// A TCPListener waits for connections and passes them off
		/// to ClientWriter objects for transmission. There may be 0, 1, or,
		/// many clients connected simultaneously.
		/// </summary>
		private TcpListener listener;

		/// <summary>
		/// The ArrayList management transmission to clients.
		/// </summary>
		private ArrayList   writers;
      
		/// <summary>
		/// Indicates whether pulse data is currently pulsing.
		/// </summary>
		private bool		pulseOn;

		/// <summary>
		/// Indicates whether the generator is enabled (supplies data) or not.
		/// </summary>
		private bool		enabled;
      
		/// <summary>
		/// The time pulse data should begin transmission.
		/// </summary>
		private DateTime    pulseStart;
         
		/// <summary>
		/// The time signal generation began.
		/// </summary>
		private DateTime	startTime;
      
		/// <summary>
		/// A boolean value that indicates whether to generate 
		/// a boolean signal.
		/// </summary>
		public bool BooleanOn = true;
      
		/// <summary>
		/// A boolean value that indicates whether to generate 
		/// a sine signal.
		/// </summary>
		public bool SineOn = true;
      
		/// <summary>
		/// A boolean value that indicates whether to generate
		/// a square signal.
		/// </summary>
		public bool SquareOn = true;
      
		/// <summary>
		/// The period of the sine signal.
		/// </summary>
		// values are measured in seconds
		public double SinePeriod = 5;
      
		/// <summary>
		/// The period of the square signal.
		/// </summary>
		// values are measured in seconds
		public double SquarePeriod = 5;

		/// <summary>
		/// Supplies current pulse data.
		/// </summary>
		double pulseValue;
		/// <summary>
		/// Supplies current boolean data.
		/// </summary>
		double booleanValue;
		/// <summary>
		/// Supplies current sine data.
		/// </summary>
		double sineValue;
		/// <summary>
		/// Supplies current square data.
		/// </summary>
		double squareValue;

		/// <summary>
		/// A const value for a multiple of 2 * pi.
		/// </summary>
		protected const double TwoPI = 2 * Math.PI;

		/// <summary>
		/// The constructor for the generator object.
		/// </summary>
		/// <param name="port">The port to listen on.</param>
		public SignalGenerator(int port)
		{
			// IPAddress.Any accepts connections on every local interface.
			listener       = new TcpListener(IPAddress.Any, port);
			writers        = new ArrayList();
			timer          = new Timer();
			// A Windows Forms timer ticks on the UI thread, so field reads and UI-set fields need
			// no locking; 30 ms is about 33 frames per second.
			timer.Interval = 30;
			// The timer stays off until Start, so no ticks touch the listener before it listens.
			timer.Enabled  = false;
			timer.Tick    += new EventHandler(TimerTick);
		}

		/// <summary>
		/// Gets or sets whether or not the generator is enabled.
		/// </summary>
		public bool Enabled
		{
			set
			{
				enabled = value;
			}
			get
			{
				return enabled;
			}
		}

		/// <summary>
		/// Starts transmission of pulse data.
		/// </summary>
		public void SendPulse()
		{
			// Pressing again while a pulse is on restarts its one-second window.
			pulseStart = DateTime.Now;
			pulseOn    = true;
		}

		/// <summary>
		/// Starts the listener and timer.
		/// </summary>
		public void Start()
		{
			listener.Start();
			enabled    = true;
			startTime  = DateTime.Now;
			timer.Enabled = true;
		}
		
		/// <summary>
		/// This method updates the values of each data stream. It also accepts incoming
		/// client connections and creates ClientWriter objects to transmit data to clients.
		/// Writers are stored in an array list. The timer tick handles sending data via
		/// the ClientWriters. Dead connections are handled here as well, so the array list
		/// dynamically reflects the number of connections that are live. A closed client
		/// may be noticed by a connection close error when sending data, or sneaky connection
		/// failures, which go without error. If we want to notice silently closed connection
		/// failures, we'll have to poll connections.
		/// </summary>
		/// <param name="sender">Event originator.</param>
		/// <param name="e">Event args.</param>
		private void TimerTick(object sender, EventArgs e)
		{
			// accept new client connections
			while(listener.Pending())
			{				
				// Pending is checked first so AcceptSocket never blocks the UI thread.
				Socket socket = listener.AcceptSocket();								
				writers.Add(new ClientWriter(socket));
			} 
			// update data values
			UpdateData();
			// send data via ClientWriter objects. Handle dropped connections.
			// using indexes allows us to remove writers as we iterate, as opposed
			// to a foreach, which would throw exceptions about written state of
			// the array list.
			for(int i = writers.Count -1; i >= 0; i--)
			{
				// Iterating backwards keeps the indexes of unvisited writers valid when one is
				// removed.
				ClientWriter writer = (ClientWriter) writers[i];

				// if we detect closed connection, remove the writer from our list of
				// writers and don't send data to client.
				if(writer.Closed)
				{
					// A writer closed during this tick's send is removed on the next tick.
					writers.Remove(writer);
				}
					// send data if connection's OK.
				else if(enabled)
				{
					// Every client receives the same four values computed once per tick.
					writer.SendData(pulseValue, booleanValue, 
						sineValue, squareValue); 
				}
			}			
		}

		/// <summary>
		/// Updates value of each signal data source.
		/// </summary>
		private void UpdateData()
		{
			// don't update if generator's disabled
			if(!enabled)
				return;

			// One timestamp is shared by all channels so they describe the same instant.
			DateTime now = DateTime.Now;

			// is the pulse is on? 
			if(pulseOn)
			{
				// The pulse stays 1 on the tick that reaches one second, then drops to 0 next
				// tick.
				pulseValue = 1;
				TimeSpan ts = now - pulseStart;
             
				// if it's been 1 second, turn off the pulse.
				if(ts.TotalSeconds >= 1)
					pulseOn = false;
			}
			else
			{
				// pulse is off
				pulseValue = 0;
			}

			// boolean signal
			if(BooleanOn)
				booleanValue = 1;
			else
				booleanValue = 0;

			// time since generation started, in seconds
			TimeSpan elapsed = now - startTime;
			// Time keeps counting while disabled, so waveforms resume at their current phase
			// rather than where they stopped.
			double time      = elapsed.TotalSeconds;
         
			// sine signal
			if(SineOn)
				sineValue = Math.Sin(time / SinePeriod * TwoPI);
			else
				sineValue = 0;

			// square signal
			if(SquareOn)
			{
				// Fraction of the current period in [0, 1); e.g. time 7.5 s with period 5 gives
				// 2.5 / 5 = 0.5, so the output is 1.
				double value = (time % SquarePeriod) / SquarePeriod;
             
				// The first half of each period is -1 and the second half is 1.
				if(value < 0.5)
					squareValue = -1;
				else
					squareValue = 1;
			}
			else
				squareValue = 0;
		}									
    }
}
