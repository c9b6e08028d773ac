/*
 * Builds measuring-program text files for the control from values on this form's program panels,
 * in a linear and an off-axis variant. For the linear variant, menu_Prg_Command checks the active
 * tab and fills the limit fields. measPrg_Linear_PreCalculation turns the limits, interval and
 * overrun into first and last grid points and summary counts, and prg_ButtonPrg_Click
 * re-validates, writes a WHILE-loop program and fires a file-modified event. For the off-axis
 * variant, three angle/linear position pairs are captured and fitted to a sine offset model, and
 * prg_ButtonPrg_OffAxis_Click writes a GOTO state-machine program from the three stored fit
 * results. Both writers refuse to overwrite an existing file while the directory access-protect
 * flag is set.
 */
using System;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;             //for file
using System.Globalization;  //for decimal point

using CalraDor;
using TelmeDor;
using AlnoTo;
using AlnoTo.Measure;
using Msg = TelmeDor.VELRETORMessageBox;

namespace CalvoLio
{
    public partial class Form_Compen : CalraDor.TouchForm
    {
        #region program generation

        #region comman

        /// <summary>
        /// Opens or closes the linear program panel after the menu toggles. It first fills the
        /// limit, interval and return fields, and any refusal clears menu_Prg.Checked so the panel
        /// stays hidden.
        /// </summary>
        private void menu_Prg_Command()
        {
            // The off-axis panel and this panel exclude each other: while off-axis is checked, the
            // linear menu is reset and nothing else happens.
            if (menu_PrgOffAxis.Checked) //deactivate the Off-Axis
            {
                menu_Prg.Checked = false;
                return;
            }

            // Only the pitch tab with its tabPry sub-tab supplies the values read below; from any
            // other tab a hint naming that path is shown instead.
            if (this.tabMain.TabPages[tabMain.SelectedIndex] == this.pitch &&
                this.tabControl1.TabPages[tabControl1.SelectedIndex] == this.tabPry)
            {
                // With checkEPC set, the limits are derived from the pitch table fields instead of
                // from the axis limit parameters read by prg_LimUpload.
                if (checkEPC.Checked)
                {
                    // Any unparsable field lands in the catch below, which unchecks the menu and
                    // leaves without showing the panel.
                    try
                    {
                        double positiveLimit = Convert.ToDouble(textSmall.Text, inNumFormat);
                        double fieldZero = Convert.ToDouble(textZero.Text, inNumFormat);
                        double negativeLimit = Convert.ToDouble(textLarge.Text, inNumFormat);
                        double measureIntervalExtent = Convert.ToDouble(textInterVal.Text, inNumFormat);

                        // Offsets from textZero are scaled by textInterVal and widened by 0.5 on
                        // each side. Example: textSmall 0, textZero 10, textLarge 50 and
                        // textInterVal 2 give MLim (0-10)*2-0.5 = -20.5 and PLim (50-10)*2+0.5 =
                        // 80.5.
                        double relativeNegativeLimit = (positiveLimit - fieldZero) * measureIntervalExtent - 0.5;
                        double relativePositiveLimit = (negativeLimit - fieldZero) * measureIntervalExtent + 0.5;
                        prg_numTxtMLim.Text = relativeNegativeLimit.ToString(inNumFormat);
                        prg_numTxtPLim.Text = relativePositiveLimit.ToString(inNumFormat);
                        // The interval and the return-pass choice are copied from the pitch page,
                        // so both pages start with the same settings.
                        prg_numTxtDist.Text = textDist.Text;
                        prg_ChkReturn.Checked = checkBDC.Checked;
                    }
                    catch { menu_Prg.Checked = false; return; }
                }
                else
                {
                    // Without checkEPC, the limit fields are filled from the selected axis' stored
                    // positive and negative limits.
                    prg_LimUpload((int)comboAxis.SelectedValue);
                }
            }
            else
            {
                Msg.Show(CalvoLio_Resource.MSG_MEASPRG_PRIMARY + "\n" + CalvoLio_Resource.WindowCompenpitch + " -> " + CalvoLio_Resource.WindowCompentabPry);
                menu_Prg.Checked = false; return;
            }

            // Centres the panel on the form before it is shown.
            int PrgSizeX = this.Width / 2 - panelPrg.Width / 2;
            int PrgSizeY = this.Height / 2 - panelPrg.Height / 2;
            panelPrg.Location = new Point(PrgSizeX, PrgSizeY);

            try
            {
                // Unit labels default to millimetres and switch to degrees for a rotary axis; if
                // the axis lookup throws, the millimetre labels set first remain.
                this.prg_LabMM1.Text = this.prg_LabMM2.Text = this.prg_LabMM3.Text = this.prg_LabMM4.Text = "[mm]";
                this.prg_LabelName.Text = comboAxis.Text + "  [LINEAR]";

                if (Axes.AxData[(int)comboAxis.SelectedValue].Rotary)
                {
                    this.prg_LabMM1.Text = this.prg_LabMM2.Text = this.prg_LabMM3.Text = this.prg_LabMM4.Text = "[°]";
                    this.prg_LabelName.Text = comboAxis.Text + "  [ROTARY]";
                }
            }
            catch { }

            // Visibility follows menu_Prg.Checked, which every earlier refusal has already
            // cleared.
            panelPrg.Visible = menu_Prg.Checked;

        }


        #endregion

        /// <summary>
        /// Re-reads the stored axis limits into the limit fields on demand, replacing any edited
        /// values.
        /// </summary>
        private void prg_ButtonLim_Click(object sender, EventArgs e)
        {
            prg_LimUpload((int)comboAxis.SelectedValue);
        }

