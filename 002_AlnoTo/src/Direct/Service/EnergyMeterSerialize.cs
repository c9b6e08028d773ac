/*
 * Wraps six energy-meter operations as calls that pack their arguments into a per-operation struct
 * and pass it by reference to Interface.TransferData. Each public method builds its struct and
 * calls Init to stamp the method ID and parameter count into the sBuffData header. It then copies
 * inputs and ref values in, transfers, and on success copies ref values back and returns
 * Return_Data. A failed transfer yields the zero PWRRESULT, the same value Init preloads. The
 * private ID constants are read only through each struct's Init, which ties each public method to
 * one ID.
 */
using System;
using System.Runtime.InteropServices;
using VELRETORInternal;

namespace AlnoTo.Direct.Service
{
    internal class EnergyMeterSerialize
    {
        /// <summary>
        /// Only iCtrl travels in, so the header records one parameter and the outcome comes back
        /// solely in Return_Data.
        /// </summary>
        public static EnergyMeter.PWRRESULT ControlWord(EnergyMeter.PWRCTRLW iCtrl)
        {
            s_90601 strMethodObj = new s_90601();

            // Init must run before the transfer because the header it fills names the operation; a
            // default struct would carry method ID 0 and zero parameters.
            strMethodObj.Init();
            strMethodObj.iCtrl_Data = iCtrl;
            if (!Interface.TransferData(ref strMethodObj))
            {
                return (EnergyMeter.PWRRESULT)0;
            }

            return strMethodObj.Return_Data;
        }

        public static EnergyMeter.PWRRESULT GetSamples(ref EnergyMeter.PWRDATA oData, ref uint oIndex)
        {
            s_90602 strMethodObj = new s_90602();

            strMethodObj.Init();
            // Current caller values are copied in before the transfer, so both ref parameters
            // travel as in-out data rather than as pure outputs.
            strMethodObj.oData_Data = oData;
            strMethodObj.oIndex_Data = oIndex;
            if (!Interface.TransferData(ref strMethodObj))
            {
                return (EnergyMeter.PWRRESULT)0;
            }
            // Copy-back happens only after a successful transfer; on failure oData and oIndex keep
            // the values the caller passed in.
            oData = strMethodObj.oData_Data;
            oIndex = strMethodObj.oIndex_Data;

            return strMethodObj.Return_Data;
        }

        public static EnergyMeter.PWRRESULT GetStatus(ref uint oRdMut, ref uint oWrMut)
        {
            s_90603 strMethodObj = new s_90603();

            strMethodObj.Init();
            strMethodObj.oRdMut_Data = oRdMut;
            strMethodObj.oWrMut_Data = oWrMut;
            if (!Interface.TransferData(ref strMethodObj))
            {
                return (EnergyMeter.PWRRESULT)0;
            }
            // As with GetSamples, both counters are written back only when TransferData returns
            // true.
            oRdMut = strMethodObj.oRdMut_Data;
            oWrMut = strMethodObj.oWrMut_Data;

            return strMethodObj.Return_Data;
        }

        public static EnergyMeter.PWRRESULT GetTime(EnergyMeter.PWRTIME iMode, ref long oTime)
        {
            s_90604 strMethodObj = new s_90604();

            strMethodObj.Init();
            strMethodObj.iMode_Data = iMode;
            strMethodObj.oTime_Data = oTime;
            if (!Interface.TransferData(ref strMethodObj))
            {
                return (EnergyMeter.PWRRESULT)0;
            }
            // oTime is written back only on success; iMode is input only and is never copied back.
            oTime = strMethodObj.oTime_Data;

            return strMethodObj.Return_Data;
        }

        public static EnergyMeter.PWRRESULT Value(EnergyMeter.PWRVAL iType, ref float oVal)
        {
            s_90605 strMethodObj = new s_90605();

            strMethodObj.Init();
            strMethodObj.iType_Data = iType;
            strMethodObj.oVal_Data = oVal;
            if (!Interface.TransferData(ref strMethodObj))
            {
                return (EnergyMeter.PWRRESULT)0;
            }
            // oVal receives the float for the requested iType only after a successful transfer.
            oVal = strMethodObj.oVal_Data;

            return strMethodObj.Return_Data;
        }

