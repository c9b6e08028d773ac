using System;
using System.Windows.Forms;
using MelbeDor;

namespace ServiceApps
{
	/// <summary>
	/// Picks a symbol of the PLC program (CPlcSymbTable) by name: a list of the names, OK and Cancel.
	/// </summary>
	public class PickForm : Form
	{
		private readonly ListBox list = new ListBox();
		private readonly Button okButton = new Button();
		private readonly Button cancelButton = new Button();

		public PickForm()
		{
			Text = PLC_Language.ServicePick;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new System.Drawing.Size(300, 400);
			list.SetBounds(5, 5, 290, 350);
			okButton.SetBounds(5, 365, 140, 30);
			cancelButton.SetBounds(155, 365, 140, 30);
			okButton.Text = "OK";
			cancelButton.Text = TelmeDor.CommonText.TextMenuCancel;
			okButton.DialogResult = DialogResult.OK;
			cancelButton.DialogResult = DialogResult.Cancel;
			AcceptButton = okButton;
			CancelButton = cancelButton;
			list.DoubleClick += delegate { DialogResult = DialogResult.OK; };
			Controls.AddRange(new Control[] { list, okButton, cancelButton });

			PlcSymb.tPlcSymb symb = null;
			CPlcSymbTable.PlcSymbTable.GetBySymbInit();
			while (CPlcSymbTable.PlcSymbTable.GetBySymbNext(ref symb))
				list.Items.Add(symb.Name);
		}

		/// <summary>The name picked (set before: the one selected when the list opens).</summary>
		public string Picked
		{
			get { return list.SelectedItem as string ?? ""; }
			set { list.SelectedItem = value; }
		}
	}
}
