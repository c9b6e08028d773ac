/*
 * Pairs a do command with its undo command so UndoMotor can run either one through the CMDInvoke
 * base. The object each call returns is passed to the other command through UpdateParam. Name
 * comes from the do command and is empty when it is null.
 */
using GarviNia.ModelHandling;
using GarviNia.ModelTree.Command;
using TelmeDor.MathBasics;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using TelmeDor.MathBasics.VectorMatrix;
using GarviNia.ModelTree.VisualizerInterface;
using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree
{
	public class EditorCMDExe<T, U> : CMDInvoke, IUndoAction
	{
		EditorCMDBase<T> DoCMD;
		EditorCMDBase<U> UndoCMD;

		public bool Validated { get; set; } = false;
		public string ErrorMSG { get; private set; }

		public EditorCMDExe(EditorFunc iFnPtr, EditorCMDBase<T> iDoCMD, EditorCMDBase<U> iUndoCMD)
			: base(iFnPtr)
		{
			DoCMD = iDoCMD;
			UndoCMD = iUndoCMD;
		}

		public bool Do()
		{
			DoCMD.ResetResults();
			object Res = CallEditorCMD(DoCMD);
			ErrorMSG = DoCMD.MSG;
			UndoCMD.UpdateParam(Res);
			return DoCMD.Success;
		}

		public bool Undo()
		{
			UndoCMD.ResetResults();
			object Res = CallEditorCMD(UndoCMD);
			ErrorMSG = UndoCMD.MSG;
			DoCMD.UpdateParam(Res);
			return UndoCMD.Success;
		}

		public string Name { get { return DoCMD != null?DoCMD.Name:""; } }
	}
}
