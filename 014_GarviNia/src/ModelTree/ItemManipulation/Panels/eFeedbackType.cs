/*
 * Feedback categories; Error is -1, so its sign separates it from Success and Information.
 */
using System.Windows.Controls;
using System.Windows.Media.Media3D;

using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;


namespace GarviNia.ModelTree.ItemManipulation.Panels
{
	public enum eFeedbackType { NotDefined = 0, Error = -1, Success = 1, Information = 2 }
}
