using System;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using MelbeDor.Icons;
using RaldeRex;
using TelmeDor;

namespace MelbeDor
{
    /// <summary>
    /// The PLC editor's designer part (it did not come with the code): creates the controls of the field list,
    /// the menu, and joins their events to the handlers.
    /// ladders (tabControl1) | symbols and add-ins (rightBottomTabs), review, cross references, summary (tabControl2).
    /// </summary>
    public partial class PlcForm
    {
        /// <summary>The editor runs on a desktop PC (mouse, own cursors) rather than on the panel.</summary>
        public static bool PCVersion;
        /// <summary>Shift is held: the selection grows.</summary>
        public static bool SHIFTKey;
        private static IntPtr[] Custom_cursors = new IntPtr[NumbOfCursors];
        /// <summary>Keep the list of recent files in the registry.</summary>
        private static bool fSaveRegistry = true;
        public delegate void tWriteToStatusDelegate(string text);

        /// <summary>The panel's colours on the editor's lists and boxes.</summary>
        private void ApplyFormColors()
        {
            foreach (Control c in new Control[] { comboBox1, CrossReferenceList, reviewBox, summaryBox, fSymbolicView })
            {
                c.BackColor = VELRETORColors.EditBackColor;
                c.ForeColor = ForeColor;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new MainMenu();
            this.miFile = new VelretorMenuItem();
            this.miEdit = new VelretorMenuItem();
            this.miRun = new VelretorMenuItem();
            this.miNew = new VelretorMenuItem();
            this.miOpen = new VelretorMenuItem();
            this.miExportPlc = new VelretorMenuItem();
            this.miSave = new VelretorMenuItem();
            this.miExport = new VelretorMenuItem();
            this.miImport = new VelretorMenuItem();
            this.miFind = new VelretorMenuItem();
            this.miComp = new VelretorMenuItem();
            this.miStart = new VelretorMenuItem();
            this.miStop = new VelretorMenuItem();
            this.miDelLine = new VelretorMenuItem();
            this.miInsLine = new VelretorMenuItem();
            this.miCopy = new VelretorMenuItem();
            this.miPaste = new VelretorMenuItem();
            this.miUndo = new VelretorMenuItem();
            this.miRedo = new VelretorMenuItem();
            this.miDelete = new VelretorMenuItem();
            this.menuItem1 = new VelretorMenuItem();
            this.miSymFindAllRef = new VelretorMenuItem();
            this.miSymDelete = new VelretorMenuItem();
            this.miSymEdit = new VelretorMenuItem();
            this.miSymAdd = new VelretorMenuItem();
            this.miSymCheck = new VelretorMenuItem();
            this.miSymSortBySym = new VelretorMenuItem();
            this.miSymSortByPhys = new VelretorMenuItem();
            this.miDeleteSelectedLines = new VelretorMenuItem();
            this.menuItem2 = new VelretorMenuItem();
            this.miCreateLinesAndPaste = new VelretorMenuItem();
            this.miInsertColumn = new VelretorMenuItem();
            this.miInvertCondition = new VelretorMenuItem();
            this.menuItem3 = new VelretorMenuItem();
            this.resetRemarkItem = new VelretorMenuItem();
            this.miLoadNC = new VelretorMenuItem();
            this.menuItemDelNC = new VelretorMenuItem();
            this.menuDelImported = new VelretorMenuItem();
            this.exportNCSymbols = new VelretorMenuItem();
            this.importNCSymbols = new VelretorMenuItem();
            this.exportScopeSymbols = new VelretorMenuItem();
            this.importScopeSymbols = new VelretorMenuItem();
            this.itemSelect = new VelretorMenuItem();
            this.itemGo = new VelretorMenuItem();
            this.miCodeBox = new VelretorMenuItem();
            this.miCurrElem = new VelretorMenuItem();
            this.itNavBck = new VelretorMenuItem();
            this.itNavFor = new VelretorMenuItem();
            this.miRefreshInterVal = new VelretorMenuItem();
            this.miImpSymDefRef = new VelretorMenuItem();
            this.miExportLadder = new VelretorMenuItem();
            this.miImportLadder = new VelretorMenuItem();
            this.miCompare = new VelretorMenuItem();
            this.miEditCut = new VelretorMenuItem();
            this.miSaveAs = new VelretorMenuItem();
            this.MiLine = new VelretorMenuItem();
            this.miRow0 = new VelretorMenuItem();
            this.miRow1 = new VelretorMenuItem();
            this.miRecent = new VelretorMenuItem();
            this.miRow2 = new VelretorMenuItem();
            this.MiGreenEn = new VelretorMenuItem();
            this.menuItem4 = new VelretorMenuItem();
            this.mihelp = new VelretorMenuItem();
            this.miversion = new VelretorMenuItem();
            this.miLang = new VelretorMenuItem();
            this.miImport_xls = new MenuItem();
            this.miExport_xls = new MenuItem();
            this.miFile.Type = VelretorMenuItem.tItemMode.MENU;
            this.miEdit.Type = VelretorMenuItem.tItemMode.MENU;
            this.miRun.Type = VelretorMenuItem.tItemMode.MENU;
            this.miNew.Click += new EventHandler(this.miNew_Click);
            this.miNew.Type = VelretorMenuItem.tItemMode.Command;
            this.miOpen.Click += new EventHandler(this.miOpen_Click);
            this.miOpen.Type = VelretorMenuItem.tItemMode.Command;
            this.miExportPlc.Click += new EventHandler(this.miExportPlc_Click);
            this.miExportPlc.Type = VelretorMenuItem.tItemMode.Command;
            this.miSave.Click += new EventHandler(this.miSave_Click);
            this.miSave.Type = VelretorMenuItem.tItemMode.Command;
            this.miExport.Click += new EventHandler(this.miExport_Click);
            this.miExport.Type = VelretorMenuItem.tItemMode.Command;
            this.miImport.Click += new EventHandler(this.miImport_Click);
            this.miImport.Type = VelretorMenuItem.tItemMode.Command;
            this.miFind.Click += new EventHandler(this.miFind_Click);
            this.miFind.Type = VelretorMenuItem.tItemMode.Command;
            this.miComp.Click += new EventHandler(this.miComp_Click);
            this.miComp.Type = VelretorMenuItem.tItemMode.Command;
            this.miStart.Click += new EventHandler(this.miStart_Click);
            this.miStart.Type = VelretorMenuItem.tItemMode.Command;
            this.miStop.Click += new EventHandler(this.miStop_Click);
            this.miStop.Type = VelretorMenuItem.tItemMode.Command;
            this.miDelLine.Click += new EventHandler(this.miDelLine_Click);
            this.miDelLine.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsLine.Click += new EventHandler(this.miInsLine_Click);
            this.miInsLine.Type = VelretorMenuItem.tItemMode.Command;
            this.miCopy.Click += new EventHandler(this.miCopy_Click);
            this.miCopy.Type = VelretorMenuItem.tItemMode.Command;
            this.miPaste.Click += new EventHandler(this.miPaste_Click);
            this.miPaste.Type = VelretorMenuItem.tItemMode.Command;
            this.miUndo.Click += new EventHandler(this.miUndo_Click);
            this.miUndo.Type = VelretorMenuItem.tItemMode.Command;
            this.miRedo.Click += new EventHandler(this.miRedo_Click);
            this.miRedo.Type = VelretorMenuItem.tItemMode.Command;
            this.miDelete.Click += new EventHandler(this.miDelete_Click);
            this.miDelete.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem1.Type = VelretorMenuItem.tItemMode.MENU;
            this.miSymFindAllRef.Click += new EventHandler(this.miSymFindAllRef_Click);
            this.miSymFindAllRef.Type = VelretorMenuItem.tItemMode.Command;
            this.miSymDelete.Click += new EventHandler(this.miSymDelete_Click);
            this.miSymDelete.Type = VelretorMenuItem.tItemMode.Command;
            this.miSymEdit.Click += new EventHandler(this.miSymEdit_Click);
            this.miSymEdit.Type = VelretorMenuItem.tItemMode.Command;
            this.miSymAdd.Click += new EventHandler(this.miSymAdd_Click);
            this.miSymAdd.Type = VelretorMenuItem.tItemMode.Command;
            this.miSymCheck.Click += new EventHandler(this.miSymCheck_Click);
            this.miSymCheck.Type = VelretorMenuItem.tItemMode.Command;
            this.miSymSortBySym.Click += new EventHandler(this.miSymSortBySym_Click);
            this.miSymSortBySym.Type = VelretorMenuItem.tItemMode.Command;
            this.miSymSortByPhys.Click += new EventHandler(this.miSymSortByPhys_Click);
            this.miSymSortByPhys.Type = VelretorMenuItem.tItemMode.Command;
            this.miDeleteSelectedLines.Click += new EventHandler(this.miDeleteSelectedLines_Click);
            this.miDeleteSelectedLines.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem2.Type = VelretorMenuItem.tItemMode.MENU;
            this.miCreateLinesAndPaste.Click += new EventHandler(this.miCreateLinesAndPaste_Click);
            this.miCreateLinesAndPaste.Type = VelretorMenuItem.tItemMode.Command;
            this.miInsertColumn.Click += new EventHandler(this.miInsertColumn_Click);
            this.miInsertColumn.Type = VelretorMenuItem.tItemMode.Command;
            this.miInvertCondition.Click += new EventHandler(this.miInvertCondition_Click);
            this.miInvertCondition.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem3.Click += new EventHandler(this.menuItem3_Click);
            this.menuItem3.Type = VelretorMenuItem.tItemMode.Command;
            this.resetRemarkItem.Click += new EventHandler(this.resetRemarkItem_Click);
            this.resetRemarkItem.Type = VelretorMenuItem.tItemMode.Command;
            this.miLoadNC.Click += new EventHandler(this.miLoadNC_Click);
            this.miLoadNC.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItemDelNC.Click += new EventHandler(this.menuItemDelNC_Click);
            this.menuItemDelNC.Type = VelretorMenuItem.tItemMode.Command;
            this.menuDelImported.Click += new EventHandler(this.menuDelImported_Click);
            this.menuDelImported.Type = VelretorMenuItem.tItemMode.Command;
            this.exportNCSymbols.Click += new EventHandler(this.exportNCSymbols_Click);
            this.exportNCSymbols.Type = VelretorMenuItem.tItemMode.Command;
            this.importNCSymbols.Click += new EventHandler(this.importNCSymbols_Click);
            this.importNCSymbols.Type = VelretorMenuItem.tItemMode.Command;
            this.exportScopeSymbols.Click += new EventHandler(this.exportScopeSymbols_Click);
            this.exportScopeSymbols.Type = VelretorMenuItem.tItemMode.Command;
            this.importScopeSymbols.Click += new EventHandler(this.importScopeSymbols_Click);
            this.importScopeSymbols.Type = VelretorMenuItem.tItemMode.Command;
            this.itemSelect.Click += new EventHandler(this.itemSelect_Click);
            this.itemSelect.Type = VelretorMenuItem.tItemMode.Command;
            this.itemGo.Click += new EventHandler(this.itemGo_Click);
            this.itemGo.Type = VelretorMenuItem.tItemMode.Command;
            this.miCodeBox.Click += new EventHandler(this.miCodeBox_Click);
            this.miCodeBox.Type = VelretorMenuItem.tItemMode.Check;
            this.miCurrElem.Type = VelretorMenuItem.tItemMode.Command;
            this.itNavBck.Click += new EventHandler(this.itNavBck_Click);
            this.itNavBck.Type = VelretorMenuItem.tItemMode.Command;
            this.itNavFor.Click += new EventHandler(this.itNavFor_Click);
            this.itNavFor.Type = VelretorMenuItem.tItemMode.Command;
            this.miRefreshInterVal.Click += new EventHandler(this.miRefreshInterVal_Click);
            this.miRefreshInterVal.Type = VelretorMenuItem.tItemMode.Command;
            this.miImpSymDefRef.Click += new EventHandler(this.miImpSymDefRef_Click);
            this.miImpSymDefRef.Type = VelretorMenuItem.tItemMode.Command;
            this.miExportLadder.Click += new EventHandler(this.miExportLadder_Click);
            this.miExportLadder.Type = VelretorMenuItem.tItemMode.Command;
            this.miImportLadder.Click += new EventHandler(this.miImportLadder_Click);
            this.miImportLadder.Type = VelretorMenuItem.tItemMode.Command;
            this.miCompare.Click += new EventHandler(this.miCompare_Click);
            this.miCompare.Type = VelretorMenuItem.tItemMode.Command;
            this.miEditCut.Click += new EventHandler(this.miEditCut_Click);
            this.miEditCut.Type = VelretorMenuItem.tItemMode.Command;
            this.miSaveAs.Click += new EventHandler(this.miSaveAs_Click);
            this.miSaveAs.Type = VelretorMenuItem.tItemMode.Command;
            this.MiLine.Type = VelretorMenuItem.tItemMode.MENU;
            this.miRow0.Type = VelretorMenuItem.tItemMode.Command;
            this.miRow1.Type = VelretorMenuItem.tItemMode.Command;
            this.miRecent.Type = VelretorMenuItem.tItemMode.Command;
            this.miRow2.Type = VelretorMenuItem.tItemMode.Command;
            this.MiGreenEn.Click += new EventHandler(this.MiGreenEn_Click);
            this.MiGreenEn.Type = VelretorMenuItem.tItemMode.Check;
            this.menuItem4.Type = VelretorMenuItem.tItemMode.MENU;
            this.mihelp.Type = VelretorMenuItem.tItemMode.Command;
            this.miversion.Click += new EventHandler(this.miversion_Click);
            this.miversion.Type = VelretorMenuItem.tItemMode.Command;
            this.miLang.Type = VelretorMenuItem.tItemMode.MENU;
            this.miImport_xls.Click += new EventHandler(this.miImport_xls_Click);
            this.miExport_xls.Click += new EventHandler(this.miExport_xls_Click);
            this.miFile.MenuItems.AddRange(new MenuItem[] { this.miNew, this.miOpen, this.miRecent, this.miSave, this.miSaveAs, this.miExportPlc, this.miExport, this.miImport, this.miExportLadder, this.miImportLadder, this.miCompare, this.menuItem2, this.miImport_xls, this.miExport_xls });
            this.menuItem2.MenuItems.AddRange(new MenuItem[] { this.miLoadNC, this.menuItemDelNC, this.menuDelImported, this.exportNCSymbols, this.importNCSymbols, this.exportScopeSymbols, this.importScopeSymbols, this.miImpSymDefRef });
            this.miEdit.MenuItems.AddRange(new MenuItem[] { this.miUndo, this.miRedo, this.miCopy, this.miPaste, this.miEditCut, this.miDelete, this.miCreateLinesAndPaste, this.miInsLine, this.miDelLine, this.miDeleteSelectedLines, this.miInsertColumn, this.miInvertCondition, this.menuItem3, this.resetRemarkItem, this.miFind, this.itemSelect, this.itemGo, this.itNavBck, this.itNavFor, this.menuItem1 });
            this.menuItem1.MenuItems.AddRange(new MenuItem[] { this.miSymFindAllRef, this.miSymDelete, this.miSymEdit, this.miSymAdd, this.miSymCheck, this.miSymSortBySym, this.miSymSortByPhys });
            this.miRun.MenuItems.AddRange(new MenuItem[] { this.miRefreshInterVal });
            this.MiLine.MenuItems.AddRange(new MenuItem[] { this.miRow0, this.miRow1, this.miRow2, this.miCurrElem });
            this.menuItem4.MenuItems.AddRange(new MenuItem[] { this.mihelp, this.miversion });
            this.mainMenu1.MenuItems.AddRange(new MenuItem[] { this.miFile, this.miEdit, this.miRun, this.MiLine, this.menuItem4, this.miLang });
            // ladders
            this.ladderDiagram1 = new LadderDiagramCtrl();
            this.ladderDiagram2 = new LadderDiagramCtrl();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.ladderDiagram1.Dock = DockStyle.Fill;
            this.ladderDiagram2.Dock = DockStyle.Fill;
            this.tabPage1.Controls.Add(this.ladderDiagram1);
            this.tabPage2.Controls.Add(this.ladderDiagram2);
            this.tabControl1.TabPages.AddRange(new TabPage[] { this.tabPage1, this.tabPage2 });
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            this.ladderDiagram1.MouseUp += new MouseEventHandler(this.ladderDiagram1_MouseUp);
            this.ladderDiagram1.MouseMove += new MouseEventHandler(this.ladderDiagram1_MouseMove);
            // toolbar
            this.panel1 = new GroupPanel();
            this.selectionModeIcon1 = new SelectionModeIcon();
            this.lineGroup = new GroupIcon();
            this.outsGroup = new GroupIcon();
            this.timGroup = new GroupIcon();
            this.msgGroup = new GroupIcon();
            this.movGroup = new GroupIcon();
            this.adbGroup = new GroupIcon();
            this.floatGroup = new GroupIcon();
            this.convertGroup = new GroupIcon();
            this.toolGroup = new GroupIcon();
            this.sbsGroup = new GroupIcon();
            this.fixcompGroup = new GroupIcon();
            this.floatcompGroup = new GroupIcon();
            this.comboBox1 = new ComboBox();
            GroupIcon[] groups = { this.selectionModeIcon1, this.lineGroup, this.outsGroup, this.timGroup, this.msgGroup, this.movGroup,
                this.adbGroup, this.floatGroup, this.convertGroup, this.toolGroup, this.sbsGroup, this.fixcompGroup, this.floatcompGroup };
            for (int i = 0; i < groups.Length; i++)
            {
                groups[i].Location = new Point(4 + i * (ToolBarIconBase.xySize + 4), 4);
                this.panel1.Controls.Add(groups[i]);
            }
            for (int i = 1; i <= 10; i++)
                this.comboBox1.Items.Add(i * 10 + " %");
            this.comboBox1.Location = new Point(8 + groups.Length * (ToolBarIconBase.xySize + 4), 8);
            this.comboBox1.Width = 70;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = ToolBarIconBase.xySize + 8;
            this.panel1.IconSelected += delegate (ToolBarIcon icon)
            {
                if (ActiveLadder == null)
                    return;
                ActiveLadder.SelectedForInsert = icon;
                ActiveLadder.SelectionMode = icon == null;
            };
            this.selectionModeIcon1.Click += new EventHandler(this.selectionModeIcon1_Click);
            // below the ladders: the line/column boxes
            this.panelDown = new Panel();
            this.textBox1 = new TextBox();
            this.X1box = new TextBox();
            this.Y1box = new TextBox();
            this.button1 = new Button();
            this.textBox2 = new TextBox();
            this.panelDown.Dock = DockStyle.Bottom;
            this.panelDown.Height = 30;
            this.X1box.SetBounds(4, 4, 50, 22);
            this.Y1box.SetBounds(58, 4, 50, 22);
            this.button1.SetBounds(112, 3, 80, 24);
            this.textBox1.SetBounds(196, 4, 200, 22);
            this.textBox2.SetBounds(400, 4, 200, 22);
            this.panelDown.Controls.AddRange(new Control[] { this.X1box, this.Y1box, this.button1, this.textBox1, this.textBox2 });
            this.splitter2 = new TouchSplitter();
            this.splitter2.Dock = DockStyle.Bottom;
            this.splitterInPanelLeft = new TouchSplitter();
            this.splitterInPanelLeft.Dock = DockStyle.Top;
            this.largePanelLeft = new Panel();
            this.largePanelLeft.Dock = DockStyle.Fill;
            this.largePanelLeft.Controls.Add(this.tabControl1);
            this.largePanelLeft.Controls.Add(this.splitterInPanelLeft);
            this.largePanelLeft.Controls.Add(this.splitter2);
            this.largePanelLeft.Controls.Add(this.panelDown);
            // right: symbols and add-ins above, review, cross references and summary below
            this.fSymbolicView = new SymbolicListView();
            this.plcMessageView1 = new PlcMessageView();
            this.plcButtons1 = new PlcButtons();
            this.newPlcButtons1 = new newPlcButtons();
            this.mCodesView1 = new MCodesView();
            this.newKeyboard = new newKeyboard();
            this.rightBottomTabs = new TabControl();
            this.SymbolsPage = new TabPage();
            this.MessagePage = new TabPage();
            this.PlcButtonsPage = new TabPage();
            this.Messages = new TabPage();
            this.Buttons = new TabPage();
            this.MCodesPage = new TabPage();
            this.NewKeyboardPage = new TabPage();
            Control[] addins = { this.fSymbolicView, this.plcMessageView1, this.plcButtons1, this.newPlcButtons1, this.mCodesView1, this.newKeyboard };
            TabPage[] addinPages = { this.SymbolsPage, this.MessagePage, this.PlcButtonsPage, this.Buttons, this.MCodesPage, this.NewKeyboardPage };
            for (int i = 0; i < addins.Length; i++)
            {
                addins[i].Dock = DockStyle.Fill;
                addinPages[i].Controls.Add(addins[i]);
            }
            this.rightBottomTabs.TabPages.AddRange(new TabPage[] { this.SymbolsPage, this.MessagePage, this.PlcButtonsPage, this.Messages, this.Buttons, this.MCodesPage, this.NewKeyboardPage });
            this.rightBottomTabs.Dock = DockStyle.Fill;
            this.fSymbolicView.SelectedIndexChanged += new EventHandler(this.SymbolicView_SelectedIndexChanged);
            this.fSymbolicView.ColumnClick += new ColumnClickEventHandler(this.SymbolicView_ColumnClick);
            this.fSymbolicView.GotFocus += new EventHandler(this.fSymbolicView_GotFocus);
            this.fSymbolicView.LostFocus += new EventHandler(this.fSymbolicView_LostFocus);
            this.NewKeyboardPage.Click += new EventHandler(this.KeyboardPage_Click);
            this.NewKeyboardPage.Text = PLC_Language.PlcFormKeyboardPage;
            this.reviewBox = new TreeView();
            this.CrossReferenceList = new ListView();
            this.summaryBox = new NumericTextBox();
            this.tabControl2 = new TabControl();
            this.tabPage21 = new TabPage();
            this.tabPage22 = new TabPage();
            this.tabPage3 = new TabPage();
            this.reviewBox.Dock = DockStyle.Fill;
            this.reviewBox.AfterSelect += new TreeViewEventHandler(this.reviewBox_AfterSelect);
            this.CrossReferenceList.Dock = DockStyle.Fill;
            this.CrossReferenceList.FullRowSelect = true;
            this.CrossReferenceList.ItemActivate += new EventHandler(this.CrossReferenceList_ItemActivate);
            this.summaryBox.Dock = DockStyle.Fill;
            this.summaryBox.Multiline = true;
            this.summaryBox.ReadOnly = true;
            this.summaryBox.ScrollBars = ScrollBars.Both;
            this.tabPage21.Controls.Add(this.reviewBox);
            this.tabPage22.Controls.Add(this.CrossReferenceList);
            this.tabPage3.Controls.Add(this.summaryBox);
            this.tabControl2.TabPages.AddRange(new TabPage[] { this.tabPage21, this.tabPage22, this.tabPage3 });
            this.tabControl2.Dock = DockStyle.Bottom;
            this.tabControl2.Height = 220;
            this.tabControl2.SelectedIndexChanged += new EventHandler(this.tabControl2_SelectedIndexChanged);
            this.splitterInPanelRight = new TouchSplitter();
            this.splitterInPanelRight.Dock = DockStyle.Bottom;
            this.largePanelRight = new Panel();
            this.largePanelRight.Dock = DockStyle.Right;
            this.largePanelRight.Width = 360;
            this.largePanelRight.Controls.Add(this.rightBottomTabs);
            this.largePanelRight.Controls.Add(this.splitterInPanelRight);
            this.largePanelRight.Controls.Add(this.tabControl2);
            this.splitter1 = new TouchSplitter();
            this.splitter1.Dock = DockStyle.Right;
            this.myStatusBar = new StatusBar();
            this.openFileDialogPlc = new FileDialogOpenNew(this.components);
            this.saveFileDialogPlc = new FileDialogSaveNew(this.components);
            // the form
            this.SuspendLayout();
            this.ClientPanel.Controls.Add(this.largePanelLeft);
            this.ClientPanel.Controls.Add(this.splitter1);
            this.ClientPanel.Controls.Add(this.largePanelRight);
            this.ClientPanel.Controls.Add(this.panel1);
            this.ClientPanel.Controls.Add(this.myStatusBar);
            this.Size = new Size(1024, 700);
            this.Name = "PlcForm";
            this.Text = "VELRETOR PLC Editor";
            this.ResumeLayout(false);
        }
    }
}
