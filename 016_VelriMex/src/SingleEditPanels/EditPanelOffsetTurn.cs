/*
 * Shows the geometry and wear offsets of one lathe tool row, and lets the operator change which
 * geometry (G) and wear (W) offset index the row points to. GetData reads the row's indexes from
 * the tool table. ReadToolComp_Geom_Value and ReadToolComp_Wear_Value then look up X, Y, Z, R (and
 * Q for geometry) in the offset tables and show them read-only. Edits to the index boxes, whether
 * typed or pushed through SetData, run through DataValidating_Event, which colors the box red,
 * green or white and reloads the matching offsets. SendData writes both indexes back to the tool
 * table and rereads the row, while Config.NewSaveToFram chooses between two lookup layouts and a
 * machine parameter bit can lock the wear index to the geometry index.
 */
namespace VelriMex.SingleEditPanels
{
    using AlnoTo.Direct.ToolManagement;
    using TelmeDor;
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// Derives from EditPanelBase and overrides its GetData, SendData, SetData, SetMyFormStyle and
    /// EditColumnName members. Everything it edits lives in the panel_lathe child panel, which sits
    /// inside the base class's velretorPanel1.
    /// </summary>
    public class EditPanelOffsetTurn : EditPanelBase
    {
        /// <summary>
        /// Pen for the divider line drawn in panel_mill_Paint. It is created lazily in
        /// SetMyFormStyle and disposed in Dispose.
        /// </summary>
        private System.Drawing.Pen p;
        /// <summary>
        /// Channel passed to the parameter reads and offset lookups. In the NewSaveToFram layout it
        /// is the first table index; the other layout passes -1 there and hands the channel to
        /// CalGlobalToolOffsetNumberStatic instead.
        /// </summary>
        private int ChannelIndex;
        /// <summary>
        /// Set from bit 0 of a machine parameter. When true, the wear index is locked to the
        /// geometry index: Windex is read-only and follows Gindex in DataValidating_Event.
        /// </summary>
        private bool ParLatheTCM;
        /// <summary>
        /// Last geometry index loaded into the panel, 1-based, with 0 meaning no offset. The read
        /// methods use this field rather than the box text, so it must be set before they are
        /// called.
        /// </summary>
        private int Gindex_int;
        /// <summary>
        /// Last wear index loaded into the panel, 1-based with 0 meaning no offset.
        /// ReadToolComp_Wear_Value reads this field, not the Windex box.
        /// </summary>
        private int Windex_int;
        private System.ComponentModel.IContainer components;
        private TelmeDor.VELRETORPanel panel_lathe;
        private TelmeDor.NumericTextBox lathe_Q;
        private System.Windows.Forms.Label label11;
        private TelmeDor.NumericTextBox lathe_W_R;
        private TelmeDor.NumericTextBox lathe_G_R;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private TelmeDor.NumericTextBox lathe_W_Z;
        private TelmeDor.NumericTextBox lathe_G_Z;
        private System.Windows.Forms.Label label8;
        private TelmeDor.NumericTextBox lathe_W_Y;
        private TelmeDor.NumericTextBox lathe_G_Y;
        private System.Windows.Forms.Label label7;
        private TelmeDor.NumericTextBox lathe_W_X;
        private System.Windows.Forms.Label label6;
        private TelmeDor.NumericTextBox lathe_G_X;
        private TelmeDor.NumericTextBox Gindex;
        private TelmeDor.NumericTextBox Windex;
        private System.Windows.Forms.Label lGindex;
        private System.Windows.Forms.Label lWindex;
        /// <summary>
        /// Per-channel unit flags used by InchDetCalculatorIn and InchDetCalculatorOut. The array
        /// is sized from Config.NumberOfChannels, so ChannelIndex must stay below that count.
        /// </summary>
        private bool[] Measure_Inch = new bool[Config.NumberOfChannels];
        private bool[] Input_Inch = new bool[Config.NumberOfChannels];
        private bool[] ToolWidth_Writable = new bool[0x15];
        /// <summary>
        /// Form type passed to every CalGlobalToolOffsetNumberStatic call; it is fixed to Lathe for
        /// this panel.
        /// </summary>
        private AlnoTo.Parameters.Params.FormTypeEnum formTypeActive = AlnoTo.Parameters.Params.FormTypeEnum.Lathe;

        public EditPanelOffsetTurn()
        {
            // InitializeComponent must run first because every later step touches the controls it
            // creates.
            this.InitializeComponent();
            VelriMex_Language.Culture = TelmeDor.Language.Culture;
            base.Location = CalraDor.Display.Center(this);
            // ParLatheTCM is read here because the Windex read-only state set at the end of the
            // constructor depends on it.
            this.ReadSysCfgParams();
            base.SuspendLayout();
            this.SetInchDet();
            this.lGindex.Text = VelriMex_Language.tool_G_index;
            this.lWindex.Text = VelriMex_Language.tool_W_index;
            this.panel_lathe.Visible = true;
            base.ResumeLayout();
            // Every offset value box, geometry and wear, is shown read-only on the panel
            // background, so only the two index boxes stay editable.
            TelmeDor.NumericTextBox[] geomBoxes = new TelmeDor.NumericTextBox[] { this.lathe_G_X, this.lathe_G_Y, this.lathe_G_Z, this.lathe_G_R, this.lathe_Q };
            TelmeDor.NumericTextBox[] wearBoxes = new TelmeDor.NumericTextBox[] { this.lathe_W_X, this.lathe_W_Y, this.lathe_W_Z, this.lathe_W_R };
            for (int j = 0; j < geomBoxes.Length; j++)
            {
                geomBoxes[j].BackColor = base.velretorPanel1.BackColor;
            }
            for (int i = 0; i < wearBoxes.Length; i++)
            {
                wearBoxes[i].BackColor = base.velretorPanel1.BackColor;
            }
            for (int j = 0; j < geomBoxes.Length; j++)
            {
                geomBoxes[j].ReadOnly = true;
            }
            for (int i = 0; i < wearBoxes.Length; i++)
            {
                wearBoxes[i].ReadOnly = true;
            }
            // With ParLatheTCM set, the wear index can change only by following Gindex, so its box
            // is locked too.
            this.Windex.ReadOnly = this.ParLatheTCM;
        }

