/*
 * Lets the user pick one corner per axis from three combo boxes, each filled from its own
 * collection of CornerCBox items supplied by Init. Any selection change raises ComboSelected with
 * the newly selected item. GetSelectedItems and SetSelectedItems convert between the three
 * selections and a three-element eCorner array ordered X, Y, Z. Init has to come before
 * SetSelectedItems, because that method searches the collections Init assigns.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarviNia.ModelTree.ItemManipulationWizard;
using System.Collections.ObjectModel;
using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaction logic for CoordSelect.xaml
    /// </summary>
    public partial class CoordSelect : UserControl, IEditorControl
    {
        /// <summary>
        /// Handlers get the item itself, not which of the three boxes changed.
        /// </summary>
        public delegate void tComboSelected(CornerCBox iSelected);

        public static readonly DependencyProperty FontSizeMProperty =
            DependencyProperty.Register("FontSizeM", typeof(Double), typeof(CoordSelect), new PropertyMetadata(12.0));

        /// <summary>
        /// No default metadata, so the collection is null until Init or a binding sets it.
        /// </summary>
        public static readonly DependencyProperty ComboBoxXProperty =
            DependencyProperty.Register("ComboBoxX", typeof(ObservableCollection<CornerCBox>), typeof(CoordSelect));

        public static readonly DependencyProperty ComboBoxYProperty =
            DependencyProperty.Register("ComboBoxY", typeof(ObservableCollection<CornerCBox>), typeof(CoordSelect));

        public static readonly DependencyProperty ComboBoxZProperty =
            DependencyProperty.Register("ComboBoxZ", typeof(ObservableCollection<CornerCBox>), typeof(CoordSelect));


        public Double FontSizeM
        {
            get { return (Double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        public ObservableCollection<CornerCBox> ComboBoxX
        {
            get { return (ObservableCollection<CornerCBox>)GetValue(ComboBoxXProperty); }
            set { SetValue(ComboBoxXProperty, value); }
        }

        public ObservableCollection<CornerCBox> ComboBoxY
        {
            get { return (ObservableCollection<CornerCBox>)GetValue(ComboBoxYProperty); }
            set { SetValue(ComboBoxYProperty, value); }
        }

        public ObservableCollection<CornerCBox> ComboBoxZ
        {
            get { return (ObservableCollection<CornerCBox>)GetValue(ComboBoxZProperty); }
            set { SetValue(ComboBoxZProperty, value); }
        }

        private tComboSelected eComboSelected;

        public event tComboSelected ComboSelected
        {
            add { eComboSelected += value; }
            remove { eComboSelected -= value; }
        }

        public CoordSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared by all three boxes. selected is null when the selection is cleared, for example
        /// by SetSelectedItems passing -1, and subscribers receive that null.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CornerCBox selected = ((ComboBox)sender).SelectedItem as CornerCBox;
            EventComboSelectedFire(selected);
        }

        /// <summary>
        /// Parameters map in order to the X, Y and Z boxes.
        /// </summary>
        public void Init(ObservableCollection<CornerCBox> iFirst, ObservableCollection<CornerCBox> iSecond, ObservableCollection<CornerCBox> iThird)
        {
            ComboBoxX = iFirst;
            ComboBoxY = iSecond;
            ComboBoxZ = iThird;
        }

        /// <summary>
        /// A box with no selection leaves its slot at the default of eCorner, the member whose
        /// underlying value is zero.
        /// </summary>
        public eCorner[] GetSelectedItems()
        {
            eCorner[] result = new eCorner[3];
            // Reads from the combo box elements (lower-case names), not from the ComboBoxX/Y/Z
            // collection properties.
            if (comboBoxX.SelectedItem != null) { result[0] = ((CornerCBox)comboBoxX.SelectedItem).SelectedCorner; }
            if (comboBoxY.SelectedItem != null) { result[1] = ((CornerCBox)comboBoxY.SelectedItem).SelectedCorner; }
            if (comboBoxZ.SelectedItem != null) { result[2] = ((CornerCBox)comboBoxZ.SelectedItem).SelectedCorner; }
            return result;
        }

        public void SetSelectedItems(eCorner[] iCorner)
        {
            // Arrays of any other length are ignored, and all three selections stay as they were.
            if (iCorner.Length == 3)
            {
                try
                {
                    // Selects the index of the first item whose SelectedCorner equals the
                    // requested corner, and eCorner.None clears the box. If no item matches, First
                    // throws and the catch ends the method, so the boxes after that one keep their
                    // earlier selection.
                    if(iCorner[0] != eCorner.None) { comboBoxX.SelectedIndex = ComboBoxX.IndexOf(ComboBoxX.Where(pos => pos.SelectedCorner == iCorner[0]).First()); }
                    else comboBoxX.SelectedIndex = -1;
                    if (iCorner[1] != eCorner.None) { comboBoxY.SelectedIndex = ComboBoxY.IndexOf(ComboBoxY.Where(pos => pos.SelectedCorner == iCorner[1]).First()); }
                    else comboBoxY.SelectedIndex = -1;
                    if (iCorner[2] != eCorner.None) { comboBoxZ.SelectedIndex = ComboBoxZ.IndexOf(ComboBoxZ.Where(pos => pos.SelectedCorner == iCorner[2]).First()); }
                    else comboBoxZ.SelectedIndex = -1;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        private void EventComboSelectedFire(CornerCBox iSelected)
        {
            if (eComboSelected != null) { eComboSelected(iSelected); }
        }
    }
}
