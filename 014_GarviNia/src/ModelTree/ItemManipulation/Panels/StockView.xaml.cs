/*
 * Holds a diameter, a length and a shown flag as dependency properties for the XAML to bind. Text
 * boxes bound to them commit to the source on Return and reload from it on lost focus. The check
 * box sets Shown and then reports the new state to anyone subscribed to CheckChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaction logic for StockView.xaml
    /// </summary>
    public partial class StockView : UserControl, IEditorControl
    {
        /// <summary>
        /// Diameter starts at 10 and Length at 50 until a value is set or bound.
        /// </summary>
        public static readonly DependencyProperty DiameterProperty =
        DependencyProperty.Register("Diameter", typeof(double), typeof(StockView), new PropertyMetadata(10.0));
        public static readonly DependencyProperty LengthProperty =
        DependencyProperty.Register("Length", typeof(double), typeof(StockView), new PropertyMetadata(50.0));
        public static readonly DependencyProperty ShownProperty =
        DependencyProperty.Register("Shown", typeof(bool), typeof(StockView), new PropertyMetadata(false));
        public static readonly DependencyProperty FontSizeMProperty =
        DependencyProperty.Register("FontSizeM", typeof(double), typeof(StockView), new PropertyMetadata(12.0));


        public StockView()
        {
            this.InitializeComponent();
        }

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
        /// Return pushes the box's text to its bound source at once, rather than waiting for the
        /// binding's own update; a box with no Text binding is left alone.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DependencyProperty prop = TextBox.TextProperty;
                TextBox target = (TextBox)sender;

                BindingExpression binding = BindingOperations.GetBindingExpression(target, prop);
                if (binding != null) { binding.UpdateSource(); }
            }
        }

        /// <summary>
        /// Shown is updated before subscribers are told, so a handler reading Shown sees the new
        /// state.
        /// </summary>
        private void CheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            CheckBox t = (CheckBox)sender;
            Shown = (bool)t.IsChecked;
            EventCheckChangedFire((bool)t.IsChecked);
        }

        /// <summary>
        /// Reloads the text from the bound source, so after editing ends the box shows the value
        /// the source holds.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox target = (TextBox)sender;
            DependencyProperty prop = TextBox.TextProperty;
            BindingExpression binding = BindingOperations.GetBindingExpression(target, prop);
            if (binding != null) { binding.UpdateTarget(); }
        }

        /// <summary>
        /// Subscribers receive the check box's new checked state.
        /// </summary>
        public delegate void tCheckChanged(bool isChecked);
        private tCheckChanged eCheckChanged;
        /// <summary>
        /// Event used to notify its creator that the proper flag has been changed
        /// </summary>
        public event tCheckChanged CheckChanged
        {
            // The custom accessors add to and remove from the private delegate that
            // EventCheckChangedFire invokes.
            add { this.eCheckChanged += value; }
            remove { this.eCheckChanged -= value; }
        }

        private void EventCheckChangedFire(bool isChecked)
        {
            // With no subscribers the delegate is null and nothing is called.
            if (eCheckChanged != null)
                eCheckChanged(isChecked);
        }
    }
}
