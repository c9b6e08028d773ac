/*
 * Edits the look of an STL mesh item: a file name chosen by double-click, a color typed as a hex
 * code or picked in a dialog, and a transparency slider. Each input updates the matching
 * dependency property for display and then raises one of three events: FileNameChanged with the
 * full path, ColorChanged with a System.Drawing.Color, and TransparencyChanged with a fraction
 * derived from the slider. Color and alpha share one brush, STLUIBrush. STLColor reads and writes
 * it as a System.Drawing.Color, while the slider rewrites only its alpha.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;


namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaktionslogik für STLGeometry.xaml
    /// </summary>
    public partial class STLGeometry : UserControl, INotifyPropertyChanged, IEditorControl
    {
        public STLGeometry()
        {
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        // Dependency Property
        public static readonly DependencyProperty STLFileNameProperty =
            DependencyProperty.Register("STLFileName", typeof(string), typeof(STLGeometry),
                new PropertyMetadata(new PropertyChangedCallback(OnSTLFileNamePropertyChanged)));

        // Gets or sets the STL file name. This is a dependency property.
        public string STLFileName
        {
            get
            {
                return (string)GetValue(STLFileNameProperty);
            }

            set
            {
                SetValue(STLFileNameProperty, value);
            }
        }

        /// <summary>
        /// Called when the STL file name property changed.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnSTLFileNamePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The name is cut down to what follows the last backslash and written back, which runs
            // this callback once more. On that second pass there is no backslash, Substring(0)
            // gives an equal string, and WPF stops. For example models\part.stl becomes part.stl.
            // A null value is left as it is.
            STLGeometry STLGeometry = source as STLGeometry;
            string FileName = (string)e.NewValue;
            if (FileName == null) return;
            STLGeometry.STLFileName = SafeFileName_Converter(FileName);
        }

        /// <summary>
        /// Converts between the WPF brush and a System.Drawing.Color; reading returns opaque white
        /// when no brush is set.
        /// </summary>
        public System.Drawing.Color STLColor
        {
            get
            {
                System.Windows.Media.Color Col = Colors.White;
                SolidColorBrush MyBrush = STLUIBrush;

                if (MyBrush != null)
                {
                    Col = MyBrush.Color;
                }

                return System.Drawing.Color.FromArgb(Col.A, Col.R, Col.G, Col.B);
            }
            set
            {
                // The hex text box only ever shows #RRGGBB, so the alpha lives in the brush alone.
                // The brush is replaced with a new instance rather than edited.
                System.Windows.Media.Color MyCol = System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B);
                if (color != null)
                {
                    color.Text = HexConverter(value);
                }
                STLUIBrush = new SolidColorBrush(MyCol);


            }

        }
        // Dependency Property for STLBrush
        public static readonly DependencyProperty STLUIBrushProperty =
            DependencyProperty.Register("STLUIBrush",
                typeof(SolidColorBrush),
                typeof(STLGeometry),
                new PropertyMetadata(new SolidColorBrush(Colors.White),
                    new PropertyChangedCallback(OnSTLUIBrushPropertyChanged)));
        public SolidColorBrush STLUIBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(STLUIBrushProperty);
            }
            set
            {
                SetValue(STLUIBrushProperty, value);
            }
        }

        private static void OnSTLUIBrushPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            STLGeometry STLGeometry = source as STLGeometry;
            SolidColorBrush Brush = (SolidColorBrush)e.NewValue;
            STLGeometry.STLUIBrush = Brush;

        }

        // Dependency Property for Transparency
        public static readonly DependencyProperty STLUIBrushTransparencyProperty =
            DependencyProperty.Register("STLUIBrushTransparency",
                typeof(double),
                typeof(STLGeometry),
                new PropertyMetadata(0.0d,
                    new PropertyChangedCallback(OnSTLUIBrushTransparencyPropertyChanged)));
        public double STLUIBrushTransparency
        {
            get
            {
                return (double)GetValue(STLUIBrushTransparencyProperty);
            }
            set
            {
                SetValue(STLUIBrushTransparencyProperty, value);
            }
        }

        private static void OnSTLUIBrushTransparencyPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            STLGeometry STLGeometry = source as STLGeometry;
            double Transparency = (double)e.NewValue;
            STLGeometry.STLUIBrushTransparency = Transparency;

        }



        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(Double), typeof(
            STLGeometry), new PropertyMetadata(12.0));

        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        /// <summary>
        /// The display gets only the short SafeFileName, while subscribers receive the full path
        /// from FileName. Nothing happens when the dialog is cancelled.
        /// </summary>
        private void FileName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog FileChoice = new Microsoft.Win32.OpenFileDialog();
            FileChoice.Filter = "STL(.stl)|*.stl";
            bool? result = FileChoice.ShowDialog();

            if (result == true)
            {
                STLFileName = FileChoice.SafeFileName;
                EventFileNameChangedFire(FileChoice.FileName);
            }
        }

        private void Color_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.ColorDialog ColorChoice = new System.Windows.Forms.ColorDialog();
            bool Converted = false;
            // The dialog opens at the color in the text box. An unreadable code shows a message
            // box and opens the dialog at Color.Empty instead, because Converted is not checked
            // here.
            ColorChoice.Color = HexCodeToColor(color.Text, ref Converted);
            if (ColorChoice.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The current alpha is carried over, so a color picked here keeps the transparency
                // set by the slider.
                STLColor = System.Drawing.Color.FromArgb(STLColor.A, ColorChoice.Color);
                EventColorChangedFire(STLColor);
            }
        }

        private void Color_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                bool Converted = false;
                System.Drawing.Color ChosenColor = HexCodeToColor(color.Text, ref Converted);
                // Enter applies the typed code only if it parsed; a failed parse has already shown
                // its message and leaves the color unchanged.
                if (Converted)
                {
                    STLColor = System.Drawing.Color.FromArgb(STLColor.A, ChosenColor);
                    EventColorChangedFire(STLColor);
                }

            }

        }

        /// <summary>
        /// Writes red, green and blue as two upper-case hex digits each and drops alpha, so A=128,
        /// R=16, G=128, B=255 gives #1080FF.
        /// </summary>
        private static String HexConverter(System.Drawing.Color c)
        {
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        private void Transparency_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is read as opacity in percent. A value of 40 gives the brush alpha
            // (byte)(40 / 100 * 255) = 102 and sends 1 - 0.4 = 0.6 in the event. The event
            // therefore reports transparency while the brush stores opacity.
            STLUIBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                (byte)(e.NewValue / 100.0 * 255.0),
                STLUIBrush.Color.R,
                STLUIBrush.Color.G,
                STLUIBrush.Color.B));
            EventTransparencyChangedFire(1.0-e.NewValue/100);
        }

        private void Transparency_TouchDown(object sender, TouchEventArgs e)
        {
            // Marking the touch as handled keeps it from reaching handlers further up the element
            // tree.
            e.Handled = true;
        }


        /// <summary>
        /// Each event uses explicit add and remove accessors over a private delegate field. Its
        /// Fire method checks that field for null, so raising with no subscribers does nothing.
        /// </summary>
        public delegate void tFileNameChanged(string iNewFileName, EventArgs e);
        private tFileNameChanged eFileNameChanged = null;

        public event tFileNameChanged FileNameChanged
        {
            add { eFileNameChanged += value; }
            remove { eFileNameChanged -= value; }
        }

        private void EventFileNameChangedFire(String iNewName)
        {
            if (eFileNameChanged != null)
                eFileNameChanged(iNewName, new EventArgs());
        }

        public delegate void tColorChanged(System.Drawing.Color iNewColor, EventArgs e);
        private tColorChanged eColorChanged = null;

        public event tColorChanged ColorChanged
        {
            add { eColorChanged += value; }
            remove { eColorChanged -= value; }
        }

        private void EventColorChangedFire(System.Drawing.Color iNewColor)
        {
            if (eColorChanged != null)
                eColorChanged(iNewColor, new EventArgs());
        }

        public delegate void tTransparencyChanged(double iNewTransparency, EventArgs e);
        private tTransparencyChanged eTransparencyChanged = null;

        public event tTransparencyChanged TransparencyChanged
        {
            add { eTransparencyChanged += value; }
            remove { eTransparencyChanged -= value; }
        }

        private void EventTransparencyChangedFire(double iNewTransparency)
        {
            if (eTransparencyChanged != null)
                eTransparencyChanged(iNewTransparency, new EventArgs());
        }

        /// <summary>
        /// Keeps what follows the last backslash. A name without one comes back whole, because
        /// LastIndexOf returns -1 and Substring(0) is the full string. Forward slashes are not
        /// treated as separators.
        /// </summary>
        private static string SafeFileName_Converter(string FileName)
        {
            int LastBackSlash = FileName.LastIndexOf("\\");
            return FileName.Substring(LastBackSlash + 1);
        }

        /// <summary>
        /// ColorTranslator.FromHtml accepts #RRGGBB codes and known color names and throws on
        /// anything else. successful is cleared first so that it stays false on any exception, and
        /// the caller then gets Color.Empty after a message box.
        /// </summary>
        private System.Drawing.Color HexCodeToColor(String inputColor, ref bool successful)
        {
            try
            {
                successful = false;
                System.Drawing.Color ChosenColor = System.Drawing.ColorTranslator.FromHtml(inputColor);
                successful = true;
                return ChosenColor;
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("Failed to convert hex code \"" + color.Text + "\" to color.");
                return System.Drawing.Color.Empty;
            }


        }

    }
}
