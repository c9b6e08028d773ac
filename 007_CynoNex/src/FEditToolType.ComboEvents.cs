/*
 * Event handlers for the tool-editing form's combo boxes and tab control. They keep the shared
 * controls on the visible tab and keep paired selections in step. When the direction, type or tab
 * changes, they pick which redraw handler runs. Two flags record the last state: blastTdir holds
 * the last direction choice and blastShowHolder holds whether the holder tab was shown. A redraw
 * runs only when one of these flags changes. The handlers also owner-draw combo items with an
 * optional square icon and fill the subtype list for each tool type.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AlnoTo;
using AlnoTo.Direct;
using AlnoTo.Direct.Channel;
using TelmeDor;

namespace CynoNex
{
    public partial class FEditToolType : CalraDor.TouchRealForm
    {
        /// <summary>
        /// Redraws the preview only when direction index 3 is newly selected or newly left, and
        /// only once a picture exists.
        /// </summary>
        private void ComboDir_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moving between two directions other than 3 (for example, from 1 to 2) leaves the
            // comparison false, so nothing is redrawn.
            if (pictureBoxT.Image != null && blastTdir != (((ListControl)comboDir).SelectedIndex == 3))
            {
                // The flag must be stored before the redraw handlers run, because they may read
                // it.
                blastTdir = ((ListControl)comboDir).SelectedIndex == 3;
                // Tabs 0 and 1 show the tool picture, and tab 2 shows the holder picture.
                if (tabcontrolMain.SelectedIndex < 2)
                {
                    // Type indexes below 4 are redrawn through the subtype handler; the early
                    // return keeps the type handler from also running.
                    if (((ListControl)comboTypeT).SelectedIndex < 4)
                    {
                        ComboSubtype_SelectedIndexChanged(comboSubtype, null);
                        return;
                    }
                    // Both arguments are null, so the handler must not rely on its sender or event
                    // arguments.
                    ComboTypeT_SelectedIndexChanged(null, null);
                }
                else
                {
                    // Tab 2 (holder) redraws through the holder-type handler instead.
                    comboHolderType_SelectedIndexChanged(null, null);
                }
            }
        }

        /// <summary>
        /// comboQT and comboQ mirror each other's index. Exactly one of the two handlers calls
        /// SelectQValue, depending on modMill.
        /// </summary>
        private void ComboQT_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting comboQ can raise ComboQ_SelectedIndexChanged, which handles the modMill
            // case. The branch below then covers the other case.
            comboQ.SelectedIndex = comboQT.SelectedIndex;
            if (!modMill)
            {
                SelectQValue();
            }
        }

        /// <summary>
        /// Acts only in mill mode. In the other mode, ComboQT_SelectedIndexChanged is the path that
        /// reaches SelectQValue.
        /// </summary>
        private void ComboQ_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (modMill)
            {
                SelectQValue();
            }
        }

        /// <summary>
        /// Owner-draw handler shared by several combo boxes. It draws an optional square icon,
        /// ItemHeight pixels on each side, at the left edge, followed by the item text.
        /// </summary>
        private void Combobox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is negative when there is no item to paint, such as an empty list; only the
            // background and focus are skipped then.
            if (e.Index >= 0)
            {
                object item = ((ComboBox)sender).Items[e.Index];
                int height = ((ComboBox)sender).ItemHeight;
                // One handler serves several boxes, so the sender decides which icon array
                // applies.
                bool isQCombo = sender == comboQ | sender == comboQT;
                bool isDirCombo = sender == comboDir;
                e.DrawBackground();
                using (Brush brush = new SolidBrush(e.ForeColor))
                {
                    Rectangle bounds = e.Bounds;
                    // Starts as the full item bounds. It is shifted right past any icon so the
                    // text does not overlap it.
                    Rectangle rectangle = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height - (bounds.Y - bounds.Y));
                    using (StringFormat stringFormat = new StringFormat())
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Near;
                        stringFormat.FormatFlags = (StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
                        e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                        // Q items shift their text only when an icon is actually drawn. With
                        // ItemHeight 20 and an image present, the text starts 20 pixels in.
                        if (isQCombo && imQs.Length > e.Index && imQs[e.Index] != null)
                        {
                            e.Graphics.DrawImage(imQs[e.Index], e.Bounds.X, e.Bounds.Y, height, height);
                            rectangle.X += height;
                        }
                        // Direction items shift their text whenever the index lies within imDir,
                        // even if that slot is null. This keeps the labels in one column.
                        if (isDirCombo && imDir.Length > e.Index)
                        {
                            if (imDir[e.Index] != null)
                            {
                                e.Graphics.DrawImage(imDir[e.Index], e.Bounds.X, e.Bounds.Y, height, height);
                            }
                            rectangle.X += height;
                        }
                        e.Graphics.DrawString(item.ToString(), ((ComboBox)sender).Font, brush, rectangle, stringFormat);
                    }
                }
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Sizes each owner-drawn item from its text. HeightMinValue, when at least 1, fixes the
        /// item height.
        /// </summary>
        private void Combobox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index >= 0)
            {
                object item = ((ComboBox)sender).Items[e.Index];
                // Placeholder width that the measured text width always replaces below.
                e.ItemWidth = 260;
                e.ItemHeight = FEditToolType.HeightMinValue;
                System.Drawing.Size size = e.Graphics.MeasureString(item.ToString(), ((Control)sender).Font).ToSize();
                e.ItemWidth = size.Width;
                // A HeightMinValue of 0 or less means use the measured text height instead, for
                // example 15 for a single line of the font.
                if (FEditToolType.HeightMinValue < 1)
                {
                    e.ItemHeight = size.Height;
                }
            }
        }

        /// <summary>
        /// Whichever selection path reaches this method, it ends by copying comboQ's index back to
        /// comboQT so the pair matches.
        /// </summary>
        private void SelectQValue()
        {
            switch (comboQ.SelectedIndex)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;
            }
            // On the ComboQT path the indexes already match, so the assignment changes nothing.
            comboQT.SelectedIndex = comboQ.SelectedIndex;
        }

        /// <summary>
        /// Walks the whole control tree depth-first and gives every Label, however deeply nested, a
        /// beige background.
        /// </summary>
        private void SetContolLabelColor(System.Windows.Forms.Control ctrl)
        {
            if (ctrl is Label)
            {
                ctrl.BackColor = Color.Beige;
            }
            foreach (System.Windows.Forms.Control ctrl2 in ctrl.Controls)
            {
                SetContolLabelColor(ctrl2);
            }
        }

        /// <summary>
        /// Moves the controls shared between tabs onto the newly selected page, swaps the standard
        /// text, and redraws the picture if needed.
        /// </summary>
        private void TabcontrolMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears any highlighted drawing color back to black, but only after loading is
            // finished, so that nothing stays highlighted on the new tab.
            if (lastColorInd > -1 && bAfterLoad)
            {
                colorDraw[lastColorInd] = Color.Black;
                lastColorInd = -1;
            }
            if (lastColorIndH > -1 && bAfterLoad)
            {
                colorDrawH[lastColorIndH] = Color.Black;
                lastColorIndH = -1;
            }
            // A control has only one parent, so Controls.Add moves panelPic and panelOk away from
            // whichever tab held them before.
            switch (tabcontrolMain.SelectedIndex)
            {
                case 0:
                    // Layout is suspended while several controls are moved, and resumed afterward
                    // without forcing an immediate layout.
                    tabpageCommon.SuspendLayout();
                    tabpageCommon.Controls.Add(panelPic);
                    tabpageCommon.Controls.Add(panelOk);
                    if (!tabpageCommon.Controls.Contains(comboType))
                    {
                        tabpageCommon.Controls.Add(comboType);
                        tabpageCommon.Controls.Add(labelType);
                        tabpageCommon.Controls.Add(comboTypeT);
                        tabpageCommon.Controls.Add(labelTypeT);
                    }
                    tabpageCommon.ResumeLayout(false);
                    // The tool picture is redrawn only when the user comes back from the holder
                    // tab and the type combo is visible.
                    if (blastShowHolder && ((Control)comboTypeT).Visible)
                    {
                        if (((ListControl)comboTypeT).SelectedIndex < 5)
                        {
                            ComboSubtype_SelectedIndexChanged(comboSubtype, null);
                        }
                        else
                        {
                            ComboTypeT_SelectedIndexChanged(null, null);
                        }
                    }
                    blastShowHolder = false;
                    return;

                case 1:
                    tabpageInsert.SuspendLayout();
                    tabpageInsert.Controls.Add(panelPic);
                    tabpageInsert.Controls.Add(panelOk);
                    // The standard text box is shared by tabs 1 and 2. isoStandard[0] stores the
                    // insert text and isoStandard[1] stores the holder text. The text leaving with
                    // the control is saved, and the other tab's text is loaded.
                    if (!tabpageInsert.Controls.Contains(labelStandard))
                    {
                        // Before the move, the box still holds the holder text, so it is saved
                        // into slot 1.
                        isoStandard[1] = textboxStandard.Text;
                        tabpageInsert.Controls.Add(btnClearStandard);
                        tabpageInsert.Controls.Add(btnOkStandard);
                        tabpageInsert.Controls.Add(textboxStandard);
                        tabpageInsert.Controls.Add(labelStandard);
                        textboxStandard.Text = isoStandard[0];
                    }
                    if (!tabpageInsert.Controls.Contains(comboType))
                    {
                        tabpageInsert.Controls.Add(comboType);
                        tabpageInsert.Controls.Add(labelType);
                        tabpageInsert.Controls.Add(comboTypeT);
                        tabpageInsert.Controls.Add(labelTypeT);
                    }
                    tabpageInsert.ResumeLayout(false);
                    if (blastShowHolder && ((Control)comboTypeT).Visible)
                    {
                        if (((ListControl)comboTypeT).SelectedIndex < 5)
                        {
                            ComboSubtype_SelectedIndexChanged(comboSubtype, null);
                        }
                        else
                        {
                            ComboTypeT_SelectedIndexChanged(null, null);
                        }
                    }
                    blastShowHolder = false;
                    return;

                case 2:
                    tabpageHolder.SuspendLayout();
                    tabpageHolder.Controls.Add(panelPic);
                    tabpageHolder.Controls.Add(panelOk);
                    // This branch mirrors tab 1: the insert text is saved to slot 0 and the holder
                    // text is restored from slot 1.
                    if (!tabpageHolder.Controls.Contains(labelStandard))
                    {
                        isoStandard[0] = textboxStandard.Text;
                        tabpageHolder.Controls.Add(btnClearStandard);
                        tabpageHolder.Controls.Add(btnOkStandard);
                        tabpageHolder.Controls.Add(textboxStandard);
                        tabpageHolder.Controls.Add(labelStandard);
                        textboxStandard.Text = isoStandard[1];
                    }
                    tabpageHolder.ResumeLayout(false);
                    // The holder picture is redrawn only when arriving from a tool tab.
                    // blastShowHolder then records that the holder is shown.
                    if (!blastShowHolder)
                    {
                        comboHolderType_SelectedIndexChanged(null, null);
                    }
                    blastShowHolder = true;
                    return;
            }
        }

        /// <summary>
        /// Rebuilds the subtype list for the given tool type. The list is cleared first, so any
        /// previous selection index no longer refers to the old items.
        /// </summary>
        private void FillComboSubTypeItems(ToolSolid.eToolSolidType tType)
        {
            ((ComboBox)comboSubtype).Items.Clear();
            switch (tType)
            {
                // Both turning types share 26 subtypes. Index 0 is Custom, indexes 1 to 9 are
                // generic shape names, and indexes 10 to 25 are the lettered shapes.
                case ToolSolid.eToolSolidType.Turn:
                case ToolSolid.eToolSolidType.TurnInner:
                    ((ComboBox)comboSubtype).Items.Add("Custom");
                    ((ComboBox)comboSubtype).Items.Add("Triangle");
                    ((ComboBox)comboSubtype).Items.Add("Diamond");
                    ((ComboBox)comboSubtype).Items.Add("Parallelogram");
                    ((ComboBox)comboSubtype).Items.Add("Square");
                    ((ComboBox)comboSubtype).Items.Add("Pentagonal");
                    ((ComboBox)comboSubtype).Items.Add("Round");
                    ((ComboBox)comboSubtype).Items.Add("Hexagonal");
                    ((ComboBox)comboSubtype).Items.Add("Octagonal");
                    ((ComboBox)comboSubtype).Items.Add("Contour");
                    ((ComboBox)comboSubtype).Items.Add("A-85° Parallelogram");
                    ((ComboBox)comboSubtype).Items.Add("B-82° Parallelogram");
                    ((ComboBox)comboSubtype).Items.Add("C-80° Rhombic");
                    ((ComboBox)comboSubtype).Items.Add("D-55° Rhombic");
                    ((ComboBox)comboSubtype).Items.Add("E-75° Rhombic");
                    ((ComboBox)comboSubtype).Items.Add("H- Hexagonal");
                    ((ComboBox)comboSubtype).Items.Add("K-55° Parallelogram");
                    ((ComboBox)comboSubtype).Items.Add("L- Rectangular");
                    ((ComboBox)comboSubtype).Items.Add("M-86° Rhombic");
                    ((ComboBox)comboSubtype).Items.Add("O- Octagonal");
                    ((ComboBox)comboSubtype).Items.Add("P- Pentagonal");
                    ((ComboBox)comboSubtype).Items.Add("R- Round");
                    ((ComboBox)comboSubtype).Items.Add("S- Square");
                    ((ComboBox)comboSubtype).Items.Add("T- Triangle");
                    ((ComboBox)comboSubtype).Items.Add("V-35° Rhombic");
                    ((ComboBox)comboSubtype).Items.Add("W-80° Hexagonal");
                    return;

                // Grooving and parting offer five entries, A to E, each prefixed with a localized
                // label.
                case ToolSolid.eToolSolidType.Groove:
                case ToolSolid.eToolSolidType.GrooveInner:
                case ToolSolid.eToolSolidType.Parting:
                    ((ComboBox)comboSubtype).Items.Add(COffset_Language.WindowPhaseNType + " - A");
                    ((ComboBox)comboSubtype).Items.Add(COffset_Language.WindowPhaseNType + " - B");
                    ((ComboBox)comboSubtype).Items.Add(COffset_Language.WindowPhaseNType + " - C");
                    ((ComboBox)comboSubtype).Items.Add(COffset_Language.WindowPhaseNType + " - D");
                    ((ComboBox)comboSubtype).Items.Add(COffset_Language.WindowPhaseNType + " - E");
                    return;

                // Any other tool type leaves the subtype list empty.
                default:
                    return;
            }
        }
    }
}
