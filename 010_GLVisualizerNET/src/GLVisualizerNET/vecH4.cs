/*
 * Holds a homogeneous 4-component vector whose W decides its meaning: 0 for a direction, 1 for a
 * point. It supplies the element-wise arithmetic, dot product, Euclidean norm and tolerance
 * comparison that Matrix4 builds on. Direction and Position are the intended factories, and the
 * operators always return new objects without altering their operands. Every operation, including
 * norm, dot product and equality, takes W into account, so a point and a direction with equal X, Y
 * and Z still differ.
 */
using System;
namespace GLVisualizerNET
{
	/*The code below is for the GLVisualizer project. These classes are generic classes
	 * describing vectors and matrices. Most of the methodes are self explanatory.
	 * 
	 * A note to the class vecH4: The class at hand can be used to represent both vectors and points.
	 * The decision depends on the vector's last element w. For a vector this value needs to be 0.
	 * In the case of a 3D point the last element is set to 1.
	 * */
	public class vecH4
	{
    /// <summary>
    /// The four components are public and mutable. Matrix4 keeps its columns as vecH4 objects and
    /// writes matrix elements straight into them, so a vector handed to a matrix constructor can
    /// change along with that matrix.
    /// </summary>
    public double X;
    public double Y;
    public double Z;
    public double W;
		/// <summary>
		/// Copy Constructor for vector.
		/// </summary>
		/// <param name="v">reference to the vector object to be copied.</param>
		public vecH4(vecH4 v)
		{
			// Copies the four components into a new object, so later writes to either vector do
			// not affect the other.
			X = v.X; Y = v.Y; Z = v.Z; W = v.W;
		}
		/// <summary>
		/// Constructor taking an array of values. The values are not taken over.
		/// </summary>
		/// <param name="vec">array of values</param>
		public vecH4(double[] vec)
		{
		}
		/// <summary>
		/// Constructor initialise the vector object to the given values.
		/// </summary>
		/// <param name="x">x value of the new vector</param>
		/// <param name="y">y value of the new vector</param>
		/// <param name="z">z value of the new vector</param>
		/// <param name="w">w value of the new vector</param>
		public vecH4(double x, double y, double z, double w){
			this.X = x;
			this.Y = y;
			this.Z = z;
			this.W = w;
		}
		/// <summary>
		/// Constructor initialise the vector object to (0.0, 0.0, 0.0, 0.0).
		/// </summary>
		public vecH4()
		{
			// All four components are zero, so W is 0 and the result counts as a direction under
			// the W convention.
			W = Z = Y = X = 0.0;
		}
		/// <summary>
		/// Operator to access the vector's elements. 
		/// </summary>
		/// <param name="index"> has the values of 0,1,2 or 3</param>
		/// <returns> Returns the accessed element. If an index out of bound value is used the system throws an exception.</returns>
		public double this[int index]
		{
			//Operator for accessing the vector's element.
			//@param index index value of the vector, index needs to be one of 0, 1, 2, 3
			get
			{
				// Index 0 to 3 maps to X, Y, Z, W in that order; any other index, negatives
				// included, throws.
				if (index == 0)
					return X;
				else if (index == 1)
					return Y;
				else if (index == 2)
					return Z;
				else if (index == 3)
					return W;
				else
					throw new System.IndexOutOfRangeException("Out of range.");
			}
			set
			{
				// The setter uses the same mapping, and Matrix4's indexer relies on it to pick the
				// row inside a column.
				if (index == 0)
					X = value;
				else if (index == 1)
					Y = value;
				else if (index == 2)
					Z = value;
				else if (index == 3)
					W = value;
				else
					throw new System.IndexOutOfRangeException("Out of range.");
			}
		}
		/// <summary>
		/// Constructor initialise a vector with a w-element of zero.
		/// The other parameters will use the specified input.
		/// </summary>
		/// <param name="x">x value of the new vector</param>
		/// <param name="y">y value of the new vector</param>
		/// <param name="z">z value of the new vector</param>
		/// <returns> Returns a vector object with initialized x, y and z values and a w-element of zero.</returns>
		static public vecH4 Direction(double x, double y, double z)
		{
			// With W at 0, the translation column of a Matrix4 drops out in Matrix4 * vecH4, so a
			// direction is only rotated and never shifted.
			return new vecH4(x, y, z, 0);
		}
		/// <summary>
		/// Constructor initialise a vector with a w-element of one.
		/// The other parameters will use the specified input.
		/// </summary>
		/// <param name="x">x value of the new vector</param>
		/// <param name="y">y value of the new vector</param>
		/// <param name="z">z value of the new vector</param>
		/// <returns> Returns a vector object with initialized x, y and z values and a w-element of one.</returns>
		static public vecH4 Position(double x, double y, double z)
		{
			// With W at 1, the translation column is added: Matrix4(1,2,3) * Position(0,0,0) gives
			// (1,2,3,1).
			return new vecH4(x, y, z, 1.0);
		}
		/// <summary>
		/// Subtract operator for two vector.
		/// </summary>
		/// <param name="lhs"> left hand side operand (vector)</param>
		/// <param name="rhs"> right hand side operand (vector)</param>
		/// <returns>vector with elementwise difference between lhs and rhs</returns>
		static public vecH4 operator -(vecH4 lhs, vecH4 rhs)
		{
			// W is subtracted as well, so point minus point gives W 0 (a direction), and point
			// minus direction keeps W 1.
			return new vecH4(lhs.X - rhs.X, lhs.Y - rhs.Y,
				lhs.Z - rhs.Z, lhs.W - rhs.W);
		}

