/*
 * Declares the nested types of the ConfigurationView user control and a per-parameter state class.
 * SettingFlag is a static mask that ORs many SettingFlags members together, so it is one value
 * shared by every ConfigurationView instance. Three filter enums, a column enum and a [Flags]
 * row-info enum describe the parameter list, and two state enums name the steps of an import-file
 * parser and a parameter-set copy sequence. configParamInfo holds per-parameter flags for import,
 * set-config and load-config results, save marks and a download state, each reached through a
 * plain get/set property.
 */
using System;
using System.Windows.Forms;  // for Message Box,

using TelmeDor;
using MiriRel;
using CalraDor;
using AlnoTo;
using GalveNia;
using static AlnoTo.Direct.EtherCAT.MailBox;

using JALDERIO.ECAT;
using AlnoTo.Direct.EtherCAT;

namespace JALDERIO.ECAT
{
	/// <summary>
	/// Summary description for ConfigurationView.
	/// </summary>
	public partial class ConfigurationView : System.Windows.Forms.UserControl
	{

        // ------------------------------------------ SettingFlags ------------------------------------
        public static SettingFlags SettingFlag = SettingFlags.exportLegacyTextActualValue |
                        SettingFlags.skipWriteProtectedDownload|
                        SettingFlags.exportDeviceActualValues |
                        SettingFlags.exportDeviceStartupList |
                        SettingFlags.writeProtectedEditWarning |
                        SettingFlags.showWarningFixedParOperation |
                        SettingFlags.pdoReadsNameTypeFromDevice |
                        SettingFlags.applyChangesInStartup |
                        SettingFlags.cancelSuccesfulCommandExec |
                        SettingFlags.tryXmlDictIfSDONotSupported  |
                        SettingFlags.coeDelEntryIfValueNotExist |
                        SettingFlags.askBeforeSetPDOSettings |
                        SettingFlags.importActualParameters |
                        SettingFlags.importStartupList |
                        SettingFlags.askSaveIfEcatSettingsChanged |
                        SettingFlags.applyChangesInStartupIfExist |
                        SettingFlags.importAllowedOnlyInPreOpState |
                        SettingFlags.exportOnlyActualChSoEInitCmds;

        // ---------------------------------------- SettingFlags END ---------------------------------
		#region -----  Define -----
        public enum ParamFilter_Set
        {
            /// <summary>
            /// All is -1 so it sits apart from every set: ParamSet0 takes 0 and the rest follow, up
            /// to ParamSet7 = 7, so a set number and "no filter" can never be the same value.
            /// </summary>
            All = -1,
            ParamSet0,
            ParamSet1,
            ParamSet2,
            ParamSet3,
            ParamSet4,
            ParamSet5,
            ParamSet6,
            ParamSet7
        }

        /// <summary>
        /// Uses the same -1 rule as ParamFilter_Set, so the values run from ParamTypeStandard = 0
        /// to ParamTypeCommand = 4.
        /// </summary>
        public enum ParamFilter_Type
        {
            All = -1,
            ParamTypeStandard,
            ParamTypeProduct,
            ParamTypeS21S22,
            ParamTypeP145,
            ParamTypeCommand
        }

        /// <summary>
        /// Unlike the two filters above, the "all" member here is 0, so default(Filter_Mod) is
        /// All_mod, and Read_only ends at 8.
        /// </summary>
        public enum Filter_Mod {
            All_mod = 0,
            Modifiable_in_PreOp,
            Modifiable_in_SafeOp,
            Modifiable_in_Op,
            StandardPar,
            ErrorSetConfig,
            ErrorLoadConfig,
            ErrorImport,
            Read_only
        }


		/// <summary>
		/// Values run from IDN_txt = 0 to Get = 7 in declaration order, so inserting or moving a
		/// member changes the number of every member after it.
		/// </summary>
		private enum Col
		{
            IDN_txt,
			Name,
            Data,
            Unit,
            Startup,
            IDN,
            Comment,
            // the refresh button column
            Get
		}

        /// <summary>
        /// Each member is a distinct power of two, so several can be ORed into one value and tested
        /// with a bitwise AND.
        /// </summary>
        [Flags]
        public enum ConfigViewRowInfo
        {
            Minimum = 1,
            Maximum = 2,
            Name = 4,
            Unit = 8,
            Value = 16,
            Startup = 32,
            /// <summary>
            /// Ready is 1|2|4|8|16|32 = 63. A row has all six parts when (info &amp; Ready) ==
            /// Ready, whereas info == Ready is false as soon as any bit from 64 upward is also set.
            /// </summary>
            Ready = Minimum | Maximum | Name | Unit | Value | Startup,
            // states of a row that the list shows
            outOfRange = 64,
            InitWarning = 128,
            ParInList = 256,
            RefreshVal = 512,
            SetVal = 1024
        }

