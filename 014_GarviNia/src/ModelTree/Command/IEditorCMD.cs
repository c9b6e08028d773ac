/*
 * Mirrors IAsyncCMD's result and state members but executes against EditorHandlers.
 */
namespace GarviNia.ModelTree.Command
{
	public interface IEditorCMD
	{
		bool Execute(EditorHandlers iHndl);
		object GetResult();
		bool CmdIsRunning { get; }
		bool IsFinished { get; }

		string MSG { get; }
	}
}
