/*
 * Cutting-edge data for the tool table. EdgeTable holds the edge record, the enums whose numbers
 * are copied as raw values, and static methods that forward to EdgeTableSerialize.
 * EdgeTableSerialize packs each request into a struct numbered 80601 to 80605 with a method header
 * and a return slot, and sends it by reference through VELRETORInternal.Interface.TransferData. It
 * returns -1 if that transfer fails and Return_Data otherwise; the read call also copies the
 * returned edge record out. EdgeTableDLL declares the same five operations as cdecl imports from
 * NCTrtTool.dll with the same parameter types, so the enum types and the record layout must stay
 * consistent for both paths.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.ToolManagement
{
    public class EdgeTable
    {
        /// <summary>
        /// Returned whole by get_EdgeData, so adding, removing or reordering fields moves every
        /// later field; field sizes follow the declared types, for example Type is 2 bytes (Int16
        /// enum), ToolDir 1 byte (sbyte enum) and ToolSubType 4 bytes (int enum).
        /// </summary>
        public struct sToolCuttingEdge
        {
            public Int16 myIdx;
            public Int32 ToolRowID;
            public SByte SubIdx;
            public eToolCuttingEdgeType Type;
            public Double Lgeom;
            public Double Lwear;
            public Double Rgeom;
            public Double Rwear;
            public Double Xgeom;
            public Double Xwear;
            public Double Ygeom;
            public Double Ywear;
            public Double rCornGeom;
            public Double rCornWear;
            public SByte Qval;
            public Double Angle;
            public Double CutLength;
            public Double ShankRadius;
            public Double NoOfEdges;
            public eToolDir ToolDir;
            public eEdgeSubtype ToolSubType;
            public Double CutWidth;
            public Double TurnE;
        };

        /// <summary>
        /// The sbyte base type keeps ToolDir to one byte inside sToolCuttingEdge; the members are
        /// numbered implicitly from 0, so AxialBi is 4.
        /// </summary>
        public enum eToolDir : sbyte
        {
            Axial = 0,
            Radial,
            AxialRev,
            RadialBack,
            AxialBi
        };

        /// <summary>
        /// Chooses the double column that set_DblData writes. Implicit numbering continues from
        /// Type = 10, so LGeom is 11, YWear is 18 and Angle is 22. The explicit CutLength = 23
        /// equals the next implicit value, so a member inserted before it would make Angle collide
        /// with CutLength; ShankRadius through TurnE then run from 24 to 29.
        /// </summary>
        public enum eEdgeColID : int
        {
            Type = 10,
            LGeom,
            LWear,
            RGeom,
            RWear,
            XGeom,
            XWear,
            YGeom,
            YWear,
            rCornGeom,
            rCornWear,
            Qval,
            Angle,
            CutLength = 23,
            ShankRadius,
            NoOfEdges,
            ToolDir,
            ToolSubType,
            CutWidth,
            TurnE
        };

        /// <summary>
        /// Every member has an explicit value, and the letter codes run without gaps from Turn_A =
        /// 10 to Turn_W = 25; the int base type makes the field 4 bytes wide.
        /// </summary>
        public enum eEdgeSubtype : int
        {
            NotDefined = 0,
            Turn_None = 9,
            Turn_A = 10,
            Turn_B = 11,
            Turn_C = 12,
            Turn_D = 13,
            Turn_E = 14,
            Turn_H = 15,
            Turn_K = 16,
            Turn_L = 17,
            Turn_M = 18,
            Turn_O = 19,
            Turn_P = 20,
            Turn_R = 21,
            Turn_S = 22,
            Turn_T = 23,
            Turn_V = 24,
            Turn_W = 25
        };

        /// <summary>
        /// Several names share a value: Drilling and Drill_Twist (200), Grinding and GrindingWheel
        /// (400), Turning and Turn_Roughing (500), and Special and Spec_SlottingSaw (700).
        /// Enum.ToString can return either name for such a value, so compare numbers, not names.
        /// Every member has an explicit value, so declaration order, such as the Robot_* codes
        /// placed before Milling, has no effect on the values.
        /// </summary>
        public enum eToolCuttingEdgeType : Int16
        {
            NotDefined = 0,
            Old_Mill_EndMill = 1,
            Old_Mill_Ballnose = 2,
            Old_Mill_Drill = 3,
            Old_Mill_Drilltap = 4,
            Old_Mill_TaperMill = 5,
            Old_Mill_Solid_TSlot = 6,
            Old_Mill_Lollipop = 7,
            Old_Mill_Probe = 8,
            Old_Mill_CornerRounder = 9,
            Old_Mill_Threadmill = 10,
            Old_Mill_Face = 11,
            Old_Turn = 21,
            Old_Turn_Groove = 23,
            Old_Turn_Parting = 25,
            Old_Turn_Thread = 27,
            Robot_ToolFull = 1001,
            Robot_ToolBase = 1002,
            Robot_ToolOnly = 1003,
            Milling = 100,
            Mill_BallHead_Cylindrical = 110,
            Mill_BallHead_Tapered = 111,
            Mill_EndMill_NoCorner = 120,
            Mill_EndMill_Corner = 121,
            Mill_AngleHead_NoCorner = 130,
            Mill_AngleHead_Corner = 131,
            Mill_Facing = 140,
            Mill_Thread = 145,
            Mill_Side = 150,
            Mill_Saw = 151,
            Mill_Bevel_NoCorner = 155,
            Mill_Bevel_Corner = 156,
            Mill_Tapred = 157,
            Mill_DrillThreadMill = 160,
            Drilling = 200,
            Drill_Twist = 200,
            Drill_Solid = 205,
            Drill_BoringBar = 210,
            Drill_Center = 220,
            Drill_CounterSink = 230,
            Drill_CounterBore = 231,
            Drill_TapRegularThread = 240,
            Drill_TapFineThread = 241,
            Drill_TapWhitworthThread = 242,
            Drill_Reamer = 250,
            Grinding = 400,
            GrindingWheel = 400,
            GrindingWheel_1 = 401,
            GrindingWheel_2 = 402,
            GrindingWheel_3 = 403,
            Grinding_FaceWheel = 410,
            Grinding_FaceWheel_1 = 411,
            Grinding_FaceWheel_2 = 412,
            Grinding_FaceWheel_3 = 413,
            Grinding_Dresser = 490,
            Grinding_DressingRoller_Cylindrical = 494,
            Grinding_DressingRoller_Surface = 495,
            Grinding_DressingWheel_Cylindrical = 496,
            Grinding_DressingWheel_Surface = 497,
            Turning = 500,
            Turn_Roughing = 500,
            Turn_Finishing = 510,
            Turn_PlungeCutter = 520,
            Turn_Parting = 530,
            Turn_Threading = 540,
            Turn_SteelProfile = 550,
            Turn_RotaryDrill_ECOCUT = 560,	// #+# ECOCUT_NewTool
            Turn_OrientatedProbe = 580,
            Turn_CalibrationTool = 585,
            Special = 700,
            Spec_SlottingSaw = 700,
            Spec_3DProbe = 710,
            Spec_EdgeProbe = 711,
            Spec_MonoProbe = 712,
            Spec_LProbe = 713,
            Spec_StarProbe = 714,
            Spec_CalibrationTool = 725,
            Spec_Stop = 730,
            Spec_SpindleSleeves = 731,
            Spec_EndSupport = 732,
            Spec_AuxTool = 900,
            AngleHead = 9994,        //#+# NewShank
            Multitool = 9997,
            Unknown = 9999
        };

        //******************** external ************************
        public static int get_EdgeData(int iEdgeAbsID, ref sToolCuttingEdge oData)
        {
            int iRV = EdgeTableSerialize.get_EdgeData(iEdgeAbsID, ref oData);
            return iRV;
        }

		/// <summary>
		/// The column number is the enum value: set_DblData(id, eEdgeColID.RWear, 0.05) sends
		/// column 14 together with 0.05.
		/// </summary>
		public static int set_DblData(int iEdgeAbsID, eEdgeColID iColID, double iNewVal)
		{
			return EdgeTableSerialize.set_DblData(iEdgeAbsID, iColID, iNewVal);
		}

		public static int set_Type(int iEdgeAbsID, eToolCuttingEdgeType iNewVal)
		{
			return EdgeTableSerialize.set_Type(iEdgeAbsID, iNewVal);
		}

		public static int set_SubType(int iEdgeAbsID, eEdgeSubtype iNewVal)
		{
			return EdgeTableSerialize.set_SubType(iEdgeAbsID, iNewVal);
		}

		public static int set_QValue(int iEdgeAbsID, sbyte iNewVal)
		{
			return EdgeTableSerialize.set_QValue(iEdgeAbsID, iNewVal);
		}

	}


    // DLL Aufbau
    class EdgeTableDLL
    {
        /// <summary>
        /// SetLastError = true lets Marshal.GetLastWin32Error read the native error after a call;
        /// oData is passed by ref, so the native function writes straight into the managed record.
        /// </summary>
        [DllImport("NCTrtTool.dll", EntryPoint = "getCuttingEdge_EdgeData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int get_EdgeData(int iEdgeAbsID, ref EdgeTable.sToolCuttingEdge oData);

		[DllImport("NCTrtTool.dll", EntryPoint = "setCuttingEdge_DblData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern int set_DblData(int iEdgeAbsID, EdgeTable.eEdgeColID iColID, double iNewVal);

		[DllImport("NCTrtTool.dll", EntryPoint = "setCuttingEdge_Type", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern int set_Type(int iEdgeAbsID, EdgeTable.eToolCuttingEdgeType iNewVal);

		[DllImport("NCTrtTool.dll", EntryPoint = "setCuttingEdge_SubType", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern int set_SubType(int iEdgeAbsID, EdgeTable.eEdgeSubtype iNewVal);

		[DllImport("NCTrtTool.dll", EntryPoint = "setCuttingEdge_QValue", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern int set_QValue(int iEdgeAbsID, sbyte iNewVal);

	}

    // Direct-Serialisierung
    class EdgeTableSerialize
    {
        /// <summary>
        /// Each number is written into MethodID by the Init of the struct whose name carries the
        /// same number.
        /// </summary>
        private static UInt32 M_getToolCuttingEdge = 80601;
		private static UInt32 M_setToolCuttingEdge_DblData = 80602;
		private static UInt32 M_setToolCuttingEdge_Type = 80603;
		private static UInt32 M_setToolCuttingEdge_SubType = 80604;
		private static UInt32 M_setToolCuttingEdge_QValue = 80605;

		#region DLL-Entry-Points
		/// <summary>
		/// No StructLayout attribute is needed for sequential order, since that is the C# default
		/// for structs; unlike the message requests, EdgeAbsID and EdgeData have no sParData
		/// headers and sit directly between MethodID and Return_Head.
		/// </summary>
		struct s_80601
        {// int __stdcall rpi_getToolCuttingEdge(int iEdgeAbsID, TCuttingEdgeExt* ret_data);
			public InterfaceConfig.sBuffData MethodID;
            public Int32 EdgeAbsID;										// In-Parameter
			public EdgeTable.sToolCuttingEdge EdgeData;
			public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
            public void Init()
            {
                // Return_Data starts at 0 in this read request, while the four setter requests
                // preset -1.
                MethodID.MethodID = M_getToolCuttingEdge; MethodID.NumOfParams = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
                Return_Data = 0;
            }
        };

		struct s_80602
		{// int __stdcall rpi_setToolCuttingEdge_DblData(int iEdgeAbsID, int iColID, double iData)
			public InterfaceConfig.sBuffData MethodID;
			public Int32 EdgeAbsID;										// In-Parameter
			/// <summary>
			/// ColID has an int base type, so the column number takes 4 bytes between EdgeAbsID and
			/// the double value.
			/// </summary>
			public EdgeTable.eEdgeColID ColID;
			public double Data;
			public InterfaceConfig.sParData Return_Head;
			public Int32 Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_setToolCuttingEdge_DblData; MethodID.NumOfParams = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
				Return_Data = -1;
			}
		};

		struct s_80603
		{// int __stdcall rpi_setToolCuttingEdge_Type(int iEdgeAbsID, TToolCuttingEdgeType iData);
			public InterfaceConfig.sBuffData MethodID;
			public Int32 EdgeAbsID;										// In-Parameter
			/// <summary>
			/// Data has the Int16 base type of eToolCuttingEdgeType, so it takes 2 bytes here.
			/// </summary>
			public EdgeTable.eToolCuttingEdgeType Data;
			public InterfaceConfig.sParData Return_Head;
			public Int32 Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_setToolCuttingEdge_Type; MethodID.NumOfParams = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
				Return_Data = -1;
			}
		};

		struct s_80604
		{// int __stdcall rpi_setToolCuttingEdge_SubType(int iEdgeAbsID, EToolSubType iData);
			public InterfaceConfig.sBuffData MethodID;
			public Int32 EdgeAbsID;										// In-Parameter
			/// <summary>
			/// Data has the int base type of eEdgeSubtype, so it takes 4 bytes.
			/// </summary>
			public EdgeTable.eEdgeSubtype Data;
			public InterfaceConfig.sParData Return_Head;
			public Int32 Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_setToolCuttingEdge_SubType; MethodID.NumOfParams = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
				Return_Data = -1;
			}
		};

		/// <summary>
		/// Request for set_QValue: Data is one signed byte, the same type as sToolCuttingEdge.Qval.
		/// </summary>
		struct s_80605
		{
			public InterfaceConfig.sBuffData MethodID;
			public Int32 EdgeAbsID;										// In-Parameter
			public sbyte Data;
			public InterfaceConfig.sParData Return_Head;
			public Int32 Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_setToolCuttingEdge_QValue; MethodID.NumOfParams = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
				Return_Data = -1;
			}
		};
		#endregion
		#region public-functions
		public static int get_EdgeData(int iEdgeAbsID, ref EdgeTable.sToolCuttingEdge oData)
        {
            s_80601 g;
            g = default(s_80601);
            g.Init();
            g.EdgeAbsID = iEdgeAbsID;

            // On a failed transfer oData keeps the caller's value and -1 is returned; the record
            // is copied out only after success.
            if (!VELRETORInternal.Interface.TransferData<s_80601>(ref g)) return -1;
            oData = g.EdgeData;

            return g.Return_Data;
        }

		public static int set_DblData(int iEdgeAbsID, EdgeTable.eEdgeColID iColID, double iNewVal)
		{
			s_80602 g;
			g = default(s_80602);
			g.Init();
			g.EdgeAbsID = iEdgeAbsID;
			g.ColID = iColID;
			g.Data = iNewVal;

			// As in every setter here, a failed transfer returns -1 without reading Return_Data.
			if (!VELRETORInternal.Interface.TransferData<s_80602>(ref g)) return -1;

			return g.Return_Data;
		}

		public static int set_Type(int iEdgeAbsID, EdgeTable.eToolCuttingEdgeType iNewVal)
		{
			s_80603 g;
			g = default(s_80603);
			g.Init();
			g.EdgeAbsID = iEdgeAbsID;
			g.Data = iNewVal;

			if (!VELRETORInternal.Interface.TransferData<s_80603>(ref g)) return -1;

			return g.Return_Data;
		}

		public static int set_SubType(int iEdgeAbsID, EdgeTable.eEdgeSubtype iNewVal)
		{
			s_80604 g;
			g = default(s_80604);
			g.Init();
			g.EdgeAbsID = iEdgeAbsID;
			g.Data = iNewVal;

			if (!VELRETORInternal.Interface.TransferData<s_80604>(ref g)) return -1;

			return g.Return_Data;
		}

		public static int set_QValue(int iEdgeAbsID, sbyte iNewVal)
		{
			s_80605 g;
			g = default(s_80605);
			g.Init();
			g.EdgeAbsID = iEdgeAbsID;
			g.Data = iNewVal;

			if (!VELRETORInternal.Interface.TransferData<s_80605>(ref g)) return -1;

			return g.Return_Data;
		}

		#endregion
	}
}
