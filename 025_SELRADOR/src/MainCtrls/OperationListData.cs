/*
 * Keeps the ordered list of operation buttons that make up one NC program, keeps the selected
 * index and the member lists of group and touch probe operations in step as buttons are added,
 * moved, renamed and deleted, and turns the list into NC text. GenerateNCcode writes a header and
 * then calls GenerateDifferentOpcode, which expands group operations and emits the tool list, an
 * optional tool probe block, each operation's code in list order and the program end. Unless only
 * NC code is wanted, GenerateWindowCode then appends every operation's GenerateWindowData lines
 * between the post processor's window markers. During generation each button's NcLengthId records
 * how far the operation text reached, and the channel line-level event and SetCurrentPos use those
 * lengths to map a character position back to a button. PostProc must be set through
 * LoadPostProcessor before buttons are added or code is generated, and DisPosed removes the
 * subscription to the static channel event that the constructor makes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalraDor;
using WelvoNia;
using RALNERIO;
using PelnoZo;
using AlnoTo;
using TelmeDor;
using static TelmeDor.DxfConverter;
using MiriRel;
using SELRADOR.MachinePostProc;
using SELRADOR.Operations;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using SELRADOR.SubOpData.FiveDPanelInputListItem;
using SELRADOR.SubOpData.Patterns;
using eToolSolidType = AlnoTo.Direct.Channel.ToolSolid.eToolSolidType;


namespace SELRADOR.MainCtrls
{
    public partial class OperationListData
    {
        /// <summary>
        /// Holds the buttons in program order; the selected index, the positions handed to group
        /// operations and the index passed to each operation's GenerateWindowData all refer to
        /// positions in this list, so inserts, moves and removals are paired here with
        /// re-addressing of the selection and of group member ids.
        /// </summary>
        List<GenerateButtonData> OperationsList = new List<GenerateButtonData>();
        /// <summary>
        /// Passed as the sender name with every message box and log message raised from this class.
        /// </summary>
        private string Name = "OperationListData";
        /// <summary>
        /// Stays null until LoadPostProcessor runs; AddNewItem, GetIs5Ax, GenerateHeader and
        /// GenerateWindowCode all dereference it.
        /// </summary>
        public MachinePostProc.PostProcessor PostProc;


        /// <summary>
        /// Handed by reference, together with FeatureList, FullGraphList and OrigoPoint, to each
        /// operation that AddNewItem creates.
        /// </summary>
        public FDXFcontrol myDxfCtrl = new FDXFcontrol();

        /// <summary>
        /// Backing field of SelectTedBtnIndex; -1 means no button is selected.
        /// </summary>
        int isSelectBtnIdex = -1;
        /// <summary>
        /// Setting the index first calls SelectedItemChanged(false) on the old button, but only
        /// when the old and new indices are both valid and differ, and then
        /// SelectedItemChanged(true) on the new one whenever it is not -1. Example: 2 to 5
        /// deselects 2 and selects 5; 2 to 2 only reselects 2; -1 to 3 only selects 3; 3 to -1
        /// calls neither, so button 3 gets no deselect call.
        /// </summary>
        public int SelectTedBtnIndex { get{
            return isSelectBtnIdex;
        } private set
        {
            //valtozott es nem - 1 es előtt volt valamelyiken
            if (value > -1 && ( isSelectBtnIdex != value && isSelectBtnIdex > -1))
            {
                SelectedItemChanged(false, isSelectBtnIdex);
            }
            isSelectBtnIdex = value;
            //ha nem -1
            if (isSelectBtnIdex > -1)
            {
                SelectedItemChanged(true, isSelectBtnIdex);
            }

        } }

        /// <summary>
        /// Always 0; used as the channel number both for the program-level event filter and for
        /// reading the control type and the main program name.
        /// </summary>
        public static int myChannelIndex
        {
            get
            {
                return 0;
            }
        }


        /// <summary>
        /// Empty until SetEditedFile; compared with the channel's main program name to decide
        /// whether running or caret positions belong to this list.
        /// </summary>
        string editedFile = "";
        public string EditedFile { get { return editedFile; } }


        /// <summary>
        /// Set to true by every edit made through this class, and back to false only at the end of
        /// AddStartItems.
        /// </summary>
        public bool BNoSaved { get; set; }

        public SubOpData.DXFPanelInputListItem.FeatureDataList FeatureList = new FeatureDataList();
        public List<GraphObject> FullGraphList = new List<GraphObject>();

        /// <summary>
        /// Starts as X 0, Y 0, DXFRot 0 and DXFScale 1, and is passed by reference to every new
        /// operation through SetDXFctrl.
        /// </summary>
        public MachinePostProc.CNCWord[] OrigoPoint = new MachinePostProc.CNCWord[] { new CNCWord() { Address = "X", Value = "0" }, new CNCWord() { Address = "Y", Value = "0" }, new CNCWord() { Address = "DXFRot", Value = "0" }, new CNCWord() { Address = "DXFScale", Value = "1" } };

        /// <summary>
        /// Reset to true at the start of GenerateNCcode and set to false by any failed or
        /// incomplete generation step.
        /// </summary>
        bool successfullGeneration = true;
        public bool SuccessfullGeneration { get { return successfullGeneration; } }

        /// <summary>
        /// Null until SetStartDataToEnd; ConvertStartToEnd assigns a fresh list before it adds
        /// lines, and StartOldDataToEnd does nothing while it is null.
        /// </summary>
        List<string> startDataToEnd;
        public List<string> StartDataToEnd { get { return startDataToEnd; } }
        bool handled;
        public bool Handled { get { return handled; } set { handled = value; } }

        /// <summary>
        /// Subscribes to a static event of the channel programs, so the event keeps this object
        /// reachable until DisPosed removes the handler.
        /// </summary>
        public OperationListData()
        {
            AlnoTo.Channel.Programs.EventNewLineLevel += Programs_EventNewLineLevel;

        }

        /// <summary>
        /// Indexes through SelectTedBtnIndex rather than iBtnIndex; when called from the setter the
        /// two are equal, because the backing field still holds the old index during the deselect
        /// call and already holds the new one during the select call.
        /// </summary>
        void SelectedItemChanged(bool IsSelect, int iBtnIndex)
        {

            
            OperationsList[SelectTedBtnIndex].SelectBtnData(IsSelect);

        }

        public void SetSuccesfullGeneration(bool isSuccessfulGen)
        {
            successfullGeneration = isSuccessfulGen;
        }
        public void SetStartDataToEnd(List<string> iStartDataToEnd)
        {
            startDataToEnd = iStartDataToEnd;

        }
        /// <summary>
        /// Requires SetStartDataToEnd to have been called first, since the list is not created
        /// here.
        /// </summary>
        public void AddStartDataToEnd(string iStartDataToEndVal)
        {
            startDataToEnd.Add(iStartDataToEndVal);
        }



        void UpdateByDrag(GenerateButtonData data, int oldIndex, int index)
        {
            // The first call reads the position from the current order, the second from the order
            // after the move, which is applied only for that call and then undone. Each call
            // replaces the passed index with the button's group position, or leaves it as passed
            // for a non-member.
            var listIndex = OperationsList.IndexOf(data);
            BuildOpIds(data, ref oldIndex);
            OperationsList.Remove(data);
            OperationsList.Insert(index, data);
            var newIndex = index;
            BuildOpIds(data, ref newIndex);
            OperationsList.Remove(data);
            OperationsList.Insert(listIndex, data);

            // Only group members are re-addressed: every button that BuildOpIds leaves out is a
            // Start, End, FiveD, Group or TouchProbe operation, which FilteredBTNAtGroup with true
            // rejects, so raw list indices never reach the groups. Example: in [Start, A, B, End],
            // moving A from 1 to 2 gives group positions 0 and 1, and the groups re-address 0 to
            // 1.
            if (oldIndex != newIndex && !FilteredBTNAtGroup(data, true))
            {
                ReAddressInGroupOps(oldIndex, newIndex);
            }


        }
        /// <summary>
        /// The group re-addressing in UpdateByDrag must run before the real move because it reads
        /// the current order; oldIndex is passed by value, so the list indices used afterwards are
        /// not replaced by group positions. The selection is corrected last so that it follows the
        /// moved button or the buttons the move shifted.
        /// </summary>
        public void MovetItem(int oldIndex, int newIndex)
        {
            BNoSaved = true;
            GenerateButtonData data = OperationsList[oldIndex];
            UpdateByDrag(data, oldIndex, newIndex);

            OperationsList.Remove(data);
            OperationsList.Insert(newIndex, data);


            ReaddressSelected(oldIndex, newIndex);


        }

        /// <summary>
        /// Keeps the selection on the same button after a move: unchanged when both indices lie on
        /// the same side of it, following the button when the selected one itself moved, and
        /// shifting by one when the selected button lay in the range the move crossed. Example:
        /// selected 3, move 1 to 5 gives 2; move 5 to 1 gives 4; move 1 to 3 gives 2. With no
        /// selection (-1) both indices are greater, so nothing changes.
        /// </summary>
        private void ReaddressSelected(int oldIndex, int newIndex)
        {
            if (oldIndex > SelectTedBtnIndex && newIndex > SelectTedBtnIndex)
            {
                return;
            }
            if (oldIndex < SelectTedBtnIndex && (newIndex < SelectTedBtnIndex))
            {
                return;
            }
            //egyenlő old-el
            if (oldIndex == SelectTedBtnIndex)
            {
                SelectTedBtnIndex = newIndex;
                return;
            }

            //a + 1; a - 1; új és régi között volt
            //ha a régi kissebb mint az új  (lefelé mozgatunk) "a" végéről az élére
            if (newIndex > oldIndex)
            {
                // Moving down past the selection shifts the buttons in between up one place, the
                // selected one included.
                SelectTedBtnIndex -= 1;
                return;
            }
            //ha a régi nagyobb mint az új  (felfelé mozgatunk) "a" végéről az élére
            if (oldIndex > newIndex)
            {
                // Moving up past the selection shifts those buttons down one place.
                SelectTedBtnIndex += 1;
                return;
            }
        }


        /// <summary>
        /// Marks the program unsaved; an index outside the list makes the List indexer throw.
        /// </summary>
        public void SetThisOPEnabled(int iIndex, bool isEnabled)
        {
            BNoSaved = true;
            OperationsList[iIndex].OpEnabled = isEnabled;
        }
        /// <summary>
        /// The index is the button's position in OperationsList, not its group position.
        /// </summary>
        public GenerateButtonData GetThisOperation(int selectedIndex)
        {
            
            return OperationsList[selectedIndex];
        }
        /// <summary>
        /// Fills importedCustomName and importedOperationText from a saved template only for newly
        /// created operations (importedId -1) and only when the LoadLastOperationParameters setting
        /// is on. The template is the file named opId plus .dat in the SavedOperationTemplates
        /// folder that GenerateWindowCode writes; when it exists the custom name becomes opId,
        /// which makes AddNewItem take its import branch and apply the saved inputs.
        /// </summary>
        public void LoadLastOperationParameters(ref string importedCustomName, ref List<string> importedOperationText, string opId, int importedId)
        {
            if (MachinePostProc.myParams.LoadLastOperationParameters && importedId == -1)
            {
                var messageText = "";
                try
                {
                    var fileHandler = new FileHandler();
                    fileHandler.CallWantToSaveEventValue += CallWantToSaveEventFire;
                    fileHandler.ShowMessageBoxEventValue += ShowMessageBoxEventFire;
                    var lastOpPath = OperationBoxData.lorleToDir + "\\SavedOperationTemplates\\";



                    // Directory.GetFiles throws when the folder does not exist yet; that and any
                    // read error are caught below and only end the lookup, without rethrowing.
                    if (Directory.GetFiles(lastOpPath, opId + ".dat").Length != 0)
                    {
                        var lastOpFile = lastOpPath + opId + ".dat";
                        importedCustomName = opId;
                        importedOperationText = fileHandler.ReadNCCodeFromFile(lastOpFile, 0, ref messageText);
                    }
                    // Handlers are removed once the file is read, so each lookup leaves no
                    // subscription on the short-lived FileHandler.
                    fileHandler.CallWantToSaveEventValue -= CallWantToSaveEventFire;
                    fileHandler.ShowMessageBoxEventValue -= ShowMessageBoxEventFire;
                }
                catch (Exception ex)
                {
                    messageText = ex.Message;
                }
            }
        }

        /// <summary>
        /// Appends to whatever NCcode already holds: the header, then the operation code built by
        /// GenerateDifferentOpcode, then, unless onlyNCCode is set, the window data section.
        /// Returns false only when an exception escapes and either onlyNCCode is set or rebuilding
        /// the window section fails as well; GenerateDifferentOpcode catches its own errors, so
        /// this catch sees failures of the header, the progress bar and the window section.
        /// </summary>
        public bool GenerateNCcode(ref string NCcode, bool onlyNCCode, lorleToProgressBarData progBarData )
        {
            SetSuccesfullGeneration(true);

           GenerateButtonData ActOpr = null;
            try
            {

               
                progBarData.SetCaptionBarText(lorleToLang.Save);

                // One step per button plus one, and one more when the window section follows;
                // example: four buttons with full output give 6 steps, though
                // GenerateOperationsNCCode later resets the step count to the size of its expanded
                // list.
                var incValue = 1;
                if (!onlyNCCode)
                {
                    incValue++;
                }
                progBarData.SetStep(OperationsList.Count + incValue);
                // The header below gets onlyNCCode as its nonCodeOnly flag, so the post
                // processor's start id is written only for full output, matching the end id that
                // GenerateWindowCode writes at the end.
                progBarData.Show();

                //header
                NCcode = NCcode + GenerateHeader(onlyNCCode);
                //az tipusonkenti operációk

                GenerateDifferentOpcode(ref NCcode, progBarData);

                //az ablak kódjai
                if (!onlyNCCode)
                {
                    var val = progBarData.CurrentValue + 1;
                    progBarData.SetCurrentValue(val);
                    GenerateWindowCode(ref NCcode);
                }
            }
            catch (Exception)
            {
               
                SetSuccesfullGeneration(false);
                if (ActOpr != null)
                {
                    ActOpr.myOperation.OpValidated = false;

                    ActOpr.SetOperationBackColor();
                }
                VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo: " + EditedFile + " " + lorleToLang.Message_GenerateNCError);

                ShowMessageBoxEventFire(this, new EventArgs(), Name, lorleToLang.Message_Contact + "\r\n" + lorleToLang.Message_GenerateNCError);
                // For full output the text is replaced by the start id and the window section
                // alone, and true is returned while SuccessfullGeneration stays false, so callers
                // need to check that flag as well as the return value.
                try
                {
                    if (!onlyNCCode)
                    {
                        NCcode = "";
                        NCcode = NCcode + PostProc.StartID + "\r\n";
                        GenerateWindowCode(ref NCcode);
                        return true;
                    }
                }
                catch (Exception)
                {
                    SetSuccesfullGeneration(false);

                    VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo: " + EditedFile + " " + lorleToLang.Message_GenerateNCError);

                    ShowMessageBoxEventFire(this, new EventArgs(), Name, lorleToLang.Message_Contact + "\r\n" + lorleToLang.Message_GenerateNCError);
                }
                return false;
            }
            return true;
        }


        /// <summary>
        /// Goes through the property so the previous and new buttons get their selection calls.
        /// </summary>
        public void SelectBtn(int id, bool clickReally)
        {
            SelectTedBtnIndex = id;
        }

        

      
        /// <summary>
        /// Appends the operation part of the program and always ends it with GenerateProgramEnd,
        /// even after an error. TempLic decides whether operations are generated at all, and its
        /// messageText is appended in both cases. Operation text is collected separately and copied
        /// into NCcode only when every button was validated and none still shows the running
        /// colour; otherwise alarm lines take its place and SuccessfullGeneration becomes false.
        /// Returns true unless an exception was caught.
        /// </summary>
        public bool GenerateDifferentOpcode(ref string NCcode, lorleToProgressBarData iProgbar)
        {
            GenerateButtonData ActOpr = null;
            try
            {

                var messageText = "";


                var separatedNC = new NCCodeRader();

                var tempLic = new TempLic();
                if (tempLic.EnabledmyVELRETOR(ref messageText))   //alkalmazas indul
                {

                    NCcode = NCcode + messageText;

                    var operationNCCode = "";

                    var IsCustomPostPropcess = false;
                    var separatedNCCode = new List<OperationNCCode>();


                    var allOPsValidated = true;
                    var allOPsCalculated = true;

                    // IsCustomPostPropcess is filled from the End operation's generation type, and
                    // separatedNCCode receives each generated operation's sub-panel code for the
                    // reordering path.
                    GenerateOperationsNCCode(ref operationNCCode, ref separatedNCCode, ref IsCustomPostPropcess, iProgbar, ref allOPsValidated, ref allOPsCalculated, ref ActOpr);
                    if (allOPsValidated && allOPsCalculated)
                    {
                       
                        // The sequential text includes the tool list and the tool probe block; the
                        // reordered text from GenerateCustomNCCodeList is built only from
                        // separatedNCCode, so those blocks are not part of it.
                        if (!IsCustomPostPropcess)
                        {
                            NCcode = NCcode + operationNCCode;
                        }
                        else
                        {
                            NCcode = NCcode + GenerateCustomNCCodeList( separatedNCCode);
                        }
                    }
                    else
                    {
                      
                        // None of the operation text is kept; one alarm line is added for each of
                        // the two conditions that failed.
                        SetSuccesfullGeneration(false);
                        if (!allOPsValidated)
                        {
                            NCcode = NCcode + "\r\n#_ALM=" + separatedNC.CommentThis(lorleToLang.ProgramContainsInvalidOperation);
                        }
                        if (!allOPsCalculated)
                        {
                            NCcode = NCcode + "\r\n#_ALM=" + separatedNC.CommentThis(lorleToLang.ProgramContainsUnCalculatedOperation);
                        }
                    }
                }
                else // lejárt lic
                {
                    // When the check fails no operation code is generated, only the returned
                    // message and the lorleToDemoVersion alarm line.
                    NCcode = NCcode + messageText;
                    NCcode = NCcode + "\r\n#_ALM=" + separatedNC.CommentThis( lorleToLang.lorleToDemoVersion) + "\r\n";
                }


                NCcode = NCcode + GenerateProgramEnd();
                return true;
            }
            catch (Exception)
            {
                SetSuccesfullGeneration(false);


                // ActOpr is filled by GenerateOperationsNCCode on every loop pass, so after an
                // exception it holds the button that was being processed when generation stopped;
                // that button is marked invalid, recoloured and named in the message.
                var OpNameList = "";
                var OpIdList = "";
                if (ActOpr != null)
                {
                    ActOpr.myOperation.OpValidated = false;

                    ActOpr.SetOperationBackColor();

                    OpNameList = OpNameList + ActOpr.myOperation.CustomName + "\r\n";
                    OpIdList = OpIdList + ActOpr.myOperation.InternalID + "\r\n";
                }

                NCcode = NCcode + GenerateProgramEnd();
                myMessage.SetMessage(Name, "GenerateDifferentOpcode error: " + OpIdList + " " + OpNameList, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), Name, lorleToLang.Message_GenerateNCError + "\r\n" + OpNameList + lorleToLang.Message_Contact);
            }

            return false;
        }

        /// <summary>
        /// Builds the fixed end block: the end code line followed by a comment holding the
        /// localized program-end text in upper case.
        /// </summary>
        string GenerateProgramEnd()
        {
            var NCcode = "";
            NCcode = NCcode + "M30" + "\r\n";
            NCcode = NCcode + "( " + lorleToLang.Post_ProgramEnd.ToUpper() + ")\r\n";
            return NCcode;
        }
        /// <summary>
        /// Creates the post processor once; later calls keep the existing instance.
        /// </summary>
        public void LoadPostProcessor()
        {

            if (PostProc == null)
            {
                PostProc = new MachinePostProc.PostProcessor();
            }
        }
        /// <summary>
        /// Fills an empty program with its default start buttons through AddStartItems.
        /// </summary>
        public void LoadOperations()
        {

            AddStartItems();
        }

        /// <summary>
        /// Rebuilds the operation code in technology order instead of list order: all Start code,
        /// then the Rough and Always sub-panels of every other operation in list order, then their
        /// Finish and Always sub-panels, then all End code. Always sub-panels therefore appear
        /// twice. Example: A with rough R1, finish F1 and always X1, and B with rough R2, give
        /// Start, R1 X1 R2, F1 X1, End. Start and End sub-panels are taken whatever their type.
        /// </summary>
        string GenerateCustomNCCodeList(List<OperationNCCode> separatedNCCode)
        {

            var NCcode = "";
            var StartOp = "";
            var EndOp = "";
            var operationNCCode = "";
            var finishNCCode = "";
            // Requires both a Start and an End button whenever separatedNCCode is not empty, since
            // their InternalID values are read for each entry.
            var startBtn = GetStartBtn();
            var endBtn = GetEndBtn();

            foreach (var itemOp in separatedNCCode)
            {
                foreach (var itemSubOp in itemOp.PanelNCCodeList)
                {
                  
                    if (itemOp.OperationType == startBtn.myOperation.InternalID)
                    {
                        StartOp += itemSubOp.NCCode;
                    }
                  
                    else if (itemOp.OperationType == endBtn.myOperation.InternalID)
                    {
                        EndOp += itemSubOp.NCCode;
                    }
                  
                }
            }

            foreach (var itemOp in separatedNCCode)
            {
                if (itemOp.OperationType != startBtn.myOperation.InternalID && itemOp.OperationType != endBtn.myOperation.InternalID)
                {
                    foreach (var itemSubOp in itemOp.PanelNCCodeList)
                    {
                        if (itemSubOp.SubPanelType == SubPanelNCCode.TechnologyType.Rough || itemSubOp.SubPanelType == SubPanelNCCode.TechnologyType.Always)
                        {
                            operationNCCode += itemSubOp.NCCode;
                        }
                    }
                }
            }
            foreach (var itemOp in separatedNCCode)
            {
                if (itemOp.OperationType != startBtn.myOperation.InternalID && itemOp.OperationType != endBtn.myOperation.InternalID)
                {
                    foreach (var itemSubOp in itemOp.PanelNCCodeList)
                    {
                        if (itemSubOp.SubPanelType == SubPanelNCCode.TechnologyType.Finish || itemSubOp.SubPanelType == SubPanelNCCode.TechnologyType.Always)
                        {
                            finishNCCode += itemSubOp.NCCode;
                        }
                    }
                }
            }
            NCcode = NCcode + StartOp;
            NCcode = NCcode + operationNCCode;
            NCcode = NCcode + finishNCCode;
            NCcode = NCcode + EndOp;
            return NCcode;

        }



        /// <summary>
        /// Returns the first End button in list order, or null when there is none.
        /// </summary>
        GenerateButtonData GetEndBtn()
        {
            foreach (GenerateButtonData item in OperationsList)
            {
                if (item.myOperation is EndOperation)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first Start button in list order, or null when there is none.
        /// </summary>
        GenerateButtonData GetStartBtn()
        {
            foreach (GenerateButtonData item in OperationsList)
            {
                if (item.myOperation is StartOperation)
                {
                    return item;
                }
            }

            return null;
        }
        /// <summary>
        /// Matches by custom name; with duplicate names the first one in list order wins, and null
        /// means no match.
        /// </summary>
        GenerateButtonData GetThisBtn(string opName)
        {
            foreach (GenerateButtonData item in OperationsList)
            {
                if (item.myOperation.CustomName == opName)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the tool list, the tool probe block and each enabled button's code from the
        /// expanded list that GetGenerationControlList returns, appending to NCcode and returning
        /// the same text. State travels forward through the loop: the Start operation supplies
        /// layer feeds, operation ids, pattern channel, tool call order, grind and mill flags and
        /// the current tool; a WaterJet operation supplies layer feed times, a FiveD operation its
        /// transformation list, and each generated operation the tool in use. Later buttons receive
        /// these through GenerateNCData, while buttons before the Start button get the initial
        /// empty values.
        /// </summary>
        string GenerateOperationsNCCode(ref string NCcode, ref List<OperationNCCode> separatedNCCode, ref bool roughFirst, lorleToProgressBarData iProgbar, ref bool allOPsValidated, ref bool allOPsCalculated, ref GenerateButtonData ActOpr)
        {
            SortedList<string, double> GlobalLayerFeeds = new SortedList<string, double>();
            List<CNCWord> OperationIds = null;
            CNCWord patternChannelIndex = null;
            List<string> AllToolsCallOrder = null;
            String TempStartID = "";



            String Tempact_tool = "";
            FiveDDataList trans5AxList = null;
            Boolean cuttingPositio = false;
            Boolean frezOp = false;
            SortedList<string, double> layerFeedsTime = null;

            ToolProbeNCCode TpProbe = null;
            bool grindOk = false;
            List<GenerateButtonData> GenContrList = GetGenerationControlList();
            // The progress bar is rescaled to the expanded list, so a group button counts once for
            // each operation it contains.
            iProgbar.SetStep(GenContrList.Count);
            SortedList<string, List<PatternPositions>> patternsList = GetPatternsList(GenContrList);
            List<string> allTools = new List<string>();

            TempStartID = ""; //itt lehet egy üres start ha csak feature finding op van

            //frst get every tool in prgram and those falign with their op index (execution order)
            String ActTools = GetToolList(GenContrList, ref allTools);

            NCcode = NCcode + ActTools;

            //lekérdezi hogy tool probe.....
            NCcode = NCcode + GetAllToolProbeNcCode(GenContrList, allTools, ref TpProbe);

            for (int i = 0; i < GenContrList.Count; i++)
            {
                ActOpr = GenContrList[i];

                //it validated?
                if (ActOpr.BackColor == ActOpr.RunColor)
                {
                    // A button still in the running colour counts as not calculated; the check
                    // runs for disabled buttons too, and in GenerateDifferentOpcode it blocks the
                    // whole program.
                    allOPsCalculated = false;
                }

                // Progress advances once per button, enabled or not.
                var val = iProgbar.CurrentValue + 1;
                iProgbar.SetCurrentValue(val);
                if (ActOpr.myOperation.OpEnabled)
                {
                    if (ActOpr.myOperation is EndOperation)
                    {
                        // The End operation's generation type becomes the custom post-process flag
                        // that selects GenerateCustomNCCodeList.
                        roughFirst = (ActOpr.myOperation as EndOperation).GetGgenerationType();
                    }
                    if (ActOpr.myOperation is StartOperation)
                    {
                        (ActOpr.myOperation as StartOperation).GetStartOpDatas(ref GlobalLayerFeeds, ref OperationIds, ref patternChannelIndex, ref AllToolsCallOrder, ActOpr, ref grindOk, ref Tempact_tool, ref frezOp);
                    }
                    if (ActOpr.myOperation is WaterJetOperation)
                    {
                        layerFeedsTime = (ActOpr.myOperation as WaterJetOperation).GetDXFLayerFeeds();
                    }
                    String LastTool = ActOpr.myOperation.GetLastTool();
                    String NextOpFirstTool = "";
                    // Looks ahead for the first tool of the next enabled, validated button, given
                    // this button's last tool, and passes it on through GenerateNCData.
                    GetNextOpFirstTool(i, ref NextOpFirstTool, LastTool, GenContrList);
                    var operationName = "";
                    // The name message line is written only when assisted manufacturing is off.
                    if (!MachinePostProc.myParams.AssistedManufacturing)
                    {
                        operationName = operationName + "#_MSG=( " + lorleToLang.Name + ": " + ActOpr.myOperation.CustomName + " )\r\n";
                    }

                    if (ActOpr.myOperation.OpValidated)
                    {
                        var operationNCCode = "";

                        List<SubPanelNCCode> panelNCCodeList = new List<SubPanelNCCode>();
                        var pgenData = new MachinePostProc.GenerateNCData(GlobalLayerFeeds, NextOpFirstTool, OperationIds, TempStartID, patternChannelIndex, ref panelNCCodeList, trans5AxList, TpProbe, patternsList, grindOk, Tempact_tool, layerFeedsTime, cuttingPositio, frezOp);
                        operationNCCode = ActOpr.myOperation.GenerateNCCode(pgenData);

                        // Only the list from the most recent FiveD operation is passed to the
                        // buttons after it.
                        if (ActOpr.myOperation is FiveDOperation)
                        {
                            trans5AxList = (ActOpr.myOperation as FiveDOperation).GetTrans5AxList();
                        }

                        // Every validated button adds an entry keyed by its InternalID for the
                        // reordering path, even when its code is later replaced by the error line.
                        separatedNCCode.Add(new OperationNCCode(panelNCCodeList, ActOpr.myOperation.InternalID, ActOpr.myOperation.CustomName));
                        if (ActOpr.myOperation.OpValidated)
                        {
                           
                            // When the Start operation supplied more than one tool call, the code
                            // of each ordinary operation is repeated once per call, each copy
                            // preceded by its call line. Example: two calls T1 and T2 give T1,
                            // code, T2, code. Start and End buttons are written once.
                            if (AllToolsCallOrder != null && AllToolsCallOrder.Count > 1 && !(ActOpr.myOperation is StartOperation) && !(ActOpr.myOperation is EndOperation))
                            {
                                for (int t = 0; t < AllToolsCallOrder.Count; t++)
                                {
                                    operationName = operationName + AllToolsCallOrder[t] + "\r\n";
                                    operationName = operationName + operationNCCode;
                                }
                            }
                            else
                            {
                                operationName = operationName + operationNCCode;
                            }
                        }
                        



                        // The tool left active by this operation becomes the start tool passed to
                        // the next generated one.
                        TempStartID = pgenData.actTool;
                    }

                    // An invalid button's text, its name line included, is replaced by a single
                    // error line, and the whole program is then rejected in
                    // GenerateDifferentOpcode.
                    if (!ActOpr.myOperation.OpValidated)
                    {
                        operationName = "#3006 = ( " + ActOpr.myOperation.CustomName + ": " + lorleToLang.Message_GenerateOpError + ")\r\n";
                        allOPsValidated = false;
                    }
                    NCcode = NCcode + operationName;


                    // Records the running length of the operation text up to the end of this
                    // button, counted from the start of the tool list; the position lookups in
                    // Programs_EventNewLineLevel and SetCurrentPos add the header length to it.
                    // Disabled buttons keep their earlier value.
                    ActOpr.NcLengthId = NCcode.Length;
                    ActOpr.SetOperationBackColor();

                }
            }

            return NCcode;
        }


        /// <summary>
        /// Collects the pattern positions of validated buttons, skipping the first and the last
        /// entry of the expanded list. Each key joins the operation's InternalID with its position,
        /// so two buttons of one type stay apart; example: an id P at position 3 gives the key P3.
        /// </summary>
        SortedList<string, List<PatternPositions>> GetPatternsList(List<GenerateButtonData> genContrList)
        {
            SortedList<string, List<PatternPositions>> patternsList = new SortedList<string, List<PatternPositions>>();
            for (int i = 1; i < genContrList.Count - 1; i++)
            {
                if (i < genContrList.Count - 1 && genContrList[i] != null)
                {
                    GenerateButtonData btnData = genContrList[i];
                    if (btnData.myOperation.OpValidated)
                    {
                        var patternPositionsList = btnData.myOperation.GetPatternPositions();
                        if (patternPositionsList != null && patternPositionsList.Count > 0)
                        {
                            patternsList.Add(btnData.myOperation.InternalID + i, patternPositionsList);
                        }
                    }
                }

            }
            return patternsList;
        }

        /// <summary>
        /// Merges the tools of every enabled, validated button except the first and last entry into
        /// one dictionary, keeping the first entry for each tool key, and writes them as a comment
        /// block with one line per tool. allToolsCallOrder is passed by reference to each
        /// GetAllTools call and is used afterwards for the tool probe block. Example: key T1 with
        /// type milling and value 3 gives a line with the translated type and R3; a type outside
        /// the five compensated kinds prints its value as a diameter with D.
        /// </summary>
        string GetToolList(List<GenerateButtonData> GenContrList, ref List<string> allToolsCallOrder)
        {
            Dictionary<string, Tuple<String, String>> OperationToolDictList = new Dictionary<string, Tuple<String, String>>();
           
            var allToolStore = "";
            Dictionary<string, Tuple<String, String>> allTools = new Dictionary<string, Tuple<String, String>>();

            ToolTypes toolType = new ToolTypes();
            for (int i = 1; i < GenContrList.Count - 1; i++)
            {
                if (i < GenContrList.Count - 1 && GenContrList[i] != null)
                {
                    GenerateButtonData btnData = GenContrList[i];
                    if (btnData.myOperation.OpEnabled && btnData.myOperation.OpValidated)
                    {
                        OperationToolDictList = btnData.myOperation.GetAllTools(ref allToolsCallOrder);
                        foreach (var IdData in OperationToolDictList)
                        {

                            if (!allTools.ContainsKey(IdData.Key.ToString()))
                            {
                                allTools.Add(IdData.Key, IdData.Value);
                            }
                        }
                    }
                }
            }

            allToolStore = "";
            allToolStore = allToolStore + "(" + lorleToLang.ToolList + ": )";
            foreach (var IdData in allTools)
            {
                allToolStore = allToolStore + "\r\n(" + IdData.Key.ToString() + " ";

                var cutterCompansation = false;
                if (IdData.Value.Item1.ToString() != "")
                {
                    // Names are compared case-insensitively with the tool solid enum names; these
                    // five kinds print their value as a nose radius.
                    if (IdData.Value.Item1.ToString().ToLower() == eToolSolidType.CornerRadiusMill.ToString().ToLower() ||
                        IdData.Value.Item1.ToString().ToLower() == eToolSolidType.DrillingMill.ToString().ToLower() ||
                        IdData.Value.Item1.ToString().ToLower() == eToolSolidType.DrillingOnly.ToString().ToLower() ||
                        IdData.Value.Item1.ToString().ToLower() == eToolSolidType.Grooving.ToString().ToLower() ||
                        IdData.Value.Item1.ToString().ToLower() == eToolSolidType.Milling.ToString().ToLower())
                    {
                        cutterCompansation = true;
                    }

                    var toolTypeString = IdData.Value.Item1.ToString().ToLower();
                    // GetToolType replaces the lowered type name with its display text through the
                    // ref argument.
                    toolType.GetToolType(ref toolTypeString);

                    allToolStore = allToolStore + lorleToLang.Type + ": " + toolTypeString + "; ";
                }
                if (IdData.Value.Item2.ToString() != "")
                {
                    if(cutterCompansation)
                    {
                        allToolStore = allToolStore + lorleToLang.Tool_NoseRadius + ": R" + IdData.Value.Item2.ToString() + " ";
                    }
                    else
                    {
                        allToolStore = allToolStore + lorleToLang.Stock_Diameter + ": D" + IdData.Value.Item2.ToString() + " ";
                    }
                }

                allToolStore = allToolStore + ")";

            }
            allToolStore = allToolStore + "\r\n";

            return allToolStore;
        }

        /// <summary>
        /// Reads the probe mode from the last enabled End button and either writes a probing
        /// sequence for all tools up front or prepares a probe object for use at each tool call. In
        /// the start mode each distinct tool, in first-seen order, gets a tool change line and its
        /// probe code, then an M0 line is added even when there were no tools; in the call mode no
        /// text is written and the returned ToolProbeNCCode carries TT, the maximum length and
        /// diameter and a set last flag.
        /// </summary>
        string GetAllToolProbeNcCode(List<GenerateButtonData> genContrList, List<string> toolList, ref ToolProbeNCCode toolProbeAtcall)
        {
            var ToolProbeFirstToolCallNear = "";
            string maxToolLength = "";
            string maxToolDiam = "";
            string toolProbetype = GetToolProbeType(genContrList, ref maxToolLength, ref maxToolDiam);

            if (toolProbetype == SubOpData.EndPanelInputCtrl.eAddresses.ToolProbeAtStart.ToString())
            {
                // Removes duplicates while keeping the first-seen order.
                List<string> check = new List<string>();
                foreach (var tool in toolList)
                {
                    if (check == null || !check.Contains(tool))
                    {
                        check.Add(tool);
                    }
                }

                for (int i = 0; i < check.Count; i++)
                {
                    var tValue = new ToolChange("", "", "");
                    var nextTool = check[i];
                    // The last tool uses itself as its next tool.
                    if (i + 1 < check.Count)
                    {
                        nextTool = check[i + 1];
                    }
                    // Keeps only digits and dots from the tool name; example: T12 becomes 12.
                    string joinedtool = System.Text.RegularExpressions.Regex.Replace(check[i], "[^0-9.]", "");
                    ToolProbeFirstToolCallNear += tValue.GetNCToolNumber(nextTool, check[i], joinedtool );
                    ToolProbeFirstToolCallNear = ToolProbeFirstToolCallNear + GetThisToolProbeNcCode(check[i], maxToolLength, maxToolDiam) + "\r\n";
                }

                // if semmi volt akkor is fogja M0 val a NC et stoppolni
                ToolProbeFirstToolCallNear += "M0" + "\r\n";
                // In both modes other than the call mode the per-call probe object is empty with
                // every flag off.
                toolProbeAtcall = new ToolProbeNCCode("", "", "", false, false, false);
            }
            else if (toolProbetype == SubOpData.EndPanelInputCtrl.eAddresses.ToolProbeAtCall.ToString())
            {
                toolProbeAtcall = new ToolProbeNCCode("TT", maxToolLength, maxToolDiam, false, false, true);
            }
            else
            {
                toolProbeAtcall = new ToolProbeNCCode("", "", "", false, false, false);
            }
            return ToolProbeFirstToolCallNear;
        }
        /// <summary>
        /// Builds the probe code for one tool with the inspection, alarm and probe flags all off.
        /// </summary>
        string GetThisToolProbeNcCode(string toolId, string maxToolLength, string maxToolDiam)
        {
            var inspect = false;
            var toolProbe = false;
            var alarm = false;

            ToolProbeNCCode TP = new ToolProbeNCCode(toolId, maxToolLength, maxToolDiam, inspect, alarm, toolProbe);

            return TP.GetToolProbeNCCode();
        }

        /// <summary>
        /// Returns the DXF file of the first WaterJet button; empty when there is none or reading
        /// it throws.
        /// </summary>
        public string GetDXFFileName()
        {
            var FullName = "";
            try
            {
                foreach (GenerateButtonData item in OperationsList)
                {
                    if (item.myOperation is WaterJetOperation)
                    {
                        FullName = (item.myOperation as WaterJetOperation).GetDXFFileName();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                FullName = "";
                var message = ex.Message;
            }
            return FullName;
        }


        /// <summary>
        /// Searches from the end, so the last enabled End button decides; when there is none the
        /// probe type is empty and the two ref values keep what the caller passed.
        /// </summary>
        public string GetToolProbeType(List<GenerateButtonData> genContrList, ref string maxToolLength, ref string maxToolDiam)
        {//csak akkor írja ki ha az utolsó operáció ENd
            var probeType = "";
            GenerateButtonData item = null;

            for (int i = genContrList.Count - 1; i >= 0; i--)
            {
                item = genContrList[i];
                if (item.myOperation.OpEnabled && item.myOperation is EndOperation)
                {
                    probeType = (item.myOperation as EndOperation).GetToolProbeType();
                    maxToolLength = (item.myOperation as EndOperation).GetMaxToolLength();
                    maxToolDiam = (item.myOperation as EndOperation).GetMaxToolDiam();
                    break;
                }
            }

            return probeType;
        }
        /// <summary>
        /// Returns the list used for generation: when any Group button exists, each Group is
        /// replaced by the buttons it selects and null entries are dropped; otherwise the list is
        /// copied as it is. A button that is both in the list and in a group appears twice;
        /// example: [Start, A, Group of A, End] gives [Start, A, A, End].
        /// </summary>
        public List<GenerateButtonData> GetGenerationControlList()
        {
            var groupOPExists = false;

            foreach (GenerateButtonData item in OperationsList)
            {
                if (item.myOperation is GroupOperation)
                {
                    groupOPExists = true;
                    break;
                }

            }

            List<GenerateButtonData> outBtnList = new List<GenerateButtonData>();

            if (groupOPExists)
            {
                for (int i = 0; i < OperationsList.Count; i++)
                {
                    if (OperationsList[i] != null)
                    {
                        if (OperationsList[i].myOperation is GroupOperation)
                        {
                            outBtnList.AddRange(GetThisGroupGenOperations(OperationsList[i]));
                        }
                        else
                        {
                            outBtnList.Add(OperationsList[i]);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < OperationsList.Count; i++)
                {
                    outBtnList.Add(OperationsList[i]);
                }
            }
            return outBtnList;
        }

        /// <summary>
        /// A disabled group contributes nothing. Each decoded list index is compared with IndexOf
        /// of the buttons, which picks the button at that position, and the order follows
        /// DecodeGroupIds, that is list order.
        /// </summary>
        List<GenerateButtonData> GetThisGroupGenOperations(GenerateButtonData generateButton)
        {
            var resultGenButtons = new List<GenerateButtonData>();
            if (generateButton.myOperation.OpEnabled)
            {
                List<string> selectedOps = (generateButton.myOperation as GroupOperation).GetSelectedOpsList();
                List<string> decopedSelectedOps = DecodeGroupIds(selectedOps);

                for (int j = 0; j < decopedSelectedOps.Count; j++)
                {
                    foreach (GenerateButtonData item in OperationsList)
                    {
                        if (item != null)
                        {
                            GenerateButtonData itemGenBTn = item;

                            if (OperationsList.IndexOf(itemGenBTn).ToString() == decopedSelectedOps[j])
                            {
                                resultGenButtons.Add(itemGenBTn);
                                break;
                            }
                        }

                    }
                }



            }

            return resultGenButtons;
        }

        /// <summary>
        /// Group ids are GOPID plus a 1-based rank among the ops that are not Start, Group,
        /// TouchProbe, End or FiveD. The result holds list indices as strings, in list order. The prefix is stripped
        /// in the caller's list itself. Example: [Start, Drill, Group, Mill, End] with ids 1 and 2
        /// gives "1" and "3".
        /// </summary>
        List<string> DecodeGroupIds(List<string> selectedOps)
        {
            var decopedSelectedOps = new List<string>();
            for (int i = 0; i < selectedOps.Count; i++)
            {
                selectedOps[i] = selectedOps[i].Replace(GroupPanelInput.GOPID, "");
            }

            // The rank counts the same buttons as BuildOpIds, so it equals that method's 0-based
            // group position plus one.
            var iCount = 0;
            for (int i = 0; i < OperationsList.Count; i++)
            {
                GenerateButtonData item = OperationsList[i];
                if (!(item.myOperation is StartOperation) && !(item.myOperation is GroupOperation) && !(item.myOperation is TouchProbeOperation) && !(item.myOperation is EndOperation) && !(item.myOperation is FiveDOperation))
                {
                    iCount++;
                    // A rank listed twice adds its list index twice.
                    foreach (var iterator in selectedOps)
                    {
                        if (iterator == iCount.ToString())
                        {
                            string chldIndex = OperationsList.IndexOf(item).ToString();
                            decopedSelectedOps.Add(chldIndex);
                        }
                    }
                }
            }

            return decopedSelectedOps;
        }

        /// <summary>
        /// Scans the buttons after controlId for the first enabled, validated one whose
        /// GetFirstTool returns a non-empty tool; nextOpFirstTool stays empty when none does, which
        /// is always the case for the last button.
        /// </summary>
        void GetNextOpFirstTool(int controlId, ref string nextOpFirstTool, string lastTool, List<GenerateButtonData> GenContrList)
        {
            for (int i = controlId + 1; i < GenContrList.Count; i++)
            {
                if(controlId < GenContrList.Count && GenContrList[i] != null)
                {
                    GenerateButtonData btnData = GenContrList[i];
                    if (btnData.myOperation.OpEnabled && btnData.myOperation.OpValidated)
                    {
                        nextOpFirstTool = btnData.myOperation.GetFirstTool(lastTool);
                        if (nextOpFirstTool != "")
                        {
                            break;
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Validates and recolours every enabled button without stopping at the first failure;
        /// disabled buttons never affect the result, and an empty list gives true.
        /// </summary>
        public bool ValidateOperations()
        {
            var result = true;
            for (int i = 0; i < OperationsList.Count; i++)
            {
                GenerateButtonData ActOpr = OperationsList[i];
                if (ActOpr.myOperation.OpEnabled)
                {
                    ActOpr.myOperation.ValidateInputPanelList();
                    ActOpr.SetOperationBackColor();
                    if (!ActOpr.myOperation.OpValidated)
                    {
                        result = false;
                    }
                }

            }

            return result;
        }



        /// <summary>
        /// Appends the window section: an opening marker with the post processor's WindowDataId,
        /// each button's GenerateWindowData lines in list order, a closing marker and the post
        /// processor's EndID. When LoadLastOperationParameters is on, each button's block is also
        /// written to SavedOperationTemplates as its InternalID plus .dat, the file that
        /// LoadLastOperationParameters reads, and a later button with the same InternalID
        /// overwrites an earlier one's file.
        /// </summary>
        public void GenerateWindowCode(ref string NCcode)
        {
            var lastOpPath = OperationBoxData.lorleToDir + "\\SavedOperationTemplates\\";


            if (MachinePostProc.myParams.LoadLastOperationParameters && !Directory.Exists(lastOpPath))
            {
                Directory.CreateDirectory(lastOpPath);
            }

            NCcode = NCcode + "(<" + PostProc.WindowDataId + ">)" + "\r\n";
            NCcode = NCcode + "( " + "\r\n";
            foreach (GenerateButtonData opData in OperationsList)
            {
                var operationName = "";
                // IndexOf gives the first position of this button in the list.
                var opIndex = OperationsList.IndexOf(opData);
                List<string> generatedData = opData.myOperation.GenerateWindowData(opIndex);
                for (int i = 0; i < generatedData.Count; i++)
                {
                    operationName = operationName + generatedData[i] + "\r\n";
                }
                NCcode = NCcode + operationName;

                ///workaround, to the last op problem, we save this operation during the normal save (the problem is that the data are generetad this time)
                if (MachinePostProc.myParams.LoadLastOperationParameters)
                {
                    var fileHandler = new FileHandler();
                    fileHandler.CallWantToSaveEventValue += CallWantToSaveEventFire;
                    fileHandler.ShowMessageBoxEventValue += ShowMessageBoxEventFire;

                    var lastOpFile = lastOpPath + opData.myOperation.InternalID + ".dat";

                    fileHandler.WriteNCCodeToFile(lastOpFile, String.Join("\r\n", new string[] { operationName }));

                    fileHandler.CallWantToSaveEventValue -= CallWantToSaveEventFire;
                    fileHandler.ShowMessageBoxEventValue -= ShowMessageBoxEventFire;

                }

            }

            NCcode = NCcode + "(/<" + PostProc.WindowDataId + ">)";
            NCcode = NCcode + "\r\n)" + "\r\n";

            NCcode = NCcode + PostProc.EndID + "\r\n";
        }

        /// <summary>
        /// Only group members are renamed; each Group and TouchProbe button is told the member's
        /// group position from BuildOpIds together with the new name.
        /// </summary>
        public void RenameAtGroups(string newName, GenerateButtonData iButton)
        {
            if (!FilteredBTNAtGroup(iButton, true))
            {
                foreach (GenerateButtonData item in OperationsList)
                {
                    if (item.myOperation is GroupOperation)
                    {
                        var curOpId = -1;
                        var newOpPars = BuildOpIds(iButton, ref curOpId);
                        if (curOpId > -1)
                        {
                            (item.myOperation as GroupOperation).RenameThisOpInList(curOpId, newName);
                        }
                    }
                    else if (item.myOperation is TouchProbeOperation)
                    {
                        var curOpId = -1;
                        var newOpPars = BuildOpIds(iButton, ref curOpId);
                        if (curOpId > -1)
                        {
                            (item.myOperation as TouchProbeOperation).RenameThisOpInList(curOpId, newName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs to be called before the object is dropped, since the handler added in the
        /// constructor otherwise stays on the static event.
        /// </summary>
        public void DisPosed()
        {
            AlnoTo.Channel.Programs.EventNewLineLevel -= Programs_EventNewLineLevel;
        }

        /// <summary>
        /// Stores the name and pushes it to every operation already in the list; operations added
        /// later get it in AddNewItem.
        /// </summary>
        public void SetEditedFile(string fileName)
        {
            editedFile = fileName;

            UpdateFileNameInOperations(EditedFile);
        }

        void UpdateFileNameInOperations(string editedFile)
        {
            foreach (GenerateButtonData item in OperationsList)
            {
                if (item != null)
                {
                    item.myOperation.SetEditedFileName(editedFile);
                }
            }
        }

        /// <summary>
        /// Moves the selection one place up whichever button is deleted, tells every other Group
        /// and TouchProbe button to drop the member's group position while the button is still in
        /// the list, unhooks its events, raises the removal event with its current index, then
        /// removes and disposes it. Example: with 4 selected, deleting 2 leaves index 3, which
        /// after the removal holds the button that was selected; with 0 selected the index becomes
        /// -1. Any exception is reported as a delete error.
        /// </summary>
        public void DeleteOperation(GenerateButtonData iBnt)
        {
            BNoSaved = true;
            try
            {
                if (SelectTedBtnIndex != -1)
                {
                    SelectBtn(SelectTedBtnIndex - 1, true);
                }




                foreach (GenerateButtonData item in OperationsList)
                {
                    if (item.myOperation is GroupOperation && iBnt != item)
                    {
                        var curOpId = -1;
                        // The position is computed before removal, so it matches the ids the group
                        // currently holds.
                        var newOpPars = BuildOpIds(iBnt, ref curOpId);
                        if (curOpId > -1)
                        {
                            (item.myOperation as GroupOperation).DeleteThisOpFromList(newOpPars, curOpId);
                        }
                    }
                    else if (item.myOperation is TouchProbeOperation && iBnt != item)
                    {
                        var curOpId = -1;
                        var newOpPars = BuildOpIds(iBnt, ref curOpId);
                        if (curOpId > -1)
                        {
                            (item.myOperation as TouchProbeOperation).DeleteThisOpFromList(newOpPars, curOpId);
                        }
                    }
                    else if (item.myOperation is StartOperation && iBnt == item)
                    {
                        (item.myOperation as StartOperation).FeatureFinderValue -= StartOp_FeatureFinderValue;
                    }
                }

                iBnt.myOperation.CallWantToSaveEventValue -= CallWantToSaveEventFire;
                iBnt.myOperation.CallWantToSaveEventBtnsValue -= CallWantToSaveEventBtnsFire;
                iBnt.myOperation.ShowMessageBoxEventValue -= ShowMessageBoxEventFire;
                // The index is read before Remove, so listeners get the position the button had.
                OperationAddedRemoveEventFire(this, new EventArgs(), false, iBnt, OperationsList.IndexOf(iBnt));


                iBnt.CustomNameChangedValue -= GenBtnData_CustomNameChanged;
                iBnt.BtnCtrlClickedValue -= BtnData_BtnCtrlClickedValue;
                OperationsList.Remove(iBnt);

                iBnt.myDispose();

                iBnt.myOperation.Dispose();
            }
            catch (Exception)
            {

                myMessage.SetMessage(Name, lorleToLang.Message_DeleteError, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), Name, lorleToLang.Message_DeleteError);
            }
        }


        /// <summary>
        /// Unhooks the feature-input and button events of every button, disposes the Start
        /// operations, then raises the removal event from the last index down to 0 and disposes
        /// each operation and button. The list is emptied only after that loop, and the selection
        /// is reset to -1, which calls neither selection handler. Errors are reported through the
        /// channel message event rather than a message box.
        /// </summary>
        public void ClearOperationList()
        {
            try
            {



                //deatach events and remove
                if (OperationsList.Count > 0)
                {
                    foreach (GenerateButtonData item in OperationsList)
                    {
                        if (item != null)
                        {
                            item.myOperation.RemoveFeatureInputCTRLEvents();
                            item.CustomNameChangedValue -= GenBtnData_CustomNameChanged;
                            item.BtnCtrlClickedValue -= BtnData_BtnCtrlClickedValue;
                        }
                    }
                    foreach (GenerateButtonData item in OperationsList)
                    {
                        if (item != null)
                        {
                            OperationBase op = item.myOperation;
                            if (op is SELRADOR.Operations.StartOperation)
                                (op as StartOperation).Dispose();
                        }
                    }
                }

                for (int i = OperationsList.Count - 1; i >= 0; i--)
                {

                    // The button at index i is still present here, because nothing is removed
                    // inside this loop.
                    OperationAddedRemoveEventFire(this, new EventArgs(), false, OperationsList[i], i);
                    OperationsList[i].myOperation.Dispose();
                    OperationsList[i].myDispose();
                    
                }

                OperationsList.Clear();
                SelectTedBtnIndex = -1;
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, lorleToLang.Message_DeleteError + "\r\n" + ex.Message);
            }
        }

  

        /// <summary>
        /// Reacts only to channel 0, when the channel's main program is the edited file, at level 0
        /// with mode 1. A character number of 0 clears the running colour on all buttons but the
        /// last; any other number gives the running colour to the button whose code contains that
        /// position.
        /// </summary>
        void Programs_EventNewLineLevel(int chIndex, int chModes, int levNumber, int charnumber, int bracketLevel, int iterNr)
        {
            try
            {
                if (chIndex == OperationListData.myChannelIndex)
                {
                    var mainProgName = AlnoTo.Channel.Programs.ChProgLevelMdiAut[chIndex, 1].PrgList[chIndex].ProgramName;

                    //ha letezik a foprogram benne login
                    if (EditedFile == mainProgName)
                    { //ha agu hivja meg akkor igen
                        if (levNumber == 0 && chModes == 1)
                        {
                            int selectedIndex = -1;

                            //ha opból mondjuk ujjért pikkel, akkor mindig kettőeszer jönnek ezek.... ?
                            //jó a design de ki kell szűrni ezt a helyzetet
                            if (charnumber == 0)
                            {

                                // The last button is left out of this loop.
                                for (int i = 0; i < OperationsList.Count - 1; i++)
                                {
                                    //FŐP doesnt have label
                                    if (OperationsList[i] != null)
                                    {
                                        OperationsList[i].SetOperationBackColorAsRunning(false);
                                    }

                                }
                            }
                            else
                            {
                                // Finds the first enabled button whose end, NcLengthId plus the
                                // header length, is at or beyond the character number. Each pass
                                // that finds no match sets the candidate to the last index, so a
                                // position past every button shows the last one; a button without
                                // a recorded length stops the scan, which shows nothing only when
                                // it is the first button. Example: a header of 60 and ends of 100
                                // and 250 map position 150 to the first button and 200 to the
                                // second.
                                for (int i = 0; i < OperationsList.Count - 1; i++)
                                {
                                    if (OperationsList[i] != null)
                                    {
                                        GenerateButtonData curOp = OperationsList[i];
                                        if (curOp.NcLengthId < 1)
                                        {
                                            break;
                                        }
                                        // The header is rebuilt on each pass to measure it, and
                                        // its length includes the current time stamp.
                                        int headerLength = GenerateHeader(false).Length;

                                        if (curOp.OpEnabled && charnumber <= curOp.NcLengthId + headerLength)
                                        {

                                            selectedIndex = i;
                                            break;
                                        }
                                    }
                                    selectedIndex = OperationsList.Count - 1;
                                }
                                if (selectedIndex > -1)
                                {
                                    GenerateButtonData act_btn = OperationsList[selectedIndex];
                                    ShowRunningOperation(act_btn);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // Any exception is logged with memory details and the stack trace instead of being
                // rethrown.
                String memory = Config.GetMemoryException(x);
                memory += " - " + x.StackTrace;
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "FText EventNewLineLevel: " + memory);
            }

        }

        /// <summary>
        /// Maps a caret position in the edited main program to a button with the same end-position
        /// rule as the line-level handler and selects it; negative positions are ignored, and there
        /// is no stop at buttons without a recorded length.
        /// </summary>
        public void SetCurrentPos(int caretPos)
        {
            try
            {
                var chIndex = myChannelIndex;
                var mainProgName = AlnoTo.Channel.Programs.ChProgLevelMdiAut[chIndex, 1].PrgList[chIndex].ProgramName;

                //ha letezik a foprogram benne login
                if (EditedFile == mainProgName)
                { //ha agu hivja meg akkor igen
                    if (caretPos > -1)
                    {
                        int selectedIndex = -1;


                        //ha opból mondjuk ujjért pikkel, akkor mindig kettőeszer jönnek ezek.... ?
                        //jó a design de ki kell szűrni ezt a helyzetet

                        for (int i = 0; i < OperationsList.Count - 1; i++)
                        {
                            if (OperationsList[i] != null)
                            {
                                GenerateButtonData curOp = OperationsList[i];
                                int headerLength = GenerateHeader(false).Length;


                                if (curOp.OpEnabled && caretPos <= curOp.NcLengthId + headerLength)
                                {
                                    selectedIndex = i;
                                    break;
                                }
                            }
                            selectedIndex = OperationsList.Count - 1;
                        }
                        if (selectedIndex > -1)
                        {
                            var btnData = OperationsList[selectedIndex];
                            SelectBtn(selectedIndex, true);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                string memory = Config.GetMemoryException(x);
                memory += " - " + x.StackTrace;
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "SetCurrentOperationError: " + memory);
            }






        }

        /// <summary>
        /// Returns the start id line unless nonCodeOnly is set, then a fixed product comment and a
        /// comment with the current time. Its length is added to NcLengthId in the position
        /// lookups.
        /// </summary>
        string GenerateHeader(Boolean nonCodeOnly)
        {
            string NCcode = "";

            if (!nonCodeOnly)
            {
                NCcode = NCcode + PostProc.StartID + "\r\n";
            }

            NCcode = NCcode + SELRADOR.MachinePostProc.myG.CommentThis("lorleTo Smart Dialog: v 3.3.6") + "\r\n";

            NCcode = NCcode + "( " + DateTime.Now + " )" + "\r\n";

            return NCcode;
        }

        /// <summary>
        /// Gives the running colour to the passed button, matched by reference, and clears it on
        /// all others.
        /// </summary>
        void ShowRunningOperation(GenerateButtonData runOp)
        {
            foreach (GenerateButtonData item in OperationsList)
            {
                if (item != null)
                {
                    GenerateButtonData cItem = item;
                    if (runOp == cItem)
                    {
                        cItem.SetOperationBackColorAsRunning(true);

                    }
                    else
                    {
                        cItem.SetOperationBackColorAsRunning(false);
                    }
                }
            }
        }
        /// <summary>
        /// In water jet mode the program starts with one WaterJet button, otherwise with Start and
        /// End. Each AddNewItem inserts after the selection and selects the new button, so Start
        /// goes to 0 and End to 1; End does not trigger the step-back in AddNewItem because the
        /// last button is then Start. The program counts as saved afterwards.
        /// </summary>
        public void AddStartItems()
        {
            if (MachinePostProc.myParams.WaterJetMode)
            {
                var type = typeof(WaterJetOperation);
                AddNewItem(type, -1, "", null, true, "", "");
            }
            else
            {

                var typeS = typeof(StartOperation);
                AddNewItem(typeS, -1, "", null, true, "", "");



                var typeE = typeof(EndOperation);
                AddNewItem(typeE, -1, "", null, true, "", "");
            }
            RefreshDrawingPoint();
            BNoSaved = false;
        }

        void RefreshDrawingPoint()
        {
          
        }

        /// <summary>
        /// Inserts and selects the new button, so callers can read it back through
        /// SelectTedBtnIndex.
        /// </summary>
        void SetChildIndex(GenerateButtonData btnData, int iIndex)
        {
            OperationsList.Insert(iIndex, btnData);

            SelectTedBtnIndex = iIndex;
        }
        /// <summary>
        /// Adds one Drilling button per hole diameter, in ascending key order of the sorted list;
        /// each new button becomes selected, so the next one goes right after it and the buttons
        /// come out in diameter order. Each gets its pattern input from the value stored for its
        /// diameter, fixed R and Z drilling values, and a tool chosen from the tool table by the
        /// diameter.
        /// </summary>
        void StartOp_FeatureFinderValue(object sender, EventArgs e, SortedList<double, string> holeDiams)
        {

            foreach (double iterator in holeDiams.Keys)
            {
                AddNewItem(typeof(DrillingOperation), -1, iterator.ToString(), new List<string>(), true, "", EditedFile);
                // AddNewItem leaves the new op selected; it is then named by the diameter.
                var newOp = OperationsList[SelectTedBtnIndex];
                newOp.CustomName = iterator.ToString();
                if (newOp.CustomName == iterator.ToString())
                {
                    if (newOp.myOperation is DrillingOperation)
                    {
                        DrillingOperation DrillingOp = newOp.myOperation as DrillingOperation;
                        var buildOpId = OperationsList.IndexOf(newOp);
                        DrillingOp.GenerateWindowData(buildOpId);
                        //panelPattern
                        DrillingOp.SetWindowValuesThisPanel(typeof(PatternPanelInput), new List<string> { holeDiams[iterator] }, EditedFile, false);


                        
                        var param = new List<string>();
                        NCCodeRader xyzRevised = new NCCodeRader();
                        param.Add(xyzRevised.CreateParam("R","2"));
                        param.Add(xyzRevised.CreateParam("Z", "-25"));
                        DrillingOp.SetWindowValuesThisPanel(typeof(SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput), param , EditedFile, false);

                        //get the required tool
                        DrillingOp.SelectToolFromToolTable(iterator);
                    }
                }
            }



        }

        /// <summary>
        /// Reads the control type of channel 0 from the global parameters.
        /// </summary>
        public static AlnoTo.Parameters.Params.FormTypeEnum GetControlType()
        {
            return AlnoTo.Parameters.Params.Channel[myChannelIndex].Type;
        }

        public bool GetIs5Ax()
        {
            return PostProc.GetIs5Ax();
        }

        /// <summary>
        /// Creates an operation of newType, which must derive from OperationBase and have a
        /// constructor taking OperationsCtor, wires it to this list, inserts its button right after
        /// the selection and selects it. Returns the collected load messages, empty when there were
        /// none.
        /// </summary>
        public string AddNewItem(Type newType, int importedId, string importedCustomName, List<string> importedOperationText, bool opEnabled, string opId, string iFileName)
        {
            BNoSaved = true;
            var errString = "";
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            GenerateButtonData selected = null;
            int selectedIndex = -1;

            // When the selection is the last button and that button is End, the selection steps
            // back one place so the new button goes in before End. Example: [Start, End] with End
            // selected inserts at 1. With no selection the button goes to index 0.
            GetSelectedBtn(ref selected, ref selectedIndex);
            //van és endnél nagyobb a selected mint az end -(vége)
            
            if(OperationsList.Count > 0 && OperationsList.IndexOf(selected) == OperationsList.Count - 1 && OperationsList.Last().myOperation is EndOperation)
            {
                SelectTedBtnIndex--;
                GetSelectedBtn(ref selected, ref selectedIndex);
            }

            // Runs only for new buttons; a saved template replaces the name and the input text
            // used below.
            LoadLastOperationParameters(ref importedCustomName, ref importedOperationText, opId, importedId);


            //define start point
            GenerateButtonData btnData = null;


            // Both values come from the imported text: a cutting direction stored there, and
            // whether to ask for one, which happens only when there is no imported text.
            var cuttingDirection = GetImportedCutDir(importedOperationText);
            var askDirection = GetAskDirection(importedOperationText);
            OperationsCtor package = new OperationsCtor(PostProc.GetMachineData(), askDirection, cuttingDirection);

            OperationBase opr = (OperationBase)Activator.CreateInstance(newType, package);
            
            // The shared DXF control, feature list, graph list and origin words go to the
            // operation before AddData runs.
            opr.SetDXFctrl(ref myDxfCtrl, ref FeatureList, ref FullGraphList, ref OrigoPoint);
            opr.CallWantToSaveEventValue += CallWantToSaveEventFire;
            opr.CallWantToSaveEventBtnsValue += CallWantToSaveEventBtnsFire;
            opr.ShowMessageBoxEventValue += ShowMessageBoxEventFire;
            opr.SetEditedFileName(editedFile);
            opr.AddData();

            btnData = new GenerateButtonData(opr);
            // WOrkaround
            // first we have to handle the important events..
            
          
            btnData.BtnCtrlClickedValue += BtnData_BtnCtrlClickedValue;

            btnData.CustomNameChangedValue += GenBtnData_CustomNameChanged;

            

            // Compared by the type's simple name.
            if (newType.Name == "StartOperation")
            {
                (btnData.myOperation as StartOperation).FeatureFinderValue += StartOp_FeatureFinderValue;
            }
            
            if (btnData.myOperation is YourOperation)
            {
                (btnData.myOperation as YourOperation).SetYourOpAddress(opId, PostProc.GetMachineData());
            }

            // A non-empty imported name means the imported text is applied. The name itself is
            // kept only for imported buttons (importedId not -1) when default names are off;
            // otherwise the operation's default name is used.
            if (importedCustomName != "")
            {
                if (MachinePostProc.myParams.DefaultOperationNames)
                {
                    btnData.CustomName = btnData.myOperation.DefaultUserName;
                }
                else if (importedId == -1)
                {
                    btnData.CustomName = btnData.myOperation.DefaultUserName;
                }
                else
                {
                    btnData.CustomName = importedCustomName;
                }
                // A non-empty message from applying the inputs recolours the button and is added
                // to the returned text.
                var opMessageText = btnData.myOperation.SetWindowValues(importedOperationText, iFileName);
                if (opMessageText != "")
                {
                    btnData.SetOperationBackColor();
                    errString += opMessageText;
                }

                //Import EndOP

                ConvertStartToEnd(btnData, importedOperationText);
            }
            else
            {
                btnData.CustomName = btnData.myOperation.DefaultUserName;
            }

            // Start and End buttons keep their own enabled state; opEnabled applies to all others.
            if (!(btnData.myOperation is StartOperation) && !(btnData.myOperation is EndOperation))
            {
                btnData.OpEnabled = opEnabled;
            }

         

            SetChildIndex(btnData, selectedIndex + 1);

            //if we are using a dxf file we need a wait cycle here
            if (btnData.myOperation is StartOperation && (btnData.myOperation as StartOperation).DXFExist() && !(btnData.myOperation as StartOperation).DXFReady())
            {
                //50 millisec a time
               
                var wait = 50;
                // Polls every 50 ms for up to 5 s while keeping the UI responsive; example: ready
                // at the third check leaves the timer at 150, and only the load errors are added.
                // If the loop runs out, the timer ends at 5000 and a time-out message precedes the
                // load errors.
                int timer;
                //for 5 sec...
                for (timer = wait; timer < 5000; timer += wait)
                {
                    if ((btnData.myOperation as StartOperation).DXFReady())
                    {
                        errString += (btnData.myOperation as StartOperation).DXFLoadErrors();
                        break;
                    }
                    System.Threading.Thread.Sleep(wait);
                    //ha nem haget a felhasználó nem tud mit csinálni menüsort
                    Application.DoEvents();
                }
                //utánna is ki kell irni hogy ez mind
                if (timer >= 5000)
                {
                    errString += lorleToLang.DXF_OpenTimeUp + "\r\n" + lorleToLang.Message_Contact + "\r\n";
                    errString += (btnData.myOperation as StartOperation).DXFLoadErrors();
                }
            }

            //workaround-> we need only one clonegrid for all operation
            btnData.myOperation.cloneSelectEventVal += MyOperation_cloneSelectEventVal;
            // Runs after the insertion, so the new button's group position is already valid.
            AddOpToGroupOperations(btnData);
            stopWatch.Stop();
            TimeSpan ts = stopWatch.Elapsed;

            // The index passed is the position the button was inserted after, not its own.
            OperationAddedRemoveEventFire(this, new EventArgs(), true, btnData, selectedIndex);

            RefreshDrawingPoint();

            return errString;
        }

        /// <summary>
        /// Keeps group member names in step when a button is renamed.
        /// </summary>
        private void GenBtnData_CustomNameChanged(object sender, EventArgs e, string customName)
        {
            if(sender is GenerateButtonData)
            {
                GenerateButtonData gbd = sender as GenerateButtonData;
                RenameAtGroups(customName, gbd);
            }
            
        }
        /// <summary>
        /// Selects the clicked button by its list position.
        /// </summary>
        void BtnData_BtnCtrlClickedValue(object sender, EventArgs e)
        {
            if (sender is GenerateButtonData)
            {
                GenerateButtonData gbd = sender as GenerateButtonData;
                int origopBtnIndex = OperationsList.IndexOf(gbd);
                SelectTedBtnIndex = origopBtnIndex;
            }
        }

        #region Events

        /// <summary>
        /// AddOrRemove is true for an added button and false for a removed one.
        /// </summary>
        public delegate void OperationAddedRemove(object sender, EventArgs e, bool AddOrRemove, GenerateButtonData btnData, int btnId);
        public event OperationAddedRemove OpAddRemoveValue;
        void OperationAddedRemoveEventFire(object sender, EventArgs e, bool AddOrRemove, GenerateButtonData btnData, int btnIndex)
        {
            if (OpAddRemoveValue != null)
            {
                OpAddRemoveValue(sender, e, AddOrRemove, btnData, btnIndex);
            }
        }
        #endregion

        /// <summary>
        /// Asks for a cutting direction only when there is no imported text.
        /// </summary>
        bool GetAskDirection(List<string> importedOperationText)
        {
            var askDir = false;
            if (importedOperationText == null || importedOperationText.Count == 0)
            {
                askDir = true;
            }
            return askDir;

        }
        /// <summary>
        /// Scans every imported line that contains the cutting direction id, splits it into address
        /// and value pairs and takes the value only when it equals an enum name exactly, so
        /// Enum.Parse never gets an unknown name. A later matching line overrides an earlier one;
        /// with no match the result is Default.
        /// </summary>
        OperationBase.ECuttingDirection GetImportedCutDir(List<string> importedOperationText)
        {
            var CuttingDirection = OperationBase.ECuttingDirection.Default;

            var cutdirId = OperationBase.CutDirectionID;

            if (importedOperationText != null)
            {
                for (int i = 0; i < importedOperationText.Count; i++)
                {
                    if (importedOperationText[i].Contains(cutdirId))
                    {
                        var opCodeRdr = new NCCodeRader();
                        SortedList<string, string> pars = new SortedList<string, string>();

                        pars = opCodeRdr.SplitLine(opCodeRdr.RemoveBrackets(importedOperationText[i]));
                        if (pars.ContainsKey(cutdirId))
                        {
                            var ptenumDirsString = Enum.GetNames(typeof(OperationBase.ECuttingDirection));
                            foreach (var item in ptenumDirsString)
                            {
                                if (item == pars[cutdirId])
                                {
                                    CuttingDirection = (OperationBase.ECuttingDirection)Enum.Parse(typeof(OperationBase.ECuttingDirection), item);
                                }
                            }
                        }
                    }
                }
            }

            return CuttingDirection;
        }

        #region CLONE

        /// <summary>
        /// Relays the clone selection of any operation, since AddNewItem routes each operation's
        /// event to MyOperation_cloneSelectEventVal.
        /// </summary>
        public event Clone.CloneSelectEvent cloneSelectEventVal;
        void CloneSelectEventFire(object sender, EventArgs e)
        {
            if (cloneSelectEventVal != null)
            {
                cloneSelectEventVal(sender, e);
            }
        }

        void MyOperation_cloneSelectEventVal(object sender, EventArgs e)
        {
            CloneSelectEventFire(sender, e);
        }

        #endregion


        /// <summary>
        /// Leaves both ref values as passed when nothing is selected or the list is empty.
        /// </summary>
        public void CheckSelectBtn(ref GenerateButtonData selected, ref int selectedIndex)
        {

            if (SelectTedBtnIndex > -1 && OperationsList.Count > 0)
            {
                selected = OperationsList[SelectTedBtnIndex];
                selectedIndex = SelectTedBtnIndex;
            }
        }

        /// <summary>
        /// Returns the first Start button and reports once for each further one.
        /// </summary>
        GenerateButtonData GetStartOperation()
        {
            GenerateButtonData startOP = null;
            foreach (GenerateButtonData item in OperationsList)
            {
                if (item.myOperation is StartOperation)
                {
                    if (startOP == null)
                    {
                        startOP = item;
                    }
                    else
                    {
                        var message = "2 StartOperation in the list!";
                        myMessage.SetMessage(Name, message, 600);
                        ShowMessageBoxEventFire(this, new EventArgs(), Name, message);
                    }
                }
            }

            return startOP;
        }

        void GetSelectedBtn(ref GenerateButtonData selected, ref int selectedIndex)
        {
            CheckSelectBtn(ref  selected, ref selectedIndex);
        }


        /// <summary>
        /// Requires an End button. The saved start lines are handed to it by reference and the
        /// resulting list is stored back.
        /// </summary>
        public void StartOldDataToEnd(string ifileName)
        {
            if (StartDataToEnd != null)
            {
                List<string> newStartDataToEnd = StartDataToEnd;
                (GetEndBtn().myOperation as EndOperation).SetWindowValuesFromStart(ref newStartDataToEnd, ifileName);
                SetStartDataToEnd(newStartDataToEnd);
            }
        }

        /// <summary>
        /// For an imported Start button, collects the lines after the first one containing the
        /// StartSettings panel's SubOperationId, up to but not including the line equal to its end
        /// line. Example: [a, id line, x, y, end, z] gives [x, y]; an end line before the id line
        /// gives an empty list. The last StartSettings panel found is used, and StartDataToEnd is
        /// replaced whenever such a panel exists.
        /// </summary>
        void ConvertStartToEnd(GenerateButtonData startBtn, List<string> importedOperationText)
        {
            if ((startBtn.myOperation is StartOperation) && importedOperationText != null)
            {
                StartOperation StartOp = startBtn.myOperation as StartOperation;

                SubOpDataBase pg = null;
                for (int i = 0; i < StartOp.InputPanelList.Count; i++)
                {
                    if (StartOp.InputPanelList[i] is SubOpData.StartPanelInputListItem.StartSettings)
                    {
                        pg = StartOp.InputPanelList[i];
                    }
                }

                if (pg != null)
                {
                    string startId = pg.SubOperationId;
                    string endLine = pg.GetSubOpEndLine();
                    SetStartDataToEnd(new List<string>());
                    var find = false;
                    foreach (var item in importedOperationText)
                    {
                        if (item.Contains(startId) && !find)
                        {
                            find = true;
                        }
                        else
                        {
                            if (endLine == item)
                            {
                                break;
                            }
                            else if (find)
                            {
                                string codeLine = item;
                                AddStartDataToEnd(codeLine);
                            }
                        }
                    }
                }
            }
        }

        #region BaseOP

        /// <summary>
        /// A new Group or TouchProbe button receives the full member list and its own position,
        /// which stays -1 since such buttons are not members; a new member button makes every Group
        /// and TouchProbe button update its list with the new member's position; Start, End and
        /// FiveD buttons change nothing.
        /// </summary>
        void AddOpToGroupOperations(GenerateButtonData newBtn)
        {
            var curOpId = -1;
            var newOpPars = BuildOpIds(newBtn, ref curOpId);

            if (newBtn.myOperation is GroupOperation)
            {
                (newBtn.myOperation as GroupOperation).AddOperationIds(newOpPars, curOpId);
            }
            else if (newBtn.myOperation is TouchProbeOperation)
            {
                (newBtn.myOperation as TouchProbeOperation).AddOperationIds(newOpPars, curOpId);
            }
            else if (!FilteredBTNAtGroup(newBtn, false))
            {
                foreach (GenerateButtonData item in OperationsList)
                {
                    if (item.myOperation is GroupOperation)
                    {
                        (item.myOperation as GroupOperation).UpdateOperationIds(newOpPars, curOpId);
                    }
                    else if (item.myOperation is TouchProbeOperation)
                    {
                        (item.myOperation as TouchProbeOperation).UpdateOperationIds(newOpPars, curOpId);
                    }
                }
            }
        }
        /// <summary>
        /// Lists the group members, meaning every button that is not Start, Group, TouchProbe, End
        /// or FiveD, as words of InternalID and custom name in list order, and sets newBtnId to
        /// newBtn's 0-based position among them. For a non-member newBtnId keeps the passed value.
        /// Example: [Start, Drill, Group, Mill, End] gives two words, with Mill at 1.
        /// </summary>
        public List<CNCWord> BuildOpIds(GenerateButtonData newBtn, ref int newBtnId)
        {
            List<CNCWord> operationIDList = new List<CNCWord>();
            foreach (GenerateButtonData item in OperationsList)
            {
                if (!(item.myOperation is StartOperation) && !(item.myOperation is GroupOperation) &&
                     !(item.myOperation is TouchProbeOperation) && !(item.myOperation is EndOperation) && !(item.myOperation is FiveDOperation))
                {
                    if (newBtn == item)
                    {
                        newBtnId = operationIDList.Count;
                    }
                    operationIDList.Add(new CNCWord() { Address = item.myOperation.InternalID, Value = item.CustomName });
                }
            }

            return operationIDList;
        }

        /// <summary>
        /// Start, End and FiveD buttons are always outside groups; Group and TouchProbe buttons are
        /// excluded only when iFilterToGroup is true.
        /// </summary>
        bool FilteredBTNAtGroup(GenerateButtonData newBtn, bool iFilterToGroup)
        {
            if (newBtn.myOperation is StartOperation ||
                newBtn.myOperation is EndOperation ||
                newBtn.myOperation is FiveDOperation ||
                ((newBtn.myOperation is GroupOperation) && iFilterToGroup) ||
                ((newBtn.myOperation is TouchProbeOperation) && iFilterToGroup))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Imports the inputs of all Group buttons before those of all TouchProbe buttons; only the
        /// Group import receives the file name.
        /// </summary>
        public void SetWindowInputsInGroupOperations(string iFileName)
        {
            foreach (GenerateButtonData item in OperationsList)
            {
                if (item.myOperation is GroupOperation)
                {
                    SetWindowInputsInThisGroupOperations(item.myOperation as GroupOperation, iFileName);
                }
            }

            foreach (GenerateButtonData item in OperationsList)
            {
                if (item.myOperation is TouchProbeOperation)
                {
                    SetWindowInputsInThisGroupOperations(item.myOperation as TouchProbeOperation);
                }
            }
        }

        public void SetWindowInputsInThisGroupOperations(GroupOperation groupOp, string iFileName)
        {
            groupOp.ImportWindowinputs(iFileName);
        }

        public void SetWindowInputsInThisGroupOperations(TouchProbeOperation touchOp)
        {
            touchOp.ImportWindowinputs();
        }

        /// <summary>
        /// Passes the two group positions, and no member list, to every Group and TouchProbe
        /// button.
        /// </summary>
        void ReAddressInGroupOps(int oldIndex, int newINdex)
        {
            foreach (GenerateButtonData item in OperationsList)
            {
                if (item.myOperation is GroupOperation)
                {
                    (item.myOperation as GroupOperation).ReAddressThisOpInList(null, oldIndex, newINdex);
                }
                else if (item.myOperation is TouchProbeOperation)
                {
                    (item.myOperation as TouchProbeOperation).ReAddressThisOpInList(null, oldIndex, newINdex);
                }
            }
        }

        #endregion



        /// <summary>
        /// Requires a selection; returns the selected button's window lines, built with its list
        /// index.
        /// </summary>
        public List<string> GetOperationWindowCode()
        {
            List<string> operationName = new List<string>();
            int opIndex = SelectTedBtnIndex;
            GenerateButtonData opData = OperationsList[opIndex];
            operationName = opData.myOperation.GenerateWindowData(opIndex);

            return operationName;
        }

        public int OperationsCount()
        {
            return OperationsList.Count;
        }



        #region Events


        public event lorleToMainData.ShowMessageBoxEvent ShowMessageBoxEventValue;
        /// <summary>
        /// Attached in AddNewItem, LoadLastOperationParameters and GenerateWindowCode as the
        /// handler for operations and file handlers, so their messages reach this object's
        /// subscribers; nothing happens when there are none.
        /// </summary>
        public void ShowMessageBoxEventFire(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg)
        {
            if (ShowMessageBoxEventValue != null)
            {
                ShowMessageBoxEventValue(sender, e, iSenderName, iMSGBOXmsg);
            }
        }

        public event lorleToMainData.CallWantToSaveEvent CallWantToSaveEventValue;
        /// <summary>
        /// Forwards save prompts from operations and file handlers; the dialog result flows back to
        /// them through the ref argument.
        /// </summary>
        public void CallWantToSaveEventFire(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, TelmeDor.VELRETORMessageBoxButtons btnType)
        {
            if (CallWantToSaveEventValue != null)
            {
                CallWantToSaveEventValue(sender, e, ref digResData, fPath, headermsg, btnType);
            }
        }

        public event lorleToMainData.CallWantToSaveEventBtns CallWantToSaveEventBtnsValue;
        /// <summary>
        /// Works like CallWantToSaveEventFire, with three custom button texts added.
        /// </summary>
        public void CallWantToSaveEventBtnsFire(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, TelmeDor.VELRETORMessageBoxButtons btnType, string btn1Text, string btn2Text, string btn3Text)
        {
            if (CallWantToSaveEventBtnsValue != null)
            {
                CallWantToSaveEventBtnsValue(sender, e, ref digResData, fPath, headermsg, btnType, btn1Text, btn2Text, btn3Text);
            }
        }
        #endregion






    }

}
