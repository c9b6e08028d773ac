/*
 * Builds an EtherCAT slave's SII EEPROM image from its parsed XML description inside a settings
 * dialog, and shows the image as a hex dump. Init takes a Slave and lists the standard categories
 * plus any vendor categories as reorderable rows, each with an enable flag. It then fills the
 * encoding, language and padding choices and renders once. SiiContentCompose walks the enabled
 * rows from top to bottom, calls one CreateCategory_ builder per row and concatenates the arrays,
 * optionally closing with 0xFF bytes and padding to a power of two. The General, PDO and DC
 * builders read string numbers that the String builder records in listStringIndex and the idxStr
 * fields, so when the String row is enabled each compose builds String first. Option changes
 * funnel into SettingsChanged, which fromInit mutes while defaults are set, and OnClosing keeps a
 * final image for GetEepromContet.
 */
using System;
using TelmeDor;
using CalraDor;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Text;

#pragma warning disable IDE1006          // Naming rule violation: These words must not begin with lower-case letters
#pragma warning disable CS0219           // The variable is assigned but its value is never used
#pragma warning disable IDE0017          // Simplify object initialization

namespace JALDERIO.ECAT
{
    public partial class EcatEepromXmlView : TouchRealForm
    {
        enum Category : ushort
        {
            SIIArea   = 0,
            String    = 1,
            General   = 2,
            FMMU      = 3,
            FMMUX     = 4,
            SyncMan   = 5,
            SyncUnit  = 6,
            TxPDO     = 7,
            RxPDO     = 8,
            DC        = 9
        }

        /// <summary>
        /// Category type codes in decimal. Several equal the header type bytes the CreateCategory_
        /// builders write: STRINGS 10 = 0x0A, General 30 = 0x1E, FMMU 40 = 0x28, SyncMan 41 = 0x29,
        /// FMMUX 42 = 0x2A, SyncUnit 43 = 0x2B, TXPDO 50 = 0x32, RXPDO 51 = 0x33, DC 60 = 0x3C.
        /// CheckXmlCategory tests the first 16-bit word of each vendor category against these
        /// values with Enum.IsDefined.
        /// </summary>
        enum CategoryTypes : ushort
        {
            NOP         = 0,
            STRINGS     = 10,
            DataTypes   = 20,
            General     = 30,
            FMMU        = 40,
            SyncMan     = 41,
            FMMUX       = 42,
            SyncUnit    = 43,
            TXPDO       = 50,
            RXPDO       = 51,
            DC          = 60,
            Timeouts    = 70,
            Dictionary  = 80,
            Hardware    = 90,
            VendorInfo  = 100,
            Images      = 110,
            End         = 65535
        }

        /// <summary>
        /// Slave handed over by Init. Every category builder and most handlers read from it, so
        /// nothing in the dialog produces output before a successful Init.
        /// </summary>
        private Slave sl;

        /// <summary>
        /// Index-1 of TPDO String_List index 
        /// </summary>
        private int idxStrTPdo;
        /// <summary>
        /// Index-1 of RPDO String_List index 
        /// </summary>
        private int idxStrRPdo;
        /// <summary>
        /// Index-1 of DC String_List index 
        /// </summary>
        private int idxStrDC;
        /// <summary>
        /// Index-1 of Group name textId
        /// </summary>
        private int idxStrGroupName;
        /// <summary>
        /// Index-1 of device name textId
        /// </summary>
        private int idxStrName;
        /// <summary>
        /// Index-1 of group image
        /// </summary>
        private int idxStrGroupImage;
        /// <summary>
        /// Index-1 of group type
        /// </summary>
        private int idxStrGroupType;

        /// <summary>
        /// Byte count of the composed image after the closing 0xFF bytes but before power-of-two
        /// padding. Every SiiContentCompose call overwrites it through its ref parameter, and
        /// FillEeepromContent shows it as the generated size.
        /// </summary>
        private int siiSize;

        /// <summary>
        /// Filled anew by CreateCategory_String. It holds one 1-based string number per string
        /// added, in the order added and with duplicates included. The idxStr fields are positions
        /// in this list, and General, TxPDO, RxPDO and DC take their string bytes from it.
        /// </summary>
        private List<int> listStringIndex;

        /// <summary>
        /// Set only at the end of SetDefaultSettings. Until then FillEeepromContent just clears the
        /// views, and GetEepromContet returns the 0xC13C error instead of composing.
        /// </summary>
        private bool initHappened = false;

        /// <summary>
        /// True when the contents are changed from Init method
        /// In this case the FillEeepromContent method is not to be called
        /// </summary>
        private bool fromInit = false;

        /// <summary>
        /// When the close happens the SII could be regenerated
        /// Just in case this is the error text
        /// </summary>
        private string onCloseGeneratedErrStr;

        /// <summary>
        /// When the close happens the SII could be regenerated
        /// Just in case this is the regenerated SII 
        /// </summary>
        private byte[] onCloseGeneratedEerrom = null;

        /// <summary>
        /// The naming convention for the vendor defined xml category rowHeader
        /// </summary>
        private const string xmlCategory = "Vendor";

        /// <summary>
        /// The four size boxes are output only, and the protocol check boxes sit in a disabled
        /// panel because FillEeepromContent sets them from the slave's mailbox protocol flags. The
        /// DropDownList style allows only listed items to be chosen, which keeps the SelectedIndex
        /// values used for encoding, language and padding tied to the items SetDefaultSettings and
        /// SetSelectedLcId add.
        /// </summary>
        public EcatEepromXmlView()
        {
            InitializeComponent();

            numTextBox_EepromVersion.ReadOnly = true;
            numTextBox_FileSize.ReadOnly = true;
            numTextBox_GeneratedSize.ReadOnly = true;
            numTextBox_PhysicalSize.ReadOnly = true;

            nctPanel_Protocols.Enabled = false;

            this.Text = "EEPROM Advanced Settings";

            comboBox_PaddigSize.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_Encoding.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_Language.DropDownStyle = ComboBoxStyle.DropDownList;

            // Styling runs after InitializeComponent so that every control it touches already
            // exists.
            SetMyFormStyle();
        }


        /// <summary>
        /// Copies the form's fore and back colours onto the panels, both list boxes, the combo
        /// boxes, most check boxes, the labels and the size boxes. The category list and the OK and
        /// arrow buttons get the Display palette instead. Layout is suspended around the changes so
        /// the form lays out once at ResumeLayout.
        /// </summary>
        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            nctPanel_Protocols.BackColor = this.BackColor;
            nctPanel_Protocols.ForeColor = this.ForeColor;
            nctPanel_Category.BackColor = this.BackColor;
            nctPanel_Category.ForeColor = this.ForeColor;
            nctPanel_Details.BackColor = this.BackColor;
            nctPanel_Details.ForeColor = this.ForeColor;
            nctPanel_Closing.BackColor = this.BackColor;
            nctPanel_Closing.ForeColor = this.ForeColor;
            nctPanel_Version.BackColor = this.BackColor;
            nctPanel_Version.ForeColor = this.ForeColor;
            nctPanel_Language.BackColor = this.BackColor;
            nctPanel_Language.ForeColor = this.ForeColor;
            nctLabel_Protocols.BackColor = this.BackColor;
            nctLabel_Protocols.ForeColor = this.ForeColor;

            listBox_SelectedCatContent.ForeColor = ForeColor;
            listBox_SelectedCatContent.BackColor = BackColor;
            listBox_HexView.ForeColor = ForeColor;
            listBox_HexView.BackColor = BackColor;

            dataListViewCategory.SetColors(
                Display.ColorActiveCaptionText, Display.ColorActiveCaption,
                Display.ColorInactiveBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack,
                Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption,
                Display.ColorActiveBorder, Display.ColorHeaderBorder,
                Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);

