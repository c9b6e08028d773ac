/*
 * Enumerates string kinds and the joint modes for direction, rotation centre and limits.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;


namespace GarviNia.ModelTree.ItemManipulationWizard.MenuItems
{
	public enum eStrType { None, Axis }
	public enum eJointMode { Unknown, DirectionSet, RotCenterSet, LimitSet }
}
