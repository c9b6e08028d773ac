using System;
using System.Text;

namespace TelmeDor
{
    /// <summary>String helpers of the editor.</summary>
    public static class StringOperation
    {
        /// <summary>
        /// Replaces every occurrence of what in text by change, compared as comparison says;
        /// result gets the number of replacements.
        /// </summary>
        public static string Replace(string text, string what, string change, StringComparison comparison, ref int result)
        {
            result = 0;
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(what))
                return text;
            StringBuilder sb = new StringBuilder(text.Length);
            int start = 0;
            int index;
            while ((index = text.IndexOf(what, start, comparison)) >= 0)
            {
                sb.Append(text, start, index - start).Append(change);
                start = index + what.Length;
                result++;
            }
            sb.Append(text, start, text.Length - start);
            return sb.ToString();
        }
    }
}
