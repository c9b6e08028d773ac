using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;

namespace ServiceApps {
	partial class IOTest 
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
				
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.HexaBox = new TelmeDor.NumericTextBox();
			this.HexaSetButton = new TelmeDor.VELRETORButton();
			this.JumpButton = new TelmeDor.VELRETORButton();
			this.miLnDn = new TelmeDor.VelretorMenuItem();
			this.miLnUp = new TelmeDor.VelretorMenuItem();
			this.miBitRight = new TelmeDor.VelretorMenuItem();
			this.miBitLeft = new TelmeDor.VelretorMenuItem();
			this.miBitSet = new TelmeDor.VelretorMenuItem();
			this.miBitReset = new TelmeDor.VelretorMenuItem();
			this.miHexaSet = new TelmeDor.VelretorMenuItem();
			this.miJump = new TelmeDor.VelretorMenuItem();
			this.miTimeRefresh1 = new TelmeDor.VelretorMenuItem();
			this.miTimeRefresh2 = new TelmeDor.VelretorMenuItem();
			this.miTimeRefresh3 = new TelmeDor.VelretorMenuItem();
			this.label3 = new TelmeDor.VELRETORLabel();
			this.label4 = new TelmeDor.VELRETORLabel();
			this.label5 = new TelmeDor.VELRETORLabel();
			this.SignedValueLab = new TelmeDor.VELRETORLabel();
			this.HexaValueLab = new TelmeDor.VELRETORLabel();
			this.DoubleFloatValueLab = new TelmeDor.VELRETORLabel();
			this.label6 = new TelmeDor.VELRETORLabel();
			this.UnsignedLab = new TelmeDor.VELRETORLabel();
			this.newwindow = new TelmeDor.VelretorMenuItem();
			this.pickButton = new TelmeDor.VELRETORButton();
			this.translateButton = new TelmeDor.VELRETORButton();
			this.SymbolicLab = new TelmeDor.VELRETORLabel();
			this.NameLab = new TelmeDor.VELRETORLabel();
			this.NameValueLab = new TelmeDor.VELRETORLabel();
			this.SetBitBox = new TelmeDor.NumericTextBox();
			this.ioTestCtrl1 = new ServiceApps.IOTestCtrl();
			this.SuspendLayout();

