/*
 * Sits between editor commands and UndoMotor. It wraps each do/undo command pair in an
 * EditorCMDExe and hands it to the motor. It also keeps its own UndoNames and RedoNames stacks
 * beside the motor's stacks, so names can be listed and reported through the model feedback.
 * RegisterAndExecute runs a command, while Register records one whose effect is already in place.
 * StartOnMenuPath makes later commands stay unvalidated until AffirmChanges marks them or
 * CancelChanges undoes them. Init must run before any command, because feedback goes through the
 * model data it stores.
 */
using System.Collections.Generic;

using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using GarviNia.ModelTree.DataHandling;


namespace GarviNia.ModelTree
{
	class UndoCmdInterface
	{
		ModelHandling.ModellingData		_modelData;
		UndoMotor						_actionMotor = null;
		EditorCMD						_eCMD = null;
		AsyncCMD						_aCMD = null;
		CMDCollection					_cmd;
		private NeutralMethods			_methods;

		string LastActionName { get; set; }
		Stack<string> UndoNames { get; set; } = new Stack<string>();
		Stack<string> RedoNames { get; set; } = new Stack<string>();
		/// <summary>
		/// When true, each new command is marked validated as soon as it runs; StartOnMenuPath
		/// clears it so the commands of a menu path stay open.
		/// </summary>
		bool InstantValidationMode { get; set; } = true;

		/// <summary>
		/// Set during CancelChanges so the motor events raised by the rollback are not forwarded to
		/// UndoActionExecuted listeners.
		/// </summary>
		bool CancellationInProgress { get; set; } = false;
		public UndoDemandingMethods UndoMethods
		{
			get { return _cmd!=null?_cmd.UndoMethods:null; }
		}

		public UndoCmdInterface(AsyncCMD iAsyncCMD, NeutralMethods iMethods)
		{
			_aCMD = iAsyncCMD;
			_eCMD = new EditorCMD();
			_cmd = new CMDCollection(iAsyncCMD, _eCMD, iMethods);
			_actionMotor = new UndoMotor();
			_actionMotor.ActionExecuted += UndoRedo_ActionExecuted;
			_methods = iMethods;
		}

		public void Init(ModelHandling.ModellingData iModelData, EditorHandlers iHndl)
		{
			_eCMD.Init(iHndl);
			_cmd.Init(iModelData, iHndl, this);
			_modelData = iModelData;
		}

		public void Clear()
		{
			_actionMotor.Clear();
			UndoNames.Clear();
			RedoNames.Clear();
		}

		public void Undo()
		{
			// The motor returns false only when it could not start in time or when the command
			// threw; if UndoNames is empty, nothing is reported.
			bool success = _actionMotor.UndoAction();
			if(UndoNames.Count > 0)
			{
				LastActionName = UndoNames.Pop();
				if(success)
				{
					RedoNames.Push(LastActionName);
					_modelData.ModelFeedback.SetMessage("Undo: " + LastActionName);
				}
				else
					_modelData.ModelFeedback.SetAlarm("Undo failed: " + LastActionName, _actionMotor.MSG, false);
			}
		}

		public void Redo()
		{
			bool success = _actionMotor.RedoAction();
			if(RedoNames.Count > 0)
			{
				LastActionName = RedoNames.Pop();
				if(success)
				{
					UndoNames.Push(LastActionName);
					_modelData.ModelFeedback.SetMessage("Redo: " + LastActionName);
				}
				else
					_modelData.ModelFeedback.SetAlarm("Redo failed: " + LastActionName, _actionMotor.MSG, false);
			}
		}
		public delegate T tRegisterAndExecute<T, U>(EditorCMDBase<T> iDoCmd, EditorCMDBase<U> iUndoCmd);
		/// <summary>
		/// Returns the do command's Result as left by running it; inside EditorCMDExe.Do, the undo
		/// command's parameters are filled from what the do command returned.
		/// </summary>
		public T RegisterAndExecute<T, U>(EditorCMDBase<T> iDoCMD, EditorCMDBase<U> iUndoCMD)
		{
			EditorCMDExe<T, U> cmd = new EditorCMDExe<T, U>(_eCMD, iDoCMD, iUndoCMD);
			bool success = _actionMotor.DoAction(cmd);
			// Outside instant mode the command keeps Validated false, which is how AffirmChanges
			// and CancelChanges later find the commands of the current menu path.
			if(InstantValidationMode)
				cmd.Validated = true;

			LastActionName = cmd.Name;

			if(success)
			{
				UndoNames.Push(LastActionName);
				RedoNames.Clear();

				_modelData.ModelFeedback.SetMessage(iDoCMD.Name);
			}
			else
				_modelData.ModelFeedback.SetAlarm(iDoCMD.Name, iDoCMD.MSG, false);

			return iDoCMD.Result;
		}

