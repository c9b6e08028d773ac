using VELRETORInternal;
using static AlnoTo.InterfaceConfig;
using static AlnoTo.Direct.PalletManagement.PalletTable;

namespace AlnoTo
{
    /// <summary>
    /// This class is used as an interface to VELRETOR Java
    /// 
    ///     AlnoTo -> NCTDLL (AlnoTo.dll) -> Velretor_Tcp (VELRETOR.DLL) -> VELRETOR.jar
    /// </summary>
    namespace Direct.PalletManagement
    {
        public class PalletCart
        {    
            public static int getPalletCartTableLength()
            {
                return PalletCartSerialize.getPalletCartTableLength();
            }
            /// <summary>
            /// Get the length of the cartridge independent on the type of the cartridge
            /// </summary>
            /// <returns></returns>
            public static int getCartridgeLength(int n)
            {
                return PalletCartSerialize.getPalletCartridgeLength(n);
            }
            /// <summary>
            /// Return the length of the spindle placeholder, when spindle is non physical
            /// </summary>
            /// <returns></returns>
            public static int getWorkMountLength()
            {
                return PalletCartSerialize.getWorkMountLength();
            }
            /// <summary>
            /// The return index is where th spindle cartridge is starting
            /// Then the length is the following length to the pallet cartridge
            /// </summary>
            /// <returns></returns>
            public static int getStartOfWorkMountCart()
            {
                return PalletCartSerialize.getStartOfWorkMountCart();
            }

            public static int getPalletCart_RowId(int iCartID, int iPlaceID)
            {
                return PalletCartSerialize.getPalletCart_RowId(iCartID, iPlaceID);
            }
            /// <summary>
            /// Ask for the current cartridge index
            /// </summary>
            /// <param name="iCartridge"></param>
            /// <param name="oStartIndex"></param>
            /// <param name="oEndIndex"></param>
            /// <returns>current placeid</returns>
            public static int getPalletCart_CartIndex(int iCartridge, ref int oStartIndex, ref int oEndIndex)
            {
                return PalletCartSerialize.getPalletCart_CartIndex(iCartridge, ref oStartIndex, ref oEndIndex);
            }

            public static int setPalletCart_RowId(int iCartID, int iPlaceID, int data, bool UseMutex)
            {
                return PalletCartSerialize.setPalletCart_RowId(iCartID, iPlaceID, data, UseMutex);
            }

            public static int setPalletCart_InsertPallet(int iCartridgeId, int iPotId, int iToolRowId, bool UseMutex)
            {
                return PalletCartSerialize.setPalletCart_InsertPallet(iCartridgeId, iPotId, iToolRowId, UseMutex);

            }

        }
    }
}
