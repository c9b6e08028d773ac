using System;
using System.Runtime.InteropServices;
using VELRETORInternal;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo
{
    /// <summary>
    /// This class is used as an interface to VELRETOR Java
    /// 
    ///     AlnoTo -> NCTDLL (AlnoTo.dll) -> Velretor_Tcp (VELRETOR.DLL) -> VELRETOR.jar
    /// </summary>
    namespace Direct.Service
    {
        /// <summary>
        /// This class exchange data to java 
        /// Must be the same as the s_90501. c_90501, c_90502, structures in java 
        /// </summary>
        class ServoGuideSerialize
        {
            private static uint M_ServoGStart = 90501, M_ServoGStop = 90502, M_ServoGGetNextPos = 90503, M_ServoAskDiff = 90504;

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_90501
            {
                public sBuffData MethodID;

                public sParData Return_Head;
                public byte Return_Data;
                public void Init()
                {
                    MethodID.MethodID = M_ServoGStart;
                    MethodID.NumOfParams = 1;

                    Return_Head.Dir = eDataDir.d_void;
                    Return_Head.Length = 1;
                    Return_Data = 0;
                }
            };
            /// <summary>
            /// Starts the sevo guide in VELRETOR Java
            /// </summary>
            public static void ServoGStart()
            {
                s_90501 myData = new s_90501();
                myData.Init();

                Interface.TransferData(ref myData);

                return;
            }


            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_90502
            {
                public sBuffData MethodID;

                public sParData Return_Head;
                public byte Return_Data;
                public void Init()
                {
                    MethodID.MethodID = M_ServoGStop;
                    MethodID.NumOfParams = 1;

                    Return_Head.Dir = eDataDir.d_void;
                    Return_Head.Length = 1;
                    Return_Data = 0;
                }
            };
            /// <summary>
            /// Stops the sevo guide in VELRETOR Java
            /// </summary>
            public static void ServoGStop()
            {
                s_90502 myData = new s_90502();
                myData.Init();

                Interface.TransferData(ref myData);

                return;
            }
            // To and from JAVA
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_90503
            {
                public sBuffData MethodID;

                public sParData servPos_Head;
                public ServoGuide.ServoPos servPos_Data;

                public sParData Return_Head;
                public byte Return_Data;
            
                public void Init()
                {
                    MethodID.MethodID = M_ServoGGetNextPos;
                    MethodID.NumOfParams = 2;

                    servPos_Head.Dir = eDataDir.d_in;
                    servPos_Head.Length = Marshal.SizeOf(typeof(ServoGuide.ServoPos));

                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 1;
                    Return_Data = 0;
                }
            };
            /// <summary>
            /// Returns one if next position is set and servo is moved.
            /// If one of the axes reach the actual desired position, the function return 0 else it returns 1
            /// </summary>
            /// <param name="servPos"></param>
            /// <returns></returns>
            public static byte ServoGGetNextPos(ref ServoGuide.ServoPos servPos)
            {
                s_90503 myData = new s_90503();
                myData.Init();

                myData.servPos_Data = servPos;
                
                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }
                servPos = myData.servPos_Data;

                return myData.Return_Data;
            }
            // To and from JAVA
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_90504
            {
                public sBuffData MethodID;
                   
                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_ServoAskDiff;
                    MethodID.NumOfParams = 1;
            
                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            };
            /// <summary>
            /// Ask the difference in angel between the two servos
            /// </summary>
            /// <returns></returns>
            public static Int32 ServoAskDiff()
            {
                s_90504 myData = new s_90504();
                myData.Init();

                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }

                return myData.Return_Data;
            }
        }
    }
}
