namespace SoldeRen
{
    /// <summary>
    /// Numbers of the timer/counter parameter group (as CalvoLio's Timers_Counters group declares them).
    /// </summary>
    internal static class ParamDefines
    {
        public const uint GRP_COUNTS_PWRON = 2300;  // Power On Time
        public const uint GRP_COUNTS_OPRT = 2301;   // Operation Time
        public const uint GRP_COUNTS_CUTT = 2302;   // Cutting Time
        public const uint GRP_COUNTS_IMET = 2303;   // Interval Meter
        public const uint GRP_COUNTS_PTIM = 2304;   // Part Time
        public const uint GRP_COUNTS_MCODE = 2305;  // Part Count M
        public const uint GRP_COUNTS_TOTAL = 2306;  // No. of Total Parts
        public const uint GRP_COUNTS_INDEX = 2307;  // No. of Machined Parts
        public const uint GRP_COUNTS_REQU = 2308;   // No. of Parts Reqrd
    }

    internal static class std
    {
        public const string emptyString = "";
    }
}
