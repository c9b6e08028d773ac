namespace RALNERIO
{
    /// <summary>
    /// The axis names of the working plane, as the NC code is written with them: the two axes of
    /// the plane, the working (depth) axis, and the names of the arc centre vectors of the two
    /// plane axes (I, J, K).
    /// </summary>
    public class Axes
    {
        public string FirstAxis { get; private set; }

        public string SecondAxis { get; private set; }

        /// <summary>
        /// The working axis, the one the Z values of the tool path are written with.
        /// </summary>
        public string ThirdAxis { get; private set; }

        public string FirstVector { get; private set; }

        public string SecondVector { get; private set; }

        public Axes(string first, string second, string working, string firstInc, string secondInc)
        {
            FirstAxis = first;
            SecondAxis = second;
            ThirdAxis = working;
            FirstVector = firstInc;
            SecondVector = secondInc;
        }
    }
}
