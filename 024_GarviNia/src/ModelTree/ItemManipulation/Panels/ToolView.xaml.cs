/*
 * An editor panel for a tool's diameter, length and a shown flag, held as dependency properties
 * that default to 10, 50 and false. Pressing Enter in a text box pushes its text to the bound
 * source, and leaving the box reloads the text from the source. Toggling the check box sets Shown
 * and then raises CheckChanged with the new state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaction logic for ToolView.xaml
    /// </summary>
    public partial class ToolView : UserControl, IEditorControl
    {
        public ToolView()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty DiameterProperty =
            DependencyProperty.Register("Diameter", typeof(double), typeof(ToolView), new PropertyMetadata(10.0));

        public static readonly DependencyProperty LengthProperty =
            DependencyProperty.Register("Length", typeof(double), typeof(ToolView), new PropertyMetadata(50.0));

        public static readonly DependencyProperty ShownProperty =
            DependencyProperty.Register("Shown", typeof(bool), typeof(ToolView), new PropertyMetadata(false));

        public static readonly DependencyProperty FontSizeMProperty =
            DependencyProperty.Register("FontSizeM", typeof(double), typeof(ToolView), new PropertyMetadata(12.0));

        public double Diameter
        {
            get { return (double)GetValue(DiameterProperty); }
            set { SetValue(DiameterProperty, value); }
        }

        public double Length
        {
            get { return (double)GetValue(LengthProperty); }
            set { SetValue(LengthProperty, value); }
        }

        public bool Shown
        {
            get { return (bool)GetValue(ShownProperty); }
            set { SetValue(ShownProperty, value); }
        }
        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        /// <summary>
        /// Commits the text box's binding on Enter; a text box with no binding on Text is ignored.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key==Key.Return)
            {
                TextBox tb = (TextBox)sender;
                DependencyProperty prop = TextBox.TextProperty;

                BindingExpression binding = BindingOperations.GetBindingExpression(tb, prop);
                if (binding != null) { binding.UpdateSource(); }
            }
        }

        /// <summary>
        /// IsChecked.Value needs a two-state check box, because a null state would throw. Shown is
        /// set before listeners are told, so they already see the new value.
        /// </summary>
        private void CheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            CheckBox chb = (CheckBox)sender;
            Shown = chb.IsChecked.Value;

            EventCheckChangedFire(chb.IsChecked.Value);
        }

        /// <summary>
        /// Reloads the text from the bound source, so the box ends up showing the source's value.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            DependencyProperty prop = TextBox.TextProperty;

            BindingExpression binding = BindingOperations.GetBindingExpression(tb, prop);
            if (binding != null) { binding.UpdateTarget(); }
        }

        public delegate void tCheckChanged(bool isChecked);
        /// <summary>
        /// This is the backing delegate for CheckChanged; it is private, so only this control
        /// invokes it.
        /// </summary>
        private tCheckChanged eCheckChanged;
        public event tCheckChanged CheckChanged
        {
            add { eCheckChanged += value; }
            remove { eCheckChanged -= value; }
        }

        /// <summary>
        /// Raises nothing when no handler is attached.
        /// </summary>
        private void EventCheckChangedFire(bool isChecked)
        {
            if (eCheckChanged != null) eCheckChanged(isChecked);
        }
    }
}
