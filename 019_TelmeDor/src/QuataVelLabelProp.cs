/*
 * Helps work with QuataVelLabel instances. SetTempFont swaps a label's font and disposes the
 * replaced one. CopyQuataVelLabelProp builds a new label carrying the original's display settings.
 * A copy starts out holding the same Font object as its source, which is the kind of shared font
 * SetTempFont is told not to dispose.
 */
using System.Drawing;

namespace TelmeDor
{
    public class QuataVelLabelProp
    {
        /// <summary>
        /// Gives a fit-measuring label a new font and disposes the one it replaced, unless that is the
        /// shared font the label started with (the parent's or the default font).
        /// </summary>
        public static void SetTempFont(QuataVelLabel label, Font font, Font sharedFont)
        {
            Font old = label.Font;
            label.Font = font;
            // The check against the new font keeps a reassignment of the same Font from disposing
            // the font now in use.
            if (old != sharedFont && old != label.Font) old.Dispose();
        }

        public static QuataVelLabel CopyQuataVelLabelProp(QuataVelLabel OriginalPosLabel)
        {
            QuataVelLabel QuataVelLabelReturn = new QuataVelLabel();

            // The copy starts at 2 by 2 pixels; size and location are not taken from the original.
            QuataVelLabelReturn.Size = new Size(2, 2);
            QuataVelLabelReturn.EnabledGraph = OriginalPosLabel.EnabledGraph;
            // Shares the original's Font reference rather than creating a new one, so disposing it
            // through the copy also affects the original.
            QuataVelLabelReturn.Font = OriginalPosLabel.Font;
            QuataVelLabelReturn.LengthAxisName = OriginalPosLabel.LengthAxisName;
            QuataVelLabelReturn.LengthChannel = OriginalPosLabel.LengthChannel;
            QuataVelLabelReturn.LengthFrac = OriginalPosLabel.LengthFrac;
            QuataVelLabelReturn.LengthReal = OriginalPosLabel.LengthReal;
            QuataVelLabelReturn.PropertyAny = OriginalPosLabel.PropertyAny;
            QuataVelLabelReturn.PropertyBraked = OriginalPosLabel.PropertyBraked;
            QuataVelLabelReturn.PropertyNoloop = OriginalPosLabel.PropertyNoloop;
            QuataVelLabelReturn.PropertyRefOK = OriginalPosLabel.PropertyRefOK;
            QuataVelLabelReturn.SignEnabled = OriginalPosLabel.SignEnabled;
            QuataVelLabelReturn.TextAxis = OriginalPosLabel.TextAxis;
            QuataVelLabelReturn.TextChannel = OriginalPosLabel.TextChannel;
            QuataVelLabelReturn.TextUnit = OriginalPosLabel.TextUnit;
            QuataVelLabelReturn.Value = OriginalPosLabel.Value;
            QuataVelLabelReturn.WidthFullAxisName = OriginalPosLabel.WidthFullAxisName;
            QuataVelLabelReturn.PropertyDiam = OriginalPosLabel.PropertyDiam;
            QuataVelLabelReturn.VisibleDiam = OriginalPosLabel.VisibleDiam;

            return QuataVelLabelReturn;
        }
    }
}
