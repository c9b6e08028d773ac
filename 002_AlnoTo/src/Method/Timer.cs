/*
 * Declares a static class named Timer that has no members.
 */
using AlnoTo.Direct.Common;
using static AlnoTo.Direct.Config;
using AlnoTo.Direct.PLC;

namespace AlnoTo.Method {
    public static class Timer {
    }
}
