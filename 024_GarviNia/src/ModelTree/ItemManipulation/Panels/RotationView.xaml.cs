/*
 * Shows and edits nine numeric values (X, Y, Z, A, B, C, Cx, Cy, Cz) as dependency properties,
 * together with a visibility value and a font size. While the user types, the change handler turns
 * commas inside newly inserted text into dots. Return pushes a box's text to its bound property,
 * after expanding an entry that starts with "i" into the current value plus the given increment.
 * On focus loss, a box whose parsed text differs from its property is reset to the property's
 * value. Assigning MyVector copies all nine values from another RotationView into this one.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
	/// <summary>
	/// Interaction logic for RotationView.xaml
	/// </summary>
	public partial class RotationView : UserControl, INotifyPropertyChanged, IEditorControl

	{
		#region constructor

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}

		}



		public RotationView()
		{
			InitializeComponent();
		}
		#endregion


		/// <summary>
		/// Holds another RotationView; assigning one triggers the callback below, which copies its
		/// nine values into this control.
		/// </summary>
		public RotationView MyVector
		{
			get { return (RotationView)GetValue(MyVectorProperty); }
			set { SetValue(MyVectorProperty, value); }
		}

		public static readonly DependencyProperty MyVectorProperty = //1
			DependencyProperty.Register("MyVector", typeof(RotationView), //2
			typeof(RotationView), new PropertyMetadata(new PropertyChangedCallback(OnMyVectorPropertyChanged))); //3

		/// <summary>
		/// Reads each of the nine values from the new MyVector and assigns it here. This is a
		/// one-time copy at assignment, and later changes on the source view are not followed.
		/// </summary>
		private static void OnMyVectorPropertyChanged(DependencyObject source,
			DependencyPropertyChangedEventArgs e)//4
		{
			RotationView referent = source as RotationView; //5
			RotationView newVal = (RotationView)e.NewValue; //6
			referent.MyVector = newVal;
			referent.Xvalue = referent.MyVector.Xvalue;
			referent.Yvalue = referent.MyVector.Yvalue;
			referent.Zvalue = referent.MyVector.Zvalue;
			referent.Avalue = referent.MyVector.Avalue;
			referent.Bvalue = referent.MyVector.Bvalue;
			referent.Cvalue = referent.MyVector.Cvalue;
			referent.Cxvalue = referent.MyVector.Cxvalue;
			referent.Cyvalue = referent.MyVector.Cyvalue;
			referent.Czvalue = referent.MyVector.Czvalue;

		}

		
		public double Xvalue
		{
			get { return (double)GetValue(XvalueProperty); }
			set { SetValue(XvalueProperty, value); }
		}

		public static readonly DependencyProperty XvalueProperty = //1
			DependencyProperty.Register("Xvalue", typeof(double), //2
			typeof(RotationView), new PropertyMetadata((double)0, new PropertyChangedCallback(OnXvaluePropertyChanged))); //3

		/// <summary>
		/// Writes the new value back into the same property. Because it equals the current value,
		/// WPF raises no further change, so this does not recurse; the other value callbacks below
		/// work the same way.
		/// </summary>
		private static void OnXvaluePropertyChanged(DependencyObject source, //4
			DependencyPropertyChangedEventArgs e)
		{
			RotationView referent = source as RotationView; //5
			Double newVal = (double)e.NewValue; //6
			referent.Xvalue = newVal;
		}

		#region yvalue
		public double Yvalue
		{
			get { return (double)GetValue(YvalueProperty); }
			set { SetValue(YvalueProperty, value); }
		}

		public static readonly DependencyProperty YvalueProperty = //1
			DependencyProperty.Register("Yvalue", typeof(double), //2
			typeof(RotationView), new PropertyMetadata((double)0, new PropertyChangedCallback(OnYvaluePropertyChanged))); //3

		private static void OnYvaluePropertyChanged(DependencyObject source, //4
			DependencyPropertyChangedEventArgs e)
		{
			RotationView referent = source as RotationView; //5
			Double newVal = (double)e.NewValue; //6
			referent.Yvalue = newVal;
		}
		#endregion

		#region zvalue 
		public double Zvalue
		{
			get { return (double)GetValue(ZvalueProperty); }
			set { SetValue(ZvalueProperty, value); }
		}

		public static readonly DependencyProperty ZvalueProperty = //1
			DependencyProperty.Register("Zvalue", typeof(double), //2
			typeof(RotationView), new PropertyMetadata((double)0, new PropertyChangedCallback(OnZvaluePropertyChanged))); //3

		private static void OnZvaluePropertyChanged(DependencyObject source, //4
			DependencyPropertyChangedEventArgs e)
		{
			RotationView referent = source as RotationView; //5
			Double newVal = (double)e.NewValue; //6
			referent.Zvalue = newVal;
		}
		#endregion

		#region avalue
		public double Avalue
		{
			get { return (double)GetValue(AvalueProperty); }
			set { SetValue(AvalueProperty, value); }
		}

		public static readonly DependencyProperty AvalueProperty = //1
			DependencyProperty.Register("Avalue", typeof(double), //2
			typeof(RotationView), new PropertyMetadata((double)0, new PropertyChangedCallback(OnAvaluePropertyChanged))); //3

		private static void OnAvaluePropertyChanged(DependencyObject source, //4
			DependencyPropertyChangedEventArgs e)
		{
			RotationView referent = source as RotationView; //5
			Double newVal = (double)e.NewValue; //6
			referent.Avalue = newVal;
		}
		#endregion

		#region bvalue
		public double Bvalue
		{
			get { return (double)GetValue(BvalueProperty); }
			set { SetValue(BvalueProperty, value); }
		}

		public static readonly DependencyProperty BvalueProperty = //1
			DependencyProperty.Register("Bvalue", typeof(double), //2
			typeof(RotationView), new PropertyMetadata((double)0, new PropertyChangedCallback(OnBvaluePropertyChanged))); //3

		private static void OnBvaluePropertyChanged(DependencyObject source, //4
			DependencyPropertyChangedEventArgs e)
		{
			RotationView referent = source as RotationView; //5
			Double newVal = (double)e.NewValue; //6
			referent.Bvalue = newVal;
		}

		#endregion

		#region cvalue
		public double Cvalue
		{
			get { return (double)GetValue(CvalueProperty); }
			set { SetValue(CvalueProperty, value); }
		}

		public static readonly DependencyProperty CvalueProperty = //1
			DependencyProperty.Register("Cvalue", typeof(double), //2
			typeof(RotationView), new PropertyMetadata((double)0, new PropertyChangedCallback(OnCvaluePropertyChanged))); //3

		private static void OnCvaluePropertyChanged(DependencyObject source, //4
			DependencyPropertyChangedEventArgs e)
		{
			RotationView referent = source as RotationView; //5
			Double newVal = (double)e.NewValue; //6
			referent.Cvalue = newVal;
		}
		#endregion
		#region cxvalue
		public double Cxvalue
		{
			get { return (double)GetValue(CxvalueProperty); }
			set { SetValue(CxvalueProperty, value); }
		}

		public static readonly DependencyProperty CxvalueProperty = //1
			DependencyProperty.Register("Cxvalue", typeof(double), //2
			typeof(RotationView), new PropertyMetadata((double)0, new PropertyChangedCallback(OnCxvaluePropertyChanged))); //3

		private static void OnCxvaluePropertyChanged(DependencyObject source, //4
			DependencyPropertyChangedEventArgs e)
		{
			RotationView referent = source as RotationView; //5
			Double newVal = (double)e.NewValue; //6
			referent.Cxvalue = newVal;
		}
		#endregion
		#region cyvalue
		public double Cyvalue
		{
			get { return (double)GetValue(CyvalueProperty); }
			set { SetValue(CyvalueProperty, value); }
		}

		public static readonly DependencyProperty CyvalueProperty = //1
			DependencyProperty.Register("Cyvalue", typeof(double), //2
			typeof(RotationView), new PropertyMetadata((double)0, new PropertyChangedCallback(OnCyvaluePropertyChanged))); //3

		private static void OnCyvaluePropertyChanged(DependencyObject source, //4
			DependencyPropertyChangedEventArgs e)
		{
			RotationView referent = source as RotationView; //5
			Double newVal = (double)e.NewValue; //6
			referent.Cyvalue = newVal;
		}
		#endregion
		#region czvalue
		public double Czvalue
		{
			get { return (double)GetValue(CzvalueProperty); }
			set { SetValue(CzvalueProperty, value); }
		}

		public static readonly DependencyProperty CzvalueProperty = //1
			DependencyProperty.Register("Czvalue", typeof(double), //2
			typeof(RotationView), new PropertyMetadata((double)0, new PropertyChangedCallback(OnCzvaluePropertyChanged))); //3

		private static void OnCzvaluePropertyChanged(DependencyObject source, //4
			DependencyPropertyChangedEventArgs e)
		{
			RotationView referent = source as RotationView; //5
			Double newVal = (double)e.NewValue; //6
			referent.Czvalue = newVal;
		}
		#endregion

		#region VisilitybyRelativeRot
		public Visibility VisibilityRelativeRot
		{
			get { return (Visibility)GetValue(VisibilityRelativeRotProperty); }
			set { SetValue(VisibilityRelativeRotProperty, value); }
		}

		/// <summary>
		/// Starts as Hidden until a caller assigns another Visibility.
		/// </summary>
		public static readonly DependencyProperty VisibilityRelativeRotProperty = //1
			DependencyProperty.Register("VisibilityRelativeRot", typeof(Visibility), //2
			typeof(RotationView), new PropertyMetadata((Visibility)Visibility.Hidden, new PropertyChangedCallback(OnVisibilityRelativeRotPropertyChanged))); //3

		private static void OnVisibilityRelativeRotPropertyChanged(DependencyObject source, //4
			DependencyPropertyChangedEventArgs e)
		{
			RotationView referent = source as RotationView; //5
			Visibility newVal = (Visibility)e.NewValue; //6
			referent.VisibilityRelativeRot = newVal;

		}


		#endregion


		public double FontSizeM
		{
			get { return (double)GetValue(FontSizeMProperty); }
			set { SetValue(FontSizeMProperty, value); }
		}

		/// <summary>
		/// Defaults to 12 when no value is set.
		/// </summary>
		public static readonly DependencyProperty FontSizeMProperty =
			DependencyProperty.Register("FontSizeM", typeof(double), typeof(RotationView),
				new PropertyMetadata((double)(12)));






		/// <summary>
		/// Acts only on Return; other keys pass through untouched.
		/// </summary>
		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				TextBox t = (TextBox)sender;
				DependencyProperty prop = TextBox.TextProperty;
				#region some funny stuff
				// Nice Idea, a little incremental transform, that gets erased after enter is pressed.
				if (t.Text.StartsWith("i") || t.Text.StartsWith("I")){
				
					string s = t.Text;
					// Drops the leading i or I. For example, with Xvalue 10 and "i2.5" in box X, s
					// becomes "2.5" and the sum below is 12.5.
					s = s.Substring(1, s.Length-1);
					// An unknown box name returns NaN here, which makes the sum NaN as well.
					double currentVal = GetValueFromTBox(t.Name);
					double newValue = Double.NaN;
					try
					{
						// The increment is parsed with the invariant culture, so a dot is read as
						// the decimal point; parse errors and overflow land in the catch.
						newValue = currentVal + Convert.ToDouble(s, System.Globalization.CultureInfo.InvariantCulture);
						// Formatting uses the current culture, so a comma culture gives "12,5";
						// once the text is assigned, TextBox_TextChanged rewrites that comma as a
						// dot.
						s = newValue.ToString();
					}
					catch (Exception)
					{
						// On failure, the original text, prefix included, is kept and is still
						// pushed to the binding below.
						s = t.Text;
					}
					
					
					t.Text = s;

				}
				#endregion
				// UpdateSource writes the text, possibly expanded, into the bound property; a box
				// without a Text binding is left unchanged.
				BindingExpression binding = BindingOperations.GetBindingExpression(t, prop);
				if (binding != null) { binding.UpdateSource();}
			}
		}

		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			TextBox tb = sender as TextBox;

			// DeclareChangeBlock groups the selection and replacement edits of this loop into one
			// change unit.
			using (tb.DeclareChangeBlock())
			{//Replace Comma against decimal separator
				foreach (TextChange change in e.Changes)
				{
					if (change.AddedLength > 0)
					{
						// Selects just the inserted range so only newly typed or pasted characters
						// are rewritten. Swapping a comma for a dot keeps the length, so the
						// offsets of later changes stay valid.
						tb.Select(change.Offset, change.AddedLength);
						if(tb.SelectedText.Contains(','))
						{ 
							tb.SelectedText = tb.SelectedText.Replace(',', '.');
						}

						// Collapses the selection to the end of the inserted text, leaving the
						// caret just after it.
						tb.Select(change.Offset + change.AddedLength, 0);
					}
				}
			}
		}

		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			TextBox tbox = sender as TextBox;
			Double enteredValue = Double.NaN;
				try
				{
					// Dots are turned into commas and the result is parsed with the current
					// culture; if parsing throws, enteredValue stays NaN.
					enteredValue = Convert.ToDouble(tbox.Text.Replace('.', ','));
				}
				catch (Exception)
				{
					//ignore
				}

				// NaN never equals any value, so an unparseable entry always restores the box; for
				// example, box X showing "abc" with Xvalue 3.5 is reset to "3.5". Values are
				// formatted with the current culture and commas turned into dots for display, and
				// names not listed are ignored.
				switch (tbox.Name)
				{

					case "X":
						if (enteredValue != Xvalue)
							tbox.Text = Convert.ToString(Xvalue).Replace(',', '.');
						break;
					case "Y":
						if (enteredValue != Yvalue)
							tbox.Text = Convert.ToString(Yvalue).Replace(',', '.');
						break;
					case "Z":
						if (enteredValue != Zvalue)
							tbox.Text = Convert.ToString(Zvalue).Replace(',', '.');
						break;
					case "A":
						if (enteredValue != Avalue)
							tbox.Text = Convert.ToString(Avalue).Replace(',', '.');
						break;
					case "B":
						if (enteredValue != Bvalue)
							tbox.Text = Convert.ToString(Bvalue).Replace(',', '.');
						break;
					case "C":
						if (enteredValue != Cvalue)
							tbox.Text = Convert.ToString(Cvalue).Replace(',', '.');
						break;
					case "Cx":
						if (enteredValue != Cxvalue)
							tbox.Text = Convert.ToString(Cxvalue).Replace(',', '.');
						break;
					case "Cy":
						if (enteredValue != Cyvalue)
							tbox.Text = Convert.ToString(Cyvalue).Replace(',', '.');
						break;
					case "Cz":
						if (enteredValue != Czvalue)
							tbox.Text = Convert.ToString(Czvalue).Replace(',', '.');
						break;

			}

		}

		/// <summary>
		/// Maps a box name to the same-named value by comparing it with the names of the named text
		/// boxes; an unmatched name yields NaN.
		/// </summary>
		private double GetValueFromTBox(string tbName)
		{
			double returnValue = Double.NaN;
			if (tbName == X.Name)       returnValue =  Xvalue;
			else if (tbName == Y.Name)  returnValue =  Yvalue;
			else if(tbName == Z.Name)   returnValue =  Zvalue;
			else if (tbName == A.Name)  returnValue =  Avalue;
			else if (tbName == B.Name)  returnValue =  Bvalue;
			else if (tbName == C.Name)  returnValue =  Cvalue;
			else if (tbName == Cx.Name) returnValue =  Cxvalue;
			else if (tbName == Cy.Name) returnValue =  Cyvalue;
			else if (tbName == Cz.Name) returnValue =  Czvalue;

			return returnValue;
		}

	}
}
