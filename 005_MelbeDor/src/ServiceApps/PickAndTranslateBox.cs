using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TelmeDor;
using MelbeDor;

namespace ServiceApps
{
	/// <summary>
	/// Picks one signal of the logic analyzer / symbolic IO test: its kind (first item: none), register (p1box)
	/// and bit or second value (p2box). A PLC symbol can be picked (PickForm) and translated to its address
	/// when the PLC editor is open (GetPlcForm gives it).
	/// </summary>
	public class PickAndTranslateBox : UserControl
	{
		public delegate PlcForm delGetPlcForm();
		public event delGetPlcForm GetPlcForm;

		private ComboBox bitBox = new ComboBox();
		public TextBox p1box = new TextBox();
		public TextBox p2box = new TextBox();
		private Button pickButton = new Button();
		private Label symbolicLab = new Label();
		/// <summary>Don't mark the fields red when opened data are not good.</summary>
		public bool NoWarning = true;

		public PickAndTranslateBox()
		{
			bitBox.DropDownStyle = ComboBoxStyle.DropDownList;
			bitBox.SetBounds(0, 2, 150, 24);
			p1box.SetBounds(155, 2, 70, 24);
			p2box.SetBounds(230, 2, 40, 24);
			pickButton.SetBounds(275, 0, 80, 27);
			symbolicLab.SetBounds(360, 4, 100, 24);
			pickButton.Click += new EventHandler(pickButton_Click);
			p1box.Validated += new EventHandler(Box_Validated);
			p2box.Validated += new EventHandler(Box_Validated);
			bitBox.SelectedIndexChanged += new EventHandler(Box_Validated);
			Controls.AddRange(new Control[] { bitBox, p1box, p2box, pickButton, symbolicLab });
			SetBitBoxItems = Config.ListPlcScopeSymb;
			SetLanguageModified();
		}

		public List<string> SetBitBoxItems
		{
			set
			{
				bitBox.Items.Clear();
				bitBox.Items.Add("");
				foreach (string s in value)
					bitBox.Items.Add(s);
				bitBox.SelectedIndex = 0;
			}
		}

		/// <summary>Index of the picked kind; 0 is none.</summary>
		public int GetBitBoxIndex
		{
			get { return bitBox.SelectedIndex; }
		}

		public string SetBitBoxText
		{
			get { return bitBox.Text; }
			set
			{
				int index = bitBox.Items.IndexOf(value ?? "");
				bitBox.SelectedIndex = index < 0 ? 0 : index;
			}
		}

		/// <summary>No kind picked, or a kind with a register number and a bit number.</summary>
		public bool DataIsGood
		{
			get
			{
				uint v;
				return GetBitBoxIndex < 1 || (uint.TryParse(p1box.Text, out v) && uint.TryParse(p2box.Text, out v));
			}
		}

		public void SetInitControls()
		{
			bitBox.SelectedIndex = bitBox.Items.Count > 0 ? 0 : -1;
			p1box.Text = "";
			p2box.Text = "";
			symbolicLab.Text = "";
			p1box.ForeColor = p2box.ForeColor = SystemColors.WindowText;
		}

		public void SetLanguageModified()
		{
			pickButton.Text = PLC_Language.ServicePick;
		}

		public void Save(StreamWriter sw)
		{
			sw.WriteLine(SetBitBoxText);
			sw.WriteLine(p1box.Text);
			sw.WriteLine(p2box.Text);
			sw.WriteLine(symbolicLab.Text);
		}

		public void Open(StreamReader sr)
		{
			SetBitBoxText = sr.ReadLine();
			p1box.Text = sr.ReadLine() ?? "";
			p2box.Text = sr.ReadLine() ?? "";
			symbolicLab.Text = sr.ReadLine() ?? "";
			p1box.ForeColor = p2box.ForeColor = (DataIsGood || NoWarning) ? SystemColors.WindowText : Color.Red;
		}

		private void Box_Validated(object sender, EventArgs e)
		{
			p1box.ForeColor = p2box.ForeColor = DataIsGood ? SystemColors.WindowText : Color.Red;
			OnValidated(e);
		}

		private void pickButton_Click(object sender, EventArgs e)
		{
			try
			{
				using (PickForm m = new PickForm())
				{
					m.Picked = symbolicLab.Text;
					if (m.ShowDialog() == DialogResult.OK)
						symbolicLab.Text = m.Picked;
				}
				string[] addr = CPlcSymbTable.PlcSymbTable.FindPhysicalName(symbolicLab.Text).Split('.');
				p1box.Text = Convert.ToInt32(addr[0]).ToString();
				p2box.Text = addr.Length > 1 ? Convert.ToInt32(addr[1]).ToString() : "0";
			}
			catch
			{
				VELRETORMessageBox.Show(this, PLC_Language.ServicePickErr);
				p1box.Text = p2box.Text = "";
				symbolicLab.Text = "-";
			}
			Box_Validated(this, EventArgs.Empty);
		}
	}
}
