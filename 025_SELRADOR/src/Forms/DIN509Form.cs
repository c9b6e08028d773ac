/*
 * Shows the DIN 509 rows from DIN509.DIN509EF in the inherited grid, next to an input panel and a
 * help box, and keeps the user's choice for a later calculation. The constructor builds the table
 * first and then sizes the layout from its column count. OkBtn_Click copies the four options from
 * DinData and the current grid row into fields. CalcDin509 passes those fields to
 * DIN509.CalcDin509, so it uses the choices from the last OK, or the defaults if there was none.
 * The help box follows the focus event of DinData, which is subscribed in the constructor and
 * removed in OnHandleDestroyed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using static TelmeDor.DataListView;
using CalraDor;
using SELRADOR.SubOpData.TurnContourPanelInputlisItem;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using System.ComponentModel;
using SELRADOR.InputData;
using SELRADOR.MainCtrls;

namespace SELRADOR.Forms
{
    public class DIN509Form : DatalistFormBase
    {
        #region private fields
        /// <summary>
        /// Set only by OkBtn_Click, and only when the grid has a current row; until then it stays
        /// null.
        /// </summary>
        DataRow selectedDinItem;
        DataTable DinTable = new DataTable("DIN509Table");
        DinPanelInput DinData = new DinPanelInput();
        /// <summary>
        /// These four flags start true and keep that value for CalcDin509 until OkBtn_Click reads
        /// them from the panel.
        /// </summary>
        bool selecTedTipIsF = true;
        bool startPtIsCorner = true;
        bool dirIsLeft = true;
        bool posIsExternal = true;
        private IContainer components;
        private SubOpData.SubOperationPanel dinPanelInput1;
        private HelpBox helpBox1;
        #endregion

        #region public constructors
        public DIN509Form(Control iParent) : base(iParent)
        {
            InitializeComponent();

            SetParent(iParent);
            SetMultiChannel = false;

            // Must run before the resize, which derives the list width from
            // DinTable.Columns.Count.
            GetDIN509Data();

            ResizePanelInputAndListView();

            DinData.AddControls(true); //összerakja a DinData adathordozót
            dinPanelInput1.Visible = true;
            // Paired with the removal in OnHandleDestroyed, so DinData stops calling this form
            // once its handle is gone.
            DinData.InputFocusValue += new SELRADOR.InputData.InputDataBase.FocusEvent(this.DinPanelInput1_InputFocusValue);
        }

        private void ResizePanelInputAndListView()
        {
            int formHeigth = ClientPanel.Height;
            int padding = this.padding;
            int captionHeigth = captionBar.Height;
            // Each grid column is added 50 px wide in GetDIN509Data, so the six columns give 6 *
            // 50 + 21 = 321 px.
            int dinPanelWidth = DinTable.Columns.Count * 50 + 21;
            int dinPanelHigth = ClientPanel.Width - padding - listViewVELRETOR.Width - padding;
            int dinPanelHeigth = ClientPanel.Height  - padding - captionBar.Height -
                dinPanelHigth ;
            // helpBoxHeigth is used as the x position of both the input panel and the help box:
            // the list width plus two paddings, to the right of the list.
            int helpBoxHeigth = dinPanelWidth + 2 * padding;
            int dinXloc = ClientPanel.Location.Y - padding;
            int listXloc = ClientPanel.Location.X + padding;
            int listYloc = ClientPanel.Location.Y - padding;
            int hbYloc = dinXloc + dinPanelHeigth + padding;
            this.SuspendLayout();
            // Moves the form left by half of the difference between the old and the new width. The
            // next statement then resizes it to the list, the panel and three paddings, and the
            // form stays centred on its old middle.
            this.Location = new System.Drawing.Point(this.Location.X + 
                (this.ClientSize.Width - dinPanelWidth - dinPanelHigth- 3 * padding) / 2, this.Location.Y);
            this.ClientSize = new System.Drawing.Size(dinPanelWidth + dinPanelHigth + 3 * padding,
                this.ClientSize.Height);
            dinPanelInput1.Location = new Point(helpBoxHeigth, dinXloc);
            dinPanelInput1.Size = new System.Drawing.Size(dinPanelHigth, dinPanelHeigth);
            listViewVELRETOR.Location = new Point(listXloc, listYloc);
            listViewVELRETOR.Size = new Size(dinPanelWidth, listViewVELRETOR.Height);
            helpBox1.Location = new System.Drawing.Point(helpBoxHeigth, hbYloc);
            // The help box is square, with dinPanelHigth as its side, and sits one padding below
            // the panel.
            helpBox1.Size = new System.Drawing.Size(dinPanelHigth, dinPanelHigth);
            this.Text = "DIN 509";
            captionBar.Text = "DIN 509";
            this.ResumeLayout(false);
        }

        public DIN509Form() { }


        private void DinPanelInput1_InputFocusValue(object sender, EventArgs e, string iHelpText, string iHelpImg, string iPanelName)
        {
            helpBox1.MyImage = iHelpImg;
            helpBox1.MyDescriptionText = iHelpText;
        }


        /// <summary>
        /// a DinTable-be dobja be az értékeket a megadott oszlopnevekkel
        /// </summary>

        private void GetDIN509Data()
        {
            try
            {
                listViewVELRETOR.RowHeadersVisible = false;
                listViewVELRETOR.SelectFullRow = true;
                listViewVELRETOR.RowHeadersText = "";
                // DataRowCollection.Add(object[]) fills columns by position, so this column order
                // has to match the order of the values in the array that each DIN509 converts to.
                DinTable.Columns.Add(new DataColumn("r", Type.GetType("System.Double")));
                DinTable.Columns.Add(new DataColumn("t1", Type.GetType("System.Double")));
                DinTable.Columns.Add(new DataColumn("t2", Type.GetType("System.Double")));
                DinTable.Columns.Add(new DataColumn("f", Type.GetType("System.Double")));
                DinTable.Columns.Add(new DataColumn("g", Type.GetType("System.Double")));
                DinTable.Columns.Add(new DataColumn("d", Type.GetType("System.Double")));

                for (int i = 0; i < DinTable.Columns.Count; i++)
                    AddColumns(DinTable.Columns[i].ColumnName, 50, true, false);

                foreach (SubOpData.ContourPanelInputlistItem.DIN509 din in SubOpData.ContourPanelInputlistItem.DIN509.DIN509EF)
                {
                    DinTable.Rows.Add((object[])din);
                }
                // OkBtn_Click looks up DinTable.Rows by the grid's CurrentRowIndex, so it relies
                // on the grid showing rows in table order.
                BindingSource bs = new BindingSource(new DataView(DinTable), "");

                listViewVELRETOR.DataSource = bs;
            }
            catch (Exception exError)
            {
                // A failure here leaves the table with whatever columns and rows were added before
                // it, and the form still opens.
                myMessage.ShowMessageBox(this, lorleToLang.Message_Error + "\r\n" + exError.Message);
            }
        }

        /// <summary>
        /// Returns the start-point choice through startIsCorner, so the caller gets it together
        /// with the result of DIN509.CalcDin509.
        /// </summary>
        public List<string> CalcDin509(double xCurrent, double zCurrent, ref bool startIsCorner)
        {
            startIsCorner = startPtIsCorner;
            return DIN509.CalcDin509(selectedDinItem, xCurrent, zCurrent, selecTedTipIsF, startPtIsCorner, dirIsLeft, posIsExternal);
        }

        protected override void OkBtn_Click(object sender, EventArgs e)
        {
            // The options are read on every click, even when no row is current and the dialog
            // stays open.
            selecTedTipIsF = DinData.SelectedIsF();
            startPtIsCorner = DinData.SelectedIsCorner();
            dirIsLeft = DinData.SelectedIsLeft();
            posIsExternal = DinData.SelectedIsExt();
            if (listViewVELRETOR.CurrentRowIndex > -1)
            {
                selectedDinItem = DinTable.Rows[listViewVELRETOR.CurrentRowIndex];
                DialogResult = DialogResult.OK;
                // When GetCallClosed is true, the form is not closed here.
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
                // A new delegate with the same target and method equals the one added, so this
                // removes the constructor's subscription.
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
        /// The sizes and positions set here are replaced by ResizePanelInputAndListView in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 650);
            this.Text = "DIN509Form";
            this.dinPanelInput1 = new SELRADOR.SubOpData.SubOperationPanel();
            this.helpBox1 = new SELRADOR.MainCtrls.HelpBox();
            this.SuspendLayout();
            //
            // captionBar
            //
            this.captionBar.Size = new System.Drawing.Size(797, 22);
            this.captionBar.Text = "DIN509Form";
            //
            // ClientPanel
            //
            this.ClientPanel.Size = new System.Drawing.Size(797, 624);
            this.dinPanelInput1.AutoScroll = true;
            this.dinPanelInput1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dinPanelInput1.InputEnable = true;
            this.dinPanelInput1.Location = new System.Drawing.Point(533, 30);
            this.dinPanelInput1.Name = "dinPanelInput1";
            this.dinPanelInput1.Size = new System.Drawing.Size(255, 170);
            this.dinPanelInput1.TabIndex = 1;
            this.helpBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.helpBox1.Location = new System.Drawing.Point(341, 220);
            this.helpBox1.Margin = new System.Windows.Forms.Padding(0);
            this.helpBox1.Name = "helpBox1";
            this.helpBox1.Size = new System.Drawing.Size(255, 390);
            this.helpBox1.TabIndex = 4;
            //
            // DIN509Form
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(801, 650);
            this.ClientSizeMain = new System.Drawing.Size(797, 624);
            this.ClientPanel.Controls.Add(this.dinPanelInput1);
            this.ClientPanel.Controls.Add(this.helpBox1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "DIN509Form";
            this.Text = "DIN509Form";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
