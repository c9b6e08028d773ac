/*
 * Reconnects scene links so that the head item selected by one modal M group hangs in the working
 * position, the other heads go back to their storage nodes, and the tool holder ends up under the
 * right head or link node. Node IDs are collected by name prefix between StartLookup and
 * SaveHeadNodes. SaveHeadNodes parses the TransHead_ node into channel, group and default value,
 * and pairs each Head_ item with its holder and an optional HeadLastLink_ node. It then applies
 * the current modal value once. Afterwards ModalInfo_EventMCode only records matching events and
 * increments a counter, and the public HeadChangeCmd() reapplies the state through the scene
 * loader's ReconnectLinkTo.
 */
using System;
using System.Collections.Generic;
using GLVisualizerNET;
using GarviNia.ModelOperations;
using static TelmeDor.Config;
using AlnoTo;

namespace GarviNia.ModelHandling.ModelItems
{
    /// <summary>
    /// Steuert den Tool Holder Tausch
    /// </summary>
    class HeadChange
    {
        //Events von Änderungen der MCodes
        int HeadChangeEventMGroup { get; set; } = -1;
        /// <summary>
        /// Channel, M group and M code of the last matching event stored by ModalInfo_EventMCode.
        /// All three stay -1 until such an event arrives, and HeadChangeCmd() passes them on
        /// unchanged.
        /// </summary>
        int HeadChangeEventMCode { get; set; } = -1;
        int HeadChangeEventChannel { get; set; } = -1;
        /// <summary>
        /// Incremented once for each matching event. As a byte it wraps from 255 to 0 in an
        /// unchecked context, so only a change of its value, not its size, shows that a new event
        /// arrived.
        /// </summary>
        public byte HeadChangeEventCnt { get; private set; } = 0;

        /// <summary>
        /// Parsed TransHead_ definition: zero-based channel and group, plus the M code of the head
        /// used as the tool holder's fallback parent. It is null when no usable TransHead_ node was
        /// found, which makes HeadChangeCmd and ModalInfo_EventMCode do nothing.
        /// </summary>
        private HeadVisibleMdata _headChangeMvisible = null;          //im Baumknoten definierte MCode-Gruppe, Channel und Wert im ToolHolder
        /// <summary>
        /// One entry per paired Head_ item, built by SaveHeadNodes. It stays null without Head_
        /// items, and HeadChangeCmd then changes nothing.
        /// </summary>
        private List<HeadItemData> _listNodeHead = null;       //alle Verweise auf die Wzhv-Items im Modell

        // Structs zum Speichern der Daten aus dem Baum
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
        /// Pairs one Head_ item with its storage (holder) node and the HeadLastLink_ node used as
        /// tool holder parent. Mcode holds the number after m in the item name, or -1 for default
        /// or unnumbered items. The two shorter constructors leave HeadLastLinkId at 0, and the
        /// first one sets IDstorage to -1.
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
        private SceneHandler vHandler;
        private SceneLoaderNET vLoader;

        /// <summary>
        /// Tool holder node IDs in registration order; HeadChangeCmd uses only the first one.
        /// </summary>
        private int[] _toolHoldersID = null;     //ist normal immer nur ein Werkzeughalter

        public HeadChange() { }

        /// <summary>
        /// Must run before RegisterNode, SaveHeadNodes and HeadChangeCmd. All of them use the scene
        /// handler, and the latter two also use the loader.
        /// </summary>
        public void Init(ModellingData iModelData)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
        }

        /// <summary>
        /// Lookup lists filled by RegisterNode. StartLookup creates them and SaveHeadNodes sets
        /// them back to null, so RegisterNode only works in between. luHeadLastLinkNames and
        /// luHeadLastLinkIds stay index-aligned.
        /// </summary>
        private List<int> luToolsID = null, luHeadsId = null, luHeaditemsId = null,
                            luHeadLastLinkIds = null;
        private List<string> luHeadLastLinkNames = null;

