/*
 * Handles the symbol list's clipboard copy and paste, the green live-state toggle, the version and
 * spreadsheet menu hooks, the compile notification event and the release of the form's resources.
 * Copy writes each selected symbol as one tab-separated row of name, address, comment and group.
 * Paste splits the clipboard back into rows and passes each one to One_Symbol_Import, which
 * validates the fields, adds the symbol and asks about conflicts. Overwrite and AskUser are passed
 * by reference through every row of one paste, so a "yes to all" answer or a cleared prompt flag
 * applies to the rows that follow. A rejected row returns false, and only successful rows are
 * counted and mark the program as Modified.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using Microsoft.Win32;

namespace MelbeDor
{
	public partial class PlcForm : TouchForm 
	{
		private void MiGreenEn_Command()
		{

		}//private void MiGreenEn_Command()
		/// <summary>
		/// Toggles the menu check and recolors the static brushes and pen that ladder elements
		/// share. Turning it off makes the green drawing transparent, sets the red brush to black
		/// and clears the active ladder's edge values. Turning it on restores green as RGB
		/// (64,255,64). Invalidate and Refresh repaint the ladder at once so the new colors show.
		/// </summary>
		private void MiGreenEn_Click(object sender, System.EventArgs e)
		{
			MiGreenEn.Checked = !MiGreenEn.Checked;
			if (!MiGreenEn.Checked)
			{
				MelbeDor.Elements.LadderElement.RedBrush.Color = System.Drawing.Color.Black;
				MelbeDor.Elements.LadderElement.GreenBrush.Color = System.Drawing.Color.Transparent;
				MelbeDor.Elements.LadderElement.GreenPen.Color = System.Drawing.Color.Transparent;
				ActiveLadder.Invalidate();
				ActiveLadder.Refresh();
				ActiveLadder.ClearEdgeValues();
			}
			else
			{
				MelbeDor.Elements.LadderElement.GreenBrush.Color = System.Drawing.Color.FromArgb(64, 255, 64);
				MelbeDor.Elements.LadderElement.GreenPen.Color = System.Drawing.Color.FromArgb(64, 255, 64);	
				ActiveLadder.Invalidate();
				ActiveLadder.Refresh();
			}
		}//private void MiGreenEn_Click(object sender, System.EventArgs e)

		/// <summary>
		/// The add and remove accessors keep subscribers in the _rNewCompile delegate field.
		/// EventNewCompileFire checks that field for null before invoking it, so firing with no
		/// subscriber does nothing.
		/// </summary>
		public event EventNewCompileDelegate EventNewCompile
		{
			add
			{
				_rNewCompile += value;
			}
			remove
			{
				_rNewCompile -= value;
			}
		}//public event EventNewCompileDelegate EventNewCompile
		public delegate void EventNewCompileDelegate(EventArgs e);
		private void EventNewCompileFire()
		{
			if (this._rNewCompile != null)
			{
				this._rNewCompile(new EventArgs());
			}
		}//private void EventNewCompileFire()

		private void KeyboardPage_Click(object sender, EventArgs e)
		{

		}//private void KeyboardPage_Click(object sender, EventArgs e)

		private void miversion_Command()
		{

		}//private void miversion_Command()
		/// <summary>
		/// Empty and virtual here; miversion_Click passes it the version menu item's own text.
		/// </summary>
		protected virtual void ShowVerisonInfo(string VerLang)
		{
		}//showverisoninfo
		/// <summary>
		/// Virtual so a derived form can change which menu items are enabled; here it only enables
		/// version and help.
		/// </summary>
		protected virtual void MenuItemEnabled()
		{
			miversion.Enabled = true;
			mihelp.Enabled = true;
		}//protected virtual MenuItemEnabled
		private void miversion_Click(object sender, System.EventArgs e)
		{
			ShowVerisonInfo(this.miversion.Text);
		}//private void miversion_Click(object sender, System.EventArgs e)
		/// <summary>
		/// The spreadsheet import and export commands are empty virtual hooks, and the two click
		/// handlers below only forward to them, so an override supplies all the behaviour.
		/// </summary>
		public virtual void miImport_xls_Command()
		{
		}//public virtual void miImport_xls_Command()
        public virtual void miExport_xls_Command()
		{

		}//public virtual void miExport_xls_Command()
		private void miImport_xls_Click(object sender, System.EventArgs e)
		{
			miImport_xls_Command();
		}//private void miImport_xls_Click(object sender, System.EventArgs e)
		private void miExport_xls_Click(object sender, System.EventArgs e)
		{
			miExport_xls_Command();
		}//private void miExport_xls_Click(object sender, System.EventArgs e)
		/// <summary>
		/// Looks up each selected entry's symbol by the text in its first column and writes one row
		/// per symbol. Fields are joined by tabs in the order name, address, comment, group, and
		/// each row ends with CRLF, which is the layout miSymbolsPaste_Command splits apart. With
		/// no selection the string stays empty and the clipboard is not touched. Any exception is
		/// shown in a message box.
		/// </summary>
		public virtual void miSymbolsCopy_Command()
		{
			try
			{
				int CopyItems = 0;
				string CopyStr = "";
				for (int i = 0; i < fSymbolicView.SelectedItems.Count; i++)
				{
					PlcSymb.tPlcSymb CopySymb = fSymbolicView.PlcSymbTable.GetSymb(fSymbolicView.SelectedItems[i].SubItems[0].Text);

					CopyStr += CopySymb.Name + "\t";
					CopyStr += CopySymb.AddressRefStr + "\t";
					CopyStr += CopySymb.Comment + "\t";
					CopyStr += CopySymb.Group.ToString();
					CopyStr += "\r\n";
					CopyItems++;
				}//for (int i = 0; i < fSymbolicView.SelectedItems.Count; i++)

				if (CopyStr != "")
				{
					Clipboard.SetText(CopyStr);
					WriteToStatus(PLC_Language.do_copied_symbols + ": " + CopyItems.ToString());
				}
			}
			catch (Exception ex)
			{
                VELRETORMessageBox.Show(this, ex.Message);
			}
		}//public virtual void miSymbolsCopy_Command()
		/// <summary>
		/// Nothing is pasted while editing is disabled. The clipboard text is split on CRLF,
		/// dropping empty entries, and each row is split on tabs, so
		/// "name\taddress\tcomment\tNormal" gives four fields. AskUser starts as AllEnable and
		/// Overwrite as false, and both are shared by reference across all rows of this paste.
		/// </summary>
		public virtual void miSymbolsPaste_Command()
		{
			if (this.EditDisabled == true) { return; }
			try
			{
				string[] RowStrin = new string[] { "\r\n" };
				string[] CopyStrings = Clipboard.GetText().Split(RowStrin, System.StringSplitOptions.RemoveEmptyEntries );
				eAskUsr AskUser = eAskUsr.AllEnable;
				bool Overwrite = false;
				int PlcSymbols = 0;
				foreach (string one_string in CopyStrings)
				{
					string[] full_row = one_string.Split('\t');
					if (One_Symbol_Import(full_row, ref Overwrite, ref AskUser) == true)
					{
						PlcSymbols++;
					}
				}//foreach (string one_string in CopyStrings)

				// Re-sorts the list by whichever sort mode is active so that pasted symbols take
				// their sorted place. With neither mode set, they stay in the order they were
				// inserted.
				if (this.fSymbolicView.SortByPhysical)
				{
					this.fSymbolicView.SortByPhys();
				}//if(this.SortByPhysical)
				else if (this.fSymbolicView.SortBySymbol)
				{
					this.fSymbolicView.SortBySym();
				}//if(this.SortBySymbol)
				WriteToStatus(PLC_Language.do_inserted_symbols + ": " + PlcSymbols.ToString());
			}
			catch (Exception ex)
			{
                VELRETORMessageBox.Show(this, ex.Message);
			}
            // These run after the try/catch, so the ladder is repainted even when an exception
            // stopped the paste after some symbols had already been added.
            ActiveLadder.Refresh();
            ActiveLadder.Invalidate();

        }//public virtual void miSymbolsPaste_Command()
        /// <summary>
        /// Clipboard rows use the plain layout with the group in the fourth field, so this overload
        /// passes VELRETOR_6_format false and ReadGroup true.
        /// </summary>
        private bool One_Symbol_Import(string[] sNewSymb, ref bool Overwrite, ref eAskUsr AskUser)
        {
            return One_Symbol_Import(sNewSymb, ref Overwrite, ref AskUser, false, true);
        }
		/// <summary>
		/// Shows the message in a check-box dialog placed over the parent form's bounds, or an
		/// empty rectangle when there is no parent. It returns false only for the Ignore result,
		/// and callers then clear the matching AskUser flag so that error is not shown again.
		/// </summary>
		private bool AskShowErrorAgain(VELRETORFormPanelBase fatherForm, string Msg, string Caption)
		{
			Rectangle ParentRect = new Rectangle();

			if(fatherForm != null)
			{
				ParentRect = new Rectangle(fatherForm.Location, fatherForm.Size);
			}
			if (System.Windows.Forms.DialogResult.Ignore == new MessageCheckBox(ParentRect, Msg, Caption).ShowDialog())
			{
				return false;
			}
			
			return true;
		}//private bool AskShowErrorAgain(VELRETORFormPanelBase fatherForm, string Msg)
		/// <summary>
		/// The fields are [0] name, [1] address and [2] comment, followed by either [3] group or,
		/// in the VELRETOR_6_format layout, [3] base symbol, [4] offset and [5] bit. Each failed
		/// check returns false, telling the user first only if the matching AskUser flag is still
		/// set. CorrectAddRef carries two meanings: in the offset and bit checks true means
		/// invalid, and after AddSymb true means the symbol was added.
		/// </summary>
		public bool One_Symbol_Import(string[] sNewSymb, ref bool Overwrite, ref eAskUsr AskUser, bool VELRETOR_6_format, bool ReadGroup)
		{
			
			bool CorrectAddRef = false;
			if (sNewSymb.Length < 3)
			{
				return false;
			}
			string[] AddrRef = new string[3] { "", "", "" };
			if (VELRETOR_6_format)
			{
				if (sNewSymb.Length < 6)
				{
					return false;
				}
				AddrRef[0] = sNewSymb[3];
				AddrRef[1] = sNewSymb[4];
				AddrRef[2] = sNewSymb[5];


			}//if (VELRETOR_6_format)

            PlcSymb.tPlcSymb NewPlcSymb;
			NewPlcSymb = new PlcSymb.tPlcSymb(this.PlcProgram.SymbolicView.PlcSymbTable);
            PlcSymb.tPlcSymb.GroupEnum ParsedGroup = PlcSymb.tPlcSymb.GroupEnum.Import;
			// The group text must match an enum name exactly, and an empty field gives Import. NC
			// is always refused and only shows an error. Any other text rejects the row without a
			// prompt.
			if(ReadGroup == true && 3<sNewSymb.Length)
			{
				if(sNewSymb[3] == PlcSymb.tPlcSymb.GroupEnum.Import.ToString())
				{
                    ParsedGroup = PlcSymb.tPlcSymb.GroupEnum.Import;
				}
				else if(sNewSymb[3] == PlcSymb.tPlcSymb.GroupEnum.Normal.ToString())
				{
                    ParsedGroup = PlcSymb.tPlcSymb.GroupEnum.Normal;
				}
				else if(sNewSymb[3] == PlcSymb.tPlcSymb.GroupEnum.NC.ToString())
				{//never ovwrite
					if ((AskUser & eAskUsr.Show_NCSymbPasteErr) == 0)
					{
						return false;
					}
					if (AskShowErrorAgain(this, PLC_Language.nc_symbol_paste_err + "! \"" + sNewSymb[0] + "\"", "") == false)
					{
						AskUser = AskUser & (~eAskUsr.Show_NCSymbPasteErr);
					}
					return false;
				}// else if(sNewSymb[3] == "NC")
				else
				{
					if(sNewSymb[3] == null || sNewSymb[3] == "")
					{//set defualt value
                        ParsedGroup = PlcSymb.tPlcSymb.GroupEnum.Import;
					}
					else
					{
						return false;
					}
				}//PlcSymb.tPlcSymb.GroupEnum
			}//if(ReadGroup == true && 3<snewSymbs.Length)

			// The address is rejected only when GetReferenceData returns a negative value and
			// CheckNewTextStatic also fails; if either one accepts it, the row goes on.
			if (NewPlcSymb.GetReferenceData(sNewSymb[1], ref AddrRef) < 0 && AddSymbolForm.CheckNewTextStatic(sNewSymb[1]) == false)
			{//(it not a correct address) -> so try maybe symbolic->based_on symbol
				if ((AskUser & eAskUsr.Show_InvalidAddress) == 0)
				{
					return false;
				}
				if (AskShowErrorAgain(this, PLC_Language.invalid_address + ": \"" + sNewSymb[1]  + "\"", "") == false)
				{
					AskUser = AskUser & (~eAskUsr.Show_InvalidAddress);
				}
				return false;
			}//if(GetReferenceData(SNewSymb[1], ref AddrRef)<0)
			// This must stay ahead of the first-character test below, which indexes sNewSymb[0][0]
			// and would throw on an empty name.
			if (0 >= sNewSymb[0].Length)
			{
				if ((AskUser & eAskUsr.Show_InvalidSymbName) == 0)
				{
					return false;
				}
				if(AskShowErrorAgain(this, PLC_Language.invalid_symbolic_name + ": \"" + sNewSymb[0] + "\"", "") == false)
				{
					AskUser = AskUser & ~eAskUsr.Show_InvalidSymbName;
				}
				return false;
			}//if(0 >= SNewSymb[0].Length)
			// A non-empty base name makes the symbol relative to an existing one. The base must
			// already be in the table, and the plain address text is cleared before AddSymb
			// receives it.
			if(AddrRef[0]!= "")
			{
				PlcSymb.tPlcSymb BasedOnSymbol;
				BasedOnSymbol = this.PlcProgram.SymbolicView.PlcSymbTable.GetSymb(AddrRef[0]);

				if (BasedOnSymbol == null)
				{
					if ((AskUser & eAskUsr.Show_InvalidBase) == 0)
					{
						return false;
					}
					if (AskShowErrorAgain(this, PLC_Language.invalid_base +": \"" + AddrRef[0] + "\"", "") == false)
					{
						AskUser = AskUser & ~eAskUsr.Show_InvalidBase;
					}
					return false;
				}//if(BasedOnSymbol == null)
				sNewSymb[1] = "";
				CorrectAddRef = false; 
				try
				{     
					// The offset must be all decimal digits, and the base's Index plus the offset
					// must stay below NumberPlcMemSize. With a size of 1000 and a base Index of
					// 990, offset 9 passes and offset 10 fails (990+10 = 1000). An empty offset,
					// or one too large for Int32, makes Convert.ToInt32 throw, and the catch also
					// counts that as invalid.
					string charset = AddrRef[1];

					foreach (char c in charset) 
					{
						if (c < '0' || c > '9')
						{
							CorrectAddRef = true;
						}
						
					}//foreach (char c in charset) 
					if (CorrectAddRef == false && TelmeDor.Config.NumberPlcMemSize <= (Convert.ToInt32(AddrRef[1])+BasedOnSymbol.Index))
					{
						CorrectAddRef = true;
					}//if(TelmeDor.Config.NumberPlcMemSize <= (Convert.ToInt32(AddrRef[1])+BasedOnSymbol.Index))
				}
				catch 
				{
					CorrectAddRef = true;
				}//try
				if (CorrectAddRef == true)
				{
					if ((AskUser & eAskUsr.Show_InvalidRefOffs) == 0)
					{
						return false;
					}
					if(AskShowErrorAgain(this, PLC_Language.invalid_refoffs +": \"" + AddrRef[1] + "\"", "") == false)
					{
						AskUser = AskUser & ~eAskUsr.Show_InvalidRefOffs;
					}
					return false;
				}//if(CorrectAdrRef == true)
				CorrectAddRef = false; 
				try
				{
					// An empty bit, or "-1" (which is turned into an empty string), means no bit.
					// Otherwise the bit must be in 0..31, and when the base's Type converts to a
					// non-negative number, bit plus Type must be too. With Type 16, bit 10 gives
					// 26 and passes, while bit 20 gives 36 and fails. A non-numeric bit throws and
					// counts as invalid.
					if(AddrRef[2]!= null && AddrRef[2]!= "")
					{
						if(AddrRef[2]== "-1")
						{
							AddrRef[2]= "";
						}
						else
						{
							int bit   = Convert.ToInt32(AddrRef[2]);
                            int type  = Convert.ToInt32(BasedOnSymbol.Type);

                            int signed_bit = bit;
                            if(0<=type)
                            {
                                signed_bit = bit + type;
                            }//if(0<=type)

							if (bit < 0 || bit > 31 || signed_bit < 0 || signed_bit > 31)
							{
								CorrectAddRef = true;
							}//if (REFERENCE_BIT < 0 || reference_bit > 31)
						}//else if(AddrRef[2]== "-1")
					}//if(AddRef[2]!= null && AddRef[2]!="")
				}
				catch 
				{
					CorrectAddRef = true;
				}//try
				if (CorrectAddRef == true)
				{
					if ((AskUser & eAskUsr.Show_InvalidRefBit) == 0)
					{
						return false;
					}
					if(AskShowErrorAgain(this, PLC_Language.invalid_refbit +": \"" + AddrRef[2] + "\"", "") == false)
					{
						AskUser = AskUser & ~eAskUsr.Show_InvalidRefBit;
					}
					return false;
				}//if(CorrectAdrRef == true)
			}//if(AddrRef[0]!= "")

			// A name may not start with a digit, and every character must pass
			// IsSymbolicCharacter.
			if (AddSymbolForm.AllNum(sNewSymb[0][0].ToString()))
			{
				if ((AskUser & eAskUsr.Show_InvalidSymbName) == 0)
				{
					return false;
				}
				if(AskShowErrorAgain(this, PLC_Language.invalid_symbolic_name + ": \"" + sNewSymb[0] + "\"", "") == false)
				{
					AskUser = AskUser & ~eAskUsr.Show_InvalidSymbName;
				}
				return false;
			}//if(AddSymbolForm.AllNum(sNewSymb[0][0].ToString()))
			foreach (char idx in sNewSymb[0])
			{
				//funkcija vraca true ako je dobro
				if (AddSymbolForm.IsSymbolicCharacter(idx) == false)
				{
					if ((AskUser & eAskUsr.Show_InvalidSymbName) == 0)
					{
						return false;
					}
					if(AskShowErrorAgain(this, PLC_Language.invalid_symbolic_name + ": \"" + sNewSymb[0] + "\"", "") == false)
					{
						AskUser = AskUser & ~eAskUsr.Show_InvalidSymbName;
					}
					return false;
				}
			}//foreach (char idx in mySymbName)
			// Overwrite is true once "yes to all" was chosen earlier in this paste. The existing
			// symbol of that name is then deleted before the add, and a failed delete stops the
			// row.
			if (Overwrite == true)
			{
				PlcSymb.tPlcSymb exisstSymb = null;
				if(this.PlcProgram.SymbolicView.PlcSymbTable.GetSymb(sNewSymb[0],out exisstSymb) == true)//ima
				{
					if(this.PlcProgram.SymbolicView.PlcSymbTable.DelSymb(sNewSymb[0]) == false)//obrise sve duple.
					{
						if ((AskUser & eAskUsr.Show_OverwriteErr) == 0)
						{
							return false;
						}
						if(AskShowErrorAgain(this, PLC_Language.invalid_overwriteerr + ": \"" + sNewSymb[0] + "\"", "") == false)
						{
							AskUser = AskUser & ~eAskUsr.Show_OverwriteErr;
						}
						return false;
					}
				}
			}//if (Overwrite == true)
			// If AddSymb fails while Show_InvalidLines is set, the user is asked whether to
			// overwrite. After NoToAll that flag is cleared, and later failures return false
			// without asking.
			CorrectAddRef = this.PlcProgram.SymbolicView.PlcSymbTable.AddSymb
				(sNewSymb[0], sNewSymb[1], sNewSymb[2], AddrRef[0], AddrRef[1], AddrRef[2],  ParsedGroup);
			if ((AskUser & eAskUsr.Show_InvalidLines) != 0 && CorrectAddRef == false)
			{
				PlcSymb.tPlcSymb exisstSymb = this.PlcProgram.SymbolicView.PlcSymbTable.GetSymb(sNewSymb[0]);
				if(exisstSymb.Group == PlcSymb.tPlcSymb.GroupEnum.NC)
				{
					if ((AskUser & eAskUsr.Show_NCSymbOwrErr) == 0)
					{
						return false;
					}
					if (AskShowErrorAgain(this, PLC_Language.nc_symbol_overwrite_err + "! \"" + sNewSymb[0] + "\"", "") == false)
					{
						AskUser = AskUser & (~eAskUsr.Show_NCSymbOwrErr);
					}
					return false;
				}//if(exisstSymb.Group == PlcSymb.tPlcSymb.GroupEnum.NC)
				// The question shows the existing symbol's target, either its plain address or
				// "base | offset" with " | bit" added when Bit is 0 or more. The new target
				// follows in the same form, leaving out a bit of "-1" or empty.
				string QuestionOverwrite = PLC_Language.plcsymb_exist_overwrite_1 + " \""
					+ exisstSymb.Name + "\" " + PLC_Language.plcsymb_exist_overwrite_2 + "" + "\r\n";

				QuestionOverwrite += PLC_Language.plcsymb_exist_overwrite_3 + ": ";
				if (exisstSymb.BaseName == "" || exisstSymb.BaseName == null)
				{
					QuestionOverwrite += exisstSymb.AddStr;
				}
				else
				{
					QuestionOverwrite += exisstSymb.BaseName + " | " + exisstSymb.Offset;
					if (0 <= exisstSymb.Bit)
					{
						QuestionOverwrite += " | " + exisstSymb.Bit.ToString();
					}
				}
				QuestionOverwrite += "\r\n" + PLC_Language.plcsymb_exist_overwrite_4 + ": ";
				if (AddrRef[0] == "")
				{
					QuestionOverwrite += sNewSymb[1];
				}
				else
				{
					QuestionOverwrite += AddrRef[0] + " | " + AddrRef[1];
					if (AddrRef[2] != "-1" && AddrRef[2] != "")
					{
						QuestionOverwrite += " | " + AddrRef[2];
					}
				}
				VELRETORDialogResult OverwriteExist;
				// YesToAll sets Overwrite for the remaining rows and replaces this symbol, while
				// Yes replaces only this one. In both cases the symbol is deleted and added again,
				// and a failure at either step is an overwrite error. NoToAll stops further
				// questions, and any other answer leaves the row not added.
				OverwriteExist = VELRETORMessageBox.Show(this, QuestionOverwrite, PLC_Language.Symbol_overwrite,	VELRETORMessageBoxButtons.YesNoAllCancel, VELRETORMessageBoxIcon.Question,VELRETORMessageBoxDefaultButton.Button2);
				if (OverwriteExist == VELRETORDialogResult.YesToAll) //ForAll yes
				{
					Overwrite = true;
					//obrisi sve duple.
					if (this.PlcProgram.SymbolicView.PlcSymbTable.DelSymb(sNewSymb[0]) == true)
					{
						if ((CorrectAddRef = this.PlcProgram.SymbolicView.PlcSymbTable.AddSymb
							(sNewSymb[0], sNewSymb[1], sNewSymb[2], AddrRef[0], AddrRef[1], AddrRef[2], ParsedGroup)) == true)
						{
							//ok
						}
						else
						{
							if ((AskUser & eAskUsr.Show_OverwriteErr) == 0)
							{
								return false;
							}
							if (AskShowErrorAgain(this, PLC_Language.invalid_overwriteerr + ": \"" + sNewSymb[0] + "\"", "") == false)
							{
								AskUser = AskUser & ~eAskUsr.Show_OverwriteErr;
							}
							return false;
						}
					}//if(this.PlcProgram.SymbolicView.PlcSymbTable.DelSymb(sNewSymb[0]))
					else
					{
						if ((AskUser & eAskUsr.Show_OverwriteErr) == 0)
						{
							return false;
						}
						if (AskShowErrorAgain(this, PLC_Language.invalid_overwriteerr + ": \"" + sNewSymb[0] + "\"", "") == false)
						{
							AskUser = AskUser & ~eAskUsr.Show_OverwriteErr;
						}
						return false;
					}
				}//if (OverwriteExist == VELRETORDialogResult.YesToAll) //ForAll yes
				else if (OverwriteExist == VELRETORDialogResult.Yes)
				{
					//obrisi sve duple.
					if (this.PlcProgram.SymbolicView.PlcSymbTable.DelSymb(sNewSymb[0]) == true)
					{
						if ((CorrectAddRef = this.PlcProgram.SymbolicView.PlcSymbTable.AddSymb
							(sNewSymb[0], sNewSymb[1], sNewSymb[2], AddrRef[0], AddrRef[1], AddrRef[2], ParsedGroup)) == true)
						{
							//ok
						}
						else
						{
							if ((AskUser & eAskUsr.Show_OverwriteErr) == 0)
							{
								return false;
							}
							if (AskShowErrorAgain(this, PLC_Language.invalid_overwriteerr + ": \"" + sNewSymb[0] + "\"", "") == false)
							{
								AskUser = AskUser & ~eAskUsr.Show_OverwriteErr;
							}
							return false;
						}
					}
					else
					{
						if ((AskUser & eAskUsr.Show_OverwriteErr) == 0)
						{
							return false;
						}
						if (AskShowErrorAgain(this, PLC_Language.invalid_overwriteerr + ": \"" + sNewSymb[0] + "\"", "") == false)
						{
							AskUser = AskUser & ~eAskUsr.Show_OverwriteErr;
						}
						return false;
					}
				}//if (OverwriteExist == VELRETORDialogResult.Yes)
				else if (OverwriteExist == VELRETORDialogResult.NoToAll)
				{
					AskUser = AskUser & ~eAskUsr.Show_InvalidLines;
				}//if (OverwriteExist == VELRETORDialogResult.NoToAll)
			}//if ((AskUser & eAskUsr.Show_InvalidLines) != 0 && CorrectAddRef == false)
			// Only a successful add sets Modified; a failed row never clears it.
			if (Modified == false && CorrectAddRef == true)
			{
				Modified = true;
			}
			return CorrectAddRef;
		}//public bool One_Symbol_Import(string[] sNewSymb)
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components and dialogs are released only when disposing is true, that is, when
			// called through Dispose rather than from a finalizer.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			if (disposing == true)
			{
				if (farf != null)
				{
					farf.Dispose();
				}
                if(this.selDlg != null)
                {                    
                    this.selDlg.Dispose();
                }
				// Besides the form's own images, this releases the class-level static resources of
				// ladder elements and of the scroll client area together with this form. A forced
				// collection follows before the base class disposes.
				LadderImages.Dispose();
				MelbeDor.Elements.LadderElement.StaticDispose();
				ScrollableControl.ScrClientArea.StaticDispose();
				System.GC.Collect();
			}//if(disposing == true)
			base.Dispose( disposing );
		}//protected override void Dispose( bool disposing )
	}//public class PlcForm : TouchForm 

}//namespace MelbeDor
