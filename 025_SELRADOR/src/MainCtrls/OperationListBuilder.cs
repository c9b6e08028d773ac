/*
 * Assembles the ordered list of operations a user can pick from. Each entry pairs an id string, an
 * icon and the operation type to create when that id is chosen. The constructor fills the list
 * once from the control type, the machine data and the myParams hide and mode flags.
 * GetMillingOperations and GetTurningOperations append their groups between the common entries, so
 * entry order always follows call order. Callers then read OpList or map an id back to its type
 * through GetButtonType or GetSelectedBtnType, and a failed scan of the user operation folders
 * adds text to the caller's errMsg instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using AlnoTo;
using AlnoTo.Parameters;
using TelmeDor;
using SELRADOR.MachinePostProc;
using SELRADOR.Operations;

namespace SELRADOR.MainCtrls
{
    class OperationListBuilder
    {
        /// <summary>
        /// Entries are only appended, never removed or reordered, so index order equals the order
        /// of the AddOperation calls.
        /// </summary>
        private List<Operation> opList = new List<Operation>();
        public List<Operation> OpList { get { return opList; } }

        /// <summary>
        /// errMsg is passed by ref so that text from the debug-only user operation scan is appended
        /// to whatever the caller already holds; the list is complete when the constructor returns.
        /// </summary>
        public OperationListBuilder(bool is5Ax, ref string errMsg)
        {
            GetOpList(is5Ax, ref errMsg);
        }

        private void GetOpList(bool is5ax, ref string errMsg)
        {
            //-- Check operation is selectable or not by Parameters
            bool blRotateAvaliable = MachineData.GetMillTurnValue();

            // The control type decides group order: turn controls list turning operations before
            // milling ones, while other controls list milling first and add turning only when the
            // machine reports mill-turn support.
            Params.FormTypeEnum iFormType = OperationListData.GetControlType();
            PostProcessor ppr = new PostProcessor();
            SELRADOR.OperationsCtor oops = new OperationsCtor(ppr.GetMachineData(), false, OperationBase.ECuttingDirection.Default);
            // Default icon for the tool operation entry; on turn controls it is replaced by the
            // lathe tool icon further down.
            Bitmap turningbitmap = Resources.tooloperation;
            if (iFormType == Params.FormTypeEnum.Lathe)
            {
                if (!myParams.HideCenterDrillOperation)	// 中心钻削
                    AddOperation("CENTERHOLE", Resources.drill_center, typeof(CenterDrillingOperation));
            }
            if (!myParams.HideDrillOperation)
            {
                // On a turn control, drilling is offered only when S2 or S3 of the machine data
                // gives a non-empty string; on every other control only the hide flag decides.
                if((iFormType != Params.FormTypeEnum.Lathe) || (oops.MD.S2.ToString() != "" || oops.MD.S3.ToString() != ""))
                    AddOperation("HOLE", GetRotatedIcon(Resources.drill_down), typeof(DrillingOperation));
            }
            if (iFormType != Params.FormTypeEnum.Lathe)
            {
                GetMillingOperations(is5ax, iFormType);
                if (blRotateAvaliable)
                {
                    GetTurningOperations();
                }
            }
            else
            {
                turningbitmap = Resources.turntool;
                GetTurningOperations();
                if (MachineData.GetTurnMachineWithMillingFunction())
                {
                    // Passes false for is5ax, so 5DOPERATION, GEAROPERATION and GROUP can never
                    // appear on a turn control.
                    GetMillingOperations(false, iFormType);
                }

            }
            if (!myParams.HideSubprogramOperation)
                AddOperation("SUBPROGRAMOPERATION", Resources.Subprogram, typeof(SubprogramOperation));
            if (!myParams.HideToolOperation)
                AddOperation("TOOLOPERATION", turningbitmap, typeof(SELRADOR.Operations.ToolOperation));
            if (!myParams.HideUserOperation)
                AddOperation("USER", Resources.hand_g, typeof(UserOperation));
            // In debug mode the user operation folders are scanned and the broaching entry is
            // added, placing them after USER and before SETTINGS and END.
            if (Config.GetDebug)
            {
                AddYourOperations(ref errMsg);
                AddOperation("BROACHINGOPERATION", Resources.Stop, typeof(BroachingOperation));
                
            }
            // SETTINGS and END are added unconditionally, so every list contains them whatever the
            // hide flags say.
            AddOperation("SETTINGS", Resources.solid, typeof(StartOperation));
            AddOperation("END", Resources.END, typeof(EndOperation));
            bool tempVal;
            if (!myParams.HideGrooveMillingOperation)
            {
                // This mirrors the check in GetMillingOperations. When it holds, GROOVEMILLING was
                // already added there as visible; otherwise it is added here as hidden. Milling
                // entries are always built when the check holds, so the list ends up with exactly
                // one GROOVEMILLING entry either way, provided the machine data and settings do
                // not change between the two checks.
                tempVal = MachineData.GetTurnMachineWithMillingFunction() && myParams.mySELRADORTester; // 测试
                if (!tempVal)
                {
                    // Uses the overload with visible false, so the id still resolves through
                    // GetButtonType even though the entry is marked hidden.
                    AddOperation("GROOVEMILLING", Resources.GrooveIcon, typeof(GrooveMillingOperation), false);
                }
            }
        }

        /// <summary>
        /// On turn controls the bitmap is rotated 90 degrees clockwise in place and that same
        /// object is returned; other controls get it unchanged.
        /// </summary>
        private Bitmap GetRotatedIcon(Bitmap icon)
        {
            if (MachineData.GetControlisTurn())
                lorletoCommons.RotateBitmap(ref icon, 90);
            return icon;
        }

        /// <summary>
        /// Linear search by exact, case-sensitive id. The first match wins, and null means the id
        /// is not listed, so callers must check before creating an instance.
        /// </summary>
        public Type GetButtonType(string opTag)
        {
            for (int i = 0; i < opList.Count; i++)
            {
                if (opTag == opList[i].id)
                    return opList[i].generateType;
            }
            return null;
        }

        /// <summary>
        /// Same lookup as GetButtonType, but the result comes back through a ref argument; when no
        /// id matches, newType keeps whatever value the caller passed in.
        /// </summary>
        public void GetSelectedBtnType(string internalID, ref Type newType)
        {
            for (int i = 0; i < opList.Count; i++)
            {
                if (opList[i].id == internalID)
                {
                    newType = opList[i].generateType;
                    break;
                }
            }
        }

        private void AddYourOperations(ref string errMsg)
        {
            List<Operation> yourOperations = null;
            // Entries are copied into the list only when IsYourOperationsAdded reports success.
            if (IsYourOperationsAdded(ref yourOperations, ref errMsg))
            {
                for (int i = 0; i < yourOperations.Count; i++)
                {
                    var Operation = yourOperations[i];
                    AddOperation(Operation.id, Operation.img, Operation.GetType());
                }
            }
        }

        private bool IsYourOperationsAdded(ref List<Operation> yourOperations, ref string errMSG)
        {
            bool result = false;
            try
            {
                // Each subdirectory of this folder becomes one entry, added directly to opList; a
                // missing folder adds nothing and is not treated as an error.
                String YourOpdirectoryPath = YourOperation.GetYourOpDirectoryPath();
                if (Directory.Exists(YourOpdirectoryPath))
                {
                    foreach (var item in Directory.GetDirectories(YourOpdirectoryPath))
                    {
                        // Strips the parent path and any leading backslashes to leave the folder
                        // name. For example, "ops\Slot" under "ops" gives "Slot", and the id
                        // becomes YOURID followed by "Slot".
                        String OperationName = item.Replace(YourOpdirectoryPath, "");
                        OperationName = OperationName.TrimStart(new char[] { '\\' });
                        AddOperation(YourOperation.YOURID + OperationName, Resources.cancel, typeof(YourOperation));
                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends the scan; entries added before it stay in the list, and the
                // message is appended with no separator.
                errMSG += "Add YOUR Operation error!";
            }
            if (yourOperations != null && yourOperations.Count > 0)
                result = true;
            return result;
        }

        /// <summary>
        /// Shorthand for the visible overload with visible set to true; ids are not checked for
        /// duplicates.
        /// </summary>
        public void AddOperation(string id, Image img, Type type)
        {
            Operation opItem = new Operation(id, img, type, true);
            opList.Add(opItem);
        }


        public void AddOperation(string id, Image img, Type type, bool visible)
        {
            Operation opItem = new Operation(id, img, type, visible);
            opList.Add(opItem);
        }

        private void GetMillingOperations(bool is5ax, Params.FormTypeEnum controlType)
        {
            //-- Check operation is selectable or not by Parameters
            bool blIsLathe = (controlType == Params.FormTypeEnum.Lathe);


            // blIsLathe is true when milling entries are built for a milling-capable turn control.
            // Most milling entries are then suppressed and a few are kept only for such machines,
            // but polygon is the reverse and appears only on a turn control.
            if (!myParams.HidePolygonOperation && blIsLathe)
                AddOperation("POLYGON", Resources.polygon_op, typeof(PolygonOperation));
            // Debug mode overrides the hide flag here, but the entry still needs a 5-axis machine
            // that is not a head-table machine.
            if (!myParams.Hide5DOperation || Config.GetDebug)
                if (is5ax && (!Mill5Ax.IsHeadTableMachine()))
                    AddOperation("5DOPERATION", Resources._5D, typeof(FiveDOperation));
            if (!myParams.HideFaceOperation)                     //--22/07/2020
                if (!blIsLathe)
                    AddOperation("FACE", Resources.face, typeof(FaceOperation));
            if (!myParams.HidePocketOperation)
                if (!blIsLathe || MachineData.GetTurnMachineWithMillingFunction())
                    AddOperation("POCKET", Resources.pocket, typeof(PocketOperation));
            if (!myParams.HideStepOperation)
                if (!blIsLathe || MachineData.GetTurnMachineWithMillingFunction())
                    AddOperation("STEP", Resources.step, typeof(StepOperation));
            if (!myParams.HideEngraveOperation)
                if (!blIsLathe)
                    AddOperation("ENGRAVING", Resources.ABC, typeof(EngravingOperation));
            if (!myParams.HideGearOperation)
                if (is5ax)
                    AddOperation("GEAROPERATION", Resources.gear, typeof(GearOperation));
            if (!myParams.HideContourRoughingOperation)
            {
                // On a turn control, contour roughing needs a milling-capable turn machine, the
                // tester flag and assisted manufacturing switched off; other controls need only a
                // clear hide flag. The DXF variant below uses the same rule.
                bool tempVal = MachineData.GetTurnMachineWithMillingFunction() && myParams.mySELRADORTester && !myParams.AssistedManufacturing;
                if (!blIsLathe || tempVal)
                    AddOperation("CONTOURROUGHINGOPERATION", Resources.pocketcontour, typeof(ContourRoughingOperation));
            }
            if (!myParams.HideContourRoughingStepOperation)
                if (!blIsLathe)
                    AddOperation("CONTOURROUGHINGSTEPOPERATION", Resources.exclamation_mark, typeof(ContourRoughingStepOperation));
            if (!myParams.HideDXFContourRoughingOperation)
            {
                bool tempVal = MachineData.GetTurnMachineWithMillingFunction() && myParams.mySELRADORTester && !myParams.AssistedManufacturing;
                if (!blIsLathe || tempVal)
                    AddOperation("DXFCONTOURROUGHINGOPERATION", Resources.DXF, typeof(DXFContourRoughingOperation));
            }
            // Laser and water jet entries are switched on by mode flags rather than off by hide
            // flags, and both are limited to non-turn controls.
            if (myParams.LaserMode)
            {
                if (!blIsLathe)
                {
                    AddOperation("DXFLASEROPERATION", Resources.Laser_DXF_enhanced, typeof(DXFLaserOperation));
                }
            }
            if (myParams.WaterJetMode)
            {
                if (!blIsLathe)
                {
                    AddOperation("WATERJETOPERATION", Resources.Stop, typeof(WaterJetOperation));
                }
            }
            if (!myParams.HideHelicalOperation)
                if (!blIsLathe)
                    AddOperation("HELICAL", Resources.HelicalOp, typeof(HelicalOperation));
            if (!myParams.HideHelicalStepOperation)
                if (!blIsLathe)
                    AddOperation("HELICALSTEP", Resources.HelicalStepOp, typeof(HelicalStepOperation));
            if (!myParams.HideArcGrooveOperation)
                if (!blIsLathe)
                    AddOperation("ARCGROOVE", Resources.ArcGrooveIcon, typeof(ArcGrooveOperation));
            // Group needs both a 5-axis machine and a non-turn control.
            if (!myParams.HideGroupOperation)
                if (is5ax)
                {
                    if (!blIsLathe)
                        AddOperation("GROUP", Resources.groupOp, typeof(GroupOperation));
                }
            if (!myParams.HideGrooveMillingOperation)
            {
                // The visible GROOVEMILLING entry is added only for milling-capable turn machines
                // with the tester flag set; the hidden fallback is added at the end of GetOpList.
                if (MachineData.GetTurnMachineWithMillingFunction() && myParams.mySELRADORTester)       // 先设定在测试环境下，此设备才可用
                    AddOperation("GROOVEMILLING", Resources.GrooveIcon, typeof(GrooveMillingOperation));
            }
            if (!myParams.HideTouchProbeOperation)
                if (!blIsLathe)
                    AddOperation("TOUCHPROBEOPERATION", Resources.ProbeD, typeof(TouchProbeOperation));
            if (!myParams.HideCornerMillingOperation)	// Corner Milling    
                if (!blIsLathe)
                    AddOperation("CORNERMILLING", Resources.CornerIcon, typeof(CornerMillingOperation));

        }

        /// <summary>
        /// Turning entries depend only on their hide flags, with no machine checks, so the callers
        /// decide whether this group is offered at all.
        /// </summary>
        private void GetTurningOperations()
        {
            if (!myParams.HideTurnOperation)
                AddOperation("Turn", Resources.G79, typeof(TurningOperation));
            if (!myParams.HideTurnContourOperation)
                AddOperation("TurnContour", Resources.G71, typeof(TurningContourOperation));
            if (!myParams.HideGrooveOperation)
                AddOperation("GROOVE", Resources.G75, typeof(GroovingOperation));
            if (!myParams.HideThreadOperation)
                AddOperation("ThreadOperation", Resources.G76, typeof(SELRADOR.Operations.ThreadOperation));
            if (!myParams.HidePartingOperation)
                AddOperation("PARTING", Resources.Parting, typeof(PartingOperation));
            if (!myParams.HideWorkpieceTransferOperation)
                AddOperation("WorkpieceTransfer", Resources.transfer, typeof(WorkpieceTransferOperation));
            if (!myParams.HidePartingTransferOperation)
                AddOperation("PARTINGTRANSFER", Resources.parting_transfer, typeof(PartingTransferOperation));
            if (!myParams.HideGrooveContourOperation)
                AddOperation("GROOVECONTOUR", Resources.RadGroove, typeof(GroovingContourOperation));
        }



    }

    /// <summary>
    /// One selectable entry: id is the key searched by GetButtonType, img is the icon, and
    /// generateType is the operation type tied to that id.
    /// </summary>
    public class Operation
    {
        public string id;
        public Image img;
        public Type generateType;
        /// <summary>
        /// False only for entries added through the four-argument overload with visible false,
        /// which in this builder is just the GROOVEMILLING fallback.
        /// </summary>
        internal bool visible;

        public Operation(string iId, Image iImg, Type iGenerateType, bool iVisible)
        {
            id = iId;
            img = iImg;
            generateType = iGenerateType;
            visible = iVisible;
        }
    }

}
