/*
 * Draws a horizontal gauge: a stroked rounded border around a value bar whose width shows Value as
 * a fraction of the Minimum to Maximum range. The Minimum, Maximum and Value setters call
 * UpdateWidth only when the number changes. SetBoundsCore refits the border on resize, keeps the
 * bar's inset and recomputes the full bar width before calling UpdateWidth. The color properties
 * write straight into the fills of the border stroke, the back rectangle and the ends rectangle.
 */
using System.Drawing;
using System.ComponentModel;
using Prodige.Drawing;
using Prodige.Drawing.Styles;

namespace Client.UI
{
	/// <summary>
	/// Summary description for HorizontalGauge.
	/// </summary>
	public class HorizontalGauge : Prodige.Drawing.Picture
	{
		/// <summary>
		/// Shared by all gauges and captured once, from the first instance right after
		/// InitializeComponent, so the defaults are the designed colors rather than any later
		/// edits.
		/// </summary>
		static bool defaultsSaved = false;
		static Color defaultBorderColor;
		static Color defaultBackColor;
		static Color defaultEndColor;

		public HorizontalGauge()
		{
			InitializeComponent();
			// The bar's initial width counts as the full-scale width until SetBoundsCore
			// recomputes it. With minimum 0, maximum 1 and current 1, the bar starts full.
			maxBarWidth = valueBar.Width;
			minimum = 0;
			maximum = 1;
			current = 1;

			if(!defaultsSaved)
			{
				defaultBorderColor = BorderColor;
				defaultBackColor = BackColor;
				defaultEndColor = EndColor;
				defaultsSaved = true;
			}
		}

		#region Properties that expose indirect elements
		/// <summary>
		/// Determines the minimum value of this gauge
		/// </summary>
		[System.ComponentModel.Description ("The minimum value to be displayed.")]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (0)]
		public float Minimum
		{
			get
			{
				return this.minimum;
			}
			set
			{
				if (minimum == value)
				{
					return;
				}
				minimum = value;

				UpdateWidth ();
			}
		}