        /// <summary>
        /// Copies the positive and negative limit parameter strings of axis axNum into the limit
        /// fields. Any failure is swallowed; if the second read fails, only the positive field has
        /// been updated.
        /// </summary>
        private void prg_LimUpload(int axNum)
        {
            try
            {
                prg_numTxtPLim.Text = limitPar[(int)reportType.t.POSLIMIT].GetVal(axNum);
                prg_numTxtMLim.Text = limitPar[(int)reportType.t.NEGLIMIT].GetVal(axNum);
            }
            catch { }
        }

        /// <summary>
        /// Shared change handler that refreshes the computed start, end, length, cell and point
        /// displays; the returned points are discarded here.
        /// </summary>
        private void measPrg_Linear_Refresh(object sender, EventArgs e)
        {
            measPrg_Linear_PreCalculation();
        }

        /// <summary>
        /// Validates the inputs, derives the grid through measPrg_Linear_PreCalculation and writes
        /// the linear measuring program to the MEAS folder as &lt;axis name&gt;.VELRETOR. The outer
        /// catch reports parse failures as parameter errors; the inner catch reports any failure
        /// while creating or writing the file.
        /// </summary>
        private void prg_ButtonPrg_Click(object sender, EventArgs e)
        {

            try
            {
                // All fields are parsed with inNumFormat; a failure jumps to the outer catch as a
                // parameter error.
                double posLim = Convert.ToDouble(prg_numTxtPLim.Text, inNumFormat);
                double negLim = Convert.ToDouble(prg_numTxtMLim.Text, inNumFormat);
                double span = Convert.ToDouble(prg_numTxtDist.Text, inNumFormat);
                double overrun = Convert.ToDouble(prg_numTxtOvrrn.Text, inNumFormat);
                double dwellTime = Convert.ToDouble(prg_numTBDwellTime.Text, inNumFormat);
                double noOfRuns = Convert.ToDouble(prg_numTBNoOfRuns.Text, inNumFormat);

                // Rejects a non-positive interval, a negative overrun, an overrun larger than the
                // interval, or a negative limit not below the positive one; dwell time and run
                // count are not range-checked.
                if (span <= 0 || overrun < 0 || negLim >= posLim || overrun > span)
                {
                    Msg.Show(this, CalvoLio_Resource.Prg_PlsCheck + "\n" + CalvoLio_Resource.WindowCompenlabel33 + " > 0,\n" + CalvoLio_Resource.Prg_Overrun + " >= 0,\n" + CalvoLio_Resource.WindowCompenlabel33 + " >= " + CalvoLio_Resource.Prg_Overrun + ", \n" + CalvoLio_Resource.WindowCompenlabel31 + " > " + CalvoLio_Resource.WindowCompenlabel30);
                    return;
                }

                // Recomputing here also refreshes the displayed values, so the written program
                // matches what the panel shows; null means the fields could not be evaluated.
                Tuple<double, double> measPoints = measPrg_Linear_PreCalculation();

                if (measPoints == null)
                {
                    Msg.Show(this, CalvoLio_Resource.Prg_ParErr);
                    return;
                }


                double startPoint = measPoints.Item1;
                double endPoint = measPoints.Item2;


                // Rechecks that the overrun move before the first point and the one after the last
                // point both stay inside the limits.
                if (startPoint - overrun < negLim || endPoint + overrun > posLim)
                {
                    Msg.Show(this, CalvoLio_Resource.Prg_LimitErr);
                    return;
                }

                try
                {
                    // Makes sure the MEAS folder below the primary program path exists before the
                    // file is opened.
                    Config.DirCreate(Config.PathProgramPrimaryName + "MEAS\\");

                    string dirFileName = Config.PathProgramPrimaryName + "MEAS\\" + comboAxis.Text + ".VELRETOR";

                    // Whether the file already existed decides both the access-protect refusal
                    // below and the flag passed to the file-modified event.
                    bool fileExists = new FileInfo(dirFileName).Exists;                    // file exist?

                    // An existing program is not replaced while the directory access-protect flag
                    // is set; new files may still be created.
                    if (fileExists && AlnoTo.Common.State.NCAccessProtect[(int)eAccessPlc.Dir])
                    {
                        Msg.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR); //AccessPlc00_DIR
                        return;
                    }

                    int selectedmeasAxisNumber = (int)comboAxis.SelectedValue;
                    int unitConverter = 1;
                    // For an axis flagged Diam, the points, overrun and interval are written
                    // doubled, while dwell time and run count are not scaled. Example: a start of
                    // 12.5 is written as #1=25.0000.
                    if (Axes.AxData[selectedmeasAxisNumber].Diam) unitConverter = 2;

                    // The StreamWriter replaces any existing content, and the using block closes
                    // the file before the event below fires.
                    using (System.IO.StreamWriter stream = new StreamWriter(dirFileName))
                    {
                        // The program number is O61 followed by the two-digit axis index, so axis
                        // 3 gives O6103; the axis display name goes into the title comment.
                        stream.WriteLine("%O61" + selectedmeasAxisNumber.ToString("D2") + "(MEAS AXIS " + AlnoTo.Parameters.Params.Axis[selectedmeasAxisNumber].DispName1 + ")");
                        stream.WriteLine("#1=" + (startPoint * unitConverter).ToString("F4", inNumFormat) + " (1. point G53)");
                        stream.WriteLine("#5=" + (endPoint * unitConverter).ToString("F4", inNumFormat) + " (Last point G53)");
                        stream.WriteLine("#7=" + (overrun * unitConverter).ToString("F4", inNumFormat) + " (Overrun)");
                        stream.WriteLine("#9=" + (span * unitConverter).ToString("F4", inNumFormat) + " (Interval)");
                        stream.WriteLine("#2=" + dwellTime.ToString("F0", inNumFormat) + " (G4 Px dwell time [sec])");
                        stream.WriteLine("#3=" + noOfRuns.ToString("F0", inNumFormat) + " (number of runs)");
                        // #4 starts at 1, so the START and MEAS messages through #3006 are issued
                        // only in the first run; it is cleared to 0 right after the MEAS message.
                        stream.WriteLine("#4=1 (start request flag)");
                        stream.WriteLine("");

                        // The outer loop repeats the whole cycle #3 times, counting #3 down at the
                        // end. Each run goes to the first point, backs off by the overrun, dwells
                        // and returns, so the first point is reached in the positive direction.
                        stream.WriteLine("WHILE[#3GT0] DO2 (number of runs)");
                        stream.WriteLine("G53 G94 " + AlnoTo.Parameters.Params.Axis[selectedmeasAxisNumber].DispName1 + "[#1]");
                        stream.WriteLine("IF[#4GT0] #3006=(START!)");
                        stream.WriteLine("G53 " + AlnoTo.Parameters.Params.Axis[selectedmeasAxisNumber].DispName1 + "[#1-#7] (overrun)");
                        stream.WriteLine("G94 G4 P#2");
                        stream.WriteLine("G53 " + AlnoTo.Parameters.Params.Axis[selectedmeasAxisNumber].DispName1 + "[#1]");
                        stream.WriteLine("IF[#4GT0] #3006=(MEAS!)");
                        stream.WriteLine("#4=0 (no more start request)");
                        stream.WriteLine("#10=#1");
                        // Forward pass: #10 starts at #1 and steps by #9 while it is at most #5,
                        // dwelling at each point. Example: #1=-90, #5=240 and #9=10 give 34
                        // points.
                        stream.WriteLine("WHILE[#10LE#5] DO1 (positive direction)");
                        stream.WriteLine("G53 " + AlnoTo.Parameters.Params.Axis[selectedmeasAxisNumber].DispName1 + "[#10]");
                        stream.WriteLine("G94 G4 P#2");
                        stream.WriteLine("G53");
                        stream.WriteLine("#10=#10+#9");
                        stream.WriteLine("END1");
                        // With the return option, the axis overruns past the last point and then
                        // measures the same points backwards, so each point is approached from
                        // both directions.
                        if (prg_ChkReturn.Checked)
                        {
                            stream.WriteLine("G53 " + AlnoTo.Parameters.Params.Axis[selectedmeasAxisNumber].DispName1 + "[#5+#7] (overrun)");
                            stream.WriteLine("G4 P#2");
                            stream.WriteLine("#10=#5");
                            stream.WriteLine("WHILE[#10GE#1] DO1 (negative direction)");
                            stream.WriteLine("G53 " + AlnoTo.Parameters.Params.Axis[selectedmeasAxisNumber].DispName1 + "[#10]");
                            stream.WriteLine("G94 G4 P#2");
                            stream.WriteLine("G53");
                            stream.WriteLine("#10=#10-#9");
                            stream.WriteLine("END1");
                        }
                        stream.WriteLine("#3=#3-1");
                        stream.WriteLine("END2");
                        stream.WriteLine("M30");
                        stream.WriteLine("%");
                    }
                    // Notifies listeners that the file was written, passing whether it replaced an
                    // existing file.
                    VELRETOREventClass.EventFileModifiedFire(dirFileName, fileExists);
                    Msg.Show(this, CalvoLio_Resource.Prg_Ok + "\n" + dirFileName);

                }
                catch
                {
                    Msg.Show(this, CalvoLio_Resource.Prg_GenErr);
                }
            }
            catch
            {
                Msg.Show(this, CalvoLio_Resource.Prg_ParErr);
            }
        }

