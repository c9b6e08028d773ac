/*
 * Lays out and labels the position display of FPos: three position grids (PosAbs, PosRemaind,
 * PosEnd), their header labels, a work-offset label (PosG54) and a work-offset combo. The flags of
 * the current IntPostype entry drive everything: index 0 is machine, 1 absolute, 2 relative, 3
 * remaining distance, 4 end position, 5 workpiece and 6 program. SetIntPostype turns these flags
 * into a caption and menu states, then calls MoveControls, which sizes fonts from the client width
 * and splits that width among the visible grids. SetPosAbsText and SetPosAbsTextOnly keep the
 * header and work-offset label in step with the channel's modal G codes. SetChannelProp pushes
 * per-axis state into the grids after a channel change, and SetRelPosition stores the per-axis
 * offset that the timer adds for the relative view.
 */
using CalraDor;
using System;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo;
using TelmeDor;
using MiriRel;
using CalvoLio;
using GalveNia;

namespace CynoNex
{
    /// <summary>
    /// FPos Class
    /// </summary>
    public partial class FPos : TouchForm
    {
        /// <summary>
        /// Fonts created by the last MoveControls run. They are kept so the next run can dispose
        /// them once no control still references them.
        /// </summary>
        private System.Drawing.Font layoutTextFont;
        private System.Drawing.Font layoutAddDelFont;
        private System.Drawing.Font layoutDivideFont;

