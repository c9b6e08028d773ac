/*
 * Part of the tool-type editing form that handles the mill tool picture, diameter entry and the
 * hand selection. It paints the mill tool's dimension labels and arrows at fixed pixel positions,
 * chosen by the selected mill type and the flags bInvDiam and bInvTaper. Min and max diameters are
 * edited in a text box that LabelDmax_DoubleClick lays over the clicked label. On Enter,
 * TextDMinMax_KeyDown converts the entry into textDgeo using dActLc, dActAngle and dActDw.
 * Changing the hand mirrors the turning picture and recomputes the tool direction, and losing
 * focus reruns the active tab's type handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;

using System.Resources;

namespace CynoNex
{
    /// <summary>
    /// edit component dialog of turning and milling reference point geometry components
    /// </summary>
    public partial class FEditToolType : TouchRealForm
    {
        /// <summary>
        /// paint dimension labels of mill tool component
        /// </summary>
        private void PictureBoxM_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is painted unless modMill is set; each label has a base position that the
            // offsets iXs and iYs shift per mill type.
            if (modMill)
            {
                int iT = comboType.SelectedIndex; // main part of dialog
                // Index 0 paints nothing; every other index draws at least L, Lc, D and Ds.
                if (iT > 0)
                {
                    // iXs and iYs are shared by all labels below, so each section must set them
                    // before drawing.
                    int iXs = 0;
                    int iYs = 0;
                    brushDraw.Color = colorDraw[0];
                    // Types 6 and 11, and type 5 without inverted taper, move L 10 px left,
                    // drawing it at (15,165) instead of (25,165).
                    if (iT == 6 || (iT == 5 && !bInvTaper || iT == 11))
                    {
                        iXs = -10;
                    }
                    e.Graphics.DrawString("L", fontDraw, brushDraw, 25 + iXs, 165);
                    brushDraw.Color = colorDraw[1];
                    string sA = "Lc";
                    // For type 5 the sign order of the text follows bInvDiam; inverted taper also
                    // lifts it 15 px, giving (148,315) instead of (148,330).
                    if (iT == 5)
                    {
                        if (bInvDiam)
                        {
                            sA = "-/+Lc";
                        }
                        else
                        {
                            sA = "+/-Lc";
                        }
                        if (bInvTaper)
                        {
                            iXs = 10;
                            iYs = -15;
                        }
                        else
                        {
                            iXs = 10;
                        }
                    }
                    else if (iT == 6 || iT == 9 || iT == 10 || iT == 11)
                    {
                        // Types 6, 9 and 11 move Lc 25 px right and 15 px down (13 for type 11);
                        // type 9, for example, lands at (163,345).
                        iXs = 25;
                        // Type 10 moves only 10 px right, keeps iYs at 0 and gets the same signed
                        // text as type 5.
                        if (iT == 10)
                        {
                            iXs = 10;
                            if (bInvDiam)
                            {
                                sA = "-/+Lc";
                            }
                            else
                            {
                                sA = "+/-Lc";
                            }
                        }
                        if (iT != 10)
                        {
                            iYs = 15;
                            if (iT == 11)
                            {
                                iYs = 13;
                            }
                        }
                    }
                    e.Graphics.DrawString(sA, fontDraw, brushDraw, 138 + iXs, 330 + iYs);
                    // Each variant draws two vertical extension lines and a horizontal dimension
                    // line. On each side, an arrowhead is built from three short horizontal lines
                    // above the dimension line and three below it, 6, 4 and 2 px long.
                    if (iT == 5 || iT == 10) // arrows and lines
                    {
                        if (iT == 5)
                        {
                            if (bInvTaper)
                            {
                                // Here the dimension line runs from 50 to 130, past the ticks at
                                // 79 and 121, and the heads point inward with tips at 77 and 123.
                                if (bInvDiam)
                                {
                                    e.Graphics.DrawLine(penArrow, 79, 327, 79, 338);
                                    e.Graphics.DrawLine(penArrow, 121, 326, 121, 338);
                                    e.Graphics.DrawLine(penArrow, 50, 330, 130, 330);
                                    e.Graphics.DrawLine(penArrow, 72, 329, 77, 329);
                                    e.Graphics.DrawLine(penArrow, 72, 328, 75, 328);
                                    e.Graphics.DrawLine(penArrow, 72, 327, 73, 327);
                                    e.Graphics.DrawLine(penArrow, 72, 331, 77, 331);
                                    e.Graphics.DrawLine(penArrow, 72, 332, 75, 332);
                                    e.Graphics.DrawLine(penArrow, 72, 333, 73, 333);
                                    e.Graphics.DrawLine(penArrow, 123, 329, 128, 329);
                                    e.Graphics.DrawLine(penArrow, 125, 328, 128, 328);
                                    e.Graphics.DrawLine(penArrow, 127, 327, 128, 327);
                                    e.Graphics.DrawLine(penArrow, 123, 331, 128, 331);
                                    e.Graphics.DrawLine(penArrow, 125, 332, 128, 332);
                                    e.Graphics.DrawLine(penArrow, 127, 333, 128, 333);
                                }
                                else
                                {
                                    // Heads sit inside the ticks at 63 and 136 and point outward,
                                    // with tips at 65 and 134.
                                    e.Graphics.DrawLine(penArrow, 63, 379, 63, 407);   // -l |--|
                                    e.Graphics.DrawLine(penArrow, 136, 379, 136, 407); // l +|--|+
                                    e.Graphics.DrawLine(penArrow, 64, 403, 135, 403);
                                    e.Graphics.DrawLine(penArrow, 65, 402, 70, 402);
                                    e.Graphics.DrawLine(penArrow, 67, 401, 70, 401);
                                    e.Graphics.DrawLine(penArrow, 69, 400, 70, 400);
                                    e.Graphics.DrawLine(penArrow, 65, 404, 70, 404);
                                    e.Graphics.DrawLine(penArrow, 67, 405, 70, 405);
                                    e.Graphics.DrawLine(penArrow, 69, 406, 70, 406);
                                    e.Graphics.DrawLine(penArrow, 129, 402, 134, 402);
                                    e.Graphics.DrawLine(penArrow, 129, 401, 132, 401);
                                    e.Graphics.DrawLine(penArrow, 129, 400, 130, 400);
                                    e.Graphics.DrawLine(penArrow, 129, 404, 134, 404);
                                    e.Graphics.DrawLine(penArrow, 129, 405, 132, 405);
                                    e.Graphics.DrawLine(penArrow, 129, 406, 130, 406);
                                }
                            }
                            else if (!bInvDiam)
                            {
                                // The dimension line is split into 54..81 and 119..146, leaving
                                // the span between 81 and 119 empty.
                                e.Graphics.DrawLine(penArrow, 53, 288, 53, 301);   // -l |--|
                                e.Graphics.DrawLine(penArrow, 147, 288, 147, 301); // l +|--|+
                                e.Graphics.DrawLine(penArrow, 54, 291, 81, 291);
                                e.Graphics.DrawLine(penArrow, 119, 291, 146, 291);
                                e.Graphics.DrawLine(penArrow, 55, 290, 60, 290);
                                e.Graphics.DrawLine(penArrow, 57, 289, 60, 289);
                                e.Graphics.DrawLine(penArrow, 59, 288, 60, 288);
                                e.Graphics.DrawLine(penArrow, 55, 292, 60, 292);
                                e.Graphics.DrawLine(penArrow, 57, 293, 60, 293);
                                e.Graphics.DrawLine(penArrow, 59, 294, 60, 294);
                                e.Graphics.DrawLine(penArrow, 140, 290, 145, 290);
                                e.Graphics.DrawLine(penArrow, 140, 289, 143, 289);
                                e.Graphics.DrawLine(penArrow, 140, 288, 141, 288);
                                e.Graphics.DrawLine(penArrow, 140, 292, 145, 292);
                                e.Graphics.DrawLine(penArrow, 140, 293, 143, 293);
                                e.Graphics.DrawLine(penArrow, 140, 294, 141, 294);
                            }
                            else
                            {
                                // Inverted diameter uses the narrower tick pair 82/118 at the same
                                // height as the inverted-taper case.
                                e.Graphics.DrawLine(penArrow, 82, 379, 82, 407);   // -l |--|
                                e.Graphics.DrawLine(penArrow, 118, 379, 118, 407); // l +|--|+
                                e.Graphics.DrawLine(penArrow, 83, 403, 117, 403);
                                e.Graphics.DrawLine(penArrow, 84, 402, 89, 402);
                                e.Graphics.DrawLine(penArrow, 86, 401, 89, 401);
                                e.Graphics.DrawLine(penArrow, 88, 400, 89, 400);
                                e.Graphics.DrawLine(penArrow, 84, 404, 89, 404);
                                e.Graphics.DrawLine(penArrow, 86, 405, 89, 405);
                                e.Graphics.DrawLine(penArrow, 88, 406, 89, 406);
                                e.Graphics.DrawLine(penArrow, 111, 402, 116, 402);
                                e.Graphics.DrawLine(penArrow, 111, 401, 114, 401);
                                e.Graphics.DrawLine(penArrow, 111, 400, 112, 400);
                                e.Graphics.DrawLine(penArrow, 111, 404, 116, 404);
                                e.Graphics.DrawLine(penArrow, 111, 405, 114, 405);
                                e.Graphics.DrawLine(penArrow, 111, 406, 112, 406);
                            }
                        }
                        else
                        {
                            // Type 10 follows the same pattern: wide ticks at 63/137 starting at y
                            // 369, or narrow ticks at 81/117 starting at 379.
                            if (bInvDiam == false)
                            {
                                e.Graphics.DrawLine(penArrow, 63, 369, 63, 407);   // -l |--|
                                e.Graphics.DrawLine(penArrow, 137, 369, 137, 407); // l +|--|+
                                e.Graphics.DrawLine(penArrow, 64, 403, 136, 403);
                                e.Graphics.DrawLine(penArrow, 65, 402, 70, 402);
                                e.Graphics.DrawLine(penArrow, 67, 401, 70, 401);
                                e.Graphics.DrawLine(penArrow, 69, 400, 70, 400);
                                e.Graphics.DrawLine(penArrow, 65, 404, 70, 404);
                                e.Graphics.DrawLine(penArrow, 67, 405, 70, 405);
                                e.Graphics.DrawLine(penArrow, 69, 406, 70, 406);
                                e.Graphics.DrawLine(penArrow, 130, 402, 135, 402);
                                e.Graphics.DrawLine(penArrow, 130, 401, 133, 401);
                                e.Graphics.DrawLine(penArrow, 130, 400, 131, 400);
                                e.Graphics.DrawLine(penArrow, 130, 404, 135, 404);
                                e.Graphics.DrawLine(penArrow, 130, 405, 133, 405);
                                e.Graphics.DrawLine(penArrow, 130, 406, 131, 406);
                            }
                            else
                            {
                                e.Graphics.DrawLine(penArrow, 81, 379, 81, 407);   // -l |--|
                                e.Graphics.DrawLine(penArrow, 117, 379, 117, 407); // l +|--|+
                                e.Graphics.DrawLine(penArrow, 82, 403, 116, 403);
                                e.Graphics.DrawLine(penArrow, 83, 402, 88, 402);
                                e.Graphics.DrawLine(penArrow, 85, 401, 88, 401);
                                e.Graphics.DrawLine(penArrow, 87, 400, 88, 400);
                                e.Graphics.DrawLine(penArrow, 83, 404, 88, 404);
                                e.Graphics.DrawLine(penArrow, 85, 405, 88, 405);
                                e.Graphics.DrawLine(penArrow, 87, 406, 88, 406);
                                e.Graphics.DrawLine(penArrow, 110, 402, 115, 402);
                                e.Graphics.DrawLine(penArrow, 110, 401, 113, 401);
                                e.Graphics.DrawLine(penArrow, 110, 400, 111, 400);
                                e.Graphics.DrawLine(penArrow, 110, 404, 115, 404);
                                e.Graphics.DrawLine(penArrow, 110, 405, 113, 405);
                                e.Graphics.DrawLine(penArrow, 110, 406, 111, 406);
                            }
                        }
                    }
                    brushDraw.Color = colorDraw[2];
                    // D lands at (52,309) for type 5 with both flags set and at (122,272) for type
                    // 5 with neither; every other case uses the base (92,382).
                    if (iT == 5 && bInvDiam)  // D
                    {
                        if (bInvTaper)
                        {
                            iXs = -40;
                            iYs = -73;
                        }
                        else
                        {
                            iXs = 0;
                            iYs = 0;
                        }
                    }
                    else if (iT == 5 && bInvDiam == false && bInvTaper == false)
                    {
                        iXs = 30;
                        iYs = -110;
                    }
                    else
                    {
                        iXs = 0;
                        iYs = 0;
                    }
                    e.Graphics.DrawString("D", fontDraw, brushDraw, 92 + iXs, 382 + iYs);
                    brushDraw.Color = colorDraw[3];
                    // Ds has one fixed position for every type above 0.
                    e.Graphics.DrawString("Ds", fontDraw, brushDraw, 130, 40);
                    // Label r is drawn only for types 1, 5, 6, 9 and 11.
                    if (iT == 1 || iT == 5 || iT == 6 || iT == 9 || iT == 11)
                    {
                        brushDraw.Color = colorDraw[4];
                        iXs = 0;
                        // Resulting x positions are 180 for types 6 and 11, 170 for type 9, 165
                        // for type 5 with inverted taper, and 145 otherwise.
                        if (iT == 6 || iT == 11)
                        {
                            iXs = 35;
                        }
                        else if (iT == 9)
                        {
                            iXs = 25;
                        }
                        else if (iT == 5 && bInvTaper)
                        {
                            iXs = 20;
                        }
                        e.Graphics.DrawString("r", fontDraw, brushDraw, 145 + iXs, 382);
                    }
                    if (iT == 3 || iT == 4 || iT == 5 || iT == 10)
                    {
                        // iYs is not reset here, so types 3 and 4 keep the 0 set in the D section
                        // and draw A at (60,320).
                        iXs = 0;
                        sA = "A";
                        if (iT == 5)
                        {
                            sA = sA + "+/-";
                            // Inverted taper gives "-/+ A" at (138,345); otherwise "+/- A" is
                            // drawn at (125,245).
                            if (bInvTaper)
                            {
                                sA = "-/+ A";
                                iXs = 78;
                                iYs = 25;
                            }
                            else
                            {
                                sA = "+/- A";
                                iXs = 65;
                                iYs = -75;
                            }
                        }
                        else if (iT == 10)
                        {
                            // Type 10 draws plain "A" at (157,357).
                            iXs = 97;
                            iYs = 37;
                        }
                        brushDraw.Color = colorDraw[5];
                        e.Graphics.DrawString(sA, fontDraw, brushDraw, 60 + iXs, 320 + iYs);
                    }
                }
            }
        }

        /// <summary>
        /// text dmin dmax [enter] key pressed
        /// </summary>
        private void TextDMinMax_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter commits the value; any other key leaves textDgeo untouched.
            if (e.KeyCode == Keys.Enter)
            {
                try
                {
                    Control control = (Control)sender;
                    // The box was moved onto the clicked label, so its Left tells which value was
                    // edited: equal to labelDmin.Left means the minimum.
                    bool bDmin = (control.Left == labelDmin.Left);
                    string sBe = control.Text;
                    double dDe = 0;
                    double dDd = 0;
                    // An empty entry counts as 0.
                    if (sBe.Length != 0)
                    {
                        // Text that nfi cannot parse throws; the catch below swallows it, leaving
                        // textDgeo unchanged.
                        dDe = Convert.ToDouble(sBe, nfi);
                    }
                    // When the box sits on textDgeo itself, no conversion is done and the raw text
                    // is kept unless dActDw applies.
                    if (control.Left != textDgeo.Left) // MINMAX
                    {
                        switch (comboType.SelectedIndex)
                        {
                            case 5: // gere
                                // Example: Lc 10 and angle 90 give dDd = 10·tan(45°) = 10, so a
                                // Dmin of 20 becomes 40.
                                dDd = dActLc * Math.Tan((dActAngle / 2) * Math.PI / 180.0); // Y+ -> Z- D I
                                // The max is shifted only when Lc is negative and the min only
                                // when Lc is not. For a negative angle, dDd flips sign and is
                                // subtracted: Lc 10 with angle -90 gives dDd -10, and dDe - (-20)
                                // adds 20 as with +90.
                                if (dActLc < 0)
                                {
                                    if (bDmin == false)
                                    {
                                        if (dActAngle >= 0)
                                        {
                                            dDe = dDe + (2 * dDd);
                                        }
                                        else
                                        {
                                            dDe = dDe - (2 * dDd);
                                        }
                                    }
                                }
                                else
                                {
                                    if (bDmin)
                                    {
                                        if (dActAngle >= 0)
                                        {
                                            dDe = dDe + (2 * dDd);
                                        }
                                        else
                                        {
                                            dDe = dDe - (2 * dDd);
                                        }
                                    }
                                }
                                break;

                            case 10: // hohl
                                // Example: Lc 10 and angle 90 give dDd = 5 / tan(45°) = 5, adding
                                // 10. An angle of 0 makes the tangent 0, and the double division
                                // yields an infinite value instead of throwing.
                                dDd = (dActLc / 2) / Math.Tan((dActAngle / 2) * Math.PI / 180.0); // D B I
                                // As in case 5, the max is corrected only for negative Lc and the
                                // min only for Lc of zero or more.
                                if (dActLc < 0)
                                {
                                    if (bDmin == false)
                                    {
                                        dDe = dDe + (2 * dDd);
                                    }
                                }
                                else
                                {
                                    if (bDmin == true)
                                    {
                                        dDe = dDe + (2 * dDd);
                                    }
                                }
                                break;
                        }
                        // FormatString may produce a comma decimal separator; replacing it with a
                        // dot keeps the text in NC form.
                        sBe = string.Format(FormatString, dDe).Replace(",", "."); // to NC format
                    }
                    // dActDw is subtracted in both paths; e.g. 40 with dActDw 2 is written as 38
                    // in FormatString's form.
                    if (dActDw != 0)
                    {
                        sBe = string.Format(FormatString, dDe - dActDw).Replace(",", "."); // to NC format
                    }
                    textDgeo.Text = sBe; // horizontal dim as geo dim
                }
                catch
                {
                }
                // Focus moves to textDgeo even after a parse failure, so the overlay box loses
                // focus in either case.
                textDgeo.Focus();
            }
        }

        /// <summary>
        /// label dmax double click
        /// </summary>
        private void LabelDmax_DoubleClick(object sender, EventArgs e)
        {
            // Editing is possible only while bEnMinMaxChange is set.
            if (bEnMinMaxChange)
            {
                // The box takes the sender's bounds, which TextDMinMax_KeyDown later compares with
                // labelDmin.Left; its width matches textDgeo.
                textDMinMax.Bounds = ((Control)sender).Bounds;
                textDMinMax.Width = textDgeo.Width;
                string sText = ((Control)sender).Text;
                // Only the text after the first ": " is edited, so a label reading "Dmax: 12.5"
                // opens the box with "12.5".
                int iPos = sText.IndexOf(": ");
                if(iPos>-1)
                {
                    sText = sText.Remove(0, iPos + 2); // max
                }
                else
                {
                    // Without ": " the handler stops here; the box has already been moved but is
                    // not shown, selected or focused.
                    return;
                }
                textDMinMax.Text = sText;
                textDMinMax.Visible = true;
                textDMinMax.BringToFront();
                textDMinMax.SelectAll();
                textDMinMax.Focus();
            }
        }

        /// <summary>
        /// selected mirror or orientation changed
        /// </summary>
        private void comboHandType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Mirroring runs only after loading and only while the hand combo does not have
                // focus.
                if (bAfterLoad && !comboHandType.Focused)
                {
                    // The picture is mirrored only for comboTypeT indexes below 5, which includes
                    // -1, when an image is present.
                    if (comboTypeT.SelectedIndex < 5 && pictureBoxT.Image != null) // main form
                    {
                        if (pictureBoxT.Image != null)
                        {
                            // bMirrorIs is true only for hand index 0.
                            bMirrorIs = comboHandType.SelectedIndex == 0; // rechts main form
                            if (pictureBoxT.Image != null)
                            {
                                // RotateFlip mirrors the current image in place, so each
                                // qualifying change toggles the picture instead of setting an
                                // orientation from the selected index.
                                pictureBoxT.Image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            }
                            pictureBoxT.Refresh();
                        }
                    }
                }
                // The tool direction is recomputed after every post-load change, whether or not
                // the picture was mirrored.
                if (bAfterLoad)
                {
                    // A positive entry in listTurnType for the selected index replaces the raw
                    // index; otherwise the raw index, possibly -1, is passed.
                    if (comboTypeT.SelectedIndex != -1 && listTurnType.Count > comboTypeT.SelectedIndex &&
                        listTurnType[comboTypeT.SelectedIndex] > 0)
                    {
                        GetToolDir(listTurnType[comboTypeT.SelectedIndex]);
                    }
                    else
                    {
                        GetToolDir(comboTypeT.SelectedIndex);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reruns the type handler for the current tab when the hand combo loses focus, the case
        /// that comboHandType_SelectedIndexChanged skips for mirroring while the combo is focused.
        /// </summary>
        private void ComboHandType_LostFocus(object sender, EventArgs e)
        {
            // bHandChanged is cleared on every focus loss, even before loading has finished.
            bHandChanged = false;
            if (GetAfterLoad())
            {
                // Tab 1 reruns the subtype handler and any other tab the holder-type handler; both
                // are called directly with null arguments.
                if (tabcontrolMain.SelectedIndex == 1)
                {
                    ComboSubtype_SelectedIndexChanged(null, null); // 2 spec
                }
                else
                {
                    comboHolderType_SelectedIndexChanged(null, null); // 1 std
                }
            }
        }
    }
}
