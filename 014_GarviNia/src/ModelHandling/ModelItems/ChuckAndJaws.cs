/*
 * Drives chuck jaw animation from M codes. Scene nodes whose names start with "TransChuck_" are
 * parsed into a channel, an M group, a closing M code and an optional PLC address and bit, and the
 * stock and axis nodes below each one become its jaws. Callers run Init, then StartLookup,
 * RegisterNode for each scene node, and SaveChuckNodes, which also applies the current modal M
 * values once. ModalInfo_EventMCode stores the latest matching M-code event and bumps a counter;
 * the parameterless ChuckStateChangeCmd then moves the jaws to positions taken from joint limits
 * or from the clamped stock size. ReadPLCValue is polled to read the PLC sensor bits and to report
 * the jaw axis positions held in _actChuckPosVal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GLVisualizerNET;
using TelmeDor;
using static TelmeDor.Config;
using AlnoTo;
using AlnoTo.Channel;
using PelnoZo;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct;
using AlnoTo.Direct.PLC;
using GarviNia.ModelOperations;

namespace GarviNia.ModelHandling.ModelItems
{
    //Klasse zum Erkennen der Chuck & Jaws M-Codes für Chuck Animation
    internal class ChuckAndJaws
    {
        /// <summary>
        /// Scene access for node names, children, node types and the axis ID table. Init sets it,
        /// so Init must run before SaveChuckNodes.
        /// </summary>
        private SceneHandler vHandler;
        /// <summary>
        /// Loader that fetches axis joints and rigid bodies by node ID when positions are applied.
        /// </summary>
        private SceneLoaderNET vLoader;

        /// <summary>
        /// One record per chuck and channel; a name listing several channels yields several records
        /// that share one jaw list. This stays null until SaveChuckNodes finds a name with at least
        /// four '_' parts.
        /// </summary>
        private List<ChuckItemData> _listNodeChuck = null;    //Nodes that are connected to a M-Code for Chuck Animation
        /// <summary>
        /// Stock descriptions keyed by stock node ID. Each ReadPLCValue call replaces it, and a
        /// closing chuck reads it to size itself to the stock.
        /// </summary>
        private SortedList<int, Direct.Channel.GraphicsSolid.sToolAndWorkStruct> _listLastStockData = null; //For stock detection
        /// <summary>
        /// Target jaw positions indexed by axis index. ChuckOpenClose grows it with zeros on
        /// demand, and ReadPLCValue reports it through JointValChngd and CollValChngd.
        /// </summary>
        private List<float> _actChuckPosVal = new List<float>();

        /// <summary>
        /// Channel, group and M code of the last matching event; all three stay -1 until
        /// ModalInfo_EventMCode stores one.
        /// </summary>
        private int ChuckChangeEventMGroup { get; set; } = -1;
        private int ChuckChangeEventMCode { get; set; } = -1;
        private int ChuckChangeEventChannel { get; set; } = -1;
        /// <summary>
        /// Incremented for each stored event. As a byte it wraps from 255 to 0, so compare it for
        /// inequality, not order.
        /// </summary>
        public byte ChuckChangeEventCnt { get; private set; } = 0;
        /// <summary>
        /// Rebuilt on every ReadPLCValue call: it maps an axis index to a jaw position, with one
        /// entry per jaw axis across all chucks.
        /// </summary>
        public SortedList<int,float> JointValChngd { get; private set; } = new SortedList<int, float>();              //Werte von den Achsen/Stöcken die durch die Chucks verändert worden sind und verändert werden dürfen (synchronisiert mit der Sim)
        /// <summary>
        /// Receives exactly the same pairs as JointValChngd in the same call.
        /// </summary>
        public SortedList<int,float> CollValChngd { get; private set; } = new SortedList<int, float>();               //Werte von den Achsen/Stöcken die durch die Chucks verändert worden sind, aber nicht für Colliders synchronisiert werden dürfen
        
        /// <summary>
        /// Sensor bit for each entry of _listNodeChuck, at the same index. It is allocated once on
        /// the first ReadPLCValue with a non-empty list and stays false for chucks without a valid
        /// address.
        /// </summary>
        private bool[] _lastChuckStateValue = null;         //Last value of all the chuck signals
        /// <summary>
        /// Cleared after the first ReadPLCValue pass, which only reads sensors and reports no
        /// positions.
        /// </summary>
        private bool _bFirstChuckCall = true;

        /// <summary>
        /// Set when SaveChuckNodes produced no record, so ReadPLCValue returns at once.
        /// </summary>
        private bool _bNoChuckItem = false;

        //Lookup für Chuck Nodes
        private List<int> luChuckIDs = null;

        public ChuckAndJaws()
        {
        }

        //Externe Initialisierung
        public void Init(ModellingData iModelData)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
        }

        //Nodes für Chucks erkennen
        public void StartLookup()
        {
            // Must run before RegisterNode, which adds to this list without a null check.
            luChuckIDs = new List<int>();
        }

        public bool RegisterNode(int iNodeID, string iNodeName, TrNodeTypeNet iNodeType)
        {
            // Case-insensitive prefix match. Only the ID is kept here; SaveChuckNodes parses the
            // name later. Returns true when the node was taken.
            if (iNodeName.ToLower().StartsWith("TransChuck_".ToLower())) luChuckIDs.Add(iNodeID);
            else return false;
            return true;
        }

        /// <summary>
        /// Parses each registered name. For example, "TransChuck_CH1_M3_10_N120.5" gives channel 0,
        /// group 2, closing code 10 and a negated sensor at register 120, bit 5. Names with fewer
        /// than four '_' parts are skipped, and a non-numeric channel, group or code throws out of
        /// this method.
        /// </summary>
        public void SaveChuckNodes()
        {
            // Without StartLookup, or after a previous run has nulled the list, nothing happens
            // and _bNoChuckItem keeps its value.
            if (luChuckIDs == null) return;

            string strName = "";
            // Assumes there is no chuck until a record is added below.
            _bNoChuckItem = true;
            for (int i=0; i<luChuckIDs.Count; i++)
            {
                strName = vHandler.GetNodeName(luChuckIDs[i]);
                string[] strSplit = strName.Split('_');
                if (strSplit.Length > 3)
                {
                    // Channel text without "CH". It may hold several digits, and each digit then
                    // becomes its own channel (see below).
                    string strChannel = strSplit[1].Replace("CH", "");
                    string strDump;

                    //Mcodes
                    int iChannel = Convert.ToInt32(strChannel)-1;
                    // Channel and group are one-based in the name and stored zero-based, so "M3"
                    // gives group 2.
                    int iGroup = Convert.ToInt32(strSplit[2].Replace('M'.ToString(), ""))-1;
                    int iMValue = Convert.ToInt32(strSplit[3]);

                    //Sensor for State detection, read state out of PLC: PLCNameOrWord, PLCBit
                    bool bNegeation = false;
                    short sPLCDirAddr = -1;
                    short sPLCDirBit = -1;
                    // The fifth part is the optional sensor spec: an optional leading 'N' for
                    // negation, then "address.bit" or just an address.
                    if (strSplit.Length > 4) strDump = strSplit[4]; else strDump = "";
                    if (strDump.Length > 0)
                    {
                        string strPLCInfo = strDump;
                        if (strDump[0] == 'N')
                        {
                            bNegeation = true;
                            strPLCInfo = strPLCInfo.Remove(0, 1);
                        }
                        int iIndex = strPLCInfo.IndexOf('_');
                        // Cuts off everything from an underscore onward.
                        if (iIndex > -1) strPLCInfo = strPLCInfo.Remove(iIndex, strPLCInfo.Length - iIndex);
                        // A trailing 'N' is dropped without setting the negation flag.
                        if (strPLCInfo.Length > 0 && strPLCInfo[strPLCInfo.Length-1]=='N')
                        {
                            //Reserved for negation
                            strPLCInfo = strPLCInfo.Remove(strPLCInfo.Length - 1, 1);
                        }
                        // "120.5" gives address 120 and bit 5. A parse failure resets only the
                        // address to -1, which ReadPLCValue treats as having no sensor.
                        iIndex = strPLCInfo.IndexOf('.');
                        if (iIndex > -1)
                        {
                            try
                            {
                                sPLCDirAddr = Convert.ToInt16(strPLCInfo.Remove(iIndex));
                                sPLCDirBit = Convert.ToInt16(strPLCInfo.Remove(0, iIndex + 1));
                            }
                            catch
                            {
                                sPLCDirAddr = -1;
                            }
                        }
                        else
                        {
                            try
                            {
                                // With only an address, the bit stays -1, so ReadPLCValue never
                                // reads this chuck's sensor.
                                sPLCDirAddr = Convert.ToInt16(strPLCInfo);
                            }
                            catch
                            {
                                sPLCDirAddr = -1;
                            }
                        }
                    }

                    //Get all children of type StockNode, AXIS_TRANSLATIONAL_NET or AXIS_ROTATIONAL_NET
                    List<ChuckJawItem> vNodeList = new List<ChuckJawItem>();
                    List<int> vChildrenNodeIDs_Start = new List<int>();

                    // Collects each direct child plus the IDs SpecialOps.GetAllChildrenIDs adds
                    // beneath it, so jaws can sit at any depth.
                    int[] iChildIDs = vHandler.GetChildrenNodeIDs(luChuckIDs[i]); //Children nodes
                    for (int iCh = 0; iCh < iChildIDs.Length; iCh++)
                    {
                        vChildrenNodeIDs_Start.Add(iChildIDs[iCh]);
                        SpecialOps.GetAllChildrenIDs(vHandler, iChildIDs[iCh], ref vChildrenNodeIDs_Start);
                    }

                    // The axis index is the node ID's position in vHandler.AxesIDs, or -1 if it is
                    // absent; stock nodes always get -1. An axis with -1 is later moved by writing
                    // its joint value directly instead of through _actChuckPosVal.
                    int iAxInd = -1;
                    for (int iCh = 0; iCh < vChildrenNodeIDs_Start.Count; iCh++)
                    {
                        // Child types other than stock and the two axis kinds are ignored.
                        TrNodeTypeNet nType = vHandler.GetTrNodeType(vChildrenNodeIDs_Start[iCh]);
                        iAxInd = -1;

                        if (nType == TrNodeTypeNet.STOCK)
                        {
                            vNodeList.Add(new ChuckJawItem(vChildrenNodeIDs_Start[iCh], iAxInd, ChuckJawItemType.StockNode));
                        }
                        else if (nType == TrNodeTypeNet.AXIS_TRANSLATIONAL)
                        {
                            for (int iAx = 0; iAx < vHandler.AxesIDs.Length; iAx++)
                            {
                                if (vHandler.AxesIDs[iAx] == vChildrenNodeIDs_Start[iCh])
                                {
                                    iAxInd = iAx;
                                    break;
                                }
                            }
                            vNodeList.Add(new ChuckJawItem(vChildrenNodeIDs_Start[iCh], iAxInd, ChuckJawItemType.AxisLinear));
                        }
                        else if (nType == TrNodeTypeNet.AXIS_ROTATIONAL)
                        {
                            for (int iAx = 0; iAx < vHandler.AxesIDs.Length; iAx++)
                            {
                                if (vHandler.AxesIDs[iAx] == vChildrenNodeIDs_Start[iCh])
                                {
                                    iAxInd = iAx;
                                    break;
                                }
                            }
                            vNodeList.Add(new ChuckJawItem(vChildrenNodeIDs_Start[iCh], iAxInd, ChuckJawItemType.AxisRotary));
                        }
                    }

                    if (_listNodeChuck == null) _listNodeChuck = new List<ChuckItemData>();
                    // For "CH12" each digit becomes a channel: '1'-48-1 = 0 and '2'-48-1 = 1,
                    // giving two records with the same jaw list. The earlier ToInt32 result (11)
                    // is not used in that case.
                    if (strChannel.Length > 1)
                    {
                        //Multiple channels for this chuck
                        for (int j = 0; j < strChannel.Length; j++)
                        {
                            iChannel = strChannel[j]-48-1;
                            _listNodeChuck.Add(new ChuckItemData(luChuckIDs[i], iChannel, iGroup, iMValue, bNegeation, sPLCDirAddr, sPLCDirBit, vNodeList));
                        }
                    }
                    else _listNodeChuck.Add(new ChuckItemData(luChuckIDs[i], iChannel, iGroup, iMValue, bNegeation, sPLCDirAddr, sPLCDirBit, vNodeList));
                }
            }
            // Once any record exists the flag is cleared, and each record's channel and group are
            // driven to match their current modal M value so the scene starts in the right state.
            // No PLC state has been read yet, so only the negation flag decides which limit counts
            // as closed.
            if (_listNodeChuck != null)
            {
                _bNoChuckItem = false;
                foreach (ChuckItemData chRec in _listNodeChuck) ChuckStateChangeCmd((int)chRec.Mchannel, (int)chRec.Mgroup, ModalInfo.Mgroup[chRec.Mchannel, chRec.Mgroup]);
            }
            // Lookup is one-shot; StartLookup must run again before any further registration.
            luChuckIDs = null;
        }

        //Zyklisches Abfragen
        //<returns>True wenn eine Veränderung erkannt wurde</returns>
        public bool ReadPLCValue(SortedList<int, Direct.Channel.GraphicsSolid.sToolAndWorkStruct> stockDatas, ref bool rError)
        {
            // Clears the previous reports first, so even an early return leaves both lists empty.
            // Returns true only when an exception is caught, with rError set; a failed register
            // read sets rError but still returns false.
            rError = false;
            JointValChngd.Clear();
            CollValChngd.Clear();

            if (_bNoChuckItem) return false;
            try
            {
                _listLastStockData = stockDatas;

                if (_listNodeChuck != null && _listNodeChuck.Count > 0)
                {
                    if (_lastChuckStateValue == null)
                    {
                        // Sized once, to the record count at the first call.
                        _lastChuckStateValue = new bool[_listNodeChuck.Count];
                    }
                    int registerValue = 0;
                    int rVal=0;
                    TelmeDor.CMath.IntBits iBit;
                    int iDirAddr = 0;
                    int iDirBit = 0;
                    int lastreg = -1;

                    for (int i=0; i<_listNodeChuck.Count; i++)
                    {
                        iDirAddr = _listNodeChuck[i].DirAddr;
                        iDirBit = _listNodeChuck[i].DirBit;
                        // Bits above 31 do not fit the 32-bit register and are forced invalid.
                        // Only addresses 1 to 9998 with a bit of 0 or more are read; other records
                        // keep their last sensor value.
                        if (iDirBit > 31) iDirBit = -2;

                        //Valid value?
                        if (iDirAddr > 0 && iDirAddr < 9999 && iDirBit >= 0)
                        {
                            // Consecutive records with the same address share one read. For
                            // example, two chucks at register 120, bits 5 and 6, cause a single
                            // PlcGetReg call, and rVal and registerValue carry over to the second.
                            if (lastreg!=iDirAddr)
                            {
                                // read value only if the address changed
                                if (iDirBit >= 0) rVal = Registers.PlcGetReg(iDirAddr, ref registerValue);
                            }
                            // Any result other than 1 counts as a failed read and ends the loop;
                            // later records keep their old sensor values.
                            if (rVal != 1)
                            {
                                rError = true;
                                break;
                            }

                            lastreg = iDirAddr;
                            // Example: a register value of 36 (binary 100100) gives true for bits
                            // 2 and 5.
                            iBit.IntNumber = registerValue;

                            if (iDirBit >= 0) _lastChuckStateValue[i] = iBit[iDirBit];
                        }

                        // From the second call on, every indexed jaw axis with a stored position
                        // is reported, whether or not it moved. The ContainsKey check keeps an
                        // axis shared by several records to one entry.
                        if (_bFirstChuckCall != true)
                        {
                            //Change hap
                            if (_listNodeChuck[i].JawItemList != null)
                            {
                                foreach (ChuckJawItem item in _listNodeChuck[i].JawItemList)
                                {
                                    if (item.AxisInd >= 0 && _actChuckPosVal.Count > item.AxisInd && !JointValChngd.ContainsKey(item.AxisInd))
                                    {
                                        JointValChngd.Add(item.AxisInd, _actChuckPosVal[item.AxisInd]);
                                        CollValChngd.Add(item.AxisInd, _actChuckPosVal[item.AxisInd]);  //So no double entries
                                    }
                                }
                            }
                        }
                    }
                    // Also reached after a failed read, because break only leaves the loop.
                    if (_bFirstChuckCall) _bFirstChuckCall = false;
                }
            } catch (Exception Ex)
            {
                // The exception is swallowed; the caller learns of it only through the return
                // value and rError.
                string strTest = Ex.Message;
                
                rError = true;
                return true;
            }
            return false;
        }

        //Von AXES_MACH über Event
        public void ChuckStateChangeCmd()
        {
            // Replays the last event stored by ModalInfo_EventMCode. Before any event all three
            // values are -1, so no record matches and nothing moves.
            ChuckStateChangeCmd(ChuckChangeEventChannel, ChuckChangeEventMGroup, ChuckChangeEventMCode);
        }

        //Chuck(s) auf geschlossen/geöffnet
        private void ChuckStateChangeCmd(int chIndex, int iMGroup, int iMCode)
        {
            // Only the first record with the given channel and group is handled; setting i past
            // the end leaves the loop right after it.
            try
            {
                if (_listNodeChuck != null)
                {
                    for (int i = 0; i < _listNodeChuck.Count; i++)
                    {
                        ChuckItemData oChuck = _listNodeChuck[i];
                        if (oChuck.Mchannel == chIndex && oChuck.Mgroup == iMGroup)
                        {
                            // This index also selects the record's sensor bit in
                            // _lastChuckStateValue. Any M code other than the record's closing
                            // code counts as open.
                            int iChuckIndex = i;

                            //For optimization reasons, leave the loop
                            i = _listNodeChuck.Count + 1;

                            //M-Code changed, action!
                            bool bCodeClosed = oChuck.McodeClose == iMCode;

                            //Find the stock item
                            int iStockId = -1;
                            // The first stock node in the jaw list is the part the chuck clamps.
                            // It is -1 when there is none, and closing then uses the plain limit.
                            foreach (ChuckJawItem oneJaw in oChuck.JawItemList)
                            {
                                if (oneJaw.ItemType == ChuckJawItemType.StockNode)
                                {
                                    iStockId = oneJaw.ItemID;
                                    break;
                                }
                            }

                            // The record's sensor bit XOR its negation flag decides whether the
                            // limits are swapped. Before any sensor is read, the bit counts as
                            // false.
                            bool bNeg = false;
                            if (_lastChuckStateValue != null) bNeg = _lastChuckStateValue[iChuckIndex];
                            if (oChuck.DirNegation) bNeg = !bNeg;
                            foreach (ChuckJawItem oneJaw in oChuck.JawItemList)
                            {
                                if (oneJaw.ItemType == ChuckJawItemType.AxisLinear || oneJaw.ItemType == ChuckJawItemType.AxisRotary)
                                {
                                    ChuckOpenClose(iStockId, oneJaw, bCodeClosed, bNeg);
                                }
                            }
                        }
                    }
                }
            } catch (Exception Ex)
            {
                // Errors, such as a record without a jaw list, are swallowed so one faulty chuck
                // does not stop the caller.
                string strTest = Ex.Message;
            }
        }

        //Detect StockGeoBBox for Chuck simulation
        private void ChuckOpenClose(int stockId, ChuckJawItem oneJaw, bool bMcodeIsClosed, bool bNegative)
        {
            // Only axis jaws are moved; null and stock items are ignored.
            if (oneJaw == null || (oneJaw.ItemType != ChuckJawItemType.AxisLinear && oneJaw.ItemType != ChuckJawItemType.AxisRotary)) return;
            try
            {
                double dblPosOpen = 0.0;
                double dblPosClose = 0.0;
                AXIS_JOINT_NET vNode = vLoader.GetAxisJoint(oneJaw.ItemID);

                //Axis-joint
                if (oneJaw.ItemType == ChuckJawItemType.AxisLinear)
                {
                    // The lower limit is the closed position and the upper limit the open one
                    // unless bNegative swaps them. For example, limits 0 and 50 give close 0 and
                    // open 50, or close 50 and open 0 when negated.
                    dblPosClose = ((AXIS_TRANSLATIONAL_NET)vNode).JOINT_LIMITS[0];
                    dblPosOpen = ((AXIS_TRANSLATIONAL_NET)vNode).JOINT_LIMITS[1];
                }
                else if (oneJaw.ItemType == ChuckJawItemType.AxisRotary)
                {
                    dblPosClose = ((AXIS_ROTATIONAL_NET)vNode).JOINT_LIMITS[0];
                    dblPosOpen = ((AXIS_ROTATIONAL_NET)vNode).JOINT_LIMITS[1];
                }

                if (bNegative)
                {
                    double dblHelp = dblPosClose;
                    dblPosClose = dblPosOpen;
                    dblPosOpen = dblHelp;
                }

                // Closing normally uses the closed limit. When a stock exists and its geometry box
                // has a non-zero X minimum, the stock size is used instead.
                if (bMcodeIsClosed)
                {
                    double dblPosVal = dblPosClose;

                    //Find the stock bbox min max
                    if (stockId > 0)
                    {
                        RIGID_BODY_NET_2 rigBodyNode = vLoader.GetRigidBody(stockId);
                        double[,] oGeoBBox = rigBodyNode.RB_Geometry_BBox;
                        if (oGeoBBox[0, 0] != 0)
                        {
                            Debug.Write("Stock Geometry_BBox " + oGeoBBox[0, 0] + " " + oGeoBBox[0, 1] + " " + oGeoBBox[1, 0] + " " + oGeoBBox[1, 1] + " " + oGeoBBox[2, 0] + " " + oGeoBBox[2, 1]);

                            //New chuck: Always 30mm
                            dblPosVal = 30;

                            // Position 30 is the fallback when no stock description exists for
                            // this ID. The selector picks which box extent gives the position: 0
                            // is the X width, 1 the Y width, 2 half the X width, and -1 (default)
                            // the full X width.
                            int iKnochenBreite=-1;
                            double xMin=0;
                            double xMax=0;
                            double yMin = 0;
                            double yMax = 0;
                            double zMin = 0;
                            double zMax = 0;

                            if (_listLastStockData!=null && _listLastStockData.ContainsKey(stockId))
                            {
                                // Any BType other than 0, 1 or 3 leaves all box values at 0, which
                                // yields a position of 0.004.
                                Direct.Channel.GraphicsSolid.sToolAndWorkStruct o = _listLastStockData[stockId];
                                
                                //BoundingBox Ermitteln
                                if (o.BType == 0)
                                {
                                    //Normale Box
                                    bool bXValueGiven = false;
                                    // BType 0, plain box: X and Y default to a box centred on zero
                                    // whose width is the min value, so Xbmin 40 gives -20..20. A
                                    // non-zero, non-NaN max value replaces this with the sorted
                                    // min/max pair. The selector stays -1, so the position is the
                                    // full X width.
                                    bool bYValueGiven = false;
                                    //Read, values could be 0
                                    xMax = o.Xbmin / 2;
                                    xMin = xMax - o.Xbmin;
                                    if (o.Xbmax != 0 && !float.IsNaN(o.Xbmax))
                                    {
                                        bXValueGiven = true;
                                        if (o.Xbmax > o.Xbmin)
                                        {
                                            xMax = o.Xbmax;
                                            xMin = o.Xbmin;
                                        }
                                        else
                                        {
                                            xMax = o.Xbmin;
                                            xMin = o.Xbmax;
                                        }
                                    }

                                    yMax = o.Ybmin / 2;
                                    yMin = yMax - o.Ybmin;
                                    if (o.Ybmax != 0 && !float.IsNaN(o.Ybmax))
                                    {
                                        bYValueGiven = true;
                                        if (o.Ybmax > o.Ybmin)
                                        {
                                            yMax = o.Ybmax;
                                            yMin = o.Ybmin;
                                        }
                                        else
                                        {
                                            yMax = o.Ybmin;
                                            yMin = o.Ybmax;
                                        }
                                    }

                                    // Z is sorted when both X and Y were given. Otherwise a Zbmax
                                    // of 0 that is not above Zbmin means a height below zero, so
                                    // Zbmin 25 gives -25..0.
                                    if (bXValueGiven && bYValueGiven)
                                    {
                                        //Full 3D Box defined
                                        if (o.Zbmax > o.Zbmin)
                                        {
                                            zMax = o.Zbmax;
                                            zMin = o.Zbmin;
                                        }
                                        else
                                        {
                                            zMax = o.Zbmin;
                                            zMin = o.Zbmax;
                                        }
                                    }
                                    else
                                    {
                                        //zMax immer Werkstückhöble
                                        if (o.Zbmax > o.Zbmin) //Die Werkstückhöhe ist Fehlerhalt negiert angelegt
                                        {
                                            zMax = o.Zbmax;
                                            zMin = o.Zbmin;
                                        }
                                        else
                                        {
                                            if (o.Zbmax == 0)
                                            {
                                                zMax = o.Zbmax;   //Ober und unterkante Knochen gleich dem Stockmaximum
                                                zMin = zMax - o.Zbmin;
                                            }
                                            else
                                            {
                                                zMax = o.Zbmin;
                                                zMin = o.Zbmax;     //Negiert wegen Nullpunktoffset der Stockbox vs. Knochenbox
                                            }
                                        }
                                    }
                                }
                                else if (o.BType == 1)
                                {
                                    //Chuck-Knochen
                                    double iVorzeichen = 1;
                                    // BType 1: sizes come from Height and Depth. Whether Xbmin and
                                    // Zbmin are zero picks the width axis, and the sign of the
                                    // relevant min value picks the direction.
                                    if (o.Xbmin == 0)
                                    {
                                        //Y
                                        if (o.Zbmin == 0)
                                        {
                                            //Z
                                            if (o.Ybmin<0) iVorzeichen = -1;
                                            // With Xbmin and Zbmin both zero, the Y width equals
                                            // Height. For example, Height 10 with a non-negative
                                            // Ybmin gives -10..0 and position 10.
                                            xMin = -o.Depth / 2;
                                            xMax = o.Depth / 2;
                                            //Kompatibilität! zMax entspricht Kinematik, zMin ist die Auslenkung. Die entsprechenden Welle wird ebenfalls in zMax beschrieben wie aufgrund der Bedeutung zu vermuten wäre!
                                            zMax = -o.Depth / 2;
                                            zMin = o.Depth / 2;
                                            iKnochenBreite = 1;
                                            yMin = -o.Height * iVorzeichen;
                                            yMax = 0;
                                            if (yMin > yMax)
                                            {
                                                //Ensure that yMin is smaller than yMax
                                                double dblSwitch = yMax;
                                                yMax = yMin;
                                                yMin = dblSwitch;
                                            }
                                        }
                                        else
                                        {
                                            //Z
                                            iKnochenBreite = 2;
                                            // With only Xbmin zero, the position is half the X
                                            // width, i.e. Depth/2; Depth 50 gives 25.
                                            if (o.Zbmin < 0) iVorzeichen = -1;
                                            //Kompatibilität gemäß Kommentar oben!
                                            xMin = -o.Depth / 2;
                                            xMax = o.Depth / 2;

                                            zMin = -o.Depth / 2;
                                            zMax = o.Depth / 2;

                                            yMax = -o.Height * iVorzeichen;
                                            yMin = 0;
                                            if (yMin > yMax)
                                            {
                                                //Ensure that yMin is smaller than yMax
                                                double dblSwitch = yMax;
                                                yMax = yMin;
                                                yMin = dblSwitch;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With a non-zero Xbmin, the position is the X width,
                                        // which equals the magnitude of Height.
                                        iKnochenBreite = 0;
                                        if (o.Zbmin < 0) iVorzeichen = -1;
                                        yMin = -o.Depth / 2;
                                        yMax = o.Depth / 2;
                                        zMin = -o.Depth / 2;
                                        zMax = o.Depth / 2;
                                        xMax = -o.Height * iVorzeichen;
                                        xMin = 0;
                                        if (xMin > xMax)
                                        {
                                            //Ensure that xMin is smaller than xMax
                                            double dblSwitch = xMax;
                                            xMax = xMin;
                                            xMin = dblSwitch;
                                        }
                                    }
                                }
                                else if (o.BType == 3)
                                {
                                    //STL-File
                                    string strRemark = "";
                                    // BType 3 reads the box and width kind from the STL file. If
                                    // that fails, every box value is zeroed, so the position
                                    // becomes 0.004.
                                    if (!GraphReadFromRt.StlGetStockMinMaxFromFile(o.STLFileName, ref iKnochenBreite, 
                                                                                   ref xMin, ref xMax, 
                                                                                   ref yMin, ref yMax, 
                                                                                   ref zMin, ref zMax, ref strRemark))
                                    {
                                        xMin = 0;
                                        yMin = 0;
                                        zMin = 0;
                                        xMax = 0;
                                        yMax = 0;
                                        zMax = 0;
                                    }
                                }

                                // The computed box is written into the array obtained from
                                // RB_Geometry_BBox.
                                oGeoBBox[0, 0] = xMin;
                                oGeoBBox[0, 1] = xMax;
                                oGeoBBox[1, 0] = yMin;
                                oGeoBBox[1, 1] = yMax;
                                oGeoBBox[2, 0] = zMin;
                                oGeoBBox[2, 1] = zMax;

                                switch (iKnochenBreite)
                                {
                                    case 0:
                                        dblPosVal = oGeoBBox[0, 1] - oGeoBBox[0, 0]; //X
                                        break;
                                    case 1:
                                        dblPosVal = oGeoBBox[1, 1] - oGeoBBox[1, 0]; //Y
                                        break;
                                    default:
                                        //z-Version, Durchmesser
                                        if (iKnochenBreite < 0)
                                        {
                                            //Diameter
                                            dblPosVal = oGeoBBox[0, 1] - oGeoBBox[0, 0];
                                        }
                                        else dblPosVal = ((oGeoBBox[0, 1] - oGeoBBox[0, 0]) / 2); //Radius
                                        break;
                                }
                                // Small addition on top of the stock size; a 40-wide box gives
                                // 40.004.
                                dblPosVal += 0.004;
                            }
                        }
                    }

                    // Indexed axes are not written here: the value goes into _actChuckPosVal and
                    // reaches the caller on the next ReadPLCValue. Axes without an index get their
                    // joint value written directly.
                    Debug.Write("Set chuck pos: " + oneJaw.ItemID + " ax:" + oneJaw.AxisInd + " " + dblPosVal);

                    //Set variables
                    if (oneJaw.AxisInd >= 0)
                    {
                        while (_actChuckPosVal.Count <= oneJaw.AxisInd) _actChuckPosVal.Add(0);
                        if (_actChuckPosVal.Count > oneJaw.AxisInd) _actChuckPosVal[oneJaw.AxisInd] = (float)dblPosVal;
                    }
                    else
                    {
                        //else: No axis change for stock, applied in State_Change!
                        if (oneJaw.ItemType == ChuckJawItemType.AxisLinear)
                            ((AXIS_TRANSLATIONAL_NET)vNode).JOINT_VALUE = dblPosVal;
                        else if (oneJaw.ItemType == ChuckJawItemType.AxisRotary)
                            ((AXIS_ROTATIONAL_NET)vNode).JOINT_VALUE = dblPosVal;
                    }
                }
                else
                {
                    // Opening always uses the open limit, after any swap.
                    if (oneJaw.AxisInd >= 0)
                    {
                        while (_actChuckPosVal.Count <= oneJaw.AxisInd) _actChuckPosVal.Add(0);
                        if (_actChuckPosVal.Count > oneJaw.AxisInd) _actChuckPosVal[oneJaw.AxisInd] = (float)dblPosOpen;
                    }
                    else
                    {
                        if (oneJaw.ItemType == ChuckJawItemType.AxisLinear) ((AXIS_TRANSLATIONAL_NET)vNode).JOINT_VALUE = dblPosOpen;
                        if (oneJaw.ItemType == ChuckJawItemType.AxisRotary) ((AXIS_ROTATIONAL_NET)vNode).JOINT_VALUE = dblPosOpen;
                    }
                }
            } catch(Exception Ex)
            {
                string strTest = Ex.Message;
            }
        }

        //M-Code Event from MachRun
        public void ModalInfo_EventMCode(int chIndex, int Group, int Value, EventArgs e)
        {
            // Only events whose channel and group belong to a chuck are stored. A newer event
            // overwrites an older one that has not yet been replayed.
            if (_listNodeChuck != null)
            {
                foreach (ChuckItemData oCh in _listNodeChuck)
                {
                    if (oCh.Mchannel == chIndex && oCh.Mgroup == Group)
                    {
                        ChuckChangeEventChannel = chIndex;
                        ChuckChangeEventMGroup = Group;
                        ChuckChangeEventMCode = Value;
                        ChuckChangeEventCnt++;
                        break;
                    }
                }
            }
        }

        //Class for Chuck & Jaws Parameters
        private class ChuckItemData
        {
            /// <summary>
            /// Zero-based channel and M group this chuck reacts to.
            /// </summary>
            public short Mchannel;
            public short Mgroup;
            /// <summary>
            /// M code that means closed; any other code in the same group means open.
            /// </summary>
            public int McodeClose;
            public int ID;
            /// <summary>
            /// Inverts the sensor bit before it decides whether the limits swap.
            /// </summary>
            public bool DirNegation;
            /// <summary>
            /// PLC register and bit of the sensor; -1 when absent.
            /// </summary>
            public short DirAddr;
            public short DirBit;
            public List<ChuckJawItem> JawItemList;

            /// <summary>
            /// Builds a record without a sensor or jaw list; ReadPLCValue skips a null list.
            /// </summary>
            public ChuckItemData(int nodeId, int ch, int group, int val)
            {
                ID = nodeId;
                Mchannel = (short)ch;
                Mgroup = (short)group;
                McodeClose = val;

                DirNegation = false;
                DirAddr = -1;
                DirBit = -1;
                JawItemList = null;
            }

            /// <summary>
            /// The jaw list is stored by reference, so records for several channels of one node
            /// share it.
            /// </summary>
            public ChuckItemData(int nodeId, int ch, int group, int val, bool negDir, short sAddr, short sBit, List<ChuckJawItem> jawList)
            {
                ID = nodeId;
                Mchannel = (short)ch;
                Mgroup = (short)group;
                McodeClose = val;

                DirNegation = negDir;
                DirAddr = sAddr;
                DirBit = sBit;
                JawItemList = jawList;
            }
        }

        //Individual parts of the chuck
        public class ChuckJawItem
        {
            /// <summary>
            /// Scene node ID of the jaw axis or stock.
            /// </summary>
            public int ItemID;
            /// <summary>
            /// Index into the scene's axis ID table; -1 for stock and for axes not in that table.
            /// </summary>
            public int AxisInd;
            public ChuckJawItemType ItemType;

            public ChuckJawItem(int id, int axisnr, ChuckJawItemType iType)
            {
                ItemID = id;
                AxisInd = axisnr;
                ItemType = iType;
            }
        }

        /// <summary>
        /// Kind of a chuck child: axis kinds are moved, while the stock node only supplies the
        /// clamping size.
        /// </summary>
        public enum ChuckJawItemType: short
        {
            StockNode=0,
            AxisLinear=1,
            AxisRotary=2,
            Unknown=99
        }
    }
}
