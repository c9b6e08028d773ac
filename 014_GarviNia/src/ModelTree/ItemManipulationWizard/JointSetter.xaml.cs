/*
 * Edits one joint property on a wizard page, chosen by a mode: the axis direction, the rotation
 * centre, or the min/max limits. Init creates the input controls in code and stores them in
 * dependency properties so the XAML can host them; it also attaches handlers that turn every edit
 * into an InputChanged request through OpRequestUI. Show loads the values for the current mode
 * from JointProps and keeps the slider it is given. The slider's first value is saved in AxVal so
 * that Reset_Click or ResetSlider can bring it back. Init must be called before Show or any
 * getter, because those use the controls it creates.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GarviNia.ModelTree.DataHandling;
using System.Collections.ObjectModel;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems;
using System.Collections.Generic;
using GarviNia.ModelTree.Command;
using System.ComponentModel;

namespace GarviNia.ModelTree.ItemManipulationWizard {
	/// <summary>
	/// Holds either a changed corner or a changed value. Each constructor sets the other member to
	/// None or null.
	/// </summary>
	internal struct FrameMovement {
		public eCorner ChangedCorner { get; private set; }
		public ChangedValue ChangedVal { get; private set; }
		public FrameMovement(eCorner iCorner) {
			ChangedCorner = iCorner;
			ChangedVal = null;
		}
		public FrameMovement(ChangedValue iVal) {
			ChangedVal = iVal;
			ChangedCorner = eCorner.None;
		}
	}
	/// <summary>
	/// Interaction logic for JointSetter.xaml
	/// </summary>
	public partial class JointSetter : UserControl, INotifyPropertyChanged, IMenuItemUI {
		public static readonly DependencyProperty FontSizeMProperty =
			DependencyProperty.Register(
			"FontSizeM", typeof(double), typeof(JointSetter), new PropertyMetadata(12.0));

		/// <summary>
		/// The default collection is created once, at registration. So every JointSetter that does
		/// not assign its own shares the same six direction items, which cover the minus and plus
		/// ends of each axis.
		/// </summary>
		public static readonly DependencyProperty ComboBDirectionProperty =
			DependencyProperty.Register(
			"ComboBDirection", typeof(ObservableCollection<CornerCBox>), typeof(JointSetter),
			new PropertyMetadata(new ObservableCollection<CornerCBox>() {
				new CornerCBox(eCorner.XM), new CornerCBox(eCorner.XP), new CornerCBox(eCorner.YM), new CornerCBox(eCorner.YP), new CornerCBox(eCorner.ZM), new CornerCBox(eCorner.ZP) }));

		public double FontSizeM { get { return (double)GetValue(FontSizeMProperty); } set { SetValue(FontSizeMProperty, value); } }
		/// <summary>
		/// NaN means no slider value is stored. Show stores the value only while this is NaN, and
		/// ResetSlider clears it back to NaN.
		/// </summary>
		private double AxVal { get; set; } = double.NaN;
		public ObservableCollection<CornerCBox> ComboBDirection { get { return (ObservableCollection<CornerCBox>)GetValue(ComboBDirectionProperty); } set { SetValue(ComboBDirectionProperty, value); } }
		public static readonly DependencyProperty LimitMaxProperty = DependencyProperty.Register(
			"LimitMax", typeof(double), typeof(JointSetter), new PropertyMetadata(0.0));
		public static readonly DependencyProperty LimitMinProperty = DependencyProperty.Register(
			"LimitMin", typeof(double), typeof(JointSetter), new PropertyMetadata(0.0));
		public double LimitMax { get { return (double)GetValue(LimitMaxProperty); } set { SetValue(LimitMaxProperty, value); } }
		public double LimitMin { get { return (double)GetValue(LimitMinProperty); } set { SetValue(LimitMinProperty, value); } }
		/// <summary>
		/// This and the three control properties below stay null until Init creates them.
		/// </summary>
		public static readonly DependencyProperty CustomDirViewProperty =
			DependencyProperty.Register(
			"CustomDirView", typeof(CoordView), typeof(JointSetter));
		public CoordView CustomDirView { get { return (CoordView)GetValue(CustomDirViewProperty); } set { SetValue(CustomDirViewProperty, value); } }

		public static readonly DependencyProperty DirComboViewProperty =
			DependencyProperty.Register(
			"DirComboView", typeof(ComboBox), typeof(JointSetter));
		public ComboBox DirComboView { get { return (ComboBox)GetValue(DirComboViewProperty); } set { SetValue(DirComboViewProperty, value); } }

		public static readonly DependencyProperty CustomRCViewProperty =
			DependencyProperty.Register(
			"CustomRCView", typeof(CoordView), typeof(JointSetter));
		public CoordView CustomRCView { get { return (CoordView)GetValue(CustomRCViewProperty); } set { SetValue(CustomRCViewProperty, value); } }

		public static readonly DependencyProperty CustomRCComboViewProperty =
			DependencyProperty.Register(
			"CustomRCComboView", typeof(CoordSelect), typeof(JointSetter));
		public CoordSelect CustomRCComboView { get { return (CoordSelect)GetValue(CustomRCComboViewProperty); } set { SetValue(CustomRCComboViewProperty, value); } }

		public static readonly DependencyProperty TestSliderProperty =
			DependencyProperty.Register(
			"TestSlider", typeof(SliderData), typeof(JointSetter));
		public SliderData TestSlider { get { return (SliderData)GetValue(TestSliderProperty); } set { SetValue(TestSliderProperty, value); } }

		private eJointMode _mode = eJointMode.Unknown;
		/// <summary>
		/// Raising PropertyChanged lets bindings on JMode react when Init sets the mode.
		/// </summary>
		public eJointMode JMode { get { return _mode; } set { _mode = value; OnPropertyChanged("JMode"); } }
		public JointSetter() {
			InitializeComponent();
		}
		public event EditorPath.tOpRequestUI OpRequestUI;       //triggers events in main window

		public void Init(eJointMode iMode) {
			JMode = iMode;
			#region ComboBoxes .. user inputs
			DirComboView = new ComboBox();
			CustomDirView = new CoordView();
			CustomRCView = new CoordView();
			CustomRCComboView = new CoordSelect();

			// The binding's source is this control, so assigning a new ComboBDirection collection
			// also refreshes the combo box's items.
			Binding bDBinding = new Binding("ComboBDirection") { Source = this };
			DirComboView.SetBinding(ItemsControl.ItemsSourceProperty, bDBinding);
			DirComboView.SelectionChanged += Direction_SelectionChanged;

			CustomDirView.Init(eAxis.X, eAxis.Y, eAxis.Z);
			CustomDirView.ValueChanged += CustomDirView_ValueChanged;

			CustomRCView.Init(eAxis.X, eAxis.Y, eAxis.Z);
			CustomRCView.ValueChanged += CustomRCView_ValueChanged;

			// Each column offers original, minus, middle and plus for one axis, in the same order
			// as FrameSetter uses.
			CustomRCComboView.Init(
				items1: new ObservableCollection<CornerCBox>(new List<CornerCBox>() {
					new CornerCBox(eCorner.XOrig), new CornerCBox(eCorner.XM), new CornerCBox(eCorner.X0), new CornerCBox(eCorner.XP)}),
				items2: new ObservableCollection<CornerCBox>(new List<CornerCBox>() {
					new CornerCBox(eCorner.YOrig), new CornerCBox(eCorner.YM), new CornerCBox(eCorner.Y0), new CornerCBox(eCorner.YP)}),
				items3: new ObservableCollection<CornerCBox>(new List<CornerCBox>() {
				new CornerCBox(eCorner.ZOrig), new CornerCBox(eCorner.ZM), new CornerCBox(eCorner.Z0), new CornerCBox(eCorner.ZP)}));
			CustomRCComboView.ComboSelected += CustomRCComboView_ComboSelected;
			#endregion
		}
		/// <summary> Shows relevant UI elements for the current joint mode </summary>
		public void Show(JointData.JointProps iProps, SliderData iSlider) {
			switch (JMode) {
				case eJointMode.DirectionSet:
					if (iProps.AxisDir != eCorner.None) {
						// Finds the item whose corner equals AxisDir; for YP this gives index 3.
						// First throws if AxisDir is not one of the six direction corners, for
						// example X0. Changing the index raises SelectionChanged, so loading a
						// value also sends an InputChanged request.
						DirComboView.SelectedIndex = ComboBDirection.IndexOf(ComboBDirection.Where(c => c.SelectedCorner == iProps.AxisDir).First());
					} else DirComboView.SelectedIndex = -1; //unselect any position in cbox
					if (iProps.Axis != null) {
						// Only the first three entries of Axis are used; the rotation parts are
						// set to zero.
						CustomDirView.SetValues(new TransformCalc(iProps.Axis[0], iProps.Axis[1], iProps.Axis[2], 0,0,0));
					}
					break;
				case eJointMode.RotCenterSet:
					if (iProps.RotCenter != null) {
						CustomRCView.SetValues(new TransformCalc(iProps.RotCenter[0], iProps.RotCenter[1], iProps.RotCenter[2], 0, 0, 0));
                    }
					if (iProps.RotCenterCorner != null) {
						CustomRCComboView.SetSelectedItems(iProps.RotCenterCorner);
					}
					break;
				case eJointMode.LimitSet:
					if (iProps.Limits != null) {
						// Limits[0] is taken as the minimum and Limits[1] as the maximum.
						LimitMin = iProps.Limits[0];
						LimitMax = iProps.Limits[1];
                    }
					break;
				case eJointMode.Unknown:
					break;
			}
			// The slider is stored whatever the mode is. Because AxVal is captured only while it
			// is NaN, repeated Show calls keep the first value until ResetSlider clears it.
			TestSlider = iSlider;
			if (double.IsNaN(AxVal)) AxVal = TestSlider.Value;
		}
		/// <summary>
		/// Needs TestSlider to be set, so Show must have run first. Clearing AxVal afterwards lets
		/// the next Show capture a fresh starting value.
		/// </summary>
		public void ResetSlider() {
			TestSlider.Value = AxVal;
			AxVal = double.NaN;
		}
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#region local events for constraint inputs
		private void CustomDirView_ValueChanged(ChangedValue iChanged) {
			if (iChanged != null) {
				OnOperationRequest(eOperation.InputChanged, iChanged);
			}
		}
		private void Direction_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			CornerCBox cb = (CornerCBox)((ComboBox)sender).SelectedItem;
			if(cb != null) {
				OnOperationRequest(eOperation.InputChanged, cb);
			}
		}
		private void CustomRCView_ValueChanged(ChangedValue iChanged) {
			if (iChanged != null) {
				OnOperationRequest(eOperation.InputChanged, iChanged);
			}
		}
		private void CustomRCComboView_ComboSelected(CornerCBox iSelected) {
			if (iSelected != null) {
				OnOperationRequest(eOperation.InputChanged, iSelected);
			}
		}
		/// <summary>
		/// Return commits the typed text and sends the limits. Escape discards the edit through the
		/// lost-focus path; that path never reads its event args, so passing null is fine.
		/// </summary>
		private void Limits_KeyDown(object sender, KeyEventArgs e) {
			if (e.Key == Key.Return) {
				TextBox tb = (TextBox)sender;
				DependencyProperty prop = TextBox.TextProperty;
				BindingExpression binding = BindingOperations.GetBindingExpression(tb, prop);
				if (binding != null) binding.UpdateSource();
				// UpdateSource runs first so the typed text reaches the bound source before
				// LimitMin and LimitMax are read into the request.
				OnOperationRequest(eOperation.InputChanged, new double[2] { LimitMin, LimitMax });
			} else if (e.Key == Key.Escape) {
				Limits_LostFocus(sender, null);
			}
		}
		private void Limits_LostFocus(object sender, RoutedEventArgs e) {
			TextBox tb = (TextBox)sender;
			DependencyProperty prop = TextBox.TextProperty;
			BindingExpression binding = BindingOperations.GetBindingExpression(tb, prop);
			// UpdateTarget reloads the text from the source, which throws away any uncommitted
			// typing.
			if (binding != null) binding.UpdateTarget();
		}
		/// <summary>
		/// Works the same way as Limits_KeyDown, except that Return only commits the text and sends
		/// no request.
		/// </summary>
		private void SliderVal_KeyDown(object sender, KeyEventArgs e) {
			if (e.Key == Key.Return) {
				TextBox tb = (TextBox)sender;
				DependencyProperty prop = TextBox.TextProperty;
				BindingExpression binding = BindingOperations.GetBindingExpression(tb, prop);
				if (binding != null) binding.UpdateSource();
			} else if (e.Key == Key.Escape) {
				SliderVal_LostFocus(sender, null);
			}
		}
		private void SliderVal_LostFocus(object sender, RoutedEventArgs e) {
			TextBox tb = (TextBox)sender;
			DependencyProperty prop = TextBox.TextProperty;
			BindingExpression binding = BindingOperations.GetBindingExpression(tb, prop);
			if (binding != null) binding.UpdateTarget();
		}
		#endregion
		private void Slider_TouchDown(object sender, TouchEventArgs e) {
			// Marks the touch as handled so it is not routed any further.
			e.Handled = true;
		}
		private void Reset_Click(object sender, RoutedEventArgs e) {
			// Unlike ResetSlider, this keeps AxVal, so pressing Reset again returns to the same
			// stored value.
			if (TestSlider != null && !double.IsNaN(AxVal)) TestSlider.Value = AxVal;
		}
		public double[] GetLimits() => new double[2] { LimitMin, LimitMax };
		/// <summary>
		/// Returns None when nothing is selected.
		/// </summary>
		public eCorner GetAxisDir() => DirComboView.SelectedItem == null ? eCorner.None : ((CornerCBox)DirComboView.SelectedItem).SelectedCorner;
		public TransformCalc GetAxis() => CustomDirView.GetValues();
		public eCorner[] GetRotCenterCorner() => CustomRCComboView.GetSelectedItems();
		public TransformCalc GetRotCenter() => CustomRCView.GetValues();

		private void OnOperationRequest(eOperation iReqOp, object iData = null) {
			//pass userselection to flowmanager
			if (OpRequestUI != null) OpRequestUI(iReqOp, iData);
		}
	}
}
