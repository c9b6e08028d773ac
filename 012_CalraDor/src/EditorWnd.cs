/*
 * Hosts a text editor window for program files inside a touch form. It loads and saves the file
 * named by the form's Comment, runs a soft-key menu tree of edit, search, insert, numbering and
 * file-property commands, and gates saving and attribute changes by a security level. Opening is
 * deferred: until ShowWindow has run once, the Comment setter only stores the name; after that,
 * any new Comment reopens at once through SetOpenFile. Both save commands call SaveVerify against
 * the mask built by SetSecurity before handing the text to VELRETOREditor.SaveFile. Search and
 * replace share a bottom bar with the editor, and longer runs go to a SearchEditorClass worker
 * thread bracketed by VisibleSearchStart and VisibleSearchEnd.
 */
namespace CalraDor
{
    using TelmeDor;
    using AlnoTo;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Derives from TouchForm. The protected menu items and the virtual hooks SetProgramName,
    /// GetStockCode, GetToffsetCom, miInsCoord_Command and velretorEditor_EventClickStatus let a
    /// subclass supply program start, wizard text and tool comments; here they are empty or fixed.
    /// </summary>
    public class EditorWnd: TouchForm
    {
        /// <summary>
        /// Backing delegate for EventSaveChange. EventSaveChangeFire invokes it with an identifier
        /// and a message text after each save attempt and after each security refusal.
        /// </summary>
        private EventSaveChangeDelegate _save;
        /// <summary>
        /// Selects how Replace All and renumbering run. While true, Replace All calls
        /// velretorEditor.Replace synchronously and renumbering hands its worker a copy of the
        /// text. While false, Replace All sets SearchAllStart and starts the worker thread, and
        /// renumbering passes a null text.
        /// </summary>
        private bool bFastReplaceText = true;
        /// <summary>
        /// True until the first ShowWindow. While it is set, the Comment setter only records the
        /// name. OnHandleDestroyed sets it again, so the next show reloads the file.
        /// </summary>
        private bool bFirstPaint = true;
        /// <summary>
        /// Set at the end of OnLoad and cleared in OnHandleDestroyed. Together with bFirstPaint it
        /// decides whether a Comment change opens the file immediately.
        /// </summary>
        private bool bLoad;
        /// <summary>
        /// MDI mode flag. Change it only through the EditorForMDI setter, so that the caption
        /// prefix, the File menu and the run item follow it.
        /// </summary>
        private bool bEditorForMDI;
        /// <summary>
        /// Direction of the last search, true for backwards. New SearchEditorClass workers and
        /// velretorEditor.Replace receive it, and PerformSetSelectedText reselects from the old
        /// start while it is set.
        /// </summary>
        private bool searchPrev;
        /// <summary>
        /// Last state applied by EnableButton. Repeated key events with the same state then neither
        /// touch the menu items again nor refresh the soft keys.
        /// </summary>
        private bool bEnableMI;
        /// <summary>
        /// Set true right after a successful load or save and cleared by the first text change.
        /// miFileSave_Command does nothing while it is true. In MDI mode, the change that clears it
        /// also triggers an immediate SaveFile(false, ...) in the text-changed handler.
        /// </summary>
        private bool bNoSaved;
        /// <summary>
        /// Records whether the option check in the constructor passed. miWizardOn_Command needs
        /// both this flag and a fresh check before it changes WizardOn.
        /// </summary>
        private bool LorleToENa;
        /// <summary>
        /// Last window width and height seen by OnResize, used to skip relayout when the size has
        /// not changed.
        /// </summary>
        private int oldwidth;
        private int oldheight;
        /// <summary>
        /// Zero-based channel passed to SetProgramName. OnLoad resets it to 0, and miListAut_Click
        /// sets it from the clicked per-channel item.
        /// </summary>
        private int iChannelNr;
        /// <summary>
        /// Text given back to the File menu when MDI mode is switched off.
        /// </summary>
        protected string strOldName = "";
        /// <summary>
        /// Caption prefix: "MDI " in MDI mode, empty otherwise. Every caption built here starts
        /// with it, except the ones set by miFileNew_Command.
        /// </summary>
        private string strMDI = "";
        /// <summary>
        /// Static, so the setting is shared by every EditorWnd. miEnCommFromT_Command writes it,
        /// and OnActivated copies it back into the menu check, so each window shows the current
        /// value when it becomes active.
        /// </summary>
        public static bool EnabledTcommentFromTValue = false;
        /// <summary>
        /// Controls of the search and replace bar. They are created once and only added to or
        /// removed from ClientPanel by SearchEnable, so the typed search and replacement texts
        /// persist between openings of the bar.
        /// </summary>
        private Label labelWhat = new Label();
        private Label labelWhereto = new Label();
        private NumericTextBox textBoxWhat = new NumericTextBox();
        private NumericTextBox textBoxWhereto = new NumericTextBox();
        /// <summary>
        /// One slot per configured channel. The constructor fills it with nulls so that OnLoad can
        /// store each per-channel run item at its channel index.
        /// </summary>
        private List<VelretorMenuItem> miListAut;
        /// <summary>
        /// Renumber dialog, created on first use and recreated after it has been disposed.
        /// </summary>
        private RenumberForm fRenumber;
        /// <summary>
        /// Set of file attributes an existing file may carry and still be overwritten at the
        /// current security level. SetSecurity builds it and SaveVerify tests it.
        /// </summary>
        private FileAttributes secFileAttrib;
        /// <summary>
        /// Thread of the current Replace All or renumbering worker. A new run aborts the previous
        /// thread before replacing it.
        /// </summary>
        private Thread tSearch;
        /// <summary>
        /// Worker of the last Replace All or renumbering run. Setting its WorkBreak asks it to
        /// stop; this happens on cancel, on closing, on handle loss and before each new run.
        /// </summary>
        private SearchEditorClass searchClass;
        /// <summary>
        /// Path of the file currently in the editor, empty for an unnamed text. The save handlers
        /// change it tentatively and restore the previous value when verification or writing fails.
        /// </summary>
        private string fileName = "";
        /// <summary>
        /// Security level at which SetSecurity switches saving off entirely.
        /// </summary>
        private int securityMax = 5;
        /// <summary>
        /// Current security level from SetSecurity. Higher values allow fewer attributes and
        /// locations, and the property handlers compare against it.
        /// </summary>
        private int securityValue = 5;
        /// <summary>
        /// All attributes SaveVerify considers. Attributes outside this mask on an existing file
        /// never block a save.
        /// </summary>
        private static FileAttributes secFileAttribMax = FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System | FileAttributes.Archive | FileAttributes.Normal | FileAttributes.Compressed;
        /// <summary>
        /// Becomes false when the level reaches securityMax. Both save commands then refuse and
        /// report the level.
        /// </summary>
        private bool enableSave = true;
        /// <summary>
        /// Directory prefix inside which SaveVerify accepts a file at any security level.
        /// </summary>
        private string strWritePath = Config.PathProgramPrimaryName;
        public int GroupIndex = -1;
        /// <summary>
        /// Middle font size. The small and large presets are this minus and plus 3, so 10, 13 and
        /// 16 points.
        /// </summary>
        private float defaultSize = 13f;
        /// <summary>
        /// Delegate fields pointing at the Perform* methods. The constructor assigns them and
        /// OnClosed clears them. They give code holding this window handles for reading and
        /// changing the editor's text and selection.
        /// </summary>
        public SearchReadyDelegate SearchReady;
        public SetSelectedTextDelegate SetSelectedText;
        public GetSelectedTextDelegate GetSelectedText;
        public GetIndexofDelegate GetIndexOfPrev;
        public GetIndexofLastDelegate GetLastIndexOf;
        public SetSelectPropDelegate SetSelectProp;
        public SetMessageDelegate SetMessage;
        public GetCharDelegate GetChar;
        private VELRETORFontDialog velretorFontDialog;
        private IContainer components;
        private FileDialogOpenNew velretorOpenFileDialog;
        private FileDialogSaveNew velretorSaveFileDialog;
        private VELRETOREditor velretorEditor;
        protected VelretorMenuItem miFile;
        protected VelretorMenuItem miFileNew;
        protected VelretorMenuItem miFileOpen;
        protected VelretorMenuItem miFileSave;
        protected VelretorMenuItem miFileSaveas;
        protected VelretorMenuItem miEdit;
        protected VelretorMenuItem miEditUndo;
        protected VelretorMenuItem miEditCut;
        protected VelretorMenuItem miEditCopy;
        protected VelretorMenuItem miEditPaste;
        protected VelretorMenuItem miEditSelAll;
        protected VelretorMenuItem miEdit6;
        protected VelretorMenuItem miEditSelLine;
        protected VelretorMenuItem miEditSearch;
        protected VelretorMenuItem miWizard;
        protected VelretorMenuItem miSearchNext;
        protected VelretorMenuItem miSearchLast;
        protected VelretorMenuItem miSearchRepl;
        protected VelretorMenuItem miSearchReplAll;
        protected VelretorMenuItem miSearchCancel;
        protected VelretorMenuItem miSearchLower;
        protected VelretorMenuItem miCheckCRLF;
        protected VelretorMenuItem miSearchCRLF;
        protected VelretorMenuItem miSearchCRLFrepl;
        protected VelretorMenuItem miInsert;
        protected VelretorMenuItem miInsMix;
        protected VelretorMenuItem miInsData;
        protected VelretorMenuItem miInsNumber;
        protected VelretorMenuItem miInsDate;
        protected VelretorMenuItem miInsWhile;
        protected VelretorMenuItem miInsDO;
        protected VelretorMenuItem miInsEND;
        protected VelretorMenuItem miInsBprnt;
        protected VelretorMenuItem miInsDprnt;
        protected VelretorMenuItem miInsPopen;
        protected VelretorMenuItem miInsPclos;
        protected VelretorMenuItem miInsFopen;
        protected VelretorMenuItem miInsFclos;
        protected VelretorMenuItem miInsSetvn;
        protected VelretorMenuItem miInsAx;
        protected VelretorMenuItem miInsAxnum;
        protected VelretorMenuItem miInsCond;
        protected VelretorMenuItem miInsIF;
        protected VelretorMenuItem miInsLT;
        protected VelretorMenuItem miInsLE;
        protected VelretorMenuItem miInsEQ;
        protected VelretorMenuItem miInsNE;
        protected VelretorMenuItem miInsGE;
        protected VelretorMenuItem miInsGT;
        protected VelretorMenuItem miInsGOTO;
        protected VelretorMenuItem miInsTHEN;
        protected VelretorMenuItem miIns10;
        protected VelretorMenuItem miInsOpr;
        protected VelretorMenuItem miInsABS;
        protected VelretorMenuItem miInsBIN;
        protected VelretorMenuItem miInsBCD;
        protected VelretorMenuItem miInsFIX;
        protected VelretorMenuItem miInsFUP;
        protected VelretorMenuItem miInsNOT;
        protected VelretorMenuItem miInsOR;
        protected VelretorMenuItem miInsXOR;
        protected VelretorMenuItem miInsAND;
        protected VelretorMenuItem miInsMOD;
        protected VelretorMenuItem miInsFnc;
        protected VelretorMenuItem miInsSIN;
        protected VelretorMenuItem miInsCOS;
        protected VelretorMenuItem miInsTAN;
        protected VelretorMenuItem miInsEXP;
        protected VelretorMenuItem miInsASIN;
        protected VelretorMenuItem miInsACOS;
        protected VelretorMenuItem miInsATAN;
        protected VelretorMenuItem miInsLN;
        protected VelretorMenuItem miInsSQRT;
        protected VelretorMenuItem miInsCoord;
        protected VelretorMenuItem miNr;
        protected VelretorMenuItem miNrRenum;
        protected VelretorMenuItem miNrCancel;
        protected VelretorMenuItem miNr2;
        protected VelretorMenuItem miNr3;
        protected VelretorMenuItem miNrAuto;
        protected VelretorMenuItem miRunAut;
        protected VelretorMenuItem miEdit7;
        protected VelretorMenuItem miEdit8;
        protected VelretorMenuItem miProp;
        protected VelretorMenuItem miPropArchive;
        protected VelretorMenuItem miPropRead;
        protected VelretorMenuItem miPropHidden;
        protected VelretorMenuItem miPropSystem;
        protected VelretorMenuItem miEditOp2;
        protected VelretorMenuItem miEditOp3;
        protected VelretorMenuItem miEditOp4;
        protected VelretorMenuItem miEditOp5;
        protected VelretorMenuItem miEditOp6;
        protected VelretorMenuItem miEditOp7;
        protected VelretorMenuItem miEditOp8;
        protected VelretorMenuItem miEditOpFont;
        protected VelretorMenuItem miEditOpHelp;
        protected VelretorMenuItem miSetSmall;
        protected VelretorMenuItem miSetMiddle;
        protected VelretorMenuItem miSetBlock;
        protected VelretorMenuItem miSetCustom;
        protected VelretorMenuItem miSetBlockBreak;
        protected VelretorMenuItem miEditComm;
        protected VelretorMenuItem miEditCommUn;
        protected VelretorMenuItem miWizardOn;
        protected VelretorMenuItem miWizardAutSize;
        protected VelretorMenuItem miEnCommFromT;
        protected VelretorMenuItem miScriptErrorSupressed;

        /// <summary>
        /// Protected event a subclass can subscribe to. Handlers receive an identifier and a
        /// message describing each save result or refusal.
        /// </summary>
        protected event EventSaveChangeDelegate EventSaveChange
        {
            add
            {
                this._save += value;
            }
            remove
            {
                this._save -= value;
            }
        }

        /// <summary>
        /// Wires the editor, the search bar and the dialogs, sets the font preset checks and
        /// restores the wizard settings from the registry. InitializeComponent must run first: the
        /// dialogs, the editor and all menu items it creates are used by every later line.
        /// miListAut is filled with one null per channel for OnLoad.
        /// </summary>
        public EditorWnd()
        {
            this.InitializeComponent();
            base.SetMultiChannel = false;
            this.AutoDrawCaption = false;
            base.FormClass = FormClassEnum.Editor;
            this.captionBar.MoveBtnVisible = true;
            this.SearchReady = new SearchReadyDelegate(this.PerformSearchReady);
            this.GetSelectedText = new GetSelectedTextDelegate(this.PerformGetSelectedText);
            this.SetSelectedText = new SetSelectedTextDelegate(this.PerformSetSelectedText);
            this.GetIndexOfPrev = new GetIndexofDelegate(this.PerformGetIndexof);
            this.GetLastIndexOf = new GetIndexofLastDelegate(this.PerformGetLastIndexOf);
            this.SetSelectProp = new SetSelectPropDelegate(this.PerformSetSelectProp);
            this.SetMessage = new SetMessageDelegate(this.PerformSetMessage);
            this.GetChar = new GetCharDelegate(this.PerformGetChar);
            this.labelWhat.Font = new Font(Config.FontNameForm, 10f, Config.FontStyleText);
            this.labelWhereto.Font = new Font(Config.FontNameForm, 10f, Config.FontStyleText);
            this.textBoxWhat.Font = new Font(Config.FontNameForm, 10f, Config.FontStyleText);
            this.textBoxWhereto.Font = new Font(Config.FontNameForm, 10f, Config.FontStyleText);
            // The bar sits at the bottom of the client area, one text box high. OnResize
            // recomputes these positions whenever the window size actually changes.
            this.labelWhat.Bounds = new Rectangle(2, (base.ClientSizeMain.Height - this.textBoxWhat.Height), 100, this.textBoxWhat.Height);
            this.labelWhereto.Bounds = new Rectangle((this.textBoxWhereto.Location.X - this.labelWhereto.Width), (base.ClientSizeMain.Height - this.textBoxWhat.Height), 100, this.textBoxWhat.Height);
            this.labelWhat.Text = ResourceMain.EditorReplaceWhat;
            this.labelWhereto.Text = ResourceMain.EditorReplaceWhereto;
            this.textBoxWhat.Bounds = new Rectangle((this.labelWhat.Location.X + this.labelWhat.Width), ((base.ClientSizeMain.Height - this.textBoxWhat.Height) - 2), 80, 0x17);
            // The replacement box is right-aligned with a 2-pixel margin and is 80 pixels wide,
            // matching the search box on the left.
            this.textBoxWhereto.Bounds = new Rectangle(((base.ClientSizeMain.Width - 80) - 2), ((base.ClientSizeMain.Height - this.textBoxWhat.Height) - 2), 80, 0x17);
            this.textBoxWhat.AllEnabled = true;
            this.textBoxWhereto.AllEnabled = true;
            this.textBoxWhat.Name = "textBoxWhat";
            this.textBoxWhereto.Name = "textBoxWhereto";
            this.textBoxWhat.KeyPress += new KeyPressEventHandler(this.textBoxWhat_KeyPress);
            this.textBoxWhat.KeyDown += new KeyEventHandler(this.textBoxWhat_KeyDown);
            this.textBoxWhat.KeyUp += new KeyEventHandler(this.textBoxWhat_KeyUp);
            this.textBoxWhereto.KeyDown += new KeyEventHandler(this.textBoxWhereto_KeyDown);
            this.textBoxWhereto.KeyUp += new KeyEventHandler(this.textBoxWhereto_KeyUp);
            this.textBoxWhat.GotFocus += new EventHandler(this.textboxReplace_GotFocus);
            this.textBoxWhereto.GotFocus += new EventHandler(this.textboxReplace_GotFocus);
            this.velretorFontDialog = new VELRETORFontDialog(this);
            this.velretorOpenFileDialog.SetParentForm(this);
            this.velretorSaveFileDialog.SetParentForm(this);
            this.velretorEditor.EventTextChanged += new EventHandler(this.velretorEditor_EventTextChanged);
            this.velretorEditor.EventClickStatus += new EventHandler(this.velretorEditor_EventClickStatus);
            this.velretorEditor.EventReplaceAbort += new EventHandler(this.velretorEditor_EventReplaceAbort);
            this.velretorEditor.KeyDown += new KeyEventHandler(this.velretorEditor_KeyDown);
            this.velretorEditor.EventSelectionChanged += new VELRETOREditor.EventSelChangedDelegate(this.velretorEditor_EventSelectionChanged);
            this.velretorEditor.MacroEditorEvent += new VELRETOREditor.MacroEditorDelagate(this.velretorEditor_MacroEditorEvent);
            base.EventFirstActivated += new VELRETORFormPanel.EventFirstActivatedDelegate(this.EditorWnd_EventFirstActivated);
            this.velretorEditor.TurningCycleEvent += new VELRETOREditor.delTurningCycleDlg(this.VelretorEditor_TurningCycleEvent1);
            base.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
            this.fileName = "";
            this.miListAut = new List<VelretorMenuItem>();
            for (int i = 0; i < Config.NumberOfChannels; i++)
            {
                this.miListAut.Add(null);
            }
            this.miSetBlockBreak.Checked = this.velretorEditor.WordWrap;
            // Marks the size preset that matches the current font. With defaultSize 13, a 10-point
            // font checks miSetSmall; a size outside the three presets leaves all of them
            // unchecked.
            if (this.miSetSmall != null)
            {
                this.miSetSmall.Checked = base.Font.Size == (this.defaultSize - 3f);
                this.miSetMiddle.Checked = base.Font.Size == this.defaultSize;
                this.miSetBlock.Checked = base.Font.Size == (this.defaultSize + 3f);
            }
            this.miSearchCRLF.Text = ResourceMain.EditorLooking + " " + ResourceMain.EditorCRLF;
            this.miSearchCRLFrepl.Text = ResourceMain.EditorLookingChange + " " + ResourceMain.EditorCRLF;
            base.ServiceWindow = true;
            base.SendShowKeyboardVisible = true;
            this.velretorOpenFileDialog.FileName = "";
            this.velretorOpenFileDialog.Filter = CommonText.TextFilesFilterPrg + @"|" + CommonText.TextFilesFilterVelretor + @"|" + CommonText.TextFilesFilterTxt + @"|" + CommonText.TextFilesFilterAll;
            this.velretorSaveFileDialog.FileName = "";
            this.velretorSaveFileDialog.Filter = CommonText.TextFilesFilterPrg + @"|" + CommonText.TextFilesFilterVelretor + @"|" + CommonText.TextFilesFilterTxt;
            this.SetMyFormStyle();
            try
            {
                // Runs only when the HTML option is off and miWizard is in the main menu. The two
                // wizard toggles are removed and two blank items are added, so the number of main
                // menu entries stays the same.
                if ((Config.EnabledMyNCThtml != this.mainMenuVELRETOR.MenuItems.Contains(this.miWizard)) && !Config.EnabledMyNCThtml)
                {
                    this.mainMenuVELRETOR.MenuItems.Remove(this.miWizardOn);
                    this.mainMenuVELRETOR.MenuItems.Remove(this.miWizardAutSize);
                    this.mainMenuVELRETOR.MenuItems.Add(new VelretorMenuItem());
                    this.mainMenuVELRETOR.MenuItems.Add(new VelretorMenuItem());
                }
            }
            catch
            {
            }
            this.miScriptErrorSupressed.Enabled = Config.EnabledMyNCThtml;
            if (Config.EnabledMyNCThtml)
            {
                this.miWizardOn.Checked = this.ReadRegistry("WizardOn");
                // The wizard is only switched on when the option check passes. LorleToENa
                // remembers the result for miWizardOn_Command, and the menu shows the stored
                // checkbox state either way.
                if (AlnoTo.Common.State.CheckOption(10, 12, -1))
                {
                    this.velretorEditor.WizardOn = this.miWizardOn.Checked;
                    this.LorleToENa = true;
                }
                else
                {
                    this.velretorEditor.WizardOn = false;
                    this.LorleToENa = false;
                }
                this.miWizardAutSize.Checked = this.ReadRegistry("WizardAutSize");
                this.velretorEditor.WizardAutSize = this.miWizardAutSize.Checked;
                this.miScriptErrorSupressed.Checked = this.ReadRegistry("ScriptErrorSupressed");
                this.velretorEditor.ScriptErrorSupressed = this.miScriptErrorSupressed.Checked;
            }
        }

