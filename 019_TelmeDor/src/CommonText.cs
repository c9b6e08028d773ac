/*
 * Gathers shared static texts and small data holders for the rest of the program. CommonText turns
 * each message text, menu caption, file dialog filter, PLC access warning and network error text
 * into one static property, so callers never handle resource keys themselves. Each property is
 * expression-bodied, so its getter reads ResourceDirectory again on every access and keeps nothing
 * cached in this class. VersionFiles, AudioFiles and ProcessWithHandle hold data: a file name with
 * a version and a flag, a byte array taken from a resource, and a process kept with a handle and a
 * file name.
 */
using System;
using System.Windows.Forms;
using AlnoTo;
using System.Net.NetworkInformation;

namespace TelmeDor
{
    #region Common Text

    /// <summary>
    /// Maps program-facing names to ResourceDirectory entries, one read-only static property per
    /// text. Because every getter forwards the call, whatever ResourceDirectory returns at the
    /// moment of reading is what the caller sees. To change a text, edit the resource entry.
    /// Renaming a property here only breaks its callers.
    /// </summary>
    public class CommonText
    {
        /// <summary>Kind of a message for the log (the index of its log entry).</summary>
        public enum MsgBoxType { Info = 0 }

        /// <summary>
        /// Property names and resource keys do not always match. For example, TextNotFound reads
        /// ViewSearchNotfound. Search by the key on the right when tracing a text back to its
        /// resource.
        /// </summary>
        public static string TextNotFound => ResourceDirectory.ViewSearchNotfound;
        public static string TextFileNotFound => ResourceDirectory.ExceptionFileNotFound;
        public static string TextDemo => ResourceDirectory.Demo;
        public static string TextDemoNoSave => ResourceDirectory.DemoNoSave;
        public static string TextContinue => ResourceDirectory.Continue;
        public static string TextChannelIndex => ResourceDirectory.ChannelIndex;
        public static string TextAskDontMatch => ResourceDirectory.AskDontMatch;
        /// <summary>
        /// Despite the Ask prefix, this reads the SetValueNotCorrect entry, not an Ask entry.
        /// </summary>
        public static string TextAskValueNotCorrect => ResourceDirectory.SetValueNotCorrect;
        public static string TextAskDelAll => ResourceDirectory.AskDelAll;
        public static string TextUnitMm => ResourceDirectory.UnitMm;
        public static string TextUnitInch => ResourceDirectory.UnitInch;
        public static string TextAborted => ResourceDirectory.Aborted;
        public static string TextMenuOk => ResourceDirectory.miOK;
        public static string TextMenuCancel => ResourceDirectory.miCancel;
        public static string TextMenuApply => ResourceDirectory.miApply;
        public static string TextMenuAll => ResourceDirectory.miAll;
        public static string TextMenuSave => ResourceDirectory.miSave;
        /// <summary>
        /// The file dialog filter texts follow, one property per entry and each named after its
        /// resource key. Callers pick the one that matches the dialog they open.
        /// </summary>
        public static string TextFilesFilterAll => ResourceDirectory.FilesFilterAll;
        public static string TextFilesFilterAna => ResourceDirectory.FilesFilterAna;
        public static string TextFilesFilterBmp => ResourceDirectory.FilesFilterBmp;
        public static string TextFilesFilterBtn => ResourceDirectory.FilesFilterBtn;
        public static string TextFilesFilterCsv => ResourceDirectory.FilesFilterCsv;
        /// <summary>
        /// Csv1 is its own resource entry, separate from FilesFilterCsv, so the two can hold
        /// different filter strings.
        /// </summary>
        public static string TextFilesFilterCsv1 => ResourceDirectory.FilesFilterCsv1;
        public static string TextFilesFilterDxf => ResourceDirectory.FilesFilterDxf;
        public static string TextFilesFilterGif => ResourceDirectory.FilesFilterGif;
        public static string TextFilesFilterIni => ResourceDirectory.FilesFilterIni;
        public static string TextFilesFilterNct => ResourceDirectory.FilesFilterNct;
        public static string TextFilesFilterJpg => ResourceDirectory.FilesFilterJpg;
        public static string TextFilesFilterLog => ResourceDirectory.FilesFilterLog;
        public static string TextFilesFilterBLog => ResourceDirectory.FilesFilterBLog;
        public static string TextFilesFilterMcd => ResourceDirectory.FilesFilterMcd;
        public static string TextFilesFilterMes => ResourceDirectory.FilesFilterMes;
        public static string TextFilesFilterMsl => ResourceDirectory.FilesFilterMsl;
        public static string TextFilesFilterNcs => ResourceDirectory.FilesFilterNcs;
        public static string TextFilesFilterVelretor => ResourceDirectory.FilesFilterVelretor;
        public static string TextFilesFilterNls => ResourceDirectory.FilesFilterNls;
        public static string TextFilesFilterPar => ResourceDirectory.FilesFilterPar;
        public static string TextFilesFilterPlc => ResourceDirectory.FilesFilterPlc;
        public static string TextFilesFilterPlcx => ResourceDirectory.FilesFilterPlcx;
        public static string TextFilesFilterPng => ResourceDirectory.FilesFilterPng;
        public static string TextFilesFilterPrg => ResourceDirectory.FilesFilterPrg;
        public static string TextFilesFilterSco => ResourceDirectory.FilesFilterSco;
        public static string TextFilesFilterSpf => ResourceDirectory.FilesFilterSpf;
        public static string TextFilesFilterSym => ResourceDirectory.FilesFilterSym;
        public static string TextFilesFilterStl => ResourceDirectory.FilesFilterStl;
        public static string TextFilesFilterTxt => ResourceDirectory.FilesFilterTxt;
        public static string TextFilesFilterWch => ResourceDirectory.FilesFilterWch;
        public static string TextFilesFilterXml => ResourceDirectory.FilesFilterXml;
        public static string TextFilesFilterXsd => ResourceDirectory.FilesFilterXsd;
        public static string TextFilesFilterXyz => ResourceDirectory.FilesFilterXyz;
        public static string TextFilesFilterZI => ResourceDirectory.FilesFilterZI;
        public static string TextFilesFilterZip => ResourceDirectory.FilesFilterZip;
        /// <summary>
        /// The general PLC access warning. The numbered variants that follow each read one
        /// WarnAccessPlcNN entry.
        /// </summary>
        public static string TextAccessPlc => ResourceDirectory.WarnAccessPlc;
        /// <summary>
        /// The suffix of each property pairs it with one numbered entry in order. DIR reads 00,
        /// PRGE reads 01, and so on up to SVRC, which reads 12. Adding a warning means adding both
        /// the resource entry and a property here.
        /// </summary>
        public static string TextAccessPlcDIR => ResourceDirectory.WarnAccessPlc00;
        public static string TextAccessPlcPRGE => ResourceDirectory.WarnAccessPlc01;
        public static string TextAccessPlcWOFFS => ResourceDirectory.WarnAccessPlc02;
        public static string TextAccessPlcCOMPG => ResourceDirectory.WarnAccessPlc03;
        public static string TextAccessPlcCOMPW => ResourceDirectory.WarnAccessPlc04;
        public static string TextAccessPlcTLTAB => ResourceDirectory.WarnAccessPlc05;
        public static string TextAccessPlcMAC => ResourceDirectory.WarnAccessPlc06;
        public static string TextAccessPlcTRCTR => ResourceDirectory.WarnAccessPlc07;
        public static string TextAccessPlcRUNAUT => ResourceDirectory.WarnAccessPlc08;
        public static string TextAccessPlcRUNMDI => ResourceDirectory.WarnAccessPlc09;
        public static string TextAccessPlcPAR => ResourceDirectory.WarnAccessPlc10;
        public static string TextAccessPlcPLC => ResourceDirectory.WarnAccessPlc11;
        public static string TextAccessPlcSVRC => ResourceDirectory.WarnAccessPlc12;

