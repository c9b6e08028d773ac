using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlnoTo.Direct.Channel
{
    public class BlockSearch
    {
        /// <summary>
        ///Enumerator for the Instatus (Blocksearch state)
        /// </summary>
        public enum BlockSearchState : sbyte
        {
            /// <summary>
            /// HMI call the subroutine with GOTOB after SRCH call (end sequence)
            /// </summary>
            HMIsubendGOTO = -14,
            /// <summary>
            /// HMI call the subroutine with GOTOB after SRCH call *start sequence)
            /// </summary>
            HMIsubstartGOTO = -13,
            /// <summary>
            /// HMI call the subroutine with SRCH before GOTOB (end sequence)
            /// </summary>
            HMIsubendSRCH = -12,
            /// <summary>
            /// HMI call the subroutine with SRCH before GOTOB (start sequence)
            /// </summary>
            HMIsubstartSRCH = -11,
            /// <summary>
            /// Block Search initialize with GOTOB (start sequence)
            /// </summary>
            SearchBegin = -1,
            /// <summary>
            /// No search
            /// </summary>
            NoSearch = 0,
            /// <summary>
            /// Search is terminated
            /// </summary>
            SearchCancel = 1,
            /// <summary>
            /// Blocksearch is active
            /// </summary>
            SearchStarted = 2,
            /// <summary>
            /// Blocksearch with SRCH or SRSTP is active, target search for simple programing
            /// </summary>
            SearchStartWithSRCHA = 3,
            /// <summary>
            /// Blocksearch with SRCH or SRSTP is active, target search for ISO programming
            /// </summary>
            SearchStartWithSRCHM = 4,
            /// <summary>
            /// Blocksearch with GOTOB is active, target search for simple programming
            /// </summary>
            SearchStartWithGOTOA = 5,
            /// <summary>
            /// Blocksearch with SRCH or SRSTP is active, target search for ISO programming
            /// </summary>
            SearchStartWithGOTOM = 6,
            /// <summary>
            /// Blocksearch with SRCH or SRSTP is active, end search for simple programming
            /// </summary>
            SearchEndWithSRCHA = 7,
            /// <summary>
            /// Blocksearch with SRCH or SRSTP is active, end search for ISO programming
            /// </summary>
            SearchEndWithSRCHM = 8,
            /// <summary>
            /// Destination of blocksearch with SRCH or SRSTP is found for simple programming
            /// </summary>
            FoundSRCHA = 9,
            /// <summary>
            /// Destination of blocksearch with SRCH or SRSTP is found for ISO programming
            /// </summary>
            FoundSRCHM = 10,
            /// <summary>
            /// Blocksearch execution ready for simple programming
            /// </summary>
            CollectExecReadyA = 11,
            /// <summary>
            /// Blocksearch execution ready for ISO programming
            /// </summary>
            CollectExecReadyM = 12,
            /// <summary>
            /// Activation of detected destination for simple programming, Process the program to destination position
            /// </summary>
            CollectExecRunA = 13,
            /// <summary>
            /// Activation of detected destication for ISO programming, Process the program to destination position
            /// </summary>
            CollectExecRunM = 14,
            /// <summary>
            /// Blocksearch execution in end for simple programming, every thing ready
            /// </summary>
            CollectExecEndA = 15,
            /// <summary>
            /// Blocksearch execution in end for ISO programming, every thing ready
            /// </summary>
            CollectExecEndM = 16,
            /// <summary>
            /// Intd initialize with GOTOB, simple programming
            /// </summary>
            INTDStartWithGOTOA = 21,
            /// <summary>
            /// Intd initialize with SRCH or SRSTP
            /// </summary>
            INTDStartWithSRCHA = 22,
        }
        /// <summary>
        /// Address character with value collected per search
        /// </summary>
        public struct ChSearchASCIIDat
        {
            /// <summary>
            /// Address character
            /// </summary>
            public char Address;
            /// <summary>
            /// Programmed value
            /// </summary>
            public double Value;
            /// <summary>
            /// Absolute or incremental flag
            /// </summary>
            public sbyte LogInc;
        }
        /// <summary>collect data per Machine to destination position
        /// M Code Groupe 1 bis 16
        /// </summary>
        public struct ChSearchMCode
        {
            /// <summary>
            /// M value which is programmed per search for Group 1
            /// </summary>
            public int MGR1;
            /// <summary>
            /// M value which is programmed per search for Group 2
            /// </summary>
            public int MGR2;
            /// <summary>
            /// M value which is programmed per search for Group 3
            /// </summary>
            public int MGR3;
            /// <summary>
            /// M value which is programmed per search for Group 4
            /// </summary>
            public int MGR4;
            /// <summary>
            /// M value which is programmed per search for Group 5
            /// </summary>
            public int MGR5;
            /// <summary>
            /// M value which is programmed per search for Group 6
            /// </summary>
            public int MGR6;
            /// <summary>
            /// M value which is programmed per search for Group 7
            /// </summary>
            public int MGR7;
            /// <summary>
            /// M value which is programmed per search for Group 8
            /// </summary>
            public int MGR8;
            /// <summary>
            /// M value which is programmed per search for Group 9
            /// </summary>
            public int MGR9;
            /// <summary>
            /// M value which is programmed per search for Group 10
            /// </summary>
            public int MGR10;
            /// <summary>
            /// M value which is programmed per search for Group 11
            /// </summary>
            public int MGR11;
            /// <summary>
            /// M value which is programmed per search for Group 12
            /// </summary>
            public int MGR12;
            /// <summary>
            /// M value which is programmed per search for Group 13
            /// </summary>
            public int MGR13;
            /// <summary>
            /// M value which is programmed per search for Group 14
            /// </summary>
            public int MGR14;
            /// <summary>
            /// M value which is programmed per search for Group 15
            /// </summary>
            public int MGR15;
            /// <summary>
            /// M value which is programmed per search for Group 16
            /// </summary>
            public int MGR16;
        }
        /// <summary>collect data per Machine to destination position
        /// M Code Groupe 1 bis 16
        /// </summary>
        public struct ChSearchData
        {
            /// <summary>
            /// Actual count of Iteration
            /// </summary>
            public int Iternumber;
            /// <summary>
            /// Other M functions collection which are programmed per search
            /// </summary>
            public ChSearchMCode MCodeOther;
            /// <summary>
            /// M functions collection in group which are programmed per search
            /// </summary>
            public ChSearchMCode MCodeGroup;
            /// <summary>
            /// Spindle number for the programmed spindle speed
            /// </summary>
            public int Spnumb;
            /// <summary>
            /// Clamping the Maximum Speed
            /// </summary>
            public int MaxSpSpeedClamp;
            /// <summary>
            /// Constnat surface speed of spindle
            /// </summary>
            public int ConstSurfSpeed;
            /// <summary>
            /// Constnat surface speed condition
            /// </summary>
            public sbyte ConstSurfP;
            /// <summary>
            /// Bool value for toolchange occurring
            /// </summary> 
            [MarshalAs(UnmanagedType.U1)]
            public bool ToolChng;
            /// <summary>
            /// Tool activate provide the already active tool
            /// </summary>
            public int ToolPre;
            /// <summary>
            ///Tool activate provide the actual tool
            /// </summary>
            public int ToolAct;
            /// <summary>
            /// Count of programmed spindle speed in per channel
            /// </summary>
            public int NumberofPrgrSp;
            /// <summary>
            /// Auxillary function of PLC
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public ChSearchASCIIDat[] PLCAuxFunc;
            /// <summary>
            /// Active subroutine A to D
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public ChSearchASCIIDat[] ABCSmacro;
            /// <summary>
            /// Active programm macro A to D
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public ChSearchASCIIDat[] ASCIImacro;
            /// <summary>
            /// New programm macro call bit
            /// </summary>
            public bool PrgmacroSection;
        }
        /// <summary>
        ///Data for the Remain path
        /// </summary>
        public struct ChSearchRemainPath
        {
            /// <summary>
            /// Mask for axis retrace which is active
            /// </summary>
            public int RetraceAxesMask;
            /// <summary>
            /// distance to move axis 1
            /// </summary>
            public double iptrAxis1;
            /// <summary>
            /// distance to move axis 2
            /// </summary>
            public double iptrAxis2;
            /// <summary>
            /// distance to move axis 3
            /// </summary>
            public double iptrAxis3;
            /// <summary>
            /// distance to move axis 4
            /// </summary>
            public double iptrAxis4;
            /// <summary>
            /// distance to move axis 5
            /// </summary>
            public double iptrAxis5;
            /// <summary>
            /// distance to move axis 6
            /// </summary>
            public double iptrAxis6;
            /// <summary>
            /// distance to move axis 7
            /// </summary>
            public double iptrAxis7;
            /// <summary>
            /// distance to move axis 8
            /// </summary>
            public double iptrAxis8;
            /// <summary>
            /// distance to move axis 9
            /// </summary>
            public double iptrAxis9;
            /// <summary>
            /// distance to move axis 10
            /// </summary>
            public double iptrAxis10;
            /// <summary>
            /// distance to move axis 11
            /// </summary>
            public double iptrAxis11;
            /// <summary>
            /// distance to move axis 12
            /// </summary>
            public double iptrAxis12;
            /// <summary>
            /// distance to move axis 13
            /// </summary>
            public double iptrAxis13;
            /// <summary>
            /// distance to move axis 14
            /// </summary>
            public double iptrAxis14;
            /// <summary>
            /// distance to move axis 15
            /// </summary>
            public double iptrAxis15;
            /// <summary>
            /// distance to move axis 16
            /// </summary>
            public double iptrAxis16;
        }
        /// <summary>collect data per spindle to destination position
        /// M Machine code which are programmed per spindle
        /// </summary>
        public struct ChSearchSpData
        {
            /// <summary>
            /// Conatins the index of gear
            /// </summary>
            public int GlIndex;
            /// <summary>
            /// Activates reprogramming the spindle
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool SpProgrammed;
            /// <summary>
            /// Activates reprogramming the spindle
            /// </summary>
            public int MGear;
            /// <summary>
            /// Spindle value that should be determined
            /// </summary>
            public double Spindle;
            /// <summary>
            /// Actual M function values can be modified
            /// </summary>
            public int MRev;
            /// <summary>
            /// Toolchange occurring
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool ToolChng;
            /// <summary>
            /// Tool active provides the already active tool
            /// </summary>
            public int ToolPre;
            /// <summary>
            /// Tool active provides the actual tool
            /// </summary>
            public int ToolAct;
        }

        /// <summary>parse and analyse the programm string for a certain channel
        ///
        /// </summary>
        /// <param name="ch">channel</param>
        /// <param name="aut">Main program (True) or subroutine (False)</param>
        /// <param name="program">activated NC file</param>
        /// <param name="charnumber">Total number of characters in programm</param>
        /// <param name="linelength">Maximum line length that may be search (maxcnum of connected line)</param>
        /// <param name="iternumber">Actual number of iterations for jump instructions</param>
        /// <returns>ERR_TRANS(-1) transfer not initialized
        /// ret==0 ok
        /// ret >0 Error code of parse and analyse</returns> 
        public static int SetProgramSearch(int ch, int aut, [MarshalAs(UnmanagedType.LPWStr)] string program, int charnumber, int linelength, int iternumber)
        {
            return BlockSearchSerialize.SetProgramSearch(ch, aut, program, charnumber, linelength, iternumber);
        }

        /// <summary>parse and analyse the programm string for a certain channel
        /// </summary>
        /// <param name="ch">channel</param>
        /// <param name="aut">Main program (True) or subroutine (False)</param>
        /// <param name="searchstate">Search state</param>
        /// <returns>ERR_TRANS (-1) no search</returns> 
        public static int SetProgramSearchState(int ch, int aut, BlockSearchState searchstate)
        {
            return BlockSearchSerialize.SetProgramSearchState(ch, aut, searchstate);
        }
        /// <summary>
        /// read searchstate
        /// </summary>
        /// <param name="ch">channel</param>
        /// <param name="aut">False/True</param>
        /// <param name="searchstate">Instate contains BLockSearchState</param>
        /// <returns>TRANS_NOK/TRANS_OK</returns>
        public static int GetProgramSearchState(int ch, int aut, ref BlockSearchState searchstate)
        {
            return BlockSearchSerialize.GetProgramSearchState(ch, aut, ref searchstate);
        }
        /// <summary>set program search returns characters at found command
        /// </summary>
        /// <param name="ch">channel</param>
        /// <param name="blocks">programm blocks ins string</param>
        /// <param name="blocksPos">Block number of every block</param>
        /// <param name="end">End of blocksearch</param>  
        /// <returns>'N' search request
        /// 'Y' confirmation
        /// </returns>
        public static char SetProgramSearchRetsBlocks(int ch, [MarshalAs(UnmanagedType.LPWStr)] string blocks, [MarshalAs(UnmanagedType.LPWStr)] string blocksPos, bool end)
        {
            return BlockSearchSerialize.SetProgramSearchRetsBlocks(ch, blocks, blocksPos, end);
        }
        /// <summary>
        /// Read mscode values which are programmed in an iteration. Every M is split
        /// programmed in an iteration
        /// </summary>
        /// <param name="ch">channel</param>
        /// <param name="SrchData">Search data</param>
        /// <returns>ERR_TRANS (-1) no search
        ///TRANS_OK 
        /// </returns>
        public static byte GetProgramSearchMST(int ch, ref ChSearchData SrchData)
        {
            return BlockSearchSerialize.GetProgramSearchMST(ch, ref SrchData);
        }
        /// <summary>
        /// Contains the Spindle mask,Gear dependent speed limit.
        ///programmed value for the analyzed partial program range.
        /// </summary>
        /// <param name="ch">Index of the channel (starting at 0).</param>
        /// <param name="SpPhyIndex">Index of the spindle (starting at 0).</param>
        /// <param name="SpindleData">Contains the Spindle value, Gear index, M-code function, exchanged M-code function, Application status of the rpm limit and Application status.</param>
        /// <returns>TRANS_NOK   (-1) Transfer error C++</returns>
        public static byte GetProgramSearchSpindleData(int ch, int SpPhyIndex, ref ChSearchSpData SpindleData)
        {
            return BlockSearchSerialize.GetProgramSearchSpindleData(ch, SpPhyIndex, ref SpindleData);
        }
        /// <summary>
        ///Reads the marked axes and the remaining distances when returning to the contour.
        /// </summary>
        /// <param name="ch">Index of the channel (starting at 0).</param>
        /// <param name="Remain">Contains the mask with marked axes and remaining distance of these axes</param>
        /// <returns>return value TRANS_NOK (-1), byte otherwise, see description of BradeTro.Communication.Transfer()</returns>
        public static byte GetProgramSearchRemainPath(int ch, ref ChSearchRemainPath Remain)
        {
            return BlockSearchSerialize.GetProgramSearchRemainPath(ch, ref Remain);
        }
        /// <summary>
        ///Read the File precalculation INTD time data
        /// </summary>
        /// <param name="ch">Index of the channel (starting at 0).</param>
        /// <param name="iItemIndex">Item index within the intd data set</param>
        /// <param name="iLastToolChange">Last INTD Tool has a differnt index, determination over file differ is not possible</param>
        /// <param name="oFileName">output absolute program file name with extension (Models/../main_200.ISO)</param>
        /// <param name="oFilePtrIntd">output PrtIntd value for the Auswerter instance, can be used in SetProgramSearch</param>
        /// <param name="oIntdLineLen">output value for LineLen, can be used in SetProgramSearch</param>
        /// <param name="oIterNum">output value for Iternum, can be used in SetProgramSearch</param>
        /// <returns>Error code of parse and analyse</returns>
        public static int GetProgramIntdData(int ch, int iItemIndex, bool iLastToolChange, ref string oFileName, ref int oFilePtrIntd, ref int oIntdLineLen, ref int oIterNum)
        {
            return BlockSearchSerialize.GetProgramIntdData(ch, iItemIndex, iLastToolChange, ref oFileName, ref oFilePtrIntd, ref oIntdLineLen, ref oIterNum);
        }
    }
}
