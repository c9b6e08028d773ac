/// <summary>
/// The Tool handling is necessary when the tool position should ne dispalied in the scene:
/// - Node Name of data node is used to identify tool object
/// - The tool orientation cannot be seen as the orientation of the geom node. The requested direction is stored in an extra attribute or distinct clenameases are used for direction
/// - The tool length could be influenced with an extra offset related to the global reference point
/// - For lathe tool the TCP adn the reference pointmais not identical, this means an special handling is necessarry
/// - In case of "EM20" (???) the tool need scaling, per default the TCP / long vector direction is not identical
/// </summary>
using GLVisualizerNET;
using AlnoTo.Common;
using AlnoTo.Direct.Channel;
using AlnoTo.Parameters;
using GarviNia.ModelTree.DataHandling;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;

namespace GarviNia.ModelHandling
{
    /// <summary>
    /// Links scene nodes that follow a tool or probe naming pattern to up to eight machining
    /// channels. On each tool-change command it reads the tool's geometry and offsets from the
    /// controller API, then places, orients and sizes the tool node, its tip frame and any holder
    /// STL files in the scene. Init must run before Start, and Start before ToolChangeCmd or the
    /// query methods, because Start fills the node arrays, channel maps, probe lists and tip frames
    /// that the later calls index into. ToolChangeCmd decodes the command bytes and picks the
    /// channel's tool node. ReadToolData then sends the data to the mill or lathe reader, which
    /// also swaps holder STLs through ReadToolComment. CollisionWithTool records probe touches,
    /// RefreshMachMoved sends changed touches to the machine keyboard, and Step latches them as the
    /// previous state.
    /// </summary>
    internal class ToolHandling
    {
        /// <summary>
        /// Holder file categories. DecodeType picks one from the file-name suffix, and Undefined
        /// covers every other name.
        /// </summary>
        public enum eHolderType
        {
            Undefined,
            Holder,
            Shaft,
            Arbor
        }

        /// <summary>
        /// Snapshot of one STL file's full path and UTC last-write time. ContainsFile compares
        /// against it to tell whether the same, unchanged file is already loaded. A null FileInfo
        /// leaves both properties at their defaults.
        /// </summary>
        private class ToolHolderInfo
        {
            public string FilePath { get; private set; }
            public DateTime LastModTime { get; private set; }

            public ToolHolderInfo(FileInfo iSTLFileInfo)
            {
                if (iSTLFileInfo != null)
                {
                    FilePath = iSTLFileInfo.FullName;
                    LastModTime = iSTLFileInfo.LastWriteTimeUtc;
                }
            }
        }

        /// <summary>
        /// This class handle the data of one tool holder, which could be defined by one or more SLT files in case of one holder, one shaft and/or one arbor.
        /// The shaft and the arbor could be used independently or in combination with a holder
        /// The holder contains the shape of the collision geometries
        /// The shaft is the definition for the forward pass/tool holding in the NC-Path
        /// </summary>
        private class ToolHolders
        {
            /// <summary>
            /// Scene ID of the rigid body (the tool node's parent link) that carries the holder
            /// STLs. SetToolHolderPos fetches that rigid body by this ID.
            /// </summary>
            public int LinkID { get; private set; }

            public bool HasHolder { get { return Holder != null; } }

            public bool HasShaft { get { return Shaft != null; } }

            public bool HasArbor { get { return Arbor != null; } }

            /// <summary>
            /// Reports the Other slot, which holds a file whose name matches none of the holder,
            /// shaft or arbor suffixes.
            /// </summary>
            public bool HasUndefinedHolder { get { return Other != null; } }

            /// <summary>
            /// Each slot holds at most one file. Refreshing with a newer file of the same category
            /// replaces the previous entry.
            /// </summary>
            public ToolHolderInfo Holder { get; private set; } = null;
            public ToolHolderInfo Shaft { get; private set; } = null;
            public ToolHolderInfo Arbor { get; private set; } = null;
            public ToolHolderInfo Other { get; private set; } = null;

            public ToolHolders(int iLinkID)
            {
                LinkID = iLinkID;
            }

