using System;
using GLVisualizerNET;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// Simple container to store 6D dataset for storing
    /// position and orientation data of FrameNodes.
    /// Dataset describes mathematical RPY transition(!).
    /// </summary>
    public class TransformCalc
    {
        #region Container properties

        /// <summary>
        /// Linear movement X
        /// </summary>
        public double X { get; private set; }

        /// <summary>
        /// Linear movement Y
        /// </summary>
        public double Y { get; private set; }

        /// <summary>
        /// Linear movement Z
        /// </summary>
        public double Z { get; private set; }

        /// <summary>
        /// Angular movement A
        /// </summary>
        public double A { get; private set; }

        /// <summary>
        /// Angular movement B
        /// </summary>
        public double B { get; private set; }

        /// <summary>
        /// Angular movement C
        /// </summary>
        public double C { get; private set; }

        /// <summary>
        /// Rotation origin X
        /// </summary>
        public double CX { get; private set; } = 0.0;

        /// <summary>
        /// Rotation origin Y
        /// </summary>
        public double CY { get; private set; } = 0.0;

        /// <summary>
        /// Rotation origin Z
        /// </summary>
        public double CZ { get; private set; } = 0.0;
        #endregion

        private readonly double eps = 0.00001;

        #region Constructors
        /// <summary>
        /// Create empty data container
        /// </summary>
        public TransformCalc()
        {
            // Nothing to do
        }

        /// <summary>
        /// Create data container with data
        /// in RPY ZYX notation with sequential order
        /// </summary>
        /// <param name="x">Linear X movement</param>
        /// <param name="y">Linear Y movement</param>
        /// <param name="z">Linear Z movement</param>
        /// <param name="a">Angular rotation A (Yaw)</param>
        /// <param name="b">Angular rotation B (Pitch)</param>
        /// <param name="c">Angular rotation C (Roll)</param>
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

        #region Static operations
        /// <summary>
        /// Calculate RPY angles for given matH4. Translation being ignored.
        /// Values will be sent to TransformCalc container.
        /// </summary>
        /// <param name="m">Original transformation</param>
        /// <returns>TransformCalc with RPY angles</returns>
        public static TransformCalc MatrToRpy(matH4 m)
        {
            if (m != null)
            {                
                //copy of original matrix values
                double m11_13 = m.x.z;
                double m21_22 = m.y.x;
                double m21_23 = m.y.y;
                double m21_24 = m.y.z;
                double m31_32 = m.z.x;
                double m31_33 = m.z.y;
                double m31_34 = m.z.z;

                double A = (Math.Atan2(m21_24, m31_34) * 180.0) / Math.PI;
                double B = -Math.Asin(Math.Min(Math.Max(m11_13, -1), 1)) * 180.0 / Math.PI;
                double C;
                if (B >= 0)
                {
                    C = Cycle360(Math.Atan2((m31_33 - m21_22), (m31_32 + m21_23)) * 180.0 / Math.PI + A);
                }
                else
                {
                    C = Cycle360(Math.Atan2((-m31_33 - m21_22), (-m31_32 + m21_23)) * 180.0 / Math.PI - A);
                }                

                TransformCalc tcNew = new TransformCalc();
                tcNew.X = m.w.x;
                tcNew.Y = m.w.y;
                tcNew.Z = m.w.z;
                tcNew.A = A;
                tcNew.B = B;
                tcNew.C = C;
                return tcNew;
            }
            else
            {
                return (TransformCalc)new double[] { double.NaN, double.NaN, double.NaN };
            }
        }

        /// <summary>
        /// Calculate matH4 transformation for given RPY angles.
        /// </summary>
        /// <param name="tc">TransformCalc containing values to create new transformation matrix</param>
        /// <returns>Calculated matH4</returns>
        public static matH4 AbcToMatr(TransformCalc tc)
        {
            matH4 m1 = Matr4x4(3, tc.C) * Matr4x4(2, tc.B) * Matr4x4(1, tc.A);
            m1.w.x = tc.X;
            m1.w.y = tc.Y;
            m1.w.z = tc.Z;
            m1.w.w = 1;

            return m1;
        }

        /// <summary>
        /// Cycle angle inside 360 degree periode
        /// </summary>
        private static double Cycle360(double fi)
        {
            return fi - 360 * Math.Floor((fi / 360) + .5);
        }

        /// <summary>
        /// Calculate single rotation matrix for given axis
        /// </summary>
        /// <param name="axis">Axis to calculate rotation matrix for</param>
        /// <param name="angle">Angle of single axis rotation</param>
        /// <returns>Rotational matH4</returns>
        private static matH4 Matr4x4(int axis, double angle)
        {
            matH4 matrix = new matH4();
            angle = angle * (2 * Math.PI) / 360.0;
            double cosAngle = Math.Cos(angle);
            double sinAngle = Math.Sin(angle);

            if (axis == 1)
            {
                matrix.x.x = 1;
                matrix.y.x = 0;
                matrix.z.x = 0;
                matrix.w.x = 0;

                matrix.x.y = 0;
                matrix.y.y = cosAngle;
                matrix.z.y = -sinAngle;
                matrix.w.y = 0;

                matrix.x.z = 0;
                matrix.y.z = sinAngle;
                matrix.z.z = cosAngle;
                matrix.w.z = 0;

                matrix.x.w = 0;
                matrix.y.w = 0;
                matrix.z.w = 0;
                matrix.w.w = 1;
            }
            else if (axis == 2)
            {
                matrix.x.x = cosAngle;
                matrix.y.x = 0;
                matrix.z.x = sinAngle;
                matrix.w.x = 0;

                matrix.x.y = 0;
                matrix.y.y = 1;
                matrix.z.y = 0;
                matrix.w.y = 0;

                matrix.x.z = -sinAngle;
                matrix.y.z = 0;
                matrix.z.z = cosAngle;
                matrix.w.z = 0;

                matrix.x.w = 0;
                matrix.y.w = 0;
                matrix.z.w = 0;
                matrix.w.w = 1;
            }
            else
            {
                matrix.x.x = cosAngle;
                matrix.y.x = -sinAngle;
                matrix.z.x = 0;
                matrix.w.x = 0;

                matrix.x.y = sinAngle;
                matrix.y.y = cosAngle;
                matrix.z.y = 0;
                matrix.w.y = 0;

                matrix.x.z = 0;
                matrix.y.z = 0;
                matrix.z.z = 1;
                matrix.w.z = 0;

                matrix.x.w = 0;
                matrix.y.w = 0;
                matrix.z.w = 0;
                matrix.w.w = 1;
            }

            return matrix;
        }

        /// <summary>
        /// Create TransformCalc containing RPY angle ZYX sequential order
        /// to transform Z unit vector in user frame to given axis in same frame
        /// </summary>
        /// <param name="iAxis">Axis to be transformed by A, B and C</param>
        /// <returns></returns>
        public static TransformCalc AxisToRpy(double[] iAxis)
        {
            //inverted transformations
            matH4 m = AxisToMatr(iAxis);
            TransformCalc tc = MatrToRpy(m);
            return tc;
        }

        /// <summary>
        /// Create axis (Z) in user frame for given RPY angles (ZYX) in user frame
        /// </summary>
        /// <param name="iTC">TransformCalc containing A, B and C angles</param>
        /// <returns>Axis (Z) in user frame described by A, B and C</returns>
        public static double[] RpyToAxis(TransformCalc iTC)
        {
            matH4 m = Matr4x4(1, iTC.A) * Matr4x4(2, iTC.B) * Matr4x4(3, iTC.C);
            vecH4 z = m * new vecH4(0,0,1,1);
            return new double[3] { z.x, z.y, z.z};
        }

        /// <summary>
        /// Create transformation for unit axis (only rotation)
        /// </summary>
        /// <param name="iAxis">Axis to describe rotation (X, Y, Z)</param>
        /// <returns>Rotational matH4 according given Axis</returns>
        public static matH4 AxisToMatr(double[] iAxis)
        {
            vecH4 axis = new vecH4(iAxis[0], iAxis[1], iAxis[2], 0).Normalize();
            matH4 transform = new matH4();

            vecH4 zaxis = new vecH4(0, 0, 1, 0);

            vecH4 spin = Cross3D(zaxis, axis).Normalize(); // side vector
            double angle = zaxis * axis; // angle between vectors

            if (spin.Norm() > 0)
            { //no parallel vectors

                vecH4 up = Cross3D(spin, zaxis).Normalize();
                matH4 calc = new matH4(zaxis, up, spin, vecH4.V1(0,0,0));
                vecH4 rad = (calc.Inverse()) * axis;
                double abc = Math.Atan2(rad.y, rad.x);
                transform = new matH4(spin, abc);

            }
            else
            {//parallel vectors

                transform.z.z *= Math.Sign(angle);
                transform.y.y *= Math.Sign(angle);

            }

            return transform;
        }

        /// <summary>
        /// Get local z axis from given transformation
        /// </summary>
        /// <param name="iMat">Transformation to be converted into Z axis</param>
        /// <returns>Z axis of user frame</returns>
        public static double[] MatrToAxis(matH4 iMat)
        {
            TransformCalc temp = MatrToRpy(iMat);
            return RpyToAxis(temp);
        }


        #region Casts
        /// <summary>
        /// Cast operator from TransformCalc to RotationView
        /// </summary>
        /// <param name="tc">TransformCalc to cast in View</param>
        public static explicit operator ModelTree.ItemManipulation.Panels.RotationView(TransformCalc tc)
        {
            ModelTree.ItemManipulation.Panels.RotationView rv = new ModelTree.ItemManipulation.Panels.RotationView();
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

        /// <summary>
        /// Cast operator from RotationView to TransformCalc
        /// </summary>
        /// <param name="rv">View to cast in TransformCalc</param>
        public static explicit operator TransformCalc(ModelTree.ItemManipulation.Panels.RotationView rv)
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
        /// <summary>
        /// Cast operator from double[] of length 3 or 6 to TransformCalc
        /// </summary>
        /// <param name="iArray">Values to cast</param>
        public static explicit operator TransformCalc(double[] iArray)
        {
            if (iArray.Length == 3)
            {
                return new TransformCalc(iArray[0], iArray[1], iArray[2], 0, 0, 0);
            }
            else if (iArray.Length == 6)
            {
                return new TransformCalc(iArray[0], iArray[1], iArray[2], iArray[3], iArray[4], iArray[5]);
            }
            else
            {
                return new TransformCalc();
            }
        }

        #endregion
        #endregion

        #region Custom Operations
        /// <summary>
        /// Calculate cross product of two vectors with homogeneous coordinates
        /// (Calculating in xyz, while not changing w)
        /// </summary>
        /// <param name="lhs">First vector (homogeneous)</param>
        /// <param name="rhs">Second vector (homogeneous)</param>
        /// <returns>Cross product with w = 0.0</returns>
        private static vecH4 Cross3D(vecH4 lhs, vecH4 rhs)
        {
            return new vecH4((lhs.y * rhs.z - lhs.z * rhs.y), (lhs.z * rhs.x - lhs.x * rhs.z), (lhs.x * rhs.y - lhs.y * rhs.x), 0);
        }
        #endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            if (obj is TransformCalc)
            {
                TransformCalc tc = obj as TransformCalc;
                return Math.Abs(X - tc.X) < eps
                    && Math.Abs(Y - tc.Y) < eps
                    && Math.Abs(Z - tc.Z) < eps
                    && Math.Abs(A - tc.A) < eps
                    && Math.Abs(B - tc.B) < eps
                    && Math.Abs(C - tc.C) < eps;
            }
            return false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public static bool operator ==(TransformCalc lhs, TransformCalc rhs)
        {
            return object.Equals(lhs, rhs);
        }
        public static bool operator !=(TransformCalc lhs, TransformCalc rhs)
        {
            return !object.Equals(lhs, rhs);
        }
        public override string ToString()
        {
            string digitFormat = "0.####";
            return "X" + X.ToString(digitFormat)
                + " Y" + Y.ToString(digitFormat)
                + " Z" + Z.ToString(digitFormat)
                + " A" + A.ToString(digitFormat)
                + " B" + B.ToString(digitFormat)
                + " C" + C.ToString(digitFormat);
        }

        /// <summary>
        /// Get string for various usecases of TransformCalc Values
        /// </summary>
        /// <param name="iAxis"></param>
        /// <param name="iDecimalPlaces"></param>
        /// <returns></returns>
        public string GetValString(eAxis iAxis, int iDecimalPlaces = 4)
        {
            string digitFormat = iDecimalPlaces == 0 ? "0" : "F4";
            if (iDecimalPlaces > 0)
            {
                digitFormat = "0.";
                for (int i = 0; i < iDecimalPlaces; i++)
                {
                    digitFormat += "#";
                }
            }


            switch (iAxis)
            {
                case eAxis.X:
                    {
                        return "X" + X.ToString(digitFormat);
                    }
                case eAxis.Y:
                    {
                        return "Y" + Y.ToString(digitFormat);
                    }
                case eAxis.Z:
                    {
                        return "Z" + Z.ToString(digitFormat);
                    }
                case eAxis.A:
                    {
                        return "A" + A.ToString(digitFormat);
                    }
                case eAxis.B:
                    {
                        return "B" + B.ToString(digitFormat);
                    }
                case eAxis.C:
                    {
                        return "C" + C.ToString(digitFormat);
                    }
                case eAxis.None:
                default:
                    {
                        return "";
                    }

            }
        }
        #endregion
    }
}
