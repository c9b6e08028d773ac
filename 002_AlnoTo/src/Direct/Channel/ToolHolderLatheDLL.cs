using System;
using System.Runtime.InteropServices;

using AlnoTo;

namespace AlnoTo.Direct.Channel
{
  /// <summary>
  /// 선반 공구 홀더 공구 보정
  /// 991102 : 선반 공구 홀더 공구 보정 값
  /// </summary>
  class ToolHolderLatheDLL
  {
    /// <summary>
    /// 선반 공구 홀더 공구 보정 값을 읽어온다
    /// </summary>
    [DllImport("NCTrtch.dll",
   CallingConvention = CallingConvention.Cdecl,
   EntryPoint = "GetToolHolderLathe_AllData",
   CharSet = CharSet.Unicode)]
    public static extern int GetAllData(int chIndex, int offsetIndex, ref ToolHolderLathe.eToolHolder oHolderType,
                                        ref double oHolderHeight, ref double oHolderLength,
                                        ref double oShaftWidth, ref double oArborLength, ref double oArborWidth,
                                        ref double oArborChamferLength, ref double oArborChamferWidth,
                                        ref double oArborAngle, ref double oArborOverLength, ref double oArborOverWidth);

    /// <summary>
    /// 선반 공구 홀더 공구 보정 값 세팅한다.
    /// </summary>
    [DllImport("NCTrtch.dll",
   CallingConvention = CallingConvention.Cdecl,
   EntryPoint = "SetToolHolderLathe_AllData",
   CharSet = CharSet.Unicode)]
    public static extern int SetAllData(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolder iHolderType,
                                        double iHolderHeight, double iHolderLength,
                                        double iShaftWidth, double iArborLength, double iArborWidth,
                                        double iArborChamferLength, double iArborChamferWidth,
                                        double iArborAngle, double iArborOverLength, double iArborOverWidth);

    [DllImport("NCTrtch.dll",
   CallingConvention = CallingConvention.Cdecl,
   EntryPoint = "SetToolHolderLathe_ImportStartStop",
   CharSet = CharSet.Unicode)]
    public static extern int SetImport(bool iStop);

    /// <summary>
    /// 선반 공구 홀더 공구 보정 값 Type
    /// </summary>
    [DllImport("NCTrtch.dll",
   CallingConvention = CallingConvention.Cdecl,
   EntryPoint = "SetToolHolderLathe_Type",
   CharSet = CharSet.Unicode)]
    public static extern int SetToolHolderLathe_Type(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolder iValue);

    /// <summary>
    /// 선반 공구 홀더 공구 보정 값 항목 중 하나 쓰기
    /// 구멍 가공 12, 13 번 공구는 오버암 길이 옵션이 없다
    /// 자동차부품 공구 4 번은 구멍 가공 옵션이 없다
    /// </summary>
    [DllImport("NCTrtch.dll",
   CallingConvention = CallingConvention.Cdecl,
   EntryPoint = "SetToolHolderLathe_Part",
   CharSet = CharSet.Unicode)]
    public static extern int SetToolHolderLathe_Part(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolderPartItem partIndex, double iValue);

    [DllImport("NCTrtch.dll",
   CallingConvention = CallingConvention.Cdecl,
   EntryPoint = "GetToolHolderLathe_Type",
   CharSet = CharSet.Unicode)]
    public static extern int GetToolHolderLathe_Type(int chIndex, int offsetIndex, ref ToolHolderLathe.eToolHolder iValue);
    /// <summary>
    /// 선반 공구 홀더 공구 보정 값 항목 중 하나 읽기
    /// 구멍 가공 12, 13 번 공구는 오버암 길이 옵션이 없다
    /// 자동차부품 공구 4 번은 구멍 가공 옵션이 없다
    /// </summary>
    [DllImport("NCTrtch.dll",
   CallingConvention = CallingConvention.Cdecl,
   EntryPoint = "GetToolHolderLathe_Part",
   CharSet = CharSet.Unicode)]
    public static extern int GetToolHolderLathe_Part(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolderPartItem partIndex, ref double iValue);
  }
}
