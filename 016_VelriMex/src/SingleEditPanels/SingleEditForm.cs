/*
 * Builds a dialog that edits one tool row. It shows a head panel with cartridge, pot and tool,
 * plus an edit panel whose type is chosen by the caller. The constructor lays out both panels and
 * the buttons, then GetData reads the whole row through getToolRow_AllData into both panels. On
 * OK, an empty result from the edit panel's SendData closes the form, "nomsg" stays silent, and
 * any other text is shown while the form stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;

namespace VelriMex.SingleEditPanels
{
	/// <summary>Edits one part of one tool row: the head panel (cartridge, pot, tool) and the edit panel of the given type
	/// (EditPanelFigure, EditPanelOffsetTurn/IndexMill, EditPanelToolLife), sent to the kernel with OK.</summary>
	public class SingleEditForm : TouchRealForm
	{
		private Btn OK_Button, Cancel_Button;
		private EditPanelToolPot editPanelToolPot1;
		private EditPanelBase editPanelData;
		private int fToolRow;

		public SingleEditForm(int iToolRow, VELRETORFormPanelBase parentForm, Type iDataEditType)
		{
			fToolRow = iToolRow;
			if (parentForm != null)
				softkeyForm = parentForm.softkeyForm;
			editPanelToolPot1 = new EditPanelToolPot { Location = new Point(6, 6), Size = new Size(367, 49), ShowToolType = true };
			// iDataEditType needs a public parameterless constructor and must derive from
			// EditPanelBase, or building the form throws.
			editPanelData = (EditPanelBase)Activator.CreateInstance(iDataEditType);
			editPanelData.Location = new Point(6, 61);
			// The edit panel gets the head panel, whose cartridge, pot and row values are filled
			// by GetData below.
			editPanelData.CartAndPotNum = editPanelToolPot1;
			OK_Button = new Btn { Size = new Size(66, 41), Text = "OK" };
			Cancel_Button = new Btn { Size = new Size(66, 41), Text = "Cancel" };
			// The buttons sit 12 pixels below the edit panel, whose height depends on its type.
			// For example, a panel ending at 200 puts the buttons at 212 with their bottom at 253,
			// and a 30-pixel caption bar then gives a client height of 295.
			OK_Button.Location = new Point(36, editPanelData.Bottom + 12);
			Cancel_Button.Location = new Point(142, editPanelData.Bottom + 12);
			OK_Button.Click += new EventHandler(OK_Button_Click);
			Cancel_Button.Click += new EventHandler(Cancel_Button_Click);
			ClientPanel.Controls.AddRange(new Control[] { editPanelToolPot1, editPanelData, OK_Button, Cancel_Button });
			ClientSize = new Size(379, captionBar.Height + OK_Button.Bottom + 12);
			Name = "SingleEditForm";

			// The culture is set before Caption reads the localized title.
			VelriMex_Language.Culture = TelmeDor.Language.Culture;
			Caption = VelriMex_Language.singleEdit_Col_Title + " - " + editPanelData.EditColumnName;
			Location = Display.Center(this);
			editPanelData.BackColor = editPanelToolPot1.BackColor = ClientPanel.BackColor;
			editPanelToolPot1.SetMyFormStyle();
			editPanelData.SetMyFormStyle();
			GetData();
			TopMost = true;
		}

		/// <summary>Reads the tool row from the kernel into the head panel and the edit panel</summary>
		private void GetData()
		{
			AlnoTo.Direct.ToolManagement.ToolTable.sRowTransfer trow = new AlnoTo.Direct.ToolManagement.ToolTable.sRowTransfer();
			AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_AllData(fToolRow, ref trow);
			editPanelToolPot1.SetToolCartPot(fToolRow, trow.Id, trow.NickName, trow.CartridgeId, trow.PotId);
			editPanelData.GetData(trow, fToolRow);
		}

		/// <summary>"" when sent, "nomsg" on an error already shown, else a message</summary>
		private string SendData()
		{
			try
			{
				return editPanelData.SendData();
			}
			catch
			{
				// After a failed send the row is read again, so the panels show the stored values.
				GetData();
				return VelriMex_Language.data_sendingerror;
			}
		}

		private void OK_Button_Click(object sender, EventArgs e)
		{
			string sRet = SendData();
			if (sRet == "")
			{
				DialogResult = DialogResult.OK;
				if (!GetCallClosed) Close();
			}
			else if (sRet != "nomsg")
				VELRETORMessageBox.Show(this, sRet);
		}

		private void Cancel_Button_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			if (!GetCallClosed) Close();
		}
	}
}
