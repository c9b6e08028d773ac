/*
 * Describes a selectable wrapper around a child, with selection state, WPF visibility and data.
 */
using System.Windows;


namespace GarviNia.ModelTree.ItemManipulationWizard
{
	public interface ISelectable
	{
		object Child { get; }
		bool IsSelected { get; set; }
		Visibility Visible { get; set; }
		DataObject Data { get; }
	}
}
