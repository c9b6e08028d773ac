/*
 * Declares the fields, child controls and native entry points of a partial WinForms UserControl
 * that drives the native library VELRETOROpGL.dll through P/Invoke. Static fields hold data shared
 * by every instance of the control. Instance fields track view, tool, zoom and error state and
 * reference the child buttons, panels, sliders and labels. InitGraphics and UpdateGraphics hand
 * the library a window handle, positions and sizes. The reg functions hand it managed delegates
 * that it can call back through. Touch gesture settings for a window handle go through the user32
 * gesture functions.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;
using CalvoLio;
using MiriRel;
using GalveNia;
using AlnoTo;
using System.Numerics;
using System.Drawing.Drawing2D;
using ColorSlider;

namespace PelnoZo.Solid
{
	public partial class SolidGraphics : UserControl
	{
		/// <summary>
		/// Static, so one result object and one message object are shared by every SolidGraphics
		/// instance in the process, and a change made through one control is seen by all of them.
		/// </summary>
		public static sSolid_Res Solid_Res = new sSolid_Res();
		public static sErrorMes srMessage = new sErrorMes();
		private bool Ena_Lathe_HalfView = false;
		private bool Lathe = false;
		private bool bDisposed;
		public bool MultiTouchPan = false;
		private int TriangleDelay = 1;
		/// <summary>
		/// MA_NOACTIVATE has the Win32 value 3, which a WM_MOUSEACTIVATE handler returns to keep a
		/// window from being activated by a mouse click.
		/// </summary>
		private const Int32 iKEYDOWN = 0x1;
		private const Int32 iKEYUP = 0x3;
		private const Int32 MA_NOACTIVATE = 0x0003;

		/// <summary>
		/// These are held as long and start at -1, while InitGraphics takes them as uint. An
		/// unchecked cast of -1 gives 4294967295 (0xFFFFFFFF), and a checked cast throws
		/// OverflowException.
		/// </summary>
		private long RotdirectionRotAx1 = -1, RotdirectionRotAx2 = -1;
		private int returnPdiagtooldata = 0;

	    /// <summary>
	    /// Starts at 0, the enum's zero value, whether or not eSolidToolType names a member with
	    /// that value.
	    /// </summary>
	    SolidGraphics.eSolidToolType tooltypeintPrev = 0;
		private bool Lathe_Tool;
		private bool CutOnOffpre, HolderOnOffpre, ShankOnOffpre, CrossOnOffpre;
		private long FiveAxisControl;

        private bool bTOL;
        private bool bTOM;

        /// <summary>
        /// Static, like GPU below, so the stock data and the GPU information are shared by every
        /// instance of the control.
        /// </summary>
        public static  StockData Stock = new StockData();

		public static GPU_INFO GPU = new GPU_INFO();
		private long valPar1414;
		private long valPar1416;
		private TypeCode ParType;
		private bool Extra_Zoom_Select_ena = false;
		private bool Ena_Ddef_view_Stock = false;
		public int Eserror = 0;
		public int ESerrorprev = 0;
		public int Paramerrorprev = 0;
		public bool enableResetview = false;
		private int preViewcode = 0;
		private bool Showerrorbox = false;
		private bool Delete_Message = false;
		private int Flashing_Circle = 0;
		private int Delay = 0;
		private float fps = 0;
	    /// <summary>
	    /// Same type as the Last argument of GetTimers, so it can be passed there by ref.
	    /// </summary>
	    UInt64 oLast;
		private int setViewM;
		private bool setv;

        private bool initgr = false;
		/// <summary>
		/// ExtraZoom belongs to each instance, while Extra_Zoom_Dat below is static and shared by
		/// all instances, so the two can hold different values.
		/// </summary>
		public sExtra_Zoom ExtraZoom = new sExtra_Zoom();

		/// <summary>
		/// Static strings shared by all instances; they are null until something assigns them.
		/// </summary>
		public static string DAT;
        public static string DAT1;
		private int HQdrwenable;
		private int SolidwinWidth;
		private int SolidwinHeight;
		public static sExtra_Zoom Extra_Zoom_Dat = new sExtra_Zoom();

		private bool Use_Solid;
		private Size ReturnSolidGraphicsRes;

		/// <summary>
		/// Components added to this container are disposed together with it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Child controls held as fields so the control's code can reach them by name. Public ones,
		/// such as errorlabel_Red, zoompanel and HqSolidPrBar, can also be read and changed from
		/// outside the control.
		/// </summary>
		private CalraDor.Btn pausedraw;
		private CalraDor.Btn help;
		private TelmeDor.VELRETORButton rendering;
		private TelmeDor.ImageControl error;
		private TelmeDor.ImageControl Resstate;
		private TelmeDor.ImageControl R;
		public TelmeDor.VELRETORLabel errorlabel_Red;
		internal SolidGraphCtrl solidGraphCtrl1;
		private CalraDor.Btn sizeup;
		private CalraDor.Btn sizereset;
		private CalraDor.Btn sizedown;
		private TelmeDor.VELRETORPanel clearpanel;
		private CalraDor.Btn view_Openpanel_btn;
		private CalraDor.Btn mouserotateclick;
		private TelmeDor.VELRETORButton clearsolid_btn;
		private CalraDor.TouchLabel Z;
		private CalraDor.TouchLabel Y;
		private CalraDor.TouchLabel X;
		private TelmeDor.VELRETORPanel xyzpanel;
		private TelmeDor.VELRETORButton changeLS;
		private TelmeDor.VELRETORButton STLandGchangeBtn;
		/// <summary>
		/// A WinForms Timer raises Tick on the UI thread, so its handler can use the child controls
		/// without marshalling calls.
		/// </summary>
		private System.Windows.Forms.Timer Timer;
		public TelmeDor.VELRETORPanel zoompanel;
		public TelmeDor.ImageControl acttoolc;
		private TelmeDor.VELRETORPanel view_btn_panel;
		private CalraDor.Btn view_YZLeft_btn;
		private CalraDor.Btn view_XZBack_btn;
		private CalraDor.Btn view_XY_btn;
		private CalraDor.Btn view_ISO_btn;
		private CalraDor.Btn view_YZRight_btn;
		private CalraDor.Btn view_XZFRONT_btn;
		private CalraDor.Btn view_nXY_btn;
		private CalraDor.Btn view_ORTHO_btn;
		private TelmeDor.VELRETORPanel changels_Select_panel;
		private TelmeDor.VELRETORButton view_solid_btn;
		private TelmeDor.VELRETORButton view_Line_btn;
		private TelmeDor.VELRETORButton view_STL_btn;
		private TelmeDor.VELRETORButton view_LineandSolid_btn;
		public System.Windows.Forms.ProgressBar HqSolidPrBar;
		private CalraDor.Btn setup;
		private System.Windows.Forms.Label drwTime;
		private TelmeDor.VELRETORPanel McresolutionPanel;
		public TelmeDor.VELRETORPanel SelectSectionpanel;
		private TelmeDor.VELRETORButton Mcresolutionpanelbtn;
		private System.Windows.Forms.Label MCresolutionLabel;
		private TelmeDor.VELRETORButton ShowZoompanelbtn;
		private System.Windows.Forms.Label resolutionlabel;
		public TelmeDor.ImageControl viewMode2Dor3D;
		private TelmeDor.VELRETORButton clearLinebtn;
		private TelmeDor.VELRETORButton SelectSectionbtn;
		private TelmeDor.VELRETORButton SelectSectionbtn3;
		private TelmeDor.VELRETORButton SelectSectionbtn2;
		private TelmeDor.VELRETORButton SelectSectionbtn1;
		private TelmeDor.VELRETORButton ClearGraphBuffBtn;
		private TelmeDor.VELRETORButton ColorisOnoffbtn;
		public System.Windows.Forms.Label velretorLabelTime;
		private TelmeDor.VELRETORButton MeasBTN;
		public System.Windows.Forms.Label MeassDataLabel;
		private System.Windows.Forms.Label reshighlabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label selectsectionlabel;
		private System.Windows.Forms.Label MaxStocksizeSectionlabel;
		private System.Windows.Forms.Label MinStocksizeSectionlabel;
		private TelmeDor.NumericTextBox SetsectionTextbox;
		private ColorSlider.ColorSlider MCQuality;
		private ColorSlider.ColorSlider SelectSectionCoordtrackbar;
		private System.Windows.Forms.TextBox GPU_DATA_VIEW;
		private TelmeDor.VELRETORButton Gcharbtn;
		private ColorSlider.ColorSlider zoomslide;
		private TelmeDor.VELRETORPanel Advancedsteup;
		private ColorSlider.ColorSlider PathLineWtrackbar;
		private ColorSlider.ColorSlider MinMoveBar;
		private ColorSlider.ColorSlider MCTresholdangleTbar;
		private TelmeDor.VELRETORButton velretorButtonDefsetup;
		private TelmeDor.ImageControl Patclinew;
		private TelmeDor.VELRETORButton velretorButtonTimeena;
		private TelmeDor.VELRETORButton disedgefacebtn;
		private TelmeDor.VELRETORLabel MinMoveLabel;
		private TelmeDor.ImageControl Minimalmovement;
		private TelmeDor.ImageControl Featuredetectionthreshold;
		private System.Windows.Forms.Label MCTrasholdangleLabel;
		private TelmeDor.VELRETORButton advancedsetupbtn;
		private System.Windows.Forms.Panel resolutionpanel1;
		private TelmeDor.VELRETORButton highResbtn;
		private TelmeDor.VELRETORButton MediumResbtn;
		private TelmeDor.VELRETORButton LowResbtn;
		private TelmeDor.VELRETORButton Transparencybtn;
		private TelmeDor.VELRETORButton LatheHalfwiresectBtn;
		private TelmeDor.ImageControl Transparencyimgc;
		private ColorSlider.ColorSlider Transparency_colorSlider;
		private System.Windows.Forms.Label Transparency_label;
		public TelmeDor.VELRETORPanel Auto_onOff_DisEdge_setup;
		private ColorSlider.ColorSlider NumberLoseCoordDisble_cSlider;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private ColorSlider.ColorSlider DelayEnabla_disedge_Enable_cSlider;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private ColorSlider.ColorSlider NumberLoseCoordEnable_cSlider;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private TelmeDor.ImageControl lose_coord_disedge_off;
		private TelmeDor.ImageControl imageControl2;
		private TelmeDor.ImageControl imageControl1;
		private TelmeDor.VELRETORButton Ena_adv_Disedge_setup;
		private TelmeDor.VELRETORButton close_Section_Setup_btn;
		private System.Windows.Forms.Label NumberLoseCoordEnable_TextBox;
		private System.Windows.Forms.Label NumberLoseCoordDisble_TextBox;
		private System.Windows.Forms.Label DelayEnabla_disedge_Enable_TextBox;
		private TelmeDor.VELRETORButton Zoom_Slide_btn;
		private TelmeDor.VELRETORButton Selectsection_DirChange_btn;
		private TelmeDor.VELRETORButton Halfsection_btn;
		private TelmeDor.VELRETORPanel View_Tool_panel;
		private CalraDor.Btn View_Tool_Cut_btn;
		private CalraDor.Btn ViewTool_Shank_btn;
		private CalraDor.Btn View_Tool_Cross_btn;
		private CalraDor.Btn View_Tool_Holder_btn;
		private CalraDor.Btn Tool_info_btn1;
		public TelmeDor.VELRETORLabel errorlabel_blue;
		public TelmeDor.VELRETORLabel errorlabel_Green;
		public System.Windows.Forms.Panel Error_info_Panel;
		private CalraDor.Btn Extra_Zoom_render_bnt;
		private TelmeDor.VELRETORButton Render_bnt;
		private TelmeDor.VELRETORButton default_render_btn;
		public System.Windows.Forms.Panel Set_Extra_Zoom_panel;
		private TelmeDor.VELRETORButton ExtraZoom_Frame_Set;
		private TelmeDor.VELRETORPanel Set_Zoom_flat_panel;
		private CalraDor.Btn Set_Zoom_nZY_Flat_btn;
		private CalraDor.Btn Set_Zoom_XY_Flat;
		private CalraDor.Btn Set_Zoom_XZ_Flat_btn4;
		private CalraDor.Btn Set_Zoom_nXY_Flatbtn5;
		private CalraDor.Btn Set_Zoom_ZX_Flat_btn6;
		private CalraDor.Btn Set_Zoom_ZY_Flatbtn7;
		private CalraDor.Btn Set_Zoom_flat_panel_btn3;
		private TelmeDor.VELRETORButton Extra_Zoom_Def_stock_ena;
		private TelmeDor.VELRETORButton G40_off_btn;
		private TelmeDor.VELRETORButton btndisable_Rot_mov_switch;

		#region  P/Invokes
		/// <summary>
		/// Declarations without a CallingConvention use the platform default, which is stdcall on
		/// 32-bit Windows, while those marked Cdecl use cdecl. On 64-bit Windows both map to one
		/// convention. SetLastError lets Marshal.GetLastWin32Error read the native error code after
		/// the call.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", SetLastError=true)]
	    static extern int SetViewExp(int ViewCode, bool ChangePos, int X, int Y, int Z, int Zoom, int LAP);
		/// <summary>
		/// LPWStr passes the file name as a null-terminated UTF-16 string.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", SetLastError=true)]
	    public static extern int SetOutSourceStock([MarshalAs(UnmanagedType.LPWStr)] String filename,int FileFormat, int Param);

		/// <summary>
		/// Stock_Struct is passed by value, so the native side receives its own copy of the stock
		/// data for this call.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", SetLastError=true)]
	    public static extern int Draw_NoSolidStock(eSolidStockType PrimType, Stock_Struct Stock_Data);

		[DllImport("VELRETOROpGL.dll", SetLastError=true)]
		public static extern int GetWorkStock([MarshalAs(UnmanagedType.LPWStr)]String filename, int Param);
		[DllImport("VELRETOROpGL.dll", SetLastError=true)]
		public static extern int BasicControlSolid(int ChangeLS, int BasicSetupSolid, int STLandGchange, bool STLLoadFromCS);
		/// <summary>
		/// By default each bool parameter is marshalled as a 4-byte Win32 BOOL. The two
		/// rotation-direction parameters are uint, while the matching fields are long.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", SetLastError=true)]
		public static extern int InitGraphics(IntPtr initHWnd, int HWND_Index, int LocX, int LocY, int ToolOffsetInitNumber, int ControlType, uint RotdirectionRotAx1, uint RotdirectionRotAx2, bool bTOL, bool bTOM, int iChIndex, bool Load_Solid_Module, int fullSizeX, int fullSizeY, int SizeX, int SizeY);
		/// <summary>
		/// Takes the same handle, index, size and location kinds as InitGraphics, plus a bool flag.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", SetLastError=true)]
		public static extern int UpdateGraphics(IntPtr initHWnd, int HWND_Index, int SizeX, int SizeY, int LocX, int LocY, bool disableidrw, int fullSizeX, int fullSizeY);

		/// <summary>
		/// Unlike InitGraphics and UpdateGraphics above it, this one is declared Cdecl.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
		public static extern void openwindow(bool Winenaactgraphpos);

		[DllImport("VELRETOROpGL.dll", SetLastError=true)]
		public static extern void ExitGL();

		[DllImport("VELRETOROpGL.dll", SetLastError = true)]
		public static extern int Hqdrwtime(int ViewTool);
		[DllImport("VELRETOROpGL.dll", SetLastError = true)]
		public static extern int GetSolidResolution();

		/// <summary>
		/// Each reg function receives a delegate, which the marshaller turns into a native function
		/// pointer. That pointer stays valid only while the delegate is still reachable from
		/// managed code. A delegate passed here must therefore be kept in a field or another live
		/// reference for as long as the library may call it, or the garbage collector can free it.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern byte regGetGraphVectorLine(GetGraphVectorSoliddelegate pFunction);
		
		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern byte regGetActGraphVectorLine(GetActGraphVectorSoliddelegate pFunction);

		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern byte regGetToolAndWork(AlnoTo.Direct.Channel.GraphicsSolid.GetToolAndWorkStruct_Callback  pFunction);

	    [DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern byte regGetToolSolidMill(AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_Type_Callback pGetTypeFunc, AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_NoseRad_Callback pGetNoseRadFunc);

		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern byte regGetAllData(AlnoTo.Direct.Channel.ToolSolid.GetAllData_Callback pGetAllDataFunc, AlnoTo.Direct.Channel.ToolCompMill.GetAll_Callback pGetAllFunc);

		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern byte regGetToolSolidLathe(AlnoTo.Direct.Channel.ToolSolidLathe.GetToolSolidLathe_Type_Callback pGetTypeFunc );

		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern byte regGetAllDataLathe(AlnoTo.Direct.Channel.ToolSolidLathe.GetAllData_Callback pGetAllDataFunc );

		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern byte regGetAllTurnDataFirst(AlnoTo.Direct.Channel.ToolCompTurn.GetAllTurnDataFirst_Callback pGetAllDataFunc );

		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern byte regGetAllDataLatheHolder(AlnoTo.Direct.Channel.ToolHolderLathe.GetAllData_Callback pGetAllDataLatheHolder );
	    [DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern byte reg_Get_All_Tool_Data_Uni(AlnoTo.Direct.Channel.Tables.GetToolOffset_Callback pGet_Uni_Tool  );

	    /// <summary>
	    /// cIDs is the number of GESTURECONFIG entries in the array, and cbSize is the size of one
	    /// entry, usually taken from Marshal.SizeOf. The call returns false on failure, and because
	    /// SetLastError is set, the error can then be read with Marshal.GetLastWin32Error.
	    /// </summary>
	    [DllImport("user32.dll", SetLastError = true)]
	    public static extern bool SetGestureConfig(
	        IntPtr hwnd,               
	        uint dwReserved,           
	        uint cIDs,                 
	        [In, MarshalAs(UnmanagedType.LPArray)]
	        GESTURECONFIG[] pGestureConfig, 
	        int cbSize                 
	    );

		/// <summary>
		/// pcIDs and pGestureConfig are in/out arrays: the caller fills in the count and the
		/// entries it asks about, and the call writes the results back into the same arrays.
		/// </summary>
		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool GetGestureConfig(
			IntPtr hwnd,                      
			uint dwReserved,
			uint dwFlags,           
			[In, Out] uint[] pcIDs,           
			[In, Out] GESTURECONFIG[] pGestureConfig, 
			int cbSize                        
		);


		/// <summary>
		/// Takes the tool resolution as an int. Its int result is stored nowhere by this
		/// declaration, and returnPdiagtooldata above is the field of matching type.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", SetLastError = true)]
	    public static extern int Pdiagtooldata(int toolresolution);
		#endregion

		/// <summary>
		/// Reads and writes fChannelIndex with no checks, so any int, negatives included, is stored
		/// exactly as given.
		/// </summary>
		public int ChannelIndex { get => fChannelIndex; set => fChannelIndex = value; }

		int fChannelIndex;

		/// <summary>
		/// A delegate stored in this field stays reachable for the life of the control, which keeps
		/// its native function pointer valid while the library holds it. The same holds for the
		/// three delegate fields that follow.
		/// </summary>
		tMouseFuncData pMouseFuncData;
		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
		private static extern int regMouseFuncData(tMouseFuncData fn);

		tSendMessageToHMI pSendMessageToHMI;
		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
		private static extern int regSendMessageToHMI(tSendMessageToHMI fn);

		tStockDataToHMI pStockDataToHMI;
		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
		private static extern int regStockDataToHMI(tStockDataToHMI fn);

		tSendGPUDATAToHMI pSendGPUDATAToHMI;
		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
		private static extern int regGPUDATAToHMI	 (tSendGPUDATAToHMI fn);

		/// <summary>
		/// Declared Cdecl with no arguments and no result.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern void ClearTimers();

	    /// <summary>
	    /// The native call writes all four ref values, so after it returns the caller reads Min,
	    /// Max, Avg and Last from its own variables.
	    /// </summary>
	    [DllImport("VELRETOROpGL.dll", CallingConvention = CallingConvention.Cdecl)]
	    public static extern void GetTimers(ref UInt64 Min, ref UInt64 Max, ref UInt64 Avg, ref UInt64 Last, int piece );

		/// <summary>
		/// Every ref argument, the bool Disable included, is written back into the caller's
		/// variables, and piece is passed in by value.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern void GetMeass(ref double X,ref double Y,ref double deg,ref double Lenght,ref double LenghtX,ref double LenghtY,int piece,ref bool Disable );

		/// <summary>
		/// Sends one bool and returns a float. As a bool parameter, state is marshalled as a 4-byte
		/// BOOL.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern float MeasDataSend(bool state);
	
		[DllImport("VELRETOROpGL.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern bool ClearGraphics(int  Method);
		
		/// <summary>
		/// Has the shape of a Win32 window procedure: handle, message, wParam and lParam, with the
		/// LRESULT returned as IntPtr. Window messages can therefore be forwarded to the library
		/// and its result handed back to Windows.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr GL_WndProc(IntPtr hWnd, int uiMsg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Both arguments and the result are plain ints, so no marshalling conversion happens.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ZoomFact(int fact, int value);

		[DllImport("VELRETOROpGL.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool Set_Extra_Zoom_Val(int Func, int Plane);

		[DllImport("VELRETOROpGL.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
		private static extern void SendMousefunctionState(int state);

		/// <summary>
		/// Takes two int counts and an int delay in milliseconds, matching the three sliders of the
		/// automatic edge setup panel declared above.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int DisEdge_Auto_Ena_Setup(int Coord_On,int Coord_Off,int Delay_Ena_ms);


		/// <summary>
		/// The four float coordinates are passed by value, and the bool flag is marshalled as a
		/// 4-byte BOOL.
		/// </summary>
		[DllImport("VELRETOROpGL.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool Draw_Extra_Zoom_Frame(bool Enabled, float X, float Y, float X1, float Y1);

		[DllImport("VELRETOROpGL.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool Reserve_Drawpath();
	}
}
