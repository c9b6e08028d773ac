using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;				// Pen, Rectangle

namespace CynoNex
{
    /// <summary>
    /// UserControl that shows 2 Angles in a circle.
    /// It shows the difference angle, calculated from the 2 positions -
    /// normalized to 0 to 360 degree.
    /// 
    /// Uses angles from 0 to 360 degree.
    /// Corrects angles if the second direction is reverse or not the same as the first, this means angle2 = (360-angle2)
    /// Clicking the header toggles the reverse direction (right part) or raises the change event (left part).
    /// Clicking the circle toggles between drawing the difference and drawing both angles.
    /// 
    /// When getting NaN values from Input, does not calculate the difference angle and shows 0°.
    /// </summary>
    public class UserStrobe : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Event to signal that the real values have to be changed
        /// </summary>
        public event System.EventHandler EventChangeReverse
        {
            add { eChange += value; }
            remove { eChange -= value; }
        }

        /// <summary>
        /// Get checkbox reverse-value
        /// </summary>
        public bool GetReverseDir
        {
            get { return bS2Reverse; }
        }

        #region Variables
        Pen borderPen = new Pen(Color.Silver);
        Pen penS1 = new Pen(Color.Black);
        Pen penS2 = new Pen(Color.Blue);
        SolidBrush brushCtrl = new SolidBrush(SystemColors.Control);
        SolidBrush brushText = new SolidBrush(Color.Black);
        StringFormat sf = new StringFormat();

        double dAngle1 = double.NaN;
        double dAngle2 = double.NaN;
        double dAngleCalc1 = double.NaN;
        double dAngleCalc2 = double.NaN;
        double dAngleShift1 = 0.0;
        double dAngleShift2 = 0.0;
        double dAngleDif = 0.0;
        bool bS2Reverse = false;
        bool bS1S2SameDir = false;
        bool bOnlyDiff = true;

        int startX = 5;
        int startY = 22;
        int radius = 15;

