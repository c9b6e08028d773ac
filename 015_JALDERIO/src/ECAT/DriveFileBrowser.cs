/*
 * A modal picker that lists the EtherCAT slaves it is given, shows the identity numbers of the
 * highlighted one, and returns a device parameter file path through SelectedFile. OK looks in
 * Config.PathECATDevice for a .bin file whose header carries the same vendor, product, revision
 * and serial numbers, while the browse button accepts any file the user picks. Callers construct
 * the form, call Init to fill the list, show it, then read SelectedFile, SelectedFromDeviceDir and
 * the four identity properties. The static ParseDeviceBIN and StartUpListFileLoad read a device
 * file's header and its stored mailbox command list, and GetDeviceFilename reads the same leading
 * header fields, so the byte offsets in these readers must stay in step.
 */
using static AlnoTo.Direct.EtherCAT.MailBox;
using TelmeDor;
using AlnoTo.Direct.EtherCAT;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace JALDERIO.ECAT
{
    public class DriveFileBrowser : CalraDor.TouchRealForm
    {
        private IContainer components;

        private TelmeDor.VELRETORPanel nctPanelDrv;

        private TelmeDor.VELRETORButton nctButton_Cancel;

        private TelmeDor.VELRETORButton nctButton_SeekInFileSystem;

        private ListBox listBoxFiles;

        private TelmeDor.VELRETORButton nctButton_OK;

        private TelmeDor.VELRETORLabel nctLabel_Serial;

        private TelmeDor.VELRETORLabel nctLabel_Rev;

        private TelmeDor.VELRETORLabel nctLabel_ProdCode;

        private TelmeDor.VELRETORLabel nctLabel_Vendor;

        private TelmeDor.VELRETORButton nctButton_Export;

        /// <summary>
        /// Path chosen by OK or by the browse dialog; null until then, and set to an empty string
        /// when OK's lookup finds no match, because the out argument writes straight into this
        /// field.
        /// </summary>
        private string selectedFile;

        /// <summary>
        /// True when the path came from the identity match in the device directory, false when it
        /// came from the file dialog, so callers can tell the two sources apart.
        /// </summary>
        private bool selectedFromDeviceDir;

        /// <summary>
        /// Slaves in the same order as the list box rows; SelectedIndex is used as a direct index
        /// into this list, so rows must never be added or reordered independently.
        /// </summary>
        private List<Slave> allSlaveList;

        /// <summary>
        /// Identity of the highlighted slave, refreshed by the selection handler; these keep their
        /// last values when the selection becomes invalid.
        /// </summary>
        private uint nrVend;

        private uint nrProd;

        private uint nrRev;

        private uint nrSer;

        public string SelectedFile
        {
            get
            {
                return this.selectedFile;
            }
        }

        public bool SelectedFromDeviceDir
        {
            get
            {
                return this.selectedFromDeviceDir;
            }
        }

        /// <summary>
        /// Reflects the last highlighted row, not necessarily the slave whose file was picked
        /// through the browse button.
        /// </summary>
        public uint SelectedVendId
        {
            get
            {
                return this.nrVend;
            }
        }

        public uint SelectedProdCode
        {
            get
            {
                return this.nrProd;
            }
        }

        public uint SelectedRevision
        {
            get
            {
                return this.nrRev;
            }
        }

        public uint SelectedSerNum
        {
            get
            {
                return this.nrSer;
            }
        }

        /// <summary>
        /// Controls must exist before texts and colors are set, so InitializeComponent runs first;
        /// the list stays empty until Init is called, and the labels show a dash placeholder until
        /// a row is selected.
        /// </summary>
        public DriveFileBrowser(List<Slave> _allSlaveList)
        {
            this.InitializeComponent();
            this.allSlaveList = _allSlaveList;
            this.captionBar.Text = "Picking up startup data";
            this.Location = CalraDor.Display.Center(this.Size);
            base.CloseReally = true;
            this.nctButton_OK.Text = CommonText.TextMenuOk;
            this.nctButton_Export.Text = ZentaDex_Resource.SOE_TXT_EXPORT_BIN2TXT;
            this.nctButton_SeekInFileSystem.Text = ZentaDex_Resource.SOE_TXT_SEEKINFILESYSTEM;
            this.nctButton_Cancel.Text = CommonText.TextMenuCancel;
            this.nctLabel_Vendor.Text = ZentaDex_Resource.ECAT_VENDORID + ": -";
            this.nctLabel_ProdCode.Text = ZentaDex_Resource.ECAT_PRODCODE + ": -";
            this.nctLabel_Rev.Text = ZentaDex_Resource.ECAT_REVNUM + ": -";
            this.nctLabel_Serial.Text = ZentaDex_Resource.ECAT_SERIAL + ": -";
            this.SetMyFormStyle();
            this.selectedFile = null;
        }

        /// <summary>
        /// Gives the four buttons the active color set and makes the panel, labels and list box
        /// follow the form's own colors; layout is suspended so all changes apply in one pass.
        /// </summary>
        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            this.nctButton_OK.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_Export.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_SeekInFileSystem.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_Cancel.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctPanelDrv.ForeColor = this.ForeColor;
            this.nctPanelDrv.BackColor = this.BackColor;
            this.nctLabel_Vendor.ForeColor = this.ForeColor;
            this.nctLabel_Vendor.BackColor = this.BackColor;
            this.nctLabel_ProdCode.ForeColor = this.ForeColor;
            this.nctLabel_ProdCode.BackColor = this.BackColor;
            this.nctLabel_Rev.ForeColor = this.ForeColor;
            this.nctLabel_Rev.BackColor = this.BackColor;
            this.nctLabel_Serial.ForeColor = this.ForeColor;
            this.nctLabel_Serial.BackColor = this.BackColor;
            this.listBoxFiles.ForeColor = this.ForeColor;
            this.listBoxFiles.BackColor = this.BackColor;
            this.ResumeLayout();
        }

        /// <summary>
        /// Rebuilds the list box from allSlaveList, one row per slave in list order, and returns
        /// false instead of throwing if anything fails, for example when the slave list is null.
        /// </summary>
        public bool Init()
        {
            bool result;
            try
            {
                this.listBoxFiles.Items.Clear();
                int entryNumber = 1;
                using (List<Slave>.Enumerator enumerator = this.allSlaveList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        Slave current = enumerator.Current;
                        // A row reads like "1  Connected  name"; a disconnected slave shows a
                        // padded X instead of the word. The row number is 1-based while
                        // SelectedIndex stays 0-based.
                        this.listBoxFiles.Items.Add((entryNumber++).ToString() + "  " + ((current.Connected ? "Connected" : "    X    ") + "  " + current.name));
                    }
                }
                // Selecting the first row raises SelectedIndexChanged, which fills the identity
                // labels; with an empty list nothing is selected and the labels keep their dashes.
                if (this.allSlaveList.Count > 0)
                {
                    this.listBoxFiles.SelectedIndex = 0;
                }
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Copies the four identity numbers of the slave at SelectedIndex into the fields and
        /// labels. When no row is selected (SelectedIndex -1, as during Items.Clear) the list
        /// indexer throws on the first read, so no field changes and the catch restores the dash
        /// placeholders.
        /// </summary>
        private void listBoxFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.nrVend = this.allSlaveList[this.listBoxFiles.SelectedIndex].vendId;
                // Vendor id 1326 is shown as a fixed name string; any other id is shown as its
                // decimal number.
                this.nctLabel_Vendor.Text = ZentaDex_Resource.ECAT_VENDORID + ": " + ((this.nrVend == 1326u) ? "Vendorsoft" : this.nrVend.ToString());
                this.nrProd = this.allSlaveList[this.listBoxFiles.SelectedIndex].prodCode;
                this.nctLabel_ProdCode.Text = ZentaDex_Resource.ECAT_PRODCODE + ": " + this.nrProd.ToString();
                this.nrRev = this.allSlaveList[this.listBoxFiles.SelectedIndex].revNum;
                this.nctLabel_Rev.Text = ZentaDex_Resource.ECAT_REVNUM + ": " + this.nrRev.ToString();
                this.nrSer = this.allSlaveList[this.listBoxFiles.SelectedIndex].serNum;
                this.nctLabel_Serial.Text = ZentaDex_Resource.ECAT_SERIAL + ": " + this.nrSer.ToString();
            }
            catch
            {
                this.nctLabel_Vendor.Text = ZentaDex_Resource.ECAT_VENDORID + ": -";
                this.nctLabel_ProdCode.Text = ZentaDex_Resource.ECAT_PRODCODE + ": -";
                this.nctLabel_Rev.Text = ZentaDex_Resource.ECAT_REVNUM + ": -";
                this.nctLabel_Serial.Text = ZentaDex_Resource.ECAT_SERIAL + ": -";
            }
        }

        /// <summary>
        /// DialogResult is set before closing so ShowDialog returns Cancel to the caller.
        /// </summary>
        private void nctButton_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            base.CloseItReally();
        }

        /// <summary>
        /// Closes with OK only when GetDeviceFilename returns true. When several files match, that
        /// method has already shown an error but still returns true with the first path, so the
        /// form closes with that one.
        /// </summary>
        private void nctButton_OK_Click(object sender, EventArgs e)
        {
            // No selection means the click is ignored; an index past the end of the slave list
            // also falls through without any message.
            if (this.listBoxFiles.SelectedIndex <= -1)
            {
                return;
            }
            if (this.listBoxFiles.SelectedIndex < this.allSlaveList.Count)
            {
                uint vendId = this.allSlaveList[this.listBoxFiles.SelectedIndex].vendId;
                uint prodCode = this.allSlaveList[this.listBoxFiles.SelectedIndex].prodCode;
                uint revNum = this.allSlaveList[this.listBoxFiles.SelectedIndex].revNum;
                uint serNum = this.allSlaveList[this.listBoxFiles.SelectedIndex].serNum;
                // The directory is checked first so a missing directory gets its own message
                // instead of the generic read error from GetDeviceFilename.
                if (new DirectoryInfo(Config.PathECATDevice).Exists)
                {
                    // The out argument writes into selectedFile even on failure, where it becomes
                    // an empty string.
                    if (DriveFileBrowser.GetDeviceFilename(vendId, prodCode, revNum, serNum, out this.selectedFile))
                    {
                        this.selectedFromDeviceDir = true;
                        this.DialogResult = DialogResult.OK;
                        base.CloseItReally();
                        return;
                    }
                    VELRETORMessageBox.Show("Selected slave has no saved parameters!");
                    return;
                }
                else
                {
                    VELRETORMessageBox.Show("No 'Devices' directory!");
                }
            }
        }

        /// <summary>
        /// Reads the identity header of every *.bin file in the device directory and returns the
        /// full path of the one matching all four numbers. A file that cannot be opened or ends too
        /// early raises IOException (EndOfStreamException derives from it) and is skipped; any
        /// other exception shows error 0xC0A0 and returns false. When nothing matches it returns
        /// false with an empty name.
        /// </summary>
        private static bool GetDeviceFilename(uint pVend, uint pProd, uint pRev, uint pSer, out string oFilename)
        {
            oFilename = "";
            List<Slave> fileSlaves = new List<Slave>();
            bool result;
            try
            {
                foreach (FileInfo fileInfo in new DirectoryInfo(Config.PathECATDevice).GetFiles("*.bin"))
                {
                    try
                    {
                        using (NCTFileStream nctFileStream = new NCTFileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read))
                        {
                            using (BinaryReader binaryReader = new BinaryReader(nctFileStream))
                            {
                                // The first two UInt32 values are the file version and a field
                                // that ParseDeviceBIN also skips; the identity starts at byte
                                // offset 8 as four UInt32 values, followed by the UInt16 protocol
                                // word.
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt32();
                                uint vendId = binaryReader.ReadUInt32();
                                uint prodCode = binaryReader.ReadUInt32();
                                uint revNum = binaryReader.ReadUInt32();
                                uint serNum = binaryReader.ReadUInt32();
                                ushort mailProt = binaryReader.ReadUInt16();
                                // The full path is passed as the slave's name and read back from
                                // slave.name on a match; note the constructor takes vendId after
                                // the other three numbers.
                                fileSlaves.Add(new Slave(fileInfo.FullName, prodCode, revNum, serNum, vendId, 0, mailProt));
                            }
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
                // A second match shows error 0xC0A1 and returns true at once, keeping the first
                // matching path in oFilename; which file counts as first follows the order
                // GetFiles returns.
                bool found = false;
                foreach (Slave slave in fileSlaves)
                {
                    if (pVend == slave.vendId && pProd == slave.prodCode && pRev == slave.revNum && pSer == slave.serNum)
                    {
                        if (!found)
                        {
                            found = true;
                            oFilename = slave.name;
                        }
                        else
                        {
                            VELRETORMessageBox.Show(null, "There are at least two files which are connected to this device!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0A1", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand, VELRETORMessageBoxDefaultButton.Button1);
                            result = true;
                            return result;
                        }
                    }
                }
                // Success is judged by a non-empty path, so any single match yields true.
                result = (oFilename != "");
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0A0\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand, VELRETORMessageBoxDefaultButton.Button1);
                oFilename = "";
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Reads a device file from its start: version, identity and protocol go into the ref
        /// arguments, the blocks after them are only read to move past them, and when the protocol
        /// is not None the trailing startup command list is handed to StartUpListFileLoad. Returns
        /// false for versions above 11, when the command list fails, or after showing error 0xC0A2
        /// on any exception such as a truncated file; tSlave may then be partly filled.
        /// </summary>
        public static bool ParseDeviceBIN(string deviceFilename, ref Slave tSlave, ref uint fileVersion, ref List<MBDataHeader> oListHeaders, ref List<byte[]> oListDatas)
        {
            // Only a progress value that StartUpListFileLoad's signature requires; it is discarded
            // here.
            byte percent = 0;
            bool result;
            try
            {
                using (NCTFileStream nctFileStream = new NCTFileStream(deviceFilename, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader binaryReader = new BinaryReader(nctFileStream))
                    {
                        fileVersion = binaryReader.ReadUInt32();
                        binaryReader.ReadUInt32();
                        // Versions 0 through 11 are accepted; the check comes before any identity
                        // field is read, so tSlave is untouched on this path.
                        if (fileVersion > 11u)
                        {
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_WRONGIMPORTFILEVERSION, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand, VELRETORMessageBoxDefaultButton.Button1);
                            result = false;
                        }
                        else
                        {
                            tSlave.vendId = binaryReader.ReadUInt32();
                            tSlave.prodCode = binaryReader.ReadUInt32();
                            tSlave.revNum = binaryReader.ReadUInt32();
                            tSlave.serNum = binaryReader.ReadUInt32();
                            tSlave.mailProt = (MailProt)binaryReader.ReadUInt16();
                            binaryReader.ReadUInt16();
                            // Version 11 files carry one more UInt16 here than older ones; reading
                            // it for an older file, or skipping it for a newer one, would shift
                            // every later read by two bytes.
                            if (fileVersion > 10u)
                            {
                                binaryReader.ReadUInt16();
                            }
                            binaryReader.ReadByte();
                            binaryReader.ReadUInt32();
                            binaryReader.ReadUInt32();
                            binaryReader.ReadUInt32();
                            binaryReader.ReadUInt32();
                            binaryReader.ReadUInt32();
                            binaryReader.ReadUInt32();
                            // A flag byte of 1 means a 34-byte block follows (one UInt32, one
                            // UInt16, seven UInt32); any other value means the block is absent.
                            if (binaryReader.ReadByte() == 1)
                            {
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt16();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt32();
                            }
                            // Five tables follow, each prefixed by an Int32 count, with fixed
                            // record sizes of 17, 13, 6, 11 and 25 bytes; a zero or negative count
                            // skips its table. For example, a count of 3 in the fourth table
                            // advances the stream by 4 + 33 = 37 bytes.
                            int num2 = 0;
                            num2 = binaryReader.ReadInt32();
                            int i;
                            for (i = 0; i < num2; i++)
                            {
                                binaryReader.ReadByte();
                                binaryReader.ReadBytes(16);
                            }
                            int num4 = 0;
                            num4 = binaryReader.ReadInt32();
                            for (i = 0; i < num4; i++)
                            {
                                binaryReader.ReadByte();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadBytes(8);
                            }
                            int num5 = 0;
                            num5 = binaryReader.ReadInt32();
                            for (i = 0; i < num5; i++)
                            {
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt16();
                            }
                            int num6 = 0;
                            num6 = binaryReader.ReadInt32();
                            for (i = 0; i < num6; i++)
                            {
                                binaryReader.ReadUInt16();
                                binaryReader.ReadUInt16();
                                binaryReader.ReadByte();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt16();
                            }
                            int num7 = 0;
                            num7 = binaryReader.ReadInt32();
                            for (i = 0; i < num7; i++)
                            {
                                binaryReader.ReadUInt16();
                                binaryReader.ReadByte();
                                binaryReader.ReadByte();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt32();
                                binaryReader.ReadUInt16();
                                binaryReader.ReadUInt16();
                                binaryReader.ReadByte();
                            }
                            // A flag byte of 1 adds two 9-byte records, each one byte followed by
                            // eight.
                            if (binaryReader.ReadByte() == 1)
                            {
                                for (i = 0; i < 2; i++)
                                {
                                    binaryReader.ReadByte();
                                    binaryReader.ReadBytes(8);
                                }
                            }
                            // With protocol None the command list is not read, the result is true
                            // and the output lists are left as passed in.
                            if (tSlave.mailProt != MailProt.None && !DriveFileBrowser.StartUpListFileLoad(binaryReader, ref percent, ref oListHeaders, ref oListDatas))
                            {
                                result = false;
                            }
                            else
                            {
                                result = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0A2\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand, VELRETORMessageBoxDefaultButton.Button1);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Opens the file and reports its first UInt32 as verF; crcF and the return value are true
        /// whenever those four bytes can be read, and on any failure verF is 0 and both flags are
        /// false.
        /// </summary>
        public static bool checkCRC(string pFile, out uint verF, out bool crcF)
        {
            bool result;
            try
            {
                using (NCTFileStream nctFileStream = new NCTFileStream(pFile, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader binaryReader = new BinaryReader(nctFileStream))
                    {
                        verF = binaryReader.ReadUInt32();
                        crcF = true;
                        result = true;
                    }
                }
            }
            catch
            {
                verF = 0u;
                crcF = false;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Lets the user pick any file, starting in the device directory; a cancelled dialog or an
        /// empty name leaves the form open and selectedFile unchanged.
        /// </summary>
        private void nctButton_SeekInFileSystem_Click(object sender, EventArgs e)
        {
            CalraDor.FileDialogOpenNew fileDialogOpenNew = new CalraDor.FileDialogOpenNew();
            fileDialogOpenNew.Filter = "Device file (*.bin)|*.bin|" + CommonText.TextFilesFilterAll;
            fileDialogOpenNew.InitialDirectory = Config.PathECATDevice;
            fileDialogOpenNew.FileName = "";
            if (fileDialogOpenNew.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(fileDialogOpenNew.FileName))
            {
                this.selectedFile = fileDialogOpenNew.FileName;
                // Marks that the path did not come from the identity match, so callers know the
                // identity properties were not used to find this file.
                this.selectedFromDeviceDir = false;
                this.DialogResult = DialogResult.OK;
                base.CloseItReally();
            }
        }

        private void nctButton_Export_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads a UInt16 command count and then that many records, each a skipped byte, a 10-byte
        /// header, a UInt16 length and that many data bytes. Both output lists are replaced by new
        /// empty lists before the count is read, so on failure the caller gets empty or partly
        /// filled lists. Counts of 1000 or more are rejected; a null reader or any read error
        /// yields false.
        /// </summary>
        public static bool StartUpListFileLoad(BinaryReader bReader, ref byte oPercent, ref List<MBDataHeader> pListHeaders, ref List<byte[]> pListDatas)
        {
            bool result;
            try
            {
                if (bReader == null)
                {
                    result = false;
                }
                else
                {
                    ushort cmdCount = 0;
                    pListHeaders = new List<MBDataHeader>();
                    pListDatas = new List<byte[]>();
                    cmdCount = bReader.ReadUInt16();
                    if (cmdCount >= 1000)
                    {
                        result = false;
                    }
                    else
                    {
                        for (int i = 0; i < cmdCount; i++)
                        {
                            // Progress runs from above 80 up to 100: with cmdCount 4 it reads 85,
                            // 90, 95 and 100. A count of 0 never enters the loop, so the division
                            // cannot be by zero.
                            oPercent = (byte)(80.0 + (double)(i + 1) * 20.0 / (double)cmdCount);
                            bReader.ReadByte();
                            byte[] headerBytes = bReader.ReadBytes(10);
                            // Header layout: byte 0 Service, 1 OpCode, 2-3 Index, 4 SubIndex, 5
                            // Flag, 6 MailType, 7 ExtraFlag, 8-9 ListIndex; the two UInt16 fields
                            // use BitConverter and therefore the machine's byte order.
                            MBDataHeader header = new MBDataHeader
                            {
                                Service = headerBytes[0],
                                OpCode = headerBytes[1],
                                Index = BitConverter.ToUInt16(headerBytes, 2),
                                SubIndex = headerBytes[4],
                                Flag = headerBytes[5],
                                MailType = headerBytes[6],
                                ExtraFlag = headerBytes[7],
                                ListIndex = BitConverter.ToUInt16(headerBytes, 8)
                            };
                            ushort count = bReader.ReadUInt16();
                            // ReadBytes returns fewer bytes without throwing when the stream ends
                            // early, so a short final record is kept with truncated data.
                            byte[] cmdData = bReader.ReadBytes(count);
                            // Records with bit 0 of ExtraFlag set are still read to keep the
                            // stream aligned but are left out of both lists, which therefore stay
                            // equal in length and pair by index.
                            if ((header.ExtraFlag & 1) != 1)
                            {
                                pListHeaders.Add(header);
                                pListDatas.Add(cmdData);
                            }
                        }
                        result = true;
                    }
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Disposes the designer container before handing over to the base form's disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the panel, list box, four buttons and four labels at fixed pixel positions
        /// inside a 486 by 222 client panel and wires the click and selection handlers; the button
        /// and label texts set here are replaced by resource strings in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nctPanelDrv = new TelmeDor.VELRETORPanel(this.components);
            this.nctButton_Export = new TelmeDor.VELRETORButton();
            this.nctLabel_Serial = new TelmeDor.VELRETORLabel();
            this.nctLabel_Rev = new TelmeDor.VELRETORLabel();
            this.nctLabel_ProdCode = new TelmeDor.VELRETORLabel();
            this.nctLabel_Vendor = new TelmeDor.VELRETORLabel();
            this.nctButton_OK = new TelmeDor.VELRETORButton();
            this.nctButton_Cancel = new TelmeDor.VELRETORButton();
            this.nctButton_SeekInFileSystem = new TelmeDor.VELRETORButton();
            this.listBoxFiles = new System.Windows.Forms.ListBox();
            this.ClientPanel.SuspendLayout();
            this.nctPanelDrv.SuspendLayout();
            base.SuspendLayout();
            this.captionBar.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold);
            this.captionBar.Size = new System.Drawing.Size(486, 22);
            this.ClientPanel.Controls.Add(this.nctPanelDrv);
            this.ClientPanel.Size = new System.Drawing.Size(486, 222);
            this.nctPanelDrv.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanelDrv.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
            this.nctPanelDrv.Controls.Add(this.nctButton_Export);
            this.nctPanelDrv.Controls.Add(this.nctLabel_Serial);
            this.nctPanelDrv.Controls.Add(this.nctLabel_Rev);
            this.nctPanelDrv.Controls.Add(this.nctLabel_ProdCode);
            this.nctPanelDrv.Controls.Add(this.nctLabel_Vendor);
            this.nctPanelDrv.Controls.Add(this.nctButton_OK);
            this.nctPanelDrv.Controls.Add(this.nctButton_Cancel);
            this.nctPanelDrv.Controls.Add(this.nctButton_SeekInFileSystem);
            this.nctPanelDrv.Controls.Add(this.listBoxFiles);
            this.nctPanelDrv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nctPanelDrv.Location = new System.Drawing.Point(0, 0);
            this.nctPanelDrv.Name = "nctPanelDrv";
            this.nctPanelDrv.Size = new System.Drawing.Size(486, 222);
            this.nctButton_Export.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Export.BorderRounded = true;
            this.nctButton_Export.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.nctButton_Export.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_Export.CaptureFocus = true;
            this.nctButton_Export.EnableBeepByDown = false;
            this.nctButton_Export.Enabled = false;
            this.nctButton_Export.EnableStay = false;
            this.nctButton_Export.GlyphImage = null;
            this.nctButton_Export.ImageChangeClick = true;
            this.nctButton_Export.ImageChecked = false;
            this.nctButton_Export.ImageFromTwoBitmap = false;
            this.nctButton_Export.ImageMiddle = false;
            this.nctButton_Export.ImageNextText = false;
            this.nctButton_Export.ImageTransparent = false;
            this.nctButton_Export.ImageZoomFit = false;
            this.nctButton_Export.Inactiv = false;
            this.nctButton_Export.InactivVisible = false;
            this.nctButton_Export.Location = new System.Drawing.Point(383, 137);
            this.nctButton_Export.Multiline = false;
            this.nctButton_Export.Name = "nctButton_Export";
            this.nctButton_Export.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Export.Size = new System.Drawing.Size(100, 38);
            this.nctButton_Export.TabIndex = 8;
            this.nctButton_Export.Text = "Text Export";
            this.nctButton_Export.VisibleFocus = true;
            this.nctButton_Export.Click += new System.EventHandler(this.nctButton_Export_Click);
            this.nctLabel_Serial.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Serial.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Serial.Location = new System.Drawing.Point(217, 198);
            this.nctLabel_Serial.MultiLine = false;
            this.nctLabel_Serial.Name = "nctLabel_Serial";
            this.nctLabel_Serial.ScrollEnable = false;
            this.nctLabel_Serial.Size = new System.Drawing.Size(196, 24);
            this.nctLabel_Serial.TabIndex = 7;
            this.nctLabel_Serial.Text = "Serial:";
            this.nctLabel_Serial.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Serial.VisibleAllText = true;
            this.nctLabel_Rev.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Rev.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Rev.Location = new System.Drawing.Point(217, 176);
            this.nctLabel_Rev.MultiLine = false;
            this.nctLabel_Rev.Name = "nctLabel_Rev";
            this.nctLabel_Rev.ScrollEnable = false;
            this.nctLabel_Rev.Size = new System.Drawing.Size(196, 24);
            this.nctLabel_Rev.TabIndex = 6;
            this.nctLabel_Rev.Text = "Revision:";
            this.nctLabel_Rev.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Rev.VisibleAllText = true;
            this.nctLabel_ProdCode.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_ProdCode.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_ProdCode.Location = new System.Drawing.Point(7, 198);
            this.nctLabel_ProdCode.MultiLine = false;
            this.nctLabel_ProdCode.Name = "nctLabel_ProdCode";
            this.nctLabel_ProdCode.ScrollEnable = false;
            this.nctLabel_ProdCode.Size = new System.Drawing.Size(204, 24);
            this.nctLabel_ProdCode.TabIndex = 5;
            this.nctLabel_ProdCode.Text = "Product code:";
            this.nctLabel_ProdCode.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_ProdCode.VisibleAllText = true;
            this.nctLabel_Vendor.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Vendor.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Vendor.Location = new System.Drawing.Point(7, 176);
            this.nctLabel_Vendor.MultiLine = false;
            this.nctLabel_Vendor.Name = "nctLabel_Vendor";
            this.nctLabel_Vendor.ScrollEnable = false;
            this.nctLabel_Vendor.Size = new System.Drawing.Size(204, 24);
            this.nctLabel_Vendor.TabIndex = 4;
            this.nctLabel_Vendor.Text = "Vendor:";
            this.nctLabel_Vendor.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Vendor.VisibleAllText = true;
            this.nctButton_OK.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_OK.BorderRounded = true;
            this.nctButton_OK.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.nctButton_OK.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_OK.CaptureFocus = true;
            this.nctButton_OK.EnableBeepByDown = false;
            this.nctButton_OK.EnableStay = false;
            this.nctButton_OK.GlyphImage = null;
            this.nctButton_OK.ImageChangeClick = true;
            this.nctButton_OK.ImageChecked = false;
            this.nctButton_OK.ImageFromTwoBitmap = false;
            this.nctButton_OK.ImageMiddle = false;
            this.nctButton_OK.ImageNextText = false;
            this.nctButton_OK.ImageTransparent = false;
            this.nctButton_OK.ImageZoomFit = false;
            this.nctButton_OK.Inactiv = false;
            this.nctButton_OK.InactivVisible = false;
            this.nctButton_OK.Location = new System.Drawing.Point(383, 6);
            this.nctButton_OK.Multiline = false;
            this.nctButton_OK.Name = "nctButton_OK";
            this.nctButton_OK.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_OK.Size = new System.Drawing.Size(100, 38);
            this.nctButton_OK.TabIndex = 3;
            this.nctButton_OK.Text = "OK";
            this.nctButton_OK.VisibleFocus = true;
            this.nctButton_OK.Click += new System.EventHandler(this.nctButton_OK_Click);
            this.nctButton_Cancel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Cancel.BorderRounded = true;
            this.nctButton_Cancel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.nctButton_Cancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_Cancel.CaptureFocus = true;
            this.nctButton_Cancel.EnableBeepByDown = false;
            this.nctButton_Cancel.EnableStay = false;
            this.nctButton_Cancel.GlyphImage = null;
            this.nctButton_Cancel.ImageChangeClick = true;
            this.nctButton_Cancel.ImageChecked = false;
            this.nctButton_Cancel.ImageFromTwoBitmap = false;
            this.nctButton_Cancel.ImageMiddle = false;
            this.nctButton_Cancel.ImageNextText = false;
            this.nctButton_Cancel.ImageTransparent = false;
            this.nctButton_Cancel.ImageZoomFit = false;
            this.nctButton_Cancel.Inactiv = false;
            this.nctButton_Cancel.InactivVisible = false;
            this.nctButton_Cancel.Location = new System.Drawing.Point(383, 50);
            this.nctButton_Cancel.Multiline = false;
            this.nctButton_Cancel.Name = "nctButton_Cancel";
            this.nctButton_Cancel.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Cancel.Size = new System.Drawing.Size(100, 37);
            this.nctButton_Cancel.TabIndex = 2;
            this.nctButton_Cancel.Text = "Cancel";
            this.nctButton_Cancel.VisibleFocus = true;
            this.nctButton_Cancel.Click += new System.EventHandler(this.nctButton_Cancel_Click);
            this.nctButton_SeekInFileSystem.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_SeekInFileSystem.BorderRounded = true;
            this.nctButton_SeekInFileSystem.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.nctButton_SeekInFileSystem.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_SeekInFileSystem.CaptureFocus = true;
            this.nctButton_SeekInFileSystem.EnableBeepByDown = false;
            this.nctButton_SeekInFileSystem.EnableStay = false;
            this.nctButton_SeekInFileSystem.GlyphImage = null;
            this.nctButton_SeekInFileSystem.ImageChangeClick = true;
            this.nctButton_SeekInFileSystem.ImageChecked = false;
            this.nctButton_SeekInFileSystem.ImageFromTwoBitmap = false;
            this.nctButton_SeekInFileSystem.ImageMiddle = false;
            this.nctButton_SeekInFileSystem.ImageNextText = false;
            this.nctButton_SeekInFileSystem.ImageTransparent = false;
            this.nctButton_SeekInFileSystem.ImageZoomFit = false;
            this.nctButton_SeekInFileSystem.Inactiv = false;
            this.nctButton_SeekInFileSystem.InactivVisible = false;
            this.nctButton_SeekInFileSystem.Location = new System.Drawing.Point(383, 93);
            this.nctButton_SeekInFileSystem.Multiline = true;
            this.nctButton_SeekInFileSystem.Name = "nctButton_SeekInFileSystem";
            this.nctButton_SeekInFileSystem.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_SeekInFileSystem.Size = new System.Drawing.Size(100, 38);
            this.nctButton_SeekInFileSystem.TabIndex = 1;
            this.nctButton_SeekInFileSystem.Text = "Browse Files";
            this.nctButton_SeekInFileSystem.VisibleFocus = true;
            this.nctButton_SeekInFileSystem.Click += new System.EventHandler(this.nctButton_SeekInFileSystem_Click);
            this.listBoxFiles.Font = new System.Drawing.Font("Courier New", 8f, System.Drawing.FontStyle.Regular);
            this.listBoxFiles.Location = new System.Drawing.Point(4, 5);
            this.listBoxFiles.Name = "listBoxFiles";
            this.listBoxFiles.Size = new System.Drawing.Size(373, 170);
            this.listBoxFiles.TabIndex = 0;
            this.listBoxFiles.SelectedIndexChanged += new System.EventHandler(this.listBoxFiles_SelectedIndexChanged);
            base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            base.ClientSize = new System.Drawing.Size(490, 248);
            base.ClientSizeMain = new System.Drawing.Size(486, 222);
            base.Location = new System.Drawing.Point(0, 0);
            base.Name = "DriveFileBrowser";
            this.ClientPanel.ResumeLayout(false);
            this.nctPanelDrv.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
