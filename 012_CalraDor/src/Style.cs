/*
 * Holds one colour scheme and its button and key images as properties, paints a small preview of
 * four of those colours, and converts the whole set into a TStyle. Each instance is built in
 * StyleForm's InitializeComponent, which sets its properties for one tab page. GetStyle then reads
 * them back one by one, so both the preview and the TStyle show whatever that code assigned, null
 * bitmaps included.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalraDor
{
    /// <summary>
    /// One style on the StyleForm tabs: holds its colours and images (set by the designer) and shows a sample of them.
    /// </summary>
    public class Style : UserControl
    {
        /// <summary>0: framed 3D buttons, 1: flat, 2: flat white.</summary>
        public int StyleFlat { get; set; }
        /// <summary>
        /// Each colour is a plain auto-property, so one the designer code leaves unset stays
        /// default(Color), which is Color.Empty, and GetStyle passes that on. A new colour must be
        /// added here, in GetStyle and on TStyle, or it never reaches TStyle.
        /// </summary>
        public Color ColorActiveBack { get; set; }
        public Color ColorActiveBorder { get; set; }
        public Color ColorActiveCaption { get; set; }
        public Color ColorActiveCaptionText { get; set; }
        public Color ColorActiveForm { get; set; }
        public Color ColorActiveFormBorder { get; set; }
        public Color ColorActiveText { get; set; }
        public Color ColorAltHeaderBack { get; set; }
        public Color ColorAlternateBack { get; set; }
        public Color ColorComment { get; set; }
        public Color ColorCommentSelect { get; set; }
        public Color ColorEditBack { get; set; }
        public Color ColorEditText { get; set; }
        public Color ColorGraphBack { get; set; }
        public Color ColorGraphNorm { get; set; }
        public Color ColorGraphRapid { get; set; }
        public Color ColorGraphThread { get; set; }
        public Color ColorGraphX { get; set; }
        public Color ColorGraphY { get; set; }
        public Color ColorGraphZ { get; set; }
        public Color ColorHeaderBack { get; set; }
        public Color ColorHeaderBorder { get; set; }
        public Color ColorHeaderText { get; set; }
        public Color ColorInactiveBack { get; set; }
        public Color ColorInactiveBorder { get; set; }
        public Color ColorInactiveCaption { get; set; }
        public Color ColorInactiveCaptionText { get; set; }
        public Color ColorInactiveText { get; set; }
        /// <summary>
        /// For Brown, Blue and Gray the designer code sets these from other properties of the same
        /// style, as in ColorMenuBack = ColorActiveBack. Color is a struct, so that copies the
        /// value of the moment, and a later change to ColorActiveBack is not followed.
        /// </summary>
        public Color ColorMenuBack { get; set; }
        public Color ColorMenuBorder { get; set; }
        public Color ColorMenuFore { get; set; }
        public Color ColorMenuSelect { get; set; }
        public Color ColorSelectedBack { get; set; }
        public Color ColorSelectedText { get; set; }
        /// <summary>
        /// The side colours are derived from other properties in the same way for Brown, Blue and
        /// Gray, while SimpleFlat and SimpleWhite give them their own values.
        /// </summary>
        public Color ColorSideBack { get; set; }
        public Color ColorSideBorder { get; set; }
        public Color ColorSideButtonBack { get; set; }
        public Color ColorSideButtonFore { get; set; }
        public Color ColorSideButtonSel { get; set; }
        /// <summary>
        /// Hidden keeps the Windows Forms designer from serializing these bitmaps into generated
        /// code; InitializeComponent loads them from the form's resources by name. A bitmap may be
        /// null, as BmpCaption is for Gray, SimpleFlat and SimpleWhite.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonBack { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonBack2 { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonClose { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonDis { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonEn { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonEnDis { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonEnter { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonEnterH { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonEsc { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonForward { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonForward2 { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonOnOff { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonOnOff2 { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonOnOffDis { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpButtonSize { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap BmpCaption { get; set; }
        /// <summary>
        /// SimpleWhite loads these key images under the styleGray resource names, so those two
        /// styles take them from the same resource entries.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap KeyBackSpButton { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap KeyDownButton { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap KeyEnterButton { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap KeyLeftButton { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap KeyRightButton { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap KeyShiftButton { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap KeyShiftDpButton { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap KeyTabButton { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public Bitmap KeyUpButton { get; set; }

        /// <summary>The style as the data that Display uses.</summary>
        public TStyle GetStyle()
        {
            // A new TStyle is built on every call, so two calls never hand out the same instance.
            TStyle t = new TStyle();
            // The int is cast to TStyle.TFlatType without a check. Brown, Blue and Gray never set
            // StyleFlat and pass 0, SimpleFlat passes 1 and SimpleWhite 2; a value with no
            // matching member would still be carried through as that number.
            t.StyleFlat = (TStyle.TFlatType)StyleFlat;
            t.ColorActiveBack = ColorActiveBack;
            t.ColorActiveBorder = ColorActiveBorder;
            t.ColorActiveCaption = ColorActiveCaption;
            t.ColorActiveCaptionText = ColorActiveCaptionText;
            t.ColorActiveForm = ColorActiveForm;
            t.ColorActiveFormBorder = ColorActiveFormBorder;
            t.ColorActiveText = ColorActiveText;
            t.ColorAltHeaderBack = ColorAltHeaderBack;
            t.ColorAlternateBack = ColorAlternateBack;
            t.ColorComment = ColorComment;
            t.ColorCommentSelect = ColorCommentSelect;
            t.ColorEditBack = ColorEditBack;
            t.ColorEditText = ColorEditText;
            t.ColorGraphBack = ColorGraphBack;
            t.ColorGraphNorm = ColorGraphNorm;
            t.ColorGraphRapid = ColorGraphRapid;
            t.ColorGraphThread = ColorGraphThread;
            t.ColorGraphX = ColorGraphX;
            t.ColorGraphY = ColorGraphY;
            t.ColorGraphZ = ColorGraphZ;
            t.ColorHeaderBack = ColorHeaderBack;
            t.ColorHeaderBorder = ColorHeaderBorder;
            t.ColorHeaderText = ColorHeaderText;
            t.ColorInactiveBack = ColorInactiveBack;
            t.ColorInactiveBorder = ColorInactiveBorder;
            t.ColorInactiveCaption = ColorInactiveCaption;
            t.ColorInactiveCaptionText = ColorInactiveCaptionText;
            t.ColorInactiveText = ColorInactiveText;
            t.ColorMenuBack = ColorMenuBack;
            t.ColorMenuBorder = ColorMenuBorder;
            t.ColorMenuFore = ColorMenuFore;
            t.ColorMenuSelect = ColorMenuSelect;
            t.ColorSelectedBack = ColorSelectedBack;
            t.ColorSelectedText = ColorSelectedText;
            t.ColorSideBack = ColorSideBack;
            t.ColorSideBorder = ColorSideBorder;
            t.ColorSideButtonBack = ColorSideButtonBack;
            t.ColorSideButtonFore = ColorSideButtonFore;
            t.ColorSideButtonSel = ColorSideButtonSel;
            // Bitmaps are handed over as they are, null passed on as null; this method neither
            // loads nor disposes them.
            t.BmpButtonBack = BmpButtonBack;
            t.BmpButtonBack2 = BmpButtonBack2;
            t.BmpButtonClose = BmpButtonClose;
            t.BmpButtonDis = BmpButtonDis;
            t.BmpButtonEn = BmpButtonEn;
            t.BmpButtonEnDis = BmpButtonEnDis;
            t.BmpButtonEnter = BmpButtonEnter;
            t.BmpButtonEnterH = BmpButtonEnterH;
            t.BmpButtonEsc = BmpButtonEsc;
            t.BmpButtonForward = BmpButtonForward;
            t.BmpButtonForward2 = BmpButtonForward2;
            t.BmpButtonOnOff = BmpButtonOnOff;
            t.BmpButtonOnOff2 = BmpButtonOnOff2;
            t.BmpButtonOnOffDis = BmpButtonOnOffDis;
            t.BmpButtonSize = BmpButtonSize;
            t.BmpCaption = BmpCaption;
            t.KeyBackSpButton = KeyBackSpButton;
            t.KeyDownButton = KeyDownButton;
            t.KeyEnterButton = KeyEnterButton;
            t.KeyLeftButton = KeyLeftButton;
            t.KeyRightButton = KeyRightButton;
            t.KeyShiftButton = KeyShiftButton;
            t.KeyShiftDpButton = KeyShiftDpButton;
            t.KeyTabButton = KeyTabButton;
            t.KeyUpButton = KeyUpButton;
            // Colours are read at the moment of the call, so after a property of this Style
            // changes, GetStyle must be called again for TStyle to show it.
            return t;
        }

        /// <summary>
        /// The preview uses only four colours: a caption strip in ColorActiveCaption with the
        /// control's Text in ColorActiveCaptionText, and below it a form area in ColorActiveForm
        /// framed by ColorActiveBorder. No other property changes what is drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base call raises Paint for any subscribers first, so the sample is drawn over
            // whatever they paint.
            base.OnPaint(e);
            // The strip is inset 4 px on each side and is 20 px tall; at the designer width of 508
            // it spans x 4 to 504.
            Rectangle r = new Rectangle(4, 4, Width - 8, 20);
            // Each brush and pen is created per paint and disposed by its using block right after
            // the one call that needs it.
            using (SolidBrush b = new SolidBrush(ColorActiveCaption)) e.Graphics.FillRectangle(b, r);
            // Drawing into a layout rectangle keeps the text inside the strip, so a long Text
            // wraps or is cut off instead of spilling into the form area.
            using (SolidBrush b = new SolidBrush(ColorActiveCaptionText)) e.Graphics.DrawString(Text, Font, b, r);
            // The form area starts 4 px below the strip, at y 28, and leaves 4 px at the bottom:
            // with Height 308 it is 276 px tall and ends at y 304.
            r = new Rectangle(4, 28, Width - 8, Height - 32);
            using (SolidBrush b = new SolidBrush(ColorActiveForm)) e.Graphics.FillRectangle(b, r);
            // The frame is drawn after the fill so the fill cannot cover it.
            using (Pen p = new Pen(ColorActiveBorder)) e.Graphics.DrawRectangle(p, r);
        }
    }
}
