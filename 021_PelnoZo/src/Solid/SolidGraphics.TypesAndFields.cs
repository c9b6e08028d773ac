/*
 * Declares the nested structs, enums, delegates and static fields shared by the parts of
 * SolidGraphics. The static fields act as a mailbox between the static command methods, the click
 * handlers and the timer tick. A command writes a value such as ChangeLS or BCcode and raises a
 * flag, and the tick makes the call and clears it. Because the fields are static, every
 * SolidGraphics instance shares them. The delegates marked UnmanagedFunctionPointer with StdCall
 * describe function signatures that can be handed to native code as pointers.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using TelmeDor;
using static AlnoTo.Direct.Channel.GraphicsLine;

namespace PelnoZo.Solid
{
	public partial class SolidGraphics : UserControl
	{
		#region [Structs]
		public struct sSolid_Res
		{
			public int High;
			public int Medium;
			public int Low;
		}
		/// <summary>
		/// Holds the three lines of the error panel. An empty string means no message. The tick
		/// keeps red messages until they are deleted, while green and blue messages time out.
		/// </summary>
		public struct sErrorMes
		{
			public string Red;
			public string Green;
			public string Blue;
		}
		/// <summary>
		/// Pairs a graph function with the view plane it applies to.
		/// </summary>
		public struct sExtra_Zoom
		{
			public eGraph_Func Function;
			public eSolidViewPos Plane;
		}
		/// <summary>
		/// Each field matches one string parameter of tSendGPUDATAToHMI, in the same order.
		/// </summary>
		public struct GPU_INFO
		{
			public string VendorID;
			public string SH_Vers;
			public string Extension;
			public string GL_Version;
			public string GL_ATTAch_Shaders;
			public string GL_MAX_TEXTURE_BUFF_SIZE;
			public string GL_MAX_GEOMETRY_TOTAL_OUTPUTS;
		}
		#endregion
		#region [Enumeration]
		/// <summary>
		/// The milling types take the implicit values 0 to 11, from Solid_NotDefined through
		/// Solid_FaceMill. The lathe types are numbered explicitly as 21, 23 and 25 to 27.
		/// Inserting a member before Solid_FaceMill would renumber the milling types.
		/// </summary>
		private enum eSolidToolType
		{
			Solid_NotDefined,

			Solid_EndMill,		//Endmill
			Solid_Ballnose,		//  Ball nose
			Solid_Drill,		//Drill
			Solid_Drilltap,		//Tap
			Solid_TaperMill,	//Taper mill
			Solid_TSlot,
			Solid_Lollipop,
			Solid_Probe,
			Solid_CornerRounder,
			Solid_Threadmill,
			Solid_FaceMill,

			Solid_Turn = 21,//Lathe turning tool
			Solid_Groove = 23,//Lathe grooving tool
			Solid_Parting = 25,//Lathe parting tool
			Solid_Thread = 26,//Lathe threading tool
			Solid_InnerThread = 27//Lathe inner threading tool
		}
		/// <summary>
		/// The values are positional: eDeleteMSG is -2, eNotData is -1 and eStockSizXNULL is 0. The
		/// trailing numbers record the resulting values. Adding or removing a member shifts every
		/// later code.
		/// </summary>
		private enum eMessage
		{
			eDeleteMSG = -2,
			eNotData,
			eStockSizXNULL,					 // (0)
			eStockSizYNULL,
			eStockSizZNULL,
			eStockCubeOrSTLSizeNULL,		 // (3)
			eStockCylSizeNULL,
			eStockNotSel,
			eStockSetSTL,
			eStockClear,
			eStockChangeSTLOffs,
			eGLerrorOldVers,
			eGLscreenObjerror,
			eGLdrawScrVectNull,				 //(11)
			eToolreadError,
			eToolDrillAngLo0,
			eToolLGeomIsNull,
			eToolSmallDiamErr,				 // (15)
			eToolNumbErr,
			eToolTypeNotDef,				 // (17)
			eToolLpopNotDef,
			eToolTslotNotDef,				 // (19)
			eToolTurnNotDef,				 // (20)
			eToolSahndiamNull,				 // (21)
			eToolDgeomisnull,				 // (22)
			eRed,							 // (23)
			eGreen,							 // (24)
			eBlue,							 // (25)
			eYellow,						 // (26)
			e2DpresOff,						 // (27)
			e3DpersOn,						 // (28)
			eStockSetSTock,					 // (29)
			eTurnExtrErr,					 // (30)
			eTurnPartErroAtoI,				 // (31)
			eTurnInsertErr,					 // (32)
			eTurnTypeErr,					 // (33)
			eTurnLinGreat0,					 // (34)
			eTurnParErrE0o90,				 // (35)
			eTurnParErrF0o360,				 // (36)
			eTurnParErrAgreaterB,			 // (37)
			eTurnParErrCgreaterD,			 // (38)
			eTurnParErrAgreaterD,			 // (39)
			eTurnParErrCgreaterF,			 // (40)
			eTurnParErrBgreaterE,			 // (41)
			eTurnParErrDgreaterC,			 // (42)
			eTurnParErrABgreaterE,			 // (43)
			eTurnParErrABgreaterG,			 // (44)
			eTurnParErrDCgreaterF,			 // (45)
			eTurnParErrHalfDgreaterH,		 // (46)
			eTurnParErrDNotBw0o90,			 // (47)
			eTurnParErrINotBw0o90,			 // (48)
			eTurnParErrDNotBw0o360,			 // (49)
			eTurnParErrGNotBw0o360,			 // (50)
			eTurnParErrHalfDgreaterG,		 // (51)
			eSolidNotOpenedSTLASCII,		 // (52)
			eSolidFormAngleisNull,			 // (53)
			eSolidEnteringAngleisNull,		 // (54)
			eStockSize,						 // (55)
			eSolidErr,						 //(56)
			eCutlenghtErr,					 //(57)
			eSTL_File_NON_OP,				 //(58)


		}
		/// <summary>
		/// Type of Stock Billet
		/// </summary>
		public enum Billetype
		{

			/// <summary>
			/// These values equal the first three members of eSolidStockType: cube 0, cylinder 1
			/// and hexagon 2.
			/// </summary>
			Cube = 0,
			Cylinder = 1,
			Hexagon = 2
		}
		/// <summary>
		/// Switch for Function that the user created
		/// </summary>
		public enum eGraph_Func
		{

			/// <summary>
			/// The values skip 8 and 9, so they are not a continuous range.
			/// </summary>
			eDefault = 0,
			eSelect = 1,
			eRender = 2,
			eSelect_off = 3,
			eset_Def_Dat = 4,
			eXY_plane = 5,
			enXY_plane = 6,
			eXZBack = 7,
			eSet_def_stock = 10,
			eView_Destock_off = 11,
			eDefault_Render = 12

		}
		/// <summary>
		/// Position of Stock Billet or Simulation Camera
		/// </summary>
		public enum ChangeROT
		{
			Position = 0,
			Rotation = 1
		}
		/// <summary>
		/// Basic lap or Extended Mode
		/// </summary>
		public enum Lap
		{

			Lap1write = 0,
			Lap2write = 1,
			ActiveLapwrite = 2,
			NONE = 3,
			ActiveSide = 4
		}
		/// <summary>
		/// Color selectors
		/// </summary>
		public enum ColorSwitch
		{
			Basic = 0,
			tool = 1,
			line = 2,
			Background = 3,

		}
		/// <summary>
		/// Simulation functions
		/// </summary>
		public enum OnOffType
		{
			Dentmode = 0,
			BilletOriginalSize = 1,
			Shock = 2,
			ViewNullpont = 3,
			ViewTool = 4,
			ViewXYZ = 5,
			NotQualityChangeinProgress = 6,
		}
		/// <summary>
		/// view Code for Extra zoom
		/// </summary>
		public enum ViewCode
		{

			Front = 0,
			Back = 1,
		}
		/// <summary>
		/// Load settings
		/// </summary>
		public enum LoadS
		{
			LoadParameters = 0,
			SaveParameters = 1,
			LoadParametersMC = 2,
			SaveParametersMC = 3,
		}
		/// <summary>
		/// Different types of Stock Cutter
		/// </summary>
		public enum eSolidStockType
		{
			eCubeSt = 0,
			eCylst = 1,
			eHexst = 2,
			eSTLst = 3,
			eNonest = 4,
			eCylstX = 5,
			eCylstY = 6,
			emCylstX = 7,
			emCylstY = 8,
			emCylstZ = 9
		}
		/// <summary>
		/// 3D plan view dimension (XYZ)
		/// </summary>
		public enum eSolidViewPos
		{
			/// <summary>
			/// Values 20 to 28 equal the literal BCcodes set by the view commands. For example,
			/// XYView_Command uses 23 for XY, IsometricView_Command uses 24 for ISO and
			/// RightangleView_Command uses 20 for Ortho. The commands use the numbers directly, so
			/// changing a value here does not change them.
			/// </summary>
			Mag = 4002,
			Min = 4003,
			DefViewpos = 4,
			Ortho = 20,
			YZRight = 21,
			XZBack = 22,
			XY = 23,
			ISO = 24,
			nXY = 25,
			XZFront = 26,
			YZLeft = 27,
			TISO = 28,
			Def = 0
		}
		#endregion
		#region [Declaration variables]
		public static bool MeasBTN_State = false;
		/// <summary>
		/// The tick compares this with ToolOnOffpredrw, whose start value of -1 forces handling on
		/// the first tick.
		/// </summary>
		public static int ToolOnOff = 3;  //0 = Off, 1 = On, 2 = twice, 3 = nothing
		public static int ToolOnOffpredrw = -1;
		/// <summary>
		/// The tick clears this after it refreshes the section text box and the extra zoom button.
		/// </summary>
		public static bool refrestSection = false;
		public static int F_Runf_Stock_data = 0;
		public static bool refresh_Extra_zoom_button = false;
		/// <summary>
		/// Set when the slider moves. While it is set, the tick skips its zoom read-back and
		/// instead writes the slider value once.
		/// </summary>
		public static bool ZoomChange = false;
		public static bool Rotate = false;
		public static int iRotate = 0;
		public static int oiRotate = -1;
		public static int oMode = -1;
		/// <summary>
		/// Display mode as set by Set_View_Mode and the view commands: 0 solid, 1 line, 2 line and
		/// solid, 3 STL. It is passed to BasicControlSolid.
		/// </summary>
		public static int ChangeLS = 0;
		/// <summary>
		/// 1 while an STL or PLY stock is loaded, 0 otherwise. STL view mode 3 is accepted only
		/// when this is 1.
		/// </summary>
		public static int STLandGchange = 0;
		/// <summary>
		/// The extension of the last opened stock file. When OpenStock reloads without a dialog,
		/// ".ply" selects format 1 and anything else selects format 0.
		/// </summary>
		public static string ExtMesh = null;
		public static int OldSTLandGchange = -1;
		/// <summary>
		/// Written by GetGraphVectorSolid as the percentage of the vector stream already read. The
		/// tick passes it to the progress bar once EnaHQSolidbar is set.
		/// </summary>
		public static int CoordDrawPercent = 100;
		public static bool EnaHQSolidbar = false;
		public static float OglposX = 0;
		public static float OglposY = 0;
		public static float OglAngleX = 0;
		public static float OglAngleY = 0;
		public static int Paramerror = 0;
		/// <summary>
		/// The request flag for a BasicControlSolid call with the current ChangeLS and BCcode. The
		/// tick clears it after the call.
		/// </summary>
		public static bool EnaBasiccontrolsolid = false;
		public static bool velretorLabelTimeEn = false;
		public static bool FGpudataEn = true;
		public static bool GpudataEn = false;
		public static bool bZoomEna = false;
		public static bool obZoomEna = false;
		/// <summary>
		/// Passed as the last argument of every BasicControlSolid call. STLG and OpenStock change
		/// it.
		/// </summary>
		static bool STLLoadFromCS = true;
		static bool STLLoadFrom_file = false;
		public static bool UseForMoveRotateSwitchButton = false;
		public static bool oUseForMoveRotateSwitchButton = true;
		public static bool viewoglerr = true;
		/// <summary>
		/// The control code for the next basic-control call: 0 after view mode changes, 20 to 28
		/// for the view commands, -1 once the tick has used it.
		/// </summary>
		public static int BCcode = 400;
		public static int ZoomDat = 100;
		public static bool InactivDiscScr = false;
		public static bool oInactivDiscScr = true;
		public static bool Zoomret = false;
		/// <summary>
		/// Divisor applied to segment lengths in GetGraphVectorSolid's minimum-move test. A larger
		/// scale lets fewer short segments pass.
		/// </summary>
		public static double MCScale = 1;
		public static int BCcodePrev = 0;
		public static ulong[] Min = new ulong[7];
		public static ulong[] Max = new ulong[7];
		public static ulong[] Avg = new ulong[7];
		public static ulong[] Last = new ulong[7];
		public static double[] measX = new double[2];
		public static double[] measY = new double[2];
		public static double[] measdeg = new double[2];
		public static double[] measLenght = new double[1];
		public static double[] measLenghtY = new double[1];
		public static double[] measLenghtX = new double[1];
		public static double[] o_measX = new double[2];
		public static double[] o_measY = new double[2];
		public static double[] o_measdeg = new double[2];
		public static double[] o_measLenght = new double[1];
		public static double[] o_measLenghtY = new double[1];
		public static double[] o_measLenghtX = new double[1];
		public static bool Disable_Meas = false;
		/// <summary>
		/// Toggled between 0 and 1 by mm_Command, and passed as the unit flag when stock is loaded
		/// or saved.
		/// </summary>
		public static int InchorMetric = 0;
		// STL/Gcode mixing, Toolpath addition function
		public static string STLFilename = null;
		public static string STLSaveFilename = null;
		public static string OldSTLFilename = null;
		public static string OldSaveSTLFilename = null;
		public static bool AutoClear = false;
		// STL/Gcode mixing, Toolpath addition function end
		public static bool G40_Enabled = false;

		/// <summary>
		/// The same signature as GetGraphVectorSolid, so that method can be exposed as a StdCall
		/// function pointer. It returns 1 when at least one vector was consumed and 0 otherwise.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate byte GetGraphVectorSoliddelegate(int ch, ref UInt32 maxNr, ref uint iStartIndex, ref uint ioVects, ref uint VendValidCount, ref uint SolidGraphicsPercent, IntPtr oCoords);
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate int GetActGraphVectorSoliddelegate(int ch, ref CGraphVector oCoords);
		private delegate void tMouseFuncData(int Mode);
		#endregion
		#region [GPU]
		/// <summary>
		/// The parameter order defines how a native caller passes the scale, three message texts
		/// and codes, the view mode and a correction value.
		/// </summary>
		private delegate int tSendMessageToHMI(float Scale, String Fatalerror_text, String Error_text, String Info_text, Int32 Viewmode, Int32 Fatalerror_MessCode, Int32 Error_MessCode, Int32 Info_MessCode, Int32 TActCorrection);
		private delegate int tSendGPUDATAToHMI(string VendorID, string Vers, string Extension, string GL_Version, string GL_ATTAch_Shaders, string GL_MAX_TEXTURE_BUFF_SIZE, string GL_MAX_GEOMETRY_TOTAL_OUTPUTS);
		#endregion
		#region [Stock]
		/// <summary>
		/// The stock values come as separate parameters in the same order as the fields of
		/// StockData, with the type first.
		/// </summary>
		private delegate int tStockDataToHMI(Int32 type, Single Scale, Single SizeX, Single SizeY, Single SizeZ, Single OffsX, Single OffsY, Single OffsZ, Int32 OriResX, Int32 OriResY, Int32 OriResZ, Int32 resMaxIndex);
		/// <summary>
		/// Struct fields are laid out sequentially by default, so this declared order is the layout
		/// used when the struct is marshalled.
		/// </summary>
		public struct GESTURENOTIFYSTRUCT
		{
			public uint cbSize;
			public uint dwFlags;
			public IntPtr hwndTarget;
			public WinCEAPI.POINTS ptsLocation;
			public uint dwInstanceID;
		}
		public struct GESTURECONFIG
		{
			public WinCEAPI.eGestureID dwID;
			public uint dwWant;
			public uint dwBlock;
		}
		public struct Stock_Struct
		{
			/// <summary>
			/// D, H and the I/J/K values are kept next to the box limits. Code that fills the
			/// struct positionally must keep this field order.
			/// </summary>
			public Single D;
			public Single H;
			public Single WorkOriginX;
			public Single WorkOriginY;
			public Single WorkOriginZ;
			public Single Width;
			public Single Depth;
			public Single Height;
			public Single Xbmin;
			public Single Ybmin;
			public Single Zbmin;
			public Single Xbmax;
			public Single Ybmax;
			public Single Zbmax;
			public Single I;
			public Single J;
			public Single K;
		}

		/// <summary>
		/// Mirrors the size, offset, scale, resolution and maximum index values of tStockDataToHMI
		/// without the type argument.
		/// </summary>
		public struct StockData
		{
			public float X;
			public float Y;
			public float Z;
			public float oFFsX;
			public float oFFsY;
			public float oFFsZ;
			public float Scale;
			public Int32 OriResX;
			public Int32 OriResY;
			public Int32 OriResZ;
			public Int32 MaxIndex;
		}

		#endregion
	}
}
