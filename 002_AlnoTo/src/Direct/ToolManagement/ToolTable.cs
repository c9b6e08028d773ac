using System.Runtime.InteropServices;
using System;

namespace AlnoTo.Direct.ToolManagement
{
    /****************Sotto specifiche paragrafo: formattazione codice ***************/ 
    /* Per non limitare lo svulppo di applicativi i nuovi enum non vanno commentati.
     * I bitfield vanno commentati per ogni bit
     * Le strutture vanno commentate. Il commento può fare riferimento a un eventuale wiki
     *******************************************************************/ 
    public class ToolTable
    {
        /*****************************************************************
         * Dimensione della tabella
         ****************************************************************/
/// <summary>
/// Get the number of utensil rows in the table (Slots with tools + Spare slots).
/// </summary>
        public static int getToolTableLength()
        {
            return ToolTableSerialize.getToolTableLength();
        }


        /*****************************************************************
         * Lista dei dati presenti nella tabella
         ****************************************************************/
/// <summary>
/// Returns the number of used rows.
/// </summary>
        public static int getNumbUsedUserData()
        {
            return ToolTableSerialize.getNumbUsedUserData();
        }

        /*****************************************************************
         * Identificativo del tool
         ****************************************************************/
/// <summary>
/// Get the target tool identifier.
/// </summary>
        public static int getToolRow_Id(int n)
        {
            return ToolTableSerialize.getToolRow_Id(n);
        }
/// <summary>
/// Get the target tool nickname.
/// </summary>
        public static void getToolRow_NickName(int n, ref String data)
        {
            ToolTableSerialize.getToolRow_NickName(n, ref data);
        }
/// <summary>
/// Get the target row tool life time.
/// </summary>
        public static uint getToolRow_LifeCount(int n)
        {
            return ToolTableSerialize.getToolRow_LifeCount(n);
        }
/// <summary>
/// Get the target row tool life limit.
/// </summary>
        public static uint getToolRow_LifeMax(int n)
        {
            return ToolTableSerialize.getToolRow_LifeMax(n);
        }
/// <summary>
/// Get the target row tool life notice
 /// </summary>
        public static uint getToolRow_LifeNotice(int n)
        {
            return ToolTableSerialize.getToolRow_LifeNotice(n);
        }
/// <summary>
/// Get the target row tool life state.
/// </summary>
        public static int getToolRow_LifeState(int n)
        {
            return ToolTableSerialize.getToolRow_LifeState(n);
        }
/// <summary>
/// Get info associated with the tool type.
/// </summary>
        public static int getToolRow_Info(int n)
        {
            return ToolTableSerialize.getToolRow_Info(n);
        }
/// <summary>
/// Get the tool width in mm.
/// </summary>
        public static int getToolRow_Width(int n)
        {
            return ToolTableSerialize.getToolRow_Width(n);
        }
/// <summary>
/// Get the H index associated with the tool.
/// </summary>
        public static int getToolRow_Hindex(int n)
        {
            return ToolTableSerialize.getToolRow_Hindex(n);
        }
/// <summary>
/// Get the D index associated with the tool.
/// </summary>
        public static int getToolRow_Dindex(int n)
        {
            return ToolTableSerialize.getToolRow_Dindex(n);
        }
/// <summary>
/// Get the G index associated with the tool.
/// </summary>
        public static int getToolRow_Gindex(int n)
        {
            return ToolTableSerialize.getToolRow_Gindex(n);
        }
/// <summary>
/// Get the W index associated with the tool.
/// </summary>
        public static int getToolRow_Windex(int n)
        {
            return ToolTableSerialize.getToolRow_Windex(n);
        }
/// <summary>
/// Get the spindle speed associated with the tool.
/// </summary>
        public static int getToolRow_SpindleSpeed(int n)
        {
            return ToolTableSerialize.getToolRow_SpindleSpeed(n);
        }
/// <summary>
/// Get the feed rate associated with the tool.
/// </summary>
        public static bool getToolRow_FeedRate(int n, ref double oFeed)
        {
            return ToolTableSerialize.getToolRow_FeedRate(n, ref oFeed);
        }
/// <summary>
/// Get the target row tool user bit.
/// </summary>
        public static int getToolRow_UserBit(int n)
        {
            return ToolTableSerialize.getToolRow_UserBit(n);
        }
/// <summary>
/// Get the target row user double data.
/// </summary>
        public static int getToolRow_UserDouble(int n, int iIndex, ref double oData)
        {
            return ToolTableSerialize.getToolRow_UserDouble(n, iIndex, ref oData);
        }
/// <summary>
/// Get the target tool cartridge id.
/// </summary>
        public static int getToolRow_CartridgeId(int n)
        {
            return ToolTableSerialize.getToolRow_CartridgeId(n);
        }
/// <summary>
/// Get the target tool pot id.
/// </summary>
        public static int getToolRow_PotId(int n)
        {
            return ToolTableSerialize.getToolRow_PotId(n);
        }
        /// <summary>
        /// Get the all tool data.
        /// </summary>
        /// <param name="n">the magazine number</param>
        /// <param name="oData">the tool data</param>
        /// <returns> 
        ///  0    = read succesfull; 
        ///  1000 = NoToolInMagazine; 
        ///  -1000 = invalid magazine id;  
        /// </returns>
        public static int getToolRow_AllData(int n, ref sRowTransfer oData)
        {
            return ToolTableSerialize.getToolRow_AllData(n, ref oData);
        }

