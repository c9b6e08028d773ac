/*
 * Base for the program's dialogs. It places each dialog over the VELRETORFormPanelBase found from
 * a parent control and joins the dialog's soft-key menu to that panel's menu. SetParent works out
 * the screen position from the panel's offset, the main form's position and border, and centring.
 * OnLoad saves that location and the first OnPaint applies it again, so a move between load and
 * first paint is undone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using SELRADOR.MainCtrls;

namespace SELRADOR.Forms
{
	public class lorleToFormBase : TouchRealForm
	{
		private Point point;

		private IContainer components;

		private bool firstPaint = true;

		public lorleToFormBase()
		{
		}

		public lorleToFormBase(Control iParent)
		{
			this.SetParent(iParent);
		}

		public void SetParent(Control iParent)
		{
			if (iParent != null)
			{
				// A null panel is allowed: the dialog then gets no panel links and is placed from
				// the main form's offset alone.
				VELRETORFormPanelBase gmySELRADOR = lorletoCommons.GetmySELRADOR(iParent);
				if (gmySELRADOR != null)
				{
					base.ParentPanel = gmySELRADOR;
					this.skeyAllMenu.ParentPanel = gmySELRADOR;
					this.skeyAllMenu.ParentMenu = gmySELRADOR.skeyAllMenu.MenuValue;
					this.softkeyForm = gmySELRADOR.softkeyForm;
				}
				int formLeft = 0;
				int formTop = 0;
				if (gmySELRADOR != null)
				{
					formLeft = gmySELRADOR.Left;
					formTop = gmySELRADOR.Top;
				}
				if (Config.MainForm != null)
				{
					// frameWidth is the side frame width. For a form 816 wide with an 800-wide client
					// area, frameWidth = 8. With height 639 and client height 600, the top offset is 39
					// - 8 = 31.
					int frameWidth = (Config.MainForm.Width - Config.MainForm.ClientSize.Width) / 2;
					formLeft += Config.MainForm.Left + frameWidth;
					// The top offset is the main form's full height minus its client height, less
					// one side frame, so only the caption band is added.
					formTop += Config.MainForm.Top + (Config.MainForm.Height - Config.MainForm.ClientSize.Height) - frameWidth;
				}
				if (gmySELRADOR != null)
				{
					int width = gmySELRADOR.Width;
					int height = gmySELRADOR.Height;
					// The form is centred only along an axis where the panel is at least as large.
					// With a panel 800 wide and a form 600 wide, formLeft grows by 400 - 300 =
					// 100; a wider form keeps the panel's left edge.
					if (width >= base.Width)
					{
						formLeft += width / 2 - base.Width / 2;
					}
					if (height >= base.Height)
					{
						formTop += height / 2 - base.Height / 2;
					}
				}
				base.Location = new Point(formLeft, formTop);
				return;
			}
			myMessage.SetMessage(this.Caption, "Null parent was sent", 600);
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.firstPaint)
			{
				this.firstPaint = false;
				// The saved location is applied once; later paints leave the form where it is.
				base.Location = this.point;
			}
			base.OnPaint(e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// Saves the location that holds at load, so the first paint can restore it.
			this.point = base.Location;
			base.OnLoad(e);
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
			this.captionBar.Text = "lorleToFormBase";
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new Size(638, 455);
			base.Name = "lorleToFormBase";
			this.Text = "lorleToFormBase";
			base.ResumeLayout(false);
		}
	}
}
