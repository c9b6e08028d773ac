/*
 * Runs a service oscilloscope window: it sets up channel sources, trigger and horizontal scale on
 * Direct.Service.Oscilloscope, shows captured curves in an OscilloscopeCtrl, and reads back
 * channel values at the scroll position or at the vertical marker. Per-channel settings live as
 * text in the oscChannels array. That array is the one source pushed into the service (SetSource)
 * and into the control (OffsetY, unitPerDivY) whenever settings are reset, opened or edited.
 * Settings are stored as line-based .sco files and captures as .csv files, whose header line
 * encodes each channel's settings; both can be opened from the menu or by drag-and-drop. After
 * Start, a timer polls the ready and trigged states, and a ready transition saves CSV data
 * automatically when the form was started through AutomaticScopeStart. The control's events set
 * the scroll-bar range and position, and scroll changes flow back into the control and refresh the
 * value labels through GetCHvalues.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

using MelbeDor;
using TelmeDor;

using AlnoTo;
using Direct = AlnoTo.Direct;

using CalraDor;

namespace ServiceApps
{
  /// <summary>
  /// Touch form that hosts the oscilloscope view, a side panel with Channel, Trigger and Horizontal
  /// tabs, and menu commands for new, open, save, start, stop, markers and export.
  /// </summary>
  public class NewOscilloscopeForm : TouchForm
  {
    #region MyRegion
    /// <summary>
    /// Path of the .sco file that CheckScopeFileStart opens on load; SaveScopeDataAutomatic also
    /// writes its CSV files into this file's directory.
    /// </summary>
    public static string AutomaticScopeFile = "";
    /// <summary>
    /// When true and AutomaticScopeFile names an existing .sco file, OnLoad opens those settings
    /// and starts a capture at once.
    /// </summary>
    public static Boolean AutomaticScopeStart = false;
    public static Boolean AutomaticPoslogDuringTrigger = false;
    #endregion
    /// <summary>
    /// A NumberFormatInfo built with the default constructor carries invariant settings, so numbers
    /// formatted or parsed with it always use '.' as the decimal separator, whatever the UI culture
    /// is.
    /// </summary>
    static NumberFormatInfo nfi = new NumberFormatInfo();
    
    /// <summary>
    /// The fields get their defaults before InitializeComponent, because the designer-wired events
    /// can fire while controls are created. Then the channel count is taken from the control, the
    /// per-channel array and lists are sized, the initial sec/div is pushed, the last file path is
    /// read from the registry, and the localized texts are applied.
    /// </summary>
    public NewOscilloscopeForm()
      : base()
    {
      // Default of four channels, which matches the designer maxima of the up/down controls; it
      // stays 4 if reading the control's channel count below throws.
      maxCh = 4;
      // Fallback ring length used by GetCHvalues to wrap positions; InitNumberOfData replaces it
      // when the control answers.
      datalength = 65535;
      markerval = "";
      bFirstErr = false;
      bNew = true;
      strPathSco = "";
      markerMoveMul = 1;
      bValueOrText = true;
      strSec = "[sec]";
      strError = "error";
      strDiff = "diff";
      strValue = "Value";
      strText = "Text";
      strMarker = "marker";
      strMarkerV = "MarkerV";
      strOffsY = "Offset Y [div]:     globalY: ";
      arrayTriggerDir = new string[] { "Up", "Down", "Manual" };
      brushBack = new SolidBrush(Color.White);
      brushText = new SolidBrush(Color.Black);
      iOneHeight = new SizeF(0, 0);
      ChannelIndex = -1;
      InitializeComponent();

      SetMultiChannel = false;
      MultiChannel = false;

      AutoDrawCaption = false;
      this.Caption = "Oscilloscope";

      this.upDownCH.TextBeforeValue = "Channel";
      this.captionBar.MoveBtnVisible = true;
      this.hScrollBar1.LargeChange = 50;
      this.openFileDialog1.Filter = CommonText.TextFilesFilterSco + "|" + CommonText.TextFilesFilterAll;
      this.saveFileDialog1.Filter = CommonText.TextFilesFilterSco;

      // The time slice is scaled by 10^-6; for example 1000 becomes 0.001, which is the designer's
      // default sample-rate text.
      double timeslice = Config.RT_TimeSlice * 0.000001;
      // ToString uses the current culture, so a decimal comma is turned into '.' to match the
      // invariant parsing used elsewhere.
      this.SampleRateTextBox.Text = timeslice.ToString().Replace(",", ".");
      // The sample rate is not user-editable; code sets it from the time slice in the constructor,
      // in miNew_Command and after opening settings.
      SampleRateTextBox.ReadOnly = true;
      // The base form's timer event toggles the side panel; button1_Click only enables that timer.
      TimerTick += new TelmeDor.VELRETORFormPanel.TimerEvent(NewOscilloscopeForm_TimerTick);

      // If the control or the service throws here, maxCh and datalength keep their defaults and
      // the form still opens.
      try
      {
        this.maxCh = this.oscilloscopeCtrl1.channels.Length;

        // Clears the service's oscilloscope parameters before this form pushes its own sources and
        // trigger settings.
        Direct.Service.Oscilloscope.ResetParameters();

        this.oscilloscopeCtrl1.SetSampleRate(timeslice);
        datalength = this.oscilloscopeCtrl1.InitNumberOfData;
      }
      catch { }

      // The maxima follow the real channel count, so the 1-based pickers can never select a
      // channel beyond the oscChannels array.
      this.TriggerSelector.Maximum = this.maxCh;
      this.upDownTrigger.Maximum = this.maxCh;
      this.upDownCH.Maximum = this.maxCh;

      // OscChannelData is used as a value type: the array elements exist without allocation and
      // are changed in place through indexing and ref.
      this.oscChannels = new OscChannelData[maxCh];
      for (int i = 0; i < this.oscChannels.Length; i++)
        this.oscChannels[i].Init();

      this.ChSourcePick.SetInitControls();
      this.ChSourcePick.EnableInfoCtrl();

      // The Chselect list gets one entry per channel; setting SelectedIndex to 0 raises
      // Chselect_SelectedIndexChanged, which sets selCh to 0 and loads channel 1 into the picker.
      this.Chselect.Items.Clear();
      for (int i = 0; i < this.maxCh; i++)
        this.Chselect.Items.Add("Channel" + (i + 1));
      this.Chselect.SelectedIndex = 0;

      // The last trigger direction entry is Manual, so a new form starts with manual triggering
      // through triggerDirCombo_SelectedValueChanged.
      this.triggerDirCombo.SelectedIndex = this.triggerDirCombo.Items.Count - 1;
      // The sec/div box starts at one sample period, and that period is also its lower limit and
      // its step.
      this.timePerDivBox.Text = this.SampleRateTextBox.Text;

      this.timePerDivBox.ValueMinimum = timeslice;
      this.timePerDivBox.ValueStep = timeslice;

      // The handler is called directly so that the control receives the initial SecPerDivX without
      // waiting for user validation.
      this.timePerDivBox_Validated(null, null);
      RegistryRead();

      // Runs after Chselect was filled, so it takes the branch that replaces the item texts in
      // place and keeps the current selection.
      this.SetLanguageModified();
      SetMyFormStyle();

      SendShowKeyboardVisible = true;
      this.ServiceWindow = true;
      EnableCaptionTextCutoff = true;

      // The diff label also paints coloured channel swatches over its text; see labelChDiff_Paint.
      labelChDiff.Paint += new PaintEventHandler(labelChDiff_Paint);
    }

    /// <summary>
    /// Set by CheckScopeFileStart after an automatic start; while it is true, each switch of
    /// readyBox to checked saves the capture to a CSV file.
    /// </summary>
    Boolean bStartRecord;
    /// <summary>
    /// Zero-based index of the channel shown in the Channel tab; upDownCH and Chselect both write
    /// it.
    /// </summary>
    int selCh;
    OscChannelData[] oscChannels;
    /// <summary>
    /// Cached number of captured points; SetScrollMin resets it to 0 so that the next GetCHvalues
    /// reloads NumberOfData and TriggerPos.
    /// </summary>
    int maxPointNr;

    int maxCh;
    int datalength;
    /// <summary>
    /// Vertical marker time formatted with four decimals and '.', used in labelYsec.
    /// </summary>
    string markerval;
    /// <summary>
    /// Makes sure the scroll error message box appears only for the first failure; later failures
    /// are only logged.
    /// </summary>
    Boolean bFirstErr;
    /// <summary>
    /// True until a settings file has been opened; while true, the save dialogs propose the caption
    /// instead of the last file's name.
    /// </summary>
    Boolean bNew;
    /// <summary>
    /// Last opened settings file path, stored in the registry value PathScope; the file dialogs
    /// start from its directory.
    /// </summary>
    string strPathSco;

    /// <summary>
    /// Step in pixels for marker moves by arrow keys, set by the 1, 5, 10 and 25 px menu items.
    /// </summary>
    int markerMoveMul;

    /// <summary>
    /// True shows the sampled values in the channel value labels; false shows each channel's source
    /// description instead.
    /// </summary>
    Boolean bValueOrText;

    /// <summary>
    /// Localized text fragments for composed labels; SetLanguageModified overwrites these English
    /// defaults.
    /// </summary>
    string strSec;
    string strError;
    string strDiff;
    string strValue;
    string strText;
    string strMarker;
    string strMarkerV;
    string strOffsY;

    /// <summary>
    /// Fixed English keys that .sco files store for the trigger direction; the index matches
    /// triggerDirCombo, so the files do not depend on the UI language.
    /// </summary>
    string[] arrayTriggerDir;

    /// <summary>
    /// Empty override; this form places its labels itself in OnLoad and OnResize.
    /// </summary>
    public override void DoResizeControls() { }

    public override void StoreOriginalSizes() { }

    /// <summary>
    /// Applies the base style first and then this form's colours, so the channel colours are not
    /// overwritten by the generic style.
    /// </summary>
    public override void SetFormStyle()
    {
      base.SetFormStyle();
      SetMyFormStyle();
    }

    /// <summary>
    /// Copies the form colours onto the tab pages and fixed labels, and colours each channel label
    /// with its trace colour.
    /// </summary>
    private void SetMyFormStyle()
    {
      this.SuspendLayout();
      DataPages.BackColor = this.BackColor;
      DataPages.ForeColor = this.ForeColor;
      foreach (Control c in this.DataPages.Controls)
      {
        c.BackColor = this.BackColor;
        c.ForeColor = this.ForeColor;
      }

      // The source picker's background shows the selected channel's trace colour.
      ChSourcePick.BackColor = oscilloscopeCtrl1.channels[selCh].Color;
      ChSourcePick.BorderStyle = BorderStyle.FixedSingle;

      // Only eight channel labels exist, so the loop stops at 8 even if the control reports more
      // channels.
      VELRETORLabel[] labCh = new VELRETORLabel[] { labelCh1color, labelCh2color, labelCh3color, labelCh4color, labelCh5color, labelCh6color, labelCh7color, labelCh8color };
      for (int ch = 0; ch < 8 && ch < this.maxCh; ch++)
      {
        Color ccolor = oscilloscopeCtrl1.channels[ch].Color;
        // Relative luminance picks a readable text colour: yellow (255,255,0) gives about 236.6,
        // above 128, so black text; blue (0,0,255) gives about 18.4, so white text.
        double sum = 0.2126 * ccolor.R + 0.7152 * ccolor.G + 0.0722 * ccolor.B;
        Color fcolor = Color.White;
        if (sum > 128)
          fcolor = Color.Black;
        labCh[ch].ForeColor = fcolor;
        labCh[ch].BackColor = ccolor;
      }

      btnChTextValue.BackColor = SystemColors.ControlLight;
      btnChTextValue.ForeColor = SystemColors.WindowText;

      this.label1.ForeColor = this.ForeColor;
      this.label10.ForeColor = this.ForeColor;
      this.label11.ForeColor = this.ForeColor;
      this.label15.ForeColor = this.ForeColor;
      this.label16.ForeColor = this.ForeColor;
      this.label17.ForeColor = this.ForeColor;
      this.label18.ForeColor = this.ForeColor;
      this.label19.ForeColor = this.ForeColor;
      this.markVer_Text.ForeColor = this.ForeColor;
      this.chStartBox.ForeColor = this.ForeColor;
      this.triggedBox.ForeColor = this.ForeColor;
      this.readyBox.ForeColor = this.ForeColor;
      this.dotsOnlyBox.ForeColor = this.ForeColor;

      this.timePerDivBox.BackColor = this.BackColor;
      this.triggerLevelBox.BackColor = this.BackColor;
      this.UnitPerDivYBox.BackColor = this.BackColor;
      this.OffsetYBox.BackColor = this.BackColor;
      this.upDownCH.BackColor = SystemColors.Window;
      this.upDownTrigger.BackColor = SystemColors.Window;

      this.ResumeLayout();
    }

    /// <summary>
    /// Rebuilds every visible text from the language resources; it runs in the constructor and
    /// again whenever the language changes.
    /// </summary>
    protected override void SetLanguageModified()
    {
      MelbeDor.PLC_Language.Culture = TelmeDor.Language.Culture;

      // Items are replaced in place when they exist, so the count and the selected index survive a
      // language switch.
      if (this.Chselect.Items.Count == 0)
      {
        for (int i = 0; i < this.maxCh; i++)
          this.Chselect.Items.Add(ResourceDirectory.FormChannel + (i + 1));
      }
      else
      {
        for (int i = 0; i < this.maxCh; i++)
          this.Chselect.Items[i] = ResourceDirectory.FormChannel + (i + 1);
      }
      this.openFileDialog1.Filter = CommonText.TextFilesFilterSco + "|" + CommonText.TextFilesFilterAll;
      this.saveFileDialog1.Filter = CommonText.TextFilesFilterSco;
      this.Caption = PLC_Language.ServiceOscilloscope;
      this.Text = PLC_Language.ServiceOscilloscope;
      this.upDownCH.TextBeforeValue = ResourceDirectory.FormChannel;
      this.strError = ResourceDirectory.ErrorText;

      this.strDiff = PLC_Language.ServiceMenuDiff;
      this.strSec = "[" + PLC_Language.ServiceUnitSec + "]";
      this.strMarker = PLC_Language.ServiceMenuMarker.ToLower();
      this.strMarkerV = PLC_Language.ServiceMenuMarkerV;
      this.strValue = PLC_Language.ServiceValue;
      this.strText = PLC_Language.ServiceText;
      this.strOffsY = string.Format(PLC_Language.ServiceMenuOffset, "Y") + " [" + PLC_Language.ServiceUnitDiv + "]:     " + PLC_Language.ServiceGlobalYOffset + ": ";
      this.ChannelsPage.Text = PLC_Language.ServiceCh;
      this.label15.Text = PLC_Language.ServiceMenuTrigger + ":";
      this.TrigPage.Text = PLC_Language.ServiceMenuTrigger;
      this.HorizontalPage.Text = PLC_Language.ServiceHorizontal;
      // The direction texts are only display texts; saving and loading use arrayTriggerDir, whose
      // order Up, Down, Manual must stay aligned with indices 0 to 2.
      if (triggerDirCombo.Items.Count == 0)
      {
        this.triggerDirCombo.Items.Add(PLC_Language.ServiceDirUp);
        this.triggerDirCombo.Items.Add(PLC_Language.ServiceDirDown);
        this.triggerDirCombo.Items.Add(PLC_Language.ServiceDirManual);
      }
      else
      {
        this.triggerDirCombo.Items[0] = PLC_Language.ServiceDirUp;
        this.triggerDirCombo.Items[1] = PLC_Language.ServiceDirDown;
        this.triggerDirCombo.Items[2] = PLC_Language.ServiceDirManual;
      }
      this.label1.Text = PLC_Language.ServiceDirection;
      this.label16.Text = PLC_Language.ServiceMenuTriggerLevel + ":";
      this.labelChValtext.Text = PLC_Language.ServiceChVals + " [" + PLC_Language.ServiceUnit + "]:";
      this.dotsOnlyBox.Text = PLC_Language.ServiceMenuDotsOnly;
      this.chStartBox.Text = PLC_Language.ServiceMenuStart;
      this.readyBox.Text = PLC_Language.ServiceMenuReady;
      this.triggedBox.Text = PLC_Language.ServiceMenuTrigged;
      this.label18.Text = PLC_Language.ServiceUnitSec + "/" + PLC_Language.ServiceUnitDiv + ":";
      this.label19.Text = PLC_Language.ServiceSampleRate;
      this.miOpenSet.Text = PLC_Language.ServiceMenuOpen;
      this.miSaveSet.Text = PLC_Language.ServiceMenuSave;
      this.miStart.Text = PLC_Language.ServiceMenuStart;
      this.miStop.Text = PLC_Language.ServiceMenuStop;
      this.miSaveBmp.Text = PLC_Language.ServiceMenuSaveBmp;
      this.miFit.Text = PLC_Language.ServiceMenuFit;
      this.miNew.Text = ResourceDirectory.MenuNew;
      this.miMarkMain.Text = PLC_Language.ServiceMenuMarker;
      this.miClrScr.Text = PLC_Language.ServiceMenuClearScreen;
      this.miMarkVer.Text = PLC_Language.ServiceMenuMarkerVertical;
      this.miMarkHor.Text = PLC_Language.ServiceMenuMarkerHorizont;
      this.miMarkHorSet.Text = PLC_Language.ServiceMenuMarkerHSet;

      string ppixel = PLC_Language.ServicePixelShort;

      this.miMark1px.Text = "1 " + ppixel;
      this.miMark5px.Text = "5 " + ppixel;
      this.miMark10px.Text = "10 " + ppixel;
      this.miMark25px.Text = "25 " + ppixel;
      this.miSaveData.Text = PLC_Language.ServiceMenuSaveData;
      this.miOpenData.Text = PLC_Language.ServiceMenuOpenData;
      this.miSaveDataBmp.Text = PLC_Language.ServiceMenuSaveDataBmp;

      this.labelCh1color.Text = PLC_Language.ServiceCh + "1";
      this.labelCh2color.Text = PLC_Language.ServiceCh + "2";
      this.labelCh3color.Text = PLC_Language.ServiceCh + "3";
      this.labelCh4color.Text = PLC_Language.ServiceCh + "4";
      this.labelCh5color.Text = PLC_Language.ServiceCh + "5";
      this.labelCh6color.Text = PLC_Language.ServiceCh + "6";
      this.labelCh7color.Text = PLC_Language.ServiceCh + "7";
      this.labelCh8color.Text = PLC_Language.ServiceCh + "8";

      // The first word on the button names the mode now shown.
      if (bValueOrText)
        btnChTextValue.Text = strValue + "/ " + strText;
      else
        btnChTextValue.Text = strText + "/ " + strValue;

      this.labelMarkZ.Text = PLC_Language.ServiceMenuMarker + " Z [" + PLC_Language.ServiceUnit + "]:";
      this.labelMarkDif.Text = PLC_Language.ServiceMenuMarkDiff + " [" + PLC_Language.ServiceUnit + "]:";
      this.labelUnitDiv.Text = PLC_Language.ServiceUnitText + " Y:";
      // Once GetAfterLoad is true, the Offset Y label carries the global Y offset as well, in the
      // same form that GlobYOffsLab_Validated and oscilloscopeCtrl1_GlobOffsetEvent write.
      if (!GetAfterLoad())
        this.labelOffsY.Text = string.Format(PLC_Language.ServiceMenuOffset, "Y [" + PLC_Language.ServiceUnitDiv + "]:");
      else
        this.labelOffsY.Text = strOffsY + GlobYOffsLab.Text;
      this.label17.Text = PLC_Language.ServiceGlobalOffset + " [" + PLC_Language.ServiceUnitDiv + "]:";
      this.label10.Text = string.Format(PLC_Language.ServiceMenuOffset, "X [" + PLC_Language.ServiceUnitSec + "]:");
      this.label11.Text = PLC_Language.ServiceMenuMarkVertical + " [" + PLC_Language.ServiceUnitSec + "]:";

      if (ChSourcePick != null)
        ChSourcePick.SetLanguageModified();

      base.SetLanguageModified();
    }

    /// <summary>
    /// Switches between values and source descriptions and rebuilds the value labels, because
    /// GetCHvalues formats them according to bValueOrText.
    /// </summary>
    private void BtnChTextValue_Click(object sender, EventArgs e)
    {
      bValueOrText = !bValueOrText;
      if (bValueOrText)
        btnChTextValue.Text = strValue + "/ " + strText;
      else
        btnChTextValue.Text = strText + "/ " + strValue;
      GetCHvalues();
    }

    /// <summary>
    /// Reads PathScope from RegistryPathName\Programs under Config.RkeyMain, creating the keys if
    /// they are missing. When RkeyMain is not HKEY_CURRENT_USER and the value is empty, the same
    /// path under HKEY_CURRENT_USER is tried. Any exception leaves strPathSco empty.
    /// </summary>
    void RegistryRead()
    {
      try
      {
        if (Config.RkeyMain != Microsoft.Win32.Registry.CurrentUser)
        {
          Microsoft.Win32.RegistryKey rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
          rkey.OpenSubKey(Config.RegistryPathName, true);
          rkey = rkey.CreateSubKey("Programs");
          rkey.OpenSubKey("Programs", true);
          strPathSco = rkey.GetValue("PathScope", "").ToString();
          rkey.Close();
          if (strPathSco == "")
          {
            rkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Config.RegistryPathName);
            rkey.OpenSubKey(Config.RegistryPathName, true);
            rkey = rkey.CreateSubKey("Programs");
            rkey.OpenSubKey("Programs", true);
            strPathSco = rkey.GetValue("PathScope", "").ToString();
            rkey.Close();
          }
        }
        else
        {
          Microsoft.Win32.RegistryKey rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
          rkey.OpenSubKey(Config.RegistryPathName, true);
          rkey = rkey.CreateSubKey("Programs");
          rkey.OpenSubKey("Programs", true);
          strPathSco = rkey.GetValue("PathScope", "").ToString();
          rkey.Close();
        }
      }
      catch { }
    }
    /// <summary>
    /// Writes the path to RkeyMain only. strPathSco is updated only after the registry write
    /// succeeded, so a failure keeps the old value.
    /// </summary>
    void RegistryWrite(string pathname)
    {
      try
      {
        Microsoft.Win32.RegistryKey rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
        rkey.OpenSubKey(Config.RegistryPathName, true);
        Microsoft.Win32.RegistryKey programkey = rkey.CreateSubKey("Programs");
        programkey.OpenSubKey("Programs", true);
        programkey.SetValue("PathScope", pathname);
        programkey.Close();
        strPathSco = pathname;
      }
      catch { }
    }

    #region Paint ChDiffs
    /// <summary>
    /// Cached size of the text "Ch1" in the label font; a height below 1 means it has not been
    /// measured yet.
    /// </summary>
    SizeF iOneHeight;
    /// <summary>
    /// Draws, for each channel, a swatch in its colour with "ChN:" text. Rows start at 1 because
    /// row 0 holds the "diff:" heading; with a text height of 16, channel 3 is drawn at y = 48.
    /// </summary>
    void labelChDiff_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        if (oscilloscopeCtrl1 == null)
          return;
        if (iOneHeight.Height < 1)
          iOneHeight = e.Graphics.MeasureString(PLC_Language.ServiceCh + "1", this.labelChDiff.Font);
        // Truncated to whole pixels so that the rows line up with the label's text lines.
        int iOneH = (int)iOneHeight.Height;

        for (int i = 1; i <= oscilloscopeCtrl1.channels.Length; i++)
        {
          brushBack.Color = oscilloscopeCtrl1.channels[i - 1].Color;
          e.Graphics.FillRectangle(brushBack, 0, i * iOneH, iOneHeight.Width, iOneH);
          e.Graphics.DrawString(PLC_Language.ServiceCh + i + ":", this.labelChDiff.Font, brushText, 0, i * iOneH);
        }
      }
      catch { }
    }
    SolidBrush brushBack;
    SolidBrush brushText;
    #endregion

    #region Offsets
    /// <summary>
    /// Stores the text in oscChannels so that saving and channel switching keep it, then pushes the
    /// parsed value to the control; a parse failure is swallowed and leaves the control unchanged.
    /// </summary>
    private void OffsetYBox_Validated(object sender, EventArgs e)
    {
      try
      {
        if (selCh > -1)
          oscChannels[selCh].Offs = OffsetYBox.Text;
        oscilloscopeCtrl1.channels[selCh].OffsetY = PlusMinusText.ToDouble(OffsetYBox.Text);
        // Continue followed by Refresh redraws the traces with the new offset.
        oscilloscopeCtrl1.Continue();
        oscilloscopeCtrl1.Refresh();
      }
      catch { }
    }
    /// <summary>
    /// Stores and applies the units per division, then shows the OffsetY value the control holds
    /// after the change.
    /// </summary>
    private void UnitPerDivYBox_Validated(object sender, EventArgs e)
    {
      try
      {
        if (selCh > -1)
          oscChannels[selCh].Unit = UnitPerDivYBox.Text;
        double val = PlusMinusText.ToDouble(UnitPerDivYBox.Text);
        oscilloscopeCtrl1.channels[selCh].unitPerDivY = val;
        oscilloscopeCtrl1.Continue();
        oscilloscopeCtrl1.Refresh();
        OffsetYBox.Text = oscilloscopeCtrl1.channels[selCh].OffsetY.ToString(nfi);
      }
      catch { }
    }
    #endregion

    /// <summary>
    /// Owner-draws each list entry with its text centred vertically: an item 27 px high with a font
    /// 17 px high starts the text 5 px lower, in a 22 px high rectangle.
    /// </summary>
    private void Chselect_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();

      if (e.Index > -1)
      {
        Brush brush = Brushes.Black;  //Brush set its text color  
        Font f = Chselect.Font;       //Font set its text font.  
        Rectangle r = e.Bounds;
        int fontTop = ((r.Height - Chselect.Font.Height) / 2) + r.Y;
        r = new Rectangle(r.X, fontTop, r.Width, r.Height - (fontTop - r.Y));
        e.Graphics.DrawString(Chselect.Items[e.Index].ToString(), f, brush, r, StringFormat.GenericDefault);
      }
      e.DrawFocusRectangle();
    }
    /// <summary>
    /// Same centred owner-draw as for Chselect, used for the trigger direction list.
    /// </summary>
    private void TriggerDirCombo_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();

      if (e.Index > -1)
      {
        Brush brush = Brushes.Black;  //Brush set its text color  
        Font f = triggerDirCombo.Font;       //Font set its text font.  
        Rectangle r = e.Bounds;
        int fontTop = ((r.Height - triggerDirCombo.Font.Height) / 2) + r.Y;
        r = new Rectangle(r.X, fontTop, r.Width, r.Height - (fontTop - r.Y));
        e.Graphics.DrawString(triggerDirCombo.Items[e.Index].ToString(), f, brush, r, StringFormat.GenericDefault);
      }
      e.DrawFocusRectangle();
    }
    /// <summary>
    /// A null sender means a call from code (OpenScopeData), which keeps the current selCh. Loads
    /// the channel's source, scale and offset into the Channel tab and refreshes the marker values.
    /// </summary>
    private void Chselect_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (sender != null)
        selCh = Chselect.SelectedIndex;
      if (selCh > -1)
      {
        this.ChSourcePick.Open(ref oscChannels[selCh], false);
        ChSourcePick.BackColor = oscilloscopeCtrl1.channels[selCh].Color;
        UnitPerDivYBox.Text = oscChannels[selCh].Unit;
        OffsetYBox.Text = oscChannels[selCh].Offs;
        DataPages_SelectedIndexChanged(this.DataPages, null);
      }
    }
    /// <summary>
    /// The up/down value is 1-based. The null check keeps ValueChanged events raised before the
    /// constructor allocates oscChannels from indexing it.
    /// </summary>
    private void upDownCH_ValueChanged(object sender, System.EventArgs e)
    {
      selCh = (int)upDownCH.Value - 1;
      if (selCh > -1 && oscChannels != null)
      {
        this.ChSourcePick.Open(ref oscChannels[selCh], false);
        ChSourcePick.BackColor = oscilloscopeCtrl1.channels[selCh].Color;
        UnitPerDivYBox.Text = oscChannels[selCh].Unit;
        OffsetYBox.Text = oscChannels[selCh].Offs;
        DataPages_SelectedIndexChanged(this.DataPages, null);
      }
    }
    /// <summary>
    /// Sends the 1-based trigger channel to the service as a zero-based index; failures are
    /// ignored.
    /// </summary>
    private void upDownTrigger_ValueChanged(object sender, System.EventArgs e)
    {
      try
      {
        Direct.Service.Oscilloscope.SetTrig((int)upDownTrigger.Value - 1);
      }
      catch { }
    }

    /// <summary>
    /// The box turns white when the control accepts the rate and pink when it rejects it or the
    /// text does not parse.
    /// </summary>
    private void SampleRateTextBox_Validated(object sender, EventArgs e)
    {
      try
      {
        if (oscilloscopeCtrl1.SetSampleRate(PlusMinusText.ToDouble(this.SampleRateTextBox.Text)))
          this.SampleRateTextBox.BackColor = Color.White;
        else
          this.SampleRateTextBox.BackColor = Color.Pink;        
      }
      catch
      {
        this.SampleRateTextBox.BackColor = Color.Pink;
      }
    }

    /// <summary>
    /// Index 0 sets an upward edge and index 2 sets manual triggering. Index 1 and no selection
    /// (-1) both take the default branch: neither upward nor manual.
    /// </summary>
    private void triggerDirCombo_SelectedValueChanged(object sender, EventArgs e)
    {
      switch (this.triggerDirCombo.SelectedIndex)
      {
        case 0:
          Direct.Service.Oscilloscope.SetTriggerValueUp(true);
          Direct.Service.Oscilloscope.SetTriggerManual(false);
          this.oscilloscopeCtrl1.ManualTrig = false;
          break;
        case 2:
          Direct.Service.Oscilloscope.SetTriggerValueUp(false);
          Direct.Service.Oscilloscope.SetTriggerManual(true);
          this.oscilloscopeCtrl1.ManualTrig = true;
          break;
        default:
          Direct.Service.Oscilloscope.SetTriggerValueUp(false);
          Direct.Service.Oscilloscope.SetTriggerManual(false);
          this.oscilloscopeCtrl1.ManualTrig = false;
          break;
      }
    }
    /// <summary>
    /// Pushes the trigger level to the service and marks the box red when the text does not parse.
    /// </summary>
    private void triggerLevelBox_Validated(object sender, EventArgs e)
    {
      try
      {

        Direct.Service.Oscilloscope.SetTriggerLevel(PlusMinusText.ToDouble(this.triggerLevelBox.Text));
        triggerLevelBox.ToRed = false;
      }
      catch
      {
        triggerLevelBox.ToRed = true;
      }
    }

    private void TriggerSelector_ValueChanged(object sender, EventArgs e)
    { }

    /// <summary>
    /// Pushes seconds per division to the control and redraws; invalid text only turns the box red.
    /// Code also calls it directly after resets and loads.
    /// </summary>
    private void timePerDivBox_Validated(object sender, EventArgs e)
    {
      try
      {
        oscilloscopeCtrl1.SecPerDivX = PlusMinusText.ToDouble(this.timePerDivBox.Text);
        timePerDivBox.ToRed = false;
        oscilloscopeCtrl1.Continue();
        oscilloscopeCtrl1.Refresh();
      }
      catch
      {
        timePerDivBox.ToRed = true;
      }
    }

    private void dotsOnlyBox_CheckStateChanged(object sender, System.EventArgs e)
    {
      this.oscilloscopeCtrl1.DotsOnly = dotsOnlyBox.Checked;
    }

    #region GLOBAL Y Offset
    /// <summary>
    /// Converts divisions to pixels for the control: 2 div at 50 PixelPerDiv sets MouseDeltaY to
    /// 100. The box is then rewritten from the control's value, so empty input shows the current
    /// offset again.
    /// </summary>
    private void GlobYOffsLab_Validated(object sender, EventArgs e)
    {
      if (this.GlobYOffsLab.Text != "")
      {
        double OffsetY = Convert.ToDouble(this.GlobYOffsLab.Text, nfi);

        OffsetY *= oscilloscopeCtrl1.PixelPerDiv;
        oscilloscopeCtrl1.MouseDeltaY = OffsetY;
      }
      this.GlobYOffsLab.Text = (oscilloscopeCtrl1.MouseDeltaY / oscilloscopeCtrl1.PixelPerDiv).ToString(nfi);
      this.labelOffsY.Text = strOffsY + GlobYOffsLab.Text;
    }
    /// <summary>
    /// Same conversion on Enter without Alt, so the offset applies without leaving the box; the
    /// Offset Y label is only updated on validation.
    /// </summary>
    private void GlobYOffsLab_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return && !e.Alt)
      {
        if (this.GlobYOffsLab.Text != "")
        {
          double OffsetY = Convert.ToDouble(this.GlobYOffsLab.Text, nfi);

          OffsetY *= oscilloscopeCtrl1.PixelPerDiv;
          oscilloscopeCtrl1.MouseDeltaY = OffsetY;
        }
        this.GlobYOffsLab.Text = (oscilloscopeCtrl1.MouseDeltaY / oscilloscopeCtrl1.PixelPerDiv).ToString(nfi);
      }
    }
    private void GlobYOffsLab_LostFocus(object sender, EventArgs e)
    { }
    #endregion

    #region Offsets
    /// <summary>
    /// Converts seconds to a scroll position: 0.5 s at a SampleRate of 0.001 gives 500. The result
    /// is clamped to the scroll range and rounded by Convert.ToInt32. Text that does not parse
    /// counts as 0. The box is then rewritten from the actual scroll value.
    /// </summary>
    private void OffsetXLab_Validated(object sender, EventArgs e)
    {
      if (this.OffsetXLab.Text != "")
      {
        double val = 0;
        try
        {
          val = Convert.ToDouble(OffsetXLab.Text, nfi);
        }
        catch { }
        val /= (double)oscilloscopeCtrl1.SampleRate;
        if (val > hScrollBar1.Maximum)
          val = hScrollBar1.Maximum;
        if (val < hScrollBar1.Minimum)
          val = hScrollBar1.Minimum;

        if (val >= hScrollBar1.Minimum && val <= hScrollBar1.Maximum)
          hScrollBar1.Value = Convert.ToInt32(val);
      }
      this.OffsetXLab.Text = ((double)(this.hScrollBar1.Value) * (double)oscilloscopeCtrl1.SampleRate).ToString(nfi);

      labelYsec.Text = OffsetXLab.Text + strSec + " " + strMarker + ":" + markerval + " " + strSec;
    }
    /// <summary>
    /// Applies the same seconds-to-scroll conversion on Enter without Alt.
    /// </summary>
    private void OffsetXLab_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return && !e.Alt)
      {
        if (this.OffsetXLab.Text != "")
        {
          double val = 0;
          try
          {
            val = Convert.ToDouble(OffsetXLab.Text, nfi);
          }
          catch { }
          val /= (double)oscilloscopeCtrl1.SampleRate;
          if (val > hScrollBar1.Maximum)
            val = hScrollBar1.Maximum;
          if (val < hScrollBar1.Minimum)
            val = hScrollBar1.Minimum;

          if (val >= hScrollBar1.Minimum && val <= hScrollBar1.Maximum)
            hScrollBar1.Value = Convert.ToInt32(val);
        }
        this.OffsetXLab.Text = ((double)(this.hScrollBar1.Value) * (double)oscilloscopeCtrl1.SampleRate).ToString(nfi);

        labelYsec.Text = OffsetXLab.Text + strSec + " " + strMarker + ":" + markerval + " " + strSec;
      }
    }
    private void OffsetXLab_LostFocus(object sender, EventArgs e)
    { }
    #endregion

    /// <summary>
    /// miStart's checked state before the last change; readyBox_CheckStateChanged uses it to detect
    /// that a running capture has just become ready.
    /// </summary>
    Boolean bLastStartState = false;
    /// <summary>
    /// timer1_Tick sets readyBox.Checked, so this runs when the service reports ready. It clears
    /// the start indicators, refreshes the softkey text if a capture had been running, and saves
    /// the data automatically when bStartRecord is set.
    /// </summary>
    private void readyBox_CheckStateChanged(object sender, EventArgs e)
    {
      if (readyBox.Checked)
      {
        this.chStartBox.Checked = false;
        this.miStart.Checked = false;
        if (bLastStartState)
        {
          if (this.softkeyForm != null)
          {
            if (this.softkeyForm.GetFirstMenuItem(miNew))
              this.softkeyForm.softkey.ChangeText();
          }
        }
        // miStart was just unchecked, so this stores false and the next ready report does not
        // refresh the softkeys again.
        bLastStartState = miStart.Checked;
        if (bStartRecord)
        {
          SaveScopeDataAutomatic();
        }
      }
    }

    /// <summary>
    /// Writes a ';'-separated CSV named ScopeData plus a month-day-hour-minute-second suffix into
    /// the directory of AutomaticScopeFile. Any error, such as an empty path, is swallowed.
    /// </summary>
    private void SaveScopeDataAutomatic()
    {
      try
      {
        FileInfo fileInfo = new FileInfo(AutomaticScopeFile);
        SaveScopeData(fileInfo.DirectoryName + "\\ScopeData" + DateTime.Now.ToString("_MM_dd_HH_mm_ss") + ".csv", ';');
      }
      catch { }
    }

    /// <summary>
    /// Copies the picker state into the selected channel. A box index of 0 becomes id -1, which
    /// means no source. The source goes to the service only when event arguments are present.
    /// </summary>
    private void ChSourcePick_Validated(object sender, EventArgs e)
    {
      oscChannels[selCh].id = this.ChSourcePick.GetBitBoxIndex - 1;
      oscChannels[selCh].SetBitBox = this.ChSourcePick.SetBitBoxText;
      oscChannels[selCh].Addr = this.ChSourcePick.p1box.Text;
      oscChannels[selCh].Addr2 = this.ChSourcePick.p2box.Text;
      oscChannels[selCh].SymbolName = this.ChSourcePick.SymbolicLabAndIndex;
      oscChannels[selCh].ToRed = ChSourcePick.ToRed;
      if (e != null)
        SetSource(selCh, oscChannels[selCh]);
    }

    /// <summary>
    /// A negative id sends the service the id with byte number and mask 0; otherwise Addr and Addr2
    /// are parsed as unsigned numbers. A parse or service failure marks the channel red instead of
    /// throwing.
    /// </summary>
    void SetSource(int ch, OscChannelData patb)
    {
      try
      {
        int bitNr = patb.id;
        uint byteNr = 0, bitMask = 0;
        if (bitNr > -1)
        {
          byteNr = System.Convert.ToUInt32(patb.Addr);
          bitMask = System.Convert.ToUInt32(patb.Addr2);
        }
        Direct.Service.Oscilloscope.SetSource(ch, bitNr, byteNr, bitMask);
        ToRed(ch, false);
      }
      catch
      {
        ToRed(ch, true);
      }
    }
    /// <summary>
    /// Same source push as the OscChannelData overload, but reads the index and the two address
    /// texts straight from a picker control.
    /// </summary>
    private void SetSource(int ch, NewPickAndTranslateBox patb)
    {
      try
      {
        int bitNr = patb.GetBitBoxIndex - 1;
        uint byteNr = 0, bitMask = 0;
        if (bitNr > -1)
        {
          byteNr = System.Convert.ToUInt32(patb.p1box.Text);
          bitMask = System.Convert.ToUInt32(patb.p2box.Text);
        }
        Direct.Service.Oscilloscope.SetSource(ch, bitNr, byteNr, bitMask);
        ToRed(ch, false);
      }
      catch
      {
        ToRed(ch, true);
      }
    }

    /// <summary>
    /// Stores the error flag per channel and mirrors it onto the picker only when that channel is
    /// the one being shown; out-of-range indices are ignored.
    /// </summary>
    void ToRed(int index, bool val)
    {
      if (index > -1 && index < maxCh)
      {
        oscChannels[index].ToRed = val;
        if (selCh == index)
          ChSourcePick.ToRed = val;
      }
    }

    /// <summary>
    /// The control reports the global Y offset in pixels; dividing by PixelPerDiv gives the
    /// divisions shown in both the box and the Offset Y label.
    /// </summary>
    private void oscilloscopeCtrl1_GlobOffsetEvent(int offs)
    {
      this.GlobYOffsLab.Text = (offs / oscilloscopeCtrl1.PixelPerDiv).ToString(nfi);
      this.labelOffsY.Text = strOffsY + GlobYOffsLab.Text;
    }

    /// <summary>
    /// Set when the Horizontal tab is first shown, so that the per-channel label visibility is
    /// computed only once.
    /// </summary>
    Boolean bFirstVisHor = false;
    /// <summary>
    /// The control moves the scroll bar through this event. A value outside the current range
    /// throws; the error is logged every time, but the internal message and the message box appear
    /// only on the first failure.
    /// </summary>
    private void oscilloscopeCtrl1_SetScrollValue(int value)
    {
      try
      {
        this.hScrollBar1.Value = value;
      }
      catch (Exception err)
      {
        String msg = err.Message;
        string max = "";
        if (this.hScrollBar1 != null)
          max = hScrollBar1.Minimum + "/" + hScrollBar1.Margin + " ";
        Config.Debug.Write("oscilloscopeCtrl1_SetScrollValue " + value + "/" + max + msg);
        if (!bFirstErr)
        {
          try
          {
            AlnoTo.Common.Messages.SetMsgFromCSharp(AlnoTo.Direct.Common.Messages.tMsgT.MT_INTERNAL, 9, 902, 0, 0, 0, 0, "oscilloscopeCtrl1_SetScrollValue " + value + "/" + max + msg);
            VELRETORMessageBox.Show(this, "SetScroll " + strError + ":" + msg);
          }
          catch (Exception err2) { msg = err2.Message; }
        }
        bFirstErr = true;
      }
    }
    /// <summary>
    /// Adds 50 to the maximum. With LargeChange 50 a user can reach Maximum minus 49, so a control
    /// value of 1000 gives Maximum 1050 and a reachable position of 1001.
    /// </summary>
    private void oscilloscopeCtrl1_SetScrollMax(int value)
    {
      try
      {
        this.hScrollBar1.Maximum = value + 50;
      }
      catch (Exception err)
      {
        String msg = err.Message;
        Config.Debug.Write("oscilloscopeCtrl1_SetScrollMax " + msg);
      }
    }
    /// <summary>
    /// Last scroll value forwarded to the control; GetCHvalues also uses it as the sample position
    /// when no vertical marker is shown.
    /// </summary>
    int oldHScrollValue = 0;
    /// <summary>
    /// Last minimum reported by the control; GetCHvalues counts positions from triggerpos when this
    /// is negative.
    /// </summary>
    int oldHmin = 0;
    /// <summary>
    /// A new minimum means a new capture layout, so maxPointNr is cleared to make GetCHvalues
    /// reload the point count and the trigger position.
    /// </summary>
    private void oscilloscopeCtrl1_SetScrollMin(int value)
    {
      try
      {
        oldHmin = value;
        this.hScrollBar1.Minimum = value;
        maxPointNr = 0;
      }
      catch (Exception err)
      {
        String msg = err.Message;
        Config.Debug.Write("oscilloscopeCtrl1_SetScrollMin " + msg);
      }
    }
    /// <summary>
    /// Acts only on a real change. It forwards the position to the control, shows it in seconds
    /// (position × SampleRate), recomputes the vertical marker time and refreshes the channel
    /// values.
    /// </summary>
    private void hScrollBar1_ValueChanged(object sender, EventArgs e)
    {
      if (oldHScrollValue != hScrollBar1.Value)
      {
        oldHScrollValue = hScrollBar1.Value;
        this.oscilloscopeCtrl1.SetHScrollValue(hScrollBar1.Value);
        this.OffsetXLab.Text = ((double)(this.hScrollBar1.Value) * (double)oscilloscopeCtrl1.SampleRate).ToString(nfi);

        // Marker time is |marker position + OffsetX| × SampleRate: a marker at -200 with an offset
        // of 50 at 0.001 gives 0.15.
        markVer_Text.Text = ((System.Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate)).ToString(nfi);
        // "F4" formats with the current culture, so a decimal comma is replaced to keep '.'.
        markerval = ((System.Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate)).ToString("F4").Replace(",", ".");
        if (miMarkVer.Checked)
          labelYsec.Text = OffsetXLab.Text + " " + strSec + " " + strMarkerV + ": " + markerval + " " + strSec;
        else
          labelYsec.Text = OffsetXLab.Text + " " + strSec + " " + strMarkerV + ": 0 " + strSec;
        GetCHvalues();
      }
    }

    /// <summary>
    /// Fills the value labels and the diff label. Each channel is sampled at the vertical marker,
    /// and also at the screen offset for the difference, when the marker is visible; otherwise it
    /// is sampled at the scroll position. Negative positions wrap by adding the point count. In
    /// text mode the source description replaces the value.
    /// </summary>
    private void GetCHvalues()
    {
      if (oscChannels == null)
        return;
      double retdata = 0, retdata2 = 0;
      bool bres = false, bres2 = false;
      int markerpix = 0, offspix = 0;
      string m1 = "", dd1 = "", dd2 = "", d2 = "";
      // Works on a copy so that a reload below applies to this call as well.
      int tempMaxPointNr = maxPointNr;

      // Zero means unknown or reset by SetScrollMin; the point count and trigger position are then
      // read again from the control.
      if (tempMaxPointNr == 0)
      {
        maxPointNr = oscilloscopeCtrl1.NumberOfData;
        tempMaxPointNr = maxPointNr;
        triggerpos = oscilloscopeCtrl1.TriggerPos;
      }

      this.labelChDiff.Visible = oscilloscopeCtrl1.MarkerVertical_IsVisible;
      // The diff label gets a heading line plus one "ChN: diff" line per channel;
      // labelChDiff_Paint draws the swatches over these lines.
      this.labelChDiff.Text = strDiff + ":\n";

      // Half the screen width in samples, assuming ten divisions across: a width of 400, 0.01
      // s/div and a SampleRate of 0.001 give 200 × 1 = 200.
      double pixhalf = (oscilloscopeCtrl1.Width / 2) * (oscilloscopeCtrl1.SecPerDivX / 10 / oscilloscopeCtrl1.SampleRate);

      if (oscilloscopeCtrl1.MarkerVertical_IsVisible)
      {
        // With a trigger position, the marker is counted back from it: triggerpos 1000 and marker
        // 200 give sample 800; without one, the marker is taken relative to mid-screen.
        if (triggerpos != 0)
          markerpix = triggerpos - Convert.ToInt32(oscilloscopeCtrl1.MarkerVertical_Position);
        else
          markerpix = Convert.ToInt32(-1 * oscilloscopeCtrl1.MarkerVertical_Position + pixhalf);
      }

      if (triggerpos != 0)
      {
        // Screen offset relative to the trigger, wrapped into the ring once it passes datalength:
        // 65600 with 65535 becomes 65.
        offspix = triggerpos + Convert.ToInt32(oscilloscopeCtrl1.OffsetX);
        if (offspix > datalength && datalength > 0)
          offspix = offspix % datalength;
      }
      else
        offspix = Convert.ToInt32(oscilloscopeCtrl1.OffsetX + pixhalf);


      for (int ch = 0; ch < maxCh; ch++)
      {
        // m1 stays null when no difference applies; the diff line then shows an empty value for
        // that channel.
        m1 = null;
        // A channel without a source shows " -" and is not sampled.
        bres = (oscChannels[ch].id < 0);
        if (bres) dd1 = " -";
        else
        {
          if (oscilloscopeCtrl1.MarkerVertical_IsVisible)
          {
            // Negative sample positions wrap to the end of the capture: -10 with 5000 points reads
            // sample 4990.
            if (markerpix < 0)
              bres = Direct.Service.Oscilloscope.GetData(ch, markerpix + tempMaxPointNr, ref retdata);
            else
              bres = Direct.Service.Oscilloscope.GetData(ch, markerpix, ref retdata);
            retdata2 = retdata;
            bres2 = true;
            // When the offset sits exactly at the marker, both positions are the same sample, so
            // the first reading is reused and the difference is 0.
            if (oscilloscopeCtrl1.OffsetX != -1 * oscilloscopeCtrl1.MarkerVertical_Position)
            {
              if (offspix < 0)
                bres2 = Direct.Service.Oscilloscope.GetData(ch, offspix + tempMaxPointNr, ref retdata2);
              else
                bres2 = Direct.Service.Oscilloscope.GetData(ch, offspix, ref retdata2);
            }
            m1 = "";
          }
          else
          {
            // No marker: with a negative scroll minimum, the position counts from triggerpos and
            // wraps like the offset; otherwise the scroll value is used directly.
            if (oldHmin < 0)
            {
              int hsoffs = triggerpos + oldHScrollValue;
              if (hsoffs > datalength && datalength > 0)
                hsoffs = hsoffs % datalength;
              if (hsoffs < 0)
                bres = Direct.Service.Oscilloscope.GetData(ch, hsoffs + tempMaxPointNr, ref retdata);
              else
                bres = Direct.Service.Oscilloscope.GetData(ch, hsoffs, ref retdata);
            }
            else if (oldHScrollValue < 0)
              bres = Direct.Service.Oscilloscope.GetData(ch, oldHScrollValue + tempMaxPointNr, ref retdata);
            else
              bres = Direct.Service.Oscilloscope.GetData(ch, oldHScrollValue, ref retdata);
          }
          // In debug mode each value is followed by the marker pixel, scroll value and control
          // width.
          if (Config.EnabledDebugger)
            dd2 = " " + markerpix + " " + oldHScrollValue + " " + oscilloscopeCtrl1.Width;

          if (bres)
            dd1 = retdata.ToString(nfi) + dd2;
          else
            dd1 = " " + strError + dd2;

          // The difference is the marker value minus the value at the screen offset; a failed read
          // shows the error text.
          if (m1 != null)
          {
            if (bres2)
              m1 = (retdata - retdata2).ToString(nfi);
            else
              m1 = " " + strError;
          }
        }
        // Text mode replaces the value with the source description; ids 0 to 5 join the two
        // address parts with '.', all others with two spaces.
        if (!bValueOrText)
        {
          d2 = "  ";
          if (oscChannels[ch].id >= 0 && oscChannels[ch].id < 6)
            d2 = ".";
          dd1 = oscChannels[ch].SetBitBox + " " + oscChannels[ch].SymbolName + " " + oscChannels[ch].Addr + d2 + oscChannels[ch].Addr2;
        }
        this.labelChDiff.Text += PLC_Language.ServiceCh + (ch + 1) + ": " + m1 + "\n";
        // Only eight value labels exist, so channels beyond the eighth are sampled but not shown.
        if (ch == 0)
          this.labelCh1Value.Text = dd1;
        else if (ch == 1)
          this.labelCh2Value.Text = dd1;
        else if (ch == 2)
          this.labelCh3Value.Text = dd1;
        else if (ch == 3)
          this.labelCh4Value.Text = dd1;
        else if (ch == 4)
          this.labelCh5Value.Text = dd1;
        else if (ch == 5)
          this.labelCh6Value.Text = dd1;
        else if (ch == 6)
          this.labelCh7Value.Text = dd1;
        else if (ch == 7)
          this.labelCh8Value.Text = dd1;
      }
    }

    /// <summary>
    /// Resets every channel to its Init state and the controls to defaults: the sample rate comes
    /// from the time slice, sec/div equals the sample rate, and the trigger is manual. It then
    /// pushes each channel's source, offset and scale to the service and the control.
    /// </summary>
    void miNew_Command()
    {
      for (int i = 0; i < maxCh; i++)
        oscChannels[i].Init();
      this.ChSourcePick.SetInitControls();

      this.OffsetYBox.Text = "0";
      this.UnitPerDivYBox.Text = "1";
      // Clearing the text first and then selecting the last entry makes sure the direction ends on
      // Manual.
      this.triggerDirCombo.Text = "";
      this.triggerLevelBox.Text = "";
      this.upDownTrigger.Value = 1;
      this.dotsOnlyBox.Checked = false;
      this.chStartBox.Checked = false;
      this.readyBox.Checked = false;
      this.triggedBox.Checked = false;
      this.timePerDivBox.Text = "";
      this.SampleRateTextBox.Text = "";
      // Marks the settings as unsaved so the save dialogs propose the caption as the file name.
      bNew = true;
      this.Text = this.Caption;

      double timeslice = Config.RT_TimeSlice * 0.000001;
      this.SampleRateTextBox.Text = timeslice.ToString().Replace(",", ".");
      this.oscilloscopeCtrl1.SetSampleRate(timeslice);

      this.triggerDirCombo.SelectedIndex = this.triggerDirCombo.Items.Count - 1;
      this.timePerDivBox.Text = this.SampleRateTextBox.Text;
      timePerDivBox_Validated(null, null);

      this.OffsetXLab.Text = ((double)(this.hScrollBar1.Value) * (double)oscilloscopeCtrl1.SampleRate).ToString(nfi);
      this.GlobYOffsLab.Text = (oscilloscopeCtrl1.MouseDeltaY / oscilloscopeCtrl1.PixelPerDiv).ToString(nfi);
      // Each channel is pushed on its own, so one failing parse does not stop the others.
      for (int ch = 0; ch < maxCh; ch++)
      {
        try
        {
          SetSource(ch, oscChannels[ch]);
          oscilloscopeCtrl1.channels[ch].OffsetY = PlusMinusText.ToDouble(oscChannels[ch].Offs);
          oscilloscopeCtrl1.channels[ch].unitPerDivY = PlusMinusText.ToDouble(oscChannels[ch].Unit);
        }
        catch { }
      }
      oscilloscopeCtrl1.Continue();
      oscilloscopeCtrl1.Refresh();
    }

    /// <summary>
    /// Opens the dialog in the last file's directory with its name preselected, then loads the
    /// chosen file.
    /// </summary>
    void miOpenSet_Command()
    {
      if (strPathSco != "")
      {
        FileInfo fileinfo = new FileInfo(strPathSco);
        this.openFileDialog1.InitialDirectory = fileinfo.DirectoryName;
        this.openFileDialog1.FileName = fileinfo.Name;
      }
      else
      {
        this.openFileDialog1.InitialDirectory = strPathSco;
        this.openFileDialog1.FileName = "";
      }
      if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
      {
        OpenSettingsData(openFileDialog1.FileName);
      }
    }

    /// <summary>
    /// A .sco file holds six lines per channel (Unit, Offs, SetBitBox, Addr, Addr2, SymbolName) for
    /// channels 1 to 4. Next come the direction key, level, trigger channel, four TRUE/FALSE flags,
    /// sec/div and sample rate, and then six lines for each further channel. Lines for channels the
    /// form lacks are read and dropped, so the positions stay aligned.
    /// </summary>
    void OpenSettingsData(string filename)
    {
      try
      {
        for (int i = 0; i < maxCh; i++)
          oscChannels[i].Init();
        // Reports the opened file name as a message event.
        VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 192, "'" + filename + "'");

        // A hidden picker normalizes each loaded channel through Open(ref, true), so the visible
        // picker is not disturbed.
        NewPickAndTranslateBox patb = new NewPickAndTranslateBox();

        using (StreamReader sr = new StreamReader(filename))
        {
          string data = "";

          for (int i = 0; i < 4; i++)
          {// Channels 1..4
            data = sr.ReadLine();
            if (oscChannels.Length > i)
              oscChannels[i].Unit = data;
            data = sr.ReadLine();
            if (oscChannels.Length > i)
              oscChannels[i].Offs = data;
            data = sr.ReadLine();
            if (oscChannels.Length > i)
              oscChannels[i].SetBitBox = data;
            data = sr.ReadLine();
            if (oscChannels.Length > i)
              oscChannels[i].Addr = data;
            data = sr.ReadLine();
            if (oscChannels.Length > i)
              oscChannels[i].Addr2 = data;
            data = sr.ReadLine();
            if (oscChannels.Length > i)
              oscChannels[i].SymbolName = data;

            patb.SetInitControls();
            patb.Open(ref oscChannels[i], true);
          }
          data = sr.ReadLine();
          int index = -1;
          // An unknown or empty key leaves index -1, which clears the selection; the direction
          // handler then treats it like Down.
          for (int i = 0; i < this.arrayTriggerDir.Length; i++)
            if (this.arrayTriggerDir[i] == data)
              index = i;
          this.triggerDirCombo.SelectedIndex = index;
          this.triggerLevelBox.Text = sr.ReadLine();
          // A trigger channel that cannot be parsed or set throws here and skips the rest of the
          // file into the catch below.
          decimal mydec = Convert.ToDecimal(sr.ReadLine());
          this.upDownTrigger.Value = mydec;
          data = sr.ReadLine();
          // Only the exact text TRUE checks a box; anything else, including a missing line,
          // unchecks it.
          dotsOnlyBox.Checked = (data == "TRUE");
          data = sr.ReadLine();
          chStartBox.Checked = (data == "TRUE");
          data = sr.ReadLine();
          readyBox.Checked = (data == "TRUE");
          data = sr.ReadLine();
          triggedBox.Checked = (data == "TRUE");
          this.timePerDivBox.Text = sr.ReadLine();
          this.SampleRateTextBox.Text = sr.ReadLine();

          // Files with only four channel blocks end here, and EndOfStream stops the loop before
          // the extra channels.
          for (int i = 4; i < oscChannels.Length; i++)
          {// Other Channels
            if (sr.EndOfStream)
              break;
            data = sr.ReadLine();
            if (oscChannels.Length <= i)
              break;
            oscChannels[i].Unit = data;
            data = sr.ReadLine();
            oscChannels[i].Offs = data;
            data = sr.ReadLine();
            oscChannels[i].SetBitBox = data;
            data = sr.ReadLine();
            oscChannels[i].Addr = data;
            data = sr.ReadLine();
            oscChannels[i].Addr2 = data;
            data = sr.ReadLine();
            oscChannels[i].SymbolName = data;
            patb.SetInitControls();
            patb.Open(ref oscChannels[i], true);
          }

          // Shows the selected channel's loaded values in the Channel tab.
          if (selCh > -1)
          {
            OffsetYBox.Text = oscChannels[selCh].Offs;
            UnitPerDivYBox.Text = oscChannels[selCh].Unit;
            this.ChSourcePick.Open(ref oscChannels[selCh], false);
          }
        }
        patb.Dispose();
        bNew = false;
        this.Text = this.Caption + " - " + filename;
        // The registry is written only when the path changed.
        if (strPathSco != filename)
          RegistryWrite(filename);
        GetCHvalues();
      }
      catch (Exception ee)
      {
        VELRETORMessageBox.Show(this, ee.Message);
      }
      // The service is reset, and the sample rate always comes from the time slice, so the rate
      // stored in the file is shown but not kept.
      Direct.Service.Oscilloscope.ResetParameters();

      double timeslice = Config.RT_TimeSlice * 0.000001;
      this.SampleRateTextBox.Text = timeslice.ToString().Replace(",", ".");
      this.oscilloscopeCtrl1.SetSampleRate(timeslice);

      EventArgs eventArgs = new EventArgs();
      for (int ch = 0; ch < maxCh; ch++)
      {
        try
        {
          SetSource(ch, oscChannels[ch]);
          oscilloscopeCtrl1.channels[ch].OffsetY = PlusMinusText.ToDouble(oscChannels[ch].Offs);
          oscilloscopeCtrl1.channels[ch].unitPerDivY = PlusMinusText.ToDouble(oscChannels[ch].Unit);
        }
        catch { }
      }
      oscilloscopeCtrl1.Continue();
      oscilloscopeCtrl1.Refresh();

      // The validation handlers are called directly to push the loaded sec/div, trigger level and
      // trigger channel.
      this.timePerDivBox_Validated(this, eventArgs);
      this.triggerLevelBox_Validated(this, eventArgs);

      upDownTrigger_ValueChanged(null, null);
    }

    /// <summary>
    /// Writes the settings in the layout that OpenSettingsData reads. An existing file is not
    /// overwritten while the first NCAccessProtect flag is set.
    /// </summary>
    void miSaveSet_Command()
    {
      if (strPathSco != "")
      {
        FileInfo fileinfo = new FileInfo(strPathSco);
        this.saveFileDialog1.InitialDirectory = fileinfo.DirectoryName;
        this.saveFileDialog1.FileName = fileinfo.Name;
      }
      else
      {
        this.saveFileDialog1.InitialDirectory = strPathSco;
        this.saveFileDialog1.FileName = "";
      }
      if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
      {
        try
        {
          Boolean bexist = (new FileInfo(saveFileDialog1.FileName).Exists);
          if (bexist && AlnoTo.Common.State.NCAccessProtect[0])
          {
            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
            return;
          }
          using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName))
          {
            for (int i = 0; i < 4; i++)
            {// Channels 1..4
              sw.WriteLine(oscChannels[i].Unit);
              sw.WriteLine(oscChannels[i].Offs);
              sw.WriteLine(oscChannels[i].SetBitBox);
              sw.WriteLine(oscChannels[i].Addr);
              sw.WriteLine(oscChannels[i].Addr2);
              sw.WriteLine(oscChannels[i].SymbolName);
            }
            // No selection is written as an empty line, which maps back to no selection on load.
            if (triggerDirCombo.SelectedIndex < 0)
              sw.WriteLine("");
            else
              sw.WriteLine(arrayTriggerDir[triggerDirCombo.SelectedIndex]);
            sw.WriteLine(this.triggerLevelBox.Text);
            sw.WriteLine(this.upDownTrigger.Value.ToString());
            if (this.dotsOnlyBox.Checked)
              sw.WriteLine("TRUE");
            else
              sw.WriteLine("FALSE");
            if (this.chStartBox.Checked)
              sw.WriteLine("TRUE");
            else
              sw.WriteLine("FALSE");
            if (this.readyBox.Checked)
              sw.WriteLine("TRUE");
            else
              sw.WriteLine("FALSE");
            if (this.triggedBox.Checked)
              sw.WriteLine("TRUE");
            else
              sw.WriteLine("FALSE");
            sw.WriteLine(this.timePerDivBox.Text);
            sw.WriteLine(this.SampleRateTextBox.Text);

            for (int i = 4; i < maxCh; i++)
            {// Other Channels
              sw.WriteLine(oscChannels[i].Unit);
              sw.WriteLine(oscChannels[i].Offs);
              sw.WriteLine(oscChannels[i].SetBitBox);
              sw.WriteLine(oscChannels[i].Addr);
              sw.WriteLine(oscChannels[i].Addr2);
              sw.WriteLine(oscChannels[i].SymbolName);
            }
          }
          this.Text = this.Caption + " - " + saveFileDialog1.FileName;

          // Announces the written file, telling listeners whether it existed before.
          VELRETOREventClass.EventFileModifiedFire(saveFileDialog1.FileName, bexist);
        }
        catch (Exception ex)
        {
          VELRETORMessageBox.Show(this, ex.Message);
        }
      }
    }

    /// <summary>
    /// Starts a capture only when none is running. cmdInd records the last step reached, so the
    /// debug log shows where a failure happened. bStartRecord survives only when the trigger is not
    /// manual, and CheckScopeFileStart sets it after this call.
    /// </summary>
    void miStart_Command()
    {
      int cmdInd = 0;
      try
      {
        bLastStartState = miStart.Checked;
        cmdInd = 1;
        if (!miStart.Checked)
        {
          cmdInd = 2;
          this.oscilloscopeCtrl1.Start();
          cmdInd = 3;
          // The scroll range covers the captured points plus the same 50 headroom as
          // oscilloscopeCtrl1_SetScrollMax.
          this.hScrollBar1.Maximum = this.oscilloscopeCtrl1.NumberOfData + 50;
          cmdInd = 4;
          if (this.hScrollBar1.Minimum <= 0)
            this.hScrollBar1.Value = 0;
          cmdInd = 5;
          // The timer polls ready and trigged until timer1_Tick sees ready and stops itself.
          this.timer1.Enabled = true;
          cmdInd = 6;
          chStartBox.Checked = true;
          cmdInd = 7;
          miStart.Checked = true;
          cmdInd = 8;
          bLastStartState = miStart.Checked;
          cmdInd = 9;
          if (bStartRecord)
            bStartRecord = (triggerDirCombo.SelectedIndex != this.triggerDirCombo.Items.Count - 1);
          this.oscilloscopeCtrl1.Continue();
        }
      }
      catch (Exception ex)
      {
        Config.Debug.Write("miStart_Command Oscilloscope error: " + cmdInd + " " + ex.Message);
      }
    }
    /// <summary>
    /// Lets the control fit the traces and copies the resulting scale and offset of every channel
    /// back into oscChannels. The selected channel's values go into the boxes; when no channel is
    /// selected, the box gets Fit's return value.
    /// </summary>
    void miFit_Command()
    {
      double val = oscilloscopeCtrl1.Fit();
      string strvalsel = val.ToString(nfi);
      string offseval = "";
      if (oscChannels != null)
      {
        for (int i = 0; i < oscChannels.Length; i++)
        {
          string tval = oscilloscopeCtrl1.channels[i].unitPerDivY.ToString(nfi);
          oscChannels[i].Unit = tval;

          if (i == selCh)
            strvalsel = tval;

          tval = oscilloscopeCtrl1.channels[i].OffsetY.ToString(nfi);
          oscChannels[i].Offs = tval;
          if (i == selCh)
            offseval = tval;
        }
      }

      UnitPerDivYBox.Text = strvalsel;
      if (offseval.Length > 0)
        OffsetYBox.Text = offseval;
      oscilloscopeCtrl1.Continue();
    }
    /// <summary>
    /// Saves a screenshot of this form. Filter index 2, 3 or 4 gives JPEG, GIF or PNG, and any
    /// other index gives BMP. Existing files are not overwritten while access protection is set.
    /// </summary>
    void miSaveBmp_Command()
    {
      FileDialogSaveNew savefile = new FileDialogSaveNew(this);
      savefile.FileName = this.Caption;
      savefile.Filter = CommonText.TextFilesFilterBmp + "|" + CommonText.TextFilesFilterJpg + "|" + CommonText.TextFilesFilterGif + "|" + CommonText.TextFilesFilterPng;
      if (strPathSco != "")
      {
        FileInfo fileinfo = new FileInfo(strPathSco);
        savefile.InitialDirectory = fileinfo.DirectoryName;
        try
        {
          if (!bNew)
            savefile.FileName = fileinfo.Name.Remove(fileinfo.Name.Length - fileinfo.Extension.Length, fileinfo.Extension.Length);
        }
        catch { }
      }
      else
      {
        savefile.InitialDirectory = strPathSco;
      }

      if (savefile.ShowDialog() == DialogResult.OK)
      {
        string fname = savefile.FileName;
        Boolean bexist = (new FileInfo(fname).Exists);
        if (bexist && AlnoTo.Common.State.NCAccessProtect[0])
        {
          VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
          return;
        }
        ImageFormat ImgFormat;
        switch (savefile.FilterIndex)
        {
          case 2:
            ImgFormat = ImageFormat.Jpeg;
            break;
          case 3:
            ImgFormat = ImageFormat.Gif;
            break;
          case 4:
            ImgFormat = ImageFormat.Png;
            break;
          default:
            ImgFormat = ImageFormat.Bmp;
            break;
        }
        // The form is repainted first so that the captured image matches the current state; a null
        // image saves nothing.
        this.Refresh();
        Bitmap desktopImage = WinCEAPI.GetDesktopImage(this);
        if (desktopImage != null)
        {
          desktopImage.Save(fname, ImgFormat);
          VELRETOREventClass.EventFileModifiedFire(fname, bexist);
        }
      }
      savefile.Dispose();
    }

    /// <summary>
    /// Opens a CSV capture; errors from reading or parsing are reported with the open-error text.
    /// </summary>
    void miOpenData_Command()
    {
      try
      {
        FileDialogOpenNew openFileDialog = new FileDialogOpenNew();
        openFileDialog.Filter = CommonText.TextFilesFilterCsv1 + "|" + CommonText.TextFilesFilterCsv;
        if (strPathSco != "")
        {
          FileInfo fileinfo = new FileInfo(strPathSco);
          openFileDialog.InitialDirectory = fileinfo.DirectoryName;
        }
        else
        {
          openFileDialog.InitialDirectory = strPathSco;
        }

        if (openFileDialog.ShowDialog() == DialogResult.OK)
        {
          OpenScopeData(openFileDialog.FileName);
        }
        openFileDialog.Dispose();
      }
      catch (Exception ee)
      {
        VELRETORMessageBox.Show(this, PLC_Language.ServiceErrorFileOpen + ": " + ee.Message);
      }
    }
    /// <summary>
    /// Reads only the first line to rebuild the channel settings from the header, then lets the
    /// control load the samples from the same file. The separator is ';' if the header contains
    /// one, otherwise ','. The loaded settings are pushed like after opening a .sco file, with the
    /// trigger set to manual.
    /// </summary>
    void OpenScopeData(string filename)
    {
      VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 192, "'" + filename + "'");

      char chSep = ';';
      if (filename.Length > 0)
      {
        Cursor.Current = Cursors.WaitCursor;
        String s = null;
        NewPickAndTranslateBox patb = new NewPickAndTranslateBox();

        for (int i = 0; i < oscChannels.Length; i++)
          oscChannels[i].Init();

        // FileShare.ReadWrite allows opening a file that another process still has open for
        // writing.
        FileStream fs = new System.IO.FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        using (StreamReader sr = new System.IO.StreamReader(fs))
        {
          s = sr.ReadLine();
          // Reader and stream are closed at once; the control opens the file again through
          // OpenData.
          sr.Close();
          fs.Close();
          int findch = s.IndexOf(";");
          if (findch > -1)
            chSep = ';';
          else
            chSep = ',';
          {
            string mask = "", bitNr = "", offs = "", offset = "", unit = "";
            string[] sArray = s.Split(chSep);
            int ics = 0;
            for (int i = 0; i < sArray.Length; i++)
            {
              // Parsing stops after maxCh fields; empty fields, such as the one after the trailing
              // separator, are skipped.
              if (ics > maxCh - 1) break;
              if (sArray[i].Length > 0)
              {
                // Each field looks like "MASK (A_B Offset:O Div:U)" in quotes: "X (1_2 Offset:0
                // Div:1)" gives mask X, Addr 1, Addr2 2, Offs 0 and Unit 1. A field without these
                // markers makes Substring throw to the caller.
                if (sArray[i][0] == '"')
                  sArray[i] = sArray[i].Substring(1, sArray[i].Length - 2);

                findch = sArray[i].IndexOf("(");
                mask = sArray[i].Substring(0, findch).TrimEnd();
                sArray[i] = sArray[i].Substring(findch + 1);

                findch = sArray[i].IndexOf("Offset:");
                offset = sArray[i].Substring(0, findch).TrimEnd();
                sArray[i] = sArray[i].Substring(findch + 7);

                findch = offset.IndexOf("_");
                bitNr = offset.Substring(0, findch);
                offset = offset.Substring(findch + 1);

                findch = sArray[i].IndexOf("Div:");
                offs = sArray[i].Substring(0, findch).TrimEnd();
                sArray[i] = sArray[i].Substring(findch + 4);

                unit = sArray[i].TrimEnd().Replace(")", "");

                oscChannels[ics].SetBitBox = mask;
                oscChannels[ics].Addr = bitNr;
                oscChannels[ics].Addr2 = offset;
                oscChannels[ics].Offs = offs;
                oscChannels[ics].Unit = unit;
                patb.SetInitControls();
                patb.Open(ref oscChannels[ics], true);
                ics++;
              }
            }
            // Data loaded from a file is shown with the service switched to manual triggering.
            Direct.Service.Oscilloscope.SetTriggerManual(true);
          }
        }
        patb.Dispose();

        this.ChSourcePick.SetInitControls();
        this.oscilloscopeCtrl1.OpenData(filename, chSep, s);

        // A null sender keeps selCh and reloads that channel into the Channel tab.
        Chselect_SelectedIndexChanged(null, null);
        EventArgs eventArgs = new EventArgs();
        for (int ch = 0; ch < maxCh; ch++)
        {
          try
          {
            SetSource(ch, oscChannels[ch]);
            oscilloscopeCtrl1.channels[ch].OffsetY = PlusMinusText.ToDouble(oscChannels[ch].Offs);
            oscilloscopeCtrl1.channels[ch].unitPerDivY = PlusMinusText.ToDouble(oscChannels[ch].Unit);
          }
          catch { }
        }
        oscilloscopeCtrl1.Continue();
        oscilloscopeCtrl1.Refresh();
        this.timePerDivBox_Validated(this, eventArgs);
        this.triggerLevelBox_Validated(this, eventArgs);
        upDownTrigger_ValueChanged(null, null);
        oscilloscopeCtrl1.Continue();
        // Marks the measurement as stopped and runs one poll so that the ready and trigged boxes
        // show the service state.
        oscilloscopeCtrl1.MeasStop = true;
        timer1_Tick(null, eventArgs);
        Cursor.Current = Cursors.Default;
      }
    }

    /// <summary>
    /// Saves the capture as CSV. The first filter writes ';' and any other filter writes ',';
    /// existing files are protected like the other saves.
    /// </summary>
    void miSaveData_Command()
    {
      FileDialogSaveNew savefile = new FileDialogSaveNew(this);
      savefile.FileName = this.Caption;
      savefile.Filter = CommonText.TextFilesFilterCsv1 + "|" + CommonText.TextFilesFilterCsv;
      if (strPathSco != "")
      {
        try
        {
          FileInfo fileinfo = new FileInfo(strPathSco);
          savefile.InitialDirectory = fileinfo.DirectoryName;
          if (!bNew)
            savefile.FileName = fileinfo.Name.Remove(fileinfo.Name.Length - fileinfo.Extension.Length, fileinfo.Extension.Length);
        }
        catch { }
      }
      else
        savefile.InitialDirectory = strPathSco;

      if (savefile.ShowDialog() == DialogResult.OK)
      {
        try
        {
          Boolean bexist = (new FileInfo(savefile.FileName).Exists);
          if (bexist && AlnoTo.Common.State.NCAccessProtect[0])
          {
            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
            return;
          }

          char chSep = ';';
          if (savefile.FilterIndex > 1)
            chSep = ',';
          SaveScopeData(savefile.FileName, chSep);
        }
        catch (Exception ee)
        {
          VELRETORMessageBox.Show(PLC_Language.ServiceErrorFileSave + " \"" + savefile.FileName + "\": \r\n" + ee.Message);
        }
      }
      savefile.Dispose();
    }
    /// <summary>
    /// Builds a header with one quoted "MASK (A_B Offset:O Div:U)" field per channel, each followed
    /// by the separator, in the form OpenScopeData parses. The control then writes the header and
    /// the samples. An empty name writes nothing.
    /// </summary>
    void SaveScopeData(string fileName, char chSep)
    {
      if (fileName != "")
      {
        Cursor.Current = Cursors.WaitCursor;
        String s = "";
        for (int i = 0; i < oscChannels.Length; i++)
          s += "\"" + oscChannels[i].SetBitBox + " (" + oscChannels[i].Addr + "_" + oscChannels[i].Addr2 + " Offset:" + oscChannels[i].Offs + " Div:" + oscChannels[i].Unit + ")" + "\"" + chSep;

        oscilloscopeCtrl1.SaveData(fileName, chSep, s);
        Cursor.Current = Cursors.Default;

        VELRETOREventClass.EventSetMsgFromCSharpFire(10, 9, 126, "Scope data -> '" + fileName + "'");
      }
    }
    /// <summary>
    /// Trigger position cached from the control whenever GetCHvalues reloads the point count.
    /// </summary>
    int triggerpos = 0;
    /// <summary>
    /// Copies the service's ready and trigged states into the check boxes; the ready box's handler
    /// reacts to completion. On ready, the measurement is marked stopped and polling ends.
    /// </summary>
    private void timer1_Tick(object sender, System.EventArgs e)
    {
      try
      {
        bool ready = Direct.Service.Oscilloscope.GetReady();
        readyBox.Checked = ready;
        triggedBox.Checked = Direct.Service.Oscilloscope.GetTrigged();
        if (ready)
        {
          oscilloscopeCtrl1.MeasStop = true;
          timer1.Enabled = false;
        }
      }
      catch { }
    }

    /// <summary>
    /// Stops the service and clears the start indicators. The scroll bar moves to the control's
    /// current OffsetX, clamped between Minimum and the highest reachable value: Maximum 1050 with
    /// LargeChange 50 gives 1001.
    /// </summary>
    void miStop_Command()
    {
      try
      {
        Direct.Service.Oscilloscope.Stop();
        oscilloscopeCtrl1.MeasStop = true;
        this.chStartBox.Checked = false;
        this.miStart.Checked = false;
        bLastStartState = miStart.Checked;
        int icurr = (int)oscilloscopeCtrl1.OffsetX;
        if (icurr > hScrollBar1.Maximum - (hScrollBar1.LargeChange - 1))
          icurr = hScrollBar1.Maximum - (hScrollBar1.LargeChange - 1);
        if (icurr < hScrollBar1.Minimum)
          icurr = hScrollBar1.Minimum;
        this.hScrollBar1.Value = icurr;
      }
      catch { }
    }

    #region MARKERS
    /// <summary>
    /// Shows or hides the vertical marker with its time readout, updates labelYsec and the channel
    /// values.
    /// </summary>
    void miMarkVer_Command()
    {
      oscilloscopeCtrl1.MarkerVertical_IsVisible = this.miMarkVer.Checked;
      this.markVer_Text.Visible = this.miMarkVer.Checked;
      markVer_Text.Text = ((System.Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate)).ToString(nfi);
      markerval = ((System.Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate)).ToString("F4").Replace(",", ".");
      if (miMarkVer.Checked)
        labelYsec.Text = OffsetXLab.Text + " " + strSec + " " + strMarkerV + ": " + markerval + " " + strSec;
      else
        labelYsec.Text = OffsetXLab.Text + " " + strSec + " " + strMarkerV + ": 0 " + strSec;
      GetCHvalues();
    }


    /// <summary>
    /// Keyboard navigation. Delete redraws the view. Left and Right move the vertical marker when
    /// it is on, or else scroll by one pixel's worth of samples. Up and Down move the horizontal
    /// marker. Home and End jump to the ends, and Page Up and Page Down scroll by a screen of
    /// samples. Any exception is swallowed.
    /// </summary>
    private void NewOscilloscopeForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      try
      {
        if (e.KeyCode == Keys.Delete)
        {
          this.oscilloscopeCtrl1.Continue();
        }
        else if (e.KeyCode == Keys.Right)
        {
          if (this.miMarkVer.Checked)
          {
            // Right moves the marker by markerMoveMul pixels, converted into marker units through
            // the sample rate, pixels per division and seconds per division.
            oscilloscopeCtrl1.MarkerVertical_Position -= markerMoveMul / (oscilloscopeCtrl1.BaseSampleRate * oscilloscopeCtrl1.PixelPerDiv / oscilloscopeCtrl1.SecPerDivX);
            markVer_Text.Text = ((System.Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate)).ToString(nfi);
            markerval = ((System.Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate)).ToString("F4").Replace(",", ".");
            if (miMarkVer.Checked)
              labelYsec.Text = OffsetXLab.Text + " " + strSec + " " + strMarkerV + ": " + markerval + " " + strSec;
            else
              labelYsec.Text = OffsetXLab.Text + " " + strSec + " " + strMarkerV + ": 0 " + strSec;
            GetCHvalues();

          }
          else if (this.hScrollBar1.Value != this.hScrollBar1.Maximum)
          {
            // Samples per pixel, at least 1: 800 samples on a 400 px control give 2. When
            // PageSample returns 0, page stays 0 and the view does not move.
            int page = oscilloscopeCtrl1.PageSample();
            if (page != 0)
            {
              page = page / oscilloscopeCtrl1.Width;
              if (page < 1)
                page = 1;
            }

            if (this.hScrollBar1.Value + page < this.hScrollBar1.Maximum)
              this.hScrollBar1.Value = this.hScrollBar1.Value + page;
            else
              this.hScrollBar1.Value = this.hScrollBar1.Maximum;
          }
          e.Handled = true;
        }
        else if (e.KeyCode == Keys.Left)
        {
          if (this.miMarkVer.Checked)
          {
            oscilloscopeCtrl1.MarkerVertical_Position += markerMoveMul / (oscilloscopeCtrl1.BaseSampleRate * oscilloscopeCtrl1.PixelPerDiv / oscilloscopeCtrl1.SecPerDivX);
            markVer_Text.Text = ((System.Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate)).ToString(nfi);
            markerval = ((System.Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate)).ToString("F4").Replace(",", ".");
            if (miMarkVer.Checked)
              labelYsec.Text = OffsetXLab.Text + " " + strSec + " " + strMarkerV + ": " + markerval + " " + strSec;
            else
              labelYsec.Text = OffsetXLab.Text + " " + strSec + " " + strMarkerV + ": 0 " + strSec;
            GetCHvalues();
          }
          else if (this.hScrollBar1.Value != this.hScrollBar1.Minimum)
          {
            int page = oscilloscopeCtrl1.PageSample();
            if (page != 0)
            {
              page = page / oscilloscopeCtrl1.Width;
              if (page < 1)
                page = 1;
            }

            if (this.hScrollBar1.Value - page > this.hScrollBar1.Minimum)
              this.hScrollBar1.Value = this.hScrollBar1.Value - page;
            else
              this.hScrollBar1.Value = this.hScrollBar1.Minimum;
          }
          e.Handled = true;
        }
        else if (e.KeyCode == Keys.Up)
        {
          if (this.miMarkHor.Checked)
          {
            // Screen y grows downward, so Up lowers the position value; the Channel tab readouts
            // are refreshed afterwards.
            oscilloscopeCtrl1.MarkHorZ_Position -= markerMoveMul;
            this.DataPages_SelectedIndexChanged(DataPages, System.EventArgs.Empty);
            e.Handled = true;
          }
        }
        else if (e.KeyCode == Keys.Down)
        {
          if (this.miMarkHor.Checked)
          {
            oscilloscopeCtrl1.MarkHorZ_Position += markerMoveMul;
            this.DataPages_SelectedIndexChanged(DataPages, System.EventArgs.Empty);
            e.Handled = true;
          }
        }
        else if (e.KeyCode == Keys.Home)
        {
          try
          {
            if (this.hScrollBar1.Value != this.hScrollBar1.Minimum)
              this.hScrollBar1.Value = this.hScrollBar1.Minimum;
            e.Handled = true;
          }
          catch { }
        }
        else if (e.KeyCode == Keys.End)
        {
          try
          {
            if (this.hScrollBar1.Value != this.hScrollBar1.Maximum)
              this.hScrollBar1.Value = this.hScrollBar1.Maximum;
            e.Handled = true;
          }
          catch { }
        }
        else if (e.KeyCode == Keys.Next)
        {
          try
          {
            if (this.hScrollBar1.Value != this.hScrollBar1.Maximum)
            {
              // Page Down moves by a full screen of samples and clamps at Maximum.
              int iPage = oscilloscopeCtrl1.PageSample();
              if (this.hScrollBar1.Value + iPage < this.hScrollBar1.Maximum)
                this.hScrollBar1.Value = this.hScrollBar1.Value + iPage;
              else
                this.hScrollBar1.Value = this.hScrollBar1.Maximum;
            }
            e.Handled = true;
          }
          catch { }
        }
        else if (e.KeyCode == Keys.Prior)
        {
          try
          {
            if (this.hScrollBar1.Value != this.hScrollBar1.Minimum)
            {
              int page = oscilloscopeCtrl1.PageSample();
              if (this.hScrollBar1.Value - page > this.hScrollBar1.Minimum)
                this.hScrollBar1.Value = this.hScrollBar1.Value - page;
              else
                this.hScrollBar1.Value = this.hScrollBar1.Minimum;
            }
            e.Handled = true;
          }
          catch { }
        }
      }
      catch { }
    }
    #endregion

    void miClrScr_Command()
    {
      this.oscilloscopeCtrl1.ClrScr();
    }
    /// <summary>
    /// Only enables the base timer; NewOscilloscopeForm_TimerTick toggles the side panel on the
    /// next tick.
    /// </summary>
    private void button1_Click(object sender, System.EventArgs e)
    {
      this.TimerEnabled = true;
    }

    /// <summary>
    /// On the Channel tab, controls tagged "1" and "2" show the horizontal marker value and the
    /// marker difference in channel units, or hide when the marker is off. The first time the
    /// Horizontal tab opens, channel labels beyond maxCh are hidden.
    /// </summary>
    private void DataPages_SelectedIndexChanged(object sender, EventArgs e)
    {
      TabControl tabControl = (TabControl)sender;
      if (tabControl.SelectedIndex < 1)
      {
        foreach (Control cnt in tabControl.TabPages[tabControl.SelectedIndex].Controls)
        {
          // object == string compares references here; it matches because the Tag was set from the
          // same literal, so a Tag built at run time would not match.
          if (cnt.Tag == "1")
          {
            if (this.miMarkHor.Checked)
            {
              // Marker value = |(Z / PixelPerDiv + OffsetY) × unitPerDivY|: Z 100, 50 px/div,
              // offset 1 and 0.5 units give 1.5.
              cnt.Text = Math.Abs(
                    (oscilloscopeCtrl1.MarkHorZ_Position / oscilloscopeCtrl1.PixelPerDiv
                      + oscilloscopeCtrl1.channels[selCh].OffsetY) * oscilloscopeCtrl1.channels[selCh].unitPerDivY).ToString(nfi);
              cnt.Visible = true;
            }
            else
              cnt.Visible = false;
          }
          if (cnt.Tag == "2")
          {
            if (this.miMarkHor.Checked)
            {
              // Difference = |(Z − Diff) / PixelPerDiv × unitPerDivY|: 100 and 25 at 50 px/div
              // with 2 units give 3.
              cnt.Text = Math.Abs(
                    (oscilloscopeCtrl1.MarkHorZ_Position - oscilloscopeCtrl1.MarkHorDiff_Position)
                    / oscilloscopeCtrl1.PixelPerDiv * oscilloscopeCtrl1.channels[selCh].unitPerDivY).ToString(nfi);
              cnt.Visible = true;
            }
            else
              cnt.Visible = false;
          }
        }
      }

      if (tabControl.SelectedIndex == 2 && !bFirstVisHor)
      {
        bFirstVisHor = true;
        this.labelCh1color.Visible = (maxCh > 0);
        this.labelChValtext.Visible = this.labelCh1color.Visible;
        this.labelCh1Value.Visible = this.labelCh1color.Visible;
        this.labelCh2color.Visible = (maxCh > 1);
        this.labelCh2Value.Visible = this.labelCh2color.Visible;
        this.labelCh3color.Visible = (maxCh > 2);
        this.labelCh3Value.Visible = this.labelCh3color.Visible;
        this.labelCh4color.Visible = (maxCh > 3);
        this.labelCh4Value.Visible = this.labelCh4color.Visible;
        this.labelCh5color.Visible = (maxCh > 4);
        this.labelCh5Value.Visible = this.labelCh5color.Visible;
        this.labelCh6color.Visible = (maxCh > 5);
        this.labelCh6Value.Visible = this.labelCh6color.Visible;
        this.labelCh7color.Visible = (maxCh > 6);
        this.labelCh7Value.Visible = this.labelCh7color.Visible;
        this.labelCh8color.Visible = (maxCh > 7);
        this.labelCh8Value.Visible = this.labelCh8color.Visible;
      }
    }
    /// <summary>
    /// Turning the horizontal marker off also hides the difference marker and disables setting it;
    /// the readouts are refreshed either way.
    /// </summary>
    void miMarkHor_Command()
    {
      this.oscilloscopeCtrl1.MarkerHorZ_IsVisible = this.miMarkHor.Checked;
      if (!this.miMarkHor.Checked)
      {
        oscilloscopeCtrl1.MarkerHorDiff_IsVisible = false;
        this.miMarkHorSet.Enabled = false;
      }
      else
        this.miMarkHorSet.Enabled = true;
      this.DataPages_SelectedIndexChanged(this.DataPages, System.EventArgs.Empty);
    }

    /// <summary>
    /// Step sizes for marker moves by arrow key, in pixels.
    /// </summary>
    void miMark1px_Command()
    { markerMoveMul = 1; }
    void miMark5px_Command()
    { markerMoveMul = 5; }
    void miMark10px_Command()
    { markerMoveMul = 10; }
    void miMark25px_Command()
    { markerMoveMul = 25; }
    /// <summary>
    /// Shows the difference marker only while the horizontal marker is on.
    /// </summary>
    void miMarkHorSet_Command()
    {
      if (miMarkHor.Checked)
      {
        oscilloscopeCtrl1.MarkerHorDiff_IsVisible = true;
        this.DataPages_SelectedIndexChanged(this.DataPages, System.EventArgs.Empty); // frissíteni
      }
    }

    /// <summary>
    /// Shows or hides the side panel and updates the arrow on button1, then disables the timer so
    /// each click causes one toggle.
    /// </summary>
    private void NewOscilloscopeForm_TimerTick(object sender, EventArgs e)
    {
      if (this.panelSide.Visible)
      {
        this.panelSide.Visible = false;
        this.button1.Text = "<";
      }
      else
      {
        this.panelSide.Visible = true;
        this.button1.Text = ">";
      }
      this.TimerEnabled = false;
    }

    /// <summary>
    /// Only the first dropped file counts: .csv opens data with errors shown here, and .sco opens
    /// settings, which reports its own errors.
    /// </summary>
    protected override void OnDragDropPrivate(string[] filenames, int dropevent)
    {
      if (filenames.Length > 0 && filenames[0].Length > 0)
      {
        FileInfo fi = new FileInfo(filenames[0]);
        string ext = fi.Extension.ToLower();
        if (ext == ".csv")
        {
          try
          {
            this.OpenScopeData(filenames[0]);
          }
          catch (Exception ee)
          {
            VELRETORMessageBox.Show(this, PLC_Language.ServiceErrorFileOpen + ": " + ee.Message);
          }
        }
        if (ext == ".sco")
        {
          this.OpenSettingsData(filenames[0]);
        }
      }

      base.OnDragDropPrivate(filenames, dropevent);
    }

    /// <summary>
    /// Moves the scroll bar by one position per wheel event, whatever the size of Delta: 120 moves
    /// left by one, -240 moves right by one. The result is clamped to the range.
    /// </summary>
    public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
    {
      int value = this.hScrollBar1.Value;
      if (Delta != 0)
        value -= Delta / (Math.Abs(Delta));
      if (hScrollBar1.Maximum < value)
        value = hScrollBar1.Maximum;
      if (hScrollBar1.Minimum > value)
        value = hScrollBar1.Minimum;
      this.hScrollBar1.Value = value;
      base.MouseWheelEvent(e, Clicks, Delta);
    }

    /// <summary>
    /// Disposes the dialogs and brushes, and detaches the paint handler before disposing the diff
    /// label, so no paint runs with disposed brushes.
    /// </summary>
    protected override void DisposeAll()
    {
      if (this.openFileDialog1 != null) this.openFileDialog1.Dispose();
      this.openFileDialog1 = null;
      if (this.saveFileDialog1 != null) this.saveFileDialog1.Dispose();
      this.saveFileDialog1 = null;

      if (this.brushBack != null) this.brushBack.Dispose();
      brushBack = null;
      if (this.brushText != null) this.brushText.Dispose();
      brushText = null;
      if (this.labelChDiff != null)
      {
        this.labelChDiff.Paint -= new PaintEventHandler(labelChDiff_Paint);
        this.labelChDiff.Dispose();
      }
      base.DisposeAll();
    }
    protected override void OnActivated(EventArgs e) { base.OnActivated(e); }
    protected override void OnDeactivate(EventArgs e) { base.OnDeactivate(e); }
    /// <summary>
    /// Stops polling and ends the control's thread before the base close handling.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
      if (this.timer1.Enabled)
        this.timer1.Enabled = false;
      oscilloscopeCtrl1.KillThread();
      base.OnClosed(e);
    }
    protected override void OnHandleDestroyed(EventArgs e) { base.OnHandleDestroyed(e); }
    /// <summary>
    /// Design position of labelYsec's bottom edge (its top plus one label height), kept as the
    /// place to return to on resize.
    /// </summary>
    int iOriginalTop = 0;
    /// <summary>
    /// Height of the tab strip, i.e. DataPages height minus page height.
    /// </summary>
    int iHeightPage = 0;
    /// <summary>
    /// If the Channel tab is too short for labelYsec at its design position, labelYsec, the Marker
    /// diff row and the Marker Z row are stacked from the bottom upward. With the designer sizes:
    /// 455 − 29 = 426 &lt; 460, so labelYsec moves to 406, Marker diff to 386 and Marker Z to 366.
    /// Otherwise labelYsec becomes two lines high.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      this.iOriginalTop = this.labelYsec.Top + this.labelMarkDif.Height;
      this.iHeightPage = this.DataPages.Height - this.ChannelsPage.Height;
      if (this.DataPages.Height - this.iHeightPage < labelYsec.Top + this.labelMarkDif.Height)
      {
        this.bAftLoad = true;
        // On CE platforms the bottom label sits 4 px lower.
        if (Config.GetPlatformCE)
          this.labelYsec.Location = new System.Drawing.Point(labelYsec.Left, this.DataPages.Height - this.iHeightPage - this.labelMarkDif.Height + 4);
        else
          this.labelYsec.Location = new System.Drawing.Point(labelYsec.Left, this.DataPages.Height - this.iHeightPage - this.labelMarkDif.Height);
        this.labelMarkDif.Location = new System.Drawing.Point(labelMarkDif.Left, labelYsec.Top - this.labelMarkDif.Height);
        this.labelMarkDifVal.Location = new System.Drawing.Point(labelMarkDifVal.Left, labelMarkDif.Top);
        this.labelMarkZ.Location = new System.Drawing.Point(labelMarkZ.Left, labelMarkDif.Top - this.labelMarkZ.Height);
        this.labelMarkZVal.Location = new System.Drawing.Point(labelMarkZVal.Left, labelMarkZ.Top);
      }
      else
      {
        this.labelYsec.Height = this.labelMarkDif.Height * 2;
      }

      // Runs after the layout so that an automatic start sees the final form.
      CheckScopeFileStart();
    }

    /// <summary>
    /// Opens the automatic .sco file and starts a capture. bStartRecord is set only after
    /// miStart_Command, so the manual-trigger check there does not clear it for this first start.
    /// </summary>
    void CheckScopeFileStart()
    {
      try
      {
        if (AutomaticScopeStart && AutomaticScopeFile.Length > 0)
        {
          FileInfo fileinfo = new FileInfo(AutomaticScopeFile);
          if (fileinfo.Exists && fileinfo.Extension.ToLower() == ".sco")
          {
            OpenSettingsData(fileinfo.FullName);
            this.miStart_Command();
            bStartRecord = true;
          }
        }
      }
      catch { }
    }


    /// <summary>
    /// True once OnLoad had to stack the labels; only then does OnResize keep adjusting them.
    /// </summary>
    Boolean bAftLoad = false;
    /// <summary>
    /// Re-stacks the bottom labels when the page is shorter than their design position, and moves
    /// them back when there is room again.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      if (bAftLoad)
      {
        if (this.iOriginalTop > this.DataPages.Height - this.iHeightPage)
        {
          if (Config.GetPlatformCE)
            this.labelYsec.Location = new System.Drawing.Point(labelYsec.Left, this.DataPages.Height - this.iHeightPage - this.labelMarkDif.Height + 4);
          else
            this.labelYsec.Location = new System.Drawing.Point(labelYsec.Left, this.DataPages.Height - this.iHeightPage - this.labelMarkDif.Height);
          this.labelMarkDif.Location = new System.Drawing.Point(labelMarkDif.Left, labelYsec.Top - this.labelMarkDif.Height);
          this.labelMarkDifVal.Location = new System.Drawing.Point(labelMarkDifVal.Left, labelMarkDif.Top);
          this.labelMarkZ.Location = new System.Drawing.Point(labelMarkZ.Left, labelMarkDif.Top - this.labelMarkZ.Height);
          this.labelMarkZVal.Location = new System.Drawing.Point(labelMarkZVal.Left, labelMarkZ.Top);
        }
        else
        {
          if (this.iOriginalTop != labelYsec.Top + this.labelMarkDif.Height)
          {
            this.labelYsec.Location = new System.Drawing.Point(labelYsec.Left, this.iOriginalTop - this.labelMarkDif.Height);
            this.labelMarkDif.Location = new System.Drawing.Point(labelMarkDif.Left, labelYsec.Top - this.labelMarkDif.Height);
            this.labelMarkDifVal.Location = new System.Drawing.Point(labelMarkDifVal.Left, labelMarkDif.Top);
            this.labelMarkZ.Location = new System.Drawing.Point(labelMarkZ.Left, labelMarkDif.Top - this.labelMarkZ.Height);
            this.labelMarkZVal.Location = new System.Drawing.Point(labelMarkZVal.Left, labelMarkZ.Top);
          }
        }
      }
    }
    protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); }

    /// <summary>
    /// Disposes the container-owned components before the base disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Range and position come from the control's events; user changes go back to the control
    /// through hScrollBar1_ValueChanged.
    /// </summary>
    System.Windows.Forms.HScrollBar hScrollBar1;

    /// <summary>
    /// Creates the controls, menus and handlers. Menu items call the mi*_Command methods; the
    /// channel and trigger lists are owner-drawn; labelMarkZVal and labelMarkDifVal carry the tags
    /// "1" and "2" that DataPages_SelectedIndexChanged looks for. The dialog filters set here are
    /// replaced in the constructor and SetLanguageModified.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
      this.oscilloscopeCtrl1 = new OscilloscopeCtrl();
      this.button1 = new TelmeDor.VELRETORButton();
      this.panelSide = new System.Windows.Forms.Panel();
      this.DataPages = new System.Windows.Forms.TabControl();
      this.ChannelsPage = new System.Windows.Forms.TabPage();
      this.labelMarkDifVal = new System.Windows.Forms.Label();
      this.labelMarkDif = new System.Windows.Forms.Label();
      this.labelMarkZVal = new System.Windows.Forms.Label();
      this.labelMarkZ = new System.Windows.Forms.Label();
      this.ChSourcePick = new ServiceApps.NewPickAndTranslateBox();
      this.Chselect = new System.Windows.Forms.ComboBox();
      this.upDownCH = new TelmeDor.UpDownControl();
      this.labelYsec = new System.Windows.Forms.Label();
      this.labelUnitDiv = new System.Windows.Forms.Label();
      this.labelOffsY = new System.Windows.Forms.Label();
      this.UnitPerDivYBox = new TelmeDor.PlusMinusText();
      this.OffsetYBox = new TelmeDor.PlusMinusText();
      this.TrigPage = new System.Windows.Forms.TabPage();
      this.triggerDirCombo = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.triggerLevelBox = new TelmeDor.PlusMinusText();
      this.label16 = new System.Windows.Forms.Label();
      this.label15 = new System.Windows.Forms.Label();
      this.TriggerSelector = new System.Windows.Forms.NumericUpDown();
      this.upDownTrigger = new TelmeDor.UpDownControl();
      this.HorizontalPage = new System.Windows.Forms.TabPage();
      this.markVer_Text = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.OffsetXLab = new TelmeDor.NumericTextBox();
      this.label10 = new System.Windows.Forms.Label();
      this.GlobYOffsLab = new TelmeDor.NumericTextBox();
      this.label17 = new System.Windows.Forms.Label();
      this.dotsOnlyBox = new System.Windows.Forms.CheckBox();
      this.chStartBox = new System.Windows.Forms.CheckBox();
      this.readyBox = new System.Windows.Forms.CheckBox();
      this.triggedBox = new System.Windows.Forms.CheckBox();
      this.timePerDivBox = new TelmeDor.PlusMinusText();
      this.label18 = new System.Windows.Forms.Label();
      this.SampleRateTextBox = new System.Windows.Forms.TextBox();
      this.label19 = new System.Windows.Forms.Label();
      this.btnChTextValue = new System.Windows.Forms.Button();
      this.panelChsValue = new System.Windows.Forms.Panel();
      this.labelCh1Value = new System.Windows.Forms.Label();
      this.labelCh2Value = new System.Windows.Forms.Label();
      this.labelCh3Value = new System.Windows.Forms.Label();
      this.labelCh4Value = new System.Windows.Forms.Label();
      this.labelCh5Value = new System.Windows.Forms.Label();
      this.labelCh6Value = new System.Windows.Forms.Label();
      this.labelCh7Value = new System.Windows.Forms.Label();
      this.labelCh8Value = new System.Windows.Forms.Label();
      this.labelChDiff = new System.Windows.Forms.Label();
      this.labelChValtext = new System.Windows.Forms.Label();
      this.labelCh1color = new TelmeDor.VELRETORLabel();
      this.labelCh2color = new TelmeDor.VELRETORLabel();
      this.labelCh3color = new TelmeDor.VELRETORLabel();
      this.labelCh4color = new TelmeDor.VELRETORLabel();
      this.labelCh5color = new TelmeDor.VELRETORLabel();
      this.labelCh6color = new TelmeDor.VELRETORLabel();
      this.labelCh7color = new TelmeDor.VELRETORLabel();
      this.labelCh8color = new TelmeDor.VELRETORLabel();
      this.miOpenSet = new TelmeDor.VelretorMenuItem();
      this.miSaveSet = new TelmeDor.VelretorMenuItem();
      this.miStart = new TelmeDor.VelretorMenuItem();
      this.miStop = new TelmeDor.VelretorMenuItem();
      this.miSaveBmp = new TelmeDor.VelretorMenuItem();
      this.miFit = new TelmeDor.VelretorMenuItem();
      this.miNew = new TelmeDor.VelretorMenuItem();
      this.timer1 = new System.Windows.Forms.Timer();
      this.openFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
      this.saveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
      this.miClrScr = new TelmeDor.VelretorMenuItem();
      this.miMarkMain = new TelmeDor.VelretorMenuItem();
      this.miMarkVer = new TelmeDor.VelretorMenuItem();
      this.miMarkHor = new TelmeDor.VelretorMenuItem();
      this.miMarkHorSet = new TelmeDor.VelretorMenuItem();
      this.miMark1px = new TelmeDor.VelretorMenuItem();
      this.miMark5px = new TelmeDor.VelretorMenuItem();
      this.miMark10px = new TelmeDor.VelretorMenuItem();
      this.miMark25px = new TelmeDor.VelretorMenuItem();
      this.miSaveData = new TelmeDor.VelretorMenuItem();
      this.miOpenData = new TelmeDor.VelretorMenuItem();
      this.miSaveDataBmp = new TelmeDor.VelretorMenuItem();
      this.ClientPanel.SuspendLayout();
      this.panelSide.SuspendLayout();
      this.DataPages.SuspendLayout();
      this.ChannelsPage.SuspendLayout();
      this.TrigPage.SuspendLayout();
      this.panelChsValue.SuspendLayout();
      this.HorizontalPage.SuspendLayout();
      this.SuspendLayout();
      //
      // mainMenuNCT
      //
      this.mainMenuVELRETOR.MenuItems.Add(this.miNew);
      this.mainMenuVELRETOR.MenuItems.Add(this.miOpenSet);
      this.mainMenuVELRETOR.MenuItems.Add(this.miSaveSet);
      this.mainMenuVELRETOR.MenuItems.Add(this.miStart);
      this.mainMenuVELRETOR.MenuItems.Add(this.miStop);
      this.mainMenuVELRETOR.MenuItems.Add(this.miMarkMain);
      this.mainMenuVELRETOR.MenuItems.Add(this.miFit);
      this.mainMenuVELRETOR.MenuItems.Add(this.miClrScr);
      this.mainMenuVELRETOR.MenuItems.Add(this.miSaveDataBmp);

      //
      // hScrollBar1
      //
      this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.hScrollBar1.Location = new System.Drawing.Point(0, 442);
      this.hScrollBar1.Name = "hScrollBar1";
      this.hScrollBar1.Size = new System.Drawing.Size(405, 13);
      this.hScrollBar1.TabIndex = 1;
      this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged);
      //
      // oscilloscopeCtrl1
      //
      this.oscilloscopeCtrl1.BackColor = System.Drawing.Color.Black;
      this.oscilloscopeCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.oscilloscopeCtrl1.Location = new System.Drawing.Point(0, 0);
      this.oscilloscopeCtrl1.Name = "oscilloscopeCtrl1";
      this.oscilloscopeCtrl1.Size = new System.Drawing.Size(405, 455);
      this.oscilloscopeCtrl1.TabIndex = 2;
      this.oscilloscopeCtrl1.TabStop = false;
      this.oscilloscopeCtrl1.Text = "oscilloscopeCtrl1";
      this.oscilloscopeCtrl1.SetScrollValue += new ServiceApps.OscilloscopeCtrl.delSetScrollMax(this.oscilloscopeCtrl1_SetScrollValue);
      this.oscilloscopeCtrl1.SetScrollMax += new ServiceApps.OscilloscopeCtrl.delSetScrollMax(this.oscilloscopeCtrl1_SetScrollMax);
      this.oscilloscopeCtrl1.SetScrollMin += new ServiceApps.OscilloscopeCtrl.delSetScrollMax(this.oscilloscopeCtrl1_SetScrollMin);
      this.oscilloscopeCtrl1.GlobOffsetEvent += new ServiceApps.OscilloscopeCtrl.GlobYOffsDel(this.oscilloscopeCtrl1_GlobOffsetEvent);
      //
      // button1
      //
      this.button1.BorderColor = System.Drawing.SystemColors.GrayText;
      this.button1.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.plain;
      this.button1.ButtonState = TelmeDor.VELRETORButton.tButtonState.focused;
      this.button1.Dock = System.Windows.Forms.DockStyle.Right;
      this.button1.ImageChangeClick = false;
      this.button1.ImageChecked = false;
      this.button1.ImageFromTwoBitmap = false;
      this.button1.ImageNextText = false;
      this.button1.Location = new System.Drawing.Point(405, 0);
      this.button1.Multiline = false;
      this.button1.Name = "button1";
      this.button1.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.button1.Size = new System.Drawing.Size(14, 455);
      this.button1.TabIndex = 6;
      this.button1.TabStop = false;
      this.button1.Text = ">";
      this.button1.VisibleFocus = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      //
      // panelSide
      //
      this.panelSide.Controls.Add(this.DataPages);
      this.panelSide.Dock = System.Windows.Forms.DockStyle.Right;
      this.panelSide.Location = new System.Drawing.Point(419, 0);
      this.panelSide.Name = "panelSide";
      this.panelSide.Size = new System.Drawing.Size(206, 455);
      //
      // DataPages
      //
      this.DataPages.Controls.Add(this.ChannelsPage);
      this.DataPages.Controls.Add(this.TrigPage);
      this.DataPages.Controls.Add(this.HorizontalPage);
      this.DataPages.Dock = System.Windows.Forms.DockStyle.Fill;
      this.DataPages.Location = new System.Drawing.Point(0, 0);
      this.DataPages.Name = "DataPages";
      this.DataPages.SelectedIndex = 0;
      this.DataPages.Size = new System.Drawing.Size(206, 455);
      this.DataPages.TabIndex = 2;
      this.DataPages.SelectedIndexChanged += new System.EventHandler(this.DataPages_SelectedIndexChanged);
      //
      // ChannelsPage
      //
      this.ChannelsPage.Controls.Add(this.UnitPerDivYBox);
      this.ChannelsPage.Controls.Add(this.OffsetYBox);
      this.ChannelsPage.Controls.Add(this.labelYsec);
      this.ChannelsPage.Controls.Add(this.labelMarkDifVal);
      this.ChannelsPage.Controls.Add(this.labelMarkDif);
      this.ChannelsPage.Controls.Add(this.labelMarkZVal);
      this.ChannelsPage.Controls.Add(this.labelMarkZ);
      this.ChannelsPage.Controls.Add(this.labelUnitDiv);
      this.ChannelsPage.Controls.Add(this.labelOffsY);
      this.ChannelsPage.Controls.Add(this.ChSourcePick);
      this.ChannelsPage.Controls.Add(this.upDownCH);
      this.ChannelsPage.Location = new System.Drawing.Point(2, 25);
      this.ChannelsPage.Name = "ChannelsPage";
      this.ChannelsPage.Size = new System.Drawing.Size(198, 426);
      this.ChannelsPage.Text = "Ch";
      //
      // labelYsec
      //
      this.labelYsec.Location = new System.Drawing.Point(2, 440);
      this.labelYsec.Name = "labelYsec";
      this.labelYsec.Size = new System.Drawing.Size(188, 20);
      this.labelYsec.Text = "0 [sec] MarkerV: 0 [sec]";
      //
      // labelMarkDifVal
      //
      this.labelMarkDifVal.Location = new System.Drawing.Point(116, 420);
      this.labelMarkDifVal.Name = "labelMarkDifVal";
      this.labelMarkDifVal.Size = new System.Drawing.Size(67, 20);
      this.labelMarkDifVal.Tag = "2";
      this.labelMarkDifVal.Text = "0";
      this.labelMarkDifVal.Visible = false;
      //
      // labelMarkDif
      //
      this.labelMarkDif.Location = new System.Drawing.Point(3, 420);
      this.labelMarkDif.Name = "labelMarkDif";
      this.labelMarkDif.Size = new System.Drawing.Size(107, 20);
      this.labelMarkDif.Text = "Mark diff [unit]:";
      //
      // labelMarkZVal
      //
      this.labelMarkZVal.Location = new System.Drawing.Point(116, 400);
      this.labelMarkZVal.Name = "labelMarkZVal";
      this.labelMarkZVal.Size = new System.Drawing.Size(67, 20);
      this.labelMarkZVal.Tag = "1";
      this.labelMarkZVal.Text = "0";
      this.labelMarkZVal.Visible = false;
      //
      // labelMarkZ
      //
      this.labelMarkZ.Location = new System.Drawing.Point(3, 400);
      this.labelMarkZ.Name = "labelMarkZ";
      this.labelMarkZ.Size = new System.Drawing.Size(107, 20);
      this.labelMarkZ.Text = "Marker Z [unit]:";

      this.UnitPerDivYBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.UnitPerDivYBox.Location = new System.Drawing.Point(15, 366);
      this.UnitPerDivYBox.Modified = false;
      this.UnitPerDivYBox.Name = "UnitPerDivYBox";
      this.UnitPerDivYBox.Size = new System.Drawing.Size(175, 30);
      this.UnitPerDivYBox.TabIndex = 162;
      this.UnitPerDivYBox.ToRed = false;
      this.UnitPerDivYBox.Validated += new System.EventHandler(this.UnitPerDivYBox_Validated);
      //
      // OffsetYBox
      //
      this.OffsetYBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.OffsetYBox.Location = new System.Drawing.Point(15, 312);
      this.OffsetYBox.Modified = false;
      this.OffsetYBox.Name = "OffsetYBox";
      this.OffsetYBox.Size = new System.Drawing.Size(175, 30);
      this.OffsetYBox.TabIndex = 157;
      this.OffsetYBox.ToRed = false;
      this.OffsetYBox.Validated += new System.EventHandler(this.OffsetYBox_Validated);
      //
      // labelUnitDiv
      //
      this.labelUnitDiv.Location = new System.Drawing.Point(3, 346);
      this.labelUnitDiv.Name = "labelUnitDiv";
      this.labelUnitDiv.Size = new System.Drawing.Size(192, 20);
      this.labelUnitDiv.Text = "Unit / Div Y:";
      //
      // labelOffsY
      //
      this.labelOffsY.Location = new System.Drawing.Point(3, 290);
      this.labelOffsY.Name = "labelOffsY";
      this.labelOffsY.Size = new System.Drawing.Size(192, 20);
      this.labelOffsY.Text = "Offset Y [div]:";
      //
      // ChSourcePick
      //
      this.ChSourcePick.Location = new System.Drawing.Point(2, 36);
      this.ChSourcePick.Name = "ChSourcePick";
      this.ChSourcePick.Size = new System.Drawing.Size(194, 250);
      this.ChSourcePick.TabIndex = 0;
      this.ChSourcePick.Validated += new System.EventHandler(this.ChSourcePick_Validated);
      //
      // Chselect
      //
      this.Chselect.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
      this.Chselect.Location = new System.Drawing.Point(44, 2);
      this.Chselect.Name = "Chselect";
      this.Chselect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.Chselect.Size = new System.Drawing.Size(110, 30);
      this.Chselect.ItemHeight = 27;
      this.Chselect.TabIndex = 0;
      this.Chselect.SelectedIndexChanged += new System.EventHandler(this.Chselect_SelectedIndexChanged);
      this.Chselect.DrawMode = DrawMode.OwnerDrawFixed;
      this.Chselect.DrawItem += new DrawItemEventHandler(this.Chselect_DrawItem);
      //
      // upDownCH
      //
      this.upDownCH.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.upDownCH.Location = new System.Drawing.Point(4, 2);
      this.upDownCH.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
      this.upDownCH.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.upDownCH.Name = "upDownCH";
      this.upDownCH.Size = new System.Drawing.Size(190, 32);
      this.upDownCH.TabIndex = 0;
      this.upDownCH.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.upDownCH.TextBeforeValue = "Channel";
      this.upDownCH.ValueChanged += new System.EventHandler(this.upDownCH_ValueChanged);
      //
      // TrigPage
      //
      this.TrigPage.Controls.Add(this.triggerDirCombo);
      this.TrigPage.Controls.Add(this.label1);
      this.TrigPage.Controls.Add(this.triggerLevelBox);
      this.TrigPage.Controls.Add(this.label16);
      this.TrigPage.Controls.Add(this.label15);
      this.TrigPage.Controls.Add(this.upDownTrigger);
      this.TrigPage.Location = new System.Drawing.Point(4, 25);
      this.TrigPage.Name = "TrigPage";
      this.TrigPage.Size = new System.Drawing.Size(198, 426);
      this.TrigPage.Text = "Trigger";
      //
      // triggerDirCombo
      //
      this.triggerDirCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
      this.triggerDirCombo.Items.Add("Up");
      this.triggerDirCombo.Items.Add("Down");
      this.triggerDirCombo.Items.Add("Manual");
      this.triggerDirCombo.Location = new System.Drawing.Point(10, 102);
      this.triggerDirCombo.Name = "triggerDirCombo";
      this.triggerDirCombo.Size = new System.Drawing.Size(180, 35);
      this.triggerDirCombo.TabIndex = 354;
      this.triggerDirCombo.ItemHeight = 27;
      this.triggerDirCombo.SelectedValueChanged += new System.EventHandler(this.triggerDirCombo_SelectedValueChanged);
      this.triggerDirCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.triggerDirCombo.DrawMode = DrawMode.OwnerDrawFixed;
      this.triggerDirCombo.DrawItem += new DrawItemEventHandler(this.TriggerDirCombo_DrawItem);
      //
      // label1
      //
      this.label1.Location = new System.Drawing.Point(3, 80);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(192, 20);
      this.label1.Text = "Dir.:";
      //
      // triggerLevelBox
      //
      this.triggerLevelBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.triggerLevelBox.Location = new System.Drawing.Point(10, 187);
      this.triggerLevelBox.Modified = false;
      this.triggerLevelBox.Name = "triggerLevelBox";
      this.triggerLevelBox.Size = new System.Drawing.Size(175, 33);
      this.triggerLevelBox.TabIndex = 353;
      this.triggerLevelBox.ToRed = false;
      this.triggerLevelBox.Validated += new System.EventHandler(this.triggerLevelBox_Validated);
      //
      // label16
      //
      this.label16.Location = new System.Drawing.Point(3, 155);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(192, 20);
      this.label16.Text = "Trigger level:";
      //
      // label15
      //
      this.label15.Location = new System.Drawing.Point(3, 10);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(192, 20);
      this.label15.Text = "Trigger:";
      //
      // TriggerSelector
      //
      this.TriggerSelector.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
      this.TriggerSelector.Location = new System.Drawing.Point(10, 34);
      this.TriggerSelector.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
      this.TriggerSelector.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.TriggerSelector.Name = "TriggerSelector";
      this.TriggerSelector.Size = new System.Drawing.Size(100, 36);
      this.TriggerSelector.TabIndex = 352;
      this.TriggerSelector.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.TriggerSelector.ValueChanged += new System.EventHandler(this.TriggerSelector_ValueChanged);
      //
      // upDownTrigger
      //
      this.upDownTrigger.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
      this.upDownTrigger.Location = new System.Drawing.Point(25, 34);
      this.upDownTrigger.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
      this.upDownTrigger.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.upDownTrigger.Name = "upDownTrigger";
      this.upDownTrigger.Size = new System.Drawing.Size(150, 36);
      this.upDownTrigger.TabIndex = 352;
      this.upDownTrigger.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.upDownTrigger.ValueChanged += new System.EventHandler(this.upDownTrigger_ValueChanged);
      //
      // HorizontalPage
      //
      this.HorizontalPage.Controls.Add(this.markVer_Text);
      this.HorizontalPage.Controls.Add(this.label11);
      this.HorizontalPage.Controls.Add(this.OffsetXLab);
      this.HorizontalPage.Controls.Add(this.label10);
      this.HorizontalPage.Controls.Add(this.GlobYOffsLab);
      this.HorizontalPage.Controls.Add(this.label17);
      this.HorizontalPage.Controls.Add(this.dotsOnlyBox);
      this.HorizontalPage.Controls.Add(this.chStartBox);
      this.HorizontalPage.Controls.Add(this.readyBox);
      this.HorizontalPage.Controls.Add(this.triggedBox);
      this.HorizontalPage.Controls.Add(this.timePerDivBox);
      this.HorizontalPage.Controls.Add(this.label18);
      this.HorizontalPage.Controls.Add(this.SampleRateTextBox);
      this.HorizontalPage.Controls.Add(this.label19);
      this.HorizontalPage.Controls.Add(this.panelChsValue);
      this.HorizontalPage.Controls.Add(this.labelChValtext);
      this.HorizontalPage.Controls.Add(this.btnChTextValue);
      this.HorizontalPage.Location = new System.Drawing.Point(4, 25);
      this.HorizontalPage.Name = "HorizontalPage";
      this.HorizontalPage.Size = new System.Drawing.Size(198, 426);
      this.HorizontalPage.Text = "Horizontal";
      //
      // panelChsValue
      //
      this.panelChsValue.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom));
      this.panelChsValue.AutoScroll = true;
      this.panelChsValue.Controls.Add(this.labelCh1color);
      this.panelChsValue.Controls.Add(this.labelCh2color);
      this.panelChsValue.Controls.Add(this.labelCh3color);
      this.panelChsValue.Controls.Add(this.labelCh4color);
      this.panelChsValue.Controls.Add(this.labelCh5color);
      this.panelChsValue.Controls.Add(this.labelCh6color);
      this.panelChsValue.Controls.Add(this.labelCh7color);
      this.panelChsValue.Controls.Add(this.labelCh8color);
      this.panelChsValue.Controls.Add(this.labelCh1Value);
      this.panelChsValue.Controls.Add(this.labelCh2Value);
      this.panelChsValue.Controls.Add(this.labelCh3Value);
      this.panelChsValue.Controls.Add(this.labelCh4Value);
      this.panelChsValue.Controls.Add(this.labelCh5Value);
      this.panelChsValue.Controls.Add(this.labelCh6Value);
      this.panelChsValue.Controls.Add(this.labelCh7Value);
      this.panelChsValue.Controls.Add(this.labelCh8Value);
      this.panelChsValue.Controls.Add(this.labelChDiff);
      this.panelChsValue.Location = new System.Drawing.Point(4, 305);
      this.panelChsValue.Name = "panelChsValue";
      this.panelChsValue.Size = new System.Drawing.Size(198, 120);
      this.panelChsValue.Text = "panelChsValue";
      //
      // markVer_Text
      //
      this.markVer_Text.Location = new System.Drawing.Point(122, 263);
      this.markVer_Text.Name = "markVer_Text";
      this.markVer_Text.Size = new System.Drawing.Size(70, 20);
      this.markVer_Text.Text = "0";
      this.markVer_Text.Visible = false;
      //
      // label11
      //
      this.label11.Location = new System.Drawing.Point(5, 263);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(107, 20);
      this.label11.Text = "Vert. Mark [sec]:";
      //
      // OffsetXLab
      //
      this.OffsetXLab.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.OffsetXLab.Location = new System.Drawing.Point(122, 226);
      this.OffsetXLab.Name = "OffsetXLab";
      this.OffsetXLab.Size = new System.Drawing.Size(70, 26);
      this.OffsetXLab.TabIndex = 2;
      this.OffsetXLab.Text = "0";
      this.OffsetXLab.VisibleDecimal = true;
      this.OffsetXLab.VisibleNegative = true;
      this.OffsetXLab.LostFocus += new System.EventHandler(this.OffsetXLab_LostFocus);
      this.OffsetXLab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OffsetXLab_KeyDown);
      this.OffsetXLab.Validated += new System.EventHandler(this.OffsetXLab_Validated);
      //
      // label10
      //
      this.label10.Location = new System.Drawing.Point(5, 233);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(100, 20);
      this.label10.Text = "OffsetX [sec]:";
      //
      // GlobYOffsLab
      //
      this.GlobYOffsLab.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.GlobYOffsLab.Location = new System.Drawing.Point(122, 196);
      this.GlobYOffsLab.Name = "GlobYOffsLab";
      this.GlobYOffsLab.Size = new System.Drawing.Size(70, 26);
      this.GlobYOffsLab.TabIndex = 4;
      this.GlobYOffsLab.Text = "0";
      this.GlobYOffsLab.VisibleDecimal = true;
      this.GlobYOffsLab.VisibleNegative = true;
      this.GlobYOffsLab.LostFocus += new System.EventHandler(this.GlobYOffsLab_LostFocus);
      this.GlobYOffsLab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GlobYOffsLab_KeyDown);
      this.GlobYOffsLab.Validated += new System.EventHandler(this.GlobYOffsLab_Validated);
      //
      // label17
      //
      this.label17.Location = new System.Drawing.Point(5, 203);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(116, 20);
      this.label17.Text = "Glob. Y Offs [div]:";
      //
      // labelCh1color
      //
      this.labelCh1color.Location = new System.Drawing.Point(0, 0);
      this.labelCh1color.Name = "labelCh1color";
      this.labelCh1color.Size = new System.Drawing.Size(25, 24);
      this.labelCh1color.Text = "Ch1";
      //
      // labelCh2color
      //
      this.labelCh2color.Location = new System.Drawing.Point(0, 24);
      this.labelCh2color.Name = "labelCh2color";
      this.labelCh2color.Size = new System.Drawing.Size(25, 24);
      this.labelCh2color.Text = "Ch2";
      //
      // labelCh3color
      //
      this.labelCh3color.Location = new System.Drawing.Point(0, 48);
      this.labelCh3color.Name = "labelCh3color";
      this.labelCh3color.Size = new System.Drawing.Size(25, 24);
      this.labelCh3color.Text = "Ch3";
      //
      // labelCh4color
      //
      this.labelCh4color.Location = new System.Drawing.Point(0, 72);
      this.labelCh4color.Name = "labelCh4color";
      this.labelCh4color.Size = new System.Drawing.Size(25, 24);
      this.labelCh4color.Text = "Ch4";
      //
      // labelCh5color
      //
      this.labelCh5color.Location = new System.Drawing.Point(0, 96);
      this.labelCh5color.Name = "labelCh5color";
      this.labelCh5color.Size = new System.Drawing.Size(25, 24);
      this.labelCh5color.Text = "Ch5";
      //
      // labelCh6color
      //
      this.labelCh6color.Location = new System.Drawing.Point(0, 120);
      this.labelCh6color.Name = "labelCh6color";
      this.labelCh6color.Size = new System.Drawing.Size(25, 24);
      this.labelCh6color.Text = "Ch6";
      //
      // labelCh7color
      //
      this.labelCh7color.Location = new System.Drawing.Point(0, 144);
      this.labelCh7color.Name = "labelCh7color";
      this.labelCh7color.Size = new System.Drawing.Size(25, 24);
      this.labelCh7color.Text = "Ch7";
      //
      // labelCh8color
      //
      this.labelCh8color.Location = new System.Drawing.Point(0, 168);
      this.labelCh8color.Name = "labelCh8color";
      this.labelCh8color.Size = new System.Drawing.Size(25, 24);
      this.labelCh8color.Text = "Ch8";
      //
      // labelChValtext
      //
      this.labelChValtext.Location = new System.Drawing.Point(0, 285);
      this.labelChValtext.Name = "labelChValtext";
      this.labelChValtext.Size = new System.Drawing.Size(110, 20);
      this.labelChValtext.Text = "Ch Values [unit]: ";
      this.labelChValtext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // btnChTextValue
      //
      this.btnChTextValue.Location = new System.Drawing.Point(110, 284);
      this.btnChTextValue.Name = "btnChTextValue";
      this.btnChTextValue.Size = new System.Drawing.Size(86, 22);
      this.btnChTextValue.Text = "Text/Value";
      this.btnChTextValue.Click += new System.EventHandler(this.BtnChTextValue_Click);
      //
      // labelCh1Value
      //
      this.labelCh1Value.Location = new System.Drawing.Point(25, 4);
      this.labelCh1Value.Name = "labelCh1Value";
      this.labelCh1Value.Size = new System.Drawing.Size(172, 24);
      this.labelCh1Value.Text = "-";
      //
      // labelCh2Value
      //
      this.labelCh2Value.Location = new System.Drawing.Point(25, 29);
      this.labelCh2Value.Name = "labelCh2Value";
      this.labelCh2Value.Size = new System.Drawing.Size(172, 24);
      this.labelCh2Value.Text = "-";
      //
      // labelCh3Value
      //
      this.labelCh3Value.Location = new System.Drawing.Point(25, 53);
      this.labelCh3Value.Name = "labelCh3Value";
      this.labelCh3Value.Size = new System.Drawing.Size(172, 24);
      this.labelCh3Value.Text = "-";
      //
      // labelCh4Value
      //
      this.labelCh4Value.Location = new System.Drawing.Point(25, 77);
      this.labelCh4Value.Name = "labelCh4Value";
      this.labelCh4Value.Size = new System.Drawing.Size(172, 24);
      this.labelCh4Value.Text = "-";
      //
      // labelCh5Value
      //
      this.labelCh5Value.Location = new System.Drawing.Point(25, 101);
      this.labelCh5Value.Name = "labelCh5Value";
      this.labelCh5Value.Size = new System.Drawing.Size(172, 24);
      this.labelCh5Value.Text = "-";
      //
      // labelCh6Value
      //
      this.labelCh6Value.Location = new System.Drawing.Point(25, 125);
      this.labelCh6Value.Name = "labelCh6Value";
      this.labelCh6Value.Size = new System.Drawing.Size(172, 24);
      this.labelCh6Value.Text = "-";
      //
      // labelCh7Value
      //
      this.labelCh7Value.Location = new System.Drawing.Point(25, 149);
      this.labelCh7Value.Name = "labelCh7Value";
      this.labelCh7Value.Size = new System.Drawing.Size(172, 24);
      this.labelCh7Value.Text = "-";
      //
      // labelCh8Value
      //
      this.labelCh8Value.Location = new System.Drawing.Point(25, 173);
      this.labelCh8Value.Name = "labelCh8Value";
      this.labelCh8Value.Size = new System.Drawing.Size(172, 24);
      this.labelCh8Value.Text = "-";
      //
      // labelChDiff
      //
      this.labelChDiff.Location = new System.Drawing.Point(1, 196);
      this.labelChDiff.Name = "labelChDiff";
      this.labelChDiff.Size = new System.Drawing.Size(196, 180);
      this.labelChDiff.Text = "-";
      //
      // dotsOnlyBox
      //
      this.dotsOnlyBox.Location = new System.Drawing.Point(40, 165);
      this.dotsOnlyBox.Name = "dotsOnlyBox";
      this.dotsOnlyBox.Size = new System.Drawing.Size(160, 20);
      this.dotsOnlyBox.TabIndex = 373;
      this.dotsOnlyBox.Text = "Dots Only";
      this.dotsOnlyBox.CheckStateChanged += new System.EventHandler(this.dotsOnlyBox_CheckStateChanged);
      //
      // chStartBox
      //
      this.chStartBox.Enabled = false;
      this.chStartBox.Location = new System.Drawing.Point(40, 90);
      this.chStartBox.Name = "chStartBox";
      this.chStartBox.Size = new System.Drawing.Size(160, 20);
      this.chStartBox.TabIndex = 372;
      this.chStartBox.Text = "Start";
      //
      // readyBox
      //
      this.readyBox.Enabled = false;
      this.readyBox.Location = new System.Drawing.Point(40, 140);
      this.readyBox.Name = "readyBox";
      this.readyBox.Size = new System.Drawing.Size(160, 20);
      this.readyBox.TabIndex = 371;
      this.readyBox.Text = "Ready";
      this.readyBox.CheckStateChanged += new System.EventHandler(this.readyBox_CheckStateChanged);
      //
      // triggedBox
      //
      this.triggedBox.Enabled = false;
      this.triggedBox.Location = new System.Drawing.Point(40, 115);
      this.triggedBox.Name = "triggedBox";
      this.triggedBox.Size = new System.Drawing.Size(160, 20);
      this.triggedBox.TabIndex = 370;
      this.triggedBox.Text = "Trigged";
      //
      // timePerDivBox
      //
      this.timePerDivBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.timePerDivBox.Location = new System.Drawing.Point(10, 55);
      this.timePerDivBox.Modified = false;
      this.timePerDivBox.Name = "timePerDivBox";
      this.timePerDivBox.Size = new System.Drawing.Size(175, 30);
      this.timePerDivBox.TabIndex = 352;
      this.timePerDivBox.ToRed = false;
      this.timePerDivBox.Validated += new System.EventHandler(this.timePerDivBox_Validated);
      //
      // label18
      //
      this.label18.Location = new System.Drawing.Point(5, 35);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(190, 20);
      this.label18.Text = "sec/div:";
      //
      // SampleRateTextBox
      //
      this.SampleRateTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.SampleRateTextBox.Location = new System.Drawing.Point(95, 4);
      this.SampleRateTextBox.Name = "SampleRateTextBox";
      this.SampleRateTextBox.Size = new System.Drawing.Size(100, 26);
      this.SampleRateTextBox.TabIndex = 349;
      this.SampleRateTextBox.Text = "0.001";
      this.SampleRateTextBox.Validated += new System.EventHandler(this.SampleRateTextBox_Validated);
      //
      // label19
      //
      this.label19.Location = new System.Drawing.Point(5, 10);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(190, 20);
      this.label19.Text = "Sample rate:";
      //
      // miOpenSet
      //
      this.miOpenSet.Text = "Open Set.";
      this.miOpenSet.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.miOpenSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miOpenSet_Command);
      //
      // miSaveSet
      //
      this.miSaveSet.Text = "Save Set.";
      this.miSaveSet.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.miSaveSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miSaveSet_Command);
      //
      // miStart
      //
      this.miStart.Text = "Start";
      this.miStart.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.miStart.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miStart_Command);
      //
      // miStop
      //
      this.miStop.Text = "Stop";
      this.miStop.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.miStop.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miStop_Command);
      //
      // miSaveBmp
      //
      this.miSaveBmp.Text = "Save Bmp";
      this.miSaveBmp.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.miSaveBmp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miSaveBmp_Command);
      //
      // miFit
      //
      this.miFit.Text = "Fit";
      this.miFit.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.miFit.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miFit_Command);
      //
      // miNew
      //
      this.miNew.Text = "New";
      this.miNew.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.miNew.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miNew_Command);
      //
      // timer1
      //
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      //
      // openFileDialog1
      //
      this.openFileDialog1.FileName = "";
      this.openFileDialog1.Filter = "Scope fájl (*.sco)|*.sco|Minden fájl (*.*)|*.*";
      this.openFileDialog1.FilterIndex = 1;
      this.openFileDialog1.InitialDirectory = "";
      //
      // saveFileDialog1
      //
      this.saveFileDialog1.FileName = "";
      this.saveFileDialog1.Filter = "Scope fájl (*.sco)|*.sco|Minden fájl (*.*)|*.*";
      this.saveFileDialog1.FilterIndex = 1;
      this.saveFileDialog1.InitialDirectory = "";
      //
      // miClrScr
      //
      this.miClrScr.Text = "Clear Screen";
      this.miClrScr.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.miClrScr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miClrScr_Command);
      //
      // miMarkMain
      //
      this.miMarkMain.MenuItems.Add(this.miMarkVer);
      this.miMarkMain.MenuItems.Add(this.miMarkHor);
      this.miMarkMain.MenuItems.Add(this.miMarkHorSet);
      this.miMarkMain.MenuItems.Add(this.miMark1px);
      this.miMarkMain.MenuItems.Add(this.miMark5px);
      this.miMarkMain.MenuItems.Add(this.miMark10px);
      this.miMarkMain.MenuItems.Add(this.miMark25px);
      this.miMarkMain.Text = "Marker";
      this.miMarkMain.Type = TelmeDor.VelretorMenuItem.tItemMode.MENU;
      //
      // miMarkVer
      //
      this.miMarkVer.Text = "Marker!Vertical";
      this.miMarkVer.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
      this.miMarkVer.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMarkVer_Command);
      //
      // miMarkHor
      //
      this.miMarkHor.Text = "Marker!Horizont";
      this.miMarkHor.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
      this.miMarkHor.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMarkHor_Command);
      //
      // miMarkHorSet
      //
      this.miMarkHorSet.Enabled = false;
      this.miMarkHorSet.Text = "Set HMarker";
      this.miMarkHorSet.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.miMarkHorSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMarkHorSet_Command);
      //
      // miMark1px
      //
      this.miMark1px.Checked = true;
      this.miMark1px.Text = "1 px";
      this.miMark1px.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
      this.miMark1px.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMark1px_Command);
      //
      // miMark5px
      //
      this.miMark5px.Text = "5 px";
      this.miMark5px.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
      this.miMark5px.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMark5px_Command);
      //
      // miMark10px
      //
      this.miMark10px.Text = "10 px";
      this.miMark10px.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
      this.miMark10px.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMark10px_Command);
      //
      // miMark25px
      //
      this.miMark25px.Text = "25 px";
      this.miMark25px.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
      this.miMark25px.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMark25px_Command);
      //
      // miSaveData
      //
      this.miSaveData.Text = "Save Data";
      this.miSaveData.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.miSaveData.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miSaveData_Command);
      //
      // miOpenData
      //
      this.miOpenData.Text = "Open Data";
      this.miOpenData.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.miOpenData.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miOpenData_Command);
      //
      // miSaveDataBmp
      //
      this.miSaveDataBmp.MenuItems.Add(this.miSaveBmp);
      this.miSaveDataBmp.MenuItems.Add(this.miSaveData);
      this.miSaveDataBmp.MenuItems.Add(this.miOpenData);
      this.miSaveDataBmp.Text = "Save Data/Bmp";
      this.miSaveDataBmp.Type = TelmeDor.VelretorMenuItem.tItemMode.MENU;

      //
      // NewOscilloscopeForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(625, 487);
      this.ClientPanel.Controls.Add(this.hScrollBar1);
      this.ClientPanel.Controls.Add(this.oscilloscopeCtrl1);
      this.ClientPanel.Controls.Add(this.button1);
      this.ClientPanel.Controls.Add(this.panelSide);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "NewOscilloscopeForm";
      this.Text = "Oscilloscope";
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NewOscilloscopeForm_KeyDown);
      this.panelSide.ResumeLayout(false);
      this.DataPages.ResumeLayout(false);
      this.ChannelsPage.ResumeLayout(false);
      this.TrigPage.ResumeLayout(false);
      this.panelChsValue.ResumeLayout(false);
      this.HorizontalPage.ResumeLayout(false);
      this.ClientPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
    private CalraDor.FileDialogOpenNew openFileDialog1;
    private CalraDor.FileDialogSaveNew saveFileDialog1;
    private System.Windows.Forms.Panel panelSide;
    private TelmeDor.VELRETORButton button1;
    private System.Windows.Forms.TabControl DataPages;
    private System.Windows.Forms.TabPage ChannelsPage;
    private System.Windows.Forms.TabPage TrigPage;
    private System.Windows.Forms.TabPage HorizontalPage;

    /// <summary>
    /// Edits the selected channel's source; its Validated event copies the state into oscChannels
    /// and pushes it to the service.
    /// </summary>
    private NewPickAndTranslateBox ChSourcePick;
    private System.Windows.Forms.ComboBox Chselect;
    private System.Windows.Forms.Label markVer_Text;
    private System.Windows.Forms.Label label11;
    /// <summary>
    /// Horizontal offset in seconds, converted to and from the scroll position.
    /// </summary>
    private TelmeDor.NumericTextBox OffsetXLab;
    private System.Windows.Forms.Label label10;
    /// <summary>
    /// Global Y offset in divisions, converted to and from the control's pixel offset.
    /// </summary>
    private TelmeDor.NumericTextBox GlobYOffsLab;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.Label labelUnitDiv;
    private System.Windows.Forms.Label labelOffsY;
    private TelmeDor.PlusMinusText OffsetYBox;
    private TelmeDor.PlusMinusText UnitPerDivYBox;
    private System.Windows.Forms.ComboBox triggerDirCombo;
    private System.Windows.Forms.Label label1;
    private TelmeDor.PlusMinusText triggerLevelBox;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.NumericUpDown TriggerSelector;
    /// <summary>
    /// Shows the sample period in seconds derived from the time slice.
    /// </summary>
    private System.Windows.Forms.TextBox SampleRateTextBox;

    private Label label19;
    private TelmeDor.PlusMinusText timePerDivBox;
    private Label label18;
    private CheckBox dotsOnlyBox;
    private CheckBox chStartBox;
    private CheckBox readyBox;
    private CheckBox triggedBox;
    /// <summary>
    /// Draws the traces and reports scroll range, scroll position and global offset changes through
    /// events.
    /// </summary>
    private OscilloscopeCtrl oscilloscopeCtrl1;
    private TelmeDor.VelretorMenuItem miOpenSet;
    private TelmeDor.VelretorMenuItem miSaveSet;
    private TelmeDor.VelretorMenuItem miStart;
    private TelmeDor.VelretorMenuItem miStop;
    private TelmeDor.VelretorMenuItem miSaveBmp;
    private TelmeDor.VelretorMenuItem miFit;
    private TelmeDor.VelretorMenuItem miNew;
    /// <summary>
    /// Polls the service's ready and trigged states while a capture runs.
    /// </summary>
    private Timer timer1;
    private TelmeDor.VelretorMenuItem miClrScr;
    
    /// <summary>
    /// Shows the X offset and the vertical marker time in seconds.
    /// </summary>
    private Label labelYsec;
    private TelmeDor.VelretorMenuItem miMarkMain;
    private TelmeDor.VelretorMenuItem miMarkVer;
    private TelmeDor.VelretorMenuItem miMarkHor;
    private TelmeDor.VelretorMenuItem miMarkHorSet;
    private TelmeDor.VelretorMenuItem miMark1px;
    private TelmeDor.VelretorMenuItem miMark5px;
    private TelmeDor.VelretorMenuItem miMark10px;
    private TelmeDor.VelretorMenuItem miMark25px;
    private TelmeDor.VelretorMenuItem miSaveData;
    private TelmeDor.VelretorMenuItem miSaveDataBmp;
    private TelmeDor.VelretorMenuItem miOpenData;

    /// <summary>
    /// Tagged "1": the horizontal marker value in channel units.
    /// </summary>
    private Label labelMarkZVal;
    private Label labelMarkZ;
    /// <summary>
    /// Tagged "2": the difference between the two horizontal markers in channel units.
    /// </summary>
    private Label labelMarkDifVal;
    private Label labelMarkDif;
    private Button btnChTextValue;
    private Panel panelChsValue;
    private Label labelCh1Value;
    private Label labelCh2Value;
    private Label labelCh3Value;
    private Label labelCh4Value;
    private Label labelCh5Value;
    private Label labelCh6Value;
    private Label labelCh7Value;
    private Label labelCh8Value;

    /// <summary>
    /// Holds "ChN: diff" lines for the vertical marker difference; labelChDiff_Paint draws coloured
    /// swatches over them.
    /// </summary>
    private Label labelChDiff;
    private Label labelChValtext;
    private TelmeDor.VELRETORLabel labelCh1color;
    private TelmeDor.VELRETORLabel labelCh2color;
    private TelmeDor.VELRETORLabel labelCh3color;
    private TelmeDor.VELRETORLabel labelCh4color;
    private TelmeDor.VELRETORLabel labelCh5color;
    private TelmeDor.VELRETORLabel labelCh6color;
    private TelmeDor.VELRETORLabel labelCh7color;
    private TelmeDor.VELRETORLabel labelCh8color;

    /// <summary>
    /// 1-based channel picker; its value minus one becomes selCh.
    /// </summary>
    private TelmeDor.UpDownControl upDownCH;
    /// <summary>
    /// 1-based trigger channel picker; its value minus one goes to the service as the trigger
    /// channel.
    /// </summary>
    private TelmeDor.UpDownControl upDownTrigger;
  }
}
