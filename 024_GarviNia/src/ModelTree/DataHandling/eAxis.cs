namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// Represents a mobile axis of a machine probably consisting of more than one freedom level
    /// </summary>
    public enum eAxis
    {
        /// <summary>
        /// Possibly this is joint number 0 in a robot or something else, where as None refers to the workpiece, that is no axis is defined
        /// </summary>
        None        = 0,

        /// <summary>
        /// X position or translation or rotation in x-direction (then probably combined)
        /// </summary>
        X           = 1,

        /// <summary>
        /// Y position or translation or rotation in y-direction (then probably combined) 
        /// </summary>
        Y           = 2,

        /// <summary>
        /// Z position or translation or rotation in z-direction (then probably combined)
        /// </summary>
        Z           = 3,

        /// <summary>
        /// A-rotation
        /// </summary>
        A           = 4,
        
        /// <summary>
        /// B-rotation
        /// </summary>
        B           = 5,

        /// <summary>
        /// C-rotation
        /// </summary>
        C           = 6
    }
}
