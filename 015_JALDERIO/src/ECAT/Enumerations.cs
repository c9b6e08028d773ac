using System;

namespace JALDERIO.ECAT
{

   
    public enum configStates
    {
        idleState,
        dListViewFillState,
        exportState,
        downloadState
    }

    [Flags]
    public enum SettingFlags : uint
    {
        askBeforeImportStartup = 0x00000001,
        askBeforeParameterDownload = 0x00000002,
        showAllProcedureCommands = 0x00000004,
        showAllCommunicationMessgages = 0x00000008,
        exportLegacyTextFormat = 0x00000010,
        exportLegacyTextActualValue = 0x00000020,
        importInitCmdDeleteExisting = 0x00000040,
        skipWriteProtectedDownload = 0x00000080,
        exportDeviceActualValues = 0x00000100,
        exportDeviceStartupList = 0x00000200,
        importFixedInitCmdAsNotFixed = 0x00000400,
        writeProtectedEditWarning = 0x00000800,
        showWarningFixedParOperation = 0x00001000,
        pdoReadsNameTypeFromDevice = 0x00002000,
        applyChangesInStartup = 0x00004000,
        alwaysShowImportWindow = 0x00008000,
        importPDOSettingsToSlave = 0x00010000,
        showDetailedPCA = 0x00020000,
        cancelSuccesfulCommandExec = 0x00040000,
        tryXmlDictIfSDONotSupported = 0x00080000,
        xmlNeverWillBeValidatedToXsd = 0x00100000,
        showAllXmlDictionaryError = 0x00200000,
        coeDelEntryIfValueNotExist = 0x00400000,
        askBeforeSetPDOSettings = 0x00800000,
        importActualParameters = 0x01000000,
        importStartupList = 0x02000000,
        askSaveIfEcatSettingsChanged = 0x04000000,
        applyChangesInStartupIfExist = 0x08000000,
        importAllowedOnlyInPreOpState = 0x10000000,
        exportOnlyActualChSoEInitCmds = 0x20000000,
        saveTextParamsAtEcatSaveConfig = 0x40000000,
        dummyFlagDoNothing = 0x80000000,

    }



    internal enum drvClkState
    {
        Idle,
        getList,
        getDriveID,
        getMotorID,
        waitForCBIndex,
        waitForCBValue,
        showWindow,
        getFileInitCmds,
        delStartup,
        fillStartup,
        parComplete,
        errMessage
    }


