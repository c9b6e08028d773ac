/*
 * Holds the names a machine uses for its linear axes, their parallel counterparts, two rotary axes
 * and three spindles, plus a name-keyed table of Axis records. The constructor fixes every name.
 * WorkingAxis is the only name that can switch: on every access it reads a start setting and, when
 * that setting is on, returns the parallel working axis instead of the third linear one. GetAxDiam
 * reads a per-axis flag from the table.
 */
using System.Collections.Generic;

namespace SELRADOR.MachinePostProc
{
    public class AxesSpindles
    {
        public string FirstAxis { get; private set; } = "";
        public string SecondAxis { get; private set; } = "";
        /// <summary>
        /// The setting is re-read on each access, so a change takes effect on the next read. The
        /// first and second axis names are never switched this way.
        /// </summary>
        public string WorkingAxis
        {
            get
            {
                if (SubOpData.StartPanelInputListItem.StartSettings.isWSelected)
                {
                    return WorkingAxisParallel;
                }
                return workingAxis;
            }
        }
        string workingAxis = "";
        public string FirstAxisParallel { get; private set; } = "";
        public string SecondAxisParallel { get; private set; } = "";
        public string WorkingAxisParallel { get; private set; } = "";

        public SortedList<string, Axis> AxList;


        public string FirstRotaryAxis { get; private set; } = "";
        public string SecondRotaryAxis { get; private set; } = "";

        public string S1 { get; private set; } = "";
        public string S2 { get; private set; } = "";
        public string S3 { get; private set; } = "";

        public AxesSpindles(SortedList<string, Axis> iAxList,
            string xName,
            string yName,
            string zName,
            string uName,
            string vName,
            string wName,
            string firstRotAxName,
            string secondRotAxName,
            string s1, string s2, string s3
            )
        {
            this.AxList = iAxList;

            this.FirstAxis = xName;
            this.SecondAxis = yName;
            this.workingAxis = zName;

            this.FirstAxisParallel = uName;
            this.SecondAxisParallel = vName;
            this.WorkingAxisParallel = wName;

            this.FirstRotaryAxis = firstRotAxName;
            this.SecondRotaryAxis = secondRotAxName;

            S1 = s1;
            S2 = s2;
            S3 = s3;
        }

        /// <summary>
        /// Any name missing from AxList gives false, so a caller cannot tell an absent axis from
        /// one whose IsDiam is false.
        /// </summary>
        public bool GetAxDiam(string axName)
        {
            bool isDiam = false;
            if (AxList.ContainsKey(axName))
            {
                isDiam = this.AxList[axName].IsDiam;
            }
            return isDiam;
        }
    }
}
