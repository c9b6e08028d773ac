/*
 * Lets the user pick one operation type from the list that OperationListBuilder produces for the
 * 3- or 5-axis case. Each operation becomes a button in a ToolBox; when a soft-key form is
 * present, most of them also become soft-key menu items. Clicking a button, or a menu item that is
 * matched back to its button by id text, ends in AddNewBtn_Click. That method stores the button in
 * SelectedOP, sets DialogResult to OK and closes the form. Function, Escape and PrintScreen keys
 * go to the shared soft-key form before normal key handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using SELRADOR.Operations;
using SELRADOR.MainCtrls;

namespace SELRADOR.Forms
{
	public class OperationForms : lorleToFormBase
	{
		private IContainer components;

		private ToolBox toolBox1;

		public OperationBtn SelectedOP
		{
			get;
			private set;
		}

		public bool Is5Ax
		{
			get;
			set;
		}

		public OperationForms(Control iParent, bool iIs5Ax) : base(iParent)
		{
			this.InitializeComponent();
			// Is5Ax must be set before BuildOpList, and it stays set because MItem_Click builds
			// the list again with the same flag.
			this.Is5Ax = iIs5Ax;
			this.BuildOpList(this.Is5Ax);
		}

		private void BuildOpList(bool is5ax)
		{
			string errorText = "";
			// The builder reports problems through errorText, and an empty string means there is
			// nothing to show.
			OperationListBuilder operationListBuilder = new OperationListBuilder(is5ax, ref errorText);
			if (errorText != "")
			{
				myMessage.ShowMessageBox(this, errorText);
			}
			List<Operation> opList = operationListBuilder.OpList;
			for (int i = 0; i < opList.Count; i++)
			{
				// Every button, hidden or not, is wired to AddNewBtn_Click, so a menu item that
				// finds its button reuses the same selection path.
				OperationBtn operationBtn = new OperationBtn(opList[i].id, opList[i].generateType, opList[i].img, opList[i].visible, new EventHandler(this.AddNewBtn_Click));
				this.toolBox1.AddInputControl(operationBtn, this);
				if (softkeyForm != null)
				{
					// Start and end operations and invisible buttons get no menu item. ItemIndex
					// keeps the position in opList, so indices can skip numbers: if entry 0 is the
					// start operation, the first menu item gets index 1.
					if (operationBtn.GenerateOprType != typeof(StartOperation) && operationBtn.GenerateOprType != typeof(EndOperation) && operationBtn.Visible)
					{
						VelretorMenuItem velretorMenuItem = new VelretorMenuItem();
						velretorMenuItem.Text = opList[i].id;
						velretorMenuItem.ItemIndex = i;
						this.skeyAllMenu.MenuValue.MenuItems.Add(velretorMenuItem);
						velretorMenuItem.Click += new EventHandler(this.MItem_Click);
						velretorMenuItem.EventDown += new VelretorMenuItem.EventDownDelegate(this.MItem_EventDown);
						velretorMenuItem.EventUp += new VelretorMenuItem.EventUpDelegate(this.MItem_EventUp);
					}
				}
			}
			// Start and end buttons stay in the ToolBox, so they can still be found by id, but
			// they are hidden from the user.
			this.toolBox1.InVisibleBtn(typeof(StartOperation));
			this.toolBox1.InVisibleBtn(typeof(EndOperation));
			this.toolBox1.RefreshDrawingPoint();
			this.skeyAllMenu.CloseLetItBe = true;
		}

		private void MItem_EventUp(object sender, EventArgs e)
		{
		}

		private void MItem_EventDown(object sender, EventArgs e)
		{
		}

		private void MItem_Click(object sender, EventArgs e)
		{
			if (sender is VelretorMenuItem)
			{
				int itemIndex = (sender as VelretorMenuItem).ItemIndex;
				string iErrMsg = "";
				// The builder is created again here; any error text it reports is shown through
				// SendMessage, which ignores an empty string.
				OperationListBuilder operationListBuilder = new OperationListBuilder(this.Is5Ax, ref iErrMsg);
				this.SendMessage(iErrMsg);
				operationListBuilder.GetButtonType(((MenuItem)(sender as VelretorMenuItem)).Text);
				// If several buttons share the item's text, each one is passed on in turn, so
				// SelectedOP ends up holding the last match.
				foreach (Control control in this.toolBox1.Controls)
				{
					if (control is OperationBtn && (control as OperationBtn).IdNCCode == ((MenuItem)(sender as VelretorMenuItem)).Text)
					{
						this.AddNewBtn_Click(control, new EventArgs());
					}
				}
			}
		}

		protected void AddNewBtn_Click(object sender, EventArgs e)
		{
			// Senders that are not OperationBtn are ignored and leave SelectedOP unchanged.
			if (sender is OperationBtn)
			{
				this.SelectedOP = (sender as OperationBtn);
				base.DialogResult = DialogResult.OK;
				// Close is skipped when the base reports GetCallClosed.
				if (!base.GetCallClosed)
				{
					base.Close();
				}
			}
		}

		private void SendMessage(string errMsg)
		{
			if (errMsg != "")
			{
				myMessage.ShowMessageBox(this, errMsg);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Only F1 to F24, Escape and PrintScreen reach the soft-key form; every key, these
			// included, then goes on to the base handler.
			if ((e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F24) || e.KeyCode == Keys.Escape || e.KeyCode == Keys.PrintScreen)
			{
				if (this.softkeyForm != null)
				{
					this.softkeyForm.OnKeyDown(this, e);
				}
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Uses the same key filter as OnKeyDown, so the soft-key form gets both the press and
			// the release of each key it handles.
			if ((e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F24) || e.KeyCode == Keys.Escape || e.KeyCode == Keys.PrintScreen)
			{
				if (this.softkeyForm != null)
				{
					this.softkeyForm.OnKeyUp(this, e);
				}
			}
			base.OnKeyUp(e);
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
			this.toolBox1 = new ToolBox();
			base.SuspendLayout();
			this.toolBox1.BackColor = System.Drawing.Color.White;
			this.toolBox1.Location = new Point(12, 12);
			this.toolBox1.Name = "toolBox1";
			this.toolBox1.Size = new Size(504, base.ClientPanel.Height - 12);
			this.toolBox1.TabIndex = 0;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(528, 467);
			base.ClientPanel.Controls.Add(this.toolBox1);
			base.Name = "OperationForms";
			this.Text = lorleToLang.Operation;
			base.ClientPanel.ResumeLayout(false);
			base.ClientPanel.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
