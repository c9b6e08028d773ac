using System;
using System.Collections.Generic;
using System.Linq;
using TelmeDor;
using GarviNia.ModelTree.ItemManipulation;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Identifies a menu item that has to do branching to remember where everything came from. Used to manage selections on the scene after PopUps
    /// </summary>
    interface IBranchingItem : IMenuItem, IEditorControl
    {
        /// <summary>
        /// remembers if something has been selected
        /// </summary>
        bool HasSelected { get; }

        /// <summary>
        /// returns complete list of children
        /// </summary>
        List<Object> AllChildren { get; }

        /// <summary>
        /// loads DTs selected
        /// </summary>
        /// <param name="iSelection">The selected DTs</param>
        void Init(List<Object> iSelection);

        /// <summary>
        /// Add new Item to selection
        /// </summary>
        /// <param name="newItem">new DT to be added to selection</param>
        /// <returns>true if succeeded</returns>
        bool AddItem(Object newItem);

        /// <summary>
        /// remove DT from selection
        /// </summary>
        /// <param name="newItem">DT to be removed from selection</param>
        /// <returns>true if succeeded</returns>
        bool RemoveItem(Object newItem);

        /// <summary>
        /// changed selection of this item
        /// </summary>
        /// <param name="newSource">list of DTs to select</param>
        void ChangeSource(List<Object> newSource);

        /// <summary>
        /// deletes current selection
        /// </summary>
        void ForgetSelected();
    }
}
