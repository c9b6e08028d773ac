/*
 * Enumerates machine axes, corner references, model-tree node kinds and addable item kinds.
 */
namespace GarviNia.ModelTree.DataHandling
{
	public enum eAxis { None, X, Y, Z, A, B, C }
	public enum eCorner { None, XM, X0, XP, XOrig, Y0, YM, YP, YOrig, ZM, Z0, ZP, ZOrig }
	public enum eNodeType { None, MachineRoot, SubTreeJoint, TranslationalJoint, RotationalJoint, RelativeFixedJoint, FixedJoint, RigidBodyLink, RigidBodyLinkNoSTL, STLGeometry, Tool, Stock };
	/// <summary>
	/// Shared names differ numerically from eNodeType (SubTreeJoint 1 here, 2 there); 9 is unused.
	/// </summary>
	public enum eAddType { None, SubTreeJoint, TranslationalJoint, RotationalJoint, RelativeFixedJoint, FixedJoint, STLGeometry, Tool, Stock, LinearAxis = 10, RotaryAxis, UnknownOther };
}
