#pragma warning disable 1591 // Wawnings about missing documentation

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelmeDor;

namespace JALDERIO
{
  public class ChannelInfo
  {
    public int ProfileNo = -1;     // Profilennummer
    public int AddInfo = -1;       // Zusatzinfo fuer die Profile (u. a. Parameter fuer Init-Commands)
    public bool OverwByModul;      // 0x8000: Profilinformation wird durch das Modul ueberschrieben
    public string DisplayName;     // 0x4000: AAusgabe des Parmaeternamens im Editor nicht unterdruecken
  }


  // Class for a Profile
  public class Profile
  {
    // Application profile type Su.SM:
    //   Su Type: 0 = fixed, 1 = Complete access, 2 = Parameterized, >=3 = reserved
    //   Sm Type: 0 = PDO Mapping (7.2.3.2.1.2.1), 1 = Mode select (7.2.3.2.1.2.2), 2 = Master defined (7.2.3.2.1.2.3), 3 = reserved
    public int profileSu;
    public int profileSm;
    public List<ChannelInfo> deviceChannelInfo;
    public int channelCount;         // Anzahl der Channels des lokal über SDO angebundenen Device(falls kein Motion-Device -> default profil immer 0x0000 0001 => daraus wird deviceChnnelCount = 1 berechnet. Mit Hilfe der deviceChannelCount darf das Tabelllenobjekt 0x1C12 bzw. 0x1C13 Index SubIdex1 angelegt werden, wenn lokale Hardware overhanden ist.
    public int deviceProfileNo;      // configured ProfileNo
    public int deviceAddInfo;        // configured AddInfo
    public Dict.DictionaryType Dictionary;
    public tDiagnosticMessages DiagMessages;
    public string DiagFile;
  }

  #region *** Slot Configuration ***
  public class EcatGroup
  {
    public uint GroupVendor;         // GroupVendor (Group==Backplane or Eoe Vendor)
    public string GroupType;         // GroupType  (Group type or Vendor Name)
    public string GroupName;         // GroupName  (Group Name Section)
    public string GroupBmpHexString; // GroupBmp   (BitmapInformation BMP Section)
    public tNameType GroupNameType;  // Group NameTypes
  }

  public class tInitCmd
  {
    // <InitCmd CompleteAccess="#x1" OverwrittenByModule="#x1" AdaptAutomatically="#x1"> 
    // <SoEChannel>2</SoEChannel>       (Optional, only for SoE InitCmds)
    // <DependOnSlot>1</DependOnSlot>   (Optional, only for DependOnSlot InitCmds)
    // <DependOnSlotGroup>1</DependOnSlotGroup>  (Optional, only for DependOnSlotGroup InitCmds)
    // <Comment>Normal speed</Comment>  (Optional Text for free use)
    // <SDO> or <FSOE> or <SoE> or <AoE> or <EoE>
    // <SDO><Transition>IP</Transition><Index>0x1C32</Index><SubIndex>1</SubIndex><Data>#x1</Data></SDO>
    // <FSOE><Transition>IP</Transition><Index>1030</Index><SubIndex>18</SubIndex><Data>591C291C291CFEFF01010100</Data></FSOE>
    // <SoE><Transition>IP</Transition><Index>1</Index><Data>#x00004321</Data></SoE>
    // <AoE><Transition>IP</Transition><NetId>10.10.2.3.7.8</NetId><Port>333</Port><Index>0x1</Index><Data>#x00004321</Data></AoE>
    // <EoE><Transition>IP</Transition><Type>FilterMask</Type><Data>0A0A93089727</Data></AoE>
    // </InitCmd>

