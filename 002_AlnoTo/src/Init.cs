using System;
using VELRETORInternal;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo
{
    /// <summary>
    /// This class is used as an interface to VELRETOR Java
    /// 
    ///     AlnoTo -> NCTDLL (AlnoTo.dll) -> Velretor_Tcp (VELRETOR.DLL) -> VELRETOR.jar
    /// </summary>
    namespace Direct.PalletManagement
    {
        public class Init
        {
            public static int setPalletTblSave()
            {
                return InitSerialize.setPalletTblSave();
            }
            public static int clrPalletTblSave()
            {
                return InitSerialize.clrPalletTblSave();
            }

            public static UInt32 GetLoadErrors(UInt32 iPalletsErrLen, ref UInt64[] oPalletReadErr, ref UInt64[] oPalletWriteErr,
                                               UInt32 iCartErrLen, ref Byte[] oCartLoadErr)
            {

                return InitSerialize.GetLoadErrors(iPalletsErrLen, ref oPalletReadErr, ref oPalletWriteErr,
                                                   iCartErrLen, ref oCartLoadErr);
            }

            /// <summary>
            /// Sets the pallet-, toolholdercartridge and its placeholds named clear, and empty.
            /// With the default valuse
            /// </summary>
            /// <returns></returns>
            public static int setPallet_ClearTable()
            {
                return InitSerialize.setPallet_ClearTable();
            }           
            /// <summary>
            /// Activates the optimal pallet small
            /// </summary>
            /// <returns></returns>
            public static byte getPallet_PAL()
            {
                return InitSerialize.getPallet_PAL();
            }
        }
    }
}
