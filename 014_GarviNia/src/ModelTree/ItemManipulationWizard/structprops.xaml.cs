/*
 * Edits an axis: its kind, name and address. ShowAxisProps fills the editor, offering ServoAxis,
 * PLCAxis and None and flagging the given kind. GetAxisProps then copies the edited values back
 * through its ref parameters. The name and address label texts follow the kind chosen in the combo
 * box. Text boxes commit their text to the bound property on Return or when focus leaves, and
 * Escape reloads the text from the property.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems;
using GarviNia.ModelTree.Structures;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Logica di interazione per StructProps.xaml
    /// </summary>
    public partial class StructProps : UserControl, INotifyPropertyChanged, IMenuItemUI, ItemManipulation.IEditorControl
    {
        double _fontSizeM = 12;

        public StructProps()
        {
            InitializeComponent();
        }
        
        public event PropertyChangedEventHandler PropertyChanged;   
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public double FontSizeM
        {
            get { return _fontSizeM; }
            set
            {
                _fontSizeM = value;
                OnPropertyChanged("FontSizeM");
            }
        }
        
        public event MachiningPath.EditorPath.tOpRequestUI OpRequestUI;

        #region Data handling

        /// <summary>
        /// These fields hold the state behind the bound properties; each setter below raises
        /// PropertyChanged with its own name.
        /// </summary>
        eStrType _type = MenuItems.eStrType.None;
        ObservableCollection<StructureCBox> _selection = new ObservableCollection<StructureCBox>();
        eStructure _selected = eStructure.None;
        
        string _axisName = "";
        string _axisAddress = "";

        public MenuItems.eStrType Type
        {
            get { return _type; }
            private set { _type = value; OnPropertyChanged("Type"); }
        }

        public ObservableCollection<StructureCBox> Selection
        {
            get { return _selection; }
            set { _selection = value; OnPropertyChanged("Selection"); }
        }
        /// <summary>
        /// Both label properties depend on Selected, so their change notifications are raised here
        /// as well. Without them, the labels would keep the texts of the previous kind.
        /// </summary>
        public eStructure Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                OnPropertyChanged("Selected");
                OnPropertyChanged("AxisNameTxt");
                OnPropertyChanged("AxisAddrTxt");
            }
        }

        /// <summary>
        /// Axis constraints
        /// </summary>
        public string AxisName { get { return _axisName; } set { _axisName = value; OnPropertyChanged("AxisName"); } }
        public string AxisAddress { get { return _axisAddress; } set { _axisAddress = value; OnPropertyChanged("AxisAddress"); } }
        public string AxisTypeTxt { get { return "Axis type:"; } }
        /// <summary>
        /// Both axis kinds use the same label; None or any other kind gives an empty label.
        /// </summary>
        public string AxisNameTxt
        {
            get
            {
                switch (Selected)
                {
                    case eStructure.ServoAxis:
                        return "Axis name:";
                    case eStructure.PLCAxis:
                        return "Axis name:";
                }
                return "";
            }
        }
        /// <summary>
        /// Only the two axis kinds have an address label, and each names its own kind of address;
        /// any other kind gives an empty string.
        /// </summary>
        public string AxisAddrTxt
        {
            get
            {
                switch (Selected)
                {
                    case eStructure.ServoAxis:
                        return "Physical address:";
                    case eStructure.PLCAxis:
                        return "PLC address:";
                }
                return "";
            }
        }
        /// <summary>
        /// Selection is replaced before Select runs, so the flag lands on the new option for iType.
        /// Selected itself is not set here; in this class it changes only through
        /// ComboBox_SelectionChanged.
        /// </summary>
        public void ShowAxisProps(eStructure iType, string iName, string iAddress)
        {
            Type = MenuItems.eStrType.Axis;
            Selection = new ObservableCollection<StructureCBox>() { new StructureCBox(eStructure.ServoAxis), new StructureCBox(eStructure.PLCAxis), new StructureCBox(eStructure.None) };
            Select(iType);
            AxisName = iName;
            AxisAddress = iAddress;
        }

        /// <summary>
        /// Returns the current kind, name and address through the ref parameters. The kind is
        /// whatever the combo box last reported.
        /// </summary>
        public void GetAxisProps(ref eStructure rStr, ref string rName, ref string rAddress)
        {
            rStr = Selected;
            rName = AxisName;
            rAddress = AxisAddress;
        }

        /// <summary>
        /// Flags the first option whose Type equals iStr and returns true. It returns false when
        /// Selection is null or has no such option, and leaves every flag unchanged.
        /// </summary>
        private bool Select(eStructure iStr)
        {
            if (Selection != null)
            {
                for (int i = 0; i < Selection.Count; i++)
                {
                    if (Selection[i].Type == iStr)
                    {
                        Selection[i].IsSelected = true;
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

 

        /// <summary>
        /// Pushes the text box's current text into its bound source right away. A text box with no
        /// Text binding is left alone.
        /// </summary>
        private void UpdateSource(TextBox iTBox)
        {
            BindingExpression b = BindingOperations.GetBindingExpression(iTBox, TextBox.TextProperty);
            if (b != null)
                b.UpdateSource();
        }
        /// <summary>
        /// Reloads the text from the bound source, discarding what was typed.
        /// </summary>
        private void UpdateTarget(TextBox iTBox)
        {
            BindingExpression b = BindingOperations.GetBindingExpression(iTBox, TextBox.TextProperty);
            if (b != null)
                b.UpdateTarget();
        }
        /// <summary>
        /// Return commits and Escape reverts; other keys do nothing here.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (sender is TextBox)
                    UpdateSource((TextBox)sender);
            }
            else if(e.Key == Key.Escape)
            {
                if (sender is TextBox)
                    UpdateTarget((TextBox)sender);
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox)
            {
                UpdateSource((TextBox)sender);
            }
        }

        /// <summary>
        /// Only StructureCBox selections change Selected; a cleared selection leaves it as it was.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox && ((ComboBox)sender).SelectedItem is StructureCBox)
            {
                Selected = ((StructureCBox)((ComboBox)sender).SelectedItem).Type;
            }
        }
    }
}
