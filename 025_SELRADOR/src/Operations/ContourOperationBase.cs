using System;
using System.Collections.Generic;
using SELRADOR.MachinePostProc;
using TelmeDor;
using System.Windows.Forms;
using AlnoTo;
using MiriRel;
using SELRADOR.MainCtrls;

namespace SELRADOR.Operations
{
    /// <summary>
    /// Base class for contour operations. It builds the roughing, finishing or laser, and chamfer
    /// panels, and turns geometry panels into machining code repeated over pattern positions.
    /// </summary>
    abstract class ContourOperationBase : OperationBase
    {
        /// <summary>
        /// Holds the subscribers of RoughCalcValue. It is raised from Panel3_RoughCalcValue.
        /// </summary>
        SELRADOR.SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput.RoughCalcStarted calcRough;
        public override string DefaultUserName
        {
            get { return lorleToLang.ContourRough; }
        }

        /// <summary>
        /// Stays empty until SetEditedFileName is called. While it is empty, the debug contour dump
        /// in GenerateNCCode is skipped.
        /// </summary>
        string editedFile = "";
        public ContourOperationBase(OperationsCtor iOpData) : base(iOpData)
        {
        }

        /// <summary>
        /// Laser operations get a laser panel in place of the finishing panel, and get no roughing
        /// or chamfer panel. The roughing panel is also left out when the option check fails.
        /// base.SetPanels runs last, so it sees these panels already added.
        /// </summary>
        public override void SetPanels(OperationsCtor iOpData)
        {
            bool isStepOp = this is ContourRoughingStepOperation;
            #region InputPanels

            //ROUGH
            if (AlnoTo.Common.State.CheckOption(10, 15, 2) && !(this is DXFLaserOperation))
            {
                var Panel3 = new SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput(new SubOpData.SubPanelCtor("spiral", lorleToLang.ContourRoughHelpText, lorleToLang.ContourRough, true, true, iOpData), false, isStepOp) { MyIcon = "pocketcontour" };
                // DisposePanels removes this handler again.
                Panel3.RoughCalcValue += new SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput.RoughCalcStarted(Panel3_RoughCalcValue);

                AddInputPanel(Panel3);
            }
            if (this is DXFLaserOperation)
            {
                var Panel_Laser = new SubOpData.LaserPanelInputListItem.LaserPanelInput(new SubOpData.SubPanelCtor("Laser_DXF_enhanced", lorleToLang.Laser_Operation, lorleToLang.Laser_Operation, false, true, iOpData));
                Panel_Laser.MyIcon = "pocketcontour";
                AddInputPanel(Panel_Laser);
            }
            else
            {
                //FINISH
                var Panel4 = new SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput(new SubOpData.SubPanelCtor("spiral", lorleToLang.Finishing, lorleToLang.Finishing, true, true, iOpData), false, false, isStepOp) { MyIcon = "pocketcontour_finishing" };
                AddInputPanel(Panel4);
            }

            if (!(this is DXFLaserOperation))
            {
                //CHAMPHER
                var Panel_ChamferL = new SubOpData.ContourPanelInputlistItem.ContourChamferPanelInput(new SubOpData.SubPanelCtor("spiral", lorleToLang.ChamferName, lorleToLang.ChamferName, true, false, iOpData), false, isStepOp) { MyIcon = "ChampferG438" };
                AddInputPanel(Panel_ChamferL);
            }
            #endregion

            // Subclasses insert geometry panels in front of these after this call returns.
            base.SetPanels(iOpData);
        }

        /// <summary>
        /// Returns null when there is no roughing panel, or when reading its pattern window throws.
        /// </summary>
        public override List<SubOpData.Patterns.PatternPositions> GetPatternPositions()
        {
            List<SubOpData.Patterns.PatternPositions> returnValue = null;
            try
            {
                Type MyPanelType = typeof(SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput);
                int roughPanelID = GetThisPanel(MyPanelType, true);
                if (roughPanelID > -1)
                {
                   
                    SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput Ipl = InputPanelList[roughPanelID] as SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput;
                    returnValue = Ipl.GetPatternWindowInputValues();
                }
            }
            catch (Exception)
            {

            }
            return returnValue;
        }

