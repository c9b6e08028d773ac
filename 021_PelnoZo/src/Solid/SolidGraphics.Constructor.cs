/*
 * Hosts the solid-simulation graphics surface as a WinForms user control and wires it to the
 * drawing engine. The constructor hands a set of delegates to the engine's reg* functions, fills
 * SolidGraphCtrl with default switches and colours, then loads stored parameters over them and
 * sets the buttons to match. The engine then calls back into this class through those delegates,
 * for vectors, tool data, stock size and messages. StockDataToHMI and SendMessageToHM write the
 * shared Stock and srMessage state that the rest of the control reads. The public Write* methods
 * and Loadparameters let the host change SolidGraphCtrl settings after construction.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalraDor;
using AlnoTo;
using TelmeDor;

namespace PelnoZo.Solid
{
    public partial class SolidGraphics : UserControl
    {
        /// <summary>
        /// Each engine callback is held in an instance field rather than passed inline, so the
        /// delegate object stays reachable as long as the control does; this matters if a reg* call
        /// hands it to unmanaged code that keeps only a function pointer.
        /// </summary>
        private GetGraphVectorSoliddelegate pFunctionGetVectorline = GetGraphVectorSolid;
        private GetActGraphVectorSoliddelegate pFunctionGetActVectorline = GetActGraphVectorSolid;
        private AlnoTo.Direct.Channel.GraphicsSolid.GetToolAndWorkStruct_Callback pFunctionGetToolsAndWorkStructCallBack =
            AlnoTo.Direct.Channel.GraphicsSolid.GetToolAndWorkStruct;
        private AlnoTo.Direct.Channel.ToolSolid.GetAllData_Callback pGetAllDataCallback =
            AlnoTo.Direct.Channel.ToolSolid.GetAllData;
        private AlnoTo.Direct.Channel.ToolCompMill.GetAll_Callback pGetAllCallback =
            AlnoTo.Direct.Channel.ToolCompMill.GetAll;
        private AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_NoseRad_Callback pGetToolSolidMillNoseRadCallback =
            AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_NoseRad;
        private AlnoTo.Direct.Channel.Tables.GetToolOffset_Callback pGet_Uni_Tool_Call_Back =
            AlnoTo.Direct.Channel.Tables.GetToolOffset_Offset;
        private AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_Type_Callback pGetToolSolidMillTypeCallback =
            AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_Type;
        private AlnoTo.Direct.Channel.ToolSolidLathe.GetToolSolidLathe_Type_Callback pGetToolSolidLatheTypeCallback =
            AlnoTo.Direct.Channel.ToolSolidLathe.GetToolSolidLathe_Type;
        private AlnoTo.Direct.Channel.ToolSolidLathe.GetAllData_Callback pGetAllDataCallbackLathe =
            AlnoTo.Direct.Channel.ToolSolidLathe.GetAllData;
        private AlnoTo.Direct.Channel.ToolCompTurn.GetAllTurnDataFirst_Callback pGetAllTurnDataFirstCallback =
            AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst;
        private AlnoTo.Direct.Channel.ToolHolderLathe.GetAllData_Callback pGetAllDataCallbackLatheHolder =
            AlnoTo.Direct.Channel.ToolHolderLathe.GetAllData;
        private bool oldMeasBTN_State = true;
        private decimal oMCTresholdangleTbarvalue = -1;
        private double TmpMCTlabel = 100;
        private bool ViewToolf = true;
        private bool SendMouseFunction = true;
        int Dlp = 2;
        private bool ChviewMode2Dor3D = true;
        private bool preChviewMode2Dor3D = true;
        private bool SetClearTimers = true;
        private bool SelectSectionScrollEvenENa = true;
        private bool SelectSectionTextBoxEvenENa = true;
        private int zoomDatModifyVal = 10000;
        /// <summary>
        /// Order matters here: Use_Solid must be set before InitializeComponent and before the end
        /// of the try block, which reads it to decide whether to hide the solid-only buttons. Any
        /// exception anywhere in the try block skips the rest of the setup and only shows a fixed
        /// text on errorlabel_Red, so the control can be left partly set up.
        /// </summary>
        public SolidGraphics(Boolean Load_Solid_Module)
        {
            Use_Solid = Load_Solid_Module;
            InitializeComponent();

            // Resolution presets for the solid view; no other code in this constructor reads them.
            Solid_Res.High = 128;
            Solid_Res.Medium = 90;
            Solid_Res.Low = 40;

            // Start the three message channels empty, because SendMessageToHM and some
            // CopyMsgToErrBox cases append with += and would otherwise build on null.
            srMessage.Red = "";
            srMessage.Green = "";
            srMessage.Blue = "";
            try
            {
                // The draw path and GL window are prepared before any callback is registered.
                Reserve_Drawpath();
                openwindow(true);

                rendering.Hide();

                regGetGraphVectorLine(pFunctionGetVectorline);
                regGetActGraphVectorLine(pFunctionGetActVectorline);
                regGetToolAndWork(pFunctionGetToolsAndWorkStructCallBack);
                regGetAllData(pGetAllDataCallback, pGetAllCallback);
                regGetToolSolidMill(pGetToolSolidMillTypeCallback, pGetToolSolidMillNoseRadCallback);
                regGetToolSolidLathe(pGetToolSolidLatheTypeCallback);
                regGetAllDataLathe(pGetAllDataCallbackLathe);
                regGetAllTurnDataFirst(pGetAllTurnDataFirstCallback);
                regGetAllDataLatheHolder(pGetAllDataCallbackLatheHolder);



                reg_Get_All_Tool_Data_Uni(pGet_Uni_Tool_Call_Back);

                // Vectors read from the runtime arrive through this event after the callbacks
                // above are in place.
                GraphReadFromRt.EventNewVector += GraphReadFromRt_EventNewVector;

                Extra_Zoom_Dat.Function = eGraph_Func.eDefault;
                Extra_Zoom_Dat.Plane = eSolidViewPos.XY;

                // These switch and colour values are only defaults. Loadparameters further down
                // can replace them with stored values.
                SolidGraphCtrl.MCSwitch[1] = false;

                SolidGraphCtrl.MCSwitch[4] = true;

                SolidGraphCtrl.MCSwitch[53] = true;

                SolidGraphCtrl.MCSwitch[54] = true;

                SolidGraphCtrl.MCSwitch[55] = true;

                SolidGraphCtrl.MCSwitch[14] = true;
                // The cut colour table holds one RGB triple per index, split over three parallel
                // arrays. Indices 0 to 17 are filled, so index n uses CutColorR[n], CutColorG[n]
                // and CutColorB[n].
                SolidGraphCtrl.CutColorR[0] = 160;
                SolidGraphCtrl.CutColorG[0] = 130;
                SolidGraphCtrl.CutColorB[0] = 10;
                SolidGraphCtrl.CutColorR[1] = 50;
                SolidGraphCtrl.CutColorG[1] = 230;
                SolidGraphCtrl.CutColorB[1] = 0;
                SolidGraphCtrl.CutColorR[2] = 24;
                SolidGraphCtrl.CutColorG[2] = 140;
                SolidGraphCtrl.CutColorB[2] = 220;
                SolidGraphCtrl.CutColorR[3] = 170;
                SolidGraphCtrl.CutColorG[3] = 0;
                SolidGraphCtrl.CutColorB[3] = 0;
                SolidGraphCtrl.CutColorR[4] = 100;
                SolidGraphCtrl.CutColorG[4] = 125;
                SolidGraphCtrl.CutColorB[4] = 0;
                SolidGraphCtrl.CutColorR[5] = 150;
                SolidGraphCtrl.CutColorG[5] = 120;
                SolidGraphCtrl.CutColorB[5] = 0;
                SolidGraphCtrl.CutColorR[6] = 110;
                SolidGraphCtrl.CutColorG[6] = 120;
                SolidGraphCtrl.CutColorB[6] = 110;
                SolidGraphCtrl.CutColorR[7] = 0;
                SolidGraphCtrl.CutColorG[7] = 130;
                SolidGraphCtrl.CutColorB[7] = 220;
                SolidGraphCtrl.CutColorR[8] = 25;
                SolidGraphCtrl.CutColorG[8] = 200;
                SolidGraphCtrl.CutColorB[8] = 50;
                SolidGraphCtrl.CutColorR[9] = 25;
                SolidGraphCtrl.CutColorG[9] = 0;
                SolidGraphCtrl.CutColorB[9] = 100;
                SolidGraphCtrl.CutColorR[10] = 0;
                SolidGraphCtrl.CutColorG[10] = 200;
                SolidGraphCtrl.CutColorB[10] = 50;
                SolidGraphCtrl.CutColorR[11] = 100;
                SolidGraphCtrl.CutColorG[11] = 200;
                SolidGraphCtrl.CutColorB[11] = 0;
                SolidGraphCtrl.CutColorR[12] = 100;
                SolidGraphCtrl.CutColorG[12] = 200;
                SolidGraphCtrl.CutColorB[12] = 50;
                SolidGraphCtrl.CutColorR[13] = 25;
                SolidGraphCtrl.CutColorG[13] = 200;
                SolidGraphCtrl.CutColorB[13] = 100;
                SolidGraphCtrl.CutColorR[14] = 0;
                SolidGraphCtrl.CutColorG[14] = 200;
                SolidGraphCtrl.CutColorB[14] = 140;
                SolidGraphCtrl.CutColorR[15] = 0;
                SolidGraphCtrl.CutColorG[15] = 10;
                SolidGraphCtrl.CutColorB[15] = 140;
                SolidGraphCtrl.CutColorR[16] = 10;
                SolidGraphCtrl.CutColorG[16] = 200;
                SolidGraphCtrl.CutColorB[16] = 0;
                SolidGraphCtrl.CutColorR[17] = 10;
                SolidGraphCtrl.CutColorG[17] = 200;
                SolidGraphCtrl.CutColorB[17] = 10;
                //Default shank color
                SolidGraphCtrl.Shank[0] = 77;
                SolidGraphCtrl.Shank[1] = 77;
                SolidGraphCtrl.Shank[2] = 77;
                //Default holder color
                SolidGraphCtrl.Holder[0] = 46;
                SolidGraphCtrl.Holder[1] = 77;
                SolidGraphCtrl.Holder[2] = 77;
                SolidGraphCtrl.CutLength[0] = 153;
                SolidGraphCtrl.CutLength[1] = 94;
                SolidGraphCtrl.CutLength[2] = 0;
                // First refresh of the setup view, with the built-in defaults.
                RefreshDataSetupdata();

                selectsectionlabel.Text = Graphic_Language.Select_Section;
                resolutionlabel.Text = Graphic_Language.Resolution;

                pMouseFuncData = FuncMouse;
                regMouseFuncData(pMouseFuncData);
                pSendMessageToHMI = SendMessageToHM;
                regSendMessageToHMI(pSendMessageToHMI);
                pStockDataToHMI = StockDataToHMI;
                regStockDataToHMI(pStockDataToHMI);
                pSendGPUDATAToHMI = GPUDATAToHMI;
                regGPUDATAToHMI(pSendGPUDATAToHMI);

                TelmeDor.Config.EnabledTouchEvent = true;
                drwTime.Show();
                StandardSetup();
                BCcode = 400;
                EnaBasiccontrolsolid = true;
                enableResetview = true;

                HqSolidPrBar.Minimum = 0;
                HqSolidPrBar.Maximum = 100;
                HqSolidPrBar.Visible = false;
                MeassDataLabel.Hide();
                velretorButtonTimeena.Hide();
                Advancedsteup.Hide();
                // Clear both stored measurement points so no stale coordinates are shown at start.
                for (int i = 0; i < 2; i++)
                {
                    o_measX[i] = 0;
                    o_measY[i] = 0;
                }
                // drwTime was shown unconditionally above. This line lets MCSwitch[16] finally
                // decide whether it stays visible.
                if (SolidGraphCtrl.MCSwitch[16])
                    drwTime.Show();
                else
                    drwTime.Hide();

                // Defaults for DisEdgeAEna are set and pushed to the sliders, so the sliders hold
                // sane values even if the following load fails or leaves these fields alone.
                SolidGraphCtrl.DisEdgeAEna.CoordOn = 10;
                SolidGraphCtrl.DisEdgeAEna.CoordOff = 60;
                SolidGraphCtrl.DisEdgeAEna.DelayEnable = 3000;
                refresh_DisEdgeAEna_Sliders();

                // The machine parameter set is loaded first, then the general set, so where both
                // touch the same field the general set wins. The sliders are refreshed again
                // afterwards to show the loaded values.
                Loadparameters(LoadS.LoadParametersMC);
                Loadparameters(LoadS.LoadParameters);
                refresh_DisEdgeAEna_Sliders();

                // The section state is read again, and the setup view refreshed, after loading,
                // because the loaded parameters can change what they show.
                SelectSectionStateRead();
                RefreshDataSetupdata();

                SelectSectionpanel.Hide();
                SelectSectionbtn1.GlyphImage = Solid.zx;
                SelectSectionbtn3.GlyphImage = Solid.yz;
                SelectSectionbtn2.GlyphImage = Solid.xy;
                SelectSection_Button_Color_def();
                // SelectSection_Button_Color_def resets the section buttons to their unselected
                // look, so the section state is read again to restore any selection.
                SelectSectionStateRead();
                MeassDataLabel.Hide();
                enableSTLButton();
                viewMode2Dor3D.Hide();
                viewMode2Dor3D.Visible = false;
                setup.Hide();
                setup.Visible = false;

                // 1-3D mod, 0-2D mod
                Set_View_Mode(1);

                Extra_Zoom_render_bnt.Hide();

                // The button states below are set after Loadparameters, so they reflect the loaded
                // MCSwitch values and not the defaults. For each switch, true gives the active
                // image or the grey background.
                if (SolidGraphCtrl.MCSwitch[26])
                {
                    mouserotateclick.Hide();
                    Rotate = true;
                }
                else
                {
                    mouserotateclick.ButtonImage = Solid.mouse_move;
                    Rotate = false;
                }
                if (SolidGraphCtrl.MCSwitch[29])
                {
                    Gcharbtn.BackColor = Color.Gray;
                    Gcharbtn.ForeColor = Color.White;
                }
                else
                {
                    Gcharbtn.BackColor = Color.White;
                    Gcharbtn.ForeColor = Color.Gray;
                }
                if (SolidGraphCtrl.MCSwitch[15])
                {
                    Transparencybtn.BackColor = Color.Gray;
                    Transparencybtn.ForeColor = Color.White;
                }
                else
                {
                    Transparencybtn.BackColor = Color.White;
                    Transparencybtn.ForeColor = Color.Gray;
                }
                // Without the solid module, the solid-only buttons are hidden and the engine is
                // told through MCSwitch[9] and SendPdiadSetup.
                if (Use_Solid == false) Hide_Solid_Func_btn();

                if (SolidGraphCtrl.MCSwitch[22] == false) View_Tool_Cross_btn.ButtonImage = Solid.Cross;
                else View_Tool_Cross_btn.ButtonImage = Solid.Cross_active;

                if (SolidGraphCtrl.MCSwitch[60] == false) Tool_info_btn1.BackColor = Color.White;
                else Tool_info_btn1.BackColor = Color.Gray;

                if (SolidGraphCtrl.MCSwitch[23] == false) View_Tool_Holder_btn.ButtonImage = Solid.holder;
                else View_Tool_Holder_btn.ButtonImage = Solid.holder_active;

                if (SolidGraphCtrl.MCSwitch[24] == false) ViewTool_Shank_btn.ButtonImage = Solid.shank;
                else ViewTool_Shank_btn.ButtonImage = Solid.shank_active;

                View_Tool_panel.Hide();

                // Layout runs last, once every visibility change above has been made.
                ResizeForm();
            }
            catch(Exception) {
                
                // Reached on any exception in the setup above, not only a failed library load.
                errorlabel_Red.Show(); errorlabel_Red.Text = Convert.ToString("NCTOPGl.dll nem betölthető");
            }
        }


        /// <summary>
        /// Puts the three section-plane buttons and the half-section button back to their
        /// unselected colours and default glyphs. Button 1 shows zx, button 2 xy and button 3 yz,
        /// the same mapping the constructor uses.
        /// </summary>
        public void SelectSection_Button_Color_def()
        {
            SelectSectionbtn1.ForeColor = Color.DimGray;
            SelectSectionbtn1.BackColor = Color.White;

            SelectSectionbtn2.ForeColor = Color.DimGray;
            SelectSectionbtn2.BackColor = Color.White;

            SelectSectionbtn3.ForeColor = Color.DimGray;
            SelectSectionbtn3.BackColor = Color.White;


            Halfsection_btn.ForeColor = Color.DimGray;
            Halfsection_btn.BackColor = Color.White;
            Halfsection_btn.GlyphImage = Solid.halsect_halfview;

            SelectSectionbtn1.GlyphImage = Solid.zx;
            SelectSectionbtn2.GlyphImage = Solid.xy;
            SelectSectionbtn3.GlyphImage = Solid.yz;
        }


        /// <summary>
        /// Used when the control is built without the solid module. It hides every solid-only
        /// button, turns MCSwitch[9] off and sets SendPdiadSetup so the engine picks up the change.
        /// </summary>
        public void Hide_Solid_Func_btn()
        {
            SelectSectionbtn.Hide();
            Mcresolutionpanelbtn.Hide();
            MeasBTN.Hide();
            clearLinebtn.Hide();
            clearsolid_btn.Hide();
            ClearGraphBuffBtn.Hide();
            SolidGraphCtrl.MCSwitch[9] = false;
            SolidGraphCtrl.SendPdiadSetup = true;
        }
        /// <summary>
        /// Loads an STL file as the outsourced stock in the current unit mode and switches the
        /// control to STL mode (ChangeLS 3, BCcode 0). It always returns true, whatever
        /// SetOutSourceStock did.
        /// </summary>
        public Boolean Set_Stock(string STL_filename)
        {
            SetOutSourceStock(STL_filename, 0, InchorMetric);
            ChangeLS = 3;
            BCcode = 0;
            EnaBasiccontrolsolid = true;
            changeLS.GlyphImage = Solid.STL;
            return true;
        }

        /// <summary>
        /// Sends the G40 command with false, the off state this button stands for.
        /// </summary>
        private void G40_off_btn_Click(object sender, EventArgs e)
        {
            G40Command(false);
        }
        /// <summary>
        /// Each message is offered to the GL handler first. When that returns 1 the message counts
        /// as handled: the control takes focus, reports 1 as the result and skips base processing.
        /// Any other return lets normal WinForms handling run.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            WinCEAPI.GESTUREINFO gi = default(global::TelmeDor.WinCEAPI.GESTUREINFO);
            gi.cbSize = (uint)Marshal.SizeOf(gi);
            if (GL_WndProc(m.HWnd, m.Msg, m.WParam, m.LParam) == (IntPtr)1)
            {
                this.Focus();
                m.Result = new IntPtr(1);
                return;
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Engine callback that reports the stock geometry. It overwrites all Stock fields and
        /// flags the section view for refresh, and always returns 1.
        /// </summary>
        private int StockDataToHMI(int type, float Scale, float SizeX, float SizeY, float SizeZ, float OffsX,
            float OffsY, float OffsZ, int OriResX, int OriResY, int OriResZ, int resMaxIndex)
        {
            // The counter grows only when a positive X size was already stored before this call.
            // Starting from zero, the first report into an empty Stock does not count, so the
            // value counts reports that replace an existing stock.
            if (Stock.X > 0) F_Runf_Stock_data++;
            Stock.X = SizeX;
            Stock.Y = SizeY;
            Stock.Z = SizeZ;
            Stock.oFFsX = OffsX;
            Stock.oFFsY = OffsY;
            Stock.oFFsZ = OffsZ;
            Stock.Scale = Scale;
            Stock.MaxIndex = resMaxIndex;

            Stock.OriResX = OriResX;
            Stock.OriResY = OriResY;
            Stock.OriResZ = OriResZ;

            refrestSection = true;

            // The extra-zoom button is refreshed only for type 0 or 3 after at least two counted
            // reports. For example, starting from zero, the third call after a first call with
            // size X 50 takes the counter to 2 and sets the flag when type is 0; types 1 and 2
            // always clear it.
            if ((type == 0 || type == 3) && F_Runf_Stock_data > 1)
                refresh_Extra_zoom_button = true;
            else refresh_Extra_zoom_button = false;

            return 1;
        }
        /// <summary>
        /// Engine callback carrying scale, up to three texts and three message codes. Any exception
        /// inside is swallowed, and the method always returns 42.
        /// </summary>
        private int SendMessageToHM(float Scale, string Fatalerror_text, string Error_text, string Info_text,
            int Viewmode, int Fatalerror_MessCode, int Error_MessCode, int Info_MessCode, int TActCorrection)
        {
            try
            {
                MCScale = Scale;
                // Texts are appended with a "T<tool>: " prefix, so messages build up until
                // something resets the channel. Fatal text goes to Red, info to Green and error
                // text to Blue.
                if (Fatalerror_text != null && Fatalerror_text != "")
                {
                    srMessage.Red += "T" + TActCorrection + ": " + Fatalerror_text;
                    Showerrorbox = true;
                }
                if (Info_text != null && Info_text != "")
                {
                    srMessage.Green += "T" + TActCorrection + ": " + Info_text;
                    Showerrorbox = true;
                }
                if (Error_text != null && Error_text != "")
                {
                    srMessage.Blue += "T" + TActCorrection + ": " + Error_text;
                    Showerrorbox = true;
                }

                // The coded messages are handled after the free texts. Many cases in
                // CopyMsgToErrBox assign rather than append, so a code can replace the text just
                // added to the same channel.
                CopyMsgToErrBox((eMessage)Fatalerror_MessCode, TActCorrection);
                CopyMsgToErrBox((eMessage)Error_MessCode, TActCorrection);
                CopyMsgToErrBox((eMessage)Info_MessCode, TActCorrection);
                // Only view mode 3 sets STLandGchange to 1; every other mode clears it to 0.
                if (Viewmode == 3)
                    STLandGchange = 1;
                else STLandGchange = 0;
            }
            catch (Exception)
            {
            }

            return 42;
        }
        /// <summary>
        /// Maps one message code to a localized text on one colour channel and raises Showerrorbox
        /// when the code is recognised. It always returns true, so the return value carries no
        /// information.
        /// </summary>
        private bool CopyMsgToErrBox(eMessage InMsg, int TActCorrection)
        {
            var Act = true;
            switch (InMsg)
            {
                case eMessage.eStockSizXNULL:
                    srMessage.Green = Graphic_Language.StockSizXNULL;
                    break;
                case eMessage.eStockSizYNULL:
                    srMessage.Green = Graphic_Language.StockSizYNULL;
                    break;
                case eMessage.eStockSizZNULL:
                    srMessage.Green = Graphic_Language.StockSizZNULL;
                    break;
                case eMessage.eStockCubeOrSTLSizeNULL:
                    srMessage.Green = Graphic_Language.StockCubeOrSTLSizeNULL;
                    break;
                case eMessage.eStockCylSizeNULL:
                    srMessage.Green = Graphic_Language.StockCylSizeNULL;
                    break;
                case eMessage.eStockNotSel:
                    srMessage.Green = Graphic_Language.StockNotSel;
                    break;
                // Unlike the other cases, this one appends, so the STL notice joins existing green
                // text.
                case eMessage.eStockSetSTL:
                    srMessage.Green += Graphic_Language.StockSetSTL;
                    break;
                case eMessage.eStockClear:
                    srMessage.Green = Graphic_Language.ClearSolid;
                    break;
                case eMessage.eStockChangeSTLOffs:
                    srMessage.Green = Graphic_Language.StockChangeSTLOffs;
                    break;
                case eMessage.eGLerrorOldVers:
                    srMessage.Blue = Graphic_Language.GLerrorOldVers;
                    break;
                case eMessage.eGLscreenObjerror:
                    srMessage.Red = Graphic_Language.GLscreenObjerror;
                    break;
                case eMessage.eGLdrawScrVectNull:
                    srMessage.Red = Graphic_Language.GLdrawScrVectNull;
                    break;
                case eMessage.eToolreadError:
                    srMessage.Red = "T" + TActCorrection + ": " + Graphic_Language.ToolreadError;
                    break;
                case eMessage.eToolDrillAngLo0:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.ToolDrillAngLo0;
                    break;
                case eMessage.eToolLGeomIsNull:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.ToolLGeomIsNull;
                    break;
                case eMessage.eToolSmallDiamErr:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.ToolSmallDiamErr;
                    break;
                case eMessage.eToolTypeNotDef:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.ToolTypeNotDef;
                    break;
                case eMessage.eToolLpopNotDef:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.ToolLpopNotDef;
                    break;
                case eMessage.eToolTslotNotDef:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.ToolTslotNotDef;
                    break;
                case eMessage.eToolTurnNotDef:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.ToolTurnNotDeToolTurnNotDef;
                    break;
                case eMessage.eToolSahndiamNull:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.ToolShankdiamerr;
                    break;
                case eMessage.eToolDgeomisnull:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.ToolDgeomisnull;
                    break;
                case eMessage.eSolidEnteringAngleisNull:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.SolidEnteringAngleisNull;
                    break;
                case eMessage.eSolidFormAngleisNull:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.SolidFormAngleisNull;
                    break;
                // This case shows no text but still counts as recognised, so it raises
                // Showerrorbox. It forces view mode 0 unless ChangeLS is 2.
                case eMessage.eStockSetSTock:
                    if (ChangeLS != 2) setViewM = 0;
                    setv = true;
                    break;
                case eMessage.eSolidNotOpenedSTLASCII:
                    srMessage.Green = Graphic_Language.SolidNotOpenedSTLASCII;
                    break;
                case eMessage.eStockSize:
                    // The text is built from the Stock fields last written by StockDataToHMI, so
                    // it shows whatever size was reported most recently.
                    srMessage.Blue = "Stocksize: X: " + Stock.X + "mm Y: " + Stock.Y + "mm Z: " + Stock.Z + "mm" +
                         "Offset: X: " + Stock.oFFsX + "mm Y: " + Stock.oFFsY + "mm Z: " + Stock.oFFsZ + "mm";
                    break;
                case eMessage.eSolidErr:
                    srMessage.Red = "T" + TActCorrection + ": " + Graphic_Language.SolidErr;
                    break;
                case eMessage.eCutlenghtErr:
                    srMessage.Green = "T" + TActCorrection + ": " + Graphic_Language.CutlenghtErr;
                    break;
                // Unknown codes, and the two 2D/3D codes handled below, change no text and leave
                // Showerrorbox as it is.
                default:
                    Act = false;
                    break;
            }
            if (Act)
                Showerrorbox = true;
            // The 2D/3D switch is checked outside the switch, so these two codes still change
            // ChviewMode2Dor3D even though they fall to the default branch.
            if (eMessage.e2DpresOff == InMsg) ChviewMode2Dor3D = false;
            if (eMessage.e3DpersOn == InMsg) ChviewMode2Dor3D = true;
            return true;
        }

        private void SetSolidGraphicsResolution(Size Resolution)
        {
            GLresize(Resolution.Width, Resolution.Height);
        }

        /// <summary>
        /// The engine returns both sizes packed in one number as height * 100000 + width. For e =
        /// 76801024 this gives Height = 768 and Width = 76801024 - 76800000 = 1024. The packing
        /// holds only while the width stays below 100000.
        /// </summary>
        private void GetSolidGraphicsResolution()
        {
            var e = GetSolidResolution();
            ReturnSolidGraphicsRes.Height = Convert.ToInt32(e / 100000);
            ReturnSolidGraphicsRes.Width = e - ReturnSolidGraphicsRes.Height * 100000;
        }
        /// <summary>
        /// Getting this property queries the engine each time and stores the result in
        /// ReturnSolidGraphicsRes. Setting it resizes the GL surface.
        /// </summary>
        public Size SolidGraphResolution
        {
            get
            {
                GetSolidGraphicsResolution();
                return ReturnSolidGraphicsRes;
            }
            set { SetSolidGraphicsResolution(value); }
        }

        /// <summary>
        /// The one entry point for loading and saving both parameter sets. It returns the result of
        /// the chosen SolidGraphCtrl call, and false for any enum value not listed.
        /// </summary>
        public bool Loadparameters(LoadS LoadorSave)
        {
            switch (LoadorSave)
            {
                case LoadS.LoadParameters:
                    return SolidGraphCtrl.LoadPar();
                case LoadS.SaveParameters:
                    return SolidGraphCtrl.SaveTempOpglPar();
                case LoadS.LoadParametersMC:
                    return SolidGraphCtrl.LoadParMC();
                case LoadS.SaveParametersMC:
                    return SolidGraphCtrl.SaveTempMCPar();
            }
            return false;
        }
        /// <summary>
        /// X, Y and Z are the minimum corner, U, V and W the maximum corner, and I, J and K the
        /// zero point of the billet. The billet type is stored as its integer value.
        /// </summary>
        public void WriteBilletData(float X, float Y, float Z, float U, float V, float W, float I, float J,
            float K, float deg, Billetype BType)
        {
            SolidGraphCtrl.CubeMinSizeX = X;
            SolidGraphCtrl.CubeMinSizeY = Y;
            SolidGraphCtrl.CubeMinSizeZ = Z;
            SolidGraphCtrl.CubeMaxSizeX = U;
            SolidGraphCtrl.CubeMaxSizeY = V;
            SolidGraphCtrl.CubeMaxSizeZ = W;
            SolidGraphCtrl.zeropointx = I;
            SolidGraphCtrl.zeropointy = J;
            SolidGraphCtrl.zeropointz = K;
            SolidGraphCtrl.PdiagBtype = (int)BType;
            SolidGraphCtrl.PdiagDeg = deg;
            // Like every Write* method here, this ends with checkdata and then Pdiagreadsetup, so
            // the engine validates and takes up the new values.
            SolidGraphCtrl.checkdata();
            SolidGraphCtrl.Pdiagreadsetup();
        }

        /// <summary>
        /// Writes an RGB triple into the group picked by Color. For an unknown group it returns
        /// false before calling checkdata, so nothing is applied.
        /// </summary>
        public bool WriteColorData(float R, float G, float B, ColorSwitch Color)
        {
            switch (Color)
            {
                case ColorSwitch.Basic:
                    SolidGraphCtrl.basiccolorrl = R;
                    SolidGraphCtrl.basiccolorgl = G;
                    SolidGraphCtrl.basiccolorbl = B;
                    break;
                case ColorSwitch.tool:
                    SolidGraphCtrl.toolcolorr = R;
                    SolidGraphCtrl.toolcolorg = G;
                    SolidGraphCtrl.toolcolorb = B;
                    break;
                case ColorSwitch.line:
                    SolidGraphCtrl.toolcolorrl = R;
                    SolidGraphCtrl.toolcolorgl = G;
                    SolidGraphCtrl.toolcolorbl = B;
                    break;
                case ColorSwitch.Background:
                    // Background channels are stored as integers. Convert.ToInt32 rounds halves to
                    // even, so 127.5 becomes 128 and 126.5 becomes 126.
                    SolidGraphCtrl.BackcolorRed = Convert.ToInt32(R);
                    SolidGraphCtrl.BackcolorGreen = Convert.ToInt32(G);
                    SolidGraphCtrl.BackcolorBlue = Convert.ToInt32(B);
                    break;
                default: return false;
            }
            SolidGraphCtrl.checkdata();
            SolidGraphCtrl.Pdiagreadsetup();
            return true;

        }
        /// <summary>
        /// Sets one on/off feature flag in SolidGraphCtrl. As with the colours, an unknown feature
        /// returns false and skips the setup refresh.
        /// </summary>
        public bool WriteFunctionData(bool Swtich, OnOffType Function)
        {
            switch (Function)
            {
                case OnOffType.Dentmode:
                    SolidGraphCtrl.CheckDent = Swtich;
                    break;
                case OnOffType.Shock:
                    SolidGraphCtrl.checkshockfsg = Swtich;
                    break;
                case OnOffType.ViewTool:
                    SolidGraphCtrl.checktools = Swtich;
                    break;
                case OnOffType.ViewXYZ:
                    SolidGraphCtrl.checkVxyzfsg = Swtich;
                    break;
                case OnOffType.NotQualityChangeinProgress:
                    SolidGraphCtrl.CheckNotqualityChange = Swtich;
                    break;
                default: return false;
            }
            SolidGraphCtrl.checkdata();
            SolidGraphCtrl.Pdiagreadsetup();
            return true;
        }

        /// <summary>
        /// Static engine callback that copies the current position vector for channel ch into
        /// oCoords. Any exception, such as ch outside the array, returns 0 and leaves oCoords as it
        /// was passed in. Success returns 1.
        /// </summary>
        private static int GetActGraphVectorSolid(int ch, ref AlnoTo.Direct.Channel.GraphicsLine.CGraphVector oCoords)
        {
            try
            {
                oCoords = AlnoTo.Channel.GraphicsLine.GraphActPos[ch];
            }
            catch
            {
                return 0;
            }
            return 1;
        }
    }
}
