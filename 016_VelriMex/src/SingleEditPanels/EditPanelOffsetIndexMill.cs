/*
 * Shows the H and D offset indexes of one milling tool row, lets the user change them, and shows
 * the length, radius and Q values those indexes point to. GetData reads the row from ToolTable,
 * puts the indexes into the two index boxes and calls RefreshHOffsetData and RefreshDOffsetData.
 * These read the values from the OffsetDataMill records or, when Config.NewSaveToFram is false,
 * through a global offset number from COffset. Index edits go through DataValidating_Event on
 * Enter or Validating, which refreshes the values and colors the box. SendData then writes both
 * indexes to the tool row, and SetData sets an index from code through the same validation.
 * Hindex_int and Dindex_int hold the indexes now on screen and are shared by all of these paths.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using AlnoTo;
using AlnoTo.Parameters;
using CynoNex;
using AlnoTo.Direct.Parameters;
using AlnoTo.Direct.ToolManagement;

namespace VelriMex.SingleEditPanels
{
    public partial class EditPanelOffsetIndexMill : EditPanelBase
    {
        /// <summary>
        /// Pen for the divider that panel_mill_Paint draws. It is created in the constructor and
        /// recolored in SetMyFormStyle so it follows the panel border color.
        /// </summary>
        private Pen p;
        /// <summary>
        /// Stays 0 throughout, so the offset data, machine parameter reads and index mapping all
        /// use the first channel.
        /// </summary>
        private int ChannelIndex = 0;
        /// <summary>
        /// The H and D indexes whose values are on screen. Zero means no offset, and record lookups
        /// use the index minus one. DataValidating_Event compares new input with these to decide
        /// whether a refresh is needed.
        /// </summary>
        private int Hindex_int = 0;
        private int Dindex_int = 0;
        private bool[] Measure_Inch = new bool[Config.NumberOfChannels];
        private bool[] Input_Inch = new bool[Config.NumberOfChannels];


        private bool[] ToolWidth_Writable = new bool[21];

        /// <summary>
        /// Offset records for channel 0. GetData and both refresh methods return early unless this
        /// is an OffsetDataMill.
        /// </summary>
        private OffsetDataBase myOffsetData;

        /// <summary>
        /// Passed to every CalGlobalToolOffsetNumberStatic call so H and D indexes map to milling
        /// offset numbers.
        /// </summary>
        private AlnoTo.Parameters.Params.FormTypeEnum formTypeActive = AlnoTo.Parameters.Params.FormTypeEnum.Mill;

        public EditPanelOffsetIndexMill()
        {
            // InitializeComponent must run first, because every later line uses the designer
            // controls and panel_mill.BorderColor.
            InitializeComponent();

            VelriMex_Language.Culture = TelmeDor.Language.Culture;
            // Display.Center is given the panel itself and sets the starting Location.
            Location = Display.Center(this);
            myOffsetData = CToolOffsetData.Params[ChannelIndex];
            SuspendLayout();
            SetInchDet();
            // The pen takes the designer border color here. SetMyFormStyle later changes both the
            // border and the pen to Display.ColorHeaderBorder.
            if (p == null)
                p = new Pen(panel_mill.BorderColor);
            else
                p.Color = panel_mill.BorderColor;

            lHindex.Text = VelriMex_Language.tool_H_index;
            lmill_D_Q.Text = VelriMex_Language.singleEdit_D_Q_value;

            panel_mill.Visible = true;
            ResumeLayout();

            // The five value boxes are read-only and take the panel background, so they look like
            // labels. It also means DataValidating_Event never recolors them, because it only
            // colors boxes that are not read-only.
            mill_H_WearL.BackColor = mill_H_GeomL.BackColor = BackColor;
            mill_H_WearL.ReadOnly = mill_H_GeomL.ReadOnly = true;

            mill_D_Qval.BackColor = mill_D_WearR.BackColor = mill_D_GeomR.BackColor = BackColor;
            mill_D_Qval.ReadOnly = mill_D_WearR.ReadOnly = mill_D_GeomR.ReadOnly = true;

            // When H and D indexes are locked together the D box is disabled. D then follows H,
            // both in the Hindex validation and in SendData.
            Dindex.Enabled = !ToolGlobal.HDIndexLocked;
        }

        public override string EditColumnName
        {
            get { return VelriMex_Language.tool_Offset_index; }
        }

        /// <summary>
        /// Draws a horizontal line at y = 96 across the panel. It falls between the H group, whose
        /// last box ends at 70 + 20 = 90, and the D index box, which starts at 103.
        /// </summary>
        private void panel_mill_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(p, 0, 96, panel_mill.Width - 1, 96);
        }

        public override void SetMyFormStyle()
        {
            // Layout is suspended while the base style, background, border style and border color
            // change, so the panel is laid out once at ResumeLayout.
            SuspendLayout();
            base.SetMyFormStyle();
            panel_mill.BackColor = BackColor;

            panel_mill.BorderStyle = VELRETORPanel.tBorderStyle.Single;

            panel_mill.BorderColor = Display.ColorHeaderBorder;

            if (p == null)
                p = new Pen(panel_mill.BorderColor);
            else
                p.Color = panel_mill.BorderColor;
            ResumeLayout();
        }
        //-------------------------------------------------
        private int GetDiamValueMes()
        {
            // Reads a machine parameter for the channel and turns it into a factor for radius
            // values. The result is 2 when bit 0 is set, 1 when it is clear, and 0 when GetInt64
            // returns a negative code. For example, a stored value of 0x3 gives 2, so a stored
            // radius of 5.0 shows as 10.
            Int64 wordTypeDiamMes = 0;
            TypeCode ret1 = TypeCode.Empty;
            int ret = AlnoTo.Direct.Parameters.Params.GetInt64(0x57a, (uint)ChannelIndex,
                                            AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref wordTypeDiamMes, ref ret1);
            if (ret >= 0)
            {
                if ((wordTypeDiamMes & 0x1) != 0) return 2;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Copies the tool row into a transfer struct and hands it to the overload below. SendData
        /// calls this to reload the panel after writing.
        /// </summary>
        public override void GetData(int iToolRow)
        {
            ToolTable.sRowTransfer oneToolData = new ToolTable.sRowTransfer();
            ToolTable.getToolRow_AllData(iToolRow, ref oneToolData);
            GetData(oneToolData, iToolRow);
        }

        

        /// <summary>
        /// Fills the labels from the first four DisplayData names and adds " (mm)" to each. It then
        /// shows the row's H and D indexes and refreshes their values. Any exception shows a
        /// message box instead of being rethrown. Nothing is filled when the offset data is not
        /// milling data.
        /// </summary>
        public override void GetData(ToolTable.sRowTransfer oneToolData, int iToolRow)
        {
            try
            {
                int cartridgeId = CartAndPotNum.CartridgeId;

                int oneElemOuterCartridgeIndex = oneToolData.CartridgeId;

                if (myOffsetData == null || !(myOffsetData is OffsetDataMill))
                    return;

                lmill_H_GeomL.Text = myOffsetData.DisplayData[0].Name;
                lmill_H_WearL.Text = myOffsetData.DisplayData[1].Name;

                lDindex.Text = VelriMex_Language.tool_D_index;
                lmill_D_GeomR.Text = myOffsetData.DisplayData[2].Name;
                lmill_D_WearR.Text = myOffsetData.DisplayData[3].Name;

                lmill_H_GeomL.Text += " (mm)";
                lmill_H_WearL.Text += " (mm)";

                lmill_D_GeomR.Text += " (mm)";
                lmill_D_WearR.Text += " (mm)";

                // The stored index goes to Hindex_int before RefreshHOffsetData runs, because the
                // refresh reads that field and not the box text.
                Hindex_int = oneToolData.H_index;// starts at '0' lowest index

                Hindex.Text = Hindex_int.ToString();
                RefreshHOffsetData();

                Dindex_int = oneToolData.D_index;// starts at '0' lowest index
                Dindex.Text = Dindex_int.ToString();
                RefreshDOffsetData();
            }
            catch
            {
                VELRETORMessageBox.Show(null, "Overload Exception");
            }
        }

        private void Data_Validating(object sender, EventArgs e)
        {
            DataValidating_Event(sender);
        }

        private void Data_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Enter)
            {
                DataValidating_Event(sender);
            }
            else
                return;

        }

        /// <summary>
        /// Fills the L_geom and L_wear boxes for Hindex_int and returns true when the index is
        /// valid. In the record path an index n &gt; 0 reads record n - 1, fields 0 and 1. In the
        /// other path COffset maps the index to a global number, where -1 means not found. An index
        /// of 0 always shows "0" for both values. A negative index, a failed lookup or an exception
        /// returns false.
        /// </summary>
        private bool RefreshHOffsetData()
        {
            try
            {
                bool invalid = false;

                if (Config.NewSaveToFram)
                {
                    if (myOffsetData == null || !(myOffsetData is OffsetDataMill))
                        return false;

                    if (Hindex_int > 0)
                    {
                        object[] fields = new object[myOffsetData.DisplayData.Count];
                        // The record list is zero-based and the H index is one-based, so H index 3
                        // reads record 2.
                        if (myOffsetData.GetFieldsValue(Hindex_int - 1, ref fields) == OffsetDataBase.eOffsetResult.Success)
                        {
                            mill_H_GeomL.Text = fields[0].ToString();
                            mill_H_WearL.Text = fields[1].ToString();

                        }
                        else
                            invalid = true;

                    }
                    else if (Hindex_int != 0)
                        invalid = true;
                }
                else
                {
                    int offsetIndex = COffset.CalGlobalToolOffsetNumberStatic(Hindex_int, ChannelIndex, formTypeActive);

                    if (offsetIndex > -1)
                    {

                        // The value is read with the first key set to -1 and the global offset
                        // number as the second key. The comma is then swapped for a dot, so the
                        // box shows a dot as decimal separator even under a culture that formats
                        // with a comma.
                        double hGeom = COffsetInterface.ToolOffsetMill.LGeom[-1, offsetIndex];
                        mill_H_GeomL.Text = hGeom.ToString();
                        mill_H_GeomL.Text = mill_H_GeomL.Text.Replace(',', '.');

                        mill_H_WearL.Text = COffsetInterface.ToolOffsetMill.LWear[-1, offsetIndex].ToString();
                        mill_H_WearL.Text = mill_H_WearL.Text.Replace(',', '.');

                    }
                    else if (Hindex_int != 0)
                        invalid = true;

                }

                // This runs after both paths and overrides them, so index 0 shows zeros even when
                // a lookup for it succeeded.
                if (Hindex_int == 0)
                {
                    mill_H_GeomL.Text = "0";
                    mill_H_WearL.Text = "0";
                }

                return !invalid;
            }
            catch (Exception oErr)
            {
                string exceptionMessage = oErr.Message;
            }
            return false;
        }

        /// <summary>
        /// Same structure as RefreshHOffsetData for the D index. The record path takes fields 2 and
        /// 3 for radius geometry and wear, and field 10 for the Q value. The Q box is hidden when
        /// field 10 is null. The COffset path multiplies both radius values by GetDiamValueMes. For
        /// example, RGeom 4.0 with the bit set shows "8". Index 0 shows "0" in all three boxes.
        /// </summary>
        private bool RefreshDOffsetData()
        {
            try
            {
                double val = 0.0;
                bool invalid = false;
                if (Config.NewSaveToFram)
                {
                    if (myOffsetData == null || !(myOffsetData is OffsetDataMill))
                        return false;

                    if (Dindex_int > 0)
                    {
                        object[] fields = new object[myOffsetData.DisplayData.Count];
                        if (myOffsetData.GetFieldsValue(Dindex_int - 1, ref fields) == OffsetDataBase.eOffsetResult.Success)
                        {
                            mill_D_GeomR.Text = fields[2].ToString();
                            mill_D_WearR.Text = fields[3].ToString();
                            if (fields[10] != null)
                            {
                                mill_D_Qval.Text = fields[10].ToString();
                                mill_D_Qval.Visible = true;
                            }
                            else
                            {
                                mill_D_Qval.Text = "";
                                mill_D_Qval.Visible = false;
                            }
                        }
                        else
                            invalid = true;
                    }
                    else if (Dindex_int != 0)
                        invalid = true;
                }
                else
                {
                    int offsetIndex = COffset.CalGlobalToolOffsetNumberStatic(Dindex_int, ChannelIndex, formTypeActive);
                    if (offsetIndex > -1)
                    {
                        int diamValMes = GetDiamValueMes();
                        val = COffsetInterface.ToolOffsetMill.RGeom[-1, offsetIndex] * diamValMes;
                        mill_D_GeomR.Text = val.ToString();
                        mill_D_GeomR.Text = mill_D_GeomR.Text.Replace(',', '.');
                        val = COffsetInterface.ToolOffsetMill.RWear[-1, offsetIndex] * diamValMes;
                        mill_D_WearR.Text = val.ToString();
                        mill_D_WearR.Text = mill_D_WearR.Text.Replace(',', '.');
                        mill_D_Qval.Text = COffsetInterface.ToolOffsetMill.QValue[-1, offsetIndex].ToString();
                    }
                    else if (Dindex_int != 0)
                        invalid = true;
                }

                if (Dindex_int == 0)
                {
                    mill_D_GeomR.Text = "0";
                    mill_D_WearR.Text = "0";
                    mill_D_Qval.Text = "0";
                }
                return !invalid;
            }
            catch (Exception oErr)
            {
                string exceptionMessage = oErr.Message;
            }
            return false;
        }

        /// <summary>
        /// Handles a changed input box, taking the control name and text from sender. The box is
        /// colored Tomato when the input is invalid, fails the tool table test or throws. It is
        /// colored SpringGreen when the value differs from what is stored, and White otherwise.
        /// Colors apply only to boxes that are not read-only. The method returns true unless an
        /// exception was caught.
        /// </summary>
        private bool DataValidating_Event(object sender)
        {
            Boolean returningValue = false;

            try
            {
                int retValidation = 0;
                String oElementName = "";
                String oElementTxt = "";

                if (sender is NumericTextBox)
                {
                    oElementName = ((NumericTextBox)sender).Name;
                    oElementTxt = ((NumericTextBox)sender).Text;
                }
                else if (sender is ComboBox)
                {
                    oElementName = ((ComboBox)sender).Name;
                    oElementTxt = ((ComboBox)sender).Text;
                }

                // The control name is split at spaces and only the first part is used as the case
                // key, so each case matches one designer control name.
                string[] splitElemName = oElementName.Split(' ');

                Boolean hasChanged = false;
                int hindex = 0;
                bool invalid = false;
                switch (splitElemName[0])
                {
                    case "Hindex":
                        // Text that is not an integer, such as "abc", throws here. The catch below
                        // then colors the box Tomato without touching Hindex_int.
                        hindex = Convert.ToInt32(oElementTxt);

                        // "Changed" means different from the tool row in ToolTable, not from the
                        // previous text. Typing the stored index back therefore returns the box to
                        // white.
                        if (ToolTable.getToolRow_Hindex(CartAndPotNum.ToolRow) != hindex)
                            hasChanged = true;

                        // The values are refreshed only when the index really differs from the one
                        // already shown. This avoids a second record read when Enter and
                        // Validating both fire for the same text.
                        if (hindex != Hindex_int)
                        {
                            Hindex_int = hindex;

                            invalid = !RefreshHOffsetData();

                            // With the indexes locked, the same number is copied into the D box
                            // and validated recursively. The D values and the D box color then
                            // follow the new H index at once.
                            if (ToolGlobal.HDIndexLocked)
                            {
                                Dindex.Text = Hindex_int.ToString();
                                DataValidating_Event(Dindex);
                            }
                        }

                        if (hindex == 0)
                        {
                            mill_H_GeomL.Text = "0";
                            mill_H_WearL.Text = "0";
                        }
                        break;

                    case "mill_H_GeomL":
                        {
                            oElementTxt = oElementTxt.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            oElementTxt = oElementTxt.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);

                            double hdata = Convert.ToDouble(oElementTxt);

                            int offsetIndex = COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(Hindex.Text), ChannelIndex, formTypeActive);

                            if (offsetIndex > -1)
                            {
                                double hprev = 0.0;
                                if (Config.NewSaveToFram)
                                {
                                    // The record path indexes by channel and the one-based H index
                                    // minus one. The other path uses -1 and the global offset
                                    // number, the same keys as RefreshHOffsetData.
                                    hprev = COffsetInterface.ToolOffsetMill.LGeom[ChannelIndex, Convert.ToInt32(Hindex.Text) - 1];
                                }
                                else
                                {
                                    hprev = COffsetInterface.ToolOffsetMill.LGeom[-1, offsetIndex];
                                }

                                if (hdata != hprev)
                                    hasChanged = true;
                            }
                        }
                        break;

                    case "mill_H_WearL":
                        {
                            oElementTxt = oElementTxt.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            oElementTxt = oElementTxt.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            double hdata = Convert.ToDouble(oElementTxt);

                            int offsetIndex = COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(Hindex.Text), ChannelIndex, formTypeActive);

                            if (offsetIndex > -1)
                            {
                                double hprev = 0.0;
                                if (Config.NewSaveToFram)
                                {
                                    hprev = COffsetInterface.ToolOffsetMill.LWear[ChannelIndex, Convert.ToInt32(Hindex.Text) - 1];
                                }
                                else
                                {
                                    hprev = COffsetInterface.ToolOffsetMill.LWear[-1, offsetIndex];
                                }
                                if (hdata != hprev)
                                    hasChanged = true;
                            }

                            // Wear input outside Config.LimitWearValueMin to LimitWearValueMax is
                            // marked invalid even when it equals the stored value.
                            if (hdata < Config.LimitWearValueMin || Config.LimitWearValueMax < hdata)
                                invalid = true;
                        }
                        break;

                    case "Dindex":
                        {
                            int dindex;
                            dindex = Convert.ToInt32(oElementTxt);

                            if (ToolTable.getToolRow_Dindex(CartAndPotNum.ToolRow) != dindex)
                                hasChanged = true;

                            if (dindex != Dindex_int)
                            {
                                Dindex_int = dindex;

                                // testToolRow_dataInt checks the new D index against the tool
                                // table rules. Any nonzero result colors the box Tomato even if
                                // the values were found.
                                retValidation = SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tD_index, Convert.ToInt32(oElementTxt));

                                invalid = !RefreshDOffsetData();
                            }

                            if (dindex == 0)
                            {
                                mill_D_GeomR.Text = "0";
                                mill_D_WearR.Text = "0";
                                mill_D_Qval.Text = "0";
                            }
                        }
                        break;

                    case "mill_D_GeomR":
                        {
                            oElementTxt = oElementTxt.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            oElementTxt = oElementTxt.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            double hdata = Convert.ToDouble(oElementTxt);

                            int offsetIndex = COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(Dindex.Text), ChannelIndex, formTypeActive);

                            if (offsetIndex > -1)
                            {
                                double hprev = 0.0;
                                if (Config.NewSaveToFram)
                                {
                                    // The stored radius is scaled by GetDiamValueMes before the
                                    // comparison, because the box shows it in that same scaled
                                    // form.
                                    hprev = COffsetInterface.ToolOffsetMill.RGeom[ChannelIndex, Convert.ToInt32(Dindex.Text) - 1] * GetDiamValueMes();
                                }
                                else
                                {
                                    hprev = COffsetInterface.ToolOffsetMill.RGeom[-1, offsetIndex] * GetDiamValueMes();
                                }


                                if (hdata != hprev)
                                    hasChanged = true;
                            }
                        }
                        break;

                    case "mill_D_WearR":
                        {
                            oElementTxt = oElementTxt.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            oElementTxt = oElementTxt.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                            double hdata = Convert.ToDouble(oElementTxt);

                            int offsetIndex = COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(Dindex.Text), ChannelIndex, formTypeActive);

                            if (offsetIndex > -1)
                            {
                                double hprev = 0.0;

                                if (Config.NewSaveToFram)
                                {
                                    hprev = COffsetInterface.ToolOffsetMill.RWear[ChannelIndex, Convert.ToInt32(Dindex.Text) - 1] * GetDiamValueMes();
                                }
                                else
                                {
                                    hprev = COffsetInterface.ToolOffsetMill.RWear[-1, offsetIndex] * GetDiamValueMes();
                                }

                                if (hdata != hprev)
                                    hasChanged = true;
                            }

                            // The scaling is undone before the wear limits are checked, so the
                            // limits apply to the stored radius. For example, 0.2 shown with the
                            // bit set is checked as 0.1.
                            hdata /= GetDiamValueMes();
                            if (hdata < Config.LimitWearValueMin || Config.LimitWearValueMax < hdata)
                                invalid = true;
                        }
                        break;

                    case "mill_D_Qval":
                        {
                            // Q is taken as an integer in the range 0 to 9. The designer limits
                            // this box to one character.
                            int hdata = Convert.ToInt32(oElementTxt);

                            int offsetIndex = COffset.CalGlobalToolOffsetNumberStatic(Convert.ToInt32(Dindex.Text), ChannelIndex, formTypeActive);

                            if (offsetIndex > -1)
                            {
                                int hprev = 0;
                                if (Config.NewSaveToFram)
                                {
                                    hprev = COffsetInterface.ToolOffsetMill.QValue[ChannelIndex, Convert.ToInt32(Dindex.Text) - 1];
                                }
                                else
                                {
                                    hprev = COffsetInterface.ToolOffsetMill.QValue[-1, offsetIndex];
                                }

                                if (hdata != hprev)
                                    hasChanged = true;
                            }

                            if (hdata < 0 || 9 < hdata)
                                invalid = true;

                        }
                        break;




                }
                returningValue = true;

                // Senders other than NumericTextBox count as read-only, so a ComboBox sender is
                // never recolored here.
                Boolean isReadOnly = true;
                if (sender is NumericTextBox)
                {
                    isReadOnly = ((NumericTextBox)sender).ReadOnly;
                }

                if (!isReadOnly)
                {
                    if (retValidation != 0 || invalid)
                    {
                        ((Control)sender).BackColor = Color.Tomato;
                    }
                    else if (hasChanged)
                    {
                        ((Control)sender).BackColor = Color.SpringGreen;
                    }
                    else
                    {
                        ((Control)sender).BackColor = Color.White;
                    }
                }
            }
            catch
            {
                ((Control)sender).BackColor = Color.Tomato;
            }

            return returningValue;
        }

        /// <summary>
        /// Writes the H index and then the D index to the current tool row. It returns "" on
        /// success and a localized out-of-range message when an index has no milling offset, except
        /// index 0, which is always accepted. Unparsable text or another exception reloads the row
        /// and returns data_sendingerror. The H index is already written when the D index is
        /// checked, so a D failure leaves the new H value in the table.
        /// </summary>
        public override String SendData()
        {
            try
            {
                int retValidation = 0;

                int hindex = Convert.ToInt32(Hindex.Text);
                // -1 from the mapping means the index has no offset for this channel and form
                // type.
                int offsetIndex = COffset.CalGlobalToolOffsetNumberStatic(hindex, ChannelIndex, formTypeActive);


                if (retValidation != 0 || (offsetIndex == -1 && hindex != 0))
                {
                    return VelriMex_Language.tool_H_index + " " + VelriMex_Language.value_out_of_range + ".";
                }

                retValidation = ToolTable.setToolRow_Hindex(CartAndPotNum.ToolRow, hindex, true);

                if (retValidation != 0 || (offsetIndex == -1 && hindex != 0))
                {
                    return VelriMex_Language.tool_H_index + " " + VelriMex_Language.value_out_of_range + ".";
                }

                int dindex = Convert.ToInt32(Dindex.Text);
                // Under the index lock the D box text is ignored and the H index is stored for
                // both.
                if (ToolGlobal.HDIndexLocked)
                {
                    dindex = hindex;
                }

                offsetIndex = COffset.CalGlobalToolOffsetNumberStatic(dindex, ChannelIndex, formTypeActive);

                if (retValidation != 0 || (offsetIndex == -1 && dindex != 0))
                {
                    return VelriMex_Language.tool_D_index + " " + VelriMex_Language.value_out_of_range + ".";
                }

                retValidation = ToolTable.setToolRow_Dindex(CartAndPotNum.ToolRow, dindex, true);

                if (retValidation != 0 || (offsetIndex == -1 && dindex != 0))
                {
                    return VelriMex_Language.tool_D_index + " " + VelriMex_Language.value_out_of_range + ".";
                }

                if (retValidation == -1)
                    VELRETORMessageBox.Show(this, VelriMex_Language.data_outofrange);
                else if (retValidation == -2)
                    VELRETORMessageBox.Show(this, VelriMex_Language.data_mutex_err);
                else if (retValidation == -3)
                    VELRETORMessageBox.Show(this, VelriMex_Language.data_writeprotect);

                // Reloads the panel from the tool table, so the boxes show what was actually
                // stored rather than what was typed.
                GetData(CartAndPotNum.ToolRow);

                if (retValidation != 0)
                {
                    GetData(CartAndPotNum.ToolRow);
                    return "nomsg";
                }

                return "";
            }
            catch
            {
                GetData(CartAndPotNum.ToolRow);

                return VelriMex_Language.data_sendingerror;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        private void SetInchDet()
        {
        }

        private double InchDetCalculatorIn(double Position, int ChannelIndex, bool Linear)
        {

            // Just in case, transform all possible types to milimeters
            if (Measure_Inch[ChannelIndex] && !Input_Inch[ChannelIndex])
                Position = Position * 25.4;

            if (!Measure_Inch[ChannelIndex] && Input_Inch[ChannelIndex])
                Position = Position / 25.4;

            return Position;
        }

        private double InchDetCalculatorOut(double Position, int ChannelIndex, bool Linear)
        {
            // Transform milimeters into what user desires
            if (Measure_Inch[ChannelIndex] && !Input_Inch[ChannelIndex])
                Position = Position / 25.4;

            if (!Measure_Inch[ChannelIndex] && Input_Inch[ChannelIndex])
                Position = Position * 25.4;

            return Position;
        }

        /// <summary>
        /// Sets the H or D index from code and runs the same validation as user input, so the
        /// values and color are refreshed. It returns -2 if the panel is hidden, -3 if iData cannot
        /// be converted, 0 on success and -1 for any other element type.
        /// </summary>
        public override int SetData(SingleEditTool.eDataTypes iElement, Object iData)
        {
            int iRetVal = -1;

            if (!Visible)
            {
                iRetVal = -2;
                return iRetVal;
            }

            switch (iElement)
            {
                case SingleEditTool.eDataTypes.tH_index:
                    {
                        Int32 iIdent = -1;
                        try
                        {
                            // Convert.ToInt32 of a null object gives 0, which is then handled as
                            // index 0, meaning no offset.
                            iIdent = Convert.ToInt32(iData);
                        }
                        catch
                        {
                            iRetVal = -3;
                            // This break leaves the switch from inside the catch, so the box keeps
                            // its old text and the -3 result is returned.
                            break;
                        }

                        Hindex.Text = iIdent.ToString();

                        DataValidating_Event(Hindex);

                        iRetVal = 0;
                    }
                    break;

                case SingleEditTool.eDataTypes.tD_index:
                    {
                        Int32 iIdent = -1;
                        try
                        {
                            iIdent = Convert.ToInt32(iData);
                        }
                        catch
                        {
                            iRetVal = -3;
                            break;
                        }

                        Dindex.Text = iIdent.ToString();

                        DataValidating_Event(Dindex);

                        iRetVal = 0;
                    }
                    break;

                default:
                    break;
            }

            return iRetVal;
        }

        /// <summary>
        /// Parses the H box text on each read and gives -1 when the text is not an integer, so
        /// callers can tell bad input from index 0. DIndex below does the same for the D box.
        /// </summary>
        public int HIndex
        {
            get
            {
                int rv = -1;
                if (!int.TryParse(Hindex.Text, out rv))
                    rv = -1;
                return rv;
            }
        }

        public int DIndex
        {
            get
            {
                int rv = -1;
                if (!int.TryParse(Dindex.Text, out rv))
                    rv = -1;
                return rv;
            }
        }

        public enum eDataTypes : int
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
            tPatternDir = 15,
        }
    }
}
