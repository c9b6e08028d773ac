/*
 * Drives the section-plane controls of the solid view: three axis buttons, the half-section and
 * lathe half-view toggles, a direction button, and a trackbar and textbox that both show the cut
 * position. The button handlers write the shared SolidGraphCtrl.MCSwitch flags and then call
 * SelectSectionStateRead. Switches 7 and 8 together pick the axis, 9 is the on/off toggle the
 * section buttons flip, 12 marks half-section and 51 the direction. SelectSectionStateRead
 * rebuilds the trackbar range, button images and limit labels from those flags and from Stock.
 * SetTrackbar and GetSectionTrackbar convert between trackbar steps and stock coordinates, and two
 * enable flags stop the trackbar and textbox handlers from re-triggering each other. Results leave
 * through SectionSplitterNumbox and the SendPdiadSetup flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace PelnoZo.Solid
{
    partial class SolidGraphics
    {
        private void MCQuality_Scroll(object sender, ScrollEventArgs e)
        {
        }

        private void MinMoveBar_Scroll(object sender, ScrollEventArgs e)
        {
        }

        private void SelectSectionCoordtrackbar_ValueChanged(object sender, EventArgs e)
        {
        }

        private void SelectSectionpanel_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Returns how many steps Solid_Res.High exceeds the given axis resolution by, never below
        /// zero. A non-positive resolution or any exception gives 0. Example: High 200 with MCres
        /// 120 gives 80, while MCres 250 gives 0.
        /// </summary>
        private float CalcSectionTrackbarOffs(float MCres)
        {
            try
            {
                if(MCres <= 0)
                {
                    return 0;
                }
                float trackbarOffset = Solid_Res.High - MCres;
                if(trackbarOffset <= 0)
                {
                    return 0;
                }
                return trackbarOffset;
            }
            catch { return 0; }
        }

        /// <summary>
        /// Rebuilds the whole section panel from the MCSwitch flags and Stock, so every handler
        /// that changes those flags calls it afterwards. It first sets a full 0..High range and
        /// X-based labels. For whichever axis combination of switches 7 and 8 is set, it then
        /// narrows the range, picks button images and takes that axis's extent as the limits. It
        /// ends by rewriting the textbox from the trackbar and raising SendPdiadSetup.
        /// </summary>
        private void SelectSectionStateRead()
        {
            SelectSectionCoordtrackbar.Maximum = Solid_Res.High;           
            SelectSectionCoordtrackbar.Minimum = 0;
            MaxStocksizeSectionlabel.Text = Convert.ToString(Stock.X / 2.0 + Stock.oFFsX);
            MinStocksizeSectionlabel.Text = Convert.ToString(-Stock.X / 2.0 + Stock.oFFsX);

            // These defaults survive only when switches 7 and 8 are both false (half-section).
            // SetTrackbar then returns the bare 0..1 fraction, which matches these labels.
            double SectionMaxValue = 1; //default upper limit
            double SectionMinValue = 0; //default lower limit

            SelectSectionbtnsShow();

            if (SolidGraphCtrl.MCSwitch[9])
            {
                // Switch 9 selects the "_0" variant of the main section button glyph.
                SelectSectionbtn.GlyphImage = (Image)Solid.metszet_0;
            }
            else
            {
                SelectSectionbtn.GlyphImage = (Image)Solid.metszet;
            }

            if (SolidGraphCtrl.MCSwitch[12])
            {
                // SelectSection_Button_Color_def runs before this button is drawn active, so the
                // colors set here are the ones that remain.
                SelectSection_Button_Color_def();
                this.Halfsection_btn.ForeColor = Color.White;
                this.Halfsection_btn.BackColor = Color.Gray;
                this.Halfsection_btn.GlyphImage = (Image)Solid.halsect_halfview_active;
            }
            else
            {
                this.Halfsection_btn.ForeColor = Color.DimGray;
                this.Halfsection_btn.BackColor = Color.White;
                this.Halfsection_btn.GlyphImage = (Image)Solid.halsect_halfview;
            }

            // Within this file, switch 51 is shown only by the direction button's colors: grey
            // background when set, white when clear.
            if (SolidGraphCtrl.MCSwitch[51])
            {
                Selectsection_DirChange_btn.ForeColor = Color.White;
                Selectsection_DirChange_btn.BackColor = Color.Gray;
            }
            else
            {
                Selectsection_DirChange_btn.BackColor =  Color.White;
                Selectsection_DirChange_btn.ForeColor = Color.Gray;
            }
          

            SelectSectionbtn.Refresh();//hack Because of the Metszet_0 image never refreshes 

            // Switch 7 false with 8 true selects Z. The spare steps (High - OriResZ) are split
            // evenly, so the trackbar covers only the middle OriResZ steps: High 200 with OriResZ
            // 120 gives 40..160. Convert.ToInt32 rounds half to even, so an odd spare of 81 gives
            // 40 on the low side.
            if ((SolidGraphCtrl.MCSwitch[7] == false) && (SolidGraphCtrl.MCSwitch[8]))// z axis
            {
                int SplitorNRint = Convert.ToInt32(CalcSectionTrackbarOffs(Stock.OriResZ)/2.0f);
                int SplitorNRint2 = Solid_Res.High - SplitorNRint;
                // The largest axis (MaxIndex 2 here) always gets the full 0..High range, whatever
                // its resolution.
                if (Stock.MaxIndex == 2)//X,Y hack sizing If this axis is the biggest
                {
                    SplitorNRint = 0;
                    SplitorNRint2 = Solid_Res.High;
                }
                // Minimum was reset to 0 at the start, so setting Maximum first cannot cross it,
                // and TrackBar clamps Value into the new range. If rounding leaves both bounds
                // equal (High 200, OriResZ 1 gives 100 and 100), the full 0..High range is used,
                // so the range never collapses to zero width.
                if (SplitorNRint2 > SplitorNRint)
                {
                    SelectSectionCoordtrackbar.Maximum = SplitorNRint2;
                    SelectSectionCoordtrackbar.Minimum = SplitorNRint;
                }
                else if (SplitorNRint2 < SplitorNRint)
                {
                    SelectSectionCoordtrackbar.Maximum = SplitorNRint;
                    SelectSectionCoordtrackbar.Minimum = SplitorNRint2;
                }
                else
                {
                    SelectSectionCoordtrackbar.Maximum = Solid_Res.High;
                    SelectSectionCoordtrackbar.Minimum = 0;
                }
                          
                // In Z mode only the xy button can show its "_0" glyph. Each axis block does the
                // same for its own button, so the glyph marks the active axis.
                SelectSectionbtn1.GlyphImage = (Image)Solid.zx;

                if (SolidGraphCtrl.MCSwitch[9])
                {
                    SelectSectionbtn2.GlyphImage = (Image)Solid.xy_0;
                }
                else
                {
                    SelectSectionbtn2.GlyphImage = (Image)Solid.xy;
                }
                SelectSectionbtn3.GlyphImage = (Image)Solid.yz;

                // The labels span the stock along Z: Stock.Z 50 with oFFsZ 10 gives 35 and -15.
                SectionMaxValue = Stock.Z / 2.0 + Stock.oFFsZ;
                SectionMinValue = -Stock.Z / 2.0 + Stock.oFFsZ;
            }
            // Switch 7 true with 8 false selects Y. The range logic is the same but uses OriResY,
            // and MaxIndex 1 takes the full range.
            if ((SolidGraphCtrl.MCSwitch[7] == true) && (SolidGraphCtrl.MCSwitch[8] == false))// y axis
            {
                int SplitorNRint = Convert.ToInt32(CalcSectionTrackbarOffs(Stock.OriResY) / 2.0f);
                int SplitorNRint2 = Solid_Res.High - SplitorNRint;
                if (Stock.MaxIndex == 1)//Z,X hack sizing If this axis is the biggest
                {
                    SplitorNRint = 0;
                    SplitorNRint2 = Solid_Res.High;
                }
                if (SplitorNRint2 > SplitorNRint)
                {
                    SelectSectionCoordtrackbar.Maximum = SplitorNRint2;
                    SelectSectionCoordtrackbar.Minimum = SplitorNRint;
                }
                else if (SplitorNRint2 < SplitorNRint)
                {
                    SelectSectionCoordtrackbar.Maximum = SplitorNRint;
                    SelectSectionCoordtrackbar.Minimum = SplitorNRint2;
                }
                else
                {
                    SelectSectionCoordtrackbar.Maximum = Solid_Res.High;
                    SelectSectionCoordtrackbar.Minimum = 0;                   
                }

                if (SolidGraphCtrl.MCSwitch[9])
                {
                    SelectSectionbtn1.GlyphImage = (Image)Solid.zx_0;
                }
                else
                {
                    SelectSectionbtn1.GlyphImage = (Image)Solid.zx;
                }
                SelectSectionbtn2.GlyphImage = (Image)Solid.xy;
                SelectSectionbtn3.GlyphImage = (Image)Solid.yz;

                SectionMaxValue = Stock.Y / 2.0 + Stock.oFFsY;
                SectionMinValue = -Stock.Y / 2.0 + Stock.oFFsY;
            }
            // Both switches true selects X, using OriResX, and MaxIndex 0 takes the full range.
            // The lathe half view also uses this mode.
            if ((SolidGraphCtrl.MCSwitch[7] == true) && (SolidGraphCtrl.MCSwitch[8] == true))// x axis
            {
                int SplitorNRint = Convert.ToInt32(CalcSectionTrackbarOffs(Stock.OriResX) / 2.0f);
                int SplitorNRint2 = Solid_Res.High - SplitorNRint;
                if (Stock.MaxIndex == 0)//hack "sizing" If this axis is the biggest
                {
                    SplitorNRint = 0;
                    SplitorNRint2 = Solid_Res.High;
                }
                if (SplitorNRint2 > SplitorNRint)
                {
                    SelectSectionCoordtrackbar.Maximum = SplitorNRint2;
                    SelectSectionCoordtrackbar.Minimum = SplitorNRint;
                }
                else if (SplitorNRint2 < SplitorNRint)
                {
                    SelectSectionCoordtrackbar.Maximum = SplitorNRint;
                    SelectSectionCoordtrackbar.Minimum = SplitorNRint2;
                }
                else
                {
                    SelectSectionCoordtrackbar.Maximum = Solid_Res.High;
                    SelectSectionCoordtrackbar.Minimum = 0;                                       
                }

                SelectSectionbtn1.GlyphImage = (Image)Solid.zx;
                SelectSectionbtn2.GlyphImage = (Image)Solid.xy;

                if (SolidGraphCtrl.MCSwitch[9])
                {
                    SelectSectionbtn3.GlyphImage = (Image)Solid.yz_0;
                }
                else
                {
                    SelectSectionbtn3.GlyphImage = (Image)Solid.yz;
                }

                SectionMaxValue = Stock.X / 2.0 + Stock.oFFsX;
                SectionMinValue = -Stock.X / 2.0 + Stock.oFFsX;
            }

            MaxStocksizeSectionlabel.Text = Convert.ToString(SectionMaxValue);
            MinStocksizeSectionlabel.Text = Convert.ToString(SectionMinValue);

            // This is written last, after the new range may have clamped Value, so the textbox
            // shows the clamped position.
            SetsectionTextbox.Text = Convert.ToString(SetTrackbar());

            SolidGraphCtrl.SendPdiadSetup = true;
        }
        
        /// <summary>
        /// Toggles the section panel. Opening hides the other three panels, and the Maximum taken
        /// from Resolution is replaced at once by SelectSectionStateRead. Closing raises
        /// SendPdiadSetup and calls SaveTempMCPar. Exceptions are swallowed, leaving the panels in
        /// whatever state they had reached.
        /// </summary>
        private void SelectSectionbtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (SelectSectionpanel.Visible == false)
                {
                    SelectSectionpanel.Show();
                    changels_Select_panel.Hide();
                    McresolutionPanel.Hide();
                    view_btn_panel.Hide();
                    SelectSectionCoordtrackbar.Maximum =Convert.ToInt32( SolidGraphCtrl.Resolution);
                    SelectSectionStateRead();
                    SetsectionTextbox.Text = Convert.ToString(SetTrackbar());
                }
                else
                {
                    SelectSectionpanel.Hide();
                    SolidGraphCtrl.SendPdiadSetup = true;
                    SolidGraphCtrl.SaveTempMCPar();
                }
            }
            catch { }
        }

        private void SelectSectionbtnsHide()
        {
            SelectSectionbtn1.Hide();
            SelectSectionbtn2.Hide();
            SelectSectionbtn3.Hide();
            SelectSectionCoordtrackbar.Hide();
        }
        /// <summary>
        /// Halfsection_btn is offered only when Lathe is set. The axis buttons and the trackbar are
        /// always shown.
        /// </summary>
        private void SelectSectionbtnsShow()
        {
            SelectSectionbtn1.Show();
            SelectSectionbtn2.Show();
            SelectSectionbtn3.Show();
            if (Lathe)
            {
                this.Halfsection_btn.Show();
            }
            else
            {
                this.Halfsection_btn.Hide();
            }
            SelectSectionCoordtrackbar.Show();
        }

        /// <summary>
        /// Flips switch 51 and redraws the panel so the button colors follow the flag.
        /// </summary>
        private void Selectsection_DirChange_btn_Click(object sender, EventArgs e)
        {
            if(SolidGraphCtrl.MCSwitch[51])
            {
                SolidGraphCtrl.MCSwitch[51] = false;
            }
            else
            {
                SolidGraphCtrl.MCSwitch[51]=true;
            }
            SelectSectionStateRead();
        }
        /// <summary>
        /// Selects the Y section (7 true, 8 false) and clears half-section. Switch 9 is cleared
        /// only when Y was already selected with 9 on, so a second click turns it off, while coming
        /// from another axis keeps it on. If the lathe half view is active, LatheHalfwiresect runs
        /// first and clears 9, so the check below sets it again.
        /// </summary>
        private void SelectSectionbtn1_Click(object sender, EventArgs e)
        {
            if (Ena_Lathe_HalfView)
            {
                Ena_Lathe_HalfView = false;
                LatheHalfwiresect();
            }
            if (SolidGraphCtrl.MCSwitch[9])
            {
                if (SolidGraphCtrl.MCSwitch[7] && !SolidGraphCtrl.MCSwitch[8])
                {
                    SolidGraphCtrl.MCSwitch[9] = false;
                }
            }
            else
            {
                SolidGraphCtrl.MCSwitch[9] = true;
            }
            SolidGraphCtrl.MCSwitch[12] = false;
            SolidGraphCtrl.MCSwitch[7] = true;
            SolidGraphCtrl.MCSwitch[8] = false;
            SelectSectionStateRead();
        }
        /// <summary>
        /// Same pattern as SelectSectionbtn1_Click, but for Z (7 false, 8 true).
        /// </summary>
        private void SelectSectionbtn2_Click(object sender, EventArgs e)
        {
            if (Ena_Lathe_HalfView)
            {
                Ena_Lathe_HalfView = false;
                LatheHalfwiresect();
            }
            if (SolidGraphCtrl.MCSwitch[9])
            {
                if ((SolidGraphCtrl.MCSwitch[7] == false) && (SolidGraphCtrl.MCSwitch[8]))
                {
                    SolidGraphCtrl.MCSwitch[9] = false;
                }
            }
            else
            {
                SolidGraphCtrl.MCSwitch[9] = true;
            }
            SolidGraphCtrl.MCSwitch[12] = false;
            SolidGraphCtrl.MCSwitch[7] = false;
            SolidGraphCtrl.MCSwitch[8] = true;
            SelectSectionStateRead();
        }
        /// <summary>
        /// Same pattern for X (both switches true).
        /// </summary>
        private void SelectSectionbtn3_Click(object sender, EventArgs e)
        {
            if (Ena_Lathe_HalfView)
            {
                Ena_Lathe_HalfView = false;
                LatheHalfwiresect();
            }
            if (SolidGraphCtrl.MCSwitch[9])
            {
                if (SolidGraphCtrl.MCSwitch[7] && SolidGraphCtrl.MCSwitch[8])
                {
                    SolidGraphCtrl.MCSwitch[9] = false;
                }
            }
            else
            {
                SolidGraphCtrl.MCSwitch[9] = true;
            }
            SolidGraphCtrl.MCSwitch[12] = false;
            SolidGraphCtrl.MCSwitch[7] = true;
            SolidGraphCtrl.MCSwitch[8] = true;
            SelectSectionStateRead();
        }
        /// <summary>
        /// Toggles half-section using switch 9 as the state. When 9 is on, whether from an axis
        /// section or from half-section, both 9 and 12 are cleared; otherwise both are set. Either
        /// way 7 and 8 are cleared, so SelectSectionStateRead keeps the full range and the 1 and 0
        /// default labels.
        /// </summary>
        private void Halfsection_btn_Click(object sender, EventArgs e)
        {     
            if (SolidGraphCtrl.MCSwitch[9])
            {
                    SolidGraphCtrl.MCSwitch[12] = false;
                    SolidGraphCtrl.MCSwitch[9] = false;
                    Halfsection_btn.GlyphImage = (Image)Solid.halsect_halfview;
            }
            else
            {
                SolidGraphCtrl.MCSwitch[12] = true;
                SolidGraphCtrl.MCSwitch[9] = true;
                SelectSection_Button_Color_def();
                Halfsection_btn.GlyphImage = (Image)Solid.halsect_halfview_active;
            }
            SolidGraphCtrl.MCSwitch[7] = false;
            SolidGraphCtrl.MCSwitch[8] = false;
            SelectSectionStateRead();
        }
        /// <summary>
        /// Raises SendPdiadSetup only; it changes no switch.
        /// </summary>
        private void SelectSectionbtnOnOff_Click(object sender, EventArgs e)
        {
            SolidGraphCtrl.SendPdiadSetup = true;
        }
        /// <summary>
        /// Converts the trackbar position to a stock coordinate on the current axis. The 0..1
        /// fraction of the range is scaled by the axis length and shifted so 0 maps to -length/2
        /// plus the offset. Example: Minimum 40, Maximum 160 and Value 100 give 0.5, and with
        /// Stock.Z 50 and oFFsZ 10 the result is 10. With no axis combination set, the bare
        /// fraction is returned.
        /// </summary>
        private float SetTrackbar()
        {
            try
            {
                float TempTrackbarValue = Convert.ToSingle(SelectSectionCoordtrackbar.Value) - Convert.ToSingle(SelectSectionCoordtrackbar.Minimum);
                float TrkbarMinMaxDif = Convert.ToSingle(SelectSectionCoordtrackbar.Maximum - SelectSectionCoordtrackbar.Minimum);
                
                float Temptextboxval = TempTrackbarValue / TrkbarMinMaxDif;

                if ((SolidGraphCtrl.MCSwitch[7] == false) && (SolidGraphCtrl.MCSwitch[8]))// z
                {
                    Temptextboxval *= Stock.Z;
                    Temptextboxval = Temptextboxval - Stock.Z / 2 + Stock.oFFsZ;
                   
                }
                if ((SolidGraphCtrl.MCSwitch[7]) && (SolidGraphCtrl.MCSwitch[8] == false))// y
                {                   
                    Temptextboxval *= Stock.Y;
                    Temptextboxval = Temptextboxval - Stock.Y / 2 + Stock.oFFsY;
                  
                }
                if ((SolidGraphCtrl.MCSwitch[7]) && (SolidGraphCtrl.MCSwitch[8]))//x
                {                  
                    Temptextboxval *= Stock.X;
                    Temptextboxval = Temptextboxval - Stock.X / 2 + Stock.oFFsX;                   
                }
                return Temptextboxval;
            }
            catch (Exception)
            {
                return 0;
            }
         
        }
        /// <summary>
        /// Inverse of SetTrackbar: shifts and divides the coordinate into a fraction of the axis
        /// length, then scales it onto the trackbar range. With the same numbers, 10 becomes 25,
        /// then 0.5, then 60 steps, and adding Minimum 40 gives 100. Callers round the float result
        /// with Convert.ToInt32.
        /// </summary>
        private float GetSectionTrackbar(float iTextval)
        {
            try
            {
                float TrkbarMinMaxDif = Convert.ToSingle(SelectSectionCoordtrackbar.Maximum - SelectSectionCoordtrackbar.Minimum);

                if ((SolidGraphCtrl.MCSwitch[7] == false) && (SolidGraphCtrl.MCSwitch[8]))// z
                {
                    iTextval = iTextval + Stock.Z / 2 - Stock.oFFsZ;
                    iTextval /= Stock.Z;

                }
                if ((SolidGraphCtrl.MCSwitch[7]) && (SolidGraphCtrl.MCSwitch[8] == false))// y
                {
                    iTextval = iTextval + Stock.Y / 2 - Stock.oFFsY;
                    iTextval /= Stock.Y;

                }
                if ((SolidGraphCtrl.MCSwitch[7]) && (SolidGraphCtrl.MCSwitch[8]))//x
                {
                    iTextval =  iTextval + Stock.X / 2 - Stock.oFFsX;
                    iTextval /= Stock.X;
                }
                iTextval *= TrkbarMinMaxDif ;
                iTextval += Convert.ToSingle(SelectSectionCoordtrackbar.Minimum);

                return iTextval;
            }
            catch (Exception)
            {
                return 0;
            }

        }
        private void Setsectionlabel_Enter(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Applies a typed coordinate to the trackbar. SelectSectionScrollEvenENa is cleared while
        /// this runs, so SelectSectionBarDataChange skips, and it is restored on both exits. Work
        /// happens only while SelectSectionTextBoxEvenENa is set; the trackbar Scroll handler
        /// clears that flag while it writes the text.
        /// </summary>
        private void Setsectionlabel_Data_Changed()
        {
            try
            {
                SelectSectionScrollEvenENa = false;
                if (SelectSectionTextBoxEvenENa)
                {
                    
                    // The limits are the label texts written by SelectSectionStateRead, so the
                    // accepted range follows the current axis. A value outside it turns the text
                    // red and leaves the trackbar alone.
                    if ((Convert.ToSingle(MaxStocksizeSectionlabel.Text) >= Convert.ToSingle(SetsectionTextbox.Text))
                        && ((Convert.ToSingle(SetsectionTextbox.Text) >= Convert.ToSingle(MinStocksizeSectionlabel.Text))))
                    {
                        // The trackbar is rewritten only when the rounded position differs, except
                        // in lathe half view. There the update is forced, so the call from
                        // LatheHalfwiresect always updates SectionSplitterNumbox and raises
                        // SendPdiadSetup.
                        if ((SelectSectionCoordtrackbar.Value != Convert.ToInt32(GetSectionTrackbar(Convert.ToSingle(SetsectionTextbox.Text)))) || Ena_Lathe_HalfView)
                        {
                            SetsectionTextbox.ForeColor = Color.Black;
                            SelectSectionCoordtrackbar.Value = Convert.ToInt32(GetSectionTrackbar(Convert.ToSingle(SetsectionTextbox.Text)));
                            SolidGraphCtrl.SectionSplitterNumbox = Convert.ToInt32(SelectSectionCoordtrackbar.Value);
                            SolidGraphCtrl.SendPdiadSetup = true;                            
                        }
                    }
                    else
                    {
                        SetsectionTextbox.ForeColor = Color.Red;
                    }
                }
                SelectSectionScrollEvenENa = true;
                
            }
            catch (Exception)
            {
                // Reached when the text or a label does not parse as a number: the text turns red
                // and trackbar updates are enabled again.
                SetsectionTextbox.ForeColor = Color.Red;
                
                SelectSectionScrollEvenENa = true;
                
            }

        }

        private void Setsectionlabel_TextChanged(object sender, EventArgs e)
        {
            Setsectionlabel_Data_Changed();
          
        }

        /// <summary>
        /// Copies the trackbar position to SectionSplitterNumbox, raises SendPdiadSetup and
        /// rewrites the textbox as a coordinate through SetTrackbar. It does so only while
        /// SelectSectionScrollEvenENa is set.
        /// </summary>
        private void SelectSectionBarDataChange()
        {
            if (SelectSectionScrollEvenENa)
            {
                SolidGraphCtrl.SectionSplitterNumbox = Convert.ToInt32(SelectSectionCoordtrackbar.Value);
                SolidGraphCtrl.SendPdiadSetup = true;
                SetsectionTextbox.ForeColor= Color.Black;
                SetsectionTextbox.Text = Convert.ToString( SetTrackbar());
            }
        }
        private void SelectSectionCoordtrackbar_Scroll(object sender, EventArgs e)
        {
            // Clearing this before the textbox is rewritten stops Setsectionlabel_Data_Changed
            // from converting the text back and moving the trackbar. It is set again afterwards.
            SelectSectionTextBoxEvenENa = false;

            SelectSectionBarDataChange();

            SelectSectionTextBoxEvenENa = true;
            // Moving the trackbar by hand ends the lathe half view; the off branch of
            // LatheHalfwiresect clears switch 9 and rereads the panel.
            if (Ena_Lathe_HalfView)
            {
                Ena_Lathe_HalfView = false;
                LatheHalfwiresect();
            }
        }
        /// <summary>
        /// Applies Ena_Lathe_HalfView. When on, it marks its button, selects X with switch 9 on and
        /// half-section off, and rereads the panel. It then writes Stock.oFFsX into the textbox and
        /// applies it, which by SetTrackbar's mapping puts the cut at the midpoint of the X limits.
        /// When off, it restores the button and clears only switch 9, leaving the axis switches
        /// unchanged.
        /// </summary>
        private void LatheHalfwiresect()
        {
            if (Ena_Lathe_HalfView)
            {
                this.LatheHalfwiresectBtn.BackColor = Color.Gray;
                LatheHalfwiresectBtn.GlyphImage = (Image)Solid.metszet_0;
                SolidGraphCtrl.MCSwitch[9] = true;
                 SolidGraphCtrl.MCSwitch[8] = true;
                 SolidGraphCtrl.MCSwitch[7] = true;

                SolidGraphCtrl.MCSwitch[12] = false;
                SelectSectionStateRead();
                SetsectionTextbox.Text = Convert.ToString(Stock.oFFsX);
                Setsectionlabel_Data_Changed();
            }
            else
            {
                this.LatheHalfwiresectBtn.BackColor = System.Drawing.Color.White;
                LatheHalfwiresectBtn.GlyphImage = (Image)Solid.metszet;
                SolidGraphCtrl.MCSwitch[9] = false;
                SelectSectionStateRead();
            }
            
        }

        /// <summary>
        /// Flips Ena_Lathe_HalfView, then applies the new state through LatheHalfwiresect.
        /// </summary>
        private void LatheHalfwiresectBtn_Click(object sender, EventArgs e)
        {
            if (Ena_Lathe_HalfView)
            {
                Ena_Lathe_HalfView = false;
            }
            else
            {
                Ena_Lathe_HalfView = true;
            }
            LatheHalfwiresect();
        }
    }
}
