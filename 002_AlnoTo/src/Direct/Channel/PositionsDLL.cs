namespace AlnoTo.Direct.Channel
{
    #region Using directives
    using System;
    using System.Runtime.InteropServices;
    #endregion
    /// <summary>
    /// Контейнер для объеденения всех функций взаимодействия с позиционированием
    /// </summary>
    internal class PositionsDLL
    {
        /// <summary>
        /// Функция возвращает массив значений осей: машинных, относительных и заданных относительных
        /// </summary>
        /// <param name="iChIdx">Индекс канала</param>
        /// <param name="iAxIdx">Индекс оси</param>
        /// <param name="oAxPositions">Структура возвращаемых координат</param>
        /// <returns>Количество осей</returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAxisPosition(int iChIdx, int iAxIdx, ref Positions.sAxisData oAxPositions);

        /// <summary>
        /// Проверка: вращающая или линейная ось
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <param name="Ax">Номер оси</param>
        /// <param name="phys">Физический номер</param>
        /// <param name="physOrigin"></param>
        /// <returns>true = ось вращающая false = ось линейная</returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetAxisProp(int ch, int Ax, ref int phys, ref int physOrigin);

        /// <summary>
        /// Определяет, какие оси есть в канале
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAxisNumber(int ch);

        /// <summary>
        /// Проверяет, не изменилось ли положение какой-либо оси в данном канале
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetAxisChange(int ch);

        /// <summary>
        /// Unlike most imports here, the bool result and the iSlant argument are both marshalled as
        /// one byte, so the native side must use a one-byte boolean for these. The ref bool dir has
        /// no MarshalAs and so goes as the default four-byte Win32 BOOL.
        /// </summary>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetTouchPosition
        (
            int ch,
            int ax,
            [MarshalAs(UnmanagedType.U1)]bool iSlant,
            ref bool dir,
            ref double val
        );


        //Тоже связаны со смещением учстка
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetPolarAxisIndex(int ch, ref int ax1, ref int ax2);

        /// <summary>
        /// The native function writes cylSize and both axis indices through the refs; callers must
        /// pass initialised variables because ref, unlike out, requires definite assignment before
        /// the call.
        /// </summary>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetCylindricalAxisIndex(int ch, ref double cylSize, ref int ax1, ref int ax2);

        /// <summary>
        /// Returns a one-byte bool rather than the byte status code used by the neighbouring
        /// axis-index queries, so success is tested as true or false and not compared with zero.
        /// </summary>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetBasicRotationInfo
        (
            int ch,
            ref double rotVal,
            ref int ax1,
            ref int ax2
        );

        /// <summary>
        /// DataArray is a raw pointer, so the caller owns the unmanaged buffer and must keep it
        /// allocated for the duration of the call; iArrayLen is the element count the native side
        /// may read from it. The result comes back through the marshalled coord6 struct.
        /// </summary>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int RobotCalcCommand
        (
            int iChIdx,
            Positions.eRobCmd cmd,
            int iArrayLen,
            System.IntPtr DataArray,
            ref Positions.coord6 oCoord
        );

        /// <summary>
        /// Unlike RobotCalcCommand, the output oCoord is also a raw pointer, so the caller must
        /// allocate a buffer large enough for whatever the native side writes and must read it back
        /// manually after the call.
        /// </summary>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Calc5DCommand
        (
            int iChIdx,
            Positions.e5DCmd cmd,
            int iArrayLen,
            System.IntPtr iDataArray,
            System.IntPtr oCoord
        );
    }
}
