/*
 * Shows the controller's parameters as a tree of groups and elements and lets the user view, edit,
 * import, export and accept them. loadTree builds the tree and a search index from
 * pClass.ParamGroup, hiding elements by effect and permission level. Selecting a node runs
 * treeView1_AfterSelect, then tempTable2, which binds the element's name table to the grid.
 * tempTable2 also picks how the user-value column is edited. A 500 ms form timer refreshes the
 * values and menu states, and grid edits are written back with SetVal. The constructor adds the
 * save and user-change handlers and OnClosed removes them; OnActivated adds the message and
 * saved-state handlers, and OnClosing or DisposeAll removes them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using CalraDor;
using TelmeDor;
using AlnoTo.Common;
using AlnoTo.Direct;
using AlnoTo.Channel;
using GalveNia;
using MiriRel;
using State = AlnoTo.Common.State;
using Config = TelmeDor.Config;
using Params = AlnoTo.Direct.Parameters.Params;

namespace CalvoLio {

    public class Param_Form1 : TouchForm {

        /// <summary>
        /// Set to true in OnClosing once the message handler is removed, so DisposeAll does not
        /// remove it again; OnActivated resets it to false when it adds the handler.
        /// </summary>
        bool bCallRemoveEv;
        /// <summary>
        /// Window title without the trailing "*"; the code appends "*" to it while parameters are
        /// changed but not yet saved.
        /// </summary>
        private string nameOrigin = "";
        /// <summary>
        /// Error list window for a file import; created once, then reused by later imports until it
        /// is disposed.
        /// </summary>
        private Param_Err_Form formErr;
        private Form_Load formHlp;
        private Form_Compen fcomp;
        private Form_Compen5D fcomp5D;
        /// <summary>
        /// Countdown reset to 30 by selection, key presses and edits; timerSave_Tick takes one off
        /// per tick and stops timerSave once it reaches zero.
        /// </summary>
        private int saveTime = 30;
        /// <summary>
        /// Search index filled by loadTree: one row per visible element, holding the name, the
        /// "N"-prefixed number, the group node index, the element node index and a third index.
        /// </summary>
        private DataTable nodeTable = new DataTable("Index");
        /// <summary>
        /// Lower values give more rights. Elements whose Security is below this value are hidden,
        /// values of 3 or more block import, and values below 1 enable load, save and the
        /// compensation menus.
        /// </summary>
        private int security = CUser.CurrentUser.Permissions;
        /// <summary>
        /// Indexes of the selected group in pClass.ParamGroup and of the element within that group.
        /// Nearly every method reads the current element through them.
        /// </summary>
        private struct AktData {
            public int PGroup;
            public int GElement;
        };
        private AktData selData;
        /// <summary>
        /// Position of the current search hit in selectedRows; each Return advances it and wraps it
        /// back to 0.
        /// </summary>
        private int schId;
        /// <summary>
        /// Rows that the last search typed in textSearch matched in nodeTable; Return steps through
        /// them.
        /// </summary>
        private DataRow[] selectedRows;
        private ParamClass pClass;
        private int winWidth;
        private int winHeight;
        /// <summary>
        /// True while the help window is open beside the form; OnResize records the size only then,
        /// so closing help can restore it.
        /// </summary>
        private bool bHelpShowed;
        /// <summary>
        /// Smallest width and height the help window may get when the form is narrowed or shortened
        /// to make room for it.
        /// </summary>
        private int minWidth = 200;
        private int minHeight = 200;
        /// <summary>
        /// Remembered widths of the user-value column, one for check-box mode and one for the other
        /// modes. The column-width event updates them, and tempTable2 applies them again after each
        /// rebind.
        /// </summary>
        private int init3WidthCheck = 60;
        private int init3Width = 120;
        private const int fixIndexData = 3;
        /// <summary>
        /// Binding over the selected element's name table, one row per index; tempTable2 replaces
        /// it on every selection.
        /// </summary>
        BindingSource bsName;
        /// <summary>
        /// Binding over the selected element's table of value names; used only when the user-value
        /// column is a ComboList.
        /// </summary>
        BindingSource bsRes;
        /// <summary>
        /// Name/ID pairs offered by the ComboList cell. It is rebuilt from bsRes each time the
        /// selected row changes, because the names can differ per index.
        /// </summary>
        DataListView.DataComboList list = new DataListView.DataComboList();
        /// <summary>
        /// Node that was selected when the tree lost focus; GotFocus uses it to reset that node's
        /// colours if the selection moved in the meantime.
        /// </summary>
        TreeNode oldSelectNode;

        private System.ComponentModel.IContainer components;
        private FileDialogOpenNew openFileDialog1;
        private System.Windows.Forms.TreeView treeView1;
        private FileDialogSaveNew saveFileDialog1;
        private NumericTextBox textStatus;
        private System.Windows.Forms.Panel panel1;
        private VelretorMenuItem menuLoad;
        private VelretorMenuItem menuSave;
        private NumericTextBox textSearch;
        private VelretorMenuItem menuSearch;
        private VelretorMenuItem menuSc_Number;
        private VelretorMenuItem menuSc_Name;
        private VelretorMenuItem menuHelp;
        private System.Windows.Forms.Panel panel2;
        private VelretorMenuItem menuAccept;
        private System.Windows.Forms.Timer timerSave;
        private VelretorMenuItem menuError;
        private VelretorMenuItem menu_PosUp;
        private VelretorMenuItem menuComp5D;
        private VelretorMenuItem menuComp;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panelCopy;
        private System.Windows.Forms.Button buttonCopyValue;
        private TouchSplitter splitterVert;
        private DataListView paramData;
        private VelretorMenuItem miSetFont;
        private VelretorMenuItem miSet1;
        private VelretorMenuItem miSet2;
        private VelretorMenuItem miSet3;
        private VelretorMenuItem miSet4;
        private VelretorMenuItem miSetDef;
        private VelretorMenuItem miSet6;
        private VelretorMenuItem miSetAuth;
        private VELRETORFontDialog fontDialog;

        /// <summary>
        /// TreeNode that also carries an integer table position and a string table number.
        /// </summary>
        private class myTreeNode : TreeNode {
            private int tablePos;
            private string tableNum;

            public int TablePos {
                get {
                    return tablePos;
                }
                set {
                    tablePos = value;
                }
            }

            public string TableNum {
                get {
                    return tableNum;
                }
                set {
                    tableNum = value;
                }
            }
        }

        /// <summary>
        /// Overrides that have empty bodies and do not call the base class, so nothing runs for
        /// these two calls.
        /// </summary>
        public override void DoResizeControls() {}

        public override void StoreOriginalSizes() { }
        
        /// <summary>
        /// Runs the base styling first, so the form's own colours set afterwards take precedence.
        /// </summary>
        public override void SetFormStyle() {
            base.SetFormStyle();
            SetMyFormStyle();
        }

        /// <summary>
        /// Copies the current theme colours onto the child controls; the layout is suspended so
        /// that all the changes are applied in one pass.
        /// </summary>
        private void SetMyFormStyle() {
            SuspendLayout();
            panel1.BackColor = BackColor;
            panel1.ForeColor = ForeColor;
            panelCopy.BackColor = BackColor;
            panelCopy.ForeColor = ForeColor;
            textSearch.BackColor = Display.ColorEditBack;
            textSearch.ForeColor = Display.ColorEditText;
            textStatus.BackColor = Display.ColorEditBack;
            textStatus.ForeColor = Display.ColorEditText;
            treeView1.BackColor = BackColor;
            treeView1.ForeColor = ForeColor;
            // The copy button keeps the system control colour as its background and takes only its
            // text colour from the form.
            buttonCopyValue.BackColor = System.Drawing.SystemColors.Control;
            buttonCopyValue.ForeColor = this.ForeColor;
            paramData.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack,
                                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack,
                                Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            splitterVert.BackColor = Display.ColorActiveBorder;
            splitterVert.ForeColor = ForeColor;
            ResumeLayout();
        }

        /// <summary>
        /// Sets the resource culture first, because every text read below depends on it. Any
        /// exception is swallowed, so base.SetLanguageModified always runs.
        /// </summary>
        protected override void SetLanguageModified() {
            CalvoLio_Resource.Culture = Language.Culture;
            try {
                buttonCopyValue.Text = CalvoLio_Resource.WindowParamCopyValue;
                // Cleared first; it gets text again below only when security is below 1 and
                // menuComp is still disabled.
                menu_PosUp.Text = "";
                menuAccept.Text = CalvoLio_Resource.WindowParammenuAccept;
                menuError.Text = CalvoLio_Resource.WindowParammenuError;
                menuHelp.Text = CalvoLio_Resource.WindowParammenuHelp;
                menuLoad.Text = CalvoLio_Resource.WindowParammenuLoad;
                menuSave.Text = CalvoLio_Resource.WindowParamSave;
                menuSc_Name.Text = CalvoLio_Resource.WindowParamSc_Name;
                menuSc_Number.Text = CalvoLio_Resource.WindowParamSc_Number;
                menuSearch.Text = CalvoLio_Resource.WindowParamSearch;
                miSetFont.Text = CalvoLio_Resource.WindowParamSetFont;
                miSetAuth.Text = CalvoLio_Resource.WinMenuAuthorize;
                // With enough rights, the compensation texts are set only while menuComp is
                // disabled, because statusEn sets them when it enables it. Otherwise they are
                // blanked, but only while menuLoad is still enabled.
                if (this.security < 1) {
                    if (!menuComp.Enabled) {
                        menuComp.Text = CalvoLio_Resource.WindowParammenuComp;
                        menuComp5D.Text = CalvoLio_Resource.WindowParammenuComp5d;
                        menu_PosUp.Text = CalvoLio_Resource.WindowParammenu_PosUp;
                    }
                } else {
                    // menuLoad is still enabled only until statusEn has run for a user below the
                    // required level; after that, statusEn has already blanked these texts.
                    if (menuLoad.Enabled) {
                        menuComp.Text = "";
                        menuComp5D.Text = "";
                    }
                }
                // The new-language title becomes the base that State_EventParamsSaved and the save
                // handlers add "*" to or remove it from.
                nameOrigin = CalvoLio_Resource.WindowParamaText;
                // Before loading, the title is set directly. After loading, the grid captions are
                // also translated, and State_EventParamsSaved sets the title so that any "*" for
                // unsaved changes is kept.
                if (!GetAfterLoad()) {
                    Text = CalvoLio_Resource.WindowParamaText;
                } else {
                    paramData.RowHeadersText = CalvoLio_Resource.WindowParamSc_Name;
                    paramData.Columns[(int)DataListView.eDataColumns.name].Text = CalvoLio_Resource.WindowParamSc_Name;
                    paramData.Columns[(int)DataListView.eDataColumns.machineValue].Text = CalvoLio_Resource.WindowParamNameMachine;
                    paramData.Columns[(int)DataListView.eDataColumns.userValue].Text = CalvoLio_Resource.WindowParamNameUser;
                    paramData.InvalidateColumn();
                    State_EventParamsSaved(null);
                }
                // The filters are applied again because CommonText can depend on the language;
                // InitializeComponent sets only a fixed filter.
                openFileDialog1.Filter = CommonText.TextFilesFilterPar;
                saveFileDialog1.Filter = CommonText.TextFilesFilterPar;
            } catch {}
            base.SetLanguageModified();
        }

        /// <summary>
        /// The handlers are attached before InitializeComponent, and the grid columns are added
        /// afterwards. loadTree selects the first element, which runs treeView1_AfterSelect and
        /// binds the grid, so it must come after the columns exist.
        /// </summary>
        public Param_Form1(ParamClass ipClass) {
            ChannelIndex = -1;
            pClass = ipClass;
            if (pClass == null) {
                pClass = new ParamClass();
            }
            // SaveEvent can arrive from another thread, and pClass_SaveEvent marshals it to the UI
            // thread. It is removed again in OnClosed.
            pClass.SaveEvent += new ParamClass.ThreadResp(pClass_SaveEvent);
            TimerTick += new TimerEvent(this.Param_Form1_TimerTick);
            GetSetRegistry.EventUserNameChange += new GetSetRegistry.EventUserNameChangeDelegate(GetSetRegistry_EventUserNameChange);
            EventFirstActivated += new EventFirstActivatedDelegate(this.Param_Form1_EventFirstActivated);
            // The control fields are null until this call, so nothing that touches them may come
            // before it.
            InitializeComponent();
            captionBar.MoveBtnVisible = true;
            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            HelpId = "570";
            openFileDialog1.SetParentForm(this);
            saveFileDialog1.SetParentForm(this);
            openFileDialog1.Filter = CommonText.TextFilesFilterPar;
            saveFileDialog1.Filter = CommonText.TextFilesFilterPar;
            this.fontDialog = new TelmeDor.VELRETORFontDialog(this);
            this.buttonCopyValue.Dock = DockStyle.None;
            // The button fills the copy panel minus 110 pixels, with a minimum width of 120; for
            // example, a 240-wide panel gives 130. The left and right anchors then make it stretch
            // with the panel.
            if (this.panelCopy.Width > 110) this.buttonCopyValue.Width = this.panelCopy.Width - 110;
            this.buttonCopyValue.MinimumSize = new Size(120, this.buttonCopyValue.Height);
            this.buttonCopyValue.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // Applies the texts once before menuComp and menuComp5D are disabled and blanked;
            // statusEn turns them on later for users with enough rights.
            this.SetLanguageModified();
            menuComp.Text = "";
            menuComp.Enabled = false;
            menuComp5D.Text = "";
            menuComp5D.Enabled = false;
            menuHelp.Type = VelretorMenuItem.tItemMode.FORM_SINGLE;
            TimerEnabled = false;
            // Widens the tree panel to 320 only on screens wider than 800, and only when the grid
            // width minus the row header and 60 leaves more than init3Width (120) for the user
            // column.
            if (Screen.PrimaryScreen.Bounds.Width > 800 && (paramData.Width - paramData.RowHeadersFixWidth - 60) > init3Width) {
                panel2.Width = 320;
            }
			paramData.SearchNextNoLabel = true;
            paramData.RowHeadersTextCenter = false;
            paramData.Font = this.Font;
            // Four columns in the order that eDataColumns indexes: ID and name are hidden,
            // followed by the machine value and the user value.
            paramData.Columns.Add(new DataListView.DataColumnItem());
            paramData.Columns[0].Text = "ID";
            paramData.Columns[0].Width = 50;
            paramData.Columns[0].Visible = false;
            paramData.Columns.Add(new DataListView.DataColumnItem());
            paramData.Columns[1].Text = CalvoLio_Resource.WindowParamSc_Name;
            paramData.Columns[1].Width = 50;
            paramData.Columns[1].Visible = false;
            paramData.DataSourceIDIndexToFixText = 1;
            paramData.Columns.Add(new DataListView.DataColumnItem());
            paramData.Columns[2].Text = CalvoLio_Resource.WindowParamNameMachine;
            paramData.Columns[2].Width = 60;
            paramData.Columns.Add(new DataListView.DataColumnItem());
            paramData.Columns[3].Text = CalvoLio_Resource.WindowParamNameUser;
            paramData.Columns[3].Width = init3Width;
            paramData.ColumnsHeaderCommon = 2;
            paramData.EventColWidthChanged += new DataListView.EventColWidthChangedDelegate(paramData_EventColWidthChanged);
            // Raises tree rows to at least 32 pixels unless Config.NormalTreeviewItemheight asks
            // for the normal height.
            if (this.treeView1.ItemHeight < 32 && !Config.NormalTreeviewItemheight)
            {
                this.treeView1.ItemHeight = 32;
            }
            // Builds the tree and selects its first element, which fills the grid; SetMyFormStyle
            // then colours the controls that now exist.
            loadTree();
            SetMyFormStyle();
            SendShowKeyboardVisible = true;
            ServiceWindow = true;
        }

        /// <summary>
        /// formCl 0 opens the compensation window and 1 opens the help window. Each is created
        /// through its menu command when it is missing or disposed, and only shown again otherwise.
        /// Any other value returns false.
        /// </summary>
        public bool CallWindow(int formCl, int iview)
        {
            if (formCl == 0)
            {
                if (fcomp == null || fcomp.DisposedForm)
                {
                    this.menuComp_Command();
                }
                else
                    fcomp.ShowWindow();
                return true;
            }

            if (formCl == 1)
            {
                if (formHlp == null || formHlp.DisposedForm)
                {
                    this.menuHelp_Command();
                }
                else
                    formHlp.ShowWindow();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Setting the font also passes it to the grid, the tree and both text boxes, so they
        /// resize together with the form.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                paramData.Font = value;
                treeView1.Font = value;
                this.textSearch.Font = value;
                this.textStatus.Font = value;
            }
        }

        /// <summary>
        /// A new login can change which elements are visible, so the tree and search index are
        /// rebuilt. This resets the selection to the first element.
        /// </summary>
        private void GetSetRegistry_EventUserNameChange(string username, int permissions) {
            this.security = permissions;
            this.loadTree();
        }

        /// <summary>
        /// The message can come from a worker thread. On that thread the method invokes itself on
        /// the UI thread; there it writes the text only if the form is not disposed.
        /// </summary>
        void pClass_MessageEvent(string _message) {
            if (!this.InvokeRequired) {
                if (!DisposedForm) {
                    textStatus.Text = _message;
                }
            } else {
                ParamClass.MessageEv _d = new ParamClass.MessageEv(pClass_MessageEvent);
                Invoke(_d, new object[] { _message });
            }
        }

        delegate void SetTextCallback(bool ready);

        /// <summary>
        /// Reports the end of a save from pClass. If the form is already disposed, Invoke is
        /// skipped and progress 100 is reported through the welcome event instead. On the UI
        /// thread, the result updates the title or shows an error, re-enables Accept and stops
        /// timerSave.
        /// </summary>
        void pClass_SaveEvent(bool ready) {
            try {
            if (this.InvokeRequired) {
                SetTextCallback _d = new SetTextCallback(pClass_SaveEvent);
                // Invoke on a disposed form would throw, so completion is reported through the
                // global welcome event instead.
                if (DisposedForm) {
                    VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, 100, CalvoLio_Resource.Param_Saving);
                }
                else {
                    Invoke(_d, new object[] { ready });
                }
                } else {
                    // A successful save removes the "*" from the title; a failed one leaves the
                    // title unchanged and shows the error.
                    if (ready) {
                        Text = nameOrigin;
                    }
                    else {
                       VELRETORMessageBox.Show(this, CalvoLio_Resource.Param_Save_Err);
                    }
                    // Accept was disabled in menuAccept_Command until this response; the softkey
                    // texts are refreshed so that the change shows.
                    menuAccept.Enabled = true;
                    if (softkeyForm != null && Activ) {
                        softkeyForm.softkey.ChangeText();
                    }
                    timerSave.Enabled = false;
                }
            } catch (ObjectDisposedException) {
                // The form was disposed between the check and the Invoke, so completion is
                // reported the same way as for a disposed form.
                VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, 100, CalvoLio_Resource.Param_Saving);
            }
        }

        /// <summary>
        /// Rebuilds the group/element tree and the search index from pClass. Elements that are
        /// Hidden, or whose Security is below the user's level, are left out, and groups with no
        /// element left are removed. Node tags hold indexes into ParamGroup, not node positions, so
        /// selection stays correct when elements are skipped.
        /// </summary>
        private void loadTree() {
            try {
                // The schema is created only on the first call; later calls just clear the rows.
                if (nodeTable.Columns.Count == 0) {
                    DataColumn dtColumn;
                    DataColumn[] pkColumns = new DataColumn[1];
                    // Create new DataColumn, set DataType, ColumnName and add to DataTable.
                    dtColumn = new DataColumn();
                    dtColumn.ColumnName = "Name";
                    dtColumn.Caption = "Name";
                    dtColumn.DataType = System.Type.GetType("System.String");
                    dtColumn.ReadOnly = true;
                    // Add the Column to the DataColumnCollection.
                    nodeTable.Columns.Add(dtColumn);
                    // Create second column.
                    dtColumn = new DataColumn();
                    dtColumn.ColumnName = "Number";
                    dtColumn.Caption = "Number";
                    dtColumn.DataType = System.Type.GetType("System.String");
                    dtColumn.ReadOnly = true;
                    // Make this column the primary key column.
                    dtColumn.Unique = true;
                    // Number is the primary key, so two visible elements that show the same "N"
                    // number would make Rows.Add throw; the outer catch then stops the rebuild.
                    pkColumns[0] = dtColumn;
                    nodeTable.Columns.Add(dtColumn);
                    dtColumn = new DataColumn();
                    dtColumn.ColumnName = "Nod1";
                    dtColumn.Caption = "Nod1";
                    dtColumn.ReadOnly = true;
                    dtColumn.DataType = System.Type.GetType("System.Int32");
                    nodeTable.Columns.Add(dtColumn);
                    dtColumn = new DataColumn();
                    dtColumn.ColumnName = "Nod2";
                    dtColumn.ReadOnly = false;
                    dtColumn.DataType = System.Type.GetType("System.Int32");
                    nodeTable.Columns.Add(dtColumn);
                    dtColumn = new DataColumn();
                    dtColumn.ColumnName = "Nod3";
                    dtColumn.ReadOnly = false;
                    dtColumn.DataType = System.Type.GetType("System.Int32");
                    nodeTable.Columns.Add(dtColumn);
                    // Setting the primary key after the columns exist builds the unique index that
                    // Rows.Add checks against.
                    nodeTable.PrimaryKey = pkColumns;
                }
            }catch {}
            try {
                // Clears both the tree and the index together, so the node indexes stored in the
                // rows match the new tree.
                treeView1.Nodes.Clear();
                nodeTable.Clear();
                string numberText;
                int grCount, elCount;
                DataRow dtRow;
                TreeNode grNode;
                for (grCount = 0; grCount < pClass.ParamGroup.Count; grCount++) {
                    numberText = "";
                    // The group label takes its number from the first element even when that
                    // element is hidden; for example, element number 42 gives the prefix "N0042 ".
                    if (pClass.ParamGroup[grCount].Count > 0) numberText = "N" + pClass.ParamGroup[grCount][0].Number.ToString("D4") + " ";
                    grNode = new TreeNode();
                    grNode.Text = numberText + pClass.ParamGroup[grCount].Name;
                    // The tag is the group's index in ParamGroup. Empty groups are removed from
                    // the tree, so node positions and group indexes can differ.
                    grNode.Tag = grCount;
                    int groupNodeIndex = treeView1.Nodes.Add(grNode);
                    bool bAdd = false;
                    for (elCount = 0; elCount < pClass.ParamGroup[grCount].Count; elCount++) {
                        // Skips Hidden elements and elements whose Security is below the user's
                        // level. For example, with security 2, elements at Security 1 are skipped
                        // and those at 2 or higher are shown.
                        if (pClass.ParamGroup[grCount][elCount].Effect == Params.parEffect.Hidden || pClass.ParamGroup[grCount][elCount].Security < this.security) continue;
                        numberText = "N" + pClass.ParamGroup[grCount][elCount].Number.ToString("D4");
                        grNode = new TreeNode();
                        grNode.Text = numberText + " " + pClass.ParamGroup[grCount][elCount].Name;
                        // The tag is the element's index within its group, which
                        // treeView1_AfterSelect reads back; the index row below stores the node
                        // position instead.
                        grNode.Tag = elCount;
                        int paramNodeIndex = treeView1.Nodes[groupNodeIndex].Nodes.Add(grNode);
                        dtRow = nodeTable.NewRow();
                        dtRow[0] = pClass.ParamGroup[grCount][elCount].Name;
                        dtRow[1] = numberText;
                        // Node indexes, not ParamGroup indexes, because textSearch_KeyUp goes
                        // straight to treeView1.Nodes[..].Nodes[..].
                        dtRow[2] = groupNodeIndex;
                        dtRow[3] = paramNodeIndex;
                        // The third node level is not used, so each row gets -1 and the search
                        // falls through to the element-node branch.
                        dtRow[4] = -1;
                        nodeTable.Rows.Add(dtRow);
                        bAdd = true;
                    }
                    // grNode is replaced only when an element is added, so if none was added it
                    // still refers to the group node, and that group is removed.
                    if (!bAdd) {
                        treeView1.Nodes.Remove(grNode);
                    }
                }
                // Setting the selection runs treeView1_AfterSelect. An empty tree throws here, and
                // the catch shows the error message.
                treeView1.SelectedNode = treeView1.Nodes[0].Nodes[0];
            } catch (Exception _e) {
                VELRETORMessageBox.Show(this, _e.Message);
            }
        }

        /// <summary>
        /// Refreshes every row of the bound name table with the current machine value and the
        /// working-directory user value. Called on each form timer tick and when a ComboList is
        /// bound. Exceptions are swallowed, for example when bsName has not been bound yet.
        /// </summary>
        private void real_Time_param() {
            try {
                for (int _pos = 0; _pos < bsName.Count; _pos++) {
                    string strTmp = pClass.ParamGroup[selData.PGroup][selData.GElement].ReadParam((int)((DataRowView)bsName[_pos])["Idx"]);
                    // An empty machine reading keeps the last value shown instead of blanking the
                    // cell.
                    if (strTmp != "") {
                        ((DataRowView)bsName[_pos])["Mch Value"] = strTmp;
                    }
                    // The user value is always overwritten, even with an empty string.
                    strTmp = pClass.ParamGroup[selData.PGroup][selData.GElement].ReadParam((int)((DataRowView)bsName[_pos])["Idx"], Params.ePrmSrc.WorkDirectory, true);
                    ((DataRowView)bsName[_pos])["User Value"] = strTmp;
                }
                // The values are written into the DataRowViews directly, so the grid has to be
                // told to repaint.
                paramData.InvalidateData();
            } catch {}
        }

        /// <summary>
        /// Handles a new tree selection. A group node selects element 0 of that group, even if that
        /// element is hidden from the tree. It then builds the caption and the status line, rebinds
        /// the grid through tempTable2, and points an open help window at the new element's help.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {
            try {
                if (pClass == null) return;
                // The form timer is stopped while the binding is replaced, so real_Time_param does
                // not run against a half-built table, and restarted at the end.
                TimerEnabled = false;
                saveTime = 30;

                // Only group nodes have children, so a node with children is treated as a group
                // and a leaf as an element.
                if (e.Node.Nodes.Count > 0) {
                    selData.GElement = 0;
                    selData.PGroup = (int)e.Node.Tag;
                } else {
                    selData.GElement = (int)e.Node.Tag;
                    selData.PGroup = (int)e.Node.Parent.Tag;
                }
                paramData.CaptionText = "N" + pClass.ParamGroup[selData.PGroup][selData.GElement].Number.ToString("D4") + " " + pClass.ParamGroup[selData.PGroup][selData.GElement].Name;
                // Builds "N#### Min: x Max: y". Commas are replaced with dots so that, for
                // example, 0,5 is shown as 0.5 whatever the culture.
                textStatus.Text = "N" + pClass.ParamGroup[selData.PGroup][selData.GElement].Number.ToString("D4") + " " +
                                    CommonText.TextMin + ": " + pClass.ParamGroup[selData.PGroup][selData.GElement].Min.ToString().Replace(",", ".") +
                                    " " + CommonText.TextMax + ": " + pClass.ParamGroup[selData.PGroup][selData.GElement].Max.ToString().Replace(",", ".");
                // Effect All uses Effect0, Rt uses Effect1 and Hot uses Effect3; every other
                // effect falls back to Effect2.
                if (pClass.ParamGroup[selData.PGroup][selData.GElement].Effect == Params.parEffect.All) {
                    textStatus.Text += " [" + CalvoLio_Resource.Effect0 + "]";
                } else if (pClass.ParamGroup[selData.PGroup][selData.GElement].Effect == Params.parEffect.Rt) {
                    textStatus.Text += " [" + CalvoLio_Resource.Effect1 + "]";
                } else if (pClass.ParamGroup[selData.PGroup][selData.GElement].Effect == Params.parEffect.Hot) {
                    textStatus.Text += " [" + CalvoLio_Resource.Effect3 + "]";
                } else {
                    textStatus.Text += " [" + CalvoLio_Resource.Effect2 + "]";
                }
                // Rebinds the grid before the help window is updated, so both show the same
                // element.
                tempTable2();
                try {
                    // The help window follows the selection only while it exists, is not disposed
                    // and is active; any error doing so is ignored.
                    if (formHlp != null && !formHlp.DisposedForm && formHlp.Active) {
                        formHlp.ShowUrl(pClass.ParamGroup[selData.PGroup][selData.GElement].Help.ToString());
                    }
                } catch { }
                // Restarted only if nothing above threw; after an exception the timer stays off
                // until the next selection or activation.
                this.TimerEnabled = true;
            } catch ( Exception _e){
                VELRETORMessageBox.Show(this, _e.Message);
            }
        }

        /// <summary>
        /// Binds the grid to the selected element and picks the user-value editor from DialogType
        /// and ResTable. The branches jump to each other with goto case, but each jump lands on the
        /// branch whose test sends it back to the first, so at most two hops happen. At the end it
        /// selects the first row, sets the unit caption and updates the edit state.
        /// </summary>
        private void tempTable2() {
            paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList = null;
            // Each selection gets a new BindingSource over the element's name table, with one row
            // per index such as axis or channel.
            bsName = new BindingSource(pClass.ParamGroup[selData.PGroup].GetNameTable(true, selData.GElement), "");
            paramData.DataSource = bsName;
            paramData.DataBindings.Clear();
            // Binds the grid's Tag to the Idx column of the current row.
            paramData.DataBindings.Add(new Binding("Tag", paramData.DataSource, "Idx", true));
            paramData.Columns[(int)DataListView.eDataColumns.userValue].Width = init3Width;
            // The branches end in one of three editors: ComboBox with fixed entries, CheckBox with
            // bit names, or ComboList with value names from bsRes.
            switch (pClass.ParamGroup[selData.PGroup][selData.GElement].DialogType) {
                case Params.parType.Select:
                default:                            // the value types of the groups (EU, coord, Dbl, Int ...): a value typed in
                    // Only for types other than Select that have a name table and are either
                    // non-Byte or DIALOG_RADIO.
                    if (pClass.ParamGroup[selData.PGroup][selData.GElement].DialogType != Params.parType.Select && pClass.ParamGroup[selData.PGroup][selData.GElement].ResTable != null && (pClass.ParamGroup[selData.PGroup][selData.GElement].DataType != System.TypeCode.Byte || pClass.ParamGroup[selData.PGroup][selData.GElement].DialogType == Params.parType.DIALOG_RADIO))
                        goto case Params.parType.Normal;    // a table of names, not of bits (as ReadParam shows it: N3200, N0100..): its list
                    // The fixed combo entries depend only on the data type, plus one more that
                    // depends on whether Min is negative. For example, a Double with Min -10 gets
                    // "false", "true", "true".
                    paramData.Columns[(int)DataListView.eDataColumns.userValue].CellType = CellType.ComboBox;
                    paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList = new DataListView.DataComboList();
                    // Double and Single get "false" and "true", String gets "true", and every
                    // other type gets "false" twice.
                    switch (pClass.ParamGroup[selData.PGroup][selData.GElement].DataType) {
                        case System.TypeCode.Double:
                        case System.TypeCode.Single:
                            paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Add("false");
                            paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Add("true");
                            break;
                        case System.TypeCode.String:
                            paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Add("true");
                            break;
                        default:
                            paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Add("false");
                            paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Add("false");
                            break;
                    }
                    // The last entry depends on the sign of Min: negative adds "true", zero or
                    // positive adds "false".
                    if (pClass.ParamGroup[selData.PGroup][selData.GElement].Min < 0)
                        paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Add("true");
                    else
                        paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Add("false");
                    // Only the first row's user cell is refilled from the working directory, read
                    // at index 0.
                    if (paramData.Items.Count > 0)
                        paramData.Items[0].SubItems[(int)DataListView.eDataColumns.userValue].Text = pClass.ParamGroup[selData.PGroup][selData.GElement].ReadParam(0, Params.ePrmSrc.WorkDirectory, true);
                    break;
                // Check-box mode: one bit per list entry, each named from the element's result
                // table. The entry at Idx is given that row's Name.
                case Params.parType.CheckBox:
                    paramData.Columns[(int)DataListView.eDataColumns.userValue].CellType = CellType.CheckBox;
                    paramData.Columns[(int)DataListView.eDataColumns.userValue].Width = init3WidthCheck;
                    paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList = new DataListView.DataComboList();
                    int iPos = 0;
                    // Rows can skip Idx values, so the list is padded. For Idx 0, 1 and 5: the
                    // first two rows each add one entry, then Idx 5 adds one and pads the list to
                    // 8, so entry 5 gets its name.
                    foreach (DataRow dtRow in pClass.ParamGroup[selData.PGroup].GetResTable(selData.GElement).Rows) {
                        // iPos is a 1-based position, so entry iPos-1 holds the name for Idx.
                        iPos = 1 + (int)dtRow["Idx"];
                        if (paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Count < iPos)
                            paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Add("");
                        // One added entry was not enough, so the list is padded to 8 entries.
                        if (paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Count < iPos) {
                            while (paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Count < 8)
                                paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList.Add("");
                        }
                        paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList[iPos - 1].Text = dtRow["Name"].ToString();
                    }
                    break;
                case Params.parType.ReadOnly:
                case Params.parType.Normal:
                case Params.parType.Na:             // a named value of PC Settings (N5109 Language, N5112 CodePage): its list
                    // Normal and Na without a name table become typed values (via default).
                    // ReadOnly always continues here, even without a table.
                    if (pClass.ParamGroup[selData.PGroup][selData.GElement].DialogType != Params.parType.ReadOnly && pClass.ParamGroup[selData.PGroup][selData.GElement].ResTable == null)
                        goto default;               // a number without a table of names (N3100.., N1101..): a value typed in
                    // ComboList mode: each grid row shows a name picked from bsRes, and the stored
                    // value is that name's ID.
                    paramData.Columns[(int)DataListView.eDataColumns.userValue].CellType = CellType.ComboList;
                    // Taken from the group once per selection; paramData_CurrentCellChanged
                    // repositions it for each row.
                    bsRes = pClass.ParamGroup[selData.PGroup].GetResBind(selData.GElement);
                    // Fills the machine and user columns now rather than waiting for the next
                    // timer tick.
                    real_Time_param();
                    try {
                        // Moves the result binding to index 0 so its names match the first row,
                        // which is selected below; a failure leaves it where it was.
                        pClass.ParamGroup[selData.PGroup].ChangeBsPos(selData.GElement, 0);
                    } catch { }
                    list.Clear();
                    for (int _pos = 0; _pos < bsRes.Count; _pos++) {
                        // The name is the second-to-last column of each result row and the ID is
                        // its first column.
                        list.Add(((DataRowView)bsRes[_pos]).Row[((DataRowView)bsRes[_pos]).Row.ItemArray.Length - 2].ToString(), (int)((DataRowView)bsRes[_pos]).Row[0]);
                    }
                    paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList = list;
                    break;
            }
            // Only a table with rows has a first row to select and a unit to show; an empty one
            // leaves the caption unit unchanged.
            if (bsName.Count > 0) {
                paramData.CurrentRowIndex = 0;
                dimensionValue();
            }
            // The editing rights depend on the element just bound, so they are checked again
            // before the repaint.
            statusEn();
            paramData.InvalidateColumn();
        }

        /// <summary>
        /// Puts the current row's unit, such as "[mm/min]", into the grid caption. The length unit
        /// comes from the element's family and, for axes and channels, from the row's own axis or
        /// channel. The dimension then wraps it. Any failure, for example an index out of range,
        /// leaves the unit empty.
        /// </summary>
        private void dimensionValue() {
            // Starts from the row position and is replaced by the row's ID column when a row is
            // selected, so the lookups use the parameter index, not the grid position.
            int _id = paramData.CurrentRowIndex;
            if (paramData.CurrentRowIndex > -1 && paramData.Items[_id].SubItems.Count > 0) {
                _id = Convert.ToInt32(paramData.Items[_id].SubItems[(int)DataListView.eDataColumns.id].Text);
            }

            // Default length unit; axis and channel rows can change it to a degree sign or to
            // inch, and every other family uses "rev".
            string _unit = "mm";
            string _axisUnit = "";
            try {
                // A rotary axis uses degrees. A linear axis uses inch when its channel number,
                // which is 1-based and must not exceed NumberOfChannels, names a channel set to
                // inch.
                if (pClass.ParamGroup[selData.PGroup][selData.GElement].FamilyName == Params.parFamily.Axis) {
                    // Example: a linear axis whose channel 2 is set to inch, with dimension
                    // dim_mmmin, results in "[inch/min]".
                    if (AlnoTo.Parameters.Params.Axis[_id].Rot) {
                        _unit = "°";
                    } else if (System.Convert.ToInt32(AlnoTo.Parameters.Params.Axis[_id].Ch) <= AlnoTo.Direct.Config.NumberOfChannels && AlnoTo.Parameters.Params.Channel[System.Convert.ToInt32(AlnoTo.Parameters.Params.Axis[_id].Ch) - 1].Inch) {
                        _unit = "inch";
                    }
                } else if (pClass.ParamGroup[selData.PGroup][selData.GElement].FamilyName == Params.parFamily.Channel) {
                    // Channel-family parameters look up the row's own channel.
                    if (AlnoTo.Parameters.Params.Channel[_id].Inch) {
                        _unit = "inch";
                    }
                } else {
                    // Families other than axis and channel count in revolutions.
                    _unit = "rev";
                }
                // Dimensions built on the length unit append a rate or power to it; the other
                // dimensions use a fixed text that ignores the family.
                switch (pClass.ParamGroup[selData.PGroup][selData.GElement].Dimension) {
                    case Params.parDim.dim_mm:
                        _axisUnit = _unit;
                        break;
                    case Params.parDim.dim_mmmin:
                        _axisUnit = _unit + "/min";
                        break;
                    case Params.parDim.dim_mmss:
                        _axisUnit = _unit + "/sec2";
                        break;
                    case Params.parDim.dim_Grad:
                        _axisUnit = "°";
                        break;
                    case Params.parDim.dim_GradminS:
                        _axisUnit = "rev/min/sec";
                        break;
                    case Params.parDim.dim_GradS:
                        _axisUnit = "1/sec2";
                        break;
                    case Params.parDim.dim_min:
                        _axisUnit = "1/min";
                        break;
                    case Params.parDim.dim_Sec:
                        _axisUnit = "sec";
                        break;
                    case Params.parDim.dim_msec:
                        _axisUnit = "µsec";
                        break;
                    case Params.parDim.dim_s:
                        _axisUnit = "1/sec";
                        break;
                    case Params.parDim.dim_mmrev:
                        _axisUnit = _unit + "/rev";
                        break;
                    case Params.parDim.dim_percent:
                        _axisUnit = "%";
                        break;
                    case Params.parDim.dim_volt:
                        _axisUnit = "V";
                        break;
                    case Params.parDim.dim_imp:
                        _axisUnit = "imp";
                        break;
                    case Params.parDim.dim_GradMin:
                        _axisUnit = "°/min";
                        break;
                    case Params.parDim.dim_mom:
                        _axisUnit = "Nm";
                        break;
                    case Params.parDim.dim_kg:
                        _axisUnit = "kg";
                        break;
                    case Params.parDim.dim_kgm:
                        _axisUnit = "kg·m2";
                        break;
                    // Spindle speeds use the row's spindle and the inch setting of that spindle's
                    // 1-based channel.
                    case Params.parDim.dim_mmsp:
                        if (AlnoTo.Parameters.Params.Channel[AlnoTo.Parameters.Params.Spindle[_id].Ch - 1].Inch) {
                            _axisUnit = "feet/min";
                        } else {
                            _axisUnit = "m/min";
                        }
                        break;
                    case Params.parDim.dim_rev:
                        _axisUnit = "rev";
                        break;
                    case Params.parDim.dim_mms3:
                        _axisUnit = _unit + "/sec3";
                        break;
                    default:
                        break;
                }
                // No brackets are added for dimensions without a text, so the caption unit stays
                // empty.
                if (_axisUnit != "") {
                    _axisUnit = "[" + _axisUnit + "]";
                }
            } catch {
                // Any lookup that throws, for example a row id of -1, shows no unit rather than a
                // wrong one.
                _axisUnit = "";
            }
            // Written on every call, so an element without a unit clears the previous one.
            paramData.CaptionTextUnit = _axisUnit;
        }

        /// <summary>
        /// Gate for imports through the menu or drag and drop. The order is: PLC parameter
        /// protection, then the user's level (3 or more is refused), then, only while the NC is
        /// ready, machine-on and each channel's INTD. The first check that fails shows its message
        /// and returns false.
        /// </summary>
        private bool ImportParamCheckState() {
            // PLC-side protection of the parameters blocks imports whatever the user's level.
            if (State.NCAccessProtect[(int)eAccessPlc.Par]) {
                VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc10_PAR);
                return false;
            } else if (security >= 3) {
                VELRETORMessageBox.Show(this, CommonText.TextAuthorizationLevel + " (" +
                    security.ToString() + ")" + "\r\n" + CommonText.TextNoAuthorization);
                return false;
            } else {
                // The machine and channel checks run only while the NC is ready; otherwise only
                // the first two checks apply.
                if (State.NcReady) {
                    if (State.MchOn) {
                        VELRETORMessageBox.Show(this, CalvoLio_Resource.Msg_ImportDisallowed_Emergency);
                        return false;
                    } else {
                        // Any channel with a non-zero INTD blocks the import.
                        for (int i = 0; i < AlnoTo.Channel.State.ChMemState.Length; i++) {
                            if (AlnoTo.Channel.State.ChMemState[i].INTD != 0) {
                                VELRETORMessageBox.Show(this, CalvoLio_Resource.Msg_ImportDisallowed_INTD);
                                return false;
                            }
                        }
                    }
                }
            }
            // Reached only when none of the checks above refused.
            return true;
        }

        /// <summary>
        /// Imports a .par file into pClass after a confirmation. The modified event is turned off
        /// during the load and turned back on on both the success and the error path. Returns true
        /// only after a completed load; an empty name or a "No" returns false with nothing changed.
        /// </summary>
        private bool ImportParamFromFile(string filename) {
            bool retVal = false;
            try {
                // An empty name, for example from a cancelled dialog, does nothing and returns
                // false.
                if (filename != "") {
                    // Asks first with "No" as the default button; the "!" marks are removed from
                    // the menu text used as the caption.
                    if (VELRETORMessageBox.Show(this, CommonText.TextImportThisFile + "\r\n" + filename,
                                CalvoLio_Resource.WindowParammenuLoad.Replace("!", ""),
                                VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) {
                        return retVal;
                    }
                    // If the modified event cannot be turned off, the import is abandoned before
                    // anything is loaded.
                    if (!ParamClass.SendModifiedEventSet(false)) {
                        return retVal;
                    }
                    ArrayList list = new ArrayList();
                    Cursor.Current = Cursors.WaitCursor;
                    // Loads with the user's level and returns a list of problems; an empty list
                    // means everything was taken over.
                    list = pClass.LoadFile(filename, security, this, false);
                    // Problems open the error window. It is created once, and its key and
                    // activation events are routed to this form's softkeys.
                    if (list.Count > 0) {
                        if ((formErr == null) || formErr.DisposedForm) {
                            formErr = new Param_Err_Form();
                            formErr.KeyDown += new KeyEventHandler(formErr_KeyDown);
                            formErr.KeyUp += new KeyEventHandler(formErr_KeyUp);
                            formErr.Activated += new EventHandler(formErr_Activated);
                            formErr.softkeyForm = softkeyForm;
                            formErr.skeyAllMenu.ParentForm = GetThisForm;
                            formErr.skeyAllMenu.ParentPanel = GetThisPanel;
                            formErr.skeyAllMenu.ParentMenu = skeyAllMenu.MenuValue;
                            formErr.FatherForm = this;
                        }
                        // Init is called on every import, so a window that already exists shows
                        // the new problem list.
                        formErr.Init(list, pClass);
                        if (!formErr.Activ) {
                            formErr.ShowWindow();
                        }
                    }
                    // Rebinds the grid so it shows the imported values of the selected element.
                    tempTable2();
                    Cursor.Current = Cursors.Default;
                    // Turns the modified event back on, matching the earlier call that turned it
                    // off.
                    ParamClass.SendModifiedEventSet(true);
                    // Posts the import with the file name in quotes to the NC message line.
                    CMessages.SetMsgFromCSharp((int)NCTprog.PAR, (int)NCTdisp.MESSAGE_LINE, (int)DiMsg.IMPORT_PAR_NC, 0, 0, 0, 0, "'" + filename + "'");
                    // Passing -1, -1 reports the change without naming a single parameter.
                    AlnoTo.Parameters.Params.EventParModifiedFire(-1, -1);
                    retVal = true;

                }
            } catch (Exception _e) {
                // Restores the cursor and turns the modified event back on, so a failed import
                // leaves neither stuck, then shows the exception text.
                Cursor.Current = Cursors.Default;
                ParamClass.SendModifiedEventSet(true);
                string dtString = _e.Message;
                try {
                    VELRETORMessageBox.Show(this, dtString);
                } catch { }
            }
            return retVal;
        }

        /// <summary>
        /// Runs the state checks before the file dialog opens, so a refused import never shows the
        /// dialog.
        /// </summary>
        private void menuLoad_Command() {
            if (ImportParamCheckState()) {
                if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                    ImportParamFromFile(openFileDialog1.FileName);
                }
            }
        }

        /// <summary>
        /// When the error window is activated, the softkey bar switches to its menu.
        /// </summary>
        private void formErr_Activated(object sender, EventArgs e) {
            if (formErr != null && !formErr.DisposedForm) {
                softkeyForm.softkey.Menu = formErr.skeyAllMenu;
            }
        }

        /// <summary>
        /// Forwards the error window's keys to the softkey bar, so its softkeys still respond while
        /// it has focus.
        /// </summary>
        private void formErr_KeyUp(object sender, KeyEventArgs e) {
            softkeyForm.softkey.OnKeyUp(sender, e);
        }

        private void formErr_KeyDown(object sender, KeyEventArgs e) {
            softkeyForm.softkey.OnKeyDown(sender, e);
        }

        /// <summary>
        /// Exports all parameters to a .par file. Overwriting an existing file is refused while
        /// directory access protection is set; afterwards the file change and the export message
        /// are published.
        /// </summary>
        private void menuSave_Command() {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                if (saveFileDialog1.FileName != "") {
                    // isnew holds whether the chosen file already exists; the same value is passed
                    // to EventFileModifiedFire.
                    bool isnew = new FileInfo(saveFileDialog1.FileName).Exists;
                    // Protection index 0 blocks only overwriting; a new file is still written
                    // while it is set.
                    if (isnew && State.NCAccessProtect[0]) {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }
                    Cursor.Current = Cursors.WaitCursor;
                    pClass.SaveFile(saveFileDialog1.FileName);
                    Cursor.Current = Cursors.Default;
                    // Raised after SaveFile returns, so listeners see the written file.
                    VELRETOREventClass.EventFileModifiedFire(saveFileDialog1.FileName, isnew);
                    CMessages.SetMsgFromCSharp((int)NCTprog.PAR, (int)NCTdisp.MESSAGE_LINE, (int)DiMsg.EXPORT_PAR_NC, 0, 0, 0, 0, "'" + saveFileDialog1.FileName + "'");
                }
            }
        }

        /// <summary>
        /// Every 500 ms tick of the form timer refreshes the values and then the edit and menu
        /// states.
        /// </summary>
        private void Param_Form1_TimerTick(object sender, EventArgs e) {
            real_Time_param();
            statusEn();
        }

        /// <summary>
        /// Updates the menus and the grid's read-only state. Menus change only when their state
        /// actually changes, so the softkey texts are not redrawn every tick. Editing requires all
        /// of: an effect other than Imported, no used channel busy, element Security at or above
        /// the user's level, an Rt effect only while the machine is off, and at least one row.
        /// </summary>
        private void statusEn() {
            // Below level 1, Load follows the machine state while Save stays on; from level 1 up,
            // both are turned off together with the compensation menus.
            if (security < 1) {
                // Compared first so that ChangeText runs only when the state actually changes.
                if (menuLoad.Enabled != !State.MchOn) {
                    menuLoad.Enabled = !State.MchOn;
                    menuSave.Enabled = true;
                    if (softkeyForm != null && Activ) {
                        softkeyForm.softkey.ChangeText();
                    }
                }
                // The compensation menus are enabled once and are not turned off again while
                // security stays below 1.
                if (!menuComp.Enabled) {
                    menuComp.Text = CalvoLio_Resource.WindowParammenuComp;
                    menuComp.Enabled = true;
                    menuComp5D.Text = CalvoLio_Resource.WindowParammenuComp5d;
                    menuComp5D.Enabled = true;
                    menu_PosUp.Text = CalvoLio_Resource.WindowParammenu_PosUp;
                    if (softkeyForm != null && Activ) {
                        softkeyForm.softkey.ChangeText();
                    }
                }
            } else {
                // Checking menuLoad means the blanking runs only once after the level rises.
                if (menuLoad.Enabled) {
                    menuLoad.Enabled = false;
                    menuSave.Enabled = false;
                    menuComp.Text = "";
                    menuComp.Enabled = false;
                    menuComp5D.Text = "";
                    menuComp5D.Enabled = false;
                    if (softkeyForm != null && Activ) {
                        softkeyForm.softkey.ChangeText();
                    }
                }
            }
            // Imported parameters can never be edited here.
            bool allowEdit = (pClass.ParamGroup[selData.PGroup][selData.GElement].Effect != Params.parEffect.Imported);
            // Any used channel whose memory state is not Creating and whose mode is not null
            // blocks editing of every parameter.
            if(AlnoTo.Parameters.Params.NumbOfUsedChannels > 0) {
				for (int i = 0; i < Config.NumberOfChannels; i++) {
					// Only channels marked in ArrayChannelsUsed are checked; the first busy one
					// ends the loop.
					if (AlnoTo.Parameters.Params.ArrayChannelsUsed[i] && AlnoTo.Channel.State.ChMemState[i].Edit != (int) eChMemState.Creating
							&& !AlnoTo.Channel.State.ChMemState[i].IsModeNull()) {
						allowEdit = false;
						break;
					}
				}
			}
            // The copy panel turns to the error colour to show that editing is blocked.
            if (allowEdit) {
                panelCopy.BackColor = BackColor;
            } else {
                panelCopy.BackColor = Display.ColorError;
            }
            // For example, a user at level 1 may edit an element with Security 2 but not one with
            // Security 0.
            if (allowEdit && pClass.ParamGroup[selData.PGroup][selData.GElement].Security >= security) {
                // Rt parameters can be edited only while the machine is off; all other effects can
                // be edited while it is on.
                if ((!State.MchOn && pClass.ParamGroup[selData.PGroup][selData.GElement].Effect == Params.parEffect.Rt) || pClass.ParamGroup[selData.PGroup][selData.GElement].Effect != Params.parEffect.Rt) {
                    // An empty table stays read-only, because there is no row to write.
                    if (bsName.Count > 0) {
                        buttonCopyValue.Enabled = true;
                        paramData.ReadOnly = false;
                    } else {
                        buttonCopyValue.Enabled = false;
                        paramData.ReadOnly = true;
                    }
                } else {
                    buttonCopyValue.Enabled = false;
                    paramData.ReadOnly = true;
                }
            } else {
                buttonCopyValue.Enabled = false;
                paramData.ReadOnly = true;
            }
            bool bIsPosUp = false;
            // The position menu is enabled only for group index 8 and element index 7 in
            // ParamGroup.
            if (selData.PGroup == 8 && selData.GElement == 7) {
                bIsPosUp = true;
            }
            // As above, the softkey texts are redrawn only when the enabled state changes.
            if (menu_PosUp.Enabled != bIsPosUp) {
                menu_PosUp.Enabled = bIsPosUp;
                if (softkeyForm != null && Activ) {
                    softkeyForm.softkey.ChangeText();
                }
            }
        }

        /// <summary>
        /// Attached to KeyUp in InitializeComponent; any key released on the form restarts the save
        /// countdown.
        /// </summary>
        private void Param_Form1_KeyDown(object sender, KeyEventArgs e) {
            saveTime = 30;
            if (treeView1.Focused || textSearch.Focused) return;
        }
        
        /// <summary>
        /// Writes the current row's user value into every row after it; earlier rows are not
        /// changed. The value is read from the working directory and converted to what SetVal
        /// expects for the column's editor. The title gets "*" once all rows are written.
        /// </summary>
        private void ValueCopy() {
            // PLC parameter protection blocks the copy before anything is read.
            if (State.NCAccessProtect[(int)eAccessPlc.Par]) {
                VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc10_PAR);
                return;
            }
            // Uses the row's ID column as the index, which can differ from its grid position.
            int _id = paramData.CurrentRowIndex;
            if (paramData.CurrentRowIndex > -1 && paramData.Items[_id].SubItems.Count > 0) {
                _id = Convert.ToInt32(paramData.Items[_id].SubItems[(int)DataListView.eDataColumns.id].Text);
            }
            // The copy takes the stored working-directory value, which can differ from the text
            // shown in the grid.
            string _value = pClass.ParamGroup[selData.PGroup][selData.GElement].ReadParam(_id, Params.ePrmSrc.WorkDirectory, true);
            // The confirmation shows the text currently in the cell, with "Yes" as the default
            // button.
            if (VELRETORMessageBox.Show(this, CalvoLio_Resource.Dial_AllReq + paramData.Items[paramData.CurrentRowIndex].SubItems[(int)DataListView.eDataColumns.userValue].Text,
                "ReWrite", VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes) {
                string retValue = _value;
                int iPos;
                // Check boxes store a binary string; for example "00000101" is converted to byte 5
                // and written as "5".
                if (paramData.Columns[(int)DataListView.eDataColumns.userValue].CellType == CellType.CheckBox) {
                    iPos = Convert.ToByte(_value, 2);
                    retValue = iPos.ToString();
                }
                // For a ComboList the shown name is converted back to its list ID. If no entry
                // matches, the text is written as it is.
                if (paramData.Columns[(int)DataListView.eDataColumns.userValue].CellType == CellType.ComboList) {
                    foreach (DataListView.DataComboListItem ex in paramData.Columns[(int)DataListView.eDataColumns.userValue].ComboList) {
                        if (ex.Text == _value) {
                            retValue = ex.ID.ToString();
                            break;
                        }
                    }
                }
                try {
                    // Starts at the row after bsName.Position, so for a current row of 2 in a
                    // table of 6, rows 3 to 5 are written.
                    for (int _pos = bsName.Position + 1; _pos < bsName.Count; _pos++) {
                        pClass.ParamGroup[selData.PGroup].SetVal(selData.GElement, (int)((DataRowView)bsName[_pos])["Idx"], retValue);
                        ((DataRowView)bsName[_pos])["User Value"] = _value;
                    }
                    paramData.InvalidateData();
                    // The title gets "*" only when every write succeeded; the first failing SetVal
                    // stops the loop and shows its message.
                    Text = nameOrigin + "*";
                } catch (Exception _e) {
                    VELRETORMessageBox.Show(this, _e.Message);
                }
            }
        }

        /// <summary>
        /// Escapes text for a DataTable LIKE pattern. *, %, [ and ] are wrapped in brackets so they
        /// match themselves, and a quote is doubled for the string literal. For example "a*b'"
        /// becomes "a[*]b''"; null gives "".
        /// </summary>
        private static string EscapeLikeValue(string value) {
            if (value == null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in value) {
                // Brackets turn a wildcard or bracket into a literal match in DataColumn
                // expressions.
                if (c == '*' || c == '%' || c == '[' || c == ']') {
                    sb.Append('[').Append(c).Append(']');
                } else if (c == '\'') {
                    sb.Append("''");
                } else {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Incremental tree search. Every key except Return runs the search again on the name or
        /// the number column, depending on which option is checked, and selects the first hit.
        /// Return moves to the next hit and wraps around. The selected hit is marked in the
        /// inactive colours; failures are swallowed.
        /// </summary>
        private void textSearch_KeyUp(object sender, KeyEventArgs e) {
            try {

                // Return does not search again; it cycles through the rows found by the last
                // search.
                if (e.KeyCode == Keys.Return) {
                    if (selectedRows.Length != 0) {
                        treeView1.SelectedNode.BackColor = treeView1.BackColor;
                        treeView1.SelectedNode.ForeColor = treeView1.ForeColor;
                        // Wraps to 0 after the last hit, so with 3 hits Return moves through 1, 2,
                        // 0, 1 and so on.
                        schId++;
                        if (schId >= selectedRows.Length) {
                            schId = 0;
                        }
                        // loadTree writes -1 in the third index and a real index in the second, so
                        // the element-node branch is the one taken.
                        if ((int)selectedRows[schId][4] != -1) {
                            treeView1.SelectedNode = treeView1.Nodes[(int)selectedRows[schId][2]].Nodes[(int)selectedRows[schId][3]].Nodes[(int)selectedRows[schId][4]];
                        } else if ((int)selectedRows[schId][3] != -1) {
                            treeView1.SelectedNode = treeView1.Nodes[(int)selectedRows[schId][2]].Nodes[(int)selectedRows[schId][3]];
                        } else {
                            treeView1.SelectedNode = treeView1.Nodes[(int)selectedRows[schId][2]];
                        }
                        treeView1.SelectedNode.BackColor = VELRETORColors.InActiveTextColor;
                        treeView1.SelectedNode.ForeColor = VELRETORColors.InActiveCaptionColor;
                    }
                } else {
                    // Searches names unless the number option is checked.
                    string searchType = "Name";
                    if (menuSc_Number.Checked) {
                        searchType = "Number";
                    }
                    // The text is matched anywhere in the column. With the number option, "N01"
                    // matches "N0100" and "N0101", and an empty box matches every row.
                    selectedRows = nodeTable.Select(searchType + " LIKE '*" + EscapeLikeValue(textSearch.Text) + "*'");
                    // Resets the search box colour and the old node's colours before the selection
                    // moves, which also runs treeView1_AfterSelect.
                    if (selectedRows.Length != 0) {
                        textSearch.BackColor = Display.ColorEditBack;
                        // The old node is reset to the tree colours so that only the new hit stays
                        // marked.
                        treeView1.SelectedNode.BackColor = treeView1.BackColor;
                        treeView1.SelectedNode.ForeColor = treeView1.ForeColor;
                        if ((int)selectedRows[0][4] != -1) {
                            treeView1.SelectedNode = treeView1.Nodes[(int)selectedRows[0][2]].Nodes[(int)selectedRows[0][3]].Nodes[(int)selectedRows[0][4]];
                        } else if ((int)selectedRows[0][3] != -1) {
                            treeView1.SelectedNode = treeView1.Nodes[(int)selectedRows[0][2]].Nodes[(int)selectedRows[0][3]];
                        } else {
                            treeView1.SelectedNode = treeView1.Nodes[(int)selectedRows[0][2]];
                        }
                        schId = 0;
                        treeView1.SelectedNode.BackColor = VELRETORColors.InActiveTextColor;
                        treeView1.SelectedNode.ForeColor = VELRETORColors.InActiveCaptionColor;
                    } else {
                        // No match shows the error colour in the search box and leaves the
                        // selection as it is.
                        textSearch.BackColor = Display.ColorError;
                    }
                }
            } catch { }
        }

        /// <summary>
        /// Keeps the selected node visibly marked in the inactive colours while the focus is
        /// elsewhere, and remembers it for GotFocus.
        /// </summary>
        private void treeView1_LostFocus(object sender, EventArgs e) {
            if (treeView1.SelectedNode != null) {
                treeView1.SelectedNode.BackColor = VELRETORColors.InActiveCaptionColor;
                treeView1.SelectedNode.ForeColor = VELRETORColors.InActiveTextColor;
            }
            // Stored even when it is null, so GotFocus can compare it with the selection.
            oldSelectNode = treeView1.SelectedNode;
        }

        /// <summary>
        /// Resets the stored node's colours if the selection has moved since focus was lost, and
        /// clears the marking on the current node so the tree's own focus highlight shows.
        /// </summary>
        private void treeView1_GotFocus(object sender, EventArgs e) {
            if (oldSelectNode != null) {
                // Only a node that is no longer selected needs its colours reset here; the current
                // node is reset below.
                if (treeView1.SelectedNode != oldSelectNode) {
                    oldSelectNode.ForeColor = treeView1.ForeColor;
                    oldSelectNode.BackColor = treeView1.BackColor;
                }
                oldSelectNode = null;
            }
            // The focused tree draws its own selection, so the inactive colours are removed.
            if (treeView1.SelectedNode != null) {
                treeView1.SelectedNode.ForeColor = treeView1.ForeColor;
                treeView1.SelectedNode.BackColor = treeView1.BackColor;
            }
        }

        /// <summary>
        /// Releases everything the form holds. The message handler is removed only if OnClosing has
        /// not already done it. It then disposes the dialogs, the child windows, the tables, the
        /// bindings, the grid, the tree and the timer, and calls the base last.
        /// </summary>
        protected override void DisposeAll() {
            // OnClosing sets bCallRemoveEv after removing the handler, so this path runs only when
            // the form is disposed without closing.
            if (!bCallRemoveEv) {
                pClass.MessageEvent -= new ParamClass.MessageEv(pClass_MessageEvent);
            }
            // Removing a handler that is not attached leaves the event unchanged, so this also
            // works when OnClosing has already removed it.
            State.EventParamsSaved -= new State.EventParamsSavedDelegate(State_EventParamsSaved);
            if (openFileDialog1 != null) {
                openFileDialog1.Dispose();
            }
            openFileDialog1 = null;
            if (saveFileDialog1 != null) {
                saveFileDialog1.Dispose();
            }
            saveFileDialog1 = null;
            // Dropping pClass here means no later call on this form can reach the parameters.
            pClass = null;
            if (formErr != null && !formErr.DisposedForm) {
                formErr.Dispose();
            }
            formErr = null;
            if (formHlp != null && !formHlp.DisposedForm) {
                formHlp.Dispose();
            }
            formHlp = null;
            if (fcomp != null && !fcomp.DisposedForm) {
                fcomp.Dispose();
            }
            fcomp = null;
            if (nodeTable != null) {
                nodeTable.Rows.Clear();
                nodeTable.Dispose();
            }
            if (list != null) list.Clear();
            if(bsName!=null) bsName.Dispose();
            if(bsRes!=null) bsRes.Dispose();
            selectedRows = null;
            if (this.paramData != null) {
                this.paramData.DataBindings.Clear();
                this.paramData.Dispose();
            }
            this.paramData = null;
            if (this.fontDialog != null) { this.fontDialog.Dispose(); this.fontDialog = null; }
            if (treeView1 != null) {
                treeView1.DataBindings.Clear();
                treeView1.Nodes.Clear();
                treeView1.Dispose();
            }
            treeView1 = null;
            if (this.timerSave != null) { this.timerSave.Dispose(); this.timerSave = null; }
            // The base clean-up runs last, after the form's own resources are released.
            base.DisposeAll();
        }

        void Param_Form1_EventFirstActivated(Control sender) {
        }

        /// <summary>
        /// Marks the title with "*" while the runtime reports the parameters as not saved, and
        /// removes it once they are.
        /// </summary>
        void State_EventParamsSaved(EventArgs e) {
            if (State.RtStatus.ParamSaved) {
                Text = nameOrigin;
            } else {
                Text = nameOrigin + "*";
            }
        }

        /// <summary>
        /// Handles a dropped file. Only the first file is looked at. A .par file, matched
        /// case-insensitively, is imported after the state checks. If the checks fail, or the name
        /// is empty, the base handler is skipped; every other file goes to the base.
        /// </summary>
        protected override void OnDragDropPrivate(string[] filenames, int dropevent) {
            if (filenames.Length > 0) {
                // An empty first name ends handling without calling the base.
                if (filenames[0].Length == 0) return;
                FileInfo fi = new FileInfo(filenames[0]);
                // Extensions other than .par are left to the base handler.
                if (fi.Extension.ToLower() == ".par") {
                    // The same checks as the Load menu apply to dropped files.
                    if (ImportParamCheckState()) {
                        ImportParamFromFile(fi.FullName);
                    }
                    else {
                        return;
                    }
                }
            }
            // Also reached after a .par import, so the base still sees the drop.
            base.OnDragDropPrivate(filenames, dropevent);
        }

        /// <summary>
        /// While Opened is false, attaches the message and saved-state handlers and updates the
        /// title at once. The form timer is switched on at every activation.
        /// </summary>
        protected override void OnActivated(EventArgs e) {
            if (pClass != null && !Opened) {
                bCallRemoveEv = false;
                pClass.MessageEvent += new ParamClass.MessageEv(pClass_MessageEvent);
                State.EventParamsSaved += new State.EventParamsSavedDelegate(State_EventParamsSaved);
                // Runs the handler directly so the title shows the current saved state without
                // waiting for the next event.
                State_EventParamsSaved(e);
            }
            TimerEnabled = true;
            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e) {
            base.OnDeactivate(e);
        }

        /// <summary>
        /// While the help window is shown, the size the user sets is remembered, so closing help
        /// restores that size rather than the size from before help opened.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            if (this.bHelpShowed && this.Width > 0) {
                this.winWidth = this.Width;
                this.winHeight = this.Height;
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Before closing: detaches the handlers attached in OnActivated, closes the help and error
        /// windows and closes and disposes the compensation window. It then saves all parameters
        /// and stops both timers.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            // Tells DisposeAll that the message handler has already been removed.
            bCallRemoveEv = true;
            pClass.MessageEvent -= new ParamClass.MessageEv(pClass_MessageEvent);
            State.EventParamsSaved -= new State.EventParamsSavedDelegate(State_EventParamsSaved);
            if (this.formHlp != null && !this.formHlp.DisposedForm) {
                this.formHlp.Close();
            }
            if (this.formErr != null && !this.formErr.DisposedForm) {
                this.formErr.Close();
            }
            // CloseReally is set before Close, and the window is then disposed and dropped so the
            // form keeps no reference to it.
            if (this.fcomp != null && !this.fcomp.DisposedForm) {
                this.fcomp.CloseReally = true;
                this.fcomp.Close();
                this.fcomp.Dispose();
                this.fcomp = null;
            }
            // All parameters are saved on every close, whether or not Accept was used.
            AlnoTo.Direct.Parameters.Params.SaveAll();
            timerSave.Enabled = false;
            TimerEnabled = false;
            base.OnClosing(e);
 
        }

        /// <summary>
        /// Detaches the handlers attached in the constructor and closes any child window still open
        /// after the base has closed. CloseReally is set before each Close.
        /// </summary>
        protected override void OnClosed(EventArgs e) {
            pClass.SaveEvent -= new ParamClass.ThreadResp(pClass_SaveEvent);
            if (this.paramData!=null) this.paramData.EventColWidthChanged -= new DataListView.EventColWidthChangedDelegate(this.paramData_EventColWidthChanged);
            GetSetRegistry.EventUserNameChange -= new GetSetRegistry.EventUserNameChangeDelegate(GetSetRegistry_EventUserNameChange);
            // Calling the base class OnClosed method
            base.OnClosed(e);
            // Catches child windows that OnClosing did not close or that were shown again before
            // the form closed.
            if (this.fcomp != null && !this.fcomp.DisposedForm) {
                this.fcomp.CloseReally = true;
                this.fcomp.Close();
            }
            if (this.formHlp != null && !this.formHlp.DisposedForm) {
                this.formHlp.CloseReally = true;
                this.formHlp.Close();
            }
            if (this.formErr != null && !this.formErr.DisposedForm) {
                this.formErr.CloseReally = true;
                this.formErr.Close();
            }

        }

        /// <summary>
        /// On load the user's level is read again and the tree rebuilt if it changed since
        /// construction. The selected node is marked as inactive when the tree has no focus. The
        /// tree panel is narrowed slightly when the user column would not quite fit.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            this.splitterVert.BackColor = SystemColors.Highlight;
            // Rebuilds only when the level differs, because loadTree resets the selection.
            if (this.security != CUser.CurrentUser.Permissions) {
                this.security = CUser.CurrentUser.Permissions;
                this.loadTree();
            }
            if (treeView1 != null) {
                if (treeView1.SelectedNode != null) {
                    if (!treeView1.Focused) {
                        treeView1.SelectedNode.BackColor = VELRETORColors.InActiveCaptionColor;
                        treeView1.SelectedNode.ForeColor = VELRETORColors.InActiveTextColor;
                    }
                }
                // Shortfall of the user column: its width plus a scrollbar, minus the grid width
                // left after the row header and 60. For example, 120 + 20 - 130 = 10.
                int iWidth = init3Width + Config.SizeScroll - (paramData.Width - paramData.RowHeadersFixWidth - 60);
                // Only a shortfall between 1 and 24 pixels is taken off the tree panel; larger
                // ones leave the layout unchanged.
                if (iWidth < 25 && iWidth > 0) panel2.Width = panel2.Width - iWidth;
            }
        }

        /// <summary>
        /// When the help window is activated, the softkey bar switches to its menu. Parent form,
        /// panel and menu are filled in only where they are still null, so links set at creation
        /// are kept.
        /// </summary>
        void fAll_Activated(object sender, EventArgs e) {
            bool bDisposed = false;
            if (sender != null) {
                if(sender is TouchRealFormBase) {
                    bDisposed = ((TouchRealFormBase)sender).DisposedForm;
                } else if(sender is TouchFormBase) {
                    bDisposed = ((TouchFormBase)sender).DisposedForm;
                } else if(sender is TouchFormBase) {
                    bDisposed = ((TouchFormBase)sender).DisposedForm;
                }
            }
            // A disposed sender is ignored; senders of other types count as not disposed.
            if (!bDisposed) {
                VELRETORFormBase nf = null;
                VELRETORFormPanelBase np = null;
                if (sender is VELRETORFormBase) {
                    nf = (VELRETORFormBase)sender;
                }
                if (sender is VELRETORFormPanelBase) {
                    np = (VELRETORFormPanelBase)sender;
                }
                // A sender can match both base types, and then both blocks run, the panel's menu
                // being set last.
                if (nf != null) {
                    // A missing parent menu is set to this form's active menu, so the child's
                    // softkeys can lead back to it.
                    if (nf.skeyAllMenu.ParentMenu == null) nf.skeyAllMenu.ParentMenu = skeyAllMenu.ActiveMenu;
                    if (softkeyForm != null) {
                        softkeyForm.softkey.Menu = nf.skeyAllMenu;
                    }
                    if (nf.skeyAllMenu.ParentForm == null) nf.skeyAllMenu.ParentForm = GetThisForm;
                    if (nf.skeyAllMenu.ParentPanel == null) nf.skeyAllMenu.ParentPanel = GetThisPanel;
                }
                if (np != null) {
                    if (np.skeyAllMenu.ParentMenu == null) np.skeyAllMenu.ParentMenu = skeyAllMenu.ActiveMenu;
                    if (softkeyForm != null) {
                        softkeyForm.softkey.Menu = np.skeyAllMenu;
                    }
                    if (np.skeyAllMenu.ParentForm == null) np.skeyAllMenu.ParentForm = GetThisForm;
                    if (np.skeyAllMenu.ParentPanel == null) np.skeyAllMenu.ParentPanel = GetThisPanel;
                }
            }
        }

        /// <summary>
        /// Forwards the help window's keys to the softkey bar.
        /// </summary>
        void fAll_KeyDown(object sender, KeyEventArgs e) {
            if (softkeyForm != null) {
                softkeyForm.softkey.OnKeyDown(sender, e);
            }
        }

        void fAll_KeyUp(object sender, KeyEventArgs e) {
            if (softkeyForm != null) {
                softkeyForm.softkey.OnKeyUp(sender, e);
            }
        }

        /// <summary>
        /// Toggles the help window. On first use it creates the window, remembers this form's size
        /// and fits both side by side. On a wide display they sit next to each other, on other
        /// displays one above the other, and this form shrinks to 3/5 if it fills the space. The
        /// layout is worked out again each time help is shown. Closing restores the remembered
        /// size.
        /// </summary>
        private void menuHelp_Command() {
            try {
                bool bExist = false;
                // The window is created only when it is missing or disposed; the layout inside
                // uses the full screen minus the side bars.
                if (formHlp==null || formHlp.DisposedForm) {
                    formHlp = new Form_Load();
                    formHlp.Text = this.Text + " " + menuHelp.Text.Replace("!","");
                    // Stores the full size before the form is narrowed for help, so closing help
                    // restores it.
                    winWidth = Width;
                    winHeight = Height;
                    bExist = true;  // the full size is kept here, before it is narrowed beside the help window
                    formHlp.MinimumSize = new Size(minWidth, minHeight);
                    Point loc = Location;
                    int wWidth = Width;
                    int wHeight = Height;
                    // Wide displays put help beside the form; all other displays put it above or
                    // below.
                    if (DisplayConfig.DisplayWide) {
                        // A form as wide as the free width, or wider, shrinks to 3/5; for example,
                        // 1000 of 1000 becomes 600.
                        if ((Display.FullScreen.Width - Display.SideBarWidth - Display.SideFormWidth) <= Width) {
                            Width = Width * 3 / 5;
                        }
                        // Help goes right of the form and gets the rest of the width; in the
                        // example above it starts at X + 600 and is 400 wide.
                        loc.X += Width;
                        wWidth = Display.FullScreen.Width - Display.SideBarWidth - Display.SideFormWidth - Width;
                        // Less than minWidth on the right: help moves to the left edge if there is
                        // room there; otherwise it is held at minWidth and the form shrinks by the
                        // shortfall.
                        if (wWidth < minWidth) {
                            // The space between the screen's left edge and the form must be at
                            // least minWidth for help to go there.
                            if ((this.Left - DisplayScreen.ClientRectangle.Left) >= minWidth) {
                                loc.X = DisplayScreen.ClientRectangle.Left;
                                wWidth = this.Left - loc.X;
                            } else {
                                // For example, with 150 left and minWidth 200, help moves 50 to
                                // the left and the form becomes 50 narrower.
                                loc.X = loc.X - (this.minWidth - wWidth);
                                Width = Width - (minWidth - wWidth);
                                wWidth = minWidth;
                            }
                        }
                    } else {
                        // The same rules vertically: a form as high as the free height shrinks to
                        // 3/5, and help goes above the form if there is room, otherwise below it.
                        if (Display.UserScreenClosedSideForm.Height <= Height) {
                            Height = Height * 3 / 5;
                        }
                        // At least minHeight above the form puts help between the top edge and the
                        // form.
                        if ((loc.Y - DisplayScreen.ClientRectangle.Top) >= minHeight) {
                            loc.Y = DisplayScreen.ClientRectangle.Top;
                            wHeight = this.Top - loc.Y;
                        }
                        else {
                            // Otherwise help goes below the form; if the rest is under minHeight,
                            // help is held at minHeight and the form shrinks.
                            loc.Y += Height;
                            wHeight = Display.UserScreenClosedSideForm.Height - Height;
                            if (wHeight < minHeight) {
                                loc.Y = loc.Y - (this.minHeight - wHeight);
                                Height = Height - (minHeight - wHeight);
                                wHeight = minHeight;
                            }
                        }
                    }
                    // Size and position set here are replaced by the layout below each time help
                    // is shown.
                    formHlp.Height = wHeight;
                    formHlp.Width = wWidth;
                    formHlp.SetLocation = loc;
                    formHlp.ShowUrl(pClass.ParamGroup[selData.PGroup][selData.GElement].Help.ToString());
                    formHlp.OffsetStatusHeight = OffsetStatusHeight;
                    formHlp.OffsetSoftkeyHeight = OffsetSoftkeyHeight;
                    formHlp.FatherForm = this;
                    formHlp.softkeyForm = softkeyForm;
                    formHlp.skeyAllMenu.MenuValue = mainMenuVELRETOR;
                    formHlp.skeyAllMenu.ActiveMenu = mainMenuVELRETOR;
                    formHlp.skeyAllMenu.MenuValueF12 = mainMenuOperation;
                    formHlp.skeyAllMenu.ParentForm = GetThisForm;
                    formHlp.skeyAllMenu.ParentPanel = GetThisPanel;
                    formHlp.skeyAllMenu.ParentMenu = skeyAllMenu.ActiveMenu;
                    // Key and activation events go through the shared handlers so the softkey bar
                    // follows the help window.
                    formHlp.Activated += new EventHandler(fAll_Activated);
                    formHlp.KeyDown += new KeyEventHandler(fAll_KeyDown);
                    formHlp.KeyUp += new KeyEventHandler(fAll_KeyUp);
                    formHlp.Closing += new System.ComponentModel.CancelEventHandler(FormHlp_Closing);
                }
                // Inactive help is shown and the layout worked out again against the screen's
                // client area; active help is closed, which toggles it.
                if (!formHlp.Active) {
                    formHlp.Active = true;
                    formHlp.ShowUrl(pClass.ParamGroup[selData.PGroup][selData.GElement].Help.ToString());
                    formHlp.ShowWindow();
                    // A help window created earlier did not store the size in this call, so the
                    // current size becomes the one to restore.
                    if (!bExist) {
                        winWidth = Width;
                        winHeight = Height;
                    }
                    Point loP = this.Location;
                    int wWidth = Width;
                    int wHeight = Height;
                    // Same placement as at creation, but measured against DisplayScreen's client
                    // rectangle and trying the left side first.
                    if (DisplayConfig.DisplayWide) {
                        if (DisplayScreen.ClientRectangle.Width <= Width) {
                            Width = Width * 3 / 5;
                        }
                        // At least minWidth left of the form puts help between the left edge and
                        // the form; otherwise it goes right of the form.
                        if ((loP.X - DisplayScreen.ClientRectangle.Left) >= minWidth) {
                            loP.X = DisplayScreen.ClientRectangle.Left;
                            wWidth = this.Left - loP.X;
                        } else {
                            // Help starts at the form's width from the left edge and gets the
                            // rest; below minWidth the form shrinks to make room.
                            loP.X = Width + DisplayScreen.ClientRectangle.Left;
                            wWidth = DisplayScreen.ClientRectangle.Width - Width;
                            if (wWidth < minWidth) {
                                loP.X = loP.X - (this.minWidth - wWidth);
                                Width = Width - (minWidth - wWidth);
                                wWidth = minWidth;
                            }
                        }
                    } else {
                        if (DisplayScreen.ClientRectangle.Height <= Height) {
                            Height = Height * 3 / 5;
                        }
                        // Vertical variant: help goes above the form if there is room, otherwise
                        // below it, using the same minHeight rule.
                        if ((loP.Y - DisplayScreen.ClientRectangle.Top) >= minHeight) {
                            loP.Y = DisplayScreen.ClientRectangle.Top;
                            wHeight = this.Top - loP.Y;
                        } else {
                            loP.Y = Height + DisplayScreen.ClientRectangle.Top;
                            wHeight = DisplayScreen.ClientRectangle.Height - Height;
                            if (wHeight < minHeight) {
                                loP.Y = loP.Y - (this.minHeight - wHeight);
                                Height = Height - (minHeight - wHeight);
                                wHeight = minHeight;
                            }
                        }
                    }
                    formHlp.Height = wHeight;
                    formHlp.Width = wWidth;
                    formHlp.SetLocation = loP;
                    // From here on, OnResize records size changes the user makes while help is
                    // open.
                    bHelpShowed = true;
                } else {
                    // Cleared before Close, so OnResize stops recording and FormHlp_Closing
                    // restores the stored size.
                    bHelpShowed = false;
                    formHlp.Close();
                    Width = winWidth;
                    Height = winHeight;
                }
            } catch (Exception _e) {
                // Failures are posted with their stack trace to the NC message line and also shown
                // in a message box.
                string strExMessage = Config.GetMemoryException(_e);
                strExMessage += " - " + _e.StackTrace;
                CMessages.SetMsgFromCSharp((int)NCTprog.PAR, (int)NCTdisp.MESSAGE_LINE, (int)DiMsg.OPEN_CFG_ERR, 0, 0, 0, 0, strExMessage);
                try {
                    VELRETORMessageBox.Show(null, strExMessage);
                } catch { }
            }

        }

        /// <summary>
        /// Runs however help is closed: the help flag and menu check are cleared and the form's
        /// size from before help is restored, where it differs.
        /// </summary>
        private void FormHlp_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                bHelpShowed = false;
                if (menuHelp.Checked) {
                    menuHelp.Checked = false;
                    if (Activ && softkeyForm != null && softkeyForm.softkey != null) {
                        softkeyForm.softkey.ChangeText();
                    }
                }
                // The size is written only where it differs, so no needless resize happens.
                if (Width != winWidth) {
                    Width = winWidth;
                }
                if (Height != winHeight) {
                    Height = winHeight;
                }
            } catch { }
        }

        /// <summary>
        /// Accepts the changed parameters. When CUser.CurrentPermis or Config.DemoMode is set, only
        /// the demo message is shown and nothing is saved. Otherwise everything is saved and pClass
        /// starts writing XML to Config.PathParams.
        /// </summary>
        private void menuAccept_Command() {
            if (CUser.CurrentPermis || Config.DemoMode) {
                VELRETORMessageBox.Show(this, CommonText.TextDemoNoSave);
            } else {
                // Saves the parameters before the XML write starts.
                Params.SaveAll();
                menuAccept.Enabled = false;                 // until the groups' .sys files are written (pClass_SaveEvent)
                pClass.saveXML(Config.PathParams, true);
            }
        }

        /// <summary>
        /// Counts saveTime down once per second. Reset to 30 by edits, it stops timerSave 31 ticks
        /// after the last reset.
        /// </summary>
        private void timerSave_Tick(object sender, EventArgs e) {
            // Reaching zero turns the timer off; only a new edit turns it on again.
            if (saveTime > 0) {
                saveTime--;
            } else {
                timerSave.Enabled = false;
            }
        }

        /// <summary>
        /// Shows or closes the error window, which exists only after an import reported problems.
        /// </summary>
        private void menuError_Command() {
            if (formErr != null && !formErr.DisposedForm) {
                if (formErr.Activ) {
                    formErr.Close();
                } else {
                    formErr.ShowWindow();
                }
            }
        }

        /// <summary>
        /// Toggles the compensation window. It is created once and registered with the softkey
        /// form, then filled from fresh runtime data each time it is shown. An active window is
        /// closed instead.
        /// </summary>
        private void menuComp_Command() {
            // Registered with softkeyForm only when new, so a window that already exists is not
            // added twice.
            if (fcomp == null || fcomp.DisposedForm) {
                fcomp = new Form_Compen();
                softkeyForm.AddNctForm(fcomp);
                fcomp.FatherForm = this;
                fcomp.skeyAllMenu.ParentForm = GetThisForm;
                fcomp.skeyAllMenu.ParentPanel = GetThisPanel;
                fcomp.skeyAllMenu.ParentMenu = skeyAllMenu.MenuValue;
            }
            // Active acts as the toggle: a window that is not active is loaded and shown, an
            // active one is closed.
            if (!fcomp.Active) {
                fcomp.Active = true;
                // One value per configured axis, read from group 2, element 0.
                double[] dWinkel = new double[Config.NumberOfAxes];
                for (int i = 0; i < Config.NumberOfAxes; i++) {
                    // A new NumberFormatInfo reads values with "." as the decimal separator
                    // whatever the user's culture.
                    dWinkel[i] = Convert.ToDouble(pClass.ParamGroup[2][0].values[i], new System.Globalization.NumberFormatInfo());
                }
                // The four parameter sets and the compensation data are reloaded from the runtime
                // before Init, so the window starts from the current values.
                pClass.PitchPar.GetValuesFromRt();
                pClass.StraPar.GetValuesFromRt();
                pClass.GradPar.GetValuesFromRt();
                pClass.AxLims.GetValuesFromRt();
                pClass.comp.LoadAllFromRt();
                // The sets are passed by ref, so the window works on pClass's own fields.
                fcomp.Init(ref pClass.comp, ref pClass.PitchPar, ref pClass.StraPar, ref pClass.GradPar, dWinkel, pClass.AxLims);
                fcomp.ShowWindow();

            } else {
                // Closing leaves the window object alive, so it can be shown again later.
                fcomp.Close();
            }
        }

        /// <summary>
        /// Same toggle for the 5D compensation window: created and registered once, reloaded from
        /// the runtime at each show, and closed when it is already active.
        /// </summary>
        private void menuComp5D_Command() {
            if (fcomp5D == null || fcomp5D.DisposedForm) {
                fcomp5D = new Form_Compen5D();
                softkeyForm.AddNctForm(fcomp5D);
                fcomp5D.FatherForm = this;
                fcomp5D.skeyAllMenu.ParentForm = GetThisForm;
                fcomp5D.skeyAllMenu.ParentPanel = GetThisPanel;
                fcomp5D.skeyAllMenu.ParentMenu = skeyAllMenu.MenuValue;
            }
            if (!fcomp5D.Active) { 
                fcomp5D.Active = true; 
                // Reloads from the runtime before every show, so edits made elsewhere are picked
                // up.
                pClass.comp5D.GetValuesFromRt();
                fcomp5D.Init(ref pClass.comp5D);
                // The window's optimal size plus 4 by 24 pixels.
                fcomp5D.Size = new Size(fcomp5D.OptimalSize.Width + 4,
                    fcomp5D.OptimalSize.Height + 24);
                fcomp5D.ShowWindow();

            } else {
                fcomp5D.Close();
            }
        }

        /// <summary>
        /// Asks for confirmation and then writes the position that GetNDatPos reads for the current
        /// row's axis into the grid's current cell as text. Errors, for example no current row, are
        /// shown as a message.
        /// </summary>
        private void menu_PosUp_Command() {
            try {
                long lTmp = 0;
                // The axis index is the current row's Idx, which is 0-based.
                int _axis = (int)((System.Data.DataRowView)bsName.Current)["Idx"];
                string _axisName = "xx";
                // "xx" is shown when the index falls outside the axis table.
                if (_axis < AlnoTo.Parameters.Params.Axis.Length && _axis >= 0) _axisName = AlnoTo.Parameters.Params.Axis[_axis].DispName1;
                // The question names the axis 1-based, for example index 0 shows "A1-" followed by
                // DispName1, and "No" is the default.
                if (VELRETORMessageBox.Show(this, CalvoLio_Resource.Param_Change + "\r\nA" + (_axis + 1) + "-" + _axisName + " ?",
                    CalvoLio_Resource.Error_menuRepair, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes) {
                    // Only a non-zero return puts the value in the cell; the text is formatted
                    // with "." as the decimal separator.
                    if (Convert.ToBoolean(AlnoTo.Direct.Measure.Axes.GetNDatPos(ref lTmp, _axis))) {
                        paramData.SetString(Convert.ToString(lTmp, new System.Globalization.NumberFormatInfo()));
                    }
                }

            } catch (Exception _e) {
                string dtString = _e.Message;
                try {
                    VELRETORMessageBox.Show(this, dtString);
                } catch { }
            }
        }

        /// <summary>
        /// Shows the font dialog created in the constructor.
        /// </summary>
        private void miSetFont_Command() {
            fontDialog.ShowDialog();
        }

        /// <summary>
        /// The authorize menu turns itself off once permission is granted.
        /// </summary>
        private void miSetAuth_Command() {
            if (CUser.GetPermissions(this, 0)) {
                miSetAuth.Enabled = false;
            }
        }

        /// <summary>
        /// Writes a default machine layout chosen in SelectDef through pClass.ModifyParam, but only
        /// while the machine is off. For each channel it writes type values and, for non-lathe
        /// types, axis and spindle entries numbered one after another across channels. Entries past
        /// the used channels, axes and spindles are then reset. The modified event is off while
        /// writing and turned back on at the end, also after an exception.
        /// </summary>
        private void miSetDef_Command() {
            try {
                // Refused while the machine is on; the message asks for the emergency stop first.
                if (State.MchOn) {
                    VELRETORMessageBox.Show(this, CommonText.TextEMGrequired);
                } else {
                    // The dialog supplies iAxis, the number of axes per non-lathe channel, and the
                    // type of each channel.
                    SelectDef select = new SelectDef(this);
                    if (select.ShowDialog() == DialogResult.OK) {
                        // begAxis is the 1-based number of the next axis to assign, and it grows
                        // by iAxis for each non-lathe channel.
                        int iAxis = select.SelectAxisNr;
                        int begAxis = 1;
                        AlnoTo.Parameters.Params.FormTypeEnum[] iType = select.SelectType;
                        select.Dispose();
                        bool bIsLaser = false;
                        int nChan = 0;
                        int nAchsA = 0;
                        int nSOnX=0;
                        int sofX = 0;
                        // sofX is the number of axes above three per channel; for example, 5 axes
                        // give 2. It is subtracted in the spindle numbering below.
                        if (iAxis > 3) sofX = iAxis - 3;
                        // If the modified event cannot be turned off, nothing is written.
                        if (!ParamClass.SendModifiedEventSet(false)) {
                            return;
                        }
                        // One pass per chosen channel; ModifyParam indexes channels 1-based as iCh
                        // + 1.
                        for (int iCh = 0; iCh < iType.Length; iCh++) {
                            // Parameters 0 and 1 get "0" or "1" according to whether the channel
                            // type is Lathe or RLS; bIsLaser is true for RLS.
                            pClass.ModifyParam(0u, iCh + 1, (iType[iCh] == AlnoTo.Parameters.Params.FormTypeEnum.Lathe) ? "0" : "1");
                            bIsLaser = (iType[iCh] == AlnoTo.Parameters.Params.FormTypeEnum.RLS);
                            pClass.ModifyParam(1u, iCh + 1, (iType[iCh] == AlnoTo.Parameters.Params.FormTypeEnum.RLS) ? "0" : "1");
                            // Lathe channels skip the axis and spindle part and get the zero
                            // values in the else branch.
                            if (iType[iCh] != AlnoTo.Parameters.Params.FormTypeEnum.Lathe) {
                                // nAchsA counts RLS channels and nChan counts the others; both are
                                // used for the index-1 values written below.
                                if (bIsLaser) nAchsA++; else nChan++;
                                int iNrA = 0;
                                int iFs = 0;
                                // Writes iAxis axes starting at begAxis, skipping numbers above
                                // NumberOfAxes; parameter 2 gets the 1-based channel number.
                                for (int iCo = 0; iCo < iAxis; iCo++) {
                                    if ((iCo + begAxis) <= AlnoTo.Direct.Config.NumberOfAxes) {
                                        pClass.ModifyParam(2u, iCo + begAxis, (iCh + 1).ToString());
                                        // iNrA keeps the first axis number of the channel, which
                                        // parameter 687 receives for RLS channels.
                                        if (iCo == 0) {
                                            iNrA = iCo + begAxis;
                                        }
                                        // The first three axes of a channel get one set of values
                                        // and the rest another; iFs becomes 1 for the rest,
                                        // shifting their 501/503 numbers by one.
                                        if (iCo < 3) {
                                            iFs = 0;
                                            // For an RLS channel with two axes, the second axis
                                            // uses lm = 2 in place of its own position.
                                            if ((iAxis == 2) && (iCo == 1) && bIsLaser) {
                                                int lm = 2;
                                                pClass.ModifyParam(100u, iCo + begAxis, (lm + 88).ToString());
                                                pClass.ModifyParam(103u, iCo + begAxis, (lm + 1).ToString());
                                                pClass.ModifyParam(106u, iCo + begAxis, ((bIsLaser) && (lm < 2)) ? "1" : "0");
                                            } else {
                                                pClass.ModifyParam(100u, iCo + begAxis, (iCo + 88).ToString());
                                                pClass.ModifyParam(103u, iCo + begAxis, (iCo + 1).ToString());
                                                pClass.ModifyParam(106u, iCo + begAxis, ((bIsLaser) && (iCo < 2)) ? "1" : "0");
                                            }
                                            pClass.ModifyParam(107u, iCo + begAxis, "0");
                                            pClass.ModifyParam(108u, iCo + begAxis, "0");
                                            if (iCo == 2) {
                                                pClass.ModifyParam(201u, iCo + begAxis, bIsLaser ? "0" : "300");
                                            } else {
                                                pClass.ModifyParam(201u, iCo + begAxis, "0");
                                            }
                                            pClass.ModifyParam(512u, iCo + begAxis, "10000000");
                                            pClass.ModifyParam(513u, iCo + begAxis, "524288");
                                        } else {
                                            // Axes from the fourth on use the second set; with
                                            // four axes on an RLS channel, the fourth gets a fixed
                                            // 100 value.
                                            iFs = 1;
                                            if (iAxis == 4 && bIsLaser) {
                                                pClass.ModifyParam(100u, iCo + begAxis, "67");
                                            }
                                            else {
                                                pClass.ModifyParam(100u, iCo + begAxis, (iCo + 62).ToString());
                                            }
                                            pClass.ModifyParam(103u, iCo + begAxis, "0");
                                            pClass.ModifyParam(106u, iCo + begAxis, "2");
                                            pClass.ModifyParam(107u, iCo + begAxis, "5");
                                            pClass.ModifyParam(108u, iCo + begAxis, "360");
                                            pClass.ModifyParam(201u, iCo + begAxis, "0");
                                            pClass.ModifyParam(512u, iCo + begAxis, "360000000");
                                            pClass.ModifyParam(513u, iCo + begAxis, "524288");
                                        }
                                        // Written for every axis the loop assigns, whichever set
                                        // it belongs to.
                                        pClass.ModifyParam(101u, iCo + begAxis, "0");
                                        pClass.ModifyParam(102u, iCo + begAxis, "0");
                                        pClass.ModifyParam(109u, iCo + begAxis, "0");
                                        pClass.ModifyParam(110u, iCo + begAxis, "0");
                                        {
                                            pClass.ModifyParam(500u, iCo + begAxis, "8");
                                            // The number is iCo + begAxis + nSOnX + iFs. With two
                                            // channels of three axes, the first axis of channel 1
                                            // gets 1 and that of channel 2 gets 0 + 4 + 1 + 0 = 5.
                                            pClass.ModifyParam(501u, iCo + begAxis, (iCo + begAxis + nSOnX + iFs).ToString());
                                            pClass.ModifyParam(502u, iCo + begAxis, "8");
                                            pClass.ModifyParam(503u, iCo + begAxis, (iCo + begAxis + nSOnX + iFs).ToString());
                                            pClass.ModifyParam(524u, iCo + begAxis, "37");
                                            pClass.ModifyParam(900u, iCo + begAxis, "8");
                                        }
                                    }
                                }
                                // Moves past this channel's axes; in the example, begAxis goes
                                // from 1 to 4 and then to 7.
                                begAxis += iAxis;
                                pClass.ModifyParam(104u, iCh + 1, "0");
                                pClass.ModifyParam(105u, iCh + 1, "2");
                                // Each non-lathe channel takes the next spindle number; values are
                                // written only while it is within NumberOfSpindles.
                                nSOnX++;
                                // Beyond NumberOfSpindles the spindle values are skipped, but the
                                // count still grows.
                                if (nSOnX <= AlnoTo.Direct.Config.NumberOfSpindles) {
                                    pClass.ModifyParam(600u, nSOnX, "8");
                                    // The number is begAxis + nSOnX - sofX - 1. For channel 1 in
                                    // the example that is 4 + 1 - 0 - 1 = 4.
                                    pClass.ModifyParam(601u, nSOnX, (begAxis + nSOnX - sofX - 1).ToString());
                                    pClass.ModifyParam(602u, nSOnX, "8");
                                    pClass.ModifyParam(603u, nSOnX, (begAxis + nSOnX - sofX - 1).ToString());
                                    pClass.ModifyParam(604u, iCh + 1, nSOnX.ToString());
                                    pClass.ModifyParam(607u, nSOnX, "15");
                                    pClass.ModifyParam(608u, nSOnX, "4096");
                                    pClass.ModifyParam(611u, nSOnX, "1");
                                    pClass.ModifyParam(619u, nSOnX, "1");
                                    pClass.ModifyParam(634u, nSOnX, "10000");
                                    pClass.ModifyParam(642u, nSOnX, "5");
                                    pClass.ModifyParam(650u, nSOnX, "10000");
                                    pClass.ModifyParam(658u, nSOnX, "10");
                                    pClass.ModifyParam(666u, nSOnX, "2000");
                                    pClass.ModifyParam(674u, nSOnX, "2000");
                                    pClass.ModifyParam(817u, nSOnX, "67");
                                    pClass.ModifyParam(818u, nSOnX, "83");
                                    // Spindle 1 gets "0"; spindles 2 to 9 get their own number,
                                    // and 10 and above get 55 plus the number.
                                    if (nSOnX > 1) {
                                        if (nSOnX < 10) {
                                            pClass.ModifyParam(819u, nSOnX, nSOnX.ToString());
                                        } else {
                                            pClass.ModifyParam(819u, nSOnX, (55 + nSOnX).ToString());
                                        }
                                    } else {
                                        pClass.ModifyParam(819u, nSOnX, "0");
                                    }
                                    pClass.ModifyParam(823u, nSOnX, "24");
                                    // RLS channels take two further spindles, written with a
                                    // shorter set of values.
                                    if (bIsLaser) {
                                        nSOnX++;
                                        pClass.ModifyParam(600u, nSOnX, "8");
                                        pClass.ModifyParam(601u, nSOnX, (begAxis + nSOnX).ToString());
                                        pClass.ModifyParam(602u, nSOnX, "8");
                                        pClass.ModifyParam(603u, nSOnX, (begAxis + nSOnX).ToString());
                                        pClass.ModifyParam(607u, nSOnX, "15");
                                        pClass.ModifyParam(608u, nSOnX, "4096");
                                        pClass.ModifyParam(611u, nSOnX, "1");
                                        pClass.ModifyParam(619u, nSOnX, "1");
                                        pClass.ModifyParam(634u, nSOnX, "10000");
                                        pClass.ModifyParam(642u, nSOnX, "5");
                                        pClass.ModifyParam(650u, nSOnX, "10000");
                                        pClass.ModifyParam(658u, nSOnX, "10");
                                        pClass.ModifyParam(666u, nSOnX, "2000");
                                        pClass.ModifyParam(674u, nSOnX, "2000");
                                        nSOnX++;
                                        pClass.ModifyParam(600u, nSOnX, "8");
                                        pClass.ModifyParam(601u, nSOnX, (begAxis + nSOnX).ToString());
                                        pClass.ModifyParam(602u, nSOnX, "8");
                                        pClass.ModifyParam(603u, nSOnX, (begAxis + nSOnX).ToString());
                                    }
                                }
                                // Only RLS channels store their first axis number here; other
                                // channels get "0".
                                pClass.ModifyParam(687u, iCh + 1, bIsLaser ? iNrA.ToString() : "0");
                                {
                                    short shOff = 24;
                                    // Some values are written for the first channel only.
                                    if (iCh == 0) {
                                        pClass.ModifyParam(1200u, iCh + 1, "32");
                                        pClass.ModifyParam(1209u, iCh + 1, shOff.ToString());
                                        pClass.ModifyParam(1210u, iCh + 1, "2");
                                    }

                                    pClass.ModifyParam(1300u, iCh + 1, bIsLaser ? "3" : "0");
                                    pClass.ModifyParam(1301u, iCh + 1, bIsLaser ? "1" : "0");
                                    pClass.ModifyParam(1307u, iCh + 1, bIsLaser ? "0" : "6");
                                    pClass.ModifyParam(1338u, iCh + 1, bIsLaser ? "2" : "3");
                                    pClass.ModifyParam(1339u, iCh + 1, "1");
                                    pClass.ModifyParam(1340u, iCh + 1, "1");
                                    pClass.ModifyParam(1400u, iCh + 1, "99");
                                    // Written at index 1 on every pass, so the last pass decides:
                                    // "20" once more than one non-RLS channel has been counted.
                                    pClass.ModifyParam(1401u, 1, nChan > 1 ? "20" : "0");
                                    pClass.ModifyParam(1402u, iCh + 1, "5");
                                    pClass.ModifyParam(1403u, iCh + 1, "3");
                                    pClass.ModifyParam(1404u, iCh + 1, "4");
                                    pClass.ModifyParam(1406u, iCh + 1, "0.4");
                                    pClass.ModifyParam(1412u, 1, nAchsA > 1 ? "20" : "0");
                                    pClass.ModifyParam(1413u, iCh + 1, bIsLaser ? "2" : "0");
                                    pClass.ModifyParam(1414u, iCh + 1, bIsLaser ? "0" : "0");
                                    pClass.ModifyParam(1416u, iCh + 1, bIsLaser ? "0" : "1");
                                    pClass.ModifyParam(1714u, iCh + 1, "1100");
                                    pClass.ModifyParam(1715u, iCh + 1, "9100");
                                    pClass.ModifyParam(1716u, iCh + 1, "900");
                                    pClass.ModifyParam(1755u, iCh + 1, "100000");
                                    // More values for the first channel only, each "0" for RLS and
                                    // a fixed value otherwise.
                                    if (iCh == 0) {
                                        pClass.ModifyParam(2900u, iCh + 1, bIsLaser ? "0" : "1");
                                        pClass.ModifyParam(2901u, iCh + 1, bIsLaser ? "0" : "4");
                                        pClass.ModifyParam(2902u, iCh + 1, bIsLaser ? "0" : shOff.ToString());
                                        pClass.ModifyParam(2906u, iCh + 1, bIsLaser ? "0" : "1");
                                        pClass.ModifyParam(2910u, iCh + 1, bIsLaser ? "0" : shOff.ToString());
                                        pClass.ModifyParam(2922u, iCh + 1, bIsLaser ? "0" : "1");
                                        pClass.ModifyParam(2923u, iCh + 1, bIsLaser ? "0" : "999");
                                        pClass.ModifyParam(2924u, iCh + 1, bIsLaser ? "0" : "61");
                                    }
                                }
                            } else {
                                // Lathe channels get "0" for these channel values and keep no axes
                                // or spindles.
                                pClass.ModifyParam(1300u, iCh + 1, "0");
                                pClass.ModifyParam(1301u, iCh + 1, "0");
                                pClass.ModifyParam(1338u, iCh + 1, "0");
                                pClass.ModifyParam(1339u, iCh + 1, "0");
                                pClass.ModifyParam(1340u, iCh + 1, "0");
                                pClass.ModifyParam(1400u, iCh + 1, "0");
                                pClass.ModifyParam(1402u, iCh + 1, "0");
                                pClass.ModifyParam(1403u, iCh + 1, "0");
                                pClass.ModifyParam(1404u, iCh + 1, "0");
                                pClass.ModifyParam(1413u, iCh + 1, "0");
                                pClass.ModifyParam(1414u, iCh + 1, "0");
                            }
                            // Each chosen channel is named "Channel" plus its 1-based number, for
                            // example "Channel2".
                            pClass.ModifyParam(3u, iCh + 1, "Channel" + (iCh + 1));
                        }
                        // Channels beyond the chosen count get "0" in parameter 0.
                        for (int iCo = iType.Length; iCo < Config.NumberOfChannels; iCo++) {
                            pClass.ModifyParam(0u, iCo + 1, "0");
                        }
                        // Axes from begAxis on are reset to "0". With two channels of three axes,
                        // begAxis is 7, so every axis from 7 upward is cleared.
                        for (int iCo = begAxis - 1; iCo < Config.NumberOfAxes; iCo++) {
                            pClass.ModifyParam(2u, iCo + 1, "0");
                            pClass.ModifyParam(100u, iCo + 1, "0");
                            pClass.ModifyParam(101u, iCo + 1, "0");
                            pClass.ModifyParam(102u, iCo + 1, "0");
                            pClass.ModifyParam(103u, iCo + 1, "0");
                            pClass.ModifyParam(501u, iCo + 1, "0");
                            pClass.ModifyParam(503u, iCo + 1, "0");
                            pClass.ModifyParam(534u, iCo + 1, "0");
                        }
                        // Spindle entries beyond the last number used are reset from spindle nSOnX
                        // + 1 upward.
                        for (int iCo = nSOnX; iCo < Config.NumberOfSpindles; iCo++) {
                            pClass.ModifyParam(601u, iCo + 1, "0");
                            pClass.ModifyParam(603u, iCo + 1, "0");
                            pClass.ModifyParam(607u, iCo + 1, "0");
                            pClass.ModifyParam(608u, iCo + 1, "0");
                        }
                        // Parameter 4 at index 1 is set to "1" after every value has been written.
                        pClass.ModifyParam(4u, 1, "1");
                        // Turns the modified event back on only after every value is written.
                        ParamClass.SendModifiedEventSet(true);
                    } else {
                        // A cancelled dialog is disposed too, and nothing is written.
                        select.Dispose();
                    }
                }
            } catch { ParamClass.SendModifiedEventSet(true); }
        }

        /// <summary>
        /// The copy button writes the current row's user value into all the rows after it.
        /// </summary>
        private void buttonCopyValue_Click(object sender, EventArgs e) {
            ValueCopy();
        }

        /// <summary>
        /// Keeps bsName's position on the grid row. For a ComboList it moves the result binding to
        /// the row's index and rebuilds the name list, because each index can have different names.
        /// It then updates the unit caption.
        /// </summary>
        private void paramData_CurrentCellChanged(object sender, EventArgs e) {
            // If the ID column cannot be read, the grid row number is used as the index.
            int _id = paramData.CurrentRowIndex;
            try {
                if (paramData.CurrentRowIndex > -1 && paramData.Items[_id].SubItems.Count > 0) {
                    _id = Convert.ToInt32(paramData.Items[_id].SubItems[(int)DataListView.eDataColumns.id].Text);
                }
            } catch { _id = paramData.CurrentRowIndex; }
            // bsName.Current must match the row, because paramData_ValidatingData writes the shown
            // value through it.
            if (paramData.CurrentRowIndex > -1) {
                bsName.Position = paramData.CurrentRowIndex;
            }
            // Only ComboList mode depends on the row for its list; the other editors keep theirs.
            if (paramData.Columns[(int)DataListView.eDataColumns.userValue].CellType == CellType.ComboList) {
                pClass.ParamGroup[selData.PGroup].ChangeBsPos(selData.GElement, _id);
                list.Clear();
                for (int _pos = 0; _pos < bsRes.Count; _pos++) {
                    list.Add(((DataRowView)bsRes[_pos]).Row[((DataRowView)bsRes[_pos]).Row.ItemArray.Length - 2].ToString(), (int)((DataRowView)bsRes[_pos]).Row[0]);
                }
            }
            // Axes, channels and spindles can differ in unit, so the caption follows the row.
            dimensionValue();
        }

        /// <summary>
        /// Writes an edited cell back through SetVal and shows the typed value in the row. The
        /// value passed on is converted for the column's editor. The save countdown and timerSave
        /// restart after a write; a failed SetVal shows the message and cancels the edit.
        /// </summary>
        private void paramData_ValidatingData(object sender, string value, int id, int row, int col, CancelEventArgs e) {
            // PLC parameter protection shows its message and returns before anything is written.
            if (State.NCAccessProtect[(int)eAccessPlc.Par]) {
                VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc10_PAR);
                return;
            }
            // The grid row number is used when the ID column is empty or cannot be read.
            int xid = row;
            string curentValue = value;
            try {
                if (paramData.Items[row].SubItems[(int)DataListView.eDataColumns.id].Text != "") {
                    xid = Convert.ToInt32(paramData.Items[row].SubItems[(int)DataListView.eDataColumns.id].Text);
                }
            } catch { xid = row; }
            try {
                // Element 1717 accepts at most one digit after the point; for example "1.25" is
                // refused and "1.2" is accepted.
                if (pClass.ParamGroup[selData.PGroup][selData.GElement].Number == 1717) {
                    int _pos = value.IndexOf('.');
                    // _pos is the index of the point, so Length - _pos above 2 means two or more
                    // digits follow it.
                    if (_pos >= 0 && value.Length - _pos > 2) {
                        VELRETORMessageBox.Show(null, CalvoLio_Resource.Param_Num_Err, "Error");
                        return;
                    }
                }
            } catch { }
            // Check boxes report a binary string, which is written as a decimal number; for
            // example "00000011" becomes "3".
            if (paramData.Columns[(int)DataListView.eDataColumns.userValue].CellType == CellType.CheckBox) {
                int iPos = Convert.ToByte(value, 2);
                curentValue = iPos.ToString();
            }
            // A ComboList writes the ID of the chosen name, which arrives in the id argument, not
            // the text shown.
            if (paramData.Columns[(int)DataListView.eDataColumns.userValue].CellType == CellType.ComboList) {
                curentValue = id.ToString();
            }
            try {
                // xid is the parameter index from the ID column, so the value goes to that index
                // even when it differs from the row number.
                pClass.ParamGroup[selData.PGroup].SetVal(selData.GElement, xid, curentValue);
                ((DataRowView)bsName.Current)["User Value"] = value;
                // Every successful edit restarts the 30-second save countdown.
                saveTime = 30;
                timerSave.Enabled = true;
            } catch (Exception _e) {
                VELRETORMessageBox.Show(this, _e.Message);
                // Cancelling keeps the grid from taking the value SetVal rejected.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores the user column's width for the mode it is in, so the next rebind in tempTable2
        /// keeps the width the user set.
        /// </summary>
        void paramData_EventColWidthChanged(object sender, int changedcol) {
            try {
                // Only the user-value column is tracked; changes to the other columns are ignored.
                if (changedcol == (int)DataListView.eDataColumns.userValue) {
                    if (this.paramData.Columns[(int)DataListView.eDataColumns.userValue].CellType == CellType.CheckBox) {
                        init3WidthCheck = this.paramData.Columns[(int)DataListView.eDataColumns.userValue].Width;
                    } else {
                        init3Width = this.paramData.Columns[(int)DataListView.eDataColumns.userValue].Width;
                    }
                }
            }catch {}
        }

        private void paramData_GotFocus(object sender, EventArgs e) {
        }

        private void paramData_LostFocus(object sender, EventArgs e) {
        }

        /// <summary>
        /// Disposes the designer container as well as the base resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and wires the controls. timerSave starts enabled with a 1000 ms interval, the
        /// form timer runs every 500 ms, and the form's KeyUp goes to Param_Form1_KeyDown. Name
        /// search is checked by default. The menu items are added to the two softkey menus in the
        /// order shown.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Param_Form1));
            this.openFileDialog1 = new FileDialogOpenNew(this.components);
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.saveFileDialog1 = new FileDialogSaveNew(this.components);
            this.textStatus = new NumericTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textSearch = new NumericTextBox();
            this.splitterVert = new TouchSplitter();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelCopy = new System.Windows.Forms.Panel();
            this.paramData = new DataListView();
            this.buttonCopyValue = new System.Windows.Forms.Button();
            this.menuLoad = new VelretorMenuItem();
            this.menuSave = new VelretorMenuItem();
            this.menuSearch = new VelretorMenuItem();
            this.menuSc_Number = new VelretorMenuItem();
            this.menuSc_Name = new VelretorMenuItem();
            this.menuHelp = new VelretorMenuItem();
            this.menuAccept = new VelretorMenuItem();
            this.timerSave = new System.Windows.Forms.Timer();
            this.menuError = new VelretorMenuItem();
            this.menu_PosUp = new VelretorMenuItem();
            this.menuComp5D = new VelretorMenuItem();
            this.menuComp = new VelretorMenuItem();
            this.fontDialog = new VELRETORFontDialog(this.components);
            this.miSetFont = new VelretorMenuItem();
            this.miSet1 = new VelretorMenuItem();
            this.miSet2 = new VelretorMenuItem();
            this.miSet3 = new VelretorMenuItem();
            this.miSet4 = new VelretorMenuItem();
            this.miSetDef = new VelretorMenuItem();
            this.miSet6 = new VelretorMenuItem();
            this.miSetAuth = new VelretorMenuItem();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.menuLoad);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuSave);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuAccept);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuSearch);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuHelp);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuError);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuComp);
            this.mainMenuVELRETOR.MenuItems.Add(this.menu_PosUp);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuComp5D);
            // 
            // mainMenuOperation
            // 
            this.mainMenuOperation.MenuItems.Add(this.miSetFont);
            this.mainMenuOperation.MenuItems.Add(this.miSet1);
            this.mainMenuOperation.MenuItems.Add(this.miSet2);
            this.mainMenuOperation.MenuItems.Add(this.miSet3);
            this.mainMenuOperation.MenuItems.Add(this.miSet4);
            this.mainMenuOperation.MenuItems.Add(this.miSetDef);
            this.mainMenuOperation.MenuItems.Add(this.miSet6);
            this.mainMenuOperation.MenuItems.Add(this.miSetAuth);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "";
            this.openFileDialog1.Filter = "parameter (*.par)|*.par";
            this.openFileDialog1.FilterIndex = 1;
            this.openFileDialog1.InitialDirectory = "";
            // 
            // treeView1
            // 
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.Name = "treeView1";
            this.treeView1.LostFocus += new System.EventHandler(this.treeView1_LostFocus);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.GotFocus += new System.EventHandler(this.treeView1_GotFocus);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "";
            this.saveFileDialog1.Filter = "parameter (*.par)|*.par";
            this.saveFileDialog1.FilterIndex = 1;
            this.saveFileDialog1.InitialDirectory = "";
            // 
            // textStatus
            // 
            resources.ApplyResources(this.textStatus, "textStatus");
            this.textStatus.Name = "textStatus";
            this.textStatus.AllEnabled = true;
            this.textStatus.ReadOnly = true;
            this.textStatus.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.HotTrack;
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.splitterVert);
            this.panel1.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Window;
            this.panel2.Controls.Add(this.treeView1);
            this.panel2.Controls.Add(this.textSearch);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // textSearch
            // 
            this.textSearch.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.textSearch.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.textSearch, "textSearch");
            this.textSearch.AllEnabled = true;
            this.textSearch.Name = "textSearch";
            this.textSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textSearch_KeyUp);
            // 
            // splitterVert
            // 
            resources.ApplyResources(this.splitterVert, "splitterVert");
            this.splitterVert.Name = "splitterVert";
            // 
            // panelCopy
            // 
            this.panelCopy.Controls.Add(this.buttonCopyValue);
            this.panelCopy.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCopy.Location = new System.Drawing.Point(0, 0);
            this.panelCopy.Size = new System.Drawing.Size(240, 38);
            resources.ApplyResources(this.panelCopy, "panelCopy");
            this.panelCopy.Name = "panelCopy";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.paramData);
            this.panel3.Controls.Add(this.panelCopy);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // paramData
            // 
            this.paramData.BackColor = System.Drawing.SystemColors.Window;
            this.paramData.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.paramData.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.paramData.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.paramData.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.paramData.CaptionVisible = true;
            resources.ApplyResources(this.paramData, "paramData");
            this.paramData.Name = "paramData";
            this.paramData.RowHeadersText = "Name";
            this.paramData.RowHeadersTextMax = "Channel11";
            this.paramData.RowHeadersVisible = true;
            this.paramData.SelectFullRow = true;
            this.paramData.GotFocus += new System.EventHandler(this.paramData_GotFocus);
            this.paramData.LostFocus += new System.EventHandler(this.paramData_LostFocus);
            this.paramData.ValidatingData += new DataListView.CancelDataEventHandler(this.paramData_ValidatingData);
            this.paramData.CurrentCellChanged += new System.EventHandler(this.paramData_CurrentCellChanged);
            // 
            // buttonCopyValue
            // 
            resources.ApplyResources(this.buttonCopyValue, "buttonCopyValue");
            this.buttonCopyValue.Name = "buttonCopyValue";
            this.buttonCopyValue.Click += new System.EventHandler(this.buttonCopyValue_Click);
            // 
            // menuLoad
            // 
            resources.ApplyResources(this.menuLoad, "menuLoad");
            this.menuLoad.Type = VelretorMenuItem.tItemMode.COMMAND;
            this.menuLoad.Command += new VelretorMenuItem.tCommand(this.menuLoad_Command);
            // 
            // menuSave
            // 
            resources.ApplyResources(this.menuSave, "menuSave");
            this.menuSave.Type = VelretorMenuItem.tItemMode.COMMAND;
            this.menuSave.Command += new VelretorMenuItem.tCommand(this.menuSave_Command);
            // 
            // menuSearch
            // 
            this.menuSearch.MenuItems.Add(this.menuSc_Number);
            this.menuSearch.MenuItems.Add(this.menuSc_Name);
            resources.ApplyResources(this.menuSearch, "menuSearch");
            this.menuSearch.Type = VelretorMenuItem.tItemMode.MENU;
            // 
            // menuSc_Number
            // 
            resources.ApplyResources(this.menuSc_Number, "menuSc_Number");
            this.menuSc_Number.Type = VelretorMenuItem.tItemMode.SINGLE_CHECK;
            // 
            // menuSc_Name
            // 
            this.menuSc_Name.Checked = true;
            resources.ApplyResources(this.menuSc_Name, "menuSc_Name");
            this.menuSc_Name.Type = VelretorMenuItem.tItemMode.SINGLE_CHECK;
            // 
            // menuHelp
            // 
            resources.ApplyResources(this.menuHelp, "menuHelp");
            this.menuHelp.Type = VelretorMenuItem.tItemMode.COMMAND;
            this.menuHelp.Command += new VelretorMenuItem.tCommand(this.menuHelp_Command);
            // 
            // menuAccept
            // 
            resources.ApplyResources(this.menuAccept, "menuAccept");
            this.menuAccept.Type = VelretorMenuItem.tItemMode.COMMAND;
            this.menuAccept.Command += new VelretorMenuItem.tCommand(this.menuAccept_Command);
            // 
            // timerSave
            // 
            this.timerSave.Enabled = true;
            this.timerSave.Interval = 1000;
            this.timerSave.Tick += new System.EventHandler(this.timerSave_Tick);
            // 
            // menuError
            // 
            resources.ApplyResources(this.menuError, "menuError");
            this.menuError.Type = VelretorMenuItem.tItemMode.COMMAND;
            this.menuError.Command += new VelretorMenuItem.tCommand(this.menuError_Command);
            // 
            // menu_PosUp
            // 
            resources.ApplyResources(this.menu_PosUp, "menu_PosUp");
            this.menu_PosUp.Type = VelretorMenuItem.tItemMode.COMMAND;
            this.menu_PosUp.Command += new VelretorMenuItem.tCommand(this.menu_PosUp_Command);
            // 
            // menuComp5D
            // 
            resources.ApplyResources(this.menuComp5D, "menuComp5D");
            this.menuComp5D.Type = VelretorMenuItem.tItemMode.COMMAND;
            this.menuComp5D.Command += new VelretorMenuItem.tCommand(this.menuComp5D_Command);
            // 
            // menuComp
            // 
            resources.ApplyResources(this.menuComp, "menuComp");
            this.menuComp.Type = VelretorMenuItem.tItemMode.COMMAND;
            this.menuComp.Command += new VelretorMenuItem.tCommand(this.menuComp_Command);
            // 
            // miSetFont
            // 
            resources.ApplyResources(this.miSetFont, "miSetFont");
            this.miSetFont.Type = VelretorMenuItem.tItemMode.COMMAND;
            this.miSetFont.Command += new VelretorMenuItem.tCommand(this.miSetFont_Command);
            // 
            // miSetDef
            // 
            resources.ApplyResources(this.miSetDef, "miSetDef");
            this.miSetDef.Type = VelretorMenuItem.tItemMode.COMMAND;
            this.miSetDef.Command += new VelretorMenuItem.tCommand(this.miSetDef_Command);
            // 
            // miSetAuth
            // 
            resources.ApplyResources(this.miSetAuth, "miSetAuth");
            this.miSetAuth.Type = VelretorMenuItem.tItemMode.COMMAND;
            this.miSetAuth.Command += new VelretorMenuItem.tCommand(this.miSetAuth_Command);
            // 
            // Param_Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientPanel.Controls.Add(this.panel1);
            this.ClientPanel.Controls.Add(this.textStatus);
            this.Name = "Param_Form1";
            this.TimerInterval = 500;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Param_Form1_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
