// Stand-in for the Prodige.Drawing vector drawing library, which no registry serves:
// the geometry types of the client's display.
using System.Drawing;

namespace Prodige.Drawing
{
	/// <summary>
	/// A point, or an offset between two points.
	/// </summary>
	public struct Vector
	{
		public float X;
		public float Y;

		public Vector(float x, float y)
		{
			X = x;
			Y = y;
		}

		public static Vector operator +(Vector a, Vector b)
		{
			return new Vector(a.X + b.X, a.Y + b.Y);
		}

		public static Vector operator -(Vector a, Vector b)
		{
			return new Vector(a.X - b.X, a.Y - b.Y);
		}
	}

	public struct FSize
	{
		public float Width;
		public float Height;

		public FSize(float width, float height)
		{
			Width = width;
			Height = height;
		}
	}

	public struct Scaling
	{
		public float X;
		public float Y;

		public Scaling(float x, float y)
		{
			X = x;
			Y = y;
		}
	}

	public struct FRectangle
	{
		public float X;
		public float Y;
		public float Width;
		public float Height;

		public FRectangle(float x, float y, float width, float height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		internal RectangleF ToRectangleF()
		{
			return new RectangleF(X, Y, Width, Height);
		}

		public static bool operator ==(FRectangle a, FRectangle b)
		{
			return a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
		}

		public static bool operator !=(FRectangle a, FRectangle b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is FRectangle && this == (FRectangle) obj;
		}

		public override int GetHashCode()
		{
			return ToRectangleF().GetHashCode();
		}
	}

	/// <summary>
	/// What a change of bounds moves: the location, the size or both.
	/// </summary>
	[System.Flags]
	public enum BoundsChanges
	{
		Location = 1,
		Size = 2
	}

	/// <summary>
	/// The outline of a path gradient.
	/// </summary>
	public enum PathType
	{
		Ellipse,
		Rectangle
	}

	/// <summary>
	/// What a shape draws: its inside, its outline, its text.
	/// </summary>
	[System.Flags]
	public enum ShapeDrawAction
	{
		Fill = 1,
		Stroke = 2,
		Text = 4
	}
}
