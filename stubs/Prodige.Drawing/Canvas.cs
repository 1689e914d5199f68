// Stand-in for the Prodige.Drawing vector drawing library, which no registry serves:
// the Windows Forms control that paints a picture with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Prodige.Drawing
{
	public class Canvas : ScrollableControl
	{
		Picture picture;
		bool autoSizePicture;

		public Canvas()
		{
			AutoScroll = true;
			DoubleBuffered = true;
			ResizeRedraw = true;
		}

		public Picture Picture
		{
			get { return picture; }
			set
			{
				if (picture != null)
				{
					picture.canvas = null;
				}
				picture = value;
				if (picture != null)
				{
					picture.canvas = this;
				}
				PictureChanged();
			}
		}

		/// <summary>
		/// Shows the picture's bounds AutoSizePadding in from the corner, the scroll area fitting them.
		/// </summary>
		public bool AutoSizePicture
		{
			get { return autoSizePicture; }
			set { autoSizePicture = value; PictureChanged(); }
		}

		public Size AutoSizePadding { get; set; }

		internal void PictureChanged()
		{
			if (autoSizePicture && picture != null)
			{
				FRectangle b = picture.Bounds;
				Size size = new Size((int) Math.Ceiling(b.Width) + 2 * AutoSizePadding.Width,
					(int) Math.Ceiling(b.Height) + 2 * AutoSizePadding.Height);
				if (AutoScrollMinSize != size)
				{
					AutoScrollMinSize = size;
				}
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (picture == null)
			{
				return;
			}
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			if (autoSizePicture)
			{
				FRectangle b = picture.Bounds;
				e.Graphics.TranslateTransform(AutoSizePadding.Width - b.X, AutoSizePadding.Height - b.Y);
			}
			picture.Draw(e.Graphics);
		}
	}
}
