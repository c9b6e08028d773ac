/*
 * Copies contour and NC word lists so callers can change a copy without touching the source, and
 * converts between contour lines keyed by address letter and RALNERIO.NC_input records.
 * ToObjectList and ToObjectListPanel turn each nested contour into NC_input lists by picking out
 * G, the two plane axes named by AxesSpindles, and the I/J/K words. ToContourLineList and
 * ToContourLineListPanel go the other way through ToStringDoubleList, which reads every public
 * property of each NC_input by reflection into a sorted address-to-value map. No method keeps
 * state between calls.
 */
using System.Collections.Generic;
using TelmeDor;
using SELRADOR.SubOpData;

namespace SELRADOR.MachinePostProc
{
    /// <summary>
    /// Has no fields; each method builds new lists and only reads its input.
    /// </summary>
    class ListClone
    {
        /// <summary>
        /// Creates a clone of a list read from NC-code contour block 
        /// </summary>
        public List<SubOpData.ContourPanelInputlistItem.ContourLine> GetListClonePanel(List<SubOpData.ContourPanelInputlistItem.ContourLine> convertedPocketNCCodeList)
        {
            List<SubOpData.ContourPanelInputlistItem.ContourLine> clonedList = new List<SubOpData.ContourPanelInputlistItem.ContourLine>();

            foreach (SubOpData.ContourPanelInputlistItem.ContourLine tmpLine in convertedPocketNCCodeList)
            {
                // The copy always gets LineType.Default and a fresh SortedList, so only the
                // address/value pairs are carried over, not the source line's type.
                SubOpData.ContourPanelInputlistItem.ContourLine tmpCloneLine = new SubOpData.ContourPanelInputlistItem.ContourLine(new SortedList<string, double>(), SubOpData.ContourPanelInputlistItem.ContourLine.LineType.Default);

                // Values are doubles, so copying each pair gives a map independent of the source;
                // keys come out in the same sorted order.
                foreach (string s in tmpLine.CurrentContour.Keys)
                    tmpCloneLine.CurrentContour.Add(s, tmpLine.CurrentContour[s]);

                clonedList.Add(tmpCloneLine);
            }

            return clonedList;

        }

        /// <summary>
        /// Gives the same result as GetListClonePanel, including the reset to LineType.Default.
        /// </summary>
        public List<SubOpData.ContourPanelInputlistItem.ContourLine> GetListClone(List<SubOpData.ContourPanelInputlistItem.ContourLine> convertedPocketNCCodeList)
        {
            List<SubOpData.ContourPanelInputlistItem.ContourLine> clonedList = new List<SubOpData.ContourPanelInputlistItem.ContourLine>();

            foreach (SubOpData.ContourPanelInputlistItem.ContourLine tmpLine in convertedPocketNCCodeList)
            {
                SubOpData.ContourPanelInputlistItem.ContourLine tmpCloneLine = new SubOpData.ContourPanelInputlistItem.ContourLine(new SortedList<string, double>(),SubOpData.ContourPanelInputlistItem.ContourLine.LineType.Default );

                foreach (string s in tmpLine.CurrentContour.Keys)
                    tmpCloneLine.CurrentContour.Add(s, tmpLine.CurrentContour[s]);

                clonedList.Add(tmpCloneLine);
            }

            return clonedList;

        }

        /// <summary>
        /// Creates a new CNCWord with Address and Value copied for each word, so both the list and
        /// the word objects are new; an empty input gives an empty list.
        /// </summary>
        public List<CNCWord> GetListClone(List<CNCWord> convertedPocketNCCodeList)
        {
            List<CNCWord> clonedList = new List<CNCWord>();

            foreach (CNCWord tmpWord in convertedPocketNCCodeList)
            {
                clonedList.Add(new CNCWord()
                {
                    Address = tmpWord.Address,
                    Value = tmpWord.Value
                });
            }

            return clonedList;

        }

        /// <summary>
        /// Add cannot meet a duplicate here because the source keys are already unique.
        /// </summary>
        public SortedList<string, double> GetListClone(SortedList<string, double> convertedPocketNCCodeList)
        {
            SortedList<string, double> clonedList = new SortedList<string, double>();

            foreach (string tmpLine in convertedPocketNCCodeList.Keys)
            {
                clonedList.Add(tmpLine, convertedPocketNCCodeList[tmpLine]);
            }

            return clonedList;

        }

