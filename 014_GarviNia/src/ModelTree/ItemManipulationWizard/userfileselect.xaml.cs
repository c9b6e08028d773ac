/*
 * Lets the user pick an existing file from a list or type a name, and reports each interaction to
 * the OpRequestUI subscriber as an operation request. A list selection sends ItemSelected and then
 * ChangeEnabled. Typing sends InputChanged with the new name and then ChangeEnabled. A double
 * click asks for Next, and the browse button asks for a Specific operation. Init switches between
 * open mode, which has browsing and no custom name, and save mode, which is the reverse. The two
 * dialog methods ask about overwriting and return the user's answer.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems;


namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Logica di interazione per UserFileSelect.xaml
    /// </summary>
    public partial class UserFileSelect : UserControl, IMenuItemUI, ItemManipulation.IEditorControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;   
        

        public UserFileSelect()
        {
            InitializeComponent();
        }
        /// <summary>
        /// True only while ListBox_SelectionChanged runs. FileName_TextChanged ignores text changes
        /// raised during that time, so text changed while a selection is handled isn't reported as
        /// typed input.
        /// </summary>
        bool SelectionChanging { get; set; } = false;

        ObservableCollection<ISelectable> _existingFiles = new ObservableCollection<ISelectable>();
        string _fileName = "";
        Visibility _listVis = Visibility.Collapsed;
        bool _customNameEnabled = false;
        Visibility _browseVis = Visibility.Collapsed;
       
        ImageSource _imgThumbnail = null;
        double _fontSizeM = 12d;
        
        /// <summary>
        /// ListVis is set from the new collection: Visible when it has at least one item, Collapsed
        /// when it is null or empty. It is computed only when the collection is replaced, so items
        /// added to the same collection later don't change it.
        /// </summary>
        public ObservableCollection<ISelectable> ExistingFiles
        {
            get { return _existingFiles; }
            set
            {
                _existingFiles = value;
                if (_existingFiles != null && _existingFiles.Count > 0)
                    ListVis = Visibility.Visible;
                else
                    ListVis = Visibility.Collapsed;
                OnPropertyChanged("ExistingFiles");
            }
        }
        public string FileName { get { return _fileName; } set { _fileName = value; OnPropertyChanged("FileName"); } }
        public Visibility ListVis { get { return _listVis; } set { _listVis = value; OnPropertyChanged("ListVis"); } }

        public bool CustomNameEnabled { get { return _customNameEnabled; } set { _customNameEnabled = value; OnPropertyChanged("CustomNameEnabled"); } }
        public Visibility BrowseVis { get { return _browseVis; } set { _browseVis = value; OnPropertyChanged("BrowseVis"); } }
        public System.Windows.Media.ImageSource ImgThumbnail { get { return _imgThumbnail; } set { _imgThumbnail = value; OnPropertyChanged("ImgThumbnail"); } }
        public double FontSizeM { get { return _fontSizeM; } set { _fontSizeM = value; OnPropertyChanged("FontSizeM"); } }
       
        public event MachiningPath.EditorPath.tOpRequestUI OpRequestUI;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #region Events
        /// <summary>
        /// A FileItem selection is reported with the item, and a cleared selection (index -1) is
        /// reported as ItemSelected with null. Selections of any other type send nothing.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionChanging = true;
            if (((ListBox)sender).SelectedItem is FileItem)
            {
                OnOperationRequest(eOperation.ItemSelected, ((ListBox)sender).SelectedItem);
                OnOperationRequest(eOperation.ChangeEnabled, null);
            }
            else if (((ListBox)sender).SelectedIndex < 0)
            {
                OnOperationRequest(eOperation.ItemSelected, null);
                OnOperationRequest(eOperation.ChangeEnabled, null);
            }
            SelectionChanging = false;
        }

        private void ListBox_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OnOperationRequest(eOperation.Next, null);
        }

        /// <summary>
        /// The text is pushed into FileName first, so the InputChanged request carries the text
        /// just typed. Nothing is sent when the Text property isn't bound.
        /// </summary>
        private void FileName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox && !SelectionChanging)
            {
                BindingExpression b = BindingOperations.GetBindingExpression((TextBox)sender, TextBox.TextProperty);
                if (b != null)
                {
                    b.UpdateSource();
                    // Notify changed
                    OnOperationRequest(eOperation.InputChanged, FileName);
                    OnOperationRequest(eOperation.ChangeEnabled, null);
                }
            }
        }

        private void BrowseBtn_Click(object sender, RoutedEventArgs e)
        {
            OnOperationRequest(eOperation.Specific, null);
        }

        #endregion

        /// <summary>
        /// In open mode (true) the browse button is visible and the name box is disabled; in save
        /// mode (false) the name box is enabled and the browse button is collapsed.
        /// </summary>
        public void Init(bool iIsOpenFile)
        {
            CustomNameEnabled = !iIsOpenFile;
            BrowseVis = iIsOpenFile ? Visibility.Visible : Visibility.Collapsed;
        }
        /// <summary>
        /// With no subscriber the request is dropped.
        /// </summary>
        private void OnOperationRequest(eOperation iReqOp, object iData = null)
        {
            if (OpRequestUI != null)
                OpRequestUI(iReqOp, iData);
        }

        /// <summary>
        /// Asks a Yes/No question with No preselected, so pressing Enter right away declines the
        /// overwrite; the caller acts on the returned answer.
        /// </summary>
        public MessageBoxResult ShowOverwriteDialog()
        {
            return MessageBox.Show("The file already exists.\r\n Do you want to overwrite it?", "Existing file", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
        }

        /// <summary>
        /// Asks a three-way question about a copy into the working directory. Cancel is
        /// preselected, so pressing Enter right away returns Cancel.
        /// </summary>
        public MessageBoxResult ShowCopyOverwriteDialog()
        {
            return MessageBox.Show("A file with the same name already exists in the working directory.\r\n Do you want to overwrite it?", "Existing file", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel);
        }
    }
}
