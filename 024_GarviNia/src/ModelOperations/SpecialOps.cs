/*
 * Drives special machine animations in a loaded scene: measuring probes, chuck jaws, swappable
 * heads, PLC-switched show/hide items and housing geometry. After Init hands over the scene
 * handler and loader, LookupMeasNodes and LookupHeadNodes walk every scene node, pick nodes by
 * name prefix, and parse channel, M-code group, M code and PLC register and bit out of the names
 * into per-item records. ModalInfo_EventMCode only stores the latest matching M-code event, and
 * the parameterless HeadChangeCmd, MeasStateChangeCmd and ChuckStateChangeCmd apply it later. The
 * ReadPLC methods poll registers, compare bits with cached states, add or blank STL geometries or
 * set jaw positions, then update the mechanism and rebuild the collision scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static TelmeDor.Config;
using static TelmeDor.CMath;
using static AlnoTo.Direct.Channel.GraphicsSolid;
using PelnoZo;
using AlnoTo.Direct.PLC;
using GLVisualizerNET;
using AlnoTo.Direct.Channel;
using AlnoTo.Channel;
using AlnoTo.Common;

namespace GarviNia.ModelOperations
{
    /// <summary>
    /// Spezielle Animationsverarbeitung wie Messtastersteuerung
    /// </summary>
    class SpecialOps
    {
        /// <summary>
        /// Referenzen
        /// </summary>
        SceneHandler vHandler = null;
        /// <summary>
        /// Both references stay null until Init runs. The handler answers queries on node names,
        /// types, parents and children, while the loader hands out rigid bodies and axis joints and
        /// relinks nodes, so every lookup and command depends on Init having run first.
        /// </summary>
        SceneLoaderNET vLoader = null;

        //Headanimationen
        HeadVisibleMdata headChangeMvisible = null;
        /// <summary>
        /// Built by LookupHeadNodes from the "head_" link nodes, each entry pairing a head node
        /// with its M code and, where one was found, a holder or storage node and a last-link node.
        /// </summary>
        List<HeadItemData> listNodeHead = null;
        /// <summary>
        /// IDs of every "toolholder_" node found by LookupHeadNodes; HeadChangeCmd uses only the
        /// first entry as the holder that gets relinked between heads.
        /// </summary>
        int[] toolHoldersID = null;

        //Messabastersteuerung
        List<MeasItemData> listNodeMeas = null;
        /// <summary>
        /// Probe and chuck records are created on first need and only appended to by
        /// LookupMeasNodes; nothing in that method clears them between lookups.
        /// </summary>
        List<ChuckItemData> listNodeChuck = null;

        //Allgemeine Sichtbarkeit (Pal) mit Anzeigeparameter
        List<ShowHideItemData> listNodeShowHideItem = null;
        /// <summary>
        /// Cleared at the start of each LookupMeasNodes run and refilled with the IDs of link-type
        /// "housing_" nodes.
        /// </summary>
        List<int> listNodeHousingID = null;
        /// <summary>
        /// One entry per STL geometry of each housing node, built at the end of LookupMeasNodes and
        /// used by SetVisibleHousing to put geometries back or blank them.
        /// </summary>
        List<HideSTLitem> listNodeHousing = null;

        /// <summary>
        /// Item-Database mit den Messotion-Schutzelementen
        /// </summary>
        List<MeasCollisionItemData> listMeasCollSafety = new List<MeasCollisionItemData>();

        /// <summary>
        /// Messoption-Schutzelementen rücklesen
        /// Aufruf aus Collision zum Update der Kollisionszenenparameter
        /// </summary>
        /// <returns></returns>
        public List<MeasCollisionItemData> GetMeasCollSafety()
        {
            // Returns the field itself rather than a copy, so the caller sees entries that
            // MeasStateChangeCmd appends later and loses them when ResetMeasCollSafety clears the
            // list.
            return listMeasCollSafety;
        }

        /// <summary>
        /// Messoption-Schutzelementen löschen
        /// </summary>
        public void ResetMeasCollSafety()
        {
            // Clearing in place also empties any list reference a caller obtained from
            // GetMeasCollSafety; the null branch recreates the list instead.
            if (listMeasCollSafety != null)
                listMeasCollSafety.Clear();
            else
                listMeasCollSafety = new List<MeasCollisionItemData>();
        }

        /// <summary>
        /// Programm-Kanal-Status Headchange
        /// </summary>
        private int HeadChangeEventMGroup { get; set; } = -1;
        /// <summary>
        /// Channel, group and M code of the last event that matched the head's channel and group,
        /// stored by ModalInfo_EventMCode. They stay -1 until then, and the parameterless
        /// HeadChangeCmd replays them.
        /// </summary>
        private int HeadChangeEventMCode { get; set; } = -1;
        private int HeadChangeEventChannel { get; set; } = -1;
        /// <summary>
        /// Counts matching head events. As a Byte it wraps from 255 back to 0, so a reader can only
        /// detect that the count moved, not how far.
        /// </summary>
        public Byte HeadChangeEventCnt { get; private set; } = 0;

        /// <summary>
        /// Programm-Kanal-Status für Messtasteranimationen Statussteuerung
        /// </summary>
        private int MeasChangeEventMGroup { get; set; } = -1;
        /// <summary>
        /// Last probe event values, -1 until ModalInfo_EventMCode records one for a known probe
        /// channel and group; the parameterless MeasStateChangeCmd replays them.
        /// </summary>
        private int MeasChangeEventMCode { get; set; } = -1;
        private int MeasChangeEventChannel { get; set; } = -1;
        /// <summary>
        /// Incremented once per event that matches a probe record, wrapping at 255 like the head
        /// counter.
        /// </summary>
        public Byte MeasChangeEventCnt { get; private set; } = 0;

        /// <summary>
        /// Programm-Kanal-Status für Messtasteranimationen Statussteuerung
        /// </summary>
        private int ChuckChangeEventMGroup { get; set; } = -1;
        /// <summary>
        /// Last chuck event values, -1 until a chuck record matches an event; the parameterless
        /// ChuckStateChangeCmd replays them.
        /// </summary>
        private int ChuckChangeEventMCode { get; set; } = -1;
        private int ChuckChangeEventChannel { get; set; } = -1;
        /// <summary>
        /// Incremented once per event that matches a chuck record, wrapping at 255.
        /// </summary>
        public Byte ChuckChangeEventCnt { get; private set; } = 0;


        /// <summary>
        /// MessOption Animation Cache-Steuerung (Objectsichtbarkeit)
        /// </summary>
        bool[] lastVisStateValue = null;
        /// <summary>
        /// Both arrays run parallel to listNodeMeas by index: the last array holds the state
        /// already applied to the scene, the act array the state read from the PLC. They are sized
        /// once, on the first ReadPLCValueForMeas call, from the list count at that time.
        /// </summary>
        bool[] actVisStateValue = null;
        /// <summary>
        /// While true, the next read also applies every entry that reads false, so probes that
        /// start hidden get their geometry blanked once even though no edge occurred.
        /// </summary>
        bool bFirstMeasCall = true;
        /// <summary>
        /// Set by LookupMeasNodes when no probe got a ready address; ReadPLCValueForMeas then
        /// returns success without touching the PLC.
        /// </summary>
        bool bNoMeasItem = false;


        /// <summary>
        /// MessOption Animation Cache-Steuerung (Objectsichtbarkeit)
        /// </summary>
        SortedList<int, sToolAndWorkStruct> listLastStockData = null;
        /// <summary>
        /// Jaw positions indexed by scene axis index. ChuckOpenClose writes them, growing the list
        /// with zeros as needed, and ReadPLCChuckValue copies them into the caller's joint and
        /// collision value lists.
        /// </summary>
        List<float> actChuckPosVal = new List<float>();

        /// <summary>
        /// Chuck Animation Cache-Steuerung
        /// </summary>
        bool[] lastChuckStateValue = null;
        /// <summary>
        /// The first ReadPLCChuckValue call only reads direction bits; positions are copied out
        /// from the second call on.
        /// </summary>
        bool bFirstChuckCall = true;
        /// <summary>
        /// True when LookupMeasNodes found no chuck node whose name had at least four parts;
        /// ReadPLCChuckValue then returns success at once.
        /// </summary>
        bool bNoChuckItem = false;


        /// <summary>
        /// Allg. Anzeige Update Cache-Status
        /// </summary>
        bool[] lastShowHideValue = null;
        /// <summary>
        /// Parallel to listNodeShowHideItem by index, sized once on the first
        /// ReadPLCValueForShowHide call; the act values are also what GetShowHideRootItemsAndStates
        /// reports.
        /// </summary>
        bool[] actShowHideValue = null;
        /// <summary>
        /// Forces entries reading false to be applied on the first read, the same rule as for
        /// probes.
        /// </summary>
        bool bFirstShowHideCall = true;
        /// <summary>
        /// True when no show/hide node passed the address and bit checks, making
        /// ReadPLCValueForShowHide return success without PLC access.
        /// </summary>
        bool bNoShowHideItem = false;


        /// <summary>
        /// Init
        /// </summary>
        public SpecialOps()
        {

        }

        /// <summary>
        /// Only stores the two scene references from the model data; it must run before either
        /// lookup, since both dereference them at once.
        /// </summary>
        public void Init(GarviNia.ModelHandling.ModellingData iModelData)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
        }

        /// <summary>
        /// Look for Meas Nodes, READY-status and SET-status
        /// 1.Initial-Suche und nach Bewegung erneut ausführen
        /// </summary>
        public void LookupMeasNodes()
        {
            // The whole scan sits in one try, so an exception such as a malformed number in a node
            // name stops the remaining steps, while records already appended stay in their lists.
            try
            {
                // Every node in the scene is visited once here and sorted into temporary ID lists
                // by name prefix before any parsing.
                int[] allNodeID = vHandler.AllNodeID;
                List<int> listNodeTemp = new List<int>();
                List<int> listNodeChuckTemp = new List<int>();
                List<int> listShowHideTemp = new List<int>(); //Allgemeine Sichtbarkeits- und Farbsteuerung
                // The housing ID list is reused across lookups, so it is emptied here and refilled
                // below.
                if (listNodeHousingID == null)
                    listNodeHousingID = new List<int>();
                else
                    listNodeHousingID.Clear();

                // Placement and unknown node types are skipped below, so stock items never become
                // probe, chuck or show/hide roots.
                TrNodeTypeNet mType = TrNodeTypeNet.trPlacementType; //=8
                int nodeID = -1;
                string s = "";
                for (int i = 0; i < allNodeID.Length; i++)
                {
                    nodeID = allNodeID[i];
                    s = vHandler.GetNodeName(nodeID);
                    if (s != null)
                    {
                        mType = vHandler.GetTrNodeType(nodeID);
                        if (mType != TrNodeTypeNet.trPlacementType && mType != TrNodeTypeNet.trUnknownTrNode)
                        {
                            // Each prefix test checks the length first so Substring cannot run
                            // past the end; "transmeas_" has ten characters, hence Length > 9, and
                            // the compare ignores case. The order matters, since the first
                            // matching prefix wins.
                            if (s.Length > 9 && s.Substring(0, 10).ToLower() == "transmeas_") //Messtaster
                                listNodeTemp.Add(nodeID);
                            else if (s.Length > 10 && s.Substring(0, 11).ToLower() == "transchuck_") //Chuck
                                listNodeChuckTemp.Add(nodeID);
                            else if (s.Length > 13 && s.Substring(0, 14).ToLower() == "transrottable_") //allg. Sichtbarkeit + Rotation
                                listShowHideTemp.Add(nodeID);
                            else if (s.Length > 12 && s.Substring(0, 13).ToLower() == "transvisible_") //allg. Sichtbarkeit ohne Rotation
                                listShowHideTemp.Add(nodeID);
                            else if (s.Length > 7 && s.Substring(0, 8).ToLower() == "housing_")
                            {
                                // Housing nodes count only when they are link transforms, since
                                // only those carry rigid bodies with STL geometries.
                                if (mType == TrNodeTypeNet.trLinkTrafoType)
                                    listNodeHousingID.Add(nodeID);
                            }
                        }
                    }
                }

                // Starts as "no probe" and is cleared only when some probe link yields a register
                // address, parsed or computed.
                bNoMeasItem = true;
                for (int i = 0; i < listNodeTemp.Count; i++)
                {
                    s = vHandler.GetNodeName(listNodeTemp[i]);
                    string[] words = s.Split('_');
                    // Needs at least prefix, channel, group and M code; shorter names produce no
                    // record.
                    if (words.Length > 3)
                    {
                        // Node names have the form "transmeas_CH<n>_M<g>_<mcode>[_Vis]". Channel
                        // and group are 1-based in the name and stored 0-based, so CH1_M2 becomes
                        // channel 0, group 1. Names with fewer than four parts are skipped.
                        int ch = Convert.ToInt32(words[1].Replace("CH", "")) - 1;
                        int group = Convert.ToInt32(words[2].Replace("M", "")) - 1;
                        // The fourth word is the M code at which the probe counts as off;
                        // MeasStateChangeCmd compares it with the channel's current code.
                        int mcode = Convert.ToInt32(words[3]);
                        bool bStlVisSteering = false;
                        // An optional fifth word "Vis" switches on geometry visibility control for
                        // this probe.
                        if (words.Length > 4)
                        {
                            if (words[4] == "Vis")
                                bStlVisSteering = true;
                        }

                        List<HideSTLitem> listHideStl = null;

                        List<int> linkListTemp = new List<int>();
                        int getIDStor = -1;
                        int parentIDStorLink = vHandler.GetParentNodeID(listNodeTemp[i]); //Messastertaster hängt direkt am links (alle anderen visible-items aber auch am GEO)
                        // Without "Vis" the storage ID becomes 0 and the STL list stays null, so
                        // MeasStateVisibleChangeCmd, which requires a storage ID above 0 and a
                        // list, leaves these probes untouched.
                        if (!bStlVisSteering)
                            parentIDStorLink = 0;
                        else
                            listHideStl = new List<HideSTLitem>();

                        int[] childrenIDs = vHandler.GetChildrenNodeIDs(listNodeTemp[i]);
                        TrNodeTypeNet mParamType;
                        RIGID_BODY_NET_2 rigTemp;
                        string s2;
                        // Each child is added and then its whole subtree through GetParentIDlist,
                        // giving every descendant of the probe node in depth-first order.
                        for (int j = 0; j < childrenIDs.Length; j++)
                        {
                            linkListTemp.Add(childrenIDs[j]);
                            GetParentIDlist(childrenIDs[j], ref linkListTemp);
                        }

                        //find ID for ready-value, NodeName is "MeasProbe_P1_N0.12[Nxx.yy]"
                        s2 = "";
                        // Declared once per probe node, not per link, so when several probe links
                        // qualify, the values from an earlier link stay unless a later link parses
                        // an address or takes the fallback; getIDStor ends as the last matching
                        // link.
                        short readyAddr = -1;
                        short readyBit = -1;
                        bool bNeg = false;
                        for (int chCnt = 0; chCnt < linkListTemp.Count; chCnt++)
                        {
                            mParamType = vHandler.GetTrNodeType(linkListTemp[chCnt]);
                            if (mParamType == TrNodeTypeNet.trLinkTrafoType)
                            {
                                s2 = vHandler.GetNodeName(linkListTemp[chCnt]);
                                rigTemp = vLoader.GetRigidBody(linkListTemp[chCnt]);

                                string[] linkWords = s2.Split('_');
                                // Only links whose first name word is "ToolMeasProbe" or
                                // "MeasProbe" are parsed for the ready signal; other links are
                                // still scanned for STL geometries below.
                                if (linkWords.Length != 0 && (linkWords[0] == "ToolMeasProbe" || linkWords[0] == "MeasProbe"))
                                {
                                    bNeg = false;
                                    int probeIdx = -1;
                                    // A second word such as "P1" gives the probe index, 1-based in
                                    // the name: "P1" becomes 0, "P3" becomes 2.
                                    if (linkWords.Length > 1 && linkWords[1].Length > 1 && linkWords[1][0] == 'P')
                                        probeIdx = Convert.ToInt32(linkWords[1].Remove(0, 1)) - 1;

                                    getIDStor = linkListTemp[chCnt];
                                    // The third word carries register and bit separated by a dot;
                                    // a word without a dot leaves the address at -1 and falls to
                                    // the computed mode.
                                    if (linkWords.Length > 2 && linkWords[2].Length > 1)
                                    {
                                        int ind = linkWords[2].IndexOf(".");
                                        if (ind > -1)
                                        {
                                            //i.e N100.5
                                            try
                                            {
                                                // A leading 'N' marks an inverted ready bit and is
                                                // stripped before parsing: "N100.5" gives bNeg true,
                                                // address 100, bit 5.
                                                if (linkWords[2][0] == 'N')
                                                {
                                                    bNeg = true;
                                                    linkWords[2] = linkWords[2].Substring(1);
                                                    ind = linkWords[2].IndexOf(".");
                                                }

                                                readyAddr = Convert.ToInt16(linkWords[2].Remove(ind));
                                                // Everything after the dot is the bit number; a
                                                // non-numeric part throws and the catch resets the
                                                // address to -1, which sends this link to the
                                                // computed mode.
                                                readyBit = Convert.ToInt16(linkWords[2].Remove(0, ind + 1)); //remove till last dot, PLC starts the Bit index with 0
                                                bNoMeasItem = false;
                                            }
                                            catch { readyAddr = -1; }
                                        }
                                    }

                                    // With no parsed address, probes P1 to P8 get register 300 and
                                    // bit 1 + index * 4: P1 gives bit 1, P2 bit 5, P8 bit 29.
                                    // Within that range the bit stays below 32, and indices
                                    // outside it keep the address at -1.
                                    if (readyAddr == -1)
                                    {
                                        //special mode: no addr is given, so we try to calculate the PLC-register with the probe index
                                        //every 50000er is an register address, every hect is related to a measurement probe and 4 hects per probe
                                        //0 word is offset, starting with the 1.Bit=1
                                        if (probeIdx >= 0 && probeIdx < 8)
                                        {
                                            int iBit = 1 + probeIdx * 4;
                                            if (iBit < 32)
                                            {
                                                readyAddr = 300; //50300
                                                readyBit = (short)iBit;
                                                bNoMeasItem = false;
                                            }
                                        }
                                    }
                                }

                                // With "Vis", every STL geometry of every link descendant is
                                // stored with its node ID, so the geometry can be put back after
                                // it was blanked.
                                if (bStlVisSteering)
                                {
                                    STL_GEOM_NET_2[] stlVisGeoms = rigTemp.RB_STLGeoms;
                                    if (stlVisGeoms.Length != 0)
                                    {
                                        foreach (STL_GEOM_NET_2 stlNow in stlVisGeoms)
                                        {
                                            listHideStl.Add(new HideSTLitem(linkListTemp[chCnt], stlNow));
                                        }
                                    }
                                }
                            }
                        }

                        if (listNodeMeas == null)
                            listNodeMeas = new List<MeasItemData>();

                        // The probe link ID goes into IDprobe and the parent link (or 0) into
                        // IDstorage; the inversion flag is set through the initializer because the
                        // constructor takes none.
                        listNodeMeas.Add(new MeasItemData(listNodeTemp[i], ch, group, mcode, getIDStor, parentIDStorLink, readyAddr, readyBit, listHideStl) { InvBit = bNeg });
                    }
                }

                if (listNodeMeas != null)
                {
                    // Each probe record is evaluated once against the channel's current modal M
                    // code from ModalInfo.Mgroup, which appends collision-safety entries to
                    // listMeasCollSafety.
                    foreach (MeasItemData listItem in listNodeMeas)
                        MeasStateChangeCmd(listItem.Mchannel, listItem.Mgroup, ModalInfo.Mgroup[listItem.Mchannel, listItem.Mgroup]);
                }


                //----Look for CHUCK-Nodes--------
                bNoChuckItem = true;
                // Chuck names follow the same "prefix_CH<n>_M<g>_<mcode>" pattern, with channel
                // and group stored 0-based; the fifth word optionally holds the PLC direction
                // signal.
                for (int i = 0; i < listNodeChuckTemp.Count; i++)
                {
                    s = vHandler.GetNodeName(listNodeChuckTemp[i]);
                    string[] words = s.Split('_');
                    if (words.Length > 3)
                    {
                        int ch = Convert.ToInt32(words[1].Replace("CH", "")) - 1;
                        int group = Convert.ToInt32(words[2].Replace("M", "")) - 1;
                        int mcode = Convert.ToInt32(words[3]);
                        string s2 = "";
                        if (words.Length > 4)  //Wert ist a:M100 b:M100NL1 c:M100NR1 M100N
                            s2 = words[4];

                        bool bNeg = false;
                        short dirReadyAddr = -1;
                        short dirReadyBit = -1;

                        if (s2.Length > 0)
                        {
                            string dirVal = s2;
                            // A leading 'N' sets DirNegation, which later swaps the jaw limits in
                            // ChuckStateChangeCmd.
                            if (s2[0] == 'N') // M100NL1 -> M100N wird im Shared abgehandelt!
                            {
                                bNeg = true;
                                dirVal = dirVal.Remove(0, 1);
                            }

                            int ind = dirVal.IndexOf("_");
                            if (ind > -1)
                                dirVal = dirVal.Remove(ind, dirVal.Length - ind);

                            // A trailing 'N' is dropped before parsing: "N100.3" and "100.3N" both
                            // yield address 100 and bit 3, the first with negation set.
                            if (dirVal.Length > 0 && dirVal[dirVal.Length - 1] == 'N') //M1000{N}L1
                            {
                                dirVal = dirVal.Remove(dirVal.Length - 1, 1);
                            }

                            // A dot splits address and bit; a parse failure resets the address to
                            // -1, and the direction is then never read from the PLC.
                            ind = dirVal.IndexOf(".");
                            if (ind > -1)
                            {
                                try
                                {
                                    dirReadyAddr = Convert.ToInt16(dirVal.Remove(ind));
                                    dirReadyBit = Convert.ToInt16(dirVal.Remove(0, ind + 1)); //remove till last dot, PLC starts the Bit index with 0
                                }
                                catch { dirReadyAddr = -1; }
                            }
                            else
                            {
                                // An address with no dot leaves dirReadyBit at -1, and
                                // ReadPLCChuckValue then reads no register for that item.
                                try
                                {
                                    dirReadyAddr = Convert.ToInt16(dirVal);
                                }
                                catch { dirReadyAddr = -1; }
                            }
                        }

                        // Jaw items are collected from all descendants of the chuck node, again
                        // depth-first through GetParentIDlist.
                        List<ChuckJawItem> listTemp = new List<ChuckJawItem>();

                        List<int> linkListTemp = new List<int>();
                        int[] childrenIDs = vHandler.GetChildrenNodeIDs(listNodeChuckTemp[i]);
                        for (int j = 0; j < childrenIDs.Length; j++)
                        {
                            linkListTemp.Add(childrenIDs[j]);
                            GetParentIDlist(childrenIDs[j], ref linkListTemp);
                        }

                        int nodeIndexFound = -1;
                        // Unknown-type descendants become stock nodes, translational joints linear
                        // jaws and rotational joints rotary jaws; other node types are ignored.
                        for (int chCnt = 0; chCnt < linkListTemp.Count; chCnt++)
                        {
                            TrNodeTypeNet mParamType = vHandler.GetTrNodeType(linkListTemp[chCnt]);
                            nodeIndexFound = -1;


                            if (mParamType == TrNodeTypeNet.trUnknownTrNode)
                            {
                                listTemp.Add(new ChuckJawItem(linkListTemp[chCnt], nodeIndexFound, ChuckJawItemType.StockNode));
                            }
                            else if (mParamType == TrNodeTypeNet.trJointTrafoTypeT)
                            {
                                // AxisInd is the position of the joint in vHandler.AxesIDs, or -1
                                // when the joint is not listed there; ChuckOpenClose then writes
                                // the joint value directly instead of through actChuckPosVal.
                                for (int axisCnt = 0; axisCnt < vHandler.AxesIDs.Length; axisCnt++)
                                {
                                    if (vHandler.AxesIDs[axisCnt] == linkListTemp[chCnt])
                                    {
                                        nodeIndexFound = axisCnt;
                                        break;
                                    }
                                }

                                listTemp.Add(new ChuckJawItem(linkListTemp[chCnt], nodeIndexFound, ChuckJawItemType.AxisLinear));
                            }
                            else if (mParamType == TrNodeTypeNet.trJointTrafoTypeR)
                            {
                                for (int axisCnt = 0; axisCnt < vHandler.AxesIDs.Length; axisCnt++)
                                {
                                    if (vHandler.AxesIDs[axisCnt] == linkListTemp[chCnt])
                                    {
                                        nodeIndexFound = axisCnt;
                                        break;
                                    }
                                }

                                listTemp.Add(new ChuckJawItem(linkListTemp[chCnt], nodeIndexFound, ChuckJawItemType.AxisRotery));
                            }
                        }

                        if (listNodeChuck == null)
                            listNodeChuck = new List<ChuckItemData>();

                        bNoChuckItem = false;
                        // A record is added once the name has four parts, even if it has no jaws
                        // or no direction address, so such a chuck still clears bNoChuckItem.
                        listNodeChuck.Add(new ChuckItemData(listNodeChuckTemp[i], ch, group, mcode, bNeg, dirReadyAddr, dirReadyBit, listTemp));
                    }
                }

                if (listNodeChuck != null)
                {
                    // Each chuck is positioned once for the channel's current modal M code, as
                    // with the probes above.
                    foreach (ChuckItemData listItem in listNodeChuck)
                        ChuckStateChangeCmd(listItem.Mchannel, listItem.Mgroup, ModalInfo.Mgroup[listItem.Mchannel, listItem.Mgroup]);
                }



                //----Look for Items with Show/Hide Option--------
                bNoShowHideItem = true;


                for (int i = 0; i < listShowHideTemp.Count; i++)
                {
                    s = vHandler.GetNodeName(listShowHideTemp[i]);
                    string[] words = s.Split('_');
                    // Show/hide roots need at least one word after the prefix; the second word
                    // carries the PLC address.
                    if (words.Length > 1)
                    {
                        short showAddr = -1;
                        short showBit = -1;
                        int hideStlListIDstor = -1;
                        bool bShowNegation = false;

                        // The second word must start with "plc", ignoring case, and be longer than
                        // four characters: "PLC12.3" gives address 12 and bit 3, "PLCN12.3" the
                        // same with negation set.
                        if (words[1].Length > 4 && words[1].Substring(0, 3).ToLower() == "plc")  //PLC1.10 = 50001.10-Bit
                        {
                            // The parent of the show/hide node is the root ID reported in
                            // rVisChanges and in GetShowHideRootItemsAndStates.
                            hideStlListIDstor = vHandler.GetParentNodeID(listShowHideTemp[i]); //Messastertaster hängt direkt am links (alle anderen visible-items aber auch am GEO)
                            string dirVal = words[1].Remove(0, 3);

                            // The length check above leaves at least two characters after "plc" is
                            // removed, so the first character can be read without a bounds
                            // problem.
                            if (dirVal[0] == 'N') // M100NL1 -> M100N wird im Shared abgehandelt!
                            {
                                bShowNegation = true;
                                dirVal = dirVal.Remove(0, 1);
                            }

                            int ind = dirVal.IndexOf(".");
                            if (ind > -1)
                            {
                                try
                                {
                                    showAddr = Convert.ToInt16(dirVal.Remove(ind));
                                    showBit = Convert.ToInt16(dirVal.Remove(0, ind + 1)); //remove till last dot, PLC starts the Bit index with 0
                                }
                                catch { showAddr = -1; }
                            }
                            else
                            {
                                // An address without a dot leaves the bit at -1, so the acceptance
                                // check further down drops this node.
                                try
                                {
                                    showAddr = Convert.ToInt16(dirVal);
                                }
                                catch { showAddr = -1; }
                            }
                        }

                        List<HideSTLitem> listHideStl = new List<HideSTLitem>();

                        List<int> linkListTemp = new List<int>();
                        int[] childrenIDs = vHandler.GetChildrenNodeIDs(listShowHideTemp[i]);
                        for (int j = 0; j < childrenIDs.Length; j++)
                        {
                            linkListTemp.Add(childrenIDs[j]);
                            GetParentIDlist(childrenIDs[j], ref linkListTemp);
                        }

                        // Unknown-type descendants are stored as stock items without geometry,
                        // handled through StockHandling; link nodes contribute every STL geometry,
                        // taken from last to first.
                        for (int chCnt = 0; chCnt < linkListTemp.Count; chCnt++)
                        {
                            TrNodeTypeNet mParamType = vHandler.GetTrNodeType(linkListTemp[chCnt]);
                            if (mParamType == TrNodeTypeNet.trUnknownTrNode)
                            {
                                listHideStl.Add(new HideSTLitem(linkListTemp[chCnt], null, HideSTLitemType.StockItem));
                            }
                            else if (mParamType == TrNodeTypeNet.trLinkTrafoType)
                            {
                                RIGID_BODY_NET_2 rigTemp = vLoader.GetRigidBody(linkListTemp[chCnt]);
                                if (rigTemp.RB_STLGeoms.Length != 0)
                                {
                                    for (int j = rigTemp.RB_STLGeoms.Length - 1; j >= 0; j--)
                                        listHideStl.Add(new HideSTLitem(linkListTemp[chCnt], rigTemp.RB_STLGeoms[j]));
                                }
                            }
                        }

                        // A node becomes a record only with a parent, a register from 0 to 9999
                        // and a bit from 0 to 31. Address 0 passes here, but
                        // ReadPLCValueForShowHide reads only registers above 0.
                        if (hideStlListIDstor > -1 && showAddr > -1 && showAddr <= 9999 && showBit > -1 && showBit < 32)
                        {
                            bNoShowHideItem = false;
                            if (listNodeShowHideItem == null)
                                listNodeShowHideItem = new List<ShowHideItemData>();

                            listNodeShowHideItem.Add(new ShowHideItemData(listShowHideTemp[i], hideStlListIDstor, showAddr, showBit, bShowNegation, listHideStl));
                        }
                    }
                }



                //---------Housing-items in List geben--------
                if (listNodeHousingID.Count > 0)
                    listNodeHousing = new List<HideSTLitem>();

                // The housing list is recreated only when housing IDs exist, so with none found
                // the list from an earlier lookup keeps its entries; each housing node adds all
                // its STL geometries, last to first.
                for (int i=0; i < listNodeHousingID.Count; i++)
                {
                    //add all STL's for this node to a list
                    RIGID_BODY_NET_2 rigTemp = vLoader.GetRigidBody(listNodeHousingID[i]);
                    if (rigTemp.RB_STLGeoms.Length != 0)
                    {
                        for (int j = rigTemp.RB_STLGeoms.Length - 1; j >= 0; j--)
                            listNodeHousing.Add(new HideSTLitem(listNodeHousingID[i], rigTemp.RB_STLGeoms[j]));
                    }
                }

            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
                // Errors in the scan are only written to the debug output; the method has no
                // return value that reports them.
                Debug.Write("GarviNia LookupMeasNodesMain: " + errMsg);
            }
        }

        /// <summary>
        /// Look for Head Nodes
        /// </summary>
        public void LookupHeadNodes()
        {
            // Head handling also runs inside one outer try, with an inner try around the pairing
            // of head items, so a failure there still leaves the tool holder IDs and the transhead
            // record set.
            try
            {
                int[] allNodeID = vHandler.AllNodeID;
                List<int> listToolHolderID = new List<int>();
                List<int> listTempTransHeadID = new List<int>();
                List<int> listTempHeadRigID = new List<int>();
                List<int> listTempHeadLastLinkID = new List<int>();
                List<string> listTempHeadLastLinkName = new List<string>();

                TrNodeTypeNet mType = TrNodeTypeNet.trPlacementType; //=8
                int nodeID = -1;
                string s = "";
                for (int i = 0; i < allNodeID.Length; i++)
                {
                    nodeID = allNodeID[i];
                    s = vHandler.GetNodeName(nodeID);
                    if (s != null)
                    {
                        mType = vHandler.GetTrNodeType(nodeID);
                        if (mType != TrNodeTypeNet.trPlacementType && mType != TrNodeTypeNet.trUnknownTrNode)
                        {
                            // Tool holders, the transhead M-code node, "head_" link nodes and
                            // "headlastlink_" nodes are collected separately, with prefixes
                            // compared ignoring case.
                            if (s.Length > 10 && s.Substring(0, 11).ToLower() == "toolholder_")
                                listToolHolderID.Add(nodeID);
                            else if (s.Length > 9 && s.Substring(0, 10).ToLower() == "transhead_")
                                listTempTransHeadID.Add(nodeID);
                            else if (mType == TrNodeTypeNet.trLinkTrafoType && s.Length > 6 && s.Substring(0, 5).ToLower() == "head_")
                                listTempHeadRigID.Add(nodeID);
                            else if (s.Length > 14 && s.Substring(0, 13).ToLower() == "headlastlink_") //Workaround: last-Node-Link als Dummy-Node anfügen zum umhängen!
                            {
                                listTempHeadLastLinkID.Add(nodeID);
                                // The lowercased rest after the 13-character prefix is kept for
                                // matching, so "HeadLastLink_Spindle" is stored as "spindle".
                                listTempHeadLastLinkName.Add(vHandler.GetNodeName(nodeID).ToLower().Substring(13));
                            }
                        }
                    }
                }

                //Save toolholderid
                toolHoldersID = new int[listToolHolderID.Count];
                for (int i = 0; i < listToolHolderID.Count; i++)
                    toolHoldersID[i] = listToolHolderID[i];

                // Only the first transhead node is used; its name supplies channel, group and the
                // default M code stored in HeadVisibleMdata.
                if (listTempTransHeadID.Count > 0)
                {
                    s = vHandler.GetNodeName(listTempTransHeadID[0]);
                    string[] words = s.Split('_');
                    if (words.Length > 3)
                    {
                        int ch = Convert.ToInt32(words[1].Replace("CH", "")) - 1;
                        int group = Convert.ToInt32(words[2].Replace("M", "")) - 1;
                        int mcode = Convert.ToInt32(words[3]);

                        headChangeMvisible = new HeadVisibleMdata(listTempTransHeadID[0], ch, group, mcode);
                        try //Headitems einsortieren
                        {
                            if (listTempHeadRigID.Count > 0)
                            {
                                // The head list is recreated on each lookup that finds head link
                                // nodes, and the pairing below shrinks listTempHeadRigID as items
                                // are matched.
                                listNodeHead = new List<HeadItemData>();

                                int nodeHolderID = -1;
                                string nodeString = "";
                                for (int i = 0; i < listTempHeadRigID.Count; i++)
                                {
                                    s = vHandler.GetNodeName(listTempHeadRigID[i]).ToLower();
                                    // The name length check guarantees a second word;
                                    // "head_default" gives M code -1, "head_m3" gives 3, any other
                                    // second word gives -1.
                                    words = s.Split('_');

                                    //direkte M-zugeordnet, ansonsten -1 als defaultwert einsetzen
                                    if (words[1].ToLower() == "default")
                                        mcode = -1;
                                    else
                                    {
                                        if (words[1].Length > 0 && (words[1])[0] == 'm') //m3, xm3 ist nur für den INI-Eintrag gültig
                                            mcode = Convert.ToInt32(words[1].Replace("m", ""));
                                        else
                                            mcode = -1;
                                    }

                                    // A third word "holder" marks a holder item. Its partner is
                                    // another head node whose full name is a prefix of the holder
                                    // name, so "head_m3_holder" pairs with "head_m3".
                                    if (words.Length > 2 && words[2] == "holder") //nur wirischtisch mit einem holderitem (toolholder), hier gibt es auch keinen link!
                                    {
                                        nodeHolderID = listTempHeadRigID[i];
                                        nodeString = s;

                                        //Suche das dazugehörige Stockelement, das man auf der Maschine auch sehen will
                                        for (int j = 0; j < listTempHeadRigID.Count; j++)
                                        {
                                            if (i != j)
                                            {
                                                s = vHandler.GetNodeName(listTempHeadRigID[j]).ToLower();
                                                if (nodeString.Length > s.Length && nodeString.Substring(0, s.Length) == s)
                                                {
                                                    //suche aus der Lastlink-Liste die passende Farbnode raus für die "M"-Nummer von part3
                                                    int headLastLinkID = -1;
                                                    if (listTempHeadLastLinkName != null)
                                                    {
                                                        for (int hCnt = 0; hCnt < listTempHeadLastLinkName.Count; hCnt++)
                                                        {
                                                            // Contains matches by substring, so for M code 3 any
                                                            // last-link name containing "m3", such as one
                                                            // containing "m30", also matches; the first hit in
                                                            // collection order wins.
                                                            if (listTempHeadLastLinkName[hCnt].Contains("m" + mcode)) //m3 von head_m3_holder
                                                            {
                                                                headLastLinkID = listTempHeadLastLinkID[hCnt];
                                                                break;
                                                            }
                                                        }
                                                    }

                                                    // The partner becomes the head item and the holder
                                                    // its storage node; the last-link ID stays -1 when
                                                    // none matched.
                                                    listNodeHead.Add(new HeadItemData(listTempHeadRigID[j], mcode, nodeHolderID, headLastLinkID));

                                                    // The higher index is removed first so the lower
                                                    // index still points at the intended entry.
                                                    if (j > i)
                                                    {
                                                        listTempHeadRigID.RemoveAt(j);
                                                        listTempHeadRigID.RemoveAt(i);
                                                    }
                                                    else
                                                    {
                                                        listTempHeadRigID.RemoveAt(i);
                                                        listTempHeadRigID.RemoveAt(j);
                                                    }
                                                    // One step back when j is above i, two when j is
                                                    // below i, since then both removed entries lay
                                                    // before the next one.
                                                    i = (j > i) ? i - 1 : i - 2;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Non-holder items start without a storage node and look
                                        // for a last link themselves.
                                        nodeHolderID = -1;
                                        int headItemID = listTempHeadRigID[i];
                                        //suche das dazugehörige TOOLHOLDER, das man auf der Maschine auch sehen will
                                        int headLastLinkID = -1;
                                        // Only the default item (M code -1) looks for a last link
                                        // containing "spindle"; when found, the item becomes its
                                        // own storage node.
                                        if (mcode < 0) //default ohne Nummer = Spindel
                                        {
                                            if (listTempHeadLastLinkName != null)
                                            {
                                                for (int hCnt = 0; hCnt < listTempHeadLastLinkName.Count; hCnt++)
                                                {
                                                    if (listTempHeadLastLinkName[hCnt].Contains("spindle"))
                                                    {
                                                        nodeHolderID = listTempHeadRigID[i];
                                                        headLastLinkID = listTempHeadLastLinkID[hCnt];
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // Otherwise a longer name that starts with this item's
                                        // name becomes its storage node: "head_m5" takes
                                        // "head_m5_x". Both entries then leave the list and the
                                        // index is corrected the same way as above.
                                        if (nodeHolderID < 0)
                                        {
                                            for (int j = 0; j < listTempHeadRigID.Count; j++)
                                            {
                                                if (i != j)
                                                {
                                                    nodeString = vHandler.GetNodeName(listTempHeadRigID[j]).ToLower();
                                                    if (nodeString.Length > s.Length && nodeString.Substring(0, s.Length) == s)
                                                    {
                                                        nodeHolderID = listTempHeadRigID[j];
                                                        if (j > i)
                                                        {
                                                            listTempHeadRigID.RemoveAt(j);
                                                            listTempHeadRigID.RemoveAt(i);
                                                        }
                                                        else
                                                        {
                                                            listTempHeadRigID.RemoveAt(i);
                                                            listTempHeadRigID.RemoveAt(j);
                                                        }
                                                        i = (j > i) ? i - 1 : i - 2;
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // Items built with the two shorter constructors keep
                                        // HeadLastLinkId at 0, not -1, and the two-argument form
                                        // sets IDstorage to -1.
                                        if (headLastLinkID < 0)
                                        {
                                            if (nodeHolderID > 0)
                                                listNodeHead.Add(new HeadItemData(headItemID, mcode, nodeHolderID));
                                            else
                                                listNodeHead.Add(new HeadItemData(headItemID, mcode));
                                        }
                                        else
                                            listNodeHead.Add(new HeadItemData(headItemID, mcode, nodeHolderID, headLastLinkID));
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            string errMsg = ex.Message;
                            Debug.Write("GarviNia LookupHeadNodes: " + errMsg);
                        }
                    }
                    else
                        headChangeMvisible = null;
                }

                // The head setup is applied once for the channel's current modal M code right
                // after the lookup.
                if (headChangeMvisible != null)
                    HeadChangeCmd(headChangeMvisible.Channel, headChangeMvisible.Group, ModalInfo.Mgroup[headChangeMvisible.Channel, headChangeMvisible.Group]);

            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
                Debug.Write("GarviNia LookupHeadNodesMain: " + errMsg);
            }
        }

        /// <summary>
        /// Change visibility of housing nodes for Collision-bouning body-change in GarviNia
        /// </summary>
        /// <param name="show"></param>
        /// <param name="updatecollIDlist"></param>
        /// <returns></returns>
        public bool SetVisibleHousing(bool show, ref List<int> updatecollIDlist)
        {
            // Puts housing geometries back or blanks them and reports in updatecollIDlist the
            // nodes that got a geometry back. It returns true when at least one replacement
            // succeeded and does not update the mechanism or rebuild collisions itself.
            bool ret = false;

            try
            {
                if (listNodeHousing != null)
                {
                    int nodeID = -1;
                    TrNodeTypeNet mType;
                    RIGID_BODY_NET_2 rigTemp;

                    bool bOneSucc = false;
                    bool bSucc = false;

                    // Unlike the probe and show/hide paths, this list is emptied first, so it
                    // holds only the nodes changed by this call.
                    if (updatecollIDlist == null)
                        updatecollIDlist = new List<int>();
                    else
                        updatecollIDlist.Clear();

                    foreach (HideSTLitem rig in listNodeHousing)
                    {
                        nodeID = rig.ID;
                        mType = vHandler.GetTrNodeType(nodeID);

                        if (mType == TrNodeTypeNet.trLinkTrafoType)
                        {
                            rigTemp = vLoader.GetRigidBody(nodeID);

                            // On show, a stored geometry is put back only when the body has no
                            // geometry with the same shape ID, so repeated show calls do not
                            // replace it again.
                            if (show)
                            {
                                bool bHasItem = false;
                                if (rigTemp.RB_STLGeoms.Length != 0)
                                {
                                    for (int j = rigTemp.RB_STLGeoms.Length - 1; j >= 0; j--)
                                    {
                                        if (rigTemp.RB_STLGeoms[j].STL_Shape_ID == rig.StlItem.STL_Shape_ID)
                                        {
                                            bHasItem = true;
                                            break;
                                        }
                                    }
                                }

                                if (!bHasItem)
                                {
                                    Debug.Write("Collision ReplaceSTLGeom Add housing (" + rig.StlItem.STL_Shape_ID + ")");
                                    bSucc = rigTemp.ReplaceSTLGeom(rig.StlItem.STL_Shape_ID, rig.StlItem);
                                    if (bSucc)
                                        bOneSucc = true;

                                    // The node is listed even when the replacement reports
                                    // failure.
                                    if (!updatecollIDlist.Contains(nodeID))
                                        updatecollIDlist.Add(nodeID);
                                }
                            }

                            //delete also Item when un-show, Pal-Item
                            if (rigTemp.RB_STLGeoms.Length != 0 & !show)
                            {
                                // On hide, only the first geometry with the stored shape ID is
                                // replaced by an empty STL_GEOM_NET_2.
                                for (int j = rigTemp.RB_STLGeoms.Length - 1; j >= 0; j--)
                                {
                                    if (rigTemp.RB_STLGeoms[j].STL_Shape_ID == rig.StlItem.STL_Shape_ID)
                                    {
                                        bSucc = rigTemp.ReplaceSTLGeom(rig.StlItem.STL_Shape_ID, new STL_GEOM_NET_2());
                                        if (bSucc)
                                            bOneSucc = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    ret = bOneSucc;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the method with false, since ret is assigned only after the
                // loop.
                string errMsg = ex.Message;
            }

            return ret;
        }

        /// <summary>
        /// Alle Childs an dem Parentelement ermitteln
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="jawlistTemp"></param>
        private void GetParentIDlist(int _id, ref List<int> jawlistTemp)
        {
            // Appends every descendant of _id, each child followed at once by its own subtree, so
            // the result is in depth-first preorder and the recursion depth equals the tree depth.
            int[] childrenIDs = vHandler.GetChildrenNodeIDs(_id);
            for (int j = 0; j < childrenIDs.Length; j++)
            {
                jawlistTemp.Add(childrenIDs[j]);
                GetParentIDlist(childrenIDs[j], ref jawlistTemp);
            }
        }


        /// <summary>
        /// Head sichtbar machen durch Schutzraumumhängung
        /// </summary>
        public void HeadChangeCmd()
        {
            // Before any head event the stored channel is -1, matching no head, so the call then
            // changes nothing.
            HeadChangeCmd(HeadChangeEventChannel, HeadChangeEventMGroup, HeadChangeEventMCode);
        }

        /// <summary>
        /// Head sichtbar machen durch Schutzraumumhängung
        /// </summary>
        private void HeadChangeCmd(int chIndex, int iMGroup, int iMCode)
        {
            // The M code is read from ModalInfo.Mgroup for the channel and group, not taken from
            // iMCode; the call acts only when these match the transhead record.
            if (headChangeMvisible != null)
            {
                if (headChangeMvisible.Channel == chIndex && headChangeMvisible.Group == iMGroup)
                {
                    int reconnectNode = -1;
                    bool bNeedsReboot = false;
                    int mCode = ModalInfo.Mgroup[chIndex, iMGroup];

                    if (listNodeHead != null)
                    {
                        int toolHolderID = -1;
                        if (toolHoldersID.Length != 0)
                            toolHolderID = toolHoldersID[0]; //es gibt nur ein TH...

                        int newHeadConnectID = -1;
                        int headLastLinkID = -1;
                        int dummyConnectID = -1;

                        //suche nach übereinstimmender Node und einen LASTLINK für den Last-Link wenn es vorhanden ist
                        foreach (HeadItemData head in listNodeHead)
                        {
                            // The first default item with a last link supplies headLastLinkID;
                            // when one exists, a matching head no longer becomes the holder target
                            // itself.
                            if (head.Mcode < 0 && head.HeadLastLinkId > 0)
                            {
                                headLastLinkID = head.HeadLastLinkId;
                                break;
                            }
                        }

                        foreach (HeadItemData head in listNodeHead)
                        {
                            bool found = false;
                            // The head whose M code equals the transhead default value becomes the
                            // fallback target for the tool holder.
                            if (head.Mcode == headChangeMvisible.ValueDef)
                                dummyConnectID = head.ID; //luftcap ID mit Default-Item

                            if (head.Mcode == mCode)
                            {
                                found = true;
                            }

                            // The default item's last link becomes the first connection target,
                            // and a matching head may replace it below.
                            if (head.Mcode < 0 && head.HeadLastLinkId > 0 && newHeadConnectID < 0)
                                newHeadConnectID = head.HeadLastLinkId; //Default-Link-Dummy-Node with Color

                            //WICHTIG: LINKID bleibt, also auch IDstorage wird evtl für einen Identifikationswert an den LINK übertragen!!
                            int parentLinkNodeID = vHandler.GetParentLinkNode(head.ID);
                            int childLinkNodeID = vHandler.GetChildLinkNode(head.ID);
                            string getNodeName = vHandler.GetNodeName(head.ID);

                            int parentLinkNodeIDstorage = vHandler.GetParentLinkNode(head.IDstorage);
                            int childLinkNodeIDstorage = vHandler.GetChildLinkNode(head.IDstorage);
                            string getNodeNameStorage = vHandler.GetNodeName(head.IDstorage);

                            // A matching head takes over the child link of its storage node and,
                            // when the head has a last link, that last link becomes the holder
                            // target.
                            if (found)
                            {
                                //default-head ohne nummer ausgeschlossen
                                if (headLastLinkID < 0)
                                    newHeadConnectID = head.ID;

                                //add head
                                if (childLinkNodeIDstorage > 0)
                                {
                                    reconnectNode = vLoader.ReconnectLinkTo(childLinkNodeIDstorage, head.ID);
                                    bNeedsReboot = true;
                                    if (head.HeadLastLinkId > -1)
                                        newHeadConnectID = head.HeadLastLinkId;
                                }
                            }
                            else
                            {
                                //remove head, aber nur wenn mit existierenden LINKS umgekehrt
                                if (childLinkNodeID > -1 && head.IDstorage > -1 && childLinkNodeID != toolHolderID && head.ID != head.IDstorage)
                                {
                                    reconnectNode = vLoader.ReconnectLinkTo(childLinkNodeID, head.IDstorage);
                                    bNeedsReboot = true;
                                }
                            }
                        }

                        // The tool holder is relinked only when its current parent link differs
                        // from the target, which avoids needless relinks and rebuilds.
                        if (newHeadConnectID > 0 && toolHolderID > 0)
                        {
                            int newHolderParentLink = vHandler.GetParentLinkNode(toolHolderID);
                            if (newHolderParentLink != newHeadConnectID)
                            {
                                reconnectNode = vLoader.ReconnectLinkTo(toolHolderID, newHeadConnectID);
                                bNeedsReboot = true;
                            }
                        }

                        //Tauche den ToolHolder-default in die default-farbe ein
                        if (newHeadConnectID < 0 && toolHolderID > 0)
                        {
                            int newHolderParentLink = vHandler.GetParentLinkNode(toolHolderID);
                            if (newHolderParentLink > 0 && dummyConnectID > 0 && newHolderParentLink != dummyConnectID)
                            {
                                reconnectNode = vLoader.ReconnectLinkTo(toolHolderID, dummyConnectID);
                                bNeedsReboot = true;
                            }
                        }

                        // All relinks are collected first, so the mechanism update and collision
                        // rebuild run at most once per call.
                        if (bNeedsReboot)
                        {
                            vLoader.UpdateMechanism();
                            vHandler.RebuildCollisionScene();
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Messvorgang starten, Messtasteransteuerung
        /// </summary>
        /// <returns></returns>
        public bool MeasStateChangeCmd()
        {
            // Replays the last stored probe event; with no event yet, channel and group are -1 and
            // nothing matches.
            return MeasStateChangeCmd(MeasChangeEventChannel, MeasChangeEventMGroup, MeasChangeEventMCode);
        }

        /// <summary>
        /// Messoption-Status rücklesen für Visualisierung
        /// </summary>
        public bool ReadPLCValueForMeas(ref List<int> updatecollIDlist)
        {
            // ret marks an error and the method returns its negation, so true means success. With
            // no usable probe it returns true without reading.
            bool ret = false;

            if (bNoMeasItem)
                return !ret;

            if (listNodeMeas != null && listNodeMeas.Count > 0)
            {
                if (lastVisStateValue == null)
                {
                    lastVisStateValue = new bool[listNodeMeas.Count];
                    actVisStateValue = new bool[listNodeMeas.Count];
                }


                int value = 0, err = 0;
                IntBits bitPattern;
                int regAddr = 0;
                int visBit = 0;

                // Consecutive items with the same register reuse the value just read; the register
                // is read again only when the address differs from the previous item's.
                int lastRegPara = -1;
                for (int i = 0; i < listNodeMeas.Count; i++)
                {
                    regAddr = listNodeMeas[i].ReadyAddr;
                    visBit = listNodeMeas[i].ReadyBit;

                    // Bits above 31 become -2, so an item that needs a new register with an
                    // invalid bit ends the loop as an error; with a shared register it just keeps
                    // its old state.
                    if (visBit > 31)
                        visBit = -2;

                    // Only registers from 1 to 9998 are read; items outside that range keep their
                    // previous act state.
                    if (regAddr > 0 && regAddr < 9999)
                    {
                        if (lastRegPara != regAddr)
                        {
                            if (visBit >= 0)
                                err = Registers.PlcGetReg(regAddr, ref value);
                            else
                            {
                                ret = true;
                                break;
                            }
                        }
                        // Any return code other than 1 from PlcGetReg counts as a failure and
                        // stops reading, yet the apply loop below still runs with the states
                        // gathered so far.
                        if (err != 1)
                        {
                            ret = true;
                            break;
                        }

                        lastRegPara = regAddr;
                        // While the NC is not ready the register is read but the states stay as
                        // they were.
                        if (AlnoTo.Common.State.NcReady)
                        {
                            bitPattern.IntNumber = value;
                            if (visBit >= 0)
                                actVisStateValue[i] = bitPattern[visBit] != listNodeMeas[i].InvBit;
                        }
                    }
                }


                for (int i = 0; i < actVisStateValue.Length; i++)
                {
                    // Later calls react only to changes: an entry going from false to true shows
                    // its geometry, and from true to false hides it.
                    if (lastVisStateValue[i] != actVisStateValue[i] || (bFirstMeasCall && actVisStateValue[i] == false))
                    {
                        lastVisStateValue[i] = actVisStateValue[i];
                        MeasStateVisibleChangeCmd(i, actVisStateValue[i], ref updatecollIDlist);
                    }
                }

                // From here on only real changes are applied.
                bFirstMeasCall = false;
            }


            return !ret;
        }

        /// <summary>
        /// Sichtbarkeitsanimation aktivieren/deaktivieren
        /// </summary>
        /// <param name="index"></param>
        /// <param name="bSetValue"></param>
        private void MeasStateVisibleChangeCmd(int index, bool bSetValue, ref List<int> updatecollIDlist)
        {
            try
            {
                // Out-of-range indices and probes without "Vis" are ignored, since those have
                // IDstorage 0 and no STL list.
                if (listNodeMeas != null && index >= 0 && index < listNodeMeas.Count)
                {
                    if (listNodeMeas[index].IDstorage > 0 && listNodeMeas[index].HideSTLlist != null)
                    {
                        bool bhideitem = !bSetValue;
                        bool bOneSucc = false;
                        bool bSucc = false;

                        int nodeID = -1;
                        TrNodeTypeNet mType;
                        RIGID_BODY_NET_2 rigTemp;

                        // The caller's list collects the node IDs of every item that changes
                        // within one read.
                        if (updatecollIDlist == null)
                            updatecollIDlist = new List<int>();

                        foreach (HideSTLitem rig in listNodeMeas[index].HideSTLlist)
                        {
                            nodeID = rig.ID;
                            mType = vHandler.GetTrNodeType(nodeID);

                            if (mType == TrNodeTypeNet.trLinkTrafoType)
                            {
                                rigTemp = vLoader.GetRigidBody(nodeID);

                                // Showing restores a stored geometry only when no geometry with
                                // its shape ID is present, and lists the node for the caller's
                                // collision update even if the replacement fails.
                                if (!bhideitem)
                                {
                                    bool bHasItem = false;
                                    if (rigTemp.RB_STLGeoms.Length != 0)
                                    {
                                        for (int j = rigTemp.RB_STLGeoms.Length - 1; j >= 0; j--)
                                        {
                                            if (rigTemp.RB_STLGeoms[j].STL_Shape_ID == rig.StlItem.STL_Shape_ID)
                                            {
                                                bHasItem = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (!bHasItem)
                                    {
                                        Debug.Write("Collision ReplaceSTLGeom Add Meas (" + rig.StlItem.STL_Shape_ID + ")");
                                        bSucc = rigTemp.ReplaceSTLGeom(rig.StlItem.STL_Shape_ID, rig.StlItem);
                                        if (bSucc)
                                            bOneSucc = true;

                                        if (!updatecollIDlist.Contains(nodeID))
                                            updatecollIDlist.Add(nodeID);
                                    }
                                }

                                //delete also Item when un-show, Pal-Item
                                if (rigTemp.RB_STLGeoms.Length != 0 & bhideitem)
                                {
                                    // Hiding blanks every geometry with the stored shape ID, not
                                    // just the first, by replacing it with an empty
                                    // STL_GEOM_NET_2.
                                    for (int j = rigTemp.RB_STLGeoms.Length - 1; j >= 0; j--)
                                    {
                                        if (rigTemp.RB_STLGeoms[j].STL_Shape_ID == rig.StlItem.STL_Shape_ID)
                                        {
                                            bSucc = rigTemp.ReplaceSTLGeom(rig.StlItem.STL_Shape_ID, new STL_GEOM_NET_2());
                                            if (bSucc)
                                                bOneSucc = true;
                                        }
                                    }
                                }
                            }
                        }

                        // The mechanism and collision scene are rebuilt only when at least one
                        // replacement succeeded.
                        if (bOneSucc)
                        {
                            vLoader.UpdateMechanism();
                            vHandler.RebuildCollisionScene(); //Kollision im NCT-Store-Panel nachziehen und an Main melden für dyn.refresh
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                string errMsg = ex.Message;
            }
        }



        /// <summary>
        /// AAnordnung Mtaster-Animationsstand am Kanal-Programmstand bestimmen und Dataset ggf ändern
        /// </summary>
        /// <param name="chIndex"></param>
        /// <param name="iMGroup"></param>
        /// <param name="iMCode"></param>
        /// <returns></returns>
        private bool MeasStateChangeCmd(int chIndex, int iMGroup, int iMCode)
        {
            bool ret = false;

            // Only the first record of the given channel and group is handled; setting i past the
            // count ends the loop.
            if (listNodeMeas != null)
            {
                for (int i = 0; i < listNodeMeas.Count; i++)
                {
                    MeasItemData listItem = listNodeMeas[i];
                    if (listItem.Mchannel == chIndex && listItem.Mgroup == iMGroup)
                    {
                        i = listNodeMeas.Count + 1; //Abbruchbdgung
                        // The probe counts as off when the given M code equals its configured
                        // code, so with M code 100 configured, an event value of 100 adds an entry
                        // with SetCollision true.
                        bool bIstAus = (listItem.Mcode == iMCode);
                        // Entries are appended, never replaced, so they pile up until
                        // ResetMeasCollSafety clears them.
                        listMeasCollSafety.Add(new MeasCollisionItemData(listItem.IDprobe, bIstAus));

                        ret = true;
                    }
                }
            }

            return ret;
        }
        

        /// <summary>
        /// AAnordnung Chuck-Animationsstand am Kanal-Programmstand bestimmen
        /// </summary>
        public void ChuckStateChangeCmd()
        {
            // Replays the last stored chuck event; with no event yet nothing matches.
            ChuckStateChangeCmd(ChuckChangeEventChannel, ChuckChangeEventMGroup, ChuckChangeEventMCode);
        }

        /// <summary>
        /// AAnordnung Chuck-Animationsstand am Kanal-Programmstand bestimmen
        /// </summary>
        /// <param name="chIndex"></param>
        /// <param name="iMGroup"></param>
        /// <param name="iMCode"></param>
        private void ChuckStateChangeCmd(int chIndex, int iMGroup, int iMCode)
        {
            try
            {
                // Only the first chuck of the channel and group is set; listCnt keeps its index
                // for the direction bit lookup.
                if (listNodeChuck != null)
                {
                    for (int i = 0; i < listNodeChuck.Count; i++)
                    {
                        ChuckItemData listItem = listNodeChuck[i];
                        if (listItem.Mchannel == chIndex && listItem.Mgroup == iMGroup)
                        {
                            int listCnt = i;
                            i = listNodeChuck.Count + 1; //Abbruchbdgung
                            // Equality with the configured code means closed and is passed to
                            // ChuckOpenClose as such.
                            bool bIstAus = (listItem.McodeClose == iMCode); //Taster aus?

                            int stockId = -1;
                            // The first stock node below the chuck supplies the stock size for the
                            // closed position; with none, stockId stays -1.
                            foreach(ChuckJawItem onejaw in listItem.JawItemList)
                            {
                                if (onejaw.ItemType == ChuckJawItemType.StockNode)
                                {
                                    stockId = onejaw.ItemID;
                                    break;
                                }
                            }

                            // Both jaw limits are swapped when the PLC direction bit and the
                            // DirNegation flag from the node name disagree. Before the first PLC
                            // read the direction bit counts as not set.
                            bool bReverse = lastChuckStateValue != null && lastChuckStateValue[listCnt];
                            if (listItem.DirNegation)
                                bReverse = !bReverse;

                            // Stock nodes are skipped; every linear and rotary jaw is set to open
                            // or closed.
                            foreach (ChuckJawItem onejaw in listItem.JawItemList)
                            {
                                if (onejaw.ItemType == ChuckJawItemType.AxisLinear || onejaw.ItemType == ChuckJawItemType.AxisRotery)
                                    ChuckOpenClose(stockId, onejaw,bIstAus,bReverse);
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                string errMsg = ex.Message;
            }
        }


        /// <summary>
        /// FAnuc/Siemens-Solltaster rücklesen für Chuck-Statusvisualisierung
        /// </summary>
        public bool ReadPLCChuckValue(ref List<float> rJointVals, ref List<float> rCollVals, SortedList<int, sToolAndWorkStruct> stockDatas)
        {
            // True means success; with no chuck records it returns at once without storing the
            // stock data.
            bool ret = false;

            if (bNoChuckItem)
                return !ret;

            try
            {
                // The stock data reference is kept for ChuckOpenClose, which looks up stock sizes
                // here; before the first call of this method the field is null.
                listLastStockData = stockDatas;

                if (listNodeChuck != null && listNodeChuck.Count > 0)
                {
                    // Sized once from the record count on the first call.
                    if (lastChuckStateValue == null)
                    {
                        lastChuckStateValue = new bool[listNodeChuck.Count];
                    }

                    int value = 0;
                    int err = 0;
                    IntBits bitPattern;
                    int regAddr = 0;
                    int dirBit = 0;

                    int lastRegPara = -1;
                    for (int i = 0; i < listNodeChuck.Count; i++)
                    {
                        regAddr = listNodeChuck[i].DirAddr;
                        dirBit = listNodeChuck[i].DirBit;

                        if (dirBit > 31)
                            dirBit = -2;

                        // Only items with a register from 1 to 9998 and a valid bit read the PLC;
                        // the others keep their last direction state and still get positions
                        // copied below.
                        if (regAddr > 0 && regAddr < 9999 && dirBit >= 0)
                        {
                            if (lastRegPara != regAddr)
                            {
                                if (dirBit >= 0)
                                    err = Registers.PlcGetReg(regAddr, ref value);
                                else
                                {
                                    ret = true;
                                    break;
                                }
                            }
                            // A read failure stops the loop and makes the method return false,
                            // skipping the position copy for the remaining items.
                            if (err != 1)
                            {
                                ret = true;
                                break;
                            }

                            lastRegPara = regAddr;
                            bitPattern.IntNumber = value;
                            // The raw bit is stored without NcReady check or inversion;
                            // DirNegation is applied later in ChuckStateChangeCmd, and a changed
                            // bit alters positions only when that runs again.
                            if (dirBit >= 0)
                                lastChuckStateValue[i] = bitPattern[dirBit];
                        }

                        // From the second call on, each jaw with a known axis copies its stored
                        // position into both caller lists, checking the index against each list's
                        // length.
                        if (!bFirstChuckCall)
                        {
                            if (listNodeChuck[i].JawItemList != null)
                            {
                                foreach (ChuckJawItem oneItem in listNodeChuck[i].JawItemList)
                                {
                                    if(oneItem.AxisInd >= 0 && actChuckPosVal.Count > oneItem.AxisInd)
                                    {
                                        if (rJointVals.Count > oneItem.AxisInd)
                                            rJointVals[oneItem.AxisInd] = actChuckPosVal[oneItem.AxisInd];

                                        if (rCollVals.Count > oneItem.AxisInd)
                                            rCollVals[oneItem.AxisInd] = actChuckPosVal[oneItem.AxisInd];
                                    }
                                }
                            }
                        }
                    }

                    if (bFirstChuckCall)
                        bFirstChuckCall = false;
                }
            }
            catch(Exception ex)
            {
                string errMsg = ex.Message;
                // An exception counts as failure, so the method returns false.
                ret = true;
            }

            return !ret;
        }

        /// <summary>
        /// Chuck-Öffnen/schließen bewirken
        /// </summary>
        /// <param name="oneJaw"></param>
        /// <param name="bMcodeIsClosed"></param>
        private void ChuckOpenClose(int stockId, ChuckJawItem oneJaw, bool bMcodeIsClosed, bool bNegative)
        {
            // Stock nodes and null items have no joint to move and are skipped.
            if (oneJaw == null || (oneJaw.ItemType != ChuckJawItemType.AxisLinear && oneJaw.ItemType != ChuckJawItemType.AxisRotery))
                return;

            try
            {
                double val1 = 0.0, val2 = 0.0;
                AXIS_JOINT_NET rigAxis = vLoader.GetAxisJoint(oneJaw.ItemID);

                if (oneJaw.ItemType == ChuckJawItemType.AxisLinear)
                {
                    //pos0: -5mm, pos1: 9.990023
                    val2 = ((AXIS_TRANSLATIONAL_NET)rigAxis).JOINT_LIMITS[0];
                    val1 = ((AXIS_TRANSLATIONAL_NET)rigAxis).JOINT_LIMITS[1];
                }
                else if (oneJaw.ItemType == ChuckJawItemType.AxisRotery)
                {
                    //pos0: -5mm, pos1: 9.990023
                    val2 = ((AXIS_ROTATIONAL_NET)rigAxis).JOINT_LIMITS[0];
                    val1 = ((AXIS_ROTATIONAL_NET)rigAxis).JOINT_LIMITS[1];
                }

                // Reversal swaps the limits, so the open position becomes the upper limit.
                if (bNegative)
                {
                    double val2temp = val2;
                    val2 = val1;
                    val1 = val2temp;
                }

                // The closed position defaults to the open value; it changes only with a stock
                // whose bounding box has a nonzero X minimum, which first raises it to 30.0.
                if (bMcodeIsClosed)
                {

                    //hier muss jetzt für das geschlossenes Backenfutter der entsprechende Wert ermittelt werden
                    //maximale hebe des Stockelementes durch NCT-Par raussuchen
                    //Backenfutterhebung geschlossen = max. Stockhöhe + 4 mm (zum manuellen Schließen)
                    double jVal = val2;
                    if (stockId > 0)
                    {
                        RIGID_BODY_NET_2 rigTemp = vLoader.GetRigidBody(stockId);
                        double[,] stlMinMax = rigTemp.RB_Geometry_BBox;

                        if (stlMinMax[0, 0] != 0.0)
                        {
                            jVal = 30.0;
                            int stockType = -1;
                            double dXmin = 0.0, dXmax = 0.0;
                            double dYmin = 0.0, dYmax = 0.0;
                            double dZmin = 0.0, dZmax = 0.0;

                            //Stockdaten
                            if (listLastStockData.ContainsKey(stockId))
                            {
                                sToolAndWorkStruct stockParams = listLastStockData[stockId];

                                if (stockParams.BType == 0) //cube
                                {
                                    bool bHasXmaxVal = false, bHasYmaxVal = false;
                                    // Cube stocks without an X maximum treat Xbmin as width
                                    // centred on zero: Xbmin 40 gives X from -20 to 20. With a
                                    // nonzero, non-NaN Xbmax both are bounds, sorted, so -10 and
                                    // 30 give -10 to 30. Y works the same way.
                                    dXmax = stockParams.Xbmin / 2.0f;
                                    dXmin = dXmax - stockParams.Xbmin;
                                    if (stockParams.Xbmax != 0 && !Single.IsNaN(stockParams.Xbmax))
                                    {
                                        bHasXmaxVal = true;
                                        if (stockParams.Xbmax > stockParams.Xbmin)
                                        {
                                            dXmax = stockParams.Xbmax;
                                            dXmin = stockParams.Xbmin;
                                        }
                                        else
                                        {
                                            dXmax = stockParams.Xbmin;
                                            dXmin = stockParams.Xbmax;
                                        }
                                    }

                                    dYmax = stockParams.Ybmin / 2.0f;
                                    dYmin = dYmax - stockParams.Ybmin;
                                    if (stockParams.Ybmax != 0 && !Single.IsNaN(stockParams.Ybmax))
                                    {
                                        bHasYmaxVal = true;
                                        if (stockParams.Ybmax > stockParams.Ybmin)
                                        {
                                            dYmax = stockParams.Ybmax;
                                            dYmin = stockParams.Ybmin;
                                        }
                                        else
                                        {
                                            dYmax = stockParams.Ybmin;
                                            dYmin = stockParams.Ybmax;
                                        }
                                    }

                                    // With both X and Y maxima the Z values are sorted as bounds.
                                    // Otherwise Zbmax 0 makes Zbmin a height below zero: Zbmin 25
                                    // gives Z from -25 to 0.
                                    if (bHasXmaxVal && bHasYmaxVal)
                                    {
                                        if (stockParams.Zbmax > stockParams.Zbmin)
                                        {
                                            dZmax = stockParams.Zbmax;
                                            dZmin = stockParams.Zbmin;
                                        }
                                        else
                                        {
                                            dZmax = stockParams.Zbmin;
                                            dZmin = stockParams.Zbmax;
                                        }
                                    }
                                    else
                                    {
                                        if (stockParams.Zbmax > stockParams.Zbmin)
                                        {
                                            dZmax = stockParams.Zbmax;
                                            dZmin = stockParams.Zbmin;
                                        }
                                        else
                                        {
                                            if (stockParams.Zbmax == 0.0f)
                                            {
                                                dZmax = stockParams.Zbmax;
                                                dZmin = dZmax - stockParams.Zbmin;
                                            }
                                            else
                                            {
                                                dZmax = stockParams.Zbmin;
                                                dZmin = stockParams.Zbmax;
                                            }
                                        }
                                    }
                                }

                                // For tubes the first nonzero of Xbmin and Ybmin picks the tube
                                // axis, otherwise Z. Depth spans the other two axes around zero,
                                // and Height runs from 0 to -Height, flipped when the picked value
                                // is negative and then sorted.
                                if (stockParams.BType == 1) //Tube
                                {
                                    //section orientation X, Y or Z, domain is 0.990 .... -0.990 because of mirrored axis ;-(
                                    double sign = 1.0;
                                    if (stockParams.Xbmin != 0)
                                    {
                                        stockType = 2;
                                        dZmax = +stockParams.Depth / 2.0;
                                        dZmin = -stockParams.Depth / 2.0;
                                        dYmax = +stockParams.Depth / 2.0;
                                        dYmin = -stockParams.Depth / 2.0;

                                        if (stockParams.Xbmin < 0)
                                            sign = -1;
                                        dXmin = -stockParams.Height * sign;
                                        dXmax = 0.0;
                                        if (dXmin > dXmax)
                                        {
                                            double dTemp = dXmax;
                                            dXmax = dXmin;
                                            dXmin = dTemp;
                                        }
                                    }
                                    else if (stockParams.Ybmin != 0.0)
                                    {
                                        stockType = 1;
                                        if (stockParams.Ybmin < 0)
                                            sign = -1;
                                        dXmin = -stockParams.Depth / 2.0;
                                        dXmax = +stockParams.Depth / 2.0;
                                        dZmin = -stockParams.Depth / 2.0;
                                        dZmax = +stockParams.Depth / 2.0;
                                        dYmin = -stockParams.Height * sign;
                                        dYmax = 0.0;
                                        if (dYmin > dYmax)
                                        {
                                            double dTemp = dYmax;
                                            dYmax = dYmin;
                                            dYmin = dTemp;
                                        }
                                    }
                                    else
                                    {
                                        stockType = 0;
                                        if (stockParams.Zbmin < 0)
                                            sign = -1;
                                        dXmin = -stockParams.Depth / 2.0;
                                        dXmax = +stockParams.Depth / 2.0;
                                        dYmin = -stockParams.Depth / 2.0;
                                        dYmax = +stockParams.Depth / 2.0;
                                        dZmin = -stockParams.Height * sign;
                                        dZmax = 0.0;
                                        if (dZmin > dZmax)
                                        {
                                            double dTemp = dZmax;
                                            dZmax = dZmin;
                                            dZmin = dTemp;
                                        }
                                    }
                                }

                                if (stockParams.BType == 3) //geladener STL-Typ
                                {
                                    string outStlName = "";
                                    // Loaded STL stocks take their bounds and stock type from the
                                    // file; if reading fails, every bound becomes zero.
                                    if (!GraphReadFromRt.StlGetStockMinMaxFromFile(stockParams.STLFileName, ref stockType, ref dXmin, ref dXmax, ref dYmin, ref dYmax, ref dZmin, ref dZmax, ref outStlName))
                                    {
                                        //error
                                        dXmin = 0.0;
                                        dYmin = 0.0;
                                        dZmin = 0.0;
                                        dXmax = 0.0;
                                        dYmax = 0.0;
                                        dZmax = 0.0;
                                    }
                                }

                                // The computed bounds are written into the bounding box array just
                                // read from the stock body.
                                stlMinMax[0, 0] = dXmin;
                                stlMinMax[0, 1] = dXmax;
                                stlMinMax[1, 0] = dYmin;
                                stlMinMax[1, 1] = dYmax;
                                stlMinMax[2, 0] = dZmin;
                                stlMinMax[2, 1] = dZmax;

                                // Tubes and file stocks, which set stockType, close to half the X
                                // width, cubes to the full width. A Z tube with Depth 50 gives 25,
                                // a cube with Xbmin 40 gives 40, and 0.004 is then added.
                                if (stockType >= 0)
                                    jVal = ((stlMinMax[0, 1] - stlMinMax[0, 0]) / 2.0);
                                else
                                    jVal = (stlMinMax[0, 1] - stlMinMax[0, 0]);

                                jVal = jVal + 0.004;
                            }
                        }
                    }

                    //oneJaw.AxisInd == -1 davon ausgegangen, dass vorher der Axisvalue setzen musste
                    if (oneJaw.AxisInd >= 0)
                    {
                        // Jaws with a known axis index only update actChuckPosVal, grown with
                        // zeros up to that index, and reach the scene through ReadPLCChuckValue;
                        // jaws without one get JOINT_VALUE set directly.
                        while (actChuckPosVal.Count <= oneJaw.AxisInd)
                            actChuckPosVal.Add(0f);

                        if (actChuckPosVal.Count > oneJaw.AxisInd)
                            actChuckPosVal[oneJaw.AxisInd] = (float)jVal;
                    }
                    else
                    {
                        if (oneJaw.ItemType == ChuckJawItemType.AxisLinear)
                            ((AXIS_TRANSLATIONAL_NET)rigAxis).JOINT_VALUE = jVal;
                        if (oneJaw.ItemType == ChuckJawItemType.AxisRotery)
                            ((AXIS_ROTATIONAL_NET)rigAxis).JOINT_VALUE = jVal;
                    }
                }
                else
                {
                    //oneJaw.AxisInd == -1 davon ausgegangen, dass vorher der Axisvalue setzen musste
                    if (oneJaw.AxisInd >= 0)
                    {
                        // Opening writes val2, the lower limit, or the upper one when reversed, by
                        // the same two paths.
                        while (actChuckPosVal.Count <= oneJaw.AxisInd)
                            actChuckPosVal.Add(0f);

                        if (actChuckPosVal.Count > oneJaw.AxisInd)
                            actChuckPosVal[oneJaw.AxisInd] = (float)val2;
                    }
                    else
                    {
                        if (oneJaw.ItemType == ChuckJawItemType.AxisLinear)
                            ((AXIS_TRANSLATIONAL_NET)rigAxis).JOINT_VALUE = val2;
                        if (oneJaw.ItemType == ChuckJawItemType.AxisRotery)
                            ((AXIS_ROTATIONAL_NET)rigAxis).JOINT_VALUE = val2;
                    }
                }
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
            }
        }




        /// <summary>
        /// Einzelelemente ausblenden (Pal)
        /// </summary>
        public bool ReadPLCValueForShowHide(ModelHandling.StockHandling stockHandler, ref List<int> updatecollIDlist, ref SortedList<int,bool> rVisChanges)
        {
            // rVisChanges is replaced with a new empty list before anything else, so the caller
            // gets an empty list on the early return and when nothing changed.
            bool ret = false; //Kein Fehler
            rVisChanges = new SortedList<int, bool>();

            if (bNoShowHideItem)
                return !ret;

            if (listNodeShowHideItem != null && listNodeShowHideItem.Count > 0)
            {
                if (lastShowHideValue == null)
                {
                    lastShowHideValue = new bool[listNodeShowHideItem.Count];
                    actShowHideValue = new bool[listNodeShowHideItem.Count];
                }

                int value = 0, err = 0;
                IntBits bitPattern;
                int regAddr = 0;
                int visBit = 0;

                int lastRegPara = -1;
                for (int i = 0; i < listNodeShowHideItem.Count; i++)
                {
                    regAddr = listNodeShowHideItem[i].ShowAddr;
                    visBit = listNodeShowHideItem[i].ShowBit;

                    // Same read rules as for probes: bits above 31 become -2, registers from 1 to
                    // 9998 are read once per run of equal addresses, and any code other than 1 is
                    // an error.
                    if (visBit > 31)
                        visBit = -2;

                    if (regAddr > 0 && regAddr < 9999)
                    {
                        if (lastRegPara != regAddr)
                        {
                            if (visBit >= 0)
                                err = Registers.PlcGetReg(regAddr, ref value);
                            else
                            {
                                ret = true;
                                break;
                            }
                        }
                        if (err != 1)
                        {
                            ret = true;
                            break;
                        }

                        lastRegPara = regAddr;
                        // No inversion here; ShowNegation is applied in ShowHideChangeCmd, so the
                        // state held in the cache and reported to callers is the raw PLC bit.
                        if (AlnoTo.Common.State.NcReady)
                        {
                            bitPattern.IntNumber = value;
                            if (visBit >= 0)
                                actShowHideValue[i] = bitPattern[visBit];
                        }
                    }
                }


                // The apply loop also runs after a read error, using the states gathered so far.
                for (int i = 0; i < actShowHideValue.Length; i++)
                {
                    // This uses the same rule as the probe cache. The first call forces a hide for
                    // every entry that is false, and later calls react only to edges, so each
                    // change sets the entry of its root item in rVisChanges.
                    if (lastShowHideValue[i] != actShowHideValue[i] || (bFirstShowHideCall && actShowHideValue[i] == false))
                    {
                        lastShowHideValue[i] = actShowHideValue[i];
                        ShowHideChangeCmd(i, actShowHideValue[i], stockHandler, ref updatecollIDlist);

                        //Fülle Callbackliste für NCT-Store und andere übergeordnete Module, da nur das Root-Element geändert wird
                        rVisChanges[listNodeShowHideItem[i].IDstorage] = actShowHideValue[i];
                    }
                }

                bFirstShowHideCall = false;
            }

            return !ret;
        }

        /// <summary>
        /// Sichtbarkeitsanimation aktivieren/deaktivieren
        /// </summary>
        /// <param name="index"></param>
        /// <param name="bSetValue"></param>
        private void ShowHideChangeCmd(int index, bool bSetValue, ModelHandling.StockHandling stockHandler, ref List<int> updatecollIDlist)
        {
            try
            {
                if (listNodeShowHideItem != null && index >= 0 && index < listNodeShowHideItem.Count)
                {
                    if (listNodeShowHideItem[index].IDstorage > 0 && listNodeShowHideItem[index].HideSTLlist != null)
                    {
                        // ShowNegation flips the meaning: bit 1 with ShowNegation false shows the
                        // items, bit 1 with ShowNegation true hides them.
                        bool bhideitem = !bSetValue;
                        if (listNodeShowHideItem[index].ShowNegation)
                            bhideitem = !bhideitem;

                        bool bOneSucc = false;
                        bool bSucc = false;

                        int nodeID = -1;
                        TrNodeTypeNet mType;
                        RIGID_BODY_NET_2 rigTemp;

                        if (updatecollIDlist == null)
                            updatecollIDlist = new List<int>();

                        foreach (HideSTLitem rig in listNodeShowHideItem[index].HideSTLlist)
                        {
                            nodeID = rig.ID;
                            mType = vHandler.GetTrNodeType(nodeID);

                            if (mType == TrNodeTypeNet.trLinkTrafoType)
                            {
                                rigTemp = vLoader.GetRigidBody(nodeID);

                                // Link geometries follow the probe rules: restore when absent and
                                // list the node, blank every geometry with the stored shape ID on
                                // hide.
                                if (!bhideitem)
                                {
                                    bool bHasItem = false;
                                    if (rigTemp.RB_STLGeoms.Length != 0)
                                    {
                                        for (int j = rigTemp.RB_STLGeoms.Length - 1; j >= 0; j--)
                                        {
                                            if (rigTemp.RB_STLGeoms[j].STL_Shape_ID == rig.StlItem.STL_Shape_ID)
                                            {
                                                bHasItem = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (!bHasItem)
                                    {
                                        Debug.Write("Collision ReplaceSTLGeom Add (" + rig.StlItem.STL_Shape_ID + ")");
                                        bSucc = rigTemp.ReplaceSTLGeom(rig.StlItem.STL_Shape_ID, rig.StlItem);
                                        if (bSucc)
                                            bOneSucc = true;

                                        if (!updatecollIDlist.Contains(nodeID))
                                            updatecollIDlist.Add(nodeID);
                                    }
                                }

                                //delete also Item when un-show, Pal-Item
                                if (rigTemp.RB_STLGeoms.Length != 0 & bhideitem)
                                {
                                    for (int j = rigTemp.RB_STLGeoms.Length - 1; j >= 0; j--)
                                    {
                                        if (rigTemp.RB_STLGeoms[j].STL_Shape_ID == rig.StlItem.STL_Shape_ID)
                                        {
                                            Debug.Write("Collision ReplaceSTLGeom Delete (" + rig.StlItem.STL_Shape_ID + ")");
                                            bSucc = rigTemp.ReplaceSTLGeom(rig.StlItem.STL_Shape_ID, new STL_GEOM_NET_2());
                                            if (bSucc)
                                                bOneSucc = true;
                                        }
                                    }
                                }
                            }
                            else if (mType == TrNodeTypeNet.trUnknownTrNode) //Stock-Items..., nicht immer so einfach, stattdessen auf interne NC-Par setzen...
                            {
                                // Stock items are switched through StockHandling with true meaning
                                // show, and a success there also triggers the rebuild below.
                                bSucc = stockHandler.StockAddDelChange(rig.ID, !bhideitem);
                                if (bSucc)
                                    bOneSucc = true;
                            }
                        }

                        if (bOneSucc)
                        {
                            vLoader.UpdateMechanism();
                            vHandler.RebuildCollisionScene(); //Kollision im NCT-Store-Panel nachziehen und an Main melden für dyn.refresh
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
            }
        }




        /// <summary>
        /// Liste der Visualisierungselemente im NCT-Store erzeugen
        /// </summary>
        /// <returns></returns>
        public SortedList<int, bool> GetShowHideRootItemsAndStates()
        {
            // Maps each show/hide root ID to its latest raw PLC bit; SortedList.Add throws on a
            // key already present, so each root may appear only once in listNodeShowHideItem.
            SortedList<int, bool> ret = new SortedList<int, bool>();
            //contains keys:
            //int: Pal-ItemIDs
            //bool: aktueller Sichtbarkeitsstatus aus der PLC

            if (listNodeShowHideItem != null)
            {
                for (int i = 0; i < listNodeShowHideItem.Count; i++)
                {
                    if (actShowHideValue.Length > i)
                        ret.Add(listNodeShowHideItem[i].IDstorage, actShowHideValue[i]);
                }
            }

            return ret;
        }

        /// <summary>
        /// Ereignissteuerung zum aufrufen der entsprechenden Animationsfunktion
        /// </summary>
        /// <param name="chIndex"></param>
        /// <param name="Group"></param>
        /// <param name="Value"></param>
        /// <param name="e"></param>
        public void ModalInfo_EventMCode(int chIndex, int Group, int Value, EventArgs e)
        {
            //Head
            if (headChangeMvisible != null)
            {
                // This handler only records values and bumps counters; the scene changes once the
                // matching parameterless command runs.
                if (headChangeMvisible.Channel == chIndex && headChangeMvisible.Group == Group)
                {
                    HeadChangeEventChannel = chIndex;
                    HeadChangeEventMGroup = Group;
                    HeadChangeEventMCode = Value;
                    HeadChangeEventCnt++;
                }
            }

            //Messtaster
            if (listNodeMeas != null)
            {
                // One match is enough: the event is stored once, however many probes share the
                // channel and group.
                foreach (MeasItemData listItem in listNodeMeas)
                {
                    if (listItem.Mchannel == chIndex && listItem.Mgroup == Group)
                    {
                        MeasChangeEventChannel = chIndex;
                        MeasChangeEventMGroup = Group;
                        MeasChangeEventMCode = Value;
                        MeasChangeEventCnt++;
                        break;
                    }
                }
            }

            //Chuck
            if (listNodeChuck != null)
            {
                // Stored once per event as well; ChuckStateChangeCmd later handles only the first
                // chuck of that channel and group.
                foreach (ChuckItemData listItem in listNodeChuck)
                {
                    if (listItem.Mchannel == chIndex && listItem.Mgroup == Group)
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







        #region Sub-Class-definitions
        /// <summary>
        /// Describes the transhead node: the channel and 0-based group whose M codes switch heads,
        /// and in ValueDef the M code from its name, which selects the head used as fallback target
        /// for the tool holder.
        /// </summary>
        private class HeadVisibleMdata
        {
            public int ID;
            public int Channel;
            public int Group;
            public int ValueDef;

            public HeadVisibleMdata(int nodeId, int ch, int group, int val)
            {
                ID = nodeId;
                Channel = ch;
                Group = group;
                ValueDef = val;
            }
        }

        /// <summary>
        /// Mcode -1 marks the default head. IDstorage is the holder or storage node, -1 when none,
        /// and HeadLastLinkId is -1 when no last link matched, or 0 with the two shorter
        /// constructors.
        /// </summary>
        private class HeadItemData
        {
            public int Mcode;
            public int ID;
            public int IDstorage;
            public int HeadLastLinkId;

            public HeadItemData(int nodeId, int val)
            {
                ID = nodeId;
                Mcode = val;
                IDstorage = -1;
            }

            public HeadItemData(int nodeId, int val, int storage)
            {
                ID = nodeId;
                Mcode = val;
                IDstorage = storage;
            }

            public HeadItemData(int nodeId, int val, int storage, int headLastLinkId)
            {
                ID = nodeId;
                Mcode = val;
                IDstorage = storage;
                HeadLastLinkId = headLastLinkId;
            }
        }

        /// <summary>
        /// ID is the probe root node, IDprobe the parsed probe link, and IDstorage its parent link,
        /// or 0 without "Vis". ReadyAddr and ReadyBit address the PLC bit, and InvBit inverts it.
        /// </summary>
        private class MeasItemData
        {
            public Int16 Mchannel;
            public Int16 Mgroup;
            public int Mcode;
            public int ID;
            public int IDstorage;
            public int IDprobe;
            public Int16 ReadyAddr;
            public Int16 ReadyBit;
            public bool InvBit;
            public List<HideSTLitem> HideSTLlist; //Liste aller STL-Elemente, die bei SHOW/HIDE eines Meas-Objektes ebenfalls geschaltet werden sollen


            public MeasItemData(int nodeId, int ch, int group, int val)
            {
                ID = nodeId;
                Mchannel = (short)ch;
                Mgroup = (short)group;
                Mcode = val;
                IDprobe = -1;
                IDstorage = -1;
                ReadyAddr = -1;
                ReadyBit = -1;
                HideSTLlist = null;
            }

            public MeasItemData(int nodeId, int ch, int group, int val, int probeId, int storage, Int16 sAddr, Int16 sBit, List<HideSTLitem> stlList)
            {
                ID = nodeId;
                Mchannel = (short)ch;
                Mgroup = (short)group;
                Mcode = val;
                IDstorage = storage;
                IDprobe = probeId;
                ReadyAddr = sAddr;
                ReadyBit = sBit;
                HideSTLlist = stlList;
            }
        }

        /// <summary>
        /// Pairs a probe link ID with a flag that is true when the channel's M code equals the
        /// probe's configured off code.
        /// </summary>
        public class MeasCollisionItemData
        {
            public int ID;
            public bool SetCollision;

            public MeasCollisionItemData(int nodeId, bool setVal)
            {
                ID = nodeId;
                SetCollision = setVal;
            }
        }

        /// <summary>
        /// Stores an STL geometry together with the node it belongs to so it can be put back later;
        /// stock items carry no geometry.
        /// </summary>
        public class HideSTLitem
        {
            public int ID;
            public STL_GEOM_NET_2 StlItem;
            public HideSTLitemType Type;

            public HideSTLitem(int id, STL_GEOM_NET_2 stl)
            {
                ID = id;
                StlItem = stl;
                Type = HideSTLitemType.STLitem;
            }

            public HideSTLitem(int id, STL_GEOM_NET_2 stl, HideSTLitemType type)
            {
                ID = id;
                StlItem = stl;
                Type = type;
            }
        }

        /// <summary>
        /// ID is the show/hide node and IDstorage its parent, used as root key; ShowAddr and
        /// ShowBit address the PLC bit.
        /// </summary>
        private class ShowHideItemData
        {
            public int ID;
            public int IDstorage;
            public bool ShowNegation; //Anzeige umdrehen falls true -> 1 bit=1 meint Hide, normal wäre true -> 1 bit=1 meint Show
            public Int16 ShowAddr;
            public Int16 ShowBit;
            public List<HideSTLitem> HideSTLlist; //Liste aller STL-Elemente, die bei SHOW/HIDE eines Meas-Objektes ebenfalls geschaltet werden sollen


            public ShowHideItemData(int nodeId, int storage, Int16 sAddr, Int16 sBit, bool bNeg, List<HideSTLitem> stllist)
            {
                ID = nodeId;
                IDstorage = storage;
                ShowAddr = sAddr;
                ShowBit = sBit;
                ShowNegation = bNeg;
                HideSTLlist = stllist;
            }
        }

        /// <summary>
        /// McodeClose is the M code that closes the chuck, DirAddr and DirBit address the PLC
        /// direction bit (-1 when absent), and JawItemList holds the stock node and jaw joints
        /// found below the chuck node.
        /// </summary>
        private class ChuckItemData
        {
            public Int16 Mchannel;
            public Int16 Mgroup;
            public int McodeClose;
            public int ID;
            public bool DirNegation;
            public Int16 DirAddr;
            public Int16 DirBit;
            public List<ChuckJawItem> JawItemList;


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

            public ChuckItemData(int nodeId, int ch, int group, int val, bool negDir, Int16 sAddr, Int16 sBit, List<ChuckJawItem> jawList)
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

        /// <summary>
        /// Kinds of items under a chuck node; the lookup assigns only the first three.
        /// </summary>
        public enum ChuckJawItemType : short
        {
            StockNode = 0,
            AxisLinear = 1,
            AxisRotery = 2,
            Unknown = 99
        }

        /// <summary>
        /// ItemID is the scene node, AxisInd its index in the handler's axis IDs or -1, which
        /// decides whether jaw positions go through actChuckPosVal or straight to the joint.
        /// </summary>
        public class ChuckJawItem
        {
            public int ItemID;
            public int AxisInd;
            public ChuckJawItemType ItemType;


            public ChuckJawItem(int id, int axisnr , ChuckJawItemType iType)
            {
                ItemID = id;
                AxisInd = axisnr;
                ItemType = iType;
            }
        }

        /// <summary>
        /// Show/hide entries are either stock items switched through StockHandling or STL
        /// geometries swapped on a rigid body; the lookup assigns only those two kinds.
        /// </summary>
        public enum HideSTLitemType : short
        {
            StockItem = 0,
            STLitem = 1,
            Unknown = 99
        }

        #endregion



    }
}
