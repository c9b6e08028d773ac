/*
 * Wraps a drop-down list in a labelled input control and exposes the selected list item as NC
 * text. Data objects of type InputDataComboBox push their state in through the DataCombo_*
 * handlers, which copy the selected index or data source into the inner box. User selection raises
 * InputChangeValue through SelectedIndexChanged, and a committed choice raises
 * InputChangeCommittedValue. Clicks and selection also call the base class's InputFocusEventFire.
 * The valid or invalid state lives only in the box's back colour. SetMinimalSize and the
 * SizeChanged override position the box beside or against the label.
 */
using SELRADOR.InputData;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELRADOR.InputCtrl
{
    public class InputCtrlComboBox : InputCtrlBase
    {
        private bool ncWordFull;

        private System.ComponentModel.IContainer components = null;
        protected TelmeDor.VELRETORComboBox comboBox1;

        public InputCtrlComboBox(string iNC_Address, string iNameText, SELRADOR.InputData.InputDataBase.eLinkType iLinkType, SELRADOR.InputData.InputDataBase.eTagType iTagType, object iDataSource, bool iNncWordFull = false)
        {
            this.InitializeComponent();

            // The control is two pixels taller than the box, and the next line moves the box to Y
            // = 1, leaving one pixel above and below it.
            Height = comboBox1.Height + 2;

            comboBox1.Location = new Point(comboBox1.Location.X, 1);

            Address = iNC_Address;

            LabelText = iNameText;

            // Item를 추가하거나 읽는 건 관계가 없음
            comboBox1.DataSource = iDataSource;
            // Keeps the source given at construction. A later DataValue assignment replaces the
            // box's source but does not update this property.
            DataSource = iDataSource;

            LinkType = iLinkType;
            TagType = iTagType;

            ncWordFull = iNncWordFull;

        }

        public object DataSource { get; private set; }

        /// <summary>
        /// Reads and writes the inner box's DataSource directly. DataCombo_DataValueChanged uses
        /// this setter to swap the list at run time.
        /// </summary>
        public object DataValue
        {
            get { return comboBox1.DataSource; }
            set { comboBox1.DataSource = value; }
        }

        public delegate void InputChangeEvent(object sender, EventArgs e);
        private InputChangeEvent _InputChangeEvent;

        public delegate void InputChangeCommittedEvent(object sender, EventArgs e);
        private InputChangeEvent _InputChangeCommittedEvent;

        public override bool Validation
        {
            get
            {
                // No separate flag is kept: the control is invalid exactly when the back colour
                // equals InvalidColor, so anything else that changes the back colour also changes
                // this result.
                if (comboBox1.BackColor == InvalidColor)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value)
                {
                    // Flat style and back colour are always switched together, so both mark the
                    // state.
                    comboBox1.FlatStyle = FlatStyle.Standard;
                    comboBox1.BackColor = ActiveColor;
                }
                else //false
                {
                    comboBox1.BackColor = InvalidColor;
                    comboBox1.FlatStyle = FlatStyle.Flat;
                }
            }
        }

        public override string NCWord
        {
            get
            {
                // Only a ComboListItemBase whose IsMainGcode is true yields its Val. No selection,
                // a different item type or a non-main item all give an empty string.
                if (comboBox1.SelectedItem != null && comboBox1.SelectedItem is ComboListItemBase)
                {
                    var ComboListItem = (ComboListItemBase)comboBox1.SelectedItem;
                    if (ComboListItem.IsMainGcode == true)
                        return ComboListItem.Val.ToString();
                }
                return "";
            }
        }

        public void DataCombo_SelectedItemChanged(object sender, EventArgs e)
        {
            SetSelectedIndexFromData(sender, e);
        }

        public void DataCombo_InputChangeValue(object sender, EventArgs e)
        {
            SetSelectedIndexFromData(sender, e);
        }

        private void SetSelectedIndexFromData(object sender, EventArgs e)
        {
            // Senders that are not InputDataComboBox are ignored. The shared handlers below all
            // depend on this.
            if (sender is SELRADOR.InputData.InputDataComboBox)
            {
                int newValue = (sender as SELRADOR.InputData.InputDataComboBox).SelectedIndex;

                // Nothing changes and no event is raised when the index already matches. Listeners
                // then receive the data object, not the combo box, as sender.
                if (this.comboBox1.SelectedIndex != newValue)
                {
                    this.comboBox1.SelectedIndex = newValue;

                    SelectedIndexChanged(sender, e);
                }
            }
        }


        public void DataCombo_InputChangeCommittedValue(object sender, EventArgs e)
        {
            SetSelectedIndexFromData(sender, e);
        }

        public override string NCValue
        {
            get
            {
                if (comboBox1.SelectedItem != null && comboBox1.SelectedItem is ComboListItemBase)
                {
                    var ComboListItem = (ComboListItemBase)comboBox1.SelectedItem;
                    // Unlike NCWord, this returns the item's Text whatever its IsMainGcode flag
                    // is.
                    return ComboListItem.Text.ToString();
                }
                return "";
            }
        }

        /// <summary>
        /// Focus goes to the box on every click, but the focus event fires only while some item is
        /// selected. Both inner branches fire it the same way.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            comboBox1.Focus();

            var i = comboBox1.SelectedItem;

            if (i != null)
            {
                if (i is ComboListItemBase)
                {
                    var ComboListItem = (ComboListItemBase)comboBox1.SelectedItem;

                    InputFocusEventFire();
                }
                else
                    InputFocusEventFire();
            }
        }

        /// <summary>
        /// Re-runs the selection handler, so a click alone raises InputChangeValue and the focus
        /// event even when the selection did not change.
        /// </summary>
        private void comboBox1_Click(object sender, EventArgs e)
        {
            comboBox1.Focus();

            comboBox1_SelectedIndexChanged(sender, e);
        }

        private void InputCtrlComboBox_Click(object sender, EventArgs e)
        {
            comboBox1.Focus();

            label1_Click(sender, e);
        }

        public event InputChangeEvent InputChangeValue
        {
            add { _InputChangeEvent += value; }
            remove { _InputChangeEvent -= value; }
        }

        /// <summary>
        /// Subscriptions attach straight to the inner box's SelectedIndexChanged. Handlers
        /// therefore receive the box as sender and are independent of InputChangeValue.
        /// </summary>
        public event EventHandler SelectedItemChanged
        {
            add { comboBox1.SelectedIndexChanged += value; }
            remove { comboBox1.SelectedIndexChanged -= value; }
        }

        public void SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_InputChangeEvent != null)
            {
                _InputChangeEvent(sender, e);
            }
        }

        /// <summary>
        /// The sender is cast to ComboBox. Both callers, the box's own event and comboBox1_Click,
        /// pass the inner box. With no selection only the focus event fires and InputChangeValue is
        /// skipped.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            var i = ((ComboBox)sender).SelectedItem;

            if (i != null)
            {
                SelectedIndexChanged(sender, e);

                if (i is ComboListItemBase)
                {
                    var ComboListItem = (ComboListItemBase)comboBox1.SelectedItem;

                    InputFocusEventFire();
                }
                else
                    InputFocusEventFire();
            }
            else
            {
                InputFocusEventFire();
            }
        }

        public event InputChangeEvent InputChangeCommittedValue
        {
            add { _InputChangeCommittedEvent += value; }
            remove { _InputChangeCommittedEvent -= value; }
        }

        public void ChangeCommitted(object sender, EventArgs e)
        {
            if (_InputChangeCommittedEvent != null)
            {
                _InputChangeCommittedEvent(sender, e);
            }
        }

        public void comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Returns null when nothing is selected or the selected object is not a ComboListItemBase.
        /// </summary>
        public ComboListItemBase SelectedItem
        {
            get
            {
                var i = comboBox1.SelectedItem;

                if (i != null && i is ComboListItemBase)
                {
                    return ((ComboListItemBase)i);
                }
                return null;
            }
            set
            {
                // The cast happens before assignment, so a null value clears the selection.
                comboBox1.SelectedItem = (ComboListItemBase)value;
            }
        }

        public void DataCombo_DataValueChanged(object sender, EventArgs e)
        {
            if (sender is SELRADOR.InputData.InputDataComboBox)
            {
                // Replaces the whole list with the data object's DataValue, which in turn resets
                // the box's items.
                this.DataValue = (sender as SELRADOR.InputData.InputDataComboBox).DataValue;
            }
        }

        /// <summary>
        /// Every item must be a ComboListItemBase, because each one is cast before it is compared.
        /// An item matches when either its ToString text or its Val text equals the input. The
        /// first match is selected and true is returned. With no match the selection is left alone.
        /// </summary>
        public bool IsItemContainTheWord(string ImportedText)
        {
            for (int i = 0; i < comboBox1.Items.Count; i++)
            {
                var Item = ((ComboListItemBase)comboBox1.Items[i]);

                if (ImportedText == comboBox1.Items[i].ToString() || Item.Val.ToString() == ImportedText)
                {
                    comboBox1.SelectedItem = comboBox1.Items[i];
                    return true;
                }
            }
            return false;
        }


        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the next control by sending a Tab keystroke.
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}");
            }
        }

        #region Public Method

        public override void SetMinimalSize()
        {
            // Example: if the widest Val measures 40, the box becomes 60 wide. With a visible
            // label at X 0 and width 100, the box moves to X 102.
            comboBox1.Width = DropDownWidth(comboBox1) + 20;

            if (!label1.Visible)
            {
                comboBox1.Location = new Point(label1.Location.X, comboBox1.Location.Y);
            }
            else
            {
                comboBox1.Location = new Point(label1.Location.X + label1.Width + 2, comboBox1.Location.Y);
            }

            // The total width uses the box's DropDownWidth property, not its Width.
            this.Width = comboBox1.Location.X + comboBox1.DropDownWidth + 2;
        }

        /// <summary>
        /// Measures each item's Val text, not its display text, using a temporary Label's
        /// PreferredWidth. Items of other types are skipped, and an empty list gives 0.
        /// </summary>
        private int DropDownWidth(ComboBox myCombo)
        {
            int maxWidth = 0;
            int itemWidth = 0;
            Label measureLabel = new Label();

            foreach (var item in myCombo.Items)
            {
                if (item is ComboListItemBase)
                {
                    var listItem = (ComboListItemBase)item;

                    measureLabel.Text = listItem.Val.ToString();
                    itemWidth = measureLabel.PreferredWidth;
                    if (itemWidth > maxWidth)
                    {
                        maxWidth = itemWidth;
                    }
                }
            }
            measureLabel.Dispose();

            return maxWidth;
        }
        #endregion

        // For Ctrl Resize
        protected override void InputCtrlBase_SizeChanged(object sender, EventArgs e)
        {
            // Right-aligns the box with GapBeetweenControls to its right, and the label takes the
            // remaining width. Example: width 280 and box 100 put the box at X 180 minus the gap.
            comboBox1.Location = new Point(this.Width - comboBox1.Width - GapBeetweenControls, comboBox1.Location.Y);
            label1.Width = comboBox1.Location.X - label1.Location.X - GapBeetweenControls;
        }

        public override bool ValidateInput()
        {
            // The only check is whether the list has any items. The selection is not checked.
            if (comboBox1.Items.Count < 1)
            {
                Validation = false;
            }
            else
            {
                Validation = true;
            }

            return Validation;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// label1 comes from the base class. Because comboBox1 is moved to child index 0 last, it
        /// sits above the label in z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox1 = new TelmeDor.VELRETORComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 4);
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(178, 2);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(100, 32);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
            this.comboBox1.Click += new System.EventHandler(this.comboBox1_Click);
            this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
            this.comboBox1.ItemHeight = 32;
            // 
            // InputCtrlComboBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.comboBox1);
            this.Name = "InputCtrlComboBox";
            this.Click += new System.EventHandler(this.InputCtrlComboBox_Click);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.comboBox1, 0);
            this.ResumeLayout(false);
        }
    }
}
