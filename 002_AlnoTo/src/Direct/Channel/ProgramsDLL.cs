namespace AlnoTo.Direct.Channel
{
    #region Using directives
    using System;
    using System.Runtime.InteropServices;
    #endregion

    /// <summary>
    /// Контейнер для объеденения всех функций, связанных с программами
    /// </summary>
    internal class ProgramsDLL
    {
        #region Run программ
        /// <summary>
        /// Функция подготавливает контекст под запуск одного блока
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <param name="block">Текст блока</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetBlock(int ch, [MarshalAs(UnmanagedType.LPWStr)]string block);

        /// <summary>
        /// Установка программы
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <param name="aut">Режим работы АУТО/ПРГ</param>
        /// <param name="path">  Путь к прогамме</param>
        /// <param name="filename">Имя файла</param>
        /// <param name="ext">Расширение файла</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetProgram
        (
            int ch,
            int aut, 
            [MarshalAs(UnmanagedType.LPWStr)]string path, 
            [MarshalAs(UnmanagedType.LPWStr)]string filename,
            [MarshalAs(UnmanagedType.LPWStr)]string ext
        );

        /// <summary>
        /// Функция получает структуру представляющую стэк вызова используемый интерпретатором во время обработки программы
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <param name="aut">Режим родительской программы (корневой). 0 - это програма в режиме ПРОГРАММА, 1 - подпрограмма tCall 1, и так далее </param>
        /// <param name="level">Текущее количество уров</param>
        /// <param name="program">Состояние стэка вызовов по одной записи под каждый уровень</param>
        /// <param name="CharNumber">Номер обрабатываемого в текущий момент символа</param>
        /// <param name="repeatNumber">Текущее значение счетчика цикла РЕПЕАТ</param>
        /// <param name="listEn">Флаг: пошаговое проигрывание программы включено ?</param>
        /// <param name="oBracket">Количество открывающих скобок в кадре</param>
        /// <param name="DrillCycleIternumb">Внешний или внутренний цикл обработки</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", EntryPoint = "GetPrgAndLevelRef", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPrgAndLevel
        (
            int ch, 
            int aut, 
            ref int level, 
            ref IntPtr program,
            ref int CharNumber, 
            ref int repeatNumber, 
            ref bool listEn, 
            ref int oBracket,
            ref int DrillCycleIternumb
        );


        //Функция возвращает имя и номер обрабатываемой программы. Если последней программой была программа ПРГ 3, функция возвращает 303
        /// <summary>
        /// Функция получает имя обработанной программы
        /// </summary>
        /// <param name="ch">Номер канала</param>
        /// <param name="aut">Номер программы, имя которой нужно получить: 2-АВТО, 3-ПРГ 3, 303-ПРГ 303</param>
        /// <param name="level">Машинный номер вложенности, всегда == 0</param>
        /// <param name="program"></param>
        /// <param name="CharNumber"></param>
        /// <param name="repeatNumber"></param>
        /// <param name="listEn"></param>
        /// <param name="oBracket"></param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", EntryPoint = "GetPrgNameRef", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPrgName
        (
            int ch,
            int aut, 
            int level, 
            ref System.IntPtr program, 
            ref int CharNumber,
            ref int repeatNumber, 
            ref bool listEn, 
            ref int oBracket
        );

        /// <summary>
        /// Функция возвращает текущий уровень работы интерпретатора: PRG - 0, PRG->(PRG) - 1, AUTO - 2
        /// </summary>
        /// <param name="ch">Код канала</param>
        /// <param name="aut"></param>
        /// <param name="number">Прочитанный уровень</param>
        /// <returns></returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMacroLevelValue(int ch, int aut, ref int number);


        //Возвращает номер строки с ошибкой
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetAlarmValuePos(int ch, ref int level, ref int pos);

        //Возвращает сообщения об ошибках
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetMsgValuePos
        (
            sbyte ch,
            sbyte mode,
            ref short msgvalue,
            ref byte msglevel,
            ref int msgstart, 
            ref int msgend
        );


        //Возвращает сообщения об ошибках
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetMsgValueText
        (
            sbyte ch,
            sbyte mode,
            ref short msgvalue,
            ref byte msglevel,
            ref IntPtr pText
        );

        /// <summary>
        /// mode is marshalled as a single signed byte, so every Programs.ProgState value must fit
        /// in the range -128 to 127. The native side writes it together with level, so the result
        /// reports both the mode and the nesting level where the error line sits. The line start,
        /// character position and length are character offsets that let the panel highlight the
        /// faulty span within that program's text. All three position values are written through
        /// refs only when the call returns true, so callers should ignore them when the result is
        /// false. The ch argument is an sbyte here, unlike the int channel index used by most other
        /// imports, so channel numbers above 127 cannot be passed.
        /// </summary>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetErrorLineInfo
        (
            sbyte ch,
            [MarshalAs(UnmanagedType.I1)]ref Programs.ProgState mode,
            ref sbyte level,
            ref int lineStartPos,
            ref int charPos,
            ref int charPosLength
        );
        #endregion
    }
}
