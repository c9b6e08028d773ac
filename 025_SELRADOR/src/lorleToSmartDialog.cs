/*
 * Hosts a touch-screen editor form built around one shared data object, mapping ten softkey
 * commands to file actions and to opening the machine's processing windows. The constructor sizes
 * the form to the user screen, subscribes to the data object's file-opened event and probes for a
 * machine model. OnLoad then initializes the embedded control and disables the file-dependent
 * softkeys. Each file-opened event sets the caption and switches those softkeys on or off, then
 * redraws their images. Most Command handlers return at once while the data object's Handled flag
 * is set, and helper objects get event handlers only for the length of one call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;
using System.IO;
using System.Linq;
using System.Drawing;
using AlnoTo;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using CalraDor;
using SELRADOR.MainCtrls;
using SELRADOR.MachinePostProc;
using SELRADOR.Properties;
using System.IO.Compression;


namespace SELRADOR
{
    public class lorleToSmartDialog : TouchForm
    {
        /// <summary>
        /// Static and shared by every instance; SetFormType points it at the most recently
        /// constructed dialog of this kind.
        /// </summary>
        public static VELRETORFormPanelBase myTaldaNorControlPanel = null;
        private System.ComponentModel.IContainer components;
        private SELRADOR.MainCtrls.lorleToMain myNCTuc1;
        private VelretorMenuItem menuItem1;
        private VelretorMenuItem menuItem2;
        private VelretorMenuItem menuItem3;
        private VelretorMenuItem menuItem4;
        private VelretorMenuItem menuItem5;
        private VelretorMenuItem menuItem6;
        private VelretorMenuItem menuItem7;
        private VelretorMenuItem menuItem8;
        private VelretorMenuItem menuItem9;
        private VelretorMenuItem menuItem10;
        /// <summary>
        /// True only when one of the two machine-model options is set and MachineMain.xml exists in
        /// the machine-data directory; MenuItem5_Command uses it to choose between the
        /// MachineGraphic and Processing windows.
        /// </summary>
        public bool machmodelEnabled { get; private set; }
        /// <summary>
        /// Default cap on the form width; the constructor replaces it with the screen width on
        /// narrow screens, e.g. a 1280-wide screen gives 1280 while a 1920-wide screen keeps 1050.
        /// </summary>
        int maxWidth = 1050;
        /// <summary>
        /// Client width the form shrinks to in small-size mode; OnSizeChanged compares the form's
        /// Width with it to skip relayout of the embedded control.
        /// </summary>
        int smallWidth = 200;
        /// <summary>
        /// Built during field initialization, before the constructor body runs, so
        /// InitializeComponent can hand its mainData to the embedded control and both work on the
        /// same state.
        /// </summary>
        SELRADOR.MainCtrls.lorleToSmartDialogData lorleToSmartData = new SELRADOR.MainCtrls.lorleToSmartDialogData();
        // Constructor
        public lorleToSmartDialog() : base()
        {
            // Must run first, because it creates the embedded control and the menu items that the
            // subscription, sizing and style steps below rely on.
            InitializeComponent(); 
            // Keeps the caption and softkey states in step with whichever file is open;
            // OnHandleDestroyed removes this subscription again.
            lorleToSmartData.NewmyVELRETOROpenedEventValue += new MainCtrls.lorleToMainData.NewmyNCTFileEvent(this.LorleToSmartData_NewmyVELRETOROpenedEventValue);
            Caption = "lorleTo Smart Dialog: v 3.3.6";
            SetMultiChannel = false; 
            ChannelIndex = -1;
            base.MultiChannel = false;
            CloseReally = false;
            SendShowKeyboardVisible = true;
            FormClass = TelmeDor.FormClassEnum.lorleTo;
            ServiceWindow = true;
            skeyAllMenu.CloseLetItBe = false;
            // The form starts at the full user screen; the width cap below then limits it, with a
            // fixed maximum height of 1080.
            this.Bounds = Display.UserScreen;
            if (Bounds.Width < 1300)
            {
                maxWidth = Bounds.Width;
            }

            this.MaximumSize = new Size(maxWidth, 1080);
            this.SetFormType();
            // Run once here, so the machine-model result stays fixed for the life of the form.
            CheckMachineModel();
        }

        public override void SetFormStyle()
        {
            // The base style is applied first, and the softkey images are then reloaded to match
            // it.
            base.SetFormStyle();
            SetMyFormStyle();
        }

        /// <summary>
        /// When the flat-style flag equals 1 the white image variants are used, otherwise the
        /// normal ones. Nothing happens while softkeyForm is null. Because ResizeIMG returns no
        /// image for disabled items, this must run after any change to the Enabled states.
        /// </summary>
        private void SetMyFormStyle()
        {
            if (this.softkeyForm != null)
            {
                if ((int)Display.CurrentStyle.StyleFlat == 1)
                {
                    this.menuItem1.MenuImage = this.ResizeIMG(Resources.new_softkey_w, menuItem1);
                    this.menuItem2.MenuImage = this.ResizeIMG(Resources.open_softkey_w, menuItem2);
                    this.menuItem3.MenuImage = this.ResizeIMG(Resources.add_softkey_w, menuItem3);
                    this.menuItem4.MenuImage = this.ResizeIMG(Resources.save_softkey_w, menuItem4);
                    this.menuItem5.MenuImage = this.ResizeIMG(Resources.simulation_softkey_w, menuItem5);
                    this.menuItem6.MenuImage = this.ResizeIMG(Resources.saveas_softkey_w, menuItem6);
                    this.menuItem7.MenuImage = this.ResizeIMG(Resources.import_softkey_w, menuItem7);
                    this.menuItem8.MenuImage = this.ResizeIMG(Resources.export_softkey_w, menuItem8);
                    this.menuItem10.MenuImage = this.ResizeIMG(Resources.help_softkey_w, menuItem10);
                }
                else
                {
                    this.menuItem1.MenuImage = this.ResizeIMG(Resources.new_softkey, menuItem1);
                    this.menuItem2.MenuImage = this.ResizeIMG(Resources.open_softkey, menuItem2);
                    this.menuItem3.MenuImage = this.ResizeIMG(Resources.add_softkey, menuItem3);
                    this.menuItem4.MenuImage = this.ResizeIMG(Resources.save_softkey, menuItem4);
                    this.menuItem5.MenuImage = this.ResizeIMG(Resources.simulation_softkey, menuItem5);
                    this.menuItem6.MenuImage = this.ResizeIMG(Resources.saveas_softkey, menuItem6);
                    this.menuItem7.MenuImage = this.ResizeIMG(Resources.import_softkey, menuItem7);
                    this.menuItem8.MenuImage = this.ResizeIMG(Resources.export_softkey, menuItem8);
                    this.menuItem10.MenuImage = this.ResizeIMG(Resources.help_softkey, menuItem10);
                }
                
                // The settings key gets its image from GetSettingsImage, so a failed macro check
                // shows as an exclamation mark.
                this.menuItem9.MenuImage = this.ResizeIMG(this.GetSettingsImage(), menuItem9);
                // Refreshes the softkey bar so the new images and states become visible.
                this.softkeyForm.softkey.ChangeText();
            }
        }

        public void SetCurrentPos(int caretPos)
        {
            // Forwards the caret position unchanged to the data object.
            this.lorleToSmartData.SetCurrentPos(caretPos);
        }

        private Bitmap GetSettingsImage()
        {
            // The macro check runs on every call, even in water-jet mode, because it is the left
            // operand of the OR. Either a passing check or water-jet mode gives the settings
            // image, and anything else gives the exclamation mark.
            Bitmap result = null;
            if (this.CheckMacroFiles(false) || myParams.WaterJetMode == true)
            {
                if ((int)Display.CurrentStyle.StyleFlat == 1)
                {
                    result = Resources.settings_softkey_w;
                }
                else
                {
                    result = Resources.settings_softkey;
                }
            }
            else
            {
                result = Resources.exclamation_mark;
            }
            return result;
        }

        private bool CheckMacroFiles(bool showErrorLink)
        {
            // A fresh MacroHandler reports through mainData's message-box, progress and
            // want-to-save fire methods for the duration of the check only. The handlers are
            // removed before returning, so the handler object keeps no link to this form.
            MacroHandler macroHandler = new MacroHandler();
            macroHandler.ShowMessageBoxEventValue += new MainCtrls.lorleToMainData.ShowMessageBoxEvent(this.lorleToSmartData.mainData.ShowMessageBoxEventFire);
            macroHandler.ProgressBarEventValue += new MainCtrls.lorleToMainData.ProgressBarEvent(this.lorleToSmartData.mainData.ProgressBarEventFire);
            macroHandler.CallWantToSaveEventValue += new MainCtrls.lorleToMainData.CallWantToSaveEvent(this.lorleToSmartData.mainData.CallWantToSaveEventFire);
            bool result = macroHandler.CheckmyVELRETORMacroFiles(showErrorLink);
            macroHandler.CallWantToSaveEventValue -= new MainCtrls.lorleToMainData.CallWantToSaveEvent(this.lorleToSmartData.mainData.CallWantToSaveEventFire);
            macroHandler.ProgressBarEventValue -= new MainCtrls.lorleToMainData.ProgressBarEvent(this.lorleToSmartData.mainData.ProgressBarEventFire);
            macroHandler.ShowMessageBoxEventValue -= new MainCtrls.lorleToMainData.ShowMessageBoxEvent(this.lorleToSmartData.mainData.ShowMessageBoxEventFire);
            return result;
        }

        private void SetSoftkeyMenuEnabled(bool enabled)
        {

            // Falls back to the main form as softkey host when none is assigned, so the image
            // refresh at the end has a softkey bar to draw on.
            if (this.softkeyForm == null && Config.MainForm != null)
                    this.softkeyForm = Config.MainForm;
            // In water-jet mode, Add and Export are always disabled, and Import is too. Simulation
            // and Save As follow the argument, and Import needs both conditions. For example,
            // normal mode with enabled false leaves Add and Export on and turns Simulation, Save
            // As and Import off. Items 1, 2, 4, 9 and 10 are not touched.
            bool newOPVisible = !myParams.WaterJetMode;
            this.menuItem3.Enabled = newOPVisible;
            this.menuItem5.Enabled = enabled;
            this.menuItem6.Enabled = enabled;
            this.menuItem7.Enabled = enabled && newOPVisible;
            this.menuItem8.Enabled = newOPVisible;

                // Redraws the images, since the enabled states just changed and disabled items
                // must lose theirs.
                this.SetMyFormStyle();
        }

        private void SetFormType()
        {
            if (this != null)
            {
                // Publishes this instance through the static panel field.
                myTaldaNorControlPanel = this;
            }
        }

        private Image ResizeIMG(Image resizedimage, VelretorMenuItem menuItem)
        {
            // Disabled items get no image at all.
            if (!menuItem.Enabled)
            {
                return null;
            }
            lorletoCommons lorletoCommons = new lorletoCommons();
            // The image is scaled to a square 65% of the softkey height, e.g. a 60-pixel softkey
            // gives a 39×39 image. The caller must make sure softkeyForm is set.
            int height = Convert.ToInt32((double)this.softkeyForm.softkey.Height * 0.65);
            int topMargin = (this.softkeyForm.softkey.Height - height) / 2;
            resizedimage = lorletoCommons.SetImageSize(resizedimage, height, height);
            return resizedimage;
        }

        private void SetNCTStyle(int idStyle)
        {
            try
            {
                // Assigns the style id through a new StyleForm; any exception is caught and not
                // reported.
                new StyleForm().SelectedStyle = idStyle;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Refresh();
            // From here on, OnResize and OnSizeChanged forward sizes to the embedded control, and
            // LoadFileFromFDir accepts files.
            this.lorleToSmartData.lorleToOnLoaded = true;
            myNCTuc1.InitPostProcParams();


            // No file is open yet, so the file-dependent softkeys start disabled; the file-opened
            // handler enables them later.
            this.SetSoftkeyMenuEnabled(false);
            myNCTuc1.LoadStartItems();

            // In water-jet mode the form is widened to the full screen once loading is done.
            GetWaterJetFullScreenResize();
        }

        protected override void OnResize(EventArgs e)
        {
            // This event is above the controls event.
            base.OnResize(e);

            // Before OnLoad sets the flag, resizes such as the constructor's Bounds change are not
            // passed to the control, which is not yet initialized.
            if (this.lorleToSmartData.lorleToOnLoaded == true && myNCTuc1 != null)
            {
                this.myNCTuc1.ResizePanelsAtStart(this.Width, this.Height);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        private void MenuItem1_Command()
        {
            // The previous name is kept so the operation list is rebuilt only when the edited file
            // actually changed.
            string previousFile = this.lorleToSmartData.mainData.EditedFile;
            bool fileCreated = false;
            // NewFile reports through the ref flag whether a new file was made; if none was,
            // nothing else happens.
            lorleToSmartData.NewFile(ref fileCreated);
            if (fileCreated )
            {
                if ( myParams.WaterJetMode  == false)
                {
                    // Outside water-jet mode, a new file must be named straight away through Save
                    // As.
                    SaveFileAs();
                }
                else
                {
                    // In water-jet mode the name is cleared and the opened-event handler is called
                    // directly with an empty caption, which disables the file-dependent softkeys.
                    // A previous name of "a.nct" then differs from "" and triggers the rebuild.
                    lorleToSmartData.mainData.SetEditedFile("");
                    LorleToSmartData_NewmyVELRETOROpenedEventValue( this, new EventArgs(),  lorleToSmartData.mainData.EditedFile);
                }
                //Rebuild the operation list and click the first operation button
                if (previousFile != this.lorleToSmartData.mainData.EditedFile)
                    this.lorleToSmartData.RebuildOPAndClick();
            }
        }


        // Change caption after saved file opened.
        private void LorleToSmartData_NewmyVELRETOROpenedEventValue(object sender, EventArgs e, string captionVal)
        {
            // Comment keeps the caption value, which MenuItem5_Command later passes to RunFile as
            // the file to run.
            Comment = captionVal;
            this.captionBar.Text = captionVal;

            // Menu Settings 
            if (captionVal == "")
            {
                // An empty caption means no file is open.
                SetSoftkeyMenuEnabled(false);
            }
            else
            {
                SetSoftkeyMenuEnabled(true);
            }
        }

        /// <summary>
        /// Left empty, like the other Click handlers; the item's Command event, wired in
        /// InitializeComponent, carries the action.
        /// </summary>
        private void MenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void MenuItem2_Command()
        {
            // Called with an empty name here; LoadFileFromFDir calls the same method with a
            // specific path.
            lorleToSmartData.OpenFileDialog("");
        }
        private void MenuItem2_Click(object sender, EventArgs e)
        {
        }

        private void MenuItem3_Command()
        {
            if (lorleToSmartData.Handled)
                return;
            // Adds an operation through the embedded control; SetSoftkeyMenuEnabled disables this
            // item in water-jet mode.
            myNCTuc1.AddOperation(this, new EventArgs());
        }
        private void MenuItem3_Click(object sender, EventArgs e)
        {
        }

        private void MenuItem4_Command()
        {
            if (lorleToSmartData.Handled)
                return;

            //if the File name exist in this moment: save 
            //if not, call the Save As 


            if (lorleToSmartData.mainData.EditedFile == "")
            {
                // With no file name yet, saving goes through Save As so the user picks one;
                // otherwise the current file is saved in place.
                this.SaveFileAs();
            }
            else
            {
                lorleToSmartData.SaveFile();
            }

        }

        private void MenuItem4_Click(object sender, EventArgs e)
        {


        }

        private void MenuItem5_Command() 
        {
            // Runs the program and opens the processing windows. Unsaved data is saved first,
            // generation must succeed and the channel must be in Aut mode. Afterwards this form
            // shrinks or closes, and the other windows are laid out on the screen.
            if (lorleToSmartData.Handled)
                return;

            try
            {
                // Saving goes through MenuItem4_Command, so an unnamed file opens Save As at this
                // point.
                if (this.lorleToSmartData.mainData.BNoSaved==true)
                {
                    // SaveFIles by Command
                        this.MenuItem4_Command();
                }
                // ShowtheDialogs and close itself
                if (this.lorleToSmartData.mainData.SuccessfullGeneration())
                {
                    int channelIndex = OperationListData.myChannelIndex;
                    // When Aut is not 1, only the message is shown; the block below tests the same
                    // condition and is skipped.
                    if (AlnoTo.Channel.State.ChMemState[channelIndex].Aut != 1)      // MdiAut
                    {
                     
                        myMessage.ShowMessageBox(this, lorleToLang.NoAutoMode );

                    }
                    // Simulation window is opened only when Aut mode active 
                    if (AlnoTo.Channel.State.ChMemState[channelIndex].Aut == 1)      // MdiAut
                    {

                        // The edited file is compared with the program name the channel reports.
                        // If they differ and the user answers Yes, RunFile starts the file in
                        // Comment, and a false result stops before any window opens. A No answer
                        // still goes on to the windows.
                        string runningProgram = AlnoTo.Channel.Programs.ChProgLevelMdiAut[channelIndex, 1].PrgList[OperationListData.myChannelIndex].ProgramName;
                        if (lorleToSmartData.mainData.EditedFile != runningProgram)
                        {
                            if (myMessage.ShowMessageBox(this, lorleToLang.Message_NotThisFileRuns, "", TelmeDor.VELRETORMessageBoxButtons.YesNo) == TelmeDor.VELRETORDialogResult.Yes)
                            {
                                if (!lorleToSmartData.mainData.RunFile(this.Comment))
                                    return;
                            }
                        }


                        // Refreshes the settings image, then calls the size handler with false.
                        // That shrinks the form to smallWidth in small-size mode or closes it
                        // otherwise.
                        CheckMacros(menuItem9);
                        myNCTuc1_SaveorCancelBtnClickValue(this, new EventArgs(), false);

                        if (this.softkeyForm != null)
                        {
                            this.Location = new Point(Display.UserScreen.X, Display.UserScreen.Y);

                            // Example with a 1920-wide screen and a form height of 1000: the split
                            // line is at y 450 and the narrow width is 768. The operation list
                            // gets 1152×450 at (0,0), the data block 768×450 at (1152,0), history
                            // 768×550 at (0,450), and the graphic window 1152×550 at (768,450).
                            int middleLocationY = Convert.ToInt32(this.Height * 0.45);
                            int screenWidth = Display.UserScreen.Width;
                            int smalWindowWidth = Convert.ToInt32(screenWidth * 0.4);

                            // In small-size mode a single Processing window fills the space to the
                            // right of this form at the form's height; e.g. a form 210 wide on a
                            // 1920 screen gives a window 1710 wide at x 210.
                            if (myParams.lorleToSmallSize)
                            {
                                ShowNCTWindow(TelmeDor.FormClassEnum.Processing, screenWidth - this.Width, this.Height
                                , channelIndex, this.Width, 0);
                            }
                            else         // My desktop OP, Simulaatio and Messages
                            {
                                // OP - window
                                ShowNCTWindow(TelmeDor.FormClassEnum.OperationListForm, screenWidth - smalWindowWidth, middleLocationY,
                                channelIndex, 0, 0);
                                // Simulation and Data  windows
                                ShowNCTWindow(TelmeDor.FormClassEnum.DataBlock, smalWindowWidth, middleLocationY,
                                    channelIndex, screenWidth - smalWindowWidth, 0);

                                // History input window
                                ShowNCTWindow(TelmeDor.FormClassEnum.History, smalWindowWidth, this.Height - middleLocationY,
                                    channelIndex, 0, middleLocationY);
                                // Simulation3 window
                                if ((myParams.FGraph2DSimulation == true)
                                     || !AlnoTo.Common.State.CheckOption(10, 11, -1))
                                {
                                    // Simulation3 is used when 2D simulation is set or the option
                                    // check fails; otherwise the machine graphic is shown if a
                                    // model was found, else the Processing window.
                                    ShowNCTWindow(TelmeDor.FormClassEnum.lorleToSimulation3, screenWidth - smalWindowWidth, this.Height - middleLocationY,
                                        channelIndex, smalWindowWidth, middleLocationY);

                                }
                                else
                                {
                                    if (machmodelEnabled == true)
                                    {
                                        ShowNCTWindow(TelmeDor.FormClassEnum.MachineGraphic, screenWidth - smalWindowWidth, this.Height - middleLocationY,
                                            channelIndex, smalWindowWidth, middleLocationY);
                                    }
                                    else
                                    {
                                        ShowNCTWindow(TelmeDor.FormClassEnum.Processing, screenWidth - smalWindowWidth, this.Height - middleLocationY,
                                        channelIndex, smalWindowWidth, middleLocationY);
                                    }
                                }



                            }

                            // The machine keyboard is shown once all windows are placed.
                            this.softkeyForm.ShowMachineKeyboard();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are both logged as a message with fixed codes and the exception text,
                // and shown to the user.
                VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo:" + lorleToLang.Message_WindowCallingError + ex.Message);
                myMessage.ShowMessageBox(this, lorleToLang.Message_WindowCallingError);
            }
        }

        /// <summary>
        /// Check if Machin Model option is enabled and it is installed.
        /// </summary>
        void CheckMachineModel()
        {
            bool machmodelOption = AlnoTo.Common.State.CheckOption(22, 1, -1);
            bool llemachmodelOption = AlnoTo.Common.State.CheckOption(22, 2, -1);
            // Either option is enough to start the probe.
            machmodelEnabled = machmodelOption | llemachmodelOption;

            if (machmodelEnabled == true)
            {
                // Reset before probing, so only a found MachineMain.xml sets it true; any
                // exception leaves it false.
                machmodelEnabled = false;
                try
                {
                    string machineModelDir = AlnoTo.Common.Path.MachineData_Mach;
                    if (Directory.Exists(machineModelDir) == true)
                    {
                        // The file name is appended directly to the directory string, so that path
                        // must already end with a separator.
                        FileInfo fileInfo = new FileInfo(machineModelDir + "MachineMain.xml");
                        machmodelEnabled = fileInfo.Exists;
                    }
                }
                catch (Exception e)
                {

                }
            }

        }

        void ShowNCTWindow(TelmeDor.FormClassEnum fWindowType, int iWidth, int upperwindowHeight,
                                int channelIndex, int xLoc, int yLoc)
        {
            System.Windows.Forms.Control searchWindow = null;
            // Positions are relative to the user screen origin, e.g. a screen at (0,0) with
            // offsets 768 and 450 gives a window at (768,450). The parameter named
            // upperwindowHeight is the height for every window.
            Rectangle bounds = new Rectangle(Display.UserScreen.X + xLoc, Display.UserScreen.Y + yLoc, iWidth, upperwindowHeight);
            //Get a reference to the searched form
            if (!this.softkeyForm.GetSearchWindow(fWindowType, "", channelIndex, -1, 0, ref searchWindow))
            {
                //Open the window
                this.EventNewWindowFire(fWindowType, "", channelIndex, -1, this, true);
                // If the window was missing, it is opened through the new-window event and
                // searched again; its bounds are set only if it is found then, and ShowWindow is
                // not called.
                this.softkeyForm.GetSearchWindow(fWindowType, "", channelIndex, -1, 0, ref searchWindow);
                if (searchWindow != null)
                    searchWindow.Bounds = bounds;
                return;
            }

            // An existing window is moved and then shown.
            searchWindow.Bounds = bounds;
            ((TouchForm)searchWindow).ShowWindow();
        }


        private void MenuItem5_Click(object sender, EventArgs e)
        {

        }

        //Save As default menu
        private void MenuItem6_Command()
        {
            // Save As only runs when a file is already open; errors show the message together with
            // the file name.
            if (lorleToSmartData.Handled)
                return;


            try
            {
                if (this.lorleToSmartData.mainData.EditedFile != "")
                {
                    this.SaveFileAs();
                }
            }
            catch (Exception ee)
            {
                myMessage.SetMSGANDShowMessageBox(this, "lorleToSmartDialog", "Save as error: " + ee.Message + lorleToSmartData.mainData.EditedFile, lorleToLang.Message_FileSaveError + " " + lorleToSmartData.mainData.EditedFile);
            }
        }
        private void SaveFileAs()
        {
            FileDialogSaveNew saveFileDialog = new FileDialogSaveNew();
            // Makes sure the root directory exists, creating it if needed.
            string RootPath = OperationBoxData.lorleToDir + System.IO.Path.DirectorySeparatorChar;
            if (!Directory.Exists(RootPath))
            {
                Directory.CreateDirectory(RootPath);
            }

            saveFileDialog.Filter = CommonText.TextFilesFilterNct;
            FileHandler fileHandler = new FileHandler();
            fileHandler.CallWantToSaveEventValue += new lorleToMainData.CallWantToSaveEvent(lorleToSmartData.mainData.CallWantToSaveEventFire);
            fileHandler.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(lorleToSmartData.mainData.ShowMessageBoxEventFire);
            string iFileDir = "";
            string iFileName = "";
            // The dialog starts with the current file's directory and name. In water-jet mode with
            // no file, it offers the DXF file name with no directory.
            if (lorleToSmartData.mainData.EditedFile != "")
            {
                // Allocate Filename to Dialog
                iFileDir = fileHandler.GetFileDirOnly(lorleToSmartData.mainData.EditedFile);
                iFileName = System.IO.Path.GetFileName(lorleToSmartData.mainData.EditedFile);
            }
            else if(myParams.WaterJetMode == true)
            {
                iFileName = lorleToSmartData.mainData.boxData.opListData.GetDXFFileName();
            }
            saveFileDialog.FileName = iFileName;       // for DXF Laser

            saveFileDialog.InitialDirectory = iFileDir;

            if (saveFileDialog.ShowDialog()== DialogResult.OK)
            {
                string selectedFileLongPath = saveFileDialog.FileName;
                    // Allocate Filename from Dialog Input
                    string iFileNewDir = fileHandler.GetFileDirOnly( selectedFileLongPath);
                    // The name is what remains of the chosen path once the directory text is
                    // removed.
                    string iFileNewName = selectedFileLongPath.Replace(iFileNewDir,"");
                    // Add lorleTo to Filename
                    string addNCTName = ".nct";
                    string addLorleTo = ".my";
                    // The comparison ignores case. "Part.NCT" becomes "Part.my.nct", "part.my.nct"
                    // stays as it is, and "part.txt" is not changed.
                    if (iFileNewName.ToLower().EndsWith(addNCTName) && (!iFileNewName.ToLower().EndsWith(addLorleTo + addNCTName)))
                    {
                        iFileNewName = iFileNewName.Remove(iFileNewName.Length- addNCTName.Length);
                        iFileNewName =iFileNewName + addLorleTo + addNCTName;
                    selectedFileLongPath = iFileNewDir + iFileNewName;
                    }
                    // End of Add lorleTo to FIlename
                    if (!fileHandler.FileExist(selectedFileLongPath))
                    { 
                        fileHandler.CreateFile(iFileNewDir, iFileNewName, true);//Create directory
                    }

                // The data object takes the new name before the save runs, so SaveBtn_Click writes
                // to the chosen path. A cancelled dialog changes nothing.
                lorleToSmartData.SetFileName(selectedFileLongPath);
                    lorleToSmartData.mainData.SaveBtn_Click(this, new EventArgs());
                
            }

            // The handlers are detached and the dialog disposed whether or not the user confirmed.
            fileHandler.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(lorleToSmartData.mainData.ShowMessageBoxEventFire);
            fileHandler.CallWantToSaveEventValue -= new lorleToMainData.CallWantToSaveEvent(lorleToSmartData.mainData.CallWantToSaveEventFire);
            saveFileDialog.Dispose();
        }
        private void MenuItem6_Click(object sender, EventArgs e)
        {
        }

        private void MenuItem7_Command()
        {
            // MY NCT Import File
            lorleToSmartData.ImportFile();
        }

        private void MenuItem7_Click(object sender, EventArgs e)
        {
        }

        private void MenuItem8_Command()
        {
            // MY NCT Export file

            if (lorleToSmartData.Handled)
                return;

            // There must be a saved file to export.
            string exportedFile = this.lorleToSmartData.ExPortFile();
            // A null or empty result means nothing was exported; otherwise an information window
            // opens for the exported path.
            if (exportedFile != null && exportedFile != "")
            {
                this.EventNewWindowFire(TelmeDor.FormClassEnum.myNCTDXFExportInformation, exportedFile, 0, 0, this, true);
            }
        }

        private void MenuItem8_Click(object sender, EventArgs e)
        {
        }

        private void MenuItem9_Command()
        {

            if (lorleToSmartData.Handled)
                return;
            if (myParams.WaterJetMode == true)
            {
                // In water-jet mode the user picks a DXF template. Its save prompts are forwarded
                // to the embedded control, and None means no layer settings are opened.
                DralariaDXFTemplates dralariaT = new DralariaDXFTemplates(  );
                dralariaT.CallWantToSaveEventBtnsValue += new MainCtrls.lorleToMainData.CallWantToSaveEventBtns(DralariaT_CallWantToSaveEventBtnsValue);
                DralariaDXFTemplates.TemplateDXF templateType =  DralariaDXFTemplates.TemplateDXF.None;
                dralariaT.GetTemplate( ref templateType, lorleToLang.SetLayersDefaultValue);
                dralariaT.CallWantToSaveEventBtnsValue -= new MainCtrls.lorleToMainData.CallWantToSaveEventBtns(DralariaT_CallWantToSaveEventBtnsValue);
                if (templateType != DralariaDXFTemplates.TemplateDXF.None)
                {
                    this.lorleToSmartData.CallLayersSettings(templateType);

                }
            }
            else
            {
                // Check Mcro Base File and NC File revision
                CheckMacros(this.menuItem9);
            }
        }

        private void DralariaT_CallWantToSaveEventBtnsValue(object sender, EventArgs e, ref   DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, TelmeDor.VELRETORMessageBoxButtons messageBtnType, string btn1Text, string btn2Text, string btn3Text)
        {
            // Passes everything on to the embedded control; digResData is by reference, so the
            // user's answer flows back to the template dialog.
            this.myNCTuc1.MainData_CallWantToSaveEventBtnsValue(sender, e, ref digResData, fPath, headermsg, messageBtnType, btn1Text, btn2Text, btn3Text);
        }

        private void CheckMacros(VelretorMenuItem settingsmenuitem)
        {
            try
            {
                MacroHandler mHandler = new MacroHandler();
                mHandler.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(this.lorleToSmartData.mainData.ShowMessageBoxEventFire);
                mHandler.ProgressBarEventValue += new lorleToMainData.ProgressBarEvent(this.lorleToSmartData.mainData.ProgressBarEventFire);
                mHandler.CallWantToSaveEventValue += new lorleToMainData.CallWantToSaveEvent(this.lorleToSmartData.mainData.CallWantToSaveEventFire);
                // If the macro files pass, the normal settings image is set. Otherwise the key
                // shows an exclamation mark, the macros are updated and checked again with the
                // error link on. A pass then restores the settings image.
                if (mHandler.CheckmyVELRETORMacroFiles(false))
                {
                    settingsmenuitem.MenuImage = GetSettingsImage();
                }
                else
                {
                    settingsmenuitem.MenuImage = Resources.exclamation_mark;
                    mHandler.UpdateMacros();
                    if (mHandler.CheckmyVELRETORMacroFiles(true))
                    {
                        settingsmenuitem.MenuImage = GetSettingsImage();
                    }
                }

                mHandler.CallWantToSaveEventValue -= new lorleToMainData.CallWantToSaveEvent(this.lorleToSmartData.mainData.CallWantToSaveEventFire);
                mHandler.ProgressBarEventValue -= new lorleToMainData.ProgressBarEvent(this.lorleToSmartData.mainData.ProgressBarEventFire);
                mHandler.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(this.lorleToSmartData.mainData.ShowMessageBoxEventFire);

                // Refreshes the softkey text so the changed image becomes visible.
                this.softkeyForm.softkey.ChangeText();
            }
            catch (Exception ee)
            {
                myMessage.SetMSGANDShowMessageBox(this, "Macro Update:", lorleToLang.Message_MacroUpdateError + ee.Message, lorleToLang.Message_MacroUpdateError + lorleToLang.Message_Contact);
            }
        }

        private void MenuItem9_Click(object sender, EventArgs e)
        {
        }

        private void MenuItem10_Command()
        {
            if (lorleToSmartData.Handled)
                return;
            try
            {
                // Errors from the help form are caught and ignored.
                myNCTuc1.ShowHelpForm();
            }
            catch (Exception ee)
            {
            }
        }

        private void MenuItem10_Click(object sender, EventArgs e)
        {
        }

        private void myNCTuc1__CaptureWrite(object sender, EventArgs e, string filePath)
        {
            // Shows the path in the caption bar but leaves Comment unchanged, so RunFile still
            // uses the caption from the last file-opened event.
            this.captionBar.Text = filePath;

        }
        void myNCTuc1_SaveorCancelBtnClickValue(object sender, EventArgs e, bool IsBigsize)
        {
            // Called by the embedded control's size button and by MenuItem5_Command with false.
            // The keyboard-visible flag follows the argument.
            SendShowKeyboardVisible = IsBigsize;
            if (!IsBigsize)
            {
                if (myParams.lorleToSmallSize)
                {
                    // Small-size mode narrows the client area to smallWidth and keeps its height;
                    // otherwise the form closes.
                    int lorleToWidth = smallWidth;
                    this.ClientSize = new Size(lorleToWidth, this.ClientSize.Height);
                }
                else
                {
                    this.Close();
                }
            }
            else
            {
                this.Location = this.Location;
                // Big size spreads the form over the whole user screen while keeping its location.
                this.Size = new Size(Display.UserScreen.Width, Display.UserScreen.Height);
            }
        }


        // Leave lorleTo dialog size as it is.
        public override void DoResizeControls()
        {

        }

        /// <summary>
        /// Overridden with an empty body, like DoResizeControls, so the base sizing logic does not
        /// run here.
        /// </summary>
        public override void StoreOriginalSizes()
        {

        }

        protected override void OnDragDropPrivate(string[] filenames, int dropevent)
        {
            // Only the first dropped file is opened and the rest are ignored; an empty drop opens
            // nothing before the base handler runs.
            if (filenames.Length > 0)
            {
                lorleToSmartData.OpenThisVELRETORFile(filenames[0]);
            }
            base.OnDragDropPrivate(filenames, dropevent);
        }


        protected override void OnAutoSizeChanged(System.EventArgs e)
        {
            base.OnAutoSizeChanged(e);
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // In water-jet mode every size change snaps the form back to full screen width.
            GetWaterJetFullScreenResize();

            // Update LEft Panel Controls position on Left Panel and Buttons in main txtVertcal panel
            if ((this.lorleToSmartData.lorleToOnLoaded == true) && (this.Width != this.smallWidth))
                this.myNCTuc1.SetControlsVisible();
        }

        private void GetWaterJetFullScreenResize()
        {
            if (myParams.WaterJetMode == true)
            {
                // Bounds is set while the old width cap still applies. The cap is then raised to
                // 10000 and Width assigned again, so the form really reaches the full screen
                // width.
                this.Bounds = Display.UserScreen;

                this.MaximumSize = new Size(10000, 1080);
                this.Width = Display.UserScreen.Width;      // WAterjet Size change from 10000 to Size of Screen
                this.Refresh();
            }

        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Removes the subscription made in the constructor, so the data object no longer calls
            // into this form.
            lorleToSmartData.NewmyVELRETOROpenedEventValue -= new MainCtrls.lorleToMainData.NewmyNCTFileEvent(this.LorleToSmartData_NewmyVELRETOROpenedEventValue);
            base.OnHandleDestroyed(e);
        }


        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        protected override void DisposeAll()
        {
            base.DisposeAll();
        }

        // from CoordBuilder  MenufForm Menu
        public void LoadFileFromFDir(string iFileName)
        {
            // Remove Handler to Ask if I Save or not, when there is a new File input in the file Explorer.
            // You Loose OLD nct data after all

            if (iFileName == this.lorleToSmartData.mainData.EditedFile || lorleToSmartData.lorleToOnLoaded == false)
                return;
            // The same file or a call before OnLoad returns early, and null or empty names are
            // ignored. Otherwise the file is opened and the first operation button is clicked.
            if (iFileName != this.lorleToSmartData.mainData.EditedFile && iFileName != null && iFileName.Length > 0)
            {
                //File Name Canot Be Same
                if (iFileName != null)
                {

                    this.lorleToSmartData.OpenFileDialog(iFileName);
                    this.lorleToSmartData.mainData.boxData.ClickOperationButton(0, true);
                }


            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the designer container before the base form is released.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.myNCTuc1 = new SELRADOR.MainCtrls.lorleToMain(this.lorleToSmartData.mainData);
            this.menuItem1 = new VelretorMenuItem();
            this.menuItem2 = new VelretorMenuItem();
            this.menuItem3 = new VelretorMenuItem();
            this.menuItem4 = new VelretorMenuItem();
            this.menuItem5 = new VelretorMenuItem();
            this.menuItem6 = new VelretorMenuItem();
            this.menuItem7 = new VelretorMenuItem();
            this.menuItem8 = new VelretorMenuItem();
            this.menuItem9 = new VelretorMenuItem();
            this.menuItem10 = new VelretorMenuItem();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Size = new Size(851, 22);
            this.captionBar.Text = this.Text;
            this.Caption = "";
            // 
            // ClientPanel
            // 
            this.ClientPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ClientPanel.Controls.Add(this.myNCTuc1);
            this.ClientPanel.Margin = new Padding(0);
            this.ClientPanel.Size = new Size(851, 606);
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem1);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem2);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem3);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem4);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem5);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem6);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem7);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem8);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem9);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem10);
            // 
            // menuItem1
            // 
            this.menuItem1.Name = "menuItem1";
            this.menuItem1.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem1.Click += new EventHandler(this.MenuItem1_Click);
            this.menuItem1.Command += new VelretorMenuItem.tCommand(this.MenuItem1_Command);
            // 
            // menuItem2
            // 
            this.menuItem2.Name = "menuItem2";
            this.menuItem2.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem2.Click += new EventHandler(this.MenuItem2_Click);
            this.menuItem2.Command += new VelretorMenuItem.tCommand(this.MenuItem2_Command);
            // 
            // menuItem3
            // 
            this.menuItem3.Name = "menuItem3";
            this.menuItem3.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem3.Click += new EventHandler(this.MenuItem3_Click);
            this.menuItem3.Command += new VelretorMenuItem.tCommand(this.MenuItem3_Command);
            // 
            // menuItem4
            // 
            this.menuItem4.Name = "menuItem4";
            this.menuItem4.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem4.Click += new EventHandler(this.MenuItem4_Click);
            this.menuItem4.Command += new VelretorMenuItem.tCommand(this.MenuItem4_Command);
            // 
            // menuItem5
            // 
            this.menuItem5.Name = "menuItem5";
            this.menuItem5.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem5.Click += new EventHandler(this.MenuItem5_Click);
            this.menuItem5.Command += new VelretorMenuItem.tCommand(this.MenuItem5_Command);
            // 
            // menuItem6
            // 
            this.menuItem6.Name = "menuItem6";
            this.menuItem6.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem6.Click += new EventHandler(this.MenuItem6_Click);
            this.menuItem6.Command += new VelretorMenuItem.tCommand(this.MenuItem6_Command);
            // 
            // menuItem7
            // 
            this.menuItem7.Name = "menuItem7";
            this.menuItem7.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem7.Click += new EventHandler(this.MenuItem7_Click);
            this.menuItem7.Command += new VelretorMenuItem.tCommand(this.MenuItem7_Command);
            // 
            // menuItem8
            // 
            this.menuItem8.Name = "menuItem8";
            this.menuItem8.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem8.Click += new EventHandler(this.MenuItem8_Click);
            this.menuItem8.Command += new VelretorMenuItem.tCommand(this.MenuItem8_Command);
            // 
            // menuItem9
            // 
            this.menuItem9.Name = "menuItem9";
            this.menuItem9.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem9.Click += new EventHandler(this.MenuItem9_Click);
            this.menuItem9.Command += new VelretorMenuItem.tCommand(this.MenuItem9_Command);
            // 
            // menuItem10
            // 
            this.menuItem10.Name = "menuItem10";
            this.menuItem10.Type = VelretorMenuItem.tItemMode.Command;
            this.menuItem10.Click += new EventHandler(this.MenuItem10_Click);
            this.menuItem10.Command += new VelretorMenuItem.tCommand(this.MenuItem10_Command);
            // 
            // myNCTuc1
            // 
            this.myNCTuc1.BackColor = Color.White;
            this.myNCTuc1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.myNCTuc1.Dock = DockStyle.Fill;
            this.myNCTuc1.Location = new Point(0, 0);
            this.myNCTuc1.Margin = new Padding(0);
            this.myNCTuc1.MinimumSize = new Size(851, 0);
            this.myNCTuc1.Name = "myNCTuc1";
            this.myNCTuc1.Size = new Size(851, 604);
            this.myNCTuc1.TabIndex = 0;
            this.myNCTuc1.SetMainSizeBtnClickValue += new SELRADOR.MainCtrls.lorleToMain.SetMainSizeBtnClick(this.myNCTuc1_SaveorCancelBtnClickValue);
            // 
            // lorleToSmartDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(855, 632);
            this.ClientSizeMain = new Size(851, 606);
            this.DoubleBuffered = true;
            this.Location = new Point(0, 0);
            this.Name = "Main";
            this.OffsetLeftWidth = -2;
            this.OffsetSoftkeyHeight = -4;
            this.OffsetStatusHeight = -4;
            this.Text = "lorleTo v3.0 | " + myMessage.GetmyEmailAddress();
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }


    }
}
