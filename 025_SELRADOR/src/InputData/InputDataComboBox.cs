using System;

namespace SELRADOR.InputData
{
    /// <summary>
    /// A choice input of a panel. Its items are ComboListItemBase; an item that is a main G code
    /// gives its value as the NC word. It can hold two item lists (e.g. open / closed contour).
    /// </summary>
    public class InputDataComboBox : InputDataBase
    {
        public delegate void InputChangeEvent(object sender, EventArgs e);
        public delegate void DataValueChangedEvent(object sender, EventArgs e);

        private readonly InputDataCombo combo = new InputDataCombo();
        private readonly ComboListItemBase[] defaultList;
        private readonly ComboListItemBase[] secondList;

        public bool NcWordFull { get; private set; }

        public InputDataComboBox(string iAddress, string iLabel, eLinkType iLinkType, eTagType iTagType, params ComboListItemBase[] iItems)
            : this(iAddress, iLabel, iLinkType, iTagType, iItems, null, false)
        {
        }

        public InputDataComboBox(string iAddress, string iLabel, eLinkType iLinkType, eTagType iTagType, object iItems)
            : this(iAddress, iLabel, iLinkType, iTagType, iItems as ComboListItemBase[], null, false)
        {
        }

        public InputDataComboBox(string iAddress, string iLabel, eLinkType iLinkType, eTagType iTagType, object iDefaultItems, object iSecondItems, bool iNcWordFull = false)
        {
            Address = iAddress;
            LabelText = iLabel;
            LinkType = iLinkType;
            TagType = iTagType;
            NcWordFull = iNcWordFull;
            defaultList = iDefaultItems as ComboListItemBase[];
            secondList = iSecondItems as ComboListItemBase[];
            combo.SelectedIndexChanged += Combo_SelectedIndexChanged;
            combo.DataSource = defaultList;
        }

        private void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InputChangeValue != null) InputChangeValue(this, e);
            ComboListItemBase item = SelectedItem as ComboListItemBase;
            if (item != null && (item.HelpText != null || item.HelpImg != null))
            {
                HelpTxt = item.HelpText;
                HelpImage = item.HelpImg;
            }
        }

        /// <summary>
        /// The item list (ComboListItemBase[])
        /// </summary>
        public object DataValue
        {
            get { return combo.DataSource; }
            set
            {
                combo.DataSource = value;
                if (DataValueChangedValue != null) DataValueChangedValue(this, new EventArgs());
            }
        }

        /// <summary>
        /// The item list the combo was made with
        /// </summary>
        public object DataSource { get { return defaultList; } }

        /// <summary>
        /// The item at the index of the current list; null outside it
        /// </summary>
        public object GetItemAtIndex(int index)
        {
            object[] items = combo.Items;
            return items != null && index > -1 && index < items.Length ? items[index] : null;
        }

        /// <summary>
        /// Sets the help image that the panel shows for this input
        /// </summary>
        public void SetHelpImage(string iHelpImg)
        {
            HelpImage = iHelpImg;
        }

        /// <summary>
        /// Takes the help images and texts of the given items for the items of the same value
        /// </summary>
        public void SetHelpImage(ComboListItemBase[] iItems)
        {
            object[] items = combo.Items;
            if (items == null || iItems == null) return;
            foreach (ComboListItemBase given in iItems)
                foreach (ComboListItemBase item in items)
                    if (item.Val != null && given.Val != null && item.Val.ToString() == given.Val.ToString())
                    {
                        item.HelpImg = given.HelpImg;
                        item.HelpText = given.HelpText;
                    }
        }

        /// <summary>
        /// Sets the help text that the panel shows for this input
        /// </summary>
        public void SetHelpText(string iHelpText)
        {
            HelpTxt = iHelpText;
        }

        /// <summary>
        /// true: the first item list, false: the second one
        /// </summary>
        public void SetDefaultDataSource(bool isDefault)
        {
            ComboListItemBase[] list = isDefault || secondList == null ? defaultList : secondList;
            if (!ReferenceEquals(DataValue, list))
                DataValue = list;
        }

        public int SelectedIndex
        {
            get { return combo.SelectedIndex; }
            set { combo.SelectedIndex = value; }
        }

        public ComboListItemBase SelectedItem
        {
            get { return combo.SelectedItem as ComboListItemBase; }
            set { combo.SelectedItem = value; }
        }

        /// <summary>
        /// Selects the item whose text or value is the given one
        /// </summary>
        public void SetSelectedItem(object iTextOrValue)
        {
            IsItemContainTheWord(iTextOrValue.ToString());
        }

        /// <summary>
        /// Selects the item whose text or value is the given word; false when there is none
        /// </summary>
        public bool IsItemContainTheWord(string ImportedText)
        {
            object[] items = combo.Items;
            if (items == null) return false;
            for (int i = 0; i < items.Length; i++)
            {
                ComboListItemBase item = (ComboListItemBase)items[i];
                if (ImportedText == item.ToString() || (item.Val != null && item.Val.ToString() == ImportedText))
                {
                    SelectedIndex = i;
                    return true;
                }
            }
            return false;
        }

        public override string NCWord
        {
            get
            {
                ComboListItemBase item = SelectedItem as ComboListItemBase;
                if (item != null && item.IsMainGcode)
                    return item.Val.ToString();
                return "";
            }
        }

        public override string NCValue
        {
            get
            {
                ComboListItemBase item = SelectedItem as ComboListItemBase;
                return item != null && item.Text != null ? item.Text : "";
            }
            set { IsItemContainTheWord(value); }
        }

        public event InputChangeEvent InputChangeValue;
        public event InputChangeEvent InputChangeCommittedValue;
        public event DataValueChangedEvent DataValueChangedValue;

        /// <summary>
        /// The control's selection changed (the sender is the control or its inner combo box)
        /// </summary>
        public void CtrlSelectedItemChanged(object sender, EventArgs e)
        {
            ComboListItemBase chosen = sender is System.Windows.Forms.ComboBox box ? box.SelectedItem as ComboListItemBase : (sender as SELRADOR.InputCtrl.InputCtrlComboBox)?.SelectedItem;
            if (chosen != null && !ReferenceEquals(chosen, SelectedItem))
                SelectedIndex = Array.IndexOf(combo.Items, chosen);
        }

        /// <summary>
        /// The user chose an item on the control
        /// </summary>
        public void Ctrl_comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            CtrlSelectedItemChanged(sender, e);
            if (InputChangeCommittedValue != null) InputChangeCommittedValue(this, e);
        }
    }
}
