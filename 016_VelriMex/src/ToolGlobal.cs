// <summary>Implements basical tool functions for the tool class</summary>
namespace VelriMex
{
    using Microsoft.Win32;
    using AlnoTo;
    using AlnoTo.Direct.ToolManagement;
    using AlnoTo.Direct.Parameters;
    using TelmeDor;
    using MiriRel;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Exception type for this tool code. It carries a numeric error code that is also put into the
    /// message. The string constructor leaves ErrorCode at 0.
    /// </summary>
    public class VelriMexError : Exception
    {
        private int fErrorCode; // Tool specifikus hibakódok gyűjtése

        public VelriMexError(int iCode)
            : base("VelriMexError: "+iCode.ToString())
        {
            this.fErrorCode=iCode;
        }

        public VelriMexError(string iString) : base(iString)
        {

        }

        public int ErrorCode { get { return this.fErrorCode; } }
    }

    public class CToolLoadRes
    {
        /// <summary>
        /// Raw status word from a tool or cartridge table load. Each property below tests one bit
        /// of it.
        /// </summary>
        uint ResultVal;

        public CToolLoadRes(uint iRes)
        {
            this.ResultVal=iRes;
        }

        public uint Result { get { return this.ResultVal; } }

        /// <summary>
        /// True when any bit other than bit 0 is set. Bit 0 only reports that the call ran. For
        /// example, 0x3 gives CallSuccess and ToolTbl_RWError, so AnyError is true, while 0x1 alone
        /// gives false.
        /// </summary>
        public bool AnyError { get { return (this.ResultVal&0xFFFFFFFE)!=0; } }

        public bool CallSuccess { get { return (this.ResultVal&0x1)!=0; } }

        public bool ToolTbl_RWError { get { return (this.ResultVal&0x2)!=0; } }

        public bool CartTbl_RWError { get { return (this.ResultVal&0x8000)!=0; } }

        public bool CartTbl_MoveFileErr { get { return (this.ResultVal&0x10000)!=0; } }

        public bool CartTbl_HeadReadErr { get { return (this.ResultVal&0x20000)!=0; } }

        public bool CartTbl_HeadWriteErr { get { return (this.ResultVal&0x40000)!=0; } }

        public bool CartTbl_CreateBckup { get { return (this.ResultVal&0x80000)!=0; } }

        public bool CartTbl_FlushFileErr { get { return (this.ResultVal&0x100000)!=0; } }

        public bool CartTbl_ReadOldData { get { return (this.ResultVal&0x200000)!=0; } }

        public bool ToolTbl_MoveFileErr { get { return (this.ResultVal&0x4000000)!=0; } }

        public bool ToolTbl_HeadReadErr { get { return (this.ResultVal&0x8000000)!=0; } }

        public bool ToolTbl_HeadWriteErr { get { return (this.ResultVal&0x10000000)!=0; } }

        public bool ToolTbl_CreateBckup { get { return (this.ResultVal&0x20000000)!=0; } }

        public bool ToolTbl_FlushFileErr { get { return (this.ResultVal&0x40000000)!=0; } }

        public bool ToolTbl_ReadOldData { get { return (this.ResultVal&0x80000000)!=0; } }
    }

    /// <summary>
    /// Shared constants and helpers for the tool table. They cover column indices, CSV keywords,
    /// Info-letter codes, time and binary text conversions, registry column widths and lazily built
    /// magazine geometry.
    /// </summary>
    public static class ToolGlobal
    {
        public const int version=14;
        /// <summary>
        /// Counts the base columns ToolTypeNumber through FeedRate (indices 0..16). UserBit and
        /// UserDouble come after them.
        /// </summary>
        public const int NumbOfBaseColumns=17;

        public const int ToolTypeNumber=0;
        public const int NickName=1;
        public const int ActCartridgeId=2;
        public const int ActPotId=3;
        public const int ToolInfo=4;
        public const int WidthFigureNo=5;
        public const int LifeStateSimple=6;
        public const int LifeState=7;
        public const int LifeCount=8;
        public const int LifeMax=9;
        public const int LifeNotice=10;
        public const int H_index=11;
        public const int D_index=12;
        public const int G_index=13;
        public const int W_index=14;
        public const int SpindleSpeed=15;
        public const int FeedRate=16;
        public const int UserBit=17;  // Version 14
        public const int UserDouble=18;  // Version 14

        /// <summary>
        /// Twenty slots, matching the cap of 20 user-data columns that ToolCSVExport writes.
        /// </summary>
        public static string[] UserDataNames=new string[20];  // Version 14
        /// <summary>
        /// Geometry of one magazine: the cartridge-table row range it occupies and the pot ids held
        /// in its first and last rows. Pot ids are -1 when the magazine is missing or its rows fail
        /// validation.
        /// </summary>
        struct Mag
        {
            public int FirstPotIndex;
            public int LastPotIndex;
            public int FirstPotId;
            public int LastPotId;
        }