        /// <summary>
        /// Raises the save event; with no subscriber it does nothing.
        /// </summary>
        private void EventSaveChangeFire(int identifier, string saveFilename)
        {
            if (this._save != null)
                this._save(identifier, saveFilename);
        }

        /// <summary>
        /// Write-only pass-through to the editor's SearchAllStart flag.
        /// </summary>
        public bool SearchAllStart
        {
            set { this.velretorEditor.SearchAllStart = value; }
        }

        /// <summary>
        /// Reads the string value "Checked" under Config.RegistryPathName plus regkey. Only the
        /// exact text "true" yields true; a missing key, a missing or different value, or any
        /// exception gives false.
        /// </summary>
        private bool ReadRegistry(string regkey)
        {
            try
            {
                RegistryKey subKey = Config.RkeyMain.OpenSubKey(Config.RegistryPathName + @"\" + regkey);
                if (subKey != null)
                {
                    string checkedValue = (string)subKey.GetValue("Checked");
                    subKey.Close();
                    if (checkedValue == "true")
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Answers the editor's turning-cycle request with a modal G76Form seeded with the input
        /// text, and returns the form's OutString once the dialog closes.
        /// </summary>
        private string VelretorEditor_TurningCycleEvent1(int code, string iInput)
        {
            using (var f = new G76Form { Inputstring = iInput })
            {
                f.ShowDialog();
                return f.OutString;
            }
        }

        /// <summary>
        /// Opens a MacroEditorWnd for the given text and URL and returns the result of
        /// ShowFromEditor. The window is disposed when the using block ends.
        /// </summary>
        private string velretorEditor_MacroEditorEvent(string iInputString, string iUrl)
        {
            using (MacroEditorWnd wnd = new MacroEditorWnd())
            {
                return wnd.ShowFromEditor(iInputString, iUrl);
            }
        }

        /// <summary>
        /// Empty override, so the base class's resize step does not run for this window; OnResize
        /// does the layout itself.
        /// </summary>
        public override void DoResizeControls()
        {
        }

        /// <summary>
        /// Empty override, so the base class's size storing does not run here.
        /// </summary>
        public override void StoreOriginalSizes()
        {
        }

        /// <summary>
        /// Applies the base style first and the editor colours second, so a theme change also
        /// reaches the editor and the search bar.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            this.SetMyFormStyle();
        }

        /// <summary>
        /// Editor text and the two text boxes get the display's edit colours, while the editor
        /// frame and the labels take the form's colours. Layout is suspended so all changes apply
        /// in one pass.
        /// </summary>
        private void SetMyFormStyle()
        {
            base.SuspendLayout();
            this.velretorEditor.ColorTextBack = Display.ColorEditBack;
            this.velretorEditor.ColorTextFore = Display.ColorEditText;
            this.velretorEditor.BackColor = base.BackColor;
            this.velretorEditor.ForeColor = base.ForeColor;
            this.textBoxWhat.BackColor = Display.ColorEditBack;
            this.textBoxWhat.ForeColor = Display.ColorEditText;
            this.textBoxWhereto.BackColor = Display.ColorEditBack;
            this.textBoxWhereto.ForeColor = Display.ColorEditText;
            this.labelWhat.BackColor = base.BackColor;
            this.labelWhat.ForeColor = base.ForeColor;
            this.labelWhereto.BackColor = base.BackColor;
            this.labelWhereto.ForeColor = base.ForeColor;
            base.ResumeLayout();
        }

        /// <summary>
        /// Switching MDI on turns the File menu into a direct command that saves through
        /// miFile_Command, labelled like Save. Switching off restores a normal submenu labelled
        /// with strOldName. The run command is disabled in MDI mode, and setting the current value
        /// again does nothing.
        /// </summary>
        public bool EditorForMDI
        {
            get
            {
                return this.bEditorForMDI;
            }
            set
            {
                if (this.bEditorForMDI != value)
                {
                    this.bEditorForMDI = value;
                    if (value)
                    {
                        this.strMDI = "MDI ";
                        this.miFile.Type = VelretorMenuItem.tItemMode.Command;
                        this.miFile.Text = this.miFileSave.Text;
                    }
                    else
                    {
                        this.strMDI = "";
                        this.miFile.Type = VelretorMenuItem.tItemMode.Normal;
                        this.miFile.Text = this.strOldName;
                    }
                    this.miRunAut.Enabled = !this.bEditorForMDI;
                }
            }
        }

        /// <summary>
        /// Encodes MDI mode in the sign. A negative value switches MDI on and maps -n to n-10,
        /// clamped at 0: -25 gives caret 15, and -5 gives 0. A value of zero or more switches MDI
        /// off and is used as is. The result becomes the editor's initial caret position.
        /// </summary>
        public void SetCurrentPos(int caretPos)
        {
            if (caretPos < 0)
            {
                this.EditorForMDI = true;
                caretPos *= -1;
                caretPos -= 10;
                if (caretPos < 0)
                {
                    caretPos = 0;
                }
            }
            else
            {
                this.EditorForMDI = false;
            }
            // The caret position is only stored in the editor here; the caret is scrolled into
            // view later, on first activation or after a load.
            this.InitStartPos = caretPos;
        }

        public int InitStartPos
        {
            get
            {
                return this.velretorEditor.InitStartPos;
            }
            set
            {
                this.velretorEditor.InitStartPos = value;
            }
        }

        /// <summary>
        /// Scrolls the caret into view on first activation. Errors from the editor are ignored.
        /// </summary>
        private void EditorWnd_EventFirstActivated(Control sender)
        {
            try
            {
                this.velretorEditor.ScrollToCaret();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes key events of the replacement box on to the soft-key form when one exists.
        /// </summary>
        private void textBoxWhereto_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.softkeyForm != null)
            {
                this.softkeyForm.OnKeyUp(sender, e);
            }
        }

        private void textBoxWhereto_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.softkeyForm != null)
            {
                this.softkeyForm.OnKeyDown(sender, e);
            }
        }

        /// <summary>
        /// Focusing either search box on an inactive window activates it first through ShowWindow.
        /// On the very first show, that also loads the file.
        /// </summary>
        private void textboxReplace_GotFocus(object sender, EventArgs e)
        {
            if (!base.Activ)
            {
                this.ShowWindow();
            }
        }

        /// <summary>
        /// Enter without Alt searches forward for the search box text, so searching can be repeated
        /// from the keyboard. The key still goes on to the soft-key form.
        /// </summary>
        private void textBoxWhat_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return) && !e.Alt)
            {
                this.SearchNext(this.textBoxWhat.Text);
            }
            if (this.softkeyForm != null)
            {
                this.softkeyForm.OnKeyDown(sender, e);
            }
        }

        /// <summary>
        /// KeyUp sees the final text, so the search and replace commands stay enabled only while
        /// the search box is not empty.
        /// </summary>
        private void textBoxWhat_KeyUp(object sender, KeyEventArgs e)
        {
            this.EnableButton(this.textBoxWhat.Text.Length != 0);
            if (this.softkeyForm != null)
            {
                this.softkeyForm.OnKeyUp(sender, e);
            }
        }

        /// <summary>
        /// KeyPress arrives before the character reaches the box and so sees the old text; the
        /// KeyUp handler then applies the new length.
        /// </summary>
        private void textBoxWhat_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.EnableButton(this.textBoxWhat.Text.Length != 0);
        }

        private void velretorEditor_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Updates the four search commands only when the state differs from bEnableMI. Because
        /// bEnableMI starts false, a first call with false leaves the items as they were created.
        /// </summary>
        private void EnableButton(bool enable)
        {
            if (this.bEnableMI != enable)
            {
                this.miSearchReplAll.Enabled = enable;
                this.miSearchRepl.Enabled = enable;
                this.miSearchLast.Enabled = enable;
                this.miSearchNext.Enabled = enable;
                this.bEnableMI = enable;
                if (this.softkeyForm != null)
                {
                    this.softkeyForm.softkey.ChangeText();
                }
            }
        }

        /// <summary>
        /// Shows or hides the bottom search bar. When shown, the editor shrinks by one text-box
        /// height plus 2 pixels. Each of the four controls is added or removed only if its presence
        /// differs, so repeated calls add nothing twice. Focus moves to the search box or back to
        /// the editor.
        /// </summary>
        public void SearchEnable(bool enable)
        {
            if (enable)
            {
                this.velretorEditor.Size = new Size(base.ClientSizeMain.Width, ((base.ClientSizeMain.Height - this.textBoxWhat.Height) - 2));
            }
            else
            {
                this.velretorEditor.Size = new Size(base.ClientSizeMain.Width, base.ClientSizeMain.Height);
            }
            if (base.ClientPanel.Controls.Contains(this.labelWhat) != enable)
            {
                if (enable)
                {
                    base.ClientPanel.Controls.Add(this.labelWhat);
                }
                else
                {
                    base.ClientPanel.Controls.Remove(this.labelWhat);
                }
            }
            if (base.ClientPanel.Controls.Contains(this.textBoxWhat) != enable)
            {
                if (enable)
                {
                    base.ClientPanel.Controls.Add(this.textBoxWhat);
                }
                else
                {
                    base.ClientPanel.Controls.Remove(this.textBoxWhat);
                }
            }
            if (base.ClientPanel.Controls.Contains(this.textBoxWhereto) != enable)
            {
                if (enable)
                {
                    base.ClientPanel.Controls.Add(this.textBoxWhereto);
                }
                else
                {
                    base.ClientPanel.Controls.Remove(this.textBoxWhereto);
                }
            }
            if (base.ClientPanel.Controls.Contains(this.labelWhereto) != enable)
            {
                if (enable)
                {
                    base.ClientPanel.Controls.Add(this.labelWhereto);
                }
                else
                {
                    base.ClientPanel.Controls.Remove(this.labelWhereto);
                }
            }
            if (enable)
            {
                // A selection without a line break becomes the search text. A multi-line selection
                // leaves the previous search text in place.
                if ((this.velretorEditor.SelectionLength > 0) && (this.velretorEditor.SelectedText.IndexOf("\n") == -1))
                {
                    this.textBoxWhat.Text = this.velretorEditor.SelectedText;
                }
                this.EnableButton(this.textBoxWhat.Text.Length != 0);
                this.textBoxWhat.SelectAll();
                this.textBoxWhat.Focus();
            }
            else
            {
                this.velretorEditor.Focus();
            }
        }

        /// <summary>
        /// Marks the caption with an asterisk on every change and clears bNoSaved, so the next save
        /// command writes. In MDI mode, the first change after a load or save writes the file at
        /// once with SaveFile(false, fileName) and shows TextError on failure.
        /// </summary>
        private void velretorEditor_EventTextChanged(object sender, EventArgs e)
        {
            if (this.fileName.Length > 0)
            {
                base.Text = this.strMDI + ResourceMain.EditorCaption + this.fileName + "*";
            }
            else
            {
                base.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname + "*";
            }
            if (this.bEditorForMDI && (this.bNoSaved && !this.velretorEditor.SaveFile(false, this.fileName)))
            {
                VELRETORMessageBox.Show(this, this.velretorEditor.TextError);
            }
            this.bNoSaved = false;
        }

        /// <summary>
        /// When a selection change reports 0 or more, or -22, and this window is active with a
        /// soft-key menu shown, the menu switches to Edit unless Edit or Search is already showing.
        /// The soft-key labels are then refreshed.
        /// </summary>
        private void velretorEditor_EventSelectionChanged(Control sender, int value, bool bymouse)
        {
            if ((value >= 0) || (value == -22))
            {
                if ((this.skeyAllMenu.ActiveMenu != null) && base.Activ)
                {
                    if ((this.skeyAllMenu.ActiveMenu != this.miEdit) && (this.skeyAllMenu.ActiveMenu != this.miEditSearch))
                    {
                        this.skeyAllMenu.ActiveMenu = this.miEdit;
                    }
                    if (this.softkeyForm != null)
                    {
                        this.softkeyForm.softkey.ChangeText();
                    }
                }
            }
        }

        /// <summary>
        /// Virtual, so a subclass can handle clicks on the editor's status area differently. Here a
        /// mode click saves, and an overwrite click puts the editor back into insert mode.
        /// </summary>
        protected virtual void velretorEditor_EventClickStatus(object sender, EventArgs e)
        {
            if (this.velretorEditor.GetChangeModeClick())
            {
                this.miFileSave_Command();
            }
            if (this.velretorEditor.GetChangeOverClick())
            {
                this.velretorEditor.SetInsertMode();
            }
        }

        /// <summary>
        /// An abort raised by the editor runs the same path as the Cancel search command.
        /// </summary>
        private void velretorEditor_EventReplaceAbort(object sender, EventArgs e)
        {
            this.miSearchCancel_Command();
        }

        /// <summary>
        /// Derives both save permission and the allowed attribute mask from the level. Starting
        /// from the full mask, levels above 0 drop System, above 1 also Hidden, and above 3 also
        /// Archive and ReadOnly; XOR clears each bit because the full mask has it set. Example:
        /// level 2 keeps ReadOnly, Archive, Normal and Compressed, so SaveVerify refuses a Hidden
        /// file. Levels of 5 (securityMax) or more disable saving.
        /// </summary>
        public void SetSecurity(int securityLevel)
        {
            this.securityValue = securityLevel;
            if (securityLevel >= this.securityMax)
            {
                this.enableSave = false;
            }
            else
            {
                this.enableSave = true;
            }
            this.secFileAttrib = FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System | FileAttributes.Archive | FileAttributes.Normal | FileAttributes.Compressed;
            if (this.securityValue > 0)
            {
                this.secFileAttrib ^= FileAttributes.System;
                if (this.securityValue > 1)
                {
                    this.secFileAttrib ^= FileAttributes.Hidden;
                    if (this.securityValue > 3)
                    {
                        this.secFileAttrib ^= FileAttributes.Archive;
                        this.secFileAttrib ^= FileAttributes.ReadOnly;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles attr on the file named by Comment: if every bit of attr is set it is cleared,
        /// otherwise it is set. The path must pass SaveVerify first. A missing file still returns
        /// true with nothing changed. Errors are logged and shown and return false, as does an
        /// empty Comment, and the property handlers then flip their check mark back.
        /// </summary>
        public bool SetAttributes(FileAttributes attr)
        {
            if (base.Comment.Length > 0)
            {
                try
                {
                    if (!this.SaveVerify(base.Comment))
                    {
                        return false;
                    }
                    FileInfo info = new FileInfo(base.Comment);
                    if (info.Exists)
                    {
                        if ((info.Attributes & attr) == attr)
                        {
                            info.Attributes &= ~attr;
                        }
                        else
                        {
                            info.Attributes |= attr;
                        }
                        VELRETOREventClass.EventFileModifiedFire(base.Comment, true);
                    }
                    return true;
                }
                catch (Exception exception)
                {
                    string message = exception.Message;
                    if (exception.InnerException != null)
                    {
                        message = message + " - " + exception.InnerException.Message;
                    }
                    VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 0x386, message);
                    VELRETORMessageBox.Show(this, message);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Decides whether the current security level allows writing strFullFileName. When it does
        /// not, it shows a message and returns false. Three checks run in order: location, the
        /// config directory, and the attributes of an existing file.
        /// </summary>
        private bool SaveVerify(string strFullFileName)
        {
            bool inWritePath = false;
            string strFullPath = Path.GetFullPath(strFullFileName);   // "Programs/../X" lies outside Programs
            // Prefix test: the first strWritePath.Length characters of the resolved path are
            // compared ordinally with strWritePath, so case and separators must match exactly. A
            // path shorter than the prefix is outside.
            if ((strFullPath.Length >= this.strWritePath.Length) && (strFullPath.Remove(this.strWritePath.Length, strFullPath.Length - this.strWritePath.Length) == this.strWritePath))
            {
                inWritePath = true;
            }
            // Outside the write path, levels above 1 accept only two kinds of name: one starting
            // with \Network\ whose parent is not the root, or one starting with \Hard Disk. These
            // tests use the name as passed, not the resolved path.
            if (!inWritePath && (this.securityValue > 1))
            {
                bool allowedDrive = false;
                DirectoryInfo directory = new DirectoryInfo(strFullFileName);
                if (strFullFileName.IndexOf(@"\Network\") == 0)
                {
                    if ((directory.Parent != null) && (directory.Parent.Name != @"\"))
                    {
                        allowedDrive = true;
                    }
                }
                if (strFullFileName.IndexOf(@"\Hard Disk") == 0)
                {
                    allowedDrive = true;
                }
                if (!allowedDrive)
                {
                    VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization + "\r\n" + string.Format(ResourceMain.EditorOnlyThisDir, this.strWritePath));
                    return false;
                }
            }
            int charIndex = -1;
            if (strFullFileName.Length > 0)
            {
                charIndex = strFullFileName.IndexOf(Config.PathNameConfig);
            }
            // At any level above 0, a name starting with the config directory may only be .txt or
            // .ini. The extension runs from the last dot and is lower-cased, so "SET.INI" passes
            // and a name without a dot is refused.
            if ((charIndex == 0) && (this.securityValue > 0))
            {
                string extension = "";
                charIndex = strFullFileName.LastIndexOf(".");
                if (charIndex > -1)
                {
                    extension = strFullFileName.Remove(0, charIndex).ToLower();
                }
                if ((extension != ".txt") && (extension != ".ini"))
                {
                    VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
                    return false;
                }
            }
            // A file that does not exist yet passes the attribute check.
            FileInfo info = new FileInfo(strFullFileName);
            if (!info.Exists)
            {
                return true;
            }
            // Only attributes inside secFileAttribMax count, and the save is allowed when none of
            // them lies outside secFileAttrib. Example: level 4 keeps only Normal and Compressed,
            // so a file with Archive set is refused and the refusal is reported through the save
            // event.
            FileAttributes attributes = info.Attributes & secFileAttribMax;
            if ((attributes & this.secFileAttrib) == attributes)
            {
                return true;
            }
            this.EventSaveChangeFire(0x7d, string.Concat(new object[] { ResourceMain.SaveFailed, ": ", ResourceMain.CopyNoAuthorization, " (", this.securityValue, ") '", info.FullName, "'" }));
            VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
            return false;
        }

        /// <summary>
        /// Holds the file name requested for this window, which SetOpenFile loads into the editor.
        /// </summary>
        public override string Comment
        {
            get
            {
                return base.Comment;
            }
            set
            {
                // Stores a new value, or the same empty value again while the editor holds text.
                // The file opens now only if OnLoad has run and ShowWindow has already done the
                // first load; otherwise that first ShowWindow opens it.
                if (((base.Comment.Length != value.Length) || (base.Comment != value)) || ((base.Comment.Length == 0) && (this.velretorEditor.TextLength > 0)))
                {
                    base.Comment = value;
                    if (this.bLoad && !this.bFirstPaint)
                    {
                        this.SetOpenFile();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the file named by Comment and syncs fileName, caption and property checks with it.
        /// After a named load, bNoSaved becomes true and the four attribute checks mirror the file;
        /// an empty name clears them. A failed open shows the editor's error but still copies
        /// Comment into fileName. If the search bar is not shown, the soft-key menu returns to its
        /// top level.
        /// </summary>
        private void SetOpenFile()
        {
            if (this.OpenFile(base.Comment))
            {
                if (base.Comment.Length > 0)
                {
                    this.bNoSaved = true;
                    FileAttributes attributes = new FileInfo(base.Comment).Attributes;
                    this.miPropArchive.Checked = (attributes & FileAttributes.Archive) == FileAttributes.Archive;
                    this.miPropSystem.Checked = (attributes & FileAttributes.System) == FileAttributes.System;
                    this.miPropRead.Checked = (attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                    this.miPropHidden.Checked = (attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
                    try
                    {
                        this.velretorEditor.ScrollToCaret();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    this.bNoSaved = false;
                    this.miPropArchive.Checked = false;
                    this.miPropSystem.Checked = false;
                    this.miPropRead.Checked = false;
                    this.miPropHidden.Checked = false;
                }
            }
            else
            {
                VELRETORMessageBox.Show(this, this.miFileOpen.Text + "\r\n" + this.velretorEditor.TextError);
            }
            this.fileName = base.Comment;
            if (this.fileName.Length > 0)
            {
                base.Text = this.strMDI + ResourceMain.EditorCaption + this.fileName;
            }
            else
            {
                base.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
            }
            if ((this.textBoxWhat == null) || !base.ClientPanel.Controls.Contains(this.textBoxWhat))
            {
                this.skeyAllMenu.bOperation = false;
                this.skeyAllMenu.ActiveMenu = this.skeyAllMenu.MenuValue;
            }
        }

        /// <summary>
        /// Applies the font to the form and to the editor, then updates the three preset checks; a
        /// 16-point font, for example, checks miSetBlock.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.velretorEditor.Font = value;
                if (this.miSetSmall != null)
                {
                    this.miSetSmall.Checked = base.Font.Size == (this.defaultSize - 3f);
                    this.miSetMiddle.Checked = base.Font.Size == this.defaultSize;
                    this.miSetBlock.Checked = base.Font.Size == (this.defaultSize + 3f);
                }
            }
        }

        /// <summary>
        /// Loads the text through the editor. Only on success does it update the caption and
        /// fileName.
        /// </summary>
        private bool OpenFile(string filename)
        {
            if (this.velretorEditor.OpenFile(filename))
            {
                if (filename.Length > 0)
                {
                    base.Text = this.strMDI + ResourceMain.EditorCaption + filename;
                }
                else
                {
                    base.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
                }
                this.fileName = filename;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ends the busy state of a search and clears the editor's SearchAllStart flag.
        /// </summary>
        private void PerformSearchReady()
        {
            this.VisibleSearchEnd();
            this.velretorEditor.SearchAllStart = false;
        }

        public void PerformSetSelectProp(int start, int length)
        {
            this.velretorEditor.Select(start, length);
        }

        public char PerformGetChar(int index)
        {
            return this.velretorEditor.GetCharText(index);
        }

        /// <summary>
        /// Resolves special start values before searching forward. Below -1 starts one past the
        /// selection start, -1 starts at it, and any other value is used directly. Example: with
        /// the selection at 40, a start of -2 searches from 41.
        /// </summary>
        public int PerformGetIndexof(string text, int start)
        {
            if (start < -1)
            {
                start = this.velretorEditor.SelectionStart + 1;
            }
            else if (start == -1)
            {
                start = this.velretorEditor.SelectionStart;
            }
            return this.velretorEditor.IndexOf(text, start);
        }

        /// <summary>
        /// Searches backward. A start below -1 begins one before the selection start; -1 and larger
        /// values are passed through unchanged.
        /// </summary>
        public int PerformGetLastIndexOf(string text, int start)
        {
            if (start < -1)
            {
                start = this.velretorEditor.SelectionStart - 1;
            }
            return this.velretorEditor.IndexOfLast(text, start);
        }

        /// <summary>
        /// Returns the editor's SelectedTextLower. The replace commands lower-case the search text
        /// when case is ignored and compare against this form.
        /// </summary>
        public string PerformGetSelectedText()
        {
            return this.velretorEditor.SelectedTextLower;
        }

        /// <summary>
        /// Replaces the selection. During a backward search it then reselects from the old start
        /// with Select(start, -1).
        /// </summary>
        public void PerformSetSelectedText(string text)
        {
            int selStart = -1;
            if (this.searchPrev)
            {
                selStart = this.velretorEditor.SelectionStart;
            }
            this.velretorEditor.SelectedText = text;
            if (selStart > -1)
            {
                this.velretorEditor.Select(selStart, -1);
            }
        }

        public int ReplaceNr
        {
            get
            {
                return this.velretorEditor.ReplaceNr;
            }
            set
            {
                this.velretorEditor.ReplaceNr = value;
            }
        }

        /// <summary>
        /// Clears the editor's status message before showing mess in a message box.
        /// </summary>
        public void PerformSetMessage(string mess)
        {
            this.velretorEditor.TextMessage = "";
            VELRETORMessageBox.Show(this, mess);
        }

        /// <summary>
        /// Replaces one match. If the selection is not already the search text, it first looks for
        /// the next match in the searchPrev direction, and it replaces only a selection equal to
        /// text. It then selects the following match and returns whether one was found. A literal
        /// backslash-r-backslash-n typed as the replacement becomes a real line break.
        /// </summary>
        private bool SearchReplace(string text, string newtext)
        {
            if (newtext == @"\r\n")
            {
                newtext = "\r\n";
            }
            bool found = true;
            if (this.velretorEditor.SelectedTextLower != text)
            {
                found = this.SearchNextPrev(text, this.searchPrev);
            }
            if (found)
            {
                if (this.velretorEditor.SelectedTextLower != text)
                {
                    return false;
                }
                this.velretorEditor.SelectedText = newtext;
                return this.SearchNextPrev(text, this.searchPrev);
            }
            return false;
        }

        /// <summary>
        /// Stores the direction in searchPrev, then searches from one past (forward) or one before
        /// (backward) the selection start, so a match already selected is skipped. A hit is
        /// selected in full.
        /// </summary>
        private bool SearchNextPrev(string text, bool directionBack)
        {
            this.searchPrev = directionBack;
            int matchIndex = 0;
            if (directionBack)
            {
                matchIndex = this.velretorEditor.IndexOfLast(text, this.velretorEditor.SelectionStart - 1);
            }
            else
            {
                matchIndex = this.velretorEditor.IndexOf(text, this.velretorEditor.SelectionStart + 1);
            }
            if (matchIndex != -1)
            {
                this.velretorEditor.Select(matchIndex, text.Length);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Forward search used by Enter and Search Next. The token {ENTER} stands for a line break.
        /// Starting at SelectionStart+1 moves past the current match: with a match selected at 10,
        /// the next search begins at 11. Empty text or no match returns false.
        /// </summary>
        private bool SearchNext(string text)
        {
            if ((text.Length == 7) && (text == "{ENTER}"))
            {
                text = "\r\n";
            }
            this.searchPrev = false;
            if (text.Length > 0)
            {
                int index = this.velretorEditor.IndexOf(text, this.velretorEditor.SelectionStart + 1);
                if (index != -1)
                {
                    this.velretorEditor.Select(index, text.Length);
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Backward counterpart of SearchNext. It starts at SelectionStart-1 and sets searchPrev,
        /// so later replaces keep the backward direction.
        /// </summary>
        private bool SearchPrev(string text)
        {
            if ((text.Length == 7) && (text == "{ENTER}"))
            {
                text = "\r\n";
            }
            this.searchPrev = true;
            if (text.Length > 0)
            {
                int index = this.velretorEditor.IndexOfLast(text, this.velretorEditor.SelectionStart - 1);
                if (index != -1)
                {
                    this.velretorEditor.Select(index, text.Length);
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Asks Yes/No/Cancel only when the editor reports modifications; an unmodified text
        /// returns No without asking.
        /// </summary>
        private VELRETORDialogResult WantToSave()
        {
            VELRETORDialogResult result = VELRETORDialogResult.No;
            if (this.velretorEditor.Modified)
            {
                result = VELRETORMessageBox.Show(this, ResourceMain.EditorModifiedMessage, "Editor", VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1);
            }
            return result;
        }

        /// <summary>
        /// Moves focus to the editor unless the form is disposed or already focused.
        /// </summary>
        private void SetFocusToTextbox()
        {
            if (!base.DisposedForm && !base.Focused)
            {
                if (this.velretorEditor != null)
                {
                    base.ActiveControl = this.velretorEditor;
                }
                if ((this.velretorEditor != null) && !this.velretorEditor.Focused)
                {
                    this.velretorEditor.TextFocus();
                }
            }
        }

        /// <summary>
        /// Disposes the listed menu items and nulls their fields, then runs the base cleanup.
        /// </summary>
        protected override void DisposeAll()
        {
            if (this.miFile != null)
            {
                this.miFile.Dispose();
            }
            this.miFile = null;
            if (this.miFileNew != null)
            {
                this.miFileNew.Dispose();
            }
            this.miFileNew = null;
            if (this.miFileOpen != null)
            {
                this.miFileOpen.Dispose();
            }
            this.miFileOpen = null;
            if (this.miFileSave != null)
            {
                this.miFileSave.Dispose();
            }
            this.miFileSave = null;
            if (this.miFileSaveas != null)
            {
                this.miFileSaveas.Dispose();
            }
            this.miFileSaveas = null;
            if (this.miEdit != null)
            {
                this.miEdit.Dispose();
            }
            this.miEdit = null;
            if (this.miEditUndo != null)
            {
                this.miEditUndo.Dispose();
            }
            this.miEditUndo = null;
            if (this.miEditCut != null)
            {
                this.miEditCut.Dispose();
            }
            this.miEditCut = null;
            if (this.miEditCopy != null)
            {
                this.miEditCopy.Dispose();
            }
            this.miEditCopy = null;
            if (this.miEditPaste != null)
            {
                this.miEditPaste.Dispose();
            }
            this.miEditPaste = null;
            if (this.miEditSelAll != null)
            {
                this.miEditSelAll.Dispose();
            }
            this.miEditSelAll = null;
            if (this.miEditSearch != null)
            {
                this.miEditSearch.Dispose();
            }
            this.miEditSearch = null;
            if (this.miWizard != null)
            {
                this.miWizard.Dispose();
            }
            this.miWizard = null;
            if (this.miSearchNext != null)
            {
                this.miSearchNext.Dispose();
            }
            this.miSearchNext = null;
            if (this.miSearchLast != null)
            {
                this.miSearchLast.Dispose();
            }
            this.miSearchLast = null;
            if (this.miSearchRepl != null)
            {
                this.miSearchRepl.Dispose();
            }
            this.miSearchRepl = null;
            if (this.miSearchReplAll != null)
            {
                this.miSearchReplAll.Dispose();
            }
            this.miSearchReplAll = null;
            if (this.miSearchCancel != null)
            {
                this.miSearchCancel.Dispose();
            }
            this.miSearchCancel = null;
            if (this.miInsert != null)
            {
                this.miInsert.Dispose();
            }
            this.miInsert = null;
            if (this.miInsMix != null)
            {
                this.miInsMix.Dispose();
            }
            this.miInsMix = null;
            if (this.miInsNumber != null)
            {
                this.miInsNumber.Dispose();
            }
            this.miInsNumber = null;
            if (this.miInsDate != null)
            {
                this.miInsDate.Dispose();
            }
            this.miInsDate = null;
            if (this.miInsWhile != null)
            {
                this.miInsWhile.Dispose();
            }
            this.miInsWhile = null;
            if (this.miInsDO != null)
            {
                this.miInsDO.Dispose();
            }
            this.miInsDO = null;
            if (this.miInsEND != null)
            {
                this.miInsEND.Dispose();
            }
            this.miInsEND = null;
            if (this.miInsBprnt != null)
            {
                this.miInsBprnt.Dispose();
            }
            this.miInsBprnt = null;
            if (this.miInsDprnt != null)
            {
                this.miInsDprnt.Dispose();
            }
            this.miInsDprnt = null;
            if (this.miInsPopen != null)
            {
                this.miInsPopen.Dispose();
            }
            this.miInsPopen = null;
            if (this.miInsPclos != null)
            {
                this.miInsPclos.Dispose();
            }
            this.miInsPclos = null;
            if (this.miInsSetvn != null)
            {
                this.miInsSetvn.Dispose();
            }
            this.miInsSetvn = null;
            if (this.miInsCond != null)
            {
                this.miInsCond.Dispose();
            }
            this.miInsCond = null;
            base.DisposeAll();
        }

        /// <summary>
        /// Treats a drop like File Open for the first dropped name. An empty name or a Cancel
        /// answer stops it, and Yes saves first. If the name equals Comment, SetOpenFile is called
        /// directly, because the Comment setter ignores an unchanged non-empty value. Errors are
        /// logged and shown, and a failure of the message box itself is ignored.
        /// </summary>
        protected override void OnDragDropPrivate(string[] filenames, int dropevent)
        {
            try
            {
                if ((filenames != null) && (filenames.Length != 0))
                {
                    string comment = filenames[0];
                    if (comment.Length == 0)
                    {
                        return;
                    }
                    VELRETORDialogResult asked = this.WantToSave();
                    if (asked == VELRETORDialogResult.Cancel)
                    {
                        return;
                    }
                    if (asked == VELRETORDialogResult.Yes)
                    {
                        this.miFileSave_Command();
                    }
                    // Logs the open request, with the window index, before loading.
                    VELRETOREventClass.EventSetMsgFromCSharpFire(base.Index, 9, 0x7d, ResourceMain.FileDialogOpen + " drop : '" + comment + "'");
                    this.InitStartPos = 0;
                    this.fileName = comment;
                    if (base.Comment != this.fileName)
                    {
                        this.Comment = this.fileName;
                    }
                    else
                    {
                        this.SetOpenFile();
                    }
                    // bNoSaved is set after loading, so no save runs until the text changes.
                    this.bNoSaved = true;
                    this.searchPrev = false;
                }
                base.OnDragDropPrivate(filenames, dropevent);
            }
            catch (Exception exception)
            {
                string memoryException = Config.GetMemoryException(exception);
                memoryException = memoryException + " - " + exception.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 0x386, memoryException);
                try
                {
                    VELRETORMessageBox.Show(null, memoryException);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Refreshes menu state that other windows may have changed: paste availability from the
        /// clipboard, and the static comment and case-sensitivity settings shared by all editors.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            // Paste is only refreshed while the menus are not disabled by a running search;
            // miFileNew.Enabled follows EnabledMenu.
            if ((this.miFileNew != null) && this.miFileNew.Enabled)
            {
                this.miEditPaste.Enabled = this.GetIsPasteText();
            }
            if (EnabledTcommentFromTValue != this.miEnCommFromT.Checked)
            {
                this.miEnCommFromT.Checked = EnabledTcommentFromTValue;
            }
            if (VELRETOREditor.CaseSensitive != this.miSearchLower.Checked)
            {
                this.miSearchLower.Checked = VELRETOREditor.CaseSensitive;
            }
            base.OnActivated(e);
        }

        /// <summary>
        /// Stops any worker, then acts on the save prompt. Yes saves and cancels the close if the
        /// editor still reports modifications. No closes the file. Cancel keeps the window open and
        /// shows it. base.Comment is cleared directly so the Comment setter does not reopen
        /// anything.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.searchClass != null)
            {
                this.searchClass.WorkBreak = true;
            }
            VELRETORDialogResult asked = this.WantToSave();
            if (asked == VELRETORDialogResult.Yes)
            {
                this.miFileSave_Command();
                if (this.velretorEditor.Modified)
                {
                    e.Cancel = true;
                }
                else
                {
                    this.EditorForMDI = false;
                    base.Comment = "";
                    base.OnClosing(e);
                }
            }
            else if (asked == VELRETORDialogResult.No)
            {
                this.velretorEditor.CloseFile();
                this.EditorForMDI = false;
                base.Comment = "";
                base.OnClosing(e);
            }
            else
            {
                e.Cancel = true;
                this.ShowWindow();
            }
        }

        /// <summary>
        /// After the window closes, detaches handlers, drops the delegate fields and disposes the
        /// search bar, editor, dialogs and renumber form. The fields are nulled afterwards.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (this.textBoxWhat != null)
            {
                this.textBoxWhat.KeyPress -= new KeyPressEventHandler(this.textBoxWhat_KeyPress);
                this.textBoxWhat.KeyDown -= new KeyEventHandler(this.textBoxWhat_KeyDown);
                this.textBoxWhat.KeyUp -= new KeyEventHandler(this.textBoxWhat_KeyUp);
                this.textBoxWhat.GotFocus -= new EventHandler(this.textboxReplace_GotFocus);
            }
            if (this.textBoxWhereto != null)
            {
                this.textBoxWhereto.KeyDown -= new KeyEventHandler(this.textBoxWhereto_KeyDown);
                this.textBoxWhereto.KeyUp -= new KeyEventHandler(this.textBoxWhereto_KeyUp);
                this.textBoxWhereto.GotFocus -= new EventHandler(this.textboxReplace_GotFocus);
            }
            if (this.velretorEditor != null)
            {
                this.velretorEditor.EventTextChanged -= new EventHandler(this.velretorEditor_EventTextChanged);
                this.velretorEditor.EventClickStatus -= new EventHandler(this.velretorEditor_EventClickStatus);
                this.velretorEditor.KeyDown -= new KeyEventHandler(this.velretorEditor_KeyDown);
            }
            base.EventFirstActivated -= new VELRETORFormPanel.EventFirstActivatedDelegate(this.EditorWnd_EventFirstActivated);
            this.SearchReady = null;
            this.GetSelectedText = null;
            this.SetSelectedText = null;
            this.GetIndexOfPrev = null;
            this.GetLastIndexOf = null;
            this.SetSelectProp = null;
            this.SetMessage = null;
            this.GetChar = null;
            if (this.fRenumber != null)
            {
                this.fRenumber.Dispose();
            }
            this.fRenumber = null;
            if (this.labelWhat != null)
            {
                this.labelWhat.Dispose();
            }
            this.labelWhat = null;
            if (this.labelWhereto != null)
            {
                this.labelWhereto.Dispose();
            }
            this.labelWhereto = null;
            if (this.textBoxWhat != null)
            {
                this.textBoxWhat.Dispose();
            }
            this.textBoxWhat = null;
            if (this.textBoxWhereto != null)
            {
                this.textBoxWhereto.Dispose();
            }
            this.textBoxWhereto = null;
            if (this.miListAut != null)
            {
                this.miListAut.Clear();
            }
            this.miListAut = null;
            if (this.velretorEditor != null)
            {
                this.velretorEditor.Dispose();
            }
            this.velretorEditor = null;
            if (this.velretorFontDialog != null)
            {
                this.velretorFontDialog.Dispose();
            }
            this.velretorFontDialog = null;
            if (this.velretorOpenFileDialog != null)
            {
                this.velretorOpenFileDialog.Dispose();
            }
            this.velretorOpenFileDialog = null;
            if (this.velretorSaveFileDialog != null)
            {
                this.velretorSaveFileDialog.Dispose();
            }
            this.velretorSaveFileDialog = null;
            base.OnClosed(e);
        }

        /// <summary>
        /// Returns focus to the editor when the active window becomes enabled again.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            if (base.Activ && base.Enabled)
            {
                this.SetFocusToTextbox();
            }
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Resets the load flags so that a recreated handle repeats the deferred first load in
        /// ShowWindow, and asks any running worker to stop.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            this.bLoad = false;
            this.bFirstPaint = true;
            if (this.searchClass != null)
            {
                this.searchClass.WorkBreak = true;
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Relayout happens only on a real size change, and base.OnResize is skipped otherwise as
        /// well. The editor leaves room for the search bar while labelWhat is on the panel.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if ((this.oldwidth != base.Width) || (this.oldheight != base.Height))
            {
                this.oldwidth = base.Width;
                this.oldheight = base.Height;
                if (this.velretorEditor != null)
                {
                    if (base.ClientPanel.Controls.Contains(this.labelWhat))
                    {
                        this.velretorEditor.Size = new Size(base.ClientSizeMain.Width, ((base.ClientSizeMain.Height - this.textBoxWhat.Height) - 2));
                    }
                    else
                    {
                        this.velretorEditor.Size = new Size(base.ClientSizeMain.Width, base.ClientSizeMain.Height);
                    }
                }
                this.labelWhat.Location = new Point(2, (base.ClientSizeMain.Height - this.textBoxWhat.Height));
                this.textBoxWhat.Location = new Point((this.labelWhat.Location.X + this.labelWhat.Width), ((base.ClientSizeMain.Height - this.textBoxWhat.Height) - 2));
                this.textBoxWhereto.Location = new Point(((base.ClientSizeMain.Width - this.textBoxWhereto.Width) - 2), ((base.ClientSizeMain.Height - this.textBoxWhat.Height) - 2));
                this.labelWhereto.Location = new Point((this.textBoxWhereto.Location.X - this.labelWhereto.Width), (base.ClientSizeMain.Height - this.textBoxWhat.Height));
                base.OnResize(e);
            }
        }

        /// <summary>
        /// With a soft-key form and more than one used channel, the run command becomes a submenu
        /// with one item per used channel. Each item is labelled with the run text, a line break,
        /// CH and the 1-based channel number, so channels 0 and 2 give CH1 and CH3. Running stays
        /// disabled in MDI mode, and bLoad is set only after base.OnLoad.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (this.softkeyForm != null)
            {
                this.iChannelNr = 0;
                if (AlnoTo.Parameters.Params.NumbOfUsedChannels > 1)
                {
                    this.miRunAut.Type = VelretorMenuItem.tItemMode.Normal;
                    this.miRunAut.Command -= new VelretorMenuItem.tCommand(this.miRunAut_Command);
                    for (int i = 0; i < Config.NumberOfChannels; i++)
                    {
                        if (AlnoTo.Parameters.Params.Channel[i].Used)
                        {
                            // ItemIndex carries the zero-based channel, which miListAut_Click
                            // reads back.
                            this.miListAut[i] = new VelretorMenuItem
                            {
                                ItemIndex = i
                            };
                            this.miListAut[i].Command += new VelretorMenuItem.tCommand(this.miListAut_Command);
                            this.miListAut[i].Click += new EventHandler(this.miListAut_Click);
                            ((MenuItem)this.miListAut[i]).Text = ((MenuItem)this.miRunAut).Text + "\r\nCH" + (i + 1);
                            this.miRunAut.MenuItems.Add(this.miListAut[i]);
                        }
                    }
                }
            }
            if (this.bEditorForMDI)
            {
                this.miRunAut.Enabled = false;
            }
            else
            {
                this.miRunAut.Enabled = true;
            }
            base.OnLoad(e);
            this.bLoad = true;
        }

        /// <summary>
        /// The first call loads the file named by Comment before showing the window; later calls
        /// only show it.
        /// </summary>
        public override void ShowWindow()
        {
            if (this.bFirstPaint)
            {
                this.bFirstPaint = false;
                this.SetOpenFile();
            }
            base.ShowWindow();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Ctrl+S saves. Ctrl+F and Ctrl+H switch the soft-key menu to Search and open the search
        /// bar. Combinations with Alt pass straight on to the base handler.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control && !e.Alt)
            {
                if (e.KeyCode == Keys.S)
                {
                    this.miFileSave_Command();
                }
                else if ((e.KeyCode == Keys.F) || (e.KeyCode == Keys.H))
                {
                    if (this.softkeyForm != null)
                    {
                        this.softkeyForm.softkey.Menu.ActiveMenu = this.miEditSearch;
                        this.softkeyForm.softkey.ChangeText();
                    }
                    this.miEditSearch_Command();
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// After a space typed within the first six columns, scans the characters before the caret
        /// for a T followed by digits. If found, it inserts the tool comment from GetToffsetCom.
        /// Each T, in either case, restarts the digit collection, and other characters are skipped:
        /// "T12" gives 12, "T1T2" gives 2 and "T1X2" gives 12. The insert happens after
        /// base.OnKeyUp.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            bool toolWordFound = false;
            string toolDigits = "";
            if (e.KeyCode == Keys.Space)
            {
                int colNumber = this.velretorEditor.GetColNumber;
                if (colNumber <= 6)
                {
                    int selectionStart = this.velretorEditor.SelectionStart;
                    while (colNumber > 0)
                    {
                        char charText = this.velretorEditor.GetCharText(selectionStart - colNumber);
                        if (charText.ToString().ToLower() == "t")
                        {
                            toolWordFound = true;
                            toolDigits = "";
                        }
                        else if (toolWordFound && ((charText <= '9') && (charText >= '0')))
                        {
                            toolDigits = toolDigits + charText.ToString();
                        }
                        colNumber--;
                    }
                }
            }
            base.OnKeyUp(e);
            if (toolWordFound && (toolDigits.Length > 0))
            {
                string toffsetCom = this.GetToffsetCom(toolDigits);
                if (toffsetCom.Length > 0)
                {
                    this.velretorEditor.SelectedText = toffsetCom;
                }
            }
        }

        /// <summary>
        /// Virtual hook. Asks the soft-key form for the comment of the tool number and wraps a
        /// non-empty result in parentheses, so "DRILL" becomes "(DRILL)". No form or no comment
        /// gives an empty string, which OnKeyUp does not insert.
        /// </summary>
        protected virtual string GetToffsetCom(string value)
        {
            string com = "";
            if (this.softkeyForm != null)
            {
                com = this.softkeyForm.GetToffsetComment(value);
            }
            if (com.Length == 0)
            {
                return com;
            }
            return "(" + com + ")";
        }

        /// <summary>
        /// Hands the current file and channel to SetProgramName, which is empty here for a subclass
        /// to fill. Nothing happens in MDI mode or for an unnamed text.
        /// </summary>
        private void miRunAut_Command()
        {
            if (!this.bEditorForMDI && (this.fileName.Length > 0))
            {
                this.SetProgramName(true, this.fileName, this.iChannelNr);
            }
        }

        /// <summary>
        /// Per-channel run item: stores the item's ItemIndex in iChannelNr, then runs the common
        /// run command.
        /// </summary>
        private void miListAut_Click(object sender, EventArgs e)
        {
            int itemIndex = ((VelretorMenuItem)sender).ItemIndex;
            this.iChannelNr = itemIndex;
            this.miRunAut_Command();
        }

        private void miListAut_Command()
        {
        }

        protected virtual void SetProgramName(bool aut, string filename, int iCh)
        {
        }

        /// <summary>
        /// In MDI mode the File entry is a command that saves directly.
        /// </summary>
        private void miFile_Command()
        {
            if (this.bEditorForMDI)
            {
                this.miFileSave_Command();
            }
        }

        /// <summary>
        /// Starts a new text after the save prompt. With a file open, clearing Comment reloads
        /// through the setter with an empty name; if Comment is already empty, SetOpenFile is
        /// called directly. The caption is then set without the MDI prefix.
        /// </summary>
        private void miFileNew_Command()
        {
            VELRETORDialogResult asked = this.WantToSave();
            if (asked != VELRETORDialogResult.Cancel)
            {
                if (asked == VELRETORDialogResult.Yes)
                {
                    this.miFileSave_Command();
                }
                if (this.fileName.Length > 0)
                {
                    this.InitStartPos = 0;
                    if (base.Comment.Length > 0)
                    {
                        this.Comment = "";
                    }
                    else
                    {
                        this.SetOpenFile();
                    }
                    base.Text = ResourceMain.EditorCaption + ResourceMain.EditorNoname;
                }
                else
                {
                    this.InitStartPos = 0;
                    this.SetOpenFile();
                    base.Text = ResourceMain.EditorCaption + ResourceMain.EditorNoname;
                }
                this.searchPrev = false;
            }
        }

        /// <summary>
        /// Same flow as a drop: save prompt, then the chosen file is logged and loaded through
        /// Comment, or through SetOpenFile when the name matches Comment. bNoSaved is set so no
        /// save runs until the text changes.
        /// </summary>
        private void miFileOpen_Command()
        {
            try
            {
                VELRETORDialogResult asked = this.WantToSave();
                if (asked == VELRETORDialogResult.Cancel)
                {
                    return;
                }
                if (asked == VELRETORDialogResult.Yes)
                {
                    this.miFileSave_Command();
                }
                if (this.velretorOpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    VELRETOREventClass.EventSetMsgFromCSharpFire(base.Index, 9, 0x7d, ResourceMain.FileDialogOpen + ": '" + this.velretorOpenFileDialog.FileName + "'");
                    this.InitStartPos = 0;
                    this.fileName = this.velretorOpenFileDialog.FileName;
                    if (base.Comment != this.fileName)
                    {
                        this.Comment = this.fileName;
                    }
                    else
                    {
                        this.SetOpenFile();
                    }
                    this.bNoSaved = true;
                    this.searchPrev = false;
                }
            }
            catch (Exception exception)
            {
                string memoryException = Config.GetMemoryException(exception);
                memoryException = memoryException + " - " + exception.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 0x386, memoryException);
                try
                {
                    VELRETORMessageBox.Show(null, memoryException);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes the text to fileName, asking for a name first if there is none. Nothing happens
        /// while bNoSaved is true, that is, until the text has changed since the last load or save.
        /// Security level, protection flags, extension, read-only state and SaveVerify are checked
        /// in that order. Each refusal shows a message, and the previous fileName is restored when
        /// verification or writing fails.
        /// </summary>
        private void miFileSave_Command()
        {
            try
            {
                if (!this.bNoSaved)
                {
                    if (this.enableSave)
                    {
                        // Protection flag at index 1 blocks any save command.
                        if (AlnoTo.Common.State.NCAccessProtect[1])
                        {
                            VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcPRGE);
                            return;
                        }
                        string filename = this.fileName;
                        if (this.fileName.Length == 0)
                        {
                            if (this.velretorSaveFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                string extension = "";
                                // The extension follows the filter index (1 .prg, 2 .velretor, 3
                                // .txt) and is appended unless the name already ends with it,
                                // compared case-insensitively. "part" with index 1 becomes
                                // "part.prg", while "PART.PRG" stays. A cancelled dialog leaves
                                // fileName empty, and the later length check skips the save.
                                if (this.velretorSaveFileDialog.FilterIndex == 1)
                                {
                                    extension = ".prg";
                                }
                                if (this.velretorSaveFileDialog.FilterIndex == 2)
                                {
                                    extension = ".velretor";
                                }
                                if (this.velretorSaveFileDialog.FilterIndex == 3)
                                {
                                    extension = ".txt";
                                }
                                this.fileName = this.velretorSaveFileDialog.FileName;
                                if ((this.fileName.Length < extension.Length) || (this.fileName.Substring(this.fileName.Length - extension.Length).ToLower() != extension.ToLower()))
                                {
                                    this.fileName = this.fileName + extension;
                                }
                            }
                        }
                        else if (File.Exists(this.fileName))
                        {
                            FileInfo existingFile = new FileInfo(this.fileName);
                            string extension = existingFile.Extension.ToLower();
                            // An existing file may only be overwritten if its extension is an NC
                            // program extension or one of .ini, .btn, .mcd and .mes.
                            if (!AlnoTo.Channel.Programs.CheckFileExtensionForNC(extension) && ((extension != ".ini") && ((extension != ".btn") && ((extension != ".mcd") && (extension != ".mes")))))
                            {
                                VELRETORMessageBox.Show(this, this.fileName + "\r\n" + ResourceMain.EditorCannotSave);
                                return;
                            }
                        }
                        if (this.fileName.Length > 0)
                        {
                            FileInfo info = new FileInfo(this.fileName);
                            if (info.Exists)
                            {
                                if ((info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    VELRETORMessageBox.Show(this, ResourceMain.EditorOnlyRead);
                                    return;
                                }
                                // Protection flag at index 0 blocks overwriting a file that
                                // already exists.
                                if (AlnoTo.Common.State.NCAccessProtect[0])
                                {
                                    VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcDIR);
                                    return;
                                }
                            }
                            if (!this.SaveVerify(this.fileName))
                            {
                                // Verification refused: the name chosen in the dialog is dropped
                                // and the previous one comes back.
                                this.fileName = filename;
                            }
                            else if (this.velretorEditor.SaveFile(true, this.fileName))
                            {
                                // bNoSaved blocks further saves until the next change. The
                                // file-modified event and the save event then report the written
                                // path.
                                this.bNoSaved = true;
                                if (this.fileName.Length > 0)
                                {
                                    base.Text = this.strMDI + ResourceMain.EditorCaption + this.fileName;
                                }
                                else
                                {
                                    base.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
                                }
                                VELRETOREventClass.EventFileModifiedFire(this.fileName, true);
                                this.EventSaveChangeFire(0x7d, ResourceMain.Security_sSaving + " '" + this.fileName + "'");
                            }
                            else
                            {
                                this.EventSaveChangeFire(0x7d, ResourceMain.SaveFailed + " '" + this.fileName + "'");
                                this.fileName = filename;
                                VELRETORMessageBox.Show(this, ResourceMain.EditorNoSave + "\r\n" + this.velretorEditor.TextError);
                            }
                        }
                    }
                    else
                    {
                        // Saving is disabled at this level. The refusal goes out through the save
                        // event and a message, and the soft-key form is asked for permissions at
                        // one level below the current one.
                        this.EventSaveChangeFire(0x7d, string.Concat(new object[] { ResourceMain.SaveFailed, ": ", ResourceMain.CopyNoAuthorization, " (", this.securityValue, ") '", this.fileName, "'" }));
                        VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
                        if (this.softkeyForm != null)
                        {
                            this.softkeyForm.GetPermissionsForForm(this, this.securityValue - 1);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string memoryException = "";
                // A NotSupportedException, which .NET file APIs raise for malformed paths, gets a
                // prefix naming the file.
                if (exception.GetType() == typeof(NotSupportedException))
                {
                    memoryException = ResourceMain.ErrorSaveText + ": '" + this.fileName + "'";
                }
                Config.Debug.Write("FileSave Error:'" + this.fileName + "'" + exception.Message);
                memoryException = memoryException + Config.GetMemoryException(exception);
                memoryException = memoryException + " - " + exception.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 0x386, memoryException);
                try
                {
                    VELRETORMessageBox.Show(null, memoryException);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Like Save, but it always asks for a name and does not depend on bNoSaved. On success the
        /// name is stored through base.Comment directly, which does not trigger a reload.
        /// </summary>
        private void miFileSaveas_Command()
        {
            try
            {
                if (this.enableSave)
                {
                    if (AlnoTo.Common.State.NCAccessProtect[1])
                    {
                        VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcPRGE);
                        return;
                    }
                    string filename = this.fileName;
                    // The dialog starts in the folder of the current file, with its name and a
                    // filter matching its extension. Any extension other than .prg and .velretor
                    // selects the .txt filter.
                    this.velretorSaveFileDialog.InitialDirectory = base.Comment;
                    if (base.Comment.Length > 0)
                    {
                        DirectoryInfo info = new DirectoryInfo(base.Comment);
                        this.velretorSaveFileDialog.InitialDirectory = info.Parent.FullName;
                        if (info.Extension.ToLower() == ".prg")
                        {
                            this.velretorSaveFileDialog.FilterIndex = 1;
                        }
                        else if (info.Extension.ToLower() == ".velretor")
                        {
                            this.velretorSaveFileDialog.FilterIndex = 2;
                        }
                        else
                        {
                            this.velretorSaveFileDialog.FilterIndex = 3;
                        }
                        this.velretorSaveFileDialog.FileName = info.Name;
                    }
                    if (this.velretorSaveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string extension = "";
                        if (this.velretorSaveFileDialog.FilterIndex == 1)
                        {
                            extension = ".prg";
                        }
                        if (this.velretorSaveFileDialog.FilterIndex == 2)
                        {
                            extension = ".velretor";
                        }
                        if (this.velretorSaveFileDialog.FilterIndex == 3)
                        {
                            extension = ".txt";
                        }
                        this.fileName = this.velretorSaveFileDialog.FileName;
                        if ((this.fileName.Length < extension.Length) || (this.fileName.Substring(this.fileName.Length - extension.Length).ToLower() != extension.ToLower()))
                        {
                            this.fileName = this.fileName + extension;
                        }
                        FileInfo targetFile = new FileInfo(this.fileName);
                        if (targetFile.Exists)
                        {
                            if ((targetFile.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                VELRETORMessageBox.Show(this, ResourceMain.EditorOnlyRead);
                                return;
                            }
                            if (AlnoTo.Common.State.NCAccessProtect[0])
                            {
                                VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcDIR);
                                return;
                            }
                        }
                        // Verification refused: fileName returns to the name it had before the
                        // dialog.
                        if (!this.SaveVerify(this.fileName))
                        {
                            this.fileName = filename;
                        }
                        else if (this.velretorEditor.SaveFile(true, this.fileName))
                        {
                            this.bNoSaved = true;
                            if (this.fileName.Length > 0)
                            {
                                base.Text = this.strMDI + ResourceMain.EditorCaption + this.fileName;
                            }
                            else
                            {
                                base.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
                            }
                            base.Comment = this.fileName;
                            // targetFile.Exists was read before saving, and FileInfo keeps that
                            // value until refreshed, so the event receives whether the target
                            // existed before this save.
                            VELRETOREventClass.EventFileModifiedFire(this.fileName, targetFile.Exists);
                            this.EventSaveChangeFire(0x7d, ResourceMain.Security_sSaving + " '" + this.fileName + "'");
                        }
                        else
                        {
                            this.EventSaveChangeFire(0x7d, ResourceMain.SaveFailed + " '" + this.fileName + "'");
                            this.fileName = filename;
                            VELRETORMessageBox.Show(this, ResourceMain.EditorNoSave + "\r\n" + this.velretorEditor.TextError);
                        }
                    }
                }
                else
                {
                    this.EventSaveChangeFire(0x7d, string.Concat(new object[] { ResourceMain.SaveFailed, ": ", ResourceMain.CopyNoAuthorization, " (", this.securityValue, ") '", this.fileName, "'" }));
                    VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
                }
            }
            catch (Exception exception)
            {
                string memoryException = "";
                if (exception.GetType() == typeof(NotSupportedException))
                {
                    memoryException = "SaveAs error: '" + this.fileName + "'";
                }
                memoryException = memoryException + Config.GetMemoryException(exception);
                memoryException = memoryException + " - " + exception.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 0x386, memoryException);
                try
                {
                    VELRETORMessageBox.Show(null, memoryException);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opening the Edit menu refreshes paste availability, unless EnabledMenu has disabled the
        /// menus for a running search.
        /// </summary>
        private void miEdit_Command()
        {
            if (this.miFileNew.Enabled)
            {
                this.miEditPaste.Enabled = this.GetIsPasteText();
            }
        }

        private void miEditUndo_Command()
        {
            this.velretorEditor.Undo();
        }

        /// <summary>
        /// Puts the selection on the clipboard, enables Paste, then lets the editor cut. Clipboard
        /// errors are ignored.
        /// </summary>
        private void miEditCut_Command()
        {
            try
            {
                if (this.velretorEditor.SelectedText.Length > 0)
                {
                    Clipboard.SetDataObject(this.velretorEditor.SelectedText);
                    this.miEditPaste.Enabled = true;
                    this.velretorEditor.Cut();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the selection and enables Paste; clipboard errors are ignored.
        /// </summary>
        private void miEditCopy_Command()
        {
            try
            {
                if (this.velretorEditor.SelectedText.Length > 0)
                {
                    Clipboard.SetDataObject(this.velretorEditor.SelectedText);
                    this.miEditPaste.Enabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pastes only when the clipboard holds text; errors are ignored.
        /// </summary>
        private void miEditPaste_Command()
        {
            try
            {
                if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
                {
                    this.velretorEditor.Paste();
                }
            }
            catch
            {
            }
        }

        private void miEditSelAll_Command()
        {
            this.velretorEditor.SelectAll();
        }

        private void miEditSelLine_Command()
        {
            this.velretorEditor.SelectLine();
        }

        private void miEditSearch_Command()
        {
            this.SearchEnable(true);
        }

        private void miEditSearch_EscapePressed()
        {
            this.SearchEnable(false);
        }

        /// <summary>
        /// Inserts the text returned by GetStockCode, which is empty unless a subclass overrides
        /// it.
        /// </summary>
        private void miWizard_Command()
        {
            string stockCode = this.GetStockCode();
            this.velretorEditor.TextInsert(stockCode);
        }

        /// <summary>
        /// The menus are disabled during the search and re-enabled at the end. Focus moves to the
        /// editor so the selected match is visible.
        /// </summary>
        private void miSearchNext_Command()
        {
            this.VisibleSearchStart();
            if (!this.velretorEditor.Focused)
            {
                this.velretorEditor.Focus();
            }
            if (!this.SearchNext(this.textBoxWhat.Text))
            {
                VELRETORMessageBox.Show(this, ResourceMain.EditorTextNotFound);
            }
            this.VisibleSearchEnd();
        }

        /// <summary>
        /// Backward variant of Search Next, with the same busy bracketing and not-found message.
        /// </summary>
        private void miSearchLast_Command()
        {
            this.VisibleSearchStart();
            if (!this.velretorEditor.Focused)
            {
                this.velretorEditor.Focus();
            }
            if (!this.SearchPrev(this.textBoxWhat.Text))
            {
                VELRETORMessageBox.Show(this, ResourceMain.EditorTextNotFound);
            }
            this.VisibleSearchEnd();
        }

        /// <summary>
        /// Single replace on a worker thread. {ENTER} tokens become line breaks, the search text is
        /// lower-cased when case is ignored, and the worker keeps the current direction. The thread
        /// runs below normal priority and is named with the window index.
        /// </summary>
        private void miSearchRepl_Command()
        {
            this.VisibleSearchStart();
            string text = this.textBoxWhat.Text;
            string newtext = this.textBoxWhereto.Text;
            if ((text.Length == 7) && (text == "{ENTER}"))
            {
                text = "\r\n";
            }
            if ((newtext.Length == 7) && (newtext == "{ENTER}"))
            {
                newtext = "\r\n";
            }
            if (!VELRETOREditor.CaseSensitive)
            {
                text = text.ToLower();
            }
            this.velretorEditor.SearchAllStart = false;
            SearchEditorClass replaceSearch = new SearchEditorClass(this, text, newtext);
            replaceSearch.SearchPrev = this.searchPrev;
            Thread replaceThread = new Thread(new ThreadStart(replaceSearch.DoWork));
            replaceThread.Priority = ThreadPriority.BelowNormal;
            replaceThread.Name = "EditorSearchThread" + base.Index;
            replaceThread.Start();
        }

        /// <summary>
        /// Replace All. Any running worker is asked to stop and a new SearchAll worker is prepared.
        /// With bFastReplaceText, the editor replaces everything at once and shows the count, or -1
        /// after an exception. Otherwise SearchAllStart is set and the worker thread runs.
        /// </summary>
        private void miSearchReplAll_Command()
        {
            this.VisibleSearchStart();
            if (this.searchClass != null)
            {
                this.searchClass.WorkBreak = true;
            }
            string text = this.textBoxWhat.Text;
            string newtext = this.textBoxWhereto.Text;
            if ((text.Length == 7) && (text == "{ENTER}"))
            {
                text = "\r\n";
            }
            if ((newtext.Length == 7) && (newtext == "{ENTER}"))
            {
                newtext = "\r\n";
            }
            if (!VELRETOREditor.CaseSensitive)
            {
                text = text.ToLower();
            }
            this.searchClass = new SearchEditorClass(this, text, newtext);
            this.searchClass.SearchPrev = this.searchPrev;
            this.searchClass.SearchAll = true;
            if (!this.bFastReplaceText)
            {
                this.velretorEditor.SearchAllStart = true;
            }
            if (this.tSearch != null)
            {
                // A previous worker thread is aborted before tSearch is replaced.
                this.tSearch.Abort();
                this.tSearch = new Thread(new ThreadStart(this.searchClass.DoWork));
            }
            else
            {
                this.tSearch = new Thread(new ThreadStart(this.searchClass.DoWork));
            }
            this.tSearch.Priority = ThreadPriority.BelowNormal;
            this.tSearch.Name = "EditorSearchAThread" + base.Index;
            if (this.bFastReplaceText)
            {
                int changeCount;
                try
                {
                    changeCount = this.velretorEditor.Replace(text, newtext, this.searchPrev);
                }
                catch
                {
                    changeCount = -1;
                }
                this.velretorEditor.TextMessage = "";
                VELRETORMessageBox.Show(this, string.Format(ResourceMain.EditorChangeHappened, changeCount));
                this.VisibleSearchEnd();
            }
            else
            {
                this.tSearch.Start();
            }
        }

        private void miSearchCancel_Command()
        {
            try
            {
                if (this.searchClass != null)
                {
                    this.searchClass.WorkBreak = true;
                }
                this.VisibleSearchEnd();
                this.SearchEnable(false);
                this.velretorEditor.SearchAllStart = false;
                this.skeyAllMenu.ActiveMenu = this.miEdit;
                if (this.softkeyForm != null)
                {
                    this.softkeyForm.softkey.ChangeText();
                }
            }
            catch (Exception exception)
            {
                VELRETORMessageBox.Show(this, "Error: " + exception.Message);
            }
        }

        /// <summary>
        /// Copies the check into VELRETOREditor.CaseSensitive, which is static and so shared by all
        /// editors.
        /// </summary>
        private void miSearchLower_Command()
        {
            VELRETOREditor.CaseSensitive = this.miSearchLower.Checked;
        }

        /// <summary>
        /// Runs the editor's line-ending repair synchronously with SearchAllStart set around it,
        /// then reports the number of changes, or -1 after an exception.
        /// </summary>
        private void miCheckCRLF_Command()
        {
            this.VisibleSearchStart();
            this.velretorEditor.SearchAllStart = true;
            int changeCount = 0;
            try
            {
                changeCount = this.velretorEditor.CheckAndRepairEnter();
            }
            catch
            {
                changeCount = -1;
            }
            this.velretorEditor.SearchAllStart = false;
            VELRETORMessageBox.Show(this, string.Format(ResourceMain.EditorChangeHappened, changeCount));
            this.velretorEditor.TextMessage = "";
            this.velretorEditor.TextFocus();
            this.VisibleSearchEnd();
        }

        /// <summary>
        /// Fills the search box with the {ENTER} token, which the search and replace commands turn
        /// into a line break, and re-enables the menus because the box is now non-empty.
        /// </summary>
        private void miSearchCRLF_Command()
        {
            this.textBoxWhat.Text = "{ENTER}";
            this.EnabledMenu(this.textBoxWhat.Text.Length != 0);
        }

        /// <summary>
        /// Sets the replacement to the {ENTER} token, so a replace inserts a line break.
        /// </summary>
        private void miSearchCRLFrepl_Command()
        {
            this.textBoxWhereto.Text = "{ENTER}";
        }

        /// <summary>
        /// Wraps lines in parentheses, working from the line holding the selection end back to
        /// firstBreak, so inserts never shift positions still to be visited. For each line, ")"
        /// goes in before the line end first and "(" after the previous line break second, so the
        /// earlier index stays valid. Lines that already start with "(" and empty lines are
        /// skipped.
        /// </summary>
        private void miEditComm_Command()
        {
            try
            {
                if (this.velretorEditor.TextLength <= 0)
                {
                    return;
                }
                int selectionStart = this.velretorEditor.SelectionStart;
                int selEnd = this.velretorEditor.SelectionStart + this.velretorEditor.SelectionLength;
                int firstBreak = this.velretorEditor.TextForefrontInsert(null);
                int index = this.velretorEditor.IndexOf("\n", selEnd);
                if (index < 0)
                {
                    // Without a following line break the end is TextLength+1, so lineEnd-1 puts
                    // the closing parenthesis after the last character. With CRLF endings,
                    // lineEnd-1 is the '\r', so ")" lands before the line ending.
                    index = this.velretorEditor.TextLength + 1;
                }
                int lineEnd = index;
                int prevBreak = this.velretorEditor.IndexOfLast("\n", lineEnd - 1);
                // A selection inside one line wraps only the selected part, and the loop runs
                // once. Selecting "Y20" in "X10 Y20" (start 4, length 3) inserts ")" at 7 and "("
                // at 4, giving "X10 (Y20)".
                if ((((prevBreak < selectionStart) && (lineEnd > selEnd)) && (this.velretorEditor.SelectionLength > 0)))
                {
                    lineEnd = selEnd + 1;
                    prevBreak = selectionStart - 1;
                    firstBreak = prevBreak;
                }
                // Screen updates are locked during the edits. They are unlocked again afterwards,
                // also from the catch block.
                this.velretorEditor.LockUpdate(true);
                while (prevBreak >= firstBreak)
                {
                    // The character after the break decides: '(' means already wrapped, while '\0'
                    // or '\r' means the line is empty.
                    char ch = this.velretorEditor.GetcharFromPos(prevBreak + 1);
                    if (((ch != '(') && (ch != '\0')) && (ch != '\r'))
                    {
                        this.velretorEditor.Select(lineEnd - 1, 0);
                        this.velretorEditor.TextInsert(")");
                        this.velretorEditor.Select(prevBreak + 1, 0);
                        this.velretorEditor.TextInsert("(");
                    }
                    lineEnd = prevBreak;
                    // At the start of the text there is no earlier break, and -2 serves as the
                    // stop value.
                    if (lineEnd > 0)
                    {
                        prevBreak = this.velretorEditor.IndexOfLast("\n", lineEnd - 1);
                    }
                    else
                    {
                        prevBreak = -2;
                    }
                }
                this.velretorEditor.LockUpdate(false);
            }
            catch (Exception exception)
            {
                try
                {
                    this.velretorEditor.LockUpdate(false);
                }
                catch
                {
                }
                string memoryException = "";
                if (exception.GetType() == typeof(NotSupportedException))
                {
                    memoryException = "Edit comment: ";
                }
                memoryException = memoryException + Config.GetMemoryException(exception);
                memoryException = memoryException + " - " + exception.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 0x386, memoryException);
                try
                {
                    VELRETORMessageBox.Show(null, memoryException);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reverses miEditComm_Command. For each line from the selection end back to firstBreak, a
        /// "(" right after the line break is removed together with a ")" right before the line end.
        /// The closing one is removed first so the opening index stays valid.
        /// </summary>
        private void miEditCommUn_Command()
        {
            try
            {
                if (this.velretorEditor.TextLength <= 0)
                {
                    return;
                }
                int selectionStart = this.velretorEditor.SelectionStart;
                int selEnd = this.velretorEditor.SelectionStart + this.velretorEditor.SelectionLength;
                int firstBreak = this.velretorEditor.TextForefrontInsert(null);
                char c = '\0';
                int index = this.velretorEditor.IndexOf("\n", selEnd);
                bool atTextEnd = false;
                if (index < 0)
                {
                    atTextEnd = true;
                    index = this.velretorEditor.TextLength;
                }
                int lineEnd = index;
                int prevBreak = this.velretorEditor.IndexOfLast("\n", lineEnd - 1);
                if (prevBreak > 0)
                {
                    // This character decides whether the text uses CRLF: it is the one before the
                    // previous break, or, without one, the last character before lineEnd.
                    c = this.velretorEditor.GetcharFromPos(prevBreak - 1);
                }
                else
                {
                    c = this.velretorEditor.GetcharFromPos(lineEnd - 1);
                }
                int startIndex = 0;
                // For CRLF text, startIndex 1 steps over the '\r' to reach the closing
                // parenthesis.
                if (c == '\r')
                {
                    startIndex = 1;
                }
                // Within one line, only the selection is unwrapped. With "(Y20)" selected at 4 in
                // "X10 (Y20)", the characters at 8 and 4 are removed, giving "X10 Y20".
                if ((((prevBreak < selectionStart) && (lineEnd > selEnd)) && (this.velretorEditor.SelectionLength > 0)))
                {
                    lineEnd = selEnd;
                    prevBreak = selectionStart - 1;
                    firstBreak = prevBreak;
                    startIndex = 0;
                }
                this.velretorEditor.LockUpdate(true);
                while (prevBreak >= firstBreak)
                {
                    char closeChar;
                    // Only the last line lacks a line break, so only there is the closing
                    // character read without the '\r' offset. atTextEnd is cleared after the first
                    // pass.
                    if (atTextEnd)
                    {
                        closeChar = this.velretorEditor.GetcharFromPos(lineEnd - 1);
                    }
                    else
                    {
                        closeChar = this.velretorEditor.GetcharFromPos((lineEnd - 1) - startIndex);
                    }
                    c = this.velretorEditor.GetcharFromPos(prevBreak + 1);
                    if ((c == '(') && (closeChar == ')'))
                    {
                        if (atTextEnd)
                        {
                            this.velretorEditor.Select(lineEnd - 1, 1);
                        }
                        else
                        {
                            this.velretorEditor.Select((lineEnd - 1) - startIndex, 1);
                        }
                        // TextInsert with an empty text over a one-character selection deletes
                        // that character.
                        this.velretorEditor.TextInsert("");
                        this.velretorEditor.Select(prevBreak + 1, 1);
                        this.velretorEditor.TextInsert("");
                    }
                    atTextEnd = false;
                    lineEnd = prevBreak;
                    if (lineEnd > 0)
                    {
                        prevBreak = this.velretorEditor.IndexOfLast("\n", lineEnd - 1);
                    }
                    else
                    {
                        prevBreak = -2;
                    }
                }
                this.velretorEditor.LockUpdate(false);
            }
            catch (Exception exception)
            {
                try
                {
                    this.velretorEditor.LockUpdate(false);
                }
                catch
                {
                }
                string memoryException = "";
                if (exception.GetType() == typeof(NotSupportedException))
                {
                    memoryException = "Edit uncomment: ";
                }
                memoryException = memoryException + Config.GetMemoryException(exception);
                memoryException = memoryException + " - " + exception.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 0x386, memoryException);
                try
                {
                    VELRETORMessageBox.Show(null, memoryException);
                }
                catch
                {
                }
            }
        }

        private void miInsert_Command()
        {
        }

        private void miInsMix_Command()
        {
        }

        private void miInsData_Command()
        {
        }

        /// <summary>
        /// Prefixes the current line with an N word built from GetRowNumber, for example "N12 " on
        /// row 12.
        /// </summary>
        private void miInsNumber_Command()
        {
            this.velretorEditor.TextForefrontInsert("N" + this.velretorEditor.GetRowNumber + " ");
        }

        /// <summary>
        /// Inserts the current time in the date-time format of the active language.
        /// </summary>
        private void miInsDate_Command()
        {
            this.velretorEditor.TextInsert(DateTime.Now.ToString(TelmeDor.Language.GetDateTimeFormat));
        }

        /// <summary>
        /// Counting back 16 from the end of the 23-character snippet lands on index 7, the space
        /// between the brackets, which is selected ready to type the condition.
        /// </summary>
        private void miInsWhile_Command()
        {
            this.velretorEditor.TextInsert("WHILE [ ] DO1\r\n\r\nEND1\r\n");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 12 - 4, 1);
        }

        /// <summary>
        /// Selects the trailing 1 of DO1 so the loop number can be overtyped.
        /// </summary>
        private void miInsDO_Command()
        {
            this.velretorEditor.TextInsert("DO1");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 1, 1);
        }

        /// <summary>
        /// Selects the trailing 1 of END1 so it can be matched to the loop number.
        /// </summary>
        private void miInsEND_Command()
        {
            this.velretorEditor.TextInsert("END1");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 1, 1);
        }

        /// <summary>
        /// Steps back 2 from the end of the 8-character text to select the space inside the
        /// brackets.
        /// </summary>
        private void miInsBprnt_Command()
        {
            this.velretorEditor.TextInsert("BPRNT[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsDprnt_Command()
        {
            this.velretorEditor.TextInsert("DPRNT[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsPopen_Command()
        {
            this.velretorEditor.TextInsert("POPEN31\r\n");
        }

        private void miInsPclos_Command()
        {
            this.velretorEditor.TextInsert("PCLOS31\r\n");
        }

        /// <summary>
        /// Places the caret, with nothing selected, between &lt; and &gt;, 3 characters before the
        /// end of the 11-character insert.
        /// </summary>
        private void miInsFopen_Command()
        {
            this.velretorEditor.TextInsert("FOPEN4 <>\r\n");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 3, 0);
        }

        private void miInsFclos_Command()
        {
            this.velretorEditor.TextInsert("FCLOS\r\n");
        }

        /// <summary>
        /// Selects the 500 at index 6 of the 26-character text, 20 back from its end, so the start
        /// number can be overtyped.
        /// </summary>
        private void miInsSetvn_Command()
        {
            this.velretorEditor.TextInsert("SETVN 500 [VAR500, VAR501]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 20, 3);
        }

        /// <summary>
        /// Selects the 1 inside the brackets.
        /// </summary>
        private void miInsAx_Command()
        {
            this.velretorEditor.TextInsert("AX[1]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        /// <summary>
        /// Selects the X inside the brackets.
        /// </summary>
        private void miInsAxnum_Command()
        {
            this.velretorEditor.TextInsert("AXNUM[X]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsCond_Command()
        {
        }

        /// <summary>
        /// Selects the space inside the brackets, 2 back from the end.
        /// </summary>
        private void miInsIF_Command()
        {
            this.velretorEditor.TextInsert("IF [ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsLT_Command()
        {
            this.velretorEditor.TextInsert("LT");
        }

        private void miInsLE_Command()
        {
            this.velretorEditor.TextInsert("LE");
        }

        private void miInsEQ_Command()
        {
            this.velretorEditor.TextInsert("EQ");
        }

        private void miInsNE_Command()
        {
            this.velretorEditor.TextInsert("NE");
        }

        private void miInsGE_Command()
        {
            this.velretorEditor.TextInsert("GE");
        }

        private void miInsGT_Command()
        {
            this.velretorEditor.TextInsert("GT");
        }

        private void miInsGOTO_Command()
        {
            this.velretorEditor.TextInsert("GOTO");
        }

        private void miInsTHEN_Command()
        {
            this.velretorEditor.TextInsert("THEN");
        }

        private void miIns10_Command()
        {
        }

        private void miInsOpr_Command()
        {
        }

        /// <summary>
        /// Like the function snippets below, this selects the space inside the brackets, 2
        /// characters from the end, so the argument can be typed directly.
        /// </summary>
        private void miInsABS_Command()
        {
            this.velretorEditor.TextInsert("ABS[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsBIN_Command()
        {
            this.velretorEditor.TextInsert("BIN");
        }

        private void miInsBCD_Command()
        {
            this.velretorEditor.TextInsert("BCD");
        }

        private void miInsFIX_Command()
        {
            this.velretorEditor.TextInsert("FIX[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsFUP_Command()
        {
            this.velretorEditor.TextInsert("FUP[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsNOT_Command()
        {
            this.velretorEditor.TextInsert("NOT");
        }

        private void miInsOR_Command()
        {
            this.velretorEditor.TextInsert("OR");
        }

        private void miInsXOR_Command()
        {
            this.velretorEditor.TextInsert("XOR");
        }

        private void miInsAND_Command()
        {
            this.velretorEditor.TextInsert("AND");
        }

        private void miInsMOD_Command()
        {
            this.velretorEditor.TextInsert("MOD");
        }

        private void miInsFnc_Command()
        {
        }

        /// <summary>
        /// Function snippets select the space inside their brackets, 2 characters from the end.
        /// </summary>
        private void miInsSIN_Command()
        {
            this.velretorEditor.TextInsert("SIN[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsCOS_Command()
        {
            this.velretorEditor.TextInsert("COS[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsTAN_Command()
        {
            this.velretorEditor.TextInsert("TAN[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsEXP_Command()
        {
            this.velretorEditor.TextInsert("EXP[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsASIN_Command()
        {
            this.velretorEditor.TextInsert("ASIN[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsACOS_Command()
        {
            this.velretorEditor.TextInsert("ACOS[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsATAN_Command()
        {
            this.velretorEditor.TextInsert("ATAN[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsLN_Command()
        {
            this.velretorEditor.TextInsert("LN[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        private void miInsSQRT_Command()
        {
            this.velretorEditor.TextInsert("SQRT[ ]");
            this.velretorEditor.Select(this.velretorEditor.SelectionStart - 2, 1);
        }

        /// <summary>
        /// Virtual hook for coordinate insertion, empty here.
        /// </summary>
        protected virtual void miInsCoord_Command()
        {
        }

        /// <summary>
        /// Lets a subclass insert text at the caret.
        /// </summary>
        protected void TextInsert(string text)
        {
            this.velretorEditor.TextInsert(text);
        }

        private void miNr_Command()
        {
        }

        /// <summary>
        /// Click focus is switched off while the renumber dialog is shown. The dialog is reused
        /// unless it has been disposed.
        /// </summary>
        private void miNrRenum_Command()
        {
            base.EnableClickFocus = false;
            if ((this.fRenumber == null) || this.fRenumber.DisposedForm)
            {
                this.fRenumber = new RenumberForm(this);
            }
            this.fRenumber.ShowWindow();
        }

        /// <summary>
        /// Same stop path as the search cancel, without touching SearchAllStart or the active menu.
        /// </summary>
        private void miNrCancel_Command()
        {
            if (this.searchClass != null)
            {
                this.searchClass.WorkBreak = true;
            }
            this.VisibleSearchEnd();
            this.SearchEnable(false);
            if (this.softkeyForm != null)
            {
                this.softkeyForm.softkey.ChangeText();
            }
        }

        /// <summary>
        /// Check-type items carry their new state in Checked when the command runs. These handlers
        /// copy it to the editor or to the shared static flag.
        /// </summary>
        private void miNrAuto_Command()
        {
            this.velretorEditor.TextAutoNumber = this.miNrAuto.Checked;
        }

        private void miSetBlockBreak_Command()
        {
            this.velretorEditor.WordWrap = this.miSetBlockBreak.Checked;
        }

        private void miEnCommFromT_Command()
        {
            EnabledTcommentFromTValue = this.miEnCommFromT.Checked;
        }

        /// <summary>
        /// Applies the setting and stores it in the registry, so the constructor restores it next
        /// time.
        /// </summary>
        private void miScriptErrorSupressed_Command()
        {
            this.velretorEditor.ScriptErrorSupressed = this.miScriptErrorSupressed.Checked;
            this.ChangeRegistry("ScriptErrorSupressed", this.miScriptErrorSupressed.Checked);
        }

        /// <summary>
        /// Changes the wizard only if the option check passes now and also passed at construction.
        /// Switching it on also switches autosize on.
        /// </summary>
        private void miWizardOn_Command()
        {
            if (AlnoTo.Common.State.CheckOption(10, 12, -1) && this.LorleToENa)
            {
                this.velretorEditor.WizardOn = this.miWizardOn.Checked;
                if (this.miWizardOn.Checked)
                {
                    this.miWizardAutSize.Checked = true;
                    this.miWizardAutSize_Command();
                }
                this.ChangeRegistry("WizardOn", this.miWizardOn.Checked);
            }
        }

        private void miWizardAutSize_Command()
        {
            this.velretorEditor.WizardAutSize = this.miWizardAutSize.Checked;
            this.ChangeRegistry("WizardAutSize", this.miWizardAutSize.Checked);
        }

        /// <summary>
        /// Writes "true" or "false" as the string value Checked, creating the key if needed;
        /// ReadRegistry reads the same layout. Errors are swallowed.
        /// </summary>
        private void ChangeRegistry(string regkey, bool value)
        {
            try
            {
                RegistryKey subKey = Config.RkeyMain.OpenSubKey(Config.RegistryPathName + @"\" + regkey, true);
                if (subKey == null)
                {
                    subKey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName + @"\" + regkey);
                    if (subKey == null)
                    {
                        return;
                    }
                }
                if (value)
                {
                    subKey.SetValue("Checked", "true");
                }
                else
                {
                    subKey.SetValue("Checked", "false");
                }
                subKey.Close();
            }
            catch (Exception exception)
            {
                exception.Message.ToString();
            }
        }

        private void miEditOpFont_Command()
        {
        }

        /// <summary>
        /// Presets rebuild the font in its current face at 10, 13 or 16 points. The Font setter
        /// then updates the editor and the preset checks.
        /// </summary>
        private void miSetSmall_Command()
        {
            this.Font = new Font(this.Font.Name, this.defaultSize - 3f, Config.FontStyleText);
        }

        private void miSetMiddle_Command()
        {
            this.Font = new Font(this.Font.Name, this.defaultSize, Config.FontStyleText);
        }

        private void miSetBlock_Command()
        {
            this.Font = new Font(this.Font.Name, this.defaultSize + 3f, Config.FontStyleText);
        }

        /// <summary>
        /// Shows the font dialog created in the constructor, with this form as owner.
        /// </summary>
        private void miSetCustom_Command()
        {
            this.velretorFontDialog.ShowDialog();
        }

        private void miEditOpHelp_Command()
        {
        }

        /// <summary>
        /// Archive may be changed at levels up to 3. When the level is higher, or SetAttributes
        /// fails, the check mark is flipped back so it matches the unchanged file.
        /// </summary>
        private void miPropArchive_Command()
        {
            if (this.securityValue <= 3)
            {
                if (!this.SetAttributes(FileAttributes.Archive))
                {
                    this.miPropArchive.Checked = !this.miPropArchive.Checked;
                }
            }
            else
            {
                this.miPropArchive.Checked = !this.miPropArchive.Checked;
            }
        }

        /// <summary>
        /// ReadOnly follows the same rule as Archive: levels up to 3 only.
        /// </summary>
        private void miPropRead_Command()
        {
            if (this.securityValue <= 3)
            {
                if (!this.SetAttributes(FileAttributes.ReadOnly))
                {
                    this.miPropRead.Checked = !this.miPropRead.Checked;
                }
            }
            else
            {
                this.miPropRead.Checked = !this.miPropRead.Checked;
            }
        }

        /// <summary>
        /// Hidden may be changed only at levels 0 and 1.
        /// </summary>
        private void miPropHidden_Command()
        {
            if (this.securityValue <= 1)
            {
                if (!this.SetAttributes(FileAttributes.Hidden))
                {
                    this.miPropHidden.Checked = !this.miPropHidden.Checked;
                }
            }
            else
            {
                this.miPropHidden.Checked = !this.miPropHidden.Checked;
            }
        }

        /// <summary>
        /// System may be changed only at level 0. These limits match the mask SetSecurity builds.
        /// </summary>
        private void miPropSystem_Command()
        {
            if (this.securityValue == 0)
            {
                if (!this.SetAttributes(FileAttributes.System))
                {
                    this.miPropSystem.Checked = !this.miPropSystem.Checked;
                }
            }
            else
            {
                this.miPropSystem.Checked = !this.miPropSystem.Checked;
            }
        }

        /// <summary>
        /// Starts a renumbering worker. chStart is its search text and nextString its replacement;
        /// the selection bounds and text length limit the range, and numbers start at iNrStart in
        /// steps of iNrStep. A running worker is asked to stop, and its thread is aborted first.
        /// </summary>
        public void TextRenumbering(char chStart, string nextString, int iNrStart, int iNrStep)
        {
            this.VisibleSearchStart();
            if (this.searchClass != null)
            {
                this.searchClass.WorkBreak = true;
            }
            this.searchClass = new SearchEditorClass(this, chStart.ToString(), nextString);
            this.searchClass.SetSelectPos(this.velretorEditor.SelectionStart, this.velretorEditor.SelectionLength, this.velretorEditor.TextLength);
            this.searchClass.NumberSearch = true;
            this.searchClass.NumberStart = iNrStart;
            this.searchClass.NumberStep = iNrStep;
            if (!this.bFastReplaceText)
            {
                this.searchClass.str = null;
            }
            else
            {
                // In fast mode the worker receives the full text; otherwise it receives null.
                this.searchClass.str = this.velretorEditor.GetText;
            }
            if (this.tSearch != null)
            {
                this.tSearch.Abort();
                this.tSearch = new Thread(new ThreadStart(this.searchClass.DoWork));
            }
            else
            {
                this.tSearch = new Thread(new ThreadStart(this.searchClass.DoWork));
            }
            this.tSearch.Priority = ThreadPriority.BelowNormal;
            this.tSearch.Name = "EditorSearchNThread" + base.Index;
            this.tSearch.Start();
        }

        /// <summary>
        /// Enters the busy state: menus off and a running-search message in the editor.
        /// </summary>
        private void VisibleSearchStart()
        {
            this.EnabledMenu(false);
            this.velretorEditor.TextMessage = ResourceMain.ViewSearchRun;
        }

        /// <summary>
        /// Leaves the busy state: menus back on, caret scrolled into view, message cleared and soft
        /// keys relabelled.
        /// </summary>
        private void VisibleSearchEnd()
        {
            this.EnabledMenu(true);
            this.velretorEditor.ScrollToCaret();
            this.velretorEditor.TextMessage = "";
            if (this.softkeyForm != null)
            {
                this.softkeyForm.softkey.ChangeText();
            }
        }

        /// <summary>
        /// Enables or disables the editing, search, file and insert commands together. The wizard
        /// command stays disabled when the editor reports no wizard, and Paste is only re-enabled
        /// when the clipboard holds text.
        /// </summary>
        private void EnabledMenu(bool enabled)
        {
            if (this.velretorEditor.WizardExits)
            {
                this.miWizard.Enabled = enabled;
            }
            else
            {
                this.miWizard.Enabled = false;
            }
            this.miEditCopy.Enabled = enabled;
            this.miEditCut.Enabled = enabled;
            if (enabled)
            {
                this.miEditPaste.Enabled = this.GetIsPasteText();
            }
            else
            {
                this.miEditPaste.Enabled = enabled;
            }
            this.miEditUndo.Enabled = enabled;
            this.miEditSelAll.Enabled = enabled;
            this.miSearchLast.Enabled = enabled;
            this.miSearchNext.Enabled = enabled;
            this.miSearchRepl.Enabled = enabled;
            this.miSearchReplAll.Enabled = enabled;
            this.miNrRenum.Enabled = enabled;
            this.miFileNew.Enabled = enabled;
            this.miFileOpen.Enabled = enabled;
            this.miFileSave.Enabled = enabled;
            this.miFileSaveas.Enabled = enabled;
            this.miInsABS.Enabled = enabled;
            this.miInsACOS.Enabled = enabled;
            this.miInsAND.Enabled = enabled;
            this.miInsASIN.Enabled = enabled;
            this.miInsATAN.Enabled = enabled;
            this.miInsBCD.Enabled = enabled;
            this.miInsBIN.Enabled = enabled;
            this.miInsBprnt.Enabled = enabled;
            this.miInsCond.Enabled = enabled;
            this.miInsCoord.Enabled = enabled;
            this.miInsCOS.Enabled = enabled;
            this.miInsDate.Enabled = enabled;
            this.miInsDO.Enabled = enabled;
            this.miInsDprnt.Enabled = enabled;
            this.miInsEND.Enabled = enabled;
            this.miInsEQ.Enabled = enabled;
            this.miInsEXP.Enabled = enabled;
            this.miInsFIX.Enabled = enabled;
            this.miInsFnc.Enabled = enabled;
            this.miInsFUP.Enabled = enabled;
            this.miInsGE.Enabled = enabled;
            this.miInsGOTO.Enabled = enabled;
            this.miInsGT.Enabled = enabled;
            this.miInsIF.Enabled = enabled;
            this.miInsLE.Enabled = enabled;
            this.miInsLN.Enabled = enabled;
            this.miInsLT.Enabled = enabled;
            this.miInsMix.Enabled = enabled;
            this.miInsMOD.Enabled = enabled;
            this.miInsNE.Enabled = enabled;
            this.miInsNOT.Enabled = enabled;
            this.miInsNumber.Enabled = enabled;
            this.miInsOpr.Enabled = enabled;
            this.miInsOR.Enabled = enabled;
            this.miInsPclos.Enabled = enabled;
            this.miInsPopen.Enabled = enabled;
            this.miInsSetvn.Enabled = enabled;
            this.miInsSIN.Enabled = enabled;
            this.miInsSQRT.Enabled = enabled;
            this.miInsTAN.Enabled = enabled;
            this.miInsTHEN.Enabled = enabled;
            this.miInsWhile.Enabled = enabled;
            this.miInsXOR.Enabled = enabled;
            this.miSetBlock.Enabled = enabled;
        }

        /// <summary>
        /// Clipboard access can throw, for example while another process holds it. Any error counts
        /// as no text.
        /// </summary>
        private bool GetIsPasteText()
        {
            try
            {
                if (!Clipboard.ContainsText())
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Virtual hook for wizard text; empty here.
        /// </summary>
        protected virtual string GetStockCode()
        {
            return "";
        }

        /// <summary>
        /// Disposes the designer container when disposing and calls GC.SuppressFinalize before the
        /// base dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every menu item and the editor, arranges them into the main and operation menu
        /// trees, binds each item to its command handler and applies the designer resources. Items
        /// without a handler, such as miEdit6 or miNr2, only show their text. Must run before
        /// anything in the constructor touches these fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditorWnd));
            this.velretorFontDialog = new VELRETORFontDialog(this.components);
            this.velretorOpenFileDialog = new FileDialogOpenNew(this.components);
            this.velretorSaveFileDialog = new FileDialogSaveNew(this.components);
            this.velretorEditor = new VELRETOREditor();
            this.miFile = new VelretorMenuItem();
            this.miFileNew = new VelretorMenuItem();
            this.miFileOpen = new VelretorMenuItem();
            this.miFileSave = new VelretorMenuItem();
            this.miFileSaveas = new VelretorMenuItem();
            this.miEdit = new VelretorMenuItem();
            this.miEditUndo = new VelretorMenuItem();
            this.miEditCut = new VelretorMenuItem();
            this.miEditCopy = new VelretorMenuItem();
            this.miEditPaste = new VelretorMenuItem();
            this.miEditSelAll = new VelretorMenuItem();
            this.miEditSearch = new VelretorMenuItem();
            this.miWizard = new VelretorMenuItem();
            this.miSearchNext = new VelretorMenuItem();
            this.miSearchLast = new VelretorMenuItem();
            this.miSearchRepl = new VelretorMenuItem();
            this.miSearchReplAll = new VelretorMenuItem();
            this.miSearchCancel = new VelretorMenuItem();
            this.miSearchLower = new VelretorMenuItem();
            this.miCheckCRLF = new VelretorMenuItem();
            this.miSearchCRLF = new VelretorMenuItem();
            this.miSearchCRLFrepl = new VelretorMenuItem();
            this.miInsert = new VelretorMenuItem();
            this.miInsMix = new VelretorMenuItem();
            this.miInsData = new VelretorMenuItem();
            this.miInsNumber = new VelretorMenuItem();
            this.miInsDate = new VelretorMenuItem();
            this.miInsWhile = new VelretorMenuItem();
            this.miInsDO = new VelretorMenuItem();
            this.miInsEND = new VelretorMenuItem();
            this.miInsBprnt = new VelretorMenuItem();
            this.miInsDprnt = new VelretorMenuItem();
            this.miInsPopen = new VelretorMenuItem();
            this.miInsPclos = new VelretorMenuItem();
            this.miInsFopen = new VelretorMenuItem();
            this.miInsFclos = new VelretorMenuItem();
            this.miInsSetvn = new VelretorMenuItem();
            this.miInsAx = new VelretorMenuItem();
            this.miInsAxnum = new VelretorMenuItem();
            this.miInsCond = new VelretorMenuItem();
            this.miInsIF = new VelretorMenuItem();
            this.miInsLT = new VelretorMenuItem();
            this.miInsLE = new VelretorMenuItem();
            this.miInsEQ = new VelretorMenuItem();
            this.miInsNE = new VelretorMenuItem();
            this.miInsGE = new VelretorMenuItem();
            this.miInsGT = new VelretorMenuItem();
            this.miInsGOTO = new VelretorMenuItem();
            this.miInsTHEN = new VelretorMenuItem();
            this.miIns10 = new VelretorMenuItem();
            this.miInsOpr = new VelretorMenuItem();
            this.miInsABS = new VelretorMenuItem();
            this.miInsBIN = new VelretorMenuItem();
            this.miInsBCD = new VelretorMenuItem();
            this.miInsFIX = new VelretorMenuItem();
            this.miInsFUP = new VelretorMenuItem();
            this.miInsNOT = new VelretorMenuItem();
            this.miInsOR = new VelretorMenuItem();
            this.miInsXOR = new VelretorMenuItem();
            this.miInsAND = new VelretorMenuItem();
            this.miInsMOD = new VelretorMenuItem();
            this.miInsFnc = new VelretorMenuItem();
            this.miInsSIN = new VelretorMenuItem();
            this.miInsCOS = new VelretorMenuItem();
            this.miInsTAN = new VelretorMenuItem();
            this.miInsEXP = new VelretorMenuItem();
            this.miInsASIN = new VelretorMenuItem();
            this.miInsACOS = new VelretorMenuItem();
            this.miInsATAN = new VelretorMenuItem();
            this.miInsLN = new VelretorMenuItem();
            this.miInsSQRT = new VelretorMenuItem();
            this.miInsCoord = new VelretorMenuItem();
            this.miNr = new VelretorMenuItem();
            this.miNrRenum = new VelretorMenuItem();
            this.miNrCancel = new VelretorMenuItem();
            this.miNr2 = new VelretorMenuItem();
            this.miNr3 = new VelretorMenuItem();
            this.miNrAuto = new VelretorMenuItem();
            this.miRunAut = new VelretorMenuItem();
            this.miEdit7 = new VelretorMenuItem();
            this.miEdit8 = new VelretorMenuItem();
            this.miProp = new VelretorMenuItem();
            this.miPropArchive = new VelretorMenuItem();
            this.miPropRead = new VelretorMenuItem();
            this.miPropHidden = new VelretorMenuItem();
            this.miPropSystem = new VelretorMenuItem();
            this.miEditOp2 = new VelretorMenuItem();
            this.miEditOp3 = new VelretorMenuItem();
            this.miEditOp4 = new VelretorMenuItem();
            this.miEditOp5 = new VelretorMenuItem();
            this.miEditOp6 = new VelretorMenuItem();
            this.miEditOp7 = new VelretorMenuItem();
            this.miEditOp8 = new VelretorMenuItem();
            this.miEditOpFont = new VelretorMenuItem();
            this.miSetSmall = new VelretorMenuItem();
            this.miSetMiddle = new VelretorMenuItem();
            this.miSetBlock = new VelretorMenuItem();
            this.miSetCustom = new VelretorMenuItem();
            this.miEditOpHelp = new VelretorMenuItem();
            this.miSetBlockBreak = new VelretorMenuItem();
            this.miEditComm = new VelretorMenuItem();
            this.miEditCommUn = new VelretorMenuItem();
            this.miWizardOn = new VelretorMenuItem();
            this.miWizardAutSize = new VelretorMenuItem();
            this.miScriptErrorSupressed = new VelretorMenuItem();
            this.miEnCommFromT = new VelretorMenuItem();
            this.miEdit6 = new VelretorMenuItem();
            this.miEditSelLine = new VelretorMenuItem();
            base.ClientPanel.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.captionBar, "captionBar");
            base.ClientPanel.Controls.Add(this.velretorEditor);
            resources.ApplyResources(base.ClientPanel, "ClientPanel");
            this.mainMenuVELRETOR.MenuItems.Add(this.miRunAut);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFile);
            this.mainMenuVELRETOR.MenuItems.Add(this.miEdit);
            this.mainMenuVELRETOR.MenuItems.Add(this.miInsert);
            this.mainMenuVELRETOR.MenuItems.Add(this.miNr);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSetBlockBreak);
            this.mainMenuVELRETOR.MenuItems.Add(this.miWizard);
            this.mainMenuVELRETOR.MenuItems.Add(this.miWizardOn);
            this.mainMenuVELRETOR.MenuItems.Add(this.miWizardAutSize);
            this.mainMenuOperation.MenuItems.Add(this.miProp);
            this.mainMenuOperation.MenuItems.Add(this.miScriptErrorSupressed);
            this.mainMenuOperation.MenuItems.Add(this.miEnCommFromT);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp4);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp5);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp6);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp7);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp8);
            this.mainMenuOperation.MenuItems.Add(this.miEditOpFont);
            this.mainMenuOperation.MenuItems.Add(this.miEditOpHelp);
            this.velretorOpenFileDialog.FileName = "";
            this.velretorOpenFileDialog.Filter = "";
            this.velretorOpenFileDialog.FilterIndex = 1;
            this.velretorOpenFileDialog.InitialDirectory = "";
            this.velretorSaveFileDialog.FileName = "";
            this.velretorSaveFileDialog.Filter = "";
            this.velretorSaveFileDialog.FilterIndex = 1;
            this.velretorSaveFileDialog.InitialDirectory = "";
            resources.ApplyResources(this.velretorEditor, "velretorEditor");
            this.velretorEditor.Name = "velretorEditor";
            this.velretorEditor.SelectedText = "";
            this.velretorEditor.WordWrap = false;
            this.miFile.MenuItems.Add(this.miFileNew);
            this.miFile.MenuItems.Add(this.miFileOpen);
            this.miFile.MenuItems.Add(this.miFileSave);
            this.miFile.MenuItems.Add(this.miFileSaveas);
            resources.ApplyResources(this.miFile, "miFile");
            this.miFile.Type = VelretorMenuItem.tItemMode.Normal;
            this.miFile.Command += new VelretorMenuItem.tCommand(this.miFile_Command);
            resources.ApplyResources(this.miFileNew, "miFileNew");
            this.miFileNew.Type = VelretorMenuItem.tItemMode.Command;
            this.miFileNew.Command += new VelretorMenuItem.tCommand(this.miFileNew_Command);
            resources.ApplyResources(this.miFileOpen, "miFileOpen");
            this.miFileOpen.Type = VelretorMenuItem.tItemMode.Command;
            this.miFileOpen.Command += new VelretorMenuItem.tCommand(this.miFileOpen_Command);
            resources.ApplyResources(this.miFileSave, "miFileSave");
            this.miFileSave.Type = VelretorMenuItem.tItemMode.Command;
            this.miFileSave.Command += new VelretorMenuItem.tCommand(this.miFileSave_Command);
            resources.ApplyResources(this.miFileSaveas, "miFileSaveas");
            this.miFileSaveas.Type = VelretorMenuItem.tItemMode.Command;
            this.miFileSaveas.Command += new VelretorMenuItem.tCommand(this.miFileSaveas_Command);
            this.miEdit.MenuItems.Add(this.miEditUndo);
            this.miEdit.MenuItems.Add(this.miEditCut);
            this.miEdit.MenuItems.Add(this.miEditCopy);
            this.miEdit.MenuItems.Add(this.miEditPaste);
            this.miEdit.MenuItems.Add(this.miEditSelAll);
            this.miEdit.MenuItems.Add(this.miEditSearch);
            this.miEdit.MenuItems.Add(this.miEditSelLine);
            this.miEdit.MenuItems.Add(this.miEdit6);
            this.miEdit.MenuItems.Add(this.miEditComm);
            this.miEdit.MenuItems.Add(this.miEditCommUn);
            resources.ApplyResources(this.miEdit, "miEdit");
            this.miEdit.Type = VelretorMenuItem.tItemMode.Normal;
            this.miEdit.Command += new VelretorMenuItem.tCommand(this.miEdit_Command);
            resources.ApplyResources(this.miEditUndo, "miEditUndo");
            this.miEditUndo.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditUndo.Command += new VelretorMenuItem.tCommand(this.miEditUndo_Command);
            resources.ApplyResources(this.miEditCut, "miEditCut");
            this.miEditCut.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditCut.Command += new VelretorMenuItem.tCommand(this.miEditCut_Command);
            resources.ApplyResources(this.miEditCopy, "miEditCopy");
            this.miEditCopy.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditCopy.Command += new VelretorMenuItem.tCommand(this.miEditCopy_Command);
            resources.ApplyResources(this.miEditPaste, "miEditPaste");
            this.miEditPaste.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditPaste.Command += new VelretorMenuItem.tCommand(this.miEditPaste_Command);
            resources.ApplyResources(this.miEditSelAll, "miEditSelAll");
            this.miEditSelAll.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditSelAll.Command += new VelretorMenuItem.tCommand(this.miEditSelAll_Command);
            resources.ApplyResources(this.miEditSelLine, "miEditSelLine");
            this.miEditSelLine.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditSelLine.Command += new VelretorMenuItem.tCommand(this.miEditSelLine_Command);
            resources.ApplyResources(this.miEdit6, "miEdit6");
            this.miEdit6.Type = VelretorMenuItem.tItemMode.Command;
            resources.ApplyResources(this.miWizard, "miWizard");
            this.miWizard.Type = VelretorMenuItem.tItemMode.Command;
            this.miWizard.Command += new VelretorMenuItem.tCommand(this.miWizard_Command);
            resources.ApplyResources(this.miEditComm, "miEditComm");
            this.miEditComm.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditComm.Command += new VelretorMenuItem.tCommand(this.miEditComm_Command);
            resources.ApplyResources(this.miEditCommUn, "miEditCommUn");
            this.miEditCommUn.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditCommUn.Command += new VelretorMenuItem.tCommand(this.miEditCommUn_Command);
            this.miEditSearch.MenuItems.Add(this.miSearchNext);
            this.miEditSearch.MenuItems.Add(this.miSearchLast);
            this.miEditSearch.MenuItems.Add(this.miSearchRepl);
            this.miEditSearch.MenuItems.Add(this.miSearchReplAll);
            this.miEditSearch.MenuItems.Add(this.miSearchCancel);
            this.miEditSearch.MenuItems.Add(this.miSearchLower);
            this.miEditSearch.MenuItems.Add(new VelretorMenuItem());
            this.miEditSearch.MenuItems.Add(this.miCheckCRLF);
            this.miEditSearch.MenuItems.Add(this.miSearchCRLF);
            this.miEditSearch.MenuItems.Add(this.miSearchCRLFrepl);
            resources.ApplyResources(this.miEditSearch, "miEditSearch");
            this.miEditSearch.Type = VelretorMenuItem.tItemMode.Normal;
            this.miEditSearch.Command += new VelretorMenuItem.tCommand(this.miEditSearch_Command);
            this.miEditSearch.EscapePressed += new VelretorMenuItem.tCommand(this.miEditSearch_EscapePressed);
            resources.ApplyResources(this.miSearchNext, "miSearchNext");
            this.miSearchNext.Type = VelretorMenuItem.tItemMode.Command;
            this.miSearchNext.Command += new VelretorMenuItem.tCommand(this.miSearchNext_Command);
            resources.ApplyResources(this.miSearchLast, "miSearchLast");
            this.miSearchLast.Type = VelretorMenuItem.tItemMode.Command;
            this.miSearchLast.Command += new VelretorMenuItem.tCommand(this.miSearchLast_Command);
            resources.ApplyResources(this.miSearchRepl, "miSearchRepl");
            this.miSearchRepl.Type = VelretorMenuItem.tItemMode.Command;
            this.miSearchRepl.Command += new VelretorMenuItem.tCommand(this.miSearchRepl_Command);
            resources.ApplyResources(this.miSearchReplAll, "miSearchReplAll");
            this.miSearchReplAll.Type = VelretorMenuItem.tItemMode.Command;
            this.miSearchReplAll.Command += new VelretorMenuItem.tCommand(this.miSearchReplAll_Command);
            resources.ApplyResources(this.miSearchCancel, "miSearchCancel");
            this.miSearchCancel.Type = VelretorMenuItem.tItemMode.Command;
            this.miSearchCancel.Command += new VelretorMenuItem.tCommand(this.miSearchCancel_Command);
            resources.ApplyResources(this.miSearchLower, "miSearchLower");
            this.miSearchLower.Type = VelretorMenuItem.tItemMode.Check;
            this.miSearchLower.Command += new VelretorMenuItem.tCommand(this.miSearchLower_Command);
            resources.ApplyResources(this.miCheckCRLF, "miCheckCRLF");
            this.miCheckCRLF.Text = "Check CR-LF";
            this.miCheckCRLF.Name = "miCheckCRLF";
            this.miCheckCRLF.Type = VelretorMenuItem.tItemMode.Command;
            this.miCheckCRLF.Command += new VelretorMenuItem.tCommand(this.miCheckCRLF_Command);
            resources.ApplyResources(this.miSearchCRLF, "miSearchCRLF");
            this.miSearchCRLF.Type = VelretorMenuItem.tItemMode.Command;
            this.miSearchCRLF.Command += new VelretorMenuItem.tCommand(this.miSearchCRLF_Command);
            resources.ApplyResources(this.miSearchCRLFrepl, "miSearchCRLFrepl");
            this.miSearchCRLFrepl.Type = VelretorMenuItem.tItemMode.Command;
            this.miSearchCRLFrepl.Command += new VelretorMenuItem.tCommand(this.miSearchCRLFrepl_Command);
            this.miInsert.MenuItems.Add(this.miInsMix);
            this.miInsert.MenuItems.Add(this.miInsData);
            this.miInsert.MenuItems.Add(this.miInsCond);
            this.miInsert.MenuItems.Add(this.miInsOpr);
            this.miInsert.MenuItems.Add(this.miInsFnc);
            this.miInsert.MenuItems.Add(this.miInsCoord);
            resources.ApplyResources(this.miInsert, "miInsert");
            this.miInsert.Type = VelretorMenuItem.tItemMode.Normal;
            this.miInsert.Command += new VelretorMenuItem.tCommand(this.miInsert_Command);
            this.miInsMix.MenuItems.Add(this.miInsNumber);
            this.miInsMix.MenuItems.Add(this.miInsDate);
            this.miInsMix.MenuItems.Add(this.miInsWhile);
            this.miInsMix.MenuItems.Add(this.miInsDO);
            this.miInsMix.MenuItems.Add(this.miInsEND);
            this.miInsMix.MenuItems.Add(this.miInsSetvn);
            this.miInsMix.MenuItems.Add(this.miInsAx);
            this.miInsMix.MenuItems.Add(this.miInsAxnum);
            resources.ApplyResources(this.miInsMix, "miInsMix");
            this.miInsMix.Type = VelretorMenuItem.tItemMode.Normal;
            this.miInsMix.Command += new VelretorMenuItem.tCommand(this.miInsMix_Command);
            this.miInsData.MenuItems.Add(this.miInsPopen);
            this.miInsData.MenuItems.Add(this.miInsPclos);
            this.miInsData.MenuItems.Add(this.miInsBprnt);
            this.miInsData.MenuItems.Add(this.miInsDprnt);
            this.miInsData.MenuItems.Add(this.miInsFopen);
            this.miInsData.MenuItems.Add(this.miInsFclos);
            resources.ApplyResources(this.miInsData, "miInsData");
            this.miInsData.Type = VelretorMenuItem.tItemMode.Normal;
            this.miInsData.Command += new VelretorMenuItem.tCommand(this.miInsData_Command);
            resources.ApplyResources(this.miInsNumber, "miInsNumber");
            this.miInsNumber.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsNumber.Command += new VelretorMenuItem.tCommand(this.miInsNumber_Command);
            resources.ApplyResources(this.miInsDate, "miInsDate");
            this.miInsDate.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsDate.Command += new VelretorMenuItem.tCommand(this.miInsDate_Command);
            resources.ApplyResources(this.miInsWhile, "miInsWhile");
            this.miInsWhile.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsWhile.Command += new VelretorMenuItem.tCommand(this.miInsWhile_Command);
            resources.ApplyResources(this.miInsDO, "miInsDO");
            this.miInsDO.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsDO.Command += new VelretorMenuItem.tCommand(this.miInsDO_Command);
            resources.ApplyResources(this.miInsEND, "miInsEND");
            this.miInsEND.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsEND.Command += new VelretorMenuItem.tCommand(this.miInsEND_Command);
            resources.ApplyResources(this.miInsBprnt, "miInsBprnt");
            this.miInsBprnt.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsBprnt.Command += new VelretorMenuItem.tCommand(this.miInsBprnt_Command);
            resources.ApplyResources(this.miInsDprnt, "miInsDprnt");
            this.miInsDprnt.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsDprnt.Command += new VelretorMenuItem.tCommand(this.miInsDprnt_Command);
            resources.ApplyResources(this.miInsPopen, "miInsPopen");
            this.miInsPopen.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsPopen.Command += new VelretorMenuItem.tCommand(this.miInsPopen_Command);
            resources.ApplyResources(this.miInsPclos, "miInsPclos");
            this.miInsPclos.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsPclos.Command += new VelretorMenuItem.tCommand(this.miInsPclos_Command);
            resources.ApplyResources(this.miInsFopen, "miInsFopen");
            this.miInsFopen.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsFopen.Command += new VelretorMenuItem.tCommand(this.miInsFopen_Command);
            resources.ApplyResources(this.miInsFclos, "miInsFclos");
            this.miInsFclos.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsFclos.Command += new VelretorMenuItem.tCommand(this.miInsFclos_Command);
            resources.ApplyResources(this.miInsSetvn, "miInsSetvn");
            this.miInsSetvn.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsSetvn.Command += new VelretorMenuItem.tCommand(this.miInsSetvn_Command);
            resources.ApplyResources(this.miInsAx, "miInsAx");
            this.miInsAx.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsAx.Command += new VelretorMenuItem.tCommand(this.miInsAx_Command);
            resources.ApplyResources(this.miInsAxnum, "miInsAxnum");
            this.miInsAxnum.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsAxnum.Command += new VelretorMenuItem.tCommand(this.miInsAxnum_Command);
            this.miInsCond.MenuItems.Add(this.miInsIF);
            this.miInsCond.MenuItems.Add(this.miInsLT);
            this.miInsCond.MenuItems.Add(this.miInsLE);
            this.miInsCond.MenuItems.Add(this.miInsEQ);
            this.miInsCond.MenuItems.Add(this.miInsNE);
            this.miInsCond.MenuItems.Add(this.miInsGE);
            this.miInsCond.MenuItems.Add(this.miInsGT);
            this.miInsCond.MenuItems.Add(this.miInsGOTO);
            this.miInsCond.MenuItems.Add(this.miInsTHEN);
            this.miInsCond.MenuItems.Add(this.miIns10);
            resources.ApplyResources(this.miInsCond, "miInsCond");
            this.miInsCond.Type = VelretorMenuItem.tItemMode.Normal;
            this.miInsCond.Command += new VelretorMenuItem.tCommand(this.miInsCond_Command);
            resources.ApplyResources(this.miInsIF, "miInsIF");
            this.miInsIF.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsIF.Command += new VelretorMenuItem.tCommand(this.miInsIF_Command);
            resources.ApplyResources(this.miInsLT, "miInsLT");
            this.miInsLT.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsLT.Command += new VelretorMenuItem.tCommand(this.miInsLT_Command);
            resources.ApplyResources(this.miInsLE, "miInsLE");
            this.miInsLE.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsLE.Command += new VelretorMenuItem.tCommand(this.miInsLE_Command);
            resources.ApplyResources(this.miInsEQ, "miInsEQ");
            this.miInsEQ.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsEQ.Command += new VelretorMenuItem.tCommand(this.miInsEQ_Command);
            resources.ApplyResources(this.miInsNE, "miInsNE");
            this.miInsNE.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsNE.Command += new VelretorMenuItem.tCommand(this.miInsNE_Command);
            resources.ApplyResources(this.miInsGE, "miInsGE");
            this.miInsGE.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsGE.Command += new VelretorMenuItem.tCommand(this.miInsGE_Command);
            resources.ApplyResources(this.miInsGT, "miInsGT");
            this.miInsGT.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsGT.Command += new VelretorMenuItem.tCommand(this.miInsGT_Command);
            resources.ApplyResources(this.miInsGOTO, "miInsGOTO");
            this.miInsGOTO.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsGOTO.Command += new VelretorMenuItem.tCommand(this.miInsGOTO_Command);
            resources.ApplyResources(this.miInsTHEN, "miInsTHEN");
            this.miInsTHEN.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsTHEN.Command += new VelretorMenuItem.tCommand(this.miInsTHEN_Command);
            resources.ApplyResources(this.miIns10, "miIns10");
            this.miIns10.Type = VelretorMenuItem.tItemMode.Command;
            this.miIns10.Command += new VelretorMenuItem.tCommand(this.miIns10_Command);
            this.miInsOpr.MenuItems.Add(this.miInsABS);
            this.miInsOpr.MenuItems.Add(this.miInsBIN);
            this.miInsOpr.MenuItems.Add(this.miInsBCD);
            this.miInsOpr.MenuItems.Add(this.miInsFIX);
            this.miInsOpr.MenuItems.Add(this.miInsFUP);
            this.miInsOpr.MenuItems.Add(this.miInsNOT);
            this.miInsOpr.MenuItems.Add(this.miInsOR);
            this.miInsOpr.MenuItems.Add(this.miInsXOR);
            this.miInsOpr.MenuItems.Add(this.miInsAND);
            this.miInsOpr.MenuItems.Add(this.miInsMOD);
            resources.ApplyResources(this.miInsOpr, "miInsOpr");
            this.miInsOpr.Type = VelretorMenuItem.tItemMode.Normal;
            this.miInsOpr.Command += new VelretorMenuItem.tCommand(this.miInsOpr_Command);
            resources.ApplyResources(this.miInsABS, "miInsABS");
            this.miInsABS.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsABS.Command += new VelretorMenuItem.tCommand(this.miInsABS_Command);
            resources.ApplyResources(this.miInsBIN, "miInsBIN");
            this.miInsBIN.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsBIN.Command += new VelretorMenuItem.tCommand(this.miInsBIN_Command);
            resources.ApplyResources(this.miInsBCD, "miInsBCD");
            this.miInsBCD.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsBCD.Command += new VelretorMenuItem.tCommand(this.miInsBCD_Command);
            resources.ApplyResources(this.miInsFIX, "miInsFIX");
            this.miInsFIX.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsFIX.Command += new VelretorMenuItem.tCommand(this.miInsFIX_Command);
            resources.ApplyResources(this.miInsFUP, "miInsFUP");
            this.miInsFUP.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsFUP.Command += new VelretorMenuItem.tCommand(this.miInsFUP_Command);
            resources.ApplyResources(this.miInsNOT, "miInsNOT");
            this.miInsNOT.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsNOT.Command += new VelretorMenuItem.tCommand(this.miInsNOT_Command);
            resources.ApplyResources(this.miInsOR, "miInsOR");
            this.miInsOR.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsOR.Command += new VelretorMenuItem.tCommand(this.miInsOR_Command);
            resources.ApplyResources(this.miInsXOR, "miInsXOR");
            this.miInsXOR.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsXOR.Command += new VelretorMenuItem.tCommand(this.miInsXOR_Command);
            resources.ApplyResources(this.miInsAND, "miInsAND");
            this.miInsAND.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsAND.Command += new VelretorMenuItem.tCommand(this.miInsAND_Command);
            resources.ApplyResources(this.miInsMOD, "miInsMOD");
            this.miInsMOD.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsMOD.Command += new VelretorMenuItem.tCommand(this.miInsMOD_Command);
            this.miInsFnc.MenuItems.Add(this.miInsSIN);
            this.miInsFnc.MenuItems.Add(this.miInsCOS);
            this.miInsFnc.MenuItems.Add(this.miInsTAN);
            this.miInsFnc.MenuItems.Add(this.miInsEXP);
            this.miInsFnc.MenuItems.Add(this.miInsASIN);
            this.miInsFnc.MenuItems.Add(this.miInsACOS);
            this.miInsFnc.MenuItems.Add(this.miInsATAN);
            this.miInsFnc.MenuItems.Add(this.miInsLN);
            this.miInsFnc.MenuItems.Add(this.miInsSQRT);
            resources.ApplyResources(this.miInsFnc, "miInsFnc");
            this.miInsFnc.Type = VelretorMenuItem.tItemMode.Normal;
            this.miInsFnc.Command += new VelretorMenuItem.tCommand(this.miInsFnc_Command);
            resources.ApplyResources(this.miInsSIN, "miInsSIN");
            this.miInsSIN.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsSIN.Command += new VelretorMenuItem.tCommand(this.miInsSIN_Command);
            resources.ApplyResources(this.miInsCOS, "miInsCOS");
            this.miInsCOS.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsCOS.Command += new VelretorMenuItem.tCommand(this.miInsCOS_Command);
            resources.ApplyResources(this.miInsTAN, "miInsTAN");
            this.miInsTAN.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsTAN.Command += new VelretorMenuItem.tCommand(this.miInsTAN_Command);
            resources.ApplyResources(this.miInsEXP, "miInsEXP");
            this.miInsEXP.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsEXP.Command += new VelretorMenuItem.tCommand(this.miInsEXP_Command);
            resources.ApplyResources(this.miInsASIN, "miInsASIN");
            this.miInsASIN.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsASIN.Command += new VelretorMenuItem.tCommand(this.miInsASIN_Command);
            resources.ApplyResources(this.miInsACOS, "miInsACOS");
            this.miInsACOS.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsACOS.Command += new VelretorMenuItem.tCommand(this.miInsACOS_Command);
            resources.ApplyResources(this.miInsATAN, "miInsATAN");
            this.miInsATAN.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsATAN.Command += new VelretorMenuItem.tCommand(this.miInsATAN_Command);
            resources.ApplyResources(this.miInsLN, "miInsLN");
            this.miInsLN.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsLN.Command += new VelretorMenuItem.tCommand(this.miInsLN_Command);
            resources.ApplyResources(this.miInsSQRT, "miInsSQRT");
            this.miInsSQRT.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsSQRT.Command += new VelretorMenuItem.tCommand(this.miInsSQRT_Command);
            resources.ApplyResources(this.miInsCoord, "miInsCoord");
            this.miInsCoord.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsCoord.Command += new VelretorMenuItem.tCommand(this.miInsCoord_Command);
            this.miNr.MenuItems.Add(this.miNrRenum);
            this.miNr.MenuItems.Add(this.miNrCancel);
            this.miNr.MenuItems.Add(this.miNr2);
            this.miNr.MenuItems.Add(this.miNr3);
            this.miNr.MenuItems.Add(this.miNrAuto);
            resources.ApplyResources(this.miNr, "miNr");
            this.miNr.Type = VelretorMenuItem.tItemMode.Normal;
            this.miNr.Command += new VelretorMenuItem.tCommand(this.miNr_Command);
            resources.ApplyResources(this.miNrRenum, "miNrRenum");
            this.miNrRenum.Type = VelretorMenuItem.tItemMode.Command;
            this.miNrRenum.Command += new VelretorMenuItem.tCommand(this.miNrRenum_Command);
            resources.ApplyResources(this.miNrCancel, "miNrCancel");
            this.miNrCancel.Type = VelretorMenuItem.tItemMode.Command;
            this.miNrCancel.Command += new VelretorMenuItem.tCommand(this.miNrCancel_Command);
            resources.ApplyResources(this.miNr2, "miNr2");
            this.miNr2.Type = VelretorMenuItem.tItemMode.Command;
            resources.ApplyResources(this.miNr3, "miNr3");
            this.miNr3.Type = VelretorMenuItem.tItemMode.Command;
            resources.ApplyResources(this.miNrAuto, "miNrAuto");
            this.miNrAuto.Type = VelretorMenuItem.tItemMode.Check;
            this.miNrAuto.Command += new VelretorMenuItem.tCommand(this.miNrAuto_Command);
            resources.ApplyResources(this.miRunAut, "miRunAut");
            this.miRunAut.Type = VelretorMenuItem.tItemMode.Command;
            this.miRunAut.Command += new VelretorMenuItem.tCommand(this.miRunAut_Command);
            resources.ApplyResources(this.miEdit7, "miEdit7");
            this.miEdit7.Type = VelretorMenuItem.tItemMode.Command;
            resources.ApplyResources(this.miEdit8, "miEdit8");
            this.miEdit8.Type = VelretorMenuItem.tItemMode.Command;
            this.miProp.MenuItems.Add(this.miPropArchive);
            this.miProp.MenuItems.Add(this.miPropRead);
            this.miProp.MenuItems.Add(this.miPropHidden);
            this.miProp.MenuItems.Add(this.miPropSystem);
            resources.ApplyResources(this.miProp, "miProp");
            this.miProp.Type = VelretorMenuItem.tItemMode.Normal;
            resources.ApplyResources(this.miPropArchive, "miPropArchive");
            this.miPropArchive.Type = VelretorMenuItem.tItemMode.Check;
            this.miPropArchive.Command += new VelretorMenuItem.tCommand(this.miPropArchive_Command);
            resources.ApplyResources(this.miPropRead, "miPropRead");
            this.miPropRead.Type = VelretorMenuItem.tItemMode.Check;
            this.miPropRead.Command += new VelretorMenuItem.tCommand(this.miPropRead_Command);
            resources.ApplyResources(this.miPropHidden, "miPropHidden");
            this.miPropHidden.Type = VelretorMenuItem.tItemMode.Check;
            this.miPropHidden.Command += new VelretorMenuItem.tCommand(this.miPropHidden_Command);
            resources.ApplyResources(this.miPropSystem, "miPropSystem");
            this.miPropSystem.Type = VelretorMenuItem.tItemMode.Check;
            this.miPropSystem.Command += new VelretorMenuItem.tCommand(this.miPropSystem_Command);
            resources.ApplyResources(this.miEditOp2, "miEditOp2");
            this.miEditOp2.Type = VelretorMenuItem.tItemMode.Command;
            resources.ApplyResources(this.miEditOp3, "miEditOp3");
            this.miEditOp3.Type = VelretorMenuItem.tItemMode.Command;
            resources.ApplyResources(this.miEditOp4, "miEditOp4");
            this.miEditOp4.Type = VelretorMenuItem.tItemMode.Command;
            resources.ApplyResources(this.miEditOp5, "miEditOp5");
            this.miEditOp5.Type = VelretorMenuItem.tItemMode.Command;
            resources.ApplyResources(this.miEditOp6, "miEditOp6");
            this.miEditOp6.Type = VelretorMenuItem.tItemMode.Command;
            resources.ApplyResources(this.miEditOp7, "miEditOp7");
            this.miEditOp7.Type = VelretorMenuItem.tItemMode.Command;
            resources.ApplyResources(this.miEditOp8, "miEditOp8");
            this.miEditOp8.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditOpFont.MenuItems.Add(this.miSetSmall);
            this.miEditOpFont.MenuItems.Add(this.miSetMiddle);
            this.miEditOpFont.MenuItems.Add(this.miSetBlock);
            this.miEditOpFont.MenuItems.Add(this.miSetCustom);
            resources.ApplyResources(this.miEditOpFont, "miEditOpFont");
            this.miEditOpFont.Type = VelretorMenuItem.tItemMode.Normal;
            this.miEditOpFont.Command += new VelretorMenuItem.tCommand(this.miEditOpFont_Command);
            this.miSetSmall.Checked = true;
            resources.ApplyResources(this.miSetSmall, "miSetSmall");
            this.miSetSmall.Type = VelretorMenuItem.tItemMode.Radio;
            this.miSetSmall.Command += new VelretorMenuItem.tCommand(this.miSetSmall_Command);
            resources.ApplyResources(this.miSetMiddle, "miSetMiddle");
            this.miSetMiddle.Type = VelretorMenuItem.tItemMode.Radio;
            this.miSetMiddle.Command += new VelretorMenuItem.tCommand(this.miSetMiddle_Command);
            resources.ApplyResources(this.miSetBlock, "miSetBlock");
            this.miSetBlock.Type = VelretorMenuItem.tItemMode.Radio;
            this.miSetBlock.Command += new VelretorMenuItem.tCommand(this.miSetBlock_Command);
            resources.ApplyResources(this.miSetCustom, "miSetCustom");
            this.miSetCustom.Type = VelretorMenuItem.tItemMode.Command;
            this.miSetCustom.Command += new VelretorMenuItem.tCommand(this.miSetCustom_Command);
            resources.ApplyResources(this.miEditOpHelp, "miEditOpHelp");
            this.miEditOpHelp.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditOpHelp.Command += new VelretorMenuItem.tCommand(this.miEditOpHelp_Command);
            resources.ApplyResources(this.miSetBlockBreak, "miSetBlockBreak");
            this.miSetBlockBreak.Type = VelretorMenuItem.tItemMode.Check;
            this.miSetBlockBreak.Command += new VelretorMenuItem.tCommand(this.miSetBlockBreak_Command);
            this.miWizardOn.Text = "lorleTo ON";
            this.miWizardOn.Type = VelretorMenuItem.tItemMode.Check;
            this.miWizardOn.Command += new VelretorMenuItem.tCommand(this.miWizardOn_Command);
            this.miWizardAutSize.Text = "lorleTo Autosize";
            this.miWizardAutSize.Type = VelretorMenuItem.tItemMode.Check;
            this.miWizardAutSize.Command += new VelretorMenuItem.tCommand(this.miWizardAutSize_Command);
            this.miScriptErrorSupressed.Text = "Err. Supressed";
            this.miScriptErrorSupressed.Type = VelretorMenuItem.tItemMode.Check;
            this.miScriptErrorSupressed.Command += new VelretorMenuItem.tCommand(this.miScriptErrorSupressed_Command);
            this.miEnCommFromT.Text = "Comment from T value";
            this.miEnCommFromT.Type = VelretorMenuItem.tItemMode.Check;
            this.miEnCommFromT.Command += new VelretorMenuItem.tCommand(this.miEnCommFromT_Command);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            base.ClientSizeMain = new Size(0x18a, 0xef);
            this.Name = "EditorWnd";
            base.ClientPanel.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Signature of the save-event handlers: an identifier and a message text.
        /// </summary>
        protected delegate void EventSaveChangeDelegate(int identifier, string saveFilename);

        /// <summary>
        /// Delegate types for the public Perform* fields: character access, forward and backward
        /// search, selection read and write, message display and search completion.
        /// </summary>
        public delegate char GetCharDelegate(int index);

        public delegate int GetIndexofDelegate(string text, int start);

        public delegate int GetIndexofLastDelegate(string text, int start);

        public delegate string GetSelectedTextDelegate();

        public delegate void SearchReadyDelegate();

        public delegate void SetMessageDelegate(string text);

        public delegate void SetSelectPropDelegate(int start, int length);

        public delegate void SetSelectedTextDelegate(string text);
    }
}
