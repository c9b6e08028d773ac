namespace AlnoTo.Direct.Channel
{
    #region Using directives

    using System;
    using System.Runtime.InteropServices;
    using System.Security.Policy;

    #endregion

    /// <summary>
    /// Контейнер для объеденения всех фрезерных функций
    /// </summary>
    internal class ToolCompMillDLL
    {
        #region Корректоры на инструмент. Фрезерные станки

        /// <summary>
        /// Функция получения длины корректора на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение длины корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolOffsetMill_LGeom(int chIndex, int offsetIndex, ref double Value);

        /// <summary>
        /// Функция задания длины корректора на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение длины корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetToolOffsetMill_LGeom(int chIndex, int offsetIndex, double Value);

        /// <summary>
        /// Функция получения длины корректора износа на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение длины корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolOffsetMill_LWear(int chIndex, int offsetIndex, ref double Value);

        /// <summary>
        /// Функция задания длины корректора износа на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение длины корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetToolOffsetMill_LWear(int chIndex, int offsetIndex, double Value);

        /// <summary>
        /// Функция получения радиуса корректора на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение радиуса корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolOffsetMill_RGeom(int chIndex, int offsetIndex, ref double Value);

        /// <summary>
        /// Функция задания радиуса корректора на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение радиуса корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetToolOffsetMill_RGeom(int chIndex, int offsetIndex, double Value);

        /// <summary>
        /// Функция получения радиуса износа корректора на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение радиуса корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolOffsetMill_RWear(int chIndex, int offsetIndex, ref double Value);

        /// <summary>
        /// Функция задания радиуса износа корректора на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение радиуса корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetToolOffsetMill_RWear(int chIndex, int offsetIndex, double Value);

        /// <summary>
        /// Функция получения номера по каталогу корректора на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение номера по каталогу корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolOffsetMill_QValue(int chIndex, int offsetIndex, ref int Value);

        /// <summary>
        /// Функция задания номера по каталогу корректора на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Значение номера по каталогу корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetToolOffsetMill_QValue(int chIndex, int offsetIndex, int Value);

        /// <summary>
        /// Функция получения комментария для корректора на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Комментарий корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolOffsetMill_Comment(int chIndex, int offsetIndex, ref System.IntPtr Value);

        /// <summary>
        /// Функция задания комментария для корректора на инструмент нового формата - фрезерные станки
        /// </summary>
        /// <param name="chIndex">Индекс канала</param>
        /// <param name="offsetIndex">Индекс корректора</param>
        /// <param name="Value">Комментарий корректора</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetToolOffsetMill_Comment(int chIndex, int offsetIndex, [MarshalAs(UnmanagedType.LPWStr)]string Value);

        /// <summary>
        /// Функция получения всех данных корректора нового формата - фрезерные станки
        /// </summary>
        /// <param name="iChIndex">Индекс канала</param>
        /// <param name="iOffsetIndex">Индекс корректора</param>
        /// <param name="oLGeom">Геометрия длины</param>
        /// <param name="oLWear">Износ длины</param>
        /// <param name="oRGeom">Геометрия радиуса</param>
        /// <param name="oRWear">Износ радиуса</param>
        /// <param name="oQValue">Q - код</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolOffsetMill_All", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAll 
        (
            int iChIndex,
            int iOffsetIndex,
            ref double oLGeom,
            ref double oLWear,
            ref double oRGeom,
            ref double oRWear,
            ref byte oQValue
        );

        /// <summary>
        /// Функция сохранения корректора нового формата - фрезерные станки
        /// </summary>
        /// <param name="iChIndex">Индекс канала</param>
        /// <param name="iOffsetIndex">Индекс корректора</param>
        /// <param name="oLGeom">Геометрия длины</param>
        /// <param name="oLWear">Износ длины</param>
        /// <param name="oRGeom">Геометрия радиуса</param>
        /// <param name="oRWear">Износ радиуса</param>
        /// <param name="oQValue">Q - код</param>
        /// <returns>Код ошибки</returns>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolOffsetMill_All", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetAllData
        (
            int iChIndex,
            int iOffsetIndex,
            double oLGeom,
            double oLWear,
            double oRGeom,
            double oRWear,
            byte oQValue
        );

        #endregion
    }//class ToolCompMillDLL
}
