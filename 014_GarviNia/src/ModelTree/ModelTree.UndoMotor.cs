/*
 * Keeps undo and redo history for IUndoAction objects in two bounded ring-buffer stacks and runs
 * one action at a time. DoAction, UndoAction and RedoAction each pass through StartAction first.
 * Each moves the action between the stacks depending on whether it succeeded, stores its message
 * in MSG, and raises ActionExecuted with a snapshot of whether each stack is empty. RegisterAction
 * and Clear change only the stacks. UndoActionArgs carries that snapshot to listeners.
 */
using System;

using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel.Nodes;

namespace GarviNia.ModelTree
{
	public class UndoMotor
	{
		private tActionExecuted eActionExecuted;

		public bool UndoEmpty { get { return undoStack.Peep() == null; } }
		public bool RedoEmpty { get { return redoStack.Peep() == null; } }
		public string MSG { get; private set; }
		public bool IsRunning { get; private set; }

		private UndoStack<IUndoAction> undoStack = new UndoStack<IUndoAction>();
		private UndoStack<IUndoAction> redoStack = new UndoStack<IUndoAction>();
		private readonly object startLock = new object();

		public UndoMotor()
		{
		}

		/// <summary>
		/// Returns false only on a start timeout or an exception. A command that runs but reports
		/// failure still makes this return true; that command is not pushed, and its failure
		/// reaches callers through MSG and the event.
		/// </summary>
		public bool DoAction(IUndoAction iAction)
		{
			bool start = StartAction();
			if(!start)
				return false;

			try
			{
				bool success = iAction.Do();
				if(success)
				{
					undoStack.Push(iAction);
					redoStack.Empty();
				}

				MSG = iAction.ErrorMSG;
				FireActionExecutedEvent(iAction, success, UndoActionArgs.eActionType.Do);
				IsRunning = false;
				return true;
			}
			catch(Exception e)
			{
				MSG = e.Message;
				IsRunning = false;
				return false;
			}
		}

		public bool UndoAction()
		{
			bool start = StartAction();
			if(!start)
				return false;

			try
			{
				// Pop returns null on an empty stack; then nothing runs, no event fires, and the
				// method still returns true.
				IUndoAction action = undoStack.Pop();
				if(action != null)
				{
					bool success = action.Undo();
					if(success)
					{
						redoStack.Push(action);
					}

					MSG = action.ErrorMSG;
					FireActionExecutedEvent(action, success, UndoActionArgs.eActionType.Undo);
				}

				IsRunning = false;
				return true;
			}
			catch(Exception e)
			{
				MSG = e.Message;
				IsRunning = false;
				return false;
			}
		}

		public bool RedoAction()
		{
			bool start = StartAction();
			if(!start)
				return false;

			try
			{
				IUndoAction action = redoStack.Pop();
				if(action != null)
				{
					bool success = action.Do();
					if(success)
					{
						undoStack.Push(action);
					}

					MSG = action.ErrorMSG;
					FireActionExecutedEvent(action, success, UndoActionArgs.eActionType.Redo);
				}

				IsRunning = false;
				return true;
			}
			catch(Exception e)
			{
				MSG = e.Message;
				IsRunning = false;
				return false;
			}
		}

		public bool RegisterAction(IUndoAction iAction)
		{
			bool start = StartAction();
			if(!start)
				return false;

			undoStack.Push(iAction);
			redoStack.Empty();
			IsRunning = false;
			return true;
		}

		public void Clear()
		{
			bool start = StartAction();
			if(!start)
				return;

			undoStack.Empty();
			redoStack.Empty();
			IsRunning = false;
		}

		public IUndoAction[] GetUndoCmds()
		{
			return undoStack.ToArray();
		}

		public IUndoAction[] GetRedoCmds()
		{
			return redoStack.ToArray();
		}

