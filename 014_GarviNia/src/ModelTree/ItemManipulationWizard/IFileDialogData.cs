/*
 * Extends IMenuData with a file name and a filter string, the two values a file dialog needs.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems;
using System.Windows.Forms;


namespace GarviNia.ModelTree.ItemManipulationWizard
{
	public interface IFileDialogData : IMenuData
	{
		string FName { get; }
		string FFilter { get; }
	}
}
