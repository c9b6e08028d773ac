/*
 * Holds one display style as plain public fields: a flat-button kind, colours for forms, captions,
 * menus, headers, edits, graphs and side buttons, and the button and key bitmaps, with no logic of
 * its own.
 */
using System.Drawing;

namespace CalraDor
{
    /// <summary>
    /// The colours and button images of one display style (Brown, Blue, Gray, SimpleFlat, SimpleWhite).
    /// </summary>
    public class TStyle
    {
        /// <summary>0: framed 3D buttons; above it the flat styles.</summary>
        public enum TFlatType { Office, Light, Flat }

        /// <summary>
        /// An unassigned field starts as Office, the enum's zero value.
        /// </summary>
        public TFlatType StyleFlat;
        /// <summary>
        /// Colour fields left unassigned stay Color.Empty, the default of the struct.
        /// </summary>
        public Color ColorActiveBack, ColorActiveBorder, ColorActiveCaption, ColorActiveCaptionText, ColorActiveForm, ColorActiveFormBorder, ColorActiveText, ColorAltHeaderBack, ColorAlternateBack, ColorComment, ColorCommentSelect, ColorEditBack, ColorEditText, ColorGraphBack, ColorGraphNorm, ColorGraphRapid, ColorGraphThread, ColorGraphX, ColorGraphY, ColorGraphZ, ColorHeaderBack, ColorHeaderBorder, ColorHeaderText, ColorInactiveBack, ColorInactiveBorder, ColorInactiveCaption, ColorInactiveCaptionText, ColorInactiveText, ColorMenuBack, ColorMenuBorder, ColorMenuFore, ColorMenuSelect, ColorSelectedBack, ColorSelectedText, ColorSideBack, ColorSideBorder, ColorSideButtonBack, ColorSideButtonFore, ColorSideButtonSel;
        /// <summary>
        /// Bitmap fields are references and stay null until assigned.
        /// </summary>
        public Bitmap BmpButtonBack, BmpButtonBack2, BmpButtonClose, BmpButtonDis, BmpButtonEn, BmpButtonEnDis, BmpButtonEnter, BmpButtonEnterH, BmpButtonEsc, BmpButtonForward, BmpButtonForward2, BmpButtonOnOff, BmpButtonOnOff2, BmpButtonOnOffDis, BmpButtonSize, BmpCaption, KeyBackSpButton, KeyDownButton, KeyEnterButton, KeyLeftButton, KeyRightButton, KeyShiftButton, KeyShiftDpButton, KeyTabButton, KeyUpButton;
    }
}
