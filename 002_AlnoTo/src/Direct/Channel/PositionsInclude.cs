namespace AlnoTo.Direct.Channel
{
	public partial class Positions
	{
		/// <summary>
		/// Data type transmitted over DLL interface with VELRETOR for coordinates in a rotary encoder
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
		public struct coord6 // NCU->HMI
		{
			/// <summary>
			/// Array for coordinate values of up to 6 different axes (X,Y,Z,WP1,WP2,WP3)
			/// </summary>
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
			public double[] p;
		}


		/// <summary>
		/// Analog values with unit for coordinates in rotary encoders. Unit = (mm, inch, degree)
		/// </summary>
		public enum coordUnitType : sbyte // HMI->NCU && NCU->HMI
		{
			/// <summary>
			/// Unit is "mm"
			/// </summary>
			MM = 0,
			/// <summary>
			/// Unit is inch
			/// </summary>
			Inch = 1,
			/// <summary>
			/// Unit is degree
			/// </summary>
			Angle = 4
		}


		/// <summary>
		/// Kind of coordinate handling of an axis
		/// </summary>
		public enum eAxSt : byte
		{
			None = 0,
			Polar = 1,
			Cyl = 2,
			_5D = 3,
			Robot = 4
		}


		/// <summary>
		/// Contains structure of main Position Description
		/// </summary>
		public struct sAxisDesc
		{
			private uint all;

			/// <summary>
			/// Creates the description from its raw bit field
			/// </summary>
			public sAxisDesc(uint iAll)
			{
				all = iAll;
			}

			/// <summary>
			/// Gets state of the object
			/// </summary>
			public eAxSt State { get { return (eAxSt)(byte)(this.all & 0x7U); } }
			/// <summary>
			/// Gets axType of object
			/// </summary>
			public byte AxType { get { return (byte)((this.all >> 3) & 0x7U); } }
			/// <summary>
			/// Gets whether machine values are in degree
			/// </summary>
			public bool MachIsDeg { get { return (this.all & (byte)((byte)1 << 6)) != 0; } }
			/// <summary>
			/// Gets whether working values are in degree
			/// </summary>
			public bool WorkpIsDeg { get { return (this.all & (byte)((byte)1 << 7)) != 0; } }
			/// <summary>
			/// Gets whether program values are in degree
			/// </summary>
			public bool ProgIsDeg { get { return (this.all & 0x100U) != 0; } }
			/// <summary>
			/// Gets whether data are in inch
			/// </summary>
			public bool IsInch { get { return (this.all & 0x200U) != 0; } }
			/// <summary>
			/// Gets whether data are in diameter
			/// </summary>
			public bool IsDiam { get { return (this.all & 0x400U) != 0; } }
			/// <summary>
			/// Gets whether the object has got rotations around A-Axis
			/// </summary>
			public bool BaseRotA { get { return (this.all & 0x800U) != 0; } }
			/// <summary>
			/// Gets whether the object has got rotations around B-Axis
			/// </summary>
			public bool BaseRotB { get { return (this.all & 0x1000U) != 0; } }
			/// <summary>
			/// Gets whether the object has got rotations around C-Axis
			/// </summary>
			public bool BaseRotC { get { return (this.all & 0x2000U) != 0; } }
			/// <summary>
			/// Gets whether the object is null
			/// </summary>
			public bool IsDynNull { get { return (this.all & 0x4000U) != 0; } }
			/// <summary>
			/// Gets whether the axis is PLC axis
			/// </summary>
			public bool IsPLCAxis { get { return (this.all & 0x8000U) != 0; } }

			public static implicit operator uint(sAxisDesc iVal) { return iVal.all; }
			public static implicit operator sAxisDesc(uint iVal) { return new sAxisDesc(iVal); }
			public override string ToString()
			{
				string ret = "0x" + this.all.ToString("X") + ": " + this.State + ' ' + this.AxType;
				if(this.MachIsDeg) ret += " | MachIsDeg";
				if(this.WorkpIsDeg) ret += " | WorkpIsDeg";
				if(this.ProgIsDeg) ret += " | ProgIsDeg";
				if(this.IsInch) ret += " | IsInch";
				if(this.IsDiam) ret += " | IsDiam";
				if(this.BaseRotA) ret += " | BaseRotA";
				if(this.BaseRotB) ret += " | BaseRotB";
				if(this.BaseRotC) ret += " | BaseRotC";
				if(this.IsDynNull) ret += " | IsDynNull";
				if(this.IsPLCAxis) ret += " | IsPLCAxis";
				return ret;
			}
			public override bool Equals(object obj) { return base.Equals(obj); }
			public override int GetHashCode() { return base.GetHashCode(); }
		}

		/// <summary>
		/// Structure that holds data for rotation settings. Used for various engineering tasks such as touchesetc.
		/// </summary>
		public struct sAxisData
		{
			/// <summary>
			/// Actual position of the axis in working coordinates
			/// </summary>
			public double WorkPiece_ActPos;
			/// <summary>
			/// Path left to go on this axis (in working coordinates)
			/// </summary>
			public double WorkPiece_DistToGo;
			/// <summary>
			/// End position on this axis (in working coordinates)
			/// </summary>
			public double WorkPiece_EndPos;
			/// <summary>
			/// Tool radiation correction in the axis' unit (mm, inch, deg)
			/// </summary>
			public double WorkPiece_ToolRadCorr;
			/// <summary>
			/// Actual applied tool length correction (only applicable for linear axes)
			/// </summary>
			public double ActLengthCorr;
			/// <summary>
			/// Tool length correction that will be applied during the next block change if the program is running (only applicable for linear axes)
			/// </summary>
			public double DynLengthCorr;
			/// <summary>
			/// Identifier that allows to distinguish between two subsequent tool length corrections with identical values (only applicable for linear axes)
			/// </summary>
			public int LengthCellNr;
			/// <summary>
			/// Actual position of the axis in user coordinates
			/// </summary>
			public double Iptr_ActPos;
			/// <summary>
			/// Path left to go on this axis in user coordinates
			/// </summary>
			public double Iptr_DistToGo;
			/// <summary>
			/// End position on this axis in user coordinates
			/// </summary>
			public double Iptr_EndPos;
			/// <summary>
			/// Tool radiation correction in the axis' unit (mm, inch, deg)
			/// </summary>
			public double Iptr_ToolRadCorr;
			/// <summary>
			/// Actual position of the axis in user coordinates and absolute dimensions
			/// </summary>
			public double AbsPos_ActPos;
			/// <summary>
			/// Path left to go on this axis in user coordinates and absolute dimensions
			/// </summary>
			public double AbsPos_DistToGo;
			/// <summary>
			/// End position on this axis in user coordinates and absolute dimensions
			/// </summary>
			public double AbsPos_EndPos;
			/// <summary>
			/// Actual position of the axis in machine coordinates (without kinematic transformation)
			/// </summary>
			public double Machine_ActPos;
			/// <summary>
			/// Path left to go on this axis in machine coordinates
			/// </summary>
			public double Machine_DistToGo;
			/// <summary>
			/// End position on this axis in machine coordinates
			/// </summary>
			public double Machine_EndPos;
			/// <summary>
			/// Compensated measurement position
			/// </summary>
			public double Meas_ComPos;
			/// <summary>
			/// Compensated measurement velocity
			/// </summary>
			public double Meas_ComVel;
			/// <summary>
			/// upper limit (of range of motion) in machine coordinates
			/// </summary>
			public double LimitPos;
			/// <summary>
			/// lower limit (of range of motion) in machine coordinates
			/// </summary>
			public double LimitNeg;
			/// <summary>
			/// contains several information about the axis
			/// </summary>
			public sAxisDesc AxPosSt;
			/// <summary>
			/// defines if AxisData is of rotary axis
			/// </summary>
			public sbyte RotAx;
			public double RotAngle;
			/// <summary>
			/// null shift of current axis
			/// </summary>
			public double NullShift;
			public double NullSet;
			public double NullHndl;
			/// <summary>
			/// incremental shift of current axis
			/// </summary>
			public double NullPoint;
			public int Sizeof { get { return 209; } }
		}

		/// <summary>
		/// Type of the data structure for calculating functions
		/// </summary>
		public enum e5DCmd : int
		{
			/// <summary>
			/// Calculation of angle on A-Axis for correctly oriented workpiece
			/// </summary>
			cmd_RotCA_Angle = 0x01,
			/// <summary>
			/// Calculation of angle on B-Axis for correctly oriented workpiece
			/// </summary>
			cmd_RotCB_Angle = 0x02
		}

		/// <summary>
		/// Input data for calculation of rotation position to bring workpiece into "horizontal" orientation
		/// </summary>
		public struct sAngleCalcInp
		{
			/// <summary>
			/// Start point angle 1
			/// </summary>
			public double Fi1;
			/// <summary>
			/// Start point angle 2
			/// </summary>
			public double Fi2;
			/// <summary>
			/// End point angle 1
			/// </summary>
			public double DivFi1;
			/// <summary>
			/// End point angle 2
			/// </summary>
			public double DivFi2;
		}

		/// <summary>
		/// Output data for calculation of rotation position to bring workpiece into "horizontal" orientation
		/// </summary>
		public struct sAngleCalcOut
		{
			/// <summary>
			/// Calculated angle 1
			/// </summary>
			public double Fi1;
			/// <summary>
			/// Calculated angle 2
			/// </summary>
			public double Fi2;
			/// <summary>
			/// Error angle 1
			/// </summary>
			public double ErrFi1;
			/// <summary>
			/// Error angle 2
			/// </summary>
			public double ErrFi2;
		}

		/// <summary>
		/// Type of enumeration to specify the command type for functions concerning calculation of 6 dimensional coordinates
		/// </summary>
		public enum eRobCmd : int
		{
			/// <summary>
			/// Calculation of tool work piece offsets (KTOW Koordinaten-Transformation Orientierter Werkzeuge) based on 3 points
			/// </summary>
			CalcWorkOffs3Pos = 0x01,
			/// <summary>
			/// Calculation of new modified null point based on single point - correct piece setting
			/// </summary>
			CalcToolkOffsModSingle = 0x02,
			/// <summary>
			/// Calculation of new modified null point—set to predefined position
			/// </summary>
			CalcModNullPnt = 0x0A,
			/// <summary>
			/// Calculation of new modified null point, set to predefined position with given control angle
			/// </summary>
			CalcModNullPntABC = 0x0B,
			/// <summary>
			/// Calculation of offsets based on one actual position and data from tool memory - to carry out a tool change.
			/// </summary>
			CalcSecondTool = 0x14,
			/// <summary>
			/// Calculation of changed axis angle - calculation of alternative posture
			/// </summary>
			CalcAlternativePosture = 0x1E,
			/// <summary>
			/// Calculation of matrix T1 after matrix T2 -obtain new offset(im). Combination of the two rotations
			/// </summary>
			CalcT1mpyT2eqX = 0x28,
			/// <summary>
			/// Calculation of matrix T1 * X - set offset to be suitable
			/// </summary>
			CalcT1mpyXeqT3 = 0x29,
			/// <summary>
			/// Calculation of matrix X*T2 - combination with predetermined tool orientation
			/// </summary>
			CalcXmpyT2eqT3 = 0x2A,
			/// <summary>
			/// Set null point based on active tool and two points
			/// </summary>
			CalcNul1Pnt1Nul2_Pnt2 = 0x2D,
			/// <summary>
			/// Set null point based on two points
			/// </summary>
			CalcNul1Pnt1Pnt2_Nul2 = 0x2E
		}
	}
}
