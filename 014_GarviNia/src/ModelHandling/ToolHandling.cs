/*
 * Connects the controller's tool tables to the 3D scene. It finds tool and probe nodes by their
 * names, and on each tool change command it reads the tool's geometry and compensation, places the
 * tool node, its tip frame and its holder STL parts, and pushes the tool solid to the collision
 * scene when it differs from the cached one. Init must run first to take the scene handler,
 * loader, frame handler, feedback and sync command; Start then builds the per-channel tool index
 * maps and one tip frame per tool node. ToolChangeCmd stores a last tool code and index per
 * channel, which CollisionWithTool, GetActToolNodeID and GetActiveChToolsProbeId read later. Probe
 * hits flow from CollisionWithTool into ToolMeasList, RefreshMachMoved reports changes as touch
 * buttons, and Step stores the current state as the previous one.
 */
using GLVisualizerNET;
using AlnoTo.Direct;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.Channel.Collision;
using AlnoTo.Direct.Common;
using AlnoTo.Parameters;
using GarviNia.ModelHandling.ModelItems;
using GarviNia.ModelOperations;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Direct = AlnoTo.Direct;

namespace GarviNia.ModelHandling
{
    // toolHandling
    class ToolHandling
    {
        #region ENUMS
        /// <summary>
        /// Kind of holder part an STL file belongs to, chosen by ToolHolders.DecodeType from the
        /// file name suffix; SetToolHolderPos places each kind differently, and Undefined is the
        /// fallback for any other name.
        /// </summary>
        public enum eHolderType
        {
            Undefined = 0,
            Holder = 1,
            Shaft = 2,
            Arbor = 3
        }
        #endregion

        #region VARIABLES
        /// <summary>
        /// Holder info keyed by tool node ID, filled by AddHolderInfo during LookupToolNodes; a
        /// null value means the tool node's parent link has no 'holder' in its name, and
        /// ReadToolComment then does no STL handling for that tool.
        /// </summary>
        private SortedList<int, ToolHolders> THolderInfo { get; set; } = new SortedList<int, ToolHolders>();

        /// <summary>
        /// Scene services taken from ModellingData in Init; they stay null until then, so Start and
        /// every method that touches the scene must run after Init.
        /// </summary>
        private Feedback fb;
        private SceneHandler vHandler = null;
        private SceneLoaderNET vLoader = null;
        private TempNodeHandler vNode = null;
        private SyncCmd _sync = null;

        /// <summary>
        /// Tool type used for dynamics; ToolChangeCmd sets it to STANDARD_MILL whenever the command
        /// carries a tool code of zero or more, and seeds each tool record it reads with it.
        /// </summary>
        public Direct.Channel.ToolSolid.eToolSolidType ToolType
        {
            get { return fToolType; }
            private set { fToolType = value; }
        }

        /// <summary>
        /// Probe slot left for the workpiece probe; LookupToolNodes moves it to the first slot 0..7
        /// that no probe uses when the tool probe takes the same slot, or to -1 when all eight are
        /// used.
        /// </summary>
        public int ProbeWpIndex { get; private set; } = 0;
        /// <summary>
        /// Zero-based slot of the first found probe, from its 'P&lt;n&gt;' name part minus one;
        /// stays 1 when the first probe has no such part, and goes back to 1 when the parse gives a
        /// negative value.
        /// </summary>
        public int ProbeTIndex { get; private set; } = 1;

        private Direct.Channel.ToolSolid.eToolSolidType fToolType = 0;

        /// <summary>
        /// Scene IDs of all Tool-type nodes; ToolNodeName, OrigToolm and ToolTipNodeIdx use the
        /// same position, called the tool index elsewhere in this class.
        /// </summary>
        private int[] ToolNodeId { get; set; } = null;
        private string[] ToolNodeName { get; set; } = null;
        /// <summary>
        /// Each tool node's transformation as found at Start, used to restore the node before new
        /// offsets are applied.
        /// </summary>
        private matH4[] OrigToolm { get; set; } = null;
        /// <summary>
        /// One map per channel (eight slots) from sub-tool number, the 'T&lt;n&gt;' part of the
        /// node name, to tool index; a null slot means no tool node was named for that channel.
        /// </summary>
        private SortedList<int, int>[] ChToolNodeIdx { get; set; } = new SortedList<int, int>[8];

        private SortedList<int, GLVisualizerNET.uToolDataNET> ToolNodeActTool { get; set; } = new SortedList<int, uToolDataNET>(); //TNode ID => active tool infos
        /// <summary>
        /// The probe lists share one position per found probe: node ID, zero-based slot from the
        /// name (-1 if none), whether the name was 'ToolMeasProbe' rather than 'MeasProbe', and the
        /// current and previous hit state.
        /// </summary>
        private List<int> ToolProbeNodeId { get; set; } = new List<int>();
        private List<int> ToolProbePid { get; set; } = new List<int>(); //list of components per probe !!! sorted by probe nodeID not PID
        private List<bool> MeasProbeIsToolOrWP { get; set; } = new List<bool>();

        /// <summary>
        /// Hit state per probe, set by CollisionWithTool and cleared by ResetToolMeas; Step copies
        /// it into LastToolMeasList so that RefreshMachMoved sees only changes between steps.
        /// </summary>
        private List<bool> ToolMeasList { get; set; } = new List<bool>();
        private List<bool> LastToolMeasList { get; set; } = new List<bool>();
        /// <summary>
        /// Per channel, whether the last tool change loaded a tool of type PROBE.
        /// </summary>
        public bool[] LastTisProbe { get; private set; } = new bool[8];

        /// <summary>
        /// Frame handle per tool index from vNode.AddFrame; negative entries are skipped wherever
        /// the frame is used.
        /// </summary>
        private List<int> ToolTipNodeIdx { get; set; } = new List<int>();

        /// <summary>
        /// SceneTree-STL-ID of active holder-stl-element
        /// </summary>
        public int ToolSTL_ID { get; private set; } = -1;

