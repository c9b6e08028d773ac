/*
 * Contract for reversible actions: Do, Undo, name, error text, validation flag.
 */
namespace GarviNia.ModelTree
{
	public interface IUndoAction
	{
		bool Do();
		bool Undo();
		string Name { get; }
		string ErrorMSG { get; }
		bool Validated { get; set; }
	}
}
