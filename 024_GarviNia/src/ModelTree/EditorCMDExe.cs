using GarviNia.ModelTree.Command;

namespace GarviNia.ModelTree
{
    /// <summary><para><c>EditorCMDExe</c> is an action allowed for <c>UndoMotor</c>. Passing an instance to <c>UndoMotor.DoAction</c> lets
    /// <c>UndoMotor</c> call the explicit <c>do-action</c> delegated by <c>EditorCMDBase&lt;T&gt;</c>. After action, <c>UndoMotor.UndoAction</c></para>
    /// calls undo-action.</summary>
    /// <typeparam name="T">Type of the operation/do-action parameter</typeparam>
    /// <typeparam name="U">Type of the undone-/undo-action parameter</typeparam>
    public class EditorCMDExe<T, U> : CMDInvoke, IUndoAction
    {
        /// <summary>Stores displayable output string of last action</summary>
        public string ErrorMSG { get; private set; }

        /// <summary>Name field is passed by <c>DoCMD</c></summary>
        public string Name { get { return (DoCMD != null ? DoCMD.Name : ""); } }

        /// <summary><para>Constructor</para></summary>
        /// <param name="iDoCMD">Operation/Do-action</param>
        /// <param name="iUndoCMD">Undone-/Undo-action</param>
        public EditorCMDExe(EditorFunc iFnPtr, EditorCMDBase<T> iDoCMD, EditorCMDBase<U> iUndoCMD)
            : base(iFnPtr)
        {
            this.DoCMD = iDoCMD;
            this.UndoCMD = iUndoCMD;
        }

        /// <summary>Performs the do action for outer call</summary>
        /// <returns>Operation result</returns>
        public bool Do()
        {
            DoCMD.ResetResults();
            // The result of the do command becomes the parameter of the undo command, so undo can
            // reverse exactly what was done.
            object Result = this.CallEditorCMD<T>(DoCMD);

            ErrorMSG = DoCMD.MSG;
            // Set even when Do failed, so a later Undo uses whatever the failed call returned.
            UndoCMD.UpdateParam(Result);
            return DoCMD.Success;
        }
        /// <summary>Performs the undone action for outer call</summary>
        /// <returns>Operation result</returns>
        public bool Undo()
        {
            UndoCMD.ResetResults();
            object Result = this.CallEditorCMD<U>(UndoCMD);
            ErrorMSG = UndoCMD.MSG;
            // Feeding the undo result back into DoCMD lets a later redo reproduce the original
            // effect.
            DoCMD.UpdateParam(Result);
            return UndoCMD.Success;
        }
        /// <summary>Has no effect for this action type</summary>
        /// <param name="iUpdater">Updated values: Type of value and value type depend on the context of the action</param>
        /// <returns><c>true</c></returns>
        public bool Update(object iUpdater)
        {
            // Always succeeds and ignores its argument.
            return true;
        }

        /// <summary>Operation/Do-action</summary>
        private EditorCMDBase<T> DoCMD;
        /// <summary>Undone-/Undo-action</summary>
        private EditorCMDBase<U> UndoCMD;
    }
}