        /// <summary>
        /// Derives the first and last measuring points from the limit, interval and overrun fields,
        /// updates the summary labels and the program button, and returns (start, end). On any
        /// parse or range failure it blanks all summary labels and returns null, which
        /// prg_ButtonPrg_Click treats as a parameter error.
        /// </summary>
        private Tuple<double, double> measPrg_Linear_PreCalculation()
        {
            try
            {
                double posLim = Convert.ToDouble(prg_numTxtPLim.Text, inNumFormat);
                double negLim = Convert.ToDouble(prg_numTxtMLim.Text, inNumFormat);
                double span = Convert.ToDouble(prg_numTxtDist.Text, inNumFormat);
                double overrun = Convert.ToDouble(prg_numTxtOvrrn.Text, inNumFormat);

                // A negative or infinite interval is thrown into the catch below.
                if (span < 0 || Double.IsInfinity(span)) throw new ArgumentOutOfRangeException("span");

                // The C# remainder keeps the sign of the dividend, so this snaps negLim towards
                // zero onto a multiple of span. For example, negLim -103 with span 10 gives -103 -
                // (-3) = -100.
                double startPoint = negLim - negLim % span;

                // Steps inward until the overrun move before the first point stays strictly above
                // negLim. With overrun 5, -100-5 = -105 is not above -103, so start becomes -90;
                // then -95 passes.
                while (startPoint - overrun <= negLim)
                {
                    startPoint += span;
                }
                // The upper limit is snapped the same way: posLim 247 with span 10 gives 240. The
                // loop then steps down while end plus overrun would reach posLim; with overrun 5,
                // 245 stays below 247, so the end remains 240.
                double endPoint = posLim - posLim % span;

                while (endPoint + overrun >= posLim)
                {
                    endPoint -= span;
                }
                prg_numStrPoint.Text = startPoint.ToString("F4", inNumFormat);
                prg_numEndPoint.Text = endPoint.ToString("F4", inNumFormat);

                double length = 0;
                try
                {
                    // Length is the full distance between the limits, not between the computed
                    // points; -103 to 247 gives 350.
                    length = Math.Abs(posLim - negLim);
                    prg_numLength.Text = length.ToString(inNumFormat);
                }
                catch { prg_numLength.Text = ""; }

                try
                {
                    // The cell count is floor(length-1)/span truncated, plus one when positive:
                    // 349/10 gives 34, so 35 cells, doubled to 70 with the return pass. The
                    // program button is enabled only when this count is positive, that is when
                    // floor(length-1) reaches span.
                    int nrOfCells = (int)(Math.Floor(length - 1) / span);
                    if (nrOfCells > 0)
                    {
                        nrOfCells++;
                        prg_ButtonPrg.Enabled = true;
                    }
                    else
                    {
                        prg_ButtonPrg.Enabled = false;
                    }

                    if (prg_ChkReturn.Checked)
                    {
                        nrOfCells *= 2;
                    }
                    prg_numCells.Text = nrOfCells.ToString();
                }
                catch { prg_numCells.Text = ""; }

                try
                {
                    // Counts the grid points from start to end inclusive: floor((240-(-90))/10)+1
                    // = 34. A negative result, when the limits leave room for no point, is shown
                    // as 0.
                    int pointCount = (int)Math.Floor((endPoint - startPoint) / span) + 1;
                    prg_numPoints.Text = ((pointCount >= 0) ? pointCount : 0).ToString();
                }
                catch { prg_numPoints.Text = ""; }

                return Tuple.Create(startPoint, endPoint);
            }
            catch
            {
                prg_numStrPoint.Text = "";
                prg_numEndPoint.Text = "";
                prg_numLength.Text = "";
                prg_numPoints.Text = "";
                prg_numCells.Text = "";

                return null;
            }
        }

