using System.Globalization;
using System;
using System.Resources; 

namespace AlnoTo
{
    /// <summary>
    /// Double precision type defined for explicit portability consideration using interop engine.
    /// </summary>
    public struct NCdouble: IComparable, IFormattable, IComparable<Double>, IEquatable<Double>
    {
        Double fValue;

        /// <summary>
        /// Automatic type casting overload
        /// </summary>
        public static implicit operator Double(NCdouble iValue)
        {
            return iValue.fValue;
        }
 		
        /// <summary>
        /// Automatic type casting overload
        /// </summary>
       	public static implicit operator NCdouble(int iValue)
        {
            NCdouble ret;
            ret.fValue = iValue;
            return ret;
        }

        /// <summary>
        /// Automatic type casting overload
        /// </summary>
       	public static implicit operator NCdouble(uint iValue)
        {
            NCdouble ret;
            ret.fValue = iValue;
            return ret;
        }

        /// <summary>
        /// Automatic type casting overload
        /// </summary>
       	public static implicit operator NCdouble(short iValue)
        {
            NCdouble ret;
            ret.fValue = iValue;
            return ret;
        }

        /// <summary>
        /// Automatic type casting overload
        /// </summary>
       	public static implicit operator NCdouble(ushort iValue)
        {
            NCdouble ret;
            ret.fValue = iValue;
            return ret;
        }

        /// <summary>
        /// Automatic type casting overload
        /// </summary>
       	public static implicit operator NCdouble(byte iValue)
        {
            NCdouble ret;
            ret.fValue = iValue;
            return ret;
        }

        /// <summary>
        /// Automatic type casting overload
        /// </summary>
       	public static implicit operator NCdouble(sbyte iValue)
        {
            NCdouble ret;
            ret.fValue = iValue;
            return ret;
        }

        /// <summary>
        /// Automatic type casting overload
        /// </summary>
        public static implicit operator NCdouble(Double iValue)
        {
            NCdouble ret;
            ret.fValue = iValue;
            return ret;
        }

        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator int(NCdouble iValue)
        {
            return (int)iValue.fValue;
        }

        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator uint(NCdouble iValue)
        {
            return (uint)iValue.fValue;
        }

        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator short(NCdouble iValue)
        {
            return (short)iValue.fValue;
        }

        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator ushort(NCdouble iValue)
        {
            return (ushort)iValue.fValue;
        }

        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator byte(NCdouble iValue)
        {
            return (byte)iValue.fValue;
        }

        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator sbyte(NCdouble iValue)
        {
            return (sbyte)iValue.fValue;
        }

