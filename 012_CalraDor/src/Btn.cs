using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelmeDor;
using static TelmeDor.Config;

namespace CalraDor
{
    /// <summary>
    /// Button Class for VELRETOR Touch Screen
    /// </summary>

    /// <summary>
    /// Form button class for VELRETOR HMI
    /// creates button with user text, and/or image
    /// <par></par>
    /// has automatic Text and Image center
    /// </summary>
    public class Btn : System.Windows.Forms.Control
    {
        #region Touch
        private bool bLastMouseFromTouch;
        private bool bIsTouchEvent;
        private bool bMouseFromTouch;
        /// <summary> Indicates whether mouse event was derived from touch input </summary>
        public bool MouseEventFromTouch => bMouseFromTouch;

        /// <summary>TouchDown event. For registering an event handler for generic touch input events. </summary>
        public event EventHandler<TouchEventArgs> TouchDown;
        /// <summary>TouchUp event. For registering an event handler for generic touch input events. </summary>
        public event EventHandler<TouchEventArgs> TouchUp;
        /// <summary>TouchMove event. For registering an event handler for generic touch input events. </summary>
        public event EventHandler<TouchEventArgs> TouchMove;

        private static float dpiX = 0.0f;
        private static float dpiY = 0.0f;
        private bool is_Touched = false;

        /// <summary>Pointer event. For registering an event handler for the pointer events. </summary>
        public event EventHandler<PointerEventArgs> PointerDown;
        /// <summary>Pointer event. For registering an event handler for the pointer events. </summary>
        public event EventHandler<PointerEventArgs> PointerUp;
        /// <summary>Pointer event. For registering an event handler for the pointer events. </summary>
        public event EventHandler<PointerEventArgs> PointerMove;

        private PointerEventArgs argSave = null;

        private WinCEAPI.PEN_FLAGS penInfoSave;
        #endregion

        #region Class Variables
        /// <summary>
        /// default = n/a
        /// <par></par>
        /// to draw the button frame and header
        /// </summary>
        protected Pen fBorderPen = new Pen(Color.Gray);
        /// <summary>
        /// default = button fore color
        /// <par></par>
        /// to draw the button text
        /// </summary>
        protected SolidBrush fTextBrush = new SolidBrush(Color.White);
        /// <summary>
        /// default = created in constructor
        /// <par></par>
        /// to draw the button text in the center of the button
        /// </summary>
        protected StringFormat TextAlignment = new StringFormat();
        /// <summary>
        /// default = null
        /// <par></par>
        /// </summary>
        protected Image fButtonImage = null;
        /// <summary>
        /// default = null
        /// <par></par>
        /// A bitmap which will be drawn in the center of the button when it is pressed. This should differ from the counterimage.
        /// </summary>
        protected Image fButtonSecImage = null;

        /// <summary>
        /// default = true
        /// <par></par>
        /// To stretch image size to border size (size of the button)
        /// </summary>
        protected bool fImageFit = true;
        /// <summary>
        /// default = false
        /// <par></par>
        /// </summary>
        protected bool fTransparentImage = false;

        /// <summary>
        /// default = true
        /// <par></par>
        /// when false, the text is no longer center on the button
        /// </summary>
        public bool Center = true;
        /// <summary>
        /// default = true
        /// <par></par>
        /// To change the border color to the same as the back color, or the button selected back color, if this is true.
        /// </summary>
        public bool SameBorderColor = true;
        /// <summary>
        /// default = false
        /// <par></par>
        /// When the button has border near another control with the same back color, this can be true,
        /// to change the border color to the selected back color behind the control!
        /// </summary>
        public bool SameParentColor = false;
        /// <summary>
        /// default = -1
        /// <par></par>
        /// </summary>
        public int IndexItemNr = -1;
        /// <summary>
        /// default = false
        /// <par></par>
        /// mouse button down or button held down
        /// </summary>
        protected bool down;
        /// <summary>
        /// default = false
        /// <par></par>
        /// set to true for button held down
        /// </summary>
        protected bool fStayDown = false;
        /// <summary>
        /// default = min(100,X)
        /// <par></par>
        /// X = the control width
        /// <par></par>
        /// Holds the control width, to detect a change in the onresise event.
        /// </summary>
        protected int oldWidth;
        /// <summary>
        /// default = min(100,X)
        /// <par></par>
        /// X = the control height
        /// <par></par>
        /// Holds the control height, to detect a change in the onresise event.
        /// </summary>
        protected int oldHeight;
        /// <summary>
        /// default = new Size(0,0)
        /// <par></par>
        /// sets to the fButtonImage size, for uniquely identification of this button
        /// </summary>
        protected Size fButtonSize = new Size(0, 0);
        /// <summary>
        /// default = null;
        /// <par></par>
        /// Color attribute for the main button image. Necessary for transparency, when user say that the image will be drawn transparency.
        /// </summary>
        protected System.Drawing.Imaging.ImageAttributes imageAttrB = null;
        /// <summary>
        /// default = null;
        /// <par></par>
        /// Color attribute for the help image. Necessary for transparency, in the initialization phase and when button is disabled.
        /// </summary>
        protected System.Drawing.Imaging.ImageAttributes imageAttrBhalf = null;
        /// <summary>
        /// default = null;
        /// <par></par>
        /// Color attribute for the second image. Necessary for transparency.
        /// </summary>
        protected System.Drawing.Imaging.ImageAttributes imageAttrBS = null;
        //BUTTON COLORS
        /// <summary> Default Highlight text color = SystemColors.HighlightText</summary>
        protected Color fSelectedForeColor = SystemColors.HighlightText;
        /// <summary> Default Highlight back color = SystemColors.Highlight </summary>
        protected Color fSelectedBackColor = SystemColors.Highlight;
        /// <summary> Default button border color = SystemColors.ControlLight </summary>
        protected Color fBorderColor = SystemColors.ControlLight;
        /// <summary> Default inactive button text color  = SystemColors.GrayText </summary>
        protected Color fInactiveForeColor = SystemColors.GrayText;                 // Colors when control disabled
        /// <summary> Default inactive button back color  = SystemColors.ControlLight </summary>
        protected Color fInactiveBackColor = SystemColors.ControlLight;
        /// <summary> Default inactive button border color  = SystemColors.ControlLight </summary>
        protected Color fInactiveBorderColor = SystemColors.ControlLight;

