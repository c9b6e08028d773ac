/*
 * Parses and writes NC program text in which tag lines look like (<...>) and other lines are runs
 * of address/value words. Tag checks record start and end line indices in caller-held ref
 * variables. On a missing or repeated tag they send a message through TelmeDor.VELRETOREventClass
 * and put the same text in a ref error string. Lines become CNCWord lists, then sorted
 * address-to-number maps or ContourLine objects, and are written back as text with dot decimals.
 * Parsing and DotToComma share the public nfi format; the class also builds cut depth and width
 * step lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.Patterns;
using ContourPanelInputlistItem = SELRADOR.SubOpData.ContourPanelInputlistItem;

namespace SELRADOR.MachinePostProc
{
    public class NCCodeRader
    {

        /// <summary>
        /// True for any line wrapped as (&lt; ... &gt;), such as CreateStartTag or CreateEndTag
        /// output; a leading or trailing space makes it false.
        /// </summary>
        public bool IsThisLinemyVELRETORTag(string line)
        {
            bool ret = false;
            if (line.StartsWith("(<") && line.EndsWith(">)"))
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// OpStartTag is state the caller keeps across lines: a second start tag while one is open
        /// reports a missing close tag and leaves OpStartTag true, otherwise it is set. On that
        /// error path OperationText must contain a Name key, since the SortedList indexer throws
        /// for a missing key.
        /// </summary>
        public void CheckStartTag(string IdNCCode, ref bool OpStartTag, SortedList<string, string> OperationText, ref string errText)
        {
            if (OpStartTag)
            {
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo: " + lorleToLang.Message_ImportError + ":\r\n" + lorleToLang.Message_MissingOpCloseTag + "\r\n" + OperationText["Name"]);
                errText = lorleToLang.Message_ImportError + ":\r\n" + lorleToLang.Message_MissingOpCloseTag + "\r\n" + OperationText["Name"];
                return;
            }
            OpStartTag = true;

        }
        /// <summary>
        /// Wraps the value in parentheses with inner spaces, e.g. 'X' gives "( X )".
        /// </summary>
        public string CommentThis(char c)
        {
            return "( " + c + " )";
        }
        public string CommentThis(string s)
        {
            return "( " + s + " )";
        }
        /// <summary>
        /// An end tag counts only when it equals "/" plus a non-empty operation name, e.g. "/Rough"
        /// for Rough; without an open start tag it reports the missing start tag and leaves
        /// OpEndTag unchanged. OpStartTag is not reset here.
        /// </summary>
        internal void CheckEndTag(string operationName, string endTag, ref bool OpStartTag, ref bool OpEndTag, ref string errText)
        {
            if (operationName != "")
            {
                if (endTag == "/" + operationName)
                {
                    if (!OpStartTag)
                    {
                        TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo: " + lorleToLang.Message_ImportError + ":\r\n" + lorleToLang.Message_MissingOpStartTag + "\r\n" + operationName);
                        errText = lorleToLang.Message_ImportError + ":\r\n" + lorleToLang.Message_MissingOpStartTag + "\r\n" + operationName;
                        return;
                    }
                    OpEndTag = true;
                }
            }
        }
        /// <summary>
        /// -1 marks an unset index: the first call stores the line, a later one reports a duplicate
        /// tag with the current line and keeps the first value.
        /// </summary>
        internal void SetStartEndLineId(int currentLineId, ref int varToCheckSet, ref string errText)
        {
            if (varToCheckSet != -1)
            {
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo: " + lorleToLang.Message_ImportError + ":\r\n" + lorleToLang.Message_DubleTag + " " + currentLineId);
                errText = lorleToLang.Message_ImportError + ":\r\n" + lorleToLang.Message_DubleTag + " " + currentLineId;
                return;
            }
            varToCheckSet = currentLineId;
        }
        /// <summary>
        /// Tags ending in "/" are ignored. With systemTag Contour, readTag Contour fills
        /// startLineId and /Contour fills endlineId, each once only through SetStartEndLineId.
        /// </summary>
        internal void GetStartEndLineTagsId(int currentLineId, ref int startLineId, ref int endlineId, string readTag, string systemTag, ref string errText)
        {
            if (readTag != null && !readTag.EndsWith("/"))
            {
                if (readTag == systemTag)
                {
                    SetStartEndLineId(currentLineId, ref startLineId, ref errText);
                }
                if (readTag == ("/" + systemTag))
                {
                    SetStartEndLineId(currentLineId, ref endlineId, ref errText);
                }
            }

        }


        /// <summary>
        /// Expects text already stripped by RemoveBrackets. For Op Id="3" Name="a b" the result
        /// holds Id→3, Name→a b and Op under the OpParams.Oper key; a line starting with "/", e.g.
        /// /Op, yields only EndLine→/Op.
        /// </summary>
        public SortedList<string, string> SplitLine(string line)
        {
            SortedList<string, string> sl = new SortedList<string, string>();
            List<string> splitList = new List<string>();
            splitList.AddRange(SplitBySpace(line));
            if (!line.StartsWith("/"))
            {
                for (int i = 0; i < splitList.Count; i++)
                {
                    if (splitList[i].Contains('='))
                    {
                        string[] addrVal = new string[] { "", "" };
                        addrVal = splitList[i].Split('=');
                        // SortedList.Add throws ArgumentException on a repeated key, so two tokens
                        // without '=' or a repeated name fail the whole line; with more than one
                        // '=' only the first two parts are used.
                        sl.Add(addrVal[0], addrVal[1]);
                    }
                    else
                    {
                        sl.Add(MainCtrls.OperationBoxData.OpParams.Oper.ToString(), splitList[i]);
                    }
                }
            }
            else
            { sl.Add("EndLine", splitList[0]); }
            return sl;
        }


        /// <summary>
        /// A space ends a token only while the count of double quotes so far is even, so Name="a b"
        /// X=1 yields Name=a b and X=1 once quotes are removed and spaces trimmed.
        /// </summary>
        private List<string> SplitBySpace(string line)
        {
            List<string> retList = new List<string>();
            int doubleQuotCount = 0;
            string tmpLine = "";
            foreach (char c in line)
            {
                tmpLine = tmpLine + c.ToString();
                if (c == '\"')
                    doubleQuotCount++;
                if (c == ' ' && doubleQuotCount % 2 == 0)
                {
                    retList.Add(tmpLine);
                    tmpLine = "";
                }
            }
            if (tmpLine != "")
            {
                retList.Add(tmpLine);
            }
            // Walking backwards lets RemoveAt drop blank tokens left by repeated spaces without
            // skipping the entry after them.
            for (int i = retList.Count - 1; i >= 0; i--)
            {
                retList[i] = retList[i].Replace("\"", "");
                retList[i] = TrimSpaces(retList[i]);
                if (retList[i] == " " || retList[i] == "")
                    retList.RemoveAt(i);
            }
            return retList;
        }

        /// <summary>
        /// Strips every leading and trailing trimChar while inner ones stay, e.g. '*' turns **a*b**
        /// into a*b.
        /// </summary>
        public string TrimText(string textToTrim, char trimChar)
        {
            while (textToTrim.FirstOrDefault() == trimChar)
                textToTrim = textToTrim.TrimStart(trimChar);

            while (textToTrim.LastOrDefault() == trimChar)
                textToTrim = textToTrim.TrimEnd(trimChar);

            return textToTrim;
        }
        /// <summary>
        /// Only spaces are stripped, not tabs; SplitBySpace applies it to each token.
        /// </summary>
        public string TrimSpaces(string textToTrim)
        {
            while (textToTrim.StartsWith(" "))
                textToTrim = textToTrim.TrimStart(' ');
            while (textToTrim.EndsWith(" "))
                textToTrim = textToTrim.TrimEnd(' ');
            return textToTrim;
        }

        /// <summary>
        /// "/&gt;)" is removed before "&gt;)", so (&lt;Tag/&gt;) becomes Tag rather than Tag/, and
        /// (&lt;/Op&gt;) becomes /Op. Replacement applies anywhere in the text, not only at the
        /// ends.
        /// </summary>
        public string RemoveBrackets(string cuttedText)
        {
            cuttedText = cuttedText.Replace("(<", "").Replace("/>)", "");
            cuttedText = cuttedText.Replace(">)", "");
            return cuttedText;
        }
        public string RemoveParenthesis(string cuttedText)
        {
            cuttedText = cuttedText.Replace("(", "").Replace(")", "");
            return cuttedText;
        }
        /// <summary>
        /// Matches a file whose first and last lines begin with the output of
        /// CreateStartTag("lorleTo") and CreateEndTag("lorleTo").
        /// </summary>
        internal bool IsWrittenInmyVELRETOR(string FirstLine, string LastLine)
        {
            //Check FirstLine in my NC file...
            if (FirstLine.StartsWith("(<lorleTo>)") && LastLine.StartsWith("(</lorleTo>)"))
                return true;
            return false;
        }
        /// <summary>
        /// Character classes for SeparateToWords: '-' is Sign, digits and '.' are Number, and any
        /// other character except space, '=' and the double quote is Address.
        /// </summary>
        enum eState { None, Address, Sign, Number, Space, Equal, DoubleQuot};
        /// <summary>
        /// Cuts an NC line into address/value words, with or without spaces. LastCh holds the class
        /// of the character at i and CurrentCh that of the next one. Trace of G01 X-1.5 Y2: G
        /// starts an address, 01 collects as value and the space emits G/01; X/-1.5 is emitted at
        /// the next space, and Y/2 at the last character.
        /// </summary>
        public List<CNCWord> SeparateToWords(string Line, ref string errMsg)
        {
            List<CNCWord> ncWordList = new List<CNCWord>();
            string Address = "";
            string Value = "";
            eState CurrentCh = eState.None;
            eState LastCh = eState.None;
            bool afterEqualSign = false;
            bool onlyOnce = false;
            for (int i = 0; i < Line.Length; i++)
            {
                string chString = Line[i].ToString();
                LastCh = GetCharType(chString);
                if (i < Line.Length - 1)
                { CurrentCh = GetCharType(Line[i + 1].ToString()); }
                // A character that is neither Address class nor space while nothing is collected,
                // e.g. the 1 in 1X or a digit right after a space-ended word, adds an import
                // error; errors pile up in errMsg, separated by line breaks, and parsing goes on.
                if (Address =="" && Value =="" && LastCh != eState.Address && LastCh != eState.Space)
                {
                    TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo: " + lorleToLang.Message_ImportError + ":\r\n" + lorleToLang.Message_FirstLetterIsNumber + "\r\n" + Line);
                    if (errMsg != "")
                        errMsg += "\r\n";
                    errMsg += lorleToLang.Message_ImportError + ":\r\n" + lorleToLang.Message_FirstLetterIsNumber + "\r\n" + Line;
                }
                // onlyOnce is true between an opening and closing double quote, where characters
                // after '=' go into the value and spaces do not end the word.
                if (LastCh == eState.DoubleQuot) onlyOnce = !onlyOnce;
                if (LastCh == eState.Address && !afterEqualSign)
                    Address += chString;
                else
                if (LastCh == eState.Address && afterEqualSign && LastCh != eState.DoubleQuot)
                    Value += chString;
                else
                if (LastCh == eState.Number || LastCh == eState.Sign)
                    Value += chString;
                else
                if ((afterEqualSign && onlyOnce && LastCh != eState.DoubleQuot))
                    Value += chString;
                else
                if (LastCh == eState.Equal)
                {
                    // For R1=5 the 1 was gathered as value, so it moves into the address before
                    // the value restarts, giving word R1 with value 5.
                    Address += Value;
                    afterEqualSign = true;
                    Value = "";
                }
                // A word ends at the last character, at a digit followed by a letter before any
                // '=' (so G1X10 splits into G/1 and X/10), or at a space outside quotes.
                if (i == Line.Length - 1 || ((CurrentCh == eState.Address && GetCharType(chString) == eState.Number && !afterEqualSign)
                        || (LastCh == eState.Space && !onlyOnce)))
                {
                    // Emits a word that has both parts, or any word after '=' or at a space; a
                    // word with both parts empty, e.g. from a second space, is discarded.
                    if (Address != "" && Value != "" && LastCh != eState.Space && !afterEqualSign || afterEqualSign || LastCh == eState.Space)
                    {
                        CNCWord addressValue = new CNCWord();
                        addressValue.Address = Address;
                        addressValue.Value = Value;
                        Address = "";
                        Value = "";
                        afterEqualSign = false;
                        if (addressValue.Address != "" || addressValue.Value != "")
                                ncWordList.Add(addressValue);
                    }
                }
                CurrentCh = LastCh;
                LastCh = eState.None;
            }
            return ncWordList;
        }

        /// <summary>
        /// Values from tempCode overwrite ijCode on shared keys and new keys are added; ijCode is
        /// changed in place through CurrentContour.
        /// </summary>
        public void MergeSortedLists(ref ContourPanelInputlistItem.ContourLine ijCode, ContourPanelInputlistItem.ContourLine tempCode)
        {
            foreach (string tmpLastKey in tempCode.CurrentContour.Keys)
            {
                if (ijCode.CurrentContour.ContainsKey(tmpLastKey))
                    ijCode.CurrentContour[tmpLastKey] = tempCode.CurrentContour[tmpLastKey];
                else
                    ijCode.CurrentContour.Add(tmpLastKey, tempCode.CurrentContour[tmpLastKey]);
            }
        }

        /// <summary>
        /// Converts each entry in place and returns the same list instance.
        /// </summary>
        public List<string> CommaToDot(List<string> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i] = CommaToDot(list[i]);

            }
            return list;
        }

        /// <summary>
        /// Removes every occurrence of c from each word's address and value in place, e.g. c = "I"
        /// turns address IX into X; the same list is returned.
        /// </summary>
        public List<CNCWord> RemoveChar(List<CNCWord> ncwordList, string c)
        {
            for (int i = 0; i < ncwordList.Count; i++)
            {
                ncwordList[i].Address = ncwordList[i].Address.Replace(c,"");
                ncwordList[i].Value = ncwordList[i].Value.Replace(c, "");
            }
            return ncwordList;
        }
        /// <summary>
        /// Gettes char state.
        /// </summary>
        /// <param name="chString">Char for setting state.</param>
        /// <returns>State</returns>
        private eState GetCharType(string chString)
        {
            if (chString == "-")
                return eState.Sign;
            if (chString == "=")
                return eState.Equal;
            if (chString == "\"")
                return eState.DoubleQuot;
            if (chString == ".")
                return eState.Number;
            if (chString == " ")
                return eState.Space;
            // Reached only for characters other than - = " . and space; Double.TryParse with the
            // current culture accepts a single digit, so digits become Number and letters,
            // parentheses, commas or tabs become Address.
            double chDouble = 0.0;
            if (!Double.TryParse(chString, out chDouble))
                return eState.Address;
            if (Double.TryParse(chString, out chDouble))
                return eState.Number;
            return eState.None;
        }

        /// <summary>
        /// Entries that do not parse are skipped, so the result can be shorter than the input and
        /// indexes need not line up; parsing uses the current culture, not nfi.
        /// </summary>
        public List<int> ToIntList(List<string> featureIDstringList)
        {
            List<int> retList = new List<int>();
            for (int i = 0; i < featureIDstringList.Count; i++)
            {
                int intVal = 0;
                if (Int32.TryParse(featureIDstringList[i], out intVal))
                    retList.Add(intVal);
            }
            return retList;
        }

        /// <summary>
        /// Same skipping as ToIntList; Double.TryParse here uses the current culture, so a value
        /// like 1,5 may read differently than through nfi.
        /// </summary>
        public List<double> ToDoubleList(List<string> featureIDstringList)
        {
            List<double> retList = new List<double>();
            for (int i = 0; i < featureIDstringList.Count; i++)
            {
                double dblVal = 0;
                if (Double.TryParse(featureIDstringList[i], out dblVal))
                    retList.Add(dblVal);
            }
            return retList;
        }
        /// <summary>
        /// Empty pieces are kept: a,,b split on ',' gives a, an empty entry and b, and an empty
        /// value gives one empty entry.
        /// </summary>
        public List<string> SplitbyChar(string value, char c)
        {
            List<string> retList = new List<string>();
            string[] arrayos = value.Split(c);
            for (int i = 0; i < arrayos.Length; i++)
            {
                retList.Add(arrayos[i]);
            }
            return retList;
        }

        /// <summary>
        /// Both line indexes are inclusive and must be valid in nCCode; words of all lines are
        /// appended in order and errors from every line collect in errMsg.
        /// </summary>
        public List<CNCWord> BuildNCWordList(List<string> nCCode, int startLineId, int endLineId, ref string errMsg)
        {
            List<CNCWord> ncWordList = new List<CNCWord>();
            for (int i = startLineId; i <= endLineId; i++)
            {
                ncWordList.AddRange(SeparateToWords(nCCode[i], ref errMsg));
            }
            return ncWordList;
        }

        public List<CNCWord> BuildNCWordList(string nCCode, ref string errMsg)
        {
            return SeparateToWords(nCCode, ref errMsg);
        }

        /// <summary>
        /// Reads only lines whose bracket-stripped text starts with startTag. Tag lines containing
        /// '=' go through SplitLine, e.g. (&lt;Pos X="1" Y="2"&gt;) with startTag Pos gives Pos
        /// under the OpParams.Oper key plus X/1 and Y/2 in key order; other matching lines go
        /// through SeparateToWords.
        /// </summary>
        public List<CNCWord> BuildNCWordList(List<string> nCCode, int startLineId, int endLineId, string startTag, ref string errMsg)
        {
            List<CNCWord> ncWordList = new List<CNCWord>();
            for (int i = startLineId; i <= endLineId; i++)
            {
                if (RemoveBrackets(nCCode[i]).StartsWith(startTag))
                {
                    // The tag test runs before stripping, since RemoveBrackets removes the markers
                    // it checks.
                    bool isTag = IsThisLinemyVELRETORTag(nCCode[i]);
                    // The stripped text is written back into the caller's list, so nCCode is
                    // changed by this call.
                    nCCode[i] = RemoveBrackets(nCCode[i]);
                    if (nCCode[i].Contains('=') && isTag)
                    {
                        foreach (KeyValuePair<string, string> addrVal in SplitLine(RemoveBrackets(nCCode[i])))
                        {
                            CNCWord newWord = new CNCWord();
                            newWord.Address = addrVal.Key;
                            newWord.Value = addrVal.Value;
                            ncWordList.Add(newWord);
                        }
                    }
                    else
                    {
                        ncWordList.AddRange(SeparateToWords(nCCode[i], ref errMsg));
                    }
                }
            }
            return ncWordList;
        }

        /// <summary>
        /// Removes every leading I, so IX and IIX both become X.
        /// </summary>
        public string RemoveIncrementFromStart(string text)
        {
            if (text.StartsWith('I'.ToString()))
                text = text.TrimStart('I');
            return text;
        }

        /// <summary>
        /// Values pass through DotToComma before parsing. A lone "." or "-" value is skipped
        /// without an entry; a repeated address or any other unparseable value, including an empty
        /// one, makes the whole result null. Example: X 1.5, Y -, Z 2 gives X=1.5 and Z=2, while a
        /// further X 3 gives null.
        /// </summary>
        public SortedList<string, double> GetNCWordsSortedList(List<CNCWord> ncWordList)
        {
            SortedList<string, double> ncWordValues = new SortedList<string, double>();
            for (int i = 0; i < ncWordList.Count; i++)
            {
                if (!ncWordValues.ContainsKey(ncWordList[i].Address))
                {
                    double tmpDouble = 0.0;
                    string strValue = DotToComma(ncWordList[i].Value);
                    if (ToDoubleFromString(strValue, ref tmpDouble))
                        ncWordValues.Add(ncWordList[i].Address, tmpDouble);
                    else
                        if (strValue != "." && strValue != "-")
                        return null;
                }
                else
                    return null;
            }
            return ncWordValues;
        }
        /// <summary>
        /// Same rules as GetNCWordsSortedList, filling a new Default-type ContourLine, with null
        /// for a repeated address or bad value.
        /// </summary>
        public ContourPanelInputlistItem.ContourLine GetNCWordsContourLine(List<CNCWord> ncWordList)
        {
            ContourPanelInputlistItem.ContourLine retCodeLine = new ContourPanelInputlistItem.ContourLine(new SortedList<string, double>(), ContourPanelInputlistItem.ContourLine.LineType.Default); ;
            for (int i = 0; i < ncWordList.Count; i++)
            {
                if (!retCodeLine.CurrentContour.ContainsKey(ncWordList[i].Address))
                {
                    double tmpDouble = 0.0;
                    string strValue = DotToComma(ncWordList[i].Value);
                    if (ToDoubleFromString(strValue, ref tmpDouble))
                        retCodeLine.CurrentContour.Add(ncWordList[i].Address, tmpDouble);
                    else
                        if (strValue != "." && strValue != "-")
                        return null;
                }
                else
                    return null;
            }
            return retCodeLine;
        }
        /// <summary>
        /// Each item's GetPosVal text is parsed with its own errMsg; items whose parse reports an
        /// error are left out, so the result can be shorter than the input.
        /// </summary>
        public List<ContourPanelInputlistItem.ContourLine> GetStringListContourLine(List<PatternPositions> ncWordList)
        {
            List<ContourPanelInputlistItem.ContourLine> retCodeLine = new List<ContourPanelInputlistItem.ContourLine>();
            for (int i = 0; i < ncWordList.Count; i++)
            {
                string errMsg = "";
                SortedList<string, double> posValuesAddressSorted = GetNCWordsSortedList(BuildNCWordList(ncWordList[i].GetPosVal(), ref errMsg));
                if (errMsg == "")
                {
                    ContourPanelInputlistItem.ContourLine currentLine = new ContourPanelInputlistItem.ContourLine(posValuesAddressSorted, ContourPanelInputlistItem.ContourLine.LineType.Default);
                    retCodeLine.Add(currentLine);
                }
            }
            return retCodeLine;
        }
        /// <summary>
        /// Keeps values as unparsed text; a repeated address returns null.
        /// </summary>
        public SortedList<string, string> GetNCWordsSortedListString(List<CNCWord> ncWordList)
        {
            SortedList<string, string> ncWordValues = new SortedList<string, string>();
            for (int i = 0; i < ncWordList.Count; i++)
            {
                if (!ncWordValues.ContainsKey(ncWordList[i].Address))
                    ncWordValues.Add(ncWordList[i].Address, ncWordList[i].Value);
                else
                    return null;
            }
            return ncWordValues;
        }

        /// <summary>
        /// Both indexes are inclusive and the first line whose stripped text starts with startTag
        /// wins; when none matches, tagLineId keeps the caller's value, which then marks not found.
        /// </summary>
        public void GetTagLineId(List<string> nCCode, int startLineId, int endLineId, string startTag, ref int tagLineId)
        {
            for (int i = startLineId; i <= endLineId; i++)
            {
                if (RemoveBrackets(nCCode[i]).StartsWith(startTag))
                {
                    tagLineId = i;
                    break;
                }
            }

        }


        /// <summary>
        /// Turns every comma into a dot, e.g. 1,5 becomes 1.5.
        /// </summary>
        public string CommaToDot(string Text)
        {
            return Text.Replace(",", ".");
        }

        /// <summary>
        /// Rounds to three decimals, formats with the current culture and turns a comma separator
        /// into a dot, so 1.23456 gives 1.235 in either a dot or comma culture.
        /// </summary>
        public string CommaToDot(double Coordinate)
        {
            return Convert.ToString(Rounder(Coordinate)).Replace(",", ".");
        }

        /// <summary>
        /// Swaps '.' for nfi's decimal separator so the text matches the parser that uses the same
        /// nfi; for a freshly built NumberFormatInfo that separator is '.' itself.
        /// </summary>
        public string DotToComma(string Text)
        {
            return Text.Replace(".", nfi.NumberDecimalSeparator);
        }

        /// <summary>
        /// Math.Round without a mode rounds midpoints to even; three decimals is the precision used
        /// for comparison and output throughout the class.
        /// </summary>
        public double Rounder(double unRounded)
        {
            return Math.Round(unRounded, 3);
        }
        public double Rounder(double unRounded, int i)
        {
            return Math.Round(unRounded, i);
        }

        /// <summary>
        /// Compares after rounding to three decimals: 1.0001 and 1.0004 both become 1.0 and match,
        /// while 1.0004 and 1.0006 become 1.0 and 1.001 and do not.
        /// </summary>
        public bool IsTheSameDoubles(double a, double b)
        {
            if (Rounder(a) == Rounder(b))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Throws FormatException for text that does not parse under nfi; the ref overload below
        /// reports failure instead.
        /// </summary>
        public double ToDoubleFromString(string value)
        {
            return Convert.ToDouble(value, nfi);
        }
        public double ToDoubleFromInt(int value)
        {
            return Convert.ToDouble(value, nfi);
        }
        /// <summary>
        /// False, with converted left unchanged, for an empty string or text that fails to parse;
        /// null also gives false because the exception from Length is caught.
        /// </summary>
        public bool ToDoubleFromString(string iInputText, ref double converted)
        {

            bool retVal = false;
            try
            {
                if (iInputText.Length > 0)
                {

                    converted = Convert.ToDouble(iInputText, nfi);
                    retVal = true;
                }
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }
        /// <summary>
        /// Reports failure instead of throwing; text such as 1.5 fails because Convert.ToInt32
        /// needs an integer string.
        /// </summary>
        public bool ToIntFromString(string iInputText, ref int converted)
        {
            bool retVal = true;
            try
            {
                converted = Convert.ToInt32(iInputText, nfi);
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }
        public int ToIntFromString(string value)
        {
            return Convert.ToInt32(value, nfi);
        }
        /// <summary>
        /// Convert.ToInt32 rounds to nearest with midpoints to even, so 2.5 gives 2 and 3.5 gives
        /// 4; values outside the Int32 range throw OverflowException.
        /// </summary>
        public int ToIntFromDouble(double fi2)
        {
            return Convert.ToInt32(fi2, nfi);
        }

        /// <summary>
        /// Each word is preceded by a space, so a non-empty result starts with one.
        /// </summary>
        public string JoinNCWord(List<CNCWord> inputWordList)
        {
            string retLine = "";
            for (int i = 0; i < inputWordList.Count; i++)
            {
                retLine += " " + inputWordList[i].NCWord;
            }
            return retLine;
        }

        /// <summary>
        /// Writes words in key order as address plus the value rounded to three decimals with a
        /// dot, e.g. X 1.5 and Z -2 give "X1.5 Z-2"; the trailing space is trimmed.
        /// </summary>
        public string JoinNCWord(SortedList<string, double> ncWordList)
        {
            string retLine = "";
            foreach (var word in ncWordList.Keys)
            {
                retLine += word + CommaToDot(ncWordList[word]) + " "; ;
            }
            return retLine.Trim(' ');
        }
        /// <summary>
        /// Same format as the SortedList overload, read from CurrentContour.
        /// </summary>
        public string JoinNCWord(ContourPanelInputlistItem.ContourLine ncWordList)
        {
            string retLine = "";
            foreach (var word in ncWordList.CurrentContour.Keys)
            {
                retLine += word + CommaToDot(ncWordList.CurrentContour[word]) + " "; ;
            }
            return retLine.Trim(' ');
        }
        /// <summary>
        /// One joined line per map, in list order, formatted like the single-map overload.
        /// </summary>
        public List<string> JoinNCWord(List<SortedList<string, double>> ncWordList)
        {
            List<string> retLine = new List<string>();
            foreach (var words in ncWordList)
            {
                string tmpLine = "";
                foreach (var word in words.Keys)
                {
                    tmpLine += word + CommaToDot(words[word]) + " "; ;
                }
                retLine.Add(tmpLine.Trim(' '));
            }
            return retLine;
        }
        /// <summary>
        /// One joined line per ContourLine, in list order.
        /// </summary>
        public List<string> JoinNCWord(List<ContourPanelInputlistItem.ContourLine> ncWordList)
        {
            List<string> retLine = new List<string>();
            foreach (var words in ncWordList)
            {
                string tmpLine = "";
                foreach (var word in words.CurrentContour.Keys)
                {
                    tmpLine += word + CommaToDot(words.CurrentContour[word]) + " "; ;
                }
                retLine.Add(tmpLine.Trim(' '));
            }
            return retLine;
        }
        //29.04.2011 14:13:00
        // yearDigits: the leading characters of the third part that are read as the year (the
        // macro dates give 4; the temporary licence's date check keeps its 2).
        public DateTime GetDateFromString(string dateString, char v, int yearDigits = 2)
        {
            // This fallback is returned when there are fewer than three parts or when day, month
            // or year fails to parse.
            int year = 1901;
            int month = 1;
            int day = 1;
            DateTime retDate = new DateTime(year, month, day);

            //Find date
            string[] dateArr = dateString.Split(v);
            if (dateArr.Length >= 3)
            {
                int dayInt = 0;
                int monthInt = 0;
                int yearInt = 0;
                // Only the first yearDigits characters of the third part are kept, which also
                // drops anything after the year in that part; with '.' as separator the time sits
                // there and is never read.
                if (dateArr[2].Length > yearDigits)
                    dateArr[2] = dateArr[2].Remove(yearDigits);
                string FinalYear = dateArr[2];
                if (Int32.TryParse(dateArr[0], out dayInt) && Int32.TryParse(dateArr[1], out monthInt) && Int32.TryParse(FinalYear, out yearInt))
                {
                    int hourInt = 0;
                    int minInt = 0;
                    int secInt = 0;
                    //Find time
                    if (dateArr.Length > 3)
                    {
                        // A fourth part is read as h:m:s; if any of the three fields fails to
                        // parse, all stay 0 and the time is midnight.
                        string[] timeArr = dateArr[3].Split(':');
                        if (timeArr.Length > 2)
                        {
                            int auxHourInt = 0;
                            int auxMinInt = 0;
                            int auxSecInt = 0;
                            if (Int32.TryParse(timeArr[0], out auxHourInt) && Int32.TryParse(timeArr[1], out auxMinInt) && Int32.TryParse(timeArr[2], out auxSecInt))
                            {
                                hourInt = auxHourInt;
                                minInt = auxMinInt;
                                secInt = auxSecInt;
                            }
                        }
                    }
                    // Day, month and year are not range-checked first, so a month of 13 makes the
                    // DateTime constructor throw ArgumentOutOfRangeException.
                    retDate = new DateTime(yearInt, monthInt, dayInt, hourInt, minInt, secInt);
                }
            }
            return retDate;
        }

        /// <summary>
        /// Returns Length - 1 when c is absent, the same result as c found at the last position,
        /// and -1 for an empty string.
        /// </summary>
        public int GetCharFirstIndex(string text, char c)
        {
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == c)
                    return i;
            }
            return text.Length - 1;
        }

        /// <summary>
        /// Removes only exact empty strings, not whitespace-only lines, from each inner list in
        /// place; null or empty inner lists are skipped and the outer list is returned.
        /// </summary>
        public List<List<string>> RemoveEmptyItems(List<List<string>> fullNcCodeList)
        {
            foreach (List<string> tmpNCCodeList in fullNcCodeList)
            {
                if (tmpNCCodeList != null && tmpNCCodeList.Count > 0)
                {
                    for (int i = tmpNCCodeList.Count - 1; i >= 0; i--)
                    {
                        if (tmpNCCodeList[i] == "")
                            tmpNCCodeList.RemoveAt(i);
                    }
                }
            }
            return fullNcCodeList;
        }

        /// <summary>
        /// Same in-place removal for one list; a null list is returned as null.
        /// </summary>
        public List<string> RemoveEmptyItems(List<string> ncCodeList)
        {
            if (ncCodeList != null && ncCodeList.Count > 0)
            {
                for (int i = ncCodeList.Count - 1; i >= 0; i--)
                {
                    if (ncCodeList[i] == "")
                        ncCodeList.RemoveAt(i);
                }
            }
            return ncCodeList;
        }
        /// <summary>
        /// Produces, e.g., (&lt;Op Id="3" Name="x"&gt;), which IsThisLinemyVELRETORTag accepts and
        /// SplitLine reads back after RemoveBrackets.
        /// </summary>
        public string CreateStartTag(string iStringToTagged, string iId, string iName)
        {
            return "(<" + iStringToTagged + " Id=\"" + iId + "\"" + " Name=\"" + iName + "\">)"; ;
        }

        public string CreateStartTag(string iStringToTagged)
        {
            return "(<" + iStringToTagged + ">)";
        }
        /// <summary>
        /// RemoveBrackets reduces (&lt;/x&gt;) to /x, the form CheckEndTag and
        /// GetStartEndLineTagsId compare against.
        /// </summary>
        public string CreateEndTag(string iStringToTagged)
        {
            return "(</" + iStringToTagged + ">)";
        }

        /// <summary>
        /// Each parameter ends with a space, so concatenated parameters are already separated, e.g.
        /// X="1.5" Y="2" .
        /// </summary>
        public string CreateParam(string address, string value)
        {
            return address + "=\"" + value + "\" ";
        }
        /// <summary>
        /// Compares parts left to right as numbers: the first unequal pair decides, true when the
        /// file's part is smaller and false when larger, and equal arrays give true. Example: 1,2,9
        /// against 1,3,0 gives true at the second part; 1,4 against 1,3 gives false. Arrays of
        /// different length give false, and pairs that fail to parse are skipped.
        /// </summary>
        public bool IsFirstOlderOrSame(string[] fileArr, string[] myArr)
        {
            //suppose that it's equal
            bool fileArrIsOlder = true;
            if (fileArr.Length != myArr.Length)
                fileArrIsOlder = false;
            else
                for (int i = 0; i < fileArr.Length; i++)
                {
                    double intFile = 0;
                    double mySD = 0;
                    if (ToDoubleFromString(fileArr[i], ref intFile) && ToDoubleFromString(myArr[i], ref mySD))
                    {
                        if (intFile > mySD)
                        {
                            fileArrIsOlder = false;
                            break;
                        }
                        else
                            if (intFile < mySD)
                            break;
                    }
                }
            return fileArrIsOlder;
        }

        public string BracketThis(string iText)
        {
            return "[ " + iText + " ]";
        }
        #region CutDepth Functions
        /// <summary>
        /// Levels step from start toward end by cutDepth, excluding start and always ending with
        /// end, as three-decimal dot strings. Example: 0, -5, 2 gives -2, -4, -5; 0, 5, 2 gives 2,
        /// 4, 5; equal start and end give only end. Inputs may use commas; non-numeric text throws
        /// FormatException.
        /// </summary>
        public List<string> CutDepthList(string start, string end, string cutDepth)
        {
            List<string> retList = new List<string>();
            double iStart = Rounder(ToDoubleFromString(CommaToDot(start)));
            double iEnd = Rounder(ToDoubleFromString(CommaToDot(end)));
            double iCutDepth = Rounder(ToDoubleFromString(CommaToDot(cutDepth)));

            if (iStart > iEnd)
            {
                double tmpStart = iStart;
                // The next level is rounded before comparing, so a step that lands on end within
                // rounding noise is not listed in addition to end.
                while (Rounder(tmpStart - iCutDepth) > iEnd)
                {
                    tmpStart -= iCutDepth;
                    retList.Add(CommaToDot(tmpStart));
                }
            }
            else
            {
                double tmpStart = iStart;
                while (Rounder(tmpStart + iCutDepth) < iEnd)
                {
                    tmpStart += iCutDepth;
                    retList.Add(CommaToDot(tmpStart));
                }
            }
            retList.Add(CommaToDot(iEnd));
            return retList;
        }

        /// <summary>
        /// Steps downward only: 10, 4, 3 gives 7 then 4, since 7 - 3 rounds to 4, which is not
        /// above 4; when start is not above end only end is returned.
        /// </summary>
        public List<double> CutDepthList(double start, double end, double cutDepth)
        {
            List<double> retList = new List<double>();
            double iCutDepth = cutDepth;
            double tmpStart = start;
            while (Rounder(tmpStart - iCutDepth) > end)
            {
                tmpStart -= iCutDepth;
                retList.Add(tmpStart);
            }
            retList.Add(end);
            return retList;
        }

        /// <summary>
        /// Method CutWidthList
        /// Creates the cutting list in 'radios'
        /// </summary>
        public List<string> CutWidthList(string diameter, string width, double cutWidth)
        {
            List<string> retList = new List<string>();

            double iDiameter = Rounder(ToDoubleFromString(CommaToDot(diameter))); ;
            // Half the width is used and compared with the full diameter. Example: diameter 10,
            // width 40, step 6 gives half width 20 and outer value 15, then 9 inserted before it;
            // 3 is below 5, so the list is 9, 15. Width 16 returns only 8 - 5 = 3.
            double iWidth = Rounder(ToDoubleFromString(CommaToDot(width))) / 2;
            double iRadialCutWidth = Rounder(cutWidth);
            if (iWidth > iDiameter)
            {
                retList.Add(CommaToDot(iWidth - iDiameter / 2));
                double tmpWidth = iWidth - iDiameter / 2;
                //cutting...
                while (tmpWidth - iRadialCutWidth >= iDiameter / 2)
                {
                    tmpWidth -= iRadialCutWidth;
                    retList.Insert(0, CommaToDot(tmpWidth));
                }
            }
            else
            {
                retList.Add(CommaToDot(iWidth - iDiameter / 2));
            }
            return retList;
        }
        /// <summary>
        /// Uses the full width and steps down to minus half the diameter. Example: diameter 10,
        /// width 20, step 6 gives 15, 9, 3, -3 and stops before -9; front insertion returns -3, 3,
        /// 9, 15.
        /// </summary>
        public List<string> RadialCutWidthList(string diameter, string width, double cutWidth)
        {
            List<string> retList = new List<string>();

            double iDiameter = Rounder(ToDoubleFromString(CommaToDot(diameter)));
            double iWidth = Rounder(ToDoubleFromString(CommaToDot(width)));
            double iRadialCutWidth = Rounder(cutWidth);
            if (iWidth > iRadialCutWidth)
            {
                retList.Add(CommaToDot(iWidth - iDiameter / 2));
                double tmpWidth = iWidth - iDiameter / 2;
                //cutting...
                while (tmpWidth - iRadialCutWidth >= -(iDiameter / 2))
                {
                    tmpWidth -= iRadialCutWidth;
                    retList.Insert(0, CommaToDot(tmpWidth));
                }
            }
            else
            {
                retList.Add(CommaToDot(iWidth - iDiameter / 2));
            }
            return retList;
        }
        #endregion

        /// <summary>
        /// Doubles the value under secondAxis in every line that has it, in place, e.g. 12.5
        /// becomes 25; a second call multiplies by four.
        /// </summary>
        public void AxisToDiameter(string secondAxis, List<ContourPanelInputlistItem.ContourLine> fullNCSorted)
        {
            for (int i = 0; i < fullNCSorted.Count; i++)
            {
                if (fullNCSorted[i].CurrentContour.ContainsKey(secondAxis))
                {
                    fullNCSorted[i].CurrentContour[secondAxis] *= 2;
                }
            }
        }

        /// <summary>
        /// Value of the first word with that address, or an empty string when none matches, which
        /// looks the same as a match with an empty value.
        /// </summary>
        public string GetThisNCWordVal(string ncAddress, List<CNCWord> firstPosList)
        {
            string retVal = "";
            foreach (CNCWord firstWord in firstPosList)
            {
                if (ncAddress == firstWord.Address)
                {
                    retVal = firstWord.Value;
                    break;
                }
            }
            return retVal;
        }
        public System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();

    }
}
