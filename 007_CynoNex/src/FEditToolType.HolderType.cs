/*
 * Drives the lathe tool editor's picture and input fields from its combo boxes.
 * ComboSubtype_SelectedIndexChanged turns the tool type and subtype into a cuttingType, a tool
 * picture, default angle text and enabled states. When the tab at index 2 is showing, it hands off
 * to comboHolderType_SelectedIndexChanged with null arguments. That handler reads cuttingType
 * together with the holder type to decide which holder dimension boxes are editable, which letters
 * the labels carry, which holder picture to show and whether to show the holder error label. Both
 * handlers flip or rotate the picture in place according to comboDir and comboHandType, and both
 * write the shared bMirrorIs and bNeedIC flags in some branches.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using MiriRel;

namespace CynoNex
{
    public partial class FEditToolType : TouchRealForm
    {
        /// <summary>
        /// Rebuilds the holder panel for the current holder type and cuttingType, so cuttingType
        /// must already be set, as ComboSubtype_SelectedIndexChanged does before calling here. It
        /// disables every holder dimension box first and then enables only the boxes the chosen
        /// case needs, so no box stays enabled from an earlier selection.
        /// </summary>
        private void comboHolderType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Until GetAfterLoad() returns true nothing changes: the tab is not switched, no box
            // or label is touched and the error label keeps its current visibility.
            if (!this.GetAfterLoad())
            {
                return;
            }

            // With bAfterLoad set, picking a holder type brings the tab at index 2 to the front,
            // so the picture logic below runs with bL true.
            if (this.bAfterLoad)
            {
                if (this.tabcontrolMain.SelectedIndex != 2)
                {
                    this.tabcontrolMain.SelectedIndex = 2;
                }
            }
            // Start with all ten holder dimension boxes disabled; each case below enables its own
            // subset, and a selectedIndex that matches no case leaves them all disabled.
            textboxHolderHeight.Enabled = false;
            textboxShaftLength.Enabled = false;
            textboxShaftWidth.Enabled = false;
            textboxArborLength.Enabled = false;
            textboxArborWidth.Enabled = false;
            textboxArborCornLength.Enabled = false;
            textboxArborCornWidth.Enabled = false;
            textboxArborAngle.Enabled = false;
            textboxArborOverLength.Enabled = false;
            textboxArborOverWidth.Enabled = false;

            // bL gates every picture choice: when tab 2 is not selected no case picks a bitmap, so
            // bitmap stays null and the picture box is still cleared by the assignment after the
            // switch.
            bool bL = this.tabcontrolMain.SelectedIndex == 2?true:false;
            bool bError = false;
            if (bL)
            {
                pictureBoxT.Image = null;
            }
            // Reset the six labels to their default letter suffixes; the cases below replace a
            // suffix, or drop it to a bare colon, only for the combinations that need another
            // letter or none.
            labelExtraE.Text = COffset_Language.LatheTAngleEntering + " (κ):";
            labelArborAngle.Text = COffset_Language.HolderArborAngle + " (G):";
            labelArborCornLength.Text = COffset_Language.HolderChamferLength + " (E):";
            labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + " (F):";
            labelArborOverLength.Text = COffset_Language.HolderArborOverLength + ":";
            labelArborOverWidth.Text = COffset_Language.HolderArborOverWidth + ":";

            // Holder index 1 is mapped onto a concrete case by cuttingType: Triangle, Polygon and
            // Groove become case 2 and Diamond becomes case 4. For example a Diamond insert with
            // index 1 runs case 4. Any other cuttingType, such as None, keeps 1, which like index
            // 0 matches no case, so nothing is enabled and no picture is chosen.
            int selectedIndex = this.comboHolderType.SelectedIndex;
            if (selectedIndex == 1)
            {
                switch (this.cuttingType)
                {
                    case CuttingTypeLathe.Triangle:
                        selectedIndex = 2;
                        break;
                    case CuttingTypeLathe.Diamond:
                        selectedIndex = 4;
                        break;
                    case CuttingTypeLathe.Polygon:
                        selectedIndex = 2;
                        break;
                    case CuttingTypeLathe.Groove:
                        selectedIndex = 2;
                        break;
                }

            }
            // bShowIU decides whether the chosen picture gets the extra hand-type mirror after the
            // switch; each case sets it only inside its bL block, so it stays false off tab 2.
            bool bShowIU = false;
            Image bitmap = null;
            switch (selectedIndex)
            {
                case 2:
                    // Case 2 gives the arbor angle a bare label for Triangle and the letter E
                    // otherwise, and every type other than Triangle also loses the chamfer
                    // letters.
                    if (this.cuttingType == CuttingTypeLathe.Triangle)
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + ":";
                    }
                    else
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + " (E):";
                    }

                    if ((this.cuttingType != CuttingTypeLathe.Triangle))
                    {

                        labelArborCornLength.Text = COffset_Language.HolderChamferLength + ":";
                        labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + ":";
                    }

                    // When case 2 was reached through the index 1 mapping, the combo still reads
                    // 1, so all dimension boxes stay disabled and only the labels and picture
                    // change.
                    if (this.comboHolderType.SelectedIndex != 1)
                    {
                        textboxHolderHeight.Enabled = true;
                        textboxShaftLength.Enabled = true;
                        textboxShaftWidth.Enabled = true;
                        textboxArborLength.Enabled = true;
                        textboxArborWidth.Enabled = true;
                        // Triangle gets editable chamfer boxes here, while Diamond, Polygon and
                        // Groove get the arbor angle instead.
                        if (this.cuttingType == CuttingTypeLathe.Triangle)
                        {
                            textboxArborCornLength.Enabled = true;
                            textboxArborCornWidth.Enabled = true;
                        }
                        if (this.cuttingType == CuttingTypeLathe.Diamond || cuttingType==CuttingTypeLathe.Polygon
                                                                         || this.cuttingType == CuttingTypeLathe.Groove)
                        {
                            textboxArborAngle.Enabled = true;
                        }
                    }

                    if (bL)
                    {
                        bShowIU = true;
                        if (this.cuttingType == CuttingTypeLathe.Triangle)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLA1;
                        }
                        else if (this.cuttingType == CuttingTypeLathe.Diamond)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLA2;
                        }
                        else if (this.cuttingType == CuttingTypeLathe.Polygon)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLA3;
                        }
                        else if (this.cuttingType == CuttingTypeLathe.Groove)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLA4;
                        }

                        // The range test uses the declared order of CuttingTypeLathe, so a
                        // cuttingType outside Triangle to Groove, which also gets no bitmap from
                        // the chain above, is never mirrored.
                        if (cuttingType < CuttingTypeLathe.Triangle || cuttingType > CuttingTypeLathe.Groove)
                        {
                            bShowIU = false;
                        }
                    }
                    break;
                // Case 3 gives the arbor angle the letter E and drops the chamfer letters for
                // Triangle, Polygon and Groove; Diamond keeps the default E and F chamfer letters
                // with a bare angle label.
                case 3:
                    if (this.cuttingType == CuttingTypeLathe.Triangle || cuttingType == CuttingTypeLathe.Polygon || cuttingType == CuttingTypeLathe.Groove)
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + " (E):";
                        labelArborCornLength.Text = COffset_Language.HolderChamferLength + ":";
                        labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + ":";
                    }
                    else
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + ":";
                    }

                    // Polygon alone relabels and, further down, enables the arbor over width box
                    // in this case.
                    if (this.cuttingType == CuttingTypeLathe.Polygon)
                    {
                        labelArborOverWidth.Text = COffset_Language.HolderArborOverWidth + " (F):";
                    }

                    // Unlike case 2, the common boxes are enabled without checking the combo
                    // index, since only a direct selection of 3 reaches this case.
                    textboxHolderHeight.Enabled = true;
                    textboxShaftLength.Enabled = true;
                    textboxShaftWidth.Enabled = true;
                    textboxArborLength.Enabled = true;
                    textboxArborWidth.Enabled = true;
                    if (this.cuttingType == CuttingTypeLathe.Triangle || cuttingType==CuttingTypeLathe.Polygon
                                                                      || this.cuttingType == CuttingTypeLathe.Groove)
                    {
                        textboxArborAngle.Enabled = true;
                    }
                    if (this.cuttingType == CuttingTypeLathe.Diamond)
                    {
                        textboxArborCornLength.Enabled = true;
                        textboxArborCornWidth.Enabled = true;
                    }

                    if (this.cuttingType == CuttingTypeLathe.Polygon)
                    {
                        textboxArborOverWidth.Enabled = true;
                    }
                    // As in case 2, all four supported types get their own picture and the range
                    // test clears bShowIU for anything else.
                    if (bL)
                    {
                        bShowIU = true;
                        if (this.cuttingType == CuttingTypeLathe.Triangle)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLB1;
                        }
                        else if (this.cuttingType == CuttingTypeLathe.Diamond)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLB2;
                        }
                        else if (this.cuttingType == CuttingTypeLathe.Polygon)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLB3;
                        }
                        else if (this.cuttingType == CuttingTypeLathe.Groove)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLB4;
                        }

                        if (cuttingType < CuttingTypeLathe.Triangle || cuttingType > CuttingTypeLathe.Groove)
                        {
                            bShowIU = false;
                        }
                    }
                    break;
                // Case 4 is also where holder index 1 lands for Diamond, and unlike case 2 it does
                // not check the combo index, so that mapped selection still enables boxes.
                case 4:
                    if (this.cuttingType == CuttingTypeLathe.Diamond)
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + " (E):";
                    }
                    else
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + ":";
                    }
                    this.labelArborCornLength.Text = COffset_Language.HolderChamferLength + ":";
                    this.labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + ":";

                    this.textboxHolderHeight.Enabled = true;
                    this.textboxShaftLength.Enabled = true;
                    this.textboxShaftWidth.Enabled = true;
                    this.textboxArborLength.Enabled = true;
                    // Arbor width is enabled for Diamond and Groove and arbor angle for Diamond
                    // only; Triangle and Polygon get just the four common boxes.
                    if(this.cuttingType==CuttingTypeLathe.Diamond)
                    {
                    this.textboxArborWidth.Enabled = true;
                        this.textboxArborAngle.Enabled = true;
                       
                    }
                    if (this.cuttingType == CuttingTypeLathe.Groove)
                    {
                        this.textboxArborWidth.Enabled = true;
                    }
                    // Polygon is marked as not usable with this holder, which shows the error
                    // label; it also gets no picture below.
                    if (this.cuttingType == CuttingTypeLathe.Polygon)
                    {
                        bError = true;
                    }
                    if (bL)
                    {
                        if (this.cuttingType == CuttingTypeLathe.Triangle)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLC1;
                        }
                        else if (this.cuttingType == CuttingTypeLathe.Diamond)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLC2;
                        }

                        if (this.cuttingType == CuttingTypeLathe.Groove)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLC4;
                        }

                        // Only Triangle, Diamond and Groove have a picture here, so only they are
                        // mirrored; Polygon leaves bitmap null and bShowIU false.
                        bShowIU = (this.cuttingType == CuttingTypeLathe.Triangle || cuttingType == CuttingTypeLathe.Diamond
                                                                            ||this.cuttingType == CuttingTypeLathe.Groove);
                    }
                    break;
                case 5:
                    // Case 5 labels the arbor angle E only for Triangle, and every type but
                    // Diamond drops the chamfer letters, since Diamond is the one that edits
                    // chamfers here.
                    if (this.cuttingType == CuttingTypeLathe.Triangle)
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + " (E):";
                    }
                    else
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + ":";
                    }
                    if ((this.cuttingType != CuttingTypeLathe.Diamond))
                    {

                        labelArborCornLength.Text = COffset_Language.HolderChamferLength + ":";
                        labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + ":";
                    }
                    textboxHolderHeight.Enabled = true;
                    textboxShaftLength.Enabled = true;
                    textboxShaftWidth.Enabled = true;
                    textboxArborLength.Enabled = true;
                    textboxArborWidth.Enabled = true;
                    if (this.cuttingType == CuttingTypeLathe.Triangle )
                    {
                        textboxArborAngle.Enabled = true;
                    }
                    if (this.cuttingType == CuttingTypeLathe.Diamond)
                    {
                        textboxArborCornLength.Enabled = true;
                        textboxArborCornWidth.Enabled = true;
                    }
                    // Polygon and Groove are marked as not usable with this holder; only Triangle
                    // and Diamond get a picture and the mirror.
                    if (this.cuttingType == CuttingTypeLathe.Polygon || cuttingType == CuttingTypeLathe.Groove)
                    {
                        bError = true;
                    }
                    if (bL)
                    {
                        if (this.cuttingType == CuttingTypeLathe.Triangle)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLD1;
                        }

                        if (this.cuttingType == CuttingTypeLathe.Diamond)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLD2;
                        }
                        bShowIU = (this.cuttingType == CuttingTypeLathe.Triangle ||this.cuttingType == CuttingTypeLathe.Diamond);
                    }
                    break;
                // Case 6 supports Diamond only: all three labels lose their letters, arbor width
                // stays disabled and every other known type raises the error.
                case 6:
                    labelArborAngle.Text = COffset_Language.HolderArborAngle + ":";
                    labelArborCornLength.Text = COffset_Language.HolderChamferLength + ":";
                    labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + ":";

                    textboxHolderHeight.Enabled = true;
                    textboxShaftLength.Enabled = true;
                    textboxShaftWidth.Enabled = true;
                    textboxArborLength.Enabled = true;

                    if (this.cuttingType == CuttingTypeLathe.Triangle ||this.cuttingType == CuttingTypeLathe.Polygon
                                                                || this.cuttingType == CuttingTypeLathe.Groove)
                    {
                        bError = true;
                    }
                    if (bL)
                    {
                        if (this.cuttingType == CuttingTypeLathe.Diamond)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLE2;
                        }
                        bShowIU = (this.cuttingType == CuttingTypeLathe.Diamond);
                    }
                    break;
                // Cases 7 and 8 both support Diamond only and differ in that case 8 also enables
                // arbor width; Groove gets a bare angle label but still raises the error.
                case 7:
                    if (this.cuttingType != CuttingTypeLathe.Groove)
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + " (E):";
                    }
                    else
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + ":";
                    }
                    labelArborCornLength.Text = COffset_Language.HolderChamferLength + ":";
                    labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + ":";

                    textboxHolderHeight.Enabled = true;
                    textboxShaftLength.Enabled = true;
                    textboxShaftWidth.Enabled = true;
                    textboxArborLength.Enabled = true;
                    textboxArborAngle.Enabled = true;
                    // The arbor angle box stays enabled even for the types flagged here, because
                    // the enabling above is unconditional.
                    if (this.cuttingType == CuttingTypeLathe.Triangle || this.cuttingType == CuttingTypeLathe.Polygon
                                                                || this.cuttingType == CuttingTypeLathe.Groove)
                    {
                        bError = true;
                    }
                    if (bL)
                    {
                        if (this.cuttingType == CuttingTypeLathe.Diamond)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLF2;
                        }

                        bShowIU = (this.cuttingType == CuttingTypeLathe.Diamond);
                    }
                    break;
                case 8:
                    if (this.cuttingType != CuttingTypeLathe.Groove)
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + " (E):";
                    }
                    else
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + ":";
                    }
                    labelArborCornLength.Text = COffset_Language.HolderChamferLength + ":";
                    labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + ":";

                    textboxHolderHeight.Enabled = true;
                    textboxShaftLength.Enabled = true;
                    textboxShaftWidth.Enabled = true;
                    textboxArborLength.Enabled = true;
                    textboxArborWidth.Enabled = true;
                    textboxArborAngle.Enabled = true;
                    if (this.cuttingType == CuttingTypeLathe.Triangle || this.cuttingType == CuttingTypeLathe.Polygon
                                                                || this.cuttingType == CuttingTypeLathe.Groove)
                    {
                        bError = true;
                    }
                    if (bL)
                    {
                        if (this.cuttingType == CuttingTypeLathe.Diamond)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLG2;
                        }
                        bShowIU = (this.cuttingType == CuttingTypeLathe.Diamond);
                    }
                    break;
                // Case 9 accepts Triangle, Diamond and Polygon: Polygon labels angle I, over
                // length G and over width H and edits all three, Triangle labels and edits over
                // length G, and every type edits the chamfer boxes.
                case 9:
                    if (this.cuttingType == CuttingTypeLathe.Polygon)
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + " (I):";
                    }
                    else
                    {
                        labelArborAngle.Text = COffset_Language.HolderArborAngle + ":";
                    }
                    if (this.cuttingType == CuttingTypeLathe.Groove)
                    {
                        labelArborCornLength.Text = COffset_Language.HolderChamferLength + ":";
                        labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + ":";
                    }
                    if (this.cuttingType == CuttingTypeLathe.Triangle || this.cuttingType == CuttingTypeLathe.Polygon)
                    {
                        labelArborOverLength.Text = COffset_Language.HolderArborOverLength + " (G):";
                        if (this.cuttingType == CuttingTypeLathe.Polygon)
                        {
                            labelArborOverWidth.Text = COffset_Language.HolderArborOverWidth + " (H):";
                        }
                    }
                    textboxHolderHeight.Enabled = true;
                    textboxShaftLength.Enabled = true;
                    textboxShaftWidth.Enabled = true;
                    textboxArborLength.Enabled = true;
                    textboxArborWidth.Enabled = true;
                    if (this.cuttingType == CuttingTypeLathe.Triangle)
                    {
                        textboxArborOverLength.Enabled = true;
                    }
                    textboxArborCornLength.Enabled = true;
                    textboxArborCornWidth.Enabled = true;
                    if (this.cuttingType == CuttingTypeLathe.Polygon)
                    {
                        textboxArborAngle.Enabled = true;
                        textboxArborOverLength.Enabled = true;
                        textboxArborOverWidth.Enabled = true;
                    }
                    // Groove is the only type rejected by this holder.
                    if (this.cuttingType == CuttingTypeLathe.Groove)
                    {
                        bError = true;
                    }
                    if (bL)
                    {
                        if (this.cuttingType == CuttingTypeLathe.Triangle)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLBoreA1;
                        }
                        else if (this.cuttingType == CuttingTypeLathe.Diamond)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLBoreA2;
                        }
                        else if (this.cuttingType == CuttingTypeLathe.Polygon)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLBoreA3;
                        }
                        // Unlike cases 2 and 3, the mirror range stops at Polygon, so Groove,
                        // which has no picture here, is not mirrored.
                        bShowIU = (this.cuttingType >= CuttingTypeLathe.Triangle && this.cuttingType <= CuttingTypeLathe.Polygon);
                    }
                    break;
                // Cases 10 and 11 are identical apart from the picture: chamfer letters are
                // dropped only for Groove, the same six boxes are enabled, and only Diamond is
                // accepted and pictured.
                case 10:
                    labelArborAngle.Text = COffset_Language.HolderArborAngle + ":";
                    if (this.cuttingType == CuttingTypeLathe.Groove)
                    {
                        labelArborCornLength.Text = COffset_Language.HolderChamferLength + ":";
                        labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + ":";
                    }
                    textboxHolderHeight.Enabled = true;
                    textboxShaftLength.Enabled = true;
                    textboxShaftWidth.Enabled = true;
                    textboxArborLength.Enabled = true;
                    textboxArborWidth.Enabled = true;
                    textboxArborCornLength.Enabled = true;
                    textboxArborCornWidth.Enabled = true;

                    if(this.cuttingType == CuttingTypeLathe.Triangle || this.cuttingType == CuttingTypeLathe.Polygon
                                                                || this.cuttingType == CuttingTypeLathe.Groove)
                    {
                        bError = true;
                    }
                    if (bL)
                    {
                        if (this.cuttingType == CuttingTypeLathe.Diamond)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLBoreB2;
                        }
                        bShowIU = (this.cuttingType == CuttingTypeLathe.Diamond);
                    }
                    break;
                case 11:
                    labelArborAngle.Text = COffset_Language.HolderArborAngle + ":";
                    if (this.cuttingType == CuttingTypeLathe.Groove)
                    {
                        labelArborCornLength.Text = COffset_Language.HolderChamferLength + ":";
                        labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + ":";
                    }
                    textboxHolderHeight.Enabled = true;
                    textboxShaftLength.Enabled = true;
                    textboxShaftWidth.Enabled = true;
                    textboxArborLength.Enabled = true;
                    textboxArborWidth.Enabled = true;
                    textboxArborCornLength.Enabled = true;
                    textboxArborCornWidth.Enabled = true;
                    if (this.cuttingType == CuttingTypeLathe.Triangle || this.cuttingType == CuttingTypeLathe.Polygon
                                                                || this.cuttingType == CuttingTypeLathe.Groove)
                    {
                        bError = true;
                    }
                    if (bL)
                    {
                        if (this.cuttingType == CuttingTypeLathe.Diamond)
                        {
                            bitmap = (Image)ResourceBitmap.HolderLBoreC2;
                        }

                        bShowIU = (this.cuttingType == CuttingTypeLathe.Diamond);
                    }
                    break;
            }

            // Every path ends here: the picture is replaced by bitmap, so any tool picture set by
            // ComboSubtype_SelectedIndexChanged is cleared when no case supplied one.
            this.pictureBoxT.Image = (Image)bitmap;

            // The two orientation branches are exclusive because the image now equals bitmap: with
            // comboDir other than 3 the picture is flipped vertically by Rotate180FlipX, with
            // comboDir 3 it is mirrored horizontally. RotateFlip changes the Image object in
            // place.
            if (bitmap != null && this.comboDir.SelectedIndex != 3)
            {
               this.pictureBoxT.Image.RotateFlip(RotateFlipType.Rotate180FlipX);
            }
            if (this.pictureBoxT.Image != null && this.comboDir.SelectedIndex == 3)
            {
                pictureBoxT.Image.RotateFlip(RotateFlipType.RotateNoneFlipX);
            }

            // For a supported combination with hand type 0 the picture gets one more horizontal
            // mirror. Traced: comboDir 3 then gives FlipX twice, which restores the bitmap's own
            // orientation; any other comboDir gives a vertical flip followed by a horizontal one,
            // which equals a 180 degree rotation.
            if (bShowIU)
            {
                // bMirrorIs is reset only inside this branch, so an unsupported combination leaves
                // its previous value in place, and bNeedIC is cleared only for hand type 0.
                bMirrorIs = false;
                if (comboHandType.SelectedIndex == 0)
                {
                    bMirrorIs = true;
                    bNeedIC = false;
                    if (this.pictureBoxT.Image != null)
                    {
                       this.pictureBoxT.Image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    }
                }
            }
            // The error label is visible exactly when a case flagged the holder as not usable with
            // this cuttingType, and is brought to the front so overlapping controls do not hide
            // it.
            labelHolderError.Visible = bError;
            if (bError)
            {
                labelHolderError.BringToFront();
            }
        }

        /// <summary>
        /// Focus on the subtype combo has no effect.
        /// </summary>
        private void ComboSubtype_GotFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Focus on the tool type combo has no effect.
        /// </summary>
        private void ComboTypeT_GotFocus(object sender, EventArgs e)
        {
        }
      
        /// <summary>
        /// Derives cuttingType and the tool picture from comboTypeT and comboSubtype, then either
        /// delegates the picture to the holder handler or orients it here. It resets cuttingType to
        /// None and enables textTwidth first, so a type with no branch below leaves cuttingType
        /// None, which the holder handler's index 1 mapping leaves unmatched.
        /// </summary>
        private void ComboSubtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // bL marks whether the tool picture gets the hand-type mirror; it starts true and only
            // the unlisted-subtype branch of type 1 clears it.
            bool bL = true;
            bTempTchange = false;
            cuttingType = CuttingTypeLathe.None;
            textTwidth.Enabled = true;
            // Type 1 picks a picture per subtype; subtypes that share a case share the picture,
            // the enabled states and the cuttingType, and differ only in the default angle they
            // write.
            if (comboTypeT.SelectedIndex == 1)
            {
                switch (this.comboSubtype.SelectedIndex)
                {
                    case 0:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolL02;
                        textTlength.Enabled = true;
                        textTAngle.Enabled = true;
                        break;
                    case 1:
                    case 23:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolL01;
                        textTlength.Enabled = false;
                        textTAngle.Enabled = false;
                        cuttingType = CuttingTypeLathe.Triangle;
                        // Default angles are written only while bsetTtype is false; with bsetTtype
                        // true the existing textTAngle text is kept. For example subtype 1 or 23
                        // writes 60.
                        if (!bsetTtype)
                        {
                            textTAngle.Text = "60";
                        }
                        break;
                    case 2:
                    case 12:
                    case 13:
                    case 14:
                    case 18:
                    case 24:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolL02;
                        textTlength.Enabled = false;
                        // Only subtype 2 leaves the angle editable and writes no default; 12, 13,
                        // 14, 18 and 24 lock it and, when bsetTtype is false, fill in their own
                        // value, so 13 writes 55.
                        textTAngle.Enabled = comboSubtype.SelectedIndex == 2 ? true : false;
                        cuttingType = CuttingTypeLathe.Diamond;
                        if (!bsetTtype)
                        {
                            if (comboSubtype.SelectedIndex == 12)
                            {
                                textTAngle.Text = "80";
                            }

                            if (comboSubtype.SelectedIndex == 13)
                            {
                                textTAngle.Text = "55";
                            }

                            if (comboSubtype.SelectedIndex == 14)
                            {
                                textTAngle.Text = "75";
                            }

                            if (comboSubtype.SelectedIndex == 18)
                            {
                                textTAngle.Text = "86";
                            }

                            if (comboSubtype.SelectedIndex == 24)
                            {
                                textTAngle.Text = "35";
                            }
                        }
                        break;
                    case 3:
                    case 10:
                    case 11:
                    case 16:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolL03;
                        textTlength.Enabled = true;
                        // Same pattern with the length box editable: subtype 3 keeps the angle
                        // editable without a default, while 10, 11 and 16 lock it and write 85, 82
                        // and 55.
                        textTAngle.Enabled = comboSubtype.SelectedIndex == 3 ? true : false;
                        cuttingType = CuttingTypeLathe.Diamond;
                        if (!bsetTtype)
                        {
                            if (comboSubtype.SelectedIndex == 10)
                            {
                                textTAngle.Text = "85";
                            }

                            if (comboSubtype.SelectedIndex == 11)
                            {
                                textTAngle.Text = "82";
                            }

                            if (comboSubtype.SelectedIndex == 16)
                            {
                                textTAngle.Text = "55";
                            }
                        }
                        break;
                    case 4:
                    case 22:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolL04;
                        textTlength.Enabled = false;
                        textTAngle.Enabled = false;
                        cuttingType = CuttingTypeLathe.Diamond;
                        if (!bsetTtype)
                        {
                            textTAngle.Text = "90";
                        }
                        break;
                    case 5:
                    case 20:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolL05;
                        textTlength.Enabled = false;
                        textTAngle.Enabled = false;
                        cuttingType = CuttingTypeLathe.Polygon;
                        if (!bsetTtype)
                        {
                            textTAngle.Text = "108";
                        }
                        break;
                    case 6:
                    case 21:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolL06;
                        // Subtypes 6 and 21 lock width, length and angle together and write no
                        // default angle.
                        textTwidth.Enabled = false;
                        textTlength.Enabled = false;
                        textTAngle.Enabled = false;
                        cuttingType = CuttingTypeLathe.Polygon;
                        break;
                    case 7:
                    case 15:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolL07;
                        textTlength.Enabled = false;
                        textTAngle.Enabled = false;
                        cuttingType = CuttingTypeLathe.Polygon;
                        if (!bsetTtype)
                        {
                        textTAngle.Text = "120";
                        }
                        break;
                    case 8:
                    case 19:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolL08;
                        textTlength.Enabled = false;
                        textTAngle.Enabled = false;
                        cuttingType = CuttingTypeLathe.Polygon;
                        if (!bsetTtype)
                        {
                            textTAngle.Text = "135";
                        }
                        break;
                    // Cases 17 and 25 do not set textTAngle.Enabled, so the angle box keeps the
                    // enabled state left by the previous selection.
                    case 17:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolL09;
                        textTlength.Enabled = true;
                        cuttingType = CuttingTypeLathe.Diamond;
                        if (!bsetTtype)
                        {
                            textTAngle.Text = "90";
                        }
                        break;
                    case 25:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolL10;
                        textTlength.Enabled = false;
                        cuttingType = CuttingTypeLathe.Polygon;
                        if (!bsetTtype)
                        {
                            textTAngle.Text = "80";
                        }
                        break;
                    // An unlisted subtype clears the picture, unlocks length and angle and leaves
                    // cuttingType None; bL false skips the hand-type block below, so bMirrorIs
                    // keeps its previous value.
                    default:
                        bL = false;
                        pictureBoxT.Image = null;
                        textTlength.Enabled = true;
                        textTAngle.Enabled = true;
                        break;
                }
            }

            // Types 2 and 3 are always Groove and always get a picture, the default branch
            // included; angle input is locked for subtypes 0 and 3 and any unlisted subtype.
            if ((comboTypeT.SelectedIndex == 2) || ((comboTypeT.SelectedIndex == 3))){
             
                bL = true;
                cuttingType = CuttingTypeLathe.Groove;
                textTAngle.Enabled = true;
                switch (this.comboSubtype.SelectedIndex)
                {
                    case 0:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolLG01;
                        textTAngle.Enabled = false;
                        break;
                    case 1:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolLG02;
                        break;
                    case 2:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolLG03;
                        break;
                    case 3:
                        // Subtype 3 is the only one whose picture depends on which of the two
                        // grooving types is selected.
                        if (comboTypeT.SelectedIndex==3)
                        {
                            pictureBoxT.Image = (Image)ResourceBitmap.ToolLG06;
                        }
                        else
                        {
                            pictureBoxT.Image = (Image)ResourceBitmap.ToolLG04;
                        }
                        
                        textTAngle.Enabled = false;
                        break;
                    case 4:
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolLG05;
                        break;
                    default:
                       
                        pictureBoxT.Image = (Image)ResourceBitmap.ToolLG01;
                        textTAngle.Enabled = false;
                        break;
                }
            }

            // Type 4 leaves cuttingType None, ignores the subtype, shows its own picture and
            // clears bNeedIC.
            if (comboTypeT.SelectedIndex == 4)
            {
                bNeedIC = false;
                pictureBoxT.Image = (Image)ResourceBitmap.ToolL11;               
            }

            // On tab 2 the holder handler owns the picture: it is called with null arguments and
            // overwrites the tool picture with a holder picture or null. If GetAfterLoad() is
            // still false it returns at once, and the tool picture set above stays without any
            // rotation or mirror.
            if (tabcontrolMain.SelectedIndex == 2)
            {
                comboHolderType_SelectedIndexChanged(null, null);

            }
            else
            {

                // Off tab 2 the tool picture is rotated 180 degrees for comboDir 3, but only when
                // the call came with a sender; a call with a null sender skips the rotation.
                if (comboDir.SelectedIndex == 3)
                {
                    if (this.pictureBoxT.Image != null && sender!=null)
                    {
                    this.pictureBoxT.Image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    }
                }

                // Hand type 0 adds a horizontal mirror and sets bMirrorIs. Traced with comboDir 3
                // and a sender: Rotate180 followed by FlipX leaves a plain vertical flip. With bL
                // false neither flag nor picture is touched here.
                if (bL)
                {
                    bMirrorIs = false;
                    if (comboHandType.SelectedIndex == 0)
                    {
                        bMirrorIs = true;
                        if (this.pictureBoxT.Image != null)
                        {
                        this.pictureBoxT.Image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                        }
                    }
                }
            }
          
        }
    }
}
