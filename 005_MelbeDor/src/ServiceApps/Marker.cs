using System.Drawing;

namespace ServiceApps
{
	/// <summary>
	/// A vertical or horizontal marker line of the scope/analyzer: it keeps the pixels it covers
	/// so that it can be moved or taken away without redrawing the picture.
	/// </summary>
	internal class Marker
	{
		private Color color;
		private bool vertical;
		private int drawnAt = -1;

		public bool IsVisible;
		/// <summary>Position in data units (samples for a vertical marker, pixels for a horizontal one).</summary>
		public double Position;
		/// <summary>The pixels under the drawn line.</summary>
		public Color[] BackRGB;

		public Marker(Color iColor, bool iVertical)
		{
			color = iColor;
			vertical = iVertical;
		}

		/// <summary>Takes the line off, then draws it at (Position + offset) * scale from the middle of the picture.</summary>
		public void DrawMarker(double offset, double scale, Bitmap picture, bool onlyRemove)
		{
			RemoveMarker(picture);
			if (onlyRemove || !IsVisible)
				return;
			int size = vertical ? picture.Height : picture.Width;
			int at = (int)((Position + offset) * scale) + (vertical ? picture.Width : picture.Height) / 2;
			if (at < 0 || at >= (vertical ? picture.Width : picture.Height))
				return;
			BackRGB = new Color[size];
			for (int i = 0; i < size; i++)
			{
				int x = vertical ? at : i, y = vertical ? i : at;
				BackRGB[i] = picture.GetPixel(x, y);
				picture.SetPixel(x, y, color);
			}
			drawnAt = at;
		}

		public void RemoveMarker(Bitmap picture)
		{
			if (drawnAt >= 0 && BackRGB != null)
				for (int i = 0; i < BackRGB.Length; i++)
				{
					int x = vertical ? drawnAt : i, y = vertical ? i : drawnAt;
					if (x < picture.Width && y < picture.Height)
						picture.SetPixel(x, y, BackRGB[i]);
				}
			drawnAt = -1;
		}

		/// <summary>The picture was drawn anew: what was under the line is gone.</summary>
		public void ResPicture()
		{
			drawnAt = -1;
			BackRGB = null;
		}
	}
}
