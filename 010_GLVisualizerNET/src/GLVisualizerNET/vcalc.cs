using System;

namespace GLVisualizerNET
{
    /// <summary>
    /// Vector and matrix calculator.
    /// </summary>
    public static class vcalc
    {
        #region STATIC

        /// <summary>
        /// Unit vector function where i is a 1 based index.
        /// </summary>
        /// <param name="i">1 based index</param>
        /// <returns>Unitvector on index i</returns>
        public static vecH4 UnitVector(int i)
        {
            //we need a 1 based index because of the human notation of the axis 1 2 3 
            //MATLAB has 1 based index arrays therefore it is convinient
            var output = new vecH4(0, 0, 0, 0)
            {
                [i - 1] = 1
            };
            // Valid i is 1 to 4; 0 or 5 puts the index outside 0..3 of the vector. For example
            // UnitVector(2) gives (0, 1, 0, 0), with w left at 0 so the result is a direction, not
            // a point.
            return output;
        }

        /// <summary>
        /// Define a translation matrix from its coordinawtes.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <returns>Returns an H_matrix object  with the translations</returns>
        public static matH4 MatrixT(double x, double y, double z)
        {
            // Builds a translation-only matrix; the rotation part is left as identity.
            return new matH4(x, y, z);
        }

        /// <summary>
        /// Define a matrix, which makes a passive rotation around the given axis with the given radian angle
        /// </summary>
        /// <param name="axis_of_rot">focused axis to rotate around</param>
        /// <param name="ang_in_rad">rotation angle</param>
        /// <returns>Returns the rotation matrix of the given axis with the given rotation around it</returns>
        public static matH4 MatrixR(vecH4 axis_of_rot, double ang_in_rad)
        {
            // The axis comes from the caller and is passed on as given to the matH4 constructor.
            return new matH4(axis_of_rot, ang_in_rad);
        }

        /// <summary>
        /// Builds an identity matrix.
        /// </summary>
        /// <returns>An identity matrix</returns>
        public static matH4 MatrixI()
        {
            return new matH4();
        }

        /// <summary>
        /// Transpose a matrix
        /// </summary>
        /// <param name="mx">The matrix</param>
        /// <returns>The transposed matrix</returns>
        public static matH4 Transpose(matH4 mx)
        {
            // Copies mx first, so the caller's matrix is not changed by the transpose.
            return new matH4(mx).Transpose();
        }

        /// <summary>
        /// Inverse a matrix.
        /// </summary>
        /// <param name="mx"></param>
        /// <returns></returns>
        public static matH4 Inverse(matH4 mx)
        {
            // Copies mx first for the same reason as Transpose, so the caller's matrix stays
            // unchanged.
            return new matH4(mx).Inverse();
        }
        #endregion

        #region Vectorial
        /// <summary>
        /// Cross-product of two vector with its given coordinates
        /// </summary>
        /// <param name="v1">vector 1</param>
        /// <param name="v2">vector 2</param>
        /// <returns>Returns the cross-product vector</returns>
        public static vecH4 Cross(vecH4 v1, vecH4 v2)
        {
            // The result's w is always 1, whatever the w of the inputs, and only x, y and z take
            // part in the product.
            return new vecH4(
                v1.Y * v2.Z - v2.Y * v1.Z,
                v2.X * v1.Z - v1.X * v2.Z,
                v1.X * v2.Y - v2.X * v1.Y, 1);

        }

        /// <summary>
        /// Dot-product of two matrices
        /// </summary>
        /// <param name="mx1">Matrix 1</param>
        /// <param name="mx2">Matrix 2</param>
        /// <returns>Dot product of the matrices</returns>
        public static matH4 Dot(matH4 mx1, matH4 mx2)
        {
            return mx1 * mx2;
        }

        /// <summary>
        /// dot-product of matrix and vector
        /// </summary>
        /// <param name="mx">Matrix</param>
        /// <param name="v">Vector</param>
        /// <returns>Dot-product of the matrix and vector</returns>
        public static vecH4 Dot(matH4 mx, vecH4 v)
        {
            return mx * v;
        }

        /// <summary>
        /// Dot-product of two vectors
        /// </summary>
        /// <param name="v1">Vector 1</param>
        /// <param name="v2">Vector 2</param>
        /// <returns>Dot-product of the vectors</returns>
        public static double Dot(vecH4 v1, vecH4 v2)
        {
            // Only x, y and z are summed; w is ignored, so points and directions give the same
            // result.
            return v1.Y * v2.Y + v1.X * v2.X + v1.Z * v2.Z;
        }

        /// <summary>
        /// Checker if the two given vectors are perendicular to eachother
        /// </summary>
        /// <param name="v1">Vector 1</param>
        /// <param name="v2">Vector 2</param>
        /// <returns>Returns true, if the vectors are perendicular</returns>
        public static bool PerendicularQ(vecH4 v1, vecH4 v2)
        {

            //floating point tolerance
            if (Math.Abs(Dot(v1, v2)) < 0.00000000001)
                return true;
            else
                return false;

        }