		/// <summary>
		/// Determines the maximum value of this gauge
		/// </summary>
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (1)]
		[System.ComponentModel.Description ("The maximum value to be displayed.")]
		public float Maximum
		{
			get
			{
				return this.maximum;
			}
			set
			{
				if (maximum == value)
				{
					return;
				}
				maximum = value;

				UpdateWidth ();
			}
		}

		/// <summary>
		/// Gets or sets the current value of the gauge
		/// </summary>
		[System.ComponentModel.Description ("The current value displayed.")]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (1)]
		public float Value
		{
			get
			{				
				return current;
			}
			set
			{
				if (current == value)
				{
					return;
				}
				current = value;

				UpdateWidth ();
			}
		}
		/// <summary>
		/// Gets or sets the color of the gauge border
		/// </summary>
		[System.ComponentModel.Description ("The color of the border.")]
		[System.ComponentModel.Category ("Appearance")]
		public Color BorderColor
		{
			get
			{
				return BorderFill.Color;
			}
			set
			{
				BorderFill.Color = value;
			}
		}

		/// <summary>
		/// The designer persists BorderColor only when it differs from the saved default, and
		/// ResetBorderColor restores that default; the back and end colors follow the same pattern.
		/// </summary>
		private bool ShouldSerializeBorderColor()
		{
			return BorderColor != defaultBorderColor;
		}

		private void ResetBorderColor()
		{
			BorderColor = defaultBorderColor;
		}

		private SolidFill BorderFill
		{
			get { return ((FillParent)border.Stroke).Fill as SolidFill; }
		}

		/// <summary>
		/// Gets or sets the color of the bar's background
		/// </summary>
		[System.ComponentModel.Description("The color of the value bar background.")]
		[System.ComponentModel.Category("Appearance")]
		public Color BackColor
		{
			get
			{
				return BackFill.Color;
			}
			set
			{
				BackFill.Color = value;
			}
		}

		private bool ShouldSerializeBackColor()
		{
			return BackColor != defaultBackColor;
		}

		private void ResetBackColor()
		{
			BackColor = defaultBackColor;
		}

		private SolidFill BackFill
		{
			get{ return back.Fill as SolidFill; }
		}

		/// <summary>
		/// Gets or sets the colors of the bar's ends
		/// </summary>
		[System.ComponentModel.Description("The color of the ends of the value bar.")]
		[System.ComponentModel.Category("Appearance")]
		public Color EndColor
		{
			get
			{
				return EndFill.StartColor;
			}
			set
			{
				EndFill.StartColor = value;
			}
		}

		private bool ShouldSerializeEndColor()
		{
			return EndColor != defaultEndColor;
		}

		private void ResetEndColor()
		{
			EndColor = defaultEndColor;
		}

		private LinearGradientFill EndFill
		{
			get{ return ends.Fill as LinearGradientFill; }
		}
		#endregion

		#region Internal behavior

		protected override bool SetBoundsCore(FRectangle bounds, BoundsChanges changes)
		{
			if(bounds==border.Bounds) return false;

			// The corner radius has to be less than half the length of either side, to avoid
			// negative widths and heights in the value bar.

			float minimumSize = border.CornerRadius*4;

			// With the designed corner radius of 7 the minimum side is 28, so a request of 20 by
			// 10 becomes 28 by 28.
			if(bounds.Width < minimumSize)
			{
				bounds.Width = minimumSize;
			}

			if(bounds.Height < minimumSize)
			{
				bounds.Height = minimumSize;
			}

			// The bar's inset from the border is measured before the border moves, so the bar can
			// be put back at the same inset.
			Vector offset = valueBar.Location - border.Location;					
			float deltaHeight = bounds.Height - border.Height;
			border.Bounds = bounds;
			valueBar.Location = border.Location + offset;
			// The bar's height changes by the same amount as the border's, so its vertical insets
			// stay unchanged.
			valueBar.Height += deltaHeight;
			// The full-scale width leaves the horizontal inset on both sides: a border 204 wide
			// with an inset of 4 gives 196.
			maxBarWidth = border.Width - 2*offset.X;
			UpdateWidth();
			return true;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Clamps the value into the range first, so an out-of-range value shows a minimal or full
		/// bar. A zero range leaves the width as it was rather than dividing by zero. For example,
		/// minimum 0, maximum 10, current 2.5 and full width 96 give 0.25 * 96 = 24.
		/// </summary>
		private void UpdateWidth()
		{
			float range = maximum-minimum;
			if (range == 0)
			{
				return;
			}

			float v = current;
			if (v > maximum)
			{
				v = maximum;
			}
			if (v < minimum)
			{
				v = minimum;
			}
			
			float width = ((v-minimum)/range)*maxBarWidth;
			// A value at the minimum would give width 0, so the bar keeps at least 1 unit.
			if (width < 1)
			{
				width = 1;
			}
			valueBar.Width = width;
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Stroke stroke1 = new Stroke(System.Drawing.Color.FromArgb(46, 55, 171));
			LinearGradientFill linearGradientFill1 = new LinearGradientFill(GradientType.Reversible);
			LinearGradientFill linearGradientFill2 = new LinearGradientFill(GradientType.Reversible);			
			border = new Prodige.Drawing.Rectangle();
			back = new Prodige.Drawing.Rectangle();
			shine = new Prodige.Drawing.Rectangle();	            
			ends = new Prodige.Drawing.Rectangle();
			valueBar = new Prodige.Drawing.Group();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// border
			// 
			this.border.CornerRadius = 7F;
			this.border.DrawAction = ShapeDrawAction.Stroke;
			this.border.Location = new Prodige.Drawing.Vector(0F, 0F);
			this.border.Size = new Prodige.Drawing.FSize(104F, 24F);
			stroke1.Width = 2F;
			this.border.Stroke = stroke1;
			// 
			// back
			// 
			this.back.CornerRadius = 5F;
			this.back.DrawAction = ShapeDrawAction.Fill;
			this.back.Fill = new Prodige.Drawing.Styles.SolidFill(System.Drawing.Color.FromArgb(82, 92, 228));
			this.back.Location = new Prodige.Drawing.Vector(4F, 4F);
			this.back.Size = new Prodige.Drawing.FSize(96F, 16F);
			this.shine.CornerRadius = 5F;
			this.shine.DrawAction = ShapeDrawAction.Fill;
			linearGradientFill1.Angle = 90F;
			linearGradientFill1.EndColor = System.Drawing.Color.FromArgb(133, 255, 255, 255);
			linearGradientFill1.EndOpacity = 0.5215687F;
			linearGradientFill1.StartOpacity = 0F;
			this.shine.Fill = linearGradientFill1;
			this.shine.Location = new Prodige.Drawing.Vector(4F, 4F);
			this.shine.Size = new Prodige.Drawing.FSize(96F, 16F);
			// 
			// ends
			// 
			this.ends.CornerRadius = 5F;
			this.ends.DrawAction = ShapeDrawAction.Fill;
			linearGradientFill2.EndOpacity = 0F;
			linearGradientFill2.StartColor = System.Drawing.Color.FromArgb(128, 0, 0, 119);
			linearGradientFill2.StartOpacity = 0.5019608F;
			this.ends.Fill = linearGradientFill2;
			this.ends.Location = new Prodige.Drawing.Vector(4F, 4F);
			this.ends.Size = new Prodige.Drawing.FSize(96F, 16F);
			//
			// valueBar
			//
			this.valueBar.Elements.AddRange(new Prodige.Drawing.Element[] {					
																			this.back,
                                                                            this.shine,
                                                                            this.ends});
			//
			// HorizontalGauge
			//
			this.Elements.AddRange(new Prodige.Drawing.Element[] {
                                                              this.border,
															  this.valueBar});
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion	
	
		#region Private variables
		// 'hidden' elements
		private Prodige.Drawing.Rectangle border;
		private Prodige.Drawing.Rectangle back;
		private Prodige.Drawing.Rectangle shine;
		private Prodige.Drawing.Group valueBar;
		private Prodige.Drawing.Rectangle ends;

		private float maxBarWidth;
		
		/// <summary>
		/// The current value is stored unclamped, so it shows correctly again if the range later
		/// widens to include it.
		/// </summary>
		private float minimum;
		private float maximum;
		private float current;
		#endregion
    }
}
