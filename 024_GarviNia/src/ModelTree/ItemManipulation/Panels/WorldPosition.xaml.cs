/*
 * Displays a position as three doubles, Xvalue, Yvalue and Zvalue, which SetWorldPos fills from a
 * matH4. Unlike the vector panel, these properties hold copies, and changing them writes nothing
 * back to any matrix.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;


namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaktionslogik für WorldPosition.xaml
    /// </summary>
    public partial class WorldPosition : UserControl, INotifyPropertyChanged, IEditorControl
    {
        public WorldPosition()
        {
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }



        //dependency properties

        public static readonly DependencyProperty XvalueProperty = DependencyProperty.Register("Xvalue", typeof(double), typeof(
            WorldPosition), new PropertyMetadata(0.0, OnXvaluePropertyChanged));

        public double Xvalue
        {
            get { return (double)GetValue(XvalueProperty); }
            set { SetValue(XvalueProperty, value); }
        }

        /// <summary>
        /// Reassigning e.NewValue stores the value that is already set, so WPF sees no change and
        /// nothing further happens; the Y and Z callbacks behave the same.
        /// </summary>
        private static void OnXvaluePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            WorldPosition WorldPosition = source as WorldPosition;
            double value = (double)e.NewValue;
            WorldPosition.Xvalue = value;
        }

        public static readonly DependencyProperty YvalueProperty = DependencyProperty.Register("Yvalue", typeof(double), typeof(
            WorldPosition), new PropertyMetadata(0.0, OnYvaluePropertyChanged));

        public double Yvalue
        {
            get { return (double)GetValue(YvalueProperty); }
            set { SetValue(YvalueProperty, value); }
        }

        private static void OnYvaluePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            WorldPosition WorldPosition = source as WorldPosition;
            double value = (double)e.NewValue;
            WorldPosition.Yvalue = value;
        }

        public static readonly DependencyProperty ZvalueProperty = DependencyProperty.Register("Zvalue", typeof(double), typeof(
            WorldPosition), new PropertyMetadata(0.0, OnZvaluePropertyChanged));

        public double Zvalue
        {
            get { return (double)GetValue(ZvalueProperty); }
            set { SetValue(ZvalueProperty, value); }
        }

        private static void OnZvaluePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            WorldPosition WorldPosition = source as WorldPosition;
            double value = (double)e.NewValue;
            WorldPosition.Zvalue = value;
        }

        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(Double), typeof(
            WorldPosition), new PropertyMetadata(12.0));

        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        /// <summary>
        /// Takes X, Y and Z of the matrix's w vector and ignores its W, so a w of (4, -2, 7, 1)
        /// shows 4, -2 and 7. A null matrix sets all three to NaN rather than 0.
        /// </summary>
        public void SetWorldPos(GLVisualizerNET.matH4 worldTrafo)
        {
            if (worldTrafo != null)
            {
                Xvalue = worldTrafo.w.X;
                Yvalue = worldTrafo.w.Y;
                Zvalue = worldTrafo.w.Z;
            }
            else
            {
                Xvalue = Double.NaN;
                Yvalue = Double.NaN;
                Zvalue = Double.NaN;
            }
        }
    }
}