        /// <summary>
        /// Stays null until InitMagazines first runs. After that it holds exactly four entries, one
        /// per cartridge id 1..4.
        /// </summary>
        static Mag[] fMagazines=null;
        private static bool fOneMagazineOnly=false;

        /// <summary>
        /// Builds the magazine table once; later calls return at once because fMagazines is no
        /// longer null. It also sets fOneMagazineOnly and ParNMM_CH0, so anything reading those
        /// must run after this. It always returns true.
        /// </summary>
        private static bool InitMagazines()
        {
            if(fMagazines==null)
            {
                fMagazines=new Mag[4];
                for(int i=0; i<4; i++)
                {
                    int cartIndex=i+1;
                    // The cartridge index is 1-based while the array is 0-based. The call fills
                    // the first and last table rows of that cartridge.
                    CartridgeTable.getCartridgeRow_CartIndex(cartIndex, ref fMagazines[i].FirstPotIndex, ref fMagazines[i].LastPotIndex);
                }
                int magazineCnt=0;
                for(int i=0; i<fMagazines.Length; i++)
                {
                    // A negative first row index means the cartridge table has no rows for this
                    // cartridge.
                    if(fMagazines[i].FirstPotIndex<0)
                    {
                        // Nincs ilyen kocsi a táblázatban
                        fMagazines[i].FirstPotId=-1;
                        fMagazines[i].LastPotId=-1;
                        continue;
                    }
                    // Counts every cartridge that has rows, even one whose ids fail the check
                    // below.
                    magazineCnt++;
                    int firstCartId=CartridgeTable.getCartridgeRow_CartridgeId(fMagazines[i].FirstPotIndex);
                    int lastCartId=CartridgeTable.getCartridgeRow_CartridgeId(fMagazines[i].LastPotIndex);
                    int cartId=i+1;
                    // Both end rows must carry the expected cartridge id (i+1). Only then are
                    // their pot ids trusted for the range checks in GetMagazineGlobalIndex.
                    if(firstCartId==cartId&&lastCartId==cartId)
                    {
                        // A kocsi azonosítók validak
                        fMagazines[i].FirstPotId=CartridgeTable.getCartridgeRow_PocketId(fMagazines[i].FirstPotIndex);
                        fMagazines[i].LastPotId=CartridgeTable.getCartridgeRow_PocketId(fMagazines[i].LastPotIndex);
                    }
                    else
                    {
                        // A szerszámtáblázat nemvalid, lesznek hibás indexelések is !!
                        fMagazines[i].FirstPotId=-1;
                        fMagazines[i].LastPotId=-1;
                    }
                }
                // Zero or one magazine present both count as "one magazine only".
                fOneMagazineOnly=magazineCnt<=1;
                TypeCode typeCode=TypeCode.Empty;
                Int64 code=0; // Default értékkel való feltöltés
                // Machine parameter 2901 is read once. Bit 0x40 switches on the sixth Info letter
                // in ToolInfo_ToString. If the read does not return 0, ParNMM_CH0 stays false.
                if(Params.GetInt64(2901, 0, Params.ePrmSrc.Machine, ref code, ref typeCode)==0)
                    ParNMM_CH0=(code&0x40)!=0;
            }
            return true;
        }

        /// <summary>
        /// true, if there is only one magazine
        /// </summary>
        public static bool OneMagazineOnly { get { return fOneMagazineOnly; } }

        /// <summary>
        /// Maps a cartridge id and pot id to a cartridge-table row, assuming pots are stored in
        /// consecutive rows. It returns -2 for a cartridge id outside 1..4, -3 for a missing or
        /// invalid magazine, and -4 for a pot outside the magazine's range.
        /// </summary>
        public static int GetMagazineGlobalIndex(int iCartId, int iPotId)
        {
            InitMagazines();
            if(iCartId<1||iCartId>4)
                return -2;
            if(fMagazines[iCartId-1].FirstPotId<0||fMagazines[iCartId-1].LastPotId<0)
                return -3;
            if(iPotId<fMagazines[iCartId-1].FirstPotId||fMagazines[iCartId-1].LastPotId<iPotId)
                return -4;
            // Offset from the first pot, added to that pot's row. For example, with first pot id 1
            // at row 10, pot 5 gives 5-1+10=14.
            return iPotId-fMagazines[iCartId-1].FirstPotId+fMagazines[iCartId-1].FirstPotIndex;
        }

        /// <summary>
        /// Letter pairs for Info bits 0..5, set letter first. ToolInfo_ToString and
        /// String_ToToolInfo translate between these letters and the bit values below.
        /// </summary>
        public const char toolInfo_bit0_valid='V';
        public const char toolInfo_bit0_invalid='I';
        public const char toolInfo_bit1_count='C';
        public const char toolInfo_bit1_time='T';
        public const char toolInfo_bit2_normal='N';
        public const char toolInfo_bit2_large='L';
        public const char toolInfo_bit3_enable='E';
        public const char toolInfo_bit3_disable='D';
        public const char toolInfo_bit4_unsearch='U';
        public const char toolInfo_bit4_search='S';
        public const char toolInfo_bit5_auto='A';
        public const char toolInfo_bit5_manual='M';