            nctButton_OK.SetColors(Display.ColorActiveBack, Display.ColorActiveText,
                               Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_CategoryDown.SetColors(Display.ColorActiveBack, Display.ColorActiveText,
                               Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_CategoryUp.SetColors(Display.ColorActiveBack, Display.ColorActiveText,
                               Display.ColorActiveBorder, Display.ColorSelectedText);

            comboBox_PaddigSize.ForeColor = ForeColor;
            comboBox_PaddigSize.BackColor = BackColor;
            comboBox_Encoding.ForeColor = ForeColor;
            comboBox_Encoding.BackColor = BackColor;
            comboBox_Language.ForeColor = ForeColor;
            comboBox_Language.BackColor = BackColor;

            checkBox_AoE.ForeColor = ForeColor;
            checkBox_AoE.BackColor = BackColor;
            checkBox_CoE.ForeColor = ForeColor;
            checkBox_CoE.BackColor = BackColor;
            checkBox_EoE.ForeColor = ForeColor;
            checkBox_EoE.BackColor = BackColor;
            checkBox_FoE.ForeColor = ForeColor;
            checkBox_FoE.BackColor = BackColor;
            checkBox_SoE.ForeColor = ForeColor;
            checkBox_SoE.BackColor = BackColor;
            checkBox_VoE.ForeColor = ForeColor;
            checkBox_VoE.BackColor = BackColor;
            checkBox_CloseFFFF.ForeColor = ForeColor;
            checkBox_CloseFFFF.BackColor = BackColor;
            checkBox_PaddingSize.ForeColor = ForeColor;
            checkBox_PaddingSize.BackColor = BackColor;
            checkBox_OverWriteXmlCat.ForeColor = ForeColor;
            checkBox_OverWriteXmlCat.BackColor = BackColor;

            nctLabel_SiiContent.BackColor = BackColor;
            nctLabel_SiiContent.ForeColor = ForeColor;
            nctLabel_SelCatContent.BackColor = BackColor;
            nctLabel_SelCatContent.ForeColor = ForeColor;
            nctLabel_GeneratedSize.BackColor = BackColor;
            nctLabel_GeneratedSize.ForeColor = ForeColor;
            nctLabel_FileSize.BackColor = BackColor;
            nctLabel_FileSize.ForeColor = ForeColor;
            nctLabel_PhysicalSize.BackColor = BackColor;
            nctLabel_PhysicalSize.ForeColor = ForeColor;
            nctLabel_EepromVersion.BackColor = BackColor;
            nctLabel_EepromVersion.ForeColor = ForeColor;
            nctLabel_Encoding.BackColor = BackColor;
            nctLabel_Encoding.ForeColor = ForeColor;
            nctLabel_Language.BackColor = BackColor;
            nctLabel_Language.ForeColor = ForeColor;

            numTextBox_GeneratedSize.BackColor = BackColor;
            numTextBox_GeneratedSize.ForeColor = ForeColor;
            numTextBox_FileSize.BackColor = BackColor;
            numTextBox_FileSize.ForeColor = ForeColor;
            numTextBox_PhysicalSize.BackColor = BackColor;
            numTextBox_PhysicalSize.ForeColor = ForeColor;
            numTextBox_EepromVersion.BackColor = BackColor;
            numTextBox_EepromVersion.ForeColor = ForeColor;

            this.ResumeLayout();
        }

        /// <summary>
        /// Returns false and sets nothing when the slave is null or has no XML connection, or when
        /// any step throws. The order of the calls matters. sl must be set before
        /// dataListViewCategory_Create reads its vendor categories. The rows must exist before
        /// SetDefaultSettings writes their enable column. SetDefaultSettings raises initHappened,
        /// and without it FillEeepromContent would render nothing. The cached close result is reset
        /// so a previous close result is not kept.
        /// </summary>
        public bool Init(Slave iSl, int iLcId)
        {
            try
            {
                if (iSl != null && iSl.xmlConnected)
                {
                    sl = iSl;
                    // Only warns. Vendor categories that reuse a standard type code, and XML that
                    // asks to preserve EEPROM data, each raise a message box, but loading
                    // continues.
                    CheckXmlCategory(sl);
                    dataListViewCategory_Create();
                    // The language is chosen before the defaults are applied, so the first render
                    // already takes device, group and PDO names for that language.
                    SetSelectedLcId(sl, iLcId);
                    SetDefaultSettings(sl);

                    // One explicit render is needed because the option changes made in
                    // SetDefaultSettings were muted by fromInit and produced no output.
                    FillEeepromContent();

                    onCloseGeneratedErrStr = "";
                    onCloseGeneratedEerrom = null;

                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Swaps the selected row with the one above by copying all items into a list, swapping two
        /// entries and re-adding every item. The guard CurrentRowIndex &gt; 1 means row 0, the SII
        /// Area, never moves and no row can be moved above it, so the SII Area stays first in the
        /// composed image. The selection follows the moved row, and the image is rebuilt because
        /// row order is byte order in the output.
        /// </summary>
        private void nctButton_CategoryUp_Click(object sender, EventArgs e)
        {
            DataListViewItem DLVitem;

            try
            {
                if (dataListViewCategory.CurrentRowIndex > 1)
                {
                    List<DataListViewItem> tempList = new List<DataListViewItem>();

                    foreach (DataListViewItem lItem in dataListViewCategory.Items)
                    {
                        tempList.Add(lItem);
                    }
                    // The collection is cleared and refilled from tempList, so the control ends up
                    // with the same items in the swapped order.
                    dataListViewCategory.Items.Clear();

                    DLVitem = tempList[dataListViewCategory.CurrentRowIndex - 1];
                    tempList[dataListViewCategory.CurrentRowIndex - 1] = tempList[dataListViewCategory.CurrentRowIndex];
                    tempList[dataListViewCategory.CurrentRowIndex] = DLVitem;

                    foreach (DataListViewItem lItem in tempList)
                        dataListViewCategory.Items.Add(lItem);

                    dataListViewCategory.CurrentRowIndex -= 1;

                    dataListViewCategory.InvalidateAll();

                    FillEeepromContent();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors the up handler: the selected row trades places with the one below.
        /// CurrentRowIndex &gt; 0 keeps the SII Area row from moving down. The upper bound stops
        /// the last row, because its index + 1 would fall outside the list. For example, with 10
        /// rows only rows 1 to 8 can move down.
        /// </summary>
        private void nctButton_CategoryDown_Click(object sender, EventArgs e)
        {
            DataListViewItem DLVitem;

            try
            {
                if (dataListViewCategory.CurrentRowIndex > 0 &&
                    dataListViewCategory.CurrentRowIndex < dataListViewCategory.Items.Count - 1)
                {
                    List<DataListViewItem> tempList = new List<DataListViewItem>();

                    foreach (DataListViewItem lItem in dataListViewCategory.Items)
                    {
                        tempList.Add(lItem);
                    }
                    dataListViewCategory.Items.Clear();

                    DLVitem = tempList[dataListViewCategory.CurrentRowIndex + 1];
                    tempList[dataListViewCategory.CurrentRowIndex + 1] = tempList[dataListViewCategory.CurrentRowIndex];
                    tempList[dataListViewCategory.CurrentRowIndex] = DLVitem;

                    foreach (DataListViewItem lItem in tempList)
                        dataListViewCategory.Items.Add(lItem);

                    dataListViewCategory.CurrentRowIndex += 1;

                    dataListViewCategory.InvalidateAll();

                    FillEeepromContent();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the whole image from the enabled rows in their on-screen order and returns it. At
        /// the first failing category, or on any exception, it returns null and sets oErrStr.
        /// oErrStr is written only on failure, so callers pass in an empty string and treat any
        /// non-empty result as the error. oSiiSize receives the size before padding.
        /// </summary>
        private byte[] SiiContentCompose(Slave sl, ref string oErrStr, ref int oSiiSize)
        {
            try
            {
                byte[] lArray = null;
                byte[] rArray = null;
                byte[] lArray1 = new byte[] { };
                List<byte[]> catList = new List<byte[]>();

                string errStr = "";

                int dataSize = 0;

                // The index fields start at -1 so that no positions from an earlier compose
                // survive when the String row is disabled. In that case TxPDO, RxPDO and DC write
                // 0 for their string bytes. General indexes listStringIndex directly with these
                // values, so it fails into its 0xC12A handler.
                idxStrTPdo = -1;
                idxStrRPdo = -1;
                idxStrDC = -1;
                idxStrGroupName = -1;
                idxStrName = -1;
                idxStrGroupImage = -1;
                idxStrGroupType = -1;

                // put the string cat to the first place (for easy reuse of strIdx)
                foreach (DataListViewItem item in dataListViewCategory.Items)
                {
                    // Builds the String category once before the main pass, wherever its row sits.
                    // This prepares listStringIndex and the idxStr positions even for General, PDO
                    // or DC rows placed above String. The bytes built here are dropped at the
                    // reset below, and the String row rebuilds them in its turn.
                    if (item.SubItems[0].Text == "1" && item.SubItems[1].Text == "String")
                    {
                        CreateCategory_String(sl, ref lArray);
                        break;
                    }
                }

                foreach (DataListViewItem item in dataListViewCategory.Items)
                {
                    // Only rows whose enable cell reads exactly "1" are included. Any other text,
                    // including the empty cells dataListViewCategory_Create leaves, keeps the row
                    // out.
                    if (item.SubItems[0].Text == "1")
                    {
                        // Reset per row so that a builder returning before it assigns an output
                        // cannot leave the previous row's bytes in lArray.
                        lArray = null;

                        switch (item.SubItems[1].Text)
                        {
                            case "SII Area":
                                errStr = CreateCategory_SiiArea(sl, ref lArray);
                                break;
                            case "String":
                                errStr = CreateCategory_String(sl, ref lArray);
                                break;
                            case "General":
                                errStr = CreateCategory_General(sl, ref lArray);
                                break;
                            case "FMMU":
                                errStr = CreateCategory_FMMU(sl, ref lArray);
                                break;
                            case "FMMUX":
                                errStr = CreateCategory_FMMUX(sl, ref lArray);
                                break;
                            case "SyncMan":
                                errStr = CreateCategory_SM(sl, ref lArray);
                                break;
                            case "SyncUnit":
                                errStr = CreateCategory_SU(sl, ref lArray);
                                break;
                            case "TxPDO":
                                errStr = CreateCategory_TxPDO(sl, ref lArray);
                                break;
                            case "RxPDO":
                                errStr = CreateCategory_RxPDO(sl, ref lArray);
                                break;
                            case "DC":
                                errStr = CreateCategory_DC(sl, ref lArray);
                                break;
                            // Names outside the fixed set are vendor rows, named Vendor_NN by
                            // dataListViewCategory_Create. Any other name gives error 0xC13A and
                            // stops the compose.
                            default:
                                if (item.SubItems[1].Text.StartsWith(xmlCategory))
                                {
                                    errStr = CreateCategory_XML(sl, ref lArray, item.SubItems[1].Text);
                                }
                                else
                                {
                                    errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC13A";
                                }
                                break;
                        }

                        // A category may be an empty array, for example with no FMMUs or no PDOs
                        // of that direction, and is then added with zero length. Only a null array
                        // or a non-empty error aborts the image.
                        if (lArray != null && errStr == "")
                        {
                            catList.Add(lArray);
                        }
                        else
                        {
                            oErrStr = errStr;

                            return null;
                        }
                    }
                }

                // dataSize is the plain sum of all category lengths. For example, SII Area 128 +
                // String 30 + General 36 gives 194.
                foreach (byte[] lA in catList)
                {
                    dataSize += lA.Length;
                }

                // The closing marker keeps the total a multiple of four. Every built-in category
                // has an even length, so dataSize % 4 is 0 or 2. For example, 194 bytes gets two
                // 0xFF bytes to reach 196, while 196 bytes gets four to reach 200.
                if (checkBox_CloseFFFF.Checked)
                {
                    if (dataSize % 4 == 0)
                    {
                        lArray1 = new byte[] { 0xff, 0xff, 0xff, 0xff };
                        dataSize += 4;
                    }
                    else
                    {
                        lArray1 = new byte[] { 0xff, 0xff };
                        dataSize += 2;
                    }
                }

                // Recorded before padding, so the generated-size box shows the useful content and
                // the file-size box shows the padded length.
                oSiiSize = dataSize;

                // padding the content
                if (checkBox_PaddingSize.Checked)
                {
                    // The padding target is 256 shifted left by the combo index, which matches the
                    // item texts: index 3 gives 256 << 3 = 2048. With this choice, content of 2100
                    // bytes is not cut down; it fails with 0xC13B and null is returned.
                    int paddingSize = 256 << comboBox_PaddigSize.SelectedIndex;

                    if (dataSize <= paddingSize)
                    {
                        dataSize = paddingSize;
                    }
                    else
                    {
                        oErrStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC13B, Padding size is smaller than useful EEPROM content!";

                        return null;
                    }
                }

                // The new array starts zero-filled. Without padding it holds exactly the
                // categories plus the closing marker; with padding its tail is filled with 0xFF
                // below.
                rArray = new byte[dataSize];
                int catArrayIdx = 0;

                // write cats to the stack
                foreach (byte[] lA in catList)
                {
                    // Categories are copied back to back in row order with no separators. Each
                    // built-in category after the SII Area carries its own type and length words.
                    Array.Copy(lA, 0, rArray, catArrayIdx, lA.Length);
                    catArrayIdx += lA.Length;
                }

                // The closing bytes follow the last category directly, before any padding bytes.
                if (checkBox_CloseFFFF.Checked)
                {
                    Array.Copy(lArray1, 0, rArray, catArrayIdx, lArray1.Length);
                    catArrayIdx += lArray1.Length;
                }

                if (checkBox_PaddingSize.Checked)
                {
                    // Padding uses 0xFF, the same value as the closing marker, up to the chosen
                    // padding size.
                    while (catArrayIdx < rArray.Length)
                        rArray[catArrayIdx++] = 0xff;
                }

                return rArray;
            }
            catch (Exception exc)
            {
                // Exceptions not caught inside the builders surface as their plain message,
                // without an error code prefix.
                oErrStr = exc.Message;

                return null;
            }
        }

        private bool SiiContentDecompose(Slave oSl, byte[] iEeprom, ref string oErrStr)
        {
            try
            {
                List<byte[]> catValList = new List<byte[]>();

                List<string> textsList = new List<string>();

                int catIdx = 0; 

                byte[] catVal;

                // Get eeprom cat list

                if (iEeprom.Length <= 128 + 4)        // min cat header length
                {
                    oErrStr = "";
                    return true;
                }

                while (catIdx + 4 < iEeprom.Length)
                {
                    UInt16 catType = BitConverter.ToUInt16(iEeprom, 128 + catIdx);
                    UInt32 catLen = 2 * (UInt32)BitConverter.ToUInt16(iEeprom, 128 + catIdx + 2);

                    switch (catType)
                    {
                        case 0x0000:    // NOP
                            goto catListFinish;

                        case 0xffff:    // END
                            goto catListFinish;
                    }

                    if (catLen > 0)
                    {
                        if (catIdx + catLen < iEeprom.Length)
                        {
                            catVal = new byte[catLen];
                        }
                        else
                        {
                            oErrStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC147\nCat. length error!";
                            return false;
                        }
                    }


                }

                catListFinish: ;

                // Strings

                catVal = catValList.Find(lArray => { return lArray[0] == 0x0a; });


                if (catVal != null)
                {
                    catIdx = 5;

                    byte[] lStr = null;

                    while (catIdx + 1 < catVal.Length)
                    {
                        Array.Copy(catVal, catIdx + 1, lStr, 0, catVal[catIdx]);
                        catIdx += catVal[catIdx] + 1;

                        textsList.Add(Encoding.ASCII.GetString(lStr, 0, lStr.Length).Trim());
                    }
                }

                // General cat

                catVal = catValList.Find(lArray => { return lArray[0] == 0x1e; });

                // FMMU cat

                catVal = catValList.Find(lArray => { return lArray[0] == 0x28; });

                if (catVal != null)
                {
                    if (oSl.fmmu != null)
                    {
                        oSl.fmmu.Clear();
                    }
                    else
                    {
                        oSl.fmmu = new List<FMMU>();
                    }

                    catIdx = 4;

                    for (int cnt = 0; cnt < catVal[2]; cnt++)
                    {
                        if (catVal[catIdx] != 0xff)
                        {
                            switch (catVal[catIdx])
                            {
                                case 0x00:      // unused
                                    break;

                                case 0x01:      // output
                                    FMMU fmmuOut = new FMMU("Outputs");
                                    fmmuOut.xmlName = "Outputs";
                                    oSl.fmmu.Add(fmmuOut);
                                    break;

                                case 0x02:      // input
                                    FMMU fmmuInput = new FMMU("Inputs");
                                    fmmuInput.xmlName = "Inputs";
                                    oSl.fmmu.Add(fmmuInput);
                                    break;

                                case 0x03:      // mbx state
                                    FMMU fmmuMailBox = new FMMU("MBoxState");
                                    fmmuMailBox.xmlName = "MBoxState";
                                    oSl.fmmu.Add(fmmuMailBox);
                                    break;
                            }
                        }
                    }
                }

                catVal = catValList.Find(lArray => { return lArray[0] == 0x2a; });

                if (catVal != null)
                {
                    catVal = catValList.Find(lArray => { return lArray[0] == 0x28; });
                }

                catVal = catValList.Find(lArray => { return lArray[0] == 0x29; });

                catVal = catValList.Find(lArray => { return lArray[0] == 0x2b; });

                catVal = catValList.Find(lArray => { return lArray[0] == 0x32; });

                catVal = catValList.Find(lArray => { return lArray[0] == 0x33; });

                catVal = catValList.Find(lArray => { return lArray[0] == 0x3c; });

                oErrStr = "";

                return true;
            }
            catch
            {
                return false;
            }
        }

        private void CreateXmlFromSlave(Slave iSl)
        {

        }

        /// <summary>
        /// Closes with Cancel. OnClosing still runs and composes a final image and error text for
        /// GetEepromContet.
        /// </summary>
        private void nctButton_Close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Composes only to validate the settings. On an error the message is shown and the dialog
        /// stays open; otherwise it closes with OK. The composed array is not kept here, because
        /// OnClosing composes again and stores that result.
        /// </summary>
        private void nctButton_OK_Click(object sender, EventArgs e)
        {
            string errStr = "";

            SiiContentCompose(sl, ref errStr, ref siiSize);

            if (errStr != "")
            {
                VELRETORMessageBox.Show(null, errStr, CommonText.TextError,
                    VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Sets up two columns: the enable flag (column 0, 28 px wide, centred) and the category
        /// name (column 1). It then adds one row per built-in category in a fixed order: SII Area,
        /// String, General, FMMU, SyncMan, FMMUX, SyncUnit, TxPDO, RxPDO, DC. SetDefaultSettings
        /// addresses these rows by index 0 to 9, so the order here and there must change together.
        /// Only the SII Area row starts with "1"; the other built-in rows start empty and therefore
        /// disabled.
        /// </summary>
        private void dataListViewCategory_Create()
        {
            dataListViewCategory.Items.Clear();
            dataListViewCategory.InvalidateAll();
            dataListViewCategory.AutoScroll = false;
            dataListViewCategory.RowHeadersVisible = false;
            dataListViewCategory.CaptionVisible = false;
            dataListViewCategory.SelectFullRow = true;

            for (int j = 0; j < 2; j++)    // column
            {
                dataListViewCategory.Columns.Add(new DataListView.DataColumnItem());

                if (j == 0)
                {
                    dataListViewCategory.Columns[j].CellType = CellType.Text;
                    dataListViewCategory.Columns[j].TextAlign = TextAlignH.Center;
                    dataListViewCategory.Columns[j].Width = 28;
                    dataListViewCategory.Columns[j].Visible = true;
                }

                if (j == 1)
                {
                    dataListViewCategory.Columns[j].CellType = CellType.Text;
                    dataListViewCategory.Columns[j].TextAlign = TextAlignH.Left;
                    dataListViewCategory.Columns[j].Width = 70;
                    dataListViewCategory.Columns[j].Visible = true;
                    dataListViewCategory.Columns[j].Text = "Category";
                }
            }

            // Each row's Text is its position. The name in the second sub-item is what
            // SiiContentCompose and FillSelectedCategory switch on, so these strings must match
            // the case labels there exactly.
            for (int i = 0; i < 10; i++)    // row
            {
                dataListViewCategory.Items.Add(new DataListViewItem());
                dataListViewCategory.Items[i].Text = i.ToString();

                if (i == 0)
                {
                    dataListViewCategory.Items[i].SubItems.Add("1");
                    dataListViewCategory.Items[i].SubItems.Add("SII Area");
                }

                if (i == 1)
                {
                    dataListViewCategory.Items[i].SubItems.Add("");
                    dataListViewCategory.Items[i].SubItems.Add("String");
                }

                if (i == 2)
                {
                    dataListViewCategory.Items[i].SubItems.Add("");
                    dataListViewCategory.Items[i].SubItems.Add("General");
                }

                if (i == 3)
                {
                    dataListViewCategory.Items[i].SubItems.Add("");
                    dataListViewCategory.Items[i].SubItems.Add("FMMU");
                }

                if (i == 4)
                {
                    dataListViewCategory.Items[i].SubItems.Add("");
                    dataListViewCategory.Items[i].SubItems.Add("SyncMan");
                }

                if (i == 5)
                {
                    dataListViewCategory.Items[i].SubItems.Add("");
                    dataListViewCategory.Items[i].SubItems.Add("FMMUX");
                }

                if (i == 6)
                {
                    dataListViewCategory.Items[i].SubItems.Add("");
                    dataListViewCategory.Items[i].SubItems.Add("SyncUnit");
                }

                if (i == 7)
                {
                    dataListViewCategory.Items[i].SubItems.Add("");
                    dataListViewCategory.Items[i].SubItems.Add("TxPDO");
                }

                if (i == 8)
                {
                    dataListViewCategory.Items[i].SubItems.Add("");
                    dataListViewCategory.Items[i].SubItems.Add("RxPDO");
                }

                if (i == 9)
                {
                    dataListViewCategory.Items[i].SubItems.Add("");
                    dataListViewCategory.Items[i].SubItems.Add("DC");
                }
            }


            // Vendor categories from the XML follow as enabled rows named Vendor_ plus a two-digit
            // number, for example Vendor_00 and Vendor_01. CreateCategory_XML parses the last two
            // characters back into the index into xmlCategoryList.
            if (sl.xmlCategoryList != null && sl.xmlCategoryList.Count > 0)
            {
                for (int cnt = 0; cnt < sl.xmlCategoryList.Count; cnt++)
                {
                    int rCount = dataListViewCategory.Items.Count;

                    dataListViewCategory.Items.Add(new DataListViewItem());

                    dataListViewCategory.Items[rCount].Text = rCount.ToString();
                    dataListViewCategory.Items[rCount].SubItems.Add("1");
                    dataListViewCategory.Items[rCount].SubItems.Add("Vendor_" + cnt.ToString("D2"));
                }
            }

            dataListViewCategory.InvalidateScrollbar(true);
        }

        /// <summary>
        /// A click only refreshes the detail view of the selected category. Changes to the enable
        /// flag go through dataListViewCategory_ValidatingData.
        /// </summary>
        private void dataListViewCategory_Click(object sender, EventArgs e)
        {
            FillSelectedCategory();
        }

        private void checkBox_CoE_CheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This function is to provide us with new, not saved to slave,
        ///   contents of the EEPROM file (like the onClose)
        /// Be aware that the Slave class data is probably different from the new content
        /// </summary>
        /// <param name="oErr">Error from the function call</param>
        /// <returns>Generated EEPROM content</returns>
        public byte[] GetEepromContet(ref string oErr)
        {
            // Before Init there is no slave, so the 0xC13C error is returned instead of composing.
            if (initHappened)
            {
                // While the list has items, the image is composed anew from the current settings,
                // which also updates siiSize. Otherwise the copy and error text stored by
                // OnClosing are returned.
                if (dataListViewCategory.Items != null)
                {
                    return SiiContentCompose(sl, ref oErr, ref siiSize);
                }
                else
                {
                    oErr = onCloseGeneratedErrStr;

                    return onCloseGeneratedEerrom;
                }
            }
            else
            {
                oErr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC13C\nNo Init!";
                return null;
            }
        }

        /// <summary>
        /// Produces the fixed 128-byte area, which has no category header; the up and down guards
        /// keep its row first. Each failure jumps to siiAreaFinish with an error code and may leave
        /// a partly filled array in oCategoryArray. SiiContentCompose then rejects that array
        /// because errStr is not empty.
        /// </summary>
        private string CreateCategory_SiiArea(Slave iSl, ref byte[] oCategoryArray)
        {
            string errStr;

            try
            {
                oCategoryArray = new byte[128];
                Array.Clear(oCategoryArray, 0, oCategoryArray.Length);

                // Configuration data is a hex string of at most 30 characters. Shorter strings are
                // right-padded with '0' to 28 characters, so a 4-character string gets 24 zeros
                // appended. Longer strings fail with 0xC124.
                if (iSl.xmlEepromConfigData != null && iSl.xmlEepromConfigData != "")
                {
                    if (iSl.xmlEepromConfigData.Length <= 15 * 2)
                    {
                        string paddedCfgData = iSl.xmlEepromConfigData;

                        while (paddedCfgData.Length < 14 * 2)
                        {
                            paddedCfgData += "0";
                        }

                        // hexBinConv turns the padded hex text into bytes, and the first 14 of
                        // them fill bytes 0 to 13.
                        Array.Copy(EcatXMLReader.hexBinConv(paddedCfgData), oCategoryArray, 14);
                        // Byte 15 is cleared and byte 14 gets the checksum from
                        // EcatEepromHexView.EcatEepromCRC. The checksum is computed over the array
                        // after the 14 configuration bytes are in place, so this order must be
                        // kept.
                        oCategoryArray[15] = 0;
                        oCategoryArray[14] = EcatEepromHexView.EcatEepromCRC(oCategoryArray);
                    }
                    else
                    {
                        errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC124\nConfigData must be less than 15 bytes!";

                        goto siiAreaFinish;
                    }
                }
                else
                {
                    // Without configuration data, bytes 0 to 15, checksum byte included, stay
                    // zero.
                    for (int i = 0; i < 16; i++) { oCategoryArray[i] = 0; }
                }

                // The identity values go to offsets 16, 20 and 24 as the first four bytes
                // BitConverter yields for each, in host byte order. Offset 28 gets a zero word,
                // and bytes 32 to 39 are zeroed.
                Array.Copy(BitConverter.GetBytes(iSl.vendId), 0, oCategoryArray, 16, 4);
                Array.Copy(BitConverter.GetBytes(iSl.prodCode), 0, oCategoryArray, 20, 4);
                Array.Copy(BitConverter.GetBytes(iSl.revNum), 0, oCategoryArray, 24, 4);
                Array.Copy(BitConverter.GetBytes((UInt32)0), 0, oCategoryArray, 28, 4);
                for (int i = 0; i < 8; i++) { oCategoryArray[32 + i] = 0; }

                try
                {
                    // The bootstrap mailbox offsets and lengths fill bytes 40 to 47, with each
                    // length written divided by 8. Only the first two bytes BitConverter yields
                    // are kept, so on a little-endian host these are the low 16 bits. Without
                    // bootstrap these bytes are zeros. A missing bootstrap mailbox object throws
                    // into the 0xC125 handler.
                    if (iSl.bootstrap)
                    {
                        Array.Copy(BitConverter.GetBytes(iSl.mailOutBoot.physStartAddr), 0, oCategoryArray, 40, 2);
                        Array.Copy(BitConverter.GetBytes(iSl.mailOutBoot.length / 8), 0, oCategoryArray, 42, 2);
                        Array.Copy(BitConverter.GetBytes(iSl.mailInBoot.physStartAddr), 0, oCategoryArray, 44, 2);
                        Array.Copy(BitConverter.GetBytes(iSl.mailInBoot.length / 8), 0, oCategoryArray, 46, 2);
                    }
                    else
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            oCategoryArray[40 + i] = 0;
                        }
                    }

                }
                catch
                {
                    errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC125\nBootstrap config data error!";

                    goto siiAreaFinish;
                }

                try
                {
                    // The standard mailbox out (bytes 48 to 51) and in (bytes 52 to 55) take their
                    // start address and default size. An absent mailbox leaves four zero bytes in
                    // its place.
                    if (iSl.mailOut != null)
                    {
                        Array.Copy(BitConverter.GetBytes(iSl.mailOut.physStartAddr), 0, oCategoryArray, 48, 2);
                        Array.Copy(BitConverter.GetBytes(iSl.mailOut.defSize), 0, oCategoryArray, 50, 2);
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            oCategoryArray[48 + i] = 0;
                        }
                    }

                    if (iSl.mailIn != null)
                    {
                        Array.Copy(BitConverter.GetBytes(iSl.mailIn.physStartAddr), 0, oCategoryArray, 52, 2);
                        Array.Copy(BitConverter.GetBytes(iSl.mailIn.defSize), 0, oCategoryArray, 54, 2);
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            oCategoryArray[52 + i] = 0;
                        }
                    }

                }
                catch
                {
                    errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC126\nMailbox config data error!";

                    goto siiAreaFinish;
                }

                // Only the low byte of the mailbox protocol flags is stored, at byte 56. Bytes 57
                // to 122 are zeroed.
                oCategoryArray[56] = (byte)iSl.xmlMbxProtocols;

                for (int i = 0; i < 66; i++) { oCategoryArray[57 + i] = 0; }

                // The size word at byte 124 is set only when configuration data exists. The byte
                // size must be a positive power of two, which is tested with n & (n - 1) == 0. It
                // is stored in kilobits minus one: 4096 bytes gives 4096 * 8 / 1024 - 1 = 31. A
                // size of 3000 fails with 0xC127.
                if (iSl.xmlEepromConfigData != null && iSl.xmlEepromConfigData != "")
                {
                    if (iSl.xmlEepromByteSize > 0 &&
                        (iSl.xmlEepromByteSize & (iSl.xmlEepromByteSize - 1)) == 0)  // power of 2
                    {
                        Array.Copy(BitConverter.GetBytes((UInt16)(iSl.xmlEepromByteSize * 8 / 1024 - 1)),
                            0, oCategoryArray, 124, 2);
                    }
                    else
                    {
                        errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC127\nConfigdata ByteSize negative or not 2^N!";

                        goto siiAreaFinish;
                    }
                }
                else
                {
                    oCategoryArray[124] = oCategoryArray[125] = 0;
                }

                // On the success path, bytes 126 and 127 hold the 16-bit value 1.
                Array.Copy(BitConverter.GetBytes((UInt16)1), 0, oCategoryArray, 126, 2);

                errStr = "";
            }
            catch
            {
                errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC128\nSII area general error!";
            }

        siiAreaFinish: ;

            return errStr;
        }

        private string CreateCategory_String_OLD(Slave iSl, ref byte[] oCategoryArray)
        {
            try
            {
                Encoding encoding = Encoding.GetEncoding("ASCII");

                int strLen = 0;
                byte[] sb;
                List<byte[]> sbList = new List<byte[]>();
                byte[] oArray;

                try
                {
                    switch (comboBox_Encoding.SelectedIndex)
                    {
                        case 0:     //ASCII
                            encoding = Encoding.GetEncoding("ASCII");
                            break;
                        case 1:     // Latin2
                            encoding = Encoding.GetEncoding("ISO-8859-2");
                            break;
                    }

                }
                catch (Exception exc)
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC138\n" + exc.Message;
                }

                sb = encoding.GetBytes(iSl.xmlDeviceType);
                sbList.Add(sb);

                sb = encoding.GetBytes(iSl.GroupType);
                sbList.Add(sb);

                sb = encoding.GetBytes(iSl.GroupName);
                sbList.Add(sb);

                sb = encoding.GetBytes(iSl.name);
                sbList.Add(sb);

                if (iSl.xmlGroupImage16x14 != null && iSl.xmlGroupImage16x14 != "")
                {
                    sb = encoding.GetBytes(iSl.xmlGroupImage16x14);
                    sbList.Add(sb);
                }

                if (iSl.dcOpt != null && iSl.dcOpt.Count > 0)
                {
                    idxStrDC = sbList.Count + 1;

                    foreach (DC Lcd in iSl.dcOpt)
                    {
                        sb = encoding.GetBytes(Lcd.name);
                        sbList.Add(sb);

                        if (checkBox_DcDescription.Checked && Lcd.description != null && Lcd.description != "")
                        {
                            sb = encoding.GetBytes(Lcd.description);
                            sbList.Add(sb);
                        }
                    }
                }

                if (iSl.xmlPDOList != null && iSl.xmlPDOList.Count > 0)
                {
                    if (iSl.xmlPDOList.Find(lPdo => { return lPdo.input == true; }) != null)
                    {
                        idxStrTPdo = sbList.Count + 1;

                        foreach (PDO lPdo in iSl.xmlPDOList)
                        {
                            if (lPdo.input)
                            {
                                if (lPdo.name != null && lPdo.name != "")
                                {
                                    sb = encoding.GetBytes(lPdo.name);
                                    sbList.Add(sb);
                                }

                                foreach (Entry lEn in lPdo.entries)
                                {
                                    if (lEn.name != null && lEn.name != "")
                                    {
                                        sb = encoding.GetBytes(lEn.name);
                                        sbList.Add(sb);
                                    }
                                }
                            }
                        }
                    }
                }

                if (iSl.xmlPDOList != null && iSl.xmlPDOList.Count > 0)
                {
                    if (iSl.xmlPDOList.Find(lPdo => { return lPdo.input == true; }) != null)
                    {
                        idxStrRPdo = sbList.Count + 1;

                        foreach (PDO lPdo in iSl.xmlPDOList)
                        {
                            if (!lPdo.input)
                            {
                                if (lPdo.name != null && lPdo.name != "")
                                {
                                    sb = encoding.GetBytes(lPdo.name);
                                    sbList.Add(sb);
                                }

                                foreach (Entry lEn in lPdo.entries)
                                {
                                    if (lEn.name != null && lEn.name != "")
                                    {
                                        sb = encoding.GetBytes(lEn.name);
                                        sbList.Add(sb);
                                    }
                                }
                            }
                        }
                    }
                }

                foreach (byte[] lArray in sbList)
                {
                    strLen += 1 + lArray.Length;
                }

                oArray = new byte[5 + strLen + ((1 + strLen) % 2)];
                Array.Clear(oArray, 0, oArray.Length);

                if ((1 + strLen) % 2 != 0)
                {
                    oArray[oArray.Length - 1] = 0xff;
                }

                if (sbList.Count <= 0xff)
                {
                    int idx = 4;
                    oArray[idx++] = (byte)sbList.Count;

                    foreach (byte[] lArray in sbList)
                    {
                        if (lArray.Length <= 0xff)
                        {
                            oArray[idx++] = (byte)lArray.Length;
                            Array.Copy(lArray, 0, oArray, idx, lArray.Length);
                            idx += lArray.Length;
                        }
                        else
                        {
                            return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC139\nToo long string!";
                        }
                    }
                }
                else
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC137\nToo much strings!";
                }

                oArray[0] = 0x0a;
                oArray[1] = 0x00;
                Array.Copy(BitConverter.GetBytes((UInt16)((oArray.Length - 4) / 2)), 0, oArray, 2, 2);

                oCategoryArray = oArray;

                return "";
            }
            catch
            {
                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC136\nString cat. error!";
            }
        }

        /// <summary>
        /// Collects the category's strings through AddCheckStringList, which stores each distinct
        /// text once and appends its 1-based number to listStringIndex on every call. The order is
        /// fixed: device type, group type, group name, device name, an optional group image, DC
        /// names with optional descriptions, input-PDO and entry names, then output-PDO and entry
        /// names. The idxStr fields remember where each group's first number sits, so later
        /// builders can walk listStringIndex in the same order.
        /// </summary>
        private string CreateCategory_String(Slave iSl, ref byte[] oCategoryArray)
        {
            try
            {
                Encoding encoding = Encoding.GetEncoding("ASCII");

                int strLen = 0;
                string er;

                byte[] sb;
                int vLcid = -1;

                List<byte[]> sbList = new List<byte[]>();
                List<string> strList = new List<string>();

                byte[] oArray;

                // A new list is made on each build, so repeated composes never mix numbers from
                // earlier settings.
                listStringIndex = new List<int>();

                idxStrTPdo = -1;
                idxStrRPdo = -1;
                idxStrDC = -1;
                idxStrGroupName = -1;
                idxStrName = -1;
                idxStrGroupImage = -1;
                idxStrGroupType = -1;

                try
                {
                    // Item 0 of the language box is "Default language", so SelectedIndex - 1
                    // indexes xmlLcIdList. For item 0 the index is -1, the lookup throws, and
                    // vLcid stays -1. That value is then passed to the Text(...) lookups below.
                    vLcid = iSl.xmlLcIdList[comboBox_Language.SelectedIndex - 1];
                }
                catch
                {
                }

                try
                {
                    // Index 0 selects ASCII and index 1 selects ISO-8859-2. A failing encoding
                    // lookup returns 0xC138 with the exception message.
                    switch (comboBox_Encoding.SelectedIndex)
                    {
                        case 0:     //ASCII
                            encoding = Encoding.GetEncoding("ASCII");
                            break;
                        case 1:     // Latin2
                            encoding = Encoding.GetEncoding("ISO-8859-2");
                            break;
                    }

                }
                catch (Exception exc)
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC138\n" + exc.Message;
                }


                // The device type is added without recording its position, because General reads
                // only the group type, group name, device name and image numbers.
                if ((er = AddCheckStringList(iSl.xmlDeviceType, strList, listStringIndex)) != "")
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC143\n" + er;
                }

                if ((er = AddCheckStringList(iSl.GroupType, strList, listStringIndex)) != "")
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC143\n" + er;
                }
                else
                {
                    // Count - 1 is the position just appended. Example: device type "A", group
                    // type "G", group name "G" and name "N" give strList [A, G, N] and
                    // listStringIndex [1, 2, 2, 3]. idxStrGroupType = 1 and idxStrGroupName = 2
                    // both lead to string 2, and idxStrName = 3 leads to string 3.
                    idxStrGroupType = listStringIndex.Count - 1;
                }

                if ((er = AddCheckStringList(iSl.GroupNameType.Text(vLcid), strList, listStringIndex)) != "")
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC143\n" + er;
                }
                else
                {
                    idxStrGroupName = listStringIndex.Count - 1;
                }

                if ((er = AddCheckStringList(iSl.deviceNameType.Text(vLcid), strList, listStringIndex)) != "")
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC143\n" + er;
                }
                else
                {
                    idxStrName = listStringIndex.Count - 1;
                }


                // The group image string is added only when present, under the same test
                // CreateCategory_General uses before it reads idxStrGroupImage.
                if (iSl.xmlGroupImage16x14 != null && iSl.xmlGroupImage16x14 != "")
                {
                    if ((er = AddCheckStringList(iSl.xmlGroupImage16x14, strList, listStringIndex)) != "")
                    {
                        return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC143\n" + er;
                    }
                    else
                    {
                        idxStrGroupImage = listStringIndex.Count - 1;
                    }

                }

                // Only the first DC name's position is kept. CreateCategory_DC steps through
                // listStringIndex once per name, plus once per description when descriptions are
                // saved and non-empty. This loop must therefore add strings under exactly those
                // conditions and in this order.
                if (iSl.dcOpt != null && iSl.dcOpt.Count > 0)
                {
                    foreach (DC Lcd in iSl.dcOpt)
                    {
                        if ((er = AddCheckStringList(Lcd.name, strList, listStringIndex)) != "")
                        {
                            return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC143\n" + er;
                        }
                        else
                        {
                            if (idxStrDC < 0)
                            {
                                idxStrDC = listStringIndex.Count - 1;
                            }
                        }

                        if (checkBox_DcDescription.Checked && Lcd.description != null && Lcd.description != "")
                        {
                            if ((er = AddCheckStringList(Lcd.description, strList, listStringIndex)) != "")
                            {
                                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC143\n" + er;
                            }
                        }
                    }
                }

                // Input PDOs feed the TxPDO category. idxStrTPdo is set at the first input PDO
                // that has a name object, and each later PDO or entry name added here takes the
                // next position in iteration order.
                if (iSl.xmlPDOList != null && iSl.xmlPDOList.Count > 0)
                {
                    if (iSl.xmlPDOList.Find(lPdo => { return lPdo.input == true; }) != null)
                    {
                        foreach (PDO lPdo in iSl.xmlPDOList)
                        {
                            if (lPdo.input)
                            {
                                if (lPdo.nameType != null)
                                {
                                    if ((er = AddCheckStringList(lPdo.nameType.Text(vLcid), strList, listStringIndex)) != "")
                                    {
                                        return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC143\n" + er;
                                    }
                                    else
                                    {
                                        if (idxStrTPdo < 0)
                                        {
                                            idxStrTPdo = listStringIndex.Count - 1;
                                        }
                                    }
                                }

                                foreach (Entry lEn in lPdo.entries)
                                {
                                    if (lEn.nameType != null)
                                    {
                                        if ((er = AddCheckStringList(lEn.nameType.Text(vLcid), strList, listStringIndex)) != "")
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC143\n" + er;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Output PDOs follow the same pattern for the RxPDO category, which starts reading
                // at idxStrRPdo.
                if (iSl.xmlPDOList != null && iSl.xmlPDOList.Count > 0)
                {
                    if (iSl.xmlPDOList.Find(lPdo => { return lPdo.input == false; }) != null)
                    {
                        foreach (PDO lPdo in iSl.xmlPDOList)
                        {
                            if (!lPdo.input)
                            {
                                if (lPdo.nameType != null)
                                {
                                    if ((er = AddCheckStringList(lPdo.nameType.Text(vLcid), strList, listStringIndex)) != "")
                                    {
                                        return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC143\n" + er;
                                    }
                                    else
                                    {
                                        if (idxStrRPdo < 0)
                                        {
                                            idxStrRPdo = listStringIndex.Count - 1;
                                        }
                                    }
                                }

                                foreach (Entry lEn in lPdo.entries)
                                {
                                    if (lEn.nameType != null)
                                    {
                                        if ((er = AddCheckStringList(lEn.nameType.Text(vLcid), strList, listStringIndex)) != "")
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC143\n" + er;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Each distinct string is encoded with the chosen encoding and counts one length
                // byte plus its encoded bytes in strLen.
                foreach (string lStr in strList)
                {
                    sb = encoding.GetBytes(lStr);
                    sbList.Add(sb);

                    strLen += 1 + sb.Length;
                }

                // Layout: a 4-byte header, one count byte, then the length-prefixed strings,
                // rounded up to an even size with a trailing 0xFF. Example: strings "AB" and "CD"
                // give strLen = 3 + 3 = 6 and (1 + 6) % 2 = 1. The array then has 5 + 6 + 1 = 12
                // bytes with the last one 0xFF, and the header length is (12 - 4) / 2 = 4 words.
                oArray = new byte[5 + strLen + ((1 + strLen) % 2)];
                Array.Clear(oArray, 0, oArray.Length);

                if ((1 + strLen) % 2 != 0)
                {
                    oArray[oArray.Length - 1] = 0xff;
                }

                // The count and each length must fit in one byte. More than 255 strings gives
                // 0xC137, and a string over 255 encoded bytes gives 0xC139.
                if (sbList.Count <= 0xff)
                {
                    int idx = 4;
                    oArray[idx++] = (byte)sbList.Count;

                    foreach (byte[] lArray in sbList)
                    {
                        if (lArray.Length <= 0xff)
                        {
                            oArray[idx++] = (byte)lArray.Length;
                            Array.Copy(lArray, 0, oArray, idx, lArray.Length);
                            idx += lArray.Length;
                        }
                        else
                        {
                            return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC139\nToo long string!";
                        }
                    }
                }
                else
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC137\nToo much strings!";
                }

                // Header: the type word 0x000A, then the payload length in 16-bit words. This is
                // why every built-in category is kept at an even size.
                oArray[0] = 0x0a;
                oArray[1] = 0x00;
                Array.Copy(BitConverter.GetBytes((UInt16)((oArray.Length - 4) / 2)), 0, oArray, 2, 2);

                oCategoryArray = oArray;

                return "";
            }
            catch
            {
                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC136\nString cat. error!";
            }
        }

        /// <summary>
        /// Fills a fixed 36-byte category (4 header bytes, 32 data bytes) at increasing offsets
        /// from oIdx = 4. String bytes come from listStringIndex through the idxStr positions, so
        /// the String build of the same compose must have run first. With the String row disabled
        /// those positions are -1, and the indexing throws into the 0xC12A handler.
        /// </summary>
        private string CreateCategory_General(Slave iSl, ref byte[] oCategoryArray)
        {
            try
            {
                byte[] oArray = new byte[36];
                Array.Clear(oArray, 0, oArray.Length);
                int oIdx = 4;

                //Group string index
                oArray[oIdx++] = (byte)listStringIndex[idxStrGroupType];

                if (iSl.xmlGroupImage16x14 != null && iSl.xmlGroupImage16x14 != "")
                {
                    // Byte 5 takes the group image number only when the image string exists;
                    // otherwise it is 0, which means no string.
                    oArray[oIdx++] = (byte)listStringIndex[idxStrGroupImage];
                }
                else
                {
                    oArray[oIdx++] = 0x00;      // no group image
                }

                oArray[oIdx++] = 0x01;

                // DeviceName
                oArray[oIdx++] = (byte)listStringIndex[idxStrName];

                //CoE Details
                if (checkBox_TwinCATCompatibility.Checked)
                {
                    // With the compatibility box checked, byte 8 takes the code
                    // TwinCATPhysicalLayer maps from the port physics string; otherwise it is 0.
                    oArray[oIdx++] = TwinCATPhysicalLayer(iSl.physXml);
                }
                else
                {
                    oArray[oIdx++] = 0x00;
                }

                // mailbox protocol flags
                if ((iSl.xmlMbxProtocols & MailProt.COE) == MailProt.COE)
                {
                    // Byte 9 stays 0 without CoE. With CoE, bit 0 is set and each CoE detail flag
                    // adds one bit; for example, SDO info plus PDO assign gives 1 | 2 | 4 = 7.
                    oArray[oIdx] = 1;
                    if (iSl.xmlCoESdoInfo) oArray[oIdx] |= 2;
                    if (iSl.PDOAssign) oArray[oIdx] |= 4;
                    if (iSl.PDOConfig) oArray[oIdx] |= 8;
                    if (iSl.xmlCoEPdoUpload) oArray[oIdx] |= 16;
                    if (iSl.xmlCoECompleteAccess) oArray[oIdx] |= 32;
                }
                oIdx++;

                // Bytes 10 and 11 are 1 or 0 for FoE and EoE support.
                oArray[oIdx] = (byte)((iSl.xmlMbxProtocols & MailProt.FOE) == MailProt.FOE ? 1 : 0);
                oIdx++;

                oArray[oIdx] = (byte)((iSl.xmlMbxProtocols & MailProt.EOE) == MailProt.EOE ? 1 : 0);
                oIdx++;

                // Byte 12 holds the SoE channel count only when the box is checked and the slave
                // has SoE, and it is at least 1: a configured 0 or 1 becomes 1, while 2 stays 2.
                // In every other case it is 0.
                if (checkBox_SoEChannel.Checked)
                {
                    if ((iSl.xmlMbxProtocols & MailProt.SOE) == MailProt.SOE)
                    {
                        oArray[oIdx] = (byte)(iSl.xmlSoEChannel > 1 ? iSl.xmlSoEChannel : 1);
                        oIdx++;
                    }
                    else
                    {
                        oArray[oIdx] = 0x00;
                        oIdx++;
                    }
                }
                else
                {
                    oArray[oIdx] = 0x00;
                    oIdx++;
                }

                // Bytes 13 and 14 are written as zero.
                oArray[oIdx++] = 0x00;      // VoE stat
                oArray[oIdx++] = 0x00;

                // FlagsStart - silent boot it is not available in the xml
                oArray[oIdx] |= (byte)(iSl.xmlStartToSafeopNoSync == true ? 0x01 : 0x00);
                // Byte 15 collects five start flags from the XML values in bits 0 to 4. The last
                // flag is set whenever xmlIdentAdo is non-zero.
                oArray[oIdx] |= (byte)(iSl.xmlUseLrdLwr == true ? 0x02 : 0x00);
                oArray[oIdx] |= (byte)(iSl.xmlMailBoxDLL == true ? 0x04 : 0x00);
                oArray[oIdx] |= (byte)(iSl.xmlIdentReg134 == true ? 0x08 : 0x00);
                oArray[oIdx] |= (byte)(iSl.xmlIdentAdo != 0 ? 0x10 : 0x00);
                oIdx++;

                // Bytes 16 and 17 hold xmlEbusCurrent as a signed 16-bit value.
                Array.Copy(BitConverter.GetBytes((Int16)iSl.xmlEbusCurrent), 0, oArray, oIdx, 2);
                    oIdx += 2;

                // In compatibility mode, byte 18 takes the group name number. Otherwise it copies
                // oArray[0], which is still 0 here because the header is written last.
                if (checkBox_TwinCATCompatibility.Checked)
                {
                    oArray[oIdx++] = (byte)listStringIndex[idxStrGroupName];
                }
                else
                {
                    oArray[oIdx++] = oArray[0];
                }

                oArray[oIdx++] = 0x00;

                // Bytes 20 and 21 pack four port types, one nibble each, from the physics string
                // padded with spaces to four characters. For example, "YYK" becomes "YYK ": Y = 1,
                // Y = 1, K = 3 and space = 0, giving byte 20 = 0x11 and byte 21 = 0x03. Any other
                // character returns 0xC129, and characters after the fourth are not read.
                if (iSl.physXml != null)
                {
                    // Physics 4 character
                    // order in port description Y,H,B
                    // order in ps register
                    //   Bit 0-3  Physical type of port 0                      "Physics" characters (e.g. "YY  ")
                    //   Bit 4-7  Physical type of port 1                      Port 0 a bit0-3
                    //   Bit 8-11 Physical type of port 2                      Port 1 a bit4-7
                    //   Bit 12-15 Physical type of port 3                     Port 2 a bit8-11
                    //                                                         Port 3 a bit12-15

                    byte lPhysic;

                    string phys = iSl.physXml;

                    while (phys.Length < 4)
                    {
                        phys += " ";
                    }

                    for (int i = 0; i < 4; i++)
                    {
                        switch (phys[i])
                        {
                            case 'y':
                            case 'Y':
                                lPhysic = 0x01;
                                break;
                            case 'h':
                            case 'H':
                                lPhysic = 0x04;
                                break;
                            case 'b':
                            case 'B':
                            case 'k':
                            case 'K':
                                lPhysic = 0x03;
                                break;
                            case ' ':
                                lPhysic = 0x00;
                                break;
                            default:
                                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC129\nUnknown Port PhysicsType!";
                        }

                        switch (i)  // storing the info in oArray
                        {
                            case 0:
                                oArray[oIdx] = lPhysic;
                                break;
                            case 1:
                                oArray[oIdx] |= (byte)(lPhysic << 4);
                                break;
                            case 2:
                                oArray[oIdx + 1] = lPhysic;
                                break;
                            case 3:
                                oArray[oIdx + 1] |= (byte)(lPhysic << 4);
                                break;
                        }

                    }

                    oIdx += 2; // don use this parameter after increment 
                }
                else
                {
                    oArray[oIdx] = 0x00;
                    oArray[oIdx + 1] = 0x00;
                    oIdx += 2;  // don use this parameter after increment 
                }

                // Bytes 22 and 23 take xmlIdentAdo, and bytes 24 to 35 stay zero from the clear.
                Array.Copy(BitConverter.GetBytes((Int16)iSl.xmlIdentAdo), 0, oArray, oIdx, 2);
                oIdx += 2;   // don use this parameter after increment 

                // set cat header
                oArray[0] = 0x1e;
                oArray[1] = 0x00;
                // The length word is (36 - 4) / 2 = 16, the same for every slave.
                Array.Copy(BitConverter.GetBytes((UInt16)((oArray.Length - 4) / 2)), 0, oArray, 2, 2);

                oCategoryArray = oArray;

                return "";
            }
            catch
            {
                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC12A\nGeneral cat. error!";
            }
        }

        /// <summary>
        /// Writes one byte per FMMU in list order: 1 for Outputs, 2 for Inputs and 3 for MBoxState;
        /// any other xmlName aborts with 0xC12C. An odd count gets a trailing 0xFF to keep the
        /// length even, so three FMMUs give 4 + 3 + 1 = 8 bytes and a length of 2 words. With no
        /// FMMUs the result is an empty array, which SiiContentCompose accepts.
        /// </summary>
        private string CreateCategory_FMMU(Slave iSl, ref byte[] oCategoryArray)
        {
            try
            {
                if (iSl.fmmu.Count == 0)
                {
                    oCategoryArray = new byte[] { };

                    return "";
                }

                byte[] oArray = new byte[4 + iSl.fmmu.Count + iSl.fmmu.Count % 2];
                Array.Clear(oArray, 0, oArray.Length);

                if (iSl.fmmu.Count % 2 != 0)
                {
                    oArray[oArray.Length-1] = 0xff;
                }

                // oIdx counts FMMUs, and the byte for FMMU n sits at oIdx + 4, behind the header.
                int oIdx = 0;
                foreach (FMMU lfmmu in iSl.fmmu)
                {
                    switch (lfmmu.xmlName)
                    {
                        case "Outputs":
                            oArray[oIdx + 4] = 1;
                            break;

                        case "Inputs":
                            oArray[oIdx + 4] = 2;
                            break;

                        case "MBoxState":
                            oArray[oIdx + 4] = 3;
                            break;

                        default:
                            return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC12C\nUnknown FMMU name: " + lfmmu.xmlName;
                    }
                    oIdx++;
                }

                // set cat header
                oArray[0] = 0x28;
                oArray[1] = 0x00;
                Array.Copy(BitConverter.GetBytes((UInt16)((oArray.Length - 4) / 2)), 0, oArray, 2, 2);

                oCategoryArray = oArray;

                return "";
            }
            catch
            {
                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC12B\nFMMU cat. error!";
            }
        }

        /// <summary>
        /// In compatibility mode the layout comes from TwinCATFmmuExtended. Otherwise each FMMU
        /// takes three bytes: flags (0x02 for an assigned SM, 0x04 for an assigned sync unit), the
        /// SM number and the sync unit number, each 0 when unassigned (-1). An odd count adds one
        /// 0xFF, so one FMMU gives 4 + 3 + 1 = 8 bytes. With zero FMMUs this path still writes a
        /// 4-byte header, while the compatibility path returns an empty array.
        /// </summary>
        private string CreateCategory_FMMUX(Slave iSl, ref byte[] oCategoryArray)
        {
            if (checkBox_TwinCATCompatibility.Checked)
            {
                try
                {
                    oCategoryArray = TwinCATFmmuExtended(iSl);

                    return "";
                }
                catch
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC144\nTC FMMU_EX cat. error!";
                }
            }
            else
            {
                try
                {
                    byte[] oArray = new byte[4 + (3 * iSl.fmmu.Count) + iSl.fmmu.Count % 2];
                    Array.Clear(oArray, 0, oArray.Length);

                    if (iSl.fmmu.Count % 2 != 0)
                    {
                        oArray[oArray.Length - 1] = 0xff;
                    }

                    int oIdx = 4;
                    foreach (FMMU lfmmu in iSl.fmmu)
                    {
                        if (lfmmu.assignedSm != -1) oArray[oIdx] |= 0x02;
                        if (lfmmu.assignedSu != -1) oArray[oIdx] |= 0x04;
                        oIdx++;
                        oArray[oIdx] = (byte)(lfmmu.assignedSm == -1 ? 0x00 : lfmmu.assignedSm);
                        oIdx++;
                        oArray[oIdx] = (byte)(lfmmu.assignedSu == -1 ? 0x00 : lfmmu.assignedSu);
                        oIdx++;
                    }

                    // set cat header
                    oArray[0] = 0x2a;
                    oArray[1] = 0x00;
                    Array.Copy(BitConverter.GetBytes((UInt16)((oArray.Length - 4) / 2)), 0, oArray, 2, 2);

                    oCategoryArray = oArray;

                    return "";
                }
                catch
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC12D\nFMMU_EX cat. error!";
                }
            }
        }

        /// <summary>
        /// Gathers the mailbox SMs, the SMs listed by each FMMU and the extra SMs into a SortedList
        /// keyed by smid, so the category lists them by SM number whatever their source. An smid
        /// seen twice makes SortedList.Add throw, which ends in 0xC12E. For example, an SM listed
        /// under two FMMUs fails the category. With no SMs at all the result is an empty array.
        /// </summary>
        private string CreateCategory_SM(Slave iSl, ref byte[] oCategoryArray)
        {
            try
            {
                SortedList<int, SM> list = new SortedList<int, SM>();

                // Mailbox SMs are keyed by their own smid. For example, mailbox SMs 0 and 1 are
                // written before process-data SMs 2 and 3 regardless of insertion order.
                if (iSl.mailOut != null)
                {
                    list.Add(iSl.mailOut.smid, iSl.mailOut);
                }
                
                if (iSl.mailIn != null)
                {
                    list.Add(iSl.mailIn.smid, iSl.mailIn);
                }

                if (iSl.fmmu != null)
                {
                    foreach (FMMU lfmmu in iSl.fmmu)
                    {
                        foreach (SM lsm in lfmmu.sm)
                        {
                            list.Add(lsm.smid, lsm);
                        }
                    }
                }

                if (iSl.extraSM != null)
                {
                    foreach (SM esm in iSl.extraSM)
                    {
                        list.Add(esm.smid, esm);
                    }
                }

                if (list.Count == 0)
                {
                    oCategoryArray = new byte[] { };
                    return "";
                }

                // Each SM takes eight bytes: start address and default size (2 bytes each), the
                // control byte, a zero byte, the enable byte and a type byte. For example, four
                // SMs give 4 + 32 = 36 bytes and a length of 16 words.
                byte[] oArray = new byte[4 + 8 * list.Count];
                Array.Clear(oArray, 0, oArray.Length);

                int oIdx = 4;
                foreach (SM lis in list.Values)
                {
                    Array.Copy(BitConverter.GetBytes(lis.physStartAddr), 0, oArray, oIdx, 2);
                    oIdx += 2;
                    Array.Copy(BitConverter.GetBytes(lis.defSize), 0, oArray, oIdx, 2);
                    oIdx += 2;
                    oArray[oIdx] = lis.controlByte;
                    oIdx++;
                    oArray[oIdx] = 0x00;
                    oIdx++;
                    // Enable byte: bit 0 when chEnable is positive, bit 2 for a virtual SM and bit
                    // 3 for op-only. The OR with 0x00 sets nothing, so bit 1 stays clear.
                    oArray[oIdx] = (byte)(lis.chEnable > 0 ? 0x01 : 0x00);
                    oArray[oIdx] |= 0x00;   // repeat support available
                    oArray[oIdx] |= (byte)(lis.virtualSm ? 0x04 : 0x00);
                    oArray[oIdx] |= (byte)(lis.opOnly ? 0x08 : 0x00);
                    oIdx++;

                    // The type byte comes from xmlName: MBoxOut 1, MBoxIn 2, Outputs 3, Inputs 4,
                    // and any other name 0.
                    switch (lis.xmlName)
                    {
                        case "MBoxOut":
                            oArray[oIdx] = 1;
                            break;

                        case "MBoxIn":
                            oArray[oIdx] = 2;
                            break;

                        case "Outputs":
                            oArray[oIdx] = 3;
                            break;

                        case "Inputs":
                            oArray[oIdx] = 4;
                            break;

                        default:
                            oArray[oIdx] = 0;
                            break;

                    }
                    oIdx++;
                }

                // set cat header
                oArray[0] = 0x29;
                oArray[1] = 0x00;
                Array.Copy(BitConverter.GetBytes((UInt16)((oArray.Length - 4) / 2)), 0, oArray, 2, 2);

                oCategoryArray = oArray;

                return "";
            }
            catch
            {
                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC12E\nSM cat. error!";
            }
        }

        /// <summary>
        /// Unlike FMMU, having no sync units is an error (0xC134) rather than an empty category,
        /// and SetDefaultSettings leaves this row disabled. Each unit takes one flag byte with bits
        /// 0 to 3 from SeparateSu, SeparateFrame, DependOnInputState and FrameRepeatSupport. An odd
        /// count is padded with 0xFF; for example, one unit gives 4 + 1 + 1 = 6 bytes.
        /// </summary>
        private string CreateCategory_SU(Slave iSl, ref byte[] oCategoryArray)
        {
            try
            {
                if (iSl.su == null || iSl.su.Count == 0)
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC134\nNo SyncUnits are defined!";
                }

                byte[] oArray = new byte[4 + iSl.su.Count + iSl.su.Count % 2];
                Array.Clear(oArray, 0, oArray.Length);

                if (iSl.su.Count % 2 != 0)
                {
                    oArray[oArray.Length - 1] = 0xff;
                }

                int oIdx = 0;
                foreach (SU lSu in iSl.su)
                {
                    oArray[oIdx + 4] |= (byte)(lSu.SeparateSu ? 0x01 : 0x00);
                    oArray[oIdx + 4] |= (byte)(lSu.SeparateFrame ? 0x02 : 0x00);
                    oArray[oIdx + 4] |= (byte)(lSu.DependOnInputState ? 0x04 : 0x00);
                    oArray[oIdx + 4] |= (byte)(lSu.FrameRepeatSupport ? 0x08 : 0x00);
                    oIdx++;
                }

                // set cat header
                oArray[0] = 0x2B;
                oArray[1] = 0x00;
                Array.Copy(BitConverter.GetBytes((UInt16)((oArray.Length - 4) / 2)), 0, oArray, 2, 2);

                oCategoryArray = oArray;

                return "";
            }
            catch
            {
                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC12F\nSyncUnit cat. error!";
            }
        }

        /// <summary>
        /// Writes each input PDO (8 bytes) followed by its entries (8 bytes each). For example, one
        /// PDO with two entries needs 8 + 16 = 24 bytes, so the array is 28 bytes and the length
        /// word is 12. With no input PDOs the result is an empty array. A null PDO list throws into
        /// the 0xC130 handler.
        /// </summary>
        private string CreateCategory_TxPDO(Slave iSl, ref byte[] oCategoryArray)
        {
            // strIdx walks listStringIndex from the first TxPDO position and moves on once per
            // named PDO and once per named entry. The order here therefore has to follow the order
            // in which CreateCategory_String added those names.
            int strIdx = idxStrTPdo;

            try
            {
                int catLen = 0;

                foreach (PDO lPdo in iSl.xmlPDOList)
                {
                    if (lPdo.input)
                    {
                        catLen += 8;
                        catLen += 8 * lPdo.entries.Count;
                    }
                }

                if (catLen == 0)
                {
                    oCategoryArray = new byte[] { };

                    return "";
                }

                byte[] oArray = new byte[4 + catLen];

                // PDO header: index (2 bytes), entry count, SM (0 when unassigned), a sync unit
                // byte of 0, the name number, and flags (2 bytes). Bytes not written keep 0 from
                // the new array.
                int oIdx = 4;
                foreach (PDO lPdo in iSl.xmlPDOList)
                {
                    if (lPdo.input)
                    {
                        Array.Copy(BitConverter.GetBytes((UInt16)lPdo.index), 0, oArray, oIdx, 2);
                        oIdx += 2;
                        oArray[oIdx] = (byte)lPdo.entries.Count;
                        oIdx++;
                        oArray[oIdx] = (byte)(lPdo.sm > -1 ? lPdo.sm : 0);
                        oIdx++;
                        oArray[oIdx] = 0x00;        // sync unit - not in xml
                        oIdx++;

                        // Without TxPDO strings, as with the String row disabled or no named input
                        // PDO, every name byte is 0 and strIdx is not used.
                        if (idxStrTPdo != -1)
                        {
                            if (lPdo.name != null && lPdo.name != "")
                            {
                                oArray[oIdx] = (byte)listStringIndex[strIdx];
                                strIdx++;
                                oIdx++;
                            }
                            else
                            {
                                oArray[oIdx] = 0x00;
                                oIdx++;
                            }
                        }
                        else
                        {
                            oArray[oIdx] = 0x00;
                            oIdx++;
                        }

                        // Flags: 0x01 mandatory, 0x02 for an assigned SM but only outside
                        // compatibility mode, 0x10 fixed, 0x20 virtual and 0x0800 overwritten by a
                        // module. For example, a mandatory fixed PDO with an SM, outside
                        // compatibility mode, gives 0x13.
                        UInt16 vFlags = 0;
                        vFlags |= (UInt16)(lPdo.mandatory ? 0x01 : 0x00);
                        if (!checkBox_TwinCATCompatibility.Checked)
                        {
                            vFlags |= (UInt16)(lPdo.sm > -1 ? 0x02 : 0x00);
                        }
                        vFlags |= (UInt16)(lPdo.fix ? 0x10 : 0x00);
                        vFlags |= (UInt16)(lPdo.virtualPdo ? 0x20 : 0x00);
                        vFlags |= (UInt16)(lPdo.overWrittenByModule ? 0x0800 : 0x00);
                        Array.Copy(BitConverter.GetBytes(vFlags), 0, oArray, oIdx, 2);
                        oIdx += 2;

                        // Entry: index (2 bytes), subindex, name number, data type byte, bit
                        // length, and flags (2 bytes, written as 0).
                        foreach (Entry lEn in lPdo.entries)
                        {
                            Array.Copy(BitConverter.GetBytes((UInt16)lEn.index), 0, oArray, oIdx, 2);
                            oIdx += 2;
                            oArray[oIdx] = (byte)lEn.subindex;
                            oIdx++;

                            if (idxStrTPdo != -1)
                            {
                                if (lEn.name != null && lEn.name != "")
                                {
                                    oArray[oIdx] = (byte)listStringIndex[strIdx];
                                    strIdx++;
                                    oIdx++;
                                }
                                else
                                {
                                    oArray[oIdx] = 0x00;
                                    oIdx++;
                                }
                            }
                            else
                            {
                                oArray[oIdx] = 0x00;
                                oIdx++;
                            }

                            try
                            {
                                // A named data type must be an XML base type whose index fits in
                                // one byte, otherwise 0xC13E is returned. An unknown type name
                                // gives 0xC13D, and an empty one writes 0.
                                if (lEn.dataType != "")
                                {
                                    EcatDataTypes.BaseType baseType;
                                    int typeLen;

                                    if (EcatDataTypes.IsXmlBaseType(lEn.dataType, out baseType, out typeLen))
                                    {
                                        if (baseType.Index <= 0xff)
                                        {
                                            oArray[oIdx] = (byte)baseType.Index;
                                            oIdx++;
                                        }
                                        else
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC13E\nEntry datatype: " + lEn.dataType +
                                                "\n(0x" + lEn.index.ToString("X4") + ":" + lEn.subindex.ToString("X2") + " " + lEn.name + ")";
                                        }
                                    }
                                    else
                                    {
                                        return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC13D\nUnknown entry datatype: " + lEn.dataType +
                                             "\n(0x" + lEn.index.ToString("X4") + ":" + lEn.subindex.ToString("X2") + " " + lEn.name + ")";
                                    }
                                }
                                else
                                {
                                    oArray[oIdx] = 0x00;
                                    oIdx++;
                                }
                            }
                            catch (Exception exc)
                            {
                                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC13F\nEntry datatype exception: " + exc.Message;
                            }

                            

                            // Bit lengths above 255 do not fit the byte and abort with 0xC17F,
                            // which names the entry.
                            if (lEn.bitlen <= 0xff)
                            {
                                oArray[oIdx] = (byte)lEn.bitlen;
                                oIdx++;
                            }
                            else
                            {
                                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC17F\nEntry bit length exceeded 255 bits: \n0x" + lEn.index.ToString("X4") + ":" + lEn.subindex.ToString("X2") + " " + lEn.name;
                            }

                            Array.Copy(BitConverter.GetBytes((UInt16)0), 0, oArray, oIdx, 2);   // flags
                            oIdx += 2;
                        }
                    }
                }

                // cat header
                oArray[0] = 0x32;
                oArray[1] = 0x00;
                Array.Copy(BitConverter.GetBytes((UInt16)((oArray.Length - 4) / 2)), 0, oArray, 2, 2);

                oCategoryArray = oArray;

                return "";
            }
            catch
            {
                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC130\nTxPDO cat. error!";
            }
        }

        /// <summary>
        /// Uses the same layout as CreateCategory_TxPDO, applied to the output PDOs. It has its own
        /// error codes (0xC140 to 0xC142 and 0xC131), header type 0x33, and strings read from
        /// idxStrRPdo.
        /// </summary>
        private string CreateCategory_RxPDO(Slave iSl, ref byte[] oCategoryArray)
        {
            // Follows the same walking rule as TxPDO, starting at the first output-PDO string
            // position.
            int strIdx = idxStrRPdo;

            try
            {
                int catLen = 0;

                foreach (PDO lPdo in iSl.xmlPDOList)
                {
                    if (!lPdo.input)
                    {
                        catLen += 8;
                        catLen += 8 * lPdo.entries.Count;
                    }
                }

                if (catLen == 0)
                {
                    oCategoryArray = new byte[] { };

                    return "";
                }

                byte[] oArray = new byte[4 + catLen];

                int oIdx = 4;
                foreach (PDO lPdo in iSl.xmlPDOList)
                {
                    if (!lPdo.input)
                    {
                        Array.Copy(BitConverter.GetBytes((UInt16)lPdo.index), 0, oArray, oIdx, 2);
                        oIdx += 2;
                        oArray[oIdx] = (byte)lPdo.entries.Count;
                        oIdx++;
                        oArray[oIdx] = (byte)(lPdo.sm > -1 ? lPdo.sm : 0);
                        oIdx++;
                        oArray[oIdx] = 0x00;        // sync unit - not in xml
                        oIdx++;

                        if (idxStrRPdo != -1)
                        {
                            if (lPdo.name != null && lPdo.name != "")
                            {
                                oArray[oIdx] = (byte)listStringIndex[strIdx];
                                strIdx++;
                                oIdx++;
                            }
                            else
                            {
                                oArray[oIdx] = 0x00;
                                oIdx++;
                            }
                        }
                        else
                        {
                            oArray[oIdx] = 0x00;
                            oIdx++;
                        }

                        UInt16 vFlags = 0;
                        vFlags |= (UInt16)(lPdo.mandatory ? 0x01 : 0x00);
                        // As in TxPDO, the SM flag 0x02 is left out in compatibility mode.
                        if (!checkBox_TwinCATCompatibility.Checked)
                        {
                            vFlags |= (UInt16)(lPdo.sm > -1 ? 0x02 : 0x00);
                        }
                        vFlags |= (UInt16)(lPdo.fix ? 0x10 : 0x00);
                        vFlags |= (UInt16)(lPdo.virtualPdo ? 0x20 : 0x00);
                        vFlags |= (UInt16)(lPdo.overWrittenByModule ? 0x0800 : 0x00);
                        Array.Copy(BitConverter.GetBytes(vFlags), 0, oArray, oIdx, 2);
                        oIdx += 2;

                        foreach (Entry lEn in lPdo.entries)
                        {
                            Array.Copy(BitConverter.GetBytes((UInt16)lEn.index), 0, oArray, oIdx, 2);
                            oIdx += 2;
                            oArray[oIdx] = (byte)lEn.subindex;
                            oIdx++;

                            if (idxStrRPdo != -1)
                            {
                                if (lEn.name != null && lEn.name != "")
                                {
                                    oArray[oIdx] = (byte)listStringIndex[strIdx];
                                    strIdx++;
                                    oIdx++;
                                }
                                else
                                {
                                    oArray[oIdx] = 0x00;
                                    oIdx++;
                                }
                            }
                            else
                            {
                                oArray[oIdx] = 0x00;
                                oIdx++;
                            }

                            try
                            {
                                if (lEn.dataType != "")
                                {
                                    EcatDataTypes.BaseType baseType;
                                    int typeLen;

                                    if (EcatDataTypes.IsXmlBaseType(lEn.dataType, out baseType, out typeLen))
                                    {
                                        if (baseType.Index <= 0xff)
                                        {
                                            oArray[oIdx] = (byte)baseType.Index;
                                            oIdx++;
                                        }
                                        else
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC141\nEntry datatype: " + lEn.dataType +
                                                "\n(0x" + lEn.index.ToString("X4") + ":" + lEn.subindex.ToString("X2") + " " + lEn.name + ")";
                                        }
                                    }
                                    else
                                    {
                                        return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC140\nUnknown entry datatype: " + lEn.dataType +
                                            "\n(0x" + lEn.index.ToString("X4") + ":" + lEn.subindex.ToString("X2") + " " + lEn.name + ")";
                                    }
                                }
                                else
                                {
                                    oArray[oIdx] = 0x00;
                                    oIdx++;
                                }
                            }
                            catch (Exception exc)
                            {
                                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC142\nEntry datatype exception: " + exc.Message;
                            }


                            if (lEn.bitlen <= 0xff)
                            {
                                oArray[oIdx] = (byte)lEn.bitlen;
                                oIdx++;
                            }
                            else
                            {
                                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC17F\nEntry bit length exceeded 255 bits: \n0x" + lEn.index.ToString("X4") + ":" + lEn.subindex.ToString("X2") + " " + lEn.name;
                            }

                            Array.Copy(BitConverter.GetBytes((UInt16)0), 0, oArray, oIdx, 2);   // flags
                            oIdx += 2;
                        }
                    }
                }

                // cat header
                oArray[0] = 0x33;
                oArray[1] = 0x00;
                Array.Copy(BitConverter.GetBytes((UInt16)((oArray.Length - 4) / 2)), 0, oArray, 2, 2);

                oCategoryArray = oArray;

                return "";
            }
            catch
            {
                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC131\nRxPDO cat. error!";
            }
        }

        /// <summary>
        /// Each DC option takes 24 bytes: cycle time and two shift times (4 bytes each), the T1
        /// factor, the assign-activate word and the T0 factor (2 bytes each), the name and
        /// description numbers, and 4 reserved bytes. For example, two options give 4 + 48 = 52
        /// bytes and 24 words. Having no options is error 0xC135, which is why SetDefaultSettings
        /// enables the DC row only when options exist.
        /// </summary>
        private string CreateCategory_DC(Slave iSl, ref byte[] oCategoryArray)
        {
            try
            {
                if (iSl.dcOpt == null || iSl.dcOpt.Count == 0)
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC135\nNo DCs are defined!";
                }

                // strIdx starts at the first DC name position from the String build and advances
                // once per name and once per saved description.
                int strIdx = idxStrDC;

                byte[] oArray = new byte[4 + 24 * iSl.dcOpt.Count];
                Array.Clear(oArray, 0, oArray.Length);

                int oIdx = 4;
                foreach (DC lDc in iSl.dcOpt)
                {
                    Array.Copy(BitConverter.GetBytes((UInt32)lDc.cycleT0), 0, oArray, oIdx, 4);
                    oIdx += 4;
                    Array.Copy(BitConverter.GetBytes((UInt32)lDc.shiftT0), 0, oArray, oIdx, 4);
                    oIdx += 4;
                    Array.Copy(BitConverter.GetBytes((UInt32)lDc.shiftT1), 0, oArray, oIdx, 4);
                    oIdx += 4;

                    // A factor of 1 is written as 0, and other values such as 3 are stored as they
                    // are. The T0 factor below follows the same rule.
                    Array.Copy(BitConverter.GetBytes((Int16)(lDc.factorTimeT1 == 1 ? 0 : lDc.factorTimeT1)), 0, oArray, oIdx, 2);
                    oIdx += 2;

                    Array.Copy(BitConverter.GetBytes((UInt16)lDc.assignActivate), 0, oArray, oIdx, 2);
                    oIdx += 2;

                    Array.Copy(BitConverter.GetBytes((Int16)(lDc.factorTimeT0 == 1 ? 0 : lDc.factorTimeT0)), 0, oArray, oIdx, 2);
                    oIdx += 2;

                    // name index
                    if (idxStrDC != -1)
                    {
                        // The name number, and the description number when one was saved, are
                        // taken from listStringIndex in the order CreateCategory_String added
                        // them. The description branch therefore mirrors that method's condition.
                        oArray[oIdx] = (byte)listStringIndex[strIdx];
                        oIdx++;
                        strIdx++;
                    }
                    else
                    {
                        oArray[oIdx] = 0x00;
                        oIdx++;
                    }

                    // description index
                    if (idxStrDC != -1)
                    {
                        if (checkBox_DcDescription.Checked)
                        {
                            if (lDc.description != null && lDc.description != "")
                            {
                                oArray[oIdx] = (byte)listStringIndex[strIdx];
                                oIdx++;
                                strIdx++;
                            }
                            else
                            {
                                oArray[oIdx] = 0x00;
                                oIdx++;
                            }
                        }
                        else
                        {
                            oArray[oIdx] = 0x00;
                            oIdx++;
                        }
                    }
                    else
                    {
                        oArray[oIdx] = 0x00;
                        oIdx++;
                    }

                    Array.Copy(BitConverter.GetBytes((UInt32)0), 0, oArray, oIdx, 4);   // reserved
                    oIdx += 4;
                }

                // set cat header
                oArray[0] = 0x3C;
                oArray[1] = 0x00;
                Array.Copy(BitConverter.GetBytes((UInt16)((oArray.Length - 4) / 2)), 0, oArray, 2, 2);

                oCategoryArray = oArray;

                return "";
            }
            catch
            {
                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC132\nDC cat. error!";
            }
        }

        /// <summary>
        /// Vendor rows carry their list index in the last two characters of the row name, so
        /// Vendor_03 gives 3. The stored array is used unchanged and goes into the image with
        /// whatever header it holds. An index that is out of range or cannot be parsed gives
        /// 0xC149.
        /// </summary>
        private string CreateCategory_XML(Slave iSl, ref byte[] oCategoryArray, string rowHeaderName)
        {
            try
            {
                int catNr = Convert.ToInt32(rowHeaderName.Substring(rowHeaderName.Length - 2));

                if (catNr < sl.xmlCategoryList.Count)
                {
                    oCategoryArray = iSl.xmlCategoryList[catNr];

                    return "";
                }
                else
                {
                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC149\nVendor category error!";
                }
            }
            catch
            {
                return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC149\nVendor category error!";
            }
        }

        private void dataListViewCategory_Validating(object sender, CancelEventArgs e)
        {
        }

        private void dataListViewCategory_Validated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when a cell edit is committed. Setting column 0 of the SII Area row to "0" is
        /// cancelled, so that area is always part of the image. Any other column-0 edit is copied
        /// into the row's enable cell and the image is rebuilt, while edits in other columns only
        /// trigger the rebuild.
        /// </summary>
        private void dataListViewCategory_ValidatingData(object sender, string value, int id, int row, int col, CancelEventArgs e)
        {
            try
            {
                // SiiArea is always active
                if (col == 0 &&
                    row > -1 && dataListViewCategory.Items[row].SubItems[1].Text == "SII Area" && value == "0")
                {
                    e.Cancel = true;
                    return;
                }

                if (col == 0 && row > -1)
                {
                    // SiiContentCompose reads the enable flag from the first sub-item, so the new
                    // value must be stored there before FillEeepromContent runs.
                    dataListViewCategory.Items[row].SubItems[0].Text = value;
                }
                
                FillEeepromContent();
            }
            catch
            {
            }
        }

        private void nctButton_Save_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds only the category of the selected row and lists it in hex, 16 bytes per line. A
        /// disabled row shows "-", and a builder error is shown line by line. General, PDO and DC
        /// rows use the string positions left by the last full compose, which FillEeepromContent
        /// runs just before calling here.
        /// </summary>
        private void FillSelectedCategory()
        {
            string errStr = "";
            byte[] catVal = null;
            string catType = "";

            try
            {
                listBox_SelectedCatContent.Items.Clear();

                // It reacts only when the name column (column 1) is current and a row is selected;
                // clicks in the enable column leave the view cleared.
                if (dataListViewCategory.CurrentColIndex == 1 && dataListViewCategory.CurrentRowIndex > -1)
                {
                    if (dataListViewCategory.Items[dataListViewCategory.CurrentRowIndex].SubItems[0].Text == "1")
                    {
                        catType = dataListViewCategory.Items[dataListViewCategory.CurrentRowIndex].SubItems[1].Text;

                        switch (catType)
                        {
                            case "SII Area":
                                errStr = CreateCategory_SiiArea(sl, ref catVal);
                                break;
                            case "String":
                                errStr = CreateCategory_String(sl, ref catVal);
                                break;
                            case "General":
                                errStr = CreateCategory_General(sl, ref catVal);
                                break;
                            case "FMMU":
                                errStr = CreateCategory_FMMU(sl, ref catVal);
                                break;
                            case "FMMUX":
                                errStr = CreateCategory_FMMUX(sl, ref catVal);
                                break;
                            case "SyncMan":
                                errStr = CreateCategory_SM(sl, ref catVal);
                                break;
                            case "SyncUnit":
                                errStr = CreateCategory_SU(sl, ref catVal);
                                break;
                            case "TxPDO":
                                errStr = CreateCategory_TxPDO(sl, ref catVal);
                                break;

                            case "RxPDO":
                                errStr = CreateCategory_RxPDO(sl, ref catVal);
                                break;
                            case "DC":
                                errStr = CreateCategory_DC(sl, ref catVal);
                                break;
                            default:
                                if (catType.StartsWith(xmlCategory))
                                {
                                    errStr = CreateCategory_XML(sl, ref catVal, catType);
                                }
                                else
                                {
                                    errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC13A";
                                }
                                break;
                        }

                        if (catVal != null && errStr == "")
                        {
                            int i = 0;
                            int arrayIdx = 0;

                            string outStr = "";

                            arrayIdx = 0;
                            while (arrayIdx < catVal.Length)
                            {
                                outStr = "";

                                // For example, a 36-byte General category is listed as lines of
                                // 16, 16 and 4 bytes.
                                for (i = 0; arrayIdx < catVal.Length && i < 16; arrayIdx++, i++)
                                {
                                    outStr += catVal[arrayIdx].ToString("X2") + " ";
                                }

                                listBox_SelectedCatContent.Items.Add(outStr);
                            }
                        }
                        else
                        {
                            foreach (string txt in errStr.Split('\n'))
                            {
                                listBox_SelectedCatContent.Items.Add(txt);
                            }
                        }
                    }
                    else
                    {
                        listBox_SelectedCatContent.Items.Add("-");
                    }
                }
            }
            catch
            {
                listBox_SelectedCatContent.Items.Add("-");
            }
        }

        /// <summary>
        /// Clears both views and resets the size boxes to "-". After Init it mirrors the slave's
        /// protocol flags into the read-only check boxes, composes the full image and writes it as
        /// hex plus ASCII lines. On an error the message lines replace the dump and the
        /// selected-category view stays empty. On success the selected row is refreshed from the
        /// string positions of this compose.
        /// </summary>
        private void FillEeepromContent()
        {
            try
            {
                listBox_HexView.Items.Clear();
                listBox_SelectedCatContent.Items.Clear();

                numTextBox_FileSize.Text = "-";
                numTextBox_GeneratedSize.Text = "-";
                numTextBox_PhysicalSize.Text = "-";

                // Before SetDefaultSettings finishes, the slave and the combo boxes are not ready,
                // so only the cleared view is left.
                if (!initHappened)
                {
                    return;
                }


                checkBox_SoE.Checked = (sl.xmlMbxProtocols & MailProt.SOE) == MailProt.SOE;
                checkBox_FoE.Checked = (sl.xmlMbxProtocols & MailProt.FOE) == MailProt.FOE;
                checkBox_EoE.Checked = (sl.xmlMbxProtocols & MailProt.EOE) == MailProt.EOE;
                checkBox_CoE.Checked = (sl.xmlMbxProtocols & MailProt.COE) == MailProt.COE;
                checkBox_VoE.Checked = (sl.xmlMbxProtocols & MailProt.VOE) == MailProt.VOE;
                checkBox_AoE.Checked = (sl.xmlMbxProtocols & MailProt.AOE) == MailProt.AOE;

                string errStr = "";
                byte[] sii;

                sii = SiiContentCompose(sl, ref errStr, ref siiSize);

                if (sii != null && errStr == "")
                {
                    int siiIdx = 0;
                    int i = 0;
                    string hexStr = "";
                    string asciiStr = "";

                    while (siiIdx < sii.Length)
                    {
                        hexStr = "";
                        asciiStr = "";
                        i = 0;

                        // Each line shows 16 bytes as "XX " followed by their text from
                        // EcatEepromHexView.byteToAscii.
                        for (; siiIdx < sii.Length && i < 16; siiIdx++, i++)
                        {
                            hexStr += sii[siiIdx].ToString("X2") + " ";
                            asciiStr += EcatEepromHexView.byteToAscii(sii[siiIdx]);
                        }

                        // Short last lines are padded in 3-space steps up to the 48-character
                        // width of 16 bytes, so the text column lines up. For example, 5 bytes (15
                        // characters) get 11 steps: 15 + 33 = 48.
                        while (hexStr.Length < 48)
                        {
                            hexStr += "   ";
                        }

                        listBox_HexView.Items.Add(hexStr + "  " + asciiStr);
                    }

                    // The file size is the padded array length, the generated size is siiSize
                    // before padding, and the physical size is the XML value.
                    numTextBox_FileSize.Text = sii.Length.ToString();
                    numTextBox_GeneratedSize.Text = siiSize.ToString();
                    numTextBox_PhysicalSize.Text = sl.xmlEepromByteSize.ToString();
                }
                else
                {
                    // Error texts can contain \n, and each part becomes its own list line.
                    foreach (string txt in errStr.Split('\n'))
                    {
                        listBox_HexView.Items.Add(txt);
                    }

                    return;
                }

                FillSelectedCategory();
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Applies defaults while fromInit is true, so the change events raised by each Checked or
        /// SelectedIndex assignment reach SettingsChanged without rendering; Init renders once
        /// afterwards. It also raises initHappened, which FillEeepromContent and GetEepromContet
        /// require. Row indices follow dataListViewCategory_Create, and row 6 (SyncUnit) is left
        /// empty, so it starts disabled.
        /// </summary>
        private void SetDefaultSettings(Slave _sl)
        {
            fromInit = true;

            if ((_sl.xmlMbxProtocols & MailProt.SOE) == MailProt.SOE)
            {
                checkBox_SoEChannel.Checked = true;
            }
            else
            {
                checkBox_SoEChannel.Checked = false;
            }

            // Enabled by default: SII Area, String, General, FMMU, SyncMan, TxPDO and RxPDO. FMMUX
            // starts off, and DC depends on whether the slave has DC options.
            dataListViewCategory.Items[0].SubItems[0].Text = "1";
            dataListViewCategory.Items[1].SubItems[0].Text = "1";
            dataListViewCategory.Items[2].SubItems[0].Text = "1";
            dataListViewCategory.Items[3].SubItems[0].Text = "1";
            dataListViewCategory.Items[4].SubItems[0].Text = "1";
            dataListViewCategory.Items[5].SubItems[0].Text = "0";
            dataListViewCategory.Items[7].SubItems[0].Text = "1";
            dataListViewCategory.Items[8].SubItems[0].Text = "1";
            dataListViewCategory.Items[9].SubItems[0].Text = _sl.dcOpt != null && _sl.dcOpt.Count > 0 ? "1" : "0";

            // encoding
            comboBox_Encoding.Items.Add("ASCII");
            // The combo items are appended here, so their indexes must match the encoding switch
            // in CreateCategory_String (0 ASCII, 1 Latin2) and the 256 << index rule in
            // SiiContentCompose.
            comboBox_Encoding.Items.Add("Latin2 (ISO-8859-2)");
            comboBox_Encoding.SelectedIndex = 0;

            // PaddingSizes
            comboBox_PaddigSize.Items.Add("256");
            comboBox_PaddigSize.Items.Add("512");
            comboBox_PaddigSize.Items.Add("1024");
            comboBox_PaddigSize.Items.Add("2048");
            comboBox_PaddigSize.Items.Add("4096");
            comboBox_PaddigSize.Items.Add("8192");
            // Index 3 selects 2048 bytes. Assigning it fires
            // comboBox_PaddigSize_SelectedIndexChanged, whose size warning is not held back by
            // fromInit.
            comboBox_PaddigSize.SelectedIndex = 3;

            checkBox_TwinCATCompatibility.Checked = true;
            checkBox_PaddingSize.Checked = true;
            checkBox_CloseFFFF.Checked = true;
            checkBox_OverWriteXmlCat.Checked = true;
            // Both boxes are set and then disabled: overwrite checked and DC descriptions
            // unchecked. As a result DC descriptions are left out of the String and DC categories.
            checkBox_OverWriteXmlCat.Enabled = false;
            checkBox_DcDescription.Checked = false;
            checkBox_DcDescription.Enabled = false;

            checkBox_SoE.Checked = (_sl.xmlMbxProtocols & MailProt.SOE) == MailProt.SOE;
            checkBox_FoE.Checked = (_sl.xmlMbxProtocols & MailProt.FOE) == MailProt.FOE;
            checkBox_EoE.Checked = (_sl.xmlMbxProtocols & MailProt.EOE) == MailProt.EOE;
            checkBox_CoE.Checked = (_sl.xmlMbxProtocols & MailProt.COE) == MailProt.COE;
            checkBox_VoE.Checked = (_sl.xmlMbxProtocols & MailProt.VOE) == MailProt.VOE;
            checkBox_AoE.Checked = (_sl.xmlMbxProtocols & MailProt.AOE) == MailProt.AOE;

            // FMMUX is switched on when any FMMU has an SM or a sync unit assigned, for example an
            // outputs FMMU bound to SM 2.
            if (_sl.fmmu != null)
            {
                foreach (FMMU lf in _sl.fmmu)
                {
                    if (lf.assignedSm > -1 || lf.assignedSu > -1)
                    {
                        dataListViewCategory.Items[5].SubItems[0].Text = "1";
                        break;
                    }
                }
            }

            // initHappened is raised only after every default is in place, and fromInit is cleared
            // so later option changes render again.
            initHappened = true;
            fromInit = false;
        }

        /// <summary>
        /// Fills the language box with "Default language" followed by one item per LCID in
        /// xmlLcIdList. Each item is named through CultureInfo, or "Unknown (n)" when the LCID is
        /// not recognised. Because of the leading default item, list position k is combo index k +
        /// 1. The selection prefers iLcId, then LCID 1033, then 2057, else the default item; for
        /// the list [1031, 2057] and iLcId 1036, index 2 is chosen. With a null list the lookups
        /// throw and the catch leaves no item selected.
        /// </summary>
        private void SetSelectedLcId(Slave iSl, int iLcId)
        {
            try
            {
                comboBox_Language.Items.Clear();
                comboBox_Language.Items.Add("Default language");

                if (iSl.xmlLcIdList != null && iSl.xmlLcIdList.Count > 0)
                {
                    foreach (int lci in iSl.xmlLcIdList)
                    {
                        try
                        {
                            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(lci, false);

                            comboBox_Language.Items.Add(ci.EnglishName + " (" + lci.ToString() + ")");
                        }
                        catch
                        {
                            comboBox_Language.Items.Add("Unknown (" + lci.ToString() + ")");
                        }
                    }
                }
                else
                {
                    comboBox_Language.Enabled = false;
                }

                if (iSl.xmlLcIdList.FindIndex(lLcId => { return lLcId == iLcId; }) > -1)
                {
                    comboBox_Language.SelectedIndex = iSl.xmlLcIdList.FindIndex(lLcId => { return lLcId == iLcId; }) + 1;
                }
                else if(iSl.xmlLcIdList.FindIndex(lLcId => { return lLcId == 1033; }) > -1)
                {
                    comboBox_Language.SelectedIndex = iSl.xmlLcIdList.FindIndex(lLcId => { return lLcId == 1033; }) + 1;
                }
                else if (iSl.xmlLcIdList.FindIndex(lLcId => { return lLcId == 2057; }) > -1)
                {
                    comboBox_Language.SelectedIndex = iSl.xmlLcIdList.FindIndex(lLcId => { return lLcId == 2057; }) + 1;
                }
                else
                {
                    comboBox_Language.SelectedIndex = 0;
                }
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Warns without changing anything. A message appears once for each vendor category whose
        /// first 16-bit word equals a CategoryTypes code. An array too short to read that word
        /// stops the loop with the 0xC148 message. A separate warning appears when the XML asks to
        /// preserve existing EEPROM data.
        /// </summary>
        private void CheckXmlCategory(Slave _sl)
        {
            if (_sl.xmlCategoryList != null && _sl.xmlCategoryList.Count > 0)
            {
                try
                {
                    foreach (byte[] s in _sl.xmlCategoryList)
                    {
                        if (Enum.IsDefined(typeof(CategoryTypes), BitConverter.ToUInt16(s, 0)))
                        {
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC145\nThe xml device description contains explicily defined standard categories!\nThis standard categories will be omitted!",
                                CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                }
                catch
                {
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC148\nXML defined category error!",
                             CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                }
            }

            if (_sl.xmlPreserveSiiData)
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC146\nThe device EEPROM maybe contains data which should be preserved!\nThis data will be lost in case of EEPROM writing!",
                         CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Common entry point for the option handlers. While SetDefaultSettings runs, fromInit
        /// suppresses the rebuild; at any other time the whole image and the detail view are
        /// redrawn.
        /// </summary>
        public void SettingsChanged()
        {
            if (fromInit == false)
            {
                FillEeepromContent();
            }
        }

        private void checkBox_SoEChannel_CheckStateChanged(object sender, EventArgs e)
        {
            SettingsChanged();
        }

        private void comboBox_Language_SelectedIndexChanged(object sender, EventArgs e)
        {
            SettingsChanged();
        }

        private void comboBox_Encoding_SelectedIndexChanged(object sender, EventArgs e)
        {
            SettingsChanged();
        }

        private void checkBox_PaddingSize_CheckStateChanged(object sender, EventArgs e)
        {
            SettingsChanged();
        }

        private void checkBox_CloseFFFF_CheckStateChanged(object sender, EventArgs e)
        {
            SettingsChanged();
        }

        /// <summary>
        /// Warns when the chosen padding exceeds the XML physical EEPROM size, for example a
        /// 1024-byte EEPROM with 2048 selected. The choice is still accepted and the image rebuilt,
        /// and the message also appears while defaults are being set.
        /// </summary>
        private void comboBox_PaddigSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (sl.xmlEepromByteSize > -1 && comboBox_PaddigSize.SelectedIndex > -1 &&
                    sl.xmlEepromByteSize < 256 << comboBox_PaddigSize.SelectedIndex)
                {
                    VELRETORMessageBox.Show("Padding size should be less or equal\nthan EEPROM physical size!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + EcatError.ToStr(ErrorCode.EEPROMPADDINGLETEPS));
                }
            }
            catch
            {
            }

            SettingsChanged();
        }

        /// <summary>
        /// Returns "" on success and appends to idxList the 1-based number of iStr in strList,
        /// adding iStr to strList only when no equal string is stored yet. For example, adding "X",
        /// "Y", "X" leaves strList [X, Y] and idxList [1, 2, 1]. The numbers start at 1 because the
        /// builders write 0 where no string is referenced.
        /// </summary>
        private string AddCheckStringList(string iStr, List<string> strList, List<int> idxList)
        {
            int idx;

            try
            {
                if ((idx = strList.FindIndex(lStr => { return lStr == iStr; })) > -1)
                {
                    idxList.Add(idx + 1);
                }
                else
                {
                    strList.Add(iStr);
                    idxList.Add(strList.Count);
                }

                return "";
            }
            catch (Exception exc)
            {
                return exc.Message;
            }
        }

        /// <summary>
        /// Convert xml physics to twincat physics info
        /// </summary>
        /// <param name="physics">4 character string: Y-EBus,K-MII,H-optical</param>
        /// <returns>twincat physic index</returns>
        private byte TwinCATPhysicalLayer(string physics)
        {
            // The physics string is trimmed, null is treated as empty, and the result is matched
            // whole. For example, "YY" gives 1, "YYK" gives 5, and "Y YK", "YY K" or any unlisted
            // string gives 0.
            switch ((physics ?? "").Trim())
            {
                case "KK":
                    return 12;
                case "YY":
                    return 1;
                case "YK":
                    return 3;
                case "KY":
                    return 10;
                case "YYY":
                    return 4;
                case "YYYY":
                    return 30;
                case "Y YK":
                case "YY K":
                    return 0;
                case "YYK":
                    return 5;
                case "YKY":
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Each FMMU takes four bytes: a flags byte of 0xF8 plus 0x02 or 0x04 for an assigned SM or
        /// sync unit, a 0xFF byte, the SM number and the sync unit number (0 when unassigned). The
        /// size 4 + 4n is always even, so no pad byte is needed; three FMMUs give 16 bytes and a
        /// length of 6 words. An FMMU with both assigned gets flags 0xFE.
        /// </summary>
        private byte[] TwinCATFmmuExtended(Slave sl)
        {
            if (sl.fmmu.Count == 0)
            {
                return new byte[] { };
            }

            byte[] oArray = new byte[4 + (4 * sl.fmmu.Count)];
            Array.Clear(oArray, 0, oArray.Length);

            int oIdx = 4;
            foreach (FMMU lfmmu in sl.fmmu)
            {
                oArray[oIdx] = 0xf8;
                if (lfmmu.assignedSm != -1) oArray[oIdx] |= 0x02;
                if (lfmmu.assignedSu != -1) oArray[oIdx] |= 0x04;

                oIdx++;
                oArray[oIdx] = 0xff;
                oIdx++;

                oArray[oIdx] = (byte)(lfmmu.assignedSm == -1 ? 0x00 : lfmmu.assignedSm);
                oIdx++;
                oArray[oIdx] = (byte)(lfmmu.assignedSu == -1 ? 0x00 : lfmmu.assignedSu);
                oIdx++;
            }

            // set cat header
            oArray[0] = 0x2a;
            oArray[1] = 0x00;
            Array.Copy(BitConverter.GetBytes((UInt16)((oArray.Length - 4) / 2)), 0, oArray, 2, 2);

            return oArray;
        }

        private void checkBox_TwinCATCompatibility_CheckStateChanged(object sender, EventArgs e)
        {
            SettingsChanged();
        }

        /// <summary>
        /// Composes once more before the form closes and keeps the array and its error text, which
        /// GetEepromContet returns when the category list has no items. siiSize is refreshed as
        /// well.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            onCloseGeneratedEerrom = SiiContentCompose(sl, ref onCloseGeneratedErrStr, ref siiSize);

            base.OnClosing(e);
        }
    }
}
