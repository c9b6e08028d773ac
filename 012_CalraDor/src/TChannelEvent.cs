/*
 * Holds the active axis name with its index and selection state, and declares a numeric-entry
 * callback type.
 */
namespace CalraDor
{
    /// <summary>
    /// Current active axisname.
    /// </summary>
    public struct AxisNameSelect
    {
        public string AxisName;
        public int AxisIndex;
        public bool Select;
        public int SelectIndex;
    }
    public delegate void NumEntryDelegate(bool valid, double val, bool inc);
}
