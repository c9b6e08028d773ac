#region Using

using System;
using System.Runtime.InteropServices;

#endregion

namespace AlnoTo.Direct.Channel
{
    internal class ToolSolidSerialize
    {
        //           "GetToolSolidMill_Type"  Const
        private static uint M_GetToolSolidMill_Type = 71501;
        //           "SetToolSolidMill_Type"  Const
        private static uint M_SetToolSolidMill_Type = 71502;

        //           "GetToolSolidMill_NoseRad"  Const
        private static uint M_GetToolSolidMill_NoseRad = 71503;
        //           "SetToolSolidMill_NoseRad"  Const
        private static uint M_SetToolSolidMill_NoseRad = 71504;

        //           "GetToolSolidMill_CutLength"  Const
        private static uint M_GetToolSolidMill_CutLength = 71505;
        //           "SetToolSolidMill_CutLength"  Const
        private static uint M_SetToolSolidMill_CutLength = 71506;

        //           "GetToolSolidMill_NumbOfCuttingEdges"  Const
        private static uint M_GetToolSolidMill_NumbOfCuttingEdges = 71507;
        //           "SetToolSolidMill_NumbOfCuttingEdges"  Const
        private static uint M_SetToolSolidMill_NumbOfCuttingEdges = 71508;

        //           "GetToolSolidMill_DrillAngle"  Const
        private static uint M_GetToolSolidMill_DrillAngle = 71509;
        //           "SetToolSolidMill_DrillAngle"  Const
        private static uint M_SetToolSolidMill_DrillAngle = 71510;

        //           "GetToolSolidMill_AllData"  Const
        private static uint M_GetToolSolidMill_AllData = 71511;
        //           "SetToolSolidMill_AllData"  Const
        private static uint M_SetToolSolidMill_AllData = 71512;

        //           "GetToolSolidMill_ToolNoseRadWear"  Const
        private static uint M_GetToolSolidMill_ToolNoseRadWear = 71513;
        //           "SetToolSolidMill_ToolNoseRadWear"  Const
        private static uint M_SetToolSolidMill_ToolNoseRadWear = 71514;

        //           "GetToolSolidMill_ShankDiam"  Const
        private static uint M_GetToolSolidMill_ShankDiam = 71515;
        //           "SetToolSolidMill_ShankDiam"  Const
        private static uint M_SetToolSolidMill_ShankDiam = 71516;

        // Start=1, Stop=0
        private static uint M_SetToolSolidMill_ImportStartStop = 71517;

        /// <summary>
        /// Get Actual Mill Tool Type
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "Value">Tool type, value from enumeration eToolSolidType eProgTC, eProgToolCarrierNom, eProgCutBlade, eProgCutBladeFluted, eProgCutRotating, eProgCutBladeMulti</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int GetType(int chIndex, int offsetIndex, ref ToolSolid.eToolSolidType Value)
        {
            s_71501_71502 bData = new s_71501_71502();
            bData.InitGetType();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            Value = bData.Value_Data;

            return bData.Return_Data;
        }

        /// <summary>
        /// Set Actual Mill Tool Type
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "Value">Tool type, value from enumeration eToolSolidType eProgTC, eProgToolCarrierNom, eProgCutBlade, eProgCutBladeFluted, eProgCutRotating, eProgCutBladeMulti</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int SetType(int chIndex, int offsetIndex, ToolSolid.eToolSolidType Value)
        {
            s_71501_71502 bData = new s_71501_71502();
            bData.InitSetType();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;
            bData.Value_Data = Value;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            return bData.Return_Data;
        }

        /// <summary>
        /// Get Actual Tool Nose Radius
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "Value">Tool nose radius in Microns</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int GetNoseRad(int chIndex, int offsetIndex, ref double Value)
        {
            s_71503_71504 bData = new s_71503_71504();
            bData.InitGetNoseRad();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            Value = bData.Value_Data;

            return bData.Return_Data;
        }

        /// <summary>
        /// Set Actual Tool Nose Radius
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "Value">Tool nose radius in Microns</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int SetNoseRad(int chIndex, int offsetIndex, double Value)
        {
            s_71503_71504 bData = new s_71503_71504();
            bData.InitSetNoseRad();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;
            bData.Value_Data = Value;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            return bData.Return_Data;
        }

        /// <summary>
        /// Get Actual Tool Cutting Length of tool L1
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "Value">L1 in Microns</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int GetCutLength(int chIndex, int offsetIndex, ref double Value)
        {
            s_71503_71504 bData = new s_71503_71504();
            bData.InitGetCutLength();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            Value = bData.Value_Data;

            return bData.Return_Data;
        }