        private void MoveControls()
        {
            // Layout is skipped until FPos_Load sets bLoad, so SetIntPostype calls made earlier in
            // loading do not size the controls.
            if (!bLoad)
                return;
            // The text size follows the client width and is clamped to the range 6 to 15. For
            // example, a width of 720 gives 20, which is clamped to 15, and a width of 216 gives
            // 6.
            textsize = ClientSizeMain.Width / 36;
            if (textsize < 6f)
                textsize = 6f;
            if (textsize > 15f)
                textsize = 15f;
            float divideText = 1;

            // Layout is suspended while the bounds change and is resumed without an immediate
            // layout pass at the end.
            SuspendLayout();
            if (PosAbs != null)
            {
                // The grids are cleared here and redrawn with the same argument once every size is
                // set.
                PosAbs.ClearControls(3);
                PosRemaind.ClearControls(3);
                PosEnd.ClearControls(3);

                // The old fonts are only remembered here. They are disposed at the end, after
                // every control has been given its new font.
                System.Drawing.Font oldTextFont = layoutTextFont;
                System.Drawing.Font oldAddDelFont = layoutAddDelFont;
                System.Drawing.Font oldDivideFont = layoutDivideFont;
                PosAbsText.Font = layoutTextFont = new System.Drawing.Font(this.Font.Name, textsize, System.Drawing.FontStyle.Regular);
                PosG54.Font = PosAbsText.Font;
                PosRemaindAddDel.Font = layoutAddDelFont = new System.Drawing.Font("Arial", textsize, System.Drawing.FontStyle.Bold);

                // The header font for the remaining and end labels is 90% of the main text size,
                // with a minimum of 1. For example, 15 gives 13.5.
                divideText = PosAbsText.Font.Size * 0.9f;
                if (divideText < 1)
                    divideText = 1;

                // The header row is 2.2 times the font size tall, so a size of 15 gives 33 px.
                // Every grid starts below this row.
                PosAbsText.Height = (int)(PosAbsText.Font.Size * 2.2);
                PosG54.Height = PosAbsText.Height;

                // The add/delete button sits in the scroll-bar column at the right edge of the
                // header row.
                PosRemaindAddDel.Bounds = new System.Drawing.Rectangle(this.ClientSizeMain.Width - scrollsize, 0, scrollsize, PosAbsText.Height);

                // This measures the two label forms that SetPosAbsText writes: a plain code such
                // as "G59" and the long "G54.2 P99" form. The Graphics object is disposed as soon
                // as the two widths are known.
                System.Drawing.Graphics graphics = PosG54.CreateGraphics();
                widthG54 = Convert.ToInt32(graphics.MeasureString("G59", PosG54.Font).Width);
                widthG541 = Convert.ToInt32(graphics.MeasureString("G54.2 P99", PosG54.Font).Width);
                graphics.Dispose();

                PosAbsText.Location = new System.Drawing.Point(0, 0);
                PosG54.Location = new System.Drawing.Point(4, 0);
                // SetPosAbsText sets bNeedSmall when the work-offset code is below 100, which
                // means the short label form is in use.
                if (bNeedSmall)
                    PosG54.Width = widthG54;
                else
                    PosG54.Width = widthG541;

                comboWorkNr.Font = PosG54.Font;
                // The combo is always 30 px wider than the long label form, whichever form is
                // showing.
                comboWorkNr.Bounds = new System.Drawing.Rectangle(1, 0, widthG541 + 30, PosG54.Height);

                int Width0 = 0;
                // WidthAdd is the share of the width, minus the scroll column, that goes to PosAbs
                // beyond an equal split. FPos_Load clamps DivideControls to 0.3–0.8. Example with
                // both extra grids shown: width 1000, scroll 20 and factor 0.5 give WidthAdd 490,
                // PosRemaind (1000−20−490)/2 = 245, PosEnd 245+20 = 265, and PosAbs 1000−245−265 =
                // 490.
                int WidthAdd = Convert.ToInt32((this.ClientSizeMain.Width - scrollsize) * DivideControls);

                // The four blocks cover each combination of flag 3 (remaining) and flag 4 (end),
                // so exactly one of them runs. Here both are shown, and the rightmost grid,
                // PosEnd, carries the vertical scroll bar.
                if ((IntPostype[IntPosValue][3]) && (IntPostype[IntPosValue][4]))
                {
                    PosAbsText.Visible = true;
                    PosRemaindText.Visible = true;
                    PosEndText.Visible = true;
                    PosAbs.VscrollVisible = false;
                    PosRemaind.VscrollVisible = false;
                    PosEnd.VscrollVisible = true;

                    PosRemaind.SetVisible(true);
                    PosEnd.SetVisible(true);

                    // The divide font is recreated in every branch, even when these labels are
                    // hidden, so the disposal check at the end compares against the font the
                    // labels now hold.
                    PosEndText.Font = layoutDivideFont = new System.Drawing.Font(PosAbsText.Font.Name, divideText, PosAbsText.Font.Style);
                    PosRemaindText.Font = PosEndText.Font;

                    PosRemaindText.Height = PosAbsText.Height;
                    PosEndText.Height = PosAbsText.Height;

                    PosRemaind.Size = new System.Drawing.Size((this.ClientSizeMain.Width - scrollsize - WidthAdd) / 2, this.ClientSizeMain.Height-PosAbsText.Height);
                    PosEnd.Size = new System.Drawing.Size(PosRemaind.Width+scrollsize, PosRemaind.Height);
                    PosAbs.Size = new System.Drawing.Size(this.ClientSizeMain.Width - PosRemaind.Width - PosEnd.Width, PosRemaind.Height);

                    // Width0 is the gap to the right of the text boxes inside a grid. The headers
                    // are shifted left by this gap, so each label's right edge lines up with the
                    // text boxes below it.
                    Width0 = PosRemaind.Width - PosRemaind.TextBoxSize.Left - PosRemaind.TextBoxSize.Width;

                    PosAbs.Location = new System.Drawing.Point(0, PosAbsText.Height);
                    PosRemaind.Location = new System.Drawing.Point(PosAbs.Width, PosRemaindText.Height);
                    PosEnd.Location = new System.Drawing.Point(PosAbs.Width + PosRemaind.Width, PosEndText.Height);
                    // If PosAbs reports no text-box width, its header spans the whole grid.
                    if (PosAbs.TextBoxSize.Width > 0)
                    PosAbsText.Width = PosAbs.TextBoxSize.Width + PosAbs.TextBoxSize.Left;
                    else
                        PosAbsText.Width = PosAbs.Width;
                    PosRemaindText.Width = PosRemaind.Width;
                    // The PosEnd label leaves out the scroll column that belongs to PosEnd.
                    PosEndText.Width = PosEnd.Width-scrollsize;


                    PosRemaindText.Location = new System.Drawing.Point(PosRemaind.Left - Width0, 0);
                    PosEndText.Location = new System.Drawing.Point(PosEnd.Left - Width0, 0);
                }

                // Only the end grid is shown. It takes half the non-PosAbs share plus the scroll
                // column, and PosAbs takes the rest.
                if ((!IntPostype[IntPosValue][3]) && (IntPostype[IntPosValue][4]))
                {
                    PosAbsText.Visible = true;
                    PosRemaindText.Visible = false;
                    PosEndText.Visible = true;
                    PosAbs.VscrollVisible = false;
                    PosEnd.VscrollVisible = true;

                    PosRemaind.SetVisible(false);
                    PosEnd.SetVisible(true);

                    PosEndText.Font = layoutDivideFont = new System.Drawing.Font(PosAbsText.Font.Name, divideText, PosAbsText.Font.Style);
                    PosRemaindText.Font = PosEndText.Font;

                    PosEndText.Height = PosAbsText.Height;

                    PosEnd.Size = new System.Drawing.Size((this.ClientSizeMain.Width - scrollsize - WidthAdd) / 2 + scrollsize, this.ClientSizeMain.Height-PosAbsText.Height);
                    PosAbs.Size = new System.Drawing.Size(this.ClientSizeMain.Width - PosEnd.Width, this.ClientSizeMain.Height - PosAbsText.Height);

                    // The scroll column is subtracted here because PosEnd now carries the scroll
                    // bar.
                    Width0 = PosEnd.Width - scrollsize-PosEnd.TextBoxSize.Left - PosEnd.TextBoxSize.Width;

                    PosAbs.Location = new System.Drawing.Point(0, PosAbsText.Height);
                    PosEnd.Location = new System.Drawing.Point(PosAbs.Width, PosAbsText.Height);
                    if (PosAbs.TextBoxSize.Width > 0)
                    PosAbsText.Width = PosAbs.TextBoxSize.Width + PosAbs.TextBoxSize.Left;
                    else
                        PosAbsText.Width = PosAbs.Width;
                    PosEndText.Width = PosEnd.Width - scrollsize;

                    PosEndText.Location = new System.Drawing.Point(PosEnd.Left - Width0, 0);
                }

                // Only the remaining grid is shown. It takes the end grid's former role, including
                // the scroll column and the scroll bar.
                if ((IntPostype[IntPosValue][3]) && (!IntPostype[IntPosValue][4]))
                {
                    PosAbsText.Visible = true;
                    PosRemaindText.Visible = true;
                    PosEndText.Visible = false;
                    PosAbs.VscrollVisible = false;
                    PosRemaind.VscrollVisible = true;

                    PosRemaind.SetVisible(true);
                    PosEnd.SetVisible(false);

                    PosEndText.Font = layoutDivideFont = new System.Drawing.Font(PosAbsText.Font.Name, divideText, PosAbsText.Font.Style);
                    PosRemaindText.Font = PosEndText.Font;

                    PosRemaindText.Height = PosAbsText.Height;

                    PosRemaind.Size = new System.Drawing.Size((this.ClientSizeMain.Width - scrollsize - WidthAdd) / 2 + scrollsize, this.ClientSizeMain.Height-PosAbsText.Height);
                    PosAbs.Size = new System.Drawing.Size(this.ClientSizeMain.Width - PosRemaind.Width, this.ClientSizeMain.Height-PosAbsText.Height);

                    Width0 = PosRemaind.Width - scrollsize - PosRemaind.TextBoxSize.Left - PosRemaind.TextBoxSize.Width;

                    PosAbs.Location = new System.Drawing.Point(0, PosAbsText.Height);
                    PosRemaind.Location = new System.Drawing.Point(PosAbs.Width, PosAbsText.Height);
                    if (PosAbs.TextBoxSize.Width > 0)
                    PosAbsText.Width = PosAbs.TextBoxSize.Width + PosAbs.TextBoxSize.Left;
                        else
                    PosAbsText.Width = PosAbs.Width;

                    PosRemaindText.Width = PosRemaind.Width - scrollsize;

                    PosRemaindText.Location = new System.Drawing.Point(PosRemaind.Left - Width0, 0);
                }

                // PosAbs alone fills the client area and carries the scroll bar. When it has no
                // text-box width, its header leaves out the scroll column.
                if ((!IntPostype[IntPosValue][3]) && (!IntPostype[IntPosValue][4]))
                {
                    PosAbsText.Visible = true;
                    PosRemaindText.Visible = false;
                    PosEndText.Visible = false;
                    PosAbs.VscrollVisible = true;

                    PosRemaind.SetVisible(false);
                    PosEnd.SetVisible(false);

                    PosEndText.Font = layoutDivideFont = new System.Drawing.Font(PosAbsText.Font.Name, divideText, PosAbsText.Font.Style);
                    PosRemaindText.Font = PosEndText.Font;

                    PosAbs.Location = new System.Drawing.Point(0, PosAbsText.Height);
                    PosAbs.Size = new System.Drawing.Size(this.ClientSizeMain.Width, this.ClientSizeMain.Height - PosAbsText.Height);

                    if (PosAbs.TextBoxSize.Width > 0)
                    PosAbsText.Width = PosAbs.TextBoxSize.Width + PosAbs.TextBoxSize.Left;
                        else
                    PosAbsText.Width = PosAbs.Width-scrollsize;

                }
                // The grids are refreshed before the redraw that pairs with the ClearControls
                // calls at the top.
                this.RefreshAll();
                PosAbs.DrawControls(3);
                PosRemaind.DrawControls(3);
                PosEnd.DrawControls(3);

                // a control keeps its font when the new one equals it (.NET): dispose only fonts that no control holds
                Func<System.Drawing.Font, bool> held = f => f == PosAbsText.Font || f == PosG54.Font || f == comboWorkNr.Font
                    || f == PosRemaindAddDel.Font || f == PosEndText.Font || f == PosRemaindText.Font;
                if (oldTextFont != null && !held(oldTextFont))
                    oldTextFont.Dispose();
                if (oldAddDelFont != null && !held(oldAddDelFont))
                    oldAddDelFont.Dispose();
                if (oldDivideFont != null && !held(oldDivideFont))
                    oldDivideFont.Dispose();
            }
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Events for other channels are ignored. The local axis index is mapped to the global
        /// index that SetAxisStatus expects. This handler is subscribed in FPos_Load.
        /// </summary>
        void CViewAxisList_EventViewAxisList(int chIndex, int localAxisIndex, EventArgs e)
        {
            if (chIndex == this.ChannelIndex)
            {
                int index = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localAxisIndex, this.ChannelIndex);
                this.SetAxisStatus(index, localAxisIndex);
            }
        }

