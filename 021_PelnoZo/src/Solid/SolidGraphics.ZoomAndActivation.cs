/*
 * Handles the zoom, view, section-setup and extra-zoom controls of the SolidGraphics control, plus
 * what it does when first activated and when closed. Most handlers do not draw anything: they
 * change shared fields such as ZoomDat, BCcode and Extra_Zoom_Dat, and raise flags such as
 * ZoomChange, EnaBasiccontrolsolid, SendPdiadSetup and Send_Disedge_Auto. Toggle states are
 * mirrored into slots of the static SolidGraphCtrl.MCSwitch array. OnFirstActivated reads machine
 * parameters, prepares the UI and calls InitGraphics. OnClosed saves settings, stops the timer and
 * calls ExitGL.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using static CalraDor.Display;
using static AlnoTo.Direct.Channel.State;
using AlnoTo.Parameters;
using GalveNia;
using TouchEventArgs=TelmeDor.TouchEventArgs;
using AlnoTo.Direct.Parameters;
using Params = AlnoTo.Direct.Parameters.Params;

namespace PelnoZo.Solid
{
    public partial class SolidGraphics : UserControl
    {
        #region constructor & destructor

        /// <summary>
        /// Flips the static bZoomEna flag on every call, so two calls leave it where it started.
        /// </summary>
        public static void ZoomEna()
        {
            if (bZoomEna)
            {
                bZoomEna = false;
            }
            else { bZoomEna = true; }
        }
        #region event

        private void ClientPanel_DoubleClick(object sender, EventArgs e)
        {
            enableResetview = true;
            // Code 4 is the same one sizereset_Click uses; Bccodeview forwards it to Set_view once
            // it differs from the last code applied.
            BCcode = 4;//setting code for basic view controll.!
        }
        private void ShowZoompanelbtn_Click(object sender, EventArgs e)
        {
            // Any exception from showing the panel or writing the switch is swallowed, so a
            // failure leaves the button colour and the flags partly updated.
            try
            {
                if (!zoompanel.Visible)
                {
                    zoompanel.Show();
                    // MCSwitch[14] follows the zoom panel's visibility: true when shown, false
                    // when hidden.
                    SolidGraphCtrl.MCSwitch[14] = true;
                    ShowZoompanelbtn.BackColor = Color.Gray;
                }
                else
                {
                    zoompanel.Hide();
                    SolidGraphCtrl.MCSwitch[14] = false;
                    ShowZoompanelbtn.BackColor = Color.White;
                }
                // Raised on both branches, so each toggle asks for the setup data to be sent
                // again.
                SolidGraphCtrl.SendPdiadSetup = true;
            }
            catch { }
        }
        private void sizedown_Click(object sender, EventArgs e)
        {
            // Steps ZoomDat down by zoomDatModifyVal and clamps it at the slider minimum. For
            // example, with Minimum 0, ZoomDat 3 and a step of 5, the result is -2, which is
            // clamped to 0 and written to the slider.
            if (ZoomDat > zoomslide.Minimum)
            {//when button is pushed slide up, and when slide is in minimum it can't go up anymore.
                ZoomDat = ZoomDat - zoomDatModifyVal;
                if (ZoomDat < zoomslide.Minimum)
                {
                    ZoomDat = System.Convert.ToInt32(zoomslide.Minimum);
                }
                // The upper bound is exclusive, so a ZoomDat equal to Maximum is not written back
                // to the slider.
                if (ZoomDat < zoomslide.Maximum && ZoomDat >= zoomslide.Minimum)
                {
                    zoomslide.Value = System.Convert.ToDecimal(ZoomDat);
                }
            }
            // Set even when ZoomDat was already at the minimum and nothing changed.
            ZoomChange = true;
        }
        private void sizereset_Click(object sender, EventArgs e)
        {
            BCcode = 4;
            // Unlike the double-click handler, this sets EnaBasiccontrolsolid and does not set
            // enableResetview.
            EnaBasiccontrolsolid = true;
        }
        private void sizeup_Click(object sender, EventArgs e)
        {
            if (ZoomDat < zoomslide.Maximum)
            {//push button and slide moves until it is in it's limit, in maximum it can't go anymore.
                // Unlike sizedown_Click there is no clamp here. The slider is moved only when the
                // new value lies strictly between Minimum and Maximum.
                ZoomDat = ZoomDat + zoomDatModifyVal;
                if (ZoomDat > zoomslide.Minimum && ZoomDat < zoomslide.Maximum)
                {
                    zoomslide.Value = System.Convert.ToDecimal(ZoomDat);
                }
            }
            ZoomChange = true;
        }
        private void zoomslide_Scroll(object sender, ScrollEventArgs e)
        {//gives zoomdat value for zoomslide sliding
            // Slider to ZoomDat direction: the slider value is copied straight into ZoomDat.
            // ReadZoomDat is the mapping that goes the other way.
            ZoomDat = System.Convert.ToInt32(zoomslide.Value);
            ZoomChange = true;
        }
        private void zoomslide_Scroll(object sender, EventArgs e)
        {
            // Same as the ScrollEventArgs overload, for handlers wired with plain EventArgs.
            ZoomDat = System.Convert.ToInt32(zoomslide.Value);
            ZoomChange = true;
        }
        private void sizeup_KeyDown(object sender, KeyEventArgs e)
        {
            // Keyboard, mouse and touch handlers step ZoomDat by 1 rather than by
            // zoomDatModifyVal. They do not move the slider.
            if (ZoomDat < zoomslide.Maximum)
            {
                ZoomDat++; //gives small value.
            }
            ZoomChange = true;
        }
        private void sizeup_Click(object sender, MouseEventArgs e)
        {
        }
        private void sizeup_KeyDown(object sender, MouseEventArgs e)
        {
            if (ZoomDat < zoomslide.Maximum)
            {
                ZoomDat++;
            }
            ZoomChange = true;
        }
        private void sizeup_TouchDown(object sender, TouchEventArgs e)
        {
            if (ZoomDat < zoomslide.Maximum)
            {//push button and slide moves until it is in it's limit, in maximum it can't go anymore.
                ZoomDat++;
            }
            ZoomChange = true;
        }
        private void sizereset_Click(object sender, MouseEventArgs e)
        {
        }
        private void sizedown_Click(object sender, MouseEventArgs e)
        {
        }
        private void zoompanel_Paint(object sender, PaintEventArgs e)
        {
        }
        private void ReadZoomDat(int Value)
        {
            //gives slider value from ZoomDat, ZoomDat always settings this value.
            try
            {
                // Maps Value onto the slider in reverse, as Maximum minus Value*1000. For example,
                // with Maximum 10000 and Value 3, this gives 10000 - 3000 = 7000.
                decimal DecimalDat = System.Convert.ToDecimal(Value) * 1000;
                DecimalDat = zoomslide.Maximum - DecimalDat;
                int DecimalValue = System.Convert.ToInt32(DecimalDat);
                // Skips the update when ZoomDat already equals the mapped value.
                if (ZoomDat != DecimalValue)
                {
                    // Both bounds are exclusive, so mapped values at exactly Minimum or Maximum
                    // are ignored. Conversion or assignment errors fall into the empty catch.
                    if (DecimalDat < zoomslide.Maximum && DecimalDat > zoomslide.Minimum)
                    {
                        zoomslide.Value = DecimalDat;
                        ZoomDat = DecimalValue;
                    }
                }
            }
            catch { }
        }

        #region GraphReadFromRt

        private void GraphReadFromRt_EventNewVector(int chIndex, EventArgs e)
        {
        }

        #endregion
     
        #region destructors & graphics

        ~SolidGraphics() { }

        #endregion
        #endregion
        #endregion
        public bool DisposedForm
        {
            // True only after OnClosed has run.
            get { return bDisposed; }
        }

        /// <summary>
        /// Forwards BCcode and InactivDiscScr to Set_view only when either differs from the values
        /// last applied, then records both. Repeated calls without a change therefore do nothing.
        /// </summary>
        private void Bccodeview()
        {
            if (BCcodePrev != BCcode || InactivDiscScr != oInactivDiscScr)
            {
                Set_view(BCcode, InactivDiscScr);
                oInactivDiscScr = InactivDiscScr;
                BCcodePrev = BCcode;
            }
        }
        #region exit
        public void SolidGraphics_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        #endregion

        #region methods

        private static void StandardSetup()
        {
            SolidGraphCtrl.Pdiagreadsetup();
        }
        public void OnFirstActivated()
        {
            // A negative return from Params.GetInt64 is taken as a failed read. The rotation
            // direction then falls back to 1 for the first rotary axis and 2 for the second.
            if (Params.GetInt64((uint)Prm.Common._3205,0,Params.ePrmSrc.dat,ref RotdirectionRotAx1,ref ParType)<0)
            {
                RotdirectionRotAx1 = 1L;
            }
            if (Params.GetInt64((uint)Prm.Common._3209,0, Params.ePrmSrc.dat, ref RotdirectionRotAx2, ref ParType) < 0)
            {
                RotdirectionRotAx2 = 2L;
            }
            // The return value is ignored, so FiveAxisControl keeps its previous value if the read
            // fails.
            Params.GetInt64((uint)Prm.Common._3212,0, Params.ePrmSrc.dat, ref FiveAxisControl, ref ParType);
            if (Params.GetInt64((uint)Prm.Chn._1414,0, Params.ePrmSrc.dat, ref valPar1414, ref ParType) >= 0)
            {
                // bTOM is true when any bit of this mask is set in parameter 1414. It is left
                // unchanged if the read fails. The same holds for bTOL and mask 100 below.
                bTOM = (valPar1414 & 1000000L) != 0L;
            }
            if (Params.GetInt64((uint)Prm.Chn._1416,0, Params.ePrmSrc.dat, ref valPar1416, ref ParType) >= 0)
            {
                bTOL = (valPar1416 & 100L) != 0L;
            }
            Error_info_Panel.Hide();
            SolidwinWidth = this.Width;
            SolidwinHeight = this.Height;
            EnaBasiccontrolsolid = true;
            // Eserror 1 to 9 shows the error, posts a message and calls ExitGL. The method does
            // not return here, so the later setup and InitGraphics still run.
            ClearGraphics(0);
            if (Eserror > 0 && Eserror < 10)
            {
                error.Show();
                MiriRel.CMessages.SetMsgFromCSharp(1, 9, 300, Eserror, 0, 0,0d, String.Empty);
                ExitGL();
            }
            else { error.Hide(); }
            // Eserror 10 and above keeps the graphics up and shows the fault glyph on the
            // rendering indicator.
            if (Eserror >= 10)
            {
                error.Show();
                rendering.Show();
                rendering.GlyphImage = Solid.Fault;
            }
            Set_view_dis_icon();
            Set_View_Mode(1);
            acttoolc.BackColor = Color.White;
            STLandGchangeBtn.GlyphImage = Solid.STL;
            STLandGchangeBtn.Hide();
            mouserotateclick.ButtonImage = Solid.mouse_move;
            Rotate = false;
            changeLS.GlyphImage = Solid.line_view;
            xyzpanel.BackColor = Color.White;
            clearpanel.BackColor = Color.White;
            initgr = true;
            // The timer is enabled before InitGraphics is called. OnClosed disables it again
            // before ExitGL.
            Timer.Enabled = true;
            // A default channel state is built only to supply iRadiusCorrCell to InitGraphics.
            tChState ChanDataDummy = new AlnoTo.Direct.Channel.State.tChState();
            GLresize(this.Width, this.Height);
            // Lathe is only ever set to true here. For other channel types the two section buttons
            // are hidden and Lathe keeps its current value.
            if (AlnoTo.Parameters.Params.Channel[0].Type == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
            {
                Lathe = true;
                LatheHalfwiresectBtn.Show();
                Halfsection_btn.Show();
            }
            else
            {
                LatheHalfwiresectBtn.Hide();
                Halfsection_btn.Hide();
            }
            // Starts with view code 24, and BCcodePrev is not updated here.
            Set_view(24, InactivDiscScr);
            ResizeForm();
            // An exception from sending setup data or from InitGraphics is shown as text in the
            // red error label and is not rethrown.
            try
            {
                SolidGraphCtrl.SentSetupDatatoOpgl();
                InitGraphics(Handle, 0, Location.X, Location.Y,
                                              ChanDataDummy.iRadiusCorrCell, 
                                              System.Convert.ToInt32(AlnoTo.Parameters.Params.Channel[0].Type), 
                                              (uint)RotdirectionRotAx1, 
                                              (uint)RotdirectionRotAx2, 
                                              bTOL, 
                                              bTOM, 
                                              ChannelIndex,Use_Solid,UserScreen.Width,UserScreen.Height,Width,Height);
            }
            catch (System.Exception ex)
            {
                errorlabel_Red.Show();
                errorlabel_Red.Text = Convert.ToString(ex);
            }
        }
        public void OnClosed(EventArgs e)
        {
            // Order of teardown: save MC parameters, stop the timer, call ExitGL, unsubscribe,
            // mark as disposed, save OpenGL parameters, then call openwindow(false).
            SolidGraphCtrl.SaveTempMCPar();
            Timer.Enabled = false;
            ExitGL();
            // Removing with a new delegate instance works because delegates compare equal when
            // they have the same target and method.
            GraphReadFromRt.EventNewVector -= new GraphReadFromRt.EventNewVectorDelegate(GraphReadFromRt_EventNewVector);
            bDisposed = true;
            SolidGraphCtrl.SaveTempOpglPar();
            openwindow(false);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        public int SetViewProperties(ViewCode PreDefView, Lap ChangeLap,
                               ChangeROT ChangePosorRot,
                               int X, int Y, int Z, int Size)
        {
            int ReturnInt;
            bool ChangePos = false;
            // Front maps to view code 23 and Back to 25. Any other view code returns -1 before
            // anything is sent.
            switch (PreDefView) //predefview is "home view"
            {
                case ViewCode.Front:
                    ReturnInt = 23;
                    break;
                case ViewCode.Back:
                    ReturnInt = 25;
                    break;
                default:
                    return -1;
            }
            // Position sets ChangePos to true and Rotation to false; any other value returns -1.
            // For example, Back with Rotation calls SetViewExp(25, false, X, Y, Z, Size, lap).
            switch (ChangePosorRot)
            {
                case ChangeROT.Position:
                    ChangePos = true;
                    break;
                case ChangeROT.Rotation:
                    ChangePos = false;
                    break;
                default:
                    return -1;
            }
            return SetViewExp(ReturnInt, ChangePos, X, Y, Z, Size, System.Convert.ToInt32(ChangeLap));
           
        }
        private void Set_Solid_Progressbar(int Percent)// Monitors and displays the loading percentage for the HQ-OpenGl program.
        {
            // Values 0 to 97 show the bar and count TriangleDelay up. Exactly 100 hides the bar
            // and clears EnaHQSolidbar. Any other value, such as 98, 99, a negative number or one
            // above 100, only resets the counter and leaves the bar as it is.
            if (Percent >= 0 && Percent < 98)
            {
                if (!HqSolidPrBar.Visible)
                {
                    HqSolidPrBar.Visible = true;
                }
                HqSolidPrBar.Value = Percent;
                TriangleDelay++;
            }
            else if (Percent == 100)
            {
                if (HqSolidPrBar.Visible)
                {
                    HqSolidPrBar.Visible = false;
                }
                TriangleDelay = 0;
                EnaHQSolidbar = false;
            }
            else
            {
                TriangleDelay = 0;
            }
            // TriangleDelay wraps back to 0 at 110.
            if (TriangleDelay >= 110)
            {
                TriangleDelay = 0;
            }
        }
        private void SolidGraphics_Validated(object sender, EventArgs e)
        {
            // Validation selects basic view code 0.
            BCcode = 0;
            EnaBasiccontrolsolid = true;
        }

        #endregion

        #region SolidGraph

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Every repaint sets this flag again.
            EnaBasiccontrolsolid = true;
        }
        private void imageControl1_Click(object sender, EventArgs e)
        {
        }
        private void label3_Click_1(object sender, EventArgs e)
        {
        }
        public void refresh_DisEdgeAEna_Sliders()
        {
            // Each stored value outside its slider's range is replaced by a default before the
            // slider is set: 3000 for the delay, 60 for CoordOff and 10 for CoordOn.
            if (DelayEnabla_disedge_Enable_cSlider.Minimum > SolidGraphCtrl.DisEdgeAEna.DelayEnable || SolidGraphCtrl.DisEdgeAEna.DelayEnable > DelayEnabla_disedge_Enable_cSlider.Maximum)
            { SolidGraphCtrl.DisEdgeAEna.DelayEnable = 3000; }
            DelayEnabla_disedge_Enable_cSlider.Value = System.Convert.ToDecimal(SolidGraphCtrl.DisEdgeAEna.DelayEnable);

            if (NumberLoseCoordDisble_cSlider.Minimum > SolidGraphCtrl.DisEdgeAEna.CoordOff || SolidGraphCtrl.DisEdgeAEna.CoordOff > NumberLoseCoordDisble_cSlider.Maximum)
            { SolidGraphCtrl.DisEdgeAEna.CoordOff = 60; }
            NumberLoseCoordDisble_cSlider.Value = System.Convert.ToDecimal(SolidGraphCtrl.DisEdgeAEna.CoordOff);

            if (NumberLoseCoordEnable_cSlider.Minimum > SolidGraphCtrl.DisEdgeAEna.CoordOn || SolidGraphCtrl.DisEdgeAEna.CoordOn > NumberLoseCoordEnable_cSlider.Maximum)
            { SolidGraphCtrl.DisEdgeAEna.CoordOn = 10; }
            NumberLoseCoordEnable_cSlider.Value = System.Convert.ToDecimal(SolidGraphCtrl.DisEdgeAEna.CoordOn);
            // Raised so that the values, corrected or not, are sent on.
            SolidGraphCtrl.Send_Disedge_Auto = true;
        }
        private void Ena_adv_Disedge_setup_Click(object sender, EventArgs e)
        {
            if (!Auto_onOff_DisEdge_setup.Visible)
            {
                Auto_onOff_DisEdge_setup.Show();
                // The arrow text shows the panel state: "-->" when open, "<--" when closed. The
                // close button restores "<--".
                Ena_adv_Disedge_setup.Text = "-->";
            }
            else
            {
                Auto_onOff_DisEdge_setup.Hide();
                Ena_adv_Disedge_setup.Text = "<--";
            }
        }
        private void close_Section_Setup_btn_Click(object sender, EventArgs e)
        {
            Auto_onOff_DisEdge_setup.Hide();
            Ena_adv_Disedge_setup.Text = "<--";
        }
        private void DelayEnabla_disedge_Enable_cSlider_ValueChanged(object sender, EventArgs e)
        {
            // Each of the three ValueChanged handlers copies its slider into the matching
            // DisEdgeAEna field, echoes the value in its text box and raises Send_Disedge_Auto.
            SolidGraphCtrl.DisEdgeAEna.DelayEnable = System.Convert.ToInt32(DelayEnabla_disedge_Enable_cSlider.Value);
            DelayEnabla_disedge_Enable_TextBox.Text = System.Convert.ToString(SolidGraphCtrl.DisEdgeAEna.DelayEnable);
            SolidGraphCtrl.Send_Disedge_Auto = true;
        }
        private void NumberLoseCoordDisble_cSlider_ValueChanged(object sender, EventArgs e)
        {
            SolidGraphCtrl.DisEdgeAEna.CoordOff = System.Convert.ToInt32(NumberLoseCoordDisble_cSlider.Value);
            NumberLoseCoordDisble_TextBox.Text = System.Convert.ToString(SolidGraphCtrl.DisEdgeAEna.CoordOff);
            SolidGraphCtrl.Send_Disedge_Auto = true;
        }
        private void NumberLoseCoordEnable_cSlider_ValueChanged(object sender, EventArgs e)
        {
            SolidGraphCtrl.DisEdgeAEna.CoordOn = System.Convert.ToInt32(NumberLoseCoordEnable_cSlider.Value);
            NumberLoseCoordEnable_TextBox.Text = System.Convert.ToString(SolidGraphCtrl.DisEdgeAEna.CoordOn);
            SolidGraphCtrl.Send_Disedge_Auto = true;
        }
        private void imageControl2_Click(object sender, EventArgs e)
        {
        }
        private void NumberLoseCoordEnable_cSlider_Scroll(object sender, ScrollEventArgs e)
        {
        }
        private void Zoom_Slide_btn_Click(object sender, EventArgs e)
        {
            // Toggles MCSwitch[21], then calls ResizeForm so the layout is redone after the switch
            // changes.
            if (SolidGraphCtrl.MCSwitch[21])
            { SolidGraphCtrl.MCSwitch[21] = false; }
            else { SolidGraphCtrl.MCSwitch[21] = true; }
            ResizeForm();
        }
        private void DelayEnabla_disedge_Enable_cSlider_Scroll(object sender, ScrollEventArgs e)
        {
        }
        private void acttoolc_ClientSizeChanged(object sender, EventArgs e)
        {
            View_Tool_panel.Hide();
        }
        private void Set_ExtraZoom(sExtra_Zoom iDat)
        {
            try 
            { 
                // Sends the Function and Plane enums as integers. Extra_Zoom_Dat carries both, so
                // every call also sends whichever Plane or Function was set last. Errors are
                // swallowed.
                Set_Extra_Zoom_Val(System.Convert.ToInt32(iDat.Function), System.Convert.ToInt32(iDat.Plane)); 
            }
            catch { }
        }
        private void View_Ena_Defstock()
        {
            // Ena_Ddef_view_Stock chooses between eSet_def_stock with the active glyph and
            // eView_Destock_off with the plain glyph.
            if(Ena_Ddef_view_Stock)
            {
                Extra_Zoom_Dat.Function = eGraph_Func.eSet_def_stock;
                Extra_Zoom_Def_stock_ena.GlyphImage = Solid.solid_viewactive;
            }
            else
            {
                Extra_Zoom_Dat.Function = eGraph_Func.eView_Destock_off;
                Extra_Zoom_Def_stock_ena.GlyphImage = Solid.solid_view;
            }  
            Set_ExtraZoom(Extra_Zoom_Dat);            
        }
        private void Extra_Zoom_Def_stock_ena_Click(object sender, EventArgs e)
        {
            if (Ena_Ddef_view_Stock)
            {
                Ena_Ddef_view_Stock = false;
            }
            else
            { 
                Ena_Ddef_view_Stock = true;
            }
            // MCSwitch[59] mirrors the stock-view toggle before it is applied.
            SolidGraphCtrl.MCSwitch[59] = Ena_Ddef_view_Stock;
            View_Ena_Defstock();
        }
        private void Extra_Zoom_render_bnt_Click(object sender, EventArgs e)
        {
            if (Set_Extra_Zoom_panel.Visible)
            { Set_Extra_Zoom_panel.Hide(); }
            else
            {
                Set_Extra_Zoom_panel.Show();
                Set_Extra_Zoom_panel.Visible = true;
            }
            // Sends eset_Def_Dat on every click, whether the panel was just opened or just closed.
            Extra_Zoom_Dat.Function = eGraph_Func.eset_Def_Dat;
            Set_ExtraZoom(Extra_Zoom_Dat);
        }


        private void label9_Click(object sender, EventArgs e)
        {
        }
        private void Render_bnt_Click(object sender, EventArgs e)
        {
            Extra_Zoom_Dat.Function = eGraph_Func.eRender;
            Set_ExtraZoom(Extra_Zoom_Dat);
            // Gray marks rendering as on. default_render_btn_Click turns it back to white.
            Render_bnt.BackColor = Color.Gray;
        }
        private void default_render_btn_Click(object sender, EventArgs e)
        {
            Extra_Zoom_Dat.Function = eGraph_Func.eDefault_Render;
            Set_ExtraZoom(Extra_Zoom_Dat);
            // A default render also drops frame selection, so the frame button goes back to its
            // disabled glyph.
            Extra_Zoom_Select_ena = false;
            ExtraZoom_Frame_Set.GlyphImage = Solid.Extra_Zoom_set_Dis;
            Render_bnt.BackColor = Color.White;
        }
        private void ExtraZoom_Frame_Set_Click(object sender, EventArgs e)
        {
            // With MCSwitch[27] set, each click alternates between eSelect and eSelect_off.
            // Otherwise every click sends eSelect but keeps Extra_Zoom_Select_ena false with the
            // disabled glyph.
            if (SolidGraphCtrl.MCSwitch[27])
            {
                if (Extra_Zoom_Select_ena)
                {
                    Extra_Zoom_Dat.Function = eGraph_Func.eSelect_off;
                    Set_ExtraZoom(Extra_Zoom_Dat);
                    Extra_Zoom_Select_ena = false;
                    ExtraZoom_Frame_Set.GlyphImage = Solid.Extra_Zoom_set_Dis;
                }
                else
                {
                    Extra_Zoom_Dat.Function = eGraph_Func.eSelect;
                    Set_ExtraZoom(Extra_Zoom_Dat);
                    Extra_Zoom_Select_ena = true;
                    ExtraZoom_Frame_Set.GlyphImage = Solid.Extra_Zoom_set_Ena;
                    if (view_btn_panel.Visible)
                        view_btn_panel.Hide();
                }
            }
            else
            {
                Extra_Zoom_Dat.Function = eGraph_Func.eSelect;
                Set_ExtraZoom(Extra_Zoom_Dat);
                Extra_Zoom_Select_ena = false;
                ExtraZoom_Frame_Set.GlyphImage = Solid.Extra_Zoom_set_Dis;
                if (view_btn_panel.Visible)
                    view_btn_panel.Hide();
            }
        }
        /// <summary>
        /// Resets all six plane buttons to their inactive images. The plane handlers call it first,
        /// so only one button ends up showing an active image.
        /// </summary>
        private void All_ExtraZoom_buttonsUp()
        {
            Set_Zoom_ZX_Flat_btn6.ButtonImage = Solid.XYZ_2;
            Set_Zoom_XY_Flat.ButtonImage = Solid.XYZ_6;
            Set_Zoom_nXY_Flatbtn5.ButtonImage = Solid.XYZ_7;
            Set_Zoom_ZY_Flatbtn7.ButtonImage = Solid.XYZ_3;
            Set_Zoom_XZ_Flat_btn4.ButtonImage = Solid.XYZ_8;
            Set_Zoom_nZY_Flat_btn.ButtonImage = Solid.XYZ_9;
        }
        private void btn5_Click(object sender, EventArgs e)
        {
        }
        #endregion

        private void Set_Zoom_flat_panel_btn3_Click(object sender, EventArgs e)
        {
            if(Set_Zoom_flat_panel.Visible == false)
            {
                Set_Zoom_flat_panel.Show();
            }
            else
            {
                Set_Zoom_flat_panel.Hide();
                // The MC parameters are saved only when the panel is closed, not when it is
                // opened.
                SolidGraphCtrl.SaveTempMCPar();
            }
        }
        private void Set_Zoom_XY_Flat_Click(object sender, EventArgs e)
        {
            All_ExtraZoom_buttonsUp();
            Extra_Zoom_Dat.Plane = eSolidViewPos.XY;
            Set_ExtraZoom(Extra_Zoom_Dat);
            // Copied after All_ExtraZoom_buttonsUp, so the panel button receives the inactive
            // image before this button switches to its active one.
            Set_Zoom_flat_panel_btn3.ButtonImage = Set_Zoom_XY_Flat.ButtonImage;
            Set_Zoom_XY_Flat.ButtonImage = Solid.XYZ_6_0active;
            Set_Zoom_flat_panel.Hide();
        }
        private void Set_Zoom_nXY_Flatbtn5_Click(object sender, EventArgs e)
        {
            All_ExtraZoom_buttonsUp();
            Extra_Zoom_Dat.Plane = eSolidViewPos.nXY;
            Set_ExtraZoom(Extra_Zoom_Dat);
            Set_Zoom_flat_panel_btn3.ButtonImage = Set_Zoom_nXY_Flatbtn5.ButtonImage;
            Set_Zoom_nXY_Flatbtn5.ButtonImage = Solid.XYZ_7_0active;
            Set_Zoom_flat_panel.Hide();
        }
        private void Set_Zoom_ZX_Flat_btn6_Click(object sender, EventArgs e)
        {
            All_ExtraZoom_buttonsUp();
            // The ZX button selects XZFront and the XZ button selects XZBack. The ZY and nZY
            // buttons select YZRight and YZLeft.
            Extra_Zoom_Dat.Plane = eSolidViewPos.XZFront;
            Set_ExtraZoom(Extra_Zoom_Dat);
            Set_Zoom_flat_panel_btn3.ButtonImage = Set_Zoom_ZX_Flat_btn6.ButtonImage;
            Set_Zoom_ZX_Flat_btn6.ButtonImage = Solid.XYZ_2_0active;
            Set_Zoom_flat_panel.Hide();
        }
        private void Set_Zoom_XZ_Flat_btn4_Click(object sender, EventArgs e)
        {
            All_ExtraZoom_buttonsUp();
            Extra_Zoom_Dat.Plane = eSolidViewPos.XZBack;
            Set_ExtraZoom(Extra_Zoom_Dat);
            Set_Zoom_flat_panel_btn3.ButtonImage = Set_Zoom_XZ_Flat_btn4.ButtonImage;
            Set_Zoom_XZ_Flat_btn4.ButtonImage = Solid.XYZ_8_0active;
            Set_Zoom_flat_panel.Hide();
        }
        private void Set_Zoom_ZY_Flatbtn7_Click(object sender, EventArgs e)
        {
            All_ExtraZoom_buttonsUp();
            Extra_Zoom_Dat.Plane = eSolidViewPos.YZRight;
            Set_ExtraZoom(Extra_Zoom_Dat);
            Set_Zoom_flat_panel_btn3.ButtonImage = Set_Zoom_ZY_Flatbtn7.ButtonImage;
            Set_Zoom_ZY_Flatbtn7.ButtonImage = Solid.XYZ_3_0active;
            Set_Zoom_flat_panel.Hide();
        }
        private void Set_Zoom_nZY_Flat_btn_Click(object sender, EventArgs e)
        {
            All_ExtraZoom_buttonsUp();
            Extra_Zoom_Dat.Plane = eSolidViewPos.YZLeft;
            Set_ExtraZoom(Extra_Zoom_Dat);
            Set_Zoom_flat_panel_btn3.ButtonImage = Set_Zoom_nZY_Flat_btn.ButtonImage;
            Set_Zoom_nZY_Flat_btn.ButtonImage = Solid.XYZ_9_0active;
            Set_Zoom_flat_panel.Hide();
        }
        private void SolidGraphics_Enter(object sender, EventArgs e)
        {
            G40Command(true);
        }
        private void SolidGraphics_SizeChanged(object sender, EventArgs e)
        {
            // Guards against the panel not existing yet when the size changes.
            if (Error_info_Panel != null)
            {
                int x = 2;
                int padding = xyzpanel.Location.X + xyzpanel.Width + x;
                // Works out to clearLinebtn.Location.X - padding - 2. For example, with xyzpanel
                // at X 10 and width 40, padding is 52; with clearLinebtn at X 300, the width is
                // 246; with a height of 400 and a panel height of 30, y is 368.
                int newWidth = this.Width - padding - (this.Width - clearLinebtn.Location.X) - x;
                int y = this.Height - x - Error_info_Panel.Height;
                Error_info_Panel.Location = new Point(padding, y);
                Error_info_Panel.Size = new Size(newWidth, Error_info_Panel.Height);
            }
        }
        private void btndisable_Rot_mov_switch_Click(object sender, EventArgs e)
        {
            // MCSwitch[26] set means the mouse-rotate button is hidden. Each click flips both the
            // switch and the button's visibility.
            if (SolidGraphCtrl.MCSwitch[26])
            {
                mouserotateclick.Show();
                SolidGraphCtrl.MCSwitch[26] = false;
            }
            else
            {
                mouserotateclick.Hide();
                SolidGraphCtrl.MCSwitch[26] = true;
            }
        }
    }
}