        /// <summary>
        /// Set Actual Tool Cutting Length of tool L1
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "Value">L1 in Microns</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int SetCutLength(int chIndex, int offsetIndex, double Value)
        {
            s_71503_71504 bData = new s_71503_71504();
            bData.InitSetCutLength();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;
            bData.Value_Data = Value;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            return bData.Return_Data;
        }

        /// <summary>
        /// Get Actual Tool Drill Angle
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "Value">Tool Drill Angle</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>

        public static int GetDrillAngle(int chIndex, int offsetIndex, ref double Value)
        {
            s_71503_71504 bData = new s_71503_71504();
            bData.InitGetDrillAngle();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            Value = bData.Value_Data;

            return bData.Return_Data;
        }

        /// <summary>
        /// Set Actual Tool Drill Angle
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "Value">Tool Drill Angle</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int SetDrillAngle(int chIndex, int offsetIndex, double Value)
        {
            s_71503_71504 bData = new s_71503_71504();
            bData.InitSetDrillAngle();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;
            bData.Value_Data = Value;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            return bData.Return_Data;
        }

        /// <summary>
        /// Get Actual Tool Number of Cutting Edges
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "Value">Tool Number of Cutting Edges</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int GetNumbOfCuttingEdges(int chIndex, int offsetIndex, ref int Value)
        {
            s_71507_71508 bData = new s_71507_71508();
            bData.InitGetNumbOfCuttingEdges();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            Value = bData.Value_Data;

            return bData.Return_Data;
        }

        /// <summary>
        /// Set Actual Tool Number of Cutting Edges
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "Value">Tool Number of Cutting Edges</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int SetNumbOfCuttingEdges(int chIndex, int offsetIndex, int Value)
        {
            s_71507_71508 bData = new s_71507_71508();
            bData.InitSetNumbOfCuttingEdges();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;
            bData.Value_Data = Value;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            return bData.Return_Data;
        }

        /// <summary>
        /// Get Actual Tool nose radius Wear
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "oNoseRadWear">Tool nose radius Wear in Microns</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int GetNoseRadWear(int chIndex, int offsetIndex, ref double oNoseRadWear)
        {
            s_71503_71504 bData = new s_71503_71504();
            bData.InitGetNoseRadWear();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            oNoseRadWear = bData.Value_Data;

            return bData.Return_Data;
        }

        /// <summary>
        /// Get Actual Tool Shank Diam
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "oShankDiam">Tool Shank Diam in Microns</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int GetShankDiam(int chIndex, int offsetIndex, ref double oShankDiam)
        {
            s_71503_71504 bData = new s_71503_71504();
            bData.InitGetShankDiam();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            oShankDiam = bData.Value_Data;

            return bData.Return_Data;
        }

        /// <summary>
        /// Set Actual Tool nose radius Wear
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "iNoseRadWear">Tool nose radius Wear in Microns</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int SetNoseRadWear(int chIndex, int offsetIndex, double iNoseRadWear)
        {
            s_71503_71504 bData = new s_71503_71504();
            bData.InitSetNoseRadWear();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;
            bData.Value_Data = iNoseRadWear;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            return bData.Return_Data;
        }

        /// <summary>
        /// Set Actual Tool Shank Diam
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "iShankDiam">Tool Shank Diam in Microns</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int SetShankDiam(int chIndex, int offsetIndex, double iShankDiam)
        {
            s_71503_71504 bData = new s_71503_71504();
            bData.InitSetShankDiam();

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;
            bData.Value_Data = iShankDiam;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            return bData.Return_Data;
        }
        #region All tool data

        /// <summary>
        /// Get actual mill tool All Tool Data. Combined Set and Get functions.
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "oToolType">Tool type, value from enumeration eToolSolidType eProgTC, eProgToolCarrierNom, eProgCutBlade, eProgCutBladeFluted, eProgCutRotating, eProgCutBladeMulti</param>
        /// <param name = "oToolNoseRad">Tool nose radius in Microns</param>
        /// <param name = "oCutLength">Tool L Cutting lenth in Microns</param>
        /// <param name = "oNumbOfCuttingEdges">Tool Number of Cutting Edges</param>
        /// <param name = "oDrillAngle">Tool Drill Angle</param>
        /// <param name = "oToolNoseRadWear">Tool nose radius Wear in Microns</param>
        /// <param name = "oShankDiam">Tool Shank Diam in Microns</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int GetAllData(int chIndex, int offsetIndex,
            ref ToolSolid.eToolSolidType oToolType, ref double oToolNoseRad, ref double oCutLength,
            ref int oNumbOfCuttingEdges, ref double oDrillAngle, ref double oToolNoseRadWear, ref double oShankDiam)
        {
            s_71511 bData = new s_71511();
            bData.Init(false);

            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            oToolType = bData.ToolType;
            oToolNoseRad = bData.ToolNoseRad;
            oCutLength = bData.CutLength;
            oNumbOfCuttingEdges = bData.NumbOfCuttingEdges;
            oDrillAngle = bData.DrillAngle;
            oToolNoseRadWear = bData.ToolNoseRadWear;
            oShankDiam = bData.ShankDiam;

            return bData.Return_Data;
        }

