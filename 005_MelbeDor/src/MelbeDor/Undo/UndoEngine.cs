using System.Collections.Generic;

namespace MelbeDor.Undo
{
    /// <summary>
    /// Two values handed to an editing step and to its undo (e.g. the first line and the number of lines).
    /// </summary>
    public class ReadOnlyInfo<T1, T2>
    {
        private readonly T1 data1;
        private readonly T2 data2;

        public ReadOnlyInfo(T1 data1, T2 data2)
        {
            this.data1 = data1;
            this.data2 = data2;
        }

        public T1 Data1 { get { return data1; } }
        public T2 Data2 { get { return data2; } }
    }

    /// <summary>
    /// One editing step of the ladder: its name, the line it touches, and what does and undoes it.
    /// </summary>
    public abstract class UndoAction
    {
        public readonly string Name;
        public readonly int Line;

        protected UndoAction(string name, int line)
        {
            Name = name;
            Line = line;
        }

        public abstract void Do();
        public abstract void Undo();
    }

    /// <summary>
    /// A step whose doing and undoing are handlers fed with the same data.
    /// </summary>
    public class DataBasedAction<T> : UndoAction
    {
        public delegate void DataBasedDelegate(T data);
        public event DataBasedDelegate DataBasedEvent;
        public event DataBasedDelegate DataBasedUndoEvent;
        private readonly T data;

        public DataBasedAction(T data, string name, int line)
            : base(name, line)
        {
            this.data = data;
        }

        public override void Do()
        {
            if (DataBasedEvent != null)
                DataBasedEvent(data);
        }

        public override void Undo()
        {
            if (DataBasedUndoEvent != null)
                DataBasedUndoEvent(data);
        }
    }

    /// <summary>
    /// Does the editing steps and keeps them for undo and redo. A new step clears the redo list.
    /// </summary>
    public class UndoEngine
    {
        public delegate void MessageDelegate(string msg);
        /// <summary>The name of the step that Undo would take back next ("" when none).</summary>
        public event MessageDelegate ShowUndoMessage;
        /// <summary>The name of the step that Redo would do again next ("" when none).</summary>
        public event MessageDelegate ShowRedoMessage;

        private readonly Stack<UndoAction> undoList = new Stack<UndoAction>();
        private readonly Stack<UndoAction> redoList = new Stack<UndoAction>();

        public void DoAction(UndoAction action)
        {
            action.Do();
            undoList.Push(action);
            redoList.Clear();
            ShowMessages();
        }

        /// <summary>Takes back the last step; gives its line, -1 when there was none.</summary>
        public int PerformUndo()
        {
            if (undoList.Count == 0)
                return -1;
            UndoAction action = undoList.Pop();
            action.Undo();
            redoList.Push(action);
            ShowMessages();
            return action.Line;
        }

        /// <summary>Does the last undone step again; gives its line, -1 when there was none.</summary>
        public int PerformRedo()
        {
            if (redoList.Count == 0)
                return -1;
            UndoAction action = redoList.Pop();
            action.Do();
            undoList.Push(action);
            ShowMessages();
            return action.Line;
        }

        public void Reset()
        {
            undoList.Clear();
            redoList.Clear();
            ShowMessages();
        }

        private void ShowMessages()
        {
            if (ShowUndoMessage != null)
                ShowUndoMessage(undoList.Count > 0 ? undoList.Peek().Name : "");
            if (ShowRedoMessage != null)
                ShowRedoMessage(redoList.Count > 0 ? redoList.Peek().Name : "");
        }
    }
}
