using System.IO;

namespace CalraDor
{
    /// <summary>
    /// The option bits of the licence as the kernel holds them (the EB data words of the option
    /// groups that AlnoTo.SSelect maps the option codes to), read for the security page and
    /// written into its CSV export. Reading only: the kernel decides what is enabled.
    /// </summary>
    internal static class SecurityBits
    {
        /// <summary>Groups of the option words (general, axes/programming, turning, compensations).</summary>
        private static readonly int[] groups = { 0, 20, 21, 22 };
        private static readonly ulong[] words = new ulong[groups.Length];
        private static readonly bool[] valid = new bool[groups.Length];

        /// <summary>Kernel older than map version 193: only the first two words are known.</summary>
        internal static bool CompatibilityView;

        internal static void GetAllData()
        {
            for (int i = 0; i < groups.Length; i++)
            {
                ulong w = 0;
                valid[i] = (!CompatibilityView || i < 2) && AlnoTo.Direct.Common.State.GetEBData(ref w, groups[i]) == 0;
                words[i] = valid[i] ? w : 0;
            }
        }

        /// <summary>One line per option bit that is set ("EBgg.bb;1"); returns the number of lines.</summary>
        internal static int GetValExportCSV(StreamWriter st, char sep, string nl)
        {
            int count = 0;
            for (int i = 0; i < groups.Length; i++)
            {
                if (!valid[i])
                    continue;
                for (int b = 0; b < 64; b++)
                    if ((words[i] & (1UL << b)) != 0)
                    {
                        st.Write("EB" + groups[i].ToString("00") + "." + b.ToString("00") + sep + "1" + nl);
                        count++;
                    }
            }
            return count;
        }
    }
}
