using CalraDor;
using TelmeDor;
using static TelmeDor.DxfConverter;
using AlnoTo;
using AlnoTo.Parameters;
using Channel = AlnoTo.Channel;
using Measure = AlnoTo.Measure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace WelvoNia
{
    public class FDXFConvert : TouchForm
    {
        /// <summary>
        /// Set by every layer or color selection change and cleared after each finished load, after
        /// a file is picked in MiDxfIn_Command and in ReButton_Click. ReButton_Click passes its
        /// negation to DxfFileReRead, so a re-read straight after loading with no selection change
        /// passes true.
        /// </summary>
        private bool bLayerChanged;
        /// <summary>
        /// Static, so it applies to every instance and must be set before construction. The
        /// constructor decides from it whether the layer grid gets a third percent column and hands
        /// it to dxfControl. OnLoad uses it to check the Z-display box, open the layer grid and
        /// seed ValueDefTool. checkDispZaxis_CheckStateChanged uses it to decide whether the feed
        /// box follows MiDxfSet.Enabled or the Z box.
        /// </summary>
        public static bool CuttingModeEnabled;
        /// <summary>
        /// True while TbDepth's own text is parked in textPrevious because the Z-display box
        /// replaced it with the safe distance. It makes the save and the restore happen once per
        /// toggle, so re-running the check handler with the box still checked does not overwrite
        /// the parked value.
        /// </summary>
        private bool bPrevious;
        /// <summary>
        /// Stays false until the first OnPaint. Until then the Modified setter leaves the caption
        /// alone and OnActivated does not open a pending file, because OnPaint does the first open
        /// itself.
        /// </summary>
        private bool bFirst;
        /// <summary>
        /// Last image-save job. Its WorkRun flag is checked so that a new image save is refused
        /// with a message while the previous thread is still writing.
        /// </summary>
        private FDxfGraphSave FDGS;
        /// <summary>
        /// Last settings-save job. Its WorkRun flag blocks a second .ini save while the earlier
        /// thread still runs.
        /// </summary>
        private FDxfSettingsSave FDSS;
        /// <summary>
        /// The drawing that is loaded or about to be loaded, set by the Comment setter and by
        /// ReadDxfFile. The load-start event reads it for the caption, and all three save dialogs
        /// take their default name from it.
        /// </summary>
        private FileInfo DXFfile;
        /// <summary>
        /// Set by the Comment setter when it receives an existing .dxf path and consumed by
        /// OnActivated. OnActivated clears it before reading, so the file is opened from that path
        /// only once.
        /// </summary>
        private bool bOpenAfterActivated;
        /// <summary>
        /// Becomes true at the very end of the constructor. Until then SetSubValueOfTools and the
        /// size logic in OnResize do nothing, so the selection changes the constructor makes
        /// (CbRotDir, CbColor and others set to index 0) cannot store values or lay out half-built
        /// controls.
        /// </summary>
        private bool AfterInit;
        /// <summary>
        /// Backing field for the write-only Modified property; only that setter compares against
        /// it.
        /// </summary>
        private bool bModified;

        private IContainer components;
        private VelretorMenuItem MiDxfIn;
        private VelretorMenuItem MiDxfSet;
        private VelretorMenuItem MiDxfText;
        private VelretorMenuItem MiDxfGraph;
        private VelretorMenuItem MiDxfSave;
        private VelretorMenuItem MiDxfCopy;
        private VelretorMenuItem MiDxf8;
        private VelretorMenuItem MiDxfWay;
        private FDXFcontrol dxfControl;
        private Panel panelUnit;
        private Panel panelProperty;
        private Label labelUnit;
        private Label labelProperty;
        private VELRETORComboBox comboUnit;
        private VELRETORPanel DxfPanel;
        private VELRETORPanel SettingsPanel;
        private VELRETORButton Label1;
        private VELRETORLabel TbInput;
        private VELRETORLabel Label13;
        private NumericTextBox TbRetract;
        private VELRETORComboBox CbRotDir;
        private VELRETORLabel Label6;
        private VELRETORLabel Label14;
        private NumericTextBox TbRev;
        private VELRETORLabel Label12;
        private NumericTextBox TbPlunge;
        private VELRETORLabel Label11;
        private NumericTextBox TbFeed;
        private VELRETORLabel Label10;
        private NumericTextBox TbDepth;
        private VELRETORLabel Label9;
        private NumericTextBox TbSafe;
        private VELRETORComboBox CbWoff;
        private VELRETORComboBox CbWoff2;
        private VELRETORLabel Label5;
        private VELRETORComboBox CbColor;
        private VELRETORLabel Label4;
        private VELRETORComboBox CbLayer;
        private VELRETORLabel Label3;
        private VELRETORPanel nctPanel2;
        private VELRETORComboBox CbDiam;
        private VELRETORLabel Label8;
        private VELRETORComboBox CbPlane;
        private VELRETORLabel Label7;
        private FileDialogOpenNew nctOpenFileDialog1;
        private VelretorMenuItem MiDxfLoad;
        private NCTViewer nctViewer1;
        private FileDialogSaveNew nctSaveFileDialog1;
        private ProgressBar progressBar;
        private System.Windows.Forms.Timer ProgressBarBoxTimer;
        private System.Windows.Forms.Timer ReCalcTimer;
        private VELRETORButton ReButton;
        private VELRETORButton LoadButton;
        private VELRETORPanel LExtraSettings;
        private VELRETORLabel LScaleII;
        private VELRETORLabel LMirorrI;
        private NumericTextBox TbScaleII;
        private VELRETORLabel LScaleI;
        private NumericTextBox TbScaleI;
        private VELRETORLabel LRotate;
        private NumericTextBox TbRotate;
        private VELRETORLabel LOffsetII;
        private NumericTextBox TbOffsetII;
        private VELRETORLabel LOffsetI;
        private NumericTextBox TbOffsetI;
        private VELRETORCheckBox CbMirror;
        private VELRETORCheckBox CbExtra;
        private VELRETORCheckBox CbMill;
        private VelretorMenuItem MiDxfWPSet;
        private VelretorMenuItem MiDxfWPSetArc;
        private VelretorMenuItem MiDxfWPReset;
        private VelretorMenuItem MiDxfSelectCirc;
        private VelretorMenuItem MiDxfSelectPoint;
        private VelretorMenuItem MiDxfMultiSel;
        private VelretorMenuItem MiDxfUndo;
        private VELRETORCheckBox checkDispZaxis;
        private VELRETORComboBox comboType;
        private VELRETORLabel labelTyp;
        private VelretorMenuItem MiDxfTol;
        private VelretorMenuItem MiDxfTol0;
        private VelretorMenuItem MiDxfTol1;
        private VelretorMenuItem MiDxfTol2;
        private VelretorMenuItem MiDxfTol3;
        private VelretorMenuItem MiDxfTol4;
        private VelretorMenuItem MiDxfTol5;
        private VelretorMenuItem MiDxfProperty;
        private VelretorMenuItem MiDxfSelModes;
        private VelretorMenuItem MiDxfSelChain;
        private VelretorMenuItem MiDxfSelOne;
        private VelretorMenuItem MiDxfSelNext;
        private VelretorMenuItem MiDxfSelBack;
        private VelretorMenuItem MiDxfSelAnother;
        private VelretorMenuItem MiDxfSel1;
        private VelretorMenuItem MiDxfSelPolyChain;
        private VelretorMenuItem MiDxfSel3;
        private VelretorMenuItem MiDxfView;
        private VelretorMenuItem MiDxfFixBBar;
        private VelretorMenuItem MiDxfAngleStep;
        private VelretorMenuItem MiDxfGrid;
        private VelretorMenuItem MiDxfGrid2;
        private VelretorMenuItem MiDxfOldVer;
        private VelretorMenuItem MiDxfHatch;
        private VelretorMenuItem MiDxfSpline;
        private VelretorMenuItem MiDxfLayers;
        private VelretorMenuItem MiDxfLayersHide;
        private VelretorMenuItem MiDxfLayersOnly;
        private VelretorMenuItem MiDxfLayersAll;
        private Btn LyrButton;
        private DataListView dataLayer;

        /// <summary>
        /// Layer table owned by dxfControl and keyed by layer name. It is null once DisposeAll has
        /// released the control, and RefreshLayersData indexes its Keys and Values by grid row.
        /// </summary>
        public SortedList<string, LayerProperties> LayerList
        {
            get
            {
                if (dxfControl == null)
                {
                    return null;
                }

                return dxfControl.GetLayerList;
            }
        }

        /// <summary>
        /// Machining values per layer and per color, kept inside dxfControl. The outer index is the
        /// layer position returned by LayerList_IndexOfKey and the inner index is the CbColor
        /// selection, so ValuesOfTools[2][0] is layer 2 with the first color. SetValueOfTools grows
        /// both levels on demand, and GetValueOfTools falls back to defaults where either level is
        /// short.
        /// </summary>
        public List<List<FDXFcontrol.ValuesOfToolsStruckt>> ValuesOfTools
        {
            get
            {
                return dxfControl.ValuesOfTools;
            }

            set
            {
                dxfControl.ValuesOfTools = value;
            }
        } //  Liste der Arbeitswerte

        /// <summary>
        /// Single value set used instead of ValuesOfTools while the Z-display box is checked.
        /// SetSubValueOfTools writes it and CbLayer_SelectedIndexChanged reads it in that mode.
        /// </summary>
        private FDXFcontrol.ValuesOfToolsStruckt ValueDefTool
        {
            get
            {
                return dxfControl.ValueDefTool;
            }

            set
            {
                dxfControl.ValueDefTool = value;
            }
        } // Vorgabewerte des Arbeitswertes

        /// <summary>
        /// Write-only flag for unsaved changes. Assigning the value it already has does nothing,
        /// and a changed value retitles the form only after the first paint. Example: Caption
        /// "DXF", TbInput "part.dxf" and value true give "DXF: * part.dxf"; false drops the "* ".
        /// Before the first paint the field still changes, so a later assignment of that same value
        /// will not retitle.
        /// </summary>
        private bool Modified
        {
            set
            {
                if (bModified != value)
                {
                    bModified = value;
                    string sMark = "";
                    if (value)
                    {
                        sMark = "* ";
                    }
                    if (bFirst)
                    {
                        Text = Caption + ": " + sMark + TbInput.Text;
                    }
                }
            }
        }

        #region Constructor

        /// <summary>
        /// Fields are set before InitializeComponent, and AfterInit is raised only after the
        /// handlers and item lists are in place. Selection changes made in between (CbWoff,
        /// CbColor, CbRotDir and comboType set to index 0) already fire their handlers, so those
        /// handlers must cope with AfterInit false, BackWrite true and an empty CbLayer.
        /// </summary>
        public FDXFConvert()
        {
            iLastDataLayerCol = -1;
            nfi = new System.Globalization.NumberFormatInfo();
            nrSubWork = Config.NumberOfSubWorkOffset;
            WorkNrSeparated = Config.WorkNrSeparated;
            bSelChain = true;
            textPrevious = "";
            // First character of the current culture's decimal separator. SetSubValueOfTools
            // rewrites both '.' and ',' to it, so under a comma culture "2.5" and "2,5" both read
            // as 2.5.
            cDecimal = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
            // Starts true so no typed value is stored before a drawing has loaded; the
            // load-finished branch of DxfControl_EventLoadDxfFile turns it off.
            BackWrite = true;
            // These 1x1 sentinels differ from real sizes, so the first SettingsPanel resize and
            // the first OnResize after AfterInit run their layout instead of skipping it as
            // unchanged.
            Panel1Size = new Size(1, 1);
            Panel2Size = new Size(1, 1);
            Panel3Size = new Size(1, 1);
            WindowSize = new Size(1, 1);
            ChannelIndex = -1;

            InitializeComponent();

            // Title captured after the designer resources are applied. Every later title is built
            // as Caption plus ": " plus the file path.
            Caption = base.Text;

            SetMultiChannel = false;
            base.MultiChannel = false;
            AutoDrawCaption = false;
            FormClass = FormClassEnum.LazerConverter;

            // Layout stays suspended through the rest of the setup and is resumed near the end,
            // after all item lists and handlers exist.
            SuspendLayout();

            CbRotDir.DropDownStyle = ComboBoxStyle.DropDownList;
            CbColor.DropDownStyle = ComboBoxStyle.DropDownList;
            CbDiam.DropDownStyle = ComboBoxStyle.DropDownList;
            CbLayer.DropDownStyle = ComboBoxStyle.DropDownList;
            CbPlane.DropDownStyle = ComboBoxStyle.DropDownList;
            CbWoff.DropDownStyle = ComboBoxStyle.DropDownList;
            CbWoff2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboType.DropDownStyle = ComboBoxStyle.DropDownList;

            comboUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            comboUnit.SelectedIndexChanged += new System.EventHandler(ComboUnit_SelectedIndexChanged);

            // Subscribed here rather than in InitializeComponent, so it is already active when
            // CbWoff.SelectedIndex is set to 0 further down.
            CbWoff.SelectedIndexChanged += new System.EventHandler(CbWoff_SelectedIndexChanged);
            CbWoff2.Enabled = CbWoff.Enabled;
            comboUnit.Items.Clear();
            comboUnit.Items.Add(CommonText.TextUnitMm);
            comboUnit.Items.Add(CommonText.TextUnitInch);
            labelUnit.Text = "Unit:";
            panelUnit.Height = comboUnit.Height;

            // In separated mode CbWoff is halved and CbWoff2 takes the other half right beside it,
            // at the same top and height. In combined mode CbWoff2 stays hidden and each extended
            // offset is a whole entry of CbWoff.
            CbWoff2.Visible = WorkNrSeparated;
            if (WorkNrSeparated)
            {
                CbWoff.Resize += new System.EventHandler(CbWoff_Resize);
                CbWoff.Width = CbWoff.Width / 2;
                CbWoff2.Bounds = new Rectangle(CbWoff.Left + CbWoff.Width, CbWoff.Top, CbWoff.Width, CbWoff.Height);
            }

            // The language culture is set before any FDXFConvert_Language string is read below.
            FDXFConvert_Language.Culture = TelmeDor.Language.Culture;

            // comboType offers two entries. Selecting index 0 fires
            // comboType_SelectedIndexChanged, which checks the hidden CbMill, and
            // CbMill_CheckStateChanged then puts dxfControl into mill mode; CbMill thus serves as
            // an internal flag driven by comboType.
            comboType.Items.Clear();
            comboType.Items.Add(FDXFConvert_Language.MillLathe);
            comboType.Items.Add(FDXFConvert_Language.MillLathe1);
            comboType.SelectedIndex = 0;
            CbMill.Visible = false;

            // Menu checks start from the current values of the control and of the static settings,
            // so the menu matches them from the start.
            MiDxfHatch.Checked = dxfControl.VisibleHatch;
            MiDxfSpline.Checked = FDxfTextGraph.SplineCalcNew;

            MiDxfGrid.Checked = dxfControl.VisibleGridLines;
            MiDxfGrid2.Checked = FDXFcontrol.GridLinesDrawAfterPaint;
            // Outside debug configuration the grid-draw item is removed from the View folder, so
            // MiDxfGrid2_Command can be reached only in debug.
            if (!Config.GetDebug && MiDxfView.MenuItems.Contains(MiDxfGrid2))
            {
                MiDxfView.MenuItems.Remove(MiDxfGrid2);
            }

            // Grid columns are name (0), show checkbox (1) and, in cutting mode, feed percent (2).
            // dataLayer_ValidatingData and the double-click handler dispatch on these column
            // numbers, and each row's Text is the one-based layer number shown in the row header.
            dataLayer.RowHeadersText = "T";
            dataLayer.RowHeadersTextMax = "99";
            dataLayer.Columns.Add(FDXFConvert_Language.WindowLabel3, CellType.LatheLayerName);
            dataLayer.Columns.Add(FDXFConvert_Language.WindowShow, CellType.CheckBox);
            if (CuttingModeEnabled)
            {
                dataLayer.Columns.Add(FDXFConvert_Language.WindowPercent, CellType.IntegerNumeric);
            }
            dataLayer.ValidatingData += new DataListView.CancelDataEventHandler(dataLayer_ValidatingData);
            dataLayer.EventDoubleClick += new EventHandler(DataLayer_EventDoubleClick);
            dataLayer.EventClickOnColumn += new DataListView.EventClickOnColumnDelegate(DataLayer_EventClickOnColumn);

            // Applies texts once here. The part guarded by GetAfterLoad renames existing combo
            // items and column headers.
            SetLanguageModified();

            captionBar.MoveBtnVisible = true;

            SettingsPanel.Location = new Point(0, 0);
            nctPanel2.Location = new Point(0, 0);
            nctViewer1.StatusVisible = true;
            nctViewer1.StatusSearchVisible = false;
            nctViewer1.Bounds = new Rectangle(0, 0, nctPanel2.Width, nctPanel2.Height);

            // The form font is 13 points scaled by the configured DPI factor; nctPanel1_Resize
            // later copies this font to every settings control.
            Font = new Font(Config.FontNameForm, 13 * Config.ScaleDPI, Config.FontStyleText);

            // Indexes 0 to 5 are G54 to G59, and CbWoff_SelectedIndexChanged relies on index 6
            // being the first extended entry.
            for (int i = 54; i < 60; i++)
            {
                CbWoff.Items.Add("G" + i);
            }

            // Separated mode adds a single "G54.1" entry at index 6 and fills CbWoff2 from "P01"
            // upward. Combined mode adds one CbWoff entry per extended offset: nrSubWork 3 gives
            // "G54.1 P01", "G54.1 P02" and "G54.1 P03" at indexes 6 to 8.
            if (WorkNrSeparated)
            {
                CbWoff.Items.Add("G54.1");
                for (int i = 1; i < nrSubWork + 1; i++)
                {
                    CbWoff2.Items.Add("P" + i.ToString().PadLeft(2, '0'));
                }
            }
            else
            {
                for (int i = 1; i < nrSubWork + 1; i++)
                {
                    CbWoff.Items.Add("G54.1 P" + i.ToString().PadLeft(2, '0'));
                }
            }

            // Selecting index 0 runs CbWoff_SelectedIndexChanged. In separated mode it finds
            // CbWoff2 holding nrSubWork entries where index 0 needs none, so it clears CbWoff2 and
            // leaves it empty until G54.1 is chosen. Setting CbColor runs
            // CbLayer_SelectedIndexChanged, which marks the form modified and the layer changed
            // but loads no values while CbLayer is empty.
            CbWoff.SelectedIndex = 0;
            CbColor.SelectedIndex = 0;
            CbRotDir.SelectedIndex = 0;

            nctOpenFileDialog1.SetParentForm(this);
            nctSaveFileDialog1.SetParentForm(this);

            SettingsPanel.Visible = true;
            // These three events carry the whole load and conversion cycle back from dxfControl.
            // DisposeAll removes them again before it disposes the control.
            dxfControl.EventLoadDxfFile += new FDXFcontrol.EventLoadDxfFileDelegate(DxfControl_EventLoadDxfFile);
            dxfControl.EventMenuEnabledCheckedChange += new FDXFcontrol.EventMenuEnabledCheckedChangeDelegate(DxfControl_EventMenuEnabledCheckedChange);
            dxfControl.EventTextGraphReady += new FDXFcontrol.EventTextGraphReadyDelegate(DxfControl_EventTextGraphReady);
            // New files are read with this converter setting unless MiDxfOldVer is checked later.
            dxfControl.SettingsDxfConverterVersion = DxfConverterVersion.CAD20200512;
            dxfControl.CuttingModeEnabled = CuttingModeEnabled;
            // Pushes the initial plane, diameter and transform settings so dxfControl starts in
            // step with the form.
            GetDxfParamValues();
            AfterInit = true;
            ResumeLayout(false);

            SetMyFormStyle();

            // Static parameter-change event. It holds a reference to this form until
            // OnHandleDestroyed unsubscribes.
            AlnoTo.Parameters.Params.EventParModified += new AlnoTo.Parameters.Params.EventParModifiedDelegate(Params_EventParModified);
        }

        /// <summary>
        /// For list index 1337 or any negative index, dxfControl reloads its NC parameter values;
        /// other lists are ignored. After DisposeAll the null check skips the call.
        /// </summary>
        private void Params_EventParModified(int listindex, int valueindex)
        {
            if (listindex == 1337 || listindex < 0)
            {
                if (dxfControl != null)
                {
                    dxfControl.GetNCParamValue(0u);
                }
            }
        }
        #endregion Constructor

        #region Local Variables

        /// <summary>
        /// Column most recently clicked in the grid header, or -1 for none.
        /// DataLayer_EventDoubleClick accepts it as the show column when CurrentColIndex is not 1,
        /// and resets it to -1 after use.
        /// </summary>
        private int iLastDataLayerCol;

        /// <summary>
        /// A fresh NumberFormatInfo is culture-independent and uses '.' as decimal separator. The
        /// angle-step dialog shows and parses its value with it, so "0.5" reads as 0.5 in any
        /// culture.
        /// </summary>
        private System.Globalization.NumberFormatInfo nfi;

        /// <summary>
        /// Number of extended work offsets, taken from configuration; it sets how many P entries
        /// appear in CbWoff or CbWoff2.
        /// </summary>
        private int nrSubWork;

        /// <summary>
        /// Read once from configuration. True splits the extended offset into CbWoff ("G54.1") and
        /// CbWoff2 ("Pnn").
        /// </summary>
        private readonly bool WorkNrSeparated;

        /// <summary>
        /// Mirror of the chain or one-by-one selection mode, kept in step with the two menu checks.
        /// </summary>
        private bool bSelChain;

        /// <summary>
        /// Depth text parked while the Z-display box is checked; see bPrevious.
        /// </summary>
        private string textPrevious;

        private char cDecimal;

        /// <summary>
        /// True while code, not the user, writes into the value boxes. SetSubValueOfTools returns
        /// at once while it is set, so the refill in CbLayer_SelectedIndexChanged is not stored
        /// back one field at a time.
        /// </summary>
        private bool BackWrite;

        /// <summary>
        /// SettingsPanel size of the last completed layout; nctPanel1_Resize skips its work while
        /// the size is unchanged.
        /// </summary>
        private Size Panel1Size;

        private Size Panel2Size;

        private Size Panel3Size;

        /// <summary>
        /// ClientSizeMain seen by the last OnResize that acted; an equal size skips the panel
        /// resizing.
        /// </summary>
        private Size WindowSize;

        #endregion Local Variables

        #region Properties

        /// <summary>
        /// Besides storing the text, a non-null value naming an existing file with a .dxf extension
        /// (any case) is kept in DXFfile and flagged for opening. The first OnPaint opens DXFfile
        /// if the form has not painted yet, and OnActivated opens it once the form has painted. A
        /// null value is ignored and leaves base.Comment unchanged.
        /// </summary>
        public override string Comment
        {
            get
            {
                return base.Comment;
            }
            set
            {
                if (value != null)
                {
                    base.Comment = value;
                    FileInfo fi = new FileInfo(value);
                    if (fi.Exists && fi.Extension.ToLower() == ".dxf")
                    {
                        bOpenAfterActivated = true;
                        DXFfile = fi;
                    }
                }
            }
        }
        #endregion Properties

        #region Own Methods

        private void CbWoff_Resize(object sender, EventArgs e)
        {
            int BaseWidth = ((Control)sender).Width;
        }

        /// <summary>
        /// Only in separated mode, CbWoff2 is rebuilt when the number of P entries the chosen
        /// CbWoff index needs differs from what it holds. Index 6 needs nrSubWork two-digit
        /// entries, index 7 needs eight one-digit entries, and any other index needs none, which
        /// clears the list. With nrSubWork 48, going from G55 to index 6 adds P01 to P48 and
        /// selects P01, and going back empties the list. Only counts are compared, so two indexes
        /// needing the same count keep the current list and selection.
        /// </summary>
        private void CbWoff_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (WorkNrSeparated)
            {
                int iNrOfWorkP = 0;
                if (CbWoff.SelectedIndex == 6)
                {
                    iNrOfWorkP = nrSubWork;
                }

                if (CbWoff.SelectedIndex == 7)
                {
                    iNrOfWorkP = 8;
                }

                if (CbWoff2.Items.Count != iNrOfWorkP)
                {
                    CbWoff2.Items.Clear();
                    if (CbWoff.SelectedIndex > 5)
                    {
                        if (CbWoff.SelectedIndex == 6)
                        {
                            for (int i = 1; i < nrSubWork + 1; i++)
                            {
                                CbWoff2.Items.Add("P" + i.ToString("D2"));
                            }
                        }
                        if (CbWoff.SelectedIndex == 7)
                        {
                            for (int i = 1; i < 9; i++)
                            {
                                CbWoff2.Items.Add("P" + i.ToString("D1"));
                            }
                        }
                        // Clear leaves nothing selected, so a refilled list starts at its first
                        // entry; the count check covers an nrSubWork of 0.
                        if (CbWoff2.SelectedIndex < 0 && CbWoff2.Items.Count > 0)
                        {
                            CbWoff2.SelectedIndex = 0;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Both overrides are empty, so the base class's generic resizing and size storing do not
        /// run for this form; its layout comes from OnResize and nctPanel1_Resize.
        /// </summary>
        public override void DoResizeControls()
        {
        }

        public override void StoreOriginalSizes()
        {
        }

        /// <summary>
        /// Base styling runs first and this form's colors are applied on top.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }

        /// <summary>
        /// Recolors the panels and their children: labels get panel colors with the active border,
        /// edit controls get edit colors, and everything else gets panel colors. The extra-settings
        /// loop matches exact types, so a checkbox such as CbMirror falls to the last branch. The
        /// settings loop uses 'is', so combo boxes and subclasses also count as edit controls
        /// there.
        /// </summary>
        private void SetMyFormStyle()
        {
            SuspendLayout();
            ClientPanel.BackColor = BackColor;

            nctPanel2.BackColor = BackColor;
            nctPanel2.ForeColor = ForeColor;
            nctViewer1.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorInactiveBack,
                Display.ColorEditText, Display.ColorActiveForm, Display.ColorActiveBack, Display.ColorError, Display.ColorComment, Display.ColorCommentSelect);
            LExtraSettings.BackColor = BackColor;
            LExtraSettings.ForeColor = ForeColor;
            foreach (Control ctrl in LExtraSettings.Controls)
            {
                if (ctrl.GetType() == typeof(VELRETORLabel))
                {
                    ((VELRETORLabel)ctrl).SetColors(BackColor, ForeColor, Display.ColorActiveBorder);
                }
                else if (ctrl.GetType() == typeof(NumericTextBox))
                {
                    ctrl.ForeColor = Display.ColorEditText;
                    ctrl.BackColor = Display.ColorEditBack;
                }
                else
                {
                    ctrl.ForeColor = ForeColor;
                    ctrl.BackColor = BackColor;
                }
            }

            SettingsPanel.BackColor = BackColor;
            SettingsPanel.ForeColor = ForeColor;
            foreach (Control ctrl in SettingsPanel.Controls)
            {
                if (ctrl.GetType() == typeof(VELRETORLabel))
                {
                    ((VELRETORLabel)ctrl).SetColors(BackColor, ForeColor, Display.ColorActiveBorder);
                }
                else if (ctrl is NumericTextBox || ctrl is ComboBox)
                {
                    ctrl.ForeColor = Display.ColorEditText;
                    ctrl.BackColor = Display.ColorEditBack;
                }
                else
                {
                    ctrl.ForeColor = ForeColor;
                    ctrl.BackColor = BackColor;
                }
            }

            Label1.SetColors(Display.ColorActiveBack,
                    ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
            ReButton.SetColors(Display.ColorActiveBack,
                    ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
            LoadButton.SetColors(Display.ColorActiveBack,
                    ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
            LyrButton.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, ForeColor,
                    Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText,
                    Display.ColorInactiveBack, Display.ColorInactiveBorder);


            dataLayer.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
                Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder,
                Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            dxfControl.SetColors(BackColor, ForeColor, Display.ColorActiveBorder);

            ResumeLayout();
        }

        /// <summary>
        /// Copies the settings that shape the geometry from the form into dxfControl. Combo indexes
        /// are cast straight to dxfControl's enums, so an empty selection arrives as -1. It is
        /// called before every read and re-read, after layer changes and after an .ini load, so
        /// dxfControl computes with what the form shows.
        /// </summary>
        private void GetDxfParamValues()
        {
            dxfControl.SelectedIndexDiam = (FDXFcontrol.DiamProperty)SelectedIndexDiam;
            dxfControl.SelectedIndexPlane = (FDXFcontrol.PlaneProperty)SelectedIndexPlane;
            dxfControl.GetCheckedMirror = GetCheckedMirror;
            dxfControl.GetTextOffsetI = GetTextOffsetI;
            dxfControl.GetTextOffsetII = GetTextOffsetII;
            dxfControl.GetTextRotate = GetTextRotate;
            dxfControl.GetTextScaleI = GetTextScaleI;
            dxfControl.GetTextScaleII = GetTextScaleII;
        }

        /// <summary>
        /// These read-only accessors return the control's value, or a neutral fallback (-1, false
        /// or "") while the control field is null, so GetDxfParamValues can run at any point of the
        /// form's life.
        /// </summary>
        public int SelectedIndexDiam
        {
            get
            {
                if (CbDiam == null)
                {
                    return -1;
                }
                else
                {
                    return CbDiam.SelectedIndex;
                }
            }
        }

        public int SelectedIndexPlane
        {
            get
            {
                if (CbPlane == null)
                {
                    return -1;
                }
                else
                {
                    return CbPlane.SelectedIndex;
                }
            }
        }

        public bool GetCheckedMirror
        {
            get
            {
                if (CbMirror == null)
                {
                    return false;
                }
                else
                {
                    return CbMirror.Checked;
                }
            }
        }

        /// <summary>
        /// Offset, rotation and scale boxes are passed on as raw text; parsing them is left to
        /// dxfControl.
        /// </summary>
        public string GetTextOffsetI
        {
            get
            {
                if (TbOffsetI == null)
                {
                    return "";
                }
                else
                {
                    return TbOffsetI.Text;
                }
            }
        }

        public string GetTextOffsetII
        {
            get
            {
                if (TbOffsetII == null)
                {
                    return "";
                }
                else
                {
                    return TbOffsetII.Text;
                }
            }
        }

        public string GetTextRotate
        {
            get
            {
                if (TbRotate == null)
                {
                    return "";
                }
                else
                {
                    return TbRotate.Text;
                }
            }
        }

        public string GetTextScaleI
        {
            get
            {
                if (TbScaleI == null)
                {
                    return "";
                }
                else
                {
                    return TbScaleI.Text;
                }
            }
        }

        public string GetTextScaleII
        {
            get
            {
                if (TbScaleII == null)
                {
                    return "";
                }
                else
                {
                    return TbScaleII.Text;
                }
            }
        }


        /// <summary>
        /// dxfControl asks the form to update one of two menu items: EnabledChange true sets
        /// Enabled and false sets Checked, both to SetValue. Softkey texts are refreshed only when
        /// the state really changed, the form is active, a softkey form exists and GetFirstMenuItem
        /// reports MiDxfWPSet. Any other MenuIndex changes nothing, and exceptions are swallowed so
        /// they never reach dxfControl.
        /// </summary>
        private void DxfControl_EventMenuEnabledCheckedChange(bool EnabledChange, int MenuIndex, bool SetValue)
        {
            try
            {
                bool bSetStartText = true;
                switch (MenuIndex)
                {
                    case (int)FDXFcontrol.EnabledMenu.MiDxfWPSet:
                        if (EnabledChange)
                        {
                            bSetStartText = MiDxfWPSet.Enabled != SetValue;
                            MiDxfWPSet.Enabled = SetValue;
                        }
                        else
                        {
                            bSetStartText = MiDxfWPSet.Checked != SetValue;
                            MiDxfWPSet.Checked = SetValue;
                        }
                        break;
                    case (int)FDXFcontrol.EnabledMenu.MiDxfWPSetArc:
                        if (EnabledChange)
                        {
                            bSetStartText = MiDxfWPSetArc.Enabled != SetValue;
                            MiDxfWPSetArc.Enabled = SetValue;
                        }
                        else
                        {
                            bSetStartText = MiDxfWPSetArc.Checked != SetValue;
                            MiDxfWPSetArc.Checked = SetValue;
                        }
                        break;
                    default:
                        bSetStartText = false;
                        break;
                }
                if (bSetStartText && softkeyForm != null && Activ)
                {
                    if (softkeyForm.softkey.GetFirstMenuItem(MiDxfWPSet))
                    {
                        softkeyForm.softkey.ChangeText();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called by dxfControl when a conversion ends. A null list leaves the viewer and menus as
        /// they were, while an empty list clears the viewer and still re-enables the menus. A
        /// non-empty list writes one header line and then every program line.
        /// </summary>
        private void DxfControl_EventTextGraphReady(bool Finished, List<string> iProgramList, Control sender)
        {
            try
            {
                if (Finished)
                {
                    if (iProgramList == null)
                    {
                        return;
                    }

                    nctViewer1.ClearAllItems(false);
                    nctViewer1.SetLine(0, false, -1, -1, 0);
                    ViewerStruct iLine = new ViewerStruct();
                    if (iProgramList.Count > 0)
                    {
                        // The header starts from the plane choice: index 1 gives "G18 ", 2 "G19 ",
                        // 3 "G17 XI0 C0 ", 4 "G19 ZI0 C0 ", anything else "G17 ". Then come "G40
                        // ", "G49 " in mill mode, the work offset and " G80 G90". Plane 1 in mill
                        // mode with "G55" gives "G18 G40 G49 G55 G80 G90"; plane 0 without mill,
                        // with "G54.1" and "P03", gives "G17 G40 G54.1 P03 G80 G90".
                        string sTempLine = "G17 ";
                        if (CbPlane.SelectedIndex == 1)
                        {
                            sTempLine = "G18 ";
                        }
                        if (CbPlane.SelectedIndex == 2)
                        {
                            sTempLine = "G19 ";
                        }
                        if (CbPlane.SelectedIndex == 3)
                        {
                            sTempLine = "G17 XI0 C0 ";
                        }
                        if (CbPlane.SelectedIndex == 4)
                        {
                            sTempLine = "G19 ZI0 C0 ";
                        }
                        sTempLine += "G40 ";
                        if (CbMill.Checked)
                        {
                            sTempLine += "G49 ";
                        }
                        string sSelWork = CbWoff.SelectedItem.ToString();
                        // CbWoff2's entry is appended only when the list has entries, which is the
                        // case once CbWoff_SelectedIndexChanged has filled it for index 6 or 7.
                        if (WorkNrSeparated && CbWoff2.Items.Count > 0)
                        {
                            sSelWork += " " + CbWoff2.SelectedItem.ToString();
                        }
                        iLine.strLine = sTempLine + sSelWork + " G80 G90";
                        nctViewer1.Lines.Add(iLine);
                        for (int i = 0; i < iProgramList.Count; i++)
                        {
                            iLine.strLine = iProgramList[i];
                            nctViewer1.Lines.Add(iLine);
                        }
                    }

                    // Both branches refresh the scrollbar; only a viewer that has lines is made
                    // visible.
                    if (nctViewer1.Lines.Count > 0)
                    {
                        nctViewer1.Visible = true;
                        nctViewer1.SetScrollBar();
                    }
                    else
                    {
                        nctViewer1.SetScrollBar();
                    }

                    // A finished conversion re-enables opening, text, graph, copy and save.
                    // Loading settings stays tied to the settings view being checked, and the
                    // property item to the graph view being both enabled and checked.
                    MiDxfText.Enabled = true;
                    MiDxfIn.Enabled = true;
                    Label1.Enabled = MiDxfIn.Enabled;
                    MiDxfGraph.Enabled = true;
                    MiDxfCopy.Enabled = true;
                    MiDxfSave.Enabled = true;
                    MiDxfProperty.Enabled = MiDxfGraph.Enabled && MiDxfGraph.Checked;
                    if (MiDxfSet.Checked)
                    {
                        MiDxfLoad.Enabled = true;
                    }
                    else
                    {
                        MiDxfLoad.Enabled = false;
                    }
                    LoadButton.Enabled = MiDxfLoad.Enabled;
                    if (softkeyForm != null && Activ)
                    {
                        softkeyForm.softkey.ChangeText();
                    }

                    // An open property panel is refreshed with the item properties of the new
                    // result.
                    if (MiDxfProperty.Checked)
                    {
                        labelProperty.Text = dxfControl.GetItemsProperty();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported through the message event with a textgraph prefix
                // instead of being thrown back into dxfControl.
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.SpecialMessage, "Dxf textgraph error:" + ex.Message);
            }
        }

        /// <summary>
        /// Load notifications from dxfControl. A finished LayerChange rebuilds the layer combo and
        /// grid from the control's layer list. DxfChange with LoadStart and not Finished marks the
        /// start of a read; any other DxfChange ends it, with Finished meaning success and its
        /// absence meaning failure, which resets the views and reopens the file dialog.
        /// </summary>
        private void DxfControl_EventLoadDxfFile(FDXFcontrol.ChangeIndex LoadIndex, bool LoadStart, bool Finished, Control sender)
        {
            try
            {
                if (LoadIndex == FDXFcontrol.ChangeIndex.LayerChange)
                {
                    if (Finished)
                    {
                        // Digits for the zero-padded layer number are Log10(count)+1, truncated: 9
                        // layers give 1 digit ("T9"), and 10 to 99 layers give 2 ("T01" to "T12").
                        // With no layers the loop below never runs, so the value goes unused.
                        int iNrOfDigits = (int)Math.Log10(dxfControl.LayerListCount) + 1;
                        CbLayer.SuspendLayout();
                        CbLayer.Items.Clear();
                        dataLayer.Items.Clear();
                        // GetEnumLayerListInit rewinds the enumeration that GetEnumLayerList then
                        // steps through; a false return skips that slot without adding a row.
                        dxfControl.GetEnumLayerListInit();
                        for (int iLayer = 0; iLayer < dxfControl.LayerListCount; iLayer++)
                        {
                            LayerProperties iLayerProperty = new LayerProperties();
                            if (dxfControl.GetEnumLayerList(ref iLayerProperty))
                            {
                                // The combo label is the layer name in double quotes, a space, and
                                // T plus the padded one-based number, e.g. "Walls" in quotes
                                // followed by T03. CbLayer_SelectedIndexChanged and
                                // SetSubValueOfTools recover the name by taking the first
                                // space-separated token and dropping its first and last character.
                                string sLayerName = "\"" + iLayerProperty.Name + "\" T" + (iLayerProperty.Index + 1).ToString().PadLeft(iNrOfDigits, '0');
                                CbLayer.Items.Add(sLayerName);
                                // Row Text is the one-based layer number; the name and show flag
                                // are the first two SubItems, with the percent added as a third in
                                // cutting mode. In this layer-change path the show flag is written
                                // as "1" for every layer, while the full-load path uses each
                                // layer's Visible value.
                                DataListViewItem newItem = new DataListViewItem((iLayerProperty.Index + 1).ToString());
                                newItem.SubItems.Add(iLayerProperty.Name);
                                newItem.SubItems.Add("1");
                                if (CuttingModeEnabled)
                                {
                                    newItem.SubItems.Add(iLayerProperty.FeedPercent.ToString());
                                }
                                dataLayer.Items.Add(newItem);
                            }
                        }
                        dataLayer.InvalidateScrollbar(true);
                        if (CbLayer.Items.Count > 0)
                        {
                            CbLayer.SelectedIndex = 0;
                        }
                        CbLayer.ResumeLayout();
                        CbLayer.Invalidate();
                        // The recalculation timer is started here only for a layer change flagged
                        // LoadStart, and only when no run is already pending.
                        if (!ReCalcTimer.Enabled & LoadStart)
                        {
                            ReCalcTimer.Enabled = true;
                        }
                    }
                }
                else if (LoadIndex == FDXFcontrol.ChangeIndex.DxfChange)
                {
                    // A read is starting. DXFfile must already point at the file, which
                    // ReadDxfFile ensures. The bar is reset to 0, and ProgressBarBoxTimer then
                    // feeds it from the control's progress.
                    if (LoadStart && !Finished)
                    {
                        TbInput.Text = DXFfile.FullName;
                        Text = Caption + ": " + TbInput.Text;
                        ProgressBarBoxTimer.Enabled = true;
                        progressBar.Visible = true;
                        progressBar.Value = 0;
                        progressBar.BringToFront();
                    }
                    else
                    {
                        ProgressBarBoxTimer.Enabled = false;
                        if (Finished)
                        {
                            progressBar.Visible = false;
                            CbLayer.SuspendLayout();
                            CbLayer.Items.Clear();
                            dataLayer.Items.Clear();
                            int iNrOfDigits = (int)Math.Log10(dxfControl.LayerListCount) + 1;
                            dxfControl.GetEnumLayerListInit();
                            for (int iLayer = 0; iLayer < dxfControl.LayerListCount; iLayer++)
                            {
                                LayerProperties iLayerProperty = new LayerProperties();
                                if (dxfControl.GetEnumLayerList(ref iLayerProperty))
                                {
                                    string sLayerName = "\"" + iLayerProperty.Name + "\" T" + (iLayerProperty.Index + 1).ToString().PadLeft(iNrOfDigits, '0');
                                    CbLayer.Items.Add(sLayerName);
                                    DataListViewItem newItem = new DataListViewItem((iLayerProperty.Index + 1).ToString());
                                    newItem.SubItems.Add(iLayerProperty.Name);
                                    newItem.SubItems.Add(iLayerProperty.Visible ? "1" : "0");
                                    if (CuttingModeEnabled)
                                    {
                                        newItem.SubItems.Add(iLayerProperty.FeedPercent.ToString());
                                    }
                                    dataLayer.Items.Add(newItem);
                                }
                            }
                            dataLayer.InvalidateScrollbar(true);
                            // On success the settings view becomes current and every control in it
                            // is enabled.
                            MiDxfSet.Enabled = true;
                            MiDxfSet.Checked = true;
                            for (int i = 0; i < SettingsPanel.Controls.Count; i++)
                            {
                                SettingsPanel.Controls[i].Enabled = true;
                            }

                            // The loop above enabled every settings control, so the Z-display
                            // handler runs again to disable the ones its checked state keeps
                            // locked.
                            checkDispZaxis_CheckStateChanged(null, null);
                            for (int i = 0; i < LExtraSettings.Controls.Count; i++)
                            {
                                LExtraSettings.Controls[i].Enabled = true;
                            }
                            SettingsPanel.Visible = true;
                            MiDxfLoad.Enabled = true;
                            LoadButton.Enabled = MiDxfLoad.Enabled;
                            MiDxfText.Checked = false;
                            MiDxfGraph.Checked = false;
                            MiDxfMultiSel.Enabled = MiDxfGraph.Checked;
                            MiDxfUndo.Enabled = MiDxfGraph.Checked;
                            if (softkeyForm != null && Activ)
                            {
                                softkeyForm.softkey.ChangeText();
                            }
                            // Selecting layer 0 fills the boxes from the stored values through
                            // CbLayer_SelectedIndexChanged, which also marks the form modified and
                            // the layer changed. The resets below run after it and therefore win,
                            // so a freshly loaded file starts unmodified and with no layer change.
                            if (CbLayer.Items.Count > 0)
                            {
                                CbLayer.SelectedIndex = 0;
                            }
                            CbLayer.ResumeLayout();
                            CbLayer.Invalidate();
                            Modified = false;
                            bLayerChanged = false;
                            // From here on typed values are stored, and the timer triggers the
                            // first program calculation.
                            BackWrite = false;
                            ReCalcTimer.Enabled = true;
                        }
                        else
                        {
                            // On failure only opening stays available, and the file dialog is
                            // shown again at once.
                            SettingsPanel.Visible = false;
                            MiDxfIn.Enabled = true;
                            Label1.Enabled = MiDxfIn.Enabled;
                            MiDxfText.Enabled = false;
                            MiDxfGraph.Enabled = false;
                            MiDxfSave.Enabled = false;
                            MiDxfLoad.Enabled = false;
                            MiDxfProperty.Enabled = MiDxfGraph.Enabled && MiDxfGraph.Checked;
                            LoadButton.Enabled = MiDxfLoad.Enabled;
                            MiDxfIn_Command();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Load errors are reported through the message event with a loadready prefix
                // instead of reaching dxfControl.
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.SpecialMessage, "Dxf loadready error:" + ex.Message);
            }
        }

        /// <summary>
        /// The part guarded by GetAfterLoad renames combo items and grid headers that already
        /// exist, checking counts first so a two-column grid is handled as well. The rest assigns
        /// texts to all labels and menu items on every call, and the base runs last.
        /// </summary>
        protected override void SetLanguageModified()
        {
            if (GetAfterLoad())
            {
                FDXFConvert_Language.Culture = TelmeDor.Language.Culture;
                if (comboType.Items.Count == 2)
                {
                    comboType.Items[0] = FDXFConvert_Language.MillLathe;
                    comboType.Items[1] = FDXFConvert_Language.MillLathe1;
                }
                if (dataLayer.Columns.Count >= 2)
                {
                    dataLayer.Columns[0].Text = FDXFConvert_Language.WindowLabel3;
                    dataLayer.Columns[1].Text = FDXFConvert_Language.WindowShow;
                    if (dataLayer.Columns.Count > 2)
                    {
                        dataLayer.Columns[2].Text = FDXFConvert_Language.WindowPercent;
                    }
                    dataLayer.InvalidateColumn();
                }
            }

            checkDispZaxis.Text = FDXFConvert_Language.WindowDisZ;
            labelTyp.Text = FDXFConvert_Language.WindowComboType;
            CbExtra.Text = FDXFConvert_Language.WindowCbExtra;
            Label1.Text = FDXFConvert_Language.WindowLabel1;
            Label10.Text = FDXFConvert_Language.WindowLabel10;
            Label11.Text = FDXFConvert_Language.WindowLabel11;
            Label12.Text = FDXFConvert_Language.WindowLabel12;
            Label13.Text = FDXFConvert_Language.WindowLabel13;
            Label14.Text = FDXFConvert_Language.WindowLabel14;
            Label3.Text = FDXFConvert_Language.WindowLabel3;
            Label4.Text = FDXFConvert_Language.WindowLabel4;
            Label5.Text = FDXFConvert_Language.WindowLabel5;
            Label6.Text = FDXFConvert_Language.WindowLabel6;
            Label7.Text = FDXFConvert_Language.WindowLabel7;
            Label8.Text = FDXFConvert_Language.WindowLabel8;
            Label9.Text = FDXFConvert_Language.WindowLabel9;
            LMirorrI.Text = FDXFConvert_Language.WindowLMirorrI;
            LOffsetI.Text = FDXFConvert_Language.WindowLOffsetI;
            LOffsetII.Text = FDXFConvert_Language.WindowLOffsetII;
            LRotate.Text = FDXFConvert_Language.WindowLRotate;
            LScaleI.Text = FDXFConvert_Language.WindowLScaleI;
            LScaleII.Text = FDXFConvert_Language.WindowLScaleII;
            MiDxfCopy.Text = FDXFConvert_Language.WindowMiDxfCopy;
            MiDxfGraph.Text = FDXFConvert_Language.WindowMiDxfGraph + " ●→■";
            MiDxfIn.Text = FDXFConvert_Language.WindowMiDxfIn;
            MiDxfLoad.Text = FDXFConvert_Language.WindowMiDxfLoad;
            MiDxfSave.Text = FDXFConvert_Language.WindowMiDxfSave;
            MiDxfSet.Text = FDXFConvert_Language.WindowMiDxfSet;
            MiDxfText.Text = FDXFConvert_Language.WindowMiDxfText;
            ReButton.Text = FDXFConvert_Language.WindowReButton;
            MiDxfWay.Text = FDXFConvert_Language.WindowReDirection;
            LoadButton.Text = FDXFConvert_Language.WindowMiDxfLoad;
            MiDxfMultiSel.Text = FDXFConvert_Language.WindowSelMulti;
            MiDxfUndo.Text = FDXFConvert_Language.WindowSelUndo;
            MiDxfWPSet.Text = FDXFConvert_Language.WindowMg54set;
            MiDxfWPSetArc.Text = FDXFConvert_Language.WindowMg54setcircle;
            MiDxfWPReset.Text = FDXFConvert_Language.WindowMg54reset;
            MiDxfSelectCirc.Text = FDXFConvert_Language.WindowMselCircle;
            MiDxfSelectPoint.Text = FDXFConvert_Language.WindowMselPoints;

            MiDxfTol.Text = FDXFConvert_Language.WindowMTolerance;

            MiDxfView.Text = FDXFConvert_Language.WindowMiDxfView;
            MiDxfFixBBar.Text = FDXFConvert_Language.WindowMiDxfFixBtn;
            MiDxfAngleStep.Text = FDXFConvert_Language.WindowMiDxfAgleStep;
            MiDxfGrid.Text = FDXFConvert_Language.WindowMiDxfGrid;
            MiDxfHatch.Text = "Hatch draw";
            MiDxfSpline.Text = "Spline calc new";

            MiDxfSelAnother.Text = FDXFConvert_Language.WindowSelWay;
            MiDxfSelBack.Text = FDXFConvert_Language.WindowSelBack + " <<";
            MiDxfSelNext.Text = FDXFConvert_Language.WindowSelNext + " >>";
            MiDxfSelPolyChain.Text = "Poly " + FDXFConvert_Language.WindowSelChain;
            MiDxfSelOne.Text = FDXFConvert_Language.WindowSelOnes;
            MiDxfSelChain.Text = FDXFConvert_Language.WindowSelChain;
            MiDxfSelModes.Text = FDXFConvert_Language.WindowSelModes;
            MiDxfProperty.Text = FDXFConvert_Language.WindowSelProp;

            MiDxfLayers.Text = FDXFConvert_Language.Layer;
            MiDxfLayersHide.Text = FDXFConvert_Language.WindowLayerHide;
            MiDxfLayersOnly.Text = FDXFConvert_Language.WindowLayerShowThis;
            MiDxfLayersAll.Text = FDXFConvert_Language.WindowLayerShowAll;

            base.SetLanguageModified();
        }

        /// <summary>
        /// During a user resize dxfControl is told to stop drawing, and OnResize and
        /// MiDxfProperty_EventUp skip their graph recalculation while this flag is set.
        /// </summary>
        protected override void FormResizingStartStop(bool start)
        {
            if (dxfControl != null)
            {
                dxfControl.StopDrawingUnderResizing = start;
            }
            base.FormResizingStartStop(start);
        }
        #endregion Own Methods

        #region Override Methods

        /// <summary>
        /// Only the first dropped path counts. A .dxf file (any case) resets the menus through
        /// BadDxfFile, pushes the current settings and reads the drawing; an .ini file loads stored
        /// values and then pushes the settings. The base class is called in every case.
        /// </summary>
        protected override void OnDragDropPrivate(string[] filenames, int dropevent)
        {
            if (filenames.Length > 0)
            {
                if (filenames[0].Length > 0)
                {
                    FileInfo fi = new FileInfo(filenames[0]);
                    string ext = fi.Extension.ToLower();
                    if (ext == ".dxf")
                    {
                        BadDxfFile();
                        GetDxfParamValues();
                        ReadDxfFile(filenames[0]);
                    }
                    if (ext == ".ini")
                    {
                        ReadIniFile(filenames[0]);
                        GetDxfParamValues();
                    }
                }
            }

            base.OnDragDropPrivate(filenames, dropevent);
        }

        /// <summary>
        /// In text view the wheel scrolls the viewer. In graph view the position is shifted into
        /// dxfControl's coordinates by subtracting the Left and Top of each ancestor from
        /// dxfControl.Parent up to, but not including, this form; with one ancestor at (0, 30), a
        /// wheel at (100, 50) becomes (100, 20). The event reaches dxfControl only when that point
        /// lies inside it, and the base runs afterwards in every case.
        /// </summary>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            if (MiDxfText.Checked)
            {
                nctViewer1.ScrollWheel(Clicks, Delta);
            }
            if (MiDxfGraph.Checked)
            {
                int ActCtrlLeft = 0;
                int ActCtrlTop = 0;
                for (Control ctrl = dxfControl.Parent; ctrl != null; ctrl = ctrl.Parent)
                {
                    if (ctrl == this)
                    {
                        break;
                    }
                    ActCtrlLeft += ctrl.Left;
                    ActCtrlTop += ctrl.Top;
                }
                MouseEventArgs iMouseEventArgs = new MouseEventArgs(e.Button, e.Clicks, e.X - ActCtrlLeft, e.Y - ActCtrlTop, e.Delta);
                if (iMouseEventArgs.X >= 0 && iMouseEventArgs.X < dxfControl.Width && iMouseEventArgs.Y >= 0 && iMouseEventArgs.Y < dxfControl.Height)
                {
                    dxfControl.MouseWheelEvent(iMouseEventArgs, Clicks, Delta);
                }
            }

            base.MouseWheelEvent(e, Clicks, Delta);
        }

        /// <summary>
        /// Releases the dialogs and the conversion control, and the order matters: the three
        /// dxfControl events are removed before the control is disposed. Each released field is set
        /// to null so the null checks in the parameter handler, the timers, the tolerance commands
        /// and the deactivate and resize paths skip their work afterwards.
        /// </summary>
        protected override void DisposeAll()
        {
            if (nctOpenFileDialog1 != null)
            {
                nctOpenFileDialog1.Dispose();
            }
            nctOpenFileDialog1 = null;

            if (nctSaveFileDialog1 != null)
            {
                nctSaveFileDialog1.Dispose();
            }
            nctSaveFileDialog1 = null;

            if (dxfControl != null)
            {
                dxfControl.EventLoadDxfFile -= new FDXFcontrol.EventLoadDxfFileDelegate(DxfControl_EventLoadDxfFile);
                dxfControl.EventMenuEnabledCheckedChange -= new FDXFcontrol.EventMenuEnabledCheckedChangeDelegate(DxfControl_EventMenuEnabledCheckedChange);
                dxfControl.EventTextGraphReady -= new FDXFcontrol.EventTextGraphReadyDelegate(DxfControl_EventTextGraphReady);
                dxfControl.Dispose();
            }
            dxfControl = null;

            if (labelProperty != null)
            {
                labelProperty.Dispose();
            }
            labelProperty = null;

            ProgressBarBoxTimer.Enabled = false; // it reads dxfControl (a load that never finished leaves it on)
            DXFfile = null;
            if (nfi != null)
            {
                nfi = null;
            }
            base.DisposeAll();
        }

        /// <summary>
        /// Before AfterInit only the base runs. Afterwards a changed ClientSizeMain resizes the
        /// text panel and brings the settings panel forward when neither view is checked. In graph
        /// view it also resizes DxfPanel and recalculates the graph unless a resize is in progress;
        /// that branch calls the base itself and returns, so the base runs once.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (AfterInit)
            {
                if (ClientSizeMain.Width != WindowSize.Width || ClientSizeMain.Height != WindowSize.Height)
                {

                    nctPanel2.Size = new Size(ClientSizeMain.Width, ClientSizeMain.Height);

                    if (!MiDxfText.Checked && !MiDxfGraph.Checked)
                    {
                        SettingsPanel.BringToFront();
                    }

                    if (MiDxfGraph.Checked)
                    {
                        WindowSize = ClientSizeMain;
                        base.OnResize(e);

                        DxfPanel.Size = new Size(ClientSizeMain.Width, ClientSizeMain.Height);
                        if (!dxfControl.StopDrawingUnderResizing)
                        {
                            dxfControl.CalcGraphObjectListOnlyGraph();
                        }
                        return;
                    }
                    else
                    {
                        WindowSize = ClientSizeMain;
                    }
                }
            }

            base.OnResize(e);
        }

        /// <summary>
        /// Ctrl+Z resets the work point through MiDxfWPReset_Command rather than undoing a
        /// selection, and Ctrl+A selects all items in dxfControl. Other keys only reach the base.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.Z)
                {
                    MiDxfWPReset_Command();
                }
                else if (e.KeyCode == Keys.A)
                {
                    dxfControl.Command_SelectAll();
                }
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Sets the tolerance from the increment of the first channel marked as used, or from 3
        /// (0.001) if no channel is. MiDxfTol2 is unchecked first because the designer checks it,
        /// then the matching item is checked: 1 gives 0.1 with MiDxfTol0, 4 gives 0.0001 with
        /// MiDxfTol3, 6 gives 0.000001 with MiDxfTol5. Increment 7 sets 0.0000001 with no item
        /// checked, and any other value leaves the tolerance and the checks untouched.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                int iChannel_Increment = 3;
                for (int i = 0; i < Config.NumberOfChannels; i++)
                {
                    if (Params.Channel[i].Used)
                    {
                        iChannel_Increment = Params.ChIncrement[i];
                        break;
                    }
                }
                MiDxfTol2.Checked = false;
                switch (iChannel_Increment)
                {
                    case 1:
                        MiDxfTol0.Checked = true;
                        dxfControl.ToleranceValue = 0.1;
                        break;
                    case 2:
                        MiDxfTol1.Checked = true;
                        dxfControl.ToleranceValue = 0.01;
                        break;
                    case 3:
                        MiDxfTol2.Checked = true;
                        dxfControl.ToleranceValue = 0.001;
                        break;
                    case 4:
                        MiDxfTol3.Checked = true;
                        dxfControl.ToleranceValue = 0.0001;
                        break;
                    case 5:
                        MiDxfTol4.Checked = true;
                        dxfControl.ToleranceValue = 0.00001;
                        break;
                    case 6:
                        MiDxfTol5.Checked = true;
                        dxfControl.ToleranceValue = 0.000001;
                        break;
                    case 7:
                        dxfControl.ToleranceValue = 0.0000001;
                        break;
                }

                // Selecting plane 0 runs CbPlane_SelectedIndexChanged, which fills the diameter
                // list before FDXFConvert_Load picks an entry from it.
                CbPlane.SelectedIndex = 0;
                // In cutting mode the Z-display box is checked, and its handler disables the
                // per-layer fields. The layer grid, hidden at start, is toggled open, and
                // ValueDefTool gets a fresh value set.
                if (CuttingModeEnabled)
                {
                    checkDispZaxis.Checked = CuttingModeEnabled;
                    LyrButton_MouseDown(null, null);
                    ValueDefTool = new FDXFcontrol.ValuesOfToolsStruckt(true, true);
                }
            }
            catch
            {
            }

            // base.OnLoad raises the Load event, so FDXFConvert_Load runs after this body and sees
            // the state set here.
            base.OnLoad(e);
        }

        /// <summary>
        /// Once the first paint has happened, a file queued by the Comment setter is read here. The
        /// flag is cleared first so later activations do not read the file again, and a null
        /// DXFfile leaves it unread.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            ResumeLayout(false);
            if (nctViewer1 != null)
            {
                nctViewer1.Active = true;
            }
            base.OnActivated(e);
            if (bFirst)
            {
                if (bOpenAfterActivated)
                {
                    bOpenAfterActivated = false;
                    if (DXFfile == null)
                    {
                        return;
                    }
                    else
                    {
                        BadDxfFile();
                        GetDxfParamValues();
                        ReadDxfFile(DXFfile.FullName);
                    }
                }
            }
        }

        /// <summary>
        /// Deactivation makes both dxfControl and the viewer inactive, while activation only
        /// reactivates the viewer.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            if (dxfControl != null)
            {
                dxfControl.SetActive(false);
            }
            if (nctViewer1 != null)
            {
                nctViewer1.Active = false;
            }
            base.OnDeactivate(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Without this the static parameter event would keep calling this form and keep it
        /// reachable after its window is gone.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            AlnoTo.Parameters.Params.EventParModified -= new AlnoTo.Parameters.Params.EventParModifiedDelegate(Params_EventParModified);
            base.OnHandleDestroyed(e);
        }
        #endregion Override Methods

        /// <summary>
        /// Load handler raised from OnLoad's base call. It syncs the extra-settings visibility,
        /// derives machine type, plane and diameter mode from channel 0, sizes the layer grid
        /// columns and re-pushes the chosen tolerance.
        /// </summary>
        private void FDXFConvert_Load(object sender, System.EventArgs e)
        {
            try
            {
                CbExtra_CheckStateChanged(CbExtra, new EventArgs());

                int iLineIndex = 0;
                if (Params.Channel[iLineIndex].Used)
                {
                    // A lathe channel selects type 1, which unchecks CbMill through
                    // comboType_SelectedIndexChanged. This has to come before the plane choice
                    // below, which reads CbMill.
                    if (Params.Channel[iLineIndex].Type == Params.FormTypeEnum.Lathe)
                    {
                        comboType.SelectedIndex = 1;
                    }
                    else
                    {
                        comboType.SelectedIndex = 0;
                    }
                    char c1 = 'X';
                    char c2 = 'Y';
                    // The channel's modal plane code picks the plane and the two axis letters to
                    // search for: 18 gives index 1 with X and Z, and 19 gives index 2 with Y and
                    // Z. Otherwise mill mode gives index 0 with X and Y, and lathe mode gives
                    // index 3 with X and C.
                    if (Channel.ModalInfo.Ggroup[iLineIndex, (int)Channel.GGroup.Plane] == 18)
                    {
                        CbPlane.SelectedIndex = 1;
                        c2 = 'Z';
                    }
                    else
                        if (Channel.ModalInfo.Ggroup[iLineIndex, (int)Channel.GGroup.Plane] == 19)
                    {
                        CbPlane.SelectedIndex = 2;
                        c1 = 'Y';
                        c2 = 'Z';
                    }
                    else
                        if (CbMill.Checked)
                    {
                        CbPlane.SelectedIndex = 0;
                    }
                    else
                    {
                        CbPlane.SelectedIndex = 3;
                        c2 = 'C';
                    }

                    int iAx1 = -1;
                    int iAx2 = -1;
                    int iGlobAxisIndex = -1;
                    char cAxName = ' ';
                    // Walks the channel's axes and matches the first letter of each global axis
                    // name against the two letters. The search stops once both are found, and an
                    // axis whose letter never appears stays -1.
                    for (int iAxis = 0; iAxis < Channel.Positions.ChannelAxisList[iLineIndex].Count; iAxis++)
                    {
                        iGlobAxisIndex = Channel.Positions.CalGlobalAxisIndex(iAxis, iLineIndex);
                        if (iGlobAxisIndex != -1)
                        {
                            if (Params.Axis[iGlobAxisIndex].Name.Length > 0)
                            {
                                cAxName = Params.Axis[iGlobAxisIndex].Name[0];
                            }
                            else
                            {
                                cAxName = ' ';
                            }
                        }

                        if (cAxName == c1)
                        {
                            iAx1 = iGlobAxisIndex;
                        }
                        if (cAxName == c2)
                        {
                            iAx2 = iGlobAxisIndex;
                        }
                        if (iAx1 != -1 && iAx2 != -1)
                        {
                            break;
                        }
                    }
                    // Diameter mode comes from the two axes. Diam1 is 0 when the first axis is a
                    // diameter axis, else 1; a diameter second axis gives 3 - Diam1, a radius one
                    // gives 1 - Diam1. So both diameter gives 3, only the second gives 2, only the
                    // first gives 1 and neither gives 0, matching the order
                    // CbPlane_SelectedIndexChanged puts in the list.
                    if (iAx1 != -1 && iAx2 != -1)
                    {
                        int Diam1 = 1;
                        if (Measure.Axes.AxData[iAx1].Diam)
                        {
                            Diam1 = 0;
                        }
                        if (Measure.Axes.AxData[iAx2].Diam)
                        {
                            CbDiam.SelectedIndex = 3 - Diam1;
                        }
                        else
                        {
                            CbDiam.SelectedIndex = 1 - Diam1;
                        }
                    }
                }

                // On a grid wider than 140 the show column becomes 60; the percent column, if
                // present, becomes 105 and adds 75 to the sum, and the name column takes the rest
                // minus 52. At width 400 with three columns: 60 + 75 = 135, so the name column
                // gets 400 - 135 - 52 = 213. Any failure here leaves the widths as they were.
                try
                {
                    if (dataLayer.Width > 140)
                    {
                        dataLayer.Columns[1].Width = 60;
                    }
                    int iSumColWidth = dataLayer.Columns[1].Width;
                    if (dataLayer.Columns.Count > 2)
                    {
                        dataLayer.Columns[2].Width = 105;
                        iSumColWidth += dataLayer.Columns[2].Width - 30;
                    }
                    dataLayer.Columns[0].Width = dataLayer.Width - iSumColWidth - 18 - 34;
                    dataLayer.InvalidateColumn();
                }
                catch
                {
                }

                MiDxfMultiSel.Enabled = MiDxfGraph.Checked;
                MiDxfUndo.Enabled = MiDxfGraph.Checked;

                // OnLoad already set the tolerance value; this re-applies it through the command
                // when one of the middle three items is checked.
                if (MiDxfTol1.Checked)
                {
                    MiDxfTol1_Command();
                }
                else if (MiDxfTol2.Checked)
                {
                    MiDxfTol2_Command();
                }
                else if (MiDxfTol3.Checked)
                {
                    MiDxfTol3_Command();
                }
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.SpecialMessage, "DxfConvert load error: " + ex.Message);
            }
        }

        #region Events

        /// <summary>
        /// SettingsPanel resize: lays out the settings page in two label-and-field columns whenever
        /// the panel size changed. Each field takes 1/4.2 of the panel width, halved for the two
        /// work-offset combos in separated mode, so width 840 gives 200 and 100. Controls inside
        /// nested panels get the same font and sizes, and each nested panel itself is sized further
        /// down.
        /// </summary>
        private void nctPanel1_Resize(object sender, System.EventArgs e)
        {
            if (Panel1Size.Width != SettingsPanel.Width || Panel1Size.Height != SettingsPanel.Height)
            {
                Font iFont = Font;
                TbSafe.Font = iFont;
                foreach (Control ctrl in SettingsPanel.Controls)
                {
                    if (!(ctrl is VELRETORPanel))
                    {
                        ctrl.Font = iFont;
                        if (ctrl is ComboBox && WorkNrSeparated)
                        {
                            if (ctrl == CbWoff || ctrl == CbWoff2)
                            {
                                ctrl.Width = (int)((float)SettingsPanel.Width / 4.2) / 2;
                            }
                            else
                            {
                                ctrl.Width = (int)((float)SettingsPanel.Width / 4.2);
                            }
                        }
                        else
                        {
                            ctrl.Width = (int)((float)SettingsPanel.Width / 4.2);
                        }
                        ctrl.Height = TbSafe.Height;
                    }
                    else
                    {
                        foreach (Control ctrl2 in ctrl.Controls)
                        {
                            ctrl2.Font = iFont;
                            if (ctrl2 is ComboBox && WorkNrSeparated)
                            {
                                if (ctrl2 == CbWoff || ctrl2 == CbWoff2)
                                {
                                    ctrl2.Width = (int)((float)SettingsPanel.Width / 4.2) / 2;
                                }
                                else
                                {
                                    ctrl2.Width = (int)((float)SettingsPanel.Width / 4.2);
                                }
                            }
                            else
                            {
                                ctrl2.Width = (int)((float)SettingsPanel.Width / 4.2);
                            }

                            ctrl2.Height = TbSafe.Height;
                        }
                    }
                }

                // iDist1 centers the taller combos on the text-box rows: with heights 30 and 24 it
                // is 3, which moves the combos 3 pixels up. It is zero when the combos are not
                // taller.
                int iDist1 = comboType.Height - TbFeed.Height;
                if (iDist1 > 0)
                {
                    iDist1 = iDist1 / 2;
                }
                else
                {
                    iDist1 = 0;
                }

                // iDist2 is the vertical gap: the height left after nine rows, split ten ways, so
                // height 400 with 28-pixel rows gives (400 - 252) / 10 = 14. iDist is the
                // horizontal gap that leaves three equal gaps around two label-and-field columns.
                int iDist2 = (SettingsPanel.Height - 9 * TbInput.Height) / 10;
                if (iDist2 < 0)
                {
                    iDist2 = 0;
                }
                int iDist = (SettingsPanel.Width - 2 * (Label1.Width + TbFeed.Width)) / 3;
                TbInput.Width = SettingsPanel.Width - iDist - iDist - Label1.Width;
                // Left-column rows from the top are: file button and path, type and Z-display box,
                // layer, feed, spindle direction, work offset, plane, and diameter. Each row sits
                // one row height plus iDist2 below the previous one.
                Label1.Location = new Point(iDist, iDist2);
                TbInput.Location = new Point(Label1.Left + Label1.Width, iDist2);
                labelTyp.Location = new Point(iDist, Label1.Top + Label1.Height + iDist2);
                comboType.Location = new Point(labelTyp.Left + labelTyp.Width, labelTyp.Top - iDist1);
                checkDispZaxis.Bounds = new Rectangle(comboType.Left + comboType.Width + comboType.Left / 4, labelTyp.Top - iDist1,
                    comboType.Width + comboType.Left * 3 / 4, comboType.Height);
                Label3.Location = new Point(iDist, labelTyp.Top + labelTyp.Height + iDist2);
                CbLayer.Location = new Point(Label3.Left + Label3.Width, Label3.Top - iDist1);
                Label11.Location = new Point(iDist, Label3.Top + Label3.Height + iDist2);
                TbFeed.Location = new Point(Label11.Left + Label11.Width, Label11.Top);
                Label6.Location = new Point(iDist, Label11.Top + Label11.Height + iDist2);
                CbRotDir.Location = new Point(Label6.Left + Label6.Width, Label6.Top - iDist1);
                Label5.Location = new Point(iDist, Label6.Top + Label6.Height + iDist2);
                CbWoff.Location = new Point(Label5.Left + Label5.Width, Label5.Top - iDist1);
                CbWoff2.Location = new Point(Label5.Left + Label5.Width + CbRotDir.Width / 2, Label5.Top - iDist1);
                Label7.Location = new Point(iDist, Label5.Top + Label5.Height + iDist2);
                CbPlane.Location = new Point(Label7.Left + Label7.Width, Label7.Top - iDist1);
                Label8.Location = new Point(iDist, Label7.Top + Label7.Height + iDist2);
                CbDiam.Location = new Point(Label8.Left + Label8.Width, Label8.Top - iDist1);
                // The right column starts at the layer row with color, followed by revolution,
                // safe distance, depth, plunge and retract, each aligned with a left-column row.
                Label4.Location = new Point(CbLayer.Left + CbLayer.Width + iDist, Label3.Top);
                CbColor.Location = new Point(Label4.Left + Label4.Width, Label4.Top - iDist1);
                Label12.Location = new Point(Label4.Left, Label11.Top);
                TbRev.Location = new Point(CbColor.Left, Label11.Top);
                Label9.Location = new Point(Label4.Left, Label6.Top);
                TbSafe.Location = new Point(TbRev.Left, Label6.Top);
                Label10.Location = new Point(Label9.Left, Label5.Top);
                TbDepth.Location = new Point(TbSafe.Left, Label5.Top);
                Label13.Location = new Point(Label9.Left, Label7.Top);
                TbPlunge.Location = new Point(TbSafe.Left, Label7.Top);
                Label14.Location = new Point(Label9.Left, Label8.Top);
                TbRetract.Location = new Point(TbSafe.Left, Label8.Top);
                // The extra-settings panel lies over the right column, six rows tall with five
                // gaps, so CbExtra_CheckStateChanged hides those right-column fields while the
                // panel is shown.
                LExtraSettings.Location = new Point(CbLayer.Left + CbLayer.Width + iDist, Label3.Top);
                LExtraSettings.Size = new Size((int)(2 * SettingsPanel.Width / 4.2),
                    6 * TbSafe.Height + 5 * iDist2);
                LOffsetI.Location = new Point(0, 0);
                TbOffsetI.Location = new Point(LOffsetI.Left + LOffsetI.Width, LOffsetI.Top);
                LOffsetII.Location = new Point(LOffsetI.Left, LOffsetI.Height + LOffsetI.Top + iDist2);
                TbOffsetII.Location = new Point(TbOffsetI.Left, LOffsetII.Top);
                LRotate.Location = new Point(LOffsetI.Left, LOffsetII.Height + LOffsetII.Top + iDist2);
                TbRotate.Location = new Point(TbOffsetI.Left, LRotate.Top);
                LScaleI.Location = new Point(LOffsetI.Left, LRotate.Height + LRotate.Top + iDist2);
                TbScaleI.Location = new Point(TbOffsetI.Left, LScaleI.Top);
                LScaleII.Location = new Point(LOffsetI.Left, LScaleI.Height + LScaleI.Top + iDist2);
                TbScaleII.Location = new Point(TbOffsetI.Left, LScaleII.Top);
                LMirorrI.Location = new Point(LOffsetI.Left, LScaleII.Height + LScaleII.Top + iDist2);
                CbMirror.Location = new Point(TbOffsetI.Left, LMirorrI.Top);

                // In the bottom row the gap lets the re-read button, CbMill and CbExtra share the
                // width in four gaps. CbMill sits on LoadButton's position, and CbExtra stretches
                // to the right edge.
                iDist = (SettingsPanel.Width - ReButton.Width - CbExtra.Width - CbMill.Width) / 4;
                if (iDist < 0)
                {
                    iDist = 0;
                }
                // The layer button hangs 25 pixels left of CbLayer. The layer grid covers the
                // right column from the Z-display row down to the retract row, the same area as
                // the extra settings, which is why LyrButton_MouseDown unchecks CbExtra.
                LyrButton.Bounds = new Rectangle(CbLayer.Left - 25, CbLayer.Top, 25, CbLayer.Height);
                dataLayer.Bounds = new Rectangle(Label4.Left, checkDispZaxis.Top, TbRev.Left + TbRev.Width - Label4.Left,
                    Label14.Top + Label14.Height - checkDispZaxis.Top);
                progressBar.Bounds = new Rectangle(iDist, SettingsPanel.Height / 2 - 20,
                                        SettingsPanel.Width - iDist * 2, 40);
                ReButton.Location = new Point(iDist, Label8.Top + Label8.Height + iDist2);
                LoadButton.Location = new Point(ReButton.Left + ReButton.Width + iDist, ReButton.Top);
                CbMill.Location = new Point(ReButton.Left + ReButton.Width + iDist,
                    ReButton.Top);
                CbExtra.Location = new Point(CbMill.Left + CbMill.Width + iDist,
                    ReButton.Top);
                CbExtra.Width = SettingsPanel.Width - CbExtra.Left;

                // The size is stored before the form height changes, so a nested resize to the
                // same panel size returns at once. If the content overflows, the form grows to the
                // bottom of the plunge row plus one gap and the menu bar height.
                Panel1Size = SettingsPanel.Size;
                if (Label14.Top + Label14.Height + iDist2 > SettingsPanel.Height)
                {
                    int iMenuBarHeight = Display.MenuBarHeight;
                    Height = Label13.Top + Label13.Height + iDist2 + iMenuBarHeight;
                    OnResize(new EventArgs());
                }
            }
        }

        private void ComboUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        // changing the program contour by selecting diameter programming
        private void CbDiam_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modified = true;
            // While CbPlane_SelectedIndexChanged clears the list, this runs with index -1, so
            // dxfControl briefly holds -1 until index 0 is selected.
            dxfControl.SelectedIndexDiam = (FDXFcontrol.DiamProperty)CbDiam.SelectedIndex;
        }

        //changing the program contour by selecting the working plane
        private void CbPlane_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modified = true;
            // Rebuilds the diameter list for the chosen plane. Each plane's four entries keep one
            // order, with index bit 0 marking the first axis as diameter and bit 1 the second, so
            // 3 means both are diameter; FDXFConvert_Load computes its index on that basis. The
            // plane is pushed before the diameter.
            CbDiam.Items.Clear();
            switch (CbPlane.SelectedIndex)
            {
                case 0:
                    CbDiam.Items.Add("XRad;  YRad");
                    CbDiam.Items.Add("XDiam; YRad");
                    CbDiam.Items.Add("XRad;  YDiam");
                    CbDiam.Items.Add("XDiam; YDiam");
                    break;
                case 1:
                    CbDiam.Items.Add("XRad;  ZRad");
                    CbDiam.Items.Add("XDiam; ZRad");
                    CbDiam.Items.Add("XRad;  ZDiam");
                    CbDiam.Items.Add("XDiam; ZDiam");
                    break;
                case 2:
                    CbDiam.Items.Add("YRad;  ZRad");
                    CbDiam.Items.Add("YDiam; ZRad");
                    CbDiam.Items.Add("YRad;  ZDiam");
                    CbDiam.Items.Add("YDiam; ZDiam");
                    break;
                case 3:
                    CbDiam.Items.Add("XRad;  CRad");
                    CbDiam.Items.Add("XDiam; CRad");
                    CbDiam.Items.Add("XRad;  CDiam");
                    CbDiam.Items.Add("XDiam; CDiam");
                    break;
                case 4:
                    CbDiam.Items.Add("CRad;  ZRad");
                    CbDiam.Items.Add("CDiam; ZRad");
                    CbDiam.Items.Add("CRad;  ZDiam");
                    CbDiam.Items.Add("CDiam; ZDiam");
                    break;
            }
            CbDiam.SelectedIndex = 0;
            dxfControl.SelectedIndexPlane = (FDXFcontrol.PlaneProperty)CbPlane.SelectedIndex;
            dxfControl.SelectedIndexDiam = (FDXFcontrol.DiamProperty)CbDiam.SelectedIndex;
        }

        /// <summary>
        /// Puts the menus into the state for having no drawing: the settings page is shown, only
        /// opening is allowed, the views are unchecked and the re-read button is disabled. It is
        /// used before each new read, by MiDxfIn_Command, after a failed view switch and when the
        /// settings page has no layers.
        /// </summary>
        private void BadDxfFile()
        {
            SettingsPanel.Visible = true;
            MiDxfIn.Enabled = true;
            Label1.Enabled = MiDxfIn.Enabled;
            MiDxfSet.Enabled = false;
            MiDxfText.Enabled = false;
            MiDxfGraph.Enabled = false;
            MiDxfLoad.Enabled = false;
            LoadButton.Enabled = MiDxfLoad.Enabled;
            MiDxfSet.Checked = false;
            MiDxfText.Checked = false;
            MiDxfCopy.Enabled = false;
            MiDxfGraph.Checked = false;
            MiDxfProperty.Enabled = MiDxfGraph.Enabled && MiDxfGraph.Checked;
            MiDxfMultiSel.Enabled = MiDxfGraph.Checked;
            MiDxfUndo.Enabled = MiDxfGraph.Checked;
            ReButton.Enabled = false;
            if (softkeyForm != null && Activ)
            {
                softkeyForm.softkey.ChangeText();
            }
        }

        private void AllTextBox_TextChanged(object sender, EventArgs e)
        {
            Modified = true;
            SetSubValueOfTools();
        }

        /// <summary>
        /// Shared by CbLayer and CbColor. It loads the stored values of the selected layer and
        /// color, or ValueDefTool in Z-display mode, into the value boxes. BackWrite stays true
        /// while the six boxes are filled, so their TextChanged handler cannot store a half-updated
        /// set, such as a new depth with the old feed, into the table.
        /// </summary>
        private void CbLayer_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modified = true;
            bLayerChanged = true;
            if (CbLayer.SelectedItem != null && CbColor.SelectedItem != null)
            {
                BackWrite = true;
                FDXFcontrol.ValuesOfToolsStruckt iValuesOfTools;
                if (checkDispZaxis.Checked)
                {
                    iValuesOfTools = ValueDefTool;
                }
                else
                {
                    // The name comes from the label's first token: the token "Walls" with its
                    // quotes is 7 characters, and Substring(1, 5) gives Walls.
                    string[] Schicht = CbLayer.SelectedItem.ToString().Split(' ');
                    string LayerName = Schicht[0];
                    LayerName = LayerName.Substring(1, LayerName.Length - 2);
                    iValuesOfTools = GetValueOfTools(LayerName, CbColor.SelectedIndex);
                }
                // Filling these boxes also runs TbSafe_TextChanged, which arms the recalculation
                // timer outside Z-display mode.
                TbDepth.Text = ConvertToString(iValuesOfTools.WorkDepth);
                TbFeed.Text = ConvertToString(iValuesOfTools.Feed);
                TbPlunge.Text = ConvertToString(iValuesOfTools.PlungeFeed);
                TbRetract.Text = ConvertToString(iValuesOfTools.RetractFeed);
                TbRev.Text = ConvertToString(iValuesOfTools.Revolution);
                TbSafe.Text = ConvertToString(iValuesOfTools.SafeDistance);
                // Stored spindle directions 3 to 5 map to CbRotDir indexes 0 to 2; a value outside
                // that range leaves the combo as it was.
                if (iValuesOfTools.SpindleDirection - 3 >= 0 && iValuesOfTools.SpindleDirection - 3 <= 2)
                {
                    CbRotDir.SelectedIndex = iValuesOfTools.SpindleDirection - 3;
                }
                BackWrite = false;
            }
            GetDxfParamValues();
        }

        /// <summary>
        /// Stores index + 3 as the spindle direction through SetSubValueOfTools;
        /// CbLayer_SelectedIndexChanged reverses the mapping.
        /// </summary>
        private void CbRotDir_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modified = true;
            SetSubValueOfTools();
        }

        /// <summary>
        /// Stores one value set and grows the table as needed. Each missing layer up to the target
        /// gets a one-entry list holding a default set, and missing colors are filled with entry 0
        /// of that layer, so unset colors inherit color 0. With 2 layers stored, layer index 4 and
        /// color 3, layers 2 to 4 are added, layer 4 gets entries 1 to 3 from entry 0, and entry 3
        /// is then replaced. An unknown layer name (-1) stores nothing.
        /// </summary>
        private void SetValueOfTools(string LayerName, int ColorIndex, FDXFcontrol.ValuesOfToolsStruckt iValuesOfTools)
        {
            int myDxfLayerListIndex = dxfControl.LayerList_IndexOfKey(LayerName);
            for (int i = ValuesOfTools.Count; i <= myDxfLayerListIndex; i++)
            {
                FDXFcontrol.ValuesOfToolsStruckt iTempValuesOfTools = new FDXFcontrol.ValuesOfToolsStruckt(true, false);
                List<FDXFcontrol.ValuesOfToolsStruckt> ColorOfLayer = new List<FDXFcontrol.ValuesOfToolsStruckt>();
                ColorOfLayer.Add(iTempValuesOfTools);
                ValuesOfTools.Add(ColorOfLayer);
            }
            if (myDxfLayerListIndex > -1)
            {
                for (int i = ValuesOfTools[myDxfLayerListIndex].Count; i <= ColorIndex; i++)
                {
                    FDXFcontrol.ValuesOfToolsStruckt iTempValuesOfTools = new FDXFcontrol.ValuesOfToolsStruckt(true, false);
                    if (ValuesOfTools[myDxfLayerListIndex].Count > 0)
                    {
                        iTempValuesOfTools = ValuesOfTools[myDxfLayerListIndex][0];
                    }
                    ValuesOfTools[myDxfLayerListIndex].Add(iTempValuesOfTools);
                }
                ValuesOfTools[myDxfLayerListIndex][ColorIndex] = iValuesOfTools;
            }
        }

        /// <summary>
        /// Reads one value set. A layer beyond the table returns FDXFcontrol's default, a color
        /// beyond the layer's list returns entry 0, and an empty list returns a default-constructed
        /// set. An unknown name (-1) passes the count check, indexing with -1 throws, and the catch
        /// returns the default.
        /// </summary>
        private FDXFcontrol.ValuesOfToolsStruckt GetValueOfTools(string LayerName, int ColorIndex)
        {
            int myDxfLayerListIndex = dxfControl.LayerList_IndexOfKey(LayerName);
            if (ValuesOfTools.Count <= myDxfLayerListIndex)
            {
                return FDXFcontrol.GetDefaultValue();
            }
            else
            {
                FDXFcontrol.ValuesOfToolsStruckt iValuesOfTools = new FDXFcontrol.ValuesOfToolsStruckt(true, false);
                try
                {
                    if (ValuesOfTools[myDxfLayerListIndex].Count > ColorIndex)
                    {
                        iValuesOfTools = ValuesOfTools[myDxfLayerListIndex][ColorIndex];
                    }
                    else
                    {
                        if (ValuesOfTools[myDxfLayerListIndex].Count > 0)
                        {
                            iValuesOfTools = ValuesOfTools[myDxfLayerListIndex][0];
                        }
                    }
                }
                catch (Exception ex)
                {
                    string sCatch = ex.Message;
                    iValuesOfTools = FDXFcontrol.GetDefaultValue();
                }
                return iValuesOfTools;
            }
        }

        /// <summary>
        /// Collects the six boxes and the direction into a new value set and stores it, except
        /// while BackWrite is set or before AfterInit. Each box is parsed on its own, so text that
        /// does not parse leaves that field as the fresh instance had it. NoAxis3 is true when the
        /// safe distance equals the depth, for example both 2.0.
        /// </summary>
        private void SetSubValueOfTools()
        {
            if (!BackWrite && AfterInit)
            {
                FDXFcontrol.ValuesOfToolsStruckt iValuesOfTools = new FDXFcontrol.ValuesOfToolsStruckt();
                try
                {
                    iValuesOfTools.Feed = Convert.ToDouble(TbFeed.Text.Replace('.', cDecimal).Replace(',', cDecimal));
                }
                catch
                {
                }
                try
                {
                    iValuesOfTools.PlungeFeed = Convert.ToDouble(TbPlunge.Text.Replace('.', cDecimal).Replace(',', cDecimal));
                }
                catch
                {
                }
                try
                {
                    iValuesOfTools.RetractFeed = Convert.ToDouble(TbRetract.Text.Replace('.', cDecimal).Replace(',', cDecimal));
                }
                catch
                {
                }
                try
                {
                    iValuesOfTools.Revolution = Convert.ToDouble(TbRev.Text.Replace('.', cDecimal).Replace(',', cDecimal));
                }
                catch
                {
                }
                try
                {
                    iValuesOfTools.SafeDistance = Convert.ToDouble(TbSafe.Text.Replace('.', cDecimal).Replace(',', cDecimal));
                }
                catch
                {
                }
                try
                {
                    iValuesOfTools.WorkDepth = Convert.ToDouble(TbDepth.Text.Replace('.', cDecimal).Replace(',', cDecimal));
                }
                catch
                {
                }

                iValuesOfTools.SpindleDirection = CbRotDir.SelectedIndex + 3;
                if (iValuesOfTools.SafeDistance == iValuesOfTools.WorkDepth)
                {
                    iValuesOfTools.NoAxis3 = true;
                }
                else
                {
                    iValuesOfTools.NoAxis3 = false;
                }

                // Normal mode stores under the selected layer name and color; Z-display mode
                // stores the single default set instead.
                if (!checkDispZaxis.Checked)
                {
                    string[] Schicht = CbLayer.SelectedItem.ToString().Split(' ');
                    string LayerName = Schicht[0];
                    LayerName = LayerName.Substring(1, LayerName.Length - 2);
                    SetValueOfTools(LayerName, CbColor.SelectedIndex, iValuesOfTools);
                }
                else
                {
                    ValueDefTool = iValuesOfTools;
                }
            }
        }

        /// <summary>
        /// Shows the settings page. With layers listed it re-enables loading, saving and both
        /// views; otherwise it falls back to BadDxfFile.
        /// </summary>
        private void MiDxfSet_Command()
        {
            SettingsPanel.Visible = true;
            nctPanel2.Visible = false;
            DxfPanel.Visible = false;
            if (CbLayer.Items.Count > 0)
            {
                MiDxfLoad.Enabled = true;
                MiDxfSave.Enabled = true;
                MiDxfText.Enabled = true;
                MiDxfGraph.Enabled = true;
                LoadButton.Enabled = MiDxfLoad.Enabled;
                MiDxfProperty.Enabled = MiDxfGraph.Enabled && MiDxfGraph.Checked;
                if (softkeyForm != null && Activ)
                {
                    softkeyForm.softkey.ChangeText();
                }
            }
            else
            {
                BadDxfFile();
            }
        }

        /// <summary>
        /// Text view needs a valid object list in dxfControl; without one the user is told and the
        /// menus drop back to the no-drawing state.
        /// </summary>
        private void MiDxfText_Command()
        {
            if (dxfControl.GetGraphObjectListOk)
            {
                SettingsPanel.Visible = false;
                nctPanel2.Visible = true;
                DxfPanel.Visible = false;
            }
            else
            {
                VELRETORMessageBox.Show(this, FDXFConvert_Language.DXFError);
                BadDxfFile();
            }
            MiDxfMultiSel.Enabled = MiDxfGraph.Checked;
            MiDxfUndo.Enabled = MiDxfGraph.Checked;
        }

        /// <summary>
        /// Joins all viewer lines, each followed by a line break, and puts the result on the
        /// clipboard; an empty viewer leaves the clipboard untouched. Failures are logged and shown
        /// with the text from Config.GetMemoryException.
        /// </summary>
        private void MiDxfCopy_Command()
        {
            try
            {
                if (dxfControl.GetGraphObjectListOk)
                {
                    string sTemp = "";
                    for (int i = 0; i < nctViewer1.Lines.Count; i++)
                    {
                        sTemp = sTemp + nctViewer1.Lines[i].strLine + Environment.NewLine;
                    }
                    if (sTemp.Length > 0)
                    {
                        Clipboard.SetDataObject(sTemp);
                    }
                }
                else
                {
                    VELRETORMessageBox.Show(this, CommonText.TextAskValueNotCorrect);
                }
            }
            catch (Exception ex)
            {
                string s = "DxfCopy: " + Config.GetMemoryException(ex);
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.SpecialMessage, "Convert: " + s);
                VELRETORMessageBox.Show(this, s);
            }
        }

        private void MiDxfWPSet_Command()
        {
            dxfControl.Command_DxfWPSet();
        }

        private void MiDxfWPSetArc_Command()
        {
            dxfControl.Command_DxfWPSetArc();
        }

        /// <summary>
        /// Both work-point checks are cleared before the reset, so the menu does not keep showing a
        /// work-point mode as active.
        /// </summary>
        private void MiDxfWPReset_Command()
        {
            try
            {
                MiDxfWPSet.Checked = false;
                MiDxfWPSetArc.Checked = false;
                dxfControl.Command_DxfWPReset();
            }
            catch (Exception ex)
            {
                string s = "WPReset: " + Config.GetMemoryException(ex);
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.SpecialMessage, "Dxf: " + s);
                VELRETORMessageBox.Show(this, s);
            }
        }

        /// <summary>
        /// Selection errors are logged through the message event and shown to the user instead of
        /// propagating into the menu.
        /// </summary>
        private void MiDxfSelectCirc_Command()
        {
            try
            {
                dxfControl.Command_DxfSelectCirc();
            }
            catch (Exception ex)
            {
                string s = "SelectError: " + Config.GetMemoryException(ex);
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.SpecialMessage, "Dxf: " + s);
                VELRETORMessageBox.Show(this, s);
            }
        }

        private void MiDxfSelectPoint_Command()
        {
            try
            {
                dxfControl.Command_DxfSelectPoint();
            }
            catch (Exception ex)
            {
                string s = "SelectError: " + Config.GetMemoryException(ex);
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.SpecialMessage, "Dxf: " + s);
                VELRETORMessageBox.Show(this, s);
            }
        }

        private void MiDxfWay_Command()
        {
            dxfControl.Command_DxfWay();
        }

        /// <summary>
        /// Each View item hands its current check state to dxfControl or to a static switch. The
        /// static ones (grid after paint, new spline calculation) affect every instance.
        /// </summary>
        private void MiDxfFixBBar_Command()
        {
            dxfControl.VisibleFixButtonBar = MiDxfFixBBar.Checked;
        }

        /// <summary>
        /// Checked selects the older converter version; unchecked selects the one set in the
        /// constructor.
        /// </summary>
        private void MiDxfOldVer_Command()
        {
            dxfControl.SettingsDxfConverterVersion = MiDxfOldVer.Checked ? DxfConverterVersion.Before20200512 : DxfConverterVersion.CAD20200512;
        }

        /// <summary>
        /// The grid is redrawn immediately instead of waiting for the next recalculation.
        /// </summary>
        private void MiDxfGrid_Command()
        {
            dxfControl.VisibleGridLines = MiDxfGrid.Checked;
            dxfControl.DrawGridLines();
        }

        private void MiDxfGrid2_Command()
        {
            FDXFcontrol.GridLinesDrawAfterPaint = MiDxfGrid2.Checked;
        }

        private void MiDxfHatch_Command()
        {
            dxfControl.VisibleHatch = MiDxfHatch.Checked;
        }
        private void MiDxfSpline_Command()
        {
            FDxfTextGraph.SplineCalcNew = MiDxfSpline.Checked;
        }
        /// <summary>
        /// Asks for a new minimum angle step, showing and parsing it with the culture-independent
        /// format. Only a positive number is taken: "0.5" sets 0.5, while "0", a negative number or
        /// an empty entry keeps the old value. Parse errors are swallowed.
        /// </summary>
        private void MiDxfAngleStep_Command()
        {
            try
            {
                VELRETORPopUpForm fv = new VELRETORPopUpForm(this);
                fv.TextCaption = FDXFConvert_Language.DataInput;
                fv.TextTitle = FDXFConvert_Language.EnterMinStep;
                fv.TextValue = dxfControl.ToleranceAngleStep.ToString(nfi);
                fv.OnlyNumber = true;
                fv.DecNumber = true;
                if (fv.ShowDialog() == DialogResult.OK)
                {
                    if (fv.TextValue.Length > 0)
                    {
                        double dTemp = Convert.ToDouble(fv.TextValue, nfi);
                        if (dTemp > 0)
                        {
                            dxfControl.ToleranceAngleStep = dTemp;
                        }
                    }
                }
                fv.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Graph view needs a valid object list. With one, it shows DxfPanel, enables re-reading
        /// and lets dxfControl draw; without one, it clears the text, warns and resets the menus.
        /// The selection and property items follow the graph check in both cases.
        /// </summary>
        private void MiDxfGraph_Command()
        {
            if (dxfControl.GetGraphObjectListOk)
            {
                SettingsPanel.Visible = false;
                nctPanel2.Visible = false;
                ReButton.Enabled = true;
                DxfPanel.Visible = true;
                dxfControl.Command_DxfGraph();
            }
            else
            {
                nctViewer1.ClearAllItems(false);
                VELRETORMessageBox.Show(this, FDXFConvert_Language.DXFError);
                BadDxfFile();
            }

            MiDxfMultiSel.Enabled = MiDxfGraph.Checked;
            MiDxfUndo.Enabled = MiDxfGraph.Checked;
            MiDxfProperty.Enabled = MiDxfGraph.Enabled && MiDxfGraph.Checked;
        }

        /// <summary>
        /// The first paint opens the initial drawing: a file set through Comment is read, otherwise
        /// the open dialog appears. bFirst is set first, so paints during the read or the dialog do
        /// not start it again, and from then on the Modified setter retitles the form.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!this.bFirst)
            {
                bFirst = true;
                if (DXFfile != null)
                {
                    ReadDxfFile(DXFfile.FullName);
                }
                else
                {
                    MiDxfIn_Command();
                }

                ResumeLayout(false);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Keeps the viewer filling the text panel.
        /// </summary>
        private void nctPanel2_Resize(object sender, EventArgs e)
        {
            nctViewer1.Width = nctPanel2.Width;
            nctViewer1.Height = nctPanel2.Height - 0;
        }

        /// <summary>
        /// Each checked view saves in its own way, in the order text, settings, then graph. Every
        /// default name is DXFfile's name without its extension and backslashes, so part.dxf
        /// suggests part. An existing file is not overwritten while NCAccessProtect[0] is set.
        /// </summary>
        private void MiDxfSave_Command()
        {
            if (MiDxfText.Checked && nctViewer1.Lines.Count > 0)
            {
                nctSaveFileDialog1.Filter = CommonText.TextFilesFilterNct;
                string saveAsFileName = DXFfile.Name.Replace(DXFfile.Extension, "");
                saveAsFileName = saveAsFileName.Replace("\\", "");
                nctSaveFileDialog1.FileName = saveAsFileName;

                if (nctSaveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        saveAsFileName = nctSaveFileDialog1.FileName;
                        // Adds .nct when the chosen name does not end with it in any case.
                        // filexist then tells the file-modified event whether an existing file was
                        // replaced.
                        if (saveAsFileName.Length < 4 || saveAsFileName.Substring(saveAsFileName.Length - 4).ToLower() != ".nct")
                        {
                            saveAsFileName = saveAsFileName + ".nct";
                        }
                        bool filexist = new FileInfo(saveAsFileName).Exists;
                        if (filexist && AlnoTo.Common.State.NCAccessProtect[0])
                        {
                            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                            return;
                        }

                        StreamWriter SaveFile = new StreamWriter(File.Open(saveAsFileName, FileMode.Create), Config.EncodingDefault, 512);
                        using (SaveFile)
                        for (int i = 0; i < nctViewer1.Lines.Count; i++)
                        {
                            SaveFile.WriteLine(nctViewer1.Lines[i].strLine);
                        }
                        SaveFile.Close();
                        VELRETOREventClass.EventFileModifiedFire(saveAsFileName, filexist);
                        VELRETOREventClass.EventSetMsgFromCSharpFire(0, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.FileSaved, "Dxf: '" + saveAsFileName + "'");
                    }
                    catch (Exception exep)
                    {
                        string s = Config.GetMemoryException(exep);
                        VELRETORMessageBox.Show(this, s);
                    }
                }
            }
            // Settings are written by FDxfSettingsSave on a below-normal thread so the form stays
            // responsive, and a second save is refused while the previous one still runs.
            if (MiDxfSet.Checked)
            {
                if (FDSS != null && FDSS.WorkRun)
                {
                    VELRETORMessageBox.Show(this, FDXFConvert_Language.LastSaving);
                }
                else
                {
                    nctSaveFileDialog1.Filter = CommonText.TextFilesFilterIni;
                    string saveAsFileName = DXFfile.Name.Replace(DXFfile.Extension, "");
                    saveAsFileName = saveAsFileName.Replace("\\", "");
                    nctSaveFileDialog1.FileName = saveAsFileName;

                    if (nctSaveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        saveAsFileName = nctSaveFileDialog1.FileName;
                        if (saveAsFileName.Length < 4 || saveAsFileName.Substring(saveAsFileName.Length - 4).ToLower() != ".ini")
                        {
                            saveAsFileName = saveAsFileName + ".ini";
                        }
                        FileInfo iFileInfo = new FileInfo(saveAsFileName);
                        if (iFileInfo.Exists && AlnoTo.Common.State.NCAccessProtect[0])
                        {
                            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                            return;
                        }

                        FDSS = new FDxfSettingsSave(this, saveAsFileName);
                        Thread newThread = new Thread(new ThreadStart(FDSS.SaveSettingsThread));
                        newThread.Priority = ThreadPriority.BelowNormal;
                        newThread.Name = "SaveDxfSetThread";
                        newThread.Start();
                    }
                }
            }
            // For a graph save, the dialog's one-based FilterIndex picks the format: 2 JPEG, 3
            // GIF, 4 PNG and anything else BMP. The matching extension is appended when the name's
            // last four characters differ from it.
            if (MiDxfGraph.Checked)
            {
                FileDialogSaveNew nctSaveFileDialog2 = new FileDialogSaveNew(this);
                nctSaveFileDialog2.Filter = CommonText.TextFilesFilterBmp + "|" + CommonText.TextFilesFilterJpg + "|"
                    + CommonText.TextFilesFilterGif + "|" + CommonText.TextFilesFilterPng;
                string saveAsFileName = DXFfile.Name.Replace(DXFfile.Extension, "");
                saveAsFileName = saveAsFileName.Replace("\\", "");
                nctSaveFileDialog2.FileName = saveAsFileName;

                if (nctSaveFileDialog2.ShowDialog() == DialogResult.OK && nctSaveFileDialog2.FileName != "")
                {
                    try
                    {
                        FileInfo fi = new FileInfo(nctSaveFileDialog2.FileName);
                        if (fi.Exists && AlnoTo.Common.State.NCAccessProtect[0])
                        {
                            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                            return;
                        }

                        int iNameLent = nctSaveFileDialog2.FileName.Length;
                        string Extend = nctSaveFileDialog2.FileName.Substring(iNameLent - 4, 4);

                        ImageFormat iImageFormat = null;
                        switch (nctSaveFileDialog2.FilterIndex)
                        {
                            case 2:
                                if (Extend != ".jpg")
                                {
                                    nctSaveFileDialog2.FileName += ".jpg";
                                }
                                iImageFormat = ImageFormat.Jpeg;
                                break;
                            case 3:
                                if (Extend != ".gif")
                                {
                                    nctSaveFileDialog2.FileName += ".gif";
                                }
                                iImageFormat = ImageFormat.Gif;
                                break;
                            case 4:
                                if (Extend != ".png")
                                {
                                    nctSaveFileDialog2.FileName += ".png";
                                }
                                iImageFormat = ImageFormat.Png;
                                break;
                            default:
                                if (Extend != ".bmp")
                                {
                                    nctSaveFileDialog2.FileName += ".bmp";
                                }
                                iImageFormat = ImageFormat.Bmp;
                                break;
                        }

                        if (FDGS != null && FDGS.WorkRun)
                        {
                            VELRETORMessageBox.Show(this, FDXFConvert_Language.LastSaving);
                        }
                        else
                        {
                            // The saved message is sent when the writer thread is started. The
                            // bitmap is taken from dxfControl on this thread and written on a
                            // lowest-priority thread.
                            VELRETOREventClass.EventSetMsgFromCSharpFire(0, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.FileSaved, "Dxf: '" + nctSaveFileDialog2.FileName + "'");

                            FDGS = new FDxfGraphSave(dxfControl.GetBitmapGraph(), nctSaveFileDialog2.FileName, iImageFormat);

                            Thread newThread = new Thread(new ThreadStart(FDGS.SaveGraphThread));
                            newThread.Priority = ThreadPriority.Lowest;
                            newThread.Name = "SaveDxfBmpThread";
                            newThread.Start();
                        }
                    }
                    catch (Exception exep)
                    {
                        string s = Config.GetMemoryException(exep);
                        VELRETORMessageBox.Show(this, s);
                    }
                }
                nctSaveFileDialog2.Dispose();
            }
        }

        /// <summary>
        /// Lets the user pick an .ini file and merges its values into the table; failures are
        /// logged and shown together with the ini error text.
        /// </summary>
        private void MiDxfLoad_Command()
        {
            try
            {
                nctOpenFileDialog1.Filter = CommonText.TextFilesFilterIni;

                if (nctOpenFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    ReadIniFile(nctOpenFileDialog1.FileName);
                }
            }
            catch (Exception exep)
            {
                string s = Config.GetMemoryException(exep);
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.SpecialMessage, "Dxf: " + s);
                VELRETORMessageBox.Show(this, FDXFConvert_Language.IniError + "\r\n" + s);
            }
        } // load settings

        /// <summary>
        /// Reads stored values line by line. Each non-empty line holds a layer name, a color
        /// number, a keyword and a value, separated by single spaces; Begin starts a new set, End
        /// stores it through SetValueOfTools, and the value keywords fill single fields. Unknown
        /// keywords are skipped, a missing or unparsable value takes the default set's value, and a
        /// line with fewer than three tokens throws to the caller.
        /// </summary>
        private void ReadIniFile(string filename)
        {
            FDXFcontrol.ValuesOfToolsStruckt iValuesOfTools = new FDXFcontrol.ValuesOfToolsStruckt();
            FDXFcontrol.ValuesOfToolsStruckt iDefValuesOfTools = new FDXFcontrol.ValuesOfToolsStruckt();
            bool bFirstLine = false;
            int iVersionOffset = 1;
            StreamReader iStreamReader = new StreamReader(filename, Config.EncodingDefault, true, 512);
            using (iStreamReader)
            while (!iStreamReader.EndOfStream)
            {
                string sRead = iStreamReader.ReadLine();
                // A first line containing "Version:" marks the newer format; that line is skipped
                // and color numbers are taken as they are. Without it color numbers are shifted by
                // one, so the line "Walls 0 End" stores color 0 in the new format and color 1 in
                // the old.
                if (!bFirstLine)
                {
                    if (sRead.IndexOf("Version:") != -1)
                    {
                        iVersionOffset = 0;
                        sRead = "";
                    }
                }
                bFirstLine = true;

                if (sRead.Length > 0)
                {
                    string[] sSplit = sRead.Split(' ');
                    switch (sSplit[2])
                    {
                        case "Begin":
                            iValuesOfTools = new FDXFcontrol.ValuesOfToolsStruckt();
                            break;
                        case "Feed":
                            try
                            {
                                // The '.' in the file is swapped for the current separator, so
                                // "12.5" parses as 12.5 in any culture.
                                iValuesOfTools.Feed = Convert.ToDouble(sSplit[3].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                            }
                            catch
                            {
                                iValuesOfTools.Feed = iDefValuesOfTools.Feed;
                            }
                            break;
                        case "PlungeFeed":
                            try
                            {
                                iValuesOfTools.PlungeFeed = Convert.ToDouble(sSplit[3].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                            }
                            catch
                            {
                                iValuesOfTools.PlungeFeed = iDefValuesOfTools.PlungeFeed;
                            }
                            break;
                        case "RetractFeed":
                            try
                            {
                                iValuesOfTools.RetractFeed = Convert.ToDouble(sSplit[3].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                            }
                            catch
                            {
                                iValuesOfTools.RetractFeed = iDefValuesOfTools.RetractFeed;
                            }
                            break;
                        case "Revolution":
                            try
                            {
                                iValuesOfTools.Revolution = Convert.ToDouble(sSplit[3].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                            }
                            catch
                            {
                                iValuesOfTools.Revolution = iDefValuesOfTools.Revolution;
                            }
                            break;
                        case "SafeDistance":
                            try
                            {
                                iValuesOfTools.SafeDistance = Convert.ToDouble(sSplit[3].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                            }
                            catch
                            {
                                iValuesOfTools.SafeDistance = iDefValuesOfTools.SafeDistance;
                            }
                            break;
                        case "SpindleDirection":
                            try
                            {
                                // The value is parsed as a double first, so "4.0" and "4" both
                                // give direction 4.
                                iValuesOfTools.SpindleDirection = Convert.ToInt32(Convert.ToDouble(sSplit[3].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            }
                            catch
                            {
                                iValuesOfTools.SpindleDirection = iDefValuesOfTools.SpindleDirection;
                            }
                            break;
                        case "WorkDepth":
                            try
                            {
                                iValuesOfTools.WorkDepth = Convert.ToDouble(sSplit[3].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                            }
                            catch
                            {
                                iValuesOfTools.WorkDepth = iDefValuesOfTools.WorkDepth;
                            }
                            break;
                        case "End":
                            // NoAxis3 follows the same rule as in SetSubValueOfTools: true when
                            // the safe distance equals the depth.
                            if (iValuesOfTools.SafeDistance == iValuesOfTools.WorkDepth)
                            {
                                iValuesOfTools.NoAxis3 = true;
                            }
                            else
                            {
                                iValuesOfTools.NoAxis3 = false;
                            }
                            // The name must match a key of dxfControl's layer list; otherwise
                            // SetValueOfTools stores nothing.
                            SetValueOfTools(sSplit[0], Convert.ToInt32(sSplit[1]) + iVersionOffset, iValuesOfTools);
                            break;
                    }
                }
            }
            iStreamReader.Close();
            VELRETOREventClass.EventSetMsgFromCSharpFire(0, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.FileOpened, "Dxf: '" + filename + "'");
            // After reading, the boxes are refilled from the table for the current layer and
            // color.
            CbLayer_SelectedIndexChanged(CbLayer, null);
        }

        private void LOpenFile_Click(object sender, EventArgs e)
        {
            MiDxfIn_Command();
        }

        /// <summary>
        /// Opens a DXF through the file dialog. Cancelling restores the settings state if a file
        /// was already loaded (TbInput holds its path), or otherwise resets the title to Caption.
        /// Errors reset the menus to the no-drawing state.
        /// </summary>
        private void MiDxfIn_Command()
        {
            try
            {
                MiDxfIn.Enabled = false;
                Label1.Enabled = MiDxfIn.Enabled;
                BadDxfFile();
                nctOpenFileDialog1.Filter = CommonText.TextFilesFilterDxf;

                if (nctOpenFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    bLayerChanged = false;
                    ReadDxfFile(nctOpenFileDialog1.FileName);
                }
                else
                {
                    MiDxfIn.Enabled = true;
                    Label1.Enabled = MiDxfIn.Enabled;
                    if (TbInput.Text.Length != 0)
                    {
                        MiDxfSet.Enabled = true;
                        ReButton.Enabled = true;
                        MiDxfCopy.Enabled = true;
                        MiDxfSet_Command();
                    }
                    else
                    {
                        Text = Caption;
                    }
                }
            }
            catch (Exception exep)
            {
                string s = Config.GetMemoryException(exep);
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.SpecialMessage, "Dxf: " + s);
                VELRETORMessageBox.Show(this, FDXFConvert_Language.DXFError + "\r\n" + s);
                BadDxfFile();
            }
        }

        /// <summary>
        /// DXFfile is set before the read because the load-start event takes the caption path from
        /// it. The layer lists are emptied so the load-finished event fills them anew.
        /// </summary>
        private void ReadDxfFile(string filename)
        {
            GetDxfParamValues();
            DXFfile = new FileInfo(filename);
            CbLayer.Items.Clear();
            dataLayer.Items.Clear();
            dxfControl.DxfFileRead(filename);
        }

        //Multiple DxfItems selection
        private void MiDxfMultiSel_Command()
        {
        }

        private void MiDxfUndo_Command()
        {
            UndoList();
        }

        /// <summary>
        /// The tolerance items write their step into dxfControl, with a null check for calls after
        /// DisposeAll.
        /// </summary>
        private void MiDxfTol0_Command()
        {
            if (dxfControl != null)
            {
                dxfControl.ToleranceValue = 0.1;
            }
        }

        private void MiDxfTol1_Command()
        {
            if (dxfControl != null)
            {
                dxfControl.ToleranceValue = 0.01;
            }
        }

        private void MiDxfTol2_Command()
        {
            if (dxfControl != null)
            {
                dxfControl.ToleranceValue = 0.001;
            }
        }

        private void MiDxfTol3_Command()
        {
            if (dxfControl != null)
            {
                dxfControl.ToleranceValue = 0.0001;
            }
        }

        private void MiDxfTol4_Command()
        {
            if (dxfControl != null)
            {
                dxfControl.ToleranceValue = 0.00001;
            }
        }

        private void MiDxfTol5_Command()
        {
            if (dxfControl != null)
            {
                dxfControl.ToleranceValue = 0.000001;
            }
        }

        /// <summary>
        /// Creates the property label on demand, for example after DisposeAll released it, adds it
        /// to ClientPanel and caps its font at 10 points.
        /// </summary>
        private void MiDxfProperty_EventDown(object sender, EventArgs e)
        {
            if (labelProperty == null)
            {
                labelProperty = new Label();
                labelProperty.BackColor = Display.ColorActiveBack;
                labelProperty.ForeColor = Display.ColorActiveText;
                labelProperty.Bounds = new Rectangle(Width - 200, 0, 200, Height);
                ClientPanel.Controls.Add(labelProperty);
                if (labelProperty.Font.Size > 10)
                {
                    labelProperty.Font = new Font(Font.Name, 10);
                }
                labelProperty.BringToFront();
            }
        }

        /// <summary>
        /// When checked, the label gets the current item properties and a 200-pixel strip at the
        /// right edge. The designer's property panel is shown or hidden with the check, and the
        /// graph is recalculated unless a resize is running.
        /// </summary>
        private void MiDxfProperty_EventUp(object sender, EventArgs e)
        {
            if (MiDxfProperty.Checked)
            {
                labelProperty.Text = dxfControl.GetItemsProperty();
                labelProperty.Bounds = new Rectangle(ClientSizeMain.Width - 200, 0, 200, ClientSizeMain.Height);
            }
            panelProperty.Visible = MiDxfProperty.Checked;
            if (!dxfControl.StopDrawingUnderResizing)
            {
                dxfControl.CalcGraphObjectListOnlyGraph();
            }
        }

        /// <summary>
        /// Chain and one-by-one selection exclude each other; both commands set dxfControl's mode
        /// and both checks.
        /// </summary>
        private void MiDxfSelChain_Command()
        {
            dxfControl.SetSelectChain(true);
            bSelChain = true;
            MiDxfSelChain.Checked = bSelChain;
            MiDxfSelOne.Checked = !bSelChain;
        }

        private void MiDxfSelOne_Command()
        {
            dxfControl.SetSelectChain(false);
            bSelChain = false;
            MiDxfSelChain.Checked = bSelChain;
            MiDxfSelOne.Checked = !bSelChain;
        }

        private void MiDxfSelPolyChain_Command()
        {
            dxfControl.SetPolyChain(MiDxfSelPolyChain.Checked);
        }

        /// <summary>
        /// Next and Back use the poly-chain variants while poly chain is checked, and the designer
        /// checks it at start.
        /// </summary>
        private void MiDxfSelNext_Command()
        {
            if (MiDxfSelPolyChain.Checked)
            {
                dxfControl.Command_DxfSelPolyNext();
            }
            else
            {
                dxfControl.Command_DxfSelNext();
            }
        }

        private void MiDxfSelBack_Command()
        {
            if (MiDxfSelPolyChain.Checked)
            {
                dxfControl.Command_DxfSelPolyBack();
            }
            else
            {
                dxfControl.Command_DxfSelBack();
            }
        }

        private void MiDxfSelAnother_Command()
        {
            dxfControl.Command_DxfSelAnother();
        }

        /// <summary>
        /// Shared TextChanged handler of the six value boxes. Outside Z-display mode a change
        /// disables the graph and text views, because the shown program no longer matches the
        /// values, stores the values and arms the 500 ms recalculation timer; the views come back
        /// when the new result arrives. In Z-display mode only the value set is stored.
        /// </summary>
        private void TbSafe_TextChanged(object sender, EventArgs e)
        {
            Modified = true;
            if (!checkDispZaxis.Checked)
            {
                if (MiDxfGraph.Enabled || MiDxfText.Enabled)
                {
                    MiDxfGraph.Enabled = false;
                    MiDxfText.Enabled = false;
                    if (softkeyForm != null && Activ)
                    {
                        softkeyForm.softkey.ChangeText();
                    }
                }
            }

            SetSubValueOfTools();
            if (!checkDispZaxis.Checked)
            {
                ReCalcTimer.Enabled = true;
            }
        }

        /// <summary>
        /// dxfControl's progress, expected between 0 and 1, is scaled to the bar's 0 to 1000 range,
        /// so 0.25 shows 250.
        /// </summary>
        private void ProgressBarBoxTimer_Tick(object sender, EventArgs e)
        {

            progressBar.Value = (int)(dxfControl.GetOpenProgressPercent*1000);

        }

        /// <summary>
        /// Formats with six decimals, forces '.' as the separator and trims trailing zeros down to
        /// one decimal digit: 12.5 gives "12.5", 3 gives "3.0", and 0.000001 stays "0.000001". It
        /// is used wherever stored values are written into the boxes.
        /// </summary>
        public static string ConvertToString(double TempValue)
        {
            string sTemp = String.Format("{0:F6}", TempValue).Replace(',', '.');
            string[] Teile = sTemp.Split('.');
            if (Teile.Length > 1)
            {
                if (Teile[1].Length > 1)
                {
                    while (Teile[1][Teile[1].Length - 1] == '0' && Teile[1].Length > 1)
                    {
                        Teile[1] = Teile[1].Remove(Teile[1].Length - 1);
                    }
                    sTemp = Teile[0] + '.' + Teile[1];
                }
            }
            return sTemp;
        }

        /// <summary>
        /// One-shot poll. While dxfControl is still computing, the timer stays on and tries again
        /// at the next tick; once the control is idle, the timer turns itself off and starts the
        /// program calculation, whose result arrives in DxfControl_EventTextGraphReady. After
        /// DisposeAll it just stops.
        /// </summary>
        private void ReCalcTimer_Tick(object sender, EventArgs e)
        {
            if (dxfControl != null)
            {
                if (!dxfControl.GetGraphWorkRun) // wait to Ready
                {
                    ReCalcTimer.Enabled = false;
                    dxfControl.CalcGraphObjectListWithProgram();
                }
            }
            else if (ReCalcTimer != null)
            {
                ReCalcTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Re-reads the current drawing with the current settings. The views and saving are
        /// disabled until the new result, the text is cleared and the form is marked unmodified.
        /// The flag passed is true when no layer or color change has happened since the last load
        /// or re-read.
        /// </summary>
        private void ReButton_Click(object sender, EventArgs e)
        {
            SettingsPanel.Visible = true;
            MiDxfIn.Enabled = true;
            Label1.Enabled = MiDxfIn.Enabled;
            MiDxfText.Enabled = false;
            MiDxfLoad.Enabled = false;
            LoadButton.Enabled = MiDxfLoad.Enabled;
            MiDxfGraph.Enabled = false;
            MiDxfSave.Enabled = false;
            nctViewer1.ClearAllItems(false);
            Modified = false;
            GetDxfParamValues();
            dxfControl.DxfFileReRead(!bLayerChanged);
            bLayerChanged = false;
        }

        private void LoadButton_Click(object sender, EventArgs e)
        {
            MiDxfLoad_Command();
        }

        private void LyrButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Toggles the layer grid, and the button stays down while the grid is visible. Showing the
        /// grid unchecks CbExtra because both occupy the right column. OnLoad calls this with null
        /// arguments, which the body never reads.
        /// </summary>
        private void LyrButton_MouseDown(object sender, MouseEventArgs e)
        {
            dataLayer.Visible = !dataLayer.Visible;
            LyrButton.StayDown = dataLayer.Visible;
            if (dataLayer.Visible)
            {
                CbExtra.Checked = false;
            }
        }

        private void DataLayer_EventClickOnColumn(object sender, int changedcol)
        {
            // Remembered so that a header double-click can still find the show column after
            // CurrentColIndex has moved on.
            iLastDataLayerCol = changedcol;
        }

        /// <summary>
        /// A double-click on the header row of the show column toggles all layers at once and then
        /// copies the layer list back into the grid. Rows are matched by their one-based number
        /// text; SubItems[0] is the name, [1] the show flag and [2] the percent in cutting mode.
        /// </summary>
        private void DataLayer_EventDoubleClick(object sender, EventArgs e)
        {
            if (dataLayer.CurrentRowIndex == -1)   // Zeile = -1 (Doppelklick auf Headerrow) 
            {
                if (dataLayer.CurrentColIndex == 1 || iLastDataLayerCol == 1) //Column 1 == Layer on off
                {
                    iLastDataLayerCol = -1;
                    Modified = true;
                    if (e == null)
                    {
                        dxfControl.ShowHideLayer("-2", -1);
                    }
                    else
                    {
                        dxfControl.ShowHideLayer("-1", -1);
                    }
                    dxfControl.GetEnumLayerListInit();
                    for (int iLayer = 0; iLayer < dxfControl.LayerListCount; iLayer++)
                    {
                        LayerProperties iLayerProperty = new LayerProperties();
                        if (dxfControl.GetEnumLayerList(ref iLayerProperty))
                        {
                            if (dataLayer.Items[iLayer].Text == (iLayerProperty.Index + 1).ToString())
                            {
                                dataLayer.Items[iLayer].SubItems[0].Text = iLayerProperty.Name;
                                dataLayer.Items[iLayer].SubItems[1].Text = (iLayerProperty.Visible ? "1" : "0");
                                if (dataLayer.Items[iLayer].SubItems.Count > 2)
                                {
                                    dataLayer.Items[iLayer].SubItems[2].Text = iLayerProperty.FeedPercent.ToString();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Commits a grid edit: the name and show columns (0 and 1) go to ShowHideLayer and the
        /// percent column (2) to SetLayerPercent, both with the row index. Errors are logged and
        /// shown, and the edit is not cancelled.
        /// </summary>
        private void dataLayer_ValidatingData(object sender, string value, int id, int row, int col, CancelEventArgs e)
        {
            try
            {
                Modified = true;
                if (col < 2)
                {
                    dxfControl.ShowHideLayer(value, row);
                }
                if (col == 2)
                {
                    dxfControl.SetLayerPercent(value, row);
                }
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.SpecialMessage, "Dxf layer on/off error:" + ex.Message);
                VELRETORMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Swaps the right column between the per-layer fields and the extra-settings panel, and
        /// brings the panel to the front or sends it back. FDXFConvert_Load also calls it to sync
        /// the initial state.
        /// </summary>
        private void CbExtra_CheckStateChanged(object sender, EventArgs e)
        {
            Modified = true;
            LExtraSettings.Visible = CbExtra.Checked;
            Label9.Visible = !CbExtra.Checked;
            TbSafe.Visible = !CbExtra.Checked;
            Label10.Visible = !CbExtra.Checked;
            TbDepth.Visible = !CbExtra.Checked;
            Label4.Visible = !CbExtra.Checked;
            CbColor.Visible = !CbExtra.Checked;
            Label12.Visible = !CbExtra.Checked;
            TbRev.Visible = !CbExtra.Checked;
            Label13.Visible = !CbExtra.Checked;
            TbPlunge.Visible = !CbExtra.Checked;
            Label14.Visible = !CbExtra.Checked;
            TbRetract.Visible = !CbExtra.Checked;
            foreach (Control ctrl in LExtraSettings.Controls)
            {
                ctrl.Visible = CbExtra.Checked;
            }
            if (CbExtra.Checked)
            {
                LExtraSettings.BringToFront();
            }
            else
            {
                LExtraSettings.SendToBack();
            }
            Invalidate(); // Bildschirm komplett neu zeichnen
        }

        /// <summary>
        /// Pushes the diameter mode together with the mill flag, and relabels the checkbox with the
        /// active type first.
        /// </summary>
        private void CbMill_CheckStateChanged(object sender, EventArgs e)
        {
            dxfControl.SelectedIndexDiam = (FDXFcontrol.DiamProperty)CbDiam.SelectedIndex;
            dxfControl.TypeModeMill = CbMill.Checked;
            if (CbMill.Checked)
            {
                CbMill.Text = FDXFConvert_Language.MillLathe + "/" + FDXFConvert_Language.MillLathe1;
            }
            else
            {
                CbMill.Text = FDXFConvert_Language.MillLathe1 + "/" + FDXFConvert_Language.MillLathe;
            }
        }

        /// <summary>
        /// Type 0 means mill mode; CbMill carries that flag on to dxfControl.
        /// </summary>
        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modified = true;
            CbMill.Checked = comboType.SelectedIndex == 0;
        }

        /// <summary>
        /// Z-display mode locks depth, retract, safe distance, plunge, color and layer, so every
        /// value goes to ValueDefTool; feed follows MiDxfSet.Enabled in cutting mode and the Z box
        /// otherwise. On checking, the depth text is parked once and replaced by the safe distance.
        /// Because the box is already checked, that change stores a set whose depth equals the safe
        /// distance, with NoAxis3 true, into ValueDefTool whenever storing is allowed. Unchecking
        /// restores the parked depth.
        /// </summary>
        private void checkDispZaxis_CheckStateChanged(object sender, EventArgs e)
        {
            Modified = true;
            TbDepth.Enabled = !checkDispZaxis.Checked;
            if (CuttingModeEnabled)
            {
                TbFeed.Enabled = MiDxfSet.Enabled;
            }
            else
            {
                TbFeed.Enabled = !checkDispZaxis.Checked;
            }
            TbRetract.Enabled = !checkDispZaxis.Checked;
            TbSafe.Enabled = !checkDispZaxis.Checked;
            TbPlunge.Enabled = !checkDispZaxis.Checked;
            CbColor.Enabled = !checkDispZaxis.Checked;
            CbLayer.Enabled = !checkDispZaxis.Checked;
            dxfControl.TypeNoZmove = checkDispZaxis.Checked;
            dxfControl.SetParamDisableMovementZ = checkDispZaxis.Checked;
            if (checkDispZaxis.Checked)
            {
                if (!bPrevious)
                {
                    bPrevious = true;
                    textPrevious = TbDepth.Text;
                    TbDepth.Text = TbSafe.Text;
                }
            }
            else
            {
                if (bPrevious)
                {
                    bPrevious = false;
                    TbDepth.Text = textPrevious;
                }
            }
        }

        /// <summary>
        /// Undo errors are logged and shown instead of propagating into the menu.
        /// </summary>
        private void UndoList()
        {
            try
            {
                dxfControl.GraphSelUndoList();
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, (short)MessageForm.PlcCompilerErrors, (int)MessageNCT.SpecialMessage, "Dxf undo error:" + ex.Message);
                VELRETORMessageBox.Show(this, "Dxf undo error:\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// The layer menu commands act on dxfControl's active layer and do nothing when there is
        /// none (-1). The grid is resynced afterwards, and errors are swallowed.
        /// </summary>
        private void MiDxfLayersHide_Command()
        {
            try
            {
                int actLayerIndex = dxfControl.GetActLayerIndex;
                if (actLayerIndex > -1)
                {
                    dxfControl.ShowHideLayer("0", actLayerIndex);
                    RefreshLayersData();
                }
            }
            catch
            {
            }
        }

        private void MiDxfLayersOnly_Command()
        {
            try
            {
                int actLayerIndex = dxfControl.GetActLayerIndex;
                if (actLayerIndex > -1)
                {
                    dxfControl.ShowHideLayer("2", actLayerIndex);
                    RefreshLayersData();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies to all layers by passing -1 as the index.
        /// </summary>
        private void MiDxfLayersAll_Command()
        {
            try
            {
                dxfControl.ShowHideLayer("1", -1);
                RefreshLayersData();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies show flags and percents back into the grid. Row i is first taken to be entry i of
        /// the sorted layer list; if the keys differ, the row's layer is looked up by its name.
        /// Errors, such as a null list after DisposeAll, are swallowed.
        /// </summary>
        private void RefreshLayersData()
        {
            try
            {
                LayerProperties iLayerProperty = new LayerProperties();
                for (int i = 0; i < dataLayer.Items.Count; i++)
                {
                    iLayerProperty = LayerList.Values[i];
                    if (LayerList.Keys[i] != dataLayer.Items[i].SubItems[0].Text)
                    {
                        int myDxfLayerListIndex = dxfControl.LayerList_IndexOfKey(dataLayer.Items[i].SubItems[0].Text);
                        iLayerProperty = LayerList.Values[myDxfLayerListIndex];
                    }

                    dataLayer.Items[i].SubItems[1].Text = (iLayerProperty.Visible ? "1" : "0");
                    if (dataLayer.Items[i].SubItems.Count > 2)
                    {
                        dataLayer.Items[i].SubItems[2].Text = iLayerProperty.FeedPercent.ToString();
                    }
                }
            }
            catch
            {
            }
        }
        #endregion Events

        /// <summary>
        /// Disposes the designer container, which owns the panels and file dialogs created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup that creates every control and menu item and wires the handlers.
        /// The file, view, save and selection softkeys go into the main menu, and the work-point,
        /// tolerance, property, selection, view and layer folders into the operation menu. The six
        /// value boxes share TbSafe_TextChanged, CbColor shares CbLayer's handler, and
        /// SettingsPanel.Resize runs nctPanel1_Resize. ReCalcTimer ticks every 500 ms, the progress
        /// bar spans 0 to 1000, MiDxfSet, MiDxfTol2, chain and poly-chain start checked, and the
        /// layer grid starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FDXFConvert));
            this.MiDxfIn = new TelmeDor.VelretorMenuItem();
            this.MiDxfSet = new TelmeDor.VelretorMenuItem();
            this.MiDxfText = new TelmeDor.VelretorMenuItem();
            this.MiDxfGraph = new TelmeDor.VelretorMenuItem();
            this.MiDxfSave = new TelmeDor.VelretorMenuItem();
            this.MiDxfCopy = new TelmeDor.VelretorMenuItem();
            this.dxfControl = new FDXFcontrol();
            this.panelUnit = new System.Windows.Forms.Panel();
            this.panelProperty = new System.Windows.Forms.Panel();
            this.labelUnit = new System.Windows.Forms.Label();
            this.labelProperty = new System.Windows.Forms.Label();
            this.comboUnit = new TelmeDor.VELRETORComboBox();
            this.DxfPanel = new TelmeDor.VELRETORPanel(this.components);
            this.SettingsPanel = new TelmeDor.VELRETORPanel(this.components);
            this.CbMill = new TelmeDor.VELRETORCheckBox();
            this.CbExtra = new TelmeDor.VELRETORCheckBox();
            this.ReButton = new TelmeDor.VELRETORButton();
            this.LoadButton = new TelmeDor.VELRETORButton();
            this.CbDiam = new TelmeDor.VELRETORComboBox();
            this.Label8 = new TelmeDor.VELRETORLabel();
            this.CbPlane = new TelmeDor.VELRETORComboBox();
            this.Label7 = new TelmeDor.VELRETORLabel();
            this.Label1 = new TelmeDor.VELRETORButton();
            this.TbInput = new TelmeDor.VELRETORLabel();
            this.Label13 = new TelmeDor.VELRETORLabel();
            this.TbRetract = new TelmeDor.NumericTextBox();
            this.CbRotDir = new TelmeDor.VELRETORComboBox();
            this.Label6 = new TelmeDor.VELRETORLabel();
            this.Label14 = new TelmeDor.VELRETORLabel();
            this.TbRev = new TelmeDor.NumericTextBox();
            this.Label12 = new TelmeDor.VELRETORLabel();
            this.TbPlunge = new TelmeDor.NumericTextBox();
            this.Label11 = new TelmeDor.VELRETORLabel();
            this.TbFeed = new TelmeDor.NumericTextBox();
            this.Label10 = new TelmeDor.VELRETORLabel();
            this.TbDepth = new TelmeDor.NumericTextBox();
            this.Label9 = new TelmeDor.VELRETORLabel();
            this.TbSafe = new TelmeDor.NumericTextBox();
            this.CbWoff = new TelmeDor.VELRETORComboBox();
            this.CbWoff2 = new TelmeDor.VELRETORComboBox();
            this.Label5 = new TelmeDor.VELRETORLabel();
            this.CbColor = new TelmeDor.VELRETORComboBox();
            this.Label4 = new TelmeDor.VELRETORLabel();
            this.CbLayer = new TelmeDor.VELRETORComboBox();
            this.Label3 = new TelmeDor.VELRETORLabel();
            this.LExtraSettings = new TelmeDor.VELRETORPanel(this.components);
            this.CbMirror = new TelmeDor.VELRETORCheckBox();
            this.LScaleII = new TelmeDor.VELRETORLabel();
            this.LMirorrI = new TelmeDor.VELRETORLabel();
            this.TbScaleII = new TelmeDor.NumericTextBox();
            this.LScaleI = new TelmeDor.VELRETORLabel();
            this.TbScaleI = new TelmeDor.NumericTextBox();
            this.LRotate = new TelmeDor.VELRETORLabel();
            this.TbRotate = new TelmeDor.NumericTextBox();
            this.LOffsetII = new TelmeDor.VELRETORLabel();
            this.TbOffsetII = new TelmeDor.NumericTextBox();
            this.LOffsetI = new TelmeDor.VELRETORLabel();
            this.TbOffsetI = new TelmeDor.NumericTextBox();
            this.nctPanel2 = new TelmeDor.VELRETORPanel(this.components);
            this.nctViewer1 = new TelmeDor.NCTViewer();
            this.MiDxf8 = new TelmeDor.VelretorMenuItem();
            this.MiDxfWay = new TelmeDor.VelretorMenuItem();
            this.nctOpenFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
            this.MiDxfLoad = new TelmeDor.VelretorMenuItem();
            this.nctSaveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.ProgressBarBoxTimer = new System.Windows.Forms.Timer();
            this.ReCalcTimer = new System.Windows.Forms.Timer();
            this.MiDxfWPSet = new TelmeDor.VelretorMenuItem();
            this.MiDxfWPSetArc = new TelmeDor.VelretorMenuItem();
            this.MiDxfWPReset = new TelmeDor.VelretorMenuItem();
            this.MiDxfSelectCirc = new TelmeDor.VelretorMenuItem();
            this.MiDxfSelectPoint = new TelmeDor.VelretorMenuItem();
            this.MiDxfMultiSel = new TelmeDor.VelretorMenuItem();
            this.MiDxfUndo = new TelmeDor.VelretorMenuItem();
            this.MiDxfTol = new TelmeDor.VelretorMenuItem();
            this.MiDxfTol0 = new TelmeDor.VelretorMenuItem();
            this.MiDxfTol1 = new TelmeDor.VelretorMenuItem();
            this.MiDxfTol2 = new TelmeDor.VelretorMenuItem();
            this.MiDxfTol3 = new TelmeDor.VelretorMenuItem();
            this.MiDxfTol4 = new TelmeDor.VelretorMenuItem();
            this.MiDxfTol5 = new TelmeDor.VelretorMenuItem();
            this.MiDxfProperty = new TelmeDor.VelretorMenuItem();
            this.MiDxfSelModes = new TelmeDor.VelretorMenuItem();
            this.MiDxfSelChain = new TelmeDor.VelretorMenuItem();
            this.MiDxfSelOne = new TelmeDor.VelretorMenuItem();
            this.MiDxfSelNext = new TelmeDor.VelretorMenuItem();
            this.MiDxfSelBack = new TelmeDor.VelretorMenuItem();
            this.MiDxfSelAnother = new TelmeDor.VelretorMenuItem();
            this.MiDxfSel1 = new TelmeDor.VelretorMenuItem();
            this.MiDxfSelPolyChain = new TelmeDor.VelretorMenuItem();
            this.MiDxfSel3 = new TelmeDor.VelretorMenuItem();
            this.MiDxfView = new TelmeDor.VelretorMenuItem();
            this.MiDxfGrid = new TelmeDor.VelretorMenuItem();
            this.MiDxfGrid2 = new TelmeDor.VelretorMenuItem();
            this.MiDxfOldVer = new TelmeDor.VelretorMenuItem();
            this.MiDxfHatch = new TelmeDor.VelretorMenuItem();
            this.MiDxfSpline = new TelmeDor.VelretorMenuItem();
            this.MiDxfFixBBar = new TelmeDor.VelretorMenuItem();
            this.MiDxfAngleStep = new TelmeDor.VelretorMenuItem();
            this.MiDxfLayers = new TelmeDor.VelretorMenuItem();
            this.MiDxfLayersHide = new TelmeDor.VelretorMenuItem();
            this.MiDxfLayersOnly = new TelmeDor.VelretorMenuItem();
            this.MiDxfLayersAll = new TelmeDor.VelretorMenuItem();
            this.comboType = new TelmeDor.VELRETORComboBox();
            this.labelTyp = new TelmeDor.VELRETORLabel();
            this.checkDispZaxis = new TelmeDor.VELRETORCheckBox();
            this.LyrButton = new CalraDor.Btn();
            this.dataLayer = new TelmeDor.DataListView();
            this.ClientPanel.SuspendLayout();
            this.DxfPanel.SuspendLayout();
            this.panelProperty.SuspendLayout();
            this.panelUnit.SuspendLayout();
            this.SettingsPanel.SuspendLayout();
            this.LExtraSettings.SuspendLayout();
            this.nctPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.DxfPanel);
            this.ClientPanel.Controls.Add(this.nctPanel2);
            this.ClientPanel.Controls.Add(this.SettingsPanel);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // mainMenuNCT
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.MiDxfIn);
            this.mainMenuVELRETOR.MenuItems.Add(this.MiDxfSet);
            this.mainMenuVELRETOR.MenuItems.Add(this.MiDxfGraph);
            this.mainMenuVELRETOR.MenuItems.Add(this.MiDxfText);
            this.mainMenuVELRETOR.MenuItems.Add(this.MiDxfSave);
            this.mainMenuVELRETOR.MenuItems.Add(this.MiDxfCopy);
            this.mainMenuVELRETOR.MenuItems.Add(this.MiDxfMultiSel);
            this.mainMenuVELRETOR.MenuItems.Add(this.MiDxfUndo);
            this.mainMenuVELRETOR.MenuItems.Add(this.MiDxfWay);
            // 
            // mainMenuOperation
            // 
            this.mainMenuOperation.MenuItems.Add(this.MiDxfWPSet);
            this.mainMenuOperation.MenuItems.Add(this.MiDxfWPSetArc);
            this.mainMenuOperation.MenuItems.Add(this.MiDxfWPReset);
            this.mainMenuOperation.MenuItems.Add(this.MiDxfSelectCirc);
            this.mainMenuOperation.MenuItems.Add(this.MiDxfSelectPoint);
            this.mainMenuOperation.MenuItems.Add(this.MiDxfTol);
            this.mainMenuOperation.MenuItems.Add(this.MiDxfProperty);
            this.mainMenuOperation.MenuItems.Add(this.MiDxfSelModes);
            this.mainMenuOperation.MenuItems.Add(this.MiDxfView);
            this.mainMenuOperation.MenuItems.Add(this.MiDxfLayers);
            // 
            // MiDxfIn
            // 
            resources.ApplyResources(this.MiDxfIn, "MiDxfIn");
            this.MiDxfIn.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfIn.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfIn_Command);
            // 
            // MiDxfSet
            // 
            this.MiDxfSet.Checked = true;
            resources.ApplyResources(this.MiDxfSet, "MiDxfSet");
            this.MiDxfSet.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyCheck;
            this.MiDxfSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfSet_Command);
            // 
            // MiDxfText
            // 
            resources.ApplyResources(this.MiDxfText, "MiDxfText");
            this.MiDxfText.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyCheck;
            this.MiDxfText.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfText_Command);
            // 
            // MiDxfGraph
            // 
            resources.ApplyResources(this.MiDxfGraph, "MiDxfGraph");
            this.MiDxfGraph.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyCheck;
            this.MiDxfGraph.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfGraph_Command);
            // 
            // MiDxfSave
            // 
            resources.ApplyResources(this.MiDxfSave, "MiDxfSave");
            this.MiDxfSave.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfSave.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfSave_Command);
            // 
            // MiDxfCopy
            // 
            resources.ApplyResources(this.MiDxfCopy, "MiDxfCopy");
            this.MiDxfCopy.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfCopy.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfCopy_Command);
            // 
            // miDxfMultiSel
            // 
            resources.ApplyResources(this.MiDxfMultiSel, "MiDxfMultiSel");
            this.MiDxfMultiSel.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfMultiSel.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfMultiSel_Command);
            // 
            // MiDxfUndo
            // 
            resources.ApplyResources(this.MiDxfUndo, "MiDxfUndo");
            this.MiDxfUndo.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfUndo.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfUndo_Command);
            // 
            // MiDxfTol
            // 
            this.MiDxfTol.Text = "Tolerance";
            this.MiDxfTol.MenuItems.Add(this.MiDxfTol0);
            this.MiDxfTol.MenuItems.Add(this.MiDxfTol1);
            this.MiDxfTol.MenuItems.Add(this.MiDxfTol2);
            this.MiDxfTol.MenuItems.Add(this.MiDxfTol3);
            this.MiDxfTol.MenuItems.Add(this.MiDxfTol4);
            this.MiDxfTol.MenuItems.Add(this.MiDxfTol5);
            this.MiDxfTol.Type = VelretorMenuItem.tItemMode.Folder;
            // 
            // MiDxfTol0
            // 
            this.MiDxfTol0.Text = "0.1";
            this.MiDxfTol0.Type = VelretorMenuItem.tItemMode.SoftkeyCheck;
            this.MiDxfTol0.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfTol0_Command);
            // 
            // MiDxfTol1
            // 
            this.MiDxfTol1.Text = "0.01";
            this.MiDxfTol1.Type = VelretorMenuItem.tItemMode.SoftkeyCheck;
            this.MiDxfTol1.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfTol1_Command);
            // 
            // MiDxfTol2
            // 
            this.MiDxfTol2.Checked = true;
            this.MiDxfTol2.Text = "0.001";
            this.MiDxfTol2.Type = VelretorMenuItem.tItemMode.SoftkeyCheck;
            this.MiDxfTol2.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfTol2_Command);
            // 
            // MiDxfTol3
            // 
            this.MiDxfTol3.Text = "0.0001";
            this.MiDxfTol3.Type = VelretorMenuItem.tItemMode.SoftkeyCheck;
            this.MiDxfTol3.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfTol3_Command);
            // 
            // MiDxfTol4
            // 
            this.MiDxfTol4.Text = "0.00001";
            this.MiDxfTol4.Type = VelretorMenuItem.tItemMode.SoftkeyCheck;
            this.MiDxfTol4.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfTol4_Command);
            // 
            // MiDxfTol5
            // 
            this.MiDxfTol5.Text = "0.000001";
            this.MiDxfTol5.Type = VelretorMenuItem.tItemMode.SoftkeyCheck;
            this.MiDxfTol5.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfTol5_Command);
            // 
            // miDxfProperty
            // 
            this.MiDxfProperty.Text = "Property";
            this.MiDxfProperty.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfProperty.EventDown += new TelmeDor.VelretorMenuItem.EventDownDelegate(this.MiDxfProperty_EventDown);
            this.MiDxfProperty.EventUp += new TelmeDor.VelretorMenuItem.EventUpDelegate(this.MiDxfProperty_EventUp);
            // 
            // MiDxfSelModes
            // 
            this.MiDxfSelModes.Text = "Selecting Modes";
            this.MiDxfSelModes.Type = VelretorMenuItem.tItemMode.Folder;
            this.MiDxfSelModes.MenuItems.Add(this.MiDxfSelChain);
            this.MiDxfSelModes.MenuItems.Add(this.MiDxfSelOne);
            this.MiDxfSelModes.MenuItems.Add(this.MiDxfSel1);
            this.MiDxfSelModes.MenuItems.Add(this.MiDxfSelPolyChain);
            this.MiDxfSelModes.MenuItems.Add(this.MiDxfSel3);
            this.MiDxfSelModes.MenuItems.Add(this.MiDxfSelNext);
            this.MiDxfSelModes.MenuItems.Add(this.MiDxfSelBack);
            this.MiDxfSelModes.MenuItems.Add(this.MiDxfSelAnother);
            // 
            // miDxfSelChain
            // 
            this.MiDxfSelChain.Text = "Chain";
            this.MiDxfSelChain.Type = VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfSelChain.Checked = true;
            this.MiDxfSelChain.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfSelChain_Command);
            // 
            // MiDxfSelOne
            // 
            this.MiDxfSelOne.Text = "One by One";
            this.MiDxfSelOne.Type = VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfSelOne.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfSelOne_Command);
            // 
            // miDxfSelPolyChain
            // 
            this.MiDxfSelPolyChain.Text = "Poly Chain";
            this.MiDxfSelPolyChain.Type = VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfSelPolyChain.Checked = true;
            this.MiDxfSelPolyChain.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfSelPolyChain_Command);
            // 
            // MiDxfSelNext
            // 
            this.MiDxfSelNext.Text ="Next Item >>";
            this.MiDxfSelNext.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfSelNext.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfSelNext_Command);
            // 
            // MiDxfSelBack
            // 
            this.MiDxfSelBack.Text = "Back Item <<";
            this.MiDxfSelBack.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfSelBack.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfSelBack_Command);
            // 
            // MiDxfSelAnother
            // 
            this.MiDxfSelAnother.Text = "Another way";
            this.MiDxfSelAnother.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfSelAnother.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfSelAnother_Command);
            // 
            // MiDxfView
            // 
            this.MiDxfView.Text = "View";
            this.MiDxfView.Type = TelmeDor.VelretorMenuItem.tItemMode.Folder;
            this.MiDxfView.MenuItems.Add(this.MiDxfFixBBar);
            this.MiDxfView.MenuItems.Add(this.MiDxfAngleStep);
            this.MiDxfView.MenuItems.Add(this.MiDxfGrid);
            this.MiDxfView.MenuItems.Add(this.MiDxfGrid2);
            this.MiDxfView.MenuItems.Add(this.MiDxfHatch);
            this.MiDxfView.MenuItems.Add(this.MiDxfSpline);
            this.MiDxfView.MenuItems.Add(this.MiDxfOldVer);
            // 
            // MiDxfFixBBar
            // 
            this.MiDxfFixBBar.Text = "Fix ButtonBar";
            this.MiDxfFixBBar.Type = VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfFixBBar.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfFixBBar_Command);
            // 
            // MiDxfAngleStep
            // 
            this.MiDxfAngleStep.Text = "Angle step";
            this.MiDxfAngleStep.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfAngleStep.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfAngleStep_Command);
            // 
            // MiDxfGrid
            // 
            this.MiDxfGrid.Text = "Grid";
            this.MiDxfGrid.Type = VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfGrid.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfGrid_Command);
            // 
            // MiDxfGrid2
            // 
            this.MiDxfGrid2.Text = "Grid draw";
            this.MiDxfGrid2.Type = VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfGrid2.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfGrid2_Command);
            // 
            // MiDxfOldVer
            // 
            this.MiDxfOldVer.Text = "Old version";
            this.MiDxfOldVer.Type = VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfOldVer.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfOldVer_Command);
            // 
            // MiDxfHatch
            // 
            this.MiDxfHatch.Text = "Hatch draw";
            this.MiDxfHatch.Type = VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfHatch.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfHatch_Command);
            // 
            // MiDxfSpline
            // 
            this.MiDxfSpline.Text = "Spline new";
            this.MiDxfSpline.Type = VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfSpline.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfSpline_Command);
            // 
            // MiDxfLayers
            // 
            this.MiDxfLayers.Text = "Layers";
            this.MiDxfLayers.Type = VelretorMenuItem.tItemMode.Folder;
            this.MiDxfLayers.MenuItems.Add(this.MiDxfLayersHide);
            this.MiDxfLayers.MenuItems.Add(this.MiDxfLayersOnly);
            this.MiDxfLayers.MenuItems.Add(this.MiDxfLayersAll);
            // 
            // MiDxfLayersHide
            // 
            this.MiDxfLayersHide.Text = "Hide layer";
            this.MiDxfLayersHide.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfLayersHide.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfLayersHide_Command);
            // 
            // MiDxfLayersOnly
            // 
            this.MiDxfLayersOnly.Text = "Show only this";
            this.MiDxfLayersOnly.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfLayersOnly.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfLayersOnly_Command);
            // 
            // MiDxfLayersAll
            // 
            this.MiDxfLayersAll.Text = "Show all layers";
            this.MiDxfLayersAll.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfLayersAll.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfLayersAll_Command);
            // 
            // dxfControl
            // 
            resources.ApplyResources(this.dxfControl, "dxfControl");
            this.dxfControl.Bounds = new Rectangle(0, 0, 794, 396);
            this.dxfControl.Dock = DockStyle.Fill;
            this.dxfControl.Name = "dxfControl";
            //
            // panelUnit
            //
            resources.ApplyResources(this.panelUnit, "panelUnit");
            this.panelUnit.Bounds = new Rectangle(0, 0, 200, 32);
            this.panelUnit.Controls.Add(this.labelUnit);
            this.panelUnit.Controls.Add(this.comboUnit);
            this.panelUnit.Dock = DockStyle.Top;
            this.panelUnit.Name = "panelUnit";
            //
            // panelProperty
            //
            resources.ApplyResources(this.panelProperty, "panelProperty");
            this.panelProperty.Controls.Add(this.labelProperty);
            this.panelProperty.Bounds = new Rectangle(594, 0, 200, 396);
            this.panelProperty.Dock = DockStyle.Right;
            this.panelProperty.Name = "panelProperty";
            this.panelProperty.Visible = false;
            //
            // labelProperty
            //
            resources.ApplyResources(this.labelProperty, "labelProperty");
            this.labelProperty.Bounds = new Rectangle(0, 0, 200, 364);
            this.labelProperty.Dock = DockStyle.Fill;
            this.labelProperty.Name = "labelProperty";
            // 
            // labelUnit
            // 
            resources.ApplyResources(this.labelUnit, "labelUnit");
            this.labelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit.Bounds = new Rectangle(0, 0, 80, 32);

            this.labelUnit.Name = "labelUnit";
            this.labelUnit.Text = "Unit:";
            // 
            // comboUnit
            // 
            resources.ApplyResources(this.comboUnit, "comboUnit");
            this.comboUnit.Bounds = new Rectangle(80, 0, 115, 32);
            this.comboUnit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);

            this.comboUnit.Name = "comboUnit";
            // 
            // DxfPanel
            // 
            this.DxfPanel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.DxfPanel.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.NoBorder;
            this.DxfPanel.Bounds = new Rectangle(0, 0, 794, 396);
            this.DxfPanel.Controls.Add(this.dxfControl);
            this.DxfPanel.Controls.Add(this.panelProperty);
            resources.ApplyResources(this.DxfPanel, "DxfPanel");
            this.DxfPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DxfPanel.Name = "DxfPanel";
            // 
            // SettingsPanel
            // 
            this.SettingsPanel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.SettingsPanel.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.NoBorder;
            this.SettingsPanel.Controls.Add(this.dataLayer);
            this.SettingsPanel.Controls.Add(this.LyrButton);
            this.SettingsPanel.Controls.Add(this.checkDispZaxis);
            this.SettingsPanel.Controls.Add(this.comboType);
            this.SettingsPanel.Controls.Add(this.labelTyp);
            this.SettingsPanel.Controls.Add(this.CbMill);
            this.SettingsPanel.Controls.Add(this.CbExtra);
            this.SettingsPanel.Controls.Add(this.LoadButton);
            this.SettingsPanel.Controls.Add(this.ReButton);
            this.SettingsPanel.Controls.Add(this.CbDiam);
            this.SettingsPanel.Controls.Add(this.Label8);
            this.SettingsPanel.Controls.Add(this.CbPlane);
            this.SettingsPanel.Controls.Add(this.Label7);
            this.SettingsPanel.Controls.Add(this.Label1);
            this.SettingsPanel.Controls.Add(this.TbInput);
            this.SettingsPanel.Controls.Add(this.Label13);
            this.SettingsPanel.Controls.Add(this.TbRetract);
            this.SettingsPanel.Controls.Add(this.CbRotDir);
            this.SettingsPanel.Controls.Add(this.Label6);
            this.SettingsPanel.Controls.Add(this.Label14);
            this.SettingsPanel.Controls.Add(this.TbRev);
            this.SettingsPanel.Controls.Add(this.Label12);
            this.SettingsPanel.Controls.Add(this.TbPlunge);
            this.SettingsPanel.Controls.Add(this.Label11);
            this.SettingsPanel.Controls.Add(this.TbFeed);
            this.SettingsPanel.Controls.Add(this.Label10);
            this.SettingsPanel.Controls.Add(this.TbDepth);
            this.SettingsPanel.Controls.Add(this.Label9);
            this.SettingsPanel.Controls.Add(this.TbSafe);
            this.SettingsPanel.Controls.Add(this.CbWoff2);
            this.SettingsPanel.Controls.Add(this.CbWoff);
            this.SettingsPanel.Controls.Add(this.Label5);
            this.SettingsPanel.Controls.Add(this.CbColor);
            this.SettingsPanel.Controls.Add(this.Label4);
            this.SettingsPanel.Controls.Add(this.CbLayer);
            this.SettingsPanel.Controls.Add(this.Label3);
            this.SettingsPanel.Controls.Add(this.LExtraSettings);
            this.SettingsPanel.Controls.Add(this.progressBar);
            resources.ApplyResources(this.SettingsPanel, "SettingsPanel");
            this.SettingsPanel.Name = "SettingsPanel";
            this.SettingsPanel.Resize += new EventHandler(nctPanel1_Resize);
            // 
            // CbMill
            // 
            resources.ApplyResources(this.CbMill, "CbMill");
            this.CbMill.Name = "CbMill";
            this.CbMill.CheckStateChanged += new System.EventHandler(this.CbMill_CheckStateChanged);
            // 
            // CbExtra
            // 
            resources.ApplyResources(this.CbExtra, "CbExtra");
            this.CbExtra.Name = "CbExtra";
            this.CbExtra.CheckStateChanged += new System.EventHandler(this.CbExtra_CheckStateChanged);
            // 
            // ReButton
            // 
            this.ReButton.BorderColor = System.Drawing.SystemColors.GrayText;
            this.ReButton.BorderRounded = true;
            this.ReButton.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Button;
            this.ReButton.ButtonState = TelmeDor.VELRETORButton.tButtonState.Inactiv;
            this.ReButton.CaptureFocus = true;
            this.ReButton.EnableBeepByDown = false;
            this.ReButton.EnableStay = false;
            resources.ApplyResources(this.ReButton, "ReButton");
            this.ReButton.ImageChangeClick = true;
            this.ReButton.ImageChecked = false;
            this.ReButton.ImageFromTwoBitmap = false;
            this.ReButton.ImageNextText = false;
            this.ReButton.ImageZoomFit = false;
            this.ReButton.Inactiv = false;
            this.ReButton.InactivVisible = false;
            this.ReButton.Multiline = false;
            this.ReButton.Name = "ReButton";
            this.ReButton.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.ReButton.VisibleFocus = true;
            this.ReButton.Click += new System.EventHandler(this.ReButton_Click);
            // 
            // LoadButton
            // 
            this.LoadButton.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LoadButton.BorderRounded = true;
            this.LoadButton.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Button;
            this.LoadButton.ButtonState = TelmeDor.VELRETORButton.tButtonState.Inactiv;
            this.LoadButton.CaptureFocus = true;
            this.LoadButton.EnableBeepByDown = false;
            this.LoadButton.EnableStay = false;
            resources.ApplyResources(this.LoadButton, "LoadButton");
            this.LoadButton.ImageChangeClick = true;
            this.LoadButton.ImageChecked = false;
            this.LoadButton.ImageFromTwoBitmap = false;
            this.LoadButton.ImageNextText = false;
            this.LoadButton.ImageZoomFit = false;
            this.LoadButton.Inactiv = false;
            this.LoadButton.InactivVisible = false;
            this.LoadButton.Multiline = false;
            this.LoadButton.Name = "LoadButton";
            this.LoadButton.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.LoadButton.VisibleFocus = true;
            this.LoadButton.Click += new System.EventHandler(this.LoadButton_Click);
            // 
            // LyrButton
            // 
            this.LyrButton.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LyrButton.BorderRounded = true;
            this.LyrButton.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            resources.ApplyResources(this.LyrButton, "LyrButton");
            this.LyrButton.Name = "LyrButton";
            this.LyrButton.StayDown = false;
            this.LyrButton.TransparentImage = false;
            this.LyrButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LyrButton_MouseDown);
            this.LyrButton.Click += new System.EventHandler(this.LyrButton_Click);
            // 
            // dataLayer
            // 
            this.dataLayer.CaptionVisible = false;
            this.dataLayer.Visible = false;
            resources.ApplyResources(this.dataLayer, "dataLayer");
            this.dataLayer.Name = "dataLayer";
            // 
            // ComboBoxDiam
            // 
            resources.ApplyResources(this.CbDiam, "CbDiam");
            this.CbDiam.Items.Add(resources.GetString("CbDiam.Items"));
            this.CbDiam.Items.Add(resources.GetString("CbDiam.Items1"));
            this.CbDiam.Name = "CbDiam";
            this.CbDiam.SelectedIndexChanged += new System.EventHandler(this.CbDiam_SelectedIndexChanged);
            // 
            // Label8
            // 
            this.Label8.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label8.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label8, "Label8");
            this.Label8.MultiLine = false;
            this.Label8.Name = "Label8";
            this.Label8.ScrollEnable = false;
            this.Label8.TabStop = false;
            this.Label8.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label8.VisibleAllText = true;
            // 
            // ComboBoxPlane
            // 
            resources.ApplyResources(this.CbPlane, "CbPlane");
            this.CbPlane.Items.Add(resources.GetString("CbPlane.Items"));
            this.CbPlane.Items.Add(resources.GetString("CbPlane.Items1"));
            this.CbPlane.Items.Add(resources.GetString("CbPlane.Items2"));
            this.CbPlane.Items.Add(resources.GetString("CbPlane.Items3"));
            this.CbPlane.Items.Add(resources.GetString("CbPlane.Items4"));
            this.CbPlane.Name = "CbPlane";
            this.CbPlane.SelectedIndexChanged += new System.EventHandler(this.CbPlane_SelectedIndexChanged);
            // 
            // Label7
            // 
            this.Label7.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label7.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label7, "Label7");
            this.Label7.MultiLine = false;
            this.Label7.Name = "Label7";
            this.Label7.ScrollEnable = false;
            this.Label7.TabStop = false;
            this.Label7.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label7.VisibleAllText = true;
            // 
            // Label1
            // 
            this.Label1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label1.BorderRounded = true;
            this.Label1.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Button;
            this.Label1.ButtonState = TelmeDor.VELRETORButton.tButtonState.Inactiv;
            this.Label1.CaptureFocus = true;
            this.Label1.EnableBeepByDown = false;
            this.Label1.EnableStay = false;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.ImageChangeClick = true;
            this.Label1.ImageChecked = false;
            this.Label1.ImageFromTwoBitmap = false;
            this.Label1.ImageNextText = false;
            this.Label1.ImageZoomFit = false;
            this.Label1.Inactiv = false;
            this.Label1.InactivVisible = false;
            this.Label1.Multiline = false;
            this.Label1.Name = "Label1";
            this.Label1.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.Label1.VisibleFocus = true;
            this.Label1.Click += new System.EventHandler(this.LOpenFile_Click);
            // 
            // TbInput
            // 
            this.TbInput.BackColor = System.Drawing.SystemColors.Window;
            this.TbInput.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TbInput.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.FixedSingle;
            resources.ApplyResources(this.TbInput, "TbInput");
            this.TbInput.MultiLine = false;
            this.TbInput.Name = "TbInput";
            this.TbInput.ScrollEnable = false;
            this.TbInput.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.TbInput.VisibleAllText = true;
            // 
            // Label13
            // 
            this.Label13.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label13.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label13, "Label13");
            this.Label13.MultiLine = false;
            this.Label13.Name = "Label13";
            this.Label13.ScrollEnable = false;
            this.Label13.TabStop = false;
            this.Label13.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label13.VisibleAllText = true;
            // 
            // TbRetract
            // 
            this.TbRetract.AllEnabled = false;
            resources.ApplyResources(this.TbRetract, "TbRetract");
            this.TbRetract.Name = "TbRetract";
            this.TbRetract.VisibleDecimal = true;
            this.TbRetract.VisibleNegative = true;
            this.TbRetract.TextChanged += new System.EventHandler(this.TbSafe_TextChanged);
            // 
            // ComboBoxRotDir
            // 
            resources.ApplyResources(this.CbRotDir, "CbRotDir");
            this.CbRotDir.Items.Add(resources.GetString("CbRotDir.Items"));
            this.CbRotDir.Items.Add(resources.GetString("CbRotDir.Items1"));
            this.CbRotDir.Items.Add(resources.GetString("CbRotDir.Items2"));
            this.CbRotDir.Name = "CbRotDir";
            this.CbRotDir.SelectedIndexChanged += new System.EventHandler(this.CbRotDir_SelectedIndexChanged);
            // 
            // Label6
            // 
            this.Label6.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label6.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label6, "Label6");
            this.Label6.MultiLine = false;
            this.Label6.Name = "Label6";
            this.Label6.ScrollEnable = false;
            this.Label6.TabStop = false;
            this.Label6.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label6.VisibleAllText = true;
            // 
            // Label14
            // 
            this.Label14.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label14.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label14, "Label14");
            this.Label14.MultiLine = false;
            this.Label14.Name = "Label14";
            this.Label14.ScrollEnable = false;
            this.Label14.TabStop = false;
            this.Label14.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label14.VisibleAllText = true;
            // 
            // TbRev
            // 
            this.TbRev.AllEnabled = false;
            resources.ApplyResources(this.TbRev, "TbRev");
            this.TbRev.Name = "TbRev";
            this.TbRev.VisibleDecimal = true;
            this.TbRev.VisibleNegative = true;
            this.TbRev.TextChanged += new System.EventHandler(this.TbSafe_TextChanged);
            // 
            // Label12
            // 
            this.Label12.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label12.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label12, "Label12");
            this.Label12.MultiLine = false;
            this.Label12.Name = "Label12";
            this.Label12.ScrollEnable = false;
            this.Label12.TabStop = false;
            this.Label12.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label12.VisibleAllText = true;
            // 
            // TbPlunge
            // 
            this.TbPlunge.AllEnabled = false;
            resources.ApplyResources(this.TbPlunge, "TbPlunge");
            this.TbPlunge.Name = "TbPlunge";
            this.TbPlunge.VisibleDecimal = true;
            this.TbPlunge.VisibleNegative = true;
            this.TbPlunge.TextChanged += new System.EventHandler(this.TbSafe_TextChanged);
            // 
            // Label11
            // 
            this.Label11.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label11.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label11, "Label11");
            this.Label11.MultiLine = false;
            this.Label11.Name = "Label11";
            this.Label11.ScrollEnable = false;
            this.Label11.TabStop = false;
            this.Label11.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label11.VisibleAllText = true;
            // 
            // TbFeed
            // 
            this.TbFeed.AllEnabled = false;
            resources.ApplyResources(this.TbFeed, "TbFeed");
            this.TbFeed.Name = "TbFeed";
            this.TbFeed.VisibleDecimal = true;
            this.TbFeed.VisibleNegative = true;
            this.TbFeed.TextChanged += new System.EventHandler(this.TbSafe_TextChanged);
            // 
            // Label10
            // 
            this.Label10.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label10.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label10, "Label10");
            this.Label10.MultiLine = false;
            this.Label10.Name = "Label10";
            this.Label10.ScrollEnable = false;
            this.Label10.TabStop = false;
            this.Label10.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label10.VisibleAllText = true;
            // 
            // TbDepth
            // 
            this.TbDepth.AllEnabled = false;
            resources.ApplyResources(this.TbDepth, "TbDepth");
            this.TbDepth.Name = "TbDepth";
            this.TbDepth.VisibleDecimal = true;
            this.TbDepth.VisibleNegative = true;
            this.TbDepth.TextChanged += new System.EventHandler(this.TbSafe_TextChanged);
            // 
            // Label9
            // 
            this.Label9.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label9.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label9, "Label9");
            this.Label9.MultiLine = false;
            this.Label9.Name = "Label9";
            this.Label9.ScrollEnable = false;
            this.Label9.TabStop = false;
            this.Label9.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label9.VisibleAllText = true;
            // 
            // TbSafe
            // 
            this.TbSafe.AllEnabled = false;
            resources.ApplyResources(this.TbSafe, "TbSafe");
            this.TbSafe.Name = "TbSafe";
            this.TbSafe.VisibleDecimal = true;
            this.TbSafe.VisibleNegative = true;
            this.TbSafe.TextChanged += new System.EventHandler(this.TbSafe_TextChanged);
            // 
            // CbWoff
            // 
            resources.ApplyResources(this.CbWoff, "CbWoff");
            this.CbWoff.Name = "CbWoff";
            // 
            // CbWoff2
            // 
            resources.ApplyResources(this.CbWoff2, "CbWoff2");
            this.CbWoff2.Name = "CbWoff2";
            // 
            // Label5
            // 
            this.Label5.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label5.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label5, "Label5");
            this.Label5.MultiLine = false;
            this.Label5.Name = "Label5";
            this.Label5.ScrollEnable = false;
            this.Label5.TabStop = false;
            this.Label5.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label5.VisibleAllText = true;
            // 
            // CbColor
            // 
            resources.ApplyResources(this.CbColor, "CbColor");
            this.CbColor.Items.Add(resources.GetString("CbColor.Items"));
            this.CbColor.Items.Add(resources.GetString("CbColor.Items1"));
            this.CbColor.Items.Add(resources.GetString("CbColor.Items2"));
            this.CbColor.Items.Add(resources.GetString("CbColor.Items3"));
            this.CbColor.Items.Add(resources.GetString("CbColor.Items4"));
            this.CbColor.Items.Add(resources.GetString("CbColor.Items5"));
            this.CbColor.Items.Add(resources.GetString("CbColor.Items6"));
            this.CbColor.Items.Add(resources.GetString("CbColor.Items7"));
            this.CbColor.Items.Add(resources.GetString("CbColor.Items8"));
            this.CbColor.Items.Add(resources.GetString("CbColor.Items9"));
            this.CbColor.Name = "CbColor";
            this.CbColor.SelectedIndexChanged += new System.EventHandler(this.CbLayer_SelectedIndexChanged);
            // 
            // Label4
            // 
            this.Label4.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label4.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.MultiLine = false;
            this.Label4.Name = "Label4";
            this.Label4.ScrollEnable = false;
            this.Label4.TabStop = false;
            this.Label4.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label4.VisibleAllText = true;
            // 
            // CbLayer
            // 
            resources.ApplyResources(this.CbLayer, "CbLayer");
            this.CbLayer.Name = "CbLayer";
            this.CbLayer.SelectedIndexChanged += new System.EventHandler(this.CbLayer_SelectedIndexChanged);
            // 
            // Label3
            // 
            this.Label3.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Label3.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.MultiLine = false;
            this.Label3.Name = "Label3";
            this.Label3.ScrollEnable = false;
            this.Label3.TabStop = false;
            this.Label3.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.Label3.VisibleAllText = true;
            // 
            // LExtraSettings
            // 
            this.LExtraSettings.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LExtraSettings.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.NoBorder;
            this.LExtraSettings.Controls.Add(this.CbMirror);
            this.LExtraSettings.Controls.Add(this.LScaleII);
            this.LExtraSettings.Controls.Add(this.LMirorrI);
            this.LExtraSettings.Controls.Add(this.TbScaleII);
            this.LExtraSettings.Controls.Add(this.LScaleI);
            this.LExtraSettings.Controls.Add(this.TbScaleI);
            this.LExtraSettings.Controls.Add(this.LRotate);
            this.LExtraSettings.Controls.Add(this.TbRotate);
            this.LExtraSettings.Controls.Add(this.LOffsetII);
            this.LExtraSettings.Controls.Add(this.TbOffsetII);
            this.LExtraSettings.Controls.Add(this.LOffsetI);
            this.LExtraSettings.Controls.Add(this.TbOffsetI);
            resources.ApplyResources(this.LExtraSettings, "LExtraSettings");
            this.LExtraSettings.Name = "LExtraSettings";
            // 
            // CbMirror
            // 
            resources.ApplyResources(this.CbMirror, "CbMirror");
            this.CbMirror.Name = "CbMirror";
            // 
            // LScaleII
            // 
            this.LScaleII.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LScaleII.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LScaleII, "LScaleII");
            this.LScaleII.MultiLine = false;
            this.LScaleII.Name = "LScaleII";
            this.LScaleII.ScrollEnable = false;
            this.LScaleII.TabStop = false;
            this.LScaleII.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.LScaleII.VisibleAllText = true;
            // 
            // LMirorrI
            // 
            this.LMirorrI.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LMirorrI.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LMirorrI, "LMirorrI");
            this.LMirorrI.MultiLine = false;
            this.LMirorrI.Name = "LMirorrI";
            this.LMirorrI.ScrollEnable = false;
            this.LMirorrI.TabStop = false;
            this.LMirorrI.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.LMirorrI.VisibleAllText = true;
            // 
            // TbScaleII
            // 
            resources.ApplyResources(this.TbScaleII, "TbScaleII");
            this.TbScaleII.Name = "TbScaleII";
            // 
            // LScaleI
            // 
            this.LScaleI.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LScaleI.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LScaleI, "LScaleI");
            this.LScaleI.MultiLine = false;
            this.LScaleI.Name = "LScaleI";
            this.LScaleI.ScrollEnable = false;
            this.LScaleI.TabStop = false;
            this.LScaleI.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.LScaleI.VisibleAllText = true;
            // 
            // TbScaleI
            // 
            resources.ApplyResources(this.TbScaleI, "TbScaleI");
            this.TbScaleI.Name = "TbScaleI";
            // 
            // LRotate
            // 
            this.LRotate.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LRotate.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LRotate, "LRotate");
            this.LRotate.MultiLine = false;
            this.LRotate.Name = "LRotate";
            this.LRotate.ScrollEnable = false;
            this.LRotate.TabStop = false;
            this.LRotate.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.LRotate.VisibleAllText = true;
            // 
            // TbRotate
            // 
            resources.ApplyResources(this.TbRotate, "TbRotate");
            this.TbRotate.Name = "TbRotate";
            // 
            // LOffsetII
            // 
            this.LOffsetII.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LOffsetII.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LOffsetII, "LOffsetII");
            this.LOffsetII.MultiLine = false;
            this.LOffsetII.Name = "LOffsetII";
            this.LOffsetII.ScrollEnable = false;
            this.LOffsetII.TabStop = false;
            this.LOffsetII.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.LOffsetII.VisibleAllText = true;
            // 
            // TbOffsetII
            // 
            resources.ApplyResources(this.TbOffsetII, "TbOffsetII");
            this.TbOffsetII.Name = "TbOffsetII";
            // 
            // LOffsetI
            // 
            this.LOffsetI.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LOffsetI.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LOffsetI, "LOffsetI");
            this.LOffsetI.MultiLine = false;
            this.LOffsetI.Name = "LOffsetI";
            this.LOffsetI.ScrollEnable = false;
            this.LOffsetI.TabStop = false;
            this.LOffsetI.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.LOffsetI.VisibleAllText = true;
            // 
            // TbOffsetI
            // 
            resources.ApplyResources(this.TbOffsetI, "TbOffsetI");
            this.TbOffsetI.Name = "TbOffsetI";
            // 
            // nctPanel2
            // 
            this.nctPanel2.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel2.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.NoBorder;
            this.nctPanel2.Controls.Add(this.nctViewer1);
            resources.ApplyResources(this.nctPanel2, "nctPanel2");
            this.nctPanel2.Name = "nctPanel2";
            this.nctPanel2.Resize += new EventHandler(nctPanel2_Resize);
            // 
            // nctViewer1
            // 
            this.nctViewer1.BackColor = System.Drawing.Color.White;
            this.nctViewer1.EnableScrollSelectline = true;
            resources.ApplyResources(this.nctViewer1, "nctViewer1");
            this.nctViewer1.Name = "nctViewer1";
            this.nctViewer1.ScrollAutoEnabled = true;
            this.nctViewer1.SelectColor = System.Drawing.SystemColors.ActiveCaption;
            this.nctViewer1.StatusOnlyRow = true;
            this.nctViewer1.StatusSearchEnable = true;
            this.nctViewer1.StatusSearchLower = false;
            this.nctViewer1.StatusSearchRowNumber = false;
            this.nctViewer1.StatusSearchVisible = true;
            this.nctViewer1.StatusVisible = false;
            // 
            // MiDxf8
            // 
            resources.ApplyResources(this.MiDxf8, "MiDxf8");
            this.MiDxf8.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            // 
            // MiDxfWay
            // 
            resources.ApplyResources(this.MiDxfWay, "MiDxfWay");
            this.MiDxfWay.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfWay.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfWay_Command);
            // 
            // nctOpenFileDialog1
            // 
            this.nctOpenFileDialog1.FileName = "";
            this.nctOpenFileDialog1.Filter = "";
            this.nctOpenFileDialog1.FilterIndex = 1;
            this.nctOpenFileDialog1.InitialDirectory = "";
            // 
            // MiDxfLoad
            // 
            resources.ApplyResources(this.MiDxfLoad, "MiDxfLoad");
            this.MiDxfLoad.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfLoad.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfLoad_Command);
            // 
            // nctSaveFileDialog1
            // 
            this.nctSaveFileDialog1.FileName = "";
            this.nctSaveFileDialog1.Filter = "";
            this.nctSaveFileDialog1.FilterIndex = 1;
            this.nctSaveFileDialog1.InitialDirectory = "";
            //
            // ProgressBarBoxTimer
            //
            this.ProgressBarBoxTimer.Tick += new System.EventHandler(this.ProgressBarBoxTimer_Tick);
            //
            // ReCalcTimer
            //
            this.ReCalcTimer.Interval = 500;
            this.ReCalcTimer.Tick += new System.EventHandler(this.ReCalcTimer_Tick);
            //
            // progressBar
            //
            this.progressBar.Location = new System.Drawing.Point(40, 100);
            this.progressBar.Name = "progressBar";
            this.progressBar.Minimum = 0;
            this.progressBar.Maximum = 1000;
            this.progressBar.Size = new System.Drawing.Size(210, 40);
            this.progressBar.Visible = false;
            // 
            // MiDxfWPSet
            // 
            resources.ApplyResources(this.MiDxfWPSet, "MiDxfWPSet");
            this.MiDxfWPSet.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfWPSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfWPSet_Command);
            // 
            // MiDxfWPSetArc
            // 
            resources.ApplyResources(this.MiDxfWPSetArc, "MiDxfWPSetArc");
            this.MiDxfWPSetArc.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyMultiCheck;
            this.MiDxfWPSetArc.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfWPSetArc_Command);
            // 
            // MiDxfWPReset
            // 
            resources.ApplyResources(this.MiDxfWPReset, "MiDxfWPReset");
            this.MiDxfWPReset.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfWPReset.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfWPReset_Command);
            // 
            // MiDxfSelectCirc
            // 
            resources.ApplyResources(this.MiDxfSelectCirc, "MiDxfSelectCirc");
            this.MiDxfSelectCirc.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfSelectCirc.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfSelectCirc_Command);
            // 
            // MiDxfSelectPoint
            // 
            resources.ApplyResources(this.MiDxfSelectPoint, "MiDxfSelectPoint");
            this.MiDxfSelectPoint.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.MiDxfSelectPoint.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiDxfSelectPoint_Command);
            // 
            // comboType
            // 
            resources.ApplyResources(this.comboType, "comboType");
            this.comboType.Name = "comboType";
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // labelTyp
            // 
            this.labelTyp.BorderColor = System.Drawing.SystemColors.GrayText;
            this.labelTyp.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.labelTyp, "labelTyp");
            this.labelTyp.MultiLine = false;
            this.labelTyp.Name = "labelTyp";
            this.labelTyp.ScrollEnable = false;
            this.labelTyp.TabStop = false;
            this.labelTyp.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.labelTyp.VisibleAllText = true;
            // 
            // checkDispZaxis
            // 
            resources.ApplyResources(this.checkDispZaxis, "checkDispZaxis");
            this.checkDispZaxis.Name = "checkDispZaxis";
            this.checkDispZaxis.CheckStateChanged += new System.EventHandler(this.checkDispZaxis_CheckStateChanged);
            // 
            // FDXFConvert
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.ClientSizeMain = new Size(794, 396);
            this.Name = "FDXFConvert";
            this.Load += new System.EventHandler(this.FDXFConvert_Load);
            this.ClientPanel.ResumeLayout(false);
            this.panelUnit.ResumeLayout(false);
            this.panelProperty.ResumeLayout(false);
            this.DxfPanel.ResumeLayout(false);
            this.SettingsPanel.ResumeLayout(false);
            this.LExtraSettings.ResumeLayout(false);
            this.nctPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
