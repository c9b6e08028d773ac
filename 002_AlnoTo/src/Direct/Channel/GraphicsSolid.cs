/*
 * Exposes two graphics-model queries for a channel: tool-and-workpiece data and the last stock
 * definition. Each public method forwards to GraphicsSolidSerialize. That class fills a sequential
 * request struct through Init, passes it to Interface.TransferGraphData and copies the embedded
 * result struct back to the caller. A failed transfer returns -1 and leaves the ref argument
 * unchanged; otherwise the struct's Return_Data is returned.
 */
using System;
using System.Runtime.InteropServices;
using VELRETORInternal;

namespace AlnoTo.Direct.Channel
{
    public class GraphicsSolid
    {
        /// <summary>
        /// Int-backed and carried inside sStockDef, so changing these explicit values changes the
        /// data that is exchanged.
        /// </summary>
        public enum eStockType
        {
            Box = 2,
            Cyl = 5,
            Hex = 8,
            STL = 100,
        };

        /// <summary>
        /// Its Marshal.SizeOf is also the declared result length in s_71405, so adding or
        /// reordering fields changes both the layout and that length.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct sStockDef
        {
            public eStockType StockType; // тип заготовки
            public Single Width; // ширина заготовки вдоль оси Z1
            public Single Depth; // глубина заготовки вдоль оси Y1
            public Single Height; // высота заготовки вдоль оси X1
            public Single OriginX; // координата X1 начала размещения заготовки
            public Single OriginY; // координата Y1 начала размещения заготовки
            public Single OriginZ; // координата Z1 начала размещения заготовки
            public Single OffsetI; // I составляющая смещенной оси Z'(определяет ориентацию заготовки)
            public Single OffsetJ; // J составляющая смещенной оси Z'
            public Single OffsetK; // K составляющая смещенной оси Z'
            public Int32 WorkOffsetCode; // код коррекции детали, в которой задан начальный сток      
            public Int32 WorkOffsetExtID; // ExtID коррекции детали, в которой задан начальный сток      
            /// <summary>
            /// Marshaled as one byte instead of the default four-byte BOOL, so SaveRequest sits
            /// directly after it.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool WorkOffsetCommonUse; // признак, что обрабатывается текущая общая коррекция     
            public byte SaveRequest; // запрос сохраниения описания стока после отработки всех вложенных программ  
            public Int32 StockID; // идентификатор стока, заданный пользователем      
            /// <summary>
            /// Stored inline as 261 UTF-16 characters because of CharSet.Unicode; a longer name is
            /// truncated to 260 characters plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
            public String STLFileName; // имя файла, содержащего общее тело стока при заданном типе S_STLFromFile      
        }; // структура описания стока

        /// <summary>
        /// Flat block of floats and ints returned by GetToolAndWorkStruct, ending with the same
        /// 261-character inline file name as sStockDef; field order is the marshaled order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct sToolAndWorkStruct
        {
            public Single D;
            public Single H;
            public Single R;
            public Int32 Tooltype;
            public Single WorkOriginX;
            public Single WorkOriginY;
            public Single WorkOriginZ;
            public Single Width;
            public Single Depth;
            public Single Height;
            public Single Xbmin;
            public Single Ybmin;
            public Single Zbmin;
            public Single Xbmax;
            public Single Ybmax;
            public Single Zbmax;
            public Int32 BType;
            public Single Deg;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
            public String STLFileName;
        };

        /// <summary>
        /// StdCall delegate with the same shape as GetToolAndWorkStruct (channel in, struct by ref,
        /// int result), so a matching method can be passed to unmanaged code as a function pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate Int32 GetToolAndWorkStruct_Callback(Int32 iCh, ref sToolAndWorkStruct oToolAndWorkStruct);

        public static int GetToolAndWorkStruct(int iCh, ref sToolAndWorkStruct oToolAndWorkStruct)
        {
            return GraphicsSolidSerialize.GetToolAndWorkStruct(iCh, ref oToolAndWorkStruct);
        }

        public static int GetLastStockData(int iCh, ref sStockDef oStockData)
        {
            return GraphicsSolidSerialize.GetLastStockData(iCh, ref oStockData);
        }

    };

    class GraphicsSolidSerialize
    {
        /// <summary>
        /// Method ids that each struct's Init writes into its MethodID header.
        /// </summary>
        private static uint M_GetToolAndWorkStruct = 71403;
        private static uint M_GetLastStockData = 71405;


        public static int GetToolAndWorkStruct(int iCh, ref GraphicsSolid.sToolAndWorkStruct oToolAndWorkStruct)
        {
            s_71403 s71403 = new s_71403();
            s71403.Init();
            s71403.ch_Data = iCh;

            // On a false transfer the caller's struct is not assigned and -1 is returned.
            if (!Interface.TransferGraphData<s_71403>(ref s71403))
                return -1;
            // The whole embedded struct, including its file name string, replaces the caller's
            // value.
            oToolAndWorkStruct = s71403.ToolAndWorkStruct;

            return s71403.Return_Data;
        }

        public static int GetLastStockData(int iCh, ref GraphicsSolid.sStockDef oStockData)
        {
            s_71405 s71405 = new s_71405();
            s71405.Init();
            s71405.ch_Data = iCh;

            if (!Interface.TransferGraphData<s_71405>(ref s71405))
                return -1;
            oStockData = s71405.StockData;

            return s71405.Return_Data;
        }

        #region s_71403
        /// <summary>
        /// Request fields in transfer order: channel index as input, the tool-and-work struct as
        /// output, then the return code, each after its own sParData header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71403
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;

            public InterfaceConfig.sParData ToolAndWorkStruct_Head;
            public GraphicsSolid.sToolAndWorkStruct ToolAndWorkStruct;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetToolAndWorkStruct;
                MethodID.NumOfParams = 3;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                ToolAndWorkStruct_Head.Length = 15;
                ToolAndWorkStruct_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = -1;
                // Gives the inline file name a non-null starting value before the struct goes to
                // the transfer.
                ToolAndWorkStruct.STLFileName = "";
            }

        };
        #endregion s_71403

        #region s_71405
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71405
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;

            public InterfaceConfig.sParData StockData_Head;
            public GraphicsSolid.sStockDef StockData;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetLastStockData;
                MethodID.NumOfParams = 3;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                StockData_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // The length is derived from the managed layout of sStockDef, so resizing
                // STLFileName, for example, changes this value without editing this line.
                StockData_Head.Length = Marshal.SizeOf(typeof(GraphicsSolid.sStockDef));
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                // The same -1 that the wrapper returns when the transfer fails.
                Return_Data = -1;
            }

        };
        #endregion s_71405
    }
}