        public static string TextImportThisFile => ResourceDirectory.ImportThisFile;
        public static string TextDelete => ResourceDirectory.Delete;
        public static string TextEMGrequired => ResourceDirectory.EMGrequired;
        public static string TextNotacceptCode => ResourceDirectory.Notacceptcode;
        public static string TextUnregistredControl => ResourceDirectory.Unregistredcontrol;
        /// <summary>
        /// TextOverwrite and the CopyOverwrite property further down both read the CopyOverwrite
        /// entry. Editing that entry changes both.
        /// </summary>
        public static string TextOverwrite => ResourceDirectory.CopyOverwrite;
        public static string TextIncorrectData => ResourceDirectory.SetIncorrectData;

        /// <summary>
        /// These texts read entries named after network error constants. TextInvalidParameter,
        /// further down, reads the same ERROR_INVALID_PARAMETER entry as TextErrorInvalidParam.
        /// </summary>
        public static string TextErrorBadNetpath => ResourceDirectory.ERROR_BAD_NETPATH;
        public static string TextErrorDeviceAlRemembered => ResourceDirectory.ERROR_DEVICE_ALREADY_REMEMBERED;
        public static string TextErrorInvalidParam => ResourceDirectory.ERROR_INVALID_PARAMETER;
        public static string TextErrorNetAccesDenied => ResourceDirectory.ERROR_NETWORK_ACCESS_DENIED;
        public static string TextErrorNetBusy => ResourceDirectory.ERROR_NETWORK_BUSY;
        public static string TextErrorInvalidPassword => ResourceDirectory.ERROR_INVALID_PASSWORD;

