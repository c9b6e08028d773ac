/*
 * Serves as the data layer between the view and OperationBoxData. It passes file, validation,
 * generation and run requests on to boxData, and turns the points that need the user (save prompt,
 * rename, open-file dialog, progress bar, message box) into events that the view subscribes to.
 * Each Get...Data method fires its event when a handler exists and otherwise falls back to
 * UnitTestParams values, so the flows can run with no view attached. File access goes through a
 * FileHandler created per operation, which is hooked to this object's save-prompt and message-box
 * relays and unhooked afterwards.
 */
using System;
using System.IO;
using TelmeDor;
using SELRADOR.MachinePostProc;
using AlnoTo;
using System.Collections.Generic;


namespace SELRADOR.MainCtrls
{
    public class lorleToMainData
    {
        #region Public Fields
        /// <summary>
        /// Owns the operation list and the edited-file state; most members here simply forward to
        /// it.
        /// </summary>
        public OperationBoxData boxData = new OperationBoxData();

        public const string mySELRADORVerName = "lorleTo Smart Dialog: v ";
        public const string myNCTSDvNr = "3.3.6";
        /// <summary>
        /// For example, this gives "lorleTo Smart Dialog: v 3.3.6".
        /// </summary>
        public const string myNCTSDversion = mySELRADORVerName + myNCTSDvNr;
        #endregion Public Fields

        #region Events
        /// <summary>
        /// ref digResData lets the view's handler write the user's answer back into the caller's
        /// variable.
        /// </summary>
        public delegate void CallWantToSaveEventBtns(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, VELRETORMessageBoxButtons messageBtnType, string btn1Text, string btn2Text, string btn3Text);
        private CallWantToSaveEventBtns _CallWantToSaveEventBtns;

        public delegate void CallWantToSaveEvent(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, VELRETORMessageBoxButtons messageBtnType);
        private CallWantToSaveEvent _CallWantToSaveEvent;
        private CallRenameFormEvent _CallRenameFormEvent;
        private ProgressBarEvent _ProgressBarEvent;
        private ShowMessageBoxEvent _ShowMessageBoxEvent;
        private CallOpenFileDialogEvent _CallOpenFileDialogEvent;
        private NewmyNCTFileEvent OpenNewmyNCTEvent;

        public delegate void NewmyNCTFileEvent(object sender, EventArgs e, string iFileName);
        #endregion Events

        #region Public Properties
        public string EditedFile
        {
            get { return boxData.EditedFile; }
        }

        public bool BNoSaved
        {
            get
            {
                return boxData.opListData.BNoSaved;
            }
        }
        /// <summary>
        /// Reads and writes boxData.Handled directly; this class keeps no copy of it.
        /// </summary>
        public bool Handled { get => boxData.Handled; set => boxData.Handled = value; }
        #endregion Public Properties

        /// <summary>
        /// As with the save prompts, the ref parameters carry the dialog result and the chosen name
        /// or file back from the view's handler.
        /// </summary>
        public delegate void CallOpenFileDialogEvent(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, string initDir, ref string ofdFileName);
        public delegate void CallRenameFormEvent(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, ref string btnName, string labelText);
        public delegate void ProgressBarEvent(object sender, EventArgs e, ref lorleToProgressBarData progBarData, bool openOrClose);
        public delegate void ShowMessageBoxEvent(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg);
        public static readonly DateTime tmpLic = new DateTime(639120392681632652L).AddDays(60);

        #region MyRegion
        private string name = "lorleToMain";
        #endregion

        #region Public Constructors
        /// <summary>
        /// Routes the operation list's save prompts and message boxes through this object's relays,
        /// so one set of view handlers serves both.
        /// </summary>
        public lorleToMainData()
        {
            boxData.opListData.CallWantToSaveEventValue += new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
            boxData.opListData.CallWantToSaveEventBtnsValue += new lorleToMainData.CallWantToSaveEventBtns(CallWantToSaveEventBtnsFire);
            boxData.opListData.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
        }
        #endregion Public Constructors

        #region Public Methods

        public void SetEditedFile(string fileName)
        {
            boxData.SetEditedFile(fileName);
        }


