using System;

namespace GarviNia.ModelTree
{
    /// <summary>
    /// Interface for commands that are able to be undo(ne). Defines the basic methods.
    /// </summary>
    public interface IUndoAction
    {
        /// <summary>
        /// Executes the forward action of the implemented command
        /// </summary>
        /// <returns>The status of the process. true = success, false = failure</returns>
        bool Do();

        /// <summary>
        /// Executes the undo steps of the implemented command
        /// </summary>
        /// <returns>The status of the undo process. true = success, false = failure</returns>
        bool Undo();

        /// <summary>
        /// The name of the command. For user identification. E.g. when a failure appears (via <see cref="ErrorMSG"/>)
        /// </summary>
        string Name { get; }

        /// <summary>
        /// A possible feedback message in case a failure during <see cref="Do"/> or <see cref="Undo"/> has been encountered.. Is empty if no error was encountered.
        /// </summary>
        string ErrorMSG { get; }

        /// <summary>
        /// Async operation that signals the processing unit that the calling object is still in progress
        /// (Used mainly for interaction with the stl loader)
        /// </summary>
        /// <param name="iUpdater">The sender of the ProgressImpact-Event</param>
        /// <returns>Status if an update is necessary</returns>
        bool Update(Object iUpdater);
    }
}
