using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Prodige.Drawing;
using Client.UI;

namespace Client
{
	/// <summary>
	/// Summary description for ClientForm.
	/// </summary>
	public class ClientForm : System.Windows.Forms.Form
	{
		static string node = "";
		static int port = 1024;

		private System.ComponentModel.Container components = null;
		private Prodige.Drawing.Canvas canvas;
		private DataDisplay dataDisplay;

		private ClientReader client;

		[STAThread]
		static void Main(string[] args)
		{
			// parse the command line parameters to obtain the host and the port
			if (args.Length > 0)
			{
				node = args[0];

				if (args.Length > 1)
				{
					// The port is parsed as a whole number in the invariant culture, within the port
					// range. On failure a message is shown and the default 1024 is kept, so the
					// client still starts.
					if (double.TryParse(args[1], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out double p)
						&& p >= System.Net.IPEndPoint.MinPort && p <= System.Net.IPEndPoint.MaxPort)
					{
						port = (int)p;
					}
					else
					{
						MessageBox.Show("Invalid port: " + args[1]);
					}
				}
			}
			Application.Run(new ClientForm());
		}

		public ClientForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{			
			base.OnLoad (e);

			// The reader is created in OnLoad, once the form handle exists, because its read
			// callbacks call Invoke on this form.
			client = new ClientReader(this, node, port);
			// Handlers are attached before Start, since the first read can complete as soon as
			// Start begins reading.
			client.DataReceived+=new DataReceivedHandler(DataReceived);
			client.Disconnected+=new DisconnectedHandler(Disconnected);

			// open the TCP connection and start reading from it
			if(!client.Start())
			{
				MessageBox.Show(string.Format("Connection failed on node {0} port {1}", node, port));
				// Without a connection there is nothing to show, so the form closes and
				// Application.Run returns.
				Close();
				return;
			}
		}			
			
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.canvas = new Prodige.Drawing.Canvas();
			this.dataDisplay = new Client.DataDisplay();						
			((System.ComponentModel.ISupportInitialize)(this.dataDisplay)).BeginInit();			
			this.SuspendLayout();
			// 
			// canvas
			// 
			this.canvas.AllowDrop = true;
			this.canvas.AutoScrollMargin = new System.Drawing.Size(20, 20);
			this.canvas.AutoSizePadding = new System.Drawing.Size(10, 10);
			this.canvas.AutoSizePicture = true;
			this.canvas.BackColor = System.Drawing.Color.Black;
			this.canvas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.canvas.Location = new System.Drawing.Point(0, 0);
			this.canvas.Name = "canvas";
			this.canvas.Picture = this.dataDisplay;
			this.canvas.Size = new System.Drawing.Size(136, 304);
			this.canvas.TabIndex = 1;
			// 
			// dataDisplay
			// 
			this.dataDisplay.TransformationReference = Prodige.Drawing.TransformationReference.CreateAbsolute(0F, 0F);	
			//
			// ClientForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(136, 304);
			this.Controls.Add(this.canvas);
			this.Name = "ClientForm";
			this.Text = "Client";			
			((System.ComponentModel.ISupportInitialize)(this.dataDisplay)).EndInit();			
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// This method is called when a client receives new values.
		/// </summary>
		/// <param name="value1">The new first value.</param>
		/// <param name="value2">The new second value.</param>
		/// <param name="value3">The new third value.</param>
		/// <param name="value4">The new fourth value.</param>
		private void DataReceived(double value1, double value2, double value3, double value4)
		{
			// This runs on the GUI thread through Invoke, so the display can be set directly.
			this.dataDisplay.Value1 = value1;
			this.dataDisplay.Value2 = value2;
			this.dataDisplay.Value3 = value3;
			this.dataDisplay.Value4 = value4;
		}

		/// <summary>
		/// This method is called when the client is disconnected from the server.
		/// </summary>
		private void Disconnected()
		{
		}
	}
}