        /// <summary>
        /// Panels are handled in list order. Each roughing, finishing, chamfer or laser panel gets
        /// the contours from the geometry panels read before it. Geometry panels must therefore
        /// come first in InputPanelList, or these panels receive null contours.
        /// </summary>
        public override string GenerateNCCode(GenerateNCData genData)
        {
            string NCCode = "";
            
          

            // The output always starts with the workpiece Z height, even when no panel adds code.
            NCCode += genData.WorkPieceZHeight;
            List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> bContourPoints = null;
            List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> iContourPoints = null;
            List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> bContourPointsSplineDecoded = null;
            List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> iContourPointsSplineDecoded = null;

            List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> bContourPointsSorted = null;
            List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> iContourPointsSorted = null;

            SubOpData.ContourPanelInputlistItem.ContourLine Plane = null;
            // Each enabled contour panel overwrites this list, so only the markers of the last one
            // reach the finishing panel.
            List<string> MarkerIndexes = new List<string>();

            for (int i = 0; i < InputPanelList.Count; i++)
            {
                // Disabled panels, and panels whose controls were never added, add no code and
                // supply no contours.
                if (InputPanelList[i].InputEnable && InputPanelList[i].ControlsAdded)
                {
                    if (InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourPanelInputBase)
                    {
                        SubOpData.ContourPanelInputlistItem.ContourPanelInputBase CInputBase =  InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourPanelInputBase;
                        MarkerIndexes = CInputBase.GetSingleMarkerCodeForKEKOForAllContours();

                        string ErrMSG = "";
                        List<bool> DirMask = new List<bool>();
                        // These calls fill ErrMSG and DirMask, but neither value is read
                        // afterwards.
                        List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> contourPoints = CInputBase.ConvertNCCodeForDXFANDContourRoughing(ref ErrMSG, ref DirMask);
                        List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> contourPointsSplineDecoded = CInputBase.ConvertNCCodeForDXFANDContourRoughingSplineContourPoints(ref ErrMSG);
                        string errM = "";                        
                        // Parse errors from the panel's own NC code go back to that panel for
                        // display.
                        Reader.BuildNCWordList(InputPanelList[i].GetOperationNCCode(), ref errM);
                        InputPanelList[i].SendErrMsg(errM);
                        List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> contourPointsSorted = CInputBase.GetSortedOperationNCCode();
                        Plane = CInputBase.GetPlanes();
                        // With two pocket panels or two island panels, the later one in the list
                        // replaces the earlier one's contours.
                        if ((InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourPanelInputBase).IsIsland)
                        {
                            iContourPoints = contourPoints;
                            iContourPointsSplineDecoded = contourPointsSplineDecoded;
                            iContourPointsSorted = contourPointsSorted;
                        }
                        else
                        {
                            bContourPoints = contourPoints;
                            bContourPointsSplineDecoded = contourPointsSplineDecoded;
                            bContourPointsSorted = contourPointsSorted;
                         
                        }
                    }
                    else if (InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput || 
                             InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput ||
                             InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourChamferPanelInput||
                             InputPanelList[i] is SubOpData.LaserPanelInputListItem.LaserPanelInput  )
                    {
                       // Despite the name, this holds the roughing panel's first point, which is
                       // passed to GetRapidLine. For the other panel kinds it stays empty.
                       string CalculatedScopedErrMSG = "";
                        if (InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput)
                        {
                            (InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput).AddContours(bContourPointsSplineDecoded, iContourPointsSplineDecoded);
                            CalculatedScopedErrMSG = (InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput).GetFirstPoint;
                            (InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput).AddPlanes(Plane);
                        }
                        else if (InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput)
                        {
                            (InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput).AddContours(bContourPoints, iContourPoints);
                            (InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput).AddPlanes(Plane);
                            (InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput).SetMarkerIndex(MarkerIndexes);

                            // If the tool slot field is filled and equals the tool correction
                            // number, the operation is marked invalid and the slot input is
                            // flagged. Code is still generated after that.
                            int ToolCorrPos = Reader.ToIntFromString((InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput).GetNCToolCorrectionNumber());
                            if ((InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput).GetNCValue(SubOpData.ContourPanelInputlistItem.ContourFinishingPanelBase.EAddresses.toolSlotNumber.ToString()) != "")
                            {
                                ToolCorrPos = Reader.ToIntFromString((InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput).GetNCValue(SubOpData.ContourPanelInputlistItem.ContourFinishingPanelBase.EAddresses.toolSlotNumber.ToString()));
                                if (Reader.ToIntFromString((InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput).GetNCToolCorrectionNumber()) == ToolCorrPos)
                                {
                                    OpValidated = false;
                                    ShowRALDEREXBox(lorleToLang.Message_Error + " " + lorleToLang.ToolCorrectionPosForMultipleCutErrorText);
                                    (InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput).SetValidationWindowinput(SubOpData.ContourPanelInputlistItem.ContourFinishingPanelBase.EAddresses.toolSlotNumber.ToString(), false);
                                }
                            }
                        }
                        else if (InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourChamferPanelInput)
                        {
                            (InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourChamferPanelInput).AddContours(bContourPoints, iContourPoints);
                            (InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourChamferPanelInput).AddPlanes(Plane);
                        }
                        else if (InputPanelList[i] is SubOpData.LaserPanelInputListItem.LaserPanelInput)
                        {
                            (InputPanelList[i] as SubOpData.LaserPanelInputListItem.LaserPanelInput).AddContours(bContourPoints, iContourPoints);
                            (InputPanelList[i] as SubOpData.LaserPanelInputListItem.LaserPanelInput).AddPlanes(Plane);
                        }


                        string CodeToAdd = InputPanelList[i].GetOperationNCCode();
                        string patternLine = "";

                        try
                        {
                            // Any exception in this block, such as a missing pattern panel, falls
                            // through to the single-position output in the catch.
                            SubOpData.PatternPanelInput pInput = InputPanelList[GetPatternPanelId()] as SubOpData.PatternPanelInput;
                            List<CNCWord> cncwords = pInput.GetPatternWindowInputValues();
                            bool isRotated = pInput.GetRotationNeeded();
                            List<SubOpData.Patterns.PatternPositions> lpos = pInput.CalcPatternPositions(cncwords, isRotated);

                            // Rotated patterns emit the tool call once. Each position then gets
                            // its rotation start, rapid line, body, rapid retract and rotated end
                            // lines. Coolant end is added once, after all positions.
                            if (isRotated)
                            {
                                patternLine += InputPanelList[i].GetToolNCCode(genData);
                                for (int a = 0; a < lpos.Count; a++)
                                {
                                    patternLine += pInput.GetRotationFirstPos(false, lpos[a]);

                                    patternLine += InputPanelList[i].GetRapidLine(CalculatedScopedErrMSG);

                                    patternLine += CodeToAdd;
                                    patternLine += InputPanelList[i].GetRapidPos(genData.rapidPos);
                                    patternLine += GetRotatedEndlines(isRotated);
                                }

                                patternLine += InputPanelList[i].GetNCCoolantEnd() + "\r\n";
                            }
                            else
                            {
                                patternLine += InputPanelList[i].GetToolNCCode(genData);

                                foreach (SubOpData.Patterns.PatternPositions p in lpos)
                                {//G52X...Y...;
                                    // G52 shifts the local coordinate origin to each pattern
                                    // position, so the same body runs at every position.
                                    patternLine += "\r\nG52 " + p.GetPosVal() + "\r\n";

                                    patternLine += InputPanelList[i].GetRapidLine(CalculatedScopedErrMSG);

                                    patternLine += CodeToAdd;
                                    patternLine += InputPanelList[i].GetRapidPos(genData.rapidPos);
                                }
                                patternLine += InputPanelList[i].GetNCCoolantEnd() + "\r\n";
                                // Resets the G52 shift to zero on both axes, for example "G52
                                // X0Y0". Without it, code that follows would stay offset by the
                                // last pattern position.
                                patternLine += "G52 " + OpData.MD.FirstAxis + "0" + OpData.MD.SecondAxis + "0" + "\r\n";
                            }
                        }
                        catch
                        {
                            // Single run without any pattern shift. Unlike the pattern paths,
                            // coolant end comes here before the rapid retract.
                            patternLine += InputPanelList[i].GetToolNCCode(genData);
                            patternLine += InputPanelList[i].GetRapidLine(CalculatedScopedErrMSG);
                            patternLine += CodeToAdd;
                            patternLine += InputPanelList[i].GetNCCoolantEnd() + "\r\n";
                            patternLine += InputPanelList[i].GetRapidPos(genData.rapidPos);
                        }
                                             
                        NCCode += patternLine;
                        // Each panel's code is also kept separately, in addition to the joined
                        // result.
                        genData.spNCCode.Add(InputPanelList[i].GetSubPanelNCCode(patternLine));
                    }
                }
            }

            string pocketContourCodes = GetContourCodes(bContourPointsSorted, bContourPoints, iContourPointsSorted, iContourPoints);
            // The dump is written only in debug mode, only after a file name has been set, and
            // only when there is contour data. It goes to a .TXT file with the edited file's name,
            // in the same folder.
            if (pocketContourCodes != "" && editedFile != "" && TelmeDor.Config.GetDebug)
            {
                FileHandler fileW = new FileHandler();
                fileW.CallWantToSaveEventValue += new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
                fileW.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
                string dir = fileW.GetFileDirOnly(editedFile);
                string outputFile = fileW.GetFilePathWithoutExtension(editedFile);
		outputFile += ".TXT";
                fileW.CreateFile(dir, outputFile, false);
                fileW.WriteNCCodeToFile(dir + "\\" + outputFile, pocketContourCodes);
                // Handlers are detached after the write, so the short-lived FileHandler keeps no
                // reference to this operation.
                fileW.CallWantToSaveEventValue -= new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
                fileW.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
            }
            return NCCode;
        }

