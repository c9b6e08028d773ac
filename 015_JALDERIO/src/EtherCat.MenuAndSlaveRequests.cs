/*
 * Manages the EtherCAT window's menu commands and the requests it makes on individual slaves. Menu
 * and button handlers mostly record a requested bus state in reqState, or set flags such as
 * restart, reScan and errStChAck, after checking user permissions and whether the machine is
 * switched on. Per-slave requests (disable, detach, delete, boot) change the Slave object, refresh
 * its tree node and push the new mode through SlaveSettings.SetSlaveMode by physical number. Copy
 * mode is shared state: copyActive and settingSourceSlave are always set together by
 * SlaveSettingsCopyToggle, which recolours the tree, and most other handlers switch it off before
 * doing their own work. Device comments are saved to and loaded from a text file keyed by vendor,
 * product, revision and serial number, and drive backup runs on a worker thread started by
 * SaveBackupDriveFiles_Init.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using MiriRel;
using JALDERIO.ECAT;

using AlnoTo.Direct.EtherCAT;

using System.IO;
using System.Threading;


using JALDERIO.DriveWizard;

namespace JALDERIO
{
    public partial class EtherCat : TouchForm
    {
        /// <summary> Menu config view
        /// </summary>
        /// 
        private void menuViewConfig_Command_XXX()
        {
            // Permission level 0 is required; without it the command does nothing at all.
            if (GalveNia.CUser.GetPermissions(this, 0))
            {
                // The drive wizard window is created once and reused until it has been disposed,
                // so its parent wiring below happens only on creation.
                if (dwWin == null || dwWin.DisposedForm)
                {
                    dwWin = new DriveWizardWindow();

                    // "END" key bug fix-------
                    // access all other  NCTForms from start window and
                    // register my self in other forms
                    if (softkeyForm != null)
                    {
                        softkeyForm.AddNctForm(dwWin);
                    }
                    //------------------------
                    dwWin.FatherForm = GetThisForm;
                    // The child's softkey menu is pointed at this form, panel and active menu,
                    // which links it back to this window's menu.
                    dwWin.skeyAllMenu.ParentForm = GetThisForm;
                    dwWin.skeyAllMenu.ParentPanel = GetThisPanel;
                    dwWin.skeyAllMenu.ParentMenu = skeyAllMenu.ActiveMenu;
                    dwWin.TopMost = true;
                }
                // Init gets the whole tree view when a node is selected and null otherwise.
                if (tVSlaves.SelectedNode != null)
                {
                    dwWin.Init(tVSlaves); 
                }
                else
                {
                    dwWin.Init(null);
                }

                // Modal, so this handler blocks until the wizard is closed.
                dwWin.ShowDialog();

            }
        }





        /// <summary>
        /// Same lazy create-and-reuse pattern as the drive wizard, but it opens the parameter
        /// compare window instead.
        /// </summary>
        private void menuViewConfig_Command()
        {
            if (GalveNia.CUser.GetPermissions(this, 0))
            {
                if (confViewWin == null || confViewWin.DisposedForm)
                {
                    confViewWin = new JALDERIO.ECAT.ParamCompare();

                    // "END" key bug fix-------
                    // access all other  NCTForms from start window and
                    // register my self in other forms
                    if (softkeyForm != null)
                    {
                        softkeyForm.AddNctForm(confViewWin);
                    }
                    //------------------------
                    confViewWin.FatherForm = GetThisForm;
                    confViewWin.skeyAllMenu.ParentForm = GetThisForm;
                    confViewWin.skeyAllMenu.ParentPanel = GetThisPanel;
                    confViewWin.skeyAllMenu.ParentMenu = skeyAllMenu.ActiveMenu;
                    confViewWin.TopMost = true;

                    // The two refresh callbacks are bound to the mailbox and startup views only
                    // when the window is created; a reused window keeps the delegates from its
                    // first creation.
                    confViewWin.refreshConfigView = new JALDERIO.ECAT.ParamCompare.refreshDelegate(mailBoxWin1.GetRefreshConfigView);
                    confViewWin.refreshStartupView = new JALDERIO.ECAT.ParamCompare.refreshDelegate(startupView1.refreshStartupView);
                }
                if (tVSlaves.SelectedNode != null)
                {
                    confViewWin.Init(tVSlaves); 
                }
                else
                {
                    confViewWin.Init(null);
                }

                // Modal; control returns here only after the compare window closes.
                confViewWin.ShowDialog();

            }
        }

        delegate void ThreadDelegateWithStringParameter(string param);

        /// <summary>
        /// Writes DeviceComments.txt in the device path when at least one slave has comments, and
        /// deletes the file otherwise, so comments that were removed are not loaded again. Each
        /// block is a dashed line, a 32-character key, a dashed line, a blank line, the comment
        /// lines and a blank line. EcatDeviceComments_Load reads exactly this layout.
        /// </summary>
        private void EcatDeviceComments_Save(List<Slave> slList)
        {
            try
            {
                // The check runs on slList, but the loop below writes from the slaves field.
                if (slList.FindIndex(lSl => lSl.commentList != null && lSl.commentList.Count > 0) > -1)
                {
                    // A missing device directory ends the save silently, with no message and no
                    // file.
                    if (!Directory.Exists(Config.PathECATDevice))
                    {
                        return;
                    }
                    // FileMode.Create truncates any existing file, so the file always holds the
                    // full current set of comments.
                    using (NCTFileStream fs = new NCTFileStream(Config.PathECATDevice + "DeviceComments.txt", FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            // The loader rejects any file whose version value is not "1", so this
                            // header must change together with the loader.
                            sw.WriteLine("CommentFileVersion=1");
                            sw.WriteLine("");

                            foreach (Slave sl in slaves)
                            {
                                if (sl.commentList != null && sl.commentList.Count > 0)
                                {
                                    sw.WriteLine("--------------------------------");
                                    // The key is four 8-digit uppercase hex numbers with no
                                    // separators, followed by " - " and the name. For example,
                                    // vendId 0x2, prodCode 0x1A, revNum 0x10000 and serNum 0 give
                                    // 000000020000001A0001000000000000. The loader parses only the
                                    // first 32 characters and ignores the name.
                                    sw.WriteLine(sl.vendId.ToString("X8") + sl.prodCode.ToString("X8") + sl.revNum.ToString("X8") + sl.serNum.ToString("X8") + " - " + sl.name);
                                    sw.WriteLine("--------------------------------");
                                    sw.WriteLine("");
                                    foreach (string cl in sl.commentList)
                                    {
                                        sw.WriteLine(cl);
                                    }
                                    // This trailing blank line is the one the loader strips from
                                    // the end of each comment list.
                                    sw.WriteLine("");
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any failure while deleting is swallowed, so an old file can remain.
                    if (File.Exists(Config.PathECATDevice + "DeviceComments.txt"))
                    {
                        try
                        {
                            File.Delete(Config.PathECATDevice + "DeviceComments.txt");
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
                // Any exception during the save is reported as an event message with code 0xC151
                // rather than rethrown.
                CMessages.SetMsgFromCSharp(
                    MiriRel.CMessages.NCCMD.NCCMD_EVENT, MiriRel.CMessages.NCTOOL.NCEOL_SWITCH, 166, 0, 0, 0, 0.0, "Comment saving failed! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC151");
            }

        }

        /// <summary>
        /// Parses the file written by EcatDeviceComments_Save and assigns each comment block to the
        /// slave in slList whose vendor, product, revision and serial number all match. Blocks with
        /// no matching slave are read and dropped. A missing file leaves every slave unchanged.
        /// </summary>
        private static void EcatDeviceComments_Load(List<Slave> slList)
        {
            try
            {
                string fileName;
                string line;
                List<string> comments = new List<string>();
                if (File.Exists(fileName = Config.PathECATDevice + "DeviceComments.txt"))
                {
                    Slave sl;
                    using (NCTFileStream fs = new NCTFileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (StreamReader sr = new StreamReader(fs, System.Text.Encoding.UTF8))
                        {
                            // Skips lines until the version header. If the file ends first, line
                            // is null and the StartsWith call throws into the catch below.
                            do line = sr.ReadLine();
                            while (!line.StartsWith("CommentFileVersion"));
                            // The value is the text after the first '=', so "CommentFileVersion=1"
                            // gives "1". Any other version stops loading, and no slave is changed.
                            if (line.Substring(line.IndexOf("=") + 1) != "1")
                            {
                                return;
                            }
                            // Advances to the first dashed separator. A file with a header but no
                            // blocks returns here.
                            do line = sr.ReadLine();
                            while ((line != null) && (line != "--------------------------------"));
                            if (line == null)
                            {
                                return;
                            }
                            do
                            {
                                // Blank lines between blocks are skipped, so the next non-empty
                                // line is expected to be a key line.
                                do line = sr.ReadLine();
                                while ((line != null) && (line == ""));
                                if (line == null)
                                {
                                    return;
                                }
                                // Fixed 8-character hex fields: characters 0–7 are the vendor id,
                                // 8–15 the product code, 16–23 the revision and 24–31 the serial
                                // number. A shorter or non-hex line throws into the catch.
                                uint vid = Convert.ToUInt32(line.Substring(0, 8), 16);
                                uint pid = Convert.ToUInt32(line.Substring(8, 8), 16);
                                uint rev = Convert.ToUInt32(line.Substring(16, 8), 16);
                                uint ser = Convert.ToUInt32(line.Substring(24, 8), 16);
                                // Discards the closing dashed line and the blank line that follow
                                // the key in the saved layout.
                                line = sr.ReadLine();
                                line = sr.ReadLine();
                                // A fresh list per block, because the list object itself is handed
                                // to the slave below.
                                comments = new List<string>();
                                do
                                {
                                    // Comment lines are collected up to the next separator or end
                                    // of file. The separator is also the first line of the next
                                    // block, which is why the outer loop does not read it again.
                                    line = sr.ReadLine();
                                    if ((line != null) && (line != "--------------------------------"))
                                    {
                                        comments.Add(line);
                                    }
                                }
                                while ((line != null) && (line != "--------------------------------"));
                                // Removes the blank line the saver writes after the comments. Only
                                // one trailing blank line is removed.
                                if ((comments.Count > 0) && (comments[comments.Count - 1] == ""))
                                {
                                    comments.RemoveAt(comments.Count - 1);
                                }
                                // Find returns the first match only, so when two slaves share all
                                // four identifiers only the first one gets the comments.
                                if ((sl = slList.Find(lSl => (lSl.vendId == vid) && (lSl.prodCode == pid) && (lSl.revNum == rev) && (lSl.serNum == ser))) != null)
                                {
                                    sl.commentList = comments;
                                }
                            }
                            while (line != null);
                        }
                    }
                }
            }
            catch
            {
                // Parse errors and I/O errors alike end up here with code 0xC152. Comments
                // assigned before the error stay assigned.
                CMessages.SetMsgFromCSharp(
                    MiriRel.CMessages.NCCMD.NCCMD_EVENT, MiriRel.CMessages.NCTOOL.NCEOL_SWITCH, 166, 0, 0, 0, 0.0, "Comment loading failed! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC152");
            }


        }

        /// <summary> read the slave configuration, either in a separate thread or directly with a wait cursor
        /// </summary>
        /// <param name="newThread"></param>
        private void openingXml(bool newThread)
        {
            // With newThread true the method returns as soon as the thread starts, and the tree is
            // filled later. With false the read blocks the caller under a wait cursor.
            try
            {
                if (newThread)
                {
                    openThread = new System.Threading.Thread(threadOpen);
                    openThread.Priority = ThreadPriority.Normal;
                    openThread.Name = "OpenXmlThrd";
                    openThread.Start();
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Called on the current thread, so the Invoke inside threadOpen then runs on
                    // the calling thread.
                    threadOpen();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch { }
        }

        /// <summary>
        /// Reads the slave XML, then marshals fillTVSlave onto the form's thread, because tree view
        /// updates must happen there. currentstat is set to 100 only when both steps succeed.
        /// </summary>
        private void threadOpen()
        {
            try
            {
                EcatXmlReader();
                // Invoke is skipped on a disposed form, which has no handle to marshal to.
                if (!DisposedForm)
                {
                    Invoke(new ThreadDelegate(fillTVSlave));
                }
                currentstat = 100;
            }
            catch (Exception e)
            {
                if (!DisposedForm)
                {
                    // The error box and the event message are both raised on the UI thread. They
                    // appear only while the form still exists.
                    Invoke(new GeneralVoidDelegate(() =>
                    {
                        VELRETORMessageBox.Show(null, "EtherCAT window thread open error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC17E\n" + e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        CMessages.SetMsgFromCSharp(MiriRel.CMessages.NCCMD.NCCMD_EVENT, MiriRel.CMessages.NCTOOL.NCEOL_SWITCH, 166, 0, 0, 0, 0.0, "EtherCAT window thread open error! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC17E");
                    }));
                }
            }
        }

        /// <summary> from menu: ask the user to confirm the search process
        /// </summary>
        public void AskAutoScan()
        {
            menuAutoScan_Command();
        }

        /// <summary>
        /// Starts a bus rescan when the machine is off and neither the auto-scan item nor the set
        /// item is already checked; the checked state of menuAutoScan itself blocks a second scan.
        /// ECAT_Scan is sent right away through SetStatus and remembered in lastState. reqState is
        /// then left at ECAT_Init with reScan set.
        /// </summary>
        private void menuAutoScan_Command()
        {
            // Copy mode is ended first, so the tree colours are back to normal before the scan.
            if (copyActive)
            {
                SlaveSettingsCopyToggle(null);
            }
            if (!AlnoTo.Common.State.MchOn && !menuAutoScan.Checked && !menuSet.Checked)
            {
                menuAutoScan.Checked = true;
                reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Scan;
                AlnoTo.Direct.EtherCAT.State.SetStatus(reqState, true);
                lastState = reqState;
                reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Init;
                reScan = true;

                if (ecatWork_Window != null)
                {
                    ecatWork_Window.ClearList();
                }

                foreach (Slave sl in slaves)
                {
                    if (sl == null || sl.Deleted) continue;

                    // Only slaves with an SoE or CoE mailbox have cached parameter data to drop.
                    // When both flags are set, only the SoE branch runs.
                    if ((sl.mailProt & MailProt.SOE) == MailProt.SOE || (sl.mailProt & MailProt.COE) == MailProt.COE)
                    {
                        if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)
                        {
                            if (sl.mailSoE != null)
                            {
                                sl.mailSoE.clearAllParamList();
                            }
                        }
                        else
                        {
                            if (sl.mailCoE != null)
                            {
                                // StopConfigView is called through the class, not on this slave,
                                // and runs once for each CoE slave that has a mailbox object.
                                JALDERIO.ECAT.ConfigurationViewCoE.StopConfigView();
                                sl.mailCoE.clearAllParamList();
                                sl.mailCoE.StopPdoInfoThread();
                                // Resetting this flag lets the CoE dictionary be requested again
                                // after the scan.
                                sl.mailCoE.DicionaryAlreadyFailed = false;
                            }
                        }

                        if (vendorView1 != null)
                        {
                            // Runs once per mailbox slave. The vendor view's version info is reset
                            // to "-" whichever slave is shown.
                            vendorView1.ClearVersionInfo("-");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only records the restart request and a target of ECAT_Init; nothing happens while the
        /// machine is on.
        /// </summary>
        private void menu_Restart_Command()
        {
            if (!AlnoTo.Common.State.MchOn)
            {
                restart = true;
                reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Init;
            }
        }
        /// <summary> read status information from slaves e.g.: Data Link status  
        /// </summary>
        /// <param name="slidx"></param>

        private void getSlInfo(int slidx)
        {
            // Each block below clears only the bytes it expects, calls GetSlData with a byte
            // count, the slave index and a selector, and decodes the bytes only when the call
            // returns non-zero. On failure the slave's earlier values stay. Values are decoded
            // with BitConverter in the machine's byte order.
            try
            {
                byte[] adbuf = new byte[50];

                for (int i = 0; i < 2; i++) adbuf[i] = 0;
                if (Convert.ToBoolean(SlaveInfo.GetSlData(ref adbuf, 2, slidx, 0)))
                {
                    Int16 val16 = BitConverter.ToInt16(adbuf, 0);
                    slaves[slidx].DLstate = (tDLStatus)val16;
                }

                for (int i = 0; i < 2; i++) adbuf[i] = 0;
                if (Convert.ToBoolean(SlaveInfo.GetSlData(ref adbuf, 2, slidx, 1)))
                {
                    Int16 val16 = BitConverter.ToInt16(adbuf, 0);
                    slaves[slidx].ALstate = (tALStatus)val16;
                }
                // The 20-byte block holds four counters: an Int64 at offset 0, an Int32 at offset
                // 8, an Int16 at offset 12 and an Int32 at offset 16. Bytes 14–15 are not read.
                Array.Clear(adbuf, 0, 20);
                if (Convert.ToBoolean(SlaveInfo.GetSlData(ref adbuf, 20, slidx, 14)))
                {
                    slaves[slidx].CrcErr.val64_FP = BitConverter.ToInt64(adbuf, 0);
                    slaves[slidx].CrcErr.val32_FW = BitConverter.ToInt32(adbuf, 8);
                    slaves[slidx].CrcErr.val16_PE = BitConverter.ToInt16(adbuf, 12);
                    slaves[slidx].CrcErr.val32_LL = BitConverter.ToInt32(adbuf, 16);

                }

                for (int i = 0; i < 3; i++) adbuf[i] = 0;
                 // Three single bytes: the sync manager watchdog state and counter, then the PDI
                 // watchdog counter.
                 if (Convert.ToBoolean(SlaveInfo.GetSlData(ref adbuf, 3, slidx, 4)))
                 {
                     slaves[slidx].SMWDState = adbuf[0];
                     slaves[slidx].SMWDCounter = adbuf[1];
                     slaves[slidx].PDIWDCounter = adbuf[2];
                 }

                for (int i = 0; i < 2; i++) adbuf[i] = 0;
                if (Convert.ToBoolean(SlaveInfo.GetSlData(ref adbuf, 2, slidx, 6)))
                {
                    UInt16 val16 = BitConverter.ToUInt16(adbuf, 0);
                    slaves[slidx].ALStCode = (tALStCode)val16;
                }

            }
            catch { }

        }

        /// <summary>
        /// When entry 12 of NCAccessProtect is set, only a message is shown and e.Cancel is left
        /// unchanged. Otherwise the edit is cancelled.
        /// </summary>
        private void dList_DllState_ValidatingData(object sender, String value, Int32 id, Int32 row, Int32 col, System.ComponentModel.CancelEventArgs e)
        {
            if (AlnoTo.Common.State.NCAccessProtect[12])
            {
                VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcSVRC);
                return;
            }
            else
            {
                //Datenwert nicht uebernehmen
                e.Cancel = true;
                return;
            }
        }
        #region SlaveSettings (Disable, Detach, Delete, Copy)
        /// <summary> disable the slave
        /// </summary>
        /// <param name="sl"></param>
        /// <param name="disableState"></param>
        public void DisableSlaveRequest(Slave sl, bool disableState)
        {
            // The tree image and the tabs are refreshed from the currently selected node, so sl is
            // expected to be the selected slave. Exceptions, including those from SetSlaveMode,
            // are swallowed after the object has already changed.
            try
            {
                if (sl != null)
                {
                    sl.Disabled = disableState;
                    TreeNode nd = tVSlaves.SelectedNode;
                    tNodImage(ref nd, sl);
                    setTabVisible(sl);
                    if (disableState)
                        SlaveSettings.SetSlaveMode(sl.physNum, (byte)SlaveSettings.SlaveMode.SlaveDisable);
                    else
                        SlaveSettings.SetSlaveMode(sl.physNum, (byte)SlaveSettings.SlaveMode.SlaveEnable);
                }
            }
            catch { }
        }
        /// <summary> detach the slave
        /// </summary>
        /// <param name="sl"></param>
        /// <param name="detachState"></param>
        public void DetachSlaveRequest(Slave sl, bool detachState)
        {
            // Same pattern as DisableSlaveRequest, but it toggles Detachable and sends the detach
            // or attach mode.
            try
            {
                if (sl != null)
                {
                    sl.Detachable = detachState;
                    TreeNode nd = tVSlaves.SelectedNode;
                    tNodImage(ref nd, sl);
                    setTabVisible(sl);
                    if (detachState)
                        SlaveSettings.SetSlaveMode(sl.physNum, (byte)SlaveSettings.SlaveMode.SlaveDetach);
                    else
                        SlaveSettings.SetSlaveMode(sl.physNum, (byte)SlaveSettings.SlaveMode.SlaveAttach);
                }
            }
            catch { }
        }
        /// <summary> delete the slave
        /// </summary>
        /// <param name="sl"></param>
        public void DeleteSlaveRequest(Slave sl)
        {
            // A null slave does nothing. A connected slave is refused with a message before any
            // prompt appears.
            if (sl != null)
            {
                if (sl.Connected)
                {
                    VELRETORMessageBox.Show(this, ZentaDex_Resource.ECAT_SLCon);
                    return;

                }
                VELRETORDialogResult ret = VELRETORMessageBox.Show(this, ZentaDex_Resource.ECAT_SLDel + sl.name, "DELETE", VELRETORMessageBoxButtons.YesNoAllCancel, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1);
                // Yes deletes only this slave. YesToAll falls through and deletes every slave that
                // is not connected. No, Cancel and any other result leave everything unchanged.
                switch (ret)
                {
                    case VELRETORDialogResult.Yes:
                        sl.Deleted = true;
                        // Deleted is set before Close, and the slave stays in the slaves list.
                        // fillTVSlave rebuilds the tree from that list.
                        sl.Close();
                        SlaveSettings.SetSlaveMode(sl.physNum, (byte)SlaveSettings.SlaveMode.SlaveDelete);
                        fillTVSlave();
                        return;
                    case VELRETORDialogResult.YesToAll:
                        break;
                    default:
                        return;
                }
                // The unconnected slaves are collected before any of them is changed. Slaves
                // already marked deleted are included and marked again.
                List<Slave> slLst = new List<Slave>();
                foreach (Slave l_sl in slaves)
                {
                    if (!l_sl.Connected)
                    {
                        slLst.Add(l_sl);
                    }
                }
                foreach (Slave l_sl in slLst)
                {
                    l_sl.Deleted = true;
                    l_sl.Close();
                    SlaveSettings.SetSlaveMode((byte)(l_sl.physNum), (byte)SlaveSettings.SlaveMode.SlaveDelete);
                }
                fillTVSlave();
            }
        }
        /// <summary> copy slave settings mode - change  Slave settings copy enable/disable 
        /// </summary>
        /// <param name="sl"></param>
        public void SlaveSettingsCopySwichOn(Slave sl)
        {
            // Acts as a toggle: when copy mode is on, any call turns it off whatever sl is;
            // otherwise sl becomes the copy source.
            if (copyActive)
                SlaveSettingsCopyToggle(null);//Slave Settings copy - disable
            else
                SlaveSettingsCopyToggle(sl);//Slave Settings copy - enable
        }

        /// <summary> slave settings copy - change copyActive and tvslave styles &  settingSourceSlave
        /// </summary>
        /// <param name="iSettingSourceSlave">
        /// null  -  Slave settings copy - disable
        /// not null -  Slave settings copy - enable </param>
        public void SlaveSettingsCopyToggle(Slave iSettingSourceSlave)
        {
            // The assignment inside the expression sets settingSourceSlave and copyActive in one
            // step, so they always agree: copyActive is true exactly when there is a source slave.
            copyActive = ((settingSourceSlave = iSettingSourceSlave) != null);
            if (vendorView1 != null)
            {
                vendorView1.StayDownCopyButton(iSettingSourceSlave != null);
            }
            try
            {
                // Only top-level nodes and their direct children are coloured. Deeper nodes keep
                // their colours.
                foreach (TreeNode nd in tVSlaves.Nodes)
                {
                    if (nd.Tag != null)
                    {
                        if (nd.Tag is Slave)
                        {
                            if (iSettingSourceSlave != null)
                            {
                                if ((nd.Tag as Slave) != iSettingSourceSlave)
                                {
                                    // Blue on white marks the source. Green marks a top-level
                                    // target that is connected and swap-compatible; tomato marks
                                    // any other. Child nodes below use only the compatibility test
                                    // and ignore Connected.
                                    if ((nd.Tag as Slave).Connected &&
                                        deviceSwapPossible(iSettingSourceSlave, (nd.Tag as Slave)))
                                        nd.BackColor = Color.LightGreen;
                                    else
                                        nd.BackColor = Color.Tomato;
                                    nd.ForeColor = tVSlaves.ForeColor;
                                }
                                else
                                {
                                    nd.BackColor = Color.Blue;
                                    nd.ForeColor = Color.White;
                                }
                            }
                            else
                            {
                                Slave sl = (Slave)nd.Tag;
                                nd.BackColor = tVSlaves.BackColor;


                                // Leaving copy mode restores the default background and shows
                                // unconnected or unconfigured slaves in red.
                                nd.ForeColor = (!sl.Connected || !sl.conf) ? Color.Red : tVSlaves.ForeColor;

                            }
                            if (nd.Nodes != null && nd.Nodes.Count > 0)
                                foreach (TreeNode ndChild in nd.Nodes)
                                {

                                    if (ndChild.Tag != null)
                                        if (ndChild.Tag is Slave)
                                        {
                                            if (iSettingSourceSlave != null)
                                            {
                                                if ((ndChild.Tag as Slave) != iSettingSourceSlave)
                                                {
                                                    if (deviceSwapPossible(iSettingSourceSlave, (ndChild.Tag as Slave)))
                                                        ndChild.BackColor = Color.LightGreen;
                                                    else
                                                        ndChild.BackColor = Color.Tomato;
                                                    ndChild.ForeColor = tVSlaves.ForeColor;
                                                }
                                                else
                                                {
                                                    ndChild.BackColor = Color.Blue;
                                                    ndChild.ForeColor = Color.White;
                                                }
                                            }
                                            else
                                            {
                                                Slave sl = (Slave)ndChild.Tag;
                                                ndChild.BackColor = tVSlaves.BackColor;


                                                ndChild.ForeColor = (!sl.Connected || !sl.conf) ? Color.Red : tVSlaves.ForeColor;

                                            }
                                        }
                                }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary> Slave settings copy - copy - start copying !!!
        /// </summary>
        /// <param name="targetSlave">- target slave</param>
        private void SlaveSettingsCopy(Slave targetSlave)
        {//copyActive -Slave Settings copy 
            // Runs the copy from settingSourceSlave to targetSlave when copy mode is on. Each path
            // that reaches a decision turns copy mode off again. An exception is swallowed and can
            // leave copy mode on.
            try
            {
                if (copyActive)
                {
                    if (settingSourceSlave != null && targetSlave != null && targetSlave.Connected)
                    {
                        // An incompatible target needs an extra confirmation. Answering No cancels
                        // copy mode without copying.
                        if (!deviceSwapPossible(settingSourceSlave, targetSlave))
                        {
                            if (VELRETORMessageBox.Show(this, "The selected target slave is incompatible with the source slave!" + "\n" + "Are you sure copy the settings?", CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No)
                            {
                                SlaveSettingsCopyToggle(null);
                                return;
                            }
                        }
                        if (VELRETORMessageBox.Show(this, ZentaDex_Resource.COPY_SETTINGS_ASK + "\n" +
                                            "Source: " + settingSourceSlave.name + "\n" +
                                            "Target: " + targetSlave.name, CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                        {
                            // On success the event log and a message box both report it. The
                            // toggle at the end of the block runs again afterwards, which has no
                            // further effect.
                            if (copyDeviceSettings(settingSourceSlave, targetSlave))
                            {
                                SlaveSettingsCopyToggle(null);
                                MiriRel.CMessages.SetMsgFromCSharp(MiriRel.CMessages.NCCMD.NCCMD_EVENT, MiriRel.CMessages.NCTOOL.NCEOL_SWITCH, 166, 0, 0, 0, 0.0, ZentaDex_Resource.COPY_SETTINGS_SUCCESS);
                                VELRETORMessageBox.Show(ZentaDex_Resource.SOE_MSG_COPYSUCCESS);
                            }
                            else
                            {
                                SlaveSettingsCopyToggle(null);
                                VELRETORMessageBox.Show(this, "Slave settings copy error!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                return;
                            }
                        }
                        // Also reached when the user declines the final confirmation, so copy mode
                        // ends even when nothing was copied.
                        SlaveSettingsCopyToggle(null);
                    }
                    else
                    {
                        // A missing source, or a missing or unconnected target, ends copy mode and
                        // shows the COPYSLAVESETTINGNULL error code.
                        SlaveSettingsCopyToggle(null);
                        VELRETORMessageBox.Show(this, "Slave settings copy error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + JALDERIO.ECAT.EcatError.ToStr(ErrorCode.COPYSLAVESETTINGNULL), CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        return;
                    }
                }
            }
            catch { }
        }
        #endregion SlaveSettings (Disable, Detach, Delete, Copy)

        #region nctB  buttons for PDO INIT-PreOp-SafeOp-Boot-Op-Reset



        /// <summary>
        /// The state buttons only write reqState after the permission check and the machine-on
        /// warning have passed.
        /// </summary>
        private void nctB_Init_Click()
        {
            if (!GalveNia.CUser.GetPermissions(this, 0)) return;
            if (!checkMachineSwitchedOn("Init")) return;
            reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Init;
        }

        private void nctB_PreOp_Click()
        {
            if (!GalveNia.CUser.GetPermissions(this, 0)) return;
            if (!checkMachineSwitchedOn("PreOp")) return;
            reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreOp;
        }

        private void nctB_SafeOp_Click()
        {
            if (!GalveNia.CUser.GetPermissions(this, 0)) return;
            if (!checkMachineSwitchedOn("SafeOp")) return;
            reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_SafeOp;
        }

        /// <summary>
        /// Boot is requested only for a selected slave whose AL state has the Init bit set. That
        /// slave is first put into boot mode by physical number, then ECAT_Boot is requested.
        /// Anything else does nothing.
        /// </summary>
        private void nctB_Boot_Click()
        {
            if (!GalveNia.CUser.GetPermissions(this, 0)) return;
            if (!checkMachineSwitchedOn("Boot")) return;
            Slave sl = null;

            if (tVSlaves.SelectedNode != null)
            {
                // The as cast makes a node whose Tag is not a Slave act like no selection.
                sl = tVSlaves.SelectedNode.Tag as Slave;

                if (sl != null && (sl.ALstate & tALStatus.Init) == tALStatus.Init)
                {
                    SlaveSettings.SetSlaveMode((byte)sl.physNum, (byte)SlaveSettings.SlaveMode.SlaveBootPos);
                    reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Boot;
                }
            }
        }

        private void nctB_Op_Click()
        {
            if (!GalveNia.CUser.GetPermissions(this, 0)) return;
            if (!checkMachineSwitchedOn("Op")) return;
            reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Op;
        }

        /// <summary> Reset the Initialisation error if you are the state PREOP, SAFEOP, OP</summary>
        private void nctB_Res_Click()
        {
            // errStChAck is set even when ClearInitialisationError makes no request, for example
            // when no error code is present.
            if (!GalveNia.CUser.GetPermissions(this, 0)) return;
            if (!checkMachineSwitchedOn("Reset")) return;
            ClearInitialisationError();
            errStChAck = true;
        }

        /// <summary> Reset the Initialisation error if you are the state PREOP, SAFEOP, OP</summary>
        private void ClearInitialisationError()
        {
            try
            {
                // While clearInitErrorEvent is set, further calls do nothing, so only one clear
                // request can be pending.
                if (!clearInitErrorEvent)
                {
                    if (tVSlaves.SelectedNode != null)
                    {
                        // A direct cast: a non-Slave Tag throws and is swallowed by the catch.
                        Slave sl = (Slave)tVSlaves.SelectedNode.Tag;
                        // An AL status code of 0 means there is nothing to clear, so no state is
                        // requested.
                        if (sl.ALStCode == 0)
                        {
                            return;
                        }
                        // The slave's current state (Init, PreOp or SafeOp) is requested again.
                        // Any other state, Op included, returns without setting the event flag.
                        switch (sl.ALstate & tALStatus.AllStates)
                        {
                            case tALStatus.Init:
                                reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Init;
                                break;
                            case tALStatus.PreOp:
                                reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreOp;
                                break;
                            case tALStatus.SafeOp:
                                reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_SafeOp;
                                break;
                            default: 
                                return;
                        }
                        clearInitErrorEvent = true;
                    }
                }
            }
            catch { }
        }

        private bool checkMachineSwitchedOn(string iReqState)
        {
            // Once the user has answered YesToAll, showMachOnWarning stays false and every later
            // state change goes through without a prompt. When the machine is off the method
            // always returns true.
            if (showMachOnWarning)
            {
                if (AlnoTo.Common.State.MchOn)
                {
                    VELRETORDialogResult ret = VELRETORMessageBox.Show(this, ZentaDex_Resource.MACHINE_IS_SWITCHEDON + "\n" + CommonText.TextContinue, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNoAllCancel, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                    // The user's answer is logged together with the requested state before it is
                    // evaluated.
                    CMessages.SetMsgFromCSharp(MiriRel.CMessages.NCCMD.NCCMD_EVENT, MiriRel.CMessages.NCTOOL.NCEOL_SWITCH, 166, 0, 0, 0, 0.0, "ReqState: " + iReqState + "! " + ZentaDex_Resource.MACHINE_IS_SWITCHEDON + " -> " + ret.ToString());
                    if (ret == VELRETORDialogResult.Yes || ret == VELRETORDialogResult.YesToAll)
                    {
                        // Yes allows this request only. YesToAll allows it and turns the warning
                        // off.
                        showMachOnWarning = !(ret == VELRETORDialogResult.YesToAll);
                        return true;
                    }
                    else
                        return false;
                }
            }
            return true;
        }

        #endregion nctB

        #region Tabselections

        /// <summary>
        /// Runs when the selected tab changes. It leaves copy mode, then initialises only the view
        /// behind the selected tab, while some views are initialised on every change.
        /// </summary>
        private void tabVend_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (copyActive)
                {
                    SlaveSettingsCopyToggle(null);
                }

                // While setTabVisible is changing tabs, this handler stops after leaving copy mode
                // and does no view work.
                if (setTabVisibleActive)
                    return;

                Slave sl = null;
                if (tVSlaves.SelectedNode != null)
                {
                    sl = (Slave)tVSlaves.SelectedNode.Tag;
                }
                // The diagnostic view is initialised before the null check, so with no selection
                // it still receives null.
                ecatDiagnosticView1.Init(sl, slaves, imL);

                if (sl == null)
                    return;

                /// Settings for NCT
                if (tabSetNct.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabSetNct))
                {
                    settingNCTView1.RefreshData();
                }
                /// Settings for all unknow slaves
                if (tabUnSet.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabUnSet))
                {
                    // The datalink control settings on every slave are reset before the
                    // unknown-slave settings view reloads its data.
                    SetUsedNCDataCon();
                    setUnknow1.RefreshData();
                }
                /// Startup
                if (tabStartup.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabStartup))
                {
                    startupView1.Init(sl, slaves);
                }
                /// PDO Settings
                if (tabPDOSet.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabPDOSet))
                {
                    pdoSettingsView1.Init(sl);
                }
                /// eeprom
                ecatEepromView1.Init(sl, tabEeprom.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabEeprom));

                /// ecatvendors.xml
                vendorView1.Init(sl, tabVendor.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabVendor));

                /// diagnostic
                if (tabDiagnostic.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabDiagnostic))
                {
                    ecatDiagnosticView1.Init(sl, slaves, imL);
                }
                //Comment view 
                if (tabComment.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabComment))
                {
                    commentView1.Init(sl, slaves);
                }

                modulesView1.Init(sl, Modules, vendors);

                /// mailBox
                if (tabSoE.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabSoE))
                {
                    // The mailbox runs only while the SoE tab is selected. Any other tab stops it.
                    mailBoxWin1.MailBox_Start();
                    mailBoxWin1.ChangedTabReInit(sl);
                }
                else
                {
                    mailBoxWin1.MailBox_Stop();
                }

                if (tabPDO2.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabPDO2) && pdoView1 != null)
                {
                    pdoView1.dListInp_NameFill();
                }
                /// FoE
                if (tabFoE.Visible)
                {
                    foEview1.Init(sl);
                }
                /// eoe
                if (tabEoE.Visible)
                {
                    eoEview1.Init(sl);
                }
            }
            catch { }
        }

        #endregion Tabselections

        /// <summary>
        /// After the permission check the authorise item is disabled and the tree selection handler
        /// is rerun with null sender and arguments, so that handler must accept nulls.
        /// </summary>
        private void menu_Authorize_Command()
        {
            if (GalveNia.CUser.GetPermissions(this, 0))
            {
                menu_Authorize.Enabled = false;
                tVSlaves_AfterSelect(null, null);
            }
        }

        /// <summary> Softkey - Disable main menu 
        /// </summary>
        public void softkeyMenuDisable()
        {
            // softkeyForm is used without a null check, so this requires the softkey form to
            // exist.
            menu_Restart.Enabled = false;
            menuAutoScan.Enabled = false;
            menuSet.Enabled = false;
            softkeyForm.softkey.ChangeText();
        }
 
        /// <summary> Softkey - Enable main menu (if access rights allow).
        /// </summary>
        public void softkeyMenuEnable()
        {
            // The menu items are enabled only when the current user's permission level is 0 or
            // lower. Otherwise they stay as they are.
            if (GalveNia.CUser.CurrentUser.Permissions<=0)
            {
                menu_Restart.Enabled = true;
                menuAutoScan.Enabled = true;
                menuSet.Enabled = true;
                softkeyForm.softkey.ChangeText();
            }
        }

        /// <summary> Reset Datalink Control and Non-NC Access mode Datalink Control
        /// </summary>
        public void SetUsedNCDataCon()
        {
            // Each slave resets its own datalink control settings. Deleted slaves are included.
            foreach (Slave sl in slaves)
            {
                sl.SetUsedNCDataCon();
            }
        }

        /// <summary> Backup_Restore Init
        /// </summary>
        public string SaveBackupDriveFiles_Init(string targetPath)
        {
            // Returns an empty string when the backup thread was started, and an error text when
            // it was not. The caller tells the two cases apart by the string.
            if (backupIsRunning)
            {
                return "Drive backup is already running!";
            }
            backupErrString = "";
            backupDirectory = targetPath;

            // The backup refuses to start if the mailbox of any non-deleted SoE slave is busy. The
            // message gives the serial number in decimal.
            foreach (Slave sl in slaves)
            {
                if (!sl.Deleted && (sl.mailProt & MailProt.SOE) == MailProt.SOE)
                {
                    if (sl.mailSoE != null)
                    {
                        if (sl.mailSoE.getBusyFlag())
                        {
                            return ("MailBox is busy! Serial: " + sl.serNum.ToString());
                        }
                    }
                }
            }
            if (!backupIsRunning)
            {
                // The progress value is reset and the running flag is set before the thread
                // starts, so a second call made in the meantime gets the already-running message.
                globalBarValue = 0;
                backupIsRunning = true;
                backupThread = new System.Threading.Thread(SaveBackupDriveFiles);
                backupThread.Name = "DriveFilesSaveBackupThread";
                backupThread.Start();
            }
            return "";
        }
    }
}
