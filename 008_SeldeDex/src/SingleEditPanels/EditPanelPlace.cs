/*
 * Head panel of the pallet edit forms. One label shows the cartridge, place and table row of the
 * edited pallet; a second label, hidden until ShowToolType is set, shows the pallet's ID and name.
 * SetToolCartPot stores row, cartridge and place for the read-only properties and rewrites both
 * labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PalletLib = AlnoTo.Direct.PalletManagement.PalletTable;

namespace SeldeDex.SingleEditPanels
{
	/// <summary>Head panel of the edit forms: which pallet (ID, name) stands on which cartridge and place.</summary>
	public class EditPanelPlace : EditPanelBase
	{
		private Label lCartPlace;
		private Label lPallet;
		/// <summary>
		/// -1 until SetToolCartPot or the Row setter supplies a row.
		/// </summary>
		private int fRow = -1;
		private int fCartridgeId, fPlaceId;

		public EditPanelPlace()
		{
			lCartPlace = new Label { Location = new Point(4, 4), AutoSize = true };
			lPallet = new Label { Location = new Point(4, 24), AutoSize = true, Visible = false };
			velretorPanel1.Controls.Add(lCartPlace);
			velretorPanel1.Controls.Add(lPallet);
		}

		/// <summary>Row of the pallet in the kernel's table (-1: none)</summary>
		public int Row
		{
			get { return fRow; }
			set { fRow = value; }
		}

		public int CartridgeId { get { return fCartridgeId; } }
		public int PlaceId { get { return fPlaceId; } }

		/// <summary>Shows the pallet's ID and name too</summary>
		public bool ShowToolType
		{
			get { return lPallet.Visible; }
			set { lPallet.Visible = value; }
		}

		public void SetToolCartPot(int iRow, int iPalletId, string iName, int iCartridgeId, int iPlaceId)
		{
			fRow = iRow;
			fCartridgeId = iCartridgeId;
			fPlaceId = iPlaceId;
			// For cartridge 2, place 5 and row 7 the text reads each language label followed by ":
			// 2", ": 5" and ": 7", with two spaces between the parts.
			lCartPlace.Text = SeldeDex_Language.cartridge_cartridge + ": " + iCartridgeId + "  " + SeldeDex_Language.pallet_Place + ": " + iPlaceId
				+ "  " + SeldeDex_Language.pallet_row_id + ": " + iRow;
			lPallet.Text = SeldeDex_Language.pallet_ID + ": " + iPalletId + "  " + SeldeDex_Language.pallet_name + ": " + iName;
		}

		public override void SetMyFormStyle()
		{
			base.SetMyFormStyle();
			// Both labels take the active text colour after the base call has copied the back
			// colour to the inner panel.
			lCartPlace.ForeColor = lPallet.ForeColor = CalraDor.Display.ColorActiveText;
		}
	}
}
