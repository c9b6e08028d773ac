/*
 * Wraps tool-offset reads and writes as calls through VELRETORInternal.Interface.TransferData.
 * Each public method creates a fresh private struct whose sequential layout is a MethodID header
 * followed by pairs of an sParData header and a value. It calls the struct's Init (or
 * InitGet/InitSet) to fill in the method ID, the parameter count and each header's direction and
 * length, then copies the arguments into the _Data fields. The struct goes to TransferData by
 * reference; when that returns true, the method copies any result fields back into its ref
 * parameters and returns Return_Data, and when it returns false the method returns -1, or 0 in
 * GetToolOffset_LoadErrors. No state is shared between calls apart from the static method-ID
 * fields that the Init methods read.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct {
  /// <summary>
  /// For each method ID this class holds one private struct that forms the message, plus one or two
  /// static methods that fill and send it; every method works on its own local struct instance.
  /// </summary>
  internal class ToolCompTurnSerialize {
    /// <summary>
    /// Sequential layout makes the marshaled byte order follow field declaration order, so each
    /// _Head field sits directly in front of the value it describes; adding, removing or reordering
    /// fields changes the message TransferData receives. CharSet.Unicode matters only for the
    /// string fields in s_71307 and s_71308, which it marshals as UTF-16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_71301 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData chIndex_Head;
      public Int32 chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public Int32 offsetIndex_Data;
      public InterfaceConfig.sParData AxIndex_Head;
      public Int32 AxIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public Double Value_Data;
      public InterfaceConfig.sParData iWear_Head;
      public Boolean iWear_Data;
      public InterfaceConfig.sParData iSecondTbl_Head;
      public Boolean iSecondTbl_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;

      /// <summary>
      /// Must run before the argument fields are filled. Besides writing the headers, it resets
      /// iWear_Data and iSecondTbl_Data to false and Return_Data to -1, so calling it afterwards
      /// would discard the caller's flags.
      /// </summary>
      public void Init() {
        // Tags the message with 71301 from the static field below. NumOfParams counts the sParData
        // headers in the struct: chIndex, offsetIndex, AxIndex, Value, iWear, iSecondTbl and
        // Return give 7.
        MethodID.MethodID = M_GetToolOffsetTurn_Len;
        MethodID.NumOfParams = 7;

        // Every header gets a direction and a byte length. Here all six arguments are d_in and
        // only Return_Head is d_ret; lengths come from sizeof, so an Int32 header says 4 and a
        // Double header says 8.
        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        AxIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        AxIndex_Head.Length = sizeof(Int32);
        Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Value_Head.Length = sizeof(Double);
        iWear_Head.Dir = InterfaceConfig.eDataDir.d_in;
        iWear_Head.Length = sizeof(Int32);
        iWear_Data = false;
        iSecondTbl_Head.Dir = InterfaceConfig.eDataDir.d_in;
        iSecondTbl_Head.Length = sizeof(Int32);
        iSecondTbl_Data = false;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        // Seeded with -1, the same value the method returns when TransferData fails.
        Return_Data = -1;
      }
    };
    /// <summary>
    /// Method ID for s_71301, read by Init on every call rather than stored in the struct ahead of
    /// time.
    /// </summary>
    private static UInt32 M_GetToolOffsetTurn_Len = 71301;

    /// <summary>
    /// Value is passed by reference: its incoming value is copied into Value_Data and sent with the
    /// request, and after a successful transfer Value_Data is copied back out. On a failed transfer
    /// Value is left untouched and -1 is returned.
    /// </summary>
    public static Int32 GetToolOffsetTurn_Len(Int32 chIndex, Int32 offsetIndex, Int32 AxIndex, ref Double Value,
                                              Boolean iWear, Boolean iSecondTbl) {
      // A new struct per call starts fully zeroed, so no header or data from an earlier call can
      // carry over into this message.
      s_71301 st;
      st = new s_71301();
      st.Init();

      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;
      st.AxIndex_Data = AxIndex;
      st.Value_Data = Value;
      st.iWear_Data = iWear;
      st.iSecondTbl_Data = iSecondTbl;

      // The struct is passed by reference, which is what lets its fields be read back afterwards.
      // Only a false result short-circuits here; a true result falls through to the copy-back and
      // Return_Data.
      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }
      // If Value_Data comes back unchanged, the caller simply sees the value it passed in.
      Value = st.Value_Data;

      // Return_Data is -1 unless the transfer changed it, because Init seeded it with that value.
      return st.Return_Data;
    }

    /// <summary>
    /// Identical to s_71301 in layout and header setup; only the method ID that Init writes differs
    /// (71302).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_71302 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData chIndex_Head;
      public Int32 chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public Int32 offsetIndex_Data;
      public InterfaceConfig.sParData AxIndex_Head;
      public Int32 AxIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public Double Value_Data;
      public InterfaceConfig.sParData iWear_Head;
      public Boolean iWear_Data;
      public InterfaceConfig.sParData iSecondTbl_Head;
      public Boolean iSecondTbl_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;

      public void Init() {
        MethodID.MethodID = M_SetToolOffsetTurn_Len;
        MethodID.NumOfParams = 7;

        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        AxIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        AxIndex_Head.Length = sizeof(Int32);
        Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Value_Head.Length = sizeof(Double);
        iWear_Head.Dir = InterfaceConfig.eDataDir.d_in;
        iWear_Head.Length = sizeof(Int32);
        iWear_Data = false;
        iSecondTbl_Head.Dir = InterfaceConfig.eDataDir.d_in;
        iSecondTbl_Head.Length = sizeof(Int32);
        iSecondTbl_Data = false;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        Return_Data = -1;
      }
    };
    private static UInt32 M_SetToolOffsetTurn_Len = 71302;

    /// <summary>
    /// Takes the same arguments as the getter, but Value is passed by value: nothing is copied back
    /// after the transfer, and the caller learns the outcome only from the returned Int32, which is
    /// -1 when TransferData fails.
    /// </summary>
    public static Int32 SetToolOffsetTurn_Len(Int32 chIndex, Int32 offsetIndex, Int32 AxIndex, Double Value,
                                              Boolean iWear, Boolean iSecondTbl) {
      s_71302 st;
      st = new s_71302();
      st.Init();

      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;
      st.AxIndex_Data = AxIndex;
      st.Value_Data = Value;
      st.iWear_Data = iWear;
      st.iSecondTbl_Data = iSecondTbl;

      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }

      return st.Return_Data;
    }

    /// <summary>
    /// Shorter message without AxIndex and iSecondTbl. Its five headers (chIndex, offsetIndex,
    /// Value, iWear, Return) give NumOfParams = 5 in Init.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_71303 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData chIndex_Head;
      public Int32 chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public Int32 offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public Double Value_Data;
      public InterfaceConfig.sParData iWear_Head;
      public Boolean iWear_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;

      public void Init() {
        MethodID.MethodID = M_GetToolOffsetTurn_Rad;
        MethodID.NumOfParams = 5;

        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Value_Head.Length = sizeof(Double);
        iWear_Head.Dir = InterfaceConfig.eDataDir.d_in;
        iWear_Head.Length = sizeof(Int32);
        iWear_Data = false;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        Return_Data = -1;
      }
    };
    private static UInt32 M_GetToolOffsetTurn_Rad = 71303;

    /// <summary>
    /// Uses the same seed-then-copy-back handling of Value as GetToolOffsetTurn_Len, but sends no
    /// axis index or second-table flag.
    /// </summary>
    public static Int32 GetToolOffsetTurn_Rad(Int32 chIndex, Int32 offsetIndex, ref Double Value, Boolean iWear) {
      s_71303 st;
      st = new s_71303();
      st.Init();

      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;
      st.Value_Data = Value;
      st.iWear_Data = iWear;

      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }
      Value = st.Value_Data;

      return st.Return_Data;
    }

    /// <summary>
    /// Matches s_71303 field for field; Init writes method ID 71304 instead of 71303.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_71304 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData chIndex_Head;
      public Int32 chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public Int32 offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public Double Value_Data;
      public InterfaceConfig.sParData iWear_Head;
      public Boolean iWear_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;

      public void Init() {
        MethodID.MethodID = M_SetToolOffsetTurn_Rad;
        MethodID.NumOfParams = 5;

        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Value_Head.Length = sizeof(Double);
        iWear_Head.Dir = InterfaceConfig.eDataDir.d_in;
        iWear_Head.Length = sizeof(Int32);
        iWear_Data = false;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        Return_Data = -1;
      }
    };
    private static UInt32 M_SetToolOffsetTurn_Rad = 71304;

    /// <summary>
    /// Setter over s_71304: Value is sent with the request, nothing is copied back, and a failed
    /// transfer returns -1.
    /// </summary>
    public static Int32 SetToolOffsetTurn_Rad(Int32 chIndex, Int32 offsetIndex, Double Value, Boolean iWear) {
      s_71304 st;
      st = new s_71304();
      st.Init();

      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;
      st.Value_Data = Value;
      st.iWear_Data = iWear;

      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }

      return st.Return_Data;
    }

    /// <summary>
    /// Value is an Int32 here rather than a Double, so Value_Head.Length is 4. The four headers
    /// (chIndex, offsetIndex, Value, Return) give NumOfParams = 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_71305 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData chIndex_Head;
      public Int32 chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public Int32 offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public Int32 Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;

      public void Init() {
        MethodID.MethodID = M_GetToolOffsetTurn_QValue;
        MethodID.NumOfParams = 4;

        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Value_Head.Length = sizeof(Int32);
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        Return_Data = -1;
      }
    };
    private static UInt32 M_GetToolOffsetTurn_QValue = 71305;

    /// <summary>
    /// The ref Int32 is seeded into Value_Data and copied back only after a successful transfer.
    /// </summary>
    public static Int32 GetToolOffsetTurn_QValue(Int32 chIndex, Int32 offsetIndex, ref Int32 Value) {
      s_71305 st;
      st = new s_71305();
      st.Init();

      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;
      st.Value_Data = Value;

      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }
      Value = st.Value_Data;

      return st.Return_Data;
    }

    /// <summary>
    /// Same layout as s_71305, with method ID 71306.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_71306 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData chIndex_Head;
      public Int32 chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public Int32 offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public Int32 Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;

      public void Init() {
        MethodID.MethodID = M_SetToolOffsetTurn_QValue;
        MethodID.NumOfParams = 4;

        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Value_Head.Length = sizeof(Int32);
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        Return_Data = -1;
      }
    };
    private static UInt32 M_SetToolOffsetTurn_QValue = 71306;

    /// <summary>
    /// Value arrives as a Double, but the struct field is Int32.
    /// </summary>
    public static Int32 SetToolOffsetTurn_QValue(Int32 chIndex, Int32 offsetIndex, Double Value) {
      s_71306 st;
      st = new s_71306();
      st.Init();

      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;
      // The cast truncates toward zero before sending: 3.7 is sent as 3 and -3.7 as -3.
      st.Value_Data = (Int32)Value;

      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }

      return st.Return_Data;
    }

    /// <summary>
    /// Carries a text value inline in the struct between the offsetIndex and iSecondTbl entries;
    /// five headers give NumOfParams = 5.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_71307 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData chIndex_Head;
      public Int32 chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public Int32 offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      /// <summary>
      /// 512 UTF-16 characters at 2 bytes each reserve 1024 bytes inline, which is the
      /// Value_Head.Length that Init writes.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
      public String Value_Data;
      public InterfaceConfig.sParData iSecondTbl_Head;
      public Boolean iSecondTbl_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;

      public void Init() {
        MethodID.MethodID = M_GetToolOffsetTurn_Comment;
        MethodID.NumOfParams = 5;

        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Value_Head.Length = 1024;
        iSecondTbl_Head.Dir = InterfaceConfig.eDataDir.d_in;
        iSecondTbl_Head.Length = sizeof(Int32);
        iSecondTbl_Data = false;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        Return_Data = -1;
      }
    };
    private static UInt32 M_GetToolOffsetTurn_Comment = 71307;

    /// <summary>
    /// Value is output only: it is not copied into the struct, so Value_Data starts as null, and
    /// text reaches the caller only through the copy-back after a successful transfer. On failure
    /// Value keeps whatever the caller had.
    /// </summary>
    public static Int32 GetToolOffsetTurn_Comment(Int32 chIndex, Int32 offsetIndex, ref String Value, Boolean iSecondTbl) {
      s_71307 st;
      st = new s_71307();
      st.Init();

      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;
      st.iSecondTbl_Data = iSecondTbl;

      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }
      Value = st.Value_Data;

      return st.Return_Data;
    }

    /// <summary>
    /// Same layout as s_71307, including the 512-character inline buffer, with method ID 71308.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_71308 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData chIndex_Head;
      public Int32 chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public Int32 offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
      public String Value_Data;
      public InterfaceConfig.sParData iSecondTbl_Head;
      public Boolean iSecondTbl_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;

      public void Init() {
        MethodID.MethodID = M_SetToolOffsetTurn_Comment;
        MethodID.NumOfParams = 5;

        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Value_Head.Length = 1024;
        iSecondTbl_Head.Dir = InterfaceConfig.eDataDir.d_in;
        iSecondTbl_Head.Length = sizeof(Int32);
        iSecondTbl_Data = false;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        Return_Data = -1;
      }
    };
    private static UInt32 M_SetToolOffsetTurn_Comment = 71308;

    public static Int32 SetToolOffsetTurn_Comment(Int32 chIndex, Int32 offsetIndex, [MarshalAs(UnmanagedType.LPWStr)] String Value, Boolean iSecondTbl) {
      s_71308 st;
      st = new s_71308();
      st.Init();

      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;
      // The text goes into the fixed 512-character field; with ByValTStr, anything beyond 511
      // characters is cut off when the struct is marshaled, leaving room for the terminator.
      st.Value_Data = Value;
      st.iSecondTbl_Data = iSecondTbl;

      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }

      return st.Return_Data;
    }

    /// <summary>
    /// Layout is the MethodID header followed directly by the raw values. The two error arrays are
    /// marshaled inline at 1000 bytes each, so the message size does not depend on iArrayLen.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_71309 {
      public InterfaceConfig.sBuffData MethodID;
      public Int32 iOffsetType_Data;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
      public Byte[] oReadError_Data;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
      public Byte[] oWriteError_Data;
      public Int32 iArrayLen_Data;
      public Int32 Return_Data;

      public void Init() {
        MethodID.MethodID = M_GetToolOffset_LoadErrors;

        // Seeded with 0, the same value the method returns when TransferData fails.
        Return_Data = 0;
      }
    };
    private static UInt32 M_GetToolOffset_LoadErrors = 71309;

    /// <summary>
    /// The arrays passed in are never read. After a successful transfer both ref parameters are
    /// replaced by the arrays taken from the struct; on failure they keep the caller's arrays.
    /// iArrayLen only travels in the message.
    /// </summary>
    public static Int32 GetToolOffset_LoadErrors(Int32 iOffsetType, ref Byte[] oReadError, ref Byte[] oWriteError,
                                                 Int32 iArrayLen) {
      s_71309 st;
      st = new s_71309();
      st.Init();

      st.iOffsetType_Data = iOffsetType;
      st.iArrayLen_Data = iArrayLen;

      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return 0;
      }
      oReadError = st.oReadError_Data;
      oWriteError = st.oWriteError_Data;

      return st.Return_Data;
    }

    /// <summary>
    /// Shared by GetAllTurnDataFirst and SetAllTurnDataFirst. The field layout is the same for
    /// both; InitGet or InitSet chooses the method ID (71310 or 71312) and whether the nine value
    /// headers are d_out or d_in.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_71310 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData chIndex_Head;
      public Int32 chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public Int32 offsetIndex_Data;
      public InterfaceConfig.sParData valXgeo_Head;
      public Double valXgeo_Data;
      public InterfaceConfig.sParData valXwr_Head;
      public Double valXwr_Data;
      public InterfaceConfig.sParData valYgeo_Head;
      public Double valYgeo_Data;
      public InterfaceConfig.sParData valYwr_Head;
      public Double valYwr_Data;
      public InterfaceConfig.sParData valZgeo_Head;
      public Double valZgeo_Data;
      public InterfaceConfig.sParData valZwr_Head;
      public Double valZwr_Data;
      public InterfaceConfig.sParData valRgeo_Head;
      public Double valRgeo_Data;
      public InterfaceConfig.sParData valRwr_Head;
      public Double valRwr_Data;
      public InterfaceConfig.sParData valQ_Head;
      public Byte valQ_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;

      /// <summary>
      /// Marks the two indices d_in and the nine values d_out. Two indices plus nine values plus
      /// Return give NumOfParams = 12; valQ is a single Byte, so its header length is 1.
      /// </summary>
      public void InitGet() {
        MethodID.MethodID = M_GetAllTurnDataFirst;
        MethodID.NumOfParams = 12;
        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        valXgeo_Head.Dir = InterfaceConfig.eDataDir.d_out;
        valXgeo_Head.Length = sizeof(Double);
        valXwr_Head.Dir = InterfaceConfig.eDataDir.d_out;
        valXwr_Head.Length = sizeof(Double);
        valYgeo_Head.Dir = InterfaceConfig.eDataDir.d_out;
        valYgeo_Head.Length = sizeof(Double);
        valYwr_Head.Dir = InterfaceConfig.eDataDir.d_out;
        valYwr_Head.Length = sizeof(Double);
        valZgeo_Head.Dir = InterfaceConfig.eDataDir.d_out;
        valZgeo_Head.Length = sizeof(Double);
        valZwr_Head.Dir = InterfaceConfig.eDataDir.d_out;
        valZwr_Head.Length = sizeof(Double);
        valRgeo_Head.Dir = InterfaceConfig.eDataDir.d_out;
        valRgeo_Head.Length = sizeof(Double);
        valRwr_Head.Dir = InterfaceConfig.eDataDir.d_out;
        valRwr_Head.Length = sizeof(Double);
        valQ_Head.Dir = InterfaceConfig.eDataDir.d_out;
        valQ_Head.Length = sizeof(Byte);

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        Return_Data = -1;
      }

      /// <summary>
      /// Writes the same headers with every value switched to d_in, and method ID 71312 in place of
      /// 71310.
      /// </summary>
      public void InitSet() {
        MethodID.MethodID = M_SetAllTurnDataFirst;
        MethodID.NumOfParams = 12;
        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        valXgeo_Head.Dir = InterfaceConfig.eDataDir.d_in;
        valXgeo_Head.Length = sizeof(Double);
        valXwr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        valXwr_Head.Length = sizeof(Double);
        valYgeo_Head.Dir = InterfaceConfig.eDataDir.d_in;
        valYgeo_Head.Length = sizeof(Double);
        valYwr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        valYwr_Head.Length = sizeof(Double);
        valZgeo_Head.Dir = InterfaceConfig.eDataDir.d_in;
        valZgeo_Head.Length = sizeof(Double);
        valZwr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        valZwr_Head.Length = sizeof(Double);
        valRgeo_Head.Dir = InterfaceConfig.eDataDir.d_in;
        valRgeo_Head.Length = sizeof(Double);
        valRwr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        valRwr_Head.Length = sizeof(Double);
        valQ_Head.Dir = InterfaceConfig.eDataDir.d_in;
        valQ_Head.Length = sizeof(Byte);

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        Return_Data = -1;
      }
    };
    /// <summary>
    /// The get and set IDs are interleaved rather than consecutive: the First pair is 71310/71312
    /// and the Sec pair is 71311/71313.
    /// </summary>
    private static UInt32 M_GetAllTurnDataFirst = 71310;
    private static UInt32 M_SetAllTurnDataFirst = 71312;

    /// <summary>
    /// Arguments alternate Xgeo, Xwr, Ygeo, Ywr and so on, as the struct fields do, while the
    /// copy-back below assigns all geo values first. Each assignment names its own field, so the
    /// order of the assignments has no effect.
    /// </summary>
    public static Int32 GetAllTurnDataFirst(Int32 chIndex, Int32 offsetIndex, ref Double dvalXgeo, ref Double dvalXwr,
                                            ref Double dvalYgeo, ref Double dvalYwr, ref Double dvalZgeo, ref Double dvalZwr,
                                            ref Double dvalRgeo, ref Double dvalRwr, ref Byte ivalQ) {
      s_71310 st;
      st = new s_71310();
      st.InitGet();

      // Only the two indices are filled; the nine value fields go out as zero from the fresh
      // struct, with their headers marked d_out.
      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;


      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }
      dvalXgeo = st.valXgeo_Data;
      dvalYgeo = st.valYgeo_Data;
      dvalZgeo = st.valZgeo_Data;
      dvalRgeo = st.valRgeo_Data;
      dvalXwr = st.valXwr_Data;
      dvalYwr = st.valYwr_Data;
      dvalZwr = st.valZwr_Data;
      dvalRwr = st.valRwr_Data;
      // valQ is copied back as a single Byte, unlike the Int32 value of GetToolOffsetTurn_QValue.
      ivalQ = st.valQ_Data;

      return st.Return_Data;
    }

    /// <summary>
    /// Three-value counterpart of s_71310 with the same get/set split: InitGet uses 71311 with
    /// d_out, InitSet uses 71313 with d_in. Two indices, three values and Return give 6 parameters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_71311 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData chIndex_Head;
      public Int32 chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public Int32 offsetIndex_Data;
      public InterfaceConfig.sParData ValueX_Head;
      public Double ValueX_Data;
      public InterfaceConfig.sParData ValueY_Head;
      public Double ValueY_Data;
      public InterfaceConfig.sParData ValueZ_Head;
      public Double ValueZ_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;

      public void InitGet() {
        MethodID.MethodID = M_GetAllTurnDataSec;
        MethodID.NumOfParams = 6;
        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        ValueX_Head.Dir = InterfaceConfig.eDataDir.d_out;
        ValueX_Head.Length = sizeof(Double);
        ValueY_Head.Dir = InterfaceConfig.eDataDir.d_out;
        ValueY_Head.Length = sizeof(Double);
        ValueZ_Head.Dir = InterfaceConfig.eDataDir.d_out;
        ValueZ_Head.Length = sizeof(Double);

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        Return_Data = -1;
      }

      public void InitSet() {
        MethodID.MethodID = M_SetAllTurnDataSec;
        MethodID.NumOfParams = 6;
        chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        chIndex_Head.Length = sizeof(Int32);
        offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        offsetIndex_Head.Length = sizeof(Int32);
        ValueX_Head.Dir = InterfaceConfig.eDataDir.d_in;
        ValueX_Head.Length = sizeof(Double);
        ValueY_Head.Dir = InterfaceConfig.eDataDir.d_in;
        ValueY_Head.Length = sizeof(Double);
        ValueZ_Head.Dir = InterfaceConfig.eDataDir.d_in;
        ValueZ_Head.Length = sizeof(Double);

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = sizeof(Boolean);
        Return_Data = -1;
      }
    };
    private static UInt32 M_GetAllTurnDataSec = 71311;
    private static UInt32 M_SetAllTurnDataSec = 71313;

    /// <summary>
    /// The parameters receive ValueX_Data, ValueY_Data and ValueZ_Data, the only three values this
    /// message carries.
    /// </summary>
    public static Int32 GetAllTurnDataSec(Int32 chIndex, Int32 offsetIndex, ref Double dvalXgeo, ref Double dvalYgeo,
                                          ref Double dvalZgeo) {
      s_71311 st;
      st = new s_71311();
      st.InitGet();

      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;


      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }
      dvalXgeo = st.ValueX_Data;
      dvalYgeo = st.ValueY_Data;
      dvalZgeo = st.ValueZ_Data;

      return st.Return_Data;
    }

    /// <summary>
    /// Builds the same s_71310 message as GetAllTurnDataFirst, but through InitSet, so every value
    /// is sent as input. Nothing is copied back, and the result is Return_Data, or -1 on a failed
    /// transfer.
    /// </summary>
    public static Int32 SetAllTurnDataFirst(Int32 chIndex, Int32 offsetIndex, Double dsetXgeo, Double dsetXwr, Double dsetYgeo,
                                            Double dsetYwr, Double dsetZgeo, Double dsetZwr,
                                            Double dsetRgeo, Double dsetRwr, Byte isetQ) {
      s_71310 st;
      st = new s_71310();
      st.InitSet();

      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;
      // These assignments may come in any order; the marshaled order is fixed by the struct
      // declaration, not by the order in which fields are set here.
      st.valXgeo_Data = dsetXgeo;
      st.valYgeo_Data = dsetYgeo;
      st.valZgeo_Data = dsetZgeo;
      st.valRgeo_Data = dsetRgeo;
      st.valXwr_Data = dsetXwr;
      st.valYwr_Data = dsetYwr;
      st.valZwr_Data = dsetZwr;
      st.valRwr_Data = dsetRwr;
      st.valQ_Data = isetQ;

      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }

      return st.Return_Data;
    }

    /// <summary>
    /// Three-value setter over s_71311 using InitSet. Like the other setters, it returns
    /// Return_Data, or -1 when TransferData reports failure.
    /// </summary>
    public static Int32 SetAllTurnDataSec(Int32 chIndex, Int32 offsetIndex, Double dsetXgeo, Double dsetYgeo, Double dsetZgeo) {
      s_71311 st;
      st = new s_71311();
      st.InitSet();

      st.chIndex_Data = chIndex;
      st.offsetIndex_Data = offsetIndex;
      st.ValueX_Data = dsetXgeo;
      st.ValueY_Data = dsetYgeo;
      st.ValueZ_Data = dsetZgeo;

      if (VELRETORInternal.Interface.TransferData(ref st) == false) {
        return -1;
      }

      return st.Return_Data;
    }
  }
}