        EventHandler eChange;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Constructor sets user-UI
        /// </summary>
        public UserStrobe()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.DoubleBuffered = TelmeDor.Config.DoubleBuffered;
            sf.Alignment = StringAlignment.Center;
        }
        #endregion

        #region Customization

        /// <summary>
        /// Sets new values into the circle, repaints only if value is different
        /// </summary>
        /// <param name="value1">First Value</param>
        /// <param name="value2">Second Value</param>
        /// <param name="samedir">True if both values run in the same direction</param>
        public void SetValues(double value1, double value2, bool samedir)
        {
            bool bDirChanged = (samedir != bS1S2SameDir);
            bS1S2SameDir = samedir;

            // Check if repaint necessary
            bool bset = (bDirChanged || !value1.Equals(dAngle1) || !value2.Equals(dAngle2));

            // set values
            dAngle1 = value1;
            dAngle2 = value2;

            Calc();
            if (bset) this.Invalidate();
        }

        /// <summary>
        /// Sets the shift of the given index to the given value and repaints.
        /// </summary>
        /// <param name="index">Index, 0 or 1</param>
        /// <param name="setval">Value to set the shift to</param>
        public void DeleteShift(int index, double setval)
        {
            if (index == 0)
            {
                dAngleShift1 = setval;
            }
            if (index == 1)
            {
                dAngleShift2 = setval;
            }

            Calc();
            this.Invalidate();
        }
        #endregion

        #region Helper
        /// <summary>
        /// Does calculations of values into relevant ones
        /// </summary>
        private void Calc()
        {
            bool bNaN1 = false;
            bool bNaN2 = false;

            // calculate Angle No. 1
            if (dAngle1.Equals(double.NaN))
            {
                dAngleCalc1 = dAngle1;
                bNaN1 = true;
            }
            else
            {
                dAngleCalc1 = dAngle1 - dAngleShift1;
                // fit to 0 - 360 degree
                if (dAngleCalc1 < 0)
                {
                    dAngleCalc1 = 360.0 + dAngleCalc1;
                }
                if (dAngleCalc1 > 360.0)
                {
                    dAngleCalc1 = dAngleCalc1 % 360;
                }
            }

            // calculate Angle No. 2
            if (dAngle2.Equals(double.NaN))
            {
                dAngleCalc2 = dAngle2;
                bNaN2 = true;
            }
            else
            {
                // reverse or opposite direction is calculated from 360 degree
                if (bS2Reverse || !bS1S2SameDir)
                    dAngleCalc2 = 360 - dAngle2 - dAngleShift2;
                else
                    dAngleCalc2 = dAngle2 - dAngleShift2;

                // fit to 0 - 360 degree
                if (dAngleCalc2 < 0)
                {
                    dAngleCalc2 = 360 + dAngleCalc2;
                }
                if (dAngleCalc2 > 360.0)
                {
                    dAngleCalc2 = dAngleCalc2 % 360;
                }
            }

            // on NaNs no difference calculation
            if (bNaN1 | bNaN2)
                dAngleDif = 0.0;
            else
            {
                // calculate the difference between them
                dAngleDif = dAngleCalc2 - dAngleCalc1;
                if (dAngleDif < 0) dAngleDif += 360.0;
            }

            // angle from calculated degrees to radians for drawing the line
            if (!bNaN1) dAngleCalc1 = (dAngleCalc1 - 90.0) * Math.PI / 180.0;
            if (!bNaN2) dAngleCalc2 = (dAngleCalc2 - 90.0) * Math.PI / 180.0;
        }
        #endregion

        #region GDI Overrides
        /// <summary>
        /// Creates all relevant Objects again if they were disposed
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            if (borderPen == null) borderPen = new Pen(Color.Silver);
            if (penS1 == null) penS1 = new Pen(Color.Black);
            if (penS2 == null) penS2 = new Pen(Color.Blue);
            if (brushCtrl == null) brushCtrl = new SolidBrush(SystemColors.Control);
            if (brushText == null) brushText = new SolidBrush(Color.Black);
            if (sf == null)
            {
                sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
            }

            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Dispose of all relevant Objects
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (borderPen != null) borderPen.Dispose();
            borderPen = null;

            if (penS1 != null) penS1.Dispose();
            penS1 = null;

            if (penS2 != null) penS2.Dispose();
            penS2 = null;

            if (brushText != null) brushText.Dispose();
            brushText = null;

            if (brushCtrl != null) brushCtrl.Dispose();
            brushCtrl = null;

            if (sf != null) sf.Dispose();
            sf = null;

            base.OnHandleDestroyed(e);
        }


        /// <summary>
        /// On Mouse Down toggles reverse direction or drawing method, or raises the change event
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // click in the header
            if ((e.Y > 1) && (e.Y < (startY - 4)))
            {
                // only on right position for reverse-change
                if (e.X > ((this.Width * 2) / 3))
                {
                    bS2Reverse = !bS2Reverse;
                    Calc();
                    this.Invalidate();
                }
                else
                {
                    // event to tell user that maybe the real values have to be changed
                    if (eChange != null)
                        eChange(this, new EventArgs());
                }
            }

            // event for toggling the drawing method between differnce and both values
            else if ((e.Y > startY) && (e.Y < (startY + (2 * radius))))
            {
                bOnlyDiff = !bOnlyDiff;
                this.Invalidate();
            }

            base.OnMouseDown(e);
        }


        /// <summary>
        /// paint on screen
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Toggle-buttons
            e.Graphics.DrawRectangle(borderPen, 5, 1, this.Width - 10, startY - 4);
            e.Graphics.FillRectangle(brushCtrl, 6, 2, this.Width - 12, startY - 6);

            // set 0 and reverse button
            if (bS2Reverse)
            {
                e.Graphics.DrawString("Set 0     <>", this.Font, brushText, this.Width / 2, 2, sf);
            }
            else
            {
                e.Graphics.DrawString("Set 0", this.Font, brushText, this.Width / 2, 2, sf);
            }

            // new start values
            startX = (this.Width - (radius * 2)) / 2;
            if (startX < 0) startX = 0;

            int stopX = 0;
            int stopY = 0;

            // outer circle
            e.Graphics.DrawEllipse(borderPen, startX, startY, radius * 2, radius * 2);

            // draw the difference
            if (bOnlyDiff)
            {
                try
                {
                    if (!dAngleDif.Equals(double.NaN))
                    {
                        stopX = System.Convert.ToInt32(radius * Math.Cos(((dAngleDif - 90.0) * Math.PI / 180.0)));
                        stopY = System.Convert.ToInt32(radius * Math.Sin(((dAngleDif - 90.0) * Math.PI / 180.0)));
                        e.Graphics.DrawLine(penS1, startX + radius, startY + radius, startX + radius, startY);
                        e.Graphics.DrawLine(penS2, startX + radius, startY + radius, startX + radius + stopX, startY + radius + stopY);
                    }
                }
                catch { }
            }
            // or draw both degrees
            else
            {
                try
                {
                    if (!dAngleCalc1.Equals(double.NaN))
                    {
                        stopX = System.Convert.ToInt32(radius * Math.Cos(dAngleCalc1));
                        stopY = System.Convert.ToInt32(radius * Math.Sin(dAngleCalc1));

                        e.Graphics.DrawLine(penS1, startX + radius, startY + radius, startX + radius + stopX, startY + radius + stopY);
                    }
                }
                catch { }

                try
                {
                    if (!dAngleCalc2.Equals(double.NaN))
                    {
                        stopX = System.Convert.ToInt32(radius * Math.Cos(dAngleCalc2));
                        stopY = System.Convert.ToInt32(radius * Math.Sin(dAngleCalc2));

                        e.Graphics.DrawLine(penS2, startX + radius, startY + radius, startX + radius + stopX, startY + radius + stopY);
                    }
                }
                catch { }
            }

            // Text output in last row
            e.Graphics.DrawString(dAngleDif.ToString("F3").Replace(",", ".") + "°", this.Font, brushText, this.Width / 2, startY + (radius * 2), sf);

            base.OnPaint(e);
        }

        #endregion

        #region Wizard generated Code
        /// <summary>
        /// Dispose of Control
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// GUI variable
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not change
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            //  
            // UserStrobe
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
