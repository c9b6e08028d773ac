using GarviNia.ModelTree.ItemManipulation;
using TelmeDor;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// used to identify normal items. Facilitates simple progress updates
    /// </summary>
    interface INormalItem : IMenuItem, IEditorControl
    {
        /// <summary>
        /// do one step back on input
        /// </summary>
        void Retreat();
    }
}
