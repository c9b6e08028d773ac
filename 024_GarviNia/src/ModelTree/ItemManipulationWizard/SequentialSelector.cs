/*
 * Shows a selectable list of SequencerData entries and reports the user's choice to a listener
 * through OpRequest. Entries from Init(List), AddItem and RemoveItem go into the private
 * SourceList, and AllChildren keeps each entry's Btn.Child alongside. The bound SeqList is rebuilt
 * from SourceList only when Show runs, and Show also gives each entry its state from FColl.
 * Init(int, string, EditorMethods) must come before Show, because Show reads FColl. Selecting a
 * row sets ChildItem and SelectedPath, which drive Validate and HasSelected, and a double-click
 * asks for the next step.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.ItemManipulation;

namespace GarviNia.ModelTree.ItemManipulationWizard 
{
    /// <summary>
    /// Interaction logic for SequentialSelector.xaml
    /// </summary>
    public partial class SequentialSelector : UserControl, IBranchingItem, IMenuItem, IEditorControl 
    {
        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(double), typeof(SequentialSelector),
                                                                                                   new PropertyMetadata(12.0));
        /// <summary>
        /// Registered under the name SeqList, matching the CLR wrapper below, so bindings to
        /// SeqList reach this property.
        /// </summary>
        public static readonly DependencyProperty SelectionProperty = DependencyProperty.Register("SeqList", typeof(ObservableCollection<object>), typeof(SequentialSelector),
                                                                                                   new PropertyMetadata(new ObservableCollection<object>()));
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(double), typeof(SequentialSelector),
                                                                                                   new PropertyMetadata(70.0));

        private EditorMethods FColl;

        public SequentialSelector() 
        {
            // A reference-type default in PropertyMetadata is one object shared by every
            // SequentialSelector, so each instance gets its own collection here; without it,
            // filling SeqList in one control would fill it in all of them.
            SetValue(SelectionProperty, new ObservableCollection<object>());
            InitializeComponent();
        }

        /// <summary>
        /// None means nothing is selected; HasSelected is derived from this, not from ChildItem.
        /// </summary>
        public ePath SelectedPath { get; private set; } = ePath.None;

        #region Interface

        /// <summary>
        /// initializes interface to defaults
        /// </summary>
        public void Show() 
        {
            // Clearing first keeps repeated calls to Show from listing an entry twice.
            SeqList.Clear();
            Dictionary<ePath, eSeqState> stateDict = FColl.Ask.pGetPathStates();
            // When FColl returns no state map, SeqList stays empty.
            if (stateDict != null) 
            {
                for (int i = 0; i < SourceList.Count; i++) 
                {
                    // The indexer below needs each entry's EditedPath to be a key in stateDict, or
                    // it throws KeyNotFoundException.
                    if (SourceList[i] is SequencerData) 
                    {
                        SequencerData data = (SequencerData)SourceList[i];
                        data.SetState(stateDict[data.EditedPath]);
                        SeqList.Add(data);
                    }
                }
            }

            // Dropping any earlier selection means the request raised next reports HasSelected as
            // false.
            ForgetSelected();
            OnOperationRequest(new OpEventArgs(ID, this.HasSelected, true));
        }

        /// <summary>
        /// Implements the IMenuItem interface
        /// </summary>
        /// <param name="iID"> The id of this item</param>
        /// <param name="iName">The name of this item</param>
        /// <param name="functions">the EditorMethods instance of this item</param>
        public void Init(int iID, string iName, EditorMethods functions) 
        {
            ID = iID;
            ItemName = iName;
            FColl = functions;
        }

        /// <summary>
        /// Initializes the list on creation
        /// </summary>
        /// <param name="iSelection">The list of selection options for this item, always a list of button elements</param>
        public void Init(List<object> iSelection) 
        {
            LoadSource(iSelection);
        }

        /// <summary>
        /// validate user inputs for next
        /// </summary>
        /// <returns>user inputs valid for this item</returns>
        public bool Validate() 
        {
            // Within this class ChildItem gets a value only in Item_Selected, so this passes once
            // a row has been picked since the last ForgetSelected or Show.
            if (ChildItem == null) 
                return false;
            return true;
        }

        public bool CheckValidity() 
        {
            return this.Validate();
        }

        /// <summary>
        /// Add to end of List
        /// </summary>
        public bool AddItem(object newItem) 
        {
            // Other types are rejected with false. The new entry is not shown until the next Show
            // rebuilds SeqList.
            if (newItem is SequencerData) 
            {
                SourceList.Add(newItem);
                AllChildren.Add(((SequencerData)newItem).Btn.Child);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Remove an item from list
        /// </summary>
        public bool RemoveItem(object newItem) 
        {
            // SeqList keeps showing a removed entry until the next Show rebuilds it.
            if (newItem is SequencerData && SourceList.Contains(newItem)) 
            {
                AllChildren.Remove(((SequencerData)newItem).Btn.Child);
                SourceList.Remove(newItem);
                return true;
            }
            return false;
        }

        public void ChangeSource(List<object> newSource) 
        {
            LoadSource(newSource);
        }

        public void ForgetSelected() 
        {
            // Clearing the ListBox selection together with ChildItem and SelectedPath keeps the
            // three in step.
            myList.SelectedIndex = -1;
            ChildItem = null;
            SelectedPath = ePath.None;
        }

        #endregion

        #region Access

        public List<object> AllChildren { get; private set; } = new List<object>();

        #endregion

        #region Properties

        ///<summary>The items shown in the list</summary>
        public ObservableCollection<object> SeqList 
        {
            get { return (ObservableCollection<object>)GetValue(SelectionProperty); }
            set { SetValue(SelectionProperty, value); }
        }

        /// <summary>
        /// Height of the list items
        /// </summary>
        public double ItemHeight 
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        public double FontSizeM 
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        public bool Subscribed { get; set; }

        #endregion

        #region Event Handling

        private void Item_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e) 
        {
            // A double-click requests Next directly, without checking HasSelected or Validate.
            OnOperationRequest(new OpEventArgs(ID, eOperation.Next, null));
        }

        private void Item_Selected(object sender, RoutedEventArgs e) 
        {
            if (sender is ListBoxItem) 
            {
                ListBoxItem t = (ListBoxItem)sender;
                if (t.DataContext is SequencerData) 
                {
                    SequencerData item = (SequencerData)t.DataContext;
                    // Both ChildItem and SelectedPath come from the clicked row's data, then the
                    // owner is told whether a path is now selected.
                    ChildItem = item.Btn.Child;
                    SelectedPath = item.EditedPath;
                    this.OnOperationRequest(new OpEventArgs(ID, this.HasSelected, true));
                }
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Replaces the whole source. The foreach casts each element to SequencerData, so any other
        /// type throws InvalidCastException, after earlier elements were already added. AllChildren
        /// keeps each entry's Btn.Child in the same order as SourceList.
        /// </summary>
        private void LoadSource(List<object> iSelection) 
        {
            this.AllChildren.Clear();
            SourceList.Clear();
            foreach (SequencerData item in iSelection) 
            {
                this.SourceList.Add(item);
                this.AllChildren.Add(item.Btn.Child);
            }
        }

        public object ProgressStatus { get; set; } = new ProgressData("", eProgressState.Inactive);

        /// <summary>
        /// Every loaded entry, whatever its state; Show copies from here into SeqList.
        /// </summary>
        private ObservableCollection<object> SourceList = new ObservableCollection<object>();

        #endregion

        /// <summary>
        /// Returns the name given to Init; it is null before Init runs.
        /// </summary>
        public override string ToString() 
        {
            return ItemName;
        }

        #region Event trigger

        public int ID { get; private set; }

        public string ItemName { get; private set; }

        private void OnOperationRequest(OpEventArgs e) 
        {
            // Without a subscriber OpRequest is null, so the check skips the call.
            if (this.OpRequest != null)
                this.OpRequest.Invoke(this, e);
        }

        #endregion

        #region INavigationItem Interface

        public event EventHandler OpRequest;

        public object ParentItem { get; set; }

        public object ChildItem { get; set; }

        public bool HasSelected => this.SelectedPath != ePath.None;

        #endregion

    }
}
