using System;
using AlnoTo;
using VELRETORInternal;
using static AlnoTo.InterfaceConfig;
using System.Runtime.InteropServices;

namespace AlnoTo
{
    /// <summary>
    /// This class is used as an interface to VELRETOR Java
    /// 
    ///     AlnoTo -> NCTDLL (AlnoTo.dll) -> Velretor_Tcp (VELRETOR.DLL) -> VELRETOR.jar
    /// </summary>
    namespace Direct.PalletManagement
    {
        public class PalletTable
        {
            public enum ePalletSt : byte
            {
                NotDefined		= 0,
                Empty           = 1,
                HolderOnly      = 2,

                // This sequence controlled by PCM
                WaitingToReady  = 3,
                ReadyToMachining = 4,
                Machining       = 5,
                MachEnd_Good    = 6,
                MachEnd_Waste   = 7,
                MachEnd_ReworkReq = 8,
                // SeldeDex's names of the same states
                WaitingTo_P_Ready_P = WaitingToReady, ReadyToMach_P_Setted = ReadyToMachining, MachEnd_Retry = MachEnd_ReworkReq
            }


            /// <summary>
            /// This structure must match com.velretor.pallet.ssPalletPublic !
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            public struct sPalletTransfer
            {
                // ------------ PUBLIC DATA -------------------------------------------------------------------
                public Int32 Id;                                // 1. Pallet Identification number +
                                                                //    this => SetInputSource // => "Pallet:GetInput:WaitingToReady:1"
                public ePalletSt State;                         // 2.
                public UInt16 Priority;                         // 3
                public Int16 ProgramListLen;                    // 5
                public Int16 CurrentProgIdx;			        // 6
                public Int32 UserBit;                           // 9 Placeholder for 'logical' values like used for attached
                                                                //   Path/Pallets and/or 'inputs' for the InputSource
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
                public Double[] UserDouble;                    // 12, CurrentIndex, BmpShape, BmpIndex
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
                public String Name;		                        // 13
            // -------------------------------------------------------------------------------------------------

                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
                public Byte[] ValueValid;                       //

                public Int32 CartridgeId;
                public Int32 PlaceId;
            }
            // End of sPalletTransfer

            public static int getPalletTableLength()
            {
                return PalletTableSerialize.getPalletTableLength();

            }
            public static int getPalletUsedUserData()
            {
                return PalletTableSerialize.getNumbUsedUserData();
            }
            /// <summary>
            /// Returns the palletID at the current index n
            /// </summary>
            /// <param name="n"></param>
            /// <returns></returns>
            public static int getPallet_Id(int n)
            {
                return PalletTableSerialize.getPallet_Id(n);
            }
            /// <summary>
            /// Returns user bit at the specified index n
            /// </summary>
            /// <param name="n"></param>
            /// <returns></returns>
            public static int getPallet_UserBit(int n)
            {
                return PalletTableSerialize.getPallet_UserBit(n);
            }
            /// <summary>
            /// Returns user double at the specified index n
            /// The iIndex are used to assign a slot
            /// </summary>
            /// <param name="n"></param>
            /// <param name="iIndex"></param>
            /// <param name="oData"></param>
            /// <returns></returns>
            public static int getPallet_UserDouble(int n, int iIndex,ref Double oData)
            {
                return PalletTableSerialize.getPallet_UserDouble(n, iIndex,ref oData);
            } 