        /// <summary>
        /// Reads the machine parameter for this channel and sets ParLatheTCM from its lowest bit.
        /// The value is applied only when GetInt64 returns 0, and any exception is swallowed,
        /// leaving ParLatheTCM false.
        /// </summary>
        private void ReadSysCfgParams()
        {
            try
            {
                long paramValue = 0L;
                TypeCode empty = TypeCode.Empty;
                if (AlnoTo.Direct.Parameters.Params.GetInt64(0x586, (uint)this.ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref paramValue, ref empty) == 0)
                {
                    // Only bit 0 counts: a parameter value of 1 or 3 sets the flag, while 0 or 2
                    // clears it.
                    this.ParLatheTCM = (paramValue & 1L) != 0L;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws a one-pixel line across the panel at y 96 in the pen's color. The pen p is created
        /// only in SetMyFormStyle, so that method must run before this paints.
        /// </summary>
        private void panel_mill_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(this.p, 0, 0x60, this.panel_lathe.Width - 1, 0x60);
        }

        /// <summary>
        /// Restyles the base, then gives panel_lathe a single border in the header border color and
        /// keeps the divider pen in that same color.
        /// </summary>
        public override void SetMyFormStyle()
        {
            base.SuspendLayout();
            base.SetMyFormStyle();
            this.panel_lathe.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panel_lathe.BackColor = base.BackColor;
            this.panel_lathe.BorderColor = CalraDor.Display.ColorHeaderBorder;
            // Later restyles reuse the existing pen and only change its color, so one Pen serves
            // the panel until Dispose.
            if (this.p == null)
            {
                this.p = new System.Drawing.Pen(this.panel_lathe.BorderColor);
            }
            else
            {
                this.p.Color = this.panel_lathe.BorderColor;
            }
            base.ResumeLayout();
        }

        /// <summary>
        /// Returns 0 when the parameter read gives a negative result; otherwise it returns 2 if bit
        /// 0 of the value is set and 1 if it is clear. Unlike ReadSysCfgParams, any non-negative
        /// return counts as success here, and exceptions are not caught.
        /// </summary>
        private int GetDiamValueMes()
        {
            long paramValue = 0L;
            TypeCode empty = TypeCode.Empty;
            return ((AlnoTo.Direct.Parameters.Params.GetInt64(0x57a, (uint)this.ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref paramValue, ref empty) >= 0) ? (((paramValue & 1L) != 0L) ? 2 : 1) : 0);
        }

        /// <summary>
        /// Loads the full tool row with this number from the tool table and hands it to the
        /// overload that fills the panel.
        /// </summary>
        public override void GetData(int iToolRow)
        {
            AlnoTo.Direct.ToolManagement.ToolTable.sRowTransfer oRowDest = new AlnoTo.Direct.ToolManagement.ToolTable.sRowTransfer();
            AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_AllData(iToolRow, ref oRowDest);
            this.GetData(oRowDest, iToolRow);
        }

        /// <summary>
        /// Copies the row's geometry and wear indexes into both the fields and the boxes, then
        /// reads the offset values each index points to. Any exception shows a message box instead
        /// of propagating.
        /// </summary>
        public override void GetData(AlnoTo.Direct.ToolManagement.ToolTable.sRowTransfer oneToolData, int iToolRow)
        {
            try
            {
                int activeCartridgeId = CartAndPotNum.CartridgeId;
                int cartridgeId = oneToolData.CartridgeId;
                // Gindex_int is assigned before ReadToolComp_Geom_Value because that method reads
                // the field, not the box; the same order holds for the wear index below.
                this.Gindex_int = oneToolData.G_index;
                this.Gindex.Text = this.Gindex_int.ToString();
                this.ReadToolComp_Geom_Value();
                this.Windex_int = oneToolData.W_index;
                this.Windex.Text = this.Windex_int.ToString();
                this.ReadToolComp_Wear_Value();
            }
            catch
            {
                TelmeDor.VELRETORMessageBox.Show(null, "Overload Exception");
            }
        }

        /// <summary>
        /// Fills the geometry boxes for Gindex_int and always returns 0. With NewSaveToFram, the
        /// 1-based index selects row index minus one of this channel's table, so index 3 reads row
        /// 2; otherwise the index becomes a global offset number read with channel -1. Index 0
        /// shows zeros, and an index that finds no offset leaves the boxes as they were.
        /// </summary>
        private int ReadToolComp_Geom_Value()
        {
            int qValue = 0;
            int offsetIndex = -1;
            if (TelmeDor.Config.NewSaveToFram)
            {
                if (this.Gindex_int > 0)
                {
                    // Axis slots 0, 1 and 2 fill the X, Y and Z boxes; R and Q come from their own
                    // tables.
                    double geomX = CynoNex.COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, this.Gindex_int - 1, 0, true];
                    double geomY = CynoNex.COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, this.Gindex_int - 1, 1, true];
                    double geomZ = CynoNex.COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, this.Gindex_int - 1, 2, true];
                    double geomR = CynoNex.COffsetInterface.ToolOffsetTurn.RGeom[this.ChannelIndex, this.Gindex_int - 1, true];
                    qValue = CynoNex.COffsetInterface.ToolOffsetTurn.QValue[this.ChannelIndex, this.Gindex_int - 1, true];
                    // ToString uses the current culture, so the comma replacement makes a value
                    // such as 1,25 show as 1.25 in any culture.
                    this.lathe_G_X.Text = geomX.ToString().Replace(',', '.');
                    this.lathe_G_Y.Text = geomY.ToString().Replace(',', '.');
                    this.lathe_G_Z.Text = geomZ.ToString().Replace(',', '.');
                    this.lathe_G_R.Text = geomR.ToString().Replace(',', '.');
                    this.lathe_Q.Text = qValue.ToString();
                }
            }
            else
            {
                // A result of -1 means the index has no matching offset; any other result is the
                // row in the shared table.
                offsetIndex = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(this.Gindex_int, this.ChannelIndex, this.formTypeActive);
                if (offsetIndex > -1)
                {
                    double geomX = CynoNex.COffsetInterface.ToolOffsetTurn.Geom[-1, offsetIndex, 0, true];
                    double geomY = CynoNex.COffsetInterface.ToolOffsetTurn.Geom[-1, offsetIndex, 1, true];
                    double geomZ = CynoNex.COffsetInterface.ToolOffsetTurn.Geom[-1, offsetIndex, 2, true];
                    double geomR = CynoNex.COffsetInterface.ToolOffsetTurn.RGeom[-1, offsetIndex, true];
                    qValue = CynoNex.COffsetInterface.ToolOffsetTurn.QValue[-1, offsetIndex, true];
                    this.lathe_G_X.Text = geomX.ToString().Replace(',', '.');
                    this.lathe_G_Y.Text = geomY.ToString().Replace(',', '.');
                    this.lathe_G_Z.Text = geomZ.ToString().Replace(',', '.');
                    this.lathe_G_R.Text = geomR.ToString().Replace(',', '.');
                    this.lathe_Q.Text = qValue.ToString();
                }
            }
            // Zero means the row has no geometry offset, so every box, Q included, is cleared to 0
            // in both storage layouts.
            if (this.Gindex_int == 0)
            {
                this.lathe_G_X.Text = "0";
                this.lathe_G_Y.Text = "0";
                this.lathe_G_Z.Text = "0";
                this.lathe_G_R.Text = "0";
                this.lathe_Q.Text = "0";
            }
            return 0;
        }

