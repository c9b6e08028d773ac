/*
 * Homogeneous 4x4 transformation of the visualizer's scene: the columns x, y, z (rotation part)
 * and w (translation, w.W = 1), stored as in Matrix4, whose indexer, FlatMatrix and comparison it
 * shares. Like Matrix4's, the copy constructors copy the columns, and the products return matH4.
 */
using System;
using System.Globalization;

namespace GLVisualizerNET
{
	public class matH4 : Matrix4
	{
		/// <summary>Column x of the rotation part.</summary>
		public vecH4 x { get { return XColumn; } set { XColumn = value; } }
		/// <summary>Column y of the rotation part.</summary>
		public vecH4 y { get { return YColumn; } set { YColumn = value; } }
		/// <summary>Column z of the rotation part.</summary>
		public vecH4 z { get { return ZColumn; } set { ZColumn = value; } }
		/// <summary>Column w: the translation.</summary>
		public vecH4 w { get { return WColumn; } set { WColumn = value; } }

		/// <summary>Identity.</summary>
		public matH4() : base() { }

		/// <summary>Translation by (xpos, ypos, zpos), rotation part identity.</summary>
		public matH4(double xpos, double ypos, double zpos) : base(xpos, ypos, zpos) { }

		/// <summary>Rotation about axis (through the origin) by angle in radians.</summary>
		public matH4(vecH4 axis, double angle) : base(axis, angle) { }

		/// <summary>Matrix of the four given columns (taken over, not copied).</summary>
		public matH4(vecH4 xcol, vecH4 ycol, vecH4 zcol, vecH4 wcol) : base(xcol, ycol, zcol, wcol) { }

		/// <summary>Row-major flat matrix of 16 values (as FlatMatrix gives it).</summary>
		public matH4(double[] flatmx) : base(flatmx) { }

		/// <summary>Copy of a matrix: the columns are copied, so the two stay independent.</summary>
		public matH4(Matrix4 mx) : base(mx) { }

		/// <summary>
		/// Matrix from its text: the 16 values row by row, separated by commas, semicolons or
		/// blanks, with '.' as decimal point (as a view point file holds it).
		/// </summary>
		public matH4(string text)
			: this(Array.ConvertAll(text.Split(new[] { ',', ';', ' ', '\t', '\r', '\n', '{', '}' }, StringSplitOptions.RemoveEmptyEntries),
				s => double.Parse(s, CultureInfo.InvariantCulture))) { }

		/// <summary>Transposed copy.</summary>
		public new matH4 Transpose()
		{
			return new matH4(base.Transpose());
		}

		/// <summary>
		/// Inverse (Gauss-Jordan with partial pivoting, so scaled and sheared transformations are
		/// inverted too). A singular matrix throws an ArithmeticException.
		/// </summary>
		public new matH4 Inverse()
		{
			double[,] a = new double[4, 8];
			for (int r = 0; r < 4; ++r)
			{
				for (int c = 0; c < 4; ++c) a[r, c] = this[r, c];
				a[r, 4 + r] = 1.0;
			}
			for (int c = 0; c < 4; ++c)
			{
				int piv = c;
				for (int r = c + 1; r < 4; ++r)
					if (Math.Abs(a[r, c]) > Math.Abs(a[piv, c])) piv = r;
				if (Math.Abs(a[piv, c]) < 1e-300) throw new ArithmeticException("Matrix is singular.");
				for (int k = 0; k < 8; ++k) { double t = a[c, k]; a[c, k] = a[piv, k]; a[piv, k] = t; }
				double d = a[c, c];
				for (int k = 0; k < 8; ++k) a[c, k] /= d;
				for (int r = 0; r < 4; ++r)
				{
					if (r == c || a[r, c] == 0.0) continue;
					double f = a[r, c];
					for (int k = 0; k < 8; ++k) a[r, k] -= f * a[c, k];
				}
			}
			matH4 inv = new matH4();
			for (int r = 0; r < 4; ++r)
				for (int c = 0; c < 4; ++c) inv[r, c] = a[r, 4 + c];
			return inv;
		}

		static public matH4 operator *(matH4 lhs, matH4 rhs)
		{
			return new matH4((Matrix4)lhs * (Matrix4)rhs);
		}

		static public matH4 operator *(matH4 lhs, Double rhs)
		{
			return new matH4((Matrix4)lhs * rhs);
		}

		static public vecH4 operator *(matH4 mx, vecH4 vec)
		{
			return (Matrix4)mx * vec;
		}
	};
}
