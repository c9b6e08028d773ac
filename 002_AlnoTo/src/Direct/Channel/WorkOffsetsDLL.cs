namespace AlnoTo.Direct.Channel
{
    #region Using directives
    using System;
    using System.Runtime.InteropServices;
    #endregion

    /// <summary>
    /// Контейнер для объеденения всех функций взаимодействия с корректорами на нуль детали
    /// </summary>
    internal class WorkOffsetsDLL
    {
        #region Функции корректоров на нуль детали
        /// <summary>
        /// Получает значение корректора на ноль детали
        /// </summary>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="AxIndex">Индекс оси</param>
        /// <param name="Value">Значение</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetWorkOffset_Offset(int offsetIndex, int AxIndex, ref double Value);

        /// <summary>
        /// Задает значение корректора нуля детали
        /// </summary>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="AxIndex">Индекс оси</param>
        /// <param name="Value">Значение</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetWorkOffset_Offset(int offsetIndex, int AxIndex, double Value);

        /// <summary>
        /// Получение угла поворота системы координат во вращательной операции корректора
        /// </summary>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="PlaneIndex">Индекса плоскости</param>
        /// <param name="ChIndex">Индекс канала</param>
        /// <param name="Value">Значение</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetWorkOffset_Rotate(int offsetIndex, int PlaneIndex, int ChIndex, ref double Value);

        /// <summary>
        /// Задание угла поворота системы координат во вращательной операции корректора
        /// </summary>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="PlaneIndex">Индекса плоскости</param>
        /// <param name="ChIndex">Индекс канала</param>
        /// <param name="Value">Значение</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetWorkOffset_Rotate(int offsetIndex, int PlaneIndex, int ChIndex, double Value);

        /// <summary>
        /// Получение комментария для корректора на ноль детали
        /// </summary>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="ChIndex">Индекс канала</param>
        /// <param name="Value">Значение</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetWorkOffset_Comment(int offsetIndex, int ChIndex, ref System.IntPtr Value);

        /// <summary>
        /// Задание комментария для корректора на ноль детали
        /// </summary>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="ChIndex">Индекс канала</param>
        /// <param name="Value">Значение</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetWorkOffset_Comment(int offsetIndex, int ChIndex, [MarshalAs(UnmanagedType.LPWStr)]string Value);

        /// <summary>
        /// Функция возвращает номер ошибки загрузки корректоров на ноль детали
        /// </summary>
        /// <param name="oReadErrAx">Ошибка чтения корректора для осей</param>
        /// <param name="oWriteErrAx">Ошибка записи корректора для осей</param>
        /// <param name="oReadErrRC">Ошибка чтения комментариев + поворотов</param>
        /// <param name="oWriteErrRC">Ошибка записи комментариев + поворотов</param>
        /// <param name="iArrayLen">Длина массива</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet= CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetWorkOffset_LoadErrors
        (
            [MarshalAs(UnmanagedType.LPArray)]
            UInt64[] oReadErrAx,
            [MarshalAs(UnmanagedType.LPArray)]
            UInt64[] oWriteErrAx,
            [MarshalAs(UnmanagedType.LPArray)]
            UInt64[] oReadErrRC,
            [MarshalAs(UnmanagedType.LPArray)]
            UInt64[] oWriteErrRC,
            int iArrayLen
        );

        /// <summary>
        /// Функция заполняет таблицу корректоров на ноль детали из файла
        /// </summary>
        /// <param name="iDataFileName">Имя файла для трансляции корректоров на ноль детали с данными</param>
        /// <param name="iCommentFileName">Имя файла для трансляции корректоров на ноль детали с комментариями</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint SetWorkOffset_InitTable
        (
            [MarshalAs(UnmanagedType.LPWStr)]
            string iDataFileName,
            [MarshalAs(UnmanagedType.LPWStr)]
            string iCommentFileName
        );

        /// <summary>
        /// Функция возвращает массив значений осей, углы поворота системы координат детали, комментарии для корректора на ноль детали
        /// </summary>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="ChIndex">Индекс канала</param>
        /// <param name="oValue">Массив значений корректоров</param>
        /// <param name="oRotateVal">Массив углов поворета</param>
        /// <param name="oComment">Массив комментариев</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetWorkOffset_All
        (
            int offsetIndex,
            int ChIndex,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 32)]
            double[] oValue,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)]
            double[] oRotateVal,
            ref System.IntPtr oComment
        );
        #endregion
    }//class WorkOffsetsDLL
}