        /// <summary>
        /// Bit masks of the Info field, in the same bit order as the letter pairs above.
        /// </summary>
        public const int dataValid=1;
        public const int counttype=2;
        public const int toolWidth=4;
        public const int dataAccess=8; // bit3 End of save (true) - Start of save (false): 
        public const int toolSearched=16;
        public const int toolChngType=32;
        /// <summary>
        /// All six Info bits set (1+2+4+8+16+32). Larger values are rejected by ToolInfo_ToString.
        /// </summary>
        public const int sizeAllData=63; // Version 14
        /// <summary>
        /// Set only inside InitMagazines from machine parameter 2901. Until then it is false, and
        /// Info text has five letters.
        /// </summary>
        public static bool ParNMM_CH0 { get; private set; }=false;

        public static bool HIndexFillByTCode { get; set; }=true;
        public static bool HDIndexLocked { get; set; }=true;

        /// <summary>
        /// Base protokol name
        /// </summary>
        public const string csv_ext=" (*.csv)|*.csv";

        public const string sToolStart="TOOL_START";
        public const string sRowId="RowId";
        public const string sToolId="T";
        public const string sCart="Cartridge";
        public const string sPot="Pot";
        public const string sInfo="Info";
        public const string sWidth="Width";
        public const string sLifeState="LifeState";
        public const string sLifeCount="LifeCount";
        public const string sLifeMax="LifeMax";
        public const string sLifeNotice="LifeNotice";
        public const string sH_index="H_index";
        public const string sD_index="D_index";
        public const string sG_index="G_index";
        public const string sW_index="W_index";
        public const string sSpindle="Spindle";
        public const string sFeed="Feedrate";
        public const string sComment="Comment";
        public const string sUserData="UserData_";
        public const string sToolEnd="TOOL_END";

        /// <summary>
        /// Header keywords of the CSV tool section, written in this column order by ToolCSVExport.
        /// </summary>
        public const int t_RowId=36;

        /// <summary>
        ///
        /// Pattern Export ide...
        ///
        /// </summary>

        public const int p_Number=0;
        public const int p_Left=1;
        public const int p_Right=2;
        public const int p_Up=3;
        public const int p_Down=4;
        public const int p_Figure=5;

        /// <summary>
        /// Header keywords of the CSV pattern section. The p_ constants give the matching column
        /// positions.
        /// </summary>
        public const string sPatternStart="PATTERN_START";
        public const string sNumber="Number";
        public const string sLeft="Left";
        public const string sRight="Right";
        public const string sUp="Up";
        public const string sDown="Down";
        public const string sFigure="Figure";
        public const string sPatternEnd="PATTERN_END";

        /// <summary>
        /// Sentinel meaning "invalid" for the time and binary conversions. It is uint.MaxValue, so
        /// it cannot collide with a time below 1000 hours or with a 16-bit binary value.
        /// </summary>
        public const uint ErrorVal=0xFFFFFFFF;

        /// <summary>
        /// Makes sure the database folder exists, then stores life-count data only when
        /// NewSaveToFram is set. With that flag off, Error stays 0 and the "saved" welcome event
        /// still fires. A failure shows a message box only when tool management (TMU) is on.
        /// </summary>
        public static void Save()
        {
            if(!System.IO.Directory.Exists(Config.PathToolDatabase))
                System.IO.Directory.CreateDirectory(Config.PathToolDatabase);

            uint Error=0;
            
            if(Config.NewSaveToFram)
                Error=Init.SaveLifeCntData();

            if(Error==0)
                VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Tool, 100, VelriMex_Language.welcome_saved);
            else if(Convert.ToBoolean(Init.getToolManagement_TMU())&&Error!=0)
            {
                VELRETORMessageBox.Show(null, VelriMex_Language.bin_save_error);
            }
        }

