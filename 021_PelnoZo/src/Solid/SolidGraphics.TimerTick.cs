/*
 * Runs a periodic timer handler that applies work other code has only requested. Click handlers
 * and static commands set static flags and values such as EnaBasiccontrolsolid, BCcode, setv,
 * ZoomChange and MeasBTN_State. Each tick checks them in a fixed order, makes the matching
 * graphics or UI call, and then clears or re-baselines the flag so the work runs once. The same
 * tick also runs the three-colour error panel with its timed auto-hide, mirrors engine state such
 * as the progress percentage and the G40 state, and flashes the G40 button. If anything throws,
 * the handler shows a fault glyph and appends the message to the red label. The timer is enabled
 * again at the end in every case.
 */
using TelmeDor;
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using static AlnoTo.Direct.Channel.GraphicsLine;

namespace PelnoZo.Solid
{
    /// <summary>
    /// This component contains different graphic classes that gives all necessary tools
    /// for solid simulation graphics.
    /// 
    /// </summary>
    /// <remarks></remarks>
    public partial class SolidGraphics : UserControl
    {
        /// <summary>
        /// Flags are read and reset here rather than where they are set, so the calls into the
        /// graphics engine all come from this handler. The later steps in this method depend on the
        /// earlier ones having run first.
        /// </summary>
        private void SolidGraphics_TimerTick(object sender, EventArgs e)
        {
            try
            {
                //Zoomslidering only when zoom button is pressed Otherwise problems with opengl.
                if (!ZoomChange)
                {
                    // Runs only while no slider change is pending. ZoomFact gets -1, -1 here, and
                    // its result goes to ReadZoomDat. The write branch later in this tick instead
                    // calls ZoomFact with 500 and a value taken from the slider.
                    ReadZoomDat(ZoomFact(-1, -1));
                }
                //When solidapp away from topmost and there is any value to send then these will happen after solidapp is topmost again.
                if(SolidGraphCtrl.SendPdiadSetup)
                {
                    SolidGraphCtrl.SentSetupDatatoOpgl();
                    // The display is refreshed right after the pending setup is sent to the
                    // graphics side, so it shows the values that were just transferred.
                    RefreshDataSetupdata();
                }
                //gather back color data from C directly... This is used when viewing in solid empty bar
                //that background is always with same color -> that is send back to c and back from here.

                Bccodeview();
                // The previous value is stored only after the label is updated, so
                // SetviewMode2Dor3D runs once per change and not on every tick.
                if (ChviewMode2Dor3D != preChviewMode2Dor3D)
                {
                    SetviewMode2Dor3D(ChviewMode2Dor3D);
                    preChviewMode2Dor3D = ChviewMode2Dor3D;

                }
                if (setv)
                {

                    Set_View_Mode(setViewM);
                    // setv and setViewM are cleared together. A view mode request therefore
                    // applies once, and -1 marks that none is pending.
                    setv = false;
                    setViewM = -1;
                }



                //Core error messages.
                if (Showerrorbox)
                {
                    // Each colour line is rewritten only when its text changed. Dlp is the amount
                    // added to Delay on each tick: green sets 2 and blue sets 1, but only while
                    // Dlp is non-zero. Red sets 0, so Delay stops growing and a red message stays
                    // until Delete_Message is set. With green alone, Delay reaches 200 after 100
                    // ticks. With blue, it takes 200 ticks.
                    if (errorlabel_Green.Text != srMessage.Green)
                    {
                        errorlabel_Green.Text = srMessage.Green;

                        if (!(srMessage.Green == ""))
                        {
                            if (Dlp != 0)
                            {

                                Dlp = 2;
                            }

                            Error_info_Panel.Show();
                        }
                    }

                    if (errorlabel_blue.Text != srMessage.Blue)
                    {
                        errorlabel_blue.Text = srMessage.Blue;

                        if (!(srMessage.Blue == ""))
                        {
                            if (Dlp != 0)
                            {
                                // The panel grows in steps of 33: 33 by default, 66 when a blue
                                // line is shown and 99 when a red line is shown.
                                Error_info_Panel.Height = 66;

                                Dlp = 1;
                            }
                            Error_info_Panel.Show();
                        }
                    }

                    if (errorlabel_Red.Text != srMessage.Red)
                    {
                        errorlabel_Red.Text = srMessage.Red;

                        if (!(srMessage.Red == ""))
                        {
                            Dlp = 0;
                            Error_info_Panel.Height = 99;

                            Error_info_Panel.Show();
                        }
                    }
                    //Otherwise it will stay open forever.
                    if (Delay >= 200 | Delete_Message)
                    {
                        Error_info_Panel.Height = 33;
                        Error_info_Panel.Hide();
                        Showerrorbox = false;
                        Delete_Message = false;
                        Delay = 0;
                        Dlp = 2;
                        srMessage.Red = "";
                        srMessage.Green = "";
                        srMessage.Blue = "";
                        errorlabel_Red.Text = srMessage.Red;
                        errorlabel_Green.Text = srMessage.Green;
                        errorlabel_blue.Text = srMessage.Blue;
                    }
                    else
                    {
                        Delay = Delay + Dlp;
                    }
                }

                // Zoomret triggers the same basic-control call as EnaBasiccontrolsolid. Afterwards
                // BCcode becomes -1, so a code is never sent twice. The result is kept in Eserror.
                if(EnaBasiccontrolsolid | Zoomret)
                {
                    Eserror = BasicControlSolid(ChangeLS, BCcode, STLandGchange, STLLoadFromCS );
                    EnaBasiccontrolsolid = false;
                    BCcode = -1;
                    Zoomret = false;
                }
                if(enableResetview)
                {
                    // A reset-view request sends the fixed ResetView code and leaves BCcode
                    // untouched.
                    Eserror = BasicControlSolid(ChangeLS,(int) BCviewMode.ResetView, STLandGchange, STLLoadFromCS);
                    enableResetview = false;
                }

                // Measurement data is sent only when the button state changes. oldMeasBTN_State is
                // then updated so that the next tick does not send it again.
                if (MeasBTN_State != oldMeasBTN_State)
                {
                    MeasDataSend(MeasBTN_State);
                    oldMeasBTN_State = MeasBTN_State;
                    Check_MeasBTN_State();
                }

                if (MeasBTN_State)
                {
                    RefreshMeass();
                }

                if (EnaHQSolidbar)
                {
                    Set_Solid_Progressbar(CoordDrawPercent);
                }

                // ToolOnOff is compared with its last handled value. That value starts at -1, so
                // the first tick always handles it. Values above 1 also set checktools. With the
                // default 3, the first tick sets checktools and calls Hqdrwtime(3).
                if (ToolOnOffpredrw != ToolOnOff)
                {
                    if (ToolOnOff > 1)
                    {
                        SolidGraphCtrl.checktools = true;
                    }

                    HQdrwenable = Hqdrwtime(ToolOnOff);
                    ToolOnOffpredrw = ToolOnOff;
                }

                refreshTimers();

                refreshGpudata();

                //Enables and disables Zoom panel if zoom setup option is changed.
                if (bZoomEna != obZoomEna)
                {
                    obZoomEna = bZoomEna;
                    if (bZoomEna)
                    {
                        zoompanel.Show();
                    }
                    else
                    {
                        zoompanel.Hide();
                    }
                }

                view_tooltype();

                // The section text box shows SetTrackbar's value. Hiding the extra zoom button
                // also hides its settings panel, so the panel never stays open without the button.
                if (refrestSection)
                {
                    SelectSectionStateRead();
                    SetsectionTextbox.Text = Convert.ToString(SetTrackbar());
                    refrestSection = false;
                    SelectSectionBarDataChange();

                    if (refresh_Extra_zoom_button)
                    {
                        if (!Extra_Zoom_render_bnt.Visible)
                        {
                            Extra_Zoom_render_bnt.Show();
                        }
                    }
                    else if (Extra_Zoom_render_bnt.Visible)
                    {
                        Extra_Zoom_render_bnt.Hide();
                        Set_Extra_Zoom_panel.Hide();
                    }
                }

                if (solidGraphCtrl1.ChangeControlsBacKcolor())
                {
                    ChangeBackcolor();
                }

                if (ZoomChange)
                {
                    // The slider is inverted before it is sent. For example, with Maximum 1000 and
                    // Value 300, ZoomFact receives 700. Clearing ZoomChange lets the next tick
                    // read the zoom back again.
                    ZoomDat = Convert.ToInt32(zoomslide.Value);
                    ZoomFact(500, Convert.ToInt32(zoomslide.Maximum) - ZoomDat);
                    ZoomChange = false;
                }

                if (SendMouseFunction)
                {
                    MousefunctionState();
                    SendMouseFunction = false;
                }

                if (SolidGraphCtrl.Send_Disedge_Auto)
                {
                    DisEdge_Auto_Ena_Setup(SolidGraphCtrl.DisEdgeAEna.CoordOn, SolidGraphCtrl.DisEdgeAEna.CoordOff, SolidGraphCtrl.DisEdgeAEna.DelayEnable);
                    SolidGraphCtrl.Send_Disedge_Auto = false;
                }

                // The Pred45_Enabled state is read into G40_Enabled on every tick. While it is
                // set, the button stays visible and blinks.
                GetGraphStates(ChannelIndex, enumGraphState.Pred45_Enabled, ref G40_Enabled);
                if (G40_Enabled)
                {
                    G40_off_btn.Text = Graphic_Language.G40_Err;
                    if (!G40_off_btn.Visible)
                    {
                        G40_off_btn.Show();
                        G40_Enabled = true;
                    }

                    // Flashing_Circle counts ticks: at 5 the button turns red on black, and at 10
                    // it turns black on white and resets to 0. After the increment the count runs
                    // from 1 to 10, so the colours swap every 5 ticks.
                    if (Flashing_Circle == 5)
                    {
                        G40_off_btn.BackColor = Color.Red;
                        G40_off_btn.ForeColor = Color.Black;
                        G40_off_btn.Refresh();

                    }
                    else if (Flashing_Circle == 10)
                    {
                        G40_off_btn.BackColor = Color.Black;
                        G40_off_btn.ForeColor = Color.White;
                        Flashing_Circle = 0;
                        G40_off_btn.Refresh();

                    }
                    Flashing_Circle++;
                }
            }
            catch (Exception e1)
            {
                // On any exception the rendering indicator shows the fault image, and the message
                // is added to the existing red text instead of replacing it.
                if (!rendering.Visible)
                {
                    rendering.Show();
                }

                rendering.GlyphImage = Solid.Fault;
                errorlabel_Red.Text += Convert.ToString(e1.Message);

                if (!errorlabel_Red.Visible)
                {
                    errorlabel_Red.Show();
                }
            }
            // This sits outside the try, so the timer keeps running after a failed tick.
            Timer.Enabled = true;
        }

        /// <summary>
        /// The designer component container is disposed only on an explicit dispose, and only if it
        /// exists. The base class disposal always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
