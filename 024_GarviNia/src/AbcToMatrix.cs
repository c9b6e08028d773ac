/*
 * Turns three rotation angles in degrees and a translation into a 4x4 float transform. Matr3x3's
 * axis constructor builds one basic rotation, and its product operator chains three of them in an
 * order picked by t_rottype. FromAbc writes the transpose of that 3x3 product into the upper-left
 * block of a Matr4x4 and puts the translation in the bottom row, so the result maps row vectors [x
 * y z 1] by right multiplication. A Matr4x4 can also be flattened to a 16-element row-major list
 * and read back, or turned into a transposed double[,].
 */
using System;

class AbcToMatrix
{
    public enum t_rottype{rpy_xyz, rpy_yzx, rpy_zxy, euler_zxz, euler_yzy, euler_xyx};

   public class Matr3x3
    {
        /// <summary>
        /// Indexed p[row][col], and the parameterless constructor leaves every entry zero.
        /// </summary>
        public double[][] p = new double[][] { new double[3], new double[3], new double[3] };

        public Matr3x3()
        {

        }

        /// <summary>
        /// Axis 1 is X, 2 is Y and any other value is Z. For axis 3 at 90 degrees, c is about 6e-17
        /// rather than exactly 0 and s is 1, so column vector (1,0,0) maps to about (0,1,0).
        /// </summary>
        public Matr3x3(int axis, double angle)
        {
            angle = angle * (System.Math.PI / 180.0);
            double c, s;
            c = System.Math.Cos(angle);
            s = System.Math.Sin(angle);

            if (axis == 1)
            {
                p[0][0] = 1; p[0][1] = 0; p[0][2] = 0;
                p[1][0] = 0; p[1][1] = c; p[1][2] = -s;
                p[2][0] = 0; p[2][1] = s; p[2][2] = c;
            }
            else if (axis == 2)
            {
                p[0][0] = c; p[0][1] = 0; p[0][2] = s;
                p[1][0] = 0; p[1][1] = 1; p[1][2] = 0;
                p[2][0] = -s; p[2][1] = 0; p[2][2] = c;
            }
            else
            {
                p[0][0] = c; p[0][1] = -s; p[0][2] = 0;
                p[1][0] = s; p[1][1] = c; p[1][2] = 0;
                p[2][0] = 0; p[2][1] = 0; p[2][2] = 1;
            }

        }
        /// <summary>
        /// Row-by-column product, so m1 * m2 applied to a column vector applies m2 first.
        /// </summary>
        public static AbcToMatrix.Matr3x3 operator *(AbcToMatrix.Matr3x3 m1, AbcToMatrix.Matr3x3 m2)
        {
            AbcToMatrix.Matr3x3 mx = new Matr3x3();

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    mx.p[i][j] = m1.p[i][0] * m2.p[0][j] + m1.p[i][1] * m2.p[1][j] + m1.p[i][2] * m2.p[2][j];
                }

            }
            return mx;
        }

    }


    public class Matr4x4
    {
        /// <summary>
        /// Entries are float, so FromAbc narrows its double results when it stores them.
        /// </summary>
        public float[][] p = new float[][] { new float[4], new float[4], new float[4], new float[4]};

        public Matr4x4()
        {
        }

        public void Watch()
        {
        }


        public static Matr4x4 operator *(Matr4x4 m1, Matr4x4 m2)
        {
            Matr4x4 mx = new Matr4x4();

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                   mx.p[i][j] = m1.p[i][0] * m2.p[0][j] + m1.p[i][1] * m2.p[1][j] + m1.p[i][2] * m2.p[2][j]
                        + m1.p[i][3] * m2.p[3][j];
                }

            }
            return mx;
        }

        /// <summary>
        /// Each element is transposed (ar[r,c] = p[c][r]), so the translation that FromAbc stores
        /// in the bottom row lands in the last column.
        /// </summary>
        public static implicit operator double[,](Matr4x4 mx)
        {
            double[,] ar = new double[,] { {mx.p[0][0], mx.p[1][0], mx.p[2][0], mx.p[3][0]},
                                          {mx.p[0][1], mx.p[1][1], mx.p[2][1], mx.p[3][1] },
                                          {mx.p[0][2], mx.p[1][2], mx.p[2][2], mx.p[3][2] },
                                          {mx.p[0][3], mx.p[1][3], mx.p[2][3], mx.p[3][3] } };
            return ar;
        }

        /// <summary>
        /// Row-major order, so entry (i,j) is at index i*4+j. FromList reads the same layout back
        /// and needs at least 16 entries.
        /// </summary>
        public System.Collections.Generic.List<float> ToList()
        {
            System.Collections.Generic.List<float> l = new System.Collections.Generic.List<float>(16);

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    l.Add(this.p[i][j]);
                }

            }

            return l;
        }

        public void FromList(System.Collections.Generic.List<float> iList)
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    this.p[i][j] = iList[j + i * 4];
                }

            }
        }

        /// <summary>
        /// For rpy_xyz the product is Rz(c)*Ry(b)*Rx(a), so a is applied first about X. The Euler
        /// cases multiply a, b and c from left to right. An enum value with no case leaves rot3 all
        /// zeros.
        /// </summary>
        public static AbcToMatrix.Matr4x4 FromAbc(double a, double b, double c, double u, double v, double w,
            AbcToMatrix.t_rottype abcType = AbcToMatrix.t_rottype.rpy_xyz)
        {
            AbcToMatrix.Matr3x3 rot3 = new Matr3x3();
            AbcToMatrix.Matr4x4 ret = new Matr4x4();

            switch (abcType)
            {
                case AbcToMatrix.t_rottype.rpy_xyz:
                    rot3 = new AbcToMatrix.Matr3x3(3, c) * new AbcToMatrix.Matr3x3(2, b) * new AbcToMatrix.Matr3x3(1, a);
                    break;
                case AbcToMatrix.t_rottype.rpy_yzx:
                    rot3 = new AbcToMatrix.Matr3x3(1, c) * new AbcToMatrix.Matr3x3(3, b) * new AbcToMatrix.Matr3x3(2, a);
                    break;
                case AbcToMatrix.t_rottype.rpy_zxy:
                    rot3 = new AbcToMatrix.Matr3x3(2, c) * new AbcToMatrix.Matr3x3(1, b) * new AbcToMatrix.Matr3x3(3, a);
                    break;
                case AbcToMatrix.t_rottype.euler_zxz:
                    rot3 = new AbcToMatrix.Matr3x3(3, a) * new AbcToMatrix.Matr3x3(1, b) * new AbcToMatrix.Matr3x3(3, c);
                    break;
                case AbcToMatrix.t_rottype.euler_yzy:
                    rot3 = new AbcToMatrix.Matr3x3(2, a) * new AbcToMatrix.Matr3x3(3, b) * new AbcToMatrix.Matr3x3(2, c);
                    break;
                case AbcToMatrix.t_rottype.euler_xyx:
                    rot3 = new AbcToMatrix.Matr3x3(1, a) * new AbcToMatrix.Matr3x3(2, b) * new AbcToMatrix.Matr3x3(1, c);
                    break;
            }

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Storing rot3[j][i] transposes the rotation to match the row-vector layout of
                    // the bottom-row translation.
                    ret.p[i][j] = (float)rot3.p[j][i];
                }
                ret.p[i][3] = 0; 
            }

            ret.p[3][0] = (float)u; ret.p[3][1] = (float)v; ret.p[3][2] = (float)w; ret.p[3][3] = 1;

            return ret;
        }
    }


 
}
