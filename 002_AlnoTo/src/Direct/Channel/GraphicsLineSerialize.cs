using System;
using System.Runtime.InteropServices;
using AlnoTo;
using AlnoTo.Direct;
using VELRETORInternal;
using System.Runtime;
using AlnoTo.Direct.Channel;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Klasa implementuje obsługę stubów serializacji obiektu Graphics.
    /// </summary>
    class GraphicsLineSerialize
    {
        #region Stałe implementacji metod klasy GraphicsLine
        private static uint M_ClearGraphPuff = 0x000113CA;
        private static uint M_GetGrapPuffDistance = 0x000113CB;
        private static uint M_GotoFirstPuffItem = 0x000113CC;
        private static uint M_SetGraphStateG40 = 0x000113CD;
        private static uint M_SetGraphStateG53 = 0x000113CE;
        private static uint M_SetGraphStateParallel = 0x000113CF;
        private static uint M_SetGraphAutoClear = 0x000113D0;
        private static uint M_SetGraphStates = 0x000113D1;
        private static uint M_GetGraphStates = 0x000113D2;
        private static uint M_GetGraphActColor = 0x000113D3;
        private static uint M_GetGraphVector = 0x000113D4;
        private static uint M_SetGraphAxisMask = 0x000113D5;
        private static uint M_GetGraphAxisMask = 0x000113D6;
        private static uint M_GetGraphActVect = 0x000113D7;
        #endregion Stałe implementacji metod klasy GraphicsLine

        #region ClearGraphPuff

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70602
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;   // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;     // Struktura danych dla ch
            public int ch_Data;                          // Parametr 1
 
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;
    
            // Implementacja inicjowania buforu transmisji - ClearGraphPuff
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_ClearGraphPuff;
                MethodID.NumOfParams = 2;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion ClearGraphPuff

        #region GetGrapPuffDistance

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70603
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;      // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;        // Struktura danych dla ch
            public int ch_Data;                             // Parametr 1
            public InterfaceConfig.sParData distance_Head;  // Struktura danych dla distance
            public int distance_Data;                       // Parametr 2
            public InterfaceConfig.sParData wasClear_Head;  // Struktura danych dla wasClear
            [MarshalAs(UnmanagedType.U1)]
            public bool wasClear_Data;                      // Parametr 3
            public InterfaceConfig.sParData fullpush_Head;  // Struktura danych dla fullpush
            public UInt64 fullpush_Data;                    // Parametr 4
 
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            // Implementacja inicjowania buforu transmisji - GetGrapPuffDistance
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_GetGrapPuffDistance;
                MethodID.NumOfParams = 5;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "distance"
                distance_Head.Dir = InterfaceConfig.eDataDir.d_out;
                distance_Head.Length = 4;
                // Inicjowanie "wasClear"
                wasClear_Head.Dir = InterfaceConfig.eDataDir.d_out;
                wasClear_Head.Length = 1;
                // Inicjowanie "fullpush"
                fullpush_Head.Dir = InterfaceConfig.eDataDir.d_out;
                fullpush_Head.Length = 8;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion GetGrapPuffDistance

        #region GotoFirstPuffItem   
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70604
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;   // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;     // Struktura danych dla ch
            public int ch_Data;                          // Parametr 1
 
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            // Implementacja inicjowania buforu transmisji - GotoFirstPuffItem
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_GotoFirstPuffItem;
                MethodID.NumOfParams = 2;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion GotoFirstPuffItem   

        #region SetGraphStateG40

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70605
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;   // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;     // Struktura danych dla ch
            public int ch_Data;                          // Parametr 1
            public InterfaceConfig.sParData state_Head;  // Struktura danych dla state
            [MarshalAs(UnmanagedType.U1)]
            public bool state_Data;                      // Parametr 2
 
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;
    
            // Implementacja inicjowania buforu transmisji - SetGraphStateG40
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_SetGraphStateG40;
                MethodID.NumOfParams = 3;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "state"
                state_Head.Dir = InterfaceConfig.eDataDir.d_in;
                state_Head.Length = 1;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion SetGraphStateG40

        #region SetGraphStateG53

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70606
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;   // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;     // Struktura danych dla ch
            public int ch_Data;                          // Parametr 1
            public InterfaceConfig.sParData state_Head;  // Struktura danych dla state
            [MarshalAs(UnmanagedType.U1)]
            public bool state_Data;                      // Parametr 2
 
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;
    
            // Implementacja inicjowania buforu transmisji - SetGraphStateG53
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_SetGraphStateG53;
                MethodID.NumOfParams = 3;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "state"
                state_Head.Dir = InterfaceConfig.eDataDir.d_in;
                state_Head.Length = 1;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion SetGraphStateG53

        #region SetGraphStateParallel

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70607
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;   // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;     // Struktura danych dla ch
            public int ch_Data;                          // Parametr 1
            public InterfaceConfig.sParData state_Head;  // Struktura danych dla state
            [MarshalAs(UnmanagedType.U1)]
            public bool state_Data;                      // Parametr 2
 
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            // Implementacja inicjowania buforu transmisji - SetGraphStateParallel
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_SetGraphStateParallel;
                MethodID.NumOfParams = 3;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "state"
                state_Head.Dir = InterfaceConfig.eDataDir.d_in;
                state_Head.Length = 1;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
        }
        #endregion SetGraphStateParallel

        #region SetGraphAutoClear

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70608
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;   // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;     // Struktura danych dla ch
            public int ch_Data;                          // Parametr 1
            public InterfaceConfig.sParData clear_Head;  // Struktura danych dla clear
            [MarshalAs(UnmanagedType.U1)]
            public bool clear_Data;                      // Parametr 2
 
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;
    
            // Implementacja inicjowania buforu transmisji - SetGraphAutoClear
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_SetGraphAutoClear;
                MethodID.NumOfParams = 3;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "clear"
                clear_Head.Dir = InterfaceConfig.eDataDir.d_in;
                clear_Head.Length = 1;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion SetGraphAutoClear

        #region SetGraphStates

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70609
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;   // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;     // Struktura danych dla ch
            public int ch_Data;                          // Parametr 1
            public InterfaceConfig.sParData index_Head;  // Struktura danych dla index
            public GraphicsLine.enumGraphState index_Data;  // Parametr 2
            public InterfaceConfig.sParData set_Head;    // Struktura danych dla set
            [MarshalAs(UnmanagedType.U1)]
            public bool set_Data;                        // Parametr 3
 
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            // Implementacja inicjowania buforu transmisji - SetGraphStates
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_SetGraphStates;
                MethodID.NumOfParams = 4;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "index"
                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 1;
                // Inicjowanie "set"
                set_Head.Dir = InterfaceConfig.eDataDir.d_in;
                set_Head.Length = 1;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion SetGraphStates

        #region GetGraphStates

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70610
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;   // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;     // Struktura danych dla ch
            public int ch_Data;                          // Parametr 1
            public InterfaceConfig.sParData index_Head;  // Struktura danych dla index
            public GraphicsLine.enumGraphState index_Data;  // Parametr 2
            public InterfaceConfig.sParData get_Head;    // Struktura danych dla get
            [MarshalAs(UnmanagedType.U1)]
            public bool get_Data;                        // Parametr 3
 
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            // Implementacja inicjowania buforu transmisji - GetGraphStates
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_GetGraphStates;
                MethodID.NumOfParams = 4;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "index"
                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 1;
                // Inicjowanie "get"
                get_Head.Dir = InterfaceConfig.eDataDir.d_out;
                get_Head.Length = 1;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion GetGraphStates

        #region GetGraphActColor

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70611
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;   // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;     // Struktura danych dla ch
            public int ch_Data;                          // Parametr 1
            public InterfaceConfig.sParData get_Head;    // Struktura danych dla get
            public short get_Data;                       // Parametr 2
 
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            // Implementacja inicjowania buforu transmisji - Get_GraphActColor
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_GetGraphActColor;
                MethodID.NumOfParams = 3;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "get"
                get_Head.Dir = InterfaceConfig.eDataDir.d_out;
                get_Head.Length = 2;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
        }
        #endregion GetGraphActColor

        #region GetGraphVector

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70612
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;                              // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;                                // Struktura danych dla ch
            public int ch_Data;                                                     // Parametr 1
            public InterfaceConfig.sParData ReqVects_Head;                          // Struktura danych dla ReqVects
            public UInt16 ReqVects;                                                 // Parametr 2
            public InterfaceConfig.sParData CopiedVects_Head;                       // Struktura danych dla CopiedVects
            public UInt16 CopiedVects;                                              // Parametr 3
            public InterfaceConfig.sParData StartVectorId_Head;                     // Struktura danych dla StartVectorId
            public UInt32 StartVectorId;                                            // Parametr 4
            public InterfaceConfig.sParData Coords_Head;                            // Struktura danych dla Coords
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
            public GraphicsLine.CGraphVector[] Coords_Data;                         // Parametr 5
            public InterfaceConfig.sParData ClearCounter_Head;                      // Struktura danych dla ClearCounter
            public UInt16 ClearCounter;                                             // Parametr 6
 
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            // Implementacja inicjowania buforu transmisji - GetGraphVector
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_GetGraphVector;
                MethodID.NumOfParams = 7;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "Coords"
                Coords_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Coords_Head.Length = 1000;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // Inicjowanie "CopiedVects"
                CopiedVects_Head.Dir = InterfaceConfig.eDataDir.d_out;
                CopiedVects_Head.Length = 2;
                // Inicjowanie "StartVectorId"
                StartVectorId_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartVectorId_Head.Length = 4;
                // Inicjowanie "ReqVects_Data"
                ReqVects_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ReqVects_Head.Length = 2;
                // Inicjowanie "ClearCounter_Head"
                ClearCounter_Head.Dir = InterfaceConfig.eDataDir.d_out;
                ClearCounter_Head.Length = 2;

                Return_Head.Length = 1;
                Return_Data = -1;
            }
        }
        #endregion GetGraphVector

        #region SetGraphAxisMask

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70613
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;      // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;        // Struktura danych dla ch
            public int ch_Data;                             // Parametr 1
            public InterfaceConfig.sParData setX_Head;      // Struktura danych dla setX
            public int setX_Data;                           // Parametr 2
            public InterfaceConfig.sParData setY_Head;      // Struktura danych dla setY
            public int setY_Data;                           // Parametr 3
            public InterfaceConfig.sParData setZ_Head;      // Struktura danych dla setZ
            public int setZ_Data;                           // Parametr 4
 
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            // Implementacja inicjowania buforu transmisji - SetGraphAxisMask
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_SetGraphAxisMask;
                MethodID.NumOfParams = 5;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "setX"
                setX_Head.Dir = InterfaceConfig.eDataDir.d_in;
                setX_Head.Length = 4;
                // Inicjowanie "setY"
                setY_Head.Dir = InterfaceConfig.eDataDir.d_in;
                setY_Head.Length = 4;
                // Inicjowanie "setZ"
                setZ_Head.Dir = InterfaceConfig.eDataDir.d_in;
                setZ_Head.Length = 4;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion SetGraphAxisMask
   
        #region GetGraphAxisMask

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70614
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;      // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;        // Struktura danych dla ch
            public int ch_Data;                             // Parametr 1
            public InterfaceConfig.sParData getX_Head;      // Struktura danych dla getX
            public int getX_Data;                           // Parametr 2
            public InterfaceConfig.sParData getY_Head;      // Struktura danych dla getY
            public int getY_Data;                           // Parametr 3
            public InterfaceConfig.sParData getZ_Head;      // Struktura danych dla getZ
            public int getZ_Data;                           // Parametr 4
 
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;
    
            // Implementacja inicjowania buforu transmisji - GetGraphAxisMask
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_GetGraphAxisMask;
                MethodID.NumOfParams = 5;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "getX"
                getX_Head.Dir = InterfaceConfig.eDataDir.d_out;
                getX_Head.Length = 4;
                // Inicjowanie "getY"
                getY_Head.Dir = InterfaceConfig.eDataDir.d_out;
                getY_Head.Length = 4;
                // Inicjowanie "getZ"
                getZ_Head.Dir = InterfaceConfig.eDataDir.d_out;
                getZ_Head.Length = 4;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion GetGraphAxisMask

        #region GetGraphActVect

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70615
        {
            // Bufor danych wysyłanen do NK
            public InterfaceConfig.sBuffData MethodID;      // Struktura danych dla MethodID
            public InterfaceConfig.sParData ch_Head;        // Struktura danych dla ch
            public int ch_Data;                             // Parametr 1
            public InterfaceConfig.sParData oVector_Head;   // Struktura danych dla oVector
            public GraphicsLine.CGraphVector oVector;       // Parametr 2
 
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            // Implementacja inicjowania buforu transmisji - GetGraphActVect
            public void Init()
            {
                // Inicjowanie komunikacji
                MethodID.MethodID = GraphicsLineSerialize.M_GetGraphActVect;
                MethodID.NumOfParams = 3;
                // Inicjowanie "ch"
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                // Inicjowanie "oVector"
                oVector_Head.Dir = InterfaceConfig.eDataDir.d_out;
                oVector_Head.Length = 45;
                // Inicjowanie wartości zwracanej
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = -1;
            }
        }
        #endregion GetGraphActVect

        #region handlers

        #region ClearGraphPuff

        /// <summary>
        /// [CS]ClearGraphPuff Interpretacja "ch"(System.Int32)->(d_in)
        /// </summary>
        /// <param name="ch">Numer kanału: 1, 2 ... 6.</param>
        /// <returns>if result == 0 then not done (or the transfer failed) ELSE done.</returns>
        public static Byte ClearGraphPuff( Int32 ch )
        {
            s_70602 Struct = new s_70602();

            Struct.Init();

            Struct.ch_Data = ch;

            if( !Interface.TransferData( ref Struct ) )
                return 0;

            return Struct.Return_Data;
        }
        #endregion ClearGraphPuff

        #region SetGraphStates

        /// <summary>
        /// [CS]SetGraphStates Interpretacja "ch"(System.Int32)->(d_in), "index"(GraphicsLine.enumGraphState)->(d_in), "set"(System.Boolean)->(d_in)
        /// </summary>
        /// <param name="ch">Numer kanału: 1, 2 ... 6.</param>                      
        /// <param name="index">The index.</param>                                   
        /// <param name="setstate">Stan ustawieni.</param> 
        /// <returns>if result == 0 then not done (or the transfer failed) ELSE done.</returns>
        public static Byte SetGraphStates( Int32 ch, GraphicsLine.enumGraphState index, Boolean setstate )
        {
            s_70609 Struct = new s_70609();
    
            Struct.Init();

            Struct.ch_Data = ch;
            Struct.index_Data = index;
            Struct.set_Data = setstate;

            if( !Interface.TransferData( ref Struct ) )
                return 0;

            return Struct.Return_Data;
        }
        #endregion SetGraphStates

        #region GetGraphStates
        public static Byte GetGraphStates( Int32 ch, GraphicsLine.enumGraphState index, ref Boolean getstate )
        {
            s_70610 Struct = new s_70610();
    
            Struct.Init();

            Struct.ch_Data = ch;
            Struct.index_Data = index;
            
            if( !Interface.TransferData( ref Struct ) )
                return 0;

            getstate = Struct.get_Data;

            return Struct.Return_Data;
        }
        #endregion GetGraphStates

        #region GetGraphActColor

        /// <summary>
        /// GetGraphActColor Obsluga metody.
        /// </summary>
        /// <param name="ch">Ch.</param>                      
        /// <param name="gcode">Gcode.</param>               
        /// <returns>Result.</returns>
        public static Boolean GetGraphActColor( Int32 ch, ref Int16 gcode )
        {
            s_70611 Struct = new s_70611();
    
            Struct.Init();

            Struct.ch_Data = ch;
            
            if( !Interface.TransferData( ref Struct ) )
                return false;

            gcode = Struct.get_Data;

            return Struct.Return_Data;
        }
        #endregion GetGraphActColor

        #region GetGraphVector

        /// <summary>
        /// [CS]GetGraphVector Interpretacja "ch"(System.Int32)->(d_in), "iNumbOfVects"(System.UInt16)->(d_in), "oCopiedVects"(System.UInt16)->(d_out), 
        /// "iStartVectorId"(System.UInt32)->(d_in), "oCoords"(GraphicsLine.CGraphVector[])->(d_in), "oClearCount"(System.UInt16)->(d_out)
        /// </summary>
        /// <param name="iCh">Numer kanału: 1, 2 ... 6.</param>                  
        /// <param name="iStartVectorId">Id pierwszego wektora.</param>          
        /// <param name="ioNumbOfVects">Ilość wektorów do pobrania / ilość wektorów pobranych.</param>
        /// <param name="oCoords">Współrzędne (25 wektorów lecz nie muszą wszystkie być użyte).</param>
        /// <param name="oClearCount">Licznik kasowań.</param>                   
        /// <returns>if result >= 0 then ok els ewith error.</returns>
        public static Int32 GetGraphVector( Int32 iCh, UInt32 iStartVectorId, ref Int32 ioNumbOfVects, ref GraphicsLine.CGraphVector[] oCoords, ref UInt16 oClearCount )
        {
            s_70612 Struct = new s_70612();

            Struct.Init();

            Struct.ch_Data = iCh;
            Struct.ReqVects = ( UInt16 )ioNumbOfVects;
            Struct.CopiedVects = 0;
            Struct.StartVectorId = iStartVectorId;
            Struct.ClearCounter = oClearCount;

            if( !Interface.TransferGraphData( ref Struct ) )
                return -1;

            oCoords = Struct.Coords_Data;
            ioNumbOfVects = Struct.CopiedVects;
            oClearCount = Struct.ClearCounter;

            return Struct.Return_Data;
        }
        #endregion GetGraphVector

        #region SetGraphAxisMask

        /// <summary>
        /// [CS]SetGraphAxisMask Interpretacja "ch"(System.Int32)->(d_in), "setX"(System.Int32)->(d_in), "setY"(System.Int32)->(d_in), "setZ"(System.Int32)->(d_in)
        /// </summary>
        /// <param name="ch">Numer kanału: 1, 2 ... 6.</param>                      
        /// <param name="setXmask">SetX.</param>
        /// <param name="setYmask">SetY.</param>
        /// <param name="setZmask">SetZ.</param>
        /// <returns>Result.</returns>
        public static Byte SetGraphAxisMask( Int32 ch, Int32 setXmask, Int32 setYmask, Int32 setZmask )
        {
            s_70613 Struct = new s_70613();
    
            Struct.Init();

            Struct.ch_Data = ch;
            Struct.setX_Data = setXmask;
            Struct.setY_Data = setYmask;
            Struct.setZ_Data = setZmask;

            if( !Interface.TransferData( ref Struct ) )
                return 0;

            return Struct.Return_Data;
        }
        #endregion SetGraphAxisMask

        #region GetGraphAxisMask

        /// <summary>
        /// [CS]GetGraphAxisMask Interpretacja "ch"(System.Int32)->(d_in), "getX"(System.Int32)->(d_out), "getY"(System.Int32)->(d_out), "getZ"(System.Int32)->(d_out)
        /// </summary>
        /// <param name="ch">Numer kanału: 1, 2 ... 6.</param>                      
        /// <param name="getXmask">Informacja o kasowaniu osi X.</param>
        /// <param name="getYmask">Informacja o kasowaniu osi Y.</param>
        /// <param name="getZmask">Informacja o kasowaniu osi Z.</param>
        /// <returns>if result == 0 then not done (or the transfer failed) ELSE done.</returns>
        public static Byte GetGraphAxisMask( Int32 ch, ref Int32 getXmask, ref Int32 getYmask, ref Int32 getZmask )
        {
            s_70614 Struct = new s_70614();
    
            Struct.Init();

            Struct.ch_Data = ch;
    
            if( !Interface.TransferData( ref Struct ) )
                return 0;

            getXmask = Struct.getX_Data;
            getYmask = Struct.getY_Data;
            getZmask = Struct.getZ_Data;

            return Struct.Return_Data;
        }
        #endregion GetGraphAxisMask

        #region GetGraphActVect

        /// <summary>
        /// [CS]GetGraphActVect Interpretacja "ch"(System.Int32)->(d_in), "oVector"(GraphicsLine.CGraphVector)->(d_out)
        /// </summary>
        /// <param name="iChIdx">Numer kanału: 1, 2 ... 6.</param>
        /// <param name="oCoords">Definicja wektora.</param>
        /// <returns>Result.</returns>
        public static Int32 GetGraphActVect( Int32 iChIdx, ref GraphicsLine.CGraphVector oCoords )
        {
            s_70615 Struct = new s_70615();
    
            Struct.Init();

            Struct.ch_Data = iChIdx;
            
            if( !Interface.TransferData( ref Struct ) )
                return -1;

            oCoords = Struct.oVector;
    
            return Struct.Return_Data;
        }
        #endregion GetGraphActVect
        #endregion handlers
    }
}
