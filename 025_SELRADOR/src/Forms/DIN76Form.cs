/*
 * Shows DIN 76 rows in the inherited grid, beside an input panel and a help box. It switches
 * between the external table DIN76.DIN76_E and the internal table DIN76I.DIN76_I when DinData
 * raises threadPlaceValue. Each switch resets DinTable and the grid columns and rebuilds them; the
 * builders shift some fields of every table item before turning it into a row. OkBtn_Click stores
 * the corner, direction, runout type, length type and current row. CalcDin76 then sends them to
 * the external or internal calculation, chosen by the place flag at the moment of the call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using static TelmeDor.DataListView;
using CalraDor;
using SELRADOR.SubOpData.TurnContourPanelInputlisItem;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using SELRADOR.MainCtrls;
using System.ComponentModel;
using SELRADOR.InputData;
using System.Drawing;



namespace SELRADOR.Forms
{
    public class DIN76Form : DatalistFormBase
    {
        #region private fields
        DataRow selectedDinItem;
        DataTable DinTable = new DataTable("DIN76Table");
        Din76PanelInput DinData = new Din76PanelInput();
        /// <summary>
        /// Runout and length types from the panel; both stay 0 until the first OkBtn_Click.
        /// </summary>
        int type;
        int length;
        /// <summary>
        /// Selects the table that GetDIN76Data builds and the calculation that CalcDin76 calls. It
        /// starts on the external table and changes only through DinPanelInput1_threadPlaceValue.
        /// </summary>
        bool selectedTypIsExt = true;
        bool dirIsLeft = true;
        bool startpisCorner = true;
        private IContainer components;
        private SubOpData.SubOperationPanel dinPanelInput1;
        private HelpBox helpBox1;
        #endregion

        #region public constructors
        public DIN76Form(Control iParent) : base(iParent)
        {
            InitializeComponent();

            SetParent(iParent);
            SetMultiChannel = false;

            GetDIN76Data();

            // Has to follow GetDIN76Data, because the layout is derived from the number of grid
            // columns.
            ResizeListView();

            DinData.AddControls(true);     //összerakja a DinData adathordozót
            dinPanelInput1.Visible = true;
            DinData.threadPlaceValue += new SELRADOR.SubOpData.TurnContourPanelInputlisItem.Din76PanelInput.ThreadPlaceChanged(this.DinPanelInput1_threadPlaceValue);
            DinData.InputFocusValue += new

                SELRADOR.InputData.InputDataBase.FocusEvent(this.DinPanelInput1_InputFocusValue);
        }

        private void ResizeListView()
        {
            this.SuspendLayout();

            int listXloc = ClientPanel.Location.X + padding;
            int dinYloc = dinPanelInput1.Location.Y;
            // Each column is added 50 px wide; for the eight columns the external builder passes
            // to AddColumns, this gives 8 * 50 + 21 = 421 px.
            int listCols = listViewVELRETOR.Columns.Count * 50 + 21;
            // dinXloc is the new client width: the list, the panel and three paddings. hbXloc is
            // the x position of both the panel and the help box: the list width plus two paddings.
            int dinXloc = listCols + dinPanelInput1.Width + 3 * padding;
            int hbXloc = dinXloc - dinPanelInput1.Width - padding;
            this.ClientSize = new System.Drawing.Size(dinXloc, 650);
            // ClientSizeMain and ClientPanel are kept 4 px narrower than the client area, with a
            // fixed height of 624.
            base.ClientSizeMain = new System.Drawing.Size(this.ClientSize.Width - 4, 624);
            ClientPanel.Size = new Size(this.ClientSize.Width - 4, 624);
            // The panel takes the height left after one padding, the caption bar and a square help
            // box whose side equals the panel width.
            int dinHeight = ClientPanel.Height - padding - dinPanelInput1.Width - captionBar.Height;
            int hbYloc = dinYloc + dinHeight + padding;
            dinPanelInput1.Location = new Point(hbXloc, dinYloc);
            dinPanelInput1.Size = new System.Drawing.Size(dinPanelInput1.Width, dinHeight);
            listViewVELRETOR.Location = new Point(listXloc, dinYloc);
            listViewVELRETOR.Size = new Size(listCols, listViewVELRETOR.Height);
            helpBox1.Location = new System.Drawing.Point(hbXloc, hbYloc);
            helpBox1.Size = new System.Drawing.Size(dinPanelInput1.Width, dinPanelInput1.Width);
            this.Text = "DIN 76";
            captionBar.Text = "DIN 76";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Only the table and the grid columns are rebuilt here; the layout keeps the sizes set in
        /// the constructor.
        /// </summary>
        private void DinPanelInput1_threadPlaceValue(bool external)
        {
            selectedTypIsExt = external;
            GetDIN76Data();
        }

        public DIN76Form() { }


        private void DinPanelInput1_InputFocusValue(object sender, EventArgs e, string iHelpText, string iHelpImg, string iPanelName)
        {
            helpBox1.MyImage = iHelpImg;
            helpBox1.MyDescriptionText = iHelpText;
        }


        private void GetDIN76Data()
        {
            try
            {
                // Reset drops the columns as well as the rows, so the next builder can add its own
                // column set without name clashes; the grid columns are cleared for the same
                // reason.
                DinTable.Reset();
                listViewVELRETOR.Columns.Clear();
                if (selectedTypIsExt)
                    GetDIN76EData();
                else
                    GetDIN76IData();
            }
            catch (Exception exError)
            {
                // On failure the table may be left partly built, with the grid columns already
                // cleared.
                myMessage.ShowMessageBox(this, lorleToLang.Message_Error + "\r\n" + exError.Message);
            }


        }

        private void GetDIN76IData()
        {
            listViewVELRETOR.RowHeadersVisible = false;
            listViewVELRETOR.SelectFullRow = true;
            listViewVELRETOR.RowHeadersText = "";
            DinTable.Columns.Add(new DataColumn("p", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("d nominal", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("e1", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("e2", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("e3", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("dg", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("g1 minA", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("g1 minB", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("g2 maxA", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("g2 maxB", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("r", Type.GetType("System.Double")));
            // Columns 2 to 4 (e1, e2, e3) are in the table but get no grid column, so eight of the
            // eleven are shown.
            for (int i = 0; i < DinTable.Columns.Count; i++) if (i != 2 && i != 3 && i != 4)
                    AddColumns(DinTable.Columns[i].ColumnName, 50, true, false);
            foreach (SubOpData.ContourPanelInputlistItem.DIN76I din in SubOpData.ContourPanelInputlistItem.DIN76I.DIN76_I)
            {
                // Dg, G1minA and G1minB are saved so they can be put back after the row is added.
                double Din76_dgTesztValue = din.Dg;

                double Din76_G1minATest = din.G1minA;

                double Din76_G1minBTest = din.G1minB;



                // For an item with Dg = a, G1minA = b and G1minB = c, the row is built while E1,
                // E2 and E3 hold a, b and c. At the same time Dg, G1minA and G1minB hold the
                // G2maxA, G2maxB and Rappr values.
                din.E1 = Din76_dgTesztValue;

                din.E2 = Din76_G1minATest;

                din.E3 = Din76_G1minBTest;



                din.Dg = din.G2maxA;

                din.G1minA = din.G2maxB;

                din.G1minB = din.Rappr;



                DinTable.Rows.Add((object[])din);



                // Only Dg, G1minA and G1minB get their values back; E1, E2 and E3 keep the copies
                // in the shared table item.
                din.Dg = Din76_dgTesztValue;

                din.G1minA = Din76_G1minATest;

                din.G1minB = Din76_G1minBTest;
            }
            BindingSource bs = new BindingSource(new DataView(DinTable), "");

            listViewVELRETOR.DataSource = bs;
        }

        private void GetDIN76EData()
        {

            listViewVELRETOR.RowHeadersVisible = false;
            listViewVELRETOR.SelectFullRow = true;
            listViewVELRETOR.RowHeadersText = "";
            DinTable.Columns.Add(new DataColumn("p", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("d nominal", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("x1 max", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("x2 max", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("a1 max", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("a2 max", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("a3 max", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("dg", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("g1 minA", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("g1 minB", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("g2 maxA", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("g2 maxB", Type.GetType("System.Double")));
            DinTable.Columns.Add(new DataColumn("r", Type.GetType("System.Double")));
            // Columns 2 to 6 (x1 max to a3 max) get no grid column, so eight of the thirteen are
            // shown.
            for (int i = 0; i < DinTable.Columns.Count; i++) if (i != 2 && i != 3 && i != 4 && i != 5 && i != 6)
                    AddColumns(DinTable.Columns[i].ColumnName, 50, true, false);
            foreach (SubOpData.ContourPanelInputlistItem.DIN76 din in SubOpData.ContourPanelInputlistItem.DIN76.DIN76_E)
            {
                // Before the conversion, X1max to A3max receive Dg, G1minA, G1minB, G2maxA and
                // G2maxB, and Dg receives Rappr.
                double din76_dgTest = din.Dg;

                din.X1max = din76_dgTest;

                din.X2max = din.G1minA;

                din.A1max = din.G1minB;

                din.A2max = din.G2maxA;

                din.A3max = din.G2maxB;

                din.Dg = din.Rappr;

                DinTable.Rows.Add((object[])din);

                // Only Dg is restored afterwards; X1max to A3max keep the copied values in the
                // shared table item.
                din.Dg = din76_dgTest;

            }
            BindingSource bs = new BindingSource(new DataView(DinTable), "");

            listViewVELRETOR.DataSource = bs;
        }

        public List<string> CalcDin76(double xCurrent, double zCurrent, ref bool startIsCorner)
        {
            // The caller receives the start-point choice through startIsCorner, together with the
            // calculated result.
            startIsCorner = startpisCorner;

            // The place flag is read here rather than stored at OK, so it reflects the last
            // threadPlaceValue event.
            if (selectedTypIsExt)
                return DIN76.CalcDIN76_E(selectedDinItem, xCurrent, zCurrent, startpisCorner, dirIsLeft, type, length);
            else
                return DIN76I.CalcDIN76_I(selectedDinItem, xCurrent, zCurrent, startpisCorner, dirIsLeft, type, length);
        }

        protected override void OkBtn_Click(object sender, EventArgs e)
        {
            // The options are read on every click; the row and DialogResult are set only when the
            // grid has a current row.
            startpisCorner = DinData.SelectedIsCorner();
            dirIsLeft = DinData.SelectedIsLeft();
            type = DinData.SelectedRunoutType();
            length = DinData.SelectedLengthType();


            if (listViewVELRETOR.CurrentRowIndex > -1)
            {
                // Indexes DinTable by grid position, so grid order has to match table order.
                selectedDinItem = DinTable.Rows[listViewVELRETOR.CurrentRowIndex];
                DialogResult = DialogResult.OK;
                if (!GetCallClosed)
                    this.Close();
            }
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // After base.OnLoad, fills the panel with DinData's input list and then lets DinData
            // refresh it.
            dinPanelInput1.AddControls(DinData.GetWindowInputList());
            DinData.RefreshOnVisible();
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (DinData != null)
            {
                // Delegates compare by target and method, so these new instances remove both of
                // the constructor's subscriptions.
                DinData.threadPlaceValue -= new SELRADOR.SubOpData.TurnContourPanelInputlisItem.Din76PanelInput.ThreadPlaceChanged(this.DinPanelInput1_threadPlaceValue);
                DinData.InputFocusValue -= new SELRADOR.InputData.InputDataBase.FocusEvent(this.DinPanelInput1_InputFocusValue);
            }

            base.OnHandleDestroyed(e);
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ResizeListView in the constructor replaces the sizes and positions set here, except the
        /// panel's width and top, which it reuses.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 650);
            this.Text = "DIN76Form";
            this.dinPanelInput1 = new SELRADOR.SubOpData.SubOperationPanel();
            this.helpBox1 = new SELRADOR.MainCtrls.HelpBox();
            this.SuspendLayout();
            //
            // captionBar
            //
            this.captionBar.Size = new System.Drawing.Size(896, 22);
            this.captionBar.Text = "DIN76Form";
            //
            // ClientPanel
            //
            this.ClientPanel.Size = new System.Drawing.Size(896, 424);
            this.dinPanelInput1.AutoScroll = true;
            this.dinPanelInput1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dinPanelInput1.InputEnable = true;
            this.dinPanelInput1.Location = new System.Drawing.Point(631, 13);
            this.dinPanelInput1.Name = "dinPanelInput1";
            this.dinPanelInput1.Size = new System.Drawing.Size(255, 401);
            this.dinPanelInput1.TabIndex = 1;
            this.helpBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.helpBox1.Location = new System.Drawing.Point(341, 220);
            this.helpBox1.Margin = new System.Windows.Forms.Padding(0);
            this.helpBox1.Name = "helpBox1";
            this.helpBox1.Size = new System.Drawing.Size(255, 390);
            this.helpBox1.TabIndex = 4;
            //
            // DIN76Form
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 450);
            this.ClientSizeMain = new System.Drawing.Size(716, 424);
            this.Location = new System.Drawing.Point(0, 0);
            this.ClientPanel.Controls.Add(this.dinPanelInput1);
            this.ClientPanel.Controls.Add(this.helpBox1);
            this.Name = "DIN76Form";
            this.Text = "DIN76Form";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
