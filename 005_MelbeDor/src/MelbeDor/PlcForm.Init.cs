/*
 * Sets up the PLC editor form and keeps its registry-backed settings. PlcFormInit must run once
 * before the form is used. It scales toolbar icons, builds the menus, loads the recent-file list
 * and the last program location from the registry or a config file, and creates the PlcProgram
 * that the ladder diagrams and side views share. It then hooks events and applies style and
 * localized text. Registry paths are walked with SwapSubKey, which closes each parent key once its
 * child is open. The resize handlers store control positions measured from the form's client
 * origin.
 */
using MelbeDor.Elements;
using MelbeDor.PlcInterpreter;
using MelbeDor.Icons;
using TelmeDor;
using RaldeRex;
using AlnoTo;
using AlnoTo.Parameters;
using AlnoTo.Common;
using ScrollableControl;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;

#pragma warning disable CS0108
namespace MelbeDor
{
  public partial class PlcForm : CalraDor.TouchForm
  {
    /// <summary>
    /// Static, so the shared ToolBarIconBase.xySize is scaled for DPI only once per process;
    /// without it every new PlcForm would scale the already scaled size again.
    /// </summary>
    private static bool fIconSizeScaled;

    /// <summary>
    /// When WithName is false, the remembered program folder is kept but the remembered file name
    /// is cleared.
    /// </summary>
    public void PlcFormInit(bool WithName)
    {
      AlnoTo.PLC.PLCStates.Init();
      Params.InitVariablesOnly();
      PLC_Language.Culture = TelmeDor.Language.Culture;
      using (Graphics ggg = this.CreateGraphics())
      {
        if (!fIconSizeScaled)
        {
          // Scales from the 96 DPI baseline, and the +0.5 rounds to nearest: xySize 24 at DpiX 144
          // gives 24*144/96 = 36, plus 0.5 is 36.5, which truncates to 36; at 120 DPI it gives 30.
          ToolBarIconBase.xySize = (int)(ToolBarIconBase.xySize * ggg.DpiX / 96.0f + 0.5);
          fIconSizeScaled = true;
        }
      }
      fPlcFileName = "";

      Config.SetFullPathName(!PCVersion);
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // These hooks come after InitializeComponent because the designer fields exist only from
      // then on.
      fSymbolicView.WriteToStatus = WriteToStatus;
      fSymbolicView.DoubleClick += fSymbolicView_DoubleClick;


      ServiceWindow = true;

      // Paired with ResumeLayout at the end, so the many property changes below cause a single
      // layout pass.
      this.SuspendLayout();
      LadderElement.StaticInit();
      ScrClientArea.StaticInit();
      comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
      PLC_Language.Culture = TelmeDor.Language.Culture;

      isTouchForm = false;
      MoveEnabled = false;
      captionBar.MoveBtnVisible = true;
      captionBar.MenuBtnVisible = true;

      // miLang is taken out of mainMenu1 before the remaining items are moved to mainMenuVELRETOR,
      // so it is not moved with them; its language subitems are still built below.
      mainMenu1.MenuItems.Remove(miLang);

      // Index into Config.LanguageStrings of the stored language, or 0; the matching radio item is
      // shown checked. Registry exceptions are not caught here.
      int id = GetLanguage();

      // One radio item per configured language; ItemIndex is the key miLangSub_Click uses to look
      // the culture string back up. Config.LanguageStringsName must be at least as long as
      // Config.LanguageStrings.
      for (int i = 0; i < Config.LanguageStrings.Length; ++i)
      {
        VelretorMenuItem mi = new VelretorMenuItem();
        mi.Type = VelretorMenuItem.tItemMode.Radio;
        if (id == i)
          mi.Checked = true;
        mi.Command += miLangSub_Command;
        mi.Click += miLangSub_Click;
        mi.ItemIndex = i;
        mi.Text = Config.LanguageStringsName[i];
        miLang.MenuItems.Add(mi);
      }


      openFileDialogPlc.SetParentForm(this);
      openFileDialogPlc.Filter = CommonText.TextFilesFilterPlc + "|" + CommonText.TextFilesFilterAll;


      saveFileDialogPlc.SetParentForm(this);
      saveFileDialogPlc.Filter = CommonText.TextFilesFilterPlc;


      ((MenuItem)miExportPlc).Text = CommonText.MenuExport + " PLC";
      // Count is read once and index 0 is taken on each pass, which relies on each Add detaching
      // the item from mainMenu1 so the next one moves to the front.
      int j = mainMenu1.MenuItems.Count;
      for (int i = 0; i < j; ++i)
      {
        mainMenuVELRETOR.MenuItems.Add(mainMenu1.MenuItems[0]);
      }
      // mainMenu1 is empty after the move, and later code must not use it.
      mainMenu1 = null;
      // The same callback goes to every child view further down.
      CallBack = getEditDisable;

      strFileArray = new List<string>();
      // The recent-file list lives under RegistryPathName\PLCEditor\MRUFileList.
      if (fSaveRegistry)
      {
        RegistryKey key = null;
        try
        {
          int knt = 0;
          // When the main root is not HKEY_CURRENT_USER, the list under that root is tried first.
          // If it has no values, the same path under HKEY_CURRENT_USER is used instead.
          if (Config.RkeyMain != Registry.CurrentUser)
          {
            key = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
            using (key.OpenSubKey(Config.RegistryPathName, true)) { }
            // SwapSubKey has closed the previous handle, so key always holds only the deepest key
            // opened so far.
            key = SwapSubKey(key, "PLCEditor");
            using (key.OpenSubKey("PLCEditor", true)) { }
            key = SwapSubKey(key, "MRUFileList");
            using (key.OpenSubKey("MRUFileList", true)) { }
            knt = key.ValueCount;
            if (knt == 0)
            {
              // The empty key is closed before key is reassigned, so its handle is not left open.
              key.Close();
              key = Registry.CurrentUser.CreateSubKey(Config.RegistryPathName);
              using (key.OpenSubKey(Config.RegistryPathName, true)) { }
              key = SwapSubKey(key, "PLCEditor");
              using (key.OpenSubKey("PLCEditor", true)) { }
              key = SwapSubKey(key, "MRUFileList");
              using (key.OpenSubKey("MRUFileList", true)) { }
              knt = key.ValueCount;
            }
          }
          else
          {
            key = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
            using (key.OpenSubKey(Config.RegistryPathName, true)) { }
            key = SwapSubKey(key, "PLCEditor");
            using (key.OpenSubKey("PLCEditor", true)) { }
            key = SwapSubKey(key, "MRUFileList");
            using (key.OpenSubKey("MRUFileList", true)) { }
            knt = key.ValueCount;
          }
          // miRecent becomes a submenu only when at least one entry exists.
          if (knt > 0)
            miRecent.Type = VelretorMenuItem.tItemMode.MENU;
          string[] ValueNames = key.GetValueNames();
          // Entries follow GetValueNames order and stop after ten: with 12 values, the items are
          // labeled "1 …" through "10 …".
          for (int i = 0; i < knt; ++i)
          {
            if (i > 9)
              break;
            // A missing value makes ToString throw. The catch below then keeps whatever entries
            // were already added.
            strFileArray.Add(key.GetValue(ValueNames[i]).ToString());
            VelretorMenuItem mi = new VelretorMenuItem();
            mi.ItemIndex = i;
            mi.Click += miItem_Click;
            mi.Text = (i + 1).ToString() + " " + strFileArray[i];
            miRecent.MenuItems.Add(mi);
          }
          key.Close();
        }
        catch
        {
          if (key != null)
            key.Close();
        }

      }

      // The three side views share the language list, the owning form, the modification handler,
      // the callback and the form font.
      mCodesView1.SetLanguageListItems(Config.LanguageStrings);
      plcMessageView1.SetLanguageListItems(Config.LanguageStrings);
      plcButtons1.SetLanguageListItems(Config.LanguageStrings);
      mCodesView1.SetFatherForm(this);
      plcMessageView1.SetFatherForm(this);
      plcButtons1.SetFatherForm(this);
      newKeyboard.SetFatherForm(this);

      // Any edit in these views marks the form modified through Eventmodify.
      mCodesView1.Eventmodify += Eventmodify;
      plcMessageView1.Eventmodify += Eventmodify;
      plcButtons1.Eventmodify += Eventmodify;
      newPlcButtons1.Eventmodify += Eventmodify;
      newKeyboard.Eventmodify += Eventmodify;
      mCodesView1.SetCallBack(CallBack);
      plcMessageView1.SetCallBack(CallBack);
      plcButtons1.SetCallBack(CallBack);
      newKeyboard.SetCallBack(CallBack);
      mCodesView1.Font = this.Font;
      plcMessageView1.Font = this.Font;
      plcButtons1.Font = this.Font;

      Load += PlcForm_Load;
      // LadderControls is handed over before the two diagrams are added to it further down.
      fPlcProgram = new PlcProgram(LadderControls, summaryBox, fSymbolicView, plcMessageView1, plcButtons1, newPlcButtons1, mCodesView1, newKeyboard, this);
      ladderDiagram1.DoubleClick += ladderDiagram1_DoubleClick;
      ladderDiagram2.DoubleClick += ladderDiagram2_DoubleClick;
      
      ladderDiagram1.PlcProgram = fPlcProgram;
      ladderDiagram2.PlcProgram = fPlcProgram;
      fSymbolicView.PlcProgram = fPlcProgram;
      fPlcFileName = "";
      fPlcFileExt = ".plc";


      // Outside the PC build, the last program location is restored. The registry is tried first,
      // then the config file (folder on the first line, file name on the second), then the default
      // PLC folder under the config path.
      if (!PCVersion)
      {
        try
        {
          PlcNameFromRegistry(out this.fPlcDirName, out this.fPlcFileName);
          if (fPlcDirName=="" && fPlcFileName=="")
          {
            if ( new FileInfo(Config.PathNameConfig + PcFileNameConfig).Exists )
            {
              // The reader detects a byte-order mark and otherwise uses Config.EncodingDefault.
              using (StreamReader reader = new StreamReader(Config.PathNameConfig + PcFileNameConfig, Config.EncodingDefault, true, 512))
              {
                fPlcDirName = reader.ReadLine();
                fPlcFileName = reader.ReadLine();
              }
            }
            else
            { 
              fPlcDirNameDefault = Config.PathNameConfig + "PLC\\";
              fPlcDirName = fPlcDirNameDefault;
              fPlcFileName = "";
            }
          }
          // Only the file name is dropped, so the folder still guides the next open dialog.
          if (!WithName)
            fPlcFileName = "";
        }
        catch
        {
          fPlcDirNameDefault = Config.PathNameConfig + "PLC\\";
          fPlcDirName = fPlcDirNameDefault;
          fPlcFileName = "";
        }
      }

      TimerTick += PlcForm_TimerTick;
      // Builds the element palette groups before the ladders are wired.
      CreateLineGroup();
      CreateOutsGroup();
      CreateTimGroup();
      CreateFixCompGroup();
      CreateFloatCompGroup();
      CreateMsgGroup();
      CreateMovGroup();
      CreateAdbGroup();
      CreateFloatGroup();
      CreateConvertGroup();
      CreateToolGroup();
      CreateSbsGroup();
      // LadderControls ends up ordered as the main channel first, then interrupt 0.
      ladderDiagram1.Channel = ConvertMnemonicToBin.PlcChannel.Main;
      ladderDiagram1.Text = PLC_Language.LD_1_Name;
      LadderControls.Add(ladderDiagram1);
      tabControl1.Text = PLC_Language.LD_1_Name;
      ladderDiagram2.Channel = ConvertMnemonicToBin.PlcChannel.Interrupt0;
      ladderDiagram2.Text = PLC_Language.LD_2_Name;
      LadderControls.Add(ladderDiagram2);
      tabControl2.Text = PLC_Language.LD_2_Name;
      // Starts on the main channel, and oldChannel records it as the current one.
      SwitchChannel(ladderDiagram1);
      oldChannel = ladderDiagram1;

      // Only ladderDiagram1 raises cross-reference searches into GeneralFindRef.
      ladderDiagram1.FindRefEvent += GeneralFindRef;
      theUndoEngine.ShowUndoMessage += theUndoEngine_ShowUndoMessage;
      theUndoEngine.ShowRedoMessage += theUndoEngine_ShowRedoMessage;

      foreach (LadderDiagramCtrl ldc in LadderControls)
      {
        ldc.CompileError += ldc_CompileError;
        ldc.WaitCursorOn += ldc_WaitCursorOn;
        ldc.WaitCursorOff += ldc_WaitCursorOff;
        ldc.EvTranslated += ladderDiagram1_EvTranslated;
        // The delegate reads ActiveLadder when clicked, so it edits the focused element of
        // whichever ladder is active then, not necessarily ldc.
        ldc.ContextMenu.MenuItems.Add("Address / symbol...", delegate { EditElement(ActiveLadder.YellowFocused); });
      }


      // The columns must exist before SetLanguageModified runs, because it relabels them only when
      // at least four are present.
      ColumnHeader ch0 = new ColumnHeader();
      ColumnHeader ch1 = new ColumnHeader();
      ColumnHeader ch2 = new ColumnHeader();
      ColumnHeader ch3 = new ColumnHeader();
      ch0.Text = "Line";
      ch1.Text = "Type";
      ch2.Text = "Expression";
      ch3.Text = "Comment";
      ch1.Width = 100;
      ch2.Width = 150;
      CrossReferenceList.Columns.Add(ch0);
      CrossReferenceList.Columns.Add(ch1);
      CrossReferenceList.Columns.Add(ch2);
      CrossReferenceList.Columns.Add(ch3);
      CrossReferenceList.View = System.Windows.Forms.View.Details;

      // Subscribes to the control that ActiveLadder returns at this moment.
      ActiveLadder.Resize += ActiveLadder_Resize;
      splitter1.Resize += splitter1_Resize;
      splitterInPanelRight.Resize += splitter1_Resize;



      panel1.SelectGroupIcon(selectionModeIcon1);

      SetLanguageModified();



      ResumeLayout();
      SetMyFormStyle();
      EnableCaptionTextCutoff = true;
    }