        /// <summary>
        /// Saving datas to selected file
        /// </summary>
        /// <param name="filename">Selected file name</param>
        /// <param name="UK_Type">File format - false: charDelimiter=';', DecimalSeparator=","; true: charDelimiter=',', DecimalSeparator="."</param>
        /// <param name="CalledFromImport"></param>
        /// <returns>0 on success, -1 on error</returns>
        public static int ToolCSVExport(string filename, bool UK_Type, bool CalledFromImport)
        {
            try
            {
                // Save mode is entered only for a direct export. An import caller is expected to
                // manage it itself. If entering fails, nothing is written and the mode is not
                // cleared.
                if(!CalledFromImport && Init.setToolTblSave()!=0)
                    return -1;

                // Checked before File.Create, which would make the file exist. The value tells the
                // file-modified event whether this was a new file.
                bool fileExist=new FileInfo(filename).Exists;

                Encoding encoding=Encoding.GetEncoding(Config.EncodingDefault.CodePage);

                // File.Create truncates an existing file, so the export always replaces the whole
                // content.
                using(StreamWriter f=new StreamWriter(System.IO.File.Create(filename), encoding))
                {
                    char delimiter;
                    string n="\r\n", CSVtype="CSVtype:";
                    System.Globalization.NumberFormatInfo culture=new System.Globalization.NumberFormatInfo();
                    // The separator and decimal mark are chosen as a pair, so decimal values never
                    // contain the field separator.
                    if(UK_Type) // uk
                    {
                        delimiter=',';
                        culture.NumberDecimalSeparator=".";
                        CSVtype+="comma";
                    }
                    else // hu
                    {
                        delimiter=';';
                        culture.NumberDecimalSeparator=",";
                        CSVtype+="semicolon";
                    }
                    long sSize;

                    int writeCount=0;

                    int toolTablelengthLocal=ToolTable.getToolTableLength();
                    int NumbOfBinUserData=ToolTable.getNumbUsedUserData();
                    int patternTableLength=AlnoTo.Direct.ToolManagement.PatternTable.getPattern_TableLength();
                    int cartridgeTablelength=CartridgeTable.getCartridgeTableLength();

                    // Spreads progress steps over all three tables. For example, 500 rows gives
                    // 500/98+1=6, so every 6th row counts a step. The +1 keeps the divisor at
                    // least 1, so the modulo below cannot divide by zero.
                    sSize=toolTablelengthLocal+patternTableLength+cartridgeTablelength;
                    sSize=(sSize/98)+1; // hány százalékonként írjunk

                    ////
                    /// Minta tipusú szerszámok kiexportálása
                    /// 
                    f.Write(sPatternStart + delimiter + n);
                    f.Write(sNumber + delimiter);
                    f.Write(sLeft + delimiter);
                    f.Write(sRight + delimiter);
                    f.Write(sUp + delimiter);
                    f.Write(sDown + delimiter);
                    f.Write(sFigure + delimiter);
                    f.Write(n);
                    AlnoTo.Direct.ToolManagement.PatternTable.sPatternTrans[] Pattern=new AlnoTo.Direct.ToolManagement.PatternTable.sPatternTrans[patternTableLength];
                    // Passed in as the array capacity minus one. The loop runs over whatever count
                    // the call leaves in it.
                    int patternCount=patternTableLength-1;
                    AlnoTo.Direct.ToolManagement.PatternTable.getPattern_allTable(1, ref patternCount, ref Pattern);
                    for(int i=0; i<patternCount; i++)
                    {
                        // Pattern numbers are written 1-based from the loop position, not read
                        // from the table.
                        f.Write(i+1);
                        f.Write(delimiter);

                        f.Write((int)Pattern[i].LeftDir);
                        f.Write(delimiter);

                        f.Write((int)Pattern[i].RightDir);
                        f.Write(delimiter);

                        f.Write((int)Pattern[i].UpperDir);
                        f.Write(delimiter);

                        f.Write((int)Pattern[i].LowerDir);
                        f.Write(delimiter);

                        // Figure 0 becomes A and 1 becomes B. Any other value leaves the Figure
                        // field empty.
                        if(Pattern[i].Figure==0)
                            f.Write("A");
                        else if(Pattern[i].Figure==1)
                            f.Write("B");
                        f.Write(n);

                        if(i%sSize==0)
                            writeCount++;

                    }

                    f.Write(sPatternEnd + delimiter + n);

                    ///
                    /// Változó tipusú szerszámok kiexportálása
                    ///

                    f.Write(sToolStart+delimiter + n);
                    f.Write(sRowId+delimiter);
                    f.Write(sToolId+delimiter);
                    f.Write(sCart+delimiter);
                    f.Write(sPot+delimiter);
                    f.Write(sInfo+delimiter);
                    f.Write(sWidth+delimiter);
                    f.Write(sLifeState+delimiter);
                    f.Write(sLifeCount+delimiter);
                    f.Write(sLifeMax+delimiter);
                    f.Write(sLifeNotice+delimiter);
                    f.Write(sH_index+delimiter);
                    f.Write(sD_index+delimiter);
                    f.Write(sG_index+delimiter);
                    f.Write(sW_index+delimiter);
                    f.Write(sSpindle+delimiter);
                    f.Write(sFeed+delimiter);
                    // Comment is the last fixed column. User-data headers follow only when the
                    // table reports any, up to UserData_20.
                    f.Write(sComment); //Name
                    if(0<NumbOfBinUserData)
                    {
                        f.Write(delimiter);
                        for(int u=1; u<=NumbOfBinUserData&&u<=20; u++)
                        {
                            f.Write(sUserData+u.ToString());
                            if(u!=NumbOfBinUserData)
                                f.Write(delimiter);
                        }
                    }

                    f.Write(n);

                    ///
                    /// Szerszámtáblázat
                    ///
                    ToolTable.sRowTransfer rowBuffer=new ToolTable.sRowTransfer();

                    // Row 0 is skipped. Exported rows are numbered 1..length-1 in the RowId
                    // column.
                    for(int i=1; i<toolTablelengthLocal; i++)
                    {
                        ToolTable.getToolRow_AllData(i, ref rowBuffer);

                        // Cartridge 9 is written as cartridge 0 and pot 0, so such tools appear
                        // without a location. GetCartPotName also gives no name for 9 or 0.
                        if(rowBuffer.CartridgeId==9)
                        {
                            rowBuffer.CartridgeId=0;
                            rowBuffer.PotId=0;
                        }

                        f.Write(i);
                        f.Write(delimiter);

                        f.Write(rowBuffer.Id);
                        f.Write(delimiter);
                        f.Write(rowBuffer.CartridgeId);
                        f.Write(delimiter);
                        f.Write(rowBuffer.PotId);
                        f.Write(delimiter);

                        f.Write(ToolInfo_ToString((uint)rowBuffer.Info));
                        f.Write(delimiter);

                        f.Write(rowBuffer.Width);
                        f.Write(delimiter);

                        f.Write((int)rowBuffer.LifeState);
                        f.Write(delimiter);

                        // Time-counted tools (Info bit 1) write life values as quoted H:M:S text.
                        // Count-based tools write raw numbers.
                        if((rowBuffer.Info & counttype)!=0)
                        {
                            f.Write("\"" + ToTimeString(rowBuffer.LifeCount) + "\"" + delimiter);
                            f.Write("\"" + ToTimeString(rowBuffer.LifeMax  ) + "\"" + delimiter);
                            f.Write("\"" + ToTimeString(rowBuffer.LifeNotice) + "\"" + delimiter);
                        }
                        else
                        {
                            f.Write(rowBuffer.LifeCount);
                            f.Write(delimiter);
                            f.Write(rowBuffer.LifeMax);
                            f.Write(delimiter);
                            f.Write(rowBuffer.LifeNotice);
                            f.Write(delimiter);
                        }

                        f.Write(rowBuffer.H_index);
                        f.Write(delimiter);
                        f.Write(rowBuffer.D_index);
                        f.Write(delimiter);
                        f.Write(rowBuffer.G_index);
                        f.Write(delimiter);
                        f.Write(rowBuffer.W_index);
                        f.Write(delimiter);
                        f.Write(rowBuffer.SpindleSpeed);
                        f.Write(delimiter);
                        // Uses the chosen decimal mark so the value cannot be split at the field
                        // separator.
                        f.Write(Convert.ToString(rowBuffer.FeedRate, culture));
                        f.Write(delimiter);

                        // A name holding the separator is wrapped in double quotes. StringSplit
                        // treats a quote as a text marker when reading such a line back.
                        if(0<=rowBuffer.NickName.IndexOf(delimiter))
                        {
                            f.Write("\"" + rowBuffer.NickName + "\"");
                        }
                        else
                            f.Write(rowBuffer.NickName);

                        if(0<NumbOfBinUserData)
                        {
                            f.Write(delimiter);

                            // UserData_1 holds UserBit as a binary string. The next N-1 columns
                            // hold UserDouble values, capped at 19, so the data matches the N
                            // header columns.
                            f.Write(Bin_ToString((uint)rowBuffer.UserBit));
                            f.Write(delimiter);

                            for(int j=NumbOfBinUserData-1, u=0; u<j&&u<19; u++)
                            {
                                f.Write(Convert.ToString(rowBuffer.UserDouble[u], culture));
                                if((u+1)!=j)
                                    f.Write(delimiter);
                            }
                        }

                        f.Write(n);

                        if(i%sSize==0)
                            writeCount++;
                    }

                    f.Write(sToolEnd+delimiter + n);

                    f.Close();
                }

                // Raised only after the writer is disposed, so listeners see the finished file.
                VELRETOREventClass.EventFileModifiedFire(filename, fileExist);

                if(!CalledFromImport)
                    Init.clrToolTblSave();

                return 0;
            }
            catch
            {
                // Any exception leaves save mode (for direct exports) and reports -1. The file may
                // be partly written.
                if(!CalledFromImport)
                    Init.clrToolTblSave();

                return -1;
            }
        }

