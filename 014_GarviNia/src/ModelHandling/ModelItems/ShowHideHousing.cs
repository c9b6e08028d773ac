/*
 * Controls the visibility of housing nodes and the placement and visibility of rotary tables in
 * the machine scene. Both classes collect node IDs by name prefix between StartLookup and their
 * save method. Housing only forwards its TR_GLOBJECT Housing_ nodes to ShowHide on request.
 * RotaryTable parses PLC address, bit and negation from TransRotTable_ names, collects the axis
 * joints under each table and places the tables from channel parameters at save time. Afterwards
 * ReadPLCValue is polled to switch visibility and report changes. MoveCmd sets the table base,
 * second-axis and stock transforms for the first table whose PLC bit is set.
 */
using GLVisualizerNET;
using System;
using System.Collections.Generic;
using static TelmeDor.Config;
using AlnoTo;

namespace GarviNia.ModelHandling.ModelItems
{
    /// <summary>
    /// Steuert die Sichtbarkeit der Verkleidung im Modell
    /// </summary>
    class Housing
    {
        ShowHide _showHide;

        private SceneHandler vHandler = null;
        private SceneLoaderNET vLoader = null;

        /// <summary>
        /// Stays null until SaveHousingNodes finds at least one Housing_ object; SetVisibleHousing
        /// then does nothing and returns false.
        /// </summary>
        private int[] _nodeHousingID = null;                        //die IDs der Housing_ Knoten im Modell

        //Hausung und Verkleidung
        private List<int> luListNodeHousingID = null;               //alle Housing_ Gruppen

        public Housing() { }
        public void Init(ModellingData iModelData, ShowHide iShowHide)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;

            _showHide = iShowHide;
        }

        public void StartLookup()
        {
            luListNodeHousingID = new List<int>();     //alle Housing_ Gruppen
        }

        /// <summary>
        /// Only Housing_ nodes of type TR_GLOBJECT are claimed; other Housing_ nodes return false.
        /// </summary>
        public bool RegisterNode(int iNodeID, string iNodeName, TrNodeTypeNet iNodeType)
        {
            if (iNodeName.ToLower().StartsWith("Housing_".ToLower()))
            {
                if (iNodeType == TrNodeTypeNet.TR_GLOBJECT)
                {
                    luListNodeHousingID.Add(iNodeID);
                    return true;
                }
            }
            return false;
        }

        public void SaveHousingNodes()
        {
            //Gesamtliste zusammenbringen
            if (luListNodeHousingID.Count > 0)
                _nodeHousingID = luListNodeHousingID.ToArray();

            // Cleared, so RegisterNode needs a fresh StartLookup.
            luListNodeHousingID = null;
        }