    private bool CompleteAccess = false;
    private bool OverwrittenByModule = false;
    private bool AdaptAutomatically = false;
    private int SoEChannel;
    private bool DependOnSlot = false;
    private bool DependOnSlotGroup = false;
    // Service type
    private MailProt Protocol;
    private string Transition = null;
    // SDO and SoE are besed on Index and Subindex
    private int Index;
    private int SubIndex;
    // EoE Type Id -> unbekannt welche Type Id (0x00 Init Settings)
    private int EoEType;
    // AoE hat keine Transitions (darum unseer Liste nicht aktuell)
    // FoE wird vorraussichtlich nicht verwendet
    // VoE wird nicht verwendet
    // Frame Data
    private byte[] Data;
    private string Comment;
  }

  public class tSlotGroupData
  {
    public tNameType SlotGroupNameList;
    public string SlotGroupImageList;
    public uint SlotGroupList;
  }

  public class tModulePdoGroup
  {
    public string Name;                 // ModulePdoGroup Name
    public int Alignment;               // Alignment 0 or 1 (not used)
    public int RxPdo;                   // RxPdoOs
    public int TxPdo;                   // TxPdoOs
  }

  public class tModuleClass
  {
    public string Class;               // ModuleClass: "BasicRxModule", "BasicTcModule", "BasicSdoModule", "LrdModule", "LwrModule", "Fsoe-Safety"
    public uint VendorId;              // Vendor Id (optional - not used)
    public tNameType Name;             // Name, Name type,...
    public string ImageFile16x14;      // enthält die Datei in der das Image liegt (z.B. abc.bmp) (not used)
    public string ImageData16x14;      // enthält die Daten des Images                             (not used)

    public tModuleClass Clone()
    {
      tModuleClass ModuleClassClone = new tModuleClass()
      {
        Class = Class,
        VendorId = VendorId,
        Name = Name.Clone(),
        ImageFile16x14 = ImageFile16x14,
        ImageData16x14 = ImageData16x14
      };
      return (ModuleClassClone);
    }
  }

  public class tSlot
  {
    public tNameType Name;
    public int instanceIdentifier;      // Identifies instance ("0") or is an incremental index field
    public int instancePdoIncrement;    // Incerement value per instance created by the master (not used)  (removed by ETG)
    public int instanceIndexIncrement;  // Incerement value per instance created by the master (not used)
    public int MinInstances;            // MinInstances must be >= 0     else 0
    public int MaxInstances;            // MaxInstances must be >= 1024  else 1024
    public int SlotPdoIncrement;        // Incement value for each instance of that module type in the device (not used)
    public int SlotIndexIncrement;      // Incement value for each instance of that module type in the device (not used)
    public int SlotGroup;               // SlotGroup index can be NULL (use next SlotGroup option)              (Optional)
    public int SlotGroupPdoIncrement;   // Incerement value per instance for a SlotGroup                (Optional) (not used)
    public int SlotGroupIndexIncrement; // Incerement value per instance for a SlotGroup                (Optional) (not used)
    public string TreeView;             // TreeView can be LIST or INFO (ist a string - maybe changed from ENUM)
    public eGroupTreeView eTreeView;    // TreeView type from string  ("LIST" or "INFO")
    public string ImageFile16x14;       // enthält die Datei in der das Image liegt (z.B. abc.bmp)
    public string ImageData16x14;       // enthält die Daten des Images
    public List<uint> ModuleIdent;              // Module Idents as defined in Spec (not used)
    public List<bool> ModuleIdentDefault;       // ModuleIdent selected by default   (not used)
    public List<tModuleClass> ModulClassList;   // ModuleClassList (Pool of possible ModuleClasses)

