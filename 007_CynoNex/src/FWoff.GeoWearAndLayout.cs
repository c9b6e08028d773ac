/*
 * Links real-time events and channel parameters to the offset screen's header fields and layout.
 * The status, tool-number and length-cell handlers filter by channel and feed SetAxisStatus or
 * GetGeoWearValue. GetGeoWearValue derives the zero-based fields tooloffsetnumber and
 * tooloffsetnumberwear, shows them one-based and colours them against the channel's offset count.
 * SetChannelProp rebuilds the screen for ChannelIndex in a fixed order: G-code state, reference
 * axis and 5-axis parameters, mode icon, per-axis status, wear limits, then RefreshAll.
 * MoveControls repositions the panels and the edit controls laid over the header labels, but only
 * once bLoad is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CynoNex
{
    public partial class FWoff : CalraDor.TouchForm
    {
        #region -------add Event-Definition-------
        

        /// <summary>
        /// Maps a global axis index to its panel row by scanning the channel's axes. An axis
        /// outside this channel leaves axiPanel at -1, which SetAxisStatus ignores.
        /// </summary>
        private void RtInterface_EventStatus(int AxIndex, EventArgs e)
        {
            int axiPanel = -1;
            for (int index = 0; index < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; index++)
            {
                if (AlnoTo.Channel.Positions.CalGlobalAxisIndex(index, ChannelIndex) == AxIndex)
                {
                    axiPanel = index;
                    break;
                }
            }
            SetAxisStatus(AxIndex, axiPanel);
        }

        /// <summary>
        /// Events for other channels are ignored. Passing allways as false means a lathe channel
        /// without the tool-number flag takes the configured correction cell path.
        /// </summary>
        private void RtInterface_EventToolNumber(int chIndex, int ToolNumber, EventArgs e)
        {
            if (chIndex == ChannelIndex)
            {
                GetGeoWearValue(false);
            }
        }

        /// <summary>
        /// Filters by channel the same way as the tool number handler and recomputes the same
        /// fields.
        /// </summary>
        private void RtInterface_EventLengthCorrCell(int chIndex, int LengthCell, EventArgs e)
        {
            if (chIndex == ChannelIndex)
            {
                GetGeoWearValue(false);
            }
        }

        /// <summary>
        /// Sets tooloffsetnumber (geometry) and tooloffsetnumberwear as zero-based indexes and
        /// shows them one-based in LTooloffsetTb and LRefaxisTb. When bit 2 of channel parameter
        /// 1402 (bTOFL) is set, the numbers come from the active tool number; otherwise they come
        /// from Config.ValueOfCorrCell. Only Mill and Lathe form types are handled. A number above
        /// ToolOffsetOfChannels gets the error colour, and one below 1 gets the warning colour.
        /// </summary>
        private void GetGeoWearValue(bool allways)
        {
            long lsbmask = 0;
            System.TypeCode typ = System.TypeCode.Empty;
            bool bTOFL = false;
            bool bRL = false;

            // A failed read of parameter 1402 leaves bTOFL false, which selects the
            // Config.ValueOfCorrCell paths.
            if (AlnoTo.Direct.Parameters.Params.GetInt64(1402, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref lsbmask, ref typ) >= 0)
            {
                if ((lsbmask & 1 << 2) != 0)
                {
                    bTOFL = true;
                }
            }
            if (formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
            {
                if (bTOFL)
                {
                    // On Mill, geometry and wear share one index. Tool 5 gives index 4 and text
                    // "5"; tool 0 gives -1 and the warning colour.
                    int iValue = AlnoTo.Channel.State.ChMemState[ChannelIndex].ToolNumber;
                    AlnoTo.Direct.Channel.State.tChState smallstatechi = AlnoTo.Channel.State.ChMemState[ChannelIndex];
                    tooloffsetnumber = iValue - 1;
                    tooloffsetnumberwear = tooloffsetnumber;
                    LTooloffsetTb.Text = iValue.ToString();
                    if (iValue > COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                    {
                        LTooloffsetTb.BackColor = CalraDor.Display.ColorError;
                    }
                    else if (iValue < 1)
                    {
                        LTooloffsetTb.BackColor = CalraDor.Display.ColorWarning;
                    }
                    else
                    {
                        LTooloffsetTb.BackColor = colorbackWork;
                    }
                }
                else
                {
                    tooloffsetnumber = Config.ValueOfCorrCell[ChannelIndex] - 1;
                    tooloffsetnumberwear = tooloffsetnumber;
                    LTooloffsetTb.Text = (tooloffsetnumber + 1).ToString();
                    // These checks use the zero-based index, so >= count and < 0 match the
                    // one-based tests in the tool-number branch.
                    if (tooloffsetnumber >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                    {
                        LTooloffsetTb.BackColor = CalraDor.Display.ColorError;
                    }
                    else if (tooloffsetnumber < 0)
                    {
                        LTooloffsetTb.BackColor = CalraDor.Display.ColorWarning;
                    }
                    else
                    {
                        LTooloffsetTb.BackColor = colorbackWork;
                    }
                }
            }
            else if (formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
            {
                int iValue = AlnoTo.Channel.State.ChMemState[ChannelIndex].ToolNumber;
                int iWvalue = AlnoTo.Channel.State.ChMemState[ChannelIndex].iLengthCorrCell;
                bool bMCHM = false;
                bool bG41 = false;
                bool bL1 = false;
                // allways forces this branch even without bTOFL; SetChannelProp and
                // SetRefAxisNameFromParam call it that way.
                if (bTOFL | allways)
                {
                    if (bTOFL)
                    {
                        // With bTOFL, a non-negative OffsetNo replaces the length correction cell
                        // as the wear number.
                        if (AlnoTo.Channel.State.ChMemState[ChannelIndex].OffsetNo > -1)
                        {
                            iWvalue = AlnoTo.Channel.State.ChMemState[ChannelIndex].OffsetNo;
                        }
                    }
                    bool bL2nomix = false;
                    // bRTL is a screen field. It is cleared before the read, so a failed read of
                    // parameter 1414 leaves it false.
                    bRTL = false;
                    // The bits of parameter 1414 map as follows: bit 0 to bL1, bit 1 to bL2nomix,
                    // bit 2 to bRL, bit 3 to bMCHM and bit 7 to bRTL.
                    if (AlnoTo.Direct.Parameters.Params.GetInt64(1414, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref lsbmask, ref typ) >= 0)
                    {
                        if ((lsbmask & 1 << 1) != 0)
                        {
                            bL2nomix = true;
                        }
                        if ((lsbmask & 1 << 2) != 0)
                        {
                            bRL = true;
                        }
                        if ((lsbmask & 1 << 3) != 0)
                        {
                            bMCHM = true;
                        }
                        if ((lsbmask & 1 << 0) != 0)
                        {
                            bL1 = true;
                        }
                        bRTL = ((lsbmask & 1 << 7) != 0);
                        // With both bTOFL and bL2nomix, the wear number returns to
                        // iLengthCorrCell, overriding the OffsetNo choice made above.
                        if (bTOFL & bL2nomix)
                        {
                            iWvalue = AlnoTo.Channel.State.ChMemState[ChannelIndex].iLengthCorrCell;
                        }
                    }
                    tooloffsetnumberwear = iWvalue - 1;
                    miwoffmix2.Checked = false;
                    // bL2nomix without bL1 keeps geometry on the tool number and wear on iWvalue.
                    // If bMCHM is also set and the wear cell is 0, geometry is forced to 0, giving
                    // index -1 and the warning colour. In every other case both fields use
                    // iWvalue.
                    if (bL2nomix && !bL1)
                    {
                        if (bMCHM && iWvalue == 0 && !bL1)
                        {
                            iValue = 0;
                        }
                        tooloffsetnumber = iValue - 1;
                        LTooloffsetTb.Text = iValue.ToString();
                        LRefaxisTb.Text = iWvalue.ToString();
                        if (iValue > COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                        {
                            LTooloffsetTb.BackColor = CalraDor.Display.ColorError;
                        }
                        else if (iValue < 1)
                        {
                            LTooloffsetTb.BackColor = CalraDor.Display.ColorWarning;
                        }
                        else
                        {
                            LTooloffsetTb.BackColor = colorbackWork;
                        }
                    }
                    else
                    {
                        tooloffsetnumber = iWvalue - 1;
                        LTooloffsetTb.Text = iWvalue.ToString();
                        LRefaxisTb.Text = iWvalue.ToString();
                        if (iWvalue > COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                        {
                            LTooloffsetTb.BackColor = CalraDor.Display.ColorError;
                        }
                        else if (iWvalue < 1)
                        {
                            LTooloffsetTb.BackColor = CalraDor.Display.ColorWarning;
                        }
                        else
                        {
                            LTooloffsetTb.BackColor = colorbackWork;
                        }
                    }
                    // LRefaxisTb shows the wear number here, and its normal colour is the form's
                    // BackColor rather than colorbackWork.
                    if (iWvalue > COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                    {
                        LRefaxisTb.BackColor = CalraDor.Display.ColorError;
                    }
                    else if (iWvalue < 1)
                    {
                        LRefaxisTb.BackColor = CalraDor.Display.ColorWarning;
                    }
                    else
                    {
                        LRefaxisTb.BackColor = BackColor;
                    }
                }
                else
                {
                    // Lathe without bTOFL or allways: geometry comes from Config.ValueOfCorrCell.
                    // Wear follows it unless bL2nomix is set, in which case iLengthCorrCell is
                    // kept. For example, cell 3 with length cell 7 gives indexes 2/2 normally and
                    // 2/6 with bL2nomix.
                    bool bL2nomix = false;
                    if (AlnoTo.Direct.Parameters.Params.GetInt64(1414, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref lsbmask, ref typ) >= 0)
                    {
                        if ((lsbmask & 1 << 1) != 0)
                        {
                            bL2nomix = true;
                        }
                        if ((lsbmask & 1 << 2) != 0)
                        {
                            bRL = true;
                        }
                        if ((lsbmask & 1 << 3) != 0)
                        {
                            bMCHM = true;
                        }
                        if ((lsbmask & 1 << 0) != 0)
                        {
                            bL1 = true;
                        }
                    }
                    tooloffsetnumber = Config.ValueOfCorrCell[ChannelIndex] - 1;
                    if (!bL2nomix)
                    {
                        iWvalue = Config.ValueOfCorrCell[ChannelIndex];
                    }
                    tooloffsetnumberwear = iWvalue - 1;
                    LTooloffsetTb.Text = (tooloffsetnumber + 1).ToString();
                    LRefaxisTb.Text = iWvalue.ToString();
                    if (tooloffsetnumber >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                    {
                        LTooloffsetTb.BackColor = CalraDor.Display.ColorError;
                    }
                    else if (tooloffsetnumber < 0)
                    {
                        LTooloffsetTb.BackColor = CalraDor.Display.ColorWarning;
                    }
                    else
                    {
                        LTooloffsetTb.BackColor = colorbackWork;
                    }
                    if (tooloffsetnumberwear >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                    {
                        LRefaxisTb.BackColor = CalraDor.Display.ColorError;
                    }
                    else if (tooloffsetnumberwear < 0)
                    {
                        LRefaxisTb.BackColor = CalraDor.Display.ColorWarning;
                    }
                    else
                    {
                        LRefaxisTb.BackColor = colorbackWork;
                    }
                }
            }
        }
        #endregion

        #region -------change control's location----
        /// <summary>
        /// Does nothing until bLoad is set. SuspendLayout, paired with ResumeLayout(false) at the
        /// end, stops WinForms from laying out between the steps. The panels are cleared with
        /// ClearControls(3) before the text, font, size and location steps and redrawn with
        /// DrawControls(3) after them.
        /// </summary>
        private void MoveControls()
        {
            if (!bLoad)
            {
                return;
            }
            SuspendLayout();
            // clear control from panel
            PosAbs.ClearControls(3);
            PosMach.ClearControls(3);
            PosWoff.ClearControls(3);
            PosToffg.ClearControls(3);
            PosToffw.ClearControls(3);
            // Set control's value
            SetControlText();

            // Font, size and location run in this order, and DataReFresh follows them, before the
            // panels are redrawn.
            SetControlFont();

            SetControlSize();

            SetControlLocation(); // Font muss vorhanden sein

            DataReFresh();

            // WindowsSize records the ClientSizeMain that this layout was built for.
            WindowsSize = ClientSizeMain;

            // add controls to the control group
            PosAbs.DrawControls(3);
            PosMach.DrawControls(3);
            PosWoff.DrawControls(3);
            PosToffg.DrawControls(3);
            PosToffw.DrawControls(3);

            // anpassen Textbox wg Font
            if (textBoxNr.Visible)
            {
                // Types 1 and 2 lay the number box over the tool offset label at locToolNr,
                // centred vertically. A label 30 high with a box 24 high gives a drop of 3 pixels.
                if (typeTextbox == 1)
                {
                    textBoxNr.Size = LTooloffsetTb.Size;
                    textBoxNr.Location = new Point(locToolNr.X,
                                                   locToolNr.Y + (LTooloffsetTb.Height - textBoxNr.Height) / 2);
                }
                else if (typeTextbox == 2)
                {
                    textBoxNr.Size = LTooloffsetTb.Size;
                    textBoxNr.Location = new Point(locToolNr.X,
                                                   locToolNr.Y + (LTooloffsetTb.Height - textBoxNr.Height) / 2);
                }
                else if (typeTextbox == 3 || typeTextbox == 4)
                {
                    // Types 3 and 4 halve the work offset label's width taken from RWorkoffsetTb
                    // and place the number box in the right half.
                    LWorkoffsetTb.Size = new Size(RWorkoffsetTb.Width / 2, RWorkoffsetTb.Height);
                    textBoxNr.Size = LWorkoffsetTb.Size;
                    textBoxNr.Location = new Point(locWorkNr.X + LWorkoffsetTb.Width,
                                                   locWorkNr.Y + (LWorkoffsetTb.Height - textBoxNr.Height) / 2);
                }
            }

            if (comboWorkNr.Visible)
            {
                if (bWorkP)
                {
                    comboWorkNr.Font = LWorkoffsetTb.Font;
                    if (WorkNrSeparated)
                    {
                        comboWorkNr2.Font = LWorkoffsetTb.Font;
                        // aufteilen des Feldes
                        Rectangle WorkRect = LWorkoffsetTb.Bounds;
                        // The split gives the first combo the rounded-down half and the second
                        // combo the rest. A width of 101 gives 50 at X and 51 at X+50.
                        WorkRect.Width = WorkRect.Width / 2;
                        comboWorkNr.Bounds = WorkRect;
                        WorkRect.X += WorkRect.Width;
                        WorkRect.Width = LWorkoffsetTb.Width - WorkRect.Width;
                        comboWorkNr2.Bounds = WorkRect;
                    }
                    else
                    {
                        comboWorkNr.Bounds = LWorkoffsetTb.Bounds;
                    }
                }
                else
                {
                    // Without bWorkP, the combo covers LRefaxisTb widened to the left by half its
                    // Left. For example, Left 200 and width 80 give X 100 and width 180.
                    comboWorkNr.Font = LRefaxisTb.Font;
                    Rectangle WorkRect = LRefaxisTb.Bounds;
                    int iWidthChange = WorkRect.Left / 2;
                    WorkRect.Location = new Point(WorkRect.Left - iWidthChange, WorkRect.Top);
                    WorkRect.Width += iWidthChange;
                    comboWorkNr.Bounds = WorkRect;
                }
            }

            if (textBoxRValue.Visible)
            {
                // typeRQ 0 places the R value box on posRGeo's text box; any other value places it
                // on posRWear's.
                if (typeRQ == 0)
                {
                    rectRQ.Location = posRGeo.TextBoxLocation;
                    rectRQ.Size = posRGeo.TextBoxSize;
                }
                else
                {
                    rectRQ.Location = posRWear.TextBoxLocation;
                    rectRQ.Size = posRWear.TextBoxSize;
                }

                textBoxRValue.Font = LGeom.Font;
                textBoxRValue.Bounds = rectRQ;
            }
            if (comboQValue.Visible)
            {
                comboQValue.Font = LGeom.Font;
                comboQValue.Bounds = labelQValue.Bounds;
            }

            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Reinitialises the whole screen for ChannelIndex. It returns at once when ChannelAxisList
        /// has no entry for that channel.
        /// </summary>
        private void SetChannelProp()
        {
            if (AlnoTo.Channel.Positions.ChannelAxisList.Count <= ChannelIndex)
            {
                return;
            }
            GetAxisDiamIs();

            int i = -1;
            // When GetGCode returns non-zero for group 6 or group 8, the current code i is
            // replayed through RtInterface_EventGCode, as if a G-code event had arrived.
            bool isLathe = Convert.ToBoolean(AlnoTo.Direct.Channel.State.GetGCode(ChannelIndex, 6, ref i));
            if (isLathe) RtInterface_EventGCode(ChannelIndex, 6, i, new EventArgs());
            isLathe = Convert.ToBoolean(AlnoTo.Direct.Channel.State.GetGCode(ChannelIndex, 8, ref i));
            if (isLathe) RtInterface_EventGCode(ChannelIndex, 8, i, new EventArgs());

            // Must precede the per-axis SetAxisStatus calls below, because it sets RefAxis, which
            // the write-enable rules read.
            SetRefAxisNameFromParam();

            if (formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
            {
                LRefaxis.Text = COffset_Language.WearCorr;
                GetGeoWearValue(true);
            }

            // The mode icon depends on bStateWork, the form type and CurrentStyle.StyleFlat.
            // StyleFlat 0 uses ToolMill/ToolLathe or Work; 1 uses Tool/ToolL or WWoff; above 1
            // uses Tool/ToolL or Woff2.
            if (!bStateWork)
            {
                if (CalraDor.Display.CurrentStyle.StyleFlat > 0)
                {
                    if (formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
                    {
                        pictMode.GlyphImage = ResourceBitmap.Tool;
                    }
                    else
                    {
                        pictMode.GlyphImage = ResourceBitmap.ToolL;
                    }
                }
                else
                {
                    if (formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
                    {
                        pictMode.GlyphImage = ResourceBitmap.ToolMill;
                    }
                    else
                    {
                        pictMode.GlyphImage = ResourceBitmap.ToolLathe;
                    }
                }
            }
            else
            {
                if (CalraDor.Display.CurrentStyle.StyleFlat > 0)
                {
                    if ((int)CalraDor.Display.CurrentStyle.StyleFlat > 1)
                    {
                        pictMode.GlyphImage = ResourceBitmap.Woff2;
                    }
                    else
                    {
                        pictMode.GlyphImage = ResourceBitmap.WWoff;
                    }
                }
                else
                {
                    pictMode.GlyphImage = ResourceBitmap.Work;
                }
            }
            misubwoffkrd542.Enabled = COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex];
            // Softkey texts are refreshed only when the softkey form exists and the screen is
            // Activ.
            if (softkeyForm != null && Activ)
            {
                softkeyForm.softkey.ChangeText();
            }
            // RT
            if (AlnoTo.Direct.Config.RT_OK)
            {
                // Per-axis status, diameter display and panel channel binding are refreshed only
                // when AlnoTo.Direct.Config.RT_OK is true.
                RtInterface_EventRTInit(null);

                int axi = -1;
                for (int index = 0; index < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; index++)
                {
                    axi = AlnoTo.Channel.Positions.CalGlobalAxisIndex(index, ChannelIndex);
                    SetAxisStatus(axi, index);

                    SetAxisDiam(axi, index);
                }
                // With MultiChannel, PosAbs and PosMach receive true with the channel index;
                // PosWoff receives false in both cases.
                if (this.MultiChannel)
                {
                    PosAbs.SetChannelIndex(ChannelIndex, true);
                    PosMach.SetChannelIndex(ChannelIndex, true);
                    PosWoff.SetChannelIndex(ChannelIndex, false);
                }
                else
                {
                    PosAbs.SetChannelIndex(ChannelIndex, false);
                    PosMach.SetChannelIndex(ChannelIndex, false);
                    PosWoff.SetChannelIndex(ChannelIndex, false);
                }
            }

            // Wear limits and the final RefreshAll(true) run last, after all the channel state
            // above has been set.
            GetMinMaxWearLimit();

            RefreshAll(true);
        }

        /// <summary>
        /// A positive per-channel limit gives a symmetric range, so 0.5 yields max 0.5 and min
        /// -0.5. Otherwise Config.LimitWearValueMax is used, divided by 25.4 for an inch channel
        /// (2.54 becomes 0.1), and min is its negative. If a lookup throws, both limits keep their
        /// previous values.
        /// </summary>
        private void GetMinMaxWearLimit()
        {
            // limit for wear check
            try
            {
                if (COffsetInterface.LimitOfWearChannels[ChannelIndex] > 0)
                {
                    LimitWearMax = COffsetInterface.LimitOfWearChannels[ChannelIndex];
                    LimitWearMin = COffsetInterface.LimitOfWearChannels[ChannelIndex] *-1;
                }
                else
                {
                    LimitWearMax = Config.LimitWearValueMax;
                    if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Inch)
                    {
                        LimitWearMax = Config.LimitWearValueMax / 25.4;
                    }
                    LimitWearMin = LimitWearMax * -1;
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// search for RefAxisName with actual RefAxis
        /// </summary>
        private void SetRefAxisNameFromParam()
        {
            // bLathe, the XYZ base axes and the work list are refreshed before any reference-axis
            // or 5-axis value is read.
            bLathe = (formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
            GetXYZBaseAxis();
            GetListOfWork(true);

            if (formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
            {
                LRefaxisTb.Enabled = true;
                AlnoTo.Channel.Positions.CalGlobalAxisIndex(RefAxis, ChannelIndex);
                // The name shown comes from RefAxis as it stands on entry to this block. An ival
                // of -1 means no origin axis and is shown as empty text in the warning colour. A
                // negative direction appends "-", so a name Z becomes "Z-".
                int ival = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(RefAxis, ChannelIndex);

                string axName = "xx";
                if (ival > -1)
                {
                    axName = AlnoTo.Parameters.Params.Axis[ival].DispName1;
                }
                if (ival > -1)
                {
                    if (bRefAxisNeg)
                    {
                        LRefaxisTb.Text = axName + "-";
                    }
                    else
                    {
                        LRefaxisTb.Text = axName;
                    }
                    LRefaxisTb.BackColor = colorbackWork;
                }
                else
                {
                    LRefaxisTb.Text = "";
                    LRefaxisTb.BackColor = CalraDor.Display.ColorWarning;
                }
                LRefaxis.Text = COffset_Language.Ref_axis;
                // RefAxis is reset to 0 and then chosen from bits 1 and 2 of parameter 1300. Bit 1
                // alone searches with 2, bit 2 alone with 1, and neither with 3. Both bits set, or
                // a failed read, leaves RefAxis at 0.
                RefAxis = 0;

                Int64 sp = 0;
                System.TypeCode typ = System.TypeCode.Empty;
                // bZaxAll is cleared before the read, so a failed read of parameter 1416 leaves it
                // false; only bit 0 sets it.
                bZaxAll = false;
                if (AlnoTo.Direct.Parameters.Params.GetInt64(1416, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref sp, ref typ) >= 0)
                {
                    if ((sp & (1 << 0)) != 0)
                    {
                        bZaxAll = true;
                    }
                }
                if (AlnoTo.Direct.Parameters.Params.GetInt64(1300, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref sp, ref typ) >= 0)
                {
                    if (((sp & (1 << 1)) != 0) && ((sp & (1 << 2)) == 0))
                    {
                        SearchRefAxis(2);
                    }
                    else if (((sp & (1 << 1)) == 0) && ((sp & (1 << 2)) != 0))
                    {
                        SearchRefAxis(1);
                    }
                    else if (((sp & (1 << 1)) == 0) && ((sp & (1 << 2)) == 0))
                    {
                        SearchRefAxis(3);
                    }
                }
                // GetGeoWearValue runs with allways true after the reference axis has been chosen.
                GetGeoWearValue(true);
            }

            // The 5-axis fields are reset first, so a failed parameter read cannot leave values
            // from a previous channel in place.
            axRotFirst = -1;
            axRotSec = -1;
            RD1 = false;
            RD2 = false;
            IA1 = false;
            IA2 = false;
            c5DTyp = '0';
            axToolDir = -1;
            Int64 i64Parm = 0;
            double dT = 0;
            System.TypeCode tC = System.TypeCode.Empty;

            // Parameter 3200 values 1, 2 and 3 set c5DTyp to the matching character. Any other
            // value, or a failed read, leaves '0' and skips the 5-axis block.
            if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64(3200, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref i64Parm, ref tC))
            {
                if (i64Parm == 1)
                {
                    c5DTyp = '1';
                }
                if (i64Parm == 2)
                {
                    c5DTyp = '2';
                }
                if (i64Parm == 3)
                {
                    c5DTyp = '3';
                }
            }
            if (c5DTyp != '0')
            {
                if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64(3201, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref i64Parm, ref tC))
                {
                    // axToolDir keeps -1 when parameter 3201 cannot be read.
                    axToolDir = (int)i64Parm;
                }
                if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64(3204, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref i64Parm, ref tC))
                {
                    // The rotary axis numbers are one-based, so 4 becomes index 3; a failed read
                    // leaves -1.
                    axRotFirst = (int)i64Parm - 1;
                }
                if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64(3205, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref i64Parm, ref tC))
                {
                    axRotDirFirst = (int)i64Parm;
                }
                else
                {
                    axRotDirFirst = 0;
                }
                // The first rotary axis is kept only for c5DTyp '2'. Types '1' and '3' clear it
                // even after a successful read.
                if (c5DTyp != '2')
                {
                    // Achse ist disable bei 5D trafo mit TTRTL
                    axRotFirst = -1;
                }
                if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64(3208, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref i64Parm, ref tC))
                {
                    axRotSec = (int)i64Parm - 1;
                }
                if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64(3209, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref i64Parm, ref tC))
                {
                    axRotDirSec = (int)i64Parm;
                }
                else
                {
                    axRotDirSec = 0;
                }
                if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble(3206, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref dT))
                {
                    // Angles are read in degrees and stored in radians, so 90 gives 90 / 180 * PI
                    // ≈ 1.5708. A failed read gives 0.
                    dRot1Angle = dT / 180 * PIvalue;
                }
                else
                {
                    dRot1Angle = 0;
                }
                if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble(3207, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref dT))
                {
                    dRot1FixAngle = dT / 180 * PIvalue;
                }
                else
                {
                    dRot1FixAngle = 0;
                }

                if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble(3210, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref dT))
                {
                    dRot2Angle = dT / 180 * PIvalue;
                }
                else
                {
                    dRot2Angle = 0;
                }
                if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble(3211, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref dT))
                {
                    dRot2FixAngle = dT / 180 * PIvalue;
                }
                else
                {
                    dRot2FixAngle = 0;
                }

                if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64(3212, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref i64Parm, ref tC))
                {
                    // Bits 0 to 3 of parameter 3212 set IA1, IA2, RD1 and RD2 in that order. A
                    // failed read leaves all four false from the reset above.
                    IA1 = ((i64Parm & (1 << 0)) != 0);
                    IA2 = ((i64Parm & (1 << 1)) != 0);
                    RD1 = ((i64Parm & (1 << 2)) != 0);
                    RD2 = ((i64Parm & (1 << 3)) != 0);
                }

                if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble(3213, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref dT))
                {
                    // The six offset components are stored as read, without unit conversion, and
                    // default to 0 on a failed read.
                    dRot1X = dT;
                }
                else
                {
                    dRot1X = 0;
                }
                if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble(3214, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref dT))
                {
                    dRot1Y = dT;
                }
                else
                {
                    dRot1Y = 0;
                }
                if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble(3215, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref dT))
                {
                    dRot1Z = dT;
                }
                else
                {
                    dRot1Z = 0;
                }

                if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble(3216, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref dT))
                {
                    dRot2X = dT;
                }
                else
                {
                    dRot2X = 0;
                }
                if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble(3217, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref dT))
                {
                    dRot2Y = dT;
                }
                else
                {
                    dRot2Y = 0;
                }
                if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble(3218, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref dT))
                {
                    dRot2Z = dT;
                }
                else
                {
                    dRot2Z = 0;
                }
            }
            else
            {
                // Without 5-axis, the directions become 1 and -1. Failed reads inside the 5-axis
                // block give 0 instead.
                axRotFirst = -1;
                axRotSec = -1;
                axRotDirFirst = 1;
                axRotDirSec = -1;
            }
        }
    }
}
