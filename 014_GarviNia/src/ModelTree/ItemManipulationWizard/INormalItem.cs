using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.TreeViewModel;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Normal item is an item with no restriction on its parent and child
    /// </summary>
    internal interface INormalItem: IMenuItem, IEditorControl
    {
        /// <summary>
        /// Declared for every normal item, which allows any parent and any child.
        /// </summary>
        void Retreat();
    }
}
