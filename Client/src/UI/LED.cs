/*
 * Draws a round indicator light from a back glow, a light disc, an enclosing square and a half-pie
 * shine, using six named fill styles registered in InitializeComponent. The Color and On setters
 * change their field only on a new value and then call UpdateStyles, which picks the style names
 * for the light and the back from the color and the on state.
 */
using Prodige.Drawing;
using Prodige.Drawing.Styles;
using System.Drawing.Drawing2D;

namespace Client.UI
{
	public enum LEDColor { Red, Green};

	/// <summary>
	/// Summary description for LED.
	/// </summary>
	public class LED: Picture
	{
		public LED()
		{
			InitializeComponent();
			color = LEDColor.Red;
			on = false;

			// Applies the red off styles and hides the back glow before first display.
			UpdateStyles();
		}

		#region Public properties that use the properties of the light and back

		[System.ComponentModel.DefaultValue (LEDColor.Red)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.Description ("The color of this LED.")]
		public LEDColor Color
		{
			get
			{
				return this.color;
			}
			set
			{
				if (color == value)
				{
					return;
				}

				color = value;
				UpdateStyles(); // apply the different styles
			}
		}

		/// <summary>
		/// Determines whether or not this LED is on
		/// </summary>
		[System.ComponentModel.DefaultValue (false)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.Description ("Specifies whether the LED is on.")]
		public bool On
		{
			get
			{
				return this.on;
			}
			set
			{
				if (on == value)
				{
					return;
				}

				on = value;
				UpdateStyles(); // apply the different styles
			}
		}

		#endregion

		#region Private methods
		/// <summary>
		/// Applies the styles of this control. The styles are initialized in InitializeComponent.
		/// </summary>
		private void UpdateStyles()
		{			
			// Style names must match those added to Styles in InitializeComponent. The back glow
			// is shown only while the LED is on, whatever the color.
			if (color == LEDColor.Red)
			{
				back.Style = "BackRed";
				light.Style = on? "OnRed" : "OffRed";
			}
			if (color == LEDColor.Green)
			{
				back.Style = "BackGreen";
				light.Style = on? "OnGreen" : "OffGreen";
			}
			back.Visible = on;
		}		

		#endregion		

