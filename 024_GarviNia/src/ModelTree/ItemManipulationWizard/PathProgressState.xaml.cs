/*
 * Builds the numbered step indicators for the current wizard sequence. Update clears the list,
 * climbs ParentItem links from the active item to the nearest SequentialSelector, and then follows
 * ChildItem links down from that selector's child. Along the way it adds each step's ProgressData
 * with its 1-based position as text, and marks it Valid or Inactive by CheckValidity. A branching
 * item without a menu child continues into its first child, unless nothing follows and a selection
 * has been made. The active item's status is then set to Active.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Interaktionslogik für PathProgressState.xaml
    /// </summary>
    public partial class PathProgressState : UserControl, ItemManipulation.IEditorControl
    {
        /// <summary>
        /// The metadata default list would be shared by all instances, which is why the constructor
        /// gives each control its own list.
        /// </summary>
        public static readonly DependencyProperty PrgListProperty = DependencyProperty.Register("PrgList", typeof(System.Collections.ObjectModel.ObservableCollection<object>), typeof(PathProgressState), new PropertyMetadata(new System.Collections.ObjectModel.ObservableCollection<object>()));
        /// <summary>
        /// The callback runs only when the value changes, so BoxSize stays at its default until
        /// FontSizeM moves away from 0.
        /// </summary>
        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(double), typeof(PathProgressState), new PropertyMetadata(0.0, (d, e) => ((PathProgressState)d).BoxSize = (double)e.NewValue + 5.0d));
        public static readonly DependencyProperty BoxSizeProperty = DependencyProperty.Register("BoxSize", typeof(double), typeof(PathProgressState));

        #region Construct
        public PathProgressState()
        {
            // The list is set before InitializeComponent so bindings created there see this
            // instance's list.
            SetValue(PrgListProperty, new System.Collections.ObjectModel.ObservableCollection<object>());
            InitializeComponent();
        }
        #endregion

        #region Properties
        public System.Collections.ObjectModel.ObservableCollection<object> PrgList {
            get { return (System.Collections.ObjectModel.ObservableCollection<object>)GetValue(PrgListProperty); }
            set { SetValue(PrgListProperty, value); }
        }
        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            // BoxSize follows the font size plus 5 (property callback); for example, 12 gives a
            // 17-unit box.
            set { SetValue(FontSizeMProperty, value); }
        }
        public double BoxSize
        {
            get { return (double)GetValue(BoxSizeProperty); }
            set { SetValue(BoxSizeProperty, value); }
        }
        #endregion
        #region Methods
        public void Clear()
        {
            PrgList.Clear();
        }
        /// <summary>
        /// The active item is marked Active after the list is built, so it overrides the Valid or
        /// Inactive status LoadList gave it. Input that is not an IMenuItem leaves the list empty.
        /// </summary>
        public void Update(object activeItem)
        {
            Clear();
            if (activeItem is IMenuItem item) {
                var seqitem = GetSequenceMenu(item);
                if (seqitem != null && seqitem.ChildItem is IMenuItem)
                {
                    LoadList((IMenuItem)seqitem.ChildItem);
                }
                ((ProgressData)item.ProgressStatus).Status = eProgressState.Active;
            }
        }
        private void LoadList(IMenuItem item)
        {
            ((ProgressData)item.ProgressStatus).Text = (PrgList.Count + 1).ToString();
            SetProgressStatus(item);
            PrgList.Add(item.ProgressStatus);
            if (item.ChildItem is IMenuItem)
                LoadList(item.ChildItem as IMenuItem);
            else
            {
                // The chain ends at a branching item with no child that already has a selection.
                // An unselected one carries on into its first child.
                if (item is IBranchingItem && item.ChildItem == null && ((IBranchingItem)item).HasSelected)
                    return;
                else if (item is IBranchingItem)
                    if ((item as IBranchingItem).AllChildren.Count > 0 && (item as IBranchingItem).AllChildren[0] is IMenuItem)
                        LoadList((item as IBranchingItem).AllChildren[0] as IMenuItem);
            }
        }
        private void SetProgressStatus(IMenuItem item)
        {
            if (item.CheckValidity())
                ((ProgressData)item.ProgressStatus).Status = eProgressState.Valid;
            else
                ((ProgressData)item.ProgressStatus).Status = eProgressState.Inactive;
        }
        /// <summary>
        /// Returns the item itself if it is a SequentialSelector; otherwise it walks ParentItem
        /// upward and returns null once a parent is not an IMenuItem.
        /// </summary>
        private IMenuItem GetSequenceMenu(IMenuItem item)
        {
            if (item is SequentialSelector) return item;
            else if (item.ParentItem is IMenuItem) return GetSequenceMenu(item.ParentItem as IMenuItem);
            else return null;
        }
        #endregion
    }
}