            /// <summary>
            /// Records the file in the slot chosen by its suffix, but only when the given rigid
            /// body already lists an STL geometry with exactly that full path. Otherwise, or when
            /// either argument is null, nothing changes. ReadToolComment calls it after adding or
            /// replacing the geometry and re-fetching the rigid body, so the path is present at
            /// that point.
            /// </summary>
            public void Refresh(FileInfo iSTLInfo, RIGID_BODY_NET_2 iHolderRB)
            {
                if (iSTLInfo != null && iHolderRB != null)
                {
                    eHolderType tHolder = DecodeType(iSTLInfo.Name);

                    int tFoundSTLID = -1;

                    /// Get file path and shape ID of caller STL file
                    STL_GEOM_NET_2[] tSTLGeoms = iHolderRB.RB_STLGeoms;
                    // Exact, case-sensitive string match against the full path. A path with a
                    // different case or separator style counts as not found.
                    IEnumerable<STL_GEOM_NET_2> tEnumerable = tSTLGeoms.Where(stl => stl.STL_Path == iSTLInfo.FullName);

                    // Only the first match is looked at. Its shape ID serves purely as a found
                    // flag, with -1 meaning no geometry carries the file.
                    if (tEnumerable.Count() > 0)
                    {
                        tFoundSTLID = tEnumerable.First().STL_Shape_ID;
                    }

                    if (tFoundSTLID > -1)
                    {
                        switch (tHolder)
                        {
                            case eHolderType.Undefined:
                                Other = new ToolHolderInfo(iSTLInfo);
                                break;
                            case eHolderType.Holder:
                                Holder = new ToolHolderInfo(iSTLInfo);
                                break;
                            case eHolderType.Shaft:
                                Shaft = new ToolHolderInfo(iSTLInfo);
                                break;
                            case eHolderType.Arbor:
                                Arbor = new ToolHolderInfo(iSTLInfo);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            /// <summary>
            /// Empties all four slots, so ContainsFile returns false for any file afterwards. The
            /// next STL remark is then loaded again.
            /// </summary>
            public void Clear()
            {
                Holder = null;
                Shaft = null;
                Arbor = null;
                Other = null;
            }

            /// <summary>
            /// True only when the slot for the file's suffix holds the same full path and the same
            /// UTC write time. A file edited on disk therefore counts as not contained and gets
            /// reloaded. The argument must not be null.
            /// </summary>
            public bool ContainsFile(FileInfo iFi)
            {
                switch (DecodeType(iFi.Name))
                {
                    case eHolderType.Undefined:
                        return Other != null && Other.FilePath == iFi.FullName && Other.LastModTime == iFi.LastWriteTimeUtc;
                    case eHolderType.Holder:
                        return Holder != null && Holder.FilePath == iFi.FullName && Holder.LastModTime == iFi.LastWriteTimeUtc;
                    case eHolderType.Shaft:
                        return Shaft != null && Shaft.FilePath == iFi.FullName && Shaft.LastModTime == iFi.LastWriteTimeUtc;
                    case eHolderType.Arbor:
                        return Arbor != null && Arbor.FilePath == iFi.FullName && Arbor.LastModTime == iFi.LastWriteTimeUtc;
                    default:
                        return false;
                }
            }

            /// <summary>
            /// Moves the record to another rigid body's scene ID and keeps the recorded files.
            /// </summary>
            public void ChangeLinkID(RIGID_BODY_NET_2 iNewHolderRB)
            {
                LinkID = iNewHolderRB.RB_sceneID;
            }

            /// <summary>
            /// Returns type of holder: eHolderType
            /// _shaft.STL
            /// _holder.STL
            /// _arbor.STL
            /// </summary>
            /// <param name="iFName"></param>
            /// <returns></returns>
            public static eHolderType DecodeType(string iFName)
            {
                // The match is case-insensitive and looks only at the end of the string, so full
                // paths work as well as plain names. The length guards keep Substring in range:
                // "_shaft.stl" and "_arbor.stl" have 10 characters, "_holder.stl" has 11. For
                // example, "Spindle_Holder.STL" gives Holder, while "holder.stl" without an
                // underscore is only 10 characters long and gives Undefined.
                eHolderType tType = eHolderType.Undefined;

                if (iFName.Length > 9 && iFName.ToLower().Substring(iFName.Length - 10, 10) == "_shaft.stl")
                {
                    tType = eHolderType.Shaft;
                }
                else if (iFName.Length > 10 && iFName.ToLower().Substring(iFName.Length - 11, 11) == "_holder.stl")
                {
                    tType = eHolderType.Holder;
                }
                else if (iFName.Length > 9 && iFName.ToLower().Substring(iFName.Length - 10, 10) == "_arbor.stl")
                {
                    tType = eHolderType.Arbor;
                }
                return tType;
            }
        }

        #region member variables
        private Feedback fb;
        /// <summary>
        /// Tool type of the latest ToolChangeCmd. ToolChangeCmd hands the backing field fToolType
        /// by ref to ToolSolid.GetAllData, so the API writes it directly and bypasses this setter.
        /// </summary>
        public ToolSolid.eToolSolidType ToolType
        {
            get { return fToolType; }
            private set { fToolType = value; }
        }

        /// <summary>
        /// Zero-based workpiece probe index, 0 by default. LookupToolNodes moves it to the first of
        /// 0 to 7 that no probe uses when it equals ProbeTIndex, or to -1 when all eight are taken.
        /// </summary>
        public int ProbeWpIndex { get; private set; } = 0;
        /// <summary>
        /// Zero-based tool probe index, taken from the first probe's "P&lt;n&gt;" name suffix minus
        /// one, with 1 as the default.
        /// </summary>
        public int ProbeTIndex { get; private set; } = 1;
        /// <summary>
        /// IDs of all tool-transformation nodes. The position in this array is the tool index used
        /// by ChToolNodeIdx values, ToolNodeName, OrigToolm, ToolTipNodeIdx and ChLastToolIdx. It
        /// stays null until Start runs.
        /// </summary>
        private int[] ToolNodeId { get; set; } = null;
        private string[] ToolNodeName { get; set; } = null;
        /// <summary>
        /// Node transformations captured at Start. ToolChangeCmd restores them before applying new
        /// offsets, so offsets from successive tool changes do not pile up on the node.
        /// </summary>
        private matH4[] OrigToolm { get; set; } = null;

        /// <summary>
        /// Scene handler, loader and temp-node handler are all copied from the modelling data in
        /// Init and used by almost every method afterwards.
        /// </summary>
        private SceneHandler vHandler = null;
        private SceneLoaderNET vLoader = null;
        private TempNodeHandler vNode = null;
        /// <summary>
        /// normal tools channel, tool index
        /// </summary>
        private SortedList<int, int>[] ChToolNodeIdx { get; set; } = new SortedList<int, int>[8];
        /// <summary>
        /// Tool node id, tool data
        /// </summary>
        private SortedList<int, uToolDataNET> ToolNodeActTool { get; set; } = new SortedList<int, uToolDataNET>();
        /// <summary>
        /// Node IDs of placement nodes named ToolMeasProbe or MeasProbe, in scan order. The four
        /// probe lists below are filled together and share this index.
        /// </summary>
        private List<int> ToolProbeNodeId { get; set; } = new List<int>();
        /// <summary>
        /// Probes connected to channels
        /// </summary>
        private List<int> ToolProbePid { get; set; } = new List<int>();
        /// <summary>
        /// Probe moved by machine or measurement workpiece (is tool or backside probe)
        /// </summary>
        private List<bool> MeasProbeIsToolOrWP { get; set; } = new List<bool>();
        /// <summary>
        /// Touched flag for each probe in the current step. CollisionWithTool sets it, and
        /// ResetToolMeas or a new touch state changes it.
        /// </summary>
        private List<bool> ToolMeasList { get; set; } = new List<bool>();
        /// <summary>
        /// Flags as of the last Step call. RefreshMachMoved compares against them to send only
        /// changes.
        /// </summary>
        private List<bool> LastToolMeasList { get; set; } = new List<bool>();
        /// <summary>
        /// Per channel, whether the tool loaded by the latest ToolChangeCmd with a non-negative
        /// ident was a probe.
        /// </summary>
        public bool[] LastTisProbe { get; private set; } = new bool[8];
        /// <summary>
        /// Temp frame handles created in LoadToolIDs, one per entry of ToolNodeId and in the same
        /// order.
        /// </summary>
        private List<int> ToolTipNodeIdx { get; set; } = new List<int>();
        /// <summary>
        /// Scene ID of the rigid body that received the STL named in the last tool remark, or -1
        /// after the default geometry path ran.
        /// </summary>
        public int ToolSTL_ID { get; private set; } = -1;

        private ToolSolid.eToolSolidType fToolType = ToolSolid.eToolSolidType.NotDefined;

        /// <summary>
        /// Last non-negative tool ident seen per channel, or -1 before any. ChLastToolIdx holds the
        /// matching tool index into ToolNodeId, with -1 for none.
        /// </summary>
        private int[] ChLastToolCode { get; set; } = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };
        private int[] ChLastToolIdx { get; set; } = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };
        /// <summary>
        /// Unit scale. SetToolScale clones it so this array itself is never modified.
        /// </summary>
        private readonly double[] NormalScale = new double[] { 1, 1, 1 };

        /// <summary>
        /// Holder records keyed by tool node ID. They are created in LookupToolNodes for channel
        /// tool nodes and for the single unnamed fallback node.
        /// </summary>
        private SortedList<int, ToolHolders> THolderInfo { get; set; } = new SortedList<int, ToolHolders>();
        #endregion

        /// <summary>
        /// Constructor, initialize internal variables
        /// </summary>
        public ToolHandling()
        { }

        /// <summary>
        /// Initialize SceneHandler and SceneLoader
        /// </summary>
        /// <param name="iModelData"></param>
        public void Init(ModellingData iModelData)
        {
            // Only stores references. No scene access happens until Start.
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            vNode = iModelData.ScNode;
            fb = iModelData.ModelFeedback;
        }

        /// <summary>
        /// Search for all nodes with pre-defined name
        /// </summary>
        public void Start()
        {
            // Order matters: LoadToolIDs creates one tip frame for each entry of ToolNodeId, which
            // LookupToolNodes fills first.
            LookupToolNodes();
            LoadToolIDs();
        }

        /// <summary>
        /// Search for tool nodes with pre-defined name
        /// </summary>
        private void LookupToolNodes()
        {
            try
            {
                // Keeps only nodes of the tool transformation type from all scene nodes.
                ToolNodeId = vHandler.FilterNodes(vHandler.AllNodeID, TrNodeTypeNet.trToolTrafoType);
                bool ModelToolChansInit = false;

                // The channel map is rebuilt from scratch on every lookup, so channels no longer
                // present in the scene lose their entries.
                for (int i = 0; i < ChToolNodeIdx.Length; i++)
                    ChToolNodeIdx[i] = null;
                if (ToolNodeId != null && ToolNodeId.Length != 0)
                {
                    ToolNodeName = new string[ToolNodeId.Length];

                    OrigToolm = new matH4[ToolNodeId.Length];
                    THolderInfo.Clear();

                    for (int i = 0; i < ToolNodeName.Length; i++)
                    {
                        ToolNodeName[i] = vHandler.GetNodeName(ToolNodeId[i]);
                        OrigToolm[i] = vHandler.GetNodeTransformation(ToolNodeId[i]);

                        /// Using to contact between node and tool:
                        /// - No tool
                        /// - only one tool
                        /// - a lot tools with reference
                        string ToolName = ToolNodeName[i];
                        // Expected pattern is "<something ending in tool>_CH<n>[_T<m>]". For
                        // example, "Tool_CH2_T5" maps channel index 1, tool number 5 to this node,
                        // and "mytool_ch1" maps channel index 0, tool 0. The first part is
                        // compared case-insensitively, and names that do not fit are skipped
                        // silently.
                        string[] ToolNameArr = ToolName.Split('_');

                        if (ToolNameArr.Length > 1 && ToolNameArr[0].ToLower().EndsWith("tool"))
                        {

                            if (ToolNameArr[1].ToUpper().StartsWith("CH"))
                            {
                                int tChIdx = -1;

                                // Remove(0, 2) strips the "CH" prefix. The rest must parse fully
                                // as an integer, so "CH2a" is skipped.
                                if (int.TryParse(ToolNameArr[1].Remove(0, 2), out tChIdx))
                                {
                                    // Channel numbers are 1-based, from 1 to 8. Any other number
                                    // is ignored, and the stored index is the number minus one.
                                    if (0 < tChIdx && tChIdx <= ChToolNodeIdx.Length)
                                    {
                                        int ToolIdx = 0;
                                        if (ToolNameArr.Length > 2 && ToolNameArr[2].ToLower().StartsWith("t"))
                                        {
                                            // A "T" part that does not parse leaves ToolIdx at 0,
                                            // because TryParse writes 0 on failure.
                                            int.TryParse(ToolNameArr[2].Remove(0, 1), out ToolIdx);
                                        }
                                        if (ChToolNodeIdx[tChIdx - 1] == null)
                                            ChToolNodeIdx[tChIdx - 1] = new SortedList<int, int>();
                                        // With two nodes for the same channel and tool number, the
                                        // first keeps the map entry. The later node still gets its
                                        // tool-data and holder entries.
                                        if (!ChToolNodeIdx[tChIdx - 1].ContainsKey(ToolIdx))
                                            ChToolNodeIdx[tChIdx - 1].Add(ToolIdx, i);
                                        ToolNodeActTool.Add(ToolNodeId[i], null);
                                        // Robot channels start with the tool direction along +Z.
                                        // Other channel types get their direction only on a tool
                                        // change.
                                        if (Params.Channel[tChIdx - 1].Type == Params.FormTypeEnum.Robot)
                                        {
                                            vHandler.SetToolDir(new double[3] { 0, 0, 1 }, ToolNodeId[i]);
                                        }
                                        // The holder record is linked to the tool node's parent
                                        // link. That is the rigid body whose STLs ReadToolComment
                                        // and SetToolHolderPos change.
                                        THolderInfo.Add(ToolNodeId[i], new ToolHolders(vHandler.GetParentLinkNode(ToolNodeId[i])));
                                        ModelToolChansInit = true;
                                    }
                                }
                            }
                        }
                    }

                    // if model has no channel data model data as tool (1,0)
                    if (ToolNodeId.Length == 1 && !ModelToolChansInit)
                    {
                        ChToolNodeIdx[0] = new SortedList<int, int>();
                        ChToolNodeIdx[0].Add(0, 0);
                        THolderInfo.Add(ToolNodeId[0], new ToolHolders(vHandler.GetParentLinkNode(ToolNodeId[0])));
                    }
                }

                ToolProbeNodeId.Clear();
                // Reset on every lookup, so only the current first probe's suffix can change it.
                ProbeTIndex = 1; // Default for 2nd probe index

                try
                {
                    // Loop position i is used as the node index for GetTrNodeType, and the node ID
                    // is then resolved by name through GetNodeID.
                    List<string> nodeNames = vHandler.GetNodeNames();
                    for (int i = 0; i < nodeNames.Count; i++)
                    {
                        if (vHandler.GetTrNodeType(i) == TrNodeTypeNet.trPlacementType)
                        {
                            string ProbeName = nodeNames[i];
                            string[] ToolNameArr = ProbeName.Split('_');
                            // The first name part must match exactly, including case.
                            if (ToolNameArr.Length > 0 && (ToolNameArr[0] == "ToolMeasProbe" || ToolNameArr[0] == "MeasProbe"))
                            {
                                ToolProbeNodeId.Add(vHandler.GetNodeID(ProbeName));
                                // True for ToolMeasProbe and false for MeasProbe.
                                // CollisionWithTool looks at the first probe's flag.
                                MeasProbeIsToolOrWP.Add(ToolNameArr[0] != "MeasProbe");
                                ToolMeasList.Add(false);
                                LastToolMeasList.Add(false);
                                ToolProbePid.Add(-1);
                                // Only the first probe found sets ProbeTIndex. For example,
                                // "ToolMeasProbe_P3" gives ProbeTIndex 2 and ToolProbePid[0] = 2.
                                // Without a P suffix its Pid stays -1 and ProbeTIndex stays 1.
                                if (ToolProbeNodeId.Count == 1)
                                {
                                    if (ToolNameArr.Length > 1 && ToolNameArr[1].Length > 1 && ToolNameArr[1][0] == 'P')
                                    {
                                        // A suffix that is not a number is left out.
                                        int ptIdx;
                                        if (int.TryParse(ToolNameArr[1].Remove(0, 1), out ptIdx))
                                        {
                                            ProbeTIndex = ptIdx - 1;
                                            ToolProbePid[0] = ProbeTIndex;
                                        }
                                    }
                                }
                                else
                                {
                                    // Later probes set only their own touch-button index, with the
                                    // same "P<n>" minus one rule.
                                    if (ToolNameArr.Length > 1 && ToolNameArr[1].Length > 1 && ToolNameArr[1][0] == 'P')
                                    {
                                        int pid;
                                        if (int.TryParse(ToolNameArr[1].Remove(0, 1), out pid))
                                            ToolProbePid[ToolProbePid.Count - 1] = pid - 1;
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }

                // "P0" would give -1, so the default of 1 is restored.
                if (ProbeTIndex < 0) ProbeTIndex = 1;
                // Keeps the two probe indices apart. For example, "P1" gives ProbeTIndex 0, which
                // equals the default ProbeWpIndex 0. ProbeWpIndex then becomes the lowest of 0 to
                // 7 not in ToolProbePid, which is 1 when the Pid list is [0].
                if (ProbeTIndex == ProbeWpIndex)
                {
                    ProbeWpIndex = -1;
                    for (int i = 0; i < 8; i++)
                    {
                        if (!ToolProbePid.Contains(i))
                        {
                            ProbeWpIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the node lookup is only reported as a message. Arrays and
                // lists filled so far stay as they are.
                string Err = ex.Message;
                fb.InvokeSetMessage("ToolError: " + Err, "");
            }
        }

        /// <summary>
        /// Read-in tool data via API
        /// </summary>
        /// <param name="iChIndex"></param>
        /// <param name="iToolNum"></param>
        /// <param name="oToolData"></param>
        /// <returns></returns>
        private int ReadToolData(int iChIndex, int iToolNum, int toolID, ref uToolDataNET oToolData)
        {
            // Stays -2 when the channel is neither lathe, mill nor robot. For lathe channels, bit
            // 0x40 of the channel parameter together with a still undefined tool type selects the
            // mill reader, and anything else the lathe reader. For mill and robot channels, bit
            // 0x04 selects the lathe reader. When the parameter read fails (negative return), each
            // branch falls back to its own machine type's reader. The result is the status of the
            // reader that ran.
            int tRet = -2;
            // type of machine

            if (Params.Channel[iChIndex].Type == Params.FormTypeEnum.Lathe)
            {
                // geometric = default part (e.g. 40mm for turned bar stock)
                // Non-geometric = user defined variable offset (e.g. for setting optimizatino which moves the tool position due to random related lathe influnece
                // Calculation is different for mill and lathe
                //            valXgeo: X geometric value
                //            valXadd: X adder value
                //            valXwr:  X complete adder value(use these one)
                //            valZgeo: Z geometric value
                //            valZadd: Z adder value
                //            valZwr:  Z complete adder value(use these one)
                //            valRgeo: R geometric value
                //            valRWR:  R wear value
                //            oQval:   Opertator position
                //                  0: regular
                //                  1: Center turn
                //                  2: upper holder
                //                  3: regular
                //                  4: 180 deg upside down
                //            oRadius:  tool radius
                //            oToolDir: could be 1= negative, 3= positive
                long tSetType = 0;
                TypeCode tTC = TypeCode.Empty;

                // stpParameterTurn
                tRet = AlnoTo.Direct.Parameters.Params.GetInt64(1414u, (uint)iChIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref tSetType, ref tTC);
                if (tRet >= 0)
                {
                    // The NotDefined test uses the type ToolChangeCmd wrote into oToolData before
                    // the call.
                    bool tDir = (tSetType & (0x40)) != 0;
                    if (oToolData.ToolType == eSolidToolTypeNET.Solid_NotDefined && tDir)
                    {
                        tRet = ReadToolDataMill(iChIndex, iToolNum, toolID, ref oToolData);
                    }
                    else
                    {
                        tRet = ReadToolDataLathe(iChIndex, iToolNum, toolID, ref oToolData);
                    }

                }
                else
                {
                    tRet = ReadToolDataLathe(iChIndex, iToolNum, toolID, ref oToolData);
                }

            }
            if (Params.Channel[iChIndex].Type == Params.FormTypeEnum.Mill || Params.Channel[iChIndex].Type == Params.FormTypeEnum.Robot)
            {
                long tSetType = 0;
                TypeCode tTC = TypeCode.Empty;

                // stpParameterMill
                tRet = AlnoTo.Direct.Parameters.Params.GetInt64(1416u, (uint)iChIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref tSetType, ref tTC);
                if (tRet >= 0)
                {
                    bool tLathe = (tSetType & (0x04)) != 0;
                    if (tLathe)
                    {
                        tRet = ReadToolDataLathe(iChIndex, iToolNum, toolID, ref oToolData);
                    }
                    else
                    {
                        tRet = ReadToolDataMill(iChIndex, iToolNum, toolID, ref oToolData);
                    }
                }
                else
                {
                    tRet = ReadToolDataMill(iChIndex, iToolNum, toolID, ref oToolData);
                }
            }
            return tRet;
        }

        private bool ReadToolComment(int iCh, int toolID, string Remark, uToolDataNET oToolData)
        {
            // The tool remark selects the holder STL. A remark ending in ".stl" (any case) that
            // names an existing file under "..\Tools\" of the working directory is loaded onto the
            // parent link of the tool node's rigid body. Any other remark, or a missing file, goes
            // to the default path, which removes that link's first STL and clears the holder
            // record. It returns false for a negative toolID or on any exception, and true
            // otherwise.
            bool tOk = false;
            try
            {
                if (toolID < 0) return tOk;
                bool tDefaultStl = true;
                if (Remark != null && Remark.Length > 0)
                {
                    if (Remark.ToLower().EndsWith(".stl"))
                    {
                        // The path is plain string concatenation, so WorkingDirectory must end
                        // with a directory separator for the relative "..\Tools\" part to resolve.
                        FileInfo tF = new FileInfo(vHandler.WorkingDirectory + @"..\Tools\" + Remark);
                        // Indexing throws for a node with no holder record. The catch below then
                        // turns that into a false return.
                        ToolHolders ret = THolderInfo[toolID];

                        if (tF.Exists)
                        {
                            RIGID_BODY_NET_2 tRB = vLoader.GetRigidBody(toolID);
                            int ParenttRB_Id = tRB.RB_parentLink_sceneID;
                            RIGID_BODY_NET_2 tParentRB = vLoader.GetRigidBody(ParenttRB_Id);

                            // Skips the reload when the same path with the same write time is
                            // already recorded. ToolSTL_ID is still updated below.
                            if (ret.ContainsFile(tF) == false)
                            {
                                STL_GEOM_NET_2[] tSTLGeoms = tParentRB.RB_STLGeoms;
                                STL_GEOM_NET_2 tSTL = new STL_GEOM_NET_2();
                                bool tSTLok = false;

                                if (tSTLGeoms != null && tSTLGeoms.Length != 0)
                                {
                                    // Replaces the first geometry of the link and keeps its
                                    // colour, but the new one is always opaque. Further geometries
                                    // on the link stay untouched.
                                    tSTL = tSTLGeoms[0];
                                    STL_GEOM_NET_2 tSTL2 = new STL_GEOM_NET_2();
                                    tSTL2.STL_Path = tF.FullName;
                                    tSTL2.STL_Color = tSTL.STL_Color;
                                    tSTL2.STL_Transparency = 0.0;
                                    tSTLok = tParentRB.ReplaceSTLGeom(tSTL.STL_Shape_ID, tSTL2);
                                }
                                else
                                {
                                    // With no geometry on the link, the file is added in
                                    // Aquamarine. The tool-stock collision geometry is then
                                    // refreshed.
                                    tSTL.STL_Path = tF.FullName;
                                    tSTL.STL_Color = Color.Aquamarine;
                                    tSTL.STL_Transparency = 0.0;
                                    tSTLok = tParentRB.AddSTLGeometry(tSTL);
                                    vHandler.UpdateToolStockCollisionGeometry();
                                }
                                if (tSTLok)
                                {
                                    // After a successful change the graph is rebuilt and the
                                    // parent rigid body fetched again. That fresh object goes to
                                    // Refresh, which needs to find the new path in its STL list to
                                    // record the file.
                                    vLoader.RebuildRigidBodyGraph();
                                    tParentRB = vLoader.GetRigidBody(ParenttRB_Id);
                                    THolderInfo[toolID].Refresh(tF, tParentRB);
                                }
                            }
                            ToolSTL_ID = tParentRB.RB_sceneID;
                            tDefaultStl = false;
                        }
                        else tF = null;
                    }
                }
                if (tDefaultStl)
                {
                    // The default path finds the parent link through the scene handler rather than
                    // through the rigid body's parent ID used above.
                    int tParentRB_Id = vHandler.GetParentLinkNode(toolID);
                    RIGID_BODY_NET_2 tParentRB = vLoader.GetRigidBody(tParentRB_Id);
                    STL_GEOM_NET_2[] tSTLGeoms = tParentRB.RB_STLGeoms;

                    // Only the first STL is deleted, matching the replace path that only swaps the
                    // first one.
                    if (tSTLGeoms != null && tSTLGeoms.Length != 0)
                        tParentRB.DeleteSTLGeometry(tSTLGeoms[0]);
                    ToolSTL_ID = -1;
                    THolderInfo[toolID].Clear();
                }
                tOk = true;
            }
            catch (Exception ex)
            {
                string err = ex.Message;
            }
            return tOk;
        }

        private int ReadToolDataMill(int iChIndex, int iToolNum, int iToolId, ref uToolDataNET oToolData)
        {
            // iToolNum is 1-based, and each API call gets iToolNum - 1. The returned status comes
            // from ToolCompMill.GetAll only, because it overwrites the solid-data result.
            // Afterwards, shank diameter, nose radius and wear are normalised, and
            // CheckUnknownToolMill maps special types onto ones the scene can draw.
            ToolSolid.eToolSolidType tToolType = ToolSolid.eToolSolidType.NotDefined;
            byte tQval = 0; // Turrent position value

            int tRet;
            // Mill tools
            tRet = ToolSolid.GetAllData(iChIndex, iToolNum - 1, ref tToolType,
                ref oToolData.tdm.oToolNoseRad, ref oToolData.tdm.oCutLength, ref oToolData.tdm.oNumbOfCuttingEdges,
                ref oToolData.tdm.oDrillAngle,
                ref oToolData.tdm.oToolNoseRadWear, ref oToolData.tdm.oShankDiam);
            tRet = ToolCompMill.GetAll(iChIndex, iToolNum - 1,
                ref oToolData.tdm.oLGeom, ref oToolData.tdm.oLWear, ref oToolData.tdm.oRGeom, ref oToolData.tdm.oRWear, ref tQval);

            string tRemark = "";

            int tRetC = ToolCompMill.GetComment(iChIndex, iToolNum - 1, ref tRemark);

            // A non-zero return means the comment read failed. The remark is then emptied, so
            // ReadToolComment takes the default path and removes the holder STL.
            bool ReadRemark = tRetC != 0;

            if (ReadRemark)
            {
                tRemark = "";
            }
            ReadToolComment(iChIndex, iToolId, tRemark, oToolData);

            oToolData.ToolType = (eSolidToolTypeNET)tToolType;
            // A missing shank diameter is derived from geometry radius plus wear. Shank and holder
            // types take that sum as is, and all others take twice it. For example, RGeom 5 and
            // RWear 0.1 give 5.1 for a shank tool and 10.2 for an end mill.
            if (oToolData.tdm.oShankDiam == 0)
            {
                if (tToolType == ToolSolid.eToolSolidType.eShankTool || tToolType == ToolSolid.eToolSolidType.eShankTool90 || tToolType == ToolSolid.eToolSolidType.eToolHolder)
                {
                    oToolData.tdm.oShankDiam = (float)(oToolData.tdm.oRGeom + oToolData.tdm.oRWear);
                }
                else
                {
                    oToolData.tdm.oShankDiam = (float)(oToolData.tdm.oRGeom + oToolData.tdm.oRWear) * 2f;
                }
            }
            // Geometry and wear nose radius are merged into one value, and wear is then zeroed so
            // it is not counted twice.
            double oToolNoseRad = oToolData.tdm.oToolNoseRad + oToolData.tdm.oToolNoseRadWear;

            if (tToolType == ToolSolid.eToolSolidType.Drilltap || tToolType == ToolSolid.eToolSolidType.eTapTool90)
            {
                // For tapping types this field carries the drill angle instead of a radius, with
                // 118 used when the angle is 0.
                oToolNoseRad = oToolData.tdm.oDrillAngle;
                if (oToolNoseRad == 0) oToolNoseRad = 118;
            }
            else
            {
                if (tToolType == ToolSolid.eToolSolidType.eShankTool || tToolType == ToolSolid.eToolSolidType.eShankTool90 || tToolType == ToolSolid.eToolSolidType.Parting)
                {
                    // Shank and parting types get no nose radius.
                    oToolNoseRad = 0;
                }
            }
            oToolData.tdm.oToolNoseRad = oToolNoseRad;
            oToolData.tdm.oToolNoseRadWear = 0;

            CheckUnknownToolMill(ref oToolData);
            return tRet;
        }

        private int ReadToolDataLathe(int iChIndex, int iToolNum, int iToolId, ref uToolDataNET oToolData)
        {
            // Reads solid data, first compensation, holder data and second-axis offsets for the
            // 1-based tool number (passed as iToolNum - 1). The status of the last read decides
            // whether the second-axis offsets are applied, and it is also returned. Tool types 1
            // to 20 are then copied into the mill fields. Turning, parting, corner-rounding and
            // grooving tools get default insert shapes, form angles and minimum sizes.
            ToolSolid.eToolSolidType tToolType = ToolSolid.eToolSolidType.NotDefined;
            ToolSolidLathe.eSolidToolDir tSolidToolDir = ToolSolidLathe.eSolidToolDir.Radial;
            ToolHolderLathe.eToolHolder tHolderType = ToolHolderLathe.eToolHolder.None;
            byte tQval = 0; // Turrent position value
            double tOffsSecAxX = 0;
            double tOffsSecAxY = 0;
            double tOffsSecAxZ = 0;

            int tRet = ToolSolidLathe.GetAllData(iChIndex, iToolNum - 1, ref tToolType, ref tSolidToolDir, ref oToolData.tdl.oToolSubType,
                ref oToolData.tdl.oThickness, ref oToolData.tdl.oDiameter,
                ref oToolData.tdl.oFormAngle, ref oToolData.tdl.oCutWidth, ref oToolData.tdl.oCutLength,
                ref oToolData.tdl.oExtraC, ref oToolData.tdl.oExtraD, ref oToolData.tdl.oExtraE);

            tRet = ToolCompTurn.GetAllDataFirst(iChIndex, iToolNum - 1, ref oToolData.tdl.valXgeo, ref oToolData.tdl.valXwr,
                ref oToolData.tdl.valYgeo, ref oToolData.tdl.valYwr, ref oToolData.tdl.valZgeo,
                ref oToolData.tdl.valZwr, ref oToolData.tdl.oRadius, ref oToolData.tdl.valRwr, ref tQval);

            tRet = ToolHolderLathe.GetAllData(iChIndex, iToolNum - 1, ref tHolderType, ref oToolData.tdl.oHolderHeight, ref oToolData.tdl.oHolderLength,
                ref oToolData.tdl.oShaftWidthC, ref oToolData.tdl.oArborLengthB, ref oToolData.tdl.oArborWidthD,
                ref oToolData.tdl.oArborChamferLengthE, ref oToolData.tdl.oArborChamferWidthF, ref oToolData.tdl.oArborAngleG,
                ref oToolData.tdl.oArborOverLengthH, ref oToolData.tdl.oArborOverWidthI);

            tRet = ToolCompTurn.GetAllDataSec(iChIndex, iToolNum - 1, ref tOffsSecAxX, ref tOffsSecAxY, ref tOffsSecAxZ);

            // Applied per axis only when the second-axis read returned 0. A SecCorr value of 0
            // leaves the geometry alone, -1 subtracts the offset and any other value adds it. For
            // example, valXgeo 40, offset 2 and SecCorrX -1 give 38.
            if (tRet == 0)
            {
                if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrX != 0)
                {
                    if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrX == -1)
                        oToolData.tdl.valXgeo -= tOffsSecAxX;
                    else
                        oToolData.tdl.valXgeo += tOffsSecAxX;
                }

                if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrY != 0)
                {
                    if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrY == -1)
                        oToolData.tdl.valYgeo -= tOffsSecAxY;
                    else
                        oToolData.tdl.valYgeo += tOffsSecAxY;
                }

                if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrZ != 0)
                {
                    if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrZ == -1)
                        oToolData.tdl.valZgeo -= tOffsSecAxZ;
                    else
                        oToolData.tdl.valZgeo += tOffsSecAxZ;
                }
            }

            /// Read comment
            string tRemark = "";
            int tRetC = ToolCompTurn.GetComment(iChIndex, iToolNum - 1, ref tRemark);

            bool ReadRemark = tRetC != 0;

            if (ReadRemark)
            {
                tRemark = "";
            }
            ReadToolComment(iChIndex, iToolId, tRemark, oToolData);

            // API enums are converted to the scene enums by numeric value.
            oToolData.ToolType = (eSolidToolTypeNET)tToolType;
            oToolData.tdl.oToolDir = (eSolidToolDirNET)tSolidToolDir;
            oToolData.tdl.oHolderType = (eToolHolderTypeNET)tHolderType;
            oToolData.tdl.Qval = (sbyte)tQval;

            /// Convert from lathe to mill tool description
            if (0 < (int)oToolData.ToolType && (int)oToolData.ToolType < 21) // End of milling tools
            {
                oToolData.tdm.oCutLength = oToolData.tdl.oCutLength;
                oToolData.tdm.oDrillAngle = oToolData.tdl.oFormAngle;
                oToolData.tdm.oRGeom = oToolData.tdl.oRadius;
                oToolData.tdm.oNumbOfCuttingEdges = (int)oToolData.tdl.oExtraC;
                oToolData.tdm.oToolNoseRad = oToolData.tdl.oExtraD;
                oToolData.tdm.oLGeom = Math.Abs(oToolData.tdl.valZgeo + oToolData.tdl.valZwr);

                if (tSolidToolDir == ToolSolidLathe.eSolidToolDir.RadialBack || tSolidToolDir == ToolSolidLathe.eSolidToolDir.eMainDirYNeg)
                {
                    oToolData.tdm.oLGeom = Math.Abs(oToolData.tdl.valXgeo + oToolData.tdl.valXwr);
                }

                // Same shank fallback as the mill reader, but from RGeom alone, because wear is
                // not copied here.
                if (oToolData.tdm.oShankDiam == 0)
                {
                    if (tToolType == ToolSolid.eToolSolidType.eShankTool || tToolType == ToolSolid.eToolSolidType.eShankTool90 || tToolType == ToolSolid.eToolSolidType.eToolHolder)
                    {
                        oToolData.tdm.oShankDiam = oToolData.tdm.oRGeom;
                    }
                    else
                    {
                        oToolData.tdm.oShankDiam = oToolData.tdm.oRGeom * 2;
                    }
                }
                CheckUnknownToolMill(ref oToolData);
            }
            else
            {
                if (oToolData.ToolType == eSolidToolTypeNET.Solid_Turn)
                {
                    int oToolSubType = oToolData.tdl.oToolSubType;

                    // The subtype picks the insert shape, and each form angle default is written
                    // only when the angle is 0. Grouped subtypes share a default that some
                    // override. For example, 13 gets 80 and then 55, while 2 keeps 80. Subtype 9
                    // leaves both shape and angle untouched. Subtype 25 always overwrites ExtraE
                    // with 95. Unlisted subtypes get a diamond with 60.
                    switch (oToolSubType)
                    {
                        case 1:
                        case 23:
                            oToolData.tdl.Insert = eInsertNET.IT_DIAMOND;
                            if (oToolData.tdl.oFormAngle == 0) oToolData.tdl.oFormAngle = 60;
                            break;
                        case 2:
                        case 12:
                        case 13:
                        case 14:
                        case 18:
                        case 24:
                            oToolData.tdl.Insert = eInsertNET.IT_DIAMOND;
                            if (oToolData.tdl.oFormAngle == 0)
                            {
                                oToolData.tdl.oFormAngle = 80;
                                if (oToolData.tdl.oToolSubType == 13)
                                {
                                    oToolData.tdl.oFormAngle = 55;
                                }
                                else if (oToolData.tdl.oToolSubType == 14)
                                {
                                    oToolData.tdl.oFormAngle = 75;
                                }
                                else if (oToolData.tdl.oToolSubType == 18)
                                {
                                    oToolData.tdl.oFormAngle = 86;
                                }
                                else if (oToolData.tdl.oToolSubType == 24)
                                {
                                    oToolData.tdl.oFormAngle = 35;
                                }
                            }
                            break;
                        case 3:
                        case 10:
                        case 11:
                        case 16:
                            oToolData.tdl.Insert = eInsertNET.IT_DIAMOND;
                            if (oToolData.tdl.oFormAngle == 0)
                            {
                                oToolData.tdl.oFormAngle = 85;
                                if (oToolData.tdl.oToolSubType == 11)
                                {
                                    oToolData.tdl.oFormAngle = 82;
                                }
                                else if (oToolData.tdl.oToolSubType == 16)
                                {
                                    oToolData.tdl.oFormAngle = 55;
                                }
                            }
                            break;
                        case 4:
                        case 17:
                        case 22:
                            oToolData.tdl.Insert = eInsertNET.IT_TRIANGLE;
                            if (oToolData.tdl.oFormAngle == 0) oToolData.tdl.oFormAngle = 90;
                            break;
                        case 5:
                        case 20:
                            oToolData.tdl.Insert = eInsertNET.IT_PENTAGONAL;
                            if (oToolData.tdl.oFormAngle == 0) oToolData.tdl.oFormAngle = 108;
                            break;
                        case 6:
                        case 21:
                            // Square inserts get no form angle default.
                            oToolData.tdl.Insert = eInsertNET.IT_SQUARE;
                            break;
                        case 7:
                        case 15:
                            oToolData.tdl.Insert = eInsertNET.IT_HEXAGONAL;
                            if (oToolData.tdl.oFormAngle == 0) oToolData.tdl.oFormAngle = 120;
                            break;
                        case 8:
                        case 19:
                            oToolData.tdl.Insert = eInsertNET.IT_ROUND;
                            if (oToolData.tdl.oFormAngle == 0) oToolData.tdl.oFormAngle = 135;
                            break;
                        case 9:
                            break;
                        case 25:
                            oToolData.tdl.Insert = eInsertNET.IT_DIAMOND;
                            oToolData.tdl.oExtraE = 95;
                            if (oToolData.tdl.oFormAngle == 0) oToolData.tdl.oFormAngle = 85;
                            break;
                        default:
                            oToolData.tdl.Insert = eInsertNET.IT_DIAMOND;
                            if (oToolData.tdl.oFormAngle == 0) oToolData.tdl.oFormAngle = 60;
                            break;
                    }
                    // Zero sizes become 0.001. Negative or non-zero values are kept.
                    if (oToolData.tdl.oThickness == 0) oToolData.tdl.oThickness = 0.001;
                    if (oToolData.tdl.oCutLength == 0) oToolData.tdl.oCutLength = 0.001;
                    if (oToolData.tdl.oCutWidth == 0) oToolData.tdl.oCutWidth = 0.001;
                }
                else if (oToolData.ToolType == eSolidToolTypeNET.Solid_Parting)
                {
                    // Parting, corner-rounding and grooving tools get only the same minimum sizes,
                    // without an insert shape. Other lathe types are left as read.
                    if (oToolData.tdl.oThickness == 0) oToolData.tdl.oThickness = 0.001;
                    if (oToolData.tdl.oCutLength == 0) oToolData.tdl.oCutLength = 0.001;
                    if (oToolData.tdl.oCutWidth == 0) oToolData.tdl.oCutWidth = 0.001;
                }
                else if (oToolData.ToolType == eSolidToolTypeNET.Solid_CornerRounder)
                {
                    if (oToolData.tdl.oThickness == 0) oToolData.tdl.oThickness = 0.001;
                    if (oToolData.tdl.oCutLength == 0) oToolData.tdl.oCutLength = 0.001;
                    if (oToolData.tdl.oCutWidth == 0) oToolData.tdl.oCutWidth = 0.001;
                }
                else if (oToolData.ToolType == eSolidToolTypeNET.Solid_Groove)
                {
                    if (oToolData.tdl.oThickness == 0) oToolData.tdl.oThickness = 0.001;
                    if (oToolData.tdl.oCutLength == 0) oToolData.tdl.oCutLength = 0.001;
                    if (oToolData.tdl.oCutWidth == 0) oToolData.tdl.oCutWidth = 0.001;
                }
            }

            return tRet;
        }


        /// <summary>
        /// tool change: identify tool id returns the corresponding 
        /// In case of following DataPkg is transfered:
        /// 4 Bytes: iData[0] = tool ident (for turning)
        /// 4 Bytes: iData[1] = robot gripper with robot offset
        /// 4 Bytes: iData[2] = turrent number with holder offset
        /// 4 Bytes: retract: 1= true, 0 = false
        /// 4 Bytes: iData[3] = unknown
        /// 12 Bytes: translation offset free tool(xyz)
        /// 12 Bytes: rotation (RPYxyz)
        /// </summary>
        /// <param name="iCmd"></param>
        /// <param name="iCh"></param>
        /// <returns></returns>
        public bool ToolChangeCmd(Collision.sCollBuffCmdMultiChElem iCmd, int iCh)
        {
            // Applies one tool-change command to channel iCh. It picks the tool node and handles a
            // robot gripper pose, reads the tool data and positions the node, its tip frame and
            // holder STLs. It then hands the sizes to the scene. It returns false only when
            // SetToolData throws for a valid node whose tool type is non-zero. All other paths
            // return true, and exceptions elsewhere propagate.
            fb.InvokeSetMessage("Loading new tool...", "");
            int tNewToolIdx = -1;

            // Fixed byte offsets: int32 values at 0, 4 and 8, and a one-byte boolean at 12.
            int tToolIdent = BitConverter.ToInt32(iCmd.Data, 0);
            int tRoboGrip = BitConverter.ToInt32(iCmd.Data, 4);
            int tHldNo = BitConverter.ToInt32(iCmd.Data, 8);
            bool tRetract = BitConverter.ToBoolean(iCmd.Data, 12);

            float[] tTOffsValue = new float[3];
            float[] tROffsValue = new float[3];

            matH4 tToolOffsM = new matH4();
            bool toolOffs = false;

            /// Get tool offset values if the command carries some
            /// valid if z direction is negative
            if (Params.Channel[iCh].Type == Params.FormTypeEnum.Robot)
            {
                for (int i = 0; i < 3; i++)
                {
                    tTOffsValue[i] = BitConverter.ToSingle(iCmd.Data, i * 4 + 20);
                }
                for (int i = 0; i < 3; i++)
                {
                    tROffsValue[i] = BitConverter.ToSingle(iCmd.Data, i * 4 + 32);
                }
                toolOffs = true;
            }

            /// Get tool index based on WST index
            /// if WST == 0 the tool is defined by ProportoolWST index
            if (0 <= iCh && iCh < ChToolNodeIdx.Length && ChToolNodeIdx[iCh] != null)
            {
                int tPrevToolCode = ChLastToolCode[iCh];
                // A negative ident keeps the previous tool code.
                if (tToolIdent >= 0)
                    ChLastToolCode[iCh] = tToolIdent;


                // A channel with a single tool node uses it for any ident. With several nodes, the
                // ident is looked up first, then the previous code if it is above 0, and otherwise
                // -1. For example, with nodes for T1 and T2, ident 3 and previous code 2 select
                // the T2 node.
                if (ChToolNodeIdx[iCh].Count == 1)
                {
                    tNewToolIdx = ChToolNodeIdx[iCh].Values[0];
                }
                else if (ChToolNodeIdx[iCh].Count > 1)
                {
                    if (ChToolNodeIdx[iCh].TryGetValue(tToolIdent, out tNewToolIdx))
                    { }
                    else if (tPrevToolCode > 0)
                    {
                        if (!ChToolNodeIdx[iCh].TryGetValue(tPrevToolCode, out tNewToolIdx))
                            tNewToolIdx = -1;
                    }
                    else
                        tNewToolIdx = -1;
                }
                // Tip frames are swapped only when the index changes. A -1 on either side skips
                // that side.
                if (ChLastToolIdx[iCh] != tNewToolIdx)
                    ChangeActiveToolTempNode(ChLastToolIdx[iCh], tNewToolIdx);
                ChLastToolIdx[iCh] = tNewToolIdx;
            }
            // Preset for any non-negative ident. Idents above 0 overwrite it with the type read
            // from the tool table below.
            if (tToolIdent >= 0)
                ToolType = ToolSolid.eToolSolidType.EndMill;

            double tRgeo = 0, tSpindle = 0, tTxGeo = 0;
            int tNumbOfCuttingEdges = 0;
            double tDrillAngle = 0, tCleanLength = 0;
            bool bChangeToolOrigTransform = false;
            int tRoboRet = -99;
            matH4 ChToolOffs = new matH4();

            bool ApplyToolLengthtToNode = tToolIdent >= 0;

            //
            // Robot Gripper
            if (tRoboGrip >= 0)
            {
                fb.InvokeSetMessage("Loading new robot gripper base...");
                double[] tPos = new double[3];
                double[] tRot = new double[3];
                tRoboRet = ToolCompRobot.GetAll(iCh, tRoboGrip, ref tPos, ref tRot);
                matH4 tRT = vcalc.Homogenous_matrix(vcalc.RPY_xyz(tRot[0] * vcalc.Degree, tRot[1] * vcalc.Degree, tRot[2] * vcalc.Degree), tPos[0], tPos[1], tPos[2]);
                if (ToolNodeId.Length > tNewToolIdx && tNewToolIdx >= 0)
                {
                    matH4 vOrg = vHandler.GetNodeTransformation(ToolNodeId[tNewToolIdx]);
                    matH4 vNorm = tRT * OrigToolm[tNewToolIdx];
                    tToolOffsM = vNorm;
                    vHandler.SetNodeTransformation(ToolNodeId[tNewToolIdx], vNorm);
                }
                ApplyToolLengthtToNode = false; // because toolholder need tool length for correct display most likely
                // The ident becomes the holder number plus one, for example holder 2 gives 3. The
                // holder and data steps below then read tool-table entry 2 instead of the
                // commanded tool.
                tToolIdent = tHldNo + 1; //=> don't show a tool after robo gripper was set
            }

            //
            // Normal handling
            if (0 <= tNewToolIdx && tNewToolIdx < ToolNodeId.Length && ApplyToolLengthtToNode && OrigToolm != null)
            {
                vHandler.SetNodeTransformation(ToolNodeId[tNewToolIdx], OrigToolm[tNewToolIdx]);

                if (ToolTipNodeIdx.Count > 0 && tNewToolIdx >= 0 && ToolTipNodeIdx[tNewToolIdx] >= 0 && VisibleProps.VisibleCoordSys)
                {
                    bool TmpSetFrame = vNode.SetFramePlacement(ToolTipNodeIdx[tNewToolIdx], OrigToolm[tNewToolIdx]);
                }
            }

            //
            // Tool holder
            if (tToolIdent > 0)
            {
                fb.InvokeSetMessage("Loading new tool...", ToolType.ToString());

                // Writes the tool type straight into fToolType. The ident is 1-based, as in the
                // readers.
                tRoboRet = ToolSolid.GetAllData(iCh, tToolIdent - 1, ref fToolType, ref tRgeo, ref tTxGeo, ref tNumbOfCuttingEdges,
                    ref tDrillAngle, ref tSpindle, ref tCleanLength);

                // For robot bases and camera holders, the stored pose is multiplied onto the
                // node's current transformation. That is the original one restored above.
                if ((int)ToolType == (int)ToolSolid.eToolSolidType.RobotToolBase || (int)ToolType == (int)ToolSolid.eToolSolidType.eCameraHolder)
                {
                    double[] tPos = new double[3];
                    double[] tRot = new double[3];
                    tRoboRet = ToolCompRobot.GetAll(iCh, tToolIdent - 1, ref tPos, ref tRot);
                    matH4 tRT = vcalc.Homogenous_matrix(vcalc.RPY_xyz(tRot[0] * vcalc.Degree, tRot[1] * vcalc.Degree, tRot[2] * vcalc.Degree), tPos[0], tPos[1], tPos[2]);
                    if (0 <= tNewToolIdx && tNewToolIdx < ToolNodeId.Length && ToolNodeId[tNewToolIdx] >= 0)
                    {
                        matH4 vOrg = vHandler.GetNodeTransformation(ToolNodeId[tNewToolIdx]);
                        matH4 vNorm = vOrg * tRT;
                        vHandler.SetNodeTransformation(ToolNodeId[tNewToolIdx], vNorm);
                    }
                    ApplyToolLengthtToNode = false;
                }
            }

            /// Set dimension of tool
            uToolDataNET toolData = new uToolDataNET();

            //
            // Prepare tool node in system
            if (tToolIdent >= 0)
            {
                // The type is handed in so ReadToolData's reader choice sees it.
                toolData.ToolType = (eSolidToolTypeNET)ToolType;

                int tNodeID = -1;

                // With no tool node the ID stays -1. ReadToolComment then returns at once, but the
                // tool data is still read.
                if (0 <= tNewToolIdx && tNewToolIdx < ToolNodeId.Length)
                    if (ToolNodeId[tNewToolIdx] >= 0)
                        tNodeID = ToolNodeId[tNewToolIdx];

                tRoboRet = ReadToolData(iCh, tToolIdent, tNodeID, ref toolData);
            }

            //
            // Tool passing opt.
            if (0 <= tNewToolIdx && tNewToolIdx < ToolNodeId.Length)
            {
                matH4 vNewTrans = new matH4();

                // Add non-tool length offsets to position of symbol node
                if (tToolIdent >= 0)
                {
                    // Milling types 1 to 20 are offset only along Z by length plus wear. On lathe
                    // channels their X/Y/Z compensation also goes into vNewTrans. Types 21 to 1000
                    // use the lathe X/Y/Z compensation as the offset, and other types get none.
                    if (0 < (int)toolData.ToolType && (int)toolData.ToolType < 21) // End of milling tools
                    {
                        // Standard offset for a tool is only in Z direction
                        ChToolOffs.w.Z = toolData.tdm.oLGeom + toolData.tdm.oLWear;

                        if (Params.Channel[iCh].Type == Params.FormTypeEnum.Lathe)
                        {
                            vNewTrans = new matH4(toolData.tdl.valXgeo + toolData.tdl.valXwr, toolData.tdl.valYgeo + toolData.tdl.valYwr, toolData.tdl.valZgeo + toolData.tdl.valZwr);
                        }
                    }
                    else if (21 <= (int)toolData.ToolType && (int)toolData.ToolType < 1001)
                    {
                        ChToolOffs.w.X = toolData.tdl.valXgeo + toolData.tdl.valXwr;
                        ChToolOffs.w.Y = toolData.tdl.valYgeo + toolData.tdl.valYwr;
                        ChToolOffs.w.Z = toolData.tdl.valZgeo + toolData.tdl.valZwr;
                    }
                }

                /// Ch<Index><SR>(<T-Index>)
                if (!toolOffs)
                {
                    // Without command offsets, each base axis that is assigned (index >= 0) and
                    // reports status 1 replaces that offset component with its active length
                    // correction. For example, an AxBaseZ correction of 120 sets Z to 120 whatever
                    // the tool table says.
                    Positions.sAxisData tAd;
                    tAd = new Positions.sAxisData();
                    if (Params.Channel[iCh].AxBaseX >= 0) // => shaft in x-Direction
                    {
                        int tRet = Positions.GetAxisPosition(-1, Params.Channel[iCh].AxBaseX, ref tAd);
                        if (tRet == 1)
                            ChToolOffs.w.X = tAd.ActLengthCorr;
                    }

                    if (Params.Channel[iCh].AxBaseY >= 0) // => Shaft in y-Direction
                    {
                        int tRet = Positions.GetAxisPosition(-1, Params.Channel[iCh].AxBaseY, ref tAd);
                        if (tRet == 1)
                            ChToolOffs.w.Y = tAd.ActLengthCorr;
                    }

                    if (Params.Channel[iCh].AxBaseZ >= 0) // => Shaft in z-Direction
                    {
                        int tRet = Positions.GetAxisPosition(-1, Params.Channel[iCh].AxBaseZ, ref tAd);
                        if (tRet == 1)
                            ChToolOffs.w.Z = tAd.ActLengthCorr;
                    }
                }
                // Unknown directions fall back to -Z. The returned array is new on every call, so
                // inverting it in place below is local to this command.
                double[] ChToolDir = GetToolDirLathe(toolData);
                if (ChToolDir == null)
                {
                    ChToolDir = new double[3] { 0, 0, -1 };
                }

                /// invert tool direction if the command carries one tool
                if (toolOffs)
                {
                    for (int i = 0; i < 3; i++)
                        ChToolDir[i] = -1 * ChToolDir[i];
                }

                if (ChToolDir != null)
                {
                    vHandler.SetToolDir(ChToolDir, ToolNodeId[tNewToolIdx]);
                }
                // Runs only when tip frames exist and this tool index has one.
                if (ToolTipNodeIdx.Count > 0 && tNewToolIdx >= 0 && ToolTipNodeIdx[tNewToolIdx] >= 0)
                {
                    // For milling tools on non-lathe channels, vNewTrans is a default matrix, so
                    // vOrg starts from the captured transformation.
                    matH4 vOrg = OrigToolm[tNewToolIdx] * vNewTrans.Inverse();

                    if (tToolIdent >= 0)
                    {
                        if (21 <= (int)toolData.ToolType && (int)toolData.ToolType < 1001) // Lathe tool
                        {
                            // Lathe tools replace vOrg entirely with the transform built from
                            // their compensation, direction and holder.
                            vOrg = GetLatheToolTrafo(toolData);
                        }
                        else if (Params.Channel[iCh].Type == Params.FormTypeEnum.Lathe) // combi => lathe
                        {
                            // Milling tools on a lathe channel are moved back by the absolute
                            // offset along the axis the direction points on. For example,
                            // direction (0,0,-1) and an offset Z of -50 raise vOrg.w.Z by 50.
                            if (ChToolDir[0] != 0) // X dir
                                vOrg.w.X = vOrg.w.X - Math.Sign(ChToolDir[0]) * Math.Abs(vNewTrans.w.X);
                            else if (ChToolDir[2] != 0) // Z dir
                                vOrg.w.Z = vOrg.w.Z - Math.Sign(ChToolDir[2]) * Math.Abs(vNewTrans.w.Z);
                        }
                        vHandler.SetNodeTransformation(ToolNodeId[tNewToolIdx], tToolOffsM * vOrg);
                    }
                    else
                        vOrg = vHandler.GetNodeTransformation(ToolNodeId[tNewToolIdx]);

                    int nodeID = -1;
                    // Follows the first child three levels down. If any level is empty, a default
                    // matrix is used instead of that node's transformation.
                    int[] CIDs = vHandler.GetChildrenNodeIDs(ToolNodeId[tNewToolIdx]);
                    if (CIDs.Length != 0)
                    {
                        int[] childChildIDs = vHandler.GetChildrenNodeIDs(CIDs[0]);
                        if (childChildIDs.Length != 0)
                        {
                            int[] childChildChildIDs = vHandler.GetChildrenNodeIDs(childChildIDs[0]);
                            if (childChildChildIDs.Length != 0)
                                nodeID = childChildChildIDs[0];
                        }
                    }
                    matH4 first_to_last_mtx;
                    if (nodeID != -1)
                    {
                        first_to_last_mtx = vHandler.GetNodeTransformation(nodeID);
                    }
                    else
                        first_to_last_mtx = new matH4();

                    matH4 last_to_first_mtx = first_to_last_mtx.Inverse();
                    matH4 RotMtxUp2Down = new matH4(vecH4.Direction(0, 1, 0), Math.PI);

                    if (toolOffs)
                        RotMtxUp2Down = new matH4();
                    // The two half-turns about Y around ChToolOffs amount to a translation with
                    // its X and Z negated. For example, a Z offset of 100 places the tip frame at
                    // Z -100 within the rest of the chain. The frame is expressed relative to the
                    // tool node by undoing vOrg and the descendant transformation.
                    matH4 _vNewTrans = last_to_first_mtx * vOrg.Inverse() * RotMtxUp2Down * ChToolOffs * RotMtxUp2Down;
                    bool bSetNode = vNode.SetFramePlacement(ToolTipNodeIdx[tNewToolIdx], _vNewTrans);
                    //
                    // Set Tool Holder pos
                    matH4 vOrgTr = vcalc.MatrixT(vOrg.w.X, vOrg.w.Y, vOrg.w.Z);
                    SetToolHolderPos(tNewToolIdx, vOrgTr * first_to_last_mtx * RotMtxUp2Down, toolData.ToolType);
                }


                if (tToolIdent >= 0)
                {
                    // The uint cast means a negative enum value would also count as a defined tool
                    // here.
                    if ((uint)toolData.ToolType > 0)
                    {
                        // A spindle needs to be defined to prevent rounding errors in 3D view using a NT-FF tool
                        if (toolData.ToolType == eSolidToolTypeNET.Solid_Probe && AlnoTo.Common.State.RtInfo.EmType <= AlnoTo.Direct.Common.State.EmTypes.eAC840D && toolData.tdm.oLGeom > toolData.tdm.oCutLength)
                            toolData.tdm.oLGeom -= toolData.tdm.oCutLength;

                        /// Check for tools with length null
                        if (0 < (int)toolData.ToolType && (int)toolData.ToolType < 21)
                        {
                            // Zero milling sizes become 0.001. Lathe fields were already given
                            // minimums by ReadToolDataLathe.
                            if (toolData.tdm.oRGeom == 0)
                                toolData.tdm.oRGeom = 0.001;

                            if (toolData.tdm.oLGeom == 0)
                                toolData.tdm.oLGeom = 0.001;

                            if (toolData.tdm.oCutLength == 0)
                                toolData.tdm.oCutLength = 0.001;

                            if (toolData.tdm.oShankDiam == 0)
                                toolData.tdm.oShankDiam = 0.001;
                        }

                        try
                        {
                            vHandler.SetToolData(toolData, ToolNodeId[tNewToolIdx]);
                            bChangeToolOrigTransform = true;
                        }
                        catch (Exception ex)
                        {
                            // The exception text is cut after the "SetToolDatat!" marker when it
                            // is present. Otherwise the full message is shown.
                            string expStr = "SetToolDatat!";
                            int exStart = ex.Message.IndexOf(expStr);
                            string err = ex.Message;
                            if (exStart >= 0)
                                err = err.Remove(0, exStart + expStr.Length);
                            fb.InvokeSetMessage("ToolError: " + err, "");
                        }
                        // Stored even when SetToolData failed, so SetToolScale works from these
                        // values.
                        ToolNodeActTool[ToolNodeId[tNewToolIdx]] = toolData;
                    }
                    else
                    {
                        // no tool defined by tool key
                        // if no tool length available the tool is nothing, this means default is pre-selected as room facility (ToolKey=0) 
                        toolData.ToolType = eSolidToolTypeNET.Solid_EndMill;
                        // Type 0 loads a minimal end mill of 0.001 in every size and marks the
                        // node as having no tool.
                        toolData.tdm.oCutLength = 0.001;
                        toolData.tdm.oLGeom = 0.001;
                        toolData.tdm.oRGeom = 0.001;
                        toolData.tdm.oLWear = 0;
                        toolData.tdm.oRWear = 0;
                        toolData.tdm.oShankDiam = 0.001;

                        vHandler.SetToolData(toolData, ToolNodeId[tNewToolIdx]);
                        ToolNodeActTool[ToolNodeId[tNewToolIdx]] = null;

                        bChangeToolOrigTransform = true;
                    }
                }
                else
                    bChangeToolOrigTransform = true;
            }
            else
            {
                bChangeToolOrigTransform = true;
            }
            if (tToolIdent >= 0)
            {
                // Workpiece-tool collision is switched on only while a probe is loaded.
                if (toolData.ToolType == eSolidToolTypeNET.Solid_Probe)
                    vHandler.ActivateWorkpieceToolCollision = true;
                else
                    vHandler.ActivateWorkpieceToolCollision = false;
                if (iCh >= 0 && iCh < LastTisProbe.Length)
                    LastTisProbe[iCh] = toolData.ToolType == eSolidToolTypeNET.Solid_Probe;
            }
            return bChangeToolOrigTransform;
        }

        public void RefreshMachMoved()
        {
            // Sends only probes whose touched flag differs from the last Step: 0 when newly
            // touched and 1 when released. Probes without a button index (-1) are skipped. Call it
            // before Step, which makes both lists equal.
            for (int i = 0; i < ToolMeasList.Count; i++)
            {
                // if data changed, send it to sw-machine
                if (ToolMeasList[i] != LastToolMeasList[i])
                {
                    int tChIdx = ToolProbePid[i];
                    int tVal = 1;
                    if (ToolMeasList[i])
                        tVal = 0;
                    if (tChIdx > -1)
                        AlnoTo.Direct.Common.SwMachineKeyb.SetTouchBtn(tChIdx, tVal);
                }
            }
        }

        public void Step()
        {
            // Latches the current touch flags as previous, so RefreshMachMoved sends each change
            // once.
            for (int i = 0; i < ToolMeasList.Count; i++)
            {
                LastToolMeasList[i] = ToolMeasList[i];
            }
        }

        /// <summary>
        /// tCollID1 and tCollID2 starts from 0 - like all GLvisualizer scene node IDs
        /// Returns directly related WorkStationIndex, could be used for manual outside handling
        /// </summary>
        /// <param name="iCollID1"></param>
        /// <param name="iCollID2"></param>
        public bool CollisionWithTool(int iCollID1, int iCollID2, ref bool rToolColl) // 1 axis M|C, 2 valid collisions without axes
        {
            // rToolColl is in and out, and a true input breaks the channel loop at once. Each
            // channel with a tool code resolves its active tool node, using the only node or the
            // one keyed by the code. A match with either collision ID sets rToolColl. A hit on the
            // first probe also sets it when that probe is a MeasProbe. The method returns true
            // only when rToolColl ends up true and the first probe is one of the IDs. Every probe
            // matching an ID is then marked touched.
            bool tRet = false;

            /// Check if the current selected tool was hit
            for (int i = 0; i < ChLastToolCode.Length; i++)
            {
                int ToolIdx = -1;
                if (ChLastToolCode[i] > -1)
                {
                    if (ChToolNodeIdx[i] != null)
                    {
                        if (ChToolNodeIdx[i].Count == 1)
                            ToolIdx = ChToolNodeIdx[i].Values[0];
                        else if (!ChToolNodeIdx[i].TryGetValue(ChLastToolCode[i], out ToolIdx))
                            ToolIdx = -1;
                    }
                    // ToolIdx switches from an index into ToolNodeId to a node ID here. Only in
                    // that form is it compared with the collision IDs.
                    if (ToolIdx >= 0 && ToolIdx < ToolNodeId.Length)
                        ToolIdx = ToolNodeId[ToolIdx];
                }
                if (!rToolColl && (iCollID1 == ToolIdx || iCollID2 == ToolIdx))
                    rToolColl = true;
                if (rToolColl)
                {
                    break;
                }
            }

            /// Check if the current selected probe was hit
            /// The tool is the complete node including tip
            if (ToolProbeNodeId.Count > 0 && (iCollID1 == ToolProbeNodeId[0] || iCollID2 == ToolProbeNodeId[0]))
            {
                if (!rToolColl && !MeasProbeIsToolOrWP[0])
                    rToolColl = true;
            }

            /// Check if all probes where hit
            if (ToolProbeNodeId.Count > 0 & rToolColl)
            {
                if (ToolProbeNodeId.Count > 0 && (iCollID1 == ToolProbeNodeId[0] || iCollID2 == ToolProbeNodeId[0]))
                {
                    tRet = true;
                }
            }
            // Example: the pair is (active tool node, second probe). rToolColl becomes true, the
            // return stays false and ToolMeasList[1] becomes true.
            if (ToolProbeNodeId.Count > 0 & rToolColl)
            {
                for (int i = 0; i < ToolMeasList.Count; i++)
                {
                    if (ToolProbeNodeId.Count <= i)
                    {
                        break;
                    }
                    if (iCollID1 == ToolProbeNodeId[i] || iCollID2 == ToolProbeNodeId[i])
                        ToolMeasList[i] = true;
                }
            }
            return tRet;
        }

        public int GetActToolNodeID(int channel)
        {
            // Returns -1 when the channel has no active tool. The channel must lie in 0 to 7.
            int tIdx = ChLastToolIdx[channel];
            if (tIdx > -1)
                return ToolNodeId[tIdx];
            else
                return -1;
        }

        public SortedList<int, int> GetToolNodeIDxIdx()
        {
            // Maps tool node ID to tip frame handle, only for nodes that have a frame. Two equal
            // node IDs would make Add throw.
            SortedList<int, int> Ret = new SortedList<int, int>();

            for (int i = 0; i < ToolNodeId.Length; i++)
            {
                if (ToolTipNodeIdx.Count > i)
                    Ret.Add(ToolNodeId[i], ToolTipNodeIdx[i]);
            }

            return Ret;
        }

        public int[] GetActToolIdxs()
        {
            // A copy, so callers cannot alter the channel state.
            return (int[])ChLastToolIdx.Clone();
        }

        public void SetTempNodeVisible(int iVisibleEditorToolID)
        {
            // Skips the node with the given ID. With coordinate systems hidden, all other frames
            // are deactivated. With them shown, only frames of tools active on some channel are
            // activated, and the rest are left as they are.
            bool ok = false;
            for (int i = 0; i < ToolTipNodeIdx.Count; i++)
            {
                if (ToolTipNodeIdx[i] >= 0 && ToolNodeId[i] != iVisibleEditorToolID)
                {
                    if (!VisibleProps.VisibleCoordSys || ChLastToolIdx.Contains(i))
                        ok = vNode.ActivateFrameNode(ToolTipNodeIdx[i], VisibleProps.VisibleCoordSys);
                }
            }
        }

        public void ResetToolMeas()
        {
            for (int i = 0; i < ToolMeasList.Count; i++)
                ToolMeasList[i] = false;
        }

        /// <summary>
        /// Scale tool if value is given => short version to scale ball end tool containing spherical part
        /// </summary>
        /// <param name="iToolNodeID"></param>
        /// <param name="iScaleReduce"></param>
        public void SetToolScale(int iToolNodeID, bool iScaleReduce)
        {
            // Restores unit scale when no reduction is asked for. A reduction applies only when
            // the current scale is exactly unit, so repeated calls do not compound, and any other
            // scale returns without change. Milling types shrink Z by (L - 0.1) / L and X and Y by
            // (R - 0.1) / R. For example, L 50 gives 0.998 and R 5 gives 0.98. Types 21 to 29
            // scale uniformly by 1 - 0.1 / valZgeo, for example 0.9975 for valZgeo 40.
            double[] scaleArr = (double[])NormalScale.Clone();
            if (iScaleReduce)
            {
                double[] curScale = vHandler.GetCollidingGeometryScale(iToolNodeID);
                if (curScale != null && curScale.Length == 3 && curScale[0] == 1 && curScale[1] == 1 && curScale[2] == 1)
                {
                    double tDist = 0.1;
                    if (ToolNodeActTool[iToolNodeID] != null)
                    {
                        eSolidToolTypeNET toolType = ToolNodeActTool[iToolNodeID].ToolType;
                        if (1 <= (int)toolType && (int)toolType < 21)
                        {
                            // A length or radius not above tDist keeps its unit scale.
                            if (ToolNodeActTool[iToolNodeID].tdm.oLGeom > tDist)
                                scaleArr[2] = (ToolNodeActTool[iToolNodeID].tdm.oLGeom - tDist) / ToolNodeActTool[iToolNodeID].tdm.oLGeom;
                            if (ToolNodeActTool[iToolNodeID].tdm.oRGeom > tDist)
                                scaleArr[1] = scaleArr[0] = (ToolNodeActTool[iToolNodeID].tdm.oRGeom - tDist) / ToolNodeActTool[iToolNodeID].tdm.oRGeom;
                        }
                        else if (21 <= (int)toolType && (int)toolType <= 29)
                        {
                            if (Math.Abs(ToolNodeActTool[iToolNodeID].tdl.valZgeo) > tDist)
                                scaleArr[2] = scaleArr[1] = scaleArr[0] = 1 - tDist / (ToolNodeActTool[iToolNodeID].tdl.valZgeo);
                        }
                    }
                }
                else return;
            }
            // The tool-stock collision geometry is refreshed after every scale change.
            vHandler.SetCollidingGeometryScale(iToolNodeID, scaleArr);
            vHandler.UpdateToolStockCollisionGeometry();
        }

        private double[] GetToolDirLathe(uToolDataNET iTool)
        {
            // Maps the scene's lathe direction to a tool direction vector. XPos and TurnZ both
            // give -Z, YPos gives +Z, XNeg gives -X and YNeg gives +X. Other directions return
            // null, which ToolChangeCmd replaces with -Z.
            switch (iTool.tdl.oToolDir)
            {
                case eSolidToolDirNET.Solid_DirXPos:
                    return new double[] { 0, 0, -1 };
                case eSolidToolDirNET.Solid_DirXNeg:
                    return new double[] { -1, 0, 0 };
                case eSolidToolDirNET.Solid_DirYPos:
                    return new double[] { 0, 0, 1 };
                case eSolidToolDirNET.Solid_DirYNeg:
                    return new double[] { 1, 0, 0 };
                case eSolidToolDirNET.Solid_DirTurnZ:
                    return new double[] { 0, 0, -1 };
                default:
                    break;
            }
            return null;
        }

        private double[] GetToolDirLathe(ToolSolidLathe.eSolidToolDir iToolDir)
        {
            // Same mapping for the API's direction enum. Axial and unknown values return null.
            switch (iToolDir)
            {
                case ToolSolidLathe.eSolidToolDir.Radial:
                    return new double[] { 0, 0, -1 };
                case ToolSolidLathe.eSolidToolDir.RadialBack:
                    return new double[] { -1, 0, 0 };
                case ToolSolidLathe.eSolidToolDir.eMainDirYPos:
                    return new double[] { 0, 0, 1 };
                case ToolSolidLathe.eSolidToolDir.eMainDirYNeg:
                    return new double[] { 1, 0, 0 };
                case ToolSolidLathe.eSolidToolDir.Axial:
                    break;
                default:
                    break;
            }
            return null;
        }

        private matH4 GetLatheToolTrafo(uToolDataNET iTool)
        {
            // Sums geometry and wear per axis into the tip position, then zeroes those fields on
            // iTool. The result is a translation of (-X, +Y, -Z) times the direction rotation
            // times the holder or Qval rotation. For example, a tip at (10, 0, -30) becomes the
            // translation (-10, 0, 30).
            double[] TpW = new double[3] {
                iTool.tdl.valXgeo + iTool.tdl.valXwr,
                iTool.tdl.valYgeo + iTool.tdl.valYwr,
                iTool.tdl.valZgeo + iTool.tdl.valZwr
            };
            iTool.tdl.valXgeo = iTool.tdl.valXwr = 0;
            iTool.tdl.valYgeo = iTool.tdl.valYwr = 0;
            iTool.tdl.valZgeo = iTool.tdl.valZwr = 0;

            matH4 QvalRotMat = new matH4();
            matH4 DirToOrigin = new matH4();
            // Types 23 to 26 preset DirToOrigin and use the groove rotation. The switch below
            // overwrites the preset for XPos, YPos and YNeg, so it survives only for XNeg and
            // other directions.
            if (23 <= (int)iTool.ToolType && (int)iTool.ToolType <= 26) // Grooving, crowning or cut-off
            {
                DirToOrigin = new matH4(vecH4.Direction(0, 1, 0), -Math.PI / 2) * new matH4(vecH4.Direction(0, 0, 1), -Math.PI / 2);

                QvalRotMat = GetGrooveRotMat(iTool.tdl.Qval, iTool.tdl.oToolDir);
            }
            else
            {
                // Other lathe types take their rotation from the holder type.
                QvalRotMat = GetQValRotMat(iTool.tdl); // + DirMat => dual for grooving
            }
            switch (iTool.tdl.oToolDir)
            {
                case eSolidToolDirNET.Solid_DirXPos:
                    DirToOrigin = new matH4(vecH4.Direction(0, 1, 0), -Math.PI / 2); 
                    break;
                case eSolidToolDirNET.Solid_DirXNeg:
                    // no change needed
                    break;
                case eSolidToolDirNET.Solid_DirYPos:
                    DirToOrigin = new matH4(vecH4.Direction(0, 1, 0), Math.PI / 2);
                    break;
                case eSolidToolDirNET.Solid_DirYNeg:
                    DirToOrigin = new matH4(vecH4.Direction(0, 1,0), Math.PI);
                    break;
                default:
                    break;
            }
            matH4 TMat = new matH4(-TpW[0], +TpW[1], -TpW[2]); // Because 3D handles Y -X of programmed geometry
            return TMat * DirToOrigin * QvalRotMat;
        }
        /// <summary>
        /// Lathe / robot tool trafo
        /// </summary>
        /// <param name="iQVal"></param>
        /// <returns></returns>
        private matH4 GetQValRotMat(int iQVal)
        {
            // Cases 0, 3, 9 and any unknown value give the default matrix, and 1 gives a half-turn
            // about Y. Case 2 builds a matrix whose first axis is (-1, 0, 0), mirroring X, and 4
            // follows that mirror with a half-turn. Cases 5 to 8 turn about Y by 3/4 pi, -3/4 pi,
            // -pi/4 and pi/4.
            switch (iQVal)
            {
                case 0: // Operator 0
                    return new matH4();
                case 1: // Operator 1
                    return new matH4(vecH4.Direction(0, 1, 0), Math.PI);
                case 2: // Operator 2
                    return new matH4(vecH4.Direction(-1, 0, 0), vecH4.Direction(0, 1, 0), vecH4.Direction(0, 0, 1), vecH4.Position(0, 0, 0));
                case 3: // Operator 3
                    return new matH4();
                case 4: // Operator 4
                    return new matH4(vecH4.Direction(-1, 0, 0), vecH4.Direction(0, 1, 0), vecH4.Direction(0, 0, 1), vecH4.Position(0, 0, 0)) * new matH4(vecH4.Direction(0, 1, 0), Math.PI);
                case 5: // Operator 5 => Lathe turn tool "attached" but reverse
                    return new matH4(vecH4.Direction(0, 1, 0), (3.0 / 4.0 * Math.PI));
                case 6: // Operator 6 => Lathe turn tool "attached" but reverse
                    return new matH4(vecH4.Direction(0, 1, 0), (-3.0 / 4.0 * Math.PI));
                case 7: // Operator 7 => Lathe turn tool "attached" but reverse
                    return new matH4(vecH4.Direction(0, 1, 0), -Math.PI / 4);
                case 8: // Operator 8 => Lathe turn tool "attached" but reverse
                    return new matH4(vecH4.Direction(0, 1, 0), Math.PI / 4);
                case 9: // Operator 9
                    return new matH4();
                default:
                    return new matH4();
            }
        }

        /// <summary>
        /// Lathe tool trafo
        /// </summary>
        /// <param name="toolVal"></param>
        /// <returns></returns>
        private matH4 GetQValRotMat(ToolDataLatheNET toolVal)
        {
            // The choice depends on the holder type only. The listed holders get a matrix with the
            // Y and Z axes negated, while Holder_Up and any other type get the default matrix.
            switch (toolVal.oHolderType)
            {
                case eToolHolderTypeNET.Holder_None:
                case eToolHolderTypeNET.Holder_Default:
                case eToolHolderTypeNET.Holder_GenericA:
                case eToolHolderTypeNET.Holder_GenericB:
                case eToolHolderTypeNET.Holder_GenericC:
                case eToolHolderTypeNET.Holder_GenericD:
                case eToolHolderTypeNET.Holder_GenericE:
                case eToolHolderTypeNET.Holder_GenericF:
                case eToolHolderTypeNET.Holder_GenericG:
                case eToolHolderTypeNET.Holder_Drill:
                case eToolHolderTypeNET.Holder_Side:
                case eToolHolderTypeNET.Holder_Tapping:
                    return new matH4(vecH4.Direction(1, 0, 0), vecH4.Direction(0, -1, 0), vecH4.Direction(0, 0, -1), vecH4.Position(0, 0, 0));
                case eToolHolderTypeNET.Holder_Up:
                    return new matH4();
                default:
                    return new matH4();
            }
        }

        private matH4 GetGrooveRotMat(int iQVal, eSolidToolDirNET iToolDir)
        {
            // XPos and YPos add an X mirror and a -pi/2 turn about Y after the Qval rotation. XNeg
            // and YNeg use the Qval rotation alone, and TurnZ or any other direction ignores Qval.
            matH4 _qvalRotMat = GetQValRotMat(iQVal);
            switch (iToolDir)
            {
                case eSolidToolDirNET.Solid_DirXPos:
                    return _qvalRotMat * new matH4(vecH4.Direction(-1, 0, 0), vecH4.Direction(0, 1, 0), vecH4.Direction(0, 0, 1), vecH4.Position(0, 0, 0)) * new matH4(vecH4.Direction(0, 1, 0), -Math.PI / 2);
                case eSolidToolDirNET.Solid_DirXNeg:
                    return _qvalRotMat;
                case eSolidToolDirNET.Solid_DirYPos:
                    return _qvalRotMat * new matH4(vecH4.Direction(-1, 0, 0), vecH4.Direction(0, 1, 0), vecH4.Direction(0, 0, 1), vecH4.Position(0, 0, 0)) * new matH4(vecH4.Direction(0, 1, 0), -Math.PI / 2);
                case eSolidToolDirNET.Solid_DirYNeg:
                    return _qvalRotMat;
                case eSolidToolDirNET.Solid_DirTurnZ:
                    return new matH4();
                default:
                    return new matH4();
            }
        }

        private void SetToolHolderPos(int iToolIdx, matH4 iTNodeTrafo, eSolidToolTypeNET iToolType)
        {
            // Indexing throws for a node without a holder record. The rigid body comes from the
            // record's LinkID. Each STL gets a target matrix relative to that body: holder and
            // unnamed files follow the tool node's parent in world space, shafts add the given
            // tool transform on top, and arbors keep their matrix. Changed STLs are moved, and the
            // graph and collision scene are rebuilt once after the loop.
            ToolHolders tmpHolderInfo = THolderInfo[ToolNodeId[iToolIdx]];
            if (tmpHolderInfo != null)
            {
                RIGID_BODY_NET_2 tTRB = vLoader.GetRigidBody(tmpHolderInfo.LinkID);
                STL_GEOM_NET_2[] tSTLs = tTRB.RB_STLGeoms;
                bool tRebuild = false;
                if (tTRB != null && tSTLs.Length != 0)
                {
                    for (int i = 0; i < tSTLs.Length; i++)
                    {
                        matH4 refTrans = tSTLs[i].STL_Mx;
                        switch (ToolHolders.DecodeType(tSTLs[i].STL_Path))
                        {
                            case eHolderType.Undefined:
                                refTrans = tTRB.World_Trafo.Inverse() * vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(ToolNodeId[iToolIdx]));
                                break;
                            case eHolderType.Holder:
                                refTrans = tTRB.World_Trafo.Inverse() * vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(ToolNodeId[iToolIdx]));
                                break;
                            case eHolderType.Shaft:
                                refTrans = tTRB.World_Trafo.Inverse() * vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(ToolNodeId[iToolIdx])) * iTNodeTrafo;
                                break;
                            case eHolderType.Arbor:
                                break;
                            default:
                                break;
                        }


                        // TransformCalc compares the translation and the RPY values, so a change
                        // in either moves the STL.
                        if (TransformCalc.MatrToRpy(tSTLs[i].STL_Mx) != TransformCalc.MatrToRpy(refTrans))
                        {
                            tSTLs[i].ChangeMatrix(refTrans);
                            tRebuild = true;
                        }
                    }
                }
                if (tRebuild)
                {
                    vLoader.RebuildRigidBodyGraph();
                    vHandler.RebuildCollisionScene();
                }
            }
        }

        #region Temp nodes for selected tool axis
        private void LoadToolIDs()
        {
            // Creates one hidden frame per tool node, with a size argument of 100, placed at a
            // default matrix. The handles are kept in ToolNodeId order, which the tool index
            // lookups rely on.
            matH4 tHTrafo = new matH4();

            // Load Space for # Tools IDs
            ToolTipNodeIdx.Clear();
            for (int i = 0; i < ToolNodeId.Length; i++)
            {
                ToolTipNodeIdx.Add(vNode.AddFrame(ToolNodeId[i], 100));
                bool ok = vNode.SetFramePlacement(ToolTipNodeIdx[i], tHTrafo);
                ok = vNode.ActivateFrameNode(ToolTipNodeIdx[i], false);
            }
        }

        private void ChangeActiveToolTempNode(int iPrevToolIdx, int iNewToolIdx)
        {
            // Hides the previous tool's tip frame and shows the new one only while coordinate
            // systems are visible. A -1 on either side is skipped.
            if (iPrevToolIdx > -1)
                vNode.ActivateFrameNode(ToolTipNodeIdx[iPrevToolIdx], false);
            if (iNewToolIdx > -1)
                vNode.ActivateFrameNode(ToolTipNodeIdx[iNewToolIdx], VisibleProps.VisibleCoordSys);
        }
        #endregion

        private void CheckUnknownToolMill(ref uToolDataNET oToolData)
        {
            //
            // Some unknown tool checks taken care about
            if (oToolData.ToolType == eSolidToolTypeNET.Solid_Drilltap90)
            {
                oToolData.ToolType = eSolidToolTypeNET.Solid_Drilltap;
                oToolData.tdm.oShankDiam = (oToolData.tdm.oRGeom + oToolData.tdm.oRWear) * 2;
                oToolData.tdm.oRGeom = oToolData.tdm.oRGeom * 0.9;
            }
            else if (oToolData.ToolType == eSolidToolTypeNET.Solid_Drill) // Drilling tool
            {
                // Builds the drill tip cone and clamps the cut length to where the cone reaches
                // the centre. Backward example: R 5, length 8, angle 90 give a half-angle tangent
                // of 1. Then oddDia = 10 - 16 = -6 and the clamp length is 10 / 2 / 1 = 5, so the
                // length becomes 5. The positive angle gives RGeom 5, and the cut length is then
                // halved to 2.5.
                double tDia = (oToolData.tdm.oRGeom + oToolData.tdm.oRWear) * 2;
                double oddDia = tDia;
                double cDrillAngle = oToolData.tdm.oDrillAngle; // Store original value, .oDrillAngle is not always set in comparison to oCutLength/oCleanLength
                double drillAngleAdd = oToolData.tdm.oCutLength * Math.Tan(((double)cDrillAngle / 2 * Math.PI / 180));
                double drillCutlength = oToolData.tdm.oCutLength;
                // A negative length computes tDia from the unchanged diameter and keeps the length
                // itself as the clamp.
                if (oToolData.tdm.oCutLength < 0) // Forward
                {
                    oddDia = tDia;

                    if (cDrillAngle >= 0) // Positive direction
                        tDia = tDia - 2 * drillAngleAdd;
                    else // Negative direction => drill tip starts at high diameter
                        tDia = tDia + 2 * drillAngleAdd;
                }
                else // Backward
                {
                    if (cDrillAngle >= 0) // Positive direction
                        oddDia = tDia - 2 * drillAngleAdd;
                    else // Negative direction => drill tip starts at high diameter
                        oddDia = tDia + 2 * drillAngleAdd;
                    drillCutlength = tDia / 2 / Math.Tan(((double)cDrillAngle / 2 * Math.PI / 180));

                }


                if (drillCutlength < 0) drillCutlength = -1 * drillCutlength;

                if (Math.Abs(oToolData.tdm.oCutLength) > drillCutlength)
                {
                    if (oToolData.tdm.oCutLength < 0)
                        oToolData.tdm.oCutLength = -drillCutlength;
                    else
                        oToolData.tdm.oCutLength = drillCutlength;
                }

                // A negative angle takes the radius from oddDia, with at least 0.001 for the
                // diameter. A positive one takes it from tDia, and wear is zeroed either way.
                if (oToolData.tdm.oDrillAngle < 0) // Negative
                {
                    if (oddDia < 0) oddDia = 0.001;
                    oToolData.tdm.oRGeom = oddDia / 2;
                    oToolData.tdm.oRWear = 0;
                }
                else // Positive
                {
                    oToolData.tdm.oRGeom = tDia / 2;
                    oToolData.tdm.oRWear = 0;
                }
                oToolData.tdm.oCutLength = oToolData.tdm.oCutLength / 2;

            }
            else if (oToolData.ToolType == eSolidToolTypeNET.Solid_CustDrill) // Drilling tool
            {
                // Custom drills are shown as end mills with a shank at 90 % of RGeom.
                oToolData.ToolType = eSolidToolTypeNET.Solid_EndMill;
                oToolData.tdm.oShankDiam = oToolData.tdm.oRGeom * 0.9;
            }
            else if (oToolData.ToolType == eSolidToolTypeNET.Solid_TaperMill) // Countersink 
            {
                oToolData.ToolType = eSolidToolTypeNET.Solid_Drill;
                // The countersink becomes a drill with a doubled angle, using half the length for
                // the cone. Example: R 5, angle 90, length 4 and LGeom 50 give L_ 2 and b_ 2, so
                // oddDia2 = 6. The shank is capped at 6, LGeom becomes 48, RGeom 3, the angle -180
                // and the cut length 1. A negative length widens oddDia instead and leaves oddDia2
                // at the full diameter.
                double tDia = (oToolData.tdm.oRGeom + oToolData.tdm.oRWear) * 2;
                double oddAngle = Math.Abs(oToolData.tdm.oDrillAngle) / 2;
                double oddDia = tDia;
                double oddDia2 = tDia;

                bool bNeg = oToolData.tdm.oCutLength < 0;

                double L_ = Math.Abs(oToolData.tdm.oCutLength);

                oToolData.tdm.oDrillAngle *= 2;
                L_ /= 2; // Only half included

                double b_ = L_ / Math.Tan((double)((double)oddAngle * Math.PI / 180));

                if (bNeg)
                    oddDia = tDia + 2 * b_;
                else
                    oddDia2 = tDia - 2 * b_;

                if (oToolData.tdm.oShankDiam > oddDia2)
                    oToolData.tdm.oShankDiam = oddDia2;
                // A negative doubled angle takes the radius from oddDia and is made positive. A
                // positive one shortens LGeom by L_, takes the radius from oddDia2 and is made
                // negative.
                if (oToolData.tdm.oDrillAngle < 0) // Negative
                {
                    oToolData.tdm.oRWear = 0;
                    oToolData.tdm.oRGeom = oddDia / 2 - oToolData.tdm.oRWear;
                    if (oToolData.tdm.oDrillAngle < 0) oToolData.tdm.oDrillAngle = -1 * oToolData.tdm.oDrillAngle;
                }
                else // Positive
                {
                    oToolData.tdm.oRWear = 0;
                    oToolData.tdm.oLGeom = oToolData.tdm.oLGeom - L_;
                    oToolData.tdm.oRGeom = oddDia2 / 2 - oToolData.tdm.oRWear;
                    if (oToolData.tdm.oDrillAngle > 0) oToolData.tdm.oDrillAngle = -1 * oToolData.tdm.oDrillAngle;
                }

                L_ /= 2;
                oToolData.tdm.oCutLength = L_;
            }
        }
    }
}
