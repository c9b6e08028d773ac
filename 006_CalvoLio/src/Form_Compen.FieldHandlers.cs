/*
 * Handlers of the compensation form: the off-axis handler recomputes cell and point counts and the
 * start and end positions from four text fields, clearing all four outputs on a parse error. The
 * gradient check box swaps the simple and table panels, and the gradient text boxes check their
 * value against gradPar on validation; Enter in them runs the same check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;

namespace CalvoLio {
    public partial class Form_Compen : TouchForm {

		private void prg_numTBoffAx_TextChanged(object sender, EventArgs e)
		{
			try
			{
				double _startPoint = Convert.ToDouble(prg_numTBoffAxStart.Text, inNumFormat);
                double _endPoint = Convert.ToDouble(prg_numTBOffAxEnd.Text, inNumFormat);
				double _stepPoint = Convert.ToDouble(prg_numTBOffAxDistance.Text, inNumFormat);
				double _overrun = Convert.ToDouble(prg_numTBOffAxOverrun.Text, inNumFormat);

				// Example: start 0, end 10, step 2 gives floor(9) / 2 = 4.5, truncated to 4, then
				// 5 cells, or 10 when bidirectional.
				Int32 count = (Int32)(Math.Floor(_endPoint - _startPoint - 1) / _stepPoint);
				if (count > 0)
				{
					count++;
					if (checkBox_OffAxis_Bidir.Checked)
						count *= 2;
					prg_numTBOffAxCells.Text = count.ToString();
				}
				else
					prg_numTBOffAxCells.Text = "0";

				// With the same numbers: |10 - 0| / 2 + 1 = 6 points.
				count = (Int32)(Math.Abs(_endPoint - _startPoint) / _stepPoint) + 1;
				prg_numTBOffAxPoints.Text = (count > 0 ? count : 0).ToString();

				// Parsed only so that a non-number in the offset field lands in the catch and
				// clears the outputs.
				Convert.ToDouble(numericTB_OffAxis_Offset.Text, inNumFormat);

				// Below -90 degrees the start point takes the -1 extreme of the sine; above 90
				// degrees the end point takes the +1 extreme.
				if (_startPoint - _overrun < -90)
				{
					prg_numTBOffAxStartPt.Text = (-offAxisOffset + offAxisX0).ToString("F3", inNumFormat);
				}
				else
				{
					prg_numTBOffAxStartPt.Text = (offAxisOffset * Math.Sin((_startPoint - _overrun + offAxisFi0) * Math.PI / 180.0) + offAxisX0).ToString("F3", inNumFormat);
				}
				if (_endPoint + _overrun > 90)
				{
					prg_numTBOffAxEndPt.Text = (offAxisOffset + offAxisX0).ToString("F3", inNumFormat);
				}
				else
				{
					prg_numTBOffAxEndPt.Text = (offAxisOffset * Math.Sin((_endPoint + _overrun + offAxisFi0) * Math.PI / 180.0) + offAxisX0).ToString("F3", inNumFormat);
				}
			}
			catch
			{
				prg_numTBOffAxEndPt.Text = "";
				prg_numTBOffAxStartPt.Text = "";
				prg_numTBOffAxCells.Text = "";
				prg_numTBOffAxPoints.Text = "";
			}
		}

		private void checkGraGtb_CheckStateChanged(object sender, EventArgs e)
		{
			if (checkGraGTB.Checked)
			{
				panelGraSim.Visible = false;
				panelGraTbl.Visible = true;
			}
			else
			{
				panelGraSim.Visible = true;
				panelGraTbl.Visible = false;
			}
			// dGrRelation runs only while currChange is false; the panels switch either way.
			if (!currChange)
				dGrRelation();
		}

		private void textGraSmall_Validating(object sender, CancelEventArgs e)
		{
			NumericTextBox t = (NumericTextBox)sender;

			try
			{
				if (t.Modified)
				{
					// Tag holds the index into gradPar; when CheckValue throws, the box turns
					// yellow in the catch.
					Int32 iC = Convert.ToInt32(t.Tag);
					gradPar[iC].CheckValue(t.Text);
					saved = false;
					t.Modified = false;
					t.BackColor = SystemColors.Window;
					dGrRelation();
				}
			}
			catch
			{
				t.BackColor = Color.Yellow;
				// Focus is kept in the box only while Opened is true.
				if (Opened)
					e.Cancel = true;
			}
		}

		private void textGraSmall_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// Runs the validation directly with a fresh CancelEventArgs whose Cancel is not
				// read; Handled keeps the Enter key from going further.
				textGraSmall_Validating(sender, new CancelEventArgs());
				e.Handled = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
    }
}
