/*
 * Runs a Windows Forms window that controls a SignalGenerator, which streams four signal values to
 * TCP clients. Main takes an optional port from the first argument and then runs the form. The
 * constructor builds the generator on that port, and OnLoad starts it. Each control handler copies
 * its control's state into a generator field or calls a generator method, so the form keeps no
 * signal state of its own.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Net.Sockets;

namespace Server
{
	/// <summary>
	/// The ServerForm class implements a server that generates
	/// four signals whose values vary with time, and are sent
	/// over the network to attached clients at a regular interval.
	/// </summary>
	public class ServerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button		pulseButton;
		private System.Windows.Forms.CheckBox	booleanBox;
		private System.Windows.Forms.Label		sinePeriodLabel;
		private System.Windows.Forms.ComboBox	sinePeriodBox;
		private System.Windows.Forms.ComboBox	squarePeriodBox;
		private System.Windows.Forms.Label		squarePeriodLabel;
		private System.Windows.Forms.Label		pulseLabel;
		private System.Windows.Forms.Label		booleanLabel;
		private System.Windows.Forms.Label		sineLabel;
		private System.Windows.Forms.CheckBox	sineOnBox;
		private System.Windows.Forms.Label		squareLabel;
		private System.Windows.Forms.CheckBox	squareOnBox;
		private System.Windows.Forms.Label		generatorStatusLabel;
		private System.Windows.Forms.CheckBox	generatorStatusBox;

		/// The signal generator
		SignalGenerator generator;
		
		// Listening port is 1024 by default
		static int port = 1024; 

		#region Application Entry Point
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		/// <param name="args">Supply a single positive integer to specify a different port.</param>
		[STAThread]
		static void Main(string[] args) 
		{
			// Only the first argument is read. A rejected value such as "70000", which is above
			// MaxPort 65535, shows a message and leaves the port at 1024.
			if(args.Length > 0)
			{
				double d;
				// Parsing as double with integer style accepts only digits and sign; a value
				// outside the port range is invalid too.
				if(double.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out d)
					&& d >= System.Net.IPEndPoint.MinPort && d <= System.Net.IPEndPoint.MaxPort)
					port = (int) d;
				else
					System.Windows.Forms.MessageBox.Show("Invalid port: " + args[0]);
			}		

			Application.EnableVisualStyles();
			Application.Run(new ServerForm());
		}
		#endregion

		private System.ComponentModel.Container components=null;

		/// <summary>
		/// The constructor.
		/// </summary>
		public ServerForm()
		{
			InitializeComponent();

			// The generator must exist before the SelectedIndex lines below, because setting an
			// index raises SelectedIndexChanged, and that handler writes to the generator.
			generator = new SignalGenerator(port);

			// Index 1 is "5", so both periods start at 5 seconds, the same as the generator's own
			// default.
			sinePeriodBox.SelectedIndex = 1;
			squarePeriodBox.SelectedIndex = 1;
		}

		/// <summary>
		/// Called when the form loads.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);

			// starts listener, which waits for incoming connections
			generator.Start();
		}

		/// <summary>
		/// Disposes form and components.
		/// </summary>
		/// <param name="disposing">Dispose managed and unmanaged resources?</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Generated code to create form and components.
		/// </summary>
		private void InitializeComponent()
		{
			this.pulseLabel = new System.Windows.Forms.Label();
			this.pulseButton = new System.Windows.Forms.Button();
			this.booleanLabel = new System.Windows.Forms.Label();
			this.booleanBox = new System.Windows.Forms.CheckBox();
			this.sineLabel = new System.Windows.Forms.Label();
			this.sineOnBox = new System.Windows.Forms.CheckBox();
			this.sinePeriodLabel = new System.Windows.Forms.Label();
			this.sinePeriodBox = new System.Windows.Forms.ComboBox();
			this.squareLabel = new System.Windows.Forms.Label();
			this.squareOnBox = new System.Windows.Forms.CheckBox();
			this.squarePeriodBox = new System.Windows.Forms.ComboBox();
			this.squarePeriodLabel = new System.Windows.Forms.Label();
			this.generatorStatusLabel = new System.Windows.Forms.Label();
			this.generatorStatusBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// pulseLabel
			// 
			this.pulseLabel.Location = new System.Drawing.Point(16, 48);
			this.pulseLabel.Name = "pulseLabel";
			this.pulseLabel.Size = new System.Drawing.Size(120, 24);
			this.pulseLabel.TabIndex = 2;
			this.pulseLabel.Text = "Channel 1: Pulse";
			// 
			// pulseButton
			// 
			this.pulseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.pulseButton.Location = new System.Drawing.Point(144, 48);
			this.pulseButton.Name = "pulseButton";
			this.pulseButton.Size = new System.Drawing.Size(96, 24);
			this.pulseButton.TabIndex = 3;
			this.pulseButton.Text = "Send Pulse";
			this.pulseButton.Click += new System.EventHandler(this.pulseButton_Click);
			// 
			// booleanLabel
			// 
			this.booleanLabel.Location = new System.Drawing.Point(16, 80);
			this.booleanLabel.Name = "booleanLabel";
			this.booleanLabel.Size = new System.Drawing.Size(120, 24);
			this.booleanLabel.TabIndex = 4;
			this.booleanLabel.Text = "Channel 2: Boolean";
			// 
			// booleanBox
			// 
			this.booleanBox.Checked = true;
			this.booleanBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.booleanBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.booleanBox.Location = new System.Drawing.Point(144, 80);
			this.booleanBox.Name = "booleanBox";
			this.booleanBox.Size = new System.Drawing.Size(96, 24);
			this.booleanBox.TabIndex = 5;
			this.booleanBox.Text = "On";
			this.booleanBox.CheckedChanged += new System.EventHandler(this.booleanBox_CheckedChanged);
			// 
			// sineLabel
			// 
			this.sineLabel.Location = new System.Drawing.Point(16, 112);
			this.sineLabel.Name = "sineLabel";
			this.sineLabel.Size = new System.Drawing.Size(120, 24);
			this.sineLabel.TabIndex = 6;
			this.sineLabel.Text = "Channel 3: Sine";
			// 
			// sineOnBox
			// 
			this.sineOnBox.Checked = true;
			this.sineOnBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.sineOnBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.sineOnBox.Location = new System.Drawing.Point(144, 112);
			this.sineOnBox.Name = "sineOnBox";
			this.sineOnBox.Size = new System.Drawing.Size(96, 24);
			this.sineOnBox.TabIndex = 7;
			this.sineOnBox.Text = "On";
			this.sineOnBox.CheckedChanged += new System.EventHandler(this.sineOnBox_CheckedChanged);
			// 
			// sinePeriodLabel
			// 
			this.sinePeriodLabel.Location = new System.Drawing.Point(256, 112);
			this.sinePeriodLabel.Name = "sinePeriodLabel";
			this.sinePeriodLabel.Size = new System.Drawing.Size(96, 24);
			this.sinePeriodLabel.TabIndex = 8;
			this.sinePeriodLabel.Text = "Period:";
			// 
			// sinePeriodBox
			// 
			this.sinePeriodBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.sinePeriodBox.Items.AddRange(new object[] {
															"1",
															"5",
															"10"});
			this.sinePeriodBox.Location = new System.Drawing.Point(360, 112);
			this.sinePeriodBox.Name = "sinePeriodBox";
			this.sinePeriodBox.Size = new System.Drawing.Size(96, 21);
			this.sinePeriodBox.TabIndex = 9;
			this.sinePeriodBox.SelectedIndexChanged += new System.EventHandler(this.sinePeriodBox_SelectedIndexChanged);
			// 
			// squareLabel
			// 
			this.squareLabel.Location = new System.Drawing.Point(16, 144);
			this.squareLabel.Name = "squareLabel";
			this.squareLabel.Size = new System.Drawing.Size(120, 24);
			this.squareLabel.TabIndex = 10;
			this.squareLabel.Text = "Channel 4: Square";
			// 
			// squareOnBox
			// 
			this.squareOnBox.Checked = true;
			this.squareOnBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.squareOnBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.squareOnBox.Location = new System.Drawing.Point(144, 144);
			this.squareOnBox.Name = "squareOnBox";
			this.squareOnBox.Size = new System.Drawing.Size(96, 24);
			this.squareOnBox.TabIndex = 11;
			this.squareOnBox.Text = "On";
			this.squareOnBox.CheckedChanged += new System.EventHandler(this.squareOnBox_CheckedChanged);
			// 
			// squarePeriodBox
			// 
			this.squarePeriodBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.squarePeriodBox.Items.AddRange(new object[] {
																 "1",
																 "5",
																 "10"});
			this.squarePeriodBox.Location = new System.Drawing.Point(360, 144);
			this.squarePeriodBox.Name = "squarePeriodBox";
			this.squarePeriodBox.Size = new System.Drawing.Size(96, 21);
			this.squarePeriodBox.TabIndex = 13;
			this.squarePeriodBox.SelectedIndexChanged += new System.EventHandler(this.squarePeriodBox_SelectedIndexChanged);
			// 
			// squarePeriodLabel
			// 
			this.squarePeriodLabel.Location = new System.Drawing.Point(256, 144);
			this.squarePeriodLabel.Name = "squarePeriodLabel";
			this.squarePeriodLabel.Size = new System.Drawing.Size(96, 24);
			this.squarePeriodLabel.TabIndex = 12;
			this.squarePeriodLabel.Text = "Period:";
			// 
			// generatorStatusLabel
			// 
			this.generatorStatusLabel.Location = new System.Drawing.Point(16, 8);
			this.generatorStatusLabel.Name = "generatorStatusLabel";
			this.generatorStatusLabel.Size = new System.Drawing.Size(120, 24);
			this.generatorStatusLabel.TabIndex = 0;
			this.generatorStatusLabel.Text = "Generator Status:";
			// 
			// generatorStatusBox
			// 
			this.generatorStatusBox.Checked = true;
			this.generatorStatusBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.generatorStatusBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.generatorStatusBox.Location = new System.Drawing.Point(144, 8);
			this.generatorStatusBox.Name = "generatorStatusBox";
			this.generatorStatusBox.Size = new System.Drawing.Size(96, 24);
			this.generatorStatusBox.TabIndex = 1;
			this.generatorStatusBox.Text = "On";
			this.generatorStatusBox.CheckedChanged += new System.EventHandler(this.generatorStatusBox_CheckedChanged);
			// 
			// ServerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(464, 176);
			this.Controls.Add(this.generatorStatusLabel);
			this.Controls.Add(this.sinePeriodBox);
			this.Controls.Add(this.sinePeriodLabel);
			this.Controls.Add(this.booleanBox);
			this.Controls.Add(this.pulseButton);
			this.Controls.Add(this.pulseLabel);
			this.Controls.Add(this.booleanLabel);
			this.Controls.Add(this.sineLabel);
			this.Controls.Add(this.sineOnBox);
			this.Controls.Add(this.squareLabel);
			this.Controls.Add(this.squareOnBox);
			this.Controls.Add(this.squarePeriodBox);
			this.Controls.Add(this.squarePeriodLabel);
			this.Controls.Add(this.generatorStatusBox);
			this.Name = "ServerForm";
			this.Text = "Server Control Form";
			this.ResumeLayout(false);

		}
		#endregion

		private void generatorStatusBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// While unchecked, ticks still accept connections and drop closed writers, but the
			// signal values stop updating and nothing is sent.
			generator.Enabled = generatorStatusBox.Checked;
		}

		private void pulseButton_Click(object sender, System.EventArgs e)
		{
			// Clicking again restarts the one-second window during which channel 1 sends 1.
			generator.SendPulse();
		}

		private void booleanBox_CheckedChanged(object sender, System.EventArgs e)
		{
			generator.BooleanOn = booleanBox.Checked;
		}

		private void sineOnBox_CheckedChanged(object sender, System.EventArgs e)
		{
			generator.SineOn = sineOnBox.Checked;
		}

		private void sinePeriodBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The DropDownList style limits Text to "1", "5" or "10", so Parse always gets one of
			// these.
			generator.SinePeriod = double.Parse(sinePeriodBox.Text);
		}

		private void squareOnBox_CheckedChanged(object sender, System.EventArgs e)
		{
			generator.SquareOn = squareOnBox.Checked;
		}

		private void squarePeriodBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With a period of 5, channel 4 sends -1 for the first 2.5 seconds of each period and
			// 1 for the rest.
			generator.SquarePeriod = double.Parse(squarePeriodBox.Text);
		}
	}
}