        /*****************************************************************
         * Informative enumeration: uploadable life status
         ****************************************************************/
        public enum eLifeSt : byte
        {
            NotPerformed = 0,
            ToolNotYetUsed = 1,
            LifeRemains = 2,
            LifeExpired = 3,
            ToolBreakage = 4,
            LifeRemainsNotice = 0x40
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct sToolInfoExt
        {
            /*****************************************************************
             * Informative enumeration: ExtendedTool info (tInfo bit field)
             ****************************************************************/
            /*? Indices:
             *      tId                 tool identifier
             *      tInfo[0]            tool and spindle mode:
            0x0000 tool not initialized
            0x0001 tool returning
            0x0002 tool not active
            0x0004 spindle usable in agreement with T tool
            0x0008 measure cutting edge
            0x0010 spindle control
            0x0020 spindle in jog mode
            0x0040 not able to serve this spindle in automatic mode
            0x0080 standby tool
            0x0100 tool with wear
            0x0200 tools not allowed on machine
            0x0400 tool in sister tool group
            0x0800 not for multi-channel operations
            0x1000 monitor tool
            0x2000 tool-related discharge warning
            0x4000 manually position automatic/volatile ‘machine present’
            0x8000 tool locked out (unusable)
            0x00000000 tool type independent of direction
            0x00010000 tool up to 225° swivel
            0x00020000 with axial and radial swivel
            0x00040000 tool with external axial direction
            0x00080000 tool with axial direction, perpendicular axis
            0x00100000 tool with axial direction, parallel axis
            0x00200000 tool plane with axial direction, internal axial direction
            0x00400000 tool plane with axial direction, external axial direction
            0x00800000 tool plane with axial direction, palel axis
            0x40000000 correction mode independent of direction
            0x80000000 cutting edge number in the correction values independent of direction
             */
            public int Info;
            public bool SpindleCW
            {
                get { return (Info & 0x00000001) != 0; }
                set { if (value) Info |= 1; else Info &= ~1; }
            }
            public bool SpindleCCW
            {
                get { return (Info & 0x00000002) != 0; }
                set { if (value) Info |= 2; else Info &= ~2; }
            }
            public bool SpindleOrient
            {
                get { return (Info & 0x00000004) != 0; }
                set { if (value) Info |= 4; else Info &= ~4; }
            }
            public bool Coolant1
            {
                get { return (Info & 0x00000010) != 0; }
                set { if (value) Info |= 16; else Info &= ~16; }
            }
            public bool Coolant2
            {
                get { return (Info & 0x00000020) != 0; }
                set { if (value) Info |= 32; else Info &= ~32; }
            }
            public bool Coolant3
            {
                get { return (Info & 0x00000040) != 0; }
                set { if (value) Info |= 64; else Info &= ~64; }
            }
            public bool Coolant4
            {
                get { return (Info & 0x00000080) != 0; }
                set { if (value) Info |= 128; else Info &= ~128; }
            }
        }

