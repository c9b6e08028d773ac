/*
 * Packs keyboard-panel calls into fixed-layout structs and hands them to
 * VELRETORInternal.Interface for transfer. Each public method creates the struct for its method ID
 * and calls Init to fill the method header and every parameter header. It then copies its
 * arguments into the data fields and passes the struct by ref to TransferData or
 * TransferStatusData. If the transfer returns false, the method returns 0; otherwise it returns
 * the Return_Data byte left in the struct. Only GetDispLed copies data fields back to its caller
 * after the transfer.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Common
{
    class SwMachineKeybSerialize
    {
        /// <summary>
        /// Method IDs that each struct's Init writes into sBuffData.MethodID. Each struct s_NNNNN
        /// uses the constant with the same number, so a new call needs both a new constant and a
        /// matching struct.
        /// </summary>
        const UInt32 M_GetDispLed = 10301;
        const UInt32 M_SetDispBtn = 10302;
        const UInt32 M_SetEnableBtn = 10303;
        const UInt32 M_SetTouchBtn = 10304;
        const UInt32 M_SetFeedAxleyMax = 10305;
        const UInt32 M_SetHandWheelValue = 10306;

        #region Method implementation
        #region s_10301
        /// <summary>
        /// Sequential layout keeps the fields in declaration order. The marshalled buffer is
        /// therefore the method header, then one header/value pair per parameter, with the return
        /// pair last. Reordering fields changes what the receiver reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10301
        {
            public InterfaceConfig.sBuffData MethodID;  // Nummer und Parameterzahl

            public InterfaceConfig.sParData index_Head;
            public Int32 index_Data;
            public InterfaceConfig.sParData keybLow_Head;
            /// <summary>
            /// The flag enums have a uint underlying type and take 4 bytes each, which matches the
            /// Length of 4 that Init sets for their headers.
            /// </summary>
            public SwMachineKeyb.eKeybLow keybLow_Data;
            public InterfaceConfig.sParData keybHigh_Head;
            public SwMachineKeyb.eKeybHigh keybHigh_Data;
            public InterfaceConfig.sParData yaxley_Head;
            public Int16 yaxley_Data;
            public InterfaceConfig.sParData spindle_Head;
            public Int16 spindle_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;


            /// <summary>
            /// Must run before the data fields are filled, because it sets MethodID, the parameter
            /// count and each header's direction and byte length. The count 6 is five d_in
            /// parameters plus the d_ret return slot. Each Length equals its field's size: 4 for
            /// Int32 and the uint enums, 2 for Int16, 1 for the byte.
            /// </summary>
            public void Init()
            {
                this.MethodID.MethodID     = M_GetDispLed;
                this.MethodID.NumOfParams  = 6;

                this.index_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.index_Head.Length  = 4;
                this.keybLow_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.keybLow_Head.Length  = 4;
                this.keybHigh_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.keybHigh_Head.Length  = 4;
                this.yaxley_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.yaxley_Head.Length  = 2;
                this.spindle_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.spindle_Head.Length  = 2;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                // Return_Data starts at 0, the same value the public methods return when the
                // transfer fails.
                this.Return_Data         = (byte)0;
            }
        }
        #endregion
                #region s_10302
        /// <summary>
        /// Same field layout and header values as s_10301; only the method ID differs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10302
        {
            public InterfaceConfig.sBuffData MethodID;  // Nummer und Parameterzahl

            public InterfaceConfig.sParData index_Head;
            public Int32 index_Data;
            public InterfaceConfig.sParData keybLow_Head;
            public SwMachineKeyb.eKeybLow keybLow_Data;
            public InterfaceConfig.sParData keybHigh_Head;
            public SwMachineKeyb.eKeybHigh keybHigh_Data;
            public InterfaceConfig.sParData yaxley_Head;
            public Int16 yaxley_Data;
            public InterfaceConfig.sParData spindle_Head;
            public Int16 spindle_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;


            public void Init()
            {
                this.MethodID.MethodID     = M_SetDispBtn;
                this.MethodID.NumOfParams  = 6;

                this.index_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.index_Head.Length  = 4;
                this.keybLow_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.keybLow_Head.Length  = 4;
                this.keybHigh_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.keybHigh_Head.Length  = 4;
                this.yaxley_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.yaxley_Head.Length  = 2;
                this.spindle_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.spindle_Head.Length  = 2;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data         = (byte)0;
            }
        }
        #endregion
        #region s_10303
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10303
        {
            public InterfaceConfig.sBuffData MethodID;  // Nummer und Parameterzahl

            public InterfaceConfig.sParData index_Head;
            public Int32 index_Data;
            public InterfaceConfig.sParData enable_Head;
            /// <summary>
            /// MarshalAs U1 marshals the bool as a single byte, which matches enable_Head.Length of
            /// 1. Default struct bool marshalling uses four bytes and would not match that length.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]public bool enable_Data;
            
           
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;


            public void Init()
            {
                this.MethodID.MethodID     = M_SetEnableBtn;
                // Three headers: index, enable and the return slot.
                this.MethodID.NumOfParams  = 3;

                this.index_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.index_Head.Length  = 4;
                this.enable_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.enable_Head.Length  = 1;

                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data         = (byte)0;
            }
        }
        #endregion
        #region s_10304
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10304
        {
            public InterfaceConfig.sBuffData MethodID;  // Nummer und Parameterzahl
            
            public InterfaceConfig.sParData index_Head;
            public Int32 index_Data;
            public InterfaceConfig.sParData tp_Head;
            public Int32 tp_Data;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;


            public void Init()
            {
                this.MethodID.MethodID     = M_SetTouchBtn;
                // The count of 3 covers index, tp and the return slot; both inputs are Int32,
                // hence Length 4.
                this.MethodID.NumOfParams  = 3;

                this.index_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.index_Head.Length  = 4;
                this.tp_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.tp_Head.Length  = 4;

                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data         = (byte)0;
            }
        }
        #endregion
        #region s_10305
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10305
        {
            public InterfaceConfig.sBuffData MethodID;  // Nummer und Parameterzahl

            public InterfaceConfig.sParData yaxley_Head;
            public Int16 yaxley_Data;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;


            public void Init()
            {
                this.MethodID.MethodID     = M_SetFeedAxleyMax;
                // Two headers: the Int16 yaxley input with Length 2, and the return slot.
                this.MethodID.NumOfParams  = 2;

                this.yaxley_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.yaxley_Head.Length  = 2;

                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data         = (byte)0;
            }
        }
        #endregion
        #region s_10306
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10306
        {
            public InterfaceConfig.sBuffData MethodID;  // Nummer und Parameterzahl

            public InterfaceConfig.sParData index_Head;
            /// <summary>
            /// Unlike the other structs, these data fields have no _Data suffix; SetHandWheelValue
            /// writes them by these names.
            /// </summary>
            public Int32 index;
            public InterfaceConfig.sParData wheel_Head;
            public Int32 wheel;
            public InterfaceConfig.sParData HwAxis_Head;
            public Int16 HwAxis;
            public InterfaceConfig.sParData HwIncr_Head;
            public Int16 HwIncr;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;


            public void Init()
            {
                this.MethodID.MethodID     = M_SetHandWheelValue;
                // Five headers: index and wheel at 4 bytes each, HwAxis and HwIncr at 2 bytes
                // each, and the return slot.
                this.MethodID.NumOfParams  = 5;

                this.index_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.index_Head.Length  = 4;
                this.wheel_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.wheel_Head.Length  = 4;
                this.HwAxis_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.HwAxis_Head.Length  = 2;
                this.HwIncr_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                this.HwIncr_Head.Length  = 2;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data         = (byte)0;
            }
        }
        #endregion


        /// <summary>
        /// Sends index and the current flag and Int16 values. After a successful TransferStatusData
        /// it copies keybLow, keybHigh, yaxley and spindle from the struct back into the ref
        /// arguments. If the transfer returns false, the method returns 0 before that copy, so the
        /// caller's variables keep the values it passed in.
        /// </summary>
        public static byte GetDispLed(int index, ref SwMachineKeyb.eKeybLow keybLow, ref SwMachineKeyb.eKeybHigh keybHigh, ref Int16 yaxley, ref Int16 spindle)
        {
            s_10301 oData = new s_10301();

            // Without Init, the method ID, parameter count and every header would stay zero in the
            // buffer.
            oData.Init();

            oData.index_Data = index;
            oData.keybLow_Data = keybLow;
            oData.keybHigh_Data = keybHigh;
            oData.yaxley_Data = yaxley;
            oData.spindle_Data = spindle;


            if (!VELRETORInternal.Interface.TransferStatusData(ref oData))
            {
                return (byte)0;
            }
      
            keybLow = oData.keybLow_Data;
            keybHigh = oData.keybHigh_Data;
            yaxley = oData.yaxley_Data;
            spindle = oData.spindle_Data;

            return oData.Return_Data;
        }


        /// <summary>
        /// Same payload as GetDispLed, but sent through TransferData with value parameters, so
        /// nothing is copied back; only Return_Data reaches the caller.
        /// </summary>
        public static byte SetDispBtn(int index, SwMachineKeyb.eKeybLow keybLow, SwMachineKeyb.eKeybHigh keybHigh, Int16 yaxley, Int16 spindle)
        {
            s_10302 oData = new s_10302();

            oData.Init();

            oData.index_Data = index;
            oData.keybLow_Data = keybLow;
            oData.keybHigh_Data = keybHigh;
            oData.yaxley_Data = yaxley;
            oData.spindle_Data = spindle;


            if (!VELRETORInternal.Interface.TransferData(ref oData))
            {
                return (byte)0;
            }
      
            return oData.Return_Data;
        }



       /// <summary>
       /// Returns 0 when TransferData returns false; otherwise returns the byte in Return_Data
       /// after the call.
       /// </summary>
       public static byte SetEnableBtn(int index, bool enable)
        {
            s_10303 oData = new s_10303();

            oData.Init();

            oData.index_Data = index;
            oData.enable_Data = enable;


            if (!VELRETORInternal.Interface.TransferData(ref oData))
            {
                return (byte)0;
            }
      
            return oData.Return_Data;
        }



       public static byte SetTouchBtn(int index, int tp)
       {
           s_10304 oData = new s_10304();

           oData.Init();

           oData.index_Data = index;
           oData.tp_Data = tp;

           if (!VELRETORInternal.Interface.TransferData(ref oData))
           {
               return (byte)0;
           }

           return oData.Return_Data;
       }



       /// <summary>
       /// Sends only the Int16 value. The result follows the same rule: 0 on a failed transfer,
       /// else Return_Data.
       /// </summary>
       public static byte SetFeedAxleyMax(Int16 yaxley)
       {
           s_10305 oData = new s_10305();

           oData.Init();

           oData.yaxley_Data = yaxley;


           if (!VELRETORInternal.Interface.TransferData(ref oData))
           {
               return (byte)0;
           }

           return oData.Return_Data;
       }



        /// <summary>
        /// Uses TransferStatusData like GetDispLed, but returns only Return_Data; index, wheel,
        /// HwAxis and HwIncr are not read back.
        /// </summary>
        public static byte SetHandWheelValue(int index, int wheel, Int16 HwAxis, Int16 HwIncr)
        {
            s_10306 oData = new s_10306();

            oData.Init();

            oData.index = index;
            oData.wheel = wheel;
            oData.HwAxis = HwAxis;
            oData.HwIncr = HwIncr;

            if (!VELRETORInternal.Interface.TransferStatusData(ref oData))
            {
                return (byte)0;
            }

            return oData.Return_Data;
        }

             

        #endregion
    }

    
}