        //Sichtbarkeits-Befehl
        public bool SetVisibleHousing(bool show)
        {
            // Returns true only when housing nodes exist and ShowItems did not throw. Exceptions
            // are swallowed and give false.
            bool ret = false;

            try
            {
                if (_nodeHousingID != null)
                {
                    _showHide.ShowItems(_nodeHousingID, show);
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                string dummy = ex.Message;
            }

            return ret;
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////
    class RotaryTable
    {
        /// <summary>
        /// Filled by ShowHide.EnableItems through ShowHideChangeCmd and cleared at the start of
        /// each ReadPLCValue, so it lists only the changes of the last poll.
        /// </summary>
        public SortedList<int, bool> StockVisibleChngd { get { return _stockVisibleChngd; } }
        /// <summary>
        /// Keyed by the IDstorage of each visibility entry that changed in the last ReadPLCValue
        /// call. The value is the raw PLC bit before negation.
        /// </summary>
        public SortedList<int, bool> TableVisibleChngd { get; private set; } = new SortedList<int, bool>();

        private SceneHandler vHandler;
        private SceneLoaderNET vLoader;

        private ModelOperations.SyncCmd _sync;

        private ModelTree.TreeEditorInterface.tGet<matH4> pGetWrld2Mach;

        private ShowHide _showHide;

        /// <summary>
        /// Visibility entries exist only for tables with a valid PLC address and bit, while the
        /// joint list has one entry per TransRotTable_ node. The two lists can therefore differ in
        /// length, and _listRotTableVisJtIdx maps from visibility index to joint index.
        /// </summary>
        private List<ShowHide.ShowHideItemData> _listNodeRotTableVis = null;
        private List<RotTableJointID> _listNodeRotTableJt = null;
        private List<int> _listRotTableVisJtIdx = null;             //Index in _listNodeRotTableJt je Eintrag in _listNodeRotTableVis

        /// <summary>
        /// Per visibility entry, the value applied last and the value read now. Both are allocated
        /// on the first ReadPLCValue call with the entry count at that time.
        /// </summary>
        private bool[] _lastShowHideValue = null;
        private bool[] _actShowHideValue = null;
        /// <summary>
        /// The first-call flag forces false values to be applied on the first poll, because both
        /// arrays start false and no change would otherwise be seen. _bNoShowHideItem makes
        /// ReadPLCValue return at once when no table has a PLC bit.
        /// </summary>
        private bool _bFirstShowHideCall = true;
        private bool _bNoShowHideItem = false;

        private SortedList<int, bool> _stockVisibleChngd = new SortedList<int, bool>();

        private List<int> luRotTableIDs = null;

        public RotaryTable() { }
        /// <summary>
        /// Must run before SaveRotTableNodes, which uses the scene handler and loader.
        /// pGetWrld2Mach supplies the world-to-machine matrix used by MoveCmd.
        /// </summary>
        public void Init(ModellingData iModelData, ShowHide iShowHide)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;

            _sync = iModelData.SyncCmd;

            pGetWrld2Mach = iModelData.pGetWrld2Mach;

            _showHide = iShowHide;
        }

        public void StartLookup()
        {
            luRotTableIDs = new List<int>();           //alle TransRotTable_ Gruppen
        }

        /// <summary>
        /// Claims every node whose name starts with TransRotTable_, case-insensitive and regardless
        /// of node type.
        /// </summary>
        public bool RegisterNode(int iNodeID, string iNodeName, TrNodeTypeNet iNodeType)
        {
            if (iNodeName.ToLower().StartsWith("TransRotTable_".ToLower()))
                luRotTableIDs.Add(iNodeID);
            else
                return false;

            return true;
        }

        /// <summary>
        /// Returns at once unless StartLookup ran since the last save.
        /// </summary>
        public void SaveRotTableNodes()
        {
            if (luRotTableIDs == null)
                return;

            _bNoShowHideItem = true;

            string nodeName = "";
            for (int i = 0; i < luRotTableIDs.Count; i++)
            {
                nodeName = vHandler.GetNodeName(luRotTableIDs[i]);
                char[] sep = "_".ToCharArray();
                string[] substr;
                substr = nodeName.Split(sep);

                short addr = -1;
                short bit = -1;
                int parentNodeID = -1;
                bool negation = false;

                // Names have the form TransRotTable_PLC[N]<addr>.<bit>; for example,
                // TransRotTable_PLCN12.3 gives address 12, bit 3 and negation. Without a dot, bit
                // stays -1 and the table gets no visibility entry. The PLC test ignores case, but
                // the N test does not.
                if (substr.Length > 1)
                {

                    //Sichtbarkeitsbit im Block PlcValues Abschnitt PlcValueAxes
                    if (substr[1].ToLower().StartsWith("PLC".ToLower()))
                    {
                        // The parent ID is fetched only for PLC names. Otherwise it stays -1,
                        // which also keeps the table out of the visibility list.
                        parentNodeID = vHandler.GetParentNodeID(luRotTableIDs[i]);

                        string s = substr[1].Remove(0, "PLC".Length);

                        if (s.Length > 0 && s[0] == 'N')
                        {
                            negation = true;
                            s = s.Remove(0, 1);
                        }

                        int pointPos = s.IndexOf('.');

                        if (pointPos > -1)
                        {
                            try
                            {
                                 addr = Convert.ToInt16(s.Remove(pointPos));
                                 bit = Convert.ToInt16(s.Remove(0, pointPos + 1));
                            }
                            catch
                            {
                                // A parse failure resets only addr, and -1 there is enough to
                                // reject the entry.
                                addr = -1;
                            }
                        }
                        else
                        {
                            try
                            {
                                addr = Convert.ToInt16(s);
                            }
                            catch
                            {
                                addr = -1;
                            }
                        }
                    }
                }

                //neue Methode nach den Gelenken zu suchen
                List<AXIS_JOINT_NET> rotTableJoints = new List<AXIS_JOINT_NET>();
                List<int> nodeList = new List<int>();
                // Each direct child is added, followed by the IDs GetAllChildrenIDs appends for
                // it, and the joint list below keeps that order. RotTableJointID takes the first
                // joint as the table base.
                int[] arr = vHandler.GetChildrenNodeIDs(luRotTableIDs[i]);

                for (int k = 0; k < arr.Length; k++)
                {
                    nodeList.Add(arr[k]);
                    ModelOperations.SpecialOps.GetAllChildrenIDs(vHandler, arr[k], ref nodeList);
                }

                // Prismatic, revolute and transform nodes become axis joints; all other node types
                // are ignored.
                for (int k = 0; k < nodeList.Count; k++)
                {
                    TrNodeTypeNet trType = vHandler.GetTrNodeType(nodeList[k]);

                    if(trType == TrNodeTypeNet.TR_PRISMATIC
                        || trType == TrNodeTypeNet.TR_REVOLUTE
                        || trType == TrNodeTypeNet.TR_TRANSFORM
                        )
                    {
                        rotTableJoints.Add(vLoader.GetAxisJoint(nodeList[k]));
                    }
                }

                // A visibility entry is created only with a parent, addr 0..9999 and bit 0..31.
                if (parentNodeID > -1 && addr > -1 && addr <= 9999 && bit > -1 && bit < 32)
                {
                    _bNoShowHideItem = false;

                    if (_listNodeRotTableVis == null)
                        _listNodeRotTableVis = new List<ShowHide.ShowHideItemData>();

                    _listNodeRotTableVis.Add(new ShowHide.ShowHideItemData(luRotTableIDs[i], parentNodeID, addr, bit, negation));

                    if (_listRotTableVisJtIdx == null)
                        _listRotTableVisJtIdx = new List<int>();

                    // Stores the index this table's joint entry is about to get, since it is
                    // appended just below. For example, table A without PLC and table B with PLC
                    // give joint list [A, B], visibility list [B] and map [1].
                    _listRotTableVisJtIdx.Add(_listNodeRotTableJt == null ? 0 : _listNodeRotTableJt.Count);
                }

                if (_listNodeRotTableJt == null)
                    _listNodeRotTableJt = new List<RotTableJointID>();

                // Every table gets a joint entry, whether or not it has a visibility entry.
                _listNodeRotTableJt.Add(new RotTableJointID(rotTableJoints, vHandler));
            }

            //initiale Drehung durchführen
            if (_listNodeRotTableJt != null && _listNodeRotTableJt.Count > 0)
                InitRotTablePositions();

            luRotTableIDs = null;
        }


        /// <summary>
        /// zyklisch die Änderung der RotTableVis-Variable prüfen
        /// </summary>
        /// <param name="rError">Lesezeitfehler</param>
        public bool ReadPLCValue(ref bool rError)
        {
            // Both change lists are cleared first, so they describe only this poll.
            TableVisibleChngd.Clear();
            StockVisibleChngd.Clear();

            bool allChanged = false;
            rError = false;

            if (_bNoShowHideItem)
                return allChanged;

            if (_listNodeRotTableVis != null && _listNodeRotTableVis.Count > 0)
            {
                //statt HashSet
                if (_lastShowHideValue == null)
                {
                    _lastShowHideValue = new bool[_listNodeRotTableVis.Count];
                    _actShowHideValue = new bool[_listNodeRotTableVis.Count];
                }
                int ggfValue = 0;
                int res = 0;
                TelmeDor.CMath.IntBits bits;
                int plcVar = 0;
                int bit = 0;
                int lastAddr = -1;

                for (int i = 0; i < _listNodeRotTableVis.Count; i++)
                {
                    plcVar = _listNodeRotTableVis[i].ShowAddr;
                    bit = _listNodeRotTableVis[i].ShowBit;

                    // Bits above 31 become -2, which makes a new-address read report an error and
                    // stop.
                    if (bit > 31)
                        bit = -2;

                    // Only addresses 1..9998 are read; other entries are skipped and keep their
                    // previous value.
                    if (plcVar > 0 && plcVar < 9999)
                    {
                        // The register is read only when the address differs from the previous
                        // entry's, so consecutive entries with the same address reuse ggfValue and
                        // res. For example, addresses 12, 12, 15 give two reads.
                        if (lastAddr != plcVar)
                        {
                            if (bit >= 0)
                                res = Direct.PLC.Registers.PlcGetReg(plcVar, ref ggfValue);
                            else
                            {
                                rError = true;
                                break;
                            }
                        }

                        // Any result other than 1 counts as a read error and stops the loop.
                        // Entries read before the error are still compared below.
                        if (res != 1)
                        {
                            rError = true;
                            break;
                        }

                        lastAddr = plcVar;

                        // Bit values are taken over only while the NC is ready; otherwise the
                        // previous values stay.
                        if (Common.State.NcReady)
                        {
                            bits = new TelmeDor.CMath.IntBits();
                            bits.IntNumber = ggfValue;

                            if (bit >= 0)
                                _actShowHideValue[i] = bits[bit];

                        }
                    }
                }

                for (int i = 0; i < _actShowHideValue.Length; i++)
                {
                    // An entry is applied when its bit changed, or on the first poll when it is
                    // false. allChanged becomes true if any ShowHide call reported a change.
                    if (_lastShowHideValue[i] != _actShowHideValue[i] || (_bFirstShowHideCall && !_actShowHideValue[i]))
                    {
                        _lastShowHideValue[i] = _actShowHideValue[i];
                        allChanged |= ShowHideChangeCmd(i, _actShowHideValue[i]);
                        TableVisibleChngd.Add(_listNodeRotTableVis[i].IDstorage, _actShowHideValue[i]);
                    }
                }

                // Cleared even after a read error, so the forced first application happens only
                // once.
                _bFirstShowHideCall = false;
            }

            return allChanged;
        }

        /// <summary>
        /// Applies one entry's visibility, with negation inverting the PLC bit; for example, bit
        /// true with N passes false to EnableItems. Entries with IDstorage 0 or less are skipped,
        /// and exceptions give false.
        /// </summary>
        private bool ShowHideChangeCmd(int index, bool bSetValue)
        {
            bool ret = false;
            try
            {
                if (_listNodeRotTableVis != null && index > -1 && index < _listNodeRotTableVis.Count)
                {
                    if (_listNodeRotTableVis[index].IDstorage > 0)
                    {
                        bool temp = _listNodeRotTableVis[index].ShowNegation ? (!bSetValue) : bSetValue;

                        ret = _showHide.EnableItems(_listNodeRotTableVis[index].ID, temp, ref _stockVisibleChngd);
                    }
                }
            }
            catch (Exception ex)
            {
                string dummy = ex.Message;
            }

            return ret;
        }

        /// <summary>
        /// Reads this channel's rotary table parameters and moves the table. Returns false when the
        /// channel's mechanical type is not one of the two rotary table types.
        /// </summary>
        public bool MoveCmd(int iCh)
        {
            double[] rotTablePos = new double[3];
            double[] offsetOf2ndTable = new double[3];
            int firstAxRotAround = 0;

            if(Get5DTableParams(iCh, ref rotTablePos, ref offsetOf2ndTable, ref firstAxRotAround))
                return MoveCmd(rotTablePos, offsetOf2ndTable, firstAxRotAround);

            return false;
        }

        /// <summary>
        /// MoveCmd:
        ///     Rundtisch drehen
        /// </summary>
        /// <param name="iRotTablePos">Position des Rundtisches</param>
        /// <param name="iOffsetOf2ndTable">Versatz des zweiten Rundtisches</param>
        /// <param name="iFirstAxRotAround">Achse, um die die erste Achse dreht</param>
        public bool MoveCmd(double[] iRotTablePos, double[] iOffsetOf2ndTable, int iFirstAxRotAround)
        {
            // Returns false when no table joints were collected.
            if (_listNodeRotTableJt != null && _listNodeRotTableJt.Count > 0)
            {
                // Uses the joint entry of the first visibility entry whose raw PLC bit is set,
                // before negation. Falls back to the first table when no bit is set or nothing has
                // been read yet.
                int idx = 0;

                if (_actShowHideValue != null)
                {
                    //erste aktive Gruppe suchen
                    for (int i = 0; i < _actShowHideValue.Length; i++)
                    {
                        if (_actShowHideValue[i])
                        {
                            idx = _listRotTableVisJtIdx[i];
                            break;
                        }
                    }
                }


                int trIDrotTable = _listNodeRotTableJt[idx].TableBase;

                // A null offset counts as zero.
                if (iOffsetOf2ndTable == null)
                    iOffsetOf2ndTable = new double[3];

                double[] finalRotTablePos = new double[3] { iRotTablePos[0] + iOffsetOf2ndTable[0],
                                                           iRotTablePos[1] + iOffsetOf2ndTable[1], iRotTablePos[2] + iOffsetOf2ndTable[2]};
                matH4 posFinalH4 = new matH4(finalRotTablePos[0], finalRotTablePos[1], finalRotTablePos[2]);
                // Inverse of the world transform of the table base's parent, so the world-based
                // result below is expressed in that parent's frame.
                matH4 M6_TableBaseMat = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(trIDrotTable)).Inverse();

                //falls der Rundtish 2-Achsig ist (level 2) muss seine Basis Transformation anders angelegt werden
                matH4 M6_matLevel1 = posFinalH4;
                // Stays default-constructed when there is no second axis, but it is still used for
                // the stock transform.
                matH4 M6_matLevel2 = new matH4();

                // With a second axis the position is split into two levels. Level1 leaves out the
                // offset in Y (case 1) or in X (case 2), and level2 is the remainder, so level1 *
                // level2 equals posFinalH4. Any other iFirstAxRotAround keeps the full position on
                // level1.
                if (_listNodeRotTableJt[idx].SecAxTr > 0)
                {
                    if (iFirstAxRotAround > 0)
                    {
                        switch (iFirstAxRotAround)
                        {
                            case 1:
                                M6_matLevel1 = new matH4(finalRotTablePos[0], iRotTablePos[1], finalRotTablePos[2]);
                                break;
                            case 2:
                                M6_matLevel1 = new matH4(iRotTablePos[0], finalRotTablePos[1], finalRotTablePos[2]);
                                break;
                        }
                    }

                    M6_matLevel2 = M6_matLevel1.Inverse() * posFinalH4;
                    vHandler.SetNodeTransformation(_listNodeRotTableJt[idx].SecAxTr, M6_matLevel2);
                }

                matH4 M0_w2m = pGetWrld2Mach();

                // The parent inverse, the world-to-machine matrix and the first level are combined
                // and set on the table base node.
                matH4 resultTransformation = M6_TableBaseMat * M0_w2m * M6_matLevel1;
                vHandler.SetNodeTransformation(trIDrotTable, resultTransformation);


                //Stock

                if (_listNodeRotTableJt[idx].StockTr != null)
                {
                    // Each stock transform node gets the inverse of the combined table base and
                    // second-level transform.
                    matH4 tempMat = (resultTransformation * M6_matLevel2).Inverse();

                    for (int i = 0; i < _listNodeRotTableJt[idx].StockTr.Length; i++)
                    {
                        vHandler.SetNodeTransformation(_listNodeRotTableJt[idx].StockTr[i], tempMat);
                    }
                }

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// InitRotTablePositions: die Zeichnung des Rundtisch entsprechend der Anlage anfahren
        /// </summary>
        private void InitRotTablePositions()
        {
            // Runs for every used channel in order. Each call targets the same joint entry chosen
            // in MoveCmd, so a later rotary-table channel overwrites the placement of an earlier
            // one.
            double[] rotTablePos = new double[3];
            double[] offsetOf2ndTable = new double[3];
            int firstAxRotAround = 0;

            for (int i = 0; i < Direct.Config.NumberOfChannels; i++)
            {
                if (Parameters.Params.Channel[i].Used)
                {
                    if (Get5DTableParams(i, ref rotTablePos, ref offsetOf2ndTable, ref firstAxRotAround))
                        MoveCmd(rotTablePos, offsetOf2ndTable, firstAxRotAround);
                }
            }
        }

        /// <summary>
        /// Resets the outputs to zero first. Returns true for vtRotTable and v2RotTable and false
        /// otherwise. A parameter read with a negative result leaves its component at 0.
        /// </summary>
        private bool Get5DTableParams(int iCh, ref double[] rRotTablePos, ref double[] rOffs2ndRotTable, ref int rFirstAxRotAround)
        {
            Parameters.Params.Mach5DType typ = Parameters.Params.Channel[iCh].MechanicalType;

            rRotTablePos = new double[3];
            rOffs2ndRotTable = new double[3];
            rFirstAxRotAround = 0;

            double dummyDouble = 0;
            long dummyLong = 0;
            TypeCode dummyTypeCode = TypeCode.Empty;

            if(typ == Parameters.Params.Mach5DType.vtRotTable)
            {
                if (0 <= Direct.Parameters.Params.GetDouble((uint)eMachD.ROT_TABLE_POS__0_, (uint)iCh, Direct.Parameters.Params.ePrmSrc.READ_ACTUAL, ref dummyDouble))
                    rRotTablePos[0] = dummyDouble;

                if (0 <= Direct.Parameters.Params.GetDouble((uint)eMachD.ROT_TABLE_POS__1_, (uint)iCh, Direct.Parameters.Params.ePrmSrc.READ_ACTUAL, ref dummyDouble))
                    rRotTablePos[1] = dummyDouble;

                if (0 <= Direct.Parameters.Params.GetDouble((uint)eMachD.ROT_TABLE_POS__2_, (uint)iCh, Direct.Parameters.Params.ePrmSrc.READ_ACTUAL, ref dummyDouble))
                    rRotTablePos[2] = dummyDouble;


                return true;
            }
            else if (typ == Parameters.Params.Mach5DType.v2RotTable)
            {
                // For two tables, the first table's position goes to rRotTablePos and the second
                // table's position goes to the offset, which MoveCmd adds to the first.
                if (0 <= Direct.Parameters.Params.GetDouble((uint)eMachD.ROTTABL_POS1_POS__0_, (uint)iCh, Direct.Parameters.Params.ePrmSrc.READ_ACTUAL, ref dummyDouble))
                    rRotTablePos[0] = dummyDouble;

                if (0 <= Direct.Parameters.Params.GetDouble((uint)eMachD.ROTTABL_POS1_POS__1_, (uint)iCh, Direct.Parameters.Params.ePrmSrc.READ_ACTUAL, ref dummyDouble))
                    rRotTablePos[1] = dummyDouble;

                if (0 <= Direct.Parameters.Params.GetDouble((uint)eMachD.ROTTABL_POS1_POS__2_, (uint)iCh, Direct.Parameters.Params.ePrmSrc.READ_ACTUAL, ref dummyDouble))
                    rRotTablePos[2] = dummyDouble;


                if (0 <= Direct.Parameters.Params.GetDouble((uint)eMachD.ROTTABL_POS2_POS__0_, (uint)iCh, Direct.Parameters.Params.ePrmSrc.READ_ACTUAL, ref dummyDouble))
                    rOffs2ndRotTable[0] = dummyDouble;

                if (0 <= Direct.Parameters.Params.GetDouble((uint)eMachD.ROTTABL_POS2_POS__1_, (uint)iCh, Direct.Parameters.Params.ePrmSrc.READ_ACTUAL, ref dummyDouble))
                    rOffs2ndRotTable[1] = dummyDouble;

                if (0 <= Direct.Parameters.Params.GetDouble((uint)eMachD.ROTTABL_POS2_POS__2_, (uint)iCh, Direct.Parameters.Params.ePrmSrc.READ_ACTUAL, ref dummyDouble))
                    rOffs2ndRotTable[2] = dummyDouble;


                // The turn-around axis value (1 or 2) tells MoveCmd which offset component to move
                // from level1 to level2.
                if (0 <= Direct.Parameters.Params.GetInt64((uint)eMach._P__M__5DIM_3__AX_TURN_AROUND, (uint)iCh, Direct.Parameters.Params.ePrmSrc.READ_ACTUAL, ref dummyLong, ref dummyTypeCode))
                    rFirstAxRotAround = (int)dummyLong;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns IDstorage together with the last read raw bit, for each visibility entry that
        /// has a slot in _actShowHideValue.
        /// </summary>
        public SortedList<int, bool> GetShowHideRootItemsAndStates()
        {
            SortedList<int, bool> ret = new SortedList<int, bool>();

            if (_listNodeRotTableVis != null)
            {
                for (int i = 0; i < _listNodeRotTableVis.Count; i++)
                {
                    if (_actShowHideValue.Length > i)
                        ret.Add(_listNodeRotTableVis[i].IDstorage, _actShowHideValue[i]);
                }
            }

            return ret;
        }

        /// <summary>
        /// Holds the scene IDs of one table's joint chain. The first joint is the base, and the
        /// first and last further revolute or 2D prismatic joints are the first and second axes.
        /// Each axis' transform node is the joint just before it.
        /// </summary>
        private class RotTableJointID
        {
            public int TableBase { get; private set; } = -1;
            public int FirstAxTr { get; private set; } = -1;
            public int FirstAx { get; private set; } = -1;
            public int SecAxTr { get; private set; } = -1;
            public int SecAx { get; private set; } = -1;

            public int[] StockTr { get; private set; } = null;

            public RotTableJointID(List<AXIS_JOINT_NET> iRotTableJoints,  SceneHandler iHandler)
            {
                // With a null list all IDs stay -1 and StockTr stays null; MoveCmd checks StockTr
                // for null.
                if (iRotTableJoints != null)
                {
                    List<int> stockTr = new List<int>();

                    //es muss einen Basisknoten der Rotationstransformationen geben
                    //die Transformationsknoten jeder Rotationsgelenkgruppe müssten vor den Gelenken eingetragen sein,
                    //also transformier entweder der TrKnoten1 die 1. oder 2. Achse (FirstAx)
                    //transformiert der TrKnoten2 die 2. Achse (optional falls existierend)
                    //ggf werden noch Transformationsknoten vorher (nach dem TableBasisTransform) vorher eingefügt,
                    //um den Rundtisch-STOCK (einzelner Tranformationsknoten) zu drehen

                    for (int i = 0; i < iRotTableJoints.Count; i++)
                    {
                        if(i == 0)  //Basis
                        {
                            
                            TableBase = iRotTableJoints[i].JOINT_SCENE_ID;
                        }
                        else
                        {
                            //die erste und zweite Achse finden
                            if ((iRotTableJoints[i].JOINT_TYPE == AXIS_JOINT_TYPE_NET.JNT_REVOLUTE
                                || iRotTableJoints[i].JOINT_TYPE == AXIS_JOINT_TYPE_NET.JNT_PRISMATIC2D) )
                            {
                                if (FirstAx == -1)
                                {
                                    FirstAx = iRotTableJoints[i].JOINT_SCENE_ID;
                                    FirstAxTr = iRotTableJoints[i-1].JOINT_SCENE_ID;
                                }
                                else
                                {
                                    SecAx = iRotTableJoints[i].JOINT_SCENE_ID;
                                    SecAxTr = iRotTableJoints[i - 1].JOINT_SCENE_ID;
                                }
                            }

                            // Any joint after the base whose next link is an end executor is taken
                            // as a stock transform node.
                            if(iHandler.GetTrNodeType(iRotTableJoints[i].NEXT_LINK_ID) == TrNodeTypeNet.TR_ENDEXECUTOR)
                                stockTr.Add(iRotTableJoints[i].JOINT_SCENE_ID);
                        }
                    }

                    StockTr = stockTr.ToArray();
                }
            }
        }
    }
}
