/*
 * Maps the axis nodes of a scene-graph machine model onto controller axes, spindles and PLC
 * registers, then copies live values into the model's joint lists on each cycle. Init takes the
 * scene handler and loader from the modelling data, and InitVariables sets the spindle defaults.
 * LookupPhyAxisNodes scans every axis label, splits it with DecodeNodeName, and fills the index
 * tables and the PLC axis and turret lists. The Read methods use those tables to write spindle
 * angles, turret positions and PLC axis positions into the joint and collision lists, at the
 * label's index. The lookup needs Init first, and calling InitVariables after a lookup resets the
 * spindle node directions the lookup set.
 */
using System;
using System.Collections.Generic;

using GL = GLVisualizerNET;

using AlnoTo.Direct;
using AlnoTo.Measure;

namespace GarviNia.ModelHandling
{
    /// <summary>
    /// Holds the node-to-axis mapping built by LookupPhyAxisNodes; every later Read call depends on
    /// that mapping.
    /// </summary>
    class AxisHandling
    {
        private Feedback fb;

        /// <summary>
        /// Scene handler and loader are only set by Init; LookupPhyAxisNodes dereferences both, so
        /// Init must come first.
        /// </summary>
        GLVisualizerNET.SceneHandler vHandler = null;
        GLVisualizerNET.SceneLoaderNET vLoader = null;

        /// <summary>
        /// Rebuilt by each lookup: one entry per PLCA label and one per PLCPOS label in the
        /// accepted cell range.
        /// </summary>
        private List<PlcAxisSim> plcAxisList = new List<PlcAxisSim>();
        private List<PlcPosTurr> plcPosTurr = new List<PlcPosTurr>();

        /// <summary>
        /// Indexed by controller axis number minus one; holds the scene node ID, or -1 when no
        /// label matched that axis.
        /// </summary>
        private int[] PhysAxisNodesID{ get; set; } = new int[AlnoTo.Direct.Config.NumberOfAxes];
        /// <summary>
        /// Same indexing, but holds the label's position in vHandler.AxesLabels, which is also the
        /// slot in the joint value lists.
        /// </summary>
        private int[] PhysAxisModelIdx { get; set; } = new int[AlnoTo.Direct.Config.NumberOfAxes];
        /// <summary>
        /// Indexed by spindle number minus one, filled from SC labels; -1 means no node is mapped.
        /// </summary>
        private int[] SpindleNodesID { get; set; } = new int[AlnoTo.Direct.Config.NumberOfSpindles];
        private int[] SpindleModelIdx { get; set; } = new int[AlnoTo.Direct.Config.NumberOfSpindles];
        private int NumbOfUsedPhysAxes = 0;
        private int NumbOfUsedSpindles = 0;

        /// <summary>
        /// Sixteen entries, matching the SC index range 1 to 16 accepted during lookup.
        /// </summary>
        private SpindleStateStruct[] SpindlesStateList{ get; set; } = new SpindleStateStruct[16];


        /// <summary>
        /// When true, LookupPhyAxisNodes clears the tables but skips the whole node scan.
        /// </summary>
        private bool BaseGraphics { get; set; } = false;
        /// <summary>
        /// Filled with each channel's mechanical type during lookup, for used and unused channels
        /// alike.
        /// </summary>
        private AlnoTo.Parameters.Params.Mach5DType[] machType5D = new AlnoTo.Parameters.Params.Mach5DType[AlnoTo.Direct.Config.NumberOfChannels];

        public AxisHandling()
        {
        }

        public void Init(ModellingData iModelData)
        {
            // Only copies references, so the modelling data must already hold a loaded scene.
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            fb = iModelData.ModelFeedback;
        }
    
