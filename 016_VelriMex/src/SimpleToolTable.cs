/*
 * Shows the places of a tool magazine in a grid, fills each row from the CartridgeTable and
 * ToolTable stores, and writes values typed into cells back to the tool and edge tables. Every
 * place is one row of a DataTable whose key column packs the cartridge table index and a
 * cutting-edge sub-index as (index + 10000) * 100 + sub; a key is decoded by dividing by 100 and
 * subtracting 10000. OnLoad must run InitTable, which builds the grid columns and calls
 * InitToolDataTable, before RefreshTable fills the rows. A 500 ms timer then re-reads rows,
 * resizes the table when cartridge or edge counts change, and redraws. A second grid, fed from a
 * separate DataView of the same table, lists the manual places, and two buttons move a tool row id
 * between a cartridge place and that list. Column widths and visibility are kept in static strings
 * so they outlive one form instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Data;
using TelmeDor;
using AlnoTo;
using AlnoTo.Parameters;
using AlnoTo.Common;
using AlnoTo.Direct.ToolManagement;
using MiriRel;
using CynoNex;
using CalraDor;
using VelriMex.SingleEditPanels;
using AlnoTo.Direct.PLC;
using static AlnoTo.Direct.Channel.ToolSolid;

namespace VelriMex
{
    /// <summary>
    /// Touch form for the tool magazine. Its state is per instance except the static layout
    /// strings, and it relies on the designer members that InitializeComponent creates at the end
    /// of the class.
    /// </summary>
    public class SimpleToolTable : TouchForm
    {
        /// <summary> Bits for visible columns </summary>
        public static UInt64 bitsVisibleColumns = 0xFFFFFFFFF;
        /// <summary>
        /// Holds one width string per channel and is sized from Config.NumberOfChannels when the
        /// class is first used; its entries start as null.
        /// </summary>
        public static string[] ColumnWidthArr = new string[Config.NumberOfChannels];
        /// <summary>
        /// ColWidthsSet writes this when the form closes and ColWidthsGet parses it on load. Being
        /// static, it keeps widths across form instances for the life of the process. The format is
        /// Name=width; pairs, e.g. NickName=80;.
        /// </summary>
        public static string ColumnWidthGlobal = "";
        /// <summary>
        /// Uses the same scheme as ColumnWidthGlobal, but for visibility, e.g. FeedRate=False;. It
        /// is written on every column menu toggle and read once in OnLoad.
        /// </summary>
        public static string ColumnVisibleGlobal = "";
        /// <summary>
        /// Name given to the backing DataTable.
        /// </summary>
        private static readonly string ToolDataName = "ToolCartTable";
        /// <summary>
        /// Number of normal cartridge rows. It stays -1 until InitToolDataTable sets it, so
        /// InitTable may read it for the row-header count only after that call.
        /// </summary>
        private int iNormCartLength = -1;
        /// <summary>
        /// Subtracted from the value in the D column to get the cutting-edge index to delete, e.g.
        /// 1002 - 1000 = 2.
        /// </summary>
        private readonly short CuttinfEdgeRelID_offset = 1000;
        /// <summary>
        /// Maps a solid type to its picture in the row-header image list. It is cleared when the
        /// images cannot be loaded, and lookups then return -1.
        /// </summary>
        private SortedList<eToolSolidType, int> ToolImageIndexList = new SortedList<eToolSolidType, int>();
        /// <summary>
        /// Backing table for both grids. Each row is one place, keyed by CartTblIdx = (cartridge
        /// table index + 10000) * 100 + cutting-edge sub-index. Example: index 5 with no sub-edge
        /// gives 1000500, and 1000500 / 100 - 10000 gives 5 back.
        /// </summary>
        private DataTable ToolDataTable = new DataTable(ToolDataName);
        /// <summary>
        /// Feeds the main grid through the table's DefaultView. Its Sort and Filter decide which
        /// rows the main grid shows and in which order.
        /// </summary>
        private BindingSource ToolDataSource = new BindingSource();
        /// <summary>
        /// InitTable replaces this with a source over a separate DataView, so the manual grid has
        /// its own filter and sort on the same rows.
        /// </summary>
        private BindingSource ManualToolDataSource = new BindingSource();
        /// <summary>
        /// Width in pixels of the gap between the two grids, where the move buttons sit.
        /// </summary>
        private int CenterButtonsPanelSize = 60;
        /// <summary>
        /// Takes the tool out of the selected cartridge place. It is enabled only while the manual
        /// grid is visible and a place holding a tool is selected.
        /// </summary>
        private BtnOnOff BtnCartToManual = new BtnOnOff();
        /// <summary>
        /// Puts the tool selected in the manual grid into the selected cartridge place. It is
        /// enabled when CheckToolPlace accepts that tool for that place.
        /// </summary>
        private BtnOnOff BtnManualToCart = new BtnOnOff();
        /// <summary>
        /// Marker put in front of a sorted column's header. It must be stripped before the header
        /// text is reused as a DataTable column name in a sort expression.
        /// </summary>
        private readonly string SortSign = '▲'.ToString();
        /// <summary>
        /// Column last sorted in the main grid, or -1. ManualListViewShow passes it on, so the
        /// manual grid starts sorted the same way.
        /// </summary>
        private int SortedColID = -1;

        /// <summary>
        /// Divisor applied to entered D and shank values, so a diameter of 10 is stored as a radius
        /// of 5.
        /// </summary>
        private double ToolMeasParDIAval = 2.00;       //value from 1/(0,5) ;measures mode >relative to radius < whit 0,5 on Panel
        /// <summary>
        /// Bounds of the rows refreshed in one timer tick. The end is exclusive, and both bounds
        /// are recomputed on every tick, once for each grid.
        /// </summary>
        private int RefreshRowStart = -1;
        private int RefreshRowEnd = -1;

        /// <summary>
        /// Restarted on each timer tick to time the refresh steps.
        /// </summary>
        private Stopwatch MeasTimer = new Stopwatch();
        /// <summary>
        /// Collects exceptions caught by the timer tick, so a failing refresh does not stop the
        /// timer from firing again.
        /// </summary>
        private List<Exception> getDataErrors = new List<Exception>();
        /// <summary>
        /// Queue of pending cutting-edge count changes. ResizeTableByCuttignEdgeChange works
        /// through it on every RefreshDataTable call and then clears it.
        /// </summary>
        private List<sResizeCuttingEdge> ResizeTableCuttingEdgeList = new List<sResizeCuttingEdge>();

        /// <summary>
        /// Chooses which edge offset columns SetColVisibleMill shows.
        /// </summary>
        private eViewColPreset ViewColPreset;
        /// <summary>
        /// Length of the tool table, read in InitTable. The free-row search in miAddNewTool runs
        /// from 1 up to, not including, this value.
        /// </summary>
        private int NumbOfMaxTools;
        /// <summary>
        /// Number of user data columns, read in InitTable. InitTable, InitToolDataTable and
        /// MenuOprColSHUserData all derive the user columns from it in the same way, so their
        /// counts agree.
        /// </summary>
        private int NumbOfCustomCols;
        /// <summary>
        /// Cartridge table length minus one. RefreshDataTable fills rows only when it is above
        /// zero, and the shrink loop in CheckAndResizeTable never goes below this many rows.
        /// </summary>
        private int CartTableLength;
        /// <summary>
        /// Number of spindle and standby places. These places take the first rows of the table.
        /// </summary>
        private int SpindSbyLength;
        /// <summary>
        /// Count of extra rows inserted for cutting edges. CheckAndResizeTable adds it to the
        /// expected row count, so those rows are not trimmed as surplus.
        /// </summary>
        private int CuttingEdgeAdditionalRows;
        /// <summary>
        /// Set from machine parameter 2900 in InitTable. It switches on the cutting-edge columns,
        /// menu items and edits, and switches off the old offset index column.
        /// </summary>
        private bool ToolCompRelEnabled;
        /// <summary>
        /// Decides, together with ToolCompRelEnabled, whether the replacement tool column is shown.
        /// </summary>
        private bool ReplacementToolLifeMode;
        /// <summary>
        /// Optional family for the bold grid font; DisposeAll frees it.
        /// </summary>
        private FontFamily VELRETORFontFamily;
        /// <summary>
        /// Bold font shared by both grids, the buttons and the client panel; DisposeAll frees it.
        /// </summary>
        private Font VELRETORFont;
        /// <summary>
        /// Current pot of cartridges 1 to 4, read from PLC registers on each data refresh. A row
        /// whose pot matches is marked with arrows in its header.
        /// </summary>
        private int[] MagazinRotorPos;
        /// <summary>
        /// Save dialog for CSV export. The constructor creates it with the same filter as the open
        /// dialog, and DisposeAll frees it.
        /// </summary>
        private FileDialogSaveNew sd;
        /// <summary>
        /// Open dialog for CSV import; its filter index picks semicolon or comma.
        /// </summary>
        private FileDialogOpenNew od;
        /// <summary>
        /// Set in InitTable when any used channel is a lathe. The double-click offset editor checks
        /// this flag before the mill flag.
        /// </summary>
        private bool ChTypeLatheAvailable;
        /// <summary>
        /// Set in InitTable when any used channel is a mill.
        /// </summary>
        private bool ChTypeMillAvailable;
        /// <summary>
        /// Window for total tool life. It is created on first use and closed together with this
        /// form.
        /// </summary>
        private TotalLifeTable TotalLife;
        /// <summary>
        /// Gates the PLC register reads. It follows Visible, is set true at the end of OnLoad and
        /// is set false after close.
        /// </summary>
        private bool DataRefreshEnabled;
        private ToolTable.sRowTransfer oneToolData;
        private CartridgeTable.sCartTransfer oneCartData;
        private EdgeTable.sToolCuttingEdge EdgeData;

        /// <summary>
        /// View presets for the edge offset columns: BaseGeom shows geometry and Wear shows wear,
        /// while Custom makes SetColVisibleMill change nothing.
        /// </summary>
        enum eViewColPreset
        {
            BaseGeom,
            Wear,
            Custom,
        }
        /// <summary> NumbOfBaseColumns </summary>
        const int NumbOf_BaseColumns = 27;
        /// <summary> Name of column </summary>
        private const string TableKeyColName = "CartTblIdx";
        /// <summary> Offset of Cartridge on the potID</summary>
        const int OffsetOfCartPotIdx = 10000;
        /// <summary> Begin of the manual place (without cartridge)</summary>
        const int StartOfManualCartPotIdx = 10000;
        /// <summary> Multiplication and division between cartridge/Pot with CuttingEdgeAbsID  </summary>
        const int CuttingEdgeCartPotIdxMultiplier = 100;

        /// <summary>
        /// Highest number of cutting edges per place. Edge y of a place uses key sub-index y, so
        /// sub-indexes run 0 to 8 and the edge bit loops stop at 9.
        /// </summary>
        const int NoOfMaxCuttingEdges = 9;         //Not changeable!
        #region "COLUMN DATATABLE SET"
        /// <summary>
        /// Index DATA COLUMN of Cartridge table - to show it 
        /// </summary>
        const int ColID_ActCartridgePotId = 0;
        /// <summary>
        /// Index DATA of ToolTableСolumn number
        /// </summary>
        const int ColID_ToolTypeNumberText = 1;
        /// <summary>
        /// Index DATA of NickName
        /// </summary>
        const int ColID_NickName = 2;
        /// <summary>
        /// Index DATA of ToolRowId
        /// </summary>
        const int ColID_ToolRowId = 3;
        /// <summary>
        /// Index DATA of ToolInfo
        /// </summary>
        const int ColID_ToolInfo = 4;
        /// <summary>
        /// Index DATA of WidthFigure
        /// </summary>
        const int ColID_WidthFigureNo = 5;
        /// <summary>
        /// Index DATA of NoOfUsedCuttingEdges
        /// </summary>
        const int ColID_NoOfUsedCuttingEdges = 6;
        /// <summary>
        /// Index DATA of CuttingEdgeRelId
        /// </summary>
        const int ColID_CuttingEdgeRelId = 7;
        /// <summary>
        /// Index DATA of CuttingEdgeAbsId
        /// </summary>
        const int ColID_CuttingEdgeAbsId = 8;
        /// <summary>
        /// Index DATA of HDGW_index
        /// </summary>
        const int ColID_HDGW_index = 9;
        /// <summary>
        /// Index DATA of Offsets values
        /// </summary>
        const int ColID_HDGW_value = 10;
        /// <summary>
        /// Index DATA of Mill HOffset geom
        /// </summary>
        const int ColID_MillHGeom = 11;
        /// <summary>
        /// Index DATA of Mill HOffset wear
        /// </summary>
        const int ColID_MillHWear = 12;
        /// <summary>
        /// Index DATA of Mill DOffset geom
        /// </summary>
        const int ColID_MillDGeom = 13;
        /// <summary>
        /// Index DATA of Mill DOffset wear
        /// </summary>
        const int ColID_MillDWear = 14;
        /// <summary>
        /// Index DATA of Mill ROffset geom
        /// </summary>
        const int ColID_MillrGeom = 15;
        /// <summary>
        /// Index DATA of Mill ROffset wear
        /// </summary>
        const int ColID_MillrWear = 16;
        /// <summary>
        /// Index DATA of Mill GeomType 
        /// </summary>
        const int ColID_GeomType = 17;
        /// <summary>
        /// Index DATA of shak diameter band from figure: IndexOf(Tool offset)*100
        /// </summary>
        const int ColID_MillShankDiam = 18;
        /// <summary>
        /// Index DATA of cutting lenght band from figure: IndexOf(Tool offset)*100+1
        /// </summary>
        const int ColID_MillCutLength = 19;


        /// <summary>
        /// Index DATA of ReplacementToolRowId
        /// </summary>
        const int ColID_ReplacementToolRowId = 20;
        /// <summary>
        /// Index DATA of LifeStateSimple
        /// </summary>
        const int ColID_LifeStateSimple = 21;
        /// <summary>
        /// Index DATA of LifeState
        /// </summary>
        const int ColID_LifeState = 22;
        /// <summary>
        /// Index DATA of LifeCount
        /// </summary>
        const int ColID_LifeCount = 23;
        /// <summary>
        /// Index DATA of LifeMax
        /// </summary>
        const int ColID_LifeMax = 24;
        /// <summary>
        /// Index DATA of LifeNotice
        /// </summary>
        const int ColID_LifeNotice = 25;
        /// <summary>
        /// Index DATA of SpindleSpeed
        /// </summary>
        const int ColID_SpindleSpeed = 26;
        /// <summary>
        /// Index DATA of FeedRate
        /// </summary>
        const int ColID_FeedRate = 27;
        /// <summary>
        /// Index DATA of ToolTypeNumber
        /// </summary>
        const int ColID_ToolTypeNumber = 28;
        /// <summary>
        /// Index DATA of ToolCartTable
        /// </summary>
        const int ColID_CartridgeIdxKey = 29;
        /// <summary>
        /// Index DATA of CartridgeID
        /// </summary>
        const int ColID_CartridgeID = 30;
        /// <summary>
        /// Index DATA of PotID
        /// </summary>
        const int ColID_PotID = 31;
        /// <summary>
        /// Index DATA of LifeStateSimpleColor
        /// </summary>
        const int ColID_LifeStateSimpleColor = 32;
        /// <summary>
        /// Index DATA of ToolInfoColor
        /// </summary>
        const int ColID_ToolInfoColor = 33;
        /// <summary>
        /// Index DATA of ToolWidthColor
        /// </summary>
        const int ColID_ToolWidthColor = 34;
        /// <summary>
        /// Index DATA of NullEmptyCheckForSort
        /// </summary>
        const int ColID_NullEmptyCheckForSort = 35;
        /// <summary>
        /// Index DATA of userdata 1 bit
        /// </summary>
        const int ColID_UserBit = 36;
        /// <summary>
        /// Index DATA of userdata from 2 to ...
        /// </summary>
        const int ColID_UserDouble = 37;
        #endregion
        /// <summary>
        /// Sets the fixed form properties, menu texts, file filters, fonts and buttons. Columns and
        /// rows depend on the table sizes and are built later by InitTable, which OnLoad calls.
        /// </summary>
        public SimpleToolTable()
        {
            // Marks the form type and starts on channel 0.
            FormClass = FormClassEnum.SimpleToolTable;
            ChannelIndex = 0;
            // Creates the menu items and both grids; every statement below relies on them
            // existing.
            InitializeComponent();
            captionBar.MoveBtnVisible = true;

            // Aligns the language resources with the shared culture before any caption or menu
            // text is read from them.
            VelriMex_Language.Culture = TelmeDor.Language.Culture;
            Caption = VelriMex_Language.simpletool_window_title;
            Text = Caption;
            // The form shows one view for all channels, not one view per channel.
            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            CloseReally = true;
            ServiceWindow = true;
            SendShowKeyboardVisible = true;

            // Menu captions come from the language resources. The two cutting-edge items get fixed
            // English text, which InitTable blanks when relative edge compensation is off.
            miExport.Text = VelriMex_Language.manage_miExport;
            miImport.Text = VelriMex_Language.manage_miImport;
            miMoveToolView.Text = VelriMex_Language.simpletool_miMoveTool;
            miEditData.Text = VelriMex_Language.manage_miEditSingle;
            miAddNewTool.Text = VelriMex_Language.simpletool_miAddTool;
            miDeleteTool.Text = VelriMex_Language.simpletool_miDeleteTool;
            miTotalLife.Text = VelriMex_Language.misetToolLifeText;
            menuItem4.Text = "Add CuttingEdge";
            menuItem8.Text = "Del CuttingEdge";

            // Both dialogs share one filter list: index 1 is semicolon CSV and index 2 is comma
            // CSV. Import and export turn index 2 into the comma flag.
            od = new FileDialogOpenNew(this);
            sd = new FileDialogSaveNew(this);
            sd.Filter = od.Filter = VelriMex_Language.file_csv_semicolon + " (*.csv)|*.csv|" + VelriMex_Language.file_csv_comma + " (*.csv)|*.csv";
            sd.FilterIndex = od.FilterIndex = 1;

            //WITHOUT ".TEXT" PROPERTY NOT WORKING GenerateMember OPERATION
            menuOprColSHName.Text = "Name on/off";
            // Captions of the column toggle items; each item shows or hides a group of columns in
            // both grids.
            menuOprColSHToolRowId.Text = "ToolRowId on/off";
            menuOprColSHFigure.Text = "Figure on/off";
            menuOprColSHToolLife.Text = "Tool life on/off";
            menuOprColSHHDGWIndex.Text = "H|D idx. on/off";
            menuOprColSHHDGWValue.Text = "H|D val. on/off";
            menuOprColSHFeedSpindle.Text = "SF on/off";
            menuOprColSHUserData.Text = "UserData on/off";

            InstalledFontCollection fc = new InstalledFontCollection();
            FontFamily[] ff = fc.Families;
            fc.Dispose();
            // A bold 10.5 pt font replaces the grid fonts when a family is set. With no family it
            // does so only when the list font is already larger than 10 pt, and the new font then
            // uses the list's own family.
            if (VELRETORFontFamily != null || ((VELRETORFontFamily == null) && dataListViewAll.Font.Size > 10))
            {
                VELRETORFont = new Font(VELRETORFontFamily ?? dataListViewAll.Font.FontFamily, 10.5f, FontStyle.Bold);
                dataListViewAll.Font = VELRETORFont;
                dataListViewManual.Font = VELRETORFont;
                BtnCartToManual.Font = VELRETORFont;
                BtnManualToCart.Font = VELRETORFont;
                ClientPanel.Font = VELRETORFont;
            }

            // Handlers for moving tools between the grids. Both buttons start disabled, and the
            // *EnabledRefresh methods enable them once a valid selection exists.
            BtnCartToManual.Name = "BtnCartToManual";
            BtnManualToCart.Name = "ManualToCart";
            BtnCartToManual.Click += BtnCartToManual_Click;
            BtnManualToCart.Click += BtnManualToCart_Click;
            BtnManualToCart.Enabled = false;
            BtnCartToManual.Enabled = false;
            // Add is available from the start; edit and delete wait for a selected row that holds
            // a tool.
            miAddNewTool.Enabled = true;
            miEditData.Enabled = false;
            miDeleteTool.Enabled = false;
            // Main grid look: thin border, full-row selection in one color, thick frames and
            // clickable row headers.
            dataListViewAll.BorderStyle = BorderStyle.FixedSingle;
            dataListViewAll.CaptionVisible = false;
            dataListViewAll.SelectFullRow = true;
            dataListViewAll.SelectFullRowSameColor = true;
            dataListViewAll.EnabledThickFrame = true;
            dataListViewAll.EnabledThickColumn = true;
            dataListViewAll.RowHeadersClickable = true;


            // One slot per cartridge 1 to 4; RefreshDataListViewRow indexes it with cartridge id -
            // 1.
            MagazinRotorPos = new int[4] { 0, 0, 0, 0 };

            // PLC rotor positions are read on every data refresh event, but the handler returns at
            // once while DataRefreshEnabled is false.
            AutoRefresh.DataRefreshed += AutoRefresh_DataRefreshed;

        }

        /// <summary>
        /// Copies four PLC registers into MagazinRotorPos, one per cartridge 1 to 4, only while the
        /// form is shown. Any read error is swallowed and the previous positions stay.
        /// </summary>
        void AutoRefresh_DataRefreshed()
        {
            try
            {
                if (!DataRefreshEnabled)
                    return;
                Registers.PlcGetReg(2282, ref MagazinRotorPos[0]);
                Registers.PlcGetReg(2283, ref MagazinRotorPos[1]);
                Registers.PlcGetReg(2284, ref MagazinRotorPos[2]);
                Registers.PlcGetReg(2285, ref MagazinRotorPos[3]);
            }
            catch (Exception ex)
            {
                string error = ex.Message;
            }
        }

        /// <summary>
        /// Starts and stops the PLC reads with the form's visibility.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            DataRefreshEnabled = Visible;
        }
        /// <summary>
        /// Control for Machine type, and cartridges placement
        /// </summary>
        private void InitTable()
        {
            // Reads the sizes that drive the layout. The steps below depend on them and on
            // InitToolDataTable running before the grids are bound.
            NumbOfCustomCols = ToolTable.getNumbUsedUserData();
            NumbOfMaxTools = ToolTable.getToolTableLength();
            CartTableLength = CartridgeTable.getCartridgeTableLength() - 1;      //iCartTableLength //-1 because Cartridge start from 1
            SpindSbyLength = CartridgeTable.getCartridgeSpSbyLength();
            {
                // Reads machine parameter 2900. Only a zero return counts as success, and then the
                // bit with value 4 turns relative cutting-edge compensation on; on any other
                // return the flag stays false.
                Int64 val = 0;
                TypeCode typ = TypeCode.Empty;
                if (AlnoTo.Direct.Parameters.Params.GetInt64(2900, 0, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref val, ref typ) == 0)
                {
                    ToolCompRelEnabled = (val & 4) != 0;
                }
            }
            // Without relative edges, the add and delete cutting-edge items are disabled and their
            // text cleared.
            if (!ToolCompRelEnabled)
            {
                menuItem4.Enabled = false;
                menuItem4.Text = "";
                menuItem8.Enabled = false;
                menuItem8.Text = "";
            }

            dataListViewAll.RowHeadersText = VelriMex_Language.cartridge_cartridge + " | " + VelriMex_Language.cartridge_pot;
            dataListViewAll.RowHeadersTextMax = VelriMex_Language.cartridge_cartridge + " | " + VelriMex_Language.cartridge_pot + "M";
            dataListViewAll.RowHeadersTextSquare = false;
            dataListViewAll.CaptionText = VelriMex_Language.simpletool_PocketsTableTitle;

            // Loads all tool-type pictures along with their solid-type index map. On failure the
            // map is emptied so GetToolTypeImageIndex returns -1, while the picture array,
            // whatever it holds, is still handed to both grids.
            Image[] ImageListTemp = null;
            if (!FWoff.GetToolTypeImageAll(ref ImageListTemp, ref ToolImageIndexList))
            {
                ToolImageIndexList.Clear();
            }

            dataListViewAll.RowHeadersImageList = ImageListTemp;
            dataListViewAll.RowHeadersImageWidth = 64;
            dataListViewAll.RowHeadersImageVisible = true;

            // The manual grid uses the same pictures at half the width of the main grid's.
            dataListViewManual.CaptionVisible = false;
            dataListViewManual.SelectFullRow = true;
            dataListViewManual.RowHeadersText = VelriMex_Language.cartridge_cartridge;
            dataListViewManual.RowHeadersTextMax = VelriMex_Language.cartridge_cartridge;
            dataListViewManual.CaptionText = VelriMex_Language.simpletool_ToolsTableTitle;
            dataListViewManual.BorderStyle = BorderStyle.FixedSingle;
            dataListViewManual.RowHeadersImageVisible = true;
            dataListViewManual.RowHeadersImageList = ImageListTemp;
            dataListViewManual.RowHeadersImageWidth = 32;

            #region "Create new Table columns"

            // Creates grid columns 0 to 35 in both grids, one per fixed DataTable column. User
            // data columns are added further down, and only when user data exist.
            for (int i = 0; i < ColID_UserBit; i++)  //ColID_UserBit = CountOfCol.. Tool table have ColumsCount: 31+ CuttingEdge+UserData
            {
                dataListViewAll.Columns.Add(new DataListView.DataColumnItem());
                dataListViewManual.Columns.Add(new DataListView.DataColumnItem());
            }

            #endregion

            // Builds the DataTable columns and rows and sets iNormCartLength. It must come before
            // binding and before the row-header count below.
            InitToolDataTable();


            // The main grid shows the table's DefaultView.
            ToolDataSource.DataSource = ToolDataTable.DefaultView;
            dataListViewAll.DataSource = ToolDataSource;
            // Counts spindle, standby and normal cartridge rows, which needs the iNormCartLength
            // that InitToolDataTable just set.
            dataListViewAll.RowHeadersCommon = iNormCartLength + SpindSbyLength;          //every row on dataListViewAll 
            dataListViewManual.RowHeadersCommon = iNormCartLength + SpindSbyLength;
            // A separate DataView lets the manual grid filter and sort independently of the main
            // grid over the same rows.
            ManualToolDataSource = new BindingSource(new DataView(ToolDataTable), "");
            dataListViewManual.DataSource = ManualToolDataSource;

            // The header text set here is overwritten with the DataTable column names in the copy
            // loop further down.
            dataListViewAll.Columns[ColID_ToolTypeNumberText].Text = VelriMex_Language.simpletool_tooltype;  //Index rows in All (not only manual)
            dataListViewAll.Columns[ColID_ToolTypeNumberText].TextAlign = TextAlignH.Left;

            dataListViewAll.Columns[ColID_ToolTypeNumberText].CellType = CellType.Text;
            dataListViewAll.Columns[ColID_ActCartridgePotId].TextAlign = TextAlignH.Left;
            // The cartridge/pot text appears in the row header instead, so its column stays
            // hidden.
            dataListViewAll.Columns[ColID_ActCartridgePotId].Visible = false;
            dataListViewAll.Columns[ColID_ToolInfo].TextAlign = TextAlignH.Left;
            dataListViewManual.Columns[ColID_ToolInfo].TextAlign = TextAlignH.Left;

            dataListViewAll.Columns[ColID_WidthFigureNo].CellType = CellType.Text;
            dataListViewAll.Columns[ColID_WidthFigureNo].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_LifeStateSimple].CellType = CellType.Text;
            dataListViewAll.Columns[ColID_LifeStateSimple].TextAlign = TextAlignH.Left;

            dataListViewAll.Columns[ColID_ReplacementToolRowId].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_ReplacementToolRowId].TextAlign = TextAlignH.Left;
            // The replacement tool column is shown only when both relative edges and replacement
            // tool life mode are on.
            dataListViewAll.Columns[ColID_ReplacementToolRowId].Visible = ToolCompRelEnabled && ReplacementToolLifeMode;

            // Life state is edited through a list with ids 0 to 4; the validating handler passes
            // the chosen id to setToolRow_LifeState.
            dataListViewAll.Columns[ColID_LifeState].CellType = CellType.ComboList;
            dataListViewAll.Columns[ColID_LifeState].ComboList = new DataListView.DataComboList();
            dataListViewAll.Columns[ColID_LifeState].ComboList.Add(VelriMex_Language.tool_lifestatus_disabled, 0);
            dataListViewAll.Columns[ColID_LifeState].ComboList.Add(VelriMex_Language.tool_lifestatus_notused, 1);
            dataListViewAll.Columns[ColID_LifeState].ComboList.Add(VelriMex_Language.tool_lifestatus_remains, 2);
            dataListViewAll.Columns[ColID_LifeState].ComboList.Add(VelriMex_Language.tool_lifestatus_expired, 3);
            dataListViewAll.Columns[ColID_LifeState].ComboList.Add(VelriMex_Language.tool_lifestatus_breakage, 4);
            dataListViewAll.Columns[ColID_LifeState].Visible = false;

            dataListViewAll.Columns[ColID_LifeCount].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_LifeCount].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_LifeCount].Visible = false;

            dataListViewAll.Columns[ColID_LifeMax].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_LifeMax].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_LifeMax].Visible = false;

            dataListViewAll.Columns[ColID_LifeNotice].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_LifeNotice].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_LifeNotice].Visible = false;

            // Scans the used channels for lathe and mill types. Both flags can end up true, and
            // the double-click editor then takes the lathe path.
            if (Params.NumbOfUsedChannels > 0)
            {
                for (int l = 0; l < Config.NumberOfChannels; l++)
                {
                    if (Params.Channel[l].Used && Params.Channel[l].Type == Params.FormTypeEnum.Lathe)
                        ChTypeLatheAvailable = true;
                    if (Params.Channel[l].Used && Params.Channel[l].Type == Params.FormTypeEnum.Mill)
                        ChTypeMillAvailable = true;
                }
            }

            dataListViewAll.Columns[ColID_NoOfUsedCuttingEdges].CellType = CellType.Text;
            dataListViewAll.Columns[ColID_NoOfUsedCuttingEdges].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_NoOfUsedCuttingEdges].Visible = false;

            // The D and absolute edge id columns show only with relative edges; the offset index
            // column below shows only without them.
            dataListViewAll.Columns[ColID_CuttingEdgeRelId].CellType = CellType.Text;
            dataListViewAll.Columns[ColID_CuttingEdgeRelId].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_CuttingEdgeRelId].Visible = ToolCompRelEnabled;

            dataListViewAll.Columns[ColID_CuttingEdgeAbsId].CellType = CellType.Text;
            dataListViewAll.Columns[ColID_CuttingEdgeAbsId].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_CuttingEdgeAbsId].Visible = ToolCompRelEnabled;

            dataListViewAll.Columns[ColID_HDGW_index].CellType = CellType.Text;
            dataListViewAll.Columns[ColID_HDGW_index].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_HDGW_index].Visible = !ToolCompRelEnabled;

            dataListViewAll.Columns[ColID_SpindleSpeed].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_SpindleSpeed].TextAlign = TextAlignH.Left;

            dataListViewAll.Columns[ColID_FeedRate].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_FeedRate].TextAlign = TextAlignH.Left;

            dataListViewAll.Columns[ColID_HDGW_value].CellType = CellType.Text;
            dataListViewAll.Columns[ColID_HDGW_value].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_HDGW_value].Visible = ToolCompRelEnabled;

            // Length, diameter and corner radius offsets, each as geometry and wear. They are
            // editable in the grid and written to EdgeTable by dataListViewMan_ValidatingData.
            dataListViewAll.Columns[ColID_MillHGeom].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_MillHGeom].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_MillHGeom].Visible = ToolCompRelEnabled;

            dataListViewAll.Columns[ColID_MillHWear].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_MillHWear].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_MillHWear].Visible = ToolCompRelEnabled;

            dataListViewAll.Columns[ColID_MillDGeom].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_MillDGeom].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_MillDGeom].Visible = ToolCompRelEnabled;

            dataListViewAll.Columns[ColID_MillDWear].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_MillDWear].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_MillDWear].Visible = ToolCompRelEnabled;

            dataListViewAll.Columns[ColID_MillrGeom].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_MillrGeom].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_MillrGeom].Visible = ToolCompRelEnabled;

            dataListViewAll.Columns[ColID_MillrWear].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_MillrWear].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_MillrWear].Visible = ToolCompRelEnabled;

            // Solid type is chosen from the turn tool list, and the validating handler maps the
            // chosen text back to its list id.
            dataListViewAll.Columns[ColID_GeomType].CellType = CellType.ComboList;
            dataListViewAll.Columns[ColID_GeomType].ComboList = ToolTypeResource.GetTurnTools();
            dataListViewAll.Columns[ColID_GeomType].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_GeomType].Visible = ToolCompRelEnabled;

            dataListViewAll.Columns[ColID_MillShankDiam].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_MillShankDiam].TextAlign = TextAlignH.Left;       //Enumberation shake diameter in figure
            dataListViewAll.Columns[ColID_MillShankDiam].Visible = ToolCompRelEnabled;

            dataListViewAll.Columns[ColID_MillCutLength].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_MillCutLength].TextAlign = TextAlignH.Left;       //Enumberation cutting diam in figure
            dataListViewAll.Columns[ColID_MillCutLength].Visible = ToolCompRelEnabled;


            // Nickname is typed as text; a one-entry list holding the text of true is attached to
            // the column as well.
            dataListViewAll.Columns[ColID_NickName].CellType = CellType.TextBox;
            dataListViewAll.Columns[ColID_NickName].ComboList = new DataListView.DataComboList();
            dataListViewAll.Columns[ColID_NickName].ComboList.Add(Convert.ToString(true));
            dataListViewAll.Columns[ColID_NickName].TextAlign = TextAlignH.Left;

            // Helper columns stay hidden: the numeric tool number for sorting, the key, cartridge
            // and pot ids, cell colors and the empty-place sort flag.
            dataListViewAll.Columns[ColID_ToolTypeNumber].Visible = false;
            dataListViewAll.Columns[ColID_ToolRowId].Visible = false;                       //Def.visible
            dataListViewAll.Columns[ColID_ToolRowId].TextAlign = TextAlignH.Left;
            dataListViewAll.Columns[ColID_CartridgeID].Visible = false;
            dataListViewAll.Columns[ColID_PotID].Visible = false;
            dataListViewAll.Columns[ColID_CartridgeIdxKey].Visible = false;

            dataListViewAll.Columns[ColID_LifeStateSimpleColor].Visible = false;
            dataListViewAll.Columns[ColID_ToolInfoColor].Visible = false;
            dataListViewAll.Columns[ColID_ToolWidthColor].Visible = false;
            dataListViewAll.Columns[ColID_NullEmptyCheckForSort].Visible = false;
            // The first user column is a bit field at column 36, followed by up to 19 doubles from
            // column 37, capped by ColID_MillCutLength. Example: 4 user data give columns 36 to
            // 39. InitToolDataTable and MenuOprColSHUserData apply the same cap, so all three stay
            // aligned.
            int numCustomCols = NumbOfCustomCols;
            if (0 < numCustomCols)
            {
                dataListViewAll.Columns.Add(new DataListView.DataColumnItem());
                dataListViewAll.Columns[ColID_UserBit].CellType = CellType.TextBox;
                dataListViewAll.Columns[ColID_UserBit].TextAlign = TextAlignH.Left;
                dataListViewAll.Columns[ColID_UserBit].Visible = true;

                dataListViewManual.Columns.Add(new DataListView.DataColumnItem());

                numCustomCols--;
                for (int i = 0; (i < numCustomCols) && (i < ColID_MillCutLength); i++)
                {
                    dataListViewAll.Columns.Add(new DataListView.DataColumnItem());
                    dataListViewAll.Columns[ColID_UserDouble + i].CellType = CellType.TextBox;
                    dataListViewAll.Columns[ColID_UserDouble + i].CellType = CellType.TextBox;
                    dataListViewAll.Columns[ColID_UserDouble + i].TextAlign = TextAlignH.Left;
                    dataListViewAll.Columns[ColID_UserDouble + i].Visible = true;

                    dataListViewManual.Columns.Add(new DataListView.DataColumnItem());
                }
            }
            // Default widths in pixels; ColWidthsGet in OnLoad may replace them with stored
            // widths.
            dataListViewAll.Columns[ColID_ToolTypeNumberText].Width = 83;
            dataListViewAll.Columns[ColID_NickName].Width = 80;
            dataListViewAll.Columns[ColID_ToolRowId].Width = 75;
            dataListViewAll.Columns[ColID_ToolInfo].Width = 55;
            dataListViewAll.Columns[ColID_WidthFigureNo].Width = 52;
            dataListViewAll.Columns[ColID_LifeStateSimple].Width = 65;
            dataListViewAll.Columns[ColID_ReplacementToolRowId].Width = 65;
            dataListViewAll.Columns[ColID_HDGW_index].Width = 54;
            dataListViewAll.Columns[ColID_HDGW_value].Width = 68;
            dataListViewAll.Columns[ColID_SpindleSpeed].Width = 60;
            dataListViewAll.Columns[ColID_FeedRate].Width = 60;

            //SET VALUES FOR DATAVIEW MANUAL TOO COL.
            for (int i = 0; i < dataListViewAll.Columns.Count; i++)
            {
                // Headers take the DataTable column names, so a header can serve directly as a
                // column name in a sort expression. The manual grid copies text, cell type,
                // alignment and visibility. Both grids and the table have the same column count at
                // this point.
                dataListViewAll.Columns[i].Text = ToolDataTable.Columns[i].ColumnName;
                dataListViewManual.Columns[i].Text = dataListViewAll.Columns[i].Text;
                dataListViewManual.Columns[i].CellType = dataListViewAll.Columns[i].CellType;
                dataListViewManual.Columns[i].TextAlign = dataListViewAll.Columns[i].TextAlign;
                dataListViewManual.Columns[i].Visible = dataListViewAll.Columns[i].Visible;
                dataListViewManual.Columns[i].Width = dataListViewManual.Columns[i].Width;

            }
            // Edits in the main grid reach the tool and edge tables through the validating
            // handler.
            dataListViewAll.InvalidateColumn();
            dataListViewAll.ValidatingData += dataListViewMan_ValidatingData;

            // Sizes the form to its visible columns: row-header width + 20, plus the width of each
            // visible column, plus 4. Example: a header of 120 and visible widths summing to 600
            // give 744.
            int dim = dataListViewAll.RowHeadersFixWidth + 20;
            for (int i = 0; i < dataListViewAll.Columns.Count; i++)
            {
                if (dataListViewAll.Columns[i].Visible )
                    dim += dataListViewAll.Columns[i].Width;
            }
            this.Width = dim + 4;
            // The manual grid starts hidden; the miMoveToolView check shows it.
            dataListViewManual.Visible = false;

            dataListViewAll.DoubleClick += dataListViewMan_DoubleClick;


            // Periodic refresh every 500 ms through SimpleToolTable_TimerTick.
            TimerTick += SimpleToolTable_TimerTick;
            TimerInterval = 500;
            TimerEnabled = true;
            SetMyFormStyle();
            #region "Delegate"
            dataListViewAll.CurrentCellChanged += dataListViewMan_CurrentCellChanged;
            dataListViewManual.CurrentCellChanged += DataListViewManual_CurrentCellChanged;
            dataListViewAll.KeyDown += DataListViewMan_KeyDown;
            dataListViewAll.EventClickOnColumn += DataListViewAll_EventClickOnColumn;
            dataListViewManual.EventClickOnColumn += DataListViewManual_EventClickOnColumn;
            ToolDataSource.DataError += ToolDataSource_DataError;

            // Initial check marks of the column menus; ColVisibleGet later sets them again from
            // the stored visibility.
            this.menuOprColSHName.Checked = true;
            this.menuOprColSHToolRowId.Checked = false;
            this.menuOprColSHFigure.Checked = true;
            this.menuOprColSHToolLife.Checked = true;
            this.menuOprColSHHDGWIndex.Checked = true;
            this.menuOprColSHHDGWValue.Checked = true;
            this.menuOprColSHFeedSpindle.Checked = true;
            this.menuOprColSHUserData.Checked = true;
            #endregion
        }
        /// <summary>
        /// Stores DataListView column visibility in structure
        /// </summary>
        private void ColVisibleSet()
        {
            // Serializes visibility as Name=True or Name=False pairs into the static
            // ColumnVisibleGlobal; the keys must match the cases in ColVisibleGet. The Replace
            // calls leave the literal names unchanged. User columns are written only when they
            // exist, and an exception leaves the previous string in place because the field is
            // assigned only at the end.
            try
            {
                string buff = "";
                buff += "ToolTypeNumberText".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_ToolTypeNumberText].Visible.ToString() + ";";
                buff += "NickName".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_NickName].Visible.ToString() + ";";
                buff += "ToolRowId".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_ToolRowId].Visible.ToString() + ";";
                buff += "ToolInfo".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_ToolInfo].Visible.ToString() + ";";
                buff += "WidthFigureNo".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_WidthFigureNo].Visible.ToString() + ";";
                buff += "LifeStateSimple".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_LifeStateSimple].Visible.ToString() + ";";
                buff += "HDGW_index".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_HDGW_index].Visible.ToString() + ";";
                buff += "HDGW_value".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_HDGW_value].Visible.ToString() + ";";
                buff += "SpindleSpeed".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_SpindleSpeed].Visible.ToString() + ";";
                buff += "FeedRate".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_FeedRate].Visible.ToString() + ";";
                buff += "ToolTypeNumber".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_ToolTypeNumber].Visible.ToString() + ";";
                if (dataListViewAll.Columns.Count > ColID_UserBit)
                    buff += "UserBit".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_UserBit].Visible.ToString() + ";";
                if (dataListViewAll.Columns.Count > ColID_UserDouble)
                    buff += "UserDouble".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_UserDouble].Visible.ToString() + ";";

                ColumnVisibleGlobal = buff;
            }
            catch { }
        }
        /// <summary>
        /// Sets DataListView column visibility and menu check states from structure
        /// </summary>
        private void ColVisibleGet()
        {
            // Applies each Name=bool pair from ColumnVisibleGlobal. Pairs that are empty, lack a
            // value or fail bool.TryParse are skipped, and names without a case, such as
            // UserDouble, change nothing. An empty string therefore keeps the visibility set in
            // InitTable.
            try
            {
                foreach (var item in ColumnVisibleGlobal.Split(';'))
                {
                    var col = item.Split('=');
                    bool v = true;
                    if ((col.Length >= 2) && bool.TryParse(col[1], out v))
                    {
                        switch (col[0])
                        {
                            case "ActCartridgePotId": dataListViewAll.Columns[ColID_ActCartridgePotId].Visible = v; break;
                            case "ToolTypeNumberText": dataListViewAll.Columns[ColID_ToolTypeNumberText].Visible = v; break;
                            case "NickName": dataListViewAll.Columns[ColID_NickName].Visible = v; break;
                            case "ToolRowId": dataListViewAll.Columns[ColID_ToolRowId].Visible = v; break;
                            case "ToolInfo": dataListViewAll.Columns[ColID_ToolInfo].Visible = v; break;
                            case "WidthFigureNo": dataListViewAll.Columns[ColID_WidthFigureNo].Visible = v; break;
                            case "LifeStateSimple": dataListViewAll.Columns[ColID_LifeStateSimple].Visible = v; break;
                            // The offset index stays hidden while relative edges are on, whatever
                            // was stored.
                            case "HDGW_index": dataListViewAll.Columns[ColID_HDGW_index].Visible = v && !ToolCompRelEnabled; break;
                            case "HDGW_value": dataListViewAll.Columns[ColID_HDGW_value].Visible = v; break;
                            case "SpindleSpeed": dataListViewAll.Columns[ColID_SpindleSpeed].Visible = v; break;
                            case "FeedRate": dataListViewAll.Columns[ColID_FeedRate].Visible = v; break;
                            case "ToolTypeNumber": dataListViewAll.Columns[ColID_ToolTypeNumber].Visible = v; break;
                            case "UserBit":
                                if (dataListViewAll.Columns.Count > ColID_UserBit)
                                    dataListViewAll.Columns[ColID_UserBit].Visible = v;
                                break;
                        }
                    }
                }
                // Mirrors visibility to the manual grid, up to the shorter of the two column
                // counts.
                for (int i = 0; (i < dataListViewAll.Columns.Count) && (i < dataListViewManual.Columns.Count); i++)
                {
                    dataListViewManual.Columns[i].Visible = dataListViewAll.Columns[i].Visible;
                }
                // Menu checks follow the final visibility; the offset value item follows the L
                // geometry column.
                menuOprColSHToolRowId.Checked = dataListViewAll.Columns[ColID_ToolRowId].Visible;
                menuOprColSHName.Checked = dataListViewAll.Columns[ColID_NickName].Visible;
                menuOprColSHFeedSpindle.Checked = dataListViewAll.Columns[ColID_FeedRate].Visible;
                menuOprColSHHDGWValue.Checked = dataListViewAll.Columns[ColID_MillHGeom].Visible;
                menuOprColSHHDGWIndex.Checked = dataListViewAll.Columns[ColID_HDGW_index].Visible;
                menuOprColSHToolLife.Checked = dataListViewAll.Columns[ColID_LifeStateSimple].Visible;
                menuOprColSHFigure.Checked = dataListViewAll.Columns[ColID_WidthFigureNo].Visible;
                if (dataListViewAll.Columns.Count > ColID_UserBit)
                    menuOprColSHUserData.Checked = dataListViewAll.Columns[ColID_UserBit].Visible;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Stores DataListView column widths in structure
        /// </summary>
        private void ColWidthsSet()
        {
            // Serializes widths the same way into ColumnWidthGlobal. It is called only from
            // OnClosed, so width changes made while the form is open are stored at close.
            try
            {
                string buff = "";
                buff += "ToolTypeNumberText".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_ToolTypeNumberText].Width.ToString() + ";";
                buff += "NickName".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_NickName].Width.ToString() + ";";
                buff += "ToolRowId".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_ToolRowId].Width.ToString() + ";";
                buff += "ToolInfo".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_ToolInfo].Width.ToString() + ";";
                buff += "WidthFigureNo".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_WidthFigureNo].Width.ToString() + ";";
                buff += "LifeStateSimple".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_LifeStateSimple].Width.ToString() + ";";
                buff += "HDGW_index".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_HDGW_index].Width.ToString() + ";";
                buff += "HDGW_value".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_HDGW_value].Width.ToString() + ";";
                buff += "SpindleSpeed".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_SpindleSpeed].Width.ToString() + ";";
                buff += "FeedRate".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_FeedRate].Width.ToString() + ";";
                buff += "ToolTypeNumber".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_ToolTypeNumber].Width.ToString() + ";";
                if (dataListViewAll.Columns.Count > ColID_UserBit)
                    buff += "UserBit".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_UserBit].Width.ToString() + ";";
                if (dataListViewAll.Columns.Count > ColID_UserDouble)
                    buff += "UserDouble".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_UserDouble].Width.ToString() + ";";

                ColumnWidthGlobal = buff;
            }
            catch { }
        }
        /// <summary>
        /// Sets DataListView column widths from structure
        /// </summary>
        private void ColWidthsGet()
        {
            try
            {
                // Applies stored widths by name, and a pair whose value fails int.TryParse is
                // skipped. Names written by ColWidthsSet that have no case here, HDGW_value and
                // UserDouble, are ignored.
                foreach (var item in ColumnWidthGlobal.Split(';'))
                {
                    var col = item.Split('=');
                    // This is only a start value, because TryParse always overwrites its out
                    // argument.
                    int w = ColID_ReplacementToolRowId;
                    if ((col.Length >= 2) && int.TryParse(col[1], out w))
                    {
                        switch (col[0])
                        {
                            case "ActCartridgePotId": dataListViewAll.Columns[ColID_ActCartridgePotId].Width = w; break;
                            case "ToolTypeNumberText": dataListViewAll.Columns[ColID_ToolTypeNumberText].Width = w; break;
                            case "NickName": dataListViewAll.Columns[ColID_NickName].Width = w; break;
                            case "ToolRowId": dataListViewAll.Columns[ColID_ToolRowId].Width = w; break;
                            case "ToolInfo": dataListViewAll.Columns[ColID_ToolInfo].Width = w; break;
                            case "WidthFigureNo": dataListViewAll.Columns[ColID_WidthFigureNo].Width = w; break;
                            case "LifeStateSimple": dataListViewAll.Columns[ColID_LifeStateSimple].Width = w; break;
                            case "ReplacementToolRowId": dataListViewAll.Columns[ColID_ReplacementToolRowId].Width = w; break;
                            case "HDGW_index": dataListViewAll.Columns[ColID_HDGW_index].Width = w; break;
                            case "SpindleSpeed": dataListViewAll.Columns[ColID_SpindleSpeed].Width = w; break;
                            case "FeedRate": dataListViewAll.Columns[ColID_FeedRate].Width = w; break;
                            case "ToolTypeNumber": dataListViewAll.Columns[ColID_ToolTypeNumber].Width = w; break;
                            case "UserBit":
                                if (dataListViewAll.Columns.Count > ColID_UserBit)
                                    dataListViewAll.Columns[ColID_UserBit].Width = w;
                                break;
                        }
                    }
                }
                // Copies every width to the manual grid so the columns of both grids line up.
                for (int i = 0; (i < dataListViewAll.Columns.Count) && (i < dataListViewManual.Columns.Count); i++)
                {
                    dataListViewManual.Columns[i].Width = dataListViewAll.Columns[i].Width;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns true when no channel is in use or when every used channel reports edit state 1,
        /// and false at the first used channel that does not. The timer tick uses it to decide
        /// whether the move view is allowed.
        /// </summary>
        private bool IsEditMode()
        {
            if (Params.NumbOfUsedChannels > 0)
            {
                for (int l = 0; l < Config.NumberOfChannels; l++)
                {
                    if (Params.Channel[l].Used && AlnoTo.Channel.State.ChMemState[l].Edit != 1)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Shows either the geometry or the wear offset columns for the current preset, with the
        /// solid type column visible in both. Custom leaves visibility as it is.
        /// </summary>
        private void SetColVisibleMill()
        {
            switch (ViewColPreset)
            {
                case eViewColPreset.BaseGeom:
                    {
                        dataListViewAll.Columns[ColID_MillHGeom].Visible = true;
                        dataListViewAll.Columns[ColID_MillHWear].Visible = false;
                        dataListViewAll.Columns[ColID_MillDGeom].Visible = true;
                        dataListViewAll.Columns[ColID_MillDWear].Visible = false;
                        dataListViewAll.Columns[ColID_MillrGeom].Visible = true;
                        dataListViewAll.Columns[ColID_MillrWear].Visible = false;
                        dataListViewAll.Columns[ColID_GeomType].Visible = true;
                    }
                    break;
                case eViewColPreset.Wear:
                    {
                        dataListViewAll.Columns[ColID_MillHGeom].Visible = false;
                        dataListViewAll.Columns[ColID_MillHWear].Visible = true;
                        dataListViewAll.Columns[ColID_MillDGeom].Visible = false;
                        dataListViewAll.Columns[ColID_MillDWear].Visible = true;
                        dataListViewAll.Columns[ColID_MillrGeom].Visible = false;
                        dataListViewAll.Columns[ColID_MillrWear].Visible = true;
                        dataListViewAll.Columns[ColID_GeomType].Visible = true;
                    }
                    break;
            }
        }
        private void SetColVisibleMillTurn()
        {

        }
        private void SetColVisibleTurn()
        {

        }
        /// <summary>
        /// A channel change triggers a full table refresh.
        /// </summary>
        private void SimpleToolTable_EventSetChIndexChange(int iChIndex)
        {
            RefreshTable();
        }
        /// <summary>
        /// Puts the tool selected in the manual grid into the place selected in the main grid. A
        /// tool already in that place is unassigned first and then selected in the manual grid.
        /// </summary>
        private void BtnManualToCart_Click(object sender, EventArgs e)
        {
            // Needs the manual grid shown and a row selected in each grid.
            if (dataListViewManual.Visible && (dataListViewAll.CurrentRowIndex >= 0) && (dataListViewManual.CurrentRowIndex >= 0))
            {

                try
                {


                    // Tool row id of the manual selection. Empty text throws, and the outer catch
                    // ends the action silently.
                    int iToolRowID = Convert.ToInt32(dataListViewManual.Items[dataListViewManual.CurrentRowIndex].SubItems[ColID_ToolRowId].Text);
                    int ReplId = 0;
                    // Row id of the tool in the target place; an empty place leaves 0.
                    try
                    {
                        ReplId = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_ToolRowId].Text);
                    }
                    catch { };
                    // Only a positive row id names a tool.
                    if ((iToolRowID > 0) && (iToolRowID < int.MaxValue))
                    {
                        // Decodes the target place from its key, e.g. 1001200 % 100 = 0 for the
                        // edge, and 1001200 / 100 = 10012, minus 10000, gives cartridge table
                        // index 12.
                        int iToolAllTableIndex = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_CartridgeIdxKey].Text);
                        int iSubIdx = iToolAllTableIndex % CuttingEdgeCartPotIdxMultiplier;
                        iToolAllTableIndex /= CuttingEdgeCartPotIdxMultiplier;
                        iToolAllTableIndex -= OffsetOfCartPotIdx;
                        // The old tool is taken out of the place before the new one is written.
                        if (ReplId > 0 && ReplId < int.MaxValue)
                        {
                            CartridgeTable.setCartridgeRow_ToolRowId(iToolAllTableIndex, 0, true);
                        }
                        CartridgeTable.setCartridgeRow_ToolRowId(iToolAllTableIndex, iToolRowID, true);
                        // The selection is cleared before the refresh and set again below, to the
                        // displaced tool if the manual grid lists it.
                        dataListViewManual.CurrentRowIndex = -1;
                        RefreshTable();
                        // Looks for the displaced tool in the manual grid by row id, then selects
                        // it and scrolls to it. With no displaced tool ReplId is 0, and nothing
                        // matches.
                        for (int iIdx = 0; iIdx < dataListViewManual.Items.Count; iIdx++)
                        {
                            string strIdx = dataListViewManual.Items[iIdx].SubItems[ColID_ToolRowId].Text;
                            int ToolRowID = 0;
                            if (int.TryParse(strIdx, out ToolRowID))
                            {
                                if (ToolRowID == ReplId && ToolRowID > 0)
                                {
                                    dataListViewManual.CurrentRowIndex = iIdx;
                                    dataListViewManual.ScrollAuto(iIdx, false);
                                    dataListViewManual.InvalidateScrollbar(true);       //refresh scroll?
                                    break;
                                }
                            }
                        }
                    }
                    // Button states are recomputed for the new selection.
                    BtnCartToManualEnabledRefresh();
                    BtnManualToCartEnabledRefresh();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Takes the tool out of the selected cartridge place by writing row id 0, then selects
        /// that tool in the manual grid if it shows there.
        /// </summary>
        private void BtnCartToManual_Click(object sender, EventArgs e)
        {
            if ((dataListViewManual.Visible) && (dataListViewAll.CurrentRowIndex >= 0))
            {
                try
                {
                    int iToolRowID = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_ToolRowId].Text);
                    if ((iToolRowID > 0) && (iToolRowID < int.MaxValue))
                    {
                        // Decodes the place key into the cartridge table index the same way as the
                        // other move button does.
                        int iToolAllTableIndex = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_CartridgeIdxKey].Text);
                        int iSubIdx = iToolAllTableIndex % CuttingEdgeCartPotIdxMultiplier;
                        iToolAllTableIndex /= CuttingEdgeCartPotIdxMultiplier;
                        iToolAllTableIndex -= OffsetOfCartPotIdx;
                        // Row id 0 marks the place as empty.
                        CartridgeTable.setCartridgeRow_ToolRowId(iToolAllTableIndex, 0, true);
                        RefreshTable();
                        // The search runs after the refresh, so the manual grid already holds the
                        // current rows.
                        for (int iIdx = 0; iIdx < dataListViewManual.Items.Count; iIdx++)
                        {
                            int ToolRowID = 0;
                            if (int.TryParse(dataListViewManual.Items[iIdx].SubItems[ColID_ToolRowId].Text, out ToolRowID) && ToolRowID == iToolRowID)
                            {
                                dataListViewManual.CurrentRowIndex = iIdx;
                                dataListViewManual.ScrollAuto(iIdx, false);
                                dataListViewManual.InvalidateScrollbar(true);       //refresh scroll?
                                break;
                            }
                        }
                    }
                    BtnCartToManualEnabledRefresh();
                    BtnManualToCartEnabledRefresh();
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Removes the sort marker from every main header, so each header equals its DataTable
        /// column name again.
        /// </summary>
        private void ResetSortSignTbl()
        {
            for (int i = 0; i < dataListViewAll.Columns.Count; i++)
            {
                if (dataListViewAll.Columns[i].Text.Contains(SortSign))
                {
                    dataListViewAll.Columns[i].Text = dataListViewAll.Columns[i].Text.Replace(SortSign, "");
                }
            }
        }
        /// <summary>
        /// Does the same for the manual grid's headers.
        /// </summary>
        private void ResetSortSignManualTbl()
        {
            for (int i = 0; i < dataListViewManual.Columns.Count; i++)
            {
                if (dataListViewManual.Columns[i].Text.Contains(SortSign))
                {
                    dataListViewManual.Columns[i].Text = dataListViewManual.Columns[i].Text.Replace(SortSign, "");
                }
            }
        }
        /// <summary>
        /// Sorts the manual grid by the clicked column, always after NullEmptyCheck ascending, so
        /// used places (0) come before empty ones (1). Column 0, or an index out of range such as
        /// -1, clears the sort.
        /// </summary>
        private void DataListViewManual_EventClickOnColumn(object sender, int changedcol)
        {
            try
            {
                ResetSortSignManualTbl();
                if (changedcol > 0 && changedcol < dataListViewManual.Columns.Count)
                {
                    // Tool type text would sort as text, so a click on it sorts by the hidden
                    // numeric ToolTypeNumber column instead; tools 9 and 10 then come out as 9, 10
                    // rather than 10, 9. The marker is also placed on the visible header.
                    if (changedcol == ColID_ToolTypeNumberText)
                    {
                        changedcol = ColID_ToolTypeNumber;
                        dataListViewManual.Columns[ColID_ToolTypeNumberText].Text = SortSign + dataListViewManual.Columns[ColID_ToolTypeNumberText].Text;
                    }
                    // The expression is built from header texts, which equal the column names once
                    // the markers have been stripped above.
                    ManualToolDataSource.Sort = dataListViewManual.Columns[ColID_NullEmptyCheckForSort].Text + " ASC, " + dataListViewManual.Columns[changedcol].Text + " ASC";
                    dataListViewManual.Columns[changedcol].Text = SortSign + dataListViewManual.Columns[changedcol].Text;
                }
                else
                {
                    ManualToolDataSource.Sort = null;
                }
                // A refresh after sorting redraws the rows in their new order.
                RefreshTable();
            }
            catch { }
        }
        private void ToolDataSource_DataError(object sender, BindingManagerDataErrorEventArgs e)            //Error to load the BoutProperty data sheet
        {
        }
        /// <summary>
        /// Main grid sorting works only while the manual grid is shown, and clicks are ignored
        /// otherwise. SortedColID keeps the visible column that was clicked, or -1 when the sort is
        /// cleared.
        /// </summary>
        private void DataListViewAll_EventClickOnColumn(object sender, int changedcol)
        {
            try
            {
                if (dataListViewManual.Visible)
                {
                    ResetSortSignTbl();
                    if (changedcol > 0 && changedcol < dataListViewAll.Columns.Count)
                    {
                        if (changedcol == ColID_ToolTypeNumberText)
                        {
                            changedcol = ColID_ToolTypeNumber;
                            dataListViewAll.Columns[ColID_ToolTypeNumberText].Text = SortSign + dataListViewAll.Columns[ColID_ToolTypeNumberText].Text;
                            SortedColID = ColID_ToolTypeNumberText;
                        }
                        else
                        {
                            SortedColID = changedcol;

                        }
                        // Uses the same two-key sort as the manual grid: used places first, then
                        // the clicked column.
                        ToolDataSource.Sort = dataListViewAll.Columns[ColID_NullEmptyCheckForSort].Text + " ASC, " + dataListViewAll.Columns[changedcol].Text + " ASC";
                        dataListViewAll.Columns[changedcol].Text = SortSign + dataListViewAll.Columns[changedcol].Text;
                    }
                    else
                    {
                        ToolDataSource.Sort = null;
                        SortedColID = -1;
                    }
                    RefreshTable();
                }
            }
            catch { }
        }
        #region "DataSET CREATE"
        /// <summary>
        /// Function create datatable for ToolManagemane Cartridge and PotID
        /// </summary>
        private void InitToolDataTable()
        {
            // iSrc counts rows across the three row blocks below, so each block starts where the
            // previous one ended.
            int iSrc;     //Help Data counter

            // Columns 0 to 2 hold the cartridge/pot text, the tool type text and the nickname.
            // Columns added with an empty name get the DataTable's default names until they are
            // renamed below. The order of these Add calls fixes the ColID indexes, so any new
            // column must keep them in step.
            for (int i = 0; i < 3; i++)
            {
                ToolDataTable.Columns.Add(new DataColumn("", typeof(string)));

            }
            // Column 3 holds the tool row id, which the grids and handlers read back as text.
            ToolDataTable.Columns.Add(VelriMex_Language.tool_row_id, typeof(Int32));        //index Tool in ToolTableNumber
            ToolDataTable.Columns.Add(new DataColumn("", typeof(CToolInfoType)));
            ToolDataTable.Columns.Add(new DataColumn("", typeof(string)));
            ToolDataTable.Columns.Add(new DataColumn("", typeof(TelmeDor.CMath.UIntBits)));
            ToolDataTable.Columns.Add(new DataColumn("", typeof(Int16)));
            ToolDataTable.Columns.Add(new DataColumn("", typeof(Int16)));
            ToolDataTable.Columns.Add(new DataColumn("", typeof(CHDGWIndexType)));
            ToolDataTable.Columns.Add(new DataColumn("", typeof(string)));      //OFFSET GW string
            // Columns 11 to 16 hold the L, D and r offsets, each as geometry and wear.
            for (int i = 0; i < 6; i++)
            {
                ToolDataTable.Columns.Add(new DataColumn("", typeof(NCdouble)));
            }
            // Column 17 is the solid type; columns 18 and 19 follow as shank diameter and cut
            // length.
            ToolDataTable.Columns.Add(new DataColumn("", typeof(eToolSolidType))); // eToolSolidType
            for (int i = 0; i < 2; i++)
            {
                ToolDataTable.Columns.Add(new DataColumn("", typeof(NCdouble)));
            }
            ToolDataTable.Columns.Add(new DataColumn("", typeof(string)));   // string: NickName
            // Columns 21 to 25 hold simple life state, state, count, max and notice, all as text.
            for (int i = 0; i < 5; i++)
            {
                ToolDataTable.Columns.Add(new DataColumn("", typeof(string)));    // string: Life staus, count etc.
            }
            // Columns 26 and 27 hold spindle speed and feed rate as numbers, so they sort
            // numerically.
            ToolDataTable.Columns.Add(new DataColumn("", typeof(int))); //Numerick bin for Tooltype fo better sorting and more exactly
            ToolDataTable.Columns.Add(new DataColumn("", typeof(double))); //Numerick double for Spindla speed sorting and more exactly

            // Names come from the language resources, and both grid headers and sort expressions
            // use these names.
            ToolDataTable.Columns[ColID_ToolTypeNumberText].ColumnName = VelriMex_Language.simpletool_tooltype;             // "Tooltype";
            ToolDataTable.Columns[ColID_ActCartridgePotId].ColumnName = VelriMex_Language.cartridge_cartridge;
            ToolDataTable.Columns[ColID_ToolInfo].ColumnName = VelriMex_Language.tool_info;
            ToolDataTable.Columns[ColID_WidthFigureNo].ColumnName = VelriMex_Language.cartridge_oversizetool_figure_no; // "Cutter";
            ToolDataTable.Columns[ColID_LifeStateSimple].ColumnName = VelriMex_Language.tool_lifesimple;                // Simple Lifetime; empty; "used" ; "broken"
            ToolDataTable.Columns[ColID_NoOfUsedCuttingEdges].ColumnName = "Used Edges";
            ToolDataTable.Columns[ColID_CuttingEdgeRelId].ColumnName = "D";
            ToolDataTable.Columns[ColID_CuttingEdgeAbsId].ColumnName = "CuttingEdgeAbsID";
            ToolDataTable.Columns[ColID_ReplacementToolRowId].ColumnName = "ReplacementTool";
            ToolDataTable.Columns[ColID_LifeState].ColumnName = VelriMex_Language.tool_lifestatus;                       // Lifetime; "unused"; "used" ; "broken"
            ToolDataTable.Columns[ColID_LifeCount].ColumnName = VelriMex_Language.tool_lifecount;
            ToolDataTable.Columns[ColID_LifeMax].ColumnName = VelriMex_Language.tool_lifemax + "max";
            ToolDataTable.Columns[ColID_LifeNotice].ColumnName = VelriMex_Language.tool_lifenotice;
            ToolDataTable.Columns[ColID_HDGW_index].ColumnName = VelriMex_Language.tool_Offset_index;
            ToolDataTable.Columns[ColID_HDGW_value].ColumnName = "Offset val";
            ToolDataTable.Columns[ColID_SpindleSpeed].ColumnName = VelriMex_Language.tool_spindlespeed;
            ToolDataTable.Columns[ColID_FeedRate].ColumnName = VelriMex_Language.tool_feedrate;
            ToolDataTable.Columns[ColID_MillHGeom].ColumnName = "L geom.";
            ToolDataTable.Columns[ColID_MillHWear].ColumnName = "L wear";
            ToolDataTable.Columns[ColID_MillDGeom].ColumnName = "D geom.";
            ToolDataTable.Columns[ColID_MillDWear].ColumnName = "D wear";
            ToolDataTable.Columns[ColID_GeomType].ColumnName = "SolidType";
            ToolDataTable.Columns[ColID_MillrGeom].ColumnName = "r geom.";
            ToolDataTable.Columns[ColID_MillrWear].ColumnName = "r wear";
            ToolDataTable.Columns[ColID_MillShankDiam].ColumnName = "Shank Diam";
            ToolDataTable.Columns[ColID_MillCutLength].ColumnName = "Cut Length";
            ToolDataTable.Columns[ColID_NickName].ColumnName = VelriMex_Language.tool_nickname;
            // Column 28 is the numeric tool number, the sort target behind the tool type header.
            ToolDataTable.Columns.Add("ToolTypeNumberBin", typeof(int));


            // Column 29 is the key CartTblIdx. Its Unique flag makes the table reject a second row
            // with the same key.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            DataColumn dcTblKeyColumn = new DataColumn(TableKeyColName, typeof(Int32));
            dcTblKeyColumn.Unique = true;
            PrimaryKeyColumns[0] = dcTblKeyColumn;
            ToolDataTable.Columns.Add(dcTblKeyColumn);

            // Columns 30 to 35 hold the cartridge and pot ids, the three cell colors read by
            // RefreshColor, and the sort flag for empty places.
            ToolDataTable.Columns.Add("CartridgeID", typeof(uint));
            ToolDataTable.Columns.Add("PotID", typeof(uint));
            ToolDataTable.Columns.Add("LifeStateSimpleColor", typeof(Color));
            ToolDataTable.Columns.Add("ToolInfoColor", typeof(Color));
            ToolDataTable.Columns.Add("ToolWidthColor", typeof(Color));
            ToolDataTable.Columns.Add("NullEmptyCheck", typeof(int));


            // User data columns follow from 36: one text bit field, then up to 19 doubles. Names
            // from ToolGlobal.UserDataNames replace the default names when they are set.
            int iCustomCols = NumbOfCustomCols;
            if (0 < iCustomCols)
            {
                ToolDataTable.Columns.Add(new DataColumn(VelriMex_Language.tool_userdata + " 1", typeof(string)));          // df "UserData 1"     //Data for buton and other....
                if ((ToolGlobal.UserDataNames[0] != null) && (ToolGlobal.UserDataNames[0] != ""))
                    ToolDataTable.Columns[ColID_UserBit].ColumnName = ToolGlobal.UserDataNames[0];
                iCustomCols--;
                for (int i = 0; (i < iCustomCols) && (i < ColID_MillCutLength); i++)
                {
                    ToolDataTable.Columns.Add(new DataColumn(VelriMex_Language.tool_userdata + " " + (i + 2).ToString(), typeof(string)));
                    if ((ToolGlobal.UserDataNames[i + 1] != null) && (ToolGlobal.UserDataNames[i + 1] != ""))
                    {
                        ToolDataTable.Columns[ColID_UserDouble + i].ColumnName = ToolGlobal.UserDataNames[i + 1];
                    }
                }
            }

            int StartOfSpCart;       //Spindle and standby CArtridge
            int Sp_CartridgeTableLength;
            int CartridgeTableLength = 0;

            // Spindle and standby places begin at StartOfSpCart in the cartridge table; normal
            // cartridges fill indexes 1 to StartOfSpCart - 1.
            StartOfSpCart = CartridgeTable.getCartridgeStartOfSpCart();
            CartridgeTableLength = StartOfSpCart - 1;
            // The manual block below gets as many rows as this length.
            Sp_CartridgeTableLength = CartridgeTable.getCartridgeLength((int)CartridgeTable.eCartrdigeIdOfStartSpecPlaces.spindle);    //get length  of pots

            #region "Data ROW fill"
            //-----------------------ROW cycles-----------------

            for (iSrc = 0; iSrc < SpindSbyLength; iSrc++)
            {
                // Spindle and standby rows come first. String columns start empty and int columns
                // at -1; the key column is an int too, so it is overwritten below. Example: with
                // StartOfSpCart 13, iSrc 0 gives key (0 + 13 + 10000) * 100 = 1001300.
                DataRow Drow = ToolDataTable.NewRow();
                object[] RowValues = Drow.ItemArray;

                for (int i = 0; i < RowValues.Length; i++)
                {
                    if (ToolDataTable.Columns[i].DataType == typeof(string))
                    {
                        RowValues[i] = "";

                    }
                }
                for (int i = 0; i < RowValues.Length; i++)
                {
                    if (ToolDataTable.Columns[i].DataType == typeof(int))
                    {
                        RowValues[i] = -1;

                    }
                }
                RowValues[ColID_CartridgeIdxKey] = (iSrc + StartOfSpCart + OffsetOfCartPotIdx) * CuttingEdgeCartPotIdxMultiplier;//ADD fo external to internal cartridge ID

                Drow.ItemArray = RowValues;
                ToolDataTable.Rows.Add(Drow);

            }
            // Marks where the normal cartridge block starts, so its indexes restart at 1.
            int iCartCounter = iSrc;

            // Normal cartridge rows take indexes 1 to CartridgeTableLength, and the first key is
            // (0 + 1 + 10000) * 100 = 1000100. These rows keep DBNull in every other column until
            // GetData fills them.
            for (; iSrc < (CartridgeTableLength + SpindSbyLength); iSrc++)
            {
                DataRow Drow = ToolDataTable.NewRow();
                object[] RowValues = Drow.ItemArray;
                RowValues[ColID_CartridgeIdxKey] = (iSrc - iCartCounter + 1 + OffsetOfCartPotIdx) * CuttingEdgeCartPotIdxMultiplier;       //because start with 10000

                Drow.ItemArray = RowValues;
                ToolDataTable.Rows.Add(Drow);
            }
            // InitTable reads this for the row-header count.
            iNormCartLength = CartridgeTableLength;
            int MenCounter = iSrc;
            // Manual rows get indexes from 10001, so their keys start at (0 + 10000 + 1 + 10000) *
            // 100 = 2000100. That is above the cut value 2000099 that ManualListViewShow uses to
            // split the grids.
            for (; iSrc < CartridgeTableLength + SpindSbyLength + Sp_CartridgeTableLength; iSrc++)
            {
                DataRow Drow = ToolDataTable.NewRow();
                object[] RowValues = Drow.ItemArray;
                RowValues[ColID_CartridgeIdxKey] = (iSrc - MenCounter + StartOfManualCartPotIdx + 1 + OffsetOfCartPotIdx) * CuttingEdgeCartPotIdxMultiplier;

                Drow.ItemArray = RowValues;
                ToolDataTable.Rows.Add(Drow);
            }

            #endregion

        }
        #endregion

        /// <summary>
        /// The Delete key in the main grid runs the delete tool command, including its
        /// confirmation.
        /// </summary>
        private void DataListViewMan_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Delete)
            {
                miDeleteTool_Command();
            }
        }

        /// <summary>
        /// Refreshes both move buttons and decides whether edit and delete make sense: the selected
        /// row must have tool type text that is not empty and does not start with - or +. While the
        /// manual grid is shown, edit only copies the delete item's current state.
        /// </summary>
        private void dataListViewMan_CurrentCellChanged(object sender, EventArgs e)
        {
            BtnManualToCartEnabledRefresh();
            BtnCartToManualEnabledRefresh();
            bool en = false;
            if (dataListViewAll.CurrentRowIndex >= 0)
            {
                string SimpleToolTypeStr = dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_ToolTypeNumberText].Text;
                en = !string.IsNullOrEmpty(SimpleToolTypeStr) && !SimpleToolTypeStr.StartsWith("-") && !SimpleToolTypeStr.StartsWith("+");
            }
            else
            {
                en = false;     //Not necesarry, but ussefull for actual index of items
                miDeleteTool.Enabled = false;
            }

            if (dataListViewManual.Visible)
                miEditData.Enabled = miDeleteTool.Enabled;
            else
                miEditData.Enabled = miDeleteTool.Enabled = en;

            // Softkey labels are redrawn only while this form is active.
            if (softkeyForm != null && Activ)
                softkeyForm.softkey.ChangeText();

        }

        /// <summary>
        /// Enables the cart-to-manual button by the same tool type text test. While the manual grid
        /// is hidden, the button state is left unchanged.
        /// </summary>
        private void BtnCartToManualEnabledRefresh()
        {
            bool en = false;
            if (dataListViewAll.CurrentRowIndex >= 0)
            {
                string SimpleToolTypeStr = dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_ToolTypeNumberText].Text;
                en = !string.IsNullOrEmpty(SimpleToolTypeStr) && !SimpleToolTypeStr.StartsWith("-") && !SimpleToolTypeStr.StartsWith("+");
            }
            else
            {
                en = false;     //Not necesarry, but ussefull for actual index of items
            }

            if (dataListViewManual.Visible)
                BtnCartToManual.Enabled = en;
        }

        /// <summary>
        /// Starts disabled and enables only when both grids have a selection, the manual row id
        /// parses, the main key parses and CheckToolPlace accepts the tool. The decoded cartridge
        /// table index is passed as CheckToolPlace's place argument.
        /// </summary>
        private void BtnManualToCartEnabledRefresh()
        {
            BtnManualToCart.Enabled = false;
            if (dataListViewManual.CurrentRowIndex >= 0 && dataListViewAll.CurrentRowIndex >= 0)
            {
                int rTlId = 0;
                if (int.TryParse(dataListViewManual.Items[dataListViewManual.CurrentRowIndex].SubItems[ColID_ToolRowId].Text, out rTlId))
                {
                    int ActCartPotId = 0;
                    if (int.TryParse(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_CartridgeIdxKey].Text, out ActCartPotId))
                    {
                        int iSubIdx = ActCartPotId % CuttingEdgeCartPotIdxMultiplier;
                        ActCartPotId /= CuttingEdgeCartPotIdxMultiplier;
                        ActCartPotId -= OffsetOfCartPotIdx;
                        int cID = CartridgeTable.getCartridgeRow_CartridgeId(ActCartPotId);
                        int pID = CartridgeTable.getCartridgeRow_PocketId(ActCartPotId);
                        BtnManualToCart.Enabled = CheckToolPlace(cID, ActCartPotId, rTlId);
                    }
                }
            }
        }

        /// <summary>
        /// A manual selection affects only the manual-to-cart button and the softkey labels.
        /// </summary>
        private void DataListViewManual_CurrentCellChanged(object sender, EventArgs e)
        {
            BtnManualToCartEnabledRefresh();

            if (softkeyForm != null && Activ)
                softkeyForm.softkey.ChangeText();

        }
        /// <summary>
        /// Opens an editor for the tool in the selected row, chosen by the current column. While
        /// the lifetime table access protection is set, it shows a message instead.
        /// </summary>
        private void dataListViewMan_DoubleClick(object sender, EventArgs e)
        {
            if (State.NCAccessProtect[(int)AlnoTo.Channel.State._access.AccLGrpLifetimeTable])
            {
                TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc05_TLTAB);
                return;
            }
            try
            {
                int colIndex = dataListViewAll.CurrentColIndex;
                int rowIndex = dataListViewAll.CurrentRowIndex;
                int iToolRowID = -1;
                if (0 <= dataListViewAll.CurrentRowIndex)       //Numeber of index
                {
                    // Empty places have empty text, so Convert throws and the catch ends the
                    // action; a row id of 0 or less returns.
                    iToolRowID = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_ToolRowId].Text));
                }
                if (iToolRowID <= 0)
                {
                    return;
                }
                switch (colIndex)
                {
                    // Column index -1 opens the offset editor for the tool's offset index, or the
                    // single tool editor if no index applies, and does nothing without a softkey
                    // form. A lathe takes the G and W indexes and a mill only H; the 1-based
                    // indexes become 0-based. Example: G 3 and W 0 give 2 and -1, and the missing
                    // second index then takes the first, so both are 2.
                    case -1:
                        if ((softkeyForm != null) && (0 <= iToolRowID) && (iToolRowID < int.MaxValue))
                        {
                            SingleToolEdit SingleEdit = new SingleToolEdit(iToolRowID, this);
                            int hidx = -1;
                            int didx = -1;
                            if (ChTypeLatheAvailable)
                            {
                                hidx = SingleEdit.ToolCompOffsetIndex.GIndex - 1;
                                didx = SingleEdit.ToolCompOffsetIndex.WIndex - 1;
                            }
                            else if (ChTypeMillAvailable)
                            {
                                hidx = SingleEdit.ToolCompOffsetIndex.HIndex - 1;
                                didx = -1;
                            }
                            if (hidx >= 0)
                            {
                                if (didx < 0)
                                    didx = hidx;    // must be ok to open
                                // The last argument is true unless this form's channel is a lathe.
                                FEditToolType ToolEdit = new FEditToolType(ChannelIndex, hidx, didx, !(Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Lathe));

                                ToolEdit.ShowDialog(this);
                                ToolEdit.Dispose();
                            }
                            else
                            {
                                SingleEdit.ShowDialog();
                            }
                            SingleEdit.Dispose();
                        }
                        break;
                    case ColID_ToolTypeNumberText:
                        if ((softkeyForm != null) && (iToolRowID > 0))
                        {
                            SingleToolEdit SingleEdit = new SingleToolEdit(iToolRowID, this);
                            SingleEdit.ShowDialog();
                            SingleEdit.Dispose();
                        }
                        break;
                    // Tool info bits are edited as one byte. A value above 255 makes
                    // Convert.ToByte throw, and the catch ends the action.
                    case ColID_ToolInfo:
                        {
                            BitSelectionForm tif = new BitSelectionForm(Convert.ToByte(ToolTable.getToolRow_Info(iToolRowID)), iToolRowID);
                            tif.ShowDialog();
                            tif.Dispose();
                            this.Focus();
                        }
                        break;
                    case ColID_WidthFigureNo:
                        {
                            SingleEditForm FigureEdit = new SingleEditForm(iToolRowID, this, typeof(EditPanelFigure));
                            FigureEdit.ShowDialog();
                            FigureEdit.Dispose();
                            this.Focus();
                        }
                        break;
                    // The offset editor panel depends on the current channel's type; nothing opens
                    // when the channel is unused or of another type.
                    case ColID_HDGW_index:
                        {
                            SingleEditForm OffsetEdit = null;
                            if (Params.Channel[ChannelIndex].Used && Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Lathe)
                                OffsetEdit = new SingleEditForm(iToolRowID, this, typeof(EditPanelOffsetTurn));
                            else if (Params.Channel[ChannelIndex].Used && Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Mill)
                                OffsetEdit = new SingleEditForm(iToolRowID, this, typeof(EditPanelOffsetIndexMill));
                            if (OffsetEdit != null)
                            {
                                OffsetEdit.ShowDialog();
                                OffsetEdit.Dispose();
                            }
                            this.Focus();
                        }
                        break;
                    case ColID_LifeStateSimple:
                        {
                            SingleEditForm LifeEdit = new SingleEditForm(iToolRowID, this, typeof(EditPanelToolLife));
                            LifeEdit.ShowDialog();
                            LifeEdit.Dispose();
                            this.Focus();
                        }
                        break;
                    // The offset value edit is only for mills and returns when any lathe channel
                    // exists. The 1-based H index is used for both editor indexes, and only when H
                    // and D are both positive.
                    case ColID_HDGW_value:
                        if (ChTypeLatheAvailable)
                        {
                            return;
                        }
                        {
                            CHDGWIndexType hdgwIdx = (CHDGWIndexType)dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_HDGW_index].Text;
                            if (hdgwIdx.HIndex > 0 && hdgwIdx.DIndex > 0)
                            {
                                FEditToolType ToolEdit = new FEditToolType(0, hdgwIdx.HIndex - 1, hdgwIdx.HIndex - 1, true);
                                ToolEdit.ShowDialog(this);
                                ToolEdit.Dispose();
                            }
                            this.Focus();
                        }
                        break;
                }
            }
            catch { }
        }
        /// <summary>
        /// Every 500 ms this updates menu states from edit mode and access protection, re-reads the
        /// rows in view and redraws both grids. Any exception is stored in getDataErrors so that
        /// the next tick still runs.
        /// </summary>
        private void SimpleToolTable_TimerTick(object sender, EventArgs e)
        {
            try
            {
                bool ed = IsEditMode();
                bool op = !State.NCAccessProtect[(int)AlnoTo.Channel.State._access.AccLGrpLifetimeTable];

                // Leaving edit mode or gaining access protection closes the manual view: the check
                // is cleared, and the command handler then hides the grid.
                if (!(ed && op) && miMoveToolView.Checked)
                {
                    miMoveToolView.Checked = false;
                    miMoveToolView_Command();
                }

                // Softkeys are redrawn only when the enable state actually changes.
                if (miMoveToolView.Enabled != (ed && op))
                {
                    miMoveToolView.Enabled = ed && op;
                    if (softkeyForm != null && Activ)
                        softkeyForm.softkey.ChangeText();
                }

                // These four items follow the access state on every tick, so a state set by the
                // cell-change handlers lasts only until the next tick.
                miImport.Enabled = op;
                miAddNewTool.Enabled = op;
                miEditData.Enabled = op;
                miDeleteTool.Enabled = op;

                MeasTimer.Reset();
                MeasTimer.Start();

                // Without a sort only the rows in view are re-read. With a sort, view positions no
                // longer match table row positions, so every row is re-read.
                RefreshRowStart = dataListViewAll.VisibleItemsMin;     //current VisibleRows for refresh
                RefreshRowEnd = dataListViewAll.VisibleItemsMax;
                if (ToolDataSource.Sort != null)
                {
                    RefreshRowStart = 0;           //when is sorted, refresh all Rows, because setting of current rows
                    RefreshRowEnd = dataListViewAll.Items.Count;
                }

                // Passing true also checks the table size against the cartridge tables before the
                // rows are filled.
                RefreshDataTable(RefreshRowStart, RefreshRowEnd, true);

                long t0 = MeasTimer.Elapsed.Ticks / 10;

                // Nothing is redrawn while the cartridge table has no normal places.
                if (CartTableLength > 0)
                {

                    for (int i = RefreshRowStart; (i < RefreshRowEnd) && (i < dataListViewAll.Items.Count); i++)
                    {
                        try
                        {
                            // The loop stops when the binding source holds fewer rows than the
                            // grid, e.g. right after a filter change.
                            if (ToolDataSource.Count <= i)
                                break;
                            RefreshDataListViewRow((DataRowView)(ToolDataSource[i]), dataListViewAll.Items[i]);

                        }
                        catch (Exception dbgEx)
                        {
                            string dbg = dbgEx.Message;
                        }

                    }

                    long t1 = MeasTimer.Elapsed.Ticks / 10;
                    try
                    {
                        // Tells the bound grids that both schema and values may have changed.
                        ToolDataSource.ResetBindings(true);
                    }
                    catch (Exception dbgEx)
                    {
                        string dbg = dbgEx.Message;
                    }
                    long t2 = (MeasTimer.Elapsed.Ticks / 10) - t1;

                    // Manual grid rows are refreshed the same way, and only while that grid is
                    // shown.
                    if (dataListViewManual.Visible)
                    {
                        RefreshRowStart = dataListViewManual.VisibleItemsMin;     //current VisibleRows for refresh
                        RefreshRowEnd = dataListViewManual.VisibleItemsMax;
                        if (ManualToolDataSource.Sort != null)
                        {
                            RefreshRowStart = 0;           //when is sorted, refresh all Rows
                            RefreshRowEnd = dataListViewManual.Items.Count;
                        }

                        RefreshDataTable(RefreshRowStart, RefreshRowEnd, true);

                        for (int i = RefreshRowStart; (i < RefreshRowEnd) && (i < dataListViewManual.Items.Count); i++)
                        {
                            if (ManualToolDataSource.Count <= i)
                                break;
                            RefreshDataListViewRow((DataRowView)(ManualToolDataSource[i]), dataListViewManual.Items[i]);


                        }
                    }


                    long t2a = (MeasTimer.Elapsed.Ticks / 10) - (t1 + t2);
                    try
                    {
                        ManualToolDataSource.ResetBindings(true);
                    }
                    catch (Exception dbgEx)
                    {
                        string dbg = dbgEx.Message;
                    }
                    long t3 = (MeasTimer.Elapsed.Ticks / 10) - (t1 + t2 + t2a);
                    try
                    {
                        dataListViewAll.InvalidateData();
                    }
                    catch (Exception dbgEx)
                    {
                        string dbg = dbgEx.Message;

                    }
                    long t4 = (MeasTimer.Elapsed.Ticks / 10) - (t1 + t2 + t2a + t3);
                    try
                    {
                        if (dataListViewManual.Visible)
                            dataListViewManual.InvalidateData();
                    }
                    catch (Exception dbgEx)
                    {
                        string dbg = dbgEx.Message;

                    }
                    long t5 = (MeasTimer.Elapsed.Ticks / 10);
                }
            }
            catch (Exception ex)
            {
                getDataErrors.Add(ex);
            }

        }
        /// <summary>
        /// Compares the row count with the expected count: cartridge rows, spindle pots plus one
        /// standby, and inserted edge rows. An empty table is left alone.
        /// </summary>
        private void CheckAndResizeTable()
        {
            int sp_pot_count = CartridgeTable.getCartridgeLength((int)CartridgeTable.eCartrdigeIdOfStartSpecPlaces.spindle);
            sp_pot_count++;    // + standby Pot

            // Example: 12 cartridge rows, 2 spindle pots + 1 standby and 2 edge rows give 17.
            int toolDataTableRowLgth = CartTableLength + sp_pot_count + CuttingEdgeAdditionalRows;

            if (ToolDataTable.Rows.Count != toolDataTableRowLgth && ToolDataTable.Rows.Count > 0)
            {
                if (ToolDataTable.Rows.Count < toolDataTableRowLgth)
                {
                    int inc_row = toolDataTableRowLgth - ToolDataTable.Rows.Count;
                    // New rows continue the manual block after the last key. Example: a last key
                    // of 2000300 decodes to 10003, so the next row gets 10004 and key 2000400. If
                    // the last row is a normal cartridge, e.g. 12, the first new row gets 10001
                    // and key 2000100.
                    int smIdx = Convert.ToInt32(ToolDataTable.Rows[ToolDataTable.Rows.Count - 1][ColID_CartridgeIdxKey]);
                    int iSubIdx = smIdx % CuttingEdgeCartPotIdxMultiplier;
                    smIdx /= CuttingEdgeCartPotIdxMultiplier;
                    smIdx -= (OffsetOfCartPotIdx);
                    if (smIdx < OffsetOfCartPotIdx + 1)       //otherwise smIdx is before Manual cartridge (OffsetOfCartPotIdx)
                    {
                        smIdx = OffsetOfCartPotIdx + 1;
                    }
                    else
                    {
                        smIdx++; //increment to add rows at the manual cart end
                    }
                    for (int irb = 0; ToolDataTable.Rows.Count < toolDataTableRowLgth && irb < inc_row; irb++)
                    {
                        DataRow row = ToolDataTable.NewRow();
                        row[ColID_CartridgeIdxKey] = (smIdx + irb + OffsetOfCartPotIdx) * CuttingEdgeCartPotIdxMultiplier;
                        ToolDataTable.Rows.Add(row);
                    }
                }
                else
                {                                   //Decrease/Remove last Rows! 
                    // Removes rows from the end until the count fits, but never goes below
                    // CartTableLength rows.
                    while (ToolDataTable.Rows.Count != toolDataTableRowLgth && ToolDataTable.Rows.Count > CartTableLength)
                    {
                        ToolDataTable.Rows.RemoveAt(ToolDataTable.Rows.Count - 1);
                    }
                }
                // Both grids redraw and recompute their scroll bars after rows change.
                dataListViewAll.InvalidateData();
                dataListViewAll.InvalidateScrollbar(true);
                dataListViewManual.InvalidateData();
                dataListViewManual.InvalidateScrollbar(true);
            }
        }
        /// <summary>
        /// Pending change of one place's used cutting edges: its base key and the edge bit sets
        /// before and after the change.
        /// </summary>
        struct sResizeCuttingEdge
        {
            public int CartPotIdx;
            public TelmeDor.CMath.UIntBits OldUsedCuttignEdges;
            public TelmeDor.CMath.UIntBits NewUsedCuttignEdges;
        }
        /// <summary>
        /// Applies each queued edge change: it removes the place's old sub-edge rows and inserts
        /// one row per new edge after the base row, keeping CuttingEdgeAdditionalRows in step. The
        /// work runs between BeginLoadData and EndLoadData, which suspend notifications, index
        /// upkeep and constraints during the bulk change.
        /// </summary>
        private void ResizeTableByCuttignEdgeChange()
        {
            try
            {
                if (ResizeTableCuttingEdgeList.Count > 0)
                {
                    ToolDataTable.BeginLoadData();
                    foreach (sResizeCuttingEdge ce in ResizeTableCuttingEdgeList)
                    {
                        int CartPotIdx = ce.CartPotIdx;

                        TelmeDor.CMath.UIntBits olBits = ce.OldUsedCuttignEdges;
                        TelmeDor.CMath.UIntBits newBits = ce.NewUsedCuttignEdges;
                        TelmeDor.CMath.UIntBits removeBits = (TelmeDor.CMath.UIntBits)0u;
                        TelmeDor.CMath.UIntBits insertBits = (TelmeDor.CMath.UIntBits)0u;
                        // An empty bit set counts as edge 0 alone, so every place keeps at least
                        // its base row.
                        if (olBits.IntNumber == 0)
                            olBits[0] = true;       //Default if 0
                        if (newBits.IntNumber == 0)
                            newBits[0] = true;       //Default if 0

                        int usedCE = 0;     //used cutting edges counted
                        int noOfEdges = 0;  //number of cutting edges
                        // usedCE ends at the highest old edge, while removeBits and insertBits
                        // collect the edges dropped and added.
                        for (int y = 0; y < NoOfMaxCuttingEdges; y++)
                        {
                            if (olBits[y])
                            {
                                usedCE = y;
                                noOfEdges++;
                            }
                            if (olBits[y] && (!newBits[y]))     //reduce
                            {
                                removeBits[y] = true;
                            }

                            if ((!olBits[y]) && newBits[y])     //incerement
                            {
                                insertBits[y] = true;
                            }
                        }
                        // Gives the upper key bound, highest old edge + 1 added to the base key.
                        // Example: base 1000500 with old edges 0 and 1 gives 1000502, so the
                        // select below takes keys 1000500 and 1000501.
                        usedCE++;
                        usedCE += CartPotIdx;    //CartTblIdx Point to the Index of First Cuttingedge, so add + 1

                        try
                        {
                            DataRow[] ceDataRows = ToolDataTable.Select(CartPotIdx + " <= " + TableKeyColName + " and " + TableKeyColName + " < " + usedCE);

                            if (ceDataRows != null)
                            {
                                int len = ceDataRows.Length;
                            }

                            DataRow currDataRow = null;

                            // Deletes backwards so that earlier row indexes stay valid. The base
                            // row, whose key ends in 0, stays, and every sub-edge row goes.
                            for (int y = ceDataRows.Length - 1; y >= 0; y--)        //delete form end to begin
                            {
                                currDataRow = ceDataRows[y];
                                int currRowIdx = ToolDataTable.Rows.IndexOf(currDataRow);
                                if ((Convert.ToInt32(currDataRow[ColID_CartridgeIdxKey]) % 10) != 0)      //if ist not 0 go to delete
                                {
                                    ToolDataTable.Rows.RemoveAt(currRowIdx);
                                    CuttingEdgeAdditionalRows--;
                                }
                            }

                            // Finds the base row again as the anchor for the inserts.
                            ceDataRows = ToolDataTable.Select(CartPotIdx + " = " + TableKeyColName);
                            if (ceDataRows.Length > 0)
                            {
                                currDataRow = ceDataRows[0];
                            }
                            // Edge 0 is the base row. Each other new edge y gets key base + y and
                            // goes right after the row added before it, so edges stay in order;
                            // for example, new edges 0 and 2 give one row 1000502 after 1000500.
                            // GetData then fills the new row.
                            for (int y = 1; y < NoOfMaxCuttingEdges; y++)
                            {
                                if (newBits[y])
                                {
                                    int currRowIdx = ToolDataTable.Rows.IndexOf(currDataRow);
                                    int currCartridgeIdx = Convert.ToInt32(currDataRow[ColID_CartridgeIdxKey]);
                                    DataRow rowNew = ToolDataTable.NewRow();
                                    rowNew[ColID_CartridgeIdxKey] = CartPotIdx + y;
                                    ToolDataTable.Rows.InsertAt(rowNew, currRowIdx + 1);
                                    currDataRow = rowNew;
                                    CuttingEdgeAdditionalRows++;
                                    GetData(rowNew);     //update values of new row  
                                }
                            }
                        }
                        catch (Exception dbgEx)
                        {
                            string dbg = dbgEx.Message;
                        }
                    }
                    ToolDataTable.EndLoadData();
                    ResizeTableCuttingEdgeList.Clear();
                    dataListViewAll.InvalidateData();
                    dataListViewAll.InvalidateScrollbar(true);
                    dataListViewManual.InvalidateData();
                    dataListViewManual.InvalidateScrollbar(true);
                }
            }
            catch (Exception dbgEx)
            {
                string dbg = dbgEx.Message;
            }
        }
        /// <summary>
        /// Left empty; the grid layout is set in OnResize.
        /// </summary>
        public override void DoResizeControls()
        {
        }
        public override void StoreOriginalSizes()
        {
        }

        /// <summary>
        /// Reapplies this form's colors after the base style.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();

        }
        /// <summary>
        /// Applies display theme colors to both grids and the move buttons within one layout
        /// suspension. The manual grid gets border colors where the main grid gets Azure and White.
        /// </summary>
        private void SetMyFormStyle()
        {
            SuspendLayout();
            dataListViewAll.SetColors(
                Display.ColorActiveCaptionText,
                Display.ColorActiveCaption,
                Display.ColorInactiveBack,
                Display.ColorActiveText,
                Display.ColorActiveBack,
                Display.ColorAlternateBack,
                Display.ColorActiveForm,
                Display.ColorActiveCaptionText,
                Display.ColorActiveCaption,
                Color.Azure,
                Color.White,
                Display.ColorHeaderText,
                Display.ColorHeaderBack,
                Display.ColorAltHeaderBack);

            dataListViewManual.SetColors(
                Display.ColorActiveCaptionText,
                Display.ColorActiveCaption,
                Display.ColorInactiveBack,
                Display.ColorActiveText,
                Display.ColorActiveBack,
                Display.ColorAlternateBack,
                Display.ColorActiveForm,
                Display.ColorActiveCaptionText,
                Display.ColorActiveCaption,
                Display.ColorActiveBorder,
                Display.ColorHeaderBorder,
                Display.ColorHeaderText,
                Display.ColorHeaderBack,
                Display.ColorAltHeaderBack);

            // Arrow bitmaps for the two move buttons.
            BtnCartToManual.ButtonSecondImage = Display.ButtonForward2Bmp;
            BtnCartToManual.ButtonSecondImageTwoPartForDis = true;
            BtnManualToCart.ButtonSecondImage = Display.ButtonBack2Bmp;
            BtnManualToCart.ButtonSecondImageTwoPartForDis = true;
            BtnCartToManual.SetColors(
                Display.ColorSelectedText,
                Display.ColorSelectedBack,
                Display.ColorActiveText,
                Display.ColorActiveBack,
                Display.ColorActiveBorder,
                Display.ColorInactiveText,
                Display.ColorInactiveBack,
                Display.ColorInactiveBorder
            );
            BtnManualToCart.SetColors(
                Display.ColorSelectedText,
                Display.ColorSelectedBack,
                Display.ColorActiveText,
                Display.ColorActiveBack,
                Display.ColorActiveBorder,
                Display.ColorInactiveText,
                Display.ColorInactiveBack,
                Display.ColorInactiveBorder
            );

            ResumeLayout();
        }
        /// <summary>
        /// Writes one edited cell to the tool or edge tables, shows a message for a negative
        /// result, then re-reads and redraws the edited row. Under access protection it returns
        /// before writing and before that refresh.
        /// </summary>
        private void dataListViewMan_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (State.NCAccessProtect[(int)AlnoTo.Channel.State._access.AccLGrpLifetimeTable])
                {
                    TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc05_TLTAB);
                    return;
                }
                uint uiNumber = 0;       //to find wearing tool from RowIndex

                int iToolRowID = -1;      //Row of TollTableRowID   iToolNo = ToolTable.getToolRow_Id(iToolRowID);  //ToolNo 
                int iCartridgePosID = -1;
                if (0 <= dataListViewAll.CurrentRowIndex)       //Numeber of index
                {
                    // Row id from the selected row's text. An empty place throws here, and the
                    // catch shows the sending error.
                    iToolRowID = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_ToolRowId].Text));
                    iCartridgePosID = dataListViewAll.CurrentRowIndex;              //Cartridge cartridge index....
                }
                // Setters return 0 on success or a negative code that is mapped to a message
                // below; cases that write nothing keep 0.
                int err = 0;            // eror for case NickNames.... 
                switch (col)
                {
                    case ColID_ToolTypeNumberText:
                        // The tool number may change only while the info bit with value 1 is
                        // clear; otherwise a message is shown and nothing is written.
                        if ((ToolTable.getToolRow_Info(iToolRowID) & 1) == 0)     //exclusive or logical comparation
                            err = ToolTable.setToolRow_Id(iToolRowID, Convert.ToInt32(value), true);// ToolNo set
                        else
                        {
                            TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_valid_TType_cantmod);
                            err = 0;
                        }
                        break;
                    case ColID_WidthFigureNo:
                        err = ToolTable.setToolRow_Width(iToolRowID, Convert.ToInt32(value), true);
                        break;
                    case ColID_ReplacementToolRowId:
                        err = ToolTable.setToolRow_ReplacementId(iToolRowID, Convert.ToInt32(value), true);
                        break;
                    case ColID_LifeState:
                        // LifeState stores the list id of the chosen entry, not its text.
                        err = ToolTable.setToolRow_LifeState(iToolRowID, id, true);
                        break;
                    case ColID_LifeCount:
                        {
                            // With the CoolingPressure info bit set, the value is entered as time
                            // text and turned into one number. A result of uint.MaxValue means bad
                            // input and gives code -1.
                            if (Convert.ToBoolean(ToolTable.getToolRow_Info(iToolRowID) & (int)CToolInfoType.eToolInfoBit.CoolingPressure))          //LifeCount is time
                            {
                                uiNumber = ToolGlobal.ToTimeUInt(value);//20:20 -> 20*60 + 20
                            }
                            else
                                uiNumber = Convert.ToUInt32(value);
                            if (uiNumber != uint.MaxValue)
                                err = ToolTable.setToolRow_LifeCount(iToolRowID, uiNumber, true);
                            else
                                err = -1;
                        }
                        break;
                    case ColID_LifeMax:
                        {
                            if (Convert.ToBoolean(ToolTable.getToolRow_Info(iToolRowID) & (int)CToolInfoType.eToolInfoBit.CoolingPressure))          //LifeCount is time
                            {
                                uiNumber = ToolGlobal.ToTimeUInt(value);//20:20 -> 20*60 + 20
                            }
                            else
                                uiNumber = Convert.ToUInt32(value);
                            if (uiNumber != uint.MaxValue)
                                err = ToolTable.setToolRow_LifeMax(iToolRowID, uiNumber, true);
                            else
                                err = -1;
                        }
                        break;
                    case ColID_LifeNotice:
                        {
                            if (Convert.ToBoolean(ToolTable.getToolRow_Info(iToolRowID) & (int)CToolInfoType.eToolInfoBit.CoolingPressure))          //LifeCount is time
                            {
                                uiNumber = ToolGlobal.ToTimeUInt(value);//20:20 -> 20*60 + 20
                            }
                            else
                                uiNumber = Convert.ToUInt32(value);
                            if (uiNumber != uint.MaxValue)
                                err = ToolTable.setToolRow_LifeNotice(iToolRowID, uiNumber, true);
                            else
                                err = -1;
                        }
                        break;
                    case ColID_SpindleSpeed:
                        err = ToolTable.setToolRow_SpindleSpeed(iToolRowID, Convert.ToInt32(value), true);
                        break;
                    case ColID_FeedRate:
                        // Both comma and point become the current culture's decimal separator
                        // before parsing, so 1.5 and 1,5 both read as 1.5 in any culture.
                        value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                        value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                        err = ToolTable.setToolRow_FeedRate(iToolRowID, Convert.ToDouble(value), true);
                        break;
                    case ColID_NickName:
                        err = ToolTable.setToolRow_NickName(iToolRowID, value, true);
                        break;
                    case ColID_MillHGeom:
                        {
                            value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            // Edge values are written only with relative edges; otherwise the edit
                            // is cancelled.
                            if (ToolCompRelEnabled)
                            {
                                // The absolute edge id comes from the bound row at the view
                                // position, so it follows the current sort and filter. A missing
                                // id gives -1.
                                object cuttingEdgeTableIndex = ((DataRowView)(ToolDataSource[dataListViewAll.CurrentRowIndex])).Row[ColID_CuttingEdgeAbsId];                 //row Value from DataTable
                                short i_cuttingEdgeTableIndex = -1;
                                if (cuttingEdgeTableIndex != DBNull.Value && cuttingEdgeTableIndex != null)
                                {
                                    i_cuttingEdgeTableIndex = (short)cuttingEdgeTableIndex;
                                }
                                err = EdgeTable.set_DblData(i_cuttingEdgeTableIndex, EdgeTable.eEdgeColID.LGeom, Convert.ToDouble(value));
                            }
                            else
                                e.Cancel = true;
                        }
                        break;
                    case ColID_MillHWear:
                        {
                            value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            if (ToolCompRelEnabled)
                            {
                                object cuttingEdgeTableIndex = ((DataRowView)(ToolDataSource[dataListViewAll.CurrentRowIndex])).Row[ColID_CuttingEdgeAbsId];                 //row Value from DataTable
                                short i_cuttingEdgeTableIndex = -1;
                                if (cuttingEdgeTableIndex != DBNull.Value && cuttingEdgeTableIndex != null)
                                {
                                    i_cuttingEdgeTableIndex = (short)cuttingEdgeTableIndex;
                                }
                                err = EdgeTable.set_DblData(i_cuttingEdgeTableIndex, EdgeTable.eEdgeColID.LWear, Convert.ToDouble(value));
                            }
                            else
                                e.Cancel = true;
                        }
                        break;
                    case ColID_MillDGeom:
                        {
                            value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            if (ToolCompRelEnabled)
                            {
                                object cuttingEdgeTableIndex = ((DataRowView)(ToolDataSource[dataListViewAll.CurrentRowIndex])).Row[ColID_CuttingEdgeAbsId];                 //row Value from DataTable
                                short i_cuttingEdgeTableIndex = -1;
                                if (cuttingEdgeTableIndex != DBNull.Value && cuttingEdgeTableIndex != null)
                                {
                                    i_cuttingEdgeTableIndex = (short)cuttingEdgeTableIndex;
                                }
                                // The entered diameter is halved to a radius, so 10 is stored as
                                // 5.
                                err = EdgeTable.set_DblData(i_cuttingEdgeTableIndex, EdgeTable.eEdgeColID.RGeom, Convert.ToDouble(value) / ToolMeasParDIAval);
                            }
                            else
                                e.Cancel = true;
                        }
                        break;
                    case ColID_MillDWear:
                        {
                            value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            if (ToolCompRelEnabled)
                            {
                                object cuttingEdgeTableIndex = ((DataRowView)(ToolDataSource[dataListViewAll.CurrentRowIndex])).Row[ColID_CuttingEdgeAbsId];                 //row Value from DataTable
                                short i_cuttingEdgeTableIndex = -1;
                                if (cuttingEdgeTableIndex != DBNull.Value && cuttingEdgeTableIndex != null)
                                {
                                    i_cuttingEdgeTableIndex = (short)cuttingEdgeTableIndex;
                                }
                                // Diameter wear is halved like the geometry value.
                                err = EdgeTable.set_DblData(i_cuttingEdgeTableIndex, EdgeTable.eEdgeColID.RWear, Convert.ToDouble(value) / ToolMeasParDIAval);
                            }
                            else
                                e.Cancel = true;
                        }
                        break;
                    case ColID_MillrGeom:
                        {
                            value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            if (ToolCompRelEnabled)
                            {
                                object cuttingEdgeTableIndex = ((DataRowView)(ToolDataSource[dataListViewAll.CurrentRowIndex])).Row[ColID_CuttingEdgeAbsId];                 //row Value from DataTable
                                short i_cuttingEdgeTableIndex = -1;
                                if (cuttingEdgeTableIndex != DBNull.Value && cuttingEdgeTableIndex != null)
                                {
                                    i_cuttingEdgeTableIndex = (short)cuttingEdgeTableIndex;
                                }
                                err = EdgeTable.set_DblData(i_cuttingEdgeTableIndex, EdgeTable.eEdgeColID.rCornGeom, Convert.ToDouble(value));
                            }
                            else
                                e.Cancel = true;
                        }
                        break;
                    case ColID_MillrWear:
                        {
                            value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            if (ToolCompRelEnabled)
                            {
                                object cuttingEdgeTableIndex = ((DataRowView)(ToolDataSource[dataListViewAll.CurrentRowIndex])).Row[ColID_CuttingEdgeAbsId];                 //row Value from DataTable
                                short i_cuttingEdgeTableIndex = -1;
                                if (cuttingEdgeTableIndex != DBNull.Value && cuttingEdgeTableIndex != null)
                                {
                                    i_cuttingEdgeTableIndex = (short)cuttingEdgeTableIndex;
                                }
                                err = EdgeTable.set_DblData(i_cuttingEdgeTableIndex, EdgeTable.eEdgeColID.rCornWear, Convert.ToDouble(value));
                            }
                            else
                                e.Cancel = true;
                        }
                        break;
                    case ColID_GeomType:
                        {
                            if (ToolCompRelEnabled)
                            {
                                // Finds the chosen text in the solid type list and takes its id;
                                // no match leaves type 0.
                                int cmbListCount = dataListViewAll.Columns[ColID_GeomType].ComboList.Count;
                                eToolSolidType new_val = (eToolSolidType)0;
                                for (int i = 0; i < cmbListCount; i++)
                                {
                                    if (dataListViewAll.Columns[ColID_GeomType].ComboList[i].Text == value)
                                    {
                                        new_val = (eToolSolidType)dataListViewAll.Columns[ColID_GeomType].ComboList[i].ID;
                                        break;
                                    }
                                }
                                object cuttingEdgeTableIndex = ((DataRowView)(ToolDataSource[dataListViewAll.CurrentRowIndex])).Row[ColID_CuttingEdgeAbsId];                 //row Value from DataTable
                                short i_cuttingEdgeTableIndex = -1;
                                if (cuttingEdgeTableIndex != DBNull.Value && cuttingEdgeTableIndex != null)
                                {
                                    i_cuttingEdgeTableIndex = (short)cuttingEdgeTableIndex;
                                }
                                err = EdgeTable.set_Type(i_cuttingEdgeTableIndex, (EdgeTable.eToolCuttingEdgeType)((short)new_val));
                            }
                            else
                                e.Cancel = true;
                        }
                        break;
                    case ColID_MillCutLength:
                        {
                            value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            if (ToolCompRelEnabled)
                            {
                                object cuttingEdgeTableIndex = ((DataRowView)(ToolDataSource[dataListViewAll.CurrentRowIndex])).Row[ColID_CuttingEdgeAbsId];                 //row Value from DataTable
                                short i_cuttingEdgeTableIndex = -1;
                                if (cuttingEdgeTableIndex != DBNull.Value && cuttingEdgeTableIndex != null)
                                {
                                    i_cuttingEdgeTableIndex = (short)cuttingEdgeTableIndex;
                                }
                                err = EdgeTable.set_DblData(i_cuttingEdgeTableIndex, EdgeTable.eEdgeColID.CutLength, Convert.ToDouble(value));
                            }
                            else
                                e.Cancel = true;
                        }
                        break;
                    case ColID_MillShankDiam:
                        {
                            value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            if (ToolCompRelEnabled)
                            {
                                object cuttingEdgeTableIndex = ((DataRowView)(ToolDataSource[dataListViewAll.CurrentRowIndex])).Row[ColID_CuttingEdgeAbsId];                 //row Value from DataTable
                                short i_cuttingEdgeTableIndex = -1;
                                if (cuttingEdgeTableIndex != DBNull.Value && cuttingEdgeTableIndex != null)
                                {
                                    i_cuttingEdgeTableIndex = (short)cuttingEdgeTableIndex;
                                }
                                // Shank diameter is stored as a radius, halved like D.
                                err = EdgeTable.set_DblData(i_cuttingEdgeTableIndex, EdgeTable.eEdgeColID.ShankRadius, Convert.ToDouble(value) / ToolMeasParDIAval);
                            }
                            else
                                e.Cancel = true;
                        }
                        break;
                    case ColID_UserBit:
                        {
                            // User bit text is parsed as binary, and uint.MaxValue marks bad
                            // input.
                            uint binValue = ToolGlobal.BINString_ToBin(value);
                            if (uint.MaxValue == binValue)
                                err = -1;
                            else
                                err = ToolTable.setToolRow_UserBit(iToolRowID, (int)binValue, true);
                        }
                        break;
                    default:
                        // Remaining columns are user doubles: column 37 is index 0, so column 39
                        // writes index 2. Indexes outside 0 to 18 cancel the edit.
                        value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                        value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                        col -= ColID_UserDouble;
                        if ((0 <= col) && (col <= ColID_MillShankDiam))
                        {
                            err = ToolTable.setToolRow_UserDouble(iToolRowID, col, Convert.ToDouble(value), true);
                        }
                        else
                            e.Cancel = true;
                        break;
                }


                // Maps codes to messages: -1 out of range, -2 lock error, -3 write protection, -4
                // memory error, and below -100 a lock error with the code shown positive, e.g.
                // -105 as [105].
                if (err == -1)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_outofrange);
                }
                else if (err == -2)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_mutex_err);
                }
                else if (err == -3)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_writeprotect);
                }
                else if (err == -4)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_mem_err);
                }
                else if (err < -100)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_mutex_err + " [" + (err * (-1)).ToString() + "]");
                }


            }
            catch
            {
                TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_sendingerror);
            }
            // Re-reads and redraws the edited row, so the cell shows the stored value, which may
            // differ from what was typed.
            if (ToolDataSource.Count > row)
            {
                RefreshDataTable(row, row + 1, false);
                RefreshDataListViewRow((DataRowView)(ToolDataSource[row]), dataListViewAll.Items[row]);
            }
            dataListViewAll.InvalidateScrollbar(true);
        }
        /// <summary>
        /// The mouse wheel scrolls the main grid.
        /// </summary>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            dataListViewAll.ScrollWheel(Clicks, Delta);
            base.MouseWheelEvent(e, Clicks, Delta);
        }
        /// <summary>
        /// Frees the dialogs, fonts and picture map before the base cleanup. Each field is set to
        /// null, so a repeated call disposes nothing twice.
        /// </summary>
        protected override void DisposeAll()
        {
            if (od != null) od.Dispose();
            od = null;
            if (sd != null) sd.Dispose();
            sd = null;
            if (VELRETORFontFamily != null) VELRETORFontFamily.Dispose();
            VELRETORFontFamily = null;
            if (VELRETORFont != null) VELRETORFont.Dispose();
            VELRETORFont = null;

            if (ToolImageIndexList != null) ToolImageIndexList.Clear();
            ToolImageIndexList = null;

            base.DisposeAll();
        }
        /// <summary>
        /// Order matters: columns and table come first, then data, then stored widths and
        /// visibility, which need the columns, then layout; PLC reads start last.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            InitTable();
            RefreshTable();
            // Clears any main sort; the handler acts only while the manual grid is visible.
            DataListViewAll_EventClickOnColumn(null, -1);
            base.OnLoad(e);
            ColWidthsGet();
            ColVisibleGet();
            OnResize(new EventArgs());
            DataRefreshEnabled = true;
        }

        /// <summary>
        /// Closes the total life window after detaching it from this form's menu, then saves column
        /// widths and stops the PLC reads.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (TotalLife != null)
            {
                if (!TotalLife.DisposedForm)
                {
                    TotalLife.skeyAllMenu.ParentMenu = null;
                    TotalLife.CloseReally = true;
                    TotalLife.Close();
                }
            }
            ColWidthsSet();
            base.OnClosed(e);
            DataRefreshEnabled = false;
        }
        /// <summary>
        /// With the manual grid shown, the client width is split: each grid gets (width - 60) / 2,
        /// and the buttons, 50 x 25 each, sit in the 60 px gap one above the other, 10 px apart
        /// near the middle. Example: width 1000 puts the grids at 0 and 530, each 470 wide, with
        /// the buttons at x 475. Otherwise the main grid fills the client area.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (dataListViewAll != null && dataListViewManual != null)
            {
                if (dataListViewManual.Visible)
                {                                        //stay on resize: 1..On dataListViewAll or 2..On gridManual
                    dataListViewAll.Bounds = new Rectangle(0, 1, (ClientPanel.Width - CenterButtonsPanelSize) / 2, ClientSizeMain.Height);
                    dataListViewManual.Bounds = new Rectangle(dataListViewAll.Width + CenterButtonsPanelSize, 1, dataListViewAll.Width, ClientSizeMain.Height);
                    BtnCartToManual.Bounds = new Rectangle(dataListViewAll.Width + 5, (ClientRectangle.Height - 60) / 2,
                        50, 25);
                    BtnManualToCart.Bounds = new Rectangle(dataListViewAll.Width + 5, BtnCartToManual.Location.Y +
                        BtnCartToManual.Height + 10, 50, 25);
                }
                else
                {
                    dataListViewAll.Bounds = new Rectangle(0, 0, ClientSizeMain.Width, ClientSizeMain.Height);
                }
            }
        }
        /// <summary>
        /// Called back by the selection form after a change; it re-reads and redraws only the
        /// current row.
        /// </summary>
        private void listform_refreshRowevent()
        {
            if (0 <= dataListViewAll.CurrentRowIndex && ToolDataSource.Count > dataListViewAll.CurrentRowIndex)
            {
                RefreshDataTable(dataListViewAll.CurrentRowIndex, dataListViewAll.CurrentRowIndex + 1, false);
                RefreshDataListViewRow((DataRowView)(ToolDataSource[dataListViewAll.CurrentRowIndex]), dataListViewAll.Items[dataListViewAll.CurrentRowIndex]);
            }
            dataListViewAll.InvalidateData();
        }
        /// <summary>
        /// Re-reads table rows from iStartIndex up to, not including, iNumbOfItems; the second
        /// argument is an end index, so callers pass row and row + 1 for one row. Both sorts are
        /// lifted while values are written, so rows do not move in the views during the loop, and
        /// are restored at the end. Queued cutting-edge changes are applied on every call.
        /// </summary>
        private void RefreshDataTable(int iStartIndex, int iNumbOfItems, bool CheckRtTabeSize)
        {

            string bufSort = ToolDataSource.Sort;
            string bufManSort = ManualToolDataSource.Sort;
            ToolDataSource.Sort = null;
            ManualToolDataSource.Sort = null;
            if (CheckRtTabeSize)
                CheckAndResizeTable();
            // Rows are read only when normal cartridges exist.
            if (0 < CartTableLength)
            {
                for (int i = iStartIndex; i < ToolDataTable.Rows.Count && i < iNumbOfItems; i++)
                {
                    GetData(i);
                }
            }
            ResizeTableByCuttignEdgeChange();
            ToolDataSource.Sort = bufSort;
            ManualToolDataSource.Sort = bufManSort;
        }
        /// <summary>
        /// Refresh Table from getData properties
        /// </summary>
        public void RefreshTable()
        {
            // Re-reads every row with a size check, rebinds both sources and redraws every row
            // header.
            RefreshDataTable(0, ToolDataTable.Rows.Count, true);
            ToolDataSource.ResetBindings(true);
            ManualToolDataSource.ResetBindings(true);
            for (int i = 0; i < dataListViewAll.Items.Count; i++)
            {
                if (ToolDataSource.Count > i)
                    RefreshDataListViewRow((DataRowView)(ToolDataSource[i]), dataListViewAll.Items[i]);

            }
            if (dataListViewManual.Visible)
            {
                for (int i = 0; i < dataListViewManual.Items.Count; i++)
                {
                    if (ManualToolDataSource.Count > i)
                        RefreshDataListViewRow((DataRowView)(ManualToolDataSource[i]), dataListViewManual.Items[i]);

                }
                dataListViewManual.InvalidateData();
                dataListViewManual.InvalidateScrollbar(true);
            }

            dataListViewAll.InvalidateData();
            // Draws a border under the last row of each cartridge while the main grid is unsorted;
            // e.g. cartridge ids 1, 1, 2 put a border under row 1. Rows whose cartridge id text
            // does not parse are skipped.
            uint LastCartIdx = 0;
            for (int i = 0; i < dataListViewAll.Items.Count; i++) //for add row border
            {

                dataListViewAll.Items[i].DrawRowBorder = false;
                uint currCartIdx = uint.MaxValue;
                if (uint.TryParse(dataListViewAll.Items[i].SubItems[ColID_CartridgeID].Text, out currCartIdx))
                {
                    if (ToolDataSource.Sort == null)
                    {
                        if (i > 0 && LastCartIdx != currCartIdx)
                        {
                            dataListViewAll.Items[i - 1].DrawRowBorder = true;
                        }
                    }
                    LastCartIdx = currCartIdx;
                }

            }
            dataListViewAll.InvalidateScrollbar(true);
        }

        /// <summary>
        /// Fills one row by its position in the table, not its position in a view.
        /// </summary>
        private void GetData(int iDataTableIndex)
        {

            DataRow Drow = ToolDataTable.Rows[iDataTableIndex];
            GetData(Drow);


        }

        /// <summary>
        /// Fills one row from the kernel: the cartridge place that its key names ((index + OffsetOfCartPotIdx) * CuttingEdgeCartPotIdxMultiplier)
        /// and the tool that stands there. The cutting-edge columns are left as they are.
        /// </summary>
        private void GetData(DataRow iRow)
        {
            // Rows without a key are skipped, and a negative return from get_AllToolData leaves
            // the row as it was.
            if (iRow[ColID_CartridgeIdxKey] == DBNull.Value)
                return;
            int key = Convert.ToInt32(iRow[ColID_CartridgeIdxKey]);
            CartridgeTable.sCartTransfer cart = new CartridgeTable.sCartTransfer();
            ToolTable.sRowTransfer tool = new ToolTable.sRowTransfer();
            byte wLeft = 0, wRight = 0;
            int ret = CartridgeTable.get_AllToolData(key / CuttingEdgeCartPotIdxMultiplier - OffsetOfCartPotIdx, ref cart, ref tool, ref wLeft, ref wRight, true);
            if (ret < 0)
                return;
            iRow[ColID_CartridgeID] = (uint)cart.CartId;
            iRow[ColID_PotID] = (uint)cart.PotId;
            iRow[ColID_ActCartridgePotId] = cart.CartId + " / " + cart.PotId;
            // A place counts as used when it holds a tool number or has the NoMeasuring bit. The
            // sort flag then puts used places (0) before empty ones (1).
            bool used = tool.Id > 0 || (tool.Info & (int)CToolInfoType.eToolInfoBit.NoMeasuring) != 0;
            iRow[ColID_NullEmptyCheckForSort] = used ? 0 : 1;
            iRow[ColID_ToolRowId] = cart.RowId;
            // For an empty place only the two texts and the numeric tool number are cleared; the
            // other tool columns keep what they held.
            if (!used)
            {
                iRow[ColID_ToolTypeNumberText] = iRow[ColID_NickName] = "";
                iRow[ColID_ToolTypeNumber] = DBNull.Value;
                return;
            }
            iRow[ColID_ToolTypeNumberText] = tool.Id.ToString();
            iRow[ColID_ToolTypeNumber] = tool.Id;
            iRow[ColID_NickName] = tool.NickName ?? "";
            iRow[ColID_ToolInfo] = (CToolInfoType)tool.Info;
            iRow[ColID_WidthFigureNo] = tool.Width.ToString();
            // With the count type bit set, life values are shown as time text rather than plain
            // numbers.
            bool time = (tool.Info & ToolGlobal.counttype) != 0;
            iRow[ColID_LifeState] = tool.LifeState.ToString();
            iRow[ColID_LifeCount] = time ? ToolGlobal.ToTimeString(tool.LifeCount) : tool.LifeCount.ToString();
            iRow[ColID_LifeMax] = time ? ToolGlobal.ToTimeString(tool.LifeMax) : tool.LifeMax.ToString();
            iRow[ColID_LifeNotice] = time ? ToolGlobal.ToTimeString(tool.LifeNotice) : tool.LifeNotice.ToString();
            // Short life text has the form count / max, e.g. 12 / 50, and expired or broken tools
            // get a red cell.
            iRow[ColID_LifeStateSimple] = iRow[ColID_LifeCount] + " / " + iRow[ColID_LifeMax];
            iRow[ColID_LifeStateSimpleColor] = tool.LifeState == (byte)ToolTable.eLifeSt.LifeExpired || tool.LifeState == (byte)ToolTable.eLifeSt.ToolBreakage ? Color.Red : Color.Empty;
            iRow[ColID_SpindleSpeed] = tool.SpindleSpeed;
            iRow[ColID_FeedRate] = tool.FeedRate;
            if (ColID_UserBit < ToolDataTable.Columns.Count)
                iRow[ColID_UserBit] = ToolGlobal.Bin_ToString((uint)tool.UserBit);
            // User doubles are written with a point as separator, however the culture formats
            // them.
            for (int i = 0; ColID_UserDouble + i < ToolDataTable.Columns.Count && tool.UserDouble != null && i < tool.UserDouble.Length; i++)
                iRow[ColID_UserDouble + i] = tool.UserDouble[i].ToString().Replace(",", ".");
        }

        /// <summary>
        /// Updates the grid item from its bound row: header text, tool picture and cell colors.
        /// </summary>
        private void RefreshDataListViewRow(DataRowView iDataRowView, DataListViewItem iDataListViewItem)
        {

            if (iDataRowView.Row[ColID_ActCartridgePotId] != DBNull.Value && iDataRowView.Row[ColID_ActCartridgePotId] != null)
            {
                string CartridgePotStr = (string)iDataRowView.Row[ColID_ActCartridgePotId];
                if (iDataRowView.Row[ColID_CartridgeID] != DBNull.Value && iDataRowView.Row[ColID_PotID] != DBNull.Value)
                {
                    uint CartID = (uint)iDataRowView.Row[ColID_CartridgeID];
                    uint PotID = (uint)iDataRowView.Row[ColID_PotID];
                    // For cartridges 1 to 4, the pot under the current PLC rotor position is
                    // marked, e.g. ► 2 / 7 ◄.
                    if (CartID >= 1 && CartID <= 4)
                    {
                        if (MagazinRotorPos[CartID - 1] == PotID)
                        {
                            CartridgePotStr = "► " + CartridgePotStr + " ◄";
                        }
                    }
                }
                iDataListViewItem.Text = CartridgePotStr;
            }
            else
            {
                iDataListViewItem.Text = "";
            }
            // The picture follows the solid type, and a row without a type shows none (-1).
            if (iDataRowView.Row[ColID_GeomType] != DBNull.Value && iDataRowView.Row[ColID_GeomType] != null)
                iDataListViewItem.ImageIndex = GetToolTypeImageIndex((eToolSolidType)iDataRowView.Row[ColID_GeomType]);
            else
                iDataListViewItem.ImageIndex = -1;
            RefreshColor(iDataRowView, iDataListViewItem);
        }
        /// <summary>
        /// Looks up the picture index for a solid type, returning -1 when the map is empty or lacks
        /// the type.
        /// </summary>
        private int GetToolTypeImageIndex(eToolSolidType actType)
        {
            int ret = -1;
            if (ToolImageIndexList != null && ToolImageIndexList.Count > 0)
            {
                int idx = ToolImageIndexList.IndexOfKey(actType);
                if (idx > -1)
                {
                    ret = ToolImageIndexList.Values[idx];
                }
            }
            return ret;
        }

        /// <summary>
        /// Copies the three stored colors to their cells; a missing color resets the cell to
        /// Color.Empty.
        /// </summary>
        private void RefreshColor(DataRowView iDataRowView, DataListViewItem iDataListViewItem)
        {
            Color col = Color.Empty;
            if (iDataRowView.Row[ColID_ToolInfoColor] != null && iDataRowView.Row[ColID_ToolInfoColor] != DBNull.Value)
                col = (Color)iDataRowView.Row[ColID_ToolInfoColor];
            iDataListViewItem.SubItems[ColID_ToolInfo].BackColor = col;
            col = Color.Empty;
            if (iDataRowView.Row[ColID_LifeStateSimpleColor] != null && iDataRowView.Row[ColID_LifeStateSimpleColor] != DBNull.Value)
                col = (Color)iDataRowView.Row[ColID_LifeStateSimpleColor];
            iDataListViewItem.SubItems[ColID_LifeStateSimple].BackColor = col;
            col = Color.Empty;
            if (iDataRowView.Row[ColID_ToolWidthColor] != null && iDataRowView.Row[ColID_ToolWidthColor] != DBNull.Value)
                col = (Color)iDataRowView.Row[ColID_ToolWidthColor];
            iDataListViewItem.SubItems[ColID_WidthFigureNo].BackColor = col;
        }

        /// <summary>
        /// Returns true when the tool may go to the place. The row must hold a tool number, and
        /// cartridge ids above 9 accept any tool. Otherwise the cartridge table must answer 1 for
        /// the tool's oversize, which is the width when the info bit with value 4 is set and 0
        /// otherwise.
        /// </summary>
        private bool CheckToolPlace(int iCartID, int iPotID, int iToolRowID)
        {
            int iToolNo = ToolTable.getToolRow_Id(iToolRowID);
            if (iToolNo > 0)
            {
                if (iCartID > 9)
                    return true;
                int iOSize = ToolTable.getToolRow_Width(iToolRowID);
                if ((ToolTable.getToolRow_Info(iToolRowID) & 4) == 0)       //Info bit 2 (no Oversize)
                {
                    iOSize = 0;
                }
                if (CartridgeTable.getCartridgeRow_OSizePlace(iCartID, iPotID, iOSize) == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Imports a CSV file after a Yes/No question whose default is No; filter 2 selects the
        /// comma variant. The timer is stopped while the import dialog runs, then the table is
        /// refreshed and a message with the result is logged.
        /// </summary>
        private void miImport_Command()
        {
            if (State.NCAccessProtect[(int)AlnoTo.Channel.State._access.AccLGrpLifetimeTable])      //Danger of Cursor problems....!!!!!!
            {                                                                                                               //No Import and Export if cursor (on Grid) would Changed or Deleted.
                TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc05_TLTAB);
                return;
            }
            if (od.ShowDialog() == DialogResult.OK)
            {
                if (TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextImportThisFile + "\r\n" + od.FileName, miImport.Text.Replace("!", ""), TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Question, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) == TelmeDor.VELRETORDialogResult.Yes)
                {
                    string fn = od.FileName;
                    bool s = false;
                    if (od.FilterIndex == 1)
                    {
                        s = false;
                    }
                    else if (od.FilterIndex == 2)
                    {
                        s = true;
                    }
                    TimerEnabled = false;
                    int mError = 11;
                    CSV_ExportImport CSV_FormIm = new CSV_ExportImport(false, fn, s);
                    CSV_FormIm.softkeyForm = softkeyForm;
                    CSV_FormIm.Location = new System.Drawing.Point(this.Location.X + (this.Width - CSV_FormIm.Width) / 2, this.Location.Y + (this.Height - CSV_FormIm.Height) / 2);
                    CSV_FormIm.ShowDialog();
                    RefreshTable();
                    CMessages.SetMsgFromCSharp(0, 9, 124, mError, 0, 0, System.Convert.ToDouble(0), CSV_FormIm.GetResultData + " " + miImport.Text.Replace("!", "") + " <- '" + fn + "'");
                    CSV_FormIm.Dispose();
                    TimerEnabled = true;
                }
            }
        }
        /// <summary>
        /// Exports to CSV. Overwriting an existing file is refused while local disk writes are
        /// protected, and a negative export result shows a warning and logs code 10 instead of 11.
        /// </summary>
        private void miExport_Command()
        {
            if (sd.ShowDialog() == DialogResult.OK)
            {
                string fn = sd.FileName;
                if (File.Exists(fn) && State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.DiskLocalWrite])
                {
                    TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);     //test for owerwrite
                    return;
                }
                bool s = false;
                if (sd.FilterIndex == 1)
                {
                    s = false;
                }
                else if (sd.FilterIndex == 2)
                {
                    s = true;
                }
                int mError = 11;
                if (ToolGlobal.ToolCSVExport(fn, s, false) < 0)
                {
                    VELRETORMessageBox.Show(this, VelriMex_Language.warning_export_error);
                    mError = 10;
                }
                CMessages.SetMsgFromCSharp(0, 9, 124, mError, 0, 0, System.Convert.ToDouble(0), miExport.Text.Replace("!", "") + " -> '" + fn + "'");
            }

        }
        /// <summary>
        /// Shows or hides the manual grid according to the check state, then recomputes menu and
        /// button states.
        /// </summary>
        private void miMoveToolView_Command()
        {
            if (miMoveToolView.Checked)
            {
                ManualListViewShow();
            }
            else
            {
                ManualListViewHide();
            }
            dataListViewMan_CurrentCellChanged(null, new EventArgs());
        }
        /// <summary>
        /// Adds the manual grid and splits rows by key: the main grid keeps keys below 2000099 and
        /// the manual grid those above, which are the places from index 10001 on. Add, delete and
        /// edit are disabled while both grids show.
        /// </summary>
        private void ManualListViewShow()
        {
            ClientPanel.Controls.Add(dataListViewManual);

            int cutIdx = (StartOfManualCartPotIdx + 1 + OffsetOfCartPotIdx) * CuttingEdgeCartPotIdxMultiplier - 1;
            ToolDataSource.Filter = "CartTblIdx < " + cutIdx;                           //last possible idx in normal tool table
            ManualToolDataSource.Filter = "CartTblIdx > " + cutIdx;

            dataListViewManual.Visible = true;
            dataListViewAll.CaptionVisible = true;
            dataListViewManual.CaptionVisible = true;
            DataListViewManual_EventClickOnColumn(null, SortedColID);
            RefreshTable();

            OnResize(new EventArgs());
            ClientPanel.Controls.Add(BtnCartToManual);
            ClientPanel.Controls.Add(BtnManualToCart);

            miAddNewTool.Enabled = false;
            miDeleteTool.Enabled = false;
            miEditData.Enabled = false;
        }
        /// <summary>
        /// Reverses ManualListViewShow: it clears sorts, markers and the main filter, removes the
        /// grid and the buttons, and enables Add again. The manual source keeps its filter while
        /// hidden.
        /// </summary>
        private void ManualListViewHide()
        {
            dataListViewManual.Visible = false;
            dataListViewAll.CaptionVisible = false;
            ToolDataSource.Sort = null;
            ManualToolDataSource.Sort = null;
            ResetSortSignTbl();
            ResetSortSignManualTbl();
            SortedColID = -1;
            ClientPanel.Controls.Remove(dataListViewManual);
            ClientPanel.Controls.Remove(BtnCartToManual);
            ClientPanel.Controls.Remove(BtnManualToCart);

            ToolDataSource.Filter = null;

            OnResize(new EventArgs());
            RefreshTable();

            miAddNewTool.Enabled = true;
        }
        /// <summary>
        /// Opens the tool selection form for the selected place. The lifetime table must not be
        /// access protected, and every used channel must be in edit mode unless the PLC allows
        /// table edits.
        /// </summary>
        private void miChangeTool_Command()
        {
            try
            {
                if (State.NCAccessProtect[(int)AlnoTo.Channel.State._access.AccLGrpLifetimeTable])
                {
                    TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc05_TLTAB);
                    return;
                }
                if (Params.NumbOfUsedChannels > 0)
                {
                    for (int l = 0; l < Config.NumberOfChannels; l++)
                    {
                        // A single used channel outside edit mode blocks the change unless
                        // PLC_ToolTableEditEnable is set.
                        if (Params.Channel[l].Used && AlnoTo.Channel.State.ChMemState[l].Edit != 1 && !State.RtStatus.PLC_ToolTableEditEnable)
                        {
                            TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.warning_just_edit_mode);
                            return;
                        }
                    }
                }
                int iCartTableIdx = -1;
                if (0 <= dataListViewAll.CurrentRowIndex)
                {
                    // The key is read through the binding source, so it follows sorting, and is
                    // decoded to the cartridge table index.
                    iCartTableIdx = Convert.ToInt32(((DataRowView)ToolDataSource[dataListViewAll.CurrentRowIndex])[ColID_CartridgeIdxKey]);
                    int iSubIdx = iCartTableIdx % CuttingEdgeCartPotIdxMultiplier;
                    iCartTableIdx /= CuttingEdgeCartPotIdxMultiplier;
                    iCartTableIdx -= OffsetOfCartPotIdx;
                }
                if (iCartTableIdx >= 0)
                {
                    NCT_SelectionForm NTS = new NCT_SelectionForm(iCartTableIdx, CartridgeTable.getCartridgeRow_CartridgeId(iCartTableIdx), CartridgeTable.getCartridgeRow_PocketId(iCartTableIdx));
                    NTS.refreshRowevent += listform_refreshRowevent;
                    NTS.ShowDialog();
                    NTS.Dispose();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Opens the single tool editor for the selected row's tool row id; a row id of 0 also
        /// passes the check here.
        /// </summary>
        private void miEditData_Command()
        {
            try
            {
                if (State.NCAccessProtect[(int)AlnoTo.Channel.State._access.AccLGrpLifetimeTable])      //SimpleTool: MAIN
                {
                    TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc05_TLTAB);
                    return;
                }
                int iToolRowID = -1;
                if (0 <= dataListViewAll.CurrentRowIndex)
                {
                    iToolRowID = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_ToolRowId].Text));
                }
                if (softkeyForm != null && (0 <= iToolRowID) && (iToolRowID < int.MaxValue))
                {
                    SingleToolEdit SingleEdit = new SingleToolEdit(iToolRowID, this);
                    SingleEdit.ShowDialog();
                    SingleEdit.Dispose();
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Adds a tool at the selected place: it checks that the place is free, takes the first
        /// free tool row, clears it and opens the editor. After OK it saves, puts the new row into
        /// the place if the place is still empty, and selects that row.
        /// </summary>
        private void miAddNewTool_Command()
        {
            if (State.NCAccessProtect[(int)AlnoTo.Channel.State._access.AccLGrpLifetimeTable])
            {
                TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc05_TLTAB);
                return;
            }
            ToolTable.sRowTransfer ToolT = new ToolTable.sRowTransfer();
            CartridgeTable.sCartTransfer CartT = new CartridgeTable.sCartTransfer();
            int iToolRowID = -1;
            int iActRowID = -1;
            int CartId = -1;
            int PotId = -1;
            if (dataListViewAll.CurrentRowIndex >= 0)
            {
                // Decodes the place into cartridge table index, cartridge id and pot id.
                if (int.TryParse(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_CartridgeIdxKey].Text, out iActRowID))
                {
                    int iSubIdx = iActRowID % CuttingEdgeCartPotIdxMultiplier;
                    iActRowID /= CuttingEdgeCartPotIdxMultiplier;
                    iActRowID -= OffsetOfCartPotIdx;
                    CartId = CartridgeTable.getCartridgeRow_CartridgeId(iActRowID);
                    PotId = CartridgeTable.getCartridgeRow_PocketId(iActRowID);
                }
                {
                    DataRowView iDataRowView = (DataRowView)(ToolDataSource[dataListViewAll.CurrentRowIndex]);
                    int dataRowViewToolNo = (int)(iDataRowView[ColID_ToolRowId]);
                    // A mismatch between the bound row and the grid item is only reported, and the
                    // add goes on.
                    if (dataRowViewToolNo.ToString() != dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_ToolRowId].Text)
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, "Internal (selected item) error", VelriMex_Language.simpletool_miAddTool);
                    }
                    byte bt1 = 255;
                    byte bt2 = 255;
                    int ctId = (int)(iDataRowView[ColID_CartridgeIdxKey]);
                    int subIdx = ctId % CuttingEdgeCartPotIdxMultiplier;
                    int ctRet = CartridgeTable.get_AllToolData(ctId / CuttingEdgeCartPotIdxMultiplier - OffsetOfCartPotIdx, ref CartT, ref ToolT, ref bt1, ref bt2, true);
                    // With return 2, places in cartridges 1 to 8 are checked, and a used place or
                    // a nonzero ToolOverlap refuses the add. Any other return is accepted only for
                    // a row with tool row id 0 and return -2.
                    if (ctRet == 2)  //bezieht sich auf get_AllToolData
                    {
                        if (CartId > 0 && CartId < 9)     //more then 1 only[1-8]
                        {
                            if (ToolT.Id > 0 || (ToolT.Info & (int)CToolInfoType.eToolInfoBit.NoMeasuring) != 0)
                            {
                                TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.simpletool_msg_potfull_chooseanother, VelriMex_Language.simpletool_miAddTool);
                                return;
                            }
                            if (CartT.ToolOverlap != 0)
                            {
                                TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.simpletool_msg_potfull_chooseanother, VelriMex_Language.simpletool_miAddTool);
                                return;
                            }
                        }
                    }
                    else if (dataRowViewToolNo != 0 || ctRet != -2)
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, "GetAllData error", VelriMex_Language.simpletool_miAddTool);
                        return;
                    }
                }
            }
            else
            {
                TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.simpletool_msg_potselect, VelriMex_Language.simpletool_miAddTool);
                return;
            }
            // A free tool row has number 0, a clear NoMeasuring bit and no cartridge or pot. The
            // search starts at row 1, so row 0 is never taken.
            for (int i = 1; i < NumbOfMaxTools; i++)
            {
                ToolTable.getToolRow_AllData(i, ref ToolT);
                if (ToolT.Id == 0 && (ToolT.Info & (int)CToolInfoType.eToolInfoBit.NoMeasuring) == 0 && ToolT.CartridgeId == 0 && ToolT.PotId == 0)
                {                 //NEW ID = 0 & Free bit & NoCart & NoPot =>  free place
                    iToolRowID = i;
                    break;
                }
            }
            if (iToolRowID == -1)          //ToolTable is Full
            {
                TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.simpletool_msg_ToolTableFull1 + "\r\n" + VelriMex_Language.simpletool_msg_ToolTableFull2, VelriMex_Language.simpletool_miAddTool);
                return;
            }

            ToolTable.setToolRow_ClearAllData(iToolRowID, true);            //Set All Data to Null value
            SingleToolEdit tsedt;
            // The editor gets cartridge and pot when the place decoded to a cartridge id of 1 or
            // more.
            if (CartId >= 1 && PotId >= 0)
                tsedt = new SingleToolEdit(iToolRowID, CartId, PotId, this);
            else
                tsedt = new SingleToolEdit(iToolRowID, this);
            if (tsedt.ShowDialog() == DialogResult.OK)
            {
                Init.setToolTblSave();       //Save changes in NoVolatiley
                Init.clrToolTblSave();       //Save changes in NoVolatiley
                RefreshTable();
                // The new tool goes into the place only if the place is still empty after the
                // editor closes.
                if (CartridgeTable.getCartridgeRow_ToolRowId(iActRowID) == 0)
                {
                    CartridgeTable.setCartridgeRow_ToolRowId(iActRowID, iToolRowID, true);
                    RefreshTable();
                }
                // Finds the new tool's row by its row id text, then scrolls to it and selects it;
                // rows whose text does not parse are skipped.
                for (int iIdx = 0; iIdx < ToolDataSource.List.Count; iIdx++)
                {
                    string strIdx = dataListViewAll.Items[iIdx].SubItems[ColID_ToolRowId].Text;
                    if (strIdx != null)
                    {
                        try
                        {
                            if (strIdx.Length > 0 && Convert.ToInt32(strIdx) == iToolRowID)
                            {
                                dataListViewAll.ScrollAuto(iIdx, false);
                                dataListViewAll.CurrentRowIndex = iIdx;
                                break;
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
            tsedt.Dispose();
        }
        /// <summary>
        /// Deletes the selected tool after a question that names the tool, its nickname and its
        /// place.
        /// </summary>
        private void miDeleteTool_Command()
        {
            try
            {
                if (State.NCAccessProtect[(int)AlnoTo.Channel.State._access.AccLGrpLifetimeTable])
                {
                    TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc05_TLTAB);
                    return;
                }
                int rowIndex = dataListViewAll.CurrentRowIndex;

                int iToolRowID = -1;
                if (0 <= dataListViewAll.CurrentRowIndex)
                {
                    iToolRowID = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_ToolRowId].Text));
                }
                if (iToolRowID > 0)
                {
                    // The question shows the tool number, plus the nickname in brackets when one
                    // is set. Cartridges 1 to 8 add the pot wording, cartridges 10 and up add the
                    // cartridge wording, and 9 adds nothing.
                    string toolNum = dataListViewAll.Items[rowIndex].SubItems[ColID_ToolTypeNumberText].Text;
                    string cartPot = "\"" + dataListViewAll.Items[rowIndex].SubItems[ColID_ActCartridgePotId].Text + "\"";
                    if (dataListViewAll.Items[rowIndex].SubItems[ColID_NickName].Text.Length > 0)
                    {
                        toolNum = toolNum + " (" + dataListViewAll.Items[rowIndex].SubItems[ColID_NickName].Text + ")";//from nickname ColID_NickName
                    }
                    string question = VelriMex_Language.simpletool_msg_deletequestion + " " + toolNum + " " + VelriMex_Language.simpletool_msg_deletequestion2;
                    int cartID = 0;
                    try
                    {
                        cartID = Convert.ToInt32(dataListViewAll.Items[rowIndex].SubItems[ColID_CartridgeID].Text);
                    }
                    catch { }
                    if (cartID > 0 && cartID < 9)           //9 is change, so 8 is max; else is free and could be deleted
                    {
                        question = question + "\r\n" + VelriMex_Language.simpletool_msg_deletepot + " " + cartPot + " " + VelriMex_Language.simpletool_msg_deletepot2;
                    }
                    else if (cartID >= 10)
                    {
                        question = question + "\r\n" + VelriMex_Language.simpletool_msg_deletecart + " " + cartPot + " " + VelriMex_Language.simpletool_msg_deletecart2;
                    }
                    question += " ?";
                    if (TelmeDor.VELRETORMessageBox.Show(this, question, VelriMex_Language.simpletool_miDeleteTool, TelmeDor.VELRETORMessageBoxButtons.YesNo) == TelmeDor.VELRETORDialogResult.Yes)
                    {
                        int info = ToolTable.getToolRow_Info(iToolRowID);
                        // A negative info read skips the delete. Otherwise info is written in
                        // three steps: first with the bit of value 8 cleared, then as 0, and then
                        // all tool data are cleared.
                        if (info >= 0)
                        {
                            info &= ~8;		//Delete Free bit: because now this storage place can be used for something else
                            ToolTable.setToolRow_Info(iToolRowID, info, true);
                            info = 0;
                            ToolTable.setToolRow_Info(iToolRowID, info, true);      //Set ToolInfo to 0 !!         
                            ToolTable.setToolRow_ClearAllData(iToolRowID, true);
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Creates the total life window once and reuses it until it is disposed. On creation it is
        /// registered with the softkey form and hooked to this form's menu.
        /// </summary>
        private void MiTotalLife_Command()
        {
            if (TotalLife == null || TotalLife.DisposedForm)
            {
                TotalLife = new TotalLifeTable();
                if (softkeyForm != null)
                    softkeyForm.AddNctForm(TotalLife);
                TotalLife.skeyAllMenu.ParentPanel = GetThisPanel;
                TotalLife.skeyAllMenu.ParentMenu = mainMenuVELRETOR;
            }
            TotalLife.ShowWindow();
        }

        /// <summary>
        /// Adds a cutting edge to the selected tool, only with relative edges and without access
        /// protection. The new edge index is the row's key % 10 + 1, one more when the row already
        /// has an absolute edge id. Example: base key 1000500 with id 12 gives 2, passed with 1 as
        /// the second index.
        /// </summary>
        private void MenuItem4_Command()
        {
            if (!ToolCompRelEnabled)
                return;
            try
            {
                if (State.NCAccessProtect[(int)AlnoTo.Channel.State._access.AccLGrpLifetimeTable])
                {
                    TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc05_TLTAB);
                    return;
                }
                int columnIndex = dataListViewAll.CurrentColIndex;
                int rowIndex = dataListViewAll.CurrentRowIndex;

                int iToolRowID = -1;
                if (0 <= dataListViewAll.CurrentRowIndex)
                {
                    iToolRowID = Convert.ToInt32(dataListViewAll.Items[rowIndex].SubItems[ColID_ToolRowId].Text);
                }
                int iCartTableIdx = Convert.ToInt32(dataListViewAll.Items[rowIndex].SubItems[ColID_CartridgeIdxKey].Text);
                string edgeCount = dataListViewAll.Items[rowIndex].SubItems[ColID_CuttingEdgeAbsId].Text;
                int eCount = 0;
                if (edgeCount != null && edgeCount.Length > 0)
                    int.TryParse(edgeCount, out eCount);
                short eIdx = (short)((iCartTableIdx % 10) + 1);
                if (eCount > 0)
                    eIdx++;
                int ret = ToolTable.setToolRow_CuttingEdge(iToolRowID, ToolTable.eCuttingEdgeModCmd.AddNew, eIdx, (short)(eIdx - 1), true);

            }
            catch (Exception dbgEx)
            {
                string dbg = dbgEx.Message;
            }
        }

        /// <summary>
        /// Deletes the cutting edge shown in the selected row after a question; its index is the D
        /// value minus 1000.
        /// </summary>
        private void MenuItem8_Command()
        {
            if (!ToolCompRelEnabled)
                return;
            try
            {
                if (State.NCAccessProtect[(int)AlnoTo.Channel.State._access.AccLGrpLifetimeTable])
                {
                    TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc05_TLTAB);
                    return;
                }
                int columnIndex = dataListViewAll.CurrentColIndex;
                int rowIndex = dataListViewAll.CurrentRowIndex;

                int iToolRowID = -1;
                if (0 <= dataListViewAll.CurrentRowIndex)
                {
                    iToolRowID = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[rowIndex].SubItems[ColID_ToolRowId].Text));
                }
                if (iToolRowID > 0)
                {
                    string toolNum = dataListViewAll.Items[rowIndex].SubItems[ColID_ToolTypeNumberText].Text;
                    string cartPot = "\"" + dataListViewAll.Items[rowIndex].SubItems[ColID_ActCartridgePotId].Text + "\"";
                    // D column text minus CuttinfEdgeRelID_offset, so 1003 gives edge 3. Text that
                    // does not parse throws, and the catch ends the action.
                    short ceIdx = (short)(Convert.ToInt16(dataListViewAll.Items[rowIndex].SubItems[ColID_CuttingEdgeRelId].Text) - CuttinfEdgeRelID_offset);

                    if (dataListViewAll.Items[rowIndex].SubItems[ColID_NickName].Text.Length > 0)
                    {
                        toolNum = toolNum + " (" + dataListViewAll.Items[rowIndex].SubItems[ColID_NickName].Text + ")";//from nickname ColID_NickName
                    }
                    string question = "Do you want to delete the selected Cutting Edge \"D" + ceIdx.ToString() + "\"  of Tool:" + toolNum + "?";
                    int cartID = 0;
                    try
                    {
                        cartID = Convert.ToInt32(dataListViewAll.Items[rowIndex].SubItems[ColID_CartridgeID].Text);
                    }
                    catch { }

                    if (TelmeDor.VELRETORMessageBox.Show(this, question, VelriMex_Language.simpletool_miDeleteTool, TelmeDor.VELRETORMessageBoxButtons.YesNo) == TelmeDor.VELRETORDialogResult.Yes)
                    {
                        int ret = ToolTable.setToolRow_CuttingEdge(iToolRowID, ToolTable.eCuttingEdgeModCmd.Delete, 0, ceIdx, true);
                    }
                }
            }
            catch (Exception dbgEx)
            {
                string dbg = dbgEx.Message;
            }
        }

        /// <summary>
        /// Shows or hides the tool row id column in both grids. With relative edges, the absolute
        /// edge id and used-edge count columns follow it, and the visibility string is saved at
        /// once.
        /// </summary>
        private void MenuOprColSHToolRowId_Command()
        {
            dataListViewAll.Columns[ColID_ToolRowId].Visible = menuOprColSHToolRowId.Checked;
            dataListViewManual.Columns[ColID_ToolRowId].Visible = menuOprColSHToolRowId.Checked;

            dataListViewAll.Columns[ColID_CuttingEdgeAbsId].Visible = menuOprColSHToolRowId.Checked && ToolCompRelEnabled;
            dataListViewManual.Columns[ColID_CuttingEdgeAbsId].Visible = menuOprColSHToolRowId.Checked && ToolCompRelEnabled;

            dataListViewAll.Columns[ColID_NoOfUsedCuttingEdges].Visible = menuOprColSHToolRowId.Checked && ToolCompRelEnabled;
            dataListViewManual.Columns[ColID_NoOfUsedCuttingEdges].Visible = menuOprColSHToolRowId.Checked && ToolCompRelEnabled;

            dataListViewAll.InvalidateColumn();
            dataListViewManual.InvalidateColumn();
            ColVisibleSet();
        }

        /// <summary>
        /// Shows or hides the nickname column in both grids and saves the visibility string.
        /// </summary>
        private void MenuOprColSHName_Command()
        {
            dataListViewAll.Columns[ColID_NickName].Visible = menuOprColSHName.Checked;
            dataListViewManual.Columns[ColID_NickName].Visible = menuOprColSHName.Checked;
            dataListViewAll.InvalidateColumn();
            dataListViewManual.InvalidateColumn();
            ColVisibleSet();
        }
        /// <summary>
        /// Feed rate and spindle speed are switched together in both grids.
        /// </summary>
        private void MenuOprColSHFeedSpindle_Command()
        {
            dataListViewAll.Columns[ColID_FeedRate].Visible = menuOprColSHFeedSpindle.Checked;
            dataListViewManual.Columns[ColID_FeedRate].Visible = menuOprColSHFeedSpindle.Checked;
            dataListViewAll.Columns[ColID_SpindleSpeed].Visible = menuOprColSHFeedSpindle.Checked;
            dataListViewManual.Columns[ColID_SpindleSpeed].Visible = menuOprColSHFeedSpindle.Checked;
            dataListViewAll.InvalidateColumn();
            dataListViewManual.InvalidateColumn();
            ColVisibleSet();
        }
        /// <summary>
        /// Only redraws and saves; no column changes here, and the designer hides and disables this
        /// item.
        /// </summary>
        private void MenuOprColSHHDGWValue_Command()
        {
            dataListViewAll.InvalidateColumn();
            dataListViewManual.InvalidateColumn();
            ColVisibleSet();
        }
        /// <summary>
        /// Shows or hides the offset index column in both grids.
        /// </summary>
        private void MenuOprColSHHDGWIndex_Command()
        {
            dataListViewAll.Columns[ColID_HDGW_index].Visible = menuOprColSHHDGWIndex.Checked;
            dataListViewManual.Columns[ColID_HDGW_index].Visible = menuOprColSHHDGWIndex.Checked;
            dataListViewAll.InvalidateColumn();
            dataListViewManual.InvalidateColumn();
            ColVisibleSet();
        }

        /// <summary>
        /// Shows or hides the short life column in both grids.
        /// </summary>
        private void MenuOprColSHToolLife_Command()
        {
            dataListViewAll.Columns[ColID_LifeStateSimple].Visible = menuOprColSHToolLife.Checked;
            dataListViewManual.Columns[ColID_LifeStateSimple].Visible = menuOprColSHToolLife.Checked;
            dataListViewAll.InvalidateColumn();
            dataListViewManual.InvalidateColumn();
            ColVisibleSet();
        }
        /// <summary>
        /// Shows or hides the figure column in both grids.
        /// </summary>
        private void MenuOprColSHFigure_Command()
        {
            dataListViewAll.Columns[ColID_WidthFigureNo].Visible = menuOprColSHFigure.Checked;
            dataListViewManual.Columns[ColID_WidthFigureNo].Visible = menuOprColSHFigure.Checked;
            dataListViewAll.InvalidateColumn();
            dataListViewManual.InvalidateColumn();
            ColVisibleSet();
        }
        /// <summary>
        /// Switches the user columns that InitTable created, with the same count and cap, so every
        /// index used here exists.
        /// </summary>
        private void MenuOprColSHUserData_Command()
        {
            int iCustomCols = NumbOfCustomCols;
            if (0 < iCustomCols)
            {
                dataListViewAll.Columns[ColID_UserBit].Visible = menuOprColSHUserData.Checked;
                dataListViewManual.Columns[ColID_UserBit].Visible = menuOprColSHUserData.Checked;

                iCustomCols--;
                for (int i = 0; (i < iCustomCols) && (i < ColID_MillCutLength); i++)
                {
                    dataListViewAll.Columns[ColID_UserDouble + i].Visible = menuOprColSHUserData.Checked;
                    dataListViewManual.Columns[ColID_UserDouble + i].Visible = menuOprColSHUserData.Checked;
                }
            }
            dataListViewAll.InvalidateColumn();
            dataListViewManual.InvalidateColumn();
            ColVisibleSet();
        }

        private void MenuOprHelp_Command()
        {

        }
        private void MenuOprViewSet_Command()
        {

        }

        #region "VELRETOR menu def."

        #endregion
        #region VELRETOR generierter Programmteil.

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only when called through Dispose(), not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region "MenuItem"
        /// <summary>
        /// Designer menu items; InitializeComponent wires each one's Command handler.
        /// </summary>
        private TelmeDor.VelretorMenuItem miImport;
        private TelmeDor.VelretorMenuItem miExport;
        private TelmeDor.VelretorMenuItem miMoveToolView;
        /// <summary>
        /// Runs MenuItem4_Command, which adds a cutting edge.
        /// </summary>
        private TelmeDor.VelretorMenuItem menuItem4;
        private VelretorMenuItem miEditData;
        private VelretorMenuItem miAddNewTool;
        private VelretorMenuItem miDeleteTool;
        /// <summary>
        /// Runs MenuItem8_Command, which deletes a cutting edge.
        /// </summary>
        private VelretorMenuItem menuItem8;
        private VelretorMenuItem miTotalLife;
        private VelretorMenuItem menuOprColSHName;
        private VelretorMenuItem menuOprColSHToolRowId;
        private VelretorMenuItem menuOprColSHFigure;
        private VelretorMenuItem menuOprColSHToolLife;
        private VelretorMenuItem menuOprColSHHDGWIndex;
        private VelretorMenuItem menuOprColSHHDGWValue;
        private VelretorMenuItem menuOprColSHFeedSpindle;
        private VelretorMenuItem menuOprColSHUserData;
        private VelretorMenuItem menuOprViewSet;
        private VelretorMenuItem menuOprHelp;
        /// <summary>
        /// The main grid lists every place; the manual grid beside it is shown through
        /// miMoveToolView.
        /// </summary>
        private DataListView dataListViewAll;
        private DataListView dataListViewManual;

        #endregion

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleToolTable));
            this.miImport = new TelmeDor.VelretorMenuItem();
            this.miExport = new TelmeDor.VelretorMenuItem();
            this.miMoveToolView = new TelmeDor.VelretorMenuItem();
            this.menuItem4 = new TelmeDor.VelretorMenuItem();
            this.miEditData = new VelretorMenuItem();
            this.miAddNewTool = new VelretorMenuItem();
            this.miDeleteTool = new VelretorMenuItem();
            this.menuItem8 = new VelretorMenuItem();
            this.miTotalLife = new VelretorMenuItem();
            this.menuOprColSHName = new VelretorMenuItem();
            this.menuOprColSHToolRowId = new VelretorMenuItem();
            this.menuOprColSHFigure = new VelretorMenuItem();
            this.menuOprColSHToolLife = new VelretorMenuItem();
            this.menuOprColSHHDGWIndex = new VelretorMenuItem();
            this.menuOprColSHHDGWValue = new VelretorMenuItem();
            this.menuOprColSHFeedSpindle = new VelretorMenuItem();
            this.menuOprColSHUserData = new VelretorMenuItem();
            this.menuOprViewSet = new VelretorMenuItem();
            this.menuOprHelp = new VelretorMenuItem();
            this.dataListViewAll = new DataListView();
            this.dataListViewManual = new DataListView();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            //
            resources.ApplyResources(this.captionBar, "captionBar");
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.dataListViewAll);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miImport);
            this.mainMenuVELRETOR.MenuItems.Add(this.miExport);
            this.mainMenuVELRETOR.MenuItems.Add(this.miMoveToolView);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem4);
            this.mainMenuVELRETOR.MenuItems.Add(this.miEditData);
            this.mainMenuVELRETOR.MenuItems.Add(this.miAddNewTool);
            this.mainMenuVELRETOR.MenuItems.Add(this.miDeleteTool);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem8);
            this.mainMenuVELRETOR.MenuItems.Add(this.miTotalLife);
            // 
            // miImport
            // 
            resources.ApplyResources(this.miImport, "miImport");

            this.miImport.Type = VelretorMenuItem.tItemMode.Command;
            this.miImport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miImport_Command);
            // 
            // miExport
            // 
            resources.ApplyResources(this.miExport, "miExport");
            this.miExport.Type = VelretorMenuItem.tItemMode.Command;
            this.miExport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miExport_Command);
            // 
            // miMoveToolView
            // 
            resources.ApplyResources(this.miMoveToolView, "miMoveToolView");
            this.miMoveToolView.Type = VelretorMenuItem.tItemMode.Check;
            this.miMoveToolView.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMoveToolView_Command);
            // 
            // menuItem4
            // 
            resources.ApplyResources(this.menuItem4, "menuItem4");
            this.menuItem4.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem4.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuItem4_Command);
            // 
            // miEditData
            // 
            resources.ApplyResources(this.miEditData, "miEditData");

            this.miEditData.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditData.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miEditData_Command);
            // 
            // miAddNewTool
            // 
            resources.ApplyResources(this.miAddNewTool, "miAddNewTool");
            this.miAddNewTool.Type = VelretorMenuItem.tItemMode.Command;
            this.miAddNewTool.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miAddNewTool_Command);
            // 
            // miDeleteTool
            // 
            resources.ApplyResources(this.miDeleteTool, "miDeleteTool");
            this.miDeleteTool.Type = VelretorMenuItem.tItemMode.Command;
            this.miDeleteTool.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miDeleteTool_Command);
            // 
            // menuItem8
            // 
            resources.ApplyResources(this.menuItem8, "menuItem8");
            this.menuItem8.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem8.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuItem8_Command);
            // 
            // miTotalLife
            // 
            resources.ApplyResources(this.miTotalLife, "miTotalLife");
            this.miTotalLife.Type = VelretorMenuItem.tItemMode.Command;
            this.miTotalLife.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiTotalLife_Command);
            // 
            // mainMenuOperation
            // 
            this.mainMenuOperation.MenuItems.Add(this.menuOprColSHName);
            this.mainMenuOperation.MenuItems.Add(this.menuOprColSHToolRowId);
            this.mainMenuOperation.MenuItems.Add(this.menuOprColSHFigure);
            this.mainMenuOperation.MenuItems.Add(this.menuOprColSHToolLife);
            this.mainMenuOperation.MenuItems.Add(this.menuOprColSHHDGWIndex);
            this.mainMenuOperation.MenuItems.Add(this.menuOprColSHHDGWValue);
            this.mainMenuOperation.MenuItems.Add(this.menuOprColSHFeedSpindle);
            this.mainMenuOperation.MenuItems.Add(this.menuOprColSHUserData);
            this.mainMenuOperation.MenuItems.Add(this.menuOprViewSet);
            this.mainMenuOperation.MenuItems.Add(this.menuOprHelp);
            // 
            // menuOprColSHName
            // 
            resources.ApplyResources(this.menuOprColSHName, "menuOprColSHName");

            this.menuOprColSHName.Type = VelretorMenuItem.tItemMode.Check;
            this.menuOprColSHName.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHName_Command);
            // 
            // menuOprColSHToolRowId
            // 
            resources.ApplyResources(this.menuOprColSHToolRowId, "menuOprColSHToolRowId");

            this.menuOprColSHToolRowId.Type = VelretorMenuItem.tItemMode.Check;
            this.menuOprColSHToolRowId.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHToolRowId_Command);
            // 
            // menuOprColSHFigure
            // 
            resources.ApplyResources(this.menuOprColSHFigure, "menuOprColSHFigure");

            this.menuOprColSHFigure.Type = VelretorMenuItem.tItemMode.Check;
            this.menuOprColSHFigure.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHFigure_Command);
            // 
            // menuOprColSHToolLife
            // 
            resources.ApplyResources(this.menuOprColSHToolLife, "menuOprColSHToolLife");

            this.menuOprColSHToolLife.Type = VelretorMenuItem.tItemMode.Check;
            this.menuOprColSHToolLife.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHToolLife_Command);
            // 
            // menuOprColSHHDGWIndex
            // 
            resources.ApplyResources(this.menuOprColSHHDGWIndex, "menuOprColSHHDGWIndex");

            this.menuOprColSHHDGWIndex.Type = VelretorMenuItem.tItemMode.Check;
            this.menuOprColSHHDGWIndex.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHHDGWIndex_Command);
            // 
            // menuOprColSHHDGWValue
            // 
            resources.ApplyResources(this.menuOprColSHHDGWValue, "menuOprColSHHDGWValue");

            this.menuOprColSHHDGWValue.Type = VelretorMenuItem.tItemMode.Check;
            this.menuOprColSHHDGWValue.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHHDGWValue_Command);
            menuOprColSHHDGWValue.Visible = false;
            menuOprColSHHDGWValue.Enabled = false;
            // 
            // menuOprColSHFeedSpindle
            // 
            resources.ApplyResources(this.menuOprColSHFeedSpindle, "menuOprColSHFeedSpindle");
            this.menuOprColSHFeedSpindle.Type = VelretorMenuItem.tItemMode.Check;
            this.menuOprColSHFeedSpindle.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHFeedSpindle_Command);
            // 
            // menuOprColSHUserData
            // 
            resources.ApplyResources(this.menuOprColSHUserData, "menuOprColSHUserData");
            this.menuOprColSHUserData.Type = VelretorMenuItem.tItemMode.Check;
            this.menuOprColSHUserData.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHUserData_Command);
            // 
            // menuOprViewSet
            // 
            resources.ApplyResources(this.menuOprViewSet, "menuOprViewSet");
            this.menuOprViewSet.Type = VelretorMenuItem.tItemMode.Command;
            this.menuOprViewSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprViewSet_Command);
            // 
            // menuOprHelp
            // 
            resources.ApplyResources(this.menuOprHelp, "menuOprHelp");
            this.menuOprHelp.Type = VelretorMenuItem.tItemMode.Check;
            this.menuOprHelp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprHelp_Command);

            // 
            // dataListViewAll
            // 
            resources.ApplyResources(this.dataListViewAll, "dataListViewAll");
            this.dataListViewAll.Name = "dataListViewAll";
            this.dataListViewAll.ScrollBarVTop = TelmeDor.Config.ScrollBarVertivalTop;
            // 
            // dataListViewManual
            // 
            resources.ApplyResources(this.dataListViewManual, "dataListViewManual");
            this.dataListViewManual.Name = "dataListViewManual";
            this.dataListViewManual.ScrollBarVTop = TelmeDor.Config.ScrollBarVertivalTop;
            // 
            // SimpleToolTable
            // 
            this.AutoScaleDimensions = new SizeF(96, 96);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.ClientSizeMain = new System.Drawing.Size(438, 450);
            this.Name = "CartridgeManagement";
            this.ClientPanel.ResumeLayout(false);
            this.EventSetChIndexChange += new TelmeDor.VELRETORFormPanel.EventSetChIndexChangeDelegate(this.SimpleToolTable_EventSetChIndexChange);
            this.ResumeLayout(false);

        }




        #endregion


    }

}
