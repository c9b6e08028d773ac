/*
 * Shows one channel's offset table in a DataListView grid on a touch form, and leaves the
 * table-specific work to virtual hooks that derived tables override. The constructor picks a used
 * channel, subscribes to static kernel events (axis status, axis diameter, axis change, RT init,
 * parameter changes) and to the view-axis list, then wires the grid, menus and timer; OnClosed
 * removes those subscriptions again. Assigning OffsetData builds an identity column order,
 * InitTable creates the columns and the "N<id>" rows from it, and the Load handler sets bLoad and
 * starts the timer, whose tick copies the visible rows' values into the grid through DataReFresh.
 * The validating handler parses a row's header text back into an offset index and writes the cell
 * through OffsetData.SetFieldValue, while menu commands change font size and face, import, export,
 * clear and open the undo/redo list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using TelmeDor;
using AlnoTo;
using CalraDor;

namespace CynoNex
{
    /// <summary>
    /// Base form for the offset tables; it implements TelmeDor.INCTMenuWF and exposes its soft keys
    /// through mainMenu and mainMenuOperation.
    /// </summary>
    public class OffsetTableBase: CalraDor.TouchForm, TelmeDor.INCTMenuWF
    {
        //////////////////////////////////////////////////////////////////////
        // Constructor
        public OffsetTableBase(int initIndex, int initChIndex, TelmeDor.FormClassEnum initFormclass, string initComment)
        {
            // Must run first: it creates the grid, menu items, file dialogs and timer that every
            // later line of the constructor touches.
            InitializeComponent();
            dataListViewTable.Font = this.Font;		// (100% DPI bug) in .NET, the form always gets the 100% DPI font
            dataListViewTable.RowHeadersTextMax = "G54.1 P99 ";
            // When the requested channel is not used, the loop stops at the first channel whose
            // Used flag is set and that index replaces the request; e.g. request 2, channel 0
            // unused and channel 1 used gives 1.
            if (!AlnoTo.Parameters.Params.Channel[initChIndex].Used)
            {
                int chIndex = 0;
                for (chIndex = 0; chIndex < AlnoTo.Parameters.Params.Channel.Length; ++chIndex)
                {
                    if (AlnoTo.Parameters.Params.Channel[chIndex].Used)
                        break;
                }

                initChIndex = chIndex;
            }

            // The ChannelIndex setter does more than store the value: it reloads the tool nose
            // images and, when the RT connection is up, sets caption and control properties.
            ChannelIndex = initChIndex;

            // Goes through the Font override below, so the grid gets the same font; betumeret
            // starts at 12 and fontstyle comes from the config.
            Font = new Font(TelmeDor.Config.FontNameForm, betumeret, fontstyle);

            // These events are static, so each subscription keeps this form reachable and calls
            // into it until OnClosed removes it with an equal delegate.
            AlnoTo.Measure.Axes.EventStatus += new AlnoTo.Measure.Axes.EventStatusDelegate(
                        RtInterface_EventStatus);
            AlnoTo.Measure.Axes.EventAxisDiam +=  new AlnoTo.Measure.Axes.EventAxisDiamDelegate(
                        RtInterface_EventAxisDiam);
            AlnoTo.Common.State.EventRTInit +=  new AlnoTo.Common.State.EventRTInitDelegate(
                        RtInterface_EventRTInit);
            AlnoTo.Channel.Positions.EventAxisChange += new AlnoTo.Channel.Positions.EventAxisChangeDelegate(
                        RtInterface_EventAxisChange);
            CViewAxisList.EventViewAxisList += new CViewAxisList.EventViewAxisListDelegate(CViewAxisList_EventViewAxisList);
            AlnoTo.Parameters.Params.EventParModified += new AlnoTo.Parameters.Params.EventParModifiedDelegate(
                        Params_EventParModified);

            // The tick only calls DataReFresh; the timer is enabled in the Load handler and
            // disabled in OnHandleDestroyed.
            timer.Tick += new EventHandler(FWoffTableCommon_TimerTick);

            dataListViewTable.CaptionVisible = false;
            //ScrollBarTop
            dataListViewTable.ScrollBarVTop = TelmeDor.Config.ScrollBarVertivalTop;
            // language
            nctOpenFileDialog1.Filter = TelmeDor.CommonText.TextFilesFilterNct;
            nctSaveFileDialog1.Filter = TelmeDor.CommonText.TextFilesFilterNct;
            // These texts come from the language tables and overwrite the designer's literal
            // texts, because InitializeComponent has already run.
            misubofftblset.Text = COffset_Language.WindowCommonBset;
            misubofftblsetblt.Text= COffset_Language.WindowCommonBsetblt;
            misubofftblsetmlt.Text = COffset_Language.WindowCommonBsetmlt;
            misubofftblsetslt.Text = COffset_Language.WindowCommonBsetslt;
            misubofftblclr.Text = COffset_Language.WindowCommonClr;
            miofftblclrgrp.Text = COffset_Language.WindowCommonClrgrp;
            miofftblcpygrp.Text = COffset_Language.WindowCommonCopygrp;
            miofftblexp.Text = COffset_Language.WindowCommonExp;
            miofftblimp.Text = COffset_Language.WindowCommonImp;
            miofftblredo.Text = COffset_Language.WindowCommonRedo;
            miofftblundo.Text = COffset_Language.WindowCommonUndo;
            miofftblmodify.Text = COffset_Language.WindowCommonModTData1;

            // The prompt shown for a typed row number; the value the user enters arrives in
            // dataListViewTable_EventRowGotoChanging.
            dataListViewTable.RowGotoText = TelmeDor.CommonText.TextJumpRow + " (N):";
            dataListViewTable.EnableRowGoto = true;
            dataListViewTable.EnableRowGotoAutoVisible = true;
            dataListViewTable.EventRowGotoChanging += dataListViewTable_EventRowGotoChanging;
            dataListViewTable.EventColWidthChanged += new DataListView.EventColWidthChangedDelegate(dataListViewTable_EventColWidthChanged);
            dataListViewTable.EventDoubleClick += new EventHandler(dataListViewTable_EventDoubleClick);
            TelmeDor.VELRETOREventClass.EventToolNoseHandModified += new EventHandler(NCTEventClass_EventToolNoseHandModified);

            // Called after the font and events are set; with bThickColumn true it uses white
            // borders.
            SetMyFormStyle();
            // Returns at once here, because bEnToolImage stays false until a derived table calls
            // GetToolNoseImage(true).
            GetToolNoseValueQ();
            // No code in this class assigns bThickColumn after its initializer, so these full-row
            // selection and thick-frame settings are applied on every construction.
            if (bThickColumn)
            {
                dataListViewTable.SelectFullRow = true;
                dataListViewTable.SelectFullRowSameColor = true;
                dataListViewTable.EnabledThickFrame = true;
                dataListViewTable.EnabledThickColumn = true;
                dataListViewTable.RowHeadersClickable = true;
            }
        }

        /// <summary>
        /// Suspending layout around SetColors makes the color change one layout pass instead of one
        /// per property.
        /// </summary>
        public void SetMyFormStyle()
        {
            this.SuspendLayout();
            Color colBorder = CalraDor.Display.ColorActiveBorder;
            Color hColBorder = CalraDor.Display.ColorHeaderBorder;
            if (bThickColumn)
            {
                colBorder = Color.White;
                hColBorder = Color.White;
            }
            // SetColors takes its colors by position, so the order of these arguments decides
            // which grid part gets which color; swapping two lines recolors the table.
            this.dataListViewTable.SetColors(CalraDor.Display.ColorActiveCaptionText,
                                             CalraDor.Display.ColorActiveCaption,       // on black
                                             CalraDor.Display.ColorInactiveBack,        // v. dark background
                                             CalraDor.Display.ColorActiveText,          // on black
                                             CalraDor.Display.ColorActiveBack,      // black
                                             CalraDor.Display.ColorAlternateBack,   // yev dark gray bg.
                                             CalraDor.Display.ColorActiveForm,      // dark gray bg.
                                             CalraDor.Display.ColorActiveCaptionText,
                                             CalraDor.Display.ColorActiveCaption,
                                             colBorder,
                                             hColBorder,
                                             CalraDor.Display.ColorHeaderText,
                                             CalraDor.Display.ColorHeaderBack,
                                             CalraDor.Display.ColorAltHeaderBack
                                        );
            this.ResumeLayout();
        }

        /// <summary>
        /// Raised when the tool nose images change elsewhere; reloads them, which only has an
        /// effect while tool images are enabled.
        /// </summary>
        private void NCTEventClass_EventToolNoseHandModified(object sender, EventArgs e)
        {
            GetToolNoseValueQ();
        }

        /// <summary>
        /// PlusCol exposes iPlusCol, so derived tables get 1 as a column offset while the comment
        /// column can be shown in front and 0 otherwise; the settings menu item is enabled to
        /// match.
        /// </summary>
        protected void EnabledCommentFront(bool enabled)
        {
            bCommentFront = enabled;
            miCommFront.Enabled = enabled;
            if (enabled)
                iPlusCol = 1;
            else
                iPlusCol = 0;
        }

        ////---- Jump ---------------------------------
        private int saveJumpIndex = -1;
        /// <summary>
        /// The index is saved before anything else, so the Load handler can replay it through
        /// SetJumpState(saveJumpIndex) once the grid exists; returns true only for an index of 0 or
        /// more whose ScrollJump did not throw.
        /// </summary>
        public bool SetJumpState(int jumpIndex)
        {
            try
            {
                this.saveJumpIndex = jumpIndex;
                if (jumpIndex > -1)
                {
                    this.ScrollJump(jumpIndex, true);
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Negative goto values are ignored; here ScrollJump gets bFirstLine false, while
        /// SetJumpState passes true.
        /// </summary>
        private void dataListViewTable_EventRowGotoChanging(object sender, EventArgs e)
        {
            try
            {
                if (dataListViewTable.RowGotoValue > -1)
                {
                    this.ScrollJump(dataListViewTable.RowGotoValue, false);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// While the comment column is in front, a width change of column 0 is copied to the last
        /// column, so both comment columns that VisibleCommentFront switches between keep one
        /// width; e.g. dragging column 0 to 120 sets the last column to 120.
        /// </summary>
        private void dataListViewTable_EventColWidthChanged(object sender, int changedcol)
        {
            try
            {
                if (bCommentFront)
                {
                    if (changedcol == 0 && bCommentFront)
                        (dataListViewTable.Columns)[(dataListViewTable.Columns).Count - 1].Width = dataListViewTable.Columns[0].Width;
                    if (changedcol == (dataListViewTable.Columns).Count - 1 && !bCommentFront)
                        (dataListViewTable.Columns)[0].Width = dataListViewTable.Columns[(dataListViewTable.Columns).Count - 1].Width;
                }
            }
            catch
            {
            }
        }

        protected virtual void dataListViewTable_EventDoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps the offset data's cell types to grid cell types; Label becomes a plain Text cell,
        /// and any other value gives (CellType)(-1), which equals none of the five mapped types.
        /// </summary>
        private CellType ConvertCellType(OffsetDataBase.tDisplayData.eCellType iCellType)
        {
            switch (iCellType)
            {
                case OffsetDataBase.tDisplayData.eCellType.CheckLabel:
                    {
                        return TelmeDor.CellType.CheckLabel;
                    }
                case OffsetDataBase.tDisplayData.eCellType.CheckBox:
                    {
                        return TelmeDor.CellType.CheckBox;
                    }
                case OffsetDataBase.tDisplayData.eCellType.ComboBox:
                    {
                        return TelmeDor.CellType.ComboBox;
                    }
                case OffsetDataBase.tDisplayData.eCellType.Label:
                    {
                        return TelmeDor.CellType.Text;
                    }
                case OffsetDataBase.tDisplayData.eCellType.TextBox:
                    {
                        return TelmeDor.CellType.TextBox;
                    }
                default:
                    {
                        return (TelmeDor.CellType)(-1);
                    }
            }
        }

        /// <summary>
        /// Shows the column items of the operation menu whose index (as SetVisibleMenuTextItem numbers them,
        /// 5..13) is up to lastIndex, and hides the others; -1 hides them all.
        /// </summary>
        protected void SetVisibleMenuText(bool visible, int lastIndex)
        {
            // Item i stands for index i + 5, so lastIndex 7 shows misubprop1 to misubprop3 and
            // hides the rest; visible false hides all nine whatever lastIndex is.
            TelmeDor.VelretorMenuItem[] items = { misubprop1, misubprop2, misubprop3, misubprop4, misubprop5, misubprop6, misubprop7, misubprop8, misubprop9 };
            for (int i = 0; i < items.Length; i++)
                items[i].Visible = visible && (i + 5) <= lastIndex;
        }

        /// <summary>
        /// Indexes 1 to 3 name misubofftbl1 to misubofftbl3 and 5 to 13 name misubprop1 to
        /// misubprop9; there is no case for 4 or for values outside 1..13, so those calls change
        /// nothing.
        /// </summary>
        protected void SetVisibleMenuTextItem(int ind, string settext)
        {
            switch (ind)
            {
                case 1:
                    misubofftbl1.Text = settext;
                    break;
                case 2:
                    misubofftbl2.Text = settext;
                    break;
                case 3:
                    misubofftbl3.Text = settext;
                    break;
                case 5:
                    misubprop1.Text = settext;
                    break;
                case 6:
                    misubprop2.Text = settext;
                    break;
                case 7:
                    misubprop3.Text = settext;
                    break;
                case 8:
                    misubprop4.Text = settext;
                    break;
                case 9:
                    misubprop5.Text = settext;
                    break;
                case 10:
                    misubprop6.Text = settext;
                    break;
                case 11:
                    misubprop7.Text = settext;
                    break;
                case 12:
                    misubprop8.Text = settext;
                    break;
                case 13:
                    misubprop9.Text = settext;
                    break;
            }
        }

        private void miShowCommFront_Command()
        {
        }

        /// <summary>
        /// Virtual hooks with empty bodies: the derived tables supply menu visibility, scrolling to
        /// a row and the reaction to parameter changes.
        /// </summary>
        protected virtual void SetVisibleMenuItem(int type, bool visible)
        {
        }

        protected virtual void ScrollJump(int value, bool bFirstLine)
        {
        }

        protected virtual void Params_EventParModified(int listindex, int valueindex)
        {
        }

        /// <summary>
        /// The view-axis list reports a channel-local axis index; it is turned into the global
        /// index the status handler expects, and events of other channels are ignored.
        /// </summary>
        private void CViewAxisList_EventViewAxisList(int chIndex, int localAxisIndex, EventArgs e)
        {
            if (chIndex == ChannelIndex)
            {
                int AxIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localAxisIndex, chIndex);
                RtInterface_EventStatus(AxIndex, new EventArgs());
            }
        }

        private void FWoffTableCommon_TimerTick(object sender, EventArgs e)
        {
            DataReFresh();      // the tables show the kernel's values after their own changes, as the offset screen's tick does
        }

        /// <summary>
        /// Ignored before the Load handler has run (bLoad false), since that handler sets all
        /// control properties itself; changes of other channels are ignored too.
        /// </summary>
        private void RtInterface_EventAxisChange(int chIndex)
        {
            if (bLoad && chIndex == ChannelIndex)
            {
                SetAxisProperties(false);
            }
        }

        /// <summary>
        /// Not filtered by channel: a diameter change on any axis refreshes this table's axis
        /// properties once it has loaded.
        /// </summary>
        private void RtInterface_EventAxisDiam(int AxIndex, System.EventArgs e)
        {
            if (bLoad)
            {
                SetAxisProperties(false);
            }
        }

        /// <summary>
        /// Does nothing while the channel has no view axes; a changed axis count rebuilds all
        /// control properties, an unchanged count only refreshes axis properties with statuschange
        /// true; e.g. a count going from 3 to 4 takes the rebuild branch.
        /// </summary>
        private void RtInterface_EventStatus(int AxIndex, System.EventArgs e)
        {
            if (CViewAxisList.GetViewAxisListCount(this.ChannelIndex) > 0)
            {
                int iChViewAxisCount = CViewAxisList.GetViewAxisListCount(this.ChannelIndex);
                if (this.LastViewAxisCount != iChViewAxisCount)
                {
                    // Stored first, so the next status event with the same count takes the cheaper
                    // SetAxisProperties branch; LastViewAxisCount starts at 0, so the first event
                    // with any axes always rebuilds.
                    this.LastViewAxisCount = iChViewAxisCount;
                    SetControlProperties();
                    if (bLoad)
                    {
                        bitsVisibleAct.IntNumber = -1;	// Force a refresh
                    }
                }
                else
                {
                    if (bLoad)
                        SetAxisProperties(true);
                }
            }
        }

        /// <summary>
        /// After the RT side reinitializes, all control properties are set again.
        /// </summary>
        private void RtInterface_EventRTInit(System.EventArgs e)
        {
            SetControlProperties();
        }

        /// <summary>
        /// Copies the images of the channel's tool nose combo list into imQs, at most imQs.Length
        /// (10) of them; further entries are skipped, and an exception leaves the slots already
        /// filled.
        /// </summary>
        private void GetToolNoseValueQ()
        {
            try
            {
                if (!bEnToolImage)
                    return;

                DataListView.DataComboList cq = ToolTypeResource.GetToolNoseValueQ(ChannelIndex);
                for (int i = 0; i < cq.Count; ++i)
                {
                    if (i < imQs.Length)
                        imQs[i] = cq[i].Image;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turning images off keeps the arrays but nulls each slot and empties the type index list,
        /// so GetToolTypeImageIndex returns -1 afterwards.
        /// </summary>
        protected void GetToolNoseImage(bool bEn)
        {
            bEnToolImage = bEn;
            if (bEnToolImage)
            {
                GetToolNoseValueQ();
            }
            else
            {
                if (imQs != null)
                {
                    for (int i=0; i<imQs.Length; ++i)
                        imQs[i] = null;
                }
                if (this.imType != null)
                {
                    for (int i=0; i<this.imType.Length; ++i)
                        this.imType[i] = null;
                }
                if (ToolImageIndexList != null)
                    ToolImageIndexList.Clear();
            }
        }

        /// <summary>
        /// Returns the image index stored for a tool solid type, or -1 when the list is null, empty
        /// or lacks that type; IndexOfKey gives -1 for a missing key.
        /// </summary>
        protected int GetToolTypeImageIndex(AlnoTo.Direct.Channel.ToolSolid.eToolSolidType actType)
        {
            int iRet = -1;
            if (ToolImageIndexList != null && ToolImageIndexList.Count > 0)
            {
                int iIndex = ToolImageIndexList.IndexOfKey(actType);
                if (iIndex > -1)
                    iRet = ToolImageIndexList.Values[iIndex];
            }

            return iRet;
        }

        /// <summary>
        /// When FWoff.GetToolTypeImageAll returns false, imType is filled with the 16 built-in
        /// bitmaps in fixed order and the index list is left empty, so type lookups through
        /// GetToolTypeImageIndex then give -1.
        /// </summary>
        protected void GetToolTypeImageAll()
        {
            try
            {
                if (!bEnToolImage)
                    return;

                if (!FWoff.GetToolTypeImageAll(ref imType, ref ToolImageIndexList))
                {
                    this.ToolImageIndexList.Clear();
                    // Allocated only when missing; an existing array is reused and overwritten
                    // from slot 0.
                    if (this.imType == null)
                        this.imType = new Image[16];

                    int iCount = 0;
                    this.imType[iCount++] = ResourceBitmap.TType0;
                    this.imType[iCount++] = ResourceBitmap.TType1;
                    this.imType[iCount++] = ResourceBitmap.TType2;
                    this.imType[iCount++] = ResourceBitmap.TType3;
                    this.imType[iCount++] = ResourceBitmap.TType4;
                    this.imType[iCount++] = ResourceBitmap.TType5;
                    this.imType[iCount++] = ResourceBitmap.TType6;
                    this.imType[iCount++] = ResourceBitmap.TType7;
                    this.imType[iCount++] = ResourceBitmap.TType8;
                    this.imType[iCount++] = ResourceBitmap.TType9;
                    this.imType[iCount++] = ResourceBitmap.TType10;
                    this.imType[iCount++] = ResourceBitmap.TType11;
                    this.imType[iCount++] = ResourceBitmap.TType21;
                    this.imType[iCount++] = ResourceBitmap.TType23;
                    this.imType[iCount++] = ResourceBitmap.TType25;
                    this.imType[iCount++] = ResourceBitmap.TType27;
                }
            }
            catch
            {
            }
        }

        ////////////////////////////////////////////////////////////////////////////////
        // Properties
        ////////////////////////////////////////////////////////////////////////////////
        public override Font Font
        {
            // Every assignment of Font, including the size and face commands, is copied into the
            // grid.
            get	{ return base.Font; }
            set 
            { 
                base.Font = value;
                dataListViewTable.Font = this.Font;
            }
        }

        /// <summary>
        /// The setter's work runs even when the value is unchanged, so assigning the same channel
        /// reloads the images and, when RT_OK, sets caption, controls and menu again.
        /// </summary>
        public virtual int ChannelIndex
        {
            get => fChannelIndex;
            set
            {
                if (fChannelIndex != value)
                {
                    fChannelIndex = value;
                }
                GetToolNoseValueQ();

                if (AlnoTo.Direct.Config.RT_OK)
                {
                    // The turn base axis list has no entry yet for this channel; e.g. Count 2 and
                    // channel 2 fetches it before the caption and controls use it.
                    if (COffsetInterface.TurnBaseAxisGlobal.Count <= value)
                    {
                        COffset.GetTurnBaseAxisGlobalAndName(value);
                    }
                    SetCaption();
                    SetControlProperties();
                    SetVisibleMenuItem(-1, false);
                }
            }
        }

        private ContextMenu fMainMenu;
        /// <summary>The table's soft keys: its window's bar shows them.</summary>
        public ContextMenu mainMenu
        {
            get { return fMainMenu; }
            // A chained assignment runs right to left: the field is stored first, then the same
            // menu becomes skeyAllMenu's active menu and menu value.
            private set { skeyAllMenu.MenuValue = skeyAllMenu.ActiveMenu = fMainMenu = value; }
        }

        private ContextMenu fMainMenuOperation;
        /// <summary>The table's operation keys: its window's bar shows them on the operation key.</summary>
        public ContextMenu mainMenuOperation
        {
            get { return fMainMenuOperation; }
            // The operation menu is handed to skeyAllMenu as its F12 menu.
            private set { skeyAllMenu.MenuValueF12 = fMainMenuOperation = value; }
        }

        //////////////////////////////////////////////////////////
        public event EventHandler MenuUpdateReqest
        {
            // The event accessors forward to protected delegate fields, so derived tables can
            // raise the events while outside code can only add or remove handlers.
            add
            {
                eMenuUpdateReqest += value;
            }
            remove
            {
                eMenuUpdateReqest -= value;
            }
        }

        public event ObjectEventHandler CaptionChangeRequest
        {
            add
            {
                eCaptionChangeRequest += value;
            }
            remove
            {
                eCaptionChangeRequest -= value;
            }
        }
        /// <summary>
        /// Null while nothing is subscribed; a derived table has to check that before invoking.
        /// </summary>
        protected System.EventHandler eMenuUpdateReqest;
        protected TelmeDor.ObjectEventHandler eCaptionChangeRequest;

        protected virtual void ImportNCfiles(string filename)
        {
        }

        /// <summary>
        /// Only the first dropped file is used, and only when its extension is ".nct" in any letter
        /// case; other files are ignored, dropevent is not read, and exceptions such as a malformed
        /// path are swallowed.
        /// </summary>
        protected void OnDragDropPrivate(string[] filenames, int dropevent)
        {
            try
            {
                if (filenames != null && filenames.Length != 0)
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(filenames[0]);
                    if (fileInfo.Extension.ToLower() == ".nct")
                    {
                        ImportNCfiles(filenames[0]);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called from Dispose(true); after it ToolImageIndexList is null, which
        /// GetToolTypeImageIndex tolerates.
        /// </summary>
        protected void DisposeAll()
        {
            if (nctOpenFileDialog1 != null)
                nctOpenFileDialog1.Dispose();
            nctOpenFileDialog1 = null;

            if (nctSaveFileDialog1 != null)
                nctSaveFileDialog1.Dispose();
            nctSaveFileDialog1 = null;

            if (imQs != null)
            {
                for (int i = 0; i < imQs.Length; ++i)
                    imQs[i] = null;
            }
            if (this.imType != null)
            {
                for (int i = 0; i < this.imType.Length; ++i)
                    this.imType[i] = null;
            }
            if (ToolImageIndexList != null)
                ToolImageIndexList.Clear();
            ToolImageIndexList = null;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        /// <summary>
        /// Reactivating this table closes an undo/redo list that is still open; any exception from
        /// that is swallowed.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            try
            {
                if (COffset.fwoffundoredo != null && COffset.fwoffundoredo.Opened)
                {
                    COffset.fwoffundoredo.Close();
                }
            }
            catch
            {
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Removing with a new delegate works because delegates compare equal by target and method;
        /// without these lines the static events would keep calling a closed form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            CViewAxisList.EventViewAxisList -= new CViewAxisList.EventViewAxisListDelegate(CViewAxisList_EventViewAxisList);
            AlnoTo.Measure.Axes.EventStatus -= new AlnoTo.Measure.Axes.EventStatusDelegate(RtInterface_EventStatus);
            AlnoTo.Measure.Axes.EventAxisDiam -= new AlnoTo.Measure.Axes.EventAxisDiamDelegate(RtInterface_EventAxisDiam);
            AlnoTo.Common.State.EventRTInit -= new AlnoTo.Common.State.EventRTInitDelegate(RtInterface_EventRTInit);
            AlnoTo.Channel.Positions.EventAxisChange -= new AlnoTo.Channel.Positions.EventAxisChangeDelegate(RtInterface_EventAxisChange);
            AlnoTo.Parameters.Params.EventParModified -= new AlnoTo.Parameters.Params.EventParModifiedDelegate(
                        Params_EventParModified);
            // ColWidthsSet runs while the grid still exists, before its handlers are removed.
            ColWidthsSet();

            if (dataListViewTable != null)
            {
                dataListViewTable.EventColWidthChanged -= new DataListView.EventColWidthChangedDelegate(dataListViewTable_EventColWidthChanged);
                dataListViewTable.EventDoubleClick -= new EventHandler(dataListViewTable_EventDoubleClick);
            }
            TelmeDor.VELRETOREventClass.EventToolNoseHandModified -= new EventHandler(NCTEventClass_EventToolNoseHandModified);
        }

        public void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            // Forwards the wheel to the grid; only Clicks and Delta are passed.
            dataListViewTable.ScrollWheel(Clicks, Delta);
        }

        protected virtual void ColWidthsSet()
        {
        }
        protected virtual void ColWidthsGet()
        {
        }

        private void FWoffTable_Deactivate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns false and leaves the grid untouched when OffsetData is null; otherwise the
        /// selection is reset to -1 and rows and columns are cleared first, so no selection points
        /// at a deleted row.
        /// </summary>
        protected virtual bool InitTable()
        {
            if (OffsetData == null)
            {
                return false;
            }

            List<OffsetDataBase.tDisplayData> displayData = OffsetData.DisplayData;
            dataListViewTable.CurrentRowIndex = -1;
            ((dataListViewTable.Items)).Clear();
            ((dataListViewTable.Columns)).Clear();
            dataListViewTable.InvalidateScrollbar(true);

            // Grid column iCol shows data column ColumnOrderDisp[iCol]; InitTable, DataReFresh and
            // the validating handler all index through that array.
            for (int iCol = 0; iCol < displayData.Count; ++iCol)
            {
                dataListViewTable.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
                dataListViewTable.Columns[iCol].Text = displayData[ColumnOrderDisp[iCol]].Name;
                dataListViewTable.Columns[iCol].CellType = ConvertCellType(displayData[ColumnOrderDisp[iCol]].UIType);
                dataListViewTable.Columns[iCol].Width = displayData[ColumnOrderDisp[iCol]].DefaultWidth;
                if (displayData[ColumnOrderDisp[iCol]].FreeTextEnabled)
                {
                    dataListViewTable.Columns[iCol].ComboList.Add("True");
                    dataListViewTable.Columns[iCol].ComboList.Add("True");
                    dataListViewTable.Columns[iCol].ComboList.Add("True");
                    dataListViewTable.Columns[iCol].ComboList.Add("True");
                }
                else
                {
                    dataListViewTable.Columns[iCol].ComboList.Add("False");
                    dataListViewTable.Columns[iCol].ComboList.Add("True");
                    dataListViewTable.Columns[iCol].ComboList.Add("True");
                    dataListViewTable.Columns[iCol].ComboList.Add("True");
                }

                // Combo columns take their items from the display data; for the image column the
                // combo images also become the row header image list, and the header images are
                // switched on even when the list is empty.
                if (dataListViewTable.Columns[iCol].CellType == CellType.ComboBox)
                {
                    dataListViewTable.Columns[iCol].ComboList = displayData[ColumnOrderDisp[iCol]].ComboItems;
                    if (OffsetData.DisplayImageColumnIndex == ColumnOrderDisp[iCol])
                    {
                        if (dataListViewTable.Columns[iCol].ComboList.Count > 0)
                        {
                            Image[] imQ = new Image[dataListViewTable.Columns[iCol].ComboList.Count];
                            for (int i = 0; i < dataListViewTable.Columns[iCol].ComboList.Count; ++i)
                                imQ[i] = dataListViewTable.Columns[iCol].ComboList[i].Image;
                            dataListViewTable.RowHeadersImageList = imQ;
                        }
                        dataListViewTable.RowHeadersImageVisible = true;
                    }
                }
                dataListViewTable.Columns[iCol].TextAlign = TextAlignH.Center;
                dataListViewTable.Columns[iCol].Visible = displayData[ColumnOrderDisp[iCol]].Visible;
            }

            // Each row header is "N" plus the offset ID, e.g. ID 5 gives "N5"; DataReFresh and the
            // validating handler drop the first character to get the number back.
            for (int iRow = 0; iRow < OffsetData.NumbOfCorrections; ++iRow)
            {
                dataListViewTable.Items.Add(new TelmeDor.DataListViewItem());
                dataListViewTable.Items[iRow].Text = "N" + OffsetData.GetOffsetIDFromRowIndex(iRow).ToString();
                // One empty sub-item per column, so DataReFresh can write SubItems[iCol] without
                // growing the list.
                for (int iCol = 0; iCol < dataListViewTable.Columns.Count; ++iCol)
                    dataListViewTable.Items[iRow].SubItems.Add("");
            }
            // Items and columns were replaced, so the whole grid and its scrollbar are redrawn.
            dataListViewTable.InvalidateAll();
            dataListViewTable.InvalidateScrollbar(true);

            return true;
        }

        /// <summary>
        /// Works only when the machine has a channel of the needed type; the index is clamped to 0
        /// when out of range, then a channel of the wrong type without mill/lathe correction is
        /// replaced by the next suitable one ahead of it, or else by the first suitable one from
        /// channel 0.
        /// </summary>
        protected int GetChannelIndexFromParam(int initChIndex, AlnoTo.Parameters.Params.FormTypeEnum formTypeNeed)
        {
            int iChIndex = initChIndex;
            if ((formTypeNeed == AlnoTo.Parameters.Params.FormTypeEnum.Lathe && AlnoTo.Parameters.Params.HasChLathe) ||
                    (formTypeNeed == AlnoTo.Parameters.Params.FormTypeEnum.Mill && AlnoTo.Parameters.Params.HasChMill))
            {
                if (iChIndex < 0 || iChIndex >= Config.NumberOfChannels)
                    iChIndex = 0;
                if (AlnoTo.Parameters.Params.Channel[iChIndex] != null && AlnoTo.Parameters.Params.Channel[iChIndex].Type != formTypeNeed &&
                    !CynoNex.COffsetInterface.EnabledMillLatheCorr[iChIndex])
                {
                    // E.g. need Lathe, channels Lathe, Mill and init 1: the forward scan finds
                    // nothing, so the scan from 0 below picks 0.
                    for (int iIndex = iChIndex; iIndex < Config.NumberOfChannels; ++iIndex)
                    {
                        if (AlnoTo.Parameters.Params.Channel[iIndex].Type == formTypeNeed || CynoNex.COffsetInterface.EnabledMillLatheCorr[iIndex])
                        {
                            iChIndex = iIndex;
                            break;
                        }
                    }
                    if (AlnoTo.Parameters.Params.Channel[iChIndex].Type != formTypeNeed)
                    {
                        for (int iIndex = 0; iIndex < iChIndex; ++iIndex)
                        {
                            if (AlnoTo.Parameters.Params.Channel[iIndex].Type == formTypeNeed || CynoNex.COffsetInterface.EnabledMillLatheCorr[iIndex])
                            {
                                iChIndex = iIndex;
                                break;
                            }
                        }
                    }
                }
            }
            return iChIndex;
        }

        /// <summary>
        /// The row header text gives the offset ID, e.g. "N12" gives 12; when GroupMultiplier is 0
        /// or the ID is below it, one is subtracted, so with GroupMultiplier 100 "N12" gives 11 and
        /// "N105" stays 105.
        /// </summary>
        private void dataListViewTable_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (row >= 0 && col >= 0)
                {
                    int rowIndex = row;
                    string rowText = (dataListViewTable.Items)[row].Text;
                    rowIndex = Convert.ToInt32(rowText.Substring(1, rowText.Length - 1));
                    if ((OffsetData.GroupMultiplier == 0 || rowIndex < OffsetData.GroupMultiplier))
                        rowIndex--;

                    OffsetDataBase.eOffsetResult eResult = OffsetDataBase.eOffsetResult.NotImplemented;
                    switch (dataListViewTable.Columns[col].CellType)
                    {
                        // A combo cell is written by the chosen item's ID, not by its text.
                        case CellType.ComboBox:
                            {
                                eResult = OffsetData.SetFieldValue(rowIndex,
                                                                    ColumnOrderDisp[col],
                                                                    id,		// combo id
                                                                    OffsetDataBase.eSetFiledCaller.Normal,
                                                                    null);
                                break;
                            }
                        // Check cells are not written here, so eResult keeps its NotImplemented
                        // start value.
                        case CellType.CheckBox:
                        case CellType.CheckLabel:
                            {
                                // do nothing for checkbox or check label types
                                break;
                            }
                        default:
                            {
                                eResult = OffsetData.SetFieldValue(rowIndex,
                                                                    ColumnOrderDisp[col],
                                                                    value,
                                                                    OffsetDataBase.eSetFiledCaller.Normal,
                                                                    null);
                                break;
                            }
                    }

                    // Setting Cancel rejects the typed value; a PLC refusal returns without a
                    // message and every other failure shows the result name.
                    if (eResult == OffsetDataBase.eOffsetResult.NewValueIsTooHigh)
                    {
                        e.Cancel = true;
                    }
                    else if (eResult == OffsetDataBase.eOffsetResult.ModifyDisallowedByPLC)
                    {
                        return;	// to avoid the error message below
                    }
                    else if (eResult != OffsetDataBase.eOffsetResult.Success)
                    {
                        VELRETORMessageBox.Show(this, "Set Offset error: " + eResult, "Offset mod");
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures such as a row header that is not a number after its first
                // character.
                VELRETORMessageBox.Show(this, "Set Offset error: " + ex.Message, "Offset mod");
            }
        }

        private void miofftbledit_Command()
        {
        }
        public virtual void miofftblmodify_Command()
        {
        }
        /// <summary>
        /// The three size commands use betumeret as a base: 14, 12 and 10 points with the default
        /// of 12, keeping the current face.
        /// </summary>
        private void misubofftblsetblt_Command()
        {
            Font = new Font(Font.Name, betumeret + 2, fontstyle);
        }
        private void misubofftblsetmlt_Command()
        {
            Font = new Font(Font.Name, betumeret, fontstyle);
        }
        private void misubofftblsetslt_Command()
        {
            Font = new Font(Font.Name, betumeret - 2, fontstyle);
        }
        /// <summary>
        /// The face items are check items, not radio items, so each command unchecks the other two;
        /// the current size is kept.
        /// </summary>
        private void misubofftblsetmon_Command()
        {
            misubofftblsetari.Checked = false;
            misubofftblsettah.Checked = false;
            Font = new Font("Courier New", Font.Size, fontstyle);
        }
        private void misubofftblsettah_Command()
        {
            misubofftblsetmon.Checked = false;
            misubofftblsetari.Checked = false;
            Font = new Font("Tahoma", Font.Size, fontstyle);
        }
        private void misubofftblsetari_Command()
        {
            misubofftblsetmon.Checked = false;
            misubofftblsettah.Checked = false;
            Font = new Font("Arial", Font.Size, fontstyle);
        }

        public bool ReadOnly
        {
            set
            {
                dataListViewTable.ReadOnly = value;
            }
            get
            {
                return dataListViewTable.ReadOnly;
            }
        }

        /// <summary>
        /// Only rows from VisibleItemsMin to VisibleItemsMax, clamped to 0 and to the item count,
        /// are read, so each timer tick costs in proportion to the visible rows, not the whole
        /// table.
        /// </summary>
        protected virtual void DataReFresh()
        {
            try
            {
                if (OffsetData != null)
                {
                    int numColumns = OffsetData.DisplayData.Count;
                    bool columnTextModified = false;

                    int iVisibleItemMimimum = Math.Max(0, dataListViewTable.VisibleItemsMin);
                    int maxItem = Math.Min(dataListViewTable.Items.Count, dataListViewTable.VisibleItemsMax);
                    for (int iRow = iVisibleItemMimimum; iRow < maxItem; ++iRow)
                    {
                        string rowText = dataListViewTable.Items[iRow].Text;
                        object[] displayValues = new object[numColumns];
                        // GetFieldsValue fills displayValues by data column index, which is why
                        // every read below goes through ColumnOrderDisp; a row whose read fails
                        // keeps its old text.
                        if (OffsetData.GetFieldsValue(OffsetData.GetOffsetIndexFromRowID(Convert.ToInt32(rowText.Substring(1, rowText.Length - 1))), ref displayValues) == OffsetDataBase.eOffsetResult.Success)
                        {
                            for (int iCol = 0; iCol < numColumns; ++iCol)
                            {
                                // Hidden columns are skipped, so their text is stale until they
                                // are shown and the next tick runs.
                                if (dataListViewTable.Columns[iCol].Visible)
                                {
                                    if (dataListViewTable.Columns[iCol].CellType == CellType.ComboBox)
                                    {
                                        DataListView.DataComboList cb = OffsetData.DisplayData[ColumnOrderDisp[iCol]].ComboItems;
                                        // The value is unboxed as int; any other type throws, and
                                        // the catch below then ends this refresh pass for all
                                        // remaining rows.
                                        int itemIndex = (int)displayValues[ColumnOrderDisp[iCol]];
                                        for (int iIndex = 0; iIndex < cb.Count; ++iIndex)
                                        {   // search
                                            if (cb[iIndex].ID == itemIndex)
                                            {
                                                dataListViewTable.Items[iRow].SubItems[iCol].Text = cb[iIndex].Text;
                                                // The row image index is set only when this column
                                                // is the image column; in every other column the
                                                // search just stops at the match.
                                                if (OffsetData.DisplayImageColumnIndex < 0 || OffsetData.DisplayImageColumnIndex != iCol)
                                                    break;
                                                dataListViewTable.Items[iRow].ImageIndex = iIndex;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        object value = displayValues[ColumnOrderDisp[iCol]];
                                        //						Diam2 columns are only visible when group is multiplied by two =>
                                        //						=> Revert column names
                                        if (OffsetData.DisplayData[ColumnOrderDisp[iCol]].Diameter != ColumnLastDiamValue[iCol])
                                        {
                                            dataListViewTable.Columns[iCol].Text = OffsetData.DisplayData[ColumnOrderDisp[iCol]].Name;
                                            ColumnLastDiamValue[iCol] = OffsetData.DisplayData[ColumnOrderDisp[iCol]].Diameter;
                                            columnTextModified = true;
                                        }
                                        // NCdouble values use the table's DoubleFormatString,
                                        // other values their ToString, and null an empty cell.
                                        if (value is NCdouble)
                                        {
                                            dataListViewTable.Items[iRow].SubItems[iCol].Text = ((NCdouble)value).ToString(OffsetData.DoubleFormatString);
                                        }
                                        else if (value != null)
                                        {
                                            dataListViewTable.Items[iRow].SubItems[iCol].Text = value.ToString();
                                        }
                                        else
                                        {
                                            dataListViewTable.Items[iRow].SubItems[iCol].Text = "";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Headers are redrawn only when some column text changed, not on every tick.
                    if (columnTextModified)
                    {
                        dataListViewTable.InvalidateColumn();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks the Parent chain starting with this form itself and returns the first
        /// VELRETORFormPanel, or null when none encloses it.
        /// </summary>
        protected TelmeDor.VELRETORFormPanel FindMyParentWin()
        {
            TelmeDor.VELRETORFormPanel pw = null;
            Control ctl = this;
            while (ctl != null)
            {
                if (ctl is TelmeDor.VELRETORFormPanel)
                {
                    pw = ctl as TelmeDor.VELRETORFormPanel;
                    break;
                }
                // get parent
                ctl = ctl.Parent;
            }
            return pw;
        }

        /// <summary>
        /// Undo passes true and redo false to the same list; nothing opens when no enclosing panel
        /// is found.
        /// </summary>
        private void miofftblundo_Command()
        {
            try
            {
                TelmeDor.VELRETORFormPanel fWoffundoRedo = FindMyParentWin();
                if (fWoffundoRedo != null)
                {
                    COffset.WoffUndoRedoListShow(fWoffundoRedo, ChannelIndex, true);
                }
            }
            catch (System.Exception)
            {
            }
        }
        private void miofftblredo_Command()
        {
            try
            {
                TelmeDor.VELRETORFormPanel fWoffundoRedo = FindMyParentWin();
                if (fWoffundoRedo != null)
                {
                    COffset.WoffUndoRedoListShow(fWoffundoRedo, ChannelIndex, false);
                }
            }
            catch (System.Exception)
            {
            }
        }

        public virtual void SetControlProperties()
        {
        }
        protected virtual void SetAxisProperties(bool statuschange)
        {
        }
        public virtual void SetSubFormProperties()
        {
        }

        /// <summary>
        /// bLoad is set first so axis events now update the table; then caption and controls, the
        /// saved jump, a first refresh, and only then the timer.
        /// </summary>
        private void OffsetTableBase_Load(object sender, EventArgs e)
        {
            bLoad = true;

            SetCaption();
            SetControlProperties();

            SetJumpState(saveJumpIndex);

            DataReFresh();
            timer.Enabled = true;
        }

        public virtual void SetCaption()
        {
        }

        ////////////////////////////////////////////////////////////////////////////////
        // Commands
        ////////////////////////////////////////////////////////////////////////////////

        private void misubofftblclr_Command()
        {
            // Permission level 2 is asked for; the command does nothing when it is denied.
            if (!GalveNia.CUser.GetPermissions(this, 2))
                return;

            // The default button is No (Button2), and DeleteArrayText, set by derived tables, is
            // appended to the question.
            if (VELRETORMessageBox.Show(this, COffset_Language.DellAllGroup + DeleteArrayText, COffset_Language.DelGroup, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
            {
                DeleteAll(true, ChannelIndex);
            }
        }

        protected string DeleteArrayText = "";
        public virtual void DeleteAll(bool bStartstop, int chIndex)
        {
        }

        private void miofftblexp_Command()
        {
            ExportAll(ref nctSaveFileDialog1);
        }

        private void miofftblimp_Command()
        {
            // Same permission check as for clearing, done before the demo check.
            if (!GalveNia.CUser.GetPermissions(this, 2))
                return;

            // When CUser.CurrentPermis or Config.DemoMode is true, only TextDemoNoSave is shown
            // and nothing is imported.
            if (GalveNia.CUser.CurrentPermis || Config.DemoMode)
            {
                VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDemoNoSave);
            }
            else
            {
                if (OffsetData != null)
                {
                    // Stays null when no panel is found or the panel is not a TouchForm, since
                    // 'as' gives null instead of throwing.
                    TouchForm tForm = null;
                    try
                    {
                        TelmeDor.VELRETORFormPanel fWoffundoRedo = FindMyParentWin();
                        if (fWoffundoRedo != null)
                            tForm = fWoffundoRedo as TouchForm;
                    }
                    catch
                    {
                    }

                    OffsetData.Import(ref nctOpenFileDialog1, ChannelIndex, tForm);
                }
                else
                    ImportAll(ref nctOpenFileDialog1);      // the tables' own import (ImportNCfiles), as export goes to their ExportAll
            }
        }

        public virtual void ExportAll(ref FileDialogSaveNew nctSaveFileDialog)
        {
            nctSaveFileDialog.Filter = TelmeDor.CommonText.TextFilesFilterNct;	// reset filter after Config files dialog
            // Clearing FileName keeps the dialog from offering the previous file name.
            nctSaveFileDialog.FileName = "";
            if (OffsetData != null)
                OffsetData.Export(ref nctSaveFileDialog1);
        }

        public void ImportAll(ref FileDialogOpenNew nctOpenFileDialog)
        {
            nctOpenFileDialog.Filter = TelmeDor.CommonText.TextFilesFilterNct;	// reset filter after Config files dialog
            nctOpenFileDialog.FileName = "";
            // The tables' ImportNCfiles runs only when the user confirms a file with OK.
            if (nctOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                ImportNCfiles(nctOpenFileDialog.FileName);
            }
        }

        protected override void SetLanguageModified()
        {
        }

        protected virtual void misubofftblsetDef_Command()
        {
        }

        protected virtual void miofftblcpygrp_Command()
        {
        }

        protected virtual void miofftblswitch_Command()
        {
        }

        protected virtual void miofftblDim_Command()
        {
        }

        private void miofftblclrgrp_Command()
        {
            if (!GalveNia.CUser.GetPermissions(this, 2))
                return;

            // CurrentRowIndex is -1 when no row is selected, and that value is passed on to
            // DelGroup as it is.
            DelGroup(this.dataListViewTable.CurrentRowIndex);
        }

        protected virtual void DelGroup(int p)
        {
        }

        public int CurrentRowIndex
        {
            get
            {
                return dataListViewTable.CurrentRowIndex;
            }
            set
            {
                dataListViewTable.CurrentRowIndex = value;
            }
        }

        /// <summary>
        /// Returns the selected row's header text ("N&lt;id&gt;"), or null when the selection is -1
        /// or past the last row.
        /// </summary>
        public virtual string CurrentOffsetName
        {
            get
            {
                if (0 <= dataListViewTable.CurrentRowIndex &&
                    dataListViewTable.CurrentRowIndex < dataListViewTable.Items.Count)
                {
                    return dataListViewTable.Items[dataListViewTable.CurrentRowIndex].Text;
                }
                else
                    return null;
            }
        }

        public virtual bool EnableRowGoto
        {
            get
            {
                return dataListViewTable.EnableRowGoto;
            }
            set
            {
                dataListViewTable.EnableRowGoto = value;
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The timer stops before the handle goes, so no tick refreshes a grid without a
            // window.
            timer.Enabled = false;
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// The secondary data is used only when it was asked for and exists for this channel;
        /// otherwise the flag is cleared and the primary table is used, so later calls stay on the
        /// primary one.
        /// </summary>
        private void ReInitTable(int iChannelIndex)
        {
            if (this.SecondaryOffset &&
               CToolOffsetData.Params[iChannelIndex] != null &&
               CToolOffsetData.Params[iChannelIndex].SecondaryOffsetData != null)
            {
                OffsetData = CToolOffsetData.Params[iChannelIndex].SecondaryOffsetData;
            }
            else
            {
                this.SecondaryOffset = false;
                // Assigning OffsetData resets the column order arrays, which InitTable needs
                // before it builds the columns.
                OffsetData = CToolOffsetData.Params[iChannelIndex];
            }
            InitTable();
            SetCaption();
        }

        protected override void Dispose(bool disposing)
        {
            // DisposeAll runs only on an explicit dispose with a component container, not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
                DisposeAll();
            }
            base.Dispose(disposing);
        }

        ////////////////////////////////////////////////////////////////////////////////
        // Attributes
        ////////////////////////////////////////////////////////////////////////////////
        private bool bThickColumn = true;
        /// <summary>
        /// Column offset exposed as PlusCol; EnabledCommentFront sets it to 1 or 0.
        /// </summary>
        private int iPlusCol = 1;
        /// <summary>
        /// Static, so every table instance shares and changes the same column visibility bits.
        /// </summary>
        public static TelmeDor.CMath.IntBits bitsVisibleColumnsT = new TelmeDor.CMath.IntBits(0x000000ff);
        public static TelmeDor.CMath.IntBits bitsVisibleColumnsM = new TelmeDor.CMath.IntBits(0x000000ff);
        private static FontStyle fontstyle = TelmeDor.Config.FontStyleForNumber;
        /// <summary>
        /// Base font size for the size commands, which add or subtract 2 from it.
        /// </summary>
        private float betumeret = 12f;

        private int fChannelIndex;		//  local, editable copy of channel index

        /// <summary>
        /// Set to -1 by the status handler when the view axis count changes.
        /// </summary>
        private TelmeDor.CMath.IntBits bitsVisibleAct = new TelmeDor.CMath.IntBits(0x000000ff);
        private bool bEnToolImage;
        protected System.Drawing.Image[] imType;
        private bool bLoad;
        /// <summary>
        /// Ten slots cap how many tool nose images GetToolNoseValueQ keeps.
        /// </summary>
        protected Image[] imQs = new Image[10];

        private OffsetDataBase fOffsetData;
        private bool SecondaryOffset;
        /// <summary>
        /// Maps each grid column to its data column and starts as the identity; both arrays are
        /// sized to DisplayData.Count by the OffsetData setter.
        /// </summary>
        protected int[] ColumnOrderDisp;
        protected bool[] ColumnLastDiamValue;

        /// <summary>
        /// Keyed by tool solid type and holding an image index; sorted, so IndexOfKey is a binary
        /// search.
        /// </summary>
        private SortedList<AlnoTo.Direct.Channel.ToolSolid.eToolSolidType, int> ToolImageIndexList = new SortedList<AlnoTo.Direct.Channel.ToolSolid.eToolSolidType, int>();
        private int LastViewAxisCount;

        /// <summary>
        /// Assigning null keeps the old order arrays; any other value rebuilds both with identity
        /// order and false diameter flags, discarding earlier reordering.
        /// </summary>
        protected OffsetDataBase OffsetData
        {
            get { return fOffsetData; }
            set 
            { 
                fOffsetData = value;
                if (fOffsetData != null)
                {
                    ColumnOrderDisp = new int[fOffsetData.DisplayData.Count];
                    ColumnLastDiamValue = new bool[fOffsetData.DisplayData.Count];
                    for (int i = 0; i < ColumnOrderDisp.Length; ++i)
                    {
                        ColumnOrderDisp[i] = i;
                        ColumnLastDiamValue[i] = false;
                    }
                }
            }
        }

        #region Windows Form Designer generated code

        #region control declaration
        private System.ComponentModel.IContainer components;
        private TelmeDor.VelretorMenuItem miofftblexp;
        private TelmeDor.VelretorMenuItem miofftblimp;
        protected TelmeDor.VelretorMenuItem miofftblmodify;
        private TelmeDor.VelretorMenuItem miofftblundo;
        private TelmeDor.VelretorMenuItem miofftblredo;
        protected TelmeDor.VelretorMenuItem miofftblswitch;
        private TelmeDor.VelretorMenuItem miofftblcpygrp;
        private TelmeDor.VelretorMenuItem miofftblclrgrp;
        protected TelmeDor.VelretorMenuItem miofftblDim;
        protected TelmeDor.VelretorMenuItem misubofftbl1;
        protected TelmeDor.VelretorMenuItem misubofftbl2;
        private TelmeDor.VelretorMenuItem misubofftbl3;
        private TelmeDor.VelretorMenuItem misubofftbl4;
        private TelmeDor.VelretorMenuItem misubofftbl5;
        /// <summary>Operation item 6: the turning table shows all lines or only the chosen ones.</summary>
        protected TelmeDor.VelretorMenuItem misubofftbl6;
        protected TelmeDor.VelretorMenuItem misubofftblclr;
        protected TelmeDor.VelretorMenuItem misubofftbl7;
        /// <summary>Settings item: the comment column shown in front; enabled while the table has that column (EnabledCommentFront).</summary>
        protected TelmeDor.VelretorMenuItem miCommFront;
        /// <summary>Ask whether to clear the whole table before an import.</summary>
        public static bool DeleteAllBeforeImport = false;
        /// <summary>The screen depends on the channel type (mill, lathe): set by the tool tables.</summary>
        protected bool FormTypeDepend;
        private TelmeDor.VelretorMenuItem misubprop1;
        private TelmeDor.VelretorMenuItem misubprop2;
        private TelmeDor.VelretorMenuItem misubprop3;
        private TelmeDor.VelretorMenuItem misubprop4;
        private TelmeDor.VelretorMenuItem misubprop5;
        private TelmeDor.VelretorMenuItem misubprop6;
        private TelmeDor.VelretorMenuItem misubprop7;
        private TelmeDor.VelretorMenuItem misubprop8;
        private TelmeDor.VelretorMenuItem misubprop9;
        private TelmeDor.VelretorMenuItem misubofftblset;
        private TelmeDor.VelretorMenuItem misubofftblsetslt;
        private TelmeDor.VelretorMenuItem misubofftblsetmlt;
        private TelmeDor.VelretorMenuItem misubofftblsetblt;
        private TelmeDor.VelretorMenuItem misubofftblset4;
        private TelmeDor.VelretorMenuItem misubofftblsetDef;
        private TelmeDor.VelretorMenuItem misubofftblsetari;
        private TelmeDor.VelretorMenuItem misubofftblsettah;
        private TelmeDor.VelretorMenuItem misubofftblsetmon;
        private TelmeDor.VelretorMenuItem misubofftblset9;
        private TelmeDor.VelretorMenuItem misubofftblset0;
        private TelmeDor.VelretorMenuItem misubofftblhlp;
        private CalraDor.FileDialogSaveNew nctSaveFileDialog1;
        protected DataListView dataListViewTable;
        private CalraDor.FileDialogOpenNew nctOpenFileDialog1;
        /// <summary>
        /// Drives DataReFresh once enabled by the Load handler.
        /// </summary>
        private Timer timer;

        protected int PlusCol { get { return this.iPlusCol; } }
        /// <summary>
        /// True shows the first column and hides the last, then redraws; false only updates the
        /// flags and leaves the columns as they are, and exceptions are swallowed.
        /// </summary>
        public virtual bool VisibleCommentFront
        {
            get { return bCommentFront; }
            set
            {
                try
                {
                    EnabledCommentFront(value);
                    bCommentFront = value;
                    if (value && this.dataListViewTable.Columns.Count > 0)
                    {
                        this.dataListViewTable.Columns[0].Visible = value;
                        this.dataListViewTable.Columns[this.dataListViewTable.Columns.Count - 1].Visible = !value;
                        this.dataListViewTable.InvalidateAll();
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }
        private bool bCommentFront;
        #endregion

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OffsetTableBase));
            this.mainMenu = new System.Windows.Forms.ContextMenu();
            this.miofftblexp = new TelmeDor.VelretorMenuItem();
            this.miofftblimp = new TelmeDor.VelretorMenuItem();
            this.miofftblmodify = new TelmeDor.VelretorMenuItem();
            this.miofftblundo = new TelmeDor.VelretorMenuItem();
            this.miofftblredo = new TelmeDor.VelretorMenuItem();
            this.miofftblswitch = new TelmeDor.VelretorMenuItem();
            this.miofftblcpygrp = new TelmeDor.VelretorMenuItem();
            this.miofftblclrgrp = new TelmeDor.VelretorMenuItem();
            this.miofftblDim = new TelmeDor.VelretorMenuItem();
            this.mainMenuOperation = new System.Windows.Forms.ContextMenu();
            this.misubofftbl1 = new TelmeDor.VelretorMenuItem();
            this.misubofftbl2 = new TelmeDor.VelretorMenuItem();
            this.misubofftbl3 = new TelmeDor.VelretorMenuItem();
            this.misubofftbl4 = new TelmeDor.VelretorMenuItem();
            this.misubofftbl5 = new TelmeDor.VelretorMenuItem();
            this.misubofftbl6 = new TelmeDor.VelretorMenuItem();
            this.misubofftblclr = new TelmeDor.VelretorMenuItem();
            this.misubofftbl7 = new TelmeDor.VelretorMenuItem();
            this.misubprop1 = new TelmeDor.VelretorMenuItem();
            this.misubprop2 = new TelmeDor.VelretorMenuItem();
            this.misubprop3 = new TelmeDor.VelretorMenuItem();
            this.misubprop4 = new TelmeDor.VelretorMenuItem();
            this.misubprop5 = new TelmeDor.VelretorMenuItem();
            this.misubprop6 = new TelmeDor.VelretorMenuItem();
            this.misubprop7 = new TelmeDor.VelretorMenuItem();
            this.misubprop8 = new TelmeDor.VelretorMenuItem();
            this.misubprop9 = new TelmeDor.VelretorMenuItem();
            this.misubofftblset = new TelmeDor.VelretorMenuItem();
            this.misubofftblsetslt = new TelmeDor.VelretorMenuItem();
            this.misubofftblsetmlt = new TelmeDor.VelretorMenuItem();
            this.misubofftblsetblt = new TelmeDor.VelretorMenuItem();
            this.misubofftblset4 = new TelmeDor.VelretorMenuItem();
            this.misubofftblsetDef = new TelmeDor.VelretorMenuItem();
            this.misubofftblsetari = new TelmeDor.VelretorMenuItem();
            this.misubofftblsettah = new TelmeDor.VelretorMenuItem();
            this.misubofftblsetmon = new TelmeDor.VelretorMenuItem();
            this.misubofftblset9 = new TelmeDor.VelretorMenuItem();
            this.misubofftblset0 = new TelmeDor.VelretorMenuItem();
            this.misubofftblhlp = new TelmeDor.VelretorMenuItem();
            this.miCommFront = new TelmeDor.VelretorMenuItem();
            this.timer = new System.Windows.Forms.Timer();
            this.nctSaveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
            this.dataListViewTable = new TelmeDor.DataListView();
            this.nctOpenFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.miofftblimp);
            this.mainMenu.MenuItems.Add(this.miofftblexp);
            this.mainMenu.MenuItems.Add(this.miofftblmodify);
            this.mainMenu.MenuItems.Add(this.miofftblundo);
            this.mainMenu.MenuItems.Add(this.miofftblredo);
            this.mainMenu.MenuItems.Add(this.miofftblswitch);
            this.mainMenu.MenuItems.Add(this.miofftblclrgrp);
            this.mainMenu.MenuItems.Add(this.miofftblcpygrp);
            this.mainMenu.MenuItems.Add(this.miofftblDim);
            // 
            // mainMenuOperation
            // 
            this.mainMenuOperation.MenuItems.Add(this.misubofftbl1);
            this.mainMenuOperation.MenuItems.Add(this.misubofftbl2);
            this.mainMenuOperation.MenuItems.Add(this.misubofftbl3);
            this.mainMenuOperation.MenuItems.Add(this.misubofftbl4);
            this.mainMenuOperation.MenuItems.Add(this.misubofftbl5);
            this.mainMenuOperation.MenuItems.Add(this.misubofftbl6);
            this.mainMenuOperation.MenuItems.Add(this.misubofftblclr);
            this.mainMenuOperation.MenuItems.Add(this.misubofftbl7);
            this.mainMenuOperation.MenuItems.Add(this.misubofftblset);
            this.mainMenuOperation.MenuItems.Add(this.misubofftblhlp);
            // 
            // miofftblexp
            // 
            resources.ApplyResources(this.miofftblexp, "miofftblexp");
            this.miofftblexp.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miofftblexp.Text = "Export";
            this.miofftblexp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miofftblexp_Command);
            // 
            // miofftblimp
            // 
            resources.ApplyResources(this.miofftblimp, "miofftblimp");
            this.miofftblimp.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miofftblimp.Text = "Import";
            this.miofftblimp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miofftblimp_Command);
            // 
            // miofftblmodify
            // 
            resources.ApplyResources(this.miofftblmodify, "miofftblmodify");
            this.miofftblmodify.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miofftblmodify.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miofftblmodify_Command);
            // 
            // miofftblundo
            // 
            resources.ApplyResources(this.miofftblundo, "miofftblundo");
            this.miofftblundo.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miofftblundo.Text = "Undo";
            this.miofftblundo.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miofftblundo_Command);
            // 
            // miofftblredo
            // 
            resources.ApplyResources(this.miofftblredo, "miofftblredo");
            this.miofftblredo.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miofftblredo.Text = "Redo";
            this.miofftblredo.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miofftblredo_Command);
            // 
            // miofftblswitch
            // 
            resources.ApplyResources(this.miofftblswitch, "miofftblswitch");
            this.miofftblswitch.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miofftblswitch.Text = "Second table";
            this.miofftblswitch.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miofftblswitch_Command);
            // 
            // miofftblcpygrp
            // 
            resources.ApplyResources(this.miofftblcpygrp, "miofftblcpygrp");
            this.miofftblcpygrp.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miofftblcpygrp.Text = "Copy Group";
            this.miofftblcpygrp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miofftblcpygrp_Command);
            // 
            // miofftblclrgrp
            // 
            resources.ApplyResources(this.miofftblclrgrp, "miofftblclrgrp");
            this.miofftblclrgrp.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miofftblclrgrp.Text = "Clear group";
            this.miofftblclrgrp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miofftblclrgrp_Command);
            // 
            // miofftblDim
            // 
            resources.ApplyResources(this.miofftblDim, "miofftblDim");
            this.miofftblDim.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miofftblDim.Text = "/2";
            this.miofftblDim.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miofftblDim_Command);
            // 
            // misubofftbl1
            // 
            resources.ApplyResources(this.misubofftbl1, "misubwofftbl1");
            this.misubofftbl1.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // misubofftbl2
            // 
            resources.ApplyResources(this.misubofftbl2, "misubwofftbl2");
            this.misubofftbl2.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // misubofftbl3
            // 
            resources.ApplyResources(this.misubofftbl3, "misubwofftbl3");
            this.misubofftbl3.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // misubofftbl4
            // 
            resources.ApplyResources(this.misubofftbl4, "misubofftbl4");
            this.misubofftbl4.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // misubofftbl5
            // 
            resources.ApplyResources(this.misubofftbl5, "misubwofftbl5");
            this.misubofftbl5.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // misubofftblclr
            // 
            resources.ApplyResources(this.misubofftblclr, "misubwofftblclr");
            this.misubofftblclr.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.misubofftblclr.Text = "Clear all";
            this.misubofftblclr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubofftblclr_Command);
            // 
            // misubofftbl7
            // 
            resources.ApplyResources(this.misubofftbl7, "misubwofftbl7");
            this.misubofftbl7.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // misubofftblset
            // 
            this.misubofftblset.MenuItems.Add(this.misubofftblsetslt);
            this.misubofftblset.MenuItems.Add(this.misubofftblsetmlt);
            this.misubofftblset.MenuItems.Add(this.misubofftblsetblt);
            this.misubofftblset.MenuItems.Add(this.misubofftblset4);
            this.misubofftblset.MenuItems.Add(this.misubofftblsetDef);
            this.misubofftblset.MenuItems.Add(this.misubofftblsetari);
            this.misubofftblset.MenuItems.Add(this.misubofftblsettah);
            this.misubofftblset.MenuItems.Add(this.misubofftblsetmon);
            this.misubofftblset.MenuItems.Add(this.misubofftblset9);
            this.misubofftblset.MenuItems.Add(this.misubofftblset0);
            this.misubofftblset.MenuItems.Add(this.miCommFront);
            this.miCommFront.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.miCommFront.Enabled = false;
            this.miCommFront.Text = "Comment in front";
            this.miCommFront.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miShowCommFront_Command);
            resources.ApplyResources(this.misubofftblset, "misubwofftblset");
            this.misubofftblset.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // misubofftblsetslt
            // 
            this.misubofftblsetslt.Checked = true;
            resources.ApplyResources(this.misubofftblsetslt, "misubwofftblsetslt");
            this.misubofftblsetslt.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
            this.misubofftblsetslt.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubofftblsetslt_Command);
            // 
            // misubofftblsetmlt
            // 
            resources.ApplyResources(this.misubofftblsetmlt, "misubwofftblsetmlt");
            this.misubofftblsetmlt.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
            this.misubofftblsetmlt.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubofftblsetmlt_Command);
            // 
            // misubofftblsetblt
            // 
            resources.ApplyResources(this.misubofftblsetblt, "misubofftblsetblt");
            this.misubofftblsetblt.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
            this.misubofftblsetblt.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubofftblsetblt_Command);
            // 
            // misubofftblset4
            // 
            resources.ApplyResources(this.misubofftblset4, "misubofftblset4");
            this.misubofftblset4.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // misubofftblsetDef
            // 
            resources.ApplyResources(this.misubofftblsetDef, "misubofftblsetDef");
            this.misubofftblsetDef.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.misubofftblsetDef.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubofftblsetDef_Command);
            // 
            // misubofftblsetari
            // 
            this.misubofftblsetari.Checked = true;
            resources.ApplyResources(this.misubofftblsetari, "misubofftblsetari");
            this.misubofftblsetari.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.misubofftblsetari.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubofftblsetari_Command);
            // 
            // misubofftblsettah
            // 
            resources.ApplyResources(this.misubofftblsettah, "misubofftblsettah");
            this.misubofftblsettah.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.misubofftblsettah.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubofftblsettah_Command);
            // 
            // misubofftblsetmon
            // 
            resources.ApplyResources(this.misubofftblsetmon, "misubofftblsetmon");
            this.misubofftblsetmon.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.misubofftblsetmon.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubofftblsetmon_Command);
            // 
            // misubofftblset9
            // 
            resources.ApplyResources(this.misubofftblset9, "misubofftblset9");
            this.misubofftblset9.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // misubofftblset0
            // 
            resources.ApplyResources(this.misubofftblset0, "misubofftblset0");
            this.misubofftblset0.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // misubofftblhlp
            // 
            resources.ApplyResources(this.misubofftblhlp, "misubofftblhlp");
            this.misubofftblhlp.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // nctSaveFileDialog1
            // 
            this.nctSaveFileDialog1.FileName = "";
            this.nctSaveFileDialog1.Filter = "";
            this.nctSaveFileDialog1.FilterIndex = 1;
            this.nctSaveFileDialog1.InitialDirectory = "";
            // 
            // dataListViewTable
            // 
            this.dataListViewTable.BackColor = System.Drawing.SystemColors.Window;
            this.dataListViewTable.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListViewTable.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListViewTable.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListViewTable.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListViewTable.CaptionText = "";
            this.dataListViewTable.CaptionTextUnit = "";
            this.dataListViewTable.CaptionVisible = true;
            this.dataListViewTable.CurrentRowIndex = -1;
            this.dataListViewTable.Dock = System.Windows.Forms.DockStyle.Fill;
            resources.ApplyResources(this.dataListViewTable, "dataListViewTable");
            this.dataListViewTable.Name = "dataListViewTable";
            this.dataListViewTable.ReadOnly = false;
            this.dataListViewTable.RowHeadersCommon = 0;
            this.dataListViewTable.RowHeadersTextMax = "";
            this.dataListViewTable.RowHeadersVisible = true;
            this.dataListViewTable.SelectFullRow = false;
            // 
            // OffsetTableCommon
            //  
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Name = "OffsetTableCommon";
            this.Controls.Add(this.dataListViewTable);
            this.Load += new System.EventHandler(this.OffsetTableBase_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
