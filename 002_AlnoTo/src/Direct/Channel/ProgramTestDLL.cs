namespace AlnoTo.Direct.Channel
{
    #region Using directives
    using System.Runtime.InteropServices;
    #endregion
    /// <summary>
    /// Использование параметры НЕ М3. Только для отладки программ М2
    /// </summary>
    public static class ProgramTestDLL
    {
        /// <summary>
        /// iVal is a C# long, which is always 64 bits; the native parameter must also be 64 bits
        /// wide, or the Cdecl argument layout no longer matches.
        /// </summary>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetGraphChCmd(ProgramTest.eGrChCmd iCmd, long iVal);
    }

}
