/*
 * Packs a request to set or read one field of a tool row into a fixed-layout struct and passes it
 * by reference to VELRETORInternal.Interface.TransferData, then returns an int taken from that
 * struct. Every public method follows the same order: create the struct, call Init to set the
 * method ID, the parameter count, and each slot's direction and byte length, copy the arguments
 * into the data fields, transfer, and return Return_Data. The static M_ fields hold method IDs
 * 80501 to 80505, each used by the struct with the same number. A failed transfer and a returned
 * zero both reach the caller as 0.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.ToolManagement
{
    class SingleEditToolSerialize
    {
        /// <summary>
        /// Each ID is read only by the Init of the struct with the same number, so 80501 goes with
        /// s_80501 and so on; renumbering one side means renumbering the other.
        /// </summary>
        private static uint M_testToolRow_dataInt     = 80501;
        private static uint M_testToolRow_dataUInt    = 80502;
        private static uint M_gettestToolRow_dataInt  = 80503;
        private static uint M_testToolRow_dataDouble  = 80504;
        private static uint M_testToolRow_dataString  = 80505;


        /// <summary>
        /// dataId arrives from SingleEditTool as a cast eDataTypes value, starting at 1 for tId;
        /// data is the int sent with it.
        /// </summary>
        public static int testToolRow_dataInt(int dataId, int data)
        {
            s_80501 dataTransfer = new s_80501();
            // Init must run before the transfer, because a fresh struct has its MethodID and every
            // header zeroed and would carry no method ID or slot lengths.
            dataTransfer.Init();
            dataTransfer.dataId_Data    =  dataId;
            dataTransfer.data_Data      =  data;
            
            // The struct is passed by ref, so Return_Data is read from the same instance after the
            // call; if TransferData returns false, the method returns 0 without reading it.
            if (!VELRETORInternal.Interface.TransferData<s_80501>(ref dataTransfer))
                return 0;
            
            return dataTransfer.Return_Data;
        }
        /// <summary>
        /// Same flow as testToolRow_dataInt, but the value travels in an unsigned 32-bit field, so
        /// a value such as 3000000000 keeps its bits.
        /// </summary>
        public static int testToolRow_dataUInt(int dataId, UInt32 data)
        {
            s_80502 dataTransfer = new s_80502();
            dataTransfer.Init();
            dataTransfer.dataId_Data    =  dataId;
            dataTransfer.data_Data      =  data;
            
            if (!VELRETORInternal.Interface.TransferData<s_80502>(ref dataTransfer))
                return 0;
            
            return dataTransfer.Return_Data;
        }
        /// <summary>
        /// Sends only the field ID, and the answer comes back solely through Return_Data, which
        /// Init presets to 0.
        /// </summary>
        public static int gettestToolRow_dataInt(int dataId)
        {
            s_80503 dataTransfer = new s_80503();
            dataTransfer.Init();
            dataTransfer.dataId_Data    =  dataId;
            
            if (!VELRETORInternal.Interface.TransferData<s_80503>(ref dataTransfer))
                return 0;
            
            return dataTransfer.Return_Data;
        }
        /// <summary>
        /// Here dataId is an int passed straight through rather than an eDataTypes value; the
        /// double fills 8 bytes, matching data_Head.Length in s_80504.Init.
        /// </summary>
        public static int testToolRow_dataDouble(int dataId, Double  data)
        {
            s_80504 dataTransfer = new s_80504();
            dataTransfer.Init();
            dataTransfer.dataId_Data    =  dataId;
            dataTransfer.data_Data      =  data;
            
            if (!VELRETORInternal.Interface.TransferData<s_80504>(ref dataTransfer))
                return 0;
            
            return dataTransfer.Return_Data;
        }
        /// <summary>
        /// No field ID is sent, only the string, which is copied into the fixed 512-character field
        /// of s_80505; under ByValTStr marshaling the last character is kept for the terminator, so
        /// longer text is cut short.
        /// </summary>
        public static int testToolRow_dataString ([MarshalAs (UnmanagedType.LPWStr)] String data)
        {
            s_80505 dataTransfer = new s_80505();
            dataTransfer.Init();
            dataTransfer.data_Data      =  data;
            
            if (!VELRETORInternal.Interface.TransferData<s_80505>(ref dataTransfer))
                return 0;
            
            return dataTransfer.Return_Data;
        }

        /// <summary>
        /// Under LayoutKind.Sequential the field order is the byte layout sent: the MethodID block,
        /// then a head and data pair for each input, then the return head and data. Reordering
        /// fields moves where each value lands.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80501
        {
            public InterfaceConfig.sBuffData        MethodID;
            
            public InterfaceConfig.sParData         dataId_Head;
            public int                              dataId_Data;
            public InterfaceConfig.sParData         data_Head;
            public int                              data_Data;
            
            public InterfaceConfig.sParData         Return_Head;
            public int                              Return_Data;
            
            public void Init()
            {
                MethodID.MethodID       = SingleEditToolSerialize.M_testToolRow_dataInt;
                // NumOfParams counts the return slot as well, so two inputs plus Return give 3.
                MethodID.NumOfParams    = 3;
                
                dataId_Head.Dir         = InterfaceConfig.eDataDir.d_in;
                // Length is the byte size of the data field that follows, 4 for an int.
                dataId_Head.Length      = 4;

                data_Head.Dir           = InterfaceConfig.eDataDir.d_in;
                data_Head.Length        = 4;

                Return_Head.Dir         = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length      = 4;
                
                // Preset so that Return_Data starts at 0 when the struct is sent.
                Return_Data             = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80502
        {
            public InterfaceConfig.sBuffData        MethodID;
            
            public InterfaceConfig.sParData         dataId_Head;
            public int                              dataId_Data;
            public InterfaceConfig.sParData         data_Head;
            public UInt32                           data_Data;
            
            public InterfaceConfig.sParData         Return_Head;
            public int                              Return_Data;
            
            public void Init()
            {
                MethodID.MethodID       = SingleEditToolSerialize.M_testToolRow_dataUInt;
                MethodID.NumOfParams    = 3;
                
                dataId_Head.Dir         = InterfaceConfig.eDataDir.d_in;
                dataId_Head.Length      = 4;

                data_Head.Dir           = InterfaceConfig.eDataDir.d_in;
                // UInt32 is also 4 bytes, so these headers match s_80501; only the method ID and
                // the field type differ.
                data_Head.Length        = 4;

                Return_Head.Dir         = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length      = 4;
                
                Return_Data             = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80503
        {
            public InterfaceConfig.sBuffData        MethodID;
            
            public InterfaceConfig.sParData         dataId_Head;
            public int                              dataId_Data;
            
            public InterfaceConfig.sParData         Return_Head;
            public int                              Return_Data;
            
            public void Init()
            {
                MethodID.MethodID       = SingleEditToolSerialize.M_gettestToolRow_dataInt;
                // One input plus the return slot gives 2.
                MethodID.NumOfParams    = 2;
                
                dataId_Head.Dir         = InterfaceConfig.eDataDir.d_in;
                dataId_Head.Length      = 4;

                Return_Head.Dir         = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length      = 4;
                
                Return_Data             = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80504
        {
            public InterfaceConfig.sBuffData        MethodID;
            
            public InterfaceConfig.sParData         dataId_Head;
            public int                              dataId_Data;
            public InterfaceConfig.sParData         data_Head;
            public Double                           data_Data;
            
            public InterfaceConfig.sParData         Return_Head;
            public int                              Return_Data;
            
            public void Init()
            {
                MethodID.MethodID       = SingleEditToolSerialize.M_testToolRow_dataDouble;
                MethodID.NumOfParams    = 3;
                
                dataId_Head.Dir         = InterfaceConfig.eDataDir.d_in;
                dataId_Head.Length      = 4;

                data_Head.Dir           = InterfaceConfig.eDataDir.d_in;
                // 8 bytes for the Double in data_Data.
                data_Head.Length        = 8;

                Return_Head.Dir         = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length      = 4;
                
                Return_Data             = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80505
        {
            public InterfaceConfig.sBuffData        MethodID;
            
            public InterfaceConfig.sParData         data_Head;
            /// <summary>
            /// With CharSet.Unicode, each of the 512 characters takes 2 bytes, which gives the 1024
            /// written to data_Head.Length in Init.
            /// </summary>
            [ MarshalAs ( UnmanagedType.ByValTStr, SizeConst = 512 )] 
            public String                           data_Data;
            
            public InterfaceConfig.sParData         Return_Head;
            public int                              Return_Data;
            
            public void Init()
            {
                MethodID.MethodID       = SingleEditToolSerialize.M_testToolRow_dataString;
                MethodID.NumOfParams    = 2;

                data_Head.Dir           = InterfaceConfig.eDataDir.d_in;
                data_Head.Length        = 1024;

                Return_Head.Dir         = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length      = 4;
                
                Return_Data             = 0;
            }
        }
    }
}