        #region Pitch off-axis

        private void measPrg_OffAxis_PreCalculation()
        {

        }

        /// <summary>
        /// Fits x = x0 + a·cos(θ) + b·sin(θ) to the three (angle, linear) pairs, which equals x0 +
        /// R·sin(θ + φ) with R = √(a²+b²) and φ = atan2(a, b). R, φ in degrees and x0 are kept in
        /// offAxisOffset, offAxisFi0 and offAxisX0 for prg_ButtonPrg_OffAxis_Click, and R is
        /// displayed with three decimals.
        /// </summary>
        private void measPrg_OffAxis_OffsetCalculation()
        {
            double x1, x2, x3, y1, y2, y3;

            try
            {
                // An unparsable or empty field blanks the offset display and leaves the three
                // stored results unchanged.
                y1 = Convert.ToDouble(this.numericTB_OffAxis_Angle1.Text, inNumFormat);
                x1 = Convert.ToDouble(this.numericTB_OffAxis_Linear1.Text, inNumFormat);
                y2 = Convert.ToDouble(this.numericTB_OffAxis_Angle2.Text, inNumFormat);
                x2 = Convert.ToDouble(this.numericTB_OffAxis_Linear2.Text, inNumFormat);
                y3 = Convert.ToDouble(this.numericTB_OffAxis_Angle3.Text, inNumFormat);
                x3 = Convert.ToDouble(this.numericTB_OffAxis_Linear3.Text, inNumFormat);
            }
            catch
            {
                this.numericTB_OffAxis_Offset.Text = "";
                return;
            }

            try
            {
                // Differences of consecutive pairs cancel x0 and leave two linear equations in a
                // and b: x21 = a·s1 + b·c1 and x32 = a·s2 + b·c2, where s holds cosine differences
                // and c holds sine differences.
                double x21 = x1 - x2;
                double x32 = x2 - x3;

                double ang1 = y1 * Math.PI / 180;
                double ang2 = y2 * Math.PI / 180;
                double ang3 = y3 * Math.PI / 180;

                double s1 = Math.Cos(ang1) - Math.Cos(ang2);
                double s2 = Math.Cos(ang2) - Math.Cos(ang3);
                double c1 = Math.Sin(ang1) - Math.Sin(ang2);
                double c2 = Math.Sin(ang2) - Math.Sin(ang3);
                // Solves the two equations with Cramer's rule and determinant d. Example: angles
                // 0, 90 and 180 with positions 0, 10 and 0 give s1=1, s2=1, c1=-1, c2=1, d=2, a=0
                // and b=10, so R=10, φ=0 and x0=0.
                double d = s1 * c2 - s2 * c1;
                double a = (x21 * c2 - x32 * c1) / d;
                double b = (x32 * s1 - x21 * s2) / d;

                // The fields are assigned before the check below, so a rejected result still
                // overwrites them; only the blank display tells prg_ButtonPrg_OffAxis_Click not to
                // use them.
                offAxisOffset = Math.Sqrt(a * a + b * b);
                offAxisFi0 = (Math.Atan2(a, b)) * 180 / Math.PI;
                offAxisX0 = x1 - a * Math.Cos(ang1) - b * Math.Sin(ang1);

                // Two equal angles make d zero, giving an infinite or NaN result; a NaN or any
                // magnitude above 1e6 is treated as unsolvable and blanks the display.
                if (offAxisOffset > 1e6 || Double.IsNaN(offAxisOffset)) throw new DivideByZeroException();
                this.numericTB_OffAxis_Offset.Text = offAxisOffset.ToString("F3", inNumFormat);

            }
            catch
            {
                this.numericTB_OffAxis_Offset.Text = "";
            }

        }

        #endregion

        #endregion

        /// <summary>
        /// Forwards the check change to chkChange only while currChange is false.
        /// </summary>
        private void checkStraBDC_CheckStateChanged(object sender, EventArgs e)
        {
            if (!currChange)
            {
                int stra = (int)((DataRowView)this.bsStra.Current).Row[0];
                chkChange(sender, e);
            }
        }