        /// <summary>
        /// These values are implicit and sequential from ReadFileInfo = 0 to StopReadIdn = 8.
        /// </summary>
        private enum ImportFileReadStates
        {// states of import file XML parser
            ReadFileInfo,
            ReadDriveInfo,
            ReadFileComment,
            ReadDriveParam,
            StartReadIdn,
            ReadSetVal,
            SeekIDNEnd,
            SeekIDNStart,
            StopReadIdn
        }

        /// <summary>
        /// The members are declared in step order: S219 list checks, collecting the copy list,
        /// get/check pairs for the source and then the target list, copy and send, and finally
        /// ErrorState and EndState.
        /// </summary>
        private enum parSetCopyStates
        {
            ChkS219List,
            ChkS219Attr,
            ChkS219Val,
            GetS219Attr,
            CollectCopyList,
            GetSrcListAttr,
            ChkSrcListAttr,
            GetSrcListVal,
            ChkSrcListVal,
            GetTrgListAttr,
            ChkTrgListAttr,
            GetTrgListVal,
            ChkTrgListVal,
            CopyAndSend,
            ErrorState,
            EndState
        }
		#endregion

        #region -----  Delegate Definition -----
        private delegate void FillStartupStatusDelegate(
                        MBDataState pMBState, MBDataHeader pHeader);
        private delegate void MsgBoxDelegate(string mbStr, bool err);
        private delegate void PBarDelegate(int pbValue);
        #endregion
	}

    #region -----  Structure -----
    /// <summary>
    /// State information of a configuration parameter.
    /// </summary>
    public class configParamInfo
    {
        /// <summary>
        /// Import, set-config and load-config each have a separate modified flag and a separate
        /// error flag, so one source's result does not overwrite another's.
        /// </summary>
        bool modifiedImport;
        bool modifiedSetConfig;
        bool modifiedLoadConfig;
        bool errorImport;
        bool errorSetConfig;
        bool errorLoadConfig;
        bool hasSetValue;
        bool haveToSave;
        bool setToSave;
        /// <summary>
        /// Unlike the bool fields, this one gets a chosen start value in the constructor.
        /// </summary>
        DownloadStateType downloadState;

        #region -----  Constructor -----
        /// <summary>
        /// Constructor for configParamInfo
        /// </summary>
        public configParamInfo()
        {
            // For these bool fields, the assignments to false match C#'s default field values. The
            // downloadState line is the only one that picks a specific member, Undefinite,
            // whatever its numeric value is.
            modifiedImport = false;
            modifiedSetConfig = false;
            modifiedLoadConfig = false;
            haveToSave = false;
            setToSave = false;
            hasSetValue = false;
            errorImport = false;
            errorSetConfig = false;
            errorLoadConfig = false;
            downloadState = DownloadStateType.Undefinite;
        }
        #endregion

        #region -----  Properties -----

        /// <summary>
        /// Property to get or set modifiedImport
        /// </summary>
        public bool ModifiedImport { get { return modifiedImport; } set { modifiedImport = value; } }

        /// <summary>
        /// Property to get or set modifiedSetConfig
        /// </summary>
        public bool ModifiedSetConfig { get { return modifiedSetConfig; } set { modifiedSetConfig = value; } }

        /// <summary>
        /// Property to get or set modifiedLoadConfig
        /// </summary>
        public bool ModifiedLoadConfig { get { return modifiedLoadConfig; } set { modifiedLoadConfig = value; } }

        /// <summary>
        /// Property to get or set haveToSave
        /// </summary>
        public bool HaveToSave { get { return haveToSave; } set { haveToSave = value; } }

        /// <summary>
        /// Property to get or set setToSave
        /// </summary>
        public bool SetToSave { get { return setToSave; } set { setToSave = value; } }

        /// <summary>
        /// Property to get or set hasSetValue
        /// </summary>
        public bool HasSetValue { get { return hasSetValue; } set { hasSetValue = value; } }

        /// <summary>
        /// Property to get or set errorImport
        /// </summary>
        public bool ErrorImport { get { return errorImport; } set { errorImport = value; } }

        /// <summary>
        /// Property to get or set errorSetConfig
        /// </summary>
        public bool ErrorSetConfig { get { return errorSetConfig; } set { errorSetConfig = value; } }

        /// <summary>
        /// Property to get or set errorLoadConfig
        /// </summary>
        public bool ErrorLoadConfig { get { return errorLoadConfig; } set { errorLoadConfig = value; } }

        /// <summary>
        /// Property to get or set downloadState
        /// </summary>
        public DownloadStateType DownloadState { get { return downloadState; } set { downloadState = value; } }

        #endregion
    }

    #endregion
}
