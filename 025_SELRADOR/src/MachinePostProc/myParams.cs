/*
 * Holds process-wide settings as public static fields, each starting at the default written here,
 * and Init overwrites them from the lorleToSmartDialog settings group. Init looks up each key by a
 * fixed lower-case name. It turns integer entries above zero into true and all others into false,
 * and copies text entries as they are. A few numeric entries are stored raw; the spline tolerance
 * is divided by 1000. Code that reads a field before Init runs, or when the group lacks its key,
 * sees the default. Only DefaultStockType goes through a property, whose setter turns a value of
 * two double quotes into an empty string.
 */
namespace SELRADOR.MachinePostProc
{
    using MainCtrls;
    using AlnoTo.Parameters;
    using System.Collections.Generic;
    using System.Reflection.Emit;
    using System.Resources;

    /// <summary>
    /// Every member is static, so all callers in the process share one copy of each setting, and
    /// nothing in the class puts a field back to its default once it has been changed.
    /// </summary>
    public static class myParams
    {
        // Fields
        private static string defaultStockType;
        /// <summary>
        /// Filled from the key mynctsdtester2023, not from a key named after the field; like the
        /// other flags it becomes true only for an integer entry above zero.
        /// </summary>
        public static bool mySELRADORTester = false;
        /// <summary>Version of the CAM part written into the program header</summary>
        public static string ProductVersionNr = "3.3.6";
        /// <summary>Build date of the CAM part (its assembly file date)</summary>
        public static string ProductBuildTime = System.IO.File.GetLastWriteTime(typeof(myParams).Assembly.Location).ToString("yyyy.MM.dd");
        /// <summary>
        /// This and the flags after it are plain public fields, so any code can change them after
        /// Init; a change lasts until something assigns the field again, including a later Init
        /// that finds its key.
        /// </summary>
        public static bool DXFAutoHoles = false;
        /// <summary>
        /// DXFFeatures starts true, so turning it off needs a dxffeatures entry of zero or below;
        /// leaving the key out keeps it on.
        /// </summary>
        public static bool DXFFeatures = true;
        public static bool FeatureMarker = false;
        /// <summary>
        /// Read from the key featurezmeas; the field name is spelled differently, so search by the
        /// key when tracing where the value comes from.
        /// </summary>
        public static bool FetureZMeas = false;
        public static bool LaserMode = false;
        public static bool WaterJetMode = false;
        /// <summary>
        /// lorleToSmallSize and FGraph2DSimulation come from the keys mynctsmallsize and
        /// 2dsimulation, whose names don't follow the field names.
        /// </summary>
        public static bool lorleToSmallSize = false;
        public static bool FGraph2DSimulation = false;
        public static bool NoCameraMarker = false;
        /// <summary>
        /// Each Hide flag below has its own key in Init, the field name in lower case, apart from
        /// the two noted further down; the flag becomes true only for an entry above zero.
        /// </summary>
        public static bool HideToolOperation = false;
        public static bool HideUserOperation = false;
        public static bool HideEngraveOperation = false;
        public static bool HideFaceOperation = false;
        public static bool Hide5DOperation = false;
        public static bool HidePocketOperation = false;
        public static bool HideStepOperation = false;
        public static bool HideDrillOperation = false;
        public static bool HideCenterDrillOperation = false;
        public static bool HideContourRoughingOperation = false;
        /// <summary>
        /// One of six Hide flags that start true, along with HideDXFLaserOperation,
        /// HideGearOperation, HideTouchProbeOperation, HideWorkpieceTransferOperation and
        /// HidePartingTransferOperation; each becomes false only through its key set to zero or
        /// below.
        /// </summary>
        public static bool HideContourRoughingStepOperation = true;
        public static bool HideDXFContourRoughingOperation = false;
        public static bool HideDXFLaserOperation = true;
        public static bool HideHelicalOperation = false;
        public static bool HideHelicalStepOperation = false;
        public static bool HideGrooveMillingOperation = false;
        public static bool HideGearOperation = true;
        public static bool OnlyFeatureGeometries = false;
        /// <summary>
        /// Init reads no key for HideTurnOperation or HideGrooveOperation, so these two keep false
        /// unless other code assigns them.
        /// </summary>
        public static bool HideTurnOperation = false;
        public static bool HideTurnContourOperation = false;
        public static bool HideGrooveOperation = false;
        public static bool HideGrooveContourOperation = false;
        public static bool HidePolygonOperation = false;
        public static bool HideThreadOperation = false;
        public static bool HideArcGrooveOperation = false;
        public static bool HideGroupOperation = false;
        public static bool HideTouchProbeOperation = true;
        public static bool HideCornerMillingOperation = false;
        public static bool HidePartingOperation = false;
        public static bool HideWorkpieceTransferOperation = true;
        public static bool HidePartingTransferOperation = true;
        public static bool HideSubprogramOperation = false;
        /// <summary>
        /// FPCMWStep and ContourRoughing also have no key in Init and keep their defaults here
        /// unless assigned elsewhere.
        /// </summary>
        public static bool FPCMWStep = false;
        public static bool ContourRoughing = false;
        public static bool OptimizedDrill = false;
        public static bool ThreeSideMilling = false;
        public static bool ToolsFromOffsetTable = false;
        public static bool HideMultiWorkCoord = false;
        /// <summary>
        /// Text settings start empty; Init copies a found entry verbatim, so an entry that is
        /// present but empty still replaces whatever value the field held.
        /// </summary>
        public static string EndAdditionalFunction = "";
        public static string EndAdditionalFunctionParams = "";
        /// <summary>
        /// LaserAdditionalParams1 and LaserAdditionalParams2 are not read by Init and stay empty
        /// unless assigned elsewhere.
        /// </summary>
        public static string LaserAdditionalParams1 = "";
        public static string LaserAdditionalParams2 = "";
        public static string WorkpieceTransfer = "";
        public static string WorkpieceTransferStart = "";
        public static string WorkpieceTransferEnd = "";
        public static bool ShowSetAsWorkOffsetZ = false;
        public static bool HideKInDXFStock = false;
        public static bool AAxAllowedOnlyAtC0 = false;
        /// <summary>
        /// FirstPosEnabled starts true, so only a firstposenabled entry of zero or below clears it;
        /// without the key it stays on.
        /// </summary>
        public static bool FirstPosEnabled = true;
        public static string DefaultStepSideK = "";
        public static string DefaultRefPos = "";
        /// <summary>
        /// StepRoughAct and PocketRoughAct start true, while the bottom, side and chamfer flags of
        /// both groups start false; Init can flip each one separately through its own key.
        /// </summary>
        public static bool StepRoughAct = true;
        public static bool StepBottomAct = false;
        public static bool StepSideAct = false;
        public static bool StepChamferAct = false;
        public static bool PocketRoughAct = true;
        public static bool PocketBottomAct = false;
        public static bool PocketSideAct = false;
        public static bool PocketChamferAct = false;
        /// <summary>
        /// CallNextTool and DAfterToolChange also start true and are cleared only by an entry of
        /// zero or below.
        /// </summary>
        public static bool CallNextTool = true;
        public static bool DAfterToolChange = true;
        public static bool DefaultOperationNames = false;
        public static bool LoadLastOperationParameters = false;
        /// <summary>
        /// Holds the splinetolerance integer divided by 1000, e.g. an entry of 25 gives 0.025;
        /// without the key it stays 0.
        /// </summary>
        public static double SplineTolerance = 0d;
        /// <summary>
        /// Codes are kept as text; mCodeCAxOff alone starts empty, while the others start with the
        /// values shown until Init finds their keys.
        /// </summary>
        public static string mCodeCAxOn = "20";
        public static string mCodeCAxOff = "";
        public static string mCodeS1Act = "31";
        public static string mCodeS2Act = "32";
        public static string mCodeS3Act = "33";
        public static string WorkpieceCatcherOn = "";
        public static string WorkpieceCatcherOff = "";
        /// <summary>
        /// Both powers start at -1; Init stores laseraveragepower and laserpeakpower as their plain
        /// integer value with no scaling, e.g. 80 becomes 80.0.
        /// </summary>
        public static double LaserAveragePower = -1d;
        public static double LaserPeakPower = -1d;
        /// <summary>
        /// Also starts at -1 and takes the laserdefaulttool integer unchanged.
        /// </summary>
        public static int LaserDefaultTool = -1;
        public static bool WorkWithW = false;
        /// <summary>
        /// Takes the nctoffset integer unchanged with no range check, so zero or negative entries
        /// are stored as given.
        /// </summary>
        public static int NCTOffset = 2;
        /// <summary>
        /// Double fields filled from integer entries, so Init can only set whole numbers here, e.g.
        /// waterjetstartx 150 gives 150.0.
        /// </summary>
        public static double WaterJetStartX = 0d;
        public static double WaterJetStartY = 0d;
        public static bool AssistedManufacturing = false;
        /// <summary>
        /// Has no initializer, so it is null until Init finds defaultcoolanttype, like
        /// defaultStockType behind DefaultStockType and unlike the other text settings, which start
        /// as empty strings.
        /// </summary>
        public static string DefaultCoolantType;

