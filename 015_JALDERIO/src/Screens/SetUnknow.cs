using System;
using System.Windows.Forms;

namespace JALDERIO
{
    /// <summary>
    /// Tab "unknown slave": a slave that the description files do not know gets its type set here
    /// (the type decides which NC data group its entries are mapped to, see SettingNCTView).
    /// </summary>
    public class SetUnknow : UserControl
    {
        public delegate void SettingChangedDelegate();
        public event SettingChangedDelegate EventSettingChanged;

        private Slave sl;
        private NCData ncData;
        private EtherCat parentForm;
        private bool filling;
        private readonly Label labelName = new Label();
        private readonly ComboBox comboType = new ComboBox();

        public SetUnknow()
        {
            labelName.Dock = DockStyle.Top;
            comboType.Dock = DockStyle.Top;
            comboType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboType.Items.AddRange(Enum.GetNames(typeof(SlType)));
            comboType.SelectedIndexChanged += comboType_SelectedIndexChanged;
            Controls.Add(comboType);
            Controls.Add(labelName);
        }

        /// <summary>Shows the slave; the NC data and the window are kept for the mapping.</summary>
        public void Init(Slave iSl, ref NCData iNcData, EtherCat iParent)
        {
            sl = iSl;
            ncData = iNcData;
            parentForm = iParent;
            RefreshData();
        }

        /// <summary>Shows the slave's name and type again.</summary>
        public void RefreshData()
        {
            filling = true;
            labelName.Text = sl == null ? "" : (sl.physNum + 1) + ": " + sl.name;
            comboType.SelectedIndex = sl == null ? -1 : comboType.Items.IndexOf(sl.type.ToString());
            comboType.Enabled = sl != null;
            filling = false;
        }

        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (filling || sl == null || comboType.SelectedIndex < 0)
                return;
            SlType newType = (SlType)Enum.Parse(typeof(SlType), (string)comboType.SelectedItem);
            if (newType == sl.type)
                return;
            sl.type = newType;
            EventSettingChanged?.Invoke();
        }
    }
}