        /// <summary>
        /// A null list makes the foreach throw NullReferenceException.
        /// </summary>
        public List<int> GetListClone(List<int> intList)
        {
            List<int> clone = new List<int>();

            foreach (int item in intList)
            {
                clone.Add(item);
            }

            return clone;
        }

        /// <summary>
        /// Keeps the nesting: each inner contour list becomes one NC_input list at the same
        /// position, one record per contour line.
        /// </summary>
        public List<List<RALNERIO.NC_input>> ToObjectListPanel(List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> contour, AxesSpindles iAxes)
        {
            List<List<RALNERIO.NC_input>> tmpK = new List<List<RALNERIO.NC_input>>();
      
            // If anything throws, the exception is passed on to the caller.
            try
            {
                for (int pp = 0; pp < contour.Count; pp++)
                {
                    List<SubOpData.ContourPanelInputlistItem.ContourLine> convertedPocketNCCodeList = contour[pp];

                    List<RALNERIO.NC_input> ncInp = new List<RALNERIO.NC_input>();

                    for (int i = 0; i < convertedPocketNCCodeList.Count; i++)
                    {
                        // A word missing from the line leaves its slot at 0.0, so a line without G
                        // is passed on as G0.
                        double tmpG = 0.0;
                        double tmpAx1 = 0.0;
                        double tmpAx2 = 0.0;
                        double tmpI = 0.0;
                        double tmpJ = 0.0;

                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey("G"))
                            tmpG = convertedPocketNCCodeList[i].CurrentContour["G"];

                        // The axis keys come from AxesSpindles; e.g. with FirstAxis "X" and
                        // SecondAxis "Z", a line {G:1, X:10, Z:-5} gives NC_input(1, 10, -5, 0,
                        // 0).
                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey(iAxes.FirstAxis))
                            tmpAx1 = convertedPocketNCCodeList[i].CurrentContour[iAxes.FirstAxis];

                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey(iAxes.SecondAxis))
                            tmpAx2 = convertedPocketNCCodeList[i].CurrentContour[iAxes.SecondAxis];

                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey("I"))
                            tmpI = convertedPocketNCCodeList[i].CurrentContour["I"];

                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey("J"))
                            tmpJ = convertedPocketNCCodeList[i].CurrentContour["J"];

