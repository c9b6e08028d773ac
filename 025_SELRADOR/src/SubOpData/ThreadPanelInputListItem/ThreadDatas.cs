/*
 * Supplies the thread-type and thread-size choices for the threading panel, and looks up the
 * dimensions of a chosen size in the standard tables exposed by CalraDor.G76Form. GetThreadTypes
 * gives the type list, and each entry's second string is an EAddresses name. GetThreadStandards
 * takes one of those names and lists the sizes in the matching table. GetStandardThreadValues
 * takes the same type name plus a size name and returns that row's values, keyed by EThreadValues
 * names. The type string is therefore the link between the three calls, and it must match an enum
 * name exactly, including case.
 */
using SELRADOR.InputData;
using System.Collections.Generic;
using System.Linq;

namespace SELRADOR.SubOpData.ThreadPanelInputListItem
{
    class ThreadDatas
    {
        /// <summary>
        /// Members WhitWorth through BSPP act as table selectors. Their ToString text is both the
        /// second string of each type entry and the string the two lookups compare against, so
        /// renaming a member changes both sides at once.
        /// </summary>
        public enum EAddresses { InSideOutSide, ThreadType, Standard, WhitWorth, WhitWorthFine, Metric, MetricFine, UNC, UNF, UNEF, BSPP };
        /// <summary>
        /// These are the keys of the list returned by GetStandardThreadValues. On a match,
        /// NominalSize, Pitch, MaleMinorDiam, MaleDepth and DrillDiam are always filled, and
        /// FemaleMinorDiam only for metric and UN tables. MajorDia and TPI are never filled here,
        /// so reading an absent key through the SortedList indexer throws.
        /// </summary>
        public enum EThreadValues{NominalSize,MajorDia,Pitch,TPI,MaleMinorDiam,FemaleMinorDiam,DrillDiam,MaleDepth}

        SELRADOR.MachinePostProc.NCCodeRader Reader = new SELRADOR.MachinePostProc.NCCodeRader();

        /// <summary>
        /// There is one reference per standard table, taken from G76Form when the object is built.
        /// The two Whitworth tables share one row type, the two metric tables another, and UNC, UNF
        /// and UNEF a third, which is why those lookup branches read the same fields.
        /// </summary>
        CalraDor.ThreadDataW[] tW = CalraDor.G76Form.WithWorth;
        CalraDor.ThreadDataW[] tWF = CalraDor.G76Form.WithWorthFine;
        CalraDor.ThreadDataM[] tM = CalraDor.G76Form.Metric;
        CalraDor.ThreadDataM[] tMF = CalraDor.G76Form.MetricFine;
        CalraDor.ThreadDataUNC[] tU = CalraDor.G76Form.UNC;
        CalraDor.ThreadDataUNC[] tUNF = CalraDor.G76Form.UNF;
        CalraDor.ThreadDataUNC[] tUNEF = CalraDor.G76Form.UNEF;
        CalraDor.ThreadDataBSPP[] tBSPP = CalraDor.G76Form.BSPP;