        /// <summary>
        /// Repainting the panel first removes any highlight border, because posDrawBorder is
        /// attached only during a single refresh; all pair fields and the offset display are then
        /// emptied.
        /// </summary>
        private void velretorButton_Clear_OffAxisOffset_Click(object sender, EventArgs e)
        {
            this.velretorPanel_OffAxisOffset.Refresh();

            this.numericTB_OffAxis_Angle1.Text = "";
            this.numericTB_OffAxis_Linear1.Text = "";
            this.numericTB_OffAxis_Angle2.Text = "";
            this.numericTB_OffAxis_Linear2.Text = "";
            this.numericTB_OffAxis_Angle3.Text = "";
            this.numericTB_OffAxis_Linear3.Text = "";
            this.numericTB_OffAxis_Offset.Text = "";
        }

        /// <summary>
        /// Binds both axis combos to name tables from pitchPar, showing Name and returning Idx as
        /// SelectedValue, and selects the first entry when there is one. DropDownList keeps the
        /// choice to listed entries, and any exception is swallowed.
        /// </summary>
        private void Init_MeasprogOffAxis()
        {
            try
            {
                // Rotary Box
                this.comboBox_MeasPrg_Rotary.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.comboBox_MeasPrg_Rotary.Items.Clear();
                this.comboBox_MeasPrg_Rotary.DisplayMember = "Name";
                this.comboBox_MeasPrg_Rotary.ValueMember = "Idx";
                this.comboBox_MeasPrg_Rotary.DataSource = pitchPar.GetNameTable(true, 0);
                if (this.comboBox_MeasPrg_Rotary.Items.Count > 0) this.comboBox_MeasPrg_Rotary.SelectedIndex = 0;

                // Linear Box
                this.comboBox_MeasPrg_Linear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.comboBox_MeasPrg_Linear.Items.Clear();
                this.comboBox_MeasPrg_Linear.DisplayMember = "Name";
                this.comboBox_MeasPrg_Linear.ValueMember = "Idx";
                this.comboBox_MeasPrg_Linear.DataSource = pitchPar.GetNameTable(true, 0);
                if (this.comboBox_MeasPrg_Linear.Items.Count > 0) this.comboBox_MeasPrg_Linear.SelectedIndex = 0;
            }
            catch { }
        }

