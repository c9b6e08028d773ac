namespace AlnoTo.Direct.Channel
{
    #region Using directives

    using System;
    using System.Runtime.InteropServices;
    using System.Security.Policy;

    #endregion

    /// <summary>
    /// Контейнер для объеденения всех токарных функций
    /// </summary>
    internal class ToolCompTurnDLL
    {
        #region Корректоры на инструмент. Токарные станки

        /// <summary>
        /// Функция получения всех данных по корректору на инструмент нового формата - токарные 
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="dvalXgeo">Геометрия Х</param>
        /// <param name="dvalXwr">Износ Х</param>
        /// <param name="dvalYgeo">Геометрия Y</param>
        /// <param name="dvalYwr">Износ Y</param>
        /// <param name="dvalZgeo">Геометрия Z</param>
        /// <param name="dvalZwr">Износ Z</param>
        /// <param name="dvalRgeo">Геометрия R</param>
        /// <param name="dvalRwr">Износ R</param>
        /// <param name="ivalQ">Q - код</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAllTurnDataFirst
        (
            int chIndex,
            int offsetIndex,
            ref double dvalXgeo,
            ref double dvalXwr,
            ref double dvalYgeo,
            ref double dvalYwr,
            ref double dvalZgeo,
            ref double dvalZwr,
            ref double dvalRgeo,
            ref double dvalRwr,
            ref byte ivalQ
        );

        /// <summary>
        /// Функция получения всех данных по корректору на инструмент нового формата - токарные . Вторая таблица
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="dvalX">Координата Х</param>
        /// <param name="dvalY">Координата Y</param>
        /// <param name="dvalZ">Координата Z</param>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAllTurnDataSec
        (
            int chIndex,
            int offsetIndex,
            ref double dvalX,
            ref double dvalY,
            ref double dvalZ
        );

        /// <summary>
        /// Функция задания всех данных по корректору на инструмент нового формата - токарные 
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="dvalXgeo">Геометрия Х</param>
        /// <param name="dvalXwr">Износ Х</param>
        /// <param name="dvalYgeo">Геометрия Y</param>
        /// <param name="dvalYwr">Износ Y</param>
        /// <param name="dvalZgeo">Геометрия Z</param>
        /// <param name="dvalZwr">Износ Z</param>
        /// <param name="dvalRgeo">Геометрия R</param>
        /// <param name="dvalRwr">Износ R</param>
        /// <param name="ivalQ">Q - код</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetAllTurnDataFirst
        (
            int chIndex,
            int offsetIndex,
            double dvalXgeo,
            double dvalXwr,
            double dvalYgeo,
            double dvalYwr,
            double dvalZgeo,
            double dvalZwr,
            double dvalRgeo,
            double dvalRwr,
            byte ivalQ
        );


        /// <summary>
        /// Функция задания всех данных по корректору на инструмент нового формата - токарные. Вторая таблица
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="dvalX">Координата Х</param>
        /// <param name="dvalY">Координата Y</param>
        /// <param name="dvalZ">Координата Z</param>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetAllTurnDataSec
        (
            int chIndex,
            int offsetIndex,
            double dvalX,
            double dvalY,
            double dvalZ
        );

        /// <summary>
        /// Функция получения длины корректора на инструмент нового формата - токарные 
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="AxIndex">Индекс оси</param>
        /// <param name="Value">Значение длины корректора</param>
        /// <param name="iWear">Геометрия (false) или износ (true)</param>
        /// <param name="iSecondTbl">Вторая таблица</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolOffsetTurn_Len
        (
            int chIndex,
            int offsetIndex,
            int AxIndex,
            ref double Value,
            bool iWear,
            bool iSecondTbl
        );

        /// <summary>
        /// Функция задания длины корректора на инструмент нового формата - токарные 
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="AxIndex">Индекс оси</param>
        /// <param name="Value">Значение длины корректора</param>
        /// <param name="iWear">Геометрия (false) или износ (true)</param>
        /// <param name="iSecondTbl">Вторая таблица</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetToolOffsetTurn_Len
        (
            int chIndex,
            int offsetIndex,
            int AxIndex,
            double Value,
            bool iWear,
            bool iSecondTbl
        );

        /// <summary>
        /// Функция получения размера округления корректора на инструмент нового формата - токарные 
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение радиуса корректора</param>
        /// <param name="iWear">Геометрия (false) или износ (true)</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolOffsetTurn_Rad
        (
            int chIndex,
            int offsetIndex,
            ref double Value,
            bool iWear
        );

        /// <summary>
        /// Функция задания размера округления корректора на инструмент нового формата - токарные 
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение радиуса корректора</param>
        /// <param name="iWear">Геометрия (false) или износ (true)</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetToolOffsetTurn_Rad
        (
            int chIndex,
            int offsetIndex,
            double Value,
            bool iWear
        );

        /// <summary>
        /// Функция получения значения Q корректора на инструмент нового формата - токарные 
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение Q корректора</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolOffsetTurn_QValue
        (
            int chIndex,
            int offsetIndex,
            ref int Value
        );

        /// <summary>
        /// Функция задания значения Q корректора на инструмент нового формата - токарные 
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение Q корректора</param>
        /// <returns></returns>
        public static int SetToolOffsetTurn_QValue
        (
            int chIndex,
            int offsetIndex,
            double Value
        )
        {
            return SetToolOffsetTurn_QValueNative(chIndex, offsetIndex, (int)Value);
        }

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolOffsetTurn_QValue", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int SetToolOffsetTurn_QValueNative
        (
            int chIndex,
            int offsetIndex,
            int Value
        );

        /// <summary>
        /// Функция получения комментария для корректора на инструмент нового формата - токарные 
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Комментарий корректора</param>
        /// <param name="iSecondTbl">Вторая таблица</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolOffsetTurn_Comment
        (
            int chIndex,
            int offsetIndex,
            ref System.IntPtr Value,
            bool iSecondTbl
        );

        /// <summary>
        /// Функция задания комментария для корректора на инструмент нового формата - токарные 
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Комментарий корректора</param>
        /// <param name="iSecondTbl">Вторая таблица</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetToolOffsetTurn_Comment
        (
            int chIndex,
            int offsetIndex,
            [MarshalAs(UnmanagedType.LPWStr)]string Value,
            bool iSecondTbl
        );

        /// <summary>
        /// Функция получения ошибок загрузки корректоров на инструмент нового формата
        /// </summary>
        /// <param name="iOffsetType">Тип таблицы</param>
        /// <param name="oReadError">Ошибки при чтении</param>
        /// <param name="oWriteError">Ошибки при записи</param>
        /// <param name="iArrayLen">Длина массива</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolOffset_LoadErrors
        (
            int iOffsetType, 
            System.IntPtr oReadError, 
            System.IntPtr oWriteError, 
            int iArrayLen
        );

        #endregion
    }//class ToolCompTurnDLL
}
