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
	/// <summary>
	/// The bottom iHeight pixels of the control are not covered by geryPanel and form the status
	/// strip; OnPaint draws it, OnMouseDown hit-tests it, and the partial Invalidate calls in this
	/// class repaint only that band.
	/// </summary>
	public class VELRETOREditor : UserControl
	{
		/// <summary>
		/// Raised through SelectionChangedFire; value is the selection start after a mouse
		/// selection, or -22 when the inner text box reports a negative value.
		/// </summary>
		public delegate void EventSelChangedDelegate(Control sender, int value, bool bymouse);

		/// <summary>
		/// Handlers receive an input string and a page address and return text; FireMacroEditor
		/// returns an empty string when no handler is attached.
		/// </summary>
		public delegate string MacroEditorDelagate(string iInputString, string iUrl);

		/// <summary>
		/// Result of DocCompleted for one browser navigation: OK, Next, Skip and Home come from the
		/// text after "return" in a wizard page's query, Index marks a local page whose name does
		/// not start with "wizard", and Other covers everything else.
		/// </summary>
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

		/// <summary>
		/// Handlers receive a G code and either the current line or an empty string, and return the
		/// text to insert; with no handler the call yields an empty string.
		/// </summary>
		public delegate string delTurningCycleDlg(int code, string iInput);

		/// <summary>
		/// State of the line scanner in textBox_KeyUp: None waits for a G or g, G follows the
		/// letter, and Number follows at least one digit.
		/// </summary>
		private enum eGState : int
		{
			None = 0,
			G,
			Number
		}

		/// <summary>
		/// Static, so one setting covers every instance; it selects ordinal or ordinal ignore-case
		/// comparison in IndexOf, IndexOfLast, TextRenumbering, SelectedTextLower and Replace.
		/// </summary>
		public static bool CaseSensitive;

		/// <summary>
		/// cbSize is filled once in the constructor; TextInsert reuses this struct for both
		/// scroll-info reads.
		/// </summary>
		private WinCEAPI.SCROLLINFO si = default(WinCEAPI.SCROLLINFO);

		private Timer timerRefr;

		private Panel panelProgress;

		private Label labelProgress;

		/// <summary>
		/// Count of carriage returns inserted so far by CheckAndRepairEnter; TimerRefr_Tick shows
		/// it in the progress label every 500 ms.
		/// </summary>
		public int ReplaceNr;

		/// <summary>
		/// Set by the progress panel's cancel button; CheckAndRepairEnter checks it at each line
		/// break it reaches and leaves its loop once it is set.
		/// </summary>
		private bool fbreakRepl;

		/// <summary>
		/// True when the last mouse press in the strip hit the insert/overwrite label;
		/// OnDoubleClick and GetChangeOverClick read it.
		/// </summary>
		private bool bClickWrite;

		/// <summary>
		/// True when the last mouse press hit the modified label; it can only become true while the
		/// text is modified.
		/// </summary>
		private bool bClickChange;

		/// <summary>
		/// Width of the insert or overwrite label chosen during the last paint; OnMouseDown uses it
		/// to find that label's left edge.
		/// </summary>
		private int widthEX;

		/// <summary>
		/// Left x of the modified label's rectangle from the last paint that drew it; OnMouseDown
		/// uses it as the left limit of that label's hit area.
		/// </summary>
		private int widthSX;

		/// <summary>
		/// Pixel widths measured once in the constructor for "| " plus the modified, insert and
		/// overwrite texts plus a trailing space; OnPaint and OnMouseDown lay out the strip from
		/// them.
		/// </summary>
		private int measM1;

		private int measM2;

		private int measM3;

		/// <summary>
		/// Width of a single "|" character; added back to rectangle positions so a colored box
		/// starts after its separator bar.
		/// </summary>
		private int measDif;

		/// <summary>
		/// File stream kept open after SaveFile(false); OpenFile then reads through it and
		/// SaveFile(true) writes through it, closes it and sets it to null.
		/// </summary>
		private Stream stream;

		/// <summary>
		/// Stripped address of the last index page handled; the Index case skips a new navigation
		/// when the page is the same.
		/// </summary>
		private string LastPage;

		/// <summary>
		/// Control width at the last RefreshLayout; a width change forces the panes to be resized
		/// even when automatic sizing is off.
		/// </summary>
		private int LastWidth;

		/// <summary>
		/// Caret position applied after OpenFile and by the InitStartPos setter; never negative.
		/// </summary>
		private int initStartPos;

		/// <summary>
		/// False while a search-all run is active; TextInsert and Select then skip scrolling and
		/// row updates.
		/// </summary>
		private bool bneedrefresh = true;

		/// <summary>
		/// When set, pressing Enter inserts a block number made from the row number, see
		/// textBox_KeyUp.
		/// </summary>
		private bool bAutoNr;

		/// <summary>
		/// Last size seen by OnResize, so repeated resize events with an unchanged size do no work.
		/// </summary>
		private int oldWidth;

		private int oldHeight;

		/// <summary>
		/// Height of the status strip: the measured height of "W" in viewFont plus 4 pixels.
		/// </summary>
		private int iHeight;

		private int iColNumber;

		/// <summary>
		/// Makes the first OnPaint scroll the caret into view once.
		/// </summary>
		private bool bFirst;

		/// <summary>
		/// Modified flag shown in the strip; set by the first text change and cleared only by
		/// OpenFile and a saving SaveFile.
		/// </summary>
		private bool bModified;

		private Font viewFont;

		/// <summary>
		/// True only when WizardCodes.ini exists, parses without an exception and yields at least
		/// one code; every wizard entry point checks it.
		/// </summary>
		private bool fWizardExists;

		private EventSelChangedDelegate _eSel;

		/// <summary>
		/// Wizard panel switch; when false RefreshLayout gives the whole width to the text box and
		/// typing does not open wizard pages.
		/// </summary>
		private bool fWizardOn;

		private bool fScriptErrorSupressed;

		/// <summary>
		/// The single digit after a dot in the G word handled by textBox_Wizard, 0 when there is
		/// none; CalcUrl adds it to the page name.
		/// </summary>
		private int numberp;

		/// <summary>
		/// Set from textBox_Wizard's argument; InsertMacro adds no trailing line break while it is
		/// set and then clears it.
		/// </summary>
		private bool fDoubleClick;

		/// <summary>
		/// Consecutive space key releases; the typing path opens a wizard page only when it equals
		/// 1, that is on the first space after another key.
		/// </summary>
		public int count;

		/// <summary>
		/// Scanner fields for textBox_KeyUp: number collects the digits after G, numbersign holds
		/// one digit after a dot, signstate marks that a dot was just read, and sign is the
		/// sub-code being compared.
		/// </summary>
		private eGState gState;

		private int number;

		private int numbersign;

		private bool signstate;

		private int sign;

		/// <summary>
		/// Last character from KeyPress; textBox_KeyUp scans the line only when it was a space, and
		/// InsertMacro clears it so the same space does not trigger again.
		/// </summary>
		private char KeyChar;

		/// <summary>
		/// Whether the wizard browser is open; toggled by textBox_Wizard, ShowFromEditor and
		/// velretorButton_Click.
		/// </summary>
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

		/// <summary>
		/// Indexed by G number 0 to 99, holding a group number or -1; whichCode uses it to place a
		/// G word into a group field such as "g02".
		/// </summary>
		private int[] gGroupAssign = new int[100];

		/// <summary>
		/// Indexed by M number 0 to 99; unset entries stay 0.
		/// </summary>
		private int[] mGroupAssign = new int[100];

		/// <summary>
		/// Values written into group fields, indexed by group number in whichCode and by the
		/// field's number in WriteTheOutput.
		/// </summary>
		private string[] gValue = new string[100];

		private string[] mValue = new string[100];

		/// <summary>
		/// File address of the last wizard page built by CalcUrl; CopyOriginalHtml turns it into
		/// the "box.html" variant.
		/// </summary>
		private string currentCycle = string.Empty;

		/// <summary>
		/// Parallel lists read from WizardCodes.ini: gCodes holds each code and gCodesSign the
		/// digit after its dot, or 0.
		/// </summary>
		private List<int> gCodes = new List<int>();

		private List<int> gCodesSign = new List<int>();

		private event EventHandler _eTextChanged;

		public event EventHandler EventTextChanged
		{
			add { _eTextChanged += value; }
			remove { _eTextChanged -= value; }
		}

		/// <summary>
		/// Called only from textBox_TextChanged, so handlers hear one event per change from
		/// unmodified to modified.
		/// </summary>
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

		/// <summary>
		/// Raised from OnDoubleClick when the preceding mouse press hit the modified or
		/// insert/overwrite label.
		/// </summary>
		private void FireClickStatus()
		{
			if (_eClickStatus != null)
			{
				_eClickStatus(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raised by the progress panel's cancel button after fbreakRepl is set.
		/// </summary>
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
			// The first paint scrolls the caret into view, see OnPaint.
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
			// The scroll-info API calls need the struct size in cbSize before TextInsert can use
			// si.
			this.si.cbSize = Marshal.SizeOf<WinCEAPI.SCROLLINFO>(this.si);
			// Sizes of the strip text are measured once here with viewFont; a failure in the label
			// measurements is swallowed and leaves those widths at 0.
			Graphics graphics = this.CreateGraphics();
			this.iHeight = Convert.ToInt32(graphics.MeasureString("W", this.viewFont).Height);
			try
			{
				this.measM1 = Convert.ToInt32(graphics.MeasureString("| " + ResourceDirectory.EditorModified + " ", this.viewFont).Width);
				this.measM2 = Convert.ToInt32(graphics.MeasureString("| " + ResourceDirectory.EditorInsert + " ", this.viewFont).Width);
				this.measM3 = Convert.ToInt32(graphics.MeasureString("| " + ResourceDirectory.EditorOverwrite + " ", this.viewFont).Width);
				this.measDif = Convert.ToInt32(graphics.MeasureString("|", this.viewFont).Width);
				// A short overwrite label gets half a bar width more so its colored box is not
				// tighter than the label.
				if (ResourceDirectory.EditorOverwrite.Length < 5)
				{
					this.measM3 += this.measDif / 2;
				}
			}
			catch
			{
			}
			graphics.Dispose();
			// Four pixels of padding on top of the text height; OnPaint draws the strip text 2
			// pixels below the strip's top.
			this.iHeight += 4;
			this.textBox.TextChanged += new EventHandler(textBox_TextChanged);
			// geryPanel holds the text box and browser and leaves the bottom strip free for
			// painting.
			this.geryPanel.Size = new Size(this.Width, this.Height - this.iHeight);
			this.textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
			this.textBox.KeyUp += new KeyEventHandler(textBox_KeyUp);
			this.textBox.KeyPress += new KeyPressEventHandler(textBox_KeyPress);
			this.textBox.MouseDown += new MouseEventHandler(textBox_MouseDown);
			this.textBox.MouseUp += new MouseEventHandler(textBox_MouseUp);
			this.textBox.DoubleClick += new EventHandler(TextBox_DoubleClick);
			string line = "";
			this.fWizardExists = true;
			bool dotSeen = false;
			string codeText = "";
			// Each non-empty line not starting with "//" gives one code: digits before the first
			// dot become the code and the first character after the dot becomes the sign, so
			// "81.1" gives 81 and 1 and "83" gives 83 and 0. Any exception turns the wizard off
			// while keeping codes already read.
			try
			{
				if (File.Exists(Config.PathHelpHTM + "WizardCodes.ini"))
				{
					using (StreamReader streamReader = new StreamReader(Config.PathHelpHTM + "WizardCodes.ini"))
					{
						while ((line = streamReader.ReadLine()) != null)
						{
							if (line.Length > 0 && !line.StartsWith("//", StringComparison.Ordinal))
							{
								int code = 0;
								int codeSign = 0;
								dotSeen = false;
								codeText = "";
								for (int i = 0; i < line.Length; i++)
								{
									if (line[i] == Convert.ToChar("."))
									{
										codeSign = Convert.ToInt32(Convert.ToString(line[i + 1]));
										dotSeen = true;
									}
									else if (!dotSeen)
									{
										codeText += Convert.ToString(line[i]);
									}
								}
								code = Convert.ToInt32(codeText);
								this.gCodes.Add(code);
								this.gCodesSign.Add(codeSign);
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
			// unarytags.ini, when present, replaces HtmlElement.UnaryTagList with one entry per
			// line; a read failure shows a message box and leaves the list unchanged.
			string configPath = Config.PathNameSystem + "Config\\";
			if (File.Exists(configPath + "unarytags.ini"))
			{
				List<string> unaryTags = new List<string>();
				try
				{
					using (StreamReader streamReader2 = new StreamReader(configPath + "unarytags.ini"))
					{
						string tag = "";
						while ((tag = streamReader2.ReadLine()) != null)
						{
							unaryTags.Add(tag);
						}
					}
					HtmlElement.UnaryTagList = unaryTags;
				}
				catch (Exception ex2)
				{
					VELRETORMessageBox.Show("unarytags.ini is missing or wrong\r\n" + ex2.Message);
				}
			}
			// -1 marks G numbers without a group, so whichCode never matches them against a
			// two-digit group field.
			for (int j = 0; j < this.gGroupAssign.Length; j++)
			{
				this.gGroupAssign[j] = -1;
			}
			// Example: G17, G18 and G19 all map to group 2, so whichever of them appears on the
			// line fills the page field named "g02".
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
			// M3, M4 and M5 map to group 1 and M8, M9 to group 2, so "m8" fills a field named
			// "m02".
			this.mGroupAssign[3] = 1;
			this.mGroupAssign[4] = 1;
			this.mGroupAssign[5] = 1;
			this.mGroupAssign[8] = 2;
			this.mGroupAssign[9] = 2;
			if (this.gCodes.Count == 0)
			{
				this.fWizardExists = false;
			}
			// Points the browser at the index page for the first channel's form type.
			this.SetIndexToUrl();
		}

		/// <summary>
		/// Line text handed to the wizard page; CreateHtml2 lowercases it and stores it back with
		/// spaces inserted between words.
		/// </summary>
		public string InputString = "";

		/// <summary>
		/// Text built by DocCompleted from a page's query string; InsertMacro writes it over the
		/// current line.
		/// </summary>
		public string OutputString = "";

		/// <summary>
		/// Page name taken from a "next" query value; SetNextUrl resolves it inside the language's
		/// Wizard folder.
		/// </summary>
		public string NextString = "index.html";

		/// <summary>
		/// Address of the index page the browser returns to after OK and Cancel; DocCompleted
		/// updates it whenever a non-wizard local page loads.
		/// </summary>
		public string CurrentIndex = "index.html";

		/// <summary>
		/// Holds the same numbers that get a group in gGroupAssign; Sort compares input words
		/// against these entries.
		/// </summary>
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

		/// <summary>
		/// Double click passes true, so textBox_Wizard opens a page only for codes listed in gCodes
		/// and InsertMacro adds no line break.
		/// </summary>
		private void TextBox_DoubleClick(object sender, EventArgs e)
		{
			this.textBox_Wizard(true);
		}

		/// <summary>
		/// Uses indexlathe.html for a lathe first channel and index.html otherwise, but only when
		/// index.html exists in the language's Wizard folder; any exception, such as an empty
		/// channel list, leaves the browser unchanged.
		/// </summary>
		private void SetIndexToUrl()
		{
			try
			{
				Params.FormTypeEnum type = Params.Channel[0].Type;
				if (File.Exists(Config.PathHelpHTM + Config.LanguageHelp + "\\Wizard\\index.html"))
				{
					string indexUrl = "file://" + Config.PathHelpHTM + Config.LanguageHelp + "\\Wizard";
					if (type == Params.FormTypeEnum.Lathe)
					{
						indexUrl += "\\indexlathe.html";
					}
					else
					{
						indexUrl += "\\index.html";
					}
					this.NextString = indexUrl;
					this.CurrentIndex = indexUrl;
					Uri url = new Uri(indexUrl);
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

		/// <summary>
		/// A negative value from the inner text box is passed on as -22 with bymouse true; other
		/// values are not forwarded here.
		/// </summary>
		private void textBox_SelectionTextChanged(Control sender, int value, EventArgs e)
		{
			if (value < 0)
			{
				this.SelectionChangedFire(-22, true);
			}
		}

		/// <summary>
		/// Negative values are stored as 0; the caret moves and scrolls only when the position lies
		/// inside the current text, otherwise the value waits for OpenFile.
		/// </summary>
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
				// Off the CE platform every assignment is applied; on CE the font is replaced only
				// when name, size or style differ.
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

		/// <summary>
		/// Empty text gives -1 and a start beyond the end restarts at 0; the comparison follows the
		/// static CaseSensitive flag.
		/// </summary>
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

		/// <summary>
		/// A negative start searches back from the end of the text.
		/// </summary>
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

		/// <summary>
		/// Returns '\0' past the end; unlike GetcharFromPos it does not test for a negative index.
		/// </summary>
		public char GetCharText(int index)
		{
			if (index < this.textBox.TextLength)
			{
				return this.textBox.Text[index];
			}
			return '\0';
		}

		private string strMessage = "";

		/// <summary>
		/// Painted in the strip in place of the status line while non-empty; errorText takes
		/// priority over it in OnPaint.
		/// </summary>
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

		/// <summary>
		/// A negative length just places the caret at start; index errors from the text box are
		/// swallowed.
		/// </summary>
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

		/// <summary>
		/// Cut, Copy and Paste each send one fixed message straight to the text box's window handle
		/// with zero parameters.
		/// </summary>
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

		/// <summary>
		/// Replaces the selection with strText and returns 1, or 0 when an exception was swallowed.
		/// While refreshing it reads the vertical scroll position before the insert; when that
		/// differs afterwards, it sets it back through the scroll API and a message before
		/// scrolling to the caret.
		/// </summary>
		public int TextInsert(string strText)
		{
			try
			{
				int scrollPos = -1;
				if (this.bneedrefresh)
				{
					this.textBox.SuspendLayout();
					this.si.fMask = 4u;
					if (WinCEAPI.APIGetScrollInfo(this.textBox.Handle, 1, ref this.si))
					{
						scrollPos = this.si.nPos;
					}
					this.GetRowNumberCalc();
				}
				this.textBox.SelectedText = strText;
				if (this.bneedrefresh)
				{
					this.GetRowNumberCalc();
					if (this.textBox.GetType() == typeof(NumericTextBox) && WinCEAPI.APIGetScrollInfo(this.textBox.Handle, 1, ref this.si) && scrollPos != -1 && scrollPos != this.si.nPos)
					{
						WinCEAPI.APISetScrollPos(this.textBox.Handle, Orientation.Vertical, scrollPos, true);
						WinCEAPI.SendMessage(this.textBox.Handle, 182, 0, scrollPos);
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

		/// <summary>
		/// Inserts at the start of the caret's line: with text "A\nB" and the caret at 2, the
		/// previous "\n" is at 1 and insertion happens at 2. With no earlier break the index is -1
		/// and text goes in at 0; a null strText returns that break index without inserting.
		/// </summary>
		public int TextForefrontInsert(string strText)
		{
			int prevLineBreak = this.textBox.Text.LastIndexOf("\n", this.textBox.SelectionStart);
			if (strText == null)
			{
				return prevLineBreak;
			}
			this.textBox.Select(prevLineBreak + 1, 0);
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

		/// <summary>
		/// Always returns true; locked only suspends the text box's layout.
		/// </summary>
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

		/// <summary>
		/// An empty name clears the text. Otherwise the encoding is detected and the text is read
		/// from the file, or from the held stream when SaveFile(false) opened one; false comes back
		/// with the message in errorText on any exception.
		/// </summary>
		public bool OpenFile(string fileName)
		{
			try
			{
				this.errorText = "";
				if (fileName.Length == 0)
				{
					// bModified is raised before the text is set so textBox_TextChanged does not
					// fire EventTextChanged for the load, then cleared at the end.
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
						// The held stream is rewound before the reader's first read so the whole
						// file is loaded.
						this.stream.Position = 0L;
					}
					this.bModified = true;
					// Under 500000 bytes, NUL characters are replaced with a visible symbol;
					// larger files load unchanged.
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
					// The reader is closed only for a plain file; closing it on the held stream
					// would close that stream too.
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

		/// <summary>
		/// save false closes any held stream and opens the file for reading and writing, kept for
		/// later calls. save true truncates and writes the text through the held stream or a newly
		/// created one, then closes it and sets it to null. FileChangedStop stays raised during the
		/// write and is cleared on failure too.
		/// </summary>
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
					// Text without any CR gets every LF turned into CRLF, so "a\nb" is written as
					// "a\r\nb"; otherwise each "\n\r\r" becomes CRLF, and text with neither is
					// written as is.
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

		/// <summary>
		/// Toggles insert/overwrite and repaints only the strip; overwrite itself is emulated in
		/// textBox_KeyPress.
		/// </summary>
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

		/// <summary>
		/// Renumbers lines in the selection, or in the whole text when nothing is selected, and
		/// returns how many lines got a number. Each line first loses an existing chN followed by
		/// digits, then gets chN, iStart plus count times iStep, and nextString. With chN 'N',
		/// iStart 10, iStep 10 and empty nextString, a line "N5 G0" becomes "N10 G0" and the next
		/// numbered line gets N20.
		/// </summary>
		public int TextRenumbering(char chN, string nextString, int iStart, int iStep)
		{
			int textLength = this.textBox.TextLength;
			if (textLength < 1)
			{
				return 0;
			}
			string text = this.textBox.Text;
			int numberedCount = 0;
			string numberText = "";
			int caretPos = this.textBox.SelectionStart;
			int lineStart = caretPos;
			int rangeEnd = lineStart + this.textBox.SelectionLength;
			if (lineStart == rangeEnd)
			{
				lineStart = 0;
				rangeEnd = textLength;
			}
			int scanPos = 0;
			int lineBreak = -1;
			// The range moves back to the start of the line holding the selection start; when no
			// earlier break is found, the range begins after the first "\n", so the first line of
			// the text is not numbered.
			if (lineStart > 0)
			{
				lineBreak = text.LastIndexOf("\n", lineStart);
			}
			if (lineBreak != -1)
			{
				lineStart = lineBreak + 1;
			}
			else
			{
				lineStart = 0;
				lineBreak = text.IndexOf("\n", lineStart);
				if (lineBreak != -1)
				{
					lineStart = lineBreak + 1;
				}
			}
			// Text after the last "\n" is outside the range.
			lineBreak = text.LastIndexOf("\n", textLength);
			if (lineBreak != -1 && rangeEnd > lineBreak)
			{
				rangeEnd = lineBreak;
			}
			if (lineStart > rangeEnd)
			{
				return 0;
			}
			int insertPos = 0;
			do
			{
				if (!VELRETOREditor.CaseSensitive)
				{
					scanPos = text.IndexOf(chN.ToString(), lineStart, StringComparison.OrdinalIgnoreCase);
				}
				else
				{
					scanPos = text.IndexOf(chN.ToString(), lineStart);
				}
				if (scanPos != -1)
				{
					int oldNumberStart = scanPos;
					char c = ' ';
					do
					{
						scanPos++;
						if (scanPos >= rangeEnd)
						{
							break;
						}
						c = text[scanPos];
					}
					while (c >= '0' && c <= '9');
					// The old number is removed only if at least one digit follows the letter;
					// rangeEnd and the caret shift by the removed length so later positions stay
					// valid.
					if (scanPos - oldNumberStart > 1)
					{
						text = text.Remove(oldNumberStart, scanPos - oldNumberStart);
						rangeEnd -= scanPos - oldNumberStart;
						if (lineStart < caretPos)
						{
							caretPos -= scanPos - oldNumberStart;
						}
					}
				}
				// A step of 0 inserts nothing, so existing numbers are just stripped.
				if (iStep == 0)
				{
					numberText = "";
				}
				else
				{
					numberText = chN.ToString() + (iStart + numberedCount * iStep).ToString() + nextString;
				}
				bool skipLine = false;
				bool firstChar = true;
				insertPos = lineStart;
				char lineChar = ' ';
				scanPos = lineStart;
				bool scanning = true;
				bool afterSlash = false;
				// Leading spaces and '/' are skipped, as are digits right after a '/', so a line
				// "/1 G0" gets its number between "/1" and " G0".
				do
				{
					lineChar = text[scanPos];
					if (afterSlash)
					{
						if (lineChar < '0' || lineChar > '9')
						{
							scanning = false;
							if (lineStart != scanPos)
							{
								insertPos = scanPos;
							}
							lineStart = scanPos;
						}
					}
					else
					{
						afterSlash = (lineChar == '/');
						if (firstChar)
						{
							firstChar = false;
							// Lines beginning with CR, LF or '%' keep no new number and are not
							// counted.
							skipLine = (lineChar == '\r' || lineChar == '\n' || lineChar == '%');
						}
						switch (lineChar)
						{
						case ' ':
						case '/':
							break;
						default:
							scanning = false;
							break;
						}
					}
					scanPos++;
				}
				while (scanning);
				if (!skipLine)
				{
					text = text.Insert(insertPos, numberText);
					rangeEnd += numberText.Length;
					if (lineStart < caretPos)
					{
						caretPos += numberText.Length;
					}
				}
				lineBreak = text.IndexOf("\n", lineStart);
				if (lineBreak != -1)
				{
					lineStart = lineBreak + 1;
				}
				if (!skipLine)
				{
					numberedCount++;
				}
			}
			while (lineBreak != -1 && lineBreak < rangeEnd);
			// The text box is only rewritten when at least one line was numbered, with the caret
			// moved by the net change before it.
			if (numberedCount > 0)
			{
				this.textBox.Text = text;
				this.textBox.Select(caretPos, 0);
			}
			text = null;
			return numberedCount;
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
				// Changing the wizard switch recomputes pane widths at once.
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

		/// <summary>
		/// Selects from the current line's first character up to the next CRLF or the end of the
		/// text; a negative line start puts the caret at the end.
		/// </summary>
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
					int lineEnd = this.textBox.Text.IndexOf(Environment.NewLine, firstCharIndexOfCurrentLine);
					if (lineEnd < 0)
					{
						lineEnd = this.textBox.Text.Length;
					}
					this.textBox.Select(firstCharIndexOfCurrentLine, lineEnd - firstCharIndexOfCurrentLine);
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
				// Assigning goes through TextInsert, so it keeps the scroll position and refresh
				// handling of that method.
				this.TextInsert(value);
			}
		}

		public string SelectedTextLower
		{
			get
			{
				// Lowercased only when searches ignore case, so callers can compare with
				// lowercased search text.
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

		/// <summary>
		/// Builds the right-hand strip text, such as "| Modified | Insert"; OnPaint draws it
		/// right-aligned against Width - 5.
		/// </summary>
		private string GetUnterLine()
		{
			string modifiedText = "";
			string modeText = "";
			if (this.bModified)
			{
				modifiedText = ResourceDirectory.EditorModified;
			}
			else
			{
				modifiedText = ResourceDirectory.EditorUnmodified;
			}
			if (this.bInsert)
			{
				modeText = ResourceDirectory.EditorInsert;
			}
			else
			{
				modeText = ResourceDirectory.EditorOverwrite;
			}
			return "| " + modifiedText + " | " + modeText;
		}

		private int iRowNumber = 1;

		public int GetRowNumber
		{
			get
			{
				return this.iRowNumber;
			}
		}

		/// <summary>
		/// Works out the 1-based row and the column relative to the start of the caret's line; when
		/// a selection starts before that line, the row comes from startChar and the column from
		/// the selection end. Only the strip is repainted, and only when row or column changed.
		/// </summary>
		private int GetRowNumberFromChar(int startChar)
		{
			// Passing -1 asks the edit control about the current line instead of a given
			// character.
			int row = WinCEAPI.SendMessage(this.textBox.Handle, WinCEAPI.EM_LINEFROMCHAR, -1, 0) + 1;
			int lineStartChar = WinCEAPI.SendMessage(this.textBox.Handle, WinCEAPI.EM_LINEINDEX, -1, 0);
			int col = 0;
			if (this.textBox.SelectionLength > 0 && this.textBox.SelectionStart < lineStartChar)
			{
				row = WinCEAPI.SendMessage(this.textBox.Handle, WinCEAPI.EM_LINEFROMCHAR, startChar, 0) + 1;
				col = this.textBox.SelectionStart + this.textBox.SelectionLength - lineStartChar;
			}
			else
			{
				col = this.textBox.SelectionStart - lineStartChar;
			}
			if (this.iRowNumber != row || this.iColNumber != col)
			{
				this.iRowNumber = row;
				this.iColNumber = col;
				base.Invalidate(new Rectangle(0, this.Height - this.iHeight, this.Width, this.iHeight));
			}
			return row;
		}

		public void NewFile(string text)
		{
			this.textBox.Text = text;
			this.GetRowNumberCalc();
		}

		/// <summary>
		/// A press inside the strip tests the right-hand labels: from Width - 5 - widthEX + measDif
		/// to the right edge is the insert/overwrite label, and from widthSX up to that point is
		/// the modified label, active only while modified. Both widths come from the last paint.
		/// </summary>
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

		/// <summary>
		/// Draws "line: row.col" at the left and the status text at the right, with a
		/// warning-colored box behind the overwrite label and an error-colored box behind the
		/// modified label. errorText, then strMessage, replaces this whole line when set; paint
		/// errors are swallowed.
		/// </summary>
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
					// Boxes are placed from the right edge: with Width 400, measM1 60, measM2 50
					// and measDif 4, the modified box in insert mode starts at 400 - 5 - 60 - 50 +
					// 4 = 289 and is 60 wide.
					if (this.bModified || !this.bInsert)
					{
						SolidBrush solidBrush = new SolidBrush(VELRETORColors.WarningColor);
						int markX = 0;
						int markWidth = 0;
						if (!this.bInsert)
						{
							markWidth = this.measM3;
							markX = this.Width - 5 - markWidth + this.measDif;
							e.Graphics.FillRectangle(solidBrush, markX, this.Height - this.iHeight, markWidth, this.iHeight);
						}
						if (this.bModified)
						{
							solidBrush.Color = VELRETORColors.ErrorColor;
							markWidth = this.measM1;
							if (this.bInsert)
							{
								markX = this.Width - 5 - this.measM1 - this.measM2 + this.measDif;
							}
							else
							{
								markX = this.Width - 5 - this.measM1 - this.measM3 + this.measDif;
							}
							// Stored for OnMouseDown; it is only updated when the modified box is
							// drawn.
							this.widthSX = markX;
							e.Graphics.FillRectangle(solidBrush, markX, this.Height - this.iHeight, markWidth, this.iHeight);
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

		/// <summary>
		/// Work, including the base call, happens only when width or height really changed.
		/// </summary>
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

		/// <summary>
		/// Gives the text box 80 percent of the width while an "index.html" page is shown, 60
		/// percent for pages whose address has no "wizard_", and half for wizard pages; with the
		/// wizard off it gets the full width. With Width 500 an index page leaves 100 pixels for
		/// the browser.
		/// </summary>
		private void RefreshLayout()
		{
			int textboxWidth = this.Width / 2;
			if (this.macroEditor.Url != null && this.macroEditor.Url.AbsoluteUri != null)
			{
				if (this.macroEditor.Url.AbsoluteUri.IndexOf("index.html") >= 0)
				{
					textboxWidth = 80 * this.Width / 100;
				}
				else if (this.macroEditor.Url.AbsoluteUri.IndexOf("wizard_") < 0)
				{
					textboxWidth = 60 * this.Width / 100;
				}
			}
			if (!this.WizardOn)
			{
				textboxWidth = this.Width;
			}
			// With the wizard on and automatic sizing off, sizes are only reapplied when the width
			// changed, so a layout set by dragging the splitter survives other refreshes.
			if (!this.WizardOn || this.fWizardAutSize || this.LastWidth != this.Width)
			{
				this.SetWebbar(textboxWidth);
			}
			this.LastWidth = this.Width;
		}

		/// <summary>
		/// The browser takes the remaining width to the right of the text box; both leave the strip
		/// free at the bottom.
		/// </summary>
		private void SetWebbar(int textboxWidth)
		{
			int webbarWidth = this.Width - textboxWidth;
			this.textBox.Size = new Size(textboxWidth, this.Height - this.iHeight);
			this.macroEditor.Size = new Size(webbarWidth, this.Height - this.iHeight);
			this.macroEditor.Location = new Point(textboxWidth, 0);
			this.macroEditor.Visible = true;
		}

		/// <summary>
		/// Unhooks the text box handlers and disposes the inner parts, setting them to null;
		/// GetTextboxIsFocused and ScrollToCaret check for null and return quietly afterwards.
		/// </summary>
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

		/// <summary>
		/// Only the first change after a clean state fires EventTextChanged and repaints; later
		/// changes do nothing until OpenFile or SaveFile clears bModified.
		/// </summary>
		private void textBox_TextChanged(object sender, EventArgs e)
		{
			if (!this.bModified)
			{
				this.FireTextChanged();
				this.bModified = true;
				base.Invalidate();
			}
		}

		/// <summary>
		/// Recomputes row and column from the selection end; errors, such as a text box without a
		/// handle, are swallowed.
		/// </summary>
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

		/// <summary>
		/// Builds a wizard page address: code 81 with sub-code 1 gives
		/// "...\Wizard\wizard_G81.1.html", sub-code 0 gives "wizard_G81.html", and 73 or 74 on a
		/// lathe gives "wizard_G73lathe.html".
		/// </summary>
		private string CalcUrl(int number, int numberpp)
		{
			Params.FormTypeEnum type = Params.Channel[0].Type;
			string latheSuffix = string.Empty;
			if ((number == 73 || number == 74) && type == Params.FormTypeEnum.Lathe)
			{
				latheSuffix = "lathe";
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
					latheSuffix,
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
				latheSuffix,
				".html"
			});
		}

		/// <summary>
		/// Opens the wizard page for the G word of the current line, or closes the web bar when it
		/// is already open. The first parenthesized comment is removed, words are split on spaces
		/// and tabs, and the selected text, or else the last word starting with G, is parsed. Any
		/// exception, such as a line without a G word, ends the call without action.
		/// </summary>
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
					int lineStart;
					int lineEnd;
					this.GetLine(out lineStart, out lineEnd);
					string strTemp = this.textBox.Text.Substring(lineStart, lineEnd - lineStart);
					// Only the first "(" and its next ")" are removed, so a G inside that comment
					// is ignored.
					int commentOpen = strTemp.IndexOf('(');
					int commentClose = -1;
					if (commentOpen != -1)
					{
						commentClose = strTemp.IndexOf(')', commentOpen);
						if (commentClose > commentOpen)
						{
							strTemp = strTemp.Substring(0, commentOpen) + strTemp.Substring(commentClose + 1);
						}
					}
					string[] words = strTemp.Split(new char[]
					{
						' ',
						'\t'
					}, StringSplitOptions.RemoveEmptyEntries);
					string[] gWords = new string[words.Length];
					string gWord = "";
					int gWordCount = 0;
					for (int i = 0; i < words.Length; i++)
					{
						if (words[i].Length > 0 && (words[i][0] == 'G' || words[i][0] == 'g'))
						{
							gWord = words[i];
							gWords[gWordCount++] = gWord;
						}
					}
					string codeText = "";
					string subCodeText = "";
					this.numberp = 0;
					int codeEnd = 0;
					int gWordIndex = 0;
					for (int j = 0; j < gWords.Length; j++)
					{
						if (this.textBox.SelectedText != "")
						{
							for (gWordIndex = 0; this.textBox.SelectedText == gWords[gWordIndex] && gWordIndex >= gWords.Length; gWordIndex++)
							{
							}
							gWord = this.textBox.SelectedText;
							char[] trimChars = new char[0];
							gWord = gWord.TrimEnd(trimChars);
						}
						else
						{
							gWords[gWordIndex] = gWord;
						}
						// The code ends at the first letter after the G, so "G81X5" gives "81";
						// the digit after a dot becomes numberp, so "G81.1" gives 81 and 1.
						int gIndex = VELRETOREditor.calcMaxInd(gWord);
						if (gIndex > -1)
						{
							codeEnd = gIndex + 1;
							while (codeEnd < gWord.Length && (('a' > gWord[codeEnd] || gWord[codeEnd] > 'z') && ('A' > gWord[codeEnd] || gWord[codeEnd] > 'Z')))
							{
								codeEnd++;
							}
						}
						if (codeEnd < gWord.Length)
						{
							gWord = gWord.Substring(1, codeEnd - 1);
						}
						else
						{
							gWord = gWord.Substring(1);
						}
						for (int k = 0; k < gWord.Length; k++)
						{
							if (gWord[k] == '.')
							{
								subCodeText = Convert.ToString(gWord[k + 1]);
								this.numberp = Convert.ToInt32(subCodeText);
								break;
							}
							codeText += gWord[k].ToString();
						}
						int gCode = Convert.ToInt32(codeText);
						// A double click opens nothing for codes missing from WizardCodes.ini.
						if (dblClick && this.gCodes.IndexOf(gCode) == -1)
						{
							return;
						}
						string cycleUrl = "";
						Params.FormTypeEnum type = Params.Channel[0].Type;
						// G76 on a lathe goes to the turning cycle dialog with the whole line
						// instead of a page, and only while the wizard is on; a non-empty reply
						// replaces the line.
						if (gCode == 76 && type == Params.FormTypeEnum.Lathe)
						{
							if (this.WizardOn)
							{
								strTemp = this.textBox.Text.Substring(lineStart, lineEnd - lineStart);
								this.OutputString = this.TurningCycleDlg(gCode, strTemp);
								if (this.OutputString != string.Empty)
								{
									this.InsertMacro(VELRETOREditor.OKCancelOther.OK);
								}
							}
						}
						else
						{
							cycleUrl = this.CalcUrl(gCode, this.numberp);
							this.currentCycle = cycleUrl;
							if (File.Exists(cycleUrl.Substring(7)))
							{
								this.ShowFromEditor(strTemp, cycleUrl);
							}
						}
						// Only one G word is ever handled per call.
						break;
					}
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
		}

		/// <summary>
		/// Returns the larger index of 'G' and 'g', or -1 when neither occurs; for "xG1g2" it
		/// returns 3.
		/// </summary>
		private static int calcMaxInd(string Temp)
		{
			int upperIndex = Temp.IndexOf('G');
			int lowerIndex = Temp.IndexOf('g');
			if (upperIndex > lowerIndex)
			{
				return upperIndex;
			}
			return lowerIndex;
		}

		/// <summary>
		/// The line end is the first CR at or after the line start, else the first LF, else the end
		/// of the text.
		/// </summary>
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

		/// <summary>
		/// On the first space after another key, rescans the whole current line; a G number
		/// followed by a space opens the matching wizard page. With no dot the first listed entry
		/// for that number matches; with "G81.1 " only an entry with sub-code 1 matches.
		/// </summary>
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
					int lineStart;
					int lineEnd;
					this.GetLine(out lineStart, out lineEnd);
					this.gState = eGState.None;
					string lineText = this.textBox.Text.Substring(lineStart, lineEnd - lineStart);
					for (int i = 0; i < lineText.Length; i++)
					{
						char c = lineText[i];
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
								// Digits accumulate, so "G81" gives 8 then 81; a digit right after
								// a dot becomes numbersign instead.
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
								// G76 on a lathe opens the turning cycle dialog with empty input
								// and inserts whatever it returns.
								if (this.number == 76 && type == Params.FormTypeEnum.Lathe)
								{
									this.OutputString = this.TurningCycleDlg(this.number, "");
									this.InsertMacro(VELRETOREditor.OKCancelOther.OK);
									this.count = 0;
								}
								else
								{
									int codeIndex = 0;
									foreach (int gCode in this.gCodes)
									{
										this.sign = this.numbersign;
										if (this.numbersign > 0 && codeIndex < this.gCodesSign.Count)
										{
											this.sign = Convert.ToInt32(this.gCodesSign[codeIndex]);
										}
										if (this.number == gCode && this.numbersign == this.sign)
										{
											string cycleUrl = this.CalcUrl(this.number, this.sign);
											this.currentCycle = cycleUrl;
											// The page opens only if its file exists;
											// textBox_Wizard then parses the line again on its
											// own.
											if (File.Exists(cycleUrl.Substring(7)))
											{
												this.textBox_Wizard(false);
												break;
											}
										}
										codeIndex++;
									}
								}
							}
							else
							{
								// Any other character ends the current G word and the scan waits
								// for the next G.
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
			// With auto numbering, Enter inserts a block number from the new row: on row 3 it
			// inserts "N30 ".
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
			// Overwrite mode is emulated by selecting the next character, unless it is CR or LF,
			// so the typed character replaces it.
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

		/// <summary>
		/// Layout and repaint happen only when the value really changes.
		/// </summary>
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

		/// <summary>
		/// true hides refresh work, shows the progress panel, starts the label timer and sends a
		/// message with parameter 0 to the text box; false reverses all of this and sends the same
		/// message with 1.
		/// </summary>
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

		/// <summary>
		/// Builds the progress panel only once: a label docked at the top, a marquee bar at the
		/// bottom and a cancel button, plus the 500 ms label timer. Each call resets the label and
		/// sets the bar, which is the second control added, to 20.
		/// </summary>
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

		/// <summary>
		/// Inserts a CR before each LF that lacks one, inside the selection or the whole text, and
		/// returns the count, or -1 with the message shown in the strip. "a\nb\r\nc\n" becomes
		/// "a\r\nb\r\nc\r\n" and returns 2. Insertions made before a cancel are still written back.
		/// </summary>
		public int CheckAndRepairEnter()
		{
			int insertedCount = 0;
			try
			{
				this.ReplaceNr = 0;
				this.TextMessage = "";
				this.fbreakRepl = false;
				int selectionStart = this.textBox.SelectionStart;
				int scanPos = this.textBox.SelectionStart;
				int rangeEnd = this.textBox.SelectionLength;
				if (rangeEnd == 0)
				{
					scanPos = 0;
					rangeEnd = this.textBox.TextLength;
				}
				rangeEnd = scanPos + rangeEnd;
				string newText = null;
				this.textBox.SuspendLayout();
				int lineBreak = 0;
				do
				{
					if (newText != null)
					{
						lineBreak = newText.IndexOf("\n", scanPos);
					}
					else
					{
						lineBreak = this.textBox.Text.IndexOf("\n", scanPos);
					}
					if (lineBreak < 0)
					{
						scanPos = rangeEnd;
					}
					else
					{
						if (this.fbreakRepl)
						{
							break;
						}
						if (newText != null)
						{
							// An LF right at the scan position gets a CR without looking back,
							// which also avoids reading before index 0 for an LF at the very
							// start.
							if (lineBreak - scanPos == 0 || newText[lineBreak - 1] != '\r')
							{
								newText = newText.Insert(lineBreak, "\r");
								insertedCount++;
								this.ReplaceNr = insertedCount;
								// rangeEnd and lineBreak move by one for the inserted CR, so the
								// scan resumes after the same LF.
								rangeEnd++;
								lineBreak++;
								// Every tenth insertion lets queued window messages run, so a
								// click on the cancel button can set fbreakRepl during a long run.
								if (insertedCount % 10 == 0)
								{
									Application.DoEvents();
								}
							}
						}
						else if (lineBreak - scanPos == 0 || this.textBox.Text[lineBreak - 1] != '\r')
						{
							newText = this.textBox.Text.Insert(lineBreak, "\r");
							insertedCount++;
							this.ReplaceNr = insertedCount;
							rangeEnd++;
							lineBreak++;
						}
						scanPos = lineBreak + 1;
					}
				}
				while (scanPos < rangeEnd);
				if (newText != null)
				{
					this.textBox.Text = newText;
					this.textBox.Select(selectionStart, 0);
				}
				newText = null;
				this.textBox.ResumeLayout();
			}
			catch (Exception ex)
			{
				insertedCount = -1;
				this.TextMessage = ex.Message;
				this.textBox.ResumeLayout();
			}
			return insertedCount;
		}

		/// <summary>
		/// Replaces every match in the text and returns the count StringOperation.Replace reports;
		/// the text box changes only when that count is positive, with the caret at the start when
		/// bback is set and at the end otherwise. Exceptions are swallowed.
		/// </summary>
		public int Replace(string what, string change, bool bback)
		{
			int result = 0;
			try
			{
				string replacedText = "";
				int selectionStart = this.textBox.SelectionStart;
				StringComparison stringComparison = StringComparison.OrdinalIgnoreCase;
				if (VELRETOREditor.CaseSensitive)
				{
					stringComparison = StringComparison.Ordinal;
				}
				replacedText = StringOperation.Replace(this.textBox.Text, what, change, stringComparison, ref result);
				if (result > 0)
				{
					this.textBox.Text = replacedText;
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
				replacedText = null;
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

		/// <summary>
		/// Loads the current index page and toggles the web bar; opening it clears InputString so
		/// no page fields are filled from a line.
		/// </summary>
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

		/// <summary>
		/// Opens the web bar, stores the line as InputString and shows the filled copy from
		/// CreateHtml2Box, falling back to the given page when the returned path equals its
		/// absolute path.
		/// </summary>
		public void ShowFromEditor(string iInputString, string iUrl)
		{
			this.WebBarOn = true;
			this.InputString = iInputString;
			Uri uri = new Uri(iUrl);
			string boxUrl = this.CreateHtml2Box(uri);
			try
			{
				if (boxUrl != uri.AbsolutePath)
				{
					this.macroEditor.Url = new Uri(boxUrl);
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
			string path = Convert.ToString(u);
			path = VELRETOREditor.RemoveChar("file:///", Convert.ToString(u), 8, 0);
			int lastSlash = path.LastIndexOf('/');
			int extDot = path.IndexOf('.', lastSlash);
			int nextDot = path.IndexOf('.', extDot + 1);
			if (nextDot != -1)
			{
				extDot = nextDot;
			}
			char c = path[extDot - 1];
			if (path.IndexOf("lathe") == extDot - 5)
			{
				c = path[extDot - 6];
			}
			string result = "";
			if ('0' <= c && c <= '9')
			{
				path = path.Substring(0, extDot) + "box.html";
				result = this.CreateHtml2(Convert.ToString(u), Convert.ToString(u));
				this.CreateHtml2(path, path);
			}
			else
			{
				result = this.CreateHtml2(Convert.ToString(u), Convert.ToString(u));
			}
			result = VELRETOREditor.RemoveChar("file:///", result, 8, 0);
			result = VELRETOREditor.RemoveChar("file://", result, 7, 0);
			return result;
		}

		/// <summary>
		/// Each wizard result first resets the box page, then OK and Cancel go back to
		/// CurrentIndex, Next inserts and moves on, Skip moves on without inserting, Home reloads
		/// the index, and Index follows links between index pages.
		/// </summary>
		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			string indexUrl = "";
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
					indexUrl = VELRETOREditor.RemoveChar("file:///", Convert.ToString(e.Url), 8, 0);
					indexUrl = VELRETOREditor.RemoveChar("file://", indexUrl, 7, 0);
					if (indexUrl != this.LastPage)
					{
						this.macroEditor.Url = new Uri(indexUrl);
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

		/// <summary>
		/// Only for wizard pages: clears InputString and rebuilds the "box.html" variant of the
		/// current cycle without any filled values.
		/// </summary>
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

		/// <summary>
		/// Navigates to NextString inside the language's Wizard folder only when that file exists,
		/// filled through CreateHtml2Box.
		/// </summary>
		private void SetNextUrl()
		{
			string nextPath = Config.PathHelpHTM + Config.LanguageHelp + "\\Wizard\\" + this.NextString;
			if (File.Exists(nextPath))
			{
				string url = this.CreateHtml2Box(new Uri(nextPath));
				this.macroEditor.Url = new Uri(url);
			}
		}

		/// <summary>
		/// Replaces the current line with OutputString cut before "return" and places the caret
		/// after it. Without a double click a CRLF follows, so typing continues on a new line.
		/// </summary>
		private void InsertMacro(VELRETOREditor.OKCancelOther oko)
		{
			this.gState = eGState.None;
			int lineStart;
			int lineEnd;
			this.GetLine(out lineStart, out lineEnd);
			string newLine = string.Empty;
			if (!this.fDoubleClick)
			{
				newLine = "\r\n";
			}
			int firstCharIndexOfCurrentLine = this.textBox.GetFirstCharIndexOfCurrentLine();
			string macroText = this.OutputString;
			int returnIndex = this.OutputString.IndexOf("return");
			if (returnIndex != -1)
			{
				macroText = this.OutputString.Substring(0, returnIndex) + newLine;
			}
			else
			{
				macroText = this.OutputString + newLine;
			}
			this.textBox.Text = this.textBox.Text.Substring(0, lineStart) + macroText + this.textBox.Text.Substring(lineEnd);
			this.Select(firstCharIndexOfCurrentLine + macroText.Length, 0);
			this.KeyChar = '\0';
			this.fDoubleClick = false;
		}

		/// <summary>
		/// Returns the text from the first uppercase letter after index 0, so "x1Y2" gives "Y2";
		/// without one the result is empty.
		/// </summary>
		private string Trim(string s)
		{
			int upperPos = 0;
			for (upperPos = 1; upperPos < s.Length && ('A' > s[upperPos] || s[upperPos] > 'Z'); upperPos++)
			{
			}
			return s.Substring(upperPos);
		}

		/// <summary>
		/// Sets the value attribute only on the element whose lowercased name equals attrib; setter
		/// errors are swallowed.
		/// </summary>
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

		/// <summary>
		/// A local page with exactly one '?' is read as key=value pairs with non-empty values.
		/// One-letter keys and "return"/"next" are appended as key plus value, three-letter keys go
		/// through WriteTheOutput, and "comment" is added in parentheses. So
		/// "?X=10&amp;Z=-5&amp;return=OK" gives OK and OutputString "X10 Z-5 ".
		/// </summary>
		private VELRETOREditor.OKCancelOther DocCompleted(WebBrowserDocumentCompletedEventArgs e)
		{
			string url = Convert.ToString(e.Url);
			url = VELRETOREditor.RemoveChar("file:///", url, 8, 0);
			url = VELRETOREditor.RemoveChar("file://", url, 7, 0);
			string pageUrl = url;
			if (!e.Url.IsFile)
			{
				pageUrl = "";
			}
			url = url.Replace("%20", " ");
			url = url.Replace("%3F", "?");
			pageUrl = pageUrl.Replace("%20", " ");
			pageUrl = pageUrl.Replace("%3F", "?");
			string[] urlParts = url.Split(new char[]
			{
				'?'
			});
			if (urlParts.Length == 2)
			{
				url = urlParts[0];
				this.OutputString = "";
				string b = "";
				foreach (string s in urlParts[1].Split(new char[]
				{
					'&'
				}))
				{
					string[] keyValue = s.Split(new char[]
					{
						'='
					});
					if (keyValue.Length == 2 && keyValue[1].Length > 0)
					{
						string lowerKeyValue = string.Concat(keyValue[0].ToLower(), keyValue[1]);
						if (keyValue[0].Length == 1 || keyValue[0] == "return" || keyValue[0] == "next")
						{
							if (b != "g71" && b != "g72" && b != "g73" && b != "g74" && b != "g75")
							{
								this.OutputString = this.OutputString + keyValue[0] + keyValue[1] + " ";
							}
							else
							{
								this.WriteTheOutput(keyValue);
							}
						}
						else if (keyValue[0].Length == 3)
						{
							this.WriteTheOutput(keyValue);
						}
						// Standard unescaping comes first; the listed single-byte escapes left
						// after it are mapped to accented letters, "%2C" to a comma and '+' to a
						// space.
						if (keyValue[0] == "comment")
						{
							string commentText = keyValue[1];
							commentText = Uri.UnescapeDataString(commentText);
							commentText = commentText.Replace("%C1", "Á");
							commentText = commentText.Replace("%C9", "É");
							commentText = commentText.Replace("%CD", "Í");
							commentText = commentText.Replace("%D3", "Ó");
							commentText = commentText.Replace("%D6", "Ö");
							commentText = commentText.Replace("%DA", "Ú");
							commentText = commentText.Replace("%DC", "Ü");
							commentText = commentText.Replace("%E1", "á");
							commentText = commentText.Replace("%E9", "é");
							commentText = commentText.Replace("%ED", "í");
							commentText = commentText.Replace("%F3", "ó");
							commentText = commentText.Replace("%F6", "ö");
							commentText = commentText.Replace("%FA", "ú");
							commentText = commentText.Replace("%FC", "ü");
							commentText = commentText.Replace("%F5", "ő");
							commentText = commentText.Replace("%D5", "Ő");
							commentText = commentText.Replace("%FB", "ű");
							commentText = commentText.Replace("%DB", "Ű");
							commentText = commentText.Replace("%2C", ",");
							commentText = commentText.Replace("+", " ");
							this.OutputString = this.OutputString + "(" + commentText + ") ";
						}
					}
				}
				VELRETOREditor.OKCancelOther result = VELRETOREditor.OKCancelOther.Cancel;
				int returnIndex = this.OutputString.IndexOf("return");
				if (returnIndex > -1)
				{
					// The text between "next" and the following space becomes NextString, so
					// "nextwizard_G81.html " sets that page name.
					int nextStart = this.OutputString.IndexOf("next");
					if (nextStart != -1)
					{
						nextStart += 4;
						int nextEnd = this.OutputString.IndexOf(' ', nextStart);
						if (nextEnd == -1)
						{
							nextEnd = this.OutputString.Length;
						}
						this.NextString = this.OutputString.Substring(nextStart, nextEnd - nextStart);
					}
					if (this.OutputString.IndexOf("OK", returnIndex) > -1)
					{
						this.OutputString = this.OutputString.Substring(0, returnIndex);
						result = VELRETOREditor.OKCancelOther.OK;
					}
					else if (this.OutputString.IndexOf("Next", returnIndex) > -1)
					{
						result = VELRETOREditor.OKCancelOther.Next;
					}
					else if (this.OutputString.IndexOf("Skip", returnIndex) > -1)
					{
						result = VELRETOREditor.OKCancelOther.Skip;
					}
					else if (this.OutputString.IndexOf("Home", returnIndex) > -1)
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
			// Without a result, a local page whose name does not start with "wizard" becomes the
			// new CurrentIndex.
			int lastSlash = pageUrl.LastIndexOf('/');
			if (lastSlash == -1)
			{
				lastSlash = 0;
			}
			if (pageUrl.Length > 0 && !pageUrl.Substring(lastSlash + 1).StartsWith("wizard", StringComparison.Ordinal))
			{
				this.CurrentIndex = pageUrl;
				return VELRETOREditor.OKCancelOther.Index;
			}
			return VELRETOREditor.OKCancelOther.Other;
		}

		private static string RemoveChar(string RemoveChar, string input, int Count, int IStrart)
		{
			if (input.Length < IStrart + Count || RemoveChar.Length < IStrart + Count)
			{
				return input;
			}
			for (int i = IStrart; i < Count + IStrart; i++)
			{
				if (input[i] != RemoveChar[i])
				{
					return input;
				}
			}
			return input.Remove(IStrart, Count);
		}

		/// <summary>
		/// Fills the input fields of the page file sl from the words of InputString, shows the
		/// result in the browser and saves it beside sl with "2" appended, returning s plus "2". On
		/// failure a message box appears and s comes back without its file prefix.
		/// </summary>
		private string CreateHtml2(string s, string sl)
		{
			s = s.Replace("%20", " ");
			s = s.Replace("%3F", "?");
			sl = sl.Replace("%20", " ");
			sl = sl.Replace("%3F", "?");
			string result = "";
			string[] inputWords = this.InputString.ToLower().Split(new char[]
			{
				' '
			});
			string resultUrl = VELRETOREditor.RemoveChar("file:///", s, 8, 0);
			resultUrl = VELRETOREditor.RemoveChar("file://", resultUrl, 7, 0);
			string[] sortedWords = new string[inputWords.Length];
			string otherGName = "";
			string firstG = "";
			bool awaitingFirstG = true;
			string lowerInput = this.InputString.ToLower();
			this.InputString = "";
			// A space is inserted after each digit or dot directly followed by a letter, so
			// "g81x10y5" is stored as "g81 x10 y5"; the word list above was split before this
			// step.
			for (int i = 0; i < lowerInput.Length; i++)
			{
				if (i < lowerInput.Length - 1 && (('0' <= lowerInput[i] && lowerInput[i] <= '9') || lowerInput[i] == '.') && 'a' <= lowerInput[i + 1] && lowerInput[i + 1] <= 'z')
				{
					this.InputString += lowerInput[i].ToString();
					this.InputString += " ";
				}
				else
				{
					this.InputString += lowerInput[i].ToString();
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
						for (int j = 0; j < inputWords.Length; j++)
						{
							sortedWords[j] = inputWords[j];
						}
						this.Sort(sortedWords, this.NoWindowOpener);
						foreach (HtmlElement input in htmlDocument.GetAllElement("input"))
						{
							string inputName = "";
							this.SetCtrlLang(input);
							if (this.InputString.Length > 0)
							{
								foreach (string inputWord in sortedWords)
								{
									// Once the first G word is used, later words can match a
									// three-letter field named with their first letter and the
									// last two characters of a field name.
									if (!awaitingFirstG && inputWord != firstG && inputName.Length == 3 && inputWord.Length > 0 && input.GetAttribute(out inputName, "name"))
									{
										otherGName = inputWord.Substring(0, 1) + inputName.Substring(1);
									}
									if (input.GetAttribute(out inputName, "name") && inputWord.Length > 0 && (inputName.ToLower() == inputWord.Substring(0, 1) || inputName.ToLower() == otherGName || inputName.ToLower() == "▲d" || inputName.ToLower() == "▲u"))
									{
										try
										{
											// A one-letter field takes the rest of a word with the
											// same letter; the single "g" field takes only the
											// first G word, and later G words go to group fields
											// through whichCode.
											if (inputName.Length == 1)
											{
												if (inputName.ToLower()[0] != 'g')
												{
													input.SetAttribute("value", inputWord.Substring(1));
												}
												else if (inputName.ToLower()[0] == 'g' & awaitingFirstG)
												{
													input.SetAttribute("value", inputWord.Substring(1));
													firstG = inputWord;
													awaitingFirstG = false;
												}
											}
											this.whichCode(inputName, inputWord, awaitingFirstG, firstG, input);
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
					resultUrl = s + "2";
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
			return resultUrl;
		}

		/// <summary>
		/// A three-letter key starting with g or m stores its value by the key's number and appends
		/// the key's letter plus the value, so "G02=17" appends "G17 " and "M01=3" appends "M3 ".
		/// </summary>
		private void WriteTheOutput(string[] vals)
		{
			if (vals[0].Length == 3 && vals[0].ToLower().Substring(0, 1) == "g")
			{
				int gIndex = Convert.ToInt32(vals[0].Substring(1));
				this.gValue[gIndex] = vals[1];
				this.OutputString = this.OutputString + vals[0].Substring(0, 1) + this.gValue[gIndex] + " ";
				return;
			}
			if (vals[0].Length == 3 && vals[0].ToLower().Substring(0, 1) == "m")
			{
				int mIndex = Convert.ToInt32(vals[0].Substring(1));
				this.mValue[mIndex] = vals[1];
				this.OutputString = this.OutputString + vals[0].Substring(0, 1) + this.mValue[mIndex] + " ";
			}
		}

		/// <summary>
		/// Puts a G word into the group field its number belongs to, but only after the first G
		/// word was used and for a different word, so in "g0 g17" the field "g02" gets "17". M
		/// words fill "m01" or "m02" the same way. Words whose rest is not a number from 0 to 99
		/// throw into the caller's catch.
		/// </summary>
		private void whichCode(string name, string addr, bool OtherG, string firstG, HtmlElement input)
		{
			int gCode = Convert.ToInt32(addr.Substring(1));
			int gGroup = this.gGroupAssign[gCode];
			int mCode = Convert.ToInt32(addr.Substring(1));
			int mGroup = this.mGroupAssign[mCode];
			if (name.ToLower()[0] == 'g' && name.Length == 3 && !OtherG && addr != firstG && addr != "" && gGroup == Convert.ToInt32(name.Substring(1)))
			{
				try
				{
					this.gValue[gGroup] = addr.Substring(1);
					input.SetAttribute("value", this.gValue[gGroup]);
					return;
				}
				catch
				{
					return;
				}
			}
			if (name.ToLower()[0] == 'm' && name.Length == 3 && addr != "" && mGroup == Convert.ToInt32(name.Substring(1)))
			{
				Convert.ToInt32(name.Substring(1));
				try
				{
					this.mValue[mGroup] = addr.Substring(1);
					input.SetAttribute("value", this.mValue[mGroup]);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Walks the words and swaps one equal to a NoWindowOpener entry with a neighbouring word.
		/// </summary>
		private void Sort(string[] helper, string[] NoWindowOpener)
		{
			string swap = "";
			for (int i = 0; i < helper.Length - 1; i++)
			{
				for (int j = 0; j < NoWindowOpener.Length; j++)
				{
					if (NoWindowOpener[j].Equals(helper[i]))
					{
						swap = helper[i];
						if (helper[1] == "" && NoWindowOpener[j].Contains(helper[i - 1]))
						{
							helper[i] = helper[i - 1];
							helper[i - 1] = swap;
						}
						else if (helper[i + 1] != "")
						{
							helper[i] = helper[i + 1];
							helper[i + 1] = swap;
						}
					}
				}
			}
		}

		/// <summary>
		/// Fields named "ctrltype" get "lathe" or "mill" from the first channel, and fields named
		/// "language" get "en-en" for the en-en and en-us cultures and "hu-hu" for every other
		/// culture.
		/// </summary>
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
			string cultureName = Language.Culture.Name.ToLower();
			if (cultureName == "en-en" || cultureName == "en-us")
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

		/// <summary>
		/// The text box is added last so docking places it at the left first, then the splitter,
		/// and the browser fills the rest.
		/// </summary>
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
