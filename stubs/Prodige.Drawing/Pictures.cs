// Stand-in for the Prodige.Drawing vector drawing library, which no registry serves:
// groups and pictures, whose elements stand in the same coordinates as they do.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using Prodige.Drawing.Styles;

namespace Prodige.Drawing
{
	/// <summary>
	/// Elements drawn in order; its bounds are the union of theirs.
	/// </summary>
	public class Group : Element
	{
		public Group()
		{
			Elements = new ElementCollection(this);
		}

		public ElementCollection Elements { get; }

		internal override FRectangle GetBounds()
		{
			if (Elements.Count == 0)
			{
				return new FRectangle();
			}
			float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
			foreach (Element element in Elements)
			{
				FRectangle b = element.Bounds;
				left = Math.Min(left, b.X);
				top = Math.Min(top, b.Y);
				right = Math.Max(right, b.X + b.Width);
				bottom = Math.Max(bottom, b.Y + b.Height);
			}
			return new FRectangle(left, top, right - left, bottom - top);
		}

		/// <summary>
		/// Moves and scales the elements from the old bounds to the new.
		/// </summary>
		protected override bool SetBoundsCore(FRectangle bounds, BoundsChanges changes)
		{
			FRectangle old = Bounds;
			if (bounds == old)
			{
				return false;
			}
			float scaleX = old.Width == 0 ? 1 : bounds.Width / old.Width;
			float scaleY = old.Height == 0 ? 1 : bounds.Height / old.Height;
			foreach (Element element in Elements)
			{
				FRectangle b = element.Bounds;
				element.Bounds = new FRectangle(bounds.X + (b.X - old.X) * scaleX, bounds.Y + (b.Y - old.Y) * scaleY,
					b.Width * scaleX, b.Height * scaleY);
			}
			return true;
		}

		internal override void Draw(Graphics g)
		{
			if (!Visible)
			{
				return;
			}
			foreach (Element element in Elements)
			{
				element.Draw(g);
			}
		}
	}

	public class ElementCollection : Collection<Element>
	{
		readonly Group owner;

		internal ElementCollection(Group owner)
		{
			this.owner = owner;
		}

		public void AddRange(Element[] elements)
		{
			foreach (Element element in elements)
			{
				Add(element);
			}
		}

		protected override void InsertItem(int index, Element item)
		{
			item.parent = owner;
			base.InsertItem(index, item);
			owner.Invalidate();
		}
	}

	/// <summary>
	/// A group with styles of its own, which a canvas shows; pictures nest.
	/// </summary>
	public class Picture : Group, ISupportInitialize
	{
		internal Canvas canvas;

		public List<Style> Styles { get; } = new List<Style>();

		/// <summary>
		/// The stand-in lays a picture's elements out in absolute coordinates from (0, 0), as this
		/// reference made by CreateAbsolute(0, 0) asks.
		/// </summary>
		public TransformationReference TransformationReference { get; set; }

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
			Invalidate();
		}
	}

	public class TransformationReference
	{
		TransformationReference(Vector point)
		{
			Point = point;
		}

		public Vector Point { get; }

		public static TransformationReference CreateAbsolute(float x, float y)
		{
			return new TransformationReference(new Vector(x, y));
		}
	}
}
