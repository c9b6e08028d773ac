using GarviNia.ModelTree.Command;
using TelmeDor;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Identifies the types of feedbacks
    /// </summary>
    public enum eFeedbackType
    {
        /// <summary>
        /// Initial state
        /// </summary>
        NotDefined = 0,

        /// <summary>
        /// Something heavily wrong occured, identified via red marking
        /// </summary>
        Error = -1,
        
        /// <summary>
        /// Success, usually shown by green flag in corner
        /// </summary>
        Success = 1,

        /// <summary>
        /// Overview file that is intended to be shown as index
        /// </summary>
        Information = 2
    }
}