    public enum ErrorCode : ushort
    {
        /// <summary>No error (the kernel's answer of GetSlaveNum).</summary>
        MT_IOC_ERR_OK = 0,
        /// <summary>
        /// Starting Command Mode stCmdBusy SRQ String Request 
        /// </summary>
        INITCMDMODERROR = 49100 + 53,
        /// <summary>
        /// Parameter occupied /start-up list/init command list
        /// 解释:无法修改此参数，可能原因：参数被操作、掉线、不可写。
        /// 修改参数过程中，解决办法：等待当前修改过程结束后在进行修改；
        /// 掉线，解决办法：恢复连接；
        /// 不可写，解决办法：无；
        /// </summary>
        PARAMOCCUPIED = 49100 + 54,
        /// <summary>
        /// try/catch error upload configuration
        /// 解释:上传时发生异常，是程序内部错误。
        /// </summary>
        UPLOADCATCH = 49100 + 55,
        /// <summary>
        /// xml invalid value[?]
        /// 解释:导入的价值无效，程序发生异常。
        /// </summary> 
        IMPORTERRVALUE = 49100 + 56,
        /// <summary>
        /// xml no entry found?
        /// 解释:无法插入参数，文件内的名称文本缺失，但文件是合法的。
        /// </summary>			
        IMPORTNOENTRY = 49100 + 57,
        /// <summary>
        /// xml invalid index
        /// 解释:无法插入参数，文件内的索引无效，但文件是合法的。
        /// </summary>
        IMPORTNOINDEX = 49100 + 58,
        /// <summary>
        /// line or filter warning
        /// 解释:导入出现未知错误。
        /// </summary>
        GENERALIMPORTERROR = 49100 + 59,
        /// <summary>
        /// invalid XML document format
        /// 解释:导入的文件格式无效，但文件是合法的。
        /// </summary>
        IMPORTERROR08 = 49100 + 60,
        /// <summary>
        /// invalid text document format
        /// 解释:导入的文件格式无效，但文件是合法的。
        /// </summary>
        IMPORTERROR09 = 49100 + 61,
        /// <summary>
        /// Import failed
        /// 解释:导入失败，文件中没有有效值
        /// </summary>
        IMPORTFAILED = 49100 + 62,
        /// <summary>
        /// value error invalid data at create export Xml
        /// 解释:导出时，导出的值为空
        /// </summary>
        EXPORTVALUEERROR = 49100 + 63,
        /// <summary>
        /// value error getting data at create export Xml?
        /// 解释:导出时,获取值错误
        /// </summary>
        EXPORTGETVALUEERROR = 49100 + 64,
        /// <summary>
        /// value error busy data at create export Xml
        /// 解释:导出时,值错误数据在创建导出Xml
        /// </summary>
        EXPORTVALUEBUSY = 49100 + 65,
        /// <summary>
        /// Import InitCmds unknown bracket open
        /// 解释:导入xml文件时,初始化命令中有未知的括号
        /// </summary>			
        EXPORTINITCMDFOMATERROR = 49100 + 66,
        /// <summary>
        /// Import InitCmds unknown type
        /// 解释:导入xml文件时,初始化命令中有未知类型
        /// </summary>
        EXPORTINITCMDUNKNOWNTYPE = 49100 + 67,
        /// <summary>
        /// export General Error 
        /// 解释:导出时发生未知异常
        /// </summary>
        EXPORTGENERALERROR = 49100 + 68,
        /// <summary>
        /// error occured in import Xml setvalue
        /// 解释:导入xml中设置值时发生异常错误
        /// </summary>
        IMPORTERRORSETVALUE = 49100 + 69,
        /// <summary>
        /// error occured in import Xml array reading
        /// 解释:导入xml阅读数组时发生异常错误
        /// </summary>
        IMPORTERRORARRAY = 49100 + 70,
        /// <summary>
        /// error occured in import Xml array reading
        /// 解释:出导入xml阅读数组时发生异常错误
        /// </summary>
        IMPORTERRORARRAYEX = 49100 + 71,
        /// <summary>
        /// error occured in import Xml business type parameter[s]
        /// 解释:导入xml中导入参数功能类型时发生异常错误
        /// </summary>
        IMPORTSTMACHINEDEFAULT = 49100 + 72,
        /// <summary>
        /// error in import Xml element message howIndex
        /// 解释:导入文件中的索引无效，但文件是合法的
        /// </summary>
        IMPORTINDEXERROR = 49100 + 73,
        /// <summary>
        /// import, unknown transition found
        /// 解释:导入未知转换时发生异常错误
        /// </summary>
        IMPORTERRORUNKNOWNTRANSITION = 49100 + 74,
        /// <summary>
        /// imported file error date not found
        /// 解释:导入的xml文件内值为空
        /// </summary>
        IMPORTERRORNODATA = 49100 + 75,
        /// <summary>
        /// imported file Import error in data member
        /// 解释:导入xml文件中值错误
        /// </summary>
        IMPORTERRORDATASYNTAX = 49100 + 76,
        /// <summary>
        /// imported file error invalid import closing
        /// 解释:导入的文件标记对错误
        /// </summary>
        IMPORTERRORNODATACLOSING = 49100 + 77,
        /// <summary>
        /// Export General Error reading data node from config XML
        /// </summary>
        IMPORTERRORINITCMDCATCH = 49100 + 78,
        /// <summary>
        /// Export error object busy
        /// </summary>
        EXPORTERROROBJECTBUSY = 49100 + 79,
        /// <summary>
        /// Export error entry busy
        /// </summary>
        EXPORTERRORENTRYBUSY = 49100 + 80,
        /// <summary>
        /// Export error unknown entry in Startup list
        /// </summary>
        EXPORTERRORSTARTUPUNKNOWN = 49100 + 81,
        /// <summary>
        /// Export error startup entry error
        /// </summary>
        EXPORTERRORENTRYSTERR = 49100 + 82,
        /// <summary>
        /// Export error in ask request
        /// </summary>
        EXPORTERRORASKREQERR = 49100 + 83,
        /// <summary>
        /// Import error in ask request delete succeed but add failed.
        /// </summary>
        EXPORTERRORASKREQERR2 = 49100 + 84,
        /// <summary>
        /// Export error in run or work request
        /// </summary>
        EXPORTERRORRUNORWORK = 49100 + 85,
        /// <summary>
        /// Export error in run or work request add error
        /// </summary>
        EXPORTERRORRUNORWORK2 = 49100 + 86,
        /// <summary>
        /// Export error info state error
        /// </summary>
        EXPORTERRORINFOSTATEERR = 49100 + 87,
        /// <summary>
        /// Error occured while adding to Startup List
        /// </summary>
        ERRORADDTOSTARTUP = 49100 + 97,
        /// <summary>
        /// Export error in Get by Callback.
        /// coe error cb unknown exportstate
        /// </summary>
        EXPORTERRORCALLBACK = 49100 + 98,
        /// <summary>
        /// Error occured while executing Startup List
        /// </summary>
        INITCMDERROR = 49100 + 99,
        /// <summary>
        /// Ask for permission to add SDO command to Startup List
        /// </summary>
        ERRORADDTOSTARTUPASKREQ = 49100 + 100,
        /// <summary>
        /// No SDO command OD/EoE valid to add to Startup List
        /// </summary>
        ERRORADDTOSTARTUPNOPAR = 49100 + 101,
        /// <summary>
        /// Add SDO command to Startup List from parameterlist not ready
        /// </summary>
        ERRORADDTOSTARTUPNOREADY = 49100 + 102,
        /// <summary>
        /// Ask to overwrite existing SDO command at Startup List
        /// </summary>
        ERROROVERWRITEASKREQ = 49100 + 103,
        /// <summary>
        /// Error changing PDO settings, could not read PDO assignments/PDO mappings
        /// </summary>
        ERRORPDOSETTINGSPDOASSIGN = 49100 + 104,
        /// <summary>
        /// Error changing PDO settings, could not read PDO assignments/PDO mappings
        /// </summary>
        ERRORPDOSETTINGSPDOASSIGN2 = 49100 + 105,
        /// <summary>
        /// Error changing PDO settings, could not read S/P196, S/P197
        /// </summary>
        ERRORPDOSETTINGSPDOMAPPING = 49100 + 106,
        /// <summary>
        /// Error changing PDO settings, could not read S/P196, S/P197
        /// </summary>
        ERRORPDOSETTINGSPDOMAPPING2 = 49100 + 107,
        /// <summary>
        /// Error reading S/P187, S/P188
        /// </summary>
        ERRORPDOSETTINGSS187S188 = 49100 + 108,
        /// <summary>
        /// Ask requet error in copy parameter from drive to startup list
        /// </summary>
        ERRORSTARTUPASKREQERR = 49100 + 109,
        /// <summary>
        /// Exception in copy parameter from drive to startup list,maybe S/188 read Err
        /// </summary>
        ERRORSTARTUPCATCH = 49100 + 110,
        /// <summary>
        /// SoE command parameter null in message
        /// </summary>
        ERRORSOECMDPARNULL = 49100 + 111,
        /// <summary>
        /// Warning! Another command in progress!SoE command ID number is busy,
        /// </summary>
        ERRORSOECMDIDNBUSY = 49100 + 112,
        /// <summary>
        /// Exception while in Initcmd TODO list
        /// </summary>
        STARTUPTODOTRYCATCH = 49100 + 113,
        /// <summary>
        /// initCmdView Catched
        /// </summary>
        STARTUPVIEWCATCH = 49100 + 114,
        /// <summary>
        /// Adding values to Startup List
        /// </summary>
        STARTUPVIEWINITCMDCATCH = 49100 + 115,
        /// <summary>
        /// Appling Startup List
        /// </summary>
        STARTUPVIEWUPCATCH = 49100 + 117,
        /// <summary>
        /// Removing Values from Startup List
        /// </summary>
        STARTUPVIEWDOWMCATCH = 49100 + 118,
        /// <summary>
        /// Satuplist with drive is not available in Offline mode.
        /// </summary>
        STARTUPVIEWMODOFFLINE = 49100 + 119,
        /// <summary>
        /// Parameter #S/P$%d not found. However GUI is not ready to handle it
        /// </summary>
        STARTUPVIEWMODERR1 = 49100 + 120,
        /// <summary>
        /// SOE operation number is not supported
        /// </summary>
        STARTUPVIEWMODERR2 = 49100 + 121,
        /// <summary>
        /// SOE data entry S/P%d is not supported since it has no unit type INT value in it
        /// </summary>
        STARTUPVIEWNOTYPEINT = 49100 + 122,
        /// <summary>
        /// GV conteneta error Cannot set vaule of S/P S/P%xd.
        /// </summary>
        STARTUPVIEWERRORSETDATA = 49100 + 123,
        /// <summary>
        /// Failed to set inital value to S/P %d
        /// </summary>
        STARTUPERRORSETDATA = 49100 + 124,
        /// <summary>
        /// RxD invalid data length in Startup list message
        /// </summary>
        STARTUPINVALIDLEN = 49100 + 125,
        /// <summary>
        /// Unable to add new Startup item
        /// </summary>
        ERRORSTARTUPNEWITEM = 49100 + 142,
        /// <summary>
        /// write STATUS_ERROR
        /// </summary>
        ERRORSTARTUPFILEWRITE = 49100 + 143,
        /// <summary>
        /// Command ignored since protocol number was invalid.
        /// </summary>
        ERRORSTARTUPNOPROT = 49100 + 144,
        /// <summary>
        /// Command ignored since protocol number was invalid.
        /// </summary>
        STARTUPINVALIDPROTOCOL = 49100 + 145,
        /// <summary>
        /// error in text document format!
        /// </summary>
        ERRORFILENAMELOG = 49100 + 146,
        /// <summary>
        /// import of inital command failed (no limits
        /// </summary>
        ERRORIMPORTINITCMD1 = 49100 + 147,
        /// <summary>
        /// import of inital command failed. General error
        /// </summary>
        ERRORIMPORTINITCMD2 = 49100 + 148,
        /// <summary>
        /// error in text document format! no data in at line
        /// </summary>
        ERRORIMPORTNODATA = 49100 + 149,
        /// <summary>
        /// error in import of inital command 
        /// </summary>
        ERRORIMPORTSETDATA = 49100 + 150,
        /// <summary>
        /// Unkonown protocol in initial command raw format!
        /// </summary>
        ERRORINITCMDRAWPROT = 49100 + 151,
        /// <summary>
        /// SOE command 'HH' has wrong format!
        /// </summary>
        ERRORINITCMDHEXSTRING = 49100 + 152,
        /// <summary>
        /// 	try/catch error while checking initial commad list.The list may be destroyed!
        /// </summary>
        ERRORSOEINICMDCATCH = 49100 + 153,
        /// <summary>
        /// error in startup request!
        /// </summary>
        ERRORSTARTUPREQUEST = 49100 + 154,
        /// <summary>
        /// error in binary configuration file!
        /// </summary>
        ERRORBINARYLOADCONFIG = 49100 + 155,
        /// <summary>
        /// error in text document format!
        /// </summary>
        ERRORTEXTIMPORTCONFIG = 49100 + 156,
        /// <summary>
        /// SoE import: error while importing Inital command
        /// </summary>
        ERRSOEERRORIMPORTFILE = 49100 + 157,
        /// <summary>
        /// error in SoE attribute numbers
        /// </summary>
        ERRSOEATTRIBUTEERR = 49100 + 158,
        /// <summary>
        /// SoE import: no value for this operation number in stated SoE service channel
        /// </summary>
        IMPORTSOENOVALUE = 49100 + 159,
        /// <summary>
        /// Error in input value or attribute number
        /// </summary>
        IMPORTERRORVALUEORATTR = 49100 + 160,
        /// <summary>
        /// SoE Import: an try/catch error outside of a main loop in startup list activity
        /// </summary>
        IMPORTERRORSOEOUTERCATCH = 49100 + 161,
        /// <summary>
        /// An try/catch error in IDN download
        /// </summary>
        ERRORDOWNLOADCATCH = 49100 + 162,
        /// <summary>
        /// DownloadStatus Err894 Invalid Stqte SoE Receivde in Work Mode
        /// </summary>
        ERRORSOETABATTRRDY1 = 49100 + 163,
        /// <summary>
        /// Error in Receiving SoE Value.Invalid SOE State recived?
        /// </summary>
        ERRORSOETABATTRRDY2 = 49100 + 164,
        /// <summary>
        /// Operation number %d does not exist in device.The Name Attribute will remain wrong
        /// </summary>
        ERRDOWNLOADNOIDN = 49100 + 165,
        /// <summary>
        /// Error at error from IDN command execuation
        /// </summary>
        IMPORTERRORSETATTRORSETDATA1 = 49100 + 166,
        /// <summary>
        /// Error at error from IDN command execuation
        /// </summary>
        IMPORTERRORSETATTRORSETDATA2 = 49100 + 167,
        /// <summary>
        /// Exception while importing file, maybe Callback is null
        /// </summary>
        ERRORIMPORTCLICKCATCH = 49100 + 168,
        /// <summary>
        /// Exception while importing file
        /// </summary>
        ERRORIMPORTTEMP = 49100 + 169,
        /// <summary>
        /// Legacy version text File import Stopped => Error Value list null
        /// </summary>
        ERRORLEGACYIMPORTNULL = 49100 + 170,
        /// <summary>
        /// IO Error writing control bits in S/P18.
        /// </summary>
        STARTUPERRORCHECKS18S18 = 49100 + 171,
        /// <summary>
        /// ERR testing active Startup list (after write to S/P18). Get Startup list
        /// </summary>
        STARTUPCHECKGETIDNLIST = 49100 + 172,
        /// <summary>
        /// Testing active Startup list state after write to S/P18. Get Startup list IDN failed
        /// </summary>
        STARTUPCHECKGETIDNLISTS18 = 49100 + 173,
        /// <summary>
        /// After test of active Startup list, State could not be defined: S/P18: StartupActive=0x%x StartupFinished=ox%x
        /// </summary>
        STARTUPCHECKS18STATERROR = 49100 + 174,
        /// <summary>
        /// Error testing PreFetch tuning flags. Get error register
        /// </summary>
        STARTUPCHECKGETIDNLISTS19 = 49100 + 175,
        /// <summary>
        /// After test of PreFetch flags, flags are 'Pending'. PreFetchError bit is 0x%x flags S/P19: fMainsActive=%x fTarget=%d
        /// </summary>
        STARTUPCHECKS19STATERROR = 49100 + 176,
        /// <summary>
        /// Error while getting or setting parameter Listst
        /// </summary>
        STARTUPCHECKCALLBACKERROR1 = 49100 + 177,
        /// <summary>
        /// Error in executing SDO request. Error=%d DT=%d CallbackState=%d
        /// </summary>
        STARTUPCHECKCALLBACKERROR2 = 49100 + 178,
        /// <summary>
        /// Error in sending SDO Command request in Startup. Sent=%d Error code=%d
        /// </summary>
        STARTUPCHECKERRORASKREQ = 49100 + 179,
        /// <summary>
        /// Error in sending SDO Command request in Startup. Res(Read Write)=%d
        /// </summary>
        STARTUPCHECKERRORREADWRITE = 49100 + 180,
        /// <summary>
        /// Error in sending SDO Command request in Startup.SendReq(Startup)=%d
        /// </summary>
        STARTUPCHECKERRORASKREQSTARTUP = 49100 + 181,
        /// <summary>
        /// Error in sending SDO Command request in startup messegge. Len=%d Data type=%d
        /// </summary>
        STARTUPCHECKERRORVALUERR = 49100 + 182,
        /// <summary>
        /// Error in sending SDO Command for getting SoE parameters
        /// </summary>
        STARTUPCHECKERRORGETSOEPAR = 49100 + 183,
        /// <summary>
        /// No Mailbox received in 2.5 seconds!
        /// </summary>
        STARTUPCHECKMAILREQERROR = 49100 + 184,
        /// <summary>
        /// Unknown error in checking status. "fMailBoxReceived=%d"
        /// </summary>
        STATEDEFAULTERROR = 49100 + 185,
        /// <summary>
        /// Mailbox receiving error or not mail box has been received! Mailbox read error=0x3, dt=%d
        /// </summary>
        STARTUPCHECKMAILNOTREADY = 49100 + 186,
        /// <summary>
        /// Another callback in progress. CancelCallback ProcID=26, state=1
        /// </summary>
        STARTUPCHECKWRNGCLLBKST = 49100 + 187,
        /// <summary>
        /// SA replace format failed, Configuration?
        /// </summary>
        PDOONLINEDATAFORMATCATCH = 49100 + 188,
        /// <summary>
        /// CoE Refresh PDO parameters: Can not upload SoE configuration. Syntax!
        /// </summary>
        PDOONLINESOEOUTERCATCH = 49100 + 189,
        /// <summary>
        /// CoE Refresh PDO parameters: Can not upload CoE Object Dictionary. try/catch!
        /// </summary>
        PDOONLINECOEOUTERCATCH = 49100 + 190,
        /// <summary>
        /// SoE ID Numbers are not avilable, maybe device does not support SoE
        /// </summary>
        PDOONLINESOEIDNCATCH = 49100 + 191,
        /// <summary>
        /// SoE Errror during call SoE attributes: no valid name or unit written
        /// </summary>
        PDOONLINESOENOATTRERROR = 49100 + 192,
        /// <summary>
        /// SoE S-17.list not available
        /// </summary>
        PDOONLINESOENOS17LIST = 49100 + 193,
        /// <summary>
        /// CoE Refresh PDO parameters: Can not simple SoE call.!
        /// </summary>
        PDOONLINESIMPLESLVCATCH = 49100 + 194,
        /// <summary>
        /// SM/FMMU PDO Assignment upload is not supported, device. will use 'standard' format!
        /// </summary>
        PDOONLINEFMMUSMPDOCATCH = 49100 + 195,
        /// <summary>
        /// onlineRefreshSoECoEattributes error
        /// </summary>
        PDOONLINESOECOEREFRESHCATCH = 49100 + 196,
        /// <summary>
        /// 'onlineRefreshPDOParameterForSimpleCan error
        /// </summary>
        PDOONLINESIMPLEREFRESHCATCH = 49100 + 197,
        /// <summary>
        /// onlineRefillSimpleCanPDOs error
        /// </summary>
        PDOONLINESIMPLEREFILLCATCH = 49100 + 198,
        /// <summary>
        /// onlineRefillCoESoEPDOs error
        /// </summary>
        PDOONLINECOESOEREFILLCATCH = 49100 + 199,
        /// <summary>
        /// Error while 'SoE destroy' attribute tab" change
        /// </summary>
        ERRORSOETABMODIFYCATCH = 49100 + 200,
        /// <summary>
        /// CoE error while 'Add to Startup List'. Maybe OD is not available?
        /// </summary>
        ERRORCOEADDTOSTARTUPCATCH = 49100 + 201,
        /// <summary>
        /// Error while 'CoE expert tab' change
        /// </summary>
        ERRORCOETABMODIFYCATCH = 49100 + 202,
        /// <summary>
        /// Download PDO settings.Could not request PDO assignment tabs
        /// </summary>
        PDOONLINECOEERROR1 = 49100 + 209,
        /// <summary>
        /// Error 'acCoEDetailsPDOMapping_Update'. 0x%x not known PDO index in OD or EEPROM
        /// </summary>
        PDOONLINECOEERROR2 = 49100 + 203,
        /// <summary>
        /// Error while CoE PDO refresh: can not refresh subindices
        /// </summary>
        PDOONLINECOEERROR3 = 49100 + 204,
        /// <summary>
        /// No OD list for CoE SDO query
        /// </summary>
        PDOONLINECOEERRORNOODLIST = 49100 + 205,
        /// <summary>
        /// Exception in check Hex start.Wrong text format?
        /// </summary>
        PDOONLINECOEHEXMODCATCH = 49100 + 206,
        /// <summary>
        /// Different bit lengths (0x%x, 0x%x) for data on CoE onlineRefreshPDOsubindices
        /// </summary>
        PDOONLINECOEDIFFERENTBITLEN = 49100 + 207,
        /// <summary>
        /// Bit size of data exceeds bounderies (0x%x > 0x%x). PDO can not be refreshed on CoE onlineRefreshPDOsubindices
        /// </summary>
        PDOONLINEBITBORDERERR = 49100 + 208,
        /// <summary>
        /// CoE error while acImportRefreshPDOsubindices. OD error
        /// </summary>
        PDOONLINEINDEXIDNATTRCATCH = 49100 + 210,
        /// <summary>
        /// CoE Only. Error, can not read the Index IDN number
        /// </summary>
        PDOONLINEINDEXIDNNANECATCH = 49100 + 211,
        /// <summary>
        /// Can not seek behind the current stream
        /// </summary>
        STARTUPSEEKCATCH = 49100 + 212,
        /// <summary>
        /// Import error: The config xml file contains multiple files
        /// </summary>
        STARTUPSEEKMULTIPLEFILE = 49100 + 213,
        /// <summary>
        /// PC and Drive position are up and running states
        /// </summary>
        STARTUPPCIUPCATCH = 49100 + 214,
        /// <summary>
        /// Error in add attribute section tab
        /// </summary>
        PDOSETTINGSADDCATCH1 = 49100 + 215,
        /// <summary>
        /// Error in Satrt up list add
        /// </summary>
        PDOSETTINGSADDCATCH2 = 49100 + 216,
        /// <summary>
        /// Error in Update Object dictionary display
        /// </summary>
        OBJECTDICTIONARYCATCH = 49100 + 217,
        /// <summary>
        /// CoE error unknown object during OD info update
        /// </summary>
        OBJECTDICTIONARYERRNOOBJ = 49100 + 218,
        /// <summary>
        /// OD opateion ID number failed. Maybe not available in device
        /// </summary>
        OBJECTDICTIONARYAVAILABLECATCH = 49100 + 219,
        /// <summary>
        /// Update SoE attributes parameters from drive failed! Ask Req FAILED
        /// </summary>
        ERRORSOETABWRITEASKREQ = 49100 + 234,
        /// <summary>
        /// Command: copy now S-(section number) from drive 1 to drive number 2. Ask request FAILED
        /// </summary>
        ERRORSOESETCOPYASKREQ = 49100 + 235,
        /// <summary>
        /// Error in copy SoE set. Could not set data settings
        /// </summary>
        ERRORSOESETCOPYSETDATA = 49100 + 220,
        /// <summary>
        /// Error in download values web access MOD settings
        /// </summary>
        ERRORSOESETCOPYDOWNLOADERR = 49100 + 221,
        /// <summary>
        /// Error setSoESetCopy DM_SETTINGS create modCOPY
        /// </summary>
        ERRORSOESETCOPYMODCREATE = 49100 + 222,
        /// <summary>
        /// Error setSoESetCopy: no value at source Axis_SoE_Parameters_setList
        /// </summary>
        ERRORSOESETCOPYSRCNOVALUE = 49100 + 223,
        /// <summary>
        /// Error setSoESetCopy: bad state: IDN. State=030 (destination axis)
        /// </summary>
        ERRORSOESETCOPYIDNSTATEERR = 49100 + 224,
        /// <summary>
        /// importSetAttributes invalid protocol: 
        /// </summary>
        ERRORIMPORTINVALIDPROTOCOL = 49100 + 225,
        /// <summary>
        /// Text file format Value text must contatin
        /// </summary>
        ERRORIMPORTTEXTFALSE = 49100 + 226,
        /// <summary>
        /// EcatConfig importDriveParameters command parameter is null
        /// </summary>
        ECATCONFIGPARAMNULL = 49100 + 227,
        ERRORCOEETYNOTEXIST = 49100 + 228,
        PARAMCOMPAREUNKNOWNPROT = 49100 + 229,
        /// <summary>
        /// Export Error while reading CoE PDO Assignment
        /// </summary>
        EXPORTERROROUTERCATCH = 49100 + 230,
        /// <summary>
        /// Error 'CoE importConfigPanelFromXmlCoE PDO Assignment'. Can not initialize Startup list. No SDO commands qin Panel list?
        /// </summary>
        PARAMCOMPAREINITCMDERR1 = 49100 + 231,
        /// <summary>
        /// Exception in Error 'CoE importConfigPanelFromXmlCoE PDO Assignment'. Can not initialize Startup list
        /// </summary>
        PARAMCOMPAREINITCMDERR2 = 49100 + 232,
        /// <summary>
        /// no channel specified (not 1 or 2)?
        /// </summary>
        STARTUPCHANNELINVALIDCH = 49100 + 233,
        /// <summary>
        /// Back up and driveRestore state error
        /// </summary>
        DRIVEBACKUPCHECKFAILED = 49100 + 314,
        /// <summary>
        /// Eeprom incomplete data block
        /// </summary>
        EEPROMPADDINGLETEPS = 49100 + 443,
        /// <summary>
        /// Invalid write access to protected area
        /// </summary>
        EEPROMERRINVALIDACCESS = 49100 + 444,
        /// <summary>
        /// parameter null in  Copy slave Setting
        /// </summary>
        COPYSLAVESETTINGNULL = 49100 + 445,
        /// <summary>
        /// try/catch Error while request SoE Status.
        /// </summary>
        EXPORTERROROBJECTSTERR = 49100 + 446,
        /// <summary>
        /// Export Error. OD or SoE list is busy or error state received.
        /// </summary>
        EXPORTERROROBJBUSYORERR = 49100 + 447,
        /// <summary>
        /// SMHasExited error while uploading PDO setting
        /// </summary>
        PDOUPLOADSMHASEXITED = 49100 + 448,
        /// <summary>
        /// Check Settings error.Port not open.
        /// </summary>
        DIAGCHECKPORTERROR = 49100 + 449,
        /// <summary>
        /// Error on clearing error counters.
        /// </summary>
        DIAGERRCOUNTERCLEARERR = 49100 + 450,
        /// <summary>
        /// Error! XML group type missing from groups
        /// </summary>
        XMLGROUPTYPEMISSINGFROMGROUPS = 49100 + 451,
        /// <summary>
        /// Drive password failed to save.
        /// </summary>
        DRIVESETTINGPASSFAILED = 49100 + 452,
        /// <summary>
        /// There are several drives at this address.
        /// </summary>
        DRIVEDESCRIPTIONERROR = 49100 + 453,
        /// <summary>
        /// Drive password does not match the one in the drive.
        /// </summary>
        DRIVESAVECOMMANDERROR = 49100 + 454,
        /// <summary>
        /// Drive Communication error.
        /// </summary>
        DRIVESAVECOMMANDFAILED = 49100 + 455,
    }


