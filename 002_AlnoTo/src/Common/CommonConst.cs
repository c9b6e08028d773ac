/*
 * Constants shared by the screens: the indexes into State.NCAccessProtect.
 */
namespace AlnoTo.Common
{
    public static class CommonConst
    {
        /// <summary>Index into State.NCAccessProtect: 0 guards writing to the local disk, 6 the macro variables (as the messages that the screens show on them read).</summary>
        public enum NcAccessProtectIndex
        {
            DiskLocalWrite = 0,
            MacroVariable = 6,
        }
    }
}
