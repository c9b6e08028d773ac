namespace CalvoLio
{
    /// <summary>
    /// The AxisLimits parameters that the measurement program takes as its end points
    /// (list indices: N1002 "Range1A Positive", N1003 "Range1A Negative").
    /// </summary>
    static class reportType
    {
        public enum t { POSLIMIT = 2, NEGLIMIT = 3 }
    }
}
