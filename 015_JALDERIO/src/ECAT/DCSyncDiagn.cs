/*
 * Shows EtherCAT distributed-clock synchronization diagnostics as a read-only style table of nine
 * rows by four columns inside a WinForms user control. The constructor builds the child controls
 * and then lays out the column headers and row labels. Outside code calls DataFill to read a
 * DcDiagnostic snapshot through GetSyncDiagn and write its counts into fixed cells, or dashes when
 * the read reports anything but 1. A bottom panel, hidden at start, holds two check boxes and a
 * numeric box whose clicks send slave-mode settings under the codes 5000, 5001 and 5002.
 */
using System;
using System.Windows.Forms;

using TelmeDor;
using CalraDor;

namespace JALDERIO.ECAT
{
    public class DCSyncDiagn : UserControl
    {
        //----------------------------------------------------------------------------
        // 宣言部
        //----------------------------------------------------------------------------
        private System.ComponentModel.IContainer components = null;
        private DataListView dListData;
        private Panel panelTEST;
        private NumericTextBox numericTextBCommErr;
        private CheckBox checkBoxComErr;
        private CheckBox checkBoxSyncDis;

        //----------------------------------------------------------------------------
        // 作成・破棄
        //----------------------------------------------------------------------------
        // コンストラクタ
        public DCSyncDiagn()
        {
            // Must run before dListData_Coloumn, because it is what creates dListData and the
            // other controls the later setup touches.
            InitializeComponent();

            // 起動時初期化処理（処理のみ・コモン表示が固定ならこっちで）

            // データリスト初期化
            dListData_Coloumn();
        }

