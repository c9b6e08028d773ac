/*
 * A three-component vector over NCdouble with arithmetic operators, axis-direction construction
 * and tolerant comparison. Every operator builds a new vector through the double constructor and
 * leaves its operands unchanged. Equality and axis detection both use the same per-component
 * tolerance, Eps.
 */
using System;
using AlnoTo;
using GarviNia.Measure.Data;

namespace GarviNia.Measure.NCVector
{
	public class NCvec3
	{
		/// <summary>
		/// Absolute per-component tolerance, used by == and by Direction.
		/// </summary>
		public static readonly NCdouble Eps = (NCdouble)1e-5;

		public NCdouble x;
		public NCdouble y;
		public NCdouble z;

		public NCdouble Length { get { 
			return (NCdouble)Math.Sqrt(x*x+y*y+z*z);
			} }

		/// <summary>
		/// Returns a scaled copy of length 1. For example, (3,0,4) has length 5 and gives
		/// (0.6,0,0.8).
		/// </summary>
		public NCvec3 Unit { get { return this / (double)Length; } }

		public NCvec3()
		{
			x = (NCdouble)0;
			y = (NCdouble)0;
			z = (NCdouble)0;
		}
		public NCvec3(double xval, double yval, double zval)
		{
			x = (NCdouble)xval;
			y = (NCdouble)yval;
			z = (NCdouble)zval;
		}
		/// <summary>
		/// Any input other than a three-element array leaves the fields at their default values.
		/// </summary>
		public NCvec3(double[] xyz)
		{
			if (xyz != null && xyz.Length == 3)
			{
				x = (NCdouble)xyz[0];
				y = (NCdouble)xyz[1];
				z = (NCdouble)xyz[2];
			}
		}
		public NCvec3(NCvec3 vec)
		{
			x = vec.x;
			y = vec.y;
			z = vec.z;
		}
		/// <summary>
		/// Only the six axis directions set components. The remaining cases leave the fields at
		/// their defaults.
		/// </summary>
		public NCvec3(EDirection iDirection)
		{
			switch (iDirection)
			{
				case EDirection.XP:
					x = (NCdouble)1;
					y = (NCdouble)0;
					z = (NCdouble)0;
					break;
				case EDirection.XN:
					x = (NCdouble)(-1);
					y = (NCdouble)0;
					z = (NCdouble)0;
					break;
				case EDirection.YP:
					x = (NCdouble)0;
					y = (NCdouble)1;
					z = (NCdouble)0;
					break;
				case EDirection.YN:
					x = (NCdouble)0;
					y = (NCdouble)(-1);
					z = (NCdouble)0;
					break;
				case EDirection.ZP:
					x = (NCdouble)0;
					y = (NCdouble)0;
					z = (NCdouble)1;
					break;
				case EDirection.ZN:
					x = (NCdouble)0;
					y = (NCdouble)0;
					z = (NCdouble)(-1);
					break;
				case EDirection.Undefined:
					break;
				case EDirection.Error:
					break;
				case EDirection.Unknown:
					break;
				case EDirection.Custom:
					break;
			}
		}

		public static NCvec3 operator *(NCvec3 a, double d) {

			return new NCvec3((double)(a.x * d), (double)(a.y * d), (double)(a.z * d));
		}
		public static NCvec3 operator *(double d, NCvec3 a) {

			return a * d;
		}
		public static NCvec3 operator /(NCvec3 a, double d)
		{
			return new NCvec3((double)(a.x / d), (double)(a.y / d), (double)(a.z / d));
		}
		public static NCvec3 operator -(NCvec3 a)
		{
			return new NCvec3((double)(-a.x), (double)(-a.y), (double)(-a.z));
		}
		public static NCvec3 operator +(NCvec3 a, NCvec3 b) {

			return new NCvec3((double)(a.x + b.x), (double)(a.y + b.y), (double)(a.z + b.z));
		}
		public static NCvec3 operator -(NCvec3 a, NCvec3 b) {

			return new NCvec3((double)(a.x - b.x), (double)(a.y - b.y), (double)(a.z - b.z));
		}
		/// <summary>
		/// % is the dot product. For example, (1,2,3)%(4,5,6) = 4+10+18 = 32.
		/// </summary>
		public static NCdouble operator %(NCvec3 a, NCvec3 b) {
			return a.x*b.x + a.y*b.y + a.z*b.z;
		}
		/// <summary>
		/// Vector * vector is the cross product. For example, (1,0,0)*(0,1,0) gives (0,0,1).
		/// </summary>
		public static NCvec3 operator *(NCvec3 a, NCvec3 b) {

			return new NCvec3((double)(a.y * b.z - a.z * b.y), (double)(a.z * b.x - a.x * b.z), (double)(a.x * b.y - a.y * b.x));
		}

		/// <summary>
		/// Each component is compared within Eps, so (1,0,0) equals (1.000005,0,0) but not
		/// (1.00002,0,0).
		/// </summary>
		public static bool operator ==(NCvec3 a, NCvec3 b) {

			return Math.Abs(a.x - b.x) < Eps && Math.Abs(a.y - b.y) < Eps && Math.Abs(a.z - b.z) < Eps;
		}
		public static bool operator !=(NCvec3 a, NCvec3 b) { return !(a == b); }

		public override bool Equals(object obj)
		{
			if (obj is NCvec3)
				return this == (NCvec3)obj;
			else
				return false;
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Normalises the vector first, then looks for a component whose magnitude is within Eps of
		/// 1. For example, (0,-2,0) gives YN, (1,1,0) gives Custom, and a zero vector gives
		/// Undefined.
		/// </summary>
		public EDirection Direction()
		{
			if (Length > 0)
			{
				NCvec3 vek = this.Unit;
				if (Math.Abs(1 - Math.Abs(vek.x)) < Eps)
				{
					if (vek.x > 0) return EDirection.XP;
					return EDirection.XN;
				}
				else if (Math.Abs(1 - Math.Abs(vek.y)) < Eps) {
					if (vek.y > 0) return EDirection.YP;
					return EDirection.YN;
				}
				else if (Math.Abs(1 - Math.Abs(vek.z)) < Eps)
				{
					if (vek.z > 0) return EDirection.ZP;
					return EDirection.ZN;
				}
				else return EDirection.Custom;
			}
			return EDirection.Undefined;
		}
	}
}
