/*
 * Compares, copies and exports SoE parameters and mailbox startup (init) commands between two
 * sides, A and B, of the ParamCompare form, through a set of shared _Temp fields. copyParams
 * pushes the _Temp startup commands and parameters to slaveRef_Temp. It then polls each
 * parameter's communication state until all settle or 200 rounds pass, and reports the outcome in
 * message boxes. CreateStartupSoE points those same _Temp fields at side B, rebuilds startup write
 * commands from the IDN list held by parameter 18, and saves everything to a .par file.
 * CopyDifferentParameters checks every checked tree node against the source and destination lists
 * before writing any value. The remaining helpers compare headers and data, format indexes, clone
 * lists, build the device settings tree and ask the user which groups to copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using TelmeDor;
using CalraDor;

using static AlnoTo.Direct.EtherCAT.MailBox;


namespace JALDERIO.ECAT
{
    public partial class ParamCompare : TouchRealForm
    {
        //Paraméterek átmásolása
        private void copyParams()
        {
            // Writes the pending _Temp startup commands and SoE parameters to slaveRef_Temp and
            // reports the result in message boxes. Every form access goes through this.Invoke,
            // which runs the delegate on the form's thread and waits for it to finish. Any
            // exception lands in the catch block, which releases the mailbox busy flag, clears the
            // progress bar and shows code 0xC0FB with the exception text.
            try
            {
                // valid becomes true only in a polling round where no parameter is still in
                // progress. spin counts the rounds. parError records a settled error on a
                // parameter that was actually sent.
                bool valid = false;
                int spin = 0;
                bool parError = false;
                // Filled by GetSoEPar on each poll with the device-side state of the parameter
                // being checked.
                tSoEParam rSoEParam = null;
                List<tSoEParam> tParListSoE = new List<tSoEParam>();

                // Stays set while the copy runs; each return path below clears it together with
                // the progress bar.
                isRunning = true;

                //Create startup
                if (initCmdHeads_Temp.Count != 0)
                {
                    // Startup commands are pushed only when the _Temp list has entries. The
                    // refresh delegate, when set, then gets the same slave so its startup view
                    // shows the pushed commands.
                    this.Invoke(new GeneralVoidDelegate(() =>
                    {
                        ConfigurationView.PushInitCmdsToRT(slaveRef_Temp, -1, initCmdHeads_Temp, initCmdDatas_Temp);
                    }));


                    if (refreshStartupView != null)
                        this.Invoke(refreshStartupView, new object[] { slaveRef_Temp });
                }

                //Create parameter list
                if (paramObjList_Temp.Count != 0)
                {
                    // The cast throws InvalidCastException for any entry that is not a tSoEParam,
                    // which ends in the catch block before anything is sent.
                    foreach (object obj in paramObjList_Temp)
                        tParListSoE.Add((tSoEParam)obj);

                    // PushSoEParamsToDevice fills this by ref with the parameters it sent; only
                    // those entries can set parError.
                    List<tSoEParam> sentParList = null;

                    this.Invoke(new GeneralVoidDelegate(() =>
                    {
                        // sentParList is read only after Invoke returns, so the push has finished
                        // filling it by then.
                        ConfigurationView.PushSoEParamsToDevice(tParListSoE, slaveRef_Temp.mailSoE, ref sentParList);
                    }));

                    //Wait for parameters to be copied
                    if (sentParList.Count > 0)
                    {
                        // Polls at most 200 rounds with a 50 ms sleep each, about 10 seconds plus
                        // the scan time. It stops once every parameter reports Stat_Error, Stat_OK
                        // or None.
                        while (!valid && spin < 200)
                        {
                            // Counts the parameters found settled in this round, for the progress
                            // bar.
                            int szaml = 0;

                            // Each round starts by assuming success. The first parameter still in
                            // another state resets valid and stops the scan, so szaml then covers
                            // only the parameters scanned before it.
                            valid = true;
                            foreach (tSoEParam par in tParListSoE)
                            {
                                // A parameter for which GetSoEPar returns false is skipped: it
                                // neither blocks completion nor adds to the progress.
                                if (slaveRef_Temp.mailSoE.GetSoEPar(par.GetIDNNum(), ref rSoEParam))
                                {
                                    if (rSoEParam.CommunicationState != commStat.Stat_Error &&
                                        rSoEParam.CommunicationState != commStat.Stat_OK &&
                                        rSoEParam.CommunicationState != commStat.None)
                                    {
                                        valid = false;
                                        break;
                                    }
                                    else szaml++;
                                    // The flag is sticky: once a sent parameter shows Stat_Error
                                    // it stays true across later rounds and decides the final
                                    // message.
                                    if (rSoEParam.CommunicationState == commStat.Stat_Error && sentParList.Contains(rSoEParam)) parError = true;
                                }
                            }
                            // Progress is the settled share in percent using integer division. For
                            // example, 3 settled of 4 gives 300 / 4 = 75. Count is nonzero here
                            // because paramObjList_Temp was non-empty.
                            this.Invoke(new PBarDelegate(SetProgressBar), new object[] { 100 * szaml / tParListSoE.Count });
                            Thread.Sleep(50);
                            spin++;
                        }

                        // Still not valid after 200 rounds: show timeout code 0xC0FC, reset
                        // progress and isRunning, and release the busy flag. The method then
                        // returns without refreshing the configuration view.
                        if (!valid)
                        {
                            this.Invoke(new GeneralVoidDelegate(() =>
                            {
                                VELRETORMessageBox.Show(
                                    null,
                                    string.Concat("Copy error: timeout reached!",
                                    "\n", ZentaDex_Resource.SOE_ERR_ERRORCODE,
                                    " ", "0xC0FC"),
                                    CommonText.TextError,
                                    VELRETORMessageBoxButtons.OK,
                                    VELRETORMessageBoxIcon.Error,
                                    VELRETORMessageBoxDefaultButton.Button1);
                            }));

                            this.Invoke(new PBarDelegate(SetProgressBar), new object[] { -1 });
                            isRunning = false;

                            // A failed busy-flag reset is reported with its own code, after the
                            // timeout message.
                            if (slaveRef_Temp.mailSoE.resetBusyFlag() == false)
                            {
                                this.Invoke(new GeneralVoidDelegate(() =>
                                {
                                    VELRETORMessageBox.Show(
                                        null,
                                        string.Concat(ZentaDex_Resource.SOE_ERR_ERRORCODE, " ", "0xC0FD"),
                                        CommonText.TextError,
                                        VELRETORMessageBoxButtons.OK,
                                        VELRETORMessageBoxIcon.Error,
                                        VELRETORMessageBoxDefaultButton.Button1);
                                }));
                            }
                            return;
                        }
                    }

                    // Reached once all parameters settled, or straight away when nothing was sent.
                    // The configuration view is refreshed even when parError is set.
                    if (refreshConfigView != null)
                        this.Invoke(refreshConfigView, new object[] { slaveRef_Temp });
                }

                // -1 clears the progress bar, as on the timeout and exception paths.
                this.Invoke(new PBarDelegate(SetProgressBar), new object[] { -1 });
                isRunning = false;

                // The busy-flag reset is checked before parError, so a failed reset returns with
                // code 0xC0FE and neither the write-error nor the success message appears.
                if (slaveRef_Temp.mailSoE.resetBusyFlag() == false)
                {
                    this.Invoke(new GeneralVoidDelegate(() =>
                    {
                        VELRETORMessageBox.Show(
                            null,
                            string.Concat(ZentaDex_Resource.SOE_ERR_ERRORCODE, " ", "0xC0FE"),
                            CommonText.TextError,
                            VELRETORMessageBoxButtons.OK,
                            VELRETORMessageBoxIcon.Error,
                            VELRETORMessageBoxDefaultButton.Button1);
                    }));
                    return;
                }

                // Errors on sent parameters make the outcome a failure even though the wait itself
                // completed.
                if (parError)
                {
                    this.Invoke(new GeneralVoidDelegate(() =>
                    {
                        VELRETORMessageBox.Show(null, "Copy error: parameter write failed!", CommonText.TextError, VELRETORMessageBoxButtons.OK,
                            VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    }));
                    return;
                }

                // Reached only when there was no timeout, no reset failure and no write error.
                this.Invoke(new GeneralVoidDelegate(() =>
                {
                    VELRETORMessageBox.Show(null, "Copy OK!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information,
                        VELRETORMessageBoxDefaultButton.Button1);
                }));

            }
            catch (Exception ex)
            {
                // The reset result is ignored here; only the exception message is reported.
                slaveRef_Temp.mailSoE.resetBusyFlag();

                this.Invoke(new PBarDelegate(SetProgressBar), new object[] { -1 });
                isRunning = false;

                this.Invoke(new GeneralVoidDelegate(() =>
                {
                    VELRETORMessageBox.Show(
                        null,
                        string.Concat("General parameter copy error:", "\n", ex.Message, "\n",
                        ZentaDex_Resource.SOE_ERR_ERRORCODE, " ", "0xC0FB"),
                        CommonText.TextError,
                        VELRETORMessageBoxButtons.OK,
                        VELRETORMessageBoxIcon.Error,
                        VELRETORMessageBoxDefaultButton.Button1
                    );
                }));
            }
        }


        //Különböző paraméterek másolása
        private string CopyDifferentParameters(TreeView tV_Source, List<tSoEParam> parList_Source, List<tSoEParam> parList_Dest)
        {
            // Copies the values of the checked parameter nodes from the source list into the
            // matching destination parameters. Returns "" on success, a message text on failure,
            // or "RO" when the user refuses to go on past a read-only destination. All checks run
            // in a first pass over every checked IDN, so a failed check returns before any
            // destination value changes; only the second pass writes.
            TreeNode lRootNode = null;
            List<ushort> checkedIDN_List = new List<ushort>();
            SortedList<ushort, tSoEParam> parSource;
            SortedList<ushort, tSoEParam> parDest;


            // If several top-level nodes carry the text "Parameters", the last one found is used.
            foreach (TreeNode tN in tV_Source.Nodes)
            {
                if (tN.Text == "Parameters")
                {
                    lRootNode = tN;
                }
            }

            //Root node not found
            if (lRootNode == null || lRootNode.Nodes == null || lRootNode.Nodes.Count == 0)
            {
                return "No such parameter!";
            }

            //Read parameter list and store checked values
            foreach (TreeNode tNode in lRootNode.Nodes)
            {
                // Only the first eight characters of a checked node's text are parsed into an IDN,
                // so checked node texts must start with an IDN in that fixed width. A shorter text
                // makes Substring throw ArgumentOutOfRangeException, which this method does not
                // catch.
                if (tNode.Checked)
                {
                    checkedIDN_List.Add(new tIDN(tNode.Text.Substring(0, 8)).IDN);
                }
            }

            if (checkedIDN_List.Count == 0)
            {
                return "No parameters to copy!";
            }

            // Keyed by IDN, so the same IDN checked twice would make Add throw ArgumentException.
            parSource = new SortedList<ushort, tSoEParam>();
            parDest = new SortedList<ushort, tSoEParam>();

            // Validation pass: each checked IDN must exist in both lists, and the two parameters
            // must have equal attribute numbers.
            foreach (ushort idn in checkedIDN_List)
            {
                //Search for source parameter
                int indx_Source = getParamIndexOnList(parList_Source, idn);
                // getParamIndexOnList returns -1 for an IDN missing from the list, which stops the
                // whole copy.
                if (indx_Source > -1)
                {
                    parSource.Add(idn, parList_Source[indx_Source]);
                }
                else
                {
                    return "No such source parameter!";
                }

                //Search for destination parameter
                int indx_Dest = getParamIndexOnList(parList_Dest, idn);
                if (indx_Dest > -1)
                {
                    parDest.Add(idn, parList_Dest[indx_Dest]);
                }
                else
                {
                    return "No such destination parameter!";
                }

                //Check attribute values
                if (parSource[idn].Attr.GetAttrNum() != parDest[idn].Attr.GetAttrNum())
                {
                    // The message names the first IDN whose source and destination attributes
                    // differ.
                    return string.Concat("Attribute difference between source and\ndestination parameter: ", new tIDN(idn).IDN_txt, "!");
                }

                //Check if write protection
                if (parDest[idn].Attr.WrPrOp && parDest[idn].Attr.WrPrPOp && parDest[idn].Attr.WrPrOp)
                {
                    // Asked only when the destination attribute has both WrPrOp and WrPrPOp set.
                    // The default button is No, and any answer but Yes returns "RO" before
                    // anything is written.
                    if (VELRETORMessageBox.Show(null,
                            string.Concat(
                                "Destination parameter is read only: ", new tIDN(idn), "!\n",
                                CommonText.TextContinue),
                            CommonText.TextError,
                            VELRETORMessageBoxButtons.YesNo,
                            VELRETORMessageBoxIcon.Error,
                            VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                    {
                        return "RO";
                    }
                }
            }


            //Copy parameters
            foreach (ushort idn in checkedIDN_List)
            {
                // Write pass: source values are taken as bytes of the value element and written
                // with AllEmpty | Value. A failed SetData returns at once, leaving the parameters
                // earlier in the list already overwritten.
                if (parDest[idn].SetData(parSource[idn].GetDataByte(attrReq.Value), (byte)(attrReq.AllEmpty | attrReq.Value)) == false)
                    return "General parameter copy error!";
            }



            //Sikeres másolás
            return "";
        }


        //Treeview parameterfa
        private void treeView_A_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only direct children of a node named "Parameters" with non-empty text may stay
            // checked; any other node is unchecked at once. Setting Checked raises AfterCheck
            // again, but that call sees Checked false and changes nothing.
            if (e.Node.Parent == null || e.Node.Parent.Text != "Parameters" || e.Node.Text == "")
            {
                if (e.Node.Checked)
                {
                    e.Node.Checked = false;
                }
            }
        }
        /// <summary>
        /// Applies the same checking rule as treeView_A_AfterCheck to the second tree.
        /// </summary>
        private void treeView_B_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Parent == null || e.Node.Parent.Text != "Parameters" || e.Node.Text == "")
            {
                if (e.Node.Checked)
                {
                    e.Node.Checked = false;
                }
            }
        }

        //IDN keresése a paraméterlistábban
        private int getParamIndexOnList(List<tSoEParam> pList, ushort idn)
        {
            // Linear search that returns the first index whose parameter has the IDN, skipping
            // null entries. Returns -1 when nothing matches, including for an empty list.
            for (int i = 0; i < pList.Count; i++)
            {
                if (pList[i] != null && pList[i].GetIDNNum() == idn)
                {
                    return i;
                }
            }
            return -1;
        }
        //Byteokból paramétereket hoz létre
        public static List<string> byteTo_SoE_Str(byte[] bArray, uint attrValue)
        {
            //AT Byte dekódolása, a length értéke kell
            //Ez alapján hozza létre a Data objektumot
            try
            {
                // The attribute is built from the four bytes of attrValue in BitConverter's byte
                // order. indxByte is passed by ref to both constructors, so whatever the attribute
                // constructor leaves in it reaches the tData constructor.
                int indxByte = 0;
                tData rDataSoE;
                tAttr attrSoE = new tAttr(BitConverter.GetBytes(attrValue), 0, ref indxByte);

                // DataLen of 4 or more selects the tData constructor without an explicit length;
                // smaller values pass the attribute's DataObjectLen instead.
                if ((int)attrSoE.DataLen >= 4)
                {
                    rDataSoE = new tData(bArray, 0, ref indxByte);
                }
                else
                {
                    rDataSoE = new tData(bArray, attrSoE.DataObjectLen, 0, ref indxByte);
                }
                // Any exception from either constructor or from GetData makes the method return
                // null instead of a list.
                return rDataSoE.GetData(attrSoE);
            }
            catch
            { return null; }
        }
        //SoE Paraméterből Parancsok
        public static bool soeParamToInitCmd(tSoEParam iParam, Transitions iTransiton, out MBDataHeader oHead, out byte[] oData)
        {
            // Builds one SoE parameter-write mailbox header for the parameter's IDN, with the
            // transition stored in ExtraFlag and the value element as request flag. The value
            // bytes are returned as the data. On any exception the out values become an empty
            // header and null, since C# requires them assigned, and false is returned.
            try
            {
                oHead = new MBDataHeader();
                oHead.Index = iParam.GetIDNNum();
                oHead.SubIndex = 0x0000;
                oHead.MailType = (byte)MailTypes.ECT_MBXPROT_SOE;
                oHead.ExtraFlag = (byte)iTransiton;
                oHead.Service = (byte)MBoxSoE.ServiceChannel.Parameter_Write_Request;
                oHead.OpCode = (byte)MBoxSoE.OpCodes.Parameter_Write;
                oHead.Flag = (byte)attrReq.Value | 0x00;
                oHead.ListIndex = 0x00;

                oData = iParam.GetDataByte2(attrReq.Value);
                return true;

            }
            catch
            {
                oHead = new MBDataHeader();
                oData = null;
                return false;
            }
        }
        /// <summary>
        /// The init-command helpers rely on a fixed child order under a command node: protocol at
        /// 0, transition at 1, value at 3. A node with too few children makes the indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private TreeNode getNode_InitCmdTransition(TreeNode tN)
        {
            return tN.Nodes[1];
        }
        private TreeNode getNode_InitCmdProtocol(TreeNode tN)
        {
            return tN.Nodes[0];
        }
        private TreeNode getNode_InitCmdValue(TreeNode tN)
        {
            return tN.Nodes[3];
        }
        //Melyik node az érték node?
        private TreeNode getNode_SoEValue(TreeNode _tN)
        {
            // SoE parameter nodes hold the attribute at child 0 and the value at child 1.
            return _tN.Nodes[1];
        }
        private TreeNode getNode_SoEAttr(TreeNode _tN)
        {
            return _tN.Nodes[0];
        }

        private TreeNode getNode_CoEValue(TreeNode _tN)
        {
            // CoE nodes hold the type at child 0 and the value at child 1.
            return _tN.Nodes[1];
        }
        private TreeNode getNode_CoEType(TreeNode _tN)
        {
            return _tN.Nodes[0];
        }

        //Init parancsok és adatok összevetése
        public bool initCmdHead_Compare(MBDataHeader A, MBDataHeader B)
        {
            // Headers match when ExtraFlag, MailType, OpCode and Service are equal; Index,
            // SubIndex, Flag and ListIndex are not compared.
            if (A.ExtraFlag == B.ExtraFlag &&
               A.MailType == B.MailType &&
               A.OpCode == B.OpCode &&
               A.Service == B.Service)
            { return true; }
            else return false;
        }
        /// <summary>
        /// Returns true only when both arrays have the same length and agree from the start index
        /// on; listType skips the first four bytes. The scan stops at the first mismatch, so the
        /// index falls short of the length. For example, {1,2,3} against {1,2,4} stops at 2, which
        /// is not 3, giving false. With listType, arrays shorter than four bytes never match their
        /// length check, so even identical short arrays compare unequal.
        /// </summary>
        public static bool initCmdData_Compare(byte[] A, byte[] B, bool listType)
        {
            //Seeking non-equal item. If found --> change value to NOK.
            int lIndx = listType == false ? 0 : 4;

            while (lIndx < A.Length && lIndx < B.Length)
            {
                if (A[lIndx] == B[lIndx])
                {
                    lIndx++;
                    continue;
                }
                break;
            }

            //If valid difference, the two array have different length or comparing break was invalid
            if (lIndx != A.Length || lIndx != B.Length)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Compares only bits 0 to 4 of ExtraFlag (masks 0x1E and 0x01), so higher bits are
        /// ignored. For example, 0x2C and 0x0C both give 0x0C and 0, and compare equal.
        /// </summary>
        private bool initCmdTran_Compare(MBDataHeader A, MBDataHeader B)
        {
            if ((A.ExtraFlag & 0x1E) == (B.ExtraFlag & 0x1E) && (A.ExtraFlag & 0x01) == (B.ExtraFlag & 0x01))
            {
                return true;
            }
            else return false;
        }


        //Use cloning for project tSoEParams in order to leave ECAT objects alive
        private List<object> CloneAndConvertToObjList(SortedList<ushort, tSoEParam> iParList)
        {
            // Returns the clones as objects in ascending IDN order, all or nothing. A null list, a
            // Clone returning null, or any exception yields null instead of a partial list.
            try
            {
                tSoEParam lPar = null;
                if (iParList != null)
                {
                    List<object> lOParList = new List<object>();

                    foreach (tSoEParam par in iParList.Values)
                    {
                        if ((lPar = par.Clone()) != null)
                        {
                            lOParList.Add(lPar);
                        }
                        else
                        {
                            return null;
                        }
                    }
                    return lOParList;
                }
                else return null;
            }
            catch
            {
                return null;
            }

        }

        //Frissít mindkét fát
        private void RefreshAll()
        {
            // Each side's tree is rebuilt only while its listsOk flag is set, from that side's
            // stored parameters, file data and init commands.
            if (listsOk_A)
                fillTreeView(treeView_A, paramObjList_A, fileInfo_A, fileComment_A, deviceIdentifier_A, initCmdHeads_A, initCmdDatas_A,
                     mailProt_A, sourceType_A);
            if (listsOk_B)
                fillTreeView(treeView_B, paramObjList_B, fileInfo_B, fileComment_B, deviceIdentifier_B, initCmdHeads_B, initCmdDatas_B,
                     mailProt_B, sourceType_B);
        }


        //Node-ok a kapcsolati beállításokhoz
        private TreeNode fillDeviceSettings(Slave iSl)
        {
            // Builds a display tree "Settings" whose children are Process data, PLC Mapping,
            // Timeouts and DC, in that order. A null slave gives a single "Settings (Slave NULL)"
            // node, and any exception gives a "Settings (CATCH)" node.
            try
            {
                if (iSl != null)
                {
                    //Process data element
                    TreeNode lNode_Index = new TreeNode("Process data");

                    // Every nested list is null-checked, so a missing level just leaves its parent
                    // node without children.
                    if (iSl.fmmu != null)
                    {
                        foreach (FMMU lFmmu in iSl.fmmu)
                        {
                            TreeNode lNode_Fmmu = new TreeNode("FMMU " + lFmmu.name);


                            if (lFmmu.sm != null)
                            {
                                foreach (SM lSm in lFmmu.sm)
                                {
                                    TreeNode lNode_SmEntry = new TreeNode("SM" + lSm.smid + " " + lSm.name);

                                    if (lSm.pdos != null)
                                    {
                                        foreach (PDO lPdo in lSm.pdos)
                                        {
                                            // The SoE flag comes from the slave's mailbox protocol
                                            // bits. PDO indexes are formatted with isPdo true and
                                            // their entries with isPdo false.
                                            TreeNode lNode_PdoEntry = new TreeNode(indexToString(lPdo.index, true, (iSl.mailProt & MailProt.SOE) == MailProt.SOE) + " " + "(" + lPdo.name + ")");

                                            if (lPdo.entries != null)
                                            {
                                                foreach (Entry lEntry in lPdo.entries)
                                                {
                                                    TreeNode lNode_EntryEntry = new TreeNode(indexToString(lEntry.index, false, (iSl.mailProt & MailProt.SOE) == MailProt.SOE) + " " + "(" + lEntry.name + ")");

                                                    lNode_PdoEntry.Nodes.Add(lNode_EntryEntry);
                                                }
                                            }

                                            lNode_SmEntry.Nodes.Add(lNode_PdoEntry);
                                        }
                                    }

                                    lNode_Fmmu.Nodes.Add(lNode_SmEntry);
                                }
                            }

                            lNode_Index.Nodes.Add(lNode_Fmmu);
                        }
                    }

                    //Extra array
                    if (iSl.extraSM != null && iSl.extraSM.Count > 0)
                    {
                        // The ExtraSM branch is added under Process data only when extraSM is
                        // non-null and non-empty.
                        TreeNode lNode_EsmElement = new TreeNode("ExtraSM");
                        foreach (var item in iSl.extraSM)
                        {
                            TreeNode lNode_SmEntry = new TreeNode("SM" + item.smid + " " + item.name);

                            if (item.pdos != null)
                            {
                                foreach (var pdo in item.pdos)
                                {
                                    TreeNode lNode_PdoEntry = new TreeNode(indexToString(pdo.index, true, (iSl.mailProt & MailProt.SOE) == MailProt.SOE) + " " + "(" + pdo.name + ")");

                                    if (pdo.entries != null)
                                    {
                                        foreach (var entry in pdo.entries)
                                        {
                                            TreeNode lNode_EntryEntry = new TreeNode(indexToString(entry.index, false, (iSl.mailProt & MailProt.SOE) == MailProt.SOE) + " " + "(" + entry.name + ")");

                                            lNode_PdoEntry.Nodes.Add(lNode_EntryEntry);
                                        }
                                    }

                                    lNode_SmEntry.Nodes.Add(lNode_PdoEntry);
                                }
                            }

                            lNode_EsmElement.Nodes.Add(lNode_SmEntry);
                        }

                        lNode_Index.Nodes.Add(lNode_EsmElement);
                    }


                    //PLC mapping element
                    TreeNode lNode_PLCElement = new TreeNode("PLC Mapping");

                    if (iSl.EntryConData != null)
                    {
                        foreach (tEntConnect lEnCon in iSl.EntryConData)
                        {
                            // The text shows the index as four hex digits and the subindex as two.
                            // The child nodes list the raw field values through their default
                            // ToString.
                            TreeNode lNode_PlcEntry = new TreeNode("ConnData1 " + "(0x" + lEnCon.entryIndex.ToString("X4") + ":" + lEnCon.entrySubindex.ToString("X2"));

                            lNode_PlcEntry.Nodes.Add("entryIndex " + lEnCon.entryIndex);
                            lNode_PlcEntry.Nodes.Add("entrySubindex " + lEnCon.entrySubindex);
                            lNode_PlcEntry.Nodes.Add("entryIndexGroup " + lEnCon.entryIndexGroup);
                            lNode_PlcEntry.Nodes.Add("type " + lEnCon.type);
                            lNode_PlcEntry.Nodes.Add("targetOffs " + lEnCon.targetOffs);
                            lNode_PlcEntry.Nodes.Add("bitLen " + lEnCon.bitLen);
                            lNode_PlcEntry.Nodes.Add("sourceOffs " + lEnCon.sourceOffs);

                            lNode_PlcEntry.Nodes.Add("continous " + lEnCon.continous);
                            lNode_PlcEntry.Nodes.Add("continous " + lEnCon.continous);
                            lNode_PlcEntry.Nodes.Add("continous " + lEnCon.continous);
                            lNode_PlcEntry.Nodes.Add("NCDataGroupElement");

                            lNode_PLCElement.Nodes.Add(lNode_PlcEntry);
                        }
                    }


                    //Distributed clock element
                    TreeNode lNode_DcElement = new TreeNode("DC");

                    // dcConf is read only when dcSyncUsed is set; otherwise the DC node stays
                    // childless and gets " (Not used!)" appended to its text.
                    if (iSl.dcSyncUsed)
                    {
                        lNode_DcElement.Nodes.Add("Name " + iSl.dcConf.name);
                        lNode_DcElement.Nodes.Add("Description " + iSl.dcConf.description);
                        lNode_DcElement.Nodes.Add("Activate " + "0x" + iSl.dcConf.assignActivate.ToString("X4"));
                        lNode_DcElement.Nodes.Add("cycleT0 " + iSl.dcConf.cycleT0);
                        lNode_DcElement.Nodes.Add("factorTimeT0 " + iSl.dcConf.factorTimeT0);
                        lNode_DcElement.Nodes.Add("shiftT0 " + iSl.dcConf.shiftT0);
                        lNode_DcElement.Nodes.Add("factorShTimeT0 " + iSl.dcConf.factorShTimeT0);
                        lNode_DcElement.Nodes.Add("cycleT1 " + iSl.dcConf.cycleT1);
                        lNode_DcElement.Nodes.Add("factorTimeT1 " + iSl.dcConf.factorTimeT1);
                        lNode_DcElement.Nodes.Add("shiftT1 " + iSl.dcConf.shiftT1);
                        lNode_DcElement.Nodes.Add("factorShTimeT1 " + iSl.dcConf.factorShTimeT1);
                    }
                    else
                    {
                        lNode_DcElement.Text += " (Not used!)";
                    }

                    //Time limits element
                    TreeNode lNode_Timeouts = new TreeNode("Timeouts");
                    // time is dereferenced without a null check, so a null there reaches the catch
                    // and yields the "Settings (CATCH)" node.
                    lNode_Timeouts.Nodes.Add("PreOp " + iSl.time.PreOp + " ms");
                    lNode_Timeouts.Nodes.Add("SafeOp " + iSl.time.SafeOp + " ms");
                    lNode_Timeouts.Nodes.Add("BackInit " + iSl.time.BackInit + " ms");
                    lNode_Timeouts.Nodes.Add("BackSafeOp " + iSl.time.BackSafeOp + " ms");
                    lNode_Timeouts.Nodes.Add("MBox Request " + iSl.time.Req + " ms");
                    lNode_Timeouts.Nodes.Add("MBox Response " + iSl.time.Res + " ms");

                    //Summary
                    return new TreeNode("Settings")
                    {
                        Nodes =
                    {
                        lNode_Index,
                        lNode_PLCElement,
                        lNode_Timeouts,
                        lNode_DcElement
                    }
                    };
                }
                else return new TreeNode("Settings (Slave NULL)");

            }
            catch
            {
                return new TreeNode("Settings (CATCH)");
            }
        }

        //Indexből megfelelő nodeéry
        public string indexToString(uint index, bool isPdo, bool isSoe)
        {
            // Any exception, such as one from tIDN, returns the text "Error" instead of an index.
            try
            {
                if (isSoe)
                {
                    if (isPdo)
                    {
                        #region Maszkolás
                        // The 0x8FFF mask keeps the IDN bits and bits 12 to 14 become a letter
                        // counted from 'A'. For example, index 0x1005 gives IDN 0x0005 and DrNum
                        // 1, so the IDN text followed by "(B)".
                        ushort IDN = (ushort)(index & 0x8FFFu);
                        tIDN lIdn = new tIDN(IDN);
                        ushort DrNum = (ushort)((index & 0x7000) >> 12);
                        #endregion

                        return lIdn.IDN_txt + "(" + (char)(0x41 + DrNum) + ")";
                    }
                    else
                    {
                        // The cast to ushort drops any bits above bit 15 before formatting.
                        return new tIDN((ushort)index).IDN_txt;
                    }
                }
                else
                {
                    // Non-SoE indexes print as "0x" plus at least four hex digits, e.g. 0x1A00
                    // gives "0x1A00"; values above 0xFFFF print more digits.
                    return "0x" + index.ToString("X4");
                }
            }
            catch
            {
                return "Error";
            }
        }


        //Choosing what the copy procedure has to copy
        private bool chooseCopyItems(bool sourceSLAVE, bool targetSLAVE, Slave sourceSlRef, Slave targetSlRef,
                        out bool oCopyParams, out bool oCopyStartup, out bool oCopyPdo, out bool oCopyMapping, out bool oCopyTimeout, out bool oCopyDcSync)
        {
            // All outputs start false and are overwritten only when the dialog returns OK. Cancel
            // or an exception therefore leaves every copy option off and returns false.
            oCopyParams = false;
            oCopyStartup = false;
            oCopyPdo = false;
            oCopyMapping = false;
            oCopyTimeout = false;
            oCopyDcSync = false;
            ParamCompareChoice fChoice = null;
            try
            {
                fChoice = new ParamCompareChoice();

                #region Paraméterek
                // Parameter copy needs a target that is a device and is connected; the text
                // argument is the reason shown when an option is disabled.
                if (targetSLAVE)
                {
                    if (targetSlRef.Connected)
                    {
                        fChoice.EnaCopyParam(true, "");
                    }
                    else
                    {
                        fChoice.EnaCopyParam(false, "N/A: Target not connected!");
                    }
                }
                else
                {
                    fChoice.EnaCopyParam(false, "N/A: Target not a device!");
                }
                #endregion

                #region Indítóparancsok
                // Startup commands need only the target to be a device.
                if (targetSLAVE)
                {
                    fChoice.EnaCopyStartup(true, "");
                }
                else
                {
                    fChoice.EnaCopyStartup(false, "N/A: Target not a device!");
                }
                #endregion

                #region Mapping beállítás
                if (targetSLAVE && sourceSLAVE)
                {
                    // PDO mapping is offered only between two devices for which PdoSettingIsEqual
                    // reports a difference.
                    if (Slave.PdoSettingIsEqual(sourceSlRef, targetSlRef) == false)
                    {
                        fChoice.EnaCopyPdo(true, "");
                    }
                    else
                    {
                        fChoice.EnaCopyPdo(false, "N/A: Mapping is the same!");
                    }
                }
                else
                {
                    fChoice.EnaCopyPdo(false, "N/A: Applicable only on devices!");
                }
                #endregion

                #region PLC mapping beállítás
                // PLC mapping, DC sync and timeouts each require both sides to be devices.
                if (targetSLAVE && sourceSLAVE)
                {
                    fChoice.EnaCopyPlcMap(true, "");
                }
                else
                {
                    fChoice.EnaCopyPlcMap(false, "N/A: Applicable only on devices!");
                }
                #endregion

                #region DC Sync beállítás
                if (targetSLAVE && sourceSLAVE)
                {
                    fChoice.EnaCopyDcSync(true, "");
                }
                else
                {
                    fChoice.EnaCopyDcSync(false, "N/A: Applicable only on devices!");
                }
                #endregion

                #region Időkorlátok beállítása
                if (targetSLAVE && sourceSLAVE)
                {
                    fChoice.EnaCopyTimeouts(true, "");
                }
                else
                {
                    fChoice.EnaCopyTimeouts(false, "N/A: Applicable only on devices!");
                }
                #endregion

                // Centers the dialog over the form in screen coordinates. For example, a form at X
                // 100 and 800 wide with a 400-wide dialog gives 100 + 400 - 200 = 300.
                fChoice.Location = new Point(this.Location.X + (this.Width / 2) - (fChoice.Width / 2), this.Location.Y + (this.Height / 2) - (fChoice.Height / 2));

                // The result getters are read here, before the finally block disposes the dialog.
                if (fChoice.ShowDialog() == DialogResult.OK)
                {
                    oCopyParams = fChoice.getCopyParams;
                    oCopyStartup = fChoice.getCopyStartup;
                    oCopyPdo = fChoice.getCopyPdo;
                    oCopyMapping = fChoice.getCopyPlcMap;
                    oCopyTimeout = fChoice.getCopyTimeout;
                    oCopyDcSync = fChoice.getCopyDcSync;
                    return true;
                }
                else return false;
            }
            catch (Exception ex)
            {
                // The error box is owned by this form and shows code 0xC111 with the exception
                // message.
                VELRETORMessageBox.Show(
                    this,
                    string.Concat(ZentaDex_Resource.SOE_ERR_ERRORCODE, " ", "0xC111", "\n", ex.Message),
                    CommonText.TextError,
                    VELRETORMessageBoxButtons.OK,
                    VELRETORMessageBoxIcon.Error,
                    VELRETORMessageBoxDefaultButton.Button1);

                return false;
            }
            finally
            {
                // The dialog is disposed on every return, including after an exception.
                if (fChoice != null)
                    fChoice.Dispose();
            }
        }


        //Pdo, Sm mapping szerinti eltérés kereső
        private bool seekFmmuSmDifference(Slave sl1, Slave sl2)
        {
            // Returns true when the FMMU counts differ or any FMMU pair at the same position has a
            // different SM count. Only counts are compared, never contents. Any exception, such as
            // a null list, counts as a difference and returns true.
            try
            {
                if (sl1.fmmu.Count == sl2.fmmu.Count)
                {
                    for (int i = 0; i < sl1.fmmu.Count; i++)
                    {
                        if (sl1.fmmu[i].sm.Count != sl2.fmmu[i].sm.Count)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return true;
            }

        }

        /// <summary>
        /// Toggles the settings panel. When shown, the panel is centered using the form's Width and
        /// Height and the button stays down; when hidden, the button goes back up.
        /// </summary>
        private void velretorButton_Settings_Click(object sender, EventArgs e)
        {
            if (nctPanel_Settings.Visible)
            {
                nctPanel_Settings.Visible = false;
                nctButton_Settings.ButtonState = VELRETORButton.tButtonState.Up;
            }
            else
            {
                nctPanel_Settings.Location = new Point((Width / 2) - (nctPanel_Settings.Width / 2), (Height / 2) - (nctPanel_Settings.Height / 2));
                nctPanel_Settings.Visible = true;
                nctButton_Settings.ButtonState = VELRETORButton.tButtonState.StayDown;
            }
        }

        /// <summary>
        /// Exports side B as a .par file whose startup commands are rebuilt from the IDN list of
        /// parameter 18. It first points the shared _Temp fields, which copyParams also reads, at
        /// side B's data.
        /// </summary>
        private void CreateStartupSoE()
        {
            string res = "";

            List<tSoEParam> tParListSoE_Temp = new List<tSoEParam>();
            FileDialogSaveNew sd = new FileDialogSaveNew();
            sd.Filter = "(*.par)|*.par";

            //Beállítások
            paramObjList_Temp = paramObjList_B;
            initCmdDatas_Temp = initCmdDatas_B;
            initCmdHeads_Temp = initCmdHeads_B;
            fileComment_Temp = fileComment_B;
            fileInfo_Temp = fileInfo_B;
            deviceIdentifier_Temp = deviceIdentifier_B;
            sourceType_Temp = sourceType_B;
            mailProt_Temp = mailProt_B;


            try
            {
                // Only the SoE mailbox protocol is exported; anything else shows an error and
                // returns.
                if ((mailProt_Temp & MailProt.SOE) == MailProt.SOE)
                {
                    //Addig nem szabad mentenij, amíg nincs drivetype, device name
                    //A File infoba az kerül: program neve + mikor(év, hónap, nap)
                    List<string> fInfo = new List<string>();
                    // File info keeps every line but the last and adds a line with the current
                    // time followed by the old last line in parentheses. For example, {"a","b"}
                    // becomes {"a", "Date of export: <now> (b)"}. An empty list stays empty: the
                    // loop bound is -1 and the append is skipped.
                    for (int i = 0; i < fileInfo_Temp.Count - 1; i++) { fInfo.Add(fileInfo_Temp[i]); };
                    if (fileInfo_Temp.Count > 0)
                        fInfo.Add("Date of export: " + DateTime.Now + " (" + fileInfo_Temp[fileInfo_Temp.Count - 1] + ")");

                    // The cast throws for any entry that is not a tSoEParam, which reaches the
                    // outer catch.
                    foreach (object obj in paramObjList_Temp) tParListSoE_Temp.Add((tSoEParam)obj);

                    tSoEParam s18;

                    // The startup list comes from the parameter whose IDN number is 18; without it
                    // nothing is saved.
                    if ((s18 = tParListSoE_Temp.Find(rPar => rPar.GetIDNNum() == 18)) != null)
                    {
                        #region Config Startup
                        //Startup parancs objektumok létrehozása S18 alapján
                        initCmdHeads_Temp = new List<MBDataHeader>();
                        // The shared _Temp command lists are replaced here, so an early return
                        // below leaves them holding only the commands built so far.
                        initCmdDatas_Temp = new List<byte[]>();

                        tSoEParam tParData;

                        // Each listed IDN must exist among the parameters and have its value
                        // element ready. The first one that fails shows an error and stops the
                        // export before the save dialog.
                        foreach (ushort idn in s18.GetIDNList())
                        {
                            if ((tParData = tParListSoE_Temp.Find(lIdn => lIdn.GetIDNNum() == idn)) != null)
                            {
                                // AttrRdy must contain every bit of attrReq.Value for the value
                                // bytes to be read.
                                if ((tParData.AttrRdy & attrReq.Value) == attrReq.Value)
                                {
                                    byte[] lData = tParData.GetDataByte2(attrReq.Value);

                                    // Same header layout as soeParamToInitCmd, except that
                                    // ExtraFlag is the fixed 0x0C instead of a caller-given
                                    // transition.
                                    MBDataHeader beallMB = new MBDataHeader();//mailbox
                                    beallMB.Index = tParData.GetIDNNum();
                                    beallMB.SubIndex = 0x00;
                                    beallMB.Service = (byte)MBoxSoE.ServiceChannel.Parameter_Write_Request;
                                    beallMB.OpCode = (byte)MBoxSoE.OpCodes.Parameter_Write;
                                    beallMB.Flag = (byte)attrReq.Value | 0x00;
                                    beallMB.MailType = (byte)MailTypes.ECT_MBXPROT_SOE;
                                    beallMB.ExtraFlag = 0x0C;

                                    initCmdHeads_Temp.Add(beallMB);
                                    initCmdDatas_Temp.Add(lData);
                                }
                                else
                                {
                                    VELRETORMessageBox.Show(
                                        this,
                                        "Nincs az IDN-nek értéke: " + tParData.IDN,
                                        CommonText.TextError,
                                        VELRETORMessageBoxButtons.OK,
                                        VELRETORMessageBoxIcon.Error,
                                        VELRETORMessageBoxDefaultButton.Button1);

                                    return;
                                }
                            }
                            else
                            {
                                VELRETORMessageBox.Show(
                                    this,
                                    "Nincs ilyen IDN a paraméterek között!",
                                    CommonText.TextError,
                                    VELRETORMessageBoxButtons.OK,
                                    VELRETORMessageBoxIcon.Error,
                                    VELRETORMessageBoxDefaultButton.Button1);
                                return;
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        VELRETORMessageBox.Show(
                                this,
                                "Nincs S18!",
                                CommonText.TextError,
                                VELRETORMessageBoxButtons.OK,
                                VELRETORMessageBoxIcon.Error,
                                VELRETORMessageBoxDefaultButton.Button1);
                        return;
                    }
                    // Cancelling the save dialog returns without a message. An empty result from
                    // TextFileSave is treated as success; any other text is shown with the export
                    // error resource.
                    if (sd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        //Bool for CustomPLC loading
                        res = MailSoE.TextFileSave(
                             sd.FileName,
                            fInfo,
                            fileComment_Temp,
                            tParListSoE_Temp,
                            true,
                            -1,
                            initCmdHeads_Temp,
                            initCmdDatas_Temp
                        );

                        if (res != "")
                        {
                            VELRETORMessageBox.Show(
                                null,
                                res + "\n" + ZentaDex_Resource.SOE_ERR_EXPORT,
                                CommonText.TextError,
                                VELRETORMessageBoxButtons.OK,
                                VELRETORMessageBoxIcon.Error,
                                VELRETORMessageBoxDefaultButton.Button1);
                        }
                        else
                        {
                            VELRETORMessageBox.Show(
                                null,
                                ZentaDex_Resource.SOE_MSG_EXPORT,
                                CommonText.TextWarning,
                                VELRETORMessageBoxButtons.OK,
                                VELRETORMessageBoxIcon.Information,
                                VELRETORMessageBoxDefaultButton.Button1);
                        }

                        return;
                    }
                    return;
                }
                else
                {
                    VELRETORMessageBox.Show(
                            this,
                            "Nem SoE!",
                            CommonText.TextError,
                            VELRETORMessageBoxButtons.OK,
                            VELRETORMessageBoxIcon.Error,
                            VELRETORMessageBoxDefaultButton.Button1);
                    return;
                }
                VELRETORMessageBox.Show(
                        this,
                        "Ismeretlen hiba!",
                        CommonText.TextError,
                        VELRETORMessageBoxButtons.OK,
                        VELRETORMessageBoxIcon.Error,
                        VELRETORMessageBoxDefaultButton.Button1);
            }
            catch
            {
                // Any exception in the export ends here with a generic error message; the _Temp
                // fields keep whatever they were set to before it.
                VELRETORMessageBox.Show(
                        this,
                        "Legkülső catch-re futottunk!",
                        CommonText.TextError,
                        VELRETORMessageBoxButtons.OK,
                        VELRETORMessageBoxIcon.Error,
                        VELRETORMessageBoxDefaultButton.Button1);
            }
        }

    }
}