        /// <summary>
        /// Prefixes the degree unit label with a name from comboAxis's data table, taken at the
        /// rotary combo's selected index; if the lookup fails, the label shows only the unit.
        /// </summary>
        private void comboBox_MeasPrg_Rotary_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set Label to the axis name selected
            label_OffAxis_RotaryUnit.Text = " [°]";
            try
            {
                string devLabel = (string)((DataTable)this.comboAxis.DataSource).Rows[comboBox_MeasPrg_Rotary.SelectedIndex]["Name"];
                label_OffAxis_RotaryUnit.Text = devLabel + label_OffAxis_RotaryUnit.Text;
            }
            catch { }
        }

        /// <summary>
        /// Works like the rotary handler, using the millimetre unit and the linear combo's selected
        /// index.
        /// </summary>
        private void comboBox_MeasPrg_Linear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set Label to the axis name selected
            label_OffAxis_LinearUnit.Text = " [mm]";
            try
            {
                string devLabel = (string)((DataTable)this.comboAxis.DataSource).Rows[comboBox_MeasPrg_Linear.SelectedIndex]["Name"];
                label_OffAxis_LinearUnit.Text = devLabel + label_OffAxis_LinearUnit.Text;
            }
            catch { }
        }

        /// <summary>
        /// Records which of the three pairs the tapped box belongs to, from the digit 1, 2 or 3 in
        /// its control name, checked in that order. A name with none of these digits leaves the
        /// index at 0, so no row is highlighted and GetPos writes nothing.
        /// </summary>
        private void numTB_OffAxis_Calculator_Click(object sender, EventArgs e)
        {
            this.activeOffAxis_TextBox = 0;


            if (sender != null && sender is NumericTextBox)
            {
                NumericTextBox inputControl = (NumericTextBox)sender;
                if (inputControl.Name.Contains("1")) this.activeOffAxis_TextBox = 1;
                else if (inputControl.Name.Contains("2")) this.activeOffAxis_TextBox = 2;
                else if (inputControl.Name.Contains("3")) this.activeOffAxis_TextBox = 3;
                else return;

                // The paint handler is attached only for this synchronous Refresh and removed
                // right after, so the highlight is drawn once and vanishes at the panel's next
                // ordinary repaint. Removing it with a new delegate instance works because
                // delegates compare by target and method.
                this.velretorPanel_OffAxisOffset.Paint += new System.Windows.Forms.PaintEventHandler(posDrawBorder);
                this.velretorPanel_OffAxisOffset.Refresh();
                this.velretorPanel_OffAxisOffset.Paint -= new PaintEventHandler(posDrawBorder);
            }
        }

        /// <summary>
        /// Draws a 3-pixel purple frame around the angle and linear boxes of the active pair,
        /// starting one pixel up and to the left of each box's location; with no active pair it
        /// draws nothing.
        /// </summary>
        private void posDrawBorder(object sender, PaintEventArgs e)
        {
            try
            {
                using (System.Drawing.Pen drawPen = new System.Drawing.Pen(Color.Purple, 3))
                {

                System.Drawing.Graphics g = e.Graphics;

                int offPixel = 1;
                NumericTextBox tbLinThread, tbAngThread;

                if (this.activeOffAxis_TextBox == 1)
                {
                    tbAngThread = this.numericTB_OffAxis_Angle1;
                    tbLinThread = this.numericTB_OffAxis_Linear1;
                }
                else if (this.activeOffAxis_TextBox == 2)
                {
                    tbAngThread = this.numericTB_OffAxis_Angle2;
                    tbLinThread = this.numericTB_OffAxis_Linear2;
                }
                else if (this.activeOffAxis_TextBox == 3)
                {
                    tbAngThread = this.numericTB_OffAxis_Angle3;
                    tbLinThread = this.numericTB_OffAxis_Linear3;
                }
                else return;
                g.DrawRectangle(drawPen, new Rectangle(tbAngThread.Location.X - offPixel, tbAngThread.Location.Y - offPixel, tbAngThread.Width + offPixel, tbAngThread.Height + offPixel));
                g.DrawRectangle(drawPen, new Rectangle(tbLinThread.Location.X - offPixel, tbLinThread.Location.Y - offPixel, tbLinThread.Width + offPixel, tbLinThread.Height + offPixel));
                }
            }
            catch { }

        }

        /// <summary>
        /// Captures the rotary axis' RotPos and the linear axis' ActPos, with three decimals, into
        /// the pair chosen by numTB_OffAxis_Calculator_Click. With no active pair the positions are
        /// read but not written, and exceptions, such as an empty combo selection, are swallowed.
        /// </summary>
        private void velretorButton_GetPos_Click(object sender, EventArgs e)
        {
            // Read the two axis index
            try
            {
                int rotAxisIndex = (int)this.comboBox_MeasPrg_Rotary.SelectedValue;
                int linAxisIdnex = (int)this.comboBox_MeasPrg_Linear.SelectedValue;

                    string rotPos = Axes.AxData[rotAxisIndex].RotPos.ToString("F3", inNumFormat);
                    string actPos = Axes.AxData[linAxisIdnex].ActPos.ToString("F3", inNumFormat);

                    if (this.activeOffAxis_TextBox == 1)
                    {
                        this.numericTB_OffAxis_Angle1.Text = rotPos;
                        this.numericTB_OffAxis_Linear1.Text = actPos;
                    }
                    else if (this.activeOffAxis_TextBox == 2)
                    {
                        this.numericTB_OffAxis_Angle2.Text = rotPos;
                        this.numericTB_OffAxis_Linear2.Text = actPos;
                    }
                    else if (this.activeOffAxis_TextBox == 3)
                    {
                        this.numericTB_OffAxis_Angle3.Text = rotPos;
                        this.numericTB_OffAxis_Linear3.Text = actPos;
                    }
                }
            catch { }
        }

        /// <summary>
        /// Each edit of a pair field recomputes the offset fit before prg_numTBoffAx_TextChanged is
        /// called.
        /// </summary>
        private void numericTB_OffAxis_TextChanged(object sender, EventArgs e)
        {
            measPrg_OffAxis_OffsetCalculation();
            prg_numTBoffAx_TextChanged(null, null);
        }
        /// <summary>
        /// Writes the off-axis program to the MEAS folder as
        /// OFFAXIS_&lt;linear&gt;_&lt;rotary&gt;.VELRETOR, using the start, end, interval, overrun,
        /// run and dwell fields plus the three fit results. Parse errors and file errors both end
        /// in the generic generation error message.
        /// </summary>
        private void prg_ButtonPrg_OffAxis_Click(object sender, EventArgs e)
        {
            try
            {
                double prg_numTBoffAxStartNum = Convert.ToDouble(prg_numTBoffAxStart.Text, inNumFormat);
                double prg_numTBOffAxEndNum = Convert.ToDouble(prg_numTBOffAxEnd.Text, inNumFormat);
                double prg_numTBOffAxDistanceNum = Convert.ToDouble(prg_numTBOffAxDistance.Text, inNumFormat);
                double prg_numTBOffAxOverrunNum = Convert.ToDouble(prg_numTBOffAxOverrun.Text, inNumFormat);
                double prg_numTBOffAxNoOfRunsNum = Convert.ToDouble(prg_numTBOffAxNoOfRuns.Text, inNumFormat);
                double prg_numTBOffAxDwellTimeNum = Convert.ToDouble(prg_numTBOffAxDwellTime.Text, inNumFormat);

                // Requires start not after end, a positive interval, at least one run and a
                // non-negative overrun; unlike the linear writer, an overrun larger than the
                // interval is accepted.
                if ((prg_numTBoffAxStartNum <= prg_numTBOffAxEndNum) && (prg_numTBOffAxDistanceNum > 0) && (prg_numTBOffAxNoOfRunsNum >= 1) && (prg_numTBOffAxOverrunNum >= 0))
                {
                    // A blank or unparsable offset display means the last fit failed or was
                    // cleared. The stored offAxisOffset, offAxisFi0 and offAxisX0 are used only
                    // when it parses; the parsed value itself is not used.
                    if (double.TryParse(numericTB_OffAxis_Offset.Text, System.Globalization.NumberStyles.Any, inNumFormat, out double result))
                    {
                        string offAxisOffset_str = offAxisOffset.ToString("F4", inNumFormat);
                        string offAxisFi0_str = offAxisFi0.ToString("F4", inNumFormat);
                        string offAxisX0_str = offAxisX0.ToString("F4", inNumFormat);
                        string prg_numTBoffAxStart_str = prg_numTBoffAxStartNum.ToString("F4", inNumFormat);
                        string prg_numTBOffAxEnd_str = prg_numTBOffAxEndNum.ToString("F4", inNumFormat);
                        string prg_numTBOffAxDistance_str = prg_numTBOffAxDistanceNum.ToString("F4", inNumFormat);
                        string prg_numTBOffAxOverrun_str = prg_numTBOffAxOverrunNum.ToString("F4", inNumFormat);
                        string prg_numTBOffAxNoOfRuns_str = prg_numTBOffAxNoOfRunsNum.ToString("F0", inNumFormat);
                        // The bidirectional choice becomes 1 or 0 for #17, while runs and dwell
                        // are written as whole numbers with F0, which rounds any fraction.
                        string prg_checkBox_OffAxis_Bidir_str = checkBox_OffAxis_Bidir.Checked ? "1" : "0";
                        string prg_numTBOffAxDwellTime_str = prg_numTBOffAxDwellTimeNum.ToString("F0", inNumFormat);

                        // The axis display names become the address words of the generated moves,
                        // and the program number uses the linear axis index.
                        int linAxisIdnex = (int)comboBox_MeasPrg_Linear.SelectedValue;
                        string linName = AlnoTo.Parameters.Params.Axis[linAxisIdnex].DispName1;

                        int rotAxisIdnex = (int)comboBox_MeasPrg_Rotary.SelectedValue;
                        string rotName = AlnoTo.Parameters.Params.Axis[rotAxisIdnex].DispName1;

                        try
                        {
                            Config.DirCreate(Config.PathProgramPrimaryName + "MEAS\\");

                            string dirFileName = Config.PathProgramPrimaryName + "MEAS\\" + "OFFAXIS_" + comboBox_MeasPrg_Linear.Text + "_" + comboBox_MeasPrg_Rotary.Text + ".VELRETOR";
                            bool fileExists = new FileInfo(dirFileName).Exists;                    // file exist?

                            // As in the linear writer, an existing file is not replaced while the
                            // directory access-protect flag is set.
                            if (fileExists && AlnoTo.Common.State.NCAccessProtect[(int)eAccessPlc.Dir])
                            {
                                Msg.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                                return;
                            }

                            using (System.IO.StreamWriter stream = new StreamWriter(dirFileName))
                            {

                                //file content
                                // %O6109(MEAS OFF-AXIS ROTARY: Tool spin LINEAR: Swing0)
                                // #1=-6.0         (First point G53)
                                // #2=6.0          (Last point G53)
                                // #3=1.0          (Overrun)
                                // #4=2.0          (Interval)
                                // #5=0            (G4 Px dwell time [sec])
                                // #6=1            (state machine)
                                // #10=#1          (Next position)
                                // #12=-1          (Direction)
                                // #14=-4.0        (Axis offset)
                                // #15=56.789      (Angle offset)
                                // #16=-1.357      (Linear offset)
                                // #17=0           (Bidirectional)
                                // #18=1           (No. of runs)
                                //
                                // G1 G94 E#1 C#14*SIN[#10+#15]+#16 F500
                                // #3006=(START!)
                                //
                                // N1 (overrun)
                                //    #12=-1
                                //    IF[#10LT[#1-#3]] #10=#1-#3
                                //    IF[#10LE[#1-#3]] GOTO2   (return from overrun)
                                //    GOTO10
                                //
                                // N2 #6=2 (return from overrun)
                                //    #12=1
                                //    IF[#10GT#1] #10=#1
                                //    IF[#10GE#1] #6=3   (start measuring)
                                //    GOTO10
                                //
                                // N3 (measurement forward)
                                //    #12=1
                                //    IF[#10GE#2] GOTO5  (do overrun)
                                //    GOTO10
                                //
                                // N5 (overrun)
                                //    #12=1
                                //    IF[#10GT[#2+#3]] #10=#2+#3
                                //    IF[#10GE[#2+#3]] GOTO51  (check bidir.)
                                //    GOTO10
                                //
                                // N51 (check direction)
                                //    IF [#17EQ0] GOTO8  (single dir. check repetition)
                                //    GOTO6              (return from overrun)
                                //
                                // N6 #6=6 (return from overrun)
                                //    #12=-1
                                //    IF[#10LT#2] #10=#2
                                //    IF[#10LE#2] #6=7   (measurement)
                                //    GOTO10
                                //
                                // N7 (measuring backward)
                                //    #12=-1
                                //    IF[#10LE#1] #6=8  (check repeat)
                                //    GOTO10
                                //
                                //
                                // N8 (repetition)
                                //   #18 = #18 - 1
                                //   IF [#18GT0] GOTO1  (move to the first point)
                                //   GOTO11             (finish)
                                //
                                // N10(move)
                                //    E#10 C#14*SIN[#10+#15]+#16
                                //    G94 G4 P#5
                                //    G53
                                //    #10=#10+#4*#12
                                //
                                // GOTO#6
                                //
                                // N11(finish)
                                //    M30
                                //
                                // %


                                stream.WriteLine("%O61" + linAxisIdnex.ToString("D2") + "(MEAS OFF-AXIS ROTARY: " + rotName + " LINEAR: " + linName + ")");
                                // Start, end, overrun and interval are written with four decimals
                                // and without the Diam doubling applied by the linear writer.
                                stream.WriteLine("#1=" + prg_numTBoffAxStart_str + "       (First point G53)");
                                stream.WriteLine("#2=" + prg_numTBOffAxEnd_str + "        (Last point G53)");
                                stream.WriteLine("#3=" + prg_numTBOffAxOverrun_str + "         (Overrun)");
                                stream.WriteLine("#4=" + prg_numTBOffAxDistance_str + "        (Interval)");
                                stream.WriteLine("#5=" + prg_numTBOffAxDwellTime_str + "              (G4 Px dwell time [sec])");
                                // #6 holds the label number that GOTO#6 returns to after each N10
                                // move. It starts at 1, the first overrun phase, with #10 at the
                                // first point and #12 moving in the negative direction.
                                stream.WriteLine("#6=1              (state machine)");
                                stream.WriteLine("#10=#1            (Next position)");
                                stream.WriteLine("#12=-1            (Direction)");
                                stream.WriteLine("#14=" + offAxisOffset_str + "     (Axis offset)");
                                stream.WriteLine("#15=" + offAxisFi0_str + "     (Angle offset)");
                                stream.WriteLine("#16=" + offAxisX0_str + "     (Linear offset)");
                                stream.WriteLine("#17=" + prg_checkBox_OffAxis_Bidir_str + "             (Bidirectional)");
                                stream.WriteLine("#18=" + prg_numTBOffAxNoOfRuns_str + "             (No. of runs)");
                                stream.WriteLine("");
                                // The first move goes to the start angle, with the linear axis at
                                // #14·sin(#10+#15)+#16, the fitted position for that angle, at
                                // feed 500 under G94. N10 uses the same formula, so the linear
                                // axis follows the fitted offset as the rotary axis turns.
                                stream.WriteLine("G1 G94 " + rotName + "=#1 " + linName + "=#14*SIN[#10+#15]+#16 F500");
                                stream.WriteLine("#3006=(START!)");
                                stream.WriteLine("");
                                // N1 and N2 back off past the first point by the overrun and
                                // return, clamping #10 so the last step lands exactly on #1-#3 and
                                // then on #1; reaching #1 sets #6=3, which starts forward
                                // measuring.
                                stream.WriteLine("N1 (overrun)");
                                stream.WriteLine("   #12=-1");
                                stream.WriteLine("   IF[#10LT[#1-#3]] #10=#1-#3");
                                stream.WriteLine("   IF[#10LE[#1-#3]] GOTO2   (return from overrun)");
                                stream.WriteLine("   GOTO10");
                                stream.WriteLine("");
                                stream.WriteLine("N2 #6=2 (return from overrun)");
                                stream.WriteLine("   #12=1");
                                stream.WriteLine("   IF[#10GT#1] #10=#1");
                                stream.WriteLine("   IF[#10GE#1] #6=3   (start measuring)");
                                stream.WriteLine("   GOTO10");
                                stream.WriteLine("");
                                // N3 steps forward until #10 reaches #2; N5 then overruns to
                                // #2+#3, and N51 goes either to the repetition check when #17 is
                                // 0, or to N6 and N7, which return to #2 and measure backwards
                                // down to #1 before setting #6=8.
                                stream.WriteLine("N3 (measurement forward)");
                                stream.WriteLine("   #12=1");
                                stream.WriteLine("   IF[#10GE#2] GOTO5  (do overrun)");
                                stream.WriteLine("   GOTO10");
                                stream.WriteLine("");
                                stream.WriteLine("N5 (overrun)");
                                stream.WriteLine("   #12=1");
                                stream.WriteLine("   IF[#10GT[#2+#3]] #10=#2+#3");
                                stream.WriteLine("   IF[#10GE[#2+#3]] GOTO51  (check bidir.)");
                                stream.WriteLine("   GOTO10");
                                stream.WriteLine("");
                                stream.WriteLine("N51 (check direction)");
                                stream.WriteLine("   IF [#17EQ0] GOTO8  (single dir. check repetition)");
                                stream.WriteLine("   GOTO6              (return from overrun)");
                                stream.WriteLine("");
                                stream.WriteLine("N6 #6=6 (return from overrun)");
                                stream.WriteLine("   #12=-1");
                                stream.WriteLine("   IF[#10LT#2] #10=#2");
                                stream.WriteLine("   IF[#10LE#2] #6=7   (measurement)");
                                stream.WriteLine("   GOTO10");
                                stream.WriteLine("");
                                stream.WriteLine("N7 (measuring backward)");
                                stream.WriteLine("   #12=-1");
                                stream.WriteLine("   IF[#10LE#1] #6=8  (check repeat)");
                                stream.WriteLine("   GOTO10");
                                stream.WriteLine("");
                                // N8 counts #18 down and jumps back to N1 while runs remain;
                                // otherwise it goes to N11, which ends the program with M30.
                                stream.WriteLine("N8 (repetition)");
                                stream.WriteLine("   #18 = #18 - 1");
                                stream.WriteLine("   IF [#18GT0] GOTO1  (move to the first point)");
                                stream.WriteLine("   GOTO11             (finish)   ");
                                stream.WriteLine("");
                                // N10 is the only move routine: both axes move, G4 dwells #5, and
                                // #10 advances by one interval in direction #12 before GOTO#6
                                // resumes the current phase.
                                stream.WriteLine("N10(move)");
                                stream.WriteLine("   " + rotName + "=#10 " + linName + "=#14*SIN[#10+#15]+#16");
                                stream.WriteLine("   G94 G4 P#5");
                                stream.WriteLine("   G53");
                                stream.WriteLine("   #10=#10+#4*#12");
                                stream.WriteLine("");
                                stream.WriteLine("GOTO#6");
                                stream.WriteLine("");
                                stream.WriteLine("N11(finish)");
                                stream.WriteLine("   M30");
                                stream.WriteLine("");
                                stream.WriteLine("%");
                            }
                            // Reports the written file together with its previous-existence flag,
                            // as the linear writer does.
                            VELRETOREventClass.EventFileModifiedFire(dirFileName, fileExists);
                            Msg.Show(this, CalvoLio_Resource.Prg_Ok + "\n" + dirFileName);
                        }
                        catch
                        {
                            Msg.Show(this, CalvoLio_Resource.Prg_GenErr);
                        }
                    }
                    else Msg.Show(this, "Invalid offset value!");
                }
                else Msg.Show(this, CalvoLio_Resource.Prg_PlsCheck + "\n" + CalvoLio_Resource.WindowCompenlabel33 + " > 0,\n" + CalvoLio_Resource.Prg_Overrun + " >= 0,\n" + CalvoLio_Resource.WindowCompenlabel31 + " > " + CalvoLio_Resource.WindowCompenlabel30);
            }
            catch
            {
                Msg.Show(this, CalvoLio_Resource.Prg_GenErr);
            }
        }
    }
}
