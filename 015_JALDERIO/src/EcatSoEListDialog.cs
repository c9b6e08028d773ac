/*
 * Shows the entries of a list-valued parameter in a two-column table of position and text, and
 * lets the user edit them. Add, insert and edit go through a separate edit dialog, delete asks for
 * confirmation, and each entry can be written to a text file. The finished list is passed back
 * through the parameter's SetValue. SetData must run before the form loads, because the Load
 * handler and Writable read par, slState and data. Button enabling follows from Writable and
 * ValueListMaxLen, and it is recomputed on load, on every change of current row, and after each
 * add, insert or delete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using CALRADOR = CalraDor;
using TELMEDOR = TelmeDor;
using VELRETORDisplay = CalraDor.Display;
using VELRETORText = TelmeDor.CommonText;

namespace JALDERIO
{
    /// <summary>
    /// Touch-style modal form; the caller reads DialogResult, which is OK only after the parameter
    /// accepted the edited list.
    /// </summary>
    public class EcatSoEListDialog : CalraDor.TouchRealForm
    {
        private System.ComponentModel.IContainer components = null;

         private TelmeDor.DataListView dataListView1;
        private TelmeDor.VELRETORButton velretorB_Insert;
        private TelmeDor.VELRETORButton velretorB_Delete;
        private TelmeDor.VELRETORButton velretorB_Edit;
        private TelmeDor.VELRETORButton velretorB_Save;
        private TelmeDor.VELRETORButton velretorB_Cancel;
        private TelmeDor.VELRETORButton velretorB_Add;
        private TelmeDor.NumericTextBox numTextBox_Len;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Entries under edit, taken from par.GetData() in SetData; table row i always shows
        /// data[i], so every index taken from CurrentRowIndex is also an index into this list.
        /// </summary>
        private List<string> data;
        /// <summary>
        /// Parameter being edited; it supplies the name, the maximum list length, the write-protect
        /// attributes and the SetValue target.
        /// </summary>
        private tSoEParam par;
        /// <summary>
        /// Slave state passed in with the parameter; Writable tests it against the parameter's
        /// write-protect flags.
        /// </summary>
        private tALStatus slState;

        /// <summary>
        /// Created up front and reused for every add, insert and edit; the handlers create a new
        /// one when DisposeAll has nulled it or it was disposed.
        /// </summary>
        private EcatSoEEditDialog editDial = new EcatSoEEditDialog();
        private TelmeDor.NumericTextBox numTextBox_Max;
        private System.Windows.Forms.Label label2;
        private TelmeDor.VELRETORButton velretorB_FileSave;

        /// <summary>
        /// Order matters: InitializeComponent must create the controls before they are styled, and
        /// dataLColoumn must create both columns before SetData calls fillList, which fills one
        /// sub-item per column.
        /// </summary>
        public EcatSoEListDialog()
        {
            this.ChannelIndex = -1;
            InitializeComponent();
            this.SetMultiChannel = false;
            this.MultiChannel = false;
            this.AutoDrawCaption = false;
            SetMyFormStyle();
            dataLColoumn();
            this.CloseReally = true;
            captionBar.MoveBtnVisible = true;
            velretorB_Cancel.Text = VELRETORText.TextMenuCancel;
            velretorB_Save.Text = ZentaDex_Resource.Save;
            velretorB_Edit.Text = VELRETORText.MENU_TXT_MODIFY;
            velretorB_Delete.Text = VELRETORText.TextDelete;
            velretorB_Insert.Text = ZentaDex_Resource.INS;
            velretorB_Add.Text = VELRETORText.MENU_TXT_ADD;
            velretorB_FileSave.Text = ZentaDex_Resource.EEPROM_VIEW_BTN_SAVE;
        }
        /// <summary>
        /// Runs when the shared styling is reapplied; after the base restyle it applies this form's
        /// own edit-box, button and table colours again.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }
        /// <summary>
        /// Colour changes are bracketed by SuspendLayout/ResumeLayout so the form lays out once
        /// rather than after each control.
        /// </summary>
        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            this.numTextBox_Len.BackColor = VELRETORDisplay.ColorEditBack;
            this.numTextBox_Len.ForeColor = VELRETORDisplay.ColorEditText;
            this.numTextBox_Max.BackColor = VELRETORDisplay.ColorEditBack;
            this.numTextBox_Max.ForeColor = VELRETORDisplay.ColorEditText;

            velretorB_Add.SetColors(
                VELRETORDisplay.ColorActiveBack,   //Color Active
                VELRETORDisplay.ColorActiveText,
                VELRETORDisplay.ColorActiveBorder,
                VELRETORDisplay.ColorSelectedText);


            velretorB_Cancel.SetColors(
                VELRETORDisplay.ColorActiveBack,   //Color Active
                VELRETORDisplay.ColorActiveText,
                VELRETORDisplay.ColorActiveBorder,
                VELRETORDisplay.ColorSelectedText);

            velretorB_Save.SetColors(
                VELRETORDisplay.ColorActiveBack,   //Color Active
                VELRETORDisplay.ColorActiveText,
                VELRETORDisplay.ColorActiveBorder,
                VELRETORDisplay.ColorSelectedText);

            velretorB_Edit.SetColors(
                VELRETORDisplay.ColorActiveBack,   //Color Active
                VELRETORDisplay.ColorActiveText,
                VELRETORDisplay.ColorActiveBorder,
                VELRETORDisplay.ColorSelectedText);

            velretorB_Insert.SetColors(
                VELRETORDisplay.ColorActiveBack,   //Color Active
                VELRETORDisplay.ColorActiveText,
                VELRETORDisplay.ColorActiveBorder,
                VELRETORDisplay.ColorSelectedText);

            velretorB_Delete.SetColors(
                VELRETORDisplay.ColorActiveBack,   //Color Active
                VELRETORDisplay.ColorActiveText,
                VELRETORDisplay.ColorActiveBorder,
                VELRETORDisplay.ColorSelectedText);

            velretorB_FileSave.SetColors(
                VELRETORDisplay.ColorActiveBack,   //Color Active
                VELRETORDisplay.ColorActiveText,
                VELRETORDisplay.ColorActiveBorder,
                VELRETORDisplay.ColorSelectedText);

            dataListView1.SetColors(
                VELRETORDisplay.ColorActiveCaptionText,
                VELRETORDisplay.ColorActiveCaption,
                VELRETORDisplay.ColorInactiveBack,
                VELRETORDisplay.ColorActiveText,
                VELRETORDisplay.ColorActiveBack,
                VELRETORDisplay.ColorAlternateBack,
                VELRETORDisplay.ColorActiveForm,
                VELRETORDisplay.ColorActiveCaptionText,
                VELRETORDisplay.ColorActiveCaption,
                VELRETORDisplay.ColorActiveBorder,
                VELRETORDisplay.ColorHeaderBorder,
                VELRETORDisplay.ColorHeaderText,
                VELRETORDisplay.ColorHeaderBack,
                VELRETORDisplay.ColorAltHeaderBack);

            this.ResumeLayout();
        }
        /// <summary>
        /// Wheel input goes to the table's scrolling first, then to the base form's handling.
        /// </summary>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            if (dataListView1 != null)
            {
                this.dataListView1.ScrollWheel(Clicks, Delta);
            }
            base.MouseWheelEvent(e, Clicks, Delta);
        }
        /// <summary>
        /// Empties the entry list, disposes the reused edit dialog and drops the references before
        /// the base teardown.
        /// </summary>
        protected override void DisposeAll()
        {
            if (data != null) data.Clear();
            if (editDial != null)
            {
                editDial.Dispose();
            }
            editDial = null;
            par = null;
            base.DisposeAll();
        }


        /// <summary>
        /// Stores the parameter and state, shows the parameter name as caption, loads the entries
        /// and fills both count boxes before building the table.
        /// </summary>
        public void SetData(tSoEParam _par, tALStatus _slState)
        {
            par = _par;
            slState = _slState;
            captionBar.Text = (par.Name);
            data = _par.GetData();
            numTextBox_Len.Text = data.Count.ToString();
            numTextBox_Max.Text = _par.ValueListMaxLen.ToString();
            fillList();
        }
        /// <summary>
        /// Builds the fixed two-column layout: column 0 "Num" is 50 wide, column 1 "Data" is 100
        /// wide, both centred text boxes, with row headers and caption hidden.
        /// </summary>
        private void dataLColoumn()
        {
            dataListView1.RowHeadersVisible = false;
            dataListView1.AutoScroll = true;
            dataListView1.CaptionVisible = false;
            for (int i = 0; i < 2; i++)
            {
                dataListView1.Columns.Add(new DataListView.DataColumnItem());
                dataListView1.Columns[i].CellType = CellType.TextBox;
                dataListView1.Columns[i].TextAlign = TextAlignH.Center;
                if (i == 0)
                {
                    dataListView1.Columns[i].Text = "Num";
                    dataListView1.Columns[i].Width = 50;
                }
                if (i == 1)
                {
                    dataListView1.Columns[i].Text = "Data";
                    dataListView1.Columns[i].Width = 100;
                }
            }
            this.dataListView1.InvalidateColumn();
        }
        /// <summary>
        /// Rebuilds the whole table from data and refreshes the length box; with data ["a","b"] the
        /// rows read "[1] a" and "[2] b".
        /// </summary>
        private void fillList()
        {
            dataListView1.Items.Clear();
            for (int i = 0; i < data.Count; i++)
            {
                this.dataListView1.Items.Add(new DataListViewItem());
                // Empty sub-items must exist for every column before indexes 0 and 1 are written,
                // which relies on the two columns from dataLColoumn.
                for (int k = 0; k < dataListView1.Columns.Count; k++)
                {
                    this.dataListView1.Items[i].SubItems.Add("");
                }
                this.dataListView1.Items[i].SubItems[0].Text = "[" + (i + 1).ToString() + "]";
                this.dataListView1.Items[i].SubItems[1].Text = data[i];
            }
            numTextBox_Len.Text = data.Count.ToString();
            this.dataListView1.InvalidateScrollbar(true);

        }

        private void velretorB_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The dialog closes with OK only if SetValue accepts the list; otherwise an error is shown
        /// and the form stays open with the edits intact.
        /// </summary>
        private void velretorB_Save_Click(object sender, EventArgs e)
        {
            if (par.SetValue(data))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                VELRETORMessageBox.Show(this, ZentaDex_Resource.ECAT_SoEParSetErr);
            }
        }

        /// <summary>
        /// Pre-fills the edit dialog with the current row's text and, on OK, writes the result into
        /// both the table cell and data at the same index, without rebuilding the table. Any
        /// exception thrown in here is reported as a generic list error.
        /// </summary>
        private void velretorB_Edit_Click(object sender, EventArgs e)
        {
            try
            {
                if ((editDial == null) || (editDial.DisposedForm))
                {
                    editDial = new EcatSoEEditDialog();
                }
                editDial.SetData(par, this.dataListView1.Items[this.dataListView1.CurrentRowIndex].SubItems[1].Text);
                if (editDial.ShowDialog() == DialogResult.OK)
                {
                    this.dataListView1.Items[this.dataListView1.CurrentRowIndex].SubItems[1].Text = editDial.GetString();
                    data[this.dataListView1.CurrentRowIndex] = editDial.GetString();
                }
            }
            catch
            {
                VELRETORMessageBox.Show(null, "List modification error!", VELRETORText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// The confirmation defaults to the second button, No. After removal, Add and Insert are
        /// re-enabled once the count is below the maximum: with a maximum of 4 and 4 entries,
        /// deleting one leaves 3 &lt; 4, so both become enabled. The table is then rebuilt, which
        /// renumbers the rows.
        /// </summary>
        private void velretorB_Delete_Click(object sender, EventArgs e)
        {
            if (VELRETORMessageBox.Show(this, ZentaDex_Resource.ECAT_SLDel + this.dataListView1.Items[this.dataListView1.CurrentRowIndex].SubItems[1].Text, ZentaDex_Resource.DEL, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question,VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
            {
                data.RemoveAt(this.dataListView1.CurrentRowIndex);
                this.velretorB_Add.Enabled = data.Count < par.ValueListMaxLen;
                this.velretorB_Insert.Enabled = data.Count < par.ValueListMaxLen;
                velretorB_Insert.Invalidate();
                velretorB_Add.Invalidate();
                fillList();
            }
        }

        /// <summary>
        /// The new entry goes in at the current row index, pushing that row down: with [A,B,C] and
        /// row 1 current, inserting X gives [A,X,B,C]. The dialog starts from the current row's
        /// text.
        /// </summary>
        private void velretorB_Insert_Click(object sender, EventArgs e)
        {
            try
            {
                if ((editDial == null) || (editDial.DisposedForm))
                {
                    editDial = new EcatSoEEditDialog();
                }
                editDial.SetData(par, this.dataListView1.Items[this.dataListView1.CurrentRowIndex].SubItems[1].Text);
                if (editDial.ShowDialog() == DialogResult.OK)
                {
                    data.Insert(this.dataListView1.CurrentRowIndex, editDial.GetString());
                    // Insert and Add are re-enabled only while there is room left; reaching the
                    // maximum disables both.
                    this.velretorB_Add.Enabled = data.Count < par.ValueListMaxLen;
                    this.velretorB_Insert.Enabled = data.Count < par.ValueListMaxLen;
                    velretorB_Insert.Invalidate();
                    velretorB_Add.Invalidate();
                    fillList();
                }
            }
            catch
            {
                VELRETORMessageBox.Show(null, "List modification error!", VELRETORText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Appends to the end of the list. Unlike Insert and Edit, it checks for a current row and
        /// starts the edit dialog empty when there is none.
        /// </summary>
        private void velretorB_Add_Click(object sender, EventArgs e)
        {
            try
            {
                if ((editDial == null) || (editDial.DisposedForm))
                {
                    editDial = new EcatSoEEditDialog();
                }
                if (this.dataListView1.CurrentRowIndex >= 0)
                {
                    editDial.SetData(par, this.dataListView1.Items[this.dataListView1.CurrentRowIndex].SubItems[1].Text);
                }
                else
                {
                    editDial.SetData(par, "");
                }
                if (editDial.ShowDialog() == DialogResult.OK)
                {
                    data.Add(editDial.GetString());
                    this.velretorB_Add.Enabled = data.Count < par.ValueListMaxLen;
                    this.velretorB_Insert.Enabled = data.Count < par.ValueListMaxLen;
                    velretorB_Insert.Invalidate();
                    velretorB_Add.Invalidate();
                    fillList();
                }
            }
            catch
            {
                VELRETORMessageBox.Show(null, "List modification error!", VELRETORText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Centres the form. Delete, Edit and Insert stay disabled until a row becomes current. Add
        /// also needs room below ValueListMaxLen, and both Add and Save need the parameter to be
        /// writable in the present state.
        /// </summary>
        private void EcatSoEListDialog_Load(object sender, EventArgs e)
        {
            this.Location = VELRETORDisplay.Center(this);
            velretorB_Delete.Enabled = false;
            velretorB_Edit.Enabled = false;
            velretorB_Insert.Enabled = false;
            velretorB_Add.Enabled = Writable && data.Count < par.ValueListMaxLen;
            velretorB_Save.Enabled = Writable;

        }

        /// <summary>The parameter may be written in the slave's present state.</summary>
        private bool Writable
        {
            get
            {
                // Each state is tested by masking slState with that state's bits. Any one matching
                // state whose write-protect flag is false is enough: if slState contains the PreOp
                // bits and WrPrPOp is false, the result is true whatever the SafeOp and Op flags
                // say.
                return (((tALStatus.PreOp & slState) == tALStatus.PreOp) && (par.Attr.WrPrPOp == false))
                    || (((tALStatus.SafeOp & slState) == tALStatus.SafeOp) && (par.Attr.WrPrSOp == false))
                    || (((tALStatus.Op & slState) == tALStatus.Op) && (par.Attr.WrPrOp == false));
            }
        }

        /// <summary>
        /// When writable and a row is current, Delete and Edit are enabled and Insert is enabled
        /// only below the maximum. When writable with no current row, the states are left as they
        /// were. When not writable, all of them, Save included, are disabled. The buttons are
        /// invalidated so the change is repainted.
        /// </summary>
        private void dataListView1_CurrentCellChanged(object sender, EventArgs e)
        {
            if (Writable)
            {
                if (dataListView1.CurrentRowIndex >= 0)
                {
                    velretorB_Delete.Enabled = true;
                    velretorB_Edit.Enabled = true;
                    velretorB_Insert.Enabled = data.Count < par.ValueListMaxLen;
                }
            }
            else
            {
                velretorB_Delete.Enabled = false;
                velretorB_Edit.Enabled = false;
                velretorB_Insert.Enabled = false;
                velretorB_Save.Enabled = false;
            }
            velretorB_Delete.Invalidate();
            velretorB_Edit.Invalidate();
            velretorB_Insert.Invalidate();
        }

        /// <summary>
        /// Writes each entry as one text line to the chosen file. An empty or missing list gives an
        /// error message instead of a file dialog, and cancelling the dialog disposes it and
        /// returns silently. Exceptions, such as failures while writing, are shown with their
        /// message.
        /// </summary>
        private void velretorB_FileSave_Click(object sender, EventArgs e)
        {
            try
            {
                if ((data != null) && (data.Count > 0))
                {

                    FileDialogSaveNew saveDialog = new FileDialogSaveNew(this);

                    saveDialog.Filter = CommonText.TextFilesFilterTxt;
                    saveDialog.InitialDirectory = "";
                    saveDialog.FileName = "";
                    if (saveDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            if (saveDialog.FileName != "")
                            {
                                // The using block closes the writer even if a write throws, and
                                // the inner finally disposes the file dialog on that path as well.
                                using (System.IO.StreamWriter file = new System.IO.StreamWriter(saveDialog.FileName))
                                {
                                    foreach (string _line in data) file.WriteLine(_line);
                                };
                            }
                        }
                        finally
                        {
                            saveDialog.Dispose();
                        }
                    }
                    else
                    {
                        saveDialog.Dispose();
                        return;
                    }
                    TELMEDOR.VELRETORMessageBox.Show(this, "Data saved!");
                }
                else
                {
                    TELMEDOR.VELRETORMessageBox.Show(this, "Error! No data to save!");
                }
            }
            catch (Exception exc)
            {
                VELRETORMessageBox.Show(this, "Error during data saving:\n" + exc.Message);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-held components only on an explicit dispose, then lets the base
            // form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EcatSoEListDialog));
            this.dataListView1 = new TelmeDor.DataListView();
            this.velretorB_Cancel = new TelmeDor.VELRETORButton();
            this.velretorB_Save = new TelmeDor.VELRETORButton();
            this.velretorB_Edit = new TelmeDor.VELRETORButton();
            this.velretorB_Delete = new TelmeDor.VELRETORButton();
            this.velretorB_Insert = new TelmeDor.VELRETORButton();
            this.velretorB_Add = new TelmeDor.VELRETORButton();
            this.label1 = new System.Windows.Forms.Label();
            this.numTextBox_Len = new TelmeDor.NumericTextBox();
            this.numTextBox_Max = new TelmeDor.NumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.velretorB_FileSave = new TelmeDor.VELRETORButton();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.velretorB_FileSave);
            this.ClientPanel.Controls.Add(this.numTextBox_Max);
            this.ClientPanel.Controls.Add(this.label2);
            this.ClientPanel.Controls.Add(this.numTextBox_Len);
            this.ClientPanel.Controls.Add(this.label1);
            this.ClientPanel.Controls.Add(this.velretorB_Add);
            this.ClientPanel.Controls.Add(this.velretorB_Insert);
            this.ClientPanel.Controls.Add(this.velretorB_Delete);
            this.ClientPanel.Controls.Add(this.velretorB_Edit);
            this.ClientPanel.Controls.Add(this.velretorB_Save);
            this.ClientPanel.Controls.Add(this.velretorB_Cancel);
            this.ClientPanel.Controls.Add(this.dataListView1);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // dataListView1
            // 
            resources.ApplyResources(this.dataListView1, "dataListView1");
            this.dataListView1.BackColor = System.Drawing.SystemColors.Window;
            this.dataListView1.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListView1.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListView1.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListView1.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListView1.CaptionText = "";
            this.dataListView1.CaptionTextUnit = "";
            this.dataListView1.CaptionVisible = true;
            this.dataListView1.CurrentRowIndex = -1;
            this.dataListView1.DataSource = null;
            this.dataListView1.DataSourceIDIndexToFixText = ((ushort)(0));
            this.dataListView1.EnableRowGoto = false;
            this.dataListView1.EnterToNext = true;
            this.dataListView1.Name = "dataListView1";
            this.dataListView1.ReadOnly = true;
            this.dataListView1.RowGotoText = "";
            this.dataListView1.RowHeadersCommon = 0;
            this.dataListView1.RowHeadersText = "";
            this.dataListView1.RowHeadersTextMax = "";
            this.dataListView1.RowHeadersVisible = true;
            this.dataListView1.SearchNextNoLabel = false;
            this.dataListView1.SelectFullRow = true;
            this.dataListView1.CurrentCellChanged += new System.EventHandler(this.dataListView1_CurrentCellChanged);
            // 
            // velretorB_Cancel
            // 
            resources.ApplyResources(this.velretorB_Cancel, "velretorB_Cancel");
            this.velretorB_Cancel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_Cancel.BorderRounded = true;
            this.velretorB_Cancel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.velretorB_Cancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorB_Cancel.CaptureFocus = true;
            this.velretorB_Cancel.EnableBeepByDown = false;
            this.velretorB_Cancel.EnableStay = false;
            this.velretorB_Cancel.GlyphImage = null;
            this.velretorB_Cancel.ImageChangeClick = true;
            this.velretorB_Cancel.ImageChecked = false;
            this.velretorB_Cancel.ImageFromTwoBitmap = false;
            this.velretorB_Cancel.ImageMiddle = false;
            this.velretorB_Cancel.ImageNextText = false;
            this.velretorB_Cancel.ImageTransparent = false;
            this.velretorB_Cancel.ImageZoomFit = false;
            this.velretorB_Cancel.Inactiv = false;
            this.velretorB_Cancel.InactivVisible = false;
            this.velretorB_Cancel.Multiline = false;
            this.velretorB_Cancel.Name = "velretorB_Cancel";
            this.velretorB_Cancel.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_Cancel.VisibleFocus = true;
            this.velretorB_Cancel.Click += new System.EventHandler(this.velretorB_Cancel_Click);
            // 
            // velretorB_Save
            // 
            resources.ApplyResources(this.velretorB_Save, "velretorB_Save");
            this.velretorB_Save.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_Save.BorderRounded = true;
            this.velretorB_Save.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.velretorB_Save.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorB_Save.CaptureFocus = true;
            this.velretorB_Save.EnableBeepByDown = false;
            this.velretorB_Save.EnableStay = false;
            this.velretorB_Save.GlyphImage = null;
            this.velretorB_Save.ImageChangeClick = true;
            this.velretorB_Save.ImageChecked = false;
            this.velretorB_Save.ImageFromTwoBitmap = false;
            this.velretorB_Save.ImageMiddle = false;
            this.velretorB_Save.ImageNextText = false;
            this.velretorB_Save.ImageTransparent = false;
            this.velretorB_Save.ImageZoomFit = false;
            this.velretorB_Save.Inactiv = false;
            this.velretorB_Save.InactivVisible = false;
            this.velretorB_Save.Multiline = false;
            this.velretorB_Save.Name = "velretorB_Save";
            this.velretorB_Save.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_Save.VisibleFocus = true;
            this.velretorB_Save.Click += new System.EventHandler(this.velretorB_Save_Click);
            // 
            // velretorB_Edit
            // 
            resources.ApplyResources(this.velretorB_Edit, "velretorB_Edit");
            this.velretorB_Edit.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_Edit.BorderRounded = true;
            this.velretorB_Edit.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.velretorB_Edit.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorB_Edit.CaptureFocus = true;
            this.velretorB_Edit.EnableBeepByDown = false;
            this.velretorB_Edit.EnableStay = false;
            this.velretorB_Edit.GlyphImage = null;
            this.velretorB_Edit.ImageChangeClick = true;
            this.velretorB_Edit.ImageChecked = false;
            this.velretorB_Edit.ImageFromTwoBitmap = false;
            this.velretorB_Edit.ImageMiddle = false;
            this.velretorB_Edit.ImageNextText = false;
            this.velretorB_Edit.ImageTransparent = false;
            this.velretorB_Edit.ImageZoomFit = false;
            this.velretorB_Edit.Inactiv = false;
            this.velretorB_Edit.InactivVisible = false;
            this.velretorB_Edit.Multiline = false;
            this.velretorB_Edit.Name = "velretorB_Edit";
            this.velretorB_Edit.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_Edit.VisibleFocus = true;
            this.velretorB_Edit.Click += new System.EventHandler(this.velretorB_Edit_Click);
            // 
            // velretorB_Delete
            // 
            resources.ApplyResources(this.velretorB_Delete, "velretorB_Delete");
            this.velretorB_Delete.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_Delete.BorderRounded = true;
            this.velretorB_Delete.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.velretorB_Delete.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorB_Delete.CaptureFocus = true;
            this.velretorB_Delete.EnableBeepByDown = false;
            this.velretorB_Delete.EnableStay = false;
            this.velretorB_Delete.GlyphImage = null;
            this.velretorB_Delete.ImageChangeClick = true;
            this.velretorB_Delete.ImageChecked = false;
            this.velretorB_Delete.ImageFromTwoBitmap = false;
            this.velretorB_Delete.ImageMiddle = false;
            this.velretorB_Delete.ImageNextText = false;
            this.velretorB_Delete.ImageTransparent = false;
            this.velretorB_Delete.ImageZoomFit = false;
            this.velretorB_Delete.Inactiv = false;
            this.velretorB_Delete.InactivVisible = false;
            this.velretorB_Delete.Multiline = false;
            this.velretorB_Delete.Name = "velretorB_Delete";
            this.velretorB_Delete.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_Delete.VisibleFocus = true;
            this.velretorB_Delete.Click += new System.EventHandler(this.velretorB_Delete_Click);
            // 
            // velretorB_Insert
            // 
            resources.ApplyResources(this.velretorB_Insert, "velretorB_Insert");
            this.velretorB_Insert.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_Insert.BorderRounded = true;
            this.velretorB_Insert.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.velretorB_Insert.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorB_Insert.CaptureFocus = true;
            this.velretorB_Insert.EnableBeepByDown = false;
            this.velretorB_Insert.EnableStay = false;
            this.velretorB_Insert.GlyphImage = null;
            this.velretorB_Insert.ImageChangeClick = true;
            this.velretorB_Insert.ImageChecked = false;
            this.velretorB_Insert.ImageFromTwoBitmap = false;
            this.velretorB_Insert.ImageMiddle = false;
            this.velretorB_Insert.ImageNextText = false;
            this.velretorB_Insert.ImageTransparent = false;
            this.velretorB_Insert.ImageZoomFit = false;
            this.velretorB_Insert.Inactiv = false;
            this.velretorB_Insert.InactivVisible = false;
            this.velretorB_Insert.Multiline = false;
            this.velretorB_Insert.Name = "velretorB_Insert";
            this.velretorB_Insert.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_Insert.VisibleFocus = true;
            this.velretorB_Insert.Click += new System.EventHandler(this.velretorB_Insert_Click);
            // 
            // velretorB_Add
            // 
            resources.ApplyResources(this.velretorB_Add, "velretorB_Add");
            this.velretorB_Add.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_Add.BorderRounded = true;
            this.velretorB_Add.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.velretorB_Add.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorB_Add.CaptureFocus = true;
            this.velretorB_Add.EnableBeepByDown = false;
            this.velretorB_Add.EnableStay = false;
            this.velretorB_Add.GlyphImage = null;
            this.velretorB_Add.ImageChangeClick = true;
            this.velretorB_Add.ImageChecked = false;
            this.velretorB_Add.ImageFromTwoBitmap = false;
            this.velretorB_Add.ImageMiddle = false;
            this.velretorB_Add.ImageNextText = false;
            this.velretorB_Add.ImageTransparent = false;
            this.velretorB_Add.ImageZoomFit = false;
            this.velretorB_Add.Inactiv = false;
            this.velretorB_Add.InactivVisible = false;
            this.velretorB_Add.Multiline = false;
            this.velretorB_Add.Name = "velretorB_Add";
            this.velretorB_Add.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_Add.VisibleFocus = true;
            this.velretorB_Add.Click += new System.EventHandler(this.velretorB_Add_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // numTextBox_Len
            // 
            this.numTextBox_Len.AllEnabled = false;
            resources.ApplyResources(this.numTextBox_Len, "numTextBox_Len");
            this.numTextBox_Len.AutoBackColor = false;
            this.numTextBox_Len.LimitValEnable = false;
            this.numTextBox_Len.MaxVal = 0;
            this.numTextBox_Len.MinVal = 0;
            this.numTextBox_Len.Name = "numTextBox_Len";
            this.numTextBox_Len.VisibleDecimal = true;
            this.numTextBox_Len.VisibleHashMark = false;
            this.numTextBox_Len.VisibleIncrement = false;
            this.numTextBox_Len.VisibleNegative = true;
            // 
            // numTextBox_Max
            // 
            this.numTextBox_Max.AllEnabled = false;
            resources.ApplyResources(this.numTextBox_Max, "numTextBox_Max");
            this.numTextBox_Max.AutoBackColor = false;
            this.numTextBox_Max.LimitValEnable = false;
            this.numTextBox_Max.MaxVal = 0;
            this.numTextBox_Max.MinVal = 0;
            this.numTextBox_Max.Name = "numTextBox_Max";
            this.numTextBox_Max.VisibleDecimal = true;
            this.numTextBox_Max.VisibleHashMark = false;
            this.numTextBox_Max.VisibleIncrement = false;
            this.numTextBox_Max.VisibleNegative = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // velretorB_FileSave
            // 
            resources.ApplyResources(this.velretorB_FileSave, "velretorB_FileSave");
            this.velretorB_FileSave.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_FileSave.BorderRounded = true;
            this.velretorB_FileSave.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.velretorB_FileSave.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorB_FileSave.CaptureFocus = true;
            this.velretorB_FileSave.EnableBeepByDown = false;
            this.velretorB_FileSave.EnableStay = false;
            this.velretorB_FileSave.GlyphImage = null;
            this.velretorB_FileSave.ImageChangeClick = true;
            this.velretorB_FileSave.ImageChecked = false;
            this.velretorB_FileSave.ImageFromTwoBitmap = false;
            this.velretorB_FileSave.ImageMiddle = false;
            this.velretorB_FileSave.ImageNextText = false;
            this.velretorB_FileSave.ImageTransparent = false;
            this.velretorB_FileSave.ImageZoomFit = false;
            this.velretorB_FileSave.Inactiv = false;
            this.velretorB_FileSave.InactivVisible = false;
            this.velretorB_FileSave.Multiline = false;
            this.velretorB_FileSave.Name = "velretorB_FileSave";
            this.velretorB_FileSave.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_FileSave.VisibleFocus = true;
            this.velretorB_FileSave.Click += new System.EventHandler(this.velretorB_FileSave_Click);
            // 
            // EcatSoEListDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSizeMain = new System.Drawing.Size(305, 348);
            this.CloseReally = true;
            this.Name = "EcatSoEListDialog";
            this.Load += new System.EventHandler(this.EcatSoEListDialog_Load);
            this.ClientPanel.ResumeLayout(false);
            this.ClientPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
