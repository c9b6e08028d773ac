/*
 * Provides a three-component double vector with indexed access, addition and subtraction, and a
 * 3x3 matrix built from three row vectors that supports matrix-matrix and matrix-vector products.
 * The matrix products read row elements through the vector indexer. The file also has small
 * records that pair a row index with a correction value or a comment, static per-channel offset
 * settings, and properties that return localized text. COffsetInterface sizes its static arrays by
 * the configured channel count when the class is first used, and their elements start at default
 * values.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CynoNex
{
    public class CMatrixVector
    {
        // Vector Element
        public double X;
        public double Y;
        public double Z;

        /// <summary>
        /// Resets the vector to the same all-zero state the parameterless constructor gives.
        /// </summary>
        public void Clear()
        {
            X = Y = Z = 0;
        }

        // Constructor
        public CMatrixVector()
        {
            X = 0;
            Y = 0;
            Z = 0;
        }

        public CMatrixVector( double d0, double d1, double d2)
        {
            X = d0;
            Y = d1;
            Z = d2;
        }
        /// <summary>
        /// Maps 0, 1 and 2 to X, Y and Z. Any other index reads as NaN and a write to it is
        /// ignored, so a bad index never throws; for example, v[3] returns NaN.
        /// </summary>
        public double this[int i]
        {
            get
            {
                if (i == 0)
                    return X;
                if (i == 1)
                    return Y;
                if (i == 2)
                    return Z;
                return double.NaN;
            }
            set
            {
                if (i == 0)
                    X = value;
                else if (i == 1)
                    Y = value;
                else if (i == 2)
                    Z = value;
            }
        }

        // ***** Matrix operator ************
        // V1+V2
        public static CMatrixVector operator +(CMatrixVector v1, CMatrixVector v2)
        {
            // Each operator builds a new vector and leaves both operands unchanged.
            return new CMatrixVector(v1.X + v2.X, v1.Y + v2.Y, v1.Z + v2.Z);
        }

        // V1-V2
        public static CMatrixVector operator -(CMatrixVector v1, CMatrixVector v2)
        {
            return new CMatrixVector(v1.X - v2.X, v1.Y - v2.Y, v1.Z - v2.Z);
        }    
    
    }

    //**************************************************************

    public class CMatrix
    {
        // Definition of Matrix
        private CMatrixVector m0 = new CMatrixVector();
        private CMatrixVector m1 = new CMatrixVector();
        private CMatrixVector m2 = new CMatrixVector();

        // Constructor
        public CMatrix()
        {
            // Identity matrix
            m0.X = 1.0;
            m0.Y = 0.0;
            m0.Z = 0.0;
            m1.X = 0.0;
            m1.Y = 1.0;
            m1.Z = 0.0;
            m2.X = 0.0;
            m2.Y = 0.0;
            m2.Z = 1.0;
        }  

        // Constructor
        public CMatrix(CMatrixVector v0,CMatrixVector v1, CMatrixVector v2)
        {
            // The vectors are stored by reference, so changing v0..v2 through another reference
            // also changes this matrix. Passing the same vector twice makes two rows share one
            // object.
            m0 = v0;
            m1 = v1;
            m2 = v2;
        }  

        // ***** Matrix operator ************
        // M1*M2
        public static CMatrix operator *(CMatrix M1,CMatrix M2)
        {
          // M3 starts as the identity, but the loop overwrites all nine elements, so the starting
          // value has no effect on the result.
          CMatrix M3 = new CMatrix();

          // i is the result column. Each line computes row r, column i as the dot product of row r
          // of M1 with column i of M2, read down the rows of M2 through the indexer. For example,
          // if M1 is the identity, M3.m0[i] = 1*M2.m0[i] + 0 + 0, so the product returns M2's
          // values.
          for (int i=0; i<3; i++)
         {
            M3.m0[i] = M1.m0.X * M2.m0[i] + M1.m0.Y * M2.m1[i] + M1.m0.Z * M2.m2[i];
            M3.m1[i] = M1.m1.X * M2.m0[i] + M1.m1.Y * M2.m1[i] + M1.m1.Z * M2.m2[i];
            M3.m2[i] = M1.m2.X * M2.m0[i] + M1.m2.Y * M2.m1[i] + M1.m2.Z * M2.m2[i];
         }

          return M3;
        }

        // M*v
        public static CMatrixVector operator *(CMatrix M, CMatrixVector d)
        {
            // Each component is the dot product of one matrix row with d, and row m0 yields X. For
            // example, the identity times (1,2,3) gives (1,2,3).
            return new CMatrixVector(M.m0.X * d.X + M.m0.Y * d.Y + M.m0.Z * d.Z, M.m1.X * d.X + M.m1.Y * d.Y + M.m1.Z * d.Z, M.m2.X * d.X + M.m2.Y  * d.Y + M.m2.Z * d.Z);
        }
    }


    class ItemOffsetCorValue
    {
        public int index;			/* 0: Global frame, [1..3] : Tool frame R0,R1,R2	[4..6] : WP frame R0,R1,R2 */
        public int axisOrPlane;		/* Depends on index, it could be a axis nr or a plane nr */
        public double  Value;	           /* Correction number */

        /// <summary>
        /// Stores the arguments as given, without checking row or j against the ranges described on
        /// the fields.
        /// </summary>
        public ItemOffsetCorValue( int row, int j, double val)
        {
            index = row;
            axisOrPlane = j;
            Value = val;
        }

    }
    
    class ItemOffsetCorComment
    {
        public int index;
        public string Text;  /* Comment string */

        public ItemOffsetCorComment( int row, string comment)
        {
            index = row;
            Text = comment;
        }

    }

    public static class COffsetInterface
    {
        /// <summary>
        /// Reads the text from COffset_Language on every access instead of keeping a copy.
        /// </summary>
        public static string TextUseCommonOrNot { get { return COffset_Language.UseCommonOrNot; } }

        /// <summary>
        /// Each slot stays at its default until it is assigned elsewhere; the array only fixes the
        /// length at one entry per channel.
        /// </summary>
        public static Ax5FixAngleProp[] Ax5FixAngleFirst = new Ax5FixAngleProp[AlnoTo.Direct.Config.NumberOfChannels];
        public static Ax5FixAngleProp[] Ax5FixAngleSec = new Ax5FixAngleProp[AlnoTo.Direct.Config.NumberOfChannels];

       public static bool[] EnabledDynamicWorkOffset = new bool[AlnoTo.Direct.Config.NumberOfChannels];

       public static bool[] EnabledMillLatheCorr = new bool[AlnoTo.Direct.Config.NumberOfChannels];
       public static bool[] EnabledLatheSecCorr = new bool[AlnoTo.Direct.Config.NumberOfChannels];

       public static CToolOffsetMill ToolOffsetMill = new CToolOffsetMill();
       public static CToolOffsetTurn ToolOffsetTurn = new CToolOffsetTurn();
       public static CWorkOffset WorkOffset = new CWorkOffset();
       public static CToolProp ToolProp = new CToolProp();

       // There is currently no ability to set all the global variables to be 
       // commom between channels, therefore we still use gloabl parameter lists
       public static List<bool[]> TurnBaseAxisGlobalIsMoreOne = new List<bool[]>(AlnoTo.Direct.Config.NumberOfChannels);
       /// <summary>
       /// These lists get the channel count only as their capacity, so they start empty. Indexing
       /// one by channel throws until an entry has been added for that position.
       /// </summary>
       public static List<int[]> TurnBaseAxisGlobal = new List<int[]>(AlnoTo.Direct.Config.NumberOfChannels); // channel, type (diam, rad) , nr 1 sec 2 polar 3 center
       public static List<string[]> TurnBaseAxisGlobalName = new List<string[]>(AlnoTo.Direct.Config.NumberOfChannels);

        /// <summary>
        /// The two common offset settings start at 0. ToolOffsetOfChannels holds one setting per
        /// channel.
        /// </summary>
        public static int ToolOffsetCommonM = 0;
        public static int ToolOffsetCommonT = 0;
        public static int[] ToolOffsetOfChannels = new int[AlnoTo.Direct.Config.NumberOfChannels];
        public static double[] LimitOfWearChannels = new double[AlnoTo.Direct.Config.NumberOfChannels];
      
        public static bool[] ToolOffsetDIAMOfChannels= new bool[AlnoTo.Direct.Config.NumberOfChannels];

        /// <summary>
        /// Starts empty and has no fixed size, unlike the per-channel arrays.
        /// </summary>
        public static List<int> DualposAxisNrList = new List<int>();

        public static SlantAngleProp[] SlantAngleValues = new SlantAngleProp[AlnoTo.Direct.Config.NumberOfChannels];
        
    }

    public class CommonText
    {

        /// <summary>
        /// Each property returns the current localized string from COffset_Language when it is
        /// read.
        /// </summary>
        public static string TextNovalidaxis { get { return COffset_Language.Novalidaxis; } }
        public static string TextNoRef { get { return COffset_Language.NoRef; } }
        public static string TextAxis { get { return COffset_Language.Axis; } }
        public static string TextAbsolut_position { get { return COffset_Language.Absolut_position; } }
        public static string TextMach_position { get { return COffset_Language.Mach_position; } }
        public static string TextWorkCoords { get { return COffset_Language.miwoffmix1_1; } }

    }

}
