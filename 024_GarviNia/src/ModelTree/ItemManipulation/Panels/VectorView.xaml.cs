/*
 * Edits a four-component vecH4 through four double dependency properties, Xvalue to Wvalue, kept
 * in step with the vector in MyVector. Assigning MyVector copies its X, Y, Z and W into the four
 * properties. Changing one of them writes that component straight into the same vecH4 object, so
 * any other holder of that object sees the edit without MyVector itself changing. Pressing Enter
 * in a bound text box pushes its text to the binding source at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;


namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaktionslogik für VectorView.xaml
    /// </summary>
    public partial class VectorView : UserControl, INotifyPropertyChanged, IEditorControl
    {
        public VectorView()
        {
            // Runs before InitializeComponent so that component values set while the markup loads
            // are written into this instance's own vector, not the shared metadata default.
            // SetCurrentValue lets a binding or local value applied later take over the property.
            SetCurrentValue(MyVectorProperty, new GLVisualizerNET.vecH4());
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        //dependency properties

        public static readonly DependencyProperty MyVectorProperty = DependencyProperty.Register("MyVector", typeof(GLVisualizerNET.vecH4), typeof(
            VectorView), new PropertyMetadata(new GLVisualizerNET.vecH4(), OnMyVectorPropertyChanged));

        /// <summary>
        /// The metadata default is one shared vecH4 instance; each VectorView starts with its own
        /// vector instead, until it is given one.
        /// </summary>
        public GLVisualizerNET.vecH4 MyVector
        {
            get { return (GLVisualizerNET.vecH4)GetValue(MyVectorProperty); }
            set { SetValue(MyVectorProperty, value); }
        }

        private static void OnMyVectorPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            VectorView VectorView = source as VectorView;
            GLVisualizerNET.vecH4 MyVector = (GLVisualizerNET.vecH4)e.NewValue;
            // Each assignment below runs the matching component callback, which writes the same
            // number back into MyVector. A vector (1, 2, 3, 1) therefore ends with Xvalue to
            // Wvalue at 1, 2, 3 and 1 and the vector unchanged. A component equal to the
            // property's current value raises no callback.
            VectorView.MyVector = MyVector;
            VectorView.Xvalue = MyVector.X;
            VectorView.Yvalue = MyVector.Y;
            VectorView.Zvalue = MyVector.Z;
            VectorView.Wvalue = MyVector.W;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox tBox = (TextBox)sender;
                DependencyProperty prop = TextBox.TextProperty;
                // Text boxes without a binding on Text are ignored, and other keys keep the
                // binding's normal update timing.
                if (BindingOperations.GetBindingExpression(tBox, prop) != null)
                {
                    BindingOperations.GetBindingExpression(tBox, prop).UpdateSource();
                }
            }
        }

        //dependency properties

        public static readonly DependencyProperty XvalueProperty = DependencyProperty.Register("Xvalue", typeof(double), typeof(
            VectorView), new PropertyMetadata(0.0, OnXvaluePropertyChanged));

        public double Xvalue
        {
            get { return (double)GetValue(XvalueProperty); }
            set { SetValue(XvalueProperty, value); }
        }

        private static void OnXvaluePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            VectorView VectorView = source as VectorView;
            double value = (double)e.NewValue;
            VectorView.Xvalue = value;
            // The vecH4 is edited in place rather than replaced. The MyVector change callback does
            // not run, and every holder of that same object sees the new value.
            VectorView.MyVector.X = value;
        }

        public static readonly DependencyProperty YvalueProperty = DependencyProperty.Register("Yvalue", typeof(double), typeof(
            VectorView), new PropertyMetadata(0.0, OnYvaluePropertyChanged));

        public double Yvalue
        {
            get { return (double)GetValue(YvalueProperty); }
            set { SetValue(YvalueProperty, value); }
        }

        private static void OnYvaluePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            VectorView VectorView = source as VectorView;
            double value = (double)e.NewValue;
            VectorView.Yvalue = value;
            VectorView.MyVector.Y = value;
        }

        public static readonly DependencyProperty ZvalueProperty = DependencyProperty.Register("Zvalue", typeof(double), typeof(
            VectorView), new PropertyMetadata(0.0, OnZvaluePropertyChanged));

        public double Zvalue
        {
            get { return (double)GetValue(ZvalueProperty); }
            set { SetValue(ZvalueProperty, value); }
        }

        private static void OnZvaluePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            VectorView VectorView = source as VectorView;
            double value = (double)e.NewValue;
            VectorView.Zvalue = value;
            VectorView.MyVector.Z = value;
        }


        public static readonly DependencyProperty WvalueProperty = DependencyProperty.Register("Wvalue", typeof(double), typeof(
            VectorView), new PropertyMetadata(0.0, OnWvaluePropertyChanged));

        public double Wvalue
        {
            get { return (double)GetValue(WvalueProperty); }
            set { SetValue(WvalueProperty, value); }
        }

        private static void OnWvaluePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            VectorView VectorView = source as VectorView;
            double value = (double)e.NewValue;
            VectorView.Wvalue = value;
            // W is written through the same way as X, Y and Z, so all four components stay
            // editable.
            VectorView.MyVector.W = value;
        }


        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(Double), typeof(
            VectorView), new PropertyMetadata(12.0));

        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

    }
}