        /// <summary>
        /// Returns Error unchanged. A negative value also shows a load-error box with the row index
        /// and an ET code, but only when tool management (TMU) is on.
        /// </summary>
        public static int CheckToolErr(int Error, int i, int code)
        {
            if((Error<0) && Convert.ToBoolean(Init.getToolManagement_TMU()))
            {
                VELRETORMessageBox.Show(null, VelriMex_Language.bin_load_dataerr+" [" + i.ToString() + ",ET"+code.ToString()+"]\r\n("+VelriMex_Language.tool_window_title+")");
            }
            return Error;
        }

        /// <summary>
        /// Returns Error unchanged. A negative value resets the whole pattern table, whether or not
        /// the message box is shown.
        /// </summary>
        public static int CheckPatternErr(int Error, int i, int code)
        {
            if(Error<0)
            {
                if(Convert.ToBoolean(Init.getToolManagement_TMU()))
                {
                    VELRETORMessageBox.Show(null, VelriMex_Language.bin_load_dataerr+"\r\n("+VelriMex_Language.pattern_window_title+")");
                }
                AlnoTo.Direct.ToolManagement.PatternTable.setPattern_InitTable();
            }
            return Error;
        }

        /// <summary>
        /// Convert to string from long value
        /// </summary>
        /// <param name="data">value</param>
        /// <returns>string</returns>
        public static string ToTimeString(uint data)
        {
            string TimeString="";
            if(data!=ErrorVal)
            {
                data=data/1000;

                TimeString=(data%60).ToString()+TimeString;
                data=data/60;
                TimeString=(data%60).ToString()+":"+TimeString;
                data=data/60;
                TimeString=data.ToString()+":"+TimeString;
            }
            else
                TimeString="érvénytelen";

            return TimeString;
        }