        /// <summary>
        /// Section order: the pocket contours, sorted then unsorted, followed by the island
        /// contours, sorted then unsorted. A null list adds no section.
        /// </summary>
        private string GetContourCodes(List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> pocketContourCode, List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> pocketdecodedContour, List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> islandContourCode, List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> islanddecodedContour)
        {
            string f = "";

            f += GetThisContourCode(pocketContourCode, "Programmed Pocket ContourCode");
            f += GetThisContourCode(pocketdecodedContour, "Decoded Pocket ContourCode");

            f += GetThisContourCode(islandContourCode, "Programmed Island ContourCode");
            f += GetThisContourCode(islanddecodedContour, "Decoded Island ContourCode");

            return f;
        }

        private string GetThisContourCode(List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> pocketContourCode, string contourName)
        {
            string f = "";
            // A null list adds nothing, not even a header. An empty list adds only the commented
            // header.
            if (pocketContourCode != null)
            {
                f += Reader.CommentThis(contourName) + "\r\n";
                foreach (List<SubOpData.ContourPanelInputlistItem.ContourLine> l in pocketContourCode)
                {
                    foreach (SubOpData.ContourPanelInputlistItem.ContourLine m in l)
                    {
                        // Each contour line is followed by a blank line.
                        f += Reader.JoinNCWord(m) + "\r\n\r\n";
                    }
                }
            }
            return f;
        }


