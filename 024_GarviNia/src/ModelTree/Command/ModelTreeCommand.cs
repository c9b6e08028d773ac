using TelmeDor;
using GLVisualizerNET;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// Async operation handling
    /// </summary>
    public interface IAsyncCMD
    {
        /// <summary>
        /// can be used to get the result of the async operation
        /// </summary>
        /// <returns>object to be casted by caling function</returns>
        object GetResult();

        /// <summary>
        /// tells if worker thread is working on the task
        /// </summary>
        bool CmdIsRunning { get; }

        /// <summary>
        /// tells if the work oporation has already been finished
        /// </summary>
        bool IsFinished { get; }

        /// <summary>
        /// starts worker operation in backgroudn thread
        /// </summary>
        /// <param name="vHandler">handler to the visualizer instance</param>
        /// <param name="vLoader">loader to the visualizer instance</param>
        /// <param name="vNode">trace nide</param>
        /// <returns>returns true if no error has been thrown in vissualizer</returns>
        bool Execute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode);

        /// <summary>
        /// returns possible errors that occured during the worker operation
        /// </summary>
        string MSG { get; }
    }

    /// <summary>
    /// Editor command handling
    /// </summary>
    public interface IEditorCMD
    {
        /// <summary>
        /// can be used to get the result of the async operation
        /// </summary>
        /// <returns>object to be casted by caling function</returns>
        object GetResult();

        /// <summary>
        /// tells if worker thread is working on the task
        /// </summary>
        bool CmdIsRunning { get; }

        /// <summary>
        /// tells if the worker has finished its task
        /// </summary>
        bool IsFinished { get; }

        /// <summary>
        /// starts the worker operation
        /// </summary>
        /// <param name="iHndl">central workt tree data class providing access to all other data </param>
        bool Execute(EditorHandlers iHndl);

        /// <summary>
        /// possible errors that occured druing worker excecution. Has to be called after <see cref="Execute(EditorHandlers)"/>
        /// </summary>
        string MSG { get; }
    }
}
