/*
 * The shell: the program's main window, over TelmeDor's NCTSoftKeyForm. At start it connects to the
 * kernel through AlnoTo and sets InitSuccess; its soft-key bar opens the main screen of each part;
 * the screens ask it for windows by FormClassEnum (TouchForm.EventNewWindowFire, GetSearchWindow,
 * AddNctForm, SetActiveWindows). TORTADEX.SoftKeyForm derives from it and fills in CreateZipFile and
 * SendMailAndFile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using TelmeDor;
using MiriRel;
using CalvoLio;
using CalraDor;
using SoldeRen;
using SyroNex;
using WelvoNia;
using PelnoZo;
using PelnoZo.Solid;

namespace TaldaNor
{
    public class SoftKeyForm : NCTSoftKeyForm
    {
        public delegate void SetMsgForLogDelegate(bool show, int msgNr, int msgType, string text);
        /// <summary>Writes a message into the message log (and shows it when asked); for Control.Invoke from other threads.</summary>
        public SetMsgForLogDelegate SetMsgForLog;

        private readonly bool initSuccess;
        /// <summary>The start worked: the kernel answered.</summary>
        public bool InitSuccess
        {
            get { return initSuccess; }
        }

        /// <summary>The screens the shell holds: those it opened and those handed to it by AddNctForm.</summary>
        private readonly List<Control> screens = new List<Control>();
        private readonly List<Control> hiddenByMinimize = new List<Control>();
        /// <summary>The screen that asked for a window (TouchForm.EventNewWindow's sender), by the window, while that shows it.</summary>
        private readonly Dictionary<Control, Control> openers = new Dictionary<Control, Control>();
        private Point lastLocation;

        public SoftKeyForm()
        {
            SetMsgForLog = new SetMsgForLogDelegate(PerformSetMsgForLog);
            Text = "TORTADEX";
            lastLocation = Location;

            // the screens' area: the screen above the soft-key bar
            Rectangle screen = DisplayScreen.ScreenSize;
            DisplayScreen.ClientRectangle = new Rectangle(screen.Left, screen.Top, screen.Width, screen.Height - screen.Height / DivideProHeight);
            SofkeyPanel.CheckFormResize();

            // the kernel's base data (configuration, parameters, PLC, channel states, timers and counters) that the screens read
            AlnoTo.Direct.Config.HMILocalMode = true;     // the kernel runs on this machine (shared memory), as 024_GarviNia's loader says
            initSuccess = AlnoTo.AutoRefresh.LoadBaseData(Config.PathNameSystem, this) >= 0;
            if (initSuccess)
            {
                LoadPlcMessageTexts(EventArgs.Empty);     // the running PLC's message texts
                ParamClass.Param_Load_CPP();              // the parameter groups, sent to the kernel
                AlnoTo.Parameters.Params.Init();          // the machine (channels in use, axes) as the kernel holds it
                AlnoTo.AutoRefresh.CallRTInitialize();    // positions, modal info, axes, programs from the kernel
                Config.RT_OK = AlnoTo.Direct.Config.RT_OK; // the screens read the real-time state from TelmeDor's Config
                Config.DemoMode = AlnoTo.Common.State.ModeNCdemo;
                AlnoTo.Common.State.EventDemoMode += State_EventDemoMode;
                CynoNex.COffset.WorkOffsetOpenFromFile(Config.PathOffsConfig);
                for (int ch = 0; ch < CynoNex.COffsetInterface.ToolOffsetOfChannels.Length; ch++)
                    CynoNex.COffsetInterface.ToolOffsetOfChannels[ch] = AlnoTo.Direct.Config.NumberOfMaxToolOffsets - 1;   // the local numbers that COffset.CalGlobalToolOffsetNumber allows
                Variables.LoadVariables();
                MelbeDor.PlcProgram.LoadSymbols();        // the PLC program's symbols, which the IO test picks (the start's PLC stage)
                Config.ListPlcScopeSymb.Clear();          // the scope's and the symbolic IO test's sources
                for (uint i = 0; i < AlnoTo.Direct.Service.Oscilloscope.GetNumberOfScopeSymb(); i++)
                {
                    string symb = "", param1 = "", param2 = "", comment = "";
                    AlnoTo.Direct.Service.Oscilloscope.GetScopeSymb(i, ref symb, ref param1, ref param2, ref comment);
                    Config.ListPlcScopeSymb.Add(symb);
                }
                AlnoTo.AutoRefresh.RunRefreshThread = true;   // the kernel's values refresh from here on
                CynoNex.CViewAxisList.FillViewAxisList((VELRETORFormPanel)OpenScreen(FormClassEnum.Normal, "", -1, -1, false), 0); // the positions' shown axes: the work offset table's axis columns
            }

            using (StyleForm settings = new StyleForm())
                settings.SelectedStyle = settings.SelectedStyle;  // the display style that Settings stored, applied as the screens' SetNCTStyle applies one
            TouchForm.EventNewWindow += new TouchForm.EventNewWindowDelegate(TouchForm_EventNewWindow);
            VELRETOREventClass.EventSetMsgFromCSharp += VELRETOREventClass_EventSetMsgFromCSharp;       // the screens' messages, to the message system
            VELRETOREventClass.EventSetMsgFromLogStatus += VELRETOREventClass_EventSetMsgFromLogStatus;
            VelriMex.ToolGlobal.softkeyForm = this;       // the single tool edit opens its windows through the shell
            SeldeDex.PalletGlobal.Load(this);             // the pallet table and its magazines
            CreateSoftKeys();
            JoinMailEvents();
        }

        private void VELRETOREventClass_EventSetMsgFromCSharp(int index, int MsgG, int MsgN, int chInd, string MsgPs) { CMessages.SetMsgFromCSharp(0, MsgG, MsgN, index, chInd, 0, 0.0, MsgPs); }
        private void VELRETOREventClass_EventSetMsgFromLogStatus(int type, int index, int MsgG, int MsgN, int chInd, string MsgPs) { CMessages.SetMsgFromCSharp(type, MsgG, MsgN, index, chInd, 0, 0.0, MsgPs); }

        /// <summary>The kernel's demo mode changed: the screens read it from TelmeDor's Config.</summary>
        private void State_EventDemoMode(EventArgs e)
        {
            Config.DemoMode = AlnoTo.Common.State.ModeNCdemo;
        }

        #region The parts' screens: a part is joined here and nowhere else
        /// <summary>
        /// The screen that a FormClassEnum value names, from the part that holds it; null for a value whose
        /// part is not in the build yet.
        /// </summary>
        protected virtual Control CreateScreen(FormClassEnum formClass)
        {
            switch (formClass)
            {
                case FormClassEnum.Editor:
                    EditorWnd editor = new ShellEditorWnd();                            // 012_CalraDor
                    editor.SetSecurity(GalveNia.CUser.CurrentUser.Permissions);         // saving over a file: the user's level
                    return editor;
                case FormClassEnum.FToolTimer:
                case FormClassEnum.FTTimers:
                    return new FTTimer();                   // 004_SoldeRen
                case FormClassEnum.FCount:
                    return new FCount(0, 0, formClass, "", ParamClass);                 // 004_SoldeRen
                case FormClassEnum.FormVarPla:
                    return new FVar33(Variables, 0, 0, formClass, "");                  // 018_SyroNex
                case FormClassEnum.NCTFormClass16:
                    return new FVar100(Variables, 0, 0, formClass, "");                 // 018_SyroNex
                case FormClassEnum.R500:
                    return new FVar500(Variables, 0, 0, formClass, "");                 // 018_SyroNex
                case FormClassEnum.VarArbitrary:
                    return new FVarAll(Variables, 0, 0, formClass, "");                 // 018_SyroNex
                case FormClassEnum.LazerConverter:
                    return new FDXFConvert();               // 009_WelvoNia
                case FormClassEnum.Graphic:
                    return new FGrap(0, 0, formClass, "", ParamClass);                  // 021_PelnoZo
                case FormClassEnum.Normal:
                    return new CynoNex.FPos(0, 0, formClass, "");                      // 007_CynoNex
                case FormClassEnum.Woffsets:
                    return new CynoNex.FWoff(0, 0, formClass, "");                     // 007_CynoNex
                case FormClassEnum.lorleTo:
                    return new SELRADOR.lorleToSmartDialog();                           // 025_SELRADOR
                case FormClassEnum.WOffTable:
                    return new CynoNex.FWoffTable(0, 0, formClass, "");                // 007_CynoNex
                case FormClassEnum.formToffMillTable:
                    return new CynoNex.FToffMillTable(0, 0, formClass, "");            // 007_CynoNex
                case FormClassEnum.turn2:
                case FormClassEnum.turn3:
                    return new CynoNex.FToffTurnTable(0, 0, formClass, "", formClass == FormClassEnum.turn2); // 007_CynoNex
                case FormClassEnum.SimpleToolTable:
                    return new VelriMex.SimpleToolTable();                              // 016_VelriMex
                case FormClassEnum.ToolCartridge:
                case FormClassEnum.TOOL_CARTRIDGE_MANAGEMENT:
                    return new VelriMex.CartridgeManagement();                          // 016_VelriMex
                case FormClassEnum.ServiceIOTest:
                    return new ServiceApps.IOTest(0, 0, formClass, "");                 // 005_MelbeDor
                case FormClassEnum.SymIOTestFull:
                    return new ServiceApps.NewSymIOTest();                              // 005_MelbeDor
                case FormClassEnum.Strobe:
                    return new CynoNex.FPhase();                                        // 007_CynoNex
                default:
                    return null;
            }
        }

        private ParamClass paramClass;
        /// <summary>The parameter model that the counters and the axis scale screens write through (006_CalvoLio).</summary>
        private ParamClass ParamClass
        {
            get { return paramClass ?? (paramClass = new ParamClass()); }
        }

        private CVariable variables;
        /// <summary>The macro-variable service that the variable pages share (018_SyroNex).</summary>
        private CVariable Variables
        {
            get { return variables ?? (variables = new CVariable(this)); }
        }

        /// <summary>The soft keys, in folders by area: each key opens a part's main screen.</summary>
        private void CreateSoftKeys()
        {
            Menu program = AddFolder("Program");
            AddSoftKey(program, "Editor", delegate { OpenScreen(FormClassEnum.Editor, "", -1, -1, true); });   // 012_CalraDor
            AddSoftKey(program, "Files", delegate { OpenScreen<FileManagerForm>(); });                           // 012_CalraDor
            AddSoftKey(program, "DXF", delegate { OpenScreen(FormClassEnum.LazerConverter, "", -1, -1, true); });     // 009_WelvoNia
            AddSoftKey(program, "CAM", delegate { OpenScreen(FormClassEnum.lorleTo, "", -1, -1, true); });            // 025_SELRADOR
            AddSoftKey(program, "Viewer", delegate { ViewProgram(OpenScreen(delegate { return new ShellViewerWnd(); })); }); // 012_CalraDor
            AddSoftKey(mainMenuVELRETOR, "Positions", delegate { OpenScreen(FormClassEnum.Normal, "", -1, -1, true); });   // 007_CynoNex
            Menu offsets = AddFolder("Offsets");
            AddSoftKey(offsets, "Offsets", delegate { OpenScreen(FormClassEnum.Woffsets, "", -1, -1, true); });                // 007_CynoNex
            AddSoftKey(offsets, "Work offsets", delegate { OpenScreen(FormClassEnum.WOffTable, "", -1, -1, true); });          // 007_CynoNex
            AddSoftKey(offsets, "Tool mill", delegate { OpenScreen(FormClassEnum.formToffMillTable, "", -1, -1, true); });    // 007_CynoNex
            AddSoftKey(offsets, "Tool turn 1", delegate { OpenScreen(FormClassEnum.turn2, "", -1, -1, true); });               // 007_CynoNex
            AddSoftKey(offsets, "Tool turn 2", delegate { OpenScreen(FormClassEnum.turn3, "", -1, -1, true); });               // 007_CynoNex
            AddSoftKey(offsets, "Spindle phase", delegate { OpenScreen(FormClassEnum.Strobe, "", -1, -1, true); });           // 007_CynoNex
            Menu tools = AddFolder("Tools");
            AddSoftKey(tools, "Tool list", delegate { OpenScreen<VelriMex.ToolManagement>(); });                               // 016_VelriMex
            AddSoftKey(tools, "Tool table", delegate { OpenScreen(FormClassEnum.SimpleToolTable, "", -1, -1, true); });         // 016_VelriMex
            AddSoftKey(tools, "Cartridge", delegate { OpenScreen(FormClassEnum.ToolCartridge, "", -1, -1, true); });            // 016_VelriMex
            AddSoftKey(tools, "Patterns", delegate { OpenScreen<VelriMex.PatternTable>(); });                                  // 016_VelriMex
            AddSoftKey(tools, "Total life", delegate { OpenScreen<VelriMex.TotalLifeTable>(); });                              // 016_VelriMex
            AddSoftKey(tools, "Pallets", delegate { OpenScreen<SeldeDex.PalletTable>(); });                                    // 008_SeldeDex
            Menu graphics = AddFolder("Graphics");
            AddSoftKey(graphics, "Graphics", delegate { OpenScreen(FormClassEnum.Graphic, "", -1, -1, true); });       // 021_PelnoZo
            AddSoftKey(graphics, "Solid", delegate { OpenScreen(delegate { return new FSolidGrap(0, 0, FormClassEnum.None, ""); }); }); // 021_PelnoZo
            Menu variables = AddFolder("Variables");
            AddSoftKey(variables, "#1-33", delegate { OpenScreen(FormClassEnum.FormVarPla, "", -1, -1, true); });      // 018_SyroNex
            AddSoftKey(variables, "#100", delegate { OpenScreen(FormClassEnum.NCTFormClass16, "", -1, -1, true); });   // 018_SyroNex
            AddSoftKey(variables, "#500", delegate { OpenScreen(FormClassEnum.R500, "", -1, -1, true); });             // 018_SyroNex
            AddSoftKey(variables, "List", delegate { OpenScreen(FormClassEnum.VarArbitrary, "", -1, -1, true); });     // 018_SyroNex
            Menu parameters = AddFolder("Parameters");
            AddSoftKey(parameters, "Parameters", delegate { OpenScreen(delegate { return new Param_Form1(ParamClass); }); });    // 006_CalvoLio
            AddSoftKey(parameters, "Compensation", delegate { OpenScreen(delegate { return new Param_Form1(ParamClass); }).CallWindow(0, 0); }); // 006_CalvoLio
            AddSoftKey(parameters, "Timers", delegate { OpenScreen(FormClassEnum.FTTimers, "", -1, -1, true); });  // 004_SoldeRen
            AddSoftKey(parameters, "Part counters", delegate { OpenScreen(FormClassEnum.FCount, "", -1, -1, true); }); // 004_SoldeRen
            AddSoftKey(parameters, "Axis scale", delegate { OpenScreen(delegate { return new FMulDiv(ParamClass); }); }); // 004_SoldeRen
            Menu plc = AddFolder("PLC");
            AddSoftKey(plc, "PLC editor", delegate                                                                      // 005_MelbeDor
            {
                OpenScreen(delegate
                {
                    MelbeDor.PlcForm editor = new MelbeDor.PlcForm();
                    editor.EventReloadPLC += LoadPlcMessageTexts;
                    editor.SetEnableCallBack(delegate { return true; });   // Run > Stop may stop the PLC for editing
                    return editor;
                });
            });
            AddSoftKey(plc, "IO test", delegate { OpenScreen(FormClassEnum.ServiceIOTest, "", -1, -1, true); });        // 005_MelbeDor
            AddSoftKey(plc, "Symbolic IO", delegate { OpenScreen(FormClassEnum.SymIOTestFull, "", -1, -1, true); });    // 005_MelbeDor
            AddSoftKey(plc, "Oscilloscope", delegate { OpenScreen<ServiceApps.NewOscilloscopeForm>(); });              // 005_MelbeDor
            Menu diagnostics = AddFolder("Diagnostics");
            AddSoftKey(diagnostics, "Log", delegate { OpenScreen<FLog>(); });                                        // 020_MiriRel
            AddSoftKey(diagnostics, "EtherCAT", delegate { OpenEtherCat(true); });                                  // 015_JALDERIO
            AddSoftKey(diagnostics, "System report", delegate { WriteSystemReport(); });                            // 015_JALDERIO
            AddSoftKey(diagnostics, "NVRAM", delegate { OpenScreen<NVRAMForm>(); });                                 // 011_ZentaDex
            AddSoftKey(diagnostics, "Drive params", delegate { OpenScreen(delegate { return new DriveParamForm(this); }); }); // 011_ZentaDex
            AddSoftKey(diagnostics, "Real time", delegate { OpenScreen<ZentaDex.Form1>(); });                        // 011_ZentaDex
            AddSoftKey(diagnostics, "Debug info", delegate { OpenScreen<ZentaDex.DebugInfoForm>(); });               // 011_ZentaDex
            AddSoftKey(diagnostics, "Measure", delegate { OpenScreen<ZentaDex.TestMes>(); });                        // 011_ZentaDex
            AddSoftKey(diagnostics, "Remote", delegate { OpenScreen<ZentaDex.VPNForm>(); });                         // 011_ZentaDex
            AddSoftKey(mainMenuVELRETOR, "Settings", delegate { OpenScreen<StyleForm>(); });                              // 012_CalraDor
            SetMenu();
        }

        /// <summary>The running PLC's name, read as AutoRefresh.ReloadAllParam reads it, and its message texts: at the start and when the PLC editor has started a new compile.</summary>
        private void LoadPlcMessageTexts(EventArgs e)
        {
            string plcName = "";
            if (AlnoTo.Direct.PLC.PLCStates.PlcGetStatus() == AlnoTo.Direct.PLC.PLCStates.PlcStates.psRun && AlnoTo.Direct.PLC.PLCStates.GetPLCFileName(ref plcName) >= 0)
                AlnoTo.Direct.Config.PlcNameWithPath = plcName;
            CMessages.LoadPLCErrorFile();
        }
        #endregion

        /// <summary>A screen asks for a higher level (the editor after a refused save): the user gate; the editor takes the level granted.</summary>
        public override bool GetPermissionsForForm(Control parentform, int NeedLevel)
        {
            bool granted = GalveNia.CUser.GetPermissions(parentform, NeedLevel);
            if (granted && parentform is EditorWnd)
                ((EditorWnd)parentform).SetSecurity(GalveNia.CUser.CurrentUser.Permissions);
            return granted;
        }

        /// <summary>The viewer asks for a program file and shows it.</summary>
        private void ViewProgram(ViewerWnd viewer)
        {
            using (FileDialogOpenNew dialog = new FileDialogOpenNew(viewer))
            {
                dialog.Filter = CommonText.TextFilesFilterPrg + @"|" + CommonText.TextFilesFilterVelretor + @"|" + CommonText.TextFilesFilterTxt + @"|" + CommonText.TextFilesFilterAll;
                if (dialog.ShowDialog() == DialogResult.OK)
                    viewer.Comment = dialog.FileName;
            }
        }

        /// <summary>The EtherCAT screen, started as its own ShowW starts it (scan, slave settings, XML, status timer).</summary>
        private JALDERIO.EtherCat OpenEtherCat(bool show)
        {
            JALDERIO.EtherCat ecat = (JALDERIO.EtherCat)screens.Find(delegate (Control s) { return s is JALDERIO.EtherCat && !s.IsDisposed; });
            if (ecat == null)
                ecat = new JALDERIO.EtherCat();
            AddScreen(ecat);
            if (show)
                ecat.ShowW(false);
            return ecat;
        }

        /// <summary>The system report (SystemReport.csv and .html) of the EtherCAT slaves and the machine, into the log folder.</summary>
        private void WriteSystemReport()
        {
            string error = GenerateSystemReport(Config.PathLogs);
            VELRETORMessageBox.Show(this, error.Length > 0 ? error : Config.PathLogs + "SystemReport.csv");
        }

        /// <summary>The system report into the folder dir; the error text, empty when written.</summary>
        private string GenerateSystemReport(string dir)
        {
            Config.DirCreate(dir);
            Config.DirCreate(Config.PathECATXml);   // the slaves' device descriptions that the report reads
            NCversion.RefreshVersion();
            return ZentaDex.SystemReport.GenerateSystemReport(OpenEtherCat(false), dir, new List<string> { "HMI version", "NC version" },
                new List<string> { NCversion.HMIVersion, NCversion.RTVersion }, "");
        }

        /// <summary>A folder key: a press shows its keys on the bar.</summary>
        private Menu AddFolder(string text)
        {
            VelretorMenuItem folder = new VelretorMenuItem();
            folder.Text = text;
            folder.Type = VelretorMenuItem.tItemMode.Folder;
            mainMenuVELRETOR.MenuItems.Add(folder);
            return folder;
        }

        /// <summary>A command key on a bar menu (the shell's folders, its own screens' keys).</summary>
        internal static void AddSoftKey(Menu menu, string text, VelretorMenuItem.tCommand command)
        {
            VelretorMenuItem item = new VelretorMenuItem();
            item.Text = text;
            item.Type = VelretorMenuItem.tItemMode.Command;
            item.Command += command;
            menu.MenuItems.Add(item);
        }

        private void TouchForm_EventNewWindow(FormClassEnum formClass, string comment, int channelIndex, int viewIndex, Control sender, bool show)
        {
            if (formClass == FormClassEnum.None && channelIndex <= -2 && sender is TouchForm)
            {   // a screen's "new window" key (TouchForm.EventNewWindowFire(-2 - channel)): one more window of its kind, on that channel
                Control screen = CreateScreen(((TouchForm)sender).FormClass);
                if (screen == null)
                    return;
                SetChannel(screen, -2 - channelIndex);
                AddScreen(screen);
                ShowScreen(screen);
                return;
            }
            Control opened = OpenScreen(formClass, comment, channelIndex, viewIndex, show);
            if (show && opened != null && sender != opened && (sender is VELRETORFormPanelBase || sender is VELRETORFormBase))
                openers[opened] = sender;
        }

        /// <summary>
        /// The screen of this kind (and comment, channel) that is open, else a new one; shown when asked.
        /// Returns null where no part of the build holds the screen.
        /// </summary>
        public Control OpenScreen(FormClassEnum formClass, string comment, int channelIndex, int viewIndex, bool show)
        {
            Control screen = null;
            if (!GetSearchWindow(formClass, comment, channelIndex, viewIndex, 0, ref screen))
            {
                screen = CreateScreen(formClass);
                if (screen == null)
                    return null;
                if (comment != null && comment.Length > 0)
                    SetComment(screen, comment);
                if (channelIndex >= 0)
                    SetChannel(screen, channelIndex);
                AddScreen(screen);
            }
            if (show)
            {
                openers.Remove(screen);
                ShowScreen(screen);
            }
            return screen;
        }

        /// <summary>A part's main screen that no FormClassEnum names: the open one, else a new one.</summary>
        private void OpenScreen<T>() where T : Control, new()
        {
            OpenScreen<T>(delegate { return new T(); });
        }

        private T OpenScreen<T>(Func<T> create) where T : Control
        {
            T screen = (T)screens.Find(delegate (Control s) { return s is T && !s.IsDisposed; });
            if (screen == null)
                screen = create();
            AddScreen(screen);
            openers.Remove(screen);
            ShowScreen(screen);
            return screen;
        }

        private void AddScreen(Control screen)
        {
            if (screens.Contains(screen))
                return;
            screens.Add(screen);
            VELRETORFormPanelBase panel = screen as VELRETORFormPanelBase;
            if (panel != null)
            {
                panel.softkeyForm = this;
                panel.Bounds = new Rectangle(0, 0, ClientSize.Width, SofkeyPanel.Top);
            }
            VELRETORFormBase form = screen as VELRETORFormBase;
            if (form != null)
                form.softkeyForm = this;
            // the bar shows the active screen's soft keys (its SetMenu); when the screen goes (after the bar has finished the
            // press of the screen's Close key), the screen that opened it comes back active with its own keys while it is still
            // shown (the menu's parent, or the screen that asked the shell for it), else the shell's own keys come back
            SoftkeyMenu menu = panel != null ? panel.skeyAllMenu : form != null ? form.skeyAllMenu : null;
            Control parent = null;   // the menu's parent, kept: the screen's own Disposed handler clears its menu before the shell's runs
            Action<bool> gone = delegate (bool disposed)
            {
                if (menu != null && (menu.ParentPanel != null || menu.ParentForm != null))
                    parent = (Control)menu.ParentPanel ?? menu.ParentForm;
                Control back = parent;
                if (back == null)
                    openers.TryGetValue(screen, out back);
                if (menu != null && softkey != null && softkey.Menu == menu && (disposed || !screen.Visible) && IsHandleCreated)
                    BeginInvoke(new Action(delegate
                    {
                        if (softkey.Menu != menu)
                            return;
                        if (back != null && !back.IsDisposed && back.Visible)
                            ShowScreen(back);
                        else
                            SetMenu();
                    }));
            };
            screen.VisibleChanged += delegate { gone(false); };
            screen.Disposed += delegate { screens.Remove(screen); gone(true); openers.Remove(screen); };
        }

        private void ShowScreen(Control screen)
        {
            VELRETORFormPanelBase panel = screen as VELRETORFormPanelBase;
            if (panel != null)
                panel.ShowWindow();
            VELRETORFormBase form = screen as VELRETORFormBase;
            if (form != null)
                form.ShowWindow();
        }

        private static void SetComment(Control screen, string comment)
        {
            if (screen is VELRETORFormPanelBase)
                ((VELRETORFormPanelBase)screen).Comment = comment;
            else if (screen is VELRETORFormBase)
                ((VELRETORFormBase)screen).Comment = comment;
        }

        private static void SetChannel(Control screen, int channelIndex)
        {
            if (screen is VELRETORFormPanelBase)
                ((VELRETORFormPanelBase)screen).ChannelIndex = channelIndex;
            else if (screen is VELRETORFormBase)
                ((VELRETORFormBase)screen).ChannelIndex = channelIndex;
        }

        private static bool IsScreen(Control screen, FormClassEnum formClass, string comment, int channelIndex)
        {
            VELRETORFormPanelBase panel = screen as VELRETORFormPanelBase;
            VELRETORFormBase form = screen as VELRETORFormBase;
            if (panel != null)
                return !panel.DisposedForm && panel.FormClass == formClass
                    && (comment == null || comment.Length == 0 || panel.Comment == comment)
                    && (channelIndex < 0 || !panel.MultiChannel || panel.ChannelIndex == channelIndex);
            if (form != null)
                return !form.DisposedForm && form.FormClass == formClass
                    && (comment == null || comment.Length == 0 || form.Comment == comment)
                    && (channelIndex < 0 || !form.MultiChannel || form.ChannelIndex == channelIndex);
            return false;
        }

        public override bool GetSearchWindow(FormClassEnum iFormClass, string iComment, int iChannelIndex, int viewIndex, int jumpIndex, ref Control foundControl)
        {
            foreach (Control screen in screens)
            {
                if (!IsScreen(screen, iFormClass, iComment, iChannelIndex))
                    continue;
                foundControl = screen;
                if (screen is VELRETORFormPanelBase)
                {
                    if (viewIndex >= 0)
                        ((VELRETORFormPanelBase)screen).SetViewState(viewIndex);
                    if (jumpIndex > 0)
                        ((VELRETORFormPanelBase)screen).SetJumpState(jumpIndex);
                }
                else
                {
                    if (viewIndex >= 0)
                        ((VELRETORFormBase)screen).SetViewState(viewIndex);
                    if (jumpIndex > 0)
                        ((VELRETORFormBase)screen).SetJumpState(jumpIndex);
                }
                return true;
            }
            return false;
        }

        /// <summary>The active screen tells its kind, view and comment: the shell brings that screen to the front.</summary>
        public override bool SetActiveWindows(FormClassEnum actClass, int formindex, string comm)
        {
            foreach (Control screen in screens)
            {
                if (IsScreen(screen, actClass, comm, -1))
                {
                    screen.BringToFront();
                    return true;
                }
            }
            return false;
        }

        public override void AddNctForm(VELRETORForm NewNctForm)
        {
            AddScreen(NewNctForm);
        }

        public override void AddNctForm(VELRETORFormBasePortable NewNctForm)
        {
            AddScreen(NewNctForm);
        }

        /// <summary>
        /// A screen handed to the shell goes into the main window at once, with the windows of its controls, before the
        /// screen fills them (Mono's DataGrid takes its current cell only once its window exists).
        /// </summary>
        public override void AddNctForm(VELRETORFormPanel NewNctFormPanel)
        {
            AddScreen(NewNctFormPanel);
            Controls.Add(NewNctFormPanel);
            CreateWindows(NewNctFormPanel);
        }

        private static void CreateWindows(Control control)
        {
            control.Handle.ToString();
            foreach (Control child in control.Controls)
                CreateWindows(child);
        }

        /// <summary>Packs a folder into a file; the program's own window fills this in.</summary>
        protected virtual bool CreateZipFile(string dirname, string zipname)
        {
            return false;
        }

        /// <summary>Sends a mail with a file; the program's own window fills this in.</summary>
        protected virtual bool SendMailAndFile(string from, string to, string cc, string attachmentFilename, string subject, string body,
            string smtp, int port, string username, string password, bool enssl, ref string errortext)
        {
            return false;
        }

        /// <summary>
        /// Save backup of Settings > System: the files that the page's choices name (type bits: 0 NC files, 1 mail the backup,
        /// 2 user programs, 3 system report and drive parameters, 4 each channel's graphics data, 5 machine model, 6 logs,
        /// bits 7-8 the logs' age), under their folders' names below the program folder, packed into Backup_time.zip in the
        /// page's backup folder. AlnoTo's user-program and machine-model folders lie below the configuration folder.
        /// </summary>
        public override void BackupSave(int type)
        {
            string[] folders = { Config.PathProgramPrimaryName, null, Config.PathNameConfig + AlnoTo.Common.Path.SupportExe.Replace('\\', System.IO.Path.DirectorySeparatorChar),
                Config.PathECATDrv, null, Config.PathNameConfig + AlnoTo.Common.Path.MachineData_Mach.Replace('\\', System.IO.Path.DirectorySeparatorChar), Config.PathLogs };
            DateTime since = DateTime.Now.AddDays(-new int[] { 1, 7, 14, 28 }[(type >> 7) & 3]);
            string stage = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "backup" + DateTime.Now.Ticks);
            System.IO.Directory.CreateDirectory(stage);
            for (int i = 0; i < folders.Length; i++)
                if ((type & (1 << i)) != 0 && folders[i] != null && System.IO.Directory.Exists(folders[i]))
                    foreach (string file in System.IO.Directory.GetFiles(folders[i], "*", System.IO.SearchOption.AllDirectories))
                        if (i != 6 || System.IO.File.GetLastWriteTime(file) >= since)
                        {
                            string copy = System.IO.Path.Combine(stage, file.Substring(Config.PathNameSystem.Length));
                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(copy));
                            System.IO.File.Copy(file, copy);
                        }
            string logs = System.IO.Path.Combine(stage, Config.PathLogs.Substring(Config.PathNameSystem.Length));
            if ((type & 8) != 0)   // the system report, as the Diagnostics key writes it, under the log folder's name
                GenerateSystemReport(logs);
            if ((type & 16) != 0 && Config.DirCreate(logs))   // each channel's path, as Graphics > Export writes it, there too
                for (int ch = 0; ch < Config.NumberOfChannels; ch++)
                    GraphReadFromRt.SaveGraphData(System.IO.Path.Combine(logs, "GraphicData" + (ch + 1) + ".xyz"), ch);
            string dir = StyleForm.GetRegValue("BackupPath", Config.PathNameSystem + "Backup");
            Config.DirCreate(dir);
            string zip = System.IO.Path.Combine(dir, "Backup_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".zip");
            CreateZipFile(stage, zip);
            System.IO.Directory.Delete(stage, true);
            string errortext = "";
            if ((type & 2) != 0 && !SendMailStored(StyleForm.GetRegValue("MailSendTo", ""), zip, "Backup", zip, ref errortext))
                VELRETORMessageBox.Show(this, errortext);
        }

        /// <summary>Load backup of Settings > System: the backup's files back into their folders below the program folder.</summary>
        public override void BackupLoad(int type, string strPathname = null)
        {
            if (strPathname != null)
                CreateZipFile(Config.PathNameSystem, strPathname);
        }

        /// <summary>Create PosLog of Settings > System: the kernel writes its position log.</summary>
        public override void CreatePosLog()
        {
            AlnoTo.Direct.Channel.State.SetCreatePosLog();
        }

        /// <summary>
        /// The automatic mail of Settings > IP > Mail ("Send automatically"): type 0 EMG, 1 the program's end in channel chInd,
        /// 2 the part count of channel chInd (sent at each multiple of the stored number); each when its box is checked.
        /// </summary>
        public override bool SendMailAuto(int chInd, int type)
        {
            int everyParts;
            int.TryParse(StyleForm.GetRegValue("MailAutoFinNr", "0"), out everyParts);
            bool send = StyleForm.GetRegValue("MailSendAuto", "false") == "true" && (type == 0 ? StyleForm.GetRegValue("MailAutoErr", "false") == "true"
                : type == 1 ? StyleForm.GetRegValue("MailAutoFin", "false") == "true"
                : everyParts > 0 && AlnoTo.Channel.TimersCounters.ChTimersCounters[chInd].MachndParts % everyParts == 0);
            string errortext = null;
            return send && SendMailStored(StyleForm.GetRegValue("MailSendToAuto", ""), null, new string[] { "EMG", "Program finished", "Parts" }[type],
                "Channel " + (chInd + 1), ref errortext);
        }

        /// <summary>The mails on AlnoTo's events: EMG (machine not OK), a program's end, a changed part count.</summary>
        private void JoinMailEvents()
        {
            AlnoTo.Common.State.EventEmg += State_EventEmg;
            AlnoTo.Channel.Programs.EventProgramRun += Programs_EventProgramRun;
            AlnoTo.Channel.TimersCounters.EventPartsCount += TimersCounters_EventPartsCount;
        }

        private void State_EventEmg(int type, EventArgs e) { if (type == 0 && !AlnoTo.Common.State.MchOn) SendMailAuto(0, 0); }
        private void Programs_EventProgramRun(int ch, int mode, int run, EventArgs e) { if (run == 0) SendMailAuto(ch, 1); }
        private void TimersCounters_EventPartsCount(int ch, EventArgs e) { SendMailAuto(ch, 2); }

        /// <summary>Sends a mail with the server and sender that Settings > IP > Mail stores; at once, or on a thread when errortext is null.</summary>
        private bool SendMailStored(string to, string file, string subject, string body, ref string errortext)
        {
            int port;
            if (!int.TryParse(StyleForm.GetRegValue("MailSmtpPort", "25"), out port))
                port = 25;
            bool login = StyleForm.GetRegValue("MailAuthorization", "false") == "true";
            return SendMailAndFile(StyleForm.GetRegValue("MailSendFrom", ""), to, StyleForm.GetRegValue("MailSendCc", ""), file, subject, body, StyleForm.GetRegValue("MailSmtp", ""), port,
                login ? StyleForm.GetRegValue("MailUserName", "") : null, login ? StyleForm.GetRegValue("MailPassword", "") : null, StyleForm.GetRegValue("MailSsl", "false") == "true", ref errortext);
        }

        /// <summary>Minimises the main window (and hides its floating screens with it), or brings both back.</summary>
        public virtual void CallMinimized(bool bminim)
        {
            if (bminim)
            {
                if (WindowState != FormWindowState.Minimized)
                    WindowState = FormWindowState.Minimized;
            }
            else if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;

            if (bminim)
            {
                foreach (Control screen in screens)
                    if (screen is Form && screen.Visible)
                    {
                        hiddenByMinimize.Add(screen);
                        screen.Visible = false;
                    }
            }
            else
            {
                foreach (Control screen in hiddenByMinimize)
                    if (!screen.IsDisposed)
                        screen.Visible = true;
                hiddenByMinimize.Clear();
            }
        }

        /// <summary>The main window moved: its floating screens move with it.</summary>
        protected void SetNewLocation()
        {
            if (WindowState == FormWindowState.Minimized)
                return;
            int dx = Location.X - lastLocation.X;
            int dy = Location.Y - lastLocation.Y;
            lastLocation = Location;
            if (dx == 0 && dy == 0)
                return;
            foreach (Control screen in screens)
                if (screen is Form)
                    screen.Location = new Point(screen.Left + dx, screen.Top + dy);
        }

        private void PerformSetMsgForLog(bool show, int msgNr, int msgType, string text)
        {
            CMessages.SetMsgFromCSharp(0, 9, msgNr, msgType, 0, 0, 0.0, text);
            if (show)
                VELRETORMessageBox.Show(this, text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                TouchForm.EventNewWindow -= new TouchForm.EventNewWindowDelegate(TouchForm_EventNewWindow);
                VELRETOREventClass.EventSetMsgFromCSharp -= VELRETOREventClass_EventSetMsgFromCSharp;
                VELRETOREventClass.EventSetMsgFromLogStatus -= VELRETOREventClass_EventSetMsgFromLogStatus;
                AlnoTo.Common.State.EventDemoMode -= State_EventDemoMode;
                AlnoTo.Common.State.EventEmg -= State_EventEmg;
                AlnoTo.Channel.Programs.EventProgramRun -= Programs_EventProgramRun;
                AlnoTo.Channel.TimersCounters.EventPartsCount -= TimersCounters_EventPartsCount;
                AlnoTo.AutoRefresh.RunRefreshThread = false;
                foreach (Control screen in screens.ToArray())
                {
                    if (screen is TouchForm)
                        ((TouchForm)screen).CloseItReally();   // the screens' own clean-up (their static events)
                    screen.Dispose();
                }
                if (paramClass != null)
                    paramClass.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
