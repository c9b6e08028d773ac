/*
 * Lets the user pick an XML scene descriptor by double-click and shows a shortened form of its
 * path in SubtreeFileName. It then raises FileNameChanged with this control as sender and the full
 * path. Any path assigned to SubtreeFileName from outside is shortened the same way by the change
 * callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;


namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaktionslogik für SubtreeView.xaml
    /// </summary>
    public partial class SubtreeView : UserControl, INotifyPropertyChanged, IEditorControl
    {
        public SubtreeView()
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
        public static readonly DependencyProperty SubtreeFileNameProperty =
            DependencyProperty.Register("SubtreeFileName", typeof(string), typeof(SubtreeView),
                new PropertyMetadata(new PropertyChangedCallback(OnSubtreeFileNamePropertyChanged)));

        // Gets or sets the subtree file name. This is a dependency property.
        public string SubtreeFileName
        {
            get
            {
                return (string)GetValue(SubtreeFileNameProperty);
            }

            set
            {
                SetValue(SubtreeFileNameProperty, value);
            }
        }

        /// <summary>
        /// Called when the subtree file name property changed.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnSubtreeFileNamePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Shortening writes back into the property and runs this callback again. A shortened
            // value shortens to itself, so the second write is equal and WPF stops. A null value
            // is skipped.
            SubtreeView SubtreeView = source as SubtreeView;
            string FileName = (string)e.NewValue;
            if (FileName == null) return;
            SubtreeView.SubtreeFileName = SafeFileName_Converter(FileName);
        }

        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(Double), typeof(
            SubtreeView), new PropertyMetadata(12.0));

        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }


        private void FileName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog FileChoice = new Microsoft.Win32.OpenFileDialog();
            FileChoice.Filter = "VELRETORScene Descriptor(.xml)|*.xml";
            bool? result = FileChoice.ShowDialog();

            if (result == true)
            {
                // SafeFileName contains no backslash, so it is shown unchanged; subscribers still
                // get the full path.
                SubtreeFileName = FileChoice.SafeFileName;
                EventFileNameChangedFire(this, FileChoice.FileName);
            }
        }

        public delegate void tFileNameChanged(Object sender, string iNewFileName, EventArgs e);
        private tFileNameChanged eFileNameChanged = null;

        public event tFileNameChanged FileNameChanged
        {
            add { eFileNameChanged += value; }
            remove { eFileNameChanged -= value; }
        }

        private void EventFileNameChangedFire(Object sender, String iNewName)
        {
            if (eFileNameChanged != null)
                eFileNameChanged(sender, iNewName, new EventArgs());
        }

        /// <summary>
        /// Unlike the STL panel, the cut starts at the separator itself, and relative markers win.
        /// The last ..\ is searched first, then .\, then a plain backslash. So ..\scenes\a.xml
        /// stays whole, data\scenes\a.xml becomes \a.xml, and a.xml is returned as is.
        /// </summary>
        private static string SafeFileName_Converter(string FileName)
        {
            int LastBackSlash = FileName.LastIndexOf("..\\");
            // Searched only when no ..\ was found. Every ..\ also contains .\, so this order keeps
            // the leading dot of a ..\ marker.
            if (LastBackSlash < 0) LastBackSlash = FileName.LastIndexOf(".\\");
            if (LastBackSlash < 0) LastBackSlash = FileName.LastIndexOf("\\");
            if (LastBackSlash < 0) return FileName;
            return FileName.Substring(LastBackSlash);
        }

    }
}
