/*
 * Pairs an eAxis with the TransformCalc value that applies to it; both are fixed at construction.
 */
using GarviNia.ModelTree.DataHandling;


namespace GarviNia.ModelTree.Command
{
    public class ChangedValue
    {
        public eAxis Axis { get; private set; }
        public TransformCalc Value { get; private set; }
        public ChangedValue(eAxis iAxis, TransformCalc iVal)
        {
            Axis = iAxis;
            Value = iVal;
        }
    }
}
