/*
 * Keeps the list of machining operations for the lorleTo panel, and does most of its work by
 * forwarding to the single OperationListData held in opListData, which owns the operations, the
 * selection and the message events. SetUpOperationListFromFile reads a file line by line.
 * SearchOperationNameTags turns each tag line into key/value pairs and start/end flags. Each
 * finished operation is either added at once through AddNewItem or queued for an import dialog,
 * and the dialog's choice comes back through ImportSelectedOperations. Copy inserts a duplicate of
 * the selected operation right after it, and CheckFileVersion tests a file's version word against
 * the built-in version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeDor;
using SELRADOR.SubOpData.StartPanelInputListItem;
using SELRADOR.Operations;
using AlnoTo.Common;
using AlnoTo;

namespace SELRADOR
{
    namespace MainCtrls
    {
        public class OperationBoxData
        {
            #region members
            /// <summary>
            /// Appended to the program's primary name to form lorleToDir; being a const, it is
            /// already set when the static initializer of lorleToDir runs.
            /// </summary>
            public const string folderName = "lorleTo";
            /// <summary>
            /// EditedFile and Handled are views on opListData; this class keeps no copy, so a value
            /// set here is exactly what opListData then reports.
            /// </summary>
            public string EditedFile { get { return opListData.EditedFile; } }
            public bool Handled { get { return opListData.Handled; } set { opListData.Handled = value; } }

            /// <summary>
            /// Created with the object and never reassigned inside this class; nearly every method
            /// here delegates to it.
            /// </summary>
            public OperationListData opListData = new OperationListData();
            /// <summary>
            /// Caption for the message boxes raised from CheckFileVersion,
            /// SetUpOperationListFromFile and SearchOperationNameTags.
            /// </summary>
            private string name = "OperationBoxData";
            
            /// <summary>
            /// Static, so it is built once from ProgramPrimaryName plus folderName, e.g. a primary
            /// name followed by "lorleTo".
            /// </summary>
            public static string lorleToDir = AlnoTo.Common.Path.ProgramPrimaryName.Replace('\\', System.IO.Path.DirectorySeparatorChar) + folderName;            
            #endregion

            #region delegates
            /// <summary>
            /// Signature of the import dialog request: opNames maps a position in namesForImport to
            /// that operation's custom name, so a handler can list names and refer back to
            /// positions.
            /// </summary>
            public delegate void CallDialogEvent(object sender, EventArgs e,
                SortedList<int, string> opNames, List<OperationImport> namesForImport, string fileName); 
            #endregion

            #region Events
            /// <summary>
            /// Backing delegate for CallImportFormEventValue; it is null while no handler is
            /// attached, and CallDialogEventFire then does nothing.
            /// </summary>
            private CallDialogEvent _CallDialogEvent;
            #endregion
            
            #region public objects
            /// <summary>
            /// One parser instance serves all line work here: splitting NC words, stripping
            /// brackets and parentheses, recognising lorleTo tags and comparing versions.
            /// </summary>
            public SELRADOR.MachinePostProc.NCCodeRader Reader = new MachinePostProc.NCCodeRader();
            #endregion

            #region public enum
            /// <summary>
            /// The member names, through ToString(), are the keys read from a parsed tag line, such
            /// as "Oper", "Name" or "EndLine", so renaming a member changes the key a file must
            /// contain.
            /// </summary>
            public enum OpParams
            {
                Oper,
                Id,
                Name,
                EnabledOp,
                EndLine
            } 
            #endregion

            #region public NCTDXFControl GetmyDxfCtrl()
            public WelvoNia.FDXFcontrol GetmyDxfCtrl()
            {
                return opListData.myDxfCtrl;
            }
            #endregion

            #region public string WindowDataId()
            /// <summary>
            /// SetUpOperationListFromFile compares this id, case-insensitively, with the
            /// bracket-stripped tag lines to find where operations begin.
            /// </summary>
            public string WindowDataId()
            {
                return opListData.PostProc.WindowDataId;
            }
            #endregion

            #region public void RebuildOperationList(bool addStartItems)
            /// <summary>
            /// The list is always emptied first; with addStartItems false it stays empty.
            /// </summary>
            public void RebuildOperationList(bool addStartItems)
            {
                opListData.ClearOperationList();

                if (addStartItems)
                {
                    opListData.AddStartItems();
                }
            }
            #endregion

            #region public void AddNewItem(Type newType, int importedId,  string importedCustomName, List<string> importedOperationText, bool clickReally, bool opEnabled)
            /// <summary>
            /// Adds the operation through opListData and returns its messages; callers here treat
            /// "" as no message. The selection is then read again, and if it is not the last
            /// operation it is clicked with clickReally. For example, with five operations and
            /// index 2 selected, 4 differs from 2, so button 2 is clicked; with index 4 selected
            /// nothing is clicked.
            /// </summary>
            public string AddNewItem(Type newType,
                int importedId,  string importedCustomName, List<string> importedOperationText, 
                bool clickReally, bool opEnabled, string opId, string iFileName)
            {
                string returnMessages = opListData.AddNewItem(newType, importedId, importedCustomName, importedOperationText, opEnabled, opId, iFileName);

                GenerateButtonData selected = null;
                int selectedIndex = -1;
                // If CheckSelectBtn leaves -1, the test below holds for any non-empty list and -1
                // is passed on to ClickOperationButton.
                CheckSelectBtn(ref selected, ref selectedIndex);

                if (opListData.OperationsCount() - 1 != selectedIndex)
                {
                    ClickOperationButton(selectedIndex, clickReally);
                }
                return returnMessages;
            }
            #endregion

            #region public void Copy
            /// <summary>
            /// Inserts a copy of the selected operation directly after it, with a trailing "+" on
            /// its name. For example, "Pocket" at index 3 yields "Pocket+" added with id 4,
            /// carrying the current window code and the source's enabled state. copySucces receives
            /// AddNewItem's messages, and on an exception the copy error text is appended to it.
            /// Without a selected button nothing is added.
            /// </summary>
            public void Copy(ref string copySucces, ref string OPinternalId)
            {
                
                try
                {

                    string errTxt = "";
                    // A builder error is shown but does not stop the copy; the builder is still
                    // used below to map the internal id to a type.
                    OperationListBuilder myOperationList = new OperationListBuilder(opListData.GetIs5Ax(), ref errTxt);
                    if (errTxt != "")
                    {
                        opListData.ShowMessageBoxEventFire(this, new EventArgs(), 
                            "OperationListBuilder", errTxt);
                    }

                    GenerateButtonData selected = null;
                    int selectedIndex = -1;
                    CheckSelectBtn(ref selected, ref selectedIndex);

                    if (selected != null)
                    {
                        GenerateButtonData selectedOP = null;
                        Type newType = null;                        
                        selectedOP = opListData.GetThisOperation(selectedIndex);
                            
                        // Set before the type lookup, so the caller gets the source id even when
                        // no type is found and nothing is copied.
                        OPinternalId = selectedOP.myOperation.InternalID;

                        myOperationList.GetSelectedBtnType(selectedOP.myOperation.InternalID, ref newType);

                        // If no type matches the internal id, no copy is made and copySucces keeps
                        // its incoming value.
                        if (newType != null && selectedIndex > -1)
                        {
                            // The copy takes the text currently in the operation window, not text
                            // stored with the list item.
                            List<string> opText = opListData.GetOperationWindowCode();

                            copySucces = AddNewItem(newType, selectedIndex + 1, selected.myOperation.CustomName + "+", 
                                opText, true, selected.OpEnabled, selectedOP.myOperation.InternalID, EditedFile);
                            // Group and touch-probe operations take one more step. The selection
                            // is read again after the insert, and that operation's window inputs
                            // are set through SetWindowInputsInThisGroupOperations. Only the group
                            // overload also receives EditedFile.
                            if (selectedOP.myOperation is GroupOperation)
                            {
                                GenerateButtonData innerGenBtn = null;
                                int lastIndex = -1;
                                CheckSelectBtn(ref innerGenBtn, ref lastIndex);

                                if (innerGenBtn != null)
                                {
                                    Type innerType = null;
                                    innerGenBtn = opListData.GetThisOperation(lastIndex);
                                    myOperationList.GetSelectedBtnType(innerGenBtn.myOperation.InternalID, ref innerType);
                                    opListData.SetWindowInputsInThisGroupOperations(innerGenBtn.myOperation as GroupOperation, EditedFile);                                
                                }
                            }
                            else if (selectedOP.myOperation is TouchProbeOperation)
                            {
                                GenerateButtonData innerGenBtn = null;
                                int lastIndex = -1;
                                CheckSelectBtn(ref innerGenBtn, ref lastIndex);

                                if (innerGenBtn != null)
                                {
                                    Type innerType = null;
                                    innerGenBtn = opListData.GetThisOperation(lastIndex);
                                    myOperationList.GetSelectedBtnType(innerGenBtn.myOperation.InternalID, ref innerType);
                                    opListData.SetWindowInputsInThisGroupOperations(innerGenBtn.myOperation as TouchProbeOperation);                                
                                }
                            }
                        }
                        
                    }
                }
                catch (Exception e)
                {
                    // An exception is reported both to the event class, with the same fixed codes
                    // SaveFile uses, and in copySucces, so the caller sees it without listening to
                    // the event.
                    VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 901,
                        "lorleTo: " + lorleToLang.Message_CopyError + e.Message);
                    copySucces += (lorleToLang.Message_CopyError + " " + e.Message + "\r\n");
                }
            }
            #endregion
            
            #region public void ClickOperationButton(int id)
            public void ClickOperationButton(int id, bool clickReally)
            {
                opListData.SelectBtn(id, clickReally);
            }
            #endregion
                      
            #region public void CheckSelectBtn(ref GenerateButtonData selected, ref int selectedIndex)
            /// <summary>
            /// Fills both ref arguments from opListData; callers here set them to null and -1
            /// before the call.
            /// </summary>
            public void CheckSelectBtn(ref GenerateButtonData selected, ref int selectedIndex)
            {
                opListData.CheckSelectBtn(ref selected, ref selectedIndex);
            }
            #endregion

            #region public event CallImportFormEventValue
            /// <summary>
            /// Custom accessors store handlers in _CallDialogEvent; SetUpOperationListFromFile
            /// raises it only when import mode has queued at least one operation.
            /// </summary>
            public event CallDialogEvent CallImportFormEventValue
            {
                add
                {
                    _CallDialogEvent += value;
                }
                remove
                {
                    _CallDialogEvent -= value;
                }
            }
            #endregion

            #region private void CallDialogEventFire
            /// <summary>
            /// Sends this object as sender. namesForImport lives only in the caller, so without a
            /// handler the queued operations are not reachable again.
            /// </summary>
            private void CallDialogEventFire(SortedList<int,string> opNames, List<OperationImport> namesForImport, string fileName)
            {
                if (_CallDialogEvent != null)
                {
                    _CallDialogEvent(this, new EventArgs(), opNames, namesForImport, fileName);
                }
            }
            #endregion

            #region public void SetEditedFile(string fileName)
            public void SetEditedFile(string fileName)
            {
                opListData.SetEditedFile(fileName);
            }
            #endregion
                                
            #region public bool ValidateOperations()
            public bool ValidateOperations()
            {
                return opListData.ValidateOperations();
            }
            #endregion

            #region public void SetCurrentPos(int caretPos)
            public void SetCurrentPos(int caretPos)
            {
                opListData.SetCurrentPos(caretPos);
            }
            #endregion

            #region public bool SuccessfullGeneration()
            public bool SuccessfullGeneration()
            {
                return opListData.SuccessfullGeneration;
            }
            #endregion
            #region public bool CheckFileVersion(string fileVer)
            /// <summary>
            /// Returns true only when the line holds exactly one lorleToVersion word and
            /// CompareVer accepts it against the built-in version "3.3.6". Zero or several version
            /// words return false. The caller reports false as FileVersionNewer.
            /// </summary>
            public bool CheckFileVersion(string fileVer)
            {
                string errTxt = "";
                // Parses the whole line into NC words; a parse error is shown, but the words that
                // were found are still checked.
                List<MachinePostProc.CNCWord> myfileVer = Reader.BuildNCWordList(fileVer, ref errTxt);
                
                if (errTxt != "")
                {
                    opListData.ShowMessageBoxEventFire(this, new EventArgs(), 
                        name, errTxt);
                }

                // Walks backwards so that RemoveAt does not shift words still to be visited;
                // afterwards only lorleToVersion words remain.
                for (int i = myfileVer.Count - 1; i >= 0; i--)
                {
                    if (myfileVer[i].Address != StartSettings.eAddresses.lorleToVersion.ToString())
                    {
                        myfileVer.RemoveAt(i);
                    }
                }
                if(myfileVer.Count == 1)
                {
                    fileVer = myfileVer[0].Value;
                    // Removing the prefix from "lorleTo Smart Dialog: v 3.3.6" leaves "3.3.6";
                    // spaces and parentheses are then stripped.
                    string myNCTver = Reader.TrimSpaces("lorleTo Smart Dialog: v 3.3.6".Replace("lorleTo Smart Dialog: v ", ""));
                    myNCTver = Reader.RemoveParenthesis(myNCTver);
                    return CompareVer(fileVer, myNCTver);
                }
                return false;
            } 
            #endregion

            #region private bool CompareVer(string fileVer, string myNCTver)
            /// <summary>
            /// Splits both versions on dots and leaves the ordering to IsFirstOlderOrSame, e.g.
            /// "3.2.1" becomes 3, 2, 1 against 3, 3, 6.
            /// </summary>
            private bool CompareVer(string fileVer, string myNCTver)
            {
                string[] fileVerArr = fileVer.Split('.');
                string[] lorleToVerArr = myNCTver.Split('.');
                return Reader.IsFirstOlderOrSame(fileVerArr, lorleToVerArr);                
            } 
            #endregion

            #region public string LorleToTag()
            /// <summary>
            /// The post processor's start and end ids, joined by CRLF into two lines.
            /// </summary>
            public string LorleToTag()
            {
                return opListData.PostProc.StartID + "\r\n" + opListData.PostProc.EndID;
            }
            #endregion

            #region public void SetUpOperationListFromFile(List<string> IdNCCode, ifileName)
            /// <summary>
            /// The first and last lines must be the lorleTo markers, and the loop skips both. An
            /// empty list skips parsing and returns true. Returns false for a file not written in
            /// lorleTo, and in rebuild mode when the first operation is not a Start operation.
            /// </summary>
            public bool SetUpOperationListFromFile(List<string> IdNCCode, bool rebuildOperationList,
                ref string errText, string ifileName, lorleToProgressBarData progBarData)
            {                
                // In import mode operations are collected here instead of being added; the list
                // goes out through the dialog event after the loop.
                List<OperationImport> namesForImport = new List<OperationImport>();

                if (IdNCCode.Count != 0)
                {
                    progBarData.SetCaptionBarText(lorleToLang.Loading);
                    // Step is the total number of lines and SetCurrentValue later reports the line
                    // index reached, so progress is counted in lines.
                    progBarData.SetStep(IdNCCode.Count);
                    progBarData.Show();
                    if (Reader.IsWrittenInmyVELRETOR(IdNCCode.First(), IdNCCode.Last()))
                    {
                        Type newType = null;

                        System.Collections.Generic.SortedList<string, string> OperationText = new System.Collections.Generic.SortedList<string, string>();

                        // Insert position for the next operation. Rebuild mode starts at 0 and
                        // increments after each add. Import mode starts from the current
                        // selection, so with selection 2 the queued items get 3, 4, 5.
                        int selectedIndex = 0;

                        if (!rebuildOperationList)
                        {
                            selectedIndex = -1;
                            GenerateButtonData selected = null;
                            CheckSelectBtn(ref selected, ref selectedIndex); ;
                        }
                        bool OpStartTag = false;
                        bool OpEndTag = false;
                        List<string> operationText = new List<string>();
                        string operationName = "";
                        string opInternalId = "";
                        // firstLine stays false until the tag line that matches WindowDataId;
                        // every line before it is ignored, and every line after it, tag or not,
                        // enters the block below.
                        bool firstLine = false;
                        bool enabledOp = true;
                        for (int i = 1; i < IdNCCode.Count - 1; i++)
                        {
                            // A version line is checked wherever it appears; a failed check only
                            // adds FileVersionNewer to errText, and parsing goes on.
                            if(IdNCCode[i].Contains(StartSettings.eAddresses.lorleToVersion.ToString()))
                            {
                                if (!CheckFileVersion(IdNCCode[i]))
                                {
                                    string addText = lorleToLang.FileVersionNewer;
                                    
                                    errText += addText + "\r\n";
                                }
                            }
                            if (Reader.IsThisLinemyVELRETORTag(IdNCCode[i]) == true || firstLine == true)
                            {
                                if(firstLine == false)
                                {
                                    // The matching line itself is consumed by continue, so it
                                    // never becomes part of an operation's text.
                                    string rIdCode = Reader.RemoveBrackets(IdNCCode[i]);
                                    if (rIdCode.ToLower() == WindowDataId().ToLower())
                                    {
                                        firstLine = true;
                                        continue;
                                    }
                                    else if (firstLine == false)
                                        continue;
                                }

                                bool findName = false;

                                // Only tag lines are parsed. Other lines reuse OperationText from
                                // the last tag line, so the Name and EnabledOp lookups below read
                                // that line's keys.
                                if (Reader.IsThisLinemyVELRETORTag(IdNCCode[i]) == true)
                                {
                                    findName = SearchOperationNameTags(IdNCCode[i], ref OpStartTag, ref OpEndTag, ref OperationText, ref newType, ref opInternalId);
                                    // True means the line has Oper and Id but its Oper value maps
                                    // to no type while no type is held; the line's Name and Oper
                                    // values are added to errText.
                                    if (findName == true)
                                    {
                                        string addText = lorleToLang.Message_UnknownOperation + "\r\n" +
                                            lorleToLang.Name + ": " + OperationText[OpParams.Name.ToString()] + "\r\n" +
                                            lorleToLang.Type + ": " + OperationText[OpParams.Oper.ToString()];

                                        errText += "OperationBoxData " + addText + "\r\n";
                                        findName = false;
                                    }
                                }
                                // Every line that arrives while OpStartTag is set is collected;
                                // only the first Name seen becomes the operation name.
                                if (OpStartTag)
                                {
                                    if(operationName == "")
                                    {
                                        if (OperationText.ContainsKey(OpParams.Name.ToString()))
                                            operationName = OperationText[OpParams.Name.ToString()];
                                    }                                  
                                    string strOpEn = OpParams.EnabledOp.ToString();
                                    if(OperationText.ContainsKey(strOpEn))
                                        bool.TryParse(OperationText[strOpEn], out enabledOp);
                                    operationText.Add(IdNCCode[i]);                                    
                                }
                                // Both flags set means one operation is complete. It is added or
                                // queued, and the per-operation state is reset, except
                                // opInternalId, which the next recognised start line overwrites.
                                if (OpStartTag && OpEndTag)
                                {                                    
                                    if (rebuildOperationList == true)
                                    {
                                        // In rebuild mode selectedIndex is 0 only before the first
                                        // add, so this returns before anything is added; water-jet
                                        // mode lifts the rule that the list starts with a Start
                                        // operation.
                                        if (selectedIndex == 0 && newType != typeof(StartOperation) && !MachinePostProc.myParams.WaterJetMode)
                                        {
                                            opListData.ShowMessageBoxEventFire(this, new EventArgs(), name,
                                                lorleToLang.Message_ImportError + " " + lorleToLang.Message_FirstOpNotStart);
                                            return false;
                                        }
                                        // Post-increment places this operation at selectedIndex
                                        // and moves the next one to the following slot;
                                        // clickReally is false here.
                                        string AddItemErrTxt = AddNewItem(newType, selectedIndex++,
                                            operationName, operationText, false, enabledOp, opInternalId, ifileName);
                                        if (AddItemErrTxt != "")
                                        {
                                            errText = errText + AddItemErrTxt;
                                        }
                                    }
                                    else if (newType != typeof(StartOperation) && newType != typeof(EndOperation))
                                    {
                                        // A separate copy is queued because operationText is
                                        // cleared and reused for the next operation below.
                                        List<string> newOpText = new List<string>();
                                        for (int j = 0; j < operationText.Count; j++)
                                        {
                                            string s = operationText[j];
                                            newOpText.Add(s);
                                        }
                                        // Pre-increment, so the first queued operation takes the
                                        // slot after the current selection; Start and End
                                        // operations are never queued.
                                        namesForImport.Add(
                                        new OperationImport(newType, ++selectedIndex,
                                            operationName, newOpText, false, enabledOp, opInternalId));
                                    }
                                    progBarData.SetCurrentValue(i);
                                    // enabledOp is reset here, so an operation without
                                    // EnabledOp is loaded enabled.
                                    enabledOp = true;
                                    OpStartTag = false;
                                    OpEndTag = false;
                                    operationName = "";
                                    operationText.Clear();
                                    newType = null;
                                }
                            }
                        }

                        
                        if (namesForImport != null && namesForImport.Count > 0)
                        {
                            // Keys 0, 1, 2 … are positions in namesForImport, matching the strings
                            // that ImportSelectedOperations compares against.
                            SortedList<int,string> itemList = new SortedList<int,string>();
                            for (int i = 0; i < namesForImport.Count; i++)
                            {
                                itemList.Add(i, namesForImport[i].ImportedCustomName);
                            }
                            CallDialogEventFire(itemList, namesForImport, ifileName);
                        }
                    }
                    else
                    {
                        // A file not written in lorleTo is offered as a single USER operation
                        // only in import mode with the tester flag set. Otherwise only a message
                        // is shown.
                        if (!rebuildOperationList && MachinePostProc.myParams.mySELRADORTester)
                        {
                            DialogresultData.VELRETORDialogResultData data = DialogresultData.VELRETORDialogResultData.OK;
                            opListData.CallWantToSaveEventFire(this, new EventArgs(), ref data, lorleToLang.Message_NotmyVELRETORFile, 
                                lorleToLang.Message_NotmyVELRETORFile, VELRETORMessageBoxButtons.OKCancel);
                            if (data == DialogresultData.VELRETORDialogResultData.OK)
                            {
                                // Inserting at 0 twice puts the USER line first and UserPanel
                                // second, and the closing tags are appended in reverse order, so
                                // the original lines sit inside UserPanel inside USER. The
                                // caller's own list is changed by this.
                                IdNCCode.Insert(0, "(<UserPanel Id=\"0\" Name=\"UserPanel\">)");
                                IdNCCode.Insert(0, "(<USER Id=\"-1\" Name=\"Imported\">)");
                                IdNCCode.Add("(</UserPanel>)");
                                IdNCCode.Add("(</USER>)");
                                // Added at -1 with internal id "USER" and clickReally true; the
                                // method still returns false afterwards.
                                string AddItemErrTxt = AddNewItem(typeof(SELRADOR.Operations.UserOperation), -1,
                                    "Imported", IdNCCode, true, true,
                                    "USER", ifileName);
                                if (AddItemErrTxt != "")
                                {
                                    errText = errText + AddItemErrTxt;
                                }
                            }
                            
                        }
                        else
                            opListData.ShowMessageBoxEventFire(this, new EventArgs(), name,
                                lorleToLang.Message_NotmyVELRETORFile);
                        
                        return false;
                    }

                }

                // Reached after a lorleTo file has been read, in either mode, or with an empty
                // list. Group operations get their window inputs from the file, then the current
                // selection is clicked for real.
                opListData.SetWindowInputsInGroupOperations(ifileName);

                int clickIndex = -1;
                GenerateButtonData selectedBtn = null;
                CheckSelectBtn(ref selectedBtn, ref clickIndex);
                ClickOperationButton(clickIndex, true);
                return true;
            }
            #endregion

            #region public void ImportSelectedOperations(List<OperationImport> namesForImport, ref string errText)
            /// <summary>
            /// Adds each queued operation whose position, as a string, appears in iSelectedItems.
            /// For example, {"2", "0"} adds item 0 and then item 2: the order follows
            /// namesForImport, and a position listed twice is added twice. Each item keeps the slot
            /// it was given when queued, and AddNewItem messages are appended to errText.
            /// </summary>
            public void ImportSelectedOperations(List<OperationImport> namesForImport, 
                ref string errText, List<string> iSelectedItems, string ifileName)
            {
                for (int i = 0; i < namesForImport.Count; i++)
                {
                    for (int j = 0; j < iSelectedItems.Count; j++)
                    {
                        if (iSelectedItems[j] == i.ToString())
                        {
                            OperationImport opImp = namesForImport[i];
                            string AddItemErrTxt = AddNewItem(opImp.NewType, opImp.ImportedId,
                                opImp.ImportedCustomName, opImp.ImportedOperationText, 
                                false, 
                                opImp.OpEnabled, opImp.OpId, ifileName);
                            if (AddItemErrTxt != "")
                            {
                                errText = errText + AddItemErrTxt;
                            }
                        }
                    }
                }
            }
            #endregion

            #region public bool SearchOperationNameTags(string IdNCCode, ref bool OpStartTag, ref bool OpEndTag, ref SortedList<string, string> OperationText, ref Type newType, ref string opInternalId)
            /// <summary>
            /// Return true when OP not found
            /// </summary>
            public bool SearchOperationNameTags(string IdNCCode, ref bool OpStartTag, ref bool OpEndTag, 
                ref System.Collections.Generic.SortedList<string, string> OperationText,
                ref Type newType, ref string opInternalId)
            {
                // Becomes true only when the line has Oper and Id, the Oper value has no type and
                // newType is still null.
                bool not_found_OP = false;


                // OperationText is replaced by this line's pairs; the caller reads them back for
                // Name and EnabledOp.
                OperationText = Reader.SplitLine(Reader.RemoveBrackets(IdNCCode));

                //find id Tag and ignore operations without it
                if (OperationText.Count > 0)
                {
                    if (OperationText.ContainsKey(OpParams.Oper.ToString()) && OperationText.ContainsKey(OpParams.Id.ToString()))
                    {
                        string errTxt = "";
                        // A new builder is made for every such tag line; its errors are shown, but
                        // the lookup still runs.
                        OperationListBuilder myOperationList = new OperationListBuilder(opListData.GetIs5Ax(), ref errTxt);
                        if (errTxt != "")
                        {
                            opListData.ShowMessageBoxEventFire(this, new EventArgs(),
                                "OperationListBuilder", errTxt);
                        }
                        // Null means the Oper value is unknown. When newType is already set, an
                        // unknown value is ignored and the open operation continues.
                        Type helpType = myOperationList.GetButtonType(OperationText[OpParams.Oper.ToString()]);
                        if (helpType != null)
                        {
                            newType = helpType;
                            string errText = "";
                            Reader.CheckStartTag(IdNCCode, ref OpStartTag, OperationText, ref errText);
                            if (errText != "")
                            {
                                opListData.ShowMessageBoxEventFire(this, new EventArgs(), name,
                                            errText);
                            }
                            // The Oper value, not the Id, becomes the internal id that CheckEndTag
                            // later receives together with the EndLine value.
                            opInternalId = OperationText[OpParams.Oper.ToString()];
                        }
                        else if (newType == null)
                        {
                            not_found_OP = true;
                        }
                    }
                    else
                    {
                        #region find EndLine Tag
                        // A line without Oper and Id matters only if it carries EndLine; otherwise
                        // the flags and newType stay as they were.
                        if (OperationText.ContainsKey("EndLine"))
                        {
                            string errText = "";
                            Reader.CheckEndTag(opInternalId, OperationText["EndLine"], 
                                ref OpStartTag, ref OpEndTag,
                                ref errText);
                            if (errText != "")
                            {
                                opListData.ShowMessageBoxEventFire(this, new EventArgs(), name,
                                            errText);
                            }
                        }
                        #endregion
                    }
                }
                return not_found_OP;
            }
            #endregion
        }
    }

}
