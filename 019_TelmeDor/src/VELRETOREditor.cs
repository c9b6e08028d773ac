using AlnoTo.Common;
using AlnoTo.Parameters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace TelmeDor
{
	public class VELRETOREditor : UserControl
	{
		public delegate void EventSelChangedDelegate(Control sender, int value, bool bymouse);

		public delegate string MacroEditorDelagate(string iInputString, string iUrl);

		private enum OKCancelOther : int
		{
			OK = 0,
			Cancel,
			Skip,
			Next,
			Home,
			Other,
			Index
		}

		public delegate string delTurningCycleDlg(int code, string iInput);

		private enum eGState : int
		{
			None = 0,
			G,
			Number
		}

		public static bool CaseSensitive;

		private WinCEAPI.SCROLLINFO si = default(WinCEAPI.SCROLLINFO);

		private Timer timerRefr;

		private Panel panelProgress;

		private Label labelProgress;

		public int ReplaceNr;

		private bool fbreakRepl;

		private bool bClickWrite;

		private bool bClickChange;

		private int widthEX;

		private int widthSX;

		private int measM1;

		private int measM2;

		private int measM3;

		private int measDif;

		private Stream stream;

		private string LastPage;

		private int LastWidth;

		private int initStartPos;

		private bool bneedrefresh = true;

		private bool bAutoNr;

		private int oldWidth;

		private int oldHeight;

		private int iHeight;

		private int iColNumber;

		private bool bFirst;

		private bool bModified;

		private Font viewFont;

		private bool fWizardExists;

		private EventSelChangedDelegate _eSel;

		private bool fWizardOn;

		private bool fScriptErrorSupressed;

		private int numberp;

		private bool fDoubleClick;

		public int count;

		private eGState gState;

		private int number;

		private int numbersign;

		private bool signstate;

		private int sign;

		private char KeyChar;

		private bool fWebBarOn;

		private IContainer components;

		private NumericTextBox textBox;

		private WebBrowser macroEditor;

		private Panel geryPanel;

		private TouchSplitter splitter;

		private SolidBrush brushText = new SolidBrush(Color.Black);

		private bool bInsert = true;

		private StringFormat sFormat = new StringFormat();

		private bool fWizardAutSize = true;

		private int[] gGroupAssign = new int[100];

		private int[] mGroupAssign = new int[100];

		private string[] gValue = new string[100];

		private string[] mValue = new string[100];

		private string currentCycle = string.Empty;

		private List<int> gCodes = new List<int>();

		private List<int> gCodesSign = new List<int>();

		private event EventHandler _eTextChanged;

		public event EventHandler EventTextChanged
		{
			add { _eTextChanged += value; }
			remove { _eTextChanged -= value; }
		}

		private void FireTextChanged()
		{
			if (_eTextChanged != null)
			{
				_eTextChanged(this, new EventArgs());
			}
		}

		private event EventHandler _eClickStatus;

		public event EventHandler EventClickStatus
		{
			add { _eClickStatus += value; }
			remove { _eClickStatus -= value; }
		}

		private void FireClickStatus()
		{
			if (_eClickStatus != null)
			{
				_eClickStatus(this, new EventArgs());
			}
		}

		private event EventHandler _eReplaceAbort;

		public event EventHandler EventReplaceAbort
		{
			add { _eReplaceAbort += value; }
			remove { _eReplaceAbort -= value; }
		}

		public bool WizardExits
		{
			get
			{
				return fWizardExists;
			}
		}

		public VELRETOREditor()
		{
			bFirst = true;
			InitializeComponent();
			this.viewFont = new Font("Arial", 10f, Config.FontStyleText);
			this.textBox.Font = new Font(Config.FontNameForm, 13f, Config.FontStyleText);
			this.textBox.HideSelection = false;
			this.textBox.AcceptsTab = true;
			this.textBox.Location = new Point(0, 0);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.sFormat.Alignment = StringAlignment.Far;
			this.textBox.Multiline = true;
			this.brushText.Color = this.ForeColor;
			this.textBox.WordWrap = false;
			this.textBox.MaxLength = 2147483647;
			this.textBox.ScrollBars = ScrollBars.Both;
			this.textBox.SelectionTextChanged += new NumericTextBox.EventSelChangedDelegate(this.textBox_SelectionTextChanged);
			this.macroEditor.GotFocus += new EventHandler(MacroEditor_GotFocus);
			this.si.cbSize = Marshal.SizeOf<WinCEAPI.SCROLLINFO>(this.si);
			Graphics graphics = this.CreateGraphics();
			this.iHeight = Convert.ToInt32(graphics.MeasureString("W", this.viewFont).Height);
			try
			{
				this.measM1 = Convert.ToInt32(graphics.MeasureString("| " + ResourceDirectory.EditorModified + " ", this.viewFont).Width);
				this.measM2 = Convert.ToInt32(graphics.MeasureString("| " + ResourceDirectory.EditorInsert + " ", this.viewFont).Width);
				this.measM3 = Convert.ToInt32(graphics.MeasureString("| " + ResourceDirectory.EditorOverwrite + " ", this.viewFont).Width);
				this.measDif = Convert.ToInt32(graphics.MeasureString("|", this.viewFont).Width);
				if (ResourceDirectory.EditorOverwrite.Length < 5)
				{
					this.measM3 += this.measDif / 2;
				}
			}
			catch
			{
			}
			graphics.Dispose();
			this.iHeight += 4;
			this.textBox.TextChanged += new EventHandler(textBox_TextChanged);
			this.geryPanel.Size = new Size(this.Width, this.Height - this.iHeight);
			this.textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
			this.textBox.KeyUp += new KeyEventHandler(textBox_KeyUp);
			this.textBox.KeyPress += new KeyPressEventHandler(textBox_KeyPress);
			this.textBox.MouseDown += new MouseEventHandler(textBox_MouseDown);
			this.textBox.MouseUp += new MouseEventHandler(textBox_MouseUp);
			this.textBox.DoubleClick += new EventHandler(TextBox_DoubleClick);
			string text = "";
			this.fWizardExists = true;
			bool flag = false;
			string text2 = "";
			try
			{
				if (File.Exists(Config.PathHelpHTM + "WizardCodes.ini"))
				{
					using (StreamReader streamReader = new StreamReader(Config.PathHelpHTM + "WizardCodes.ini"))
					{
						while ((text = streamReader.ReadLine()) != null)
						{
							if (text.Length > 0 && !text.StartsWith("//", StringComparison.Ordinal))
							{
								int num = 0;
								int item = 0;
								flag = false;
								text2 = "";
								for (int i = 0; i < text.Length; i++)
								{
									if (text[i] == Convert.ToChar("."))
									{
										item = Convert.ToInt32(Convert.ToString(text[i + 1]));
										flag = true;
									}
									else if (!flag)
									{
										text2 += Convert.ToString(text[i]);
									}
								}
								num = Convert.ToInt32(text2);
								this.gCodes.Add(num);
								this.gCodesSign.Add(item);
							}
						}
					}
				}
				else
				{
					this.fWizardExists = false;
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
				this.fWizardExists = false;
			}
			string str = Config.PathNameSystem + "Config\\";
			if (File.Exists(str + "unarytags.ini"))
			{
				List<string> list = new List<string>();
				try
				{
					using (StreamReader streamReader2 = new StreamReader(str + "unarytags.ini"))
					{
						string item2 = "";
						while ((item2 = streamReader2.ReadLine()) != null)
						{
							list.Add(item2);
						}
					}
					HtmlElement.UnaryTagList = list;
				}
				catch (Exception ex2)
				{
					VELRETORMessageBox.Show("unarytags.ini is missing or wrong\r\n" + ex2.Message);
				}
			}
			for (int j = 0; j < this.gGroupAssign.Length; j++)
			{
				this.gGroupAssign[j] = -1;
			}
			this.gGroupAssign[17] = 2;
			this.gGroupAssign[18] = 2;
			this.gGroupAssign[19] = 2;
			this.gGroupAssign[90] = 3;
			this.gGroupAssign[91] = 3;
			this.gGroupAssign[22] = 4;
			this.gGroupAssign[23] = 4;
			this.gGroupAssign[94] = 5;
			this.gGroupAssign[95] = 5;
			this.gGroupAssign[20] = 6;
			this.gGroupAssign[21] = 6;
			this.gGroupAssign[40] = 7;
			this.gGroupAssign[41] = 7;
			this.gGroupAssign[42] = 7;
			this.gGroupAssign[98] = 10;
			this.gGroupAssign[99] = 10;
			this.gGroupAssign[50] = 11;
			this.gGroupAssign[51] = 11;
			this.gGroupAssign[96] = 13;
			this.gGroupAssign[97] = 13;
			this.gGroupAssign[54] = 14;
			this.gGroupAssign[55] = 14;
			this.gGroupAssign[56] = 14;
			this.gGroupAssign[57] = 14;
			this.gGroupAssign[58] = 14;
			this.gGroupAssign[59] = 14;
			this.gGroupAssign[15] = 17;
			this.gGroupAssign[16] = 17;
			this.mGroupAssign[3] = 1;
			this.mGroupAssign[4] = 1;
			this.mGroupAssign[5] = 1;
			this.mGroupAssign[8] = 2;
			this.mGroupAssign[9] = 2;
			if (this.gCodes.Count == 0)
			{
				this.fWizardExists = false;
			}
			this.SetIndexToUrl();
		}

		public string InputString = "";

		public string OutputString = "";

		public string NextString = "index.html";

		public string CurrentIndex = "index.html";

		public string[] NoWindowOpener = new string[]
		{
			"17",
			"18",
			"19",
			"90",
			"91",
			"22",
			"23",
			"94",
			"95",
			"20",
			"21",
			"40",
			"41",
			"42",
			"98",
			"99",
			"50",
			"51",
			"96",
			"97",
			"54",
			"55",
			"56",
			"57",
			"58",
			"59",
			"15",
			"16"
		};

		private void MacroEditor_GotFocus(object sender, EventArgs e)
		{
		}

		private void TextBox_DoubleClick(object sender, EventArgs e)
		{
			this.textBox_Wizard(true);
		}

		private void SetIndexToUrl()
		{
			try
			{
				Params.FormTypeEnum type = Params.Channel[0].Type;
				if (File.Exists(Config.PathHelpHTM + Config.LanguageHelp + "\\Wizard\\index.html"))
				{
					string text = "file://" + Config.PathHelpHTM + Config.LanguageHelp + "\\Wizard";
					if (type == Params.FormTypeEnum.Lathe)
					{
						text += "\\indexlathe.html";
					}
					else
					{
						text += "\\index.html";
					}
					this.NextString = text;
					this.CurrentIndex = text;
					Uri url = new Uri(text);
					this.macroEditor.Url = url;
				}
			}
			catch
			{
			}
		}

		private void SelectionChangedFire(int value, bool bymouse)
		{
			if (this._eSel != null)
			{
				this._eSel(this, value, bymouse);
			}
		}

		public event EventSelChangedDelegate EventSelectionChanged
		{
			add { this._eSel += value; }
			remove { this._eSel -= value; }
		}

		private void textBox_SelectionTextChanged(Control sender, int value, EventArgs e)
		{
			if (value < 0)
			{
				this.SelectionChangedFire(-22, true);
			}
		}

		public int InitStartPos
		{
			get
			{
				return this.initStartPos;
			}
			set
			{
				if (value > -1)
				{
					this.initStartPos = value;
				}
				else
				{
					this.initStartPos = 0;
				}
				if (this.initStartPos < this.textBox.TextLength)
				{
					try
					{
						this.textBox.Select(this.initStartPos, 0);
						this.textBox.ScrollToCaret();
					}
					catch
					{
					}
					this.GetRowNumberCalc();
					base.Invalidate();
				}
			}
		}

		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
				{
					base.Font = value;
					this.textBox.Font = value;
					this.geryPanel.Size = new Size(this.Width, this.Height - this.iHeight);
				}
			}
		}

		public Color ColorTextBack
		{
			get
			{
				return this.textBox.BackColor;
			}
			set
			{
				this.textBox.BackColor = value;
			}
		}

		public Color ColorTextFore
		{
			get
			{
				return this.textBox.ForeColor;
			}
			set
			{
				this.textBox.ForeColor = value;
			}
		}

		public int IndexOf(string text, int startindex)
		{
			if (this.textBox.Text.Length == 0)
			{
				return -1;
			}
			if (startindex > this.textBox.Text.Length)
			{
				startindex = 0;
			}
			if (!VELRETOREditor.CaseSensitive)
			{
				return this.textBox.Text.IndexOf(text, startindex, StringComparison.OrdinalIgnoreCase);
			}
			return this.textBox.Text.IndexOf(text, startindex);
		}

		public int IndexOfLast(string text, int startindex)
		{
			if (this.textBox.Text.Length == 0)
			{
				return -1;
			}
			if (startindex < 0)
			{
				startindex = this.textBox.Text.Length;
			}
			if (!VELRETOREditor.CaseSensitive)
			{
				return this.textBox.Text.LastIndexOf(text, startindex, StringComparison.OrdinalIgnoreCase);
			}
			return this.textBox.Text.LastIndexOf(text, startindex);
		}

		public char GetCharText(int index)
		{
			if (index < this.textBox.TextLength)
			{
				return this.textBox.Text[index];
			}
			return '\0';
		}

		private string strMessage = "";

		public string TextMessage
		{
			get
			{
				return this.strMessage;
			}
			set
			{
				if (this.strMessage != value)
				{
					this.strMessage = value;
					base.Invalidate();
				}
			}
		}

		public void Select(int start, int length)
		{
			try
			{
				if (length < 0)
				{
					this.textBox.Select(start, 0);
				}
				else
				{
					this.textBox.Select(start, length);
					if (this.bneedrefresh)
					{
						this.textBox.ScrollToCaret();
						this.GetRowNumberCalc();
					}
				}
			}
			catch
			{
			}
		}

		public int SelectionStart
		{
			get
			{
				return this.textBox.SelectionStart;
			}
		}

		public int SelectionLength
		{
			get
			{
				return this.textBox.SelectionLength;
			}
		}

		public int TextLength
		{
			get
			{
				return this.textBox.Text.Length;
			}
		}

		public string GetText
		{
			get
			{
				return this.textBox.Text;
			}
		}

		public IntPtr GetHandle
		{
			get
			{
				return this.textBox.Handle;
			}
		}

		public void Cut()
		{
			WinCEAPI.SendMessage(this.textBox.Handle, 768, 0, 0);
		}

		public void Copy()
		{
			WinCEAPI.SendMessage(this.textBox.Handle, 769, 0, 0);
		}

		public void Paste()
		{
			WinCEAPI.SendMessage(this.textBox.Handle, 770, 0, 0);
		}

		public void TextFocus()
		{
			this.textBox.Focus();
		}

		public bool GetTextboxIsFocused
		{
			get
			{
				if (this.textBox == null)
				{
					return false;
				}
				return this.textBox.Focused;
			}
		}

		public int TextInsert(string strText)
		{
			try
			{
				int num = -1;
				if (this.bneedrefresh)
				{
					this.textBox.SuspendLayout();
					this.si.fMask = 4u;
					if (WinCEAPI.APIGetScrollInfo(this.textBox.Handle, 1, ref this.si))
					{
						num = this.si.nPos;
					}
					this.GetRowNumberCalc();
				}
				this.textBox.SelectedText = strText;
				if (this.bneedrefresh)
				{
					this.GetRowNumberCalc();
					if (this.textBox.GetType() == typeof(NumericTextBox) && WinCEAPI.APIGetScrollInfo(this.textBox.Handle, 1, ref this.si) && num != -1 && num != this.si.nPos)
					{
						WinCEAPI.APISetScrollPos(this.textBox.Handle, Orientation.Vertical, num, true);
						WinCEAPI.SendMessage(this.textBox.Handle, 182, 0, num);
					}
					this.textBox.ScrollToCaret();
					this.textBox.ResumeLayout();
				}
				return 1;
			}
			catch
			{
				return 0;
			}
		}

		public int TextForefrontInsert(string strText)
		{
			int num = this.textBox.Text.LastIndexOf("\n", this.textBox.SelectionStart);
			if (strText == null)
			{
				return num;
			}
			this.textBox.Select(num + 1, 0);
			return this.TextInsert(strText);
		}

		public char GetcharFromPos(int pos)
		{
			if (pos < 0 || pos >= this.textBox.Text.Length)
			{
				return '\0';
			}
			return this.textBox.Text[pos];
		}

		public bool LockUpdate(bool locked)
		{
			bool result = true;
			if (locked)
			{
				this.textBox.SuspendLayout();
				return result;
			}
			this.textBox.ResumeLayout();
			return result;
		}

		public bool OpenFile(string fileName)
		{
			try
			{
				this.errorText = "";
				if (fileName.Length == 0)
				{
					this.bModified = true;
					this.textBox.Text = "";
				}
				else
				{
					Encoding encoding = Config.EncodingDefault;
					Config.DetectUTF8(fileName, out encoding);
					TextReader textReader = null;
					if (this.stream == null)
					{
						textReader = new StreamReader(fileName, encoding, true, 512);
					}
					else
					{
						textReader = new StreamReader(this.stream, encoding, true, 512);
						this.stream.Position = 0L;
					}
					this.bModified = true;
					if (((StreamReader)textReader).BaseStream.Length < 500000L)
					{
						string text = textReader.ReadToEnd();
						if (text.IndexOf("\0") > -1)
						{
							text = text.Replace("\0", "☻");
						}
						this.textBox.Text = text;
					}
					else
					{
						this.textBox.Text = textReader.ReadToEnd();
					}
					if (this.stream == null)
					{
						textReader.Close();
					}
				}
				this.bModified = false;
				try
				{
					this.textBox.Select(this.initStartPos, 0);
				}
				catch
				{
				}
				this.GetRowNumberCalc();
				base.Invalidate();
				return true;
			}
			catch (Exception ex)
			{
				this.errorText = ex.Message;
				return false;
			}
		}

		public bool SaveFile(bool save, string fileName)
		{
			try
			{
				if (save)
				{
					VELRETOREventClass.FileChangedStop = true;
					if (this.stream == null)
					{
						this.stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, 512);
					}
					this.stream.Position = 0L;
					this.stream.SetLength(0L);
					StreamWriter streamWriter = new StreamWriter(this.stream, Config.EncodingDefault, 512);
					if (this.textBox.Text.IndexOf("\r") == -1)
					{
						streamWriter.Write(this.textBox.Text.Replace("\n", "\r\n"));
					}
					else if (this.textBox.Text.IndexOf("\n\r\r") != -1)
					{
						streamWriter.Write(this.textBox.Text.Replace("\n\r\r", "\r\n"));
					}
					else
					{
						streamWriter.Write(this.textBox.Text);
					}
					streamWriter.Close();
					streamWriter = null;
					this.stream.Close();
					this.stream = null;
					this.bModified = false;
					VELRETOREventClass.FileChangedStop = false;
				}
				else
				{
					if (this.stream != null)
					{
						this.stream.Close();
					}
					this.stream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read, 512);
					this.stream.Position = 0L;
				}
				if (this.errorText.Length > 0)
				{
					this.errorText = "";
				}
				base.Invalidate();
				return true;
			}
			catch (Exception ex)
			{
				VELRETOREventClass.FileChangedStop = false;
				this.errorText = ex.Message;
				return false;
			}
		}

		public bool CloseFile()
		{
			try
			{
				if (this.stream != null)
				{
					this.stream.Close();
				}
				this.stream = null;
				return true;
			}
			catch (Exception ex)
			{
				this.errorText = ex.Message;
				return false;
			}
		}

		public bool GetChangeModeClick()
		{
			return this.bClickChange;
		}

		public bool GetChangeOverClick()
		{
			return this.bClickWrite;
		}

		public void SetInsertMode()
		{
			this.bInsert = !this.bInsert;
			base.Invalidate(new Rectangle(0, this.Height - this.iHeight, this.Width, this.iHeight));
		}

		private string errorText = "";

		public string TextError
		{
			get
			{
				return this.errorText;
			}
		}

		public bool TextAutoNumber
		{
			get
			{
				return this.bAutoNr;
			}
			set
			{
				this.bAutoNr = value;
			}
		}

		public int TextRenumbering(char chN, string nextString, int iStart, int iStep)
		{
			int textLength = this.textBox.TextLength;
			if (textLength < 1)
			{
				return 0;
			}
			string text = this.textBox.Text;
			int num = 0;
			string text2 = "";
			int num2 = this.textBox.SelectionStart;
			int num3 = num2;
			int num4 = num3 + this.textBox.SelectionLength;
			if (num3 == num4)
			{
				num3 = 0;
				num4 = textLength;
			}
			int num5 = 0;
			int num6 = -1;
			if (num3 > 0)
			{
				num6 = text.LastIndexOf("\n", num3);
			}
			if (num6 != -1)
			{
				num3 = num6 + 1;
			}
			else
			{
				num3 = 0;
				num6 = text.IndexOf("\n", num3);
				if (num6 != -1)
				{
					num3 = num6 + 1;
				}
			}
			num6 = text.LastIndexOf("\n", textLength);
			if (num6 != -1 && num4 > num6)
			{
				num4 = num6;
			}
			if (num3 > num4)
			{
				return 0;
			}
			int num7 = 0;
			do
			{
				if (!VELRETOREditor.CaseSensitive)
				{
					num5 = text.IndexOf(chN.ToString(), num3, StringComparison.OrdinalIgnoreCase);
				}
				else
				{
					num5 = text.IndexOf(chN.ToString(), num3);
				}
				if (num5 != -1)
				{
					int num8 = num5;
					char c = ' ';
					do
					{
						num5++;
						if (num5 >= num4)
						{
							break;
						}
						c = text[num5];
					}
					while (c >= '0' && c <= '9');
					if (num5 - num8 > 1)
					{
						text = text.Remove(num8, num5 - num8);
						num4 -= num5 - num8;
						if (num3 < num2)
						{
							num2 -= num5 - num8;
						}
					}
				}
				if (iStep == 0)
				{
					text2 = "";
				}
				else
				{
					text2 = chN.ToString() + (iStart + num * iStep).ToString() + nextString;
				}
				bool flag = false;
				bool flag2 = true;
				num7 = num3;
				char c2 = ' ';
				num5 = num3;
				bool flag3 = true;
				bool flag4 = false;
				do
				{
					c2 = text[num5];
					if (flag4)
					{
						if (c2 < '0' || c2 > '9')
						{
							flag3 = false;
							if (num3 != num5)
							{
								num7 = num5;
							}
							num3 = num5;
						}
					}
					else
					{
						flag4 = (c2 == '/');
						if (flag2)
						{
							flag2 = false;
							flag = (c2 == '\r' || c2 == '\n' || c2 == '%');
						}
						switch (c2)
						{
						case ' ':
						case '/':
							break;
						default:
							flag3 = false;
							break;
						}
					}
					num5++;
				}
				while (flag3);
				if (!flag)
				{
					text = text.Insert(num7, text2);
					num4 += text2.Length;
					if (num3 < num2)
					{
						num2 += text2.Length;
					}
				}
				num6 = text.IndexOf("\n", num3);
				if (num6 != -1)
				{
					num3 = num6 + 1;
				}
				if (!flag)
				{
					num++;
				}
			}
			while (num6 != -1 && num6 < num4);
			if (num > 0)
			{
				this.textBox.Text = text;
				this.textBox.Select(num2, 0);
			}
			text = null;
			return num;
		}

		public bool WordWrap
		{
			get
			{
				return this.textBox.WordWrap;
			}
			set
			{
				this.textBox.WordWrap = value;
			}
		}

		public bool WizardOn
		{
			get
			{
				return this.fWizardOn;
			}
			set
			{
				this.fWizardOn = value;
				this.RefreshLayout();
			}
		}

		public bool WizardAutSize
		{
			get
			{
				return this.fWizardAutSize;
			}
			set
			{
				this.fWizardAutSize = value;
				this.RefreshLayout();
			}
		}

		public bool ScriptErrorSupressed
		{
			get
			{
				return this.fScriptErrorSupressed;
			}
			set
			{
				this.fScriptErrorSupressed = value;
				this.macroEditor.ScriptErrorsSuppressed = value;
			}
		}

		public void SelectAll()
		{
			this.textBox.SelectAll();
		}

		public void SelectLine()
		{
			if (this.textBox.Text.Length > 0)
			{
				int firstCharIndexOfCurrentLine = this.textBox.GetFirstCharIndexOfCurrentLine();
				if (firstCharIndexOfCurrentLine < 0)
				{
					this.textBox.Select(this.textBox.Text.Length, 0);
				}
				else
				{
					int num = this.textBox.Text.IndexOf(Environment.NewLine, firstCharIndexOfCurrentLine);
					if (num < 0)
					{
						num = this.textBox.Text.Length;
					}
					this.textBox.Select(firstCharIndexOfCurrentLine, num - firstCharIndexOfCurrentLine);
				}
				this.textBox.ScrollToCaret();
			}
		}

		public void Undo()
		{
			if (this.textBox.CanUndo)
			{
				this.textBox.Undo();
			}
		}

		public string SelectedText
		{
			get
			{
				return this.textBox.SelectedText;
			}
			set
			{
				this.TextInsert(value);
			}
		}

		public string SelectedTextLower
		{
			get
			{
				if (VELRETOREditor.CaseSensitive || this.textBox.SelectedText == null)
				{
					return this.textBox.SelectedText;
				}
				return this.textBox.SelectedText.ToLower();
			}
		}

		public void ScrollToCaret()
		{
			if (this.textBox != null)
			{
				this.textBox.ScrollToCaret();
			}
		}

		public bool Modified
		{
			get
			{
				return this.bModified;
			}
		}

		private string GetUnterLine()
		{
			string text = "";
			string text2 = "";
			if (this.bModified)
			{
				text = ResourceDirectory.EditorModified;
			}
			else
			{
				text = ResourceDirectory.EditorUnmodified;
			}
			if (this.bInsert)
			{
				text2 = ResourceDirectory.EditorInsert;
			}
			else
			{
				text2 = ResourceDirectory.EditorOverwrite;
			}
			return "| " + text + " | " + text2;
		}

		private int iRowNumber = 1;

		public int GetRowNumber
		{
			get
			{
				return this.iRowNumber;
			}
		}

		private int GetRowNumberFromChar(int startChar)
		{
			int num = WinCEAPI.SendMessage(this.textBox.Handle, 201, -1, 0) + 1;
			int value = WinCEAPI.SendMessage(this.textBox.Handle, 187, -1, 0);
			int num2 = 0;
			if (this.textBox.SelectionLength > 0 && this.textBox.SelectionStart < value)
			{
				num = WinCEAPI.SendMessage(this.textBox.Handle, 201, startChar, 0) + 1;
				num2 = this.textBox.SelectionStart + this.textBox.SelectionLength - value;
			}
			else
			{
				num2 = this.textBox.SelectionStart - value;
			}
			if (this.iRowNumber != num || this.iColNumber != num2)
			{
				this.iRowNumber = num;
				this.iColNumber = num2;
				base.Invalidate(new Rectangle(0, this.Height - this.iHeight, this.Width, this.iHeight));
			}
			return num;
		}

		public void NewFile(string text)
		{
			this.textBox.Text = text;
			this.GetRowNumberCalc();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Y > this.Height - this.iHeight + 1 && e.Y < this.Height)
			{
				this.bClickWrite = (e.X > this.Width - 5 - this.widthEX + this.measDif && e.X < this.Width);
				if (this.bModified)
				{
					this.bClickChange = (e.X > this.widthSX && e.X < this.Width - 5 - this.widthEX + this.measDif);
				}
				else
				{
					this.bClickChange = false;
				}
			}
			else
			{
				this.bClickWrite = false;
				this.bClickChange = false;
			}
			base.OnMouseDown(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (this.bClickWrite || this.bClickChange)
			{
				this.FireClickStatus();
			}
			base.OnDoubleClick(e);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				if (this.bFirst)
				{
					this.bFirst = false;
					try
					{
						this.textBox.ScrollToCaret();
					}
					catch
					{
					}
				}
				this.brushText.Color = this.ForeColor;
				if (this.strMessage.Length == 0 && this.errorText.Length == 0)
				{
					e.Graphics.DrawString(ResourceDirectory.EditorLineNumber + ": " + this.iRowNumber.ToString() + "." + this.iColNumber.ToString(), this.viewFont, this.brushText, 1f, (float)(this.Height - this.iHeight + 2));
					if (this.bInsert)
					{
						this.widthEX = this.measM2;
					}
					else
					{
						this.widthEX = this.measM3;
					}
					if (this.bModified || !this.bInsert)
					{
						SolidBrush solidBrush = new SolidBrush(VELRETORColors.WarningColor);
						int num = 0;
						int num2 = 0;
						if (!this.bInsert)
						{
							num2 = this.measM3;
							num = this.Width - 5 - num2 + this.measDif;
							e.Graphics.FillRectangle(solidBrush, num, this.Height - this.iHeight, num2, this.iHeight);
						}
						if (this.bModified)
						{
							solidBrush.Color = VELRETORColors.ErrorColor;
							num2 = this.measM1;
							if (this.bInsert)
							{
								num = this.Width - 5 - this.measM1 - this.measM2 + this.measDif;
							}
							else
							{
								num = this.Width - 5 - this.measM1 - this.measM3 + this.measDif;
							}
							this.widthSX = num;
							e.Graphics.FillRectangle(solidBrush, num, this.Height - this.iHeight, num2, this.iHeight);
						}
						solidBrush.Dispose();
					}
					e.Graphics.DrawString(this.GetUnterLine(), this.viewFont, this.brushText, (float)(this.Width - 5), (float)(this.Height - this.iHeight + 2), this.sFormat);
				}
				else if (this.errorText.Length > 0)
				{
					e.Graphics.DrawString(this.errorText, this.viewFont, this.brushText, 1f, (float)(this.Height - this.iHeight + 2));
				}
				else
				{
					e.Graphics.DrawString(this.strMessage, this.viewFont, this.brushText, 1f, (float)(this.Height - this.iHeight + 2));
				}
			}
			catch
			{
			}
			base.OnPaint(e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
		}

		protected override void OnResize(EventArgs e)
		{
			if (this.oldWidth != this.Width || this.oldHeight != this.Height)
			{
				this.oldWidth = this.Width;
				this.oldHeight = this.Height;
				this.geryPanel.Size = new Size(this.Width, this.Height - this.iHeight);
				this.RefreshLayout();
				base.OnResize(e);
				base.Invalidate();
			}
		}

		private void RefreshLayout()
		{
			int num = this.Width / 2;
			if (this.macroEditor.Url != null && this.macroEditor.Url.AbsoluteUri != null)
			{
				if (this.macroEditor.Url.AbsoluteUri.IndexOf("index.html") >= 0)
				{
					num = 80 * this.Width / 100;
				}
				else if (this.macroEditor.Url.AbsoluteUri.IndexOf("wizard_") < 0)
				{
					num = 60 * this.Width / 100;
				}
			}
			if (!this.WizardOn)
			{
				num = this.Width;
			}
			if (!this.WizardOn || this.fWizardAutSize || this.LastWidth != this.Width)
			{
				this.SetWebbar(num);
			}
			this.LastWidth = this.Width;
		}

		private void SetWebbar(int textboxWidth)
		{
			int num = this.Width - textboxWidth;
			this.textBox.Size = new Size(textboxWidth, this.Height - this.iHeight);
			this.macroEditor.Size = new Size(num, this.Height - this.iHeight);
			this.macroEditor.Location = new Point(textboxWidth, 0);
			this.macroEditor.Visible = true;
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (this.textBox != null)
			{
				this.textBox.TextChanged -= new EventHandler(this.textBox_TextChanged);
				this.textBox.KeyDown -= new KeyEventHandler(this.textBox_KeyDown);
				this.textBox.KeyUp -= new KeyEventHandler(this.textBox_KeyUp);
				this.textBox.KeyPress -= new KeyPressEventHandler(this.textBox_KeyPress);
				this.textBox.MouseDown -= new MouseEventHandler(this.textBox_MouseDown);
				this.textBox.MouseUp -= new MouseEventHandler(this.textBox_MouseUp);
				this.textBox.Dispose();
			}
			this.textBox = null;
			if (this.viewFont != null)
			{
				this.viewFont.Dispose();
			}
			this.viewFont = null;
			this.sFormat.Dispose();
			if (this.brushText != null)
			{
				this.brushText.Dispose();
			}
			this.brushText = null;
			if (this.stream != null)
			{
				this.stream.Close();
			}
			this.stream = null;
			if (this.panelProgress != null)
			{
				this.panelProgress.Dispose();
			}
			this.panelProgress = null;
			if (this.labelProgress != null)
			{
				this.labelProgress.Dispose();
			}
			this.labelProgress = null;
			if (this.timerRefr != null)
			{
				this.timerRefr.Dispose();
			}
			this.timerRefr = null;
			base.OnHandleDestroyed(e);
		}

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			if (!this.bModified)
			{
				this.FireTextChanged();
				this.bModified = true;
				base.Invalidate();
			}
		}

		private void GetRowNumberCalc()
		{
			try
			{
				int rowNumberFromChar = this.GetRowNumberFromChar(this.textBox.SelectionStart + this.textBox.SelectionLength);
				if (this.iRowNumber != rowNumberFromChar)
				{
					this.iRowNumber = rowNumberFromChar;
					base.Invalidate(new Rectangle(0, this.Height - this.iHeight, this.Width, this.iHeight));
				}
			}
			catch
			{
			}
		}

		public int GetColNumber
		{
			get
			{
				return this.iColNumber;
			}
		}

		private void textBox_MouseClick()
		{
			this.GetRowNumberCalc();
		}

		public event MacroEditorDelagate MacroEditorEvent;

		private string FireMacroEditor(string iInputString, string iUrl)
		{
			if (this.MacroEditorEvent != null)
			{
				return this.MacroEditorEvent(iInputString, iUrl);
			}
			return string.Empty;
		}

		private string CalcUrl(int number, int numberpp)
		{
			Params.FormTypeEnum type = Params.Channel[0].Type;
			string text = string.Empty;
			if ((number == 73 || number == 74) && type == Params.FormTypeEnum.Lathe)
			{
				text = "lathe";
			}
			if (numberpp > 0)
			{
				return string.Concat(new object[]
				{
					"file://",
					Config.PathHelpHTM,
					Config.LanguageHelp,
					"\\Wizard\\wizard_G",
					number,
					text,
					".",
					numberpp,
					".html"
				});
			}
			return string.Concat(new object[]
			{
				"file://",
				Config.PathHelpHTM,
				Config.LanguageHelp,
				"\\Wizard\\wizard_G",
				number,
				text,
				".html"
			});
		}

		public void textBox_Wizard(bool dblClick)
		{
			this.fDoubleClick = dblClick;
			try
			{
				if (!State.CheckOption(10, 12, -1))
				{
					return;
				}
				if (this.WebBarOn)
				{
					this.WebBarOn = false;
					return;
				}
				if (this.fWizardExists)
				{
					int num;
					int num2;
					this.GetLine(out num, out num2);
					string strTemp = this.textBox.Text.Substring(num, num2 - num);
					int num3 = strTemp.IndexOf('(');
					int num4 = -1;
					if (num3 != -1)
					{
						num4 = strTemp.IndexOf(')', num3);
						if (num4 > num3)
						{
							strTemp = strTemp.Substring(0, num3) + strTemp.Substring(num4 + 1);
						}
					}
					string[] array = strTemp.Split(new char[]
					{
						' ',
						'\t'
					}, StringSplitOptions.RemoveEmptyEntries);
					string[] array2 = new string[array.Length];
					string text = "";
					int num5 = 0;
					for (int i = 0; i < array.Length; i++)
					{
						if (array[i].Length > 0 && (array[i][0] == 'G' || array[i][0] == 'g'))
						{
							text = array[i];
							array2[num5++] = text;
						}
					}
					string text2 = "";
					string text3 = "";
					this.numberp = 0;
					int num6 = 0;
					int num7 = 0;
					for (int j = 0; j < array2.Length; j++)
					{
						if (this.textBox.SelectedText != "")
						{
							for (num7 = 0; this.textBox.SelectedText == array2[num7] && num7 >= array2.Length; num7++)
							{
							}
							text = this.textBox.SelectedText;
							string text4 = this.textBox.SelectedText;
							char[] trimChars = new char[0];
							text = text4.TrimEnd(trimChars);
						}
						else
						{
							array2[num7] = text;
						}
						int num8 = VELRETOREditor.calcMaxInd(text);
						if (num8 > -1)
						{
							num6 = num8 + 1;
							while (num6 < text.Length && (('a' > text[num6] || text[num6] > 'z') && ('A' > text[num6] || text[num6] > 'Z')))
							{
								num6++;
							}
						}
						if (num6 < text.Length)
						{
							text = text.Substring(1, num6 - 1);
						}
						else
						{
							text = text.Substring(1);
						}
						for (int k = 0; k < text.Length; k++)
						{
							if (text[k] == '.')
							{
								text3 = Convert.ToString(text[k + 1]);
								this.numberp = Convert.ToInt32(text3);
								break;
							}
							text2 += text[k].ToString();
						}
						int num9 = Convert.ToInt32(text2);
						if (dblClick && this.gCodes.IndexOf(num9) == -1)
						{
							return;
						}
						string text5 = "";
						Params.FormTypeEnum type = Params.Channel[0].Type;
						if (num9 == 76 && type == Params.FormTypeEnum.Lathe)
						{
							if (this.WizardOn)
							{
								strTemp = this.textBox.Text.Substring(num, num2 - num);
								this.OutputString = this.TurningCycleDlg(num9, strTemp);
								if (this.OutputString != string.Empty)
								{
									this.InsertMacro(VELRETOREditor.OKCancelOther.OK);
								}
							}
						}
						else
						{
							text5 = this.CalcUrl(num9, this.numberp);
							this.currentCycle = text5;
							if (File.Exists(text5.Substring(7)))
							{
								this.ShowFromEditor(strTemp, text5);
							}
						}
						break;
					}
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
		}

		private static int calcMaxInd(string Temp)
		{
			int num = Temp.IndexOf('G');
			int num2 = Temp.IndexOf('g');
			if (num > num2)
			{
				return num;
			}
			return num2;
		}

		private void GetLine(out int first, out int end)
		{
			first = this.textBox.GetFirstCharIndexOfCurrentLine();
			end = this.textBox.Text.IndexOf('\r', first);
			if (end == -1)
			{
				end = this.textBox.Text.IndexOf('\n', first);
			}
			if (end == -1)
			{
				end = this.textBox.Text.Length;
			}
		}

		public event delTurningCycleDlg TurningCycleEvent;

		private string TurningCycleDlg(int code, string iInput)
		{
			if (this.TurningCycleEvent != null)
			{
				return this.TurningCycleEvent(code, iInput);
			}
			return string.Empty;
		}

		private void textBox_KeyUp(object sender, KeyEventArgs e)
		{
			if (this.fWizardExists && this.WizardOn && State.CheckOption(10, 12, -1))
			{
				if (e.KeyCode == Keys.Space)
				{
					this.count++;
				}
				else
				{
					this.count = 0;
				}
				if (this.KeyChar == ' ')
				{
					int num;
					int num2;
					this.GetLine(out num, out num2);
					this.gState = eGState.None;
					string text = this.textBox.Text.Substring(num, num2 - num);
					for (int i = 0; i < text.Length; i++)
					{
						char c = text[i];
						if (this.gState == eGState.None && (c == 'G' || c == 'g'))
						{
							this.gState = eGState.G;
							this.number = 0;
							this.numbersign = 0;
							this.signstate = false;
						}
						else if (this.gState == eGState.G || this.gState == eGState.Number)
						{
							if ('0' <= c && c <= '9' && !this.signstate)
							{
								this.number = 10 * this.number + Convert.ToInt32(c - '0');
								this.gState = eGState.Number;
								this.numbersign = 0;
								this.signstate = false;
							}
							else if (c == '.' && this.numbersign == 0)
							{
								this.signstate = true;
								this.numbersign = 0;
							}
							else if (this.signstate)
							{
								if ('0' <= c && c <= '9')
								{
									this.numbersign = Convert.ToInt32(c - '0');
								}
								this.signstate = false;
							}
							else if (this.gState == eGState.Number && c == ' ' && this.count == 1)
							{
								Params.FormTypeEnum type = Params.Channel[0].Type;
								if (this.number == 76 && type == Params.FormTypeEnum.Lathe)
								{
									this.OutputString = this.TurningCycleDlg(this.number, "");
									this.InsertMacro(VELRETOREditor.OKCancelOther.OK);
									this.count = 0;
								}
								else
								{
									int num3 = 0;
									foreach (int num4 in this.gCodes)
									{
										this.sign = this.numbersign;
										if (this.numbersign > 0 && num3 < this.gCodesSign.Count)
										{
											this.sign = Convert.ToInt32(this.gCodesSign[num3]);
										}
										if (this.number == num4 && this.numbersign == this.sign)
										{
											string text2 = this.CalcUrl(this.number, this.sign);
											this.currentCycle = text2;
											if (File.Exists(text2.Substring(7)))
											{
												this.textBox_Wizard(false);
												break;
											}
										}
										num3++;
									}
								}
							}
							else
							{
								this.gState = eGState.None;
								this.number = 0;
							}
						}
					}
				}
			}
			if (e.KeyCode != Keys.None)
			{
				this.GetRowNumberCalc();
			}
			if (e.KeyValue == 13 && this.bAutoNr)
			{
				this.GetRowNumberCalc();
				this.TextInsert("N" + (this.iRowNumber * 10).ToString() + " ");
			}
		}

		private void textBox_MouseDown(object sender, MouseEventArgs e)
		{
			this.GetRowNumberCalc();
		}

		private void textBox_MouseUp(object sender, MouseEventArgs e)
		{
			this.GetRowNumberCalc();
			if (this.SelectionLength != 0)
			{
				this.SelectionChangedFire(this.SelectionStart, true);
			}
		}

		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Insert)
			{
				this.SetInsertMode();
			}
		}

		private void textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			this.KeyChar = e.KeyChar;
			if (this.textBox.SelectionLength == 0 && !this.bInsert && this.textBox.SelectionStart < this.textBox.Text.Length)
			{
				char c = this.textBox.Text[this.textBox.SelectionStart];
				if (c != '\r' && c != '\n')
				{
					this.textBox.SelectionLength = 1;
				}
			}
			if (e.KeyChar == '\u0001')
			{
				this.textBox.SelectAll();
			}
		}

		private bool WebBarOn
		{
			get
			{
				return this.fWebBarOn;
			}
			set
			{
				if (this.fWebBarOn != value)
				{
					this.fWebBarOn = value;
					this.RefreshLayout();
					base.Invalidate();
				}
			}
		}

		public bool SearchAllStart
		{
			get
			{
				return !this.bneedrefresh;
			}
			set
			{
				this.bneedrefresh = !value;
				this.CheckPanelProgress(value);
				this.panelProgress.Visible = value;
				this.timerRefr.Enabled = value;
				if (value)
				{
					WinCEAPI.SendMessage(this.textBox.Handle, 11, 0, 0);
					return;
				}
				WinCEAPI.SendMessage(this.textBox.Handle, 11, 1, 0);
			}
		}

		private void CheckPanelProgress(bool visible)
		{
			if (this.panelProgress == null)
			{
				this.SuspendLayout();
				this.panelProgress = new Panel();
				this.panelProgress.SuspendLayout();
				this.panelProgress.Bounds = new Rectangle(10, this.Height / 2 - 30, this.Width - 30, 65);
				this.panelProgress.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
				this.labelProgress = new Label();
				this.labelProgress.Bounds = new Rectangle(0, 0, this.panelProgress.Width, 20);
				this.labelProgress.Dock = DockStyle.Top;
				this.labelProgress.Text = ResourceDirectory.ViewSearchRun;
				this.labelProgress.Font = this.viewFont;
				this.panelProgress.Controls.Add(this.labelProgress);
				ProgressBar progressBar = new ProgressBar();
				progressBar.Bounds = new Rectangle(0, this.panelProgress.Height - 20, this.panelProgress.Width, 20);
				progressBar.Dock = DockStyle.Bottom;
				progressBar.Style = ProgressBarStyle.Marquee;
				progressBar.MarqueeAnimationSpeed = 10;
				this.panelProgress.Controls.Add(progressBar);
				Button button = new Button();
				button.Bounds = new Rectangle((this.panelProgress.Width - 100) / 2, 20, 100, 25);
				button.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
				button.Click += new EventHandler(btnCancel_Click);
				button.Font = this.viewFont;
				button.Text = ResourceDirectory.miCancel;
				button.BackColor = SystemColors.Control;
				this.panelProgress.Controls.Add(button);
				this.Controls.Add(this.panelProgress);
				this.panelProgress.ResumeLayout(false);
				this.ResumeLayout(false);
				if (visible)
				{
					this.panelProgress.BringToFront();
				}
				if (this.timerRefr == null)
				{
					this.timerRefr = new Timer();
					this.timerRefr.Interval = 500;
					this.timerRefr.Tick += new EventHandler(TimerRefr_Tick);
				}
			}
			this.labelProgress.Text = ResourceDirectory.ViewSearchRun;
			if (this.panelProgress.Controls[1] is ProgressBar)
			{
				((ProgressBar)this.panelProgress.Controls[1]).Value = 20;
			}
		}

		private void TimerRefr_Tick(object sender, EventArgs e)
		{
			if (this.labelProgress != null)
			{
				this.labelProgress.Text = ResourceDirectory.ViewSearchRun + " (" + this.ReplaceNr + ")";
			}
		}

		public void SetReplaceNrText(int nr)
		{
			if (this.labelProgress != null)
			{
				this.labelProgress.Text = ResourceDirectory.ViewSearchRun + " (" + nr + ")";
			}
		}

		public int CheckAndRepairEnter()
		{
			int num = 0;
			try
			{
				this.ReplaceNr = 0;
				this.TextMessage = "";
				this.fbreakRepl = false;
				int selectionStart = this.textBox.SelectionStart;
				int num2 = this.textBox.SelectionStart;
				int num3 = this.textBox.SelectionLength;
				if (num3 == 0)
				{
					num2 = 0;
					num3 = this.textBox.TextLength;
				}
				num3 = num2 + num3;
				string text = null;
				this.textBox.SuspendLayout();
				int num4 = 0;
				do
				{
					if (text != null)
					{
						num4 = text.IndexOf("\n", num2);
					}
					else
					{
						num4 = this.textBox.Text.IndexOf("\n", num2);
					}
					if (num4 < 0)
					{
						num2 = num3;
					}
					else
					{
						if (this.fbreakRepl)
						{
							break;
						}
						if (text != null)
						{
							if (num4 - num2 == 0 || text[num4 - 1] != '\r')
							{
								text = text.Insert(num4, "\r");
								num++;
								this.ReplaceNr = num;
								num3++;
								num4++;
								if (num % 10 == 0)
								{
									Application.DoEvents();
								}
							}
						}
						else if (num4 - num2 == 0 || this.textBox.Text[num4 - 1] != '\r')
						{
							text = this.textBox.Text.Insert(num4, "\r");
							num++;
							this.ReplaceNr = num;
							num3++;
							num4++;
						}
						num2 = num4 + 1;
					}
				}
				while (num2 < num3);
				if (text != null)
				{
					this.textBox.Text = text;
					this.textBox.Select(selectionStart, 0);
				}
				text = null;
				this.textBox.ResumeLayout();
			}
			catch (Exception ex)
			{
				num = -1;
				this.TextMessage = ex.Message;
				this.textBox.ResumeLayout();
			}
			return num;
		}

		public int Replace(string what, string change, bool bback)
		{
			int result = 0;
			try
			{
				string text = "";
				int selectionStart = this.textBox.SelectionStart;
				StringComparison stringComparison = StringComparison.OrdinalIgnoreCase;
				if (VELRETOREditor.CaseSensitive)
				{
					stringComparison = StringComparison.Ordinal;
				}
				text = StringOperation.Replace(this.textBox.Text, what, change, stringComparison, ref result);
				if (result > 0)
				{
					this.textBox.Text = text;
					this.textBox.SelectionLength = 0;
					if (bback)
					{
						this.textBox.SelectionStart = 0;
					}
					else
					{
						this.textBox.SelectionStart = this.textBox.TextLength;
					}
					this.textBox.Focus();
				}
				text = null;
			}
			catch
			{
			}
			return result;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.fbreakRepl = true;
			if (this._eReplaceAbort != null)
			{
				this._eReplaceAbort(this, new EventArgs());
			}
		}

		private void velretorButton_Click(object sender, EventArgs e)
		{
			if (!State.CheckOption(10, 12, -1))
			{
				return;
			}
			try
			{
				this.macroEditor.Url = new Uri(this.CurrentIndex);
			}
			catch
			{
			}
			this.WebBarOn = !this.WebBarOn;
			if (this.WebBarOn)
			{
				this.InputString = string.Empty;
			}
		}

		public void ShowFromEditor(string iInputString, string iUrl)
		{
			this.WebBarOn = true;
			this.InputString = iInputString;
			Uri uri = new Uri(iUrl);
			string text = this.CreateHtml2Box(uri);
			try
			{
				if (text != uri.AbsolutePath)
				{
					this.macroEditor.Url = new Uri(text);
				}
				else
				{
					this.macroEditor.Url = uri;
				}
			}
			catch
			{
			}
		}

		private string CreateHtml2Box(Uri u)
		{
			string text = Convert.ToString(u);
			text = VELRETOREditor.RemoveChar("file:///", Convert.ToString(u), 8, 0);
			int num = text.LastIndexOf('/');
			int num2 = text.IndexOf('.', num);
			int num3 = text.IndexOf('.', num2 + 1);
			if (num3 != -1)
			{
				num2 = num3;
			}
			char c = text[num2 - 1];
			if (text.IndexOf("lathe") == num2 - 5)
			{
				c = text[num2 - 6];
			}
			string result = "";
			if ('0' <= c && c <= '9')
			{
				text = text.Substring(0, num2) + "box.html";
				result = this.CreateHtml2(Convert.ToString(u), Convert.ToString(u));
				this.CreateHtml2(text, text);
			}
			else
			{
				result = this.CreateHtml2(Convert.ToString(u), Convert.ToString(u));
			}
			result = VELRETOREditor.RemoveChar("file:///", result, 8, 0);
			result = VELRETOREditor.RemoveChar("file://", result, 7, 0);
			return result;
		}

		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			string text = "";
			VELRETOREditor.OKCancelOther okcancelOther = this.DocCompleted(e);
			switch (okcancelOther)
			{
			case VELRETOREditor.OKCancelOther.OK:
				this.CopyOriginalHtml();
				this.macroEditor.Url = new Uri(this.CurrentIndex);
				this.RefreshLayout();
				this.InsertMacro(okcancelOther);
				break;
			case VELRETOREditor.OKCancelOther.Next:
				this.CopyOriginalHtml();
				this.InsertMacro(okcancelOther);
				this.InputString = string.Empty;
				this.SetNextUrl();
				break;
			case VELRETOREditor.OKCancelOther.Skip:
				this.CopyOriginalHtml();
				this.InputString = string.Empty;
				this.SetNextUrl();
				break;
			case VELRETOREditor.OKCancelOther.Cancel:
				this.CopyOriginalHtml();
				this.macroEditor.Url = new Uri(this.CurrentIndex);
				this.RefreshLayout();
				break;
			case VELRETOREditor.OKCancelOther.Home:
				this.CopyOriginalHtml();
				this.SetIndexToUrl();
				break;
			case VELRETOREditor.OKCancelOther.Index:
				try
				{
					text = VELRETOREditor.RemoveChar("file:///", Convert.ToString(e.Url), 8, 0);
					text = VELRETOREditor.RemoveChar("file://", text, 7, 0);
					if (text != this.LastPage)
					{
						this.macroEditor.Url = new Uri(text);
					}
					this.LastPage = VELRETOREditor.RemoveChar("file:///", Convert.ToString(e.Url), 8, 0);
					this.LastPage = VELRETOREditor.RemoveChar("file://", this.LastPage, 7, 0);
				}
				catch
				{
				}
				break;
			}
			this.RefreshLayout();
		}

		private void CopyOriginalHtml()
		{
			if (this.currentCycle.IndexOf("wizard") >= 0)
			{
				this.InputString = string.Empty;
				if (this.currentCycle.IndexOf("box.html") < 0)
				{
					this.currentCycle = this.currentCycle.Replace(".html", "box.html");
				}
				this.CreateHtml2(this.currentCycle, this.currentCycle.Replace("file://", ""));
			}
		}

		private void SetNextUrl()
		{
			string text = Config.PathHelpHTM + Config.LanguageHelp + "\\Wizard\\" + this.NextString;
			if (File.Exists(text))
			{
				string url = this.CreateHtml2Box(new Uri(text));
				this.macroEditor.Url = new Uri(url);
			}
		}

		private void InsertMacro(VELRETOREditor.OKCancelOther oko)
		{
			this.gState = eGState.None;
			int num;
			int num2;
			this.GetLine(out num, out num2);
			string str = string.Empty;
			if (!this.fDoubleClick)
			{
				str = "\r\n";
			}
			int firstCharIndexOfCurrentLine = this.textBox.GetFirstCharIndexOfCurrentLine();
			string text = this.OutputString;
			int num3 = this.OutputString.IndexOf("return");
			if (num3 != -1)
			{
				text = this.OutputString.Substring(0, num3) + str;
			}
			else
			{
				text = this.OutputString + str;
			}
			this.textBox.Text = this.textBox.Text.Substring(0, num) + text + this.textBox.Text.Substring(num2);
			this.Select(firstCharIndexOfCurrentLine + text.Length, 0);
			this.KeyChar = '\0';
			this.fDoubleClick = false;
		}

		private string Trim(string s)
		{
			int num = 0;
			for (num = 1; num < s.Length && ('A' > s[num] || s[num] > 'Z'); num++)
			{
			}
			return s.Substring(num);
		}

		private void SetAttrib(HtmlElement input, string attrib, string val)
		{
			string text = "";
			if (input.GetAttribute(out text, "name") && text.ToLower() == attrib)
			{
				try
				{
					input.SetAttribute("value", val);
				}
				catch
				{
				}
			}
		}

		private VELRETOREditor.OKCancelOther DocCompleted(WebBrowserDocumentCompletedEventArgs e)
		{
			string text = Convert.ToString(e.Url);
			text = VELRETOREditor.RemoveChar("file:///", text, 8, 0);
			text = VELRETOREditor.RemoveChar("file://", text, 7, 0);
			string text2 = text;
			if (!e.Url.IsFile)
			{
				text2 = "";
			}
			text = text.Replace("%20", " ");
			text = text.Replace("%3F", "?");
			text2 = text2.Replace("%20", " ");
			text2 = text2.Replace("%3F", "?");
			string[] array = text.Split(new char[]
			{
				'?'
			});
			if (array.Length == 2)
			{
				text = array[0];
				this.OutputString = "";
				string b = "";
				foreach (string s in array[1].Split(new char[]
				{
					'&'
				}))
				{
					string[] array3 = s.Split(new char[]
					{
						'='
					});
					if (array3.Length == 2 && array3[1].Length > 0)
					{
						string str = string.Concat(array3[0].ToLower(), array3[1]);
						if (array3[0].Length == 1 || array3[0] == "return" || array3[0] == "next")
						{
							if (b != "g71" && b != "g72" && b != "g73" && b != "g74" && b != "g75")
							{
								this.OutputString = this.OutputString + array3[0] + array3[1] + " ";
							}
							else
							{
								this.WriteTheOutput(array3);
							}
						}
						else if (array3[0].Length == 3)
						{
							this.WriteTheOutput(array3);
						}
						if (array3[0] == "comment")
						{
							string text3 = array3[1];
							text3 = Uri.UnescapeDataString(text3);
							text3 = text3.Replace("%C1", "Á");
							text3 = text3.Replace("%C9", "É");
							text3 = text3.Replace("%CD", "Í");
							text3 = text3.Replace("%D3", "Ó");
							text3 = text3.Replace("%D6", "Ö");
							text3 = text3.Replace("%DA", "Ú");
							text3 = text3.Replace("%DC", "Ü");
							text3 = text3.Replace("%E1", "á");
							text3 = text3.Replace("%E9", "é");
							text3 = text3.Replace("%ED", "í");
							text3 = text3.Replace("%F3", "ó");
							text3 = text3.Replace("%F6", "ö");
							text3 = text3.Replace("%FA", "ú");
							text3 = text3.Replace("%FC", "ü");
							text3 = text3.Replace("%F5", "ő");
							text3 = text3.Replace("%D5", "Ő");
							text3 = text3.Replace("%FB", "ű");
							text3 = text3.Replace("%DB", "Ű");
							text3 = text3.Replace("%2C", ",");
							text3 = text3.Replace("+", " ");
							this.OutputString = this.OutputString + "(" + text3 + ") ";
						}
					}
				}
				VELRETOREditor.OKCancelOther result = VELRETOREditor.OKCancelOther.Cancel;
				int num = this.OutputString.IndexOf("return");
				if (num > -1)
				{
					int num2 = this.OutputString.IndexOf("next");
					if (num2 != -1)
					{
						num2 += 4;
						int num3 = this.OutputString.IndexOf(' ', num2);
						if (num3 == -1)
						{
							num3 = this.OutputString.Length;
						}
						this.NextString = this.OutputString.Substring(num2, num3 - num2);
					}
					if (this.OutputString.IndexOf("OK", num) > -1)
					{
						this.OutputString = this.OutputString.Substring(0, num);
						result = VELRETOREditor.OKCancelOther.OK;
					}
					else if (this.OutputString.IndexOf("Next", num) > -1)
					{
						result = VELRETOREditor.OKCancelOther.Next;
					}
					else if (this.OutputString.IndexOf("Skip", num) > -1)
					{
						result = VELRETOREditor.OKCancelOther.Skip;
					}
					else if (this.OutputString.IndexOf("Home", num) > -1)
					{
						result = VELRETOREditor.OKCancelOther.Home;
					}
					else
					{
						result = VELRETOREditor.OKCancelOther.Cancel;
					}
					return result;
				}
			}
			int num4 = text2.LastIndexOf('/');
			if (num4 == -1)
			{
				num4 = 0;
			}
			if (text2.Length > 0 && !text2.Substring(num4 + 1).StartsWith("wizard", StringComparison.Ordinal))
			{
				this.CurrentIndex = text2;
				return VELRETOREditor.OKCancelOther.Index;
			}
			return VELRETOREditor.OKCancelOther.Other;
		}

		private static string RemoveChar(string RemoveChar, string input, int Count, int IStrart)
		{
			string text = input;
			if (input.Length < IStrart + Count || RemoveChar.Length < IStrart + Count)
			{
				return input;
			}
			for (int i = IStrart; i < Count + IStrart; i++)
			{
				if (text[i] != RemoveChar[i])
				{
					return input;
				}
			}
			text = text.Remove(IStrart, Count);
			return text;
		}

		private string CreateHtml2(string s, string sl)
		{
			s = s.Replace("%20", " ");
			s = s.Replace("%3F", "?");
			sl = sl.Replace("%20", " ");
			sl = sl.Replace("%3F", "?");
			string result = "";
			string[] array = this.InputString.ToLower().Split(new char[]
			{
				' '
			});
			string text = VELRETOREditor.RemoveChar("file:///", s, 8, 0);
			text = VELRETOREditor.RemoveChar("file://", text, 7, 0);
			string[] array2 = new string[array.Length];
			string text2 = "";
			string text3 = "";
			string text4 = "";
			bool flag = true;
			string text5 = this.InputString.ToLower();
			this.InputString = "";
			for (int i = 0; i < text5.Length; i++)
			{
				if (i < text5.Length - 1 && (('0' <= text5[i] && text5[i] <= '9') || text5[i] == '.') && 'a' <= text5[i + 1] && text5[i + 1] <= 'z')
				{
					this.InputString += text5[i].ToString();
					this.InputString += " ";
				}
				else
				{
					this.InputString += text5[i].ToString();
				}
			}
			try
			{
				if (sl.Length > 0)
				{
					sl = VELRETOREditor.RemoveChar("file:///", sl, 8, 0);
					using (StreamReader streamReader = new StreamReader(sl, Encoding.UTF8))
					{
						HtmlDocument htmlDocument = new HtmlDocument(streamReader.ReadToEnd());
						for (int j = 0; j < array.Length; j++)
						{
							text2 = array[j];
							array2[j] = text2;
						}
						this.Sort(array2, this.NoWindowOpener);
						foreach (HtmlElement input in htmlDocument.GetAllElement("input"))
						{
							string text6 = "";
							this.SetCtrlLang(input);
							if (this.InputString.Length > 0)
							{
								foreach (string text7 in array2)
								{
									if (!flag && text7 != text4 && text6.Length == 3 && text7.Length > 0 && input.GetAttribute(out text6, "name"))
									{
										text3 = text7.Substring(0, 1) + text6.Substring(1);
									}
									if (input.GetAttribute(out text6, "name") && text7.Length > 0 && (text6.ToLower() == text7.Substring(0, 1) || text6.ToLower() == text3 || text6.ToLower() == "▲d" || text6.ToLower() == "▲u"))
									{
										try
										{
											if (text6.Length == 1)
											{
												if (text6.ToLower()[0] != 'g')
												{
													input.SetAttribute("value", text7.Substring(1));
												}
												else if (text6.ToLower()[0] == 'g' & flag)
												{
													input.SetAttribute("value", text7.Substring(1));
													text4 = text7;
													flag = false;
												}
											}
											this.whichCode(text6, text7, flag, text4, input);
										}
										catch
										{
										}
									}
								}
							}
						}
						result = htmlDocument.WriteHtmlDocument();
						this.macroEditor.DocumentText = result;
					}
					text = s + "2";
					using (StreamWriter streamWriter2 = new StreamWriter(sl + "2", false, Encoding.UTF8))
					{
						streamWriter2.Write(result);
					}
				}
			}
			catch (Exception ex)
			{
				VELRETORMessageBox.Show(ex.Message);
			}
			return text;
		}

		private void WriteTheOutput(string[] vals)
		{
			if (vals[0].Length == 3 && vals[0].ToLower().Substring(0, 1) == "g")
			{
				int num = Convert.ToInt32(vals[0].Substring(1));
				this.gValue[num] = vals[1];
				this.OutputString = this.OutputString + vals[0].Substring(0, 1) + this.gValue[num] + " ";
				return;
			}
			if (vals[0].Length == 3 && vals[0].ToLower().Substring(0, 1) == "m")
			{
				int num2 = Convert.ToInt32(vals[0].Substring(1));
				this.mValue[num2] = vals[1];
				this.OutputString = this.OutputString + vals[0].Substring(0, 1) + this.mValue[num2] + " ";
			}
		}

		private void whichCode(string name, string addr, bool OtherG, string firstG, HtmlElement input)
		{
			int num = Convert.ToInt32(addr.Substring(1));
			int num2 = this.gGroupAssign[num];
			int num3 = Convert.ToInt32(addr.Substring(1));
			int num4 = this.mGroupAssign[num3];
			if (name.ToLower()[0] == 'g' && name.Length == 3 && !OtherG && addr != firstG && addr != "" && num2 == Convert.ToInt32(name.Substring(1)))
			{
				try
				{
					this.gValue[num2] = addr.Substring(1);
					input.SetAttribute("value", this.gValue[num2]);
					return;
				}
				catch
				{
					return;
				}
			}
			if (name.ToLower()[0] == 'm' && name.Length == 3 && addr != "" && num4 == Convert.ToInt32(name.Substring(1)))
			{
				Convert.ToInt32(name.Substring(1));
				try
				{
					this.mValue[num4] = addr.Substring(1);
					input.SetAttribute("value", this.mValue[num4]);
				}
				catch
				{
				}
			}
		}

		private void Sort(string[] helper, string[] NoWindowOpener)
		{
			string text = "";
			for (int i = 0; i < helper.Length - 1; i++)
			{
				for (int j = 0; j < NoWindowOpener.Length; j++)
				{
					if (NoWindowOpener[j].Equals(helper[i]))
					{
						text = helper[i];
						if (helper[1] == "" && NoWindowOpener[j].Contains(helper[i - 1]))
						{
							helper[i] = helper[i - 1];
							helper[i - 1] = text;
						}
						else if (helper[i + 1] != "")
						{
							helper[i] = helper[i + 1];
							helper[i + 1] = text;
						}
					}
				}
			}
		}

		private void SetCtrlLang(HtmlElement input)
		{
			Params.FormTypeEnum type = Params.Channel[0].Type;
			if (type == Params.FormTypeEnum.Lathe)
			{
				this.SetAttrib(input, "ctrltype", "lathe");
			}
			else if (type == Params.FormTypeEnum.Mill)
			{
				this.SetAttrib(input, "ctrltype", "mill");
			}
			string text = Language.Culture.Name.ToLower();
			if (text == "en-en" || text == "en-us")
			{
				this.SetAttrib(input, "language", "en-en");
				return;
			}
			this.SetAttrib(input, "language", "hu-hu");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.textBox = new NumericTextBox();
			this.macroEditor = new WebBrowser();
			this.geryPanel = new Panel();
			this.splitter = new TouchSplitter();
			this.SuspendLayout();
			this.textBox.AllEnabled = true;
			this.textBox.Location = new Point(0, 0);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.ScrollBars = ScrollBars.Both;
			this.textBox.Size = new Size(75, 129);
			this.textBox.TabIndex = 0;
			this.textBox.WordWrap = false;
			this.macroEditor.TabIndex = 2;
			this.macroEditor.Location = new Point(80, 0);
			this.macroEditor.Name = "macroEditor";
			this.macroEditor.Size = new Size(70, 129);
			this.macroEditor.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
			this.AutoScaleDimensions = new SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.splitter.TabIndex = 3;
			this.textBox.Dock = DockStyle.Left;
			this.splitter.Dock = DockStyle.Left;
			this.macroEditor.Dock = DockStyle.Fill;
			this.geryPanel.Controls.Add(this.macroEditor);
			this.geryPanel.Controls.Add(this.splitter);
			this.geryPanel.Controls.Add(this.textBox);
			this.Controls.Add(this.geryPanel);
			this.Name = "VELRETOREditor";
			this.ResumeLayout(false);
		}
	}
}
