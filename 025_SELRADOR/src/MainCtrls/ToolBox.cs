/*
 * Holds a palette of OperationBtn controls. Every button added is also kept, in order, in
 * WindowInput. The two AddInputControl overloads stack each new button below the last control.
 * RefreshDrawingPoint then resizes all controls to 70 by 70 and wraps them into rows that fit the
 * current width. InVisibleBtn hides buttons by operation type, and ResizePanel sets the height and
 * rearranges. Once the handle is destroyed, WindowInput is cleared and set to null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using TelmeDor;




namespace SELRADOR.MainCtrls
{
    /// <summary>
    /// control contains list of generatebutton to be draged into operationlist
    /// </summary>
    public class ToolBox : UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InVisibleBtn searches this list, so only buttons added through AddInputControl can be
        /// hidden by type.
        /// </summary>
        public List<OperationBtn> WindowInput = new List<OperationBtn>();
        /// <summary>
        /// Used as the left margin of the first column and, in the first AddInputControl overload,
        /// as the offset above each new button.
        /// </summary>
        int baseXLoc = 12;
        int GapBetweenControls = 12;
        public ToolBox()
        {
            InitializeComponent();
        }

      

        /// <summary>
        /// add inputcontrol(Generatebutton) to winputlist
        /// </summary>
        public void AddInputControl(OperationBtn iNewCtrl)
        {

            //---------------------------
            // new position
            //-------------------------------------------------
            int oTop = baseXLoc;

            // Only the last control in Controls counts. For example, a last button at y 12 with
            // height 70 puts the next one at 12 + 12 + 70 = 94.
            if (this.Controls.Count > 0)
            {
                oTop += this.Controls[this.Controls.Count - 1].Location.Y +
                    this.Controls[this.Controls.Count - 1].Height;
            }
            //---------------------------

            WindowInput.Add(iNewCtrl);
            //---------------------
            //  position
            //---------------------
            iNewCtrl.Location = new Point(baseXLoc, oTop);
            this.Controls.Add(iNewCtrl);
            lorletoCommons.ActivateControl(iNewCtrl);




        }

        /// <summary>
        /// add inputcontrol(generatebuttomn) to winputlist and controls
        /// </summary>
        /// <param name="iNewCtrl"></param>
        /// <param name="parentControl"></param>
        internal void AddInputControl(OperationBtn iNewCtrl,Control parentControl)
        {
            //---------------------------
            // new position
            //-------------------------------------------------
            int oTop = this.GapBetweenControls;

            // Same stacking as the other overload, but with the gap as offset and a fixed left
            // edge of 2.
            if (this.Controls.Count > 0)
            {
                oTop += this.Controls[this.Controls.Count - 1].Location.Y +
                    this.Controls[this.Controls.Count - 1].Height;
            }
            //---------------------------

            WindowInput.Add(iNewCtrl);
            //---------------------
            // new position
            //---------------------
            iNewCtrl.Location = new Point(2, oTop);
            this.Controls.Add(iNewCtrl);


            lorletoCommons.ActivateControl(iNewCtrl);

        }

      

        /// <summary>
        /// size the buttons and position them in rows
        /// </summary>
        public void RefreshDrawingPoint()
        {
            // With fewer than two controls, nothing is resized or moved and the background is not
            // changed.
            if (this.Controls.Count < 2)
            {
                return;
            }

            for (int i = 0; i < this.Controls.Count; i++)
            {
                this.Controls[i].Width = 70;
                this.Controls[i].Height = 70;
            }

            int x = 0;
            int pos = 0;

            // init y position
            int y = 0;
            // The first button of a row is always placed. Each further one is placed only if its
            // right edge plus one gap fits within Width. For example, with Width 260 the buttons
            // go at x 12, 94 and 176, and the fourth (12 + 4·82 = 340 > 260) wraps. With the
            // default Width 150, each row holds one button. Row y starts at y·82 + 12.
            while (pos < this.Controls.Count)
            {
                // the x loop
                while ((pos < this.Controls.Count) &&
                    (x == 0 || (baseXLoc + (x + 1) * (this.Controls[pos].Width + this.GapBetweenControls)) <= this.Width))
                {
                    this.Controls[pos].Location = new Point(baseXLoc + x * (this.Controls[pos].Width + this.GapBetweenControls),
                        y * (this.Controls[pos].Height + this.GapBetweenControls) + this.GapBetweenControls);

                    x++;
                    pos++;
                }
                x = 0;
                // increase y pos
                y++;
            }
            this.BackColor = Color.White;
        }

        /// <summary>
        /// hides the buttons with the operationtype given
        /// </summary>
        public void InVisibleBtn(Type opType)
        {
            for (int i = 0; i < this.WindowInput.Count; i++)
            {
                // Exact type equality, so buttons of a derived operation type are not hidden.
                if (opType == this.WindowInput[i].GenerateOprType)
                {
                    if (this.WindowInput[i].Focused == true)
                    {
                        // Focus is moved to the toolbox first, so it does not stay on a button
                        // that is about to be hidden.
                        this.Focus();
                    }
                    this.WindowInput[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// adjust the size of the control by the size given
        /// </summary>
        public void ResizePanel(int panelsHeight)
        {
            // Only the height changes, so the number of buttons per row still depends on Width
            // alone.
            this.Height = panelsHeight;
            RefreshDrawingPoint();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // After this, WindowInput is null, so later AddInputControl or InVisibleBtn calls find
            // no list.
            if (WindowInput != null)
            {
                WindowInput.Clear();
                WindowInput = null;
            }
            base.OnHandleDestroyed(e);
        }
        protected override void OnResize(EventArgs e)
        {
            // A resize alone does not rearrange the buttons; that happens only through ResizePanel
            // or a direct RefreshDrawingPoint call.
            base.OnResize(e);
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
            this.SuspendLayout();
            // 
            // ToolBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "ToolBox";
            this.Size = new System.Drawing.Size(150, 551);
            this.ResumeLayout(false);

        }
    }
}
