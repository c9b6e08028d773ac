using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelriMex.SingleEditPanels
{
	/// <summary>Head panel of the tool edit form: which tool (row, type, nickname) stands in which cartridge and pot.</summary>
	public class EditPanelToolPot : EditPanelBase
	{
		private Label lCartPot;
		private Label lTool;
		private int fToolRow = -1;
		private int fCartridgeId, fPotId;

		public EditPanelToolPot()
		{
			lCartPot = new Label { Location = new Point(4, 4), AutoSize = true };
			lTool = new Label { Location = new Point(4, 24), AutoSize = true, Visible = false };
			velretorPanel1.Controls.Add(lCartPot);
			velretorPanel1.Controls.Add(lTool);
		}

		/// <summary>Row of the tool in the kernel's tool table (-1: none)</summary>
		public int ToolRow
		{
			get { return fToolRow; }
			set { fToolRow = value; }
		}

		public int CartridgeId { get { return fCartridgeId; } }
		public int PotId { get { return fPotId; } }

		/// <summary>Shows the tool type and nickname too</summary>
		public bool ShowToolType
		{
			get { return lTool.Visible; }
			set { lTool.Visible = value; }
		}

		public void SetToolCartPot(int iToolRow, int iToolType, string iNickName, int iCartridgeId, int iPotId)
		{
			fToolRow = iToolRow;
			fCartridgeId = iCartridgeId;
			fPotId = iPotId;
			lCartPot.Text = VelriMex_Language.cartridge_cartridge + ": " + iCartridgeId + "  " + VelriMex_Language.cartridge_pot + ": " + iPotId
				+ "  " + VelriMex_Language.tool_row_id + ": " + iToolRow;
			lTool.Text = VelriMex_Language.tool_tooltype + ": " + iToolType + "  " + VelriMex_Language.tool_nickname + ": " + iNickName;
		}

		public override void SetMyFormStyle()
		{
			base.SetMyFormStyle();
			lCartPot.ForeColor = lTool.ForeColor = CalraDor.Display.ColorActiveText;
		}
	}
}
