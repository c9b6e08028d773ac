/*
 * Switches the tool-offset dialog between its milling and turning layouts, showing one set of
 * panels and hiding the other. In milling mode the holder tab is dropped. When one-page milling is
 * set and the channel has no combined mill-turn correction, the tab control is removed and its
 * panels and the extra milling fields are re-parented straight onto the client panel at fixed
 * coordinates. Otherwise the insert tab is restored. The turning-only direction, subtype and
 * standard controls follow the same mode flag.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;

namespace CynoNex
{
    public partial class FEditToolType : TouchRealForm
    {
        #region Fields


        #endregion  // Fields

        private void SetVisibleMillLathe(bool bmodMill)
        {
            panelMill.Visible = bmodMill;
            panelLathe.Visible = !bmodMill;
            panelMillMain.Visible = bmodMill;
            panelLatheMain.Visible = !bmodMill;

            if (modMill)
            {
                // If OnePageMill empty Left TabPage
                if (tabcontrolMain.Controls.Contains(tabpageHolder))
                    tabcontrolMain.Controls.Remove(tabpageHolder);

                // The one-page layout needs both the flag and a false entry for this channel in
                // EnabledMillLatheCorr; if either fails, the tabbed layout with the insert tab is
                // kept.
                if (onepageMill && !COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                {
                    // The re-parenting runs only while the tab control is still on the client
                    // panel, so a second call does not rebuild the layout. Adding a control to
                    // ClientPanel takes it out of its previous parent.
                    if (ClientPanel.Controls.Contains(tabcontrolMain))
                    {
                        ClientPanel.SuspendLayout();
                        ClientPanel.Controls.Remove(tabcontrolMain);
                        ClientPanel.Controls.Add(panelPic);
                        ClientPanel.Controls.Add(panelMillMain);
                        ClientPanel.Controls.Add(panelOk);
                        ClientPanel.Controls.Add(comboTypeT);
                        ClientPanel.Controls.Add(labelTypeT);

                        // The main panel sits 20 px right of the picture panel, with a 10 px right
                        // margin; e.g. client width 800 and picture width 200 give x = 220 and
                        // width 570.
                        panelMillMain.Bounds = new Rectangle(panelPic.Width + 20, 10, ClientPanel.ClientSize.Width - panelPic.Width - 30, 230);

                        // Pins the OK panel to the bottom-right corner, 10 px from the right edge
                        // and 20 px from the bottom.
                        panelOk.Location = new Point(ClientPanel.ClientSize.Width - panelOk.Width - 10, ClientPanel.ClientSize.Height - panelOk.Height - 20);
                        labelTypeT.Location = new Point(5, 10);
                        comboTypeT.Location = new Point(65, 10);
                        comboTypeT.Width = 160;
                        comboTypeT.DropDownWidth = 220;
                        // A docked control ignores its Top, so docking is cleared before the
                        // picture is moved down to 50 px, below the type combo row.
                        panelPic.Dock = DockStyle.None;
                        panelPic.Top = 50;

                        // Passing false resumes layout without forcing an immediate layout pass.
                        ClientPanel.ResumeLayout(false);
                    }

                    // These fixed positions are applied on every one-page call. Rows sit at y =
                    // 32, 70, 140 and 180, with the geometry, plus, wear and sum columns at x =
                    // 200, 300, 340 and 470.
                    textComment.Location = new Point(200, 180);    // Comment
                    labelComment.Location = new Point(15, 180);

                    labelRcorner.Location = new Point(15, 140);
                    textRwear.Location = new Point(340, 140);     // Corner Radius
                    textRgeo.Location = new Point(200, 140);
                    labelPlus3.Location = new Point(300, 140);
                    labelSum3.Location = new Point(470, 140);

                    labelToolDia.Location = new Point(15, 70);
                    textDwear.Location = new Point(340, 70);      // Tool diameter
                    textDgeo.Location = new Point(200, 70);
                    labelPlus2.Location = new Point(300, 70);
                    labelSum2.Location = new Point(470, 70);
                    labelDmax.Location = new Point(340, 100);
                    labelDmin.Location = new Point(200, 100);
                    pDminMaxRepl.Location = new Point(300, 100);

                    labelWear.Location = new Point(340, 5);          // Tool Wear
                    labelGeometry.Location = new Point(200, 5);        // Tool Geometry

                    labelToolLength.Location = new Point(15, 32);
                    textLwear.Location = new Point(340, 32);     // Tool length
                    textLgeo.Location = new Point(200, 32);
                    labelPlus1.Location = new Point(300, 32);
                    labelSum1.Location = new Point(470, 32);

                    // Button wear tool geometry
                    btnClearM1.Location = new Point(440, 32);
                    btnClearM2.Location = new Point(440, 70);
                    btnClearM3.Location = new Point(440, 140);
                    btnClearM4.Location = new Point(520, 180);
                    // Guarded because the positions below add an offset to each control's current
                    // Left, so running them twice would shift the controls a second time.
                    if (!ClientPanel.Controls.Contains(textTipAngle))
                    {
                        ClientPanel.Controls.Add(labelToolAngle);
                        ClientPanel.Controls.Add(textTipAngle);
                        ClientPanel.Controls.Add(labelUnitAngle);
                        ClientPanel.Controls.Add(labelCutLength);
                        ClientPanel.Controls.Add(textCutlength);
                        ClientPanel.Controls.Add(labelSum4);
                        ClientPanel.Controls.Add(labelTeethNr);
                        ClientPanel.Controls.Add(numTeeth);
                        ClientPanel.Controls.Add(labelShaftDia);
                        ClientPanel.Controls.Add(textShaftDia);

                        // Each row starts 15 px below the previous one: first below panelMillMain,
                        // then below the tip-angle box, the cut-length box and the teeth counter.
                        labelToolAngle.Location = new Point(labelToolAngle.Left + 230, panelMillMain.Top + panelMillMain.Height + 15);
                        textTipAngle.Location = new Point(textTipAngle.Left + 228, labelToolAngle.Top);
                        labelUnitAngle.Location = new Point(labelUnitAngle.Left + 228, labelToolAngle.Top);
                        labelCutLength.Location = new Point(labelCutLength.Left + 230, textTipAngle.Top + textTipAngle.Height + 15);
                        textCutlength.Location = new Point(textCutlength.Left + 228, labelCutLength.Top);
                        labelSum4.Location = new Point(labelSum4.Left + 228, labelCutLength.Top);
                        labelTeethNr.Location = new Point(labelTeethNr.Left + 230, textCutlength.Top + textCutlength.Height + 15);
                        numTeeth.Location = new Point(numTeeth.Left + 228, labelTeethNr.Top);
                        labelShaftDia.Location = new Point(labelShaftDia.Left + 230, numTeeth.Top + numTeeth.Height + 15);
                        textShaftDia.Location = new Point(textShaftDia.Left + 228, labelShaftDia.Top);
                    }
                }
                else
                {
                    // Outside the one-page layout the insert tab is added back if an earlier call
                    // or the designer left it out.
                    if (!tabcontrolMain.Controls.Contains(tabpageInsert))
                        tabcontrolMain.Controls.Add(tabpageInsert);
                }
            }
            else
            {
                // Turning mode restores the holder tab that milling mode removes.
                if (!tabcontrolMain.Controls.Contains(tabpageHolder))
                    tabcontrolMain.Controls.Add(tabpageHolder);
            }

            // The type combo and its label are hidden in both modes; comboTypeT is the one shown
            // in the one-page layout.
            comboType.Visible = false;
            labelType.Visible = false;

            // Direction, subtype and standard-number controls apply to turning only.
            comboDir.Visible     = !bmodMill;
            labelDir.Visible     = !bmodMill;
            comboSubtype.Visible = !bmodMill;
            labelSubtype.Visible = !bmodMill;

            labelStandard.Visible        = !bmodMill;
            textboxStandard.Visible      = !bmodMill;
            btnClearStandard.Visible     = !bmodMill;
            btnOkStandard.Visible        = !bmodMill;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container exists only when the designer added components, so it is
            // checked before disposal. The base class is always disposed afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
