/*
 * Drives the menu and softkey state of the offset window, switching it between an offset-edit mode
 * and two measuring views (workpiece and tool) and restyling labels, glyph and panel layout to
 * match. SetMenuOffsetTWPEdit is the hub: it sets check marks, texts, colours, view number and
 * panel order, then calls SetMenuOffsetTW, which recolours the axis and radius labels. The command
 * handlers then route up/down/open actions to PosWoff, PosToffg, PosToffw or PosAbs, depending on
 * which mode item is checked. bStateWork, ViewParam, Comment and workoffsetnumber are shared state
 * read by these handlers and by the softkey form. textBoxNr is a single overlay reused for tool
 * and work offset numbers, with typeTextbox recording which one is being typed.
 */
using System;
using System.Drawing;
using TelmeDor;
using AlnoTo;
using AlnoTo.Parameters;
using AlnoTo.Channel;
using CalraDor;
using MiriRel;
using FormTypeEnum = AlnoTo.Parameters.Params.FormTypeEnum;

namespace CynoNex
{
    /// <summary>
    /// Main window
    /// </summary>
    public partial class FWoff : TouchForm
    {
        /// <summary>
        /// Mode 0 clears the items, 1 enters offset editing, 2 the workpiece view (bStateWork true,
        /// ViewParam 1) and 3 the tool view (bStateWork false, ViewParam 2). Other values skip the
        /// mode blocks, but glyph, layout and refresh still run with the current bStateWork.
        /// </summary>
        private void SetMenuOffsetTWPEdit(int menu, bool mrefresh)
        {
            if (menu == 0)
            {
                // Only the mix2 and mix3 texts are blanked; mix1 keeps its text while all four
                // check marks are cleared.
                miwoffmix2.Text = string.Empty;
                miwoffmix3.Text = string.Empty;
                
                miwoffmix1.Checked=false;
                miwoffmix2.Checked=false;
                miwoffmix3.Checked=false;
                miwoffoe.Checked=false;
            }
            if (menu == 1)
            {
                // miwoffoe is checked before miwoffmix1_Command runs, because that handler only
                // opens a PosWoff text box while miwoffoe is checked.
                miwoffoe.Checked=true;
                miwoffmix1.Checked=false;
                miwoffmix2.Checked=false;
                miwoffmix3.Checked=false;

                miwoffmix1.Text = COffset_Language.miwoffmix1_1;
                miwoffmix1.Type=VelretorMenuItem.tItemMode.Check;
                miwoffmix2.Text = COffset_Language.miwoffmix2_1;
                miwoffmix2.Type=VelretorMenuItem.tItemMode.Check;

                miwoffmix3.Enabled=true;
                miwoffmix3.Text = COffset_Language.miwoffmix3_1;
                miwoffmix3.Type = VelretorMenuItem.tItemMode.Check;

                miwoffmix1_Command();
            }
            if (menu == 2)
            {
                // miwoffCorrAct is enabled only in the workpiece view. ViewParam is compared by
                // miwoffmesw_Command to decide whether the softkey menu must be rebuilt.
                bStateWork=true;
                miwoffCorrAct.Enabled = bStateWork;
                ViewParam = 1;

                // Comment is the enum name; the tool view appends "2" so the two views pass
                // different strings to SetActiveWindows.
                Comment = FormClassEnum.Woffsets.ToString();

                // Unless NoChangeTWpNr is set, the number last chosen in this view (stored by the
                // misubwoffkrd5x handlers) is restored.
                if (!NoChangeTWpNr)
                    workoffsetnumber = workoffsetnumberWP;

                SetWorkOffsetText(false);
                miwoffmesw.Checked = true;                
                miwoffmest.Checked = false;
                miwoffTmodify.Enabled = false;

                // The caption reuses the menu item's text with any "!" stripped.
                Caption = COffset_Language.Offset_Ch + " - " + miwoffmesw.Text.Replace("!","");

                LAbspos.Text = COffset_Language.WindowWoffaLAbspos;


                // Selected colours are the default; the Office flat style swaps in a fixed RGB
                // background and the edit text colour.
                Color BackColorLabel = CalraDor.Display.ColorSelectedBack;
                Color ForeColorLabel = CalraDor.Display.ColorSelectedText;
                if (CalraDor.Display.CurrentStyle.StyleFlat == CalraDor.TStyle.TFlatType.Office)
                {
                    BackColorLabel = Color.FromArgb(226, 216, 213);
                    ForeColorLabel = CalraDor.Display.ColorEditText;
                }


                pictMode.BackColor = BackColorLabel;
                LAbspos.SetColors(BackColorLabel, ForeColorLabel, CalraDor.Display.ColorActiveBorder);
                LMachpos.SetColors(BackColorLabel, ForeColorLabel, CalraDor.Display.ColorActiveBorder);

                // The last panel brought to front ends on top, so here panelNp is topmost, while
                // mode 3 leaves panelTootlW on top.
                panelTootlG.BringToFront();
                panelTootlW.BringToFront();
                panelNp.BringToFront();

                // Called after bStateWork is set, because SetRadiusLabelColor inside it reads
                // bStateWork.
                SetMenuOffsetTW();
              }
            if (menu == 3)
            {
                bStateWork=false;
                miwoffCorrAct.Enabled = bStateWork;
                ViewParam = 2;
                Comment = FormClassEnum.Woffsets.ToString()+ "2";

                if (!NoChangeTWpNr)
                    workoffsetnumber = workoffsetnumberT;

                SetWorkOffsetText(false);
                miwoffmest.Checked = true;
                miwoffTmodify.Enabled = true;
                miwoffmesw.Checked = false;

                Caption = COffset_Language.Offset_Ch + " - " + miwoffmest.Text.Replace("!","");

                pictMode.BackColor = CalraDor.Display.ColorCommentSelect;
                LAbspos.SetColors(CalraDor.Display.ColorCommentSelect, CalraDor.Display.ColorEditText, CalraDor.Display.ColorActiveBorder);
                LMachpos.SetColors(CalraDor.Display.ColorCommentSelect, CalraDor.Display.ColorEditText, CalraDor.Display.ColorActiveBorder);

                panelNp.BringToFront();
                panelTootlG.BringToFront();
                panelTootlW.BringToFront();

                SetMenuOffsetTW();
            }
            // The glyph choice relies on the TFlatType enum order. The tool view picks a mill or a
            // non-mill image, and any form type other than Mill gets the lathe variant. The
            // workpiece view picks Woff2 above Flat, WWoff above Light, otherwise Work.
            if (!bStateWork)
            {
                if (CalraDor.Display.CurrentStyle.StyleFlat > CalraDor.TStyle.TFlatType.Light)
                    if (formTypeActive == FormTypeEnum.Mill)
                        pictMode.GlyphImage = ResourceBitmap.Tool;
                    else
                        pictMode.GlyphImage = ResourceBitmap.ToolL;
                else
                    if (formTypeActive == FormTypeEnum.Mill)
                        pictMode.GlyphImage = ResourceBitmap.ToolMill;
                    else
                        pictMode.GlyphImage = ResourceBitmap.ToolLathe;
            }
            else
            {
                if (CalraDor.Display.CurrentStyle.StyleFlat > CalraDor.TStyle.TFlatType.Light)
                    if (CalraDor.Display.CurrentStyle.StyleFlat > CalraDor.TStyle.TFlatType.Flat)
                        pictMode.GlyphImage = ResourceBitmap.Woff2;
                    else
                        pictMode.GlyphImage = ResourceBitmap.WWoff;
                else
                    pictMode.GlyphImage = ResourceBitmap.Work;
            }



            // Three panels are tiled side by side at a third of the width each, overlapping by one
            // pixel, with the last taking the remainder. For Width 900 in the workpiece view: G at
            // 0 (300 wide), W at 299 (300 wide), Np at 598 (301 wide).
            if (NewEnReplaceLoc)
            {
                int top = panelNp.Top;
                if (bStateWork)
                {
                    panelTootlG.Bounds = new Rectangle(0, top, Width / 3, Height - top);
                    panelTootlW.Bounds = new Rectangle(panelTootlG.Left + panelTootlG.Width - 1, top, Width / 3, Height - top);
                    panelNp.Bounds = new Rectangle(panelTootlW.Left + panelTootlW.Width - 1, top, Width - panelTootlW.Left - panelTootlW.Width, Height - top);
                }
                else
                {
                    // The tool view puts panelNp first. With Width 900: Np at 0, G at 299, W at
                    // 598 with width 900 - 599 = 301.
                    panelNp.Bounds = new Rectangle(0, top, Width / 3, Height - top);
                    panelTootlG.Bounds = new Rectangle(panelNp.Width - 1, top, Width / 3, Height - top);
                    panelTootlW.Bounds = new Rectangle(panelTootlG.Left + panelTootlG.Width - 1, top, Width - panelTootlG.Left - panelTootlG.Width, Height - top);
                }

                // These form-relative positions must be computed after the bounds above. textBoxNr
                // is laid over the labels at these points, and they are only updated when
                // NewEnReplaceLoc is set.
                locToolNr = new Point(LTooloffsetTb.Left + panelTootlG.Left, LTooloffsetTb.Top + panelTootlG.Top);
                locWorkNr = new Point(LWorkoffsetTb.Left + panelNp.Left, LWorkoffsetTb.Top + panelNp.Top);
            }

            // Softkey texts are refreshed only when asked for, when a softkey form exists and when
            // this window is active.
            if (mrefresh)
                if (softkeyForm != null)
                    if (Activ)
                        softkeyForm.softkey.ChangeText();
        }

