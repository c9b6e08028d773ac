namespace AlnoTo.Direct.Channel
{
    #region Using directives
    using System.Runtime.InteropServices;
    #endregion

    /// <summary>
    /// Контейнер для объеденения всех функций графического пути
    /// </summary>
    internal class GraphicsLineDLL
    {
        /// <summary>
        /// Получение координат вектора перемещения графического пути
        /// </summary>
        /// <param name="iCh"></param>
        /// <param name="iStartVectorId"></param>
        /// <param name="oCoords"></param>
        /// <param name="oClearCount"></param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGraphVector(int iCh, uint iStartVectorId, ref GraphicsLine.CGraphVector oCoords, ref ushort oClearCount);

        /// <summary>
        /// Очистка буфера графического пути
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <returns>true=команда исполняется false=команда не исполняется</returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte ClearGraphPuff(int ch);

        /// <summary>
        /// Устанавливает параметр в канале графического пути
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <param name="index">Номер состояния</param>
        /// <param name="setstate">Параметр для установки</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetGraphStates(int ch, GraphicsLine.enumGraphState index, bool setstate);

        /// <summary>
        /// Получает состояние графического пути
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <param name="index">Номер состояния</param>
        /// <param name="getstate"></param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetGraphStates(int ch, GraphicsLine.enumGraphState index, ref bool getstate);

        /// <summary>
        /// Получает G-код группы 3 из буфера графического пути для определения абсолютного или относительного заданного пути
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <param name="gcode">G-код</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetGraphActColor(int ch, ref short gcode);

        /// <summary>
        /// Устанавливает номер оси у графического пути
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <param name="setXmask">X</param>
        /// <param name="setYmask">Y</param>
        /// <param name="setZmask">Z</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetGraphAxisMask(int ch, int setXmask, int setYmask, int setZmask);

        /// <summary>
        /// Получает номер оси у графического пути
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <param name="getXmask">X</param>
        /// <param name="getYmask">Y</param>
        /// <param name="getZmask">z</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetGraphAxisMask(int ch, ref int getXmask, ref int getYmask, ref int getZmask);

        /// <summary>
        /// Функция возвращает координаты последнего вектора из буфера графического пути
        /// </summary>
        /// <param name="iChIdx">Номер канала</param>
        /// <param name="oCoords">Координаты последнего вектора</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGraphActVect(int iChIdx, ref GraphicsLine.CGraphVector oCoords);
    }//class GraphicsLineDLL
}
