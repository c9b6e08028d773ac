/*
 * Provides static helpers for a pallet table kept behind PalletLib and PalletCart. Load stores the
 * parent form and, when Config.NewSaveToFram is set, reads messages and then loads pallet data.
 * The C_API region checks cartridge and place ids before it forwards reads, swaps, clears,
 * additions and state changes to the table calls, and it writes pallet rows to a delimited text
 * file. Text helpers convert millisecond times and 16-bit masks to and from strings and split
 * delimited lines that use a quote marker. Magazine lookups share a lazily built one-entry array,
 * so OneMagazineOnly reads false until GetMagazineGlobalIndex or GetCartPotName has run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using MiriRel;
using TelmeDor;
using GalveNia;

using AlnoTo;
using AlnoTo.Direct;
using AlnoTo.Direct.PalletManagement;
using Config = TelmeDor.Config;
using PalletLib = AlnoTo.Direct.PalletManagement.PalletTable;

namespace SeldeDex
{
    /// <summary>
    /// Exception that carries either a numeric code, which also goes into the message text, or a
    /// plain message.
    /// </summary>
    public class VelriMexError : Exception
    {
        /// <summary>
        /// Set only by the numeric constructor; an error built from a string reports ErrorCode 0.
        /// </summary>
        private int fErrorCode;

        public VelriMexError(int iCode)
            : base("VelriMexError: " + iCode.ToString())
        {
            fErrorCode = iCode;
        }

        public VelriMexError(string iString)
            : base(iString)
        {
        }

        public int ErrorCode { get { return fErrorCode; } }
    };

    /// <summary>
    /// Class with extension methods to get load error values from C_Api call result value
    /// </summary>
    public class CToolLoadRes
    {
        // Results: errors
        private uint ResultVal = 0;

        /// <summary>
        /// Wraps a raw result word whose bits are tested one by one by the properties below; bit 0
        /// is the success flag and every other bit marks a failure or condition.
        /// </summary>
        public CToolLoadRes(uint iRes) { ResultVal = iRes; }

        // Get the actual value
        public uint Result { get { return ResultVal; } }

        // Has any error
        public bool AnyError { get { return ((ResultVal & ~0x00000001) != 0); } }

        ///<summary> Call success </summary>
        public bool CallSuccess { get { return ((ResultVal & 0x00000001) != 0); } }
        
        ///<summary> ToolTable read write file error </summary>
        public bool ToolTbl_RWError { get { return ((ResultVal & 0x00000002) != 0); } }

        ///<summary> Tool cartridge table read write file error </summary>
        public bool CartTbl_RWError { get { return ((ResultVal & 0x00008000) != 0); } }
        ///<summary> File operation error </summary>
        public bool CartTbl_MoveFileErr { get { return ((ResultVal & 0x00010000) != 0); } }
        ///<summary> Cartridge table read file error </summary>
        public bool CartTbl_HeadReadErr { get { return ((ResultVal & 0x00020000) != 0); } }
        ///<summary> Cartridge table write file error </summary>
        public bool CartTbl_HeadWriteErr { get { return ((ResultVal & 0x00040000) != 0); } }
        ///<summary> Cartridge table backup error </summary>
        public bool CartTbl_CreateBckup { get { return ((ResultVal & 0x00080000) != 0); } }
        ///<summary> Cartridge table cashe flush error </summary>
        public bool CartTbl_FlushFileErr { get { return ((ResultVal & 0x00100000) != 0); } }
        ///<summary> Cartridge table old data loaded from file </summary>
        public bool CartTbl_ReadOldData { get { return ((ResultVal & 0x00200000) != 0); } }

        ///<summary> Tool table file op error </summary>
        public bool ToolTbl_MoveFileErr { get { return ((ResultVal & 0x04000000) != 0); } }
        ///<summary> Tool table read file error </summary>
        public bool ToolTbl_HeadReadErr { get { return ((ResultVal & 0x08000000) != 0); } }
        ///<summary> Tool table write file error </summary>
        public bool ToolTbl_HeadWriteErr { get { return ((ResultVal & 0x10000000) != 0); } }
        ///<summary> Tool table backup error </summary>
        public bool ToolTbl_CreateBckup { get { return ((ResultVal & 0x20000000) != 0); } }
        ///<summary> Tool table flush error </summary>
        public bool ToolTbl_FlushFileErr { get { return ((ResultVal & 0x40000000) != 0); } }
        ///<summary> Tool table old data loaded from file </summary>
        public bool ToolTbl_ReadOldData { get { return ((ResultVal & 0x80000000) != 0); } }
    }

    /// <summary>
    /// internal struct to handle magazine id values
    /// </summary>
    internal struct Mag
    {
        /// <summary>
        /// Index and id bounds of one magazine; GetMagazineGlobalIndex maps a pot id in
        /// FirstPotId..LastPotId onto an index counted from FirstPotIndex.
        /// </summary>
        public int FirstPotIndex { get; set; }
        public int LastPotIndex { get; set; }
        public int FirstPotId { get; set; }
        public int LastPotId { get; set; }
    };

    /// <summary>
    /// The error codes returned by the pallet helpers are negative: -6 for a rejected cartridge id,
    /// -7 for a place out of range, -3 for a pallet not found, or whatever negative value the table
    /// call passed back.
    /// </summary>
    public static class PalletGlobal
    {
        /// <summary>
        /// Integer constant kept with the class; nothing in this class reads it.
        /// </summary>
        public const int version = 31;

        /// <summary>
        /// Integer constants in the same class; of these, UserDouble (10) also serves as the
        /// cartridge-id threshold and ProgramList (20) caps the number of UserData header columns
        /// in the methods below.
        /// </summary>
        public const int p_RowId = 0;
        public const int PalletID = 1;
        public const int Name = 2;
        public const int ActCartridgeId = 3;
        public const int ActPlaceId = 4;
        public const int State = 5;
        public const int Priority = 6;
        public const int ProgListLen = 7;
        public const int CurrentProgram = 8;
        public const int UserBit = 9;
        public const int UserDouble = 10;
        public const int ProgramList = 20;
        

        // .csv file names
        public const string csv_ext = " (*.csv)|*.csv";
		/// <summary>
		/// Marker written as the first line of the exported file, followed by a separator.
		/// </summary>
		public const string sPalletStart = "PALLET_START";
		/// <summary>
		/// Header tokens for the export columns, written in the order RowId, ID, Cartridge, Place,
		/// Name, State, Priority, then the UserData columns, PrgListLen, CurrentPrgIdx and
		/// ProgramList.
		/// </summary>
		public const string sRowId = "RowId";
        public const string sPalletId = "ID";
        public const string sCart = "Cartridge";
        public const string sPlace = "Place";
        public const string sPriority = "Priority";
        public const string sState = "State";
        public const string sName = "Name";
        public const string sPrgListLen = "PrgListLen";
        public const string sProgramList = "ProgramList";
        public const string sCurrPrgIdx = "CurrentPrgIdx";
        /// <summary>
        /// Prefix for numbered user-data columns, such as UserData_1 and UserData_2.
        /// </summary>
        public const string sUserData = "UserData_";
        /// <summary>
        /// Marker written as the last line of the exported file.
        /// </summary>
        public const string sPalletEnd = "PALLET_END";

        /// <summary>
        /// All-ones sentinel returned by ToTimeUInt and BINString_ToBin on bad input and recognised
        /// by ToTimeString; a valid binary result is at most 0xFFFF, so it cannot collide with one.
        /// </summary>
        public const uint ErrorVal = 0xFFFFFFFF;

        public static string[] UserDataNames = new string[20];

        ///////////////////////////////////////////

        public static NCTSoftKeyForm softkeyForm = null;

        // Magazine Ids - for multi cartridge
        private static Mag[] fMagazines = null;

        // fMagazines.Length == 1
        private static bool fOneMagazineOnly = false;

        /// <summary>
        /// Initialize the magazine array based on the number of cartridges
        /// </summary>
        /// <returns>True on success, false otherwise</returns>
        private static bool InitMagazines()
        {
            // Fixed at one magazine, so the array always gets one entry and fOneMagazineOnly
            // becomes true.
            int iNum = 1;

            // Only the first call allocates; later calls keep the existing array, so repeated
            // calls are cheap.
            if (fMagazines == null)
            {
                fMagazines = new Mag[iNum];
                fOneMagazineOnly = (iNum <= 1);
            }
            // Always succeeds; callers ignore the result.
            return true;
        }

        /// <summary>
        /// Reads false until InitMagazines has run at least once through one of its callers.
        /// </summary>
        public static bool OneMagazineOnly
        {
            get { return fOneMagazineOnly; }
        }

        /// <summary>
        /// Get Row/index number by magazine id and pot id
        /// </summary>
        /// <param name="iCartId">Cartridge id</param>
        /// <param name="iPotId">Pot id</param>
        /// <returns>Valid value if success (0, 1, 2, ...), negative values in case of error</returns>
        public static int GetMagazineGlobalIndex(int iCartId, int iPotId)
        {
            // INIT: Be sure that the magazine table is initialized
            InitMagazines();

            // iCartId check
            if ((iCartId < 1) || (iCartId > 1))
            {
                // Only cartridge id 1 passes, because the array holds a single magazine.
                return -2;
            }

            // Index table should be initialized
            if ((fMagazines[iCartId - 1].FirstPotId < 0) || (fMagazines[iCartId - 1].LastPotId < 0))
            {
                // A negative bound marks an entry without valid ids; a freshly allocated Mag has
                // all bounds 0, so this check passes.
                return -3;
            }

            // iPotId range check
            if ((iPotId < fMagazines[iCartId - 1].FirstPotId) || (fMagazines[iCartId - 1].LastPotId < iPotId))
            {
                // A pot id outside FirstPotId..LastPotId inclusive is rejected.
                return -4;
            }

            // Calculate and return the result
            return iPotId - fMagazines[iCartId - 1].FirstPotId + fMagazines[iCartId - 1].FirstPotIndex;
        }

        /// <summary>
        /// Keeps the form for dialogs opened later and aligns this module's text culture with the
        /// main language culture, so it should be called before any of the UI helpers.
        /// </summary>
        public static void Load(NCTSoftKeyForm parentForm)
        {
            softkeyForm = parentForm;
            SeldeDex_Language.Culture = TelmeDor.Language.Culture;

            // Create tooldatabase directory, if it doesn't exist
            if (!System.IO.Directory.Exists(Config.PathToolDatabase))
            {
                // The tool database directory is created up front so later file writes under it do
                // not fail on a missing path.
                Directory.CreateDirectory(Config.PathToolDatabase);
            }

            // Four message reads run in a row before the pallet data is loaded; the loading step
            // in the next block depends on the same switch and runs after these reads.
            if (Config.NewSaveToFram)
            {
                // Read result and init value
                CMessages.GetMsgFromRT();
                CMessages.GetMsgFromRT();
                CMessages.GetMsgFromRT();
                CMessages.GetMsgFromRT();
            }

            // PAL
            if (Config.NewSaveToFram)
            {
                // Loads the pallet table only when the same config switch is set.
                Init.getPallet_PAL();
            }

            return;
        }

    #region C_API
        /// <summary>
        /// Writes a header, one line per occupied pallet row and an end marker; UK_Type picks comma
        /// with a dot decimal point, otherwise semicolon with a comma decimal point. Returns 0 on
        /// success and -1 on failure; CalledFromImport skips taking and releasing the table save
        /// lock, so the caller must already hold it.
        /// </summary>
        public static int ToolCSVExport(string filename, bool UK_Type, bool CalledFromImport)
        {
            // A nonzero result from setPalletTblSave makes the method return -1 before any file is
            // opened.
            try
            {
                //Init base - wait if it is running
                if (!CalledFromImport && Init.setPalletTblSave() != 0)
                    return -1;

                // is there an overwrite
                bool fileExists = new FileInfo(filename).Exists;

                // used the File.CreateText command, generated an UTF8 type without a BOM, Excel didn't like that!
                System.Text.Encoding Encod = System.Text.Encoding.GetEncoding(Config.EncodingDefault.CodePage);
                // File.Create truncates an existing file, so any earlier export of the same name
                // is overwritten entirely.
                using (StreamWriter sw = new StreamWriter(System.IO.File.Create(filename), Encod))
                {
                    // Explicit CRLF keeps line ends the same whatever the platform newline is.
                    string n_l = "\r\n";
                    char sep;
                    // Built here but never written to the file.
                    string typecomment = "CSVtype:";
                    NumberFormatInfo nf = new NumberFormatInfo();

                    if (UK_Type)
                    {
                        sep = ',';
                        nf.NumberDecimalSeparator = ".";
                        typecomment += "comma";
                    }
                    else
                    {
                        sep = ';';
                        nf.NumberDecimalSeparator = ",";
                        typecomment += "semicolon";
                    }

                    // totalLines becomes a step size: with 150 pallet rows and 46 cartridge rows
                    // it is 196 / 98 + 1 = 3, and serializedLines grows on every third row index;
                    // neither value affects what is written.
                    int totalLines = 0;
                    int serializedLines = 0;

                    // Row count of the pallet table; the data loop below runs from row 1 to this
                    // count minus 1.
                    int toolListLen = PalletLib.getPalletTableLength();
                    // Number of user-data columns; when positive the header gets UserData_1..N,
                    // capped at ProgramList (20).
                    int DataUserDefined = PalletLib.getPalletUsedUserData();
                    int cartridgeListLen = PalletCart.getPalletCartTableLength();

                    totalLines = toolListLen + cartridgeListLen;
                    totalLines = (totalLines / 98) + 1;  // 98%

                    ///////////////////// HEADER
                    // Header0
                    sw.Write($"{sPalletStart}{sep}{n_l}");

                    // Header1
                    sw.Write($"{sRowId}{sep}");
                    sw.Write($"{sPalletId}{sep}");  // ID
                    sw.Write($"{sCart}{sep}");      // Cartridge
                    sw.Write($"{sPlace}{sep}");     // Place
                    sw.Write($"{sName}{sep}");      // Name
                    sw.Write($"{sState}{sep}");     // State
                    sw.Write($"{sPriority}");       // Priority
                    // With user data the header ends each UserData_i with a separator; without it
                    // a single separator stands in so the later columns keep their place.
                    if (0 < DataUserDefined)   // UserData_1..N
                    {
                        sw.Write((sep));
                        for (int UserDataIdx = 1; UserDataIdx <= DataUserDefined && UserDataIdx <= ProgramList; UserDataIdx++)
                        {
                            sw.Write($"{sUserData}{UserDataIdx.ToString()}");
                            sw.Write(sep);
                        }
                    }
                    else
                    {
                        sw.Write((sep));
                    }
                    sw.Write($"{sPrgListLen}{sep}");               // PrgListLen
                    sw.Write($"{sCurrPrgIdx}{sep}");               // CurrentPrgIdx
                    sw.Write($"{sProgramList}{n_l}");   // ProgramList

                    ///////////////////// DATAROWS

                    PalletLib.sPalletTransfer recordPallet = new PalletLib.sPalletTransfer();
                    // Row 0 is not exported.
                    for (int PalletIndex = 1; PalletIndex < toolListLen; PalletIndex++)
                    {
                        // The lookup returns the row index on success; any other value, including
                        // an error, skips the row.
                        if (PalletLib.getPallet_AllData(0, PalletIndex, ref recordPallet) == PalletIndex)
                        {
                            // Empty placed pallet
                            if (0 == recordPallet.CartridgeId && 0 == recordPallet.Id)
                                continue;

                            // Cartridge 9 is written as cartridge 0, place 0.
                            if (9 == recordPallet.CartridgeId)
                            {
                                recordPallet.CartridgeId = 0;
                                recordPallet.PlaceId = 0;
                            }

                            // RowId;
                            sw.Write(PalletIndex);
                            sw.Write(sep);

                            // ID
                            sw.Write(recordPallet.Id);
                            sw.Write(sep);

                            // Cartridge
                            sw.Write(recordPallet.CartridgeId);
                            sw.Write(sep);

                            // Place
                            sw.Write(recordPallet.PlaceId);
                            sw.Write(sep);

                            // Name
                            // check for csv text delimiter char, put all of the text into quotes just in case
                            if (0 <= recordPallet.Name.IndexOf(sep, 0))
                            {
                                sw.Write($"\"{recordPallet.Name}\"");
                            }
                            else
                            {
                                sw.Write(recordPallet.Name);
                            }
                            sw.Write(sep);

                            // State
                            sw.Write((int)recordPallet.State);
                            sw.Write(sep);

                            // Priority
                            sw.Write((int)recordPallet.Priority);

                            // UserData_1
                            if (0 < DataUserDefined)
                            {
                                sw.Write(sep);

                                // UserData_1
                                sw.Write(Bin_ToString((uint)recordPallet.UserBit));
                                sw.Write(sep);

                                // Idx0..N - 1
                                for (int UserDataIdx = DataUserDefined - 1, nnni = 0; nnni < UserDataIdx && nnni < recordPallet.UserDouble.Length; nnni++)
                                {
                                    sw.Write(Convert.ToString(recordPallet.UserDouble[nnni], nf));
                                    sw.Write(sep);
                                }
                            }
                            else
                            {
                                sw.Write(sep);
                            }

                                
                             // PrgListLen;
                            sw.Write((int)recordPallet.ProgramListLen);
                            sw.Write(sep);

                            // CurrPrgIdx;
                            sw.Write((int)recordPallet.CurrentProgIdx);

                            // Programs;
                            if (recordPallet.ProgramListLen > 0)
                            {
                                sw.Write(sep);

                                for (short guj = 0; guj < recordPallet.ProgramListLen; guj++)
                                {
                                    string PrgName = "";
                                    // A program name whose lookup returns a negative value is left
                                    // out of the line entirely.
                                    if (PalletLib.getPallet_ProgramName(0, PalletIndex, recordPallet.Id, guj, ref PrgName) >= 0)
                                    {
                                        //check for csv text delimiter char, put all of the text into quotes just in case
                                        if (0 <= PrgName.IndexOf(sep, 0))
                                        {
                                            sw.Write($"\"{PrgName}\"");
                                        }
                                        else
                                        {
                                            sw.Write(PrgName);
                                        }
                                        if (guj + 1 != recordPallet.ProgramListLen)
                                            sw.Write(sep);
                                    }
                                }
                            }
                            sw.Write(n_l);

                            // Counter step only; it has no effect on the output.
                            if (PalletIndex % totalLines == 0)
                            {
                                serializedLines++;
                            }
                        }
                    }

                    // The end marker lets a reader find the end of the data block.
                    sw.Write($"{sPalletEnd}{sep}{n_l}");

                    // Closes the writer before the file-modified event below, so listeners see the
                    // finished file.
                    sw.Close();
                }

                // fileExists tells the event whether an existing file was overwritten or a new one
                // created.
                VELRETOREventClass.EventFileModifiedFire(filename, fileExists);
                // Release base
                if (!CalledFromImport)
                {
                    // Releases the save lock taken at the start, on the success path.
                    Init.clrPalletTblSave();
                }
                return 0;
            }
            catch
            {
                // Any exception, whether from the file, the table calls or the event, releases the
                // lock when this call took it and then returns -1.
                if (!CalledFromImport)
                {
                    Init.clrPalletTblSave();
                }

                return -1;
            }
        }

        //**********************************************************************
        // Converts the number of milliseconds into Hours:Minutes:Seconds format.
        // In test code, invalid time is set to 0x0FFFFFFF, so it is different.
        //**********************************************************************
        public static string ToTimeString(uint data)
        {
	        string final="";
            if (data != ErrorVal)
            {
                // Integer division drops any leftover milliseconds.
                data /= 1000;
                final = data % 60 + final;
                data /= 60;
                final = data % 60 + ":" + final;
                data /= 60;
                final = data + ":" + final;
            }
            else
            {
                // ErrorVal yields a fixed text instead of a time.
                final = "érvénytelen";
            }
	        return final;
        }

        //**********************************************************************
        // The function converts the Hours:Minutes:Seconds format to uint.    
        //**********************************************************************
        // csak akkor használjuk, ha string -> UInt
        public static uint ToTimeUInt(string data)
        {
	        uint temp=0;
	        int error=0;

            try
            {
	            string[] cont;

                // Fewer than three parts make the cont[1] or cont[2] read throw, and the catch
                // turns that into ErrorVal; extra parts after the third are ignored.
                cont = data.Split(new char[] { ':' });

                // Non-numeric or negative parts throw from Convert.ToUInt32 and also end in
                // ErrorVal.
                uint hour = Convert.ToUInt32(cont[0]);
                uint min = Convert.ToUInt32(cont[1]);
                uint sec = Convert.ToUInt32(cont[2]);

                if ((0 <= hour) && (hour <= 999))
                    temp = hour * 60 * 60 * 1000;
                else
                    error = 1;

                if ((0 <= min) && (min <= 59))
                    temp += min * 60 * 1000;
                else
                    error = 2;

                if ((0 <= sec) && (sec <= 59))
                    temp += sec * 1000;
                else
                    error = 3;

                // Any part out of range gives ErrorVal, even if the other parts were valid.
                if (error == 0)
                    return temp;
                else
                    return ErrorVal;
            }
            catch
            {
                return ErrorVal;
            }
		}

        //**********************************************************************
        // For extended serialization. Format: 0010100010...0
        //**********************************************************************
        public static string Bin_ToString(uint iBin)
        {
            string oString = "";
            bool AreCharIn = false;
            uint iBinTemp = iBin;

            for (int nm = 16; nm > 0; nm--)
            {
                // Zeros are added only after the first 1 has been seen, which strips leading
                // zeros.
                if (0 != (iBinTemp & (1 << (nm - 1))))	//16
                {
                    oString += "1";
                    if (!AreCharIn)
                        AreCharIn = true;
                }
                else
                {
                    if (AreCharIn)
                    {
                        oString += "0";
                    }
                }
            }
            // A mask with no bits set still yields one digit.
            if (oString == "") oString += "0";

            return "0b" + oString;
        }

        //**********************************************************************
        // For extended serialization. Input format: "00000000000000000000"
        //**********************************************************************
        public static uint BINString_ToBin(string iString)
        {
            uint out_Bin = 0;

            if (iString.StartsWith("0b") || iString.StartsWith("0B"))
            {
                iString = iString.Remove(0, 2);
            }
            // More than 16 digits would exceed the 16-bit range written by Bin_ToString, so
            // ErrorVal is returned.
            if (iString.Length > 16)
            {
                return ErrorVal;
            }

            // Any character other than 0 or 1 returns ErrorVal; an empty string after the prefix
            // gives 0.
            for (int nm = 0; nm < iString.Length; nm++)
            {
                if (iString[nm] == '1')
                {
                    out_Bin += (uint)(1 << (iString.Length - nm - 1));
                }
                else if (iString[nm] != '0')
                {
                    return ErrorVal;
                }
            }

            return out_Bin;
        }

        /// <summary>
        /// Appends the cells of one delimited line to theList without clearing it. The text marker
        /// toggles a quoted state and is not kept, and separators inside quotes stay part of the
        /// cell: with ';' and '"', the input "\"x;y\";z" adds "x;y" and "z". A doubled marker adds
        /// nothing.
        /// </summary>
        public static void StringSplit(List<string> theList, string iString, char iSeparator, char iTextMarker)
        {
            bool __inText = false;
            string __workText = "";
            for (int nm = 0; nm < iString.Length; nm++)
            {
                if (iString[nm] == iSeparator)
                {
                    if (!__inText)//enter new cell
                    {
                        theList.Add(__workText);
                        __workText = "";
                    }
                    else
                    {
                        __workText += iString[nm];
                    }
                }
                else if (iString[nm] == iTextMarker)
                {
                    __inText = !__inText;
                }
                else
                {
                    __workText += iString[nm];
                }
            }
            // The last cell is always added, so "" adds one empty cell and "a;" adds "a" and "".
            theList.Add(__workText);
        }

        //**********************************************************************
        // Columnwidth values from Registry
        //**********************************************************************
        public static void GetColumnWidthFromReg()
        {
            try
            {
                // Registry open
                var rKeyOpen = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                if (rKeyOpen == null)
                    return;
                using (var rKeyRoot = rKeyOpen)
                {
                    rKeyOpen.OpenSubKey(Config.RegistryPathName, false)?.Close();
                    if (rKeyOpen == null)
                        return;
                    // The lower subkeys are opened read-only; a missing one ends the method and
                    // leaves ColumnWidthGlobal unchanged.
                    using (var rKeyPrograms = rKeyOpen.OpenSubKey("Programs", false))
                    {
                        rKeyOpen = rKeyPrograms;
                        if (rKeyOpen == null)
                            return;
                        using (var rKeyCells = rKeyOpen.OpenSubKey("CellWidths", false))
                        {
                            rKeyOpen = rKeyCells;
                            if (rKeyOpen == null)
                                return;

                            string iVal = "";
                            // Formats 0 as "00", so the value name read is "Pallet00".
                            iVal = string.Format("{0:D2}", 0);

                            // An absent value gives the empty string.
                            PalletTable.ColumnWidthGlobal = (string)rKeyOpen.GetValue("Pallet" + iVal, "");

                            rKeyOpen.Close();
                        }
                    }
                }
            }
            catch(Exception exc)
            {
                string excStr = exc.Message;

                if (exc.InnerException != null)
                    excStr += " - " + exc.InnerException.Message;

                // Error
                MiriRel.CMessages.SetMsgFromCSharp(0, (int)Msgt.VELRETOR_ERROR, (int)VELRETORMessageDefs.User.Load_Inifile,
                    (int)PrevNext.none, 0, 0, 0, "Reg: " + excStr);
            }
        }

        //**********************************************************************
        // Columnwidth values to Registry
        //**********************************************************************
        public static void SetColumnWidthToReg()
        {
            // Nothing is written when CUser.CurrentPermis or Config.DemoMode is true.
            if (CUser.CurrentPermis || Config.DemoMode)
            {
                return;
            }

            try
            {
                // Registry open
                using (var rKeyOpen = Config.RkeyMain.CreateSubKey(Config.RegistryPathName))
                {
                    rKeyOpen.OpenSubKey(Config.RegistryPathName, true)?.Close();

                    // CreateSubKey opens each level for writing and creates it if missing, so the
                    // write works on a fresh registry path.
                    using (var rKeyOpen1 = rKeyOpen.CreateSubKey("Programs"))
                    {
                        rKeyOpen1.OpenSubKey("Programs", true)?.Close();

                        using (var rKeyOpen2 = rKeyOpen1.CreateSubKey("CellWidths"))
                        {
                            rKeyOpen2.OpenSubKey("CellWidths", true)?.Close();

                            // Functions
                            string iVal = "";
                            iVal = string.Format("{0:D2}", 0);

                            rKeyOpen2.SetValue("Pallet" + iVal, PalletTable.ColumnWidthGlobal);

                            rKeyOpen2.Close();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures are reported through the message system the same way as in the read
                // method instead of being rethrown.
                string excStr = exc.Message;
                if (exc.InnerException != null)
                    excStr += " - " + exc.InnerException.Message;
                // Error
                MiriRel.CMessages.SetMsgFromCSharp(0, (int)Msgt.VELRETOR_ERROR, (int)VELRETORMessageDefs.User.Load_Inifile,
                    (int)PrevNext.none, 0, 0, 0, "Reg: " + excStr);
            }
        }

        /// <summary>
        /// Single row edit <br />
        /// </summary>
        /// <param name="iCartridge">Cartridge Id</param>
        /// <param name="iPot">Pot Id</param>
        /// <param name="iChannel">Channel id</param>
        /// <returns>0 on success, -6 if no pallet can be edited at the given position</returns>
        public static int OpenSingleEditTool(int iCartridge, int iPot, int iChannel)
        {
            // The cartridge id is checked first, so a value of 0 or below never reaches the table
            // lookup.
            if (iCartridge <= 0)
                return -6;
            PalletLib.sPalletTransfer recordPallet = new PalletLib.sPalletTransfer();
            // A positive result is the pallet row at that cartridge and pot, and it is passed to
            // the edit dialog.
            int Pal2Pot = PalletLib.getPallet_AllData(iCartridge, iPot, ref recordPallet);
            if (Pal2Pot > 0)
            {
                var palletForm = new SinglePalletEdit(Pal2Pot, null) { softkeyForm = softkeyForm };
                // The modal dialog blocks until closed and is then disposed; 0 is returned
                // whatever the user did.
                palletForm.ShowDialog();
                palletForm.Dispose();
                return 0;
            }
            else
            {
                return -6;
            }
        }

        // V21: fOneMagazineOnly alapján változtat
        public static string GetCartPotName(int iCartridgeId, int iPotId, bool iDetailedText)
        {
            try
            {
                // Needed so fOneMagazineOnly is set before the checks below read it.
                InitMagazines();

                // UserDouble is the constant 10 here, used as a cartridge-id bound.
                if (iCartridgeId < UserDouble && iCartridgeId != 0 && iCartridgeId != 9)
                {
                    if (iDetailedText)
                    {
                        if (fOneMagazineOnly)
                            return (SeldeDex_Language.cartridge_pot + ": " + iPotId.ToString());

                        return  (SeldeDex_Language.cartridge_cartridge + ": " + iCartridgeId.ToString() + " | " 
                               + SeldeDex_Language.cartridge_pot + ": " + iPotId.ToString());
                    }
                    else
                    {
                        if (fOneMagazineOnly)
                            return (iPotId.ToString());

                        return (iCartridgeId.ToString() + " | " + iPotId.ToString());
                    }
                }
                else if (iCartridgeId >= UserDouble)
                {
                    int iTemp = iCartridgeId % UserDouble;
                    if (iTemp == 0)
                    {
                        return (SeldeDex_Language.cartridge_Working + " [" + (iCartridgeId).ToString() + "]");
                    }
                    else if (iTemp == 01)
                    {
                        return (SeldeDex_Language.cartridge_Mounting + " [" + (iCartridgeId).ToString() + "]");
                    }
                }
            }
            catch { }

            return "";
        }

        /// <summary>
        /// Split Ghapi.tool_change_pallet_Int32Int32Int32Int32 call 
        /// </summary>
        public static int ChangePallet(int SourceCartridge, int SourcePocket, int TargetCartridge, int TargetPlace)
        {
            // Valid source id
            switch (SourceCartridge)
            {
                case 1:
                    break;
                default:
                    if(SourceCartridge != 10 && SourceCartridge != 11 && SourceCartridge != 21)
                        // Illegal source cartridge id
                        return -6;
                    break;
            }

            // Valid target id
            switch (TargetCartridge)
            {
                case 1:
                case 10:
                    break;
                default:
                    if (TargetCartridge != 11 && TargetCartridge != 21)
                        // Illegal target cartridge id
                        return -6;
                    // Cartridge w. two or more channel, check max pocket value
                    break;
            }

            // The -7 checks rely on && binding tighter than ||: a negative place fails for every
            // cartridge, then the limit that applies to the cartridge's group is tested.
            if ((SourcePocket < 0) || SourceCartridge == 1 && SourcePocket > PalletLib.getPalletTableLength() || SourceCartridge >= UserDouble && SourcePocket > 1)
                // Illegal pot id for selected cartridge
                return -7;

            if ((TargetPlace < 0) || TargetCartridge == 1 && TargetPlace > PalletLib.getPalletTableLength() || TargetCartridge >= UserDouble && TargetPlace > 1)
                // Illegal pot id for selected cartridge
                return -7;

            // Read the pallet id at target 
            PalletLib.sPalletTransfer recordPallet = new PalletLib.sPalletTransfer();
            // Only the returned row ids are used; recordPallet is overwritten by the second read.
            int TargetPalletId = PalletLib.getPallet_AllData(TargetCartridge, TargetPlace, ref recordPallet);
            if (TargetPalletId < 0)
                // Target postion error
                return TargetPalletId;

            // Read the pallet id at source
            int SourcePalletId = PalletLib.getPallet_AllData(SourceCartridge, SourcePocket, ref recordPallet);
            if (SourcePalletId < 0)
                // Source postion error
                return SourcePalletId;

            // Set Pallet Place = 0
            int iRet = PalletCart.setPalletCart_RowId(SourceCartridge, SourcePocket, 0, true);
            if (iRet < 0)
                // Read source Position error
                return iRet;

            // Set Pallet Place once more
            iRet = PalletCart.setPalletCart_RowId(TargetCartridge, TargetPlace, SourcePalletId, true);
            if (iRet < 0)
                // Read target Position error
                return iRet;

            // Set Pallet SrcPlace
            iRet = PalletCart.setPalletCart_RowId(SourceCartridge, SourcePocket, TargetPalletId, true);
            if (iRet < 0)
                // Read target Position error
                return iRet;

            return 0;
        }

        /// <summary>
        /// Search pallet id -- Not found if return != 0
        /// </summary>
        public static int SearchPallet(int iPalId, ref int oCartId, ref int oPlaceId)
        {
            PalletLib.sPalletTransfer recordPallet = new PalletLib.sPalletTransfer();
            int iRet = 0;
            bool iOk = false;

            // Search buffer
            iRet = PalletLib.getPallet_AllData(UserDouble, 1, ref recordPallet);
            // A result of 0 or below ends the whole search and is returned as is, without setting
            // the out values.
            if (0 < iRet)
            {
                if (recordPallet.Id == iPalId)
                    iOk = true;
            }
            else	// err
                return iRet;

            // DOUBLE CART IN
            // Search internal double buffer1 (cartidge 11)
            if (!iOk)
            {
                iRet = PalletLib.getPallet_AllData(11, 1, ref recordPallet);
                if (0 < iRet)
                {
                    if (recordPallet.Id == iPalId)
                        iOk = true;
                }
                else	// err
                    return iRet;
            }
            // Search internal double buffer2 (cartidge 21)
            if (!iOk)
            {
                iRet = PalletLib.getPallet_AllData(21, 1, ref recordPallet);
                if (0 < iRet)
                {
                    if (recordPallet.Id == iPalId)
                        iOk = true;
                }
                else	// err
                    return iRet;
            }
            // Search cartidge 1 pallets
            if (!iOk)
            {
                int i;
                // The table length is fetched again on each pass, and the loop stops at the first
                // match.
                for (i = 1; i < PalletLib.getPalletTableLength(); i++)
                {
                    iRet = PalletLib.getPallet_AllData(1, i, ref recordPallet);
                    if (0 < iRet)
                    {
                        if (recordPallet.Id == iPalId)
                        {
                            iOk = true;
                            break;
                        }
                    }
                    else	// err
                        return iRet;
                }
            }
            if (iOk)
            {
                // recordPallet still holds the record that matched, because each branch runs only
                // while no match has been found.
                oCartId = recordPallet.CartridgeId;
                oPlaceId = recordPallet.PlaceId;
                return 0;
            }

            return -3;
        }

        /// <summary>
        /// Get pallet data by cartridge and pocket id
        /// For validation info see PalletGlobal.ChangePallet()
        /// </summary>
        /// <param name="iCartId"> valid values: 1, 10, 11, 21</param>
        /// <param name="iPlaceId">Place id</param>
        /// <param name="oPallet">Pallet data</param>
        public static int GetPalletAllData(int iCartId, int iPlaceId, ref PalletLib.sPalletTransfer oPallet)
        {
            switch (iCartId)
            {
                case 1:
                    break;
                default:
                    if (iCartId != 10 && iCartId != 11 && iCartId != 21)
                        // Illegal target cartridge id
                        return -6;
                    // Cartridge w. two or more channel, check max pocket value
                    break;
            }

            if ((iPlaceId < 0) || iCartId == 1 && iPlaceId > PalletLib.getPalletTableLength() || iCartId >= UserDouble && iPlaceId > 1)
                // Illegal pot id for selected cartridge
                return -7;

            return PalletLib.getPallet_AllData(iCartId, iPlaceId, ref oPallet);
        }

        /// <summary>
        /// Same checks as GetPalletAllData, then writes pallet id 0 at the position and returns the
        /// table call's result.
        /// </summary>
        public static int ClearPallet(int iCartId, int iPlaceId)
        {
            switch (iCartId)
            {
                case 1:
                break;
                default:
                    if (iCartId != 10 && iCartId != 11 && iCartId != 21)
                        // Illegal target cartridge id
                        return -6;
                    // Cartridge w. two or more channel, check max pocket value
                    break;
            }

            if ((iPlaceId < 0) || iCartId == 1 && iPlaceId > PalletLib.getPalletTableLength() || iCartId >= UserDouble && iPlaceId > 1)
                // Illegal pot id for selected cartridge
                return -7;

            return PalletLib.setPallet_Id(iCartId, iPlaceId, 0, true);
        }

        /// <summary>
        /// Only cartridge 1 is accepted here, so new pallets go only into the main table and never
        /// into cartridges 10, 11 or 21.
        /// </summary>
        public static int AddNewPallet(int iCartId, int iPlaceId, PalletLib.ePalletSt iState, int iPriority, string iName)
        {
            switch (iCartId)
            {
                case 1:
                    break;
                default:
                    // Illegal target cartridge id
                    return -6;
            }

            if ((iPlaceId < 0) || iPlaceId > PalletLib.getPalletTableLength())
                // Illegal pot id for selected cartridge
                return -7;

            // iPlaceId is passed both as the row and as the place, so a new pallet lands in the
            // row numbered after its place.
            return PalletLib.setPallet_AddNew(1, iPlaceId, iPlaceId, (int)iState, iPriority, iName, true);
        }

        /// <summary>
        /// Same cartridge and place checks as GetPalletAllData; iPalletId is passed on unchecked
        /// along with the state as an int.
        /// </summary>
        public static int SetPalletState(int iCartId, int iPlaceId, int iPalletId, PalletLib.ePalletSt iState)
        {
            switch (iCartId)
            {
                case 1:
                    break;
                default:
                    if (iCartId != 10 && iCartId != 11 && iCartId != 21)
                        // Illegal target cartridge id
                        return -6;
                    break;
            }

            if ((iPlaceId < 0) || iCartId == 1 && iPlaceId > PalletLib.getPalletTableLength() || iCartId >= UserDouble && iPlaceId > 1)
                // Illegal pot id for selected cartridge
                return -7;

            return PalletLib.setPallet_State(iCartId, iPlaceId, iPalletId, (int)iState, true);
        }
    #endregion
    };
}