        public void StartLookup()
        {
            luToolsID = new List<int>();
            luHeadsId = new List<int>();
            luHeaditemsId = new List<int>();
            luHeadLastLinkIds = new List<int>();
            luHeadLastLinkNames = new List<string>();
        }
        /// <summary>
        /// Claims a node by case-insensitive name prefix and returns false for nodes it does not
        /// handle. Prefixes are tested in order, so a ToolHolder_ match is never checked further.
        /// Head_ nodes count only when their type is TR_GLOBJECT.
        /// </summary>
        public bool RegisterNode(int iNodeID, string iNodeName, TrNodeTypeNet iNodeType)
        {
            if (iNodeName.ToLower().StartsWith("ToolHolder_".ToLower()))
                luToolsID.Add(iNodeID);
            else if (iNodeName.ToLower().StartsWith("TransHead_".ToLower()))
                luHeadsId.Add(iNodeID);
            else if (iNodeType == TrNodeTypeNet.TR_GLOBJECT && iNodeName.ToLower().StartsWith("Head_".ToLower()))
                luHeaditemsId.Add(iNodeID);
            else if (iNodeName.ToLower().StartsWith("HeadLastLink_".ToLower()))
            {
                luHeadLastLinkIds.Add(iNodeID);
                // Stores the lower-cased rest of the scene name after the prefix. For example,
                // HeadLastLink_M13 gives m13, which SaveHeadNodes later searches for m<group> or
                // spindle.
                luHeadLastLinkNames.Add(vHandler.GetNodeName(iNodeID).ToLower().Substring("HeadLastLink_".Length));
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Turns the lookup lists into the stored head configuration. Exceptions are only written
        /// to Debug, and the finally block clears the lookup lists in every case.
        /// </summary>
        public void SaveHeadNodes()
        {
            try
            {
                try
                {
                    string nodeName = "";
                    //Werkzeughalter
                    _toolHoldersID = new int[luToolsID.Count];
                    for (int i = 0; i < luToolsID.Count; i++)
                        _toolHoldersID[i] = luToolsID[i];

                    //Steuerung der Rotatione und Kanal des Werkzeughalters
                    if (luHeadsId.Count > 0)
                    {
                        // Only the first TransHead_ node is used, and its name is read as
                        // TransHead_CH<c>_M<g>_<v>. For example, TransHead_CH1_M6_3 gives channel
                        // 0, group 5 and default value 3, because channel and group are stored
                        // zero-based.
                        nodeName = vHandler.GetNodeName(luHeadsId[0]);
                        char[] sep = "_".ToCharArray();
                        string[] substr;
                        substr = nodeName.Split(sep);
                        if (substr.Length > 2)
                        {
                            int ch = Convert.ToInt32(substr[1].Replace("CH", "")) - 1;
                            int group = Convert.ToInt32(substr[2].Replace('M'.ToString(), "")) - 1;
                            int value = Convert.ToInt32(substr[3]);
                            _headChangeMvisible = new HeadVisibleMdata(luHeadsId[0], ch, group, value);

                            //Ablegeorte
                            try
                            {
                                if (luHeaditemsId.Count > 0)
                                {
                                    _listNodeHead = new List<HeadChange.HeadItemData>();

                                    int linkNodeId = -1;
                                    string nodeNameHolder = "";
                                    //zuerst Holder suchen
                                    for (int i = 0; i < luHeaditemsId.Count; i++)
                                    {
                                        // Item names are lower-cased here. A second part of
                                        // default gives group -1, m<n> gives n (not reduced by
                                        // one, since it is compared with the M code value itself),
                                        // and anything else gives -1. For example, Head_M13 gives
                                        // 13. This overwrites the TransHead group, which is
                                        // already stored.
                                        nodeName = vHandler.GetNodeName(luHeaditemsId[i]).ToLower();
                                        substr = nodeName.Split(sep);
                                        if (substr[1].ToLower() == "Default".ToLower())
                                            group = -1;
                                        else
                                        {
                                            if (substr[1].Length > 0 && substr[1][0] == Char.ToLower('M'))
                                                group = Convert.ToInt32(substr[1].Replace('M'.ToString().ToLower(), ""));
                                            else
                                                group = -1;
                                        }

                                        // A third part holder marks the holder of a head. For
                                        // example, head_m13_holder pairs with the other item whose
                                        // whole name is a shorter prefix of it, head_m13.
                                        if (substr.Length > 2 && substr[2] == "Holder".ToLower())
                                        {
                                            linkNodeId = luHeaditemsId[i];
                                            nodeNameHolder = nodeName;

                                            //zugehörigen Magazinplatz finden
                                            for (int k = 0; k < luHeaditemsId.Count; k++)
                                            {
                                                if (i != k)
                                                {
                                                    nodeName = vHandler.GetNodeName(luHeaditemsId[k]).ToLower();
                                                    if (nodeNameHolder.Length > nodeName.Length && nodeNameHolder.Substring(0, nodeName.Length) == nodeName)
                                                    {
                                                        int idLastLink = -1;

                                                        if (luHeadLastLinkNames != null)
                                                        {
                                                            for (int j = 0; j < luHeadLastLinkNames.Count; j++)
                                                            {
                                                                // Takes the first HeadLastLink_ name containing
                                                                // m<group>, such as m13; if none matches, -1 is
                                                                // stored.
                                                                if (luHeadLastLinkNames[j].Contains( Char.ToLower('M' ) + group.ToString()))
                                                                {
                                                                    idLastLink = luHeadLastLinkIds[j];
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        // The non-holder item becomes ID and the holder
                                                        // becomes storage, the same pairing the else branch
                                                        // builds when it meets the bare item first.
                                                        _listNodeHead.Add(new HeadChange.HeadItemData(luHeaditemsId[k], group, linkNodeId, idLastLink));

                                                        // Removes the higher index first so the lower index
                                                        // still points at the intended element. i is
                                                        // decremented because position i has been removed.
                                                        if (k > i)
                                                        {
                                                            luHeaditemsId.RemoveAt(k);
                                                            luHeaditemsId.RemoveAt(i);
                                                        }
                                                        else
                                                        {
                                                            luHeaditemsId.RemoveAt(i);
                                                            luHeaditemsId.RemoveAt(k);
                                                        }
                                                        i--;
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        else
                                        {
                                            linkNodeId = -1;
                                            int idLastLink = -1;
                                            // Handles an item without the holder suffix. A default
                                            // or unnumbered item may use a spindle HeadLastLink_
                                            // and become its own storage; otherwise its holder is
                                            // found by the prefix match below.
                                            int itemId = luHeaditemsId[i];

                                            //zuerst nach der Spindel fragen
                                            if (group < 0)
                                            {
                                                if (luHeadLastLinkNames != null)
                                                {
                                                    for (int j = 0; j < luHeadLastLinkNames.Count; j++)
                                                    {
                                                        // For group -1 the first HeadLastLink_ containing
                                                        // spindle is used and the item is linked to itself.
                                                        // Because ID then equals IDstorage, HeadChangeCmd
                                                        // never sends it back to storage.
                                                        if (luHeadLastLinkNames[j].Contains("Spindle".ToLower()))
                                                        {
                                                            linkNodeId = luHeaditemsId[i];
                                                            idLastLink = luHeadLastLinkIds[j];

                                                            break;
                                                        }
                                                    }
                                                }
                                            }

                                            {
                                                //wenn die Untereinheit nicht Spindel ist oder nicht eingelernt wurde
                                                //muss der zugehörige HolderLink gesucht werden

                                                if (linkNodeId < 0)
                                                {
                                                    for (int k = 0; k < luHeaditemsId.Count; k++)
                                                    {
                                                        if (i != k)
                                                        {
                                                            nodeNameHolder = vHandler.GetNodeName(luHeaditemsId[k]).ToLower();

                                                            if (nodeNameHolder.Length > nodeName.Length && nodeNameHolder.Substring(0, nodeName.Length) == nodeName)
                                                            {
                                                                linkNodeId = luHeaditemsId[k];
                                                                if (k > i)
                                                                {
                                                                    luHeaditemsId.RemoveAt(k);
                                                                    luHeaditemsId.RemoveAt(i);
                                                                }
                                                                else
                                                                {
                                                                    luHeaditemsId.RemoveAt(i);
                                                                    luHeaditemsId.RemoveAt(k);
                                                                }
                                                                i--;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }

                                                // linkNodeId > 0 shows whether a holder or the item
                                                // itself was found. Without one, the entry keeps
                                                // IDstorage -1 and is never moved back to a storage
                                                // node.
                                                if (idLastLink < 0)
                                                {
                                                    if (linkNodeId > 0)
                                                        _listNodeHead.Add(new HeadChange.HeadItemData(itemId, group, linkNodeId));
                                                    else
                                                        _listNodeHead.Add(new HeadChange.HeadItemData(itemId, group));
                                                }
                                                else
                                                    _listNodeHead.Add(new HeadChange.HeadItemData(itemId, group, linkNodeId, idLastLink));
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                string dummy = ex.Message;
                                Debug.Write("GarviNia LookupHeadNodes: " + dummy);
                            }
                        }
                        else
                            _headChangeMvisible = null;
                    }

                    // Applies the current modal M value right away, so the scene matches the
                    // control state without waiting for an event.
                    if (_headChangeMvisible != null)
                        HeadChangeCmd(_headChangeMvisible.Channel, _headChangeMvisible.Group, Channel.ModalInfo.Mgroup[_headChangeMvisible.Channel, _headChangeMvisible.Group]);
                }
                catch (Exception ex)
                {
                    string dummy = ex.Message;
                    Debug.Write("GarviNia LookupHeadNodesMain: " + dummy);
                }
            }
            finally
            {
                // Because the lists are cleared here, a new StartLookup is needed before
                // RegisterNode can be used again.
                luToolsID = null;
                luHeadsId = null;
                luHeaditemsId = null;
                luHeadLastLinkIds = null;
                luHeadLastLinkNames = null;
            }
        }

        /// <summary>
        /// Reapplies the state for the last event stored by ModalInfo_EventMCode.
        /// </summary>
        public bool HeadChangeCmd() { return HeadChangeCmd(HeadChangeEventChannel, HeadChangeEventMGroup, HeadChangeEventMCode); }

        /// <summary>
        /// Returns true when at least one link was reconnected, and does nothing unless channel and
        /// group equal the TransHead_ definition. Each non-selected item's child link goes back to
        /// its storage, and the selected item takes over the child link of its storage. Finally the
        /// tool holder is hung under a HeadLastLink_ node, the selected item or the default item.
        /// </summary>
        private bool HeadChangeCmd(int chIndex, int iMGroup, int iMCode)
        {
            bool hasChanged = false;

            if (_headChangeMvisible != null)
            {
                if (_headChangeMvisible.Channel == chIndex && _headChangeMvisible.Group == iMGroup)
                {
                    int trIDnewParent = -1;
                    bool bIntoToolHolder = false;
                    // The active M code is read from the modal table at call time.
                    int actMCode = Channel.ModalInfo.Mgroup[chIndex, iMGroup];

                    if (_listNodeHead != null)
                    {
                        int parentNodeOfToolHolder = -1;
                        if (_toolHoldersID.Length > 0)
                            parentNodeOfToolHolder = _toolHoldersID[0];

                        int spindelToolHolder = -1;
                        int temp = -1;

                        int headLink = -1;

                        int ggfHeadDefaultValue = -1;

                        // headLink is the HeadLastLink_ of the first default or spindle item that
                        // has one. When it exists, a selected item does not itself become the tool
                        // holder parent.
                        foreach (var it in _listNodeHead)
                        {
                            if (it.Mcode < 0 && it.HeadLastLinkId > 0)
                            {
                                headLink = it.HeadLastLinkId;
                                break;
                            }
                        }


                        foreach (var it in _listNodeHead)
                        {
                            bIntoToolHolder = false;

                            // The last item whose Mcode equals the default value becomes the
                            // fallback parent used at the end.
                            if (it.Mcode == _headChangeMvisible.ValueDef)
                                ggfHeadDefaultValue = it.ID;

                            if (it.Mcode == actMCode)
                            {
                                trIDnewParent = it.ID;
                                bIntoToolHolder = true;
                            }

                            if (it.Mcode < 0 && it.HeadLastLinkId > 0 && spindelToolHolder < 0)
                                spindelToolHolder = it.HeadLastLinkId;

                            int parentLinkNode = vHandler.GetParentLinkNode(it.ID);
                            int childLinkNode = vHandler.GetChildLinkNode(it.ID);
                            string nameHead = vHandler.GetNodeName(it.ID);

                            int parentLinkNodeStorage = vHandler.GetParentLinkNode(it.IDstorage);
                            int childLinkNodeStorage = vHandler.GetChildLinkNode(it.IDstorage);
                            string nameStore = vHandler.GetNodeName(it.IDstorage);

                           


                            if (bIntoToolHolder)
                            {
                                if (headLink < 0)
                                    spindelToolHolder = it.ID;

                                // If the storage has a child link, that link is reconnected to the
                                // selected item; for example, selecting M13 moves the link hanging
                                // on head_m13_holder onto head_m13. A HeadLastLinkId that is not
                                // negative then overrides the tool holder parent.
                                if (childLinkNodeStorage > 0)
                                {
                                    temp = vLoader.ReconnectLinkTo(childLinkNodeStorage, it.ID);
                                    hasChanged = true;
                                    if (it.HeadLastLinkId > -1)
                                        spindelToolHolder = it.HeadLastLinkId;
                                }
                            }
                            else
                            {
                                // A non-selected item's child link goes back to its storage,
                                // except when that child is the tool holder or the item is its own
                                // storage.
                                if (childLinkNode > -1 && it.IDstorage > -1)
                                {
                                    if (childLinkNode != parentNodeOfToolHolder)
                                    {
                                        if (it.ID != it.IDstorage)
                                        {
                                            temp = vLoader.ReconnectLinkTo(childLinkNode, it.IDstorage);
                                            hasChanged = true;
                                        }
                                    }
                                }
                            }
                        }

                        // The tool holder is reconnected only when its parent link differs, so
                        // repeating a call with the same state returns false.
                        if (spindelToolHolder > 0 && parentNodeOfToolHolder > 0)
                        {
                            int parentLinkNode = vHandler.GetParentLinkNode(parentNodeOfToolHolder);

                            if (parentLinkNode != spindelToolHolder)
                            {
                                temp = vLoader.ReconnectLinkTo(parentNodeOfToolHolder, spindelToolHolder);
                                hasChanged = true;
                            }
                        }

                        // When no spindle link or selected item set a parent, the tool holder
                        // falls back to the default-value item, but only if it already has a
                        // parent link.
                        if (spindelToolHolder < 0 && parentNodeOfToolHolder  > 0)
                        {
                            int parentLinkNode = vHandler.GetParentLinkNode(parentNodeOfToolHolder);

                            if (parentLinkNode > 0 && ggfHeadDefaultValue > 0)
                            {
                                if (parentLinkNode != ggfHeadDefaultValue)
                                {
                                    temp = vLoader.ReconnectLinkTo(parentNodeOfToolHolder, ggfHeadDefaultValue);
                                    hasChanged = true;
                                }
                            }
                        }
                    }
                }
            }
            return hasChanged;
        }

        /// <summary>
        /// Handles modal M code changes. Only events for the configured channel and group are
        /// stored, and the scene is not changed here; HeadChangeCmd() applies them later.
        /// </summary>
        public void ModalInfo_EventMCode(int chIndex, int Group, int Value, EventArgs e)
        {
            if (_headChangeMvisible != null)
            {
                if (_headChangeMvisible.Channel == chIndex && _headChangeMvisible.Group == Group)
                {
                    HeadChangeEventChannel = chIndex;
                    HeadChangeEventMGroup = Group;
                    HeadChangeEventMCode = Value;
                    HeadChangeEventCnt++;
                }
            }
        }
    }
}
