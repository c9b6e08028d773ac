/*
 * Shows a list of sequence entries and turns list gestures into operation requests for whoever
 * subscribes to OpRequestUI. Selecting an item whose data context is a SequencerData raises
 * ItemSelected with that data and then ChangeEnabled. A double click raises Next. SeqList holds
 * the displayed entries, and FontSizeM and ItemHeight are dependency properties for sizing.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarviNia.ModelTree.ItemManipulationWizard
{   
    /// <summary>
    /// Logica di interazione per SequentialSelector.xaml
    /// </summary>
    public partial class SequentialSelector : UserControl, IMenuItemUI, ItemManipulation.IEditorControl, INotifyPropertyChanged
    {
        ObservableCollection<ISelectable> _sourceList = new ObservableCollection<ISelectable>();
        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(double), typeof(SequentialSelector), new PropertyMetadata(12d));
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(double), typeof(ButtonSelector), new PropertyMetadata(70d));

        public SequentialSelector()
        {
            InitializeComponent();            
        }
        public double FontSizeM { get { return (double)GetValue(FontSizeMProperty); } set { SetValue(FontSizeMProperty, value); } }
         
        public event MachiningPath.EditorPath.tOpRequestUI OpRequestUI;
       
        /// <summary>
        /// Replacing the collection raises PropertyChanged so bindings switch to the new instance;
        /// items added to an existing collection notify through the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<ISelectable> SeqList { get { return _sourceList; } set { _sourceList = value; OnPropertyChanged("SeqList"); } }
        public double ItemHeight { get { return (double)GetValue(ItemHeightProperty); } set { SetValue(ItemHeightProperty, value); } }

        private void Item_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OnOperationRequest(eOperation.Next);
        }

        /// <summary>
        /// Items whose data context isn't a SequencerData are ignored. ItemSelected is raised
        /// first, so the new selection has already been reported when ChangeEnabled arrives.
        /// </summary>
        private void Item_Selected(object sender, RoutedEventArgs e)
        {
            if (sender is ListBoxItem && ((ListBoxItem)sender).DataContext is SequencerData)
            {
                SequencerData data = ((ListBoxItem)sender).DataContext as SequencerData;
                OnOperationRequest(eOperation.ItemSelected, data);
                OnOperationRequest(eOperation.ChangeEnabled);
            }
        }

        /// <summary>
        /// With no subscriber the request is dropped silently.
        /// </summary>
        private void OnOperationRequest(eOperation iReqOp, object iData = null)
        {
            OpRequestUI?.Invoke(iReqOp, iData);
        }
        
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
