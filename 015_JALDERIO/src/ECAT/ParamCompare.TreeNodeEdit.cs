/*
 * Builds and edits the contents of the two comparison trees, panel A and panel B, each holding SoE
 * or CoE parameters and startup (init) commands. The treeNodeFrom* methods fill an item node with
 * a DataType child and a Value child whose leaves hold the decoded value. When a leaf under
 * "Value" is selected, editTreeNode picks an editor by section ("Parameters" or "Startup") and by
 * the panel's protocol flags, writes the result back, and rebuilds both trees. The edit paths rely
 * on each item node's Tag: a tSoEParam or tCoEEntry for parameters, an int index into the panel's
 * initCmd arrays for startup commands. The export handlers point the shared _Temp fields at one
 * panel's data before TextExport runs.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using AlnoTo;
using CalraDor;
using TelmeDor;
using GalveNia;
using static AlnoTo.Direct.EtherCAT.MailBox;

namespace JALDERIO.ECAT
{
    public partial class ParamCompare:TouchRealForm
    {
        /// <summary>
        /// Returns true at the first position where the two lists differ. Only indexes 0 to
        /// paramList_A.Count - 1 are compared, so an empty A gives false and any extra items in B
        /// are never read.
        /// </summary>
        private bool listsAreDifferent(List<ushort> paramList_A, List<ushort> paramList_B)
        {
            for(int i_P=0;i_P<paramList_A.Count;i_P++)
            {
                if(paramList_A[i_P]!=paramList_B[i_P])
                {
                    return true;
                }
            }
            return false;
        }

        #region TreeView
        /// <summary>
        /// Fills an SoE parameter node in a fixed order: child 0 is the DataType node with its
        /// Attribute leaf, and child 1 is the "Value" node. Nodes[0] and Nodes[1] reach these new
        /// children only when _tN arrives without children. editSoE later relies on this layout and
        /// on the Tag set below.
        /// </summary>
        private void treeNodeFromSoE(TreeNode _tN, tSoEParam _tPar)
        {
            _tN.Nodes.Add("DataType: " + _tPar.Attr.DataType.ToString() + ", " + _tPar.Attr.DataLen.ToString());
            // The attribute number is padded to eight hex digits, so 0x1234 is shown as "Attribute
            // : 0x00001234".
            _tN.Nodes[0].Nodes.Add("Attribute : 0x" + _tPar.Attr.GetAttrNum().ToString("X8"));
            _tN.Nodes.Add("Value");
            _tN.Text += "  Value: ";
            if (_tPar.Value != null)
            {
                // A data length above 4 is treated as a list: the node text reads "List" and each
                // string from GetData becomes its own leaf. Otherwise only the first string is
                // shown, both in the node text and as the single Value leaf.
                if ((int)_tPar.Attr.DataLen > 4)
                {
                    _tN.Text += "List";
                    foreach (string value in _tPar.GetData())
                    {
                        _tN.Nodes[1].Nodes.Add(value);
                    }
                }
                else
                {
                    _tN.Text += _tPar.GetData()[0];
                    _tN.Nodes[1].Nodes.Add(_tPar.GetData()[0]);
                }
            }
            else
            {
                // A null value marks both the item node and its single "Error!" leaf with the
                // error colours.
                _tN.BackColor = colorErrB;
                _tN.ForeColor = colorErrF;
                _tN.Text += " Error!";
                _tN.Nodes[1].Nodes.Add("Error!");
                _tN.Nodes[1].Nodes[0].BackColor = colorErrB;
                _tN.Nodes[1].Nodes[0].ForeColor = colorErrF;
            }
            // editSoE reads this Tag from the leaf's grandparent (leaf -> "Value" -> this node),
            // so it must hold the tSoEParam itself.
            _tN.Tag = _tPar;
            // The name goes after the value only when checkBox_ValueOnly is checked. A null or
            // empty name is shown as "-".
            _tN.Text += checkBox_ValueOnly.Checked?("   Name: " + ((_tPar.Name != null && _tPar.Name != "") ? _tPar.Name : "-")):"";
        }
        /// <summary>
        /// CoE counterpart of treeNodeFromSoE, with the same two-child layout (DataType, then
        /// Value) and the same Tag rule, which editCoE depends on.
        /// </summary>
        private void treeNodeFromCoE(TreeNode _tN, tCoEEntry _tEntry)
        {
            List<string> _txtList = null;
            // Type codes that are not in CoeTypes but fall in 2048..4095 (0x0800..0x0FFF) are
            // labelled "ENUM", and all others "UNKNOWN". For example, an undefined code 0x0801
            // (2049) shows "ENUM".
            _tN.Nodes.Add("DataType: " + (Enum.IsDefined(typeof(tCoEEntry.CoeTypes), _tEntry.DataType) ? ((tCoEEntry.CoeTypes)_tEntry.DataType).ToString() : ((_tEntry.DataType >= 2048 && _tEntry.DataType <= 4095) ? "ENUM" : "UNKNOWN")));
            _tN.Nodes[0].Nodes.Add("TypeIndex: 0x" + _tEntry.DataType.ToString("X4"));
            // Builds a read/write flag pair per state. For an entry readable and writable in
            // PreOp, read-only in SafeOp and Op, and mapped only to TxPDO, this gives "Access:
            // PreOp:RW SafeOp:R- Op:R- Mapping:T-". The Mapping part appears only when at least
            // one mapping flag is set.
            _tN.Nodes[0].Nodes.Add("Access: PreOp:" + (_tEntry.Access.ReadPreOp ? "R" : "-") + (_tEntry.Access.WritePreOp ? "W" : "-") + " SafeOp:" + (_tEntry.Access.ReadSafeOp ? "R" : "-") + (_tEntry.Access.WriteSafeOp ? "W" : "-") + " Op:" + (_tEntry.Access.ReadOp ? "R" : "-") + (_tEntry.Access.WriteOp ? "W" : "-") + ((_tEntry.Access.MappingRxPDO || _tEntry.Access.MappingTxPDO) ? (" Mapping:" + (_tEntry.Access.MappingTxPDO ? "T" : "-") + (_tEntry.Access.MappingRxPDO ? "R" : "-")) : "") + (_tEntry.Access.Backup ? " BACKUP" : "") + (_tEntry.Access.Setting ? " SETTING" : ""));// Access: PreOp Op Mapping BACKUP SETTING // or R W RW - etc.
            _tN.Nodes.Add("Value");
            _tN.Text += "  Value: ";
            // Only a null value is shown as an error here. If getSimpleTextFromValue returns false
            // or leaves _txtList null, no leaf is added and the text ends with "  Value: " without
            // error colours.
            if (_tEntry.GetValue(tCoEData.dataSw.Value) != null)
            {
                if (MailCoE.getSimpleTextFromValue(0, 0, _tEntry.GetValue(tCoEData.dataSw.Value), _tEntry.DataType, ref _txtList))
                {
                    if (_txtList != null)
                    {
                        // Several strings are shown as a list, zero strings as an error, and
                        // exactly one string inline.
                        if (_txtList.Count > 1)
                        {
                            _tN.Text += "List";
                            foreach (string _txt in _txtList)
                            {
                                _tN.Nodes[1].Nodes.Add(_txt);
                            }
                        }
                        else if (_txtList.Count == 0)
                        {
                            _tN.Text += "Empty list or no value!";
                            _tN.Nodes[1].Nodes.Add("Empty list or no value!");
                            _tN.BackColor = colorErrB;
                            _tN.ForeColor = colorErrF;
                        }
                        else
                        {
                            _tN.Text += _txtList[0];
                            _tN.Nodes[1].Nodes.Add(_txtList[0]);
                        }
                    }
                }
            }
            else
            {
                _tN.BackColor = colorErrB;
                _tN.ForeColor = colorErrF;
                _tN.Text += " Error!";
                _tN.Nodes[1].Nodes.Add("Error!");
                _tN.Nodes[1].Nodes[0].BackColor = colorErrB;
                _tN.Nodes[1].Nodes[0].ForeColor = colorErrF;
            }
            _tN.Tag = _tEntry;
            _tN.Text += checkBox_ValueOnly.Checked ? ("   Name: " + ((_tEntry.Description != null && _tEntry.Description != "") ? _tEntry.Description : "-")) : "";
        }
        /// <summary>
        /// Builds a startup command node: child 0 is Protocol (with Service, OpCode, Flag and
        /// ExtraFlag leaves) and child 1 is the transition. A matching SoE parameter or CoE entry
        /// in _parList then adds child 2 (DataType) and child 3 (Value). If none matches, the
        /// fallback at the end adds the same two children with the raw bytes instead.
        /// </summary>
        private void treeNodeFromInitCmd(TreeNode _tN, MBDataHeader initCmdHeader, byte[] initCmdData, List<object> _parList, MailProt _prot)
        {
            string _name = "";
            // _attrNum holds the SoE attribute or the CoE type code of the matched entry. It also
            // serves as the "found" flag for the fallback block below, which runs whenever it is
            // still 0.
            UInt32 _attrNum = 0;
            _tN.Nodes.Add("Protocol: " + StartupView.mailTypeToString((MailTypes)initCmdHeader.MailType));
            _tN.Nodes[0].Nodes.Add("Service: 0x" + initCmdHeader.Service.ToString("X2"));
            _tN.Nodes[0].Nodes.Add("OpCode: 0x" + initCmdHeader.OpCode.ToString("X2"));
            _tN.Nodes[0].Nodes.Add("Flag: 0x" + initCmdHeader.Flag.ToString("X2"));
            _tN.Nodes[0].Nodes.Add("ExtraFlag: 0x" + initCmdHeader.ExtraFlag.ToString("X2"));
            // Bits 1 to 4 of ExtraFlag select the Transitions value, and bit 0 adds "(FIXED)". For
            // example, ExtraFlag 0x05 gives transition value 0x04, marked FIXED.
            _tN.Nodes.Add("Transititon: " + ((Transitions)(byte)(initCmdHeader.ExtraFlag & 0x1E)) + ((initCmdHeader.ExtraFlag & 0x01) == 0x01 ? "  (FIXED)" : ""));
            object _paramObj;
            if (_parList != null)
            {
                if(_parList.Count!=0)
                {
                    // Each branch also checks the command's own mail type, so that the cast in the
                    // Find lambda runs only on the kind of list the panel was loaded with. _prot
                    // must carry the matching protocol flag.
                    if ((_prot & MailProt.SOE) == MailProt.SOE && initCmdHeader.MailType == (byte)MailTypes.ECT_MBXPROT_SOE)//PreOperational if added to list
                    {
                        // The SoE parameter is matched by its IDN number against the command's
                        // Index.
                        if ((_paramObj = _parList.Find((rObj) => { return ((tSoEParam)rObj).GetIDNNum() == initCmdHeader.Index; })) != null)
                        {
                            tSoEParam _param = _paramObj as tSoEParam;
                            _name = _paramObj != null ? _param.Name : "-";
                            _name = _name == null ? "-" : _name;
                            _attrNum = _param.Attr.GetAttrNum();

                            // The sub-index becomes a letter after the IDN: 0 gives "A", 1 gives
                            // "B", and so on.
                            _tN.Text = _param.IDN + " (" + (char)('A' + initCmdHeader.SubIndex) + ")";
                            _tN.Text += "  Value: ";
                            _tN.Nodes.Add("DataType: " + _param.Attr.DataType.ToString() + ", " + _param.Attr.DataLen.ToString());
                            _tN.Nodes[2].Nodes.Add("Attribute: 0x" + _attrNum.ToString("X8"));
                            _tN.Nodes.Add("Value");
                            List<string> _txtList;
                            // The command data is decoded with the parameter's attribute. A null
                            // result means it could not be decoded and is shown as an error.
                            if ((_txtList = byteTo_SoE_Str(initCmdData, _attrNum)) != null)
                            {
                                if ((int)_param.Attr.DataLen > 4)
                                {
                                    _tN.Text += "List";
                                    foreach (string _txt in _txtList)
                                    {
                                        _tN.Nodes[3].Nodes.Add(_txt);
                                    }
                                }
                                else
                                {
                                    _tN.Text += _txtList[0];
                                    _tN.Nodes[3].Nodes.Add(_txtList[0]);
                                }
                            }
                            else
                            {
                                _tN.BackColor = colorErrB;
                                _tN.ForeColor = colorErrF;
                                _tN.Text += " Error!";
                                _tN.Nodes[3].Nodes.Add("Error!");
                                _tN.Nodes[3].Nodes[0].BackColor = colorErrB;
                                _tN.Nodes[3].Nodes[0].ForeColor = colorErrF;
                            }
                        }
                    }
                    if ((_prot & MailProt.COE) == MailProt.COE && initCmdHeader.MailType == (byte)MailTypes.ECT_MBXPROT_COE)//PreOperational if added to list
                    {
                        // The CoE object is matched by Index, then the entry by SubIndex in its
                        // EntryList. _attrNum takes the entry's data type, which drives both the
                        // label and the decoding below.
                        if ((_paramObj = _parList.Find((rObj) => { return ((tCoESDO)rObj).Index == initCmdHeader.Index; })) != null)
                        {
                            tCoESDO _param = _paramObj as tCoESDO;
                            List<string> _txtList = null;
                            if (_param.EntryList != null)
                            {
                                if (_param.EntryList.ContainsKey(initCmdHeader.SubIndex))
                                {
                                    _name = _param.EntryList[initCmdHeader.SubIndex].Description;
                                    _attrNum = _param.EntryList[initCmdHeader.SubIndex].DataType;

                                    // Shows the address as hex index and sub-index. For example,
                                    // Index 0x6040 with SubIndex 0 gives "0x6040:00".
                                    _tN.Text = "0x" + initCmdHeader.Index.ToString("X4") + ":" + initCmdHeader.SubIndex.ToString("X2");
                                    _tN.Text += "  Value: ";
                                    _tN.Nodes.Add("DataType: " + (Enum.IsDefined(typeof(tCoEEntry.CoeTypes), (UInt16)_attrNum) ? ((tCoEEntry.CoeTypes)(UInt16)_attrNum).ToString() : ((_attrNum >= 2048 && _attrNum <= 4095) ? "ENUM" : "UNKNOWN")));
                                    _tN.Nodes[2].Nodes.Add("TypeIndex: 0x" + _attrNum.ToString("X4"));
                                    _tN.Nodes.Add("Value");
                                    // Unlike treeNodeFromCoE, a false return from
                                    // getSimpleTextFromValue is shown as an error here.
                                    if (MailCoE.getSimpleTextFromValue(0, 0, initCmdData, (UInt16)_attrNum, ref _txtList))
                                    {
                                        if (_txtList != null)
                                        {
                                            if (_txtList.Count > 1)
                                            {
                                                _tN.Text += "List";
                                                foreach (string _txt in _txtList)
                                                {
                                                    _tN.Nodes[3].Nodes.Add(_txt);
                                                }
                                            }
                                            else if (_txtList.Count == 0)
                                            {
                                                _tN.Text += "Empty list or no value!";
                                                _tN.Nodes[3].Nodes.Add("Empty list or no value!");
                                                _tN.BackColor = colorErrB;
                                                _tN.ForeColor = colorErrF;
                                            }
                                            else
                                            {
                                                _tN.Text += _txtList[0];
                                                _tN.Nodes[3].Nodes.Add(_txtList[0]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        _tN.BackColor = colorErrB;
                                        _tN.ForeColor = colorErrF;
                                        _tN.Text += " Error!";
                                        _tN.Nodes[3].Nodes.Add("Error!");
                                        _tN.Nodes[3].Nodes[0].BackColor = colorErrB;
                                        _tN.Nodes[3].Nodes[0].ForeColor = colorErrF;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            // Fallback when no parameter matched (or it matched with attribute or type 0). It
            // shows the data type as 0x0000 and the data as raw bytes. byteArrToString signals
            // failure by returning "err".
            if (_attrNum == 0)
            {
                _tN.Nodes.Add("DataType: 0x" + _attrNum.ToString("X4"));
                _tN.Nodes.Add("Value");
                // For SoE commands the text is the IDN built from the Index with the sub-index
                // letter. For all other mail types it is "0xIIII:SS".
                _tN.Text = initCmdHeader.MailType != (byte)MailTypes.ECT_MBXPROT_SOE ? ("0x" + initCmdHeader.Index.ToString("X4") + ":" + initCmdHeader.SubIndex.ToString("X2")) : ((new tIDN(initCmdHeader.Index)).IDN_txt + " (" + (char)('A' + initCmdHeader.SubIndex) + ")");
                _tN.Text += "  Value: ";
                string _value = "";
                if ((_value = StartupView.byteArrToString(initCmdData, true)) != "err")
                {
                    _tN.Text += _value;
                    _tN.Nodes[3].Nodes.Add(_value);
                }
                else
                {
                    _tN.BackColor = colorErrB;
                    _tN.ForeColor = colorErrF;
                    _tN.Text += " Error!";
                    _tN.Nodes[3].Nodes.Add("Error!");
                    _tN.Nodes[3].Nodes[0].BackColor = colorErrB;
                    _tN.Nodes[3].Nodes[0].ForeColor = colorErrF;
                }
            }
            // The name is appended only when the checkbox is checked and a name was found. _name
            // stays "" in the fallback case.
            _tN.Text += (checkBox_ValueOnly.Checked && _name != "") ? "   Name: " + _name : "";
        }

        /// <summary>
        /// Both tree handlers pass the same edit routine their own tree, protocol flags and panel
        /// letter. The letter decides which panel's arrays the startup editors use.
        /// </summary>
        private void treeView_A_AfterSelect(object sender, TreeViewEventArgs e)
        {
            editTreeNode(treeView_A, mailProt_A, 'A');
        }
        private void treeView_B_AfterSelect(object sender, TreeViewEventArgs e)
        {
            editTreeNode(treeView_B, mailProt_B, 'B');
        }
        /// <summary>
        /// Opens the SoE edit dialog for the parameter whose IDN is parsed from the grandparent
        /// node's text. It returns false only when an exception is caught, and true on every other
        /// path, including cancel, parameter not found, and data longer than 4.
        /// </summary>
        private bool paramTreeNodeEdit(TreeNode tN, List<tSoEParam> parList, bool refreshListView)
        {
            try
            {
                // With refreshListView set, the user must first confirm that the device SetValue
                // will be overwritten. Answering No returns true without editing.
                if (refreshListView)
                {
                    if (VELRETORMessageBox.Show(null, "The SetValue in the device will be overwritten!\n" + CommonText.TextContinue, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No)
                    {
                        return true;
                    }
                }

                UInt16 _idn = (new tIDN(tN.Parent.Parent.Text)).IDN;
                int _paramIndex = getParamIndexOnList(parList, _idn);
                if (_paramIndex > -1)
                {
                    if ((int)parList[_paramIndex].Attr.DataLen <= 4)
                    {
                        using (EcatSoEEditDialog tmpEditForm = new EcatSoEEditDialog())
                        {
                            tmpEditForm.SetData(parList[_paramIndex], tN.Text);
                            if (tmpEditForm.ShowDialog() == DialogResult.Cancel)
                            {
                                return true;
                            }
                        }
                        // The drive list is refreshed only when both panels hold valid lists and
                        // refreshListView was requested.
                        if(listsOk_A&&listsOk_B)
                        {
                            if (refreshListView)
                                refreshDrive_dList();
                        }
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The selected node must have at least three ancestors (leaf -&gt; "Value" -&gt; item
        /// -&gt; section). Only leaves directly under a node titled "Value" are editable, so leaves
        /// under DataType or Protocol fail the test. The section title then chooses the parameter
        /// or startup editor.
        /// </summary>
        private void editTreeNode(TreeView treeView,MailProt mailProt,char panelLetter)
        {
            bool _refreshAll = false;
            try
            {
                if (treeView.SelectedNode != null&&treeView.SelectedNode.Parent!=null&&treeView.SelectedNode.Parent.Parent!=null&&treeView.SelectedNode.Parent.Parent.Parent!=null)
                {
                    if (treeView.SelectedNode.Parent.Text == "Value")//Value
                    {
                        if (treeView.SelectedNode.Parent.Parent.Parent.Text == "Parameters")//Parameters
                        {
                            // SoE is tested before CoE, so a panel whose flags include both is
                            // always edited as SoE.
                            if ((mailProt & MailProt.SOE) == MailProt.SOE)
                            {
                                editSoE(treeView.SelectedNode, out _refreshAll);
                            }
                            else if ((mailProt & MailProt.COE) == MailProt.COE)
                            {
                                editCoE(treeView.SelectedNode, out _refreshAll);
                            }
                        }
                        else if (treeView.SelectedNode.Parent.Parent.Parent.Text == "Startup")//Startup
                        {
                            if ((mailProt & MailProt.SOE) == MailProt.SOE)
                            {
                                editSoEInitCmd(treeView.SelectedNode, out _refreshAll, panelLetter);
                            }
                            else if ((mailProt & MailProt.COE) == MailProt.COE)
                            {
                                editCoEInitCmd(treeView.SelectedNode, out _refreshAll, panelLetter);
                            }
                        }
                        // After a successful edit both trees are rebuilt from their stored data,
                        // each only if its lists are marked valid. Node text therefore never has
                        // to be patched by hand.
                        if(_refreshAll)
                        {
                            if (listsOk_A)
                            {
                                fillTreeView(treeView_A, paramObjList_A, fileInfo_A, fileComment_A, deviceIdentifier_A, initCmdHeads_A, initCmdDatas_A, mailProt_A, sourceType_A);
                            }
                            if (listsOk_B)
                            {
                                fillTreeView(treeView_B, paramObjList_B, fileInfo_B, fileComment_B, deviceIdentifier_B, initCmdHeads_B, initCmdDatas_B, mailProt_B, sourceType_B);
                            }
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                // Any exception in the edit chain, such as a Tag of the wrong type, is caught here
                // and shown as a message instead of leaving the AfterSelect handler.
                VELRETORMessageBox.Show(null, "Unknown data editing error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C7\n" + _ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// The item node's Tag must be the tSoEParam placed there by treeNodeFromSoE. Only data
        /// lengths up to 4 can be edited, and the dialog receives the parameter together with the
        /// selected leaf's text.
        /// </summary>
        private void editSoE(TreeNode tN,out bool refreshAll)
        {
            refreshAll = false;
            tSoEParam tmp_param = (tSoEParam)tN.Parent.Parent.Tag;
            if ((int)tmp_param.Attr.DataLen <= 4)
            {
                using (EcatSoEEditDialog tmpEditForm = new EcatSoEEditDialog())
                {
                    tmpEditForm.SetData(tmp_param, tN.Text);
                    // Only OK asks the caller to rebuild the trees. Cancel leaves refreshAll
                    // false.
                    if (tmpEditForm.ShowDialog() == DialogResult.OK)
                    {
                        refreshAll = true;
                    }
                }
            }
            else
            {
                VELRETORMessageBox.Show("You cannot edit complex datatype!");
            }
        }
        /// <summary>
        /// The item node's Tag must be the tCoEEntry placed there by treeNodeFromCoE. Only type
        /// codes below 0x0260 can be edited, and the dialog starts from the entry's current value.
        /// </summary>
        private void editCoE(TreeNode tN, out bool refreshAll)
        {
            refreshAll = false;
            byte[] _byteData = null;
            tCoEEntry tmp_entry = (tCoEEntry)tN.Parent.Parent.Tag;
            if (tmp_entry.DataType < 0x0260)
            {
                using (EcatCoEEditDialog tmpEditForm = new EcatCoEEditDialog())
                {
                    tmpEditForm.SetData(tmp_entry, null, tmp_entry.GetValue(tCoEData.dataSw.Value));
                    if (tmpEditForm.ShowDialog() == DialogResult.OK)
                    {
                        // GetModValue returns the edited bytes or null. The bytes are written back
                        // over their full length, so a 4-byte result becomes SetValue(data, 0, 4,
                        // false). Null leads to the invalid-format message without a rebuild.
                        _byteData = tmpEditForm.GetModValue();
                        if (_byteData != null)
                        {
                            tmp_entry.SetValue(_byteData,0,(UInt16)_byteData.Length,false);
                            refreshAll = true;
                        }
                        else
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_INVALIDATAFORMAT, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    }
                }
            }
            else
            {
                VELRETORMessageBox.Show("You cannot edit complex datatype!");
            }
        }
        /// <summary>
        /// Edits the data of an SoE startup command. The item node's Tag must be an int index into
        /// the panel's initCmdHeads and initCmdDatas arrays. The shared fields qHead and qData are
        /// overwritten here with that command.
        /// </summary>
        private void editSoEInitCmd(TreeNode tN, out bool refreshAll, char pLetter)
        {
            refreshAll = false;
            byte[] _byteData = null;
            byte[] _byteData2 = null;
            tSoEParam _param = new tSoEParam(0);
            int _shift = 0;

            if (pLetter == 'A')
            {
                qHead = initCmdHeads_A[(int)tN.Parent.Parent.Tag];
                qData = initCmdDatas_A[(int)tN.Parent.Parent.Tag];
            }
            else
            {
                qHead = initCmdHeads_B[(int)tN.Parent.Parent.Tag];
                qData = initCmdDatas_B[(int)tN.Parent.Parent.Tag];
            }

            if (qHead.MailType == (byte)MailTypes.ECT_MBXPROT_SOE)
            {
                if (pLetter == 'A')
                {
                    // Finds the parameter whose IDN number equals the command Index and takes its
                    // attribute bytes. Every object in the list is cast to tSoEParam, so the list
                    // must hold only SoE parameters.
                    foreach (object _obj in paramObjList_A)
                    {
                        if (((tSoEParam)_obj).GetIDNNum() == qHead.Index)
                        {
                            _byteData = ((tSoEParam)_obj).GetDataByte2(attrReq.Attribute);
                            // Keeps only the low four bits of the fourth attribute byte before the
                            // attribute is loaded into the temporary parameter.
                            _byteData[3] &= 0x0F;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (object _obj in paramObjList_B)
                    {
                        if (((tSoEParam)_obj).GetIDNNum() == qHead.Index)
                        {
                            _byteData = ((tSoEParam)_obj).GetDataByte2(attrReq.Attribute);
                            _byteData[3] &= 0x0F;
                            break;
                        }
                    }
                }
                // _param is a new temporary parameter, loaded with the found attribute and then
                // with the command's data. The dialogs therefore edit this copy, and the entry in
                // paramObjList is not changed.
                if (_byteData != null)
                {
                    if (_param.SetAttr(_byteData, 0, ref _shift))
                    {
                        if (_param.SetData(qData, 64))
                        {
                            // Data longer than 4 bytes opens the list dialog in the PreOp state.
                            // Shorter data opens the single-value dialog, seeded with the first
                            // decoded string.
                            if ((int)_param.Attr.DataLen > 4)
                            {
                                using (EcatSoEListDialog tmpEditForm = new EcatSoEListDialog())
                                {
                                    tmpEditForm.SetData(_param, tALStatus.PreOp);
                                    if (tmpEditForm.ShowDialog() == DialogResult.OK)
                                    {
                                        _byteData2 = _param.GetDataByte2(attrReq.Value);
                                    }
                                    else
                                        return;
                                }
                            }
                            else
                            {
                                using (EcatSoEEditDialog tmpEditForm = new EcatSoEEditDialog())
                                {
                                    tmpEditForm.SetData(_param, _param.GetData()[0]);
                                    if (tmpEditForm.ShowDialog() == DialogResult.OK)
                                    {
                                        _byteData2 = _param.GetDataByte2(attrReq.Value);
                                    }
                                    else
                                        return;
                                }

                            }
                            // Only the startup data slot for this command is replaced, and its
                            // header is kept. The same Tag index used for reading is used for
                            // writing.
                            if (_byteData2 != null)
                            {
                                refreshAll = true;
                                if (pLetter == 'A')
                                    initCmdDatas_A[(int)tN.Parent.Parent.Tag] = _byteData2;
                                else
                                    initCmdDatas_B[(int)tN.Parent.Parent.Tag] = _byteData2;
                            }
                            else
                                VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC044", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        }
                        else
                        {
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC044", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                    else
                    {
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC045", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    VELRETORMessageBox.Show("You cannot edit: attribute was not found!");
                }
            }
            else
            {
                VELRETORMessageBox.Show("You cannot edit: " + ((MailTypes)qHead.MailType).ToString());
            }
        }
        /// <summary>
        /// CoE counterpart of editSoEInitCmd, with the same Tag-index rule and the same overwrite
        /// of qHead and qData. The command's data type is looked up from the panel's CoE objects by
        /// Index and SubIndex.
        /// </summary>
        private void editCoEInitCmd(TreeNode tN, out bool refreshAll, char pLetter)
        {
            refreshAll = false;
            if (pLetter == 'A')
            {
                qHead = initCmdHeads_A[(int)tN.Parent.Parent.Tag];
                qData = initCmdDatas_A[(int)tN.Parent.Parent.Tag];
            }
            else
            {
                qHead = initCmdHeads_B[(int)tN.Parent.Parent.Tag];
                qData = initCmdDatas_B[(int)tN.Parent.Parent.Tag];
            }
            byte   _subindex = qHead.SubIndex;
            byte[] _byteData = null;
            UInt16 _dataType = 0;
            tCoEEntry _entry = new tCoEEntry(_subindex);

            if (qHead.MailType == (byte)MailTypes.ECT_MBXPROT_COE)
            {
                if (pLetter == 'A')
                {
                    // Every object is cast to tCoESDO. The break leaves only the inner entry loop,
                    // so the outer loop keeps scanning and a later object with the same Index and
                    // sub-index replaces the type found earlier.
                    foreach (object _obj in paramObjList_A)
                    {
                        if (((tCoESDO)_obj).Index == qHead.Index && ((tCoESDO)_obj).EntryList != null)
                        {
                            foreach (tCoEEntry _entryy in ((tCoESDO)_obj).EntryList.Values)
                            {
                                if (_entryy.SubIndex == qHead.SubIndex)
                                {
                                    _dataType = _entryy.DataType;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (object _obj in paramObjList_B)
                    {
                        if (((tCoESDO)_obj).Index == qHead.Index && ((tCoESDO)_obj).EntryList != null)
                        {
                            foreach (tCoEEntry _entryy in ((tCoESDO)_obj).EntryList.Values)
                            {
                                if (_entryy.SubIndex == qHead.SubIndex)
                                {
                                    _dataType = _entryy.DataType;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // A data type still 0 means the mail type was not CoE or no entry matched. Both cases
            // end in the "attribute was not found" message.
            if (_dataType != 0)
            {
                // Enum type codes in 2048..4095 are edited as type 7. The bit length comes from
                // the stored data, so 4 bytes give 32 bits.
                _entry.SetDataType = 2048 <= _dataType && _dataType <= 4095 ? (UInt16)7 : _dataType;
                _entry.SetBitLength = (UInt16)(8 * qData.Length);
                // The stored command bytes become the temporary entry's value. The dialog then
                // starts from them, since SetData receives no separate value.
                if (_entry.SetValue(qData, 0, (UInt16)qData.Length, false))
                {
                    using (EcatCoEEditDialog tmpEditForm = new EcatCoEEditDialog())
                    {
                        if (tmpEditForm.SetData(_entry, null, null))
                        {
                            if (tmpEditForm.ShowDialog() == DialogResult.OK)
                            {
                                _byteData = tmpEditForm.GetModValue();
                                // A non-null result replaces the panel's startup data slot and
                                // asks for a rebuild of both trees. A null result shows the
                                // invalid-format message.
                                if ((_byteData = tmpEditForm.GetModValue()) != null)
                                {
                                    refreshAll = true;
                                    if (pLetter == 'A')
                                        initCmdDatas_A[(int)tN.Parent.Parent.Tag] = _byteData;
                                    else
                                        initCmdDatas_B[(int)tN.Parent.Parent.Tag] = _byteData;

                                }
                                else
                                    VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B4", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                            }
                        }
                        else
                        {
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC047", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                }
                else
                {
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC048", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return;
                }
            }
            else
            {
                VELRETORMessageBox.Show("You cannot edit: attribute was not found!");
            }
        }
        #endregion

        #region text export

        /// <summary>
        /// Refuses while a run is in progress or while panel A has no valid lists. Otherwise it
        /// points every _Temp field at panel A's data and only then calls TextExport.
        /// </summary>
        private void nctButton_Export_A_Click(object sender, EventArgs e)
        {
            if(isRunning)
            {
                VELRETORMessageBox.Show(null, "Progress is running!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                return;
            }
            if(!listsOk_A)
            {
                VELRETORMessageBox.Show(null, "No data to export!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                return;
            }

            paramObjList_Temp = paramObjList_A;
            initCmdDatas_Temp = initCmdDatas_A;
            initCmdHeads_Temp = initCmdHeads_A;
            fileComment_Temp = fileComment_A;
            fileInfo_Temp = fileInfo_A;
            deviceIdentifier_Temp = deviceIdentifier_A;
            sourceType_Temp = sourceType_A;
            mailProt_Temp = mailProt_A;
            TextExport();
        }

        /// <summary>
        /// Same as the panel A handler, but the checks and the _Temp fields use panel B's data.
        /// </summary>
        private void nctButton_Export_B_Click(object sender, EventArgs e)
        {
            if (isRunning)
            {
                VELRETORMessageBox.Show(null, "Progress is running!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                return;
            }
            if (!listsOk_B)
            {
                VELRETORMessageBox.Show(null, "No data to export!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                return;
            }
            paramObjList_Temp = paramObjList_B;
            initCmdDatas_Temp = initCmdDatas_B;
            initCmdHeads_Temp = initCmdHeads_B;
            fileComment_Temp = fileComment_B;
            fileInfo_Temp = fileInfo_B;
            deviceIdentifier_Temp = deviceIdentifier_B;
            sourceType_Temp = sourceType_B;
            mailProt_Temp = mailProt_B;
            TextExport();
        }
        #endregion
    }
}