                        // K is read after J into the same variable, so when both are present K
                        // wins: {I:2, J:3, K:4} gives I 2 and a fifth argument of 4.
                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey("K"))
                            tmpJ = convertedPocketNCCodeList[i].CurrentContour["K"];


                        // Convert.ToInt32 rounds to the nearest integer with ties to even, so a G
                        // of 2.5 becomes 2 rather than throwing.
                        ncInp.Add(new RALNERIO.NC_input(System.Convert.ToInt32(tmpG),tmpAx1,tmpAx2,tmpI,tmpJ));

                    }
                    tmpK.Add(ncInp);
                }
            }
            catch (System.Exception) { throw; }
            return tmpK;
        }

        /// <summary>
        /// Uses the same mapping as ToObjectListPanel. A missing key gives 0.0, and an exception
        /// is passed on to the caller.
        /// </summary>
        public List<List<RALNERIO.NC_input>> ToObjectList(List<List<SubOpData.ContourPanelInputlistItem.ContourLine>> contour, AxesSpindles iAxes)
        {
            List<List<RALNERIO.NC_input>> tmpK = new List<List<RALNERIO.NC_input>>();

              try
            {
                for (int pp = 0; pp < contour.Count; pp++)
                {
                    List<SubOpData.ContourPanelInputlistItem.ContourLine> convertedPocketNCCodeList = contour[pp];

                    List<RALNERIO.NC_input> ncInp = new List<RALNERIO.NC_input>();

                    for (int i = 0; i < convertedPocketNCCodeList.Count; i++)
                    {
                        double tmpG = 0.0;
                        double tmpAx1 = 0.0;
                        double tmpAx2 = 0.0;
                        double tmpI = 0.0;
                        double tmpJ = 0.0;

                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey("G"))
                            tmpG = convertedPocketNCCodeList[i].CurrentContour["G"];

                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey(iAxes.FirstAxis))
                            tmpAx1 = convertedPocketNCCodeList[i].CurrentContour[iAxes.FirstAxis];

                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey(iAxes.SecondAxis))
                            tmpAx2 = convertedPocketNCCodeList[i].CurrentContour[iAxes.SecondAxis];

                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey("I"))
                            tmpI = convertedPocketNCCodeList[i].CurrentContour["I"];

                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey("J"))
                            tmpJ = convertedPocketNCCodeList[i].CurrentContour["J"];

                        if (convertedPocketNCCodeList[i].CurrentContour.ContainsKey("K"))
                            tmpJ = convertedPocketNCCodeList[i].CurrentContour["K"];


                        ncInp.Add(new RALNERIO.NC_input(System.Convert.ToInt32(tmpG), tmpAx1, tmpAx2, tmpI, tmpJ));

                    }
                    tmpK.Add(ncInp);
                }
            }
            catch (System.Exception) { throw; }
            return tmpK;
        }

        /// <summary>
        /// Each property value is converted to double; G passes through Convert.ToInt32 first, so a
        /// fractional G is rounded before it is stored. Any exception makes the method return null
        /// instead of a partial list, while an empty input returns an empty list.
        /// </summary>
        public List<SortedList<string, double>> ToStringDoubleList(List<RALNERIO.NC_input> convertedPocketNCCodeList)
        {
            NCCodeRader rad = new NCCodeRader();
             
            List<SortedList<string, double>> tmpRet = new List<SortedList<string, double>>();

            try
            {
                for (int j = 0; j < convertedPocketNCCodeList.Count; j++)
                {
                    List<SortedList<string, double>> tmpL = new List<SortedList<string, double>>();

                    List<RALNERIO.NC_input> ncInp = convertedPocketNCCodeList;

                    for (int i = 0; i < ncInp.Count; i++)
                    {
                        RALNERIO.NC_input ss = ncInp[i];

                        // The keys are whatever public properties NC_input exposes, so a property
                        // added to that type becomes a key in every map.
                        System.Reflection.PropertyInfo[] tmpIN = ss.GetType().GetProperties();

                        SortedList<string, double> tmpinfo = new SortedList<string, double>();

                        for (int j2 = 0; j2 < tmpIN.Length; j2++)
                        {
                            string pn = tmpIN[j2].Name;

                            object o = ss.GetType().GetProperty(pn).GetValue(ss, null);

                            if (pn == "G")
                            {
                                int pid = System.Convert.ToInt32(o);

                                tmpinfo.Add(pn, pid);
                            }
                            else
                            {
                                double pidd = System.Convert.ToDouble(o);
                                tmpinfo.Add(pn, pidd);
                            }

                        }
                        tmpL.Add(tmpinfo);

                    }
                    tmpRet = tmpL;
                }

                return tmpRet;

            }
            catch (System.Exception) { }
            return null;
        }

        /// <summary>
        /// A null from ToStringDoubleList gives an empty list, so a conversion failure looks the
        /// same as empty input to the caller; each map becomes a ContourLine of LineType.Default.
        /// </summary>
        public List<SubOpData.ContourPanelInputlistItem.ContourLine> ToContourLineListPanel(List<RALNERIO.NC_input> convertedPocketNCCodeList)
        {
            List<SortedList<string, double>> tmpList =  ToStringDoubleList(convertedPocketNCCodeList);

            List<SubOpData.ContourPanelInputlistItem.ContourLine> parts = new List<SubOpData.ContourPanelInputlistItem.ContourLine>();
         

            if (tmpList != null)
            {
                for (int j = 0; j < tmpList.Count; j++)
                {
                    parts.Add(new SubOpData.ContourPanelInputlistItem.ContourLine(tmpList[j], SubOpData.ContourPanelInputlistItem.ContourLine.LineType.Default));
                }
            }

            return parts;
        }

        /// <summary>
        /// Same conversion as ToContourLineListPanel, with the same empty result on failure.
        /// </summary>
        public List<SubOpData.ContourPanelInputlistItem.ContourLine> ToContourLineList(List<RALNERIO.NC_input> convertedPocketNCCodeList)
        {
            List<SortedList<string, double>> tmpList = ToStringDoubleList(convertedPocketNCCodeList);

            List<SubOpData.ContourPanelInputlistItem.ContourLine> parts = new List<SubOpData.ContourPanelInputlistItem.ContourLine>();


            if (tmpList != null)
            {
                for (int j = 0; j < tmpList.Count; j++)
                {
                    parts.Add(new SubOpData.ContourPanelInputlistItem.ContourLine(tmpList[j],SubOpData.ContourPanelInputlistItem.ContourLine.LineType.Default ));
                }
            }

            return parts;
        }
    }
}