        /// <summary>
        /// Wear counterpart of ReadToolComp_Geom_Value, with X, Y, Z and R but no Q. It also always
        /// returns 0 and leaves the boxes untouched when the index finds no offset.
        /// </summary>
        private int ReadToolComp_Wear_Value()
        {
            int index = -1;
            double wearX = 0.0;
            double wearY = 0.0;
            double wearZ = 0.0;
            double wearR = 0.0;
            if (!TelmeDor.Config.NewSaveToFram)
            {
                index = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(this.Windex_int, this.ChannelIndex, this.formTypeActive);
                if (index > -1)
                {
                    wearX = CynoNex.COffsetInterface.ToolOffsetTurn.Wear[-1, index, 0, true];
                    wearY = CynoNex.COffsetInterface.ToolOffsetTurn.Wear[-1, index, 1, true];
                    wearZ = CynoNex.COffsetInterface.ToolOffsetTurn.Wear[-1, index, 2, true];
                    wearR = CynoNex.COffsetInterface.ToolOffsetTurn.RWear[-1, index, true];
                    this.lathe_W_X.Text = wearX.ToString().Replace(',', '.');
                    this.lathe_W_Y.Text = wearY.ToString().Replace(',', '.');
                    this.lathe_W_Z.Text = wearZ.ToString().Replace(',', '.');
                    this.lathe_W_R.Text = wearR.ToString().Replace(',', '.');
                }
            }
            else if (this.Windex_int > 0)
            {
                // In the NewSaveToFram layout only positive indexes are read, and index 4 selects
                // row 3 of this channel's wear table.
                wearX = CynoNex.COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, this.Windex_int - 1, 0, true];
                wearY = CynoNex.COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, this.Windex_int - 1, 1, true];
                wearZ = CynoNex.COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, this.Windex_int - 1, 2, true];
                wearR = CynoNex.COffsetInterface.ToolOffsetTurn.RWear[this.ChannelIndex, this.Windex_int - 1, true];
                this.lathe_W_X.Text = wearX.ToString().Replace(',', '.');
                this.lathe_W_Y.Text = wearY.ToString().Replace(',', '.');
                this.lathe_W_Z.Text = wearZ.ToString().Replace(',', '.');
                this.lathe_W_R.Text = wearR.ToString().Replace(',', '.');
            }
            // Index 0 clears the wear boxes in either layout.
            if (this.Windex_int == 0)
            {
                this.lathe_W_X.Text = "0";
                this.lathe_W_Y.Text = "0";
                this.lathe_W_Z.Text = "0";
                this.lathe_W_R.Text = "0";
            }
            return 0;
        }

        /// <summary>
        /// Pressing Enter in any panel box runs the same validation as leaving an index box, so the
        /// value boxes are checked only on Enter.
        /// </summary>
        private void Data_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.DataValidating_Event(sender);
            }
        }

        /// <summary>
        /// Wired only to Gindex and Windex, so moving focus out of either index box validates it.
        /// </summary>
        private void Data_Validating(object sender, EventArgs e)
        {
            this.DataValidating_Event(sender);
        }

        /// <summary>
        /// Validates the box that raised the event, choosing the case by the first space-separated
        /// word of its Name, then colors it. Tomato means the index test failed or the value was
        /// flagged invalid, SpringGreen means it differs from what is stored, and White means
        /// neither. Parse and lookup exceptions land in the catch, which paints the sender Tomato
        /// and returns false; otherwise the method returns true.
        /// </summary>
        private bool DataValidating_Event(object sender)
        {
            bool validated = false;
            try
            {
                int testResult = 0;
                string name = "";
                string inputText = "";
                // Only NumericTextBox and ComboBox senders are read. Any other sender leaves the
                // name empty, matches no case and ends with validated true.
                if (sender is TelmeDor.NumericTextBox)
                {
                    name = ((TelmeDor.NumericTextBox)sender).Name;
                    inputText = ((TelmeDor.NumericTextBox)sender).Text;
                }
                else if (sender is System.Windows.Forms.ComboBox)
                {
                    name = ((System.Windows.Forms.ComboBox)sender).Name;
                    inputText = ((System.Windows.Forms.ComboBox)sender).Text;
                }
                string[] nameParts = name.Split(new char[] { ' ' });
                bool changed = false;
                int enteredInt = 0;
                bool invalid = false;
                switch (nameParts[0])
                {
                    // The changed check compares with the index stored in the tool table for the
                    // current row, while reloading compares with Gindex_int. Re-entering the
                    // loaded value therefore does no lookup, but the box still turns green if that
                    // value differs from the table.
                    case "Gindex":
                        {
                            enteredInt = Convert.ToInt32(inputText);
                            if (AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_Gindex(CartAndPotNum.ToolRow) != enteredInt)
                            {
                                changed = true;
                            }
                            if (enteredInt != this.Gindex_int)
                            {
                                this.Gindex_int = enteredInt;
                                // Loading values needs both a passing tool-table test and a found
                                // offset number. A nonzero index that fails either is flagged
                                // invalid, and the old values stay on screen.
                                testResult = AlnoTo.Direct.ToolManagement.SingleEditTool.testToolRow_dataInt(AlnoTo.Direct.ToolManagement.SingleEditTool.eDataTypes.tG_index, Convert.ToInt32(inputText));
                                int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(enteredInt, this.ChannelIndex, this.formTypeActive);
                                if ((testResult == 0) && (offsetNumber > -1) && (enteredInt > 0))
                                {
                                    this.ReadToolComp_Geom_Value();
                                }
                                else if (enteredInt != 0)
                                {
                                    invalid = true;
                                }
                            }
                            // Entering 0 clears the geometry boxes even when 0 was already loaded.
                            if (enteredInt == 0)
                            {
                                this.lathe_G_X.Text = "0";
                                this.lathe_G_Y.Text = "0";
                                this.lathe_G_Z.Text = "0";
                                this.lathe_G_R.Text = "0";
                                this.lathe_Q.Text = "0";
                            }
                            // In locked mode the wear index copies the geometry index, and the
                            // wear values are reloaded unless the new index was rejected. For
                            // example, entering 7 sets Windex to 7 and, if 7 passed, shows wear
                            // row 7.
                            if (this.ParLatheTCM)
                            {
                                this.Windex_int = this.Gindex_int;
                                this.Windex.Text = this.Windex_int.ToString();
                                if (enteredInt == 0)
                                {
                                    this.lathe_W_X.Text = "0";
                                    this.lathe_W_Y.Text = "0";
                                    this.lathe_W_Z.Text = "0";
                                    this.lathe_W_R.Text = "0";
                                }
                                else if (!invalid)
                                {
                                    this.ReadToolComp_Wear_Value();
                                }
                            }
                            break;
                        }
                    // Value boxes only compare the parsed number with the stored offset to choose
                    // green or white; they write nothing themselves.
                    case "lathe_G_X":
                        {
                            inputText = inputText.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            inputText = inputText.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            double enteredValue = Convert.ToDouble(inputText);
                            // The lookup uses the index shown in the Gindex box, not Gindex_int.
                            // If that box is not numeric, the call throws and the catch paints
                            // this box red.
                            int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(this.Gindex.Text), this.ChannelIndex, this.formTypeActive);
                            if ((offsetNumber > -1) && (enteredValue != (TelmeDor.Config.NewSaveToFram ? CynoNex.COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, Convert.ToInt32(this.Gindex.Text) - 1, 0, true] : CynoNex.COffsetInterface.ToolOffsetTurn.Geom[-1, offsetNumber, 0, true])))
                            {
                                changed = true;
                            }
                            break;
                        }
                    case "lathe_G_Y":
                        {
                            inputText = inputText.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            inputText = inputText.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            double enteredValue = Convert.ToDouble(inputText);
                            int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(this.Gindex.Text), this.ChannelIndex, this.formTypeActive);
                            if ((offsetNumber > -1) && (enteredValue != (TelmeDor.Config.NewSaveToFram ? CynoNex.COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, Convert.ToInt32(this.Gindex.Text) - 1, 1, true] : CynoNex.COffsetInterface.ToolOffsetTurn.Geom[-1, offsetNumber, 1, true])))
                            {
                                changed = true;
                            }
                            break;
                        }
                    case "lathe_G_Z":
                        {
                            inputText = inputText.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            inputText = inputText.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            double enteredValue = Convert.ToDouble(inputText);
                            int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(this.Gindex.Text), this.ChannelIndex, this.formTypeActive);
                            if ((offsetNumber > -1) && (enteredValue != (TelmeDor.Config.NewSaveToFram ? CynoNex.COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, Convert.ToInt32(this.Gindex.Text) - 1, 2, true] : CynoNex.COffsetInterface.ToolOffsetTurn.Geom[-1, offsetNumber, 2, true])))
                            {
                                changed = true;
                            }
                            break;
                        }
                    case "lathe_G_R":
                        {
                            inputText = inputText.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            inputText = inputText.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            double enteredValue = Convert.ToDouble(inputText);
                            int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(this.Gindex.Text), this.ChannelIndex, this.formTypeActive);
                            if ((offsetNumber > -1) && (enteredValue != (TelmeDor.Config.NewSaveToFram ? CynoNex.COffsetInterface.ToolOffsetTurn.RGeom[this.ChannelIndex, Convert.ToInt32(this.Gindex.Text) - 1, true] : CynoNex.COffsetInterface.ToolOffsetTurn.RGeom[-1, offsetNumber, true])))
                            {
                                changed = true;
                            }
                            break;
                        }
                    // Q is an integer, and any value outside 0 to 9 inclusive is flagged invalid.
                    // So 10 or -1 turns red even if it equals the stored value.
                    case "lathe_Q":
                        {
                            enteredInt = Convert.ToInt32(inputText);
                            int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(this.Gindex.Text), this.ChannelIndex, this.formTypeActive);
                            if (offsetNumber > -1)
                            {
                                int storedQ = TelmeDor.Config.NewSaveToFram ? CynoNex.COffsetInterface.ToolOffsetTurn.QValue[this.ChannelIndex, Convert.ToInt32(this.Gindex.Text) - 1, true] : CynoNex.COffsetInterface.ToolOffsetTurn.QValue[-1, offsetNumber, true];
                                if (enteredInt != storedQ)
                                {
                                    changed = true;
                                }
                            }
                            if (!((enteredInt >= 0) && (9 >= enteredInt)))
                            {
                                invalid = true;
                            }
                            break;
                        }
                    // Same flow as Gindex but for the wear boxes, without the ParLatheTCM
                    // coupling.
                    case "Windex":
                        {
                            enteredInt = Convert.ToInt32(inputText);
                            if (AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_Windex(CartAndPotNum.ToolRow) != enteredInt)
                            {
                                changed = true;
                            }
                            if (enteredInt != this.Windex_int)
                            {
                                this.Windex_int = enteredInt;
                                testResult = AlnoTo.Direct.ToolManagement.SingleEditTool.testToolRow_dataInt(AlnoTo.Direct.ToolManagement.SingleEditTool.eDataTypes.tW_index, Convert.ToInt32(inputText));
                                int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(enteredInt, this.ChannelIndex, this.formTypeActive);
                                if ((testResult == 0) && (offsetNumber > -1) && (enteredInt > 0))
                                {
                                    this.ReadToolComp_Wear_Value();
                                }
                                else if (enteredInt != 0)
                                {
                                    invalid = true;
                                }
                            }
                            if (enteredInt == 0)
                            {
                                this.lathe_W_X.Text = "0";
                                this.lathe_W_Y.Text = "0";
                                this.lathe_W_Z.Text = "0";
                                this.lathe_W_R.Text = "0";
                            }
                            break;
                        }
                    // Wear value boxes look up their stored value through the index in the Windex
                    // box.
                    case "lathe_W_X":
                        {
                            inputText = inputText.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            inputText = inputText.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            double enteredValue = Convert.ToDouble(inputText);
                            int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(this.Windex.Text), this.ChannelIndex, this.formTypeActive);
                            if ((offsetNumber > -1) && (enteredValue != (TelmeDor.Config.NewSaveToFram ? CynoNex.COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, Convert.ToInt32(this.Windex.Text) - 1, 0, true] : CynoNex.COffsetInterface.ToolOffsetTurn.Wear[-1, offsetNumber, 0, true])))
                            {
                                changed = true;
                            }
                            break;
                        }
                    case "lathe_W_Y":
                        {
                            inputText = inputText.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            inputText = inputText.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            double enteredValue = Convert.ToDouble(inputText);
                            int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(this.Windex.Text), this.ChannelIndex, this.formTypeActive);
                            if ((offsetNumber > -1) && (enteredValue != (TelmeDor.Config.NewSaveToFram ? CynoNex.COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, Convert.ToInt32(this.Windex.Text) - 1, 1, true] : CynoNex.COffsetInterface.ToolOffsetTurn.Wear[-1, offsetNumber, 1, true])))
                            {
                                changed = true;
                            }
                            break;
                        }
                    case "lathe_W_Z":
                        {
                            inputText = inputText.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            inputText = inputText.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            double enteredValue = Convert.ToDouble(inputText);
                            int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(this.Windex.Text), this.ChannelIndex, this.formTypeActive);
                            if ((offsetNumber > -1) && (enteredValue != (TelmeDor.Config.NewSaveToFram ? CynoNex.COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, Convert.ToInt32(this.Windex.Text) - 1, 2, true] : CynoNex.COffsetInterface.ToolOffsetTurn.Wear[-1, offsetNumber, 2, true])))
                            {
                                changed = true;
                            }
                            break;
                        }
                    case "lathe_W_R":
                        {
                            inputText = inputText.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            inputText = inputText.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            double enteredValue = Convert.ToDouble(inputText);
                            int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(this.Windex.Text), this.ChannelIndex, this.formTypeActive);
                            if ((offsetNumber > -1) && (enteredValue != (TelmeDor.Config.NewSaveToFram ? CynoNex.COffsetInterface.ToolOffsetTurn.RWear[this.ChannelIndex, Convert.ToInt32(this.Windex.Text) - 1, true] : CynoNex.COffsetInterface.ToolOffsetTurn.RWear[-1, offsetNumber, true])))
                            {
                                changed = true;
                            }
                            break;
                        }
                }
                // Reaching this line means no exception was thrown, so the result is true even
                // when the value was flagged invalid. The return value does not report range
                // errors; only the color does.
                validated = true;
                bool isReadOnly = true;
                if (sender is TelmeDor.NumericTextBox)
                {
                    isReadOnly = ((TelmeDor.NumericTextBox)sender).ReadOnly;
                }
                // Read-only boxes are never recolored here. That includes every value box locked
                // in the constructor and Windex in locked mode.
                if (!isReadOnly)
                {
                    if ((testResult != 0) || invalid)
                    {
                        ((System.Windows.Forms.Control)sender).BackColor = System.Drawing.Color.Tomato;
                    }
                    else if (changed)
                    {
                        ((System.Windows.Forms.Control)sender).BackColor = System.Drawing.Color.SpringGreen;
                    }
                    else
                    {
                        ((System.Windows.Forms.Control)sender).BackColor = System.Drawing.Color.White;
                    }
                }
            }
            catch
            {
                ((System.Windows.Forms.Control)sender).BackColor = System.Drawing.Color.Tomato;
            }
            return validated;
        }

        /// <summary>
        /// Writes the geometry index and then the wear index into the current tool row, and rereads
        /// the row. Returns an empty string on success or a localized message naming the
        /// out-of-range index. An exception rereads the row and returns the sending-error text.
        /// </summary>
        public override string SendData()
        {
            try
            {
                int setResult = 0;
                int gIndex = Convert.ToInt32(this.Gindex.Text);
                int offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(gIndex, this.ChannelIndex, this.formTypeActive);
                // Checked before the write so that an index with no offset is never stored; index
                // 0 passes as no offset.
                if ((offsetNumber == -1) && (gIndex != 0))
                {
                    return (VelriMex_Language.tool_G_index + " " + VelriMex_Language.value_out_of_range + ".");
                }
                // A nonzero result from the setter returns the range message before the wear index
                // is handled. If the wear index is then rejected, the geometry index is already
                // stored.
                setResult = AlnoTo.Direct.ToolManagement.ToolTable.setToolRow_Gindex(CartAndPotNum.ToolRow, gIndex, true);
                if ((setResult != 0) || ((offsetNumber == -1) && (gIndex != 0)))
                {
                    return (VelriMex_Language.tool_G_index + " " + VelriMex_Language.value_out_of_range + ".");
                }
                // A non-numeric Windex box throws here and goes to the catch, which rereads the
                // row so the panel shows the stored indexes again.
                int wIndex = Convert.ToInt32(this.Windex.Text);
                offsetNumber = CynoNex.COffset.CalGlobalToolOffsetNumberStatic(wIndex, this.ChannelIndex, this.formTypeActive);
                if ((setResult != 0) || ((offsetNumber == -1) && (wIndex != 0)))
                {
                    return (VelriMex_Language.tool_W_index + " " + VelriMex_Language.value_out_of_range + ".");
                }
                setResult = AlnoTo.Direct.ToolManagement.ToolTable.setToolRow_Windex(CartAndPotNum.ToolRow, wIndex, true);
                if ((setResult != 0) || ((offsetNumber == -1) && (wIndex != 0)))
                {
                    return (VelriMex_Language.tool_W_index + " " + VelriMex_Language.value_out_of_range + ".");
                }
                // Maps the setter's negative codes to messages: -1 means out of range, -2 a mutex
                // error, and -3 write protected.
                if (setResult == -1)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_outofrange);
                }
                else if (setResult == -2)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_mutex_err);
                }
                else if (setResult == -3)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_writeprotect);
                }
                // Rereading refreshes Gindex_int, Windex_int and every offset box from what the
                // tool table now holds.
                this.GetData(CartAndPotNum.ToolRow);
                if (setResult != 0)
                {
                    this.GetData(CartAndPotNum.ToolRow);
                    return "nomsg";
                }
                return "";
            }
            catch
            {
                this.GetData(CartAndPotNum.ToolRow);
                return VelriMex_Language.data_sendingerror;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Lets other code set the G or W index as if typed: the text is written, then validated,
        /// so colors and dependent values update. Returns -2 when the panel is hidden, -3 when the
        /// data cannot convert to an integer, 0 after setting, and -1 for any other element type.
        /// </summary>
        public override int SetData(AlnoTo.Direct.ToolManagement.SingleEditTool.eDataTypes iElement, object iData)
        {
            if (!this.Visible)
            {
                return -2;
            }
            switch (iElement)
            {
                case AlnoTo.Direct.ToolManagement.SingleEditTool.eDataTypes.tG_index:
                    {
                        int result = -1;
                        try
                        {
                            // Convert.ToInt32 rounds a double such as 3.6 to 4 and parses numeric
                            // strings. A null value becomes 0, which the validator treats as no
                            // offset.
                            result = Convert.ToInt32(iData);
                        }
                        catch
                        {
                            return -3;
                        }
                        this.Gindex.Text = result.ToString();
                        this.DataValidating_Event(this.Gindex);
                        return 0;
                    }
                case AlnoTo.Direct.ToolManagement.SingleEditTool.eDataTypes.tW_index:
                    {
                        int result = -1;
                        try
                        {
                            result = Convert.ToInt32(iData);
                        }
                        catch
                        {
                            return -3;
                        }
                        this.Windex.Text = result.ToString();
                        this.DataValidating_Event(this.Windex);
                        return 0;
                    }
            }
            return -1;
        }

        /// <summary>
        /// Converts a position between the channel's measuring and input units. With inch measuring
        /// and metric input it multiplies by 25.4, so 2 becomes 50.8; the opposite pair divides;
        /// matching flags return the value unchanged.
        /// </summary>
        private double InchDetCalculatorIn(double Position, int ChannelIndex, bool Linear)
        {
            if (this.Measure_Inch[ChannelIndex] && !this.Input_Inch[ChannelIndex])
            {
                Position *= 25.4;
            }
            if (!this.Measure_Inch[ChannelIndex] && this.Input_Inch[ChannelIndex])
            {
                Position /= 25.4;
            }
            return Position;
        }

        /// <summary>
        /// Reverses InchDetCalculatorIn: the same flag pairs divide and multiply the other way. So
        /// 50.8 with inch measuring and metric input returns 2.
        /// </summary>
        private double InchDetCalculatorOut(double Position, int ChannelIndex, bool Linear)
        {
            if (this.Measure_Inch[ChannelIndex] && !this.Input_Inch[ChannelIndex])
            {
                Position /= 25.4;
            }
            if (!this.Measure_Inch[ChannelIndex] && this.Input_Inch[ChannelIndex])
            {
                Position *= 25.4;
            }
            return Position;
        }

        private void SetInchDet()
        {
        }

        /// <summary>
        /// Parses the Gindex box text on every read and returns -1 when it is not an integer. Here
        /// -1 means the text is unreadable, not a stored index.
        /// </summary>
        public int GIndex
        {
            get
            {
                int result;
                if (!int.TryParse(this.Gindex.Text, out result))
                {
                    result = -1;
                }
                return result;
            }
        }

        /// <summary>
        /// Same parse for the Windex box, again returning -1 for non-integer text.
        /// </summary>
        public int WIndex
        {
            get
            {
                int result;
                if (!int.TryParse(this.Windex.Text, out result))
                {
                    result = -1;
                }
                return result;
            }
        }

        /// <summary>
        /// Column heading, taken from the localized resources.
        /// </summary>
        public override string EditColumnName
        {
            get
            {
                return VelriMex_Language.tool_Offset_index;
            }
        }

        /// <summary>
        /// Disposes the designer container and the divider pen. p is set to null so that both the
        /// null check in SetMyFormStyle and a repeated Dispose see the pen as gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing && (this.p != null))
            {
                this.p.Dispose();
                this.p = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout with geometry boxes in the column at x 37 and wear boxes at x 143. From
        /// top to bottom the rows are the index, X, Y, Z, R and Q, with Q only in the geometry
        /// column. Every box gets the Enter handler, but only Gindex and Windex get the Validating
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_lathe = new TelmeDor.VELRETORPanel(this.components);
            this.lathe_Q = new TelmeDor.NumericTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.lathe_W_R = new TelmeDor.NumericTextBox();
            this.lathe_G_R = new TelmeDor.NumericTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lathe_W_Z = new TelmeDor.NumericTextBox();
            this.lathe_G_Z = new TelmeDor.NumericTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lathe_W_Y = new TelmeDor.NumericTextBox();
            this.lathe_G_Y = new TelmeDor.NumericTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lathe_W_X = new TelmeDor.NumericTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lathe_G_X = new TelmeDor.NumericTextBox();
            this.Gindex = new TelmeDor.NumericTextBox();
            this.Windex = new TelmeDor.NumericTextBox();
            this.lGindex = new System.Windows.Forms.Label();
            this.lWindex = new System.Windows.Forms.Label();
            base.velretorPanel1.SuspendLayout();
            this.panel_lathe.SuspendLayout();
            base.SuspendLayout();
            // 
            // velretorPanel1
            // 
            base.velretorPanel1.Controls.Add(this.panel_lathe);
            base.velretorPanel1.Size = new System.Drawing.Size(248, 231);
            // 
            // panel_lathe
            // 
            this.panel_lathe.AutoScroll = true;
            this.panel_lathe.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panel_lathe.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
            this.panel_lathe.Controls.Add(this.lathe_Q);
            this.panel_lathe.Controls.Add(this.label11);
            this.panel_lathe.Controls.Add(this.lathe_W_R);
            this.panel_lathe.Controls.Add(this.lathe_G_R);
            this.panel_lathe.Controls.Add(this.label10);
            this.panel_lathe.Controls.Add(this.label9);
            this.panel_lathe.Controls.Add(this.lathe_W_Z);
            this.panel_lathe.Controls.Add(this.lathe_G_Z);
            this.panel_lathe.Controls.Add(this.label8);
            this.panel_lathe.Controls.Add(this.lathe_W_Y);
            this.panel_lathe.Controls.Add(this.lathe_G_Y);
            this.panel_lathe.Controls.Add(this.label7);
            this.panel_lathe.Controls.Add(this.lathe_W_X);
            this.panel_lathe.Controls.Add(this.label6);
            this.panel_lathe.Controls.Add(this.lathe_G_X);
            this.panel_lathe.Controls.Add(this.Gindex);
            this.panel_lathe.Controls.Add(this.Windex);
            this.panel_lathe.Controls.Add(this.lGindex);
            this.panel_lathe.Controls.Add(this.lWindex);
            this.panel_lathe.Location = new System.Drawing.Point(0, 0);
            this.panel_lathe.Name = "panel_lathe";
            this.panel_lathe.Size = new System.Drawing.Size(248, 231);
            this.panel_lathe.TabIndex = 30;
            // 
            // lathe_Q
            // 
            this.lathe_Q.AllEnabled = false;
            this.lathe_Q.HideSelection = false;
            this.lathe_Q.Location = new System.Drawing.Point(37, 194);
            this.lathe_Q.MaxLength = 8;
            this.lathe_Q.Name = "lathe_Q";
            this.lathe_Q.Size = new System.Drawing.Size(100, 20);
            this.lathe_Q.TabIndex = 43;
            this.lathe_Q.VisibleDecimal = true;
            this.lathe_Q.VisibleHashMark = false;
            this.lathe_Q.VisibleIncrement = false;
            this.lathe_Q.VisibleNegative = true;
            this.lathe_Q.WordWrap = false;
            this.lathe_Q.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.label11.Location = new System.Drawing.Point(4, 166);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(30, 22);
            this.label11.TabIndex = 44;
            this.label11.Text = "R";
            // 
            // lathe_W_R
            // 
            this.lathe_W_R.AllEnabled = false;
            this.lathe_W_R.HideSelection = false;
            this.lathe_W_R.Location = new System.Drawing.Point(143, 163);
            this.lathe_W_R.MaxLength = 8;
            this.lathe_W_R.Name = "lathe_W_R";
            this.lathe_W_R.Size = new System.Drawing.Size(100, 20);
            this.lathe_W_R.TabIndex = 25;
            this.lathe_W_R.VisibleDecimal = true;
            this.lathe_W_R.VisibleHashMark = false;
            this.lathe_W_R.VisibleIncrement = false;
            this.lathe_W_R.VisibleNegative = true;
            this.lathe_W_R.WordWrap = false;
            this.lathe_W_R.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            // 
            // lathe_G_R
            // 
            this.lathe_G_R.AllEnabled = false;
            this.lathe_G_R.HideSelection = false;
            this.lathe_G_R.Location = new System.Drawing.Point(37, 163);
            this.lathe_G_R.MaxLength = 8;
            this.lathe_G_R.Name = "lathe_G_R";
            this.lathe_G_R.Size = new System.Drawing.Size(100, 20);
            this.lathe_G_R.TabIndex = 24;
            this.lathe_G_R.VisibleDecimal = true;
            this.lathe_G_R.VisibleHashMark = false;
            this.lathe_G_R.VisibleIncrement = false;
            this.lathe_G_R.VisibleNegative = true;
            this.lathe_G_R.WordWrap = false;
            this.lathe_G_R.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.label10.Location = new System.Drawing.Point(4, 197);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(30, 22);
            this.label10.TabIndex = 45;
            this.label10.Text = "Q";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.label9.Location = new System.Drawing.Point(4, 135);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(30, 22);
            this.label9.TabIndex = 46;
            this.label9.Text = "Z";
            // 
            // lathe_W_Z
            // 
            this.lathe_W_Z.AllEnabled = false;
            this.lathe_W_Z.HideSelection = false;
            this.lathe_W_Z.Location = new System.Drawing.Point(143, 132);
            this.lathe_W_Z.MaxLength = 8;
            this.lathe_W_Z.Name = "lathe_W_Z";
            this.lathe_W_Z.Size = new System.Drawing.Size(100, 20);
            this.lathe_W_Z.TabIndex = 23;
            this.lathe_W_Z.VisibleDecimal = true;
            this.lathe_W_Z.VisibleHashMark = false;
            this.lathe_W_Z.VisibleIncrement = false;
            this.lathe_W_Z.VisibleNegative = true;
            this.lathe_W_Z.WordWrap = false;
            this.lathe_W_Z.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            // 
            // lathe_G_Z
            // 
            this.lathe_G_Z.AllEnabled = false;
            this.lathe_G_Z.HideSelection = false;
            this.lathe_G_Z.Location = new System.Drawing.Point(37, 132);
            this.lathe_G_Z.MaxLength = 8;
            this.lathe_G_Z.Name = "lathe_G_Z";
            this.lathe_G_Z.Size = new System.Drawing.Size(100, 20);
            this.lathe_G_Z.TabIndex = 22;
            this.lathe_G_Z.VisibleDecimal = true;
            this.lathe_G_Z.VisibleHashMark = false;
            this.lathe_G_Z.VisibleIncrement = false;
            this.lathe_G_Z.VisibleNegative = true;
            this.lathe_G_Z.WordWrap = false;
            this.lathe_G_Z.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(4, 104);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(30, 22);
            this.label8.TabIndex = 47;
            this.label8.Text = "Y";
            // 
            // lathe_W_Y
            // 
            this.lathe_W_Y.AllEnabled = false;
            this.lathe_W_Y.HideSelection = false;
            this.lathe_W_Y.Location = new System.Drawing.Point(143, 101);
            this.lathe_W_Y.MaxLength = 8;
            this.lathe_W_Y.Name = "lathe_W_Y";
            this.lathe_W_Y.Size = new System.Drawing.Size(100, 20);
            this.lathe_W_Y.TabIndex = 21;
            this.lathe_W_Y.VisibleDecimal = true;
            this.lathe_W_Y.VisibleHashMark = false;
            this.lathe_W_Y.VisibleIncrement = false;
            this.lathe_W_Y.VisibleNegative = true;
            this.lathe_W_Y.WordWrap = false;
            this.lathe_W_Y.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            // 
            // lathe_G_Y
            // 
            this.lathe_G_Y.AllEnabled = false;
            this.lathe_G_Y.HideSelection = false;
            this.lathe_G_Y.Location = new System.Drawing.Point(37, 101);
            this.lathe_G_Y.MaxLength = 8;
            this.lathe_G_Y.Name = "lathe_G_Y";
            this.lathe_G_Y.Size = new System.Drawing.Size(100, 20);
            this.lathe_G_Y.TabIndex = 20;
            this.lathe_G_Y.VisibleDecimal = true;
            this.lathe_G_Y.VisibleHashMark = false;
            this.lathe_G_Y.VisibleIncrement = false;
            this.lathe_G_Y.VisibleNegative = true;
            this.lathe_G_Y.WordWrap = false;
            this.lathe_G_Y.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(4, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(30, 22);
            this.label7.TabIndex = 48;
            this.label7.Text = "X";
            // 
            // lathe_W_X
            // 
            this.lathe_W_X.AllEnabled = false;
            this.lathe_W_X.HideSelection = false;
            this.lathe_W_X.Location = new System.Drawing.Point(143, 70);
            this.lathe_W_X.MaxLength = 8;
            this.lathe_W_X.Name = "lathe_W_X";
            this.lathe_W_X.Size = new System.Drawing.Size(100, 20);
            this.lathe_W_X.TabIndex = 19;
            this.lathe_W_X.VisibleDecimal = true;
            this.lathe_W_X.VisibleHashMark = false;
            this.lathe_W_X.VisibleIncrement = false;
            this.lathe_W_X.VisibleNegative = true;
            this.lathe_W_X.WordWrap = false;
            this.lathe_W_X.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(3, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 22);
            this.label6.TabIndex = 49;
            this.label6.Text = "ind.";
            // 
            // lathe_G_X
            // 
            this.lathe_G_X.AllEnabled = false;
            this.lathe_G_X.HideSelection = false;
            this.lathe_G_X.Location = new System.Drawing.Point(37, 70);
            this.lathe_G_X.MaxLength = 8;
            this.lathe_G_X.Name = "lathe_G_X";
            this.lathe_G_X.Size = new System.Drawing.Size(100, 20);
            this.lathe_G_X.TabIndex = 18;
            this.lathe_G_X.VisibleDecimal = true;
            this.lathe_G_X.VisibleHashMark = false;
            this.lathe_G_X.VisibleIncrement = false;
            this.lathe_G_X.VisibleNegative = true;
            this.lathe_G_X.WordWrap = false;
            this.lathe_G_X.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            // 
            // Gindex
            // 
            this.Gindex.AllEnabled = false;
            this.Gindex.HideSelection = false;
            this.Gindex.Location = new System.Drawing.Point(37, 39);
            this.Gindex.MaxLength = 8;
            this.Gindex.Name = "Gindex";
            this.Gindex.Size = new System.Drawing.Size(100, 20);
            this.Gindex.TabIndex = 16;
            this.Gindex.VisibleDecimal = true;
            this.Gindex.VisibleHashMark = false;
            this.Gindex.VisibleIncrement = false;
            this.Gindex.VisibleNegative = true;
            this.Gindex.WordWrap = false;
            this.Gindex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            this.Gindex.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
            // 
            // Windex
            // 
            this.Windex.AllEnabled = false;
            this.Windex.HideSelection = false;
            this.Windex.Location = new System.Drawing.Point(143, 39);
            this.Windex.MaxLength = 8;
            this.Windex.Name = "Windex";
            this.Windex.Size = new System.Drawing.Size(100, 20);
            this.Windex.TabIndex = 17;
            this.Windex.VisibleDecimal = true;
            this.Windex.VisibleHashMark = false;
            this.Windex.VisibleIncrement = false;
            this.Windex.VisibleNegative = true;
            this.Windex.WordWrap = false;
            this.Windex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            this.Windex.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
            // 
            // lGindex
            // 
            this.lGindex.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.lGindex.Location = new System.Drawing.Point(37, 11);
            this.lGindex.Name = "lGindex";
            this.lGindex.Size = new System.Drawing.Size(100, 22);
            this.lGindex.TabIndex = 50;
            this.lGindex.Text = "Geometry";
            this.lGindex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lWindex
            // 
            this.lWindex.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.lWindex.Location = new System.Drawing.Point(143, 11);
            this.lWindex.Name = "lWindex";
            this.lWindex.Size = new System.Drawing.Size(100, 22);
            this.lWindex.TabIndex = 51;
            this.lWindex.Text = "Wear";
            this.lWindex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // EditPanelOffsetTurn
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Name = "EditPanelOffsetTurn";
            base.Size = new System.Drawing.Size(248, 231);
            base.velretorPanel1.ResumeLayout(false);
            this.panel_lathe.ResumeLayout(false);
            this.panel_lathe.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Numbered element codes. SetData here switches on the SingleEditTool.eDataTypes of the
        /// tool-management library instead, handling only its tG_index and tW_index members.
        /// </summary>
        public enum eDataTypes
        {
            tId = 1,
            tInfo = 2,
            tWidth = 3,
            tLifeState = 4,
            tLifeCount = 5,
            tLifeMax = 6,
            tLifeNotice = 7,
            tH_index = 8,
            tD_index = 9,
            tG_index = 10,
            tW_index = 11,
            tSpindleSpeed = 12,
            tFeedRate = 13,
            tUserBit = 14,
            tPatternDir = 15
        }
    }
}