    /// <summary>
    /// Overridden empty, so the base implementation does not run for this form.
    /// </summary>
    public override void DoResizeControls()
    {
    }

    /// <summary>
    /// Overridden empty, so the base implementation does not run for this form.
    /// </summary>
    public override void StoreOriginalSizes()
    {
    }

    #region Set Form Style
    /// <summary>
    /// Applies the base style first, then reapplies this form's colors on top.
    /// </summary>
    public override void SetFormStyle()
    {
      base.SetFormStyle();
      SetMyFormStyle();
    }

    /// <summary>
    /// Splitters take the system caption color, the tabs take the active background, and the combo
    /// box takes the edit background.
    /// </summary>
    private void SetMyFormStyle()
    {
      this.SuspendLayout();
      splitterInPanelRight.BackColor = SystemColors.ActiveCaption;
      splitter1.BackColor = SystemColors.ActiveCaption;
      splitter2.BackColor = SystemColors.ActiveCaption;
      for (int i = 0; i < tabControl1.TabPages.Count; ++i)
      {
        tabControl1.TabPages[i].BackColor = VELRETORColors.ActiveBackColor;
      }
      for (int i = 0; i < tabControl2.TabPages.Count; ++i)
      {
        tabControl2.TabPages[i].BackColor = VELRETORColors.ActiveBackColor;
      }
      tabControl1.BackColor = VELRETORColors.ActiveBackColor;
      tabControl2.BackColor = VELRETORColors.ActiveBackColor;
      comboBox1.BackColor = VELRETORColors.EditBackColor;


      this.ResumeLayout();
    }
    #endregion
    #region Set Languege
    /// <summary>
    /// Refreshes every visible string from PLC_Language after its culture is synced with the
    /// application language. Shortcut hints are appended as fixed text.
    /// </summary>
    protected override void SetLanguageModified()
    {
      PLC_Language.Culture = TelmeDor.Language.Culture;
      button1.Text = PLC_Language.PlcFormbutton1;
      Buttons.Text = PLC_Language.PlcFormButtons;
      ((MenuItem)exportNCSymbols).Text = PLC_Language.PlcFormexportNCSymbols;
      ((MenuItem)exportScopeSymbols).Text = PLC_Language.PlcFormexportScopeSymbols;
      ((MenuItem)importNCSymbols).Text = PLC_Language.PlcFormimportNCSymbols;
      ((MenuItem)importScopeSymbols).Text = PLC_Language.PlcFormimportScopeSymbols;
      ((MenuItem)itemGo).Text = PLC_Language.PlcFormitemGo + "  (Ctrl+G)";
      ((MenuItem)itemSelect).Text = PLC_Language.PlcFormitemSelect;
      MCodesPage.Text = PLC_Language.PlcFormMCodesPage;
      ((MenuItem)menuDelImported).Text = PLC_Language.PlcFormmenuDelImported;
      ((MenuItem)menuItem1).Text = PLC_Language.PlcFormmenuItem1;
      ((MenuItem)menuItem2).Text = PLC_Language.PlcFormmenuItem2;
      MessagePage.Text = PLC_Language.PlcFormMessagePage;
      Messages.Text = PLC_Language.PlcFormMessages;
      ((MenuItem)miCodeBox).Text = PLC_Language.PlcFormmiCodeBox;
      ((MenuItem)miComp).Text = PLC_Language.PlcFormmiComp;
      ((MenuItem)miCompare).Text = PLC_Language.PlcFormmiCompare;
      ((MenuItem)miCopy).Text = PLC_Language.PlcFormmiCopy + "  (Ctrl+C)";
      ((MenuItem)miCreateLinesAndPaste).Text = PLC_Language.PlcFormmiCreateLinesAndPaste + "  (Ctrl+Shift+V)";
      ((MenuItem)miCurrElem).Text = PLC_Language.PlcFormmiCurrElem;
      ((MenuItem)miDelete).Text = PLC_Language.PlcFormmiDelete + "  (Del)";
      ((MenuItem)miDeleteSelectedLines).Text = PLC_Language.PlcFormmiDeleteSelectedLines + "  (Shift+Del)";
      ((MenuItem)miDelLine).Text = PLC_Language.PlcFormmiDelLine;
      ((MenuItem)miEdit).Text = PLC_Language.PlcFormmiEdit;
      ((MenuItem)miEditCut).Text = PLC_Language.PlcFormmiEditCut + "  (Ctrl+X)";
      ((MenuItem)miExport).Text = PLC_Language.PlcFormmiExport;
      miExport_xls.Text = PLC_Language.PlcFormmiExport_xls;
      ((MenuItem)miExportLadder).Text = PLC_Language.PlcFormmiExportLadder;
      ((MenuItem)miFile).Text = PLC_Language.PlcFormmiFile;
      ((MenuItem)miFind).Text = PLC_Language.PlcFormmiFind + "  (Ctrl+F)";
      ((MenuItem)MiGreenEn).Text = PLC_Language.PlcFormMiGreenEn;
      ((MenuItem)mihelp).Text = PLC_Language.PlcFormmihelp;
      ((MenuItem)miImport).Text = PLC_Language.PlcFormmiImport;
      miImport_xls.Text = PLC_Language.PlcFormmiImport_xls;
      ((MenuItem)miImportLadder).Text = PLC_Language.PlcFormmiImportLadder;
      ((MenuItem)miImpSymDefRef).Text = PLC_Language.PlcFormmiImpSymDefRef;
      ((MenuItem)miInsertColumn).Text = PLC_Language.PlcFormmiInsertColumn;
      ((MenuItem)miInsLine).Text = PLC_Language.PlcFormmiInsLine;
      ((MenuItem)miInvertCondition).Text = PLC_Language.PlcFormmiInvertCondition;
      ((MenuItem)miLang).Text = PLC_Language.PlcFormmiLang;
      ((MenuItem)MiLine).Text = PLC_Language.PlcFormMiLine;
      ((MenuItem)miLoadNC).Text = PLC_Language.PlcFormmiLoadNC;
      ((MenuItem)miNew).Text = PLC_Language.PlcFormmiNew + "  (Ctrl+N)";
      ((MenuItem)miOpen).Text = PLC_Language.PlcFormmiOpen + "  (Ctrl+O)";
      ((MenuItem)miPaste).Text = PLC_Language.PlcFormmiPaste + "  (Ctrl+V)";
      ((MenuItem)miRecent).Text = PLC_Language.PlcFormmiRecent;
      ((MenuItem)miRedo).Text = PLC_Language.PlcFormmiRedo + "  (Ctrl+Y)";
      ((MenuItem)miRefreshInterVal).Text = PLC_Language.PlcFormmiRefreshInterVal;
      ((MenuItem)miRun).Text = PLC_Language.PlcFormmiRun;
      ((MenuItem)miSave).Text = PLC_Language.PlcFormmiSave + "  (Ctrl+S)";
      ((MenuItem)miSaveAs).Text = PLC_Language.PlcFormmiSaveAs;
      ((MenuItem)miStart).Text = PLC_Language.PlcFormmiStart;
      ((MenuItem)miStop).Text = PLC_Language.PlcFormmiStop;
      ((MenuItem)miSymAdd).Text = PLC_Language.PlcFormmiSymAdd;
      ((MenuItem)miSymCheck).Text = PLC_Language.PlcFormmiSymCheck;
      ((MenuItem)miSymDelete).Text = PLC_Language.PlcFormmiSymDelete;
      ((MenuItem)miSymEdit).Text = PLC_Language.PlcFormmiSymEdit;
      ((MenuItem)miSymFindAllRef).Text = PLC_Language.PlcFormmiSymFindAllRef;
      ((MenuItem)miSymSortByPhys).Text = PLC_Language.PlcFormmiSymSortByPhys;
      ((MenuItem)miSymSortBySym).Text = PLC_Language.PlcFormmiSymSortBySym;
      ((MenuItem)miUndo).Text = PLC_Language.PlcFormmiUndo + "  (Ctrl+Z)";
      ((MenuItem)miversion).Text = PLC_Language.PlcFormmiversion;
      myStatusBar.Text = PLC_Language.PlcFormmyStatusBar;
      PlcButtonsPage.Text = PLC_Language.PlcFormPlcButtonsPage;
      ((MenuItem)resetRemarkItem).Text = PLC_Language.PlcFormresetRemarkItem;
      SymbolsPage.Text = PLC_Language.PlcFormSymbolsPage;

      tabPage1.Text = PLC_Language.PlcFormtabPage1;
      tabPage2.Text = PLC_Language.PlcFormtabPage2;
      tabPage21.Text = PLC_Language.PlcFormtabPage21;
      tabPage22.Text = PLC_Language.PlcFormtabPage22;
      tabPage3.Text = PLC_Language.PlcFormtabPage3;
      // Guards against running before PlcFormInit has added the four cross-reference columns.
      if (CrossReferenceList.Columns.Count >= 4)
      {
        CrossReferenceList.Columns[0].Text = PLC_Language.PlcFormMiLine;
        CrossReferenceList.Columns[1].Text = PLC_Language.ServiceColumnsType;
        CrossReferenceList.Columns[2].Text = PLC_Language.ServiceColumnsExpression;
        CrossReferenceList.Columns[3].Text = PLC_Language.ServiceColumnsComment;
      }

      // After load, the window title shows the program path plus "*" when modified. For example,
      // folder "PLC\" with file "a.plc", modified, gives ": PLC\a.plc*" after the caption text.
      // With no file name, the title is fixed English text.
      if (GetAfterLoad())
      {
        captionBar.Text = PLC_Language.PlcFormcaptionBar;
        string S = "";
        if (fModified)
        {
          S = "*";
        }
        if (fPlcFileName.Length > 0)
          Text = PLC_Language.PlcFormcaptionBar + ": " + fPlcDirName + fPlcFileName + S;
        else
          Text = "VELRETOR PLC Editor";
      }
      else
      {
        captionBar.Text = PLC_Language.PlcFormcaptionBar;
      }
      base.SetLanguageModified();
    }

