/*
 * Drives the toolbar and setup panels of the solid graphics control: view-direction buttons, the
 * mouse move/rotate switch, the error box, the GPU-info and timing text panels, the measurement
 * readout and the display-setup sliders. View button clicks pass a code from 20 to 27 to Set_view,
 * which resets every view icon and then marks the chosen one. Set_view also records the code in
 * preViewcode and BCcode and raises EnaBasiccontrolsolid. Setup controls write into static
 * settings on SolidGraphCtrl and usually raise SendPdiadSetup, some also calling SaveTempMCPar.
 * The refresh methods read flags that the static toggles flip (GpudataEn, velretorLabelTimeEn) and
 * rebuild label text from the latest values.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using CalraDor;
using AlnoTo;
using System.Diagnostics; ////stopwatch analizi
using MiriRel;

namespace PelnoZo.Solid
{
    /// <summary>
    /// Отображение солида в графике.
    /// </summary>
    public partial class SolidGraphics : UserControl
    {
        /// <summary>
        /// Codes 20 to 27 select a view, and -1 means "show the last valid view again", for example
        /// to swap the open-panel icon between its normal and inactive ("ff") image without
        /// changing the view. Only a code in 20..27 updates preViewcode and BCcode and raises
        /// EnaBasiccontrolsolid. For -1 with preViewcode set to 23, Viewcode becomes 23 and the
        /// open-panel button gets XYZ_6ff or XYZ_6. Any other code matches no case, so the call
        /// only resets the icons and hides the panel.
        /// </summary>
        private void Set_view(int Viewcode, bool InActive)
        {
            // Remembers the chosen view so that a later call with -1 can restore it, and hands the
            // same code to BCcode for the basic-control update that EnaBasiccontrolsolid requests.
            if ((Viewcode != -1) && (Viewcode > 19) && (Viewcode < 28))
            {
                preViewcode = Viewcode;
                BCcode = Viewcode;
                EnaBasiccontrolsolid = true;
            }

            // A restored code does not touch BCcode or the enable flag, so a -1 call only redraws
            // icons and never issues a new view request.
            if (Viewcode == -1)
            {
                if ((preViewcode > 19) && (preViewcode < 28))
                {
                    Viewcode = preViewcode;
                }
            }

            // Every button must first go back to its plain image, otherwise the previously active
            // view button would keep its highlight next to the new one.
            Set_view_dis_icon();

            // Each case does two things: it gives the panel-opening button the icon of the chosen
            // view (the "ff" image when InActive is true), and it gives the matching view button
            // its "active" image.
            switch (Viewcode)
            {
                case 20:
                    // The lathe setup uses its own icon set for this view and for case 24; the
                    // other cases share images between the lathe and non-lathe setups.
                    if (Lathe)
                    {
                        if (InActive)
                            { view_Openpanel_btn.ButtonImage = Solid.YXZ_Lathe_inactive; }
                        else
                            { view_Openpanel_btn.ButtonImage = Solid.YXZ_Lathe; }
                    
                        view_ORTHO_btn.ButtonImage = Solid.YXZ_Lathe_Active;
                    }
                    else
                    {
                        if (InActive)
                            view_Openpanel_btn.ButtonImage = Solid.XYZ_5ff;
                        else
                            view_Openpanel_btn.ButtonImage = Solid.XYZ_5;
                    
                        view_ORTHO_btn.ButtonImage = Solid.XYZ_5_0active;
                    }
                    break;

                case 21:
                    if (InActive)
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_3ff;
                    else
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_3;

                    view_YZRight_btn.ButtonImage = Solid.XYZ_3_0active;
                    break;

                case 22:
                    if (InActive)
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_8ff;
                    else
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_8;
                    
                    view_XZBack_btn.ButtonImage = Solid.XYZ_8_0active;
                    break;

                case 23:
                    if (InActive)
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_6ff;
                    else
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_6;
                    
                    view_XY_btn.ButtonImage = Solid.XYZ_6_0active;
                    break;

                case 24:
                    if (Lathe)
                    {
                        if (InActive)
                            view_Openpanel_btn.ButtonImage = Solid.XYZ_e_iso_ff;
                        else
                            view_Openpanel_btn.ButtonImage = Solid.XYZ_e_iso;
                    
                        view_ISO_btn.ButtonImage = Solid.XYZ_e_iso_active;
                    }
                    else
                    {
                        if (InActive)
                            view_Openpanel_btn.ButtonImage = Solid.XYZ_4ff;
                        else
                            view_Openpanel_btn.ButtonImage = Solid.XYZ_4;
                    
                        view_ISO_btn.ButtonImage = Solid.XYZ_4_0active;
                    }
                    break;

                case 25:
                    if (InActive)
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_7ff;
                    else
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_7;
                    
                    view_nXY_btn.ButtonImage = Solid.XYZ_7_0active;
                    break;

                case 26:
                    if(InActive)
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_2ff;
                    else
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_2;
                    
                    view_XZFRONT_btn.ButtonImage = Solid.XYZ_2_0active;
                    break;

                case 27:
                    if (InActive)
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_9ff;
                    else
                        view_Openpanel_btn.ButtonImage = Solid.XYZ_9;
                    
                    view_YZLeft_btn.ButtonImage = Solid.XYZ_9_0active;
                    break;
            }
            // The drop-down panel is hidden after every call, including the -1 restore, so
            // choosing a view always closes it.
            view_btn_panel.Hide();
        }

        /// <summary>
        /// Sets all eight view buttons back to their plain images and white borders and hides the
        /// view panel. Set_view relies on this before it marks one button as active. The lathe and
        /// non-lathe branches differ only in the ISO and ORTHO images.
        /// </summary>
        private void Set_view_dis_icon()
        {
            if(Lathe)
            {
                view_XZFRONT_btn.ButtonImage = Solid.XYZ_2;

                view_XY_btn.ButtonImage = Solid.XYZ_6;

                view_ISO_btn.ButtonImage = Solid.XYZ_e_iso;

                view_ORTHO_btn.ButtonImage = Solid.XYZ_51;

                view_nXY_btn.ButtonImage = Solid.XYZ_7;
                view_YZRight_btn.ButtonImage = Solid.XYZ_3;

                view_XZBack_btn.ButtonImage = Solid.XYZ_8;

                view_YZLeft_btn.ButtonImage = Solid.XYZ_9;
            }
            else
            {
                view_XZFRONT_btn.ButtonImage = Solid.XYZ_2;

                view_XY_btn.ButtonImage = Solid.XYZ_6;

                view_ISO_btn.ButtonImage = Solid.XYZ_4;

                view_ORTHO_btn.ButtonImage = Solid.XYZ_5;

                view_nXY_btn.ButtonImage = Solid.XYZ_7;
                view_YZRight_btn.ButtonImage = Solid.XYZ_3;

                view_XZBack_btn.ButtonImage = Solid.XYZ_8;

                view_YZLeft_btn.ButtonImage = Solid.XYZ_9;
            }

            view_XZFRONT_btn.BorderColor = Color.White;
            view_XY_btn.BorderColor = Color.White;

            view_ISO_btn.BorderColor = Color.White;

            view_ORTHO_btn.BorderColor = Color.White;

            view_nXY_btn.BorderColor = Color.White;
            view_YZRight_btn.BorderColor = Color.White;

            view_XZBack_btn.BorderColor = Color.White;

            view_YZLeft_btn.BorderColor = Color.White;

            view_btn_panel.Hide();
        }

        /// <summary>
        /// The view buttons map to codes as follows: XY 23, ISO 24, ORTHO 20, YZRight 21, nXY 25,
        /// XZFRONT 26, XZBack 22, YZLeft 27. Every handler clears InactivDiscScr first, so a click
        /// always shows the normal (not inactive) icon on the open-panel button.
        /// </summary>
        private void view_XY_btn_Click(object sender, EventArgs e)
        {
            InactivDiscScr = false;
            Set_view(23, InactivDiscScr);
        }

        private void view_ISO_btn_Click(object sender, EventArgs e)
        {
            InactivDiscScr = false;
            Set_view(24, InactivDiscScr);
        }

        private void view_ORTHO_btn_Click(object sender, EventArgs e)
        {
            InactivDiscScr = false;
            Set_view(20, InactivDiscScr);
        }

        private void view_YZRight_btn_Click(object sender, EventArgs e)
        {
            InactivDiscScr = false;
            Set_view(21, InactivDiscScr);
        }

        private void view_nXY_btn_Click(object sender, EventArgs e)
        {
            InactivDiscScr = false;
            Set_view(25, InactivDiscScr);
        }

        private void view_XZFRONT_btn_Click(object sender, EventArgs e)
        {
            InactivDiscScr = false;
            Set_view(26, InactivDiscScr);
        }

        private void view_XZBack_btn_Click(object sender, EventArgs e)
        {
            InactivDiscScr = false;
            Set_view(22, InactivDiscScr);
        }

        private void view_YZLeft_btn_Click(object sender, EventArgs e)
        {
            InactivDiscScr = false;
            Set_view(27, InactivDiscScr);
        }

        /// <summary>
        /// Does nothing until initgr is true. After that it passes the control's native handle, its
        /// current size and location, and the size of CalraDor.Display.UserScreen to
        /// UpdateGraphics. The size comes from the control itself rather than from the X and Y
        /// arguments.
        /// </summary>
        public void GLresize(int X, int Y)
        {
            if (initgr == true)
            {
                UpdateGraphics(this.Handle, 0, this.Width, this.Height, this.Location.X, this.Location.Y, false, CalraDor.Display.UserScreen.Width, CalraDor.Display.UserScreen.Height);
            }
        }

        /// <summary>
        /// Метод смены состояния кнопки мыши <s8>м^</s8>→<s8>м</s8>↔<s8>м\/</s8>
        /// </summary>
        public static void MouseFuncRotorPosSwitch()
        {
            // Each call flips Rotate and steps iRotate, which wraps at 2. Trace, starting from
            // Rotate=true and iRotate=0: the first call gives Rotate=false and iRotate=1 with the
            // switch-button flag set. The second call gives Rotate=true and iRotate=2, which wraps
            // to 0 and clears the flag.
            if (Rotate == true)
            {
                Rotate = false;
                if (iRotate == 0)
                    iRotate = 1;
            }
            else
            {
                Rotate = true;
                if (iRotate == 1)
                    iRotate = 2;
            }
                // iRotate never stays at 2. Reaching it returns control of the mode to FuncMouse
                // by clearing UseForMoveRotateSwitchButton, because FuncMouse applies a mode only
                // while that flag is false.
                if (iRotate == 2)
            {
                iRotate = 0;
                UseForMoveRotateSwitchButton = false;
            }
            else
            {
                UseForMoveRotateSwitchButton = true;
            }
        }

        /// <summary>
        /// Mode 0 (move) always wins, because it clears the switch-button flag before the check.
        /// Mode 1 (rotate) is applied only while the switch button is not in charge. oMode skips
        /// the image and Rotate assignment when the mode is unchanged. SendMouseFunction is raised
        /// on every call either way.
        /// </summary>
        private void FuncMouse(int Mode)
        {
            if (Mode == 0) //mouse = move
                UseForMoveRotateSwitchButton = false;

            if ((UseForMoveRotateSwitchButton == false) && (oMode != Mode))
            {
                if (Mode == 0)//mouse = move
                {
                    mouserotateclick.ButtonImage = Solid.mouse_move;
                    Rotate = false;
                }
                
                if (Mode == 1)//mouse = rotate
                {
                    mouserotateclick.ButtonImage = Solid.mouse_rotate;
                    Rotate = true;
                }

                oMode = Mode;
            }

            SendMouseFunction = true;
        }

        private void mouseposEna(object sender, MouseEventArgs e)
        {
        }

        private void mouseposDis(object sender, MouseEventArgs e)
        {
        }

        private void SolidGraphics_Leave(object sender, EventArgs e)
        {
        }

        private void solidposmouse(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Backs the toolbar mouse button. It alternates iRotate between 0 and 1 and shows the "_r"
        /// images, and it marks the switch button as the owner of the mode so that FuncMouse(1) is
        /// ignored until a move request clears the flag. Any other iRotate value changes nothing
        /// except raising SendMouseFunction.
        /// </summary>
        private void switchMouseFunc()
        {
            if (iRotate == 0)//mouse = move RESSTORE
            {
                mouserotateclick.ButtonImage = Solid.mouse_move_r;
                Rotate = false;
                UseForMoveRotateSwitchButton = true;
                iRotate++;
            }
            else if (iRotate == 1)//mouse = rotate RESTORE
            {
                mouserotateclick.ButtonImage = Solid.mouse_rotate_r;
                Rotate = true;
                UseForMoveRotateSwitchButton = true;
                iRotate = 0;
                
            }
            SendMouseFunction = true;
        }

        /// <summary>
        /// Reports the mouse mode as a single code: 0 when the switch button is not in charge, 1
        /// for move and 2 for rotate while it is.
        /// </summary>
        private void MousefunctionState()
        {
            if (UseForMoveRotateSwitchButton == true)
            {
                if (Rotate == true) //mouse = rotate
                {
                    SendMousefunctionState(2);
                }
                else //mouse = move
                {
                    SendMousefunctionState(1);
                }
            }
            else
            {
                SendMousefunctionState(0);
            }
        }

        private void mouserotateclick_Click(object sender, EventArgs e)
        {
            switchMouseFunc();
        }

        /// <summary>
        /// Static so that code without a control instance can post an error; the text goes into the
        /// red message channel of srMessage.
        /// </summary>
        public static void errorbox(string ex)
        {
            srMessage.Red = ex;
        }

        /// <summary>
        /// Shows or hides the zoom panel according to MCSwitch[14] and copies the error code from
        /// solidGraphCtrl1. Only a changed code raises EnaBasiccontrolsolid with BCcode 0, so a
        /// repeated identical error does not issue the request again. The selection and view pop-up
        /// panels are closed on each call.
        /// </summary>
        private void errorreq(object sender, EventArgs e)
        {
            if (SolidGraphCtrl.MCSwitch[14])
            {
                zoompanel.Show();
            }
            else
            {
                zoompanel.Hide();
            }

            if (Paramerror != solidGraphCtrl1.Paramerror)
            {
                Paramerror = solidGraphCtrl1.Paramerror;
                EnaBasiccontrolsolid = true;
                BCcode = 0;
            }
            changels_Select_panel.Hide();
            view_btn_panel.Hide();
        }

        /// <summary>
        /// Clears every message channel, zeroes the error code both here and in solidGraphCtrl1,
        /// raises Delete_Message and hides the rendering and error boxes. The four click handlers
        /// below all route here.
        /// </summary>
        public void Delete_Err_Box()
        {
            EnaBasiccontrolsolid = true;
            BCcode = 0;
            solidGraphCtrl1.Paramerror = 0;
            srMessage.Red = "";
            srMessage.Green = "";
            srMessage.Blue = "";
            this.Delete_Message = true;
            rendering.Hide();
            Paramerror = 0;
            viewoglerr = false;
            // This assignment overrides the earlier BCcode = 0, so BCcode holds 10000 when the
            // method returns and the enable flag is raised.
            BCcode = 10000;
            error.Hide();
        }

        private void hideerrorbox(object sender, EventArgs e)
        {
            this.Delete_Err_Box();
        }

        private void rendering_Click(object sender, EventArgs e)
        {
            this.Delete_Err_Box();
        }

        private void error_Click(object sender, EventArgs e)
        {
            this.Delete_Err_Box();
        }

        private void deleteerror(object sender, EventArgs e)
        {
            this.Delete_Err_Box();
        }

        /// <summary>
        /// Stores the GPU strings and raises FGpudataEn so that the next refreshGpudata call
        /// rebuilds the text. The return value is 1 on every path.
        /// </summary>
        private int GPUDATAToHMI(string VendorID, string Vers, string Extension, string GL_Version, string GL_ATTAch_Shaders, string GL_MAX_TEXTURE_BUFF_SIZE, string GL_MAX_GEOMETRY_TOTAL_OUTPUTS)
        {
            GPU.VendorID = VendorID;
            GPU.SH_Vers = Vers;
            GPU.Extension = Extension;
            GPU.GL_Version = GL_Version;
            GPU.GL_ATTAch_Shaders = GL_ATTAch_Shaders;
            GPU.GL_MAX_TEXTURE_BUFF_SIZE = GL_MAX_TEXTURE_BUFF_SIZE;
            GPU.GL_MAX_GEOMETRY_TOTAL_OUTPUTS = GL_MAX_GEOMETRY_TOTAL_OUTPUTS;
            FGpudataEn = true;
            return 1;
        }
        /// <summary>
        /// Makes the textbox visible whenever GpudataEn is set. The text is rebuilt only once per
        /// new data set, because FGpudataEn is cleared after a successful refresh. If building or
        /// refreshing the text throws, the flag stays set and the next call tries again.
        /// </summary>
        private void refreshGpudata()
        {
            

            if (GpudataEn == true)
            {
                if (GPU_DATA_VIEW.Visible == false)
                {
                    GPU_DATA_VIEW.Show();
                }
            }
            else
            {
                if (GPU_DATA_VIEW.Visible == true)
                {
                    GPU_DATA_VIEW.Hide();
                }
            }
            if (FGpudataEn == true)
            {
                try
                {
                    GPU_DATA_VIEW.Text = (("Vendor ID: " + GPU.VendorID) + "\n////////////////////////////////////////" + " shading Language version: " + GPU.SH_Vers)
                                                        + "\n////////////////////////////////////////" + " Extension: " + GPU.Extension + "\n////////////////////////////////////////" + " GL_Version: " + GPU.GL_Version + "\n////////////////////////////////////////" +
                                                        " GL_ATTAch_Shaders: " + GPU.GL_ATTAch_Shaders + "\n////////////////////////////////////////" + " GL_MAX_TEXTURE_BUFF_SIZE: " + GPU.GL_MAX_TEXTURE_BUFF_SIZE + "\n////////////////////////////////////////" + " GL_MAX_GEOMETRY_TOTAL_OUTPUTS: " + GPU.GL_MAX_GEOMETRY_TOTAL_OUTPUTS;
                    GPU_DATA_VIEW.Refresh();
                    FGpudataEn = false;
                }
                catch (Exception){}
            }

        }

        /// <summary>
        /// Вывод информации о GPU в текстбокс.
        /// </summary>
        public static void GPUInfoena()
        {
            // Only the flag flips here; the textbox appears or disappears on the next
            // refreshGpudata call.
            if (GpudataEn == true)
            {
                GpudataEn = false;
            }
            else
            {
                GpudataEn = true;
            }
        }

        private void GPU_DATA_VIEW_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only requests the reset; refreshTimers performs ClearTimers on its next pass while the
        /// timing label is enabled.
        /// </summary>
        private void velretorLabelTime_Click(object sender, EventArgs e)
        {
            SetClearTimers = true;
        }

        /// <summary>
        /// While timing display is on, it fetches seven statistics slots. Slot 4 (screen time) also
        /// feeds the FPS value, and slot 5 holds counts rather than times: its Max and Min are
        /// shown as vector counts. The Enabled checks make showing and hiding happen once per
        /// change and not on every call.
        /// </summary>
        private void refreshTimers()
        {
            
            if (velretorLabelTimeEn == true)
            {
                if (velretorLabelTime.Enabled == false)
                {
                    velretorLabelTime.Enabled = true;
                    velretorLabelTime.Show();
                }

                if (SetClearTimers == true)
                {
                    ClearTimers();
                    SetClearTimers = false;
                }
                for (int l = 0; l < 7; l++)
                {
                    GetTimers(ref Min[l], ref Max[l], ref Avg[l], ref Last[l], l);
                }

                // FPS is recomputed only when the last screen time changes. For 16667 us the
                // result is 1000000/16667, about 60 fps, which is kept. A value of 1000 us gives
                // 1000 fps, and 0 gives infinity; both fail the under-500 check, so the previous
                // fps stays.
                if (Last[4] != oLast)
                {
                    float temFps = 1000000.0f / Convert.ToSingle(Last[4]); /// frequency
                    if (temFps < 500.0f)
                        fps = temFps;                    
                    oLast = Last[4];
                }

                velretorLabelTime.Text = " SetPoint(octreeinputcoord)-> min:" + Min[0] + "us max:" + Max[0] + "us Avg:" + Avg[0] +
                                   "us Last:" + Last[0] + "us\n AllTime-> min:" + Min[1] + "us max:" + Max[1] + "us Avg:" + Avg[1] + "us Last:" + Last[1] +
                                   "us\n AddCoordTime(in interface)-> min:" + Min[2] + "us max:" + Max[2] + "us Avg:" + Avg[2] + "us Last:" + Last[2] +
                                   "us\n MakeTriangleTime-> min:" + Min[3] + "us max:" + Max[3] + "us Avg:" + Avg[3] + "us Last:" + Last[3] +
                                   "us\n ScreenTme-> min:" + Min[4] + "us max:" + Max[4] + "us Avg:" + Avg[4] + "us Last:" + Last[4] + "us" +
                                   "\n NumbofVectoinInterface-> " + Max[5] + "piece(s) " + "NumbofVectoToSolid-> " + Min[5] + "piece(s)" +
                                   "\n SetPointOneCoord-> min:" + Min[6] + "us max:" + Max[6] + "us Avg:" + Avg[6] + "us Last:" + Last[6] + "us\nFPS->" + fps;

            }
            else
            {
                if (velretorLabelTime.Enabled == true)
                {
                    velretorLabelTime.Enabled = false;
                    velretorLabelTime.Hide();
                }
            }
        }

        /// <summary>
        /// Toggles the display of the timing figures.
        /// </summary>
        public static void Timeena()
        {
            if (velretorLabelTimeEn == true)
            {
                velretorLabelTimeEn = false;
            }
            else
            {
                velretorLabelTimeEn = true;
            }
        }

        /// <summary>
        /// Reads the two measurement points (index 0 is labelled min and index 1 max). Both calls
        /// write the length values into index 0. The label is rebuilt only when a point coordinate
        /// changes, so a change only in length or angle is not shown until a coordinate moves. When
        /// GetMeass reports Disable_Meas, measurement mode is switched off and the label hidden.
        /// </summary>
        private void RefreshMeass()
        {
            for (int l = 0; l < 2; l++)
            {
                GetMeass(ref measX[l], ref measY[l], ref measdeg[l], ref measLenght[0], ref measLenghtX[0], ref measLenghtY[0], l, ref Disable_Meas);
            }


            if ((o_measX[0] != measX[0]) || (o_measX[1] != measX[1]) || (o_measY[0] != measY[0]) || (o_measY[1] != measY[1]))
            {
                MeassDataLabel.Text = " Length:" + measLenght[0] + "mm\n LenghtX:" + measLenghtX[0] + "mm LenghtY:" + measLenghtY[0] +
                                      "mm\n minX:" + measX[0] + "mm minY:" + measY[0] + "mm mindeg:" + measdeg[0] +
                                      "\n maxX:" + measX[1] + "mm maxY:" + measY[1] + "mm maxdeg:" + measdeg[1];
                for (int i = 0; i < 2; i++)
                {
                    o_measX[i] = measX[i];
                    o_measY[i] = measY[i];
                }
            }

            if (Disable_Meas == true)
            {
                MeasBTN_State = false;
                Check_MeasBTN_State();
            }
        }

        /// <summary>
        /// Функция обработки потери фокуса для контрола <see cref="UserControl"/>.
        /// </summary>
        /// <param name="e">Аргумент события.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Applies the measurement button state to the button and the measurement label.
        /// </summary>
        public void Check_MeasBTN_State()
        {
            // A gray button background marks measurement mode as on, a white one as off.
            if (MeasBTN_State == true)
            {
                MeasBTN.BackColor = Color.Gray;
                MeasBTN_State = true;
                MeassDataLabel.Show();
            }
            else
            {
                MeasBTN.BackColor = Color.White;
                MeasBTN_State = false;
                MeassDataLabel.Hide();
            }
        }

        /// <summary>
        /// Flips the state and lets Check_MeasBTN_State apply both the button colour and the label
        /// visibility.
        /// </summary>
        private void MeasBTN_Click(object sender, EventArgs e)
        {
            if (MeasBTN_State == true)
            {
                MeasBTN_State = false;
            }
            else
            {
                MeasBTN_State = true;
            }
            Check_MeasBTN_State();
        }

        /// <summary>
        /// Copies the stored settings into the setup controls. A resolution is accepted only
        /// strictly between 32 and 128; for example 64 stays 64, while 32 or 128 both set the
        /// slider to 128. The label still shows the raw stored resolution.
        /// </summary>
        private void RefreshDataSetupdata()
        {
            int resolution = Convert.ToInt32(SolidGraphCtrl.Resolution);
            if ((32 < resolution) && (resolution < 128))
                MCQuality.Value = resolution;
            else
                MCQuality.Value = 128;
            MCresolutionLabel.Text = Convert.ToString(SolidGraphCtrl.Resolution);

            PathLineWtrackbar.Value = Convert.ToInt32(SolidGraphCtrl.usernumtextbox1);

            // The threshold is stored as a cosine, and the slider holds it times 100. For 0.83 the
            // slider gets 83, and the label shows acos(0.83), about 33.9°, plus 0.5, so it reads
            // "34°". An out-of-range value puts the slider at 90 but leaves the label computed
            // from the stored value.
            int thresholdAngle = Convert.ToInt32(SolidGraphCtrl.MCTresholdangleTbox * 100);
            if ((MCTresholdangleTbar.Minimum <= thresholdAngle) && (MCTresholdangleTbar.Maximum >= thresholdAngle))
                MCTresholdangleTbar.Value = Convert.ToInt32(SolidGraphCtrl.MCTresholdangleTbox * 100);
            else
                MCTresholdangleTbar.Value = 90;
            TmpMCTlabel = Convert.ToDouble(SolidGraphCtrl.MCTresholdangleTbox);

            MCTrasholdangleLabel.Text = Convert.ToInt32(Math.Acos(TmpMCTlabel) * 180 / Math.PI + 0.5).ToString() + "°";

            // MinMoveBox is shown on the slider times 100, so 0.05 becomes 5. Unlike resolution
            // and threshold, this value is not range-checked before it is assigned.
            MinMoveBar.Value = Convert.ToInt32(SolidGraphCtrl.MinMoveBox * 100);
            MinMoveLabel.Text = Convert.ToString(SolidGraphCtrl.MinMoveBox);

            // Transparency must lie in (0, 10]; the slider holds it times 10. Anything else,
            // including 0, is replaced by 0.7 in the stored setting itself, so the slider gets 7.
            if ((SolidGraphCtrl.Transparent > 0) && (SolidGraphCtrl.Transparent <= 10))
            {
                Transparency_colorSlider.Value = Convert.ToInt32(SolidGraphCtrl.Transparent * 10);
                Transparency_label.Text = Convert.ToString(SolidGraphCtrl.Transparent);
            }
            else
            {
                SolidGraphCtrl.Transparent = 0.7f;
                Transparency_colorSlider.Value = Convert.ToInt32(SolidGraphCtrl.Transparent * 10);
                Transparency_label.Text = Convert.ToString(SolidGraphCtrl.Transparent);
            }
        }

        /// <summary>
        /// Opening the panel first syncs the edge-face button and the resolution buttons with the
        /// stored settings, and closes the other pop-ups so that only one is open. Closing it
        /// commits the MCQuality slider to Resolution, raises SendPdiadSetup and saves the
        /// parameters, so slider changes made while the panel is open take effect on close.
        /// </summary>
        private void Mcresolutionpanelbtn_Click(object sender, EventArgs e)
        {
            if (SolidGraphCtrl.MCSwitch[1])
            {
                disedgefacebtn.Text = "ON";
                disedgefacebtn.BackColor = Color.LightGreen;
            }
            else
            {
                disedgefacebtn.Text = "OFF";
                disedgefacebtn.BackColor = Color.White;
            }
            if (SolidGraphCtrl.Resolution == Solid_Res.High)
            {
                LowResbtn.GlyphImage = Solid.Low;
                MediumResbtn.GlyphImage = Solid.Medium;
                highResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.active;
            }
            if (SolidGraphCtrl.Resolution == Solid_Res.Medium)
            {
                LowResbtn.GlyphImage = Solid.Low;
                MediumResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.active;
                highResbtn.GlyphImage = Solid.High;
            }
            if (SolidGraphCtrl.Resolution == Solid_Res.Low)
            {
                LowResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.active;
                MediumResbtn.GlyphImage = Solid.Medium;
                highResbtn.GlyphImage = Solid.High;
            }

            if (McresolutionPanel.Visible == false)
            {
                McresolutionPanel.Show();
                Mcresolutionpanelbtn.GlyphImage = Solid.resolution_0;
                changels_Select_panel.Hide();
                SelectSectionpanel.Hide();
                view_btn_panel.Hide();
            }
            else
            {
                SolidGraphCtrl.Resolution = Convert.ToSingle(MCQuality.Value);
                MCresolutionLabel.Text = Convert.ToString(SolidGraphCtrl.Resolution);
                McresolutionPanel.Hide();
                Auto_onOff_DisEdge_setup.Hide();
                Mcresolutionpanelbtn.GlyphImage = Solid.resolution;
                SolidGraphCtrl.SendPdiadSetup = true;
                SolidGraphCtrl.SaveTempMCPar();
            }
        }

        /// <summary>
        /// Stores the slider value as the resolution and saves it. If that throws, resolution falls
        /// back to 66 and nothing is saved.
        /// </summary>
        private void ChangeMCQuality()
        {
            {
                try
                {
                    SolidGraphCtrl.Resolution = Convert.ToSingle(MCQuality.Value);
                    MCresolutionLabel.Text = Convert.ToString(SolidGraphCtrl.Resolution);
                    SolidGraphCtrl.SaveTempMCPar();
                }
                catch
                {
                    SolidGraphCtrl.Resolution = 66;
                    MCresolutionLabel.Text = Convert.ToString(SolidGraphCtrl.Resolution);
                }
            }
        }

        private void MCQuality_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Dragging updates the threshold live. The last-value check inside
        /// MCTresholdangleTbarDataChange keeps repeated mouse-move events from resending an
        /// unchanged value.
        /// </summary>
        private void MCTrasholdangleTbar_MouseMove(object sender, MouseEventArgs e)
        {
            MCTresholdangleTbarDataChange();
        }

        /// <summary>
        /// The slider value divided by 100 becomes MinMoveBox, so 5 gives 0.05; on failure it
        /// becomes 0.001. SendPdiadSetup is not raised here, and both the value-changed and
        /// mouse-move handlers call this.
        /// </summary>
        private void MinMoveBar_DataChanged()
        {
            {
                try
                {
                    SolidGraphCtrl.MinMoveBox = Convert.ToSingle(MinMoveBar.Value) / 100;
                    MinMoveLabel.Text = Convert.ToString(SolidGraphCtrl.MinMoveBox);
                }
                catch
                {
                    SolidGraphCtrl.MinMoveBox = 0.001f;
                    MinMoveLabel.Text = Convert.ToString(SolidGraphCtrl.MinMoveBox);
                }
            }
        }

        private void MinMoveBar_ValueChanged(object sender, EventArgs e)
        {
            MinMoveBar_DataChanged();
        }

        private void MinMoveBar_MouseMove(object sender, MouseEventArgs e)
        {
             MinMoveBar_DataChanged();
        }

        private void ChangeLook_Click(object sender, EventArgs e)
        {

        }

        private void setup_Click(object sender, EventArgs e)///Открытие отдельного окна расширенных настроек 2д визуализации
        {
            SolidGraphCtrl.OpenSetup();
        }

        /// <summary>
        /// Toggles MCSwitch[1] and its ON/OFF look. SendPdiadSetup is not raised here; it is raised
        /// when the resolution panel is closed.
        /// </summary>
        private void disedgefacebtn_Click(object sender, EventArgs e)
        {
            if (SolidGraphCtrl.MCSwitch[1])
            {
                SolidGraphCtrl.MCSwitch[1] = false;
                disedgefacebtn.Text = "OFF";
                disedgefacebtn.BackColor = Color.White;
            }
            else
            {
                SolidGraphCtrl.MCSwitch[1] = true;
                disedgefacebtn.Text = "ON";
                disedgefacebtn.BackColor = Color.LightGreen;
            }
        }

        /// <summary>
        /// Resets path-line width, resolution, threshold (0.83, shown as 34°) and minimum move,
        /// then pushes them to the controls through RefreshDataSetupdata. Transparency is left as
        /// it is, and SendPdiadSetup is not raised.
        /// </summary>
        private void velretorButtonDefsetup_Click(object sender, EventArgs e)
        {
            SolidGraphCtrl.usernumtextbox1 = 1;

            SolidGraphCtrl.Resolution = Solid_Res.High;
            SolidGraphCtrl.MCTresholdangleTbox = 0.83f;
            SolidGraphCtrl.MinMoveBox = 0;

            RefreshDataSetupdata();

        }

        private void MCQuality_MouseMove(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Slider 90 gives 0.9, and the label shows acos(0.9), about 25.8°, rounded to "26°". The
        /// value is sent only when the slider differs from oMCTresholdangleTbarvalue. The fallback
        /// stores 0.9 but leaves oMCTresholdangleTbarvalue unchanged.
        /// </summary>
        private void MCTresholdangleTbarDataChange()
        {
            {
                try
                {
                    if (MCTresholdangleTbar.Value != oMCTresholdangleTbarvalue)
                    {
                        SolidGraphCtrl.MCTresholdangleTbox = Convert.ToSingle(MCTresholdangleTbar.Value) / 100;
                        SolidGraphCtrl.SendPdiadSetup = true;
                        TmpMCTlabel = Convert.ToDouble(SolidGraphCtrl.MCTresholdangleTbox);
                        MCTrasholdangleLabel.Text = Convert.ToInt32(Math.Acos(TmpMCTlabel) * 180 / Math.PI + 0.5).ToString() + "°";
                        oMCTresholdangleTbarvalue = MCTresholdangleTbar.Value;
                    }
                }
                catch
                {
                    SolidGraphCtrl.MCTresholdangleTbox = 0.9f;
                    MCTrasholdangleLabel.Text = Convert.ToInt32(Math.Acos(SolidGraphCtrl.MCTresholdangleTbox) * 180 / Math.PI + 0.5).ToString() + "°";
                }
            }
        }

        private void MCTresholdangleTbar_ValueChanged(object sender, EventArgs e)
        {
            MCTresholdangleTbarDataChange();
        }

        private void SelectSectionCoordtrackbar_ValueChanged_1(object sender, EventArgs e)
        {
            SelectSectionBarDataChange();
        }

        /// <summary>
        /// Slider 7 gives transparency 0.7. The setting is sent only when it differs from the
        /// stored value, so repeated events with the same position are ignored. On failure the
        /// setting falls back to 0.7 without being sent.
        /// </summary>
        private void Transparency_data_changed()
        {
            {
                try
                {
                    float transparency = Convert.ToSingle(Transparency_colorSlider.Value) / 10;
                    if (transparency!= SolidGraphCtrl.Transparent)
                    {
                        SolidGraphCtrl.Transparent = transparency;
                        Transparency_label.Text = Convert.ToString(SolidGraphCtrl.Transparent);
                        SolidGraphCtrl.SendPdiadSetup = true;
                    }
                }
                catch
                {
                    SolidGraphCtrl.Transparent = 0.7f;
                    Transparency_label.Text = "0.7";
                }
            }
        }

        private void Transparency_colorSlider_ValueChanged(object sender, EventArgs e)
        {
            Transparency_data_changed();
        }

        /// <summary>
        /// Toggles MCSwitch[15]: a gray background with white text means on. The change is sent and
        /// saved at once and not deferred like the edge-face switch.
        /// </summary>
        private void Transparencybtn_Click(object sender, EventArgs e)
        {
            if (SolidGraphCtrl.MCSwitch[15])
            {
                SolidGraphCtrl.MCSwitch[15] = false;
                Transparencybtn.BackColor = Color.White;
                Transparencybtn.ForeColor = Color.Gray;
                
            }
            else
            {
                SolidGraphCtrl.MCSwitch[15] = true;
                Transparencybtn.BackColor = Color.Gray;
                Transparencybtn.ForeColor = Color.White;
                
            }
            SolidGraphCtrl.SendPdiadSetup = true;
            SolidGraphCtrl.SaveTempMCPar();
            changels_Select_panel.Hide();
        }

        /// <summary>
        /// ResizeForm runs after the visibility change so that the layout accounts for the advanced
        /// panel being shown or hidden.
        /// </summary>
        private void advancedsetupbtn_Click(object sender, EventArgs e)
        {
            if (Advancedsteup.Visible)
            {
                Advancedsteup.Hide();
            }
            else
            {
                Advancedsteup.Show();
            }
            ResizeForm();
        }

        /// <summary>
        /// Low, Medium and High all follow the same steps: set the slider to the constant, store
        /// and save it through ChangeMCQuality, close the panel, and leave exactly one of the three
        /// buttons in the active state.
        /// </summary>
        private void LowResbtn_Click(object sender, EventArgs e)
        {
            MCQuality.Value = Convert.ToInt32(Solid_Res.Low);
            ChangeMCQuality();
            McresolutionPanel.Hide();
            LowResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.active;
            MediumResbtn.GlyphImage = Solid.Medium;
            MediumResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.norm;
            highResbtn.GlyphImage = Solid.High;
            highResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.norm;
            SolidGraphCtrl.SendPdiadSetup = true;
        }

        private void MediumResbtn_Click(object sender, EventArgs e)
        {
            MCQuality.Value = Convert.ToInt32(Solid_Res.Medium);
            ChangeMCQuality();
            McresolutionPanel.Hide();
            LowResbtn.GlyphImage = Solid.Low;
            LowResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.norm;
            MediumResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.active;
            highResbtn.GlyphImage = Solid.High;
            highResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.norm;
            SolidGraphCtrl.SendPdiadSetup = true;
        }

        private void highResbtn_Click(object sender, EventArgs e)
        {
            MCQuality.Value = Convert.ToInt32(Solid_Res.High);
            ChangeMCQuality();
            McresolutionPanel.Hide();
            LowResbtn.GlyphImage = Solid.Low;
            LowResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.norm;
            MediumResbtn.GlyphImage = Solid.Medium;
            MediumResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.norm;
            highResbtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.active;
            SolidGraphCtrl.SendPdiadSetup = true;
        }
        private void MinMoveBar_Scroll(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The line width is written directly from the slider; no send flag is raised here.
        /// </summary>
        private void PathLineWtrackbar_Scroll(object sender, EventArgs e)
        {
            SolidGraphCtrl.usernumtextbox1 = Convert.ToSingle(PathLineWtrackbar.Value);
        }

        private void Patclinew_Click(object sender, EventArgs e)
        {

        }

        private void Featuredetectionthreshold_Click(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }
    }
}
