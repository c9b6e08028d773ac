using TelmeDor;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// Represents a corner of the box enclosing the workpiece mainly for adjusting the measurements of the stock in the model tree using the visual helper
    /// </summary>
    public enum eCorner
    {
        /// <summary>
        /// Represents no known side, usually refers to an errouneous internal behaviour
        /// </summary>
        None = 0,

        /// <summary>
        /// X minus, the side of the box facing towards the x-minus portion of all axis... duh
        /// </summary>
        XM = 1,

        /// <summary>
        /// The middle of this side based on the x-axis
        /// </summary>
        X0 = 2, 

        /// <summary>
        /// X plus, the side of the box facing towards the x-plus portion of all axis... duh
        /// </summary>
        XP = 3, 

        /// <summary>
        /// Refers to the point of origin
        /// </summary>
        XOrig = 4,

        /// <summary>
        /// The middle of the negative y-portion of the box
        /// </summary>
        Y0 = 5, 

        /// <summary>
        /// Y minus, the side of the box facing towards the y-minus portion of all axis... aeh
        /// </summary>
        YM = 6, 

        /// <summary>
        /// Y plus, the side of the box facing towards the y-plus portion of all axis... geez
        /// </summary>
        YP = 7,

        /// <summary>
        /// Refers to the point of origin
        /// </summary>
        YOrig = 8,

        /// <summary>
        /// Z minus, the side of the box facing towards the z-minus portion of all axis... yeah?
        /// </summary>
        ZM = 9,

        /// <summary>
        /// The middle of the negative z-portion of the box
        /// </summary>
        Z0 = 10,

        /// <summary>
        /// Z plus, the side of the box facing towards the z-plus portion of all axis... jesus!
        /// </summary>
        ZP = 11,

        /// <summary>
        /// Refers to the point of origin
        /// </summary>
        ZOrig = 12
    }
}