        /// <summary>
        /// Set actual mill tool All Tool Data. Combined Set and Get functions.
        /// </summary>
        /// <param name = "chIndex">Channel #</param>
        /// <param name = "offsetIndex">D.O. Index</param>
        /// <param name = "oToolType">Tool type, value from enumeration eToolSolidType eProgTC, eProgToolCarrierNom, eProgCutBlade, eProgCutBladeFluted, eProgCutRotating, eProgCutBladeMulti</param>
        /// <param name = "oToolNoseRad">Tool nose radius in Microns</param>
        /// <param name = "oCutLength">Tool L Cutting lenth in Microns</param>
        /// <param name = "oNumbOfCuttingEdges">Tool Number of Cutting Edges</param>
        /// <param name = "oDrillAngle">Tool Drill Angle</param>
        /// <param name = "oToolNoseRadWear">Tool nose radius Wear in Microns</param>
        /// <param name = "oShankDiam">Tool Shank Diam in Microns</param>
        /// <returns>=0(NCInterface:Ok) or -1.</returns>
        public static int SetAllData(int chIndex, int offsetIndex,
            ToolSolid.eToolSolidType oToolType, double oToolNoseRad, double oCutLength,
            int oNumbOfCuttingEdges, double oDrillAngle, double oToolNoseRadWear, double oShankDiam)
        {
            s_71511 bData = new s_71511();
            bData.Init(true);


            bData.chIndex_Data = chIndex;
            bData.offsetIndex_Data = offsetIndex;
            bData.ToolType = oToolType;
            bData.ToolNoseRad = oToolNoseRad;
            bData.CutLength = oCutLength;
            bData.NumbOfCuttingEdges = oNumbOfCuttingEdges;
            bData.DrillAngle = oDrillAngle;
            bData.ToolNoseRadWear = oToolNoseRadWear;
            bData.ShankDiam = oShankDiam;

            bool ret = VELRETORInternal.Interface.TransferData(ref bData);
            if (!ret) return -1;

            return bData.Return_Data;
        }

        #endregion

        #region Parameter structure defines
        /* Constant Structure*
         * 
         * Type COMMON - 71501
		 * Get mill tool type
         *
         * Type COMMON - 71502
		 * Set mill tool type
         *
         * Type COMMON - 71503
		 * Get tool nose radius
         *
         * Type COMMON - 71504
		 * Set tool nose radius
         *
         * Type COMMON - 71505
		 * Get cutting length of tool L1
         *
         * Type COMMON - 71506
		 * Set cutting length of tool L1
         *
         * Type COMMON - 71507
		 * Get number of cutting edges
         *
         * Type COMMON - 71508
		 * Set number of cutting edges
         * 
         * Type COMMON - 71509
		 * Get tool drill angle
         *
         * Type COMMON - 71510
		 * Set tool drill angle
		 * 
         * Type COMMON - 71511
		 * Get all mill tool data
         *
         * Type COMMON - 71512
		 * Set all mill tool data
         *
         * Type COMMON - 71513
		 * Get mill tool nose radius wear
         *
         * Type COMMON - 71514
		 * Set mill tool nose radius wear
         *
         * Type COMMON - 71515
		 *  Get mill tool shank diameter
         *
         * Type COMMON - 71516
		 * Set mill tool shank diameter
         *
         * Type COMMON - 71517
         * Start = 1, Stop = 0
         * 
         */

        /* Set Parameter Structure 71502
         */
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71501_71502
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData chIndex_Head;
            public int chIndex_Data;

            public InterfaceConfig.sParData offsetIndex_Head;
            public int offsetIndex_Data;