        /// <summary>
        /// Resets the three mix items to their view-mode texts. mix3 is enabled for Mill and
        /// disabled and blanked for Lathe; other form types leave mix3 unchanged. Axis labels are
        /// coloured per channel axis via its global index, and skipped when the channel index is
        /// beyond the list.
        /// </summary>
        private void SetMenuOffsetTW()
        {
            miwoffmix1.Checked = false;
            miwoffmix2.Checked = false;
            miwoffmix3.Checked = false;

            miwoffmix1.Text = COffset_Language.miwoffmix1_2;
            miwoffmix1.Type = VelretorMenuItem.tItemMode.Check;
            miwoffmix2.Text = COffset_Language.miwoffmix2_2;
            miwoffmix2.Type = VelretorMenuItem.tItemMode.Check;

            if (formTypeActive == FormTypeEnum.Mill)
            {
                miwoffmix3.Enabled = true;
                miwoffmix3.Text = COffset_Language.miwoffmix3_2;
                miwoffmix3.Type = VelretorMenuItem.tItemMode.Check;
            }
            else if (formTypeActive == FormTypeEnum.Lathe)
            {
                miwoffmix3.Enabled = false;
                miwoffmix3.Text = string.Empty;
                miwoffmix3.Type = VelretorMenuItem.tItemMode.Check;
            }

            if (Positions.ChannelAxisList.Count > ChannelIndex)
            {
                int GlobalAxis = -1;
                for (int i = 0; i < Positions.ChannelAxisList[ChannelIndex].Count; i++)
                {
                    GlobalAxis = Positions.CalGlobalAxisIndex(i, ChannelIndex);
                    SetAxisLabelColor(GlobalAxis, i);
                }
            }
            SetRadiusLabelColor();
        }

