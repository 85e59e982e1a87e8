/*
 * Static GDI+ helpers that convert between integer and float geometry and paint rectangles. They
 * draw outlines with optional rounded corners, a linear gradient fill, and a gradient split into
 * two halves with edge lines. Callers pass in the Graphics, and pens and brushes are created on
 * each call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Interop
{
	internal class DrawingUtil
	{

		/// <summary>
		/// Each cast truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2. Size and position
		/// are truncated separately rather than rounded to edges.
		/// </summary>
		public static Rectangle ToRectangle(RectangleF rect)
		{
			return new Rectangle(
				(int)rect.X,
				(int)rect.Y,
				(int)rect.Width,
				(int)rect.Height
				);
		}
		public static RectangleF ToRectangleF(Rectangle r)
		{
			var res = new RectangleF();
			res.X = r.X;
			res.Y = r.Y;
			res.Width = r.Width;
			res.Height = r.Height;
			return res;
		}


		public static Point ToPoint(PointF pf)
		{
			return new Point(
				(int)pf.X,
				(int)pf.Y
				);
		}
		public static System.Drawing.PointF GetCenter(System.Drawing.RectangleF r)
		{
			System.Drawing.PointF pt = r.Location;
			pt.X += r.Width / 2;
			pt.Y += r.Height / 2;
			return pt;
		}


		public static void DrawRect(Graphics GR, RectangleF rect, float Radius, System.Drawing.Color Color)
		{
			var pen = new System.Drawing.Pen(Color);
			if (Radius <= 0)
			{
				GR.DrawRectangle(pen, ToRectangle(rect));
				return;
			}
			// AddArc takes Radius as the size of the arc's bounding box, which is the corner
			// diameter. It is clamped to the floor of each side minus 2, so a 10.6 by 5 rectangle
			// with Radius 8 gets 3.
			Radius = (float)Math.Min(Radius, Math.Floor(rect.Width) - 2);
			Radius = (float)Math.Min(Radius, Math.Floor(rect.Height) - 2);
			var p = new System.Drawing.Drawing2D.GraphicsPath();
			// Four quarter arcs run clockwise from the top-left corner at 180 degrees, and
			// CloseAllFigures joins them with the straight sides.
			p.AddArc(rect.X, rect.Y, Radius, Radius, 180, 90);
			p.AddArc(rect.Right - Radius, rect.Y, Radius, Radius, 270, 90);
			p.AddArc(rect.Right - Radius, rect.Bottom - Radius, Radius, Radius, 0, 90);
			p.AddArc(rect.X, rect.Bottom - Radius, Radius, Radius, 90, 90);
			p.CloseAllFigures();
			GR.DrawPath(pen, p);
		}

		public static void FillGradientRectangle(Graphics GR, RectangleF rect,
			Orientation orientation, Color clr1, Color clr2)
		{
			var r = rect;
			float dir = 0;
			if (orientation == Orientation.Vertical)
				dir = 270F;
			if (orientation == Orientation.Horizontal)
				dir = 0F;
			// LinearGradientBrush cannot be built from an empty rectangle, so an area with zero or
			// negative size draws nothing. An angle of 270 runs upward, putting clr1 at the bottom
			// and clr2 at the top, while 0 runs from left to right.
			if ((r.Height > 0) & (r.Width > 0))
			{
				var lgbr = new System.Drawing.Drawing2D.LinearGradientBrush(r, clr1, clr2, dir, false);
				try
				{
					GR.FillRectangle(lgbr, r);
				}
				finally
				{
					lgbr.Dispose();
				}
			}
		}
		public static void DrawSplitGradient(Graphics GR, RectangleF rect,
			Orientation orientation, Color firstColor, Color seperatorColor, Color lastColor)
		{
			var rect1 = rect;
			var rect2 = rect;
			float dir = 0;
			if (orientation == Orientation.Vertical)
			{
				dir = 270F;
				// For a vertical split, rect1 is the top half and rect2 the bottom half. A height
				// of 21 gives both halves 10.5, with rect2 moved down by 10.5.
				rect1.Height = rect1.Height / 2F;
				rect2.Height = rect.Height - rect1.Height;
				rect2.Y += rect1.Height;
			}
			if (orientation == Orientation.Horizontal)
			{
				dir = 0F;
				rect1.Width = rect1.Width / 2F;
				rect2.Width = rect.Width - rect1.Width;
				// For a horizontal split, rect2 is the left half and rect1 is moved to start where
				// rect2 ends. A width of 100 at X 0 puts rect2 at 0..50 and rect1 at 50..100.
				rect1.X = rect2.Right;
			}
			if ((rect1.Height > 0) & (rect1.Width > 0))
			{
				// Together the two brushes run from firstColor at the bottom or left, through
				// seperatorColor at the middle, to lastColor at the top or right.
				var lgbr1 = new System.Drawing.Drawing2D.LinearGradientBrush(rect2, firstColor, seperatorColor, dir, false);
				var lgbr2 = new System.Drawing.Drawing2D.LinearGradientBrush(rect1, seperatorColor, lastColor, dir, false);
				GR.FillRectangle(lgbr2, rect1);
				GR.FillRectangle(lgbr1, rect2);
				lgbr2.Dispose();
				lgbr1.Dispose();
			}
			if (orientation == Orientation.Vertical)
			{
				var p1 = new System.Drawing.Pen(seperatorColor, (float)1);
				var p2 = new System.Drawing.Pen(lastColor, (float)1);
				// Draws a one-pixel line along the top edge of each half, in lastColor for the
				// upper half and seperatorColor at the middle. The line ends at Right - 1 so it
				// stays inside the rectangle.
				GR.DrawLine(p2, rect1.Left, rect1.Top, rect1.Right - 1, rect1.Top);
				GR.DrawLine(p1, rect2.Left, rect2.Top, rect2.Right - 1, rect2.Top);
				p1.Dispose();
				p2.Dispose();
			}
			if (orientation == Orientation.Horizontal)
			{
				var p1 = new System.Drawing.Pen(firstColor, (float)1);
				var p2 = new System.Drawing.Pen(seperatorColor, (float)1);
				var p3 = new System.Drawing.Pen(lastColor, (float)1);

				// Draws vertical edge lines in firstColor on the left, seperatorColor at the
				// middle and lastColor on the right.
				GR.DrawLine(p1, rect2.Left, rect2.Top, rect2.Left, rect2.Bottom - 1);
				GR.DrawLine(p2, rect2.Right, rect2.Top, rect2.Right, rect2.Bottom - 1);
				GR.DrawLine(p3, rect1.Right, rect1.Top, rect1.Right, rect1.Bottom - 1);
				p1.Dispose();
				p2.Dispose();
				p3.Dispose();
			}
		}

		/// <summary>
		/// Padding larger than the rectangle leaves a negative width or height, which is returned
		/// as is.
		/// </summary>
		public static Rectangle DeflateRectangle(Rectangle R, System.Windows.Forms.Padding P)
		{
			R.X += P.Left;
			R.Width -= P.Left + P.Right;
			R.Y += P.Top;
			R.Height -= P.Top + P.Bottom;
			return R;
		}

	}




}
