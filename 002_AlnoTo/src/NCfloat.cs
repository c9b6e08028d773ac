using System;
using System.Globalization;
using System.Resources; 

namespace AlnoTo
{
    /// <summary>
    /// Float precision type defined for explicit portability consideration using interop engine.
    /// </summary>
    public struct NCfloat: IComparable, IFormattable, IComparable<float>, IEquatable<float>
    {
        float fValue;

        /// <summary>
        /// Automatic type casting overload
        /// </summary>
        public static implicit operator float(NCfloat iValue)
        {
            return iValue.fValue;
        }
 		
        /// <summary>
        /// Automatic type casting overload
        /// </summary>
       	public static implicit operator NCfloat(float iValue)
        {
            NCfloat ret;
            ret.fValue = iValue;
            return ret;
        }

        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator double(NCfloat iValue)
        {
            return iValue.fValue;
        }
		
        /// <summary>
        /// Explicit type casting overload
        /// </summary>
        public static explicit operator NCfloat(double iValue)
        {
            NCfloat ret;
            ret.fValue = (float)iValue;
            return ret;
        }

        public static explicit operator NCfloat(NCdouble iValue)
        {
            NCfloat ret;
            ret.fValue = (float)(float)iValue;
            return ret;
        }
		
        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator +(NCfloat a)
        {
            NCfloat ret;
            ret.fValue = a.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator -(NCfloat a)
        {
            NCfloat ret;
            ret.fValue = -a.fValue;
            return ret;
        }
		
        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator +(NCfloat a, NCfloat b)
        {
            NCfloat ret;
            ret.fValue = a.fValue + b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator -(NCfloat a, NCfloat b)
        {
            NCfloat ret;
            ret.fValue = a.fValue - b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator *(NCfloat a, NCfloat b)
        {
            NCfloat ret;
            ret.fValue = a.fValue * b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator /(NCfloat a, NCfloat b)
        {
            NCfloat ret;
            ret.fValue = a.fValue / b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator +(float a, NCfloat b)
        {
            NCfloat ret;
            ret.fValue = a + b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator -(float a, NCfloat b)
        {
            NCfloat ret;
            ret.fValue = a - b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator *(float a, NCfloat b)
        {
            NCfloat ret;
            ret.fValue = a * b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator /(float a, NCfloat b)
        {
            NCfloat ret;
            ret.fValue = a / b.fValue;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator +(NCfloat a, float b)
        {
            NCfloat ret;
            ret.fValue = a.fValue + b;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator -(NCfloat a, float b)
        {
            NCfloat ret;
            ret.fValue = a.fValue - b;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator *(NCfloat a, float b)
        {
            NCfloat ret;
            ret.fValue = a.fValue * b;
            return ret;
        }

        /// <summary>
        /// Operator specific for NCfloat
        /// </summary>
        public static NCfloat operator /(NCfloat a, float b)
        {
            NCfloat ret;
            ret.fValue = a.fValue / b;
            return ret;
        }
		
        /// <summary>
        /// Automatic type casting overload
        /// </summary>
        /// <remarks>NB: Conversionee depends on current culture; if <paramref name="iValue"/> string decimal 
        /// separator confilicts with current culture decimal separator, they are temporarily swapped 
        /// to ensure correct conversion</remarks>
        public static implicit operator NCfloat(String iValue)
        {
            NCfloat ret;

            ret.fValue = System.Convert.ToSingle(iValue.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));

            return ret;
        }
        public int CompareTo(Object obj)
      {
         if(obj is NCfloat)		 return CompareTo((NCfloat)obj);
		 else if(obj is NCdouble) return ((Double)fValue).CompareTo((Double)(NCdouble)obj);
		 else 								return fValue.CompareTo(obj);
      }

      /// <summary>
      /// Compare this <c>NCfloat</c> object with <paramref name="obj"/> one.
      /// </summary>
      /// <param name="obj">Object with which this object must be compared</param>
      public int CompareTo(NCfloat obj)
      {
         return fValue.CompareTo(obj.fValue);
      }

      /// <summary>
      /// Compare this <c>float</c> object with <paramref name="other"/> one.
      /// </summary>
      /// <param name="other">Object with which this object must be compared</param>
      public int CompareTo(float other)
      {
         return fValue.CompareTo(other);
      }

		public bool Equals(float other)
      {
         return fValue.Equals(other);
      }
		
        /// <summary>
        /// Overload of the standard type cast; it prevents funny issues due to locale when converting to <c>string</c>
        /// </summary>
		
        public static implicit operator String(NCfloat iValue)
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
        public String ToString(String iFormat, IFormatProvider iProvider)
        {
            return fValue.ToString(iFormat, iProvider).Replace(NumberFormatInfo.GetInstance(iProvider).NumberDecimalSeparator, ".");
        }

        /// <summary>
        /// Overload of ToString which prevents funny issues due to locale decimal separator
        /// </summary>
        public String ToString(IFormatProvider iProvider)
        {
            return fValue.ToString(iProvider).Replace(NumberFormatInfo.GetInstance(iProvider).NumberDecimalSeparator, ".");
        }

        public static NCfloat FromObject(Object iValue)
        {
            NCfloat ret;

             if(iValue is NCdouble)		return (NCfloat)(NCdouble)iValue;
            else if(iValue is NCfloat)  return (NCfloat)iValue;
            else if(iValue is Double)	ret.fValue = (float)(Double)iValue;
            else if(iValue is float)	ret.fValue = (float)iValue;
            else if(iValue is Int64)	ret.fValue = (float)(Int64)iValue;
            else if(iValue is UInt64)	ret.fValue = (float)(UInt64)iValue;
            else if(iValue is Int32)	ret.fValue = (Int32)iValue;
            else if(iValue is UInt32)	ret.fValue = (float)(UInt32)iValue;
            else if(iValue is Int16)	ret.fValue = (Int16)iValue;
            else if(iValue is UInt16)	ret.fValue = (UInt16)iValue;
            else if(iValue is SByte)	ret.fValue = (SByte)iValue;
            else if(iValue is Byte)		ret.fValue = (Byte)iValue;
            else if(iValue is String)	ret.fValue = (NCfloat)(String)iValue;
            else throw new InvalidCastException("iValue is: " + iValue.GetType().Name);

            return ret;
        }
    }
}
