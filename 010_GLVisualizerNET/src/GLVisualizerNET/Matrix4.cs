/*
 * Represents a 4×4 homogeneous transformation stored as four column vectors; the indexer turns
 * (row, column) into a column object plus a component inside it. Constructors build identity,
 * translation, axis-angle rotation and row-major flat-array matrices, and FlatMatrix writes back
 * in the same row-major order. Inverse and the scalar product assume an affine matrix whose bottom
 * row is 0,0,0,1. Inverse further assumes that the upper 3×3 block is a pure rotation. Equality
 * compares the columns one by one against ExportInterface.ACC_EPS.
 */
using System;
namespace GLVisualizerNET
{
	/*The code below is for the GLVisualizer project. This class is a generic class
	 * describing 4D transformation matrices. Most of the methodes are self explanatory.
	 * */
	public class Matrix4
	{
		/// <summary>4D vector x column </summary>
        public vecH4 XColumn;
        /// <summary>4D vector y column </summary>
        public vecH4 YColumn;
        /// <summary>4D vector z column </summary>
        public vecH4 ZColumn;
        /// <summary>4D vector w column </summary>
        public vecH4 WColumn;

		/// <summary>
		/// Constructor initialising the matrix to the values contained in a flattened matrix.
		/// If the array does not hold 16 values, the identity matrix is kept.
		/// </summary>
		/// <param name="flatmx">flattened matrix, like one used in OpenGL, consisting of 16 values of type double</param>
		public Matrix4(Double[] flatmx) : this()
		{
			// Any length other than 16, including an empty array, silently leaves the identity
			// from this(); a null array throws when Length is read.
			if (flatmx.Length == 16)
			{
				int idx = 0;
				// row steps through the flat array in blocks of 4 while idx counts matrix rows, so
				// the array is read row-major: flatmx[3] lands at row 0, column 3, which is the x
				// translation.
				for (int row = 0; row < 16; row=row + 4)
				{
					for (int col = 0; col < 4; ++col)
						this[idx, col] = flatmx[row + col];
					++idx;
				}
			}
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="mx">4x4 matrix</param>
		public Matrix4(Matrix4 mx)
			// Copies the column vectors, so an element write through either matrix leaves the
			// other as it was.
			: this(new vecH4(mx.XColumn), new vecH4(mx.YColumn), new vecH4(mx.ZColumn), new vecH4(mx.WColumn)) { }
		/// <summary>
		/// Constructor creating a rotation matrix rotating about the specified axis for a given angle
		/// </summary>
		/// <param name="axis">3D rotation axis represented by a 4D constant vector</param>
		/// <param name="angle">rotation angle in radian, e.g. PI for 180 degrees</param>
		public Matrix4(vecH4 axis, Double angle) : this()
		{
			Double ft_sin, ft_cos, cos_dif;

			// A copy of the axis with W = 0, so the norm below ignores whatever W the caller passed
			// and the caller's vector stays as it was.
			axis = new vecH4(axis.X, axis.Y, axis.Z, 0);
			vecH4 normaxis;

			//normalize axis
			Double norm_axis = axis.Norm();
			// A zero-length axis divides by 0 and fills the rotation block with NaN.
			normaxis = axis / norm_axis;

			double ax = normaxis.X, ay = normaxis.Y, az = normaxis.Z;

			// The angle is in radians, and a positive angle turns counterclockwise when looking
			// from the axis tip toward the origin.
			ft_cos = Math.Cos(angle);
			ft_sin = Math.Sin(angle);

			cos_dif = 1.0 - ft_cos;

			// calculate matrice elements

			this[0, 0] = ax * ax * cos_dif + ft_cos;
			// These are the axis-angle rotation terms. Example: axis Z with angle π/2 gives
			// cos_dif 1 and sin_z 1, so [0,1] = -1 and [1,0] = 1, mapping the X axis onto Y. Only
			// the upper 3×3 block is written; the fourth row and column stay at their identity
			// values from this().
			Double txy = cos_dif * ax * ay;
			Double sin_z = ft_sin * az;
			this[0, 1] = txy - sin_z;
			Double txz = cos_dif * ax * az;
			Double sin_y = ft_sin * ay;
			this[0, 2] = sin_y + txz;
			this[1, 0] = sin_z + txy;
			this[1, 1] = ay * ay * cos_dif + ft_cos;
			Double tyz = cos_dif * ay * az;
			Double sin_x = ft_sin * ax;
			this[1, 2] = tyz - sin_x;
			this[2, 0] = txz - sin_y;
			this[2, 1] = sin_x + tyz;
			this[2, 2] = az * az * cos_dif + ft_cos;
		}
		/// <summary>
		/// Constructor initialising the 4x4 matrix to an affine matrix with identical [3x3] rotation matrix [x,y,z]
		/// and a [3x1] position vector p = [x,y,z]^T defined by the three parameter passed to the constructor.
		/// </summary>
		/// <param name="xpos">x coordinate of the position vector</param>
		/// <param name="ypos">y coordinate of the position vector</param>
		/// <param name="zpos">z coordinate of the position vector</param>
		public Matrix4(double xpos, double ypos, double zpos) : this()
		{
			// The translation goes into rows 0 to 2 of WColumn, while WColumn's W stays 1 from the
			// identity.
			WColumn[0] = xpos;
			WColumn[1] = ypos;
			WColumn[2] = zpos;
		}

		/// <summary>
		/// Constructor initialises the 4x4 matrix to the specified values.
		/// </summary>
		/// <param name="xcol"> column vector x </param>
		/// <param name="ycol"> column vector y </param>
		/// <param name="zcol"> column vector z </param>
		/// <param name="wcol"> column vector w </param>
		public Matrix4(vecH4 xcol, vecH4 ycol, vecH4 zcol, vecH4 wcol)
		{
			// This constructor does not call this() and stores the given vectors by reference, so
			// the caller's vectors become the matrix storage. A null argument only fails later,
			// when that column is accessed.
			XColumn = xcol;
			YColumn = ycol;
			ZColumn = zcol;
			WColumn = wcol;
		}
		/// <summary>
		/// Constructor initialises the matrix to the identity matrix.
		/// </summary>
		public Matrix4()
		{
			XColumn = new vecH4(1.0, 0.0, 0.0, 0.0);
			YColumn = new vecH4(0.0, 1.0, 0.0, 0.0);
			ZColumn = new vecH4(0.0, 0.0, 1.0, 0.0);
			WColumn = new vecH4(0.0, 0.0, 0.0, 1.0);
		}
		/// <summary>
		/// Operator to access the elements of a matrix.
		/// </summary>
		/// <param name="row">value between 0..3</param>
		/// <param name="column">value between 0..3</param>
		/// <returns>value of matrix at position row,column (type double)</returns>
		public Double this[int row, int column]
		{
			//Operators for accessing the matrix's elements.
			//@param row index of the vector
			//@param column index of the vector
			//@return specified element of the matrix
			//@exception IndexOutOfRangeException if value of row or column is not between 0..3.
			get
			{
                // column chooses the vector and row indexes inside it, so a row outside 0 to 3
                // throws from vecH4's indexer.
                if (column == 0) return XColumn[row];
                else if (column == 1) return YColumn[row];
                else if (column == 2) return ZColumn[row];
                else if (column == 3) return WColumn[row];
                else throw new System.IndexOutOfRangeException("Out of range.");
            }
			set
			{
				if (column == 0)  XColumn[row] = value;
                else if (column == 1)  YColumn[row] = value;
                else if (column == 2)  ZColumn[row] = value;
                else if (column == 3)  WColumn[row] = value;
                else throw new System.IndexOutOfRangeException("Out of range.");
            }
		}
		/// <summary>
		/// Method flattens the matrix to a single array representation.
		/// </summary>
		/// <returns>matrix content arranged in an array of values (double)</returns>
		public Double[] FlatMatrix()
		{
			// Uses the same row-major order as the flat-array constructor, so
			// Matrix4(m.FlatMatrix()) rebuilds an equal matrix.
			int idx = 0;
			Double[] flatmatrix = new Double[16];

			for (int row = 0; row < 16; row = row + 4)
			{
				for (int col = 0; col < 4; ++col)
					flatmatrix[row + col] = this[idx, col];
				++idx;
			}
			return flatmatrix;
		}
		/// <summary>
		/// Method returns the transposed matrix.
		/// </summary>
		/// <returns> transposed 4x4 matrix</returns>
		public Matrix4 Transpose()
		{
			// Starts from a new identity and overwrites all 16 entries, so element [i,j] of the
			// result is this[j,i] and no column is shared with this matrix.
			Matrix4 transp = new Matrix4();
			transp.XColumn[0] = XColumn[0]; transp.XColumn[1] = YColumn[0]; transp.XColumn[2] = ZColumn[0]; transp.XColumn[3] = WColumn[0];
			transp.YColumn[0] = XColumn[1]; transp.YColumn[1] = YColumn[1]; transp.YColumn[2] = ZColumn[1]; transp.YColumn[3] = WColumn[1];
			transp.ZColumn[0] = XColumn[2]; transp.ZColumn[1] = YColumn[2]; transp.ZColumn[2] = ZColumn[2]; transp.ZColumn[3] = WColumn[2];
			transp.WColumn[0] = XColumn[3]; transp.WColumn[1] = YColumn[3]; transp.WColumn[2] = ZColumn[3]; transp.WColumn[3] = WColumn[3];
			return transp;
		}
		/// <summary>
		/// Inverse of a 4x4 transformation matrix. If the matrix has the last row and last
		/// column as you would expect it for an affine transformation [0,0,0,1]
		/// then the inverse is a lot simpler to calculate. The code exploits this fact and therefore is much faster than a code
		/// for calculating the inverse of a general invertable matrix.
		/// </summary>
		/// <returns>inverse matrix [4x4]</returns>
		public Matrix4 Inverse()
		{
			Matrix4 mt;
			// inv is a copy of this matrix, so this matrix itself is never modified. Dropping the
			// translation leaves only the rotation block for the transpose.
			Matrix4 inv = new Matrix4(this);
			inv.WColumn = new vecH4(0.0, 0.0, 0.0, 1.0);

			//transpose rotation matrix for inverse
			mt = inv.Transpose();

			//calculate inverse translation vector
			Matrix4 invtrans = mt * -1;
			mt.WColumn = invtrans * WColumn;
						
			return mt;
		}
		/// <summary>
		/// Matrix multiplication related operator for double (matrix) * (scalar).
		/// No real matrix multiplication is done as it is replaced by scaling of the 
		/// matrix with the scalar. Note that the used overloaded operator demands for
		/// the last colum and the last row of the matrix to be [0,0,0,1]
		/// </summary>
		/// <param name="rhs"> right hand side operand (scalar)</param>
		/// <param name="lhs"> left hand side operand (matrix)</param>
		/// <returns>scaled matrix</returns>
		static public Matrix4 operator *(Double rhs, Matrix4 lhs)
		{
			// Delegates to the matrix-times-scalar operator; note that the parameter names are
			// swapped relative to their positions.
			return lhs * rhs;
		}
		/// <summary>
		/// Matrix multiplication related operator for matrix and scalar (matrix) * (scalar).
		/// No real matrix multiplication is done as it is replaced by scaling of the 
		/// matrix with the scalar. Note that the used overloaded operator demands for
		/// the last colum and the last row of the matrix to be [0,0,0,1]
		/// </summary>
		/// <param name="lhs"> left hand side operand (matrix)</param>
		/// <param name="rhs"> right hand side operand (scalar)</param>
		/// <returns>scaled matrix</returns>
		static public Matrix4 operator *(Matrix4 lhs, Double rhs)
		{
			// All 16 entries are scaled, including the bottom row, and then [3,3] is forced back
			// to 1. So 2 * identity gives diag(2,2,2,1), and the zeros in an affine bottom row
			// stay zero.
			Matrix4 tmp = new Matrix4(lhs.XColumn * rhs, lhs.YColumn * rhs,
								lhs.ZColumn * rhs, lhs.WColumn * rhs);
			tmp[3, 3] = 1.0;
			return tmp;
		}
		/// <summary>
		/// Matrix vector multiplication operator (matrix) * (vector)
		/// </summary>
		/// <param name="mx"> left hand side operand, matrix</param>
		/// <param name="vec"> right hand side operand</param>
		/// <returns> multiplication of the matrix and the vector</returns>
		static public vecH4 operator *(Matrix4 mx, vecH4 vec)
		{
			// result[i] is the sum over j of mx[i,j]*vec[j], for example Matrix4(1,2,3) *
			// Position(1,1,1) gives (2,3,4,1).
			vecH4 result = new vecH4(0.0, 0.0, 0.0, 0.0);
			for (int i = 0; i < 4; ++i)
				for (int j = 0; j < 4; ++j)
				{
					Double help = mx[i, j] * vec[j];
					result[i] = result[i] + help;
				}
			return result;
		}
		/// <summary>
		/// Matrix matrix multiplication operator (matrix) * (matrix)
		/// </summary>
		/// <param name="lhs">left hand side operand, matrix</param>
		/// <param name="rhs">right hand side operand, matrix</param>
		/// <returns>multiplication of the two matrices</returns>
		static public Matrix4 operator *(Matrix4 lhs, Matrix4 rhs)
		{
			// nlhs[i,j] is the sum over k of lhs[i,k]*rhs[k,j], so in (A*B)*v the matrix B acts on
			// v first. The result is a new object, so both operands may be the same matrix.
			Matrix4 nlhs = new Matrix4();
			for (int i = 0; i < 4; ++i)
				for (int j = 0; j < 4; ++j)
					nlhs[i, j] = rhs[0, j] * lhs[i, 0] + rhs[1, j] * lhs[i, 1] + 
                 rhs[2, j] * lhs[i, 2] + rhs[3,j] * lhs[i,3];
			return nlhs;
		}

        static public Boolean operator ==(Matrix4 lhs, Matrix4 rhs)
        {
                   
          // A null reference equals only null. Each column's squared difference must stay below
          // ACC_EPS; the first column that fails ends the test with false.
          if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null)) return ReferenceEquals(lhs, rhs);
          vecH4 help = lhs.XColumn - rhs.XColumn;
          if (help * help < ExportInterface.ACC_EPS) {
            help = lhs.YColumn - rhs.YColumn;
            if (help * help < ExportInterface.ACC_EPS) {
              help = lhs.ZColumn - rhs.ZColumn;
              if (help * help < ExportInterface.ACC_EPS) {
                help = lhs.WColumn - rhs.WColumn;
                if (help * help < ExportInterface.ACC_EPS) { return true; }
              }
            }
          }
          return false;
        }

        static public Boolean operator !=(Matrix4 lhs, Matrix4 rhs)
        {
          return !(lhs == rhs);
        }

    public override string ToString() {
      // Prints this[row,col] row by row, so the text shows the mathematical layout rather than the
      // column storage.
      return String.Format("{{\n{{{0,10:0.00000}, {1,10:0.00000}, {2,10:0.00000}, {3,10:0.00000} }}"+
        "\n{{{4,10:0.00000}, {5,10:0.00000}, {6,10:0.00000}, {7,10:0.00000} }}"+
        "\n{{{8,10:0.00000}, {9,10:0.00000}, {10,10:0.00000}, {11,10:0.00000} }}"+
          "\n{{{12,10:0.00000}, {13,10:0.00000}, {14,10:0.00000}, {15,10:0.00000}}}\n}}\n",
          this[0,0],
          this[0,1],
          this[0,2],
          this[0,3],
          this[1,0],
          this[1,1],
          this[1,2],
          this[1,3],
          this[2,0],
          this[2,1],
          this[2,2],
          this[2,3],
          this[3,0],
          this[3,1],
          this[3,2],
          this[3,3] );
      }
      
	};
}