        public static string TextJumpRow => ResourceDirectory.JumpRow;
        public static string TextWarning => ResourceDirectory.Warning;
        public static string TextError => ResourceDirectory.ErrorText;
        public static string TextQuestion => ResourceDirectory.QuestionText;
        public static string TextClose => ResourceDirectory.miClose;
        public static string CopyExistsFile => ResourceDirectory.CopyExistsFile;
        public static string CopyOverwrite => ResourceDirectory.CopyOverwrite;
        public static string CopyError => ResourceDirectory.COPYERROR;
        public static string CopySuccsessful => ResourceDirectory.COPYSUCCESS;
        public static string ErrorNoChangeProgRun => ResourceDirectory.ErrorNoChangeProgRunText;

        public static string TextUnknown => ResourceDirectory.UNKNOWN;

        /// <summary>
        /// TextInvalidFile reads the Security_iErr_Code entry, so its wording lives under a
        /// Security key.
        /// </summary>
        public static string TextInvalidFile => ResourceDirectory.Security_iErr_Code;

        public static string MenuNew => ResourceDirectory.MenuNew;
        /// <summary>
        /// MenuOpen and MenuSave read the Security_bOpen and Security_bGenerate entries, not Menu
        /// entries like their neighbours.
        /// </summary>
        public static string MenuOpen => ResourceDirectory.Security_bOpen;
        public static string MenuSave => ResourceDirectory.Security_bGenerate;
        public static string MenuExport => ResourceDirectory.MenuExport;
        public static string MenuImport => ResourceDirectory.MenuImport;
        public static string MenuRefresh => ResourceDirectory.MenuRefresh;
        public static string MenuLanguage => ResourceDirectory.MenuLanguage;
        public static string MenuFont => ResourceDirectory.MenuFont;
        public static string MenuWindow => ResourceDirectory.MenuWindow;
        public static string MenuOnlyOne => ResourceDirectory.MenuOnlyOne;
        public static string MenuSettings => ResourceDirectory.miSettings;
        public static string MenuAllHours => ResourceDirectory.MenuAllHours;

        public static string LogCaption => ResourceDirectory.LogViewer_caption;
        public static string LogMachine => ResourceDirectory.LogViewer_machine;

