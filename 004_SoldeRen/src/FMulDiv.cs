/*
 * Computes a new pair of axis scaling values for parameters 512 and 513 from the current pair and
 * the ratio of a measured to a programmed distance, and can write that pair back to the machine
 * parameters. Loading the form or a runtime reinit rebuilds the channel list (InitData), which
 * selects a channel and rebuilds its axis list (SetChannel), which selects an axis (SetAxisNr) and
 * loads that axis's current pair (FromParam); the chain ends in Calulate. Menu items and combo
 * boxes select the same shared state, ActiveChannel, ActiveAxisLocal and ActiveAxis, and the combo
 * SelectedIndexChanged handlers keep both sides in step. Any edit in the four number boxes
 * recalculates, and the result is held in NewSmul and NewSdiv until mimulto_Command writes it.
 */
using AlnoTo;
using AlnoTo.Parameters;
using TelmeDor;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SoldeRen
{
    /// <summary>
    /// Handle Settings
    /// </summary>
    public class FMulDiv : CalraDor.TouchForm
    {
        /// <summary>
        /// Last size processed by OnResize; layout is recomputed only when Width or Height differs
        /// from it.
        /// </summary>
        private Size saveSize;
        /// <summary>
        /// Parameter access object used to write the new values in mimulto_Command; set to null in
        /// DisposeAll.
        /// </summary>
        private CalvoLio.ParamClass pClass;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Maps each comboCh position to its channel index; it holds only enabled channels, so a
        /// position and a channel index can differ.
        /// </summary>
        private List<int> listChIndex;
        /// <summary>
        /// Maps each comboAxis position to that entry's local axis index, or -1 for an axis not in
        /// use; entries line up one for one with the mimulaxis submenu items.
        /// </summary>
        private List<int> listAxisIndex;
        /// <summary>
        /// Selected channel index, or -1 when none is selected.
        /// </summary>
        private int ActiveChannel;
        /// <summary>
        /// Global axis index of the selected axis as returned by CalGlobalAxisIndex, -1 when none;
        /// parameters are read and written through it.
        /// </summary>
        private int ActiveAxis;
        /// <summary>
        /// Position of the selected axis within the active channel's axis list, -1 when none.
        /// </summary>
        private int ActiveAxisLocal;
        /// <summary>
        /// Calulate rewrites both ',' and '.' to this character before parsing, so either separator
        /// can be typed.
        /// </summary>
        private char Decimal;
        /// <summary>
        /// Current pair, OldSmul from TbCurrMul and OldSdiv from TbCurrDiv, reduced by their
        /// greatest common divisor in Calulate.
        /// </summary>
        private ulong OldSmul;
        private ulong OldSdiv;
        /// <summary>
        /// Proposed pair for parameters 512 and 513; both become 0 when the calculation fails,
        /// which mimulto_Command treats as nothing to write.
        /// </summary>
        private ulong NewSmul;
        private ulong NewSdiv;
        /// <summary>
        /// Programmed (TbCncDis) and measured (TbRealDis) distances; Value is the exact target
        /// ratio OldSmul / OldSdiv * RealDis / ProgDis.
        /// </summary>
        private double ProgDis;
        private double RealDis;
        private double Value;
        /// <summary>
        /// Upper bound for each new value, equal to UInt32.MaxValue; larger results are
        /// approximated in Calulate.
        /// </summary>
        private const UInt64 MaxValue = 4294967295;
        private TelmeDor.VelretorMenuItem mimulaxis;
        private TelmeDor.VelretorMenuItem mimulfrom;
        private TelmeDor.VelretorMenuItem mimulto;
        private TelmeDor.VelretorMenuItem mimulset;
        private TelmeDor.VelretorMenuItem menuItem6;
        private TelmeDor.VelretorMenuItem menuItem7;
        private TelmeDor.VelretorMenuItem menuItem8;
        private TelmeDor.VelretorMenuItem menuItem9;
        private TelmeDor.VELRETORPanel panelCh;
        private TelmeDor.VELRETORLabel velretorLabel1;
        private TelmeDor.VELRETORLabel velretorLabel2;
        private TelmeDor.VELRETORPanel panelValue;
        private TelmeDor.VELRETORLabel velretorLabel9;
        private TelmeDor.VELRETORLabel velretorLabel8;
        private TelmeDor.VELRETORLabel velretorLabel7;
        private TelmeDor.VELRETORLabel velretorLabel6;
        private TelmeDor.VELRETORLabel velretorLabel5;
        private TelmeDor.VELRETORLabel LValue;
        private NumericTextBox TbRealDis;
        private NumericTextBox TbCncDis;
        private NumericTextBox TbCurrDiv;
        private NumericTextBox TbCurrMul;
        private TelmeDor.VELRETORPanel panelNewValue;
        private TelmeDor.VELRETORLabel velretorLabel12;
        private TelmeDor.VELRETORLabel velretorLabel11;
        private TelmeDor.VELRETORLabel LNewDiv;
        private TelmeDor.VELRETORLabel LNewMul;
        private TelmeDor.VelretorMenuItem mimulch;
        private TelmeDor.VELRETORLabel velretorLabel3;
        private TelmeDor.VELRETORLabel ErrValue;
        private TelmeDor.VELRETORComboBox comboCh;
        private TelmeDor.VELRETORComboBox comboAxis;
        private TelmeDor.VELRETORButton buttonFromPar;
        private TelmeDor.VELRETORButton buttonToPar;

        /// <summary>
        /// Initialize Variables, show form
        /// </summary>
        /// <param name="ipClass">ParamClass</param>
        public FMulDiv(CalvoLio.ParamClass ipClass)
        {
            // Starts with no channel or axis selected and every ratio at 1; the real selection is
            // made by InitData when the form loads.
            listChIndex = new List<int>();
            listAxisIndex = new List<int>();
            ActiveChannel = -1;
            ActiveAxis = -1;
            ActiveAxisLocal = -1;
            // Only the first character of the separator is kept, which is the form that Replace
            // and Split in this class take.
            Decimal = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
            OldSmul = 1;
            OldSdiv = 1;
            NewSmul = 1;
            NewSdiv = 1;
            ProgDis = 1;
            RealDis = 1;
            Value = 1;
            pClass = ipClass;
            this.ChannelIndex = -1;

            // Controls exist only after this call, so every setting below must follow it.
            this.InitializeComponent();

            this.SetMultiChannel = false;
            this.MultiChannel = false;

            this.AutoDrawCaption = false;
            this.captionBar.MoveBtnVisible = true;

            this.comboCh.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboAxis.DropDownStyle = ComboBoxStyle.DropDownList;

            this.comboAxis.DropDownWidth = 200;

            // The channel and axis labels are hidden; SetChannel and SetAxisNr still keep their
            // text current.
            velretorLabel1.Visible = false;
            velretorLabel2.Visible = false;

            TbCncDis.VisibleNegative = false;
            TbCurrDiv.VisibleNegative = false;
            TbCurrMul.VisibleNegative = false;
            TbRealDis.VisibleNegative = false;

            // Language texts and styles are applied after InitializeComponent so they replace the
            // designer resource values.
            this.SetLanguageModified();
            this.StoreOriginalSizes();
            this.SetMyFormStyle();

            this.SendShowKeyboardVisible = true;
            this.ServiceWindow = true;

            // A runtime reinit rebuilds the channel and axis lists through InitData; the handler
            // is removed again in OnClosed and DisposeAll.
            AlnoTo.Common.State.EventRTInit += new AlnoTo.Common.State.EventRTInitDelegate(this.RtInterface_EventRTInit);
        }

        /// <summary>
        /// DoResize all Controls if needed
        /// </summary>
        public override void DoResizeControls()
        {
        }

        /// <summary>
        /// Stores the size and location of original for Autoscale.
        /// </summary>
        public override void StoreOriginalSizes()
        {
        }

        /// <summary>
        /// Set the Colors and Font
        /// </summary>
        public override void SetFormStyle()
        {
            // Base styling runs first, so the panel, label, box and button colors set next take
            // effect after it.
            base.SetFormStyle();
            this.SetMyFormStyle();
        }

        /// <summary>
        /// Set the Colors and Font
        /// </summary>
        private void SetMyFormStyle()
        {
            // Layout is suspended while the many color changes are applied and resumed once at the
            // end.
            this.SuspendLayout();
            this.panelCh.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorInactiveBorder);
            this.panelValue.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorInactiveBorder);
            this.panelNewValue.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorInactiveBorder);

            this.velretorLabel1.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.velretorLabel2.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.velretorLabel3.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.velretorLabel5.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.velretorLabel6.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.velretorLabel7.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.velretorLabel8.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.velretorLabel9.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.velretorLabel11.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.velretorLabel12.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.ErrValue.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.LValue.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.LNewDiv.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.LNewMul.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);

            this.TbCncDis.BackColor = CalraDor.Display.ColorEditBack;
            this.TbCncDis.ForeColor = CalraDor.Display.ColorEditText;
            this.TbCurrDiv.BackColor = CalraDor.Display.ColorEditBack;
            this.TbCurrDiv.ForeColor = CalraDor.Display.ColorEditText;
            this.TbCurrMul.BackColor = CalraDor.Display.ColorEditBack;
            this.TbCurrMul.ForeColor = CalraDor.Display.ColorEditText;
            this.TbRealDis.BackColor = CalraDor.Display.ColorEditBack;
            this.TbRealDis.ForeColor = CalraDor.Display.ColorEditText;

            this.comboAxis.BackColor = CalraDor.Display.ColorEditBack;
            this.comboCh.BackColor = CalraDor.Display.ColorEditBack;

            this.buttonToPar.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.buttonFromPar.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);

            this.ResumeLayout();
        }

        /// <summary>
        /// Set the Language
        /// </summary>
        protected override void SetLanguageModified()
        {
            // Resource lookups follow the shared UI culture, so every text below comes in the
            // current language.
            SoldeRen_Language.Culture = TelmeDor.Language.Culture;
            this.Text = SoldeRen_Language.Text_MulDiv;

            this.mimulaxis.Text = SoldeRen_Language.Mul_axis;
            this.mimulch.Text = SoldeRen_Language.Mul_channel;
            this.mimulfrom.Text = SoldeRen_Language.Mul_from;
            this.mimulto.Text = SoldeRen_Language.Mul_to;

            this.velretorLabel1.Text = SoldeRen_Language.Mul_ch;
            this.velretorLabel11.Text = SoldeRen_Language.Mul_newmul;
            this.velretorLabel12.Text = SoldeRen_Language.Mul_newdiv;
            this.velretorLabel3.Text = SoldeRen_Language.Mul_error;
            this.velretorLabel5.Text = SoldeRen_Language.Mul_actmul;
            this.velretorLabel6.Text = SoldeRen_Language.Mul_actdiv;
            this.velretorLabel7.Text = SoldeRen_Language.Mul_div;
            this.velretorLabel8.Text = SoldeRen_Language.Mul_real;
            this.velretorLabel9.Text = SoldeRen_Language.Mul_value;
            // The buttons reuse the menu texts with every '!' removed, so both controls show the
            // same command name.
            this.buttonFromPar.Text = mimulfrom.Text.Replace("!", "");
            this.buttonToPar.Text = mimulto.Text.Replace("!", "");

            base.SetLanguageModified();
        }

        /// <summary>
        /// Global Dispose -> for FxCop
        /// </summary>
        protected override void DisposeAll()
        {
            // Drops the parameter object and the reinit handler first, then empties and releases
            // both index lists that the combo handlers look up.
            this.pClass = null;
            AlnoTo.Common.State.EventRTInit -= new AlnoTo.Common.State.EventRTInitDelegate(this.RtInterface_EventRTInit);

            if (listChIndex != null)
            {
                listChIndex.Clear();
            }

            listChIndex = null;

            if (listAxisIndex != null)
            {
                listAxisIndex.Clear();
            }

            listAxisIndex = null;

            base.DisposeAll();
        }

        /// <summary>
        /// Handles the Resize event of the Touchform control.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            // Resize events with an unchanged size only reach the base call.
            if (this.saveSize.Width != this.Width || this.saveSize.Height != this.Height)
            {
                this.saveSize = this.Size;

                // TbCncDis is null until InitializeComponent has run, so an early resize only
                // records the size.
                if (this.TbCncDis != null)
                {
                    // xplus is the width beyond the 280-pixel base layout and never negative;
                    // panels take all of it and each column half, e.g. Width 380 gives xplus 100,
                    // panels 375, left column width 185, right column width 170 at Left 200.
                    int xplus = this.Width - 280;

                    if (xplus < 0)
                    {
                        xplus = 0;
                    }

                    this.panelValue.Width = 275 + xplus;

                    this.panelCh.Width = 275 + xplus;

                    this.panelNewValue.Width = 275 + xplus;

                    // xplus / 1 / 2 is integer halving, so an odd xplus loses one pixel;
                    // left-column controls grow from width 135.
                    this.comboCh.Width = 135 + xplus / 1 / 2;

                    // Right-column controls grow from width 120 and move right by the same half,
                    // staying aligned beside the widened left column.
                    this.comboAxis.Width = 120 + xplus / 1 / 2;
                    this.comboAxis.Left = 150 + xplus / 1 / 2;

                    this.buttonFromPar.Width = 135 + xplus / 1 / 2;

                    this.buttonToPar.Width = 120 + xplus / 1 / 2;
                    this.buttonToPar.Left = 150 + xplus / 1 / 2;

                    this.velretorLabel1.Width = 135 + xplus / 1 / 2;

                    this.velretorLabel5.Width = 135 + xplus / 1 / 2;
                    this.velretorLabel6.Width = 135 + xplus / 1 / 2;
                    this.velretorLabel7.Width = 135 + xplus / 1 / 2;
                    this.velretorLabel8.Width = 135 + xplus / 1 / 2;
                    this.velretorLabel9.Width = 135 + xplus / 1 / 2;
                    this.velretorLabel3.Width = 135 + xplus / 1 / 2;

                    this.velretorLabel11.Width = 135 + xplus / 1 / 2;
                    this.velretorLabel12.Width = 135 + xplus / 1 / 2;

                    this.TbCncDis.Width = 120 + xplus / 1 / 2;
                    this.TbCncDis.Left = 150 + xplus / 1 / 2;

                    this.TbCurrDiv.Width = 120 + xplus / 1 / 2;
                    this.TbCurrDiv.Left = 150 + xplus / 1 / 2;

                    this.TbCurrMul.Width = 120 + xplus / 1 / 2;
                    this.TbCurrMul.Left = 150 + xplus / 1 / 2;

                    this.TbRealDis.Width = 120 + xplus / 1 / 2;
                    this.TbRealDis.Left = 150 + xplus / 1 / 2;

                    this.velretorLabel2.Width = 120 + xplus / 1 / 2;
                    this.velretorLabel2.Left = 150 + xplus / 1 / 2;

                    this.LNewDiv.Width = 120 + xplus / 1 / 2;
                    this.LNewDiv.Left = 150 + xplus / 1 / 2;

                    this.LValue.Width = 120 + xplus / 1 / 2;
                    this.LValue.Left = 150 + xplus / 1 / 2;

                    this.LNewMul.Width = 120 + xplus / 1 / 2;
                    this.LNewMul.Left = 150 + xplus / 1 / 2;

                    this.ErrValue.Width = 120 + xplus / 1 / 2;
                    this.ErrValue.Left = 150 + xplus / 1 / 2;
                }
            }

            base.OnResize(e);
        }

        /// <summary>
        /// Raises the <see cref="Form.Closed"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnClosed(EventArgs e)
        {
            // Unsubscribes so a runtime reinit no longer reaches this closed form.
            AlnoTo.Common.State.EventRTInit -= new AlnoTo.Common.State.EventRTInitDelegate(this.RtInterface_EventRTInit);

            base.OnClosed(e);
        }

        /// <summary>
        /// begin Calulation
        /// </summary>
        private void Calulate()
        {
            // Parses the four boxes, computes the target ratio and a reduced integer pair for it,
            // shows both with the remaining error, and finally turns the boxes' decimal commas
            // into dots.
            int pos = 0;

            try
            {
                // Text from TbCurrDiv ends up in OldSdiv and text from TbCurrMul in OldSmul,
                // despite the crossed local names.
                string strOldSmul = this.TbCurrDiv.Text.Replace(',', this.Decimal);
                strOldSmul = strOldSmul.Replace('.', this.Decimal);
                string strOldSdiv = this.TbCurrMul.Text.Replace(',', this.Decimal);
                strOldSdiv = strOldSdiv.Replace('.', this.Decimal);
                string strProgDis = this.TbCncDis.Text.Replace(',', this.Decimal);
                strProgDis = strProgDis.Replace('.', this.Decimal);
                string strRealDis = this.TbRealDis.Text.Replace(',', this.Decimal);
                strRealDis = strRealDis.Replace('.', this.Decimal);

                // Convert.ToUInt64 accepts only whole numbers, so a fractional, negative, empty or
                // non-numeric current value throws and lands in the outer catch.
                this.OldSdiv = Convert.ToUInt64(
                                    strOldSmul,
                                    System.Globalization.NumberFormatInfo.CurrentInfo);
                this.OldSmul = Convert.ToUInt64(
                                    strOldSdiv,
                                    System.Globalization.NumberFormatInfo.CurrentInfo);
                // Reducing the current pair first keeps later products small, e.g. 12 and 8 share
                // 4 and become 3 and 2; when both are 0, as FromParam sets without an axis, GDC
                // returns 0 and the division throws, so the form shows Error.
                UInt64 gdc = this.GDC(this.OldSmul, this.OldSdiv);
                this.OldSmul = this.OldSmul / gdc;
                this.OldSdiv = this.OldSdiv / gdc;
                this.ProgDis = Convert.ToDouble(
                                    strProgDis,
                                    System.Globalization.NumberFormatInfo.CurrentInfo);
                this.RealDis = Convert.ToDouble(
                                    strRealDis,
                                    System.Globalization.NumberFormatInfo.CurrentInfo);
                // The division is done in double, so a ProgDis of 0 raises no exception at this
                // point.
                this.Value = (double)this.OldSmul / (double)this.OldSdiv * ((double)this.RealDis / (double)this.ProgDis);
                // n is the larger count of decimal places in the two distance texts, so
                // multiplying both by 10^n makes them whole numbers; 100 and 100.5 give n = 1.
                int n = Math.Max(this.CalcNarrowness(strProgDis), this.CalcNarrowness(strRealDis));
                // Math.Exp(n * ln 10) is 10^n in floating point and the cast truncates any
                // fraction; with n = 1, ProgDis 100 and RealDis 100.5 give toDiv 1000 and toMul
                // 1005.
                UInt64 toDiv = (UInt64)(Math.Exp((double)n * Math.Log(10d)) * this.ProgDis);
                UInt64 toMul = (UInt64)(Math.Exp((double)n * Math.Log(10d)) * this.RealDis);
                // The new pair is the current pair times the scaled distances; a current pair of 1
                // and 1 yields 1005 and 1000.
                this.NewSmul = this.OldSmul * toMul;
                this.NewSdiv = this.OldSdiv * toDiv;
                // Common trailing zeros are stripped first; for 1005 and 1000 the loop stops at
                // once because 1005 is not a multiple of 10.
                while (this.Div(this.NewSmul, 10) && this.Div(this.NewSdiv, 10))
                {
                    this.NewSmul = this.NewSmul / 10;
                    this.NewSdiv = this.NewSdiv / 10;
                }

                // Full reduction: GDC(1005, 1000) is 5, giving the proposed pair 201 and 200, the
                // same ratio as Value 1.005.
                gdc = this.GDC(this.NewSmul, this.NewSdiv);
                this.NewSmul = this.NewSmul / gdc;
                this.NewSdiv = this.NewSdiv / gdc;

                // A reduced pair that still exceeds MaxValue cannot be stored, so the ratio is
                // rebuilt from Value as the decimal fraction Value * 10^k over 10^k, reduced at
                // each k.
                if (this.NewSmul > MaxValue || this.NewSdiv > MaxValue)
                {
                    UInt64 intermValuenew = 0;
                    UInt64 intermSmulNew = 0;
                    UInt64 intermSdivNew = 0;
                    // step_mod is the denominator 10^k; each accepted step overwrites the pair, so
                    // the last fraction that fit wins. For Value 0.75: k = 1 gives 7/10, k = 2
                    // gives 75/100 reduced to 3/4, k = 3 gives 750/1000, again 3/4.
                    UInt64 step_mod = 10;
                    try
                    {
                        for (int step = 0; step < 25; step++)
                        {
                            intermValuenew = (UInt64)(this.Value * step_mod);
                            // A numerator above MaxValue is kept only when a common factor with
                            // 10^k brings both parts below MaxValue.
                            if (intermValuenew > MaxValue)
                            {
                                UInt64 intermGcd = this.GDC(intermValuenew, step_mod);
                                if (intermGcd != 1)
                                {
                                    UInt64 intermTempValueMuns = intermValuenew / intermGcd;
                                    UInt64 intermTempDivValueDive = step_mod / intermGcd;
                                    if (intermTempValueMuns < MaxValue && intermTempDivValueDive < MaxValue)
                                    {
                                        intermSmulNew = intermTempValueMuns;
                                        intermSdivNew = intermTempDivValueDive;
                                    }
                                }
                            }
                            else
                            {
                                // A numerator within range is kept whenever the reduced
                                // denominator fits.
                                UInt64 gcdTemp = this.GDC(intermValuenew, step_mod);
                                if (step_mod / gcdTemp <= MaxValue)
                                {
                                    intermSmulNew = intermValuenew / gcdTemp;
                                    intermSdivNew = step_mod / gcdTemp;
                                }
                            }

                            // The checked multiply throws once 10^k would pass the UInt64 range
                            // after 10^19, and the empty catch ends the loop with the last stored
                            // pair, so at most 19 denominators are tried.
                            step_mod = checked(step_mod * 10);
                        }
                    }
                    catch
                    {
                    }

                    // If no step stored a pair, both new values stay 0 and mimulto_Command will
                    // not write them.
                    this.NewSdiv = intermSdivNew;
                    this.NewSmul = intermSmulNew;
                }

                // Value and the error use a culture-independent NumberFormatInfo, so they show '.'
                // with ten decimals; the error is the gap between the exact ratio and the integer
                // pair.
                this.LNewDiv.Text = this.NewSdiv.ToString();
                this.LNewMul.Text = this.NewSmul.ToString();
                this.LValue.Text = this.Value.ToString("F10", new System.Globalization.NumberFormatInfo());
                this.ErrValue.Text = Math.Abs(this.Value - ((double)this.NewSmul / (double)this.NewSdiv)).ToString("F10",
                                    new System.Globalization.NumberFormatInfo());
            }

            catch
            {
                // Any parse, division or conversion failure lands here: the new pair becomes 0 so
                // nothing can be written, and LValue shows Error while ErrValue keeps its previous
                // text.
                this.NewSmul = 0;
                this.NewSdiv = 0;
                this.LNewDiv.Text = string.Empty;
                this.LNewMul.Text = string.Empty;
                this.LValue.Text = "Error";
            }

            // Commas in the boxes are rewritten as dots with the caret kept in place; every box's
            // TextChanged calls this method, so a change here runs the calculation once more with
            // the rewritten text.
            pos = this.TbCurrDiv.SelectionStart;
            this.TbCurrDiv.Text = this.TbCurrDiv.Text.Replace(',', '.');
            this.TbCurrDiv.SelectionStart = pos;

            pos = this.TbCurrMul.SelectionStart;
            this.TbCurrMul.Text = this.TbCurrMul.Text.Replace(',', '.');
            this.TbCurrMul.SelectionStart = pos;

            pos = this.TbCncDis.SelectionStart;
            this.TbCncDis.Text = this.TbCncDis.Text.Replace(',', '.');
            this.TbCncDis.SelectionStart = pos;

            pos = this.TbRealDis.SelectionStart;
            this.TbRealDis.Text = this.TbRealDis.Text.Replace(',', '.');
            this.TbRealDis.SelectionStart = pos;
        }

        /// <summary>
        /// calculate the Narrowness
        /// </summary>
        /// <param name="Text">The text.</param>
        /// <returns>int.</returns>
        private int CalcNarrowness(string Text)
        {
            // Counts the characters after the first current-culture decimal separator; text
            // without one, or ending in it, counts 0. Calulate passes text already rewritten to
            // that separator, so '100.5' counts 1.
            try
            {
                string[] value = Text.Split(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                if (value.Length > 1)
                {
                    return value[1].Length;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// search the biggest divider
        /// </summary>
        /// <param name="A">The a.</param>
        /// <param name="B">The b.</param>
        /// <returns>UInt64.</returns>
        private UInt64 GDC(UInt64 A, UInt64 B)
        {
            // Equal inputs return themselves, 0 and 0 included; otherwise the larger goes first
            // into CalcMultiply. A 0 in one place divides by zero there and the catch turns that
            // into 1, so GDC(5, 0) is 1.
            try
            {
                if (A == B)
                {
                    return A;
                }
                else if (A > B)
                {
                    return CalcMultiply(A, B);
                }
                else
                {
                    return CalcMultiply(B, A);
                }
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// calculate the Multiply value
        /// </summary>
        /// <param name="A">The a.</param>
        /// <param name="B">The b.</param>
        /// <returns>UInt64.</returns>
        private static UInt64 CalcMultiply(UInt64 A, UInt64 B)
        {
            // Euclid's algorithm: the remainder starts non-zero so the loop runs at least once,
            // and when a remainder reaches 0 the current divisor is the result. For 12 and 8: 12 =
            // 1*8 + 4, then 8 = 2*4 + 0, so 4 is returned.
            UInt64 Remainder = 1; // seed

            while (Remainder != 0)
            {
                UInt64 Quotient = A / B;
                // A - Quotient * B equals A % B, computed from the quotient.
                Remainder = A - Quotient * B;

                if (Remainder != 0)
                {
                    A = B;
                    B = Remainder;
                }
            }

            return B;
        }

        /// <summary>
        /// devision check
        /// </summary>
        /// <param name="A">The a.</param>
        /// <param name="B">The b.</param>
        /// <returns><c>true</c> if A is divisible by B; otherwise, <c>false</c>.</returns>
        private bool Div(UInt64 A, UInt64 B)
        {
            // Compares the truncated integer quotient with the floating quotient; they match only
            // when B divides A, within double precision. Div(1000, 10) is true (100 and 100.0),
            // Div(1005, 10) false (100 and 100.5). B must not be 0, since the integer division
            // would throw.
            bool value = false;

            double checkND = (double)A / (double)B;
            if ((A / B) == checkND)
            {
                value = true;
            }

            return value;
        }

        /// <summary>
        /// RTs the interface_ event rt init.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void RtInterface_EventRTInit(EventArgs e)
        {
            // Rebuilds channels and axes when the runtime reinitializes, as on first load.
            this.InitData();
        }

        /// <summary>
        /// Handles the Command event of the mimulfrom control.
        /// </summary>
        private void mimulfrom_Command()
        {
            // Reloads the selected axis's current pair from the parameters and recalculates.
            this.FromParam();
        }

        /// <summary>
        /// Sends the Values to Parameters
        /// </summary>
        private void mimulto_Command()
        {
            // Checks run in order: an axis must be selected, a result must exist (0 marks a failed
            // calculation and returns without a message), and the machine must not be on.
            if (this.ActiveAxisLocal < 0 || this.ActiveAxis < 0)
            {
                VELRETORMessageBox.Show(this, SoldeRen_Language.FMulDiv_NO_AXIS);
                return;
            }

            if (this.NewSmul == 0 || this.NewSdiv == 0)
            {
                return;
            }

            if (!AlnoTo.Common.State.MchOn)
            {
                // The prompt names N512 and N513 with the 1-based axis number and defaults to No.
                if (VELRETORMessageBox.Show(this, SoldeRen_Language.FMulDiv_MOD_PAR
                    + "\r\n" + "N512 + N513 A" + (this.ActiveAxis + 1), CommonText.TextOverwrite, VELRETORMessageBoxButtons.YesNo,
                    VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
                {
                    // Parameter 512 takes the new multiplier and 513 the new divisor, addressed
                    // with ActiveAxis + 1, whereas FromParam reads them with ActiveAxis itself.
                    this.pClass.ModifyParam(512, this.ActiveAxis + 1, this.NewSmul.ToString());
                    this.pClass.ModifyParam(513, this.ActiveAxis + 1, this.NewSdiv.ToString());
                    // Once the new scaling is stored, the measured distance is set equal to the
                    // programmed one, so the reload that follows computes a ratio of 1 and
                    // proposes the pair just written.
                    this.TbRealDis.Text = this.TbCncDis.Text;
                    this.FromParam();
                }
            }
            else
            {
                VELRETORMessageBox.Show(this, SoldeRen_Language.FMulDiv_MOn);
            }
        }

        /// <summary>
        /// Loads a new Instance of FMulDiv
        /// </summary>
        private void FMulDiv_Load(object sender, EventArgs e)
        {
            // Channel and axis lists are built at load, when all controls exist, and again on each
            // runtime reinit.
            this.InitData();
        }

        /// <summary>
        /// Initialize all values vom Param-Lists
        /// </summary>
        private void InitData()
        {
            // Menu, combo and index list are cleared first so repeated calls do not add
            // duplicates.
            this.mimulch.Enabled = true;
            this.mimulch.MenuItems.Clear();
            this.comboCh.Items.Clear();
            this.listChIndex.Clear();

            // Every configured channel is visited; used ones are enabled, and the first of them
            // becomes ActiveChannel if none was chosen yet.
            for (int i = 0; i < Config.NumberOfChannels; i++)
            {
                VelretorMenuItem Item = new VelretorMenuItem();

                if (Params.ArrayChannelsUsed[i])
                {
                    Item.Enabled = true;

                    if (this.ActiveChannel < 0)
                    {
                        this.ActiveChannel = i;
                    }
                }
                else
                {
                    Item.Enabled = false;
                }

                // With several used channels each channel gets a radio item in the channel
                // submenu, disabled ones included, and only enabled ones enter the combo and
                // listChIndex; ItemIndex is the channel index.
                if (Params.NumbOfUsedChannels > 1)
                {
                    string ChName = std.emptyString;
                    if (i >= 0 && i <= Params.Channel.Length)
                    {
                        ChName = Params.Channel[i].Name;
                    }

                    // A channel without a name shows the menu text plus its 1-based number, so the
                    // third channel gets 3.
                    if (ChName == std.emptyString)
                    {
                        ChName = this.mimulch.Text + " " + (i + 1).ToString();
                    }

                    Item.Text = ChName;
                    Item.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;

                    // The first item is marked checked here; comboCh_SelectedIndexChanged later
                    // sets the marks to match the selected channel.
                    if (i == 0)
                    {
                        Item.Checked = true;
                    }

                    Item.ItemIndex = i;
                    Item.EventDown += new TelmeDor.VelretorMenuItem.EventDownDelegate(this.MiChannel_EventDown);
                    this.mimulch.MenuItems.Add(Item);

                    if (Item.Enabled)
                    {
                        this.comboCh.Items.Add(Item.Text);
                        this.listChIndex.Add(i);
                    }
                }
                else
                {
                    // With at most one used channel no submenu items are added and the channel
                    // menu is disabled; used channels still fill the combo.
                    if (Item.Enabled)
                    {
                        string ChName = std.emptyString;
                        if (i >= 0 && i <= Params.Channel.Length)
                        {
                            ChName = Params.Channel[i].Name;
                        }

                        if (ChName == std.emptyString)
                        {
                            ChName = this.mimulch.Text + " " + (i + 1).ToString();
                        }

                        Item.Text = ChName;
                        this.comboCh.Items.Add(Item.Text);
                        this.listChIndex.Add(i);
                    }

                    this.mimulch.Enabled = false;
                }
            }

            // Softkey texts are refreshed only while this form is active.
            if (this.softkeyForm != null && this.Activ == true)
            {
                this.softkeyForm.softkey.ChangeText();
            }

            // Selecting the first entry raises comboCh_SelectedIndexChanged when the index
            // changes, which sets ActiveChannel from listChIndex and runs SetChannel; the call
            // below runs SetChannel again in any case, also when the combo stayed empty.
            if (this.comboCh.Items.Count > 0)
            {
                this.comboCh.SelectedIndex = 0;
            }

            this.SetChannel();
        }

        /// <summary>
        /// Change Channel and Actual CNC-Value
        /// </summary>
        private void SetChannel()
        {
            // The axis selection is cleared first, so the loop below picks the first used axis of
            // the new channel.
            this.ActiveAxisLocal = -1;
            this.ActiveAxis = -1;

            this.comboAxis.Items.Clear();
            this.listAxisIndex.Clear();

            string ChName = std.emptyString;
            // The label gets the channel name, or the menu text plus the 1-based number when the
            // name is empty.
            if (this.ActiveChannel >= 0 && this.ActiveChannel <= Params.Channel.Length)
            {
                ChName = Params.Channel[this.ActiveChannel].Name;
            }

            if (ChName == std.emptyString)
            {
                ChName = this.mimulch.Text + " " + (this.ActiveChannel + 1).ToString();
            }

            this.velretorLabel1.Text = ChName;
            this.mimulaxis.MenuItems.Clear();
            // Axes are listed only for a channel that has an entry in ChannelAxisList.
            if (this.ActiveChannel >= 0 && this.ActiveChannel < AlnoTo.Channel.Positions.ChannelAxisList.Count)
            {
                for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[this.ActiveChannel].Count; i++)
                {
                    VelretorMenuItem MenuItem = new VelretorMenuItem();
                    // ItemIndex stays -1 for an axis not in use; for a used axis it is its local
                    // position i, which MiAxis_EventDown and listAxisIndex rely on.
                    MenuItem.ItemIndex = -1;

                    // hAxis is the global index of local axis i; -1 means none, and the item then
                    // shows only the menu text.
                    int hAxis = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, this.ActiveChannel);

                    MenuItem.Text = this.mimulaxis.Text + (hAxis < 0 ? string.Empty : " " + Params.Axis[hAxis].DispName1);

                    if (hAxis != -1 && Params.ArrayAxisUsed[hAxis])
                    {
                        MenuItem.Enabled = true;
                        MenuItem.ItemIndex = i;
                        // The first used axis becomes the selection and its label shows the axis
                        // name with Rotary or Linear.
                        if (this.ActiveAxis < 0)
                        {
                            this.ActiveAxisLocal = i;
                            this.ActiveAxis = hAxis;
                            MenuItem.Checked = true;
                            this.velretorLabel2.Text = this.mimulaxis.Text + " " + Params.Axis[hAxis].DispName1;
                            if (Params.Axis[hAxis].Rot)
                            {
                                this.velretorLabel2.Text += " -Rotary";
                            }
                            else
                            {
                                this.velretorLabel2.Text += " -Linear";
                            }
                        }
                    }
                    else
                    {
                        MenuItem.Enabled = false;
                    }

                    MenuItem.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
                    MenuItem.EventDown += new TelmeDor.VelretorMenuItem.EventDownDelegate(this.MiAxis_EventDown);
                    this.mimulaxis.MenuItems.Add(MenuItem);

                    // Every axis, used or not, gets a combo entry in the same order as the menu
                    // items, so combo position i and menu item i refer to the same axis.
                    if (hAxis < 0)
                    {
                        this.comboAxis.Items.Add(MenuItem.Text);
                    }
                    else if (Params.Axis[hAxis].Rot)
                    {
                        this.comboAxis.Items.Add(MenuItem.Text + " - Rotary");
                    }
                    else
                    {
                        this.comboAxis.Items.Add(MenuItem.Text + " - Linear");
                    }

                    // Stores the local index, or -1 for an unused axis, at the same position as
                    // the combo entry.
                    this.listAxisIndex.Add(MenuItem.ItemIndex);
                }
            }

            // Selecting entry 0 raises comboAxis_SelectedIndexChanged when the index changes, and
            // SetAxisNr there recomputes ActiveAxis from entry 0's stored index, replacing the
            // pick made in the loop.
            if (this.comboAxis.Items.Count > 0)
            {
                this.comboAxis.SelectedIndex = 0;
            }

            // FromParam then loads the current pair of ActiveAxis, or zeros when no axis is
            // selected.
            this.FromParam();
        }

        /// <summary>
        /// Get the actual Channel
        /// </summary>
        private void MiChannel_EventDown(object sender, EventArgs e)
        {
            // Only items bound to a channel are handled; the combo position comes from
            // listChIndex, and changing the combo selection runs comboCh_SelectedIndexChanged,
            // which rebuilds the axes. A channel absent from the combo gives -1, which clears the
            // selection and, through that handler, ActiveChannel.
            if (((TelmeDor.VelretorMenuItem)sender).ItemIndex > -1)
            {
                int value = this.listChIndex.IndexOf(((TelmeDor.VelretorMenuItem)sender).ItemIndex);
                this.ActiveChannel = ((TelmeDor.VelretorMenuItem)sender).ItemIndex;
                if (this.comboCh.SelectedIndex != value)
                {
                    this.comboCh.SelectedIndex = value;
                }
            }
        }

        /// <summary>
        /// Get the actual Axis
        /// </summary>
        private void MiAxis_EventDown(object sender, EventArgs e)
        {
            // An unused axis item carries -1, and IndexOf(-1) finds the first unused entry, if
            // any; changing the combo selection runs comboAxis_SelectedIndexChanged, which reloads
            // the axis through SetAxisNr.
            this.ActiveAxisLocal = ((TelmeDor.VelretorMenuItem)sender).ItemIndex;

            int value = this.listAxisIndex.IndexOf(((TelmeDor.VelretorMenuItem)sender).ItemIndex);
            this.ActiveAxisLocal = ((TelmeDor.VelretorMenuItem)sender).ItemIndex;
            if (this.comboAxis.SelectedIndex != value)
            {
                this.comboAxis.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Sets the Axis-Nr.
        /// </summary>
        private void SetAxisNr()
        {
            // Converts the channel-local selection to the global axis index that FromParam and
            // mimulto_Command use, then updates the hidden axis label.
            int hAxis = AlnoTo.Channel.Positions.CalGlobalAxisIndex(this.ActiveAxisLocal, this.ActiveChannel);

            this.ActiveAxis = hAxis;
            if (hAxis > -1)
            {
                this.velretorLabel2.Text = this.mimulaxis.Text + " " + Params.Axis[hAxis].DispName1;
                if (Params.Axis[hAxis].Rot)
                {
                    this.velretorLabel2.Text += " -Rotary";
                }
                else
                {
                    this.velretorLabel2.Text += " -Linear";
                }
            }
            else
            {
                this.velretorLabel2.Text = this.mimulaxis.Text;
            }

            // Reloading recalculates with the new axis's current pair.
            this.FromParam();
        }

        /// <summary>
        /// Gets the Value from Param
        /// </summary>
        private void FromParam()
        {
            // Without an axis both current values become 0, which makes Calulate fail and show
            // Error.
            if (this.ActiveAxis < 0)
            {
                TbCurrMul.Text = "0";
                TbCurrDiv.Text = "0";
            }
            else
            {
                long v1 = 0;
                long v2 = 0;
                System.TypeCode tc = TypeCode.Empty;
                // A negative return from GetInt64 marks a failed read, and the emptied box also
                // makes Calulate show Error; 512 feeds TbCurrMul and 513 TbCurrDiv, both read from
                // the machine source.
                if (AlnoTo.Direct.Parameters.Params.GetInt64(512, (uint)this.ActiveAxis, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref v1, ref tc) >= 0)
                {
                    TbCurrMul.Text = v1.ToString();
                }
                else
                {
                    TbCurrMul.Text = std.emptyString;
                }

                if (AlnoTo.Direct.Parameters.Params.GetInt64(513, (uint)this.ActiveAxis, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref v2, ref tc) >= 0)
                {
                    TbCurrDiv.Text = v2.ToString();
                }
                else
                {
                    TbCurrDiv.Text = std.emptyString;
                }
            }

            // Setting the box texts already recalculates through TextChanged when the text
            // changes; this call recalculates even when it did not.
            this.Calulate();
        }

        /// <summary>
        /// Handles the TextChanged event of the TbCurrMul control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TbCurrMul_TextChanged(object sender, EventArgs e)
        {
            // Shared TextChanged handler of all four number boxes, so any edit recomputes the
            // proposal.
            this.Calulate();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboCh control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void comboCh_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A selected position maps to a channel through listChIndex; no selection means no
                // channel.
                if (this.comboCh.SelectedIndex > -1)
                {
                    this.ActiveChannel = this.listChIndex[this.comboCh.SelectedIndex];
                }
                else
                {
                    this.ActiveChannel = -1;
                }

                // Menu items are marked by channel index rather than position, because the submenu
                // may also hold disabled channels absent from the combo.
                for (int i = 0; i < this.mimulch.MenuItems.Count; i++)
                {
                    this.mimulch.MenuItems[i].Checked = ((TelmeDor.VelretorMenuItem)this.mimulch.MenuItems[i]).ItemIndex == this.ActiveChannel;
                }

                // Rebuilding the axis list also reloads and recalculates for the new channel.
                this.SetChannel();
                if (this.softkeyForm != null && this.Activ == true)
                {
                    this.softkeyForm.softkey.ChangeText();
                }
            }
            catch (Exception err)
            {
                // Any exception is reported with its message prefixed by MulDiv: instead of
                // reaching the caller.
                VELRETOREventClass.EventSetMsgFromCSharpFire(
                    0,
                    9,
                    902,
                    "MulDiv:" + err.Message);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboAxis control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void comboAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // listAxisIndex gives the local axis index for the position, -1 for an unused
                // axis.
                if (this.comboAxis.SelectedIndex > -1)
                {
                    this.ActiveAxisLocal = this.listAxisIndex[this.comboAxis.SelectedIndex];
                }
                else
                {
                    this.ActiveAxisLocal = -1;
                }

                // Menu item i and combo entry i describe the same axis because SetChannel adds
                // them together, so marking by position is enough.
                for (int i = 0; i < this.mimulaxis.MenuItems.Count; i++)
                {
                    this.mimulaxis.MenuItems[i].Checked = this.comboAxis.SelectedIndex == i;
                }

                this.SetAxisNr();
                if (this.softkeyForm != null && this.Activ == true)
                {
                    this.softkeyForm.softkey.ChangeText();
                }
            }
            catch (Exception err)
            {
                // Failures are reported the same way as for the channel combo.
                VELRETOREventClass.EventSetMsgFromCSharpFire(
                    0,
                    9,
                    902,
                    "MulDiv:" + err.Message);
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonToPar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonToPar_Click(object sender, EventArgs e)
        {
            // Same action as the menu's write command.
            this.mimulto_Command();
        }

        /// <summary>
        /// Handles the Click event of the buttonFromPar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonFromPar_Click(object sender, EventArgs e)
        {
            // Same action as the menu's read command.
            this.mimulfrom_Command();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal; the base disposal always
            // runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoldeRen.FMulDiv));
            this.mimulaxis = new TelmeDor.VelretorMenuItem();
            this.mimulfrom = new TelmeDor.VelretorMenuItem();
            this.mimulto = new TelmeDor.VelretorMenuItem();
            this.mimulset = new TelmeDor.VelretorMenuItem();
            this.menuItem6 = new TelmeDor.VelretorMenuItem();
            this.menuItem7 = new TelmeDor.VelretorMenuItem();
            this.menuItem8 = new TelmeDor.VelretorMenuItem();
            this.menuItem9 = new TelmeDor.VelretorMenuItem();
            this.panelCh = new TelmeDor.VELRETORPanel();
            this.velretorLabel1 = new TelmeDor.VELRETORLabel();
            this.velretorLabel2 = new TelmeDor.VELRETORLabel();
            this.panelValue = new TelmeDor.VELRETORPanel();
            this.velretorLabel9 = new TelmeDor.VELRETORLabel();
            this.velretorLabel8 = new TelmeDor.VELRETORLabel();
            this.velretorLabel7 = new TelmeDor.VELRETORLabel();
            this.velretorLabel6 = new TelmeDor.VELRETORLabel();
            this.velretorLabel5 = new TelmeDor.VELRETORLabel();
            this.LValue = new TelmeDor.VELRETORLabel();
            this.TbRealDis = new TelmeDor.NumericTextBox();
            this.TbCncDis = new TelmeDor.NumericTextBox();
            this.TbCurrDiv = new TelmeDor.NumericTextBox();
            this.TbCurrMul = new TelmeDor.NumericTextBox();
            this.panelNewValue = new TelmeDor.VELRETORPanel();
            this.velretorLabel12 = new TelmeDor.VELRETORLabel();
            this.velretorLabel11 = new TelmeDor.VELRETORLabel();
            this.LNewDiv = new TelmeDor.VELRETORLabel();
            this.LNewMul = new TelmeDor.VELRETORLabel();
            this.mimulch = new TelmeDor.VelretorMenuItem();
            this.velretorLabel3 = new TelmeDor.VELRETORLabel();
            this.ErrValue = new TelmeDor.VELRETORLabel();
            this.comboCh = new TelmeDor.VELRETORComboBox();
            this.comboAxis = new TelmeDor.VELRETORComboBox();
            this.buttonFromPar = new TelmeDor.VELRETORButton();
            this.buttonToPar = new TelmeDor.VELRETORButton();
            this.ClientPanel.SuspendLayout();
            this.panelCh.SuspendLayout();
            this.panelValue.SuspendLayout();
            this.panelNewValue.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.panelNewValue);
            this.ClientPanel.Controls.Add(this.panelValue);
            this.ClientPanel.Controls.Add(this.panelCh);
            this.ClientPanel.Controls.Add(this.buttonFromPar);
            this.ClientPanel.Controls.Add(this.buttonToPar);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.mimulch);
            this.mainMenuVELRETOR.MenuItems.Add(this.mimulaxis);
            this.mainMenuVELRETOR.MenuItems.Add(this.mimulfrom);
            this.mainMenuVELRETOR.MenuItems.Add(this.mimulto);
            this.mainMenuVELRETOR.MenuItems.Add(this.mimulset);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem6);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem7);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem8);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem9);
            // 
            // mimulaxis
            // 
            this.mimulaxis.MenuImage = null;
            resources.ApplyResources(this.mimulaxis, "mimulaxis");
            this.mimulaxis.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // mimulfrom
            // 
            this.mimulfrom.MenuImage = null;
            resources.ApplyResources(this.mimulfrom, "mimulfrom");
            this.mimulfrom.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.mimulfrom.Command += new TelmeDor.VelretorMenuItem.tCommand(this.mimulfrom_Command);
            // 
            // mimulto
            // 
            this.mimulto.MenuImage = null;
            resources.ApplyResources(this.mimulto, "mimulto");
            this.mimulto.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.mimulto.Command += new TelmeDor.VelretorMenuItem.tCommand(this.mimulto_Command);
            // 
            // mimulset
            // 
            this.mimulset.MenuImage = null;
            resources.ApplyResources(this.mimulset, "mimulset");
            this.mimulset.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // menuItem6
            // 
            this.menuItem6.MenuImage = null;
            resources.ApplyResources(this.menuItem6, "menuItem6");
            this.menuItem6.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // menuItem7
            // 
            this.menuItem7.MenuImage = null;
            resources.ApplyResources(this.menuItem7, "menuItem7");
            this.menuItem7.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // menuItem8
            // 
            this.menuItem8.MenuImage = null;
            resources.ApplyResources(this.menuItem8, "menuItem8");
            this.menuItem8.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // menuItem9
            // 
            this.menuItem9.MenuImage = null;
            resources.ApplyResources(this.menuItem9, "menuItem9");
            this.menuItem9.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // panelCh
            // 
            this.panelCh.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelCh.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panelCh.Controls.Add(this.velretorLabel1);
            this.panelCh.Controls.Add(this.velretorLabel2);
            this.panelCh.Controls.Add(this.comboCh);
            this.panelCh.Controls.Add(this.comboAxis);
            resources.ApplyResources(this.panelCh, "panelCh");
            this.panelCh.Name = "panelCh";
            // 
            // velretorLabel1
            // 
            this.velretorLabel1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorLabel1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.velretorLabel1, "velretorLabel1");
            this.velretorLabel1.MultiLine = false;
            this.velretorLabel1.Name = "velretorLabel1";
            this.velretorLabel1.ScrollEnable = false;
            this.velretorLabel1.TabStop = false;
            this.velretorLabel1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel1.VisibleAllText = true;
            // 
            // velretorLabel2
            // 
            this.velretorLabel2.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorLabel2.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.velretorLabel2, "velretorLabel2");
            this.velretorLabel2.MultiLine = false;
            this.velretorLabel2.Name = "velretorLabel2";
            this.velretorLabel2.ScrollEnable = false;
            this.velretorLabel2.TabStop = false;
            this.velretorLabel2.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel2.VisibleAllText = true;
            // 
            // comboCh
            // 
            resources.ApplyResources(this.comboCh, "comboCh");
            this.comboCh.Items.AddRange(new object[] {
            resources.GetString("comboCh.Items")});
            this.comboCh.Name = "comboCh";
            this.comboCh.SelectedIndexChanged += new System.EventHandler(this.comboCh_SelectedIndexChanged);
            // 
            // comboAxis
            // 
            resources.ApplyResources(this.comboAxis, "comboAxis");
            this.comboAxis.Items.AddRange(new object[] {
            resources.GetString("comboAxis.Items")});
            this.comboAxis.Name = "comboAxis";
            this.comboAxis.SelectedIndexChanged += new System.EventHandler(this.comboAxis_SelectedIndexChanged);
            // 
            // panelValue
            // 
            this.panelValue.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelValue.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panelValue.Controls.Add(this.ErrValue);
            this.panelValue.Controls.Add(this.velretorLabel3);
            this.panelValue.Controls.Add(this.velretorLabel9);
            this.panelValue.Controls.Add(this.velretorLabel8);
            this.panelValue.Controls.Add(this.velretorLabel7);
            this.panelValue.Controls.Add(this.velretorLabel6);
            this.panelValue.Controls.Add(this.velretorLabel5);
            this.panelValue.Controls.Add(this.LValue);
            this.panelValue.Controls.Add(this.TbRealDis);
            this.panelValue.Controls.Add(this.TbCncDis);
            this.panelValue.Controls.Add(this.TbCurrDiv);
            this.panelValue.Controls.Add(this.TbCurrMul);
            resources.ApplyResources(this.panelValue, "panelValue");
            this.panelValue.Name = "panelValue";
            // 
            // velretorLabel9
            // 
            this.velretorLabel9.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorLabel9.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.velretorLabel9, "velretorLabel9");
            this.velretorLabel9.MultiLine = false;
            this.velretorLabel9.Name = "velretorLabel9";
            this.velretorLabel9.ScrollEnable = false;
            this.velretorLabel9.TabStop = false;
            this.velretorLabel9.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel9.VisibleAllText = true;
            // 
            // velretorLabel8
            // 
            this.velretorLabel8.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorLabel8.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.velretorLabel8, "velretorLabel8");
            this.velretorLabel8.MultiLine = false;
            this.velretorLabel8.Name = "velretorLabel8";
            this.velretorLabel8.ScrollEnable = false;
            this.velretorLabel8.TabStop = false;
            this.velretorLabel8.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel8.VisibleAllText = true;
            // 
            // velretorLabel7
            // 
            this.velretorLabel7.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorLabel7.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.velretorLabel7, "velretorLabel7");
            this.velretorLabel7.MultiLine = false;
            this.velretorLabel7.Name = "velretorLabel7";
            this.velretorLabel7.ScrollEnable = false;
            this.velretorLabel7.TabStop = false;
            this.velretorLabel7.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel7.VisibleAllText = true;
            // 
            // velretorLabel6
            // 
            this.velretorLabel6.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorLabel6.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.velretorLabel6, "velretorLabel6");
            this.velretorLabel6.MultiLine = false;
            this.velretorLabel6.Name = "velretorLabel6";
            this.velretorLabel6.ScrollEnable = false;
            this.velretorLabel6.TabStop = false;
            this.velretorLabel6.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel6.VisibleAllText = true;
            // 
            // velretorLabel5
            // 
            this.velretorLabel5.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorLabel5.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.velretorLabel5, "velretorLabel5");
            this.velretorLabel5.MultiLine = false;
            this.velretorLabel5.Name = "velretorLabel5";
            this.velretorLabel5.ScrollEnable = false;
            this.velretorLabel5.TabStop = false;
            this.velretorLabel5.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel5.VisibleAllText = true;
            // 
            // LValue
            // 
            this.LValue.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LValue.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LValue, "LValue");
            this.LValue.MultiLine = false;
            this.LValue.Name = "LValue";
            this.LValue.ScrollEnable = false;
            this.LValue.TabStop = false;
            this.LValue.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LValue.VisibleAllText = true;
            // 
            // TbRealDis
            // 
            resources.ApplyResources(this.TbRealDis, "TbRealDis");
            this.TbRealDis.Name = "TbRealDis";
            this.TbRealDis.TextChanged += new System.EventHandler(this.TbCurrMul_TextChanged);
            // 
            // TbCncDis
            // 
            resources.ApplyResources(this.TbCncDis, "TbCncDis");
            this.TbCncDis.Name = "TbCncDis";
            this.TbCncDis.TextChanged += new System.EventHandler(this.TbCurrMul_TextChanged);
            // 
            // TbCurrDiv
            // 
            resources.ApplyResources(this.TbCurrDiv, "TbCurrDiv");
            this.TbCurrDiv.Name = "TbCurrDiv";
            this.TbCurrDiv.TextChanged += new System.EventHandler(this.TbCurrMul_TextChanged);
            // 
            // TbCurrMul
            // 
            resources.ApplyResources(this.TbCurrMul, "TbCurrMul");
            this.TbCurrMul.Name = "TbCurrMul";
            this.TbCurrMul.TextChanged += new System.EventHandler(this.TbCurrMul_TextChanged);
            // 
            // panelNewValue
            // 
            this.panelNewValue.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelNewValue.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panelNewValue.Controls.Add(this.velretorLabel12);
            this.panelNewValue.Controls.Add(this.velretorLabel11);
            this.panelNewValue.Controls.Add(this.LNewDiv);
            this.panelNewValue.Controls.Add(this.LNewMul);
            resources.ApplyResources(this.panelNewValue, "panelNewValue");
            this.panelNewValue.Name = "panelNewValue";
            // 
            // velretorLabel12
            // 
            this.velretorLabel12.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorLabel12.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.velretorLabel12, "velretorLabel12");
            this.velretorLabel12.MultiLine = false;
            this.velretorLabel12.Name = "velretorLabel12";
            this.velretorLabel12.ScrollEnable = false;
            this.velretorLabel12.TabStop = false;
            this.velretorLabel12.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel12.VisibleAllText = true;
            // 
            // velretorLabel11
            // 
            this.velretorLabel11.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorLabel11.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.velretorLabel11, "velretorLabel11");
            this.velretorLabel11.MultiLine = false;
            this.velretorLabel11.Name = "velretorLabel11";
            this.velretorLabel11.ScrollEnable = false;
            this.velretorLabel11.TabStop = false;
            this.velretorLabel11.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel11.VisibleAllText = true;
            // 
            // LNewDiv
            // 
            this.LNewDiv.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LNewDiv.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LNewDiv, "LNewDiv");
            this.LNewDiv.MultiLine = false;
            this.LNewDiv.Name = "LNewDiv";
            this.LNewDiv.ScrollEnable = false;
            this.LNewDiv.TabStop = false;
            this.LNewDiv.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LNewDiv.VisibleAllText = true;
            // 
            // LNewMul
            // 
            this.LNewMul.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LNewMul.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LNewMul, "LNewMul");
            this.LNewMul.MultiLine = false;
            this.LNewMul.Name = "LNewMul";
            this.LNewMul.ScrollEnable = false;
            this.LNewMul.TabStop = false;
            this.LNewMul.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LNewMul.VisibleAllText = true;
            // 
            // mimulch
            // 
            this.mimulch.MenuImage = null;
            resources.ApplyResources(this.mimulch, "mimulch");
            this.mimulch.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // velretorLabel3
            // 
            this.velretorLabel3.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorLabel3.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.velretorLabel3, "velretorLabel3");
            this.velretorLabel3.MultiLine = false;
            this.velretorLabel3.Name = "velretorLabel3";
            this.velretorLabel3.ScrollEnable = false;
            this.velretorLabel3.TabStop = false;
            this.velretorLabel3.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel3.VisibleAllText = true;
            // 
            // ErrValue
            // 
            this.ErrValue.BorderColor = System.Drawing.SystemColors.GrayText;
            this.ErrValue.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.ErrValue, "ErrValue");
            this.ErrValue.MultiLine = false;
            this.ErrValue.Name = "ErrValue";
            this.ErrValue.ScrollEnable = false;
            this.ErrValue.TabStop = false;
            this.ErrValue.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.ErrValue.VisibleAllText = true;
            // 
            // buttonFromPar
            // 
            this.buttonFromPar.BorderColor = System.Drawing.SystemColors.GrayText;
            this.buttonFromPar.BorderRounded = true;
            this.buttonFromPar.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.buttonFromPar.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.buttonFromPar.CaptureFocus = true;
            this.buttonFromPar.EnableBeepByDown = false;
            this.buttonFromPar.EnableStay = false;
            resources.ApplyResources(this.buttonFromPar, "buttonFromPar");
            this.buttonFromPar.GlyphImage = null;
            this.buttonFromPar.ImageChangeClick = true;
            this.buttonFromPar.ImageChecked = false;
            this.buttonFromPar.ImageFromTwoBitmap = false;
            this.buttonFromPar.ImageNextText = false;
            this.buttonFromPar.ImageZoomFit = false;
            this.buttonFromPar.Inactiv = false;
            this.buttonFromPar.InactivVisible = false;
            this.buttonFromPar.Multiline = false;
            this.buttonFromPar.Name = "buttonFromPar";
            this.buttonFromPar.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.buttonFromPar.VisibleFocus = true;
            this.buttonFromPar.Click += new System.EventHandler(this.buttonFromPar_Click);
            // 
            // buttonToPar
            // 
            this.buttonToPar.BorderColor = System.Drawing.SystemColors.GrayText;
            this.buttonToPar.BorderRounded = true;
            this.buttonToPar.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.buttonToPar.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.buttonToPar.CaptureFocus = true;
            this.buttonToPar.EnableBeepByDown = false;
            this.buttonToPar.EnableStay = false;
            resources.ApplyResources(this.buttonToPar, "buttonToPar");
            this.buttonToPar.GlyphImage = null;
            this.buttonToPar.ImageChangeClick = true;
            this.buttonToPar.ImageChecked = false;
            this.buttonToPar.ImageFromTwoBitmap = false;
            this.buttonToPar.ImageNextText = false;
            this.buttonToPar.ImageZoomFit = false;
            this.buttonToPar.Inactiv = false;
            this.buttonToPar.InactivVisible = false;
            this.buttonToPar.Multiline = false;
            this.buttonToPar.Name = "buttonToPar";
            this.buttonToPar.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.buttonToPar.VisibleFocus = true;
            this.buttonToPar.Click += new System.EventHandler(this.buttonToPar_Click);
            // 
            // FMulDiv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.ClientSizeMain = new System.Drawing.Size(300, 350);
            this.Name = "FMulDiv";
            this.Load += new System.EventHandler(this.FMulDiv_Load);
            this.ClientPanel.ResumeLayout(false);
            this.panelCh.ResumeLayout(false);
            this.panelValue.ResumeLayout(false);
            this.panelNewValue.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
