/*
 * Compares two loaded parameter sources, A and B, and shows the result as two side-by-side tree
 * views whose rows line up. The Compare click handler first checks the form's shared state: load
 * flags, the running flag, the source types, the mailbox protocol flags and the parameter-set
 * combo boxes. It then takes the startup commands and parameters, either filtered to one parameter
 * set or whole. Startup commands are sorted and merged pairwise, then checked for relative order.
 * Parameters are merged by IDN for SoE or by index and subindex for CoE. Rows are coloured
 * `colorDiff` when both sides differ and `colorNewA`/`colorNewB` when only one side has an entry.
 * `GetParamSetIDNs` gives the optional list of IDNs used by the parameter-set filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Dynamic;

using AlnoTo;
using TelmeDor;
using static AlnoTo.Direct.EtherCAT.MailBox;
using CalraDor;

namespace JALDERIO.ECAT
{
    public partial class ParamCompare : CalraDor.TouchRealForm
    {
        #region Form-Methods
        /// <summary>
        /// Runs the whole comparison in one pass and replaces the contents of `treeView_A` and
        /// `treeView_B`. Any exception not caught by an inner try ends in the general error box at
        /// the bottom. Examples are a duplicate key in a `SortedList.Add` or an object of the wrong
        /// type in a parameter list. When that happens, neither tree view is changed.
        /// </summary>
        private void velretorButton_Compare_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns without a message when either side has not been loaded into usable
                // lists.
                if (!listsOk_A || !listsOk_B)
                {
                    return;
                }
                // `isRunning` is only read here. A running progress blocks the compare with a
                // warning.
                if (isRunning)
                {
                    //Progress is running!
                    VELRETORMessageBox.Show(null, "Progress is running!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                    return;
                }
                // `compareTable` is indexed by the two source types. A zero entry means this pair
                // of sources cannot be compared.
                if (compareTable[(int)sourceType_A, (int)sourceType_B] == 0)
                {
                    VELRETORMessageBox.Show(null, "Incomparable filetypes!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return;
                }
                //Different protocols
                if ((mailProt_A & MailProt.SOE) != MailProt.SOE || (mailProt_B & MailProt.SOE) != MailProt.SOE)
                {
                    // Reached when at least one side lacks the SOE flag. The compare goes on only
                    // if both sides carry the COE flag. For example, A with only SOE and B with
                    // only COE fail both tests and get the "Protocols are different" error.
                    if ((mailProt_A & MailProt.COE) != MailProt.COE || (mailProt_B & MailProt.COE) != MailProt.COE)
                    {
                        VELRETORMessageBox.Show(null, "Protocols are different!\nDeviceA: " + mailProt_A.ToString() + "\nDeviceB: " + mailProt_B.ToString(), CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        return;
                    }
                }
                
                // `SortedList` keeps keys ascending, so walking `Keys` by position later yields
                // IDNs or CoE indices in increasing order. The parameter merge depends on this.
                SortedList<ushort, tSoEParam> dictA = new SortedList<ushort, tSoEParam>();
                SortedList<ushort, tSoEParam> dictB = new SortedList<ushort, tSoEParam>();
                SortedList<ushort, tCoESDO> dictCoEA = new SortedList<ushort, tCoESDO>();
                SortedList<ushort, tCoESDO> dictCoEB = new SortedList<ushort, tCoESDO>();
                // These arrays hold positions into the startup command lists, sorted by header, so
                // the lists themselves keep their file order. The order check further down relies
                // on that file order.
                int[] sortedIdHeaderIndexA;
                int[] sortedIdHeaderIndexB;
                bool parSetValid = false;
                List<ushort> parSetIDNs = null;

                //Init command list
                List<MBDataHeader> sortInitCmdHeads_A = new List<MBDataHeader>(0);
                List<MBDataHeader> sortInitCmdHeads_B = new List<MBDataHeader>(0);
                List<byte[]> sortInitCmdDatas_A = new List<byte[]>(0);
                List<byte[]> sortInitCmdDatas_B = new List<byte[]>(0);

                // Each entry is cast to `tSoEParam` or `tCoESDO` depending on the protocol. Null
                // entries are skipped wherever these lists are read.
                List<object> oParamList_A = new List<object>(0);
                List<object> oParamList_B = new List<object>(0);

                #region Select parameter set
                // Filtering by parameter set needs a set chosen on both sides (combo index 0 means
                // no set) and the SOE flag on A. Only A's protocol is tested here.
                if (comboBox_ParSetA.SelectedIndex != 0 && comboBox_ParSetB.SelectedIndex != 0 && (mailProt_A & MailProt.SOE) == MailProt.SOE)
                {
                    // `GetParamSetIDNs` may return null. Null lets every IDN pass the first test
                    // below, so only the `ParSet` test filters.
                    parSetValid = true;
                    //get list of param-set relevant idns from parameter list
                    parSetIDNs = GetParamSetIDNs(paramObjList_A, paramObjList_B);
                    //Copy relevant startup commands from sublists
                    for (int f = 0; f < initCmdHeads_A.Count; f++)
                    {
                        // Masking with 0x8FFF clears bits 12 to 14 before the lookup. For example,
                        // both 0x1020 and 0x2020 become 0x0020, so one entry in `parSetIDNs`
                        // matches both.
                        if (parSetIDNs == null || parSetIDNs.Contains((ushort)(initCmdHeads_A[f].Index & 0x8FFF)))
                        {
                            // Combo index n selects parameter set n-1, so index 1 keeps entries
                            // whose `tIDN.ParSet` is 0.
                            if (new tIDN(initCmdHeads_A[f].Index).ParSet == (comboBox_ParSetA.SelectedIndex - 1))
                            {
                                sortInitCmdHeads_A.Add(initCmdHeads_A[f]);
                                sortInitCmdDatas_A.Add(initCmdDatas_A[f]);
                            }
                        }
                    }
                    // Same filter as for A, using B's headers and B's combo box. Heads and data
                    // are added together so the two lists stay index-aligned.
                    for (int f = 0; f < initCmdHeads_B.Count; f++)
                    {
                        if (parSetIDNs == null || parSetIDNs.Contains((ushort)(initCmdHeads_B[f].Index & 0x8FFF)))
                        {
                            if (new tIDN(initCmdHeads_B[f].Index).ParSet == (comboBox_ParSetB.SelectedIndex - 1))
                            {
                                sortInitCmdHeads_B.Add(initCmdHeads_B[f]);
                                sortInitCmdDatas_B.Add(initCmdDatas_B[f]);
                            }
                        }
                    }
                    
                    //Copy relevant parameters from sublists
                    for (int f = 0; f < paramObjList_A.Count; f++)
                    {
                        // Parameter lists may contain nulls, and these are skipped. Any non-null
                        // entry must be a `tSoEParam`, or the cast throws into the general error
                        // handler.
                        if (paramObjList_A[f] != null)
                        {
                            ushort idn = ((tSoEParam)paramObjList_A[f]).GetIDNNum();
                            // Uses the same masked lookup and `ParSet` test as the startup
                            // commands, so parameters and startup entries are filtered alike.
                            if (parSetIDNs == null || parSetIDNs.Contains((ushort)(idn & 0x8FFF)))
                            {
                                if (new tIDN(idn).ParSet == (comboBox_ParSetA.SelectedIndex - 1))
                                {
                                    oParamList_A.Add(paramObjList_A[f]);
                                }
                            }
                        }
                    }
                    // B's parameters are filtered the same way against B's chosen set.
                    for (int f = 0; f < paramObjList_B.Count; f++)
                    {
                        if (paramObjList_B[f] != null)
                        {
                            ushort idn = ((tSoEParam)paramObjList_B[f]).GetIDNNum();
                            if (parSetIDNs == null || parSetIDNs.Contains((ushort)(idn & 0x8FFF)))
                            {
                                if (new tIDN(idn).ParSet == (comboBox_ParSetB.SelectedIndex - 1))
                                {
                                    oParamList_B.Add(paramObjList_B[f]);
                                }
                            }
                        }
                    }
                }
                else //copy complete parameter-sets
                {
                    // These assignments share the form's lists rather than copying them. The code
                    // below only reads them.
                    sortInitCmdHeads_A = initCmdHeads_A;
                    sortInitCmdDatas_A = initCmdDatas_A;
                    sortInitCmdHeads_B = initCmdHeads_B;
                    sortInitCmdDatas_B = initCmdDatas_B;
                    oParamList_A = paramObjList_A;
                    oParamList_B = paramObjList_B;
                    // True when exactly one side has a parameter set chosen. That mix is reported
                    // through `SetParamSetError`, and both sides are still compared in full.
                    if ((comboBox_ParSetA.SelectedIndex == 0) ^ (comboBox_ParSetB.SelectedIndex == 0))
                    {
                        SetParamSetError();
                    }
                }
                #endregion

                #region Sort init commands
                // Starts as the identity permutation 0..n-1, which `Array.Sort` then reorders by
                // header.
                sortedIdHeaderIndexA = new int[sortInitCmdHeads_A.Count];
                for (int f = 0; f < sortInitCmdHeads_A.Count; f++)
                {
                    sortedIdHeaderIndexA[f] = f;
                }
                // SOE sorts by `SubIndex` first and `Index` second. Every other protocol sorts by
                // `Index` then `SubIndex`. The merge loop below compares in the same order.
                Array.Sort<int>(sortedIdHeaderIndexA, delegate(int X, int Y)
                {
                    // This is an exact equality test, so a protocol value with more flags than
                    // `SOE` set takes the index-first branch.
                    if (mailProt_A == MailProt.SOE)
                    {
                        if (sortInitCmdHeads_A[X].SubIndex.CompareTo(sortInitCmdHeads_A[Y].SubIndex) == 0)
                        {
                            return sortInitCmdHeads_A[X].Index.CompareTo(sortInitCmdHeads_A[Y].Index);
                        }
                        else
                        {
                            return sortInitCmdHeads_A[X].SubIndex.CompareTo(sortInitCmdHeads_A[Y].SubIndex);
                        }
                    }
                    else
                    {
                        if (sortInitCmdHeads_A[X].Index.CompareTo(sortInitCmdHeads_A[Y].Index) == 0)
                        {
                            return sortInitCmdHeads_A[X].SubIndex.CompareTo(sortInitCmdHeads_A[Y].SubIndex);
                        }
                        else
                        {
                            return sortInitCmdHeads_A[X].Index.CompareTo(sortInitCmdHeads_A[Y].Index);
                        }
                    }
                }
                );
                // Builds and sorts B's permutation the same way, with B's own protocol deciding
                // the key order.
                sortedIdHeaderIndexB = new int[sortInitCmdHeads_B.Count];
                for (int f = 0; f < sortInitCmdHeads_B.Count; f++)
                {
                    sortedIdHeaderIndexB[f] = f;
                }
                // Only `mailProt_B` is consulted here, so A and B can be sorted by different key
                // orders if their protocol values differ.
                Array.Sort<int>(sortedIdHeaderIndexB, delegate(int X, int Y)
                {
                    if (mailProt_B == MailProt.SOE)
                    {
                        if (sortInitCmdHeads_B[X].SubIndex.CompareTo(sortInitCmdHeads_B[Y].SubIndex) == 0)
                        {
                            return sortInitCmdHeads_B[X].Index.CompareTo(sortInitCmdHeads_B[Y].Index);
                        }
                        else
                        {
                            return sortInitCmdHeads_B[X].SubIndex.CompareTo(sortInitCmdHeads_B[Y].SubIndex);
                        }
                    }
                    else
                    {
                        if (sortInitCmdHeads_B[X].Index.CompareTo(sortInitCmdHeads_B[Y].Index) == 0)
                        {
                            return sortInitCmdHeads_B[X].SubIndex.CompareTo(sortInitCmdHeads_B[Y].SubIndex);
                        }
                        else
                        {
                            return sortInitCmdHeads_B[X].Index.CompareTo(sortInitCmdHeads_B[Y].Index);
                        }
                    }
                }
                );
                #endregion

                #region Parameterlists SoE/CoE extract valid params
                // A's protocol alone decides whether both lists go into the SoE or the CoE
                // dictionaries. `SortedList.Add` throws on a repeated IDN or index, which aborts
                // the whole compare.
                if (mailProt_A == MailProt.SOE)
                {
                    foreach (object obj in oParamList_A)
                    {
                        if (obj != null)
                        {
                            // The key is the full IDN number from `GetIDNNum`, unmasked.
                            dictA.Add(((tSoEParam)obj).GetIDNNum(), (tSoEParam)obj);
                        }
                    }
                    foreach (object obj in oParamList_B)
                    {
                        if (obj != null)
                        {
                            dictB.Add(((tSoEParam)obj).GetIDNNum(), (tSoEParam)obj);
                        }
                    }
                }
                else
                {
                    // CoE objects are keyed by their object index. Their subindex entries are
                    // flattened later in the CoE compare.
                    foreach (object obj in oParamList_A)
                    {
                        if (obj != null)
                        {
                            // A second object with the same index throws here and ends in the
                            // general compare error.
                            dictCoEA.Add(((tCoESDO)obj).Index, (tCoESDO)obj);
                        }
                    }
                    foreach (object obj in oParamList_B)
                    {
                        if (obj != null)
                        {
                            dictCoEB.Add(((tCoESDO)obj).Index, (tCoESDO)obj);
                        }
                    }
                }
                #endregion

                // `diff` only records startup command differences. Parameter differences go into
                // `paramDiff`, and the final message checks both.
                bool diff = false;
                bool commandsDiff = false;

                #region Build basic lists
                //FileInfo
                TreeNode root_FileInfo_A = new TreeNode("FileInfo (" + deviceIdentifier_A + ")");
                // File info and comment lines are shown as plain child nodes. They are never
                // compared or coloured.
                foreach (string tF1 in fileInfo_A) { root_FileInfo_A.Nodes.Add(tF1); }
                TreeNode root_FileInfo_B = new TreeNode("FileInfo (" + deviceIdentifier_B + ")");
                foreach (string tF2 in fileInfo_B) { root_FileInfo_B.Nodes.Add(tF2); }
                //FileComment
                TreeNode root_FileComment_A = new TreeNode("FileComment");
                foreach (string tFComm1 in fileComment_A) { root_FileComment_A.Nodes.Add(tFComm1); }
                TreeNode root_FileComment_B = new TreeNode("FileComment");
                foreach (string tFComm2 in fileComment_B) { root_FileComment_B.Nodes.Add(tFComm2); }
                //Init Commands
                TreeNode root_StartUp_A;
                // Despite its name, this root collects B's startup rows and is added to
                // `treeView_B` at the end.
                TreeNode root_StarupA_A;
                // When a parameter set is selected, each label shows the combo index cast to the
                // `parSet` enum.
                if (parSetValid)
                {
                    root_StartUp_A = new TreeNode("Startup (Selected parameter set: " + (parSet)(comboBox_ParSetA.SelectedIndex) + ")");
                    root_StarupA_A = new TreeNode("Startup (Selected parameter set: " + (parSet)(comboBox_ParSetB.SelectedIndex) + ")");
                }
                else
                {
                    root_StartUp_A = new TreeNode("Startup");
                    root_StarupA_A = new TreeNode("Startup");
                }

                #endregion

                #region Compare init commands
                // `PA` and `PB` are cursors into the two sorted permutations. Each loop turn
                // advances at least one of them, so the loop ends after at most lenA + lenB turns.
                int PA = 0, PB = 0;
                commandsDiff = false;
                // This is a two-pointer merge. Every turn adds one row to each tree, or none only
                // for a matched pair hidden by "differences only". This keeps A and B rows on the
                // same line.
                while (PA < sortedIdHeaderIndexA.Length || PB < sortedIdHeaderIndexB.Length)
                {
                    // Both sides still have commands, so the heads are compared. Once one side
                    // runs out, the else branch drains the rest.
                    if (PA < sortedIdHeaderIndexA.Length && PB < sortedIdHeaderIndexB.Length)
                    {
                        MBDataHeader head_A = sortInitCmdHeads_A[sortedIdHeaderIndexA[PA]];
                        byte[] data_A = sortInitCmdDatas_A[sortedIdHeaderIndexA[PA]];
                        MBDataHeader head_B = sortInitCmdHeads_B[sortedIdHeaderIndexB[PB]];
                        byte[] data_B = sortInitCmdDatas_B[sortedIdHeaderIndexB[PB]];
                        bool cmdDiff = false;
                        // Equality of the index is delegated to `IsIdnElementEqual`, which also
                        // receives `parSetValid`. The subindex must match exactly.
                        if (IsIdnElementEqual(head_A.Index, head_B.Index, parSetValid) && head_A.SubIndex == head_B.SubIndex)
                        {
                            TreeNode Node_InitCmd_A = new TreeNode("");
                            TreeNode Node_InitCmd_B = new TreeNode("");
                            // The tag keeps the command's position in the unsorted list, so a node
                            // can be traced back to its entry in the startup lists.
                            Node_InitCmd_A.Tag = sortedIdHeaderIndexA[PA];
                            Node_InitCmd_B.Tag = sortedIdHeaderIndexB[PB];

                            // Fills the node's text and children from the header and data. The
                            // child nodes coloured below are looked up from these with the
                            // `getNode_InitCmd*` helpers.
                            treeNodeFromInitCmd(Node_InitCmd_A, head_A, data_A, oParamList_A, mailProt_A);
                            treeNodeFromInitCmd(Node_InitCmd_B, head_B, data_B, oParamList_B, mailProt_B);
                            //Check command-protocol
                            if (!initCmdHead_Compare(head_A, head_B))
                            {
                                Node_InitCmd_A.BackColor = colorDiff;
                                Node_InitCmd_B.BackColor = colorDiff;
                                getNode_InitCmdProtocol(Node_InitCmd_A).BackColor = colorDiff;
                                getNode_InitCmdProtocol(Node_InitCmd_B).BackColor = colorDiff;
                                commandsDiff = true;
                                cmdDiff = true;
                            }
                            //Check command value
                            try
                            {
                                // `soeList` is a form field passed on to `initCmdData_Compare`. It
                                // is reset for every pair, so an exception in the lookup leaves it
                                // false.
                                soeList = false;
                                // `soeList` becomes true only for an SoE command with `MailType` 5
                                // whose matching parameter in A has `Attr.DataLen` of at least 4.
                                // Only A's parameter list is searched.
                                if ((mailProt_A & MailProt.SOE) == MailProt.SOE && head_A.MailType == 5 && oParamList_A != null && oParamList_A.Count != 0)
                                {
                                    object obj = oParamList_A.Find(rObj => rObj != null && ((tSoEParam)rObj).GetIDNNum() == head_A.Index);
                                    // `Find` returns null when no parameter in A carries this
                                    // header's IDN, and the test then leaves `soeList` false.
                                    if (obj != null && (int)(obj as tSoEParam).Attr.DataLen >= 4)
                                    {
                                        soeList = true;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            // Differing data colours the value child node as well as the row, and
                            // marks the startup section as different.
                            if (!initCmdData_Compare(data_A, data_B, soeList))
                            {
                                Node_InitCmd_A.BackColor = colorDiff;
                                Node_InitCmd_B.BackColor = colorDiff;
                                getNode_InitCmdValue(Node_InitCmd_A).BackColor = colorDiff;
                                getNode_InitCmdValue(Node_InitCmd_B).BackColor = colorDiff;
                                commandsDiff = true;
                                cmdDiff = true;
                            }
                            //Check state transition
                            if (!initCmdTran_Compare(head_A, head_B))
                            {
                                Node_InitCmd_A.BackColor = colorDiff;
                                Node_InitCmd_B.BackColor = colorDiff;
                                getNode_InitCmdTransition(Node_InitCmd_A).BackColor = colorDiff;
                                getNode_InitCmdTransition(Node_InitCmd_B).BackColor = colorDiff;
                                commandsDiff = true;
                                cmdDiff = true;
                            }
                            // The non-short-circuit `|` on two bools gives the same result as
                            // `||`. A matched pair is hidden only when "differences only" is
                            // checked and none of the three checks failed. The cursors advance
                            // either way.
                            if (!checkBox_ParDiffOnly.Checked | cmdDiff)
                            {
                                root_StartUp_A.Nodes.Add(Node_InitCmd_A);
                                root_StarupA_A.Nodes.Add(Node_InitCmd_B);
                            }
                            PA++;
                            PB++;

                        }
                        else //Head Index different
                        {
                            // Exactly one side gets a filled node. The other gets an empty
                            // placeholder so rows stay aligned, and one-sided rows are added even
                            // in "differences only" mode.
                            TreeNode Node_InitCmd_New_A = new TreeNode("");
                            TreeNode Node_InitCmd_New_B = new TreeNode("");
                            // The index decides unless this is SoE with differing subindices,
                            // matching the SoE sort order. For example, SoE heads A (0x0020, 0)
                            // and B (0x0021, 0) differ only in index, so A's smaller entry is
                            // emitted as A-only. With CoE heads (0x6060, 0) and (0x6060, 1), the
                            // subindex test below picks A.
                            if (head_A.Index != head_B.Index && !(mailProt_A == MailProt.SOE && head_A.SubIndex != head_B.SubIndex)) //on new headerindex execute smaller
                            {
                                if (head_A.Index < head_B.Index)
                                {
                                    Node_InitCmd_New_A.BackColor = colorNewA;
                                    Node_InitCmd_New_A.Tag = sortedIdHeaderIndexA[PA];
                                    treeNodeFromInitCmd(Node_InitCmd_New_A, head_A, data_A, oParamList_A, mailProt_A);
                                    commandsDiff = true;
                                    PA++;
                                }
                                else
                                {
                                    Node_InitCmd_New_B.BackColor = colorNewB;
                                    Node_InitCmd_New_B.Tag = sortedIdHeaderIndexB[PB];
                                    treeNodeFromInitCmd(Node_InitCmd_New_B, head_B, data_B, oParamList_B, mailProt_B);
                                    commandsDiff = true;
                                    PB++;
                                }
                            }
                            else if (head_A.SubIndex <= head_B.SubIndex)  //on sub smaller or equal execute first parameterset
                            {
                                Node_InitCmd_New_A.BackColor = colorNewA;
                                Node_InitCmd_New_A.Tag = sortedIdHeaderIndexA[PA];
                                treeNodeFromInitCmd(Node_InitCmd_New_A, head_A, data_A, oParamList_A, mailProt_A);
                                commandsDiff = true;
                                PA++;
                            }
                            else
                            {
                                Node_InitCmd_New_B.BackColor = colorNewB;
                                Node_InitCmd_New_B.Tag = sortedIdHeaderIndexB[PB];
                                treeNodeFromInitCmd(Node_InitCmd_New_B, head_B, data_B, oParamList_B, mailProt_B);
                                commandsDiff = true;
                                PB++;
                            }
                            // Both trees receive a row, one filled and one blank, so the next
                            // matched pair lines up.
                            root_StartUp_A.Nodes.Add(Node_InitCmd_New_A);
                            root_StarupA_A.Nodes.Add(Node_InitCmd_New_B);
                        }
                    }
                    else //already run through a set of parameters
                    {
                        // One side is exhausted, so every remaining command is one-sided and the
                        // startup section counts as different.
                        commandsDiff = true;
                        if (PA < sortedIdHeaderIndexA.Length) //still have A
                        {
                            MBDataHeader head_A = sortInitCmdHeads_A[sortedIdHeaderIndexA[PA]];
                            byte[] data_A = sortInitCmdDatas_A[sortedIdHeaderIndexA[PA]];
                            TreeNode Node_InitCmd_New_A = new TreeNode("");
                            TreeNode Node_InitCmd_New_B = new TreeNode("");
                            Node_InitCmd_New_A.BackColor = colorNewA;
                            Node_InitCmd_New_A.Tag = sortedIdHeaderIndexA[PA];
                            treeNodeFromInitCmd(Node_InitCmd_New_A, head_A, data_A, oParamList_A, mailProt_A);
                            commandsDiff = true;
                            PA++;
                            root_StartUp_A.Nodes.Add(Node_InitCmd_New_A);
                            root_StarupA_A.Nodes.Add(Node_InitCmd_New_B);
                        }
                        else //still have B
                        {
                            MBDataHeader head_B = sortInitCmdHeads_B[sortedIdHeaderIndexB[PB]];
                            byte[] data_B = sortInitCmdDatas_B[sortedIdHeaderIndexB[PB]];
                            TreeNode Node_InitCmd_New_A = new TreeNode("");
                            TreeNode Node_InitCmd_New_B = new TreeNode("");
                            Node_InitCmd_New_B.BackColor = colorNewB;
                            Node_InitCmd_New_B.Tag = sortedIdHeaderIndexB[PB];
                            treeNodeFromInitCmd(Node_InitCmd_New_B, head_B, data_B, oParamList_B, mailProt_B);
                            commandsDiff = true;
                            PB++;
                            root_StartUp_A.Nodes.Add(Node_InitCmd_New_A);
                            root_StarupA_A.Nodes.Add(Node_InitCmd_New_B);
                        }
                    }
                }
                // One or more differing or one-sided commands colour both startup roots and set
                // `diff` for the final message.
                if (commandsDiff)
                {
                    root_StartUp_A.BackColor = colorDiff;
                    root_StarupA_A.BackColor = colorDiff;
                    diff = true;
                }
                #endregion

                #region Additional orderstate-check
                // The order check only shows a message box. It never changes `diff` or colours,
                // and any exception in it is ignored.
                try
                {
                    bool orderScrew = false;

                    // These lists hold the commands present on both sides, in file order from the
                    // unsorted lists, not the sorted order used above.
                    List<MBDataHeader> orderedHeadersA = new List<MBDataHeader>();
                    List<MBDataHeader> orderedHeadersB = new List<MBDataHeader>();

                    orderScrew = false;
                    // `Pos` tracks the count of `orderedHeadersA`. A header equal in index and
                    // subindex to the one just added is skipped, so runs of repeated commands
                    // count once.
                    int Pos = 0;
                    //only add startups that exist in both lists
                    foreach (MBDataHeader tempHeaderA in sortInitCmdHeads_A)
                    {
                        // Keeps A's header only if B has a command with the same index and
                        // subindex. The matching is exact, with no `IsIdnElementEqual` here.
                        if (sortInitCmdHeads_B.FindIndex(tHead => tHead.Index == tempHeaderA.Index && tHead.SubIndex == tempHeaderA.SubIndex) != -1)
                        {
                            if (Pos == 0 || orderedHeadersA[Pos - 1].Index != tempHeaderA.Index || orderedHeadersA[Pos - 1].SubIndex != tempHeaderA.SubIndex)
                            {
                                orderedHeadersA.Add(tempHeaderA);
                                Pos++;
                            }
                        }
                    }
                    Pos = 0;
                    // Builds the same filtered, de-duplicated order list from B, against A.
                    foreach (MBDataHeader tempHeaderB in sortInitCmdHeads_B)
                    {
                        if (sortInitCmdHeads_A.FindIndex(tHead => tHead.Index == tempHeaderB.Index && tHead.SubIndex == tempHeaderB.SubIndex) != -1)
                        {
                            if (Pos == 0 || orderedHeadersB[Pos - 1].Index != tempHeaderB.Index || orderedHeadersB[Pos - 1].SubIndex != tempHeaderB.SubIndex)
                            {
                                orderedHeadersB.Add(tempHeaderB);
                                Pos++;
                            }
                        }
                    }

                    Pos = 0;
                    // Compares the common commands position by position up to the shorter list.
                    // For example, A ordered X,Y and B ordered Y,X differ at position 0, and X is
                    // reported.
                    for (; Pos < orderedHeadersA.Count && Pos < orderedHeadersB.Count; Pos++)
                    {
                        if (orderedHeadersA[Pos].Index != orderedHeadersB[Pos].Index || orderedHeadersA[Pos].SubIndex != orderedHeadersB[Pos].SubIndex)
                        {
                            orderScrew = true;
                            break;
                        }
                    }
                    if (orderScrew)
                    {
                        // `Pos` still points at the first mismatch because the loop broke there.
                        // `MailType` 5 is shown as IDN text with its subindex labelled "Ch". Any
                        // other type is shown as hex index:subindex.
                        if (orderedHeadersA[Pos].MailType == 5)
                        {
                            VELRETORMessageBox.Show(null, "Startup order different: " + (new tIDN(orderedHeadersA[Pos].Index)).IDN_txt + " Ch: " + orderedHeadersA[Pos].SubIndex, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        }
                        else //CoE
                        {
                            VELRETORMessageBox.Show(null, "Startup order different: 0x" + orderedHeadersA[Pos].Index.ToString("X4") + ":" + orderedHeadersA[Pos].SubIndex.ToString("X2"), CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                }
                catch
                {
                }
                #endregion

                // The parameter roots are labelled like the startup roots, with the selected
                // parameter sets when filtering was used.
                TreeNode root_param_A, root_param_B;

                if (parSetValid)
                {
                    root_param_A = new TreeNode("Parameters (Selected parameter set: " + (parSet)(comboBox_ParSetA.SelectedIndex) + ")");
                    root_param_B = new TreeNode("Parameters (Selected parameter set: " + (parSet)(comboBox_ParSetB.SelectedIndex) + ")");
                }
                else
                {
                    root_param_A = new TreeNode("Parameters");
                    root_param_B = new TreeNode("Parameters");
                }

                #region Compare parameters SoE
                bool paramDiff = false;
                PA = PB = 0;
                // A probe source has its SoE parameter dictionary emptied, so only its startup
                // commands take part. In the SoE branch the other side's parameters then all
                // appear one-sided. The CoE dictionaries are not cleared here.
                if (sourceType_A == ParamCompare.sourceTypes.sttProbe) //remove params
                {
                    dictA.Clear();
                }
                if (sourceType_B == ParamCompare.sourceTypes.sttProbe) //remove params
                {
                    dictB.Clear();
                }
                // Like the dictionary build, A's exact protocol value picks between the SoE and
                // CoE parameter compare.
                if (mailProt_A == MailProt.SOE)
                {
                    IList<ushort> keysA = dictA.Keys;
                    IList<ushort> keysB = dictB.Keys;
                    // This is a merge over the ascending keys of both sorted lists, using the same
                    // row-alignment scheme as the startup merge.
                    while (PA < dictA.Count || PB < dictB.Count)
                    {
                        bool addNode = true;
                        if (PA < dictA.Count && PB < dictB.Count)
                        {
                            tSoEParam paramA = dictA[keysA[PA]];
                            tSoEParam paramB = dictB[keysB[PB]];
                            if (IsIdnElementEqual(paramA.GetIDNNum(), paramB.GetIDNNum(), parSetValid))
                            {
                                TreeNode Node_Param_A = new TreeNode(paramA.IDN);
                                TreeNode Node_Param_B = new TreeNode(paramB.IDN);
                                treeNodeFromSoE(Node_Param_A, paramA);
                                treeNodeFromSoE(Node_Param_B, paramB);
                                // If either value is null, the pair is shown without a value or
                                // attribute check and does not count as a difference.
                                if (paramA.Value != null && paramB.Value != null)
                                {
                                    // A differing attribute number colours the attribute node and
                                    // skips the byte comparison. Such pairs are always shown.
                                    if (paramA.Attr.GetAttrNum() == paramB.Attr.GetAttrNum())
                                    {
                                        byte[] valA = paramA.GetDataByte(attrReq.Value);
                                        byte[] valB = paramB.GetDataByte(attrReq.Value);
                                        // When `Attr.DataLen` is 4 or more, the first four bytes
                                        // are left out of the comparison. `initCmdData_Compare`
                                        // gets the matching `soeList` flag for startup commands.
                                        int ix = (int)paramA.Attr.DataLen >= 4 ? 4 : 0;
                                        // Advances `ix` while both arrays have a byte at `ix` and
                                        // the bytes match. It stops at the first mismatch or at
                                        // the end of either array.
                                        for (; ix < valA.Length && !(ix >= valB.Length || valA[ix] != valB[ix]); ix++)
                                        {
                                        }
                                        // The values are equal only if `ix` reached the end of
                                        // both arrays. For example, lengths 6 and 8 with equal
                                        // bytes stop at ix 6, which differs from 8, so this is a
                                        // difference. Arrays {1,0,2,0,7,8} and {2,0,2,0,7,8} with
                                        // `DataLen` of 4 or more start at 4 and end equal.
                                        if (ix != valA.Length || ix != valB.Length)
                                        {
                                            paramDiff = true;
                                            Node_Param_A.BackColor = colorDiff;
                                            Node_Param_B.BackColor = colorDiff;
                                            // Differing value rows are checked. The checkboxes are
                                            // only visible when "differences only" is on.
                                            Node_Param_A.Checked = true;
                                            Node_Param_B.Checked = true;
                                            getNode_SoEValue(Node_Param_A).BackColor = colorDiff;
                                            getNode_SoEValue(Node_Param_B).BackColor = colorDiff;
                                        }
                                        else
                                        {
                                            // An equal pair is still shown unless "differences
                                            // only" is checked.
                                            addNode = !checkBox_ParDiffOnly.Checked;
                                        }
                                    }
                                    else
                                    {
                                        // The attribute-mismatch case only reaches this branch
                                        // when both values are non-null.
                                        paramDiff = true;
                                        Node_Param_A.BackColor = colorDiff;
                                        Node_Param_B.BackColor = colorDiff;
                                        getNode_SoEAttr(Node_Param_A).BackColor = colorDiff;
                                        getNode_SoEAttr(Node_Param_B).BackColor = colorDiff;
                                    }
                                }
                                if (addNode)
                                {
                                    root_param_A.Nodes.Add(Node_Param_A);
                                    root_param_B.Nodes.Add(Node_Param_B);
                                }
                                PA++;
                                PB++;
                            }
                            else //IDN different
                            {
                                TreeNode Node_Param_New_A;
                                TreeNode Node_Param_New_B;
                                // Ordering uses the raw IDN numbers, while equality above goes
                                // through `IsIdnElementEqual`. The smaller IDN is emitted
                                // one-sided and only its cursor moves.
                                if (paramA.GetIDNNum() < paramB.GetIDNNum()) //on new IDN execute smaller
                                {
                                    Node_Param_New_A = new TreeNode(paramA.IDN);
                                    Node_Param_New_A.BackColor = colorNewA;
                                    Node_Param_New_B = new TreeNode("");
                                    treeNodeFromSoE(Node_Param_New_A, paramA);
                                    paramDiff = true;
                                    PA++;
                                }
                                else
                                {
                                    Node_Param_New_A = new TreeNode("");
                                    Node_Param_New_B = new TreeNode(paramB.IDN);
                                    Node_Param_New_B.BackColor = colorNewB;
                                    treeNodeFromSoE(Node_Param_New_B, paramB);
                                    paramDiff = true;
                                    PB++;
                                }
                                // The filled node and the blank placeholder keep the two parameter
                                // trees aligned.
                                root_param_A.Nodes.Add(Node_Param_New_A);
                                root_param_B.Nodes.Add(Node_Param_New_B);
                            }
                        }
                        else //already run through a set of parameters
                        {
                            // After one dictionary is exhausted, each remaining parameter becomes
                            // an A-only or B-only row.
                            TreeNode Node_Param_New_A;
                            TreeNode Node_Param_New_B;
                            if (PA < dictA.Count) //still have A
                            {
                                tSoEParam paramA = dictA[keysA[PA]];
                                Node_Param_New_A = new TreeNode(paramA.IDN);
                                Node_Param_New_A.BackColor = colorNewA;
                                Node_Param_New_B = new TreeNode("");
                                treeNodeFromSoE(Node_Param_New_A, paramA);
                                paramDiff = true;
                                PA++;
                            }
                            else //still have B
                            {
                                tSoEParam paramB = dictB[keysB[PB]];
                                Node_Param_New_A = new TreeNode("");
                                Node_Param_New_B = new TreeNode(paramB.IDN);
                                Node_Param_New_B.BackColor = colorNewB;
                                treeNodeFromSoE(Node_Param_New_B, paramB);
                                paramDiff = true;
                                PB++;
                            }
                            root_param_A.Nodes.Add(Node_Param_New_A);
                            root_param_B.Nodes.Add(Node_Param_New_B);
                        }
                    }
                }
                #endregion

                #region Compare parameters CoE
                else
                {
                    // CoE entries are flattened into two parallel lists per side.
                    // `validEntryIndexs[i]` is the object index of `validSubIndexs[i]`, so both
                    // lists must always grow together.
                    var validEntryIndexsA = new List<ushort>();
                    var validEntryIndexsB = new List<ushort>();
                    var validSubIndexsA = new List<tCoEEntry>();
                    var validSubIndexsB = new List<tCoEEntry>();

                    // Objects come in ascending index order from the `SortedList`, and entries
                    // come in `EntryList.Values` order. Only entries whose value is non-null are
                    // compared.
                    foreach (tCoESDO tESDOA in dictCoEA.Values)
                    {
                        if (tESDOA != null && tESDOA.EntryList != null)
                        {
                            foreach (tCoEEntry tEntryA in tESDOA.EntryList.Values)
                            {
                                if (tEntryA != null && tEntryA.GetValue(tCoEData.dataSw.Value) != null)
                                {
                                    validEntryIndexsA.Add(tESDOA.Index);
                                    validSubIndexsA.Add(tEntryA);
                                }
                            }
                        }
                    }
                    foreach (tCoESDO tESDOB in dictCoEB.Values)
                    {
                        if (tESDOB != null && tESDOB.EntryList != null)
                        {
                            foreach (tCoEEntry tEntryB in tESDOB.EntryList.Values)
                            {
                                if (tEntryB != null && tEntryB.GetValue(tCoEData.dataSw.Value) != null)
                                {
                                    validEntryIndexsB.Add(tESDOB.Index);
                                    validSubIndexsB.Add(tEntryB);
                                }
                            }
                        }
                    }

                    PA = PB = 0;
                    // This merges the flattened entries by (index, subindex), again adding one row
                    // to each tree per turn.
                    while (PA < validEntryIndexsA.Count || PB < validEntryIndexsB.Count)
                    {
                        bool addNode = true;

                        if (PA < validEntryIndexsA.Count && PB < validEntryIndexsB.Count)
                        {
                            // Labels take the form "0xIIII:SS", for example 0x6060:00. Both nodes
                            // are built before matching, and one is replaced by a blank if the
                            // entries turn out not to match.
                            TreeNode Node_Param_A = new TreeNode("0x" + validEntryIndexsA[PA].ToString("X4") + ":" + validSubIndexsA[PA].SubIndex.ToString("X2"));
                            TreeNode Node_Param_B = new TreeNode("0x" + validEntryIndexsB[PB].ToString("X4") + ":" + validSubIndexsB[PB].SubIndex.ToString("X2"));
                            treeNodeFromCoE(Node_Param_A, validSubIndexsA[PA]);
                            treeNodeFromCoE(Node_Param_B, validSubIndexsB[PB]);
                            // A match needs exactly the same index and subindex. No parameter-set
                            // masking applies on the CoE side.
                            if ((validEntryIndexsA[PA] == validEntryIndexsB[PB]) && (validSubIndexsA[PA].SubIndex == validSubIndexsB[PB].SubIndex))
                            {
                                if (validSubIndexsA[PA].DataType == validSubIndexsB[PB].DataType)
                                {
                                    byte[] objA = validSubIndexsA[PA].GetValue(tCoEData.dataSw.Value);
                                    byte[] objB = validSubIndexsB[PB].GetValue(tCoEData.dataSw.Value);

                                    // Values of matching types are compared with the same byte
                                    // comparison as startup data, with `soeList` false.
                                    if (!initCmdData_Compare(objA, objB, false))
                                    {
                                        paramDiff = true;
                                        Node_Param_A.BackColor = colorDiff;
                                        Node_Param_B.BackColor = colorDiff;
                                        Node_Param_A.Checked = true;
                                        Node_Param_B.Checked = true;
                                        getNode_CoEValue(Node_Param_A).BackColor = colorDiff;
                                        getNode_CoEValue(Node_Param_B).BackColor = colorDiff;
                                    }
                                    else
                                    {
                                        addNode = !checkBox_ParDiffOnly.Checked;
                                    }
                                }
                                else
                                {
                                    paramDiff = true;
                                    Node_Param_A.BackColor = colorDiff;
                                    Node_Param_B.BackColor = colorDiff;
                                    getNode_CoEType(Node_Param_A).BackColor = colorDiff;
                                    getNode_CoEType(Node_Param_B).BackColor = colorDiff;
                                }
                                if (addNode)
                                {
                                    root_param_A.Nodes.Add(Node_Param_A);
                                    root_param_B.Nodes.Add(Node_Param_B);
                                }
                                PA++;
                                PB++;
                            }
                            else //Index or subindex different
                            {
                                // Compares (index, subindex) as a pair: the subindex decides only
                                // when the indices are equal. For example, A 0x6060:00 against B
                                // 0x6061:00 gives -1, so A's row is emitted as A-only. A value of
                                // zero or less favours A.
                                if ((validEntryIndexsA[PA].CompareTo(validEntryIndexsB[PB]) == 0 ? validSubIndexsA[PA].SubIndex.CompareTo(validSubIndexsB[PB].SubIndex) : validEntryIndexsA[PA].CompareTo(validEntryIndexsB[PB])) <= 0) //on new IDN execute smaller
                                {
                                    Node_Param_A.BackColor = colorNewA;
                                    // The B node built above is dropped for a blank placeholder.
                                    // B's entry stays at `PB` for the next turn.
                                    Node_Param_B = new TreeNode("");

                                    paramDiff = true;
                                    PA++;
                                }
                                else
                                {
                                    Node_Param_A = new TreeNode("");
                                    Node_Param_B.BackColor = colorNewB;

                                    paramDiff = true;
                                    PB++;
                                }
                                // One row is added to each tree, whichever side advanced.
                                root_param_A.Nodes.Add(Node_Param_A);
                                root_param_B.Nodes.Add(Node_Param_B);
                            }

                        }
                        else //already run through a set of parameters
                        {
                            TreeNode Node_Param_New_A;
                            TreeNode Node_Param_New_B;

                            // Only one list still has entries here. Each remaining entry is
                            // labelled, filled and coloured as new for that side.
                            if (PA < validEntryIndexsA.Count) //still have A
                            {
                                Node_Param_New_A = new TreeNode("0x" + validEntryIndexsA[PA].ToString("X4") + ":" + validSubIndexsA[PA].SubIndex.ToString("X2"));
                                treeNodeFromCoE(Node_Param_New_A, validSubIndexsA[PA]);
                                Node_Param_New_A.BackColor = colorNewA;
                                Node_Param_New_B = new TreeNode("");

                                paramDiff = true;
                                PA++;
                            }
                            else //still have B
                            {
                                Node_Param_New_B = new TreeNode("0x" + validEntryIndexsB[PB].ToString("X4") + ":" + validSubIndexsB[PB].SubIndex.ToString("X2"));
                                treeNodeFromCoE(Node_Param_New_B, validSubIndexsB[PB]);
                                Node_Param_New_B.BackColor = colorNewB;
                                Node_Param_New_A = new TreeNode("");

                                paramDiff = true;
                                PB++;
                            }
                            root_param_A.Nodes.Add(Node_Param_New_A);
                            root_param_B.Nodes.Add(Node_Param_New_B);
                        }
                    }
                }
                #endregion

                // Parameter roots are coloured only for parameter differences, separate from the
                // startup roots coloured earlier.
                if (paramDiff)
                {
                    root_param_A.BackColor = colorDiff;
                    root_param_B.BackColor = colorDiff;
                }

                // A difference in either startup commands or parameters gives the warning. The
                // order check above does not count.
                if (paramDiff || diff)
                {
                    VELRETORMessageBox.Show(null, "Differences were found!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                }
                else
                {
                    //There are no differences between the two lists!
                    VELRETORMessageBox.Show(null, "There are no differences between the two lists!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information, VELRETORMessageBoxDefaultButton.Button1);
                }

                // Checkboxes appear only in "differences only" mode. In that mode most shown
                // value-difference rows carry the `Checked` flag set above.
                if (checkBox_ParDiffOnly.Checked)
                {
                    treeView_A.CheckBoxes = true;
                    treeView_B.CheckBoxes = true;
                }
                else
                {
                    treeView_A.CheckBoxes = false;
                    treeView_B.CheckBoxes = false;
                }

                //Fill Treeview_A
                treeView_A.Nodes.Clear();
                // Both trees get their roots in the same order (file info, comment, parameters,
                // startup), so corresponding sections sit side by side.
                treeView_A.Nodes.Add(root_FileInfo_A);
                treeView_A.Nodes.Add(root_FileComment_A);
                treeView_A.Nodes.Add(root_param_A);
                treeView_A.Nodes.Add(root_StartUp_A);

                //Fill Treeview_B
                treeView_B.Nodes.Clear();
                treeView_B.Nodes.Add(root_FileInfo_B);
                treeView_B.Nodes.Add(root_FileComment_B);
                treeView_B.Nodes.Add(root_param_B);
                treeView_B.Nodes.Add(root_StarupA_A);
            }
            catch
            {
                // Shows a fixed error code for any failure not caught inside the handler.
                VELRETORMessageBox.Show(null, "General compare error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C5", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        /// <summary>
        /// Returns the IDN list read from the parameter with IDN 0x00DB (219 decimal, the S219
        /// named in the warning) in either list, or null. The caller treats null as "do not filter
        /// by IDN".
        /// </summary>
        private List<ushort> GetParamSetIDNs(List<object> iParamObjList_A, List<object> iParamObjList_B)
        {
            try
            {
                List<ushort> parSetIDNList_A = null;
                List<ushort> parSetIDNList_B = null;
                try
                {
                    if (iParamObjList_A != null && iParamObjList_A.Count != 0)
                    {
                        // `Find` runs the cast-and-call predicate on each element in order. A null
                        // element met before the match, or no match at all, throws, and the empty
                        // catch leaves this side's list null.
                        parSetIDNList_A = (iParamObjList_A.Find(rObj => ((tSoEParam)rObj).GetIDNNum() == 0x00DB) as tSoEParam).GetIDNList();
                    }
                }
                catch
                {
                }
                try
                {
                    if (iParamObjList_B != null && iParamObjList_B.Count != 0)
                    {
                        parSetIDNList_B = (iParamObjList_B.Find(rObj => ((tSoEParam)rObj).GetIDNNum() == 0x00DB) as tSoEParam).GetIDNList();
                    }
                }
                catch
                {
                }
                // When both sides have a list, a difference in count or content only warns, and
                // the compare still goes on.
                if (parSetIDNList_A != null && parSetIDNList_B != null)
                {
                    // The count test runs first and short-circuits, so `listsAreDifferent` is only
                    // called on lists of equal length.
                    if (parSetIDNList_A.Count != parSetIDNList_B.Count || listsAreDifferent(parSetIDNList_A, parSetIDNList_B))
                    {
                        VELRETORMessageBox.Show(null, "The parameter set IDN (S219) contains different\nIDNs between the panels.", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                    }
                    // Returns the longer list, and A's list when both are the same length. For
                    // example, 12 IDNs against 10 returns A's 12.
                    return (parSetIDNList_A.Count >= parSetIDNList_B.Count) ? parSetIDNList_A : parSetIDNList_B;
                }
                else
                {
                    // With only one side readable, that side's list is used. With neither, null
                    // disables IDN filtering.
                    return parSetIDNList_A ?? parSetIDNList_B;
                }
            }
            catch
            {
                // Any other exception also yields null, so filtering falls back to the
                // parameter-set test alone.
                return null;
            }
        }
    }
}
