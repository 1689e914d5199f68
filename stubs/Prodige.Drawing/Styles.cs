// Stand-in for the Prodige.Drawing vector drawing library, which no registry serves:
// styles, and the fills that become System.Drawing brushes.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Prodige.Drawing.Styles
{
	/// <summary>
	/// A named fill, stroke and text appearance that a picture's elements take by name.
	/// </summary>
	public class Style
	{
		/// <summary>
		/// The fifth argument, which the client always passes as null, is not used by the stand-in.
		/// </summary>
		public Style(string name, Stroke stroke, Fill fill, TextAppearance text, object unused)
		{
			Name = name;
			Stroke = stroke;
			Fill = fill;
			Text = text;
		}

		public string Name { get; }
		public Stroke Stroke { get; }
		public Fill Fill { get; }
		public TextAppearance Text { get; }
	}

	public class TextAppearance
	{
		public TextAppearance(Color color)
		{
			Color = color;
		}

		public Color Color { get; set; }
		public float Size { get; set; } = 8;
		public GraphicsUnit SizeUnit { get; set; } = GraphicsUnit.Point;
	}

	public class FillParent
	{
		public Fill Fill { get; set; }
	}

	/// <summary>
	/// An outline, painted with its Fill, a SolidFill of the given colour.
	/// </summary>
	public class Stroke : FillParent
	{
		public Stroke(Color color)
		{
			Fill = new SolidFill(color);
		}

		public float Width { get; set; } = 1;
	}

	public abstract class Fill
	{
		internal abstract Brush CreateBrush(RectangleF bounds);

		/// <summary>
		/// The colour with its alpha scaled by the opacity.
		/// </summary>
		internal static Color Blend(Color color, float opacity)
		{
			return Color.FromArgb((int) (color.A * opacity), color);
		}
	}

	public class SolidFill : Fill
	{
		float opacity = 1;

		public SolidFill(Color color)
		{
			Color = color;
		}

		public SolidFill(float opacity)
		{
			Color = Color.Black;
			this.opacity = opacity;
		}

		public Color Color { get; set; }

		internal override Brush CreateBrush(RectangleF bounds)
		{
			return new SolidBrush(Blend(Color, opacity));
		}
	}

	/// <summary>
	/// Reversible, the only type the client uses: a linear gradient runs from the start colour to
	/// the end colour and back, a path gradient from the start colour at its edge to the end
	/// colour at its focus.
	/// </summary>
	public enum GradientType
	{
		Reversible
	}

	public abstract class GradientFill : Fill
	{
		protected GradientFill(GradientType type)
		{
		}

		public Color StartColor { get; set; } = Color.White;
		public Color EndColor { get; set; } = Color.Black;
		public float StartOpacity { get; set; } = 1;
		public float EndOpacity { get; set; } = 1;
	}

	public class LinearGradientFill : GradientFill
	{
		public LinearGradientFill(GradientType type) : base(type)
		{
		}

		public float Angle { get; set; }

		internal override Brush CreateBrush(RectangleF bounds)
		{
			LinearGradientBrush brush = new LinearGradientBrush(bounds, Blend(StartColor, StartOpacity),
				Blend(EndColor, EndOpacity), Angle);
			brush.SetBlendTriangularShape(0.5F);
			return brush;
		}
	}

	public class PathGradientFill : GradientFill
	{
		public PathGradientFill(GradientType type) : base(type)
		{
		}

		/// <summary>
		/// The gradient's outline and its focus, as fractions of the shape's bounds.
		/// </summary>
		public FRectangle Bounds { get; set; } = new FRectangle(0, 0, 1, 1);
		public Vector FocusPoint { get; set; } = new Vector(0.5F, 0.5F);
		public Scaling FocusScaling { get; set; }
		public PathType PathType { get; set; }
		public WrapMode WrapMode { get; set; } = WrapMode.Clamp;

		internal override Brush CreateBrush(RectangleF shape)
		{
			RectangleF r = new RectangleF(shape.X + Bounds.X * shape.Width, shape.Y + Bounds.Y * shape.Height,
				Bounds.Width * shape.Width, Bounds.Height * shape.Height);
			using (GraphicsPath path = new GraphicsPath())
			{
				if (PathType == PathType.Rectangle)
				{
					path.AddRectangle(r);
				}
				else
				{
					path.AddEllipse(r);
				}
				PathGradientBrush brush = new PathGradientBrush(path);
				brush.CenterColor = Blend(EndColor, EndOpacity);
				brush.SurroundColors = new Color[] { Blend(StartColor, StartOpacity) };
				brush.CenterPoint = new PointF(shape.X + FocusPoint.X * shape.Width, shape.Y + FocusPoint.Y * shape.Height);
				brush.FocusScales = new PointF(FocusScaling.X, FocusScaling.Y);
				brush.WrapMode = WrapMode;
				return brush;
			}
		}
	}
}
