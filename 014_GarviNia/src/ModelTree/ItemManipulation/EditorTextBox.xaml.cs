/*
 * Provides a numeric editor whose text box binding is either pushed to its source or reloaded from
 * it, depending on keys and focus. Return commits the text and moves focus on, Escape reverts it,
 * and losing focus does either according to ValidateOnLostFocus. Committing through an existing
 * binding raises ValueChanged. DoubleValidation checks entries against one fixed culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace GarviNia.ModelTree.ItemManipulation
{
	/// <summary>
	/// Interaction logic for EditorTextBox.xaml
	/// </summary>
	public partial class EditorTextBox : UserControl, IEditorControl, INotifyPropertyChanged
	{
		/// <summary>
		/// When true, leaving the box commits the typed text. When false, leaving discards it by
		/// reloading the text from the binding.
		/// </summary>
		public bool ValidateOnLostFocus { get; set; } = false;

		public EditorTextBox()
		{
			InitializeComponent();
		}


		public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(Double), typeof(EditorTextBox), new PropertyMetadata((Double)12.0f));
		public Double FontSizeM
		{
			get { return (Double)GetValue(FontSizeMProperty); }
			set { SetValue(FontSizeMProperty, value); }
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}


		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(Double), typeof(EditorTextBox), new PropertyMetadata((Double)0.0f));
		public Double Value
		{
			get { return (Double)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			if (ValidateOnLostFocus) UpdateSource();
			else UpdateTarget();
		}

		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				var iTB = (TextBox)sender;
				if (iTB.Text.ToLower().StartsWith("i"))
				{
					var str = iTB.Text;
					str = str.Substring(1, str.Length - 1);
					// If the remainder does not parse, the text is reverted from the binding and
					// nothing is committed, nor does focus move.
					try
					{
						str = (Value + Convert.ToDouble(str)).ToString();
					}
					catch (Exception)
					{
						UpdateTarget(iTB);
						return;
					}
					iTB.Text = str;
				}
				UpdateSource(iTB);
				iTB.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
			}
			else if (e.Key == Key.Escape)
			{
				UpdateTarget();
			}
		}

		private void TextBox_GotFocus(object sender, RoutedEventArgs e)
		{
			var iTB = (TextBox)sender;
			iTB.SelectAll();
		}

		private void UpdateSource(TextBox iTBox = null)
		{
			if (iTBox == null)
				iTBox = textBox;
			// ValueChanged fires only when a binding exists, and only after its source has been
			// updated.
			var beG = BindingOperations.GetBindingExpression(iTBox, TextBox.TextProperty);
			if (beG != null)
			{
				beG.UpdateSource();
				EventValueChangedFire();
			}
		}
		private void UpdateTarget(TextBox iTBox = null)
		{
			if (iTBox == null)
				iTBox = textBox;
			var beG = BindingOperations.GetBindingExpression(iTBox, TextBox.TextProperty);
			if (beG != null)
				beG.UpdateTarget();
		}

		/// <summary>
		/// Listeners receive the editor itself, so they can read its Value.
		/// </summary>
		public delegate void tValueChanged(EditorTextBox sender);
		private tValueChanged eValueChanged;

		public event tValueChanged ValueChanged
		{
			add { eValueChanged += value; }
			remove { eValueChanged -= value; }
		}

		private void EventValueChangedFire()
		{
			eValueChanged?.Invoke(this);
		}
	}


	public class DoubleValidation : ValidationRule
	{
		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			var result = false;
			var str = value.ToString();
			// The culture passed in is replaced, so the accepted number format does not depend on
			// the UI culture. NumberStyles.Number also allows a leading or trailing sign,
			// thousands separators and surrounding whitespace.
			cultureInfo = new CultureInfo("en-EN");
			var style = NumberStyles.Number;
			result = double.TryParse(str, style, cultureInfo, out double _);
			if (result)
				return new ValidationResult(true, null);
			return new ValidationResult(false, "Invalid number format");
		}
	}
}
