/*
 * Edits a frame's target pose on a wizard page: one coordinate box holds X, Y, Z translation,
 * another holds A, B, C rotation, and a three-column selector picks a reference corner for each
 * axis. Init has to run before the boxes are read or written, because it gives them their axes and
 * corner choices. Value edits and corner picks are turned into InputChanged requests and raised
 * through OpRequestUI. The caller can also read or restore the pose and the corner selection
 * directly through the get and set methods.
 */
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace GarviNia.ModelTree.ItemManipulationWizard {
	/// <summary>
	/// Interaction logic for FrameSetter.xaml
	/// </summary>
	public partial class FrameSetter : UserControl, IMenuItemUI {
		/// <summary>
		/// Registered as a dependency property with a default of 12.0, so XAML can bind to it and
		/// style it.
		/// </summary>
		public static readonly DependencyProperty FontSizeMProperty =
			DependencyProperty.Register(
			"FontSizeM", typeof(double), typeof(FrameSetter), new PropertyMetadata(12.0));

		public double FontSizeM { get { return (double)GetValue(FontSizeMProperty); } set { SetValue(FontSizeMProperty, value); } }
		public event EditorPath.tOpRequestUI OpRequestUI;       //triggers events in main window

		public FrameSetter() {
			InitializeComponent();
		}
		public void Init() {
			#region Frame movement CBoxes
			xyzTBox.Init(eAxis.X, eAxis.Y, eAxis.Z);
			abcTBox.Init(eAxis.A, eAxis.B, eAxis.C);
			cBox.Init(
				items1: new ObservableCollection<CornerCBox>(new List<CornerCBox>() { 
					new CornerCBox(eCorner.XOrig), new CornerCBox(eCorner.XM), new CornerCBox(eCorner.X0), new CornerCBox(eCorner.XP)}),
				items2: new ObservableCollection<CornerCBox>(new List<CornerCBox>() { 
					new CornerCBox(eCorner.YOrig), new CornerCBox(eCorner.YM), new CornerCBox(eCorner.Y0), new CornerCBox(eCorner.YP)}),
				items3: new ObservableCollection<CornerCBox>(new List<CornerCBox>() {
					new CornerCBox(eCorner.ZOrig), new CornerCBox(eCorner.ZM), new CornerCBox(eCorner.Z0), new CornerCBox(eCorner.ZP)}));
			#endregion
		}
		private void CoordView_ValueChanged(ModelTree.Command.ChangedValue iChanged) {
			if (iChanged != null) {
				TransformCalc tc = GetTargetValues();
				// The event is rebuilt to carry the whole six-value pose, not only the edited
				// axis. For example, editing Y still sends the current X, Y, Z, A, B and C
				// together with Axis Y.
				ModelTree.Command.ChangedValue cVal = new ModelTree.Command.ChangedValue(iChanged.Axis, tc);
				OnOperationRequest(eOperation.InputChanged, cVal);
			}
		}
		private void CoordSelect_ComboSelected(CornerCBox iSelected) {
			if (iSelected != null) OnOperationRequest(eOperation.InputChanged, iSelected);
		}
		public TransformCalc GetTargetValues() {
			TransformCalc xyzTargetVal = xyzTBox.GetValues();
			TransformCalc abcTargetVal = abcTBox.GetValues();
			// Only X, Y and Z come from the translation box, and only A, B and C from the rotation
			// box; any other components those boxes return are dropped.
			return new TransformCalc(xyzTargetVal.X, xyzTargetVal.Y, xyzTargetVal.Z, abcTargetVal.A, abcTargetVal.B, abcTargetVal.C);
		}
		public void SetTargetValues(TransformCalc tc) {
			xyzTBox.SetValues(tc);
			abcTBox.SetValues(tc);
		}
		public eCorner[] GetTargetSelection() => cBox.GetSelectedItems();
		public void SetTargetSelection(eCorner[] corner) => cBox.SetSelectedItems(corner);
		/// <summary>
		/// If nothing is subscribed, the request is dropped without any error.
		/// </summary>
		private void OnOperationRequest(eOperation iReqOp, object iData = null){
			//pass userselection to flowmanager
			if (OpRequestUI != null) OpRequestUI(iReqOp, iData);
		}
	}
}
