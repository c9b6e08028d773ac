/*
 * Fills a data list view with the tool offset rows of the current channel, using lathe columns or
 * mill columns depending on the control type. The constructor builds the list at once only when
 * loadToolsData is true. The two filter buttons flip a tool-type flag and a cartridge flag, and
 * ReloadFilter then clears every row and column and runs GetToolsData again. GetThisTool runs the
 * mill loop on its own with a diameter filter and returns the cell texts of the first listed row.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;
using AlnoTo.Direct.ToolManagement;
using AlnoTo.Parameters;
using CalraDor;
using AlnoTo.Direct.Channel;
using AlnoTo.Channel;
using CynoNex;
using SELRADOR.MachinePostProc;
namespace SELRADOR.Forms
{
    public class ToolDataListForm : DatalistFormBase
    {
        public enum ToolType { Mills, Drills, Knifes, Bores }
        #region App Code
        /// <summary>
        /// Every data column is 60 pixels wide, and the mill name column is four times that, 240
        /// pixels.
        /// </summary>
        private int ColWidth { get { return 60; } }
        private bool allCartrideEnabled = false;
        private bool alltoolTypeEnabled = false;
        /// <summary>
        /// The channel index is read once, when the form is constructed, and every tool query uses
        /// it.
        /// </summary>
        int chInd = SELRADOR.MainCtrls.OperationListData.myChannelIndex;
        /// <summary>
        /// A freshly constructed NumberFormatInfo has invariant defaults, so the mill values are
        /// written with '.' as the decimal separator. The lathe values use plain ToString and
        /// therefore the current culture.
        /// </summary>
        System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
        /// <summary>
        /// Read once from the form's channel. Both tool loops run from 0 to Max inclusive, so Max + 1 rows
        /// are visited and row 0 is never listed.
        /// </summary>
        int Max = CynoNex.COffsetInterface.ToolOffsetOfChannels[SELRADOR.MainCtrls.OperationListData.myChannelIndex];
        private AlnoTo.Direct.Channel.ToolSolid.eToolSolidType defaultToolType;
        /// <summary>
        /// Maps each tool solid type to its image position in the row header image list.
        /// FWoff.GetToolTypeImageAll fills it in GetToolsData.
        /// </summary>
        SortedList<ToolSolid.eToolSolidType, int> ToolImageIndexList = new SortedList<ToolSolid.eToolSolidType, int>();
        private bool VisibleToolIcon = true;
        #endregion

        private System.ComponentModel.IContainer components;
        private CalraDor.Btn FilterBtn;
        private CalraDor.Btn FilterCartridgeBtn;
        
        public ToolDataListForm(Control iParent, ToolSolid.eToolSolidType iDefaultToolType, bool loadToolsData)
            : base(iParent)
        {
            InitializeComponent();
            SetParent(iParent);
            SetMultiChannel = false;
            defaultToolType = iDefaultToolType;
            // With loadToolsData false the list stays empty, and GetThisTool can fill it later.
            if (loadToolsData)
                GetToolsData(defaultToolType);
        }

        private void GetToolsData(ToolSolid.eToolSolidType defaultToolType)
        {
            try
            {
                // The filter button shows the image of the type being listed. When every type is
                // listed, that is the image for NotDefined.
                FilterBtn.BackgroundImage = GetToolTypeImage(defaultToolType);
                this.listViewVELRETOR.SelectFullRow = true;
                this.CaptureText = lorleToLang.Tool_Magazine;
                listViewVELRETOR.RowHeadersImageVisible = VisibleToolIcon;
                if (VisibleToolIcon)
                {
                    Image[] imgs = null;
                    if (FWoff.GetToolTypeImageAll(ref imgs, ref ToolImageIndexList))
                        listViewVELRETOR.RowHeadersImageList = imgs;
                }

                // The columns are added in a fixed order (Type, T, Name, then the lathe or mill
                // columns), and each row's sub-items are added in the same order. Changing one
                // list means changing the other.
                AddColumns(lorleToLang.Type, ColWidth, true, false);
                // The T column is hidden only when the row headers already carry text and the tool
                // icons are shown.
                if (listViewVELRETOR.RowHeadersTextMax.Length == 0)
                    AddColumns("T", ColWidth, true, false);
                else
                    AddColumns("T", ColWidth, !VisibleToolIcon, false);                        
                AddColumns(lorleToLang.Name, ColWidth * 4, true, false);
                // Both loaders receive -1 or no diameter filter, so every tool of the chosen type
                // is listed.
                if (MainCtrls.OperationListData.GetControlType() == Params.FormTypeEnum.Lathe)
                    GetLatheTools(chInd, defaultToolType); //all
                else
                    GetMillTools(chInd, defaultToolType, -1); //all
            }
            catch (Exception ex)
            {
                // Any failure while loading is reported in a message box instead of being thrown.
                // Columns and rows added before the failure stay in the list.
                myMessage.ShowMessageBox(this, lorleToLang.Message_Error + "\r\n" + ex.Message);
            }
        }

        #region Dispose
        /// <summary>
        /// Grap-os listák felszabadítása
        /// </summary>
        protected override void DisposeAll()
        {
            // After the image index list is cleared and set to null, GetToolTypeImageIndex returns
            // -1 for every type.
            if (ToolImageIndexList != null)
                ToolImageIndexList.Clear();
            ToolImageIndexList = null;
            base.DisposeAll();
        }
        #endregion

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // The list view receives the wheel events of the whole form, so scrolling works even
            // when the list does not have focus.
            this.listViewVELRETOR.ScrollWheel(e.Clicks, e.Delta);
            base.OnMouseWheel(e);
        }

        private void GetLatheTools(int chInd, ToolSolid.eToolSolidType selectedToolType)
        {
            AddColumns(MachineData.GetMAchineDataValue("X"), ColWidth, true, false);
            AddColumns(MachineData.GetMAchineDataValue("Z"), ColWidth, true, false);
            AddColumns("R", ColWidth, true, false);
            AddColumns("Q", ColWidth, true, false);
            AddColumns("Dir", ColWidth, true, false);
            AddColumns(lorleToLang.Tool_Angle, ColWidth, true, false);
            AddColumns(lorleToLang.CutLength, ColWidth, true, false);
            AddColumns(lorleToLang.RadGrooveToolWidth, ColWidth, true, false);
            int fix_width = 0;
            // The fixed part of the width is 60 pixels if the first column is visible. If icons
            // are shown, it also gains the row header width minus 60.
            if (listViewVELRETOR.Columns.Count > 0 && listViewVELRETOR.Columns[0].Visible)
                fix_width = ColWidth;
            if (VisibleToolIcon)
                fix_width += (listViewVELRETOR.RowHeadersFixWidth - ColWidth);
            // For example, with the first column visible and a row header fixed width of 80, the
            // list is 11 × 62 + 60 + 20 = 762 pixels wide and the form is 782.
            listViewVELRETOR.Width = 11 * (ColWidth + 2) + fix_width;// 2 = 2 pixel ColumnSpacing
            this.Width = listViewVELRETOR.Width + 20;
            // Lathe rows map one to one onto compensation entries: tool i uses D and H index i -
            // 1, so tool 1 reads entry 0.
            for (int i = 0; i <= Max; i++)
            {
                ToolTable.sRowTransfer row;
                row = new ToolTable.sRowTransfer();
                row.Id = i;
                row.D_index = i - 1; row.H_index = row.D_index;
                ToolCompTurn.GetComment(chInd, row.H_index, ref row.NickName);
                // Row 0 has D index -1 and is skipped, so it never appears in the list.
                if (row.Id > 0)
                {
                    double geom0=0, geom1=0, geom2=0, throw_off = 0;
                    int _qvalue = 0;
                    if (row.D_index >= 0)
                        ToolCompTurn.GetRGeom(chInd, row.D_index, ref throw_off);
                    if (MachineData.GetXaxisNumber() > -1)
                        ToolCompTurn.GetGeom(chInd, row.D_index, 0, ref geom0);
                    if (MachineData.GetYaxisNumber() > -1)
                        ToolCompTurn.GetGeom(chInd, row.D_index, 1, ref geom1);
                    if (MachineData.GetZaxisNumber() > -1)
                        ToolCompTurn.GetGeom(chInd, row.D_index, 2, ref geom2);
                    // The X geometry is halved before display, so an X value of 40 is shown as 20.
                    geom0 = geom0 / 2;
                    ToolCompTurn.GetGeom(chInd, row.D_index, 2, ref geom2);//tengelyirány
                    ToolCompTurn.GetRGeom(chInd, row.D_index, ref throw_off);//sugár (Row_IpsiId)
                    ToolCompTurn.GetQValue(chInd, row.D_index, ref _qvalue);// 0,9
                    // A Q value of 0 or 9 turns the radius into a diameter: 5 becomes 10.
                    SetMillDrillDiam(_qvalue, ref throw_off);
                    double D1 = 0, cut_length = 0;
                    int Z = 0;
                    double L = 0;
                    ToolSolidLathe.eSolidToolDir Sx = default(ToolSolidLathe.eSolidToolDir);
                    double D2 = 0, qvalue = 0, noserad = 0, groove_width = 0, tool_angle = 0;
                    ToolSolid.eToolSolidType actType = ToolSolid.eToolSolidType.NotDefined;
                    ToolSolidLathe.GetToolSolidLathe_Type(chInd, row.D_index, ref actType);
                    ToolSolidLathe.GetAllData(chInd, row.D_index, ref actType, ref Sx, ref Z, ref L, ref D1, ref tool_angle, ref groove_width, ref cut_length, ref D2, ref qvalue, ref noserad);
                    // NotDefined acts as the "all types" filter value, so ReloadFilter passes it
                    // when the type filter is off.
                    if (selectedToolType == actType || selectedToolType == ToolSolid.eToolSolidType.NotDefined)
                    {
                        DataListViewItem item = new DataListViewItem();
                        // The lathe T number repeats the tool id as offset digits: tool 3 is shown
                        // as 303 in both the item text and the T column.
                        item.Text = (row.Id * 100 + row.Id).ToString();
                        string b = actType.ToString();
                        item.ImageIndex = GetToolTypeImageIndex(actType);
                        item.SubItems.Add(b);
                        item.SubItems.Add((row.Id * 100 + row.Id).ToString());
                        item.SubItems.Add(row.NickName);
                        item.SubItems.Add(geom0.ToString());
                        item.SubItems.Add(geom2.ToString());
                        item.SubItems.Add(throw_off.ToString());
                        item.SubItems.Add(_qvalue.ToString());
                        item.SubItems.Add(((int)Sx).ToString());
                        item.SubItems.Add(tool_angle.ToString());
                        item.SubItems.Add(cut_length.ToString());
                        item.SubItems.Add(groove_width.ToString());
                        listViewVELRETOR.Items.Add(item);
                    }
                }
            }
            listViewVELRETOR.InvalidateScrollbar(true);
        }

        /// <summary>
        /// Doubles the given value in place only for Q values 0 and 9. Any other Q leaves it
        /// unchanged.
        /// </summary>
        private void SetMillDrillDiam(int qVal, ref double radius)
        {
            if(qVal == 0 || qVal == 9)
                radius = radius * 2;
        }

        /// <summary>
        /// Looks up the row header image for a tool type and returns -1 when the list is missing,
        /// empty or has no entry for that type.
        /// </summary>
        private int GetToolTypeImageIndex(ToolSolid.eToolSolidType actType)
        {
            int r = -1;
            if (ToolImageIndexList != null && ToolImageIndexList.Count > 0)
            {
                int ind = ToolImageIndexList.IndexOfKey(actType);
                if (ind > -1)
                    r = ToolImageIndexList.Values[ind];
            }
            return r;
        }

        private void GetMillTools(int chInd, ToolSolid.eToolSolidType selectedToolType, double toolDiam)
        {
            AddColumns("L", ColWidth, true, false);
            AddColumns("ø", ColWidth, true, false);
            AddColumns("°", ColWidth, true, false);
            AddColumns(lorleToLang.CutLength, ColWidth, true, false);
            // TMU mode adds the spindle speed and feed rate columns. The row loop below then reads
            // rows from the tool table instead of building them from the loop index.
            bool TMU = CheckTMUEnabled();
            if (TMU)
            {
                AddColumns("S", ColWidth, true, false);
                AddColumns("F", ColWidth, true, false);
            }
            int fix_width = 0;
            if (listViewVELRETOR.Columns.Count > 0 && listViewVELRETOR.Columns[0].Visible)
                fix_width = ColWidth;
            if (VisibleToolIcon)
                fix_width += (listViewVELRETOR.RowHeadersFixWidth - ColWidth);
            // The same width formula as the lathe layout, 11 × 62 pixels plus the fixed part, is
            // used even though the number of mill columns varies.
            listViewVELRETOR.Width = 11 * (ColWidth + 2) + fix_width;// 2 = 2 pixel ColumnSpacing
            this.Width = listViewVELRETOR.Width + 20; 
            double cut_length = 0, groove_width = 0, tool_angle = 0, qvalue = 0, edgecorner2 = 0, innerHeight = 0, outerDiameter = 0;
            int qVal = 0, Z = 0;
            ToolSolid.eToolSolidType actType = ToolSolid.eToolSolidType.NotDefined;
            ToolSolidLathe.eSolidToolDir Sx = default(ToolSolidLathe.eSolidToolDir);
            double L = 0, D1 = 0, D2 = 0, noserad = 0, throw_off3 = 0;
            // The row buffers are declared once outside this loop. Each GetAllData call writes
            // them through ref for every listed row.
            for (int i = 0; i <= Max; i++)
            {
                ToolTable.sRowTransfer row = new ToolTable.sRowTransfer();
                // In TMU mode the tool table row supplies the id, name, cartridge, speed and feed.
                // Its one-based D and H indices are shifted to zero-based compensation indices.
                if(TMU)
                {
                    ToolTable.getToolRow_AllData(i, ref row);
                    row.D_index = row.D_index-1;
                    row.H_index = row.H_index - 1;
                }
                else
                {
                    row.Id = i;
                    // Without TMU, tool i reads compensation entry i - 1, the same as in the lathe
                    // layout.
                    row.D_index = row.Id - 1; row.H_index = row.Id - 1;
                    ToolCompMill.GetComment(chInd, row.H_index, ref row.NickName);
                }
                // A row whose id is 0 or less is never listed. Without TMU this is row 0.
                if (row.Id > 0)
                {
                    ToolSolid.GetAllData(chInd, row.D_index, ref actType, ref edgecorner2, ref cut_length, ref qVal, ref tool_angle, ref innerHeight, ref outerDiameter);
                    double toolLength = 0, cutterLength = 0, out_toolLength = 0, out_edgecorner2 = 0, out_outerHeight = 0, out_outerDiameter = 0, out_cutterLength = 0, out_throw_off2 = 0, out_innerHeight = 0, out_throw_off = 0;
                    byte out_qVal = 0;
                    // On channels with mill-lathe correction enabled, the name and dimensions come
                    // from the turning compensation data instead of the mill compensation data.
                    if (CynoNex.COffsetInterface.EnabledMillLatheCorr[chInd])
                    {
                        if (!TMU && row.H_index >= 0)
                            ToolCompTurn.GetComment(chInd, row.H_index, ref row.NickName);
                        ToolSolidLathe.GetAllData(chInd, row.D_index, ref actType, ref Sx, ref Z, ref L, ref D1, ref tool_angle, ref groove_width, ref cut_length, ref qvalue, ref noserad, ref D2);
                        if (row.H_index >= 0)
                        {
                            ToolCompTurn.GetAllDataFirst(chInd, row.H_index, ref out_toolLength, ref out_cutterLength, ref out_edgecorner2, ref out_throw_off2, ref out_outerHeight, ref out_innerHeight, ref out_outerDiameter, ref out_throw_off, ref out_qVal);
                            // Length is outer height plus inner height, and diameter is outer
                            // diameter plus the radius offset, doubled when the Q value is 0 or 9.
                            toolLength = out_outerHeight + out_innerHeight;
                            cutterLength = out_outerDiameter + out_throw_off;
                            SetMillDrillDiam(out_qVal, ref cutterLength);
                            if (((int)actType) < (int)ToolSolid.eToolSolidType.Grooving && ((int)actType) > (int)ToolSolid.eToolSolidType.NotDefined)
                            {
                                qVal = (int)qvalue;
                                outerDiameter = L;
                                throw_off3 = noserad;
                            }
                        }
                    }
                    else
                    {
                        if (row.H_index >= 0)
                            ToolCompMill.GetLGeom(chInd, row.H_index, ref toolLength);
                        if (row.D_index >= 0)
                        {
                            ToolCompMill.GetRGeom(chInd, row.D_index, ref cutterLength);
                            // In this branch out_qVal is still 0, so SetMillDrillDiam always
                            // doubles the read value: a radius of 4 is shown as 8.
                            SetMillDrillDiam(out_qVal, ref cutterLength);
                        }
                        if (row.D_index >= 0)
                        {
                            double noseradwear = 0;
                            ToolSolid.GetToolSolidMill_NoseRad(chInd, row.D_index, ref throw_off3);
                            ToolSolid.GetNoseRadWear(chInd, row.D_index, ref noseradwear);
                            throw_off3 += noseradwear;
                        }
                    }
                    // The length and diameter are converted with the channel's inch setting before
                    // they are displayed and before they are compared with toolDiam.
                    toolLength = AlnoTo.Channel.Positions.InchDetCalculatorIn(toolLength, chInd, true);
                    cutterLength = AlnoTo.Channel.Positions.InchDetCalculatorIn(cutterLength, chInd, true);
                    bool isTool = true;
                    // A positive toolDiam keeps only rows whose converted diameter is exactly
                    // equal to it. The -1 passed by GetToolsData keeps every row.
                    if(toolDiam > 0 && cutterLength != toolDiam)
                        isTool = false;
                    // Unless the cartridge filter is switched to All, rows whose CartridgeId
                    // equals ToolPos._UNUSED_ are hidden.
                    if (allCartrideEnabled || row.CartridgeId != (int)AlnoTo.Direct.Channel.ToolPos._UNUSED_)
                        if ((selectedToolType == actType || selectedToolType == ToolSolid.eToolSolidType.NotDefined) && isTool)
                        {
                            DataListViewItem item = new DataListViewItem();
                            item.Text = row.Id.ToString();
                            string b = actType.ToString();
                            item.ImageIndex = GetToolTypeImageIndex(actType);
                            item.SubItems.Add(b);
                            item.SubItems.Add(row.Id.ToString());
                            item.SubItems.Add(row.NickName);
                            item.SubItems.Add(toolLength.ToString(nfi));
                            item.SubItems.Add(cutterLength.ToString(nfi));
                            // The angle is shown only for the four mill types listed here. Other
                            // types get an empty cell so the later columns stay aligned.
                            if (actType == ToolSolid.eToolSolidType.Handmill || actType == ToolSolid.eToolSolidType.TaperMill || actType == ToolSolid.eToolSolidType.HandmillPole || actType == ToolSolid.eToolSolidType.Adjustable)
                                item.SubItems.Add(tool_angle.ToString(nfi));
                            else
                                item.SubItems.Add("");
                            item.SubItems.Add(cut_length.ToString(nfi));
                            // These two cells exist only when the TMU columns were added above.
                            if (TMU)
                            {
                                item.SubItems.Add(row.SpindleSpeed.ToString());
                                item.SubItems.Add(row.FeedRate.ToString());
                            }
                            listViewVELRETOR.Items.Add(item);
                        }
                }
            }
            listViewVELRETOR.InvalidateScrollbar(true);
        }

        private bool CheckTMUEnabled()
        {
            // TMU mode needs both the tool management TMU flag equal to 1 and ToolsFromOffsetTable
            // off.
            if (AlnoTo.Direct.ToolManagement.Init.getToolManagement_TMU() == 1 && !MachinePostProc.myParams.ToolsFromOffsetTable)
                return true;
            return false;
        }

        #region Properties #####################################################

        public string CaptureText
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        #endregion

        private void FilterBtn_Click(object sender, EventArgs e)
        {
            // Each click toggles between all types and the default type only. The "All" caption
            // marks the all-types state.
            alltoolTypeEnabled = !alltoolTypeEnabled;
            if (alltoolTypeEnabled)
                FilterBtn.Text = lorleToLang.All;
            else
                FilterBtn.Text = "";
            ReloadFilter();
        }

        private void FilterCartridgeBtn_Click(object sender, EventArgs e)
        {
            allCartrideEnabled = !allCartrideEnabled;
            if (allCartrideEnabled)
                FilterCartridgeBtn.Text = lorleToLang.All;
            else
                FilterCartridgeBtn.Text = lorleToLang.InCartridge;
            ReloadFilter();
        }

        private void ReloadFilter()
        {
            // Columns are cleared as well as items, because GetToolsData and the loaders add their
            // columns again on every call.
            listViewVELRETOR.Items.Clear();
            listViewVELRETOR.Columns.Clear();
            ToolSolid.eToolSolidType selectedType = ToolSolid.eToolSolidType.NotDefined;
            // With the type filter on, the list returns to the type given to the constructor, not
            // to any type chosen later.
            if(!alltoolTypeEnabled)
                selectedType = defaultToolType;
            GetToolsData(selectedType);
        }

        private Bitmap GetToolTypeImage(ToolSolid.eToolSolidType toolType)
        {
            return FWoff.GetToolTypeImage(toolType);
        }

        public List<string> GetThisTool(ToolSolid.eToolSolidType defaultToolType, double diameter)
        {
            List<string> data = new List<string>();
            // The mill loop is used here even on lathe controls. It adds its columns and rows
            // without clearing the list first, so if the constructor already loaded data, Items[0]
            // is still the first row from that load.
            GetMillTools(chInd, defaultToolType, diameter);
            // An empty list returns an empty list of strings. Otherwise the cells are returned in
            // column order for that one row.
            if (listViewVELRETOR.Items.Count > 0)
                for (int i = 0; i < listViewVELRETOR.Items[0].SubItems.Count; i++)
                    data.Add(listViewVELRETOR.Items[0].SubItems[i].Text);
            return data;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.FilterBtn = new CalraDor.Btn();
            this.FilterCartridgeBtn = new CalraDor.Btn();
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
            this.ClientPanel.Controls.Add(this.FilterBtn);
            this.ClientPanel.Controls.Add(this.FilterCartridgeBtn);
            this.ClientPanel.Size = new System.Drawing.Size(528, 598);
            // 
            // FilterBtn
            // 
            this.FilterBtn.Location = new System.Drawing.Point(562, 515);
            this.FilterBtn.Name = "FilterBtn";
            this.FilterBtn.Size = new System.Drawing.Size(96, 60);
            this.FilterBtn.TabIndex = 4;
            this.FilterBtn.TransparentImage = true;
            this.FilterBtn.ButtonImageFit = false;
            this.FilterBtn.Click += new System.EventHandler(this.FilterBtn_Click);
            this.FilterBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // 
            // FilterCartridgeBtn
            // 
            this.FilterCartridgeBtn.Location = new System.Drawing.Point(452, 515);
            this.FilterCartridgeBtn.Name = "FilterCartridgeBtn";
            this.FilterCartridgeBtn.Size = new System.Drawing.Size(96, 60);
            this.FilterCartridgeBtn.TabIndex = 4;
            this.FilterCartridgeBtn.TransparentImage = true;
            this.FilterCartridgeBtn.ButtonImageFit = false;
            this.FilterCartridgeBtn.Text = lorleToLang.InCartridge;
            this.FilterCartridgeBtn.Click += new System.EventHandler(this.FilterCartridgeBtn_Click);
            this.FilterCartridgeBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // 
            // ToolDataListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 624);
            this.ClientSizeMain = new System.Drawing.Size(528, 598);
            this.Controls.Add(this.listViewVELRETOR);
            this.Location = new System.Drawing.Point(200, 100);
            this.Name = "ToolDataListForm";
            this.Text = "ToolDataListForm";
            this.Controls.SetChildIndex(this.ClientPanel, 0);
            this.Controls.SetChildIndex(this.listViewVELRETOR, 0);
            this.Controls.SetChildIndex(this.captionBar, 0);
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
