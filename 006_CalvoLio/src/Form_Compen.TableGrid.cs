/*
 * Builds the rows of the compensation grid from the pitch, gradient or straightness text boxes,
 * and writes and reads the compensation tables as text files. dGrRelation picks the cell range for
 * the shown page. addCells then turns each index into a ListAr row holding its nominal position,
 * its value and their sum, and writeCells lays out the same cells as file lines. Values come from
 * compRef unless modList holds a pending value for that index. The readers put what they load into
 * modList, clear saved and rebuild the grid. While currChange is set, chkChange and
 * comboAxis_SelectedValueChanged do nothing, so the reader can fill the boxes without redrawing
 * the grid at each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using CalraDor;
using TelmeDor;

namespace CalvoLio
{
    /// <summary>
    /// Form_Compen: the compensation table grid, the pitch and straightness .txt files, the field handlers
    /// </summary>
    public partial class Form_Compen : TouchForm
    {
        #region Table grid
        /// <summary>
        /// Shows the cells of the page in the grid: primary pitch (and its other direction), secondary pitch,
        /// gradient table or straightness; a value waiting in modList is shown instead of the saved one
        /// </summary>
        private void dGrRelation()
        {
            dlist = new ArrayList();
            // A box that does not parse stops the filling silently, and the grid shows only the
            // rows added up to that point.
            try
            {
                // On the straightness tab the cells are listed only when checkSY is unchecked;
                // with it checked the grid stays empty.
                if (tabMain.SelectedIndex == 1)
                {
                    if (!checkSY.Checked)
                        addCells(textStraSmall.Text, textStraLarge.Text, textStraZero.Text, textStraInterVal.Text);
                }
                else if (tabControl1.SelectedIndex == 0)
                {
                    addCells(textSmall.Text, textLarge.Text, textZero.Text, textInterVal.Text);
                    int dir = Convert.ToInt32(textDir.Text) - Convert.ToInt32(textSmall.Text);   // the other direction: as many cells from textDir on
                    // With textSmall 10, textLarge 20, textZero 15 and textDir 50, dir is 40, so
                    // the second range runs from 50 to 60 with its zero cell at 55 and gets the
                    // same positions as the first range.
                    if (checkBDC.Checked)
                        addCells(textDir.Text, (dir + Convert.ToInt32(textLarge.Text)).ToString(), (dir + Convert.ToInt32(textZero.Text)).ToString(), textInterVal.Text);
                }
                else if (tabControl1.SelectedIndex == 1)
                    addCells(textSsm.Text, textSla.Text, textSsm.Text, textSInt.Text);
                else if (checkGraGTB.Checked)
                    addCells(textGraSmall.Text, textGraLarge.Text, textGraSmall.Text, textGraInterVal.Text);
            }
            catch { }
            dGr.DataSource = null;  // Mono's DataGrid keeps the rows of the list it was bound to: it is bound anew to the new list below
            bs.Position = 0;        // and Mono's list manager reads the old position in the new list (a shorter one: 'list position')
            bs.DataSource = dlist;
            dGr.DataSource = bs;
        }

        /// <summary>
        /// Appends one row per cell from small to large and stops at the end of compRef. The zero
        /// cell gets position 0 and the others are spaced interval apart: with zero 5 and interval
        /// 2.5, cell 8 is at 7.5000, and a value of 0.01 makes its last column 7.5100.
        /// </summary>
        private void addCells(string small, string large, string zero, string interval)
        {
            int z = Convert.ToInt32(zero);
            double iv = Convert.ToDouble(interval, inNumFormat);
            for (int i = Convert.ToInt32(small); i <= Convert.ToInt32(large) && i < compRef.Length; i++)
            {
                double pos = (i - z) * iv;
                float val = cellValue(i);
                dlist.Add(new ListAr(i, pos.ToString("F4", inNumFormat), val, (pos + val).ToString("F4", inNumFormat)));
            }
        }

        /// <summary>
        /// Value of a cell: the modified one (not saved yet) or the one of the table
        /// </summary>
        private float cellValue(int id)
        {
            // modList is keyed by cell index, and a pending value there wins over compRef. Unsaved
            // edits and values read from files therefore show in the grid and in the files
            // written.
            return (modList != null && modList.Contains(id)) ? Convert.ToSingle(modList[id]) : compRef[id];
        }

        /// <summary>
        /// A double click on the grid, or Enter, puts the focus in textVal with its text selected,
        /// ready to be overwritten.
        /// </summary>
        private void dGr_DoubleClick(object sender, EventArgs e)
        {
            textVal.Focus();
            textVal.SelectAll();
        }

        private void dGr_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is marked handled, so the grid does not also act on the key.
            if (e.KeyChar == '\r')
            {
                dGr_DoubleClick(sender, e);
                e.Handled = true;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// The ten pitch parameter boxes, in the order the pitch file lists them. Each Tag indexes
        /// pitchPar, whose names are the file keys, and a new array is built on each get.
        /// </summary>
        private NumericTextBox[] pitchBoxes
        {
            get { return new NumericTextBox[] { textInterVal, textZero, textSmall, textLarge, textDir, textDist, textSInt, textSsm, textSla, textSper }; }
        }

        /// <summary>
        /// While currChange is set, a change neither marks the table unsaved nor redraws the grid.
        /// </summary>
        private void chkChange(object sender, EventArgs e)
        {
            if (!currChange)
            {
                saved = false;
                dGrRelation();
            }
        }

        /// <summary>
        /// Enter runs the same validation as leaving the box. The fresh CancelEventArgs is dropped
        /// afterwards, so a Cancel set there has no effect here.
        /// </summary>
        private void text_Press(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (sender == textStraSmall)
                    textStraSmall_Validating(sender, new CancelEventArgs());
                else
                    text_Validating(sender, new CancelEventArgs());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Pitch parameter text box (its Tag is the index in the pitch group)
        /// </summary>
        private void text_Validating(object sender, CancelEventArgs e)
        {
            NumericTextBox t = (NumericTextBox)sender;
            try
            {
                // Only edited text is checked; any exception from the Tag conversion or from
                // CheckValue lands in the catch.
                if (t.Modified)
                {
                    pitchPar[Convert.ToInt32(t.Tag)].CheckValue(t.Text);
                    saved = false;
                    // Modified is cleared, so validating the same text again does nothing.
                    t.Modified = false;
                    t.BackColor = SystemColors.Window;
                    dGrRelation();
                }
            }
            catch
            {
                // Yellow marks the bad box. Once Opened is set, the focus is kept in it; before
                // that the box can be left.
                t.BackColor = Color.Yellow;
                if (Opened)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Another axis (or straightness channel): the shown one is saved first when asked
        /// </summary>
        private void comboAxis_SelectedValueChanged(object sender, EventArgs e)
        {
            if (currChange)
                return;
            // Unsaved changes of the axis shown so far are saved through save_Click(false) if the
            // user agrees, and dropped on No.
            if (!saved)
            {
                if (VELRETORMessageBox.Show(this, CalvoLio_Resource.Question_Save, "Save",
                     VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                {
                    save_Click(false);
                }
                else saved = true;
            }
            if (saved) modList = new SortedList();   // a failed save keeps the changed cells waiting
            // dataRelations loads the newly chosen axis; saved is then true only if no cells are
            // left waiting in modList.
            dataRelations();
            saved = modList.Count == 0;
            // The id is -1 when nothing is selected, and prevSelAxis gets the same id.
            actAxId = comboAxis.SelectedIndex >= 0 ? (int)comboAxis.SelectedValue : -1;
            prevSelAxis = actAxId;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // actTab1 remembers the pitch sub-tab, and the grid is rebuilt for it.
            actTab1 = tabControl1.SelectedIndex;
            dGrRelation();
        }
        #endregion

        #region Text files
        /// <summary>
        /// Pitch txt file write: [PARAM] the pitch parameters, [PRI] position, value (and the value of the other
        /// direction), [SEC] position, value
        /// </summary>
        private void savePitchTXT()
        {
            velretorSaveFileDialog1.Filter = "TXT files (*.txt)|*.txt|All files (*.*)|*.*";
            if (velretorSaveFileDialog1.ShowDialog() == DialogResult.OK && velretorSaveFileDialog1.FileName != "")
            {
                try
                {
                    // movAx indexes refpos and the axis parameters, while the title is one-based,
                    // so axis 0 is written as A1.
                    int movAx = Convert.ToInt32(comboAxis.SelectedValue);
                    bool isExsist = new FileInfo(velretorSaveFileDialog1.FileName).Exists;
                    // An existing file is not overwritten while the first NCAccessProtect flag is
                    // set; a new file can still be created.
                    if (isExsist && AlnoTo.Common.State.NCAccessProtect[0])
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }
                    using (StreamWriter sw = new StreamWriter(new FileStream(velretorSaveFileDialog1.FileName, FileMode.Create)))
                    {
                        sw.WriteLine("A" + (movAx + 1) + "-" + AlnoTo.Parameters.Params.Axis[movAx].Name + " Pitch Error Compensation");
                        sw.WriteLine("[PARAM]");
                        sw.WriteLine("-Refpos1: " + refpos[movAx].ToString(inNumFormat));
                        // readPitchTXT reads this value back as bits 1, 2, 4 and 8 for checkEPC,
                        // checkBDC, checkCYC and checkESC.
                        sw.WriteLine("-Comp contr: " + checkVal(1));
                        foreach (NumericTextBox t in pitchBoxes)
                            sw.WriteLine("-" + pitchPar[Convert.ToInt32(t.Tag)].Name + ": " + t.Text);
                        sw.WriteLine("[PRI]");
                        // With checkBDC, each line also gets the value of the other-direction
                        // cell, counted from textDir.
                        writeCells(sw, textSmall.Text, textLarge.Text, textZero.Text, textInterVal.Text, checkBDC.Checked ? textDir.Text : null);
                        // The secondary cells are written only with checkESC; its bit in Comp
                        // contr restores it on reading.
                        if (checkESC.Checked)
                        {
                            sw.WriteLine("[SEC]");
                            writeCells(sw, textSsm.Text, textSla.Text, textSsm.Text, textSInt.Text, null);
                        }
                        // The reader stops at this line, as at any bracket line other than the
                        // three section names.
                        sw.WriteLine("[END]");
                    }
                    // Listeners are told the file name and whether the file existed before.
                    VELRETOREventClass.EventFileModifiedFire(velretorSaveFileDialog1.FileName, isExsist);
                }
                catch
                {
                    // Any failure, including a box that does not parse, ends in one message, and
                    // the file may be left partly written.
                    VELRETORMessageBox.Show(this, CalvoLio_Resource.Compen_SaveErr);
                }
            }
        }

        /// <summary>
        /// One line a cell: position, value and, from the cell bdcStart on, the value of the other direction
        /// </summary>
        private void writeCells(StreamWriter sw, string small, string large, string zero, string interval, string bdcStart)
        {
            int s = Convert.ToInt32(small);
            int z = Convert.ToInt32(zero);
            double iv = Convert.ToDouble(interval, inNumFormat);
            for (int i = s; i <= Convert.ToInt32(large); i++)
            {
                // Progress is the share of cells written: with small 0 and large 9, cell 4 sends
                // 40, and 100 is sent at the end.
                compRef_MessagePBar((i - s) * 100 / (Convert.ToInt32(large) - s + 1));
                // The space and the padding to 20 characters keep the position and the value
                // apart, and the value starts at column 21 unless the position text is longer.
                string line = ((i - z) * iv).ToString("F4", inNumFormat) + " ";
                line = line.PadRight(20, ' ') + cellValue(i).ToString(inNumFormat);
                // The other-direction cell keeps the same offset from bdcStart: with small 10 and
                // bdcStart 50, cell 12 pairs with cell 52.
                if (bdcStart != null)
                    line += " " + cellValue(Convert.ToInt32(bdcStart) + i - s).ToString(inNumFormat);
                sw.WriteLine(line);
            }
            compRef_MessagePBar(100);
        }

        /// <summary>
        /// Pitch txt file read (as savePitchTXT writes it)
        /// </summary>
        private void readPitchTXT()
        {
            velretorOpenFileDialog1.Filter = "TXT files (*.txt)|*.txt|All files (*.*)|*.*";
            if (velretorOpenFileDialog1.ShowDialog() == DialogResult.OK && velretorOpenFileDialog1.FileName != "")
            {
                // line counts every line read, blank ones included, so the error message gives the
                // line where reading stopped.
                int line = 0;
                try
                {
                    State state = State.Start;
                    SortedList par = new SortedList();
                    SortedList temp = new SortedList();
                    int n = 0;
                    string sLine;
                    using (StreamReader sr = new StreamReader(velretorOpenFileDialog1.FileName))
                    {
                        while (state != State.End && (sLine = sr.ReadLine()) != null)
                        {
                            line++;
                            sLine = sLine.Trim();
                            // The first line is the title and is skipped unchecked.
                            if (sLine == "" || line == 1)
                                continue;
                            if (sLine[0] == '[')
                            {
                                // A bracket line restarts the cell count n. Any name other than
                                // [PARAM], [PRI] or [SEC] ends the reading.
                                n = 0;
                                state = sLine == "[PARAM]" ? State.Par : sLine == "[PRI]" ? State.Pri : sLine == "[SEC]" ? State.Sec : State.End;
                            }
                            else if (state == State.Par)
                            {
                                // '-Refpos1: 12.5' stores '12.5' under 'Refpos1'. A repeated name
                                // keeps its last value, and a line without a colon stops the read
                                // with the error message.
                                par[sLine.Substring(1, sLine.IndexOf(':') - 1)] = sLine.Remove(0, sLine.IndexOf(':') + 1).Trim();
                            }
                            else
                            {
                                // The fields are split on spaces and tabs. The first field is the
                                // position and is only checked to be a number, since the cell
                                // index follows from the line's order in its section.
                                string[] v = sLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                                Convert.ToDouble(v[0], inNumFormat);
                                // The range comes from the file's parameters when an earlier
                                // [PARAM] gave them, else from the boxes as they stand.
                                int first = Convert.ToInt32(parText(par, state == State.Sec ? textSsm : textSmall));
                                int last = Convert.ToInt32(parText(par, state == State.Sec ? textSla : textLarge));
                                // A section with more lines than the cells from first to last
                                // stops the read with the error message.
                                if (first + n > last)   // more lines than cells
                                    throw new ArgumentNullException();
                                // A line gives at most two values: the first goes to the section's
                                // cells, the second to the cells counted from textDir. With first
                                // 10, textDir 50 and n 3, they fill cells 13 and 53.
                                for (int k = 1; k < v.Length && k < 3; k++)
                                {
                                    float value = Convert.ToSingle(v[k], inNumFormat);
                                    // A value beyond 10 in either direction stops the read.
                                    if (Math.Abs(value) > 10.0f)
                                        throw new ArgumentNullException();
                                    temp[(k == 1 ? first : Convert.ToInt32(parText(par, textDir))) + n] = value;
                                }
                                n++;
                            }
                        }
                    }
                    // currChange keeps chkChange quiet while the boxes and checks are filled, and
                    // the grid is redrawn once at the end.
                    currChange = true;
                    // Boxes the file does not name keep their text.
                    foreach (NumericTextBox t in pitchBoxes)
                        t.Text = parText(par, t);
                    if (par.Contains("Comp contr"))
                    {
                        // Comp contr 5 sets checkEPC and checkCYC and clears checkBDC and
                        // checkESC.
                        byte contr = Convert.ToByte(par["Comp contr"]);
                        checkEPC.Checked = (contr & 1) > 0;
                        checkBDC.Checked = (contr & 2) > 0;
                        checkCYC.Checked = (contr & 4) > 0;
                        checkESC.Checked = (contr & 8) > 0;
                    }
                    currChange = false;
                    // Cells are gathered in temp, so an error while reading the file leaves
                    // modList unchanged.
                    for (int i = 0; i < temp.Count; i++)
                        modList[temp.GetKey(i)] = temp.GetByIndex(i);
                    saved = false;
                    dGrRelation();
                }
                catch
                {
                    // currChange is cleared so the handlers work again, and the message ends with
                    // the number of lines read.
                    currChange = false;
                    VELRETORMessageBox.Show(this, CalvoLio_Resource.Compen_ReadErr + line);
                }
            }
        }

        /// <summary>
        /// Value of a pitch text box as the file gives it (else as it stands)
        /// </summary>
        private string parText(SortedList par, NumericTextBox t)
        {
            string key = pitchPar[Convert.ToInt32(t.Tag)].Name;
            return par.Contains(key) ? (string)par[key] : t.Text;
        }

        /// <summary>
        /// Straightness txt file write (as readStraTXT reads it)
        /// </summary>
        private void saveStraTXT()
        {
            velretorSaveFileDialog1.Filter = "TXT files (*.txt)|*.txt|All files (*.*)|*.*";
            if (velretorSaveFileDialog1.ShowDialog() == DialogResult.OK && velretorSaveFileDialog1.FileName != "")
            {
                try
                {
                    int ch = Convert.ToInt32(comboChannel.SelectedValue);
                    int movAx = Convert.ToInt32(comboMov.SelectedValue);
                    // stra is the first column of the current bsStra row, minus one. It indexes
                    // straBD and chooses the straSy rows.
                    int stra = Convert.ToInt32(((DataRowView)bsStra.Current)[0]) - 1;
                    bool isExsist = new FileInfo(velretorSaveFileDialog1.FileName).Exists;
                    if (isExsist && AlnoTo.Common.State.NCAccessProtect[0])
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }
                    using (StreamWriter sw = new StreamWriter(new FileStream(velretorSaveFileDialog1.FileName, FileMode.Create)))
                    {
                        sw.WriteLine("L" + (ch + 1) + "-" + AlnoTo.Parameters.Params.Channel[ch].Name + " Straightness Compensation");
                        sw.WriteLine("[PARAM]");
                        // movAx 0 writes no Refpos1; any other value indexes refpos one lower.
                        if (movAx > 0)
                            sw.WriteLine("-Refpos1: " + refpos[movAx - 1].ToString(inNumFormat));
                        sw.WriteLine("-Stra SY: " + checkVal(2));
                        sw.WriteLine("-Stra sm cn: " + textStraSmall.Text);
                        sw.WriteLine("-Movax: " + movAx);
                        sw.WriteLine("-Compax: " + Convert.ToInt32(comboComp.SelectedValue));
                        sw.WriteLine("-Stra BD: " + (straBD[stra] ? 1 : 0));
                        sw.WriteLine("[STRA]");
                        if (checkSY.Checked)
                        {
                            // Four position and value pairs are written from straSy row n1: stra 1
                            // starts at row 4, stra 2 at row 8, and any other stra at its own
                            // number.
                            int n1 = stra == 1 ? 4 : stra == 2 ? 8 : stra;
                            for (int i = 0; i < 4; i++)
                                sw.WriteLine((straSy[i + n1, 0].ToString("F4", inNumFormat) + " ").PadRight(20, ' ') + straSy[i + n1, 1].ToString(inNumFormat));
                        }
                        else
                            writeCells(sw, textStraSmall.Text, textStraLarge.Text, textStraZero.Text, textStraInterVal.Text,
                                straBD[stra] ? (Convert.ToInt32(textStraLarge.Text) + 1).ToString() : null);
                        sw.WriteLine("[END]");
                    }
                    VELRETOREventClass.EventFileModifiedFire(velretorSaveFileDialog1.FileName, isExsist);
                }
                catch
                {
                    VELRETORMessageBox.Show(this, CalvoLio_Resource.Compen_SaveErr);
                }
            }
        }

        /* Renishaw straightness file (.stx), laid out as the .rtl files (Form_Compen.LaserFiles):
         * HEADER:: / STX / ... Target-count: n / the n target positions / Flags ... / Run-count: 1 /
         * Run Target Data: / one line a target: <target> ... <straightness error [um]>
         */
        private void readStraSTX_Renishaw_STX()
        {
            velretorOpenFileDialog1.Filter = "STX files (*.stx)|*.stx|All files (*.*)|*.*";
            if (velretorOpenFileDialog1.ShowDialog() == DialogResult.OK && velretorOpenFileDialog1.FileName != "")
            {
                // i counts the lines read, for the error message.
                int i = 0;
                try
                {
                    List<double> positions = new List<double>();
                    List<double> errors = new List<double>();
                    string text;
                    using (StreamReader sr = new StreamReader(velretorOpenFileDialog1.FileName))
                    {
                        i += 2;
                        // The first two lines must hold HEADER:: and STX, in any letter case.
                        if (!sr.ReadLine().ToUpper().Contains("HEADER::") || !sr.ReadLine().ToUpper().Contains("STX"))
                            throw new ArgumentException(CalvoLio_Resource.Param_Err_RTLfile);
                        while ((text = sr.ReadLine()).IndexOf("Target-count:") < 0) i++;
                        // The target count follows the colon of the first line holding
                        // Target-count:. The targets come next, several to a line, until that many
                        // positions are read.
                        int count = Int32.Parse(text.Substring(text.IndexOf(":") + 1).Trim());
                        while (positions.Count < count)
                        {
                            i++;
                            foreach (string item in sr.ReadLine().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                                positions.Add(Convert.ToDouble(item, inNumFormat));
                        }
                        while ((text = sr.ReadLine()).IndexOf("Run Target Data:") < 0) i++;
                        // Each target line gives its error as its last space-separated field, in
                        // micrometres.
                        while (errors.Count < count)
                        {
                            i++;
                            text = sr.ReadLine().Trim();
                            errors.Add(Double.Parse(text.Substring(text.LastIndexOf(" ") + 1), inNumFormat));
                        }
                    }
                    // When the targets descend, the errors are reversed, so the first error
                    // belongs to the smallest position and to cell textStraSmall.
                    if (positions.Count > 1 && positions[0] > positions[1])
                        errors.Reverse();
                    int small = Convert.ToInt32(textStraSmall.Text);
                    SortedList temp = new SortedList();
                    for (int n = 0; n < errors.Count; n++)
                    {
                        // Micrometres become millimetres: 25 gives 0.025, and anything over 10 mm
                        // stops the read.
                        float value = (float)(errors[n] / 1000);
                        if (Math.Abs(value) > 10)
                            throw new ArgumentException("Compensation value >10mm");
                        // With overwriteExistVals the error replaces the cell; otherwise it is
                        // added to the value the cell shows, whether pending or saved.
                        temp.Add(small + n, overwriteExistVals ? value : value + cellValue(small + n));
                    }
                    // The values reach modList only after the whole file has been read.
                    for (int l = 0; l < temp.Count; l++)
                        modList[temp.GetKey(l)] = temp.GetByIndex(l);
                    saved = false;
                    dGrRelation();
                }
                catch (Exception ex)
                {
                    // The message gives the number of lines read and the exception text.
                    VELRETORMessageBox.Show(this, CalvoLio_Resource.Compen_ReadErr + i + "\n" + ex.Message);
                }
            }
        }
        #endregion
    }
}
