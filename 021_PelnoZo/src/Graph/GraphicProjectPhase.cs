using System;
using System.Drawing;

namespace PelnoZo
{
    /// <summary>
    /// Projection of the 3D tool path onto the graph plane.
    /// Phase I turns a point by the view angles (Fi about Z, then Theta about X) into view coordinates
    /// (its components along the view axes of the NVector);
    /// phase II scales, mirrors, swaps and shifts them into a point of the graph (Y upwards).
    /// </summary>
    public static class GraphicProjectPhase
    {
        /// <summary>View state that a projection needs (a copy of GraphTrans).</summary>
        public struct TransData
        {
            public double Fi, Theta, Scaling, OX, OY;
            public bool MirrorX, MirrorY, AxChange;
        }

        /// <summary>The view's axes in machine coordinates: n1 to the right, n2 upwards, n3 towards the viewer.</summary>
        public struct NVector
        {
            public GraphicTestVector n1, n2, n3;
        }

        public struct IPoint
        {
            public double X;
            public double Y;
            public int intX { get { return (int)Math.Round(X); } }
            public int intY { get { return (int)Math.Round(Y); } }
            public static bool operator ==(IPoint a, IPoint b) { return a.intX == b.intX && a.intY == b.intY; }
            public static bool operator !=(IPoint a, IPoint b) { return !(a == b); }
            public override bool Equals(object obj) { return obj is IPoint && (IPoint)obj == this; }
            public override int GetHashCode() { return intX ^ (intY << 16); }
        }

        public struct cPoint
        {
            public IPoint iPoint;
            public Color iColor;
        }

        public static NVector CalculateNormalVector(Color color, TransData trans)
        {
            double fi = trans.Fi * Math.PI / 180.0, theta = trans.Theta * Math.PI / 180.0;
            double sf = Math.Sin(fi), cf = Math.Cos(fi), st = Math.Sin(theta), ct = Math.Cos(theta);
            NVector n = new NVector();
            n.n1 = new GraphicTestVector(cf, -sf, 0, color);
            n.n2 = new GraphicTestVector(sf * ct, cf * ct, -st, color);
            n.n3 = new GraphicTestVector(sf * st, cf * st, ct, color);
            return n;
        }

        public static GraphicTestVector ProjectPhaseI(GraphicTestVector v, TransData trans, NVector n)
        {
            GraphicTestVector r = new GraphicTestVector(Dot(v, n.n1), Dot(v, n.n2), Dot(v, n.n3), v.Color);
            r.id = v.id;
            return r;
        }

        static double Dot(GraphicTestVector a, GraphicTestVector b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        /// <summary>View coordinates mirrored and swapped as the screen shows them, before scaling and shift.</summary>
        internal static void ToScreenAxes(GraphicTestVector v, TransData trans, out double a, out double b)
        {
            a = trans.AxChange ? v.Y : v.X;
            b = trans.AxChange ? v.X : v.Y;
            if (trans.MirrorX) a = -a;
            if (trans.MirrorY) b = -b;
        }

        public static cPoint ProjectPhaseII(GraphicTestVector v, TransData trans)
        {
            double a, b;
            ToScreenAxes(v, trans, out a, out b);
            // the shift is kept in the unmirrored, unswapped frame (see GraphControl.Zoom/Fit)
            double ox = trans.AxChange ? trans.OY : trans.OX;
            double oy = trans.AxChange ? trans.OX : trans.OY;
            if (trans.MirrorX) ox = -ox;
            if (trans.MirrorY) oy = -oy;
            cPoint p = new cPoint();
            p.iPoint.X = a * trans.Scaling + ox;
            p.iPoint.Y = b * trans.Scaling + oy;
            p.iColor = v.Color;
            return p;
        }
    }
}
