namespace SELRADOR
{
    /// <summary>
    /// Parts of NC statements that the DXF input keeps in lists
    /// </summary>
    public static class NCStatement
    {
        /// <summary>
        /// Index of each value in the DXF origin list (OrigoPoint): X, Y, rotation angle, scale
        /// </summary>
        public enum ParameterOrigoPoint
        {
            X = 0,
            Y = 1,
            Angle = 2,
            Scalling = 3,
        }
    }
}
