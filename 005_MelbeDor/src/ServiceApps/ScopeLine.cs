using System;
using System.Drawing;
using TelmeDor;
using AlnoTo;
using Direct = AlnoTo.Direct;

namespace ServiceApps
{
	/// <summary>
	/// One channel of the oscilloscope: its colour, vertical scale and offset; draws its samples,
	/// read from the kernel's scope buffer, onto the scope picture.
	/// </summary>
	internal class ScopeLine
	{
		private int channel;
		private OscilloscopeCtrl parent;

		public Color Color = Color.Cyan;
		/// <summary>Units of the signal per vertical grid division.</summary>
		public double unitPerDivY = 1.0;
		/// <summary>Vertical offset, in grid divisions.</summary>
		public double OffsetY;

		public ScopeLine(int ch, OscilloscopeCtrl ctrl)
		{
			channel = ch;
			parent = ctrl;
		}

		/// <summary>
		/// Draws the samples from startPos (+ trigger position) up to endPos at the pixels istartX..iendX.
		/// iendX comes back as the last pixel drawn. False when nothing could be drawn.
		/// </summary>
		public bool DrawAll(Bitmap picture, bool dotsOnly, int trigPos, int endPos, int startPos, int istartX, ref int iendX)
		{
			double pixelPerDiv = parent.PixelPerDiv;
			double samplePerPix = parent.SecPerDivX * parent.BaseSampleRate / (pixelPerDiv > 0 ? pixelPerDiv : 1);
			if (pixelPerDiv <= 0 || samplePerPix <= 0 || unitPerDivY == 0)
				return false;
			int count = iendX - istartX;
			if (count <= 0)
				return true;

			double[] data = new double[count];
			byte[] lastMin = new byte[count];
			int numb = count;
			Direct.Service.Oscilloscope.GetData(channel, istartX, samplePerPix, (int)pixelPerDiv, startPos + trigPos, endPos, ref numb, ref data, ref lastMin);
			if (numb < 0 || data == null)
				return false;
			if (numb > data.Length)
				numb = data.Length;
			iendX = istartX + numb;

			int mid = picture.Height / 2;
			Point last = Point.Empty;
			for (int i = 0; i < numb; i++)
			{
				double yy = mid - (data[i] / unitPerDivY + OffsetY) * pixelPerDiv;
				if (yy < 0) yy = 0;
				if (yy > picture.Height - 1) yy = picture.Height - 1;
				Point p = new Point(istartX + i, (int)yy);
				if (p.X >= picture.Width)
					break;
				if (dotsOnly || i == 0)
					picture.SetPixel(p.X, p.Y, Color);
				else
					PelnoZosDraw.DrawLine2P(picture, last, p, Color);
				last = p;
			}
			return true;
		}
	}
}
