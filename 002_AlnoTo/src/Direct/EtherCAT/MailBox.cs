using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace AlnoTo.Direct.EtherCAT
{
    /// <summary>
    /// Class for managing ECAT mailbox communication functionalities.
    /// </summary>
    public class MailBox
    {
        /// <summary>
        /// Describes information on mailbox state - is information on execution.
        /// </summary>
        public enum MBDataState : byte
        {
            ///<summary>Mailbox is ready for new transmission.</summary> 
            MBDataSt_Rdy = 1,                           //Mailbox je pripravena k novemu prenosu
            ///<summary>Mailbox is executing some transmission process.</summary> 
            MBDataSt_Work,                               //Mailbox opravlja z rangiranim prenosom oz je prenos ze zacel
            ///<summary>Mailbox waits for internal data read.</summary> 
            MBDataSt_WaitForRead,                               //Mailbox caka na interno branje podatkov (data)
            ///<summary>Mailbox waits for internal data write.</summary> 
            MBDataSt_WaitForWrite,                               //Mailbox caka na interen write podatkov (data)
            ///<summary>Error - Send timeout.</summary> 
            MBDataSt_SendTimeout,                           //Mailbox error: prenosni Timeout, masterju ni bilo pripravljenega na odgovor dovolj dolgo casa
            ///<summary>Error - Read timeout.</summary> 
            MBDataSt_ReadTimeout,                          //Mailbox error: Timeout na prejemu paketa - ni prisel v predvidenem casu, medium nima povezave oz ECAT odzivanja?
            ///<summary>SoE Error Response.</summary> 
            MBDataSt_SoEError,                          //Napaka SoE ovojnice prejetega telegrama			
            ///<summary>Wrong Mailbox command.</summary> 
            MBDataSt_InitCmdErr,           //Mailbox error / sporocilo o neveljavnem mailboxCmd-ju; neka interna opcija je prisla, ki je napacna - odgovor na read
            ///<summary>Wrong data.</summary> 
            MBDataSt_DataErr,               //Mailbox error / sporocilo o neveljavnih podatkih v cmd-ju; neka interna opcija od master-ja je prisla, ki je napacna - odgovor na read
            ///<summary>Wrong Mailbox Header.</summary> 
            MBDataSt_MBHeadErr,            //Mailbox error / Neveljaven Header 
            ///<summary>Connection error.</summary> 
            MBDataSt_ConErr,               //Mailbox error / Connection error - medium isn't prepared...
            ///<summary>Device Shut-Down Error</summary> 
            MBDataSt_DevShutErr,           //Mailbox error / Device in error state ShutDown
            ///<summary>Init error.</summary> 
            MBDataSt_InitErr,               //Mailbox error / init error
            ///<summary>Not ready.</summary> 
            MBDataSt_NotRdy,               //Mailbox error / klic na tudi pri TimeOut-u... hard error, lahko tudi mail header ne deluje bit normalno...
            ///<summary>Parameter error.</summary> 
            MBDataSt_ParErr,               //Napaka protokola znotraj Mailbox
            ///<summary>Init mail running state.</summary> 
            MBDataSt_InitProcRun,           //Stanje - tece proces mailbox-a
            ///<summary>Response error - SDO Abbort.</summary> 
            MBDataSt_RespSDOAbort,          //Odgovor na prejeti mailBox packet - SDO Abord
            ///<summary>Response error - Invalid Data.</summary> 
            MBDataSt_RespInvData,           //Odgovor na prejeti mailBox packet - Invalid Data
            ///<summary>Response error - Data length.</summary> 
            MBDataSt_RespLenErr,            //Odgovor na prejeti mailBox packet - Length error
            ///<summary>Response errror - Protocol error.</summary> 
            MBDataSt_RespProtErr,           //Odgovor na prejeti mailBox packet - Protocol error
            ///<summary>Response error - Invalid Index.</summary> 
            MBDataSt_RespInvIndex,          //Odgovor na prejeti mailBox packet - Invalid Index - neznan index/subindex
            ///<summary>Response error - Invalid segment toggle.</summary> 
            MBDataSt_RespInvSegTog,         //Odgovor na prejeti mailBox packet - Invalid segment toggle
            ///<summary>Response error - Abort.</summary> 
            MBDataSt_RespInfoAbort,         //Odgovor na prejeti mailBox packet - MailBox abort
            ///<summary>Response error - MB frag error.</summary> 
            MBDataSt_RespInfoFragEr,        //Odgovor na prejeti mailBox packet - fetal Fragment error
            ///<summary>Send packet error.</summary> 
            MBDataSt_MBSendErr,             //ERROR - send packet
            ///<summary>Read packet error.</summary> 
            MBDataSt_MBReadErr,             //ERROR - read packet
            ///<summary>Error reply.</summary> 
            MBDataSt_MBErrReply,             //Prejet odgovor z napako - okvirno za check
            ///<summary>Packet with emergency was transmitted.</summary> 
            MBDataSt_EmergencyReq,          //> Zavrnjen odgovor, ker je na zelo high prioritetni kanal transmitan EMergency packet...
        };

        ///<summary>MailBox header result.</summary> 
        public enum MBDataRes : byte
        {
            ///<summary>Ok.</summary>
            MBDataRes_OK = 1,           //MailBox izvedba je bila sprejeta ok...
            ///<summary>Memory error.</summary> 
            MBDataRes_MemErr,            //MailBox napaka neke vrste pomnilnika
            ///<summary>Parameter error.</summary> 
            MBDataRes_ParErr,           //MailBox napaka neke vrste pri parametru - npr prevelik dolzinski parameter, pomnilniska napaka...
            ///<summary>Processing mailbox</summary>
            MSDataRes_ProcRun,          //Predhodna MailBox akcija se izvajanja / v procesu je
            ///<summary>Invalid mailbox write.</summary> 
            MSDataRes_InvWrite,         //cmd-ju k mailbox ni mogoce strezati s write-om
            ///<summary>Invalid mailbox read.</summary> 
            MSDataRes_InvRead,          //cmd-ju k mailbox ni mogoce strezati s read-om
            ///<summary>CmdReady</summary> 
            MBDataRes_CmdRdy = 10,      //Prejel cmd, da protokol in obdelava je mozna...
            ///<summary>MB not ready.</summary> 
            MBDataRes_NotRdy = 14,      //MailBox cross-osnova ni pripravljena, funkcija se na zove...
        };

        ///<summary>Type of request.</summary> 
        public enum MailRequest : byte
        {
            ///<summary>Normal request</summary> 
            MailReq_Normal = 0,
            ///<summary>New request which is always executed</summary> 
            MailReq_NewAlwaysInitCmd,
            ///<summary>Request for getting data</summary> 
            MailReq_GetInitCmd,
            ///<summary>Modify existing request</summary> 
            MailReq_ModExistInitCmd,
            ///<summary>Delete selected request</summary> 
            MailReq_DelInitCmd,
            ///<summary>Delete all requests</summary> 
            MailReq_DellAllInitCmd,
            ///<summary>Save requests data</summary> 
            MailReq_SaveInitCmd,
            ///<summary>DownLoad request data</summary> 
            MailReq_DownLoadInitCmd,
            ///<summary>Move request up</summary> 
            MailReq_MovUpInitCmd,
            ///<summary>Move request down</summary> 
            MailReq_MovDwnInitCmd,
            ///<summary>Load requests from file.</summary> 
            MailReq_LoadInitCmd,
            ///<summary>Create new request.</summary> 
            MailReq_ModCreateInitCmd,
            ///<summary>Delete all fix requests</summary> 
            MailReq_DellAllFixInitCmd = 18,
            ///<summary>Delete all user requests</summary> 
            MailReq_DelAllUserInitCmd,
            ///<summary>General request</summary> 
            MailReq_GeneralDispRequest,
            ///<summary>Get request list index</summary> 
            MailReq_GetInitCmdListIndex,
            ///<summary>Delete all SoE challenge requests</summary> 
            MailReq_DelAllSoEChInitCmd,
            ///<summary>Slave reset (init state)</summary> 
            MailReq_Reset = 99
        };


        /// <summary >ECAT header pri mbx packetih</summary>
        /// <remarks>DB_MBdataHeader</remarks>
        public struct MBDataHeader
        {
            /// <summary>0:Interni, 1:NoWait: ignOpcode...,</summary>
            public byte Service;
            /// <summary>ECAT OpCode - ime ubrane opcode je enako kot v Private MBC uABI-ju</summary>
            public byte OpCode;
            /// <summary>CANopenlike-index</summary>
            public ushort Index;
            /// <summary>CANopenlike-subindex</summary>
            public byte SubIndex;
            /// <summary>Flag je pri write-u pri istih opcodi-ji drugace interpretiran kot pri read-u</summary>
            public byte Flag;

            /// <summary>Mail type - zaradi spleta lahko pri prejemu tipa drugacnega kot je predviden pride do Emergency sr.  </summary>
            /// <remarks>pri send-anju je tip nebistven, pri read-anju se tip preveri, da se ali odda en tip drug tip null...</remarks>
            public byte MailType;

            /// <summary>Rezervirano (edicija oz ECAT verzija)</summary>
            public byte ExtraFlag;
            /// <summary>Seznam index-ov...</summary>
            public ushort ListIndex;
        };


        /// <summary >Za ugotavljanje napake MailBox-a pri delu z COE oz CAN objektno odslikavo...</summary>
        public struct MBErrorSt
        {
            /// <summary>Cas kdaj je napaka bila znana...</summary>
            public ulong Time;
            /// <summary>Cetrta enota ucinkovanja - interni, noretry..., </summary>
            public byte Service;
            /// <summary>First Unit-Index pri DriveSignals</summary>
            public byte OpCode;

            /// <summary>Second Unit-Index pri DriveSignals</summary>
            public ushort Index;
            /// <summary>MSB - Direction; LSB-SUBID / First Var-Index pri DriveSignals</summary>
            public byte SubIndex;

            /// <summary>Varservice lahko uporabi druge parametre v istem kanalu / Second Var-Index pri DriveSignals</summary>
            public byte Flag;

            /// <summary>Posamezni packet glede na zacetni index ugotovljamo,da kateri MB je poizkodovan; 
            /// za razbiranje potrebuj mbx header do AbortCode-a...
            /// ta informacija je v praksi mocnejsa od MBDataState-a
            /// <seealso cref="MBDataState">MBDataState Type</seealso></summary>
            public MailTypes MailType;
            /// <summary>Vsebuje se informacije, ki jih lahko tudi vsebuje MClave partabele,
            /// tuki so pa z ugotavljano na lokalnem okolju...
            /// <seealso cref="MBDataState">MBDataState Type</seealso></summary>
            public MBDataState Type;
            /// <summary>Kar jo je med branjem prejel slave...</summary>
            public ulong AbortCode;
        };




        /// <summary >Describes type of mail box message</summary>
        public enum MailTypes : byte
        {
            /// <summary>Not supported</summary>
            ECT_MBXPROT_NOTSUP = 0x00,
            /// <summary>ADS over EtherCAT (routed client/server)</summary>
            ECT_MBXPROT_AOE = 0x01,   
            /// <summary>Ethernet pri MBX protocolu</summary>
            ECT_MBXPROT_EOE = 0x02,
            /// <summary>CANopen over EtherCAT</summary>
            ECT_MBXPROT_COE = 0x03,
            /// <summary>File transfer over EtherCAT</summary>
            ECT_MBXPROT_FOE = 0x04,
            /// <summary>Servo profile over EtherCAT</summary>
            ECT_MBXPROT_SOE = 0x05,
            /// <summary>Vendor specific over EtherCAT</summary>
            ECT_MBXPROT_VOE = 0xF,
            /// <summary>User defined</summary>
            ECT_MBXPROT_VELRETOR = 0x1F
        };

        /// <summary>
        /// Izvede SVC ali COE dostop... Static funkcija, ki spopade izpolnitev mailbox-a, oz kopiranje v mailbox-a.
        /// Na zunaj se ta funkcija ne sme uporabljati, kot del se pa uporablja pri metodah - posebnih funkcij.
        /// Differenco definira bit0</summary>
        /// <returns>MailBox izvedba je bila sprejeta ok...</returns>
        /// <param name="iSlId">SLAVE ID</param>
        /// <param name="iType">Protokol, COE, SOE, Vendor ki se uporablja</param>
        /// <param name="iReq">Tip requesta za mailBox oz specificiran bit9 na odziv</param>
        /// <param name="iHead">MailBox header, ki se prenaša</param>
        /// <param name="iDataSize">datasize</param>
        public static MBDataRes DispNewRequest(int iSlId, MailTypes iType, MailRequest iReq, ref MBDataHeader iHead, uint iDataSize)
        {
            return MailBoxSerialize.DispNewRequest(iSlId, iType, iReq, ref iHead, iDataSize);
        }

        //Prebere stanje Mailbox-a in zbrano mailbox vsebino
        /// <summary>
        /// Prebere stanje mailbox-a in informacije tekoce mailbox akcije.
        /// <seealso cref="MailBox.MBDataHeader">definicija za MBDataHeader - all</seealso>
        /// </summary>
        /// <returns> iReadStateResult; MailBox stanje</returns>
        /// <param name="iSlId">Slave ID</param>
        /// <param name="oHead">MailBox header</param>
        /// <param name="oDataSize">Dolzina podatkov</param>
        public static MBDataState DispReadHeader(int iSlId, ref MBDataHeader oHead, ref uint oDataSize)
        {
            return MailBoxSerialize.DispReadHeader(iSlId, ref oHead, ref oDataSize);
        }

        /// <summary>
        /// Vpise data v mailbox saj sam ne steje dataSize, v funkciji je ze overlow podatkov implementiran...
        /// <see cref="DispNewRequest(int, MailTypes, MailRequest, ref MBDataHeader, uint)">MailBoxRequest(MailTypes iType, MailRequest iReq, uint iDataSize)</see>
        /// definicija poizvedene strukture podatkov deluje v tandemu s tem readom oz writom...
        /// </summary>
        /// <returns>MB rezultat za write proceduro</returns>
        /// <param name="iSlId">SLAVE ID</param>
        /// <param name="iData">Podatki</param>
        /// <param name="iStartIndex">index v iData kje se mailbox-a vpise array; Komaj na prvem vpisu je mozno spreminjati to vrednost.</param>
        /// <param name="iDataWrSize">Dejansko je v iData arrayu se vecja vrednost podatkov - tudi drugih...; v mailbox se vpise toliko elemnetov</param>
        public static MBDataRes DispWriteData(int iSlId, byte[] iData, int iStartIndex, ushort iDataWrSize)
        {
            return MailBoxSerialize.DispWriteData(iSlId, iData, iStartIndex, iDataWrSize);
        }

        /// <summary>
        /// Prebere podatke iz mailbox-a.
        /// </summary>
        /// <returns>MB rezultat za read proceduro</returns>
        /// <param name="iSlId">Slave ID</param>
        /// <param name="oData">Podatki</param>
        /// <param name="iSizeMax">Maksimalna velikost kazalcema oData </param>
        /// <param name="oDataWrSize">Koliko elemntov je v mailBoxu bilo prejetih...</param>
        public static MBDataRes DispReadData(int iSlId, ref byte[] oData, uint iSizeMax, ref uint oDataWrSize)
        {
            return MailBoxSerialize.DispReadData(iSlId, ref oData, iSizeMax, ref oDataWrSize);
        }

        /// <summary>
        /// Vrne stanje neke mailbox akcije, ki jo lahko detektirajo brisati oz ... je bil uspesen
        /// Metodo je primerno klicati v read na omemboro starost-prekup objektov z
        /// <see cref="MailBox"></see>
        /// </summary>
        /// <returns>Stanje mailbox-a</returns>
        /// <param name="iSlId">Slave ID</param>
        /// <param name="oWorkRate">Koliko od skupnega seznama requestov je ze obdelanih...</param>
        /// <param name="oDataRdSize">Velikost podatkov v mailBoxih; 0x00 - brez podatkov; positive- nekaj podatkov je v mailBoxih</param>
        /// <param name="oDataWrSize">Velikost praznega prostora v mailBoxu</param>
        /// <param name="oErrorCode">Zadnja ErrorCode napaka do rocnega nastopa clear-a; req z dilo...</param>
        public static MBDataState DispGetMBState(int iSlId, ref byte oWorkRate, ref uint oDataRdSize, ref uint oDataWrSize, ref uint oErrorCode)
        {
            return MailBoxSerialize.DispGetMBState(iSlId, ref oWorkRate, ref oDataRdSize, ref oDataWrSize, ref oErrorCode);
        }

        /// <summary>Procedura za prebiranje zacasnega mem bufferja, ki je dosegljiv samo za brsati... Mem buffer lahko brises...</summary>
        /// <example>
        ///    MBErrorSt _iErrSt,_oErrSt;
        ///    byte _MBError = GetSlMBError(_iErrorIdx, ref _oErrSt, iErSt.Length); // Clear MBError buffer of salve...
        ///    & opciono se prenasa _iErrorIdx do vrednosti, ki ni vec veljavna or-wize...
        /// </example>
        /// <returns> TRUE == Dostop do potrebnih failov je bil ok...</returns>
        /// <param name="iSlaveIdx">SlaveID</param>
        /// <param name="oError">Struktura, kjer nahajajo informacije o napaki</param>
        /// <param name="iErrorIdx">iErrorIdx</param>
        public static byte GetSlMBError(int iSlaveIdx, ref MBErrorSt oError, uint iErrorIdx)
        {
            return MailBoxSerialize.GetSlMBError(iSlaveIdx, ref oError, iErrorIdx);
        }

        /// <summary>Send the eByte data in mailbox to Slave
        /// Implemented and treated as CAN addressing</summary>
        /// <param name="data">array of data</param>
        /// <param name="slidx">slave addr</param>
        /// <param name="len">Lenght of data in bytes</param>
        /// <param name="mailType">mail type - CoE, SoE, etc</param>
        /// <returns> 0 if packet is sent and ok, -1 on error</returns>
        public static byte ECatMailRq(ref byte[] data, int slidx, int len, byte mailType)
        {
            return MailBoxSerialize.ECatMailRq(ref data, slidx, len, mailType);
        }

        /// <summary>
        /// Read mailbox
        /// 
        /// Example A) ScanCoE
        /// int _state= ucState.MBDataSt_WaitForRead;
        /// byte[] _buffer= new byte[512];
        /// while(AlnoTo.Direct.EtherCAT.MailBox.ECatMailRead(ref _buffer,ref _state,512,iSlvIdx) == 0x00){
        ///     if( _state == MBDataSt_WaitForRead) { // Intermediate packet are not read...
        ///         _state= MBDataSt_Rdy; //  We must inform the system that the last packet was realy really read...
        ///         continue; 
        ///     };
        ///     if( _state != MBDataSt_Rdy ) { break; }; // ERROR 
        ///     break; // packet were succesfully read...
        /// };
        /// // decode the COE COmmand...
        /// if( _buffer[3] <= 0x02 ) {
        /// } else if( _buffer[0] /*LowByte(CoEHead)*/ == 0x83 ) { /* Cleanup after SDO transmision on CoE is done, to preapre for next transmission...*/ }
        /// else{ // take care about abort request from slave...
        /// };
        /// 
        /// 
        /// Example B) Read SDO
        /// int _state= ucState.MBDataSt_WaitForRead;
        /// byte[] _buffer= new byte[512];
        /// while(AlnoTo.Direct.EtherCAT.MailBox.ECatMailRead(ref _buffer,ref _state,512,iSlvIdx) == 0x00){
        /// }
        /// 
        /// </summary>
        /// <param name="data">Returned data</param>
        /// <param name="state">State of the mailbox - do you already have data from slave</param>
        /// <param name="len">Length of read mailbox data from packet reply</param>
        /// <param name="slidx">Slave Id</param>
        /// <returns>-1 on error, else: 0</returns>
        public static byte ECatMailRead(ref byte[] data, ref int state, int len, int slidx)
        {
            return MailBoxSerialize.ECatMailRead(ref data, ref state, len, slidx);
        }

        /// <summary>
        /// Resets all mailbox request to init state... 
        /// First each mailbox is free, than it is put into init state...
        /// </summary>
        public static void ECatRstMail()
        {
            MailBoxSerialize.ECatRstMail();
        }

        /// <summary>
        /// Read SoE and return true if mailbox write request was commited
        /// </summary>
        /// <param name="slidx">Slave Id</param>
        /// <param name="attr">SoE Arrtibute</param>
        /// <param name="idn">SoE id</param>
        /// <returns>TRUE: mailbox message enqueued, FALSE: MB mem error</returns>
        public static bool ECatSoERdRq(int slidx, byte attr, ushort idn)
        {
            return MailBoxSerialize.ECatSoERdRq(slidx, attr, idn);
        }

        /// <summary>
        /// Write SoE and return true if mailbox write request was commited
        /// </summary>
        /// <param name="slidx">Slave Id</param>
        /// <param name="cmnd">Commit</param>
        /// <param name="attr">SoE Arrtibute</param>
        /// <param name="idn">SoE id</param>
        /// <param name="dLen">Data length in bytes</param>
        /// <param name="data">SoE id data</param>
        /// <returns>TRUE: mailbox message enqueued, FALSE: MB mem error</returns>
        public static bool ECatSoEWrRq(int slidx, bool cmnd, byte attr, ushort idn, short dLen, ref byte[] data)
        {
            return MailBoxSerialize.ECatSoEWrRq(slidx, cmnd, attr, idn, dLen, ref data);
        }

        /// <summary>
        /// Read and decode SoE Mailbox (SoE Write request)
        /// </summary>
        /// <param name="slidx">Slave Id</param>
        /// <param name="state">State of Mailbox - ucState.MBDataSt_Rdy, MBDataSt_SoEError or other MBState - error</param>
        /// <param name="attr">SoE Attribute</param>
        /// <param name="IDN">SoE ID</param>
        /// <param name="dLen">SoE data length in bytes</param>
        /// <param name="err">Error state signaled by SoE response</param>
        /// <param name="data">SoE mailbox data</param>
        /// <returns>TRUE: Mailbox ok, data returned, FALSE: Mailbox not returned correctly data</returns>
        public static bool ECatSoEGetMail(int slidx, ref int state, ref byte attr, ref ushort IDN, ref short dLen, ref bool err, ref byte[] data)
        {
            return MailBoxSerialize.ECatSoEGetMail(slidx, ref state, ref attr, ref IDN, ref dLen, ref err, ref data);
        }
    }
}
