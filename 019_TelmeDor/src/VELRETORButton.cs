/*
 * Implements a push button on a Windows Forms Control that handles WM_TOUCH, pointer and mouse
 * input itself and paints its own background, text, glyph image and bevelled frame. Each input
 * path (OnTouchDown/Up, OnPointerDown/Up, OnMouseDown/Up) applies the same toggle of fButtonState
 * between up, down and stay states and raises EventButtonStateChanged. The flags is_Touched,
 * bIsTouchEvent and bMouseFromTouch let one path skip a press or release that another path has
 * already handled. OnPaint clears to a colour chosen by state, then calls DrawText, DrawImage and
 * DrawFrame, either directly onto the paint Graphics when DoubleBuffered is set or into
 * bitmapBuffer, which OnResize rebuilds at the control's size. The constructor creates that
 * buffer, caches the DPI in static fields and registers the window for touch input, which
 * OnHandleDestroyed undoes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace TelmeDor
{
    /// <summary>
    /// 3D Effect, resizable button class
    /// </summary>
    public class VELRETORButton : Control
    {

        /// <summary>
        /// Touch origin of the last single-click mouse press. OnMouseDown copies bMouseFromTouch
        /// here only when e.Clicks is below 2, so the second press of a double click keeps the
        /// first press's value. A mouse press is acted on only when both this and bMouseFromTouch
        /// are false.
        /// </summary>
        private bool bLastMouseFromTouch = false;
        /// <summary>
        /// Set when a WM_TOUCH contact goes down; while it is true OnPointerUp leaves the release
        /// to OnTouchUp. It is cleared by WM_POINTERENTER and at the end of every OnMouseUp.
        /// </summary>
        private bool bIsTouchEvent = false;
        /// <summary>
        /// True only once the constructor has reached the RegisterTouchWindow attempt without an
        /// exception; OnHandleDestroyed unregisters the window only while it is set.
        /// </summary>
        private bool bCallRegTouchWindow = false;
        /// <summary>
        /// Raised from WndProc once per decoded contact, after the matching protected OnTouchDown,
        /// OnTouchMove or OnTouchUp has run.
        /// </summary>
        public event EventHandler<TouchEventArgs> TouchDown;
        public event EventHandler<TouchEventArgs> TouchUp;
        public event EventHandler<TouchEventArgs> TouchMove;
        /// <summary>
        /// Recomputed from GetMessageExtraInfo on every mouse-move and left or right button
        /// message, and forced true in OnMouseDown when a pointer-down came less than 100 ms
        /// earlier.
        /// </summary>
        private bool bMouseFromTouch = false;
        public bool MouseEventFromTouch => bMouseFromTouch;

        /// <summary>
        /// PointerDown and PointerUp are raised for every matching message; PointerMove only when
        /// the location differs from the one kept in argSave.
        /// </summary>
        public event EventHandler<PointerEventArgs> PointerDown;
        public event EventHandler<PointerEventArgs> PointerUp;
        public event EventHandler<PointerEventArgs> PointerMove;

        /// <summary>
        /// Back buffer used when DoubleBuffered is off: OnPaint draws into graphicsBuffer and then
        /// copies bitmapBuffer to the screen. While graphicsBuffer is null OnPaint draws nothing at
        /// all.
        /// </summary>
        private Bitmap bitmapBuffer;
        private Graphics graphicsBuffer;
        /// <summary>
        /// Last size handled by OnResize; a resize event that reports the same size does nothing.
        /// </summary>
        protected int oldWidth;
        protected int oldHeight;
        /// <summary>
        /// True from a press until its release in whichever input path handled it; EnableStay
        /// converts the state only while this is set.
        /// </summary>
        private bool bdown;
        /// <summary>
        /// Read only by OnPaint: on a disabled button it forces the outer border pen to the gray
        /// text colour.
        /// </summary>
        public bool OperationIs;

        /// <summary>
        /// Type of button border style
        /// </summary>
        public enum tBorderStyle : int
        {
            /// <summary>
            /// DrawFrame treats values above 1 (Single and Double) as 3D styles that the global
            /// flat style folds to Once, and excludes BottomLine from that by name; None draws no
            /// frame.
            /// </summary>
            None = 0,
            Once = 1,
            Single = 2,
            Double = 3,
            /// <summary>The raised (three-dimensional) border: the double one.</summary>
            Raised = Double,
            /// <summary>Only a line under the button.</summary>
            BottomLine = 4,
            /// <summary>The flat border: the once one. Button: the raised (double) one.</summary>
            bsFlat = Once, Button = Double,
            /// <summary>A plain flat border: the once one. The rounded (semi-)gloss looks: the double one.</summary>
            plain = Once, RoundedSemiGloss = Double, RoundedGlossyDown = Double,
        }

        /// <summary>
        /// Indicates the state of the button
        /// </summary>
        public enum tButtonState : int
        {
            /// <summary>
            /// Paint code treats StayUp like Up and StayDown like Down. The difference is on
            /// release: Down returns to Up, while StayDown stays until a later press with
            /// EnableStay on turns it into StayUp.
            /// </summary>
            StayUp = 0,
            Up = 1,
            Down = 2,
            StayDown = 3,
            /// <summary>The normal (released) state.</summary>
            Normal = Up,
            /// <summary>Pressed and staying down.</summary>
            Stay = StayDown,
            /// <summary>Pressed for the moment (while touched).</summary>
            Point = Down,
            /// <summary>Released (up), under the older names.</summary>
            bsUp = Up, Inactiv = Up,
            /// <summary>Other names: focused, released, pushed and norm are up (the solid view's designer pushes every key, it marks the active ones by their image and colour); active stays down.</summary>
            focused = Up, Released = Up, norm = Up, Pushed = Up, active = StayDown,
        }


        /// <summary>
        /// Backing field of Inactiv. The press handlers flip it directly when InactivVisible is on,
        /// bypassing the setter, so Enabled is not touched then.
        /// </summary>
        private bool bInactiv = false;
        /// <summary>
        /// Inaktív esetén mindig false, vagyis amikor használhatatlan
        /// </summary>
        public bool Inactiv
        {
            get { return bInactiv; }
            set
            {
                if (bInactiv != value)
                {
                    bInactiv = value;
                    // With InactivVisible on, the control stays enabled and only repaints, OnPaint
                    // showing a white face with a red cross while inactive; with it off,
                    // inactivity is expressed only through Enabled, so Inactiv = true gives
                    // Enabled = false.
                    if (bInactivVis)    // ha nem látszik akkor minek rajzolgatni
                    {
                        Invalidate();
                    }
                    else
                    {
                        Enabled = !bInactiv;
                    }
                }
            }
        }


        private bool bInactivVis = false;
        /// <summary>
        /// Inaktív esetén láthatja a gombot?
        /// <br/>Ha NEM, akkor üres megjelenés, a Enabled tulajdonságra fog váltódni
        /// <br/>Ha IGEN, akkor látszik, Enabled tulajdonságot true-ra rakja, nem a Text változik meg,
        /// <br/>kézzel kell átrakni a Text tulajdonságot VELRETORButton-nak a felhasználásánál
        /// </summary>
        public bool InactivVisible
        {
            get { return bInactivVis; }
            set
            {
                // Turning it on forces Enabled true so presses still reach the handlers, which
                // then toggle bInactiv instead of the button state; turning it off hands control
                // back to Enabled = !Inactiv.
                if (bInactivVis != value)
                {
                    bInactivVis = value;
                    if (!value)
                    {
                        Enabled = !bInactiv;
                    }
                    else
                        Enabled = true;
                    Invalidate();
                }
            }
        }


        /// <summary>
        /// Pixel gap left at each corner by the outer lines of the Double and Single frames: 2 when
        /// BorderRounded is true, 0 when false. The Once and BottomLine frames ignore it.
        /// </summary>
        private int iCorner = 2;
        /// <summary>
        /// Éles vagy lekerekített sarkú a kivágás?
        /// </summary>
        public bool BorderRounded
        {
            get { return iCorner != 0; }
            set
            {
                // Only a real change of roundness rewrites the gap and repaints, so setting true
                // twice keeps iCorner at 2.
                if ((value && iCorner == 0) || (!value && iCorner != 0))
                {
                    if (value) iCorner = 2; else iCorner = 0;
                    Invalidate();
                }
            }
        }


        private Color fBorderColor = SystemColors.GrayText;
        /// <summary>
        /// Keret színe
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
        /// The default Double style gives the four-ring raised frame in DrawFrame.
        /// </summary>
        private tBorderStyle fBorderStyle = tBorderStyle.Double;
        /// <summary>
        /// Keret stílusa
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

        private bool bEnableStay = false;
        /// <summary>
        /// Gomb bentragadhat legyen? Befolyásolja az EventButtonStateChanged eseményt
        /// </summary>
        public bool EnableStay
        {
            get { return bEnableStay; }
            set
            {
                if (bEnableStay != value)
                {
                    bEnableStay = value;
                    // Switching stay mode converts the current state only while the button is held
                    // down: enabling turns Up into StayUp and Down into StayDown, disabling does
                    // the reverse, each with a state-changed event. When the button is not pressed
                    // the state is left as it is and nothing is repainted.
                    if (bdown)
                    {
                        if (value)
                        {
                            if (fButtonState == tButtonState.Up)
                            {
                                fButtonState = tButtonState.StayUp;
                                EventButtonStateChangedFire();
                            }
                            if (fButtonState == tButtonState.Down)
                            {
                                fButtonState = tButtonState.StayDown;
                                EventButtonStateChangedFire();
                            }
                        }
                        else
                        {
                            if (fButtonState == tButtonState.StayUp)
                            {
                                fButtonState = tButtonState.Up;
                                EventButtonStateChangedFire();
                            }
                            if (fButtonState == tButtonState.StayDown)
                            {
                                fButtonState = tButtonState.Down;
                                EventButtonStateChangedFire();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When true, every press plays the shared click sound even if Config.EnableButtonClick
        /// does not ask for one; it has no effect on release.
        /// </summary>
        private bool bEnBeep = false;
        public bool EnableBeepByDown
        {
            get { return bEnBeep; }
            set { bEnBeep = value; }
        }

        /// <summary>
        /// Text colour while the state is Down or StayDown; DrawText applies it even on a disabled
        /// button.
        /// </summary>
        private Color fSelectedColor = SystemColors.Highlight;
        public Color SelectedColor
        {
            get { return fSelectedColor; }
            set
            {
                if (fSelectedColor != value)
                {
                    fSelectedColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Writes the fields directly so the colours cost one Invalidate instead of one per
        /// property. This overload clears the pressed background to Color.Empty, so OnPaint falls
        /// back to VELRETORColors.SelectedBackColor.
        /// </summary>
        public void SetColors(Color Back, Color Fore, Color Border, Color SelectFore)
        {
            BackColor = Back;
            ForeColor = Fore;
            fBorderColor = Border;
            fSelectedColor = SelectFore;
            fSelBackColor = Color.Empty;
            Invalidate();
        }

        /// <summary>
        /// Same as the four-colour overload but keeps SelectBack as the pressed background; passing
        /// Color.Empty gives the same result as that overload.
        /// </summary>
        public void SetColors(Color Back, Color Fore, Color Border, Color SelectFore, Color SelectBack)
        {
            BackColor = Back;
            ForeColor = Fore;
            fBorderColor = Border;
            fSelectedColor = SelectFore;
            fSelBackColor = SelectBack;
            Invalidate();
        }
        #region EventButtonStateChanged Event
        /// <summary>
        /// Explicit add and remove over a private delegate; handlers run synchronously, get this
        /// button as sender and a fresh empty EventArgs.
        /// </summary>
        private EventHandler _ebtnChanged = null;
        public event EventHandler EventButtonStateChanged
        {
            add { _ebtnChanged += value; }
            remove { _ebtnChanged -= value; }
        }

        /// <summary>
        /// Every path that changes fButtonState calls this after storing the new value, so handlers
        /// that read ButtonState see the new state.
        /// </summary>
        private void EventButtonStateChangedFire()
        {
            if (_ebtnChanged != null) _ebtnChanged(this, new EventArgs());
        }
        #endregion

        /// <summary>
        /// The input handlers write this field directly, fire the event themselves and call
        /// Invalidate afterwards; only the ButtonState setter does both in one step.
        /// </summary>
        private tButtonState fButtonState = tButtonState.Up;
        /// <summary>
        /// Gomb állapota, fel vagy lenyomva
        /// </summary>
        public tButtonState ButtonState
        {
            get { return fButtonState; }
            set
            {
                // Setting the same value does nothing; a real change repaints and raises
                // EventButtonStateChanged just as a press would.
                if (fButtonState != value)
                {
                    fButtonState = value;
                    Invalidate();
                    EventButtonStateChangedFire();
                }
            }
        }

        /// <summary>
        /// Ha többsoros kiiratás kell, pl ON\nOFF
        /// </summary>
        public bool Multiline
        {
            get { return multiLine; }
            set
            {
                // When on, DrawText splits Text at each '\n' and stacks the lines around the
                // centre; when off, line breaks are drawn as a box character on one line.
                if (multiLine != value)
                {
                    multiLine = value;
                    Invalidate();
                }
            }
        }

        private bool multiLine = false;

        /// <summary>
        /// Látszik-e a fókusz téglalap statusban?
        /// </summary>
        public bool VisibleFocus
        {
            get { return visibleFocus; }
            set
            {
                // DrawFrame draws the dashed focus rectangle only while the control has focus and
                // this is true.
                if (visibleFocus != value)
                {
                    visibleFocus = value;
                    Invalidate();
                }
            }
        }

        private bool visibleFocus = true;
        /// <summary>
        /// Pressed background, also used for a checked transparent image; Color.Empty means OnPaint
        /// uses VELRETORColors.SelectedBackColor. Only SetColors writes it.
        /// </summary>
        private Color fSelBackColor = Color.Empty;

        /// <summary>
        /// Fókuszt kaphat-e a gomb a kijelzőn megnyomásának hatására?
        /// </summary>
        public bool CaptureFocus
        {
            get { return captureFocus; }
            set
            {
                // When true, a press on an active button calls Focus() if the control is not
                // already focused. The stored value takes effect at the next press, so no repaint
                // is needed.
                captureFocus = value;
            }
        }

        private bool captureFocus = true;

        /// <summary>
        /// A szöveg előtt van a kép, vagy a szöveg alatt?
        /// </summary>
        public bool ImageNextText
        {
            get { return imageNextText; }
            set
            {
                // When true the image sits left of the text and the text centring adds the image
                // width plus 5; when false the text centring adds the image height plus 5, placing
                // the image above.
                if (imageNextText != value)
                {
                    imageNextText = value;
                    Invalidate();
                }
            }
        }

        private bool imageNextText = false;

        /// <summary>
        /// Adott image
        /// </summary>
        public Image GlyphImage
        {
            get { return buttonImage; }
            set
            {
                // Recomputes bitmapWidth before repainting so DrawImage and DrawText use the
                // visible width of the new image; null makes it 0 and hides the image.
                if (buttonImage != value)
                {
                    buttonImage = value;
                    WidthFromBitmap();
                    Invalidate();
                }
            }
        }

        public bool ImageFromTwoBitmap
        {
            get { return imageFromTwoBitmap; }
            set
            {
                // When true the image holds two equal frames side by side and only one half,
                // bitmapWidth wide, is shown; which half depends on the pressed state or
                // ImageChecked.
                if (imageFromTwoBitmap != value)
                {
                    imageFromTwoBitmap = value;
                    WidthFromBitmap();
                    Invalidate();
                }
            }
        }

        public bool ImageChecked
        {
            get { return bImageChecked; }
            set
            {
                // With ImageChangeClick off, true shows the right-hand frame of the image; with
                // ImageTransparent also on, OnPaint gives the face the pressed background.
                if (bImageChecked != value)
                {
                    bImageChecked = value;
                    Invalidate();
                }
            }
        }

        private int bitmapWidth = 0;
        private bool imageFromTwoBitmap = false;
        private bool bImageChecked = false;

        private bool bImageChangeClick = true;
        /// <summary>
        /// Érdemes megjelenő kép kétszer akkora szélességű legyen, ekkor felengedett/lenyomott
        /// <br/>a gomb képe más képet jelenít meg, pl: A képen egy rajzolt nyomókapcsoló bal/jobb pozíciója van 
        /// </summary>
        public bool ImageChangeClick
        {
            get { return bImageChangeClick; }
            set
            {
                // This setter and those of ImageZoomFit, ImageMiddle and ImageTransparent do not
                // call Invalidate, so the change appears at the next repaint.
                bImageChangeClick = value;
            }
        }

        private bool bImageZoomFit = false;
        /// <summary>
        /// Ha IGAZ akkor ablakot szűkítve a képet is szűkíti rajta
        /// </summary>
        public bool ImageZoomFit
        {
            get { return bImageZoomFit; }
            set
            {
                // Used only when Text is empty: the image is scaled to fill the client area even
                // when it is smaller than it.
                bImageZoomFit = value;
            }
        }
        private bool bImageMiddle = false;
        /// <summary>
        /// Rajzolás képe ha 32x32 és a button 64x64 akkor középre jön!
        /// </summary>
        public bool ImageMiddle
        {
            get { return bImageMiddle; }
            set
            {
                // Used only when Text is empty: centres the image along the axis it would share
                // with text, the other axis being centred anyway.
                bImageMiddle = value;
            }
        }

        private bool bTransparent = false;
        /// <summary>
        /// A képen lehet olyan szín mely áttetsző lesz ha IGAZ az értéke.<br/>
        /// Ez a megjelenített képrész bal-fennt sarok pixelének színe.
        /// </summary>
        public bool ImageTransparent
        {
            get { return bTransparent; }
            set
            {
                // Read only by DrawImage at each paint, choosing the colour-keyed drawing path.
                bTransparent = value;
            }
        }

        private Image buttonImage = null;
        /// <summary>
        /// Shared ImageAttributes whose colour key is set on each transparent draw and cleared in
        /// OnHandleDestroyed; if a key cannot be read the one from an earlier draw stays in effect.
        /// </summary>
        ImageAttributes imAttr = new ImageAttributes();

        /// <summary>
        /// Keeps bitmapWidth as the width of one visible frame: a 64-pixel-wide image in two-bitmap
        /// mode gives 32, an odd width such as 65 gives 32 by integer division, and no image gives
        /// 0.
        /// </summary>
        private void WidthFromBitmap()
        {
            if (buttonImage != null)
            {
                bitmapWidth = buttonImage.Width;
                if (imageFromTwoBitmap) bitmapWidth = bitmapWidth / 2;
            }
            else
            {
                bitmapWidth = 0;
            }
        }

        /// <summary>
        /// Filled once from the first constructed button's buffer Graphics and passed to every
        /// TouchEventArgs; 0 means not read yet.
        /// </summary>
        private static float dpiX = 0;
        private static float dpiY = 0;

        /// <summary>
        /// One instance shared by all buttons and played on press; release sounds create a new
        /// Sound each time instead.
        /// </summary>
        private static Sound soundClick = new Sound(AudioFiles.ButtonClickAudio);

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Repaints only on a real change; base.Text also raises TextChanged, whose
                // override here repaints as well.
                if (base.Text != value)
                {
                    base.Text = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Free slot for callers, -1 by default; this class does not read it.
        /// </summary>
        public int IndexItemNr = -1;

        /// <summary>
        /// One pen reused for the outer border, the frame and the dashed focus rectangle; each user
        /// sets width, dash style and colour before drawing.
        /// </summary>
        private Pen fBorderPen = new Pen(SystemColors.GrayText);
        protected SolidBrush fTextBrush = new SolidBrush(SystemColors.GrayText);

        /// <summary>
        /// Rebuilt on every DrawText call; OnHandleDestroyed clears it.
        /// </summary>
        protected string[] Lines;

        /// <summary>
        /// Id of the last pointer that went down, stored by OnPointerDown.
        /// </summary>
        int saveId = -1;

        /// <summary>
        /// Szöveg rajzolása
        /// </summary>
        protected virtual void DrawText(Graphics gr)
        {
            // Null or empty text draws nothing, so text-free buttons show only the image.
            if (Text != null && Text.Length > 0)
            {
                int textTouch = 0;
                int textNextImage = 0;
                int textNextUnderImage = 0;

                // Colour is chosen in steps: ForeColor, or gray when disabled, then the selected
                // colour overrides both while pressed.
                if (Enabled)
                {
                    fTextBrush.Color = ForeColor;
                }
                else
                {
                    fTextBrush.Color = SystemColors.GrayText;
                }

                if (fButtonState == tButtonState.Down || fButtonState == tButtonState.StayDown)
                {
                    fTextBrush.Color = fSelectedColor;
                }

                // Text is pushed aside only by an image that is set: right by half of the image
                // width plus 5, or down by half of its height plus 5.
                if (buttonImage != null)
                {
                    if (imageNextText) textNextImage = bitmapWidth + 5; else textNextUnderImage = buttonImage.Height + 5;
                }
                
                // Splitting on '\n' alone leaves any '\r' at the end of a line, where it is
                // measured and drawn with that line.
                if (multiLine)
                    Lines = Text.ToString().Split("\n".ToCharArray());
                else
                {
                    // In single-line mode every CR and LF becomes a visible box character, so the
                    // text stays on one line.
                    Lines = new string[1];
                    Lines[0] = Text;
                    Lines[0] = Lines[0].Replace("\r", "□");
                    Lines[0] = Lines[0].Replace("\n", "□");
                }
                float k = (float)Lines.Length - 1;
                k = k / 2;

                SizeF szm;
                Size sz = Size.Empty;
                // sv is the measured height of "W", sv2 the font size rounded; in multiline mode
                // part of their difference is removed from every line height to stack lines
                // closer. Example: sv = 20, sv2 = 12 gives 4 on the desktop and 3 on CE (8 × 0.4 =
                // 3.2 rounded).
                int sv = Convert.ToInt32(gr.MeasureString("W", Font).Height);
                int sv2 = Convert.ToInt32(Font.Size);
                int FontHeightCorrect = 0;
                if (multiLine)
                {
                    if (Config.GetPlatformCE)
                    {
                        FontHeightCorrect = Convert.ToInt32((sv - sv2) * 0.4);
                    }
                    else
                    {
                        FontHeightCorrect = (sv - sv2) / 2;
                    }
                }
                for (int i = 0; i < Lines.Length; i++)
                {
                    szm = gr.MeasureString(Lines[i], Font);

                    sz.Width = (int)(szm.Width);
                    sz.Height = (int)szm.Height - FontHeightCorrect;

                    // Shifts the text 1 pixel right and down while pressed, matching the 1-pixel
                    // image offset in DrawImage and the shifted focus rectangle.
                    if (fButtonState == tButtonState.Down || fButtonState == tButtonState.StayDown)
                    {
                        textTouch = 1;
                    }

                    // When Config.EnabledDebugger is on, each line's measured box is outlined in
                    // red at the same position the text uses.
                    if (Config.EnabledDebugger)
                        gr.DrawRectangle(Config.PenRed, (ClientRectangle.Width - sz.Width + textNextImage) / 2 + textTouch, (int)(((ClientRectangle.Height - sz.Height + textNextUnderImage) / 2) + textTouch - sz.Height * (k - i)), sz.Width, sz.Height);
                    gr.DrawString(Lines[i], Font, fTextBrush, ((ClientRectangle.Width - sz.Width + textNextImage) / 2) + textTouch, ((ClientRectangle.Height - sz.Height + textNextUnderImage) / 2) + textTouch - sz.Height * (k - i));
                }
            }
        }
        /// <summary>
        /// Kép rajzolása
        /// </summary>
        /// <param name="gr"></param>
        protected virtual void DrawImage(Graphics gr)
        {
            // No image set means nothing to draw.
            if (buttonImage == null) return;

            // Margins of 2 pixels for the Double frame and 1 otherwise; both are subtracted from
            // each dimension when a fit is computed.
            int ngX = 2;
            int ngY = 2;
            int picLeft = 0;
            int downOffset = 0;

            if (fBorderStyle != tBorderStyle.Double)
            {
                ngX = 1;
                ngY = 1;
            }
            float zoomFit = 1;
            // Scaling applies only to image-only buttons; with text the image is always drawn at
            // its own size.
            if (Text.Length == 0)
            {
                // Example: client 50×30, Double frame, 64×64 image: width ratio (50 − 2 − 2) / 64
                // = 0.71875, height ratio (30 − 4) / 64 = 0.40625; the smaller wins and the image
                // is drawn 26×26.
                if (bitmapWidth > ClientRectangle.Width || buttonImage.Height > ClientRectangle.Height)
                {
                    zoomFit = (float)((float)(ClientRectangle.Width - ngX) - ngY) / (float)bitmapWidth;
                    if (zoomFit > (float)((float)(ClientRectangle.Height - ngX) - ngY) / (float)buttonImage.Height)
                    {
                        zoomFit = (float)((float)(ClientRectangle.Height - ngX) - ngY) / (float)buttonImage.Height;
                    }
                }
                else if (bImageZoomFit)
                {
                    // Same fit for an image that already fits, so it grows: a 16×16 image in a
                    // 40×40 Double-frame button gets (40 − 4) / 16 = 2.25 and is drawn 36×36.
                    zoomFit = (float)((float)(ClientRectangle.Width - ngX) - ngY) / (float)bitmapWidth;
                    if (zoomFit > (float)((float)(ClientRectangle.Height - ngX) - ngY) / (float)buttonImage.Height)
                    {
                        zoomFit = (float)((float)(ClientRectangle.Height - ngX) - ngY) / (float)buttonImage.Height;
                    }
                }
                // Centres along the axis the image would share with text; the step below centres
                // the other axis, so an image-only button with either option set ends centred both
                // ways.
                if (bImageZoomFit || bImageMiddle)
                {
                    if (imageNextText)
                    {
                        ngX = (ClientRectangle.Width - (int)((float)bitmapWidth * zoomFit)) / 2;
                    }
                    else
                    {
                        ngY = (ClientRectangle.Height - (int)((float)buttonImage.Height * zoomFit)) / 2;
                    }
                }
            }

            if (fButtonState == tButtonState.Down || fButtonState == tButtonState.StayDown)
            {
                // Pressed images move 1 pixel down-right; a two-frame image with ImageChangeClick
                // shows its right-hand frame while pressed.
                downOffset = 1;
                if (imageFromTwoBitmap && bImageChangeClick) picLeft = bitmapWidth;
            }

            if (!bImageChangeClick && bImageChecked)
            {
                // With ImageChangeClick off, the checked flag, not the pressed state, selects the
                // right-hand frame.
                picLeft = bitmapWidth;
            }

            // Centres across the axis the image does not share with text: vertically when beside
            // the text, horizontally when above it. The other coordinate keeps its margin unless
            // set above, so an image above text sits at the top, 1 or 2 pixels down.
            if (imageNextText)
                ngY = (ClientRectangle.Height - (int)((float)buttonImage.Height * zoomFit)) / 2;
            else
                ngX = (ClientRectangle.Width - (int)((float)bitmapWidth * zoomFit)) / 2;

            if (bTransparent)
            {
                // Copies the visible frame into a temporary bitmap of source size, so the colour
                // key and scaling apply to that frame only; the copy is disposed after drawing.
                Bitmap bm = new Bitmap(bitmapWidth, buttonImage.Height);
                using (Graphics gtr = Graphics.FromImage(bm))
                {
                    gtr.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    gtr.DrawImage(buttonImage, new Rectangle(0, 0, bitmapWidth, buttonImage.Height), new Rectangle(picLeft, 0, bitmapWidth, buttonImage.Height), GraphicsUnit.Pixel);
                }

                // The key colour is the top-left pixel of the visible frame. GetPixel needs a
                // Bitmap; for another Image type, or a failing read, the exception is swallowed
                // and any key from an earlier draw stays in use.
                try
                {
                    Color c = ((Bitmap)buttonImage).GetPixel(picLeft, 0);
                    imAttr.SetColorKey(c, c);
                }
                catch
                {
                }

                // The destination is the scaled frame size rounded to whole pixels; the source is
                // the whole temporary bitmap, drawn through the colour key.
                gr.DrawImage(bm,
                    new Rectangle(ngX + downOffset, ngY + downOffset, Convert.ToInt32(bitmapWidth * zoomFit), Convert.ToInt32(buttonImage.Height * zoomFit)),
                    0, 0, bm.Width, bm.Height, GraphicsUnit.Pixel, imAttr);

                bm.Dispose();
            }
            else
            {
                // Draws the chosen frame, from picLeft and bitmapWidth wide, straight from the
                // image, scaled by zoomFit with the size truncated.
                gr.DrawImage(buttonImage,
                    new Rectangle(ngX + downOffset, ngY + downOffset, (int)((float)bitmapWidth * zoomFit), (int)((float)buttonImage.Height * zoomFit)),
                    new Rectangle(picLeft, 0, bitmapWidth, buttonImage.Height), GraphicsUnit.Pixel);
            }
        }
        /// <summary>
        /// Rajzolás keret
        /// </summary>
        protected virtual void DrawFrame(Graphics gr, Color c1, Color c2, Color c3, Color c4)
        {
            // The pen is reset first because a focus rectangle from an earlier call leaves it
            // dashed.
            fBorderPen.Width = 1; fBorderPen.DashStyle = DashStyle.Solid;
            tBorderStyle BorderStyle2 = fBorderStyle;
            // The global flat style folds Single and Double to Once; None and BottomLine keep
            // their own look.
            if (VELRETORColors.bStyleFlat && (int)BorderStyle2 > 1 && BorderStyle2 != tBorderStyle.BottomLine) BorderStyle2 = tBorderStyle.Once;
            // Double draws three nested rings: outer c3 top-left against c4 bottom-right, stopping
            // iCorner pixels short of each corner, then c2 against c3, then c1 against c2.
            if (BorderStyle2 == tBorderStyle.Double)
            { // 3D, mindkét fele lenyom
                fBorderPen.Color = c3;
                gr.DrawLine(fBorderPen, iCorner, 0, Width - 1 - iCorner, 0);
                gr.DrawLine(fBorderPen, 0, iCorner, 0, Height - 1 - iCorner);
                fBorderPen.Color = c4;
                gr.DrawLine(fBorderPen, Width - 1, iCorner, Width - 1, Height - 1 - iCorner);
                gr.DrawLine(fBorderPen, iCorner, Height - 1, Width - 1 - iCorner, Height - 1);
                fBorderPen.Color = c2;
                gr.DrawLine(fBorderPen, 1, 1, Width - 2, 1); gr.DrawLine(fBorderPen, 1, 1, 1, Height - 2);
                fBorderPen.Color = c3;
                gr.DrawLine(fBorderPen, Width - 2, 1, Width - 2, Height - 2); gr.DrawLine(fBorderPen, 1, Height - 2, Width - 2, Height - 2);
                fBorderPen.Color = c1;
                gr.DrawLine(fBorderPen, 2, 2, Width - 3, 2); gr.DrawLine(fBorderPen, 2, 2, 2, Height - 3);
                fBorderPen.Color = c2;
                gr.DrawLine(fBorderPen, Width - 3, 2, Width - 3, Height - 3); gr.DrawLine(fBorderPen, 3, Height - 3, Width - 3, Height - 3);
            }
            else if (BorderStyle2 == tBorderStyle.Single)
            { // 3D, de csak kifele süllyed
                // Single draws two rings, outer c2 against c3 with the corner gap, inner c1
                // against c2.
                fBorderPen.Color = c2;
                gr.DrawLine(fBorderPen, iCorner, 0, Width - 1 - iCorner, 0);
                gr.DrawLine(fBorderPen, 0, iCorner, 0, Height - 1 - iCorner);
                fBorderPen.Color = c3;
                gr.DrawLine(fBorderPen, Width - 1, iCorner, Width - 1, Height - 1 - iCorner);
                gr.DrawLine(fBorderPen, iCorner, Height - 1, Width - 1 - iCorner, Height - 1);
                fBorderPen.Color = c1;
                gr.DrawLine(fBorderPen, 1, 1, Width - 2, 1); gr.DrawLine(fBorderPen, 1, 1, 1, Height - 2);
                fBorderPen.Color = c2;
                gr.DrawLine(fBorderPen, Width - 2, 1, Width - 2, Height - 2); gr.DrawLine(fBorderPen, 1, Height - 2, Width - 2, Height - 2);
            }
            else if (BorderStyle2 == tBorderStyle.Once)
            { // flat
                // Once draws a one-pixel outline, c2 on top and left, c3 on right and bottom,
                // closed at the corners.
                fBorderPen.Color = c2;
                gr.DrawLine(fBorderPen, 0, 0, Width - 1, 0); gr.DrawLine(fBorderPen, 0, 0, 0, Height - 1);
                fBorderPen.Color = c3;
                gr.DrawLine(fBorderPen, Width - 1, 0, Width - 1, Height - 1); gr.DrawLine(fBorderPen, 0, Height - 1, Width - 1, Height - 1);
            }
            else if (BorderStyle2 == tBorderStyle.BottomLine)
            { // only the bottom line
                fBorderPen.Color = c3;
                gr.DrawLine(fBorderPen, 0, Height - 1, Width - 1, Height - 1);
            }

            // Focus rectangle in ForeColor, inset 3 pixels when up; while pressed the whole
            // rectangle moves 1 pixel down-right, following the text and image.
            if (Focused && visibleFocus)
            {
                fBorderPen.Width = 1; fBorderPen.DashStyle = DashStyle.Dash;
                fBorderPen.Color = ForeColor;
                int x, y, w, h;
                if (fButtonState == tButtonState.Up || fButtonState == tButtonState.StayUp)
                {
                    x = 3; y = 3; w = Width - 4; h = Height - 4;
                }
                else
                {
                    x = 4; y = 4; w = Width - 3; h = Height - 3;
                }
                gr.DrawLine(fBorderPen, x, y, x, h);
                gr.DrawLine(fBorderPen, x, h, w, h);
                gr.DrawLine(fBorderPen, w, h, w, y);
                gr.DrawLine(fBorderPen, w, y, x, y);
            }
        }

        /// <summary>
        /// Pen flags from the previous pointer message, compared in GetPointerPenInfo; updated only
        /// while touch debugging is on.
        /// </summary>
        private WinCEAPI.PEN_FLAGS penInfoSave;
        /// <summary>
        /// DateTime.Now ticks of the last pointer-down; OnMouseDown treats a mouse press within
        /// 1,000,000 ticks (100 ms) of it as coming from touch.
        /// </summary>
        private long lastPointerTime = 0;

        /// <summary>
        /// Iterator: no code runs until enumeration starts, so GetTouchInputInfo is called on the
        /// first MoveNext, and the finally block closes the touch handle once enumeration ends or
        /// the enumerator is disposed, which the foreach in WndProc does.
        /// </summary>
        private IEnumerable<TouchEventArgs> DecodeMessage(IntPtr hWnd, Int32 msg, IntPtr wParam, IntPtr lParam, float dpiX, float dpiY)
        {
          // The low word of wParam is the number of contacts in this message; the input array is
          // sized to it.
          UInt32 inputCount = (UInt32)WinCEAPI.LOWORD(wParam);
          WinCEAPI.TOUCHINPUT[] inputs = new WinCEAPI.TOUCHINPUT[inputCount];
            try
            {
                // A failed read throws; the handle is still closed by finally, and the exception
                // leaves WndProc through its foreach.
                if (!WinCEAPI.GetTouchInputInfo(lParam, inputCount, ref inputs))
                {
                    throw new Exception("Error calling GetTouchInputInfo API");
                }

                Control hwnd = this;
                for (int i = 0; i < (long)inputCount; ++i)
                {
                    // One TouchEventArgs per contact, built with the DPI values cached by the
                    // constructor.
                    var args = new TouchEventArgs(hwnd, dpiX, dpiY, ref inputs[i]);
                    yield return args;
                }
            }
            finally
            {
                WinCEAPI.CloseTouchInputHandle(lParam);
            }
        }

        /// <summary>
        /// Handles touch and pointer messages before default processing, classifies mouse messages
        /// by origin and swallows right-button messages.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            bool msghandled = false;
          
            switch (m.Msg)
            {
                // Contacts are dispatched in order; a contact carrying down, move and up flags
                // raises all three in that order. The message is answered with 1 and base.WndProc
                // is not called, so default handling never sees WM_TOUCH.
                case 0x0240: //WM_TOUCH
                    msghandled = true;
                    foreach (var arg in DecodeMessage(m.HWnd, m.Msg, m.WParam, m.LParam, dpiX, dpiY))
                    {
                        if (arg.IsTouchDown)
                        {
                            // Set before OnTouchDown runs, so the OnPointerUp of the same press
                            // leaves the release to OnTouchUp.
                            bIsTouchEvent = true;
                            OnTouchDown(arg);
                            TouchDown?.Invoke(this, arg);
                        }
                        if (arg.IsTouchMove)
                        {
                            OnTouchMove(arg);
                            TouchMove?.Invoke(this, arg);
                        }
                        if (arg.IsTouchUp)
                        {
                            OnTouchUp(arg);
                            TouchUp?.Invoke(this, arg);
                        }
                    }
                    m.Result = new IntPtr(1);
                    return;

                case 0x0249: //WM_POINTERENTER
                    // A pointer entering starts a new sequence with no WM_TOUCH press seen yet.
                    bIsTouchEvent = false;
                    break;

                case 0x0246: //WM_POINTERDOWN
                    var es = new PointerEventArgs(m.LParam, m.WParam);
                    // The down location becomes the reference for PointerMove filtering.
                    argSave = es;
                    GetPointerPenInfo(es.PenInfo);
                    OnPointerDown(es);
                    PointerDown?.Invoke(this, es);
                    break;

                case 0x0247: //WM_POINTERUP                 
                    var eu = new PointerEventArgs(m.LParam, m.WParam);
                    GetPointerPenInfo(eu.PenInfo);
                    OnPointerUp(eu);
                    PointerUp?.Invoke(this, eu);
                    break;

                case 0x0245: //WM_POINTERUPDATE
                    var em = new PointerEventArgs(m.LParam, m.WParam);
                    GetPointerPenInfo(em.PenInfo);
                    OnPointerMove(em);
                    // argSave is null until the first pointer-down, so moves before it are not
                    // raised; afterwards PointerMove fires only on a changed location, which then
                    // becomes the new reference. OnPointerMove runs for every update.
                    if (argSave != null && argSave.Location.Equals(em.Location) == false)
                    {
                        argSave = em;
                        PointerMove?.Invoke(this, em);
                    }
                    break;

                case 0x0200: //WM_MOUSEMOVE
                case 0x0201: //WM_LBUTTONDOWN
                case 0x0202: //WM_LBUTTONUP
                case 0x0204: //WM_RBUTTONDOWN
                case 0x0205: //WM_RBUTTONUP
                    {
                        // Reset first, then set when the message extra info contains all bits of
                        // the mask; the pointer size picks a 64- or 32-bit read of the same value.
                        bMouseFromTouch = false;
                        if (System.IntPtr.Size == 8)
                        {
                            if ((WinCEAPI.GetMessageExtraInfo().ToInt64() & 0xFF515700L) == 0xFF515700L)
                            {
                                bMouseFromTouch = true;
                            }
                        }
                        else
                        {
                            if ((WinCEAPI.GetMessageExtraInfo().ToInt32() & 0xFF515700L) == 0xFF515700L)
                            {
                                bMouseFromTouch = true;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Any message number not handled above whose bits include all of 0x0240, the pointer
            // messages 0x0245 to 0x0249 among them, gets a preset result of 1 before being passed
            // on.
            if ((m.Msg & 0x0240) == 0x0240 && msghandled == false) m.Result = new IntPtr(1);
            //WM_NCRBUTTONDOWN, WM_NCRBUTTONUP, WM_RBUTTONDOWN, WM_RBUTTONUP, WM_RBUTTONDBLCLK, WM_NCRBUTTONDBLCLK
            if (m.Msg == 0x00A4 || m.Msg == 0x00A5 || m.Msg == 0x0204 || m.Msg == 0x0205 || m.Msg == 0x0206 || m.Msg == 0x00A6)
            {
                m.Result = new IntPtr(1);
                return;
            }

            base.WndProc(ref m);

        }

        /// <summary>
        /// While touch debugging is on, logs changes of the pen's barrel, eraser and inverted
        /// flags, each line showing the new value against the saved one.
        /// </summary>
        private void GetPointerPenInfo(WinCEAPI.POINTER_PEN_INFO penInfo)
        {
            // With debugging off it returns before penInfoSave is updated, so the first message
            // after turning it on compares against a stale value.
            if (Config.Debug.DebugTouch == false) return;

            if (penInfoSave != penInfo.PenFlags)
            {
                var barrelNew = (penInfo.PenFlags & WinCEAPI.PEN_FLAGS.BARREL) == WinCEAPI.PEN_FLAGS.BARREL;
                var barrelOld = (penInfoSave & WinCEAPI.PEN_FLAGS.BARREL) == WinCEAPI.PEN_FLAGS.BARREL;
                var eraserNew = (penInfo.PenFlags & WinCEAPI.PEN_FLAGS.ERASER) == WinCEAPI.PEN_FLAGS.ERASER;
                var eraserOld = (penInfoSave & WinCEAPI.PEN_FLAGS.ERASER) == WinCEAPI.PEN_FLAGS.ERASER;
                var invertedNew = (penInfo.PenFlags & WinCEAPI.PEN_FLAGS.INVERTED) == WinCEAPI.PEN_FLAGS.INVERTED;
                var invertedOld = (penInfoSave & WinCEAPI.PEN_FLAGS.INVERTED) == WinCEAPI.PEN_FLAGS.INVERTED;

                Config.Debug.Write(
                    "Stylus változás van! " + barrelNew + "/" + barrelOld +
                    "Eraser: " + eraserNew + "/" + eraserOld +
                    "Inverted: " + invertedNew + "/" + invertedOld +
                    " " + penInfo.PointerInfo.ButtonChangeType);

                // A flag now set is logged as pressed; a flag set before and clear now is logged
                // as released.
                if (barrelNew)
                {
                    Config.Debug.Write("Stylus oldalsó gomb (barrel button) megnyomva!");
                }
                else if (barrelOld)
                {
                    Config.Debug.Write("Stylus barrel button felengedve!");
                }

                if (eraserNew)
                {
                    Config.Debug.Write("Stylus radír gomb megnyomva (Eraser)!");
                }
                else if (eraserOld)
                {
                    Config.Debug.Write("Stylus Eraser button felengedve!");
                }

                if (invertedNew)
                {
                    Config.Debug.Write("Stylus fejjel lefelé van (inverted)!");
                }
                else if (invertedOld)
                {
                    Config.Debug.Write("Stylus inverted button felengedve!");
                }
            }

            // Saved for the next message's comparison.
            penInfoSave = penInfo.PenFlags;
        }

        /// <summary>
        /// Ends a WM_TOUCH press: clears bdown, returns Down to Up, leaves StayDown and StayUp
        /// unchanged, plays a new release sound if configured and repaints. It does not reset
        /// is_Touched or bIsTouchEvent.
        /// </summary>
        protected virtual void OnTouchUp(TouchEventArgs e)
        {
            if (Config.Debug.DebugTouch)
            {
                Config.Debug.Write("Button OnTouchUp " + Name + " " + e.Id + " prim:" + e.IsPrimaryContact + " " + e.IsTouchDown +
                    "/" + e.ContactSize.HasValue + "/" + e.IsTouchNoCoalesce + 
                    " down:" + bdown +
                    " " + fButtonState.ToString());
            }

            bdown = false;
            if (fButtonState == tButtonState.Down)
            {
                fButtonState = tButtonState.Up;
                EventButtonStateChangedFire();
            }
            if (Config.EnableButtonClick == AudioByClick.Up || Config.EnableButtonClick == AudioByClick.Both) { Sound clickSound = new Sound(AudioFiles.ButtonClickAudio); clickSound.Play(); }
            Invalidate();
        }

        protected virtual void OnTouchDown(TouchEventArgs e)
        {
            if (Config.Debug.DebugTouch)
            {
                Config.Debug.Write("Button OnTouchDown " + Name + " " + e.Id + " prim:" + e.IsPrimaryContact + " " + e.IsTouchDown +
                    "/" + e.ContactSize.HasValue + "/" + e.IsTouchNoCoalesce + 
                    " down:" + bdown + 
                    " " + fButtonState);
            }

            bIsTouchEvent = true;

            // Skipped while a pointer-down has been seen without its pointer-up, so a press
            // already applied by OnPointerDown is not applied again.
            if (is_Touched == false)
            {
                bdown = true;
                // With InactivVisible on, a press only flips the inactive flag; state, sound and
                // focus are untouched.
                if (InactivVisible)
                {
                    bInactiv = !bInactiv;
                }
                else
                {
                    // Up with EnableStay off becomes Down; with it on, Up becomes StayDown and the
                    // next press turns StayDown or Down into StayUp. Without EnableStay a press on
                    // a button already down changes nothing.
                    if (fButtonState == tButtonState.Up || fButtonState == tButtonState.StayUp)
                    {
                        if (bEnableStay)
                            fButtonState = tButtonState.StayDown;
                        else
                            fButtonState = tButtonState.Down;
                        EventButtonStateChangedFire();
                    }
                    else
                    {
                        if (bEnableStay)
                        {
                            fButtonState = tButtonState.StayUp;
                            EventButtonStateChangedFire();
                        }
                    }
                    // The down sound plays for EnableBeepByDown or when the global setting asks
                    // for press sounds.
                    if (bEnBeep || Config.EnableButtonClick == AudioByClick.Down || Config.EnableButtonClick == AudioByClick.Both) soundClick.Play();
                    // Focus changes only on active presses and only when CaptureFocus allows it.
                    if (captureFocus && !Focused) Focus();
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Empty hook for derived classes; TouchMove is still raised after it.
        /// </summary>
        protected virtual void OnTouchMove(TouchEventArgs e)
        {

        }

        /// <summary>
        /// True from a pointer-down until its pointer-up; while set, WM_TOUCH downs are ignored.
        /// </summary>
        private bool is_Touched = false;

        /// <summary>
        /// Last down or raised move location, used to suppress PointerMove when the pointer has not
        /// moved.
        /// </summary>
        private PointerEventArgs argSave;

        /// <summary>
        /// Applies the same press logic as OnTouchDown, but always, and marks is_Touched so the
        /// WM_TOUCH down for the same press is skipped.
        /// </summary>
        protected virtual void OnPointerDown(PointerEventArgs eventData)
        {
            // Recorded first so OnMouseDown can recognise the mouse message that follows this
            // press.
            lastPointerTime = DateTime.Now.Ticks;
            if (Config.Debug.DebugTouch)
            {
                Config.Debug.Write("Button OnPointerDown " + Name + " " + eventData.Id + " focus:" + Focused + " " + fButtonState.ToString() + DateTime.Now.ToString(" mm:ss.fffff"));
            }

            is_Touched = true;
            bdown = true;
            saveId = (int)eventData.Id;

            if (InactivVisible)
            {
                bInactiv = !bInactiv;
            }
            else
            {
                if (fButtonState == tButtonState.Up || fButtonState == tButtonState.StayUp)
                {
                    if (bEnableStay)
                        fButtonState = tButtonState.StayDown;
                    else
                        fButtonState = tButtonState.Down;
                    EventButtonStateChangedFire();
                }
                else
                {
                    if (bEnableStay)
                    {
                        fButtonState = tButtonState.StayUp;
                        EventButtonStateChangedFire();
                    }
                }
                if (bEnBeep || Config.EnableButtonClick == AudioByClick.Down || Config.EnableButtonClick == AudioByClick.Both) soundClick.Play();
                if (captureFocus && !Focused) Focus();
            }
            Invalidate();


        }

        /// <summary>
        /// Clears is_Touched, then releases only when no WM_TOUCH down was seen; otherwise
        /// OnTouchUp performs the release.
        /// </summary>
        protected virtual void OnPointerUp(PointerEventArgs eventData)
        {
            is_Touched = false;
            if (Config.Debug.DebugTouch)
            {
                Config.Debug.Write("Button OnPointerUp " + eventData.Id + " focus:" + Focused + " " + bIsTouchEvent + " down:" + bdown + " " + fButtonState.ToString());
            }

            if (bIsTouchEvent == false)
            {
                bdown = false;
                if (fButtonState == tButtonState.Down)
                {
                    fButtonState = tButtonState.Up;
                    EventButtonStateChangedFire();
                }
                if (Config.EnableButtonClick == AudioByClick.Up || Config.EnableButtonClick == AudioByClick.Both) { Sound clickSound = new Sound(AudioFiles.ButtonClickAudio); clickSound.Play(); }
                Invalidate();
            }

        }

        /// <summary>
        /// Empty hook for derived classes, called on every pointer update.
        /// </summary>
        protected virtual void OnPointerMove(PointerEventArgs eventData)
        {
        }

        /// <summary>
        /// Left empty so the framework does not erase the background before OnPaint; every OnPaint
        /// clears the whole surface itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The buffer Graphics is created in the constructor and recreated by OnResize; without
            // it nothing is painted, and base.OnPaint is skipped too.
            if (graphicsBuffer == null) return;

            if (DoubleBuffered)
            {
                // Inactive buttons in visible mode show a white face with a red cross and no text
                // or image; the border is still drawn below.
                if (bInactivVis && bInactiv)
                {
                    e.Graphics.Clear(Color.White);
                    e.Graphics.DrawLine(Config.PenRed, 0, 0, Width, Height);
                    e.Graphics.DrawLine(Config.PenRed, 0, Height, Width, 0);
                }
                else
                {
                    // Disabled uses BackColor; pressed uses fSelBackColor, or the shared selected
                    // colour when it is Empty; a checked transparent image with ImageChangeClick
                    // off uses that same pressed colour; anything else uses BackColor.
                    if (Enabled == false)
                    {
                        e.Graphics.Clear(this.BackColor);
                    }
                    else
                    {
                        if (fButtonState == tButtonState.Down || fButtonState == tButtonState.StayDown)
                        {
                            if (fSelBackColor.Equals(Color.Empty))
                            {
                                e.Graphics.Clear(VELRETORColors.SelectedBackColor);
                            }
                            else
                            {
                                e.Graphics.Clear(fSelBackColor);
                            }
                        }
                        else if (!bImageChangeClick && bImageChecked && bTransparent)
                        {
                            if (fSelBackColor.Equals(Color.Empty))
                            {
                                e.Graphics.Clear(VELRETORColors.SelectedBackColor);
                            }
                            else
                            {
                                e.Graphics.Clear(fSelBackColor);
                            }

                        }
                        else
                        {
                            e.Graphics.Clear(this.BackColor);
                        }
                    }

                    // Text is drawn before the image, so the image covers text where they overlap.
                    DrawText(e.Graphics);
                    DrawImage(e.Graphics);
                }

                // The outermost rectangle takes the parent's back colour, or ControlDark without a
                // parent, so corner pixels left by a rounded frame blend with the parent. Disabled
                // uses gray text, or the parent colour in flat style.
                fBorderPen.Width = 1; fBorderPen.DashStyle = DashStyle.Solid;
                if (Enabled)
                {
                    if (Parent != null)
                        fBorderPen.Color = Parent.BackColor;
                    else
                        fBorderPen.Color = SystemColors.ControlDark;
                }
                else
                {
                    if (VELRETORColors.bStyleFlat && Parent != null)
                        fBorderPen.Color = Parent.BackColor;
                    else
                        fBorderPen.Color = SystemColors.GrayText;
                    // OperationIs overrides any disabled border colour with gray text.
                    if (OperationIs) fBorderPen.Color = SystemColors.GrayText;
                }
                e.Graphics.DrawLine(fBorderPen, 0, 0, Width, 0); e.Graphics.DrawLine(fBorderPen, 0, 0, 0, Height);
                e.Graphics.DrawLine(fBorderPen, 0, Height, Width, Height); e.Graphics.DrawLine(fBorderPen, Width, Height, Width, 0);
                // Frame shades are integer fractions of BorderColor: for (160, 160, 160) they are
                // 140 (7/8), 120 (6/8) and 100 (5/8). Released passes them brightest to darkest as
                // c1 to c4; pressed passes them in reverse, swapping light and dark edges.
                if (Enabled)
                {
                    if (fButtonState == tButtonState.Down || fButtonState == tButtonState.StayDown)
                        DrawFrame(e.Graphics, Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8),
                            Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8),
                            Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8),
                            fBorderColor);
                    else
                        DrawFrame(e.Graphics, fBorderColor,
                            Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8),
                            Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8),
                            Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8));
                }
                else
                { // ha letiltott akkor jobb alsó szűk sávost rajzol
                    e.Graphics.DrawLine(fBorderPen, 0, Height - 1, Width, Height - 1);
                    e.Graphics.DrawLine(fBorderPen, Width - 1, Height, Width - 1, 0);
                }
            }
            else
            {
                // Same drawing as the direct path, made into the back buffer and copied to the
                // screen in a single DrawImage at the end.
                if (bInactivVis && bInactiv)
                {
                    graphicsBuffer.Clear(Color.White);
                    graphicsBuffer.DrawLine(Config.PenRed, 0, 0, Width, Height);
                    graphicsBuffer.DrawLine(Config.PenRed, 0, Height, Width, 0);
                }
                else
                {
                    if (Enabled == false)
                    {
                        graphicsBuffer.Clear(this.BackColor);
                    }
                    else
                    {
                        if (fButtonState == tButtonState.Down || fButtonState == tButtonState.StayDown)
                        {
                            if (fSelBackColor.Equals(Color.Empty))
                            {
                                graphicsBuffer.Clear(VELRETORColors.SelectedBackColor);
                            }
                            else
                            {
                                graphicsBuffer.Clear(fSelBackColor);
                            }

                        }
                        else
                        {
                            if (!bImageChangeClick && bImageChecked && bTransparent)
                            {
                                if (fSelBackColor.Equals(Color.Empty))
                                {
                                    graphicsBuffer.Clear(VELRETORColors.SelectedBackColor);
                                }
                                else
                                {
                                    graphicsBuffer.Clear(fSelBackColor);
                                }

                            }
                            else
                            {
                                graphicsBuffer.Clear(this.BackColor);
                            }
                        }
                    }

                    DrawText(graphicsBuffer);
                    DrawImage(graphicsBuffer);
                }

                // Same border rules as the direct path.
                fBorderPen.Width = 1; fBorderPen.DashStyle = DashStyle.Solid;
                if (Enabled)
                {
                    if (Parent != null)
                        fBorderPen.Color = Parent.BackColor;
                    else
                        fBorderPen.Color = SystemColors.ControlDark;
                }
                else
                {
                    if (VELRETORColors.bStyleFlat && Parent != null)
                        fBorderPen.Color = Parent.BackColor;
                    else
                        fBorderPen.Color = SystemColors.GrayText;
                    if (OperationIs) fBorderPen.Color = SystemColors.GrayText;
                }
                graphicsBuffer.DrawLine(fBorderPen, 0, 0, Width, 0); graphicsBuffer.DrawLine(fBorderPen, 0, 0, 0, Height);
                graphicsBuffer.DrawLine(fBorderPen, 0, Height, Width, Height); graphicsBuffer.DrawLine(fBorderPen, Width, Height, Width, 0);
                if (Enabled)
                {
                    if (fButtonState == tButtonState.Down || fButtonState == tButtonState.StayDown)
                        DrawFrame(graphicsBuffer, Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8),
                            Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8),
                            Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8),
                            fBorderColor);
                    else
                        DrawFrame(graphicsBuffer, fBorderColor,
                            Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8),
                            Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8),
                            Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8));
                }
                else
                { // ha letiltott akkor jobb alsó szűk sávost rajzol
                    graphicsBuffer.DrawLine(fBorderPen, 0, Height - 1, Width, Height - 1);
                    graphicsBuffer.DrawLine(fBorderPen, Width - 1, Height, Width - 1, 0);
                }

                // Draw Backbuffer 
                e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            }
            // Called after all custom drawing, so Paint handlers draw on top of the button.
            base.OnPaint(e);
        }

        /// <summary>
        /// Acts only on a real size change: rebuilds the back buffer at the new size and enforces a
        /// 6×6 minimum.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (oldWidth != Width || oldHeight != Height)
            {
                oldWidth = Width;
                oldHeight = Height;

                if (!DoubleBuffered)
                {
                    // The old buffer and its Graphics are released before new ones are made, so
                    // they must not be used between these steps.
                    if (bitmapBuffer != null) { bitmapBuffer.Dispose(); bitmapBuffer = null; }
                    if (graphicsBuffer != null) { graphicsBuffer.Dispose(); graphicsBuffer = null; }
                }

                // Assigning Width or Height here raises a nested resize with the new size before
                // this call continues.
                if (Width < 6) Width = 6;
                if (Height < 6) Height = 6;

                if (!DoubleBuffered)
                {
                    // The buffer matches the control size, so the final DrawImage in OnPaint
                    // covers the whole control.
                    bitmapBuffer = new Bitmap(Width, Height);
                    graphicsBuffer = Graphics.FromImage(bitmapBuffer);
                }

                base.OnResize(e);
                Invalidate();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // Only logs while touch debugging is on; the click itself is raised by the base class.
            if (Config.Debug.DebugTouch) Config.Debug.Write("Button OnClick: " + Name + " e:" + e + " " + bLastMouseFromTouch + " down:" + bdown);
            base.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (Config.Debug.DebugTouch) Config.Debug.Write("Button OnDoubleClick: " + Name + " e:" + e + " " + bLastMouseFromTouch + " down:" + bdown);
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Acts on a mouse press only when neither this press nor the last single press came from
        /// touch, leaving touch presses to the touch and pointer paths.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (Config.Debug.DebugTouch)
            {
                Config.Debug.Write("Button OnmouseDown: " + Name + " mousetouch:" + bMouseFromTouch + "/" + bLastMouseFromTouch + " " + e.Button + "(" + e.Clicks + ") down:" + bdown + " " + fButtonState.ToString() + DateTime.Now.ToString(" mm:ss.fffff"));
            }

            // A double click's second press keeps the origin of the first, so a touch double tap
            // stays classed as touch.
            if (e.Clicks < 2) bLastMouseFromTouch = bMouseFromTouch;

            if (bMouseFromTouch == false)
            {
                // A press not marked as touch by the message info still counts as touch when it
                // follows a pointer-down within 100 ms.
                if ((DateTime.Now.Ticks - lastPointerTime) < 1000000)
                {
                    bMouseFromTouch = true;
                }
            }
            

            if (bLastMouseFromTouch == bMouseFromTouch && bMouseFromTouch == false)
            {
                // Same press logic as OnPointerDown: inactive toggle in visible mode, otherwise
                // state toggle, sound and focus.
                bdown = true;
                if (InactivVisible)
                {
                    bInactiv = !bInactiv;
                }
                else
                {
                    if (fButtonState == tButtonState.Up || fButtonState == tButtonState.StayUp)
                    {
                        if (bEnableStay)
                            fButtonState = tButtonState.StayDown;
                        else
                            fButtonState = tButtonState.Down;
                        EventButtonStateChangedFire();
                    }
                    else
                    {
                        if (bEnableStay)
                        {
                            fButtonState = tButtonState.StayUp;
                            EventButtonStateChangedFire();
                        }
                    }
                    if (bEnBeep || Config.EnableButtonClick == AudioByClick.Down || Config.EnableButtonClick == AudioByClick.Both) soundClick.Play();
                    if (captureFocus && !Focused) Focus();
                }
                Invalidate();
            }

            // The base class still raises MouseDown for every press, touch or not.
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (Config.Debug.DebugTouch)
            {
                Config.Debug.Write("Button OnMouseUp: " + Name + " mousetouch:" + bMouseFromTouch + " " + e.Button + "(" + e.Clicks + ") down:" + bdown + " " + fButtonState.ToString() + DateTime.Now.ToString(" mm:ss.fffff"));
            }

            // Touch-originated releases are left to OnTouchUp or OnPointerUp; a mouse release
            // returns Down to Up and leaves StayDown as it is.
            if (bMouseFromTouch == false)
            {
                bdown = false;
                if (fButtonState == tButtonState.Down)
                {
                    fButtonState = tButtonState.Up;
                    EventButtonStateChangedFire();
                }
                if (Config.EnableButtonClick == AudioByClick.Up || Config.EnableButtonClick == AudioByClick.Both) { Sound clickSound = new Sound(AudioFiles.ButtonClickAudio); clickSound.Play(); }
                Invalidate();
            }
            // Cleared on every mouse release so the next pointer release is handled by OnPointerUp
            // unless a new WM_TOUCH down arrives.
            bIsTouchEvent = false;

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Releases per-handle state: the colour key, the text lines and the touch registration.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            imAttr.ClearColorKey();
            if (Lines != null) { Array.Clear(Lines, 0, Lines.Length); Lines = null; }
            try
            {
                if (bCallRegTouchWindow)
                {
                    // Unregistration is attempted only after a registration attempt; any exception
                    // is swallowed and the flag cleared anyway.
                    WinCEAPI.UnregisterTouchWindow(Handle);
                }
                bCallRegTouchWindow = false;
            }
            catch { }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Repaints so DrawFrame adds or removes the focus rectangle.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus(e);
        }
        protected override void OnLostFocus(EventArgs e)
        {
            Invalidate();
            base.OnLostFocus(e);
        }
        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }
        /// <summary>
        /// Repaints because colours, background and border all depend on Enabled.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the buffers, pen and brush this control created. The glyph image is only
            // dropped, not disposed, so it stays usable by whoever supplied it.
            if (disposing)
            {
                if (components != null) components.Dispose();
                if (bitmapBuffer != null) { bitmapBuffer.Dispose(); bitmapBuffer = null; }
                if (graphicsBuffer != null) { graphicsBuffer.Dispose(); graphicsBuffer = null; }
                if (fBorderPen != null) fBorderPen.Dispose(); fBorderPen = null;
                buttonImage = null;
                if (fTextBrush != null) fTextBrush.Dispose(); fTextBrush = null;
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates the component container disposed in Dispose and sets a 10×10 starting size.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Size = new System.Drawing.Size(10, 10);
        }

        /// <summary>
        /// Default construktor
        /// </summary>
        public VELRETORButton()
        {
            // Enforces the same 6×6 minimum as OnResize before the buffer is created.
            if (Height < 6) Height = 6;
            if (Width < 6) Width = 6;

            if (bitmapBuffer != null) bitmapBuffer.Dispose();
            if (graphicsBuffer != null) graphicsBuffer.Dispose();
            // With DoubleBuffered the buffer is only 1×1, enough for graphicsBuffer to be
            // non-null, which OnPaint checks, and to read the DPI; otherwise it is 10×10 to match
            // InitializeComponent, and OnResize replaces it on any size change.
            if (DoubleBuffered)
            {
                bitmapBuffer = new Bitmap(1, 1);
            }
            else
            {
                bitmapBuffer = new Bitmap(10, 10);
            }
            graphicsBuffer = Graphics.FromImage(bitmapBuffer);

            // DPI is read once per process, from the first button created.
            if (dpiX == 0) { dpiX = graphicsBuffer.DpiX; dpiY = graphicsBuffer.DpiY; }

            InitializeComponent();

            // Reading Handle creates the window handle inside the constructor. Registration is
            // tried only while WinCEAPI.NoCallErrorRTW is true; a false return is only logged,
            // while an exception clears bCallRegTouchWindow and calls WinCEAPI.SetCallErrorRTW.
            try
            {
                bCallRegTouchWindow = true;
                if (WinCEAPI.NoCallErrorRTW)
                {
                    if (!WinCEAPI.RegisterTouchWindow(Handle, 0))
                    {
                        Config.Debug.Write("RegisterTouchWindow error: VELRETORButton");
                    }
                }
            }
            catch
            {
                bCallRegTouchWindow = false;
                WinCEAPI.SetCallErrorRTW();
            }
        }
    }
}