			//mainMenu 
			this.mainMenuVELRETOR.MenuItems.Add(this.newwindow);
			this.mainMenuVELRETOR.MenuItems.Add(this.miLnUp);
			this.mainMenuVELRETOR.MenuItems.Add(this.miLnDn);
			this.mainMenuVELRETOR.MenuItems.Add(this.miBitLeft);
			this.mainMenuVELRETOR.MenuItems.Add(this.miBitRight);
			this.mainMenuVELRETOR.MenuItems.Add(this.miBitSet);
			this.mainMenuVELRETOR.MenuItems.Add(this.miBitReset);
			this.mainMenuVELRETOR.MenuItems.Add(this.miHexaSet);
			this.mainMenuVELRETOR.MenuItems.Add(this.miJump);
			// mainMenuWork
			this.mainMenuOperation.MenuItems.Add(this.miTimeRefresh1);
			this.mainMenuOperation.MenuItems.Add(this.miTimeRefresh2);
			this.mainMenuOperation.MenuItems.Add(this.miTimeRefresh3);
			// 
			// HexaBox
			// 
			this.HexaBox.AllEnabled = true;
			this.HexaBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HexaBox_KeyDown);
			this.HexaBox.Location = new System.Drawing.Point(418, 345);
			this.HexaBox.Name = "HexaBox";
			this.HexaBox.Size = new System.Drawing.Size(65, 23);
			this.HexaBox.TabIndex = 8;


			this.HexaSetButton.BorderColor = System.Drawing.SystemColors.GrayText;
			this.HexaSetButton.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.bsFlat;
			this.HexaSetButton.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
			this.HexaSetButton.ImageChangeClick = true;
			this.HexaSetButton.ImageChecked = false;
			this.HexaSetButton.ImageFromTwoBitmap = false;
			this.HexaSetButton.ImageNextText = false;
			this.HexaSetButton.Location = new System.Drawing.Point(418, 370);
			this.HexaSetButton.Multiline = false;
			this.HexaSetButton.Name = "HexaSetButton";
			this.HexaSetButton.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.HexaSetButton.Size = new System.Drawing.Size(65, 23);
			this.HexaSetButton.TabIndex = 9;
			this.HexaSetButton.Text = "HexaSet";
			this.HexaSetButton.VisibleFocus = true;
			this.HexaSetButton.Click += new System.EventHandler(this.HexaSetButton_Click);
			// 
			// JumpButton
			// 
			this.JumpButton.BorderColor = System.Drawing.SystemColors.GrayText;
			this.JumpButton.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.bsFlat;
			this.JumpButton.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
			this.JumpButton.ImageChangeClick = true;
			this.JumpButton.ImageChecked = false;
			this.JumpButton.ImageFromTwoBitmap = false;
			this.JumpButton.ImageNextText = false;
			this.JumpButton.Location = new System.Drawing.Point(348, 400);
			this.JumpButton.Multiline = false;
			this.JumpButton.Name = "JumpButton";
			this.JumpButton.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.JumpButton.Size = new System.Drawing.Size(60, 23);
			this.JumpButton.TabIndex = 11;
			this.JumpButton.Text = "Jump";
			this.JumpButton.VisibleFocus = true;
			this.JumpButton.Click += new System.EventHandler(this.JumpButton_Click);

			// micLnDn 
			this.miLnDn.Text = "LnDn";
			this.miLnDn.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miLnDn.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miLnDn_Command);
			// micLnUp 
			this.miLnUp.Text = "LnUp";
			this.miLnUp.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miLnUp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miLnUp_Command);
			// micBitRight 
			this.miBitRight.Text = "BitRight";
			this.miBitRight.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miBitRight.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miBitRight_Command);
			// micBitLeft 
			this.miBitLeft.Text = "BitLeft";
			this.miBitLeft.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miBitLeft.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miBitLeft_Command);
			// micBitSet 
			this.miBitSet.Text = "BitSet";
			this.miBitSet.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miBitSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miBitSet_Command);
			// micBitReset 
			this.miBitReset.Text = "BitReset";
			this.miBitReset.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miBitReset.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miBitReset_Command);
			// micHexaSet 
			this.miHexaSet.Text = "HexaSet";
			this.miHexaSet.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miHexaSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miHexaSet_Command);
			// micJump 
			this.miJump.Text = "Jump";
			this.miJump.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miJump.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miJump_Command);
			
			// miTimeRefresh1 
			this.miTimeRefresh1.Text = "Time: 1";
			this.miTimeRefresh1.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.miTimeRefresh1.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miTimeRefresh1_Command);
			// miTimeRefresh2 
			this.miTimeRefresh2.Text = "Time: 2";
			this.miTimeRefresh2.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.miTimeRefresh2.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miTimeRefresh2_Command);
			// miTimeRefresh3 
			this.miTimeRefresh3.Text = "Time: 3";
			this.miTimeRefresh3.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.miTimeRefresh3.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miTimeRefresh3_Command);
			// 
			// NameLab
			// 
			this.NameLab.BorderColor = System.Drawing.SystemColors.GrayText;
			this.NameLab.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.NameLab.Location = new System.Drawing.Point(15, 322);
			this.NameLab.MultiLine = false;
			this.NameLab.Name = "NameLab";
			this.NameLab.ScrollEnable = false;
			this.NameLab.Size = new System.Drawing.Size(68, 20);
			this.NameLab.TabIndex = 101;
			this.NameLab.Text = "Name:";
			this.NameLab.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
			this.NameLab.VisibleAllText = true;
			// 
			// NameValueLab
			// 
			this.NameValueLab.BorderColor = System.Drawing.SystemColors.GrayText;
			this.NameValueLab.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.NameValueLab.Location = new System.Drawing.Point(82, 322);
			this.NameValueLab.MultiLine = false;
			this.NameValueLab.Name = "NameValueLab";
			this.NameValueLab.ScrollEnable = false;
			this.NameValueLab.Size = new System.Drawing.Size(330, 20);
			this.NameValueLab.TabIndex = 102;
			this.NameValueLab.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
			this.NameValueLab.VisibleAllText = true;
			// 
			// label3
			// 
			this.label3.BorderColor = System.Drawing.SystemColors.GrayText;
			this.label3.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.label3.Location = new System.Drawing.Point(15, 346);
			this.label3.MultiLine = false;
			this.label3.Name = "label3";
			this.label3.ScrollEnable = false;
			this.label3.Size = new System.Drawing.Size(68, 20);
			this.label3.TabIndex = 31;
			this.label3.Text = "Signed:";
			this.label3.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
			this.label3.VisibleAllText = true;
			// 
			// SignedValueLab
			// 
			this.SignedValueLab.BorderColor = System.Drawing.SystemColors.GrayText;
			this.SignedValueLab.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.SignedValueLab.Location = new System.Drawing.Point(82, 346);
			this.SignedValueLab.MultiLine = false;
			this.SignedValueLab.Name = "SignedValueLab";
			this.SignedValueLab.ScrollEnable = false;
			this.SignedValueLab.Size = new System.Drawing.Size(120, 20);
			this.SignedValueLab.TabIndex = 28;
			this.SignedValueLab.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleRight;
			this.SignedValueLab.VisibleAllText = true;
			// 
			// label4
			// 
			this.label4.BorderColor = System.Drawing.SystemColors.GrayText;
			this.label4.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.label4.Location = new System.Drawing.Point(204, 346);
			this.label4.MultiLine = false;
			this.label4.Name = "label4";
			this.label4.ScrollEnable = false;
			this.label4.Size = new System.Drawing.Size(88, 20);
			this.label4.TabIndex = 30;
			this.label4.Text = "Hexa:";
			this.label4.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
			this.label4.VisibleAllText = true;
			// 
			// HexaValueLab
			// 
			this.HexaValueLab.BorderColor = System.Drawing.SystemColors.GrayText;
			this.HexaValueLab.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.HexaValueLab.Location = new System.Drawing.Point(292, 346);
			this.HexaValueLab.MultiLine = false;
			this.HexaValueLab.Name = "HexaValueLab";
			this.HexaValueLab.ScrollEnable = false;
			this.HexaValueLab.Size = new System.Drawing.Size(120, 20);
			this.HexaValueLab.TabIndex = 27;
			this.HexaValueLab.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleRight;
			this.HexaValueLab.VisibleAllText = true;
			// 
			// label5
			// 
			this.label5.BorderColor = System.Drawing.SystemColors.GrayText;
			this.label5.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.label5.Location = new System.Drawing.Point(204, 370);
			this.label5.MultiLine = false;
			this.label5.Name = "label5";
			this.label5.ScrollEnable = false;
			this.label5.Size = new System.Drawing.Size(88, 20);
			this.label5.TabIndex = 29;
			this.label5.Text = "DoubleFloat:";
			this.label5.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
			this.label5.VisibleAllText = true;
			// 
			// DoubleFloatValueLab
			// 
			this.DoubleFloatValueLab.BorderColor = System.Drawing.SystemColors.GrayText;
			this.DoubleFloatValueLab.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.DoubleFloatValueLab.Location = new System.Drawing.Point(292, 370);
			this.DoubleFloatValueLab.MultiLine = false;
			this.DoubleFloatValueLab.Name = "DoubleFloatValueLab";
			this.DoubleFloatValueLab.ScrollEnable = false;
			this.DoubleFloatValueLab.Size = new System.Drawing.Size(120, 20);
			this.DoubleFloatValueLab.TabIndex = 26;
			this.DoubleFloatValueLab.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleRight;
			this.DoubleFloatValueLab.VisibleAllText = true;
			// 
			// label6
			// 
			this.label6.BorderColor = System.Drawing.SystemColors.GrayText;
			this.label6.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.label6.Location = new System.Drawing.Point(15, 370);
			this.label6.MultiLine = false;
			this.label6.Name = "label6";
			this.label6.ScrollEnable = false;
			this.label6.Size = new System.Drawing.Size(68, 20);
			this.label6.TabIndex = 25;
			this.label6.Text = "Unsigned:";
			this.label6.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
			this.label6.VisibleAllText = true;
			// 
			// UnsignedLab
			// 
			this.UnsignedLab.BorderColor = System.Drawing.SystemColors.GrayText;
			this.UnsignedLab.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.UnsignedLab.Location = new System.Drawing.Point(82, 370);
			this.UnsignedLab.MultiLine = false;
			this.UnsignedLab.Name = "UnsignedLab";
			this.UnsignedLab.ScrollEnable = false;
			this.UnsignedLab.Size = new System.Drawing.Size(120, 20);
			this.UnsignedLab.TabIndex = 24;
			this.UnsignedLab.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleRight;
			this.UnsignedLab.VisibleAllText = true;

			// newwindow 
			this.newwindow.Text = "New window";
			this.newwindow.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.newwindow.Command += new TelmeDor.VelretorMenuItem.tCommand(this.newwindow_Command);
			// 
			// pickButton
			// 
			this.pickButton.BorderColor = System.Drawing.SystemColors.GrayText;
			this.pickButton.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.bsFlat;
			this.pickButton.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
			this.pickButton.ImageChangeClick = true;
			this.pickButton.ImageChecked = false;
			this.pickButton.ImageFromTwoBitmap = false;
			this.pickButton.ImageNextText = false;
			this.pickButton.Location = new System.Drawing.Point(16, 400);
			this.pickButton.Multiline = false;
			this.pickButton.Name = "pickButton";
			this.pickButton.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.pickButton.Size = new System.Drawing.Size(60, 23);
			this.pickButton.TabIndex = 20;
			this.pickButton.Text = "Pick";
			this.pickButton.VisibleFocus = true;
			this.pickButton.Click += new System.EventHandler(this.pickButton_Click);
			// 
			// translateButton
			// 
			this.translateButton.BorderColor = System.Drawing.SystemColors.GrayText;
			this.translateButton.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.bsFlat;
			this.translateButton.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
			this.translateButton.ImageChangeClick = true;
			this.translateButton.ImageChecked = false;
			this.translateButton.ImageFromTwoBitmap = false;
			this.translateButton.ImageNextText = false;
			this.translateButton.Location = new System.Drawing.Point(84, 400);
			this.translateButton.Multiline = false;
			this.translateButton.Name = "translateButton";
			this.translateButton.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.translateButton.Size = new System.Drawing.Size(60, 23);
			this.translateButton.TabIndex = 21;
			this.translateButton.Text = "Translate";
			this.translateButton.VisibleFocus = true;
			this.translateButton.Click += new System.EventHandler(this.translateButton_Click);
			// 
			// SymbolicLab
			// 
			this.SymbolicLab.BorderColor = System.Drawing.SystemColors.GrayText;
			this.SymbolicLab.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.SymbolicLab.Location = new System.Drawing.Point(220, 400);
			this.SymbolicLab.MultiLine = false;
			this.SymbolicLab.Name = "SymbolicLab";
			this.SymbolicLab.ScrollEnable = false;
			this.SymbolicLab.Size = new System.Drawing.Size(120, 23);
			this.SymbolicLab.TabIndex = 22;
			this.SymbolicLab.Text = "-";
			this.SymbolicLab.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
			this.SymbolicLab.VisibleAllText = true;
			// 
			// SetBitBox
			// 
			this.SetBitBox.AllEnabled = true;
			this.SetBitBox.Location = new System.Drawing.Point(152, 400);
			this.SetBitBox.Name = "SetBitBox";
			this.SetBitBox.Size = new System.Drawing.Size(60, 23);
			this.SetBitBox.TabIndex = 23;
			this.SetBitBox.Validated += new System.EventHandler(this.SetBitBox_Validated);
			this.SetBitBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SetBitBox_KeyUp);
			// 
			// ioTestCtrl1
			// 
			this.ioTestCtrl1.Location = new System.Drawing.Point(0, 0);
			this.ioTestCtrl1.Name = "ioTestCtrl1";
			this.ioTestCtrl1.SelectedBitIndex = -1;
			this.ioTestCtrl1.Size = new System.Drawing.Size(498, 339);
			this.ioTestCtrl1.TabIndex = 1;
			this.ioTestCtrl1.SelectedLineChanged += new ServiceApps.IOTestCtrl.SelectedLineChangedDelegate(this.ioTestCtrl1_SelectedLineChanged);
			// 
			// IOTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(498, 425);
			this.ClientPanel.Controls.Add(this.NameLab);
			this.ClientPanel.Controls.Add(this.NameValueLab);
			this.ClientPanel.Controls.Add(this.SetBitBox);
			this.ClientPanel.Controls.Add(this.SymbolicLab);
			this.ClientPanel.Controls.Add(this.translateButton);
			this.ClientPanel.Controls.Add(this.pickButton);
			this.ClientPanel.Controls.Add(this.UnsignedLab);
			this.ClientPanel.Controls.Add(this.label6);
			this.ClientPanel.Controls.Add(this.DoubleFloatValueLab);
			this.ClientPanel.Controls.Add(this.HexaValueLab);
			this.ClientPanel.Controls.Add(this.SignedValueLab);
			this.ClientPanel.Controls.Add(this.label5);
			this.ClientPanel.Controls.Add(this.label4);
			this.ClientPanel.Controls.Add(this.label3);
			this.ClientPanel.Controls.Add(this.JumpButton);
			this.ClientPanel.Controls.Add(this.HexaSetButton);
			this.ClientPanel.Controls.Add(this.HexaBox);
			this.ClientPanel.Controls.Add(this.ioTestCtrl1);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "IOTest";
			this.Text = "IOTest";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IOTest_KeyDown);
			this.ResumeLayout(false);
		}
		private TelmeDor.NumericTextBox HexaBox;
		private TelmeDor.VELRETORButton HexaSetButton;
		private TelmeDor.VELRETORButton JumpButton;
		private IOTestCtrl ioTestCtrl1;
		private TelmeDor.VelretorMenuItem newwindow;        
		private TelmeDor.VelretorMenuItem miLnDn;
		private TelmeDor.VelretorMenuItem miLnUp;
		private TelmeDor.VelretorMenuItem miBitRight;
		private TelmeDor.VelretorMenuItem miBitLeft;
		private TelmeDor.VelretorMenuItem miBitSet;
		private TelmeDor.VelretorMenuItem miBitReset;
		private TelmeDor.VelretorMenuItem miHexaSet;
		private TelmeDor.VelretorMenuItem miJump;
		private TelmeDor.VelretorMenuItem miTimeRefresh1;
		private TelmeDor.VelretorMenuItem miTimeRefresh2;
		private TelmeDor.VelretorMenuItem miTimeRefresh3;
		private TelmeDor.NumericTextBox SetBitBox;
        private VELRETORLabel label3;
        private VELRETORLabel label4;
        private VELRETORLabel label5;
        private VELRETORLabel SignedValueLab;
        private VELRETORLabel HexaValueLab;
        private VELRETORLabel DoubleFloatValueLab;
        private VELRETORLabel label6;
        private VELRETORLabel UnsignedLab;
        private VELRETORButton pickButton;
        private VELRETORButton translateButton;
        private VELRETORLabel SymbolicLab;
        private VELRETORLabel NameLab;
        private VELRETORLabel NameValueLab;
	};
}