        public override bool SetEditedFileName(string ieditedFile)
        {
            editedFile = ieditedFile;
            return true;
        }


        #region Panel3
        /// <summary>
        /// Passes the roughing state on to subscribers. It reports ready only if the roughing panel
        /// is enabled and calculating.
        /// </summary>
        void Panel3_RoughCalcValue(object sender, EventArgs e, bool calculating)
        {
            bool ready = GetRoughPanelReady() && calculating;
            if (calcRough != null)
                calcRough(sender, e, ready);
        }

        /// <summary>
        /// Uses the first roughing panel in the list. Returns false when there is none.
        /// </summary>
        bool GetRoughPanelReady()
        {
            bool ret = false;
            SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput Panel = null;
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput)
                {
                    Panel = (InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput);
                    break;
                }
            }
            if (Panel != null)
                ret = Panel.InputEnable;
            return ret;
        }

        /// <summary>
        /// Custom accessors store the handlers in calcRough, so the panel callback can raise them.
        /// </summary>
        public event SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput.RoughCalcStarted RoughCalcValue
        {
            add { calcRough += value; }
            remove { calcRough -= value; }
        }

        /// <summary>
        /// Call this only after all panels are in InputPanelList, since missing panels are silently
        /// skipped. Each call adds another subscription to the same handlers.
        /// </summary>
        protected void AddPocketChangedEventToPanels()
        {
            // The pocket panel is the first contour panel that is not an island. The step panel is
            // the first one that is.
            SubOpData.ContourPanelInputlistItem.ContourPanelInputBase PocketPanel = GetPocketPanel();
            SubOpData.ContourPanelInputlistItem.ContourPanelInputBase StepPanel = GetStepPanel();
            SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput RoughPanel = GetRoughPanel();
            // Despite its name, this holds the finishing panel.
            SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput IslandPanel = GetFinishPanel();
            SubOpData.ContourPanelInputlistItem.ContourChamferPanelInput ChamferPanel = GetChamferPanel();
            if ((PocketPanel != null) && (RoughPanel != null))
                PocketPanel.ContourChangedEventValue += new SubOpData.ContourPanelInputlistItem.ContourPanelInputBase.ContourChangedEvent(RoughPanel.PocketPanel_ContourChangedEventValue);
            if ((StepPanel != null) && (RoughPanel != null))
                StepPanel.ContourChangedEventValue += new SubOpData.ContourPanelInputlistItem.ContourPanelInputBase.ContourChangedEvent(RoughPanel.PocketPanel_ContourChangedEventValue);

            if ((PocketPanel != null) && (IslandPanel != null))
                PocketPanel.ContourChangedEventValue += new SubOpData.ContourPanelInputlistItem.ContourPanelInputBase.ContourChangedEvent(IslandPanel.PocketPanel_ContourChangedEventValue);
            if ((StepPanel != null) && (IslandPanel != null))
                StepPanel.ContourChangedEventValue += new SubOpData.ContourPanelInputlistItem.ContourPanelInputBase.ContourChangedEvent(IslandPanel.PocketPanel_ContourChangedEventValue);

            if ((PocketPanel != null) && (ChamferPanel != null))
                PocketPanel.ContourChangedEventValue += new SubOpData.ContourPanelInputlistItem.ContourPanelInputBase.ContourChangedEvent(ChamferPanel.PocketPanel_ContourChangedEventValue);
            if ((StepPanel != null) && (ChamferPanel != null))
                StepPanel.ContourChangedEventValue += new SubOpData.ContourPanelInputlistItem.ContourPanelInputBase.ContourChangedEvent(ChamferPanel.PocketPanel_ContourChangedEventValue);
        }

        /// <summary>
        /// Returns null when no non-island contour panel exists.
        /// </summary>
        private SubOpData.ContourPanelInputlistItem.ContourPanelInputBase GetPocketPanel()
        {
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourPanelInputBase && (!(InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourPanelInputBase).IsIsland))
                    return InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourPanelInputBase;
            }
            return null;
        }

        /// <summary>
        /// Returns null when no island contour panel exists.
        /// </summary>
        private SubOpData.ContourPanelInputlistItem.ContourPanelInputBase GetStepPanel()
        {
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourPanelInputBase && ((InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourPanelInputBase).IsIsland))
                    return InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourPanelInputBase;
            }
            return null;
        }

        /// <summary>
        /// The next three look-ups return the first panel of the exact type, or null when there is
        /// none.
        /// </summary>
        private SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput GetRoughPanel()
        {
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput)
                    return InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput;
            }
            return null;
        }
        private SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput GetFinishPanel()
        {
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput)
                    return InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput;
            }
            return null;
        }

        private SubOpData.ContourPanelInputlistItem.ContourChamferPanelInput GetChamferPanel()
        {
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i] is SubOpData.ContourPanelInputlistItem.ContourChamferPanelInput)
                    return InputPanelList[i] as SubOpData.ContourPanelInputlistItem.ContourChamferPanelInput;
            }
            return null;
        }
        #endregion

        public override void DisposePanels()
        {
            SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput roughPanel = GetRoughPanel();
            if (roughPanel != null)
                roughPanel.RoughCalcValue -= new SubOpData.ContourPanelInputlistItem.ContourRoughingPanelInput.RoughCalcStarted(Panel3_RoughCalcValue);
            base.DisposePanels();
        }
    }
}
