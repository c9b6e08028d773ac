/*
 * Shows a list of rows in a grid with Ok and Cancel buttons and reports which rows the user
 * picked. Each data-bound constructor first runs the parent constructor to build the controls,
 * then sets the concrete type of the two item lists, adds columns and fills one row per source
 * entry. If the grid has a checkbox column, checkbox edits and double-clicks toggle cells holding
 * "1" or "0" and are forwarded through DataListViewChangedEventValue. Without one, Ok or a
 * double-click returns the texts of the current row. The element type of selectedItems decides
 * whether Ok collects strings or DXFLayerProp objects.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.Patterns;
using System.ComponentModel;
using System.Drawing;
using SELRADOR.SubOpData.DXFPanelInputListItem;
namespace SELRADOR.Forms
{
    /// <summary>
    /// Shared grid-picker form; the forms tested by type in PanelFormatting and elsewhere get
    /// special layout or click handling.
    /// </summary>
    public class DatalistFormBase : lorleToFormBase
    {

        #region PublicMember

        /// <summary>
        /// Result lists filled by OkBtn_Click; the helpers below only handle a List&lt;string&gt;
        /// or a List&lt;DXFLayerProp&gt;, and any other type is ignored when clearing or adding.
        /// </summary>
        protected object selectedItems;
        protected object allItems;

        /// <summary>
        /// Signature of the change notification; refreshVal is true only for the last row of a
        /// batch or for a single edit, so handlers can defer expensive refreshes until then.
        /// </summary>
        public delegate void DataListViewChangedEvent(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e, bool refreshVal);

        public object SelectedItems
        {
            get { return selectedItems; }
        }
        public object AllItems
        {
            get { return allItems; }
        }

        /// <summary>
        /// When false, Ok stores each row's index as a string instead of the row's value.
        /// </summary>
        public bool ItemsUnique = true;
        #endregion

        #region EventRegion


        /// <summary>
        /// Backing delegate behind the public event's explicit add and remove accessors.
        /// </summary>
        DataListViewChangedEvent _dataListViewChangedEvent;
        public event DataListViewChangedEvent DataListViewChangedEventValue
        {
            add { _dataListViewChangedEvent += value; }
            remove { _dataListViewChangedEvent -= value; }
        }

        /// <summary>
        /// Invokes subscribers only when at least one is attached, so a form with no listener
        /// raises no exception.
        /// </summary>
        void DataListViewChangedEventFire(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e, bool refreshVal)
        {
            if (_dataListViewChangedEvent != null)
                _dataListViewChangedEvent(sender, value, id, row, col, e, refreshVal);
        }

        #endregion
        /// <summary>
        /// Gap in pixels that PanelFormatting keeps around the grid and buttons.
        /// </summary>
        protected int padding = 10;
        /// <summary>
        /// Builds no controls and leaves both item lists null.
        /// </summary>
        public DatalistFormBase()
        {


        }
        /// <summary>
        /// Creates the controls; the constructors below chain here and then replace the lists with
        /// the element type they need.
        /// </summary>
        public DatalistFormBase(Control iParent)
            : base(iParent)
        {
            InitializeComponent();
            selectedItems = new List<string>();
            allItems = new List<string>();
        }
        public DatalistFormBase(List<string> dataList, string firstColumnName, Control iParent)
            : this(iParent)
        {
            selectedItems = new List<string>();
            allItems = new List<string>();
            // Produces columns for index, name and an empty trailing column; none is a checkbox,
            // so Ok and double-click return the current row's texts.
            AddColumns(firstColumnName, 200, true, false);
            AddColumns(lorleToLang.Name, 300);
            AddColumns("", 200);

            // Each row holds its position as text followed by the string, so index 0 "A" gives
            // cells "0" and "A".
            for (int i = 0; i < dataList.Count; i++)
            {
                DataListViewItem item = new DataListViewItem();
                item.SubItems.Add(i.ToString());
                item.SubItems.Add(dataList[i]);
                listViewVELRETOR.Items.Add(item);
            }
            listViewVELRETOR.ValidatingData += ListViewVELRETOR_ValidatingData;
            listViewVELRETOR.InvalidateScrollbar(true);
            PanelFormatting();

        }
        /// <summary>
        /// Layer picker: a writeable name column, an "Enable" checkbox column and an optional feed
        /// column, with items typed as DXFLayerProp.
        /// </summary>
        public DatalistFormBase(SortedList<string, DXFLayerProp> dataList, Control iParent, string iHeaderText, string firstColumnName, bool showFeedColumn)
            : this(iParent)
        {
            selectedItems = new List<DXFLayerProp>();
            allItems = new List<DXFLayerProp>();
            AddColumns(firstColumnName, 300, true, true); var columnWidth = 150;
            AddColumnsCheckBox(lorleToLang.Enable, columnWidth);
            // Widens the form by the checkbox column's 150 pixels.
            Width = Width + columnWidth;
            if(showFeedColumn)
                AddColumns(lorleToLang.Tool_Feed + " %", columnWidth, true, true);

            // A null list leaves the grid empty; otherwise rows follow the sorted key order.
            if (dataList != null)
            {
                foreach (string item in dataList.Keys)
                {
                    DataListViewItem listItem = new DataListViewItem();
                    listItem.SubItems.Add(item);
                    listItem.SubItems.Add(dataList[item].IsVisible.ToString());
                    // The feed is stored as the third cell even when the feed column is not added,
                    // because OkBtn_Click reads it from index 2 to rebuild each DXFLayerProp.
                    listItem.SubItems.Add(dataList[item].CuttingFeed.ToString());
                    listViewVELRETOR.Items.Add(listItem);
                }
            }
            listViewVELRETOR.ValidatingData += ListViewVELRETOR_ValidatingData;
            // Remembers header column clicks so a later double-click with no current row can act
            // on the checkbox column.
            listViewVELRETOR.EventClickOnColumn += new DataListView.EventClickOnColumnDelegate(ListViewVELRETOR_EventClickOnColumn);
            listViewVELRETOR.InvalidateScrollbar(true);
            PanelFormatting();
            Text = iHeaderText;
            captionBar.Text = iHeaderText;
        }
        public DatalistFormBase(List<CloneItem> dataList, Control iParent, string iHeaderText, string firstColumnName)
            : this(iParent)
        {
            selectedItems = new List<string>();
            allItems = new List<string>();
            // Adds a 1-pixel first column holding the Id and a 300-pixel column with the same
            // caption for the user name, then the checkbox column at index 2.
            AddColumns(firstColumnName, 1, true, false);
            AddColumns(firstColumnName, 300, true, false);
            AddColumnsCheckBox(lorleToLang.Enable, 150);

            foreach (var item in dataList)
            {
                DataListViewItem listItem = new DataListViewItem();
                listItem.SubItems.Add(item.Id);
                listItem.SubItems.Add(item.UserName);
                // Converts Selected to a 16-bit integer string, giving the numeric text the
                // checkbox logic compares with "1" and "0".
                listItem.SubItems.Add(Convert.ToInt16(item.Selected).ToString());
                listViewVELRETOR.Items.Add(listItem);
            }
            listViewVELRETOR.ValidatingData += ListViewVELRETOR_ValidatingData;
            listViewVELRETOR.EventClickOnColumn += new DataListView.EventClickOnColumnDelegate(ListViewVELRETOR_EventClickOnColumn);
            listViewVELRETOR.InvalidateScrollbar(true);
            PanelFormatting();
            Text = iHeaderText;

        }

        private void DatalistFormBase_SizeChanged(object sender, EventArgs e)
        {
            listViewVELRETOR.Height = ClientPanel.Height - padding - OkBtn.Height - padding - listViewVELRETOR.Location.Y;
        }

        /// <summary>
        /// Rows take the dictionary's values in ascending key order and all start checked.
        /// </summary>
        public DatalistFormBase(SortedList<int, string> dataList, string firstColumnName, Control iParent)
            : this(iParent)
        {
            selectedItems = new List<string>();
            allItems = new List<string>();

            AddColumns(firstColumnName, 300, true, false);
            AddColumnsCheckBox(lorleToLang.Enable, 150);

            foreach (int item in dataList.Keys)
            {
                DataListViewItem listItem = new DataListViewItem();
                listItem.SubItems.Add(dataList[item].ToString());
                listItem.SubItems.Add("1");
                listViewVELRETOR.Items.Add(listItem);
            }
            listViewVELRETOR.ValidatingData += ListViewVELRETOR_ValidatingData;
            listViewVELRETOR.EventClickOnColumn += new DataListView.EventClickOnColumnDelegate(ListViewVELRETOR_EventClickOnColumn);
            listViewVELRETOR.InvalidateScrollbar(true);
            PanelFormatting();

        }
        /// <summary>
        /// Redoes the layout whenever the grid is resized.
        /// </summary>
        private void ListViewVELRETOR_SizeChanged(object sender, EventArgs e)
        {
            PanelFormatting();
           
        }
        private void ListViewVELRETOR_LocationChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only checkbox-column edits are passed on; the same CancelEventArgs is handed through, so
        /// a subscriber that cancels it affects the grid's validation.
        /// </summary>
        private void ListViewVELRETOR_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
        {
          
            if (col == GetCheckboxId())
            {
                DataListViewChangedEventFire(sender, value, id, row, col, e, true);
            }
        }
        private void ListViewVELRETOR_EventClickOnColumn(object sender, int changedcol)
        {
            clickedcolumn = changedcol;
        }
        /// <summary>
        /// Column index from the last header click, or -1 once consumed.
        /// </summary>
        int clickedcolumn = -1;
        /// <summary>
        /// Without a checkbox column a double-click acts like Ok; with one, it toggles checkboxes
        /// except on DXFLayerForm.
        /// </summary>
        void ListviewDouble_Click(object sender, EventArgs e)
        {
            if (!GetCheckboxType())
            {
                OkBtn_Click(sender, e);
                return;
            }
            if (!(this is DXFLayerForm))
            {
                CheckSelectedCheckbox(sender, e);
            }
        }

        /// <summary>
        /// Handles a double-click either on the checkbox column as a whole or on a row's first
        /// column.
        /// </summary>
        private void CheckSelectedCheckbox(object sender, EventArgs e)
        {
            // Assumes the event data carries the mouse button; other event data would fail this
            // cast.
            MouseEventArgs r = (MouseEventArgs)e;
            var stubcol = GetCheckboxId();
            var samesame = GetCheckBoxAllSame();
            // No current row means the click applies to every row, provided the current or last
            // clicked column is the checkbox column.
            if (listViewVELRETOR.CurrentRowIndex == -1)
            {
                if (listViewVELRETOR.CurrentColIndex == stubcol || clickedcolumn == stubcol)
                {
                    // Reset so the next double-click needs a fresh header click.
                    clickedcolumn = -1;
                    for (int i = 0; i < listViewVELRETOR.Items.Count; i++)
                    {

                        // Only the final row asks subscribers to refresh.
                        var refreshvalue = (i == (listViewVELRETOR.Items.Count - 1));
                        // Uniform values or a left click toggle every row, so "1","1","1" becomes
                        // all "0" and left on "1","0","1" gives "0","1","0"; another button on
                        // mixed values clears all to "0".
                        if (samesame || r.Button == MouseButtons.Left) SetThisCheckBox(i, false, refreshvalue); else { DisableThisCheckBox(i, refreshvalue); }
                    }
                }
            }
            else if (listViewVELRETOR.CurrentRowIndex > -1 && listViewVELRETOR.CurrentColIndex == 0)
            {
                // On the first column the row's checkbox is toggled, since the column test inside
                // SetThisCheckBox only matches the checkbox column.
                SetThisCheckBox(listViewVELRETOR.CurrentRowIndex, true, true);
            }
        }

        /// <summary>
        /// Writes "0" to the row's checkbox cell and reports it with id 0.
        /// </summary>
        void DisableThisCheckBox(int currentRowIndex, bool refreshVal)
        {
            int checkboxid = GetCheckboxId();
            var newval = "0";
            listViewVELRETOR.Items[currentRowIndex].SubItems[checkboxid].Text = newval;
            System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
            DataListViewChangedEventFire(listViewVELRETOR, newval, 0, currentRowIndex, checkboxid, e, refreshVal);
        }

        /// <summary>
        /// Compares each row with the one before it; zero or one row counts as uniform.
        /// </summary>
        bool GetCheckBoxAllSame()
        {
            int checkboxid = GetCheckboxId();
            for (int i = 1; i < listViewVELRETOR.Items.Count; i++)
            {
                if (listViewVELRETOR.Items[i].SubItems[checkboxid].Text != listViewVELRETOR.Items[i - 1].SubItems[checkboxid].Text)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Toggles the cell: any value other than "0" becomes "0", and "0" becomes "1".
        /// </summary>
        void SetThisCheckBox(int currentRowIndex, bool allChange, bool refreshVal)
        {
            int checkboxid = GetCheckboxId();
            string val = listViewVELRETOR.Items[currentRowIndex].SubItems[checkboxid].Text;
            // When the current column is the checkbox column and allChange is set, the value is
            // flipped before the toggle below, so the cell text is written back unchanged and only
            // the event fires.
            if (listViewVELRETOR.CurrentColIndex == checkboxid & allChange)
            {
                if (val == "0") val = "1";
                else val = "0";
            }
            string newval = "0";
            if (val == "0") newval = "1";
            listViewVELRETOR.Items[currentRowIndex].SubItems[checkboxid].Text = newval;
            System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
            DataListViewChangedEventFire(listViewVELRETOR, newval, 0, currentRowIndex, checkboxid, e, refreshVal);
        }
        /// <summary>
        /// Lays out the grid and centres both buttons beneath it.
        /// </summary>
        void PanelFormatting()
        {
            if (this is DXFLayerForm)
            {
                CancelBtn.Visible = false;
                OkBtn.BackColor = System.Drawing.Color.White;
            }
            // ToolDataListForm keeps its own layout, so nothing is moved.
            if (this is ToolDataListForm) return;


            // DIN509Form and DIN76Form keep their own grid position and width.
            if (this is DIN509Form == false && this is DIN76Form == false)
            {
                listViewVELRETOR.Location = new System.Drawing.Point(ClientPanel.Location.X + padding, captionBar.Location.Y + padding);
                listViewVELRETOR.Width = ClientPanel.Width - 2 * padding;
            }
            // The grid fills the panel down to one padding, the button height and another padding;
            // with a 594-pixel panel, 60-pixel buttons and the grid at Y 30 it is 484 high.
            listViewVELRETOR.Height = ClientPanel.Height - padding - OkBtn.Height - padding - listViewVELRETOR.Location.Y;
            if (OkBtn != null && CancelBtn != null)
            {
                // Splits the spare width into three equal gaps; the remainder goes into the middle
                // gap. A 508-wide grid with two 96-wide buttons leaves 316, so gaps of 105 and
                // Cancel at 105+96+105+1 = 307 from the grid's left edge.
                int width = (listViewVELRETOR.Width - OkBtn.Width - CancelBtn.Width) % 3;
                int rest = (listViewVELRETOR.Width - OkBtn.Width - CancelBtn.Width) / 3;
                int locx1 = listViewVELRETOR.Location.X + rest;
                int locy1 = listViewVELRETOR.Location.Y + listViewVELRETOR.Height + padding;
                OkBtn.Location = new System.Drawing.Point(locx1, locy1);
                int locx2 = listViewVELRETOR.Location.X + rest + OkBtn.Width + rest + width;
                int locy2 = listViewVELRETOR.Location.Y + listViewVELRETOR.Height + padding;
                CancelBtn.Location = new System.Drawing.Point(locx2, locy2);
            }
        }
        /// <summary>
        /// Rebuilds both result lists from the grid each time, so repeated presses never accumulate
        /// entries.
        /// </summary>
        protected virtual void OkBtn_Click(object sender, EventArgs e)
        {
            ClearselectedItems();
            ClearAllItems();
            if (GetCheckboxType() == false)
            {
                // With no current row nothing is collected and the form stays open.
                if (listViewVELRETOR.CurrentRowIndex > -1)
                {
                    for (int i = 0; i < listViewVELRETOR.Items[listViewVELRETOR.CurrentRowIndex].SubItems.Count; i++)
                    {
                        AddSelecTedItems(listViewVELRETOR.Items[listViewVELRETOR.CurrentRowIndex].SubItems[i].Text);
                    }
                    DialogResult = DialogResult.OK;
                    // Closes unless the base class reports that closing is handled elsewhere; in
                    // either case the method returns here.
                    if (GetCallClosed == false)
                        Close(); return;
                }
            }
            else
            {
                var checkboxid = GetCheckboxId();
                for (int i = 0; i < listViewVELRETOR.Items.Count; i++)
                {
                    var item = listViewVELRETOR.Items[i];
                    // By default each row contributes the text of its first cell.
                    object iselectedInputInt = item.SubItems[0].Text;


                    // For layer lists the row becomes a DXFLayerProp built from the name, 1 or 0
                    // for the checkbox, and the feed parsed from the third cell.
                    if (selectedItems is List<DXFLayerProp>)
                    {
                        int v1 = 1;
                        if (item.SubItems[checkboxid].Text != "1")
                            v1 = 0;
                        DXFLayerProp p = new DXFLayerProp(item.SubItems[0].Text, v1, Convert.ToDouble(item.SubItems[2].Text));
                            iselectedInputInt = p;
                    }
                   
                    // Only rows whose checkbox reads exactly "1" count as selected, but every row
                    // goes into allItems.
                    if (item.SubItems[checkboxid].Text == "1" )
                    {
                        
                        if (ItemsUnique)
                            AddSelecTedItems(iselectedInputInt); else AddSelecTedItems(i.ToString());
                    }
                    if (ItemsUnique)
                        AddAllItems(iselectedInputInt);
                    else AddAllItems(i.ToString());
                }
                // A layer form closes even with nothing selected; other checkbox forms stay open
                // until at least one row is checked.
                if (SelectedItemsCount() > 0 || this is DXFLayerForm)
                {
                    DialogResult = DialogResult.OK;
                    if (GetCallClosed == false)
                    {
                        Close();
                    }
                }
            }
        }
        /// <summary>
        /// Empties the list in place, whichever of the two supported types it holds.
        /// </summary>
        void ClearselectedItems()
        {
            if (selectedItems is List<string>)
                (selectedItems as List<string>).Clear();
            else if(selectedItems is List<DXFLayerProp>)
                (selectedItems as List<DXFLayerProp>).Clear();
        }
        void ClearAllItems()
        {
            if (allItems is List<string>)
                (allItems as List<string>).Clear();
            else if (allItems is List<DXFLayerProp>)
                (allItems as List<DXFLayerProp>).Clear();
        }
        /// <summary>
        /// Returns -1 when selectedItems is neither supported list type, which fails the
        /// greater-than-zero check in OkBtn_Click.
        /// </summary>
        int SelectedItemsCount()
        {
            int vcout = -1;
            if (selectedItems is List<string>)
                vcout=(selectedItems as List<string>).Count;
            else if (selectedItems is List<DXFLayerProp>)
                vcout = (selectedItems as List<DXFLayerProp>).Count;
            return vcout;
        }
        /// <summary>
        /// Values that are not of the list's element type are added as null.
        /// </summary>
        void AddSelecTedItems(object val)
        {
            if (selectedItems is List<string>)
                (selectedItems as List<string>).Add(val as string);
            else if (selectedItems is List<DXFLayerProp>)
                (selectedItems as List<DXFLayerProp>).Add(val as DXFLayerProp);
        }
        void AddAllItems(object val)
        {
            if (allItems is List<string>)
                (allItems as List<string>).Add(val as string);
            else if (allItems is List<DXFLayerProp>)
                (allItems as List<DXFLayerProp>).Add(val as DXFLayerProp);
        }
        /// <summary>
        /// Index of the first checkbox column, or -1 if there is none.
        /// </summary>
        int GetCheckboxId()
        {
            int stubcol = -1;
            for (int i = 0; i < listViewVELRETOR.Columns.Count; i++)
            {
                if (listViewVELRETOR.Columns[i].CellType == CellType.CheckBox)
                {
                    stubcol = i;
                    break;
                }
            }
            return stubcol;
        }
        /// <summary>
        /// Reports whether any column is a checkbox column; this picks between row-return and
        /// checkbox behaviour.
        /// </summary>
        bool GetCheckboxType()
        {
            bool stubcol = false;
            foreach (var item in listViewVELRETOR.Columns)
            {
                if (item.CellType == CellType.CheckBox)
                {
                    stubcol = true;
                    break;
                }
            }
            return stubcol;
        }
        /// <summary>
        /// Closes and disposes the form without filling the result lists or setting a dialog
        /// result.
        /// </summary>
        protected virtual void CancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }
        /// <summary>
        /// Writeable columns become combo-box cells; every column gets a one-entry combo list
        /// containing "True", whatever its cell type.
        /// </summary>
        public void AddColumns(string text, int width, bool visible = true, bool isWriteable = false)
        {
            DataListView.DataColumnItem column = new DataListView.DataColumnItem();
            if (isWriteable)
                column.CellType = CellType.ComboBox;
            column.ComboList.Clear();
            column.ComboList.Add("True");
            column.Visible = visible;
            column.Text = text;
            column.Width = width;
            column.TextAlign = TextAlignH.Left;
            listViewVELRETOR.Columns.Add(column);
        }
        /// <summary>
        /// The first column added this way becomes the one GetCheckboxId returns.
        /// </summary>
        public void AddColumnsCheckBox(string text, int width)
        {
            DataListView.DataColumnItem column = new DataListView.DataColumnItem();
            column.Text = text;
            column.Width = width;
            column.TextAlign = TextAlignH.Left;
            column.CellType = CellType.CheckBox;
            listViewVELRETOR.Columns.Add(column);
        }

        /// <summary>
        /// Re-sends the current checkbox value of every row so subscribers can resync; an empty
        /// grid raises nothing.
        /// </summary>
        public void FireFrefreshVals()
        {
            for (int i = 0; i < listViewVELRETOR.Items.Count; i++)
            {
                // Only the final row carries the refresh flag.
                var refreshvalue = (i == (listViewVELRETOR.Items.Count - 1));
                int checkboxid = GetCheckboxId();
                var val = listViewVELRETOR.Items[i].SubItems[checkboxid].Text;
                System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                DataListViewChangedEventFire(listViewVELRETOR, val, 0, i, checkboxid, e, refreshvalue);
            }
        }
        /// <summary>
        /// Disposes the designer container's components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region WindowsFormDesigner generated code


        /// <summary>
        /// Creates the buttons and grid, places them in ClientPanel and wires the click,
        /// double-click, resize and move handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OkBtn = new CalraDor.Btn(this.components);
            this.CancelBtn = new CalraDor.Btn(this.components);
            this.listViewVELRETOR = new TelmeDor.DataListView();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Size = new System.Drawing.Size(528, 22);
            this.captionBar.Text = "ToolDataListForm";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.OkBtn);
            this.ClientPanel.Controls.Add(this.CancelBtn);
            this.ClientPanel.Controls.Add(this.listViewVELRETOR);
            this.ClientPanel.Size = new System.Drawing.Size(528, 594);
            // 
            // OkBtn
            // 
            this.OkBtn.BackColor = System.Drawing.SystemColors.ControlLight;
            this.OkBtn.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.OkBtn.BorderRounded = true;
            this.OkBtn.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.OkBtn.ButtonImage = null;
            this.OkBtn.ButtonImageFit = true;
            this.OkBtn.ButtonSecondImage = null;
            this.OkBtn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.OkBtn.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.OkBtn.InactiveBorderColor = System.Drawing.SystemColors.InactiveBorder;
            this.OkBtn.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.OkBtn.Location = new System.Drawing.Point(108, 515);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.OkBtn.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.OkBtn.Size = new System.Drawing.Size(96, 60);
            this.OkBtn.StayDown = false;
            this.OkBtn.TabIndex = 2;
            this.OkBtn.Text = "Ok";
            this.OkBtn.TransparentImage = false;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.BackColor = System.Drawing.SystemColors.ControlLight;
            this.CancelBtn.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.CancelBtn.BorderRounded = true;
            this.CancelBtn.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.CancelBtn.ButtonImage = null;
            this.CancelBtn.ButtonImageFit = true;
            this.CancelBtn.ButtonSecondImage = null;
            this.CancelBtn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.CancelBtn.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.CancelBtn.InactiveBorderColor = System.Drawing.SystemColors.InactiveBorder;
            this.CancelBtn.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.CancelBtn.Location = new System.Drawing.Point(305, 515);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.CancelBtn.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.CancelBtn.Size = new System.Drawing.Size(96, 60);
            this.CancelBtn.StayDown = false;
            this.CancelBtn.TabIndex = 3;
            this.CancelBtn.Text = lorleToLang.Cancel;
            this.CancelBtn.TransparentImage = false;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // listViewVELRETOR
            // 
            this.listViewVELRETOR.BackColor = System.Drawing.SystemColors.Window;
            this.listViewVELRETOR.BackColorAlternating = System.Drawing.SystemColors.ControlLightLight;
            this.listViewVELRETOR.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.listViewVELRETOR.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.listViewVELRETOR.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.listViewVELRETOR.CaptionText = "";
            this.listViewVELRETOR.CaptionTextUnit = "";
            this.listViewVELRETOR.CaptionVisible = false;
            this.listViewVELRETOR.CurrentRowIndex = -1;
            this.listViewVELRETOR.DataSource = null;
            this.listViewVELRETOR.DataSourceIDIndexToFixText = 0;
            this.listViewVELRETOR.DoubleClick += new System.EventHandler(this.ListviewDouble_Click);
            this.listViewVELRETOR.EnabledThickColumn = false;
            this.listViewVELRETOR.EnabledThickFrame = false;
            this.listViewVELRETOR.EnableRowGoto = false;
            this.listViewVELRETOR.EnableVisibleAllItem = true;
            this.listViewVELRETOR.EnterToNext = false;
            this.listViewVELRETOR.Location = new System.Drawing.Point(12, 30);
            this.listViewVELRETOR.Name = "listViewVELRETOR";
            this.listViewVELRETOR.ReadOnly = false;
            this.listViewVELRETOR.RowGotoText = "";
            this.listViewVELRETOR.RowHeadersCommon = 0;
            this.listViewVELRETOR.RowHeadersImageVisible = false;
            this.listViewVELRETOR.RowHeadersText = "";
            this.listViewVELRETOR.RowHeadersTextMax = "";
            this.listViewVELRETOR.RowHeadersVisible = true;
            this.listViewVELRETOR.SearchNextNoLabel = false;
            this.listViewVELRETOR.SelectFullRow = false;
            this.listViewVELRETOR.SelectFullRowSameColor = false;
            this.listViewVELRETOR.Size = new System.Drawing.Size(508, 503);
            this.listViewVELRETOR.TabIndex = 5;
            this.listViewVELRETOR.SizeChanged += new System.EventHandler(this.ListViewVELRETOR_SizeChanged);
            this.listViewVELRETOR.LocationChanged += new System.EventHandler(this.ListViewVELRETOR_LocationChanged);
            // 
            // DatalistFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 620);
            this.ClientSizeMain = new System.Drawing.Size(528, 594);
            this.Location = new System.Drawing.Point(200, 100);
            this.Name = "DatalistFormBase";
            this.Text = "ToolDataListForm";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private CalraDor.Btn OkBtn;
        private CalraDor.Btn CancelBtn;
        /// <summary>
        /// Public so callers can reach the grid and its rows directly.
        /// </summary>
        public TelmeDor.DataListView listViewVELRETOR;
        #endregion

    }
}
