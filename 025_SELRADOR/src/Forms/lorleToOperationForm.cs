/*
 * Runs the lorleToMain control in a form of its own and puts that control into
 * start-operation-only mode. The size-button event it raises is handled by an empty method, so the
 * form does not react to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using SELRADOR.MainCtrls;

namespace SELRADOR.Forms
{
	/// <summary>
	/// Hosts one lorleToMain control, built over its own lorleToMainData and docked to fill
	/// the whole client area.
	/// </summary>
	public class lorleToOperationForm : TouchRealForm
	{
		private IContainer components;

		private lorleToMain myNCTuc1;

		private lorleToMainData lorleToData;

		public string StockCode = "";

		public lorleToOperationForm(Control iParent)
		{
			this.InitializeComponent();
			// This call must come after InitializeComponent, because myNCTuc1 is created there.
			this.myNCTuc1.StartOperationOnly();
		}

		private void myNCTuc1_SaveorCancelBtnClickValue(object sender, EventArgs e, bool IsBigsize)
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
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
			base.SuspendLayout();
			this.lorleToData = new lorleToMainData();
			this.myNCTuc1 = new lorleToMain(this.lorleToData);
			this.myNCTuc1.Parent = this;
			this.myNCTuc1.BackColor = Color.White;
			this.myNCTuc1.BorderStyle = BorderStyle.FixedSingle;
			this.myNCTuc1.Dock = DockStyle.Fill;
			this.myNCTuc1.Location = new Point(0, 0);
			this.myNCTuc1.Margin = new Padding(0);
			this.myNCTuc1.MinimumSize = new Size(851, 0);
			this.myNCTuc1.Name = "myNCTuc1";
			this.myNCTuc1.Size = new Size(851, 604);
			this.myNCTuc1.TabIndex = 0;
			this.myNCTuc1.SetMainSizeBtnClickValue += new lorleToMain.SetMainSizeBtnClick(this.myNCTuc1_SaveorCancelBtnClickValue);
			base.Controls.Add(this.myNCTuc1);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(851, 604);
			base.Name = "lorleToOperationForm";
			this.Text = "lorleToOperationForm";
			base.ResumeLayout(false);
		}
	}
}