        /// <summary>
        /// Radius labels get active colours only when the machine is on and the tool view is shown;
        /// otherwise they get inactive colours. labelQValue takes the comment colour whenever
        /// comment editing is on, whatever the state.
        /// </summary>
        private void SetRadiusLabelColor()
        {
            if (AlnoTo.Common.State.MchOn)
            {
                if (bStateWork)
                {
                    posRGeo.ForeColor = CalraDor.Display.ColorInactiveText;
                    posRWear.ForeColor = CalraDor.Display.ColorInactiveText;
                    if (bEditComment)
                        labelQValue.ForeColor = CalraDor.Display.ColorComment;
                    else
                        labelQValue.ForeColor = CalraDor.Display.ColorInactiveText;
                    labelR.SetColors(BackColor, CalraDor.Display.ColorInactiveText, CalraDor.Display.ColorInactiveBorder);
                }
                else
                {
                    posRGeo.ForeColor = CalraDor.Display.ColorActiveText;
                    posRWear.ForeColor = CalraDor.Display.ColorActiveText;
                    if (bEditComment)
                        labelQValue.ForeColor = CalraDor.Display.ColorComment;
                    else
                        labelQValue.ForeColor = CalraDor.Display.ColorActiveText;
                    labelR.SetColors(BackColor, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder);
                }
            }
            else
            {
                posRGeo.ForeColor = CalraDor.Display.ColorInactiveText;
                posRWear.ForeColor = CalraDor.Display.ColorInactiveText;
                if (bEditComment)
                    labelQValue.ForeColor = CalraDor.Display.ColorComment;
                else
                    labelQValue.ForeColor = CalraDor.Display.ColorInactiveText;
                labelR.SetColors(BackColor, CalraDor.Display.ColorInactiveText, CalraDor.Display.ColorInactiveBorder);
            }
        }

