using TelmeDor;

namespace GarviNia.ModelTree.Fixture
{
    /// <summary>
    /// Represents all fixture types for easier handling in code
    /// </summary>
    public enum eFixtureType
    {
        /// <summary>
        /// Not defined in internal list
        /// </summary>
        Unknown = 32,
        /// <summary>
        /// One of the older style vice jaws that fix a work piece in place
        /// </summary>
        ViseFixJaw = 33,
        /// <summary>
        /// Modern self-centering variant of a vice
        /// </summary>
        ViseSelfCentering = 34,
        /// <summary>
        /// Chuck with automatic action centering but only three jaws
        /// </summary>
        Chuck3Jaws = 35,
        /// <summary>
        /// Chuck with tightening mechanism via four different axis
        /// </summary>
        Chuck4Jaws = 36
    }
}
