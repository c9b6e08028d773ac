using System;
using System.Drawing;
using System.Windows.Forms;
using PalletLib = AlnoTo.Direct.PalletManagement.PalletTable;

namespace SeldeDex.SingleEditPanels
{
	/// <summary>Base of the pallet data edit panels that SingleEditForm and SinglePalletEdit host.</summary>
	public class EditPanelBase : UserControl
	{
		protected TelmeDor.VELRETORPanel velretorPanel1;
		private System.ComponentModel.IContainer components = null;
		private EditPanelPlace _CartAndPotNum;

		public EditPanelBase()
		{
			components = new System.ComponentModel.Container();
			velretorPanel1 = new TelmeDor.VELRETORPanel(components);
			SuspendLayout();
			velretorPanel1.Dock = DockStyle.Fill;
			velretorPanel1.Name = "velretorPanel1";
			Controls.Add(velretorPanel1);
			Name = "EditPanelBase";
			Size = new Size(194, 83);
			ResumeLayout(false);
		}

		/// <summary>Border style</summary>
		public new TelmeDor.VELRETORPanel.tBorderStyle BorderStyle
		{
			get { return velretorPanel1.BorderStyle; }
			set { velretorPanel1.BorderStyle = value; }
		}

		/// <summary>Border color</summary>
		public Color BorderColor
		{
			get { return velretorPanel1.BorderColor; }
			set { velretorPanel1.BorderColor = value; }
		}

		/// <summary>Cartridge and place of the edited pallet</summary>
		public virtual EditPanelPlace CartAndPotNum
		{
			get { return _CartAndPotNum; }
			set { _CartAndPotNum = value; }
		}

		public virtual void SetMyFormStyle()
		{
			velretorPanel1.BackColor = this.BackColor;
		}

		/// <summary>Shows the pallet data read from the kernel; defined by the derived panel.</summary>
		public virtual void GetData(PalletLib.sPalletTransfer iPallet, int iCartID, int iPlaceID)
		{
			throw new NotImplementedException(this.GetType().ToString());
		}

		/// <summary>Sends the shown data: "" when done, else a message.</summary>
		public virtual string SendData()
		{
			throw new NotImplementedException(this.GetType().ToString());
		}

		public virtual string EditColumnName
		{
			get { return ""; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
