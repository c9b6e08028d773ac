/*
 * Lets the operator choose which tool goes into one cartridge row. The constructor shows the row,
 * cartridge and pocket numbers. It then fills a list with an empty entry plus every eligible
 * tool-table row, each tagged with its row index in brackets. Choosing an entry first checks that
 * editing is allowed. It then parses the bracketed index back out and writes it to the cartridge
 * row held in the row label. Finally it raises refreshRowevent so the owner can redraw, and closes
 * the form.
 */
using AlnoTo;
using TelmeDor;
using CalraDor;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelriMex
{
    public class NCT_SelectionForm : TouchForm
    {
        private System.ComponentModel.IContainer components;
        public ListBox ToolListBox;
        private Label lbCartridge;
        private Label lbPocket;
        private Label PocketText;
        private Label CartridgeText;
        /// <summary>
        /// lbRow's text is the only place the row number survives after construction, and the
        /// selection handler parses it back as the write target.
        /// </summary>
        private Label lbRow;
        private Label RowText;

        public NCT_SelectionForm(int n, int Cartridge, int pocket)
        {
            ChannelIndex = -1;
            InitializeComponent();

            captionBar.MoveBtnVisible = true;

            VelriMex_Language.Culture = TelmeDor.Language.Culture;
            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            captionBar.MoveBtnVisible = true;
            CloseReally = true;
            Caption = VelriMex_Language.toolselect_window_title;

            RowText.Text = VelriMex_Language.cartridge_row + ":";
            CartridgeText.Text = VelriMex_Language.cartridge_cartridge + ":";
            PocketText.Text = VelriMex_Language.cartridge_pot + ":";

            Text = Caption;

            lbRow.Text = n.ToString();
            lbCartridge.Text = Cartridge.ToString();
            lbPocket.Text = pocket.ToString();


            // Row 0 of the tool table is never offered. The scan runs from row 1 to the table
            // length minus one.
            int toollength = AlnoTo.Direct.ToolManagement.ToolTable.getToolTableLength();
            ToolListBox.Items.Add("[" + VelriMex_Language.toolselect_empty + "]");
            string st = "";
            for (int i = 1; i < toollength; i++)
            {
                int id = AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_CartridgeId(i);
                // A tool row is a candidate only if its cartridge id is 0 or 9 and its tool id is
                // positive.
                if (id == 0 || id == 9)
                {
                    int tid = AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_Id(i);
                    if (0 < tid)
                    {
                        // When Cartridge is greater than 9, every candidate is listed. Otherwise a
                        // candidate is listed only if getCartridgeRow_OSizePlace returns 1 for
                        // this cartridge, row and width.
                        if (9 < Cartridge)
                        {
                            AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_NickName(i, ref st);
                            // Entries read e.g. "T12 [5] Drill" for tool id 12 in tool-table row
                            // 5. The selection handler relies on the row index being the first
                            // bracketed text.
                            ToolListBox.Items.Add("T" + tid.ToString() + " [" + i.ToString() + "] " + st);
                        }
                        else
                        {
                            int wd = AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_Width(i);
                            // The width passed to the place check is forced to 0 unless the bit
                            // with value 4 is set in the tool's info word.
                            if ((AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_Info(i) & 4) == 0) wd = 0;
                            if (AlnoTo.Direct.ToolManagement.CartridgeTable.getCartridgeRow_OSizePlace(Cartridge, n, wd) == 1)
                            {
                                AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_NickName(i, ref st);
                                ToolListBox.Items.Add("T" + tid.ToString() + " [" + i.ToString() + "] " + st);
                            }
                        }
                    }
                }
            }

            SetMyFormStyle();
        }

        public override void DoResizeControls()
        {
        }

        public override void StoreOriginalSizes()
        {
        }

        public delegate void refreshRow_delegate();

        /// <summary>
        /// Raised on every path on which the selection handler closes the form, so the owner can
        /// reload the affected row.
        /// </summary>
        public event refreshRow_delegate refreshRowevent;

        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }
        private void SetMyFormStyle()
        {
            SuspendLayout();
            ResumeLayout();
        }
        protected override void OnLoad(EventArgs e)
        {
            // Centres the form on DisplayScreen.ScreenSize with integer division, e.g. a 1024x768
            // screen and a 378x371 form give location (323, 198).
            Location = new Point((DisplayScreen.ScreenSize.Width - Width) / 2, (DisplayScreen.ScreenSize.Height - Height) / 2);
            base.OnLoad(e);
        }

        private void ToolListBox_SelectedValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (AlnoTo.Parameters.Params.NumbOfUsedChannels > 0)
                {
                    // Editing is refused if any used channel is not in edit state 1, unless the
                    // PLC flag enables tool-table editing. The refusal path still raises
                    // refreshRowevent and closes without writing.
                    for (int ch = 0; ch < Config.NumberOfChannels; ch++)
                    {
                        if (AlnoTo.Parameters.Params.Channel[ch].Used && AlnoTo.Channel.State.ChMemState[ch].Edit != 1 && !AlnoTo.Common.State.RtStatus.PLC_ToolTableEditEnable)
                        {
                            VELRETORMessageBox.Show(this, VelriMex_Language.warning_just_edit_mode);
                            refreshRowevent();
                            Close();
                            return;
                        }
                    }
                }
                string s;
                s = (string)ToolListBox.SelectedItem;
                int Row, Tool_Row;
                string[] d;

                // The target cartridge row is the n argument, read back from the label text.
                Row = Convert.ToInt32(lbRow.Text);

                Tool_Row = 0;
                if (s == "[" + VelriMex_Language.toolselect_empty + "]")
                {
                    // Picking the empty entry writes tool row 0 to the cartridge row.
                    Tool_Row = 0;
                }
                else
                {
                    // Splitting "T12 [5] Drill" on both brackets gives "T12 ", "5", " Drill", so
                    // element 1 is the tool-table row, 5.
                    d = s.Split(new char[] { '[', ']' });
                    Tool_Row = Convert.ToInt32(d[1]);

                }
                int res = AlnoTo.Direct.ToolManagement.CartridgeTable.setCartridgeRow_ToolRowId(Row, Tool_Row, true);
                // A negative result is shown as an error, but the owner is still refreshed and the
                // form still closes.
                if (res < 0)
                {
                    VELRETORMessageBox.Show("Write error" + res.ToString());
                }

                refreshRowevent();
                Close();
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(this, ex.Message);
            }
        }

        private void NCT_SelectionForm_Load(object sender, System.EventArgs e)
        {

        }
        #region Windows Forms Designer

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
            this.lbCartridge = new System.Windows.Forms.Label();
            this.lbPocket = new System.Windows.Forms.Label();
            this.PocketText = new System.Windows.Forms.Label();
            this.CartridgeText = new System.Windows.Forms.Label();
            this.ToolListBox = new System.Windows.Forms.ListBox();
            this.RowText = new System.Windows.Forms.Label();
            this.lbRow = new System.Windows.Forms.Label();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(374, 32);
            this.captionBar.Text = "SelectTool";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.lbRow);
            this.ClientPanel.Controls.Add(this.RowText);
            this.ClientPanel.Controls.Add(this.CartridgeText);
            this.ClientPanel.Controls.Add(this.PocketText);
            this.ClientPanel.Controls.Add(this.lbPocket);
            this.ClientPanel.Controls.Add(this.lbCartridge);
            this.ClientPanel.Controls.Add(this.ToolListBox);
            this.ClientPanel.Size = new System.Drawing.Size(374, 335);
            // 
            // lbCartridge
            // 
            this.lbCartridge.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbCartridge.Location = new System.Drawing.Point(186, 3);
            this.lbCartridge.Name = "lbCartridge";
            this.lbCartridge.Size = new System.Drawing.Size(40, 20);
            this.lbCartridge.Text = "";
            // 
            // lbPocket
            // 
            this.lbPocket.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbPocket.Location = new System.Drawing.Point(302, 3);
            this.lbPocket.Name = "lbPocket";
            this.lbPocket.Size = new System.Drawing.Size(67, 20);
            // 
            // PocketText
            // 
            this.PocketText.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.PocketText.Location = new System.Drawing.Point(250, 3);
            this.PocketText.Name = "PocketText";
            this.PocketText.Size = new System.Drawing.Size(50, 20);
            // 
            // CartridgeText
            // 
            this.CartridgeText.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.CartridgeText.Location = new System.Drawing.Point(100, 3);
            this.CartridgeText.Name = "CartridgeText";
            this.CartridgeText.Size = new System.Drawing.Size(85, 20);
            // 
            // ToolListBox
            // 
            this.ToolListBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ToolListBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.ToolListBox.Location = new System.Drawing.Point(0, 27);
            this.ToolListBox.Name = "ToolListBox";
            this.ToolListBox.Size = new System.Drawing.Size(374, 308);
            this.ToolListBox.TabIndex = 0;
            this.ToolListBox.SelectedValueChanged += new System.EventHandler(this.ToolListBox_SelectedValueChanged);
            // 
            // RowText
            // 
            this.RowText.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.RowText.Location = new System.Drawing.Point(3, 3);
            this.RowText.Name = "RowText";
            this.RowText.Size = new System.Drawing.Size(40, 20);
            // 
            // lbRow
            // 
            this.lbRow.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbRow.Location = new System.Drawing.Point(45, 3);
            this.lbRow.Name = "lbRow";
            this.lbRow.Size = new System.Drawing.Size(40, 20);
            // 
            // NCT_SelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(378, 371);
            this.ClientSizeMain = new System.Drawing.Size(374, 335);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "NCT_SelectionForm";
            this.Text = "SelectTool";
            this.Load += new System.EventHandler(this.NCT_SelectionForm_Load);
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