		/// <summary>
		/// Add operator for two vector.
		/// </summary>
		/// <param name="lhs"> left hand side operand (vector)</param>
		/// <param name="rhs"> right hand side operand (vector)</param>
		/// <returns>vector with elementwise sum between lhs and rhs</returns>
		static public vecH4 operator +(vecH4 lhs, vecH4 rhs)
		{
			// W is summed too, so adding two points gives W 2, which is neither a point nor a
			// direction.
			return new vecH4(lhs.X + rhs.X, lhs.Y + rhs.Y,
				lhs.Z + rhs.Z, lhs.W + rhs.W);
		}

		/// <summary>
		/// Multiplication  operator for  vector and scalar from left side.
		/// </summary>
		/// <param name="lhs"> left hand side operand, (double)</param>
		/// <param name="rhs">  right hand side operand, (vector)</param>
		/// <returns>vector rhs multiplied with the scalar lhs</returns>
		static public vecH4 operator *(Double lhs, vecH4 rhs)
		{
			return new vecH4(rhs.X * lhs, rhs.Y * lhs,
				rhs.Z * lhs, rhs.W * lhs);
		}

		/// <summary>
		/// Multiplication  operator for  vector and scalar from right side.
		/// </summary>
		/// <param name="lhs"> left hand side operand (vector)</param>
		/// <param name="rhs"> right hand side operand, (double)</param>
		/// <returns>vector lhs multiplied with the scalar rhs</returns>
		static public vecH4 operator *(vecH4 lhs, Double rhs)
		{
			return new vecH4(lhs.X * rhs, lhs.Y * rhs,
				lhs.Z * rhs, lhs.W * rhs);
		}

		/// <summary>
		/// Multiplication  operator for two vector.
		/// Implements the scalar product
		/// </summary>
		/// <param name="lhs"> left hand side operand (vector)</param>
		/// <param name="rhs"> right hand side operand,(vector)</param>
		/// <returns>Scalar product between lhs and rhs</returns>
		static public Double operator *(vecH4 lhs, vecH4 rhs)
		{
			// The dot product covers all four components, so Position(1,0,0) * Position(1,0,0) is
			// 2, not 1.
			return lhs.X * rhs.X + lhs.Y * rhs.Y + lhs.Z * rhs.Z + lhs.W * rhs.W;
		}

		/// <summary>
		/// Division Operator for vector and scalar from right hand side
		/// </summary>
		/// <param name="lhs"> left hand side operand (vector)</param>
		/// <param name="rhs"> right hand side operand, (double)</param>
		/// <returns>vector lhs divided by the scalar rhs</returns>
		static public vecH4 operator /(vecH4 lhs, Double rhs)
		{
			// There is no check for zero, so dividing by 0.0 gives infinities or NaN under IEEE
			// double arithmetic instead of throwing.
			return new vecH4(lhs.X / rhs, lhs.Y / rhs, lhs.Z / rhs, lhs.W / rhs);
		}
		/// <summary>
		/// Equivalency Operator for a vector
		/// </summary>
		/// <param name="lhs"> left hand side operand (vector)</param>
		///<param name="rhs"> right hand side operand (vector)</param>
		/// <returns>Boolean value depending on equality of lhs and rhs</returns>
		static public Boolean operator ==(vecH4 lhs, vecH4 rhs)
		{
			// A null reference equals only null.
			if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null)) return ReferenceEquals(lhs, rhs);
			vecH4 temp = lhs - rhs;
			// The squared length of the difference is compared with ACC_EPS, so the tolerance
			// applies to the square of the distance: a difference of only 0.001 in X gives
			// 0.000001.
			return (temp * temp) < ExportInterface.ACC_EPS;
		}

		/// <summary>
		/// Non-equivalency Operator for a vector
		/// </summary>
		/// <param name="lhs"> left hand side operand (vector)</param>
		///<param name="rhs"> right hand side operand (vector)</param>
		/// <returns>Boolean value depending on inequality of lhs and rhs</returns>
		static public Boolean operator !=(vecH4 lhs, vecH4 rhs)
		{
			return !(lhs == rhs);
		}


		/// <summary>
		/// Euclidean normalization of a vector.
		/// </summary>
		/// <returns>Normalized vector </returns>
		public vecH4 Normalize()
		{
			// Returns a new vector and leaves this one unchanged; a zero vector has norm 0 and
			// yields NaN components.
			Double temp = Norm();
			return this / temp;
		}
		/// <summary>
		/// Method calculates the Euclidean norm of a vector.
		/// </summary>
		/// <returns>Returns the Euclidean norm.</returns>
		public Double Norm()
		{
			// W is part of the sum, so Position(3,4,0) has norm sqrt(26), about 5.099, rather than
			// 5. A Direction gives the plain 3D length.
			return Math.Sqrt(Y * Y + X * X + Z * Z + W * W);
		}

    public override string ToString()
    {
      // The doubled braces print literal braces, and each component is right-aligned in 10
      // characters with four decimals, for example "{    1.0000,    2.0000,    3.0000,
      // 1.0000}".
      return String.Format("{{{0,10:0.0000},{1,10:0.0000},{2,10:0.0000},{3,10:0.0000}}}",
        X,
        Y,
        Z,
        W);
    }
	};
}
