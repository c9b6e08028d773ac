/*
 * Edits the captions and square icons of a fixed set of 33 PLC button entries (32 numbered ones
 * plus one free "Text" entry) for every language listed in comboBox1. Texts live in
 * AllPLCButtonListText, keyed by entry index with one string per combo item. Icons live in
 * AllPLCButtonListPics as BitmapSize × BitmapSize colour integers. Only as many rows as fit the
 * control's height exist as controls, and vScroll.Value is the entry index shown in the first row,
 * so vScroll_ValueChanged refills every visible row from the two lists. Layout waits for the first
 * paint, which runs the load step and then OnResize to build and place the rows; Open and Save
 * move both lists through a binary stream, while BImport/BExport and Compile write .btn text files
 * and .bmp icons.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;
using System.IO;
using System.Text;
using CalraDor;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace RaldeRex
{
	public class PlcButtons : PlcAddins
	{
		/// <summary>
		/// The assigned value is ignored: any assignment, true or false, just fires
		/// EventmodifyFire, so writing "Modified = true" twice raises the notification twice.
		/// </summary>
		private bool Modified
		{
			set { EventmodifyFire(); }
		}

		public bool EditDisabled
		{
			// Without a registered callback editing counts as disabled, so rows created before
			// SetCallBack start out disabled and every edit handler below does nothing.
			get { return CallBack == null ? true : CallBack(); }
			set { SetEditDisabled(value); }
		}

		#region Constructor
		/// <summary>
		/// Combo index of the "en-US" item, or -1 when the list has none; Export and Compile fall
		/// back to this column when the selected language's text is empty.
		/// </summary>
		int indexDefUS = -1;
		public PlcButtons()
		{
			InitializeComponent();
			// The 12-point font assignment below goes through the overridden Font setter, which
			// calls OnResize; AfterLoad is still false here, so that call lays out nothing yet.
			this.SuspendLayout();

			MSG_Language.Culture = Language.Culture;

			comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			AllPLCButtonListPics = new SortedList<int, int[]>();

			#region Language constructor
			this.AutoScroll = false;
			MainPanel.AutoScroll = true;
			this.Font = new Font(this.Font.Name, 12, this.Font.Style);
			// =============================================================================================================
			CHNumber.Text = MSG_Language.MSG_Number;
			CHMsgI.Text = MSG_Language.MSG_Text_I;
			CHMsgBitmap.Text = "";
			BExport.Text = MSG_Language.BExport;
			BImport.Text = MSG_Language.BImport;
			BDel.Text = MSG_Language.BDelPicture;
			BdelAll.Text = MSG_Language.BDelPicture + " A";
			// Lets BDel latch in a held state; DeletePictures only removes single pictures while
			// BDel is in the Point or Stay state.
			BDel.EnableStay = true;
			#endregion

			#region Form event binding
			// =============================================================================================================
			CHMsgI.Resize += new EventHandler(CHAll_Resize);
			CHNumber.Resize += new EventHandler(CHAll_Resize);
			vScroll.ValueChanged += new EventHandler(vScroll_ValueChanged);
			// =============================================================================================================
			comboBox1.SelectedItem = Language.Culture.ToString();
			// =============================================================================================================
			MainPanel.DoubleClick += new EventHandler(MainPanel_DoubleClick);
			MainPanel.Click += new EventHandler(MainPanel_Click);
			MainPanel.MouseMove += new MouseEventHandler(MainPanel_MouseMove);
			MainPanel.Paint += new PaintEventHandler(MainPanel_Paint);
			#endregion

			this.ResumeLayout();
		}

		/// <summary>
		/// Appends the given culture names to the combo and remembers where "en-US" landed. Every
		/// text array is sized by comboBox1.Items.Count when it is first created, so this must run
		/// before any texts are loaded or typed.
		/// </summary>
		public void SetLanguageListItems(string[] LanguageList)
		{
			for (int z = 0; z < LanguageList.Length; z++)
			{
				{
					string sLang = LanguageList[z];
					comboBox1.Items.Add(sLang);
					if (sLang == "en-US")
						indexDefUS = comboBox1.Items.Count - 1;
				}
			}

			// Selecting index 0 fires comboBox1_SelectedIndexChanged, which sets SelIndex and
			// SelectedLanguage for the first time.
			if (comboBox1.SelectedItem == null)
				if (comboBox1.Items.Count > 0)
					comboBox1.SelectedIndex = 0;
		}
		#endregion
		#region private fields
		/// <summary>
		/// Width in pixels of the vertical scrollbar placed at the right edge.
		/// </summary>
		readonly int scrollsize = 18;
		private VScrollBar vScroll = new VScrollBar();

		VELRETORPanel MainPanel = new VELRETORPanel();

		VELRETORButton CHNumber = new VELRETORButton();
		NCTColumnHeader CHMsgI = new NCTColumnHeader();
		NCTColumnHeader CHMsgBitmap = new NCTColumnHeader();

		/// <summary>
		/// Size seen by the last OnResize; starting at 1×1 (and being reset to that by the Font
		/// setter) makes the next OnResize treat both width and height as changed.
		/// </summary>
		Size ControlSize = new Size(1, 1);
		/// <summary>
		/// Side length of the current icons in pixels; every array in AllPLCButtonListPics must
		/// hold exactly BitmapSize * BitmapSize entries.
		/// </summary>
		int BitmapSize = 64;
		/// <summary>
		/// Largest accepted icon side (65) and also the height of one row slot; the per-row bitmap
		/// buffers are always created at this size.
		/// </summary>
		int CtrlLocBmpSize = 64 + 1;
		/// <summary>
		/// Entry count: indices 0–31 are the numbered buttons "F01"–"F32", and index 32 is the
		/// multi-line "Text" entry.
		/// </summary>
		int NumbofBtn = 33;

		/// <summary>
		/// Cleared while vScroll_ValueChanged writes into the text boxes, so MsgI_TextChanged does
		/// not copy those programmatic changes back into the list.
		/// </summary>
		private bool ReFreshAll = true;
		/// <summary>
		/// Culture name that was selected before the current combo change; empty until the first
		/// selection.
		/// </summary>
		private string SelectedLanguage = "";
		#endregion
		#region Classes

		#region Row (class)

		/// <summary>
		/// One visible row: number label, text box, and a bitmap panel that is never added to
		/// MainPanel. The panel only supplies a location and size, used both for painting
		/// BitmapBuffer and for hit-testing mouse clicks on MainPanel.
		/// </summary>
		private class Row
		{
			public VELRETORLabel MsgNumber;
			public NumericTextBox MsgI;
			public Bitmap BitmapBuffer;
			public VELRETORPanel BitmapPanel;
		}

		#endregion
		#endregion
		#region Variables
		private bool Scrolling;
		bool AfterLoad = false;
		int LastControlNumber = 0;
		/// <summary>
		/// Holds exactly LastControlNumber rows; position i shows entry i + vScroll.Value.
		/// </summary>
		List<Row> RowList = new List<Row>();

		/// <summary>
		/// Keyed by entry index 0–32; each value has one string per combo item, indexed like
		/// comboBox1.Items.
		/// </summary>
		SortedList<int, string[]> AllPLCButtonListText = new SortedList<int, string[]>();
		/// <summary>
		/// Keyed by entry index; entries without a stored picture have no key at all, and that
		/// absence is what the drawing, deleting and saving code tests.
		/// </summary>
		SortedList<int, int[]> AllPLCButtonListPics = new SortedList<int, int[]>();

		PlcMessageView.ClassCallback CallBack;
		#endregion
		#region Initialize and draw
		/// <summary>
		/// Grows or shrinks RowList to the requested row count (negative values become 0). Growing
		/// appends rows at the end; shrinking removes rows from the end, unregisters them from the
		/// parent form and disposes their controls.
		/// </summary>
		private int ControlNumber
		{
			set
			{
				if (value < 0)
					value = 0;
				#region vykonstruujeme Label a Box pre prvy riadok

				if (LastControlNumber < value)
				{
					for (int i = LastControlNumber; i < value; i++)
						AddControls(i);
				}
				else
				{
					// Walking downward from the last index keeps RowList.RemoveAt(i) from shifting
					// the rows that are still to be removed.
					for (int i = LastControlNumber - 1; i >= value; i--)
					{
						parentPlcForm.RemoveControlEventToForm(RowList[i].MsgI);
						MainPanel.Controls.Remove(RowList[i].MsgI);
						parentPlcForm.RemoveControlEventToForm(RowList[i].MsgNumber);
						MainPanel.Controls.Remove(RowList[i].MsgNumber);
						RowList[i].MsgI.Dispose();
						RowList[i].MsgNumber.Dispose();
						RowList[i].BitmapPanel.Dispose();
						RowList.RemoveAt(i);
					}

				}
				LastControlNumber = value;
				#endregion
			}
		}

		/// <summary>
		/// Builds row i and appends it to RowList; parentPlcForm must already be set. The label
		/// shows the entry number for the current scroll offset, e.g. i = 2 with vScroll.Value = 5
		/// gives "F08".
		/// </summary>
		private void AddControls(int i)
		{
			Row index = new Row();
			#region Number
			if (index.MsgNumber == null)
				index.MsgNumber = new VELRETORLabel();
			index.MsgNumber.BorderStyle = VELRETORLabel.tBorderStyle.Fixed3D;
			// The suffix after "_" in these names is the row position; MsgI_TextChanged parses it
			// back out of the sender's name.
			index.MsgNumber.Name = "MsgNumber_" + i.ToString();
			index.MsgNumber.Text = "F" + (i + 1 + vScroll.Value).ToString().PadLeft(2, '0');
			index.MsgNumber.Enabled = !EditDisabled;
			parentPlcForm.AddControlEventToForm(index.MsgNumber);
			index.MsgNumber.BackColor = VELRETORColors.ActiveBackColor;
			MainPanel.Controls.Add(index.MsgNumber);
			#endregion
			#region TextBox MSG
			if (index.MsgI == null)
			{
				index.MsgI = new NumericTextBox();
				index.MsgI.AllEnabled = true;
			}
			index.MsgI.BorderStyle = BorderStyle.Fixed3D;
			index.MsgI.Enabled = !EditDisabled;
			index.MsgI.Name = "MsgI_" + i.ToString();
			index.MsgI.TextChanged += new EventHandler(MsgI_TextChanged);
			parentPlcForm.AddControlEventToForm(index.MsgI);
			index.MsgI.BackColor = VELRETORColors.EditBackColor;
			MainPanel.Controls.Add(index.MsgI);
			#endregion
			#region BitmapPanel
			if (index.BitmapPanel == null)
			{
				index.BitmapPanel = new VELRETORPanel();
				// The bare row position is the name, so the click handlers can read it back with
				// Convert.ToInt32.
				index.BitmapPanel.Name = i.ToString();
				index.BitmapPanel.Click += new EventHandler(BitmapPanel_Click);
				index.BitmapPanel.DoubleClick += new EventHandler(BitmapPanel_DoubleClick);
			}
			index.BitmapPanel.Size = new Size(BitmapSize, BitmapSize);
			index.BitmapPanel.BorderStyle = VELRETORPanel.tBorderStyle.Fixed;
			#endregion
			#region bitmapbuffer
			if (index.BitmapBuffer == null)
				index.BitmapBuffer = new Bitmap(CtrlLocBmpSize, CtrlLocBmpSize);
			#endregion
			RowList.Add(index);
		}
		#endregion

		#region FormEvents
		private void BitmapPanel_DoubleClick(object sender, EventArgs e)
		{
			if (!EditDisabled)
			{
				// Row position from the panel name; the entry index is this plus vScroll.Value.
				int i = Convert.ToInt32(((VELRETORPanel)sender).Name);
				DoubleClickEvent(i);
			}
		}

		private void BitmapPanel_Click(object sender, EventArgs e)
		{
			if (!EditDisabled)
			{
				int i = Convert.ToInt32(((VELRETORPanel)sender).Name);
				// A single click on a panel deletes that entry's picture and redraws the rows; an
				// entry without a picture is left as it is.
				if (AllPLCButtonListPics.ContainsKey(i + vScroll.Value))
				{
					AllPLCButtonListPics.Remove(i + vScroll.Value);
					vScroll_ValueChanged(vScroll, null);
				}
			}
		}

		/// <summary>
		/// Copies each visible row's buffer onto MainPanel at its panel's location. Exceptions
		/// while drawing are caught and dropped, so a row list that is being rebuilt during a paint
		/// does not end the paint with an error.
		/// </summary>
		private void MainPanel_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				for (int i = 0; i < LastControlNumber; i++)
					e.Graphics.DrawImage(RowList[i].BitmapBuffer, RowList[i].BitmapPanel.Location.X, RowList[i].BitmapPanel.Location.Y);
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}
		}

		Int32 MousePositionX;
		Int32 MousePositionY;

		/// <summary>
		/// Remembers the last pointer position over MainPanel, because the Click and DoubleClick
		/// handlers receive no coordinates and hit-test against these values instead.
		/// </summary>
		private void MainPanel_MouseMove(object sender, MouseEventArgs e)
		{
			MousePositionX = e.X;
			MousePositionY = e.Y;
			base.OnMouseMove(e);
		}
		#endregion
		#region Delete
		private void BDel_Click(object sender, EventArgs e)
		{
			// A click on a latched BDel releases it back to Normal.
			if (BDel.ButtonState == VELRETORButton.tButtonState.Stay)
				BDel.ButtonState = VELRETORButton.tButtonState.Normal;
		}

		/// <summary>
		/// Removes every picture and sets BitmapSizeDef to 0, so the next loaded image can set a
		/// new icon size. The loop then re-creates any rows missing from RowList up to
		/// LastControlNumber; when both counts agree its body never runs.
		/// </summary>
		private void delAll()
		{
			DeletePictures(true);
			BitmapSizeDef = 0;
			for (int i = RowList.Count; i < LastControlNumber; i++)
				AddControls(i);
		}

		private void BdelAll_Click(object sender, EventArgs e)
		{
			if (VELRETORMessageBox.Show(this, "Delete All Pictures?", "", VELRETORMessageBoxButtons.YesNo,
				VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
				delAll();
			// BDel is released whether or not the user confirmed.
			BDel.ButtonState = VELRETORButton.tButtonState.Normal;
		}

		/// <summary>
		/// True when none of the keys 0–32 has a picture.
		/// </summary>
		private bool CheckAllBitmapsIsNull()
		{
			for (int i = 0; i < NumbofBtn; i++)
			{
				if (AllPLCButtonListPics.ContainsKey(i))
					return false;
			}
			return true;
		}

		/// <summary>
		/// With All set, removes the pictures of all 33 entries. Otherwise, and only while BDel is
		/// in the Point or Stay state, removes the picture of the one visible row whose panel
		/// contains the last mouse position. The rows are refreshed afterwards. A single deletion
		/// that leaves no picture at all falls through to delAll, so the size lock is cleared.
		/// </summary>
		private void DeletePictures(bool All)
		{
			if (!EditDisabled)
			{
				if (All || BDel.ButtonState == VELRETORButton.tButtonState.Point ||
					BDel.ButtonState == VELRETORButton.tButtonState.Stay)
				{
					int lastpos = LastControlNumber;
					if (All)
						lastpos = NumbofBtn;
					for (int i = 0; i < lastpos; i++)
					{
						if (All)
						{
							if (AllPLCButtonListPics.ContainsKey(i))
							{
								AllPLCButtonListPics.Remove(i);
							}
						}
						else
						{
							// Bounds are inclusive on both sides, so a 64-pixel panel at X = 300
							// matches any X from 300 to 364.
							if (RowList[i].BitmapPanel.Location.X <= MousePositionX && MousePositionX <= RowList[i].BitmapPanel.Location.X + RowList[i].BitmapPanel.Width)
							{
								if (RowList[i].BitmapPanel.Location.Y <= MousePositionY && MousePositionY <= RowList[i].BitmapPanel.Location.Y + RowList[i].BitmapPanel.Height)
								{
									if (AllPLCButtonListPics.ContainsKey(i + vScroll.Value))
									{
										AllPLCButtonListPics.Remove(i + vScroll.Value);
										vScroll_ValueChanged(vScroll, null);
									}
									// Only the first matching row is handled, even if panels
									// overlap.
									break;
								}
							}
						}

						vScroll_ValueChanged(vScroll, null);
					}
				}
				if (CheckAllBitmapsIsNull() && !All)
					delAll();
			}
		}

		private void MainPanel_Click(object sender, EventArgs e)
		{
			DeletePictures(false);
		}

		/// <summary>
		/// Finds the row whose panel contains the last mouse position and opens the image dialog
		/// for it, but only while editing is allowed.
		/// </summary>
		private void MainPanel_DoubleClick(object sender, EventArgs e)
		{
			for (int i = 0; i < LastControlNumber; i++)
			{
				if (RowList[i].BitmapPanel.Location.X <= MousePositionX && MousePositionX <= RowList[i].BitmapPanel.Location.X + RowList[i].BitmapPanel.Width)
				{
					if (RowList[i].BitmapPanel.Location.Y <= MousePositionY && MousePositionY <= RowList[i].BitmapPanel.Location.Y + RowList[i].BitmapPanel.Height)
					{
						if (!EditDisabled)
						{
							DoubleClickEvent(i);
						}
						break;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Loads an image file as the picture for row senderindex. The current picture is removed
		/// before the dialog opens, so cancelling it still leaves that entry without a stored
		/// picture. An image is accepted only if it is square with a side of at most 65, and only
		/// if its side is 40–65 or no other picture is stored. It must also match BitmapSize once
		/// BitmapSizeDef is set. For example, a 32×32 image is accepted only when it is the first
		/// picture, and it then fixes BitmapSize at 32.
		/// </summary>
		private void DoubleClickEvent(int senderindex)
		{
			if (AllPLCButtonListPics.ContainsKey(senderindex + vScroll.Value))
				AllPLCButtonListPics.Remove(senderindex + vScroll.Value);
			nctOpenFileDialog1.Filter = CommonText.TextFilesFilterBmp + ";|" + CommonText.TextFilesFilterPng + ";|TIFF|*.tif;*.tiff";
			if (nctOpenFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					Modified = true;
					Bitmap BMSource = new Bitmap(nctOpenFileDialog1.FileName);
					// Both rejection branches below show the same message text.
					if (BMSource.Height == BMSource.Width && BMSource.Height <= CtrlLocBmpSize)
					{
						if ((BMSource.Height <= 65 && BMSource.Height >= 40) || AllPLCButtonListPics.Count == 0)
						{
							if (BMSource.Height != BitmapSize && BitmapSizeDef > 0)
							{
								VELRETORMessageBox.Show(parentPlcForm, "The resolution of the new picture is different from the previous one, the resolution of the images should be the same! ");
								return;
							}
							BitmapSizeDef = BMSource.Height;
							BitmapSize = BMSource.Height;

							// The stored array uses index x * BitmapSize + y, so consecutive
							// entries run down one column of the image; vScroll_ValueChanged, Save
							// and Compile read it with that same layout.
							int[] BitmapBufferInt = new int[BitmapSize * BitmapSize];
							for (int y = 0; y < BitmapSize; y++)
							    for (int x = 0; x < BitmapSize; x++)
							    {
							        Color bmc = BMSource.GetPixel(y, x);
							        RowList[senderindex].BitmapBuffer.SetPixel(y, x, bmc);
							        BitmapBufferInt[y * BitmapSize + x] = WinCEAPI.TranslatorColorToInt(bmc);
							    }

							if (AllPLCButtonListPics.ContainsKey(senderindex + vScroll.Value))
							    AllPLCButtonListPics.Remove(senderindex + vScroll.Value);

							AllPLCButtonListPics.Add(senderindex + vScroll.Value, BitmapBufferInt);
							// Only the changed panel's area is repainted; MainPanel_Paint then
							// draws the new buffer.
							MainPanel.Invalidate(new Rectangle(RowList[senderindex].BitmapPanel.Location.X, RowList[senderindex].BitmapPanel.Location.Y, RowList[senderindex].BitmapPanel.Width, RowList[senderindex].BitmapPanel.Height));
							BDel.ButtonState = VELRETORButton.tButtonState.Normal;
						}
						else
							VELRETORMessageBox.Show(parentPlcForm, "Bitmap has wrong size " +
								"New Height: " + Convert.ToString(BMSource.Height) + " does not equal previous Width: " + Convert.ToString(BitmapSize));
					}
					else
						VELRETORMessageBox.Show(parentPlcForm, "Bitmap has wrong size " +
							"New Height: " + Convert.ToString(BMSource.Height) + " does not equal previous Width: " + Convert.ToString(BitmapSize));
				}
				catch { }
				Modified = true;
			}
		}

		#region MessageNumberButtonText
		/// <summary>
		/// Combo index of the language being edited; it picks the column of each text array that is
		/// shown, typed into, imported or exported.
		/// </summary>
		private int SelIndex;
		/// <summary>
		/// Writes a user edit back into AllPLCButtonListText for the selected language. The entry
		/// index comes from the label, not from the row: "F05" drops its first character and
		/// becomes 5 − 1 = 4. "Text" does not parse, so the default NumbofBtn − 1 = 32 is kept. A
		/// new entry copies the typed text into every language.
		/// </summary>
		private void MsgI_TextChanged(object sender, EventArgs e)
		{
			if (!Scrolling && ReFreshAll)
			{
				Modified = true;
				int index = Convert.ToInt32(((TextBox)sender).Name.Split('_')[1]);
				int NumIndex = NumbofBtn - 1;
				try
				{
					NumIndex = Convert.ToInt32(RowList[index].MsgNumber.Text.Remove(0, 1)) - 1;
				}
				catch { }

				string texttosend = RowList[index].MsgI.Text;
				if (AllPLCButtonListText.ContainsKey(NumIndex))
				{
					AllPLCButtonListText[NumIndex][SelIndex] = texttosend;
				}
				else
				{
					string[] msg = new string[comboBox1.Items.Count];
					for (int i = 0; i < msg.Length; i++)
						msg[i] = texttosend;
					AllPLCButtonListText.Add(NumIndex, msg);
				}
			}
		}
		#endregion
		#region Scroll

		/// <summary>
		/// Refills every visible row for the current scroll offset: the label and single- or
		/// multi-line mode, the text in the selected language, and the buffer from the stored
		/// picture or an empty frame. The two flags keep MsgI_TextChanged from treating these
		/// assignments as user edits. It is also called after every change to the lists to redraw
		/// them.
		/// </summary>
		private void vScroll_ValueChanged(object sender, EventArgs e)
		{
			Scrolling = true;
			ReFreshAll = false;
			this.SuspendLayout();
			for (int i = 0; i < LastControlNumber; i++)
			{
				// Nastavime cisla MSG na teraz vytvorene controlls
				if ((i + 1 + vScroll.Value) < NumbofBtn)
				{
					RowList[i].MsgNumber.Text = "F" + (i + 1 + vScroll.Value).ToString().PadLeft(2, '0');
					RowList[i].MsgI.Multiline = false;
				}
				else
				{
					RowList[i].MsgNumber.Text = "Text";
					RowList[i].MsgI.Multiline = true;
				}
				//============== nastavi text ==============
				if (AllPLCButtonListText.ContainsKey(i + vScroll.Value))
					RowList[i].MsgI.Text = AllPLCButtonListText[i + vScroll.Value][SelIndex];
				else
					RowList[i].MsgI.Text = "";
				//============== nastavi text ==============
				//============== nastavi Bitmap ==============
				if (AllPLCButtonListPics.ContainsKey(i + vScroll.Value))
				{
					int[] bitmapint = AllPLCButtonListPics[i + vScroll.Value];
					int bmLen = bitmapint.Length;

					// A stored array whose length is not BitmapSize squared ends the refresh early
					// and clears every picture through delAll.
					if (BitmapSize * BitmapSize != bmLen)
					{
						VELRETORMessageBox.Show(parentPlcForm, "The resolution of the button images must not be the same!");
						delAll();
						return;
					}
					for (int k = 0; k < BitmapSize; k++)
					    for (int l = 0; l < BitmapSize; l++)
					    {
					        Color cc = WinCEAPI.TranslatorIntToColor(bitmapint[k*BitmapSize + l]);
					        RowList[i].BitmapBuffer.SetPixel(k, l, cc);
					    }
				}
				else
				{
					int[] empty = new int[BitmapSize * BitmapSize];
					for (int k = 0; k < BitmapSize; k++)
						for (int l = 0; l < BitmapSize; l++)
						{
							Color cc = System.Drawing.Color.Empty;
							// Pixels on the outer one-pixel border become black and the inside
							// takes the control's back colour, giving an empty framed square of
							// BitmapSize pixels.
							if (k == 0 || k == (BitmapSize - 1) | l == 0 || l == (BitmapSize - 1))
								cc = Color.Black;
							else
								cc = this.BackColor;
							RowList[i].BitmapBuffer.SetPixel(k, l, cc);
							empty[k * BitmapSize + l] = WinCEAPI.TranslatorColorToInt(cc);
						}
				}
				//============== nastavi Bitmap ==============
				MainPanel.Invalidate(new Rectangle(RowList[i].BitmapPanel.Location.X,
					RowList[i].BitmapPanel.Location.Y, RowList[i].BitmapPanel.Width, RowList[i].BitmapPanel.Height));
			}
			this.ResumeLayout();
			ReFreshAll = true;
			Scrolling = false;
		}

		#endregion
		#region Location and Size
		private void CHAll_Resize(object sender, EventArgs e)
		{
			SetControlLocation();
		}

		/// <summary>
		/// Releases the file dialogs and child controls and empties both lists when the window
		/// handle goes away; parentPlcForm is cleared as well.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			#region vynuluje
			parentPlcForm = null;
			if (nctOpenFileDialog1 != null)
				nctOpenFileDialog1.Dispose();
			nctOpenFileDialog1 = null;
			if (nctSaveFileDialog1 != null)
				nctSaveFileDialog1.Dispose();
			nctSaveFileDialog1 = null;
			if (AllPLCButtonListText != null)
				AllPLCButtonListText.Clear();
			if (AllPLCButtonListPics != null)
				AllPLCButtonListPics.Clear();
			if (RowList != null)
				RowList.Clear();

			if (MainPanel != null)
				MainPanel.Dispose();
			if (vScroll != null)
				vScroll.Dispose();
			if (CHMsgBitmap != null)
				CHMsgBitmap.Dispose();
			if (CHMsgI != null)
				CHMsgI.Dispose();
			if (CHNumber != null)
				CHNumber.Dispose();
			#endregion
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// The first paint performs the deferred setup: the load step adds the child controls, and
		/// OnResize then builds and places the rows, since AfterLoad is now true.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (!AfterLoad)
			{
				AfterLoad = true;
				PlcMessageView_Load(this, new EventArgs());
				OnResize(new EventArgs());
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Only runs when the size differs from ControlSize and the first paint has happened;
		/// ControlSize is updated only in that case.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (ControlSize.Width != this.Width || ControlSize.Height != this.Height)
			{
				if (AfterLoad)
				{
					if (ControlSize.Width != this.Width)
					{
						MainPanel.Width = this.ClientRectangle.Width - 25;

						vScroll.Bounds = new System.Drawing.Rectangle(this.ClientRectangle.Width - scrollsize - 1, this.ClientRectangle.Height - MainPanel.Height, scrollsize, MainPanel.Height);
					}
					if (ControlSize.Height != this.Height)
					{
						// zistime kolko plcBtn sa zmesti do controlu
						ControlNumber = ((this.ClientRectangle.Height - comboBox1.Height - 5) / (CtrlLocBmpSize +2));
						if (NumbofBtn > LastControlNumber)
						{
							vScroll.Visible = true;
							// With 7 rows this gives 33 − 7 + 9 = 35. At the default LargeChange
							// of 10 the highest reachable value is 35 − 10 + 1 = 26, so the last
							// page shows entries 26–32.
							vScroll.Maximum = NumbofBtn - LastControlNumber + 9;
							// Clamps the offset after a grow so the last page does not run past
							// the final entry.
							if (vScroll.Value > vScroll.Maximum - vScroll.LargeChange + 1)
								vScroll.Value = (vScroll.Maximum - vScroll.LargeChange + 1);
						}
						else
							vScroll.Visible = false;
						SetControlLocation();
						vScroll.Bounds = new System.Drawing.Rectangle(this.ClientRectangle.Width - scrollsize - 1, this.ClientRectangle.Height - MainPanel.Height, scrollsize, MainPanel.Height);
						// Relabels and refills rows that may have been added or shifted.
						vScroll_ValueChanged(vScroll, new EventArgs());
					}
					ControlSize = this.Size;
				}
			}

			base.OnResize(e);
		}
		/// <summary>
		/// Icon side locked in by the first accepted picture or by loading; 0 means no size is
		/// locked yet, so any accepted image may set BitmapSize.
		/// </summary>
		private int BitmapSizeDef = 0;
		/// <summary>
		/// Adds the headers, scrollbar and MainPanel to the control tree and gives the fixed widths
		/// to the toolbar buttons (100) and the header columns (60 and 250). The bitmap header
		/// takes its width from BitmapSizeDef, which is 0 before anything is loaded.
		/// </summary>
		private void PlcMessageView_Load(object sender, EventArgs e)
		{
			this.SuspendLayout();

			MainPanel.Controls.Add(CHNumber);
			MainPanel.Controls.Add(CHMsgI);
			MainPanel.Controls.Add(CHMsgBitmap);

			this.Controls.Add(vScroll);

			comboBox1.Font = Font;
			BImport.Font = Font;
			BExport.Font = Font;
			BDel.Font = Font;
			CHNumber.Font = Font;
			CHMsgI.Font = Font;
			CHMsgBitmap.Font = Font;

			this.Controls.Add(MainPanel);

			this.comboBox1.Width = 100;
			BImport.Size = new System.Drawing.Size(100, comboBox1.Height);
			BExport.Size = new System.Drawing.Size(100, comboBox1.Height);
			BDel.Size = new System.Drawing.Size(100, comboBox1.Height);
			BdelAll.Size = new System.Drawing.Size(100, comboBox1.Height);
			CHNumber.Size = new System.Drawing.Size(60, comboBox1.Height);
			CHMsgI.Size = new System.Drawing.Size(250, comboBox1.Height);
			CHMsgBitmap.Size = new Size(BitmapSizeDef, comboBox1.Height - 1);
			MainPanel.BackColor = VELRETORColors.ActiveBackColor;
			CHNumber.BackColor = VELRETORColors.ActiveBackColor;
			CHMsgI.BackColor = VELRETORColors.ActiveBackColor;
			CHMsgBitmap.BackColor = VELRETORColors.ActiveBackColor;
			comboBox1.BackColor = VELRETORColors.EditBackColor;
			if (comboBox1.Items.Contains(Language.Culture.ToString()))
				comboBox1.SelectedItem = Language.Culture.ToString();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Places MainPanel below the toolbar row and stacks the rows inside it with an even gap
		/// ctrldist. The gap splits the free height into LastControlNumber + 1 parts: a panel
		/// height of 474, a 24-pixel header and 6 rows gives (474 − 24 − 402) / 7 = 6 pixels. A
		/// negative gap puts the header at the top.
		/// </summary>
		private void SetControlLocation()
		{
			this.SuspendLayout();
			MainPanel.Height = this.ClientRectangle.Height - comboBox1.Height - 2;
			MainPanel.Location = new System.Drawing.Point(0, 1 + comboBox1.Height + 2);

			int ctrldist = (MainPanel.Height - comboBox1.Height - LastControlNumber * (CtrlLocBmpSize + 2)) / (LastControlNumber + 1);
			#region Controls
			comboBox1.Location = new System.Drawing.Point(1, 1);
			BImport.Location = new System.Drawing.Point(comboBox1.Location.X + comboBox1.Width + 10, 1);
			BExport.Location = new System.Drawing.Point(BImport.Location.X + BImport.Width + 10, 1);
			BDel.Location = new System.Drawing.Point(BExport.Location.X + BExport.Width + 10, 1);
			BdelAll.Location = new System.Drawing.Point(BDel.Location.X + BDel.Width + 10, 1);
			#endregion
			if (ctrldist < 0)
				CHNumber.Location = new Point(comboBox1.Location.X + MainPanel.AutoScrollPosition.X, 0);
			else
				CHNumber.Location = new Point(comboBox1.Location.X + MainPanel.AutoScrollPosition.X, ctrldist);

			CHMsgI.Location = new Point(CHNumber.Location.X + CHNumber.Width + 5, CHNumber.Location.Y);
			CHMsgBitmap.Location = new Point(CHMsgI.Left + CHMsgI.Width + 5, CHMsgI.Top);

			for (int i = 0; i < RowList.Count; i++)
			{
				RowList[i].MsgNumber.Size = CHNumber.Size;
				RowList[i].MsgI.Size = CHMsgI.Size;

				RowList[i].MsgNumber.Font = this.Font;
				RowList[i].MsgI.Font = this.Font;

				if (i == 0)
				{
					// The first panel sits just right of the text column, one gap below the
					// header; the label and text box are centred vertically on the 65-pixel slot.
					RowList[0].BitmapPanel.Location = new Point(CHMsgI.Location.X + CHMsgI.Width + 2, CHNumber.Location.Y + CHNumber.Height + ctrldist);
					RowList[0].MsgNumber.Location = new Point(CHNumber.Location.X, RowList[0].BitmapPanel.Location.Y + (CtrlLocBmpSize - CHNumber.Height) / 2);
					RowList[0].MsgI.Location = new Point(CHMsgI.Location.X, RowList[0].MsgNumber.Location.Y);
				}
				else
				{
					// Each later row is one slot plus one gap below the previous one.
					RowList[i].BitmapPanel.Location = new Point(RowList[i - 1].BitmapPanel.Location.X, RowList[i - 1].BitmapPanel.Location.Y + CtrlLocBmpSize + ctrldist);
					RowList[i].MsgNumber.Location = new Point(RowList[i - 1].MsgNumber.Location.X, RowList[i].BitmapPanel.Location.Y + (CtrlLocBmpSize - CHNumber.Height) / 2);
					RowList[i].MsgI.Location = new Point(RowList[i - 1].MsgI.Location.X, RowList[i].MsgNumber.Location.Y);
				}
			}
			this.ResumeLayout(false);
		}
		#endregion
		#region Import and Export
		private FileDialogOpenNew nctOpenFileDialog1;
		private FileDialogSaveNew nctSaveFileDialog1;

		/// <summary>
		/// Reads a .btn text file into the selected language. The first 32 lines fill entries 0–31
		/// in order, and all later lines are joined with CRLF into the entry after the last filled
		/// one (32 for a full file). An entry that did not exist before gets the line in every
		/// language. Scrolling resets to the top before reading.
		/// </summary>
		private void BImport_Click(object sender, EventArgs e)
		{
			nctOpenFileDialog1.Filter = CommonText.TextFilesFilterBtn;
			nctOpenFileDialog1.FileName = "";
			if (nctOpenFileDialog1.ShowDialog() == DialogResult.OK && nctOpenFileDialog1.FileName != null)
				if (VELRETORMessageBox.Show(parentPlcForm, CommonText.TextImportThisFile + "\r\n" + nctOpenFileDialog1.FileName, MSG_Language.BImport, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
				{
					using (StreamReader inFile = new StreamReader(nctOpenFileDialog1.FileName, Config.EncodingDefault, true, 512))
					{
						vScroll.Value = 0;
						string textFromFile = "";
						int i = 0;
						do
						{
							try
							{
								string text = inFile.ReadLine();
								if (i < (NumbofBtn - 1))
								{
									if (AllPLCButtonListText.ContainsKey(i))
									{
										AllPLCButtonListText[i][SelIndex] = text;
									}
									else
									{
										string[] msg = new string[comboBox1.Items.Count];
										for (int j = 0; j < msg.Length; j++)
											msg[j] = text;
										AllPLCButtonListText.Add(i, msg);
									}
									i++;
								}
								else
								{
									if (text.EndsWith("\r\n"))
									{
										textFromFile += text;
									}
									else
									{
										textFromFile += text + "\r\n";
									}
								}
							}
							catch { }
						} while (!inFile.EndOfStream);
						if (AllPLCButtonListText.ContainsKey(i))
						{
							AllPLCButtonListText[i][SelIndex] = textFromFile;
						}
						else
						{
							string[] msg = new string[comboBox1.Items.Count];
							for (int j = 0; j < msg.Length; j++)
								msg[j] = textFromFile;
							AllPLCButtonListText.Add(i, msg);
						}
						inFile.Close();
						SaveCurrentList(comboBox1.SelectedItem.ToString());
						vScroll_ValueChanged(vScroll, new EventArgs());
						Modified = true;
					}
				}

		}


		/// <summary>
		/// Writes the selected language as 33 lines in UTF-8, suggesting
		/// "Export_&lt;culture&gt;.btn" and adding ".btn" when the chosen name lacks it (the check
		/// ignores case). An empty text is replaced by the en-US text when that language exists,
		/// and a missing entry is written as "Plc01", "Plc02" and so on.
		/// </summary>
		private void BExport_Click(object sender, EventArgs e)
		{

			nctSaveFileDialog1.Filter = CommonText.TextFilesFilterBtn;
			string fileNameSelLang = "Export_";
			if (comboBox1.SelectedItem != null)
				fileNameSelLang += comboBox1.SelectedItem.ToString();
			fileNameSelLang += ".btn";
			nctSaveFileDialog1.FileName = fileNameSelLang;
			if (nctSaveFileDialog1.ShowDialog() == DialogResult.OK && nctSaveFileDialog1.FileName != null)
			{
				try
				{
					// Whether the file already existed is recorded before writing and passed to
					// the file-modified event.
					bool existModify = new FileInfo(nctSaveFileDialog1.FileName).Exists;
					if ((nctSaveFileDialog1.FileName.Length < 4) || (nctSaveFileDialog1.FileName.Substring(nctSaveFileDialog1.FileName.Length - 4).ToLower() != (".btn".ToLower())))
					{
						nctSaveFileDialog1.FileName = nctSaveFileDialog1.FileName + ".btn";
					}
					using (StreamWriter f1 = new StreamWriter(nctSaveFileDialog1.FileName, false, Encoding.UTF8, 512))
					{
						for (int i = 0; i < NumbofBtn; i++)
						{
							if (AllPLCButtonListText.ContainsKey(i))
							{
								if ((AllPLCButtonListText[i][SelIndex].Length == 0) && (indexDefUS != -1))
									f1.WriteLine(AllPLCButtonListText[i][indexDefUS]);
								else
									f1.WriteLine(AllPLCButtonListText[i][SelIndex]);
							}
							else
								f1.WriteLine("Plc" + (i + 1).ToString().PadLeft(2, '0'));
						}
						f1.Close();
						VELRETOREventClass.EventFileModifiedFire(nctSaveFileDialog1.FileName, existModify);
					}
				}
				catch (Exception ex)
				{
					VELRETORMessageBox.Show(this.Bounds, ex.Message);
				}
			}
		}

		#endregion
		#region Compile, save, open etc..

		/// <summary>
		/// SelIndex must change before the refresh, so the rows show the newly chosen language's
		/// column; the old language name is stored only after the switch.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			SelIndex = comboBox1.SelectedIndex;
			if (SelectedLanguage != "")
				SaveCurrentList(SelectedLanguage);
			CopyToOriginalList();
			if (AfterLoad)
				vScroll_ValueChanged(vScroll, new EventArgs());
			SelectedLanguage = comboBox1.SelectedItem.ToString();
		}

		public void SetFatherForm(TouchForm iFatherForm)
		{
			parentPlcForm = iFatherForm;
		}

		#region Language set
		/// <summary>
		/// Outside Windows CE every assignment is applied; on CE only a change of name, size or
		/// style is. An applied font restyles the fixed controls and resets ControlSize, which
		/// forces a full relayout.
		/// </summary>
		public override System.Drawing.Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				if (!Config.GetPlatformCE ||
					this.Font.Name != value.Name ||
					this.Font.Size != value.Size ||
					this.Font.Style != value.Style
					)
				{
					base.Font = value;
					SetStaticControlFont();
					ControlSize = new System.Drawing.Size(1, 1);
					OnResize(new EventArgs());
				}
			}
		}

		private void SetStaticControlFont()
		{
			this.comboBox1.Font = this.Font;
			this.BImport.Font = this.Font;
			this.BExport.Font = this.Font;
			this.BDel.Font = this.Font;
			this.CHNumber.Font = this.Font;
			this.CHMsgI.Font = this.Font;
			this.CHMsgBitmap.Font = this.Font;
		}

		/// <summary>
		/// The language combo stays usable even when editing is disabled; row bitmap panels are not
		/// touched, since the click handlers check EditDisabled themselves.
		/// </summary>
		public void SetEditDisabled(bool iDisable)
		{
			this.comboBox1.Enabled = true;
			this.BImport.Enabled = !iDisable;
			this.BExport.Enabled = !iDisable;
			this.BDel.Enabled = !iDisable;
			this.BdelAll.Enabled = !iDisable;
			this.CHNumber.Enabled = !iDisable;
			this.CHMsgI.Enabled = !iDisable;
			this.CHMsgBitmap.Enabled = !iDisable;

			for (int i = 0; i < RowList.Count; i++)
			{
				RowList[i].MsgNumber.Enabled = !iDisable;
				RowList[i].MsgI.Enabled = !iDisable;
			}
		}

		/// <summary>
		/// Drops all texts and pictures and refreshes the rows to empty text boxes and framed
		/// squares.
		/// </summary>
		public void Clear()
		{
			if (AllPLCButtonListText.Count > 0)
				AllPLCButtonListText.Clear();
			AllPLCButtonListText = new SortedList<int, string[]>();
			AllPLCButtonListPics = new SortedList<int, int[]>();
			vScroll_ValueChanged(vScroll, new EventArgs());
		}

		public void SetCallBack(PlcMessageView.ClassCallback callback)
		{
			CallBack = callback;
		}

		/// <summary>
		/// Moves one entry per wheel event: a negative Delta scrolls down, any other value scrolls
		/// up. The target is clamped to Minimum and to Maximum − LargeChange + 1, the highest value
		/// the scrollbar can reach by itself. Assigning Value raises ValueChanged, which redraws
		/// the rows.
		/// </summary>
		public void ScrollWheel(Int32 Clicks, Int32 Delta)
		{
			if (vScroll == null)
				return;
			Int32 tempvalue = vScroll.Value;
			if (Delta < 0)
				tempvalue += 1;
			else
				tempvalue -= 1;

			if (tempvalue > (vScroll.Maximum - (vScroll.LargeChange - 1)))
				tempvalue = vScroll.Maximum - (vScroll.LargeChange - 1);
			if (tempvalue < vScroll.Minimum)
				tempvalue = vScroll.Minimum;
			vScroll.Value = tempvalue;
		}

		#endregion
		#region LanguageBinaryFile

		/// <summary>
		/// Replaces both lists from the stream after the base class has read its own part. Version
		/// 17 holds four fixed language blocks. Versions 18–23 hold named language blocks. Version
		/// 24 and later add pictures after the texts. Other versions leave the lists empty. In
		/// every branch, a truncated stream rethrows EndOfStreamException, while other read errors
		/// are swallowed and reading continues.
		/// </summary>
		public override void Open(BinaryReader br, int fileVersion)
		{
			Clear();
			base.Open(br, fileVersion);

			if (fileVersion == 17)
			{
				SaveCurrentList();
				// Plc texty
				AllPLCButtonListText.Clear();
				

				// Blocks come in the fixed order en-US, de-DE, hu-HU, sk-SK. A language missing
				// from the combo is still read through, but its texts are dropped, and new entries
				// get empty strings for every language.
				for (int j = 0; j < 4; j++)
				{
					vScroll.Value = 0;
					int Selectindex = -1;
					string selectedLanguage = "en-US";
					if (j == 1)
						selectedLanguage = "de-DE";
					if (j == 2)
						selectedLanguage = "hu-HU";
					if (j == 3)
						selectedLanguage = "sk-SK";
					for (int i = 0; i < comboBox1.Items.Count; i++)
					{
						if (comboBox1.Items[i].ToString() == selectedLanguage)
						{
							Selectindex = i;
							break;
						}
					}
					string textFromFile = "";
					string text = "";
					int n = 0;
					do
					{
						try
						{
							text = br.ReadString();

							if (n < (NumbofBtn - 1))
							{
								if (AllPLCButtonListText.ContainsKey(n))
								{
									if(Selectindex!=-1)
										AllPLCButtonListText[n][Selectindex] = text;
								}
								else
								{
									string[] msg = new string[comboBox1.Items.Count];
									for (int i = 0; i < msg.Length; i++)
										msg[i] = "";

									if (Selectindex != -1)
										msg[Selectindex] = text;
									AllPLCButtonListText.Add(n, msg);
								}
								n++;
							}
							else
							{
								// Everything after the 32 numbered texts and up to the
								// "EndErrorText" marker is joined with CRLF into one text for the
								// entry that follows them.
								if (text != "EndErrorText")
								{
									if (text.EndsWith("\r\n"))
									{
										textFromFile += text;
									}
									else
									{
										textFromFile += text + "\r\n";
									}
								}
							}
						}
						catch (EndOfStreamException) { throw; }
						catch { }
					} while (text != "EndErrorText");
					if (AllPLCButtonListText.ContainsKey(n))
					{
						if(Selectindex!=-1)
							AllPLCButtonListText[n][Selectindex] = textFromFile;
					}
					else
					{
						string[] msg = new string[comboBox1.Items.Count];
						for (int i = 0; i < msg.Length; i++)
							msg[i] = "";

						if (Selectindex != -1)
							msg[Selectindex] = textFromFile;
						AllPLCButtonListText.Add(n, msg);
					}
				}
				CopyToOriginalList();
				vScroll_ValueChanged(vScroll, new EventArgs());
			}

			if (fileVersion > 17 && fileVersion < 24)
			{
				string text = "";
				SaveCurrentList();

				AllPLCButtonListText.Clear();

				do
				{
					text = "";
					vScroll.Value = 0;
					string textFromFile = "";
					int n = -1;
					int Selindex = -1;
					string lang = "";
					do
					{
						try
						{
							text = br.ReadString();
							// The first string of each block names its language; "en-GB" is stored
							// under "en-US". Setting n to 0 here, rather than incrementing it,
							// means the name itself is not counted as a button text.
							if (n < 0)
							{
								lang = text;
								if (lang == "en-GB")
									lang = "en-US";
								Selindex = -1;
								for (int i = 0; i < comboBox1.Items.Count; i++)
								{
									if (comboBox1.Items[i].ToString() == lang)
									{
										Selindex = i;
										break;
									}
								}
								n = 0;
							}
							else if (n < (NumbofBtn - 1))
							{
								if (AllPLCButtonListText.ContainsKey(n))
								{
									if (Selindex != -1)
										AllPLCButtonListText[n][Selindex] = text;
								}
								else
								{
									string[] msg = new string[comboBox1.Items.Count];
									for (int i = 0; i < msg.Length; i++)
										msg[i] = "";
									if (Selindex != -1)
										msg[Selindex] = text;
									AllPLCButtonListText.Add(n, msg);
								}
								n++;
							}
							else
							if (text != "EndLanguageButtonText")
							{
								if (text.EndsWith("\r\n"))
								{
									textFromFile += text;
								}
								else
								{
									textFromFile += text + "\r\n";
								}
							}
						}
						catch (EndOfStreamException) { throw; }
						catch { }
					} while (text != "EndLanguageButtonText" && text != "EndAllButtonText");
					// Only a block closed with "EndLanguageButtonText" stores its trailing text;
					// the outer loop ends at "EndAllButtonText". A new entry here takes the
					// trailing text in every language, unlike the numbered entries, which get
					// empty strings.
					if (text == "EndLanguageButtonText")
					{
						string[] msg = new string[comboBox1.Items.Count];
						for (int i = 0; i < msg.Length; i++)
							msg[i] = textFromFile;
						if (AllPLCButtonListText.ContainsKey(n))
						{
							if (Selindex != -1)
								AllPLCButtonListText[n][Selindex] = textFromFile;
						}
						else
							AllPLCButtonListText.Add(n, msg);
					}
				} while (text != "EndAllButtonText");

				CopyToOriginalList();
				vScroll_ValueChanged(vScroll, new EventArgs());
			}

			if (fileVersion >= 24)
			{
				string text = "";
				SaveCurrentList();
				string language=""; // do akeho jazyka to hadze
				AllPLCButtonListText.Clear();
				do
				{
					text = "";
					vScroll.Value = 0;
					string textFromFile = "";
					int n = -1;// pocet MSG
					int indexlanguage = -1;
					BitmapSize = 0;
					BitmapSizeDef = 0;
					// prvy while je z textami
					do
					{
						try
						{
							text = br.ReadString();
							// The block end marker is checked before anything is stored, so it is
							// never saved as a text.
							if (text == "EndLanguageButtonText")
								break;
							// At n = −1 the string is the language name; n is then incremented
							// past it, and neither storing branch below matches it.
							if (n < 0)
							{
								// Ak nastane n (pocet) menej ako 0 tak z prveho text nacitame aky jazyk to je
								language = text;
								indexlanguage = -1;
								for (int i = 0; i < comboBox1.Items.Count; i++)
								{
									if (comboBox1.Items[i].ToString() == language)
									{ indexlanguage = i; break; }
								}
							}

							#region Ak je text pre PLC button 1-32 -- NumbofBtn - 1 je 32
							// nastane ked je pocet (n) menej ako 32
							if (n < (NumbofBtn - 1) && n >= 0)
							{
								if (AllPLCButtonListText.ContainsKey(n))
								{
									if (indexlanguage != -1)
										AllPLCButtonListText[n][indexlanguage] = text;
								}
								else
								{
									string[] msg = new string[comboBox1.Items.Count];
									for (int i = 0; i < msg.Length; i++)
										msg[i] = "";
									if (indexlanguage != -1)
										msg[indexlanguage] = text;
									AllPLCButtonListText.Add(n, msg);
								}
							}
							#endregion
							#region Ak je text pre Error text
							// nastane zenacitaju sa prebytocne texty
							if (n >= (NumbofBtn - 1))
							{
								if (text.EndsWith("\r\n"))
								{
									textFromFile += text;
								}
								else
								{
									textFromFile += text + "\r\n";
								}
							}
							#endregion
							n++;
						}
						catch (EndOfStreamException) { throw; }
						catch (Exception ex) { ex.ToString(); }
					} while (text != "EndLanguageButtonText" && text != "EndAllButtonText");
					// The joined trailing text goes into the last entry (32). When the final
					// "EndAllButtonText" is read as a language name, indexlanguage stays −1 and
					// this step changes nothing for an existing entry.
					if (AllPLCButtonListText.ContainsKey(NumbofBtn - 1))
					{
						if (indexlanguage != -1)
							AllPLCButtonListText[NumbofBtn - 1][indexlanguage] = textFromFile;
					}
					else
					{
						string[] msg1 = new string[comboBox1.Items.Count];
						for (int i = 0; i < msg1.Length; i++)
							msg1[i] = "";
						if (indexlanguage != -1)
							msg1[indexlanguage] = textFromFile;
						AllPLCButtonListText.Add(NumbofBtn-1, msg1);
					}
					if (text == "EndLanguageButtonText")
					{
						if (AllPLCButtonListText.ContainsKey(32))
						{
							if (indexlanguage != -1)
								AllPLCButtonListText[NumbofBtn - 1][indexlanguage] = textFromFile;
						}
						else
						{
							string[] msg1 = new string[comboBox1.Items.Count];
							for (int i = 0; i < msg1.Length; i++)
								msg1[i] = "";
							if (indexlanguage != -1)
								msg1[indexlanguage] = textFromFile;
							AllPLCButtonListText.Add(NumbofBtn - 1, msg1);
						}
					}
				} while (text != "EndAllButtonText");
				language = "";
				CopyToOriginalList();
				#region Nacitanie obrazkov
				// Before version 32 the picture part holds one size followed by exactly 32 pixel
				// arrays. Version 32 and later write a count, a size, and then per entry either
				// "BMPDef" (no picture) or "BMP" followed by its pixels, as Save writes them.
				if (fileVersion < 32)
				{
					BitmapSize = ReadBitmapSize(br);
					BitmapSizeDef = BitmapSize;
					for (int j = 0; j < (NumbofBtn - 1); j++)
					{
						int[] bitmaptoread = new int[BitmapSize * BitmapSize];
						// An array in which every value equals 16777215 is treated as having no
						// picture and is not stored.
						bool bwsame = true;
						for (int i = 0; i < bitmaptoread.Length; i++)
						{
							bitmaptoread[i] = br.ReadInt32();
							if (bitmaptoread[i] != 16777215)
								bwsame = false;
						}

						if (AllPLCButtonListPics.ContainsKey(j))
							AllPLCButtonListPics.Remove(j);
						if (!bwsame)
							AllPLCButtonListPics.Add(j, bitmaptoread);

					}

				}
				else
				{
					int numberofbitmap = br.ReadInt32();

					BitmapSize = ReadBitmapSize(br);
					BitmapSizeDef = BitmapSize;
					for (int j = 0; j < numberofbitmap; j++)
					{

						int[] bitmaptoread = null;
						string bitmapString = br.ReadString();
						if (bitmapString == "BMPDef" && AllPLCButtonListPics.ContainsKey(j))
							AllPLCButtonListPics.Remove(j);

						if (bitmapString == "BMP")// Bitmap pre MSG
						{
							bool bwsame = true;
							bitmaptoread = new int[BitmapSize * BitmapSize];
							for (int i = 0; i < bitmaptoread.Length; i++)
							{
								bitmaptoread[i] = br.ReadInt32();
								if (bitmaptoread[i] != 16777215)
									bwsame = false;
							}

							if (AllPLCButtonListPics.ContainsKey(j))
							{
								AllPLCButtonListPics.Remove(j);
							}
							if (!bwsame)
							{
								AllPLCButtonListPics.Add(j, bitmaptoread);
							}

						}
					}
				}
				// Reads the closing string that Save writes as "EndAllButtonPics".
				string readt = br.ReadString();// end
				#endregion
				vScroll_ValueChanged(vScroll, new EventArgs());
			}
		}

		#endregion
		#region Helper methods
		/// <summary>
		/// Reads the icon side and accepts only 0–65, so no array built from it can exceed 65 × 65
		/// = 4225 entries; any other value throws InvalidDataException.
		/// </summary>
		private int ReadBitmapSize(BinaryReader br)
		{
			int size = br.ReadInt32();
			if (size < 0 || size > CtrlLocBmpSize)
				throw new InvalidDataException("Invalid button bitmap size: " + size.ToString());
			return size;
		}

		/// <summary>
		/// Copies keys 0–32 from one list into another after clearing the target; values are
		/// shared, not cloned.
		/// </summary>
		private void ListCopyText(SortedList<int, string> FromList, SortedList<int, string> ToList)
		{
			ToList.Clear();
			for (int i = 0; i < NumbofBtn; i++)
				if (FromList.ContainsKey(i))
					ToList.Add(i, FromList[i]);
		}

		private void ListCopyPics(SortedList<int, int[]> FromList, SortedList<int, int[]> ToList)
		{
			ToList.Clear();
			for (int i = 0; i < NumbofBtn; i++)
				if (FromList.ContainsKey(i))
					ToList.Add(i, FromList[i]);
		}
		#endregion

		/// <summary>
		/// Writes one "&lt;name&gt;.&lt;culture&gt;.btn" file per combo language and one
		/// "&lt;name&gt;.PLCnn.bmp" per entry. A trailing ".plc" is stripped first, so "proj.plc"
		/// gives "proj.en-US.btn" and "proj.PLC00.bmp". Text fallbacks match BExport, and a failed
		/// language file shows a message before moving on to the next. pBar.Value rises by 2 per
		/// entry, 66 in total, so its Maximum must allow that.
		/// </summary>
		public void Compile(string fileName, ProgressBar pBar)
		{
            // Only the last three characters are compared, ignoring case, but four are removed, on
            // the assumption that a dot precedes "plc".
            if (fileName.Length > 4 && fileName.Substring(fileName.Length - 3, 3).ToLower() == "plc")
                fileName = fileName.Remove(fileName.Length - 4, 4);
		    FileInfo fi = new FileInfo(fileName + ".plc");
			DirectoryInfo di = fi.Directory;
			SaveCurrentList();

            StreamWriter outputFile = null;
			for (int l = 0; l < comboBox1.Items.Count; l++)
			{
				try
				{
					bool existModify = new FileInfo(fileName + "." + comboBox1.Items[l].ToString() + ".btn").Exists;
					outputFile = new StreamWriter(fileName + "." + comboBox1.Items[l].ToString() + ".btn", false, Encoding.UTF8, 512);
					for (int i = 0; i < NumbofBtn; i++)
					{
						if (AllPLCButtonListText.ContainsKey(i))
						{
							if ((AllPLCButtonListText[i][l].Length == 0) && (indexDefUS!=-1))
								outputFile.WriteLine(AllPLCButtonListText[i][indexDefUS]);
							else
								outputFile.WriteLine(AllPLCButtonListText[i][l]);
						}
						else
							outputFile.WriteLine("Plc" + (i + 1).ToString().PadLeft(2, '0'));
					}
					outputFile.Close();
					VELRETOREventClass.EventFileModifiedFire(fileName + "." + comboBox1.Items[l].ToString() + ".btn", existModify);
				}
				catch (Exception e)
				{
					VELRETORMessageBox.Show(this.Bounds, e.Message);
				}
			}
			CopyToOriginalList();
			int sdf = 1;
			if (!di.Exists)
				di.Create();
			for (int i = 0; i < NumbofBtn; i++)
			{
				if (AllPLCButtonListPics.ContainsKey(i))
				{
					int[] int1 = AllPLCButtonListPics[i];
					Bitmap tbMap = null;
                    // Twice as wide as tall: the right half holds the icon and the left half a
                    // second view of it.
                    tbMap = new Bitmap(BitmapSize * 2, BitmapSize);
					bool colored = false;
					for (int x = 0; x < BitmapSize; x++)
					    for (int y = 0; y < BitmapSize; y++)
					    {
					        Color cc = WinCEAPI.TranslatorIntToColor(int1[x*BitmapSize + y]);
					        // Pixels that convert to white are left unset in both halves. For the
					        // others, the right half gets the colour, and the left half gets white
					        // where the value equals the first array entry and the colour
					        // elsewhere.
					        if (cc != Color.White)
					        {
					            colored = true;
					            tbMap.SetPixel(BitmapSize + x, y, cc);
					            if (int1[x*BitmapSize + y] == int1[0])
					                tbMap.SetPixel(x, y, Color.White);
					            else
					                tbMap.SetPixel(x, y, cc);
					        }
					    }
					pBar.Value += sdf;
				    string sfileName = fileName + ".PLC" + i.ToString().PadLeft(2, '0') + ".bmp";
                    // An icon with no non-white pixel produces no file, and an older file of that
                    // name is deleted, with its read-only flag cleared first so the delete can
                    // succeed.
                    if (colored)
                        tbMap.Save(sfileName, ImageFormat.Bmp);
                    // ak je vsetko biele tak dany bmp subor zmaze
                    else if (File.Exists(sfileName))
                    {
                        var x = new FileInfo(sfileName);
                        if ((x.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            x.Attributes ^= FileAttributes.ReadOnly;
                        File.Delete(sfileName);
                    }
				}
                // Ak neexistuje v danom zozname Tlacitka ktore maju null v zozname tak bude odmazavat file ktory existuje
			    else
                {
                    // Entries without a picture also delete any leftover .bmp of theirs.
                    pBar.Value += sdf;
                    var sfileName = fileName + ".PLC" + i.ToString().PadLeft(2, '0') + ".bmp";
                    if (File.Exists(sfileName))
                    {
                        var x = new FileInfo(sfileName);
                        if ((x.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            x.Attributes ^= FileAttributes.ReadOnly;
                        File.Delete(sfileName);
                    }
                }
				pBar.Value += sdf;
			}

		}


		/// <summary>
		/// Writes the layout that Open reads for version 32 and later. Each combo language is
		/// written as its name, 33 texts (missing entries as "PlcNN") and "EndLanguageButtonText",
		/// and all are closed by "EndAllButtonText". The text blocks are followed by the picture
		/// count 32, BitmapSize, per entry "BMPDef" or "BMP" plus BitmapSize² integers, and
		/// "EndAllButtonPics". The fileName argument is only trimmed here; nothing is written to
		/// it.
		/// </summary>
		public void Save(BinaryWriter bw, string fileName)
		{
            if (fileName.Length > 4 && fileName.Substring(fileName.Length - 3, 3).ToLower() == "plc")
                fileName = fileName.Remove(fileName.Length - 4, 4);
			SaveCurrentList();
			// Errortexty
			for (int i = 0; i < comboBox1.Items.Count; i++)
			{
				bw.Write(comboBox1.Items[i].ToString());
				for (int j = 0; j < NumbofBtn; j++)
				{
					if (AllPLCButtonListText.ContainsKey(j))
						bw.Write(AllPLCButtonListText[j][i]);
					else
						bw.Write("Plc" + (j + 1).ToString().PadLeft(2, '0'));
				}
				bw.Write("EndLanguageButtonText");
			}
			bw.Write("EndAllButtonText");
            
            bw.Write((int)(NumbofBtn - 1));
			bw.Write(BitmapSize);
			// Only entries 0–31 get pictures written; entry 32 has none in the stream.
			for (int i = 0; i < (NumbofBtn-1); i++)
			{
				if (!AllPLCButtonListPics.ContainsKey(i))
				{
					bw.Write("BMPDef");
					continue;
				}
				bw.Write("BMP");

				for (int k = 0; k < (BitmapSize*BitmapSize); k++)
				{
					if (AllPLCButtonListPics.ContainsKey(i))
						bw.Write(AllPLCButtonListPics[i][k]);
					else
						bw.Write(WinCEAPI.TranslatorColorToInt(Color.White));

				}
			}
			bw.Write("EndAllButtonPics");
			CopyToOriginalList();

		}

		private void CopyToOriginalList()
		{
		}

		private void SaveCurrentList()
		{
			if (comboBox1 != null)
				if (comboBox1.SelectedItem != null)
					SaveCurrentList(comboBox1.SelectedItem.ToString());
		}

		private void SaveCurrentList(string LanguageString)
		{
		}

		#endregion
		public void Compare(PlcButtons s)
		{

		}

		#region components
		private System.ComponentModel.IContainer components;
		private VELRETORButton BImport;
		private VELRETORButton BExport;
		public System.Windows.Forms.ComboBox comboBox1;
		private VELRETORButton BDel;
		/// <summary>
		/// Creates the toolbar buttons, language combo and file dialogs and wires their click and
		/// selection handlers; the dialogs belong to components, so Dispose releases them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlcButtons));
			this.BImport = new TelmeDor.VELRETORButton();
			this.BExport = new TelmeDor.VELRETORButton();
			this.BDel = new TelmeDor.VELRETORButton();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.BdelAll = new TelmeDor.VELRETORButton();
			this.nctSaveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
			this.nctOpenFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
			this.SuspendLayout();
			//
			// BImport
			//
			resources.ApplyResources(this.BImport, "BImport");
			this.BImport.BorderColor = System.Drawing.SystemColors.GrayText;
			this.BImport.BorderRounded = true;
			this.BImport.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.BottomLine;
			this.BImport.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			this.BImport.CaptureFocus = true;
			this.BImport.EnableBeepByDown = false;
			this.BImport.EnableStay = false;
			this.BImport.GlyphImage = null;
			this.BImport.ImageChangeClick = true;
			this.BImport.ImageChecked = false;
			this.BImport.ImageFromTwoBitmap = false;
			this.BImport.ImageMiddle = false;
			this.BImport.ImageNextText = false;
			this.BImport.ImageTransparent = false;
			this.BImport.ImageZoomFit = false;
			this.BImport.Inactiv = false;
			this.BImport.InactivVisible = false;
			this.BImport.Multiline = false;
			this.BImport.Name = "BImport";
			this.BImport.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.BImport.VisibleFocus = true;
			this.BImport.Click += new System.EventHandler(this.BImport_Click);
			//
			// BExport
			//
			resources.ApplyResources(this.BExport, "BExport");
			this.BExport.BorderColor = System.Drawing.SystemColors.GrayText;
			this.BExport.BorderRounded = true;
			this.BExport.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.BottomLine;
			this.BExport.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			this.BExport.CaptureFocus = true;
			this.BExport.EnableBeepByDown = false;
			this.BExport.EnableStay = false;
			this.BExport.GlyphImage = null;
			this.BExport.ImageChangeClick = true;
			this.BExport.ImageChecked = false;
			this.BExport.ImageFromTwoBitmap = false;
			this.BExport.ImageMiddle = false;
			this.BExport.ImageNextText = false;
			this.BExport.ImageTransparent = false;
			this.BExport.ImageZoomFit = false;
			this.BExport.Inactiv = false;
			this.BExport.InactivVisible = false;
			this.BExport.Multiline = false;
			this.BExport.Name = "BExport";
			this.BExport.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.BExport.VisibleFocus = true;
			this.BExport.Click += new System.EventHandler(this.BExport_Click);
			//
			// BDel
			//
			resources.ApplyResources(this.BDel, "BDel");
			this.BDel.BorderColor = System.Drawing.SystemColors.GrayText;
			this.BDel.BorderRounded = true;
			this.BDel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.BottomLine;
			this.BDel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			this.BDel.CaptureFocus = true;
			this.BDel.EnableBeepByDown = false;
			this.BDel.EnableStay = false;
			this.BDel.GlyphImage = null;
			this.BDel.ImageChangeClick = true;
			this.BDel.ImageChecked = false;
			this.BDel.ImageFromTwoBitmap = false;
			this.BDel.ImageMiddle = false;
			this.BDel.ImageNextText = false;
			this.BDel.ImageTransparent = false;
			this.BDel.ImageZoomFit = false;
			this.BDel.Inactiv = false;
			this.BDel.InactivVisible = false;
			this.BDel.Multiline = false;
			this.BDel.Name = "BDel";
			this.BDel.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.BDel.VisibleFocus = true;
			this.BDel.Click += new System.EventHandler(this.BDel_Click);
			//
			// comboBox1
			//
			resources.ApplyResources(this.comboBox1, "comboBox1");
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			//
			// BdelAll
			//
			resources.ApplyResources(this.BdelAll, "BdelAll");
			this.BdelAll.BorderColor = System.Drawing.SystemColors.GrayText;
			this.BdelAll.BorderRounded = true;
			this.BdelAll.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.BottomLine;
			this.BdelAll.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			this.BdelAll.CaptureFocus = true;
			this.BdelAll.EnableBeepByDown = false;
			this.BdelAll.EnableStay = false;
			this.BdelAll.GlyphImage = null;
			this.BdelAll.ImageChangeClick = true;
			this.BdelAll.ImageChecked = false;
			this.BdelAll.ImageFromTwoBitmap = false;
			this.BdelAll.ImageMiddle = false;
			this.BdelAll.ImageNextText = false;
			this.BdelAll.ImageTransparent = false;
			this.BdelAll.ImageZoomFit = false;
			this.BdelAll.Inactiv = false;
			this.BdelAll.InactivVisible = false;
			this.BdelAll.Multiline = false;
			this.BdelAll.Name = "BdelAll";
			this.BdelAll.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.BdelAll.VisibleFocus = true;
			this.BdelAll.Click += new System.EventHandler(this.BdelAll_Click);
			//
			// nctSaveFileDialog1
			//
			this.nctSaveFileDialog1.FileName = "";
			this.nctSaveFileDialog1.Filter = "";
			this.nctSaveFileDialog1.FilterIndex = 1;
			this.nctSaveFileDialog1.InitialDirectory = "";
			//
			// nctOpenFileDialog1
			//
			this.nctOpenFileDialog1.FileName = "";
			this.nctOpenFileDialog1.Filter = "";
			this.nctOpenFileDialog1.FilterIndex = 1;
			this.nctOpenFileDialog1.InitialDirectory = "";
			//
			// PlcButtons
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.BdelAll);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.BDel);
			this.Controls.Add(this.BExport);
			this.Controls.Add(this.BImport);
			this.Name = "PlcButtons";
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Disposes the designer-owned components, including the file dialogs, before the base
		/// control cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private VELRETORButton BdelAll;
		#endregion
	}
}
