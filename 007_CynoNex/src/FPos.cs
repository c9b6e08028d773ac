/*
 * Shows the positions of one channel's axes in three linked displays: PosAbs, PosRemaind and
 * PosEnd, with the header labels and the work offset combo box above them. The constructor
 * configures the displays and subscribes to many AlnoTo runtime events and control events. Most
 * runtime handlers receive a global axis index. They either filter by channel or search the
 * channel's axis list to find the matching local index, then refresh that axis through the
 * SetAxis* helpers. Changing ChannelIndex clears, refills and redraws all three displays. Two
 * fixed-angle pseudo-axes are kept apart from the real axes at local indices 100 and 101.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;

namespace CynoNex
{
    public partial class FPos : CalraDor.TouchForm
    {
        private bool lastMachine_ChangeByMouse; // Letzte Machine Koordinaten von selber Achse per Mouse gesetzt
        private int lastMachine_AxisLocal = -1; // Letzte Änderung von Machine Koordinaten Achsindex lokal
        private int lastMachine_AxisGlobal = -1; // Letzte Änderung von Machine Koordinaten Achsindex global
        private double lastMachine_ActPos; // Letzte Änderung von Machine Koordinaten Aktualwert
        /// <summary>
        /// Holds whether G53 was last seen as active. The group 0 G-code handler compares it with
        /// the incoming value, and a channel change resets it to false.
        /// </summary>
        private bool bLastAbsG53;
        /// <summary>
        /// Sets how many "G54.1 Pnn" entries GetG54Names adds to the work offset combo box.
        /// </summary>
        private int nrSubWork = TelmeDor.Config.NumberOfSubWorkOffset;
        private bool bMachSelect = false;
        private string strPlane = "";
        private string strCap = "";
        private bool bSetMachinebyProg;
        private bool bsetWork;
        private bool bstepway;
        private bool bNeedSmall = true;
        private bool bIsAxData;
        private int widthG54 = 10;
        private int widthG541 = 10;
        private int scrollsize = TelmeDor.Config.SizeScroll;
        private int initleft = 2;
        private int ax1 = -1;
        private int ax2 = -1;
        private int axLoc1 = -1;
        private int axLoc2 = -1;
        private int axX = -1;
        private int axY = -1;
        private int axZ = -1;
        private int axLocX = -1;
        private int axLocY = -1;
        private int axLocZ = -1;
        private double dRot;
        private const double PIvalue = Math.PI;
        private float textsize = 13;
        private double DivideControls = 0.5;
        private bool bSetOnOff;
        private bool bLoad;
        private bool bDiam;
        private int workoffsetnumber;
        private bool DivideSettings;
        private bool MouseResize;
        SortedList<int, double> AbsPos = new SortedList<int, double>();
        /// <summary>
        /// Holds one relative offset per configured axis, so it is sized by the global axis count
        /// rather than by the channel's axis count.
        /// </summary>
        double[] RelPosOffset = new double[TelmeDor.Config.NumberOfAxes];
        CMath.IntBits[] IntPostype = new CMath.IntBits[5];
        int IntPosValue = 2;
        /// <summary>
        /// The new modifier hides any inherited member with the same name, so code inside this
        /// class sees this field rather than the base member.
        /// </summary>
        new Size WindowSize = new Size(1, 1);

        private Random rand = new System.Random();

        private System.ComponentModel.IContainer components;
        private VelretorMenuItem miposnew;
        private VelretorMenuItem miposmach;
        private VelretorMenuItem miposcar;
        private VelretorMenuItem miposrel;
        private VelretorMenuItem miposdis;
        private VelretorMenuItem miposend;
        private VelretorMenuItem miposprog;
        private VelretorMenuItem miposG40;
        private VelretorMenuItem miposset;
        private VelretorMenuItem miposWrkpc;
        private VelretorMenuItem misubposrest;
        private VelretorMenuItem misubposcurr;
        private VelretorMenuItem misubposonoff;
        private VelretorMenuItem miclearrelpos;
        private VelretorMenuItem miclearrelposnull;
        private VelretorMenuItem misubvisH;
        private VelretorMenuItem misubvisRot;
        private VelretorMenuItem misubnoformat;
        private VelretorMenuItem misubpossetfont;
        private VelretorMenuItem misubposhlp;
        private VelretorMenuItem misubpossetslt;
        private VelretorMenuItem misubpossetmlt;
        private VelretorMenuItem misubpossetblt;
        private VelretorMenuItem misubpossetclt;
        private VelretorMenuItem miAutoChangeMach;
        private VelretorMenuItem misubFixAngleFirst;
        private VelretorMenuItem misubFixAngleSec;
        private VELRETORFontDialog velretorFontDialog1;
        private QuataVelControl PosAbs;
        private QuataVelControl PosRemaind;
        private QuataVelControl PosEnd;
        private VELRETORLabel PosAbsText;
        private VELRETORLabel PosRemaindText;
        private VELRETORLabel PosEndText;
        private VELRETORLabel PosG54;
        private VELRETORLabel PosRemaindAddDel;
        private ComboBox comboWorkNr;

        /// <summary>
        /// The getter simply returns base.Font. The setter also resizes the header labels and the
        /// combo box whenever the name, size or style differs from the current font.
        /// </summary>
        public override Font Font
        {
            set {
                if (Font.Name != value.Name || Font.Size != value.Size || Font.Style != value.Style)
                {
                    // when you setting FormFont Name this property is called
                    textsize = Size.Width / 36;
                    if (textsize < 6)
                        textsize = 6;
                    PosAbsText.Font = new Font(value.Name, textsize, FontStyle.Regular);
                    PosG54.Font = PosAbsText.Font;
                    comboWorkNr.Font = PosG54.Font;
                    // The end and remaining headers get 90 percent of the absolute header's size;
                    // for example, 15 becomes 13.5.
                    PosEndText.Font = new Font(PosAbsText.Font.Name, (float)(PosAbsText.Font.Size * 0.9), PosAbsText.Font.Style);
                    PosRemaindText.Font = PosEndText.Font;                    
                }
                // Runs even when nothing changed. The comparison above must read base.Font before
                // this assignment replaces it.
                base.Font = value;
            }
            get
            {
                return base.Font;
            }
        }

        /// <summary>
        /// The getter returns base.ChannelIndex. The setter rebuilds the displays only when the
        /// value actually changes, so setting the same channel again does nothing.
        /// </summary>
        public override int ChannelIndex
        {
            set
            {
                if (base.ChannelIndex != value)
                {
                    // Must run before base.ChannelIndex is updated. Inside ClearUnusedControls,
                    // ChannelIndex still names the old channel, and its axis count sets the upper
                    // end of the range to clear.
                    ClearUnusedControls(value);
                    PosAbs.ClearControls(2);
                    PosRemaind.ClearControls(2);
                    PosEnd.ClearControls(2);
                    // Forgets the last G53 state, so the first group 0 G-code event from the new
                    // channel is measured against false.
                    bLastAbsG53 = false;
                    base.ChannelIndex = value;
                    CViewAxisList.FillViewAxisList(this, value);
                    // The softkey form may not exist yet, for example while the constructor runs,
                    // so its channel properties are updated only when it is present.
                    if (softkeyForm != null)
                        SetChannelProp();
                    GetBaseAxisPhysLog();
                    PosAbs.DrawControls(2);
                    PosRemaind.DrawControls(2);
                    PosEnd.DrawControls(2);
                    // The combo list has to be rebuilt because the number of G54.2 entries depends
                    // on the new channel's dynamic work offset setting.
                    GetG54Names();
                }
            }
            get
            {
                return base.ChannelIndex;
            }
        }
        
        /// <summary>
        /// Fills the work offset combo box in a fixed order: six entries G54 to G59, then nrSubWork
        /// entries "G54.1 P01" and onward, then eight "G54.2 P1" to "G54.2 P8" entries if the
        /// channel has dynamic work offsets enabled. For example, with nrSubWork 3 and dynamic
        /// offsets on, the list holds 6 + 3 + 8 = 17 items, and index 6 is "G54.1 P01".
        /// </summary>
        private void GetG54Names()
        {
            comboWorkNr.Items.Clear();
            for (int i = 0; i < 6; i++)
            {
                comboWorkNr.Items.Add("G" + (54+i));
            }
            for (int i = 1; i < nrSubWork+1; i++)
            {
                // PadLeft pads to at least two digits but never cuts. So 5 becomes "P05", 12 stays
                // "P12", and 100 would stay "P100".
                comboWorkNr.Items.Add("G54.1 P" + i.ToString().PadLeft(2, '0'));
            }
            int nrDynWorkoff = 0;
            if (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex])
                nrDynWorkoff = 8;
            for (int i = 1; i < nrDynWorkoff + 1; i++)
            {
                comboWorkNr.Items.Add("G54.2 P" + i);
            }
            // Turning off IntegralHeight lets the drop-down keep its height instead of snapping to
            // whole items, and only seven rows show before it scrolls.
            comboWorkNr.IntegralHeight = false;
            comboWorkNr.MaxDropDownItems = 7;

        }

        /// <summary>
        /// Removes the display entries that the old channel used but the new channel does not have.
        /// ChannelIndex still holds the old channel here. For example, going from a channel with 5
        /// axes to one with 3 clears entries 3 and 4. If the new channel has as many axes or more,
        /// the loop does not run.
        /// </summary>
        private void ClearUnusedControls(int NewChannelIndex)
        {
            // Returns without clearing anything when the axis list has no entry for the current
            // channel index.
            if (AlnoTo.Channel.Positions.ChannelAxisList.Count <= ChannelIndex)
                return;
            int lastUsed = AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count;
            int NewLastUsed = AlnoTo.Channel.Positions.ChannelAxisList[NewChannelIndex].Count;
            for (int j = NewLastUsed; j < lastUsed; j++)
            {
                PosAbs.ClearFromList(j);
                PosRemaind.ClearFromList(j);
                PosEnd.ClearFromList(j);
            }
        }

        /// <summary>
        /// Builds the form for a given index, channel, form class and comment. It configures the
        /// three position displays, wires the runtime, label, menu and display events, and sets the
        /// timer. FormClass is set to Normal before InitializeComponent and only afterwards to the
        /// requested class.
        /// </summary>
        public FPos(int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment)
		{
			FormClass = FormClassEnum.Normal;
			InitializeComponent();
            misubpossetfont.Enabled = false;
            EnableChWinAuto = true;
            captionBar.MoveBtnVisible = true;
            COffset_Language.Culture = Language.Culture;
            velretorFontDialog1 = new VELRETORFontDialog(this);
			Index = initIndex;
			FormClass = initFormclass;
			// Goes through the ChannelIndex setter, which clears and redraws the displays. So
			// InitializeComponent must already have created them at this point.
			ChannelIndex = initChIndex;
            comboWorkNr.Visible = false;
            HelpId = "400";
			SetLanguageModified();
            miAutoChangeMach.Checked = AutoChangeMachPos;
            miAutoChangeMach.Command += new VelretorMenuItem.tCommand(miAutoChangeMach_Command);
            PosAbs.InitLeft = initleft;
            // ShowCurrentValue maps as follows: any value above 0 shows the current value, and 4
            // also draws a border. Value 1 aligns it left and 2 aligns it right. Every other
            // value, including 3 and 4, centers it.
            if (ShowCurrentValue > 0)
                PosAbs.CurrentValueShow = true;
            else
                PosAbs.CurrentValueShow = false;
            if (ShowCurrentValue == 4)
                PosAbs.CurrentValueBorder = true;
            else
                PosAbs.CurrentValueBorder = false;
            if (ShowCurrentValue == 1)
                PosAbs.CurrentValueAlignH = TextAlignH.Left;
            else if (ShowCurrentValue == 2)
                PosAbs.CurrentValueAlignH = TextAlignH.Right;
            else
                PosAbs.CurrentValueAlignH = TextAlignH.Center;
            PosRemaindText.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            PosAbsText.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            PosEndText.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;

            // If reading the debug flag throws, the error is swallowed and the item keeps its
            // designer state.
            try
            {
                misubnoformat.Checked = TelmeDor.Config.GetDebug;
            }
            catch
            {
            
            }
            PosEnd.VisibleHashMark = true;
            // The remaining display shows unformatted real values only while the no-format item is
            // checked.
            PosRemaind.VisibleRealValue = misubnoformat.Checked;
            PosAbs.CurrentControlNeeded = true;
            PosAbs.VisibleLimit = ShowLimit;

            PosAbs.MiddleBorder = true;
            PosEnd.MiddleBorder = true;
            PosRemaind.MiddleBorder = true;
            // Only PosAbs is given true here. PosAbs is also the only display with control
            // numbering, location calculation and the graph enabled, while the other two are
            // configured as followers.
            PosAbs.SetChannelIndex(initChIndex, true);
            PosEnd.SetChannelIndex(initChIndex, false);
            PosRemaind.SetChannelIndex(initChIndex, false);
            PosAbs.SetCalcFontEnabled(true);
            PosEnd.SetCalcFontEnabled(true);
            PosRemaind.SetCalcFontEnabled(true);
            PosAbs.SetCalcControlNumberEnable(true);
            PosRemaind.SetCalcControlNumberEnable(false);
            PosEnd.SetCalcControlNumberEnable(false);
            PosAbs.SetCalcControlLocationEnable(true);
            PosRemaind.SetCalcControlLocationEnable(false);
           PosEnd.SetCalcControlLocationEnable(false);
            PosAbs.SetEnabledGraph(true);
            PosRemaind.SetEnabledGraph(false);
            PosEnd.SetEnabledGraph(false);
            PosAbs.SetLengthFrac(-1, AlnoTo.Parameters.Params.ChIncrement[ChannelIndex]);
            PosRemaind.SetLengthFrac(-1, AlnoTo.Parameters.Params.ChIncrement[ChannelIndex]);
            PosEnd.SetLengthFrac(-1, AlnoTo.Parameters.Params.ChIncrement[ChannelIndex]);

            GetG54Names();
            Comment = initComment;
            Caption = COffset_Language.Absolut_position;
            miposset.Enabled = false;
			Activated += new EventHandler(FPos_Activated);
			AlnoTo.Common.State.EventRTInit += new AlnoTo.Common.State.EventRTInitDelegate(RtInterface_EventRTInit);
            AlnoTo.Measure.Axes.EventRefOk += new AlnoTo.Measure.Axes.EventRefOkDelegate(RtInterface_EventRefOk);
            AlnoTo.Measure.Axes.EventMtnDis += new AlnoTo.Measure.Axes.EventMtnDisDelegate(RtInterface_EventMtnDis);
            AlnoTo.Measure.Axes.EventAxisLock += new AlnoTo.Measure.Axes.EventAxisLockDelegate(RtInterface_EventAxisLock);
            AlnoTo.Measure.Axes.EventStatus += new AlnoTo.Measure.Axes.EventStatusDelegate(RtInterface_EventStatus);
			AlnoTo.Channel.ModalInfo.EventGCode += new AlnoTo.Channel.ModalInfo.EventGCodeDelegate(RtInterface_EventGCode);
            AlnoTo.Channel.State.EventOperationModes += new AlnoTo.Channel.State.EventOperationModesDelegate(RtInterface_EventOperationModes);
			AlnoTo.Channel.Positions.EventAxisChange += new AlnoTo.Channel.Positions.EventAxisChangeDelegate(RtInterface_EventAxisChange);
            AlnoTo.Channel.Positions.EventPosAxDescChange += new AlnoTo.Channel.Positions.EventPosAxDescDelegate(Positions_EventPosAxDescChange);
            AlnoTo.Common.State.EventEmg += new AlnoTo.Common.State.EventEmgDelegate(State_EventEmg);
            AlnoTo.Measure.Axes.EventAxisDiam += new AlnoTo.Measure.Axes.EventAxisDiamDelegate(RtInterface_EventAxisDiam);
            PosAbs.EventVScrollValue += new QuataVelControl.EventVScrollValueDelegate(EventVScrollValue);
            PosRemaind.EventVScrollValue += new QuataVelControl.EventVScrollValueDelegate(EventVScrollValue);
            PosEnd.EventVScrollValue += new QuataVelControl.EventVScrollValueDelegate(EventVScrollValue);

            // Goes through the Font override above, which recalculates the header font sizes from
            // the current form width.
            Font = new Font(Config.FontNameOnlyNr, Font.Size, Config.FontStyleForNumber);

            PosRemaindAddDel.Click += new EventHandler(PosRemaindAddDel_Click);
            PosRemaindAddDel.DoubleClick += new EventHandler(PosRemaindAddDel_DoubleClick);
            PosG54.Click += new EventHandler(Label_Click);
            PosG54.DoubleClick += new EventHandler(PosG54_DoubleClick);
            PosAbsText.Click += new EventHandler(Label_Click);
            PosAbsText.DoubleClick += new EventHandler(PosAbsText_DoubleClick);
            PosRemaindText.Click += new EventHandler(Label_Click);
            PosEndText.Click += new EventHandler(Label_Click);

            PosAbs.EventChangeMachPos += new QuataVelLabel.EventChangeMachPosDelegate(PosAbs_EventChangeMachPos);
            PosAbs.EventTextBoxEnter += new QuataVelControl.EventTextBoxEnterDelegate(PosAbs_EventTextBoxEnter);
            PosAbs.EventTextBoxMove += new QuataVelControl.EventTextBoxMoveDelegate(EventTextBoxMove);
            PosAbs.EventTextBoxOpened += new QuataVelControl.EventTextBoxOpenedDelegate(EventTextBoxOpened);
            PosEnd.EventTextBoxEnter += new QuataVelControl.EventTextBoxEnterDelegate(PosEnd_EventTextBoxEnter);
            PosEnd.EventTextBoxMove += new QuataVelControl.EventTextBoxMoveDelegate(EventTextBoxMove);
            PosEnd.EventTextBoxOpened += new QuataVelControl.EventTextBoxOpenedDelegate(EventTextBoxOpened);
            PosAbs.EventFontReSize += new QuataVelControl.EventFontReSizeDelegate(PosAbs_EventFontReSize);
            PosRemaind.EventFontReSize += new QuataVelControl.EventFontReSizeDelegate(PosRemaind_EventFontReSize);
            PosEnd.EventFontReSize += new QuataVelControl.EventFontReSizeDelegate(PosEnd_EventFontReSize);
            PosAbs.EventChangeLocation += new QuataVelControl.EventChangeLocationDelegate(PosAbs_EventChangeLocation);

            COffset.EventChange5AxFixAngleProperty += new COffset.EventChange5AxFixAnglePropertyDelegate(COffset_EventChange5AxFixAngleProperty);

            // The timer is set to 50 ms only off the CE platform. On CE the inherited interval is
            // left unchanged.
            if (!TelmeDor.Config.GetPlatformCE)
            {
                TimerInterval = 50;
            }
            TimerTick += new TelmeDor.VELRETORFormPanel.TimerEvent(FPos_TimerTick);
            SetMyFormStyle();
            misubvisH.EventDown += new VelretorMenuItem.EventDownDelegate(misubvisH_EventDown);
            misubvisH.EventUp += new VelretorMenuItem.EventUpDelegate(misubvisH_EventUp);
            misubvisRot.EventDown += new VelretorMenuItem.EventDownDelegate(misubvisRot_EventDown);
            misubvisRot.EventUp += new VelretorMenuItem.EventUpDelegate(misubvisRot_EventUp);
		}
        
        
        /// <summary>
        /// Overrides the base method with an empty body and does not call base, so no resize logic
        /// runs through this override.
        /// </summary>
        public override void DoResizeControls()
        {
              
        }

        /// <summary>
        /// Empty override that does not call base, so no original sizes are stored for this form.
        /// </summary>
        public override void StoreOriginalSizes()
        {
                    

        }

        /// <summary>
        /// Applies the base style first and then this form's own colors, so the local colors take
        /// precedence.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }

        /// <summary>
        /// Copies the form colors onto the client panel, the labels and the three displays, and
        /// gives the combo box the edit colors. It then recolors every axis label of the current
        /// channel. Suspending layout keeps these many property changes from triggering repeated
        /// layouts.
        /// </summary>
        private void SetMyFormStyle()
        {
            SuspendLayout();
            ClientPanel.BackColor = BackColor;
            PosG54.SetColors(BackColor, ForeColor, CalraDor.Display.ColorActiveBorder);
            PosAbsText.SetColors(BackColor, ForeColor, CalraDor.Display.ColorActiveBorder);
            PosEndText.SetColors(BackColor, ForeColor, CalraDor.Display.ColorActiveBorder);
            PosRemaindText.SetColors(BackColor, ForeColor, CalraDor.Display.ColorActiveBorder);
            PosRemaindAddDel.SetColors(BackColor, ForeColor, CalraDor.Display.ColorActiveBorder);
            PosAbs.BackColor = BackColor;
            PosAbs.ForeColor = ForeColor;
            PosRemaind.BackColor = BackColor;
            PosRemaind.ForeColor = ForeColor;
            PosEnd.BackColor = BackColor;
            PosEnd.ForeColor = ForeColor;
            comboWorkNr.BackColor = CalraDor.Display.ColorEditBack; 
            comboWorkNr.ForeColor = CalraDor.Display.ColorEditText;
            // Recolors axis labels only when the axis list exists and the channel index is within
            // its range. Otherwise the label loop is skipped.
            if (AlnoTo.Channel.Positions.ChannelAxisList != null && AlnoTo.Channel.Positions.ChannelAxisList.Count > ChannelIndex && ChannelIndex >= 0)
            {
                int globalIndex = 0;
                for (int localIndex = 0; localIndex < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; localIndex++)
                {
                    globalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localIndex, ChannelIndex);
                    SetAxisLabelColor(globalIndex, localIndex);
                }
            }
            ResumeLayout();
        }

        /// <summary>
        /// For this channel, shows or hides the two fixed-angle pseudo-axes at local indices 100
        /// and 101. For each enabled one, it sets the label (AngleDir 2 gives Rβ, 3 gives Rγ, any
        /// other value gives Rα), makes it rotary and writable, and adds a visibility toggle to the
        /// on/off menu. A disabled angle is only hidden; its menu item is left in place.
        /// </summary>
        private void COffset_EventChange5AxFixAngleProperty(int indexCh)
        {            
            if (indexCh == ChannelIndex)
            {
                string strAngle = "xx";
                // The saved visibility is read from form property key (axis count + 10). For
                // example, with 4 real axes the first angle uses key 14 and the second uses key
                // 15.
                if (COffsetInterface.Ax5FixAngleFirst[ChannelIndex].Enabled)
                {                    
                    PosAbs.SetLocalAxisIndex(100);
                    PosAbs.SetPropertyRefOK(100, true);
                    if (COffsetInterface.Ax5FixAngleFirst[ChannelIndex].AngleDir == 2) strAngle = "Rβ";
                    else if (COffsetInterface.Ax5FixAngleFirst[ChannelIndex].AngleDir == 3) strAngle = "Rγ";
                    else strAngle = "Rα";                        
                    PosAbs.SetTextAxis(100, strAngle);
                    PosAbs.SetLinear(100, false);
                    PosAbs.SetTextBoxWriteEnable(100, true);
                    PosRemaind.SetLocalAxisIndex(100);
                    PosEnd.SetLocalAxisIndex(100);
                    PosEnd.SetTextBoxWriteEnable(100, true);
                    // The menu item is created once and kept in a field, so the EventUp handler is
                    // attached only on first creation and not again on later property changes.
                    VelretorMenuItem misubnew = misubFixAngleFirst;
                    bool bNewItem = misubnew == null;
                    if (bNewItem)
                        misubnew = new VelretorMenuItem();
                    misubnew.Text = strAngle + " " + COffset_Language.WindowPosVisOnOff;
                    misubnew.MenuImage = null;
                    misubnew.Type = VelretorMenuItem.tItemMode.Check;
                    misubnew.Checked = true;
                    int localAxIndex = AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count;
                    bool bVis = true;
                    try
                    {
                        // An empty stored value, or one that Convert.ToBoolean rejects (which
                        // throws and is caught), falls back to visible.
                        string storedVisible = GetFormProperties(localAxIndex + 10);
                        if (storedVisible != "")
                        {
                            bVis = Convert.ToBoolean(storedVisible);
                        }
                        else
                            bVis = true;
                    }
                    catch
                    {
                        bVis = true;
                    }
                    misubnew.Checked = bVis;
                    // Visibility is pushed to all three displays together, and only when PosAbs
                    // disagrees with the saved state.
                    if (PosAbs.GetControlVisible(100) != bVis)
                    {
                        PosAbs.SetControlVisible(100, bVis);
                        PosRemaind.SetControlVisible(100, bVis);
                        PosEnd.SetControlVisible(100, bVis);
                    }
                    misubnew.ItemIndex = 100;
                    if (bNewItem)
                    {
                        misubnew.EventUp += new VelretorMenuItem.EventUpDelegate(misubonoff_EventUp);
                        misubFixAngleFirst = misubnew;
                    }
                    if (!misubposonoff.MenuItems.Contains(misubnew))   // RtInterface_EventRTInit empties the menu
                        misubposonoff.MenuItems.Add(misubnew);
                }
                else
                {
                    // When the first angle is disabled, all three displays hide index 100 if
                    // PosAbs currently shows it.
                    if (PosAbs.GetControlVisible(100))
                    {
                        PosAbs.SetControlVisible(100, false);
                        PosRemaind.SetControlVisible(100, false);
                        PosEnd.SetControlVisible(100, false);
                    }
                }
                // Same steps as for the first angle, using index 101, the misubFixAngleSec field
                // and the next property key.
                if (COffsetInterface.Ax5FixAngleSec[ChannelIndex].Enabled)
                {                    
                    PosAbs.SetLocalAxisIndex(101);
                    if (COffsetInterface.Ax5FixAngleSec[ChannelIndex].AngleDir == 2) strAngle = "Rβ";
                    else if (COffsetInterface.Ax5FixAngleSec[ChannelIndex].AngleDir == 3) strAngle = "Rγ";
                    else strAngle = "Rα";  
                    PosAbs.SetTextAxis(101, strAngle);
                    PosAbs.SetPropertyRefOK(101, true);               
                    PosAbs.SetLinear(101, false);
                    PosAbs.SetTextBoxWriteEnable(101, true);
                    PosRemaind.SetLocalAxisIndex(101);
                    PosEnd.SetLocalAxisIndex(101);
                    PosEnd.SetTextBoxWriteEnable(101, true);
                    VelretorMenuItem misubnew = misubFixAngleSec;
                    bool bNewItem = misubnew == null;
                    if (bNewItem)
                        misubnew = new VelretorMenuItem();
                    misubnew.Text = strAngle + " " + COffset_Language.WindowPosVisOnOff;
                    misubnew.MenuImage = null;
                    misubnew.Type = VelretorMenuItem.tItemMode.Check;
                    misubnew.Checked = true;
                    // One past the first angle's key base, so the two angles never share a saved
                    // visibility slot.
                    int localAxIndex = AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count+1;
                    bool bVis = true;
                    try
                    {
                        string storedVisible = GetFormProperties(localAxIndex + 10);
                        if (storedVisible != "")
                        {
                            bVis = Convert.ToBoolean(storedVisible);
                        }
                        else
                            bVis = true;
                    }
                    catch
                    {
                        bVis = true;
                    }
                    misubnew.Checked = bVis;
                    if (PosAbs.GetControlVisible(101) != bVis)
                    {
                        PosAbs.SetControlVisible(101, bVis);
                        PosRemaind.SetControlVisible(101, bVis);
                        PosEnd.SetControlVisible(101, bVis);
                    }
                    misubnew.ItemIndex = 101;
                    if (bNewItem)
                    {
                        misubnew.EventUp += new VelretorMenuItem.EventUpDelegate(misubonoff_EventUp);
                        misubFixAngleSec = misubnew;
                    }
                    if (!misubposonoff.MenuItems.Contains(misubnew))
                        misubposonoff.MenuItems.Add(misubnew);
                }
                else
                {
                    if (PosAbs.GetControlVisible(101))
                    {
                        PosAbs.SetControlVisible(101, false);
                        PosRemaind.SetControlVisible(101, false);
                        PosEnd.SetControlVisible(101, false);
                    }
                }
            }
        }      

        /// <summary>
        /// Reacts only to changes on this channel. For every local axis it converts to the global
        /// index and refreshes motion disable, reference, lock, status, diameter mode and limit
        /// values. GetBaseAxisPhysLog then runs once after the whole loop.
        /// </summary>
        private void RtInterface_EventAxisChange(int chIndex)
        {
            if (chIndex == ChannelIndex)
            {
                int globalIndex = 0;
                for (int localIndex = 0; localIndex < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; localIndex++)
                {
                    globalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localIndex, ChannelIndex);                    
                    SetAxisMtnDis(globalIndex, localIndex);
                    SetAxisRefOk(globalIndex, localIndex);
                    SetAxisLock(globalIndex, localIndex);
                    SetAxisStatus(globalIndex, localIndex);
                    SetAxisDiam(globalIndex, localIndex);
                    GetAxisLimitValue(globalIndex, localIndex);
                }
                GetBaseAxisPhysLog();
            }
                
        }

        /// <summary>
        /// AxIndex is global. A negative local index means the axis is not part of this channel,
        /// and the event is ignored.
        /// </summary>
        private void Positions_EventPosAxDescChange(int AxIndex, System.EventArgs e)
        {
            int localAxIndex = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(AxIndex, ChannelIndex);
            if (localAxIndex >= 0)
            {
                SetAxisTextUnit(AxIndex, localAxIndex, false);
            }
        }

        /// <summary>
        /// Pushes the machine-on state to PosAbs only when NCplatformID is below 10 and not 3;
        /// other platforms ignore this event. The type argument is not read.
        /// </summary>
        private void State_EventEmg(int type, System.EventArgs e)        
        {            
            if (AlnoTo.Direct.Config.NCplatformID < 10 && AlnoTo.Direct.Config.NCplatformID != 3)
                PosAbs.SetMachineNoEmg(AlnoTo.Common.State.MchOn);
        }

        /// <summary>
        /// The event carries a global axis index with no channel. The loop searches this channel's
        /// axes for a match, refreshes only the first one found, and does nothing for axes of other
        /// channels.
        /// </summary>
        private void RtInterface_EventAxisLock(int AxIndex, System.EventArgs e)
        {
            int globalIndex = 0;
            for (int localIndex = 0; localIndex < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; localIndex++)
            {
                globalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localIndex, ChannelIndex);
                if (globalIndex == AxIndex)
                {
                    SetAxisLock(globalIndex, localIndex);
                    return;
                }
            }
        }

        /// <summary>
        /// If the axis's Diam flag differs from bDiam, GetAxisDiamIs is called and bDiam is
        /// compared with its old value. If it changed, every axis of the channel is refreshed and
        /// the method returns. Otherwise only the matching axis is refreshed. For example, with
        /// bDiam false and the axis switching to Diam, a resulting bDiam of true refreshes all
        /// axes.
        /// </summary>
        private void RtInterface_EventAxisDiam(int AxIndex, System.EventArgs e)
        {
            // This is an exclusive-or: it is true only when the axis flag and bDiam disagree.
            if (AlnoTo.Measure.Axes.AxData[AxIndex].Diam && !bDiam || !AlnoTo.Measure.Axes.AxData[AxIndex].Diam && bDiam)
            {
                bool old = bDiam;
                GetAxisDiamIs();
                if (old != bDiam)
                {
                    int globalIndex;
                    for (int localIndex = 0; localIndex < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; localIndex++)
                    {
                        globalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localIndex, ChannelIndex);
                        SetAxisDiam(globalIndex, localIndex);
                    }
                    return;
                }
            }
            // Fallback path: refreshes just the axis whose global index matches, and does nothing
            // for axes outside this channel.
            for (int localIndex = 0; localIndex < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; localIndex++)
            {
                int globalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localIndex, ChannelIndex);
                if (globalIndex == AxIndex)
                {
                    SetAxisDiam(globalIndex, localIndex);
                    return;
                }
            }
        }

        /// <summary>
        /// Handles modal G-code changes for this channel only. Group 0 may refresh the absolute
        /// header text when the G53 state flips. The work offset group refreshes the full header.
        /// Group 6 refreshes decimal places and text box enabling for every axis. The three checks
        /// are separate ifs, not else-ifs.
        /// </summary>
        private void RtInterface_EventGCode(int chIndex, int Group, int Value, System.EventArgs e)
        {
            if (chIndex != ChannelIndex)
                return;
            if (Group == 0)
            {
                // G53 Aktiv Absolut
                bool ifProgEn = true;
                // The program list check is made only for 53. Any other group 0 value keeps
                // ifProgEn true.
                if (Value == 53)
                {
                    ifProgEn = CheckProgIsEnList(chIndex);
                }
                // Updates only when the G53-active state differs from bLastAbsG53, and never for
                // robot channels. For example, with bLastAbsG53 false and Value 53 allowed by the
                // list check, the text is updated, while Value 54 causes no update.
                if (ifProgEn && ((Value == 53) != bLastAbsG53))
                    if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Robot)
                        SetPosAbsTextOnly();
            }
            if (Group == (int)AlnoTo.Channel.GGroup.WorkOffset) // Nullpunktverschiebung G54-G59
                SetPosAbsText();
            if (Group == 6) // G20/G21 inch/mm
            {
                int globalIndex = 0;
                for (int localIndex = 0; localIndex < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; localIndex++)
                {
                    globalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localIndex, ChannelIndex);
                    SetAxisLengthFrac(globalIndex, localIndex);
                    SetAxisTextBoxEnable(globalIndex, localIndex);
                }
            }

        }

        /// <summary>
        /// Returns the ProgramEnList flag of the program at the current level for the channel's
        /// active mode. It returns true when the level is 0, the list is null or too short, or any
        /// lookup throws.
        /// </summary>
        private bool CheckProgIsEnList(int chIndex)
        {
            bool IsInList = true;
            try
            {
                int PRGprogState = 1;
                // Picks the program state column. MDI is checked first and gives 0, Aut gives 1,
                // and Jog, Incr or Hndl give 2 unless a block search is running, in which case
                // they give 1. Any other state gives 1. If both Mdi and Aut are 1, the result is
                // 0.
                if (AlnoTo.Channel.State.ChMemState[chIndex].Mdi == 1)
                {
                    PRGprogState = 0;
                }
                else if (AlnoTo.Channel.State.ChMemState[chIndex].Aut == 1)
                {
                    PRGprogState = 1;
                }
                else if (AlnoTo.Channel.State.ChMemState[chIndex].Jog == 1 || AlnoTo.Channel.State.ChMemState[chIndex].Incr == 1 ||
                         AlnoTo.Channel.State.ChMemState[chIndex].Hndl == 1)
                {
                    // A block search that is running, meaning neither NoSearch nor SearchCancel,
                    // makes the manual modes use column 1 instead of 2.
                    if (AlnoTo.Channel.BlockSearch.ChProgSearchState[chIndex].SearchState == AlnoTo.Direct.Channel.BlockSearch.BlockSearchState.NoSearch ||
                        AlnoTo.Channel.BlockSearch.ChProgSearchState[chIndex].SearchState == AlnoTo.Direct.Channel.BlockSearch.BlockSearchState.SearchCancel)
                    {
                        PRGprogState = 2;
                    }
                    else
                    {
                        PRGprogState = 1;
                    }
                }
                else
                    PRGprogState = 1;
                int FNprogLevel = AlnoTo.Channel.Programs.ChProgLevelMdiAut[chIndex, PRGprogState].ProgramLevel;
                // PrgList must hold more than FNprogLevel entries. For example, a level of 2 needs
                // a count of at least 3 before PrgList[2] is read.
                if (FNprogLevel > 0 && AlnoTo.Channel.Programs.ChProgLevelMdiAut[chIndex, PRGprogState].PrgList != null && AlnoTo.Channel.Programs.ChProgLevelMdiAut[chIndex, PRGprogState].PrgList.Count > FNprogLevel)
                {
                    IsInList = AlnoTo.Channel.Programs.ChProgLevelMdiAut[chIndex, PRGprogState].PrgList[FNprogLevel].ProgramEnList;
                }
            }
            catch (Exception e)
            {
                // The exception is caught so that a failed lookup leaves the default result of
                // true.
                string str = e.Message;
            }
            return IsInList;
        }

        /// <summary>
        /// Same global-to-local search as the lock handler. Only the first matching axis of this
        /// channel is refreshed, and events for axes of other channels change nothing.
        /// </summary>
        private void RtInterface_EventMtnDis(int AxIndex, System.EventArgs e)
        {
            int globalIndex = 0;
            for (int localIndex = 0; localIndex < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; localIndex++)
            {
                globalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localIndex, ChannelIndex);
                if (globalIndex == AxIndex)
                {
                    SetAxisMtnDis(globalIndex, localIndex);
                    return;
                }
            }
        }

	}
}
