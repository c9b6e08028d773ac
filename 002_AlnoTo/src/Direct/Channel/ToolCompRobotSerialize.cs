using System;
using System.Linq;
using System.Runtime.InteropServices;

using AlnoTo;
using AlnoTo.Direct.Channel;

namespace AlnoTo.Direct.Channel
{
  /// <summary>
  /// 로봇 설비(자동화 시스템) 공구 보정 값 양식
  /// </summary>
  class ToolCompRobotSerialize
  {
    private static uint M_GetToolOffsetRobot_Offset = 72101;
    private static uint M_SetToolOffsetRobot_Offset = 72102;
    private static uint M_GetToolOffsetRobot_Rotate = 72103;
    private static uint M_SetToolOffsetRobot_Rotate = 72104;
    private static uint M_GetToolOffsetRobot_Comment = 72105;
    private static uint M_SetToolOffsetRobot_Comment = 72106;
    private static uint M_GetToolOffsetRobot_All = 72111;
    #region ■ 비공개형식 ■

    //★★★★★★★★★★★★★ [ 72101 ] 로봇 설비(자동화 시스템) 공구 보정내용(값) 얻기,72102 : 로봇 설비(자동화 시스템) 공구 보정내용(값) 설정★★★★★★★★★★★★★
    /// <summary>로봇 설비(자동화 시스템) 공구 보정내용(값) 얻기,72102 : 로봇 설비(자동화 시스템) 공구 보정내용(값) 설정</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_72101_72104
    {
      #region 메소드 ID
      /// <summary>메서드ID</summary>
      public InterfaceConfig.sBuffData MethodID;
      /// <summary>채널 번호</summary>
      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      /// <summary>보정 번호</summary>
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      /// <summary>축번호 하나하나</summary>
      public InterfaceConfig.sParData AxisIndex_Head;
      public int AxisIndex_Data;
      /// <summary>설정 또는 얻어올 값</summary>
      public InterfaceConfig.sParData Value_Head;
      public double Value_Data;
      /// <summary>반환 값</summary>
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;
      #endregion

      /// <summary>[ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]</summary>
      public void Init_GetOffset()
      {
        this.MethodID.MethodID = M_GetToolOffsetRobot_Offset;
        this.Init();
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
      }
      /// <summary>[ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]</summary>
      public void Init_SetOffset()
      {
        this.MethodID.MethodID = M_SetToolOffsetRobot_Offset;
        this.Init();
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
      }
      /// <summary>[ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]</summary>
      public void Init_GetRotate()
      {
        this.MethodID.MethodID = M_GetToolOffsetRobot_Rotate;
        this.Init();
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
      }
      /// <summary>[ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]</summary>
      public void Init_SetRotate()
      {
        this.MethodID.MethodID = M_SetToolOffsetRobot_Rotate;
        this.Init();
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
      }

      private void Init()
      {
        this.MethodID.NumOfParams = 5;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;

        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;

        this.AxisIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.AxisIndex_Head.Length = 4;

        this.Value_Head.Length = 8;

        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;
        this.Return_Data = -1;
      }
    }
    //------------------------------------------------------------------------------------
    //★★★★★★★★★★★★★ [ 72105 ] 로봇 설비(자동화 시스템) 공구 보정내용(텍스트) 얻기,72106 : 로봇 설비(자동화 시스템) 공구 보정내용(텍스트) 설정★★★★★★★★★★★★★
    /// <summary>로봇 설비(자동화 시스템) 공구 보정내용(텍스트) 얻기,72106 : 로봇 설비(자동화 시스템) 공구 보정내용(텍스트) 설정</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_72105_72106
    {
      #region 메소드 ID
      /// <summary>메서드ID</summary>
      public InterfaceConfig.sBuffData MethodID;
      /// <summary>채널 번호</summary>
      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      /// <summary>보정 번호</summary>
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      /// <summary>설정 또는 얻어올 값</summary>
      public InterfaceConfig.sParData Value_Head;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
      public string Value_Data;
      /// <summary>반환 값</summary>
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;
      #endregion

      /// <summary>[ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]</summary>
      public void InitGet()
      {
        this.MethodID.MethodID = M_GetToolOffsetRobot_Comment;
        this.Init();
      }
      /// <summary>[ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]</summary>
      public void InitSet()
      {
        this.MethodID.MethodID = M_SetToolOffsetRobot_Comment;
        this.Init();
      }

      private void Init()
      {
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;

        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;

        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.Value_Head.Length = 1024;

        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;
        this.Return_Data = -1;
      }
    }
    //★★★★★★★★★★★★★ [ 72111 ] 로봇 설비(자동화 시스템) 공구 보정내용 얻기★★★★★★★★★★★★★
    /// <summary>로봇 설비(자동화 시스템) 공구 보정내용 얻기</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_72111
    {
      #region 메소드 ID
      /// <summary>메서드ID</summary>
      public InterfaceConfig.sBuffData MethodID;
      /// <summary>채널 번호</summary>
      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      /// <summary>보정 번호</summary>
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      /// <summary>설정 또는 얻어올 값</summary>
      public InterfaceConfig.sParData Offset_Head;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
      public double[] Offset;
      /// <summary>설정 또는 얻어올 값</summary>
      public InterfaceConfig.sParData Rotate_Head;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
      public double[] Rotate;
      /// <summary>반환 값</summary>
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;
      #endregion

      /// <summary>[ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]</summary>
      public void Init_Get()
      {
        this.MethodID.MethodID = M_GetToolOffsetRobot_All;
        this.Init();
      }
      private void Init()
      {
        this.MethodID.NumOfParams = 5;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;

        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;

        this.Offset_Head.Dir = InterfaceConfig.eDataDir.d_out;
        this.Offset_Head.Length = 3 * 8;

        this.Rotate_Head.Dir = InterfaceConfig.eDataDir.d_out;
        this.Rotate_Head.Length = 3 * 8;

        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;
        this.Return_Data = -1;
      }
    }
    #endregion


