/*
 * Loads the EtherCAT device descriptions from the XML directory and then looks for devices that
 * were replaced on the bus. EcatXmlReader reaches the form through Invoke in a fixed order:
 * xmlStart, a read loop that offers xmlAskImport while slaves lack a description, per-slave setup
 * and address calculation, then deviceSwapCheckExtended and xmlEnd. The swap checks pair
 * disconnected configured slaves with connected unconfigured ones using deviceSwapPossible, ask
 * the user, and copy settings with copyDeviceSettings. When the pairing is complete they apply and
 * save the configuration and close the form. Shared state includes slaves, vendors, imL, reqState
 * and deviceSwapCheckActive.
 */
using System;
using System.Windows.Forms;

using CalraDor;
using GalveNia;
using TelmeDor;
using AlnoTo;
using System.Collections.Generic;
using System.IO;
using AlnoTo.Direct.EtherCAT;
using static AlnoTo.Direct.EtherCAT.State;
using ZentaDex;
using System.Linq;
using MiriRel;
using System.IO.Ports;
// [TASK00035393]
namespace JALDERIO
{
    /// <summary>
    /// La classe Ethercat costituisce il form principale che contiene tutti i pannelli di controllo utilizzati per configurare gli slave EtherCAT.
    /// E' composta da una pannello di visualizzazione dello stato degli slave (SlavePanel) e da un pannello di visualizzazione delle impostazioni modificabili o meno per lo slave corrente (VendorView).
    /// </summary>
    public partial class EtherCat : TouchForm
    {
        #region XML File Reader
        /// <summary>
        /// The full load runs only when some non-null, non-deleted slave lacks xmlConnected.
        /// Otherwise the form just writes the slave settings and raises reqState to at least
        /// ECAT_SafeOp.
        /// </summary>
        private void EcatXmlReader()
        {
            // [TASK00051618]
            if (slaves.FindAll(delegate (Slave tSl) { return tSl != null && !tSl.Deleted && !tSl.xmlConnected; }).Count > 0)
            {
                try
                {
                    if (!DisposedForm)
                    {
                        // [TASK00044227] 
                        Invoke((ThreadDelegate)xmlStart);
                    }
                    // xmlReaderRunning is cleared on both the success path and the exception path.
                    xmlReaderRunning = true;

                    // [TASK00051618]
                    while (true)
                    {
                        // [TASK00051618]
                        List<FileInfo> fl = new List<FileInfo>();
                        // Open the specified directory
                        DirectoryInfo dirinfo = new DirectoryInfo(Config.PathECATXml);
                        // A three-letter extension pattern in GetFiles also matches longer
                        // extensions such as .xmlx, so the EndsWith check keeps only names ending
                        // exactly in .XML, in any letter case.
                        foreach (var singleFile in dirinfo.GetFiles("*.xml"))
                        {
                            if (singleFile.Name.ToUpper().EndsWith(".XML"))
                            {
                                fl.Add(singleFile);
                            }
                        }
                        // [TASK00037769]
                        vendors = new List<Vendor>();
                        // The vendor list and the reader are built anew on each pass, so files
                        // copied in through xmlAskImport are part of the next read.
                        xmlNCTreader = new EcatXMLReader(fl.ToArray(), ref imL);
                        // [TASK00035012]
                        xmlNCTreader.XmlValidation = EtherCat.CurrentValdationMode;
                        xmlNCTreader.xmlRead(vendors, slaves, ref xmlErrorOccurred, this);
                        // This repeats the entry condition after xmlRead. If every slave now has a
                        // description the loop ends. Otherwise Cancel ends the loop with slaves
                        // still unmatched, and OK opens the import dialog and reads the directory
                        // again.
                        if (slaves.FindAll(delegate (Slave tSl) { return tSl != null && !tSl.Deleted && !tSl.xmlConnected; }).Count > 0)
                        {
                            if (!DisposedForm)
                            {
                                if (VELRETORDialogResult.OK != (VELRETORDialogResult)Invoke((MBoxDelegate)MessageBoxSlaveWithoutXml))
                                {
                                    break;
                                }
                                else
                                {
                                    if (!DisposedForm)
                                    {
                                        // [TASK00044227] 
                                        Invoke((ThreadDelegateTForm)xmlAskImport, this);
                                    }
                                }
                            }
                        }
                        else
                        {
                            break;
                        }

                        // [TASK00051618]
                    }
                    // [TASK00035130] 
                    // [TASK00035525]
                    // [TASK00037769]
                    Modules = xmlNCTreader.ModuleList;
                }
                catch (Exception err)
                {
                    // After a read failure the form only shows a message and hides the progress
                    // bar; per-slave setup, the swap check and xmlEnd below are skipped.
                    if (!DisposedForm)
                    {
                        Invoke((MBoxDelegateMessage)MessageBoxXmlNCTReaderException, new object[] { err.Message });
                        Invoke((ThreadDelegateArg)pBarVisible, new object[] { false });
                    }
                    xmlReaderRunning = false;
                    return;
                }

                // [TASK00035130] 
                // [TASK00035525]
                foreach (Slave sl in slaves)
                {
                    // Setup runs for every slave in the list, so the logical addresses computed
                    // next use the updated entries.
                    modSlaveEntry(sl);
                }
                slComReCalcEn = true;
                // [TASK00035525]
                CalcLogicalAddr();
                // The vendor view gets the vendors, the image list and the slaves only after the
                // addresses are recalculated.
                vendorView1.SetAccess(vendors, imL, slaves, numSlave, this);
                xmlReaderRunning = false;

                if (!DisposedForm)
                {
                    // The swap check runs before xmlEnd, so settings copied onto replacement
                    // slaves are in place when xmlEnd calls StartDataCommunication.
                    Invoke((ThreadDelegate)deviceSwapCheckExtended);
                    Invoke((ThreadDelegate)xmlEnd);
                }
            }
            else
            {
                if (!DisposedForm)
                {
                    // Nothing is reloaded here; the settings are written and the requested state
                    // is raised to SafeOp, whereas xmlEnd only raises it to Init.
                    Invoke((ThreadDelegate)delegate
                    {
                        StartDataCommunication();
                        if (reqState < EcatStates.ECAT_SafeOp)
                        {
                            reqState = EcatStates.ECAT_SafeOp;
                        }
                    });
                }
            }
        }

        

