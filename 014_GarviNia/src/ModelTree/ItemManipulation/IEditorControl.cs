/*
 * Lets callers push a font size into an editor control; write-only.
 */
namespace GarviNia.ModelTree.ItemManipulation
{
	public interface IEditorControl
	{
		double FontSizeM { set; }
	}
}