    public enum GetLists
    {
        stNop = 0,
        stStart,
        stCheckLists,
        stWaitResp,
        stGetNextList,
        stEnd
    }

    public enum GetP145
    {
        stNop= 0,
        stCheckP145,
        stGetP145List,
        stCheckVals
    }

    public enum GetS18S19
    {
        stNop = 0,
        stChkS18S19,
        stChkS18Resp,
        stChkS19Req,
        stChkS19Resp
    }

    public enum GetS21S22
    {
        stNop = 0,
        stCheckS21,
        stGetS21List,
        stCheckS22,
        stGetS22List,
        stCheckVals
    }

    public enum ImportStates
    {
        stNop = 0,
        stWaitPreOp,
        stDoDownload,
        stChkDownload,
        stReady
        
    }
    public enum exportStatesCoE
    {
        stExpIdle,
        stExpInitCmdGet,
        stExpInitCmdWait,
        stExpInitCmdCheck,
        stExpInitCmdErr,
        stExpInitCmdCBErr,
        stExpParGet,
        stExpParGetCoE,
        stExpParGetCoEClear,
        stExportGetDictInfo,
        stExpParGetCoEValue,
        stExpParGetCoECheck,
        stExpErrorState,
        stExpParGetSoE,
        stExpParGetSoEValue,
        stExportErrorState,
        stExpParCheck,
        stExpFileWrite,
        stExpObjDescrGet,
        stExpEtyDescrGet,
        stExpEtyDescrChk,
        stExpEtyValueGet,
        stExpEtyValueChk
    }
    public enum exportStatesSoE
    {
        stIdle,
        stInitCmdGet,
        stInitCmdWait,
        stInitCmdCheck,
        stParGetCheck,
        stParGetValue,
        stParGetValueCheck,
        stParGetName,
        stParGetNameCheck,
        stParGetUnit,
        stParGetUnitCheck,
        stParGetMinMax,
        stParGetMinMaxCheck,
        stParGetComplete,
        stParGetError        


    }
}