        // Properties
        public static string DefaultStockType
        {
            // Returns null until something sets the property, since the backing field has no
            // initializer.
            get
            {
                return defaultStockType;
            }
            set
            {
                // Only a value of exactly two double-quote characters maps to empty; null, spaces,
                // or text that has quotes around it are stored unchanged.
                if (value == "\"\"")
                {
                    defaultStockType = "";
                }
                else
                {
                    defaultStockType = value;
                }
            }
        }

        // Methods
        public static void Init()
        {
            // Reads only the lorleToSmartDialog group. When the group is missing, nothing changes
            // and every field keeps its current value. A second call overwrites only the keys that
            // are present, so values from an earlier call or a direct assignment survive.
            SortedList<string, object> group = TelmeDor.Config.SettingsDat.GetGroup("lorleToSmartDialog", false);
            if (group != null)
            {
                // One integer buffer serves every numeric key; whatever a failed lookup leaves in
                // it never reaches a field, because each assignment sits inside its own success
                // branch.
                int result = 0;
                // Flags use result > 0: an entry of 1 or 5 gives true, and 0 or -1 gives false; a
                // lookup that reports failure leaves the field at its current value.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "mynctsdtester2023", ref result, false, false))
                {
                    mySELRADORTester = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "dxffeatures", ref result, false, false))
                {
                    DXFFeatures = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "dxfautoholes", ref result, false, false))
                {
                    DXFAutoHoles = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "featuremarker", ref result, false, false))
                {
                    FeatureMarker = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "featurezmeas", ref result, false, false))
                {
                    FetureZMeas = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "lasermode", ref result, false, false))
                {
                    LaserMode = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "waterjetmode", ref result, false, false))
                {
                    WaterJetMode = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "mynctsmallsize", ref result, false, false))
                {
                    lorleToSmallSize = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "2dsimulation", ref result, false, false))
                {
                    FGraph2DSimulation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "nocameramarker", ref result, false, false))
                {
                    NoCameraMarker = result > 0;
                }
                // The Hide lookups share the same buffer one after another; their order has no
                // effect, since each key writes only its own field.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidetooloperation", ref result, false, false))
                {
                    HideToolOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hide5doperation", ref result, false, false))
                {
                    Hide5DOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidepocketoperation", ref result, false, false))
                {
                    HidePocketOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidestepoperation", ref result, false, false))
                {
                    HideStepOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hideengraveoperation", ref result, false, false))
                {
                    HideEngraveOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidefaceoperation", ref result, false, false))
                {
                    HideFaceOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hideuseroperation", ref result, false, false))
                {
                    HideUserOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidedrilloperation", ref result, false, false))
                {
                    HideDrillOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidecenterdrilloperation", ref result, false, false))
                {
                    HideCenterDrillOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidecontourroughingoperation", ref result, false, false))
                {
                    HideContourRoughingOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidecontourroughingstepoperation", ref result, false, false))
                {
                    HideContourRoughingStepOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidedxfcontourroughingoperation", ref result, false, false))
                {
                    HideDXFContourRoughingOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidedxflaseroperation", ref result, false, false))
                {
                    HideDXFLaserOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidehelicaloperation", ref result, false, false))
                {
                    HideHelicalOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidehelicalstepoperation", ref result, false, false))
                {
                    HideHelicalStepOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidegroovemillingoperation", ref result, false, false))
                {
                    HideGrooveMillingOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidegearoperation", ref result, false, false))
                {
                    HideGearOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidearcgrooveoperation", ref result, false, false))
                {
                    HideArcGrooveOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidethreadoperation", ref result, false, false))
                {
                    HideThreadOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hideturncontouroperation", ref result, false, false))
                {
                    HideTurnContourOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidegroovecontouroperation", ref result, false, false))
                {
                    HideGrooveContourOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidepolygonoperation", ref result, false, false))
                {
                    HidePolygonOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidegroupoperation", ref result, false, false))
                {
                    HideGroupOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidetouchprobeoperation", ref result, false, false))
                {
                    HideTouchProbeOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidecornermillingoperation", ref result, false, false))
                {
                    HideCornerMillingOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hideworkpiecetransferoperation", ref result, false, false))
                {
                    HideWorkpieceTransferOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidepartingtransferoperation", ref result, false, false))
                {
                    HidePartingTransferOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidepartingoperation", ref result, false, false))
                {
                    HidePartingOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidesubprogramoperation", ref result, false, false))
                {
                    HideSubprogramOperation = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "optimizeddrill", ref result, false, false))
                {
                    OptimizedDrill = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "threesidemilling", ref result, false, false))
                {
                    ThreeSideMilling = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "onlyfeaturegeometries", ref result, false, false))
                {
                    OnlyFeatureGeometries = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "toolsfromoffsettable", ref result, false, false))
                {
                    ToolsFromOffsetTable = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidemultiworkcoord", ref result, false, false))
                {
                    HideMultiWorkCoord = result > 0;
                }
                // One string buffer serves all text keys; a value is copied only when the lookup
                // succeeds, so a failed lookup leaves the field as it was.
                string stringValue = "";
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "endadditionalfunction", out stringValue, false))
                {
                    EndAdditionalFunction = stringValue;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "endadditionalfunctionparams", out stringValue, false))
                {
                    EndAdditionalFunctionParams = stringValue;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "showsetasworkoffsetz", ref result, false, false))
                {
                    ShowSetAsWorkOffsetZ = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "hidekindxfstock", ref result, false, false))
                {
                    HideKInDXFStock = result > 0;
                }
                // Assigned through the property, so an entry of two double quotes becomes an empty
                // string here; no other text key gets that mapping.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "defaultstocktype", out stringValue, false))
                {
                    DefaultStockType = stringValue;
                }
                // DefaultCoolantType is a plain field, so an entry of two double quotes is kept
                // literally, unlike DefaultStockType just above.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "defaultcoolanttype", out stringValue, false))
                {
                    DefaultCoolantType = stringValue;
                }
                // Step side and reference position defaults are copied as text; a two-quote entry
                // stays two quotes here.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "defaultstepsidek", out stringValue, false))
                {
                    DefaultStepSideK = stringValue;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "defaultrefpos", out stringValue, false))
                {
                    DefaultRefPos = stringValue;
                }
                // Each of the eight step and pocket flags is read on its own, so the settings
                // group may set any mix of rough, bottom, side and chamfer.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "steproughact", ref result, false, false))
                {
                    StepRoughAct = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "stepbottomact", ref result, false, false))
                {
                    StepBottomAct = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "stepsideact", ref result, false, false))
                {
                    StepSideAct = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "stepchamferact", ref result, false, false))
                {
                    StepChamferAct = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "pocketroughact", ref result, false, false))
                {
                    PocketRoughAct = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "pocketbottomact", ref result, false, false))
                {
                    PocketBottomAct = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "pocketsideact", ref result, false, false))
                {
                    PocketSideAct = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "pocketchamferact", ref result, false, false))
                {
                    PocketChamferAct = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "callnexttool", ref result, false, false))
                {
                    CallNextTool = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "daftertoolchange", ref result, false, false))
                {
                    DAfterToolChange = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "defaultoperationnames", ref result, false, false))
                {
                    DefaultOperationNames = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "loadlastoperationparameters", ref result, false, false))
                {
                    LoadLastOperationParameters = result > 0;
                }
                // The division by 1000.0 is floating-point, so an entry of 5 becomes 0.005 rather
                // than truncating to 0.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "splinetolerance", ref result, false, false))
                {
                    SplineTolerance = ((double)result) / 1000.0;
                }
                // The code entries replace the defaults verbatim; an empty entry leaves the code
                // empty rather than keeping the default.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "mcodecaxon", out stringValue, false))
                {
                    mCodeCAxOn = stringValue;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "mcodecaxoff", out stringValue, false))
                {
                    mCodeCAxOff = stringValue;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "mcodes1act", out stringValue, false))
                {
                    mCodeS1Act = stringValue;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "mcodes2act", out stringValue, false))
                {
                    mCodeS2Act = stringValue;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "mcodes3act", out stringValue, false))
                {
                    mCodeS3Act = stringValue;
                }
                // Stored as the raw integer, not through the > 0 test and not scaled like
                // splinetolerance; an entry of 0 becomes 0.0, and a missing key leaves -1.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "laseraveragepower", ref result, false, false))
                {
                    LaserAveragePower = result;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "laserpeakpower", ref result, false, false))
                {
                    LaserPeakPower = result;
                }
                // The tool number is copied as given; -1 stays when the key is absent.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "laserdefaulttool", ref result, false, false))
                {
                    LaserDefaultTool = result;
                }
                // The transfer texts for the operation, its start and its end are copied verbatim
                // when present and otherwise stay as they were.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "workpiecetransfer", out stringValue, false))
                {
                    WorkpieceTransfer = stringValue;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "workpiecetransferstart", out stringValue, false))
                {
                    WorkpieceTransferStart = stringValue;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "workpiecetransferend", out stringValue, false))
                {
                    WorkpieceTransferEnd = stringValue;
                }
                // The catcher on and off texts start empty and are copied verbatim when present.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "workpiececatcheron", out stringValue, false))
                {
                    WorkpieceCatcherOn = stringValue;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "workpiececatcheroff", out stringValue, false))
                {
                    WorkpieceCatcherOff = stringValue;
                }
                // WorkWithW is a flag like the others, while nctoffset next is copied as a number.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "workwithw", ref result, false, false))
                {
                    WorkWithW = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "nctoffset", ref result, false, false))
                {
                    NCTOffset = result;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "waterjetstartx", ref result, false, false))
                {
                    WaterJetStartX = result;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "waterjetstarty", ref result, false, false))
                {
                    WaterJetStartY = result;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "firstposenabled", ref result, false, false))
                {
                    FirstPosEnabled = result > 0;
                }
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "aaxallowedonlyatc0", ref result, false, false))
                {
                    AAxAllowedOnlyAtC0 = result > 0;
                }
                // This is the last key read; adding a setting means a field with its default above
                // plus a lookup here using the exact key spelling the settings group holds.
                if (TelmeDor.Config.SettingsDat.TryGetVal(group, "assistedmanufacturing", ref result, false, false))
                {
                    AssistedManufacturing = result > 0;
                }
            }
        }
    }
}
