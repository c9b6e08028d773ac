using TelmeDor;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Gives access to the data of a menu item that works with a file dialog
    /// </summary>
    public interface IFileDialogData : IMenuData
    {
        /// <summary>
        /// The file name
        /// </summary>
        string FName { get; }

        /// <summary>
        /// The file filter
        /// </summary>
        string FFilter { get; }
    }
}