        /// <summary>
        /// Parses H:M:S into milliseconds, the inverse of ToTimeString. Hours must be below 1000
        /// and minutes and seconds at most 59. For example, "1:02:03" gives
        /// 3600000+120000+3000=3723000.
        /// </summary>
        public static uint ToTimeUInt(string data)
        {
            uint iTime=0;
            int iGood=0;
            try
            {
                _=new string[4];
                // Fewer than three parts, a non-numeric part or null input throws here. The catch
                // then returns ErrorVal.
                string[] interData=data.Split(':');
                UInt32 TimeH=Convert.ToUInt32(interData[0]);
                UInt32 TimeMin=Convert.ToUInt32(interData[1]);
                UInt32 TimeSec=Convert.ToUInt32(interData[2]);

                if(0<=TimeH && TimeH<1000)
                    iTime=TimeH*60*60*1000;
                else
                    iGood=1;

                if(0<=TimeMin && TimeMin<=59)
                    iTime+=TimeMin*60*1000;
                else
                    iGood=2;

                if(0<=TimeSec && TimeSec<=59)
                    iTime+=TimeSec*1000;
                else
                    iGood=3;

                // Any out-of-range part marks the whole value bad, even if the others parsed.
                if(iGood==0)
                    return iTime;
                else
                    return ErrorVal;
            }
            catch
            {
                return ErrorVal;
            }
        }

        /// <summary>
        /// Convert to String from uint value (only bin 0-65535)
        /// </summary>
        /// <param name="iBin">value</param>
        /// <returns>string</returns>
        public static string Bin_ToString(uint iBin)
        {
            string tmpString="";
            bool Find=false;
            uint scanBin=iBin;

            for(int i=16; 0<i; i--)
            {
                // Sets Find at the first 1, so the zeros after it are kept while leading zeros are
                // dropped.
                if((scanBin & ((long)Math.Pow(2, i-1)))!=0)
                {
                    tmpString+="1";
                    if(!Find)
                        Find=true;
                }
                else
                    if(Find)
                    tmpString+="0";
            }

            if(tmpString=="")
                tmpString+="0";

            return tmpString;
        }

        /// <summary>
        /// Convert to UInt from String value
        /// </summary>
        /// <param name="iString">string</param>
        /// <returns>converted uint value</returns>
        public static uint BINString_ToBin(string iString)
        {
            uint i=0;
            if(16<iString.Length)
                return ErrorVal;

            for(int scanString=0; scanString<iString.Length; scanString++)
            {
                if(iString[scanString]=='1')
                    i+=((uint)1<<iString.Length-scanString-1);
                else if(iString[scanString]!='0')
                    return ErrorVal;
            }

            return i;
        }

        /// <summary>
        /// Convert uint to string value
        /// </summary>
        /// <param name="iData">uint value</param>
        /// <returns>string</returns>
        public static string ToolInfo_ToString(uint iData)
        {
            string tmpStr="";
            if(sizeAllData<iData)
                return "";

            if((iData & 1)!=0)
                tmpStr=toolInfo_bit0_valid+tmpStr;
            else
                tmpStr=toolInfo_bit0_invalid+tmpStr;

            if((iData & 2)!=0)
                tmpStr=toolInfo_bit1_time+tmpStr;
            else
                tmpStr=toolInfo_bit1_count+tmpStr;

            if((iData & 4)!=0)
                tmpStr=toolInfo_bit2_large+tmpStr;
            else
                tmpStr=toolInfo_bit2_normal+tmpStr;

            if((iData & 8)!=0)
                tmpStr=toolInfo_bit3_disable+tmpStr;
            else
                tmpStr=toolInfo_bit3_enable+tmpStr;

            if((iData & 16)!=0)
                tmpStr=toolInfo_bit4_search+tmpStr;
            else
                tmpStr=toolInfo_bit4_unsearch+tmpStr;

            if(ParNMM_CH0)
            {
                if((iData & 32)!=0)
                    tmpStr=toolInfo_bit5_manual+tmpStr;
                else
                    tmpStr=toolInfo_bit5_auto+tmpStr;
            }
            return tmpStr;
        }

