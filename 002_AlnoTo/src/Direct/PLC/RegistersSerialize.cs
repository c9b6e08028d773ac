using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.PLC {
    /// <summary>
    /// This class execute the call to server for serialize functions
    /// </summary>
    internal class RegistersSerialize {
        public RegistersSerialize() { }

        #region Public METHOD

        /// <summary>
        /// Get available plc inputs-outputs channels
        /// </summary>
        /// <param name="mem">IO array od available plc channels</param>
        /// <param name="size">size of the array</param>
        public static int GetIoPorts(ref Int32[] mem, int size) {
            s_30201 nparametri = new s_30201();
            s_30201o nparametro = new s_30201o();
            nparametri.Init();
            nparametri.size_Data = size;
            if (!VELRETORInternal.Interface.TransferData(nparametri, ref nparametro)) return 0;
            mem = nparametro.mem_Data;
            return nparametro.Return_Data;
        }

        /// <summary>
        /// Operation Meaning: 
        /// - Read ASIS I/O Channel Selection
        /// - Write to IOCHSEL at Power On value 
        /// </summary>
        public static int GetPlcCHSEL() {
            s_30202 nparametri = new s_30202();
            nparametri.Init();
            if (!VELRETORInternal.Interface.TransferData(ref nparametri)) return 0;
            return nparametri.Return_Data;
        }

        /// <summary>
        /// Set one bit mask, value in a register
        /// </summary>
        /// <param name="addr"> Register Address</param>
        /// <param name="mask">bit mask to set</param>
        /// <param name="value">value to write</param>
        public static int PlcSetBit(int addr, int mask, int value) {
            s_30203 nparametri = new s_30203();
            nparametri.Init();
            nparametri.addr_Data = addr;
            nparametri.mask_Data = mask;
            nparametri.value_Data = value;
            if (!VELRETORInternal.Interface.TransferData(ref nparametri)) return 0;
            return nparametri.Return_Data;
        }

        /// <summary>
        /// Set the value of a register
        /// </summary>
        /// <param name="addr"> Register Address</param>
        /// <param name="value">value to write</param>
        public static int PlcSetReg(int addr, int value) {
            s_30204_30208 nparametri = new s_30204_30208();
            nparametri.Init();
            nparametri.addr_Data = addr;
            nparametri.value_Data = value;
            if (!VELRETORInternal.Interface.TransferData(ref nparametri)) return 0;
            return nparametri.Return_Data;
        }

        /// <summary>
        /// Set the value of a register in double precision
        /// </summary>
        /// <param name="addr"> Register Address</param>
        /// <param name="value">value to write</param>
        public static int PlcSetDouble(int addr, double value) {
            s_30205_30209 nparametri = new s_30205_30209();
            nparametri.Init();
            nparametri.addr_Data = addr;
            nparametri.value_Data = value;
            if (!VELRETORInternal.Interface.TransferData(ref nparametri)) return 0;
            return nparametri.Return_Data;
        }

        /// <summary>
        /// Set a group of registers
        /// </summary>
        /// <param name="iStartAddr"> Register StartAddress</param>
        /// <param name="value">value to write</param>
        public static int PlcSetReg(int iStartAddr, int[] value) {
            s_30206_30210 nparametri = new s_30206_30210();
            nparametri.Init();
            nparametri.MethodID.MethodID = M_PlcSetRegArr;
            nparametri.addr_Data = iStartAddr;
            nparametri.value_Data = new int[nparametri.value_Head.Length / sizeof(int)];
            if (value.Length > nparametri.value_Data.Length) return -2;
            Array.Copy(value, nparametri.value_Data, value.Length);
            nparametri.ArrayLen_Data = value.Length;
            if (!VELRETORInternal.Interface.TransferData(ref nparametri)) return 0;
            return nparametri.Return_Data;

        }

        /// <summary>
        /// Set a group of register in double precision
        /// </summary>
        /// <param name="iStartAddr"> Register StartAddress</param>
        /// <param name="value">value to write</param>
        public static int PlcSetDouble(int iStartAddr, double[] value) {
            s_30207_30211 nparametri = new s_30207_30211();
            nparametri.Init();
            nparametri.MethodID.MethodID = M_PlcSetDoubleArr;
            nparametri.addr_Data = iStartAddr;
            nparametri.value_Data = new double[nparametri.value_Head.Length / sizeof(double)];
            if (value.Length > nparametri.value_Data.Length) return -2;
            Array.Copy(value, nparametri.value_Data, value.Length);
            nparametri.ArrayLen_Data = value.Length;
            if (!VELRETORInternal.Interface.TransferData(ref nparametri)) return 0;
            return nparametri.Return_Data;
        }

        /// <summary>
        /// Get the value of a register
        /// </summary>
        /// <param name="iStartAddr"> Register StartAddress</param>
        /// <param name="value"> Store the value read</param>
        public static int PlcGetReg(int iStartAddr, ref Int32 value) {
            s_30204_30208 nparametro = new s_30204_30208();
            nparametro.Init();
            nparametro.MethodID.MethodID = M_PlcGetReg;
            nparametro.addr_Data = iStartAddr;
            if (!VELRETORInternal.Interface.TransferData(ref nparametro)) return 0;
            value = nparametro.value_Data;
            return nparametro.Return_Data;
        }

        /// <summary>
        /// Get the value of a register in double precision
        /// </summary>
        /// <param name="iStartAddr"> Register StartAddress</param>
        /// <param name="value"> Store the value read</param>
        public static int PlcGetDouble(int iStartAddr, ref double value) {
            s_30205_30209 nparametro = new s_30205_30209();
            nparametro.Init();
            nparametro.MethodID.MethodID = M_PlcGetDouble;
            nparametro.addr_Data = iStartAddr;
            if (!VELRETORInternal.Interface.TransferData(ref nparametro)) return 0;
            value = nparametro.value_Data;
            return nparametro.Return_Data;
        }

        /// <summary>
        /// Get the values of a group of registers
        /// </summary>
        /// <param name="iStartAddr"> Register StartAddress</param>
        /// <param name="value"> Store the value read</param>
        public static int PlcGetReg(int iStartAddr, ref Int32[] value) {
            s_30206_30210 nparametro = new s_30206_30210();
            nparametro.Init();
            nparametro.MethodID.MethodID = M_PlcGetRegArr;
            nparametro.addr_Data = iStartAddr;
            nparametro.value_Data = new int[nparametro.value_Head.Length / sizeof(int)];
            if (value.Length > nparametro.value_Data.Length) return -2;
            nparametro.ArrayLen_Data = value.Length;
            if (!VELRETORInternal.Interface.TransferData(ref nparametro)) return 0;
            if (value.Length != nparametro.ArrayLen_Data) return -3;
            Array.Copy(nparametro.value_Data, value, nparametro.ArrayLen_Data);
            return nparametro.Return_Data;

        }

        /// <summary>
        /// Get the value of a group of registers in double precision
        /// </summary>
        /// <param name="iStartAddr"> Register StartAddress</param>
        /// <param name="value"> Store the value read</param>
        public static int PlcGetDouble(int iStartAddr, ref double[] value) {
            s_30207_30211 nparametro = new s_30207_30211();
            nparametro.Init();
            nparametro.MethodID.MethodID = M_PlcGetDoubleArr;
            nparametro.addr_Data = iStartAddr;
            nparametro.value_Data = new double[nparametro.value_Head.Length / sizeof(double)];
            if (value.Length > nparametro.value_Data.Length) return -2;
            nparametro.ArrayLen_Data = value.Length;
            if (!VELRETORInternal.Interface.TransferData(ref nparametro)) return 0;
            if (value.Length != nparametro.ArrayLen_Data) return -3;
            Array.Copy(nparametro.value_Data, value, nparametro.ArrayLen_Data);
            return nparametro.Return_Data;

        }
        #endregion

        #region Private Struct & Methods
        private static UInt32
            M_GetIoPorts = 30201,
            M_GetPlcCHSEL = 30202,
            M_PlcSetBit = 30203,
            M_PlcSetReg = 30204,
            M_PlcSetDouble = 30205,
            M_PlcSetRegArr = 30206,
            M_PlcSetDoubleArr = 30207,
            M_PlcGetReg = 30208,
            M_PlcGetDouble = 30209,
            M_PlcGetRegArr = 30210,
            M_PlcGetDoubleArr = 30211;

        /// <summary>
        /// Structure used to declare the parameters of METHOD (30201:30201)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30201 {
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData size_Head;
            public Int32 size_Data;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------
            public void Init() {
                this.MethodID.MethodID = M_GetIoPorts;    // METHOD ID
                this.MethodID.NumOfParams = 3;            // Number of parameters passed to the method
                this.size_Head.Dir = InterfaceConfig.eDataDir.d_in;        // IN parameter !
                this.size_Head.Length = sizeof(int);
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                this.Return_Head.Length = sizeof(int);
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Structure used to declare the parameters of METHOD (30201:30201)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30201o {
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData size_Head;
            public Int32 size_Data;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------
            public InterfaceConfig.sParData mem_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10000)]
            public Int32[] mem_Data;                  // mem_Head.Length Bytes
            public void Init() {
                this.MethodID.MethodID = M_GetIoPorts;    // METHOD ID
                this.MethodID.NumOfParams = 3;            // Number of parameters passed to the method
                this.mem_Head.Dir = InterfaceConfig.eDataDir.d_in;           // IN parameter !
                this.mem_Head.Length = 0;
                this.size_Head.Dir = InterfaceConfig.eDataDir.d_in;        // IN parameter !
                this.size_Head.Length = sizeof(int);
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                this.Return_Head.Length = sizeof(int);
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Structure used to declare the parameters of METHOD (30202:30202)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30202 {
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sBuffData MethodID;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------

            public void Init() {
                this.MethodID.MethodID = M_GetPlcCHSEL;   // METHOD ID
                this.MethodID.NumOfParams = 1;            // Number of parameters passed to the method
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = sizeof(int);
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Structure used to declare the parameters of METHOD (30203:30203)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30203 {
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData addr_Head;
            public Int32 addr_Data;
            public InterfaceConfig.sParData mask_Head;
            public Int32 mask_Data;
            public InterfaceConfig.sParData value_Head;
            public Int32 value_Data;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------

            public void Init() {
                this.MethodID.MethodID = M_PlcSetBit;    // METHOD ID
                this.MethodID.NumOfParams = 4;             // Number of parameters passed to the method
                this.addr_Head.Dir = InterfaceConfig.eDataDir.d_in;         // IN parameter !
                this.addr_Head.Length = sizeof(int);
                this.mask_Head.Dir = InterfaceConfig.eDataDir.d_in;         // IN parameter !
                this.mask_Head.Length = sizeof(int);
                this.value_Head.Dir = InterfaceConfig.eDataDir.d_in;       // IN parameter !
                this.value_Head.Length = sizeof(int);
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = sizeof(int);
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Structure used to declare the parameters of METHOD (30204:30204)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30204_30208 {
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData addr_Head;
            public Int32 addr_Data;
            public InterfaceConfig.sParData value_Head;
            public Int32 value_Data;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------

            public void Init() {
                this.MethodID.MethodID = M_PlcSetReg;    // METHOD ID
                this.MethodID.NumOfParams = 3;             // Number of parameters passed to the method
                this.addr_Head.Dir = InterfaceConfig.eDataDir.d_in;         // IN parameter !
                this.addr_Head.Length = sizeof(int);
                this.value_Head.Dir = InterfaceConfig.eDataDir.d_in;         // IN parameter !
                this.value_Head.Length = sizeof(int);
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = sizeof(int);
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Structure used to declare the parameters of METHOD (30205:30205)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30205_30209 {
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData addr_Head;
            public Int32 addr_Data;
            public InterfaceConfig.sParData value_Head;
            public Double value_Data;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------

            public void Init() {
                this.MethodID.MethodID = M_PlcSetDouble;    // METHOD ID
                this.MethodID.NumOfParams = 3;             // Number of parameters passed to the method
                this.addr_Head.Dir = InterfaceConfig.eDataDir.d_in;         // IN parameter !
                this.addr_Head.Length = sizeof(int);
                this.value_Head.Dir = InterfaceConfig.eDataDir.d_in;       // IN parameter !
                this.value_Head.Length = sizeof(Double);
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = sizeof(int);
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Structure used to declare the parameters of METHOD (30206:30206)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30206_30210 {
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData addr_Head;
            public Int32 addr_Data;
            public InterfaceConfig.sParData ArrayLen_Head;
            public Int32 ArrayLen_Data;
            public InterfaceConfig.sParData value_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1200 / sizeof(Int32))]
            public Int32[] value_Data;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------
            public void Init() {
                this.MethodID.MethodID = M_PlcSetRegArr;    // METHOD ID
                this.MethodID.NumOfParams = 4;             // Number of parameters passed to the method
                this.addr_Head.Dir = InterfaceConfig.eDataDir.d_in;         // IN parameter !
                this.addr_Head.Length = sizeof(int);
                this.ArrayLen_Head.Dir = InterfaceConfig.eDataDir.d_in;     // IN parameter !
                this.ArrayLen_Head.Length = sizeof(int);
                this.value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.value_Head.Length = sizeof(Int32) * 300;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = sizeof(int);
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Structure used to declare the parameters of METHOD (30207:30207)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30207_30211 {
            //--- define method INPUT parameters ---------------------------
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData addr_Head;
            public Int32 addr_Data;
            public InterfaceConfig.sParData ArrayLen_Head;
            public Int32 ArrayLen_Data;
            public InterfaceConfig.sParData value_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1200 / sizeof(Double))]
            public Double[] value_Data;
            //--------------------------------------------------------------
            //--- define method RETURN parameters --------------------------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data; // Return_Head.Length Bytes
            //--------------------------------------------------------------
            public void Init() {
                this.MethodID.MethodID = M_PlcSetDoubleArr;    // METHOD ID
                this.MethodID.NumOfParams = 4;             // Number of parameters passed to the method
                this.addr_Head.Dir = InterfaceConfig.eDataDir.d_in;         // IN parameter !
                this.addr_Head.Length = sizeof(int);
                this.ArrayLen_Head.Dir = InterfaceConfig.eDataDir.d_in;     // IN parameter !
                this.ArrayLen_Head.Length = sizeof(int);
                this.value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.value_Head.Length = sizeof(Double) * 150;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = sizeof(int);
                this.Return_Data = 0;
            }
        }
        #endregion
    }
}
