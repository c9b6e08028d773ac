/*
 * Reads and writes the compensation text files and handles several controls of the compensation
 * form. readStraTXT and readGraTXT walk a sectioned text format ([PARAM], a data section [STRA] or
 * [GRAD], then [END]) line by line with a small state machine, report progress through
 * compRef_MessagePBar and collect the rows in a SortedList. Afterwards they check the rows against
 * the axis parameters and copy them into the form fields, modList or straSy. saveGraTXT writes the
 * gradient file in the same format. The import and export menu commands pick the reader or writer
 * from the selected tabs and a file-type dialog. The other handlers keep the saved flag, the row
 * filters and the grid selection in step.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Collections;

using CalraDor;
using TelmeDor;

using MiriRel;

namespace CalvoLio
{
    /// <summary>
    /// Form_Compen
    /// </summary>
    public partial class Form_Compen : TouchForm
    {
        /// <summary>
        /// Stroke txt file read
        /// </summary>
        private void readStraTXT()
        {
            velretorOpenFileDialog1.Filter = "TXT files (*.txt)|*.txt|All files (*.*)|*.*";
            // A cancelled dialog or an empty file name reads nothing.
            if (velretorOpenFileDialog1.ShowDialog() == DialogResult.OK && velretorOpenFileDialog1.FileName != "")
            {
                int line = 0;
                try
                {
                    int p = 0;
                    int c = 0;
                    long pn = 0;
                    string sLine = "";
                    State state = State.Start;
                    // Start values come from the form; the [PARAM] section can replace them.
                    int movAx = Convert.ToInt32(comboMov.SelectedValue);
                    int movChan = Convert.ToInt32(comboChannel.SelectedValue);
                    int compChan = Convert.ToInt32(((DataRowView)bsStra.Current)[0]);
                    int compAx = Convert.ToInt32(comboComp.SelectedValue);
                    // An empty or non-numeric Small or Large box throws before the file is opened.
                    int small = Convert.ToInt32(textStraSmall.Text);
                    int large = Convert.ToInt32(textStraLarge.Text);
                    int n = 0;
                    // s1 becomes the step between positions, s0 holds the previous position and
                    // zero holds the cell index of position 0.
                    double s1 = 0;
                    double s0 = 0;
                    int zero = 0;
                    bool sY = checkSY.Checked;
                    bool btwDis = false;


                    // Keys are the cell index n in the normal mode or the position in SY mode; a
                    // second row with the same key makes Add throw, which ends in the read error.
                    SortedList temp = new SortedList();
                    using (FileStream fs = new FileStream(velretorOpenFileDialog1.FileName, FileMode.Open))
                    {
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            // Reading stops at the end of the stream or at [END]; anything after
                            // [END] is ignored.
                            while ((sr.Peek() >= 0) && (state != State.End))
                            {
                                // Progress is characters read against the file length in bytes, so
                                // it is only approximate; a 5000-byte file with 2500 characters
                                // read gives 50. The progress bar is updated only when the percent
                                // changes.
                                p = (int)(((double)pn / (double)fs.Length) * 100.0);
                                if (c != p) compRef_MessagePBar(p);
                                c = p;
                                sLine = sr.ReadLine();
                                pn += sLine.Length;
                                line++;
                                // Empty lines are skipped in every state.
                                if (sLine != "")
                                {
                                    if (sLine[0] == '[')
                                    {
                                        try
                                        {
                                            // A header is cut to its first 10 characters and
                                            // trimmed, so "[PARAM]   x" still matches; for a
                                            // shorter line such as "[END]" Remove throws and the
                                            // swallowed error leaves it whole. An unknown header
                                            // leaves the state unchanged.
                                            sLine = sLine.Remove(10, sLine.Length - 10);
                                            sLine = sLine.Trim();
                                        }
                                        catch { };
                                        switch (sLine)
                                        {
                                            case "[PARAM]":
                                                state = State.Par;
                                                break;
                                            case "[STRA]":
                                                state = State.Stra;
                                                // Cell numbering of the data rows starts at Small.
                                                n = small;
                                                break;
                                            case "[END]":
                                                // large becomes the last cell read: Small 0 with 5
                                                // data rows ends with n = 5 and large 4.
                                                if (state == State.Stra) large = n - 1;
                                                state = State.End;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (state)
                                        {
                                            case State.Par:
                                                // The key is the text before ':'; a line without ':'
                                                // makes Substring throw and ends the read. Unknown
                                                // keys are ignored.
                                                switch (sLine.Substring(0, sLine.IndexOf(':')))
                                                {
                                                    case "-Refpos1":
                                                        break;
                                                    case "-Stra SY":
                                                        // The text after ':' must be an integer, 0 for false
                                                        // and anything else for true.
                                                        sY = Convert.ToBoolean(Convert.ToInt32(sLine.Remove(0, sLine.IndexOf(':') + 1)));
                                                        break;
                                                    case "-Stra sm cn":
                                                        small = Convert.ToInt32(sLine.Remove(0, sLine.IndexOf(':') + 1));
                                                        break;
                                                    case "-Movax":
                                                        movAx = Convert.ToInt32(sLine.Remove(0, sLine.IndexOf(':') + 1));
                                                        break;
                                                    case "-Compax":
                                                        compAx = Convert.ToInt32(sLine.Remove(0, sLine.IndexOf(':') + 1));
                                                        break;
                                                    case "-Stra BD":
                                                        btwDis = Convert.ToBoolean(Convert.ToInt32(sLine.Remove(0, sLine.IndexOf(':') + 1)));
                                                        break;
                                                    case "-Stra DCM":
                                                        // Parsed only for the check: a non-integer value
                                                        // still ends the read.
                                                        Convert.ToBoolean(Convert.ToInt32(sLine.Remove(0, sLine.IndexOf(':') + 1)));
                                                        break;
                                                }
                                                break;
                                            case State.Stra:
                                                sLine = sLine.Trim();
                                                // The position is the text up to the first space or
                                                // control character; a row with only one token has
                                                // none and is rejected.
                                                int s = textsearch(sLine);
                                                if (s < 0)  // Error
                                                {
                                                    throw new ArgumentNullException();
                                                }
                                                double value0 = Convert.ToDouble(sLine.Substring(0, s), inNumFormat);

                                                if (!sY)
                                                {
                                                    // The second row fixes the spacing and the zero
                                                    // cell. Example: Small 0, positions -20 and then -10
                                                    // give s1 = 10 and zero = -(-20 / 10) + 0 = 2, so
                                                    // cell 2 is position 0.
                                                    if (n - small == 1)
                                                    {
                                                        s1 = System.Math.Abs(value0 - s0);
                                                        zero = -(int)(s0 / s1) + small;
                                                    }
                                                    else if ((n != small) && (System.Math.Abs(System.Math.Abs(value0 - s0) - s1) > CompenEpsilon))
                                                    {
                                                        throw new ArgumentNullException();
                                                    }
                                                }

                                                sLine = sLine.Remove(0, s);
                                                sLine = sLine.Trim();
                                                s = textsearch(sLine);
                                                float value1 = 0f;
                                                // With no third token textsearch gives -1 and the
                                                // whole rest is read as the value.
                                                if (s > 0)
                                                {
                                                    value1 = Convert.ToSingle(sLine.Substring(0, s), inNumFormat);
                                                }
                                                else
                                                {
                                                    value1 = Convert.ToSingle(sLine, inNumFormat);
                                                }
                                                // A value above 10 in magnitude rejects the whole
                                                // file.
                                                if (System.Math.Abs(value1) > 10.0f)
                                                {
                                                    throw new ArgumentNullException();
                                                }
                                                if (!sY)
                                                    temp.Add(n, value1);
                                                else
                                                    temp.Add(value0, value1);

                                                // The third token of a row is stored after the first
                                                // block at n + large - small + 1; with Small 0 and
                                                // Large 4, row 0 goes to key 5. large here is still
                                                // the value from before [END].
                                                if (btwDis && !sY)
                                                {
                                                    // Any error in the third token is swallowed and that
                                                    // value is skipped: a missing token (Remove with -1
                                                    // throws), a value above 10 or a duplicate key.
                                                    try
                                                    {
                                                        sLine = sLine.Remove(0, s);
                                                        sLine = sLine.Trim();
                                                        if (sLine.Length > 0)
                                                        {
                                                            value1 = Convert.ToSingle(sLine, inNumFormat);
                                                            if (System.Math.Abs(value1) > 10.0f)
                                                            {
                                                                throw new ArgumentNullException();
                                                            }
                                                            temp.Add(n + large - small + 1, value1);
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                // n moves to the next cell and s0 keeps this
                                                // position for the next spacing check.
                                                n++;
                                                s0 = value0;
                                                break;

                                        }
                                    }
                                }
                            }
                        }
                    }
                    // movAx counts from 1 here, 0 meaning no moving axis, so the parameter column
                    // is movAx - 1.
                    double interVal = (movAx > 0) ? (double)(pitchPar[1].values[movAx - 1]) : 0;

                    // Marked unsaved even if the checks below reject the data.
                    saved = false;
                    // Value process
                    try
                    {
                        // Filters are removed so Find searches every axis row; Find gives -1 for a
                        // missing one.
                        bsMovAx.RemoveFilter();
                        bsComAx.RemoveFilter();

                        // These checks throw exceptions whose Message the inner catch shows.
                        if (bsMovAx.Find("Idx", movAx) <  0)
                        {
                            throw (new ArgumentException("Mov Hiba"));
                        }
                        if (bsComAx.Find("Idx", compAx) <  0)
                        {
                            throw (new ArgumentException("Comp Hiba"));
                        }

                        // Only with a moving axis is the data applied; otherwise just the two
                        // check boxes are set.
                        if (movAx > 0)
                        {
                            bsComAx.Position = bsComAx.Find("Idx", compAx);
                            bsMovAx.Position = bsMovAx.Find("Idx", movAx);

                            // Ellenőrzés
                            if (!sY)
                            {
                                // The spacing in the file must equal the axis pitch interval
                                // exactly, with no epsilon.
                                if (s1 != (double)(pitchPar[1].values[movAx - 1]))
                                {
                                    throw (new ArgumentException("Interval hiba"));
                                }
                                // Example: pitch parameters 3 and 4 of 10 and 50 require large -
                                // small to be 40.
                                if ((large - small) != ((uint)pitchPar[4].values[movAx - 1] - (uint)pitchPar[3].values[movAx - 1]))
                                {
                                    throw(new ArgumentException("Cellaszám hiba"));
                                }
                                // The zero cell must sit as far above Small as pitch parameter 2
                                // sits above parameter 3.
                                if ((zero - small) != ((int)(pitchPar[2].values[movAx - 1]) - (int)(uint)(pitchPar[3].values[movAx - 1]))) 
                                {
                                    throw (new ArgumentException("Zero hiba"));
                                }

                                textStraSmall.Text = small.ToString();
                                textStraLarge.Text = large.ToString();
                                textStraInterVal.Text = s1.ToString(inNumFormat);
                                textStraZero.Text = zero.ToString();
                                for (int i = 0; i < temp.Count; i++)
                                {
                                    // Add throws ArgumentException for a key already present; the
                                    // catch then replaces the value under that key.
                                    try { modList.Add(temp.GetKey(i), temp.GetByIndex(i)); }
                                    catch (System.ArgumentException) { modList[temp.GetKey(i)] = temp.GetByIndex(i); };
                                }
                            }
                            else
                            {
                                // The current stroke row's id minus 1 picks a block of four straSy
                                // rows: id 1 gives rows 0 to 3, id 2 rows 4 to 7, id 3 rows 8 to
                                // 11.
                                int n1 = Convert.ToInt32(((DataRowView)bsStra.Current)[0]) - 1;
                                if (n1 == 1) n1 = 4;
                                else if (n1 == 2) n1 = 8;
                                // Takes the first four rows in ascending position; with fewer than
                                // four GetKey throws and the inner catch shows its message.
                                for (int i = 0; i < 4; i++)
                                {
                                    straSy[i + n1, 0] = Convert.ToDouble(temp.GetKey(i));
                                    straSy[i + n1, 1] = Convert.ToDouble(temp.GetByIndex(i), inNumFormat);
                                }
                            }
                        }
                        // The file's SY and BD flags go to the check boxes whatever the earlier
                        // branch did.
                        checkSY.Checked = sY;
                        checkBDC.Checked = btwDis;
                        // Refreshes the fields from the current stroke row, then the grid.
                        bsStra_PositionChanged(bsStra, new EventArgs());
                        dGrRelation();
                    }
                    catch (Exception ex)
                    {
                        // Errors of the checks and the copy are shown by their message; parse
                        // errors in the file reach the outer catch with the line number.
                        VELRETORMessageBox.Show(this, ex.Message);
                    }
                }
                catch
                {
                    VELRETORMessageBox.Show(this, CalvoLio_Resource.Compen_ReadErr + line);
                }
            }
        }
        /// <summary>
        /// Save gradient ini file
        /// </summary>
        private void saveGraTXT()
        {
            if (velretorSaveFileDialog1.ShowDialog() == DialogResult.OK && velretorSaveFileDialog1.FileName != "")
            {
                try
                {
                    // comboAxis gives a 0-based axis index, hence the + 1 in the header line.
                    int movAx = Convert.ToInt32(comboAxis.SelectedValue);
                    bool isExsist = new FileInfo(velretorSaveFileDialog1.FileName).Exists;
                    // An existing file is not overwritten while NCAccessProtect[0] is set; a new
                    // file can still be written.
                    if (isExsist && AlnoTo.Common.State.NCAccessProtect[0])
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }

                    using (StreamWriter sw = new StreamWriter(new FileStream(velretorSaveFileDialog1.FileName, FileMode.Create)))
                    {
                        // The header line is skipped by readGraTXT because it comes before any
                        // section.
                        sw.WriteLine("A" + (movAx + 1) + "-" + AlnoTo.Parameters.Params.Axis[movAx].Name + " Gradiens Compensation");
                        sw.WriteLine("[PARAM]");
                        // readGraTXT accepts -Refpos1 but ignores its value.
                        if (movAx > 0) // If the compensated axis is linear axis
                            sw.WriteLine("-Refpos1: " + refpos[movAx].ToString(inNumFormat));      // Csak a lineáris tengelyekhez
                        // The bit mask of the gradient check boxes; readGraTXT reads it back into
                        // contr.
                        sw.WriteLine("-Comp contr: " + checkVal(0));    // CALC
                        sw.WriteLine("[GRAD]");

                        if (movAx >= 0)  // If the compensated axis is linear or rotary axis
                        {
                            double pos = 0;
                            // Progress advances in fixed steps of 15, 36, 57, 78 and 100 for the
                            // four rows.
                            compRef_MessagePBar(15);
                            // Each row is the position with AxIncrement decimals padded to 20
                            // characters, then the value text as typed and a space; AxIncrement 3
                            // and 12.5 give "12.500" followed by padding. A position that does not
                            // parse ends in the save error, and the rows already written stay in
                            // the file.
                            pos = Convert.ToDouble(TextGraPosA.Text, inNumFormat);  // CGPITCH POS1
                            string line = pos.ToString("F" + AlnoTo.Parameters.Params.AxIncrement[movAx], inNumFormat) + " ";
                            line = line.PadRight(20, ' ');  // CGPITCH VAL1
                            line += TextGraValA.Text;
                            line += " ";
                            sw.WriteLine(line);

                            compRef_MessagePBar(36);
                            pos = Convert.ToDouble(TextGraPosB.Text, inNumFormat);  // CGPITCH POS2
                            line = pos.ToString("F" + AlnoTo.Parameters.Params.AxIncrement[movAx], inNumFormat) + " ";
                            line = line.PadRight(20, ' ');  // CGPITCH VAL2
                            line += TextGraValB.Text;
                            line += " ";
                            sw.WriteLine(line);

                            compRef_MessagePBar(57);
                            pos = Convert.ToDouble(TextGraPosC.Text, inNumFormat);  // CGPITCH POS3
                            line = pos.ToString("F" + AlnoTo.Parameters.Params.AxIncrement[movAx], inNumFormat) + " ";
                            line = line.PadRight(20, ' ');  // CGPITCH VAL3
                            line += TextGraValC.Text;
                            line += " ";
                            sw.WriteLine(line);

                            compRef_MessagePBar(78);
                            pos = Convert.ToDouble(TextGraPosD.Text, inNumFormat);  // CGPITCH POS4
                            line = pos.ToString("F" + AlnoTo.Parameters.Params.AxIncrement[movAx], inNumFormat) + " ";
                            line = line.PadRight(20, ' ');  // CGPITCH VAL4
                            line += TextGraValD.Text;
                            line += " ";
                            sw.WriteLine(line);
                        }

                        compRef_MessagePBar(100);
                        sw.WriteLine("[END]");
                    }
                    // Reports the written file together with whether it existed before.
                    VELRETOREventClass.EventFileModifiedFire(velretorSaveFileDialog1.FileName, isExsist);
                }
                catch
                {
                    VELRETORMessageBox.Show(this, CalvoLio_Resource.Compen_SaveErr);
                }
            }
        }
        /// <summary>
        /// Read graient ini file
        /// </summary>
        private void readGraTXT()
        {
            if (velretorOpenFileDialog1.ShowDialog() == DialogResult.OK && velretorOpenFileDialog1.FileName != "")
            {
                // As in readStraTXT, the count lets the error message name the failing line.
                int line = 0;
                try
                {
                    int p = 0;
                    int c = 0;
                    long pn = 0;
                    string sLine = "";
                    // Starts with the current check box mask so a file without "-Comp contr" keeps
                    // it.
                    byte contr = checkVal(0);
                    State state = State.Start;
                    int movAx = Convert.ToInt32(comboAxis.SelectedValue);
                    SortedList temp = new SortedList();
                    using (FileStream fs = new FileStream(velretorOpenFileDialog1.FileName, FileMode.Open))
                    {
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            // Same loop, progress and header handling as in readStraTXT, with
                            // [GRAD] as the data section.
                            while ((sr.Peek() >= 0) && (state != State.End))
                            {
                                p = (int)(((double)pn / (double)fs.Length) * 100.0);
                                if (c != p) compRef_MessagePBar(p);
                                c = p;
                                sLine = sr.ReadLine();
                                pn += sLine.Length;
                                line++;
                                if (sLine != "")
                                {
                                    if (sLine[0] == '[')
                                    {
                                        try
                                        {
                                            sLine = sLine.Remove(10, sLine.Length - 10);
                                            sLine = sLine.Trim();
                                        }
                                        catch { };
                                        switch (sLine)
                                        {
                                            case "[PARAM]":
                                                state = State.Par;
                                                break;
                                            case "[GRAD]":
                                                state = State.Grad;
                                                break;
                                            case "[END]":
                                                state = State.End;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (state)
                                        {
                                            case State.Par:
                                                switch (sLine.Substring(0, sLine.IndexOf(':')))
                                                {
                                                    case "-Refpos1":
                                                        break;
                                                    case "-Comp contr":
                                                        // The value after ':' must fit a byte.
                                                        contr = Convert.ToByte(sLine.Remove(0, sLine.IndexOf(':') + 1));
                                                        break;
                                                }
                                                break;
                                            case State.Grad:
                                                sLine = sLine.Trim();
                                                // A row needs a position token followed by a
                                                // separator; single-token rows end the read.
                                                int s = textsearch(sLine);
                                                if (s < 0)  // Error
                                                {
                                                    throw new ArgumentNullException();
                                                }
                                                double pos0 = Convert.ToDouble(sLine.Substring(0, s), inNumFormat);

                                                sLine = sLine.Remove(0, s);
                                                sLine = sLine.Trim();
                                                // All the rest must parse as one float, so a row
                                                // with a third token is rejected.
                                                float value0 = Convert.ToSingle(sLine, inNumFormat);
                                                if (System.Math.Abs(value0) > 10.0f)
                                                {
                                                    throw new ArgumentNullException();
                                                }
                                                // Keyed by position, so the rows come out sorted; a
                                                // repeated position makes Add throw and ends the
                                                // read.
                                                temp.Add(pos0, value0);
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    saved = false;

                    // Value process
                    try
                    {
                        if (movAx >= 0)
                        {
                            // The four smallest positions go to A to D in ascending order. With
                            // only three rows, A to C are filled before GetKey throws, and the
                            // check boxes are not set.
                            TextGraPosA.Text = ((double)temp.GetKey(0)).ToString(inNumFormat);
                            TextGraValA.Text = ((float)temp.GetByIndex(0)).ToString(inNumFormat);
                            TextGraPosB.Text = ((double)temp.GetKey(1)).ToString(inNumFormat);
                            TextGraValB.Text = ((float)temp.GetByIndex(1)).ToString(inNumFormat);
                            TextGraPosC.Text = ((double)temp.GetKey(2)).ToString(inNumFormat);
                            TextGraValC.Text = ((float)temp.GetByIndex(2)).ToString(inNumFormat);
                            TextGraPosD.Text = ((double)temp.GetKey(3)).ToString(inNumFormat);
                            TextGraValD.Text = ((float)temp.GetByIndex(3)).ToString(inNumFormat);
                        // Bit 0, 1 and 2 of contr match the mask checkVal(0) builds.
                        checkGraEGC.Checked = ((contr & 1) > 0);
                        checkGraGCY.Checked = ((contr & 2) > 0);
                        checkGraGTB.Checked = ((contr & 4) > 0);
                    }
                        // Runs whenever the copy succeeds, also when movAx is negative.
                        dGrRelation();
                }
                catch (Exception ex)
                {
                    VELRETORMessageBox.Show(this, ex.Message);
                }
            }
                catch
                {
                    VELRETORMessageBox.Show(this, CalvoLio_Resource.Compen_ReadErr + line);
                }
            }
        }
        /// <summary>
        /// When the string (txt) first sign does not text returns the index, 
        /// otherwise -1
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        private int textsearch(string txt)
        {
            int i;

            for (i = 0; i < txt.Length; i++)
            {
                // Tab counts as a control character and space as a separator; "12.5 0.3" gives 4,
                // "12.5" gives -1.
                if (char.IsControl(txt, i) || char.IsSeparator(txt, i)) return i;
            }
            return -1;
        }
        /// <summary>
        /// checkVal
        /// </summary>
        /// <param name="chkGroup"></param>
        /// <returns></returns>
        private byte checkVal(byte chkGroup)
        {
            // Each group builds its own bit mask; any group other than 0, 1 or 2 gives 0.
            byte result = 0;
            if (chkGroup == 1)
            {
                // Group 1: EPC 1, BDC 2, CYC 4, ESC 8, so EPC and CYC together give 5.
                if (checkEPC.Checked) result = 1;
                if (checkBDC.Checked) result += 2;
                if (checkCYC.Checked) result += 4; 
                if (checkESC.Checked) result += 8;
            }
            else if (chkGroup == 0)
            {
                if (checkGraEGC.Checked) result = 1;
                if (checkGraGCY.Checked) result += 2;
                if (checkGraGTB.Checked) result += 4;    // WB3
            }
            else if (chkGroup == 2)
            {
                if (checkSY.Checked) result = 1; 
            }
            return result;
        }
        /// <summary>
        /// menu_Import_Command
        /// </summary>
        private void menu_Import_Command()
        {
            // The stroke tab offers its own list of file types: type 0 is the text reader, type 1
            // the second stroke reader.
            if (tabMain.SelectedIndex == 1)    // Stroke
            {
                using (Form_FileFormChoice c = new Form_FileFormChoice(1))
                {
                    c.ShowDialog();
                    if (c.DialogResult == DialogResult.OK)
                    {
                        int fileForm = c.SelectedFileType;
                        // The overwrite choice is stored before the reader runs.
                        overwriteExistVals = c.Overwrite;
                        switch (fileForm)
                        {
                            case 0:
                                readStraTXT();
                                break;
                            case 1:
                                readStraSTX_Renishaw_STX();
                                break;
                        }
                    }
                }
            }
            else
            {
                using (Form_FileFormChoice c = new Form_FileFormChoice(0))
                {
                    c.ShowDialog();
                    if (c.DialogResult == DialogResult.OK)
                    {
                        int fileForm = c.SelectedFileType;
                        overwriteExistVals = c.Overwrite;
                        switch (fileForm)
                        {
                            case 0:
                                {
                                    // While a text file is read the progress bar shows and the
                                    // tabs, grid and axis box are disabled.
                                    panelBar.Visible = true;
                                    tabControl1.Enabled = false;
                                    panelGrid.Enabled = false;
                                    comboAxis.Enabled = false;
                                    Cursor.Current = Cursors.WaitCursor;
                                    if (tabMain.SelectedIndex == 0)
                                    {
                                        // Sub-tabs 0 and 1 hold pitch data and the others the
                                        // gradient.
                                        if (tabControl1.SelectedIndex < 2) readPitchTXT();
                                        else readGraTXT();
                                    }
                                    if (tabMain.SelectedIndex == 1) readStraTXT();

                                    panelBar.Visible = false;
                                    tabControl1.Enabled = true;
                                    panelGrid.Enabled = true;
                                    comboAxis.Enabled = true;
                                    Cursor.Current = Cursors.Default;
                                }
                                break;
                            case 1:
                                // Types 1 to 4 are read only on the first sub-tab of the first
                                // main tab; elsewhere nothing happens.
                                if (tabMain.SelectedIndex == 0 && tabControl1.SelectedIndex == 0)
                                    readPitchTXT_NCTLASER2();
                                break;
                            case 2:
                                if (tabMain.SelectedIndex == 0 && tabControl1.SelectedIndex == 0)
                                    readPitchTXT_Renishaw_CSV();
                                break;
                            case 3:
                                if (tabMain.SelectedIndex == 0 && tabControl1.SelectedIndex == 0)
                                    readPitchTXT_Renishaw_RTL(false);
                                break;
                            case 4:
                                if (tabMain.SelectedIndex == 0 && tabControl1.SelectedIndex == 0)
                                    readPitchTXT_Renishaw_RTL(true);
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// menu_Export_Command
        /// </summary>
        private void menu_Export_Command()
        {
            // Disables the same controls as the import for the time of the write.
            panelBar.Visible = true;
            tabControl1.Enabled = false;
            panelGrid.Enabled = false;
            comboAxis.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            if (tabMain.SelectedIndex == 0)
            {
                // Pitch is written from sub-tabs 0 and 1, the gradient from the others; the stroke
                // tab writes stroke data.
                if (tabControl1.SelectedIndex < 2) savePitchTXT();
                else saveGraTXT();
            }
            if (tabMain.SelectedIndex == 1) saveStraTXT();

            panelBar.Visible = false;
            tabControl1.Enabled = true;
            panelGrid.Enabled = true;
            comboAxis.Enabled = true;
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// checkRefPos_CheckStateChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkRefPos_CheckStateChanged(object sender, System.EventArgs e)
        {
            dGrRelation();
        }
        /// <summary>
        /// Form_Compen_Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Compen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Active is cleared when the form starts closing.
            Active = false;
        }
        /// <summary>
        /// DisposeAll
        /// </summary>
        protected override void DisposeAll()
        {
            // Binding sources are disposed, handlers detached and lists cleared before the
            // references are dropped, and the base class runs last.
            if (bs != null) bs.Dispose();
            bs = null;
            if (bsMovAx != null) bsMovAx.Dispose();
            bsMovAx = null;
            if (bsComAx != null) bsComAx.Dispose();
            bsComAx = null;
            if (bsStra != null)
            {
                // Removing a new delegate instance works because delegates with the same target
                // and method compare equal.
                bsStra.PositionChanged -= new EventHandler(bsStra_PositionChanged);
                bsStra.Dispose();
            }
            bsStra = null;
            if (modList != null) modList.Clear();
            modList = null;
            if (dlist != null) dlist.Clear();
            dlist = null;
            if (compRef != null) compRef.MessagePBar -= new Compensation.PBar(compRef_MessagePBar);
            compRef = null;

            pitchPar = null;        // Csak ideiglenes
            straPar = null;
            gradPar = null;
            refpos = null;
            limitPar = null;

            base.DisposeAll();
        }
        /// <summary>
        /// OnActivated
        /// </summary>
        /// <param name="e"></param>
        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);
        }
        /// <summary>
        /// OnDeactivate
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDeactivate(System.EventArgs e)
        {
            base.OnDeactivate(e);
        }
        /// <summary>
        /// OnClosing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // An unsaved form asks first; Yes saves, and a failed save cancels the close and
            // returns before any binding is cleared.
            if (!saved)
            {
                if (VELRETORMessageBox.Show(this, CalvoLio_Resource.Question_Save, "Compensation Save",
                    VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                {
                    if (!save_Click(true))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else saved = true;
            }
            // Bindings and event handlers are detached before the base closing runs.
            textStraSmall.DataBindings.Clear();
            textVal.DataBindings.Clear();
            if (bsStra != null) bsStra.PositionChanged -= new EventHandler(bsStra_PositionChanged);
            if (compRef != null) compRef.MessagePBar -= new Compensation.PBar(compRef_MessagePBar);

            base.OnClosing(e);
        }
        /// <summary>
        /// tabMain_SelectedIndexChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabMain_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Switching tabs with unsaved changes asks to save; answering No drops them by
                // marking the form saved.
                if (!saved) // If the some sub table param changed
                {
                    if (VELRETORMessageBox.Show(this, CalvoLio_Resource.Question_Save, "Save",
                         VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                    {
                        save_Click(true);
                    }
                    else saved = true;
                }
                // Form módosítása a tabpagefuggvényében
                actTabMain = tabMain.SelectedIndex;
                if (saved) modList = new SortedList();   // a failed save keeps the changed cells waiting
                dataRelations();
                // Saved again only when no changed cell is left, so a failed save keeps the form
                // unsaved.
                saved = modList.Count == 0;
                if (tabMain.SelectedIndex == 1)     // Stroke
                {
                    // The stroke tab recomputes Large, Zero and interval from the moving axis.
                    textStraSet();
                }
                dGrRelation();
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(this, ex.Message);
            }
        }
        /// <summary>
        /// comboComp_SelectedValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboComp_SelectedValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                // While currChange is false the compensating axis goes into columns 4 (value) and
                // 2 (text) of the current stroke row; errors such as a missing row are swallowed.
                if (!currChange)
                {
                    ((DataRowView)bsStra.Current)[4] = Convert.ToUInt32(comboComp.SelectedValue);
                    ((DataRowView)bsStra.Current)[2] = comboComp.Text;
                    grAxis.Invalidate();
                }
            }
            catch { };
        }
        /// <summary>
        /// comboMov_SelectedValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboMov_SelectedValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (!currChange)
                {
                    // The moving axis goes into columns 3 and 1 of the current stroke row.
                    uint comboMovSelectedValue = Convert.ToUInt32(comboMov.SelectedValue);
                    ((DataRowView)bsStra.Current)[3] = comboMovSelectedValue;
                    ((DataRowView)bsStra.Current)[1] = comboMov.Text;
                    try
                    {
                        if (comboMovSelectedValue > 0)
                        {
                            // The compensating list hides the moving axis: moving axis 2 sets the
                            // filter "NOT Idx = 2"; 0 shows every axis.
                            bsComAx.Filter = "NOT Idx = " + comboMovSelectedValue;
                        }
                        else
                        {
                            bsComAx.RemoveFilter();
                        }
                    }
                    catch { };
                    grAxis.Invalidate();
                }
                // Runs even while currChange is true.
                textStraSet();
            }
            catch { };
        }
        /// <summary>
        /// textStraSet
        /// </summary>
        private void textStraSet()
        {
            // Without a selected moving axis nothing is updated, not even the grid.
            if (comboMov == null || comboMov.SelectedValue == null) return;
            // SelectedValue counts from 1; movAx becomes the 0-based parameter column, -1 for no
            // axis.
            int movAx = (int)comboMov.SelectedValue - 1;
            if (movAx >= 0 && textStraSmall.Text != "")
            {
                // Large and Zero follow Small by the pitch parameter distances: Small 5 with
                // parameters 3, 4 and 2 of 10, 50 and 30 gives Large 45 and Zero 25; readStraTXT
                // checks the same relations.
                int bigdiff = Convert.ToInt32(pitchPar[4].GetVal(movAx)) - Convert.ToInt32(pitchPar[3].GetVal(movAx));
                int zerodiff = Convert.ToInt32(pitchPar[2].GetVal(movAx)) - Convert.ToInt32(pitchPar[3].GetVal(movAx));
                textStraLarge.Text = (Convert.ToInt32(textStraSmall.Text) + bigdiff).ToString();
                textStraZero.Text = (Convert.ToInt32(textStraSmall.Text) + zerodiff).ToString();
                textStraInterVal.Text = (pitchPar[1].GetVal(movAx));
            }
            else
            {
                // With no axis or an empty Small the derived fields are cleared.
                textStraLarge.Text = "";
                textStraZero.Text = "";
                textStraInterVal.Text = "";
            }
            dGrRelation();
        }
        /// <summary>
        /// textStraSmall_Validating
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textStraSmall_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            NumericTextBox txbox = (NumericTextBox)sender;
            if (txbox.Modified)
            {
                try
                {
                    // The straPar entry is the current row id + 12, so row 1 uses entry 13.
                    straPar[Convert.ToInt32(((DataRowView)bsStra.Current)[0]) + 12].CheckValue(txbox.Text);
                    txbox.BackColor = System.Drawing.SystemColors.Window;
                    txbox.Modified = false;
                    saved = false;
                    textStraSet();
                    dGrRelation();
                }
                catch
                {
                    txbox.BackColor = System.Drawing.Color.Yellow;
                    // A bad value marks the box yellow and, while Opened, keeps the focus there.
                    if (Opened) e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// dGr_CurrentCellChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dGr_CurrentCellChanged(object sender, System.EventArgs e)
        {
            DataGrid aGrId = (DataGrid)sender;
            // Selects the whole row of the current cell.
            if (aGrId.CurrentRowIndex >= 0) aGrId.Select(aGrId.CurrentRowIndex);
        }
        /// <summary>
        /// dGr_GotFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dGr_GotFocus(object sender, EventArgs e)
        {
            DataGrid aGrId = (DataGrid)sender;
            // A focused grid uses the active caption colours for its selection.
            aGrId.SelectionBackColor = SystemColors.ActiveCaption;
            aGrId.SelectionForeColor = SystemColors.ActiveCaptionText;
        }
        /// <summary>
        /// dGr_LostFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dGr_LostFocus(object sender, EventArgs e)
        {
            DataGrid aGrId = (DataGrid)sender;
            if (aGrId.CurrentRowIndex >= 0)
            {
                // The row is selected again so it stays highlighted in the inactive colours.
                aGrId.Select(aGrId.CurrentRowIndex);
                aGrId.SelectionBackColor = SystemColors.InactiveCaption;
                aGrId.SelectionForeColor = SystemColors.InactiveCaptionText;
            }
        }
        /// <summary>
        /// checkSY_CheckStateChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkSY_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (checkSY.Checked)   	// Simplified backlash 
            {
                // The simplified mode shows only the rows whose Id is below 4 and the simplified
                // panel.
                bsStra.Filter = "Id < 4";
                panelStraNorm.Visible = false;
                panelStraSimp.Visible = true;
            }
            else
            {
                bsStra.RemoveFilter();
                panelStraNorm.Visible = true;
                panelStraSimp.Visible = false;
            }
            // While currChange is false the grid is redrawn, the current row reselected and the
            // fields refreshed from it.
            if (!currChange)
            {
                dGrRelation();
                grAxis.Select(grAxis.CurrentRowIndex);
                bsStra_PositionChanged(bsStra, EventArgs.Empty);
            }
        }
        /// <summary>
        /// textStraPosA_Validating
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textStraPosA_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            NumericTextBox txbox = (NumericTextBox)sender;
            try
            {
                if (txbox.Modified)
                {
                    // The row id maps to the straSy block exactly as in readStraTXT: id 2 gives 4.
                    int adr0 = Convert.ToInt32(((DataRowView)bsStra.Current)[0]) - 1;
                    if (adr0 == 1) adr0 = 4;
                    else if (adr0 == 2) adr0 = 8;
                    // Tag selects the parameter: tags below 23 are the positions, the others the
                    // values.
                    int tagval = Convert.ToInt32(txbox.Tag);
                    straPar[adr0 + tagval].CheckValue(txbox.Text);
                    if (tagval < 23) // Backlash positions (SY=19-22)
                    {
                        // After the parameter check all four positions must stand in ascending
                        // order, A ≤ B ≤ C ≤ D, or the box turns yellow.
                        if (Convert.ToDouble(textStraPosA.Text, inNumFormat) > Convert.ToDouble(textStraPosB.Text, inNumFormat) ||
                            Convert.ToDouble(textStraPosB.Text, inNumFormat) > Convert.ToDouble(textStraPosC.Text, inNumFormat) ||
                            Convert.ToDouble(textStraPosC.Text, inNumFormat) > Convert.ToDouble(textStraPosD.Text, inNumFormat))
                        {
                            throw new ArgumentException(CalvoLio_Resource.Compen_PosErr);
                        }
                        // The straSy row is the block start plus the position within it: id 2 with
                        // tag 20 writes straSy[5, 0].
                        straSy[adr0 + tagval - 19, 0] = Convert.ToDouble(txbox.Text, inNumFormat);
                    }
                    else  // Values (SY=31-34)
                    {
                        // Values use the same row layout in column 1: id 2 with tag 32 writes
                        // straSy[5, 1].
                        straSy[adr0 + tagval - 31, 1] = Convert.ToDouble(txbox.Text, inNumFormat);
                    }
                    saved = false;
                    txbox.Modified = false;
                    txbox.BackColor = System.Drawing.SystemColors.Window;
                    dGrRelation();
                }
            }
            catch
            {
                txbox.BackColor = System.Drawing.Color.Yellow;
                if (Opened) e.Cancel = true;
            }
        }
        /// <summary>
        /// textStraPosA_KeyPress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textStraPosA_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')	// ENTER
            {
                // Enter runs the validation at once and is not passed on.
                textStraPosA_Validating(sender, new System.ComponentModel.CancelEventArgs());
                e.Handled = true;
            }
        }
    }
}
