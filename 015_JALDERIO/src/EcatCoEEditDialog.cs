/*
 * Edits one CoE entry value in a dialog. SetData must be called first: it stores the entry and its
 * raw bytes, then shows one of three input modes chosen by data type. These are a combo box for
 * enumerations, True/False buttons for BOOL, or a text box with DEC/HEX/BIN/FLO/STR buttons and
 * Min/Max labels for everything else. getParValText turns raw bytes into text, and changeDecValue
 * uses it to re-render the text box when the number base changes. Each text change is checked with
 * the entry's CheckValue, which enables or disables Save. Save converts the visible input back to
 * bytes in parData, which the caller reads with GetModValue after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using System.Text;

namespace JALDERIO
{
    /// <summary>
    /// Dialog to care about CoE Parameters
    /// </summary>
	public partial class EcatCoEEditDialog : CalraDor.TouchRealForm
    {
        /// <summary>
        /// Lets OnPaint focus the text box on the first paint only.
        /// </summary>
        private bool firstOpen = true;
        /// <summary>
        /// Entry being edited; stays null until SetData, yet the save, text-change and base-switch
        /// handlers all dereference it.
        /// </summary>
        private tCoEEntry par;
        /// <summary>
        /// Raw value bytes. SetData fills it from the argument or the entry's current value, and
        /// only Save replaces it, so after Cancel it still holds the starting value.
        /// </summary>
        private Byte[] parData;
        /// <summary>
        /// Copy of the caller's enumeration list whose labels carry the key in front, used as the
        /// combo box data source.
        /// </summary>
        private SortedList<UInt32,string> enList;

        /// <summary>
        /// Initializes a new instance of the EcatCoEEditDialog class.
        /// </summary>
        public EcatCoEEditDialog()
        {
            captionBar.MoveBtnVisible = true;
            InitializeComponent();
            SetMultiChannel = false;
            MultiChannel = false;

            this.AutoDrawCaption = false;
            SetMyFormStyle();

            this.CloseReally = true;
            captionBar.MoveBtnVisible = true;


            // Replaces the designer's fixed "Save"/"Cancel" texts with resource strings.
            this.velretorB_Cancel.Text = ZentaDex_Resource.Cancel;
            this.velretorB_Save.Text = ZentaDex_Resource.Save;


            this.par = null;
            this.parData = null;

            TopMost = true;
            // DropDownList stops free typing, so the combo can only select one of the bound keys.
            this.combo_Enum.DropDownStyle = ComboBoxStyle.DropDownList; 

            return;
        }

        /// <summary>
        /// vis bei TextInputform
        /// </summary>
        /// <returns></returns>
        public string GetString()
        {
            // Returns the raw text, not converted bytes; in the enumeration and boolean modes the
            // text box is not used.
            return this.textB_data.Text;
        }

        public override void SetFormStyle()
        {
            // Reapplies this dialog's own edit and button colours after the base style, so a style
            // change also reaches these controls.
            base.SetFormStyle();
            SetMyFormStyle();
        }
        /// <summary>
        /// setze style
        /// </summary>
        private void SetMyFormStyle()
        {
            this.SuspendLayout();

            this.textB_data.BackColor = CalraDor.Display.ColorEditBack;
            this.textB_data.ForeColor = CalraDor.Display.ColorEditText;
            this.velretorB_Cancel.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.velretorB_Save.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);

            this.ResumeLayout();
        }

        /// <summary>
        /// alles, wirklich alles entsorgen
        /// </summary>
        protected override void DisposeAll()
        {
            // Drops the entry and data references before the base disposes the rest.
            this.par = null;
            this.parData = null;
            base.DisposeAll();
        }

        /// <summary>
        /// Computes the new text before touching any button state, because changeDecValue reads
        /// which button is still pressed to learn the base of the current text. The new text is
        /// written last, which raises TextChanged and revalidates under the new base.
        /// </summary>
        private void setNewNumberStyleButtonState(TelmeDor.VELRETORButton iButton)
        {    
            string tmp = changeDecValue(iButton);

            foreach(Control con in Panel_Decimal.Controls)
            {
                // The cast throws for any child that is not a VELRETORButton; the empty catch
                // skips such controls.
                try
                {
                    TelmeDor.VELRETORButton btn = (TelmeDor.VELRETORButton)con;
                    if (btn == iButton)
                    {
                        btn.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
                    }
                    else
                    {
                        btn.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
                    }
                }
                catch { }
            }
            textB_data.Text = tmp;
        }

        /// <summary>
        /// Re-renders the text box content in the base of the clicked button. Clicking a button
        /// that is already pressed returns the text unchanged. Otherwise the source base is taken
        /// from whichever of the other two buttons is pressed, defaulting to Decimal. The text is
        /// parsed to bytes with ConvertValue and rendered with getParValText. STR and FLO match no
        /// branch, so their text passes through unchanged.
        /// </summary>
        private string changeDecValue(TelmeDor.VELRETORButton iButton)
        {
            CoEDataType type = CoEDataType.Decimal;
            Byte[] tmp = null;

            string value = textB_data.Text;
            if (iButton == button_Bin)
            {
                if (button_Bin.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                {
                    return textB_data.Text;
                }
                else
                {
                    if (button_Dec.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                    {
                        type = CoEDataType.Decimal;
                    }
                    else if (button_Hex.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                    {
                        type = CoEDataType.HexaDec;
                    }
                    // If ConvertValue returns null, value keeps the old text, so the text box is
                    // left as it was.
                    tmp = par.ConvertValue(textB_data.Text, type);
                    if (tmp != null)
                    {
                        value = getParValText(tmp, par.DataType, 2);
                    }
                    // AllEnabled is set to false for BIN and DEC and to true only for HEX.
                    textB_data.AllEnabled = false;
                }
            }
            else if(iButton == button_Hex)
            {
                if (button_Hex.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                {
                    return textB_data.Text;
                }
                else
                {
                    if (button_Dec.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                    {
                        type = CoEDataType.Decimal;
                    }
                    else if (button_Bin.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                    {
                        type = CoEDataType.Binary;
                    }
                    // Example for UINT16 in DEC with text "255": if ConvertValue yields FF 00,
                    // getParValText with base 16 gives "ff", prefixed to "0xff".
                    tmp = par.ConvertValue(textB_data.Text, type);
                    if (tmp != null)
                    {
                        value = getParValText(tmp, par.DataType, 16);
                    }
                    textB_data.AllEnabled = true;
                }
            }
            else if (iButton == button_Dec)
            {
                if (button_Dec.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                {
                    return textB_data.Text;
                }
                else
                {
                    if (button_Bin.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                    {
                        type = CoEDataType.Binary;
                    }
                    else if (button_Hex.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                    {
                        type = CoEDataType.HexaDec;
                    }
                    tmp = par.ConvertValue(textB_data.Text, type);
                    if (tmp != null)
                    {
                        value = getParValText(tmp, par.DataType, 10);
                    }
                    textB_data.AllEnabled = false;
                }
            }

            return value;
        }

        /// <summary>
        /// Prepares the dialog for one entry and returns false if any step throws, for example on a
        /// null entry or a value too short for its type. In that case the panels may already be
        /// partly set up. The caller should show the dialog only after a true result.
        /// </summary>
        public bool SetData(tCoEEntry iPar,SortedList<UInt32,string> iEnumList, Byte[] iParData)
        { 
            try
            {
                this.par = iPar;
                this.enList = iEnumList;
                if(iEnumList != null)
                {
                    // Labels each item as "(key) value", so key 3 with "Run" shows as "(3) Run",
                    // while the caller's list is left untouched.
                    this.enList = new SortedList<UInt32, string>();
                    foreach(KeyValuePair<UInt32, string> kvp in iEnumList)
                    {
                        enList.Add(kvp.Key, "(" + kvp.Key + ") " + kvp.Value);
                    }
                }
                this.parData = iParData;
                if(iParData == null)
                {
                    // With no bytes given, the entry's current value is edited.
                    this.parData = par.GetValue(tCoEData.dataSw.Value);
                }

                // Data types 0x800 to 0xFFF are all treated as enumerations.
                if ((par.DataType >= 0x800) && (par.DataType <= 0xFFF))
                {
                    // Enumeration
                    Panel_Boolean.Visible = false;
                    Panel_TextBox.Visible = false;
                    Panel_Enum.Visible = true;
                    Panel_Decimal.Visible = false;

                    if (enList != null)
                    {
                        // Binding the sorted list shows each label (Value) and makes SelectedValue
                        // return the UInt32 key.
                        combo_Enum.DataSource = new BindingSource(enList, null);
                        combo_Enum.DisplayMember = "Value";
                        combo_Enum.ValueMember = "Key";

                        // Pads the value to four bytes so BitConverter can read a UInt32. On a
                        // little-endian machine {2} becomes {2,0,0,0}, giving 2. More than four
                        // bytes overflows the copy, the catch runs, and SetData returns false.
                        Byte[] iParData2 = { 0, 0, 0, 0 };
                        for (int x = 0; x < parData.Length; x++)
                            iParData2[x] = this.parData[x];

                        uint v = BitConverter.ToUInt32(iParData2, 0);
                        // A value with no matching key leaves the selection as the binding set it.
                        if (enList.ContainsKey(v))
                        {
                            combo_Enum.SelectedValue = v;
                        }
                    }

                    this.velretorB_Save.Enabled = true;
                }
                else if (par.DataType == (UInt16)tCoEEntry.CoeTypes.BOOL)
                {
                    // Boolean
                    Panel_Boolean.Visible = true;
                    Panel_TextBox.Visible = false;
                    Panel_Enum.Visible = false;
                    Panel_Decimal.Visible = false;

                    // Only the first byte decides the state: zero means False, any other value
                    // means True.
                    if (parData[0] == 0)
                    {
                        button_False.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
                        button_True.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
                    }
                    else
                    {
                        button_False.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
                        button_True.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
                    }

                    this.velretorB_Save.Enabled = true;
                }
                else
                {
                    // default
                    Panel_Boolean.Visible = false;
                    Panel_TextBox.Visible = true;
                    Panel_Enum.Visible = false;
                    Panel_Decimal.Visible = true;

                    // Starts in decimal. The checks below then decide which base buttons remain
                    // usable.
                    textB_data.Text = getParValText(parData, par.DataType, 10);
                    textB_data.AllEnabled = false;

                    // Float values can only be shown as FLO, so all other base buttons are
                    // disabled.
                    if (par.DataType == (UInt16)tCoEEntry.CoeTypes.REAL32 || par.DataType == (UInt16)tCoEEntry.CoeTypes.REAL64)
                    {
                        button_Flo.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
                        button_Dec.Enabled = false;
                        button_Hex.Enabled = false;
                        button_Str.Enabled = false;
                        button_Bin.Enabled = false;
                    }
                    else if (par.DataType >= (UInt16)tCoEEntry.CoeTypes.STRING && par.DataType <= (UInt16)tCoEEntry.CoeTypes.WSTRING)
                    {
                        button_Str.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
                        button_Dec.Enabled = false;
                        button_Hex.Enabled = false;
                        button_Flo.Enabled = false;
                        button_Bin.Enabled = false;
                        textB_data.AllEnabled = true;
                    }
                    else
                    {
                        // Integer-like types start in DEC, with only DEC, HEX and BIN usable.
                        button_Dec.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
                        button_Flo.Enabled = false;
                        button_Str.Enabled = false;
                    }

                    // A null Min or Max from the entry hides its label; otherwise the limit is
                    // shown in decimal.
                    Byte[] c = par.GetValue(tCoEData.dataSw.Min);
                    if (c == null)
                    {
                        lab_Min.Visible = false;
                    }
                    else
                    {
                        lab_Min.Text = getParValText(c, par.DataType, 10);
                    }

                    Byte[] max = par.GetValue(tCoEData.dataSw.Max);
                    if (max == null)
                    {
                        lab_Max.Visible = false;
                    }
                    else
                    {
                        lab_Max.Text = getParValText(max, par.DataType, 10);
                    }
                }

                this.captionBar.Text = par.Description;
                return true;
            }
            catch
            {
                this.enList = null;
                return false;
            }
        }

        /// <summary>
        /// After Save this holds the bytes from ConvertValue, which may be null if conversion
        /// failed; after Cancel it holds the value given to SetData.
        /// </summary>
        public Byte[] GetModValue()
        {
            return parData;
        }

        /// <summary>
        /// Wandel iData zu einem auserlesenem Format um
        /// </summary>
        /// <param name="iData">byte Array</param>
        /// <param name="iDataType">Datentype</param>
        /// <param name="iTargetBase">bin(2),dez(10),hex(16) System</param>
        /// <returns></returns>
        private string getParValText(byte[] iData, UInt16 iDataType, int iTargetBase)
        {
            string str = "";
            try
            {
                switch (iDataType)
                {
                    case (UInt16)tCoEEntry.CoeTypes.INT8:
                        // In base 10 the byte is shown signed; in other bases the unsigned byte is
                        // used to keep two digits. So 0xFF becomes "-1" or "0xff".
                        sbyte src8 = (sbyte)iData[0];
                        str = (iTargetBase == 10) ? Convert.ToString(src8, iTargetBase) : Convert.ToString(iData[0], iTargetBase);
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.INT16:
                        Int16 src16 = BitConverter.ToInt16(iData, 0);
                        // Non-decimal bases show two's-complement digits, so Int16 -1 in base 16
                        // becomes "0xffff".
                        str = Convert.ToString(src16, iTargetBase);
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.INT32:
                        Int32 src32 = BitConverter.ToInt32(iData, 0);
                        str = Convert.ToString(src32, iTargetBase);
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.UINT8:
                        str = Convert.ToString(iData[0], iTargetBase);
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.BIT16:
                        str = Convert.ToString(BitConverter.ToUInt16(iData, 0), iTargetBase);
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.UINT16:
                        UInt16 src2 = BitConverter.ToUInt16(iData, 0);
                        str = Convert.ToString(src2, iTargetBase);
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.UINT32:
                        UInt32 src3 = BitConverter.ToUInt32(iData, 0);
                        str = Convert.ToString(src3, iTargetBase);
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.REAL32:
                        Single src4 = BitConverter.ToSingle(iData, 0);
                        // A new NumberFormatInfo has invariant symbols, so the decimal separator
                        // is "." whatever the current culture.
                        var SingleformatInfo = new System.Globalization.NumberFormatInfo
                        { NumberDecimalDigits = 15 };
                        str = String.Format(Convert.ToString(src4, SingleformatInfo));
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.STRING:
                    case (UInt16)tCoEEntry.CoeTypes.WSTRING:
                        // auswerten und String zusammenbauen
                        int strLength = iData.Length;
                        // STRING is read as UTF-8 with one trailing zero byte dropped; WSTRING is
                        // read as UTF-16 with no trimming. An empty STRING array fails on the
                        // last-byte index and yields "-".
                        Encoding sourceEncoding = System.Text.Encoding.UTF8;
                        if (iDataType == (UInt16)tCoEEntry.CoeTypes.WSTRING)
                            sourceEncoding = System.Text.Encoding.Unicode;
                        else if (iData[strLength - 1] == 0)
                            strLength--;

                        str = sourceEncoding.GetString(iData, 0, strLength);
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.BYTE_ARR:
                        // byte Array als Liste der Hexa(dezimal) Einzelwerte darstellen
                        string strTmp = "";
                        for (int i = 0; i < iData.Length; i++)
                        {
                            // Each byte becomes uppercase hex without padding, followed by a
                            // space, so {0x0A, 0xFF} gives "A FF ".
                            strTmp += iData[i].ToString("X") + " ";
                        }
                        str = strTmp;
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.TIME_OF_DAY:
                        // The eight bytes are taken as DateTime ticks and formatted with the
                        // current culture.
                        long date = BitConverter.ToInt64(iData, 0);
                        DateTime time = new DateTime(date);
                        str = time.ToString();
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.TIME_DIFF:
                        // The Int64 is divided by 6000 before the " sec" suffix, so 12000 becomes
                        // "2 sec".
                        long difDate = BitConverter.ToInt64(iData, 0) / (100 * 60);
                        str = difDate.ToString() + " sec";
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.REAL64:
                        Double src8d = BitConverter.ToDouble(iData, 0);
                        var formatInfo = new System.Globalization.NumberFormatInfo
                        { NumberDecimalDigits = 15 };

                        str = String.Format(Convert.ToString(src8d, formatInfo));
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.INT64:
                    case (UInt16)tCoEEntry.CoeTypes.INT24:
                    case (UInt16)tCoEEntry.CoeTypes.INT40:
                    case (UInt16)tCoEEntry.CoeTypes.INT48:
                    case (UInt16)tCoEEntry.CoeTypes.INT56:

                        Byte[] srcd;
                        // Shorter values are zero-filled up to eight bytes, not sign-extended, so
                        // INT24 bytes FF FF FF read as 16777215. More than eight bytes makes the
                        // copy throw, giving "-".
                        srcd = new Byte[8];
                        for (int x = 0; x < iData.Length; x++)
                            srcd[x] = iData[x];

                        str = Convert.ToString(BitConverter.ToInt64(srcd, 0), iTargetBase);
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.UINT64:
                    case (UInt16)tCoEEntry.CoeTypes.UINT24:
                    case (UInt16)tCoEEntry.CoeTypes.UINT40:
                    case (UInt16)tCoEEntry.CoeTypes.UINT48:
                    case (UInt16)tCoEEntry.CoeTypes.UINT56:

                        Byte[] srcu;
                        srcu = new Byte[8];
                        for (int x = 0; x < iData.Length; x++)
                            srcu[x] = iData[x];
                        // Decimal uses UInt64 so large values do not show as negative. Other bases
                        // reuse the Int64 radix overload, whose digits are the same bit pattern:
                        // all FF gives "18446744073709551615" or "0xffffffffffffffff".
                        if (iTargetBase == 10)
                        {
                            UInt64 ud = BitConverter.ToUInt64(srcu, 0);
                            str = ud.ToString();
                        }
                        else
                        {
                            str = Convert.ToString(BitConverter.ToInt64(srcu, 0), iTargetBase);
                        }
                        break;
                    case (UInt16)tCoEEntry.CoeTypes.BIT1:
                    case (UInt16)tCoEEntry.CoeTypes.BIT2:
                    case (UInt16)tCoEEntry.CoeTypes.BIT3:
                    case (UInt16)tCoEEntry.CoeTypes.BIT4:
                    case (UInt16)tCoEEntry.CoeTypes.BIT5:
                    case (UInt16)tCoEEntry.CoeTypes.BIT6:
                    case (UInt16)tCoEEntry.CoeTypes.BIT7:
                    case (UInt16)tCoEEntry.CoeTypes.BIT8:
                        // Bit types show only the first byte.
                        str = Convert.ToString(iData[0], iTargetBase);
                        break;
                    // Any other type shows the same spaced hex byte list as BYTE_ARR.
                    default:
                        string strTmp2 = "";
                        for (int i = 0; i < iData.Length; i++)
                        {
                            strTmp2 += iData[i].ToString("X") + " ";
                        }
                        str = strTmp2;
                        break;
                }
            }
            catch
            {
                str = "-";
            }

            if (iTargetBase == 2)
            {
                str = str.Insert(0, "0b");
            }
            else if (iTargetBase == 16)
            {
                str = str.Insert(0, "0x");
            }

            return str;
        }

        /// <summary>
        /// Converts whatever the visible panel holds into parData and closes with OK. It is also
        /// called from the Return key with null arguments, which is allowed because neither
        /// argument is read.
        /// </summary>
        private void velretorB_Save_Click(object sender, EventArgs e)
        {
            if(Panel_Enum.Visible == true)
            {
                // The key's decimal text is converted back, so key 3 is saved as ConvertValue("3",
                // Decimal). With nothing selected, parData keeps its old value.
                if (combo_Enum.SelectedValue != null)
                    parData = par.ConvertValue(combo_Enum.SelectedValue.ToString(), CoEDataType.Decimal);
            }
            else if (Panel_Boolean.Visible == true) 
            {
                String valueForConvert = "0";
                if (button_True.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                {
                    valueForConvert = "1";
                }
                parData = par.ConvertValue(valueForConvert, CoEDataType.Boolean);
            }
            else if (Panel_TextBox.Visible == true)
            {
                // Only BIN and HEX change the parse base; every other state, including STR or FLO,
                // passes Decimal.
                CoEDataType type = CoEDataType.Decimal;
                if(button_Bin.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                {
                    type = CoEDataType.Binary;
                }
                else if(button_Hex.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                {
                    type = CoEDataType.HexaDec;
                }

                parData = par.ConvertValue(textB_data.Text, type);

            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void velretorB_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void textB_data_TextChanged(object sender, EventArgs e)
        {
            // Revalidates on every change, including text written by SetData and by a base switch,
            // so Save is enabled only while the text passes CheckValue in the current base.
            if (Panel_TextBox.Visible)
            {
                CoEDataType type = CoEDataType.Decimal;
                if(button_Bin.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                {
                    type = CoEDataType.Binary;
                }
                else if(button_Hex.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                {
                    type = CoEDataType.HexaDec;
                }
                else if(button_Str.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                {
                    type = CoEDataType.Text;
                }
                else if(button_Flo.ButtonState == TelmeDor.VELRETORButton.tButtonState.StayDown)
                {
                    type = CoEDataType.Float;
                }

                if (!par.CheckValue(textB_data.Text, type))
                {
                    this.textB_data.BackColor = CalraDor.Display.ColorError;
                    this.velretorB_Save.Enabled = false;
                }
                else
                {
                    this.textB_data.BackColor = CalraDor.Display.ColorEditBack;
                    this.velretorB_Save.Enabled = true;
                }
                // Forces a repaint of Save so its enabled state shows at once.
                velretorB_Save.Invalidate();
            }
        }

        private void EcatSoEEditDialog_Load(object sender, EventArgs e)
        {
            // Centres the dialog when it loads.
            this.Location = CalraDor.Display.Center(this);
            return;
        }

        private void OnKeyUpHandler(object sender, KeyEventArgs e)
        {
            // Return only saves while Save is enabled, so invalid text cannot be saved from the
            // keyboard.
            if (e.KeyCode == Keys.Return)
            {
                if (this.velretorB_Save.Enabled == true)
                    velretorB_Save_Click(null, null);
            }
        }

        /// <summary>
        /// An empty override, so the base screen check never runs for this dialog.
        /// </summary>
        protected override void UserScreenCheck()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Runs once. Panel visibility is known only after SetData, so focus is set on the
            // first paint; it selects all text and sets SendShowKeyboardVisible.
            if (firstOpen)
            {
                firstOpen = false;
                if (Panel_TextBox.Visible)
                {
                    textB_data.Focus();
                    textB_data.SelectAll();
                    this.SendShowKeyboardVisible = true;
                }
            }
        }

        /// <summary>
        /// Pressing the already-pressed button does nothing, so exactly one of False and True stays
        /// down.
        /// </summary>
        private void button_False_Click(object sender, EventArgs e)
        {
            if (button_False.ButtonState == TelmeDor.VELRETORButton.tButtonState.Up)
            {
                button_False.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
                button_True.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            }
        }

        private void button_True_Click(object sender, EventArgs e)
        {
            if(button_True.ButtonState == TelmeDor.VELRETORButton.tButtonState.Up)
            {
                button_True.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
                button_False.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            }
        }

        /// <summary>
        /// Shared click handler for all five base buttons. Any exception, such as par still being
        /// null, is swallowed before the button states change.
        /// </summary>
        private void button_Dec_Click(object sender, EventArgs e)
        {
            try
            {
                TelmeDor.VELRETORButton b = (TelmeDor.VELRETORButton)sender;
                setNewNumberStyleButtonState(b);
            }
            catch
            { }
        }

        /// <summary>
        /// This override and the one below are empty, so the base resizing and size storing are
        /// skipped.
        /// </summary>
        public override void DoResizeControls()
        {
        }
        public override void StoreOriginalSizes()
        {
        }
    }
}
