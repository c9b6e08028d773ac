/*
 * A toggle switch control that draws itself into an off-screen bitmap. The bitmap holds a
 * background in the state colour, a raised segment covering the left third (off) or the right
 * third (on), and either a mark or an "I"/"0" label in the uncovered area. CheckSize sizes the
 * bitmap and the geometry, InvalidateAll renders into it, and OnPaint copies it to the screen and,
 * during a press, outlines the dragged segment at rectnew. The mouse, pointer and multi-touch
 * handlers share bDown, startX and bWasClickMove: a press without movement toggles the state,
 * while a drag toggles it only if the segment is released on the opposite half. Drawing objects
 * are released when the handle is destroyed and rebuilt when a new handle is created.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelmeDor
{
	/// <summary>
	/// Schalter
	/// </summary>
	public class SwitchControl : TouchEventControl
	{
		#region private fields
		/// <summary>
		/// Holds the fully drawn switch. CheckSize recreates it on every size change, and OnPaint
		/// copies it to the screen.
		/// </summary>
		private Bitmap bitmapBuffer = null;
		private Graphics graphicsBuffer = null;
		/// <summary>
		/// bChecked is the displayed state. bCheckUser is set just before a user gesture toggles
		/// the state, and reading CheckedByUsers clears it.
		/// </summary>
		private bool bChecked;
		private bool bCheckUser;
		/// <summary>
		/// True while a primary press or touch is active; during that time OnPaint also outlines
		/// rectnew.
		/// </summary>
		private bool bDown;
		private bool bVisValue;

		/// <summary>
		/// The size the buffer was last built for. Setting oldwidth to -1 forces the next CheckSize
		/// to rebuild it.
		/// </summary>
		private int oldwidth;
		private int oldheight;
		/// <summary>
		/// drawHeight is half the height and drawOffs is half the width beyond a square; together
		/// they place the check mark and cross. Example: at 161x29, drawHeight is 14 and drawOffs
		/// is (161-29)/2 = 66.
		/// </summary>
		private int drawHeight;
		private int drawOffs;

		/// <summary>
		/// Last pointer position and press start position, both in client coordinates. startX and
		/// startY are reset to -1 on release.
		/// </summary>
		private int mouseX; 
		private int mouseY;
		private int startX;
		private int startY;
		/// <summary>
		/// Running totals of the multi-touch movement deltas since the touch-down.
		/// </summary>
		private int sumX;
		private int sumY;
		/// <summary>
		/// Outline of the dragged segment: one third of the width wide and inset 2 pixels. Its Left
		/// edge decides the state when a drag is released.
		/// </summary>
		private Rectangle rectnew;

		private Color colorOn = Color.Green;
		private Color colorOff = Color.Red;
		private StringFormat sf = new StringFormat();
		private SolidBrush fBrushControl = new SolidBrush(SystemColors.Control);
		private SolidBrush fBrushText = new SolidBrush(SystemColors.Control);
		private Pen fpenDraw = new Pen(Color.White);
		private Pen fpenContr = new Pen(SystemColors.Control);

		/// <summary>
		/// Damit bein CheckStateChanged keine Akrobatik gemacht werden muss
		/// </summary>
		public int IndexItemNr = -1;

		/// <summary>
		/// While true, InvalidateAll only invalidates the control. The first OnPaint clears the
		/// flag and renders the buffer, so drawing waits until the control is actually painted.
		/// </summary>
		private bool bPaintFirst = true;
	
		private CancelEventHandler _check;	//OnCheckStateChanged

		/// <summary>
		/// Set once a press moves more than 2 pixels horizontally or more than the control height
		/// vertically. Release then uses the segment position instead of simply toggling.
		/// </summary>
		bool bWasClickMove;		//maus wurde Doppelklickt, also verschoben

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion private fields

		#region constructor
		/// <summary>
		/// znicniejter Konstrkuierer
		/// </summary>
		public SwitchControl()
		{
			this.DoubleBuffered = Config.DoubleBuffered;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			// Must run after InitializeComponent so that the buffer is built at the 161x29
			// designer size.
			CheckSize();
		}
		#endregion constructor

		#region event handling
		/// <summary>
		/// Handlers run after bChecked has already changed. Setting Cancel makes the Checked setter
		/// flip it back.
		/// </summary>
		public event CancelEventHandler CheckStateChanged
		{
			add	{	_check += value;}
			remove	{	_check -= value;	}
		}
		#endregion event handling

		#region public properti
		/// <summary>
		/// Ist es im Zustand gesetzt
		/// </summary>
		public bool Checked
		{
			get {return bChecked;}
			set
			{
				// Assigning the current value does nothing and raises no event.
				if(bChecked != value)
				{
					bChecked = value;
					CancelEventArgs e = new CancelEventArgs();
					if(_check != null) _check(this, e);
					if(e.Cancel == true)
					{
						// A cancelled change is reverted, but the buffer is still redrawn below.
						bChecked = !bChecked;
					}
					InvalidateAll();
				}//if(bChecked != value)
			}
		}//public bool Checked

		/// <summary>
		/// bisher nicht von Hand verändertl
		/// </summary>
		public bool CheckedByUsers
		{
			// A read-once flag: it reports whether the last toggle came from a user gesture, then
			// resets, so a second read returns false.
			get 
			{
				bool b = bCheckUser;
				bCheckUser = false;
				return b;
			}
		}

		/// <summary>
		/// When true, the uncovered area shows the text "I" or "0" instead of the check mark or
		/// cross.
		/// </summary>
		public bool VisibleValue
		{
			get { return bVisValue;}
			set
			{
				if(bVisValue != value)
				{
					bVisValue = value;
					InvalidateAll();
				}
			}
		}


		/// <summary>
		/// Text as "1" chaltet auf gesetzt, "0" löscht die Markierung
		/// </summary>
		public override string Text	
		{
			get 
			{
				return base.Text;
			}

			set 
			{
				// Unlike Checked, "1" and "0" set the state directly, with no CheckStateChanged
				// event and no way to cancel. Any other string only changes the text.
				base.Text = value;
				if( (value == "1") && (bChecked == false))
				{
					bChecked = true;
					InvalidateAll();
				}
				else if( (value == "0") && (bChecked == true))
				{
					bChecked = false;
					InvalidateAll();
				}
			}
		}
		#endregion public properti

		#region private method
		/// <summary>
		/// Zeichnet den gesammten Schalter
		/// </summary>
		private void InvalidateAll()
		{
			// Before the first paint, the buffer is left undrawn and the control is only
			// invalidated.
			if(bPaintFirst == false)
			{
				// Width / 3 is integer division before the result is stored as a double, so delta
				// is a whole number. Example: Width 161 gives 53.
				double delta = this.Width / 3; //Größe eines Teiles
				int puffx = 0;
				if(bChecked)
				{	//Schaltersegment rechts zeichnen
					fpenContr.Color = colorOn;
					// Filling with the state colour and then painting the segment in the control
					// colour leaves a 2-pixel coloured frame around the segment.
					graphicsBuffer.Clear(colorOn);
					graphicsBuffer.FillRectangle(fBrushControl, Width - Width/3 - 2, 2, Width/3, Height-4);

					// Setting the four corner pixels back to the state colour rounds off the
					// segment's corners.
					bitmapBuffer.SetPixel(Width - Width/3 - 2, 2, colorOn);
					bitmapBuffer.SetPixel(Width - 2 - 1, 2, colorOn);
					bitmapBuffer.SetPixel(Width - 2 - 1, Height - 2 - 1, colorOn);
					bitmapBuffer.SetPixel(Width - Width/3 - 2, Height - 2 - 1, colorOn);

					// The grip line sits at the segment centre. For Width 161, the segment starts
					// at 161-53-2 = 106, and 106+26.5 is converted to 132, because Convert.ToInt32
					// rounds halves to even.
					puffx = Convert.ToInt32(Width - Width/3 - 2 + delta / 2);
					// Segments wider than 10 pixels get three grip lines, at one quarter, one half
					// and three quarters of the segment; narrower ones get only the centre line.
					if(delta > 10)
					{
						graphicsBuffer.DrawLine(fpenContr, puffx, 5, puffx, Height - 5 - 1);
						puffx = Convert.ToInt32(Width - Width/3 - 2 + delta / 4);
						graphicsBuffer.DrawLine(fpenContr, puffx, 5, puffx, Height - 5 - 1);
						puffx = Convert.ToInt32(Width - Width/3 - 2 + delta * 3 / 4);
						graphicsBuffer.DrawLine(fpenContr, puffx, 5, puffx, Height - 5 - 1);
					}
					else
					{
						graphicsBuffer.DrawLine(fpenContr, puffx, 5, puffx, Height - 5 - 1);
					}
					if(bVisValue)
					{	//Masne was in das andere Feld malen
						// The label goes in the left third, the part the right-hand segment leaves
						// uncovered.
						graphicsBuffer.DrawString("I", Font, fBrushText, new RectangleF(1, 1, Width/3, Height - 2), sf);
					}
					else
					{	//Knopf malen
						// Two lines form a check mark. It goes down from the left, then up,
						// shifted right by drawOffs/2.
						graphicsBuffer.DrawLine(fpenDraw, drawOffs / 2, drawHeight, drawOffs /2 + drawHeight / 2, Height - drawHeight / 2);
						graphicsBuffer.DrawLine(fpenDraw, drawOffs / 2 + drawHeight / 2, Height - drawHeight / 2, drawOffs / 2 + drawHeight + drawHeight / 2, drawHeight / 2);
					}
				}
				else
				{	//Schaltersegment links zeichnen
					fpenContr.Color = colorOff;
					graphicsBuffer.Clear(colorOff);
					// When off, the segment spans x = 2 to 2 + Width/3.
					graphicsBuffer.FillRectangle(fBrushControl, 2, 2, Width/3, Height-4);

					bitmapBuffer.SetPixel(2, 2, colorOff);
					bitmapBuffer.SetPixel(2 + Width/3 - 1, 2, colorOff);
					bitmapBuffer.SetPixel(2 + Width/3 - 1, Height - 2 - 1, colorOff);
					bitmapBuffer.SetPixel(2, Height - 2 - 1, colorOff);

					puffx = Convert.ToInt32(2 + (delta / 2));
					if(delta > 10)
					{
						graphicsBuffer.DrawLine(fpenContr, puffx, 5, puffx, Height - 5 - 1);
						puffx = Convert.ToInt32(2 + delta / 4);
						graphicsBuffer.DrawLine(fpenContr, puffx, 5, puffx, Height - 5 - 1);
						puffx = Convert.ToInt32(2 + delta * 3 / 4);
						graphicsBuffer.DrawLine(fpenContr, puffx, 5, puffx, Height - 5 - 1);
					}
					else
					{
						graphicsBuffer.DrawLine(fpenContr, puffx, 5, puffx, Height - 5 - 1);
					}

					if(bVisValue)
					{//Nummer anzeigen lassen
						graphicsBuffer.DrawString("0", Font, fBrushText, new RectangleF(Width - Width/3, 1, Width/3, Height - 2), sf);
					}
					else
					{//Knopf anzeigen lassen
						// Two crossing lines draw a cross at the right end, inset by drawOffs/2.
						graphicsBuffer.DrawLine(fpenDraw, Width - drawHeight - drawOffs / 2, drawHeight / 2, Width - drawOffs / 2, Height - drawHeight / 2);
						graphicsBuffer.DrawLine(fpenDraw, Width - drawHeight - drawOffs / 2, Height - drawHeight / 2, Width - drawOffs / 2, drawHeight / 2);
					}
				}
                // Both branches end by invalidating; OnPaint then copies the buffer to the screen.
                this.Invalidate();
            }
            else
            {
				this.Invalidate();
			}
		}//private void InvalidateAll()
	
		/// <summary>
		/// räumt auf "Hinterlassen wir einen sauberen OP-Tisch"
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Each object is nulled after disposal. The null fBrushControl tells OnHandleCreated
			// to rebuild everything.
			if(bitmapBuffer != null)		bitmapBuffer.Dispose();
			bitmapBuffer = null;
			if(graphicsBuffer != null)		graphicsBuffer.Dispose();
			graphicsBuffer = null;

			if(fBrushControl != null)		fBrushControl.Dispose();
			fBrushControl = null;
			if(fBrushText != null)			fBrushText.Dispose();
			fBrushText = null;
			if(fpenDraw != null)			fpenDraw.Dispose();
			fpenDraw = null;
			if(fpenContr != null)			fpenContr.Dispose();
			fpenContr = null;
			if(sf != null)					sf.Dispose();
			sf = null;
			
			base.OnHandleDestroyed (e);
		}//protected override void OnHandleDestroyed(EventArgs e)

		/// <summary>
		/// legt die Zeichenmittel nach einem neuen Handle wieder an
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHandleCreated(EventArgs e)
		{
			// Recreates the drawing objects released in OnHandleDestroyed. Setting oldwidth to -1
			// makes CheckSize build a new buffer, and bPaintFirst defers rendering to the next
			// paint.
			if(fBrushControl == null)
			{
				sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				fBrushControl = new SolidBrush(SystemColors.Control);
				fBrushText = new SolidBrush(SystemColors.Control);
				fpenDraw = new Pen(Color.White);
				fpenContr = new Pen(SystemColors.Control);
				oldwidth = -1;
				CheckSize();
				bPaintFirst = true;
			}
			base.OnHandleCreated (e);
		}//protected override void OnHandleCreated(EventArgs e)

		/// <summary>
		/// zeichnet den Scahlter
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{	
			// Only the first paint renders the buffer; later paints copy it unless an earlier
			// InvalidateAll has already updated it.
			if(bPaintFirst)
			{
				bPaintFirst = false;
				InvalidateAll();
			}
			
			e.Graphics.DrawImage(bitmapBuffer, 0, 0);
			
			if(bDown)
			{
				// While pressed, the dragged segment outline is drawn over the buffer with the
				// 3-pixel white pen.
				e.Graphics.DrawRectangle(fpenDraw, rectnew);
			}
			base.OnPaint (e);
		}//protected override void OnPaint(PaintEventArgs e)

		/// <summary>
		/// neue Dimensionen einstellen
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			// The buffer is redrawn only when CheckSize actually rebuilt it, and only after the
			// base resize handling.
			bool b = CheckSize();
			base.OnResize (e);
			if(b) InvalidateAll();
		}

		/// <summary>
		/// Maus kommt runter
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
            // Only mouse input not flagged as MouseEventFromTouch starts a press here; flagged
            // events go straight to the base handler.
            if (!MouseEventFromTouch)
            {
                bDown = true;
                bWasClickMove = false;
                startX = e.X;
                startY = e.Y;
                // A press on an enabled control takes the focus.
                if ((Enabled == true) && (Focused == false))
                {
                    Focus();
                }
            }
			base.OnMouseDown (e);
		}//protected override void OnMouseDown(MouseEventArgs e)

		/// <summary>
		/// Maus geht wieder hoch
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
            if (!MouseEventFromTouch)
            {
                bDown = false;
                // After a drag, the state toggles only if the segment's left edge ends up on the
                // other half. Example at Width 161: when off, a Left of 90 (more than 80) turns
                // the switch on, while a Left of 60 only repaints to remove the outline.
                if (bWasClickMove)
                {
                    if ((rectnew.Left > (Width / 2)) != bChecked)
                    {
                        bCheckUser = true;
                        this.Checked = this.Checked == false;
                    }
                    else
                    {
                        this.Invalidate();
                    }
                }
                else
                {
                    // A tap toggles through the Checked setter, so CheckStateChanged fires and can
                    // cancel the change.
                    bCheckUser = true;
                    this.Checked = this.Checked == false;
                }

                // -1 marks that no press is in progress.
                startX = -1;
                startY = -1;
            }
			base.OnMouseUp (e);
		}//protected override void OnMouseUp(MouseEventArgs e)

		/// <summary>
		/// Maus wird bewegt
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
            if (MouseEventFromTouch)
                return;
			mouseX = e.X; 
			mouseY = e.Y;
			if(bDown)
			{
				if(bWasClickMove == false)
				{	//prüfen ob es ein Doppelklick war
					// The vertical movement must exceed the whole control height, so mainly
					// horizontal motion counts as a drag.
					if((Math.Abs(mouseX - startX) > 2) 
						|| (Math.Abs(mouseY - startY) > Height))
					{
						bWasClickMove = true;
					}
				}
				// The segment starts where it currently rests and moves by the pointer's
				// horizontal travel, clamped to the range 2 to Width-Width/3-2. Example at Width
				// 161: the range is 2..106, so an off switch moved by +50 puts Left at 52.
				int newX = 2;
				if(bChecked)
				{
					newX = Width - Width/3 - 2;
				}
				
				newX = newX + mouseX - startX;
				if(newX > Width - Width/3 - 2) newX = Width - Width/3 - 2;
				if(newX < 2) newX = 2;

				// The control is repainted only when the segment actually moves.
				if(rectnew.Left != newX)
				{
					rectnew.Location = new Point(newX, 2);
					this.Invalidate();
				}
			}//if(bDown)
			base.OnMouseMove (e);
		}//protected override void OnMouseMove(MouseEventArgs e)

        protected override void OnTouchDown(TouchEventArgs e)
        {
            base.OnTouchDown(e);
        }//protected override void OnTouchDown(TouchEventArgs e)

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
        }//protected override void OnTouchUp(TouchEventArgs e)

        protected override void OnTouchMove(TouchEventArgs e)
        {
            base.OnTouchMove(e);
        }//protected override void OnTouchMove(TouchEventArgs e)

        /// <summary>
        /// Same press logic as OnMouseDown, but only for the primary pointer, whose screen location
        /// is converted to client coordinates.
        /// </summary>
        protected override void OnPointerDown(PointerEventArgs eventData)
        {

            if (eventData.IsPointerPrimary)
            {
                bDown = true;
                bWasClickMove = false;

                Point p = this.PointToClient(eventData.Location);
                startX = p.X;
                startY = p.Y;

                if ((Enabled == true) && (Focused == false))
                {
                    Focus();
                }
            }
            base.OnPointerDown(eventData);
        }//protected override void OnPointerDown(PointerEventArgs eventData)


        protected override void OnPointerUp(PointerEventArgs eventData)
        {
            if (eventData.IsPointerPrimary)
            {
                this.PointToClient(eventData.Location);
                bDown = false;
                if (bWasClickMove)
                {
                    // Same release rule as for the mouse: the drag position decides the state, and
                    // a tap toggles it.
                    if ((rectnew.Left > (Width / 2)) != bChecked)
                    {
                        bCheckUser = true;
                        this.Checked = (this.Checked == false);
                    }
                    else
                    {
                        this.Invalidate();
                    }
                }
                else
                {
                    bCheckUser = true;
                    this.Checked = (this.Checked == false);
                }

                startX = -1;
                startY = -1;
            }
            base.OnPointerUp(eventData);
        }//protected override void OnPointerUp(PointerEventArgs eventData)

        protected override void OnPointerMove(PointerEventArgs eventData)
        {
            if (eventData.IsPointerPrimary)
            {
                // Mirrors OnMouseMove, using the primary pointer converted to client coordinates.
                Point p = this.PointToClient(eventData.Location);
                mouseX = p.X;
                mouseY = p.Y;
                if (bDown)
                {
                    if (bWasClickMove == false)
                    {   //prüfen ob es ein Doppelklick war
                        if ((Math.Abs(mouseX - startX) > 2)
                            || (Math.Abs(mouseY - startY) > Height))
                        {
                            bWasClickMove = true;
                        }
                    }
                    int newX = 2;
                    if (bChecked)
                    {
                        newX = Width - Width / 3 - 2;
                    }

                    newX = newX + mouseX - startX;
                    if (newX > Width - Width / 3 - 2) newX = Width - Width / 3 - 2;
                    if (newX < 2) newX = 2;

                    if (rectnew.Left != newX)
                    {
                        rectnew.Location = new Point(newX, 2);
                        this.Invalidate();
                    }
                }//if(bDown)
            }

            base.OnPointerMove(eventData);
        }//protected override void OnPointerMove(PointerEventArgs eventData)

        
        /// <summary>
        /// Mehrfachberührung das SELFW - DIALOG übernimmt diese
        /// </summary>
        /// <param name="control"></param>
        /// <param name="type">255 - up, 0 - down, 1-255 move</param>
        /// <param name="movex"></param>
        /// <param name="movey"></param>
        public override void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            // Type 0 starts a touch. Here movex and movey are treated as a screen position, and
            // the delta totals are reset.
            if (type == 0)
            {
                this.bDown = true;
                this.sumX = 0;
                this.sumY = 0;
                Point p = this.PointToClient(new Point(movex, movey));
                this.startX = p.X;
                this.startY = p.Y;
                if ((Enabled == true) && (Focused == false))
                {
                    Focus();
                }
            }
            // Later calls carry movement deltas, which are added to the totals. Type 255 ends the
            // touch.
            if ((type > 0) && (this.bDown == true))
            {
                sumX = sumX + movex;
                sumY = sumY + movey;
                if (type != 255)
                {
                    int newX = 2;
                    if (this.bChecked)
                    {
                        newX = Width - Width / 3 - 2;
                    }

                    // The position comes from the accumulated delta, not from the absolute pointer
                    // coordinates.
                    newX = newX + sumX;
                    if (newX > Width - Width / 3 - 2) newX = Width - Width / 3 - 2;
                    if (newX < 2) newX = 2;

                    if (rectnew.Left != newX)
                    {
                        rectnew.Location = new Point(newX, 2);
                        this.Invalidate();
                    }
                }//if(type > 0)
                else
                {	//Ende
                    this.bDown = false;
                    // This is true whenever sumX is non-zero. A touch with no net horizontal
                    // movement therefore ends without toggling, unlike a mouse tap.
                    if (this.startX != (this.startX + this.sumX))
                    {
                        if ((rectnew.Left > (Width / 2)) != bChecked)
                        {
                            this.bCheckUser = true;
                            this.Checked = (this.Checked == false);
                        }
                        else
                        {
                            this.Invalidate();
                        }
                    }

                    this.startX = -1;
                    this.startY = -1;
                }
            }//	if((this.bDown == true) && (type > 0))

            // The base class receives every call, whatever its type.
            base.MultiTouchMove(control, type, movex, movey);
        }//public override void MultiTouchMove(Control control, byte type, int movex, int movey)

		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
		}//protected override void OnClick(EventArgs e)

        protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick (e);
		}//protected override void OnDoubleClick(EventArgs e)
		
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }//protected override void WndProc(ref Message m)
		
		/// <summary>
		/// Größe im Speicher ändern
		/// </summary>
		/// <returns></returns>
		private bool CheckSize()
		{
			bool b = false;
			// The buffer is rebuilt only when the size changed and both dimensions are positive;
			// otherwise the old buffer stays and the method returns false.
			if(((Width != oldwidth) || (Height != oldheight)) && (Width > 0) && (Height > 0))
			{
				b = true;
				oldwidth = Width;
				oldheight = Height;
				// The 3-pixel width serves the drag outline, the check mark and the cross.
				fpenDraw.Width = 3;
				
				drawHeight = Height/2;
				// A control taller than it is wide gets no horizontal offset.
				drawOffs = (Width - Height) / 2;
				if(drawOffs < 0) drawOffs = 0;

				if(bitmapBuffer != null)		bitmapBuffer.Dispose();
				bitmapBuffer = null;
				if(graphicsBuffer != null)		graphicsBuffer.Dispose();
				graphicsBuffer = null;

				// The new buffer stays blank until InvalidateAll runs: OnResize calls it when this
				// method returns true, and otherwise the first paint does.
				bitmapBuffer = new Bitmap(Width, Height);
				graphicsBuffer = Graphics.FromImage(bitmapBuffer);

				// The drag outline is reset to the left segment position at the new size.
				rectnew = new Rectangle(2, 2, Width/3, Height - 4);
			}
			return b;
		}//private bool CheckSize()
		#endregion private method

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer components are released here. The brushes, pens and buffers are
			// handled in OnHandleDestroyed.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SwitchControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "SwitchControl";
			this.Size = new System.Drawing.Size(161, 29);
			this.ResumeLayout(false);

		}
		#endregion
	
	}//public class SwitchControl : TouchEventControl
}//namespace TelmeDor
