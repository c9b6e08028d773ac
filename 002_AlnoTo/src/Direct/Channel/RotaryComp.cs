/*
 * Defines the result structs of a rotary compensation report and forwards the export, report and
 * per-row table requests to RotaryCompSerialize.
 */
using System;

namespace AlnoTo.Direct.Channel
{
    public class RotaryComp
    {
        /// <summary>
        /// Report header: mechanism type and mode, two Fi series each given as count, start and
        /// step, then X, Y and Z components of two rotations and two translations.
        /// </summary>
        public struct tRotComp_Riport
        {
            public Int32 MechType;
            public Int32 Mode;

            public UInt32 Fi1_Num;
            public Double Fi1_Start;
            public Double Fi1_Step;

            public UInt32 Fi2_Num;
            public Double Fi2_Start;
            public Double Fi2_Step;


            public Double Rot1_X;
            public Double Rot1_Y;
            public Double Rot1_Z;

            public Double Rot2_X;
            public Double Rot2_Y;
            public Double Rot2_Z;

            public Double Transl1_X;
            public Double Transl1_Y;
            public Double Transl1_Z;

            public Double Transl2_X;
            public Double Transl2_Y;
            public Double Transl2_Z;

            /// <summary>
            /// Square root of the summed squares of the Rot1 components whose magnitude is below
            /// 0.9, converted from radians to degrees; components at 0.9 or above are left out. For
            /// (0.001, 0.002, 0.9999), Z is dropped, giving sqrt(0.000005) ≈ 0.002236 rad, about
            /// 0.128 degrees.
            /// </summary>
            public Double Rot1_Err
            {
                get
                {
                    Double e = 0;

                    if (System.Math.Abs(Rot1_X) < 0.9)
                        e += (Rot1_X * Rot1_X);
                    if (System.Math.Abs(Rot1_Y) < 0.9)
                        e += (Rot1_Y * Rot1_Y);
                    if (System.Math.Abs(Rot1_Z) < 0.9)
                        e += (Rot1_Z * Rot1_Z);

                    e = System.Math.Sqrt(e);
                    return e * 180 / System.Math.PI;
                }
            }

            /// <summary>
            /// Same rule as Rot1_Err applied to the Rot2 components; if all three are 0.9 or more
            /// in magnitude, the result is 0.
            /// </summary>
            public Double Rot2_Err
            {
                get
                {
                    Double e = 0;

                    if (System.Math.Abs(Rot2_X) < 0.9)
                        e += (Rot2_X * Rot2_X);
                    if (System.Math.Abs(Rot2_Y) < 0.9)
                        e += (Rot2_Y * Rot2_Y);
                    if (System.Math.Abs(Rot2_Z) < 0.9)
                        e += (Rot2_Z * Rot2_Z);

                    e = System.Math.Sqrt(e);
                    return e * 180 / System.Math.PI;
                }
            }
        };

        /// <summary>
        /// One table row: the two Fi values, the error in X, Y and Z, and the compensation in X, Y
        /// and Z.
        /// </summary>
        public struct tRotComp_Riport_Table
        {
            public Double Fi1;
            public Double Fi2;

            public Double ErrX;
            public Double ErrY;
            public Double ErrZ;

            public Double CompX;
            public Double CompY;
            public Double CompZ;
        };

        public static int Get_Export(int ichIndex, string iFileName)
        {
            return RotaryCompSerialize.Get_Export(ichIndex, iFileName);
        }

        public static int Get_Riport(int chIndex, ref tRotComp_Riport oRiport)
        {
            return RotaryCompSerialize.Get_Riport(chIndex, ref oRiport);
        }

        public static int Get_RiportTable(int chIndex, UInt32 idx, ref tRotComp_Riport_Table oElement)
        {
            return RotaryCompSerialize.Get_RiportTable(chIndex, idx, ref oElement);
        }
    };
}
