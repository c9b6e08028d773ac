using System;
using GarviNia.ModelTree.ItemManipulation;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Placeholder class, can be used to perform generic operations.
    /// </summary>
    interface IExternalItem : IMenuItem, IEditorControl
    {
        /// <summary>
        /// the external UI element
        /// </summary>
        Object ExternalUI { get; }

        /// <summary>
        /// inits the UI object
        /// </summary>
        /// <param name="uiElement">the UI object</param>
        void Init(Object uiElement);
    }
}
