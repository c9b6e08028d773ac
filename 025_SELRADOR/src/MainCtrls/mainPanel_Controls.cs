/*
 * Provides a progress window and a base button class for the main panel. lorleToProgressBar wraps a
 * standard ProgressBar in a TouchRealForm. Its ProgBarData_ handlers forward value, caption and
 * step changes from a sender into its properties, and SetParent centres it over the panel that
 * owns a given control, in screen coordinates. myButtonBase adds a selected state drawn as a red
 * border and moves focus to the button on every click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using SELRADOR.MachinePostProc;

namespace SELRADOR.MainCtrls
{
    public class lorleToProgressBar : TouchRealForm
    {
        private System.ComponentModel.IContainer components;
        private Point point;
        private System.Windows.Forms.ProgressBar progressBar1;
        public int Step { get { return progressBar1.Step; } set { progressBar1.Maximum = value; } }
        private bool firstPaint = true;

        public int CurrentValue
        {
            get { return progressBar1.Value; }
            set
            {
                // Incrementing by the difference moves the bar to the requested value, and
                // ProgressBar.Increment clamps the result to Minimum and Maximum; for example,
                // going from 30 to 50 calls Increment(20). Refresh repaints immediately, so the
                // bar updates even while the UI thread is busy with the tracked work.
                progressBar1.Increment(value - progressBar1.Value);
                progressBar1.Refresh();
            }
        }

        public string CaptionBarText
        {
            get
            {
                return captionBar.Text;
            }
            set
            {
                captionBar.Text = value;
            }
        }

        public lorleToProgressBar(Control c)
        {
            InitializeComponent();
            progressBar1.Style = ProgressBarStyle.Continuous;

        }

        /// <summary>
        /// Call this after the window size is final, since centring uses Width and Height. Starting
        /// from the panel's offset inside the main form, it adds the form's screen position plus
        /// its frame. The side border is half the width difference, and the top offset is the
        /// height difference minus one border. For example, an 816 by 639 form with an 800 by 600
        /// client area gives a border of 8 and a top offset of 31, and a 400-wide panel then shifts
        /// this 424-wide window by -12.
        /// </summary>
        public void SetParent(Control c)
        {
            VELRETORFormPanelBase myNctsData = lorletoCommons.GetmySELRADOR(c);
            if (myNctsData != null)
            {
                // With no owning TouchForm, the window is placed at the main form's client origin
                // without any centring.
                ParentPanel = myNctsData;
                skeyAllMenu.ParentPanel = myNctsData;
            }

            int left = 0;
            int top = 0;
            if (myNctsData != null)
            {
                left = myNctsData.Left;
                top = myNctsData.Top;
            }

            {
                if (Config.MainForm != null)
                {
                    int nBorderWidth = (Config.MainForm.Width - Config.MainForm.ClientSize.Width) / 2;
                    left += Config.MainForm.Left + nBorderWidth;
                    top += Config.MainForm.Top + (Config.MainForm.Height - Config.MainForm.ClientSize.Height) - nBorderWidth;
                }
            }
            if (myNctsData != null)
            {
                left += myNctsData.Width / 2 - Width / 2;
                top += myNctsData.Height / 2 - Height / 2;
            }
            Location = new Point(left, top);
        }

        public void ProgBarData_CurrentChangedValue(object sender, EventArgs e, int currentVal)
        {
            CurrentValue = currentVal;
        }

        public void ProgBarData_CaptionBarTextChangedValue(object sender, EventArgs e, string iCaptionBarText)
        {
            CaptionBarText = iCaptionBarText;
        }

        public void ProgBarData_StepChangedValue(object sender, EventArgs e, int stepVal)
        {
            Step = stepVal;
        }

        public void ProgBarData_ShowProgressBarValue(object sender, EventArgs e)
        {
            this.Show();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The location set before loading, usually by SetParent, is saved here and applied
            // again on the first paint, undoing any repositioning that happens while the window is
            // being shown.
            point = this.Location;
            base.OnLoad(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (firstPaint)
            {
                firstPaint = false;
                this.Location = point;
            }
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Size = new System.Drawing.Size(420, 22);
            this.captionBar.Text = "ProgressBar";
            this.captionBar.Visible = true;
            // 
            // ClientPanel
            // 
            this.ClientPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientPanel.Controls.Add(this.progressBar1);
            this.ClientPanel.Size = new System.Drawing.Size(420, 62);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(0, 2);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(420, 60);
            this.progressBar1.TabIndex = 0;
            // 
            // lorleToProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 88);
            this.ClientSizeMain = new System.Drawing.Size(420, 62);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "lorleToProgressBar";
            this.Text = "ProgressBar";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }

    public abstract class myButtonBase: Button
    {
        private bool bDown = false;
        /// <summary>
        /// Static, so one pen is shared by every button of every derived class; the 5-pixel stroke
        /// is centred on the outline, so part of it falls outside the control and is clipped.
        /// </summary>
        protected static Pen pen = new Pen(System.Drawing.Color.Red, 5); // Color for drawing
        public virtual bool isSelectBtn { get; protected set; } = false; // Default not selected


        protected void paintBorder(Graphics _graphics)
        {
            // Subtracting one from width and height keeps the right and bottom edges inside the
            // control.
            Rectangle _TabStrip_Rect =
              new Rectangle(0, 0, this.Size.Width - 1, this.Size.Height - 1); // Painting area
            _graphics.DrawRectangle(pen, _TabStrip_Rect); // Painting border
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The border is drawn after the base paint so it stays on top of the button face.
            if (isSelectBtn)
                paintBorder(e.Graphics);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // bDown is true only between mouse down and mouse up, so a click raised by the
            // keyboard or PerformClick arrives with it false and gets logged.
            bDown = true;
            base.OnMouseDown(mevent);
        }
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            bDown = false;
        }

        protected override void OnClick(EventArgs e)
        {
            if(!bDown)
            {
                Config.Debug.Write("ButtonBase Click without mouse");
            }
            // Takes focus on every click, including clicks that did not come from the mouse.
            if(!Focused)
                Focus();

            base.OnClick(e);
        }
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            return;
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            return;
        }

        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            base.DefWndProc(ref m);
            return;
        }

        /// <summary>
        /// Only stores the flag; the border changes on the button's next paint.
        /// </summary>
        public void SetBtnSelected(bool iIsSelected)
        {
            isSelectBtn = iIsSelected;
        }
    }

}