        /// <summary>
        /// Sets the defaults for all 16 spindle slots; LookupPhyAxisNodes later overwrites NodesDir
        /// for spindles that have an SC node.
        /// </summary>
        public void  InitVariables()
        {
            for (int i = 0; i < SpindlesStateList.Length; i++)
            {
                SpindlesStateList[i] = new SpindleStateStruct();
                SpindlesStateList[i].NodesDir = true; //assume all nodes go forward for spinning 
                SpindlesStateList[i].McodeLast = 5;  //standard spindle direction in nc code
                SpindlesStateList[i].MrangeMax = 19; //standard M handling range, otherwise 10
                SpindlesStateList[i].DisabledChanged = false;
                SpindlesStateList[i].IsRotated = false;
                SpindlesStateList[i].csPos = 0.0f;
            }
        }

        //Suche Rapid-Nodes
        public void LookupPhyAxisNodes()
        {
            // Resetting all tables to -1 and the counters to zero lets the lookup run again after
            // a new scene is loaded without stale mappings.
            for (int i = 0; i < PhysAxisNodesID.Length; i++) PhysAxisNodesID[i] = -1;
            for (int i = 0; i < PhysAxisModelIdx.Length; i++) PhysAxisModelIdx[i] = -1;
            for (int i = 0; i < SpindleNodesID.Length; i++) SpindleNodesID[i] = -1;
            for (int i = 0; i < SpindleModelIdx.Length; i++) SpindleModelIdx[i] = -1;
            NumbOfUsedPhysAxes = 0;
            NumbOfUsedSpindles = 0;
            //General
            System.TypeCode ptype = System.TypeCode.Empty;        
            Int64 pval = 0;
            //Axis Names
            int chCount = AlnoTo.Direct.Config.NumberOfChannels;
            string[] physAxName = new string[chCount];   //alle physikalischen Achsen die den Channels mit 5d zugeordnet sind

            // Clearing avoids duplicate PLC entries when the lookup is repeated.
            plcAxisList.Clear();
            plcPosTurr.Clear();

            // A negative return from GetInt64 means the parameter could not be read; any exception
            // is swallowed and the name stays null.
            try
            {
                if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64((uint)AlnoTo.Parameters.Params.eAxSysPrm.AF_SP_AX_NAME, 0u, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref pval, ref ptype))
                {
                    // The parameter holds a one-based axis number, so 0 means none and a value of
                    // 3 reads the display name of Axis[2].
                    if (pval > 0) physAxName[0] = AlnoTo.Parameters.Params.Axis[pval - 1].DispName1;
                }
            }
            catch { }

