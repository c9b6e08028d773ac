/*
 * Handles the view-tool buttons of the solid graphics view and keeps the tool glyph in step with
 * the current tool. Each button handler flips one entry of SolidGraphCtrl.MCSwitch, updates its
 * own image or colour, and sets SolidGraphCtrl.SendPdiadSetup. view_tooltype reads the current
 * tool type from Pdiagtooldata(5) and compares it, together with switches 22 to 25, against cached
 * values. When anything differs, it picks a plain or active glyph and copies it to the cut button.
 * viewtool_click sizes the panel from the tool type that view_tooltype cached last.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace PelnoZo.Solid
{
    partial class SolidGraphics
    {
        /// <summary>
        /// Flips ViewToolf; no other state or control is touched here.
        /// </summary>
        private void viewtoolclick(object sender, EventArgs e)
        {
            if (ViewToolf)
            {
                ViewToolf = false;
            }
            else
            {
                ViewToolf = true;
            }
             
        }
        /// <summary>
        /// Flips MCSwitch[22] and shows the matching cross image. Because view_tooltype caches this
        /// switch in CrossOnOffpre, the next call sees a difference and redraws the glyph, which
        /// matters when no tool type is defined.
        /// </summary>
        private void View_Tool_Cross_btn_Click(object sender, EventArgs e)
        {
            if (SolidGraphCtrl.MCSwitch[22])
            {
                SolidGraphCtrl.MCSwitch[22] = false;
                View_Tool_Cross_btn.ButtonImage = Solid.Cross;
            }
            else
            {
                SolidGraphCtrl.MCSwitch[22] = true;
                View_Tool_Cross_btn.ButtonImage = Solid.Cross_active;
            }
            // Set in both branches, so every click raises the flag whatever the new switch state
            // is.
            SolidGraphCtrl.SendPdiadSetup = true;
        }

        /// <summary>
        /// Flips MCSwitch[23] and swaps the holder image. Like the cross toggle, this triggers a
        /// glyph refresh in view_tooltype through HolderOnOffpre.
        /// </summary>
        private void View_Tool_Holder_btn_Click(object sender, EventArgs e)
        {
            if (SolidGraphCtrl.MCSwitch[23])
            {
                SolidGraphCtrl.MCSwitch[23] = false;
                View_Tool_Holder_btn.ButtonImage = Solid.holder;
            }
            else
            {
                SolidGraphCtrl.MCSwitch[23] = true;
                View_Tool_Holder_btn.ButtonImage = Solid.holder_active;
            }
            SolidGraphCtrl.SendPdiadSetup = true;
        }
        /// <summary>
        /// Flips MCSwitch[24] and swaps the shank image. The change is picked up by view_tooltype
        /// through ShankOnOffpre.
        /// </summary>
        private void ViewTool_Shank_btn_Click(object sender, EventArgs e)
        {
            if (SolidGraphCtrl.MCSwitch[24])
            {
                SolidGraphCtrl.MCSwitch[24] = false;
                ViewTool_Shank_btn.ButtonImage = Solid.shank;
            }
            else
            {
                SolidGraphCtrl.MCSwitch[24] = true;
                ViewTool_Shank_btn.ButtonImage = Solid.shank_active;
            }
            SolidGraphCtrl.SendPdiadSetup = true;
        }
        /// <summary>
        /// Flips MCSwitch[25] without touching any image. The cut button's image is set later by
        /// view_tooltype, which chooses the active glyph set when this switch is true and the plain
        /// set when it is false.
        /// </summary>
        private void View_Tool_Cut_btn_Click(object sender, EventArgs e)
        {
            if (SolidGraphCtrl.MCSwitch[25])
            {
                SolidGraphCtrl.MCSwitch[25] = false;
            }
            else
            {
                SolidGraphCtrl.MCSwitch[25] = true;
            }
            // Closes the panel after the choice. The cross, holder and shank handlers leave it
            // open.
            View_Tool_panel.Hide();
            SolidGraphCtrl.SendPdiadSetup = true;
        }
        /// <summary>
        /// Flips MCSwitch[60] and shows the state by background colour, gray when on and white when
        /// off. This switch is not among those view_tooltype compares, so it does not refresh the
        /// glyph.
        /// </summary>
        private void Tool_info_btn1_Click(object sender, EventArgs e)
        {
            if (SolidGraphCtrl.MCSwitch[60])
            {
                SolidGraphCtrl.MCSwitch[60] = false;
                this.Tool_info_btn1.BackColor = System.Drawing.Color.White;
            }
            else
            {
                SolidGraphCtrl.MCSwitch[60] = true;
                this.Tool_info_btn1.BackColor = System.Drawing.Color.Gray;
            }
            View_Tool_panel.Hide();
            SolidGraphCtrl.SendPdiadSetup = true;

        }
        /// <summary>
        /// Acts as a show/hide toggle for View_Tool_panel. Before showing it, the handler decides
        /// the layout from the tool type that view_tooltype cached in tooltypeintPrev. If
        /// view_tooltype has not run yet, the cached value is used as it stands.
        /// </summary>
        private void viewtool_click(object sender, EventArgs e)
        {
            if(View_Tool_panel.Visible)
            {
                View_Tool_panel.Hide();
            }
            else
            {
                // Any enum value of 21 or above counts as a lathe tool; for example, 21 gives
                // Lathe_Tool true and 20 gives false.
                if ((int)tooltypeintPrev >= 21)
                {
                    Lathe_Tool = true;
                }
                else
                {
                    Lathe_Tool = false;
                }

                // The panel is sized to the full form width and half its height.
                Resize_View_Tool_panel(Lathe_Tool, this.Width, this.Height / 2);
                View_Tool_panel.Show();
            }
        }
        /// <summary>
        /// Polls the tool type and refreshes the glyph only when the type or one of switches 22 to
        /// 25 has changed since the last successful refresh.
        /// </summary>
        public void view_tooltype()
        {
            // Stays Solid_NotDefined when the read value is zero or negative.
            eSolidToolType view_tooltype = eSolidToolType.Solid_NotDefined;

            // Values below 10000 are taken directly as the enum value. Values of 10000 or more
            // carry an offset of 10000 and also set InactivDiscScr.
            returnPdiagtooldata = Pdiagtooldata(5);
            
            if (returnPdiagtooldata < 10000)
            {
                if (returnPdiagtooldata > 0)
                {
                    view_tooltype = (eSolidToolType)returnPdiagtooldata;
                }
                // Reached for any value below 10000, including zero and negatives, so
                // InactivDiscScr is cleared even when the type stays undefined.
                InactivDiscScr = false;
            }
            if (returnPdiagtooldata >= 10000)
            {
                // Subtracting from the enum gives the same result as casting the difference. For
                // example, 10003 yields the type with value 3 and sets InactivDiscScr true.
                view_tooltype = (eSolidToolType)returnPdiagtooldata - 10000;
                InactivDiscScr = true;
            }
           
            // Skipping the redraw when nothing changed keeps glyph assignment out of repeated
            // polls. Comparing the four switches as well makes a button toggle alone trigger a
            // redraw.
            if ((tooltypeintPrev != view_tooltype) || (CutOnOffpre != SolidGraphCtrl.MCSwitch[25]) || (ShankOnOffpre != SolidGraphCtrl.MCSwitch[24]) || (HolderOnOffpre != SolidGraphCtrl.MCSwitch[23]) || (CrossOnOffpre != SolidGraphCtrl.MCSwitch[22]))//if the tool type has changed
            {               
                try
                {
                    // With MCSwitch[25] off, plain glyphs are used; the else branch uses the
                    // active variants. A type with no case leaves acttoolc.GlyphImage unchanged,
                    // and that image is still copied to the cut button.
                    if(SolidGraphCtrl.MCSwitch[25] == false)
                    {
                        switch (view_tooltype)
                        {
                            //Non lathe tool
                            case eSolidToolType.Solid_Ballnose:
                              
                                    acttoolc.GlyphImage = (Image)Solid.ballnose;
                                
                                break;
                            case eSolidToolType.Solid_Drill:

                                    acttoolc.GlyphImage = (Image)Solid.drill;
                                
                                break;
                            case eSolidToolType.Solid_EndMill:
                           
                                    acttoolc.GlyphImage = (Image)Solid.endmill;
                                
                                break;

                            //lathe tool
                            case eSolidToolType.Solid_Turn:                               
                                    acttoolc.GlyphImage = (Image)Solid.turn;                           
                                break;
                            // Outer and inner thread share one image.
                            case eSolidToolType.Solid_Thread:
                                    acttoolc.GlyphImage = (Image)Solid.Thread_lathe;
                                break;
                            case eSolidToolType.Solid_InnerThread:
                                    acttoolc.GlyphImage = (Image)Solid.Thread_lathe;
                                break;
                            case eSolidToolType.Solid_Groove:
                                
                                    acttoolc.GlyphImage = (Image)Solid.turn;
                               
                                break;
                            case eSolidToolType.Solid_CornerRounder:

                                    acttoolc.GlyphImage = (Image)Solid.Corner_rounder_Off;
                                
                                break;
                            
                            case eSolidToolType.Solid_TaperMill:
                                acttoolc.GlyphImage = (Image)Solid.TaperMill;
                                break;
                            case eSolidToolType.Solid_Drilltap:
                                acttoolc.GlyphImage = (Image)Solid.drill2;
                                break;
                            // An undefined type shows the cross image, chosen by MCSwitch[22].
                            // This is why the cross switch is part of the change check.
                            case eSolidToolType.Solid_NotDefined:
                              
                                if (SolidGraphCtrl.MCSwitch[22])
                                {
                                    acttoolc.GlyphImage = (Image)Solid.Cross_active;
                                }
                                else
                                {
                                    acttoolc.GlyphImage = (Image)Solid.Cross;
                                }
                                break;
                            case eSolidToolType.Solid_FaceMill:
                                acttoolc.GlyphImage = (Image)Solid.FaceMill;
                                break;
                            case eSolidToolType.Solid_Lollipop:
                                acttoolc.GlyphImage =(Image)Solid.Lollipop;
                                break;
                        }
                    }
                    else
                    {
                        switch (view_tooltype)
                        {
                            //Non lathe tool
                            case eSolidToolType.Solid_Ballnose:

                                acttoolc.GlyphImage = (Image)Solid.ballnoseactive;

                                break;
                            case eSolidToolType.Solid_Drill:

                                acttoolc.GlyphImage = (Image)Solid.drillactive;

                                break;
                            case eSolidToolType.Solid_EndMill:

                                acttoolc.GlyphImage = (Image)Solid.endmillactive;

                                break;

                            //lathe tool
                            case eSolidToolType.Solid_Turn:
                                if(ToolOnOff == 2)
                                {//rotate
                                    acttoolc.GlyphImage = (Image)Solid.turnactive;
                                }
                                else
                                {
                                    acttoolc.GlyphImage = (Image)Solid.turnandHolderAct;
                                }
                                break;
                            case eSolidToolType.Solid_Thread:
                                acttoolc.GlyphImage = (Image)Solid.Thread_lathe_active;
                                break;
                            case eSolidToolType.Solid_InnerThread:
                                acttoolc.GlyphImage = (Image)Solid.Thread_lathe_active;
                                break;
                            case eSolidToolType.Solid_Groove:
                                if (ToolOnOff == 2)
                                {//rotate
                                    acttoolc.GlyphImage = (Image)Solid.turnactive;
                                }
                                else
                                {
                                    acttoolc.GlyphImage = (Image)Solid.turnandHolderAct;
                                }
                                break;
                            // Corner rounder picks between its two active variants with the same
                            // ToolOnOff test. ToolOnOff is not part of the change check, so a
                            // change to it alone does not redraw.
                            case eSolidToolType.Solid_CornerRounder:
                                if(ToolOnOff == 2)
                                {//rotate
                                    acttoolc.GlyphImage = (Image)Solid.Corner_rounder_V;
                                }
                                else
                                {
                                    acttoolc.GlyphImage = (Image)Solid.Corner_rounder_A; 
                                }
                                break;

                            case eSolidToolType.Solid_TaperMill:
                                acttoolc.GlyphImage = (Image)Solid.TaperMill_active;
                                break;
                            case eSolidToolType.Solid_Drilltap:
                                acttoolc.GlyphImage = (Image)Solid.drill2active;
                                break;
                            case eSolidToolType.Solid_NotDefined:

                                if (SolidGraphCtrl.MCSwitch[22])
                                {
                                    acttoolc.GlyphImage = (Image)Solid.Cross_active;
                                }
                                else
                                {
                                    acttoolc.GlyphImage = (Image)Solid.Cross;
                                }
                                break;
                            case eSolidToolType.Solid_FaceMill:
                                acttoolc.GlyphImage = (Image)Solid.FaceMill_active;
                                break;
                            case eSolidToolType.Solid_Lollipop:
                                acttoolc.GlyphImage = (Image)Solid.Lollipop_active;
                                break;
                        }
                    }

                    
                    
                    // The cut button always mirrors the glyph chosen above.
                    this.View_Tool_Cut_btn.ButtonImage = acttoolc.GlyphImage;

                    // The caches are updated only after the glyph and button are set. If an
                    // exception is thrown earlier, the empty catch skips these lines, and the next
                    // call sees the same difference and tries again.
                    tooltypeintPrev = view_tooltype;
                    CutOnOffpre = SolidGraphCtrl.MCSwitch[25];
                    ShankOnOffpre = SolidGraphCtrl.MCSwitch[24];
                    HolderOnOffpre = SolidGraphCtrl.MCSwitch[23];
                    CrossOnOffpre = SolidGraphCtrl.MCSwitch[22];

                }
                catch
                {

                }
            }
        }
    }
}
