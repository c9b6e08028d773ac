/*
 * Lists wizard paths: editing and measurement flows first, then joint and axis property flows.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;


namespace GarviNia.ModelTree.ItemManipulationWizard
{
	public enum ePath {
		None,
		AddElement,
		Reference,
		SetFrame,
		Measure,
		SwapSTL,
		ExecuteMeasurement,
		SubtreeMeasurement,

		JointSetDir,
		JointSetLim,
		JointSetRot,
		SetJointProps,
		SetAxisName };
}
