/*
 * Constants shared by the screens: the indexes into State.NCAccessProtect.
 */
namespace AlnoTo.Common
{
    public static class CommonConst
    {
        /// <summary>Index into State.NCAccessProtect; 0 and 6 inferred from FVar500/FVarAll, which index it directly.</summary>
        public enum NcAccessProtectIndex
        {
            DiskLocalWrite = 0,
            MacroVariable = 6,
        }
    }
}