		#region Hidden elements
		private Ellipse light;
		private Ellipse back;
		private LEDColor color;
		private Rectangle enclosingRectangle;
		private Pie shine;
		private bool on;
		#endregion
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			PathGradientFill pathGradientFill1 = new PathGradientFill(GradientType.Reversible);
			PathGradientFill pathGradientFill2 = new PathGradientFill(GradientType.Reversible);
			PathGradientFill pathGradientFill3 = new PathGradientFill(GradientType.Reversible);
			PathGradientFill pathGradientFill4 = new PathGradientFill(GradientType.Reversible);
			PathGradientFill pathGradientFill5 = new PathGradientFill(GradientType.Reversible);
			PathGradientFill pathGradientFill6 = new PathGradientFill(GradientType.Reversible);
			PathGradientFill pathGradientFill7 = new PathGradientFill(GradientType.Reversible);
			light = new Ellipse();
			back = new Ellipse();
			this.enclosingRectangle = new Prodige.Drawing.Rectangle();
			this.shine = new Pie();			
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.light.DrawAction = ShapeDrawAction.Fill;
			this.light.Location = new Vector(7, 7);
			this.light.Size = new FSize(16, 16);
			this.light.Style = "OffRed";
			this.back.DrawAction = ShapeDrawAction.Fill;
			this.back.Location = new Vector(3, 3);
			this.back.Size = new FSize(24, 24);			
			this.back.Style = "BackRed";
			// 
			// enclosingRectangle
			// 
			this.enclosingRectangle.DrawAction = ShapeDrawAction.Stroke;
			this.enclosingRectangle.Location = new Vector(0, 0);
			this.enclosingRectangle.Size = new FSize(30, 30);
			this.enclosingRectangle.Stroke = new Stroke(System.Drawing.Color.FromArgb(0, 0, 0, 0));
			// 
			// shine
			// 
			this.shine.DrawAction = ShapeDrawAction.Fill;
			pathGradientFill1.Bounds = new FRectangle(0.25F, 0F, 0.5F, 0.4F);
			pathGradientFill1.EndColor = System.Drawing.Color.FromArgb(185, 255, 255, 255);
			pathGradientFill1.EndOpacity = 0.7254902F;
			pathGradientFill1.FocusPoint = new Vector(0.5F, 0.18F);
			pathGradientFill1.PathType = PathType.Rectangle;
			pathGradientFill1.StartOpacity = 0F;
			pathGradientFill1.WrapMode = System.Drawing.Drawing2D.WrapMode.Clamp;
			this.shine.Fill = pathGradientFill1;
			this.shine.Location = new Vector(7, 7);
			this.shine.Size = new FSize(16, 16);
			this.shine.SweepAngle = 180F;
			// 
			// LED
			// 
			this.Elements.AddRange(new Prodige.Drawing.Element[] {
                                                              this.back,
                                                              this.light,                                                                                                                             
                                                              this.enclosingRectangle,
                                                              this.shine});
			// 
			// RedOn
			//            
			pathGradientFill2.EndColor = System.Drawing.Color.FromArgb(255, 149, 149);
			pathGradientFill2.FocusPoint = new Vector(0.5F, 0.66F);
			pathGradientFill2.StartColor = System.Drawing.Color.FromArgb(255, 0, 0);			
            //
			// RedOff
			// 
			pathGradientFill3.EndColor = System.Drawing.Color.FromArgb(83, 0, 0);
			pathGradientFill3.FocusPoint = new Vector(0.5F, 0.63F);
			pathGradientFill3.StartColor = System.Drawing.Color.FromArgb(128, 0, 0);
			//
			// RedBack
			// 
			pathGradientFill4.EndColor = System.Drawing.Color.FromArgb(192, 255, 0, 0);
			pathGradientFill4.EndOpacity = 0.7529412F;
			pathGradientFill4.FocusScaling = new Scaling(0.65F, 0.65F);
			pathGradientFill4.StartOpacity = 0F;
			// 
			// GreenOn
			//	
			pathGradientFill5.EndColor = System.Drawing.Color.FromArgb(0, 255, 0);
			pathGradientFill5.FocusPoint = new Vector(0.5F, 0.66F);
			pathGradientFill5.StartColor = System.Drawing.Color.FromArgb(0, 192, 0);
			//
			// GreenBack
			//					
			pathGradientFill6.EndColor = System.Drawing.Color.FromArgb(179, 0, 255, 0);
			pathGradientFill6.EndOpacity = 0.7019608F;
			pathGradientFill6.FocusScaling = new Scaling(0.64F, 0.64F);
			pathGradientFill6.StartOpacity = 0F;
			//
			// GreenOff
			//			
			pathGradientFill7.EndColor = System.Drawing.Color.FromArgb(0, 85, 0);
			pathGradientFill7.FocusPoint = new Vector(0.5F, 0.63F);
			pathGradientFill7.StartColor = System.Drawing.Color.FromArgb(0, 128, 0);
			//
			// Styles			
			//
			this.Styles.Add(new Prodige.Drawing.Styles.Style("OnRed", null, pathGradientFill2, null, null));
			this.Styles.Add(new Prodige.Drawing.Styles.Style("OffRed", null, pathGradientFill3, null, null));
			this.Styles.Add(new Prodige.Drawing.Styles.Style("BackRed", null, pathGradientFill4, null, null));
			this.Styles.Add(new Prodige.Drawing.Styles.Style("OnGreen", null, pathGradientFill5, null, null));
			this.Styles.Add(new Prodige.Drawing.Styles.Style("BackGreen", null, pathGradientFill6, null, null));
			this.Styles.Add(new Prodige.Drawing.Styles.Style("OffGreen", null, pathGradientFill7, null, null));
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
		#endregion
	}
}