        public static void ControlData(EnergyMeter.PWRCTRL iCtrlData)
        {
            s_90606 strMethodObj = new s_90606();

            strMethodObj.Init();
            strMethodObj.iCtrlData_Data = iCtrlData;
            // ControlData returns nothing, so the bool from TransferData and the struct's byte
            // Return_Data are both left unread.
            Interface.TransferData(ref strMethodObj);
        }

        /// <summary>
        /// Method IDs that each struct's Init writes into its header; every struct's name repeats
        /// its ID's digits, e.g. s_90602 pairs with M_PWRM_GetSamples = 90602.
        /// </summary>
        private static UInt32 M_PWRM_Control = 90601u;
        private static UInt32 M_PWRM_GetSamples = 90602u;
        private static UInt32 M_PWRM_GetStatus = 90603u;
        private static UInt32 M_PWRM_Time = 90604u;
        private static UInt32 M_PWRM_Value = 90605u;
        private static UInt32 M_PWRM_ControlData = 90606u;

        /// <summary>
        /// Sequential layout keeps fields in declared order: the sBuffData header first, then the
        /// parameters, then Return_Data, so the header always sits at offset 0.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90601
        {
            public InterfaceConfig.sBuffData MethodID;
            public EnergyMeter.PWRCTRLW iCtrl_Data;
            public EnergyMeter.PWRRESULT Return_Data;

            public void Init()
            {
                MethodID.MethodID = EnergyMeterSerialize.M_PWRM_Control;
                // NumOfParams counts only the call's parameters, not Return_Data: here just iCtrl,
                // giving 1.
                MethodID.NumOfParams = 1;
                Return_Data = (EnergyMeter.PWRRESULT)0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90602
        {
            public InterfaceConfig.sBuffData MethodID;
            public EnergyMeter.PWRDATA oData_Data;
            public UInt32 oIndex_Data;
            public EnergyMeter.PWRRESULT Return_Data;

            public void Init()
            {
                MethodID.MethodID = EnergyMeterSerialize.M_PWRM_GetSamples;
                // Two parameter fields, oData_Data and oIndex_Data, give 2; s_90603 to s_90605
                // count their two parameter fields the same way.
                MethodID.NumOfParams = 2;
                Return_Data = (EnergyMeter.PWRRESULT)0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90603
        {
            public InterfaceConfig.sBuffData MethodID;
            public UInt32 oRdMut_Data;
            public UInt32 oWrMut_Data;
            public EnergyMeter.PWRRESULT Return_Data;

            public void Init()
            {
                MethodID.MethodID = EnergyMeterSerialize.M_PWRM_GetStatus;
                MethodID.NumOfParams = 2;
                Return_Data = (EnergyMeter.PWRRESULT)0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90604
        {
            public InterfaceConfig.sBuffData MethodID;
            public EnergyMeter.PWRTIME iMode_Data;
            public long oTime_Data;
            public EnergyMeter.PWRRESULT Return_Data;

            public void Init()
            {
                MethodID.MethodID = EnergyMeterSerialize.M_PWRM_Time;
                MethodID.NumOfParams = 2;
                Return_Data = (EnergyMeter.PWRRESULT)0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90605
        {
            public InterfaceConfig.sBuffData MethodID;
            public EnergyMeter.PWRVAL iType_Data;
            public float oVal_Data;
            public EnergyMeter.PWRRESULT Return_Data;

            public void Init()
            {
                MethodID.MethodID = EnergyMeterSerialize.M_PWRM_Value;
                MethodID.NumOfParams = 2;
                Return_Data = (EnergyMeter.PWRRESULT)0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90606
        {
            public InterfaceConfig.sBuffData MethodID;
            public EnergyMeter.PWRCTRL iCtrlData_Data;
            /// <summary>
            /// A byte rather than PWRRESULT, matching the void ControlData; Init still zeroes it.
            /// </summary>
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = EnergyMeterSerialize.M_PWRM_ControlData;
                // One parameter, iCtrlData, gives 1.
                MethodID.NumOfParams = 1;
                Return_Data = 0;
            }
        }
    }
}