        /// <summary>
        /// Per channel, the last non-negative tool code received and the tool index it resolved to;
        /// -1 means none yet, and an index of -1 also results when the code matched no named
        /// sub-tool.
        /// </summary>
        private int[] ChLastToolCode { get; set; } = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };
        private int[] ChLastToolIdx { get; set; } = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };
        /// <summary>
        /// Per-channel text of the last tool data error, shown again by ToolChangeCmd when the same
        /// tool is commanded again; it is sized by the configured channel count, so each access
        /// checks the bounds.
        /// </summary>
        private string[] TextChToolChangeError = null;

        /// <summary>
        /// Collision scale 1/1/1; SetToolScale clones it so the shared array itself is never
        /// changed.
        /// </summary>
        private readonly double[] NormalScale = new double[] { 1, 1, 1 };
        #endregion

        #region Constructor

        public ToolHandling()
        {
        }

        #endregion

        #region Events


        #endregion

        #region PUBLIC METHOD

        /// <summary>
        /// Must run before Start: stores the scene handlers and feedback from the model data and
        /// sizes the per-channel error texts.
        /// </summary>
        public void Init(ModellingData iModelData)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            vNode = iModelData.ScNode;
            fb = iModelData.ModelFeedback;
            _sync = iModelData.SyncCmd;

            TextChToolChangeError = new string[AlnoTo.Direct.Config.NumberOfChannels];
        }

        /// <summary>
        /// Order matters: LoadToolIDs creates one tip frame per entry of ToolNodeId, which
        /// LookupToolNodes fills.
        /// </summary>
        public void Start()
        {
            LookupToolNodes();
            LoadToolIDs();
        }

        /// <summary>
        /// Scans the scene for Tool nodes and probe Link nodes and builds the lookup state from
        /// their names. A tool node named like 'Tool_CH2_T5' (first part ending in 'tool', second
        /// part 'CH' plus a channel 1..8, optional third part 'T' plus a sub-tool number, all
        /// case-insensitive) becomes sub-tool 5 of channel index 1. Any exception ends the scan and
        /// is discarded, leaving the state as far as it was built.
        /// </summary>
        private void LookupToolNodes()
        {
            try
            {
                // Only node IDs whose type filters as Tool are kept; their order fixes the tool
                // index.
                ToolNodeId = vHandler.FilterNodes(vHandler.AllNodeID, TrNodeTypeNet.Tool);
                var isLastMultiTCh = false;
                // All channel maps are reset so that a second Start does not keep stale entries.
                for (int ix = 0; ix < ChToolNodeIdx.Length; ix++)
                    ChToolNodeIdx[ix] = null;
                if ((ToolNodeId != null) && (ToolNodeId.Length > 0))
                {
                    ToolNodeName = new string[ToolNodeId.Length];
                    OrigToolm = new matH4[ToolNodeId.Length];

                    // Holder info is rebuilt from scratch because AddHolderInfo uses Add, which
                    // fails on a key already present.
                    THolderInfo.Clear();
                    for (int i = 0; i < ToolNodeName.Length; i++)
                    {
                        ToolNodeName[i] = vHandler.GetNodeName(ToolNodeId[i]);
                        OrigToolm[i] = vHandler.GetNodeTransformation(ToolNodeId[i]);
                        var cstr = ToolNodeName[i];
                        // Splits on underscores; a name without one is not a channel tool.
                        var chStr = cstr.Split('_');
                        if (chStr.Length > 1)
                        {
                            if (chStr[0].ToLower().EndsWith("Tool".ToLower()))
                            {
                                if (chStr[1].ToUpper().StartsWith("CH".ToUpper()))
                                {
                                    int chix = -1;
                                    // The 'CH' prefix length is removed before parsing, so 'ch3'
                                    // gives 3; a non-numeric rest leaves the node unassigned.
                                    if (int.TryParse(chStr[1].Remove(0, "CH".Length), out chix))
                                    {
                                        // Channel numbers are 1-based in the name and stored at
                                        // channel index chix - 1; values outside 1..8 are ignored.
                                        if ((0 < chix) && (chix <= ChToolNodeIdx.Length))
                                        {
                                            // Without a third part, or when the text after 'T'
                                            // does not parse, int.TryParse leaves subT at 0, so
                                            // the node is sub-tool 0.
                                            int subT = 0;
                                            if (chStr.Length > 2)
                                            {
                                                if (chStr[2].ToLower().StartsWith("T".ToLower()))
                                                {
                                                    if (int.TryParse(chStr[2].Remove(0, "T".Length), out subT))
                                                    {
                                                    }
                                                }
                                            }
                                            if (ChToolNodeIdx[chix - 1] == null)
                                                ChToolNodeIdx[chix - 1] = new SortedList<int, int>();
                                            // A second node with the same channel and sub-tool
                                            // leaves the first node in the map; the later one is
                                            // still registered below.
                                            if (!ChToolNodeIdx[chix - 1].ContainsKey(subT))
                                                ChToolNodeIdx[chix - 1].Add(subT, i);
                                            else
                                            {

                                            }

                                            // Registers the node in the active-tool cache with no
                                            // tool data yet, so the first tool change for it
                                            // always pushes data.
                                            ToolNodeActTool.Add(ToolNodeId[i], null);
                                            // Tool nodes of robot channels get +Z as their tool
                                            // direction from the start.
                                            if (Params.Channel[chix - 1].Type == Params.FormTypeEnum.ROBO)
                                            {
                                                vHandler.SetToolDir(new double[] { 0.0, 0.0, 1 }, ToolNodeId[i]);
                                            }
                                            AddHolderInfo(ToolNodeId[i]);
                                            // Marks that at least one node matched the naming
                                            // scheme.
                                            isLastMultiTCh = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Fallback for a scene with exactly one tool node that matched no channel
                    // name: it becomes sub-tool 0 of the first channel. It is not put into
                    // ToolNodeActTool, which ToolChangeCmd treats as not cached, so data is pushed
                    // for it.
                    if (ToolNodeId.Length == 1 && !isLastMultiTCh)
                    {
                        ChToolNodeIdx[0] = new SortedList<int, int>();
                        ChToolNodeIdx[0].Add(0, 0);
                        AddHolderInfo(ToolNodeId[0]);
                    }
                }


                // Probe detection restarts ProbeTIndex at its default slot 1.
                ToolProbeNodeId.Clear();
                ProbeTIndex = 1;

                try
                {
                    // Walks all node names; the position in the name list is also the argument to
                    // GetTrNodeType, and only Link nodes count as probes.
                    var allNames = vHandler.GetNodeNames();
                    for (int i = 0; i < allNames.Count; i++)
                    {
                        if (vHandler.GetTrNodeType(i) == TrNodeTypeNet.Link)
                        {
                            var cstr = allNames[i];
                            var chStr = cstr.Split('_');
                            // The first name part must equal 'ToolMeasProbe' or 'MeasProbe'
                            // exactly, case included, unlike the tool names above.
                            if (chStr[0] == "ToolMeasProbe" || chStr[0] == "MeasProbe")
                            {
                                ToolProbeNodeId.Add(vHandler.GetNodeID(cstr));
                                // True for 'ToolMeasProbe'; CollisionWithTool treats a hit on a
                                // first probe with false here ('MeasProbe') as a tool collision.
                                MeasProbeIsToolOrWP.Add(chStr[0] != "MeasProbe");
                                ToolMeasList.Add(false);
                                LastToolMeasList.Add(false);
                                ToolProbePid.Add(-1);
                                // The first probe also sets ProbeTIndex; later probes only store
                                // their own slot. Example: 'MeasProbe_P1' gives slot 0.
                                if (ToolProbeNodeId.Count == 1)
                                {
                                    if (chStr.Length > 1)
                                    {
                                        // The second part must be 'P' followed by at least one
                                        // character; the number is stored zero-based.
                                        if (chStr[1].Length > 1 && chStr[1][0] == 'P')
                                        {
                                            int ptIdx;
                                            if (int.TryParse(chStr[1].Remove(0, 1), out ptIdx))
                                            {
                                                ProbeTIndex = ptIdx - 1;
                                                ToolProbePid[0] = ProbeTIndex;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (chStr.Length > 1)
                                    {
                                        if (chStr[1].Length > 1 && chStr[1][0] == 'P')
                                        {
                                            int pid;
                                            if (int.TryParse(chStr[1].Remove(0, 1), out pid))
                                                ToolProbePid[ToolProbePid.Count - 1] = pid - 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // A name like 'P0' gives -1; the slot then falls back to 1.
                if (ProbeTIndex < 0)
                    ProbeTIndex = 1;
                // Example: with the first probe at slot 0 and a second probe at slot 1, the
                // workpiece slot moves from 0 to 2, the first slot 0..7 absent from ToolProbePid.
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
                // The message is read into a local and not used further; the method returns
                // normally.
                String msg = ex.Message;
            }

        }

        /// <summary>
        /// Records holder info under the tool node ID: a ToolHolders with the parent link's ID when
        /// that link's name contains 'holder' in any case, otherwise a null entry. Called once per
        /// registered tool node.
        /// </summary>
        private void AddHolderInfo(int iToolNodeID)
        {
            var holderid=vHandler.GetParentLinkNode(iToolNodeID);
            if(vHandler.GetNodeName(holderid).ToLower().Contains("Holder".ToLower()))
                THolderInfo.Add(iToolNodeID, new ToolHolders(holderid));
            else
                THolderInfo.Add(iToolNodeID, null);

        }

        /// <summary>
        /// Read infos about tool with num idx from channel index
        /// </summary>
        /// <param name="iChIndex">source channel</param>
        /// <param name="iToolNum">perpheral tool index</param>
        /// <param name="oToolData"> out tooldata like geomentry and wear information</param>
        /// <returns></returns>
        private int ReadToolData(int iChIndex, int iToolNum, int toolID, ref uToolDataNET oToolData)
        {
            // Stays -2 when the channel type is none of LATHE, MILL or ROBO; no reader runs then.
            int res = -2;
            Params.FormTypeEnum fType = Params.Channel[iChIndex].Type;

            if (fType == Params.FormTypeEnum.LATHE)
            {
                long Prm1414HexFlag = 0;
                TypeCode typeCode = TypeCode.Empty;
                // Lathe channels read parameter 1414 for this channel from the system source and
                // test bits of it.
                res = Direct.Parameters.Params.GetInt64(1414, (uint)iChIndex, Direct.Parameters.Params.ePrmSrc.SYSTEM, ref Prm1414HexFlag,  ref typeCode);
                if (res >= 0)
                {
                    // With bit 64 set and a record whose type the caller left at NONE, the mill
                    // reader runs; every other case, including a failed parameter read, uses the
                    // lathe reader.
                    bool bIsMill = (Prm1414HexFlag & 64) != 0;
                    bool bIsLatheMill = (Prm1414HexFlag & 1) != 0;
                    if (oToolData.ToolType == eSolidToolTypeNET.NONE && bIsMill)
                        res = ReadToolDataMill(iChIndex, iToolNum,toolID, ref oToolData);
                    else
                        res = ReadToolDataLathe(iChIndex, iToolNum,toolID, ref oToolData);
                }
                else
                    res = ReadToolDataLathe(iChIndex, iToolNum,toolID, ref oToolData);
            }
            // Mill and robot channels decide with bit 4 of parameter 1416: set selects the lathe
            // reader, clear or unreadable selects the mill reader.
            if(fType == Params.FormTypeEnum.MILL||fType == Params.FormTypeEnum.ROBO)
            {

                //Mill/Lathe use is available for MILL-Channels only...
                long Prm1416HexFlag = 0;
                TypeCode typeCode = TypeCode.Empty;
                res = Direct.Parameters.Params.GetInt64(1416, (uint)iChIndex, Direct.Parameters.Params.ePrmSrc.SYSTEM, ref Prm1416HexFlag, ref typeCode);
                if (res >= 0)
                {
                    bool bIsLatheMill = (Prm1416HexFlag & 4) != 0;
                    if (bIsLatheMill)
                        res = ReadToolDataLathe(iChIndex, iToolNum, toolID, ref oToolData);
                    else
                        res = ReadToolDataMill(iChIndex, iToolNum, toolID, ref oToolData); 
                }
                else
                    res = ReadToolDataMill(iChIndex, iToolNum,toolID, ref oToolData);
            }



            // Returns the result code of the reader that ran.
            return res;
        }


        /// <summary>
        /// Loads or removes the holder STL named in a tool's remark. Returns false for a negative
        /// tool ID or on any exception, including a tool node ID with no THolderInfo entry, since
        /// the SortedList indexer throws; true otherwise, even when the scene refused the STL. A
        /// tool without holder info or with a negative link ID returns true at once and changes
        /// nothing.
        /// </summary>
        private bool ReadToolComment(int iCh, int toolID, string Remark, uToolDataNET oToolData)
        {
            bool ret = false;
            try
            {
                if (toolID < 0)
                    return false;
                if (THolderInfo[toolID] == null || THolderInfo[toolID].LinkID < 0)
                    return true;

                bool releaseStl = true;
                // Only a remark ending in '.stl' (any case) whose file exists is loaded; every
                // other remark, including an empty one, falls through to the release branch below.
                if (Remark != null && Remark.Length > 0)
                {
                    if (Remark.ToLower().EndsWith(".stl".ToLower()))
                    {
                        // The remark is appended to WorkingDirectory plus '..\\Tools\\' by plain
                        // string concatenation, with no separator added.
                        FileInfo fi = new FileInfo(vHandler.WorkingDirectory + "..\\Tools\\" + Remark);
                        ToolHolders thinfo = THolderInfo[toolID];
                        if (fi.Exists)
                        {
                            // The STL is attached to the tool node's parent link, taken from the
                            // rigid body graph rather than from vHandler.
                            RIGID_BODY_NET_2 rBody = vLoader.GetRigidBody(toolID);
                            int RBParent = rBody.RB_parentLink_sceneID;
                            RIGID_BODY_NET_2 parentLink = vLoader.GetRigidBody(RBParent);

                            // Skipped when the holder info already records this path with the same
                            // last write time, so an unchanged file is not reloaded on every tool
                            // change.
                            if (!thinfo.ContainsFile(fi))
                            {
                                var stls = parentLink.RB_STLGeoms;
                                STL_GEOM_NET_2 element = new STL_GEOM_NET_2();
                                var isValid = false;
                                // With existing geometry, the first STL shape is replaced and
                                // keeps its colour; otherwise a new aquamarine shape is added and
                                // the tool-stock collision geometry is updated. Both go through
                                // the sync command, which returns whether the scene accepted the
                                // change.
                                if ((stls != null) && (stls.Length > 0))
                                {
                                    element = stls[0];
                                    STL_GEOM_NET_2 newel = new STL_GEOM_NET_2() { STL_Path = fi.FullName, STL_Color = element.STL_Color, STL_Transparency = 0 };
                                    isValid = _sync.CallSyncCmd<bool>(new AsyncCMDReplaceSTLGeom(parentLink.RB_sceneID, element.STL_Shape_ID, newel));
                                }
                                else
                                {
                                    element.STL_Path = fi.FullName;
                                    element.STL_Color = System.Drawing.Color.Aquamarine;
                                    element.STL_Transparency = 0.0f;
                                    isValid = _sync.CallSyncCmd<bool>(new AsyncCMDAddSTLGeometry(parentLink.RB_sceneID, element));
                                    vHandler.UpdateToolStockCollisionGeometry();
                                }
                                // Only on success is the graph rebuilt and the holder info
                                // refreshed; a failed load leaves the old record, so the next call
                                // tries again.
                                if (isValid)
                                {
                                    vLoader.RebuildRigidBodyGraph(); //trigger singleton refresh of  "vloader"
                                    parentLink = vLoader.GetRigidBody(RBParent); //reload TElement
                                    THolderInfo[toolID].Refresh(fi, parentLink);
                                }
                            }
                            // Set even when the file was already loaded, so ToolSTL_ID names the
                            // link that holds the current STL.
                            ToolSTL_ID = parentLink.RB_sceneID;

                            releaseStl = false;
                        }
                        else
                            fi = null;
                    }
                }
                // Release: deletes only the first STL of the parent link, marks that there is no
                // active holder STL and forgets all holder records of the tool.
                if (releaseStl)
                {
                    int parentLinkID = vHandler.GetParentLinkNode(toolID);
                    RIGID_BODY_NET_2 rbLink = vLoader.GetRigidBody(parentLinkID);
                    var oldstls = rbLink.RB_STLGeoms;
                    if ((oldstls != null) && (oldstls.Length > 0))
                        rbLink.DeleteSTLGeometry(oldstls[0]);
                    ToolSTL_ID = -1;
                    THolderInfo[toolID].Clear();
                }
                ret = true;
            }
            catch (Exception ex)
            {
                var smsg = ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// For each collision safety item whose rigid body is a TOOL, writes the tool node
        /// currently active in its channel into listCHprobe at the channel index. An item with a
        /// negative channel is matched to a channel by searching every channel map for the item's
        /// node ID. Nothing is written when only one tool node exists or the channel has no valid
        /// active tool index; listCHprobe must already hold an entry for every channel index
        /// reached.
        /// </summary>
        internal void GetActiveChToolsProbeId(List<ToolMeasProbe.MeasCollisionItemData> listMeasCollSafety, ref List<int> listCHprobe)
        {
                foreach (var ph in listMeasCollSafety)
                {
                    RIGID_BODY_NET_2 rbBase = vLoader.GetRigidBody(ph.ID);

                if (rbBase != null && rbBase.RB_Type == RIGID_BODY_TYPE.TOOL)
                {
                        int probeID = ph.ID;
                        if (ToolNodeId.Length > 1)
                        {
                            var chId = ph.Ch;
                            if(chId<0)
                            {
                                // The inner break leaves only the sub-tool loop, so the outer loop
                                // checks chId to stop at the first matching channel.
                                for (var i = 0; i < ChToolNodeIdx.Length; i++)
                                {
                                    if (ChToolNodeIdx[i] != null)
                                    {
                                        for (int ti = 0; ti < ChToolNodeIdx[i].Count; ti++)
                                        {
                                            if (ToolNodeId[ChToolNodeIdx[i].Values[ti]] == ph.ID)
                                            {
                                                chId = i;
                                                break;
                                            }
                                        }
                                    }
                                    if (chId > -1)
                                        break;
                                }
                            }
                            // The bounds check on ChLastToolIdx means an index of -1 writes
                            // nothing.
                            if(chId>-1 && ChLastToolIdx[chId] >= 0 && ChLastToolIdx[chId] < ToolNodeId.Length)
                            {   
                                probeID = ToolNodeId[ChLastToolIdx[chId]];   // get last toolnodeID
                                listCHprobe[chId] = probeID;
                            }
                        }
                    }
                }
        }


        /// <summary>
        /// Reads a mill tool: solid data and length/radius compensation for table index iToolNum -
        /// 1 (tool numbers are 1-based), then the tool comment for the holder STL, then derives
        /// shank diameter and nose value and normalises special types. Returns the code of the
        /// compensation read.
        /// </summary>
        private int ReadToolDataMill(int iChIndex, int iToolNum, int iToolId, ref uToolDataNET oToolData)
        {
            byte pResQval = 0;

            Direct.Channel.ToolSolid.eToolSolidType pResToolType = 0;
            var res = Direct.Channel.ToolSolid.GetAllData(iChIndex, iToolNum - 1, ref pResToolType, ref oToolData.tdm.oToolNoseRad, ref oToolData.tdm.oCutLength,
                ref oToolData.tdm.oNumbOfCuttingEdges, ref oToolData.tdm.oDrillAngle, ref oToolData.tdm.oToolNoseRadWear, ref oToolData.tdm.oShankDiam);
            res = Direct.Channel.ToolCompMill.GetAll(iChIndex, iToolNum - 1, ref oToolData.tdm.oLGeom, ref oToolData.tdm.oLWear, ref oToolData.tdm.oRGeom, ref oToolData.tdm.oRWear, ref pResQval);
            var sToolComment = "";
            var tres = Direct.Channel.ToolCompMill.GetComment(iChIndex, iToolNum - 1, ref sToolComment);
            // A failed comment read counts as no comment, so ReadToolComment releases any holder
            // STL.
            if (tres != 0)
                sToolComment = "";

            ReadToolComment(iChIndex, iToolId, sToolComment, oToolData);

            // The type is set before the derived values below, which depend on it.
            oToolData.ToolType = pResToolType;

            // A zero shank diameter is derived from radius plus wear: used once for TWIST, LASER
            // and OXY, doubled for all others. Example: R 5 and wear -0.1 give 4.9 or 9.8.
            if (oToolData.tdm.oShankDiam == 0)
            {
                if (pResToolType == Direct.Channel.ToolSolid.eToolSolidType.TWIST ||
                    pResToolType == Direct.Channel.ToolSolid.eToolSolidType.LASER ||
                    pResToolType == Direct.Channel.ToolSolid.eToolSolidType.OXY)
                {
                    oToolData.tdm.oShankDiam = (float)(oToolData.tdm.oRGeom + oToolData.tdm.oRWear);
                }
                else
                {
                    oToolData.tdm.oShankDiam = (float)(oToolData.tdm.oRGeom + oToolData.tdm.oRWear) * 2f;
                }
            }


            // The nose field is reused: CENTER and CONICAL carry their drill angle (118 when
            // zero), LASER, OXY and PROBE carry 0, all others nose radius plus wear.
            var toolNose = oToolData.tdm.oToolNoseRad + oToolData.tdm.oToolNoseRadWear;
            if ((pResToolType == Direct.Channel.ToolSolid.eToolSolidType.CENTER) || (pResToolType == Direct.Channel.ToolSolid.eToolSolidType.CONICAL))
            {
                toolNose = oToolData.tdm.oDrillAngle;
                if (toolNose == 0)
                {
                    toolNose = 118;
                }
            }
            else
            {
                if (pResToolType == Direct.Channel.ToolSolid.eToolSolidType.LASER || pResToolType == Direct.Channel.ToolSolid.eToolSolidType.OXY || pResToolType == Direct.Channel.ToolSolid.eToolSolidType.PROBE)
                {
                    toolNose = 0;
                }
            }
            
            // Wear is folded into the stored value and then zeroed so it is not applied twice.
            oToolData.tdm.oToolNoseRad = toolNose;
            oToolData.tdm.oToolNoseRadWear = 0;

            // Runs last so that it sees the final type, radius and angle.
            CheckUnknownToolMill(ref oToolData);
            return res;
        }

        /// <summary>
        /// Reads a lathe tool: solid data, first compensation set, holder data and secondary
        /// compensation for table index iToolNum - 1, then the comment. Types 1..20 are copied into
        /// the mill fields and normalised like a mill tool; LATHE gets an insert shape and default
        /// form angle from its sub type; LATHE, LATHE_FORM, LATHE_GROOVE and LATHE_THREAD get zero
        /// sizes replaced by 0.001. Returns the code of the secondary compensation read.
        /// </summary>
        private int ReadToolDataLathe(int iChIndex, int iToolNum, int iToolId, ref uToolDataNET oToolData)
        {
            Direct.Channel.ToolSolid.eToolSolidType pResToolType = 0;
            Direct.Channel.ToolSolidLathe.eSolidToolDir pResToolDir = 0;
            byte pResQval = 0;

            var res = Direct.Channel.ToolSolidLathe.GetAllData(iChIndex, iToolNum - 1, ref pResToolType, ref pResToolDir, ref oToolData.tdl.oToolSubType,
                                              ref oToolData.tdl.oThickness, ref oToolData.tdl.oDiameter, ref oToolData.tdl.oFormAngle, ref oToolData.tdl.oCutWidth, ref oToolData.tdl.oCutLength, ref oToolData.tdl.oExtraC, ref oToolData.tdl.oExtraD, ref oToolData.tdl.oExtraE);
            res = Direct.Channel.ToolCompTurn.GetAllDataFirst(iChIndex, iToolNum - 1, ref oToolData.tdl.valXgeo, ref oToolData.tdl.valXwr, ref oToolData.tdl.valYgeo, ref oToolData.tdl.valYwr, ref oToolData.tdl.valZgeo, ref oToolData.tdl.valZwr,
                ref oToolData.tdl.oRadius, ref oToolData.tdl.valRwr, ref pResQval);

            Direct.Channel.ToolHolderLathe.eToolHolder pResHolderType = 0;
            res = Direct.Channel.ToolHolderLathe.GetAllData(iChIndex, iToolNum - 1, ref pResHolderType, ref oToolData.tdl.oHolderHeight, ref oToolData.tdl.oHolderLength,
                                             ref oToolData.tdl.oShaftWidthC, ref oToolData.tdl.oArborLengthB, ref oToolData.tdl.oArborWidthD, ref oToolData.tdl.oArborChamferLengthE, ref oToolData.tdl.oArborChamferWidthF, ref oToolData.tdl.oArborAngleG,
                                             ref oToolData.tdl.oArborOverLengthH, ref oToolData.tdl.oArborOverWidthI);


            // Secondary compensation is applied only when its read succeeds with code 0.
            double pResSecCorrX = 0;
            double pResSecCorrY = 0;
            double pResSecCorrZ = 0;
            res = Direct.Channel.ToolCompTurn.GetAllDataSec(iChIndex, iToolNum - 1, ref pResSecCorrX, ref pResSecCorrY, ref pResSecCorrZ);
            if (res == 0)
            {
                // Channel state sign per axis: 0 skips the axis, -1 subtracts, any other value
                // adds. Example: X geometry 50, secondary X 2 and SecCorrX -1 give 48.
                if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrX != 0)
                {
                    if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrX == -1)
                        oToolData.tdl.valXgeo -= pResSecCorrX;
                    else
                        oToolData.tdl.valXgeo += pResSecCorrX;
                }
                if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrY != 0)
                {
                    if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrY == -1)
                        oToolData.tdl.valYgeo -= pResSecCorrY;
                    else
                        oToolData.tdl.valYgeo += pResSecCorrY;
                }
                if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrZ != 0)
                {
                    if (AlnoTo.Channel.State.ChMemState[iChIndex].SecCorrZ == -1)
                        oToolData.tdl.valZgeo -= pResSecCorrZ;
                    else
                        oToolData.tdl.valZgeo += pResSecCorrZ;
                }
            }


            var sToolComment = "";
            var tres = Direct.Channel.ToolCompTurn.GetComment(iChIndex, iToolNum - 1, ref sToolComment);
            if (tres != 0)
                sToolComment = "";
            ReadToolComment(iChIndex, iToolId, sToolComment, oToolData);

            oToolData.ToolType = pResToolType;
            oToolData.tdl.oToolDir = (eSolidToolDirNET)pResToolDir;
            oToolData.tdl.oHolderType = (eToolHolderTypeNET)pResHolderType;
            oToolData.tdl.Qval = (sbyte)pResQval;

            // Types 1..20 on a lathe use the mill record: form angle becomes drill angle, extra C
            // the edge count (truncated), extra D the nose radius. Tool length is |Z geometry +
            // wear|, or |X geometry + wear| for FORWARD and REVERSE tools.
            if (0 < oToolData.ToolType && (int)oToolData.ToolType < 21)
            {
                oToolData.tdm.oCutLength = oToolData.tdl.oCutLength;
                oToolData.tdm.oDrillAngle = oToolData.tdl.oFormAngle;
                oToolData.tdm.oRGeom = oToolData.tdl.oRadius;

                oToolData.tdm.oNumbOfCuttingEdges = (int)oToolData.tdl.oExtraC;
                oToolData.tdm.oToolNoseRad = oToolData.tdl.oExtraD;
                oToolData.tdm.oLGeom = Math.Abs(oToolData.tdl.valZgeo + oToolData.tdl.valZwr);

                if (pResToolDir == ToolSolidLathe.eSolidToolDir.FORWARD || pResToolDir == ToolSolidLathe.eSolidToolDir.REVERSE)
                {
                    oToolData.tdm.oLGeom = Math.Abs(oToolData.tdl.valXgeo + oToolData.tdl.valXwr);
                }

                // Unlike the mill reader, this fallback shank diameter uses the radius without
                // wear.
                if (oToolData.tdm.oShankDiam == 0)
                {
                    if (pResToolType == Direct.Channel.ToolSolid.eToolSolidType.TWIST ||
                        pResToolType == Direct.Channel.ToolSolid.eToolSolidType.LASER ||
                        pResToolType == Direct.Channel.ToolSolid.eToolSolidType.OXY)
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
            else if (oToolData.ToolType == eSolidToolTypeNET.LATHE)
            {
                // The sub type picks the insert shape, and a form angle of 0 gets a per-shape
                // default. Example: sub type 13 is round with 55, 14 round with 75. Sub types 6
                // and 21 get no default angle, 9 leaves the insert as it is, 25 also forces extra
                // E to 95, and any unlisted sub type is handled like 1.
                switch (oToolData.tdl.oToolSubType)
                {
                    case 1:
                    case 23:
                        oToolData.tdl.Insert = eInsertNET.Diyy_SQUARE;
                        if(oToolData.tdl.oFormAngle==0)
                            oToolData.tdl.oFormAngle = 60;
                        break;
                    case 2:
                    case 12:
                    case 13:
                    case 14:
                    case 18:
                    case 24:
                        oToolData.tdl.Insert = eInsertNET.Gyyg_ROUND;
                        if (oToolData.tdl.oFormAngle == 0)
                        {
                            oToolData.tdl.oFormAngle = 80;
                            if (oToolData.tdl.oToolSubType == 13)
                                oToolData.tdl.oFormAngle = 55;
                            else if (oToolData.tdl.oToolSubType == 14)
                                oToolData.tdl.oFormAngle = 75;
                            else if (oToolData.tdl.oToolSubType == 18)
                                oToolData.tdl.oFormAngle = 86;
                            else if(oToolData.tdl.oToolSubType == 24)
                                oToolData.tdl.oFormAngle = 35;
                        }
                        break;
                    case 3:
                    case 10:
                    case 11:
                    case 16:
                        oToolData.tdl.Insert = eInsertNET.DIAMOND;
                        if (oToolData.tdl.oFormAngle == 0)
                        {
                            oToolData.tdl.oFormAngle = 85;
                            if (oToolData.tdl.oToolSubType == 11)
                                oToolData.tdl.oFormAngle = 82;
                            else if (oToolData.tdl.oToolSubType == 16)
                                oToolData.tdl.oFormAngle = 55;
                        }
                        break;
                    case 4:
                    case 17:
                    case 22:
                        oToolData.tdl.Insert = eInsertNET.xxx_TRIANGLE;
                        if (oToolData.tdl.oFormAngle == 0)
                            oToolData.tdl.oFormAngle = 90;
                        break;
                    case 5:
                    case 20:
                        oToolData.tdl.Insert = eInsertNET.Xxxx_PENTA;
                        if (oToolData.tdl.oFormAngle == 0)
                            oToolData.tdl.oFormAngle = 108;
                        break;
                    case 6:
                    case 21:
                        oToolData.tdl.Insert = eInsertNET.Xxxx_HEXA;
                        break;
                    case 7:
                    case 15:
                        oToolData.tdl.Insert = eInsertNET.Xxxx_TRICOLD;
                        if (oToolData.tdl.oFormAngle == 0)
                            oToolData.tdl.oFormAngle = 120;
                        break;
                    case 8:
                    case 19:
                        oToolData.tdl.Insert = eInsertNET.Dxxx_OCTA;
                        if (oToolData.tdl.oFormAngle == 0)
                            oToolData.tdl.oFormAngle = 135;
                        break;
                    case 9:
                        break;
                    case 25:
                        oToolData.tdl.Insert = eInsertNET.DIAMOND;
                        oToolData.tdl.oExtraE = 95;
                        if (oToolData.tdl.oFormAngle == 0)
                            oToolData.tdl.oFormAngle = 85;
                        break;

                    default:
                        oToolData.tdl.Insert = eInsertNET.Diyy_SQUARE;
                        if (oToolData.tdl.oFormAngle == 0)
                            oToolData.tdl.oFormAngle = 60;
                        break;
                }

                // Zero sizes become 0.001 so that every dimension handed to the scene is non-zero;
                // the form, groove and thread types below follow the same rule.
                if (oToolData.tdl.oThickness == 0)
                    oToolData.tdl.oThickness = 0.001;
                if (oToolData.tdl.oCutLength == 0)
                    oToolData.tdl.oCutLength = 0.001;
                if (oToolData.tdl.oCutWidth == 0)
                    oToolData.tdl.oCutWidth = 0.001;
            }
            else if (oToolData.ToolType == eSolidToolTypeNET.LATHE_FORM)
            {
                if (oToolData.tdl.oThickness == 0)
                    oToolData.tdl.oThickness = 0.001;
                if (oToolData.tdl.oCutLength == 0)
                    oToolData.tdl.oCutLength = 0.001;
                if(oToolData.tdl.oCutWidth==0)
                    oToolData.tdl.oCutWidth = 0.001;
            }
            else if (oToolData.ToolType == eSolidToolTypeNET.LATHE_GROOVE)
            {
                if (oToolData.tdl.oThickness == 0)
                    oToolData.tdl.oThickness = 0.001;
                if (oToolData.tdl.oCutLength == 0)
                    oToolData.tdl.oCutLength = 0.001;
                if (oToolData.tdl.oCutWidth == 0)
                    oToolData.tdl.oCutWidth = 0.001;

            }
            else if (oToolData.ToolType == eSolidToolTypeNET.LATHE_THREAD)
            {
                if (oToolData.tdl.oThickness == 0)
                    oToolData.tdl.oThickness = 0.001;
                if (oToolData.tdl.oCutLength == 0)
                    oToolData.tdl.oCutLength = 0.001;
                if (oToolData.tdl.oCutWidth == 0)
                    oToolData.tdl.oCutWidth = 0.001;
            }

            return res;
        }

        // ToolChange Ch n  - Data[0..3] = Tool, Data[4..7] = Base
        public bool ToolChangeCmd(sCollBuffCmdMultiChElem iCmd, int iCh)
        {
            // Handles one tool change command for channel iCh: resolves the tool node, applies
            // robot base and gripper poses, reads the tool data, positions the node, tip frame and
            // holder parts, and pushes the tool solid to the collision scene when it differs from
            // the cached one. Returns false when the data matched the cache and nothing was
            // pushed, or when both the push and its fallback threw; otherwise true. The final
            // message clear is skipped while a tool error is shown.
            fb.SetMessage("Loading new tool...", "", false);

            bool ChToolChangeError = false;
            bool ToolChangeFb = false;
            int toolBoxIdx = -1; // indices of coordinate system representing the tools; needed for indirect box-> boxDirIdx
            // Command layout: bytes 0..3 tool code, 4..7 robot base code, 8..11 active tool, byte
            // 12 a flag; a negative tool or base code means none.
            int toolCode = BitConverter.ToInt32(iCmd.Data, 0); //Tno
            int robotCode = BitConverter.ToInt32(iCmd.Data, 4); //H/ base no?
            int actCode = BitConverter.ToInt32(iCmd.Data, 8); // actTool
            bool CCycEnable = BitConverter.ToBoolean(iCmd.Data, 12); // activate TouchProbeCycles
            //new data for mounted probe
            float[] dimlu = new float[3];
            float[] dimrl = new float[3];
            matH4 MntTrafo = new matH4();
            bool IsProbeSensor = false; //activate collision SensorBox 
            // Robot channels carry two float triples at bytes 20..31 and 32..43 and are handled as
            // probe sensors: no axis length correction, a reversed tool direction and no extra
            // rotation around the tip frame offset.
            if (Params.Channel[iCh].Type == Params.FormTypeEnum.ROBO)
            {
                for (int i =0;i<3;i++)
                {
                    dimlu[i]=   BitConverter.ToSingle(iCmd.Data, i * 4 + 20);
                }
                for (int i = 0; i < 3; i++)
                {
                    dimrl[i]=   BitConverter.ToSingle(iCmd.Data, i * 4 + 32);
                }
                IsProbeSensor = true;
            }


            // search indices for toolboxes
            if ((0 <= iCh) && (iCh < ChToolNodeIdx.Length) && ChToolNodeIdx[iCh] != null)
            {
                // Only a non-negative code updates the channel's last tool code.
                if (toolCode >= 0)
                    ChLastToolCode[iCh] = toolCode;
                // A channel with a single named tool always uses it. Example with map {0→2, 5→3}:
                // code 5 gives tool index 3, code 7 gives -1 unless the stored last code is a key.
                if (ChToolNodeIdx[iCh].Count == 1)
                {
                    toolBoxIdx = ChToolNodeIdx[iCh].Values[0]; // choose single toolbox and update boxDirIdx
                }
                else if (ChToolNodeIdx[iCh].Count > 1)
                {
                    if (ChToolNodeIdx[iCh].TryGetValue(toolCode, out toolBoxIdx))
                    {
                    }
                    else if (ChLastToolCode[iCh] > 0 && toolCode >= 0)
                    {
                        if (!ChToolNodeIdx[iCh].TryGetValue(ChLastToolCode[iCh], out toolBoxIdx))
                            toolBoxIdx = -1;
                    }
                    else
                        toolBoxIdx = -1;
                }
                // Tip frame visibility follows the channel's active tool index.
                if(ChLastToolIdx[iCh]!= toolBoxIdx)
                    ChangeActiveToolTempNode(ChLastToolIdx[iCh], toolBoxIdx);
                ChLastToolIdx[iCh] = toolBoxIdx;
            }

            if (toolCode >= 0)
                ToolType = Direct.Channel.ToolSolid.eToolSolidType.STANDARD_MILL; //for dynamics only
            var tcoll_res = toolCode >= 0;
            int res2 = -99;
            matH4 addPosM = new matH4();

            // Robot base: position and RPY from the base table build a gripper matrix that is put
            // in front of the node's original transform and, with a resolved tool index, kept in
            // MntTrafo, which later multiplies the node's new placement. tcoll_res false skips the
            // restore of the original transform below, and the active tool code plus one is read
            // next, because the readers subtract one from the number.
            if (robotCode >= 0)
            {
                fb.SetMessage("Loading new robot gripper base...");
                double[] pos, rpy;
                pos = new double[3];
                rpy = new double[3];
                res2 = Direct.Channel.ToolCompRobot.GetAll(iCh, robotCode, ref pos, ref rpy);
                // Angles are converted from degrees with vcalc.Degree before the rotation is
                // built.
                var gripperTrafoM = vcalc.Homogenous_matrix(vcalc.RPY_xyz(rpy[0] * vcalc.Degree, rpy[1] * vcalc.Degree, rpy[2] * vcalc.Degree), pos[0], pos[1], pos[2]);
                
                if ((ToolNodeId.Length > toolBoxIdx) && toolBoxIdx >= 0)
                {
                    matH4 L = vHandler.GetNodeTransformation(ToolNodeId[toolBoxIdx]);
                    matH4 T = gripperTrafoM * OrigToolm[toolBoxIdx];
                    MntTrafo = T;
                    vHandler.SetNodeTransformation(ToolNodeId[toolBoxIdx], T);
                }
                tcoll_res = false;
                toolCode = actCode + 1;
            }
            // Without a base change, a tool command restores the node, and its tip frame if
            // coordinate frames are shown, to the original transform before new offsets are
            // applied.
            if (
                (0 <= toolBoxIdx) &&
                (toolBoxIdx < ToolNodeId.Length) &&
                tcoll_res &&
                (OrigToolm != null)
                )
            {
                vHandler.SetNodeTransformation(ToolNodeId[toolBoxIdx], OrigToolm[toolBoxIdx]);
                if (ToolTipNodeIdx.Count > 0 && toolBoxIdx >= 0 && ToolTipNodeIdx[toolBoxIdx] >= 0 && VisibleProps.VisibleCoordSys)
                {
                    bool result = vNode.SetFramePlacement(ToolTipNodeIdx[toolBoxIdx], OrigToolm[toolBoxIdx]);
                }
            }

            // The record starts with the ToolType property as its type, which the lathe-channel
            // dispatch in ReadToolData checks.
            var ToolRead = new uToolDataNET();
            if (toolCode >= 0)
            {
                ToolRead.ToolType = ToolType;
                {
                    // TNodeID stays -1 when no tool node was resolved, and ReadToolComment then
                    // returns without touching any STL.
                    int TNodeID = -1;
                    if ((0 <= toolBoxIdx) && (toolBoxIdx < ToolNodeId.Length) && ToolNodeId[toolBoxIdx] >= 0)
                        TNodeID = ToolNodeId[toolBoxIdx];
                    res2 = ReadToolData(iCh, toolCode, TNodeID, ref ToolRead);
                    // Gripper tools append their table pose after the node's current transform, in
                    // the node's local frame, unlike the base pose, which goes in front of the
                    // original one.
                    if (ToolType == Direct.Channel.ToolSolid.eToolSolidType.ROBOT_2FINGER || ToolType == Direct.Channel.ToolSolid.eToolSolidType.ROBOT_1FINGER)
                    {
                        double[] pos, rpy;
                        pos = new double[3];
                        rpy = new double[3];
                        res2 = Direct.Channel.ToolCompRobot.GetAll(iCh, toolCode - 1, ref pos, ref rpy);
                        var gripperTrafoM = vcalc.Homogenous_matrix(vcalc.RPY_xyz(rpy[0] * vcalc.Degree, rpy[1] * vcalc.Degree, rpy[2] * vcalc.Degree), pos[0], pos[1], pos[2]);

                        if ((0 <= toolBoxIdx) && (toolBoxIdx < ToolNodeId.Length) && ToolNodeId[toolBoxIdx] >= 0)
                        {
                            matH4 L = vHandler.GetNodeTransformation(ToolNodeId[toolBoxIdx]);
                            matH4 T = L * gripperTrafoM;
                            vHandler.SetNodeTransformation(ToolNodeId[toolBoxIdx], T);
                        }
                        tcoll_res = false;
                    }
                }
            }

            // Placement runs only with a resolved tool index; otherwise the command just reports
            // success.
            if (0 <= toolBoxIdx && toolBoxIdx < ToolNodeId.Length)
            {
                var offsetM = new matH4();
                // addPosM gets the tip offset: mill types (1..20) length plus wear on Z, turning
                // types (21..1000) the X/Y/Z compensation; on lathe channels mill types also feed
                // the compensation into offsetM.
                if (toolCode >= 0)
                {
                    if (0 < (int)ToolRead.ToolType && (int)ToolRead.ToolType < 21)
                    {
                        addPosM.w.z = ToolRead.tdm.oLGeom + ToolRead.tdm.oLWear;
                        if (Params.Channel[iCh].Type == Params.FormTypeEnum.LATHE)
                            offsetM = new matH4(ToolRead.tdl.valXgeo + ToolRead.tdl.valXwr, ToolRead.tdl.valYgeo + ToolRead.tdl.valYwr, ToolRead.tdl.valZgeo + ToolRead.tdl.valZwr);
                    }
                    else if (21 <= (int)ToolRead.ToolType && (int)ToolRead.ToolType < 1001)
                    {
                        addPosM.w.x = ToolRead.tdl.valXgeo + ToolRead.tdl.valXwr;
                        addPosM.w.y = ToolRead.tdl.valYgeo + ToolRead.tdl.valYwr;
                        addPosM.w.z = ToolRead.tdl.valZgeo + ToolRead.tdl.valZwr;
                    }
                }


                // Non-sensor channels then take each configured base axis's actual length
                // correction, overriding that component when the position read returns 1.
                if (!IsProbeSensor)
                {
                    Direct.Channel.Positions.sAxisData axpos;
                    axpos = default(Direct.Channel.Positions.sAxisData);
                    if (Params.Channel[iCh].AxBaseX >= 0)
                    {
                        var res = Direct.Channel.Positions.GetAxisPosition(-1, Params.Channel[iCh].AxBaseX, ref axpos);
                        if (res == 1)
                            addPosM.w.x = axpos.ActLengthCorr;
                    }
                    if (Params.Channel[iCh].AxBaseY >= 0)
                    {
                        var res = Direct.Channel.Positions.GetAxisPosition(-1, Params.Channel[iCh].AxBaseY, ref axpos);
                        if (res == 1)
                            addPosM.w.y = axpos.ActLengthCorr;
                    }
                    if (Params.Channel[iCh].AxBaseZ >= 0)
                    {
                        var res = Direct.Channel.Positions.GetAxisPosition(-1, Params.Channel[iCh].AxBaseZ, ref axpos);
                        if (res == 1)
                            addPosM.w.z = axpos.ActLengthCorr;
                    }
                }

                // Tool direction comes from the lathe direction field, is -Z when that gives none,
                // and is reversed for probe sensors. Example: FORWARD gives {-1,0,0}, or {1,0,0}
                // on a robot channel.
                var dir = GetToolDirLathe(ToolRead);
                if (dir == null)
                {
                    dir = new double[] { 0, 0, -1 };
                }
                if (IsProbeSensor)
                {
                    for (int i=0;i<3;i++) dir[i] = -1 * dir[i];

                }


                if (dir != null)
                {
                    vHandler.SetToolDir(dir, ToolNodeId[toolBoxIdx]); //dir is unit vector
                }

                if (ToolTipNodeIdx.Count > 0 && ToolTipNodeIdx[toolBoxIdx] >= 0)
                {
                    // Node placement starts from the original transform times the inverse of
                    // offsetM.
                    matH4 posM = OrigToolm[toolBoxIdx] * offsetM.Inverse();
                    if (toolCode >= 0)
                    {
                        // Turning types use the full lathe transform; mill types on a lathe
                        // channel shift along the tool direction instead. Example: direction
                        // {-1,0,0} and X offset 40 add 40 to posM.w.x.
                        if (21 <= (int)ToolRead.ToolType && (int)ToolRead.ToolType < 1001)
                            posM = GetLatheToolTrafo(ToolRead);
                        else if (Params.Channel[iCh].Type == Params.FormTypeEnum.LATHE)
                        {
                            if (dir[0] != 0.0)
                                posM.w.x -= Math.Sign(dir[0]) * Math.Abs(offsetM.w.x); // get absolute value - eq. to tool-length(diameter) compensation/correction
                            else if (dir[2] != 0.0)
                                posM.w.z -= Math.Sign(dir[2]) * Math.Abs(offsetM.w.z); // get absolute value - eq. to tool-length(diameter) compensation/correction
                        }
                        // MntTrafo carries the robot base pose, if any, in front of the new
                        // placement.
                        vHandler.SetNodeTransformation(ToolNodeId[toolBoxIdx], MntTrafo*posM);    //link-setting for toolHeads!!
                    }
                    else
                        posM = vHandler.GetNodeTransformation(ToolNodeId[toolBoxIdx]);

                    // Toolm is the first child three levels below the tool node; its transform T2
                    // is removed from the tip frame placement and reused for the holder parts.
                    // Without such a descendant a default matrix is used.
                    int Toolm = -1;
                    int[] TnChild = vHandler.GetChildrenNodeIDs(ToolNodeId[toolBoxIdx]);
                    if (TnChild.Length > 0)
                    {
                        int[] T2Child = vHandler.GetChildrenNodeIDs(TnChild[0]);
                        if (T2Child.Length > 0)
                        {
                            int[] T3Child = vHandler.GetChildrenNodeIDs(T2Child[0]);
                            if (T3Child.Length > 0)
                                Toolm = T3Child[0];
                        }
                    }
                    matH4 T2;
                    if (Toolm != -1)
                    {
                        T2 = vHandler.GetNodeTransformation(Toolm);
                    }
                    else
                        T2 = new matH4();
                    matH4 rpyRotM;
                    rpyRotM = new matH4(vecH4.V0(0, 1, 0), Math.PI);
                    if (IsProbeSensor)
                        rpyRotM = new matH4();
                    // Tip frame relative to the node: undo T2 and posM, then apply the offset
                    // wrapped on both sides by rpyRotM.
                    var Trot = T2.Inverse() * posM.Inverse() * rpyRotM * addPosM * rpyRotM;
                    var res3 = vNode.SetFramePlacement(ToolTipNodeIdx[toolBoxIdx], Trot);
                    // Holder parts take only posM's translation, followed by T2 and the same
                    // rotation.
                    var MidT = vcalc.MatrixT(posM.w.x, posM.w.y, posM.w.z);

                    SetToolHolderPos(toolBoxIdx, MidT*T2*rpyRotM, ToolRead.ToolType);
                }
                if (toolCode >= 0)
                {

                    if (ToolRead.ToolType != eSolidToolTypeNET.NONE)
                    {
                        // For the collision solid, types 1..20 get a zero radius, length, cut
                        // length or shank replaced by 0.001.
                        if (0 < (int)ToolRead.ToolType && (int)ToolRead.ToolType < 21)
                        {
                            if (ToolRead.tdm.oRGeom == 0) ToolRead.tdm.oRGeom = 0.001;
                            if (ToolRead.tdm.oLGeom == 0) ToolRead.tdm.oLGeom = 0.001;
                            if (ToolRead.tdm.oCutLength == 0) ToolRead.tdm.oCutLength = 0.001;
                            if (ToolRead.tdm.oShankDiam == 0) ToolRead.tdm.oShankDiam = 0.001;
                        }

                        // Pushes only when the cache has no entry for this node or GetToolIsSame
                        // reports a change; a collision scale other than 1/1/1 is logged first.
                        try
                        {
                            //Performance: only set Scene-Tool-Data if Tool is different
                            if (!ToolNodeActTool.Any() || !ToolNodeActTool.ContainsKey(ToolNodeId[toolBoxIdx]) ||// dictionary is initially empty !!! prior to start P3 simulation
                                !GetToolIsSame(ToolRead, ToolNodeActTool[ToolNodeId[toolBoxIdx]]))
                            {
                                var currcoll = vHandler.GetCollidingGeometryScale(ToolNodeId[toolBoxIdx]);
                                if (!(currcoll[0] == 1 && currcoll[1] == 1 && currcoll[2] == 1))
                                {
                                    TelmeDor.Config.Debug.Write($"Collision ResetSafetyTool ({ToolNodeId[toolBoxIdx]}) set:"+currcoll[0]+"/"+currcoll[1]+"/"+currcoll[2]+">>1/1/1");
                                }
                                vHandler.SetToolData(ToolRead, ToolNodeId[toolBoxIdx]);
                                ToolChangeFb = true;
                                if (iCh >= 0 && iCh < TextChToolChangeError.Length)
                                    TextChToolChangeError[iCh] = "";
                            }
                            else
                            {
                                // Unchanged tool: the channel's stored error is shown again, or
                                // the message is cleared; ChToolChangeError keeps the final clear
                                // from hiding it.
                                string s = null;
                                if (iCh >= 0 && iCh < TextChToolChangeError.Length)
                                    s = TextChToolChangeError[iCh];
                                if (s == null || s.Length == 0)
                                    fb.ClearMessage();
                                else
                                    fb.SetMessage("ToolError: " + s, "", Feedback.eFbSourceType.ToolChangeError);
                                ChToolChangeError = true;
                            }

                        }
                        catch (Exception e)
                        {
                            // Everything up to and including the marker is dropped from the error
                            // text. Example: 'x SetToolDatat! radius 0' becomes ' radius 0'.
                            var prefix = "SetToolDatat!";
                            var px = e.Message.IndexOf(prefix);
                            var msg = e.Message;
                            if (px >= 0)
                                msg = msg.Remove(0, px + prefix.Length); ;
                            if (iCh >= 0 && iCh < TextChToolChangeError.Length)
                                TextChToolChangeError[iCh] = msg;
                            fb.SetMessage($"ToolError: {msg}", "", Feedback.eFbSourceType.ToolChangeError);
                            ChToolChangeError = true;
                            // Fallback: a zero-size STANDARD_MILL replaces the tool in the
                            // collision scene; if that throws too, the error is dropped and the
                            // return stays false.
                            try
                            {
                                //remove invalid tool from collision checker
                                ToolRead.ToolType = eSolidToolTypeNET.STANDARD_MILL;
                                ToolRead.tdm.oCutLength = 0;
                                ToolRead.tdm.oLGeom = 0;
                                ToolRead.tdm.oRGeom = 0;
                                ToolRead.tdm.oLWear = 0;
                                ToolRead.tdm.oRWear = 0;
                                ToolRead.tdm.oShankDiam = 0;
                                vHandler.SetToolData(ToolRead, ToolNodeId[toolBoxIdx]);
                                ToolChangeFb = true;
                            }
                            catch (Exception ee)
                            {
                                String msg2 = ee.Message;
                            }
                        }
                        // The cache keeps what was pushed: the read record, or the zeroed one
                        // after an error, so the same command after an error differs from the
                        // cache and is pushed again.
                        ToolNodeActTool[ToolNodeId[toolBoxIdx]] = ToolRead;
                    }
                    else
                    {
                        // A NONE type is pushed as a zero-size STANDARD_MILL and cached as null,
                        // so GetToolIsSame never matches it and every later NONE command pushes
                        // again.
                        ToolRead.ToolType = eSolidToolTypeNET.STANDARD_MILL;
                        ToolRead.tdm.oCutLength = 0;
                        ToolRead.tdm.oLGeom = 0;
                        ToolRead.tdm.oRGeom = 0;
                        ToolRead.tdm.oLWear = 0;
                        ToolRead.tdm.oRWear = 0;
                        ToolRead.tdm.oShankDiam = 0;
                        //Performance: only set Scene-Tool-Data if Tool is different
                        if (!ToolNodeActTool.Any() || !ToolNodeActTool.ContainsKey(ToolNodeId[toolBoxIdx]) ||
                            !GetToolIsSame(ToolRead, ToolNodeActTool[ToolNodeId[toolBoxIdx]]))
                        {
                            var currcoll = vHandler.GetCollidingGeometryScale(ToolNodeId[toolBoxIdx]);
                            if (!(currcoll[0] == 1 && currcoll[1] == 1 && currcoll[2] == 1))
                            {
                                TelmeDor.Config.Debug.Write($"Collision ResetSafetyTool ({ToolNodeId[toolBoxIdx]}) set:" + currcoll[0] + "/" + currcoll[1] + "/" + currcoll[2] + ">>1/1/1");
                            }

                            vHandler.SetToolData(ToolRead, ToolNodeId[toolBoxIdx]);
                            ToolNodeActTool[ToolNodeId[toolBoxIdx]] = null;
                            ToolChangeFb = true;
                            if (iCh >= 0 && iCh < TextChToolChangeError.Length)
                                TextChToolChangeError[iCh] = "";
                        }
                    }
                }
                else
                {
                    // Tool index without a tool code: only the channel's error text is reset.
                    ToolChangeFb = true;
                    if (iCh >= 0 && iCh < TextChToolChangeError.Length)
                        TextChToolChangeError[iCh] = "";
                }
            }
            else
            {
                ToolChangeFb = true;
            }

            if (toolCode >= 0)
            {
                // Workpiece-tool collision is one scene-wide switch, on only while the last loaded
                // tool is a PROBE.
                if (ToolRead.ToolType == eSolidToolTypeNET.PROBE)
                    vHandler.ActivateWorkpieceToolCollision = true;
                else
                    vHandler.ActivateWorkpieceToolCollision = false;
                // LastTisProbe is written only for channels 0..7.
                if (iCh >= 0 && iCh < LastTisProbe.Length)
                    LastTisProbe[iCh] = ToolRead.ToolType == eSolidToolTypeNET.PROBE;
            }


            if (!ChToolChangeError)
                fb.ClearMessage();

            return ToolChangeFb;
        }

        /// <summary>
        /// Decides whether a tool needs no new push: both null counts as same, one null as
        /// different. With equal types, 1..20 compares the mill record and 21..26 the lathe and
        /// holder record, doubles through DoubleAreEqual and the rest exactly. Types 1001 and 1002
        /// always count as different, as does any other type outside these ranges.
        /// </summary>
        private bool GetToolIsSame(uToolDataNET NewTool, uToolDataNET oldTool)
        {
            var res = false;
            if ((NewTool != null) && (oldTool != null))
            {
                if (NewTool.ToolType == oldTool.ToolType)
                {
                    if ((int)NewTool.ToolType >= 1 && (int)NewTool.ToolType < 21)
                    {

                        res = true;
                        res &= DoubleAreEqual(NewTool.tdm.oLGeom, oldTool.tdm.oLGeom);
                        res &= DoubleAreEqual(NewTool.tdm.oLWear, oldTool.tdm.oLWear);
                        res &= DoubleAreEqual(NewTool.tdm.oRGeom, oldTool.tdm.oRGeom);
                        res &= DoubleAreEqual(NewTool.tdm.oRWear, oldTool.tdm.oRWear);
                        res &= DoubleAreEqual(NewTool.tdm.oToolNoseRad, oldTool.tdm.oToolNoseRad);
                        res &= DoubleAreEqual(NewTool.tdm.oToolNoseRadWear, oldTool.tdm.oToolNoseRadWear);
                        res &= DoubleAreEqual(NewTool.tdm.oDrillAngle, oldTool.tdm.oDrillAngle);
                        res &= DoubleAreEqual(NewTool.tdm.oCutLength, oldTool.tdm.oCutLength);
                        res &= DoubleAreEqual(NewTool.tdm.oShankDiam, oldTool.tdm.oShankDiam);
                        res &= NewTool.tdm.oQValue == oldTool.tdm.oQValue;
                        res &= NewTool.tdm.oNumbOfCuttingEdges == oldTool.tdm.oNumbOfCuttingEdges;
                        res &= NewTool.tdm.chIndex == oldTool.tdm.chIndex;
                    }
                    else if ((int)NewTool.ToolType >= 21 && (int)NewTool.ToolType < 27)
                    {
                        res = true;
                        res &= NewTool.tdl.Insert == oldTool.tdl.Insert;
                        res &= DoubleAreEqual(NewTool.tdl.valXgeo, oldTool.tdl.valXgeo);
                        res &= DoubleAreEqual(NewTool.tdl.valYgeo, oldTool.tdl.valYgeo);
                        res &= DoubleAreEqual(NewTool.tdl.valZgeo, oldTool.tdl.valZgeo);
                        res &= DoubleAreEqual(NewTool.tdl.valXwr, oldTool.tdl.valXwr);
                        res &= DoubleAreEqual(NewTool.tdl.valYwr, oldTool.tdl.valYwr);
                        res &= DoubleAreEqual(NewTool.tdl.valZwr, oldTool.tdl.valZwr);
                        res &= DoubleAreEqual(NewTool.tdl.oRadius, oldTool.tdl.oRadius);
                        res &= DoubleAreEqual(NewTool.tdl.oDiameter, oldTool.tdl.oDiameter);
                        res &= DoubleAreEqual(NewTool.tdl.oFormAngle, oldTool.tdl.oFormAngle);
                        res &= DoubleAreEqual(NewTool.tdl.oThickness, oldTool.tdl.oThickness);
                        res &= DoubleAreEqual(NewTool.tdl.offsFormTurn, oldTool.tdl.offsFormTurn);
                        res &= DoubleAreEqual(NewTool.tdl.oShaftWidthC, oldTool.tdl.oShaftWidthC);
                        res &= DoubleAreEqual(NewTool.tdl.oCutWidth, oldTool.tdl.oCutWidth);
                        res &= DoubleAreEqual(NewTool.tdl.oCutLength, oldTool.tdl.oCutLength);
                        res &= DoubleAreEqual(NewTool.tdl.oExtraC, oldTool.tdl.oExtraC);
                        res &= DoubleAreEqual(NewTool.tdl.oExtraD, oldTool.tdl.oExtraD);
                        res &= DoubleAreEqual(NewTool.tdl.oExtraE, oldTool.tdl.oExtraE);
                        res &= NewTool.tdl.Qval == oldTool.tdl.Qval;
                        res &= NewTool.tdl.oToolDir == oldTool.tdl.oToolDir;
                        res &= NewTool.tdl.oToolSubType == oldTool.tdl.oToolSubType;
                        res &= NewTool.tdl.chIndex == oldTool.tdl.chIndex;

                        res &= NewTool.tdl.oHolderType == oldTool.tdl.oHolderType;
                        res &= DoubleAreEqual(NewTool.tdl.oHolderLength, oldTool.tdl.oHolderLength);
                        res &= DoubleAreEqual(NewTool.tdl.oHolderHeight, oldTool.tdl.oHolderHeight);
                        res &= DoubleAreEqual(NewTool.tdl.oArborShaftLengthA, oldTool.tdl.oArborShaftLengthA);
                        res &= DoubleAreEqual(NewTool.tdl.oArborLengthB, oldTool.tdl.oArborLengthB);
                        res &= DoubleAreEqual(NewTool.tdl.oArborWidthD, oldTool.tdl.oArborWidthD);
                        res &= DoubleAreEqual(NewTool.tdl.oArborChamferLengthE, oldTool.tdl.oArborChamferLengthE);
                        res &= DoubleAreEqual(NewTool.tdl.oArborChamferWidthF, oldTool.tdl.oArborChamferWidthF);
                        res &= DoubleAreEqual(NewTool.tdl.oArborOverLengthH, oldTool.tdl.oArborOverLengthH);
                        res &= DoubleAreEqual(NewTool.tdl.oArborOverWidthI, oldTool.tdl.oArborOverWidthI);
                        res &= DoubleAreEqual(NewTool.tdl.oArborAngleG, oldTool.tdl.oArborAngleG);
                    }
                    else if ((int)NewTool.ToolType >= 1001 && (int)NewTool.ToolType < 1003)
                    {
                        res = false;
                    }
                }
                else
                    res = false;
            }
            else if ((NewTool == null) && (oldTool == null))
                res = true;
            else
                res = false;

            return res;
        }

        /// <summary>
        /// Strict tolerance test: 1 and 1.0000005 are equal, 1 and 1.000002 are not.
        /// </summary>
        public static bool DoubleAreEqual(double a, double b, double epsilon = 1e-6)
            => Math.Abs(a - b) < epsilon;

        /// <summary>
        /// Reports probe hit changes since the last Step: a probe that became hit sends state 0,
        /// one that was released sends 1, only for probes with a slot from their name. It sees
        /// changes only when called after CollisionWithTool and before Step.
        /// </summary>
        public void RefreshMachMoved()
        {
            for (int i = 0; i < ToolMeasList.Count; i++)
            {
                if (ToolMeasList[i] != LastToolMeasList[i])
                {
                    int cProbe = ToolProbePid[i];
                    int probeState = 1;
                    if (ToolMeasList[i])
                        probeState = 0;
                    if (cProbe > -1)
                        SwMachineKeyb.SetTouchBtn(cProbe,probeState);
                }
            }
        }

        /// <summary>
        /// Ends a cycle: the current hit states become the previous ones.
        /// </summary>
        public void Step()
        {
            for (int i = 0; i < ToolMeasList.Count; i++)
            {
                LastToolMeasList[i] = ToolMeasList[i];
            }
        }

        /// <summary>
        /// Checks a collision pair against tools and probes. rToolColl is only ever set to true and
        /// marks that one ID is the active tool node of a channel with a tool code, or the first
        /// probe when it is named 'MeasProbe'. When rToolColl is set, each probe whose node is in
        /// the pair is marked hit; the result is true only if the pair also involves the first
        /// probe.
        /// </summary>
        public bool CollisionWithTool(int iCollID1, int iCollID2, ref bool rToolColl)
        {
            bool res1 = false;
            for (int i = 0; i < ChLastToolCode.Length; i++)
            {
                // toolCode first holds a tool index from the channel map and is then replaced by
                // that tool's node ID, staying -1 when none resolves.
                int toolCode = -1; // toolBoxIdx ... index of coordinate system representing the tools
                if (ChLastToolCode[i] > -1)
                {
                    if (ChToolNodeIdx[i] != null)
                    {
                        // A single-tool channel uses its only tool whatever the code; others look
                        // up the last code as sub-tool number.
                        if (ChToolNodeIdx[i].Count == 1)
                            toolCode = ChToolNodeIdx[i].Values[0];
                        else if (!ChToolNodeIdx[i].TryGetValue(ChLastToolCode[i], out toolCode))
                            toolCode = -1;
                    }
                    if (toolCode >= 0 && toolCode < ToolNodeId.Length)
                        toolCode = ToolNodeId[toolCode];
                }
                if (!rToolColl && (iCollID1 == toolCode || iCollID2 == toolCode))
                    rToolColl = true;
                if (rToolColl)
                {
                    break;
                }
            }
            //Wenn Kollision mit P3, dann auch ToolCollision setzen!

            if (ToolProbeNodeId.Count > 0 && (iCollID1 == ToolProbeNodeId[0] || iCollID2 == ToolProbeNodeId[0]))
            {
                if (!rToolColl && !MeasProbeIsToolOrWP[0])//tool-probe???
                    rToolColl = true;
            }

            // The return value reports only a tool collision that involves the first probe.
            if (ToolProbeNodeId.Count > 0 && rToolColl && (iCollID1 == ToolProbeNodeId[0] || iCollID2 == ToolProbeNodeId[0]))
                res1 = true;
            if (ToolProbeNodeId.Count > 0 && rToolColl)
            {
                for (int i = 0; i < ToolMeasList.Count; i++)
                {
                    if (ToolProbeNodeId.Count < i)
                    {
                        break;
                    }
                    // Marks every probe in the pair, not only the first one.
                    if (iCollID1 == ToolProbeNodeId[i] || iCollID2 == ToolProbeNodeId[i])
                        ToolMeasList[i] = true;
                }
            }

            return res1;
        }

        /// <summary>
        /// Node ID of the channel's active tool, -1 when there is none; the channel must be 0..7.
        /// </summary>
        public int GetActToolNodeID(int channel)
        {
            var ix = ChLastToolIdx[channel];
            if (ix > -1)
                return ToolNodeId[ix];
            else
                return -1;
        }

        /// <summary>
        /// Maps each tool node ID to its tip frame handle; tools beyond the frame list are left
        /// out.
        /// </summary>
        public SortedList<int, int> GetToolNodeIDxIdx()
        {
            SortedList<int, int> res = new SortedList<int, int>();
            for (int i = 0; i < ToolNodeId.Length; i++)
            {
                if(ToolTipNodeIdx.Count>i)
                    res.Add(ToolNodeId[i], ToolTipNodeIdx[i]);

            }
            return res;
        }

        public int[] GetActToolIdxs()
        {
            // Returns a copy, so callers cannot change the per-channel indices.
            return (int[])ChLastToolIdx.Clone();
        }

        public SortedList<int, GLVisualizerNET.uToolDataNET> GetToolNodeActTool
        {
            // Returns the cache itself, not a copy; changes made by a caller affect which tools
            // ToolChangeCmd treats as unchanged.
            get { return ToolNodeActTool; }
        }

        /// <summary>
        /// Updates tip frame visibility for every tool except the one given: with coordinate frames
        /// hidden each frame is switched off, with them shown only frames of tools active in some
        /// channel are switched on and the others are left as they are.
        /// </summary>
        public void SetTempNodeVisible(int iVisibleEditorToolID)
        {
            bool result = false;
            for (int i = 0; i < ToolTipNodeIdx.Count; i++)
            {
                if (ToolTipNodeIdx[i] >= 0 && ToolNodeId[i] != iVisibleEditorToolID)
                {
                    if (!VisibleProps.VisibleCoordSys || ChLastToolIdx.Contains(i))
                        result = vNode.ActivateFrameNode(ToolTipNodeIdx[i], VisibleProps.VisibleCoordSys);
                }
            }
        }

        /// <summary>
        /// Clears all probe hits; the next RefreshMachMoved reports a release for probes that were
        /// hit at the last Step.
        /// </summary>
        public void ResetToolMeas()
        {
            for (int i = 0; i < ToolMeasList.Count; i++)
                ToolMeasList[i] = false;
        }

        /// <summary>
        /// sets the scaling for tool-stl-files, specified in Collision-Geometries
        /// </summary>
        /// <param name="iToolNodeID">toolNode-ID like in GetToolIDs()</param>
        /// <param name="iScaleReduce">shrink scale to false intersec</param>
        public void SetToolScale(int iToolNodeID, bool iScaleReduce)
        {
            // Without reduction the scale goes back to 1/1/1.
            var newScale = (double[])NormalScale.Clone();
            if (iScaleReduce)
            {
                var curr = vHandler.GetCollidingGeometryScale(iToolNodeID);
                
                // Reduction is applied only from scale 1/1/1, so a call on a tool that is already
                // reduced returns without changes.
                if ((curr != null) && (curr.Length == 3) && (curr[0] == 1) && (curr[1] == 1) && (curr[2] == 1))
                {
                    // Shortens by 0.1 length units. Example, mill type: L 50 gives Z scale 0.998
                    // and R 5 gives X/Y 0.98; turning type with Z geometry 20 gives 0.995 on all
                    // axes. Sizes of 0.1 or less keep scale 1.
                    var reductionLength = 0.1; //Toolgeoms nur Kurz-Scalieren

                    if (ToolNodeActTool[iToolNodeID] != null)
                    {
                        var ttype = ToolNodeActTool[iToolNodeID].ToolType;
                        if (1 <= (int)ttype && (int)ttype < 21)
                        {
                            if (ToolNodeActTool[iToolNodeID].tdm.oLGeom > reductionLength)
                                newScale[2] = (ToolNodeActTool[iToolNodeID].tdm.oLGeom - reductionLength) / ToolNodeActTool[iToolNodeID].tdm.oLGeom;
                            if (ToolNodeActTool[iToolNodeID].tdm.oRGeom > reductionLength)
                                newScale[1] = newScale[0] = (ToolNodeActTool[iToolNodeID].tdm.oRGeom - reductionLength) / ToolNodeActTool[iToolNodeID].tdm.oRGeom;
                        }
                        else if (21 <= (int)ttype && (int)ttype <= 29)
                        {
                            if (Math.Abs(ToolNodeActTool[iToolNodeID].tdl.valZgeo) > reductionLength)
                                newScale[0] = newScale[1] = newScale[2] = 1 - reductionLength / ToolNodeActTool[iToolNodeID].tdl.valZgeo;
                        }
                    }
                }
                else
                    return;
            }

            
            vHandler.SetCollidingGeometryScale(iToolNodeID, newScale);

            var sw = new Stopwatch();
            sw.Start();
            // Polls the collision update every 20 ms until it returns a non-negative code; after 3
            // s an alarm is raised and the loop ends.
            while (vHandler.UpdateToolStockCollisionGeometry() < 0)
            {
                if (sw.ElapsedMilliseconds > 3000)
                {
#pragma warning disable CS0618 // Type or member is obsolete
                    fb.SetAlarm("Stock-tool collision update failed!");
#pragma warning restore CS0618 // Type or member is obsolete
                    break;
                }
                Thread.Sleep(20);
            }
            sw.Stop();
        }

        #region Methods

        /// <summary>
        /// Get tool direction lathe.
        /// </summary>
        /// <param name="iTool">Tool data.</param>
        /// <returns>Direction according to tool dir.</returns>
        private double[] GetToolDirLathe(uToolDataNET iTool)
        {
            // CENTER points down like DOWN; any other direction returns null, which ToolChangeCmd
            // replaces by -Z.
            switch (iTool.tdl.oToolDir)
            {
                case eSolidToolDirNET.DOWN:
                    return new double[] { 0, 0, -1 }; //Radius Left
                case eSolidToolDirNET.FORWARD:
                    return new double[] { -1, 0, 0 }; // Radius Left
                case eSolidToolDirNET.UP:
                    return new double[] { 0, 0, 1 }; //Radius Right
                case eSolidToolDirNET.REVERSE:
                    return new double[] { 1, 0, 0 }; //Radius Right
                case eSolidToolDirNET.CENTER:
                    return new double[] { 0, 0, -1 }; // Bohrer
                default:
                    return null;
            }
        }
        /// <summary>
        /// Same mapping for the controller enum, but without CENTER, which returns null here.
        /// </summary>
        private double[] GetToolDirLathe(Direct.Channel.ToolSolidLathe.eSolidToolDir iToolDir)
        {
            switch (iToolDir)
            {
                case Direct.Channel.ToolSolidLathe.eSolidToolDir.DOWN:
                    return new double[] { 0, 0, -1 }; //Radius Left
                case Direct.Channel.ToolSolidLathe.eSolidToolDir.FORWARD:
                    return new double[] { -1, 0, 0 }; // Radius Left
                case Direct.Channel.ToolSolidLathe.eSolidToolDir.UP:
                    return new double[] { 0, 0, 1 }; //Radius Right
                case Direct.Channel.ToolSolidLathe.eSolidToolDir.REVERSE:
                    return new double[] { 1, 0, 0 }; //Radius Right
                default:
                    return null;
            }
        }
        /// <summary>
        /// Builds a turning tool's node transform: a translation by the summed compensation with X
        /// and Z negated, then the orientation for the tool direction, then the Q value or holder
        /// rotation. It zeroes the compensation on the passed record itself, so ToolChangeCmd later
        /// caches and pushes that record with zero X/Y/Z geometry and wear.
        /// </summary>
        private matH4 GetLatheToolTrafo(uToolDataNET iTool)
        {
            var comp = new double[] { iTool.tdl.valXgeo + iTool.tdl.valXwr, iTool.tdl.valYgeo + iTool.tdl.valYwr, iTool.tdl.valZgeo + iTool.tdl.valZwr };
            iTool.tdl.valXgeo = 0;
            iTool.tdl.valXwr = 0;
            iTool.tdl.valYgeo = 0;
            iTool.tdl.valYwr = 0;
            iTool.tdl.valZgeo = 0;
            iTool.tdl.valZwr = 0;

            matH4 QValTrafo = new matH4();
            matH4 orientTrafo = new matH4();
            
            // Types 23..26 use a base orientation plus the groove rotation from Q value and
            // direction; other types use the holder-type rotation.
            if (23 <= (int)iTool.ToolType && (int)iTool.ToolType < 27)
            {
                orientTrafo = new matH4(vecH4.V0(0, 1, 0), -Math.PI / 2) * new matH4(vecH4.V0(0, 0, 1), -Math.PI / 2);
                QValTrafo = GetGrooveRotMat(iTool.tdl.Qval, iTool.tdl.oToolDir);
            }
            else
            {
                QValTrafo = GetQValRotMat(iTool.tdl);
            }

            // DOWN, UP and REVERSE replace orientTrafo, including the groove base orientation;
            // FORWARD and CENTER keep it.
            switch (iTool.tdl.oToolDir)
            {
                case eSolidToolDirNET.DOWN:
                    orientTrafo = new matH4(vecH4.V0(0, 1, 0), -Math.PI / 2); //Radius Left
                    break;
                case eSolidToolDirNET.FORWARD:
                    break;
                case eSolidToolDirNET.UP:
                    orientTrafo = new matH4(vecH4.V0(0, 1, 0), Math.PI / 2); //Radius Right
                    break;
                case eSolidToolDirNET.REVERSE:
                    orientTrafo = new matH4(vecH4.V0(0, 1, 0), Math.PI); //Radius Right
                    break;
            }
            // Example: compensation (40, 0, 25) gives the translation (-40, 0, -25).
            matH4 compTrafo = new matH4(-comp[0], comp[1], -comp[2]);
            matH4 res = compTrafo * orientTrafo * QValTrafo;
            return res;
        }

        /// <summary>
        /// Rotation per Q value: 1 a half turn about Y, 2 a matrix with the X axis negated, 4 that
        /// matrix times the half turn, 5..8 turns of ±135° and ±45° about Y; 0, 3, 9 and all others
        /// a default matrix.
        /// </summary>
        private matH4 GetQValRotMat(int iQVal)
        {
            switch (iQVal)
            {
                case 0:
                    return new matH4();
                case 1:
                    return new matH4(vecH4.V0(0, 1, 0), Math.PI);
                case 2:
                    return new matH4(vecH4.V0(-1, 0, 0), vecH4.V0(0, 1, 0), vecH4.V0(0, 0, 1), vecH4.V1(0, 0, 0));
                case 3:
                    return new matH4();
                case 4:
                    return new matH4(vecH4.V0(-1, 0, 0), vecH4.V0(0, 1, 0), vecH4.V0(0, 0, 1), vecH4.V1(0, 0, 0)) * new matH4(vecH4.V0(0, 1, 0), Math.PI);
                case 5:
                    return new matH4(vecH4.V0(0, 1, 0), Math.PI * 0.75);
                case 6:
                    return new matH4(vecH4.V0(0, 1, 0), -Math.PI * 0.75);
                case 7:
                    return new matH4(vecH4.V0(0, 1, 0), -Math.PI * 0.25);
                case 8:
                    return new matH4(vecH4.V0(0, 1, 0), Math.PI * 0.25);
                case 9:
                    return new matH4();
                default:
                    return new matH4();
            }

        }
        private matH4 GetQValRotMat(ToolDataLatheNET toolVal)
        {
            // The listed holder types get a matrix with the Y and Z axes negated; all others a
            // default matrix.
            switch (toolVal.oHolderType)
            {
                case eToolHolderTypeNET.DDLNL123GG19:
                case eToolHolderTypeNET.DDPNL123GG15:
                case eToolHolderTypeNET.DDPNN123GG16:
                case eToolHolderTypeNET.DDQNL123GG18:
                case eToolHolderTypeNET.DDSNN123GG15:
                case eToolHolderTypeNET.DDSNL123GG16:
                case eToolHolderTypeNET.DDUNL123GG16:
                case eToolHolderTypeNET.DDUNL123GG15:
                case eToolHolderTypeNET.SVHBR32:
                case eToolHolderTypeNET.SVQBL3225:
                case eToolHolderTypeNET.SVQBR3225:
                case eToolHolderTypeNET.SVJBL3225:
                    return new matH4(vecH4.V0(1, 0, 0), vecH4.V0(0, -1, 0), vecH4.V0(0, 0, -1), vecH4.V1(0, 0, 0));
                case eToolHolderTypeNET.Unknown:
                    return new matH4();
                default:
                    return new matH4();
            }
        }

        private matH4 GetGrooveRotMat(int iQVal, eSolidToolDirNET iToolDir)
        {
            // DOWN and UP add the X-negated matrix and a -90° turn about Y after the Q value
            // rotation; FORWARD and REVERSE use the Q value rotation alone; CENTER and others a
            // default matrix.
            var qvalMat = GetQValRotMat(iQVal);
            switch (iToolDir)
            {
                case eSolidToolDirNET.DOWN:
                    return qvalMat * new matH4(vecH4.V0(-1, 0, 0), vecH4.V0(0, 1, 0), vecH4.V0(0, 0, 1), vecH4.V1(0, 0, 0)) * new matH4(vecH4.V0(0, 1, 0), -Math.PI / 2);
                case eSolidToolDirNET.FORWARD:
                    return qvalMat;
                case eSolidToolDirNET.UP:
                    return qvalMat * new matH4(vecH4.V0(-1, 0, 0), vecH4.V0(0, 1, 0), vecH4.V0(0, 0, 1), vecH4.V1(0, 0, 0)) * new matH4(vecH4.V0(0, 1, 0), -Math.PI / 2);
                case eSolidToolDirNET.REVERSE:
                    return qvalMat;
                case eSolidToolDirNET.CENTER:
                    return new matH4();
                default:
                    return new matH4();
            }
        }

        /// <summary>
        /// Moves a tool's holder STL parts to match its new placement. Holder and undefined parts
        /// go to the tool node's parent frame, shaft parts additionally by iTNodeTrafo, arbor parts
        /// keep their matrix. Matrices are relative to the holder body, hence the inverse of its
        /// world transform. The rigid body graph and collision scene are rebuilt only when a part's
        /// matrix changed, judged through TransformCalc.MatrToRpy.
        /// </summary>
        private void SetToolHolderPos(int iToolIdx, matH4 iTNodeTrafo, eSolidToolTypeNET iToolType)
        {
            ToolHolders hInfo = THolderInfo[ToolNodeId[iToolIdx]];
            if (hInfo != null && hInfo.LinkID > -1)
            {
                RIGID_BODY_NET_2 holderRBody = vLoader.GetRigidBody(hInfo.LinkID);
                var STLcomps = holderRBody.RB_STLGeoms;
                bool changeOccured = false;
                if (holderRBody != null && STLcomps.Length > 0)
                {
                    for (int i = 0; i < STLcomps.Length; i++)
                    {
                        matH4 stlMat = STLcomps[i].STL_Mx;

                        
                        switch (ToolHolders.DecodeType(STLcomps[i].STL_Path))
                        {
                            case eHolderType.Undefined:
                                stlMat = holderRBody.World_Trafo.Inverse() * vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(ToolNodeId[iToolIdx]));
                                break;
                            case eHolderType.Holder:
                                stlMat = holderRBody.World_Trafo.Inverse() * vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(ToolNodeId[iToolIdx]));
                                break;
                            case eHolderType.Shaft:
                                stlMat = holderRBody.World_Trafo.Inverse() * vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(ToolNodeId[iToolIdx])) * iTNodeTrafo;
                                break;
                            case eHolderType.Arbor:
                                break;
                        }
                        if (TransformCalc.MatrToRpy(STLcomps[i].STL_Mx) != TransformCalc.MatrToRpy(stlMat))
                        {
                            STLcomps[i].ChangeMatrix(stlMat);
                            changeOccured = true;
                        }
                    }
                }

                if (changeOccured)
                {
                    vLoader.RebuildRigidBodyGraph();
                    vHandler.RebuildCollisionScene();
                }
            }
        }

        #region Load IDs

        /// <summary>
        /// Creates one tip frame per tool node (size argument 100), placed at a default matrix and
        /// hidden, so ToolTipNodeIdx has the same order as ToolNodeId; ChangeActiveToolTempNode
        /// shows the active tool's frame later.
        /// </summary>
        private void LoadToolIDs()
        {
            matH4 tmpTrafo = new matH4(); 
            ToolTipNodeIdx.Clear();
            for (int i = 0; i < ToolNodeId.Length; i++)
            {
                ToolTipNodeIdx.Add(vNode.AddFrame(ToolNodeId[i], 100));
                bool result = vNode.SetFramePlacement(ToolTipNodeIdx[i], tmpTrafo);
                result = vNode.ActivateFrameNode(ToolTipNodeIdx[i], false);
            }
        }

        private void ChangeActiveToolTempNode(int iPrevToolIdx, int iNewToolIdx)
        {
            // An index of -1 on either side means no tool, and that side is skipped.
            if (iPrevToolIdx > -1)
                vNode.ActivateFrameNode(ToolTipNodeIdx[iPrevToolIdx], false);
            if (iNewToolIdx > -1)
                vNode.ActivateFrameNode(ToolTipNodeIdx[iNewToolIdx], VisibleProps.VisibleCoordSys);
        }
        #endregion

        #region Check Unknown tool
        /// <summary>
        /// Rewrites tool types that the scene models through other types. CONICAL becomes TWIST
        /// with shank 2·(R + wear) and radius 0.9·R. CENTER becomes STANDARD_MILL with shank 0.9·R.
        /// USER and DRILL adjust radius, cut length and angle from the cone geometry below. Other
        /// types are left unchanged.
        /// </summary>
        private void CheckUnknownToolMill(ref uToolDataNET oToolData)
        {
            if (oToolData.ToolType == eSolidToolTypeNET.CONICAL)
            {
                oToolData.ToolType = eSolidToolTypeNET.TWIST;
                oToolData.tdm.oShankDiam = (oToolData.tdm.oRGeom + oToolData.tdm.oRWear) * 2;
                oToolData.tdm.oRGeom = oToolData.tdm.oRGeom * 0.9;
            }
            else if (oToolData.ToolType == eSolidToolTypeNET.USER)
            {
                // USER: rTool is the diameter, delR the radius change over the cut length at half
                // the angle. Example: R 5, angle 90, cut length 2 give diameter 10, delR 2, rr 6
                // and cone length ll 5; the cut length stays 2, the radius stays 5, wear becomes 0
                // and the cut length is halved to 1.
                double rTool = (oToolData.tdm.oRGeom + oToolData.tdm.oRWear) * 2; //DMax         
                double theta = (oToolData.tdm.oDrillAngle) * 1;
                double delR = oToolData.tdm.oCutLength * Math.Tan(theta / 2 * Math.PI / 180);
                double ll = oToolData.tdm.oCutLength;
                double rr = rTool;
                // A negative cut length keeps the full diameter in rr and narrows or widens rTool;
                // a positive one narrows or widens rr and computes the length to the cone tip.
                if (oToolData.tdm.oCutLength < 0)
                {
                    rr = rTool;
                    if (theta >= 0)
                        rTool = rTool - 2 * delR; //d2
                    else
                        rTool = rTool + 2 * delR;
                }
                else
                {
                    if (theta >= 0)
                        rr = rTool - 2 * delR; //d1
                    else
                        rr = rTool + 2 * delR;
                    ll = (rTool / 2) / Math.Tan(theta / 2 * Math.PI / 180);
                }

                if (ll < 0)
                    ll = -1 * ll;
                // The cut length is clamped to the cone length, keeping its sign.
                if (Math.Abs(oToolData.tdm.oCutLength) > ll)
                {
                    if (oToolData.tdm.oCutLength < 0)
                        oToolData.tdm.oCutLength = -ll;
                    else
                        oToolData.tdm.oCutLength = ll;
                }
                // A negative angle takes the radius from rr, at least 0.0005.
                if (oToolData.tdm.oDrillAngle < 0)
                {
                    if (rr < 0) rr = 0.001;
                    oToolData.tdm.oRGeom = rr / 2;
                    oToolData.tdm.oRWear = 0;
                }
                else
                {
                    oToolData.tdm.oRGeom = rTool / 2;
                    oToolData.tdm.oRWear = 0;
                }
                oToolData.tdm.oCutLength = oToolData.tdm.oCutLength / 2;
            }

            else if (oToolData.ToolType == eSolidToolTypeNET.CENTER)
            {
                oToolData.ToolType = eSolidToolTypeNET.STANDARD_MILL;
                oToolData.tdm.oShankDiam = oToolData.tdm.oRGeom * 0.9;
            }
            else if (oToolData.ToolType == eSolidToolTypeNET.DRILL)
            {
                // DRILL becomes USER. Example: R 5, angle 90, cut length 4 give theta 45, l 2,
                // angle 180, delR 2, delRomc 6; the shank is capped at 6, L geometry drops by 2,
                // the radius becomes 3, the angle -180 and the cut length 1.
                oToolData.ToolType = eSolidToolTypeNET.USER;

                double rTool = (oToolData.tdm.oRGeom + oToolData.tdm.oRWear) * 2; //DMax         
                double theta = Math.Abs(oToolData.tdm.oDrillAngle) / 2;
                var delRcom = rTool;
                var delRomc = rTool;
                // positive is true for a negative cut length and selects whether the widened
                // (delRcom) or narrowed (delRomc) diameter is computed; the other one stays at the
                // full diameter.
                var positive = oToolData.tdm.oCutLength < 0;
                var l = Math.Abs(oToolData.tdm.oCutLength);
                oToolData.tdm.oDrillAngle = oToolData.tdm.oDrillAngle * 2;
                l = l / 2;
                var delR = l / Math.Tan(theta * Math.PI / 180);
                if (positive)
                    delRcom = rTool + 2 * delR;
                else
                    delRomc = rTool - 2 * delR;

                if (oToolData.tdm.oShankDiam > delRomc)
                    oToolData.tdm.oShankDiam = delRomc;

                // The sign of the doubled angle picks the diameter and is then flipped, so a
                // negative input angle ends positive and a positive one ends negative.
                if (oToolData.tdm.oDrillAngle < 0)  
                {
                    oToolData.tdm.oRWear = 0;
                    oToolData.tdm.oRGeom = delRcom / 2 - oToolData.tdm.oRWear;
                    if (oToolData.tdm.oDrillAngle < 0)
                        oToolData.tdm.oDrillAngle = -1 * oToolData.tdm.oDrillAngle;
                }
                else
                {
                    oToolData.tdm.oRWear = 0;
                    oToolData.tdm.oLGeom -= l;
                    oToolData.tdm.oRGeom = delRomc / 2 - oToolData.tdm.oRWear;
                    if (oToolData.tdm.oDrillAngle > 0)
                        oToolData.tdm.oDrillAngle = -1 * oToolData.tdm.oDrillAngle;
                }
                // The stored cut length ends as a quarter of the input's absolute value.
                l = l / 2;
                oToolData.tdm.oCutLength = l;
            }
        }
        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Snapshot of an STL file's full path and UTC write time; ContainsFile compares both to
        /// detect a changed file. A null FileInfo leaves both at their defaults.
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
        /// Holder STL records of one tool node: the holder link's scene ID and at most one file per
        /// holder kind.
        /// </summary>
        private class ToolHolders
        {
            public int LinkID { get; private set; }

            public bool HasHolder
            {
                get { return Holder != null; }
            }

            public bool HasShaft
            {
                get { return Shaft != null; }
            }

            public bool HasArbor
            {
                get { return Arbor != null; }
            }

            public bool HasUndefinedHolder
            {
                get { return Other != null; }
            }

            public ToolHolderInfo Holder { get; private set; } = null;
            public ToolHolderInfo Shaft { get; private set; } = null;
            public ToolHolderInfo Arbor { get; private set; } = null;
            public ToolHolderInfo Other { get; private set; } = null;

            public ToolHolders(int iLinkID)
            {
                LinkID = iLinkID;
            }

            /// <summary>
            /// Records the file under its kind, taken from the file name, only if the holder body
            /// already has an STL with the same full path; otherwise nothing changes.
            /// </summary>
            public void Refresh(FileInfo iSTLInfo, RIGID_BODY_NET_2 iHolderRB)
            {
                if (iSTLInfo != null && iHolderRB != null)
                {
                    var holderType = DecodeType(iSTLInfo.Name);
                    int shapeID = -1;
                    var stls = iHolderRB.RB_STLGeoms;
                    var matching = stls.Where(stl => stl.STL_Path == iSTLInfo.FullName);
                    if (matching.Count() > 0)
                        shapeID = matching.First().STL_Shape_ID;
                    if (shapeID > -1)
                    {
                        switch (holderType)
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
                        }
                    }
                }
            }

            /// <summary>
            /// Forgets all files but keeps LinkID.
            /// </summary>
            public void Clear()
            {
                Holder = null;
                Shaft = null;
                Arbor = null;
                Other = null;
            }

            /// <summary>
            /// True only when the record for the file's kind has the same full path and write time,
            /// so a rewritten file counts as new.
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
            /// Points the record to another holder body by its scene ID.
            /// </summary>
            public void ChangeLinkID(RIGID_BODY_NET_2 iNewHolderRB)
            {
                LinkID = iNewHolderRB.RB_sceneID;
            }

            /// <summary>
            /// Kind from the name suffix, case-insensitive. Example: 'Spindle_Shaft.STL' gives
            /// Shaft, 'x.stl' gives Undefined.
            /// </summary>
            public static eHolderType DecodeType(string iFName)
            {
                eHolderType res = eHolderType.Undefined;
                if (iFName.ToLower().EndsWith("_shaft.stl".ToLower()))
                    res = eHolderType.Shaft;
                else if (iFName.ToLower().EndsWith("_holder.stl".ToLower()))
                    res = eHolderType.Holder;
                else if (iFName.ToLower().EndsWith("_arbor.stl".ToLower()))
                    res = eHolderType.Arbor;
                return res;
            }
        }
    }
}
