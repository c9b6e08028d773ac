/*
 * A diagnostics panel that shows real-time controller timing and status in a grid with Value, Max
 * and Min columns. The constructor builds the columns and one row per metric: 20 rows normally, or
 * 22 when TelmeDor.Config.HMIClientMode is set. Each RefreshData call reads Common.State.RtInfo
 * and the config, and writes every row by index in the same order the constructor labelled them,
 * so the two sequences must be changed together. RefreshData also keeps its own max/min for RT
 * cycles per refresh and for Test1 to Test4. MaxReset clears those and asks the shared state,
 * Interface and AutoRefresh to clear theirs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo;

namespace JALDERIO.DiagPanels
{
    public partial class RtTimers : UserControl
    {
        /// <summary>
        /// Counts RefreshData calls. On the first call OldRtCount is still 0, so the cycle
        /// difference would be the whole RT cycle count; max/min tracking is therefore gated on
        /// HmiCount &gt; 1.
        /// </summary>
        private UInt32 HmiCount = 0;
        /// <summary>
        /// Number of RT cycles counted between the two most recent RefreshData calls.
        /// </summary>
        private UInt32 RtPerHmi = 0;
        private UInt32 RtPerHmiMax = 0;
        /// <summary>
        /// Minimums start at the sentinel 9999999 so the first real sample always replaces them.
        /// MaxReset puts the same sentinel back.
        /// </summary>
        private UInt32 RtPerHmiMin = 9999999;
        private UInt32 OldRtCount = 0;
        private double maxTest1 = 0;
        private double minTest1 = 9999999;
        private double maxTest2 = 0;
        private double minTest2 = 9999999;
        private double maxTest3 = 0;
        private double minTest3 = 9999999;
        private double maxTest4 = 0;
        private double minTest4 = 9999999;
       /// <summary>
       /// Index of the last row that is always built (Test4). Rows 20 and 21 exist only in client
       /// mode.
       /// </summary>
       private const int maxRowCount = 19;	// odczytujemy max 20 wierszy

        public RtTimers()
        {
            InitializeComponent();

            this.SuspendLayout();
            RtStatusList.RowHeadersTextMax = "HmiCycleCount__";
            RtStatusList.RowHeadersText = "Name";
            // Column 0 holds the name but is hidden, because the label is shown in the row header.
            // Columns 1 to 3 are Value, Max and Min, which RefreshData addresses as SubItems[1] to
            // SubItems[3].
            RtStatusList.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
            RtStatusList.Columns[0].CellType = TelmeDor.CellType.TextBox;
            RtStatusList.Columns[0].TextAlign = TelmeDor.TextAlignH.Left;
            RtStatusList.Columns[0].Width = 105;
            RtStatusList.Columns[0].Text = "Name";
            RtStatusList.Columns[0].Visible = false;
            RtStatusList.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
            RtStatusList.Columns[1].CellType = TelmeDor.CellType.TextBox;
            RtStatusList.Columns[1].TextAlign = TelmeDor.TextAlignH.Left;
            RtStatusList.Columns[1].Width = 55;
            RtStatusList.Columns[1].Text = "Value";
            RtStatusList.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
            RtStatusList.Columns[2].CellType = TelmeDor.CellType.TextBox;
            RtStatusList.Columns[2].TextAlign = TelmeDor.TextAlignH.Left;
            RtStatusList.Columns[2].Width = 43;
            RtStatusList.Columns[2].Text = "Max";
            RtStatusList.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
            RtStatusList.Columns[3].CellType = TelmeDor.CellType.TextBox;
            RtStatusList.Columns[3].TextAlign = TelmeDor.TextAlignH.Left;
            RtStatusList.Columns[3].Width = 43;
            RtStatusList.Columns[3].Text = "Min";

            // Each row gets its item text and all four sub-items set to its label. RefreshData
            // later overwrites sub-items 1 to 3, or fewer for some rows.
            String Fix = "";
            int ColumnCount = RtStatusList.Columns.Count;
            // i runs 0 to 21. Without client mode the check below breaks at i = 20, so exactly 20
            // rows exist. In client mode, rows 20 (ClientStatus) and 21 (TransferTime[us]) are
            // added too.
            for (int i = 0; i < maxRowCount+3; i++)
            {
                if ((i > maxRowCount) && !TelmeDor.Config.HMIClientMode) break;
                RtStatusList.Items.Add(new TelmeDor.DataListViewItem());
                switch (i)
                {
                    case 0: Fix = "EmType"; break;
                    case 1: Fix = "Status NC"; break;
                    case 2: Fix = "Status PLC"; break;
                    case 3: Fix = "HmiCycleCount"; break;
                    case 4: Fix = "RtCycleCount"; break;
                    case 5: Fix = "Rt/HmiCyles"; break;
                    case 6: Fix = "TimeSlice"; break;
                    case 7: Fix = "TimeUsed"; break;
                    case 8: Fix = "HwTime"; break;
                    case 9: Fix = "ChTime"; break;
                    case 10: Fix = "PhysTime"; break;
                    case 11: Fix = "RealTimeSlice"; break;
                    case 12: Fix = "PlcPeriod[msec]"; break;
                    case 13: Fix = "PlcTime"; break;
                    case 14: Fix = "PlcCycle"; break;
                    case 15: Fix = "CPU Usage[%]"; break;
                    case 16: Fix = "Test1"; break;
                    case 17: Fix = "Test2"; break;
                    case 18: Fix = "Test3"; break;
                    case 19: Fix = "Test4"; break;
                    case 20: Fix = "ClientStatus"; break;
                    case 21: Fix = "TransferTime[us]"; break;
                }
                // RefreshData never writes sub-item 3 of the two client-mode rows, so their Min
                // cell keeps showing the label set here.
                RtStatusList.Items[i].Text = Fix;
                for (int j = 0; j < ColumnCount; j++)
                {
                    RtStatusList.Items[i].SubItems.Add(Fix);
                }
            }
            // Columns and items were added directly to the collections, so the list is told to
            // recompute its column layout.
            RtStatusList.InvalidateColumn();

            this.ResumeLayout();
            // Colours are applied after ResumeLayout, from the shared CalraDor.Display palette.
            SetMyFormStyle();
        }

        private void SetMyFormStyle()
        {
            this.SuspendLayout();

            // Passes 14 palette colours in the fixed parameter order named by the inline comments.
            // Reordering them swaps the colours of different grid parts.
            RtStatusList.SetColors(
                CalraDor.Display.ColorActiveCaptionText, // Color ForeActivHeader,
                CalraDor.Display.ColorActiveCaption,     // Color BackActivHeader,
                CalraDor.Display.ColorInactiveBack,      // Color BackInactiv,
                CalraDor.Display.ColorActiveText,        // Color ForeActiv,
                CalraDor.Display.ColorActiveBack,        // Color BackActiv,
                CalraDor.Display.ColorAlternateBack,     // Color BackAlternating,
                CalraDor.Display.ColorActiveForm,        // Color BackWorkSpace,
                CalraDor.Display.ColorActiveCaptionText, // Color FontHeader,
                CalraDor.Display.ColorActiveCaption,     // Color BackHeader,
                CalraDor.Display.ColorActiveBorder,      // Color BorderColor,
                CalraDor.Display.ColorHeaderBorder,      // Color BorderHeaderColor,
                CalraDor.Display.ColorHeaderText,        // Color FontHeaderColor,
                CalraDor.Display.ColorHeaderBack,        // Color BackHeaderColor,
                CalraDor.Display.ColorAltHeaderBack      // Color BackLeftColor
                );
            
            this.ResumeLayout();
        }

        /// <summary>
        /// Call only after the constructor has built the rows, because cells are indexed directly
        /// by row number. The caller decides how often to refresh, and each call counts as one HMI
        /// cycle for the RT-per-HMI figures.
        /// </summary>
        public void RefreshData()
        {
            HmiCount++;
            // Example: OldRtCount 1000 and CycleCount 1250 give RtPerHmi 250. On the first call
            // OldRtCount is 0, so the value shown is the full count, but it is kept out of
            // max/min.
            RtPerHmi = Common.State.RtInfo.CycleCount - OldRtCount;
            if ((HmiCount > 1) && (RtPerHmi > RtPerHmiMax))
            {
                RtPerHmiMax = RtPerHmi;
            }
            // Test1 to Test4 are compared with their current RtInfo values. Like RtPerHmi, the
            // first call is skipped, so max/min start from the second refresh.
            if (HmiCount > 1)
            {
                if (maxTest1 < Common.State.RtInfo.Test1) maxTest1 = Common.State.RtInfo.Test1;
                if (maxTest2 < Common.State.RtInfo.Test2) maxTest2 = Common.State.RtInfo.Test2;
                if (maxTest3 < Common.State.RtInfo.Test3) maxTest3 = Common.State.RtInfo.Test3;
                if (maxTest4 < Common.State.RtInfo.Test4) maxTest4 = Common.State.RtInfo.Test4;
                if (RtPerHmi < RtPerHmiMin) RtPerHmiMin = RtPerHmi;
                if (minTest1 > Common.State.RtInfo.Test1) minTest1 = Common.State.RtInfo.Test1;
                if (minTest2 > Common.State.RtInfo.Test2) minTest2 = Common.State.RtInfo.Test2;
                if (minTest3 > Common.State.RtInfo.Test3) minTest3 = Common.State.RtInfo.Test3;
                if (minTest4 > Common.State.RtInfo.Test4) minTest4 = Common.State.RtInfo.Test4;
            }
            // Stored after the difference is taken, so the next call measures only the cycles run
            // between the two calls.
            OldRtCount = Common.State.RtInfo.CycleCount;

            // Row is advanced once per block, in the same order as the constructor's switch: rows
            // 0 to 19 always, 20 and 21 only in client mode.
            int Row = 0;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.EmType.ToString();
            // Rows without a meaningful extreme show "----" in both Max and Min.
            RtStatusList.Items[Row].SubItems[2].Text = "----";
            RtStatusList.Items[Row].SubItems[3].Text = "----";
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.Status.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = "----";
            RtStatusList.Items[Row].SubItems[3].Text = "----";
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.StatusPlc.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = "----";
            RtStatusList.Items[Row].SubItems[3].Text = "----";
            Row++;
            // Shows this control's own refresh count, not a value from RtInfo.
            RtStatusList.Items[Row].SubItems[1].Text = HmiCount.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = "----";
            RtStatusList.Items[Row].SubItems[3].Text = "----";
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.CycleCount.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = "----";
            RtStatusList.Items[Row].SubItems[3].Text = "----";
            Row++;
            // The only row in this group whose Max and Min come from fields of this control. The
            // timing rows below take their extremes from RtInfo.
            RtStatusList.Items[Row].SubItems[1].Text = RtPerHmi.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = RtPerHmiMax.ToString();
            RtStatusList.Items[Row].SubItems[3].Text = RtPerHmiMin.ToString();
            Row++;
            // TimeSlice and, further down, PlcPeriod are configuration values from
            // AlnoTo.Direct.Config, so they have no max/min.
            RtStatusList.Items[Row].SubItems[1].Text = AlnoTo.Direct.Config.RT_TimeSlice.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = "----";
            RtStatusList.Items[Row].SubItems[3].Text = "----";
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.TimeUsed.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = Common.State.RtInfo.TimeUsedMax.ToString();
            RtStatusList.Items[Row].SubItems[3].Text = Common.State.RtInfo.TimeUsedMin.ToString();
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.HwTimeUsed.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = Common.State.RtInfo.HwTimeMax.ToString();
            RtStatusList.Items[Row].SubItems[3].Text = Common.State.RtInfo.HwTimeMin.ToString();
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.ChTimeUsed.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = Common.State.RtInfo.ChTimeMax.ToString();
            RtStatusList.Items[Row].SubItems[3].Text = Common.State.RtInfo.ChTimeMin.ToString();
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.PhyTimeUsed.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = Common.State.RtInfo.PhyTimeMax.ToString();
            RtStatusList.Items[Row].SubItems[3].Text = Common.State.RtInfo.PhyTimeMin.ToString();
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.RtCycleTime.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = Common.State.RtInfo.RtCycleTimeMax.ToString();
            RtStatusList.Items[Row].SubItems[3].Text = Common.State.RtInfo.RtCycleTimeMin.ToString();
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = AlnoTo.Direct.Config.RT_PlcPeriod.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = "----";
            RtStatusList.Items[Row].SubItems[3].Text = "----";
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.PlcTimeUsed.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = Common.State.RtInfo.PlcTimeMax.ToString();
            RtStatusList.Items[Row].SubItems[3].Text = Common.State.RtInfo.PlcTimeMin.ToString();
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.PlcCycle.ToString();
            RtStatusList.Items[Row].SubItems[2].Text = Common.State.RtInfo.PlcCycleMax.ToString();
            RtStatusList.Items[Row].SubItems[3].Text = Common.State.RtInfo.PlcCycleMin.ToString();
            Row++;
            // The CPU row starts empty and appends one rounded ("F0") figure per core, separated
            // by " | ". The chain stops at the first negative value. For example, CPU0 12.4, CPU1
            // 30.6 and CPU2 -1 give "12 | 31". If CPU0 is negative the cell stays empty.
            RtStatusList.Items[Row].SubItems[1].Text = "";
            RtStatusList.Items[Row].SubItems[2].Text = "";
            RtStatusList.Items[Row].SubItems[3].Text = "---";
            if (Common.State.RtInfo.CPU0usage >= 0)
            {
                RtStatusList.Items[Row].SubItems[1].Text += Common.State.RtInfo.CPU0usage.ToString("F0").Replace(",", ".");
                if (Common.State.RtInfo.CPU1usage >= 0)
                {
                    RtStatusList.Items[Row].SubItems[1].Text += " | ";
                    RtStatusList.Items[Row].SubItems[1].Text += Common.State.RtInfo.CPU1usage.ToString("F0").Replace(",", ".");
                    if (Common.State.RtInfo.CPU2usage >= 0)
                    {
                        RtStatusList.Items[Row].SubItems[1].Text += " | ";
                        RtStatusList.Items[Row].SubItems[1].Text += Common.State.RtInfo.CPU2usage.ToString("F0").Replace(",", ".");
                        if (Common.State.RtInfo.CPU3usage >= 0)
                        {
                            RtStatusList.Items[Row].SubItems[1].Text += " | ";
                            RtStatusList.Items[Row].SubItems[1].Text += Common.State.RtInfo.CPU3usage.ToString("F0").Replace(",", ".");
                        }
                    }
                }
            }
            // Max values are chained the same way but checked separately, so the Value and Max
            // cells can list different numbers of cores.
            if (Common.State.RtInfo.CPU0usageMax >= 0)
            {
                RtStatusList.Items[Row].SubItems[2].Text += Common.State.RtInfo.CPU0usageMax.ToString("F0").Replace(",", ".");
                if (Common.State.RtInfo.CPU1usageMax >= 0)
                {
                    RtStatusList.Items[Row].SubItems[2].Text += " | ";
                    RtStatusList.Items[Row].SubItems[2].Text += Common.State.RtInfo.CPU1usageMax.ToString("F0").Replace(",", ".");
                    if (Common.State.RtInfo.CPU2usageMax >= 0)
                    {
                        RtStatusList.Items[Row].SubItems[2].Text += " | ";
                        RtStatusList.Items[Row].SubItems[2].Text += Common.State.RtInfo.CPU2usageMax.ToString("F0").Replace(",", ".");
                        if (Common.State.RtInfo.CPU3usageMax >= 0)
                        {
                            RtStatusList.Items[Row].SubItems[2].Text += " | ";
                            RtStatusList.Items[Row].SubItems[2].Text += Common.State.RtInfo.CPU3usageMax.ToString("F0").Replace(",", ".");

                        }
                    }
                }
            }
            Row++;

            // Current Test values come from RtInfo, while max/min come from this control's fields.
            // Until the second refresh, Max shows 0 and Min shows 9999999. Replace turns a
            // culture-specific decimal comma from double.ToString into a dot.
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.Test1.ToString().Replace(",", ".");
            RtStatusList.Items[Row].SubItems[2].Text = maxTest1.ToString().Replace(",", "."); ;
            RtStatusList.Items[Row].SubItems[3].Text = minTest1.ToString().Replace(",", "."); ;
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.Test2.ToString().Replace(",", ".");
            RtStatusList.Items[Row].SubItems[2].Text = maxTest2.ToString().Replace(",", ".");
            RtStatusList.Items[Row].SubItems[3].Text = minTest2.ToString().Replace(",", ".");
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.Test3.ToString().Replace(",", ".");
            RtStatusList.Items[Row].SubItems[2].Text = maxTest3.ToString().Replace(",", ".");
            RtStatusList.Items[Row].SubItems[3].Text = minTest3.ToString().Replace(",", ".");
            Row++;
            RtStatusList.Items[Row].SubItems[1].Text = Common.State.RtInfo.Test4.ToString().Replace(",", ".");
            RtStatusList.Items[Row].SubItems[2].Text = maxTest4.ToString().Replace(",", ".");
            RtStatusList.Items[Row].SubItems[3].Text = minTest4.ToString().Replace(",", ".");
            // Rows above maxRowCount will be displayed only in Client version 
            if (RtStatusList.Items.Count > maxRowCount+1)
            {
                // Items.Count exceeds 20 only when the constructor added the client-mode rows, so
                // this block writes rows 20 and 21 only in that mode.
                Row++;
                // Row 20 (ClientStatus) shows the connection flag and the largest transfer time
                // kept by Interface.
                RtStatusList.Items[Row].SubItems[1].Text = Interface.Connected.ToString();
                RtStatusList.Items[Row].SubItems[2].Text = Interface.TimMaxVal.ToString().Replace(",",".");
                Row++;
                // Row 21 (TransferTime[us]) shows the current and largest refresh times kept by
                // AutoRefresh.
                RtStatusList.Items[Row].SubItems[1].Text = AutoRefresh.RefreshTimeVal.ToString().Replace(",","."); 
                RtStatusList.Items[Row].SubItems[2].Text = AutoRefresh.RefreshTimeMax.ToString().Replace(",","."); 
            }
            // Sub-item texts were changed directly, so the list is told to repaint its data once,
            // after all cells are written.
            RtStatusList.InvalidateData();
}
        /// <summary>
        /// Clears every max/min shown on this panel: the RT-side extremes held in the shared state,
        /// this control's own fields, and those of Interface and AutoRefresh. Because HmiCount is
        /// already above 1, the next RefreshData starts tracking again at once.
        /// </summary>
        public void MaxReset()
        {
            // Resets the extremes that RefreshData reads from RtInfo, such as TimeUsedMax and
            // PlcTimeMin.
            AlnoTo.Direct.Common.State.MaxTimeReset();
            RtPerHmiMax = 0;
            maxTest1 = 0;
            maxTest2 = 0;
            maxTest3 = 0;
            maxTest4 = 0;
            // Minimums go back to the sentinel, so RtPerHmi and Test rows show 9999999 as Min
            // until the next refresh replaces it.
            RtPerHmiMin = 9999999;
            minTest1 = 9999999;
            minTest2 = 9999999;
            minTest3 = 9999999;
            minTest4 = 9999999;
            // Resets the transfer-time extremes kept in Interface, whose max appears in row 20 in
            // client mode.
            Interface.TimMinVal = 9999999;
            Interface.TimMaxVal = 0;
            // Clears the maximum refresh time that row 21 shows in client mode.
            AutoRefresh.ClrRefreshTimeMax();
        }
    }
}