        /// <summary>
        /// Convert uint from string value
        /// </summary>
        /// <param name="iData">string</param>
        /// <returns>uint value, if wrong return int.MaxValue</returns>
        public static int String_ToToolInfo(string iData)
        {
            int tmpInfo=0;
            if(iData.Length<5)
                return int.MaxValue;

            if(6<=iData.Length)
            {
                if(iData[0]=='M')
                    tmpInfo|=toolChngType;
                else if(iData[0]=='A')
                    tmpInfo&= ~toolChngType;

                // After dropping the leading letter, the checks below always read positions 0..4,
                // and any further characters are ignored.
                iData=iData.Substring(1);
            }

            if(iData[0]=='S')
                tmpInfo |= toolSearched;
            else if(iData[0]=='U')
                tmpInfo &= ~toolSearched;

            if(iData[1]=='D')
                tmpInfo |= 8;
            else if(iData[1]=='E')
                tmpInfo &= ~8;

            if(iData[2]=='L')
                tmpInfo |= 4;
            else if(iData[2]=='N')
                tmpInfo &= ~4;

            if(iData[3]=='T')
                tmpInfo |= 2;
            else if(iData[3]=='C')
                tmpInfo &= ~2;

            if(iData[4]=='V')
                tmpInfo |= 1;
            else if(iData[4]=='I')
                tmpInfo &= ~1;

            return tmpInfo;
        }

        /// <summary>
        /// Split special string
        /// </summary>
        /// <param name="theList">Back string list</param>
        /// <param name="iString">Who string</param>
        /// <param name="iSeparator">Special separator char</param>
        /// <param name="iTextMarker">Special text marker char</param>
        public static void StringSplit(List<string> theList, string iString, char iSeparator, char iTextMarker)
        {
            bool markBetween=false;
            string nextWord="";
            for(int scanString=0; scanString<iString.Length; scanString++)
            {
                if(iString[scanString]==iSeparator)
                {
                    if(!markBetween)
                    {
                        theList.Add(nextWord);
                        nextWord="";
                    }
                    else
                    {
                        nextWord+=iString[scanString];
                    }
                }
                else if(iString[scanString]==iTextMarker)
                {
                    // Toggling rather than setting means a doubled marker adds nothing and does
                    // not change the quoted state.
                    markBetween=!markBetween;
                }
                else
                {
                    nextWord+=iString[scanString];
                }
            }

            // Adds the text after the last separator, which no separator would otherwise add.
            theList.Add(nextWord);
        }

        /// <summary>
        /// Walks RegistryPathName\Programs\CellWidths and loads the SimpleTool00 value into the
        /// shared column-width string. A missing value gives an empty string. If a key is missing,
        /// the method returns without changing ColumnWidthGlobal. Errors go to the NC message
        /// system and are not thrown.
        /// </summary>
        public static void GetColumnWidthFromReg()
        {
            try
            {
                // CreateSubKey opens the base path, creating it if absent, so the walk always has
                // a root to start from.
                RegistryKey RegKey=Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                if(RegKey==null)
                    return;

                RegKey.OpenSubKey(Config.RegistryPathName, false)?.Close();
                if(RegKey==null)
                    return;

                RegistryKey parentKey=RegKey;
                RegKey=RegKey.OpenSubKey("Programs", false);
                // Each parent key is closed as soon as its child is open, so only one handle stays
                // open at a time.
                parentKey.Close();
                if(RegKey==null)
                    return;

                parentKey=RegKey;
                RegKey=RegKey.OpenSubKey("CellWidths", false);
                parentKey.Close();
                if(RegKey==null)
                    return;

                string Index="";

                // Format D2 of 0 yields "00", so the value read is named SimpleTool00.
                Index=String.Format("{0:D2}", 0)??"";

                SimpleToolTable.ColumnWidthGlobal=(string)RegKey.GetValue("SimpleTool"+Index, "");

                RegKey.Close();
            }
            catch(Exception ex)
            {
                string iError=ex.Message;
                if(ex.InnerException!=null)
                    iError+=" - "+ex.InnerException.Message;
                CMessages.SetMsgFromCSharp(0, (int)NCTErrores.NCT_GUI, 902, 9, 0, 0, 0, "Reg: "+iError);
            }
        }

