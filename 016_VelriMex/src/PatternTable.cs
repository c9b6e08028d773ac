/*
 * Shows and edits the pattern table as a grid with one row per pattern number. The constructor
 * builds five combo-box columns and hides the upper, lower and figure columns unless the
 * controller reports a matrix cartridge. It also starts a 500 ms timer. OnLoad creates one grid
 * row per pattern and GetData fills it from the controller, while the timer re-reads only the rows
 * on screen. Cell edits go through the ValidatingData handler, which writes the single changed
 * value unless access protection is on, then re-reads that row. Every read and write addresses a
 * pattern by the number in the row's header text, not by the grid index.
 */
using System;
using TelmeDor;
using CalraDor;
using AlnoTo;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace VelriMex
{
    public class PatternTable : TouchForm
    {
        private System.ComponentModel.IContainer components;

        private DataListView dataListViewPattern;
        private VelretorMenuItem menuItem1;
        private VelretorMenuItem menuItem2;
        private VelretorMenuItem menuItem3;
        private VelretorMenuItem menuItem4;
        private VelretorMenuItem menuItem5;
        private VelretorMenuItem menuItem6;
        private VelretorMenuItem menuItem7;
        private VelretorMenuItem menuItem8;
        private VelretorMenuItem menuItem9;


        public PatternTable()
        {
            // The controller value is converted to bool, so any nonzero value shows the
            // matrix-only columns 2 to 4.
            bool matrix = Convert.ToBoolean(AlnoTo.Direct.ToolManagement.PatternTable.getMatrixCartridgeUsed());
            ChannelIndex = -1;
            InitializeComponent();
            captionBar.MoveBtnVisible = true;

            VelriMex_Language.Culture = TelmeDor.Language.Culture;

            Caption = VelriMex_Language.pattern_window_title;
            Text = Caption;
            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;

            CloseReally = true;
            ServiceWindow = true;

            dataListViewPattern.CaptionVisible = false;
            // The grid fills the client area here, and OnResize keeps it that size afterwards.
            dataListViewPattern.Bounds = new Rectangle(0, 0, ClientSizeMain.Width, ClientSizeMain.Height);

            dataListViewPattern.SelectFullRow = true;
            dataListViewPattern.RowHeadersText = VelriMex_Language.pattern_tool_figure_num;
            dataListViewPattern.RowHeadersTextMax = VelriMex_Language.pattern_tool_figure_num;

            // Exactly five columns are created. Their indices 0 to 4 must match the switch in the
            // validation handler and the SubItems indices written by GetData.
            for (int i = 0; i < 5; i++)
                dataListViewPattern.Columns.Add(new DataListView.DataColumnItem());


            dataListViewPattern.Columns[0].Text = VelriMex_Language.pattern_left_direction;//"左方向";
            dataListViewPattern.Columns[0].TextAlign = TextAlignH.Center;
            dataListViewPattern.Columns[0].CellType = CellType.ComboBox;
            dataListViewPattern.Columns[0].ComboList = new DataListView.DataComboList();
            // Each direction column offers the values 0 to 4, and the picked text is later
            // converted to a byte of the same value.
            for (int i = 0; i <= 4; i++)
            {
                dataListViewPattern.Columns[0].ComboList.Add(i.ToString(), i);
            }

            dataListViewPattern.Columns[1].Text = VelriMex_Language.pattern_right_direction;//"右方向";
            dataListViewPattern.Columns[1].TextAlign = TextAlignH.Center;
            dataListViewPattern.Columns[1].CellType = CellType.ComboBox;
            dataListViewPattern.Columns[1].ComboList = new DataListView.DataComboList();
            for (int i = 0; i <= 4; i++)
            {
                dataListViewPattern.Columns[1].ComboList.Add(i.ToString(), i);
            }

            dataListViewPattern.Columns[2].Text = VelriMex_Language.pattern_upper_direction;//"上方向";
            dataListViewPattern.Columns[2].TextAlign = TextAlignH.Center;
            dataListViewPattern.Columns[2].CellType = CellType.ComboBox;
            dataListViewPattern.Columns[2].ComboList = new DataListView.DataComboList();
            dataListViewPattern.Columns[2].Visible = matrix;
            for (int i = 0; i <= 4; i++)
            {
                dataListViewPattern.Columns[2].ComboList.Add(i.ToString(), i);
            }

            dataListViewPattern.Columns[3].Text = VelriMex_Language.pattern_lower_direction;//"下方向";
            dataListViewPattern.Columns[3].TextAlign = TextAlignH.Center;
            dataListViewPattern.Columns[3].CellType = CellType.ComboBox;
            dataListViewPattern.Columns[3].ComboList = new DataListView.DataComboList();
            dataListViewPattern.Columns[3].Visible = matrix;
            for (int i = 0; i <= 4; i++)
            {
                dataListViewPattern.Columns[3].ComboList.Add(i.ToString(), i);
            }

            dataListViewPattern.Columns[4].Text = VelriMex_Language.pattern_figure;//"图形";
            dataListViewPattern.Columns[4].TextAlign = TextAlignH.Center;
            dataListViewPattern.Columns[4].CellType = CellType.ComboBox;
            dataListViewPattern.Columns[4].ComboList = new DataListView.DataComboList();
            // The figure column shows letters but stands for stored values, 0 for A and 1 for B.
            // GetData and the validation handler translate in both directions.
            dataListViewPattern.Columns[4].ComboList.Add("A", 0);
            dataListViewPattern.Columns[4].ComboList.Add("B", 1);
            dataListViewPattern.Columns[4].Visible = matrix;

            dataListViewPattern.InvalidateColumn();

            // All user edits reach the controller only through this handler.
            dataListViewPattern.ValidatingData += new DataListView.CancelDataEventHandler(dataListViewMan_ValidatingData);

            // Every 500 ms the rows on screen are re-read, so values changed elsewhere appear
            // without reopening the window.
            TimerTick += new TimerEvent(PatternTable_TimerTick);
            TimerInterval = 500;
            TimerEnabled = true;

            SetMyFormStyle();

            // The form width is the fixed row-header width plus 20, the widths of the visible
            // columns, and 4 more. For example, a header width of 60 with two visible 80-pixel
            // columns gives 60+20+160+4 = 244.
            int fixw = dataListViewPattern.RowHeadersFixWidth + 20;

            for (int n = 0; n < dataListViewPattern.Columns.Count; n++)
            {
                if (dataListViewPattern.Columns[n].Visible)
                    fixw += dataListViewPattern.Columns[n].Width;
            }

            Width = fixw + 4;
        }

        private void PatternTable_TimerTick(object sender, EventArgs e)
        {
            // Same length rule as OnLoad. Rows at or beyond it were never created, so the visible
            // range is clipped to it before GetData indexes the items.
            int length = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_TableLength() - 1;
            for (int i = dataListViewPattern.VisibleItemsMin; i < dataListViewPattern.VisibleItemsMax; i++)
            {
                if (i < length)
                    GetData(i);
            }
        }


        public override void DoResizeControls()
        {
        }

        public override void StoreOriginalSizes()
        {
        }

        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }

        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            // Recolours the grid from the shared Display palette. It runs at construction and
            // again whenever SetFormStyle is called, so style changes reach the grid.
            dataListViewPattern.SetColors
            (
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

            this.ResumeLayout();
        }



        private void dataListViewMan_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
        {
            // When access protection flag 5 is set, only the message is shown, and nothing is
            // written or re-read.
            if (AlnoTo.Common.State.NCAccessProtect[5])
            {
                VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc05_TLTAB);
            }
            else
            {
                switch (col)
                {
                    case 0:
                        // The pattern number comes from the row's header text, so grid row 0
                        // writes pattern 1. The combo text is converted to a byte before writing.
                        AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Left(Convert.ToInt32(dataListViewPattern.Items[row].Text), Convert.ToByte(value), true);
                        break;
                    case 1:
                        AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Right(Convert.ToInt32(dataListViewPattern.Items[row].Text), Convert.ToByte(value), true);
                        break;
                    case 2:
                        AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Upper(Convert.ToInt32(dataListViewPattern.Items[row].Text), Convert.ToByte(value), true);
                        break;
                    case 3:
                        AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Lower(Convert.ToInt32(dataListViewPattern.Items[row].Text), Convert.ToByte(value), true);
                        break;
                    case 4:
                        // Only A or B is written. Any other text leaves the stored figure
                        // unchanged.
                        if (value == "A")
                        {
                            AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Figure(Convert.ToInt32(dataListViewPattern.Items[row].Text), 0, true);
                        }
                        else if (value == "B")
                        {
                            AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Figure(Convert.ToInt32(dataListViewPattern.Items[row].Text), 1, true);
                        }
                        break;
                }
                // Re-reading the row after the write makes the grid show what the controller
                // returns rather than the picked value.
                GetData(row);
                dataListViewPattern.InvalidateColumn();
                dataListViewPattern.InvalidateData();
            }
        }
        private void GetRefreshData()
        {
            int length = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_TableLength() - 1;

            for (int i = 1; i < length; i++)
            {
                if (dataListViewPattern.Items.Count <= i)
                {
                    dataListViewPattern.Items.Add(new DataListViewItem());

                    foreach (DataListView.DataColumnItem c in dataListViewPattern.Columns)
                    {
                        dataListViewPattern.Items[i].SubItems.Add("");
                    }
                }
                GetData(i);

            }
            dataListViewPattern.InvalidateColumn();
            dataListViewPattern.InvalidateData();

        }
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            // Wheel scrolling is forwarded to the grid before the base handling runs.
            dataListViewPattern.ScrollWheel(Clicks, Delta);
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // One less than the reported table length is shown. For example, a length of 11
            // creates grid rows 0 to 9, labelled 1 to 10.
            int length = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_TableLength() - 1;
            dataListViewPattern.Items.Clear();
            for (int i = 0; i < length; i++)
            {

                dataListViewPattern.Items.Add(new DataListViewItem());

                foreach (DataListView.DataColumnItem c in dataListViewPattern.Columns)
                {
                    dataListViewPattern.Items[i].SubItems.Add("");
                }
                // The header text set here is the pattern number that GetData and the validation
                // handler pass to the controller.
                dataListViewPattern.Items[i].Text = (i + 1).ToString();
                GetData(i);

            }
            dataListViewPattern.InvalidateScrollbar(true);

            base.OnLoad(e);
        }
        protected override void OnResize(EventArgs e)
        {
            // The null check covers resize events raised before InitializeComponent has created
            // the grid.
            if (dataListViewPattern != null)
            {
                dataListViewPattern.Size = new Size(ClientSizeMain.Width, ClientSizeMain.Height);
            }
            base.OnResize(e);
        }

        private void GetData(int row)
        {
            try
            {
                byte d1 = 0;
                byte d2 = 0;
                byte d3 = 0;
                byte d4 = 0;
                byte d5 = 0;
                // A negative return leaves the row's cells as they were. A figure value other than
                // 0 or 1 leaves the figure cell unchanged.
                if (AlnoTo.Direct.ToolManagement.PatternTable.getPattern_all(Convert.ToInt32(dataListViewPattern.Items[row].Text), ref d1, ref d2, ref d3, ref d4, ref d5) >= 0)
                {
                    dataListViewPattern.Items[row].SubItems[0].Text = d1.ToString();
                    dataListViewPattern.Items[row].SubItems[1].Text = d2.ToString();
                    dataListViewPattern.Items[row].SubItems[2].Text = d3.ToString();
                    dataListViewPattern.Items[row].SubItems[3].Text = d4.ToString();
                    if (d5 == 0)
                    {
                        dataListViewPattern.Items[row].SubItems[4].Text = "A";
                    }
                    else if (d5 == 1)
                    {
                        dataListViewPattern.Items[row].SubItems[4].Text = "B";
                    }
                }
            }
            catch
            {
                // Any exception, such as a header text that is not a number, ends in a message box
                // instead of reaching the timer or the edit handler.
                VELRETORMessageBox.Show((Control)null, "Overload Exception");
            }

        }
        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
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

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Zur Unterstützung des Designers erforderliche Methode - der Inhalt der Methode soll mit dem
        /// Code-Editor nicht geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatternTable));
            this.dataListViewPattern = new TelmeDor.DataListView();
            this.menuItem1 = new TelmeDor.VelretorMenuItem();
            this.menuItem2 = new TelmeDor.VelretorMenuItem();
            this.menuItem3 = new TelmeDor.VelretorMenuItem();
            this.menuItem4 = new TelmeDor.VelretorMenuItem();
            this.menuItem5 = new TelmeDor.VelretorMenuItem();
            this.menuItem6 = new TelmeDor.VelretorMenuItem();
            this.menuItem7 = new TelmeDor.VelretorMenuItem();
            this.menuItem8 = new TelmeDor.VelretorMenuItem();
            this.menuItem9 = new TelmeDor.VelretorMenuItem();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.dataListViewPattern);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // mainMenuNCT
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem1);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem2);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem3);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem4);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem5);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem6);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem7);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem8);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem9);
            // 
            // dataListViewPattern
            // 
            resources.ApplyResources(this.dataListViewPattern, "dataListViewPattern");
            this.dataListViewPattern.Name = "dataListViewPattern";
            // 
            // menuItem1
            // 
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // menuItem2
            // 
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // menuItem3
            // 
            resources.ApplyResources(this.menuItem3, "menuItem3");
            // 
            // menuItem4
            // 
            resources.ApplyResources(this.menuItem4, "menuItem4");
            // 
            // menuItem5
            // 
            resources.ApplyResources(this.menuItem5, "menuItem5");
            // 
            // menuItem6
            // 
            resources.ApplyResources(this.menuItem6, "menuItem6");
            // 
            // menuItem7
            // 
            resources.ApplyResources(this.menuItem7, "menuItem7");
            // 
            // menuItem8
            // 
            resources.ApplyResources(this.menuItem8, "menuItem8");
            // 
            // menuItem9
            // 
            resources.ApplyResources(this.menuItem9, "menuItem9");
            // 
            // PatternTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.ClientSizeMain = new System.Drawing.Size(434, 299);
            this.Name = "PatternTable";
            this.SavedBounds = this.Bounds;
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
