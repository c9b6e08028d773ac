/*
 * A mutable 2D vector with arithmetic operators, dot and cross products, normalisation and
 * rotation by degrees; operators and Rotate return new instances, while Normalize changes the
 * vector passed in.
 */
namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    using System;

    public class MyVector
    {
        public double x;
        public double y;

        public double Length
        {
            get
            {
                return Math.Sqrt((x * x) + (y * y));
            }
        }

        /// <summary>
        /// Works on the argument, not this instance: it divides a's own components by its length
        /// and returns that same object; a zero-length vector gives NaN components.
        /// </summary>
        public MyVector Normalize(MyVector a)
        {
            double len = Math.Abs(a.Length);
            a.x = a.x / len;
            a.y = a.y / len;
            return a;
        }

        public MyVector(double iX, double iY)
        {
            x = iX;
            y = iY;
        }

        public MyVector()
        {
            x = 0;
            y = 0;
        }

        public static MyVector operator +(MyVector a, MyVector b)
        {
            return new MyVector() { x = a.x + b.x, y = a.y + b.y };
        }

        public static MyVector operator -(MyVector a, MyVector b)
        {
            return new MyVector() { x = a.x - b.x, y = a.y - b.y };
        }

        public static MyVector operator *(double d, MyVector b)
        {
            return new MyVector() { x = d * b.x, y = d * b.y };
        }

        public static MyVector operator *(MyVector b, double d)
        {
            return new MyVector() { x = d * b.x, y = d * b.y };
        }

        public static MyVector operator /(MyVector b, double d)
        {
            return new MyVector() { x = b.x / d, y = b.y / d };
        }

        /// <summary>
        /// Vector times vector is the dot product, e.g. (1,2)*(3,4) = 11.
        /// </summary>
        public static double operator *(MyVector a, MyVector b)
        {
            return a.x * b.x + a.y * b.y;
        }

        /// <summary>
        /// Equals a.x*b.y - a.y*b.x, positive when b lies counterclockwise of a, e.g. (1,0),(0,1)
        /// gives 1.
        /// </summary>
        public static double CrossProduct(MyVector a, MyVector b)
        {
            return b.y * a.x - b.x * a.y;
        }

        /// <summary>
        /// Converts phi from degrees to radians and rotates counterclockwise about the origin, e.g.
        /// (1,0) by 90 gives about (0,1).
        /// </summary>
        public MyVector Rotate(double phi)
        {
            var me = new MyVector();
            phi = phi * Math.PI / 180;
            me.x = x * Math.Cos(phi) - y * Math.Sin(phi);
            me.y = x * Math.Sin(phi) + y * Math.Cos(phi);
            return me;
        }
    }
}
