using System;
using System.Collections.Generic;
using System.Linq;

using GarviNia.ModelTree.Command;

namespace GarviNia.ModelTree
{
    /// <summary><para>Delegates all actions which manipulate the model tree and are eventually reversible. Maintains a stack of actions executed (undo stack) and a stack of actions
    /// undont (redo stack). Both stacks are sized limited. As soon as a stack is full, the oldest action item is overwritten by the new one.</para>
    /// </summary>
    public class UndoMotor
    {
        /// <summary>Stores the last message string. The undo motor used the return code, <c>MSG</c> is optional.</summary>
        public string MSG { get; private set; }
        /// <summary>Flags is true, while an action is in progress</summary>
        public bool IsRunning { get; private set; }
        /// <summary>Asks whether the undo stack is empty. Undo buttons should disable itself as long as the call returns <c>true</c>.</summary>
        public bool UndoEmpty { get { return undoStack.Peep() == null; } }
        /// <summary>Asks whether the redo stack is empty. Redo buttons should disable itself as long as the call returns <c>true</c>.</summary>
        public bool RedoEmpty { get { return redoStack.Peep() == null; } }
        /// <summary>For debugging: Last name of action added either with DoAction or RegisterAction</summary>
        public string LastActionName { get; private set; }

        /// <summary>
        /// Both stacks are ring buffers of UndoStack.SizeOfUndoStack items, so history beyond that
        /// count is overwritten silently rather than rejected.
        /// </summary>
        private UndoStack<IUndoAction> undoStack = new UndoStack<IUndoAction>();
        private UndoStack<IUndoAction> redoStack = new UndoStack<IUndoAction>();
        // For debugging: Activity sequence of undo and redo names
        private Stack<string> undoNames = new Stack<string>();
        /// <summary>
        /// The name stacks grow without bound and do not wrap, so after more than SizeOfUndoStack
        /// pushes they hold names whose actions the ring buffer has already overwritten.
        /// </summary>
        private Stack<string> redoNames = new Stack<string>();
        private readonly object startLock = new object();

        /// <summary>Event Type for action result handling by listener</summary>
        /// <param name="iArgs">Event-Arguments for listeners</param>
        public delegate void tActionExecuted(UndoActionArgs iArgs);

        /// <summary>
        /// Raised after each executed do, undo or redo action
        /// </summary>
        public event tActionExecuted ActionExecuted
        {
            // Accessors wrap a private delegate so outside code can only subscribe or unsubscribe,
            // never raise or clear it.
            add { eActionExecuted += value; }
            remove { eActionExecuted -= value; }
        }
        private tActionExecuted eActionExecuted;

        /// <summary>
        /// Constructor
        /// </summary>
        public UndoMotor()
        {
        }

        /// <summary>
        /// Performs the passed (undo-) action and pushed it on undo stack if the action returns <c>true</c>
        /// </summary>
        /// <param name="iAction"><c>iAction.Name</c> sets <c>LastActionName</c>; this value is for debugging</param>
        /// <returns>true</returns>
        public bool DoAction(IUndoAction iAction)
        {
            // Blocks until any running action finishes; the wait is a plain flag poll, so a nested
            // call from inside an action on the same thread never returns.
            StartAction();
            try
            {
                LastActionName = iAction.Name;
                // An action whose Do returns false is not recorded, and the redo history survives
                // it.
                bool Result = iAction.Do();
                if (Result == true)
                {
                    undoStack.Push(iAction);
                    undoNames.Push(iAction.Name);
                    // A new successful action makes the redo history invalid, so both redo stacks
                    // are cleared together.
                    redoStack.Empty();
                    redoNames.Clear();
                }
                MSG = iAction.ErrorMSG;
                // The event fires for failed actions too; listeners must check Succeeded. The
                // method still returns true, so its result only signals an exception.
                FireActionExecutedEvent(iAction, Result, UndoActionArgs.eActionType.Do);
                IsRunning = false;
                return true;
            }
            catch (Exception Exc)
            {
                // On an exception no event is raised and the action is not pushed; IsRunning is
                // reset here so later calls do not block forever.
                MSG = Exc.Message;
                IsRunning = false;
                return false;
            }
        }
        /// <summary>Takes the last action item from the undo stack and performs its undo action.</summary>
        /// <returns>true</returns>
        public bool UndoAction()
        {
            StartAction();
            try
            {
                // Pop returns null if stack is empty
                IUndoAction uAction = undoStack.Pop();
                // An empty undo stack gives null; nothing runs, no event fires and the call still
                // returns true.
                if (uAction != null)
                {
                    // Popped before running Undo so the name stack stays aligned with the action
                    // stack even if Undo fails.
                    undoNames.Pop();
                    LastActionName = uAction.Name;
                    bool Result = uAction.Undo();
                    // A failed undo drops the action from both stacks: it can be neither undone
                    // again nor redone.
                    if (Result == true)
                    {
                        redoStack.Push(uAction);
                        redoNames.Push(uAction.Name);
                    }
                    MSG = uAction.ErrorMSG;
                    FireActionExecutedEvent(uAction, Result, UndoActionArgs.eActionType.Undo);
                }
                IsRunning = false;
                return true;
            }
            catch (Exception Exc)
            {
                MSG = Exc.Message;
                IsRunning = false;
                return false;
            }
        }
        /// <summary>
        /// Takes the last item from the redo stack and performs its do action.
        /// </summary>
        /// <returns><c>true</c></returns>
        public bool RedoAction()
        {
            StartAction();
            try
            {
                // Pop returns null if stack is empty
                IUndoAction fwAction = redoStack.Pop();
                // An empty redo stack gives null; nothing runs and no event fires.
                if (fwAction != null)
                {
                    redoNames.Pop();
                    LastActionName = fwAction.Name;
                    // Redo calls Do again on the same action, relying on its parameters having
                    // been updated during Undo.
                    bool Result = fwAction.Do();
                    // A failed redo drops the action entirely, as a failed undo does.
                    if (Result == true)
                    {
                        undoStack.Push(fwAction);
                        undoNames.Push(fwAction.Name);
                    }
                    MSG = fwAction.ErrorMSG;
                    FireActionExecutedEvent(fwAction, Result, UndoActionArgs.eActionType.Redo);
                }
                IsRunning = false;
                return true;
            }
            catch (Exception Exc)
            {
                MSG = Exc.Message;
                IsRunning = false;
                return false;
            }
        }

