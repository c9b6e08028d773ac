using System;

namespace GarviNia.ModelTree
{
    /// <summary>
    /// Implements a stack of type <t>T</t> with size of maximum 100 items.
    /// Is implemented as a separate class for further extensions, size modifications...
    /// </summary>
    public class UndoStack<T> where T : class

    {
        /// <summary>Size of stack in items</summary>
        public const int SizeOfUndoStack = 100;
        // Stores the undo data
        private T[] data = new T[SizeOfUndoStack];
        // Number of the next free pos in stack
        private int index = 0;

        #region Constructor
        /// <summary>
        /// Constructor - Clears all items in UndoStack
        /// </summary>
        public UndoStack()
        {
            // A new array is already all null; this only makes the empty state explicit.
            Empty();
        }
        #endregion

        /// <summary><para>Clears all stored actions from the stack.</para></summary>
        public void Empty()
        {
            for (int i = 0; i < SizeOfUndoStack; i++)
            {
                data[i] = null;
            }
            index = 0;
        }

        /// <summary><para>Pushes the next action item onto the stack.</para></summary>
        /// <param name="pushData">Action item</param>
        public void Push(T pushData)
        {
            // When full, the write lands on the oldest slot, because index wraps to 0 after the
            // last slot.
            data[index] = pushData;
            IncIndex();
        }

        private void IncIndex()
        {
            index++;
            // Wraps so the buffer is circular: with 100 slots, pushing the 101st item overwrites
            // slot 0.
            if (index == SizeOfUndoStack) index = 0;
        }

        private void DecIndex()
        {
            index--;
            // Stepping back from slot 0 wraps to the last slot, which holds the oldest item only
            // if the buffer has wrapped.
            if (index == -1) index = SizeOfUndoStack - 1;
        }

        /// <summary>
        /// <para>Returns the last element from stack and inserts <c>null</c> as new element of stack.</para>
        /// <para>When stack is empty, the returned value is <c>null</c>.</para>
        /// </summary>
        /// <returns>Action item</returns>
        public T Pop()
        {
            DecIndex();
            T returnValue = data[index];
            data[index] = null;
            // A null slot means the stack is empty, so the index is restored and repeated pops on
            // an empty stack stay put. A null pushed as an item is therefore indistinguishable
            // from empty.
            if (returnValue == null) IncIndex();
            return returnValue;
        }

        /// <summary>
        /// Returns the top element from stack without removing it. 
        /// When stack is empty, the returned value is not defined. 
        /// </summary>
        /// <returns>T</returns>
        public T Peep()
        {
            // Reads the slot below index with wrap-around; it is null on an empty stack, which
            // UndoEmpty and RedoEmpty rely on.
            int Trg = index - 1;
            if (Trg == -1) Trg = SizeOfUndoStack - 1;
            return data[Trg];
        }

        /// <summary>
        /// <para>Pops the last two items off the stack and returns the second popped item.</para>
        /// <para>Note, that only undo actions should be stored in stack. The second popped element is the pre-summarized effect of the last two undo operations.</para>
        /// </summary>
        /// <returns>T</returns>
        public T Rollback()
        {
            // The first popped item is discarded.
            Pop();
            return Pop();
        }
    }
}
