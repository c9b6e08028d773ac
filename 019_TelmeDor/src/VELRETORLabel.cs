/*
 * Paints text, optional icons, an inline image and a bevelled frame on a Windows Forms control,
 * with optional marquee scrolling, ellipsis trimming, word wrapping and a vertical scroll bar.
 * Property setters and public methods change state and call InvalidateAll. When DoubleBuffered is
 * off, InvalidateAll renders into a private bitmap that OnPaint copies to the screen; when it is
 * on, OnPaint draws directly through DrawIcons, DrawText and the frame methods. A timer, mouse
 * drags and MultiTouchMove all move the shared horizontal offset shiftx between 0 and -shiftMax.
 * DrawText computes shiftMax on the first paint after the text changes.
 */
using static TelmeDor.CMath;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace TelmeDor
{    
    /// <summary>
    /// Draws everything itself: icons first, then text, then the frame, so the frame stays on top
    /// of any text that overflows the edges.
    /// </summary>
    public class VELRETORLabel : Control
    {
        /// <summary>
        /// Middle (3) has the same bits as End and Start together. DrawText compares with == only
        /// against Start and Middle, so every other non-None value, including End, Path, Word and
        /// combinations, trims at the end.
        /// </summary>
        [Flags]
        public enum EllipsisFormat
        {
            None = 0,
            End = 1,
            Start = 2,
            Middle = 3,
            Path = 4,
            Word = 8
        }

        /// <summary>
        /// Frame styles drawn by OnPaint and InvalidateAll. Fixed3D and FixedSingle share values
        /// with Lowered and Single, so the switches treat them exactly like those two.
        /// </summary>
        public enum tBorderStyle
        {
            None = 0,
            Single = 1,
            Raised = 2,
            Lowered = 3,
            RaisedSingle = 4,
            LoweredSingle = 5,
            /// <summary>The sunken (three-dimensional) border: the lowered one.</summary>
            Fixed3D = Lowered,
            /// <summary>The single-line border.</summary>
            FixedSingle = Single,
        }

        /// <summary>
        /// The value is row * 3 + column, for example BottomCenter = 2 * 3 + 1 = 7. Right and MC
        /// share values with MiddleRight and MiddleCenter and take those switch branches.
        /// </summary>
        public enum tTextAlign
        {
            TopLeft = 0,
            TopCenter = 1,
            TopRight = 2,
            MiddleLeft = 3,
            MiddleCenter = 4,
            MiddleRight = 5,
            BottomLeft = 6,
            BottomCenter = 7,
            BottomRight = 8,
            /// <summary>Right aligned, in the middle.</summary>
            Right = MiddleRight,
            /// <summary>Centered, in the middle.</summary>
            MC = MiddleCenter,
        }

        /// <summary>
        /// Static, so it applies to every instance at once. When false, DrawIcons writes the icons'
        /// Text entries into the label text instead of drawing bitmaps.
        /// </summary>
        public static bool ShowIcon = true;

        /// <summary>
        /// bSpeed marks a fast swipe. movex and movey are the horizontal and vertical distances the
        /// gesture covered.
        /// </summary>
        public delegate void EventMoveGestureDelegate(object sender, bool bSpeed, int movex, int movey);

        /// <summary>
        /// Pixels held back from the right edge when DrawText computes how far the marquee must
        /// scroll.
        /// </summary>
        public int MarqueeRightOffset;

        /// <summary>
        /// Set once a touch move of type 2 arrives. Passed as bSpeed when the gesture ends.
        /// </summary>
        private bool bspeed;

        private bool bWrap;

        private bool bTextMarquee;

        /// <summary>
        /// Set while a mouse or touch drag is running, so TimMarquee_Tick leaves shiftx alone.
        /// </summary>
        private bool bTextMarqueeStop;

        private Timer timMarquee;

        /// <summary>
        /// Where the drag started. Every drag offset is measured from this point.
        /// </summary>
        private Point pointClick;

        /// <summary>
        /// The last mouse position seen during a drag, used to tell whether the pointer keeps
        /// moving right.
        /// </summary>
        private Point pointAct;

        private bool clickLeft;

        /// <summary>
        /// Stays true only while each mouse move of the drag goes strictly to the right; a single
        /// step left clears it until the next mouse down.
        /// </summary>
        private bool bmouseoneway;

        /// <summary>
        /// Written on mouse down in DateTime ticks. Nothing in this class reads it.
        /// </summary>
        private long clicktime;

        /// <summary>
        /// Horizontal marquee offset in pixels. It is added only to left-aligned text and normally
        /// lies between -shiftMax and 0.
        /// </summary>
        private int shiftx;

        /// <summary>
        /// How many pixels the widest line overflows the visible width. Zero means no marquee
        /// motion.
        /// </summary>
        private int shiftMax;

        /// <summary>
        /// Counts timer ticks spent paused at either end of the marquee run.
        /// </summary>
        private int shiftDelay;

        /// <summary>
        /// Running totals of touch movement since the last touch start, reported with the gesture
        /// event.
        /// </summary>
        private int allx;

        private int ally;

        /// <summary>
        /// Cached text length. Marquee dragging reacts only when it is above zero.
        /// </summary>
        private int lengthText;

        /// <summary>
        /// Source size of the first icon bitmap, used as the source rectangle for every icon. A
        /// Width of 0 means it has not been read yet.
        /// </summary>
        private Size sizeIcons;

        private Rectangle destRect;

        /// <summary>
        /// For each text line, how many extra rows word wrapping added. It grows to match the line
        /// count but never shrinks.
        /// </summary>
        private List<int> wrapOffsetList = new List<int>
        {
            0
        };

        /// <summary>
        /// Bit mask choosing which icons of TextIconList are shown. Bit i belongs to entry i.
        /// </summary>
        private IntBits drawBits = default(IntBits);

        public List<TextIconStruct> TextIconList;

        /// <summary>
        /// Makes the next DrawText pass recompute shiftMax and restart the marquee timer. Text
        /// changes set it again.
        /// </summary>
        private bool bTextFirstPainting = true;

        /// <summary>
        /// Horizontal text correction derived from the font size: -0.25 * size, rounded, and 0 on
        /// the CE platform.
        /// </summary>
        private int offsCorr;

        /// <summary>
        /// True between handle creation and final handle destruction.
        /// </summary>
        private bool bCreate;

        /// <summary>
        /// Width given to the vertical scroll bar when DrawText creates it.
        /// </summary>
        private readonly int scrollsize = Config.SizeScroll;

        private bool bScrollEnable;

        private VScrollBar vscrollBar;

        /// <summary>
        /// Height of one text line, measured from "..." in the current font. It drives scroll
        /// positions, wrapped rows and GetMouseLineNr.
        /// </summary>
        private int lineHeight;

        /// <summary>
        /// Y position of the last mouse down, the input to GetMouseLineNr.
        /// </summary>
        private int eY;

        /// <summary>
        /// Off-screen image used only when DoubleBuffered is off. It always exists for its
        /// Graphics, because the Font setter and the constructor measure text through it.
        /// </summary>
        private Bitmap bitmapBuffer;

        private Graphics graphicsBuffer;

        /// <summary>
        /// Colour key shared by all icons, taken from the first icon's top-left pixel.
        /// </summary>
        private ImageAttributes imageAttr = new ImageAttributes();

        private bool multiLine;

        private int oldWidth;

        private int oldHeight;

        /// <summary>
        /// Pixel width of "..." in the current font. It is reserved when lines are trimmed with an
        /// ellipsis.
        /// </summary>
        private int trimWidthPoint;

        private tBorderStyle fBorderStyle = tBorderStyle.None;

        private Pen fBorderPen = new Pen(SystemColors.GrayText);

        private SolidBrush fTextBrush = new SolidBrush(SystemColors.GrayText);

        private Color fBorderColor = SystemColors.GrayText;

        /// <summary>
        /// True only when AutoEllipsis is None. False switches off marquee shifting, wrapping and
        /// the inline image.
        /// </summary>
        private bool visibleAllText = true;

        private tTextAlign fTextAlign = tTextAlign.MiddleCenter;

        /// <summary>
        /// Colour key for TextImage, taken from its top-left pixel.
        /// </summary>
        private ImageAttributes imageAttr2;

        private Image imText;

        /// <summary>
        /// Number of leading characters drawn before TextImage. -1 disables the image; 0 puts the
        /// image first.
        /// </summary>
        public int TextCharNrBeforeImage = -1;

        /// <summary>
        /// Icon slots per row. Icon width is the inner width divided by this, even when fewer icons
        /// are visible.
        /// </summary>
        private byte IconsProRow = 4;

        private EventMoveGestureDelegate moveGestureHandler;

        private EllipsisFormat fEllipsisFormat = EllipsisFormat.None;

        private IContainer components;

        public int IndexItemNr = -1;

        /// <summary>
        /// Turning it on creates a 20 ms timer that stays disabled until DrawText finds that the
        /// text overflows. Turning it off disposes the timer.
        /// </summary>
        public bool TextMarquee
        {
            get
            {
                return bTextMarquee;
            }
            set
            {
                if (bTextMarquee != value)
                {
                    bTextMarquee = value;
                    if (value)
                    {
                        timMarquee = new Timer();
                        timMarquee.Interval = 20;
                        // Forces DrawText to measure the overflow again, because shiftMax may be
                        // stale.
                        timMarquee.Tick += TimMarquee_Tick;
                        bTextFirstPainting = true;
                        InvalidateAll();
                    }
                    else if (timMarquee != null)
                    {
                        timMarquee.Enabled = false;
                        timMarquee.Tick -= TimMarquee_Tick;
                        timMarquee.Dispose();
                        timMarquee = null;
                    }
                }
            }
        }

        /// <summary>
        /// Does not repaint. The change shows on the next paint.
        /// </summary>
        public bool EnableWrapText
        {
            get
            {
                return bWrap;
            }
            set
            {
                bWrap = value;
            }
        }

        /// <summary>
        /// Changing the image picks a transparency key: the top-left pixel, unless that pixel is
        /// fully transparent. The value must be a Bitmap, because of the cast. Nothing is repainted
        /// here.
        /// </summary>
        public Image TextImage
        {
            get
            {
                return imText;
            }
            set
            {
                if ((imText == null && value != null) || (imText != null && !imText.Equals(value)))
                {
                    imText = value;
                    if (imageAttr2 == null)
                    {
                        imageAttr2 = new ImageAttributes();
                    }
                    if (value == null)
                    {
                        imageAttr2.ClearColorKey();
                    }
                    else
                    {
                        Color pixel = ((Bitmap)imText).GetPixel(0, 0);
                        if (pixel.A == 0)
                        {
                            imageAttr2.ClearColorKey();
                        }
                        else
                        {
                            imageAttr2.SetColorKey(pixel, pixel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows AutoEllipsis only. The setter keeps nothing.
        /// </summary>
        public bool VisibleAllText
        {
            get
            {
                return visibleAllText;
            }
            set
            {
            }
        }

        public bool ScrollEnable
        {
            get
            {
                return bScrollEnable;
            }
            set
            {
                if (bScrollEnable != value)
                {
                    bScrollEnable = value;
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// When on, Text is split at each '\n' into separate lines. When off, CR and LF are drawn
        /// as box characters on one line.
        /// </summary>
        public bool MultiLine
        {
            get
            {
                return multiLine;
            }
            set
            {
                if (multiLine != value)
                {
                    multiLine = value;
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Any real change resets the marquee. shiftMax and shiftx go to 0, the timer stops, and
        /// the next paint measures the new text and starts the timer again if it overflows.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (value == null || base.Text.Length != value.Length || base.Text != value)
                {
                    base.Text = value;
                    shiftMax = 0;
                    if (value != null)
                    {
                        lengthText = value.Length;
                    }
                    else
                    {
                        lengthText = 0;
                    }
                    bTextFirstPainting = true;
                    if (timMarquee != null)
                    {
                        timMarquee.Enabled = false;
                    }
                    shiftx = 0;
                    InvalidateAll();
                }
            }
        }

        public tTextAlign TextAlign
        {
            get
            {
                return fTextAlign;
            }
            set
            {
                if (fTextAlign != value)
                {
                    fTextAlign = value;
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Only None keeps the full text. Any other value makes DrawText trim overflowing lines and
        /// clears visibleAllText. No repaint is triggered.
        /// </summary>
        public EllipsisFormat AutoEllipsis
        {
            get
            {
                return fEllipsisFormat;
            }
            set
            {
                fEllipsisFormat = value;
                visibleAllText = fEllipsisFormat == EllipsisFormat.None;
            }
        }

        public tBorderStyle BorderStyle
        {
            get
            {
                return fBorderStyle;
            }
            set
            {
                if (fBorderStyle != value)
                {
                    fBorderStyle = value;
                    InvalidateAll();
                }
            }
        }

        public Color BorderColor
        {
            get
            {
                return fBorderColor;
            }
            set
            {
                if (fBorderColor != value)
                {
                    fBorderColor = value;
                    InvalidateAll();
                }
            }
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                if (base.ForeColor != value)
                {
                    base.ForeColor = value;
                    InvalidateAll();
                }
            }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                if (base.BackColor != value)
                {
                    base.BackColor = value;
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Writes the fields and base properties directly, so changing all three colours repaints
        /// at most once instead of three times.
        /// </summary>
        public void SetColors(Color back, Color fore, Color border)
        {
            bool changed = !fBorderColor.Equals(border);
            if (!changed)
            {
                changed = !base.BackColor.Equals(back);
            }
            if (!changed)
            {
                changed = !base.ForeColor.Equals(fore);
            }
            fBorderColor = border;
            base.BackColor = back;
            base.ForeColor = fore;
            if (changed)
            {
                InvalidateAll();
            }
        }

        /// <summary>
        /// Zero-based text line under the last mouse down, counting lines scrolled past. Example:
        /// lineHeight 15, eY 40 and scroll value 5 give 40 / 15 + 5 = 7. It is -1 unless MultiLine
        /// is on.
        /// </summary>
        public int GetMouseLineNr
        {
            get
            {
                int result = -1;
                if (multiLine && lineHeight > 0)
                {
                    if (bScrollEnable && vscrollBar != null)
                    {
                        result = eY / lineHeight + vscrollBar.Value;
                    }
                    else
                    {
                        result = eY / lineHeight;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Fires at the end of a marquee drag, from OnMouseUp, or at the end of a touch gesture,
        /// from MultiTouchMove with type 255.
        /// </summary>
        public event EventMoveGestureDelegate EventMoveGesture
        {
            add
            {
                moveGestureHandler = (EventMoveGestureDelegate)Delegate.Combine(moveGestureHandler, value);
            }
            remove
            {
                moveGestureHandler = (EventMoveGestureDelegate)Delegate.Remove(moveGestureHandler, value);
            }
        }

        /// <summary>
        /// On the CE platform it reapplies only a font with a different name, size or style.
        /// Elsewhere every assignment re-measures trimWidthPoint, lineHeight and offsCorr through
        /// graphicsBuffer, which therefore must exist.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
                {
                    base.Font = value;
                    SizeF textSize = graphicsBuffer.MeasureString("...", Font);
                    trimWidthPoint = (int)textSize.Width;
                    lineHeight = (int)textSize.Height;
                    if (Config.GetPlatformCE)
                    {
                        offsCorr = 0;
                    }
                    else
                    {
                        // Convert.ToInt32 rounds half to even. Size 12 gives -3, and size 10 gives
                        // -2.5, which rounds to -2.
                        offsCorr = Convert.ToInt32(-0.25f * base.Font.Size);
                    }
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// The drawing buffer is created before anything else so the measurements below have a
        /// Graphics to use. Setting BorderColor at the end goes through its setter and repaints.
        /// </summary>
        public VELRETORLabel()
        {
            DoubleBuffered = Config.DoubleBuffered;
            if (Height < 6)
            {
                Height = 6;
            }
            if (Width < 6)
            {
                Width = 6;
            }
            // With double buffering the bitmap serves only for measuring text. Otherwise it is the
            // paint buffer, and OnResize replaces it at full size.
            if (DoubleBuffered)
            {
                bitmapBuffer = new Bitmap(1, 1);
            }
            else
            {
                bitmapBuffer = new Bitmap(10, 10);
            }
            graphicsBuffer = Graphics.FromImage(bitmapBuffer);
            InitializeComponent();
            if (Config.GetPlatformCE)
            {
                offsCorr = 0;
            }
            else
            {
                offsCorr = Convert.ToInt32(-0.25f * base.Font.Size);
            }
            SizeF textSize = graphicsBuffer.MeasureString("...", Font);
            trimWidthPoint = (int)textSize.Width;
            lineHeight = (int)textSize.Height;
            BorderColor = SystemColors.ControlDarkDark;
        }

        /// <summary>
        /// Moves the text one pixel left per tick. It pauses 1000 / 20 = 50 ticks (about one
        /// second) at the start and at the full overflow, then jumps back to 0. Example with
        /// shiftMax 3: 0 waits, then -1, -2, -3, waits, then 0.
        /// </summary>
        private void TimMarquee_Tick(object sender, EventArgs e)
        {
            if (!bTextMarqueeStop)
            {
                int oldShift = shiftx;
                // A drag to the right can leave shiftx positive, so it is pulled back to the
                // start.
                if (shiftx > 0)
                {
                    shiftx = 0;
                }
                // Nothing overflows, so the timer stops. This tick still runs to the end.
                if (shiftMax < 1)
                {
                    timMarquee.Enabled = false;
                }
                if (shiftx == -shiftMax)
                {
                    shiftDelay++;
                    if (shiftDelay > 1000 / timMarquee.Interval)
                    {
                        shiftx = 0;
                        shiftDelay = 0;
                    }
                }
                else if (shiftx == 0)
                {
                    // shiftDelay is not reset when motion starts. The next tick, in the else
                    // branch, resets it.
                    shiftDelay++;
                    if (shiftDelay > 1000 / timMarquee.Interval)
                    {
                        shiftx--;
                    }
                }
                else
                {
                    shiftx--;
                    shiftDelay = 0;
                }
                if (Math.Abs(shiftx) > shiftMax)
                {
                    shiftx = -shiftMax;
                }
                if (oldShift != shiftx)
                {
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Creates the list, or empties it when clear is true. sizeIcons is always reset, so the
        /// next DrawIcons reads the size and colour key from icon 0 again.
        /// </summary>
        public void TextIconListInit(bool clear = true)
        {
            if (TextIconList == null)
            {
                TextIconList = new List<TextIconStruct>();
            }
            else if (clear)
            {
                TextIconList.Clear();
            }
            sizeIcons = default(Size);
        }

        /// <summary>
        /// Updates the visible icons and the text together with one repaint. A text change resets
        /// the marquee the same way the Text setter does.
        /// </summary>
        public void VisibleIconsText(IntBits visibleBits, string settext)
        {
            if (visibleBits.IntNumber != drawBits.IntNumber || settext != base.Text)
            {
                drawBits = visibleBits;
                if (settext != base.Text)
                {
                    base.Text = settext;
                    shiftMax = 0;
                    if (settext != null)
                    {
                        lengthText = settext.Length;
                    }
                    else
                    {
                        lengthText = 0;
                    }
                    bTextFirstPainting = true;
                    if (timMarquee != null)
                    {
                        timMarquee.Enabled = false;
                    }
                    shiftx = 0;
                }
                InvalidateAll();
            }
        }

        /// <summary>
        /// Repaints only when the mask actually changes.
        /// </summary>
        public void VisibleIcons(IntBits visibleBits)
        {
            if (visibleBits.IntNumber != drawBits.IntNumber)
            {
                drawBits = visibleBits;
                InvalidateAll();
            }
        }

        public IntBits GetVisibleIcons
        {
            get
            {
                return drawBits;
            }
        }

        /// <summary>
        /// One-pixel outline along all four edges in BorderColor.
        /// </summary>
        protected virtual void DrawSFrame(Graphics gr)
        {
            if (gr != null)
            {
                fBorderPen.Color = fBorderColor;
                fBorderPen.Width = 1f;
                gr.DrawLine(fBorderPen, 0, 0, Width - 1, 0);
                gr.DrawLine(fBorderPen, 0, 0, 0, Height - 1);
                gr.DrawLine(fBorderPen, Width - 1, 0, Width - 1, Height - 1);
                gr.DrawLine(fBorderPen, 0, Height - 1, Width - 1, Height - 1);
            }
        }

        /// <summary>
        /// Three one-pixel rings. The outer uses c3 top-left and c4 bottom-right, the middle c2 and
        /// c3, the inner c1 and c2. Lighter top-left colours look raised; darker ones look lowered.
        /// </summary>
        protected virtual void DrawFrame(Graphics gr, Color c1, Color c2, Color c3, Color c4)
        {
            if (gr != null)
            {
                fBorderPen.Color = c3;
                gr.DrawLine(fBorderPen, 0, 0, Width - 1, 0);
                gr.DrawLine(fBorderPen, 0, 0, 0, Height - 1);
                fBorderPen.Color = c4;
                gr.DrawLine(fBorderPen, Width - 1, 0, Width - 1, Height - 1);
                gr.DrawLine(fBorderPen, 0, Height - 1, Width - 1, Height - 1);
                fBorderPen.Color = c2;
                gr.DrawLine(fBorderPen, 1, 1, Width - 2, 1);
                gr.DrawLine(fBorderPen, 1, 1, 1, Height - 2);
                fBorderPen.Color = c3;
                gr.DrawLine(fBorderPen, Width - 2, 1, Width - 2, Height - 2);
                gr.DrawLine(fBorderPen, 1, Height - 2, Width - 2, Height - 2);
                fBorderPen.Color = c1;
                gr.DrawLine(fBorderPen, 2, 2, Width - 2, 2);
                gr.DrawLine(fBorderPen, 2, 2, 2, Height - 2);
                fBorderPen.Color = c2;
                gr.DrawLine(fBorderPen, Width - 3, 2, Width - 3, Height - 3);
                gr.DrawLine(fBorderPen, 3, Height - 3, Width - 3, Height - 3);
            }
        }

        /// <summary>
        /// Two rings: the outer uses c2 top-left and c3 bottom-right, the inner c1 and c2.
        /// </summary>
        protected virtual void Draw2Frame(Graphics gr, Color c1, Color c2, Color c3)
        {
            if (gr != null)
            {
                fBorderPen.Color = c2;
                gr.DrawLine(fBorderPen, 0, 0, Width - 1, 0);
                gr.DrawLine(fBorderPen, 0, 0, 0, Height - 1);
                fBorderPen.Color = c3;
                gr.DrawLine(fBorderPen, Width - 1, 0, Width - 1, Height - 1);
                gr.DrawLine(fBorderPen, 0, Height - 1, Width - 1, Height - 1);
                fBorderPen.Color = c1;
                gr.DrawLine(fBorderPen, 1, 1, Width - 2, 1);
                gr.DrawLine(fBorderPen, 1, 1, 1, Height - 2);
                fBorderPen.Color = c2;
                gr.DrawLine(fBorderPen, Width - 2, 1, Width - 2, Height - 2);
                gr.DrawLine(fBorderPen, 1, Height - 2, Width - 2, Height - 2);
            }
        }

        /// <summary>
        /// Lays the visible icons out in one centred row of square cells. Example: Width 100, no
        /// border, 4 per row, 3 icons, Height 20. The cell is min(100 / 4, 20) = 20 and the start
        /// is (100 - 3 * 20) / 2 = 20. With icon 1 hidden the start shifts by 10 to 30, so icons 0
        /// and 2 sit at 30 and 50, centred as a pair.
        /// </summary>
        protected virtual void DrawIcons(Graphics gr)
        {
            if (TextIconList != null && TextIconList.Count > 0)
            {
                if (ShowIcon)
                {
                    // Only the first icon's size and top-left pixel are read. All icons share that
                    // source size and colour key.
                    if (sizeIcons.Width == 0 && TextIconList[0].BitmapIcon != null)
                    {
                        sizeIcons = TextIconList[0].BitmapIcon.Size;
                        Color pixel = TextIconList[0].BitmapIcon.GetPixel(0, 0);
                        if (pixel.A == 0)
                        {
                            imageAttr.ClearColorKey();
                        }
                        else
                        {
                            imageAttr.SetColorKey(pixel, pixel);
                        }
                    }
                    // Border inset: 0 for None, 1 for Single and 2 for every bevelled style.
                    int border = 2;
                    switch (fBorderStyle)
                    {
                        case tBorderStyle.None:
                            border = 0;
                            break;
                        case tBorderStyle.Single:
                            border = 1;
                            break;
                    }
                    int iconCount = IconsProRow;
                    if (iconCount > TextIconList.Count)
                    {
                        iconCount = TextIconList.Count;
                    }
                    int iconSize = (Width - (border * 2)) / IconsProRow;
                    if (iconSize > Height - (border * 2))
                    {
                        iconSize = Height - (border * 2);
                    }
                    int posX = (Width - (iconCount * iconSize)) / 2;
                    // Each hidden icon among the first IconsProRow moves the row right by half a
                    // cell, keeping the shown icons centred.
                    for (int i = 0; i < TextIconList.Count; i++)
                    {
                        if (i >= IconsProRow)
                        {
                            break;
                        }
                        if (!drawBits[i])
                        {
                            posX += iconSize / 2;
                        }
                    }
                    int posY = (Height - iconSize) / 2;
                    // Draws every icon whose bit is set across the whole list, not only the first
                    // IconsProRow entries.
                    for (int j = 0; j < TextIconList.Count; j++)
                    {
                        if (drawBits[j])
                        {
                            destRect = new Rectangle(posX, posY, iconSize, iconSize);
                            if (TextIconList[j].BitmapIcon != null)
                            {
                                gr.DrawImage(TextIconList[j].BitmapIcon, destRect, 0, 0, sizeIcons.Width, sizeIcons.Height, GraphicsUnit.Pixel, imageAttr);
                            }
                            posX += iconSize;
                        }
                    }
                }
                else
                {
                    // Text mode: joins the Text of the visible icons into the label text. Writing
                    // base.Text skips the overridden setter, so the marquee is not reset. OnPaint
                    // runs DrawIcons before DrawText, so the new text is drawn in the same pass.
                    string iconText = "";
                    for (int k = 0; k < TextIconList.Count; k++)
                    {
                        if (drawBits[k])
                        {
                            iconText += TextIconList[k].Text;
                        }
                    }
                    base.Text = iconText;
                }
            }
        }

        /// <summary>
        /// Draws each text line. Per line it may trim with an ellipsis or word-wrap, then places
        /// the line by TextAlign, the scroll position, earlier wrapped rows and the marquee shift.
        /// An inline image is possible on a single line.
        /// </summary>
        protected virtual void DrawText(Graphics gr)
        {
            if (Text != null && Text.Length > 0)
            {
                if (gr.TextRenderingHint != TextRenderingHint.AntiAlias)
                {
                    gr.TextRenderingHint = TextRenderingHint.AntiAlias;
                }
                if (Enabled)
                {
                    fTextBrush.Color = ForeColor;
                }
                else
                {
                    fTextBrush.Color = SystemColors.GrayText;
                }
                string[] lines;
                if (multiLine)
                {
                    // Only '\n' splits lines. A '\r' from CRLF stays at the end of each line.
                    lines = Text.ToString().Split("\n".ToCharArray());
                }
                else
                {
                    lines = new string[1];
                    lines[0] = Text;
                    lines[0] = lines[0].Replace("\r", "□");
                    lines[0] = lines[0].Replace("\n", "□");
                }
                // Index of the middle line, for example 1.0 for three lines. Middle alignment
                // offsets each line from it.
                float middleLine = lines.Length - 1;
                middleLine /= 2f;
                int firstLine = 0;
                int scrollWidth = 0;
                int wrapLines = 0;
                int clientWidth = ClientSize.Width;
                int clientHeight = ClientSize.Height;
                // The scroll bar appears only while the lines need more height than the client
                // area. Its bounds and Maximum are refreshed on every paint. Example: 20 lines,
                // client height 60 and lineHeight 15 give Maximum 20 - 4 + 9 = 25.
                if (bScrollEnable && lineHeight * lines.Length > clientHeight)
                {
                    if (vscrollBar == null)
                    {
                        vscrollBar = new VScrollBar();
                        vscrollBar.Bounds = new Rectangle(clientWidth - scrollsize, 1, scrollsize - 1, clientHeight - 2);
                        vscrollBar.ValueChanged += vscrollBar_ValueChanged;
                        Controls.Add(vscrollBar);
                    }
                    vscrollBar.Bounds = new Rectangle(clientWidth - scrollsize, 1, scrollsize - 1, clientHeight - 2);
                    vscrollBar.Maximum = lines.Length - (clientHeight / lineHeight) + 9;
                }
                else
                {
                    // The lines fit again, so the bar is detached and disposed. The next overflow
                    // creates a new one.
                    if (Controls.Contains(vscrollBar))
                    {
                        Controls.Remove(vscrollBar);
                    }
                    if (vscrollBar != null)
                    {
                        vscrollBar.Dispose();
                        vscrollBar = null;
                    }
                }
                // The bar's value is the first line drawn. Centred and right-aligned text also
                // keeps 17 pixels clear for it.
                if (vscrollBar != null)
                {
                    firstLine = vscrollBar.Value;
                    scrollWidth = 17;
                }
                if (firstLine > lines.Length)
                {
                    firstLine = 0;
                }
                Rectangle imageRect = Rectangle.Empty;
                // The inline image is used only for a single, untrimmed line with
                // TextCharNrBeforeImage set.
                bool drawImage = lines.Length == 1 && imText != null && visibleAllText && TextCharNrBeforeImage > -1;
                if (drawImage)
                {
                    // Square slot with the image's height as its side, centred vertically. An
                    // image taller than the control is squeezed to Height x Height at the top.
                    int imageHeight = imText.Height;
                    int imageTop = (Height - imageHeight) / 2;
                    imageRect = new Rectangle(0, imageTop, imageHeight, imageHeight);
                    if (imageTop < 0)
                    {
                        imageRect = new Rectangle(0, 0, Height, Height);
                    }
                }
                // When the list is too short it is rebuilt with one zero per line. Extra entries
                // left from longer text remain.
                if (wrapOffsetList.Count < lines.Length)
                {
                    wrapOffsetList.Clear();
                    for (int i = 0; i < lines.Length; i++)
                    {
                        wrapOffsetList.Add(0);
                    }
                }
                List<string> wrapParts = new List<string>();
                List<float> wrapWidths = new List<float>();
                wrapParts.Add("");
                for (int j = firstLine; j < lines.Length; j++)
                {
                    // Starts each later line with a single empty wrap part. The first line already
                    // has one.
                    if (j != firstLine)
                    {
                        if (wrapParts.Count > 1)
                        {
                            wrapParts.Clear();
                        }
                        if (wrapParts.Count == 0)
                        {
                            wrapParts.Add("");
                        }
                        else
                        {
                            wrapParts[0] = "";
                        }
                    }
                    if (wrapWidths.Count > 0)
                    {
                        wrapWidths.Clear();
                    }
                    wrapWidths.Add(0f);
                    SizeF textSize = gr.MeasureString(lines[j], Font);
                    // Ellipsis trimming uses the average character width. Example: 40 chars
                    // measuring 200 px give 5 px each. With clientWidth 102 and "..." at 10 px,
                    // (102 - 2 - 10) / 5 = 18 chars are kept. Start keeps the last 18, Middle
                    // keeps 9 + 9, other modes the first 18. If no character fits, the line is
                    // left whole.
                    if (!visibleAllText)
                    {
                        wrapOffsetList[j] = 0;
                        if (textSize.Width > clientWidth - 2)
                        {
                            int lineLength = lines[j].Length;
                            float charWidth = textSize.Width / lineLength;
                            int visibleChars = (int)((clientWidth - 2 - trimWidthPoint) / charWidth);
                            if (visibleChars > 0)
                            {
                                if (fEllipsisFormat == EllipsisFormat.Start)
                                {
                                    lines[j] = "..." + lines[j].Substring(lineLength - visibleChars, visibleChars);
                                }
                                else if (fEllipsisFormat == EllipsisFormat.Middle)
                                {
                                    if (visibleChars > 1)
                                    {
                                        // Each side keeps half, so the total stays within the
                                        // estimate. A single visible character is kept on both
                                        // sides.
                                        visibleChars /= 2;
                                    }
                                    lines[j] = lines[j].Substring(0, visibleChars) + "..." + lines[j].Substring(lineLength - visibleChars, visibleChars);
                                }
                                else
                                {
                                    lines[j] = lines[j].Substring(0, visibleChars) + "...";
                                }
                            }
                            // Measured again so alignment uses the trimmed width.
                            textSize = gr.MeasureString(lines[j], Font);
                        }
                    }
                    else if (bWrap)
                    {
                        // Greedy wrapping at spaces. A line with no space is never split, and its
                        // wrap count stays 0.
                        if (textSize.Width > clientWidth - 2)
                        {
                            string[] words = lines[j].Split(' ');
                            if (words.Length > 1)
                            {
                                string lineText = "";
                                int partIndex = 0;
                                for (int k = 0; k < words.Length; k++)
                                {
                                    lineText = lineText + words[k] + " ";
                                    SizeF partSize = gr.MeasureString(lineText, Font);
                                    // The new part is measured from the previous part's run plus
                                    // this word. Subtracting the previous part's width leaves
                                    // about the width of the word that starts the new part.
                                    if (partSize.Width > clientWidth && wrapParts[partIndex].Length > 0)   // a first word wider than the line stays on it
                                    {
                                        wrapParts.Add("");
                                        wrapWidths.Add(0f);
                                        partIndex++;
                                        lineText = words[k] + " ";
                                        wrapParts[partIndex] = wrapParts[partIndex] + words[k] + " ";
                                        wrapWidths[partIndex] = partSize.Width - wrapWidths[partIndex - 1];
                                    }
                                    else
                                    {
                                        wrapParts[partIndex] = wrapParts[partIndex] + words[k] + " ";
                                        if (partIndex == 0)
                                        {
                                            textSize = partSize;
                                        }
                                        // The width of the run so far becomes the part's width.
                                        // For part 0 it also becomes the line's measured size.
                                        wrapWidths[partIndex] = partSize.Width;
                                    }
                                }
                                // The line itself now holds only the first part. The later parts
                                // are drawn after it, one lineHeight lower each.
                                lines[j] = wrapParts[0];
                            }
                            wrapOffsetList[j] = wrapParts.Count - 1;
                        }
                        else
                        {
                            wrapOffsetList[j] = 0;
                        }
                    }
                    else
                    {
                        wrapOffsetList[j] = 0;
                    }
                    // Used as the content width (text plus image slot) for centring and right
                    // alignment, until the switch below replaces it with the x position.
                    int textX = (int)textSize.Width + imageRect.Width;
                    int textY = (int)textSize.Height;
                    int margin;
                    switch (fBorderStyle)
                    {
                        case tBorderStyle.None:
                            margin = 2;
                            break;
                        case tBorderStyle.Single:
                            margin = 3;
                            break;
                        default:
                            margin = 4;
                            break;
                    }
                    // Only the first line of the first paint after a text change sets the marquee
                    // range. Example: content 300 px, Width 200, margin 2, MarqueeRightOffset 0
                    // give shiftMax 102, and the timer starts.
                    if (bTextFirstPainting)
                    {
                        bTextFirstPainting = false;
                        if (bTextMarquee && visibleAllText)
                        {
                            shiftMax = textX - (Width - margin - MarqueeRightOffset);
                            shiftx = 0;
                            if (shiftMax < 0)
                            {
                                shiftMax = 0;
                            }
                            if (shiftMax > 0)
                            {
                                timMarquee.Enabled = true;
                            }
                        }
                    }
                    int centerOffset = (int)(textSize.Height * (middleLine - j));
                    switch (fTextAlign)
                    {
                        case tTextAlign.TopLeft:
                            textX = margin + offsCorr;
                            textY = margin + textY * j;
                            if (visibleAllText)
                            {
                                textX += shiftx;
                            }
                            break;
                        case tTextAlign.TopCenter:
                            textX = (base.ClientRectangle.Width - textX - scrollWidth) / 2;
                            textY = margin + textY * j;
                            break;
                        case tTextAlign.TopRight:
                            // With offsCorr -3 the correction is -(-3) - (-3 / 4) = 3 + 0.
                            // Example: client 200, content 100, margin 2, no scroll bar gives 200
                            // - 100 - 2 + 3 = 101.
                            textX = base.ClientRectangle.Width - textX - margin - scrollWidth - offsCorr - offsCorr / 4;
                            textY = margin + textY * j;
                            break;
                        case tTextAlign.MiddleLeft:
                            textX = margin + offsCorr;
                            textY = (base.ClientRectangle.Height - textY) / 2 - centerOffset;
                            if (visibleAllText)
                            {
                                textX += shiftx;
                            }
                            break;
                        case tTextAlign.MiddleCenter:
                            textX = (base.ClientRectangle.Width - textX - scrollWidth) / 2;
                            textY = (base.ClientRectangle.Height - textY) / 2 - centerOffset;
                            break;
                        case tTextAlign.MiddleRight:
                            textX = base.ClientRectangle.Width - textX - margin - scrollWidth - offsCorr - offsCorr / 4;
                            textY = (base.ClientRectangle.Height - textY) / 2 - centerOffset;
                            break;
                        case tTextAlign.BottomLeft:
                            textX = margin + offsCorr;
                            textY = base.ClientRectangle.Height - textY - margin - textY * (lines.Length - j - 1);
                            if (visibleAllText)
                            {
                                textX += shiftx;
                            }
                            break;
                        case tTextAlign.BottomCenter:
                            textX = (base.ClientRectangle.Width - textX - scrollWidth) / 2;
                            textY = base.ClientRectangle.Height - textY - margin - textY * (lines.Length - j - 1);
                            break;
                        case tTextAlign.BottomRight:
                            textX = base.ClientRectangle.Width - textX - margin - scrollWidth - offsCorr - offsCorr / 4;
                            textY = base.ClientRectangle.Height - textY - margin - textY * (lines.Length - j - 1);
                            break;
                    }
                    // Whenever scrolling is enabled, lines stack from the top counted from
                    // firstLine, even while the bar is hidden. This overrides the vertical
                    // alignment.
                    if (bScrollEnable)
                    {
                        textY = margin + lineHeight * (j - firstLine);
                    }
                    // Pushes this line below the extra rows that earlier lines wrapped into.
                    if (bWrap)
                    {
                        textY += wrapLines * lineHeight;
                    }
                    // Single line only, so index 0 is the line being drawn. Example: "AB123" with
                    // 2 chars before the image draws "AB", then the image, then "123" right after
                    // it.
                    if (drawImage)
                    {
                        string textBeforeImage = "";
                        if (TextCharNrBeforeImage > 0)
                        {
                            if (TextCharNrBeforeImage < lines[0].Length)
                            {
                                textBeforeImage = lines[0].Substring(0, TextCharNrBeforeImage);
                                lines[0] = lines[0].Remove(0, TextCharNrBeforeImage);
                            }
                            else
                            {
                                textBeforeImage = lines[0];
                                lines[0] = "";
                            }
                        }
                        imageRect.X = textX;
                        if (textBeforeImage.Length > 0)
                        {
                            textSize = gr.MeasureString(textBeforeImage, Font);
                            gr.DrawString(textBeforeImage, Font, fTextBrush, textX, textY);
                            imageRect.X += (int)textSize.Width;
                        }
                        textX = imageRect.X + imageRect.Width;
                        gr.DrawImage(imText, imageRect, 0, 0, imText.Width, imText.Height, GraphicsUnit.Pixel, imageAttr2);
                        if (lines[j].Length > 0)
                        {
                            gr.DrawString(lines[j], Font, fTextBrush, textX, textY);
                        }
                    }
                    else
                    {
                        gr.DrawString(lines[j], Font, fTextBrush, textX, textY);
                        // Continuation rows are aligned horizontally by their own measured width.
                        // wrapLines grows once per row, which moves all later source lines down.
                        if (wrapParts.Count > 1)
                        {
                            for (int l = 1; l < wrapParts.Count; l++)
                            {
                                wrapLines++;
                                textX = (int)wrapWidths[l] + imageRect.Width;
                                switch (fTextAlign)
                                {
                                    case tTextAlign.TopLeft:
                                    case tTextAlign.MiddleLeft:
                                    case tTextAlign.BottomLeft:
                                        textX = margin + offsCorr;
                                        if (visibleAllText)
                                        {
                                            textX += shiftx;
                                        }
                                        break;
                                    case tTextAlign.TopCenter:
                                    case tTextAlign.MiddleCenter:
                                    case tTextAlign.BottomCenter:
                                        textX = (base.ClientRectangle.Width - textX - scrollWidth) / 2;
                                        break;
                                    case tTextAlign.TopRight:
                                    case tTextAlign.MiddleRight:
                                    case tTextAlign.BottomRight:
                                        textX = base.ClientRectangle.Width - textX - margin - scrollWidth - offsCorr - offsCorr / 4;
                                        break;
                                }
                                gr.DrawString(wrapParts[l], Font, fTextBrush, textX, textY + lineHeight * l);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repaints so DrawText starts from the newly scrolled first line.
        /// </summary>
        private void vscrollBar_ValueChanged(object sender, EventArgs e)
        {
            InvalidateAll();
        }

        /// <summary>
        /// Touch gestures by type: 0 starts (it pauses the marquee if there is overflow and clears
        /// the totals), 2 marks a fast gesture, 255 ends it, and other values only move. Moves add
        /// to the totals and shift the marquee text. On end, the text returns to 0 and the event
        /// reports the totals. Example: moves of -5 and -7, then end with 0, report allx -12.
        /// </summary>
        public void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            shiftDelay = 0;
            if (shiftMax > 0 && type == 0)
            {
                bTextMarqueeStop = true;
                clickLeft = true;
            }
            if (type < 1)
            {
                allx = 0;
                ally = 0;
                bspeed = false;
            }
            else
            {
                if (type == 2)
                {
                    bspeed = true;
                }
                allx += movex;
                ally += movey;
                if (bTextMarquee && lengthText > 0)
                {
                    int oldShift = shiftx;
                    shiftx += movex;
                    // End of gesture: the text snaps back and the timer may resume scrolling.
                    if (type == byte.MaxValue)
                    {
                        shiftx = 0;
                        bTextMarqueeStop = false;
                        clickLeft = false;
                    }
                    if (oldShift != shiftx)
                    {
                        InvalidateAll();
                    }
                }
                if (bTextMarquee && type == byte.MaxValue && moveGestureHandler != null)
                {
                    moveGestureHandler(this, bspeed, allx, ally);
                }
            }
        }

        /// <summary>
        /// Repaints so DrawText switches between ForeColor and the grey disabled colour.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            InvalidateAll();
            base.OnEnabledChanged(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            bCreate = true;
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// A recreated handle keeps all resources. Only final destruction releases them. Afterwards
        /// the pen, brush and wrap list are null, so the drawing methods must not run again.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (RecreatingHandle)
            {
                base.OnHandleDestroyed(e);
                return;
            }
            if (bCreate)
            {
                bCreate = false;
            }
            if (bitmapBuffer != null)
            {
                bitmapBuffer.Dispose();
            }
            bitmapBuffer = null;
            if (graphicsBuffer != null)
            {
                graphicsBuffer.Dispose();
            }
            graphicsBuffer = null;
            if (fBorderPen != null)
            {
                fBorderPen.Dispose();
            }
            fBorderPen = null;
            if (vscrollBar != null)
            {
                vscrollBar.Dispose();
            }
            vscrollBar = null;
            if (fTextBrush != null)
            {
                fTextBrush.Dispose();
            }
            fTextBrush = null;
            if (TextIconList != null)
            {
                TextIconList.Clear();
            }
            TextIconList = null;
            imText = null;
            if (timMarquee != null)
            {
                timMarquee.Enabled = false;
                timMarquee.Tick -= TimMarquee_Tick;
                timMarquee.Dispose();
                timMarquee = null;
            }
            if (wrapOffsetList != null)
            {
                wrapOffsetList.Clear();
            }
            wrapOffsetList = null;
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Paints the background image inset by Margin, only when double buffered. Margin.All is -1
        /// for unequal sides, so the custom path runs for any non-zero margin. Without double
        /// buffering nothing is drawn here, because InvalidateAll clears the buffer bitmap itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (DoubleBuffered)
            {
                if (BackgroundImage == null || base.Margin.All == 0)
                {
                    base.OnPaintBackground(e);
                    return;
                }
                if (BackgroundImageLayout == ImageLayout.Stretch)
                {
                    e.Graphics.Clear(BackColor);
                    e.Graphics.DrawImage(BackgroundImage, base.Margin.Left, base.Margin.Top, Width - base.Margin.Left - base.Margin.Right, Height - base.Margin.Top - base.Margin.Bottom);
                    return;
                }
                if (BackgroundImageLayout == ImageLayout.Center)
                {
                    e.Graphics.Clear(BackColor);
                    e.Graphics.DrawImage(BackgroundImage, base.Margin.Left + (Width - base.Margin.Left - base.Margin.Right - BackgroundImage.Width) / 2, base.Margin.Top + (Height - base.Margin.Top - base.Margin.Bottom - BackgroundImage.Height) / 2);
                    return;
                }
                // Zoom takes the smaller scale so the whole image fits. Example: 100 x 50 inner
                // area and 200 x 200 image give scales 0.5 and 0.25; 0.25 makes 50 x 50, placed 25
                // px in from the left margin.
                if (BackgroundImageLayout == ImageLayout.Zoom)
                {
                    e.Graphics.Clear(BackColor);
                    int x;
                    int y;
                    float imageWidth = BackgroundImage.Width;
                    float imageHeight = BackgroundImage.Height;
                    float scale = (float)(Width - base.Margin.Left - base.Margin.Right) / imageWidth;
                    float scaleY = (float)(Height - base.Margin.Top - base.Margin.Bottom) / imageHeight;
                    if (scale > scaleY)
                    {
                        scale = scaleY;
                    }
                    imageWidth *= scale;
                    imageHeight *= scale;
                    x = base.Margin.Left + (Width - base.Margin.Left - base.Margin.Right - (int)imageWidth) / 2;
                    y = base.Margin.Top + (Height - base.Margin.Top - base.Margin.Bottom - (int)imageHeight) / 2;
                    e.Graphics.DrawImage(BackgroundImage, x, y, imageWidth, imageHeight);
                }
                else
                {
                    base.OnPaintBackground(e);
                }
            }
        }

        /// <summary>
        /// Double buffered: draws straight onto the screen Graphics. Otherwise: copies the bitmap
        /// that InvalidateAll already rendered. The frame switch here must stay the same as the one
        /// in InvalidateAll.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (DoubleBuffered)
            {
                DrawIcons(e.Graphics);
                DrawText(e.Graphics);
                switch (fBorderStyle)
                {
                    case tBorderStyle.None:
                        break;
                    case tBorderStyle.Single:
                        DrawSFrame(e.Graphics);
                        break;
                    case tBorderStyle.LoweredSingle:
                        {
                            // Each channel is scaled by an eighth fraction, for example R 200 * 6
                            // / 8 = 150. FromArgb with three values makes the shade fully opaque.
                            Color c1 = Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8);
                            Color c2 = Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8);
                            Color c3 = fBorderColor;
                            Draw2Frame(e.Graphics, c1, c2, c3);
                            break;
                        }
                    case tBorderStyle.RaisedSingle:
                        {
                            Color c1 = fBorderColor;
                            Color c2 = Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8);
                            Color c3 = Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8);
                            Draw2Frame(e.Graphics, c1, c2, c3);
                            break;
                        }
                    case tBorderStyle.Lowered:
                        {
                            Color c1 = Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8);
                            Color c2 = Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8);
                            Color c3 = Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8);
                            Color c4 = fBorderColor;
                            DrawFrame(e.Graphics, c1, c2, c3, c4);
                            break;
                        }
                    default:
                        {
                            Color c1 = fBorderColor;
                            Color c2 = Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8);
                            Color c3 = Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8);
                            Color c4 = Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8);
                            DrawFrame(e.Graphics, c1, c2, c3, c4);
                            break;
                        }
                }
            }
            else if (bitmapBuffer != null)
            {
                e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            }
            if (Config.EnabledDebugger)
            {
                e.Graphics.DrawRectangle(Config.PenRed, 0, 0, Width - 1, Height - 1);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Moves one line per wheel event, opposite to the sign of Delta, so Delta 120 gives -1.
        /// The value is clamped to Maximum - LargeChange + 1, the highest position the bar can
        /// scroll to.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (vscrollBar != null)
            {
                int newValue = vscrollBar.Value;
                if (e.Delta != 0)
                {
                    newValue -= e.Delta / Math.Abs(e.Delta);
                }
                else
                {
                    newValue++;
                }
                if (newValue > vscrollBar.Maximum - vscrollBar.LargeChange + 1)
                {
                    newValue = vscrollBar.Maximum - vscrollBar.LargeChange + 1;
                }
                if (newValue < vscrollBar.Minimum)
                {
                    newValue = vscrollBar.Minimum;
                }
                vscrollBar.Value = newValue;
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Records the position for GetMouseLineNr and starts a marquee drag by pausing the timer
        /// logic.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            shiftDelay = 0;
            bmouseoneway = true;
            clicktime = DateTime.Now.Ticks;
            eY = e.Y;
            if (bTextMarquee && lengthText > 0)
            {
                bTextMarqueeStop = true;
                clickLeft = true;
                pointClick = e.Location;
                pointAct = pointClick;
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Ends a drag. The final offset is the drag distance clamped to [-shiftMax, 0]. speed is
        /// true when each move went right and the distance reached the control width. Example:
        /// Width 200, drag from 10 to 230 gives moveX 220, so speed is true and shiftx is clamped
        /// to 0.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bTextMarqueeStop = false;
            if (bTextMarquee && clickLeft)
            {
                int oldShift = shiftx;
                shiftx = e.X - pointClick.X;
                int moveX = shiftx;
                bool speed = bmouseoneway && moveX >= Width;
                clickLeft = false;
                if (shiftx > 0)
                {
                    shiftx = 0;
                }
                if (shiftx < -shiftMax)
                {
                    shiftx = -shiftMax;
                }
                if (oldShift != shiftx)
                {
                    InvalidateAll();
                }
                if (moveGestureHandler != null)
                {
                    moveGestureHandler(this, speed, moveX, 0);
                }
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// During the drag the text follows the pointer without clamping. OnMouseUp clamps it.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (clickLeft && bTextMarquee)
            {
                if (e.X != pointAct.X)
                {
                    shiftx = e.X - pointClick.X;
                    if (bmouseoneway)
                    {
                        bmouseoneway = (e.X > pointAct.X);
                    }
                    InvalidateAll();
                }
                pointAct = e.Location;
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Without double buffering it renders the whole control into the buffer bitmap first, so
        /// OnPaint only copies it. In both modes it then requests a repaint.
        /// </summary>
        private void InvalidateAll()
        {
            if (!DoubleBuffered && graphicsBuffer != null)
            {
                graphicsBuffer.Clear(BackColor);
                DrawIcons(graphicsBuffer);
                DrawText(graphicsBuffer);
                switch (fBorderStyle)
                {
                    case tBorderStyle.None:
                        break;
                    case tBorderStyle.Single:
                        DrawSFrame(graphicsBuffer);
                        break;
                    case tBorderStyle.LoweredSingle:
                        {
                            Color c1 = Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8);
                            Color c2 = Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8);
                            Color c3 = fBorderColor;
                            Draw2Frame(graphicsBuffer, c1, c2, c3);
                            break;
                        }
                    case tBorderStyle.RaisedSingle:
                        {
                            Color c1 = fBorderColor;
                            Color c2 = Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8);
                            Color c3 = Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8);
                            Draw2Frame(graphicsBuffer, c1, c2, c3);
                            break;
                        }
                    case tBorderStyle.Lowered:
                        {
                            Color c1 = Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8);
                            Color c2 = Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8);
                            Color c3 = Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8);
                            Color c4 = fBorderColor;
                            DrawFrame(graphicsBuffer, c1, c2, c3, c4);
                            break;
                        }
                    default:
                        {
                            Color c1 = fBorderColor;
                            Color c2 = Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8);
                            Color c3 = Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8);
                            Color c4 = Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8);
                            DrawFrame(graphicsBuffer, c1, c2, c3, c4);
                            break;
                        }
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Acts only on a real size change. The buffer is rebuilt at the new size, and any side
        /// below 6 px is raised to 6. Assigning Width or Height here raises a nested resize, which
        /// handles the clamped size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (oldWidth != Width || oldHeight != Height)
            {
                oldWidth = Width;
                oldHeight = Height;
                if (!DoubleBuffered)
                {
                    if (bitmapBuffer != null)
                    {
                        bitmapBuffer.Dispose();
                        bitmapBuffer = null;
                    }
                    if (graphicsBuffer != null)
                    {
                        graphicsBuffer.Dispose();
                        graphicsBuffer = null;
                    }
                }
                if (Width < 6)
                {
                    Width = 6;
                }
                if (Height < 6)
                {
                    Height = 6;
                }
                if (!DoubleBuffered)
                {
                    bitmapBuffer = new Bitmap(Width, Height);
                    graphicsBuffer = Graphics.FromImage(bitmapBuffer);
                }
                base.OnResize(e);
                InvalidateAll();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Releases the component container, then lets the base control dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs after the 6-pixel minimum in the constructor, so a new label starts at 10 x 10.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            base.Size = new System.Drawing.Size(10, 10);
        }
    }
}
