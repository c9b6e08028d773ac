using System;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.Command;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Top Level Interface for menu items that appear in a menu on the left, for example the operation chart of the overview menu.
    /// </summary>
    interface IMenuItem : IEditorControl
    {
        #region Main Interface

        /// <summary>
        /// ID of the menu item; is unique across the OperationChart
        /// </summary>
        int ID { get; }

        /// <summary>
        /// Name of the item used for display on the GUI
        /// </summary>
        string ItemName { get; }

        /// <summary>
        /// Parent menu item
        /// </summary>
        object ParentItem { get; set; }

        /// <summary>
        /// Child menu item in sequence, can be null
        /// </summary>
        object ChildItem { get; set; }

        /// <summary>
        /// Flag telling of the item is linked with an event of another item. In this way, the item can be updated correctly
        /// </summary>
        bool Subscribed { get; set; }

        /// <summary>
        /// Status of the progress
        /// </summary>
        object ProgressStatus { get; set; }


        /// <summary>
        /// Gives the methods to the element and initializes the ID
        /// </summary>
        /// <param name="iID">ID it shall have</param>
        /// <param name="name">display name it shall have</param>
        /// <param name="functions">functions or actions it shall have</param>
        void Init(int iID, string name, EditorMethods functions);

        /// <summary>
        /// Decides if item is the right one for the executed operation.
        /// </summary>
        /// <returns>returns true if this state may validate child operations; false if this item should be skipped and the child should be tried</returns>
        bool Validate();

        /// <summary>
        /// Checks if the current state of the menu item is valid. Given methods are used for item. E.g. Marker definition -> Record change in the tree with MachineModel.SetMachineMarker()
        /// </summary>
        /// <returns>truo if valid input is certain. e.g. current work step is completed as planned.</returns>
        bool CheckValidity();

        /// <summary>
        /// Shows this element
        /// </summary>
        void Show();

        /// <summary>
        /// event handler for changes
        /// </summary>
        event EventHandler OpRequest;
        #endregion
    }
}
