/*
 * Shows the array value of a CoE entry as a two-column table of elements, lets the user edit the
 * elements, and hands back the edited bytes. SetData copies the entry's bytes into a working
 * buffer and chooses the element width and display format from the entry's DataType code, then
 * DataListView_Fill builds one row per whole element. Toggling the Hexa or Float32 check boxes
 * rebuilds the table. A finished cell edit is parsed in dataListView_Elements_ValidatingData,
 * written back into the buffer at the row's byte offset, and the table is rebuilt. SetData must
 * succeed before edits, because tEty and arrayData stay null until then; Save or Cancel sets
 * DialogResult, and GetModValue returns the buffer.
 */
namespace JALDERIO.ECAT
{
    using CalraDor;
    using TelmeDor;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class EcatCoEArrayDialog : TouchRealForm
    {
        /// <summary>
        /// Working copy of the entry's value bytes. Cell edits write into it in place, and
        /// GetModValue returns it.
        /// </summary>
        private byte[] arrayData;
        /// <summary>
        /// Entry passed to SetData. Its DataType picks the element width, the parse rules and the
        /// display format everywhere below.
        /// </summary>
        private tCoEEntry tEty;
        private IContainer components;
        private VELRETORButton nctB_Cancel;
        private DataListView dataListView_Elements;
        private VELRETORButton nctB_Settings;
        private VELRETORButton nctB_Save;
        private NumericTextBox numTextBox_Size;
        private NumericTextBox numTextBox_Num;
        private VELRETORLabel nctLabel_Size;
        private VELRETORLabel nctLabel_Num;
        private CheckBox checkBox_Float32;
        private CheckBox checkBox_HEX;
        private VELRETORButton nctB_Del;
        private VELRETORButton nctB_InsertBefore;
        private VELRETORButton nctButton_Insert;
        private VELRETORButton nctButton_DelElement;
        private VELRETORButton nctB_Insert;
        private VELRETORButton nctB_InsertAfter;
        private VELRETORPanel nctPanel1;

        public EcatCoEArrayDialog()
        {
            this.InitializeComponent();
            this.Text = "Array Dialog";
            this.SetMultiChannel = false;
            this.MultiChannel = false;
            this.AutoDrawCaption = false;
            this.CloseReally = true;
            this.captionBar.MoveBtnVisible = false;
            this.nctB_Cancel.Text = CommonText.TextMenuCancel;
            this.nctB_Save.Text = ZentaDex_Resource.Save;
            this.nctB_InsertBefore.Text = CommonText.INSERT_BEFORE;
            this.nctB_InsertAfter.Text = CommonText.INSERT_AFTER;
            this.nctB_Settings.Text = ZentaDex_Resource.PAR_TXT_SETTINGS;
            this.nctB_Del.Text = CommonText.TextDelete;
            // Checking this raises CheckStateChanged before SetData has run; the handler's
            // try/catch swallows the failure caused by tEty still being null.
            this.checkBox_HEX.Checked = true;
            this.nctB_InsertBefore.Enabled = false;
            this.nctB_InsertAfter.Enabled = false;
            this.nctB_Del.Enabled = false;
            this.nctB_Settings.ButtonState = VELRETORButton.tButtonState.StayDown;
            // The state was just forced to StayDown, so this call takes the StayDown branch: it
            // hides both format check boxes and leaves the button Up, which means the dialog opens
            // with the format options hidden.
            this.nctB_Settings_Click(null, null);
            // The columns must exist before SetData fills rows, because Fill writes SubItems[0]
            // and SubItems[1].
            this.DataListView_Create();
            this.SetMyFormStyle();
        }

        /// <summary>
        /// Applies the Display theme colours to the list and the buttons, and copies the form's own
        /// fore and back colours onto the check boxes, labels and number boxes, with layout
        /// suspended while it runs.
        /// </summary>
        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            this.dataListView_Elements.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            this.nctB_Save.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.nctB_Settings.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.nctB_Cancel.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.nctB_InsertBefore.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.nctB_Del.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.nctB_InsertAfter.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.nctB_InsertBefore.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.checkBox_HEX.ForeColor = this.ForeColor;
            this.checkBox_HEX.BackColor = this.BackColor;
            this.checkBox_Float32.ForeColor = this.ForeColor;
            this.checkBox_Float32.BackColor = this.BackColor;
            this.nctLabel_Num.ForeColor = this.ForeColor;
            this.nctLabel_Num.BackColor = this.BackColor;
            this.nctLabel_Size.ForeColor = this.ForeColor;
            this.nctLabel_Size.BackColor = this.BackColor;
            this.numTextBox_Num.ForeColor = this.ForeColor;
            this.numTextBox_Num.BackColor = this.BackColor;
            this.numTextBox_Size.ForeColor = this.ForeColor;
            this.numTextBox_Size.BackColor = this.BackColor;
            this.ResumeLayout();
        }

