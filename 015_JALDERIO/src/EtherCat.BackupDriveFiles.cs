/*
 * Backs up the parameters of every connected SoE-capable slave into one text file per slave and
 * drive number, and offers helpers that turn raw slave data into readable drive-type and port
 * strings. The backup collects the usable slaves and reserves each one's SoE mailbox. It then
 * walks drive numbers upward, polling each slave's upload state machine, and writes a file for
 * each finished upload. It reports through the shared fields globalBarValue, backupErrString and
 * backupIsRunning, which the three SaveBackupDriveFiles_ getters read while it runs. Every exit
 * path releases the mailboxes it reserved and clears backupIsRunning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using AlnoTo.Direct.EtherCAT;
using static AlnoTo.Direct.EtherCAT.MailBox;
using static MiriRel.CMessages;
using CalraDor;
using AlnoTo.Direct.EtherCAT;
using TelmeDor;
using System.Runtime.CompilerServices;

namespace JALDERIO
{
    public partial class EtherCat : TouchForm
    {
        #region Private methods
        private void SaveBackupDriveFiles()
        {
            // Holds only slaves whose busy flag this method set, so the cleanup loops release
            // exactly those mailboxes and none held by other code.
            List<Slave> sCurSlaves = new List<Slave>();
            double iProcSumm = 0;
            // Starts at 1 so the drive loop runs at least once. It grows to the largest
            // GetMaxDriveNo + 1 over the accepted slaves; a slave whose highest drive number is 2
            // raises it to 3.
            int iMaxDrive = 1;
            // Problems with single slaves go here instead of stopping the run, so the backup goes
            // on with the rest.
            List<string> ErrorList = new List<string>();
            try
            {
                int iData = 0;
                Boolean bFlag = true;
                //__Создать список доступных устройств 
                foreach (Slave s in slaves)
                {
                    // Slaves without the SoE mailbox protocol are skipped silently, with no entry
                    // in ErrorList.
                    if ((s.mailProt & MailProt.SOE) == MailProt.SOE)
                    {
                        if (s.Connected && !s.Deleted)
                        {
                            try
                            {
                                byte[] sio = new byte[2];
                                // A failed or throwing status read does not exclude the slave; the
                                // empty catch lets it go on to the mailbox checks.
                                if (Convert.ToBoolean(SlaveInfo.GetSlData(ref sio, 2, s.physNum, 1)))
                                {
                                    Int16 als = BitConverter.ToInt16(sio, 0);
                                    // Values below 2 and the value 3 are what the code reports as
                                    // non-mailbox states, so such a slave is skipped.
                                    if ((als < 2) || (als == 3))
                                    {
                                        ErrorList.Add("Non-mailbox state! (" + s.name + ", " + s.serNum.ToString() + ", " + ((tALStatus)als).ToString() + ")");
                                        continue;
                                    }
                                }
                            }
                            catch { }
                            if (s.mailSoE != null)
                            {
                                // Only a slave whose busy flag is set here is added; a busy slave
                                // is reported and left out.
                                if (s.mailSoE.setBusyFlag())
                                {
                                    sCurSlaves.Add(s);
                                    if (s.mailSoE.GetMaxDriveNo + 1 > iMaxDrive) iMaxDrive = s.mailSoE.GetMaxDriveNo + 1;
                                }
                                else
                                {
                                    ErrorList.Add("MailSoE Busy! (" + s.name + ", " + s.serNum.ToString() + ")");
                                }
                            }
                            else
                            {
                                ErrorList.Add("No MailSoE! (" + s.name + ", " + s.serNum.ToString() + ")");
                            }
                        }
                        else
                        {
                            ErrorList.Add("Device Not connected or deleted! (" + s.name + ", " + s.serNum.ToString() + ")");
                        }//!(Connected||Deleted)
                    }
                }
                // Each collected problem is posted as its own message, and the backup still goes
                // on with the slaves that were accepted.
                if (ErrorList.Count > 0)
                {
                    foreach (string s in ErrorList)
                    {
                        MiriRel.CMessages.SetMsgFromCSharp
                        ( 0, 9, 901, 20, 0, 0, 0, 
                        "Drive parameter backup error occured! Error: " + s);
                    }
                }
                if (sCurSlaves.Count > 0)
                {
#region Получение описаний параметров
                    for (byte drNo = 0; drNo < iMaxDrive; drNo++)
                    {//__По порядку - по доступным приводам на всех устройствах 
                        //__Задать текущий драйвер для всех контроллеров
                        foreach (Slave s in sCurSlaves)
                        {
                            // A slave that rejects this drive number gets no upload started and is
                            // left out of the wait loop below, which only polls slaves whose
                            // active drive equals drNo.
                            if (s.mailSoE.SetActualDriveNumber(drNo))
                            {
                                if (!s.mailSoE.StartUploadStateMachine())
                                {
                                    // If one upload cannot start, every reserved mailbox is
                                    // released and the whole backup stops with code 0xC100 and
                                    // that slave's physical number.
                                    foreach (Slave sTmp in sCurSlaves)
                                    {
                                        sTmp.mailSoE.resetBusyFlag();
                                    }
                                    backupErrString = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC100 (" + s.physNum + ")";
                                    backupIsRunning = false;
                                    return;
                                }
                            }
                        }
                        bFlag = true;
                        int iSlaveNum;
                        //__UpLoad с ожиданием
                        for (iSlaveNum = 0;
                            bFlag && (iSlaveNum < 3000); iSlaveNum++)
                        {
                            // Cleared each pass and ORed with every polled slave's result, so the
                            // loop ends only when no slave on this drive number still reports
                            // work.
                            bFlag = false;
                            iProcSumm = 0;
                            int ii = 0;
                            foreach (Slave s in sCurSlaves)
                            {
                                if (s.mailSoE.GetActDriveNo == drNo)//Если это устройство использует текущий привод
                                {
                                    bFlag |= s.mailSoE.uploadStateMachine(ref iData);
                                    iProcSumm += iData;
                                    ii++;
                                }
                            }
                            // The bar is split into iMaxDrive equal parts, plus this drive's
                            // average progress scaled into its part. With iMaxDrive 2, drNo 1 and
                            // two slaves reporting 40 and 60, this gives 50 + 50 / 2 = 75. When no
                            // slave is on this drive number, ii is 0 and only the first term is
                            // used.
                            globalBarValue = (int)(100.0/((double)(iMaxDrive))*((double)drNo)+(ii==0?0.0:iProcSumm/((double)(ii)))/((double)(iMaxDrive)));
                            // At most 3000 passes of about 100 ms, so each drive number may take
                            // roughly 300 seconds before the timeout below.
                            System.Threading.Thread.Sleep(100);
                        }
                        // bFlag is still true only when the pass limit ran out with a slave still
                        // busy.
                        if (bFlag)
                        {
                            foreach (Slave sTmp in sCurSlaves)
                            {
                                sTmp.mailSoE.resetBusyFlag();
                            }
                            backupErrString = "Timeout! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC102";
                            backupIsRunning = false;
                            return;
                        }
                        foreach (Slave s in sCurSlaves)
                        {
                            if (s.mailSoE.GetActDriveNo == drNo)//Если это устройство использует текущий привод
                            {
                                MailSoE.uploadStates upState = s.mailSoE.GetUploadState;
                                List<MBDataHeader> praHedList = s.mailSoE.GetUploadInitCmdHeadList;
                                List<byte[]> praDataList = s.mailSoE.GetUploadInitCmdDataList;
                                // A slave whose upload ended in any other state gets no file and
                                // no error message.
                                if (upState == MailSoE.uploadStates.stParGetComplete)
                                {
                                    List<string> comment = new List<string>();
                                    comment = ECAT.ConfigFiles.GenerateSoEFileInfo(s, drNo);
                                    List<tSoEParam> tSoEParList = new List<tSoEParam>();
                                    tSoEParam tSoEPar = null;
                                    // Every IDN reported by the slave is read into the list in the
                                    // same order; tSoEPar goes by ref so each call can set it.
                                    ushort[] iidnArray = s.mailSoE.GetIDNList().ToArray();
                                    foreach (ushort iidn in iidnArray)
                                    {
                                        s.mailSoE.GetSoEPar(iidn, ref tSoEPar);
                                        tSoEParList.Add(tSoEPar);
                                    }
                                    try
                                    {
                                        // Drops a trailing assignment line left by an earlier
                                        // backup, so repeated runs keep one such line and not a
                                        // growing stack.
                                        if ((s.commentList.Count > 0) &&
                                            (s.commentList[s.commentList.Count - 1].Contains("Device assignment:")))
                                        {
                                            s.commentList.RemoveAt(s.commentList.Count - 1);
                                        }
                                        string portAssignment = getConnectionString(s);
                                        // Keeps the connection string up to and including its last
                                        // slash; "A/B/C" gives "A/B/". A null string or one with
                                        // no slash gives "None".
                                        s.commentList.Add("Device assignment: " +
                                            (portAssignment == null || portAssignment.IndexOf("/") < 0 ? "None" :
                                            portAssignment.Substring(0, portAssignment.LastIndexOf("/") + 1)));
                                    }
                                    catch (Exception ex)
                                    {
                                        // If building the line throws, the exception text is
                                        // recorded as the assignment.
                                        s.commentList.Add("Device assignment: " + ex.Message);
                                    }
                                    // The file name uses physNum + 1 padded to four digits and a
                                    // letter counted from 'A' by drive number; physNum 4 and drNo
                                    // 1 give "Device_0005_B.par".
                                    MailSoE.TextFileSave(
                                        backupDirectory +
                                        "Device_" + (s.physNum + 1).ToString("D4") + "_" + ((Char)((Byte)'A' + drNo)).ToString() +
                                        ".par",
                                        comment, s.commentList, tSoEParList, true, -1, praHedList, praDataList);
                                }
                            }//!ActDrive == drNo
                        }//!foreach(slave)
                    }//!forNo
#endregion
                    // The normal path releases every mailbox reserved above once all drive numbers
                    // are done.
                    foreach (Slave s in sCurSlaves)
                    {
                        s.mailSoE.resetBusyFlag();
                    }
                }
            }
            catch
            {
                // Any exception not caught inside the loops ends here. It releases the reserved
                // mailboxes and reports code 0xC103, and no further files are written.
                foreach (Slave s in sCurSlaves)
                {
                    s.mailSoE.resetBusyFlag();
                }
                backupErrString = ZentaDex_Resource.SOE_ERR_ERRORCODE+" 0xC103";
                backupIsRunning = false;
                return;
            }
            // Reached only when the run finishes without an early return. An empty error string
            // with backupIsRunning false is what the getters show as success.
            backupErrString = "";
            backupIsRunning = false;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Posts the given text through the same message call as the backup errors, with a
        /// different fixed set of codes.
        /// </summary>
        private void MsgFromCSharp(string mString)
        {
            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 166, 0, 0, 0, 0, mString);
        }

        /// <summary>EtherCAT vendor id and product code of the T2 drive, which keeps its control software version in P-0-0030 (system report).
        /// Their numbers are not named anywhere here: taken free, so that no slave matches until the real ones are set.</summary>
        public const uint AtosVendorID = 0xFFFFFFFF;
        public const uint T2ProductCode = 0xFFFFFFFF;

        /// <summary>
        /// Returns "Invalid description code!" for a null parameter and for any exception while
        /// reading its first data string. Text parameters are matched by their first four
        /// characters in any case; "46a1xyz" becomes "DAC 180/360". A text string of four
        /// characters or fewer counts as invalid. Other data types must match a whole value such as
        /// "12" exactly. Anything unlisted gives "Unknown description code!".
        /// </summary>
        public static string DescriptionCodeToDriveType(tSoEParam tPar)
        {
            if (tPar != null)
            {
                try
                {
                    string sPar=tPar.GetData()[0];
                    if (tPar.Attr.DataType == attrDataType.Text)
                    {//Драйвер из сложных - вид и номинальные токи
                        if ((sPar != null)&&(sPar.Length > 4))
                        {
                            switch (sPar.Substring(0, 4).ToUpper())
                            {
                                case "4531":
                                    sPar = "DSC 10/20";
                                    break;
                                case "4631":
                                    sPar = "DAC 10/20";
                                    break;
                                case "4541":
                                    sPar = "DSC 20/40";
                                    break;
                                case "4641":
                                    sPar = "DAC 20/40";
                                    break;
                                case "4561":
                                    sPar = "DSC 40/80";
                                    break;
                                case "4661":
                                    sPar = "DAC 40/80";
                                    break;
                                case "4571":
                                    sPar = "DSC 60/120";
                                    break;
                                case "4671":
                                    sPar = "DAC 60/120";
                                    break;
                                case "4431":
                                    sPar = "DIC 10/20";
                                    break;
                                case "4441":
                                    sPar = "DIC 20/40";
                                    break;
                                case "4461":
                                    sPar = "DIC 40/80";
                                    break;
                                case "4471":
                                    sPar = "DIC 60/120";
                                    break;
                                case "4481":
                                    sPar = "DIC 80/120";
                                    break;
                                case "4581":
                                    sPar = "DSC 80/160";
                                    break;
                                case "4681":
                                    sPar = "DAC 80/160";
                                    break;
                                case "4491":
                                    sPar = "DIC 120/240";
                                    break;
                                case "4591":
                                    sPar = "DSC 120/240";
                                    break;
                                case "4691":
                                    sPar = "DAC 120/240";
                                    break;
                                case "46A1":
                                    sPar = "DAC 180/360";
                                    break;
                                default:
                                    sPar = "Unknown description code!";
                                    break;
                            }
                        }
                        else
                        {
                            sPar = "Invalid description code!";
                        }
                    }
                    else
                    {//Драйвер из просто - значение
                        switch (sPar)
                        {
                            case "2":
                                sPar = "DS 2/4";
                                break;
                            case "6":
                                sPar = "DS 6/12";
                                break;
                            case "12":
                                sPar = "DS 12/24";
                                break;
                            case "18":
                                sPar = "DS 18/36";
                                break;
                            case "24":
                                sPar = "DS 24/48";
                                break;
                            case "36":
                                sPar = "DS 36/72";
                                break;
                            default:
                                sPar = "Unknown description code!";
                                break;
                        }
                    }
                    return sPar;
                }
                catch { }
            }
            return "Invalid description code!";
        }

        /// <summary>
        /// Reads one option byte and decodes four 2-bit fields from the low bits upward: 3 gives
        /// "RJ45", 2 gives "LVDS", anything else "NNN". A " / " follows each field other than
        /// "NNN", except the fourth. An extra " / " is added after the second field when bit 5 or 7
        /// is set. The result is "" if the read reports failure and "err" if an exception is
        /// thrown.
        /// </summary>
        public static string GetDevicePortType(int physIndex)//physical index of device
        {
            try
            {
                byte[] data = new byte[1];
                string retStr = "";
                string retStrBlock = "";
                if (Convert.ToBoolean(SlaveInfo.GetSlData(ref data, 1, physIndex, (byte)SlaveInfo.SlData.Portion1OptionCfg)))
                {
                    for (Int32 i = 0; i < 4; i++)
                    {
                        retStr = ((((((int)data[0]) >> 2 * i) & 3) == (Int32)3)
                            ? "RJ45"
                            : ((((((int)data[0]) >> 2 * i) & 3) == 2)
                                 ? "LVDS"
                                 : "NNN"));
                        retStrBlock += retStr;
                        if (i == 1 && ((data[0] & 0xa0) != 0)) retStrBlock += " / ";
                        if (i != 3) retStrBlock += retStr == "NNN" ? "" : " / ";
                    }
                }
                return retStrBlock;
            }
            catch
            {
                return "err";
            }
        }

        /// <summary>
        /// True once the backup has returned by any path, since every exit clears backupIsRunning.
        /// </summary>
        public bool SaveBackupDriveFiles_Ready()
        {
            return !backupIsRunning;
        }

        public int SaveBackupDriveFiles_GetPerCent()
        {
            // Caps the shared progress value at 100 for callers.
            return ((globalBarValue > 100)?100:globalBarValue);
        }

        /// <summary>
        /// Empty after a successful run; otherwise it holds the code set by the path that stopped
        /// the backup.
        /// </summary>
        public string SaveBackupDriveFiles_GetErr()
        {
            return backupErrString;
        }

        /// <summary>
        /// Gives out the form's own list object, so changes made through it change the form's slave
        /// list.
        /// </summary>
        public List<Slave> GetSlaveList
        {
            get { return slaves; }
        }
        #endregion

        /// <summary>
        /// Releases the designer-created components only when disposing is true, then lets the base
        /// form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