		/// <summary>
		/// Waits while another action holds IsRunning, checking every 10 ms up to 200 times (about
		/// 2 seconds). It holds the lock while waiting, so other callers queue behind it. Whoever
		/// gets through must reset IsRunning when done.
		/// </summary>
		bool StartAction()
		{
			lock(startLock)
			{
				int i = 0;
				while(IsRunning && i < 200)
				{
					System.Threading.Thread.Sleep(10);
					i++;
				}

				IsRunning = true;

				if(i >= 200)
				{
					MSG = "Execution timeout: command aborted because previous command is still not finished!";
					return false;
				}
				else
					return true;
			}
		}

		public delegate void tActionExecuted(UndoActionArgs iArgs);
		public event tActionExecuted ActionExecuted
		{
			add { eActionExecuted += value; }
			remove { eActionExecuted -= value; }
		}
		private void FireActionExecutedEvent(IUndoAction iCmd, bool iSucceeded, UndoActionArgs.eActionType iCmdType)
		{
			if(eActionExecuted != null)
				eActionExecuted(new UndoActionArgs(iCmd, iSucceeded, UndoEmpty, RedoEmpty, iCmdType));
		}
	}

	public struct UndoActionArgs
	{
		public enum eActionType { None, Do, Undo, Redo }
		public readonly IUndoAction Cmd;
		public readonly bool Succeeded;
		public readonly bool UndoStackEmpty;
		public readonly bool RedoStackEmpty;
		public readonly UndoActionArgs.eActionType CmdType;

		public UndoActionArgs(IUndoAction iCmd, bool iSucceeded, bool iUndoEmpty, bool iRedoEmpty, UndoActionArgs.eActionType iCmdType)
		{
			Cmd = iCmd;
			Succeeded = iSucceeded;
			UndoStackEmpty = iUndoEmpty;
			RedoStackEmpty = iRedoEmpty;
			CmdType = iCmdType;
		}
	}

	/// <summary>
	/// Fixed circular stack of 100 slots. index points one past the top, and null marks an empty
	/// slot. Pushing past 100 overwrites the oldest entry, so only the newest 100 are kept.
	/// </summary>
	public class UndoStack<T> where T : class
	{
		public const int SizeOfUndoStack = 100;
		T[] data = new T[SizeOfUndoStack];
		int index = 0;

		public UndoStack()
		{
			Empty();
		}

		public void Empty()
		{
			for(int i = 0; i < SizeOfUndoStack; i++)
				data[i] = default(T);
			index = 0;
		}

		public void Push(T pushData)
		{
			data[index] = pushData;
			IncIndex();
		}

		void IncIndex()
		{
			index++;
			if(index == SizeOfUndoStack)
				index = 0;
		}

		void DecIndex()
		{
			index--;
			if(index == -1)
				index = SizeOfUndoStack - 1;
		}

		/// <summary>
		/// Steps back and takes the top entry. If that slot is empty, it steps forward again so
		/// index does not move, and null is returned.
		/// </summary>
		public T Pop()
		{
			DecIndex();
			T stackData = data[index];
			data[index] = default(T);
			if(stackData == null)
				IncIndex();
			return stackData;
		}

		public T Peep()
		{
			int i = index - 1;
			if(i == -1)
				i = SizeOfUndoStack - 1;
			return data[i];
		}

		/// <summary>
		/// Removes the top entry and returns the one beneath it, which is removed as well.
		/// </summary>
		public T Rollback()
		{
			Pop();
			return Pop();
		}

		/// <summary>
		/// Counts the non-null slots, then reads from index around the ring so entries come out
		/// oldest first. For example, after pushing A, B and C into a fresh stack, index is 3,
		/// slots 3 to 99 are null, and the result is [A, B, C].
		/// </summary>
		public T[] ToArray()
		{
			int count = 0;
			for(int i = 0; i < SizeOfUndoStack; i++)
				if(data[i] != null)
					count++;
			T[] arr = new T[count];
			int n = 0;
			for(int i = 0; i < SizeOfUndoStack; i++)
			{
				T item = data[(index + i) % SizeOfUndoStack];
				if(item != null)
					arr[n++] = item;
			}
			return arr;
		}
	}
}
