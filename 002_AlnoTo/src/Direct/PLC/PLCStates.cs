using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.PLC {
  /// <summary>Run state of the PLC program, its file, and the windows the PLC asks the HMI to open.</summary>
  public class PLCStates {
    public enum PlcStates : int {
      psStop = 0,
      psRun = 1,
      psError = 2
    }

    /// <summary>A request of the PLC to open a window of the HMI (RequesdID changes with each new request).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct tPLCOpenWindow {
      public Int32 RequesdID;
      public Int32 WindowId;
      public Int32 Ch;
      public Int32 Param1;
      public Int32 Param2;
    }

    /// <summary>Opens the window WindowId for channel ch; returns the result handed back to the PLC.</summary>
    public delegate Int32 PLCOpenWindow_Callback_type(Int32 WindowId, Int32 ch, Int32 Param1, Int32 Param2);

    /// <summary>Loads and starts the PLC program; 1 when it runs.</summary>
    public static int StartPlc(string iFileName) {
      return PLCStatesSerialize.StartPlc(iFileName);
    }

    /// <summary>Stops the PLC program; 0 when done.</summary>
    public static int StopPlc() {
      return PLCStatesSerialize.StopPlc();
    }

    public static PlcStates PlcGetStatus() {
      return PLCStatesSerialize.PlcGetStatus();
    }

    /// <summary>File of the running PLC program; negative when there is none.</summary>
    public static int GetPLCFileName(ref string oFileName) {
      return PLCStatesSerialize.GetPLCFileName(ref oFileName);
    }

    /// <summary>Hands the result of an open-window request back to the PLC; 0 when taken.</summary>
    public static int SetPLCOpenWindowResult(tPLCOpenWindow iRequest, int iResult) {
      return PLCStatesSerialize.SetPLCOpenWindowResult(iRequest, iResult);
    }
  }

  /// <summary>
  /// Serialization of PLCStates. The method ids (30301..30305) are not known from the kernel: they are
  /// free ids in the numbering of the PLC area (302xx: registers).
  /// </summary>
  internal class PLCStatesSerialize {
    const UInt32 M_StartPlc = 30301,
                 M_StopPlc = 30302,
                 M_PlcGetStatus = 30303,
                 M_GetPLCFileName = 30304,
                 M_SetPLCOpenWindowResult = 30305;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_30301_30304 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData file_Head;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
      public string file_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;
      public void Init(UInt32 iMethod, InterfaceConfig.eDataDir iDir) {
        this.MethodID.MethodID = iMethod;
        this.MethodID.NumOfParams = 2;
        this.file_Head.Dir = iDir;
        this.file_Head.Length = 256 * 2;
        this.file_Data = "";
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = sizeof(int);
        this.Return_Data = -1;
      }
    }

    [StructLayout(LayoutKind.Sequential)]
    struct s_30302_30303 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;
      public void Init(UInt32 iMethod) {
        this.MethodID.MethodID = iMethod;
        this.MethodID.NumOfParams = 1;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = sizeof(int);
        this.Return_Data = -1;
      }
    }

    [StructLayout(LayoutKind.Sequential)]
    struct s_30305 {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData request_Head;
      public PLCStates.tPLCOpenWindow request_Data;
      public InterfaceConfig.sParData result_Head;
      public Int32 result_Data;
      public InterfaceConfig.sParData Return_Head;
      public Int32 Return_Data;
      public void Init() {
        this.MethodID.MethodID = M_SetPLCOpenWindowResult;
        this.MethodID.NumOfParams = 3;
        this.request_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.request_Head.Length = Marshal.SizeOf(typeof(PLCStates.tPLCOpenWindow));
        this.result_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.result_Head.Length = sizeof(int);
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = sizeof(int);
        this.Return_Data = -1;
      }
    }

    public static int StartPlc(string iFileName) {
      s_30301_30304 b = new s_30301_30304();
      b.Init(M_StartPlc, InterfaceConfig.eDataDir.d_in);
      b.file_Data = iFileName;
      if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
      return b.Return_Data;
    }

    public static int StopPlc() {
      s_30302_30303 b = new s_30302_30303();
      b.Init(M_StopPlc);
      if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
      return b.Return_Data;
    }

    public static PLCStates.PlcStates PlcGetStatus() {
      s_30302_30303 b = new s_30302_30303();
      b.Init(M_PlcGetStatus);
      if (!VELRETORInternal.Interface.TransferData(ref b)) return PLCStates.PlcStates.psError;
      return (PLCStates.PlcStates)b.Return_Data;
    }

    public static int GetPLCFileName(ref string oFileName) {
      s_30301_30304 b = new s_30301_30304();
      b.Init(M_GetPLCFileName, InterfaceConfig.eDataDir.d_out);
      if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
      oFileName = b.file_Data;
      return b.Return_Data;
    }

    public static int SetPLCOpenWindowResult(PLCStates.tPLCOpenWindow iRequest, int iResult) {
      s_30305 b = new s_30305();
      b.Init();
      b.request_Data = iRequest;
      b.result_Data = iResult;
      if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
      return b.Return_Data;
    }
  }
}