        //BUTTON FORMAT
        /// <summary> enum: button style
        /// <par></par>
        /// <par>Single: button framed with single color</par>
        /// <par>Double: button framed with line in line</par>
        /// <par>None: no frame. The older names: RoundedLowProfile and FlatBorder frame with a single line, Flat_Fixed3D and UserDraw with line in line.</par>
        /// </summary>
        public enum tBorderStyle { Single, Double, None, RoundedLowProfile = Single, FlatBorder = Single, Flat_Fixed3D = Double, UserDraw = Double }
        /// <summary> Default button border style  = Double </summary>
        protected tBorderStyle fBorderStyle = tBorderStyle.Double;
        /// <summary> Default button top/left corners style. 2 = rounded corners. 0 = non-cornered. </summary>
        protected int iCorner = 2;
        //BUTTON OPTIONS
        /// <summary> Default button border around = true </summary>
        public bool BorderAround = true;
        #endregion

        #region Constructors
        /// <summary>
        /// 10x10 pixel size button
        /// <par></par>
        /// inicialize buton colors with Display.ColorActiveText, Display.ColorActiveBack and Display.ColorActiveBorder
        /// </summary>
        public Btn()
        {
            TextAlignment.Alignment = StringAlignment.Center;
            TextAlignment.LineAlignment = StringAlignment.Center;
            InitializeComponent();

            fSelectedForeColor = Display.ColorSelectedText;
            fSelectedBackColor = Display.ColorSelectedBack;
            ForeColor = Display.ColorActiveText;
            BackColor = Display.ColorActiveBack;
            fBorderColor = Display.ColorActiveBorder;
            fInactiveForeColor = Display.ColorInactiveText;
            fInactiveBackColor = Display.ColorInactiveBack;
            fInactiveBorderColor = Display.ColorInactiveBorder;
        }
        /// <summary>
        /// same as Btn()
        /// </summary>
        /// <param name="container"></param>
        public Btn(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            TextAlignment.Alignment = StringAlignment.Center;
            TextAlignment.LineAlignment = StringAlignment.Center;
            InitializeComponent();

            fSelectedForeColor = Display.ColorSelectedText;
            fSelectedBackColor = Display.ColorSelectedBack;
            ForeColor = Display.ColorActiveText;
            BackColor = Display.ColorActiveBack;
            fBorderColor = Display.ColorActiveBorder;
            fInactiveForeColor = Display.ColorInactiveText;
            fInactiveBackColor = Display.ColorInactiveBack;
            fInactiveBorderColor = Display.ColorInactiveBorder;
        }
        /// <summary>
        /// change these properties to look like the property as Botton
        /// <par></par>
        /// call it immediately after class creating
        /// </summary>
        public void ButtonLikeProp()
        {
            fImageFit = false;
            fTransparentImage = true;
        }
        #endregion

        #region Custom Events
        /// <summary>
        /// Keeps the button drawn in its pressed state.
        ///
        /// true = pressed and held down
        /// </summary>
        public bool StayDown
        {
            get { return fStayDown; }
            set
            {
                if (fStayDown != value || down != value)
                {
                    fStayDown = value;
                    if (!value && down)
                    {
                        // If button was stay down, but now is released, and still down
                        down = false;
                    }
                    Invalidate();
                }
            }
        }
        #endregion

