/*
 * Reads EtherCAT device description XML. Each attribute or child of the element being parsed goes
 * into a field, until a whole object such as a PDO or Entry can be built from those fields.
 * xmlRead_TRxPDO walks one RxPdo, TxPdo or SafetyParaMapping element with an XmlReader, driven by
 * the state kept in xmlPdoReaderState. It turns each finished Entry child into an item of
 * xmlEntryList and, at the closing tag, builds one PDO and appends it to the caller's list. The
 * constructor keeps the file list, creates the shared ImageList with three base icons, and sets
 * validation and error display.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Linq;
using System;
using TelmeDor;
using AlnoTo;
using AlnoTo.Direct;
using static AlnoTo.Direct.EtherCAT.MailBox;
using JALDERIO.Dict;
using CalraDor;
using MiriRel;

namespace JALDERIO
{
    /// <summary>
    /// Klasse zum lesen XML-EtherCAT-Slave-Information-Dateien (ESI) 
    /// </summary>
    public partial class EcatXMLReader
    {

        #region Variables

        private xmlReaderStates xmlReaderState;


        /// <summary>
        /// reflection assembly for version information
        /// </summary>
        private Assembly xmlAssembly;

        /// <summary>
        /// Anzahl der eingelesenen und gefundenen Dateien
        /// </summary>
        private int foundedSlaves = 0;

        /// <summary>
        /// Anzahl der aktuellen Datei in bearbeitung
        /// </summary>
        private int actFileNumber = 0;

        private int numberOfSlaves = 1;

        private bool xmlValidationFlag = false;


        private TouchForm callForm;

        /// <summary>
        /// bilder liste
        /// </summary>
        private ImageList imL;


        /// <summary>
        /// FileInfo Array
        /// </summary>
        private FileInfo[] xmlFI;


        /// <summary>
        /// XML-Dateiname
        /// </summary>
        private String xmlFileName = "";
        private String xmlFilePath = "";


        /// <summary>
        /// XML-Zeilennummer der akt. gelesen Stelle
        /// </summary>
        private int xmlEsiLine;

        /// <summary>
        /// XML-Spaltennummer der akt. gelesen Stelle
        /// </summary>
        private int xmlEsiColumn;


        /// <summary>
        /// xml-Version der ESI-Datei
        /// </summary>
        private string xmlFileVersion;

        /// <summary>
        /// xml-Version Comment der ESI-Datei
        /// </summary>
        private string xmlFileVersionComment;


        /// <summary>
        /// auslesen des Dictionary ?
        /// </summary>
        public bool readDictionary = false;
        /// <summary>
        /// Public, and cleared by the constructor together with readDictionary.
        /// </summary>
        public bool readDictionaryExit = false;



        /// <summary>
        /// The initialiser gives NeverValidate, but the constructor replaces it with
        /// NecessaryValidation. A reader built through that constructor therefore starts with
        /// NecessaryValidation until a caller changes this public field.
        /// </summary>
        public ValidationMode XmlValidation = ValidationMode.NeverValidate;
        public bool SchemaExternalSource = true;

        /// <summary>
        /// The three flags share one trailing note naming node, element and attribute. Each starts
        /// true here and is set to true again by the constructor.
        /// </summary>
        bool showAllErrorsNode = true;// node, element, attribute
        bool showAllErrorsElement = true;// node, element, attribute
        bool showAllErrorsAttribute = true;// node, element, attribute



        /// <summary>
        /// hiddenvendor - vendor id
        /// </summary>
        private uint xmlVendorId;

        /// <summary>
        /// hiddenvendor - vendor NameType
        /// </summary>
        private tNameType xmlVendorNameType;

        /// <summary>
        /// hiddenvendor - vendor image drive
        /// </summary>
        private string xmlVendorImage = "";

        /// <summary>
        /// hiddenvendor - InfoReference
        /// </summary>
        private List<string> xmlInfoReferenceList;

        /// <summary>
        /// hiddenvendor - vendorlist
        /// </summary>
        private List<Vendor> xmlVendorList;


        /// <summary>
        /// hiddenvendor - product code
        /// </summary>
        private string xmlHiddenProductCode;

        /// <summary>
        /// hiddenvendor - revision no.
        /// </summary>
        private string xmlHiddenRevisionNum;

        /// <summary>
        /// hiddenvendor - device type
        /// </summary>
        private string xmlHiddenDeviceType;

        /// <summary>
        /// hiddenvendor - hidden type list
        /// </summary>
        private List<hType> xmlHiddenTypeList;

        /// <summary>
        /// hiddenvendor - hide
        /// </summary>
        private hType xmlHideType;


        /// <summary>
        /// device - check product code
        /// </summary>
        private string xmlCheckProductCode = "";

        /// <summary>
        /// device - check revision no.
        /// </summary>
        private string xmlCheckRevisionNo = "";

        /// <summary>
        /// device - check serial no.
        /// </summary>
        private string xmlCheckSerialNo = "";


        /// <summary>
        /// device - device id
        /// </summary>
        private string xmlDeviceType;

        /// <summary>
        /// device - physics
        /// </summary>
        private string xmlDevicePhysics = "";

        /// <summary>
        /// device - group type
        /// </summary>
        private string xmlDeviceGroupType = "";

        /// <summary>
        /// device - nameType der Name im Device-Element
        /// </summary>
        private tNameType xmlDeviceNameType;

        /// <summary>
        /// device - xml LrdLwr - Addressing Modes dieses Slave
        /// </summary>
        private bool xmlUseLrdLwr = false;

        /// <summary>
        /// device - xml moduleProfileNo - Zugehörige Slot Gruppe im Slots Element
        /// </summary>
        private int xmlDeviceModulePdoGroup;

        /// <summary>
        /// device - xml invisible
        /// </summary>
        private bool xmlDeviceInvisible = false;


        /// <summary>
        /// device - timeouts
        /// </summary>
        private TimeOuts xmlTimeOuts;

        /// <summary>
        /// device - EBUS strom
        /// </summary>
        private int xmlEbusCurrent;

        /// <summary>
        /// device - flag no sync wenn Status-Preop erreicht ist
        /// </summary>
        private bool xmlStartToSafeopNoSync = false;


        /// <summary>
        /// device - IdentAdo
        /// </summary>
        private uint xmlIdentAdo;

        /// <summary>
        /// device - IdentReg134
        /// </summary>
        private bool xmlIdentReg134 = false;

        /// <summary>
        /// device - xml-Feld Profile
        /// </summary>
        private List<Profile> xmlProfileList;

        /// <summary>
        /// device - akt. Profil
        /// </summary>
        private Profile xmlDeviceProfile;

        /// <summary>
        /// device - xml erkanntes Profil
        /// </summary>
        private int xmlProfileChannelCount = -1;

        private string xmlProfileDictFile;

        /// <summary>
        /// device - falls keine Kanalinformation, gültiges Profil ermitteln
        /// </summary>
        private int xmlDeviceProfileSm = -1;

        /// <summary>
        /// device - falls keine Kanalinformation, gültiges Profil ermitteln
        /// </summary>
        private int xmlDeviceProfileSu = -1;

        /// <summary>
        /// device - xml wenn Eintrag in der EEprom-Tabelle vorhanden, hat ChannelInfo-Tag keine Gültigkeit 
        /// </summary>
        private bool xmlChannelInfoOverwByModul = false;

        /// <summary>
        /// device - lesen profile
        /// </summary>
        private int xmlProfileProfileNo = -1;
        private tNameType xmlChannelInfoNameType;

        /// <summary>
        /// device - xml-Feld ChannelInfo
        /// </summary>
        private List<ChannelInfo> xmlChannelInfoList;
        private int xmlProfileAddInfo = -1;


        /// <summary>
        /// device - xml-Feld ChannelInfoProfileNo
        /// </summary>
        private int xmlChannelInfoProfileNo = -1;

        /// <summary>
        /// device - lesen profile
        /// </summary>
        private int xmlChannelInfoAddInfo = -1;


        private DictionaryType xmlDictionary;




        /// <summary>
        /// device - Dateiname
        /// </summary>
        private string xmlDiagnosticFile;

        /// <summary>
        /// device - gültige Diagnosenachrichten
        /// </summary>
        private tDiagnosticMessages xmlDiagnosticMessages;


        /// <summary>
        /// device - FMMU 
        /// </summary>
        private List<FMMU> xmlFMMUList;

        /// <summary>
        /// deivce - akt. FMMU
        /// </summary>
        private FMMU xmlFMMU;

        /// <summary>
        /// device - xml-Sm und Su definiert
        /// </summary>
        private int xmlFMMUSm;
        private int xmlFMMUSu;

        /// <summary>
        /// device - xml-Funktion
        /// </summary>
        private string xmlFMMUname;


        private List<SM> xmlSmList;

        private string xmlSmName = "";

        private SM xmlSyncMan;

        private uint xmlSmMinSize = 0;

        private uint xmlSmMaxSize = 0;

        private uint xmlSmDefSize = 0;

        private uint xmlSmStartAddr = 0;

        private uint xmlSmCtrlByte = 0;

        private string xmlSmEnable = "";

        private bool xmlSmVirtual = false;

        private bool xmlSmOpOnly = false;


        private List<SU> xmlSuList;


        private string xmlSuName;

        private bool xmlSuSeparateSu = false;

        private bool xmlSuSeparateFrame = false;

        private bool xmlSuDependOnInputState = false;

        private bool xmlSuFrameRepeatSupport = false;


        /// <summary>
        /// device - DC
        /// </summary>
        private List<DC> xmlDcOptList;

        /// <summary>
        /// device - DC
        /// </summary>
        private DC xmlDcOpMode;

        /// <summary>
        /// device - DC
        /// </summary>
        private uint xmlDcOpModeAssignAct = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeCycle0 = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeShift0 = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeCycle1 = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeShift1 = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDCUnknownFRMW = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDCUnknown64 = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDCExtRefClock = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDCPotRefClock = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDCTimeLoopOnly = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private string xmlDcOpModeName = "";

        /// <summary>
        /// device - DC
        /// </summary>
        private string xmlDcOpModeDescription = "";

        /// <summary>
        /// device - DC
        /// </summary>
        private bool xmlDcCycle0FactorSpec = false;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeCycle0Factor = 1;


        /// <summary>
        /// device - DC 
        /// </summary>
        private bool xmlDcShift0FactorSpec = false;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeShift0Factor = 1;

        /// <summary>
        /// device - DC
        /// </summary>
        private bool xmlDcOpModeShift0Input = false;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeShift0OutputDelay = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeShift0InputDelay = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private bool xmlDcCycle1FactorSpec = false;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeCycle1Factor = 1;

        /// <summary>
        /// device - DC
        /// </summary>
        private bool xmlDcShift1FactorSpec = false;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeShift1Factor = 1;

        /// <summary>
        /// device - DC
        /// </summary>
        private bool xmlDcOpModeShift1Input = false;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeShift1OutputDelay = 0;

        /// <summary>
        /// device - DC
        /// </summary>
        private int xmlDcOpModeShift1InputDelay = 0;


        /// <summary>
        /// device - xml-Byte Size
        /// </summary>
        private int xmlEepromByteSize = -1;

        /// <summary>
        /// Eeprom - xml-Category-No
        /// </summary>
        private int xmlEepromCategoryNo;

        /// <summary>
        /// Eeprom - xml-Category-Data
        /// </summary>
        private byte[] xmlEepromCategoryData;

        /// <summary>
        /// Eeprom - xml- PreserveData
        /// </summary>
        private bool xmlPreserveData = false;


        private string xmlEepromBootStrap = "";

        private string xmlEepromConfigData = "";

        private List<byte[]> xmlEepromCategoryList;


        /// <summary>
        /// ESC - Register 0x0108
        /// </summary>
        private int xmlESCReg0108 = -1;

        /// <summary>
        /// ESC - Register 0x0400
        /// </summary>
        private int xmlESCReg0400 = -1;

        /// <summary>
        /// ESC - Register 0x0410
        /// </summary>
        private int xmlESCReg0410 = -1;

        /// <summary>
        /// ESC - Register 0x0420
        /// </summary>
        private int xmlESCReg0420 = -1;


        /// <summary>
        /// device - daten für einen PDO
        /// </summary>
        private PDO xmlPDO;

        /// <summary>
        /// device - PDO-Liste
        /// </summary>
        private List<PDO> xmlPDOList;


        /// <summary>
        /// The xmlRxPdo fields hold the attributes and children of the PDO element being read.
        /// xmlRead_TRxPDO uses them for RxPdo, TxPdo and SafetyParaMapping alike and tells the
        /// kinds apart only when it builds the PDO at the closing tag.
        /// </summary>
        private bool xmlRxPdoFixed = false;

        private bool xmlRxPdoMandatory = false;

        private int xmlRxPdoDefaultSm;

        private tNameType xmlRxPdoNameType;

        /// <summary>
        /// Filled by Exclude children in xmlRead_TRxPDO and handed to the finished PDO as
        /// excludedPDOs, by reference rather than as a copy.
        /// </summary>
        private List<uint> xmlRxPdoExludedPDOList;

        /// <summary>
        /// Kept index-aligned with xmlRxPdoExludedPDOList: every Exclude element appends one item
        /// to each of the three lists. Item i here is therefore the DependOnSlot flag of excluded
        /// PDO i.
        /// </summary>
        private List<bool> xmlTRxPdoExcludedSlotList;

        /// <summary>
        /// Same alignment, holding the DependOnSlotGroup flag of each Exclude element. A second
        /// Exclude with DependOnSlotGroup="1" makes item 1 here true, while item 1 of the slot list
        /// stays false unless DependOnSlot was also set.
        /// </summary>
        private List<bool> xmlTRxPdoExcludedSlotGroupList;

        /// <summary>
        /// Created by the first ExcludedSm child of a PDO and passed to the PDO as excludedSMs.
        /// </summary>
        private List<uint> xmlRxPdoExludedSMList;

        /// <summary>
        /// Filled from the PDO's Index child through HexDecValueToUint and copied to PDO.index.
        /// </summary>
        private uint xmlRxPdoIndex = 0;

        private bool xmlRxPdoVirtual = false;

        private bool xmlRxPdoOverWrittenByModule = false;

        private bool xmlTRxPdoSRA_Parameter;

        private string xmlTRxPdoSafetyPdoType;

        private int xmlTRxPdoSafetyConnNumber;

        private bool xmlTxPdoFixed = false;

        private bool xmlTxPdoMandatory = false;

        private int xmlTxPdoDefaultSm;

        private tNameType xmlTxPdoNameType;

        private List<uint> xmlTxPdoExludedPDOList;

        private List<uint> xmlTxPdoExludedSMList;

        private uint xmlTxPdoIndex;

        private bool xmlTxPdoVirtual;

        private bool xmlTxPdoOverWrittenByModule;

        /// <summary>
        /// Set from DependOnSlot on the PDO's Index child, not from an attribute of the PDO element
        /// itself.
        /// </summary>
        private bool xmlPdoDependOnSlot;

        private bool xmlPdoDependOnSlotGroup;

        private bool xmlMailBoxDLL = false;

        /// <summary>
        /// device - Entry-Liste
        /// </summary>
        private List<Entry> xmlEntryList;

        /// <summary>
        /// device - einen Entry
        /// </summary>
        private Entry xmlEntry;


        /// <summary>
        /// The xmlEntry fields hold one Entry child of a PDO. xmlRead_TRxPDO copies them into a new
        /// Entry when it meets the closing Entry tag.
        /// </summary>
        private bool xmlEntryFixed = false;

        private uint xmlEntryIndex = 0;

        private uint xmlEntrySubIndex = 0;

        private uint xmlEntryBitlen = 0;

        /// <summary>
        /// Stored as the raw DataType text, with no conversion.
        /// </summary>
        private string xmlEntryDataType;

        private tNameType xmlEntryNameType;

        private int xmlEntrySafetyConnNumber;

        /// <summary>
        /// Set from DependOnSlot on the Entry's Index child.
        /// </summary>
        private bool xmlEntryDependOnSlot;

        private bool xmlEntryDependOnSlotGroup;


        private string xmlImageDataBmp;


        private string xmlGroupType;
        private string xmlGroupImageData;
        private string xmlGroupImage16x14;

        /// <summary>
        /// device - NameType
        /// </summary>
        private tNameType xmlGroupNameType;

        /// <summary>
        /// device - Gruppenbezeichnungen
        /// </summary>
        private List<string> xmlGroupTypeList;


        private List<string> xmlGroupImageDataList;


        private List<string> xmlGroupLocalNameList;


        private List<string> xmlGroupImage1614List;


        private MailProt xmlMbxProtocols;


        private bool xmlSoEBit3Support;

        /// <summary>
        /// device - SoE channel count
        /// </summary>
        private int xmlSoEChannelCount = 1;
        private bool xmlCoESdoInfo;
        private bool xmlCoEPdoAssign;
        private bool xmlCoEPdoConfig;
        private bool xmlCoEPdoUpload;
        private bool xmlCoECompleteAccess;
        private string xmlCoEEdsFile;
        private bool xmlCoESegmentedSdo;
        private bool xmlCoEDiagHistory;

        private bool xmlEoEIP;
        private bool xmlEoEMAC;
        private bool xmlEoETimeStamp;

        private bool xmlAoEAdsRouter;
        private bool xmlAoEGenerateOwnNetId;
        private bool xmlAoEInitializeOwnNetId;


        private MBDataHeader xmlInitCmdHeader;

        private List<MBDataHeader> xmlInitCmdHeaderList;

        private string xmlInitCmdTransation;

        private string xmlInitCmdComment;

        private string xmlInitCmdHexBinary;

        private int xmlInitCmdSoEChannel;

        private uint xmlInitCmdIndex;


        private uint xmlInitCmdSubIndex;

        private int xmlInitCmdIDN;


        private List<byte[]> xmlInitCmdDataList;


        private List<string> xmlInitCmdCommentList;


        private List<MailProt> xmlInitCmdProtocolList;


        private List<int> xmlInitCmdFrameTypeList;


        private bool xmlInitCmdCoECompleteAccess;


        private bool xmlInitCmdCoEOverwByModule;


        private int xmlInitCmdEoEFrameType;


        private tSlots xmlDeviceSlots;

        /// <summary>
        /// device - XML-Slot
        /// </summary>
        private tSlot xmlSlot;

        /// <summary>
        /// device - XML-Slot-Liste
        /// </summary>
        private List<tSlot> xmlSlotList;

        /// <summary>
        /// device - XML-Slot-Group data
        /// </summary>
        private List<tSlotGroupData> xmlSlotGroupDatas;

        /// <summary>
        /// device - XML-ModulePdoGroups data
        /// </summary>
        private List<tModulePdoGroup> xmlModulePdoGroups;

        private List<tNameType> xmlSlotSectionNameList;

        private List<List<uint>> xmlSlotSectionModulIdentList;

        private uint xmlModuleIdent;

        private uint xmlModuleIdentDefault;

        private List<uint> xmlModuleIdentList;

        private List<bool> xmlModuleIdentDefaultList;

        /// <summary>
        /// Modul-Class-Liste
        /// </summary>        
        private List<tModuleClass> xmlModuleClassList;

        private string xmlModuleClassClass;

        private uint xmlModuleClassVendor = 0;

        private tNameType xmlModuleClassName;

        private string xmlModuleClassImageFile16x14;

        private string xmlModuleClassImageData16x14;

        private string xmlModulePdoGroupName;

        private int xmlModulePdoGroupRxPdo;

        private int xmlModulePdoGroupTxPdo;

        private int xmlModulePdoGroupAlign;

        private List<tModule> xmlModuleList;

        private string xmlModuleImageFile16x14;

        private string xmlModuleImageData16x14;

        private string xmlModuleType;

        private string xmlModuleDcOpMode;

        private tNameType xmlModuleName;

        private uint xmlModuleCrc32 = 0;

        private uint xmlModuleTypeModuleIdent = 0;

        private string xmlModuleTypeModuleClass;

        private int xmlModuleModulePdogroup;

        private bool xmlModuleSRAParamSupport = false;

        /// <summary>
        /// Modul-PDO-RxPdo-Liste
        /// </summary>
        private List<PDO> xmlModuleRxPDO;

        /// <summary>
        /// Modul-PDO-TxPdo-Liste
        /// </summary>
        private List<PDO> xmlModuleTxPDO;

        /// <summary>
        /// Modul-PDO-SafetyPdo-Liste
        /// </summary>
        private List<PDO> xmlModuleSafetyPDO;

        private bool xmlModuleOD = false;

        private string xmlModuleEdsFile;

        /// <summary>
        /// Modul-InitCmd-Liste
        /// </summary>
        private List<tInitCmd> xmlModuleInitCmds;

        /// <summary>
        /// Modul-Profile
        /// </summary>
        private Profile xmlModuleProfile;

        #endregion variables


        #region XmlRead
        /// XmlReaderStates definieren ineinander geschachtelte xml-Elemente

        private xmlPdoReaderStates xmlPdoReaderState;

        /// <summary>
        /// States of xmlRead_TRxPDO. Init handles the PDO element's own attributes, and
        /// TRxPDO_Children dispatches on each child element. The single-child states read one child
        /// and return to a children state. The two list states build the finished PDO or Entry.
        /// </summary>
        private enum xmlPdoReaderStates
        {
            Init,

            TRxPDO_List,
            TRxPDO_Children,
            TRxPDO_Index,
            TRxPDO_Name,
            TRxPDO_ExcludedPDO,
            TRxPDO_ExcludedSM,
            TRxPDO_Bitlen,
            TRxPDO_SafetyBitlen,

            /// <summary>
            /// Entry states repeat the PDO ones one level deeper. They return to
            /// TRxPDO_Entry_Children while inside an Entry and to TRxPDO_Children once it is
            /// closed.
            /// </summary>
            TRxPDO_Entry_Init,
            TRxPDO_Entry_Children,
            TRxPDO_Entry_List,
            TRxPDO_Entry_Index,
            TRxPDO_Entry_Name,
        }

        private xmlInitCmdStates xmlInitCmdState;

        /// <summary>
        /// States named for the levels of an InitCmd element, from list and children down to index
        /// and data.
        /// </summary>
        private enum xmlInitCmdStates
        {
            Init,
            InitCmd_List,
            InitCmd_Children,
            InitCmd_Index,
            InitCmd_Data
        }




        /// <summary>
        /// read a pdo with its entries from xml and add it to the list
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <param name="xmlPdoList"></param>
        private void xmlRead_TRxPDO(XmlReader xmlReader, ref List<PDO> xmlPdoList)
        {
            // The loop ends only through three returns. Two are at Init, for an empty or childless
            // PDO element, and add nothing; the third is TRxPDO_List, which appends one PDO. The
            // field is not reset to Init on return: after a build it is left at TRxPDO_List, so
            // the caller must set Init again before the next PDO element. The reader must stand on
            // the PDO's start tag when Init runs.
            while (true)
            {
                switch (xmlPdoReaderState)
                {
                    case xmlPdoReaderStates.Init:
                        // Runs before any attribute of this element is read, so the attribute
                        // values stored below come after whatever it sets.
                        xmlVarToDefault_RxPDO();


                        // Attributes are read only if the element has some. Each MoveToAttribute
                        // leaves the reader on that attribute, and later lookups still find the
                        // others by name.
                        if (xmlReader.AttributeCount > 0)
                        {
                            if (xmlReader.MoveToAttribute("Fixed"))
                            {
                                // Only the exact strings "true" and "1" count as set. "false",
                                // "0", "True" or any other text give false; the same rule applies
                                // to every flag attribute in this method.
                                xmlRxPdoFixed = xmlReader.Value == "true" || xmlReader.Value == "1";
                            }
                            if (xmlReader.MoveToAttribute("Mandatory"))
                            {
                                xmlRxPdoMandatory = xmlReader.Value == "true" || xmlReader.Value == "1";
                            }
                            if (xmlReader.MoveToAttribute("Sm"))
                            {
                                // int.Parse accepts a decimal number, so Sm="2" gives 2. Text such
                                // as "#x2" throws a FormatException, which is not caught here.
                                xmlRxPdoDefaultSm = int.Parse(xmlReader.Value);
                            }
                            if (xmlReader.MoveToAttribute("Virtual"))
                            {
                                xmlRxPdoVirtual = (xmlReader.Value == "true" || xmlReader.Value == "1");
                            }
                            if (xmlReader.MoveToAttribute("OverwrittenByModule"))
                            {
                                xmlRxPdoOverWrittenByModule = (xmlReader.Value == "true" || xmlReader.Value == "1");
                            }

                            if (xmlReader.MoveToAttribute("SRA_Parameter"))
                            {
                                xmlTRxPdoSRA_Parameter = (xmlReader.Value == "true" || xmlReader.Value == "1");
                            }

                            if (xmlReader.MoveToAttribute("SafetyPdoType"))
                            {
                                // Stored as raw text, unparsed.
                                xmlTRxPdoSafetyPdoType = xmlReader.Value;
                            }
                            if (xmlReader.MoveToAttribute("SafetyConnNumber"))
                            {
                                // Parsed like Sm, so a non-decimal value throws out of this
                                // method.
                                xmlTRxPdoSafetyConnNumber = int.Parse(xmlReader.Value);
                            }

                        }
                        // Moves the reader back from the last attribute to the PDO element itself,
                        // so IsEmptyElement below tests the element and not an attribute.
                        xmlReader.MoveToContent();



                        // A self-closing <RxPdo/> is read past, and the method returns without
                        // adding a PDO.
                        if (xmlReader.IsEmptyElement)
                        {
                            xmlReader.Read();
                            xmlReader.MoveToContent();

                            return; // no Index tag exists
                        }
                        else // no empty element
                        {
                            // Steps onto the first child; MoveToContent skips whitespace and
                            // comments in between.
                            xmlReader.Read();
                            xmlReader.MoveToContent();

                            // For <RxPdo></RxPdo> the method returns with no PDO added, and the
                            // reader is left on the closing tag rather than past it.
                            if (xmlReader.NodeType == XmlNodeType.EndElement)
                            {
                                return;
                            }
                            else
                            {
                                xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Children;

                                // goto case goes on with the first child in this same pass,
                                // instead of waiting for the next loop iteration.
                                goto case xmlPdoReaderStates.TRxPDO_Children;
                            }
                        }



                    case xmlPdoReaderStates.TRxPDO_Children:

                        // The reader is not advanced for a known child. The state chosen here
                        // reads that element on the next pass.
                        if (xmlReader.NodeType == XmlNodeType.Element)
                        {
                            // break inside this inner switch only leaves the inner switch; the
                            // outer break then ends the pass and the loop runs again.
                            switch (xmlReader.Name)
                            {


                                case "Index": xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Index; break;

                                case "Name": xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Name; break;



                                // Exclude elements go to TRxPDO_ExcludedPDO, which fills the three
                                // parallel exclusion lists.
                                case "Exclude":
                                    xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_ExcludedPDO;

                                    break;

                                case "Entry":
                                    xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Entry_Init;
                                    break;


                                case "ExcludedSm":
                                    xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_ExcludedSM;
                                    break;



                                // Unknown children are logged and skipped whole, with any nested
                                // content, so parsing goes on at the next sibling.
                                default:
                                    LogUnknownXmlNodeName(xmlFileName, xmlReader.Name);
                                    xmlReader.Skip();
                                    break;

                            }
                        }
                        else if ((xmlReader.NodeType == XmlNodeType.EndElement) &&
                            (((xmlReader.Name == "RxPdo") ||
                            (xmlReader.Name == "TxPdo")) ||
                            (xmlReader.Name == "SafetyParaMapping")))
                        {
                            // Only the closing tag of RxPdo, TxPdo or SafetyParaMapping ends the
                            // children. The build happens at once, while the reader still stands
                            // on that tag.
                            xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_List;

                            goto case xmlPdoReaderStates.TRxPDO_List;
                        }
                        else
                        {
                            // Text, closing tags of children such as </Entry>, and any other nodes
                            // are stepped over here.
                            xmlReader.Read();
                            xmlReader.MoveToContent();
                        }

                        break;



                    case xmlPdoReaderStates.TRxPDO_List:

                        // xmlPdoList is a ref parameter, so a list created here becomes the
                        // caller's list.
                        if (xmlPdoList == null)
                        {
                            xmlPdoList = new List<PDO>();
                        }

                        // The reader is on the closing tag, so its Name gives the first argument:
                        // </TxPdo> yields true, while </RxPdo> and </SafetyParaMapping> yield
                        // false.
                        xmlPDO = new PDO(xmlReader.Name == "TxPdo", "", 0);


                        // The Rx name field serves every PDO kind: the display text and a cloned
                        // NameType are both taken from xmlRxPdoNameType.
                        xmlPDO.name = this.xmlRxPdoNameType.Text();
                        xmlPDO.index = xmlRxPdoIndex;
                        xmlPDO.nameType = this.xmlRxPdoNameType.Clone();

                        // Assigns the xmlEntryList object itself, so the PDO and the field refer
                        // to one list. The same holds for the two exclusion lists assigned below.
                        xmlPDO.entries = xmlEntryList;

                        xmlPDO.sm = xmlRxPdoDefaultSm;
                        xmlPDO.fix = xmlRxPdoFixed;
                        xmlPDO.mandatory = xmlRxPdoMandatory;
                        xmlPDO.virtualPdo = xmlRxPdoVirtual;
                        xmlPDO.overWrittenByModule = xmlRxPdoOverWrittenByModule;

                        xmlPDO.SRA_Parameter = xmlTRxPdoSRA_Parameter;
                        xmlPDO.SafetyPdoType = xmlTRxPdoSafetyPdoType;

                        xmlPDO.SafetyConnNumber = xmlTRxPdoSafetyConnNumber;
                        // Both slot flags come from the attributes of the Index child, read in
                        // TRxPDO_Index.
                        xmlPDO.DependsOnSlot = xmlPdoDependOnSlot;
                        xmlPDO.DependsOnSlotGroup = xmlPdoDependOnSlotGroup;

                        xmlPDO.excludedSMs = xmlRxPdoExludedSMList;
                        xmlPDO.excludedPDOs = xmlRxPdoExludedPDOList;

                        xmlPdoList.Add(xmlPDO);

                        // Returns with the reader still on the closing PDO tag, without reading
                        // past it.
                        return;



                    case xmlPdoReaderStates.TRxPDO_Index:

                        // DependOnSlot and DependOnSlotGroup on the Index child are stored for the
                        // whole PDO.
                        if (xmlReader.AttributeCount > 0)
                        {
                            if (xmlReader.MoveToAttribute("DependOnSlot"))
                            {
                                xmlPdoDependOnSlot = xmlReader.Value == "true" || xmlReader.Value == "1";
                            }
                            if (xmlReader.MoveToAttribute("DependOnSlotGroup"))
                            {
                                xmlPdoDependOnSlotGroup = xmlReader.Value == "true" || xmlReader.Value == "1";
                            }
                        }
                        xmlReader.MoveToContent();

                        // ReadElementContentAsString reads the text and moves past </Index>. The
                        // next pass in TRxPDO_Children therefore sees the following sibling.
                        xmlRxPdoIndex = HexDecValueToUint(xmlReader.ReadElementContentAsString());
                        xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Children;

                        break;



                    // Name mit optionalen Attributen zum Spracheinsatz auslesen und neuen Datensatz erstellen

                    case xmlPdoReaderStates.TRxPDO_Name:

                        // The Name element is read into xmlRxPdoNameType through the ref argument;
                        // afterwards dispatching on siblings resumes.
                        xmlVarToDefault_NameType();
                        xmlRead_NameType(xmlReader, ref this.xmlRxPdoNameType);

                        xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Children;

                        break;



                    case xmlPdoReaderStates.TRxPDO_ExcludedPDO:


                        // Both flags start false for each Exclude element and change only if the
                        // matching attribute is present on it.
                        bool anlagenbauer_untersagt_wegen_Modul_oder_Slot = false;
                        bool führt_für_Anlagenbauer_zu_Sicherheitsproblemen = false;

                        // The three lists are created on first use, so a PDO without Exclude
                        // children leaves them as they were.
                        if (this.xmlRxPdoExludedPDOList == null)
                        {
                            this.xmlRxPdoExludedPDOList = new List<uint>();
                        }


                        if (this.xmlTRxPdoExcludedSlotList == null)
                        {
                            this.xmlTRxPdoExcludedSlotList = new List<bool>();
                        }

                        if (this.xmlTRxPdoExcludedSlotGroupList == null)
                        {
                            this.xmlTRxPdoExcludedSlotGroupList = new List<bool>();
                        }


                        if (xmlReader.AttributeCount > 0)
                        {
                            if (xmlReader.MoveToAttribute("DependOnSlot"))
                            {
                                anlagenbauer_untersagt_wegen_Modul_oder_Slot = (xmlReader.Value == "true") || (xmlReader.Value == "1");
                            }
                            if (xmlReader.MoveToAttribute("DependOnSlotGroup"))
                            {
                                führt_für_Anlagenbauer_zu_Sicherheitsproblemen = (xmlReader.Value == "true") || (xmlReader.Value == "1");
                            }
                        }


                        xmlReader.MoveToContent();
                        // Appending to all three lists in one step keeps them aligned: the third
                        // Exclude of a PDO lands at index 2 in each list.
                        this.xmlRxPdoExludedPDOList.Add(HexDecValueToUint(xmlReader.ReadElementContentAsString()));

                        this.xmlTRxPdoExcludedSlotList.Add(anlagenbauer_untersagt_wegen_Modul_oder_Slot);
                        this.xmlTRxPdoExcludedSlotGroupList.Add(führt_für_Anlagenbauer_zu_Sicherheitsproblemen);

                        xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Children;
                        break;



                    case xmlPdoReaderStates.TRxPDO_ExcludedSM:

                        // neue Synmanager-Liste erstellen wenns noch keine gibt
                        if (this.xmlRxPdoExludedSMList == null)
                        {
                            // ExcludedSm values are collected one uint per element, with no slot
                            // flags beside them.
                            this.xmlRxPdoExludedSMList = new List<uint>();
                        }

                        xmlReader.MoveToContent();
                        this.xmlRxPdoExludedSMList.Add(HexDecValueToUint(xmlReader.ReadElementContentAsString()));

                        xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Children;
                        break;



                    #region Entry

                    case xmlPdoReaderStates.TRxPDO_Entry_Init:

                        // The entry's defaults run before its attributes are read, as the PDO's do
                        // at Init.
                        xmlVarToDefault_Entry();

                        if (xmlReader.AttributeCount > 0)
                        {
                            if (xmlReader.MoveToAttribute("Fixed"))
                            {
                                xmlEntryFixed = xmlReader.Value == "true" || xmlReader.Value == "1";
                            }

                            // als Sichereit den SafetyConnNumber auswerten.
                            if (xmlReader.MoveToAttribute("SafetyConnNumber"))
                            {
                                xmlEntrySafetyConnNumber = int.Parse(xmlReader.Value);
                            }
                        }
                        // Back from the last attribute to the Entry element before IsEmptyElement
                        // is tested.
                        xmlReader.MoveToContent();



                        // A self-closing <Entry/> adds no item to xmlEntryList; control returns to
                        // the PDO's children with the reader past it.
                        if (xmlReader.IsEmptyElement)
                        {
                            xmlReader.Read();
                            xmlReader.MoveToContent();
                            xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Children;

                            break; // no Index tag exists
                        }
                        else // no empty element
                        {
                            xmlReader.Read();
                            xmlReader.MoveToContent();

                            // A childless <Entry></Entry> also adds nothing. The reader stays on
                            // </Entry>, and TRxPDO_Children treats that as an ordinary node and
                            // reads past it.
                            if (xmlReader.NodeType == XmlNodeType.EndElement)//keine kinder
                            {
                                xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Children;

                                break;
                            }
                            else
                            {
                                xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Entry_Children;

                                goto case xmlPdoReaderStates.TRxPDO_Entry_Children;
                            }
                        }



                    case xmlPdoReaderStates.TRxPDO_Entry_Children:

                        // Index and Name get their own states because they read attributes or
                        // NameType data. SubIndex, BitLen and DataType are read in place and leave
                        // the state unchanged.
                        if (xmlReader.NodeType == XmlNodeType.Element)
                        {
                            switch (xmlReader.Name)
                            {
                                case "Index":
                                    xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Entry_Index;
                                    break;

                                case "SubIndex":
                                    // ReadElementContentAsString consumes the whole element, so
                                    // the next pass sees the following sibling while still in
                                    // TRxPDO_Entry_Children.
                                    xmlEntrySubIndex = HexDecValueToUint(xmlReader.ReadElementContentAsString());
                                    break;

                                case "BitLen":
                                    // ReadElementContentAsInt throws if the BitLen text is not an
                                    // integer.
                                    xmlEntryBitlen = (uint)xmlReader.ReadElementContentAsInt();
                                    break;

                                case "Name":
                                    xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Entry_Name;
                                    break;

                                case "Comment":
                                    // Comment children of an entry are skipped and not stored.
                                    xmlReader.Skip();
                                    break;

                                case "DataType":
                                    xmlEntryDataType = xmlReader.ReadElementContentAsString();
                                    break;

                                default:
                                    LogUnknownXmlNodeName(xmlFileName, xmlReader.Name);
                                    xmlReader.Skip();
                                    break;

                            }
                        }
                        else if ((xmlReader.NodeType == XmlNodeType.EndElement) && (xmlReader.Name == "Entry"))
                        {
                            // Only </Entry> finishes the entry; any other node is stepped over in
                            // the else branch below.
                            xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Entry_List;

                            goto case xmlPdoReaderStates.TRxPDO_Entry_List;
                        }
                        else
                        {
                            xmlReader.Read();
                            xmlReader.MoveToContent();
                        }

                        break;



                    case xmlPdoReaderStates.TRxPDO_Entry_List:


                        // Entries from every Entry child go into this one field list. The PDO
                        // built at the closing PDO tag takes it by reference.
                        if (this.xmlEntryList == null)
                        {
                            xmlEntryList = new List<Entry>();
                        }


                        // Created with placeholder values, then filled from the xmlEntry fields
                        // below.
                        xmlEntry = new Entry("", 0, 0, 0, SlType.UNKNOWN);

                        // uebergabe Parameter



                        this.xmlEntry.name = xmlEntryNameType.Text();
                        this.xmlEntry.nameType = this.xmlEntryNameType.Clone();

                        this.xmlEntry.index = this.xmlEntryIndex;
                        this.xmlEntry.subindex = this.xmlEntrySubIndex;
                        this.xmlEntry.bitlen = this.xmlEntryBitlen;
                        this.xmlEntry.fix = this.xmlEntryFixed;
                        this.xmlEntry.SafetyConnNumber = this.xmlEntrySafetyConnNumber;
                        this.xmlEntry.dataType = this.xmlEntryDataType;
                        this.xmlEntry.DependOnSlot = this.xmlEntryDependOnSlot;
                        this.xmlEntry.DependOnSlotGroup = this.xmlEntryDependOnSlotGroup;

                        this.xmlEntryList.Add(xmlEntry);

                        // Returns to the PDO's children, not the Entry's, because the entry is
                        // done. The reader is still on </Entry>, which the TRxPDO_Children else
                        // branch reads past.
                        xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Children;


                        break;



                    case xmlPdoReaderStates.TRxPDO_Entry_Index:

                        // An entry's slot dependencies come from its Index child, as they do for
                        // the PDO.
                        if (xmlReader.AttributeCount > 0)
                        {
                            if (xmlReader.MoveToAttribute("DependOnSlot"))
                            {
                                xmlEntryDependOnSlot = xmlReader.Value == "true" || xmlReader.Value == "1";
                            }
                            if (xmlReader.MoveToAttribute("DependOnSlotGroup"))
                            {
                                xmlEntryDependOnSlotGroup = xmlReader.Value == "true" || xmlReader.Value == "1";
                            }
                        }
                        xmlReader.MoveToContent();


                        // Converted through HexDecValueToUint. Reading the content moves the
                        // reader past </Index> before the state returns to the entry's children.
                        xmlEntryIndex = HexDecValueToUint(xmlReader.ReadElementContentAsString());
                        xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Entry_Children;

                        break;



                    // Name mit optionalen Attributen zum Spracheinsatz auslesen 

                    case xmlPdoReaderStates.TRxPDO_Entry_Name:

                        xmlVarToDefault_NameType();
                        // The entry's Name element is read into xmlEntryNameType through the ref
                        // argument.
                        xmlRead_NameType(xmlReader, ref this.xmlEntryNameType);

                        xmlPdoReaderState = xmlPdoReaderStates.TRxPDO_Entry_Children;

                        break;
                    #endregion Entry/xmlEntry

                }
            }// end of while (true)...
        }
        #endregion XmlRead



        /// <summary>
        /// Keeps the FileInfo array and creates a fresh ImageList, which the caller receives
        /// through the ref argument and this reader keeps in imL. It then sets validation and error
        /// display and adds three base icons at indices 0, 1 and 2.
        /// </summary>
        public EcatXMLReader(FileInfo[] iXmlFi, ref ImageList imglst)
        {
            this.xmlFI = iXmlFi;

            // Any ImageList passed in is replaced. After this the caller's variable and imL point
            // to the same list, so icons added later are visible to both.
            imglst = new ImageList();
            this.imL = imglst;
            readDictionary = false;             // auslesen des Dictionary ?
            readDictionaryExit = false;

         
            // Any exception while checking the configuration or setting the size is swallowed,
            // which leaves the ImageList at its default size.
            try
            {

                // Large icons are considered only if the platform is not CE or the runtime's major
                // version is above 2. Then EnableXmlLargeIcons decides whether the image size
                // becomes sizeTVBMP square.
                if ((TelmeDor.Config.GetPlatformCE == false) || (2 < System.Environment.Version.Major))
                {
                    if (TelmeDor.Config.EnableXmlLargeIcons)
                        imglst.ImageSize = new Size(sizeTVBMP, sizeTVBMP);
                }

            } catch { }

            // Overrides the NeverValidate initialiser of the field.
            this.XmlValidation = ValidationMode.NecessaryValidation;

            this.showAllErrorsNode = true;
            this.showAllErrorsElement = true;
            this.showAllErrorsAttribute = true;

            this.xmlValidationFlag = false;
 
            // A hex-encoded bitmap string handed to convBmap; its content is not interpreted in
            // this constructor.
            string bitmapHex = "424DE6000000000000007600000028000000100000000E000000010004000000000070000000000000000000000000000000000000000000000000008000008000000080800080000000800080008080000080808000C0C0C0000000FF0000FF000000FFFF00FF000000FF00FF00FFFF0000FFFFFF005555555555555555555555555555555555555555555555555555555555555555F555F5FFFF555F55F55FF5F555555F55F5F5F5F555555F55F5F5F5F555555F55FF55F5F555555F55F555F5FFFF5FFFFF5555555555555555555555555555555555555555555555555555555555555555";
            convBmap(bitmapHex);
            // A blank bitmap sizeTVBMP wide and two pixels shorter; with sizeTVBMP at 16 it would
            // be 16 x 14.
            Bitmap bmp16 = new Bitmap(sizeTVBMP, sizeTVBMP - 2);
            // The order fixes the indices: 0 is the blank bitmap, 1 the result of NotConSign and 2
            // the result of ErrorSign, both built from that same blank bitmap.
            this.imL.Images.Add(bmp16);
            this.imL.Images.Add(NotConSign(bmp16));
            this.imL.Images.Add(ErrorSign(bmp16));
        }

    }

}