        // データリスト列初期化
        private void dListData_Coloumn()
        {
            // Any exception during setup is swallowed, so a failure part way leaves the table with
            // fewer rows or columns and no message.
            try
            {
                this.dListData.RowHeadersVisible = true;
                this.dListData.RowHeadersTextMax = "XXX.";      // ヘッダ欄の幅指定

                // 見出し消し
                this.dListData.CaptionVisible = false;

                // カラー設定
                this.dListData.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack,
                     Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
                     Display.ColorActiveCaptionText , Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);

                // テーブルスタイルの作成
                DataListView.DataColumnItem col;
                // Four columns in a fixed order: count and percent for negative deviations, then
                // count and percent for positive ones; DataFill relies on these as column indices
                // 0 to 3.
                for (int s = 0; s < 4; s++)
                {
                    col = new DataListView.DataColumnItem();
                    dListData.Columns.Add(col);

                    col.CellType = TelmeDor.CellType.Text;
                    col.TextAlign = TextAlignH.Left;    // 部分に左寄せ
                    col.Width = 70;

                    col.CellType = TelmeDor.CellType.Text;
                    col.TextAlign = TextAlignH.Left;

                    // ヘッダ欄の文字を指定する場合は、ここで指定
                    if (s == 0)
                        col.Text = ZentaDex_Resource.DCDIAGN_COUNT + "[-]";
                    else if (s == 1)
                        col.Text = ZentaDex_Resource.DCDIAGN_PERCENT + "[-]";
                    else if (s == 2)
                        col.Text = ZentaDex_Resource.DCDIAGN_COUNT + "[+]";
                    else if (s == 3)
                        col.Text = ZentaDex_Resource.DCDIAGN_PERCENT + "[+]";
                }

                //リストビューの見出し(行首)ヘッダーテキスト
                dListData.RowHeadersText = ZentaDex_Resource.DCDIAGN_DEVIATION;
                dListData.RowHeadersTextMax = ZentaDex_Resource.DCDIAGN_DEVIATION + " ";      // ヘッダ欄の幅指定

                //==================================================
                // テーブルスタイルの作成
                for (int i = 0; i < 9; i++)
                {
                    // Row i here becomes Items[i] in DataFill: rows 0 to 6 are the deviation
                    // bands, row 7 the sum and row 8 the actual value.
                    DataListViewItem listItem = new DataListViewItem();
                    dListData.Items.Add(listItem);
                    switch (i)
                    {
                        case (0):
                            listItem.Text = "  <1";
                            break;
                        case (1):
                            listItem.Text = "  <5";
                            break;
                        case (2):
                            listItem.Text = "  <10";
                            break;
                        case (3):
                            listItem.Text = "  <20";
                            break;
                        case (4):
                            listItem.Text = "  <50";
                            break;
                        case (5):
                            listItem.Text = "  <100";
                            break;
                        case (6):
                            listItem.Text = "  >300";
                            break;
                        case (7):
                            listItem.Text = ZentaDex_Resource.DCDIAGN_SUM;
                            break;
                        case (8):
                            listItem.Text = "Actual";
                            break;
                    }

                    // Adds one blank subitem per column, four in all, so DataFill can assign
                    // SubItems[0] through SubItems[3] without creating them.
                    for (int j = 0; j < dListData.Columns.Count; j++)
                    {
                        listItem.SubItems.Add("");
                    }
                }

                // コモンセル設定
                dListData.InvalidateColumn();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 取得データセット
        /// </summary>
        public void DataFill()
        {
             try
            {
                AlnoTo.Direct.EtherCAT.State.DcDiagnostic timeErr = new AlnoTo.Direct.EtherCAT.State.DcDiagnostic();
            // The snapshot is filled by reference; only a return value of exactly 1 counts as
            // valid data.
            if (AlnoTo.Direct.EtherCAT.State.GetSyncDiagn(ref timeErr) == 1)
            {
                // Column 0 takes the negative-side band counts directly from the snapshot.
                dListData.Items[0].SubItems[0].Text = timeErr.BelowOneNeg.ToString();
                dListData.Items[1].SubItems[0].Text = timeErr.BelowFiveNeg.ToString();
                dListData.Items[2].SubItems[0].Text = timeErr.BelowTenNeg.ToString();
                dListData.Items[3].SubItems[0].Text = timeErr.BelowTwenNeg.ToString();
                dListData.Items[4].SubItems[0].Text = timeErr.BelowFiftNeg.ToString();
                dListData.Items[5].SubItems[0].Text = timeErr.BelowHundNeg.ToString();
                dListData.Items[6].SubItems[0].Text = timeErr.OverThrHundNeg.ToString();
                // The sum row is blanked in both count columns rather than computed.
                dListData.Items[7].SubItems[0].Text = "";
                // Row 8 uses its cells differently: column 0 is the actual deviation, column 2 the
                // integer value and column 3 the deviation error.
                dListData.Items[8].SubItems[0].Text = timeErr.ActDeviation.ToString();

                // Positive-side counts are derived as total minus negative, for example BelowFive
                // 12 and BelowFiveNeg 5 give 7 in column 2.
                dListData.Items[0].SubItems[2].Text = (timeErr.BelowOne - timeErr.BelowOneNeg).ToString();
                dListData.Items[1].SubItems[2].Text = (timeErr.BelowFive - timeErr.BelowFiveNeg).ToString();
                dListData.Items[2].SubItems[2].Text = (timeErr.BelowTen - timeErr.BelowTenNeg).ToString();
                dListData.Items[3].SubItems[2].Text = (timeErr.BelowTwen - timeErr.BelowTwenNeg).ToString();
                dListData.Items[4].SubItems[2].Text = (timeErr.BelowFift - timeErr.BelowFiftNeg).ToString();
                dListData.Items[5].SubItems[2].Text = (timeErr.BelowHund - timeErr.BelowHundNeg).ToString();
                dListData.Items[6].SubItems[2].Text = (timeErr.OverThrHund - timeErr.OverThrHundNeg).ToString();
                dListData.Items[7].SubItems[2].Text = "";
                dListData.Items[8].SubItems[2].Text = timeErr.ActIntValue.ToString();
                dListData.Items[8].SubItems[3].Text = timeErr.ActDevErr.ToString();
            }
            else
            {
               // Fills all four columns of all nine rows with "-" so stale numbers from an earlier
               // read are not shown as current.
               for (int i = 0; i < 4; i++)
                {
                    dListData.Items[0].SubItems[i].Text = "-";
                    dListData.Items[1].SubItems[i].Text = "-";
                    dListData.Items[2].SubItems[i].Text = "-";
                    dListData.Items[3].SubItems[i].Text = "-";
                    dListData.Items[4].SubItems[i].Text = "-";
                    dListData.Items[5].SubItems[i].Text = "-";
                    dListData.Items[6].SubItems[i].Text = "-";
                    dListData.Items[7].SubItems[i].Text = "-";
                    dListData.Items[8].SubItems[i].Text = "-";
                }
            }
            }
            catch
            {
            }
        }

        private void checkBoxComErr_Click(object sender, EventArgs e)
        {
            try
            {
                // The text is converted to a byte, so "5" sends 5; text that is empty, non-numeric
                // or outside 0 to 255 throws, the catch swallows it, and the 5002 setting below is
                // then not sent either.
                AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(5001, Convert.ToByte(numericTextBCommErr.Text));   //5msec
                // Convert.ToByte on a bool sends 1 when checked and 0 when not.
                AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(5002, Convert.ToByte(checkBoxComErr.Checked));
            }
            catch 
            {
            }
        }

        /// <summary>
        /// A CheckBox toggles Checked before raising Click, so the handler sees the new state.
        /// </summary>
        private void checkBoxSyncDis_Click(object sender, EventArgs e)
        {
            // Unlike the handler above, no try block surrounds this call, so an exception from
            // SetSlaveMode propagates to the caller.
            AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(5000, Convert.ToByte(checkBoxSyncDis.Checked));
        }

        //----------------------------------------------------------------------------
        // 破棄
        //----------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; child controls are released by the
            // base Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the list to fill the control and the 31-pixel test panel to the bottom; the panel
        /// starts invisible, so its check boxes only act once other code shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.dListData = new TelmeDor.DataListView();
            this.panelTEST = new System.Windows.Forms.Panel();
            this.numericTextBCommErr = new TelmeDor.NumericTextBox();
            this.checkBoxComErr = new System.Windows.Forms.CheckBox();
            this.checkBoxSyncDis = new System.Windows.Forms.CheckBox();
            this.panelTEST.SuspendLayout();
            this.SuspendLayout();

            //
            // dListData
            //
            this.dListData.BackColor = System.Drawing.SystemColors.Window;
            this.dListData.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dListData.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dListData.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dListData.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dListData.CaptionText = "";
            this.dListData.CaptionTextUnit = "";
            this.dListData.CaptionVisible = true;
            this.dListData.CurrentRowIndex = -1;
            this.dListData.DataSource = null;
            this.dListData.DataSourceIDIndexToFixText = 0;
            this.dListData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dListData.EnableRowGoto = false;
            this.dListData.EnterToNext = true;
            this.dListData.Location = new System.Drawing.Point(0, 0);
            this.dListData.Name = "dListData";
            this.dListData.ReadOnly = false;
            this.dListData.RowGotoText = "";
            this.dListData.RowHeadersCommon = 0;
            this.dListData.RowHeadersText = "";
            this.dListData.RowHeadersTextMax = "";
            this.dListData.RowHeadersVisible = true;
            this.dListData.SearchNextNoLabel = false;
            this.dListData.SelectFullRow = true;
            this.dListData.Size = new System.Drawing.Size(310, 119);
            this.dListData.TabIndex = 0;

            //
            // panelTEST
            //
            this.panelTEST.Controls.Add(this.numericTextBCommErr);
            this.panelTEST.Controls.Add(this.checkBoxComErr);
            this.panelTEST.Controls.Add(this.checkBoxSyncDis);
            this.panelTEST.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelTEST.Location = new System.Drawing.Point(0, 119);
            this.panelTEST.Name = "panelTEST";
            this.panelTEST.Size = new System.Drawing.Size(310, 31);
            this.panelTEST.TabIndex = 1;
            this.panelTEST.Visible = false;

            //
            // numericTextBCommErr
            //
            this.numericTextBCommErr.AllEnabled = false;
            this.numericTextBCommErr.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.numericTextBCommErr.AutoBackColor = false;
            this.numericTextBCommErr.LimitValEnable = false;
            this.numericTextBCommErr.Location = new System.Drawing.Point(266, 5);
            this.numericTextBCommErr.MaxVal = 0;
            this.numericTextBCommErr.MinVal = 0;
            this.numericTextBCommErr.Name = "numericTextBCommErr";
            this.numericTextBCommErr.Size = new System.Drawing.Size(32, 20);
            this.numericTextBCommErr.TabIndex = 80;
            this.numericTextBCommErr.Text = "5";
            this.numericTextBCommErr.VisibleDecimal = true;
            this.numericTextBCommErr.VisibleHashMark = false;
            this.numericTextBCommErr.VisibleIncrement = false;
            this.numericTextBCommErr.VisibleNegative = true;

            //
            // checkBoxComErr
            //
            this.checkBoxComErr.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxComErr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxComErr.Location = new System.Drawing.Point(135, 5);
            this.checkBoxComErr.Name = "checkBoxComErr";
            this.checkBoxComErr.Size = new System.Drawing.Size(125, 20);
            this.checkBoxComErr.TabIndex = 79;
            this.checkBoxComErr.Text = "Communication Error";
            this.checkBoxComErr.Click += new System.EventHandler(this.checkBoxComErr_Click);

            //
            // checkBoxSyncDis
            //
            this.checkBoxSyncDis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSyncDis.Location = new System.Drawing.Point(3, 5);
            this.checkBoxSyncDis.Name = "checkBoxSyncDis";
            this.checkBoxSyncDis.Size = new System.Drawing.Size(110, 20);
            this.checkBoxSyncDis.TabIndex = 78;
            this.checkBoxSyncDis.Text = "Synchron Disable ";
            this.checkBoxSyncDis.Click += new System.EventHandler(this.checkBoxSyncDis_Click);

            //
            // DCSyncDiagn
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.dListData);
            this.Controls.Add(this.panelTEST);
            this.Name = "DCSyncDiagn";
            this.Size = new System.Drawing.Size(310, 150);
            this.panelTEST.ResumeLayout(false);
            this.panelTEST.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