    //★★★★★★★★★★★★★ [ 72101 ] 로봇 설비(자동화 시스템) 공구 보정내용(값) 얻기,72102 : 로봇 설비(자동화 시스템) 공구 보정내용(값) 설정★★★★★★★★★★★★★
    /// <summary>로봇 설비(자동화 시스템) 공구 보정내용(Offset값) 얻기</summary>
    /// <param name="chIndex">[0~] : 채널 번호</param>
    /// <param name="offsetIndex">[0~] : 보정 번호</param>
    /// <param name="AxisIndex">[0~2] : X,Y,Z</param>
    /// <param name="Value">설정 또는 얻어올 값</param>
    /// <returns>[<0:오류번호][0:정상]</returns>
    public static int GetOffset(int chIndex, int offsetIndex, int AxisIndex, ref double Value)
    {
      s_72101_72104 stSerial = new s_72101_72104();

      //1) [ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]
      stSerial.Init_GetOffset();

      //2) [ ★ 하드웨어에 제어 및 정보제공 요청할 전달인자 데이터 복사 ]
      stSerial.chIndex_Data = chIndex;
      stSerial.offsetIndex_Data = offsetIndex;
      stSerial.AxisIndex_Data = AxisIndex;
      stSerial.Value_Data = Value;

      //3) [ 하드웨어에 제어 및 정보제공 요청 : VELRETOR 함수간접호출 ]
      if (VELRETORInternal.Interface.TransferData<s_72101_72104>(ref stSerial) == false)
      {
        return -1;
      }

      //4) [ 출력 전달인자 데이터 복사 ]
      Value = stSerial.Value_Data;

      //5) [ ★ 반환 값 반환하기 : NCT에서 보내온 결과 값 ]
      return stSerial.Return_Data;
    }
    /// <summary>로봇 설비(자동화 시스템) 공구 보정내용(Offset값) 설정</summary>
    /// <param name="chIndex">[0~] : 채널 번호</param>
    /// <param name="offsetIndex">[0~] : 보정 번호</param>
    /// <param name="AxisIndex">[0~2] : X,Y,Z</param>
    /// <param name="Value">설정 또는 얻어올 값</param>
    /// <returns>[<0:오류번호][0:정상]</returns>
    public static int SetOffset(int chIndex, int offsetIndex, int AxisIndex, double Value)
    {
      s_72101_72104 stSerial = new s_72101_72104();

      //1) [ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]
      stSerial.Init_SetOffset();

      //2) [ ★ 하드웨어에 제어 및 정보제공 요청할 전달인자 데이터 복사 ]
      stSerial.chIndex_Data = chIndex;
      stSerial.offsetIndex_Data = offsetIndex;
      stSerial.AxisIndex_Data = AxisIndex;
      stSerial.Value_Data = Value;

      //3) [ 하드웨어에 제어 및 정보제공 요청 : VELRETOR 함수간접호출 ]
      if (VELRETORInternal.Interface.TransferData<s_72101_72104>(ref stSerial) == false)
      {
        return -1;
      }

      //4) [ ★ 반환 값 반환하기 : NCT에서 보내온 결과 값 ]
      return stSerial.Return_Data;
    }
    /// <summary>로봇 설비(자동화 시스템) 공구 보정내용(Rotate값) 얻기</summary>
    /// <param name="chIndex">[0~] : 채널 번호</param>
    /// <param name="offsetIndex">[0~] : 보정 번호</param>
    /// <param name="AxisIndex">[0~2] : X,Y,Z</param>
    /// <param name="Value">설정 또는 얻어올 값</param>
    /// <returns>[<0:오류번호][0:정상]</returns>
    public static int GetRotate(int chIndex, int offsetIndex, int AxisIndex, ref double Value)
    {
      s_72101_72104 stSerial = new s_72101_72104();

      //1) [ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]
      stSerial.Init_GetRotate();

      //2) [ ★ 하드웨어에 제어 및 정보제공 요청할 전달인자 데이터 복사 ]
      stSerial.chIndex_Data = chIndex;
      stSerial.offsetIndex_Data = offsetIndex;
      stSerial.AxisIndex_Data = AxisIndex;
      stSerial.Value_Data = Value;

      //3) [ 하드웨어에 제어 및 정보제공 요청 : VELRETOR 함수간접호출 ]
      if (VELRETORInternal.Interface.TransferData<s_72101_72104>(ref stSerial) == false)
      {
        return -1;
      }

      //4) [ 출력 전달인자 데이터 복사 ]
      Value = stSerial.Value_Data;

      //5) [ ★ 반환 값 반환하기 : NCT에서 보내온 결과 값 ]
      return stSerial.Return_Data;
    }
    /// <summary>로봇 설비(자동화 시스템) 공구 보정내용(Rotate값) 설정</summary>
    /// <param name="chIndex">[0~] : 채널 번호</param>
    /// <param name="offsetIndex">[0~] : 보정 번호</param>
    /// <param name="AxisIndex">[0~2] : X,Y,Z</param>
    /// <param name="Value">설정 또는 얻어올 값</param>
    /// <returns>[<0:오류번호][0:정상]</returns>
    public static int SetRotate(int chIndex, int offsetIndex, int AxisIndex, double Value)
    {
      s_72101_72104 stSerial = new s_72101_72104();

      //1) [ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]
      stSerial.Init_SetRotate();

      //2) [ ★ 하드웨어에 제어 및 정보제공 요청할 전달인자 데이터 복사 ]
      stSerial.chIndex_Data = chIndex;
      stSerial.offsetIndex_Data = offsetIndex;
      stSerial.AxisIndex_Data = AxisIndex;
      stSerial.Value_Data = Value;

      //3) [ 하드웨어에 제어 및 정보제공 요청 : VELRETOR 함수간접호출 ]
      if (VELRETORInternal.Interface.TransferData<s_72101_72104>(ref stSerial) == false)
      {
        return -1;
      }

      //4) [ ★ 반환 값 반환하기 : NCT에서 보내온 결과 값 ]
      return stSerial.Return_Data;
    }
    //------------------------------------------------------------------------------------
    //★★★★★★★★★★★★★ [ 72105 ] 로봇 설비(자동화 시스템) 공구 보정내용(텍스트) 얻기,72106 : 로봇 설비(자동화 시스템) 공구 보정내용(텍스트) 설정★★★★★★★★★★★★★
    /// <summary>[ 통신1.0.0 ] 로봇 설비(자동화 시스템) 공구 보정내용(텍스트) 얻기</summary>
    /// <param name="chIndex">[0~] : 채널 번호</param>
    /// <param name="offsetIndex">[0~] : 보정 번호</param>
    /// <param name="Value">설정 또는 얻어올 값</param>
    /// <returns>[<0:오류번호][0:정상]</returns>
    public static int GetComment(int chIndex, int offsetIndex, ref string Value)
    {
      s_72105_72106 stSerial = new s_72105_72106();

      //1) [ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]
      stSerial.InitGet();

      //2) [ ★ 하드웨어에 제어 및 정보제공 요청할 전달인자 데이터 복사 ]
      stSerial.chIndex_Data = chIndex;
      stSerial.offsetIndex_Data = offsetIndex;

      //3) [ 하드웨어에 제어 및 정보제공 요청 : VELRETOR 함수간접호출 ]
      if (VELRETORInternal.Interface.TransferData<s_72105_72106>(ref stSerial) == false)
      {
        return -1;
      }

      //4) [ 출력 전달인자 데이터 복사 ]
      Value = stSerial.Value_Data;

      //5) [ ★ 반환 값 반환하기 : NCT에서 보내온 결과 값 ]
      return stSerial.Return_Data;
    }
    /// <summary>[ 통신1.0.0 ] 로봇 설비(자동화 시스템) 공구 보정내용(텍스트) 설정</summary>
    /// <param name="chIndex">[0~] : 채널 번호</param>
    /// <param name="offsetIndex">[0~] : 보정 번호</param>
    /// <param name="Value">설정 또는 얻어올 값</param>
    /// <returns>[<0:오류번호][0:정상]</returns>
    public static int SetComment(int chIndex, int offsetIndex, string Value)
    {
      s_72105_72106 stSerial = new s_72105_72106();

      //1) [ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]
      stSerial.InitSet();

      //2) [ ★ 하드웨어에 제어 및 정보제공 요청할 전달인자 데이터 복사 ]
      stSerial.chIndex_Data = chIndex;
      stSerial.offsetIndex_Data = offsetIndex;
      stSerial.Value_Data = Value;

      //3) [ 하드웨어에 제어 및 정보제공 요청 : VELRETOR 함수간접호출 ]
      if (VELRETORInternal.Interface.TransferData<s_72105_72106>(ref stSerial) == false)
      {
        return -1;
      }

      //4) [ ★ 반환 값 반환하기 : NCT에서 보내온 결과 값 ]
      return stSerial.Return_Data;
    }
    /// <summary>[ 통신1.0.0 ] 로봇 설비(자동화 시스템) 공구 보정내용 얻기</summary>
    /// <param name="iChIndex">[0~] : 채널 번호</param>
    /// <param name="iOffsetIndex">[0~] : 보정 번호</param>
    /// <param name="oOffset">[0~2] : X,Y,Z(out) 설정 또는 얻어올 값</param>
    /// <param name="oRotate">[0~2] : X`,Y`,Z`(out) 설정 또는 얻어올 값</param>
    /// <returns>[<0:오류번호][0:정상]</returns>
    public static int GetAll(int iChIndex, int iOffsetIndex, ref double[] oOffset, ref double[] oRotate)
    {
      s_72111 stSerial = new s_72111();

      //1) [ ★ 사용시 반드시 초기화 필요 : NCT에 전달되는 구조체 정보를 초기화 ]
      stSerial.Init_Get();

      //2) [ ★ 하드웨어에 제어 및 정보제공 요청할 전달인자 데이터 복사 ]
      stSerial.chIndex_Data = iChIndex;
      stSerial.offsetIndex_Data = iOffsetIndex;
      stSerial.Offset = oOffset;
      stSerial.Rotate = oRotate;

      //3) [ 하드웨어에 제어 및 정보제공 요청 : VELRETOR 함수간접호출 ]
      if (VELRETORInternal.Interface.TransferData<s_72111>(ref stSerial) == false)
      {
        return -1;
      }

      //4) [ 출력 전달인자 데이터 복사 ]
      System.Array.Copy(stSerial.Offset, 0, oOffset, 0, System.Math.Min(stSerial.Offset.Length, oOffset.Length));
      System.Array.Copy(stSerial.Rotate, 0, oRotate, 0, System.Math.Min(stSerial.Offset.Length, oOffset.Length));

      //5) [ ★ 반환 값 반환하기 : NCT에서 보내온 결과 값 ]
      return stSerial.Return_Data;
    }
  }
}