            public static int getPallet_AllData(int iCartID, int iPotID, ref sPalletTransfer oData)
            {
                return PalletTableSerialize.getPallet_AllData(iCartID, iPotID, ref oData);
            }
            /// <summary>
            /// Gets the program name at the specified index according to iPotID
            /// </summary>
            /// <param name="iCartID"></param>
            /// <param name="iPotID"></param>
            /// <param name="iIndex"></param>
            /// <param name="oProgram"></param>
            /// <returns></returns>
            public static int getPallet_ProgramName(int iCartID, int iPlaceID, int iPalletID, short iIndex, ref String oProgram)
            {
                return PalletTableSerialize.getPallet_ProgramName(iCartID, iPlaceID, iPalletID, iIndex, ref oProgram);
            }
            /// <summary>
            /// Adds a new program to the pallet
            /// </summary>
            /// <param name="iCartID"></param>
            /// <param name="iPotID"></param>
            /// <param name="iProgram"></param>
            /// <param name="UseMutex"></param>
            /// <returns></returns>
            public static int setPallet_AddNewProgram(int iCartID, int iPlaceID, int iPalletID, String iProgram, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_AddNewProgram(iCartID, iPlaceID, iPalletID, iProgram, UseMutex);
            }
            /// <summary>
            /// -1 = down;  1 = Up
            /// </summary>
            /// <param name="iCartID"></param>
            /// <param name="iPotID"></param>
            /// <param name="iIndex"></param>
            /// <param name="iProgram"></param>
            /// <param name="iDir"></param>
            /// <param name="UseMutex"></param>
            /// <returns></returns>
            public static int setPallet_MovProgram(int iCartID, int iPlaceID, int iPalletID, short iIndex, String iProgram, sbyte iDir, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_MovProgram(iCartID, iPlaceID, iPalletID, iIndex, iProgram, iDir, UseMutex);
            }
            /// <summary>
            /// Id a program and the index are not equal then the operation is a failure
            /// </summary>
            /// <param name="iCartID"></param>
            /// <param name="iPlaceID"></param>
            /// <param name="iPalletID"></param>
            /// <param name="iIndex"></param>
            /// <param name="iProgram"></param>
            /// <param name="UseMutex"></param>
            /// <returns></returns>
            public static int setPallet_DelProgram(int iCartID, int iPlaceID, int iPalletID, short iIndex, String iProgram, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_DelProgram(iCartID, iPlaceID, iPalletID, iIndex, iProgram, UseMutex);
            }
            /// <summary>
            /// Adds a new pallet
            /// </summary>
            /// <param name="iCartID"></param>
            /// <param name="iPlaceID"></param>
            /// <param name="iPalletID"></param>
            /// <param name="iState"></param>
            /// <param name="iPriority"></param>
            /// <param name="iName"></param>
            /// <param name="UseMutex"></param>
            /// <returns></returns>
            public static int setPallet_AddNew(int iCartID, int iPlaceID, int iPalletID, int iState, int iPriority, String iName, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_AddNew(iCartID, iPlaceID, iPalletID, iState, iPriority, iName, UseMutex);
            }
            /// <summary>
            /// Sets the pallet id, and return the rowId
            /// </summary>
            /// <param name="iCartID"></param>
            /// <param name="iPotID"></param>
            /// <param name="UseMutex"></param>
            /// <returns></returns>
            public static int setPallet_Id(int iCartID, int iPlaceID, int iPalletID, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_Id(iCartID, iPlaceID, iPalletID, UseMutex);
            }
            /// <summary>
            /// Sets the pallet name and returns the index
            /// When name is already used then negative row id is returned
            /// </summary>
            /// <param name="iCartID"></param>
            /// <param name="iPotID"></param>
            /// <param name="iPalletID"></param>
            /// <param name="data"></param>
            /// <param name="UseMutex"></param>
            /// <returns></returns>
            public static int setPallet_Name(int iCartID, int iPlaceID, int iPalletID, String data, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_Name(iCartID, iPlaceID, iPalletID, data, UseMutex);
            }
            public static int setPallet_State(int iCartID, int iPlaceID, int iPalletID, int data, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_State(iCartID, iPlaceID, iPalletID, data, UseMutex);
            }

            public static int setPallet_Priority(int iCartID, int iPlaceID, int iPalletID, int data, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_Priority(iCartID, iPlaceID, iPalletID, data, UseMutex);
            }
            /// <summary>
            /// This table iCurNestProgIdxndicates which inspection -, setup program to run
            /// </summary>
            /// <param name="iCartID"></param>
            /// <param name="iPlaceID"></param>
            /// <param name="iPalletID"></param>
            /// <param name="data"></param>
            /// <param name="UseMutex"></param>
            /// <returns></returns>
            public static int setPallet_CurrentProgIndex(int iCartID, int iPlaceID, int iPalletID, short data, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_CurrentProgIndex(iCartID, iPlaceID, iPalletID, data, UseMutex);
            }
            /// <summary>
            /// Sets user bit to 0 or myData
            /// </summary>
            /// <param name="iCartID"></param>
            /// <param name="iPlaceID"></param>
            /// <param name="iPalletID"></param>
            /// <param name="iData"></param>
            /// <param name="UseMutex"></param>
            /// <returns></returns>
            public static int setPallet_UserBit(int iCartID, int iPlaceID, int iPalletID, int iData, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_UserBit(iCartID, iPlaceID, iPalletID, iData, UseMutex);
            }
            /// <summary>
            /// Sets the value at the specified index
            /// </summary>
            /// <param name="iCartID"></param>
            /// <param name="iPlaceID"></param>
            /// <param name="iPalletID"></param>
            /// <param name="iIndex"></param>
            /// <param name="iData"></param>
            /// <param name="UseMutex"></param>
            /// <returns></returns>
            public static int setPallet_UserDouble(int iCartID, int iPlaceID, int iPalletID, int iIndex, Double iData, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_UserDouble(iCartID, iPlaceID, iPalletID, iIndex, iData, UseMutex);
            }

            public static int setPallet_ClearAllData(int iCartID, int iPlaceID, int iPalletID, bool UseMutex)
            {
                return PalletTableSerialize.setPallet_ClearAllData(iCartID, iPlaceID, iPalletID, UseMutex);
            }
        }
    }
}