    internal tSlot Clone()
    {
      tSlot SlotClone = new tSlot();
      SlotClone.Name = Name.Clone();
      SlotClone.instanceIdentifier = instanceIdentifier;
      SlotClone.MinInstances = MinInstances;
      SlotClone.MaxInstances = MaxInstances;
      SlotClone.SlotPdoIncrement = SlotPdoIncrement;
      SlotClone.SlotIndexIncrement = SlotIndexIncrement;
      SlotClone.SlotGroup = SlotGroup;
      SlotClone.SlotGroupPdoIncrement = SlotGroupPdoIncrement;
      SlotClone.SlotGroupIndexIncrement = SlotGroupIndexIncrement;
      SlotClone.TreeView = TreeView;
      SlotClone.eTreeView = eTreeView;
      SlotClone.ImageFile16x14 = ImageFile16x14;
      SlotClone.ImageData16x14 = ImageData16x14;

      if (ModuleIdent != null)
      {
        SlotClone.ModuleIdent = new List<UInt32>();
        for (int i = 0; i < ModuleIdent.Count; i++)
          SlotClone.ModuleIdent.Add(ModuleIdent[i]);
      }

      if (ModuleIdentDefault != null)
      {
        SlotClone.ModuleIdentDefault = new List<bool>();
        for (int i = 0; i < ModuleIdentDefault.Count; i++)
          SlotClone.ModuleIdentDefault.Add(ModuleIdentDefault[i]);
      }

      if (ModulClassList != null)
      {
        SlotClone.ModulClassList = new List<tModuleClass>();
        for (int i = 0; i < ModulClassList.Count; i++)
          SlotClone.ModulClassList.Add(ModulClassList[i].Clone());
      }
      return (SlotClone);
    }
  }

  public class tSlots
  {
    public bool DownloadModuleIdentList;          // Flag if download supported
    public bool DownloadModuleAddressList;        // Flag if download supported
    public string DownloadModuleListTransition;   // Slot download supported
    public int MaxSlotCount;                      // Number of Slots
    public int MaxSlotGroupCount;                 // Number of Slot Groups
    public int SlotPdoIncrement;                  // Incerement value per slot (device)
    public int SlotGroupPdoIncrement;             // Incement value per slot-group (slot)
    public int SlotIndexIncrement;                // Incerement value per slot (device)
    public int SlotGroupIndexIncrement;           // Incement value per slot-group (slot)

    public List<tSlot> slots;
    public List<tSlotGroupData> SlotGroupDatas;   // SlotGroup Definitionen
    public List<tModulePdoGroup> ModulePdoGroups; // Index of ModulePdoGroupList
    // Sectionsliste
    public List<tNameType> SlotSectionNameList;               // SectionNames
    public List<List<uint>> SlotSectionModulIdentList;        // SectionModuleIdents
  }
  #endregion

  #region *** Module Configuration ***
  public class tModule
  {
    public string Type;                   // Type         (Module Type, Module Comment or "" Section Name)
    public tNameType Name;                // NameType list representation of the module Name Section
    public uint ModuleIdent;              // Ident        (Id der Module (32 Bit))
    public string ModuleClass;            // ModuleClass  (Name of the ModulClasses (BasicRxModule, BasicTcModule, ...)
    public uint CRC32;                    // CRC32        (CRC32 of Module - only uses as Module Identifier)
    public uint vendorId;                 // VendorId     (Id of the Vendor of this module)
    public string EsiFileName;            // EsiFileName  (filename of power modules esi)
    public int ModulePdoGroup;            // Pdo assignment IX1E0#x<ModulePdoGroup> (0x1600 - 0x17FF)
    // Object Parameters
    public bool SRA_ParameterSupported;   // Unterstützung von Service ric Access Messages (omit default_module_SRA_ParameterSupported)
    public List<PDO> TxPDOs;              // Pool of available PDO definitions
    public List<PDO> RxPDOs;              // Pool of available PDO definitions
    public List<PDO> SafetyPDOs;          // Pool of available PDO definitions
    public List<tInitCmd> InitCmds;       // Pool of available InitCmds (tInitCmds contains string InitCmds)
    private bool ModuleOD;                // ModuleOD gibt es nicht mehr
    //Profilinformationen
    public Profile ModuleProfile;

    private string EdsFile;               //Name des EDS

    #region *** shared information ***
    public string DcModeName;             // DC-Mode string pointer
    public string Image;                  // Image link
    public string ImageFile;              // Image link
    #endregion
  }
  #endregion
}