        /// <summary>
        /// Builds a new array on every call: a leading blank entry labelled None, then eight thread
        /// types. The second argument of each entry is the EAddresses name that the lookups compare
        /// with; for the two Whitworth entries the first argument is spelled differently from it.
        /// The tooltip ends with the profile angle, 55° for the Whitworth and BSPP types and 60°
        /// for the rest.
        /// </summary>
        public object GetThreadTypes()
        {
            return new ComboListItemBase[]
            {
                new ComboListItemBase("", "", true, "None", ""),
                new ComboListItemBase("Whitworth", EAddresses.WhitWorth.ToString(), true, "WithWorth", lorleToLang.Thread_Whitworth + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 55°"),
                new ComboListItemBase("WhitworthFine", EAddresses.WhitWorthFine.ToString(), true, "WithWorthFine", lorleToLang.Thread_WhitworthFine + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 55°"),
                
                new ComboListItemBase(EAddresses.Metric.ToString(), EAddresses.Metric.ToString(), true, "Metric", lorleToLang.Thread_Metric + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 60°"),
                new ComboListItemBase(EAddresses.MetricFine.ToString(), EAddresses.MetricFine.ToString(), true, "MetricFine", lorleToLang.Thread_MetricFine + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 60°"),
                new ComboListItemBase(EAddresses.UNC.ToString(),EAddresses.UNC.ToString(), true, "UNC", lorleToLang.Thread_UNC + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 60°"), 
                new ComboListItemBase(EAddresses.UNF.ToString(),EAddresses.UNF.ToString(), true, "UNF", lorleToLang.Thread_UNF + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 60°"),
                new ComboListItemBase(EAddresses.UNEF.ToString(),EAddresses.UNEF.ToString(), true, "UNEF", lorleToLang.Thread_UNEF + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 60°"),
                
                new ComboListItemBase(EAddresses.BSPP.ToString(), EAddresses.BSPP.ToString(), true, "BSPP", lorleToLang.Thread_BSPP + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 55°")
                 
            };
        }

        /// <summary>
        /// Branches are tested in order with ordinal, case-sensitive string equality, so an unknown
        /// name, a different case or null matches none and yields an empty array. Each size entry
        /// uses the row name for both leading strings, and that is the name GetStandardThreadValues
        /// later matches.
        /// </summary>
        public object GetThreadStandards(string iThreadType)
        {
            List<ComboListItemBase> CIBs = new List<ComboListItemBase>();
            if (iThreadType == EAddresses.WhitWorth.ToString())
            {
                foreach (CalraDor.ThreadDataW w in tW)
                {
                    // Size entries pass false as the third argument where the type entries pass
                    // true, and they repeat their type's tooltip, so each size also shows its
                    // profile angle.
                    CIBs.Add(new ComboListItemBase(w.name, w.name, false, "WithWorth", lorleToLang.Thread_Whitworth + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 55°"));
                }
            }
            else if (iThreadType == EAddresses.WhitWorthFine.ToString())
            {
                foreach (CalraDor.ThreadDataW w in tWF)
                {
                    CIBs.Add(new ComboListItemBase(w.name, w.name, false, "WithWorthFine", lorleToLang.Thread_WhitworthFine + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 55°"));
                }
            }
            else if (iThreadType == EAddresses.Metric.ToString())
            {
                foreach (CalraDor.ThreadDataM w in tM)
                {
                    CIBs.Add(new ComboListItemBase(w.name, w.name, false, "Metric", lorleToLang.Thread_Metric + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 60°"));
                }
            }
            else if (iThreadType == EAddresses.MetricFine.ToString())
            {
                foreach (CalraDor.ThreadDataM w in tMF)
                {
                    CIBs.Add(new ComboListItemBase(w.name, w.name, false, "MetricFine", lorleToLang.Thread_MetricFine + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 60°"));
                }
            }
            else if (iThreadType == EAddresses.UNC.ToString())
            {
                foreach (CalraDor.ThreadDataUNC w in tU)
                {
                    CIBs.Add(new ComboListItemBase(w.name, w.name, false, "UNC", lorleToLang.Thread_UNC + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 60°"));
                }
            }
            else if (iThreadType == EAddresses.UNF.ToString())
            {
                foreach (CalraDor.ThreadDataUNC w in tUNF)
                {
                    CIBs.Add(new ComboListItemBase(w.name, w.name, false, "UNF", lorleToLang.Thread_UNF + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 60°"));
                }
            }
            else if (iThreadType == EAddresses.UNEF.ToString())
            {
                foreach (CalraDor.ThreadDataUNC w in tUNEF)
                {
                    CIBs.Add(new ComboListItemBase(w.name, w.name, false, "UNEF", lorleToLang.Thread_UNEF + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 60°"));
                }
            }
            else if (iThreadType == EAddresses.BSPP.ToString())
            {
                foreach (CalraDor.ThreadDataBSPP w in tBSPP)
                {
                    CIBs.Add(new ComboListItemBase(w.name, w.name, false, "BSPP", lorleToLang.Thread_BSPP + "\r\n" + lorleToLang.Thread_ProfileAngle + ": 55°"));
                }
            }
            return CIBs.ToArray();
        }

        /// <summary>
        /// Scans the table chosen by iThreadType for the first row whose name equals iThreadSize
        /// and copies its values into a new SortedList. An unknown type or size gives an empty
        /// list. Whitworth and BSPP rows yield five keys; metric and UN rows add FemaleMinorDiam,
        /// for six.
        /// </summary>
        public SortedList<string, double> GetStandardThreadValues(string iThreadType, string iThreadSize, bool iInner)
        {

            SortedList<string, double> vals = new SortedList<string, double>();

            if (iThreadType == EAddresses.WhitWorth.ToString())
            {
                foreach (CalraDor.ThreadDataW w in tW)
                {
                    if (w.name == iThreadSize)
                    {
                        vals.Add(EThreadValues.NominalSize.ToString(), w.dD);
                        vals.Add(EThreadValues.Pitch.ToString(), w.P);
                        vals.Add(EThreadValues.MaleMinorDiam.ToString(), w.d1);
                        vals.Add(EThreadValues.MaleDepth.ToString(), w.h);
                        vals.Add(EThreadValues.DrillDiam.ToString(), w.CoreD);
                        // Leaving the loop after the first match matters: SortedList.Add throws
                        // ArgumentException on a key that is already present, so a second row with
                        // the same name would make the call fail.
                        break;
                    }
                }
            }
            else if (iThreadType == EAddresses.WhitWorthFine.ToString())
            {
                foreach (CalraDor.ThreadDataW w in tWF)
                {
                    if (w.name == iThreadSize)
                    {
                        vals.Add(EThreadValues.NominalSize.ToString(), w.dD);
                        vals.Add(EThreadValues.Pitch.ToString(), w.P);
                        vals.Add(EThreadValues.MaleMinorDiam.ToString(), w.d1);
                        vals.Add(EThreadValues.MaleDepth.ToString(), w.h);
                        vals.Add(EThreadValues.DrillDiam.ToString(), w.CoreD);
                        break;
                    }
                }
            }
            else if (iThreadType == EAddresses.Metric.ToString())
            {


                foreach (CalraDor.ThreadDataM w in tM)
                {
                    if (w.name == iThreadSize)
                    {
                        // Nominal size is the sum of pitch and the drill value. For example, p =
                        // 1.5 and CoreMD = 8.5 give 10.
                        vals.Add(EThreadValues.NominalSize.ToString(), w.p + w.CoreMD);
                        vals.Add(EThreadValues.Pitch.ToString(), w.p);
                        vals.Add(EThreadValues.MaleMinorDiam.ToString(), w.d3);
                        vals.Add(EThreadValues.MaleDepth.ToString(), w.t1);
                        vals.Add(EThreadValues.FemaleMinorDiam.ToString(), w.D1);
                        vals.Add(EThreadValues.DrillDiam.ToString(), w.CoreMD);
                        break;
                    }
                }
            }
            else if (iThreadType == EAddresses.MetricFine.ToString())
            {
                foreach (CalraDor.ThreadDataM w in tMF)
                {
                    if (w.name == iThreadSize)
                    {
                        vals.Add(EThreadValues.NominalSize.ToString(), w.p + w.CoreMD);
                        vals.Add(EThreadValues.Pitch.ToString(), w.p);
                        vals.Add(EThreadValues.MaleMinorDiam.ToString(), w.d3);
                        vals.Add(EThreadValues.MaleDepth.ToString(), w.t1);
                        vals.Add(EThreadValues.FemaleMinorDiam.ToString(), w.D1);
                        vals.Add(EThreadValues.DrillDiam.ToString(), w.CoreMD);
                        break;
                    }
                }
            }
            else if (iThreadType == EAddresses.UNC.ToString())
            {
                foreach (CalraDor.ThreadDataUNC w in tU)
                {
                    if (w.name == iThreadSize)
                    {
                        // The UN minor diameters come from d3 minus twice a depth: t3 for the male
                        // value and t1 for the female one. With d3 = 12.7, t3 = 0.9 and t1 = 0.8,
                        // MaleMinorDiam is 10.9 and FemaleMinorDiam is 11.1.
                        vals.Add(EThreadValues.NominalSize.ToString(), w.d3);
                        vals.Add(EThreadValues.Pitch.ToString(), w.p);
                        vals.Add(EThreadValues.MaleMinorDiam.ToString(), w.d3 - 2 * w.t3);
                        vals.Add(EThreadValues.MaleDepth.ToString(), w.t3);
                        vals.Add(EThreadValues.FemaleMinorDiam.ToString(), w.d3 - 2 * w.t1);
                        vals.Add(EThreadValues.DrillDiam.ToString(), w.CoreMD);
                        break;
                    }
                }
            }
            else if (iThreadType == EAddresses.UNF.ToString())
            {
                foreach (CalraDor.ThreadDataUNC w in tUNF)
                {
                    if (w.name == iThreadSize)
                    {
                        vals.Add(EThreadValues.NominalSize.ToString(), w.d3);
                        vals.Add(EThreadValues.Pitch.ToString(), w.p);
                        vals.Add(EThreadValues.MaleMinorDiam.ToString(), w.d3 - 2 * w.t3);
                        vals.Add(EThreadValues.MaleDepth.ToString(), w.t3);
                        vals.Add(EThreadValues.FemaleMinorDiam.ToString(), w.d3 - 2 * w.t1);
                        vals.Add(EThreadValues.DrillDiam.ToString(), w.CoreMD);
                        break;
                    }
                }
            }
            else if (iThreadType == EAddresses.UNEF.ToString())
            {
                foreach (CalraDor.ThreadDataUNC w in tUNEF)
                {
                    if (w.name == iThreadSize)
                    {
                        vals.Add(EThreadValues.NominalSize.ToString(), w.d3);
                        vals.Add(EThreadValues.Pitch.ToString(), w.p);
                        vals.Add(EThreadValues.MaleMinorDiam.ToString(), w.d3 - 2 * w.t3);
                        vals.Add(EThreadValues.MaleDepth.ToString(), w.t3);
                        vals.Add(EThreadValues.FemaleMinorDiam.ToString(), w.d3 - 2 * w.t1);
                        vals.Add(EThreadValues.DrillDiam.ToString(), w.CoreMD);
                        break;
                    }
                }
            }
            else if (iThreadType == EAddresses.BSPP.ToString())
            {
                foreach (CalraDor.ThreadDataBSPP w in tBSPP)
                {
                    if (w.name == iThreadSize)
                    {
                        // BSPP rows map the same fields as Whitworth rows, giving five keys and no
                        // FemaleMinorDiam.
                        vals.Add(EThreadValues.NominalSize.ToString(), w.dD);
                        vals.Add(EThreadValues.Pitch.ToString(), w.P);
                        vals.Add(EThreadValues.MaleMinorDiam.ToString(), w.d1);
                        vals.Add(EThreadValues.MaleDepth.ToString(), w.h);
                        vals.Add(EThreadValues.DrillDiam.ToString(), w.CoreD);
                        break;
                    }
                }
            }
            // The list is created fresh on each call, so a caller can change it without affecting
            // later lookups.
            return vals;
        }
    }
}