        /// <summary>
        /// Use to register UndoAction which implements the interface <c>Update</c> method
        /// when the require position to register, action was already executed
        /// </summary>
        /// <param name="iAction">The Do-Action of the action</param>
        /// <returns><c>true</c></returns>
        public bool RegisterAction(IUndoAction iAction)
        {
            // Does not call Do; the caller must have already applied the change. No event is
            // raised for a registered action.
            StartAction();
            LastActionName = iAction.Name;
            undoStack.Push(iAction);
            undoNames.Push(iAction.Name);
            // Registering counts as a new action, so the redo history is discarded.
            redoStack.Empty();
            redoNames.Clear();
            IsRunning = false;
            return true;
        }
        /// <summary>Clears out undo and redo stack</summary>
        public void Clear()
        {
            StartAction();
            undoStack.Empty();
            redoStack.Empty();
            undoNames.Clear();
            redoNames.Clear();
            IsRunning = false;
        }

        /// <summary>
        /// Copies all elements from the undo and redo stack to lists without changes to the stacks.
        /// </summary>
        /// <returns>List array with undo and redo commands</returns>
        public List<string>[] GetUndoRedoList()
        {
            // Stack.ToArray yields newest first, so index 0 of each list is the next action to
            // undo or redo.
            List<string> UndoList = this.ArrayToList<string>(undoNames.ToArray());
            List<string> RedoList = this.ArrayToList<string>(redoNames.ToArray());
            return new List<string>[] { UndoList, RedoList };
        }

        /// <summary>
        /// A busy-wait with a 10 ms sleep; the lock lets only one thread at a time pass the check
        /// and set the flag.
        /// </summary>
        private void StartAction()
        {
            lock (startLock)
            {
                while (IsRunning) System.Threading.Thread.Sleep(10);
                IsRunning = true;
            }
        }

        private List<T> ArrayToList<T>(T[] iArray)
        {
            List<T> List = new List<T>();
            for (int Indx = 0; Indx < iArray.Length; Indx++)
                List.Add(iArray[Indx]);
            return List;
        }

        private void FireActionExecutedEvent(IUndoAction iCmd, bool iSucceeded, UndoActionArgs.eActionType iCmdType)
        {
            // UndoEmpty and RedoEmpty are read after the stacks were updated, so the arguments
            // give the state that follows the action.
            if (eActionExecuted != null)
                eActionExecuted(new UndoActionArgs(iCmd, iSucceeded, UndoEmpty, RedoEmpty, iCmdType));
        }
    }

    #region ActionResult event arguments
    /// <summary>Event arguments for actions send from <c>UndoMotor.ActionExecuted</c></summary>
    public struct UndoActionArgs
    {
        /// <summary>Action type</summary>
        public enum eActionType { None, Do, Undo, Redo }
        /// <summary>Created action item</summary>
        public readonly IUndoAction Cmd;
        /// <summary>Action result flag</summary>
        public readonly bool Succeeded;
        /// <summary>Flag for undo stack empty</summary>
        public readonly bool UndoStackEmpty;
        /// <summary>Flag for redo stack empty</summary>
        public readonly bool RedoStackEmpty;
        /// <summary>Action type</summary>
        public readonly eActionType CmdType;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iCmd">Created action item</param>
        /// <param name="iSucceeded">Action result flag</param>
        /// <param name="iUndoEmpty">Flag for undo stack empty</param>
        /// <param name="iRedoEmpty">Flag for redo stack empty</param>
        public UndoActionArgs(IUndoAction iCmd, bool iSucceeded, bool iUndoEmpty, bool iRedoEmpty, eActionType iCmdType)
        {
            Cmd = iCmd;
            Succeeded = iSucceeded;
            UndoStackEmpty = iUndoEmpty;
            RedoStackEmpty = iRedoEmpty;
            CmdType = iCmdType;
        }
    }
    #endregion
}