        // [TASK00035516]
        VELRETORDialogResult MessageBoxSlaveWithoutXml()
        {
            // OK means the user wants to import a description file; any other answer ends the XML
            // loop.
            return VELRETORMessageBox.Show(null, ZentaDex_Resource.XML_UNKNOWN_DEVICE + "\n" + ZentaDex_Resource.XML_IMPORT_QUESTION, CommonText.TextWarning, VELRETORMessageBoxButtons.OKCancel, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
        }
        VELRETORDialogResult MessageBoxXmlNCTReaderException(string iTextMessage)
        {
            return VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLDIRECTORYERROR + "\n" + iTextMessage, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
        }
        // [TASK00037590] 
        public static void xmlAskImport(TouchForm pForm)
        {
            // [TASK00052265] NCT-CSH-017 - Road Map N5
            if (!GalveNia.CUser.GetPermissions(pForm, GalveNia.CUser.iUt.EditOemLevelMachineParameter))
            {
                return;
            }
            // Runs only for users with EditOemLevelMachineParameter permission. It copies the
            // chosen XML or XSD file into Config.PathECATXml under its own name, creating the
            // directory if needed. An existing file is replaced only after the user answers Yes,
            // and its read-only flag is cleared first; copy errors are shown in a message box.
            FileDialogOpenNew oFile = new FileDialogOpenNew(pForm);
            oFile.InitialDirectory = Config.PathNameSystem;
            oFile.Filter = CommonText.TextFilesFilterXml + "|" + CommonText.TextFilesFilterXsd;
            oFile.FileName = "";
            // Nothing happens on Cancel, and an empty file name is ignored.
            if (oFile.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if (oFile.FileName != null && oFile.FileName != "")
                    {
                        // [TASK00035365] file = directory + fil e name
                        string fileLocal = oFile.FileName;
                        // [TASK00035365] 
                        string fileName = Path.GetFileName(fileLocal);
                        // The target is built by plain concatenation, so Config.PathECATXml must
                        // end with a directory separator for the file to land inside it.
                        string fileTo = Config.PathECATXml + fileName;
                        // [TASK00035365] Se non esiste la cartella la crea.
                        if (!System.IO.Directory.Exists(Config.PathECATXml))
                        {
                            try
                            {
                                // If the directory cannot be created, the user is told and the
                                // import stops.
                                System.IO.Directory.CreateDirectory(Config.PathECATXml);
                            }
                            catch { VELRETORMessageBox.Show(pForm, "No XML directory and I cannot create it..."); return; }
                        }

                        // [TASK00035365] Se il file da copiare esiste gi?, controlla se l'utente vuole sovrascriverlo. 
                        if (System.IO.File.Exists(fileTo))
                        {
                            // [TASK00035556] Confirm Dialog.
                            if (VELRETORMessageBox.Show(pForm, fileName + "\r\n" + CommonText.CopyExistsFile, CommonText.CopyOverwrite + "?", VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                            {
                                // [TASK00035365] 
                                FileInfo fi = new FileInfo(fileTo);
                                // [TASK00035365] Se il file fosse ReadOnly per sicruezza lo togle prima di copiarlo. 
                                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    // [TASK00035365] Toglie il readonly. 
                                    fi.Attributes = fi.Attributes ^ FileAttributes.ReadOnly;
                                }
                                // [TASK00035365] Copia il file.  
                                System.IO.File.Copy(fileLocal, fileTo, true);
                                // [TASK00035556] Confirm Dialog.
                                VELRETORMessageBox.Show(pForm, CommonText.CopySuccsessful);
                            }
                        }
                        else
                        {
                            // [TASK00035365] copia il file.  
                            System.IO.File.Copy(fileLocal, fileTo, true);
                            // [TASK00035556] 
                            VELRETORMessageBox.Show(pForm, CommonText.CopySuccsessful);
                        }
                    }
                }
                catch (Exception err)
                {
                    // [TASK00035556]
                    VELRETORMessageBox.Show(null, CommonText.CopyError + ": " + err.Message);
                }
            }
            oFile.Dispose();
        }
        #endregion
        // [TASK00072990] 
        private void deviceSwapCheckExtended_OBSOLETE()
        {
            // Requires equal, nonzero counts of old and new slaves, all with descriptions and none
            // deleted. Each old slave with exactly one compatible new slave gets that slave moved
            // to its own list index. If any old slave has no candidate or several, both lists are
            // sorted by position instead and must pair one to one.
            List<Slave> oldSlaves;
            List<Slave> newSlaves;
            bool ret = true;
            // tryToSaveSlaveSettings turns true after the first successful copy.
            // permissionErrorOccured is set when the user answers No for a pair, and later blocks
            // the automatic save.
            bool tryToSaveSlaveSettings = false;
            bool permissionErrorOccured = false;
            List<string> profileList = new List<string>();
            try
            {
                // Old means disconnected but configured; new means connected but not configured.
                oldSlaves = slaves.FindAll(delegate (Slave tSl) { return !tSl.Connected && tSl.conf; });
                newSlaves = slaves.FindAll(delegate (Slave tSl) { return tSl.Connected && !tSl.conf; });
                if (oldSlaves != null && newSlaves != null && oldSlaves.Count == newSlaves.Count && oldSlaves.Count > 0)
                {
                    //TASK00035556] 
                    if (oldSlaves.FindAll(delegate (Slave tSl) { return tSl.xmlConnected == false; }).Count == 0)
                    {
                        if (newSlaves.FindAll(delegate (Slave tSl) { return tSl.xmlConnected == false; }).Count == 0)
                        {
                            if (oldSlaves.FindAll(delegate (Slave tSl) { return tSl.Deleted == true; }).Count == 0)
                            {
                                if (newSlaves.FindAll(delegate (Slave tSl) { return tSl.Deleted == true; }).Count == 0)
                                {
                                    int index = 0;
                                    foreach (Slave oSl in oldSlaves)
                                    {
                                        int count = 0;
                                        int swapIndex = 0;
                                        foreach (Slave lSl in newSlaves)
                                        {
                                            if (deviceSwapPossible(oSl, lSl))
                                            {
                                                count++;
                                            }
                                        }
                                        if (count == 1)
                                        {
                                            // swapIndex is the first compatible new slave, and
                                            // swapping lines it up with oSl. For example, old
                                            // [A,B] and new [Y,X], where only X suits A, gives new
                                            // [X,Y].
                                            if ((swapIndex = newSlaves.FindIndex(delegate (Slave lSl) { return deviceSwapPossible(oSl, lSl); })) != index)
                                            {
                                                Slave tmpS = newSlaves[index];
                                                newSlaves[index] = newSlaves[swapIndex];
                                                newSlaves[swapIndex] = tmpS;
                                            }
                                        }
                                        else
                                        {
                                            ret = false;
                                            break;
                                        }
                                        index++;
                                    }

                                    // In the fallback, old slaves are sorted by saved position and
                                    // new slaves by current position. Saved positions 2 and 5 must
                                    // meet new slaves at 2 and 5, and every pair must also be
                                    // compatible; any mismatch leaves ret false and nothing is
                                    // offered.
                                    if (!ret)
                                    {
                                        ret = true;
                                        oldSlaves.Sort(delegate (Slave A, Slave B) { return A.savedPhysNum.CompareTo(B.savedPhysNum); });
                                        newSlaves.Sort(delegate (Slave A, Slave B) { return A.physNum.CompareTo(B.physNum); });

                                        for (index = 0; index < newSlaves.Count; index++)
                                        {
                                            ret &= newSlaves[index].physNum == oldSlaves[index].savedPhysNum && deviceSwapPossible(oldSlaves[index], newSlaves[index]);
                                        }
                                    }

                                    if (ret == true)
                                    {
                                        // [TASK00035556]
                                        CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_NOTICED);
                                        bool first = true;

                                        VELRETORDialogResult mbr = VELRETORDialogResult.None;
                                        bool error = false;

                                        for (index = 0; index < oldSlaves.Count; index++)
                                        {
                                            // [TASK00035556]
                                            CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.StartLog, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, oldSlaves[index].physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_OLDDEVICE + " " + oldSlaves[index].name);
                                            // [TASK00035556]
                                            CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.StartLog, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, newSlaves[index].physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_NEWDEVICE + " " + newSlaves[index].name);

                                            // first stays true until Yes to all, so every pair
                                            // gets its own dialog. After Yes to all, mbr keeps
                                            // that value and the remaining pairs are copied
                                            // without asking.
                                            if (first == true)
                                            {
                                                // [TASK00037218] 
                                                // [TASK00048259] 
                                                mbr = VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVICEREPLEACE_NOTICED + " (" + oldSlaves.Count + "/" + (index + 1) + ")\n" + ZentaDex_Resource.DEVICEREPLEACE_OLDDEVICE + " " + oldSlaves[index].name + "\n" + ZentaDex_Resource.DEVICEREPLEACE_NEWDEVICE + " " + newSlaves[index].name + "\n" + ZentaDex_Resource.DEVICEREPLEACE_QUESTION, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);

                                                // A Yes without EditOemLevelMachineParameter
                                                // permission ends the whole check, including the
                                                // pairs not yet asked about.
                                                if (mbr == VELRETORDialogResult.Yes || mbr == VELRETORDialogResult.YesToAll)
                                                {
                                                    //[TASK00035556]
                                                    if (!GalveNia.CUser.GetPermissions(this, GalveNia.CUser.iUt.EditOemLevelMachineParameter))
                                                    {
                                                        CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_REJECTED + " (No Permissions!)");
                                                        return;
                                                    }
                                                }

                                                switch (mbr)
                                                {
                                                    case VELRETORDialogResult.No:
                                                        // [TASK00035556]
                                                        CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.StartLog, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, newSlaves[0].physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_REJECTED);
                                                        // [TASK00048259] 
                                                        permissionErrorOccured = true;
                                                        // continue skips the copy for this pair; first is
                                                        // still true, so the next pair gets its own dialog.
                                                        continue;
                                                    case VELRETORDialogResult.NoToAll:
                                                        // [TASK00035556]
                                                        CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.StartLog, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, newSlaves[0].physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_REJECTED);
                                                        return;
                                                    case VELRETORDialogResult.YesToAll:
                                                        first = false;
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            if (mbr == VELRETORDialogResult.Yes || mbr == VELRETORDialogResult.YesToAll)
                                            {
                                                //[TASK00035556]
                                                if (!GalveNia.CUser.GetPermissions(this, GalveNia.CUser.iUt.EditOemLevelMachineParameter))
                                                {
                                                    CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_REJECTED + " (No Permissions!)");
                                                    return;
                                                }

                                                // On success the old slave is marked deleted, closed
                                                // and set to mode 10 in SlaveSettings. A failed copy
                                                // only sets error, and the loop goes on.
                                                if (copyDeviceSettings(oldSlaves[index], newSlaves[index]))
                                                {
                                                    // [TASK00035556]
                                                    CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, index + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_SUCCESSFUL + " (" + oldSlaves.Count + "/" + (index + 1) + ")");
                                                    oldSlaves[index].Deleted = true;
                                                    oldSlaves[index].Close();
                                                    // [TASK00038023] Setup as a Deleted device
                                                    AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(oldSlaves[index].physNum, 10);
                                                    tryToSaveSlaveSettings = true;
                                                }
                                                else
                                                {
                                                    // [TASK00048259] 
                                                    error = true;
                                                }
                                            }
                                        }
                                        // Nothing is saved or closed unless at least one copy
                                        // succeeded. After errors the user decides; if the user
                                        // declines, the form closes without saving. If any pair
                                        // was refused with No, the user is told to save manually.
                                        if (tryToSaveSlaveSettings)
                                        {
                                            if (!error || VELRETORMessageBox.Show(this, "An error occured during device replacing!\nWould you like to save settings?", CommonText.TextError, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                                            {
                                                // [TASK00048259] 
                                                if (permissionErrorOccured)
                                                {
                                                    //[TASK00035556]
                                                    VELRETORMessageBox.Show(this, "There was an refused device replacing.\nThe settings will not be saved, you should save them manually!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                                                    return;
                                                }
                                                if (SetSlaveSettings())
                                                {
                                                    // Every old slave is marked deleted here, including
                                                    // those whose copy failed when the user chose to
                                                    // save anyway.
                                                    foreach (Slave sl in oldSlaves)
                                                    {
                                                        sl.Deleted = true;
                                                        sl.Close();
                                                        // [TASK00038023] Setup as a Deleted device
                                                        AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(sl.physNum, 10);
                                                    }
                                                    // SaveSlaveSettings runs only after SetSlaveSettings
                                                    // succeeds. Each failure logs and shows its own
                                                    // error code and returns with the form still open.
                                                    if (!SaveSlaveSettings(false))
                                                    {
                                                        //[TASK00035556]
                                                        CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_FAILED + " Save error! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC11C");
                                                        VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVICEREPLEACE_FAILED + "\n Save error! \n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC11C", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                                        return;
                                                    }
                                                }
                                                else
                                                {
                                                    // [TASK00035556]
                                                    CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, newSlaves[0].physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_FAILED + " SetConfig error! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC11D");
                                                    VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVICEREPLEACE_FAILED + "\n SetConfig error! \n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC11D", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                                    return;
                                                }
                                            }
                                            Close();
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // [TASK00035556]
                CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, Err.Message);
                // [TASK00035556]
                CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_FAILED + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC119");
                // Any exception ends the check; the exception text and the failure code are
                // logged, and the code is also shown.
                VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVICEREPLEACE_FAILED + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC119", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }
        // [TASK00072990] 
        // [TASK00037218] 
        private void deviceSwapCheckExtended()
        {
            // Runs only while deviceSwapCheckActive is set and at least one slave is disconnected,
            // configured and not deleted. Old slaves are grouped by vendor ID, product code and
            // revision, and each group is matched with compatible connected unconfigured slaves.
            // The pairs found are offered one at a time with Yes, No, Yes to all and No to all.
            List<Slave> oldSlaves;
            List<Slave> newSlaves;
            // ret turns true on the first successful copy, and only then is the save step reached.
            bool ret = false;
            List<string> profileList = new List<string>();
            // [TASK00065023] 
            List<List<Slave>> slavesOldTmp = new List<List<Slave>>();
            List<List<Slave>> slavesNewTmp = new List<List<Slave>>();

            // x is declared outside the loops because its final value shows whether a matching
            // group was found.
            int x = 0;

            try
            {
                // [TASK00037769]
                // [TASK00052816]
                if (deviceSwapCheckActive && slaves != null && slaves.Count > 0)
                {
                    // [TASK00072990]
                    List<Slave> slaves1 = slaves.GetRange(0, slaves.Count);
                    // slaves1 is a new list holding the same slave objects, so the lookups do not
                    // depend on later changes to the slaves list itself, while changes made to the
                    // slaves are shared.
                    if (slaves1.FindAll(delegate (Slave tSl) { return !tSl.Connected && tSl.conf && !tSl.Deleted; }).Count > 0)
                    {
                        // newSlaves and oldSlaves track the devices still waiting for a partner.
                        // Each successful replacement removes its pair, and the save step needs
                        // both lists to end up empty.
                        newSlaves = slaves1.FindAll(delegate (Slave tSl) { return tSl != null && tSl.Connected && !tSl.conf; });
                        oldSlaves = slaves1.FindAll(delegate (Slave tSl) { return tSl != null && !tSl.Connected && tSl.conf; });

                        // [TASK00072990] 
                        for (int i = 0; i < oldSlaves.Count; i++)
                        {
                            if (oldSlaves[i] != null)
                            {
                                // [TASK00072990] 
                                for (x = 0; x < slavesOldTmp.Count; x++)
                                {
                                    // Groups by identical vendor ID, product code and revision. If
                                    // no group matches, the loop ends with x equal to the group
                                    // count and a new group is started; for example, two old
                                    // slaves of one type and one of another give two groups.
                                    if (slavesOldTmp[x].Count > 0 && slavesOldTmp[x][0].vendId == oldSlaves[i].vendId && slavesOldTmp[x][0].prodCode == oldSlaves[i].prodCode && slavesOldTmp[x][0].revNum == oldSlaves[i].revNum)
                                    {
                                        slavesOldTmp[x].Add(oldSlaves[i]);
                                        break;
                                    }
                                }
                                if (slavesOldTmp.Count == x)
                                {
                                    slavesOldTmp.Add(new List<Slave>());
                                    slavesOldTmp.Last().Add(oldSlaves[i]);
                                }
                            }
                        }
                        if (slavesOldTmp.Count > 0)
                        {
                            for (x = 0; x < slavesOldTmp.Count; x++)
                            {
                                slavesNewTmp.Add(new List<Slave>());
                                // psTmp collects candidate partners for group x in slaves1 order,
                                // tested against the group's first member only.
                                List<Slave> psTmp = new List<Slave>();
                                // [TASK00072990]
                                for (int i = 0; i < slaves1.Count; i++)
                                {
                                    if (slaves1[i] != null && slaves1[i].Connected && !slaves1[i].conf && deviceSwapPossible(slavesOldTmp[x][0], slaves1[i]))
                                    {
                                        psTmp.Add(slaves1[i]);
                                    }
                                }
                                // When the group and candidate counts match, all candidates are
                                // taken; the pairing by position happens after sorting below.
                                if (slavesOldTmp[x].Count == psTmp.Count)
                                {
                                    slavesNewTmp[x] = psTmp;
                                }
                                else
                                {
                                    // Otherwise an old slave is kept only if exactly one candidate
                                    // sits at its saved position, and that candidate becomes its
                                    // partner. For example, a group saved at 3 and 5 with
                                    // candidates at 3, 5 and 7 keeps both, paired with 3 and 5; an
                                    // old slave with no candidate at its saved position drops out.
                                    List<Slave> slTmp = new List<Slave>();
                                    List<Slave> psTmp1 = new List<Slave>();
                                    for (int i = 0; i < slavesOldTmp[x].Count; i++)
                                    {
                                        Slave oldSlave = slavesOldTmp[x][i];
                                        if (psTmp.FindAll(delegate (Slave tNewSl) { return tNewSl.physNum == oldSlave.savedPhysNum; }).Count == 1)
                                        {
                                            slTmp.Add(oldSlave);
                                            psTmp1.Add(psTmp.FindAll(delegate (Slave tNewSl) { return tNewSl.physNum == oldSlave.savedPhysNum; })[0]);
                                        }
                                    }
                                    slavesNewTmp[x] = psTmp1;
                                    slavesOldTmp[x] = slTmp;
                                }
                            }
                        }

                        // [TASK00072990]
                        List<Slave> oldSlaves1 = new List<Slave>();
                        List<Slave> newSlaves1 = new List<Slave>();
                        for (int i = 0; i < slavesOldTmp.Count; i++)
                        {
                            // Within each group, old slaves are sorted by saved position and new
                            // slaves by current position, then paired by index. Old slaves saved
                            // at 2 and 6 with new slaves at 4 and 8 give the pairs 2-4 and 6-8.
                            // Pairs where either side lacks a description or is deleted are left
                            // out.
                            if (slavesNewTmp[i] != null && slavesOldTmp[i] != null && slavesNewTmp[i].Count == slavesOldTmp[i].Count)
                            {
                                slavesOldTmp[i].Sort(delegate (Slave A, Slave B) { return A.savedPhysNum.CompareTo(B.savedPhysNum); });
                                slavesNewTmp[i].Sort(delegate (Slave A, Slave B) { return A.physNum.CompareTo(B.physNum); });

                                for (int ix = 0; ix < slavesNewTmp[i].Count; ix++)
                                {
                                    if (slavesNewTmp[i][ix].xmlConnected && slavesOldTmp[i][ix].xmlConnected && !slavesNewTmp[i][ix].Deleted && !slavesOldTmp[i][ix].Deleted)
                                    {
                                        oldSlaves1.Add(slavesOldTmp[i][ix]);
                                        newSlaves1.Add(slavesNewTmp[i][ix]);
                                    }
                                }
                            }
                        }
                        // The two lists grow together, so this test only rules out the case where
                        // no pair was found.
                        if (oldSlaves1.Count == newSlaves1.Count && oldSlaves1.Count > 0)
                        {
                            // [TASK00035556]
                            CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_NOTICED);
                            // first stays true until the user answers Yes to all, so each pair
                            // gets its own dialog until then. Afterwards mbr keeps YesToAll, and
                            // the remaining pairs are copied without asking.
                            bool first = true;
                            VELRETORDialogResult mbr = VELRETORDialogResult.None;
                            bool error = false;
                            for (int i = 0; i < oldSlaves1.Count; i++)
                            {
                                // [TASK00035556]
                                CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.StartLog, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, oldSlaves1[i].physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_OLDDEVICE + " (" + (oldSlaves1[i].savedPhysNum + 1).ToString() + ") " + oldSlaves1[i].name + " (Ser:" + oldSlaves1[i].serNum.ToString() + ")");
                                // [TASK00035556]
                                CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.StartLog, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, newSlaves1[i].physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_NEWDEVICE + " (" + (newSlaves1[i].physNum + 1).ToString() + ") " + newSlaves1[i].name + " (Ser:" + newSlaves1[i].serNum.ToString() + ")");

                                // The dialog shows both slaves with their one-based positions and
                                // serial numbers, and a total/current counter.
                                if (first == true)
                                {
                                    // [TASK00037218] 
                                    // [TASK00048259] 
                                    mbr = VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVICEREPLEACE_NOTICED + " (" + oldSlaves1.Count + "/" + (i + 1) + ")\n" + ZentaDex_Resource.DEVICEREPLEACE_OLDDEVICE + " (" + (oldSlaves1[i].savedPhysNum + 1).ToString() + ") " + oldSlaves1[i].name + " (Ser:" + oldSlaves1[i].serNum.ToString() + ")" + "\n" + ZentaDex_Resource.DEVICEREPLEACE_NEWDEVICE + " (" + (newSlaves1[i].physNum + 1).ToString() + ") " + newSlaves1[i].name + " (Ser:" + newSlaves1[i].serNum.ToString() + ")" + "\n" + ZentaDex_Resource.DEVICEREPLEACE_QUESTION, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);

                                    // Permission is checked when a Yes is given. Without
                                    // EditOemLevelMachineParameter the check ends: pairs copied
                                    // before stay copied, but nothing is saved.
                                    if (mbr == VELRETORDialogResult.Yes || mbr == VELRETORDialogResult.YesToAll)
                                    {
                                        //[TASK00035556]
                                        if (!GalveNia.CUser.GetPermissions(this, GalveNia.CUser.iUt.EditOemLevelMachineParameter))
                                        {
                                            CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_REJECTED + " (No Permissions!)");
                                            return;
                                        }
                                    }

                                    switch (mbr)
                                    {
                                        case VELRETORDialogResult.No:
                                            // [TASK00035556]
                                            CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.StartLog, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, newSlaves1[0].physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_REJECTED);
                                            // No skips only this pair; the pair stays in oldSlaves
                                            // and newSlaves, which later prevents the automatic
                                            // save.
                                            continue;
                                        case VELRETORDialogResult.NoToAll:
                                            // [TASK00035556]
                                            CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.StartLog, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, newSlaves1[0].physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_REJECTED);

                                            // [TASK00058514] 
                                            if (VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVICEREPLEACE_ASKDISABLE, CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                                            {
                                                // With deviceSwapCheckActive off, later calls return
                                                // at the first test without checking anything.
                                                deviceSwapCheckActive = false;
                                            }
                                            return;
                                        case VELRETORDialogResult.YesToAll:
                                            first = false;
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                if (mbr == VELRETORDialogResult.Yes || mbr == VELRETORDialogResult.YesToAll)
                                {
                                    // A successful copy marks the old slave deleted, closes it and
                                    // sets mode 10 for its position. A failed copy only sets
                                    // error.
                                    if (copyDeviceSettings(oldSlaves1[i], newSlaves1[i]))
                                    {
                                        // [TASK00035556]
                                        CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, i + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_SUCCESSFUL + " (" + oldSlaves1.Count + "/" + (i + 1) + ")");
                                        oldSlaves1[i].Deleted = true;
                                        oldSlaves1[i].Close();
                                        // [TASK00038023] Setup as a Deleted device
                                        AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(oldSlaves1[i].physNum, 10);
                                        ret = true;
                                        // Removing the pair from the pending lists means the
                                        // emptiness test below counts only devices still without a
                                        // replacement.
                                        if (newSlaves.Contains(newSlaves1[i]))
                                        {
                                            newSlaves.Remove(newSlaves1[i]);
                                        }
                                        if (oldSlaves.Contains(oldSlaves1[i]))
                                        {
                                            oldSlaves.Remove(oldSlaves1[i]);
                                        }
                                    }
                                    else
                                    {
                                        // [TASK00048259] 
                                        error = true;
                                    }
                                }
                            }
                            // [TASK00064640] is true even if error occurred
                            if (ret)
                            {
                                // The user is asked only when a copy failed. Declining logs the
                                // refusal and leaves the form open with nothing saved.
                                if (!error || VELRETORMessageBox.Show(this, "Error occured during device replacing!\nWould you like to save settings?", CommonText.TextError, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                                {
                                    // Saving happens only when no unpaired old or new device
                                    // remains. The user is told, the settings are applied with
                                    // SetSlaveSettings and saved with SaveSlaveSettings(false),
                                    // and the form closes. Each failure logs and shows its own
                                    // error code and returns with the form open.
                                    if (oldSlaves.Count == 0 && newSlaves.Count == 0)
                                    {
                                        VELRETORMessageBox.Show(this, "Device replacement operation has ended." + "\n" + "Settings will be saved and the window will close!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information, VELRETORMessageBoxDefaultButton.Button1);
                                        if (SetSlaveSettings())
                                        {
                                            if (!SaveSlaveSettings(false))
                                            {
                                                //e inserito messaggio su popup singolo e file messaggi
                                                // [TASK00035556]
                                                CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_FAILED + " Save error! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC11C");
                                                VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVICEREPLEACE_FAILED + "\n Save error! \n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC11C", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            // [TASK00035556]
                                            CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, newSlaves1[0].physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_FAILED + " SetConfig error! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC11D");
                                            VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVICEREPLEACE_FAILED + "\n SetConfig error! \n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC11D", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                            return;
                                        }
                                        Close();
                                    }
                                    else
                                    {
                                        // Some devices remain unpaired, refused or unconfigured,
                                        // so the configuration is left to be set and saved by
                                        // hand.
                                        CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, "After device replacement remained devices which are unconnected or unconfigured.\nThe settings will not be saved, you should set and save the configuration manually!");
                                        VELRETORMessageBox.Show(this, "After device replacement remained devices which are unconnected or unconfigured.\nThe settings will not be saved, you should set and save the configuration manually!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                                        return;
                                    }
                                }
                                else
                                {
                                    CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, "Set and save config was refused (because of errors) by the user!");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // [TASK00035556]
                CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, Err.Message);
                // [TASK00035556]
                CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, iFuncKey.DeviceSwapCheck, 0, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_FAILED + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC119");
                // Any exception ends the check; the exception text and the failure code are
                // logged, and the code is also shown to the user.
                VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVICEREPLEACE_FAILED + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC119", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }
    }
}
