/*
 * Reads an INI-style text file into nested sorted lists (group name to key to value string) and
 * offers typed lookups over them. Load works in one of two modes. In the checking mode it only
 * overwrites groups and keys that a caller has already put into EntryList; in the read-all mode it
 * adds groups and keys as it meets them. Lines before the first group header go to a private
 * default group, reached through GetGroup with a null key. A caller loads the file, gets a group
 * with GetGroup and reads values with the TryGetVal overloads, which parse the stored string.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

namespace TelmeDor
{
    public class IniParser
    {
        #region enum
        // How to open file
        public enum eReadMode
        {
            ChechkByList = 1,   // Readmode: Check the group and enty items loaded by ini file
            ReadAll             // Readmode: Don't check group and items. Any good ini file is readable.
        }
        #endregion  // enum

        #region properties

        /// <summary>
        /// Outer keys are group names and inner keys are entry names. Load stores each value as a
        /// string and each TryGetVal casts the stored object to string, so values a caller puts
        /// here for ChechkByList mode must be strings too. Because the list is sorted, the indexes
        /// of existing groups shift whenever a group is added.
        /// </summary>
        public SortedList<string, SortedList<string, object>> EntryList { get; set; } = new SortedList<string, SortedList<string, object>>();

        // Defauklt group
        private SortedList<string, object> DefaultGroup = new SortedList<string, object>();

        // Text code
        public Encoding CurrentEncoding { get; set; } = Encoding.Default;
        #endregion

        #region public method

        /// <summary>
        /// Ini loader function
        /// </summary>
        /// <param name="iFileName"></param>
        /// <param name="iMode"></param>
        /// <param name="iCaseSensitive"></param>
        public void Load(string iFileName, eReadMode iMode, bool iCaseSensitive)
        {

            // Every failure is caught here or per line below, so callers see no exception and keep
            // any entries read before the failure.
            try
            {
                FileInfo fInfo = new FileInfo(iFileName);
                // A missing file is not an error; EntryList is left as it was.
                if (fInfo.Exists)
                {
                    // detectEncodingFromByteOrderMarks is true, so a byte order mark in the file
                    // overrides CurrentEncoding; 512 is the buffer size.
                    using (StreamReader sr = new StreamReader(fInfo.FullName, CurrentEncoding, true, 512))
                    {
                        string sBuf = "", eKey = "", eVal = "";
                        int index = 0;
                        // gIndex is -1 until the first group header, which sends entries to
                        // DefaultGroup. In ChechkByList mode, -2 marks an unknown group whose
                        // entries are skipped. Otherwise gIndex is the group's index in EntryList.
                        int gIndex = -1;
                        while (!sr.EndOfStream)
                        {
                            sBuf = sr.ReadLine();

                            try
                            {
                                // Ignore comments 
                                index = sBuf.IndexOf(";");
                                // Everything from the first ';' is dropped, even inside a value or
                                // a header, so the line "Name=a;b" stores "a".
                                if (index > -1)
                                    sBuf = sBuf.Substring(0, index);

                                if (sBuf.Length > 0)
                                {

                                    // when load new group

                                    index = sBuf.IndexOf("[");
                                    // A header is recognised when '[' is the first or second
                                    // character, so one leading character such as a space is
                                    // allowed. The name is the text after '[' up to the first ']',
                                    // untrimmed. Example: " [Main] x=1" gives the group "Main",
                                    // and because sBuf is then cleared, x=1 on the same line is
                                    // ignored.
                                    if (index > -1 && index < 2)
                                    {
                                        sBuf = sBuf.Substring(index + 1, sBuf.Length - index - 1);
                                        index = sBuf.IndexOf("]");
                                        if (index > -1)
                                            sBuf = sBuf.Substring(0, index);

                                        if (iMode == eReadMode.ChechkByList)
                                        {
                                            // Group lookup honours iCaseSensitive, but this mode
                                            // never adds unknown groups.
                                            gIndex = GetGroupIndex(sBuf, iCaseSensitive);
                                            // Unknown group: its entries are skipped
                                            if (gIndex < 0) gIndex = -2;
                                        }
                                        else
                                        {
                                            // ReadAll matches group names exactly, whatever
                                            // iCaseSensitive says.
                                            gIndex = EntryList.IndexOfKey(sBuf);
                                            if (gIndex < 0)
                                            {
                                                // New group
                                                EntryList.Add(sBuf, new SortedList<string, object>());
                                            }
                                            // The index is read again after a possible Add,
                                            // because inserting into the sorted list moves keys.
                                            gIndex = EntryList.IndexOfKey(sBuf);
                                        }

                                        sBuf = "";
                                    }

                                    // Splits at the first '=', so the value may contain more '='
                                    // signs; key and value are trimmed. Example: "Port = 80 = x"
                                    // gives the key Port and the value "80 = x". A line without
                                    // '=' yields an empty key and is ignored.
                                    index = sBuf.IndexOf("=");
                                    if (index > -1)
                                    {
                                        eKey = sBuf.Substring(0, index).Trim();
                                        eVal = sBuf.Substring(index + 1, sBuf.Length - index - 1).Trim();
                                    }
                                    else
                                    {
                                        eKey = "";
                                        eVal = "";
                                    }


                                    // The empty key left after a group header line is also skipped
                                    // here.
                                    if (eKey.Length > 0 && gIndex != -2)
                                    {
                                        // Remove comments 
                                        index = eKey.IndexOf("(");
                                        // Anything from '(' on is dropped from the key after
                                        // trimming. So "Width(px)=10" is stored under Width, while
                                        // "Width (px)=10" keeps a trailing space in the key.
                                        if (index > -1)
                                            eKey = eKey.Substring(0, index);

                                        SortedList<string, object> group = DefaultGroup;
                                        if (gIndex >= 0)
                                            group = EntryList.Values[gIndex];

                                        // Only keys already present are updated, and a
                                        // case-insensitive match writes to the stored key, keeping
                                        // its spelling. Keys that exist only in the file are
                                        // dropped.
                                        if (iMode == eReadMode.ChechkByList)
                                        {
                                            int eIndex = -1;
                                            if (iCaseSensitive) eIndex = group.Keys.IndexOf(eKey);
                                            else
                                            {
                                                for (int i = 0; i < group.Count; i++)
                                                {
                                                    if (group.Keys[i].ToLower() == eKey.ToLower())
                                                    {
                                                        eIndex = i;
                                                        break;
                                                    }
                                                }
                                            }

                                            if (eIndex >= 0) group[group.Keys[eIndex]] = eVal;
                                        }
                                        else
                                        {
                                            // Adds new keys and overwrites existing ones, matching
                                            // keys exactly; for a key repeated in a group the last
                                            // line wins, as it does in the other mode.
                                            int eIndex = group.IndexOfKey(eKey);
                                            if (eIndex >= 0)
                                            {
                                                group[eKey] = eVal;
                                            }
                                            else
                                            {
                                                group.Add(eKey, eVal);
                                            }
                                        }

                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one line only skips that line; reading continues
                                // with the next.
                                string msg = ex.Message;
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                string err = ex.Message;
            }

        }

        /// <summary>
        /// Clear all data
        /// </summary>
        public void ClearData()
        {
            try
            {
                // Empties each group list before dropping it, so any group a caller got from
                // GetGroup is emptied too. DefaultGroup is not touched.
                foreach (KeyValuePair<string, SortedList<string, object>> kv in EntryList)
                {
                    if (kv.Value != null) kv.Value.Clear();
                }
                EntryList.Clear();
            }
            catch (Exception ex)
            {
                string errs = ex.Message;
            }
        }

        // Get group index of EntryList
        private int GetGroupIndex(string iGroupKey, bool iCaseSensitive)
        {
            // Returns -1 when the group is absent. Exact matching uses the key list's own search.
            // Case-insensitive matching is a linear scan over lower-cased names and returns the
            // first match in sorted order.
            int index = -1;

            if (iCaseSensitive) index = EntryList.Keys.IndexOf(iGroupKey);
            else
            {
                for (int i = 0; i < EntryList.Count; i++)
                {
                    if (EntryList.Keys[i].ToLower() == iGroupKey.ToLower())
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Get entry group.
        /// </summary>
        /// <param name="iGroupKey"></param>
        /// <param name="iCaseSensitive"></param>
        /// <returns></returns>
        public SortedList<string, object> GetGroup(string iGroupKey, bool iCaseSensitive)
        {
            // A null key selects the default group of entries read before any header, and an
            // unknown group gives null. The returned list is the live one, so changes to it change
            // the parser's data.
            if (iGroupKey == null) return DefaultGroup;

            int index = GetGroupIndex(iGroupKey, iCaseSensitive);
            if (index >= 0)
                return EntryList.Values[index];
            else
                return null;
        }

        private object GetValue(SortedList<string, object> iList, string iKey, bool iCaseSensitive = false)
        {

            // Returns the stored object, or null for a null list or a missing key. The default,
            // case-insensitive lookup scans every key and compares lower-cased names.
            if (iList != null)
            {
                int index = -1;
                if (iCaseSensitive) index = iList.Keys.IndexOf(iKey);
                else
                {
                    for (int i = 0; i < iList.Count; i++)
                    {
                        if (iList.Keys[i].ToLower() == iKey.ToLower())
                        {
                            index = i;
                            break;
                        }
                    }
                }

                if (index >= 0)
                {
                    return iList.Values[index];
                }
            }
            return null;
        }

        /// <summary>
        /// Retrieve Value from the Entry group (List) 
        /// string type version
        /// </summary>
        /// <param name="iList"></param>
        /// <param name="iKey"></param>
        /// <param name="oVal"></param>
        /// <returns></returns>
        public bool TryGetVal(SortedList<string, object> iList, string iKey, out string oVal, bool iCaseSensitive = false)
        {
            // oVal is set to null on failure; a found value is returned as stored, including an
            // empty string.
            object val = GetValue(iList, iKey, iCaseSensitive);
            if (val != null)
            {
                oVal = (string)val;
                return true;
            }
            oVal = null;
            return false;
        }

        /// <summary>
        /// Retrieve Value from the Entry group (List) 
        /// int version
        /// </summary>
        /// <param name="iList"></param>
        /// <param name="iKey"></param>
        /// <param name="oVal"></param>
        /// <returns></returns>
        public bool TryGetVal(SortedList<string, object> iList, string iKey, ref int oVal, bool iCaseSensitive = false, bool iHex = false)
        {
            // oVal is passed by ref and stays unchanged when the key is missing or the value does
            // not parse, so it can carry a default in. With oVal 5 and the value "abc", the result
            // is false and oVal is still 5.
            object val = GetValue(iList, iKey, iCaseSensitive);
            Int32 ret = 0;
            if (val != null)
            {
                // Integer allows a leading sign and surrounding whitespace. HexNumber takes hex
                // digits only, without a sign or "0x" prefix: "1F" gives 31 and "FFFFFFFF" gives
                // -1. A null provider means the current culture.
                NumberStyles eType = NumberStyles.Integer;
                if (iHex) eType = NumberStyles.HexNumber;
                if (Int32.TryParse((string)val, eType, null, out ret))
                {
                    oVal = ret;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Retrieve Value from the Entry group (List) 
        /// uint version
        /// </summary>
        /// <param name="iList"></param>
        /// <param name="iKey"></param>
        /// <param name="oVal"></param>
        /// <returns></returns>
        public bool TryGetVal(SortedList<string, object> iList, string iKey, ref uint oVal, bool iCaseSensitive = false, bool iHex = false)
        {
            object val = GetValue(iList, iKey, iCaseSensitive);
            UInt32 ret = 0;
            if (val != null)
            {
                // None accepts decimal digits only, with no sign or whitespace. Load has already
                // trimmed values, so "42" parses, while "+42" or "-1" fails and oVal keeps its
                // value.
                NumberStyles eType = NumberStyles.None;
                if (iHex) eType = NumberStyles.HexNumber;

                if (UInt32.TryParse((string)val, eType, null, out ret))
                {
                    oVal = ret;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Retrieve Value from the Entry group (List) 
        /// float version
        /// </summary>
        /// <param name="iList"></param>
        /// <param name="iKey"></param>
        /// <param name="oVal"></param>
        /// <returns></returns>
        public bool TryGetVal(SortedList<string, object> iList, string iKey, ref float oVal, bool iCaseSensitive = false)
        {
            object val = GetValue(iList, iKey, iCaseSensitive);
            Single ret = 0;
            if (val != null)
            {
                // The invariant culture fixes '.' as the decimal separator whatever the system
                // locale, so "1.5" gives 1.5 and "1,5" fails. Float also accepts a sign and an
                // exponent, such as "2e3".
                if (Single.TryParse((string)val, NumberStyles.Float, CultureInfo.InvariantCulture, out ret))
                {
                    oVal = ret;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Retrieve Value from the Entry group (List) 
        /// double version
        /// </summary>
        /// <param name="iList"></param>
        /// <param name="iKey"></param>
        /// <param name="oVal"></param>
        /// <returns></returns>
        public bool TryGetVal(SortedList<string, object> iList, string iKey, ref double oVal, bool iCaseSensitive = false)
        {
            object val = GetValue(iList, iKey, iCaseSensitive);
            Double ret = 0;
            if (val != null)
            {
                // Follows the same parsing rules as the float version, with double range and
                // precision.
                if (Double.TryParse((string)val, NumberStyles.Float, CultureInfo.InvariantCulture, out ret))
                {
                    oVal = ret;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Retrieve Value from the Entry group (List) 
        /// System.Drawing.FontStyle version
        /// </summary>
        /// <param name="iList"></param>
        /// <param name="iKey"></param>
        /// <param name="oVal"></param>
        /// <returns></returns>
        public bool TryGetVal(SortedList<string, object> iList, string iKey, ref FontStyle oVal, bool iCaseSensitive = false)
        {
            object val = GetValue(iList, iKey, iCaseSensitive);
            object ret = null;
            if (val != null)
            {
                FontStyle fs;
                // Enum.TryParse is case-sensitive here and accepts comma-separated flag names, so
                // "Bold, Italic" combines both flags while "bold" fails. ret stays null on
                // failure, which leaves oVal unchanged.
                if (Enum.TryParse((string)val, false, out fs)) ret = fs;
                if (ret != null)
                {
                    oVal = (FontStyle)ret;
                    return true;
                }
            }
            return false;
        }
        #endregion

    }
}
