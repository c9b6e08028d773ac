/*
 * Holds one contour line for the finishing panels: a sorted map from NC address keys such as "G",
 * "R" or an axis name to values, a LineType tag marking its place around approach and abandon
 * moves, and optional extra text.
 */
using System;
using System.Collections.Generic;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    public class ContourLine
    {
        #region Data
        public SortedList<string, double> CurrentContour { get; private set; }

        public enum LineType
        {
            Default,
            BeforeApproach,
            Approach,
            MidPoint,
            MidPointEnd,
            Abandon,
            AfterAbandon
        };

        public LineType LType { get; set; }
        /// <summary>
        /// Set only by the three-argument constructor; otherwise null until assigned.
        /// </summary>
        public string additionalText { get; set; }
        #endregion

        #region Constructor
        public ContourLine(SortedList<string, double> iCurrentContour, LineType iLineType)
        {
            CurrentContour = iCurrentContour;
            LType = iLineType;
        }
        public ContourLine(SortedList<string, double> iCurrentContour, LineType iLineType, String iAdditionalText)
        {
            CurrentContour = iCurrentContour;
            LType = iLineType;

            additionalText = iAdditionalText;
        }
        #endregion
    }
}