            public InterfaceConfig.sParData Value_Head;
            public ToolSolid.eToolSolidType Value_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void InitGetType()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidMill_Type;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitSetType()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidMill_Type;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitGetNumbOfCuttingEdges()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidMill_NumbOfCuttingEdges;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitSetNumbOfCuttingEdges()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidMill_NumbOfCuttingEdges;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            private void Init()
            {
                MethodID.NumOfParams = 4;

                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIndex_Head.Length = 4;// sizeof(Int32);

                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = 4;// sizeof(Int32);

                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Value_Head.Length = 4;// sizeof(eToolSolidType);

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1; // sizeof(bool)
                Return_Data = -1;
            }
        }

        /* Set Parameter Structure 71504
         */
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71503_71504
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData chIndex_Head;
            public int chIndex_Data;

            public InterfaceConfig.sParData offsetIndex_Head;
            public int offsetIndex_Data;

            public InterfaceConfig.sParData Value_Head;
            public double Value_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void InitGetNoseRad()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidMill_NoseRad;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitSetNoseRad()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidMill_NoseRad;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitGetCutLength()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidMill_CutLength;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitSetCutLength()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidMill_CutLength;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitGetDrillAngle()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidMill_DrillAngle;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitSetDrillAngle()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidMill_DrillAngle;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }


            public void InitGetNoseRadWear()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidMill_ToolNoseRadWear;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetNoseRadWear()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidMill_ToolNoseRadWear;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetShankDiam()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidMill_ShankDiam;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetShankDiam()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidMill_ShankDiam;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            private void Init()
            {
                MethodID.NumOfParams = 4;

                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIndex_Head.Length = 4;// sizeof(Int32);

                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = 4;// sizeof(Int32);

                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Value_Head.Length = 8;// sizeof(double);

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;// sizeof(bool)

                Return_Data = -1;
            }
        }

        /* Set Parameter Structure 71508
         */
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71507_71508
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData chIndex_Head;
            public int chIndex_Data;

            public InterfaceConfig.sParData offsetIndex_Head;
            public int offsetIndex_Data;

            public InterfaceConfig.sParData Value_Head;
            public int Value_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void InitGetNumbOfCuttingEdges()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidMill_NumbOfCuttingEdges;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitSetNumbOfCuttingEdges()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidMill_NumbOfCuttingEdges;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            private void Init()
            {
                MethodID.NumOfParams = 4;

                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIndex_Head.Length = 4;// sizeof(Int32);

                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = 4;// sizeof(Int32);

                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Value_Head.Length = 4;// sizeof(Int32);

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1; // sizeof(bool)
                Return_Data = -1;
            }
        }

        /* Set Parameter Structure 71512
         */
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71511
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData chIndex_Head;
            public int chIndex_Data;

            public InterfaceConfig.sParData offsetIndex_Head;
            public int offsetIndex_Data;

            public InterfaceConfig.sParData ToolType_Head;
            public ToolSolid.eToolSolidType ToolType;

            public InterfaceConfig.sParData ToolNoseRad_Head;
            public double ToolNoseRad;

            public InterfaceConfig.sParData CutLength_Head;
            public double CutLength;

            public InterfaceConfig.sParData NumbOfCuttingEdges_Head;
            public int NumbOfCuttingEdges;

            public InterfaceConfig.sParData DrillAngle_Head;
            public double DrillAngle;

            public InterfaceConfig.sParData ToolNoseRadWear_Head;
            public double ToolNoseRadWear;

            public InterfaceConfig.sParData ShankDiam_Head;
            public double ShankDiam;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init(bool set)
            {
                InterfaceConfig.eDataDir valueDir;
                if (set)
                {
                    MethodID.MethodID = M_SetToolSolidMill_AllData;
                    valueDir = InterfaceConfig.eDataDir.d_in;
                }
                else
                {
                    MethodID.MethodID = M_GetToolSolidMill_AllData;
                    valueDir = InterfaceConfig.eDataDir.d_out;
                }

                MethodID.NumOfParams = 10;

                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIndex_Head.Length = 4;// sizeof(Int32);

                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = 4;// sizeof(Int32);

                ToolType_Head.Dir = valueDir;
                ToolType_Head.Length = 4;// sizeof(eToolSolidType);

                ToolNoseRad_Head.Dir = valueDir;
                ToolNoseRad_Head.Length = 8;// sizeof(double);

                CutLength_Head.Dir = valueDir;
                CutLength_Head.Length = 8;// sizeof(double);

                NumbOfCuttingEdges_Head.Dir = valueDir;
                NumbOfCuttingEdges_Head.Length = 4;// sizeof(Int32);

                DrillAngle_Head.Dir = valueDir;
                DrillAngle_Head.Length = 8;// sizeof(double);

                ToolNoseRadWear_Head.Dir = valueDir;
                ToolNoseRadWear_Head.Length = 8;// sizeof(double);

                ShankDiam_Head.Dir = valueDir;
                ShankDiam_Head.Length = 8;// sizeof(double);

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;// sizeof(Int32)
                Return_Data = -1;
            }
        }
        #endregion
    }
}
