/*
 * Shows a 4×4 matrix of type matH4 by handing its x, y, z and w vectors to the child elements X,
 * Y, Z and W whenever MyMatrix changes. The registered default is a single matH4 shared by every
 * MatrixView. WPF does not run the change callback for a default, so the children are fed only
 * once a value is assigned.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;


namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaktionslogik für MatrixView.xaml
    /// </summary>
    public partial class MatrixView : UserControl, INotifyPropertyChanged
    {
        public MatrixView()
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

        public static readonly DependencyProperty MyMatrixProperty = DependencyProperty.Register("MyMatrix", typeof(GLVisualizerNET.matH4), typeof(
            MatrixView), new PropertyMetadata(new GLVisualizerNET.matH4(), OnMyMatrixPropertyChanged));

        public GLVisualizerNET.matH4 MyMatrix
        {
            get { return (GLVisualizerNET.matH4)GetValue(MyMatrixProperty); }
            set { SetValue(MyMatrixProperty, value); }
        }

        private static void OnMyMatrixPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            MatrixView MatrixView = source as MatrixView;
            GLVisualizerNET.matH4 MyMatrix = (GLVisualizerNET.matH4)e.NewValue;
            MatrixView.MyMatrix = MyMatrix;
            // vecH4 is a reference type, since VectorView writes through MyVector.X. Each child
            // therefore receives the matrix's own row object, and in-place edits made through it
            // change this matrix.
            MatrixView.X.MyVector = MatrixView.MyMatrix.x;
            MatrixView.Y.MyVector = MatrixView.MyMatrix.y;
            MatrixView.Z.MyVector = MatrixView.MyMatrix.z;
            MatrixView.W.MyVector = MatrixView.MyMatrix.w;
        }

    }
}
