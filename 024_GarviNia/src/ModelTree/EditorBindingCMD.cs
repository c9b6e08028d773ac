/*
 * Wraps an Action as an ICommand that always reports executable; Execute ignores its parameter,
 * skips a null action, and CanExecuteChanged is never raised.
 */
using System;
using System.Windows.Input;

namespace GarviNia.ModelTree
{
    public class EditorBindingCMD : ICommand
    {
        private Action fAction;

        public EditorBindingCMD(Action iAction)
        {
            this.fAction = iAction;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            if(fAction != null) fAction.Invoke();
        }
    }
}
