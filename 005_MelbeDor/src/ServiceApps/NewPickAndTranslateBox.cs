using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using MelbeDor;

namespace ServiceApps
{
	/// <summary>
	/// Picks the source of a scope channel: its kind (first item: none; then Config.ListPlcScopeSymb),
	/// two address fields (p1box, p2box) and the symbol shown beside them.
	/// </summary>
	internal class NewPickAndTranslateBox : UserControl
	{
		private Label bitLabel = new Label();
		private ComboBox bitBox = new ComboBox();
		private Label p1Label = new Label();
		public TextBox p1box = new TextBox();
		private Label p2Label = new Label();
		public TextBox p2box = new TextBox();
		private Label symbolicLab = new Label();
		private bool toRed;

		public NewPickAndTranslateBox()
		{
			bitBox.DropDownStyle = ComboBoxStyle.DropDownList;
			symbolicLab.Visible = false;
			Control[] ctrls = new Control[] { bitLabel, bitBox, p1Label, p1box, p2Label, p2box, symbolicLab };
			for (int i = 0; i < ctrls.Length; i++)
			{
				ctrls[i].SetBounds(2, 2 + i * 26, 180, 24);
				Controls.Add(ctrls[i]);
			}
			SetLanguageModified();
			SetInitControls();
		}

		/// <summary>Index of the picked source kind; 0 is none.</summary>
		public int GetBitBoxIndex
		{
			get { return bitBox.SelectedIndex; }
		}

		public string SetBitBoxText
		{
			get { return bitBox.Text; }
		}

		public string SymbolicLabAndIndex
		{
			get { return symbolicLab.Text; }
		}

		/// <summary>The address shown red: the kernel refused it.</summary>
		public bool ToRed
		{
			get { return toRed; }
			set
			{
				toRed = value;
				p1box.ForeColor = p2box.ForeColor = value ? Color.Red : SystemColors.WindowText;
			}
		}

		public void SetInitControls()
		{
			bitBox.Items.Clear();
			bitBox.Items.Add("");
			foreach (string s in Config.ListPlcScopeSymb)
				bitBox.Items.Add(s);
			bitBox.SelectedIndex = 0;
			p1box.Text = "";
			p2box.Text = "";
			symbolicLab.Text = "";
			ToRed = false;
		}

		/// <summary>Shows the symbol line as well.</summary>
		public void EnableInfoCtrl()
		{
			symbolicLab.Visible = true;
		}

		public void SetLanguageModified()
		{
			bitLabel.Text = PLC_Language.ServiceBitSetBox;
			p1Label.Text = PLC_Language.ServiceBitAddress;
			p2Label.Text = PLC_Language.ServiceBit;
		}

		/// <summary>
		/// Shows the settings of a channel and gives back its source number (id) for its kind.
		/// onlyTranslate: the box is used only to find the id, the channel's ToRed is left alone.
		/// </summary>
		public void Open(ref OscChannelData data, bool onlyTranslate)
		{
			int index = bitBox.Items.IndexOf(data.SetBitBox ?? "");
			bitBox.SelectedIndex = index < 0 ? 0 : index;
			p1box.Text = data.Addr ?? "";
			p2box.Text = data.Addr2 ?? "";
			symbolicLab.Text = data.SymbolName ?? "";
			data.id = GetBitBoxIndex - 1;
			if (!onlyTranslate)
				ToRed = data.ToRed;
		}
	}
}
