/*
 * Turns a free-text block of coordinate lines into one pattern position per line. AddIds creates a
 * single input box for the whole block. CalculatePoints splits its text into lines and parses each
 * line into NC words keyed by address. It fills in any axis a line leaves out from the line
 * before, then joins the words back into the position string. Every position gets 0 as its second
 * value.
 */
using System;
using System.Collections.Generic;
using SELRADOR.MachinePostProc;
using SELRADOR.InputData;

namespace SELRADOR.SubOpData.Patterns
{
    class Coordinates : PatternBase
    {
        public enum Address { Coordinates }
        /// <summary>
        /// The one multi-line box whose text holds all coordinate lines; it is kept in this field
        /// as well as in InputDataList.
        /// </summary>
        InputDataTextBox coordTextbox;

        public override string TypeId
        {
            get
            {
                return "Coordinates";
            }
        }

        public override void AddIds(string firstAxis, string secondAxis, string firstRotaryAxis, string secondRotaryAxis)
        {
            coordTextbox = new InputDataTextBox(Address.Coordinates.ToString(), "", InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, true, true, "Pattern_coordinate", lorleToLang.Pattern_CoordinatesHelpText, InputDataTextBox.eValueType.All);
            InputDataList.Add(coordTextbox);
        }

        public override List<PatternPositions> CalculatePoints(List<CNCWord> inputwords, string firstAxis, string secondAxis, bool isRotating
            , SortedList<string, Axis> AxList, ref string errMsg)
        {
            var sortedCoordinates = new List<string>();
            
            // Text from every word with the Coordinates address is collected and upper-cased so
            // that axis letters match, then split at CR LF pairs; a bare LF does not start a new
            // line.
            for (var i = 0; i < inputwords.Count; i++)
            {
                if (inputwords[i].Address == Address.Coordinates.ToString())
                {
                    var theStr = inputwords[i].Value.ToUpper();
                    string[] seperator = { "\r\n" };
                    sortedCoordinates.AddRange(theStr.Split(seperator, StringSplitOptions.None));
                }
            }
            // Walking backwards lets RemoveAt drop blank lines, such as one left by a trailing
            // line break, without shifting the indexes still to be checked.
            for(var i = sortedCoordinates.Count-1;i>=0;i--)
            {
                if (sortedCoordinates[i] == "")
                    sortedCoordinates.RemoveAt(i);
            }

            var patPosList = new List<PatternPositions>();
            // With a second axis, both axes are checked on every line; with none, only the first
            // axis is checked.
            if (secondAxis != "")
            {
                var sortedNcWords = new List<List<CNCWord>>();
                var sortedNCWordDicts = new List<SortedList<string, double>>();
                for (var i = 0; i < sortedCoordinates.Count; i++)
                {
                    sortedNcWords.Add(Reader.BuildNCWordList(sortedCoordinates[i], ref errMsg));
                }
                for (var i = 0; i < sortedNcWords.Count; i++)
                {
                    sortedNCWordDicts.Add(Reader.GetNCWordsSortedList(sortedNcWords[i]));
                    // A line that names an axis neither plainly nor with the "I" suffix takes that
                    // axis value from the previous line. For example, "X10 Y5" followed by "X20"
                    // gives X20 Y5. This means the first line has to name both axes. After a line
                    // that gives the axis only with the suffix, the axis stays where that line left
                    // it: "XI5 Y0" followed by "Y10" gives XI0 Y10.
                    if (!sortedNCWordDicts[i].ContainsKey(firstAxis) && !sortedNCWordDicts[i].ContainsKey(firstAxis + "I"))
                    {
                        // Only the first line can fail this check, since every later line can fall
                        // back on its predecessor; the error returns the list while it is still
                        // empty.
                        if (i == 0)
                        {
                            errMsg = "The first coordinate line has no " + firstAxis + " value.";
                            return patPosList;
                        }
                        // The previous line has already been filled in by this loop, so a value
                        // carries on through any number of lines that leave the axis out.
                        if (sortedNCWordDicts[i - 1].ContainsKey(firstAxis))
                            sortedNCWordDicts[i].Add(firstAxis, sortedNCWordDicts[i - 1][firstAxis]);
                        else
                            sortedNCWordDicts[i].Add(firstAxis + "I", 0);
                    }
                    if (!sortedNCWordDicts[i].ContainsKey(secondAxis) && !sortedNCWordDicts[i].ContainsKey(secondAxis + "I"))
                    {
                        if (i == 0)
                        {
                            errMsg = "The first coordinate line has no " + secondAxis + " value.";
                            return patPosList;
                        }
                        if (sortedNCWordDicts[i - 1].ContainsKey(secondAxis))
                            sortedNCWordDicts[i].Add(secondAxis, sortedNCWordDicts[i - 1][secondAxis]);
                        else
                            sortedNCWordDicts[i].Add(secondAxis + "I", 0);
                    }

                    // JoinNCWord rebuilds the line from all of its words, so words other than the
                    // two axes stay in the position.
                    patPosList.Add(new PatternPositions(Reader.JoinNCWord(sortedNCWordDicts[i]), 0));
                }
            }
            else
            {
                var sortedNcWords = new List<List<CNCWord>>();
                var sortedNCWordDicts = new List<SortedList<string, double>>();
                for (var i = 0; i < sortedCoordinates.Count; i++)
                {
                    sortedNcWords.Add(Reader.BuildNCWordList(sortedCoordinates[i],ref errMsg));
                }
                for (var i = 0; i < sortedNcWords.Count; i++)
                {
                    sortedNCWordDicts.Add(Reader.GetNCWordsSortedList(sortedNcWords[i]));
                    // This branch compares the upper-cased axis name, matching the upper-cased
                    // text.
                    if (!sortedNCWordDicts[i].ContainsKey(firstAxis.ToUpper()) && !sortedNCWordDicts[i].ContainsKey(firstAxis.ToUpper() + "I"))
                    {
                        if (i == 0)
                        {
                            errMsg = "The first coordinate line has no " + firstAxis + " value.";
                            return patPosList;
                        }
                        if (sortedNCWordDicts[i - 1].ContainsKey(firstAxis.ToUpper()))
                            sortedNCWordDicts[i].Add(firstAxis.ToUpper(), sortedNCWordDicts[i - 1][firstAxis.ToUpper()]);
                        else
                            sortedNCWordDicts[i].Add(firstAxis.ToUpper() + "I", 0);
                    }
                    patPosList.Add(new PatternPositions(Reader.JoinNCWord(sortedNCWordDicts[i]), 0));
                }
            }
            
            return patPosList;
        }
    }
}
