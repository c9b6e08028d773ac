/*
 * Converts between 4x4 matrices, a position with A, B and C angles in degrees, and a single
 * direction axis. MatrToRpy and AbcToMatr move between a matrix and angles, and AbcToMatr and
 * RpyToAxis both compose C about Z, then B about Y, then A about X through Matr4x4. AxisToMatr
 * builds a matrix from a direction, and AxisToRpy and MatrToAxis chain these conversions. Equality
 * compares position and angles within a tolerance, and casts move values to and from RotationView
 * and double arrays.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.ItemManipulation.Panels;
using System;
using System.Linq;

namespace GarviNia.ModelTree.DataHandling
{
    public class TransformCalc
    {
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
        public double A { get; private set; }
        public double B { get; private set; }
        public double C { get; private set; }
        public double CX { get; private set; } = 0;
        public double CY { get; private set; } = 0;
        public double CZ { get; private set; } = 0;

        /// <summary>
        /// Equals applies this tolerance separately to X, Y, Z, A, B and C, and does not compare
        /// CX, CY or CZ.
        /// </summary>
        private readonly double eps = 0.00001;

        #region CONSTRUCTORS
        public TransformCalc() { }
        public TransformCalc(double x, double y, double z, double a, double b, double c)
        {
            X = x;
            Y = y;
            Z = z;
            A = a;
            B = b;
            C = c;
        }

        #endregion

        #region CALCULATIONS
        /// <summary>
        /// A null matrix returns the three-element cast result, so X, Y and Z are NaN while A, B
        /// and C are 0. Otherwise the position is copied straight from the w fields.
        /// </summary>
        public static TransformCalc MatrToRpy(matH4 m)
        {
            //X-Y-Z transformation                                

            if (m != null)
            {
                double c31 = m.x.Z, c23 = m.y.X, c22 = m.y.Y, c21 = m.y.Z, c11 = m.z.X, c12 = m.z.Y, c13 = m.z.Z, A, B, C;
                // The entry is clamped to [-1, 1] so that rounding just outside that range cannot
                // make Asin return NaN; for example, 1.0000001 becomes 1 and B becomes -90.
                B = -Math.Asin(Math.Min(Math.Max(c31, -1.0), 1.0)) * 180.0 / Math.PI;
                A = Math.Atan2(c21, c13) * 180.0 / Math.PI;
                // The formula for C depends on the sign of B, and Cycle360 wraps the result into
                // [-180, 180).
                if (0.0 <= B)
                    C = Cycle360(Math.Atan2(c12 - c23, c11 + c22) * 180.0 / Math.PI + A);
                else
                    C = Cycle360(Math.Atan2(-c12 - c23, -c11 + c22) * 180.0 / Math.PI - A);

                TransformCalc tmp = new TransformCalc();
                tmp.X = m.w.X;
                tmp.Y = m.w.Y;
                tmp.Z = m.w.Z;
                tmp.A = A;
                tmp.B = B;
                tmp.C = C;
                return tmp;
            
            }
            else
                return (TransformCalc)new double[] { double.NaN, double.NaN, double.NaN };
        }

        /// <summary>
        /// Product order is C(Z), then B(Y), then A(X); swapping the factors gives a different
        /// rotation for the same angles.
        /// </summary>
        /// <summary> A point (x, y, z) as a translation matrix. </summary>
        public static matH4 AbcToMatr(double[] iXYZ) { return AbcToMatr(new TransformCalc(iXYZ[0], iXYZ[1], iXYZ[2], 0, 0, 0)); }
        /// <summary>
        /// The rotation is built first and the w fields are written afterwards, so the angles never
        /// move the position; MatrToRpy reads the position back from the same fields.
        /// </summary>
        public static matH4 AbcToMatr(TransformCalc tc)
        {
            matH4 m = Matr4x4(3, tc.C) * Matr4x4(2, tc.B) * Matr4x4(1, tc.A);
            m.w.X = tc.X;
            m.w.Y = tc.Y;
            m.w.Z = tc.Z;
            m.w.W = 1;
            return m;
        }


        //=====================<<private helper func>>=====================================
        private static double Cycle360(double fi)
        {
            // Wraps a degree angle into [-180, 180): 190 gives 190 - 360 * floor(1.03) = -170, and
            // 180 gives 180 - 360 * floor(1.0) = -180.
            return fi - 360.0 * Math.Floor(fi / 360.0 + 0.5);
        }

        /// <summary>
        /// Axis 1 rotates about X, 2 about Y, and any other value about Z, and the degree angle is
        /// converted to radians before Cos and Sin. Every entry is written, so the result does not
        /// depend on what new matH4() holds, and no translation is added.
        /// </summary>
        private static matH4 Matr4x4(int axis, double angle)
        {
            matH4 m = new matH4();
            angle *= Math.PI / 180;
            double c = Math.Cos(angle), s = Math.Sin(angle);
            if (axis == 1) // X
            {
                m.x.X = 1;
                m.y.X = 0;
                m.z.X = 0;
                m.w.X = 0;
                m.x.Y = 0;
                m.y.Y = c;
                m.z.Y = -s;
                m.w.Y = 0;
                m.x.Z = 0;
                m.y.Z = s;
                m.z.Z = c;
                m.w.Z = 0;
                m.x.W = 0;
                m.y.W = 0;
                m.z.W = 0;
                m.w.W = 1;
            }
            else if (axis == 2) // Y
            {
                m.x.X = c;
                m.y.X = 0;
                m.z.X = s;
                m.w.X = 0;
                m.x.Y = 0;
                m.y.Y = 1;
                m.z.Y = 0;
                m.w.Y = 0;
                m.x.Z = -s;
                m.y.Z = 0;
                m.z.Z = c;
                m.w.Z = 0;
                m.x.W = 0;
                m.y.W = 0;
                m.z.W = 0;
                m.w.W = 1;
            }
            else // Z
            {
                m.x.X = c;
                m.y.X = -s;
                m.z.X = 0;
                m.w.X = 0;
                m.x.Y = s;
                m.y.Y = c;
                m.z.Y = 0;
                m.w.Y = 0;
                m.x.Z = 0;
                m.y.Z = 0;
                m.z.Z = 1;
                m.w.Z = 0;
                m.x.W = 0;
                m.y.W = 0;
                m.z.W = 0;
                m.w.W = 1;
            }
            return m;
        }
        #endregion

        /// <summary>
        /// The angles come from the matrix that AxisToMatr builds for the axis.
        /// </summary>
        public static TransformCalc AxisToRpy(double[] iAxis)
        {
            matH4 m = AxisToMatr(iAxis);
            return MatrToRpy(m);
        }

        /// <summary>
        /// This uses the factor order C, B, A, the same as AbcToMatr. The rotated local Z point
        /// (0, 0, 1, 1) gives the axis, since Matr4x4 adds no translation.
        /// </summary>
        public static double[] RpyToAxis(TransformCalc iTC)
        {
            matH4 m = Matr4x4(3, iTC.C) * Matr4x4(2, iTC.B) * Matr4x4(1, iTC.A);
            vecH4 p = m * new vecH4(0,0,1,1);
            return new double[3] { p.X, p.Y, p.Z };
        }

        public static matH4 AxisToMatr(double[] iAxis)
        {
            // The input is normalized with W 0, so only its direction counts and its length does
            // not.
            vecH4 axis = new vecH4(iAxis[0], iAxis[1], iAxis[2], 0).Normalize();
            matH4 mat = new matH4();
            vecH4 defAxis = new vecH4(0, 0, 1, 0);
            // The cross product with local Z serves as the rotation axis; it has zero length when
            // the input is parallel to Z.
            vecH4 crossRes = Cross3D(defAxis, axis).Normalize();

            double dotRes = defAxis * axis;

            if (crossRes.Norm() > 0)
            {
                // y_vec completes the basis with defAxis and crossRes; for axis (1, 0, 0),
                // crossRes is (0, 1, 0) and y_vec is (1, 0, 0).
                vecH4 y_vec = Cross3D(crossRes,defAxis).Normalize();
                matH4 matBRot = new matH4(defAxis,y_vec,crossRes, vecH4.Position(0,0,0));
                vecH4 nAxis = matBRot.Inverse() * axis;
                // Atan2 returns radians, unlike the degree angles used elsewhere in this class;
                // the value is the angle of nAxis's X and Y components.
                double rollAngle = Math.Atan2(nAxis.Y, nAxis.X);
                mat = new matH4(crossRes, rollAngle);
            }

            else
            {
                // In the parallel case, a target along +Z has dot product 1 and leaves the matrix
                // unchanged, while -Z has -1 and negates z.Z and y.Y.
                mat.z.Z *= Math.Sign(dotRes);
                mat.y.Y *= Math.Sign(dotRes);
            }

            return mat;
        }

        /// <summary>
        /// The conversion passes through the angle form, so the axis is whatever RpyToAxis derives
        /// from the A, B and C returned by MatrToRpy.
        /// </summary>
        public static double[] MatrToAxis(matH4 iMat)
        {
            TransformCalc tc = MatrToRpy(iMat);
            return RpyToAxis(tc);
        }

        #region OPERATORS

        //explicite type castings -->
        public static explicit operator RotationView(TransformCalc tc)
        {
            // Both casts with RotationView carry all nine values, including CX, CY and CZ.
            RotationView rv = new RotationView();
            rv.Xvalue = tc.X;
            rv.Yvalue = tc.Y;
            rv.Zvalue = tc.Z;
            rv.Avalue = tc.A;
            rv.Bvalue = tc.B;
            rv.Cvalue = tc.C;
            rv.Cxvalue = tc.CX;
            rv.Cyvalue = tc.CY;
            rv.Czvalue = tc.CZ;
            return rv;
        }
        public static explicit operator TransformCalc(RotationView rv)
        {
            TransformCalc tc = new TransformCalc();
            tc.X = rv.Xvalue;
            tc.Y = rv.Yvalue;
            tc.Z = rv.Zvalue;
            tc.A = rv.Avalue;
            tc.B = rv.Bvalue;
            tc.C = rv.Cvalue;
            tc.CX = rv.Cxvalue;
            tc.CY = rv.Cyvalue;
            tc.CZ = rv.Czvalue;
            return tc;
        }

        public static explicit operator TransformCalc(double[] iArray)
        {
            // Length 3 gives a position with zero angles, length 6 gives the position followed by
            // A, B and C, and any other length gives all zeros.
            if (iArray.Length == 3)
                return new TransformCalc(iArray[0], iArray[1], iArray[2], 0, 0, 0);
            else if (iArray.Length == 6)
                return new TransformCalc(iArray[0], iArray[1], iArray[2], iArray[3], iArray[4], iArray[5]);
            else
                return new TransformCalc();
        } //explicite type castings <--

        /// <summary>
        /// Standard 3D cross product on X, Y and Z; the inputs' W is ignored and the result is a
        /// direction with W 0.
        /// </summary>
        private static vecH4 Cross3D(vecH4 lhs, vecH4 rhs)
        {
            return new vecH4(
                lhs.Y * rhs.Z - lhs.Z * rhs.Y,
                lhs.Z * rhs.X - lhs.X * rhs.Z,
                lhs.X * rhs.Y - lhs.Y * rhs.X,
                0
            );
        }

        public override bool Equals(object obj)
        {
            if(obj is TransformCalc)
            {
                TransformCalc tc = obj as TransformCalc;
                // For example, X values of 1.000001 and 1 count as equal, while 1.0001 and 1 do
                // not.
                return 
                    Math.Abs(this.X - tc.X) < eps &&
                    Math.Abs(this.Y - tc.Y) < eps &&
                    Math.Abs(this.Z - tc.Z) < eps &&
                    Math.Abs(this.A - tc.A) < eps &&
                    Math.Abs(this.B - tc.B) < eps &&
                    Math.Abs(this.C - tc.C) < eps;
            }
            else
                return false;
        } //from object

        public override int GetHashCode()
        {
            // Equals compares within a tolerance, so only a constant hash keeps equal objects together.
            return 0;
        } //from object

        public static bool operator == (TransformCalc lhs, TransformCalc rhs)
        {
            // Two nulls are equal, and a null on only one side is unequal because Equals returns
            // false for null.
            if (ReferenceEquals(lhs, null))
                return ReferenceEquals(rhs, null);
            return  lhs.Equals(rhs);
        }
        public static bool operator != (TransformCalc lhs, TransformCalc rhs)
        {
            return !(lhs == rhs);
        }

        public override string ToString()
        {
            // Doubles are concatenated in the current culture's number format, so the decimal
            // separator can vary.
            return "X" + X + " Y" + Y + " Z" + Z + " A" + A + " B" + B + " C" + C;//From Object
        }

        /// <summary>
        /// None and any unlisted value give an empty string.
        /// </summary>
        public string GetValString(eAxis iAxis)
        {
            switch (iAxis)
            {
                case eAxis.X:
                    return "X" + X;
                case eAxis.Y:
                    return "Y" + Y;
                case eAxis.Z:
                    return "Z" + Z;
                case eAxis.A:
                    return "A" + A;
                case eAxis.B:
                    return "B" + B;
                case eAxis.C:
                    return "C" + C;
                case eAxis.None:
                    break;
                default:
                    break;
            }
            return "";
        }
        #endregion
    } //end class TransformCalc
}
