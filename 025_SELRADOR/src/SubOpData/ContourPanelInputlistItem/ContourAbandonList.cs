/*
 * Two small holders for contour lead-out data. AbandonConstructor is an immutable record: every
 * value comes in through one of its two constructors and every setter is private, so an instance
 * never changes after it is built. ContourAbandon wraps a MachinePostProc.AxesSpindles object and
 * reads that object's first and second axis names again on each property read, so it reflects the
 * wrapped object rather than values copied at construction.
 */
using AlnoTo;

using ProgToolSolid = AlnoTo.Direct.Channel.ToolSolid;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    /// <summary>
    /// Carries the two plane axis names and numeric points for the centre, approach, abandon,
    /// before-approach and after-abandon positions, each split into first- and second-axis parts.
    /// It also carries a flag telling whether the abandon move is G0.
    /// </summary>
    public class AbandonConstructor
    {
        public double G2g3 { get; private set; }
        public string FirstAxis { get; private set; }
        public string SecondAxis { get; private set; }
        public double CenterFirstAxis { get; private set; }
        public double CenterSecondAxis { get; private set; }
        public double ApproachVal { get; private set; }
        public double G41g42Val { get; private set; }
        public double ApproachFirstAxis { get; private set; }
        public double ApproachSecondAxis { get; private set; }
        public double AbandonFirstAxis { get; private set; }
        public double AbandonSecondAxis { get; private set; }
        public double BeforeApproachFirstAxis { get; private set; }
        public double BeforeApproachSecondAxis { get; private set; }
        /// <summary>
        /// Text forms of the before-approach and after-abandon points. Only the longer constructor
        /// sets them, so instances built with the shorter one leave all four null.
        /// </summary>
        public string BeforeApproachFirstAxisStr { get; private set; }
        public string BeforeApproachSecondAxisStr { get; private set; }
        public double AfterAbandonFirstAxis { get; private set; }
        public double AfterAbandonSecondAxis { get; private set; }
        public string AfterAbandonFirstAxisStr { get; private set; }
        public string AfterAbandonSecondAxisStr { get; private set; }
        public bool AbandonIsG0 { get; private set; }

        /// <summary>
        /// Shorter overload: sets every numeric value, both axis names and the G0 flag, and leaves
        /// the four string properties null. Arguments are stored exactly as given, with no range or
        /// null checks.
        /// </summary>
        public AbandonConstructor(double iG2g3, string iFirstAxis, string iSecondAxis, double iCenterFirstAxis,double iCenterSecondAxis, double iApproachVal, double iG41g42Val, double iApproachFirstAxis, double iApproachSecondAxis, double iAbandonFirstAxis, double iAbandonSecondAxis, double iBeforeApproachFirstAxis, double iBeforeApproachSecondAxis, double iAfterAbandonFirstAxis, double iAfterAbandonSecondAxis, bool iAbandonIsG0)
        {
            G2g3 = iG2g3;
            FirstAxis = iFirstAxis;
            SecondAxis = iSecondAxis;
            CenterFirstAxis = iCenterFirstAxis;
            CenterSecondAxis = iCenterSecondAxis;
            ApproachVal = iApproachVal;
            G41g42Val = iG41g42Val;
            ApproachFirstAxis = iApproachFirstAxis;
            ApproachSecondAxis = iApproachSecondAxis;
            AbandonFirstAxis = iAbandonFirstAxis;
            AbandonSecondAxis = iAbandonSecondAxis;
            BeforeApproachFirstAxis = iBeforeApproachFirstAxis;
            BeforeApproachSecondAxis = iBeforeApproachSecondAxis;
            AfterAbandonFirstAxis = iAfterAbandonFirstAxis;
            AfterAbandonSecondAxis = iAfterAbandonSecondAxis;
            AbandonIsG0 = iAbandonIsG0;
        }
        /// <summary>
        /// Longer overload: makes the same assignments as the shorter one, then sets the four
        /// string forms in this order: before-approach first and second axis, then after-abandon
        /// first and second axis.
        /// </summary>
        public AbandonConstructor(double iG2g3, string iFirstAxis, string iSecondAxis, double iCenterFirstAxis, double iCenterSecondAxis, double iApproachVal, double iG41g42Val, double iApproachFirstAxis, double iApproachSecondAxis, double iAbandonFirstAxis, double iAbandonSecondAxis, double iBeforeApproachFirstAxis, double iBeforeApproachSecondAxis, double iAfterAbandonFirstAxis, double iAfterAbandonSecondAxis, bool iAbandonIsG0, string iBeforeApproachFirstAxisStr,string iBeforeApproachSecondAxisStr, string iAfterAbandonFirstAxisStr ,string iAfterAbandonSecondAxisStr)
        {
            G2g3 = iG2g3;
            FirstAxis = iFirstAxis;
            SecondAxis = iSecondAxis;
            CenterFirstAxis = iCenterFirstAxis;
            CenterSecondAxis = iCenterSecondAxis;
            ApproachVal = iApproachVal;
            G41g42Val = iG41g42Val;
            ApproachFirstAxis = iApproachFirstAxis;
            ApproachSecondAxis = iApproachSecondAxis;
            AbandonFirstAxis = iAbandonFirstAxis;
            AbandonSecondAxis = iAbandonSecondAxis;
            BeforeApproachFirstAxis = iBeforeApproachFirstAxis;
            BeforeApproachSecondAxis = iBeforeApproachSecondAxis;
            AfterAbandonFirstAxis = iAfterAbandonFirstAxis;
            AfterAbandonSecondAxis = iAfterAbandonSecondAxis;
            AbandonIsG0 = iAbandonIsG0;
            BeforeApproachFirstAxisStr = iBeforeApproachFirstAxisStr;
            BeforeApproachSecondAxisStr = iBeforeApproachSecondAxisStr;
            AfterAbandonFirstAxisStr = iAfterAbandonFirstAxisStr;
            AfterAbandonSecondAxisStr = iAfterAbandonSecondAxisStr;
        }
    }
    public class ContourAbandon
    {
        /// <summary>
        /// The axis source shared with derived types. The constructor does not check it for null,
        /// so a null argument only surfaces as a NullReferenceException when FirstAxis or
        /// SecondAxis is read.
        /// </summary>
        protected MachinePostProc.AxesSpindles Axs;
        public string FirstAxis { get { return Axs.FirstAxis; } }
        public string SecondAxis { get { return Axs.SecondAxis; } }

        public ContourAbandon(MachinePostProc.AxesSpindles iAxs)
        {
            Axs = iAxs;
        }
    }
}
