using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    public class Collision
    {
        public struct sCollBuffStatus
        {
            byte Val;

            public bool Cmd
            {
                get { return ((Val & 0x01) != 0); }
                set
                {
                    if (value) Val |= 0x01;
                    else Val &= 0xfe;
                }
            }

            public bool CollReq
            {
                get { return ((Val & 0x02) != 0); }
                set
                {
                    if (value) Val |= 0x02;
                    else Val &= 0xfd;
                }
            }

            public bool ActCuttingEnable
            {
                get { return ((Val & 0x40) != 0); }
                set
                {
                    if (value) Val |= 0x40;
                    else Val &= 0xbf;
                }
            }

            public bool FutureCuttingEnable
            {
                get { return ((Val & 0x80) != 0); }
                set
                {
                    if (value) Val |= 0x80;
                    else Val &= 0x7f;
                }
            }
        }

        public struct sCollBufCmdElem
        {
            public Int32 RequestID;
            public sCollBuffStatus Status;
            [MarshalAs(UnmanagedType.U1)]
            byte Reserved0;
            [MarshalAs(UnmanagedType.U2)]
            ushort Reserved1;
            [MarshalAs(UnmanagedType.U1)]
            public eCollBuffCmdType Type; // общий тип данных команды
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 63)]
            public byte[] Data; // данные команды

            public static implicit operator sCollBufCmdElem (sCollBuffManElem iItem)
            {
                IntPtr ptrItem = Marshal.AllocHGlobal(Marshal.SizeOf(iItem));
                Marshal.StructureToPtr(iItem, ptrItem, false);
                sCollBufCmdElem retItem = (sCollBufCmdElem)Marshal.PtrToStructure(ptrItem, typeof(sCollBufCmdElem));
                Marshal.FreeHGlobal(ptrItem);
                return retItem;
            }
        }

        public struct sCollBuffCmdMultiChElem
        {
            public Int32 RequestID;
            // Данный идентификатор отражает номер канала, к которому относится текущий запрос,
            // и интерпретируется следующим образом. Значение «0» - относится ко всем каналам,
            // сконфигурированным как токарный / фрезерный. Положительное значение (1..32) 
            // – относится к одному из каналов токарной группы: первичному (значения 1, 2, 3) 
            // или вторичному (16, 17, 18). Отрицательное значение (-1..-32) – относится к одному
            // из каналов фрезерной группы: ( -1, -2, -3) - первичный, (-16, -17, -18) – вторичный
            // Значение «32» обозначает все вторичные каналы токарной группы
            // Значение «-32» обозначает все вторичные каналы фрезерной группы.
            public sbyte ChannelNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public sCollBuffStatus[] Status; // Байт сигнализации
            [MarshalAs(UnmanagedType.U1)]
            byte Reserved0;
            [MarshalAs(UnmanagedType.U2)]
            ushort Reserved1;
            [MarshalAs(UnmanagedType.U1)]
            public eCollBuffCmdType Type; // общий тип данных команды
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 63)]
            public byte[] Data; // данные команды
            public static implicit operator sCollBuffCmdMultiChElem(sCollBuffMultiChElem iItem)
            {
                IntPtr ptrItem = Marshal.AllocHGlobal(Marshal.SizeOf(iItem));
                Marshal.StructureToPtr(iItem, ptrItem, false);
                sCollBuffCmdMultiChElem retItem = (sCollBuffCmdMultiChElem)Marshal.PtrToStructure(ptrItem, typeof(sCollBuffCmdMultiChElem));
                Marshal.FreeHGlobal(ptrItem);
                return retItem;
            }
        }

        public enum eCollBuffCmdType : byte
        {
            ToolChange = 1, //Смена инструмента 
            StockChange  //Изменение стока
        }

        public struct sCollBuffManElem
        {
            public Int32 RequestID;
            public sCollBuffStatus Status;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public Single[] FutureCoords;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public Single[] Coords;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public sbyte[] PhysAxIdx;
        }

        public struct sCollBuffMultiChElem
        {
            public Int32 RequestID;
            // Данный идентификатор отражает номер канала, к которому относится текущий запрос,
            // и интерпретируется следующим образом. Значение «0» - относится ко всем каналам,
            // сконфигурированным как токарный / фрезерный. Положительное значение (1..32) 
            // – относится к одному из каналов токарной группы: первичному (значения 1, 2, 3) 
            // или вторичному (16, 17, 18). Отрицательное значение (-1..-32) – относится к одному
            // из каналов фрезерной группы: ( -1, -2, -3) - первичный, (-16, -17, -18) – вторичный
            // Значение «32» обозначает все вторичные каналы токарной группы
            // Значение «-32» обозначает все вторичные каналы фрезерной группы.
            public sbyte ChannelNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public sCollBuffStatus[] Status; // Байт сигнализации
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public Single[] FutureCoords; // Смещения на оси при будущем касании данного канала
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public Single[] Coords; // Смещения на оси при актуальном касании данного канала            
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public sbyte[] ChannelIdx; // список физических осей в порядке, заданном конфигурацией модуля
        }

        public struct sCollPair
        {
            public Int32 CollID1;
            public Int32 CollID2;
        }

        public struct sSetCollMultiChElem
        {
            public Int32 RequestID;
            public byte CollResp;
            public byte CollMask;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public sCollPair[] CollPairID;
        }

        public static int GetTimers(int chIndex, ref int oLastTimeBtw2Read, ref int oMinTimeBtw2Read, ref int oMaxTimeBtw2Read,
            ref int oLastTimeBtwReadSet, ref int oMinTimeBtwReadSet, ref int oMaxTimeBtwReadSet)
        {
            return CollisionSerialize.GetTimers(chIndex, ref oLastTimeBtw2Read, ref oMinTimeBtw2Read, ref oMaxTimeBtw2Read,
                ref oLastTimeBtwReadSet, ref oMinTimeBtwReadSet, ref oMaxTimeBtwReadSet);
        }

        public static int ResetTimers(int chIndex)
        {
            return CollisionSerialize.ResetTimers(chIndex);
        }

        public static int GetVectMultiMC(ref sCollBuffMultiChElem[] pOutElem)
        {
            return CollisionSerialize.GetVectMultiMC(ref pOutElem);
        }

        public static int SetVectMultiMC(sSetCollMultiChElem[] iCollResult, int iNumbOfValidItems)
        {
            return CollisionSerialize.SetVectMultiMC(iCollResult, iNumbOfValidItems);
        }

        public static int SetNodeName(int iChannelIdx, int iNodeID1, int iNodeID2, string iName1, string iName2)
        {
            return CollisionSerialize.SetNodeName(iChannelIdx, iNodeID1, iNodeID2, iName1, iName2);
        }

        public static int GetLastToolID(int iChannelIdx, ref int oOffsetID, ref int oOffsetGrID)
        {
            return CollisionSerialize.GetLastToolID(iChannelIdx, ref oOffsetID, ref oOffsetGrID);
        }
    }
}
