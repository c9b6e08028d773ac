/*
 * Keeps combo-box-style selection state without any control: DataSource holds a ComboListItemBase
 * array, SelectedIndex points into it, and SelectedItem reads or sets through that index. Index
 * changes raise SelectedIndexChanged through a privately held delegate, so subscribers see
 * selections made by index or by item. Replacing the data source only resets an out-of-range index
 * to 0 and raises nothing.
 */
using System;
using System.Windows.Forms;
using SELRADOR.SubOpData;
using SELRADOR.InputData;

namespace SELRADOR.InputData
{
    class InputDataCombo
    {
        object dataSource;
        int selectedIndex;

        /// <summary>
        /// A new array resets the stored index to 0 when it no longer fits, e.g. index 5 with a
        /// 3-item array becomes 0; the field is written directly, so no event is raised.
        /// </summary>
        public object DataSource { get => dataSource; set
            {
                dataSource = value;
                if (dataSource != null)
                {
                    var items = dataSource as ComboListItemBase[];
                    if (selectedIndex >= items.Length)
                        selectedIndex = 0;
                }
            }
        }
        public object SelectedItem {
            get {
                if (DataSource != null)
                {
                    if ((DataSource as ComboListItemBase[]).Length > 0 && SelectedIndex > -1)
                        return (DataSource as ComboListItemBase[])[SelectedIndex];
                    else
                        return null;
                }
                return null;
            }
            // Every item that is the same instance as value sets SelectedIndex and fires the
            // event, and the event fires once more after the loop, even when nothing matched and
            // the index is unchanged.
            set {
                var items = DataSource as ComboListItemBase[];
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i] == value)
                        SelectedIndex = i;
                }
                SelectedIndexChangedFire(this, new EventArgs());
            }
        }
        /// <summary>
        /// Negative values, such as -1, are stored without raising the event.
        /// </summary>
        public int SelectedIndex { get => selectedIndex; set
            {
                selectedIndex = value;
                if (selectedIndex > -1)
                    SelectedIndexChangedFire(this, new EventArgs());
            } }
        /// <summary>
        /// Null when no data source is set or it is not a ComboListItemBase array.
        /// </summary>
        public object[] Items { get {
                object[] items = null;
                if (DataSource != null)
                {
                    if (DataSource is ComboListItemBase[])
                        items = DataSource as ComboListItemBase[];
                }
                return items;
            }
        }
        public event EventHandler SelectedIndexChanged
        {
            add { _InputChangeEvent += value; }
            remove { _InputChangeEvent -= value; }
        }
        public void SelectedIndexChangedFire(Object sender, EventArgs e)
        {
            if (_InputChangeEvent != null)
            {
                _InputChangeEvent(sender, e);
            }
        }
        #region Events
        EventHandler _InputChangeEvent;
        #endregion Events
    }
}
