using System;
using System.Collections.Generic;

using System.ComponentModel.Design;
using System.Windows.Forms;
using SELRADOR.MachinePostProc;
using SELRADOR.InputData;

namespace SELRADOR.SubOpData.Patterns
{
    public abstract class PatternBase
    {
        /// <summary>
        /// Marks an input that was not given. A real value of -1000000 is read the same way as a
        /// missing one.
        /// </summary>
        public static int fakeNumber = -1000000;
        protected NCCodeRader Reader = new NCCodeRader();
        public List<InputDataBase> InputDataList = new List<InputDataBase>();
        /// <summary>
        /// A Dictionary where the NC word is the
        /// key and the help image is the value.
        /// </summary>
        public SortedList<string, string> HelpDataList = new SortedList<string,string>();
        /// <summary>
        /// Help images for the second variant of a pattern (arc or polar), keyed by the field
        /// address.
        /// </summary>
        public SortedList<string, string> SubHelpDataList = new SortedList<string, string>();

        /// <summary>
        /// Type id of the operation specific data object.
        /// </summary>
        public virtual string TypeId
        {
            get { return "PatternBase"; }
        }

        /// <summary>
        /// Type id of the second operation specific data object.
        /// </summary>
        public virtual string SubTypeId
        {
            get { return "PatternSecondId"; }
        }

        /// <summary>
        /// This function adds the ids for the used variabels to the sub operation data.
        /// </summary>
        /// <param name="firstAxis">The first axis of the horizontal group.</param>
        /// <param name="secondAxis">The second axis of the horizontal group.</param>
        /// <param name="firstRotaryAxis">The rotary axis of the horizontal group.</param>
        /// <param name="secondRotaryAxis">The axis 4 of the horizontal group - if no axis4 present the parameter is empty.</param>
        public abstract void AddIds(string firstAxis, string secondAxis, string firstRotaryAxis, string secondRotaryAxis);
        /// <summary>
        /// Read the sent Pattern CNC string and calculate the pattern.
        /// </summary>
        /// <returns>A list of positions, each holding the new CNC string and the state of the rotating axis.</returns>
        public abstract List<PatternPositions> CalculatePoints(List<CNCWord> inputwords, string firstAxis, string secondAxis, bool isRotating, SortedList<string, Axis> AxList, ref string errMsg);

        /// <summary>
        /// SortedList.Add throws on a duplicate address, so this runs once, after all fields exist.
        /// </summary>
        public void AddTypeDataList()
        {
            foreach (var inputData in InputDataList)
            {
                HelpDataList.Add(inputData.Address, inputData.HelpImage);
            }
        }

        public virtual void SetTypeHelpBox(string firstAxis, string secondAxis)
        {
        }

        public virtual List<string> GetAddresses()
        {
            var addresses = new List<string>();
            for (var i = 0; i < InputDataList.Count; i++)
            {
                addresses.Add(InputDataList[i].Address);
            }
            return addresses;
        }

        public virtual List<string> GetSecondAddresses()
        {
            return GetAddresses();
        }

        /// <summary>
        /// Patterns without a second variant calculate it the same way as the first.
        /// </summary>
        public virtual List<PatternPositions> CalculateSecondPoints(List<CNCWord> ncWordList, string firstAxis, string secondAxis, bool isRotating, SortedList<string, Axis> AxList, ref string errMsg)
        {
            return CalculatePoints(ncWordList, firstAxis, secondAxis, isRotating, AxList, ref errMsg);
        }

        /// <summary>
        /// The angle is in degrees. Returns thisAxis plus the cosine part (first axis) or the sine
        /// part (second axis) of the radius.
        /// </summary>
        public double GetPolarToDescartes(double thisAxis, double angle, double radius, bool isFirstAxis)
        {
            ConvertToGrad(ref angle);
            return Convert.ToDouble(thisAxis, Reader.nfi) + GetPosFromSinCos(angle, radius, isFirstAxis);
        }

        public void ConvertToGrad(ref double angle)
        {
            // For example, 90 becomes π/2.
            angle = angle * (Math.PI / 180);
        }

        public double GetPosFromSinCos(double angle, double radius, bool isFirstAxis)
        {
            // Rounded to 4 decimals. For example, angle 30° with radius 10 gives 8.6603 on the
            // first axis and 5 on the second.
            if (isFirstAxis) { return Math.Round(Math.Cos(angle) * radius, 4); }
            return Math.Round(Math.Sin(angle) * radius, 4);
        }

        /// <summary>
        /// Returns 2 for an axis flagged as a diameter, otherwise 1. It also returns 1 for a name
        /// not in AxList, such as an empty second axis.
        /// </summary>
        protected int GetThisAxDiamVal(SortedList<string, Axis> AxList, string axisName)
        {
            var axisVal = 1;
            if (AxList.ContainsKey(axisName) && AxList[axisName].IsDiam)
                axisVal = 2;
            return axisVal;
        }
    }
}