        /// <summary>
        /// Explicit type casting overload
        /// </summary>
       	public static explicit operator float(NCdouble iValue)
        {
            return (float)iValue.fValue;
        }
		
        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator NCdouble(float iValue)
        {
            NCdouble ret;
            ret.fValue = iValue;
            return ret;
        }
		
        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator NCdouble(long iValue)
        {
            NCdouble ret;
            ret.fValue = iValue;
            return ret;
        }

        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator NCdouble(ulong iValue)
        {
            NCdouble ret;
            ret.fValue = iValue;
            return ret;
        }
		
        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator NCdouble(NCfloat iValue)
        {
            NCdouble ret;
            ret.fValue = iValue;
            return ret;
        }
		
        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator +(NCdouble a)
        {
            NCdouble ret;
            ret.fValue = a.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator -(NCdouble a)
        {
            NCdouble ret;
            ret.fValue = -a.fValue;
            return ret;
        }
		
        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator +(NCdouble a, NCdouble b)
        {
            NCdouble ret;
            ret.fValue = a.fValue + b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator -(NCdouble a, NCdouble b)
        {
            NCdouble ret;
            ret.fValue = a.fValue - b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator *(NCdouble a, NCdouble b)
        {
            NCdouble ret;
            ret.fValue = a.fValue * b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator /(NCdouble a, NCdouble b)
        {
            NCdouble ret;
            ret.fValue = a.fValue / b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator +(Double a, NCdouble b)
        {
            NCdouble ret;
            ret.fValue = a + b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator -(Double a, NCdouble b)
        {
            NCdouble ret;
            ret.fValue = a - b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator *(Double a, NCdouble b)
        {
            NCdouble ret;
            ret.fValue = a * b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator /(Double a, NCdouble b)
        {
            NCdouble ret;
            ret.fValue = a / b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator +(NCdouble a, Double b)
        {
            NCdouble ret;
            ret.fValue = a.fValue + b;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator -(NCdouble a, Double b)
        {
            NCdouble ret;
            ret.fValue = a.fValue - b;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator *(NCdouble a, Double b)
        {
            NCdouble ret;
            ret.fValue = a.fValue * b;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCdouble
        /// </summary>
        public static NCdouble operator /(NCdouble a, Double b)
        {
            NCdouble ret;
            ret.fValue = a.fValue / b;
            return ret;
        }
		
        /// <summary>
        /// Automatic type casting overload
        /// </summary>
        /// <remarks>NB: Conversionee depends on current culture; if <paramref name="iValue"/> string decimal 
        /// separator confilicts with current culture decimal separator, they are temporarily swapped 
        /// to ensure correct conversion</remarks>
        public static implicit operator NCdouble(String iValue)
        {
            NCdouble ret;

            ret.fValue = System.Convert.ToDouble(iValue.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));

            return ret;
        }

		public int CompareTo(Object obj)
      {
         if      (obj is NCdouble)   return CompareTo((NCdouble)obj);
		 else if (obj is NCfloat) return CompareTo((Double)(float)(NCfloat)obj);
		 else 							return fValue.CompareTo(obj);
      }

      /// <summary>
      /// Compare this <c>NCdouble</c> object with <paramref name="obj"/> one.
      /// </summary>
      /// <param name="obj">Object with which this object must be compared</param>
      public int CompareTo(NCdouble obj)
      {
         return fValue.CompareTo(obj.fValue);
      }

      /// <summary>
      /// Compare this <c>Double</c> object with <paramref name="other"/> one.
      /// </summary>
      /// <param name="other">Object with which this object must be compared</param>
      public int CompareTo(Double other)
      {
         return fValue.CompareTo(other);
      }

      public bool Equals(Double other)
      {
         return fValue.Equals(other);
      }
		
        /// <summary>
        /// Overload of the standard type cast; it prevents funny issues due to locale when converting to <c>string</c>
        /// </summary>
		
        public static implicit operator String(NCdouble iValue)
        {
            return iValue.ToString();
        }

	    /// <summary>
        /// Overload of ToString which prevents funny issues due to locale decimal separator
        /// </summary>
		public override String ToString()
        {
            return fValue.ToString().Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
        }

        /// <summary>
        /// Overload of ToString which prevents funny issues due to locale decimal separator
        /// </summary>
        public String ToString(String iFormat)
        {
            return fValue.ToString(iFormat).Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
        }

        /// <summary>
        /// Overload of ToString which prevents funny issues due to locale decimal separator
        /// </summary>
        public String ToString(IFormatProvider iProvider)
        {
            return fValue.ToString(iProvider).Replace(NumberFormatInfo.GetInstance(iProvider).NumberDecimalSeparator, ".");
        }

        /// <summary>
        /// Overload of ToString which prevents funny issues due to locale decimal separator
        /// </summary>
        public String ToString(String iFormat, IFormatProvider iProvider)
        {
            return fValue.ToString(iFormat, iProvider).Replace(NumberFormatInfo.GetInstance(iProvider).NumberDecimalSeparator, ".");
        }

        public static NCdouble FromObject(Object iValue)
        {
            NCdouble ret;

            if(iValue is NCdouble)		ret = (NCdouble)iValue;
            else if(iValue is Double)	ret.fValue = (Double)iValue;
            else if(iValue is float)	ret.fValue = (float)iValue;
            else if(iValue is Int64)	ret.fValue = (Int64)iValue;
            else if(iValue is UInt64)	ret.fValue = (UInt64)iValue;
            else if(iValue is Int32)	ret.fValue = (Int32)iValue;
            else if(iValue is UInt32)	ret.fValue = (UInt32)iValue;
            else if(iValue is Int16)	ret.fValue = (Int16)iValue;
            else if(iValue is UInt16)	ret.fValue = (UInt16)iValue;
            else if(iValue is SByte)	ret.fValue = (SByte)iValue;
            else if(iValue is Byte)		ret.fValue = (Byte)iValue;
            else if(iValue is String)	ret.fValue = (NCdouble)(String)iValue;
            else throw new InvalidCastException("iValue is: " + iValue.GetType().Name);

            return ret;
        }
    }
}
