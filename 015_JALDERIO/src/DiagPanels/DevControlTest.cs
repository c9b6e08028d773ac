/*
 * Builds a diagnostic panel of touch buttons, touch labels and a masked numeric box, and routes
 * their events to machine-control calls. The constructor lays out the controls and then applies
 * theme colors from Display. Tapping a label opens the shared NumEntryForm, whose callback writes
 * the entered value back into that label. Pressing Return in the box sends the value on, and the
 * Start and Stop buttons act only after a permission check. DisposeAll releases the entry form
 * separately from Dispose.
 */
using AlnoTo;
using MiriRel;
using GalveNia;
using CalraDor;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JALDERIO.DiagPanels
{
	public class DevControlTest : UserControl
	{
		private IContainer components;

		private BtnIcon btnIcon1;

		private Btn MaxResetButton;

		private BtnIcon StopRtButton;

		private BtnIcon StartRtButton;

		private TouchLabel nctLabel2;

		private TouchLabel nctLabel1;

		private TelmeDor.NumericTextBox textBox;

		/// <summary>
		/// Shared by both label click handlers; once DisposeAll sets it to null, label taps do
		/// nothing.
		/// </summary>
		public NumEntryForm MyNumEntry = new NumEntryForm();

		public DevControlTest()
		{
			InitializeComponent();
			// Masks the input even if the designer left no password character.
			if (textBox.PasswordChar == '\0')
			{
				textBox.PasswordChar = '*';
			}
			btnIcon1.Text = "qwe\nas\n1";
			SetMyFormStyle();
		}

		/// <summary>
		/// Replaces the designer colors with Display theme values; each label passes one fixed
		/// color of its own in place of a Display value.
		/// </summary>
		private void SetMyFormStyle()
		{
			SuspendLayout();
			nctLabel1.SetColors(Display.ColorActiveText, Color.Goldenrod, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			nctLabel2.SetColors(Display.ColorActiveText, Color.LightSalmon, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnIcon1.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			StartRtButton.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			StopRtButton.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			MaxResetButton.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			ResumeLayout();
		}

		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				try
				{
					int num = 0;
					// An empty box sends nothing; non-numeric text makes Convert throw into the
					// catch below.
					if (textBox.Text != "")
					{
						num = Convert.ToInt32(textBox.Text);
						// A value below 500, e.g. 250, goes to SetFeedAxleyMax as a short; 500 or
						// more needs permission level 0 and then selects one of two ground states.
						if (num < 500)
						{
							Direct.Common.SwMachineKeyb.SetFeedAxleyMax((short)num);
						}
						else if (CUser.GetPermissions(this, 0))
						{
							if (num == 19880229)
							{
								Direct.Common.State.SetGroundState(1653235654u);
							}
							else
							{
								Direct.Common.State.SetGroundState(124537u);
							}
						}
					}
				}
				catch (Exception ex)
				{
					_ = ex.Message;
				}
				// The box is cleared after every Return, whether the value was used, refused or
				// threw.
				textBox.Text = "";
			}
		}

		/// <summary>
		/// Callback for nctLabel1's entry: a valid 2.5 shows as "2.500" on yellow; an invalid
		/// result only turns the label red and keeps the old text.
		/// </summary>
		private void SetLabel1Val(bool valid, double val, bool inc)
		{
			if (valid)
			{
				nctLabel1.Text = val.ToString("F3");
				nctLabel1.BackColor = Color.Yellow;
			}
			else
			{
				nctLabel1.BackColor = Color.Red;
			}
		}

		/// <summary>
		/// Same as SetLabel1Val with no decimals, so 7.6 shows as "8".
		/// </summary>
		private void SetLabel2Val(bool valid, double val, bool inc)
		{
			if (valid)
			{
				nctLabel2.Text = val.ToString("F0");
				nctLabel2.BackColor = Color.YellowGreen;
			}
			else
			{
				nctLabel2.BackColor = Color.Red;
			}
		}

		private void nctLabel1_Click(object sender, EventArgs e)
		{
			if (MyNumEntry != null)
			{
				// The entered value comes back through SetLabel1Val rather than as a return value.
				MyNumEntry.Ask(Display.Center(MyNumEntry.Size), "Label1", "Kérek egy számot!", boLimExt: true, boDec: false, 3, SetLabel1Val);
			}
		}

		private void nctLabel2_Click(object sender, EventArgs e)
		{
			if (MyNumEntry != null)
			{
				MyNumEntry.Ask(Display.Center(MyNumEntry.Size), "Label2", "Kérek egy másik számot!", boLimExt: false, boDec: false, 0, SetLabel2Val);
			}
		}

		/// <summary>
		/// Without permission level 0 the click does nothing; otherwise it stops Rt and then posts
		/// a CMessages entry.
		/// </summary>
		private void StopRtButton_Click(object sender, EventArgs e)
		{
			if (CUser.GetPermissions(this, 0))
			{
				Direct.Common.SystemStart.StopRt();
				CMessages.SetMsgFromCSharp(0, 9, 9, 0, 0, 0, 0.0, "");
			}
		}

		private void StartRtButton_Click(object sender, EventArgs e)
		{
			if (CUser.GetPermissions(this, 0))
			{
				Direct.Common.SystemStart.StartRt();
				CMessages.SetMsgFromCSharp(0, 9, 1, 0, 0, 0, 0.0, "");
				// The PLC is started only when a PLC path is configured.
				if (Direct.Config.PlcNameWithPath != "")
				{
					Direct.PLC.PLCStates.StartPlc(Direct.Config.PlcNameWithPath);
				}
			}
		}

		private void btnIcon1_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Needed because Dispose only releases components, which does not hold the entry form.
		/// </summary>
		public void DisposeAll()
		{
			if (MyNumEntry != null)
			{
				MyNumEntry.Dispose();
			}
			MyNumEntry = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DevControlTest));
			btnIcon1 = new BtnIcon(components);
			MaxResetButton = new Btn(components);
			StopRtButton = new BtnIcon(components);
			StartRtButton = new BtnIcon(components);
			nctLabel2 = new TouchLabel();
			nctLabel1 = new TouchLabel();
			textBox = new TelmeDor.NumericTextBox();
			SuspendLayout();
			MaxResetButton.BackColor = Color.SkyBlue;
			MaxResetButton.BorderColor = SystemColors.ControlLight;
			MaxResetButton.BorderRounded = true;
			MaxResetButton.BorderStyle = Btn.tBorderStyle.FixedSingle;
			MaxResetButton.ButtonImage = null;
			MaxResetButton.ButtonImageFit = true;
			MaxResetButton.ButtonSecondImage = null;
			MaxResetButton.InactiveBackColor = SystemColors.ControlLight;
			MaxResetButton.InactiveBorderColor = SystemColors.ControlLight;
			MaxResetButton.InactiveForeColor = SystemColors.GrayText;
			MaxResetButton.Location = new Point(67, 65);
			MaxResetButton.Name = "MaxResetButton";
			MaxResetButton.SelectedBackColor = SystemColors.Highlight;
			MaxResetButton.SelectedForeColor = SystemColors.HighlightText;
			MaxResetButton.Size = new Size(100, 40);
			MaxResetButton.StayDown = false;
			MaxResetButton.TabIndex = 11;
			MaxResetButton.Text = "MaxReset";
			MaxResetButton.TransparentImage = false;
			StopRtButton.BackColor = Color.LightSkyBlue;
			StopRtButton.BorderColor = SystemColors.ControlLight;
			StopRtButton.BorderRounded = true;
			StopRtButton.BorderStyle = Btn.tBorderStyle.FixedSingle;
			StopRtButton.ButtonImage = (Image)resources.GetObject("StopRtButton.ButtonImage");
			StopRtButton.ButtonImageFit = true;
			StopRtButton.ButtonSecondImage = null;
			StopRtButton.InactiveBackColor = SystemColors.ControlLight;
			StopRtButton.InactiveBorderColor = SystemColors.ControlLight;
			StopRtButton.InactiveForeColor = SystemColors.GrayText;
			StopRtButton.Location = new Point(390, 270);
			StopRtButton.Name = "StopRtButton";
			StopRtButton.SelectedBackColor = SystemColors.Highlight;
			StopRtButton.SelectedForeColor = SystemColors.HighlightText;
			StopRtButton.Size = new Size(100, 40);
			StopRtButton.StayDown = false;
			StopRtButton.TabIndex = 1;
			StopRtButton.Text = "StopRt";
			StopRtButton.TransparentImage = true;
			StopRtButton.Click += new EventHandler(StopRtButton_Click);
			StartRtButton.BackColor = Color.PowderBlue;
			StartRtButton.BorderColor = SystemColors.ControlLight;
			StartRtButton.BorderRounded = true;
			StartRtButton.BorderStyle = Btn.tBorderStyle.FixedSingle;
			StartRtButton.ButtonImage = (Image)resources.GetObject("StartRtButton.ButtonImage");
			StartRtButton.ButtonImageFit = true;
			StartRtButton.ButtonSecondImage = null;
			StartRtButton.InactiveBackColor = SystemColors.ControlLight;
			StartRtButton.InactiveBorderColor = SystemColors.ControlLight;
			StartRtButton.InactiveForeColor = SystemColors.GrayText;
			StartRtButton.Location = new Point(280, 270);
			StartRtButton.Name = "StartRtButton";
			StartRtButton.SelectedBackColor = SystemColors.Highlight;
			StartRtButton.SelectedForeColor = SystemColors.HighlightText;
			StartRtButton.Size = new Size(100, 40);
			StartRtButton.StayDown = false;
			StartRtButton.TabIndex = 0;
			StartRtButton.Text = "StartRt";
			StartRtButton.TransparentImage = true;
			StartRtButton.Click += new EventHandler(StartRtButton_Click);
			btnIcon1.BackColor = Color.Silver;
			btnIcon1.BorderColor = SystemColors.ControlLight;
			btnIcon1.BorderRounded = true;
			btnIcon1.BorderStyle = Btn.tBorderStyle.FixedSingle;
			btnIcon1.ButtonImage = (Image)resources.GetObject("btnIcon1.ButtonImage");
			btnIcon1.ButtonImageFit = true;
			btnIcon1.ButtonSecondImage = null;
			btnIcon1.InactiveBackColor = SystemColors.ControlLight;
			btnIcon1.InactiveBorderColor = SystemColors.ControlLight;
			btnIcon1.InactiveForeColor = SystemColors.GrayText;
			btnIcon1.Location = new Point(687, 270);
			btnIcon1.Name = "btnIcon1";
			btnIcon1.SelectedBackColor = SystemColors.Highlight;
			btnIcon1.SelectedForeColor = SystemColors.HighlightText;
			btnIcon1.Size = new Size(58, 90);
			btnIcon1.StayDown = false;
			btnIcon1.TabIndex = 7;
			btnIcon1.Text = "qwe\nas\n1";
			btnIcon1.TransparentImage = true;
			btnIcon1.Click += new EventHandler(btnIcon1_Click);
			nctLabel2.BackColor = Color.LightSalmon;
			nctLabel2.BorderColor = Color.Fuchsia;
			nctLabel2.BorderStyle = TouchLabel.tBorderStyle.Rounded;
			nctLabel2.Font = new Font("Arial", 12f, FontStyle.Bold);
			nctLabel2.InactiveBackColor = SystemColors.ControlLight;
			nctLabel2.InactiveBorderColor = SystemColors.ControlLight;
			nctLabel2.InactiveForeColor = SystemColors.GrayText;
			nctLabel2.Location = new Point(514, 320);
			nctLabel2.MultiLine = false;
			nctLabel2.Name = "nctLabel2";
			nctLabel2.ScrollEnable = false;
			nctLabel2.Size = new Size(140, 40);
			nctLabel2.TabIndex = 5;
			nctLabel2.Text = "Label2";
			nctLabel2.TextAlign = TouchLabel.tTextAlign.MiddleCenter;
			nctLabel2.VisibleAllText = true;
			nctLabel2.Click += new EventHandler(nctLabel2_Click);
			nctLabel1.BackColor = Color.Goldenrod;
			nctLabel1.BorderColor = Color.FromArgb(128, 192, 255);
			nctLabel1.BorderStyle = TouchLabel.tBorderStyle.Rounded;
			nctLabel1.Font = new Font("Arial", 12f, FontStyle.Bold);
			nctLabel1.InactiveBackColor = SystemColors.ControlLight;
			nctLabel1.InactiveBorderColor = SystemColors.ControlLight;
			nctLabel1.InactiveForeColor = SystemColors.GrayText;
			nctLabel1.Location = new Point(514, 270);
			nctLabel1.MultiLine = false;
			nctLabel1.Name = "nctLabel1";
			nctLabel1.ScrollEnable = false;
			nctLabel1.Size = new Size(140, 40);
			nctLabel1.TabIndex = 6;
			nctLabel1.Text = "Label1";
			nctLabel1.TextAlign = TouchLabel.tTextAlign.MiddleCenter;
			nctLabel1.VisibleAllText = true;
			nctLabel1.Click += new EventHandler(nctLabel1_Click);
			textBox.AllEnabled = false;
			textBox.Location = new Point(315, 365);
			textBox.Name = "textBox";
			textBox.PasswordChar = '*';
			textBox.Size = new Size(100, 20);
			textBox.TabIndex = 8;
			textBox.VisibleDecimal = false;
			textBox.VisibleHashMark = false;
			textBox.VisibleIncrement = false;
			textBox.VisibleNegative = false;
			textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(btnIcon1);
			Controls.Add(MaxResetButton);
			Controls.Add(StopRtButton);
			Controls.Add(StartRtButton);
			Controls.Add(nctLabel2);
			Controls.Add(nctLabel1);
			Controls.Add(textBox);
			Name = "DevControlTest";
			Size = new Size(501, 266);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
