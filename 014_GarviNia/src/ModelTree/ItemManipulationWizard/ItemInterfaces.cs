/*
 * Extends menu items either with an external UI object or with a selectable child list that can be
 * initialized, edited, swapped and cleared.
 */
using System.Collections.Generic;

using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems;


namespace GarviNia.ModelTree.ItemManipulationWizard
{
	interface IExternalItem : IMenuItem
	{
		object ExternalUI { get; }
	}


	interface IBranchingItem : IMenuItem
	{
		bool HasSelected { get; }
		List<object> AllChildren { get; }
		void Init(List<ISelectable> iSelection);
		bool AddItem(ISelectable newItem);
		bool RemoveItem(ISelectable newItem);
		void ChangeSource(List<ISelectable> newSource);
		void ForgetSelected();
	}
}
