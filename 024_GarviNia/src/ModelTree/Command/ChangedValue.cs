/*
 * Immutable pair of an axis and its TransformCalc value, set once through the constructor and
 * readable afterwards.
 */
using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree.Command
{
    public class ChangedValue
    {
        public eAxis Axis
        {
            get;
            private set;
        }
        public TransformCalc Value
        {
            get;
            private set;
        }
        public ChangedValue(eAxis iAxis, TransformCalc iVal)
        {
            Axis = iAxis;
            Value = iVal;
        }
    }
}
