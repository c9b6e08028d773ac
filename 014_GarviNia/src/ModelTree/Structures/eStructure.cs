/*
 * Structure kinds: none, a servo axis or a PLC axis.
 */
namespace GarviNia.ModelTree.Structures
{
	public enum eStructure { None, ServoAxis, PLCAxis }
}
