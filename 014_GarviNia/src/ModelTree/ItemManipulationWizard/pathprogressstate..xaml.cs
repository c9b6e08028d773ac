/*
 * Builds a numbered progress strip for a wizard path. Update clears the strip and climbs from the
 * active menu item through its parents to the nearest SequenceSelect. It then walks forward from
 * that item's child, adding each item's ProgressData to PrgList with a 1-based step number and a
 * Valid or Inactive status. Because ProgressData is a DependencyObject, bindings on the strip see
 * status changes made later on the same objects the menu items hold.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Logica di interazione per PathProgressState.xaml
    /// </summary>
    public partial class PathProgressState : UserControl, ItemManipulation.IEditorControl
    {
        public static readonly DependencyProperty PrgListProperty = DependencyProperty.Register("PrgList", typeof(ObservableCollection<object>), typeof(PathProgressState), new PropertyMetadata(new ObservableCollection<object>()));
        /// <summary>
        /// BoxSize follows the font size with a margin of 5, so setting FontSizeM to 12 makes
        /// BoxSize 17.
        /// </summary>
        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(double), typeof(PathProgressState), new PropertyMetadata(0.0, (d, e) => ((PathProgressState)d).BoxSize = (double)e.NewValue + 5));
        public static readonly DependencyProperty BoxSizeProperty = DependencyProperty.Register("BoxSize", typeof(double), typeof(PathProgressState), new PropertyMetadata());

        public PathProgressState()
        {
            // A dependency property's default value is one object shared by every instance, so
            // each control gets its own collection here; otherwise clearing or filling one strip
            // would change every other strip.
            SetValue(PrgListProperty, new ObservableCollection<object>());
            InitializeComponent();            
        }
        public ObservableCollection<object> PrgList { get { return (ObservableCollection<object>)GetValue(PrgListProperty); } set { SetValue(PrgListProperty, value); } }
        public double FontSizeM { get { return (double)GetValue(FontSizeMProperty); } set { SetValue(FontSizeMProperty, value); } }
        public double BoxSize { get { return (double)GetValue(BoxSizeProperty); } set { SetValue(BoxSizeProperty, value); } }
        public void Clear() { PrgList.Clear(); }
        public void Update(object activeItem)
        {
            Clear();
            // Anything that isn't an IMenuItem leaves the strip empty. ProgressStatus must be a
            // ProgressData or the cast throws InvalidCastException. The active item's status is
            // set after loading, so Active overrides the Valid or Inactive it received in
            // LoadList.
            if (activeItem is MenuItems.IMenuItem)
            {
                MenuItems.IMenuItem child = activeItem as MenuItems.IMenuItem;
                MenuItems.IMenuItem seqSelect = GetSequenceMenu(child);

                if (seqSelect != null && seqSelect.ChildItem is MenuItems.IMenuItem)
                    LoadList((MenuItems.IMenuItem)seqSelect.ChildItem);

                ((ProgressData)(child.ProgressStatus)).Status = eProgressState.Active;
            }
        }
        /// <summary>
        /// Recurses once per step, numbering each item by the list count before it is added, so
        /// three items get "1", "2" and "3". Without an IMenuItem child, a branching item stops the
        /// walk when its child is null and it has a selection; otherwise the walk continues with
        /// its first entry in AllChildren. A non-branching item ends the chain.
        /// </summary>
        private void LoadList(MenuItems.IMenuItem item)
        {
            ((ProgressData)(item.ProgressStatus)).Text = (PrgList.Count + 1).ToString();
            SetProgressStatus(item);
            PrgList.Add(item.ProgressStatus);

            if (item.ChildItem is MenuItems.IMenuItem)
                LoadList(item.ChildItem as MenuItems.IMenuItem);
            else
            {
                if (item is MenuItems.IBranchingItem && item.ChildItem == null && (item as MenuItems.IBranchingItem).HasSelected)
                    return;
                if (item is MenuItems.IBranchingItem)
                    if ((item as MenuItems.IBranchingItem).AllChildren.Count > 0 && (item as MenuItems.IBranchingItem).AllChildren[0] is MenuItems.IMenuItem)
                        LoadList((item as MenuItems.IBranchingItem).AllChildren[0] as MenuItems.IMenuItem);
            }
        }
        private void SetProgressStatus(MenuItems.IMenuItem item)
        {
            if(item.CheckValidity())
                ((ProgressData)(item.ProgressStatus)).Status = eProgressState.Valid;
            else 
                ((ProgressData)(item.ProgressStatus)).Status = eProgressState.Inactive;
        }
        /// <summary>
        /// Returns the item itself when it is a SequenceSelect, otherwise searches its ancestors,
        /// and gives null if none is found up to the root.
        /// </summary>
        private MenuItems.IMenuItem GetSequenceMenu(MenuItems.IMenuItem item)
        {
            if (item is MenuItems.SequenceSelect)
                return item;
            else if(item.ParentItem is MenuItems.IMenuItem)
                return GetSequenceMenu(item.ParentItem as MenuItems.IMenuItem);
            return null;
        }
    }
    class ProgressData : DependencyObject
    {
        public eProgressState Status { get { return (eProgressState)GetValue(StatusProperty); } set { SetValue(StatusProperty, value); } }
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }

        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(eProgressState), typeof(ProgressData), new PropertyMetadata(eProgressState.Unknown));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ProgressData), new PropertyMetadata(""));
        public ProgressData(string iText, eProgressState iStatus = eProgressState.Inactive)
        {
            Text = iText;
            Status = iStatus;
        }
    }
}
