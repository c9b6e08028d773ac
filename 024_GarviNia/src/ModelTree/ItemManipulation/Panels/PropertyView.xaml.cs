/*
 * Edits an axis description (position, direction, label, offset and order) through text boxes
 * bound to this control's notifying properties. Update copies an incoming AxisProps into those
 * properties, and each setter raises PropertyChanged so the bound boxes refresh. When Return is
 * pressed in a box, the handler parses the text, builds a fresh AxisProps from the current
 * property values with that one component replaced, and raises AxisPropChanged with it. That path
 * does not change the view's own properties, so the display only moves when Update or a setter is
 * called again. Escape re-reads the bound value into the box and discards the typed text.
 */
using static GarviNia.ModelTree.ItemManipulation.ItemEditor;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using System.Threading;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
	/// <summary>
	/// Interaction logic for PropertyView.xaml
	/// </summary>
	public partial class PropertyView : UserControl, IEditorControl, INotifyPropertyChanged
	{

		
		#region constructor

		private string fVarName = "";
		private int fOrder = 0;
		private double fVarOffset = 0 ;
		/// <summary>
		/// Three components indexed 0 to 2 as X, Y, Z behind the AxisDir properties; fAxPos below
		/// uses the same layout for the AxPos properties.
		/// </summary>
		private double[] fAxisDir = new double[3];
		private double[] fAxPos = new double[3];
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Every setter below calls this, even when the assigned value equals the old one.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}

		}

		public PropertyView()
		{
			InitializeComponent();
		}
		#endregion

		public string VarName { get { return fVarName; } set { fVarName = value; OnPropertyChanged("VarName"); } }
		public int Order { get { return fOrder; } set { fOrder = value; OnPropertyChanged("Order"); } }
		public double VarOffset { get { return fVarOffset; } set { fVarOffset = value; OnPropertyChanged("VarOffset"); } }
		public double AxisDirX { get { return fAxisDir[0]; } set { fAxisDir[0] = value; OnPropertyChanged("AxisDirX"); } }
		public double AxisDirY { get { return fAxisDir[1]; } set { fAxisDir[1] = value; OnPropertyChanged("AxisDirY"); } }
		public double AxisDirZ { get { return fAxisDir[2]; } set { fAxisDir[2] = value; OnPropertyChanged("AxisDirZ"); } }

		public double AxPosX { get { return fAxPos[0]; } set { fAxPos[0] = value; OnPropertyChanged("AxPosX"); } }
		public double AxPosY { get { return fAxPos[1]; } set { fAxPos[1] = value; OnPropertyChanged("AxPosY"); } }
		public double AxPosZ { get { return fAxPos[2]; } set { fAxPos[2] = value; OnPropertyChanged("AxPosZ"); } }

		public double FontSizeM
		{
			get { return (double)GetValue(FontSizeMProperty); }
			set { SetValue(FontSizeMProperty, value); }
		}

		/// <summary>
		/// Defaults to 12 when no value is set.
		/// </summary>
		public static readonly DependencyProperty FontSizeMProperty =
			DependencyProperty.Register("FontSizeM", typeof(double), typeof(PropertyView),
				new PropertyMetadata((double)(12)));



		#region Event Handlers

		private void AxPosDir_KeyDown(object sender, KeyEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox != null)
			{
				if (e.Key == Key.Return)
				{
					string s = textBox.Text;
					Double result = 0;
					// Commas and dots both become the current culture's decimal separator, so
					// "1,5" and "1.5" parse alike: on a dot culture the first replace does the
					// work and the second changes nothing, on a comma culture it is the other way
					// round.
					s = s.Replace(",", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
					s = s.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
					// Text that still fails to parse is ignored: no event fires and the box keeps
					// what was typed.
					if (Double.TryParse(s, out result))
					{
						// The box name picks the component. Pos boxes set position index 0 to 2
						// and AxDir boxes set direction index 0 to 2; any other name does nothing.
						switch (textBox.Name)
						{
							case "PosX":
								SetAxisCenterPoint(0, result);
								break;
							case "PosY":
								SetAxisCenterPoint(1, result);
								break;
							case "PosZ":
								SetAxisCenterPoint(2, result);
								break;
							case "AxDirX":
								SetAxisOrientation(0, result);
								break;
							case "AxDirY":
								SetAxisOrientation(1, result);
								break;
							case "AxDirZ":
								SetAxisOrientation(2, result);
								break;
						}
					}
				}
				else if (e.Key == Key.Escape)
				{
					// Reuses the focus-loss handler to restore the box from its binding, which
					// discards the edit.
					TBox_LostFocus(sender, new RoutedEventArgs());
				}
			}
		}
		private void TBox_LostFocus(object sender, RoutedEventArgs e)

		{
			if (sender is TextBox)
			{
				TextBox t = sender as TextBox;

				DependencyProperty prop = TextBox.TextProperty;

				// UpdateTarget copies the bound source value back into Text; a box without a Text
				// binding is left as it is.
				BindingExpression binding = BindingOperations.GetBindingExpression(t, prop);
				if (binding != null) { binding.UpdateTarget(); }
			}
		}

		private void VarName_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				AxisProps values = GetActualValues();
				// The label is taken verbatim, without parsing, so an empty box sends an empty
				// label.
				values.Label = (sender as TextBox).Text;
				EventAxisPropChangedFire(values);
			}
			else if (e.Key == Key.Escape)
				TBox_LostFocus(sender, new RoutedEventArgs());
		}

		private void Order_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				AxisProps values = GetActualValues();
				int newOrder = values.Order;
				String s = (sender as TextBox).Text;
				// A failed parse makes TryParse write 0 into newOrder, but the guard keeps the old
				// order; the event still fires, with unchanged values.
				if (Int32.TryParse(s, out newOrder)) values.Order = newOrder;
				EventAxisPropChangedFire(values);
			}
			else if (e.Key == Key.Escape)
				TBox_LostFocus(sender, new RoutedEventArgs());
		}

		private void VarOffset_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				AxisProps values = GetActualValues();
				Double newOffset = values.Offset;
				String s = (sender as TextBox).Text;
				// The offset is parsed with the current culture as typed, without the comma/dot
				// normalisation the axis boxes get; a failed parse keeps the old offset and the
				// event still fires.
				if (Double.TryParse(s, out newOffset)) values.Offset = newOffset;
				EventAxisPropChangedFire(values);
			}
			else if (e.Key == Key.Escape)
				TBox_LostFocus(sender, new RoutedEventArgs());
		}


		#endregion Event Handlers

		private void SetAxisCenterPoint(int iIdx, Double iValue)
		{
			// GetActualValues hands out freshly allocated arrays, so writing one index here
			// changes only the outgoing AxisProps, not fAxPos.
			AxisProps values = GetActualValues();
			values.Position[iIdx] = iValue;
			EventAxisPropChangedFire(values);
		}
		private void SetAxisOrientation(int iIdx, Double iValue)
		{
			AxisProps values = GetActualValues();
			values.Orientation[iIdx] = iValue;
			EventAxisPropChangedFire(values);
		}
		/// <summary>
		/// Copies all fields of vals into the bound properties; Position and Orientation must each
		/// have at least three entries.
		/// </summary>
		public void Update(AxisProps vals)
		{
			AxPosX = vals.Position[0];
			AxPosY = vals.Position[1];
			AxPosZ = vals.Position[2];
			AxisDirX = vals.Orientation[0];
			AxisDirY = vals.Orientation[1];
			AxisDirZ = vals.Orientation[2];

			VarName = vals.Label;
			VarOffset = vals.Offset;
			Order = vals.Order;
		}

		/// <summary>
		/// Snapshots the current property values into a new AxisProps, allocating new position and
		/// direction arrays on each call.
		/// </summary>
		private AxisProps GetActualValues()
		{
			double[] axPos = new double[] { AxPosX, AxPosY, AxPosZ };
			double[] axDirec = new double[] { AxisDirX, AxisDirY, AxisDirZ };
			String sLabel = VarName;
			double dOffset = VarOffset;
			int iOrder = Order;
			return new AxisProps(axPos, axDirec, sLabel, dOffset, iOrder);

		}

		#region Event Handler
		public delegate void tAxisPropChanged(ItemEditor.AxisProps newAxProps);

		/// <summary>
		/// Backing delegate for AxisPropChanged; the explicit add and remove only combine handlers
		/// into it and remove them from it.
		/// </summary>
		private tAxisPropChanged eAxisPropChanged;

		public event tAxisPropChanged AxisPropChanged
		{
			add
			{
				eAxisPropChanged += value;
			}

			remove
			{
				eAxisPropChanged -= value;
			}
		}

		/// <summary>
		/// Invokes the subscribed handlers synchronously; when there are none, the change is
		/// dropped.
		/// </summary>
		private void EventAxisPropChangedFire(ItemEditor.AxisProps newAxProps)
		{
			if (eAxisPropChanged != null)
				eAxisPropChanged(newAxProps);
		}
		#endregion Event Handler


	}


}