        /// <summary>
        /// Runs only in the tool view and never for Robot. min is 1 when miwoffmest is checked,
        /// else 0, and a number is accepted from min - 1 up to one below the channel limit. For a
        /// limit of 100 with miwoffmest checked, 0 through 99 pass and -1 is rejected.
        /// </summary>
        private void miwoffTmodify_Command()
        {
            try
            {
                if (formTypeActive == FormTypeEnum.Robot)
                    return;
                if (bStateWork)
                    return;

                int min = 0;
                if (miwoffmest.Checked)
                    min = 1;

                if (tooloffsetnumber >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex] || tooloffsetnumber < min - 1)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "") + " [" + min + " - " + COffsetInterface.ToolOffsetOfChannels[ChannelIndex] + "]");
                    return;
                }

                if (tooloffsetnumberwear >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex] || tooloffsetnumberwear < min - 1)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "") + " [" + min + " - " + COffsetInterface.ToolOffsetOfChannels[ChannelIndex] + "]");
                    return;
                }

                // The dialog is modal, so Dispose runs only after it closes; the last argument
                // tells it whether the form type is Mill.
                FEditToolType FEdit = new FEditToolType(ChannelIndex, tooloffsetnumber, tooloffsetnumberwear, formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill);                
                FEdit.ChannelIndex = ChannelIndex;
                FEdit.ParentPanel = this;
                FEdit.ShowDialog();
                FEdit.Dispose();
            }
            catch (Exception ex)
            {
                // The error text with stack trace is sent to CMessages with fixed code values and
                // then shown. The inner try keeps a failing message box from throwing out of the
                // handler.
                string sMsg = TelmeDor.Config.GetMemoryException(ex);
                sMsg += " - " + ex.StackTrace;
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0d, sMsg);
                try
                {
                    TelmeDor.VELRETORMessageBox.Show(null, sMsg);
                }
                catch { }
            }
        }

        private void miwoffCom_Command()
        {
            // SetRadiusLabelColor reads this flag to colour labelQValue.
            bEditComment = miwoffCom.Checked;
        }

        private void miwoffCorrAct_Command()
        {

        }

        private void miwoffoe_Command()
        {
            // Click focus is turned off before the mode switch, as in the other menu handlers.
            EnableClickFocus = false;
            SetMenuOffsetTWPEdit(1, true);
        }

        private void miwoffmesw_Command()
        {
            // The old ViewParam is kept so the softkey menu is regenerated only when the view
            // really changed and the form is active.
            int oldViewParam = ViewParam;
            EnableClickFocus = false;
            SetMenuOffsetTWPEdit(2, true);
            SetTextBoxEnable();
            if (ViewParam != oldViewParam && softkeyForm != null && Activ)
            {
                // SK-Menu für WorkPiece mit WorkView regenerieren
                softkeyForm.SetActiveWindows(FormClass, ViewParam, Comment);
            }
        }

        private void miwoffmest_Command()
        {
            // Same as miwoffmesw_Command, but for the tool view (mode 3).
            int oldViewParam = ViewParam;
            EnableClickFocus = false;
            SetMenuOffsetTWPEdit(3, true);
            SetTextBoxEnable();
            if (ViewParam != oldViewParam && softkeyForm != null && Activ)
            {
                softkeyForm.SetActiveWindows(FormClass, ViewParam, Comment);
            }
        }

        private void GetMillLatheModeForMenu()
        {
            // When mill/lathe switching is enabled for the channel, both type names are shown with
            // the active type last; otherwise the item text is emptied.
            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
            {
                if (formTypeActive == FormTypeEnum.Mill)
                    miwoffMillLathe.Text = COffset_Language.LatheType1 + "/ " + COffset_Language.MillType;
                else
                    miwoffMillLathe.Text = COffset_Language.MillType + "/ " + COffset_Language.LatheType1;
            }
            else
                miwoffMillLathe.Text = ""; 
        }

        private void miwoffMillLathe_Command()
        {
            // Reuses the picture double-click handler with null sender and arguments.
            PictMode_DoubleClick(null, null);
        }

        private void miwoffNoRot_EventDown(object sender, EventArgs e)
        {
            // The item shows as checked only while it is held down; the up event clears it.
            miwoffNoRot.Checked = true;
        }

        private void miwoffNoRot_EventUp(object sender, EventArgs e)
        {
            miwoffNoRot.Checked = false;
        }

        private void miwoffup_Command()
        {
            // In edit mode, each checked mix item steps its own grid back, so several grids can
            // move at once. In either measuring view, PosAbs steps back.
            EnableClickFocus = false;
            if (miwoffoe.Checked)
            {
                if (miwoffmix1.Checked)
                    PosWoff.OpenPreviousTextBox();
                if (miwoffmix2.Checked)
                    PosToffg.OpenPreviousTextBox();
                if (miwoffmix3.Checked)
                    PosToffw.OpenPreviousTextBox();
            }
            if (miwoffmesw.Checked || miwoffmest.Checked)
            {
                PosAbs.OpenPreviousTextBox();
            }
        }

        private void miwoffdown_Command()
        {
            // Mirror of miwoffup_Command, stepping forward instead of back.
            EnableClickFocus = false;
            if (miwoffoe.Checked)
            {
                if (miwoffmix1.Checked)
                    PosWoff.OpenNextTextBox();
                if (miwoffmix2.Checked)
                    PosToffg.OpenNextTextBox();
                if (miwoffmix3.Checked)
                    PosToffw.OpenNextTextBox();
            }
            if (miwoffmesw.Checked || miwoffmest.Checked)
            {
                PosAbs.OpenNextTextBox();
            }
        }

        private void miwoffmix1_Command()
        {
            EnableClickFocus = false;
            // Opens the first axis text box whose OpenTextBox returns true; if none do, nothing
            // opens.
            if (miwoffoe.Checked)
            {
                for (int i = 0; i < Positions.ChannelAxisList[ChannelIndex].Count; i++)
                {
                    if (PosWoff.OpenTextBox(i))
                        break;
                }
            }
        }

        private void miwoffmix1_EscapePressed()
        {
            // Acts only when mix1 shows its view-mode text. It hides the overlay, rewrites the
            // work offset text and restores the label width halved by misubwoffkrd541/542.
            if (miwoffmix1.Text == COffset_Language.miwoffmix1_2)
            {
                textBoxNr.Visible = false;
                SetWorkOffsetText(true);
                LWorkoffsetTb.Size = RWorkoffsetTb.Size;
            }
        }

        private void miwoffmix2_Command()
        {
            EnableClickFocus = false;
            // In a measuring view, a checked mix2 lays textBoxNr over the tool number label,
            // vertically centred: a 30-pixel label and a 24-pixel box give an offset of 3.
            // Unchecking it hides the box.
            if (miwoffmesw.Checked || miwoffmest.Checked)
            {
                if (miwoffmix2.Checked)
                {
                    typeTextbox = 2;

                    // Layout is suspended while size, location and colour change, then the box is
                    // shown, raised and focused with its text selected for overtyping.
                    textBoxNr.SuspendLayout();
                    textBoxNr.Size = LTooloffsetTb.Size;
                    textBoxNr.Location = new Point(locToolNr.X, locToolNr.Y + (LTooloffsetTb.Height - textBoxNr.Height) / 2);
                    textBoxNr.BackColor = CalraDor.Display.ColorEditBack;
                    textBoxNr.Text = LTooloffsetTb.Text;
                    textBoxNr.ReadOnly = false;
                    textBoxNr.ResumeLayout();
                    textBoxNr.Visible = true;
                    textBoxNr.BringToFront();
                    textBoxNr.Focus();
                    textBoxNr.SelectAll();
                }
                else
                    textBoxNr.Visible = false;
            }
            // In edit mode, opens the first PosToffg axis box that accepts.
            if (miwoffoe.Checked)
            {
                for (int i = 0; i < Positions.ChannelAxisList[ChannelIndex].Count; i++)
                {
                    if (PosToffg.OpenTextBox(i))
                        break;
                }
            }
        }

        private void miwoffmix3_Command()
        {
            EnableClickFocus = false;
            // In edit mode, opens the first PosToffw axis box that accepts.
            if (miwoffoe.Checked)
            {
                for (int i = 0; i < Positions.ChannelAxisList[ChannelIndex].Count; i++)
                {
                    if (PosToffw.OpenTextBox(i))
                        break;
                }
            }
        }

        private void miwoffpto_Command()
        {
            EnableClickFocus = false;
            // Halves the radius box when it is visible, otherwise the active PosAbs value.
            if (textBoxRValue != null && textBoxRValue.Visible)
                ValueHalftextBoxRValue();
            else
                PosAbs.ValueHalf();
        }

        private void ValueHalftextBoxRValue()
        {
            try
            {
                // A read-only box is left alone and an empty one becomes "0". Otherwise the text
                // is parsed with nfi, halved and written back with commas turned into dots, so "5"
                // becomes "2.5". The caret moves to the end, and unparsable text stays unchanged
                // because the exception is swallowed.
                if (textBoxRValue.ReadOnly)
                    return;
                if (textBoxRValue.Text.Length == 0)
                    textBoxRValue.Text = "0";
                else
                {
                    double d_val = (Convert.ToDouble(textBoxRValue.Text, nfi)) / 2;
                    textBoxRValue.Text = d_val.ToString().Replace(",", ".");
                    textBoxRValue.Select(textBoxRValue.Text.Length, 0);
                }
            }
            catch { }
        }

        private void misubwoffkrd541_Command()
        {
            EnableClickFocus = false;
            // typeTextbox 3 marks this number entry. The label shrinks to half of RWorkoffsetTb's
            // width and shows its prefix, with the box starting at "01" just right of it. For a
            // width of 200 the box sits at locWorkNr.X + 100.
            if (bEnWorkNr)
            {
                typeTextbox = 3;

                textBoxNr.Enabled = true;
                LWorkoffsetTb.Size = new Size(RWorkoffsetTb.Width / 2, RWorkoffsetTb.Height);
                textBoxNr.Size = LWorkoffsetTb.Size;
                LWorkoffsetTb.Text = "G54.1 P";
                textBoxNr.Text = "01";
                textBoxNr.Location = new Point(locWorkNr.X + LWorkoffsetTb.Width, locWorkNr.Y + (LWorkoffsetTb.Height - textBoxNr.Height) / 2);
                textBoxNr.BackColor = CalraDor.Display.ColorEditBack;

                textBoxNr.Visible = true;
                textBoxNr.BringToFront();
                // The repaint happens before focusing, so the shrunken label and new box are drawn
                // before input starts.
                Refresh();
                textBoxNr.Focus();
                textBoxNr.SelectAll();
            }
        }

        private void misubwoffkrd542_Command()
        {
            EnableClickFocus = false;
            // Same as misubwoffkrd541_Command, but with typeTextbox 4 and the other prefix.
            if (bEnWorkNr)
            {
                typeTextbox = 4;

                textBoxNr.Enabled = true;
                LWorkoffsetTb.Size = new Size(RWorkoffsetTb.Width / 2, RWorkoffsetTb.Height);
                textBoxNr.Size = LWorkoffsetTb.Size;
                LWorkoffsetTb.Text = "G54.2 P";
                textBoxNr.Text = "01";
                textBoxNr.Location = new Point(locWorkNr.X + LWorkoffsetTb.Width, locWorkNr.Y + (LWorkoffsetTb.Height - textBoxNr.Height) / 2);
                textBoxNr.BackColor = CalraDor.Display.ColorEditBack;

                textBoxNr.Visible = true;
                textBoxNr.BringToFront();
                Refresh();
                textBoxNr.Focus();
                textBoxNr.SelectAll();
            }
        }

        private void misubwoffkrd59_Command()
        {
            if (bEnWorkNr)
            {
                // The chosen number is also stored per view, so SetMenuOffsetTWPEdit can restore
                // it when switching views.
                workoffsetnumber = 5;
                if (bStateWork)
                    workoffsetnumberWP = workoffsetnumber;
                else
                    workoffsetnumberT = workoffsetnumber;
                SetListOfWork(bStateWork);
                LWorkoffsetTb.Text = misubwoffkrd59.Text;
                // The overlay is hidden only if it sits at the spot misubwoffkrd541/542 placed it,
                // so a tool number box stays. This check uses the still-halved label width, so it
                // must come before the size is restored.
                if (textBoxNr.Visible && textBoxNr.Left == locWorkNr.X + LWorkoffsetTb.Width && textBoxNr.Top == locWorkNr.Y + (LWorkoffsetTb.Height - textBoxNr.Height) / 2)
                    textBoxNr.Visible = false;
                LWorkoffsetTb.Size = RWorkoffsetTb.Size;
                // Closes the work coordinates submenu and returns the softkeys to the value menu.
                SetMenuWorkCoords(false);
                skeyAllMenu.ActiveMenu = skeyAllMenu.MenuValue;
            }
        }

        private void misubwoffkrd58_Command()
        {
            if (bEnWorkNr)
            {
                // Same sequence as misubwoffkrd59_Command with number 4.
                workoffsetnumber = 4;
                if (bStateWork)
                    workoffsetnumberWP = workoffsetnumber;
                else
                    workoffsetnumberT = workoffsetnumber;
                SetListOfWork(bStateWork);
                LWorkoffsetTb.Text = misubwoffkrd58.Text;
                if (textBoxNr.Visible && textBoxNr.Left == locWorkNr.X + LWorkoffsetTb.Width && textBoxNr.Top == locWorkNr.Y + (LWorkoffsetTb.Height - textBoxNr.Height) / 2)
                    textBoxNr.Visible = false;
                LWorkoffsetTb.Size = RWorkoffsetTb.Size;
                SetMenuWorkCoords(false);
                skeyAllMenu.ActiveMenu = skeyAllMenu.MenuValue;
            }
        }

        private void misubwoffkrd57_Command()
        {
            if (bEnWorkNr)
            {
                // Same sequence as misubwoffkrd59_Command with number 3.
                workoffsetnumber = 3;
                if (bStateWork)
                    workoffsetnumberWP = workoffsetnumber;
                else
                    workoffsetnumberT = workoffsetnumber;
                SetListOfWork(bStateWork);
                LWorkoffsetTb.Text = misubwoffkrd57.Text;
                if (textBoxNr.Visible && textBoxNr.Left == locWorkNr.X + LWorkoffsetTb.Width && textBoxNr.Top == locWorkNr.Y + (LWorkoffsetTb.Height - textBoxNr.Height) / 2)
                    textBoxNr.Visible = false;
                LWorkoffsetTb.Size = RWorkoffsetTb.Size;
                SetMenuWorkCoords(false);
                skeyAllMenu.ActiveMenu = skeyAllMenu.MenuValue;
            }
        }

        private void misubwoffkrd56_Command()
        {
            if (bEnWorkNr)
            {
                // Same sequence as misubwoffkrd59_Command with number 2.
                workoffsetnumber = 2;
                if (bStateWork)
                    workoffsetnumberWP = workoffsetnumber;
                else
                    workoffsetnumberT = workoffsetnumber;
                SetListOfWork(bStateWork);
                LWorkoffsetTb.Text = misubwoffkrd56.Text;
                if (textBoxNr.Visible && textBoxNr.Left == locWorkNr.X + LWorkoffsetTb.Width && textBoxNr.Top == locWorkNr.Y + (LWorkoffsetTb.Height - textBoxNr.Height) / 2)
                    textBoxNr.Visible = false;
                LWorkoffsetTb.Size = RWorkoffsetTb.Size;
                SetMenuWorkCoords(false);
                skeyAllMenu.ActiveMenu = skeyAllMenu.MenuValue;
            }
        }
    }
}
