namespace PelnoZo.Solid
{
    using TelmeDor;
    using CalraDor;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using MiriRel;

    public partial class SolidGraphics : UserControl
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SolidGraphics));
            this.Error_info_Panel = new Panel();
            this.errorlabel_blue = new VELRETORLabel();
            this.errorlabel_Green = new VELRETORLabel();
            this.errorlabel_Red = new VELRETORLabel();
            this.mouserotateclick = new Btn(this.components);
            this.G40_off_btn = new VELRETORButton();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.HqSolidPrBar = new ProgressBar();
            this.drwTime = new Label();
            this.zoompanel = new VELRETORPanel(this.components);
            this.zoomslide = new ColorSlider.ColorSlider();
            this.sizeup = new Btn(this.components);
            this.sizereset = new Btn(this.components);
            this.sizedown = new Btn(this.components);
            this.SelectSectionpanel = new VELRETORPanel(this.components);
            this.Halfsection_btn = new VELRETORButton();
            this.Selectsection_DirChange_btn = new VELRETORButton();
            this.LatheHalfwiresectBtn = new VELRETORButton();
            this.SelectSectionCoordtrackbar = new ColorSlider.ColorSlider();
            this.SetsectionTextbox = new NumericTextBox();
            this.MaxStocksizeSectionlabel = new Label();
            this.MinStocksizeSectionlabel = new Label();
            this.selectsectionlabel = new Label();
            this.SelectSectionbtn3 = new VELRETORButton();
            this.SelectSectionbtn2 = new VELRETORButton();
            this.SelectSectionbtn1 = new VELRETORButton();
            this.xyzpanel = new VELRETORPanel(this.components);
            this.Z = new TouchLabel();
            this.Y = new TouchLabel();
            this.X = new TouchLabel();
            this.clearpanel = new VELRETORPanel(this.components);
            this.acttoolc = new ImageControl();
            this.view_Openpanel_btn = new Btn(this.components);
            this.changeLS = new VELRETORButton();
            this.STLandGchangeBtn = new VELRETORButton();
            this.view_btn_panel = new VELRETORPanel(this.components);
            this.view_YZLeft_btn = new Btn(this.components);
            this.view_XY_btn = new Btn(this.components);
            this.view_ORTHO_btn = new Btn(this.components);
            this.view_XZBack_btn = new Btn(this.components);
            this.view_nXY_btn = new Btn(this.components);
            this.view_XZFRONT_btn = new Btn(this.components);
            this.view_YZRight_btn = new Btn(this.components);
            this.view_ISO_btn = new Btn(this.components);
            this.changels_Select_panel = new VELRETORPanel(this.components);
            this.Transparencybtn = new VELRETORButton();
            this.Gcharbtn = new VELRETORButton();
            this.ColorisOnoffbtn = new VELRETORButton();
            this.ShowZoompanelbtn = new VELRETORButton();
            this.view_solid_btn = new VELRETORButton();
            this.view_STL_btn = new VELRETORButton();
            this.view_LineandSolid_btn = new VELRETORButton();
            this.view_Line_btn = new VELRETORButton();
            this.McresolutionPanel = new VELRETORPanel(this.components);
            this.resolutionpanel1 = new Panel();
            this.advancedsetupbtn = new VELRETORButton();
            this.highResbtn = new VELRETORButton();
            this.resolutionlabel = new System.Windows.Forms.Label();
            this.MediumResbtn = new VELRETORButton();
            this.LowResbtn = new VELRETORButton();
            this.Advancedsteup = new VELRETORPanel(this.components);
            this.Zoom_Slide_btn = new VELRETORButton();
            this.Auto_onOff_DisEdge_setup = new VELRETORPanel(this.components);
            this.btndisable_Rot_mov_switch = new VELRETORButton();
            this.NumberLoseCoordEnable_TextBox = new Label();
            this.NumberLoseCoordDisble_TextBox = new Label();
            this.DelayEnabla_disedge_Enable_TextBox = new Label();
            this.close_Section_Setup_btn = new VELRETORButton();
            this.imageControl2 = new ImageControl();
            this.imageControl1 = new ImageControl();
            this.lose_coord_disedge_off = new ImageControl();
            this.NumberLoseCoordDisble_cSlider = new ColorSlider.ColorSlider();
            this.label7 = new Label();
            this.label8 = new Label();
            this.DelayEnabla_disedge_Enable_cSlider = new ColorSlider.ColorSlider();
            this.label5 = new Label();
            this.label6 = new Label();
            this.NumberLoseCoordEnable_cSlider = new ColorSlider.ColorSlider();
            this.label3 = new System.Windows.Forms.Label();
            this.disedgefacebtn = new VELRETORButton();
            this.label4 = new System.Windows.Forms.Label();
            this.Ena_adv_Disedge_setup = new VELRETORButton();
            this.Transparency_label = new System.Windows.Forms.Label();
            this.Transparencyimgc = new ImageControl();
            this.Transparency_colorSlider = new ColorSlider.ColorSlider();
            this.PathLineWtrackbar = new ColorSlider.ColorSlider();
            this.MCQuality = new ColorSlider.ColorSlider();
            this.MinMoveBar = new ColorSlider.ColorSlider();
            this.label2 = new System.Windows.Forms.Label();
            this.MCTresholdangleTbar = new ColorSlider.ColorSlider();
            this.label1 = new System.Windows.Forms.Label();
            this.velretorButtonDefsetup = new VELRETORButton();
            this.reshighlabel = new System.Windows.Forms.Label();
            this.Patclinew = new ImageControl();
            this.velretorButtonTimeena = new VELRETORButton();
            this.MCresolutionLabel = new System.Windows.Forms.Label();
            this.MinMoveLabel = new VELRETORLabel();
            this.setup = new Btn(this.components);
            this.Minimalmovement = new ImageControl();
            this.Featuredetectionthreshold = new ImageControl();
            this.MCTrasholdangleLabel = new System.Windows.Forms.Label();
            this.viewMode2Dor3D = new ImageControl();
            this.SelectSectionbtn = new VELRETORButton();
            this.velretorLabelTime = new System.Windows.Forms.Label();
            this.MeassDataLabel = new System.Windows.Forms.Label();
            this.pausedraw = new Btn(this.components);
            this.help = new Btn(this.components);
            this.GPU_DATA_VIEW = new System.Windows.Forms.TextBox();
            this.ClearGraphBuffBtn = new VELRETORButton();
            this.clearsolid_btn = new VELRETORButton();
            this.rendering = new VELRETORButton();
            this.error = new ImageControl();
            this.Resstate = new ImageControl();
            this.R = new ImageControl();
            this.Mcresolutionpanelbtn = new VELRETORButton();
            this.clearLinebtn = new VELRETORButton();
            this.MeasBTN = new VELRETORButton();
            this.solidGraphCtrl1 = new SolidGraphCtrl();
            this.View_Tool_panel = new VELRETORPanel(this.components);
            this.Tool_info_btn1 = new Btn(this.components);
            this.View_Tool_Cut_btn = new Btn(this.components);
            this.ViewTool_Shank_btn = new Btn(this.components);
            this.View_Tool_Cross_btn = new Btn(this.components);
            this.View_Tool_Holder_btn = new Btn(this.components);
            this.Extra_Zoom_render_bnt = new Btn(this.components);
            this.Set_Extra_Zoom_panel = new Panel();
            this.Extra_Zoom_Def_stock_ena = new VELRETORButton();
            this.Set_Zoom_flat_panel_btn3 = new Btn(this.components);
            this.ExtraZoom_Frame_Set = new VELRETORButton();
            this.default_render_btn = new VELRETORButton();
            this.Render_bnt = new VELRETORButton();

            this.Error_info_Panel.SuspendLayout();
            this.Set_Extra_Zoom_panel.SuspendLayout();
            this.zoompanel.SuspendLayout();
            this.SelectSectionpanel.SuspendLayout();
            this.xyzpanel.SuspendLayout();
            this.clearpanel.SuspendLayout();
            this.view_btn_panel.SuspendLayout();
            this.changels_Select_panel.SuspendLayout();
            this.McresolutionPanel.SuspendLayout();
            this.resolutionpanel1.SuspendLayout();
            this.Advancedsteup.SuspendLayout();
            this.Auto_onOff_DisEdge_setup.SuspendLayout();
            this.View_Tool_panel.SuspendLayout();
            this.Set_Zoom_flat_panel = new VELRETORPanel(this.components);
            this.Set_Zoom_nZY_Flat_btn = new Btn(this.components);
            this.Set_Zoom_XY_Flat = new Btn(this.components);
            this.Set_Zoom_XZ_Flat_btn4 = new Btn(this.components);
            this.Set_Zoom_nXY_Flatbtn5 = new Btn(this.components);
            this.Set_Zoom_ZX_Flat_btn6 = new Btn(this.components);
            this.Set_Zoom_ZY_Flatbtn7 = new Btn(this.components);
            this.Set_Zoom_flat_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Error_info_Panel
            // 
            resources.ApplyResources(this.Error_info_Panel, "Error_info_Panel");
            this.Error_info_Panel.Controls.Add(this.errorlabel_blue);
            this.Error_info_Panel.Controls.Add(this.errorlabel_Green);
            this.Error_info_Panel.Controls.Add(this.errorlabel_Red);
            this.Error_info_Panel.Name = "Error_info_Panel";
            this.Error_info_Panel.DoubleClick += hideerrorbox;
            // 
            // errorlabel_blue
            // 
            this.errorlabel_blue.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
            this.errorlabel_blue.BackColor = System.Drawing.Color.White;
            this.errorlabel_blue.BorderColor = System.Drawing.Color.White;
            this.errorlabel_blue.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.errorlabel_blue, "errorlabel_blue");
            this.errorlabel_blue.EnableWrapText = false;
            this.errorlabel_blue.ForeColor = System.Drawing.Color.Blue;
            this.errorlabel_blue.MultiLine = true;
            this.errorlabel_blue.Name = "errorlabel_blue";
            this.errorlabel_blue.ScrollEnable = false;
            this.errorlabel_blue.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.errorlabel_blue.TextImage = null;
            this.errorlabel_blue.TextMarquee = false;
            this.errorlabel_blue.VisibleAllText = true;
            this.errorlabel_blue.DoubleClick += hideerrorbox;
            // 
            // errorlabel_Green
            // 
            this.errorlabel_Green.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
            this.errorlabel_Green.BackColor = System.Drawing.Color.White;
            this.errorlabel_Green.BorderColor = System.Drawing.Color.White;
            this.errorlabel_Green.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.errorlabel_Green, "errorlabel_Green");
            this.errorlabel_Green.EnableWrapText = false;
            this.errorlabel_Green.ForeColor = System.Drawing.Color.Green;
            this.errorlabel_Green.MultiLine = true;
            this.errorlabel_Green.Name = "errorlabel_Green";
            this.errorlabel_Green.ScrollEnable = false;
            this.errorlabel_Green.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.errorlabel_Green.TextImage = null;
            this.errorlabel_Green.TextMarquee = false;
            this.errorlabel_Green.VisibleAllText = true;
            this.errorlabel_Green.DoubleClick += hideerrorbox;
            // 
            // errorlabel_Red
            // 
            this.errorlabel_Red.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
            this.errorlabel_Red.BackColor = System.Drawing.Color.White;
            this.errorlabel_Red.BorderColor = System.Drawing.Color.White;
            this.errorlabel_Red.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.errorlabel_Red, "errorlabel_Red");
            this.errorlabel_Red.EnableWrapText = false;
            this.errorlabel_Red.ForeColor = System.Drawing.Color.Red;
            this.errorlabel_Red.MultiLine = true;
            this.errorlabel_Red.Name = "errorlabel_Red";
            this.errorlabel_Red.ScrollEnable = false;
            this.errorlabel_Red.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.errorlabel_Red.TextImage = null;
            this.errorlabel_Red.TextMarquee = false;
            this.errorlabel_Red.VisibleAllText = true;
            this.errorlabel_Red.DoubleClick += hideerrorbox;
            // 
            // mouserotateclick
            // 
            resources.ApplyResources(this.mouserotateclick, "mouserotateclick");
            this.mouserotateclick.BackColor = System.Drawing.Color.White;
            this.mouserotateclick.BorderColor = System.Drawing.Color.White;
            this.mouserotateclick.BorderRounded = false;
            this.mouserotateclick.BorderStyle = Btn.tBorderStyle.None;
            this.mouserotateclick.ButtonImage = ((System.Drawing.Image)(resources.GetObject("mouserotateclick.ButtonImage")));
            this.mouserotateclick.ButtonImageFit = false;
            this.mouserotateclick.ButtonSecondImage = null;
            this.mouserotateclick.ForeColor = System.Drawing.Color.White;
            this.mouserotateclick.InactiveBackColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.mouserotateclick.InactiveBorderColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.mouserotateclick.InactiveForeColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.mouserotateclick.Name = "mouserotateclick";
            this.mouserotateclick.SelectedBackColor = System.Drawing.Color.Black;
            this.mouserotateclick.SelectedForeColor = System.Drawing.Color.Black;
            this.mouserotateclick.StayDown = false;
            this.mouserotateclick.TransparentImage = false;
            this.mouserotateclick.Click += mouserotateclick_Click;
            // 
            // G40_off_btn
            // 
            resources.ApplyResources(this.G40_off_btn, "G40_off_btn");
            this.G40_off_btn.BackColor = System.Drawing.Color.White;
            this.G40_off_btn.BorderColor = System.Drawing.Color.White;
            this.G40_off_btn.BorderRounded = false;
            this.G40_off_btn.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.G40_off_btn.ButtonState = VELRETORButton.tButtonState.Released;
            this.G40_off_btn.CaptureFocus = false;
            this.G40_off_btn.EnableBeepByDown = false;
            this.G40_off_btn.EnableStay = false;
            this.G40_off_btn.ForeColor = System.Drawing.Color.DimGray;
            this.G40_off_btn.GlyphImage = null;
            this.G40_off_btn.ImageChangeClick = false;
            this.G40_off_btn.ImageChecked = false;
            this.G40_off_btn.ImageFromTwoBitmap = false;
            this.G40_off_btn.ImageMiddle = false;
            this.G40_off_btn.ImageNextText = false;
            this.G40_off_btn.ImageTransparent = false;
            this.G40_off_btn.ImageZoomFit = false;
            this.G40_off_btn.Inactiv = false;
            this.G40_off_btn.InactivVisible = false;
            this.G40_off_btn.Multiline = false;
            this.G40_off_btn.Name = "G40_off_btn";
            this.G40_off_btn.SelectedColor = System.Drawing.Color.White;
            this.G40_off_btn.UseWaitCursor = true;
            this.G40_off_btn.VisibleFocus = false;
            this.G40_off_btn.Click += G40_off_btn_Click;
            // 
            // Timer
            // 
            this.Timer.Tick += SolidGraphics_TimerTick;
            // 
            // HqSolidPrBar
            // 
            resources.ApplyResources(this.HqSolidPrBar, "HqSolidPrBar");
            this.HqSolidPrBar.Name = "HqSolidPrBar";
            // 
            // drwTime
            // 
            this.drwTime.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.drwTime, "drwTime");
            this.drwTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.drwTime.Name = "drwTime";
            // 
            // zoompanel
            // 
            this.zoompanel.BackColor = System.Drawing.Color.White;
            this.zoompanel.BorderColor = System.Drawing.SystemColors.ControlLightLight;
            this.zoompanel.BorderStyle = VELRETORPanel.tBorderStyle.None;
            this.zoompanel.Controls.Add(this.zoomslide);
            this.zoompanel.Controls.Add(this.sizeup);
            this.zoompanel.Controls.Add(this.sizereset);
            this.zoompanel.Controls.Add(this.sizedown);
            resources.ApplyResources(this.zoompanel, "zoompanel");
            this.zoompanel.Name = "zoompanel";
            this.zoompanel.Paint += zoompanel_Paint;
            // 
            // zoomslide
            // 
            resources.ApplyResources(this.zoomslide, "zoomslide");
            this.zoomslide.BackColor = Color.FromArgb(249, 249, 249);
            this.zoomslide.BarPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(94)), ((System.Byte)(110)));
            this.zoomslide.BarPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(55)), ((System.Byte)(60)), ((System.Byte)(74)));
            this.zoomslide.BorderRoundRectSize = new System.Drawing.Size(100, 100);
            this.zoomslide.DrawSemitransparentThumb = false;
            this.zoomslide.ElapsedInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(201)), ((System.Byte)(201)));
            this.zoomslide.ElapsedPenColorBottom = System.Drawing.Color.White;
            this.zoomslide.ElapsedPenColorTop = System.Drawing.Color.White;
            this.zoomslide.ForeColor = System.Drawing.Color.White;
            this.zoomslide.LargeChange = new System.Decimal(new Int32[] {
																		5,
																		0,
																		0,
																		0});
            this.zoomslide.Maximum = new System.Decimal(new Int32[] {
																	160000,
																	0,
																	0,
																	0});
            this.zoomslide.Minimum = new System.Decimal(new Int32[] {
																	2800,
																	0,
																	0,
																	0});
            this.zoomslide.Name = "zoomslide";
            this.zoomslide.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.zoomslide.ScaleDivisions = new System.Decimal(new int[] {
																		 10,
																		 0,
																		 0,
																		 0});
            this.zoomslide.ScaleSubDivisions = new System.Decimal(new int[] {
																			5,
																			0,
																			0,
																			0});
            this.zoomslide.ShowDivisionsText = true;
            this.zoomslide.ShowSmallScale = false;
            this.zoomslide.SmallChange = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
            this.zoomslide.ThumbInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.zoomslide.ThumbOuterColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.zoomslide.ThumbPenColor = Color.FromArgb(240, 240, 240);
            this.zoomslide.ThumbRoundRectSize = new System.Drawing.Size(30, 30);
            this.zoomslide.ThumbSize = new System.Drawing.Size(60, 40);
            this.zoomslide.TickAdd = ((float)(0));
            this.zoomslide.TickColor = System.Drawing.Color.White;
            this.zoomslide.TickDivide = ((float)(0));
            this.zoomslide.Value = new System.Decimal(new Int32[] {
																	2800,
																	0,
																	0,
																	0});
            this.zoomslide.ValueChanged += zoomslide_Scroll;
            this.zoomslide.Scroll += new System.Windows.Forms.ScrollEventHandler(this.zoomslide_Scroll);
            // 
            // sizeup
            // 
            resources.ApplyResources(this.sizeup, "sizeup");
            this.sizeup.BackColor = System.Drawing.Color.White;
            this.sizeup.BorderColor = System.Drawing.Color.White;
            this.sizeup.BorderRounded = false;
            this.sizeup.BorderStyle = Btn.tBorderStyle.None;
            this.sizeup.ButtonImage = ((System.Drawing.Image)(resources.GetObject("sizeup.ButtonImage")));
            this.sizeup.ButtonImageFit = true;
            this.sizeup.ButtonSecondImage = null;
            this.sizeup.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.sizeup.InactiveBackColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.sizeup.InactiveBorderColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.sizeup.InactiveForeColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.sizeup.Name = "sizeup";
            this.sizeup.SelectedBackColor = System.Drawing.Color.Black;
            this.sizeup.SelectedForeColor = System.Drawing.Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.sizeup.StayDown = false;
            this.sizeup.TransparentImage = false;
            this.sizeup.TouchDown += sizeup_TouchDown;
            this.sizeup.Click += sizeup_Click;
            this.sizeup.KeyDown += sizeup_KeyDown;
            this.sizeup.MouseDown += sizeup_KeyDown;
            // 
            // sizereset
            // 
            resources.ApplyResources(this.sizereset, "sizereset");
            this.sizereset.BackColor = System.Drawing.Color.White;
            this.sizereset.BorderColor = System.Drawing.Color.White;
            this.sizereset.BorderRounded = false;
            this.sizereset.BorderStyle = Btn.tBorderStyle.None;
            this.sizereset.ButtonImage = ((System.Drawing.Image)(resources.GetObject("sizereset.ButtonImage")));
            this.sizereset.ButtonImageFit = true;
            this.sizereset.ButtonSecondImage = null;
            this.sizereset.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.sizereset.InactiveBackColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.sizereset.InactiveBorderColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.sizereset.InactiveForeColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.sizereset.Name = "sizereset";
            this.sizereset.SelectedBackColor = System.Drawing.Color.Black;
            this.sizereset.SelectedForeColor = System.Drawing.Color.Black;
            this.sizereset.StayDown = false;
            this.sizereset.TransparentImage = false;
            this.sizereset.Click += sizereset_Click;
            this.sizereset.DoubleClick += errorreq;
            this.sizereset.MouseDown += sizereset_Click;
            // 
            // sizedown
            // 
            resources.ApplyResources(this.sizedown, "sizedown");
            this.sizedown.BackColor = System.Drawing.Color.White;
            this.sizedown.BorderColor = System.Drawing.Color.White;
            this.sizedown.BorderRounded = false;
            this.sizedown.BorderStyle = Btn.tBorderStyle.None;
            this.sizedown.ButtonImage = ((System.Drawing.Image)(resources.GetObject("sizedown.ButtonImage")));
            this.sizedown.ButtonImageFit = false;
            this.sizedown.ButtonSecondImage = null;
            this.sizedown.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.sizedown.InactiveBackColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.sizedown.InactiveBorderColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.sizedown.InactiveForeColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.sizedown.Name = "sizedown";
            this.sizedown.SelectedBackColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.sizedown.SelectedForeColor = System.Drawing.Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.sizedown.StayDown = false;
            this.sizedown.TransparentImage = false;
            this.sizedown.Click += sizedown_Click;
            this.sizedown.MouseDown+= sizedown_Click;
            // 
            // SelectSectionpanel
            // 
            this.SelectSectionpanel.BackColor = Color.FromArgb(249, 249, 249);
            this.SelectSectionpanel.BorderColor = System.Drawing.Color.Gainsboro;
            this.SelectSectionpanel.BorderStyle = VELRETORPanel.tBorderStyle.None;
            this.SelectSectionpanel.Controls.Add(this.Halfsection_btn);
            this.SelectSectionpanel.Controls.Add(this.Selectsection_DirChange_btn);
            this.SelectSectionpanel.Controls.Add(this.LatheHalfwiresectBtn);
            this.SelectSectionpanel.Controls.Add(this.SelectSectionCoordtrackbar);
            this.SelectSectionpanel.Controls.Add(this.SetsectionTextbox);
            this.SelectSectionpanel.Controls.Add(this.MaxStocksizeSectionlabel);
            this.SelectSectionpanel.Controls.Add(this.MinStocksizeSectionlabel);
            this.SelectSectionpanel.Controls.Add(this.selectsectionlabel);
            this.SelectSectionpanel.Controls.Add(this.SelectSectionbtn3);
            this.SelectSectionpanel.Controls.Add(this.SelectSectionbtn2);
            this.SelectSectionpanel.Controls.Add(this.SelectSectionbtn1);
            resources.ApplyResources(this.SelectSectionpanel, "SelectSectionpanel");
            this.SelectSectionpanel.Name = "SelectSectionpanel";
            this.SelectSectionpanel.Paint += SelectSectionpanel_Paint;
            // 
            // Halfsection_btn
            // 
            resources.ApplyResources(this.Halfsection_btn, "Halfsection_btn");
            this.Halfsection_btn.BackColor = Color.FromArgb(249, 249, 249);
            this.Halfsection_btn.BorderColor = System.Drawing.Color.White;
            this.Halfsection_btn.BorderRounded = false;
            this.Halfsection_btn.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.Halfsection_btn.ButtonState = VELRETORButton.tButtonState.Released;
            this.Halfsection_btn.CaptureFocus = false;
            this.Halfsection_btn.EnableBeepByDown = false;
            this.Halfsection_btn.EnableStay = false;
            this.Halfsection_btn.ForeColor = System.Drawing.Color.White;
            this.Halfsection_btn.GlyphImage = null;
            this.Halfsection_btn.ImageChangeClick = false;
            this.Halfsection_btn.ImageChecked = false;
            this.Halfsection_btn.ImageFromTwoBitmap = false;
            this.Halfsection_btn.ImageMiddle = false;
            this.Halfsection_btn.ImageNextText = false;
            this.Halfsection_btn.ImageTransparent = false;
            this.Halfsection_btn.ImageZoomFit = false;
            this.Halfsection_btn.Inactiv = false;
            this.Halfsection_btn.InactivVisible = false;
            this.Halfsection_btn.Multiline = false;
            this.Halfsection_btn.Name = "Halfsection_btn";
            this.Halfsection_btn.SelectedColor = System.Drawing.Color.White;
            this.Halfsection_btn.VisibleFocus = false;
            this.Halfsection_btn.Click += Halfsection_btn_Click;
            // 
            // Selectsection_DirChange_btn
            // 
            resources.ApplyResources(this.Selectsection_DirChange_btn, "Selectsection_DirChange_btn");
            this.Selectsection_DirChange_btn.BackColor =  Color.FromArgb(249, 249, 249);
            this.Selectsection_DirChange_btn.BorderColor = System.Drawing.Color.White;
            this.Selectsection_DirChange_btn.BorderRounded = false;
            this.Selectsection_DirChange_btn.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.Selectsection_DirChange_btn.ButtonState = VELRETORButton.tButtonState.Released;
            this.Selectsection_DirChange_btn.CaptureFocus = false;
            this.Selectsection_DirChange_btn.EnableBeepByDown = false;
            this.Selectsection_DirChange_btn.EnableStay = false;
            this.Selectsection_DirChange_btn.ForeColor = System.Drawing.Color.DimGray;
            this.Selectsection_DirChange_btn.GlyphImage = null;
            this.Selectsection_DirChange_btn.ImageChangeClick = false;
            this.Selectsection_DirChange_btn.ImageChecked = false;
            this.Selectsection_DirChange_btn.ImageFromTwoBitmap = false;
            this.Selectsection_DirChange_btn.ImageMiddle = false;
            this.Selectsection_DirChange_btn.ImageNextText = false;
            this.Selectsection_DirChange_btn.ImageTransparent = false;
            this.Selectsection_DirChange_btn.ImageZoomFit = false;
            this.Selectsection_DirChange_btn.Inactiv = false;
            this.Selectsection_DirChange_btn.InactivVisible = false;
            this.Selectsection_DirChange_btn.Multiline = false;
            this.Selectsection_DirChange_btn.Name = "Selectsection_DirChange_btn";
            this.Selectsection_DirChange_btn.SelectedColor = System.Drawing.Color.White;
            this.Selectsection_DirChange_btn.VisibleFocus = false;
            this.Selectsection_DirChange_btn.Click += Selectsection_DirChange_btn_Click;
            // 
            // LatheHalfwiresectBtn
            // 
            resources.ApplyResources(this.LatheHalfwiresectBtn, "LatheHalfwiresectBtn");
            this.LatheHalfwiresectBtn.BackColor = Color.FromArgb(249, 249, 249);
            this.LatheHalfwiresectBtn.BorderColor = System.Drawing.Color.White;
            this.LatheHalfwiresectBtn.BorderRounded = false;
            this.LatheHalfwiresectBtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.LatheHalfwiresectBtn.ButtonState = VELRETORButton.tButtonState.Released;
            this.LatheHalfwiresectBtn.CaptureFocus = false;
            this.LatheHalfwiresectBtn.EnableBeepByDown = false;
            this.LatheHalfwiresectBtn.EnableStay = false;
            this.LatheHalfwiresectBtn.ForeColor = System.Drawing.Color.White;
            this.LatheHalfwiresectBtn.GlyphImage = Solid.metszet;
            this.LatheHalfwiresectBtn.ImageChangeClick = false;
            this.LatheHalfwiresectBtn.ImageChecked = false;
            this.LatheHalfwiresectBtn.ImageFromTwoBitmap = false;
            this.LatheHalfwiresectBtn.ImageMiddle = false;
            this.LatheHalfwiresectBtn.ImageNextText = false;
            this.LatheHalfwiresectBtn.ImageTransparent = false;
            this.LatheHalfwiresectBtn.ImageZoomFit = false;
            this.LatheHalfwiresectBtn.Inactiv = false;
            this.LatheHalfwiresectBtn.InactivVisible = false;
            this.LatheHalfwiresectBtn.Multiline = false;
            this.LatheHalfwiresectBtn.Name = "LatheHalfwiresectBtn";
            this.LatheHalfwiresectBtn.SelectedColor = System.Drawing.Color.White;
            this.LatheHalfwiresectBtn.VisibleFocus = false;
            this.LatheHalfwiresectBtn.Click += LatheHalfwiresectBtn_Click;
            // 
            // SelectSectionCoordtrackbar
            // 
            this.SelectSectionCoordtrackbar.BackColor = Color.FromArgb(249, 249, 249);
            this.SelectSectionCoordtrackbar.BarPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(94)), ((System.Byte)(110)));
            this.SelectSectionCoordtrackbar.BarPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(55)), ((System.Byte)(60)), ((System.Byte)(74)));
            this.SelectSectionCoordtrackbar.BorderRoundRectSize = new System.Drawing.Size(20, 20);
            this.SelectSectionCoordtrackbar.DrawSemitransparentThumb = false;
            this.SelectSectionCoordtrackbar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(201)), ((System.Byte)(201)));
            this.SelectSectionCoordtrackbar.ElapsedPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.SelectSectionCoordtrackbar.ElapsedPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            resources.ApplyResources(this.SelectSectionCoordtrackbar, "SelectSectionCoordtrackbar");
            this.SelectSectionCoordtrackbar.ForeColor = System.Drawing.Color.White;
            this.SelectSectionCoordtrackbar.LargeChange = new System.Decimal(new Int32[] {
																							 5,
																							 0,
																							 0,
																							 0});
            this.SelectSectionCoordtrackbar.Maximum = new System.Decimal(new Int32[] {
																						 127,
																						 0,
																						 0,
																						 0});
            this.SelectSectionCoordtrackbar.Minimum = new System.Decimal(new Int32[] {
																						 0,
																						 0,
																						 0,
																						 0});
            this.SelectSectionCoordtrackbar.Name = "SelectSectionCoordtrackbar";
            this.SelectSectionCoordtrackbar.ScaleDivisions = new System.Decimal(new int[] {
																				 10,
																				 0,
																				 0,
																				 0});
            this.SelectSectionCoordtrackbar.ScaleSubDivisions = new System.Decimal(new int[] {
																					5,
																					0,
																					0,
																					0});
            this.SelectSectionCoordtrackbar.ShowDivisionsText = true;
            this.SelectSectionCoordtrackbar.ShowSmallScale = false;
            this.SelectSectionCoordtrackbar.SmallChange = new System.Decimal(new Int32[] {
																			  1,
																			  0,
																			  0,
																			  0});
            this.SelectSectionCoordtrackbar.ThumbInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.SelectSectionCoordtrackbar.ThumbOuterColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.SelectSectionCoordtrackbar.ThumbPenColor = Color.FromArgb(240, 240, 240);
            this.SelectSectionCoordtrackbar.ThumbRoundRectSize = new System.Drawing.Size(30, 30);
            this.SelectSectionCoordtrackbar.ThumbSize = new System.Drawing.Size(40, 40);
            this.SelectSectionCoordtrackbar.TickAdd = ((float)(0));
            this.SelectSectionCoordtrackbar.TickColor = System.Drawing.Color.Silver;
            this.SelectSectionCoordtrackbar.TickDivide = ((float)(0));
            this.SelectSectionCoordtrackbar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.SelectSectionCoordtrackbar.Value = new System.Decimal(new Int32[] {
																		  64,
																		  0,
																		  0,
																		  0});
            this.SelectSectionCoordtrackbar.ValueChanged += new System.EventHandler(this.SelectSectionCoordtrackbar_ValueChanged_1);
            // 
            // SetsectionTextbox
            // 
            this.SetsectionTextbox.AllEnabled = false;
            this.SetsectionTextbox.AutoBackColor = false;
            this.SetsectionTextbox.BackColor = System.Drawing.Color.White;
            this.SetsectionTextbox.LimitValEnable = false ;
            resources.ApplyResources(this.SetsectionTextbox, "SetsectionTextbox");
            this.SetsectionTextbox.MaxVal = 0D;
            this.SetsectionTextbox.MinVal = 0D;
            this.SetsectionTextbox.Name = "SetsectionTextbox";
            this.SetsectionTextbox.ToleranceInput = false;
            this.SetsectionTextbox.VisibleDecimal = true;
            this.SetsectionTextbox.VisibleHashMark = false;
            this.SetsectionTextbox.VisibleIncrement = false;
            this.SetsectionTextbox.VisibleNegative = true;
            this.SetsectionTextbox.TextChanged += new System.EventHandler(this.Setsectionlabel_TextChanged);
            // 
            // MaxStocksizeSectionlabel
            // 
            this.MaxStocksizeSectionlabel.BackColor = Color.FromArgb(249, 249, 249);
            resources.ApplyResources(this.MaxStocksizeSectionlabel, "MaxStocksizeSectionlabel");
            this.MaxStocksizeSectionlabel.Name = "MaxStocksizeSectionlabel";
            // 
            // MinStocksizeSectionlabel
            // 
            this.MinStocksizeSectionlabel.BackColor = Color.FromArgb(249, 249, 249);
            resources.ApplyResources(this.MinStocksizeSectionlabel, "MinStocksizeSectionlabel");
            this.MinStocksizeSectionlabel.Name = "MinStocksizeSectionlabel";
            // 
            // selectsectionlabel
            // 
            resources.ApplyResources(this.selectsectionlabel, "selectsectionlabel");
            this.selectsectionlabel.Name = "selectsectionlabel";
            // 
            // SelectSectionbtn3
            // 
            resources.ApplyResources(this.SelectSectionbtn3, "SelectSectionbtn3");
            this.SelectSectionbtn3.BackColor = Color.FromArgb(249, 249, 249);
            this.SelectSectionbtn3.BorderColor = System.Drawing.Color.White;
            this.SelectSectionbtn3.BorderRounded = false;
            this.SelectSectionbtn3.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.SelectSectionbtn3.ButtonState = VELRETORButton.tButtonState.Released;
            this.SelectSectionbtn3.CaptureFocus = false;
            this.SelectSectionbtn3.EnableBeepByDown = false;
            this.SelectSectionbtn3.EnableStay = false;
            this.SelectSectionbtn3.ForeColor = System.Drawing.Color.White;
            this.SelectSectionbtn3.GlyphImage = null;
            this.SelectSectionbtn3.ImageChangeClick = false;
            this.SelectSectionbtn3.ImageChecked = false;
            this.SelectSectionbtn3.ImageFromTwoBitmap = false;
            this.SelectSectionbtn3.ImageMiddle = false;
            this.SelectSectionbtn3.ImageNextText = false;
            this.SelectSectionbtn3.ImageTransparent = false;
            this.SelectSectionbtn3.ImageZoomFit = false;
            this.SelectSectionbtn3.Inactiv = false;
            this.SelectSectionbtn3.InactivVisible = false;
            this.SelectSectionbtn3.Multiline = false;
            this.SelectSectionbtn3.Name = "SelectSectionbtn3";
            this.SelectSectionbtn3.SelectedColor = System.Drawing.Color.White;
            this.SelectSectionbtn3.VisibleFocus = false;
            this.SelectSectionbtn3.Click += SelectSectionbtn3_Click;
            // 
            // SelectSectionbtn2
            // 
            resources.ApplyResources(this.SelectSectionbtn2, "SelectSectionbtn2");
            this.SelectSectionbtn2.BackColor = Color.FromArgb(249, 249, 249);
            this.SelectSectionbtn2.BorderColor = System.Drawing.Color.White;
            this.SelectSectionbtn2.BorderRounded = false;
            this.SelectSectionbtn2.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.SelectSectionbtn2.ButtonState = VELRETORButton.tButtonState.Released;
            this.SelectSectionbtn2.CaptureFocus = false;
            this.SelectSectionbtn2.EnableBeepByDown = false;
            this.SelectSectionbtn2.EnableStay = false;
            this.SelectSectionbtn2.ForeColor = System.Drawing.Color.White;
            this.SelectSectionbtn2.GlyphImage = null;
            this.SelectSectionbtn2.ImageChangeClick = false;
            this.SelectSectionbtn2.ImageChecked = false;
            this.SelectSectionbtn2.ImageFromTwoBitmap = false;
            this.SelectSectionbtn2.ImageMiddle = false;
            this.SelectSectionbtn2.ImageNextText = false;
            this.SelectSectionbtn2.ImageTransparent = false;
            this.SelectSectionbtn2.ImageZoomFit = false;
            this.SelectSectionbtn2.Inactiv = false;
            this.SelectSectionbtn2.InactivVisible = false;
            this.SelectSectionbtn2.Multiline = false;
            this.SelectSectionbtn2.Name = "SelectSectionbtn2";
            this.SelectSectionbtn2.SelectedColor = System.Drawing.Color.White;
            this.SelectSectionbtn2.VisibleFocus = false;
            this.SelectSectionbtn2.Click += SelectSectionbtn2_Click;
            // 
            // SelectSectionbtn1
            // 
            resources.ApplyResources(this.SelectSectionbtn1, "SelectSectionbtn1");
            this.SelectSectionbtn1.BackColor = Color.FromArgb(249, 249, 249);
            this.SelectSectionbtn1.BorderColor = System.Drawing.Color.White;
            this.SelectSectionbtn1.BorderRounded = false;
            this.SelectSectionbtn1.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.SelectSectionbtn1.ButtonState = VELRETORButton.tButtonState.Released;
            this.SelectSectionbtn1.CaptureFocus = false;
            this.SelectSectionbtn1.EnableBeepByDown = false;
            this.SelectSectionbtn1.EnableStay = false;
            this.SelectSectionbtn1.ForeColor = System.Drawing.Color.White;
            this.SelectSectionbtn1.GlyphImage = null;
            this.SelectSectionbtn1.ImageChangeClick = false;
            this.SelectSectionbtn1.ImageChecked = false;
            this.SelectSectionbtn1.ImageFromTwoBitmap = false;
            this.SelectSectionbtn1.ImageMiddle = false;
            this.SelectSectionbtn1.ImageNextText = false;
            this.SelectSectionbtn1.ImageTransparent = false;
            this.SelectSectionbtn1.ImageZoomFit = false;
            this.SelectSectionbtn1.Inactiv = false;
            this.SelectSectionbtn1.InactivVisible = false;
            this.SelectSectionbtn1.Multiline = false;
            this.SelectSectionbtn1.Name = "SelectSectionbtn1";
            this.SelectSectionbtn1.SelectedColor = System.Drawing.Color.White;
            this.SelectSectionbtn1.VisibleFocus = false;
            this.SelectSectionbtn1.Click += SelectSectionbtn1_Click;
            // 
            // xyzpanel
            // 
            this.xyzpanel.BackColor = System.Drawing.Color.Transparent;
            this.xyzpanel.BorderColor = SystemColors.ControlLightLight;
            this.xyzpanel.BorderStyle = VELRETORPanel.tBorderStyle.None;
            this.xyzpanel.Controls.Add(this.Z);
            this.xyzpanel.Controls.Add(this.Y);
            this.xyzpanel.Controls.Add(this.X);
            resources.ApplyResources(this.xyzpanel, "xyzpanel");
            this.xyzpanel.Name = "xyzpanel";
            // 
            // Z
            // 
            this.Z.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Z.BorderColor = System.Drawing.SystemColors.ControlLightLight;
            this.Z.BorderStyle = TouchLabel.tBorderStyle.None;
            this.Z.ForeColor = System.Drawing.Color.Blue;
            this.Z.InactiveBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Z.InactiveBorderColor = System.Drawing.SystemColors.ControlLightLight;
            this.Z.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.Z, "Z");
            this.Z.MultiLine = false;
            this.Z.Name = "Z";
            this.Z.ScrollEnable = false;
            this.Z.TextAlign = TouchLabel.tTextAlign.MiddleCenter;
            this.Z.VisibleAllText = true;
            this.Z.Click += view_btn_panelopen_Click;
            // 
            // Y
            // 
            this.Y.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Y.BorderColor = System.Drawing.SystemColors.ControlLightLight;
            this.Y.BorderStyle = TouchLabel.tBorderStyle.None;
            this.Y.ForeColor = System.Drawing.Color.Green;
            this.Y.InactiveBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Y.InactiveBorderColor = System.Drawing.SystemColors.ControlLightLight;
            this.Y.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.Y, "Y");
            this.Y.MultiLine = false;
            this.Y.Name = "Y";
            this.Y.ScrollEnable = false;
            this.Y.TextAlign = TouchLabel.tTextAlign.MiddleCenter;
            this.Y.VisibleAllText = true;
            this.Y.Click += view_btn_panelopen_Click;
            // 
            // X
            // 
            this.X.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.X.BorderColor = System.Drawing.SystemColors.ControlLightLight;
            this.X.BorderStyle = TouchLabel.tBorderStyle.None;
            this.X.ForeColor = System.Drawing.Color.Red;
            this.X.InactiveBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.X.InactiveBorderColor = System.Drawing.SystemColors.ControlLightLight;
            this.X.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.X, "X");
            this.X.MultiLine = false;
            this.X.Name = "X";
            this.X.ScrollEnable = false;
            this.X.TextAlign = TouchLabel.tTextAlign.MiddleCenter;
            this.X.VisibleAllText = true;
            this.X.Click += view_btn_panelopen_Click;
            // 
            // clearpanel
            // 
            resources.ApplyResources(this.clearpanel, "clearpanel");
            this.clearpanel.BackColor = System.Drawing.Color.White;
            this.clearpanel.BorderColor = System.Drawing.SystemColors.ControlLightLight;
            this.clearpanel.BorderStyle = VELRETORPanel.tBorderStyle.None;
            this.clearpanel.Controls.Add(this.acttoolc);
            this.clearpanel.Controls.Add(this.view_Openpanel_btn);
            this.clearpanel.Controls.Add(this.changeLS);
            this.clearpanel.Name = "clearpanel";
            // 
            // acttoolc
            // 
            this.acttoolc.BackColor = System.Drawing.Color.White;
            this.acttoolc.BackColorFromGlyph = false;
            this.acttoolc.ForeColor = System.Drawing.SystemColors.Control;
            this.acttoolc.GlyphImage = ((System.Drawing.Image)(resources.GetObject("acttoolc.GlyphImage")));
            this.acttoolc.GlyphImageSec = null;
            this.acttoolc.GlyphTransparent = false;
            this.acttoolc.ImageFirstPart = false;
            this.acttoolc.ImageFromTwoBitmap = false;
            resources.ApplyResources(this.acttoolc, "acttoolc");
            this.acttoolc.Name = "acttoolc";
            this.acttoolc.TextAlignVert = TextAlignH.Middle;
            this.acttoolc.ClientSizeChanged += acttoolc_ClientSizeChanged;
            this.acttoolc.Click += viewtool_click;
            // 
            // view_Openpanel_btn
            // 
            resources.ApplyResources(this.view_Openpanel_btn, "view_Openpanel_btn");
            this.view_Openpanel_btn.BackColor = System.Drawing.Color.White;
            this.view_Openpanel_btn.BorderColor = System.Drawing.Color.White;
            this.view_Openpanel_btn.BorderRounded = false;
            this.view_Openpanel_btn.BorderStyle = Btn.tBorderStyle.None;
            this.view_Openpanel_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("view_Openpanel_btn.ButtonImage")));
            this.view_Openpanel_btn.ButtonImageFit = false;
            this.view_Openpanel_btn.ButtonSecondImage = null;
            this.view_Openpanel_btn.ForeColor = System.Drawing.Color.White;
            this.view_Openpanel_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_Openpanel_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_Openpanel_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_Openpanel_btn.Name = "view_Openpanel_btn";
            this.view_Openpanel_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.view_Openpanel_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.view_Openpanel_btn.StayDown = false;
            this.view_Openpanel_btn.TransparentImage = false;
            this.view_Openpanel_btn.Click += view_btn_panelopen_Click;
            // 
            // changeLS
            // 
            this.changeLS.BackColor = System.Drawing.Color.White;
            this.changeLS.BorderColor = System.Drawing.Color.White;
            this.changeLS.BorderRounded = false;
            this.changeLS.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.changeLS.ButtonState = VELRETORButton.tButtonState.Released;
            this.changeLS.CaptureFocus = false;
            this.changeLS.EnableBeepByDown = false;
            this.changeLS.EnableStay = false;
            this.changeLS.ForeColor = System.Drawing.Color.White;
            this.changeLS.GlyphImage = null;
            this.changeLS.ImageChangeClick = false;
            this.changeLS.ImageChecked = false;
            this.changeLS.ImageFromTwoBitmap = false;
            this.changeLS.ImageMiddle = false;
            this.changeLS.ImageNextText = false;
            this.changeLS.ImageTransparent = false;
            this.changeLS.ImageZoomFit = false;
            this.changeLS.Inactiv = false;
            this.changeLS.InactivVisible = false;
            resources.ApplyResources(this.changeLS, "changeLS");
            this.changeLS.Multiline = false;
            this.changeLS.Name = "changeLS";
            this.changeLS.SelectedColor = System.Drawing.Color.White;
            this.changeLS.VisibleFocus = false;
            this.changeLS.Click += ViewModebtn_Click;
            // 
            // STLandGchangeBtn
            // 
            resources.ApplyResources(this.STLandGchangeBtn, "STLandGchangeBtn");
            this.STLandGchangeBtn.BackColor = System.Drawing.Color.White;
            this.STLandGchangeBtn.BorderColor = System.Drawing.Color.White;
            this.STLandGchangeBtn.BorderRounded = false;
            this.STLandGchangeBtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.STLandGchangeBtn.ButtonState = VELRETORButton.tButtonState.Released;
            this.STLandGchangeBtn.CaptureFocus = false;
            this.STLandGchangeBtn.EnableBeepByDown = false;
            this.STLandGchangeBtn.EnableStay = false;
            this.STLandGchangeBtn.ForeColor = System.Drawing.Color.White;
            this.STLandGchangeBtn.GlyphImage = null;
            this.STLandGchangeBtn.ImageChangeClick = false;
            this.STLandGchangeBtn.ImageChecked = false;
            this.STLandGchangeBtn.ImageFromTwoBitmap = false;
            this.STLandGchangeBtn.ImageMiddle = false;
            this.STLandGchangeBtn.ImageNextText = false;
            this.STLandGchangeBtn.ImageTransparent = false;
            this.STLandGchangeBtn.ImageZoomFit = false;
            this.STLandGchangeBtn.Inactiv = false;
            this.STLandGchangeBtn.InactivVisible = false;
            this.STLandGchangeBtn.Multiline = false;
            this.STLandGchangeBtn.Name = "STLandGchangeBtn";
            this.STLandGchangeBtn.SelectedColor = System.Drawing.Color.White;
            this.STLandGchangeBtn.VisibleFocus = false;
            this.STLandGchangeBtn.Click += STLandGchangeBtn_Click;
            // 
            // view_btn_panel
            // 
            this.view_btn_panel.BackColor = Color.FromArgb(249, 249, 249);
            this.view_btn_panel.BorderColor = SystemColors.GrayText;
            this.view_btn_panel.BorderStyle = VELRETORPanel.tBorderStyle.None;
            this.view_btn_panel.Controls.Add(this.view_YZLeft_btn);
            this.view_btn_panel.Controls.Add(this.view_XY_btn);
            this.view_btn_panel.Controls.Add(this.view_ORTHO_btn);
            this.view_btn_panel.Controls.Add(this.view_XZBack_btn);
            this.view_btn_panel.Controls.Add(this.view_nXY_btn);
            this.view_btn_panel.Controls.Add(this.view_XZFRONT_btn);
            this.view_btn_panel.Controls.Add(this.view_YZRight_btn);
            this.view_btn_panel.Controls.Add(this.view_ISO_btn);
            resources.ApplyResources(this.view_btn_panel, "view_btn_panel");
            this.view_btn_panel.Name = "view_btn_panel";
            // 
            // view_YZLeft_btn
            // 
            resources.ApplyResources(this.view_YZLeft_btn, "view_YZLeft_btn");
            this.view_YZLeft_btn.BackColor = System.Drawing.Color.White;
            this.view_YZLeft_btn.BorderColor = System.Drawing.Color.White;
            this.view_YZLeft_btn.BorderRounded = false;
            this.view_YZLeft_btn.BorderStyle = Btn.tBorderStyle.None;
            this.view_YZLeft_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("view_YZLeft_btn.ButtonImage")));
            this.view_YZLeft_btn.ButtonImageFit = false;
            this.view_YZLeft_btn.ButtonSecondImage = null;
            this.view_YZLeft_btn.ForeColor = System.Drawing.Color.White;
            this.view_YZLeft_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_YZLeft_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_YZLeft_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_YZLeft_btn.Name = "view_YZLeft_btn";
            this.view_YZLeft_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.view_YZLeft_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.view_YZLeft_btn.StayDown = false;
            this.view_YZLeft_btn.TransparentImage = false;
            this.view_YZLeft_btn.Click += view_YZLeft_btn_Click;
            // 
            // view_XY_btn
            // 
            resources.ApplyResources(this.view_XY_btn, "view_XY_btn");
            this.view_XY_btn.BackColor = System.Drawing.Color.White;
            this.view_XY_btn.BorderColor = System.Drawing.Color.White;
            this.view_XY_btn.BorderRounded = false;
            this.view_XY_btn.BorderStyle = Btn.tBorderStyle.None;
            this.view_XY_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("view_XY_btn.ButtonImage")));
            this.view_XY_btn.ButtonImageFit = false;
            this.view_XY_btn.ButtonSecondImage = null;
            this.view_XY_btn.ForeColor = System.Drawing.Color.White;
            this.view_XY_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_XY_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_XY_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_XY_btn.Name = "view_XY_btn";
            this.view_XY_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.view_XY_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.view_XY_btn.StayDown = false;
            this.view_XY_btn.TransparentImage = false;
            this.view_XY_btn.Click += view_XY_btn_Click; 
            // 
            // view_ORTHO_btn
            // 
            resources.ApplyResources(this.view_ORTHO_btn, "view_ORTHO_btn");
            this.view_ORTHO_btn.BackColor = System.Drawing.Color.White;
            this.view_ORTHO_btn.BorderColor = System.Drawing.Color.White;
            this.view_ORTHO_btn.BorderRounded = false;
            this.view_ORTHO_btn.BorderStyle = Btn.tBorderStyle.None;
            this.view_ORTHO_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("view_ORTHO_btn.ButtonImage")));
            this.view_ORTHO_btn.ButtonImageFit = false;
            this.view_ORTHO_btn.ButtonSecondImage = null;
            this.view_ORTHO_btn.ForeColor = System.Drawing.Color.White;
            this.view_ORTHO_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_ORTHO_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_ORTHO_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_ORTHO_btn.Name = "view_ORTHO_btn";
            this.view_ORTHO_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.view_ORTHO_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.view_ORTHO_btn.StayDown = false;
            this.view_ORTHO_btn.TransparentImage = false;
            this.view_ORTHO_btn.Click += view_ORTHO_btn_Click;
            // 
            // view_XZBack_btn
            // 
            resources.ApplyResources(this.view_XZBack_btn, "view_XZBack_btn");
            this.view_XZBack_btn.BackColor = System.Drawing.Color.White;
            this.view_XZBack_btn.BorderColor = System.Drawing.Color.White;
            this.view_XZBack_btn.BorderRounded = false;
            this.view_XZBack_btn.BorderStyle = Btn.tBorderStyle.None;
            this.view_XZBack_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("view_XZBack_btn.ButtonImage")));
            this.view_XZBack_btn.ButtonImageFit = false;
            this.view_XZBack_btn.ButtonSecondImage = null;
            this.view_XZBack_btn.ForeColor = System.Drawing.Color.White;
            this.view_XZBack_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_XZBack_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_XZBack_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_XZBack_btn.Name = "view_XZBack_btn";
            this.view_XZBack_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.view_XZBack_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.view_XZBack_btn.StayDown = false;
            this.view_XZBack_btn.TransparentImage = false;
            this.view_XZBack_btn.Click += view_XZBack_btn_Click;
            // 
            // view_nXY_btn
            // 
            resources.ApplyResources(this.view_nXY_btn, "view_nXY_btn");
            this.view_nXY_btn.BackColor = System.Drawing.Color.White;
            this.view_nXY_btn.BorderColor = System.Drawing.Color.White;
            this.view_nXY_btn.BorderRounded = false;
            this.view_nXY_btn.BorderStyle = Btn.tBorderStyle.None;
            this.view_nXY_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("view_nXY_btn.ButtonImage")));
            this.view_nXY_btn.ButtonImageFit = false;
            this.view_nXY_btn.ButtonSecondImage = null;
            this.view_nXY_btn.ForeColor = System.Drawing.Color.White;
            this.view_nXY_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_nXY_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_nXY_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_nXY_btn.Name = "view_nXY_btn";
            this.view_nXY_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.view_nXY_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.view_nXY_btn.StayDown = false;
            this.view_nXY_btn.TransparentImage = false;
            this.view_nXY_btn.Click += view_nXY_btn_Click;
            // 
            // view_XZFRONT_btn
            // 
            resources.ApplyResources(this.view_XZFRONT_btn, "view_XZFRONT_btn");
            this.view_XZFRONT_btn.BackColor = System.Drawing.Color.White;
            this.view_XZFRONT_btn.BorderColor = System.Drawing.Color.White;
            this.view_XZFRONT_btn.BorderRounded = false;
            this.view_XZFRONT_btn.BorderStyle = Btn.tBorderStyle.None;
            this.view_XZFRONT_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("view_XZFRONT_btn.ButtonImage")));
            this.view_XZFRONT_btn.ButtonImageFit = false;
            this.view_XZFRONT_btn.ButtonSecondImage = null;
            this.view_XZFRONT_btn.ForeColor = System.Drawing.Color.White;
            this.view_XZFRONT_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_XZFRONT_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_XZFRONT_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_XZFRONT_btn.Name = "view_XZFRONT_btn";
            this.view_XZFRONT_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.view_XZFRONT_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.view_XZFRONT_btn.StayDown = false;
            this.view_XZFRONT_btn.TransparentImage = false;
            this.view_XZFRONT_btn.Click += view_XZFRONT_btn_Click;
            // 
            // view_YZRight_btn
            // 
            resources.ApplyResources(this.view_YZRight_btn, "view_YZRight_btn");
            this.view_YZRight_btn.BackColor = System.Drawing.Color.White;
            this.view_YZRight_btn.BorderColor = System.Drawing.Color.White;
            this.view_YZRight_btn.BorderRounded = false;
            this.view_YZRight_btn.BorderStyle = Btn.tBorderStyle.None;
            this.view_YZRight_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("view_YZRight_btn.ButtonImage")));
            this.view_YZRight_btn.ButtonImageFit = false;
            this.view_YZRight_btn.ButtonSecondImage = null;
            this.view_YZRight_btn.ForeColor = System.Drawing.Color.White;
            this.view_YZRight_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_YZRight_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_YZRight_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_YZRight_btn.Name = "view_YZRight_btn";
            this.view_YZRight_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.view_YZRight_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.view_YZRight_btn.StayDown = false;
            this.view_YZRight_btn.TransparentImage = false;
            this.view_YZRight_btn.Click += view_YZRight_btn_Click;
            // 
            // view_ISO_btn
            // 
            resources.ApplyResources(this.view_ISO_btn, "view_ISO_btn");
            this.view_ISO_btn.BackColor = System.Drawing.Color.White;
            this.view_ISO_btn.BorderColor = System.Drawing.Color.White;
            this.view_ISO_btn.BorderRounded = false;
            this.view_ISO_btn.BorderStyle = Btn.tBorderStyle.None;
            this.view_ISO_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("view_ISO_btn.ButtonImage")));
            this.view_ISO_btn.ButtonImageFit = false;
            this.view_ISO_btn.ButtonSecondImage = null;
            this.view_ISO_btn.ForeColor = System.Drawing.Color.White;
            this.view_ISO_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_ISO_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_ISO_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.view_ISO_btn.Name = "view_ISO_btn";
            this.view_ISO_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.view_ISO_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.view_ISO_btn.StayDown = false;
            this.view_ISO_btn.TransparentImage = false;
            this.view_ISO_btn.Click += view_ISO_btn_Click;
            // 
            // changels_Select_panel
            // 
            this.changels_Select_panel.BackColor = Color.FromArgb(249, 249, 249);
            this.changels_Select_panel.BorderColor = SystemColors.GrayText;
            this.changels_Select_panel.BorderStyle = VELRETORPanel.tBorderStyle.None;
            this.changels_Select_panel.Controls.Add(this.Transparencybtn);
            this.changels_Select_panel.Controls.Add(this.Gcharbtn);
            this.changels_Select_panel.Controls.Add(this.ColorisOnoffbtn);
            this.changels_Select_panel.Controls.Add(this.ShowZoompanelbtn);
            this.changels_Select_panel.Controls.Add(this.view_solid_btn);
            this.changels_Select_panel.Controls.Add(this.view_STL_btn);
            this.changels_Select_panel.Controls.Add(this.view_LineandSolid_btn);
            this.changels_Select_panel.Controls.Add(this.view_Line_btn);
            resources.ApplyResources(this.changels_Select_panel, "changels_Select_panel");
            this.changels_Select_panel.Name = "changels_Select_panel";
            // 
            // Transparencybtn
            // 
            this.Transparencybtn.BackColor = System.Drawing.Color.White;
            this.Transparencybtn.BorderColor = System.Drawing.Color.White;
            this.Transparencybtn.BorderRounded = true;
            this.Transparencybtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.Transparencybtn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.Transparencybtn.CaptureFocus = true;
            this.Transparencybtn.EnableBeepByDown = false;
            this.Transparencybtn.EnableStay = false;
            this.Transparencybtn.GlyphImage = null;
            this.Transparencybtn.ImageChangeClick = true;
            this.Transparencybtn.ImageChecked = false;
            this.Transparencybtn.ImageFromTwoBitmap = false;
            this.Transparencybtn.ImageMiddle = false;
            this.Transparencybtn.ImageNextText = false;
            this.Transparencybtn.ImageTransparent = false;
            this.Transparencybtn.ImageZoomFit = false;
            resources.ApplyResources(this.Transparencybtn, "Transparencybtn");
            this.Transparencybtn.Inactiv = false;
            this.Transparencybtn.InactivVisible = false;
            this.Transparencybtn.Multiline = false;
            this.Transparencybtn.Name = "Transparencybtn";
            this.Transparencybtn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.Transparencybtn.VisibleFocus = true;
            this.Transparencybtn.Click += Transparencybtn_Click;
            // 
            // Gcharbtn
            // 
            this.Gcharbtn.BackColor = System.Drawing.Color.White;
            this.Gcharbtn.BorderColor = System.Drawing.Color.White;
            this.Gcharbtn.BorderRounded = true;
            this.Gcharbtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.Gcharbtn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.Gcharbtn.CaptureFocus = true;
            this.Gcharbtn.EnableBeepByDown = false;
            this.Gcharbtn.EnableStay = false;
            this.Gcharbtn.GlyphImage = null;
            this.Gcharbtn.ImageChangeClick = true;
            this.Gcharbtn.ImageChecked = false;
            this.Gcharbtn.ImageFromTwoBitmap = false;
            this.Gcharbtn.ImageMiddle = false;
            this.Gcharbtn.ImageNextText = false;
            this.Gcharbtn.ImageTransparent = false;
            this.Gcharbtn.ImageZoomFit = false;
            this.Gcharbtn.Inactiv = false;
            this.Gcharbtn.InactivVisible = false;
            resources.ApplyResources(this.Gcharbtn, "Gcharbtn");
            this.Gcharbtn.Multiline = false;
            this.Gcharbtn.Name = "Gcharbtn";
            this.Gcharbtn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.Gcharbtn.VisibleFocus = true;
            this.Gcharbtn.Click += Gcharbtn_Click;
            // 
            // ColorisOnoffbtn
            // 
            this.ColorisOnoffbtn.BackColor = System.Drawing.Color.White;
            this.ColorisOnoffbtn.BorderColor = System.Drawing.Color.White;
            this.ColorisOnoffbtn.BorderRounded = true;
            this.ColorisOnoffbtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.ColorisOnoffbtn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.ColorisOnoffbtn.CaptureFocus = true;
            this.ColorisOnoffbtn.EnableBeepByDown = false;
            this.ColorisOnoffbtn.EnableStay = false;
            this.ColorisOnoffbtn.GlyphImage = null;
            this.ColorisOnoffbtn.ImageChangeClick = true;
            this.ColorisOnoffbtn.ImageChecked = false;
            this.ColorisOnoffbtn.ImageFromTwoBitmap = false;
            this.ColorisOnoffbtn.ImageMiddle = false;
            this.ColorisOnoffbtn.ImageNextText = false;
            this.ColorisOnoffbtn.ImageTransparent = false;
            this.ColorisOnoffbtn.ImageZoomFit = false;
            this.ColorisOnoffbtn.Inactiv = false;
            this.ColorisOnoffbtn.InactivVisible = false;
            resources.ApplyResources(this.ColorisOnoffbtn, "ColorisOnoffbtn");
            this.ColorisOnoffbtn.Multiline = false;
            this.ColorisOnoffbtn.Name = "ColorisOnoffbtn";
            this.ColorisOnoffbtn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.ColorisOnoffbtn.VisibleFocus = true;
            this.ColorisOnoffbtn.Click += ColorisOnoffbtn_Click;
            // 
            // ShowZoompanelbtn
            // 
            this.ShowZoompanelbtn.BackColor = System.Drawing.Color.White;
            this.ShowZoompanelbtn.BorderColor = System.Drawing.Color.White;
            this.ShowZoompanelbtn.BorderRounded = true;
            this.ShowZoompanelbtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.ShowZoompanelbtn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.ShowZoompanelbtn.CaptureFocus = true;
            this.ShowZoompanelbtn.EnableBeepByDown = false;
            this.ShowZoompanelbtn.EnableStay = false;
            this.ShowZoompanelbtn.GlyphImage = ((System.Drawing.Image)(resources.GetObject("ShowZoompanelbtn.GlyphImage")));
            this.ShowZoompanelbtn.ImageChangeClick = true;
            this.ShowZoompanelbtn.ImageChecked = false;
            this.ShowZoompanelbtn.ImageFromTwoBitmap = false;
            this.ShowZoompanelbtn.ImageMiddle = false;
            this.ShowZoompanelbtn.ImageNextText = false;
            this.ShowZoompanelbtn.ImageTransparent = false;
            this.ShowZoompanelbtn.ImageZoomFit = false;
            this.ShowZoompanelbtn.Inactiv = false;
            this.ShowZoompanelbtn.InactivVisible = false;
            resources.ApplyResources(this.ShowZoompanelbtn, "ShowZoompanelbtn");
            this.ShowZoompanelbtn.Multiline = false;
            this.ShowZoompanelbtn.Name = "ShowZoompanelbtn";
            this.ShowZoompanelbtn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.ShowZoompanelbtn.VisibleFocus = true;
            this.ShowZoompanelbtn.Click += ShowZoompanelbtn_Click;
            // 
            // view_solid_btn
            // 
            this.view_solid_btn.BackColor = System.Drawing.Color.White;
            this.view_solid_btn.BorderColor = System.Drawing.Color.White;
            this.view_solid_btn.BorderRounded = true;
            this.view_solid_btn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.view_solid_btn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.view_solid_btn.CaptureFocus = true;
            this.view_solid_btn.EnableBeepByDown = false;
            this.view_solid_btn.EnableStay = false;
            this.view_solid_btn.GlyphImage = null;
            this.view_solid_btn.ImageChangeClick = true;
            this.view_solid_btn.ImageChecked = false;
            this.view_solid_btn.ImageFromTwoBitmap = false;
            this.view_solid_btn.ImageMiddle = false;
            this.view_solid_btn.ImageNextText = false;
            this.view_solid_btn.ImageTransparent = false;
            this.view_solid_btn.ImageZoomFit = false;
            this.view_solid_btn.Inactiv = false;
            this.view_solid_btn.InactivVisible = false;
            resources.ApplyResources(this.view_solid_btn, "view_solid_btn");
            this.view_solid_btn.Multiline = false;
            this.view_solid_btn.Name = "view_solid_btn";
            this.view_solid_btn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.view_solid_btn.VisibleFocus = true;
            this.view_solid_btn.Click += view_solid_btn_Click;
            // 
            // view_STL_btn
            // 
            this.view_STL_btn.BackColor = System.Drawing.Color.White;
            this.view_STL_btn.BorderColor = System.Drawing.Color.White;
            this.view_STL_btn.BorderRounded = true;
            this.view_STL_btn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.view_STL_btn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.view_STL_btn.CaptureFocus = true;
            this.view_STL_btn.EnableBeepByDown = false;
            this.view_STL_btn.EnableStay = false;
            this.view_STL_btn.GlyphImage = null;
            this.view_STL_btn.ImageChangeClick = true;
            this.view_STL_btn.ImageChecked = false;
            this.view_STL_btn.ImageFromTwoBitmap = false;
            this.view_STL_btn.ImageMiddle = false;
            this.view_STL_btn.ImageNextText = false;
            this.view_STL_btn.ImageTransparent = false;
            this.view_STL_btn.ImageZoomFit = false;
            this.view_STL_btn.Inactiv = false;
            this.view_STL_btn.InactivVisible = false;
            resources.ApplyResources(this.view_STL_btn, "view_STL_btn");
            this.view_STL_btn.Multiline = false;
            this.view_STL_btn.Name = "view_STL_btn";
            this.view_STL_btn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.view_STL_btn.VisibleFocus = true;
            this.view_STL_btn.Click += view_STL_btn_Click;
            // 
            // view_LineandSolid_btn
            // 
            this.view_LineandSolid_btn.BackColor = System.Drawing.Color.White;
            this.view_LineandSolid_btn.BorderColor = System.Drawing.Color.White;
            this.view_LineandSolid_btn.BorderRounded = true;
            this.view_LineandSolid_btn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.view_LineandSolid_btn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.view_LineandSolid_btn.CaptureFocus = true;
            this.view_LineandSolid_btn.EnableBeepByDown = false;
            this.view_LineandSolid_btn.EnableStay = false;
            this.view_LineandSolid_btn.GlyphImage = null;
            this.view_LineandSolid_btn.ImageChangeClick = true;
            this.view_LineandSolid_btn.ImageChecked = false;
            this.view_LineandSolid_btn.ImageFromTwoBitmap = false;
            this.view_LineandSolid_btn.ImageMiddle = false;
            this.view_LineandSolid_btn.ImageNextText = false;
            this.view_LineandSolid_btn.ImageTransparent = false;
            this.view_LineandSolid_btn.ImageZoomFit = false;
            this.view_LineandSolid_btn.Inactiv = false;
            this.view_LineandSolid_btn.InactivVisible = false;
            resources.ApplyResources(this.view_LineandSolid_btn, "view_LineandSolid_btn");
            this.view_LineandSolid_btn.Multiline = false;
            this.view_LineandSolid_btn.Name = "view_LineandSolid_btn";
            this.view_LineandSolid_btn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.view_LineandSolid_btn.VisibleFocus = true;
            this.view_LineandSolid_btn.Click += view_LineandSolid_btn_Click;
            // 
            // view_Line_btn
            // 
            this.view_Line_btn.BackColor = System.Drawing.Color.White;
            this.view_Line_btn.BorderColor = System.Drawing.Color.White;
            this.view_Line_btn.BorderRounded = true;
            this.view_Line_btn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.view_Line_btn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.view_Line_btn.CaptureFocus = true;
            this.view_Line_btn.EnableBeepByDown = false;
            this.view_Line_btn.EnableStay = false;
            this.view_Line_btn.GlyphImage = null;
            this.view_Line_btn.ImageChangeClick = true;
            this.view_Line_btn.ImageChecked = false;
            this.view_Line_btn.ImageFromTwoBitmap = false;
            this.view_Line_btn.ImageMiddle = false;
            this.view_Line_btn.ImageNextText = false;
            this.view_Line_btn.ImageTransparent = false;
            this.view_Line_btn.ImageZoomFit = false;
            this.view_Line_btn.Inactiv = false;
            this.view_Line_btn.InactivVisible = false;
            resources.ApplyResources(this.view_Line_btn, "view_Line_btn");
            this.view_Line_btn.Multiline = false;
            this.view_Line_btn.Name = "view_Line_btn";
            this.view_Line_btn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.view_Line_btn.VisibleFocus = true;
            this.view_Line_btn.Click += view_Line_btn_Click;
            // 
            // McresolutionPanel
            // 
            this.McresolutionPanel.BackColor = Color.FromArgb(249, 249, 249);
            this.McresolutionPanel.BorderColor = SystemColors.GrayText;
            this.McresolutionPanel.BorderStyle = VELRETORPanel.tBorderStyle.None;
            this.McresolutionPanel.Controls.Add(this.resolutionpanel1);
            this.McresolutionPanel.Controls.Add(this.Advancedsteup);
            resources.ApplyResources(this.McresolutionPanel, "McresolutionPanel");
            this.McresolutionPanel.Name = "McresolutionPanel";
             // 
             // resolutionpanel1
             // 
            this.resolutionpanel1.Controls.Add(this.advancedsetupbtn);
            this.resolutionpanel1.Controls.Add(this.highResbtn);
            this.resolutionpanel1.Controls.Add(this.resolutionlabel);
            this.resolutionpanel1.Controls.Add(this.MediumResbtn);
            this.resolutionpanel1.Controls.Add(this.LowResbtn);
            resources.ApplyResources(this.resolutionpanel1, "resolutionpanel1");
            this.resolutionpanel1.Name = "resolutionpanel1";
            // 
            // advancedsetupbtn
            // 
            this.advancedsetupbtn.BorderColor = SystemColors.GrayText;
            this.advancedsetupbtn.BorderRounded = true;
            this.advancedsetupbtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.advancedsetupbtn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.advancedsetupbtn.CaptureFocus = true;
            this.advancedsetupbtn.EnableBeepByDown = false;
            this.advancedsetupbtn.EnableStay = false;
            this.advancedsetupbtn.GlyphImage = null;
            this.advancedsetupbtn.ImageChangeClick = true;
            this.advancedsetupbtn.ImageChecked = false;
            this.advancedsetupbtn.ImageFromTwoBitmap = false;
            this.advancedsetupbtn.ImageMiddle = false;
            this.advancedsetupbtn.ImageNextText = false;
            this.advancedsetupbtn.ImageTransparent = false;
            this.advancedsetupbtn.ImageZoomFit = false;
            this.advancedsetupbtn.Inactiv = false;
            this.advancedsetupbtn.InactivVisible = false;
            resources.ApplyResources(this.advancedsetupbtn, "advancedsetupbtn");
            this.advancedsetupbtn.Multiline = false;
            this.advancedsetupbtn.Name = "advancedsetupbtn";
            this.advancedsetupbtn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.advancedsetupbtn.UseWaitCursor = true;
            this.advancedsetupbtn.VisibleFocus = true;
            this.advancedsetupbtn.Click += advancedsetupbtn_Click;
            // 
            // highResbtn
            // 
            this.highResbtn.BorderColor = SystemColors.GrayText;
            this.highResbtn.BorderRounded = true;
            this.highResbtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.highResbtn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.highResbtn.CaptureFocus = true;
            this.highResbtn.EnableBeepByDown = false;
            this.highResbtn.EnableStay = false;
            this.highResbtn.GlyphImage = ((System.Drawing.Image)(resources.GetObject("highResbtn.GlyphImage")));
            this.highResbtn.ImageChangeClick = true;
            this.highResbtn.ImageChecked = false;
            this.highResbtn.ImageFromTwoBitmap = false;
            this.highResbtn.ImageMiddle = false;
            this.highResbtn.ImageNextText = false;
            this.highResbtn.ImageTransparent = false;
            this.highResbtn.ImageZoomFit = false;
            this.highResbtn.Inactiv = false;
            this.highResbtn.InactivVisible = false;
            resources.ApplyResources(this.highResbtn, "highResbtn");
            this.highResbtn.Multiline = false;
            this.highResbtn.Name = "highResbtn";
            this.highResbtn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.highResbtn.UseWaitCursor = true;
            this.highResbtn.VisibleFocus = true;
            this.highResbtn.Click += highResbtn_Click;
            // 
            // resolutionlabel
            // 
            resources.ApplyResources(this.resolutionlabel, "resolutionlabel");
            this.resolutionlabel.Name = "resolutionlabel";
            this.resolutionlabel.Click += new System.EventHandler(this.label3_Click);
            // 
            // MediumResbtn
            // 
            this.MediumResbtn.BorderColor = SystemColors.GrayText;
            this.MediumResbtn.BorderRounded = true;
            this.MediumResbtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.MediumResbtn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.MediumResbtn.CaptureFocus = true;
            this.MediumResbtn.EnableBeepByDown = false;
            this.MediumResbtn.EnableStay = false;
            this.MediumResbtn.GlyphImage = ((System.Drawing.Image)(resources.GetObject("MediumResbtn.GlyphImage")));
            this.MediumResbtn.ImageChangeClick = true;
            this.MediumResbtn.ImageChecked = false;
            this.MediumResbtn.ImageFromTwoBitmap = false;
            this.MediumResbtn.ImageMiddle = false;
            this.MediumResbtn.ImageNextText = false;
            this.MediumResbtn.ImageTransparent = false;
            this.MediumResbtn.ImageZoomFit = false;
            this.MediumResbtn.Inactiv = false;
            this.MediumResbtn.InactivVisible = false;
            resources.ApplyResources(this.MediumResbtn, "MediumResbtn");
            this.MediumResbtn.Multiline = false;
            this.MediumResbtn.Name = "MediumResbtn";
            this.MediumResbtn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.MediumResbtn.UseWaitCursor = true;
            this.MediumResbtn.VisibleFocus = true;
            this.MediumResbtn.Click += MediumResbtn_Click;
            // 
            // LowResbtn
            // 
            this.LowResbtn.BorderColor = SystemColors.GrayText;
            this.LowResbtn.BorderRounded = true;
            this.LowResbtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.LowResbtn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.LowResbtn.CaptureFocus = true;
            this.LowResbtn.EnableBeepByDown = false;
            this.LowResbtn.EnableStay = false;
            resources.ApplyResources(this.LowResbtn, "LowResbtn");
            this.LowResbtn.GlyphImage = ((System.Drawing.Image)(resources.GetObject("LowResbtn.GlyphImage")));
            this.LowResbtn.ImageChangeClick = true;
            this.LowResbtn.ImageChecked = false;
            this.LowResbtn.ImageFromTwoBitmap = false;
            this.LowResbtn.ImageMiddle = false;
            this.LowResbtn.ImageNextText = false;
            this.LowResbtn.ImageTransparent = false;
            this.LowResbtn.ImageZoomFit = false;
            this.LowResbtn.Inactiv = false;
            this.LowResbtn.InactivVisible = false;
            this.LowResbtn.Multiline = false;
            this.LowResbtn.Name = "LowResbtn";
            this.LowResbtn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.LowResbtn.UseWaitCursor = true;
            this.LowResbtn.VisibleFocus = true;
            this.LowResbtn.Click += LowResbtn_Click;
            // 
            // Advancedsteup
            // 
            this.Advancedsteup.BorderColor = SystemColors.GrayText;
            this.Advancedsteup.BorderStyle = VELRETORPanel.tBorderStyle.None;
            this.Advancedsteup.Controls.Add(this.Zoom_Slide_btn);
            this.Advancedsteup.Controls.Add(this.Auto_onOff_DisEdge_setup);
            this.Advancedsteup.Controls.Add(this.Ena_adv_Disedge_setup);
            this.Advancedsteup.Controls.Add(this.Transparency_label);
            this.Advancedsteup.Controls.Add(this.Transparencyimgc);
            this.Advancedsteup.Controls.Add(this.Transparency_colorSlider);
            this.Advancedsteup.Controls.Add(this.PathLineWtrackbar);
            this.Advancedsteup.Controls.Add(this.MCQuality);
            this.Advancedsteup.Controls.Add(this.MinMoveBar);
            this.Advancedsteup.Controls.Add(this.label2);
            this.Advancedsteup.Controls.Add(this.MCTresholdangleTbar);
            this.Advancedsteup.Controls.Add(this.label1);
            this.Advancedsteup.Controls.Add(this.velretorButtonDefsetup);
            this.Advancedsteup.Controls.Add(this.reshighlabel);
            this.Advancedsteup.Controls.Add(this.Patclinew);
            this.Advancedsteup.Controls.Add(this.velretorButtonTimeena);
            this.Advancedsteup.Controls.Add(this.MCresolutionLabel);
            this.Advancedsteup.Controls.Add(this.MinMoveLabel);
            this.Advancedsteup.Controls.Add(this.setup);
            this.Advancedsteup.Controls.Add(this.Minimalmovement);
            this.Advancedsteup.Controls.Add(this.Featuredetectionthreshold);
            this.Advancedsteup.Controls.Add(this.MCTrasholdangleLabel);
            resources.ApplyResources(this.Advancedsteup, "Advancedsteup");
            this.Advancedsteup.Name = "Advancedsteup";
            // 
            // Zoom_Slide_btn
            // 
            this.Zoom_Slide_btn.BackColor = System.Drawing.Color.White;
            this.Zoom_Slide_btn.BorderColor = System.Drawing.Color.White;
            this.Zoom_Slide_btn.BorderRounded = true;
            this.Zoom_Slide_btn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.Zoom_Slide_btn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.Zoom_Slide_btn.CaptureFocus = true;
            this.Zoom_Slide_btn.EnableBeepByDown = false;
            this.Zoom_Slide_btn.EnableStay = false;
            this.Zoom_Slide_btn.GlyphImage = ((System.Drawing.Image)(resources.GetObject("Zoom_Slide_btn.GlyphImage")));
            this.Zoom_Slide_btn.ImageChangeClick = true;
            this.Zoom_Slide_btn.ImageChecked = false;
            this.Zoom_Slide_btn.ImageFromTwoBitmap = false;
            this.Zoom_Slide_btn.ImageMiddle = false;
            this.Zoom_Slide_btn.ImageNextText = false;
            this.Zoom_Slide_btn.ImageTransparent = false;
            this.Zoom_Slide_btn.ImageZoomFit = false;
            this.Zoom_Slide_btn.Inactiv = false;
            this.Zoom_Slide_btn.InactivVisible = false;
            resources.ApplyResources(this.Zoom_Slide_btn, "Zoom_Slide_btn");
            this.Zoom_Slide_btn.Multiline = false;
            this.Zoom_Slide_btn.Name = "Zoom_Slide_btn";
            this.Zoom_Slide_btn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.Zoom_Slide_btn.VisibleFocus = true;
            this.Zoom_Slide_btn.Click += Zoom_Slide_btn_Click;
            // 
            // Auto_onOff_DisEdge_setup
            // 
            this.Auto_onOff_DisEdge_setup.BackColor = Color.FromArgb(249, 249, 249);
            this.Auto_onOff_DisEdge_setup.BorderColor = System.Drawing.Color.Gainsboro;
            this.Auto_onOff_DisEdge_setup.BorderStyle = VELRETORPanel.tBorderStyle.None;
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.btndisable_Rot_mov_switch);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.NumberLoseCoordEnable_TextBox);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.NumberLoseCoordDisble_TextBox);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.DelayEnabla_disedge_Enable_TextBox);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.close_Section_Setup_btn);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.imageControl2);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.imageControl1);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.lose_coord_disedge_off);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.NumberLoseCoordDisble_cSlider);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.label7);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.label8);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.DelayEnabla_disedge_Enable_cSlider);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.label5);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.label6);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.NumberLoseCoordEnable_cSlider);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.label3);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.disedgefacebtn);
            this.Auto_onOff_DisEdge_setup.Controls.Add(this.label4);
            resources.ApplyResources(this.Auto_onOff_DisEdge_setup, "Auto_onOff_DisEdge_setup");
            this.Auto_onOff_DisEdge_setup.Name = "Auto_onOff_DisEdge_setup";
            // 
            // btndisable_Rot_mov_switch
            // 
            this.btndisable_Rot_mov_switch.BackColor = System.Drawing.Color.White;
            this.btndisable_Rot_mov_switch.BorderColor = System.Drawing.Color.White;
            this.btndisable_Rot_mov_switch.BorderRounded = true;
            this.btndisable_Rot_mov_switch.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.btndisable_Rot_mov_switch.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.btndisable_Rot_mov_switch.CaptureFocus = true;
            this.btndisable_Rot_mov_switch.EnableBeepByDown = false;
            this.btndisable_Rot_mov_switch.EnableStay = false;
            this.btndisable_Rot_mov_switch.GlyphImage = PelnoZo.ResourceBitmap.mouse_move_rot_dis;
            this.btndisable_Rot_mov_switch.ImageChangeClick = true;
            this.btndisable_Rot_mov_switch.ImageChecked = false;
            this.btndisable_Rot_mov_switch.ImageFromTwoBitmap = false;
            this.btndisable_Rot_mov_switch.ImageMiddle = false;
            this.btndisable_Rot_mov_switch.ImageNextText = false;
            this.btndisable_Rot_mov_switch.ImageTransparent = false;
            this.btndisable_Rot_mov_switch.ImageZoomFit = false;
            this.btndisable_Rot_mov_switch.Inactiv = false;
            this.btndisable_Rot_mov_switch.InactivVisible = false;
            resources.ApplyResources(this.btndisable_Rot_mov_switch, "btndisable_Rot_mov_switch");
            this.btndisable_Rot_mov_switch.Multiline = false;
            this.btndisable_Rot_mov_switch.Name = "btndisable_Rot_mov_switch";
            this.btndisable_Rot_mov_switch.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.btndisable_Rot_mov_switch.VisibleFocus = true;
            this.btndisable_Rot_mov_switch.Click += btndisable_Rot_mov_switch_Click;
            // 
            // NumberLoseCoordEnable_TextBox
            // 
            this.NumberLoseCoordEnable_TextBox.BackColor = Color.FromArgb(249, 249, 249);
            resources.ApplyResources(this.NumberLoseCoordEnable_TextBox, "NumberLoseCoordEnable_TextBox");
            this.NumberLoseCoordEnable_TextBox.Name = "NumberLoseCoordEnable_TextBox";
            // 
            // NumberLoseCoordDisble_TextBox
            // 
            this.NumberLoseCoordDisble_TextBox.BackColor = Color.FromArgb(249, 249, 249);
            resources.ApplyResources(this.NumberLoseCoordDisble_TextBox, "NumberLoseCoordDisble_TextBox");
            this.NumberLoseCoordDisble_TextBox.Name = "NumberLoseCoordDisble_TextBox";
            // 
            // DelayEnabla_disedge_Enable_TextBox
            // 
            this.DelayEnabla_disedge_Enable_TextBox.BackColor = Color.FromArgb(249, 249, 249);
            resources.ApplyResources(this.DelayEnabla_disedge_Enable_TextBox, "DelayEnabla_disedge_Enable_TextBox");
            this.DelayEnabla_disedge_Enable_TextBox.Name = "DelayEnabla_disedge_Enable_TextBox";
            // 
            // close_Section_Setup_btn
            // 
            this.close_Section_Setup_btn.BackColor = System.Drawing.Color.WhiteSmoke;
            this.close_Section_Setup_btn.BorderColor = System.Drawing.Color.White;
            this.close_Section_Setup_btn.BorderRounded = true;
            this.close_Section_Setup_btn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.close_Section_Setup_btn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.close_Section_Setup_btn.CaptureFocus = true;
            this.close_Section_Setup_btn.EnableBeepByDown = false;
            this.close_Section_Setup_btn.EnableStay = false;
            this.close_Section_Setup_btn.ForeColor = System.Drawing.Color.Gray;
            this.close_Section_Setup_btn.GlyphImage = null;
            this.close_Section_Setup_btn.ImageChangeClick = true;
            this.close_Section_Setup_btn.ImageChecked = false;
            this.close_Section_Setup_btn.ImageFromTwoBitmap = false;
            this.close_Section_Setup_btn.ImageMiddle = false;
            this.close_Section_Setup_btn.ImageNextText = false;
            this.close_Section_Setup_btn.ImageTransparent = false;
            this.close_Section_Setup_btn.ImageZoomFit = false;
            this.close_Section_Setup_btn.Inactiv = false;
            this.close_Section_Setup_btn.InactivVisible = false;
            resources.ApplyResources(this.close_Section_Setup_btn, "close_Section_Setup_btn");
            this.close_Section_Setup_btn.Multiline = false;
            this.close_Section_Setup_btn.Name = "close_Section_Setup_btn";
            this.close_Section_Setup_btn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.close_Section_Setup_btn.VisibleFocus = true;
            this.close_Section_Setup_btn.Click += close_Section_Setup_btn_Click;
            // 
            // imageControl2
            // 
            this.imageControl2.BackColorFromGlyph = false;
            resources.ApplyResources(this.imageControl2, "imageControl2");
            this.imageControl2.GlyphImage = null;
            this.imageControl2.GlyphImageSec = null;
            this.imageControl2.GlyphTransparent = false;
            this.imageControl2.ImageFirstPart = false;
            this.imageControl2.ImageFromTwoBitmap = false;
            this.imageControl2.Name = "imageControl2";
            this.imageControl2.TextAlignVert = TextAlignH.Middle;
            this.imageControl2.Click += imageControl2_Click;
            // 
            // imageControl1
            // 
            this.imageControl1.BackColorFromGlyph = false;
            resources.ApplyResources(this.imageControl1, "imageControl1");
            this.imageControl1.GlyphImage = null;
            this.imageControl1.GlyphImageSec = null;
            this.imageControl1.GlyphTransparent = false;
            this.imageControl1.ImageFirstPart = false;
            this.imageControl1.ImageFromTwoBitmap = false;
            this.imageControl1.Name = "imageControl1";
            this.imageControl1.TextAlignVert = TextAlignH.Middle;
            // 
            // lose_coord_disedge_off
            // 
            this.lose_coord_disedge_off.BackColorFromGlyph = false;
            resources.ApplyResources(this.lose_coord_disedge_off, "lose_coord_disedge_off");
            this.lose_coord_disedge_off.GlyphImage = null;
            this.lose_coord_disedge_off.GlyphImageSec = null;
            this.lose_coord_disedge_off.GlyphTransparent = false;
            this.lose_coord_disedge_off.ImageFirstPart = false;
            this.lose_coord_disedge_off.ImageFromTwoBitmap = false;
            this.lose_coord_disedge_off.Name = "lose_coord_disedge_off";
            this.lose_coord_disedge_off.TextAlignVert = TextAlignH.Middle;
            this.lose_coord_disedge_off.Click += imageControl1_Click;
            // 
            // NumberLoseCoordDisble_cSlider
            // 
            this.NumberLoseCoordDisble_cSlider.BackColor = Color.FromArgb(249, 249, 249);
            this.NumberLoseCoordDisble_cSlider.BarPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(94)), ((System.Byte)(110)));
            this.NumberLoseCoordDisble_cSlider.BarPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(55)), ((System.Byte)(60)), ((System.Byte)(74)));
            this.NumberLoseCoordDisble_cSlider.BorderRoundRectSize = new System.Drawing.Size(20, 20);
            this.NumberLoseCoordDisble_cSlider.DrawSemitransparentThumb = false;
            this.NumberLoseCoordDisble_cSlider.ElapsedInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(201)), ((System.Byte)(201)));
            this.NumberLoseCoordDisble_cSlider.ElapsedPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.NumberLoseCoordDisble_cSlider.ElapsedPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            resources.ApplyResources(this.NumberLoseCoordDisble_cSlider, "NumberLoseCoordDisble_cSlider");
            this.NumberLoseCoordDisble_cSlider.ForeColor = System.Drawing.Color.White;
            this.NumberLoseCoordDisble_cSlider.LargeChange = new System.Decimal(new Int32[] {
																		5,
																		0,
																		0,
																		0});
            this.NumberLoseCoordDisble_cSlider.Maximum = new System.Decimal(new Int32[] {
																	5000,
																	0,
																	0,
																	0});
            this.NumberLoseCoordDisble_cSlider.Minimum = new System.Decimal(new Int32[] {
																	1,
																	0,
																	0,
																	0});
            this.NumberLoseCoordDisble_cSlider.Name = "NumberLoseCoordDisble_cSlider";
            this.NumberLoseCoordDisble_cSlider.ScaleDivisions = new System.Decimal(new int[] {
																		 10,
																		 0,
																		 0,
																		 0});
            this.NumberLoseCoordDisble_cSlider.ScaleSubDivisions = new System.Decimal(new int[] {
																			5,
																			0,
																			0,
																			0});
            this.NumberLoseCoordDisble_cSlider.ShowDivisionsText = true;
            this.NumberLoseCoordDisble_cSlider.ShowSmallScale = false;
            this.NumberLoseCoordDisble_cSlider.SmallChange = new System.Decimal(new Int32[] {
																				1,
																				0,
																				0,
																				0});
            this.NumberLoseCoordDisble_cSlider.ThumbInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.NumberLoseCoordDisble_cSlider.ThumbOuterColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.NumberLoseCoordDisble_cSlider.ThumbPenColor = Color.FromArgb(240, 240, 240);
            this.NumberLoseCoordDisble_cSlider.ThumbRoundRectSize = new System.Drawing.Size(30, 30);
            this.NumberLoseCoordDisble_cSlider.ThumbSize = new System.Drawing.Size(40, 40);
            this.NumberLoseCoordDisble_cSlider.TickAdd = ((float)(0));
            this.NumberLoseCoordDisble_cSlider.TickColor = System.Drawing.Color.Silver;
            this.NumberLoseCoordDisble_cSlider.TickDivide = ((float)(0));
            this.NumberLoseCoordDisble_cSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.NumberLoseCoordDisble_cSlider.Value = new System.Decimal(new Int32[] {
																64,
																0,
																0,
																0});
            this.NumberLoseCoordDisble_cSlider.ValueChanged += NumberLoseCoordDisble_cSlider_ValueChanged;
            // 
            // label7
            // 
            this.label7.BackColor = Color.FromArgb(249, 249, 249);
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            this.label8.BackColor = Color.FromArgb(249, 249, 249);
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // DelayEnabla_disedge_Enable_cSlider
            // 
            this.DelayEnabla_disedge_Enable_cSlider.BackColor = Color.FromArgb(249, 249, 249);
            this.DelayEnabla_disedge_Enable_cSlider.BarPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(94)), ((System.Byte)(110)));
            this.DelayEnabla_disedge_Enable_cSlider.BarPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(55)), ((System.Byte)(60)), ((System.Byte)(74)));
            this.DelayEnabla_disedge_Enable_cSlider.BorderRoundRectSize = new System.Drawing.Size(20, 20);
            this.DelayEnabla_disedge_Enable_cSlider.DrawSemitransparentThumb = false;
            this.DelayEnabla_disedge_Enable_cSlider.ElapsedInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(201)), ((System.Byte)(201)));
            this.DelayEnabla_disedge_Enable_cSlider.ElapsedPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.DelayEnabla_disedge_Enable_cSlider.ElapsedPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            resources.ApplyResources(this.DelayEnabla_disedge_Enable_cSlider, "DelayEnabla_disedge_Enable_cSlider");
            this.DelayEnabla_disedge_Enable_cSlider.ForeColor = System.Drawing.Color.White;
            this.DelayEnabla_disedge_Enable_cSlider.LargeChange = new System.Decimal(new Int32[] {
																		5,
																		0,
																		0,
																		0});
            this.DelayEnabla_disedge_Enable_cSlider.Maximum = new System.Decimal(new Int32[] {
																	  4000,
																	  0,
																	  0,
																	  0});
            this.DelayEnabla_disedge_Enable_cSlider.Minimum = new System.Decimal(new Int32[] {
																	  10,
																	  0,
																	  0,
																	  0});
            this.DelayEnabla_disedge_Enable_cSlider.Name = "DelayEnabla_disedge_Enable_cSlider";
            this.DelayEnabla_disedge_Enable_cSlider.ScaleDivisions = new System.Decimal(new int[] {
																		 10,
																		 0,
																		 0,
																		 0});
            this.DelayEnabla_disedge_Enable_cSlider.ScaleSubDivisions = new System.Decimal(new int[] {
																			5,
																			0,
																			0,
																			0});
            this.DelayEnabla_disedge_Enable_cSlider.ShowDivisionsText = true;
            this.DelayEnabla_disedge_Enable_cSlider.ShowSmallScale = false;
            this.DelayEnabla_disedge_Enable_cSlider.SmallChange = new System.Decimal(new Int32[] {
																				1,
																				0,
																				0,
																				0});
            this.DelayEnabla_disedge_Enable_cSlider.ThumbInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.DelayEnabla_disedge_Enable_cSlider.ThumbOuterColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.DelayEnabla_disedge_Enable_cSlider.ThumbPenColor = Color.FromArgb(240, 240, 240);
            this.DelayEnabla_disedge_Enable_cSlider.ThumbRoundRectSize = new System.Drawing.Size(30, 30);
            this.DelayEnabla_disedge_Enable_cSlider.ThumbSize = new System.Drawing.Size(40, 40);
            this.DelayEnabla_disedge_Enable_cSlider.TickAdd = ((float)(0));
            this.DelayEnabla_disedge_Enable_cSlider.TickColor = System.Drawing.Color.Silver;
            this.DelayEnabla_disedge_Enable_cSlider.TickDivide = ((float)(0));
            this.DelayEnabla_disedge_Enable_cSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.DelayEnabla_disedge_Enable_cSlider.Value = new System.Decimal(new Int32[] {
																100,
																0,
																0,
																0});
            this.DelayEnabla_disedge_Enable_cSlider.ValueChanged += DelayEnabla_disedge_Enable_cSlider_ValueChanged;
            this.DelayEnabla_disedge_Enable_cSlider.Scroll += new System.Windows.Forms.ScrollEventHandler(this.DelayEnabla_disedge_Enable_cSlider_Scroll);
            // 
            // label5
            // 
            this.label5.BackColor = Color.FromArgb(249, 249, 249);
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            this.label6.BackColor = Color.FromArgb(249, 249, 249);
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // NumberLoseCoordEnable_cSlider
            // 
            this.NumberLoseCoordEnable_cSlider.AllowDrop = true;
            this.NumberLoseCoordEnable_cSlider.BackColor = Color.FromArgb(249, 249, 249);
            this.NumberLoseCoordEnable_cSlider.BarPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(94)), ((System.Byte)(110)));
            this.NumberLoseCoordEnable_cSlider.BarPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(55)), ((System.Byte)(60)), ((System.Byte)(74)));
            this.NumberLoseCoordEnable_cSlider.BorderRoundRectSize = new System.Drawing.Size(20, 20);
            this.NumberLoseCoordEnable_cSlider.DrawSemitransparentThumb = false;
            this.NumberLoseCoordEnable_cSlider.ElapsedInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(201)), ((System.Byte)(201)));
            this.NumberLoseCoordEnable_cSlider.ElapsedPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.NumberLoseCoordEnable_cSlider.ElapsedPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            resources.ApplyResources(this.NumberLoseCoordEnable_cSlider, "NumberLoseCoordEnable_cSlider");
            this.NumberLoseCoordEnable_cSlider.ForeColor = System.Drawing.Color.White;
            this.NumberLoseCoordEnable_cSlider.LargeChange = new System.Decimal(new Int32[] {
																		5,
																		0,
																		0,
																		0});
            this.NumberLoseCoordEnable_cSlider.Maximum = new System.Decimal(new Int32[] {
																	1000,
																	0,
																	0,
																	0});
            this.NumberLoseCoordEnable_cSlider.Minimum = new System.Decimal(new Int32[] {
																	0,
																	0,
																	0,
																	0});
            this.NumberLoseCoordEnable_cSlider.Name = "NumberLoseCoordEnable_cSlider";
            this.NumberLoseCoordEnable_cSlider.ScaleDivisions = new System.Decimal(new int[] {
																		 10,
																		 0,
																		 0,
																		 0});
            this.NumberLoseCoordEnable_cSlider.ScaleSubDivisions = new System.Decimal(new int[] {
																			5,
																			0,
																			0,
																			0});
            this.NumberLoseCoordEnable_cSlider.ShowDivisionsText = true;
            this.NumberLoseCoordEnable_cSlider.ShowSmallScale = false;
            this.NumberLoseCoordEnable_cSlider.SmallChange = new System.Decimal(new Int32[] {
																				1,
																				0,
																				0,
																				0});
            this.NumberLoseCoordEnable_cSlider.ThumbInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.NumberLoseCoordEnable_cSlider.ThumbOuterColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.NumberLoseCoordEnable_cSlider.ThumbPenColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(240)), ((System.Byte)(240)));
            this.NumberLoseCoordEnable_cSlider.ThumbRoundRectSize = new System.Drawing.Size(30, 30);
            this.NumberLoseCoordEnable_cSlider.ThumbSize = new System.Drawing.Size(40, 40);
            this.NumberLoseCoordEnable_cSlider.TickAdd = ((float)(0));
            this.NumberLoseCoordEnable_cSlider.TickColor = System.Drawing.Color.Silver;
            this.NumberLoseCoordEnable_cSlider.TickDivide = ((float)(0));
            this.NumberLoseCoordEnable_cSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.NumberLoseCoordEnable_cSlider.Value = new System.Decimal(new Int32[] {
																64,
																0,
																0,
																0});
            this.NumberLoseCoordEnable_cSlider.ValueChanged += NumberLoseCoordEnable_cSlider_ValueChanged;
            this.NumberLoseCoordEnable_cSlider.Scroll += new System.Windows.Forms.ScrollEventHandler(this.NumberLoseCoordEnable_cSlider_Scroll);
            // 
            // label3
            // 
            this.label3.BackColor = Color.FromArgb(249, 249, 249);
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.Click += new System.EventHandler(this.label3_Click_1);
            // 
            // disedgefacebtn
            // 
            this.disedgefacebtn.BackColor = System.Drawing.Color.WhiteSmoke;
            this.disedgefacebtn.BorderColor = System.Drawing.Color.White;
            this.disedgefacebtn.BorderRounded = true;
            this.disedgefacebtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.disedgefacebtn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.disedgefacebtn.CaptureFocus = true;
            this.disedgefacebtn.EnableBeepByDown = false;
            this.disedgefacebtn.EnableStay = false;
            this.disedgefacebtn.ForeColor = System.Drawing.Color.Gray;
            this.disedgefacebtn.GlyphImage = null;
            this.disedgefacebtn.ImageChangeClick = true;
            this.disedgefacebtn.ImageChecked = false;
            this.disedgefacebtn.ImageFromTwoBitmap = false;
            this.disedgefacebtn.ImageMiddle = false;
            this.disedgefacebtn.ImageNextText = false;
            this.disedgefacebtn.ImageTransparent = false;
            this.disedgefacebtn.ImageZoomFit = false;
            this.disedgefacebtn.Inactiv = false;
            this.disedgefacebtn.InactivVisible = false;
            resources.ApplyResources(this.disedgefacebtn, "disedgefacebtn");
            this.disedgefacebtn.Multiline = false;
            this.disedgefacebtn.Name = "disedgefacebtn";
            this.disedgefacebtn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.disedgefacebtn.VisibleFocus = true;
            this.disedgefacebtn.Click += disedgefacebtn_Click;
            // 
            // label4
            // 
            this.label4.BackColor = Color.FromArgb(249, 249, 249);
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // Ena_adv_Disedge_setup
            // 
            this.Ena_adv_Disedge_setup.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Ena_adv_Disedge_setup.BorderColor = System.Drawing.Color.White;
            this.Ena_adv_Disedge_setup.BorderRounded = true;
            this.Ena_adv_Disedge_setup.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.Ena_adv_Disedge_setup.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.Ena_adv_Disedge_setup.CaptureFocus = true;
            this.Ena_adv_Disedge_setup.EnableBeepByDown = false;
            this.Ena_adv_Disedge_setup.EnableStay = false;
            this.Ena_adv_Disedge_setup.ForeColor = System.Drawing.Color.Gray;
            this.Ena_adv_Disedge_setup.GlyphImage = null;
            this.Ena_adv_Disedge_setup.ImageChangeClick = true;
            this.Ena_adv_Disedge_setup.ImageChecked = false;
            this.Ena_adv_Disedge_setup.ImageFromTwoBitmap = false;
            this.Ena_adv_Disedge_setup.ImageMiddle = false;
            this.Ena_adv_Disedge_setup.ImageNextText = false;
            this.Ena_adv_Disedge_setup.ImageTransparent = false;
            this.Ena_adv_Disedge_setup.ImageZoomFit = false;
            this.Ena_adv_Disedge_setup.Inactiv = false;
            this.Ena_adv_Disedge_setup.InactivVisible = false;
            resources.ApplyResources(this.Ena_adv_Disedge_setup, "Ena_adv_Disedge_setup");
            this.Ena_adv_Disedge_setup.Multiline = false;
            this.Ena_adv_Disedge_setup.Name = "Ena_adv_Disedge_setup";
            this.Ena_adv_Disedge_setup.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.Ena_adv_Disedge_setup.VisibleFocus = true;
            this.Ena_adv_Disedge_setup.Click += Ena_adv_Disedge_setup_Click;
            // 
            // Transparency_label
            // 
            resources.ApplyResources(this.Transparency_label, "Transparency_label");
            this.Transparency_label.ForeColor = System.Drawing.Color.Gray;
            this.Transparency_label.Name = "Transparency_label";
            // 
            // Transparencyimgc
            // 
            this.Transparencyimgc.BackColorFromGlyph = false;
            resources.ApplyResources(this.Transparencyimgc, "Transparencyimgc");
            this.Transparencyimgc.GlyphImage = null;
            this.Transparencyimgc.GlyphImageSec = null;
            this.Transparencyimgc.GlyphTransparent = false;
            this.Transparencyimgc.ImageFirstPart = false;
            this.Transparencyimgc.ImageFromTwoBitmap = false;
            this.Transparencyimgc.Name = "Transparencyimgc";
            this.Transparencyimgc.TextAlignVert = TextAlignH.Middle;
            // 
            // Transparency_colorSlider
            // 
            this.Transparency_colorSlider.BackColor = Color.FromArgb(249, 249, 249);
            this.Transparency_colorSlider.BarPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(94)), ((System.Byte)(110)));
            this.Transparency_colorSlider.BarPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(55)), ((System.Byte)(60)), ((System.Byte)(74)));
            this.Transparency_colorSlider.BorderRoundRectSize = new System.Drawing.Size(20, 20);
            this.Transparency_colorSlider.DrawSemitransparentThumb = false;
            this.Transparency_colorSlider.ElapsedInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(201)), ((System.Byte)(201)));
            this.Transparency_colorSlider.ElapsedPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.Transparency_colorSlider.ElapsedPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            resources.ApplyResources(this.Transparency_colorSlider, "Transparency_colorSlider");
            this.Transparency_colorSlider.ForeColor = System.Drawing.Color.White;
            this.Transparency_colorSlider.LargeChange = new System.Decimal(new Int32[] {
																		7,
																		0,
																		0,
																		0});
            this.Transparency_colorSlider.Maximum = new System.Decimal(new Int32[] {
																		 10,
																		 0,
																		 0,
																		 0});
            this.Transparency_colorSlider.Minimum = new System.Decimal(new Int32[] {
																		 1,
																		 0,
																		 0,
																		 0});
            this.Transparency_colorSlider.Name = "Transparency_colorSlider";
            this.Transparency_colorSlider.ScaleDivisions = new System.Decimal(new int[] {
																		 10,
																		 0,
																		 0,
																		 0});
            this.Transparency_colorSlider.ScaleSubDivisions = new System.Decimal(new int[] {
																			5,
																			0,
																			0,
																			0});
            this.Transparency_colorSlider.ShowDivisionsText = true;
            this.Transparency_colorSlider.ShowSmallScale = false;
            this.Transparency_colorSlider.SmallChange = new System.Decimal(new Int32[] {
																				1,
																				0,
																				0,
																				0});
            this.Transparency_colorSlider.ThumbInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.Transparency_colorSlider.ThumbOuterColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.Transparency_colorSlider.ThumbPenColor = Color.FromArgb(240, 240, 240);
            this.Transparency_colorSlider.ThumbRoundRectSize = new System.Drawing.Size(30, 30);
            this.Transparency_colorSlider.ThumbSize = new System.Drawing.Size(40, 40);
            this.Transparency_colorSlider.TickAdd = ((float)(0));
            this.Transparency_colorSlider.TickColor = System.Drawing.Color.White;
            this.Transparency_colorSlider.TickDivide = ((float)(0));
            this.Transparency_colorSlider.Value = new System.Decimal(new Int32[] {
																		 7,
																		 0,
																		 0,
																		 0});
            this.Transparency_colorSlider.ValueChanged += Transparency_colorSlider_ValueChanged;
            // 
            // PathLineWtrackbar
            // 
            this.PathLineWtrackbar.BackColor = Color.FromArgb(249, 249, 249);
            this.PathLineWtrackbar.BarPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(94)), ((System.Byte)(110)));
            this.PathLineWtrackbar.BarPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(55)), ((System.Byte)(60)), ((System.Byte)(74)));
            this.PathLineWtrackbar.BorderRoundRectSize = new System.Drawing.Size(20, 20);
            this.PathLineWtrackbar.DrawSemitransparentThumb = false;
            this.PathLineWtrackbar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(201)), ((System.Byte)(201)));
            this.PathLineWtrackbar.ElapsedPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.PathLineWtrackbar.ElapsedPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            resources.ApplyResources(this.PathLineWtrackbar, "PathLineWtrackbar");
            this.PathLineWtrackbar.ForeColor = System.Drawing.Color.White;
            this.PathLineWtrackbar.LargeChange = new System.Decimal(new Int32[] {
																	  5,
																	  0,
																	  0,
																	  0});
            this.PathLineWtrackbar.Maximum = new System.Decimal(new Int32[] {
																 10,
																 0,
																 0,
																 0});
            this.PathLineWtrackbar.Minimum = new System.Decimal(new Int32[] {
																 0,
																 0,
																 0,
																 0});
            this.PathLineWtrackbar.Name = "PathLineWtrackbar";
            this.PathLineWtrackbar.ScaleDivisions = new System.Decimal(new int[] {
																	  10,
																	  0,
																	  0,
																	  0});
            this.PathLineWtrackbar.ScaleSubDivisions = new System.Decimal(new int[] {
																		   5,
																		   0,
																		   0,
																		   0});
            this.PathLineWtrackbar.ShowDivisionsText = true;
            this.PathLineWtrackbar.ShowSmallScale = false;
            this.PathLineWtrackbar.SmallChange = new System.Decimal(new Int32[] {
																		 1,
																		 0,
																		 0,
																		 0});
            this.PathLineWtrackbar.ThumbInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.PathLineWtrackbar.ThumbOuterColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.PathLineWtrackbar.ThumbPenColor = Color.FromArgb(240, 240, 240);
            this.PathLineWtrackbar.ThumbRoundRectSize = new System.Drawing.Size(30, 30);
            this.PathLineWtrackbar.ThumbSize = new System.Drawing.Size(40, 40);
            this.PathLineWtrackbar.TickAdd = ((float)(0));
            this.PathLineWtrackbar.TickColor = System.Drawing.Color.White;
            this.PathLineWtrackbar.TickDivide = ((float)(0));
            this.PathLineWtrackbar.Value = new System.Decimal(new Int32[] {
																 10,
																 0,
																 0,
																 0});
            this.PathLineWtrackbar.ValueChanged += PathLineWtrackbar_Scroll;
            // 
            // MCQuality
            // 
            this.MCQuality.BackColor = Color.FromArgb(249, 249, 249);
            this.MCQuality.BarPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(94)), ((System.Byte)(110)));
            this.MCQuality.BarPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(55)), ((System.Byte)(60)), ((System.Byte)(74)));
            this.MCQuality.BorderRoundRectSize = new System.Drawing.Size(10, 10);
            this.MCQuality.DrawSemitransparentThumb = false;
            this.MCQuality.ElapsedInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(21)), ((System.Byte)(56)), ((System.Byte)(152)));
            this.MCQuality.ElapsedPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(99)), ((System.Byte)(130)), ((System.Byte)(208)));
            this.MCQuality.ElapsedPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(95)), ((System.Byte)(140)), ((System.Byte)(180)));
            resources.ApplyResources(this.MCQuality, "MCQuality");
            this.MCQuality.ForeColor = System.Drawing.Color.White;
            this.MCQuality.LargeChange = new System.Decimal(new Int32[] {
																5,
																0,
																0,
																0});
            this.MCQuality.Maximum = new System.Decimal(new Int32[] {
															128,
															0,
															0,
															0});
            this.MCQuality.Minimum = new System.Decimal(new Int32[] {
															32,
															0,
															0,
															0});
            this.MCQuality.Name = "MCQuality";
            this.MCQuality.ScaleDivisions = new System.Decimal(new int[] {
																  10,
																  0,
																  0,
																  0});
            this.MCQuality.ScaleSubDivisions = new System.Decimal(new int[] {
																	5,
																	0,
																	0,
																	0});
            this.MCQuality.ShowDivisionsText = true;
            this.MCQuality.ShowSmallScale = false;
            this.MCQuality.SmallChange = new System.Decimal(new Int32[] {
															1,
															0,
															0,
															0});
            this.MCQuality.ThumbInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.MCQuality.ThumbOuterColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.MCQuality.ThumbPenColor = Color.FromArgb(240, 240, 240);
            this.MCQuality.ThumbRoundRectSize = new System.Drawing.Size(30, 30);
            this.MCQuality.ThumbSize = new System.Drawing.Size(40, 40);
            this.MCQuality.TickAdd = ((float)(0));
            this.MCQuality.TickColor = System.Drawing.Color.White;
            this.MCQuality.TickDivide = ((float)(0));
            this.MCQuality.Value = new System.Decimal(new Int32[] {
															64,
															0,
															0,
															0});
            this.MCQuality.ValueChanged += MCQuality_MouseMove;
            this.MCQuality.Scroll += new System.Windows.Forms.ScrollEventHandler(this.MCQuality_Scroll);
            // 
            // MinMoveBar
            // 
            this.MinMoveBar.BackColor = Color.FromArgb(249, 249, 249);
            this.MinMoveBar.BarPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(94)), ((System.Byte)(110)));
            this.MinMoveBar.BarPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(55)), ((System.Byte)(60)), ((System.Byte)(74)));
            this.MinMoveBar.BorderRoundRectSize = new System.Drawing.Size(20, 20);
            this.MinMoveBar.DrawSemitransparentThumb = false;
            this.MinMoveBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(201)), ((System.Byte)(201)));
            this.MinMoveBar.ElapsedPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.MinMoveBar.ElapsedPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            resources.ApplyResources(this.MinMoveBar, "MinMoveBar");
            this.MinMoveBar.ForeColor = System.Drawing.Color.White;
            this.MinMoveBar.LargeChange = new System.Decimal(new Int32[] {
															5,
															0,
															0,
															0});
            this.MinMoveBar.Maximum = new System.Decimal(new Int32[] {
														  10,
														  0,
														  0,
														  0});
            this.MinMoveBar.Minimum = new System.Decimal(new Int32[] {
														  0,
														  0,
														  0,
														  0});
            this.MinMoveBar.Name = "MinMoveBar";
            this.MinMoveBar.ScaleDivisions = new System.Decimal(new int[] {
															10,
															0,
															0,
															0});
            this.MinMoveBar.ScaleSubDivisions = new System.Decimal(new int[] {
																5,
																0,
																0,
																0});
            this.MinMoveBar.ShowDivisionsText = true;
            this.MinMoveBar.ShowSmallScale = false;
            this.MinMoveBar.SmallChange = new System.Decimal(new Int32[] {
														  1,
														  0,
														  0,
														  0});
            this.MinMoveBar.ThumbInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.MinMoveBar.ThumbOuterColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.MinMoveBar.ThumbPenColor = Color.FromArgb(240, 240, 240);
            this.MinMoveBar.ThumbRoundRectSize = new System.Drawing.Size(30, 30);
            this.MinMoveBar.ThumbSize = new System.Drawing.Size(40, 40);
            this.MinMoveBar.TickAdd = ((float)(0));
            this.MinMoveBar.TickColor = System.Drawing.Color.White;
            this.MinMoveBar.TickDivide = ((float)(0));
            this.MinMoveBar.Value = new System.Decimal(new Int32[] {
														  0,
														  0,
														  0,
														  0});
            this.MinMoveBar.ValueChanged += MinMoveBar_ValueChanged;
            this.MinMoveBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.MinMoveBar_Scroll);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // MCTresholdangleTbar
            // 
            this.MCTresholdangleTbar.BackColor = Color.FromArgb(249, 249, 249);
            this.MCTresholdangleTbar.BarPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(94)), ((System.Byte)(110)));
            this.MCTresholdangleTbar.BarPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(55)), ((System.Byte)(60)), ((System.Byte)(74)));
            this.MCTresholdangleTbar.BorderRoundRectSize = new System.Drawing.Size(20, 20);
            this.MCTresholdangleTbar.DrawSemitransparentThumb = false;
            this.MCTresholdangleTbar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(201)), ((System.Byte)(201)));
            this.MCTresholdangleTbar.ElapsedPenColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.MCTresholdangleTbar.ElapsedPenColorTop = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            resources.ApplyResources(this.MCTresholdangleTbar, "MCTresholdangleTbar");
            this.MCTresholdangleTbar.ForeColor = System.Drawing.Color.White;
            this.MCTresholdangleTbar.LargeChange = new System.Decimal(new Int32[] {
																	  5,
																	  0,
																	  0,
																	  0});
            this.MCTresholdangleTbar.Maximum = new System.Decimal(new Int32[] {
																  99,
																  0,
																  0,
																  0});
            this.MCTresholdangleTbar.Minimum = new System.Decimal(new Int32[] {
																	  10,
																	  0,
																	  0,
																	  0});
            this.MCTresholdangleTbar.Name = "MCTresholdangleTbar";
            this.MCTresholdangleTbar.ScaleDivisions = new System.Decimal(new int[] {
																	  10,
																	  0,
																	  0,
																	  0});
            this.MCTresholdangleTbar.ScaleSubDivisions = new System.Decimal(new int[] {
																		 5,
																		 0,
																		 0,
																		 0});
            this.MCTresholdangleTbar.ShowDivisionsText = true;
            this.MCTresholdangleTbar.ShowSmallScale = false;
            this.MCTresholdangleTbar.SmallChange = new System.Decimal(new Int32[] {
																		  1,
																		  0,
																		  0,
																		  0});
            this.MCTresholdangleTbar.ThumbInnerColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.MCTresholdangleTbar.ThumbOuterColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.MCTresholdangleTbar.ThumbPenColor = Color.FromArgb(240, 240, 240);
            this.MCTresholdangleTbar.ThumbRoundRectSize = new System.Drawing.Size(30, 30);
            this.MCTresholdangleTbar.ThumbSize = new System.Drawing.Size(40, 40);
            this.MCTresholdangleTbar.TickAdd = ((float)(0));
            this.MCTresholdangleTbar.TickColor = System.Drawing.Color.White;
            this.MCTresholdangleTbar.TickDivide = ((float)(0));
            this.MCTresholdangleTbar.Value = new System.Decimal(new Int32[] {
																  64,
																  0,
																  0,
																  0});
            this.MCTresholdangleTbar.ValueChanged += MCTresholdangleTbar_ValueChanged;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // velretorButtonDefsetup
            // 
            this.velretorButtonDefsetup.BackColor = System.Drawing.Color.WhiteSmoke;
            this.velretorButtonDefsetup.BorderColor = System.Drawing.Color.Gray;
            this.velretorButtonDefsetup.BorderRounded = true;
            this.velretorButtonDefsetup.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.velretorButtonDefsetup.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.velretorButtonDefsetup.CaptureFocus = true;
            this.velretorButtonDefsetup.EnableBeepByDown = false;
            this.velretorButtonDefsetup.EnableStay = false;
            this.velretorButtonDefsetup.ForeColor = System.Drawing.Color.Gray;
            this.velretorButtonDefsetup.GlyphImage = null;
            this.velretorButtonDefsetup.ImageChangeClick = true;
            this.velretorButtonDefsetup.ImageChecked = false;
            this.velretorButtonDefsetup.ImageFromTwoBitmap = false;
            this.velretorButtonDefsetup.ImageMiddle = false;
            this.velretorButtonDefsetup.ImageNextText = false;
            this.velretorButtonDefsetup.ImageTransparent = false;
            this.velretorButtonDefsetup.ImageZoomFit = false;
            this.velretorButtonDefsetup.Inactiv = false;
            this.velretorButtonDefsetup.InactivVisible = false;
            resources.ApplyResources(this.velretorButtonDefsetup, "velretorButtonDefsetup");
            this.velretorButtonDefsetup.Multiline = false;
            this.velretorButtonDefsetup.Name = "velretorButtonDefsetup";
            this.velretorButtonDefsetup.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButtonDefsetup.VisibleFocus = true;
            this.velretorButtonDefsetup.Click += velretorButtonDefsetup_Click;
            // 
            // reshighlabel
            // 
            resources.ApplyResources(this.reshighlabel, "reshighlabel");
            this.reshighlabel.Name = "reshighlabel";
            // 
            // Patclinew
            // 
            this.Patclinew.BackColorFromGlyph = true;
            this.Patclinew.GlyphImage = ((System.Drawing.Image)(resources.GetObject("Patclinew.GlyphImage")));
            this.Patclinew.GlyphImageSec = null;
            this.Patclinew.GlyphTransparent = false;
            this.Patclinew.ImageFirstPart = false;
            this.Patclinew.ImageFromTwoBitmap = false;
            resources.ApplyResources(this.Patclinew, "Patclinew");
            this.Patclinew.Name = "Patclinew";
            this.Patclinew.TextAlignVert = TextAlignH.Middle;
            // 
            // velretorButtonTimeena
            // 
            this.velretorButtonTimeena.BackColor = System.Drawing.Color.WhiteSmoke;
            this.velretorButtonTimeena.BorderColor = System.Drawing.Color.White;
            this.velretorButtonTimeena.BorderRounded = true;
            this.velretorButtonTimeena.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.velretorButtonTimeena.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.velretorButtonTimeena.CaptureFocus = true;
            this.velretorButtonTimeena.EnableBeepByDown = false;
            resources.ApplyResources(this.velretorButtonTimeena, "velretorButtonTimeena");
            this.velretorButtonTimeena.EnableStay = false;
            this.velretorButtonTimeena.ForeColor = System.Drawing.Color.Gray;
            this.velretorButtonTimeena.GlyphImage = null;
            this.velretorButtonTimeena.ImageChangeClick = true;
            this.velretorButtonTimeena.ImageChecked = false;
            this.velretorButtonTimeena.ImageFromTwoBitmap = false;
            this.velretorButtonTimeena.ImageMiddle = false;
            this.velretorButtonTimeena.ImageNextText = false;
            this.velretorButtonTimeena.ImageTransparent = false;
            this.velretorButtonTimeena.ImageZoomFit = false;
            this.velretorButtonTimeena.Inactiv = false;
            this.velretorButtonTimeena.InactivVisible = false;
            this.velretorButtonTimeena.Multiline = false;
            this.velretorButtonTimeena.Name = "velretorButtonTimeena";
            this.velretorButtonTimeena.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButtonTimeena.VisibleFocus = true;
            this.velretorButtonTimeena.Click += velretorLabelTime_Click;
            // 
            // MCresolutionLabel
            // 
            resources.ApplyResources(this.MCresolutionLabel, "MCresolutionLabel");
            this.MCresolutionLabel.ForeColor = System.Drawing.Color.Gray;
            this.MCresolutionLabel.Name = "MCresolutionLabel";
            // 
            // MinMoveLabel
            // 
            resources.ApplyResources(this.MinMoveLabel, "MinMoveLabel");
            this.MinMoveLabel.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
            this.MinMoveLabel.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.MinMoveLabel.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.MinMoveLabel.EnableWrapText = false;
            this.MinMoveLabel.MultiLine = false;
            this.MinMoveLabel.Name = "MinMoveLabel";
            this.MinMoveLabel.ScrollEnable = false;
            this.MinMoveLabel.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.MinMoveLabel.TextImage = null;
            this.MinMoveLabel.TextMarquee = false;
            this.MinMoveLabel.VisibleAllText = true;
            // 
            // setup
            // 
            this.setup.BackColor = System.Drawing.Color.Gainsboro;
            this.setup.BorderColor = System.Drawing.SystemColors.ControlLightLight;
            this.setup.BorderRounded = false;
            this.setup.BorderStyle = Btn.tBorderStyle.None;
            this.setup.ButtonImage = ((System.Drawing.Image)(resources.GetObject("setup.ButtonImage")));
            this.setup.ButtonImageFit = true;
            this.setup.ButtonSecondImage = null;
            this.setup.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.setup.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.setup.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.setup.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.setup, "setup");
            this.setup.Name = "setup";
            this.setup.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.setup.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.setup.StayDown = false;
            this.setup.TransparentImage = false;
            this.setup.Click += setup_Click;
            // 
            // Minimalmovement
            // 
            this.Minimalmovement.BackColorFromGlyph = true;
            this.Minimalmovement.ForeColor = System.Drawing.Color.White;
            this.Minimalmovement.GlyphImage = ((System.Drawing.Image)(resources.GetObject("Minimalmovement.GlyphImage")));
            this.Minimalmovement.GlyphImageSec = null;
            this.Minimalmovement.GlyphTransparent = false;
            this.Minimalmovement.ImageFirstPart = false;
            this.Minimalmovement.ImageFromTwoBitmap = false;
            resources.ApplyResources(this.Minimalmovement, "Minimalmovement");
            this.Minimalmovement.Name = "Minimalmovement";
            this.Minimalmovement.TextAlignVert = TextAlignH.Middle;
            // 
            // Featuredetectionthreshold
            // 
            this.Featuredetectionthreshold.BackColorFromGlyph = true;
            resources.ApplyResources(this.Featuredetectionthreshold, "Featuredetectionthreshold");
            this.Featuredetectionthreshold.ForeColor = System.Drawing.Color.Gainsboro;
            this.Featuredetectionthreshold.GlyphImage = ((System.Drawing.Image)(resources.GetObject("Featuredetectionthreshold.GlyphImage")));
            this.Featuredetectionthreshold.GlyphImageSec = null;
            this.Featuredetectionthreshold.GlyphTransparent = false;
            this.Featuredetectionthreshold.ImageFirstPart = false;
            this.Featuredetectionthreshold.ImageFromTwoBitmap = false;
            this.Featuredetectionthreshold.Name = "Featuredetectionthreshold";
            this.Featuredetectionthreshold.TextAlignVert = TextAlignH.Middle;
            // 
            // MCTrasholdangleLabel
            // 
            resources.ApplyResources(this.MCTrasholdangleLabel, "MCTrasholdangleLabel");
            this.MCTrasholdangleLabel.ForeColor = System.Drawing.Color.Gray;
            this.MCTrasholdangleLabel.Name = "MCTrasholdangleLabel";
            // 
            // viewMode2Dor3D
            // 
            this.viewMode2Dor3D.BackColor = System.Drawing.Color.White;
            this.viewMode2Dor3D.BackColorFromGlyph = false;
            resources.ApplyResources(this.viewMode2Dor3D, "viewMode2Dor3D");
            this.viewMode2Dor3D.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.viewMode2Dor3D.GlyphImage = null;
            this.viewMode2Dor3D.GlyphImageSec = null;
            this.viewMode2Dor3D.GlyphTransparent = true;
            this.viewMode2Dor3D.ImageFirstPart = false;
            this.viewMode2Dor3D.ImageFromTwoBitmap = false;
            this.viewMode2Dor3D.Name = "viewMode2Dor3D";
            this.viewMode2Dor3D.TextAlignVert = TextAlignH.Middle;
            // 
            // SelectSectionbtn
            // 
            resources.ApplyResources(this.SelectSectionbtn, "SelectSectionbtn");
            this.SelectSectionbtn.BackColor = System.Drawing.Color.White;
            this.SelectSectionbtn.BorderColor = System.Drawing.Color.White;
            this.SelectSectionbtn.BorderRounded = false;
            this.SelectSectionbtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.SelectSectionbtn.ButtonState = VELRETORButton.tButtonState.Released;
            this.SelectSectionbtn.CaptureFocus = false;
            this.SelectSectionbtn.EnableBeepByDown = false;
            this.SelectSectionbtn.EnableStay = false;
            this.SelectSectionbtn.ForeColor = System.Drawing.Color.White;
            this.SelectSectionbtn.GlyphImage = null;
            this.SelectSectionbtn.ImageChangeClick = false;
            this.SelectSectionbtn.ImageChecked = false;
            this.SelectSectionbtn.ImageFromTwoBitmap = false;
            this.SelectSectionbtn.ImageMiddle = false;
            this.SelectSectionbtn.ImageNextText = false;
            this.SelectSectionbtn.ImageTransparent = false;
            this.SelectSectionbtn.ImageZoomFit = false;
            this.SelectSectionbtn.Inactiv = false;
            this.SelectSectionbtn.InactivVisible = false;
            this.SelectSectionbtn.Multiline = false;
            this.SelectSectionbtn.Name = "SelectSectionbtn";
            this.SelectSectionbtn.SelectedColor = System.Drawing.Color.White;
            this.SelectSectionbtn.VisibleFocus = false;
            this.SelectSectionbtn.Click += SelectSectionbtn_Click;
            // 
            // velretorLabelTime
            // 
            resources.ApplyResources(this.velretorLabelTime, "velretorLabelTime");
            this.velretorLabelTime.BackColor = System.Drawing.Color.White;
            this.velretorLabelTime.ForeColor = System.Drawing.Color.Black;
            this.velretorLabelTime.Name = "velretorLabelTime";
            this.velretorLabelTime.Click += velretorLabelTime_Click;
            // 
            // MeassDataLabel
            // 
            resources.ApplyResources(this.MeassDataLabel, "MeassDataLabel");
            this.MeassDataLabel.BackColor = System.Drawing.Color.White;
            this.MeassDataLabel.ForeColor = System.Drawing.Color.Black;
            this.MeassDataLabel.Name = "MeassDataLabel";
            // 
            // pausedraw
            // 
            this.pausedraw.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pausedraw.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.pausedraw.BorderRounded = true;
            this.pausedraw.BorderStyle = Btn.tBorderStyle.RoundedLowProfile;
            this.pausedraw.ButtonImage = null;
            this.pausedraw.ButtonImageFit = true;
            this.pausedraw.ButtonSecondImage = null;
            this.pausedraw.ForeColor = System.Drawing.SystemColors.WindowText;
            this.pausedraw.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.pausedraw.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.pausedraw.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.pausedraw, "pausedraw");
            this.pausedraw.Name = "pausedraw";
            this.pausedraw.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.pausedraw.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.pausedraw.StayDown = false;
            this.pausedraw.TransparentImage = false;
            // 
            // help
            // 
            this.help.BackColor = System.Drawing.SystemColors.ControlLight;
            this.help.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.help.BorderRounded = true;
            this.help.BorderStyle = Btn.tBorderStyle.RoundedLowProfile;
            this.help.ButtonImage = null;
            this.help.ButtonImageFit = true;
            this.help.ButtonSecondImage = null;
            this.help.ForeColor = System.Drawing.SystemColors.WindowText;
            this.help.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.help.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.help.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.help, "help");
            this.help.Name = "help";
            this.help.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.help.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.help.StayDown = false;
            this.help.TransparentImage = false;
            // 
            // GPU_DATA_VIEW
            // 
            this.GPU_DATA_VIEW.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            resources.ApplyResources(this.GPU_DATA_VIEW, "GPU_DATA_VIEW");
            this.GPU_DATA_VIEW.Name = "GPU_DATA_VIEW";
            this.GPU_DATA_VIEW.Click += GPU_DATA_VIEW_SelectedIndexChanged;
            // 
            // ClearGraphBuffBtn
            // 
            resources.ApplyResources(this.ClearGraphBuffBtn, "ClearGraphBuffBtn");
            this.ClearGraphBuffBtn.BackColor = System.Drawing.Color.White;
            this.ClearGraphBuffBtn.BorderColor = System.Drawing.Color.White;
            this.ClearGraphBuffBtn.BorderRounded = false;
            this.ClearGraphBuffBtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.ClearGraphBuffBtn.ButtonState = VELRETORButton.tButtonState.Released;
            this.ClearGraphBuffBtn.CaptureFocus = false;
            this.ClearGraphBuffBtn.EnableBeepByDown = false;
            this.ClearGraphBuffBtn.EnableStay = false;
            this.ClearGraphBuffBtn.ForeColor = System.Drawing.Color.White;
            this.ClearGraphBuffBtn.GlyphImage = ((System.Drawing.Image)(resources.GetObject("ClearGraphBuffBtn.GlyphImage")));
            this.ClearGraphBuffBtn.ImageChangeClick = false;
            this.ClearGraphBuffBtn.ImageChecked = false;
            this.ClearGraphBuffBtn.ImageFromTwoBitmap = false;
            this.ClearGraphBuffBtn.ImageMiddle = false;
            this.ClearGraphBuffBtn.ImageNextText = false;
            this.ClearGraphBuffBtn.ImageTransparent = false;
            this.ClearGraphBuffBtn.ImageZoomFit = false;
            this.ClearGraphBuffBtn.Inactiv = false;
            this.ClearGraphBuffBtn.InactivVisible = false;
            this.ClearGraphBuffBtn.Multiline = false;
            this.ClearGraphBuffBtn.Name = "ClearGraphBuffBtn";
            this.ClearGraphBuffBtn.SelectedColor = System.Drawing.Color.White;
            this.ClearGraphBuffBtn.VisibleFocus = false;
            this.ClearGraphBuffBtn.Click += ClearGraphBuffBtn_Click;
            // 
            // clearsolid_btn
            // 
            resources.ApplyResources(this.clearsolid_btn, "clearsolid_btn");
            this.clearsolid_btn.BackColor = System.Drawing.Color.White;
            this.clearsolid_btn.BorderColor = System.Drawing.Color.White;
            this.clearsolid_btn.BorderRounded = false;
            this.clearsolid_btn.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.clearsolid_btn.ButtonState = VELRETORButton.tButtonState.Released;
            this.clearsolid_btn.CaptureFocus = false;
            this.clearsolid_btn.EnableBeepByDown = false;
            this.clearsolid_btn.EnableStay = false;
            this.clearsolid_btn.ForeColor = System.Drawing.Color.White;
            this.clearsolid_btn.GlyphImage = Solid.eraser_cube;
            this.clearsolid_btn.ImageChangeClick = false;
            this.clearsolid_btn.ImageChecked = false;
            this.clearsolid_btn.ImageFromTwoBitmap = false;
            this.clearsolid_btn.ImageMiddle = false;
            this.clearsolid_btn.ImageNextText = false;
            this.clearsolid_btn.ImageTransparent = false;
            this.clearsolid_btn.ImageZoomFit = false;
            this.clearsolid_btn.Inactiv = false;
            this.clearsolid_btn.InactivVisible = false;
            this.clearsolid_btn.Multiline = false;
            this.clearsolid_btn.Name = "clearsolid_btn";
            this.clearsolid_btn.SelectedColor = System.Drawing.Color.White;
            this.clearsolid_btn.VisibleFocus = false;
            this.clearsolid_btn.Click += clearsolid_Click;
            // 
            // rendering
            // 
            this.rendering.BackColor = System.Drawing.Color.White;
            this.rendering.BorderColor = System.Drawing.Color.White;
            this.rendering.BorderRounded = false;
            this.rendering.BorderStyle = VELRETORButton.tBorderStyle.None;
            this.rendering.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.rendering.CaptureFocus = false;
            this.rendering.EnableBeepByDown = false;
            this.rendering.EnableStay = false;
            this.rendering.ForeColor = System.Drawing.Color.White;
            this.rendering.GlyphImage = ((System.Drawing.Image)(resources.GetObject("rendering.GlyphImage")));
            this.rendering.ImageChangeClick = true;
            this.rendering.ImageChecked = false;
            this.rendering.ImageFromTwoBitmap = false;
            this.rendering.ImageMiddle = false;
            this.rendering.ImageNextText = false;
            this.rendering.ImageTransparent = false;
            this.rendering.ImageZoomFit = false;
            this.rendering.Inactiv = false;
            this.rendering.InactivVisible = false;
            resources.ApplyResources(this.rendering, "rendering");
            this.rendering.Multiline = false;
            this.rendering.Name = "rendering";
            this.rendering.SelectedColor = System.Drawing.Color.White;
            this.rendering.VisibleFocus = false;
            this.rendering.Click += rendering_Click;
            this.rendering.DoubleClick += deleteerror;
            // 
            // error
            // 
            this.error.BackColor = System.Drawing.Color.White;
            this.error.BackColorFromGlyph = false;
            this.error.ForeColor = System.Drawing.Color.White;
            this.error.GlyphImage = ((System.Drawing.Image)(resources.GetObject("error.GlyphImage")));
            this.error.GlyphImageSec = null;
            this.error.GlyphTransparent = true;
            this.error.ImageFirstPart = true;
            this.error.ImageFromTwoBitmap = false;
            resources.ApplyResources(this.error, "error");
            this.error.Name = "error";
            this.error.TextAlignVert = TextAlignH.Middle;
            this.error.Click += error_Click;
            // 
            // Resstate
            // 
            this.Resstate.BackColorFromGlyph = false;
            this.Resstate.GlyphImage = ((System.Drawing.Image)(resources.GetObject("Resstate.GlyphImage")));
            this.Resstate.GlyphImageSec = null;
            this.Resstate.GlyphTransparent = true;
            this.Resstate.ImageFirstPart = true;
            this.Resstate.ImageFromTwoBitmap = false;
            resources.ApplyResources(this.Resstate, "Resstate");
            this.Resstate.Name = "Resstate";
            this.Resstate.TextAlignVert = TextAlignH.Middle;
            // 
            // R
            // 
            this.R.BackColorFromGlyph = false;
            this.R.GlyphImage = ((System.Drawing.Image)(resources.GetObject("R.GlyphImage")));
            this.R.GlyphImageSec = null;
            this.R.GlyphTransparent = true;
            this.R.ImageFirstPart = true;
            this.R.ImageFromTwoBitmap = false;
            resources.ApplyResources(this.R, "R");
            this.R.Name = "R";
            this.R.TextAlignVert = TextAlignH.Middle;
            // 
            // Mcresolutionpanelbtn
            // 
            this.Mcresolutionpanelbtn.BackColor = System.Drawing.Color.White;
            this.Mcresolutionpanelbtn.BorderColor = System.Drawing.Color.White;
            this.Mcresolutionpanelbtn.BorderRounded = true;
            this.Mcresolutionpanelbtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.Mcresolutionpanelbtn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.Mcresolutionpanelbtn.CaptureFocus = true;
            this.Mcresolutionpanelbtn.EnableBeepByDown = false;
            this.Mcresolutionpanelbtn.EnableStay = false;
            this.Mcresolutionpanelbtn.GlyphImage = ((System.Drawing.Image)(resources.GetObject("Mcresolutionpanelbtn.GlyphImage")));
            this.Mcresolutionpanelbtn.ImageChangeClick = true;
            this.Mcresolutionpanelbtn.ImageChecked = false;
            this.Mcresolutionpanelbtn.ImageFromTwoBitmap = false;
            this.Mcresolutionpanelbtn.ImageMiddle = false;
            this.Mcresolutionpanelbtn.ImageNextText = false;
            this.Mcresolutionpanelbtn.ImageTransparent = false;
            this.Mcresolutionpanelbtn.ImageZoomFit = false;
            this.Mcresolutionpanelbtn.Inactiv = false;
            this.Mcresolutionpanelbtn.InactivVisible = false;
            resources.ApplyResources(this.Mcresolutionpanelbtn, "Mcresolutionpanelbtn");
            this.Mcresolutionpanelbtn.Multiline = false;
            this.Mcresolutionpanelbtn.Name = "Mcresolutionpanelbtn";
            this.Mcresolutionpanelbtn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.Mcresolutionpanelbtn.VisibleFocus = true;
            this.Mcresolutionpanelbtn.Click += Mcresolutionpanelbtn_Click;
            // 
            // clearLinebtn
            // 
            resources.ApplyResources(this.clearLinebtn, "clearLinebtn");
            this.clearLinebtn.BackColor = System.Drawing.Color.White;
            this.clearLinebtn.BorderColor = System.Drawing.Color.White;
            this.clearLinebtn.BorderRounded = false;
            this.clearLinebtn.BorderStyle = VELRETORButton.tBorderStyle.RoundedGlossyDown;
            this.clearLinebtn.ButtonState = VELRETORButton.tButtonState.Released;
            this.clearLinebtn.CaptureFocus = false;
            this.clearLinebtn.EnableBeepByDown = false;
            this.clearLinebtn.EnableStay = false;
            this.clearLinebtn.ForeColor = System.Drawing.Color.White;
            this.clearLinebtn.GlyphImage = Solid.eraser_line;
            this.clearLinebtn.ImageChangeClick = false;
            this.clearLinebtn.ImageChecked = false;
            this.clearLinebtn.ImageFromTwoBitmap = false;
            this.clearLinebtn.ImageMiddle = false;
            this.clearLinebtn.ImageNextText = false;
            this.clearLinebtn.ImageTransparent = false;
            this.clearLinebtn.ImageZoomFit = false;
            this.clearLinebtn.Inactiv = false;
            this.clearLinebtn.InactivVisible = false;
            this.clearLinebtn.Multiline = false;
            this.clearLinebtn.Name = "clearLinebtn";
            this.clearLinebtn.SelectedColor = System.Drawing.Color.White;
            this.clearLinebtn.VisibleFocus = false;
            this.clearLinebtn.Click += clearLinebtn_Click;
            // 
            // MeasBTN
            // 
            this.MeasBTN.BackColor = System.Drawing.Color.White;
            this.MeasBTN.BorderColor = System.Drawing.Color.White;
            this.MeasBTN.BorderRounded = true;
            this.MeasBTN.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.MeasBTN.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.MeasBTN.CaptureFocus = true;
            this.MeasBTN.EnableBeepByDown = false;
            this.MeasBTN.EnableStay = false;
            this.MeasBTN.GlyphImage = ((System.Drawing.Image)(resources.GetObject("MeasBTN.GlyphImage")));
            this.MeasBTN.ImageChangeClick = true;
            this.MeasBTN.ImageChecked = false;
            this.MeasBTN.ImageFromTwoBitmap = false;
            this.MeasBTN.ImageMiddle = false;
            this.MeasBTN.ImageNextText = false;
            this.MeasBTN.ImageTransparent = false;
            this.MeasBTN.ImageZoomFit = false;
            this.MeasBTN.Inactiv = false;
            this.MeasBTN.InactivVisible = false;
            resources.ApplyResources(this.MeasBTN, "MeasBTN");
            this.MeasBTN.Multiline = false;
            this.MeasBTN.Name = "MeasBTN";
            this.MeasBTN.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.MeasBTN.VisibleFocus = true;
            this.MeasBTN.Click += MeasBTN_Click;
            // 
            // solidGraphCtrl1
            // 
            resources.ApplyResources(this.solidGraphCtrl1, "solidGraphCtrl1");
            this.solidGraphCtrl1.BackColor = System.Drawing.Color.White;
            this.solidGraphCtrl1.ForeColor = System.Drawing.Color.White;
            this.solidGraphCtrl1.Name = "solidGraphCtrl1";
            // 
            // View_Tool_panel
            // 
            this.View_Tool_panel.BackColor = Color.FromArgb(249, 249, 249);
            this.View_Tool_panel.BorderColor = SystemColors.GrayText;
            this.View_Tool_panel.BorderStyle = VELRETORPanel.tBorderStyle.None;
            this.View_Tool_panel.Controls.Add(this.Tool_info_btn1);
            this.View_Tool_panel.Controls.Add(this.View_Tool_Cut_btn);
            this.View_Tool_panel.Controls.Add(this.ViewTool_Shank_btn);
            this.View_Tool_panel.Controls.Add(this.View_Tool_Cross_btn);
            this.View_Tool_panel.Controls.Add(this.View_Tool_Holder_btn);
            resources.ApplyResources(this.View_Tool_panel, "View_Tool_panel");
            this.View_Tool_panel.Name = "View_Tool_panel";
            // 
            // Tool_info_btn1
            // 
            resources.ApplyResources(this.Tool_info_btn1, "Tool_info_btn1");
            this.Tool_info_btn1.BackColor = System.Drawing.Color.White;
            this.Tool_info_btn1.BorderColor = System.Drawing.Color.White;
            this.Tool_info_btn1.BorderRounded = false;
            this.Tool_info_btn1.BorderStyle = Btn.tBorderStyle.None;
            this.Tool_info_btn1.ButtonImage = null;
            this.Tool_info_btn1.ButtonImageFit = false;
            this.Tool_info_btn1.ButtonSecondImage = null;
            this.Tool_info_btn1.ForeColor = System.Drawing.Color.Black;
            this.Tool_info_btn1.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Tool_info_btn1.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Tool_info_btn1.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Tool_info_btn1.Name = "Tool_info_btn1";
            this.Tool_info_btn1.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.Tool_info_btn1.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.Tool_info_btn1.StayDown = false;
            this.Tool_info_btn1.TransparentImage = false;
            this.Tool_info_btn1.Click += Tool_info_btn1_Click;
            // 
            // View_Tool_Cut_btn
            // 
            resources.ApplyResources(this.View_Tool_Cut_btn, "View_Tool_Cut_btn");
            this.View_Tool_Cut_btn.BackColor = System.Drawing.Color.White;
            this.View_Tool_Cut_btn.BorderColor = System.Drawing.Color.White;
            this.View_Tool_Cut_btn.BorderRounded = false;
            this.View_Tool_Cut_btn.BorderStyle = Btn.tBorderStyle.None;
            this.View_Tool_Cut_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("View_Tool_Cut_btn.ButtonImage")));
            this.View_Tool_Cut_btn.ButtonImageFit = false;
            this.View_Tool_Cut_btn.ButtonSecondImage = null;
            this.View_Tool_Cut_btn.ForeColor = System.Drawing.Color.White;
            this.View_Tool_Cut_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.View_Tool_Cut_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.View_Tool_Cut_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.View_Tool_Cut_btn.Name = "View_Tool_Cut_btn";
            this.View_Tool_Cut_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.View_Tool_Cut_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.View_Tool_Cut_btn.StayDown = false;
            this.View_Tool_Cut_btn.TransparentImage = false;
            this.View_Tool_Cut_btn.Click += View_Tool_Cut_btn_Click;
            // 
            // ViewTool_Shank_btn
            // 
            resources.ApplyResources(this.ViewTool_Shank_btn, "ViewTool_Shank_btn");
            this.ViewTool_Shank_btn.BackColor = System.Drawing.Color.White;
            this.ViewTool_Shank_btn.BorderColor = System.Drawing.Color.White;
            this.ViewTool_Shank_btn.BorderRounded = false;
            this.ViewTool_Shank_btn.BorderStyle = Btn.tBorderStyle.None;
            this.ViewTool_Shank_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("ViewTool_Shank_btn.ButtonImage")));
            this.ViewTool_Shank_btn.ButtonImageFit = false;
            this.ViewTool_Shank_btn.ButtonSecondImage = null;
            this.ViewTool_Shank_btn.ForeColor = System.Drawing.Color.White;
            this.ViewTool_Shank_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.ViewTool_Shank_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.ViewTool_Shank_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.ViewTool_Shank_btn.Name = "ViewTool_Shank_btn";
            this.ViewTool_Shank_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.ViewTool_Shank_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.ViewTool_Shank_btn.StayDown = false;
            this.ViewTool_Shank_btn.TransparentImage = false;
            this.ViewTool_Shank_btn.Click += ViewTool_Shank_btn_Click;
            // 
            // View_Tool_Cross_btn
            // 
            resources.ApplyResources(this.View_Tool_Cross_btn, "View_Tool_Cross_btn");
            this.View_Tool_Cross_btn.BackColor = System.Drawing.Color.White;
            this.View_Tool_Cross_btn.BorderColor = System.Drawing.Color.White;
            this.View_Tool_Cross_btn.BorderRounded = false;
            this.View_Tool_Cross_btn.BorderStyle = Btn.tBorderStyle.None;
            this.View_Tool_Cross_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("View_Tool_Cross_btn.ButtonImage")));
            this.View_Tool_Cross_btn.ButtonImageFit = false;
            this.View_Tool_Cross_btn.ButtonSecondImage = null;
            this.View_Tool_Cross_btn.ForeColor = System.Drawing.Color.White;
            this.View_Tool_Cross_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.View_Tool_Cross_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.View_Tool_Cross_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.View_Tool_Cross_btn.Name = "View_Tool_Cross_btn";
            this.View_Tool_Cross_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.View_Tool_Cross_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.View_Tool_Cross_btn.StayDown = false;
            this.View_Tool_Cross_btn.TransparentImage = false;
            this.View_Tool_Cross_btn.Click += View_Tool_Cross_btn_Click;
            // 
            // View_Tool_Holder_btn
            // 
            resources.ApplyResources(this.View_Tool_Holder_btn, "View_Tool_Holder_btn");
            this.View_Tool_Holder_btn.BackColor = System.Drawing.Color.White;
            this.View_Tool_Holder_btn.BorderColor = System.Drawing.Color.White;
            this.View_Tool_Holder_btn.BorderRounded = false;
            this.View_Tool_Holder_btn.BorderStyle = Btn.tBorderStyle.None;
            this.View_Tool_Holder_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("View_Tool_Holder_btn.ButtonImage")));
            this.View_Tool_Holder_btn.ButtonImageFit = false;
            this.View_Tool_Holder_btn.ButtonSecondImage = null;
            this.View_Tool_Holder_btn.ForeColor = System.Drawing.Color.White;
            this.View_Tool_Holder_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.View_Tool_Holder_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.View_Tool_Holder_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.View_Tool_Holder_btn.Name = "View_Tool_Holder_btn";
            this.View_Tool_Holder_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.View_Tool_Holder_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.View_Tool_Holder_btn.StayDown = false;
            this.View_Tool_Holder_btn.TransparentImage = false;
            this.View_Tool_Holder_btn.Click += View_Tool_Holder_btn_Click;
            // 
            // Extra_Zoom_render_bnt
            // 
            this.Extra_Zoom_render_bnt.BackColor = System.Drawing.Color.LightGray;
            this.Extra_Zoom_render_bnt.BorderColor = System.Drawing.Color.White;
            this.Extra_Zoom_render_bnt.BorderRounded = false;
            this.Extra_Zoom_render_bnt.BorderStyle = Btn.tBorderStyle.None;
            this.Extra_Zoom_render_bnt.ButtonImage = ((System.Drawing.Image)(resources.GetObject("Extra_Zoom_render_bnt.ButtonImage")));
            this.Extra_Zoom_render_bnt.ButtonImageFit = false;
            this.Extra_Zoom_render_bnt.ButtonSecondImage = null;
            resources.ApplyResources(this.Extra_Zoom_render_bnt, "Extra_Zoom_render_bnt");
            this.Extra_Zoom_render_bnt.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.Extra_Zoom_render_bnt.InactiveBackColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Extra_Zoom_render_bnt.InactiveBorderColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Extra_Zoom_render_bnt.InactiveForeColor = System.Drawing.Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Extra_Zoom_render_bnt.Name = "Extra_Zoom_render_bnt";
            this.Extra_Zoom_render_bnt.SelectedBackColor = System.Drawing.Color.Black;
            this.Extra_Zoom_render_bnt.SelectedForeColor = System.Drawing.Color.Black;
            this.Extra_Zoom_render_bnt.StayDown = false;
            this.Extra_Zoom_render_bnt.TransparentImage = false;
            this.Extra_Zoom_render_bnt.Click += Extra_Zoom_render_bnt_Click;
            // 
            // Set_Extra_Zoom_panel
            // 
            this.Set_Extra_Zoom_panel.Controls.Add(this.Extra_Zoom_Def_stock_ena);
            this.Set_Extra_Zoom_panel.Controls.Add(this.Set_Zoom_flat_panel_btn3);
            this.Set_Extra_Zoom_panel.Controls.Add(this.ExtraZoom_Frame_Set);
            this.Set_Extra_Zoom_panel.Controls.Add(this.default_render_btn);
            this.Set_Extra_Zoom_panel.Controls.Add(this.Render_bnt);
            resources.ApplyResources(this.Set_Extra_Zoom_panel, "Set_Extra_Zoom_panel");
            this.Set_Extra_Zoom_panel.Name = "Set_Extra_Zoom_panel";
            // 
            // Extra_Zoom_Def_stock_ena
            // 
            this.Extra_Zoom_Def_stock_ena.BackColor = System.Drawing.Color.White;
            this.Extra_Zoom_Def_stock_ena.BorderColor = System.Drawing.Color.White;
            this.Extra_Zoom_Def_stock_ena.BorderRounded = true;
            this.Extra_Zoom_Def_stock_ena.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.Extra_Zoom_Def_stock_ena.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.Extra_Zoom_Def_stock_ena.CaptureFocus = true;
            this.Extra_Zoom_Def_stock_ena.EnableBeepByDown = false;
            this.Extra_Zoom_Def_stock_ena.EnableStay = false;
            this.Extra_Zoom_Def_stock_ena.GlyphImage = ((System.Drawing.Image)(resources.GetObject("Extra_Zoom_Def_stock_ena.GlyphImage")));
            this.Extra_Zoom_Def_stock_ena.ImageChangeClick = true;
            this.Extra_Zoom_Def_stock_ena.ImageChecked = false;
            this.Extra_Zoom_Def_stock_ena.ImageFromTwoBitmap = false;
            this.Extra_Zoom_Def_stock_ena.ImageMiddle = false;
            this.Extra_Zoom_Def_stock_ena.ImageNextText = false;
            this.Extra_Zoom_Def_stock_ena.ImageTransparent = false;
            this.Extra_Zoom_Def_stock_ena.ImageZoomFit = false;
            this.Extra_Zoom_Def_stock_ena.Inactiv = false;
            this.Extra_Zoom_Def_stock_ena.InactivVisible = false;
            resources.ApplyResources(this.Extra_Zoom_Def_stock_ena, "Extra_Zoom_Def_stock_ena");
            this.Extra_Zoom_Def_stock_ena.Multiline = false;
            this.Extra_Zoom_Def_stock_ena.Name = "Extra_Zoom_Def_stock_ena";
            this.Extra_Zoom_Def_stock_ena.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.Extra_Zoom_Def_stock_ena.VisibleFocus = true;
            this.Extra_Zoom_Def_stock_ena.Click += Extra_Zoom_Def_stock_ena_Click;
            // 
            // Set_Zoom_flat_panel_btn3
            // 
            resources.ApplyResources(this.Set_Zoom_flat_panel_btn3, "Set_Zoom_flat_panel_btn3");
            this.Set_Zoom_flat_panel_btn3.BackColor = System.Drawing.Color.White;
            this.Set_Zoom_flat_panel_btn3.BorderColor = System.Drawing.Color.White;
            this.Set_Zoom_flat_panel_btn3.BorderRounded = false;
            this.Set_Zoom_flat_panel_btn3.BorderStyle = Btn.tBorderStyle.None;
            this.Set_Zoom_flat_panel_btn3.ButtonImage = ((System.Drawing.Image)(resources.GetObject("Set_Zoom_flat_panel_btn3.ButtonImage")));
            this.Set_Zoom_flat_panel_btn3.ButtonImageFit = false;
            this.Set_Zoom_flat_panel_btn3.ButtonSecondImage = null;
            this.Set_Zoom_flat_panel_btn3.ForeColor = System.Drawing.Color.White;
            this.Set_Zoom_flat_panel_btn3.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_flat_panel_btn3.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_flat_panel_btn3.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_flat_panel_btn3.Name = "Set_Zoom_flat_panel_btn3";
            this.Set_Zoom_flat_panel_btn3.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.Set_Zoom_flat_panel_btn3.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.Set_Zoom_flat_panel_btn3.StayDown = false;
            this.Set_Zoom_flat_panel_btn3.TransparentImage = false;
            this.Set_Zoom_flat_panel_btn3.Click += Set_Zoom_flat_panel_btn3_Click;
            // 
            // ExtraZoom_Frame_Set
            // 
            this.ExtraZoom_Frame_Set.BackColor = System.Drawing.Color.White;
            this.ExtraZoom_Frame_Set.BorderColor = System.Drawing.Color.White;
            this.ExtraZoom_Frame_Set.BorderRounded = true;
            this.ExtraZoom_Frame_Set.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.ExtraZoom_Frame_Set.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.ExtraZoom_Frame_Set.CaptureFocus = true;
            this.ExtraZoom_Frame_Set.EnableBeepByDown = false;
            this.ExtraZoom_Frame_Set.EnableStay = false;
            this.ExtraZoom_Frame_Set.GlyphImage = ((System.Drawing.Image)(resources.GetObject("ExtraZoom_Frame_Set.GlyphImage")));
            this.ExtraZoom_Frame_Set.ImageChangeClick = true;
            this.ExtraZoom_Frame_Set.ImageChecked = false;
            this.ExtraZoom_Frame_Set.ImageFromTwoBitmap = false;
            this.ExtraZoom_Frame_Set.ImageMiddle = false;
            this.ExtraZoom_Frame_Set.ImageNextText = false;
            this.ExtraZoom_Frame_Set.ImageTransparent = false;
            this.ExtraZoom_Frame_Set.ImageZoomFit = false;
            this.ExtraZoom_Frame_Set.Inactiv = false;
            this.ExtraZoom_Frame_Set.InactivVisible = false;
            resources.ApplyResources(this.ExtraZoom_Frame_Set, "ExtraZoom_Frame_Set");
            this.ExtraZoom_Frame_Set.Multiline = false;
            this.ExtraZoom_Frame_Set.Name = "ExtraZoom_Frame_Set";
            this.ExtraZoom_Frame_Set.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.ExtraZoom_Frame_Set.VisibleFocus = true;
            this.ExtraZoom_Frame_Set.Click += ExtraZoom_Frame_Set_Click;
            // 
            // default_render_btn
            // 
            this.default_render_btn.BackColor = System.Drawing.Color.White;
            this.default_render_btn.BorderColor = System.Drawing.Color.White;
            this.default_render_btn.BorderRounded = true;
            this.default_render_btn.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.default_render_btn.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.default_render_btn.CaptureFocus = true;
            this.default_render_btn.EnableBeepByDown = false;
            this.default_render_btn.EnableStay = false;
            this.default_render_btn.GlyphImage = ((System.Drawing.Image)(resources.GetObject("default_render_btn.GlyphImage")));
            this.default_render_btn.ImageChangeClick = true;
            this.default_render_btn.ImageChecked = false;
            this.default_render_btn.ImageFromTwoBitmap = false;
            this.default_render_btn.ImageMiddle = false;
            this.default_render_btn.ImageNextText = false;
            this.default_render_btn.ImageTransparent = false;
            this.default_render_btn.ImageZoomFit = false;
            this.default_render_btn.Inactiv = false;
            this.default_render_btn.InactivVisible = false;
            resources.ApplyResources(this.default_render_btn, "default_render_btn");
            this.default_render_btn.Multiline = false;
            this.default_render_btn.Name = "default_render_btn";
            this.default_render_btn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.default_render_btn.VisibleFocus = true;
            this.default_render_btn.Click += default_render_btn_Click;
            // 
            // Render_bnt
            // 
            this.Render_bnt.BackColor = System.Drawing.Color.White;
            this.Render_bnt.BorderColor = System.Drawing.Color.White;
            this.Render_bnt.BorderRounded = true;
            this.Render_bnt.BorderStyle = VELRETORButton.tBorderStyle.RoundedSemiGloss;
            this.Render_bnt.ButtonState = VELRETORButton.tButtonState.Pushed;
            this.Render_bnt.CaptureFocus = true;
            this.Render_bnt.EnableBeepByDown = false;
            this.Render_bnt.EnableStay = false;
            this.Render_bnt.GlyphImage = null;
            this.Render_bnt.ImageChangeClick = true;
            this.Render_bnt.ImageChecked = false;
            this.Render_bnt.ImageFromTwoBitmap = false;
            this.Render_bnt.ImageMiddle = false;
            this.Render_bnt.ImageNextText = false;
            this.Render_bnt.ImageTransparent = false;
            this.Render_bnt.ImageZoomFit = false;
            this.Render_bnt.Inactiv = false;
            this.Render_bnt.InactivVisible = false;
            resources.ApplyResources(this.Render_bnt, "Render_bnt");
            this.Render_bnt.Multiline = false;
            this.Render_bnt.Name = "Render_bnt";
            this.Render_bnt.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.Render_bnt.VisibleFocus = true;
            this.Render_bnt.Click += Render_bnt_Click;
            // 
            // Set_Zoom_flat_panel
            // 
            this.Set_Zoom_flat_panel.BackColor = Color.FromArgb(249, 249, 249);
            this.Set_Zoom_flat_panel.BorderColor = SystemColors.GrayText;
            this.Set_Zoom_flat_panel.BorderStyle = VELRETORPanel.tBorderStyle.None;
            this.Set_Zoom_flat_panel.Controls.Add(this.Set_Zoom_nZY_Flat_btn);
            this.Set_Zoom_flat_panel.Controls.Add(this.Set_Zoom_XY_Flat);
            this.Set_Zoom_flat_panel.Controls.Add(this.Set_Zoom_XZ_Flat_btn4);
            this.Set_Zoom_flat_panel.Controls.Add(this.Set_Zoom_nXY_Flatbtn5);
            this.Set_Zoom_flat_panel.Controls.Add(this.Set_Zoom_ZX_Flat_btn6);
            this.Set_Zoom_flat_panel.Controls.Add(this.Set_Zoom_ZY_Flatbtn7);
            resources.ApplyResources(this.Set_Zoom_flat_panel, "Set_Zoom_flat_panel");
            this.Set_Zoom_flat_panel.Name = "Set_Zoom_flat_panel";
            // 
            // Set_Zoom_nZY_Flat_btn
            // 
            resources.ApplyResources(this.Set_Zoom_nZY_Flat_btn, "Set_Zoom_nZY_Flat_btn");
            this.Set_Zoom_nZY_Flat_btn.BackColor = System.Drawing.Color.White;
            this.Set_Zoom_nZY_Flat_btn.BorderColor = System.Drawing.Color.White;
            this.Set_Zoom_nZY_Flat_btn.BorderRounded = false;
            this.Set_Zoom_nZY_Flat_btn.BorderStyle = Btn.tBorderStyle.None;
            this.Set_Zoom_nZY_Flat_btn.ButtonImage = ((System.Drawing.Image)(resources.GetObject("Set_Zoom_nZY_Flat_btn.ButtonImage")));
            this.Set_Zoom_nZY_Flat_btn.ButtonImageFit = false;
            this.Set_Zoom_nZY_Flat_btn.ButtonSecondImage = null;
            this.Set_Zoom_nZY_Flat_btn.ForeColor = System.Drawing.Color.White;
            this.Set_Zoom_nZY_Flat_btn.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_nZY_Flat_btn.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_nZY_Flat_btn.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_nZY_Flat_btn.Name = "Set_Zoom_nZY_Flat_btn";
            this.Set_Zoom_nZY_Flat_btn.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.Set_Zoom_nZY_Flat_btn.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.Set_Zoom_nZY_Flat_btn.StayDown = false;
            this.Set_Zoom_nZY_Flat_btn.TransparentImage = false;
            this.Set_Zoom_nZY_Flat_btn.Click += Set_Zoom_nZY_Flat_btn_Click;
            // 
            // Set_Zoom_XY_Flat
            // 
            resources.ApplyResources(this.Set_Zoom_XY_Flat, "Set_Zoom_XY_Flat");
            this.Set_Zoom_XY_Flat.BackColor = System.Drawing.Color.White;
            this.Set_Zoom_XY_Flat.BorderColor = System.Drawing.Color.White;
            this.Set_Zoom_XY_Flat.BorderRounded = false;
            this.Set_Zoom_XY_Flat.BorderStyle = Btn.tBorderStyle.None;
            this.Set_Zoom_XY_Flat.ButtonImage = ((System.Drawing.Image)(resources.GetObject("Set_Zoom_XY_Flat.ButtonImage")));
            this.Set_Zoom_XY_Flat.ButtonImageFit = false;
            this.Set_Zoom_XY_Flat.ButtonSecondImage = null;
            this.Set_Zoom_XY_Flat.ForeColor = System.Drawing.Color.White;
            this.Set_Zoom_XY_Flat.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_XY_Flat.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_XY_Flat.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_XY_Flat.Name = "Set_Zoom_XY_Flat";
            this.Set_Zoom_XY_Flat.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.Set_Zoom_XY_Flat.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.Set_Zoom_XY_Flat.StayDown = false;
            this.Set_Zoom_XY_Flat.TransparentImage = false;
            this.Set_Zoom_XY_Flat.Click += Set_Zoom_XY_Flat_Click;
            // 
            // Set_Zoom_XZ_Flat_btn4
            // 
            resources.ApplyResources(this.Set_Zoom_XZ_Flat_btn4, "Set_Zoom_XZ_Flat_btn4");
            this.Set_Zoom_XZ_Flat_btn4.BackColor = System.Drawing.Color.White;
            this.Set_Zoom_XZ_Flat_btn4.BorderColor = System.Drawing.Color.White;
            this.Set_Zoom_XZ_Flat_btn4.BorderRounded = false;
            this.Set_Zoom_XZ_Flat_btn4.BorderStyle = Btn.tBorderStyle.None;
            this.Set_Zoom_XZ_Flat_btn4.ButtonImage = ((System.Drawing.Image)(resources.GetObject("Set_Zoom_XZ_Flat_btn4.ButtonImage")));
            this.Set_Zoom_XZ_Flat_btn4.ButtonImageFit = false;
            this.Set_Zoom_XZ_Flat_btn4.ButtonSecondImage = null;
            this.Set_Zoom_XZ_Flat_btn4.ForeColor = System.Drawing.Color.White;
            this.Set_Zoom_XZ_Flat_btn4.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_XZ_Flat_btn4.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_XZ_Flat_btn4.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_XZ_Flat_btn4.Name = "Set_Zoom_XZ_Flat_btn4";
            this.Set_Zoom_XZ_Flat_btn4.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.Set_Zoom_XZ_Flat_btn4.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.Set_Zoom_XZ_Flat_btn4.StayDown = false;
            this.Set_Zoom_XZ_Flat_btn4.TransparentImage = false;
            this.Set_Zoom_XZ_Flat_btn4.Click += Set_Zoom_XZ_Flat_btn4_Click;
            // 
            // Set_Zoom_nXY_Flatbtn5
            // 
            resources.ApplyResources(this.Set_Zoom_nXY_Flatbtn5, "Set_Zoom_nXY_Flatbtn5");
            this.Set_Zoom_nXY_Flatbtn5.BackColor = System.Drawing.Color.White;
            this.Set_Zoom_nXY_Flatbtn5.BorderColor = System.Drawing.Color.White;
            this.Set_Zoom_nXY_Flatbtn5.BorderRounded = false;
            this.Set_Zoom_nXY_Flatbtn5.BorderStyle = Btn.tBorderStyle.None;
            this.Set_Zoom_nXY_Flatbtn5.ButtonImage = ((System.Drawing.Image)(resources.GetObject("Set_Zoom_nXY_Flatbtn5.ButtonImage")));
            this.Set_Zoom_nXY_Flatbtn5.ButtonImageFit = false;
            this.Set_Zoom_nXY_Flatbtn5.ButtonSecondImage = null;
            this.Set_Zoom_nXY_Flatbtn5.ForeColor = System.Drawing.Color.White;
            this.Set_Zoom_nXY_Flatbtn5.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_nXY_Flatbtn5.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_nXY_Flatbtn5.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_nXY_Flatbtn5.Name = "Set_Zoom_nXY_Flatbtn5";
            this.Set_Zoom_nXY_Flatbtn5.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.Set_Zoom_nXY_Flatbtn5.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.Set_Zoom_nXY_Flatbtn5.StayDown = false;
            this.Set_Zoom_nXY_Flatbtn5.TransparentImage = false;
            this.Set_Zoom_nXY_Flatbtn5.Click += Set_Zoom_nXY_Flatbtn5_Click;
            // 
            // Set_Zoom_ZX_Flat_btn6
            // 
            resources.ApplyResources(this.Set_Zoom_ZX_Flat_btn6, "Set_Zoom_ZX_Flat_btn6");
            this.Set_Zoom_ZX_Flat_btn6.BackColor = System.Drawing.Color.White;
            this.Set_Zoom_ZX_Flat_btn6.BorderColor = System.Drawing.Color.White;
            this.Set_Zoom_ZX_Flat_btn6.BorderRounded = false;
            this.Set_Zoom_ZX_Flat_btn6.BorderStyle = Btn.tBorderStyle.None;
            this.Set_Zoom_ZX_Flat_btn6.ButtonImage = ((System.Drawing.Image)(resources.GetObject("Set_Zoom_ZX_Flat_btn6.ButtonImage")));
            this.Set_Zoom_ZX_Flat_btn6.ButtonImageFit = false;
            this.Set_Zoom_ZX_Flat_btn6.ButtonSecondImage = null;
            this.Set_Zoom_ZX_Flat_btn6.ForeColor = System.Drawing.Color.White;
            this.Set_Zoom_ZX_Flat_btn6.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_ZX_Flat_btn6.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_ZX_Flat_btn6.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_ZX_Flat_btn6.Name = "Set_Zoom_ZX_Flat_btn6";
            this.Set_Zoom_ZX_Flat_btn6.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.Set_Zoom_ZX_Flat_btn6.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.Set_Zoom_ZX_Flat_btn6.StayDown = false;
            this.Set_Zoom_ZX_Flat_btn6.TransparentImage = false;
            this.Set_Zoom_ZX_Flat_btn6.Click += Set_Zoom_ZX_Flat_btn6_Click;
            // 
            // Set_Zoom_ZY_Flatbtn7
            // 
            resources.ApplyResources(this.Set_Zoom_ZY_Flatbtn7, "Set_Zoom_ZY_Flatbtn7");
            this.Set_Zoom_ZY_Flatbtn7.BackColor = System.Drawing.Color.White;
            this.Set_Zoom_ZY_Flatbtn7.BorderColor = System.Drawing.Color.White;
            this.Set_Zoom_ZY_Flatbtn7.BorderRounded = false;
            this.Set_Zoom_ZY_Flatbtn7.BorderStyle = Btn.tBorderStyle.None;
            this.Set_Zoom_ZY_Flatbtn7.ButtonImage = ((System.Drawing.Image)(resources.GetObject("Set_Zoom_ZY_Flatbtn7.ButtonImage")));
            this.Set_Zoom_ZY_Flatbtn7.ButtonImageFit = false;
            this.Set_Zoom_ZY_Flatbtn7.ButtonSecondImage = null;
            this.Set_Zoom_ZY_Flatbtn7.ForeColor = System.Drawing.Color.White;
            this.Set_Zoom_ZY_Flatbtn7.InactiveBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_ZY_Flatbtn7.InactiveBorderColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_ZY_Flatbtn7.InactiveForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
            this.Set_Zoom_ZY_Flatbtn7.Name = "Set_Zoom_ZY_Flatbtn7";
            this.Set_Zoom_ZY_Flatbtn7.SelectedBackColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(128)));
            this.Set_Zoom_ZY_Flatbtn7.SelectedForeColor = Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
            this.Set_Zoom_ZY_Flatbtn7.StayDown = false;
            this.Set_Zoom_ZY_Flatbtn7.TransparentImage = false;
            this.Set_Zoom_ZY_Flatbtn7.Click += Set_Zoom_ZY_Flatbtn7_Click;
            // 
            // SolidGraphics
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(G40_off_btn);
            this.Controls.Add(this.Set_Zoom_flat_panel);
            this.Controls.Add(this.Set_Extra_Zoom_panel);
            this.Controls.Add(this.mouserotateclick);
            this.Controls.Add(this.Extra_Zoom_render_bnt);
            this.Controls.Add(this.Error_info_Panel);
            this.Controls.Add(this.View_Tool_panel);
            this.Controls.Add(this.GPU_DATA_VIEW);
            this.Controls.Add(this.MeassDataLabel);
            this.Controls.Add(this.MeasBTN);
            this.Controls.Add(this.velretorLabelTime);
            this.Controls.Add(this.ClearGraphBuffBtn);
            this.Controls.Add(this.SelectSectionbtn);
            this.Controls.Add(this.clearLinebtn);
            this.Controls.Add(this.viewMode2Dor3D);
            this.Controls.Add(this.Mcresolutionpanelbtn);
            this.Controls.Add(this.McresolutionPanel);
            this.Controls.Add(this.drwTime);
            this.Controls.Add(this.HqSolidPrBar);
            this.Controls.Add(this.STLandGchangeBtn);
            this.Controls.Add(this.changels_Select_panel);
            this.Controls.Add(this.clearsolid_btn);
            this.Controls.Add(this.view_btn_panel);
            this.Controls.Add(this.clearpanel);
            this.Controls.Add(this.zoompanel);
            this.Controls.Add(this.SelectSectionpanel);
            this.Controls.Add(this.xyzpanel);
            this.Controls.Add(this.error);
            this.Controls.Add(this.rendering);
            this.ForeColor = System.Drawing.Color.Gray;
            this.Name = "SolidGraphics";
            resources.ApplyResources(this, "$this");
            this.AutoValidateChanged += new System.EventHandler(this.SolidGraphics_Leave);
            this.EnabledChanged += new System.EventHandler(this.SolidGraphics_Leave);
            this.SizeChanged += new System.EventHandler(this.SolidGraphics_SizeChanged);
            this.Click += new System.EventHandler(this.errorreq);
            this.DoubleClick += new System.EventHandler(this.ClientPanel_DoubleClick);
            this.Enter += new System.EventHandler(this.SolidGraphics_Enter);
            this.Leave += new System.EventHandler(this.SolidGraphics_Leave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mouseposEna);
            this.MouseLeave += new System.EventHandler(this.SolidGraphics_Leave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.solidposmouse);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mouseposDis);
            this.Validated += new System.EventHandler(this.SolidGraphics_Validated);
            this.Error_info_Panel.ResumeLayout(false);
            this.zoompanel.ResumeLayout(false);
            this.SelectSectionpanel.ResumeLayout(false);
            this.SelectSectionpanel.PerformLayout();
            this.xyzpanel.ResumeLayout(false);
            this.clearpanel.ResumeLayout(false);
            this.view_btn_panel.ResumeLayout(false);
            this.changels_Select_panel.ResumeLayout(false);
            this.McresolutionPanel.ResumeLayout(false);
            this.resolutionpanel1.ResumeLayout(false);
            this.Advancedsteup.ResumeLayout(false);
            this.Auto_onOff_DisEdge_setup.ResumeLayout(false);
            this.View_Tool_panel.ResumeLayout(false);
            this.Set_Extra_Zoom_panel.ResumeLayout(false);
            this.Set_Zoom_flat_panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