        /// <summary>
        /// Returns true only when DataType is one of the four array codes and GetValue returns
        /// bytes. For a 10-byte value of type 0x262 (width 4), Num shows 2, Size shows 10, the size
        /// warning appears, two rows are shown, and the trailing 2 bytes stay untouched in
        /// arrayData.
        /// </summary>
        public bool SetData(tCoEEntry iEty)
        {
            try
            {
                this.tEty = iEty;
                this.Text = "Array Dialog";
                // This switch only sets the title suffix; the check below repeats the same four
                // codes to decide whether to load anything.
                switch (this.tEty.DataType)
                {
                    case 0x260:
                        this.Text = this.Text + " - ARRAY OF INT";
                        break;
                    case 0x261:
                        this.Text = this.Text + " - ARRAY OF SINT";
                        break;
                    case 0x262:
                        this.Text = this.Text + " - ARRAY OF DINT";
                        break;
                    case 0x263:
                        this.Text = this.Text + " - ARRAY OF UDINT";
                        break;
                    default:
                        this.Text = this.Text + " - UNKNOWN DATATYPE";
                        break;
                }
                if (this.tEty.DataType == 0x260 || this.tEty.DataType == 0x261 || this.tEty.DataType == 0x262 || this.tEty.DataType == 0x263)
                {
                    byte[] value = this.tEty.GetValue(tCoEData.dataSw.Value);
                    if (value == null)
                    {
                        VELRETORMessageBox.Show("No valid value!");
                        return false;
                    }
                    // Edits go into this copy, not into the array that GetValue returned.
                    this.arrayData = new byte[value.Length];
                    Array.Copy(value, this.arrayData, value.Length);
                    this.numTextBox_Num.Text = (this.arrayData.Length / this.elementSize(this.tEty.DataType)).ToString();
                    this.numTextBox_Size.Text = this.arrayData.Length.ToString();
                    if (this.arrayData.Length % this.elementSize(this.tEty.DataType) != 0)
                    {
                        VELRETORMessageBox.Show(null, "The array data size is not multiple of datatype length!\nExtra bytes will not be displayed!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    }
                    this.DataListView_Fill(this.arrayData, this.tEty.DataType);
                    return true;
                }
                VELRETORMessageBox.Show(null, "Unknown array datatype: 0x" + this.tEty.DataType.ToString("X4"), CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the two columns the rest of the class indexes by position: 0 is a read-only Index
        /// text column and 1 is the editable Value text box column, the only column ValidatingData
        /// handles.
        /// </summary>
        private void DataListView_Create()
        {
            this.dataListView_Elements.CaptionVisible = false;
            this.dataListView_Elements.RowHeadersVisible = false;
            for (int i = 0; i <= 1; i++)
            {
                this.dataListView_Elements.Columns.Add(new DataListView.DataColumnItem());
                DataListView.DataColumnItem column = this.dataListView_Elements.Columns[i];
                column.CellType = CellType.TextBox;
                column.TextAlign = TextAlignH.Left;
                column.Width = 40;
                if (i == 0)
                {
                    column.Text = "Index";
                    column.CellType = CellType.Text;
                    column.TextAlign = TextAlignH.Center;
                    column.Width = 50;
                }
                if (i == 1)
                {
                    column.Text = "Value";
                    column.CellType = CellType.TextBox;
                    column.ComboList = new DataListView.DataComboList();
                    column.ComboList.Add("True");
                    column.TextAlign = TextAlignH.Center;
                    column.Width = 110;
                }
            }
            this.dataListView_Elements.InvalidateScrollbar(true);
        }

        /// <summary>
        /// Clears the list and rebuilds every row. The row count is length divided by element
        /// width, and integer division drops the remainder bytes. Cell values are read from the
        /// arrayData field; arrData only sets the row count.
        /// </summary>
        private void DataListView_Fill(byte[] arrData, int dataType)
        {
            this.dataListView_Elements.Items.Clear();
            for (int i = 0; i < arrData.Length / this.elementSize(dataType); i++)
            {
                this.dataListView_Elements.Items.Add(new DataListViewItem());
                DataListViewItem item = this.dataListView_Elements.Items[i];
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems[0].Text = "[" + i + "]";
                switch (dataType)
                {
                    case 0x260:
                        if (this.checkBox_HEX.Checked)
                        {
                            // BitConverter reads in machine byte order, so on a little-endian
                            // machine the bytes FE FF give -2, shown as 0xFFFE in hex or -2 in
                            // decimal.
                            item.SubItems[1].Text = "0x" + BitConverter.ToInt16(this.arrayData, 2 * i).ToString("X4");
                        }
                        else
                        {
                            item.SubItems[1].Text = BitConverter.ToInt16(this.arrayData, 2 * i).ToString();
                        }
                        break;
                    case 0x261:
                        if (this.checkBox_HEX.Checked)
                        {
                            item.SubItems[1].Text = "0x" + this.arrayData[i].ToString("X2");
                        }
                        else
                        {
                            // The raw byte is shown in hex, but in decimal it is reinterpreted as
                            // signed, so 0xFF shows as -1.
                            item.SubItems[1].Text = ((sbyte)this.arrayData[i]).ToString();
                        }
                        break;
                    case 0x262:
                        if (this.checkBox_HEX.Checked)
                        {
                            // Hex takes precedence over Float32; the float view appears only while
                            // Hexa is unchecked.
                            item.SubItems[1].Text = "0x" + BitConverter.ToInt32(this.arrayData, 4 * i).ToString("X8");
                        }
                        else if (this.checkBox_Float32.Checked)
                        {
                            // Reinterprets the same 4 bytes as an IEEE single, so the pattern
                            // 0x3F800000 shows as 1.
                            item.SubItems[1].Text = BitConverter.ToSingle(this.arrayData, 4 * i).ToString();
                        }
                        else
                        {
                            item.SubItems[1].Text = BitConverter.ToInt32(this.arrayData, 4 * i).ToString();
                        }
                        break;
                    case 0x263:
                        if (this.checkBox_HEX.Checked)
                        {
                            item.SubItems[1].Text = "0x" + BitConverter.ToUInt32(this.arrayData, 4 * i).ToString("X8");
                        }
                        else if (this.checkBox_Float32.Checked)
                        {
                            item.SubItems[1].Text = BitConverter.ToSingle(this.arrayData, 4 * i).ToString();
                        }
                        else
                        {
                            item.SubItems[1].Text = BitConverter.ToUInt32(this.arrayData, 4 * i).ToString();
                        }
                        break;
                }
            }
            this.dataListView_Elements.InvalidateScrollbar(true);
        }

        /// <summary>
        /// Returns the buffer itself, not a copy, including any edits. It is null if SetData never
        /// succeeded.
        /// </summary>
        public byte[] GetModValue()
        {
            return this.arrayData;
        }

        /// <summary>
        /// Drops the first two characters (the 0x prefix) and keeps only the last maxLength digits,
        /// so "0x12345" with maxLength 4 gives "2345". The caller passes it only values that start
        /// with 0x or 0X.
        /// </summary>
        private static string HexDigits(string value, int maxLength)
        {
            string digits = value.Substring(2);
            if (digits.Length > maxLength)
            {
                digits = digits.Substring(digits.Length - maxLength);
            }
            return digits;
        }

        /// <summary>
        /// Handles only the Value column; row is the element index, so the byte offset is row times
        /// the element width. Any parse, range or offset failure drops into the catch, which
        /// rejects the edit.
        /// </summary>
        private void dataListView_Elements_ValidatingData(object sender, string value, int id, int row, int col, CancelEventArgs e)
        {
            try
            {
                if (col == 1)
                {
                    bool isHex = value.StartsWith("0x") || value.StartsWith("0X");
                    // In float mode a value of type 0x262 or 0x263 is parsed with the current
                    // culture's decimal format. A 0x-prefixed entry is not accepted on this path,
                    // because Convert.ToSingle throws.
                    if (!this.checkBox_HEX.Checked && this.checkBox_Float32.Checked && (this.tEty.DataType == 0x262 || this.tEty.DataType == 0x263))
                    {
                        Array.Copy(BitConverter.GetBytes(Convert.ToSingle(value)), 0, this.arrayData, 4 * row, 4);
                    }
                    else
                    {
                        switch (this.tEty.DataType)
                        {
                            case 0x260:
                                if (isHex)
                                {
                                    // Base-16 parsing accepts two's-complement bit patterns, so
                                    // "0xFFFE" stores -2. Because of HexDigits, "0x1FFFF" is cut
                                    // to "FFFF" rather than overflowing.
                                    Array.Copy(BitConverter.GetBytes(Convert.ToInt16(HexDigits(value, 4), 16)), 0, this.arrayData, 2 * row, 2);
                                }
                                else
                                {
                                    // Decimal text outside the short range, such as 40000, throws
                                    // OverflowException and ends in the error branch.
                                    Array.Copy(BitConverter.GetBytes(Convert.ToInt16(value)), 0, this.arrayData, 2 * row, 2);
                                }
                                break;
                            case 0x261:
                                if (isHex)
                                {
                                    // No sbyte overload of GetBytes exists, so the value widens to
                                    // the short overload and yields two bytes; only the first is
                                    // copied, which is the low byte on little-endian machines.
                                    Array.Copy(BitConverter.GetBytes(Convert.ToSByte(HexDigits(value, 2), 16)), 0, this.arrayData, row, 1);
                                }
                                else
                                {
                                    Array.Copy(BitConverter.GetBytes(Convert.ToSByte(value)), 0, this.arrayData, row, 1);
                                }
                                break;
                            case 0x262:
                                if (isHex)
                                {
                                    Array.Copy(BitConverter.GetBytes(Convert.ToInt32(HexDigits(value, 8), 16)), 0, this.arrayData, 4 * row, 4);
                                }
                                else
                                {
                                    Array.Copy(BitConverter.GetBytes(Convert.ToInt32(value)), 0, this.arrayData, 4 * row, 4);
                                }
                                break;
                            case 0x263:
                                if (isHex)
                                {
                                    Array.Copy(BitConverter.GetBytes(Convert.ToUInt32(HexDigits(value, 8), 16)), 0, this.arrayData, 4 * row, 4);
                                }
                                else
                                {
                                    Array.Copy(BitConverter.GetBytes(Convert.ToUInt32(value)), 0, this.arrayData, 4 * row, 4);
                                }
                                break;
                        }
                    }
                }
                // Rebuilding after a successful write redisplays the stored value in the current
                // format, so "10" typed in hex mode reappears as 0x000A.
                this.DataListView_Fill(this.arrayData, this.tEty.DataType);
            }
            catch
            {
                try
                {
                    // Shows the error, refills the table to restore the text from the unchanged
                    // buffer, and sets Cancel to report the value as rejected. The inner empty
                    // catch stops any failure here, such as tEty being null, from escaping the
                    // event.
                    VELRETORMessageBox.Show(null, "Invalid data format!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    this.DataListView_Fill(this.arrayData, this.tEty.DataType);
                    e.Cancel = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Rebuilds the table in the new format. Exceptions are ignored, for example when the box
        /// changes before SetData.
        /// </summary>
        private void checkBox_Float32_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                this.DataListView_Fill(this.arrayData, this.tEty.DataType);
            }
            catch
            {
            }
        }

        private void checkBox_HEX_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                this.DataListView_Fill(this.arrayData, this.tEty.DataType);
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps 0x261 to 1 byte, any code at or below 0x260 to 2 bytes, and every other code to 4
        /// bytes, so 0x262 and 0x263 give 4.
        /// </summary>
        private int elementSize(int dataType)
        {
            if (dataType == 0x261)
            {
                return 1;
            }
            if (dataType <= 0x261)
            {
                return 2;
            }
            return 4;
        }

        private void EcatCoEArrayDialog_Load(object sender, EventArgs e)
        {
            // Centres the form on the display according to its current size, once the form loads.
            base.Location = Display.Center(base.Size);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the event handlers. The constructor
        /// overwrites the texts set here for Cancel, Save, Settings, InsertBefore, InsertAfter and
        /// Del.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.nctB_Cancel = new VELRETORButton();
            this.nctB_Settings = new VELRETORButton();
            this.nctB_Save = new VELRETORButton();
            this.dataListView_Elements = new DataListView();
            this.nctLabel_Num = new VELRETORLabel();
            this.nctLabel_Size = new VELRETORLabel();
            this.numTextBox_Num = new NumericTextBox();
            this.numTextBox_Size = new NumericTextBox();
            this.checkBox_HEX = new CheckBox();
            this.checkBox_Float32 = new CheckBox();
            this.nctB_InsertBefore = new VELRETORButton();
            this.nctB_Del = new VELRETORButton();
            this.nctButton_Insert = new VELRETORButton();
            this.nctButton_DelElement = new VELRETORButton();
            this.nctB_Insert = new VELRETORButton();
            this.nctB_InsertAfter = new VELRETORButton();
            this.nctPanel1 = new VELRETORPanel(this.components);
            base.ClientPanel.SuspendLayout();
            base.SuspendLayout();
            this.captionBar.Size = new Size(0x143, 0x16);
            this.ClientPanel.Controls.Add(this.nctB_InsertAfter);
            this.ClientPanel.Controls.Add(this.nctB_Del);
            this.ClientPanel.Controls.Add(this.nctB_InsertBefore);
            this.ClientPanel.Controls.Add(this.checkBox_Float32);
            this.ClientPanel.Controls.Add(this.checkBox_HEX);
            this.ClientPanel.Controls.Add(this.numTextBox_Size);
            this.ClientPanel.Controls.Add(this.numTextBox_Num);
            this.ClientPanel.Controls.Add(this.nctLabel_Size);
            this.ClientPanel.Controls.Add(this.nctLabel_Num);
            this.ClientPanel.Controls.Add(this.nctB_Cancel);
            this.ClientPanel.Controls.Add(this.nctB_Settings);
            this.ClientPanel.Controls.Add(this.nctB_Save);
            this.ClientPanel.Controls.Add(this.dataListView_Elements);
            this.ClientPanel.Controls.Add(this.nctPanel1);
            this.ClientPanel.Size = new Size(0x143, 0x152);
            this.nctB_Cancel.BorderColor = SystemColors.GrayText;
            this.nctB_Cancel.BorderRounded = true;
            this.nctB_Cancel.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctB_Cancel.ButtonState = VELRETORButton.tButtonState.Up;
            this.nctB_Cancel.CaptureFocus = true;
            this.nctB_Cancel.EnableBeepByDown = false;
            this.nctB_Cancel.EnableStay = false;
            this.nctB_Cancel.GlyphImage = null;
            this.nctB_Cancel.ImageChangeClick = true;
            this.nctB_Cancel.ImageChecked = false;
            this.nctB_Cancel.ImageFromTwoBitmap = false;
            this.nctB_Cancel.ImageMiddle = false;
            this.nctB_Cancel.ImageNextText = false;
            this.nctB_Cancel.ImageTransparent = false;
            this.nctB_Cancel.ImageZoomFit = false;
            this.nctB_Cancel.Inactiv = false;
            this.nctB_Cancel.InactivVisible = false;
            this.nctB_Cancel.Location = new Point(0xd0, 250);
            this.nctB_Cancel.Multiline = false;
            this.nctB_Cancel.Name = "nctB_Cancel";
            this.nctB_Cancel.SelectedColor = SystemColors.Highlight;
            this.nctB_Cancel.Size = new Size(0x6b, 0x23);
            this.nctB_Cancel.TabIndex = 9;
            this.nctB_Cancel.Text = "Mégsem";
            this.nctB_Cancel.VisibleFocus = true;
            this.nctB_Cancel.Click += new EventHandler(this.nctB_Cancel_Click);
            this.nctB_Settings.BorderColor = SystemColors.GrayText;
            this.nctB_Settings.BorderRounded = true;
            this.nctB_Settings.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctB_Settings.ButtonState = VELRETORButton.tButtonState.Up;
            this.nctB_Settings.CaptureFocus = true;
            this.nctB_Settings.EnableBeepByDown = false;
            this.nctB_Settings.EnableStay = false;
            this.nctB_Settings.GlyphImage = null;
            this.nctB_Settings.ImageChangeClick = true;
            this.nctB_Settings.ImageChecked = false;
            this.nctB_Settings.ImageFromTwoBitmap = false;
            this.nctB_Settings.ImageMiddle = false;
            this.nctB_Settings.ImageNextText = false;
            this.nctB_Settings.ImageTransparent = false;
            this.nctB_Settings.ImageZoomFit = false;
            this.nctB_Settings.Inactiv = false;
            this.nctB_Settings.InactivVisible = false;
            this.nctB_Settings.Location = new Point(0xd0, 0x8b);
            this.nctB_Settings.Multiline = false;
            this.nctB_Settings.Name = "nctB_Settings";
            this.nctB_Settings.SelectedColor = SystemColors.Highlight;
            this.nctB_Settings.Size = new Size(0x6b, 0x23);
            this.nctB_Settings.TabIndex = 8;
            this.nctB_Settings.Text = "Beállítások";
            this.nctB_Settings.VisibleFocus = true;
            this.nctB_Settings.Click += new EventHandler(this.nctB_Settings_Click);
            this.nctB_Save.BorderColor = SystemColors.GrayText;
            this.nctB_Save.BorderRounded = true;
            this.nctB_Save.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctB_Save.ButtonState = VELRETORButton.tButtonState.Up;
            this.nctB_Save.CaptureFocus = true;
            this.nctB_Save.EnableBeepByDown = false;
            this.nctB_Save.EnableStay = false;
            this.nctB_Save.GlyphImage = null;
            this.nctB_Save.ImageChangeClick = true;
            this.nctB_Save.ImageChecked = false;
            this.nctB_Save.ImageFromTwoBitmap = false;
            this.nctB_Save.ImageMiddle = false;
            this.nctB_Save.ImageNextText = false;
            this.nctB_Save.ImageTransparent = false;
            this.nctB_Save.ImageZoomFit = false;
            this.nctB_Save.Inactiv = false;
            this.nctB_Save.InactivVisible = false;
            this.nctB_Save.Location = new Point(0xd0, 0x125);
            this.nctB_Save.Multiline = false;
            this.nctB_Save.Name = "nctB_Save";
            this.nctB_Save.SelectedColor = SystemColors.Highlight;
            this.nctB_Save.Size = new Size(0x6b, 0x23);
            this.nctB_Save.TabIndex = 7;
            this.nctB_Save.Text = "Ment";
            this.nctB_Save.VisibleFocus = true;
            this.nctB_Save.Click += new EventHandler(this.nctB_Save_Click);
            this.dataListView_Elements.AutoScroll = true;
            this.dataListView_Elements.BackColor = SystemColors.Window;
            this.dataListView_Elements.BackColorAlternating = SystemColors.ControlLight;
            this.dataListView_Elements.BackgroundColor = SystemColors.AppWorkspace;
            this.dataListView_Elements.CaptionBackColor = SystemColors.ActiveCaption;
            this.dataListView_Elements.CaptionForeColor = SystemColors.ActiveCaptionText;
            this.dataListView_Elements.CaptionText = "";
            this.dataListView_Elements.CaptionTextUnit = "";
            this.dataListView_Elements.CaptionVisible = true;
            this.dataListView_Elements.CurrentRowIndex = -1;
            this.dataListView_Elements.DataSource = null;
            this.dataListView_Elements.DataSourceIDIndexToFixText = 0;
            this.dataListView_Elements.EnableRowGoto = false;
            this.dataListView_Elements.EnterToNext = true;
            this.dataListView_Elements.Location = new Point(3, 3);
            this.dataListView_Elements.Name = "dataListView_Elements";
            this.dataListView_Elements.ReadOnly = false;
            this.dataListView_Elements.RowGotoText = "";
            this.dataListView_Elements.RowHeadersCommon = 0;
            this.dataListView_Elements.RowHeadersText = "";
            this.dataListView_Elements.RowHeadersTextMax = "";
            this.dataListView_Elements.RowHeadersVisible = true;
            this.dataListView_Elements.SearchNextNoLabel = false;
            this.dataListView_Elements.SelectFullRow = true;
            this.dataListView_Elements.Size = new Size(0xc3, 0x12f);
            this.dataListView_Elements.TabIndex = 6;
            this.dataListView_Elements.ValidatingData += new DataListView.CancelDataEventHandler(this.dataListView_Elements_ValidatingData);
            this.nctLabel_Num.BorderColor = SystemColors.ControlDarkDark;
            this.nctLabel_Num.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Num.Location = new Point(3, 0x138);
            this.nctLabel_Num.MultiLine = false;
            this.nctLabel_Num.Name = "nctLabel_Num";
            this.nctLabel_Num.ScrollEnable = false;
            this.nctLabel_Num.Size = new Size(40, 20);
            this.nctLabel_Num.TabIndex = 10;
            this.nctLabel_Num.Text = "Num:";
            this.nctLabel_Num.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Num.TextImage = null;
            this.nctLabel_Num.TextMarquee = false;
            this.nctLabel_Num.VisibleAllText = true;
            this.nctLabel_Size.BorderColor = SystemColors.ControlDarkDark;
            this.nctLabel_Size.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Size.Location = new Point(0x68, 0x138);
            this.nctLabel_Size.MultiLine = false;
            this.nctLabel_Size.Name = "nctLabel_Size";
            this.nctLabel_Size.ScrollEnable = false;
            this.nctLabel_Size.Size = new Size(0x26, 20);
            this.nctLabel_Size.TabIndex = 11;
            this.nctLabel_Size.Text = "Size:";
            this.nctLabel_Size.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Size.TextImage = null;
            this.nctLabel_Size.TextMarquee = false;
            this.nctLabel_Size.VisibleAllText = true;
            this.numTextBox_Num.AllEnabled = false;
            this.numTextBox_Num.AutoBackColor = false;
            this.numTextBox_Num.LimitValEnable = false;
            this.numTextBox_Num.Location = new Point(0x2b, 0x13a);
            this.numTextBox_Num.MaxVal = 0.0;
            this.numTextBox_Num.MinVal = 0.0;
            this.numTextBox_Num.Multiline = true;
            this.numTextBox_Num.Name = "numTextBox_Num";
            this.numTextBox_Num.Size = new Size(0x37, 0x12);
            this.numTextBox_Num.TabIndex = 12;
            this.numTextBox_Num.VisibleDecimal = true;
            this.numTextBox_Num.VisibleHashMark = false;
            this.numTextBox_Num.VisibleIncrement = false;
            this.numTextBox_Num.VisibleNegative = true;
            this.numTextBox_Size.AllEnabled = false;
            this.numTextBox_Size.AutoBackColor = false;
            this.numTextBox_Size.LimitValEnable = false;
            this.numTextBox_Size.Location = new Point(0x8e, 0x13a);
            this.numTextBox_Size.MaxVal = 0.0;
            this.numTextBox_Size.MinVal = 0.0;
            this.numTextBox_Size.Multiline = true;
            this.numTextBox_Size.Name = "numTextBox_Size";
            this.numTextBox_Size.Size = new Size(0x37, 0x12);
            this.numTextBox_Size.TabIndex = 13;
            this.numTextBox_Size.Text = "65536";
            this.numTextBox_Size.VisibleDecimal = true;
            this.numTextBox_Size.VisibleHashMark = false;
            this.numTextBox_Size.VisibleIncrement = false;
            this.numTextBox_Size.VisibleNegative = true;
            this.checkBox_HEX.Location = new Point(0xe6, 0xb6);
            this.checkBox_HEX.Name = "checkBox_HEX";
            this.checkBox_HEX.Size = new Size(0x49, 20);
            this.checkBox_HEX.TabIndex = 14;
            this.checkBox_HEX.Text = "Hexa";
            this.checkBox_HEX.CheckStateChanged += new EventHandler(this.checkBox_HEX_CheckStateChanged);
            this.checkBox_Float32.Location = new Point(0xe6, 0xd0);
            this.checkBox_Float32.Name = "checkBox_Float32";
            this.checkBox_Float32.Size = new Size(0x49, 20);
            this.checkBox_Float32.TabIndex = 15;
            this.checkBox_Float32.Text = "Float32";
            this.checkBox_Float32.CheckStateChanged += new EventHandler(this.checkBox_Float32_CheckStateChanged);
            this.nctB_InsertBefore.BorderColor = SystemColors.GrayText;
            this.nctB_InsertBefore.BorderRounded = true;
            this.nctB_InsertBefore.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctB_InsertBefore.ButtonState = VELRETORButton.tButtonState.Up;
            this.nctB_InsertBefore.CaptureFocus = true;
            this.nctB_InsertBefore.EnableBeepByDown = false;
            this.nctB_InsertBefore.EnableStay = false;
            this.nctB_InsertBefore.GlyphImage = null;
            this.nctB_InsertBefore.ImageChangeClick = true;
            this.nctB_InsertBefore.ImageChecked = false;
            this.nctB_InsertBefore.ImageFromTwoBitmap = false;
            this.nctB_InsertBefore.ImageMiddle = false;
            this.nctB_InsertBefore.ImageNextText = false;
            this.nctB_InsertBefore.ImageTransparent = false;
            this.nctB_InsertBefore.ImageZoomFit = false;
            this.nctB_InsertBefore.Inactiv = false;
            this.nctB_InsertBefore.InactivVisible = false;
            this.nctB_InsertBefore.Location = new Point(0xd0, 10);
            this.nctB_InsertBefore.Multiline = false;
            this.nctB_InsertBefore.Name = "nctB_InsertBefore";
            this.nctB_InsertBefore.SelectedColor = SystemColors.Highlight;
            this.nctB_InsertBefore.Size = new Size(0x6b, 0x23);
            this.nctB_InsertBefore.TabIndex = 0x10;
            this.nctB_InsertBefore.Text = "Beszúr elé";
            this.nctB_InsertBefore.VisibleFocus = true;
            this.nctB_InsertBefore.Click += new EventHandler(this.nctB_InsertBefore_Click);
            this.nctB_Del.BorderColor = SystemColors.GrayText;
            this.nctB_Del.BorderRounded = true;
            this.nctB_Del.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctB_Del.ButtonState = VELRETORButton.tButtonState.Up;
            this.nctB_Del.CaptureFocus = true;
            this.nctB_Del.EnableBeepByDown = false;
            this.nctB_Del.EnableStay = false;
            this.nctB_Del.GlyphImage = null;
            this.nctB_Del.ImageChangeClick = true;
            this.nctB_Del.ImageChecked = false;
            this.nctB_Del.ImageFromTwoBitmap = false;
            this.nctB_Del.ImageMiddle = false;
            this.nctB_Del.ImageNextText = false;
            this.nctB_Del.ImageTransparent = false;
            this.nctB_Del.ImageZoomFit = false;
            this.nctB_Del.Inactiv = false;
            this.nctB_Del.InactivVisible = false;
            this.nctB_Del.Location = new Point(0xd0, 0x60);
            this.nctB_Del.Multiline = false;
            this.nctB_Del.Name = "nctB_Del";
            this.nctB_Del.SelectedColor = SystemColors.Highlight;
            this.nctB_Del.Size = new Size(0x6b, 0x23);
            this.nctB_Del.TabIndex = 0x11;
            this.nctB_Del.Text = "Töröl";
            this.nctB_Del.VisibleFocus = true;
            this.nctButton_Insert.BorderColor = SystemColors.GrayText;
            this.nctButton_Insert.BorderRounded = true;
            this.nctButton_Insert.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctButton_Insert.ButtonState = VELRETORButton.tButtonState.Up;
            this.nctButton_Insert.CaptureFocus = true;
            this.nctButton_Insert.EnableBeepByDown = false;
            this.nctButton_Insert.EnableStay = false;
            this.nctButton_Insert.GlyphImage = null;
            this.nctButton_Insert.ImageChangeClick = true;
            this.nctButton_Insert.ImageChecked = false;
            this.nctButton_Insert.ImageFromTwoBitmap = false;
            this.nctButton_Insert.ImageMiddle = false;
            this.nctButton_Insert.ImageNextText = false;
            this.nctButton_Insert.ImageTransparent = false;
            this.nctButton_Insert.ImageZoomFit = false;
            this.nctButton_Insert.Inactiv = false;
            this.nctButton_Insert.InactivVisible = false;
            this.nctButton_Insert.Location = new Point(0xcc, 70);
            this.nctButton_Insert.Multiline = false;
            this.nctButton_Insert.Name = "nctButton_Insert";
            this.nctButton_Insert.SelectedColor = SystemColors.Highlight;
            this.nctButton_Insert.Size = new Size(0x6b, 0x1c);
            this.nctButton_Insert.TabIndex = 0x10;
            this.nctButton_Insert.Text = "Beszúr";
            this.nctButton_Insert.VisibleFocus = true;
            this.nctButton_DelElement.BorderColor = SystemColors.GrayText;
            this.nctButton_DelElement.BorderRounded = true;
            this.nctButton_DelElement.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctButton_DelElement.ButtonState = VELRETORButton.tButtonState.Up;
            this.nctButton_DelElement.CaptureFocus = true;
            this.nctButton_DelElement.EnableBeepByDown = false;
            this.nctButton_DelElement.EnableStay = false;
            this.nctButton_DelElement.GlyphImage = null;
            this.nctButton_DelElement.ImageChangeClick = true;
            this.nctButton_DelElement.ImageChecked = false;
            this.nctButton_DelElement.ImageFromTwoBitmap = false;
            this.nctButton_DelElement.ImageMiddle = false;
            this.nctButton_DelElement.ImageNextText = false;
            this.nctButton_DelElement.ImageTransparent = false;
            this.nctButton_DelElement.ImageZoomFit = false;
            this.nctButton_DelElement.Inactiv = false;
            this.nctButton_DelElement.InactivVisible = false;
            this.nctButton_DelElement.Location = new Point(0xcc, 4);
            this.nctButton_DelElement.Multiline = false;
            this.nctButton_DelElement.Name = "nctButton_DelElement";
            this.nctButton_DelElement.SelectedColor = SystemColors.Highlight;
            this.nctButton_DelElement.Size = new Size(0x6b, 0x1c);
            this.nctButton_DelElement.TabIndex = 0x11;
            this.nctButton_DelElement.Text = "Töröl";
            this.nctButton_DelElement.VisibleFocus = true;
            this.nctB_Insert.BorderColor = SystemColors.GrayText;
            this.nctB_Insert.BorderRounded = true;
            this.nctB_Insert.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctB_Insert.ButtonState = VELRETORButton.tButtonState.Up;
            this.nctB_Insert.CaptureFocus = true;
            this.nctB_Insert.EnableBeepByDown = false;
            this.nctB_Insert.EnableStay = false;
            this.nctB_Insert.GlyphImage = null;
            this.nctB_Insert.ImageChangeClick = true;
            this.nctB_Insert.ImageChecked = false;
            this.nctB_Insert.ImageFromTwoBitmap = false;
            this.nctB_Insert.ImageMiddle = false;
            this.nctB_Insert.ImageNextText = false;
            this.nctB_Insert.ImageTransparent = false;
            this.nctB_Insert.ImageZoomFit = false;
            this.nctB_Insert.Inactiv = false;
            this.nctB_Insert.InactivVisible = false;
            this.nctB_Insert.Location = new Point(0xcc, 6);
            this.nctB_Insert.Multiline = false;
            this.nctB_Insert.Name = "nctB_Insert";
            this.nctB_Insert.SelectedColor = SystemColors.Highlight;
            this.nctB_Insert.Size = new Size(0x6b, 0x1c);
            this.nctB_Insert.TabIndex = 0x10;
            this.nctB_Insert.Text = "Beszúr";
            this.nctB_Insert.VisibleFocus = true;
            this.nctB_InsertAfter.BorderColor = SystemColors.GrayText;
            this.nctB_InsertAfter.BorderRounded = true;
            this.nctB_InsertAfter.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctB_InsertAfter.ButtonState = VELRETORButton.tButtonState.Up;
            this.nctB_InsertAfter.CaptureFocus = true;
            this.nctB_InsertAfter.EnableBeepByDown = false;
            this.nctB_InsertAfter.EnableStay = false;
            this.nctB_InsertAfter.GlyphImage = null;
            this.nctB_InsertAfter.ImageChangeClick = true;
            this.nctB_InsertAfter.ImageChecked = false;
            this.nctB_InsertAfter.ImageFromTwoBitmap = false;
            this.nctB_InsertAfter.ImageMiddle = false;
            this.nctB_InsertAfter.ImageNextText = false;
            this.nctB_InsertAfter.ImageTransparent = false;
            this.nctB_InsertAfter.ImageZoomFit = false;
            this.nctB_InsertAfter.Inactiv = false;
            this.nctB_InsertAfter.InactivVisible = false;
            this.nctB_InsertAfter.Location = new Point(0xd0, 0x35);
            this.nctB_InsertAfter.Multiline = false;
            this.nctB_InsertAfter.Name = "nctB_InsertAfter";
            this.nctB_InsertAfter.SelectedColor = SystemColors.Highlight;
            this.nctB_InsertAfter.Size = new Size(0x6b, 0x23);
            this.nctB_InsertAfter.TabIndex = 0x12;
            this.nctB_InsertAfter.Text = "Beszúr mögé";
            this.nctB_InsertAfter.VisibleFocus = true;
            this.nctB_InsertAfter.Click += new EventHandler(this.nctB_InsertAfter_Click);
            this.nctPanel1.BorderColor = SystemColors.GrayText;
            this.nctPanel1.BorderStyle = VELRETORPanel.tBorderStyle.Single;
            this.nctPanel1.Location = new Point(2, 2);
            this.nctPanel1.Name = "nctPanel1";
            this.nctPanel1.Size = new Size(0xc5, 0x11c);
            this.nctPanel1.TabIndex = 0x13;
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.ClientSize = new Size(0x147, 0x16c);
            base.ClientSizeMain = new Size(0x143, 0x152);
            base.Location = new Point(0, 0);
            base.Name = "EcatCoEArrayDialog";
            base.Load += new EventHandler(this.EcatCoEArrayDialog_Load);
            base.ClientPanel.ResumeLayout(false);
            base.ClientPanel.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Leaves arrayData as it is, edits included, so the caller must check DialogResult before
        /// using GetModValue.
        /// </summary>
        private void nctB_Cancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            this.CloseItReally();
        }

        private void nctB_InsertAfter_Click(object sender, EventArgs e)
        {
        }

        private void nctB_InsertBefore_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets OK and closes. The edits are already in arrayData, so nothing more is written here.
        /// </summary>
        private void nctB_Save_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            this.CloseItReally();
        }

        /// <summary>
        /// Toggles the format check boxes' visibility together with the button state. Up shows them
        /// and latches StayDown; StayDown hides them and returns to Up; any other state does
        /// nothing.
        /// </summary>
        private void nctB_Settings_Click(object sender, EventArgs e)
        {
            if (this.nctB_Settings.ButtonState == VELRETORButton.tButtonState.Up)
            {
                this.checkBox_HEX.Visible = true;
                this.checkBox_Float32.Visible = true;
                this.nctB_Settings.ButtonState = VELRETORButton.tButtonState.StayDown;
            }
            else if (this.nctB_Settings.ButtonState == VELRETORButton.tButtonState.StayDown)
            {
                this.checkBox_HEX.Visible = false;
                this.checkBox_Float32.Visible = false;
                this.nctB_Settings.ButtonState = VELRETORButton.tButtonState.Up;
            }
        }
    }
}