        /// <summary>
        /// Writes the shared column-width string to SimpleTool00 under the same key path that
        /// GetColumnWidthFromReg reads. Missing keys are created on the way. Nothing is written
        /// when CurrentPermis or demo mode is set.
        /// </summary>
        public static void SetColumnWidthToReg()
        {
            if(GalveNia.CUser.CurrentPermis||Config.DemoMode)
                return;
            try
            {
                RegistryKey RegKey=Config.RkeyMain.CreateSubKey(Config.RegistryPathName);

                RegKey.OpenSubKey(Config.RegistryPathName, true)?.Close();

                RegistryKey regSubKey=RegKey.CreateSubKey("Programs");
                RegKey.Close();
                regSubKey.OpenSubKey("Programs", true)?.Close();

                RegistryKey regSubSubKey=regSubKey.CreateSubKey("CellWidths");
                regSubKey.Close();
                regSubSubKey.OpenSubKey("CellWidths", true)?.Close();

                string Index="";

                Index=String.Format("{0:D2}", 0)??"";

                regSubSubKey.SetValue("SimpleTool"+Index, SimpleToolTable.ColumnWidthGlobal);

                regSubSubKey.Close();
            }
            catch(Exception ex)
            {
                string iError=ex.Message;
                if(ex.InnerException!=null)
                    iError+=" - "+ex.InnerException.Message;
                CMessages.SetMsgFromCSharp(0, (int)NCTErrores.NCT_GUI, 902, 9, 0, 0, 0, "Reg: "+iError);
            }
        }

        /// <summary>
        /// Handed to every single-tool edit dialog opened by OpenSingleEditTool.
        /// </summary>
        public static TelmeDor.NCTSoftKeyForm softkeyForm = null;

        /// <summary>
        /// Opens a modal edit dialog for the tool in the given cartridge and pot, and returns 0
        /// once it closes. If the cartridge id is not positive or no tool sits there, it returns
        /// -6.
        /// </summary>
        public static int OpenSingleEditTool(int iCartridge, int iPot, int iChannel)
        {
            if(iCartridge>0)
            {
                int ToolId=CartridgeTable.getCartridgeRow_ToolId(iCartridge, iPot);
                if(ToolId>0)
                {
                    SingleToolEdit SingleToolEd=new SingleToolEdit(ToolId, null);
                    SingleToolEd.softkeyForm= softkeyForm;
                    SingleToolEd.ShowDialog();
                    SingleToolEd.Dispose();
                    return 0;
                }
            }
            return -6;
        }

        /// <summary>
        /// Builds a display name for a tool location. It returns an empty string for cartridge 0 or
        /// 9, for unmatched spindle codes and on any exception. It calls InitMagazines first so
        /// fOneMagazineOnly is current.
        /// </summary>
        public static string GetCartPotName(int iCartridgeId, int iPotId, bool iDetailedText)
        {
            try
            {
                InitMagazines();

                if(iCartridgeId!=9&&iCartridgeId!=0)
                { 
                    // Ids of 10 or more (LifeNotice is 10) are read as spindle*10+slot, with
                    // spindle counted from 1. For example, 20 gives spindle index 1 and slot 0,
                    // the spindle position, and 21 gives the standby position. Other slots give an
                    // empty string.
                    if(iCartridgeId >= LifeNotice)
                    {
                        int ReplaceIndex= iCartridgeId % LifeNotice;
                        int SpindleIndex= iCartridgeId / LifeNotice - 1;
                        string SpindleName = "";
                        // An out-of-range spindle index leaves the name empty, but the position
                        // text is still returned.
                        if(0 <= SpindleIndex && SpindleIndex < AlnoTo.Parameters.Params.Spindle.Length)
                            SpindleName = AlnoTo.Parameters.Params.Spindle[SpindleIndex].Name;

                        if(ReplaceIndex == 0)
                            return SpindleName +"\r\n"+ VelriMex_Language.cartridge_spindle + " [" + iCartridgeId.ToString() + "]";
                        if(ReplaceIndex == 1)
                            return SpindleName + "\r\n" + VelriMex_Language.cartridge_stadby + " [" + iCartridgeId.ToString() + "]";

                    }
                    else
                    {
                        // With only one magazine, the cartridge id is left out and only the pot is
                        // shown.
                        if(iDetailedText)
                        {
                            if(fOneMagazineOnly)
                                return VelriMex_Language.cartridge_pot+": " + iPotId.ToString();
                            return VelriMex_Language.cartridge_cartridge+": " + iCartridgeId.ToString() + " | " +VelriMex_Language.cartridge_pot+": " + iPotId.ToString();
                        }
                        else
                        {
                            if(fOneMagazineOnly)
                                return iPotId.ToString();
                            return iCartridgeId.ToString() + " | " + iPotId.ToString();
                        }
                    }
                  
                }


            }
            catch { }
            return "";
        }
    }
}
