/*
 * Supplies the start values of the helper fields that EcatXMLReader fills while it parses an ESI
 * file element by element. Each reset method puts the fields of one element kind back to their
 * defaults, so values from one PDO, entry, slot or module do not leak into the next element of
 * that kind when its XML leaves them out. The file also holds two 16 x 14 bitmaps as hex text,
 * predicates that compare vendors, slaves and groups against xmlVendorId and xmlDeviceGroupType,
 * the reader's state enum and read-only access to the module and vendor lists.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;

namespace JALDERIO
{
    // Class for reading the XML file with check of used elements 
    public partial class EcatXMLReader
    {
        #region Private Fields

        static public int sizeTVBMP = 32;
        // hard coded 16 x 14 pixel, 4 bit bitmap question mark, as a place holder if link to the xml file is broken
        static public string questionMarkHexString
            = "424DE6000000000000007600000028000000100000000E000000010004000000000070000000000000000000000000000000000000000000000000008000008000000080800080000000800080008080000080808000C0C0C0000000FF0000FF000000FFFF00FF000000FF00FF00FFFF0000FFFFFF00FFFFFFFFFFFFFFFFFFFFFF14FFFFFFFFFFFFFF14FFFFFFFFFFFFFFFFFFFFFFFFFFFFFF88FFFFFFFFFFFFFFF8FFFFFFFFFFFFFFF38FFFFFFFFFFFFFFF18FFFFFFFFFFFFFF34FFFFFFFFFF16FF806FFFFFFFF808FF806FFFFFFFFF18FF108FFFFFFFFFF10008FFFFFFFFFFFFFFFFFFFFFF";

        // hard coded 16 x 14 pixel, 4 bit bitmap for the SII EEPROM
        static public string siiEepromHexString
            = "424DE6000000000000007600000028000000100000000E000000010004000000000070000000000000000000000000000000000000000000000000008000008000000080800080000000800080008080000080808000C0C0C0000000FF0000FF000000FFFF00FF000000FF00FF00FFFF0000FFFFFF0086F36F104FF5FFF78684F38F36F7FF868006F7FF86F7858686F187FF86F7877786F3836F36F778778004FF104FF36F36FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF800088000886FFFF86FFF86FFF86FFFF86FFF86FFF8006FF8004F8004F86F36F86FFF86FFF86F36F80008800088004FF";


        // the vars are reset to its default values after the corresponding element is ready read

        // the variables are reset from inside the specific xml reader methods

        private void xmlVarToDefault_TxPDO()      // reset the TxPDO helper variable to their default value
        {
            // Set to null rather than cleared, so a list already passed on keeps its entries, and
            // the next TxPDO has to start a new one.
            xmlEntryList = null;

            xmlTxPdoFixed = false;
            xmlTxPdoMandatory = false;
            // -1, not 0, so a sync manager 0 read from the file stays distinguishable from the
            // reset state.
            xmlTxPdoDefaultSm = -1;

            xmlTxPdoVirtual = false;
            xmlTxPdoOverWrittenByModule = false;

            xmlTRxPdoSRA_Parameter = false;
            xmlTRxPdoSafetyPdoType = null;
            xmlTRxPdoSafetyConnNumber = 0;

            xmlTxPdoIndex = 0;
            // A new tNameType, so the names of the finished TxPDO do not carry into the next one.
            xmlTxPdoNameType = new tNameType();

            // The excluded PDO and SM lists are reset here with the TxPDO;
            // xmlVarToDefault_ExcludedPDO does not touch them.
            xmlTxPdoExludedPDOList = null;
            xmlTxPdoExludedSMList = null;

            xmlTRxPdoExcludedSlotList = null;

            xmlTRxPdoExcludedSlotList = null;
        }


        private void xmlVarToDefault_ExcludedPDO()  // reset the excluded PDO helper variable to their default value
        {
            // Only the two slot-dependency flags are reset here.
            xmlPdoDependOnSlot = false;
            xmlPdoDependOnSlotGroup = false;
        }

        private void xmlVarToDefault_Entry()        // reset the entry helper variable to their default value
        {
            // Same pattern for one PDO entry: numbers to 0, data type to an empty string, a new
            // name object.
            xmlEntryFixed = false;
            xmlEntrySafetyConnNumber = 0;

            xmlEntryIndex = 0;
            xmlEntrySubIndex = 0;
            xmlEntryBitlen = 0;

            // An empty string rather than null, so the data type is never null right after this
            // reset.
            xmlEntryDataType = "";

            xmlEntryNameType = new tNameType();

            // The entry's own slot-dependency flags, kept apart from the PDO-level ones reset in
            // xmlVarToDefault_ExcludedPDO.
            xmlEntryDependOnSlot = false;
            xmlEntryDependOnSlotGroup = false;
        }

        private void xmlVarToDefault_Groups()       // reset the groups helper variable to their default value
        {
            // Resets only the four group lists; the fields of a single group are reset by
            // xmlVarToDefault_Group.
            xmlGroupTypeList = null;
            xmlGroupImageDataList = null;
            xmlGroupLocalNameList = null;
            xmlGroupImage1614List = null;
        }

        private void xmlVarToDefault_Group()        // reset the groups helper variable to their default value
        {
            // Text fields of one group start as empty strings, not null.
            xmlGroupType = "";
            xmlGroupImageData = "";
            xmlGroupImage16x14 = "";

            xmlGroupNameType = new tNameType();
        }

        private void xmlVarToDefault_Mbx()        // reset the MBX helper variable to their default value
        {
            // Only the DLL flag belongs to the mailbox reset.
            xmlMailBoxDLL = false;
        }

        private void xmlVarToDefault_SOE()        // reset the SOE helper variable to their default value
        {
            // Unlike the other counters in this file, the SoE channel count resets to 1.
            xmlSoEChannelCount = 1;

            xmlSoEBit3Support = false;
        }

        private void xmlVarToDefault_EOE()        // reset the EOE helper variable to their default value
        {
            xmlEoEIP = false;
            xmlEoEMAC = false;
            xmlEoETimeStamp = false;
        }

        private void xmlVarToDefault_AOE()        // reset the AOE helper variable to their default value
        {
            xmlAoEAdsRouter = false;
            xmlAoEGenerateOwnNetId = false;
            xmlAoEInitializeOwnNetId = false;
        }

        private void xmlVarToDefault_COE()        // reset the COE helper variable to their default value
        {
            // All CoE feature flags start false and the EDS file name empty.
            xmlCoESdoInfo = false;

            xmlCoEPdoAssign = false;
            xmlCoEPdoConfig = false;
            xmlCoEPdoUpload = false;
            xmlCoECompleteAccess = false;

            xmlCoEEdsFile = "";

            xmlCoESegmentedSdo = false;
            xmlCoEDiagHistory = false;
        }

        private void xmlVarToDefault_InitCmd()    // reset the InitCmd helper variable to their default value
        {
            // Transition and data go to null but the comment to an empty string; a check for a
            // missing value must match each field's reset value.
            xmlInitCmdSoEChannel = 0;

            xmlInitCmdCoECompleteAccess = false;

            xmlInitCmdCoEOverwByModule = false;

            xmlInitCmdEoEFrameType = 0;

            xmlInitCmdTransation = null;
            xmlInitCmdHexBinary = null;
            xmlInitCmdComment = "";
        }

        private void xmlVarToDefault_Profile()   // reset the Profile helper variable to their default value
        {
            // Profile numbers start at -1 while the dictionary file name starts empty; the channel
            // list, diagnostic fields and profile go to null.
            xmlDeviceProfile = null;

            xmlDeviceProfileSm = -1;
            xmlDeviceProfileSu = -1;

            xmlProfileDictFile = "";
            // -1 here, unlike xmlSoEChannelCount, which starts at 1.
            xmlProfileChannelCount = -1;

            xmlProfileProfileNo = -1;
            xmlProfileAddInfo = -1;

            xmlChannelInfoList = null;

            xmlDiagnosticMessages = null;
            xmlDiagnosticFile = null;
        }

        private void xmlVarToDefault_Channel()    // reset the Channel helper variable to their default value
        {
            // Fields of one channel; the channel list itself is reset by xmlVarToDefault_Profile.
            xmlChannelInfoOverwByModul = false;

            xmlChannelInfoProfileNo = -1;
            xmlChannelInfoAddInfo = -1;

            xmlChannelInfoNameType = new tNameType();
        }

        private void xmlVarToDefault_HideType()   // reset the HideType helper variable to their default value
        {
            // All three strings start null, not empty.
            xmlHiddenProductCode = null;
            xmlHiddenRevisionNum = null;
            xmlHiddenDeviceType = null;
        }

        private void xmlVarToDefault_Slots()   // reset the Slot helper variable to their default value
        {
            // A new tSlots replaces the old object, so one already stored elsewhere keeps its
            // values; by default the module lists are not downloaded and the list transition text
            // is "PS".
            xmlDeviceSlots = new tSlots();

            xmlDeviceSlots.DownloadModuleIdentList = false;
            xmlDeviceSlots.DownloadModuleAddressList = false;
            xmlDeviceSlots.DownloadModuleListTransition = "PS";

            // The count and increments start at -1, so a 0 read from the file stays
            // distinguishable from the reset state.
            xmlDeviceSlots.MaxSlotCount = -1;

            xmlDeviceSlots.SlotPdoIncrement = -1;
            xmlDeviceSlots.SlotGroupPdoIncrement = -1;
            xmlDeviceSlots.SlotIndexIncrement = -1;
            xmlDeviceSlots.SlotGroupIndexIncrement = -1;

            // The slot, slot-group and section lists go to null together with the slot settings.
            xmlSlotList = null;
            xmlSlotGroupDatas = null;
            xmlModulePdoGroups = null;

            xmlSlotSectionNameList = null;
            xmlSlotSectionModulIdentList = null;
        }

        private void xmlVarToDefault_Slot()   // reset the Slot helper variable to their default value
        {
            // Same pattern for one slot: a new tSlot with its numbers at -1 and image fields null,
            // then the module-ident and module-class lists set to null.
            xmlSlot = new tSlot();

            xmlSlot.SlotGroup = -1;

            xmlSlot.MinInstances = -1;
            xmlSlot.MaxInstances = -1;
            xmlSlot.SlotPdoIncrement = -1;
            xmlSlot.SlotGroupPdoIncrement = -1;
            xmlSlot.SlotIndexIncrement = -1;
            xmlSlot.SlotGroupIndexIncrement = -1;
            xmlSlot.ImageFile16x14 = null;
            xmlSlot.ImageData16x14 = null;
            // The instance identifier and increments start at -1 too, the same reset value as the
            // slot numbers above.
            xmlSlot.instanceIdentifier = -1;
            xmlSlot.instancePdoIncrement = -1;
            xmlSlot.instanceIndexIncrement = -1;

            xmlModuleIdentList = null;
            xmlModuleIdentDefaultList = null;
            xmlModuleClassList = null;
        }


        private void xmlVarToDefault_ModIdent()   // reset the ModuleIdent helper variable to their default value
        {
            // Both idents reset to 0, unlike the slot numbers, which start at -1.
            xmlModuleIdent = 0;

            xmlModuleIdentDefault = 0;
        }

        private void xmlVarToDefault_ModClass()     // reset the ModuleClass helper variable to their default value
        {
            xmlModuleClassClass = "";

            xmlModuleClassVendor = 0;

            xmlModuleClassName = null;

            xmlModuleClassImageData16x14 = null;
            xmlModuleClassImageFile16x14 = null;
        }

        private void xmlVarToDefault_ModulePdoGroup()       // reset the ModulePdogroup helper variable to their default value
        {
            xmlModulePdoGroupAlign = -1;

            xmlModulePdoGroupRxPdo = -1;
            xmlModulePdoGroupTxPdo = -1;

            xmlModulePdoGroupName = null;
        }

        private void xmlListVarToDefault_Module()     // reset the module list helper variable to their default value
        {
            // One module's fields use three reset values: null for texts and lists, 0 for CRC and
            // ident, -1 for the PDO group, so each test for a value not read must use that field's
            // own value.
            xmlModuleImageFile16x14 = null;
            xmlModuleImageData16x14 = null;

            xmlModuleType = null;
            xmlModuleDcOpMode = null;
            xmlModuleName = null;

            xmlModuleCrc32 = 0;

            xmlModuleTypeModuleIdent = 0;

            xmlModuleTypeModuleClass = null;
            xmlModuleModulePdogroup = -1;

            xmlModuleSRAParamSupport = false;

            xmlModuleRxPDO = null;
            xmlModuleTxPDO = null;
            xmlModuleSafetyPDO = null;
            xmlModuleOD = false;
            xmlModuleEdsFile = null;
            xmlModuleInitCmds = null;
            xmlModuleProfile = null;
        }


        // some little helper functions
        // predicate functions for text reader
        private bool IsVendorMatch(Vendor lVend)
        {
            // Same test as IsCurrentVendor: a vendor matches when its id equals xmlVendorId.
            return lVend.id == xmlVendorId;
        }

        private bool IsSlaveOfVendor(Slave lSlave)
        {
            // Matches a slave by vendId against the same xmlVendorId.
            return lSlave.vendId == xmlVendorId;
        }

        private bool IsDeviceGroupType(string lGroup)
        {
            // String == compares ordinally, so the group type must match in case as well.
            return lGroup == xmlDeviceGroupType;
        }

        private bool IsCurrentVendor(Vendor lVendor)
        {
            return lVendor.id == xmlVendorId;
        }

        private delegate void MBoxDelegate(string Mtext);

        private delegate VELRETORDialogResult MBoxDelegateResult(string Mtext);


        /// <summary>
        /// Members take 0, 1, 2 and on in declaration order, so inserting one changes the number of
        /// every later state.
        /// </summary>
        private enum xmlReaderStates        // The states of the xml reader
        {
            /// <summary>
            /// As the first member this has the value 0, the default of an unassigned field of this
            /// enum type.
            /// </summary>
            EtherCATInfo_Root,
            EtherCATInfo_Init,
            EtherCATInfo_Children,
            EtherCATInfo_Completed,

            InfoReference_Init,

            Vendor_Init,
            Vendor_Children,
            Vendor_Name,
            Vendor_Check,

            Vendor_List,

            Descriptions_Init,
            Descriptions_Children,

            Groups_Init,
            Groups_Children,


            Groups_Group_Init,
            Groups_Group_Children,
            Groups_Group_Name,

            OLD_Groups_Group_List,



            Devices_Init,
            Devices_Children,

            Devices_Device_Init,
            Devices_Device_Children,

            Devices_Device_Seek,

            Devices_Device_Type,

            Devices_Device_Check,
            Devices_Device_HType,

            Devices_Device_AType,


            Devices_Device_SubDiv,
            Devices_Device_Name,
            OLD_Devices_Device_Comment,
            Devices_Device_URL,

            Device_Info_Init,
            Device_Info_Children,

            Device_Info_State_Init,
            Device_Info_State,
            Device_Info_State_Timeout_Init,
            Device_Info_State_Timeout,
            Device_Info_State_Behavior,

            Device_Info_Electrical_Init,
            Device_Info_Electrical,

            Info_EtherCATp_Init,
            Info_EtherCATp_Children,

            Info_EtherCATp_Device_Init,

            Info_EtherCATp_PowerSupply_Init,

            Device_Info_MailBox_Init,
            Device_Info_MailBox,
            Device_Info_MailBox_Timeouts_Init,
            Device_Info_MailBox_Timeouts,

            Device_Profile_Init,
            Device_Profile_Children,

            OLD_Device_Profile_Dictionary,
            OLD_Device_Profile_DictionaryFile,
            OLD_Device_Profile_Diagnostic,
            OLD_Device_Profile_DiagnosticFile,

            Device_Profile_List,

            Device_Profile_Channel_Init,
            Device_Profile_Channel_Name,
            Device_Profile_Channel_Children,

            Device_Profile_Channel_List,


            Device_FMMU_Init,
            Device_FMMU_List,



            Device_SM_Init,
            Device_SM_List,

            Device_SU_Init,
            Device_SU_List,



            Device_RxPDO_Init,
            Device_RxPDO_Children,
            Device_RxPDO_Name,
            Device_RxPDO_List,


            Device_RxPDO_ExcludedPDO,
            Device_RxPDO_ExcludedSM,


            Device_RxPDO_Entry_Init,
            Device_RxPDO_Entry_Children,
            Device_RxPDO_Entry_Name,

            Device_RxPDO_Entry_List,

            Device_TxPDO_Init,
            Device_TxPDO_Children,
            Device_TxPDO_Name,
            Device_TxPDO_List,


            Device_TxPDO_ExcludedPDO,
            Device_TxPDO_ExcludedSM,

            Device_TxPDO_Entry_Init,
            Device_TxPDO_Entry_Children,
            Device_TxPDO_Entry_Name,

            Device_TxPDO_Entry_List,

            Mailbox_Init,
            Mailbox_Children,

            Mailbox_SOE_Init,
            Mailbox_SOE_Children,
            Mailbox_SOE_InitCmds_Init,
            Mailbox_SOE_InitCmds_Children,

            Mailbox_SOE_InitCmds_List,

            Mailbox_COE_Init,
            Mailbox_COE_Children,
            Mailbox_COE_InitCmds_Init,
            Mailbox_COE_InitCmds_Children,

            Mailbox_COE_InitCmds_List,

            Mailbox_EOE_Init,
            Mailbox_EOE_Children,
            Mailbox_EOE_InitCmds_Init,
            Mailbox_EOE_InitCmds_Children,

            Mailbox_EOE_InitCmds_List,

            Mailbox_AOE_Init,
            Mailbox_AOE_Children,
            Mailbox_AOE_InitCmds_Init,
            Mailbox_AOE_InitCmds_Children,

            Mailbox_AOE_InitCmds_List,

            Mailbox_FOE_Init,

            Mailbox_VOE_Init,


            Device_DC_Init,
            Device_DC_Children,

            Device_DC_OpMode_Init,
            Device_DC_OpMode_Children,
            Device_DC_OpMode_CycTime0,
            Device_DC_OpMode_ShiftTime0,

            Device_DC_OpMode_CycTime1,
            Device_DC_OpMode_ShiftTime1,

            Device_DC_OpMode_List,


            Device_Slots_Init,
            Device_Slots_Children,

            Device_Slot_Init,
            Device_Slot_Children,
            Device_Slot_ModIdent_Init,


            Device_Slot_ModClass_Init,
            Device_Slot_ModClass_Children,

            Device_Slot_ModClass_List,


            Device_Slots_ModuleGroup_Init,

            Device_Slots_ModuleGroup_List,


            Device_Slot_List,

            Device_Slots_List,


            Device_ESC_Init,
            Device_ESC_Children,

            Device_Eeprom_Init,
            Device_Eeprom_Children,
            Device_Eeprom_Category_Init,
            Device_Eeprom_Category_Children,

            Device_Eeprom_Category_List,

            Modules_Init,
            Modules_Children,

            Module_Init,
            Module_Children,

            Module_RxPDO_Init,

            Module_TxPDO_Init,

            Module_SafetyPDO_Init,

            Module_Type,

            Modules_List,

            Device_Complete,


            Device_SlaveXmlConnect,

            AllSlaveFound,

            CloseThisFile
        }   // End of enum xmlReaderStates
        #endregion Private Fields



        #region Public Properties
        /// <summary>
        /// Returns the reader's own list object, so changes by the caller are seen by the reader.
        /// </summary>
        public List<tModule> ModuleList
        {
            get { return xmlModuleList; }
        }

        /// <summary>
        /// Returns xmlVendorList itself, not a copy.
        /// </summary>
        public List<Vendor> Vendors
        {
            get
            {
                return xmlVendorList; ;
            }
        }
        #endregion Public Properties
    }   // Class EcatXMLReader
}   // Namespace
