using System;

using AlnoTo;
using AlnoTo.Direct.Channel;

namespace AlnoTo.Direct.Channel
{
  public class ToolHolderLathe
  {
    public delegate int GetAllData_Callback(int chIndex, int offsetIndex, ref ToolHolderLathe.eToolHolder oHolderType,
    ref double oHolderHeight, ref double oHolderLength,
    ref double oShaftWidth, ref double oArborLength, ref double oArborWidth,
    ref double oArborChamferLength, ref double oArborChamferWidth,
    ref double oArborAngle, ref double oArborOverLength, ref double oArborOverWidth);
    public enum eToolHolder
    {
      None = 0,
      Default = 1,
      GenericA = 2,
      GenericB = 3,
      GenericC = 4,
      GenericD = 5,
      GenericE = 6,
      GenericF = 7,
      GenericG = 8,
      BoreA = 11,
      BoreB = 12,
      BoreC = 13,
      NoneLeft = 20,
      DefaultLeft = 21,
      GenericALeft = 22,
      GenericBLeft = 23,
      GenericCLeft = 24,
      GenericDLeft = 25,
      GenericELeft = 26,
      GenericFLeft = 27,
      GenericGLeft = 28,
      BoreALeft = 31,
      BoreBLeft = 32,
      BoreCLeft = 33,
    }
    public enum eToolHolderPartItem
    {
      HolderHeight,
      ShaftLength,
      ShaftWidth,
      ArborLength,
      ArborWidth,
      ArborChamferLength,
      ArborChamferWidth,
      ArborAngle,
      ArborOverLength,
      ArborOverWidth
    };

    /// <summary>
    /// 선반 공구 홀더 공구 보정 값을 읽어온다
    /// </summary>
    public static int GetAllData(int chIndex, int offsetIndex, ref ToolHolderLathe.eToolHolder oHolderType,
                                 ref double oHolderHeight, ref double oHolderLength,
                                 ref double oShaftWidth, ref double oArborLength, ref double oArborWidth,
                                 ref double oArborChamferLength, ref double oArborChamferWidth,
                                 ref double oArborAngle, ref double oArborOverLength, ref double oArborOverWidth)
    {
      return ToolHolderLatheSerialize.GetAllData(chIndex, offsetIndex, ref oHolderType, ref oHolderHeight, ref oHolderLength, ref oShaftWidth, ref oArborLength
                                                     , ref oArborWidth, ref oArborChamferLength, ref oArborChamferWidth, ref oArborAngle, ref oArborOverLength, ref oArborOverWidth);
    }

    /// <summary>
    /// 선반 공구 홀더 공구 보정 값 세팅한다.
    /// </summary>
    public static int SetAllData(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolder iHolderType,
                                 double iHolderHeight, double iHolderLength,
                                 double iShaftWidth, double iArborLength, double iArborWidth,
                                 double iArborChamferLength, double iArborChamferWidth,
                                 double iArborAngle, double iArborOverLength, double iArborOverWidth)
    {
      return ToolHolderLatheSerialize.SetAllData(chIndex, offsetIndex, iHolderType, iHolderHeight, iHolderLength, iShaftWidth, iArborLength, iArborWidth,
                                                     iArborChamferLength, iArborChamferWidth, iArborAngle, iArborOverLength, iArborOverWidth);
    }

    /// <summary>
    /// 선반 공구 홀더 공구 보정 값 Type
    /// </summary>
    public static int GetLatheType(int chIndex, int offsetIndex, ref ToolHolderLathe.eToolHolder oHolderType)
    {
      return ToolHolderLatheSerialize.GetToolHolderLathe_Type(chIndex, offsetIndex, ref oHolderType);
    }

    /// <summary>
    /// 선반 공구 홀더 공구 보정 값 Type
    /// </summary>
    public static int SetLatheType(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolder iHolderType)
    {
      return ToolHolderLatheSerialize.SetToolHolderLathe_Type(chIndex, offsetIndex, iHolderType);
    }

    /// <summary>
    /// 선반 공구 홀더 공구 보정 값 개별 항목 읽기
    /// 구멍 가공 12, 13 번 공구는 오버암 길이 옵션이 없다
    /// 자동차부품 공구 4 번은 구멍 가공 옵션이 없다
    /// </summary>
    public static int GetLathePartData(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolderPartItem partIndex, ref double oValue)
    {
      return ToolHolderLatheSerialize.GetToolHolderLathe_Part(chIndex, offsetIndex, partIndex, ref oValue);
    }

    /// <summary>
    /// 선반 공구 홀더 공구 보정 값 개별항목 쓰기
    /// 구멍 가공 12, 13 번 공구는 오버암 길이 옵션이 없다
    /// 자동차부품 공구 4 번은 구멍 가공 옵션이 없다
    /// </summary>
    public static int SetLathePartData(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolderPartItem partIndex, double iValue)
    {
      return ToolHolderLatheSerialize.SetToolHolderLathe_Part(chIndex, offsetIndex, partIndex, iValue);
    }
  }
}