		public delegate bool tRegister<T, U>(EditorCMDBase<T> iRedoCmd, EditorCMDBase<U> iUndoCmd);
		/// <summary>
		/// Records a pair whose effect is already in the model, without running it. The motor
		/// raises no event for RegisterAction, so one is fired here directly with Succeeded true.
		/// </summary>
		public bool Register<T, U>(EditorCMDBase<T> iRedoCMD, EditorCMDBase<U> iUndoCMD)
		{
			EditorCMDExe<T, U> cmd = new EditorCMDExe<T, U>(_eCMD, iRedoCMD, iUndoCMD);
			bool success = _actionMotor.RegisterAction(cmd);
			if(InstantValidationMode)
				cmd.Validated = true;

			if(success)
			{
				UndoNames.Push(cmd.Name);
				RedoNames.Clear();
			}
			LastActionName = cmd.Name;
			FireUndoActionExecuted(new UndoActionArgs(cmd, true, _actionMotor.UndoEmpty, _actionMotor.RedoEmpty, UndoActionArgs.eActionType.Do));

			_modelData.ModelFeedback.SetMessage(LastActionName);

			return success;
		}

		/// <summary>
		/// Returns two lists, undo names then redo names, each newest first, because Stack.ToArray
		/// yields items in pop order.
		/// </summary>
		public List<string>[] GetUndoRedoName()
		{
			List<string> undoNames = ArrayToList(UndoNames.ToArray());
			List<string> redoNames = ArrayToList(RedoNames.ToArray());

			return new List<string>[] { undoNames, redoNames };
		}

		public TreeEditorInterface.ePermission GetPermissionLevel()
		{
			return _aCMD.PrmLvl;
		}

		public bool GetEditorAppRunning()
		{
			return _aCMD.EditorApp;
		}

		public void StartOnMenuPath()
		{
			InstantValidationMode = false;
		}

		/// <summary>
		/// The motor's undo array is oldest first, so walking from the end marks trailing
		/// unvalidated commands newest to oldest and stops at the first validated one. It then has
		/// the node validate its editor data, using the virtual selection when iNodeID is -1, and
		/// returns to instant mode.
		/// </summary>
		public void AffirmChanges(ItemManipulationWizard.ePath path, int iNodeID)
		{
			IUndoAction[] cmds = _actionMotor.GetUndoCmds();
			int index = cmds.Length - 1;
			while(index > -1 && cmds[index].Validated == false)
			{
				cmds[index].Validated = true;
				index--;
			}

			NodeView nd = iNodeID == -1 ? _methods.pGetVirtualSelected() : _methods.pGetNodeByID(iNodeID);
			if(nd != null)
				nd.ED.ValidateChanges(path);

			InstantValidationMode = true;
		}

		public void CancelChanges(ItemManipulationWizard.ePath path, int iNodeID)
		{
			if(!InstantValidationMode)
			{
				IUndoAction[] cmds = _actionMotor.GetUndoCmds();
				int index = cmds.Length - 1;
				int count = 0;
				// Counts trailing unvalidated commands. For example, with undo commands [A
				// validated, B, C] the count is 2, so C and then B are undone below.
				while(index > -1 && cmds[index].Validated == false)
				{
					count++;
					index--;
				}

				//rollback manouvre
				CancellationInProgress = true;
				bool success = false;
				for(int i = 0; i < count; i++)
				{
					success = _actionMotor.UndoAction();
					LastActionName = UndoNames.Pop();
					if(success)
						RedoNames.Push(LastActionName);
				}
				CancellationInProgress = false;

				InstantValidationMode = true;

				if(count > 0)
					_modelData.ModelFeedback.SetMessage("Operation cancelled");
			}
		}

		private List<T> ArrayToList<T>(T[] iArray)
		{
			List<T> result = new List<T>();
			for(int i = 0; i < iArray.Length; i++)
				result.Add(iArray[i]);
			return result;
		}

		public event UndoMotor.tActionExecuted UndoActionExecuted
		{
			add { eUndoActionExecuted += value; }
			remove { eUndoActionExecuted -= value; }
		}
		UndoMotor.tActionExecuted eUndoActionExecuted;
		private void FireUndoActionExecuted(UndoActionArgs iArgs)
		{
			if(eUndoActionExecuted != null)
				eUndoActionExecuted(iArgs);
		}
		private void UndoRedo_ActionExecuted(UndoActionArgs iArgs)
		{
			if(!CancellationInProgress)
				FireUndoActionExecuted(iArgs);
		}
	}
}
