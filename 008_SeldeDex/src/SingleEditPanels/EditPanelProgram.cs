/*
 * Shows a pallet's program names and lets the user add, delete and move them. Each button calls a
 * PalletLib set function at once, and then Edit reads the whole pallet again and rebuilds the list
 * through GetData. GetData must run before any button is used, because it sets the cartridge,
 * place and pallet ids that every call passes. SendData writes only the current program index, and
 * only when the selection differs from the index read by GetData.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PalletLib = AlnoTo.Direct.PalletManagement.PalletTable;

namespace SeldeDex.SingleEditPanels
{
	/// <summary>The program list of a pallet: add, delete, move programs; the current program index.</summary>
	public class EditPanelProgram : EditPanelBase
	{
		private ListBox lbPrograms;
		private TextBox tbName;
		private Button bAdd, bDel, bUp, bDown;
		private int fCartId, fPlaceId, fPalletId;
		/// <summary>
		/// The pallet's CurrentProgIdx as last read; SendData compares the selection against it.
		/// </summary>
		private short fOldIndex;

		public EditPanelProgram()
		{
			lbPrograms = new ListBox { Location = new Point(4, 4), Size = new Size(240, 160) };
			tbName = new TextBox { Location = new Point(4, 170), Width = 240 };
			bAdd = new Button { Location = new Point(250, 170), Width = 110, Text = SeldeDex_Language.pallet_prg_AddNew };
			bDel = new Button { Location = new Point(250, 4), Width = 110, Text = SeldeDex_Language.pallet_prg_DeleteSelected };
			bUp = new Button { Location = new Point(250, 34), Width = 110, Text = SeldeDex_Language.pallet_prg_MoveUp };
			bDown = new Button { Location = new Point(250, 64), Width = 110, Text = SeldeDex_Language.pallet_prg_MoveDown };
			bAdd.Click += (s, e) => Edit(PalletLib.setPallet_AddNewProgram(fCartId, fPlaceId, fPalletId, tbName.Text, true));
			// Delete does nothing without a selection; it passes both the row index and the shown
			// name.
			bDel.Click += (s, e) => { if (lbPrograms.SelectedIndex >= 0) Edit(PalletLib.setPallet_DelProgram(fCartId, fPlaceId, fPalletId, (short)lbPrograms.SelectedIndex, (string)lbPrograms.SelectedItem, true)); };
			bUp.Click += (s, e) => Move(-1);
			bDown.Click += (s, e) => Move(1);
			velretorPanel1.Controls.AddRange(new Control[] { lbPrograms, tbName, bAdd, bDel, bUp, bDown });
			Size = new Size(367, 200);
		}

		public override string EditColumnName
		{
			get { return SeldeDex_Language.pallet_EditProgram_Caption; }
		}

		/// <summary>
		/// iDir is -1 for up and +1 for down, passed unchanged to setPallet_MovProgram.
		/// </summary>
		private void Move(sbyte iDir)
		{
			if (lbPrograms.SelectedIndex >= 0)
				Edit(PalletLib.setPallet_MovProgram(fCartId, fPlaceId, fPalletId, (short)lbPrograms.SelectedIndex, (string)lbPrograms.SelectedItem, iDir, true));
		}

		private void Edit(int iRet)
		{
			// A negative return only shows a message; the list is reloaded either way, so it shows
			// what the pallet table now holds.
			if (iRet < 0)
				TelmeDor.VELRETORMessageBox.Show(this, SeldeDex_Language.data_sendingerror);
			PalletLib.sPalletTransfer pallet = new PalletLib.sPalletTransfer();
			// Reloading resets the selection and fOldIndex to the stored current program, so a
			// selection made before pressing a button is not kept.
			PalletLib.getPallet_AllData(fCartId, fPlaceId, ref pallet);
			GetData(pallet, fCartId, fPlaceId);
		}

		public override void GetData(PalletLib.sPalletTransfer iPallet, int iCartID, int iPlaceID)
		{
			fCartId = iCartID;
			fPlaceId = iPlaceID;
			fPalletId = iPallet.Id;
			fOldIndex = iPallet.CurrentProgIdx;
			lbPrograms.Items.Clear();
			for (short i = 0; i < iPallet.ProgramListLen; i++)
			{
				string prg = "";
				PalletLib.getPallet_ProgramName(iCartID, iPlaceID, iPallet.Id, i, ref prg);
				lbPrograms.Items.Add(prg);
			}
			// The selection is set only for an index inside the list; for example, CurrentProgIdx
			// -1 leaves nothing selected.
			if (iPallet.CurrentProgIdx >= 0 && iPallet.CurrentProgIdx < lbPrograms.Items.Count)
				lbPrograms.SelectedIndex = iPallet.CurrentProgIdx;
		}

		/// <summary>The selected program becomes the pallet's current one.</summary>
		public override string SendData()
		{
			short idx = (short)lbPrograms.SelectedIndex;
			// With no selection (-1) or an unchanged one, nothing is sent and "" reports success.
			if (idx < 0 || idx == fOldIndex)
				return "";
			// Any nonzero return is reported as the out-of-range message.
			if (PalletLib.setPallet_CurrentProgIndex(fCartId, fPlaceId, fPalletId, idx, true) != 0)
				return SeldeDex_Language.pallet_CurrentProgIndex + " " + SeldeDex_Language.value_out_of_range;
			return "";
		}
	}
}
