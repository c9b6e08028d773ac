namespace AlnoTo.Direct.Channel
{
    #region Using directives
    using System.Runtime.InteropServices;
    #endregion

    /// <summary>
    /// Контейнер для объеденения всех функций взаимодействия с состояниями
    /// </summary>
    internal class StateDLL
    {
        //Параметры состояния
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetChState(int ChNr, ref State.tChState p);

        //G-коды по группам
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetGCode(int ch, int gr, ref int gcode);
        /// <summary>
        /// Получение структуры G-кодов для группы, подключенных при запуске программы
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <param name="gcodes">Структура G-кодов</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetAllGCode(int ch, ref State.ChGCode gcodes);

        //M-код выбранный в данном канале, в каждом слоте
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetMCodes(int ChNr, ref State.tMCode p);

        //Получение полной информации о состоянии
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetChAllState
        (
            int iChNr,
            ref State.tChState oState, 
            ref State.ChGCode oGCodes,
            ref State.tMCode  oMCodes,
            ref TimersCounters.sTimersCounters oTimers
        );

        //Добавлено для распечаки программ и состояний без запуска ЧПУ
        [DllImport("NCTrtch.dll", EntryPoint = "SetCreatePosLog_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCreatePosLog();
    }
}