        /// <summary>
        /// Returns true of the given H_matrix is a proper homogenous rotation matrix
        /// </summary>
        /// <param name="mx">Rotation matrix</param>
        /// <returns></returns>
        public static bool IsHomogenousQ(matH4 mx)
        {
            //checker with the bottom homogenous part
            if (mx.x[3] == 0 && mx.y[3] == 0 && mx.z[3] == 0 && mx.w[3] == 1)
            {
                //the first  compare: mx.x should be perendicular to wvery other column vectors
                if (!(Math.Abs(Dot(mx.x, mx.y)) < 0.00000000001))
                    return false;

                // The three column tests below check pairwise perpendicularity only. Column
                // lengths are not checked, so a scaled rotation still passes.
                if (!(Math.Abs(Dot(mx.x, mx.z)) < 0.00000000001))
                    return false;

                //the second compares: mx.y should be perendicular to wvery other column vectors
                if (!(Math.Abs(Dot(mx.z, mx.y)) < 0.00000000001))
                    return false;


                // The translation in column w is never tested against anything.
                return true;
            }
            else
                return false;
        }
        #endregion
        #region Rotation 3D

        /// <summary>
        /// Makes a rotaion matrix on the given axises with the given order and angles in rad
        /// </summary>
        /// <param name="yaw"></param>
        /// <param name="pitch"></param>
        /// <param name="roll"></param>
        /// <param name="ax1"></param>
        /// <param name="ax2"></param>
        /// <param name="ax3"></param>
        /// <returns>A rotational matrix</returns>
        public static matH4 RollPitchYawR(double yaw, double pitch, double roll, int ax1, int ax2, int ax3)
        {

            // Matrices apply right to left, so the ax1/yaw rotation acts first and the ax3/roll
            // rotation last. RPY_zyx(a, b, c) is therefore Rx(c) * Ry(b) * Rz(a).
            return MatrixR(UnitVector(ax3), roll) * MatrixR(UnitVector(ax2), pitch) * MatrixR(UnitVector(ax1), yaw);
        }

        /// <summary>
        /// Makes a rotation matrix in the z-y-x order around the given axises.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns>A rotational matrix</returns>
        public static matH4 RPY_zyx(double a, double b, double c)
        { return RollPitchYawR(a, b, c, 3, 2, 1); }

        /// <summary>
        /// Makes a rotation matrix in the x-y-z order around the given axises.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns>A rotational matrix</returns>
        public static matH4 RPY_xyz(double a, double b, double c)
        { return RollPitchYawR(a, b, c, 1, 2, 3); }

        /// <summary>
        /// Makes a rotation matrix in the y-z-x order around the given axises.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns>A rotational matrix</returns>
        public static matH4 RPY_yzx(double a, double b, double c)
        { return RollPitchYawR(a, b, c, 2, 3, 1); }

        /// <summary>
        /// Makes a rotaion matrix on the given axises with the given order and angles in rad
        /// </summary>
        /// <param name="alpha"></param>
        /// <param name="beta"></param>
        /// <param name="gamma"></param>
        /// <param name="ax1"></param>
        /// <param name="ax2"></param>
        /// <param name="ax3"></param>
        /// <returns>A rotational matrix</returns>
        public static matH4 EulerR(double alpha, double beta, double gamma, int ax1, int ax2, int ax3)
        {

            // Unlike RollPitchYawR, the factors stay in argument order, so Euler_zxz(a, b, c) is
            // Rz(a) * Rx(b) * Rz(c). The repeated first and third axis is what makes these Euler
            // sequences.
            return MatrixR(UnitVector(ax1), alpha) * MatrixR(UnitVector(ax2), beta) * MatrixR(UnitVector(ax3), gamma);
        }

        /// <summary>
        /// Makes a rotation matrix in the z-x-z order around the given axises.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns>A rotational matrix</returns>
        public static matH4 Euler_zxz(double a, double b, double c)
        { return EulerR(a, b, c, 3, 1, 3); }

        /// <summary>
        /// Makes a rotation matrix in the z-y-z order around the given axises.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns>A rotational matrix</returns>
        public static matH4 Euler_zyz(double a, double b, double c)
        { return EulerR(a, b, c, 3, 2, 3); }

        /// <summary>
        /// Makes a rotation matrix in the x-y-x order around the given axises.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns>A rotational matrix</returns>
        public static matH4 Euler_xyx(double a, double b, double c)
        { return EulerR(a, b, c, 1, 2, 1); }

        /// <summary>
        /// Duild a homogenous matrix by adding the translations to the last column
        /// </summary>
        /// <param name="rotmx">Rotation matrix</param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <returns>A homogenous matrix with the given transform</returns>
        public static matH4 Homogenous_matrix(matH4 rotmx, double x, double y, double z)
        {
            // Translation is applied after rotation. For example, a point at the origin maps to
            // (x, y, z) for any rotmx.
            return MatrixT(x, y, z) * rotmx;
        }
        #endregion
        //Key diffientiator to rad angles and degree
        /// <summary>
        /// Degree constant to convert degree into radians
        /// </summary>
        public static double Degree = Math.PI / 180.0;
    }
}
