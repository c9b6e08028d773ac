using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using GarviNia.ModelTree.ItemManipulationWizard;

namespace GarviNia.ModelTree.ItemManipulationWizard {
	/// <summary>
	/// Interaction logic for ExternalMenuItem.xaml
	/// </summary>
	public partial class ExternalMenuItem : UserControl, IMenuItemUI {

		public double FontSizeM { get; set; }

		public ExternalMenuItem() {
			InitializeComponent();
		}
		public event EditorPath.tOpRequestUI OpRequestUI;       //triggers events in main window
		#region IMenuItemUI
		public bool Show(object iUIElement) {
			if (iUIElement is FileDialog) return ShowFD((FileDialog)iUIElement);
			else return false;
		}
		private bool ShowFD(FileDialog iFD) {
			//iFD.ShowDialog -> null opened window, true/false -> button click status
			if(iFD.ShowDialog() ?? false) return true;
			return false;
		}
		#endregion
	}
}