        /*****************************************************************
         * Tool row data structure 
         ****************************************************************/
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct sRowTransfer
        {
            public int Id;
            public int Info;
            public int Width;
            public byte LifeState;
            public uint LifeCount;
            public uint LifeMax;
            public uint LifeNotice;
            public int H_index;
            public int D_index;
            public int G_index;
            public int W_index;
            public int SpindleSpeed;
            public double FeedRate;
            public int UserBit;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 19)]
            public double[] UserDouble;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 34)] private byte[] ValueValid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public String NickName;
            public int CartridgeId;
            public int PotId;
            public short NoOfSisterTools; // sister tools only: total number of sister tools on the magazine 
            public short NoOfRemainSisterTools; // sister tools only: number of sister tools remaining life time
            public tToolRowExt DataExt;
                                   
        }

         // the following extension has to be transferred by a special access function because it`s size is not determined at compile time.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct tToolRowExt
        {
            private int MyIndex;
            public int ReplacementToolRowIdx;
            public sToolInfoExt ToolInfoExt; // mirror of toolconfigint.id[0]
            public int OrigMgzNo;
            public int OrigPotNo;
            short NoOfUsedCuttingEdges;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)] public short[] CuttingEdgeList;
        }
        /*****************************************************************
        * Methods to change data using mutex
        ****************************************************************/
        // Write Tool data plus all UserData for current cutting edge  
        public static int setToolRow_Id(int n, int data, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_Id(n, data, UseMutex);
        }
        public static int setToolRow_NickName(int n, String data, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_NickName(n, data, UseMutex);
        }
        public static int setToolRow_LifeCount(int n, uint data, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_LifeCount(n, data, UseMutex);
        }
        public static int setToolRow_LifeMax(int n, uint data, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_LifeMax(n, data, UseMutex);
        }
        public static int setToolRow_LifeNotice(int n, uint data, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_LifeNotice(n, data, UseMutex);
        }
        public static int setToolRow_LifeState(int n, int data, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_LifeState(n, data, UseMutex);
        }

        /*****************************************************************
         * Methods to change tool data for current cutting edge only
         ****************************************************************/
        /*! NOTE: changing CuttingEdge read all current tool data.
         *        Then execute the change and update all tool data.
        */
        public static int setToolRow_Info(int n, int data, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_Info(n, data, UseMutex);
        }
        public static int setToolRow_Width(int n, int data, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_Width(n, data, UseMutex);
        }
        public static int setToolRow_Hindex(int n, int iHindex, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_Hindex(n, iHindex, UseMutex);
        }
        public static int setToolRow_Dindex(int n, int iDindex, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_Dindex(n, iDindex, UseMutex);
        }
        public static int setToolRow_Gindex(int n, int iGindex, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_Gindex(n, iGindex, UseMutex);
        }
        public static int setToolRow_Windex(int n, int iWindex, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_Windex(n, iWindex, UseMutex);
        }
        public static int setToolRow_SpindleSpeed(int n, int iSpeed, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_SpindleSpeed(n, iSpeed, UseMutex);
        }
        public static int setToolRow_FeedRate(int n, double iFeed, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_FeedRate(n, iFeed, UseMutex);
        }
        public static int setToolRow_UserBit(int n, int iData, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_UserBit(n, iData, UseMutex);
        }
        public static int setToolRow_UserDouble(int n, int iIndex, double iData, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_UserDouble(n, iIndex, iData,UseMutex);
        }
        public static int setToolRow_ReplacementId(int n, int iData, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_ReplacementId(n, iData, UseMutex);
        }
        public static int setToolRow_CuttingEdge(int n, eCuttingEdgeModCmd iCmd, Int16 iCuttingEdgeNewRelNumber, Int16 iCuttingEdgeOldRelNumber, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_CuttingEdge(n, iCmd, iCuttingEdgeNewRelNumber, iCuttingEdgeOldRelNumber, UseMutex);
        }
        public static int setToolRow_ClearAllData(int n, bool UseMutex)
        {
            return ToolTableSerialize.setToolRow_ClearAllData(n, UseMutex);
        }

        /*---------------------------------------------------------------*/
        /* Action to be performed on the master tool when a cutting edge is added or modified.*/
        public enum eCuttingEdgeModCmd : sbyte
        {
            /* No set cutting edge is called. All tool data set */
            NoCmd = 0,

            /* OLD cutting edge number, if misleading or CE=CE.D, changed by NEW cutting edge number */
            AddNew = 1,

            /* OLD cutting edge number, NEW cutting edge number */
            Mov = 2,

            /* OLD cutting edge number, sisters not deleted , n.o. shift left, if master tool */
            Delete = 3,

            /* OLD cutting edge number, sisters not deleted ,  
             * n.o. shift left, if master tool */
            DeleteAll = 4
        }
    }
}