        /// <summary>
        /// PosAbs is always refreshed. The remaining and end grids are refreshed only when their
        /// flags (3 and 4) are set in the current entry.
        /// </summary>
        private void RefreshAll()
        {
            if (this.PosAbs != null)
            {
                this.PosAbs.RefreshAll();
            }
            if (IntPostype[IntPosValue][3] && this.PosRemaind != null)
            {
                this.PosRemaind.RefreshAll();
            }
            if (IntPostype[IntPosValue][4] && this.PosEnd != null)
            {
                this.PosEnd.RefreshAll();
            }
        }

        private void SetChannelProp()
        {
            SetPosAbsText();

            // The old menu text is kept so that the softkey texts are rebuilt only when it
            // actually changed, the form is active and miposnew is the first menu item.
            string oldStr = this.miposcar.Text;
            // On lathe channels the absolute-position wording is replaced by the "PosRoot
            // Position" text. The same rule applies to the caption when flag 1 is set.
            if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                this.miposcar.Text = COffset_Language.Absolut_position;
            else this.miposcar.Text = COffset_Language.PosRoot + " " + COffset_Language.Position;

            if (IntPostype[IntPosValue][1])
            {
                if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                    strCap = COffset_Language.Absolut_position;
                else strCap = COffset_Language.PosRoot + " " + COffset_Language.Position;
            }

            if ((oldStr != miposcar.Text) && this.Activ && this.softkeyForm != null && this.softkeyForm.GetFirstMenuItem(this.miposnew)
                && this.softkeyForm.softkey != null)
            {
                this.softkeyForm.softkey.ChangeText();
            }


            // Per-axis states are pushed only when the real-time interface reports ready.
            if (AlnoTo.Direct.Config.RT_OK)
            {
                RtInterface_EventRTInit(null);
                GetAxisDiamIs();

                int index = 0;
                for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[this.ChannelIndex].Count; i++)
                {
                    index = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, this.ChannelIndex);
                    if (ShowLimit)
                    {
                        // Equal negative and positive limits are treated as "no limits" and sent
                        // as 0/0. The position argument is positive infinity here; the timer tick
                        // later supplies the real machine position.
                        if ((index > -1) && (AlnoTo.Channel.Positions.AxPosAllData[index].LimitPos != AlnoTo.Channel.Positions.AxPosAllData[index].LimitNeg))
                            this.PosAbs.SetLimit(i, Double.PositiveInfinity, AlnoTo.Channel.Positions.AxPosAllData[index].LimitNeg, AlnoTo.Channel.Positions.AxPosAllData[index].LimitPos);
                        else
                            this.PosAbs.SetLimit(i, Double.PositiveInfinity, 0, 0);
                    }
                    SetAxisMtnDis(index, i);
                    SetAxisRefOk(index, i);
                    SetAxisLock(index, i);
                    SetAxisStatus(index, i);
                    SetAxisLengthFrac(index, i);
                    SetAxisDiam(index, i);
                }
            }
            // This re-applies the emergency-stop display for the current state.
            State_EventEmg(-1, null);
            // Only PosAbs receives the multi-channel flag. The other two grids are always set to
            // single-channel.
            if (this.MultiChannel)
                this.PosAbs.SetChannelIndex(this.ChannelIndex , true);
            else
                this.PosAbs.SetChannelIndex(this.ChannelIndex, false);
            this.PosEnd.SetChannelIndex(this.ChannelIndex ,false);
            this.PosRemaind.SetChannelIndex(this.ChannelIndex, false);
            this.RefreshAll();
        }
        /// <summary>
        /// bDiam becomes true as soon as any channel axis with a valid global index is a diameter
        /// axis. It stays false when there is none, which includes an empty axis list.
        /// </summary>
        private void GetAxisDiamIs()
        {
            int index = 0;
            for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[this.ChannelIndex].Count; i++)
            {
                index = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, this.ChannelIndex);
                if (index > -1 && (AlnoTo.Measure.Axes.AxData[index].Diam))
                {
                    bDiam = true;
                    return;
                }
            }
            bDiam = false;
        }

        private void SetIntPostype()
        {
            // If none of the view kinds 0, 1, 2, 5 or 6 is selected, the program view (6) is
            // forced on, so the entry always names some position kind.
            if (!IntPostype[IntPosValue][0] &&
                !IntPostype[IntPosValue][1] &&
                !IntPostype[IntPosValue][2] &&
                !IntPostype[IntPosValue][5] &&
                !IntPostype[IntPosValue][6])
            {
                IntPostype[IntPosValue][6] = true;
                this.miposprog.Checked = true;
            }


            bMachSelect = true;

            // When neither machine, absolute nor relative is selected, the caption comes from the
            // workpiece flag, then the program flag, otherwise the absolute text. bLastAbsG53
            // records whether group 0 currently holds G53.
            if (!IntPostype[IntPosValue][0] &&
                !IntPostype[IntPosValue][1] &&
                !IntPostype[IntPosValue][2])
            {
                bMachSelect = false;
                bLastAbsG53 = (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 0] == 53 ? true : false);

                if (IntPostype[IntPosValue][5])
                    strCap = COffset_Language.WindowPosWrkpc;
                else
                    if (IntPostype[IntPosValue][6])
                    strCap = COffset_Language.PosProg + " " + COffset_Language.Position;
                    else
                        strCap = COffset_Language.Absolut_position;
                this.miposWrkpc.Enabled = true;
                SetAxesName(true);

            }
            // These checks run in order and each later one overwrites strCap. Relative therefore
            // wins over absolute, and absolute wins over machine.
            if (IntPostype[IntPosValue][0])
            {
                strCap = COffset_Language.Mach_position;
                SetAxesName(false);

            }

            if (IntPostype[IntPosValue][1])
            {
                if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                {
                    strCap = COffset_Language.Absolut_position;
                }
                else
                {
                    strCap = COffset_Language.PosRoot + " " + COffset_Language.Position;
                }
                this.miposWrkpc.Enabled = true;
                SetAxesName(true);
            }
         
             if (IntPostype[IntPosValue][2])
            {
                strCap = COffset_Language.Rel_position;

            }

            // strPlane is refreshed by the timer tick, which rebuilds the caption from the same
            // two parts.
            this.Caption = strCap + strPlane;

            // Entering values (miposset) is allowed only when the relative or the end view is
            // shown. Otherwise the menu is unchecked and any open text boxes in PosAbs and PosEnd
            // are closed.
            if (IntPostype[IntPosValue][2] || IntPostype[IntPosValue][4])
            {
                this.miposset.Enabled = true;
            }
            else
            {
                this.miposset.Enabled = false;
                this.miposset.Checked = false;
                this.PosAbs.CloseTextBox(false);
                this.PosEnd.CloseTextBox(false);
            }

            PosRemaind.SetVisible(IntPostype[IntPosValue][3]);
            PosEnd.SetVisible(IntPostype[IntPosValue][4]);

            SetPosAbsText();
            this.PosRemaindText.Text = COffset_Language.Dist_ToGo;
            this.PosEndText.Text = COffset_Language.End_Pos;
            
            // The entry's IntNumber is stored under key 3+IntPosValue, which FPos_Load reads back
            // for the same entry. MoveControls then re-lays out for the new flags.
            this.SetFormProperties(3 + IntPosValue, IntPostype[IntPosValue].IntNumber.ToString());
            MoveControls();
        }

        /// <summary>
        /// Setzt die Positionsmasken auf die ParaDefault-Einstellungen
        /// </summary>
        public void SetIntPostypeDefault()
        {
            // Every entry shows the remaining and end grids by default.
            for (int i = 0; i < IntPostype.Length; i++)
            {
                IntPostype[i][3] = true;
                IntPostype[i][4] = true;
            }
            // Keys 3 to Length+2 (one per entry) get "24". Key 4, which belongs to entry 1, is
            // then set to "0", and entry 1 also loses its remaining and end flags.
            for (int i = IntPostype.Length; i > 0; i--)
            {
                this.SetFormProperties(i + 2, "24");
            }
            this.SetFormProperties(4, "0");
            bool oldState = misubposcurr.Checked;
            this.misubposcurr.Checked = true;
            // Key 2 stores the current-display check as a bool string, which FPos_Load parses
            // back.
            this.SetFormProperties(2, misubposcurr.Checked.ToString());
            IntPostype[1][3] = false;
            IntPostype[1][4] = false;
            miposdis.Checked = IntPostype[IntPosValue][3];
            miposend.Checked = IntPostype[IntPosValue][4];
            miposWrkpc.Checked = IntPostype[IntPosValue][5];
            SetIntPostype();
            // The current-value columns are re-enabled only if forcing the check actually changed
            // it.
            if (oldState != misubposcurr.Checked)
            {
                this.PosAbs.SetCurrentControlEnable(misubposcurr.Checked);
                this.PosRemaind.SetCurrentControlEnable(false);
                this.PosEnd.SetCurrentControlEnable(false);

                this.PosAbs.SetCurrentControlSpaceEnable(misubposcurr.Checked);
                this.PosRemaind.SetCurrentControlSpaceEnable(misubposcurr.Checked);
                this.PosEnd.SetCurrentControlSpaceEnable(misubposcurr.Checked);
            }

        }

        private void SetPosAbsTextOnly()
        {
            // With AutoChangeMachPos on non-lathe channels, an active G53 switches a view that is
            // neither machine nor relative over to machine positions, and bSetMachinebyProg marks
            // that switch. The view switches back only if this code made the switch and G53 is no
            // longer active. For example, a program G53 shows machine positions, and a later G54
            // restores the previous view.
            if (AutoChangeMachPos)
                if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                {
                    bLastAbsG53 = (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 0] == 53 ? true : false);
                    var change = false;
                    if (!IntPostype[IntPosValue][0] &&
                            !IntPostype[IntPosValue][2])
                    {
                        if (bLastAbsG53)
                        {
                            IntPostype[IntPosValue][0] = true;
                            miposmach.Checked = true;
                            bSetMachinebyProg = true;
                            change = true;
                        }
                    }
                    else
                        if (IntPostype[IntPosValue][0] && !bLastAbsG53 && bSetMachinebyProg)
                    {
                        IntPostype[IntPosValue][0] = false;
                        miposmach.Checked = false;
                        bSetMachinebyProg = false;
                        change = true;
                    }

                    // The work-offset label is hidden in the machine and relative views.
                    if (change)
                        PosG54.Visible = !IntPostype[IntPosValue][0] && !IntPostype[IntPosValue][2];
            
                    if (this.Activ && change && this.softkeyForm != null && this.softkeyForm.softkey != null
                    && this.softkeyForm.GetFirstMenuItem(this.miposnew))
                                this.softkeyForm.softkey.ChangeText();
                }

            // The caption follows the same precedence as SetIntPostype. In addition, an absolute
            // entry shows the machine caption on non-lathe channels while G53 is active.
            if (!IntPostype[IntPosValue][0] &&
                !IntPostype[IntPosValue][1] &&
                !IntPostype[IntPosValue][2])
            {
                if (IntPostype[IntPosValue][5])
                    strCap = COffset_Language.WindowPosWrkpc;
                else
                    if (IntPostype[IntPosValue][6])
                        strCap = COffset_Language.PosProg + " " + COffset_Language.Position;
                    else
                        strCap = COffset_Language.Absolut_position;
            }
            if (IntPostype[IntPosValue][0])
            {
                strCap = COffset_Language.Mach_position;
            }
            if (IntPostype[IntPosValue][1])
            {
                bLastAbsG53 = (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 0] == 53 ? true : false);
                if (bLastAbsG53)
                {
                    if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                    {
                        strCap = COffset_Language.Mach_position;
                    }
                    else
                    {
                        strCap = COffset_Language.PosRoot + " " + COffset_Language.Position;
                    }
                }
                else
                {
                    if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                    {
                        strCap = COffset_Language.Absolut_position;
                    }
                    else
                    {
                        strCap = COffset_Language.PosRoot + " " + COffset_Language.Position;
                    }
                }
            }
            if (IntPostype[IntPosValue][2])
            {
                strCap = COffset_Language.Rel_position;
            }
            this.Caption = strCap + strPlane;
            PosAbsText.Text = strCap;
        }

        private void SetPosAbsText()
        {
            this.PosAbsText.Text = strCap;

            // Codes below 100 are plain work offsets. The combo index is the code minus 54, so G55
            // gives 1. A code below 54 gives a negative index, and the combo selection is then
            // left unchanged.
            if ((AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, (int)AlnoTo.Channel.GGroup.WorkOffset] < 100))
            {
                bNeedSmall = true;
                workoffsetnumber = AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, (int)AlnoTo.Channel.GGroup.WorkOffset] - 54;
                PosG54.Text = "G" + AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, (int)AlnoTo.Channel.GGroup.WorkOffset];
                PosG54.Visible = !IntPostype[IntPosValue][0] && !IntPostype[IntPosValue][2];
                PosG54.Width = widthG54;
                comboWorkNr.Width = widthG541 + 30;
                try
                {
                    // bsetWork is raised while the combo index is set from code and lowered
                    // afterwards. It is also lowered when setting the index throws, for example
                    // for an index outside the list.
                    bsetWork = true;
                    if (workoffsetnumber > -1)
                        comboWorkNr.SelectedIndex = workoffsetnumber;
                    bsetWork = false;
                }
                catch
                {
                    bsetWork = false;
                }
            }
            else
            {
                bNeedSmall = false;
                // Codes of 100 and above encode the number and the extension. For example, 154
                // becomes "G54.1" and 254 becomes "G54.2", each followed by " P" and the P value.
                string strG = "G" + (AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, (int)AlnoTo.Channel.GGroup.WorkOffset] % 100) + "." + (AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, (int)AlnoTo.Channel.GGroup.WorkOffset] / 100);

                // The combo index starts at 5. It adds NumberOfSubWorkOffset for codes other than
                // 154, then adds P. A P of 0 selects index 0, and −1 selects
                // 5+NumberOfSubWorkOffset. For example, G54.1 P3 gives 5+3 = 8.
                workoffsetnumber = 5;
                if (AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, (int)AlnoTo.Channel.GGroup.WorkOffset] != 154)
                    workoffsetnumber += Config.NumberOfSubWorkOffset;

                if (AlnoTo.Channel.ModalInfo.Ggroup14_P[this.ChannelIndex] != -1)
                {
                    if (AlnoTo.Channel.ModalInfo.Ggroup14_P[this.ChannelIndex] == 0)
                    {
                        workoffsetnumber = 0;
                    }
                    else
                        workoffsetnumber += AlnoTo.Channel.ModalInfo.Ggroup14_P[this.ChannelIndex];
                }
                else
                {
                    workoffsetnumber = 5 + Config.NumberOfSubWorkOffset;
                }

                PosG54.Text = strG + " P" + AlnoTo.Channel.ModalInfo.Ggroup14_P[this.ChannelIndex];
                PosG54.Visible = !IntPostype[IntPosValue][0] && !IntPostype[IntPosValue][2];
                PosG54.Width = widthG541;
                comboWorkNr.Width = widthG541 + 30;
                try
                {
                    bsetWork = true;
                    comboWorkNr.SelectedIndex = workoffsetnumber;
                    bsetWork = false;
                }
                catch
                {
                    bsetWork = false;
                }
            }
        }

        private void SetRelPosition(int LocalAxisIndex, double Value)
        {
            try
            {
                int index = AlnoTo.Channel.Positions.CalGlobalAxisIndex(LocalAxisIndex, this.ChannelIndex);
               
                // The commanded position is scaled by MMI into display units and doubled on
                // diameter axes, so it compares with a value the user typed.
                double nowAbsPos = AlnoTo.Measure.Axes.AxData[index].ComPos * AlnoTo.Measure.Axes.AxData[index].MMI;
                if (AlnoTo.Measure.Axes.AxData[index].Diam)
                    nowAbsPos *= 2; //Radius Diam.
                // The typed value is converted out and the difference converted back in, with the
                // linear flag taken as "not rotary". The stored offset is therefore in the same
                // units as the machine position it is later added to.
                Value = AlnoTo.Channel.Positions.InchDetCalculatorOut(Value, ChannelIndex, !AlnoTo.Measure.Axes.AxData[index].Rotary);
                RelPosOffset[index] = AlnoTo.Channel.Positions.InchDetCalculatorIn(Value - nowAbsPos, ChannelIndex, !AlnoTo.Measure.Axes.AxData[index].Rotary);
               
                // On axes with a circular range the offset is wrapped into [0, CircVal). For
                // example, a CircVal of 360 and an offset of −30 gives −30 % 360 = −30, then +360
                // = 330.
                var wert = AlnoTo.Measure.Axes.AxData[index].CircVal;
                if (wert > 0)
                {
                        RelPosOffset[index] = RelPosOffset[index] % wert;
                        if (RelPosOffset[index] < 0)
                            RelPosOffset[index] += wert;
                }

            }
            catch
            {
                // Any exception, such as from an unmapped axis index of −1, only shows the
                // invalid-value message and leaves the offset as it was.
                VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value);
            }
        }

    }
}
