/*
 * Exposes the form's settings as properties backed by fields. Each setter stores the value and
 * pushes it into the matching control only when bLoad is set, so values set before then are just
 * stored. Getters return the stored field, except SelectedLanguage, which reads the combo box
 * directly.
 */
using System;
using System.Text;
using System.Windows.Forms;
using TelmeDor;

using AlnoTo;

using System.Globalization;


namespace CalraDor
{
    // Varialbes
    partial class StyleForm
    {
        public CultureInfo[] ListCulture
        {
            get { return cInfoList; }
        }

		public int SelectedUSBLanguage
		{
			set 
			{
				// The combo is updated only when the index changes and lies within its items; an
				// out-of-range index is stored but not shown.
				if (languageKbUSBIndex != value)
				{
					languageKbUSBIndex = value;
					// Betöltőtük
					if (bLoad)
					{
						//kép váltás
						if (languageKbUSBIndex >= 0 && languageKbUSBIndex < this.comboKbUSBLang.Items.Count) 
						{
							 comboKbUSBLang.SelectedIndex = languageKbUSBIndex;
						}
					}
				}
			}
			get { return languageKbUSBIndex; }
		}

		public string SelectedHelpLanguage
		{
			set
			{
				if (languageHelp != value)
				{
					languageHelp = value;
					// Betöltőtük
					if (bLoad)
					{
						//kép váltás
						//indexbe: ResourceMain.help_nsubdir
						SetHelpLangIndex(value);
					}
				}
			}
			get { return languageHelp; }
		}

        public string SelectedLanguageKb
		{
			set
			{
				if (languageKb != value)
				{
					languageKb = value;
					// Betöltőtük
					if (bLoad)
					{
						//kép váltás
						SetKbLangIndex(value);
					}
				}
			}
			get { return languageKb; }
		}

		public System.Text.Encoding SelectedEncoding
		{
			set
			{
                // The setter also runs when the object is the same but its CodePage differs from
                // selEncodingCode.
                if ((selEncoding != value) || (selEncodingCode != value.CodePage))
				{
					selEncoding = value;
					// Betöltőtük
					if (bLoad)
					{
						SetCPLangIndex();
					}
				}
			}
			get { return selEncoding; }
		}

		public string SelectedLanguage
		{
			// Returns the selected index as text, so no selection gives "-1".
			get { return comboSysLang.SelectedIndex.ToString(); }
	
		}

		public bool EnableMOP
		{
			set 
			{
				// Each of the four flags drives a radio pair: radioSw1 is checked when the flag is
				// true and radioHw1 when it is false; EnableMOP2 to EnableMOP4 use indexes 1 to 3.
				bEnableMOP[0] = value;
				// Betöltőtük
				if (bLoad)
				{
					radioSw1.Checked = bEnableMOP[0];
					radioHw1.Checked = !bEnableMOP[0];
				}
			}
			get { return bEnableMOP[0]; }
		}

		public bool EnableMOP2
		{
			set
			{
				bEnableMOP[1] = value;
				// Betöltőtük
				if (bLoad)
				{
					radioSw2.Checked = bEnableMOP[1];
					radioHw2.Checked = !bEnableMOP[1];
				}
			}
			get { return bEnableMOP[1]; }
		}

		public bool EnableMOP3
		{
			set
			{
				bEnableMOP[2] = value;
				// Betöltőtük
				if (bLoad)
				{
					radioSw3.Checked = bEnableMOP[2];
					radioHw3.Checked = !bEnableMOP[2];
				}
			}
			get { return bEnableMOP[2]; }
		}

		public bool EnableMOP4
		{
			set
			{
				bEnableMOP[3] = value;
				// Betöltőtük
				if (bLoad)
				{
					radioSw4.Checked = bEnableMOP[3];
					radioHw4.Checked = !bEnableMOP[3];
				}
			}
			get { return bEnableMOP[3]; }
		}

        public bool EnableBeep
        {
            set
            {
                bEnableBeep = value;
				// Betöltőtük
				if (bLoad)
				{
					checkBoxSound.Checked = value;
				}
            }
            get { return bEnableBeep; }
        }

        public bool EnableBeepKeyboard
        {
            set
            {
                bEnableBeepKey = value;
				// Betöltőtük
				if (bLoad)
				{
					checkBoxBeepUsb.Checked = value;
				}
            }
            get { return bEnableBeepKey; }
        }

		public bool EnableErrorSound
		{
			set
			{
				bEnableErrorSound = value;
				// Betöltőtük
				if (bLoad)
				{
					checkBoxErrorSound.Checked = value;
				}
			}
			get { return bEnableErrorSound; }
		}

        public bool EnableFreezeAllWin
        {
            set
            {
                bEnableFreezeAWin = value;
				// Betöltőtük
				if (bLoad)
				{
                    checkBoxFreezeAll.Checked = value;
				}
                // This runs whether or not bLoad is set and reads the checkbox rather than the new
                // value, so before loading, checkBoxFreezSaved follows the checkbox's current
                // state.
                if (checkBoxFreezeAll.Checked)
                {
                    checkBoxFreezSaved.Enabled = false;
                }
                else
                {
                    checkBoxFreezSaved.Enabled = true;
                }
            }
            get { return bEnableFreezeAWin; }
        }

        public bool EnableFreezeSaveWin
        {
            set
            {
                bEnableFreezeSWin = value;
				// Betöltőtük
				if (bLoad)
				{
					checkBoxFreezSaved.Checked = value;
				}
            }
            get { return bEnableFreezeSWin; }
        }
	}
}
