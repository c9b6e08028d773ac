/*
 * Handles the input events of the tool-type edit form: it colours the buttons and panels, clears
 * or applies individual fields, parses edited geometry and wear values, and reacts to focus
 * changes and the Enter key. Each text change is parsed with nfi into the matching dAct* value,
 * the sum label (geometry plus wear) is refreshed, and then CalcDminmaxValue recomputes the
 * min/max display. If the sign of the cut length or tip angle no longer matches bInvDiam or
 * bInvTaper, ComboTypeT_SelectedIndexChanged is re-run with null arguments and bsetTtype set, so
 * the picture and labels follow without overwriting the user's values. The focus handlers mark the
 * focused item red in colorDraw or colorDrawH and repaint pictureBoxT at once. Most handlers do
 * nothing until bAfterLoad is set, and they swallow every exception.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using CalraDor;
using TelmeDor;

namespace CynoNex
{
  public partial class FEditToolType : TouchRealForm
  { // **************************************************************************
    #region Init

    // ************************************************************************
    private void SetMyFormStyle()
    {
      // SuspendLayout here and ResumeLayout at the end batch all colour changes, so the form lays
      // out only once.
      this.SuspendLayout();
      // setup colors ..
      btnOk.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, System.Drawing.Color.White,
        System.Drawing.Color.FromArgb(68, 180, 128), System.Drawing.Color.FromArgb(50, 150, 110),
        Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
      // Cancel uses the header colours for its normal state, while OK uses fixed green shades.
      btnCancel.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorHeaderText,
        Display.ColorAltHeaderBack, Display.ColorActiveBorder,
        Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
      // Panels
      panelMill.BackColor = this.BackColor;
      panelMillMain.BackColor = this.BackColor;
      panelLathe.BackColor = this.BackColor;
      panelLatheMain.BackColor = this.BackColor;
      // All five clear buttons and both standard-text buttons share the same active and inactive
      // colour set.
      btnClearM1.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack, 
        Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
      btnClearM2.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack,
        Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
      btnClearM3.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack,
        Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
      btnClearM4.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack,
        Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
      btnClearM5.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack,
        Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
      btnClearStandard.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack,
        Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
      btnOkStandard.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack,
        Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
      // Texte für TabPage's zum Style richten
      tabpageCommon.BackColor = this.BackColor;
      tabpageInsert.BackColor = this.BackColor;
      // Layout resumes only after every colour has been assigned.
      this.ResumeLayout();
    }

    #endregion


    // **************************************************************************
    #region local procedures

    private bool GetMMorInchinput()
    {
      // Returns true (metric) unless entry [ChannelIndex, 6] of AlnoTo.Channel.ModalInfo.Ggroup
      // equals 20. Callers use the result to choose between metric and inch default values.
      bool bdoMM = true;
      if (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20) bdoMM = false;
      return bdoMM;
    }


    // **************************************************************************
    private void btnClearM1_Click(object sender, System.EventArgs e)
    {
      // Each clear button serves a different field in each mode. In mill mode they clear Lwear,
      // Dwear, Rwear and the comment; in lathe mode Xwear, Ywear, Zwear, RwearT and the lathe
      // comment. Wear fields are reset to the text "0.000", and comments to an empty string.
      if (modMill) textLwear.Text = "0.000"; else textXwear.Text = "0.000";
    }
    private void btnClearM2_Click(object sender, System.EventArgs e)
    {
      if (modMill) textDwear.Text = "0.000"; else textYwear.Text = "0.000";
    }
    private void btnClearM3_Click(object sender, System.EventArgs e)
    {
      if (modMill) textRwear.Text = "0.000"; else textZwear.Text = "0.000";
    }
    private void btnClearM4_Click(object sender, System.EventArgs e)
    {
      if (modMill) textComment.Text = ""; else textRwearT.Text = "0.000";
    }
    private void btnClearM5_Click(object sender, System.EventArgs e)
    {
      // In mill mode the fifth clear button does nothing.
      if (!modMill) textComT.Text = "";
    }

    private void btnOkStandard_Click(object sender, System.EventArgs e)
    {
      // Sends the free text to StandardToolDataText. Pressing Enter in textboxStandard takes the
      // same path.
      StandardToolDataText(textboxStandard.Text);
    }
    private void btnClearStandard_Click(object sender, System.EventArgs e)
    {
      textboxStandard.Text = "";
    }

    // **************************************************************************
    private void PDminMaxRepl_Click(object sender, System.EventArgs e)
    {
      // Runs only when bEnMinMaxChange is set, which ComboTypeT_SelectedIndexChanged does only for
      // the TaperMill and FaceMill types. If labelDmin sits at textLgeo.Left, the text comes from
      // labelDmax, otherwise from labelDmin. Everything up to and including the first ':' is cut
      // off.
      if (bEnMinMaxChange)
      {
        string s = "";
        if (labelDmin.Left == textLgeo.Left) s = labelDmax.Text; else s = labelDmin.Text;
        int iDPos = s.IndexOf(":");
        if (iDPos > -1) s = s.Remove(0, iDPos + 1);
        s = s.Trim();
        // When a diameter wear is set, it is subtracted so that geometry plus wear equals the
        // label value. Example: label "Dmax: 10.000" with dActDw 0.2 gives z1 = 10 and s = 9.8
        // formatted. If the text does not parse, s is used unchanged.
        if (dActDw != 0)
        {
          try
          {
            double z1 = System.Convert.ToDouble(s, nfi);
            // Commas are turned into dots so the text matches what nfi parses back.
            s = String.Format(FormatString, z1 - dActDw).Replace(",", ".");
          }
          catch
          { // dann eben nicht...
          }
        }
        // Writing textDgeo.Text raises its TextChanged, which updates dActDg and the sum.
        textDgeo.Text = s;
        // Toggles the sign of the cut length: "-5" becomes "5" (Replace strips every '-'), "5"
        // becomes "-5", and an empty field becomes "-".
        if (textCutlength.Text.Length > 0 && textCutlength.Text[0] == '-') textCutlength.Text = textCutlength.Text.Replace("-", "");
        else textCutlength.Text = "-" + textCutlength.Text;
        // Re-runs the type handler with null arguments, so the picture and the Dmin/Dmax label
        // columns follow the new sign without resetting default values.
        ComboTypeT_SelectedIndexChanged(null, null);
      }
    }

    private void NumTeeth_ValueChanged(object sender, System.EventArgs e)
    {
      // Recomputes min/max when the number of teeth changes, but only after loading and only for
      // mill type index 10.
      if (bAfterLoad && comboTypeT.SelectedIndex == 10)
      {
        CalcDminmaxValue((AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)comboTypeT.SelectedIndex);
      }
    }

    // **************************************************************************
    private void textMillAll_TextChanged(object sender, System.EventArgs e)
    {
      // A shared handler for several mill text boxes; the sender identifies which value changed.
      bool bNeedCalc = false;
      try
      {
        // Changes made while the form is still loading are ignored, so filling the fields does not
        // trigger recalculation.
        if(bAfterLoad)
        {
          Control ctl = (Control)sender;
          if (ctl == textCutlength)
          {
            bNeedCalc = true;
            // An empty geometry field becomes NaN, which makes its sum NaN. An empty wear field
            // becomes 0, so the sum stays valid. If parsing throws, the outer catch skips the
            // rest, but bNeedCalc is already true, so CalcDminmaxValue still runs on the previous
            // values.
            if (textCutlength.Text.Length == 0) dActLc = double.NaN;
            else dActLc = System.Convert.ToDouble(textCutlength.Text, nfi);
            try
            {
              // bsetTtype is held true during the re-run so the type handler leaves the text
              // fields alone. It is cleared again after the try, even if the re-run fails.
              bsetTtype = true;
              // Re-runs the type handler only when the sign of Lc differs from the bInvDiam stored
              // by the last run, and only for mill indices 5, 9 and 10.
              bool bOK = dActLc < 0;
              if (modMill && (bOK != bInvDiam))
              {
                if (comboTypeT.SelectedIndex == 5 || comboTypeT.SelectedIndex == 9
                    || comboTypeT.SelectedIndex == 10) ComboTypeT_SelectedIndexChanged(null, null);
              }
            }
            catch
            { }
            bsetTtype = false;
          }
          else if (ctl == textDgeo)
          {
            bNeedCalc = true;
            if (textDgeo.Text.Length == 0) dActDg = double.NaN;
            else dActDg = System.Convert.ToDouble(textDgeo.Text, nfi);
            // Example: Dgeo 10 and Dwear -0.05 give dActD 9.95. If FormatString yields "9.950",
            // the label shows "= 9.95" after trailing zeros are trimmed.
            dActD = dActDg + dActDw;
            labelSum2.Text = "= " + String.Format(FormatString, dActD).Replace(",", ".").TrimEnd(new char[] { '0' });
          }
          else if (ctl == textDwear)
          {
            bNeedCalc = true;
            // An empty wear field counts as zero, unlike geometry, so clearing a wear field keeps
            // the sum equal to the geometry value.
            if (textDwear.Text.Length == 0) dActDw = 0;
            else dActDw = System.Convert.ToDouble(textDwear.Text, nfi);
            dActD = dActDg + dActDw;
            labelSum2.Text = "= " + String.Format(FormatString, dActD).Replace(",", ".").TrimEnd(new char[] { '0' });
          }
          else if (ctl == textRgeo)
          {
            bNeedCalc = true;
            if (textRgeo.Text.Length == 0) dActRg = double.NaN;
            else dActRg = System.Convert.ToDouble(textRgeo.Text, nfi);
            // The radius sum feeds labelSum3 the same way the diameter sum feeds labelSum2.
            dActR = dActRg + dActRw;
            labelSum3.Text = "= " + String.Format(FormatString, dActR).Replace(",", ".").TrimEnd(new char[] { '0' });
          }
          else if (ctl == textRwear)
          {
            bNeedCalc = true;
            if (textRwear.Text.Length == 0) dActRw = 0;
            else dActRw = System.Convert.ToDouble(textRwear.Text, nfi);
            dActR = dActRg + dActRw;
            labelSum3.Text = "= " + String.Format(FormatString, dActR).Replace(",", ".").TrimEnd(new char[] { '0' });
          }
          else if (ctl == textLgeo)
          {
            bNeedCalc = true;
            if (textLgeo.Text.Length == 0) dActLg = double.NaN;
            else dActLg = System.Convert.ToDouble(textLgeo.Text, nfi);
            // The length sum feeds labelSum1.
            dActL = dActLg + dActLw;
            labelSum1.Text = "= " + String.Format(FormatString, dActL).Replace(",", ".").TrimEnd(new char[] { '0' });
          }
          else if (ctl == textLwear)
          {
            bNeedCalc = true;
            if (textLwear.Text.Length == 0) dActLw = 0;
            else dActLw = System.Convert.ToDouble(textLwear.Text, nfi);
            dActL = dActLg + dActLw;
            labelSum1.Text = "= " + String.Format(FormatString, dActL).Replace(",", ".").TrimEnd(new char[] { '0' });
          }
          else if (ctl == textTipAngle)
          {
            // A sign change of the tip angle matters only for mill index 5 and is compared with
            // bInvTaper.
            bNeedCalc = true;
            if (textTipAngle.Text.Length == 0) dActAngle = double.NaN;
            else dActAngle = System.Convert.ToDouble(textTipAngle.Text, nfi);
            try
            {
              bsetTtype = true;
              bool bOK = dActAngle < 0;
              if (modMill && (bOK != bInvTaper) && comboTypeT.SelectedIndex == 5) ComboTypeT_SelectedIndexChanged(null, null);
            }
            catch
            { }
            bsetTtype = false;
          }
        }
      }
      catch
      { // ignore all here...
      }
      // If listTurnType has entries, the combo index is mapped through it to get the tool type.
      // Otherwise the combo index itself is cast to eToolSolidType.
      if(bNeedCalc)
      {
        if (listTurnType != null && listTurnType.Count > 0) CalcDminmaxValue((AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)listTurnType[comboTypeT.SelectedIndex]);
        else CalcDminmaxValue((AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)comboTypeT.SelectedIndex);
      }
    }

    // **************************************************************************
    private void Params_EventParModified(int listindex, int valueindex)
    {
      // Refreshes the wear limits when the reported list index is negative or 1415. Any other
      // parameter change is ignored.
      if (listindex < 0 || listindex == 1415)
      {
        GetLimitWearValue();
      }
    }
    // **************************************************************************
    private void GetLimitWearValue()
    {
      // A positive limit set for the channel in COffsetInterface wins. Otherwise
      // Config.LimitWearValueMax is used, divided by 25.4 on inch channels (1.0 becomes about
      // 0.03937). The minimum is always the negative of the maximum.
      if (COffsetInterface.LimitOfWearChannels[ChannelIndex] > 0)
      {
        LimitWearMax = COffsetInterface.LimitOfWearChannels[ChannelIndex];
        LimitWearMin = -1 * LimitWearMax;
      }
      else
      {
        LimitWearMax = Config.LimitWearValueMax;
        if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Inch) LimitWearMax = Config.LimitWearValueMax / 25.4;
        LimitWearMin = -1 * LimitWearMax;
      }
    }


    // **************************************************************************
    private void textMillAll_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      // Enter without Alt moves focus forward, using tab stops only, including nested controls and
      // wrapping. If no control takes focus, a TAB keystroke is sent instead.
      if (e.KeyCode == Keys.Return && !e.Alt)
      {
        Control curCtrl = (Control)sender;
        if(!SelectNextControl(curCtrl, true, true, true, true)) SendKeys.Send("{TAB}");
      }
    }

    // **************************************************************************
    private void textMillAll_GotFocus(object sender, System.EventArgs e)
    {
      try
      {
        // The min/max box is hidden whenever a mill field gains focus. The sender must be a
        // NumericTextBox; any other type makes the cast throw, and the exception is swallowed.
        textDMinMax.Visible = false;
        int indx = ((NumericTextBox)sender).IndexItemNr;
        if (indx != lastColorInd)
        {
          // Only one item is red at a time: the previous index goes back to black, and -1 means no
          // item.
          if (lastColorInd > -1) colorDraw[lastColorInd] = Color.Black;
          if (indx > -1) colorDraw[indx] = Color.Red;
          lastColorInd = indx;
          // In mill mode, PictureBoxT_Paint is called on a fresh Graphics instead of invalidating,
          // so the highlight is drawn immediately.
          if (modMill) using (Graphics g = pictureBoxT.CreateGraphics()) PictureBoxT_Paint(null, new PaintEventArgs(g, pictureBoxT.ClientRectangle));
        }
      }
      catch
      { // ignore all here...
      }
    }

    // **************************************************************************
    private void textTipAngle_LostFocus(object sender, System.EventArgs e)
    {
      try
      {
        bsetTtype = true;
        // The sign is read from the leading '-' of the text rather than from dActAngle, so the
        // check also works when the text did not parse.
        bool bOK = textTipAngle.Text.Length > 0 && textTipAngle.Text[0] == '-';
        if (modMill && (bOK != bInvTaper) && comboTypeT.SelectedIndex == 5) ComboTypeT_SelectedIndexChanged(null, null);
      }
      catch
      { }
      bsetTtype = false;
    }

    // **************************************************************************
    private void textCutlength_LostFocus(object sender, System.EventArgs e)
    {
      try
      {
        bsetTtype = true;
        bool bOK = textCutlength.Text.Length > 0 && textCutlength.Text[0] == '-';
        if (modMill && (bOK != bInvDiam))
        {
          // On leaving the field, only mill indices 5 and 10 re-run the handler. Text changes also
          // include index 9.
          if(comboTypeT.SelectedIndex == 5 || comboTypeT.SelectedIndex == 10) ComboTypeT_SelectedIndexChanged(null, null);
        }
      }
      catch
      { }
      bsetTtype = false;
    }
    private void textTAngle_LostFocus(object sender, System.EventArgs e)
    {
      try
      {
        bsetTtype = true;
        bool bOK = textTAngle.Text.Length > 0 && textTAngle.Text[0] == '-';
        // The lathe versions compare combo indices shifted by iNrLatheTool with the same sign
        // flags used in mill mode.
        if (!modMill && (bOK != bInvTaper) && comboTypeT.SelectedIndex == (5 + iNrLatheTool)) ComboTypeT_SelectedIndexChanged(null, null);
      }
      catch
      { }
      bsetTtype = false;
    }
    private void textTlength_LostFocus(object sender, System.EventArgs e)
    {
      try
      {
        bsetTtype = true;
        bool bOK = textTlength.Text.Length > 0 && textTlength.Text[0] == '-';
        if (!modMill && (bOK != bInvDiam))
        {
          // For lathe tools a sign change in the cut length re-runs the handler for offset indices
          // 5 and 10.
          if (comboTypeT.SelectedIndex == (5 + iNrLatheTool) || comboTypeT.SelectedIndex == (10 + iNrLatheTool))
            ComboTypeT_SelectedIndexChanged(null, null);
        }
      }
      catch
      { }
      bsetTtype = false;
    }

    // **************************************************************************
    private void comboMill_GotFocus(object sender, System.EventArgs e)
    {
      // bEdgeActiv is true only while numTeeth has focus. Any other combo clears it before the
      // colours are reset.
      bEdgeActiv = (sender == numTeeth);
      ResetColorValues();
    }

    private void numTeeth_LostFocus(object sender, EventArgs e)
    {
      // After numTeeth loses focus in mill index 10, ToolM10 is put back into the picture box.
      if (modMill && comboTypeT.SelectedIndex == 10) pictureBoxT.Image = ResourceBitmap.ToolM10;
    }

    private void textLatheAll_GotFocus(object sender, System.EventArgs e)
    {
      try
      {
        // The lathe version repaints in both modes. It first does a full Refresh when
        // bneedRefrPict is set, or when leaving item 2 on tab 1 with type 4. The check uses the
        // old lastColorInd, because it is updated only afterwards.
        int indx = ((NumericTextBox)sender).IndexItemNr;
        if (indx != lastColorInd)
        {
          if (lastColorInd > -1) colorDraw[lastColorInd] = Color.Black;
          if (indx > -1) colorDraw[indx] = Color.Red;
          if (bneedRefrPict || (lastColorInd == 2 && tabcontrolMain.SelectedIndex == 1 && comboTypeT.SelectedIndex == 4))
          {
            bneedRefrPict = false;
            pictureBoxT.Refresh();
          }
          lastColorInd = indx;
          // The direct paint after an optional Refresh draws the new red item on top of a clean
          // picture.
          using (Graphics g = pictureBoxT.CreateGraphics()) PictureBoxT_Paint(null, new PaintEventArgs(g, pictureBoxT.ClientRectangle));
        }
      }
      catch
      { // ignore all here...
      }
    }

    private void textLatheAllH_GotFocus(object sender, System.EventArgs e)
    {
      try
      {
        // This uses its own colour array and index (colorDrawH, lastColorIndH), so these
        // highlights are tracked separately from colorDraw.
        int indx = ((NumericTextBox)sender).IndexItemNr;
        if (indx != lastColorIndH)
        {
          if (lastColorIndH > -1) colorDrawH[lastColorIndH] = Color.Black;
          if (indx > -1) colorDrawH[indx] = Color.Red;
          lastColorIndH = indx;
          using (Graphics g = pictureBoxT.CreateGraphics()) PictureBoxT_Paint(null, new PaintEventArgs(g, pictureBoxT.ClientRectangle));
        }
      }
      catch
      { // ignore all here...
      }
    }

    // **************************************************************************
    private void textLatheAll_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      // In textboxStandard, Enter applies the standard text and returns without moving focus. In
      // every other box Enter moves to the next control, as in mill mode.
      if (sender == textboxStandard)
      {
        if (e.KeyCode == Keys.Return && !e.Alt)
        {
          StandardToolDataText(textboxStandard.Text);
          return;
        }
      }
      if (e.KeyCode == Keys.Return && !e.Alt)
      {
        Control curCtrl = (Control)sender;
        if(!SelectNextControl(curCtrl, true, true, true, true)) SendKeys.Send("{TAB}");
      }
    }
    #endregion

  }
}
