/*
 * Applies the current colour scheme to this form's controls whenever the form style is set.
 * SetFormStyle lets the base class style the form first and then runs SetMyFormStyle, which makes
 * all its changes inside one SuspendLayout/ResumeLayout pair. When OldStyleENabled is set, it also
 * changes caption and border colours on two style objects and swaps one purple for another in
 * three of styleSimpleFlat's button bitmaps. The listed buttons then get one shared set of eight
 * colours from Display. Combo boxes take edit colours, four header labels take the edit text
 * colour as background, and labelXmlIcons matches the form.
 */
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;

namespace CalraDor
{
    //Size
    partial class StyleForm
    {
        /// <summary>
        /// base.SetFormStyle runs first, so whatever SetMyFormStyle sets overrides the same setting
        /// made by the base.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();

            // Saját
            SetMyFormStyle();
        }

        private void SetMyFormStyle()
        {
            // Layout is suspended for the whole batch of colour changes and resumed at the end, so
            // the form lays out once rather than after each property change.
            this.SuspendLayout();

            // Régi felület kompatibilitás
            if (OldStyleENabled)
            {
                // Caption and border colours are set on both styles on every call with
                // OldStyleENabled, whether or not the bitmaps below get recoloured.
                styleSimpleFlat.ColorActiveCaption = Color.FromArgb(119, 77, 140);
                styleSimpleFlat.ColorActiveFormBorder = Color.FromArgb(117, 77, 140);
                styleSimpleWhite.ColorActiveCaption = Color.FromArgb(116, 77, 140);
                styleSimpleWhite.ColorActiveFormBorder = Color.FromArgb(117, 77, 140);

                // Színcserék
                if (styleSimpleFlat.BmpButtonClose.GetPixel(0, 0) == Color.FromArgb(100, 65, 150))
                {
                    // Pixels match on the full ARGB value, so a pixel with the same RGB but a
                    // lower alpha, such as an anti-aliased edge, keeps its colour.
                    Color clr = Color.FromArgb(255, 100, 65, 150); // régi
                    Color newClr = Color.FromArgb(255, 152, 98, 178); // driver szerint egyedi, de ez szebb

                    // GetPixel and SetPixel visit pixels one at a time, so the cost grows with
                    // width times height; a 24 by 24 button takes 576 reads.
                    Bitmap bmp = styleSimpleFlat.BmpButtonClose;
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            Color pix = bmp.GetPixel(x, y);
                            if (pix.ToArgb() == clr.ToArgb())
                            {
                                bmp.SetPixel(x, y, newClr);
                            }
                        }
                    }

                    // The En button gets the same replacement without its own marker check; it
                    // relies on the close button test above.
                    bmp = styleSimpleFlat.BmpButtonEn;
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            Color pix = bmp.GetPixel(x, y);
                            if (pix.ToArgb() == clr.ToArgb())
                            {
                                bmp.SetPixel(x, y, newClr);
                            }
                        }
                    }

                    // The size button bitmap is the third and last one recoloured.
                    bmp = styleSimpleFlat.BmpButtonSize;
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            Color pix = bmp.GetPixel(x, y);
                            if (pix.ToArgb() == clr.ToArgb())
                            {
                                bmp.SetPixel(x, y, newClr);
                            }
                        }
                    }                                                                              

                }

            }


            // SetColors takes three groups of colours: selected text and back; active text, back
            // and border; and inactive text, back and border. Every button below gets the same set
            // from Display, so a new button needs this same call to match.
            btnCancel.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            btnApply.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            btnCancel1.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            btnCancel2.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            btnCancel3.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            btnCancel4.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            // The language, date and display buttons follow the same pattern.
            btnLang.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            btnDate.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            btnDispl.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            // The IP and network buttons take the same colours.
            btnGetIP.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            btnNetwork.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            btnIP.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            // The registry save, load and admin-delete buttons follow the same pattern.
            btnRegAllSave.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            btnRegLoad.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            btnRegSave.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, 
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            btnRegDelAdmin.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            btnCal.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            btnSelInactive.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            btnScreenSaver.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            btnBackupSave.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
			// buttonDelay, btnMail and btnLoadBackup get the same eight colours.
			buttonDelay.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
					Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
					Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
				);
			btnMail.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
					Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
					Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
			btnLoadBackup.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
					Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
					Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
				);

            btnCreatePosLog.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

			// labelOptMod takes only three colours, read from Display.CurrentStyle rather than
			// from the Display shortcuts used for the buttons.
			labelOptMod.SetColors(Display.CurrentStyle.ColorActiveForm, Display.CurrentStyle.ColorActiveText, Display.CurrentStyle.ColorInactiveBorder);

            // USBlang
            this.comboAdapter.BackColor = Display.ColorEditBack;
            // Each combo box gets edit-field back and text colours, so all drop-downs look like
            // input fields.
            this.comboAdapter.ForeColor = Display.ColorEditText;

            // CalibP
            this.comboCalib.BackColor = Display.ColorEditBack;
            this.comboCalib.ForeColor = Display.ColorEditText;

            // Help
            this.comboHelp.BackColor = Display.ColorEditBack;
            this.comboHelp.ForeColor = Display.ColorEditText;

            // UsbKB
            this.comboKbUSBLang.BackColor = Display.ColorEditBack;
            this.comboKbUSBLang.ForeColor = Display.ColorEditText;

            // comboPermType
            this.comboPermType.BackColor = Display.ColorEditBack;
            // comboPermType is the list that the permission code may drop the payment type from;
            // its colours are set here either way.
            this.comboPermType.ForeColor = Display.ColorEditText;

            // Lang
            this.comboSysLang.BackColor = Display.ColorEditBack;
            this.comboSysLang.ForeColor = Display.ColorEditText;
            
            // Kb
            this.comboKbLang.BackColor = Display.ColorEditBack;
            this.comboKbLang.ForeColor = Display.ColorEditText;

            // CP
            this.comboCodepage.BackColor = Display.ColorEditBack;
            this.comboCodepage.ForeColor = Display.ColorEditText;

			// Címek, amik a képernyő felső része
			this.labelKey.BackColor = Display.ColorEditText;
			// These title labels use the edit text colour as their background, not the edit
			// background.
			this.labelMouse.BackColor = Display.ColorEditText;
			this.labelMOP.BackColor = Display.ColorEditText;
            this.labelCName.BackColor = Display.ColorEditText;

            // labelXmlIcons takes the form's BackColor as it stands after base.SetFormStyle, so it
            // blends into the form.
            labelXmlIcons.BackColor = this.BackColor;

            // This matches the SuspendLayout at the top, so any early return added between them
            // must also resume layout.
            this.ResumeLayout();
        }
    }
}