        public static string TextCh => ResourceDirectory.FormCh;
        public static string TextChannel => ResourceDirectory.FormChannel;
        public static string Copy => ResourceDirectory.CopyForm;
        public static string OnOff => ResourceDirectory.On_off;

        public static string MenuSkip => ResourceDirectory.MenuSkip;

        public static string CurrentResolution => ResourceDirectory.CurrentResolution;


        /// <summary>
        /// These two keep their upper-case names from the resource keys they read.
        /// </summary>
        public static string MENU_TXT_MODIFY => ResourceDirectory.MENU_TXT_MODIFY;
        public static string MENU_TXT_ADD => ResourceDirectory.MENU_TXT_ADD;

        /// <summary>
        /// MENU_TXT_YES and MENU_TXT_NO read the miYes and miNo entries, even though their names
        /// follow the MENU_TXT pattern.
        /// </summary>
        public static string MENU_TXT_YES => ResourceDirectory.miYes;
        public static string MENU_TXT_NO => ResourceDirectory.miNo;

        public static string TextNoAuthorization => ResourceDirectory.CopyNoAuthorization;

        public static string INSERT_BEFORE => ResourceDirectory.INSERT_BEFORE;

        public static string INSERT_AFTER => ResourceDirectory.INSERT_AFTER;

        public static string TextAskForEnable => ResourceDirectory.TextAskForEnable;

        public static string TextInvalidParameter => ResourceDirectory.ERROR_INVALID_PARAMETER;

        public static string TextCopyFrom => ResourceDirectory.CopyFrom;

        public static string TextCopyTo => ResourceDirectory.CopyTo;

        public static string TextDataInputError => ResourceDirectory.DataError;

        public static string TextAuthorizationLevel => ResourceDirectory.AuthorizationLevel;

        public static string TextVisible => ResourceDirectory.Visible;

        public static string TextDefault => ResourceDirectory.Default;

        public static string Auto => ResourceDirectory.Auto;

        public static string TextMax => ResourceDirectory.TextMax;

        public static string TextMin => ResourceDirectory.TextMin;
    }
    #endregion


    #region Files Versions
    /// <summary>
    /// Pairs a file name with a starting Version and a flag. The only constructor sets all three
    /// fields, so every instance starts fully filled in from its arguments.
    /// </summary>
    public class VersionFiles
    {
        public Version StartVersion;
        /// <summary>
        /// The "" initializer and the true below never survive construction, because the only
        /// constructor overwrites both. A null filename passed in is stored as null.
        /// </summary>
        public string FileName = "";
        /// <summary>
        /// Set straight from the newfile argument of the constructor.
        /// </summary>
        public bool NewOrDelete = true;
        /// <summary>
        /// Stores the arguments as given, with no checks. A null filename or null version is kept
        /// as passed.
        /// </summary>
        public VersionFiles(string filename, bool newfile, Version version)
        {
            FileName = filename;
            NewOrDelete = newfile;
            StartVersion = version;
        }
    }
    #endregion
    #region Resources

    /// <summary>
    /// Keeps the buttonClick resource in a static field. Unlike the CommonText properties, it is
    /// read once, when the type is first initialized, and not on each use.
    /// </summary>
    public static class AudioFiles
    {
        /// <summary>
        /// Every reader gets the same array reference taken at type initialization. Changing the
        /// array's contents changes it for all readers, and assigning a new array replaces it for
        /// all later readers.
        /// </summary>
        public static byte[] ButtonClickAudio = ResourceDirectory.buttonClick;
    }

    #endregion

    /// <summary>
    /// Groups a Process with a window handle and a file name. There is no constructor, so
    /// MainProcess and FileName start as null and MainHandle as IntPtr.Zero until callers set them.
    /// </summary>
    public class ProcessWithHandle
    {
        public System.Diagnostics.Process MainProcess;
        /// <summary>
        /// Stored apart from MainProcess, so it holds only what a caller last assigned. Nothing
        /// here keeps it in step with the process.
        /// </summary>
        public IntPtr MainHandle;
        public string FileName;
    }
}