        #region Get/Set Feilds
        /// <summary>
        /// Image file the is drawn on the button
        /// </summary>
        public Image ButtonImage
        {
            get
            {
                return fButtonImage;
            }
            set
            {
                fButtonSize = new Size(0, 0);
                if (fButtonImage != value)
                {
                    fButtonImage = value;
                    try
                    {
                        if (value != null)
                        {
                            if (imageAttrB == null)
                                imageAttrB = new System.Drawing.Imaging.ImageAttributes();
                            if (imageAttrBhalf == null)
                                imageAttrBhalf = new System.Drawing.Imaging.ImageAttributes();
                            Bitmap bm = new Bitmap(fButtonImage);
                            Color key = bm.GetPixel(0, 0);
                            if (key.A == 0 && key.R == key.G && key.G == key.B && key.B == key.A)
                                key = Color.FromArgb(0, 1, 0, 0); // alpha = 0 full transparent
                            imageAttrB.SetColorKey(key, key);
                            key = bm.GetPixel(bm.Width / 2, 0);
                            if (key.A == 0 && key.R == key.G && key.G == key.B && key.B == key.A)
                                key = Color.FromArgb(0, 1, 0, 0);
                            imageAttrBhalf.SetColorKey(key, key);
                            bm.Dispose();
                            fButtonSize = fButtonImage.Size;
                        }
                    }
                    catch
                    {
                    }
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Image file the is drawn on the button
        /// </summary>
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
                fButtonSize = new Size(0, 0);
                if (fButtonImage != value)
                {
                    fButtonImage = value;
                    try
                    {
                        if (value != null)
                        {
                            if (imageAttrB == null)
                                imageAttrB = new System.Drawing.Imaging.ImageAttributes();
                            if (imageAttrBhalf == null)
                                imageAttrBhalf = new System.Drawing.Imaging.ImageAttributes();
                            Bitmap bm = new Bitmap(fButtonImage);
                            Color key = bm.GetPixel(0, 0);
                            if (key.A == 0 && key.R == key.G && key.G == key.B && key.B == key.A)
                                key = Color.FromArgb(0, 1, 0, 0); // alpha = 0 full transparent
                            imageAttrB.SetColorKey(key, key);
                            key = bm.GetPixel(bm.Width / 2, 0);
                            if (key.A == 0 && key.R == key.G && key.G == key.B && key.B == key.A)
                                key = Color.FromArgb(0, 1, 0, 0);
                            imageAttrBhalf.SetColorKey(key, key);
                            bm.Dispose();
                            fButtonSize = fButtonImage.Size;
                        }
                    }
                    catch
                    {
                    }
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// To display a second bitmap on the button. For example an arrow near text.
        /// When button is pressed image will be drawn on the button.
        /// </summary>
        public Image ButtonSecondImage
        {
            get { return fButtonSecImage; }
            set
            {
                if (fButtonSecImage != value)
                {
                    fButtonSecImage = value;
                    try
                    {
                        if (value != null)
                        {
                            if (imageAttrBS == null)
                                imageAttrBS = new System.Drawing.Imaging.ImageAttributes();
                            Bitmap bm = new Bitmap(fButtonSecImage);
                            Color key = bm.GetPixel(0, 0);
                            imageAttrBS.SetColorKey(key, key);
                            bm.Dispose();
                        }
                    }
                    catch
                    {
                    }
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// The second image holds two pictures side by side: the left one is drawn while the button is enabled, the right one while it is disabled.
        /// </summary>
        public bool ButtonSecondImageTwoPartForDis
        {
            get { return fSecTwoPart; }
            set { fSecTwoPart = value; Invalidate(); }
        }
        private bool fSecTwoPart;
        /// <summary>
        /// true = stretch image size to border size ( size of the button )
        /// </summary>
        public bool ButtonImageFit
        {
            get { return fImageFit; }
            set
            {
                if (fImageFit != value)
                {
                    fImageFit = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// true = Draw image on button with background color from color (0,0) pixel
        /// </summary>
        public bool TransparentImage
        {
            get { return fTransparentImage; }
            set
            {
                if (fTransparentImage != value)
                {
                    fTransparentImage = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Set default button colors: Selected Fore/Back colors, Back/Fore colors, border color,
        /// Inactive button text color
        /// </summary>
        /// <param name="SelectFore">default = SystemColors.HighlightText</param>
        /// <param name="SelectBack">default = SystemColors.Highlight</param>
        /// <param name="Fore">Text color, default = SystemColors.ActiveText</param>
        /// <param name="Back">Back color, default = SystemColors.ControlDark</param>
        /// <param name="Border">Border color, default = SystemColors.Control</param>
        /// <param name="InactiveText">default = SystemColors.GrayText</param>
        /// <param name="InactiveBack">default = SystemColors.ControlLightLight</param>
        /// <param name="InactiveBorder">default = SystemColors.ControlLight</param>
        public void SetColors(Color SelectFore, Color SelectBack, Color Fore, Color Back, Color Border, Color InactiveText, Color InactiveBack, Color InactiveBorder)
        {
            fSelectedForeColor = SelectFore;
            fSelectedBackColor = SelectBack;
            ForeColor = Fore;
            BackColor = Back;
            fBorderColor = Border;
            fInactiveForeColor = InactiveText;
            fInactiveBackColor = InactiveBack;
            fInactiveBorderColor = InactiveBorder;
            InactiveColorChanged();
            Invalidate();
        }
        /// <summary>
        /// Border color, default = SystemColors.Control
        /// </summary>
        public Color BorderColor
        {
            get { return fBorderColor; }
            set
            {
                if (fBorderColor != value)
                {
                    fBorderColor = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// default = SystemColors.HighlightText
        /// </summary>
        public Color SelectedForeColor
        {
            get { return fSelectedForeColor; }
            set
            {
                if (fSelectedForeColor != value)
                {
                    fSelectedForeColor = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// default = SystemColors.Highlight
        /// </summary>
        public Color SelectedBackColor
        {
            get { return fSelectedBackColor; }
            set
            {
                if (fSelectedBackColor != value)
                {
                    fSelectedBackColor = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// default = SystemColors.GrayText
        /// </summary>
        public Color InactiveForeColor
        {
            get { return fInactiveForeColor; }
            set
            {
                if (fInactiveForeColor != value)
                {
                    fInactiveForeColor = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// default = SystemColors.ControlLight
        /// </summary>
        public Color InactiveBackColor
        {
            get { return fInactiveBackColor; }
            set
            {
                if (fInactiveBackColor != value)
                {
                    fInactiveBackColor = value;
                    InactiveColorChanged();
                    Invalidate();
                }
            }
        }
        /// <summary>  
        /// default = SystemColors.ControlLight
        /// </summary>
        public Color InactiveBorderColor
        {
            get { return fInactiveBorderColor; }
            set
            {
                if (fInactiveBorderColor != value)
                {
                    fInactiveBorderColor = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Display framing border style rounded or square
        /// </summary>
        public bool BorderRounded
        {
            get { return iCorner != 0; }
            set
            {
                if (value && iCorner == 0 || !value && iCorner != 0)
                {
                    if (value == true)
                        iCorner = 2;
                    else
                        iCorner = 0;
                    Invalidate();
                }
            }
        }
        /// <summary> 
        /// enum: tBorderStyle.Single;tBorderStyle.Double
        /// <par></par>
        /// Single: button framed with single color
        /// <par></par>
        /// Double: button framed with line in line
        /// </summary>
        public tBorderStyle BorderStyle
        {
            get { return fBorderStyle; }
            set
            {
                if (fBorderStyle != value)
                {
                    fBorderStyle = value;
                    Invalidate();
                }
            }
        }
        #endregion

        #region Paint
        /// <summary>
        /// Inactive color changing is not implemented
        /// </summary>
        protected virtual void InactiveColorChanged()
        {
        }
        /// <summary>
        /// do nothing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// in OnPaint draws in the double buffer image, and paints over the OnPaint e
        /// </summary>
        /// <param name="e">graphicsBuffer</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap bufferBitmap = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics graphicsBuffer = Graphics.FromImage(bufferBitmap);
            if (dpiX == 0.0f)
            {
                dpiX = graphicsBuffer.DpiX;
                dpiY = graphicsBuffer.DpiY;
            }
            Draw(graphicsBuffer);
            e.Graphics.DrawImage(bufferBitmap, 0, 0);
            base.OnPaint(e);

            graphicsBuffer.Dispose();
            bufferBitmap.Dispose();
        }
        /// <summary>
        /// Draw border, text and image
        /// </summary>
        /// <param name="graphicsBuffer"></param>
        protected virtual void Draw(Graphics graphicsBuffer)
        {
            if (Enabled)
            {
                Color c = BorderColor;
                if (down || fStayDown)
                {
                    fTextBrush.Color = SelectedForeColor;
                    graphicsBuffer.Clear(SelectedBackColor);
                }
                else
                {
                    fTextBrush.Color = ForeColor;
                    graphicsBuffer.Clear(BackColor);
                }
            }
            else
            {
                graphicsBuffer.Clear(InactiveBackColor);
                Color c = InactiveBorderColor;
                fTextBrush.Color = InactiveForeColor;
            }
            if (fButtonImage != null)
                DrawImage(graphicsBuffer);
            if (fButtonSecImage != null)
                DrawImageSecond(graphicsBuffer);
            if (Text != null && Text != string.Empty)
                DrawText(graphicsBuffer);
            if (Parent != null)
                DrawFrame(graphicsBuffer, Parent.BackColor);
            else
                DrawFrame(graphicsBuffer, Color.Empty);
        }
        /// <summary>
        /// graphicsBuffer.DrawLine(fBorderPen, 0, 0, Width, 0);
        /// <par></par>
        /// graphicsBuffer.DrawLine(fBorderPen, 0, 0, 0, Height);
        /// <par></par>
        /// graphicsBuffer.DrawLine(fBorderPen, 0, Height-1, Width, Height-1);
        /// <par></par>
        /// graphicsBuffer.DrawLine(fBorderPen, Width-1, Height, Width-1, 0);
        /// </summary>
        /// <param name="graphicsBuffer"></param>
        protected virtual void DrawFrame(Graphics graphicsBuffer, Color parenBackColor)
        {
            if (fBorderStyle == tBorderStyle.None)
                return;
            fBorderPen.Width = 1;
            fBorderPen.DashStyle = DashStyle.Solid;
            if (SameBorderColor)
            {
                if (SameParentColor && !parenBackColor.Equals(Color.Empty))
                {
                    fBorderPen.Color = SelectedBackColor;
                }
                else if (down || fStayDown)
                {
                    fBorderPen.Color = SelectedBackColor;
                }
                else
                {
                    fBorderPen.Color = BackColor;
                }
            }
            else
            {
                fBorderPen.Color = fBorderColor;
            }
            if (Display.CurrentStyle.StyleFlat == 0 || BorderAround)
            {
                graphicsBuffer.DrawLine(fBorderPen, 0, 0, Width, 0);
                graphicsBuffer.DrawLine(fBorderPen, 0, 0, 0, Height);
            }
            graphicsBuffer.DrawLine(fBorderPen, 0, Height - 1, Width, Height - 1);
            graphicsBuffer.DrawLine(fBorderPen, Width - 1, Height, Width - 1, 0);
            if (Display.CurrentStyle.StyleFlat == 0)
            {
                Color bp, mbp, lbp, hbp;
                Color c = fBorderColor;
                if (!Enabled)
                    c = fInactiveBorderColor;
                if (down || fStayDown)
                {
                    bp = Color.FromArgb((int)(c.R * 5.0 / 8), (int)(c.G * 5.0 / 8), (int)(c.B * 5.0 / 8));
                    mbp = Color.FromArgb((int)(c.R * 6.0 / 8), (int)(c.G * 6.0 / 8), (int)(c.B * 6.0 / 8));
                    lbp = Color.FromArgb((int)(c.R * 7.0 / 8), (int)(c.G * 7.0 / 8), (int)(c.B * 7.0 / 8));
                    hbp = c;
                }
                else
                {
                    bp = c;
                    mbp = Color.FromArgb((int)(c.R * 7.0 / 8), (int)(c.G * 7.0 / 8), (int)(c.B * 7.0 / 8));
                    lbp = Color.FromArgb((int)(c.R * 6.0 / 8), (int)(c.G * 6.0 / 8), (int)(c.B * 6.0 / 8));
                    hbp = Color.FromArgb((int)(c.R * 5.0 / 8), (int)(c.G * 5.0 / 8), (int)(c.B * 5.0 / 8));
                }
                if (fBorderStyle == tBorderStyle.Double)
                {
                    fBorderPen.Color = lbp;
                    graphicsBuffer.DrawLine(fBorderPen, iCorner, 0, Width - 1 - iCorner, 0);
                    graphicsBuffer.DrawLine(fBorderPen, 0, iCorner, 0, Height - 1 - iCorner);
                    fBorderPen.Color = hbp;
                    graphicsBuffer.DrawLine(fBorderPen, Width - 1, iCorner, Width - 1, Height - 1 - iCorner);
                    graphicsBuffer.DrawLine(fBorderPen, iCorner, Height - 1, Width - 1 - iCorner, Height - 1);
                    fBorderPen.Color = mbp;
                    graphicsBuffer.DrawLine(fBorderPen, 1, 1, Width - 2, 1);
                    graphicsBuffer.DrawLine(fBorderPen, 1, 1, 1, Height - 2);
                    fBorderPen.Color = lbp;
                    graphicsBuffer.DrawLine(fBorderPen, Width - 2, 1, Width - 2, Height - 2);
                    graphicsBuffer.DrawLine(fBorderPen, 1, Height - 2, Width - 2, Height - 2);
                    fBorderPen.Color = bp;
                    graphicsBuffer.DrawLine(fBorderPen, 2, 2, Width - 3, 2);
                    graphicsBuffer.DrawLine(fBorderPen, 2, 2, 2, Height - 3);
                    fBorderPen.Color = mbp;
                    graphicsBuffer.DrawLine(fBorderPen, Width - 3, 2, Width - 3, Height - 3);
                    graphicsBuffer.DrawLine(fBorderPen, 3, Height - 3, Width - 3, Height - 3);
                }
                else
                {
                    fBorderPen.Color = mbp;
                    graphicsBuffer.DrawLine(fBorderPen, iCorner, 0, Width - 1 - iCorner, 0);
                    graphicsBuffer.DrawLine(fBorderPen, 0, iCorner, 0, Height - 1 - iCorner);
                    fBorderPen.Color = lbp;
                    graphicsBuffer.DrawLine(fBorderPen, Width - 1, iCorner, Width - 1, Height - 1 - iCorner);
                    graphicsBuffer.DrawLine(fBorderPen, iCorner, Height - 1, Width - 1 - iCorner, Height - 1);
                    fBorderPen.Color = bp;
                    graphicsBuffer.DrawLine(fBorderPen, 1, 1, Width - 2, 1);
                    graphicsBuffer.DrawLine(fBorderPen, 1, 1, 1, Height - 2);
                    fBorderPen.Color = mbp;
                    graphicsBuffer.DrawLine(fBorderPen, Width - 2, 1, Width - 2, Height - 2);
                    graphicsBuffer.DrawLine(fBorderPen, 1, Height - 2, Width - 2, Height - 2);
                }
            }
        }
        /// <summary>
        /// Image drawn center the button, it is stretched
        /// </summary>
        /// <param name="gr">graphicsBuffer</param>
        protected virtual void DrawImage(Graphics gr)
        {
            int ix = 0;
            Rectangle rect;

            if (Display.CurrentStyle.StyleFlat > 0)
            {
                if (down || fStayDown)
                    ix = 1;
                else
                    ix = 0;
                if (fImageFit || fButtonImage == null || fButtonImage.Width > Width)
                    rect = new Rectangle(ix, ix, Width, Height);
                else
                {
                    int l = (Width - fButtonImage.Width - ix) / 2;
                    int h = (Height - fButtonImage.Height - ix) / 2;
                    rect = new Rectangle(ix + l, ix + h, fButtonImage.Width, fButtonImage.Height);
                }
            }
            else
            {
                if (fBorderStyle == tBorderStyle.Double)
                {
                    if (down || fStayDown)
                        ix = 3;
                    else
                        ix = 2;
                    if (fImageFit || fButtonImage == null || fButtonImage.Width > Width)
                        rect = new Rectangle(ix, ix, Width - 4, Height - 4);
                    else
                    {
                        int l = (Width - fButtonImage.Width - ix) / 2;
                        int h = (Height - fButtonImage.Height - ix) / 2;
                        rect = new Rectangle(ix + l, ix + h, fButtonImage.Width, fButtonImage.Height);
                    }
                }
                else
                {
                    if (down || fStayDown)
                        ix = 2;
                    else
                        ix = 1;
                    if (fImageFit || fButtonImage == null || fButtonImage.Width > Width)
                        rect = new Rectangle(ix, ix, Width - 2, Height - 2);
                    else
                    {
                        int l = (Width - fButtonImage.Width - ix) / 2;
                        int h = (Height - fButtonImage.Height - ix) / 2;
                        rect = new Rectangle(ix + l, ix + h, fButtonImage.Width, fButtonImage.Height);
                    }
                }
            }

            if (fTransparentImage)
            {
                if (imageAttrB != null)
                {
                    gr.DrawImage(fButtonImage, rect, 0, 0, fButtonImage.Width, fButtonImage.Height, GraphicsUnit.Pixel, imageAttrB);
                }
                else
                {
                    System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
                    Bitmap bm = new Bitmap(fButtonImage);
                    Color key = bm.GetPixel(0, 0);
                    ia.SetColorKey(key, key);
                    bm.Dispose();
                    gr.DrawImage(fButtonImage, rect, 0, 0, fButtonImage.Width, fButtonImage.Height, GraphicsUnit.Pixel, ia);
                }
            }
            else
                gr.DrawImage(fButtonImage, rect, new Rectangle(0, 0, fButtonImage.Width, fButtonImage.Height), GraphicsUnit.Pixel);
        }
        /// <summary>
        /// Second image, when pressed, after first image drawed
        /// </summary>
        /// <param name="gr">graphicsBuffer</param>
        protected virtual void DrawImageSecond(Graphics gr)
        {
            int ix = 0;
            Rectangle rect;
            int sw = fSecTwoPart ? fButtonSecImage.Width / 2 : fButtonSecImage.Width;
            int sx = (fSecTwoPart && !Enabled) ? sw : 0;
            if (Display.CurrentStyle.StyleFlat > 0)
            {
                if (down || fStayDown)
                    ix = 1;
                else
                    ix = 0;
            }
            else
            {
                if (fBorderStyle == tBorderStyle.Double)
                {
                    if (down || fStayDown)
                        ix = 3;
                    else
                        ix = 2;
                }
                else
                {
                    if (down || fStayDown)
                        ix = 2;
                    else
                        ix = 1;
                }
            }
            if (Width - ix * 2 > sw && Height - ix * 2 > fButtonSecImage.Height)
            {
                rect = new Rectangle(ix + ((Width - ix * 2 - sw) / 2), ix + ((Height - ix * 2 - fButtonSecImage.Height) / 2), sw, fButtonSecImage.Height);

            }
            else
            {
                float fkw = (float)(Width - ix * 2) / sw;
                float fkh = (float)(Height - ix * 2) / fButtonSecImage.Height;
                if (fkh < fkw)
                    fkw = fkh;
                int w = Convert.ToInt32(sw * fkw);
                int h = Convert.ToInt32(fButtonSecImage.Height * fkw);
                rect = new Rectangle(ix + ((Width - ix * 2 - w) / 2), ix + ((Height - ix * 2 - h) / 2), w, h);
            }

            if (imageAttrBS != null)
            {
                gr.DrawImage(fButtonSecImage, rect, sx, 0, sw, fButtonSecImage.Height, GraphicsUnit.Pixel, imageAttrBS);
            }
            else
            {
                System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
                Bitmap bm = new Bitmap(fButtonSecImage);
                Color key = bm.GetPixel(0, 0);
                ia.SetColorKey(key, key);
                bm.Dispose();
                gr.DrawImage(fButtonSecImage, rect, sx, 0, sw, fButtonSecImage.Height, GraphicsUnit.Pixel, ia);
            }
        }
        /// <summary>
        /// if button pressed , the text center is 1;1,
        /// <par></par>
        /// otherwise 0,0
        /// </summary>
        /// <param name="gr">graphicsBuffer</param>
        protected virtual void DrawText(Graphics gr)
        {
            if (down || fStayDown)
                gr.DrawString(Text, Font, fTextBrush, new Rectangle(1, 1, Width, Height), TextAlignment);
            else
                gr.DrawString(Text, Font, fTextBrush, new Rectangle(0, 0, Width, Height), TextAlignment);
        }
        /// <summary>
        /// If width or height changed, keeps the minimum size and redraws the button
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            if (oldWidth != Width || oldHeight != Height)
            {
                if (Width < 12)
                    Width = 12;
                if (Height < 12)
                    Height = 12;
                oldWidth = Width;
                oldHeight = Height;
                base.OnResize(e);
                Invalidate();
            }
        }
        #endregion

        #region Mouse/Touch Events
        /// <summary>
        /// Double click
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
        }
        /// <summary>
        /// click
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
        /// <summary>
        /// click on mouse down .NET
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Clicks < 2)
                bLastMouseFromTouch = bMouseFromTouch;
            if (bLastMouseFromTouch != bMouseFromTouch)
            {
                Debug.Write("mouse esemény hibás Btn OnMouseDown " + bLastMouseFromTouch.ToString() + "/" + bMouseFromTouch.ToString());
            }
            else
            {
                if (!bMouseFromTouch)
                {
                    down = true;
                    if (Config.EnableButtonClick == AudioByClick.Down || Config.EnableButtonClick == AudioByClick.Both)
                    {
                        // The click event generates a beep
                        Sound bClick = new Sound(AudioFiles.ButtonClickAudio);
                        bClick.Play();
                    }
                    Invalidate();
                }
            }
            base.OnMouseDown(e);
        }
        /// <summary>
        /// click on mouse up .NET
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!bMouseFromTouch)
            {
                down = false;
                if (Config.EnableButtonClick == AudioByClick.Up || Config.EnableButtonClick == AudioByClick.Both)
                {
                    // The click event generates a beep
                    Sound bClick = new Sound(AudioFiles.ButtonClickAudio);
                    bClick.Play();
                }
                Invalidate();
            }
            bIsTouchEvent = false;
            base.OnMouseUp(e);
        }
        /// <summary>
        /// Mouse/Touch hover
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
        }
        /// <summary>
        /// Mouse/Touch capture
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
        }
        /// <summary>
        /// click on touch up
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTouchUp(TouchEventArgs e)
        {
            if (down)
            {
                down = false;
                if (Config.EnableButtonClick == AudioByClick.Up || Config.EnableButtonClick == AudioByClick.Both)
                {
                    // The click event generates a beep
                    Sound bClick = new Sound(AudioFiles.ButtonClickAudio);
                    bClick.Play();
                }
                Invalidate();
            }
        }
        /// <summary>
        /// click on touch down
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTouchDown(TouchEventArgs e)
        {
            bIsTouchEvent = true;
            if (!is_Touched && !down)
            {
                down = true;
                if (Config.EnableButtonClick == AudioByClick.Down || Config.EnableButtonClick == AudioByClick.Both)
                {
                    // The click event generates a beep
                    Sound bClick = new Sound(AudioFiles.ButtonClickAudio);
                    bClick.Play();
                }
                Invalidate();
            }
        }
        /// <summary>
        /// no actions
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTouchMove(TouchEventArgs e)
        {
        }
        /// <summary>
        /// pointer event
        /// </summary>
        /// <param name="eventData"></param>
        protected virtual void OnPointerDown(PointerEventArgs eventData)
        {
            is_Touched = true;
            if (!down)
            {
                down = true;
                if (Config.EnableButtonClick == AudioByClick.Down || Config.EnableButtonClick == AudioByClick.Both)
                {
                    // The click event generates a beep
                    Sound bClick = new Sound(AudioFiles.ButtonClickAudio);
                    bClick.Play();
                }
                Invalidate();
            }
        }
        /// <summary>
        /// pointer event
        /// </summary>
        /// <param name="eventData"></param>
        protected virtual void OnPointerUp(PointerEventArgs eventData)
        {
            is_Touched = false;
            if (!bIsTouchEvent)
                if (down)
                {
                    down = false;
                    if (Config.EnableButtonClick == AudioByClick.Up || Config.EnableButtonClick == AudioByClick.Both)
                    {
                        // The click event generates a beep
                        Sound bClick = new Sound(AudioFiles.ButtonClickAudio);
                        bClick.Play();
                    }
                    Invalidate();
                }
        }
        /// <summary>
        /// no job, pointer event
        /// </summary>
        /// <param name="eventData"></param>
        protected virtual void OnPointerMove(PointerEventArgs eventData)
        {
        }
        /// <summary>
        /// Message listener
        /// <par></par>
        /// Mouse messages WM_MOUSEMOVE (512), WM_LBUTTONDOWN (513), WM_LBUTTONUP (514), WM_RBUTTONDOWN (516),
        /// WM_RBUTTONUP (517), WM_MOUSEHOVER (673), WM_MOUSELEAVE (675): detects whether the mouse message comes from touch.
        /// <par></par>
        /// Handles WM_TOUCH (576), WM_POINTERUPDATE (581), WM_POINTERDOWN (582), WM_POINTERUP (583), WM_POINTERLEAVE (585).
        /// <par></par>
        /// Right button messages (164, 165, 516, 517) are marked as handled.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
            case 0x200: // WM_MOUSEMOVE
            case 0x201: // WM_LBUTTONDOWN
            case 0x202: // WM_LBUTTONUP
            case 0x204: // WM_RBUTTONDOWN
            case 0x205: // WM_RBUTTONUP
            case 0x2A1: // WM_MOUSEHOVER
            case 0x2A3: // WM_MOUSELEAVE
                bMouseFromTouch = false;
                if (IntPtr.Size == 8)
                {
                    if ((((IntPtr)WinCEAPI.GetMessageExtraInfo()).ToInt64() & 0xFF515700L) == 0xFF515700L)
                    {
                        bMouseFromTouch = true;
                    }
                }
                else
                {
                    if ((((IntPtr)WinCEAPI.GetMessageExtraInfo()).ToInt32() & 0xFF515700L) == 0xFF515700L)
                    {
                        bMouseFromTouch = true;
                    }
                }
                break;
            case 0x240: // WM_TOUCH
                foreach (TouchEventArgs t in DecodeMessage(m.HWnd, m.Msg, m.WParam, m.LParam, dpiX, dpiY))
                {
                    if (t.IsTouchDown)
                    {
                        bIsTouchEvent = true;
                        OnTouchDown(t);
                        if (TouchDown != null && t.IsTouchDown)
                            TouchDown(this, t);

                    }
                    if (t.IsTouchMove)
                    {
                        OnTouchMove(t);
                        if (TouchMove != null && t.IsTouchMove)
                            TouchMove(this, t);
                    }
                    if (t.IsTouchUp)
                    {
                        OnTouchUp(t);
                        if (TouchUp != null && t.IsTouchUp)
                            TouchUp(this, t);
                    }
                }
                m.Result = new System.IntPtr(1);
                return;
            case 0x249: // WM_POINTERLEAVE
                bIsTouchEvent = false;
                break;
            case 0x246: // WM_POINTERDOWN
                {
                    PointerEventArgs arg = new PointerEventArgs(m.LParam, m.WParam);
                    GetPointerPenInfo(arg.PenInfo);
                    argSave = arg;
                    OnPointerDown(arg);
                    if (PointerDown != null)
                        PointerDown(this, arg);
                }
                break;
            case 0x247: // WM_POINTERUP
                {
                    PointerEventArgs arg = new PointerEventArgs(m.LParam, m.WParam);
                    GetPointerPenInfo(arg.PenInfo);
                    OnPointerUp(arg);
                    if (PointerUp != null)
                        PointerUp(this, arg);
                }
                break;
            case 0x245: // WM_POINTERUPDATE
                {
                    PointerEventArgs arg = new PointerEventArgs(m.LParam, m.WParam);
                    GetPointerPenInfo(arg.PenInfo);
                    OnPointerMove(arg);
                    if (argSave != null && !argSave.Location.Equals(arg.Location))
                    {
                        argSave = arg;
                        if (PointerMove != null)
                            PointerMove(this, arg);
                    }
                }
                break;
            }
            // WM_NCRBUTTONDOWN, WM_NCRBUTTONUP, WM_RBUTTONDOWN, WM_RBUTTONUP
            if (m.Msg == 0xA4 || m.Msg == 0xA5 || m.Msg == 0x204 || m.Msg == 0x205)
            {
                m.Result = (System.IntPtr)1;
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Helps to find out problem in pen/stylus
        /// </summary>
        /// <param name="penInfo"></param>
        private void GetPointerPenInfo(WinCEAPI.POINTER_PEN_INFO penInfo)
        {
            if (Debug.DebugTouch)
            {
                bool f, fo, re, reo, inv, invo;
                if (penInfoSave != penInfo.PenFlags)
                {
                    f = (penInfo.PenFlags & WinCEAPI.PEN_FLAGS.BARREL) == WinCEAPI.PEN_FLAGS.BARREL;
                    fo = (penInfoSave & WinCEAPI.PEN_FLAGS.BARREL) == WinCEAPI.PEN_FLAGS.BARREL;
                    re = (penInfo.PenFlags & WinCEAPI.PEN_FLAGS.ERASER) == WinCEAPI.PEN_FLAGS.ERASER;
                    reo = (penInfoSave & WinCEAPI.PEN_FLAGS.ERASER) == WinCEAPI.PEN_FLAGS.ERASER;
                    inv = (penInfo.PenFlags & WinCEAPI.PEN_FLAGS.INVERTED) == WinCEAPI.PEN_FLAGS.INVERTED;
                    invo = (penInfoSave & WinCEAPI.PEN_FLAGS.INVERTED) == WinCEAPI.PEN_FLAGS.INVERTED;
                    Debug.Write("Stylus változás van! " + f.ToString() + "/" + fo.ToString() +
                        "Eraser: " + re.ToString() + "/" + reo.ToString() + "Inverted: " + inv.ToString() + "/" + invo.ToString() + " " + penInfo.PointerInfo.ButtonChangeType);
                    if (f)
                        Debug.Write("Stylus oldalsó gomb (barrel button) megnyomva!");
                    else if (fo)
                        Debug.Write("Stylus barrel button felengedve!");
                    if (re)
                        Debug.Write("Stylus radír gomb megnyomva (Eraser)!");
                    else if (reo)
                        Debug.Write("Stylus Eraser button felengedve!");
                    if (inv)
                        Debug.Write("Stylus fejjel lefelé van (inverted)!");
                    else if (invo)
                        Debug.Write("Stylus inverted button felengedve!");
                }
                penInfoSave = penInfo.PenFlags;
            }
        }
        /// <summary>
        /// Deocde Windows message, produces touchEvenArgs for main form
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="dpiX"></param>
        /// <param name="dpiY"></param>
        /// <returns>enumerator</returns>
        private IEnumerable<TouchEventArgs> DecodeMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, float dpiX, float dpiY)
        {
            uint cInputs = (uint)WinCEAPI.LOWORD(wParam);
            WinCEAPI.TOUCHINPUT[] oInputs = new WinCEAPI.TOUCHINPUT[cInputs];
            try
            {
                if (!WinCEAPI.GetTouchInputInfo(lParam, cInputs, ref oInputs))
                {
                    throw new Exception("Error calling GetTouchInputInfo API");
                }
                Control col = this;
                for (int i = 0; i < (uint)cInputs; i++)
                {
                    TouchEventArgs e = new TouchEventArgs(col, dpiX, dpiY, ref oInputs[i]);
                    yield return e;
                }
                col = null;
            }
            finally
            {
                WinCEAPI.CloseTouchInputHandle(lParam);
            }
        }
        #endregion

        #region System
        /// <summary>
        /// Creates system events: Touch for ten touchscreen. PenInfo colections...
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            try
            {
                if (WinCEAPI.NoCallErrorRTW)
                {
                    if (!WinCEAPI.RegisterTouchWindow(Handle, 0))
                    {
                        Debug.Write("RegisterTouchWindow error: Btn");
                    }
                }
            }
            catch
            {
                WinCEAPI.SetCallErrorRTW();
            }
        }
        /// <summary>
        /// Dispose system variables
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                if (WinCEAPI.NoCallErrorRTW)
                    WinCEAPI.UnregisterTouchWindow(Handle);
            }
            catch { }
            if (RecreatingHandle)
            {
                base.OnHandleDestroyed(e);
                return;
            }
            if (fBorderPen != null)
            {
                fBorderPen.Dispose();
            }
            fBorderPen = null;
            if (fTextBrush != null)
            {
                fTextBrush.Dispose();
            }
            fTextBrush = null;
            if (fButtonImage != null)
                fButtonImage = null;
            if (fButtonSecImage != null)
                fButtonSecImage = null;
            TextAlignment = null;
            imageAttrBS = null;
            imageAttrB = null;
            imageAttrBhalf = null;
            base.OnHandleDestroyed(e);
        }
        #endregion

        #region Changing Events
        /// <summary>
        /// On text changes invalidate
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }
        /// <summary>
        /// on enable changes invalidate
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion

    }
}