            // With BaseGraphics set, no node is mapped and every table stays at -1.
            if (BaseGraphics)
            {
            }
            else
            {
                // Only AxesLabels and AxesIDs are used below; label i and ID i describe the same
                // node.
                List<string> names = vHandler.GetNodeNames();

                int[] axesID = vHandler.AxesIDs;

                Int64 val = 0;
                TypeCode stype = TypeCode.Empty;
                int[] AxRot1 = new int[chCount];
                int[] AxRot2 = new int[chCount];
                int num = 0;
                double[] CenterX5d = new double[chCount];
                double[] CenterY5d = new double[chCount];
                double[] CenterZ5d = new double[chCount];
                double[] MachAxisOffsetX5d = new double[chCount];
                double[] MachAxisOffsetY5d = new double[chCount];
                double[] MachAxisOffsetZ5d = new double[chCount];
                bool[] HasRotTable5d = new bool[chCount];
                bool[] HasRotStock5d = new bool[chCount];
                int[] ToolSpindle5d = new int[chCount];
                int[] WorkSpindle5d = new int[chCount];
                //get values
                for (; num < chCount; num++)
                {
                    AxRot1[num] = -1;
                    AxRot2[num] = -1;
                    CenterX5d[num] = 0.0;
                    CenterY5d[num] = 0.0;
                    CenterZ5d[num] = 0.0;
                    MachAxisOffsetX5d[num] = 0.0;
                    MachAxisOffsetY5d[num] = 0.0;
                    MachAxisOffsetZ5d[num] = 0.0;
                    HasRotTable5d[num] = false;
                    HasRotStock5d[num] = false;
                    ToolSpindle5d[num] = 0;
                    WorkSpindle5d[num] = 0;

                    // Read before the Used check, so machType5D covers every channel.
                    machType5D[num] = AlnoTo.Parameters.Params.Channel[num].MechanicalType;
                    if (AlnoTo.Parameters.Params.Channel[num].Used)
                    {
                        try
                        {
                            //Name Axes at Channels
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64((uint)AlnoTo.Parameters.Params.eAxSysPrm.AF_SP_AX_NAME, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref pval, ref ptype))
                            {
                                if (pval > 0) physAxName[num] = AlnoTo.Parameters.Params.Axis[pval - 1].DispName1;
                            }
                        }
                        catch { }
                        if (AlnoTo.Parameters.Params.Channel != null)
                        {
                            if (AlnoTo.Parameters.Params.Channel[num] != null)
                            {
                                AxRot1[num] = AlnoTo.Parameters.Params.Channel[num].AxRot1;
                                AxRot2[num] = AlnoTo.Parameters.Params.Channel[num].AxRot2;
                            }
                        }
                        double x = 0;
                        // The three modes read different parameter sets: mode 1 takes tip centre
                        // and tool offset, mode 2 the ROT3D centre and offset, and mode 3 the
                        // ROT3D centre with the tip centre as offset.
                        if (machType5D[num] == AlnoTo.Parameters.Params.Mach5DType.eMach5DMode1)
                        {
                            // Each value is stored only on a non-negative return; otherwise the
                            // 0.0 default stays.
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.TIP_CTR_X, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) CenterX5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.TIP_CTR_Y, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) CenterY5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.TIP_CTR_Z, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) CenterZ5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.TOOL_OFFSET_X, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) MachAxisOffsetX5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.TOOL_OFFSET_Y, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) MachAxisOffsetY5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.TOOL_OFFSET_Z, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) MachAxisOffsetZ5d[num] = x;
                        }
                        if (machType5D[num] == AlnoTo.Parameters.Params.Mach5DType.eMach5DMode2)
                        {
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.ROT3D_KS_PTCTR_X, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) CenterX5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.ROT3D_KS_PTCTR_Y, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) CenterY5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.ROT3D_KS_PTCTR_Z, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) CenterZ5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.ROT3D_KS_OFFSET_X, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) MachAxisOffsetX5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.ROT3D_KS_OFFSET_Y, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) MachAxisOffsetY5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.ROT3D_KS_OFFSET_Z, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) MachAxisOffsetZ5d[num] = x;
                        }
                        if (machType5D[num] == AlnoTo.Parameters.Params.Mach5DType.eMach5DMode3)
                        {
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.ROT3D_KS_PTCTR_X, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) CenterX5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.ROT3D_KS_PTCTR_Y, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) CenterY5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.ROT3D_KS_PTCTR_Z, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) CenterZ5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.TIP_CTR_X, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) MachAxisOffsetX5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.TIP_CTR_Y, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) MachAxisOffsetY5d[num] = x;
                            if (0 <= AlnoTo.Direct.Parameters.Params.GetDouble((uint)AlnoTo.Parameters.Params.eAxSysPrm.TIP_CTR_Z, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref x)) MachAxisOffsetZ5d[num] = x;
                        }
                        // The same val and stype are reused for the three integer reads, and each
                        // read only overwrites its own target on success.
                        if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64((uint)AlnoTo.Parameters.Params.eAxSysPrm.AF_SP_MACH_AX, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref val, ref stype))
                        {
                            // Bit values 4 and 8 are tested separately: a parameter of 12 sets
                            // both flags, and a parameter of 4 sets only the table flag.
                            HasRotTable5d[num] = ((val & 4) != 0); // Check if table rot bit is set
                            HasRotStock5d[num] = ((val & 8) != 0); // Check if stock rot bit is set
                        }

                        if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64((uint)AlnoTo.Parameters.Params.eAxSysPrm.AF_MASTER_SPINDLE, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref val, ref stype))
                        {
                            ToolSpindle5d[num] = (int)val;
                        }

                        if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64((uint)AlnoTo.Parameters.Params.eAxSysPrm.AF_WORK_SPINDLE, (uint)num, AlnoTo.Direct.Parameters.Params.ePrmSrc.e_SOURCE_CHANNEL, ref val, ref stype))
                        {
                            WorkSpindle5d[num] = (int)val;
                        }
                    }
                }
                //check all axes and find them with numbers (this is for the physical axes)
                for (int i = 0; i < vHandler.AxesLabels.Length; i++)
                {
                    string name = "";
                    string ncfield = "";
                    string extraData = "";
                    int IdxVal = -1;
                    string label = vHandler.AxesLabels[i];
                    string nodeName = vHandler.GetNodeName(vHandler.AxesIDs[i]); // the name of the node
                    // For label "X_A1" this yields name "X", field "A", index 1 and leaves
                    // extraData empty.
                    bool knownConvention = DecodeNodeName(label, ref name, ref ncfield, ref IdxVal, ref extraData);
                    //physical axes
                    if (knownConvention)
                    {
                        switch (ncfield)
                        {
                            case "A"://get physical axis
                                // Indices 1 to 32 are accepted and stored at IdxVal - 1, so A1
                                // lands in slot 0.
                                if (IdxVal >= 1 && IdxVal <= 32)
                                {
                                    // An axis with channel 0 is treated as unassigned and its node
                                    // is left unmapped.
                                    if (AlnoTo.Parameters.Params.Axis[IdxVal - 1].Ch > 0)
                                    {   //check if it has name combination
                                        // The name part must be one to three characters and equal
                                        // DispName1 exactly, so "X_A1" maps only if axis 1 is
                                        // shown as "X".
                                        if (name.Length > 0 && name.Length <= 3 && AlnoTo.Parameters.Params.Axis[IdxVal - 1].DispName1 == name)
                                        {   //ok physical axis is used: dim physical axis, store axis ID
                                            PhysAxisNodesID[IdxVal - 1] = vHandler.AxesIDs[i];
                                            PhysAxisModelIdx[IdxVal - 1] = i;
                                            NumbOfUsedPhysAxes++;
                                        }
                                        else
                                        {                                           
                                        }
                                    }
                                    else
                                    {
                                    }
                                }
                                break;
                            case "PLCPOS":   //PLC Turret
                                // Cells from 1000 to 9999 are accepted; smaller or larger numbers
                                // add no turret entry.
                                int plcCellT = IdxVal;
                                if (plcCellT > 999 && plcCellT < 10000)
                                {
                                    // A name starting with "Tur" and longer than three characters
                                    // gives an integer-register turret; any other name gives a
                                    // double-register one.
                                    if(name.Length > 3 && name.Substring(0, 3) == "Tur")
                                        plcPosTurr.Add(new PlcPosTurr(vHandler.AxesIDs[i], plcCellT, false));
                                    else
                                        plcPosTurr.Add(new PlcPosTurr(vHandler.AxesIDs[i], plcCellT, true));
                                    // The entry just added gets the label index, which
                                    // ReadPLCTurretPos uses as the slot in the joint lists.
                                    plcPosTurr[plcPosTurr.Count - 1].SetPhysNr(i);
                                }
                                break;

                            case "SC":
                                // Spindle numbers 1 to 16 are accepted; the 16 matches the length
                                // of SpindlesStateList.
                                if (IdxVal >= 1 && IdxVal <= 16)
                                {
                                    SpindleNodesID[IdxVal - 1] = vHandler.AxesIDs[i];
                                    SpindleModelIdx[IdxVal - 1] = i;
                                    // Only the exact extra text "M4" flips the node direction, for
                                    // example "S1_SC1_M4"; any other or missing extra text gives
                                    // forward.
                                    if (extraData != null && extraData == "M4") SpindlesStateList[IdxVal - 1].NodesDir = false;
                                    else SpindlesStateList[IdxVal - 1].NodesDir = true;

                                    string[] pair1 = { "" };
                                    // For an entry such as "norng:M15", the text before the colon
                                    // is compared case-insensitively, the leading M is stripped,
                                    // and 15 becomes MrangeMax; a parse failure falls back to 19,
                                    // and values of 10 or less are ignored.
                                    for (int j = 0; j < pair1.Length; j++)
                                    {
                                        int searchFunctionIndex = -1;
                                        string functionName = "";
                                        if (pair1[j].Length > 0) searchFunctionIndex = pair1[j].IndexOf(":");
                                        if (searchFunctionIndex > -1) functionName = pair1[j].Remove(searchFunctionIndex);
                                        if (functionName.Length > 0 && functionName.ToLower() == "norng")
                                        {
                                            functionName = pair1[j].Remove(0, searchFunctionIndex + 1);
                                            if (functionName.Length > 0 && functionName[0] == 'M') functionName = functionName.Remove(0, 1);
                                            int norng = 19;
                                            try { norng = Convert.ToInt32(functionName); }
                                            catch { norng = 19;}
                                            if (norng > 10) SpindlesStateList[IdxVal - 1].MrangeMax = norng;
                                        }
                                    }
                                    NumbOfUsedSpindles++;
                                }
                                else
                                {
                                }
                                break;
                            case "PLCA":
                                // The joint's limits become the value range; joint types other
                                // than rotational and translational leave both limits at 0.
                                GL.AXIS_JOINT_NET plcJoint = vLoader.GetAxisJoint(vHandler.AxesIDs[i]);
                                float Pmax = 0.0f;
                                float Pmin = 0.0f;
                                if (plcJoint.JOINT_TYPE == GL.AXIS_JOINT_TYPE_NET.AXIS_ROTATIONAL)
                                {
                                    // Index 0 is taken as the lower limit and index 1 as the
                                    // upper.
                                    Pmin = (float)((GLVisualizerNET.AXIS_ROTATIONAL_NET)plcJoint).JOINT_LIMITS[0];
                                    Pmax = (float)((GLVisualizerNET.AXIS_ROTATIONAL_NET)plcJoint).JOINT_LIMITS[1];
                                }
                                else if (plcJoint.JOINT_TYPE == GL.AXIS_JOINT_TYPE_NET.AXIS_TRANSLATIONAL)
                                {
                                    Pmin = (float)((GLVisualizerNET.AXIS_TRANSLATIONAL_NET)plcJoint).JOINT_LIMITS[0];
                                    Pmax = (float)((GLVisualizerNET.AXIS_TRANSLATIONAL_NET)plcJoint).JOINT_LIMITS[1];
                                }

                                float Max = Pmax;
                                float Min = Pmin;
                                // Negated later inverts how a single PLC bit maps onto min and
                                // max.
                                bool negated = false;//Negated = true if axis movement is opposite to real values from PLC

                                short cellAxis = -1;
                                short bitAxis = -1;
                                // Extra text is parsed as an optional leading N, an optional
                                // trailing N, and a cell number with an optional ".bit" suffix,
                                // for example "N120.5" gives negated, cell 120 and bit 5.
                                if (extraData != null && extraData.Length > 0)
                                {
                                    var ed = extraData;
                                    if (extraData[0] == 'N')
                                    {
                                        negated = true;
                                        ed = ed.Remove(0, 1);
                                    }
                                    var bitAddr = ed.IndexOf('_');
                                    if (bitAddr > -1)
                                        ed = ed.Remove(bitAddr, ed.Length - bitAddr);
                                    // A trailing N swaps the limits, so "120N" on a joint limited
                                    // to 0 and 90 gives cell 120 with Min 90 and Max 0.
                                    if (ed.Length > 0 && ed[ed.Length - 1] == 'N')
                                    {
                                        Max = Pmin;
                                        Min = Pmax;
                                        ed = ed.Remove(ed.Length - 1, 1);
                                    }
                                    bitAddr = ed.IndexOf('.');
                                    if (bitAddr > -1)
                                    {
                                        // A malformed part such as "12.x" makes the conversion
                                        // throw; only the cell is reset to -1, and that entry is
                                        // then skipped when reading.
                                        try
                                        {
                                            cellAxis = Convert.ToInt16(ed.Remove(bitAddr));
                                            bitAxis = Convert.ToInt16(ed.Remove(0, bitAddr + 1));
                                        }
                                        catch
                                        {
                                            cellAxis = -1;
                                        }
                                    }
                                    else
                                    {
                                        // Without a dot the bit stays -1, which makes
                                        // ReadPLCAxesPos read the cell as a double.
                                        if (!short.TryParse(ed, out cellAxis)) cellAxis = -1;
                                    }
                                }
                                else cellAxis = (short)IdxVal; //PLC cell is IdxVal by convention

                                plcAxisList.Add(new PlcAxisSim(vHandler.AxesIDs[i], cellAxis, bitAxis, negated, Min, Max));
                                plcAxisList[plcAxisList.Count - 1].SetPhysNr(i);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The argument is zero-based, so axis 1 is passed as 0; the result is -1 when no node
        /// matched.
        /// </summary>
        public int GetModelAxID(int physAxID)
        { return PhysAxisModelIdx[physAxID]; }

        public int[] GetAllModelAx()
        {
            // The clone keeps callers from changing the lookup table through the returned array.
            return (int[])PhysAxisNodesID.Clone();
        }

        public int GetModelSpindleAxIdx(int physSpID)
        { return SpindleModelIdx[physSpID]; }

        public int GetModelSpindleID(int physSpID)
        { return SpindleNodesID[physSpID]; }

        /// <summary>
        /// Splits a label on underscores into name, field and index, for example "S1_SC1_M4" gives
        /// name "S1", field "SC", index 1 and extra "M4". The field ends at the first digit of the
        /// second part, and the rest must parse as an integer, so "A12B" fails. Fewer than two
        /// parts also returns false. oName and extraData may already be set when false is returned.
        /// </summary>
        public static bool DecodeNodeName(String iNodeName, ref String oName, ref String oVELRETORFieldName, ref int oIdx, ref String extraData)
        {

            string[] splitName = iNodeName.Split('_');
            if (splitName.Length >= 2) // if true, name can be plit into at least firstpart & secondpart
            {
                oName = splitName[0];
                String secondPart = splitName[1];
                if (splitName.Length > 2) extraData = splitName[2];

                // The split happens at the first digit, so "PLCPOS1234" gives field "PLCPOS" and
                // index 1234.
                int numberSplitPos = secondPart.IndexOfAny(new char[] { '0','1','2','3','4','5','6','7','8','9' });// returns -1 if non match is found
                if (numberSplitPos >= 0) // if true, second part can be split into label & number
                {
                    oVELRETORFieldName = secondPart.Remove(numberSplitPos);
                    string idxString = secondPart.Remove(0, numberSplitPos);

                    if (Int32.TryParse(idxString, out oIdx)) return true;// if true, the number splits seems correct -> alles gut
                }
            }
            return false;                       
        }

        //Aufrufen aus dem GarviNia-Idle-Takt
        public void ReadSpindlePos(ref List<float> rJointVals, ref List<float> rCollVals)
        {
            for (int i = 0; i < AlnoTo.Direct.Config.NumberOfSpindles; i++)
            {
                // Spindles without an SC node keep -1 and fail the range check, so their slot is
                // left untouched.
                int axIdx = SpindleModelIdx[i]; //Bestimme auf welche Achse das SC-Signal gemappt wird
                if (0 <= axIdx && axIdx < rJointVals.Count)
                {
                    float winkel = (float)AlnoTo.Measure.Spindles.SpDataMem[i].Angle;
                    // When ActPos is 0 the commanded position, scaled by 360, is used instead: a
                    // ComPos of 0.25 becomes 90.
                    if (AlnoTo.Measure.Spindles.SpDataMem[i].ActPos == 0) winkel = (float)AlnoTo.Measure.Spindles.SpDataMem[i].ComPos * 360f;
                    rJointVals[axIdx] = winkel;
                    rCollVals[axIdx] = winkel;
                }
            }
        }

        /// <summary>
        /// Returns false if any register read failed, but still processes every turret.
        /// </summary>
        public bool ReadPLCTurretPos(ref List<float> rJointVals, ref List<float> rCollVals)
        {
            double dPos = 0;
            int iPos = 0;
            int rtn = 0;
            bool readError = false;
            for (int i = 0; i < plcPosTurr.Count; i++)
            {
                // DoubleOrInt true means a double register, set when the node name does not start
                // with "Tur".
                if (plcPosTurr[i].DoubleOrInt)
                {
                    rtn = AlnoTo.Direct.PLC.Registers.PlcGetDouble(plcPosTurr[i].PlcCell, ref dPos);
                    // A return of 1 is success; on failure Pos keeps its previous value, which is
                    // still written below.
                    if (rtn == 1)
                        plcPosTurr[i].SetPos(dPos);
                    else readError = true;
                }
                else
                {
                    rtn = AlnoTo.Direct.PLC.Registers.PlcGetReg(plcPosTurr[i].PlcCell, ref iPos);
                    if (rtn == 1)
                        plcPosTurr[i].SetPos(iPos);
                    else readError = true;
                }
                // ModelIdx is the label index from the lookup, so both lists must be sized and
                // ordered like vHandler.AxesLabels.
                rJointVals[plcPosTurr[i].ModelIdx] = plcPosTurr[i].Pos;
                rCollVals[plcPosTurr[i].ModelIdx] = plcPosTurr[i].Pos;
            }
            return !readError;
        }

        //PLC-End-Position liefern
        public bool ReadPLCAxesPos(ref List<float> rJointVals, ref List<float> rCollVals)
        {
            bool readError = false;
            if (plcAxisList != null && plcAxisList.Count > 0)
            {
                int intC = 0;
                int rtnC = 0;
                double dC = 0;
                TelmeDor.CMath.IntBits bitM;
                int tempAddr = 0;
                int tempBit = 0;
                // Only consecutive entries with the same cell share one read; the same cell
                // appearing later is read again.
                int oldAddr = -1;//save last addr to reduce number of reads
                for (int i = 0; i < plcAxisList.Count; i++)
                {
                    tempAddr = plcAxisList[i].PlcAddr;
                    tempBit = plcAxisList[i].PlcBit;
                    //A32 fixed at -2
                    if (tempBit > 31) tempBit = -2;
                    // Cells outside 1 to 9998, including the -1 left by a failed parse, are
                    // skipped without counting as an error.
                    if (tempAddr > 0 && tempAddr < 9999)
                    {
                        //read address or double address
                        if (oldAddr != tempAddr)
                        {//read only if address changed == new address
                            if (tempBit >= 0) rtnC = AlnoTo.Direct.PLC.Registers.PlcGetReg(tempAddr, ref intC);
                            else rtnC = AlnoTo.Direct.PLC.Registers.PlcGetDouble(tempAddr, ref dC);
                        }
                        // When a read is skipped because the cell repeats, rtnC still holds the
                        // previous read's result.
                        if (rtnC != 1)
                        {//register probably not defined or an error happened
                            readError = true;
                            // The break leaves later axes at their previous values for this cycle.
                            break;
                        }
                        oldAddr = tempAddr;

                        //calculate values
                        bitM.IntNumber = intC;
                        // Entries whose node ID is not positive are read but not written.
                        if (plcAxisList[i].ID > 0)
                        {
                            float axpos = 0.0f;
                            //only for address or bit
                            if (tempBit >= 0)
                            {
                                axpos = plcAxisList[i].minVal;
                                if (plcAxisList[i].Negated)
                                {//moving from max to min
                                    // With Negated set, a clear bit gives maxVal and a set bit
                                    // minVal; with limits 0 and 90, a set bit therefore yields 0.
                                    if (!bitM[tempBit]) axpos = plcAxisList[i].maxVal;
                                    else axpos = plcAxisList[i].minVal;
                                }
                                else
                                {//moving from min to max
                                    // Without Negated, a set bit gives maxVal: with limits 0 and
                                    // 90, a set bit yields 90.
                                    if (bitM[tempBit]) axpos = plcAxisList[i].maxVal;
                                    else axpos = plcAxisList[i].minVal;
                                }
                            }
                            //only for double address
                            else axpos = (float)dC;
                            if (plcAxisList[i].ModelIdx > -1)
                            {
                                rJointVals[plcAxisList[i].ModelIdx] = axpos;
                                rCollVals[plcAxisList[i].ModelIdx] = axpos;
                            }
                        }
                    }
                }
            }
            return !readError;
        }

        /// <summary>
        /// One PLC-driven joint: the register cell and optional bit to read, the inversion flag,
        /// the limits used for bit mapping, and the slot in the joint lists.
        /// </summary>
        public class PlcAxisSim
        {
            public int ID;
            public bool Negated;
            public float minVal;
            public float maxVal;
            public int PlcAddr;
            /// <summary>
            /// -1 or -2 selects a double read of PlcAddr; 0 to 31 selects one bit of the integer
            /// register.
            /// </summary>
            public int PlcBit;
            //positions in virtual axis list corresponding to this node
            public int ModelIdx;

            public PlcAxisSim(int nodeId, short plcAddr, short plcbit, bool bnegated, float min, float max)
            {
                ID = nodeId;
                Negated = bnegated;
                minVal = min;
                maxVal = max;
                // Stays -1 until SetPhysNr runs, and ReadPLCAxesPos skips writing while it is -1.
                ModelIdx = -1;
                PlcAddr = plcAddr;
                PlcBit = plcbit;
            }

            public void SetPhysNr(int nr)
            {
                ModelIdx = nr;
            }
        }

        /// <summary>
        /// One turret node whose position comes straight from a PLC register, read as double or as
        /// integer according to DoubleOrInt.
        /// </summary>
        public class PlcPosTurr
        {
            public float Pos { get; private set; }
            public int PlcCell;
            public int NodeId;
            public int ModelIdx;
            /// <summary>
            /// Defaults to integer reads; the two-argument constructor keeps that default.
            /// </summary>
            public bool DoubleOrInt = false;

            public PlcPosTurr(int nodeId, int cell)
            {
                NodeId = nodeId;
                PlcCell = cell;
                Pos = 0;
                ModelIdx = -1;
                DoubleOrInt = false;
            }

            public PlcPosTurr(int nodeId, int cell, bool doubleVal)
            {
                NodeId = nodeId;
                PlcCell = cell;
                Pos = 0;
                ModelIdx = -1;
                DoubleOrInt = doubleVal;
            }

            public void SetPhysNr(int nr)
            {
                ModelIdx = nr;
            }

            /// <summary>
            /// The overloads let integer and floating register values be stored alike, each
            /// converted to float for the joint lists.
            /// </summary>
            public void SetPos(Int32 iPos)
            {
                Pos = iPos;
            }
            public void SetPos(Int64 iPos)
            {
                Pos = iPos;
            }
            public void SetPos(UInt32 iPos)
            {
                Pos = iPos;
            }
            public void SetPos(UInt64 iPos)
            {
                Pos = iPos;
            }
            public void SetPos(float iPos)
            {
                Pos = iPos;
            }
            public void SetPos(double iPos)
            {
                Pos = (float)iPos;
            }

        }

        /// <summary>
        /// Per-spindle state whose defaults come from InitVariables; NodesDir is false when the
        /// node's extra text was "M4".
        /// </summary>
        public struct SpindleStateStruct
        {
            public bool NodesDir;
            public int McodeLast;
            /// <summary>
            /// Set to 19 by default; a norng entry can only raise it above 10.
            /// </summary>
            public int MrangeMax;
            public bool IsRotated;
            public bool DisabledChanged;
            public float csPos;
        }

    }

}
