using System;
using System.Windows.Input;

namespace GarviNia.ModelTree
{
	public class EditorBindingCMD : ICommand
	{
		private Action fAction;

		public EditorBindingCMD(Action iAction)
		{
			fAction = iAction;
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter)
		{
			// part of business logic to determine if the UICommand can execute in its current state
			return true;
		}

		public void Execute(object parameter)
		{
			if(fAction != null)
				fAction();  // business logic to execute when the UICommand executes
		}
	}
}
