/*
 * Builds a vertical list of rows under a row of six header labels, inside a panel that can scroll.
 * Each row is a PickAndTranslateBox followed by two check boxes, Trigs and Trues. InitBoxes
 * discards and recreates every row whenever NrOfBoxes changes. It names each row's controls with
 * the row index and routes their Validated and CheckStateChanged events into one handler, which
 * raises Validated with that index. Save and Open stream the rows in the same order, box data then
 * the two check states, so NrOfBoxes must be set to the stored count first. BitLabel is a separate
 * painted label that draws itself onto a LineCtrl parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ServiceApps
{
    internal class AnalPickBoxes : Control
    {
        /// <summary>
        /// Always true, so InitBoxes creates panelPick on its first call and every row lives in
        /// that panel, which starts 20 pixels down, below the header labels.
        /// </summary>
        public readonly bool OwnPanel = true;
        /// <summary>
        /// Rows share one index across Boxes, Trigs and Trues. InitBoxes replaces all three arrays
        /// together with length NrOfBoxes and disposes the old elements.
        /// </summary>
        public PickAndTranslateBox[] Boxes = new PickAndTranslateBox[1];
        public TelmeDor.VELRETORCheckBox [] Trigs = new TelmeDor.VELRETORCheckBox[1];
        public TelmeDor.VELRETORCheckBox [] Trues = new TelmeDor.VELRETORCheckBox[1];
        /// <summary>
        /// Header columns: labels 0 to 3 sit over the box, and labels 4 and 5 sit over the Trigs
        /// and Trues check boxes.
        /// </summary>
        private Label[] labels = new Label[6];
        private Panel panelPick;

        private int fNrOfBoxes = 1;
        public int NrOfBoxes
        {
            get
            {
                return fNrOfBoxes;
            }
            set
            {
                // Rebuilds every row from scratch, so values currently in the boxes and check
                // boxes are lost. Set it before Open so the row count matches the stream.
                fNrOfBoxes = value;
                this.SuspendLayout();
                InitBoxes(false);
                this.ResumeLayout();
                Refresh();
            }
        }
        public int Lead
        {
            get
            {
                return fLead;
            }
            set
            {
                // Vertical distance between row tops. SetSizes moves the existing rows instead of
                // rebuilding them, so their contents survive. While it is 0, the default, every
                // row sits at the same y.
                fLead = value;
                this.SuspendLayout();
                SetSizes();
                this.ResumeLayout();
                Refresh();
            }
        }
        private int fLead;
        
        public bool VisibleHex
        {
            get
            {
                return bHex;
            }
            set
            {
                // Only the header texts over the check-box columns change; the check boxes
                // themselves stay visible.
                bHex = value;
                if (bHex)
                {
                    labels[4].Text = MelbeDor.PLC_Language.ServiceNumberHex;
                    labels[5].Text = "";
                }
                else
                {
                    labels[4].Text = MelbeDor.PLC_Language.ServiceMenuTrig;
                    labels[5].Text = MelbeDor.PLC_Language.ServiceNumberTrue;
                }
            }
        }

        private bool bHex = false;
        private Size BoxSize;
        private Size CheckSize;

        private bool bAutoScroll = false;
        public bool EnableAutoScroll
        {
            get
            {
                return bAutoScroll;
            }
            set
            {
                if (bAutoScroll != value)
                {
                    bAutoScroll = value;
                    try
                    {
                        if (panelPick != null)
                        {
                            if (bAutoScroll != panelPick.AutoScroll)
                            {
                                panelPick.AutoScroll = bAutoScroll;
                            }
                        }
                    }
                    catch {}
                }
            }
        }

        public AnalPickBoxes()
        {
            this.SuspendLayout();
            // Box size shrinks with the display scale factor: with ScaleDPI 1 a box is 400 by 32,
            // and with 2 it is 200 by 16. The check boxes keep a fixed 30 by 30.
            BoxSize = new Size(Convert.ToInt32(400 / TelmeDor.Config.ScaleDPI), Convert.ToInt32(32 / TelmeDor.Config.ScaleDPI));
            CheckSize = new Size(30, 30);

            for (int i = 0; i < 6; i++)
            {
                labels[i] = new Label();
                Controls.Add(labels[i]);
            }
            
            // Passes true because layout is already suspended here. It must run before
            // SetLanguageModified, which calls into each Boxes element.
            InitBoxes(true);

            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = false;
                if (i == 0)
                {
                    labels[i].TextAlign = ContentAlignment.MiddleLeft;
                }
                else
                {
                    labels[i].TextAlign = ContentAlignment.MiddleCenter;
                }
            }

            labels[0].Bounds = new System.Drawing.Rectangle(0, 0, 120, 20);
            labels[1].Bounds = new System.Drawing.Rectangle(120, 0, 130, 20);
            labels[2].Bounds = new System.Drawing.Rectangle(290, 0, 65, 20);
            labels[3].Bounds = new System.Drawing.Rectangle(355, 0, 40, 20);
            // With a 400-pixel box the check boxes start at x 405 and 435, the same x as header
            // labels 4 and 5.
            labels[4].Bounds = new System.Drawing.Rectangle(405, 0, 30, 20);
            labels[5].Bounds = new System.Drawing.Rectangle(435, 0, 30, 20);
            
            SetLanguageModified();
            this.ResumeLayout();
        }
        
        public void SetLanguageModified()
        {
            // Reapplies every header text from the current language strings, then lets each row
            // update its own texts. Columns 4 and 5 use the same two alternatives as VisibleHex.
            labels[0].Text = "  " + MelbeDor.PLC_Language.ServiceBitSetBox;
            labels[1].Text = MelbeDor.PLC_Language.ServiceBitSymbolicLabel;
            labels[2].Text = MelbeDor.PLC_Language.ServiceBitAddress;
            labels[3].Text = MelbeDor.PLC_Language.ServiceBit;
            if (bHex)
            {
                labels[4].Text = MelbeDor.PLC_Language.ServiceNumberHex;
                labels[5].Text = "";
            }
            else
            {
                labels[4].Text = MelbeDor.PLC_Language.ServiceMenuTrig;
                labels[5].Text = MelbeDor.PLC_Language.ServiceNumberTrue;
            }

            for (int i = 0; i < fNrOfBoxes; i++)
            {
                Boxes[i].SetLanguageModified();
            }
        }

        public void Open(System.IO.StreamReader sr)
        {
            // pg stays true only while every earlier row reports DataIsGood after its own Open.
            bool pg = true;
            for (int i = 0; i < NrOfBoxes; i++)
            {
                if (i == 0)
                {
                    Boxes[i].NoWarning = true;
                }
                else
                {
                    // Row i is opened with NoWarning equal to pg, which turns false once any
                    // earlier row fails DataIsGood. Example: if row 0 is good and row 1 is bad,
                    // row 1 opens with true, and row 2 and later rows open with false.
                    pg = pg && Boxes[i - 1].DataIsGood;
                    Boxes[i].NoWarning = pg;
                }
                // Stream order per row: whatever the box reads, then one line for Trigs and one
                // for Trues, which Save writes as True or False. Convert.ToBoolean throws
                // FormatException on any other text.
                Boxes[i].Open(sr);
                Trigs[i].Checked = Convert.ToBoolean(sr.ReadLine());
                Trues[i].Checked = Convert.ToBoolean(sr.ReadLine());
                if (i > 0)
                {
                    // The previous row's NoWarning is restored only after that row has served as
                    // input to pg. The last row is restored after the loop, so after Open every
                    // row has NoWarning true.
                    Boxes[i - 1].NoWarning = true;
                } 
            }
            if (NrOfBoxes > 0)
            {
                Boxes[NrOfBoxes - 1].NoWarning = true;
            }
            // Raises Validated once for the whole load. The sender is this control, so the index
            // is -1 unless this control's own Name starts with a digit.
            AnalPickBoxes_Validated(this, new System.EventArgs());
        }

        public void SetInitControls()
        {
            // Resets each row's box and clears both of its check boxes, then notifies subscribers
            // once, as Open does.
            for (int i = 0; i < NrOfBoxes; i++)
            {
                Boxes[i].SetInitControls();
                Trigs[i].Checked = false;
                Trues[i].Checked = false;
            }
            AnalPickBoxes_Validated(this, new System.EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (PickAndTranslateBox p in Boxes)
                {
                    if (p != null)
                    {
                        p.Dispose();
                    }
                }
                foreach (TelmeDor.VELRETORCheckBox nc in Trigs)
                {
                    if (nc != null)
                    {
                        nc.Dispose();
                    }
                }
                foreach (TelmeDor.VELRETORCheckBox nc in Trues)
                {
                    if (nc != null)
                    {
                        nc.Dispose();
                    }
                }
            }
            base.Dispose(disposing);
        }


        public void Save(System.IO.StreamWriter sw)
        {
            // Writes rows in the order Open reads them. The row count is not written, so the
            // reader's NrOfBoxes must match.
            for (int i = 0; i < NrOfBoxes; i++)
            {
                Boxes[i].Save(sw);
                sw.WriteLine(Trigs[i].Checked.ToString());
                sw.WriteLine(Trues[i].Checked.ToString());
            }
        }

        /// <summary>
        /// Receives the row index of the control that raised the event, or -1 when no index can be
        /// read from the sender's Name.
        /// </summary>
        public delegate void ValidatedDelegate(int index);
        public event ValidatedDelegate Validated;

        #region gdin
        public event PickAndTranslateBox.delGetPlcForm GetPlcForm;
        /// <summary>
        /// Handler attached to every box's GetPlcForm. It forwards the request to this control's
        /// own subscriber and yields null when none is attached.
        /// </summary>
        private MelbeDor.PlcForm AnalPickBoxes_GetPlcForm()
        {
            if (GetPlcForm != null)
            {
                return GetPlcForm();
            }
            else
            {
                return null;
            }
        }
        #endregion gdin

        private void SetSizes()
        {
            // Rows sit at y 0 inside panelPick, which itself starts below the 20-pixel header.
            // They start at 20 only when they sit directly on this control.
            int startY = 20;
            if (panelPick != null)
            {
                startY = 0;
            }

            for (int i = 0; i < fNrOfBoxes; i++)
            {
                Boxes[i].Bounds = new Rectangle(0, i * fLead + startY, BoxSize.Width, BoxSize.Height);
                // Check boxes are centred vertically on the box. With a 32-pixel box the offset is
                // (32 - 30) / 2 = 1. With a 16-pixel box it is -7, so the check box reaches above
                // the row top.
                Trigs[i].Bounds = new Rectangle(BoxSize.Width + 5, i * fLead + (BoxSize.Height - CheckSize.Height) / 2 + startY, CheckSize.Width, CheckSize.Height);
                Trues[i].Bounds = new Rectangle(BoxSize.Width + 5 + CheckSize.Width, i * fLead + (BoxSize.Height - CheckSize.Height) / 2 + startY, CheckSize.Width, CheckSize.Height);
            }
        }

        private void InitBoxes(bool nosuspend = false)
        {
            // nosuspend true means the caller has already suspended this control's layout, as the
            // constructor does.
            if (!nosuspend)
            {
                this.SuspendLayout();
            }

            int startY = 20;
            if (OwnPanel)
            {
                if (panelPick == null)
                {
                    panelPick = new Panel();
                    panelPick.Name = "panelPick";
                    panelPick.SuspendLayout();
                    // The panel fills the area under the header row, and the anchors keep it
                    // stretched when this control is resized.
                    panelPick.Bounds = new Rectangle(0, startY, this.Width, this.Height - startY);
                    panelPick.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    panelPick.AutoScroll = bAutoScroll;
                    if (!System.Windows.Forms.SystemInformation.TerminalServerSession)
                    {
                        // DoubleBuffered is protected on Control, so it is set by reflection. It
                        // is skipped in a Remote Desktop session.
                        typeof(Control).InvokeMember(
                            "DoubleBuffered",
                            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.SetProperty,
                            null,
                            panelPick,
                            new object[] { true });
                    }

                    this.Controls.Add(panelPick);
                }
                else
                {
                    panelPick.SuspendLayout();
                }
                // Reapplies the scroll setting in case EnableAutoScroll changed while the panel
                // was being rebuilt or before it existed.
                if (bAutoScroll != panelPick.AutoScroll)
                {
                    panelPick.AutoScroll = bAutoScroll;
                }
                startY = 0;
            }

            if (panelPick != null)
            {
                // Old rows are detached from whichever container holds them before they are
                // disposed below.
                foreach (Control c in Boxes)
                {
                    panelPick.Controls.Remove(c);
                }

                foreach (Control c in Trigs)
                {
                    panelPick.Controls.Remove(c);
                }

                foreach (Control c in Trues)
                {
                    panelPick.Controls.Remove(c);
                }
            }
            else
            {
                foreach (Control c in Boxes)
                {
                    this.Controls.Remove(c);
                }

                foreach (Control c in Trigs)
                {
                    this.Controls.Remove(c);
                }

                foreach (Control c in Trues)
                {
                    this.Controls.Remove(c);
                }
            }

            foreach (Control c in Boxes)
            {
                if (c != null)
                {
                    c.Dispose();
                }
            }
            foreach (Control c in Trigs)
            {
                if (c != null)
                {
                    c.Dispose();
                }
            }
            foreach (Control c in Trues)
            {
                if (c != null)
                {
                    c.Dispose();
                }
            }

            // New arrays are sized from fNrOfBoxes. With 0 they are empty and no rows are shown.
            Boxes = new PickAndTranslateBox[fNrOfBoxes];
            Trigs = new TelmeDor.VELRETORCheckBox[fNrOfBoxes];
            Trues = new TelmeDor.VELRETORCheckBox[fNrOfBoxes];
            for (int i = 0; i < fNrOfBoxes; i++)
            {
                Boxes[i] = new PickAndTranslateBox();
                Boxes[i].Bounds = new Rectangle(0, i * fLead + startY, BoxSize.Width, BoxSize.Height);
                Boxes[i].GetPlcForm += AnalPickBoxes_GetPlcForm;

                Trigs[i] = new TelmeDor.VELRETORCheckBox();
                Trigs[i].Text = "";
                Trigs[i].Bounds = new Rectangle(BoxSize.Width + 5, i * fLead + (BoxSize.Height - CheckSize.Height) / 2 + startY, CheckSize.Width, CheckSize.Height);


                Trues[i] = new TelmeDor.VELRETORCheckBox();
                Trues[i].Text = "";
                Trues[i].Bounds = new Rectangle(BoxSize.Width + 5 + CheckSize.Width, i * fLead + (BoxSize.Height - CheckSize.Height) / 2 + startY, CheckSize.Width, CheckSize.Height);

                Boxes[i].Validated += new EventHandler(AnalPickBoxes_Validated);
                // The index in Name is the only link from an event sender back to its row;
                // AnalPickBoxes_Validated parses it.
                Boxes[i].Name = i.ToString();
                // Checking or unchecking either check box reports through the same path as a box's
                // Validated event.
                Trigs[i].CheckStateChanged += new EventHandler(AnalPickBoxes_Validated);
                Trigs[i].Name = i.ToString();
                Trues[i].CheckStateChanged += new EventHandler(AnalPickBoxes_Validated);
                Trues[i].Name = i.ToString();

                if (panelPick != null)
                {
                    panelPick.Controls.Add(Boxes[i]);
                    panelPick.Controls.Add(Trigs[i]);
                    panelPick.Controls.Add(Trues[i]);
                }
                else
                {
                    this.Controls.Add(Boxes[i]);
                    this.Controls.Add(Trigs[i]);
                    this.Controls.Add(Trues[i]);
                }
            }

            if (panelPick != null)
            {
                panelPick.ResumeLayout();
            }

            if (!nosuspend)
            {
                this.ResumeLayout();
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
                // Applies only to the header labels and the boxes present now. The check boxes and
                // the panel are not changed.
                base.BackColor = value;
                foreach (Label l in labels)
                {
                    l.BackColor = value;
                }

                foreach (PickAndTranslateBox p in Boxes)
                {
                    p.BackColor = value;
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
                base.ForeColor = value;
                foreach (Label l in labels)
                {
                    l.ForeColor = value;
                }

                foreach (PickAndTranslateBox p in Boxes)
                {
                    p.ForeColor = value;
                }
            }
        }

        /// <summary>
        /// Lets callers place extra controls in the same container as the rows, which is the panel
        /// when it exists. A control already there is not added twice.
        /// </summary>
        public void AddControls(Control ctrl)
        {
            if (panelPick != null)
            {
                if (!panelPick.Controls.Contains(ctrl))
                {
                    panelPick.Controls.Add(ctrl);
                }
            }
            else
            {
                if (!this.Controls.Contains(ctrl))
                {
                    Controls.Add(ctrl);
                }
            }
        }

        public void RemoveControl(Control ctrl)
        {
            if (panelPick != null)
            {
                if (panelPick.Controls.Contains(ctrl))
                {
                    panelPick.Controls.Remove(ctrl);
                }
            }
            else
            {
                if (this.Controls.Contains(ctrl))
                {
                    Controls.Remove(ctrl);
                }
            }
        }

        public bool ContainsControl(Control ctrl)
        {
            if (panelPick != null)
            {
                return panelPick.Controls.Contains(ctrl);
            }
            else
            {
                return this.Controls.Contains(ctrl);
            }
        }

        private void AnalPickBoxes_Validated(object sender, System.EventArgs e)
        {
            // Name "3" gives 3. ind stays -1 in these cases: the sender is null or not a Control,
            // its Name does not start with a digit, or Convert.ToInt32 rejects the Name, as with
            // "3a". That exception is swallowed.
            int ind = -1;
            try
            {
                string name = "";
                if (sender != null)
                {
                    name = ((Control)sender).Name;
                }
                if (name.Length > 0 && name[0] >= '0' && name[0] <= '9')
                {
                    ind = Convert.ToInt32(name);
                }
            }
            catch
            {
            }

            if (Validated != null)
            {
                Validated(ind);
            }
        }
    }

    /// <summary>
    /// A label that is not a Control. Its owner, the LineCtrl in Parent, calls Paint, and
    /// Invalidate asks that owner to redraw only this label's rectangle.
    /// </summary>
    internal class BitLabel
    {
        /// <summary>
        /// Shared brushes for the common colours, so Paint allocates a brush only for any other
        /// background.
        /// </summary>
        private static Brush WhiteBrush = new SolidBrush(Color.White);
        private static Brush YellowBrush = new SolidBrush(Color.Yellow);
        private static Brush BlueBrush = new SolidBrush(Color.Blue);
        private static Brush RedBrush = new SolidBrush(CalraDor.Display.ColorError);
        private static Brush BlackBrush = new SolidBrush(Color.Black);
        /// <summary>
        /// Per-instance font, released by Dispose. The static brushes are shared and not disposed.
        /// </summary>
        public System.Drawing.Font Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold);

        private Color fBackColor = CalraDor.Display.ColorActiveBack;
        public Color BackColor
        {
            get
            {
                return fBackColor;
            }
            set
            {
                fBackColor = value;
                // Only the background setter repaints. Changing Text, ForeColor, Location or Size
                // needs an explicit Invalidate or Refresh.
                Invalidate();
            }
        }

        public string Text = "";
        public Color ForeColor = System.Drawing.SystemColors.WindowText;
        public Point Location = new Point(0, 0);
        public Size Size = new Size(0, 0);
        public LineCtrl Parent;
        public int Index;

        public void Dispose()
        {
            Font.Dispose();
        }

        public void Paint(System.Windows.Forms.PaintEventArgs e)
        {
            // Background: a cached brush for blue, the error colour and black; for any other
            // colour a temporary brush, disposed after the fill.
            if (BackColor == Color.Blue)
            {
                e.Graphics.FillRectangle(BlueBrush, Location.X, Location.Y, Size.Width, Size.Height);
            }
            else if (BackColor == CalraDor.Display.ColorError)
            {
                e.Graphics.FillRectangle(RedBrush, Location.X, Location.Y, Size.Width, Size.Height);
            }
            else if (BackColor == Color.Black)
            {
                e.Graphics.FillRectangle(BlackBrush, Location.X, Location.Y, Size.Width, Size.Height);
            }
            else
            {
                System.Drawing.Brush br = new System.Drawing.SolidBrush(BackColor);
                e.Graphics.FillRectangle(br, Location.X, Location.Y, Size.Width, Size.Height);
                br.Dispose();
            }

            // Text colour is yellow when ForeColor is yellow, white on a black background, and
            // black otherwise. Other ForeColor values are not used.
            if (ForeColor == Color.Yellow)
            {
                e.Graphics.DrawString(Text, Font, YellowBrush, Location.X, Location.Y);
            }
            else if (BackColor == Color.Black)
            {
                e.Graphics.DrawString(Text, Font, WhiteBrush, Location.X, Location.Y);
            }
            else
            {                
                e.Graphics.DrawString(Text, Font, BlackBrush, Location.X, Location.Y);
            }
        }

        public void Invalidate()
        {
            if (Parent != null)
            {
                Parent.Invalidate(new System.Drawing.Rectangle(Location.X, Location.Y, Size.Width, Size.Height));
            }
        }

        public void Refresh()
        {
            if (Parent != null)
            {
                // Invalidates this label's area, then Update makes the parent paint it immediately
                // instead of waiting for a later paint message.
                Invalidate();
                Parent.Update();
            }
        }
    }
}
