using System;
using System.IO;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;

namespace RaldeRex
{
	/// <summary>
	/// Editor of the PLC messages in the PLC editor: rows of a message number and its text in each language
	/// (SetLanguageListItems). Its part of the PLC project is kept as PlcButtons keeps its texts: for each language
	/// its name, then each row's number and text, then "EndLanguageMessageText"; at the end "EndAllMessageText".
	/// The M codes and the keyboard keep theirs the same way, under their own names.
	/// </summary>
	public class PlcMessageView : PlcAddins
	{
		/// <summary>Asks the PLC editor whether editing is disabled.</summary>
		public delegate bool ClassCallback();

		ClassCallback CallBack;
		/// <summary>The rows: the number, then a text a language (the column's name).</summary>
		protected readonly DataGridView grid = new DataGridView();
		readonly string partName;
		bool opening;

		public PlcMessageView() : this("Message")
		{
		}

		/// <summary>partName names the end marks of its part in the PLC project.</summary>
		protected PlcMessageView(string partName)
		{
			this.partName = partName;
			MSG_Language.Culture = Language.Culture;
			grid.Dock = DockStyle.Fill;
			grid.Columns.Add("Number", MSG_Language.MSG_Number);
			grid.CellValueChanged += delegate { if (!opening) EventmodifyFire(); };
			grid.UserDeletedRow += delegate { EventmodifyFire(); };
			Controls.Add(grid);
		}

		public bool EditDisabled
		{
			get { return CallBack == null ? true : CallBack(); }
			set
			{
				grid.ReadOnly = value;
				grid.AllowUserToDeleteRows = !value;     // not AllowUserToAddRows: Mono's grid drops the last row when it is toggled
			}
		}

		public void SetLanguageListItems(string[] LanguageList)
		{
			foreach (string language in LanguageList)
				grid.Columns.Add(language, language);
		}

		public void SetFatherForm(TouchForm iFatherForm)
		{
			parentPlcForm = iFatherForm;
		}

		public void SetCallBack(ClassCallback callback)
		{
			CallBack = callback;
		}

		public void Clear()
		{
			grid.Rows.Clear();
		}

		public void ScrollWheel(Int32 Clicks, Int32 Delta)
		{
			int first = grid.FirstDisplayedScrollingRowIndex + (Delta < 0 ? 1 : -1);
			if (first >= 0 && first < grid.RowCount)
				grid.FirstDisplayedScrollingRowIndex = first;
		}

		public override void Open(BinaryReader br, int fileVersion)
		{
			Clear();
			if (fileVersion < 33)
				return;
			opening = true;
			string text;
			while ((text = br.ReadString()) != "EndAll" + partName + "Text")
			{
				DataGridViewColumn language = grid.Columns[text];
				while ((text = br.ReadString()) != "EndLanguage" + partName + "Text")
				{
					string value = br.ReadString();
					if (language != null)
						RowOf(text).Cells[language.Index].Value = value;
				}
			}
			opening = false;
		}

		/// <summary>The row of the number; a new row when none has it.</summary>
		private DataGridViewRow RowOf(string number)
		{
			foreach (DataGridViewRow row in grid.Rows)
				if (!row.IsNewRow && Convert.ToString(row.Cells[0].Value) == number)
					return row;
			return grid.Rows[grid.Rows.Add(number)];
		}

		public void Save(BinaryWriter bw)
		{
			grid.EndEdit();
			for (int i = 1; i < grid.Columns.Count; i++)
			{
				bw.Write(grid.Columns[i].Name);
				foreach (DataGridViewRow row in grid.Rows)
					if (!row.IsNewRow)
					{
						bw.Write(Convert.ToString(row.Cells[0].Value));
						bw.Write(Convert.ToString(row.Cells[i].Value));
					}
				bw.Write("EndLanguage" + partName + "Text");
			}
			bw.Write("EndAll" + partName + "Text");
		}
	}
}