    private void miLangSub_Command()
    {
    }

    /// <summary>
    /// Maps the clicked item back to its culture string and falls back to "en-US" when the index is
    /// out of range. It only stores the choice and shows the restart message; the culture is not
    /// switched here.
    /// </summary>
    private void miLangSub_Click(object sender, EventArgs e)
    {
      var mi = (VelretorMenuItem)sender;
      string language = "en-US";
      try
      {
        if (Config.LanguageStrings.Length > mi.ItemIndex)
          language = Config.LanguageStrings[mi.ItemIndex];
      }
      catch
      {
        language = "en-US";
      }
      SetLanguage(language);
      VELRETORMessageBox.Show(this, PLC_Language.Msg_RestartRequest);
    }

    /// <summary>
    /// Writes the Language value under RegistryPathName in the main root. Returns false only if an
    /// exception occurs, and true without writing anything when registry saving is off.
    /// </summary>
    private bool SetLanguage(string lang)
    {
      try
      {
        if (fSaveRegistry)
        {
          var key = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
          key.OpenSubKey("VELRETOR200", true);
          key.SetValue("Language", lang);
          key.Close();
        }
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Reads Language from the same key that SetLanguage writes. A missing or empty value counts as
    /// "en-US", and an unknown culture gives index 0.
    /// </summary>
    private int GetLanguage()
    {
      var index = 0;
      if (fSaveRegistry)
      {
        var lang = "en-US";

        var key = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
        using (key.OpenSubKey("VELRETOR200", false)) { }
        if (key != null)
          lang = (string)key.GetValue("Language", "en-US");
        if (key != null)
          key.Close();
        if (lang == "")
          lang = "en-US";
        for (int i = 0; i < Config.LanguageStrings.Length; ++i)
        {
          if (Config.LanguageStrings[i] == lang)
          {
            index = i;
            break;
          }
        }
      }
      return index;
    }
    #endregion

    #region Get & Set Scale From Registry
    /// <summary>
    /// Selects the saved "Scale" index when it lies within 0 and Items.Count-1. Otherwise, or on
    /// any error such as a non-numeric value, it selects index 9, so the combo box must hold at
    /// least ten items. With 12 items, a stored 4 selects 4 and a stored 15 selects 9.
    /// </summary>
    private void SetSavedScale()
    {
      try
      {
        if (fSaveRegistry)
        {
          RegistryKey key = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
          using (key.OpenSubKey(Config.RegistryPathName, true)) { }
          key = SwapSubKey(key, "PLCEditor");
          // Disposing here closes the PLCEditor key, including on the early return.
          using (key)
          {
            using (key.OpenSubKey("PLCEditor", true)) { }
            string[] names = key.GetValueNames();
            for (int i = 0; i < names.Length; ++i)
            {
              if (names[i] == "Scale")
              {
                int j = Convert.ToInt32(key.GetValue(names[i]));
                if (0 <= j && j < comboBox1.Items.Count)
                {
                  comboBox1.SelectedIndex = j;
                  return;
                }
              }
            }
          }
        }
        comboBox1.SelectedIndex = 9;
      }
      catch
      {
        comboBox1.SelectedIndex = 9;
      }
    }

    /// <summary>
    /// Returns the created or opened child key. The finally clause closes parent even when
    /// CreateSubKey throws, so callers must never touch parent after the call.
    /// </summary>
    private static RegistryKey SwapSubKey(RegistryKey parent, string name)
    {
      try
      {
        return parent.CreateSubKey(name);
      }
      finally
      {
        parent.Close();
      }
    }

    protected void GetSavedLocation()
    {
      try
      {
        if (fSaveRegistry)
        {
        }
      }
      catch
      {

      }
    }
    #endregion
    /// <summary>
    /// Shared handler for every child view's modification event.
    /// </summary>
    private void Eventmodify(System.EventArgs e)
    {
      Modified = true;
    }

    /// <summary>
    /// Returns the position of the client area's top-left corner. For a top-level form, the whole
    /// non-client height is added to Y: Location (100,50) with Height 600 and ClientSize.Height 570
    /// gives (100,80). For an embedded form, each ancestor's Left/Top is summed up to the topmost
    /// parent, and that parent's Location plus its own header height is then added.
    /// </summary>
    private Point GetFormLocWithHeader()
    {
      if (IsForm)
      {
        int x = Location.X;
        int y = Location.Y + Height - ClientSize.Height;
        return new Point(x, y);
      }
      else
      {
        Point p = Location;
        Control parentControl = Parent;
        if (parentControl != null)
        {
          while (parentControl.Parent != null)
          {
            p = new Point(p.X + parentControl.Left, p.Y + parentControl.Top);
            parentControl = parentControl.Parent;
          }
        }
        if (parentControl != null)
        {
          int x = p.X + parentControl.Location.X;
          int y = p.Y + parentControl.Location.Y + parentControl.Height - parentControl.ClientSize.Height;
          p = new Point(x, y);
        }
        return p;
      }
    }

    /// <summary>
    /// Stores the absolute position of rightBottomTabs for both tab locations, as an offset from
    /// the client origin.
    /// </summary>
    private void splitter1_Resize(object sender, EventArgs e)
    {
      Point p = GetFormLocWithHeader();
      BottomTabPageLocation = CMath.AbsoluteLocation(this.rightBottomTabs);
      BottomTabPageLocation = new Point(BottomTabPageLocation.X - p.X, BottomTabPageLocation.Y - p.Y);
      TopTabPageLocation = CMath.AbsoluteLocation(this.rightBottomTabs);
      TopTabPageLocation = new Point(TopTabPageLocation.X - p.X, TopTabPageLocation.Y - p.Y);
    }

    /// <summary>
    /// Stores the active ladder's offset from the client origin.
    /// </summary>
    private void ActiveLadder_Resize(object sender, EventArgs e)
    {
      Point p = GetFormLocWithHeader();
      ActiveLadderLocation = CMath.AbsoluteLocation(this.ActiveLadder);
      ActiveLadderLocation = new Point(ActiveLadderLocation.X - p.X, ActiveLadderLocation.Y - p.Y);
    }

    /// <summary>
    /// Recomputes all three stored offsets before the base resize logic runs.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      Point p = GetFormLocWithHeader();
      TopTabPageLocation = CMath.AbsoluteLocation(this.rightBottomTabs);
      TopTabPageLocation = new Point(TopTabPageLocation.X - p.X, TopTabPageLocation.Y - p.Y);
      BottomTabPageLocation = CMath.AbsoluteLocation(this.rightBottomTabs);
      BottomTabPageLocation = new Point(BottomTabPageLocation.X - p.X, BottomTabPageLocation.Y - p.Y);
      ActiveLadderLocation = CMath.AbsoluteLocation(this.ActiveLadder);
      ActiveLadderLocation = new Point(ActiveLadderLocation.X - p.X, ActiveLadderLocation.Y - p.Y);
      base.OnResize(e);
    }
    /// <summary>
    /// Opens a recent file only after AskForSave answers Yes or No; any other answer does nothing.
    /// Outside the PC build, PLC access protection blocks the open.
    /// </summary>
    private void miItem_Click(object sender, EventArgs e)
    {
      VELRETORDialogResult dr = AskForSave();
      if (dr == VELRETORDialogResult.Yes || dr == VELRETORDialogResult.No)
      {
        if (!PCVersion && State.NCAccessProtect[(int)AlnoTo.Channel.State._access.PLC])
        {
          VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc11_PLC);
          return;
        }


        VelretorMenuItem ComI = (VelretorMenuItem)sender;
        int i = ComI.ItemIndex;
        FileInfo MyFileInfo = new FileInfo(strFileArray[i]);

        bool UpdateHereToo = true;
        // A vanished file loses its menu item and its list entry. The relabel loop below then
        // renumbers the remaining items, so their ItemIndex values match the shortened list again.
        if (!MyFileInfo.Exists)
        {
          miRecent.MenuItems.Remove(ComI);
          ComI.Click -= miItem_Click;
          strFileArray.RemoveAt(i);
        }
        else
        {
          // The first entry is already in place, so neither the list nor the labels change. Any
          // other entry moves to the front: [a,b,c] with c clicked becomes [c,a,b], labeled "1 c",
          // "2 a", "3 b".
          if (i == 0)
            UpdateHereToo = false;
          else
          {
            strFileArray.RemoveAt(i);
            strFileArray.Insert(0, MyFileInfo.FullName);
          }
          string File2Open = MyFileInfo.FullName;

          if (!PCVersion)
          {
            // Outside the PC build, the file is copied into the PLC location and that copy is
            // opened, while the list keeps the original path.
            File2Open = CopyFileToPlcPlace(File2Open);
          }

          OpenPlcFile(File2Open, false);
        }
        if (UpdateHereToo)
        {
          for (int k = 0; k < strFileArray.Count; ++k)
          {
            // A new item is created only when the menu has fewer items than k, since reordering
            // and removal never add entries.
            if (miRecent.MenuItems.Count < k)
            {
              VelretorMenuItem mi = new VelretorMenuItem();
              mi.Click += miItem_Click;
              miRecent.MenuItems.Add(mi);
            }
            miRecent.MenuItems[k].Text = (k + 1).ToString() + " " + strFileArray[k];
            ((VelretorMenuItem)miRecent.MenuItems[k]).ItemIndex = k;
          }
        }
      }

    }
  }
}
#pragma warning restore CS0108
