/*
 * Draws a straight segment on a bitmap by stepping one pixel at a time along the axis the segment
 * spans further and computing the other coordinate by integer interpolation. The stepped range is
 * clamped to the image, and computed pixels outside it are skipped.
 */
using System;
using System.Drawing;

namespace TelmeDor
{
    public static class PelnoZosDraw
    {
        /// <summary>
        /// Funkcja odpowiadająca za rysowanie prostej poprzez dane 2 punkty
        /// </summary>
        public static void DrawLine2P(System.Drawing.Bitmap picture, System.Drawing.Point lastP, System.Drawing.Point newP, System.Drawing.Color color)
        {
			int alongChar = 0;
			int shortChar = 0;

			int step;
			int a;
			int b;

			// Steep segments step along Y; e.g. (0,0) to (2,5) sets x = 2*y/5 for y = 0..4.
			if (Math.Abs(newP.X - lastP.X) < Math.Abs(newP.Y - lastP.Y))
			{
				step = 1;
				if (newP.Y < lastP.Y)
				{
					step = -1;
				}

				a = lastP.Y;
				b = newP.Y;

				if (lastP.Y < 0)
                {
					a = 0;
                }
				if (lastP.Y >= picture.Height)
                {
					a = picture.Height - 1;
                }
				if (newP.Y < 0)
                {
					b = 0;
                }
				if (newP.Y >= picture.Height)
                {
					b = picture.Height - 1;
                }
				shortChar = a;
				while (shortChar != b)
				{
					// Uses the unclamped end points, so clamping the range keeps the slope
					// unchanged.
					alongChar = (newP.X - lastP.X) * (shortChar - lastP.Y) / (newP.Y - lastP.Y) + lastP.X;
					if (alongChar >= 0 && alongChar < picture.Width)
					{
						picture.SetPixel(alongChar, shortChar, color);
					}
					else
					{
						step = Math.Sign(newP.Y - lastP.Y);
					}
					shortChar += step;
				}
			}
			else
			{
				step = 1;
				if (newP.X < lastP.X)
				{
					step = -1;
				}
				int pp = lastP.X;
				int pk = newP.X;

				if (lastP.X < 0)
					pp = 0;
				if (lastP.X >= picture.Width)
					pp = picture.Width - 1;

				if (newP.X < 0)
					pk = 0;
				if (newP.X >= picture.Width)
					pk = picture.Width - 1;

				alongChar = pp;
				while (alongChar != pk)
				{
					// Here dx is zero only when both points coincide, and then pp equals pk, so
					// the loop never divides.
					shortChar = (newP.Y - lastP.Y) * (alongChar - lastP.X) / (newP.X - lastP.X) + lastP.Y;
					if (shortChar >= 0 && shortChar < picture.Height)
					{
						picture.SetPixel(alongChar, shortChar, color);
					}
					alongChar += step;
				}
			}
		}
    }
}
