/*
 * Front end for the cartridge table: every public method passes its arguments unchanged to the
 * CartridgeTableSerialize method of the same name and returns that method's int result as is. The
 * result codes, the index checks and any effect of UseMutex are therefore decided entirely in that
 * class. This file also defines the overlap byte codes, the spindle base cartridge id and the
 * sCartTransfer record, which get_AllData and get_AllToolData fill.
 */
namespace AlnoTo.Direct.ToolManagement
{
	public class CartridgeTable
	{
		// ACHTUNG, BEIDE STRUKTUREN MÜSSEN ÜBEREINSTIMMEN MIT DEN NACHBAUTEN AUF KERNELSEITE
		static public readonly byte TOOL_OVERLAP_MINUSMINUS = 3;			// Nur mit Ueberlapping (2 Plaetze)
		/// <summary>
		/// These are static readonly byte fields rather than const, so their values are read at run
		/// time, and their type matches sCartTransfer.ToolOverlap for direct comparison.
		/// </summary>
		static public readonly byte TOOL_OVERLAP_MINUS = 1;					// Linke Haelfte genutzt (eine LCD-Platte)
		static public readonly byte TOOL_OVERLAP_NONE = 0;					// Kein Ueberlapp
		static public readonly byte TOOL_OVERLAP_PLUSMINUS = 9;				// Ueberlapping in den vorigen Platz nach Links
		static public readonly byte TOOL_OVERLAP_PLUS = 8;					// Rechte Haelfte genutzt (eine LCD-Platte)
		static public readonly byte TOOL_OVERLAP_PLUSPLUS = 12;				// Nur mit Ueberlapping (2 Plaetze)

		/// <summary>The first cartridge id of the special places: the spindle cartridges are 10, 20, ...</summary>
		public enum eCartrdigeIdOfStartSpecPlaces { spindle = 10 }

		/// <summary>
		/// One cartridge row as filled by get_AllData and get_AllToolData; C# structs default to
		/// sequential layout, so reordering or retyping these fields changes the layout that is
		/// filled.
		/// </summary>
		public struct sCartTransfer
		{
			public int RowId;
			public int CartId;
			public int PotId;
			public byte ToolOverlap;
		}

		//**********************
		//***** Externen *******
		//**********************
		#region public-functions
		public static int getCartridgeTableLength()
		{
			return CartridgeTableSerialize.getCartridgeTableLength();
		}
		public static int getCartridgeLength(int n)
		{
			return CartridgeTableSerialize.getCartridgeLength(n);
		}
		public static int getCartridgeSpSbyLength()
		{
			return CartridgeTableSerialize.getCartridgeSpSbyLength();
		}
		public static int getCartridgeStartOfSpCart()
		{
			return CartridgeTableSerialize.getCartridgeStartOfSpCart();
		}
		public static int getCartridgeRow_RowId(int n)
		{
			return CartridgeTableSerialize.getCartridgeRow_RowId(n);
		}
		public static int getCartridgeRow_CartridgeId(int n)
		{
			return CartridgeTableSerialize.getCartridgeRow_CartridgeId(n);
		}
		public static int getCartridgeRow_PocketId(int n)
		{
			return CartridgeTableSerialize.getCartridgeRow_PocketId(n);
		}
		public static int getCartridgeRow_ToolRowId(int n)
		{
			return CartridgeTableSerialize.getCartridgeRow_ToolRowId(n);
		}
		/// <summary>
		/// The start and end indices of the cartridge are returned through the two refs; the return
		/// value is the serializer's status, unchanged.
		/// </summary>
		public static int getCartridgeRow_CartIndex(int iCartridge, ref int oStartIndex, ref int oEndIndex)
		{
			return CartridgeTableSerialize.getCartridgeRow_CartIndex(iCartridge, ref oStartIndex, ref oEndIndex);
		}
		public static int getCartridgeRow_OSizePlace(int iCartID, int n, int iWidth)
		{
			return CartridgeTableSerialize.getCartridgeRow_OSizePlace(iCartID, n, iWidth);
		}
		public static int getCartridgeRow_OSizePlaceChain(int iCartID, int iPot, sbyte iLeftSize, sbyte iRightSize)
		{
			return CartridgeTableSerialize.getCartridgeRow_OSizePlaceChain(iCartID, iPot, iLeftSize, iRightSize);
		}
		/// <summary>
		/// iGetOversizePlace is passed through unchanged, and iRV only relays the serializer's
		/// result.
		/// </summary>
		public static int get_AllData(int iCartIntIdx, ref CartridgeTable.sCartTransfer oData, bool iGetOversizePlace)
		{
			int iRV = CartridgeTableSerialize.get_AllData(iCartIntIdx, ref oData, iGetOversizePlace);
			return iRV;
		}

		/// <summary>
		/// A single call fills the cartridge record, the tool record and the left and right widths,
		/// all through refs.
		/// </summary>
		public static int get_AllToolData(int iCartIntIdx, ref CartridgeTable.sCartTransfer oCartData, ref ToolTable.sRowTransfer oToolData,
											ref byte oWidthLeft, ref byte oWidthRight, bool iGetOversizePlace)
		{
			int iRV = CartridgeTableSerialize.get_AllToolData(iCartIntIdx, ref oCartData, ref oToolData, ref oWidthLeft, ref oWidthRight, iGetOversizePlace);
			return iRV;
		}

		/// <summary>
		/// UseMutex is forwarded unchanged by each setter, so the caller decides it for each call.
		/// </summary>
		public static int setCartridgeRow_CartridgeId(int n, int data, bool UseMutex)
		{
			return CartridgeTableSerialize.setCartridgeRow_CartridgeId(n, data, UseMutex);
		}
		public static int setCartridgeRow_PocketId(int n, int data, bool UseMutex)
		{
			return CartridgeTableSerialize.setCartridgeRow_PocketId(n, data, UseMutex);
		}
		public static int setCartridgeRow_ToolRowId(int n, int data, bool UseMutex)
		{
			return CartridgeTableSerialize.setCartridgeRow_ToolRowId(n, data, UseMutex);
		}
		public static int setCartridgeRow_ReIntiTable()
		{
			return CartridgeTableSerialize.setCartridgeRow_ReIntiTable();
		}
		public static int setCartridgeRow_InsertTool(int iCartridgeId, int iPotId, int iToolRowId, bool UseMutex)
		{
			return CartridgeTableSerialize.setCartridgeRow_InsertTool(iCartridgeId, iPotId, iToolRowId, UseMutex);
		}

		public static int getCartridgeRow_ToolId(int iCartridge, int iPot)
		{
			return CartridgeTableSerialize.getCartridgeRow_ToolId(iCartridge, iPot);
		}

		#endregion

	}
}
