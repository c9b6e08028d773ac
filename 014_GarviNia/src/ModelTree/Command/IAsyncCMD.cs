/*
 * Declares a command run against scene, loader and node handlers, then polled through CmdIsRunning
 * and IsFinished.
 */
using GLVisualizerNET;

namespace GarviNia.ModelTree.Command
{
	public interface IAsyncCMD
	{
		bool Execute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode);
		object GetResult();
		bool CmdIsRunning { get; }
		bool IsFinished { get; }

		string MSG { get; }
	}
}