        /// <summary>
        /// Any exception from validation becomes false, and the exception itself is discarded.
        /// </summary>
        public bool ValidateOperations()
        {

            try
            {
                boxData.ValidateOperations();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }


        public void SetCurrentPos(int caretPos)
        {
            boxData.SetCurrentPos(caretPos);
        }

        public bool SuccessfullGeneration()
        {
            return boxData.SuccessfullGeneration();
        }

        /// <summary>
        /// Asks the channel to load fileName as its program, and a return of 1 means success. An
        /// empty name returns false and leaves errText as it was. Example: iRet 0 with no text from
        /// the call gives "Unkown error (0)".
        /// </summary>
        public bool RunFile(string fileName, ref string errText)
        {
            try
            {
                bool success = false;
                if (fileName != "")
                {
                    int iRet = AlnoTo.Channel.Programs.SetProgramNameToRT(true, 0, fileName, ref errText);
                    if (iRet != 1)//not sucessfully executed
                    {

                        if (errText.Length == 0)//no Error textmessage set
                        {
                            errText = "Unkown error (" + iRet + ")";
                        }
                    }
                    else
                    {
                        success = true;
                    }
                }
                return success;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// True when no rename handler is attached; GetRenameFormData then takes its values from
        /// UnitTestParams instead of a form.
        /// </summary>
        public bool GetRenameFormNull()
        {
            bool fileDialogIsNull = true;
            if (_CallRenameFormEvent != null)
            {
                fileDialogIsNull = false;
            }
            return fileDialogIsNull;
        }

        /// <summary>
        /// Same check for the plain save prompt; GetWantToSaveData uses it to fall back to
        /// UnitTestParams.WantToSave.
        /// </summary>
        public bool GetWantToSaveNull()
        {
            bool fileDialogIsNull = true;
            if (_CallWantToSaveEvent != null)
            {
                fileDialogIsNull = false;
            }
            return fileDialogIsNull;
        }
        /// <summary>
        /// Same check for the three-button save prompt.
        /// </summary>
        public bool GetWantToSaveEventBtnsNull()
        {
            bool fileDialogIsNull = true;
            if (_CallWantToSaveEventBtns != null)
            {
                fileDialogIsNull = false;
            }
            return fileDialogIsNull;
        }
        #endregion Public Methods

        #region Events
        public event CallWantToSaveEventBtns CallWantToSaveEventBtnsValue
        {
            add
            {
                _CallWantToSaveEventBtns += value;
            }
            remove
            {
                _CallWantToSaveEventBtns -= value;
            }
        }


        /// <summary>
        /// Matches the CallWantToSaveEventBtns signature, so the constructor can subscribe it to
        /// the operation list and pass the sender and button texts through unchanged.
        /// </summary>
        public void CallWantToSaveEventBtnsFire(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, VELRETORMessageBoxButtons btnType, string btn1Text, string btn2Text, string btn3Text)
        {
            if (_CallWantToSaveEventBtns != null)
            {
                _CallWantToSaveEventBtns(sender, e, ref digResData, fPath, headermsg, btnType, btn1Text, btn2Text, btn3Text);
            }
        }

        public event CallWantToSaveEvent CallWantToSaveEventValue
        {
            add
            {
                _CallWantToSaveEvent += value;
            }
            remove
            {
                _CallWantToSaveEvent -= value;
            }
        }


        /// <summary>
        /// This overload sets this object as the sender. The overload below keeps the caller's
        /// sender and matches the delegate, so it can be attached to the operation list and to
        /// FileHandler.
        /// </summary>
        public void CallWantToSaveEventFire(ref DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, VELRETORMessageBoxButtons btnType)
        {
            if (_CallWantToSaveEvent != null)
            {
                _CallWantToSaveEvent(this, new EventArgs(), ref digResData, fPath, headermsg, btnType);
            }
        }
        public void CallWantToSaveEventFire(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, VELRETORMessageBoxButtons btnType)
        {
            if (_CallWantToSaveEvent != null)
            {
                _CallWantToSaveEvent(sender, e, ref digResData, fPath, headermsg, btnType);
            }
        }

        /// <summary>
        /// Yes is only the starting value. A handler sets the result through ref, and a handler
        /// that leaves it untouched yields Yes. With no handler, UnitTestParams.WantToSave decides.
        /// </summary>
        public DialogresultData.VELRETORDialogResultData GetWantToSaveData(string filePath, string headermsg, VELRETORMessageBoxButtons btnType)
        {
            DialogresultData.VELRETORDialogResultData digResData = DialogresultData.VELRETORDialogResultData.Yes;
            if (GetWantToSaveNull())
            {
                digResData = UnitTestParams.WantToSave;
            }
            else
            {
                GetWantToSave(ref digResData, filePath, headermsg, btnType);
            }
            return digResData;
        }

        /// <summary>
        /// With no rename handler, both the result and btnName come from UnitTestParams. Otherwise
        /// the form fills them through ref, starting from OK and the caller's btnName.
        /// </summary>
        public DialogresultData.VELRETORDialogResultData GetRenameFormData(string labelText, ref string btnName)
        {
            DialogresultData.VELRETORDialogResultData digResData = DialogresultData.VELRETORDialogResultData.OK;
            if (GetRenameFormNull())
            {
                digResData = UnitTestParams.CreateFile;
                btnName = UnitTestParams.TestFileName;
            }
            else
            {
                GetRenameForm(ref digResData, ref btnName, labelText);
            }
            return digResData;
        }

        public event CallRenameFormEvent CallRenameFormEventValue
        {
            add
            {
                _CallRenameFormEvent += value;
            }
            remove
            {
                _CallRenameFormEvent -= value;
            }
        }


        public void GetRenameForm(ref DialogresultData.VELRETORDialogResultData digResData, ref string btnName, string labelText)
        {
            CallRenameFormEventFire(ref digResData, ref btnName, labelText);
        }
        private void CallRenameFormEventFire(ref DialogresultData.VELRETORDialogResultData digResData, ref string btnName, string labelText)
        {
            if (_CallRenameFormEvent != null)
            {
                _CallRenameFormEvent(this, new EventArgs(), ref digResData, ref btnName, labelText);
            }
        }
        /// <summary>
        /// The progress bar opens before generation and closes only after the file write, and the
        /// same progress data object goes to the generator for its updates. Unhooking with a new
        /// delegate works because delegates compare equal by target and method.
        /// </summary>
        public void exportNCCode(string filePath, bool onlyNCCode)
        {
            lorleToProgressBarData progresBarData = new lorleToProgressBarData();
            ProgressBarEventFire(ref progresBarData, true);

            string NCCode = "";
            boxData.opListData.GenerateNCcode(ref NCCode, onlyNCCode, progresBarData);

            FileHandler fileHand = new FileHandler();
            fileHand.CallWantToSaveEventValue += new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
            fileHand.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
            fileHand.WriteNCCodeToFile(filePath, NCCode);
            ProgressBarEventFire(ref progresBarData, false);
            fileHand.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
            fileHand.CallWantToSaveEventValue -= new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
        }

        /// <summary>
        /// Uses the same progress-bar bracket as GenerateNCcode, but builds the code through
        /// GenerateDifferentOpcode and returns its result.
        /// </summary>
        public bool GenerateNCcodeOnlyOperationCode(ref string NCCode)
        {
            lorleToProgressBarData progresBarData = new lorleToProgressBarData();
            ProgressBarEventFire(ref progresBarData, true);

            bool generated = boxData.opListData.GenerateDifferentOpcode(ref NCCode, progresBarData);
            ProgressBarEventFire(ref progresBarData, false);
            return generated;
        }
        public bool GenerateNCcode(ref string NCCode, bool onlyNCCode)
        {
            lorleToProgressBarData progresBarData = new lorleToProgressBarData();
            ProgressBarEventFire(ref progresBarData, true);

            bool generated = boxData.opListData.GenerateNCcode(ref NCCode, onlyNCCode, progresBarData);
            ProgressBarEventFire(ref progresBarData, false);
            return generated;
        }

        public event ProgressBarEvent ProgressBarEventValue
        {
            add
            {
                _ProgressBarEvent += value;
            }
            remove
            {
                _ProgressBarEvent -= value;
            }
        }


        /// <summary>
        /// ref lets the handler replace the progress data. The open call runs before generation, so
        /// any replacement is the object the generator then updates.
        /// </summary>
        private void ProgressBarEventFire(ref lorleToProgressBarData progBarData, bool openOrClose)
        {
            if (_ProgressBarEvent != null)
            {
                _ProgressBarEvent(this, new EventArgs(), ref progBarData, openOrClose);
            }
        }
        public void ProgressBarEventFire(object sender, EventArgs e, ref lorleToProgressBarData progBarData, bool openOrClose)
        {
            if (_ProgressBarEvent != null)
            {
                _ProgressBarEvent(sender, e, ref progBarData, openOrClose);
            }
        }
        public void GetWantToSave(ref DialogresultData.VELRETORDialogResultData digResData, string filePath, string headermsg, VELRETORMessageBoxButtons btnType)
        {
            CallWantToSaveEventFire(ref digResData, filePath, headermsg, btnType);
        }

        public bool SetUpOperationListFromFile(List<string> IdNCCode, bool rebuildOperationList, ref string errText, string ifileName)
        {
            lorleToProgressBarData progresBarData = new lorleToProgressBarData();
            ProgressBarEventFire(ref progresBarData, true);
            try
            {
                // On success the bar is closed right after the set-up, inside the same try.
                bool setUpLsucc = boxData.SetUpOperationListFromFile(IdNCCode, rebuildOperationList, ref errText, ifileName, progresBarData);
                ProgressBarEventFire(ref progresBarData, false);
                return setUpLsucc;

            }
            catch (Exception ex)
            {
                // errText keeps what the set-up already wrote and gains the class name and the
                // exception message.
                errText = errText + name + " Load critical error " + ex.Message;
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo: " + ex.Message);

                try
                {
                    if (progresBarData != null)
                    {
                        // The bar is closed here only if it is still connected, because the
                        // exception may have come from the normal close itself.
                        if (progresBarData.ProgressBarConnected())
                        {
                            ProgressBarEventFire(ref progresBarData, false);

                        }
                    }
                    ShowMessageBoxEventFire("", lorleToLang.Message_ImportError + "\r\n" + ex.Message);
                    return false;

                }
                catch (Exception)
                {
                    // Any failure while reporting is swallowed, so the caller always gets false
                    // instead of an exception.
                    return false;
                }

            }
        }

        public event ShowMessageBoxEvent ShowMessageBoxEventValue
        {
            add
            {
                _ShowMessageBoxEvent += value;
            }
            remove
            {
                _ShowMessageBoxEvent -= value;
            }
        }


        /// <summary>
        /// Private form for use inside this class. The public overload below matches the delegate
        /// and is the one subscribed to the operation list and FileHandler.
        /// </summary>
        private void ShowMessageBoxEventFire(string iSenderName, string iMSGBOXmsg)
        {
            if (_ShowMessageBoxEvent != null)
            {
                _ShowMessageBoxEvent(this, new EventArgs(), iSenderName, iMSGBOXmsg);
            }
        }
        public void ShowMessageBoxEventFire(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg)
        {
            if (_ShowMessageBoxEvent != null)
            {
                _ShowMessageBoxEvent(sender, e, iSenderName, iMSGBOXmsg);
            }
        }

        /// <summary>
        /// If the list is rebuilt while there are unsaved changes, the user is asked Yes/No/Cancel
        /// first. Yes saves, and Cancel, or a Yes that saved nothing, sets cancelled and stops. A
        /// non-empty fullPath is opened directly. An empty one shows the open dialog instead. Any
        /// exception sets errorOccured and clears isNewFileOpened instead of propagating.
        /// </summary>
        public void OpenFile(ref string fullPath, ref bool isNewFileOpened, bool rebuildOperationList, ref bool errorOccured, ref bool cancelled)
        {
            try
            {
                // Stays true unless the user cancels or a Yes save leaves changes unsaved. When
                // false, the method only sets cancelled and opens nothing.
                bool commandOK = true;
                if (rebuildOperationList)
                {
                    if (boxData.opListData.BNoSaved)
                    {
                        DialogresultData.VELRETORDialogResultData digResData = GetWantToSaveData("", "", VELRETORMessageBoxButtons.YesNoCancel);
                        // No lets the open continue, and so does Yes when the save left nothing unsaved.
                        switch (digResData)
                        {
                            case DialogresultData.VELRETORDialogResultData.Yes:
                                SaveBtn_Click(this, new EventArgs());
                                // With an empty EditedFile, SaveBtn_Click writes nothing and
                                // BNoSaved stays set, so answering Yes stops the open.
                                commandOK = !boxData.opListData.BNoSaved;

                                break;
                            case DialogresultData.VELRETORDialogResultData.No:

                                break;
                            case DialogresultData.VELRETORDialogResultData.Cancel:
                                commandOK = false;
                                break;
                        }
                    }

                }
                if (commandOK)
                {
                    if (fullPath.Length > 0)
                    {
                        OpenSelectedFile(fullPath, ref isNewFileOpened, rebuildOperationList, ref errorOccured);

                    }
                    else
                    {
                        // The lorleTo folder is created if it is missing, so the dialog's default
                        // start folder exists.
                        string startDir = OperationBoxData.lorleToDir + System.IO.Path.DirectorySeparatorChar;
                        if (!Directory.Exists(startDir))
                        {
                            Directory.CreateDirectory(startDir);
                        }

                        // fullPath is overwritten with this folder's full path. It keeps that
                        // value if the dialog is cancelled and becomes the chosen file only on OK.
                        fullPath = System.IO.Path.GetFullPath(startDir);

                        // Here this handler is used only for GetFileDirOnly and myNCTEXtension,
                        // and it is unhooked before the dialog opens.
                        FileHandler fileHand = new FileHandler();
                        fileHand.CallWantToSaveEventValue += new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
                        fileHand.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);

                        string initDir = fullPath;
                        string selectedDir;

                        // Start folder priority: first the folder of the edited file, then the
                        // folder of the channel's current program if that program ends with the
                        // lorleTo extension, and finally the lorleTo folder under ProgramPrimaryName.
                        if (EditedFile != "")
                        {
                            initDir = fileHand.GetFileDirOnly(EditedFile);
                        }
                        else
                        {
                            string lorleToFilePath = AlnoTo.Channel.Programs.ChProgLevelMdiAut[OperationListData.myChannelIndex, 1].PrgList[OperationListData.myChannelIndex].ProgramName;
                            if (lorleToFilePath != "")
                            {
                                if (lorleToFilePath.ToLower().EndsWith(fileHand.myNCTEXtension))
                                {
                                    initDir = fileHand.GetFileDirOnly(lorleToFilePath);
                                } //otherwiese default from above
                            }
                        }


                        fileHand.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
                        fileHand.CallWantToSaveEventValue -= new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
                        selectedDir = "";
                        // Any result other than OK, including the untouched Yes starting value,
                        // marks the open as cancelled.
                        if (GetOpenFileDialogData(initDir, ref selectedDir) == DialogresultData.VELRETORDialogResultData.OK)
                        {
                            OpenSelectedFile(selectedDir, ref isNewFileOpened, rebuildOperationList, ref errorOccured);
                            fullPath = selectedDir;
                        }
                        else
                        {
                            cancelled = true;
                        }
                    }

                    // A list that opened without error or cancel but holds no operations gets the
                    // start items.
                    if (!errorOccured && !cancelled && boxData.opListData.OperationsCount() == 0)
                    {
                        boxData.opListData.AddStartItems();
                    }
                }
                else
                {
                    cancelled = true;
                }
            }
            catch (Exception)
            {
                // cancelled keeps whatever value it had when the exception occurred.
                isNewFileOpened = false;
                errorOccured = true;
            }

        }

        /// <summary>
        /// A validation failure is only reported, and the save goes on. A generation failure
        /// returns before anything is written and leaves BNoSaved set. The file is written, and
        /// BNoSaved cleared, only when EditedFile is set.
        /// </summary>
        public void SaveBtn_Click(object sender, EventArgs e)
        {
            // Starts as null. GenerateNCcode fills it through ref, and a failed generation returns
            // before it is used.
            string NCCode = null;
            if (!ValidateOperations())
            {
                string msg = "Validation critical error";
                myMessage.SetMessage(name, msg, 600);

                ShowMessageBoxEventFire(name, msg);
            }

            if (!GenerateNCcode(ref NCCode, false))
            {
                return;
            }

            if (EditedFile != "")
            {
                FileHandler fileHand = new FileHandler();
                fileHand.CallWantToSaveEventValue += new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
                fileHand.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
                fileHand.WriteNCCodeToFile(EditedFile, NCCode);
                fileHand.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
                fileHand.CallWantToSaveEventValue -= new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
                // Reached only after generation succeeded and the file was handed to
                // WriteNCCodeToFile, which shows its own write errors.
                boxData.opListData.BNoSaved = false;
            }
        }

        /// <summary>
        /// Rebuilds the list first when asked, then reads the file and builds operations from it. A
        /// read error is shown, but the set-up still runs on whatever list the read returned.
        /// isNewFileOpened is the set-up result, and errorOccured is true exactly when the set-up
        /// wrote error text. The FileHandler stays hooked to the end, so the tag write below also
        /// uses this object's prompts.
        /// </summary>
        public void OpenSelectedFile(string fileName, ref bool isNewFileOpened, bool rebuildOperationList, ref bool errorOccured)
        {
            if (rebuildOperationList)
            {
                boxData.RebuildOperationList(false);
            }


            FileHandler fileHand = new FileHandler();
            fileHand.CallWantToSaveEventValue += new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
            fileHand.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
            string errText = "";
            List<string> IdNCCode = fileHand.ReadNCCodeFromFile(fileName, 0, ref errText);
            if (errText != "")
            {
                ShowMessageBoxEventFire("", errText);
            }
            string errText1 = "";
            isNewFileOpened = SetUpOperationListFromFile(IdNCCode, rebuildOperationList, ref errText1, fileName);
            errorOccured = errText1 != "";
            if (errText1 != "")
            {
                myMessage.SetMessage(name, fileName + " " + errText1, 600);
                ShowMessageBoxEventFire(name, errText1);
            }

            // A new or empty file gets the LorleToTag text written into it.
            if (isNewFileOpened)//file is new or has no data
            {
                // Only a read that returned no lines is overwritten, so a file with content keeps
                // it even when the set-up succeeds.
                if (IdNCCode.Count == 0)
                {
                    string NCode = boxData.LorleToTag();
                    fileHand.WriteNCCodeToFile(fileName, NCode);
                }
            }
            fileHand.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
            fileHand.CallWantToSaveEventValue -= new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
        }

        public bool GetOpenFileDialogNull()
        {
            bool fileDialogIsNull = true;
            if (_CallOpenFileDialogEvent != null)
            {
                fileDialogIsNull = false;
            }
            return fileDialogIsNull;
        }
        //init
        public event CallOpenFileDialogEvent CallOpenFileDialogEventValue
        {
            add
            {
                _CallOpenFileDialogEvent += value;
            }
            remove
            {
                _CallOpenFileDialogEvent -= value;
            }
        }

        //raise
        private void CallOpenFileDialogEventFire(ref DialogresultData.VELRETORDialogResultData digResData, string initDir, ref string ofdFileName)
        {
            if (_CallOpenFileDialogEvent != null)
            {
                _CallOpenFileDialogEvent(this, new EventArgs(), ref digResData, initDir, ref ofdFileName);
            }
        }
        //method to be called in datahandling
        public DialogresultData.VELRETORDialogResultData GetOpenFileDialogData(string initDir, ref string ofdFileName)
        {
            DialogresultData.VELRETORDialogResultData digResData = DialogresultData.VELRETORDialogResultData.Yes;
            if (GetOpenFileDialogNull())
            {
                ofdFileName = UnitTestParams.OfdFileName;
                digResData = UnitTestParams.OpenFileDialogOK;
            }
            else
            {
                CallOpenFileDialogEventFire(ref digResData, initDir, ref ofdFileName);
            }
            return digResData;
        }
        /// <summary>
        /// Convenience overload: shows any error text from the run in a message box and returns
        /// only the success flag.
        /// </summary>
        public bool RunFile(string fileName)
        {
            string errText = "";
            bool success = RunFile(fileName, ref errText);
            if (errText != "")
            {
                ShowMessageBoxEventFire("", errText);
            }
            return success;
        }

        /// <summary>
        /// The extension is ".nct", or ".my.nct" when opened in lorleTo; Insert(0, ".my") puts ".my"
        /// in front. For example, "part1" with openInmyNCT true becomes "part1.my.nct" in
        /// ProgramPrimaryName + "lorleTo\". Returns "" if the dialog is not OK, the name is empty, or
        /// FileHandler.CreateFile returns "".
        /// </summary>
        public string CreateFile(bool openInmyNCT)
        {
            string newFileName = "";
            string extension = ".nct";
            string labelText = lorleToLang.FileGCode;
            if (openInmyNCT)
            {
                extension = extension.Insert(0, ".my");
                labelText = lorleToLang.FileProject;
            }
            // The rename form's label shows the extension on its first line and the file kind on
            // its second.
            string labelContent = extension + "\r\n" + labelText;
            string customName = "";

            if (GetRenameFormData(labelContent, ref customName) == DialogresultData.VELRETORDialogResultData.OK)
            {
                if (customName != "")
                {

                    string fileName = customName + extension;
                    string startDir = OperationBoxData.lorleToDir + System.IO.Path.DirectorySeparatorChar;
                    // savedFileName is built here from the folder and the name, not from
                    // CreateFile's return value, and it is the path the export writes to.
                    string savedFileName = startDir + fileName;

                    FileHandler fileHand = new FileHandler();
                    fileHand.CallWantToSaveEventValue += new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
                    fileHand.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
                    newFileName = fileHand.CreateFile(startDir, fileName, true);

                    fileHand.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
                    fileHand.CallWantToSaveEventValue -= new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);

                    // A .my.nct project file is only created here. A plain .nct file is validated
                    // and then exported right away with onlyNCCode true.
                    if (newFileName != "" && !openInmyNCT)//Dummy-nct called only
                    {
                        ValidateOperations();
                        exportNCCode(System.IO.Path.GetFullPath(savedFileName), true);
                    }

                }
            }
            return newFileName;
        }

        /// <summary>
        /// Starts at No, so with nothing unsaved the new file is allowed without a prompt. Only
        /// Cancel leaves newFileEnabled at the caller's value, and a Yes whose save fails still
        /// enables it.
        /// </summary>
        public void NewFile(ref bool newFileEnabled)
        {
            DialogresultData.VELRETORDialogResultData digResData = DialogresultData.VELRETORDialogResultData.No;
            if (BNoSaved)
            {
                digResData = AskandSaveCurrentFile();
            }
            if (digResData != DialogresultData.VELRETORDialogResultData.Cancel)
            {
                newFileEnabled = true;
            }

        }

        /// <summary>
        /// The click on button 0 comes after the rebuild, so it targets the newly built list.
        /// </summary>
        public void RebuildOPAndClick()
        {
            boxData.RebuildOperationList(true);
            boxData.ClickOperationButton(0, true);
        }
        /// <summary>
        /// On Yes, saves only when changes are unsaved and a file is being edited. The answer is
        /// returned as given, even if no save happened or the save left BNoSaved set.
        /// </summary>
        public DialogresultData.VELRETORDialogResultData AskandSaveCurrentFile()
        {
            DialogresultData.VELRETORDialogResultData digResData = GetWantToSaveData("", "", VELRETORMessageBoxButtons.YesNoCancel);
            if (digResData == DialogresultData.VELRETORDialogResultData.Yes)
            {
                if (BNoSaved && EditedFile != "")
                {
                    SaveBtn_Click(this, new EventArgs());
                }
            }
            return digResData;
        }
        #region Model Events
        //Converting Model events to Event procedures
        public void operationBox1_OpenmyNCTFile(object sender, EventArgs e, string iHelpText)
        {
            if (OpenNewmyNCTEvent != null)
            {
                OpenNewmyNCTEvent(sender, e, iHelpText);
            }
        }
        public event NewmyNCTFileEvent OpenNewmyNCTEventValue
        {
            add
            {
                OpenNewmyNCTEvent += value;
            }
            remove
            {
                OpenNewmyNCTEvent -= value;
            }
        }

        /// <summary>
        /// Without an edited file there is no save target, so the request is dropped and no code is
        /// generated.
        /// </summary>
        public void InputBox1_InputSaveFileValue(object sender, EventArgs e)
        {
            if (EditedFile == "")
            {
                //nothing to do
                return;
            }
            SaveBtn_Click(sender, e);
        }
        #endregion Model Events

        #endregion Events


    }
}
