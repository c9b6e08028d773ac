using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Parameters {
    public class Compen {
        public struct point3D {
            public float X;
            public float Y;
            public float Z;
        }
        public static byte SetComp(int Index, float Value) { return CompenSerialize.SetComp(Index, Value); }

        public static byte SetComp3D(int Ch, int X, int Y, int Z, point3D Value) { return CompenSerialize.SetComp3D(Ch, X, Y, Z, Value); }

        public static int GetComp(int iStartIndex, int iNumbOfPoints, ref float[] Value) {
            if (iStartIndex + iNumbOfPoints > Value.Length) return -2;
            return CompenSerialize.GetComp(iStartIndex, iNumbOfPoints, ref Value);
        }

        public static int GetComp3D(int Ch, int X, int Y, int Z, ref point3D Value) { return CompenSerialize.GetComp3D(Ch, X, Y, Z, ref Value); }

        public static int Save(bool iComp, bool iComp3D) { return CompenSerialize.Save(iComp, iComp3D); }
    }

    internal class CompenSerialize {
        private static UInt32
                M_SetComp = 20201,
                M_SetComp3D = 20202,
                M_GetComp = 20203,
                M_GetComp3D = 20204,
                M_SaveComp = 20205;

        /// <summary>
        /// Structure used to declare the parameters of METHOD (20201:20201)
        /// Method ID : 20201
        /// Method parameters:
        ///  Index_Head(Int32, In)
        ///  Value_Head(Single, In)
        ///  Return_Head(Byte, Ret)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20201 {
            public InterfaceConfig.sBuffData MethodID;
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sParData Index_Head;
            public Int32 Index_Data;
            public InterfaceConfig.sParData Value_Head;
            public Single Value_Data;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------
            /// <summary>
            /// Function Used to set the constant value of the structure members before call data transfer
            /// </summary>
            public void Init() {
                this.MethodID.MethodID = M_SetComp;    // METHOD ID
                this.MethodID.NumOfParams = 3;	          // Number of parameters passed to the method
                this.Index_Head.Dir = InterfaceConfig.eDataDir.d_in;        // IN parameter !
                this.Index_Head.Length = sizeof(int);
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;      // IN parameter !
                this.Value_Head.Length = sizeof(float);
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = sizeof(byte);
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Structure used to declare the parameters of METHOD (20202:20202)
        /// Method ID : 20202
        /// Method parameters:
        ///  Ch_Head(Int32, In)
        ///  X_Head(Int32, In)
        ///  Y_Head(Int32, In)
        ///  Z_Head(Int32, In)
        ///  Value_Head(point3D, In)
        ///  Return_Head(Byte, Ret)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20202 {
            public InterfaceConfig.sBuffData MethodID;
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sParData Ch_Head;
            public Int32 Ch_Data;
            public InterfaceConfig.sParData X_Head;
            public Int32 X_Data;
            public InterfaceConfig.sParData Y_Head;
            public Int32 Y_Data;
            public InterfaceConfig.sParData Z_Head;
            public Int32 Z_Data;
            public InterfaceConfig.sParData Value_Head;
            public Compen.point3D Value_Data;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------
            /// <summary>
            /// Function Used to set the constant value of the structure members before call data transfer
            /// </summary>
            public void Init() {
                this.MethodID.MethodID = M_SetComp3D;    // METHOD ID
                this.MethodID.NumOfParams = 6;	          // Number of parameters passed to the method
                this.Ch_Head.Dir = InterfaceConfig.eDataDir.d_in;        // IN parameter !
                this.Ch_Head.Length = sizeof(int);
                this.X_Head.Dir = InterfaceConfig.eDataDir.d_in;        // IN parameter !
                this.X_Head.Length = sizeof(int);
                this.Y_Head.Dir = InterfaceConfig.eDataDir.d_in;        // IN parameter !
                this.Y_Head.Length = sizeof(int);
                this.Z_Head.Dir = InterfaceConfig.eDataDir.d_in;        // IN parameter !
                this.Z_Head.Length = sizeof(int);
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;      // IN parameter !
                this.Value_Head.Length = sizeof(float) * 3;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = sizeof(byte);
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Structure used to declare the parameters of METHOD (20203:20203)
        /// Method ID : 20203
        /// Method parameters:
        ///  StartIndex_Head(Int32, In)
        ///  NumbOfPoints_Head(UInt16, In)
        ///  Value_Head(Single ARRAY, Out)
        ///  Return_Head(Int32, Ret)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20203 {
            public InterfaceConfig.sBuffData MethodID;
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sParData StartIndex_Head;
            public Int32 StartIndex_Data;
            public InterfaceConfig.sParData NumbOfPoints_Head;
            public ushort NumOfPoints;
            public InterfaceConfig.sParData Value_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1120 / sizeof(Single))]
            public float[] Value_Data;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------
            public void Init() {
                this.MethodID.MethodID = M_GetComp;    // METHOD ID
                this.MethodID.NumOfParams = 3;	          // Number of parameters passed to the method
                this.StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;    // IN parameter !
                this.StartIndex_Head.Length = sizeof(int);
                this.NumbOfPoints_Head.Dir = InterfaceConfig.eDataDir.d_inout;    // IN-OUT parameter !
                this.NumbOfPoints_Head.Length = sizeof(UInt16);
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;      // OUT parameter !
                this.Value_Head.Length = sizeof(float);
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = sizeof(int);
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Structure used to declare the parameters of METHOD (20204:20204)
        /// Method ID : 20204
        /// Method parameters:
        ///  Ch_Head(Int32, In)
        ///  X_Head(Int32, In
        ///  Y_Head(Int32, In)
        ///  Z_Head(Int32, In)
        ///  Value_Head(point3D, Out)
        ///  Return_Head(Int32, Ret)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20204 {
            public InterfaceConfig.sBuffData MethodID;
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sParData Ch_Head;
            public Int32 Ch_Data;
            public InterfaceConfig.sParData X_Head;
            public Int32 X_Data;
            public InterfaceConfig.sParData Y_Head;
            public Int32 Y_Data;
            public InterfaceConfig.sParData Z_Head;
            public Int32 Z_Data;
            public InterfaceConfig.sParData Value_Head;
            public Compen.point3D Value_Data;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------
            public void Init() {
                this.MethodID.MethodID = M_GetComp3D;    // METHOD ID
                this.MethodID.NumOfParams = 6;	          // Number of parameters passed to the method
                this.Ch_Head.Dir = InterfaceConfig.eDataDir.d_in;     // IN parameter !
                this.Ch_Head.Length = sizeof(int);
                this.X_Head.Dir = InterfaceConfig.eDataDir.d_in;     // IN parameter !
                this.X_Head.Length = sizeof(int);
                this.Y_Head.Dir = InterfaceConfig.eDataDir.d_in;     // IN parameter !
                this.Y_Head.Length = sizeof(int);
                this.Z_Head.Dir = InterfaceConfig.eDataDir.d_in;     // IN parameter !
                this.Z_Head.Length = sizeof(int);
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;     // Out parameter !
                this.Value_Head.Length = sizeof(float) * 3;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = sizeof(int);
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Structure used to declare the parameters of METHOD (20205:20205)
        /// Method ID : 20205
        /// Method parameters:
        ///  Comp_Head(Boolean, In)
        ///  Comp3D_Head(Boolean, In)
        ///  Return_Head(Int32, Ret)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20205 {
            public InterfaceConfig.sBuffData MethodID;
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sParData Comp_Head;
            public bool Comp;
            public InterfaceConfig.sParData Comp3D_Head;
            public bool Comp3D;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------

            public void Init() {
                this.MethodID.MethodID = M_SaveComp;    // METHOD ID
                this.MethodID.NumOfParams = 3;     // Number of parameters passed to the method
                this.Comp_Head.Dir = InterfaceConfig.eDataDir.d_in;     // IN parameter !
                this.Comp_Head.Length = sizeof(int);
                this.Comp3D_Head.Dir = InterfaceConfig.eDataDir.d_in;     // IN parameter !
                this.Comp3D_Head.Length = sizeof(int);
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = sizeof(int);
                this.Return_Data = 0;
            }
        }

        public static byte SetComp(int Index, float Value) {
            s_20201 nparametri = new s_20201();
            nparametri.Init();
            nparametri.Index_Data = Index;
            nparametri.Value_Data = Value;
            if (!VELRETORInternal.Interface.TransferData(ref nparametri)) return 0;
            return nparametri.Return_Data;
        }

        public static byte SetComp3D(int Ch, int X, int Y, int Z, Compen.point3D Value) {
            s_20202 nparametri = new s_20202();
            nparametri.Init();
            nparametri.Ch_Data = Ch;
            nparametri.X_Data = X;
            nparametri.Y_Data = Y;
            nparametri.Z_Data = Z;
            nparametri.Value_Data = Value;
            if (!VELRETORInternal.Interface.TransferData(ref nparametri)) return 0;
            return nparametri.Return_Data;
        }

        public static int GetComp(int iStartIndex, int iNumbOfPoints, ref float[] Value) {
            s_20203 nparametri = new s_20203();
            for (int i = iStartIndex; i < iStartIndex + iNumbOfPoints; i = i + nparametri.NumOfPoints) {
                nparametri.Init();
                nparametri.StartIndex_Data = i;
                nparametri.NumOfPoints = 70 * 4;
                if ((iStartIndex + iNumbOfPoints - i) < nparametri.NumOfPoints) nparametri.NumOfPoints = (ushort)(iStartIndex + iNumbOfPoints - i);
                if (!VELRETORInternal.Interface.TransferData(ref nparametri)) return -1;
                Array.Copy(nparametri.Value_Data, 0, Value, i, nparametri.NumOfPoints);
            }
            return nparametri.Return_Data;
        }

        public static int GetComp3D(int Ch, int X, int Y, int Z, ref Compen.point3D Value) {
            s_20204 nparametri = new s_20204();
            nparametri.Init();
            nparametri.Ch_Data = Ch;
            nparametri.X_Data = X;
            nparametri.Y_Data = Y;
            nparametri.Z_Data = Z;
            if (!VELRETORInternal.Interface.TransferData(ref nparametri)) return -1;
            Value = nparametri.Value_Data;
            return nparametri.Return_Data;
        }

        public static int Save(bool iComp, bool iComp3D) {
            s_20205 nparametri = new s_20205();
            nparametri.Init();
            nparametri.Comp = iComp;
            nparametri.Comp3D = iComp3D;
            if (!VELRETORInternal.Interface.TransferData(ref nparametri)) return -1;
            return nparametri.Return_Data;
        }
    }
}
