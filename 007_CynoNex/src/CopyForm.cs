/*
 * Implements a modal dialog that picks a source and a target index for copying, or swapping, data,
 * plus a copy/replace toggle. The caller sets CopyIndexFrom, CopyIndexTo and optionally ComboWork
 * before showing it, then reads the indices and CopyReplaceData after an OK result. In text mode
 * the user types the numbers directly. In combo mode OnLoad fills combo boxes, where one number
 * runs G54–G59 as 1–6, then the G54.1 P entries, then the G54.2 P entries. The OK handler turns
 * the combo choices back into that number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CalraDor;
using TelmeDor;

namespace CynoNex
{
	public class CopyForm : TouchRealForm
	{
		/// <summary>
		/// Static and always true here, so combo mode uses a second combo for the P number instead
		/// of one long list.
		/// </summary>
		private static bool WorkNrSeparated = true;

		/// <summary>
		/// One-based combined index, both on input for preselection and on output after OK.
		/// </summary>
		private int iIndexFrom = 0;
		private int iIndexTo = 0;
		private bool bReplaceData = false;
		private bool bComboWork = false;
		private System.ComponentModel.IContainer components;



		NumericTextBox textTo;
		NumericTextBox textFrom;
		CalraDor.Btn velretorButtonCancel;
		CalraDor.Btn velretorButtonOk;
		CalraDor.BtnOnOff btnCopy;
		System.Windows.Forms.Label labelTo;
		System.Windows.Forms.Label labelFrom;
		System.Windows.Forms.Label labelN2;
		System.Windows.Forms.Label labelN1;
		CalraDor.BtnOnOff btnReplace;
		VELRETORComboBox comboTo;
		VELRETORComboBox comboFrom;
		VELRETORComboBox comboTo2;
		VELRETORComboBox comboFrom2;

		public int CopyIndexFrom { get { return iIndexFrom; } set { iIndexFrom = value; } }
		public int CopyIndexTo { get { return iIndexTo; } set { iIndexTo = value; } }
		public bool CopyReplaceData { get { return bReplaceData; } }
		/// <summary>
		/// Read only in OnLoad, so it must be set before the form is shown.
		/// </summary>
		public bool ComboWork { set { bComboWork = value; } }

		/// <summary>
		/// Count of G54.1 P entries, taken from Config when the form is constructed; it places the
		/// G54.2 block in the numbering.
		/// </summary>
		private int nrSubWork = Config.NumberOfSubWorkOffset;

		public CopyForm()
		{

			InitializeComponent();
			CloseReally = true;

			SetMyFormStyle();

			ChannelIndex = -1;			// ne zanma koj kanal e tova
			SetMultiChannel = false;	// udaj da ne se menqt vsichki displeew ot setMultiChannel
			MultiChannel = false;		// Da ne susestvuva nikakyw format, samo kachwa s edin
			AutoDrawCaption = false;	// use as flash message
			btnReplace.Text = @" ->";	// copy data with direction
			// The caption joins the copy-group text, with any '!' removed, to the replace text.
			Text = COffset_Language.WindowCommonCopygrp.Replace("!", "") + " / " + COffset_Language.Replace;

			labelFrom.Text = TelmeDor.CommonText.TextCopyFrom + ":";
			labelTo.Text = TelmeDor.CommonText.TextCopyTo + ":";

			this.velretorButtonCancel.Text = TelmeDor.CommonText.TextMenuCancel;
			this.velretorButtonOk.Text = TelmeDor.CommonText.TextMenuOk;

			SendShowKeyboardVisible = true;
		}

		/// <summary>
		/// Builds the combo lists and converts the incoming indices into combo selections. Example
		/// with nrSubWork 48: index 9 is above 6 and at most 54, giving selF 6 (G54.1) and selFS 2
		/// (P03); index 55 gives selF 7 (G54.2) and selFS 0 (P1).
		/// </summary>
		void FillComboBoxs()
		{
			int selF, selT, selFS, selTS;
			for (int i = 0; i < 6; i++)
			{
				comboFrom.Items.Add(@"G" + (54 + i).ToString());
				comboTo.Items.Add(@"G" + (54 + i).ToString());
			}

			selF = -1;
			selT = -1;
			selFS = -1;
			selTS = -1;
			if (WorkNrSeparated)
			{
				comboFrom.Items.Add(@"G54.1");
				comboTo.Items.Add(@"G54.1");

				// The G54.2 entry is offered only when the dynamic work offset flag for
				// ChannelIndex is set, so index 7 exists only then.
				if (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex])
				{
					comboFrom.Items.Add(@"G54.2");
					comboTo.Items.Add(@"G54.2");
				}

				if (iIndexFrom <= 6)
				{
					selF = iIndexFrom - 1;
				}
				else if (iIndexFrom <= 6 + nrSubWork)
				{
					selFS = iIndexFrom - 7;
					selF = 6;
				}
				else
				{
					selFS = iIndexFrom - 7 - nrSubWork;
					selF = 7;
				}

				if (iIndexTo <= 6)
				{
					selT = iIndexTo - 1;
				}
				else if (iIndexTo <= 6 + nrSubWork)
				{
					selTS = iIndexTo - 7;
					selT = 6;
				}
				else
				{
					selTS = iIndexTo - 7 - nrSubWork;
					selT = 7;
				}
			}
			else
			{
				// In single-list mode every entry is one item, so the list position plus one is
				// the combined index.
				for (int i = 1; i <= nrSubWork; i++)
				{
					comboFrom.Items.Add(@"G54.1 P" + i.ToString("D2"));
					comboTo.Items.Add(@"G54.1 P" + i.ToString("D2"));
				}

				if (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex])
				{
					for (int i = 1; i < 9; i++) // dynamic work has only 8 subwork
					{
						comboFrom.Items.Add(@"G54.2 P" + i.ToString("D1"));
						comboTo.Items.Add(@"G54.2 P" + i.ToString("D1"));
					}
				}
				selF = iIndexFrom - 1;
				selT = iIndexTo - 1;
			}

			// The handlers are attached before SelectedIndex is set, so selecting the main item
			// fills the P combo first. That lets the following assignment of selFS find its item.
			comboFrom.SelectedIndexChanged += ComboFrom_SelectedIndexChanged;
			comboTo.SelectedIndexChanged += ComboTo_SelectedIndexChanged;

			// An index of 0 or less would give a negative position, so it falls back to the first
			// item, G54.
			if (selF < 0) selF = 0;
			if (selT < 0) selT = 0;

			comboFrom.SelectedIndex = selF;
			comboTo.SelectedIndex = selT;
			comboFrom2.SelectedIndex = selFS;
			comboTo2.SelectedIndex = selTS;
		}

		/// <summary>
		/// Rebuilds the P list of the target only when its item count differs from what the main
		/// selection needs: 0 for G54–G59, nrSubWork for G54.1, 8 for G54.2. Moving back to G54–G59
		/// leaves it empty.
		/// </summary>
		void ComboTo_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (WorkNrSeparated)
			{
				int num_ch = 0;
				if (comboTo.SelectedIndex == 6) num_ch = nrSubWork;
				if (comboTo.SelectedIndex == 7) num_ch = 8;  // Dynamic work
				if (comboTo2.Items.Count != num_ch)
				{
					comboTo2.Items.Clear();
					if (comboTo.SelectedIndex > 5)
					{
						if (comboTo.SelectedIndex == 6)
						{
							for (int i = 1; i < nrSubWork + 1; i++)
								comboTo2.Items.Add(@"P" + i.ToString("D2"));
						}
						if (comboTo.SelectedIndex == 7)
						{
							for (int i = 1; i < 9; i++)
								comboTo2.Items.Add(@"P" + i.ToString("D1"));
						}

						if (comboTo2.SelectedIndex < 0 && comboTo2.Items.Count > 0)
							comboTo2.SelectedIndex = 0;
					}
				}
			}
		}

		/// <summary>
		/// Same as the target handler, for the source combos.
		/// </summary>
		void ComboFrom_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (WorkNrSeparated)
			{
				int num_ch = 0;
				if (comboFrom.SelectedIndex == 6) num_ch = nrSubWork;
				if (comboFrom.SelectedIndex == 7) num_ch = 8;  // Dynamic work
				if (comboFrom2.Items.Count != num_ch)
				{
					comboFrom2.Items.Clear();
					if (comboFrom.SelectedIndex > 5)
					{
						if (comboFrom.SelectedIndex == 6)
						{
							for (int i = 1; i < nrSubWork + 1; i++)
								comboFrom2.Items.Add(@"P" + i.ToString("D2"));
						}
						if (comboFrom.SelectedIndex == 7)
						{
							for (int i = 1; i < 9; i++)
								comboFrom2.Items.Add(@"P" + i.ToString("D1"));
						}

						if (comboFrom2.SelectedIndex < 0 && comboFrom2.Items.Count > 0)
							comboFrom2.SelectedIndex = 0;
					}
				}
			}
		}

		/// <summary>
		/// Reapplies this form's colours after the base style, since the constructor applied them
		/// only once.
		/// </summary>
		public override void SetFormStyle()
		{
			base.SetFormStyle();
			SetMyFormStyle();
		}

		private void SetMyFormStyle()
		{
			this.SuspendLayout();

			velretorButtonOk.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
								  Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
								  Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			velretorButtonCancel.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
									  Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
									  Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnCopy.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
							  Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
							  Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnReplace.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
								 Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
								 Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);

			textFrom.BackColor = Display.ColorEditBack;
			textFrom.ForeColor = Display.ColorEditText;

			textTo.BackColor = Display.ColorEditBack;
			textTo.ForeColor = Display.ColorEditText;
		}

		public override void DoResizeControls()
		{
		}

		public override void StoreOriginalSizes()
		{
		}

		/// <summary>
		/// The text boxes are filled even in combo mode because the OK handler uses them to carry
		/// the final numbers. base.OnLoad runs last, after the layout changes.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (bComboWork)
			{
				comboFrom.Visible = bComboWork;
				comboTo.Visible = bComboWork;
				if (WorkNrSeparated)
				{
					comboFrom2.Visible = bComboWork;
					comboTo2.Visible = bComboWork;
				}
				else
				{
					// With no P combo, the main combo is stretched to the right edge of the hidden
					// P combo.
					comboFrom.Width = comboFrom2.Left + comboFrom2.Width - comboFrom.Left;
					comboTo.Width = comboTo2.Left + comboTo2.Width - comboTo.Left;
				}
				textFrom.Visible = !bComboWork;
				textTo.Visible = !bComboWork;
				labelN1.Visible = !bComboWork;
				labelN2.Visible = !bComboWork;
				FillComboBoxs();
				// Centres the toggle vertically on the combo row, which differs from the text-box
				// row.
				btnReplace.Top = comboFrom.Top + (comboFrom.Height - btnReplace.Height) / 2;
			}
			textFrom.Text = iIndexFrom.ToString();
			textTo.Text = iIndexTo.ToString();

			base.OnLoad(e);
		}

		/// <summary>
		/// Leaves the dialog open, without a result, when a combo has no selection, the target text
		/// is empty or a number fails to parse. An empty source text keeps the previous source
		/// index.
		/// </summary>
		private void velretorButtonOk_Click(object sender, EventArgs e)
		{
			try
			{
				if (bComboWork)
				{
					if (comboFrom.SelectedIndex < 0 || comboTo.SelectedIndex < 0) return;

					if (WorkNrSeparated)
					{
						textFrom.Text = (comboFrom.SelectedIndex + 1).ToString();
						textTo.Text = (comboTo.SelectedIndex + 1).ToString();
						if (comboFrom.SelectedIndex > 5)
						{
							// G54.1 Pn maps to 7 + (n−1); e.g. P03 gives 6 + 1 + 2 = 9.
							if (comboFrom.SelectedIndex == 6) textFrom.Text = (comboFrom.SelectedIndex + 1 + comboFrom2.SelectedIndex).ToString();
							// G54.2 Pn maps to 7 + nrSubWork + (n−1); with nrSubWork 48, P1 gives
							// 7 + 48 + 0 = 55, which matches the decoding in FillComboBoxs.
							if (comboFrom.SelectedIndex == 7) textFrom.Text = (comboFrom.SelectedIndex + nrSubWork + comboFrom2.SelectedIndex).ToString();
						}
						if (comboTo.SelectedIndex > 5)
						{
							if (comboTo.SelectedIndex == 6) textTo.Text = (comboTo.SelectedIndex + 1 + comboTo2.SelectedIndex).ToString();
							if (comboTo.SelectedIndex == 7) textTo.Text = (comboTo.SelectedIndex + nrSubWork + comboTo2.SelectedIndex).ToString();
						}
					}
					else
					{
						textFrom.Text = (comboFrom.SelectedIndex + 1).ToString();
						textTo.Text = (comboTo.SelectedIndex + 1).ToString();
					}
				}

				if (textTo.Text.Length == 0) return;
				iIndexTo = Convert.ToInt32(textTo.Text);
				if (textFrom.Text.Length > 0) iIndexFrom = Convert.ToInt32(textFrom.Text);
			}
			catch
			{
				return;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnReplace_Click(object sender, EventArgs e)
		{
			// Each click flips between copy and replace; callers read the result through
			// CopyReplaceData.
			bReplaceData = !bReplaceData;
			if (bReplaceData)
				btnReplace.Text = @"<->";	// replace data with direction
			else
				btnReplace.Text = @" ->";	// copy data with direction
		}

		private void velretorButtonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))	components.Dispose();
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The combos and btnCopy start hidden, and the initial "&lt;-" text of
		/// btnReplace is overwritten by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.textFrom = new TelmeDor.NumericTextBox();
			this.textTo = new TelmeDor.NumericTextBox();
			this.velretorButtonOk = new CalraDor.Btn(this.components);
			this.velretorButtonCancel = new CalraDor.Btn(this.components);
			this.labelN1 = new System.Windows.Forms.Label();
			this.labelN2 = new System.Windows.Forms.Label();
			this.labelFrom = new System.Windows.Forms.Label();
			this.labelTo = new System.Windows.Forms.Label();
			this.btnCopy = new CalraDor.BtnOnOff(this.components);
			this.btnReplace = new CalraDor.BtnOnOff(this.components);
			this.comboFrom = new TelmeDor.VELRETORComboBox();
			this.comboFrom2 = new TelmeDor.VELRETORComboBox();
			this.comboTo = new TelmeDor.VELRETORComboBox();
			this.comboTo2 = new TelmeDor.VELRETORComboBox();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Size = new System.Drawing.Size(386, 22);
			this.captionBar.Text = "Copy Group";
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.comboTo2);
			this.ClientPanel.Controls.Add(this.comboFrom2);
			this.ClientPanel.Controls.Add(this.comboTo);
			this.ClientPanel.Controls.Add(this.comboFrom);
			this.ClientPanel.Controls.Add(this.btnReplace);
			this.ClientPanel.Controls.Add(this.btnCopy);
			this.ClientPanel.Controls.Add(this.labelTo);
			this.ClientPanel.Controls.Add(this.labelFrom);
			this.ClientPanel.Controls.Add(this.labelN2);
			this.ClientPanel.Controls.Add(this.labelN1);
			this.ClientPanel.Controls.Add(this.velretorButtonCancel);
			this.ClientPanel.Controls.Add(this.velretorButtonOk);
			this.ClientPanel.Controls.Add(this.textTo);
			this.ClientPanel.Controls.Add(this.textFrom);
			this.ClientPanel.Size = new System.Drawing.Size(386, 189);
			// 
			// textFrom
			// 
			this.textFrom.AllEnabled = false;
			this.textFrom.AutoBackColor = false;
			this.textFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.textFrom.LimitValEnable = false;
			this.textFrom.Location = new System.Drawing.Point(44, 60);
			this.textFrom.MaxVal = 0;
			this.textFrom.MinVal = 0;
			this.textFrom.Name = "textFrom";
			this.textFrom.Size = new System.Drawing.Size(100, 26);
			this.textFrom.TabIndex = 1;
			this.textFrom.VisibleDecimal = false;
			this.textFrom.VisibleHashMark = false;
			this.textFrom.VisibleIncrement = false;
			this.textFrom.VisibleNegative = false;
			// 
			// textTo
			// 
			this.textTo.AllEnabled = false;
			this.textTo.AutoBackColor = false;
			this.textTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.textTo.LimitValEnable = false;
			this.textTo.Location = new System.Drawing.Point(250, 60);
			this.textTo.MaxVal = 0;
			this.textTo.MinVal = 0;
			this.textTo.Name = "textTo";
			this.textTo.Size = new System.Drawing.Size(100, 26);
			this.textTo.TabIndex = 0;
			this.textTo.VisibleDecimal = false;
			this.textTo.VisibleHashMark = false;
			this.textTo.VisibleIncrement = false;
			this.textTo.VisibleNegative = false;
			// 
			// velretorButtonOk
			// 
			this.velretorButtonOk.BackColor = System.Drawing.SystemColors.ControlLight;
			this.velretorButtonOk.BorderColor = System.Drawing.SystemColors.GrayText;
			this.velretorButtonOk.BorderRounded = true;
			this.velretorButtonOk.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
			this.velretorButtonOk.ButtonImage = null;
			this.velretorButtonOk.ButtonImageFit = true;
			this.velretorButtonOk.ButtonSecondImage = null;
			this.velretorButtonOk.ForeColor = System.Drawing.SystemColors.WindowText;
			this.velretorButtonOk.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.velretorButtonOk.InactiveBorderColor = System.Drawing.SystemColors.InactiveBorder;
			this.velretorButtonOk.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.velretorButtonOk.Location = new System.Drawing.Point(43, 131);
			this.velretorButtonOk.Name = "velretorButtonOk";
			this.velretorButtonOk.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.velretorButtonOk.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.velretorButtonOk.Size = new System.Drawing.Size(112, 39);
			this.velretorButtonOk.StayDown = false;
			this.velretorButtonOk.TabIndex = 2;
			this.velretorButtonOk.Text = "OK";
			this.velretorButtonOk.TransparentImage = false;
			this.velretorButtonOk.Click += new System.EventHandler(this.velretorButtonOk_Click);
			// 
			// velretorButtonCancel
			// 
			this.velretorButtonCancel.BackColor = System.Drawing.SystemColors.ControlLight;
			this.velretorButtonCancel.BorderColor = System.Drawing.SystemColors.GrayText;
			this.velretorButtonCancel.BorderRounded = true;
			this.velretorButtonCancel.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
			this.velretorButtonCancel.ButtonImage = null;
			this.velretorButtonCancel.ButtonImageFit = true;
			this.velretorButtonCancel.ButtonSecondImage = null;
			this.velretorButtonCancel.ForeColor = System.Drawing.SystemColors.WindowText;
			this.velretorButtonCancel.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.velretorButtonCancel.InactiveBorderColor = System.Drawing.SystemColors.InactiveBorder;
			this.velretorButtonCancel.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.velretorButtonCancel.Location = new System.Drawing.Point(235, 131);
			this.velretorButtonCancel.Name = "velretorButtonCancel";
			this.velretorButtonCancel.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.velretorButtonCancel.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.velretorButtonCancel.Size = new System.Drawing.Size(112, 39);
			this.velretorButtonCancel.StayDown = false;
			this.velretorButtonCancel.TabIndex = 3;
			this.velretorButtonCancel.Text = "Cancel";
			this.velretorButtonCancel.TransparentImage = false;
			this.velretorButtonCancel.Click += new System.EventHandler(this.velretorButtonCancel_Click);
			// 
			// labelN1
			// 
			this.labelN1.AutoSize = true;
			this.labelN1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelN1.Location = new System.Drawing.Point(20, 63);
			this.labelN1.Name = "labelN1";
			this.labelN1.Size = new System.Drawing.Size(20, 26);
			this.labelN1.TabIndex = 4;
			this.labelN1.Text = "N";
			// 
			// labelN2
			// 
			this.labelN2.AutoSize = true;
			this.labelN2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelN2.Location = new System.Drawing.Point(224, 63);
			this.labelN2.Name = "labelN2";
			this.labelN2.Size = new System.Drawing.Size(20, 26);
			this.labelN2.TabIndex = 5;
			this.labelN2.Text = "N";
			this.labelN2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelFrom
			// 
			this.labelFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelFrom.Location = new System.Drawing.Point(44, 25);
			this.labelFrom.Name = "labelFrom";
			this.labelFrom.Size = new System.Drawing.Size(100, 34);
			this.labelFrom.TabIndex = 6;
			this.labelFrom.Text = "From:";
			this.labelFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelTo
			// 
			this.labelTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelTo.Location = new System.Drawing.Point(250, 25);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new System.Drawing.Size(100, 34);
			this.labelTo.TabIndex = 7;
			this.labelTo.Text = "To:";
			this.labelTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnCopy
			// 
			this.btnCopy.BackColor = System.Drawing.SystemColors.ControlLight;
			this.btnCopy.BorderColor = System.Drawing.SystemColors.GrayText;
			this.btnCopy.BorderRounded = true;
			this.btnCopy.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
			this.btnCopy.ButtonImage = null;
			this.btnCopy.ButtonImageFit = true;
			this.btnCopy.ButtonSecondImage = null;
			this.btnCopy.ForeColor = System.Drawing.SystemColors.WindowText;
			this.btnCopy.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.btnCopy.InactiveBorderColor = System.Drawing.SystemColors.InactiveBorder;
			this.btnCopy.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.btnCopy.Location = new System.Drawing.Point(152, 57);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.On = false;
			this.btnCopy.OnText = "";
			this.btnCopy.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.btnCopy.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.btnCopy.Size = new System.Drawing.Size(66, 24);
			this.btnCopy.StayDown = false;
			this.btnCopy.StaySecDown = false;
			this.btnCopy.TabIndex = 8;
			this.btnCopy.Text = "->";
			this.btnCopy.TransparentImage = false;
			this.btnCopy.Visible = false;
			// 
			// btnReplace
			// 
			this.btnReplace.BackColor = System.Drawing.SystemColors.ControlLight;
			this.btnReplace.BorderColor = System.Drawing.SystemColors.GrayText;
			this.btnReplace.BorderRounded = true;
			this.btnReplace.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
			this.btnReplace.ButtonImage = null;
			this.btnReplace.ButtonImageFit = true;
			this.btnReplace.ButtonSecondImage = null;
			this.btnReplace.ForeColor = System.Drawing.SystemColors.WindowText;
			this.btnReplace.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.btnReplace.InactiveBorderColor = System.Drawing.SystemColors.InactiveBorder;
			this.btnReplace.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.btnReplace.Location = new System.Drawing.Point(152, 60);
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.On = false;
			this.btnReplace.OnText = "";
			this.btnReplace.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.btnReplace.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.btnReplace.Size = new System.Drawing.Size(66, 26);
			this.btnReplace.StayDown = false;
			this.btnReplace.StaySecDown = false;
			this.btnReplace.TabIndex = 9;
			this.btnReplace.Text = "<-";
			this.btnReplace.TransparentImage = false;
			this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
			// 
			// comboFrom
			// 
			this.comboFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
			this.comboFrom.Bounds = new System.Drawing.Rectangle(15, 58, 75, 30);
			this.comboFrom.Visible = false;
			// 
			// comboFrom2
			// 
			this.comboFrom2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
			this.comboFrom2.Bounds = new System.Drawing.Rectangle(90, 58, 60, 30);
			this.comboFrom2.Visible = false;
			// 
			// comboTo
			// 
			this.comboTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
			this.comboTo.Bounds = new System.Drawing.Rectangle(220, 58, 75, 30);
			this.comboTo.Visible = false;
			// 
			// comboTo2
			// 
			this.comboTo2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
			this.comboTo2.Bounds = new System.Drawing.Rectangle(295, 58, 60, 30);
			this.comboTo2.Visible = false;
			// 
			// CopyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(390, 215);
			this.ClientSizeMain = new System.Drawing.Size(386, 189);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "CopyForm";
			this.Text = "Copy Group";
			this.ClientPanel.ResumeLayout(false);
			this.ClientPanel.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
