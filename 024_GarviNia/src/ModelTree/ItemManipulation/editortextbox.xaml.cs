/*
 * A numeric editor control that holds edits in its inner TextBox and pushes them through the box's
 * Text binding only on command. Return commits, and so does leaving the box when
 * ValidateOnLostFocus is set. Escape, or leaving the box otherwise, reloads the text from the
 * binding source. Text that starts with "i" is read as an increment to the current Value. Typed or
 * pasted commas become dots. Each commit raises ValueChanged, and DoubleValidation checks whether
 * the text parses as a double.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using System.ComponentModel;

namespace GarviNia.ModelTree.ItemManipulation
{
    /// <summary>
    /// Interaktionslogik für EditorTextBox.xaml
    /// </summary>
    public partial class EditorTextBox : UserControl, IEditorControl, INotifyPropertyChanged
    {
		public static readonly DependencyProperty FontSizeMProperty =
			DependencyProperty.Register("FontSizeM", typeof(double), typeof(EditorTextBox), new PropertyMetadata(12.0));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(EditorTextBox), new PropertyMetadata(0.0));

        /// <summary>
        /// When true, leaving the box commits the text as Return does. When false, the default,
        /// leaving the box throws away unsaved edits by reloading the text from the source.
        /// </summary>
        public bool ValidateOnLostFocus { get; set; } = false;

        public EditorTextBox()
        {
            InitializeComponent();
		}

		public double FontSizeM
		{
			get { return (double)GetValue(FontSizeMProperty); }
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


        #region Value
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        #endregion

        #region Events

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (ValidateOnLostFocus)
                UpdateSource();
            else
                UpdateTarget();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox tBox = (TextBox)sender;

                // An "i" or "I" prefix means an increment. For example, Value 2.5 with text "i1.5"
                // parses "1.5" with the invariant culture and puts the sum 4 into the box before
                // committing it.
                if (tBox.Text.ToLower().StartsWith("i"))
                {
                    String V = tBox.Text;
                    V = V.Substring(1, V.Length - 1);
                    try
                    {
                        // The sum is formatted with the current culture. Assigning it to Text runs
                        // TextChanged, which turns any comma into a dot.
                        V = (Value + Convert.ToDouble(V, System.Globalization.CultureInfo.InvariantCulture)).ToString();
                    }
                    catch (Exception)
                    {
                        // An unparsable increment such as "iabc" restores the text from the source
                        // and returns without committing or raising ValueChanged.
                        UpdateTarget(tBox);
                        return;
                    }

                    tBox.Text = V;
                }


                UpdateSource(tBox);
            }
            else if (e.Key == Key.Escape)
            {
                UpdateTarget();
            }
        }
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tBox = (TextBox)sender;
            // Selecting everything on focus means the first keystroke replaces the whole number.
            tBox.SelectAll();
        }


        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tBox = (TextBox)sender;
            // The change block groups the comma replacements into one change that is reported when
            // the block closes. The TextChanged call this causes finds no commas left and changes
            // nothing.
            using (tBox.DeclareChangeBlock())
            {
                foreach (TextChange change in e.Changes)
                {
                    if (change.AddedLength > 0)
                    {
                        // Each inserted range, typed or pasted, is selected and its commas become
                        // dots, so pasting "1,5" yields "1.5". The replacement has the same
                        // length, so later offsets stay valid, and the caret is then put back
                        // after the range.
                        tBox.Select(change.Offset, change.AddedLength);
                        if (tBox.SelectedText.Contains(','))
                            tBox.SelectedText = tBox.SelectedText.Replace(',', '.');
                        tBox.Select(change.Offset + change.AddedLength, 0);
                    }
                }
            }
        }

        #endregion

        #region UpdateSourceTarget

        /// <summary>
        /// Uses the given box, or the control's own textBox when none is passed. ValueChanged is
        /// raised whenever a binding exists, whether or not the source accepted the text.
        /// </summary>
        private void UpdateSource(TextBox iTBox = null)
        {
            if (iTBox == null) iTBox = textBox;
            BindingExpression binding = BindingOperations.GetBindingExpression(iTBox, TextBox.TextProperty);

            if (binding != null)
            {
                binding.UpdateSource();
                EventValueChangedFire();
            }
        }

        /// <summary>
        /// Reloads the text from the binding source and discards any unsaved edit. Nothing happens
        /// when the box has no Text binding.
        /// </summary>
        private void UpdateTarget(TextBox iTBox = null)
        {
            if (iTBox == null) iTBox = textBox;
            BindingExpression be = BindingOperations.GetBindingExpression(iTBox, TextBox.TextProperty);

            if (be != null)
                be.UpdateTarget();
        }

        #endregion

        #region Events
        public delegate void tValueChanged(EditorTextBox sender);
        /// <summary>
        /// Handlers are stored in the private delegate field below, which EventValueChangedFire
        /// invokes with this control as the sender.
        /// </summary>
        public event tValueChanged ValueChanged
        {
            add
            {
                eValueChanged += value;
            }
            remove
            {
                eValueChanged -= value;
            }
        }

            tValueChanged eValueChanged;
            private void EventValueChangedFire()
        {
            if (eValueChanged != null)
                eValueChanged(this);
        }
        #endregion
    }

    #region Validate
    public class DoubleValidation : ValidationRule
    {
        /// <summary>
        /// TryParse is called without a format provider, so it uses the thread's current culture
        /// and not the cultureInfo argument.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            double result;

            String doubleString = value.ToString();
            if (Double.TryParse(doubleString, out result))
            {
                return new ValidationResult(true, null);
            }

            return new ValidationResult(false, "Invalid number format");
        }
    }
    #endregion
}
