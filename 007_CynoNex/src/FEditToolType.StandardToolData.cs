/*
 * Turns a dash-separated tool code into values for the tool editor's fields, and keeps the lathe
 * and mill value boxes, their sum labels and the tool picture in step as values are edited.
 * StandardToolDataText removes spaces and upper-cases the code, then reads fixed character
 * positions. It picks the mill decoding when tab 1 is selected and the lathe decoding otherwise,
 * and writes the results into text boxes and combo boxes. textLatheAll_TextChanged compares its
 * sender against each box, parses the text into the shared dAct fields, refreshes the sum labels
 * and recomputes the diameter box. comboLathe_GotFocus and ResetColorValues set every highlight
 * colour back to black and repaint the picture box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CynoNex
{
    public partial class FEditToolType : CalraDor.TouchRealForm
    {
        /// <summary>
        /// Reads positions of the first dash segment (and, for lathe codes, the second) to set
        /// subtype, angle, sizes, corner radius and hand. Any exception from indexing, Substring or
        /// parsing is shown in a message box, and the fields already set stay as they are.
        /// </summary>
        private void StandardToolDataText(string infotext)
        {
            try
            {
                // Spaces are removed before any position is read, so a code typed with spaces
                // keeps the same character offsets. Upper-casing below lets lower-case codes match
                // the letter cases.
                infotext = infotext.Replace(" ", "");
                if (tabcontrolMain.SelectedIndex == 1) // Mill
                {
                    string codePart;
                    int insertSize;
                    bool bButton = false;
                    // Split always returns at least one element, so sArr[0] exists even when the
                    // code has no dash.
                    string[] sArr = infotext.ToUpper().Split(new char[] { '-' });
                    // The mill decoding reads positions 0 to 9 of the first segment, so a segment
                    // shorter than 10 characters returns before any field is changed.
                    if(sArr.Length == 0 || sArr[0].Length <= 0 || sArr[0].Length < 10  ) { return; }
                    // Type index 0 is replaced by 1 before the subtype is set.
                    if (comboTypeT.SelectedIndex == 0) { comboTypeT.SelectedIndex = 1; }
                    // The cases below select subtype indices up to 25, so a subtype list with
                    // fewer than 26 items returns here rather than throwing on SelectedIndex.
                    if (comboSubtype.Items.Count < 26) { return; }
                    // The first letter picks the subtype (10 to 25) and the angle text. Letters
                    // with no case select subtype 9 and leave the angle box unchanged. For example
                    // "A..." gives subtype 10 and angle "85", and "H..." gives subtype 15 with the
                    // angle box cleared.
                    switch (sArr[0][0])
                    {
                        case 'A': // Spotting Drill 120deg
                            comboSubtype.SelectedIndex = 10; // Spotting 120
                            textTAngle.Text = "85";
                            break;
                        case 'B': // Spotting Drill 90deg
                            comboSubtype.SelectedIndex = 11; // Spotting 90
                            textTAngle.Text = "82"; // seems strange but this get right value
                            break;
                        case 'C': // Spotting Drill 60deg
                            comboSubtype.SelectedIndex = 12; // Spotting 60
                            textTAngle.Text = "80";
                            break;
                        case 'D': // Spotting Drill 70deg
                            comboSubtype.SelectedIndex = 13; // Spotting 70
                            textTAngle.Text = "55";
                            break;
                        case 'E': // Stepped Drill 60deg
                            comboSubtype.SelectedIndex = 14;
                            textTAngle.Text = "75";
                            break;
                        case 'H': // Multi Diameter Drill 60deg
                            comboSubtype.SelectedIndex = 15;
                            textTAngle.Text = "";
                            break;
                        case 'K': // Tap 60deg
                            comboSubtype.SelectedIndex = 16;
                            textTAngle.Text = "55";
                            break;
                        case 'L': // Ball Nose End Mill (for Finishing) Flat10deg
                            comboSubtype.SelectedIndex = 17;
                            textTAngle.Text = "";
                            break;
                        case 'M': // Casting Drill 20deg
                            comboSubtype.SelectedIndex = 18;
                            textTAngle.Text = "86";
                            break;
                        case 'O': // Center Drill 60deg
                            comboSubtype.SelectedIndex = 19;
                            textTAngle.Text = "";
                            break;
                        case 'P': // Drill 140deg
                            comboSubtype.SelectedIndex = 20;
                            textTAngle.Text = "";
                            break;
                        case 'R': // Flat End Mill Orbital Drilling
                            comboSubtype.SelectedIndex = 21;
                            textTAngle.Text = "";
                            break;
                        case 'S': // Cylindrical End Mill/Slot Drill
                            comboSubtype.SelectedIndex = 22;
                            textTAngle.Text = "";
                            break;
                        case 'T': // Ball Nose End Mill (for Rough)
                            comboSubtype.SelectedIndex = 23;
                            textTAngle.Text = "";
                            break;
                        case 'V': // V-Groover
                            comboSubtype.SelectedIndex = 24;
                            textTAngle.Text = "35";
                            break;
                        case 'W': // Spotting Drill (R) 120deg
                            comboSubtype.SelectedIndex = 25;
                            textTAngle.Text = "80";
                            break;
                        default: // Default to your Defined Tool
                            comboSubtype.SelectedIndex = 9;
                            break;
                    }
                    switch (sArr[0][1]) // Type
                    {
                        case 'A':
                            break;
                        case 'B':  // Length Compensation must be there to automatically TP toollength
                            break;
                        case 'C':
                            break;
                        case 'D':
                            break;
                        case 'E':
                            break;
                        case 'F':
                            break;
                        case 'G':
                            break;
                        case 'H':  // Roughing Cutter
                            break;
                        case 'I':  // Varoableter without animation
                            break;
                        case 'J':  // Reamer
                            break;
                        case 'K':  // Height Cutter
                            break;
                        case 'L':  // Handle
                            break;
                        case 'M':  // Nipple Hole Cutter
                            break;
                        case 'N':  // Nipple
                            break;
                        case 'O':  // Shank End
                            break;
                        case 'P':  // Advanced Geometry (for Variotool etc.)
                            break;
                    }

                    // CutWidth
                    // Leftboundary not used
                    codePart = sArr[0][4].ToString() + sArr[0][5].ToString();
                    // A pair that is not a number makes Convert throw. The empty catch keeps
                    // insertSize at 0, so "X5" writes "0" to the width and length boxes instead of
                    // stopping the decoding.
                    insertSize = 0;
                    try { insertSize = Convert.ToInt32(codePart); } catch { }
                    textTwidth.Text = insertSize.ToString();

                    // The same two-digit value also goes into the length box, so width and length
                    // start out equal.
                    textTlength.Text = insertSize.ToString();

                    // CutLength
                    codePart = sArr[0][6].ToString() + sArr[0][7].ToString();
                    // Position 6 decides how position 7 is read. A '0' (bButton) maps digits 1 to
                    // 9 to fixed millimetre values. A 'T' changes only digits 1 and 3. Any other
                    // pair is kept as its two raw characters, e.g. "12" stays "12".
                    bButton = (sArr[0][6] == '0');

                    // Worked cases: "03" gives "3.18" and "T3" gives "3.97" when GetMMorInchinput
                    // returns true. Otherwise the same figure is divided by 25.4 and formatted
                    // with FormatString, e.g. 3.18 / 25.4 is about 0.125. A digit with no matching
                    // prefix leaves the raw pair unchanged.
                    switch (sArr[0][7])
                    {
                        case '1':
                            if (bButton)
                            {
                                if (GetMMorInchinput()) codePart = "1.59";
                                else codePart = String.Format(FormatString, 1.59 / 25.4);
                            }
                            else if (sArr[0][6] == 'T')
                            {
                                if (GetMMorInchinput()) codePart = "1.98";
                                else codePart = String.Format(FormatString, 1.98 / 25.4);
                            }
                            break;
                        case '2':
                            if (bButton)
                            {
                                if (GetMMorInchinput()) codePart = "2.38";
                                else codePart = String.Format(FormatString, 2.38 / 25.4);
                            }
                            break;
                        case '3':
                            if (bButton)
                            {
                                if (GetMMorInchinput()) codePart = "3.18";
                                else codePart = String.Format(FormatString, 3.18 / 25.4);
                            }
                            else if (sArr[0][6] == 'T')
                            {
                                if (GetMMorInchinput()) codePart = "3.97";
                                else codePart = String.Format(FormatString, 3.97 / 25.4);
                            }
                            break;
                        case '4':
                            if (bButton)
                            {
                                if (GetMMorInchinput()) codePart = "4.76";
                                else codePart = String.Format(FormatString, 4.76 / 25.4);
                            }
                            break;
                        case '5':
                            if (bButton)
                            {
                                if (GetMMorInchinput()) codePart = "5.56";
                                else codePart = String.Format(FormatString, 5.56 / 25.4);
                            }
                            break;
                        case '6':
                            if (bButton)
                            {
                                if (GetMMorInchinput()) codePart = "6.35";
                                else codePart = String.Format(FormatString, 6.35 / 25.4);
                            }
                            break;
                        case '7':
                            if (bButton)
                            {
                                if (GetMMorInchinput()) codePart = "7.94";
                                else codePart = String.Format(FormatString, 7.94 / 25.4);
                            }
                            break;
                        case '8':
                            if (bButton)
                            {
                                if (GetMMorInchinput()) codePart = "8.00";
                                else codePart = String.Format(FormatString, 8.0 / 25.4);
                            }
                            break;
                        case '9':
                            if (bButton)
                            {
                                if (GetMMorInchinput()) codePart = "9.52";
                                else codePart = String.Format(FormatString, 9.52 / 25.4);
                            }
                            break;
                    }
                    // The raw pair, such as "12", is written without inch conversion. Only the
                    // fixed table values are converted when inch input is active.
                    textThink.Text = codePart;

                    // Corner radius
                    codePart = sArr[0][8].ToString() + sArr[0][9].ToString();
                    // The pair "M0" sets both the geometry and wear radius to zero. Because 'M' is
                    // not a digit, the digit branch below does not overwrite it.
                    if (codePart == "M0") { textRgeoT.Text = "0"; textRwearT.Text = "0"; }
                    // A digit at position 8 is read as a decimal, with position 8 before the point
                    // and position 9 after it. For example "04" gives "0.4", and a third digit at
                    // position 10 (only when the segment is exactly 11 long) is appended, so "048"
                    // gives "0.48".
                    if (sArr[0][8] >= '0' && sArr[0][8] <= '9')
                    {
                        textRgeoT.Text = sArr[0][8].ToString() + "." + sArr[0][9].ToString();
                        if (sArr[0].Length == 11 && sArr[0][10] >= '0' && sArr[0][10] <= '9') textRgeoT.Text += sArr[0][10].ToString();
                        if (!GetMMorInchinput())
                        {
                            // In inch mode the millimetre radius text is parsed back with nfi and
                            // divided by 25.4. A non-numeric position 9 makes this parse throw and
                            // ends in the message box.
                            textRgeoT.Text = String.Format(FormatString, Convert.ToDouble(textRgeoT.Text, nfi) / 25.4);
                        }
                        textRwearT.Text = "0";
                    }
                    // The hand letter comes from position 11 when the first segment has at least
                    // 12 characters. Otherwise it comes from a one-character second segment, which
                    // is used only when the code has more than two segments.
                    if (sArr[0].Length >= 12 || (sArr.Length > 2 && sArr[1].Length == 1)) // Hand
                    {
                        char cHand = ' ';
                        if (sArr[0].Length >= 12) cHand = sArr[0][11];
                        else cHand = sArr[1][0];
                        // 'L' selects hand index 1 and 'R' selects index 0. Any other letter
                        // leaves the hand combo as it was.
                        if (cHand == 'L')
                        {
                            comboHandType.SelectedIndex = 1;
                        }
                        else if(cHand == 'R')
                        {
                            comboHandType.SelectedIndex = 0;
                        }
                        else if (cHand == 'N')
                        {
                        }
                    }
                }
                else // Lathe
                {
                    // The lathe branch has no length check. A code too short for the positions
                    // read below throws, and the outer catch shows the message.
                    string[] sArr = infotext.ToUpper().Split(new char[] { '-' });
                    // As in the mill branch, type index 0 is changed to 1, and a subtype list
                    // shorter than 26 items stops decoding before SelectedIndex 25 can be set.
                    if (comboTypeT.SelectedIndex == 0) { comboTypeT.SelectedIndex = 1; }
                    if (comboSubtype.Items.Count < 26) { return; }
                    // A code with no dash is split by position instead: the whole code stays as
                    // the first segment and everything from index 9 on becomes the second. A
                    // dashless code shorter than 9 characters throws here.
                    if (sArr.Length == 1) // There is no - here
                    {
                        sArr = new string[] { infotext.ToUpper(), infotext.ToUpper().Substring(9) };
                    }
                    switch (sArr[0][0])
                    {
                        case 'C':  // Diamond
                            break;
                        case 'D':  // Diamond
                            break;
                        case 'M':
                            break;
                        case 'P':
                            break;
                        case 'S':
                            break;
                    }
                    // For lathe codes the second character selects the subtype and angle from the
                    // same table as the mill branch's first character, with subtype 9 as the
                    // fallback.
                    switch (sArr[0][1]) // Angle
                    {
                        case 'A': // Spotting Drill 120deg
                            comboSubtype.SelectedIndex = 10; // Spotting 120
                            textTAngle.Text = "85";
                            break;
                        case 'B': // Spotting Drill 90deg
                            comboSubtype.SelectedIndex = 11; // Spotting 90
                            textTAngle.Text = "82"; // seems strange but this get right value
                            break;
                        case 'C': // Spotting Drill 60deg
                            comboSubtype.SelectedIndex = 12; // Spotting 60
                            textTAngle.Text = "80";
                            break;
                        case 'D': // Spotting Drill 70deg
                            comboSubtype.SelectedIndex = 13; // Spotting 70
                            textTAngle.Text = "55";
                            break;
                        case 'E': // Stepped Drill 60deg
                            comboSubtype.SelectedIndex = 14;
                            textTAngle.Text = "75";
                            break;
                        case 'H': // Multi Diameter Drill 60deg
                            comboSubtype.SelectedIndex = 15;
                            textTAngle.Text = "";
                            break;
                        case 'K': // Tap 60deg
                            comboSubtype.SelectedIndex = 16;
                            textTAngle.Text = "55";
                            break;
                        case 'L': // Ball Nose End Mill (for Finishing) Flat10deg
                            comboSubtype.SelectedIndex = 17;
                            textTAngle.Text = "";
                            break;
                        case 'M': // Casting Drill 20deg
                            comboSubtype.SelectedIndex = 18;
                            textTAngle.Text = "86";
                            break;
                        case 'O': // Center Drill 60deg
                            comboSubtype.SelectedIndex = 19;
                            textTAngle.Text = "";
                            break;
                        case 'P': // Drill 140deg
                            comboSubtype.SelectedIndex = 20;
                            textTAngle.Text = "";
                            break;
                        case 'R': // Flat End Mill Orbital Drilling
                            comboSubtype.SelectedIndex = 21;
                            textTAngle.Text = "";
                            break;
                        case 'S': // Cylindrical End Mill/Slot Drill
                            comboSubtype.SelectedIndex = 22;
                            textTAngle.Text = "";
                            break;
                        case 'T': // Ball Nose End Mill (for Rough)
                            comboSubtype.SelectedIndex = 23;
                            textTAngle.Text = "";
                            break;
                        case 'V': // V-Groover
                            comboSubtype.SelectedIndex = 24;
                            textTAngle.Text = "35";
                            break;
                        case 'W': // Spotting Drill (R) 120deg
                            comboSubtype.SelectedIndex = 25;
                            textTAngle.Text = "80";
                            break;
                        default: // Default to your Defined Tool
                            comboSubtype.SelectedIndex = 9;
                            break;
                    }
                    // The third character sets textExtraE from this table. Letters with no case,
                    // such as 'I' or 'P', leave the box unchanged.
                    switch (sArr[0][2]) // Type Corner angle
                    {
                        case 'A':
                            textExtraE.Text = "90";
                            break;
                        case 'B':
                            textExtraE.Text = "75";
                            break;
                        case 'C':
                            textExtraE.Text = "90";
                            break;
                        case 'D':
                            textExtraE.Text = "45";
                            break;
                        case 'E':
                            textExtraE.Text = "60";
                            break;
                        case 'F':
                            textExtraE.Text = "90";
                            break;
                        case 'G':
                            textExtraE.Text = "90";
                            break;
                        case 'H':
                            textExtraE.Text = "107.5";
                            break;
                        case 'J':
                            textExtraE.Text = "93";
                            break;
                        case 'K':
                            textExtraE.Text = "75";
                            break;
                        case 'L':
                            textExtraE.Text = "95";
                            break;
                        case 'M':
                            textExtraE.Text = "50";
                            break;
                        case 'N':
                            textExtraE.Text = "62.5";
                            break;
                        case 'R':
                            textExtraE.Text = "75";
                            break;
                        case 'S':
                            textExtraE.Text = "45";
                            break;
                        case 'T':
                            textExtraE.Text = "60";
                            break;
                        case 'U':
                            textExtraE.Text = "93";
                            break;
                        case 'V':
                            textExtraE.Text = "72.5";
                            break;
                        case 'W':
                            textExtraE.Text = "60";
                            break;
                        case 'Y':
                            textExtraE.Text = "85";
                            break;
                    }
                    switch (sArr[0][3]) // Hand?
                    {
                        case 'B':
                            break;
                        case 'C':  // Length Compensation must be there to automatically TP toollength
                            break;
                        case 'D':
                            break;
                        case 'E':
                            break;
                        case 'F':
                            break;
                        case 'N':
                            break;
                    }
                    // The fifth character sets the hand. 'N' selects index 2 only if the combo has
                    // more than two entries, so a two-entry list keeps its current selection.
                    switch (sArr[0][4]) // Handle
                    {
                        case 'L':
                            comboHandType.SelectedIndex = 1;
                            break;
                        case 'N':
                            if (comboHandType.Items.Count > 2)
                            {
                                comboHandType.SelectedIndex = 2;
                            }
                            break;
                        case 'R':
                            comboHandType.SelectedIndex = 0;
                            break;
                    }
                    // Characters 5 and 6 give the holder height. In millimetre mode they are
                    // copied as text, so "25" stays "25". In inch mode they must parse as an
                    // integer and are divided by 25.4.
                    string codePart = sArr[0].Substring(5, 2);

                    // Holder height
                    if (GetMMorInchinput()) textboxHolderHeight.Text = codePart;
                    else textboxHolderHeight.Text = String.Format(FormatString, Int32.Parse(codePart) / 25.4);

                    // Shaft with
                    codePart = sArr[0].Substring(7, 2);
                    // Characters 7 and 8 give the shaft width and are handled the same way as the
                    // holder height.
                    if (GetMMorInchinput()) textboxShaftWidth.Text = codePart;
                    else textboxShaftWidth.Text = String.Format(FormatString, Int32.Parse(codePart) / 25.4);

                    int iSLength = 0;
                    char cfTest = ' ';
                    // The shaft length comes from the first character of the second segment. If
                    // that segment is missing or empty, cfTest stays a space, no case matches and
                    // the shaft length box is left unchanged.
                    if (sArr.Length > 1 && sArr[1].Length > 0) cfTest = sArr[1][0];
                    switch (cfTest)
                    {
                        case 'A':
                            // The inch literal is 32 / 25.4 written out; the 'K' case below does
                            // the same for 125.
                            if (GetMMorInchinput()) textboxShaftLength.Text = "32";
                            else textboxShaftLength.Text = "1.2598425";
                            break;
                        case 'B':
                        case 'C':
                        case 'D':
                        case 'E':
                        case 'F':
                        case 'G':
                        case 'H':
                        case 'J':
                            // Character code 66 is 'B', so 'B' gives 40, 'C' gives 50 and 'H'
                            // gives 100. 'I' has no case, so 'J' computes 40 + 8 * 10 = 120, which
                            // is stored as 110.
                            iSLength = 40 + ((sArr[1][0] - 66) * 10);
                            if (iSLength == 120) iSLength = 110;
                            if (GetMMorInchinput()) textboxShaftLength.Text = iSLength.ToString();
                            else textboxShaftLength.Text = String.Format(FormatString, iSLength / 25.4);
                            break;
                        case 'K':
                            if (GetMMorInchinput()) textboxShaftLength.Text = "125";
                            else textboxShaftLength.Text = "4.9212598";
                            break;
                        case 'L':
                        case 'M':
                        case 'N':
                        case 'P':
                        case 'Q':
                            // Character code 76 is 'L', so 'L', 'M' and 'N' give 140, 150 and 160.
                            // 'O' is skipped, so 'P' computes 180 and 'Q' computes 190, and both
                            // drop by 10 to 170 and 180.
                            iSLength = 140 + ((sArr[1][0] - 76) * 10);
                            if (iSLength > 160) iSLength -= 10;
                            if (GetMMorInchinput()) textboxShaftLength.Text = iSLength.ToString();
                            else textboxShaftLength.Text = String.Format(FormatString, iSLength / 25.4);
                            break;
                        case 'R':
                        case 'S':
                        case 'T':
                        case 'U':
                        case 'V':
                        case 'W':
                            // Character code 82 is 'R', and each later letter adds 50: 'R' gives
                            // 200, 'S' 250 and 'W' 450.
                            iSLength = 200 + ((sArr[1][0] - 82) * 50);
                            if (GetMMorInchinput()) textboxShaftLength.Text = iSLength.ToString();
                            else textboxShaftLength.Text = String.Format(FormatString, iSLength / 25.4);
                            break;
                        // 'X' is matched so that it changes nothing, the same as any letter not
                        // listed.
                        case 'X':
                            break;

                    }

                    // Check if visible
                    if (sArr.Length > 1 && sArr[1].Length > 2)
                    {
                        // Characters 1 and 2 of the second segment give the cut length, and the
                        // same text also fills the length and width boxes. In millimetre mode the
                        // raw pair is kept. In inch mode it must parse as an integer and is
                        // divided by 25.4.
                        codePart = sArr[1].Substring(1, 2);
                        if (!GetMMorInchinput()) codePart = String.Format(FormatString, Int32.Parse(codePart) / 25.4);
                        textCutlength.Text = codePart;

                        textTlength.Text = codePart;
                        textTwidth.Text = codePart;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception stops decoding where it happens and shows its message. Fields set
                // before that point keep their new values.
                VELRETORMessageBox.Show(this, exc.Message);
            }
        }

        /// <summary>
        /// A single change handler for many boxes: the branch is chosen by comparing sender with
        /// each box. Nothing runs until bAfterLoad is set. A failed parse is caught by the outer
        /// catch, so the matching dAct field keeps its previous value and its label is not
        /// refreshed.
        /// </summary>
        private void textLatheAll_TextChanged(object sender, EventArgs e)
        {
            bool bTryAngle = false;
            bool bActValue = false;
            try
            {
                // Before bAfterLoad is set, no field is parsed and no label or diameter is
                // recomputed, even for angle or width boxes.
                if (bAfterLoad)
                {
                    Control tbTemp = (Control)sender;
                    if (tbTemp == textTlength)
                    {
                        bActValue = true;
                        if (textTlength.Text.Length == 0)
                        {
                            // An empty geometry box is stored as NaN, while empty wear boxes below
                            // are stored as 0. Only a missing geometry value therefore turns the
                            // matching sum label into a NaN result.
                            dActLc = double.NaN;
                        }
                        else
                        {
                            dActLc = Convert.ToDouble(textTlength.Text, nfi);
                        }
                        try
                        {
                            // bsetTtype is held true while ComboTypeT_SelectedIndexChanged may be
                            // called and is cleared afterwards. Because the inner catch swallows
                            // any exception from that call, the flag is always reset.
                            bsetTtype = true;
                            bool bTl = dActLc < 0;
                            // The type handler runs again only on lathe tools (not modMill), when
                            // the sign of the length no longer matches bInvDiam, and only for the
                            // three type indices offset by iNrLatheTool.
                            if (!modMill && (bTl != bInvDiam)) // Inverted, then check
                            {
                                if (comboTypeT.SelectedIndex == (5 + iNrLatheTool) ||
                                    comboTypeT.SelectedIndex == (9 + iNrLatheTool) ||
                                    comboTypeT.SelectedIndex == (10 + iNrLatheTool))
                                {
                                    ComboTypeT_SelectedIndexChanged(null, null);
                                }
                            }
                        }
                        catch { }
                        bsetTtype = false;
                    }
                    else if (tbTemp == textXgeo)
                    {
                        bActValue = true;
                        if (textXgeo.Text.Length == 0)
                        {
                            dActXg = double.NaN;
                        }
                        else
                        {
                            dActXg = Convert.ToDouble(textXgeo.Text, nfi);
                            // Entered X values are divided by dDiamX when it is not 1, and the sum
                            // is multiplied back. For example, with dDiamX = 2, typing 20 stores
                            // 10 and the label shows 20 plus wear and the secondary value.
                            if (dDiamX != 1) dActXg /= dDiamX;
                        }
                        // The sum is formatted with FormatString, commas become dots and trailing
                        // zeros are trimmed before strSecX is appended. An empty X wear box counts
                        // as 0, so the label then reflects geometry and the secondary value only.
                        labelSum1.Text = "= " + (String.Format(FormatString, (dActXg + dActXw + dActXsec) * dDiamX)).Replace(",", ".").TrimEnd(new char[] { '0' }) + strSecX;
                    }
                    else if (tbTemp == textXwear)
                    {
                        bActValue = true;
                        if (textXwear.Text.Length == 0)
                        {
                            dActXw = 0;
                        }
                        else
                        {
                            dActXw = Convert.ToDouble(textXwear.Text, nfi);
                            // The wear value is scaled by dDiamX exactly like the geometry value,
                            // so both are added on the same scale before the sum is multiplied
                            // back.
                            if (dDiamX != 1) dActXw /= dDiamX;
                        }
                        labelSum1.Text = "= " + (String.Format(FormatString, (dActXg + dActXw + dActXsec) * dDiamX)).Replace(",", ".").TrimEnd(new char[] { '0' }) + strSecX;
                    }
                    else if (tbTemp == textYgeo)
                    {
                        bActValue = true;
                        if (textYgeo.Text.Length == 0)
                        {
                            dActYg = double.NaN;
                        }
                        else
                        {
                            dActYg = Convert.ToDouble(textYgeo.Text, nfi);
                            // The Y boxes follow the same scaling and sum rules as X, using dDiamY
                            // and strSecY.
                            if (dDiamY != 1) dActYg /= dDiamY;
                        }
                        labelSum2.Text = "= " + (String.Format(FormatString, (dActYg + dActYw + dActYsec) * dDiamY)).Replace(",", ".").TrimEnd(new char[] { '0' }) + strSecY;
                    }
                    else if (tbTemp == textYwear)
                    {
                        bActValue = true;
                        if (textYwear.Text.Length == 0)
                        {
                            dActYw = 0;
                        }
                        else
                        {
                            dActYw = Convert.ToDouble(textYwear.Text, nfi);
                            if (dDiamY != 1) dActYw /= dDiamY;
                        }
                        labelSum2.Text = "= " + (String.Format(FormatString, (dActYg + dActYw + dActYsec) * dDiamY)).Replace(",", ".").TrimEnd(new char[] { '0' }) + strSecY;
                    }
                    else if (tbTemp == textZgeo)
                    {
                        bActValue = true;
                        if (textZgeo.Text.Length == 0)
                        {
                            dActZg = double.NaN;
                        }
                        else
                        {
                            dActZg = Convert.ToDouble(textZgeo.Text, nfi);
                            // The Z boxes follow the same scaling and sum rules as X, using dDiamZ
                            // and strSecZ.
                            if (dDiamZ != 1) dActZg /= dDiamZ;
                        }
                        labelSum3.Text = "= " + (String.Format(FormatString, (dActZg + dActZw + dActZsec) * dDiamZ)).Replace(",", ".").TrimEnd(new char[] { '0' }) + strSecZ;
                    }
                    else if (tbTemp == textZwear)
                    {
                        bActValue = true;
                        if (textZwear.Text.Length == 0)
                        {
                            dActZw = 0;
                        }
                        else
                        {
                            dActZw = Convert.ToDouble(textZwear.Text, nfi);
                            if (dDiamZ != 1) dActZw /= dDiamZ;
                        }
                        labelSum3.Text = "= " + (String.Format(FormatString, (dActZg + dActZw + dActZsec) * dDiamZ)).Replace(",", ".").TrimEnd(new char[] { '0' }) + strSecZ;
                    }
                    else if (tbTemp == textRgeoT)
                    {
                        bActValue = true;
                        if (textRgeoT.Text.Length == 0)
                        {
                            dActRg = double.NaN;
                        }
                        else
                        {
                            // Radius values are not scaled. dActR is the plain sum of geometry and
                            // wear, and it becomes NaN while the geometry box is empty.
                            dActRg = Convert.ToDouble(textRgeoT.Text, nfi);
                        }
                        dActR = dActRg + dActRw;
                        labelSum4.Text = "= " + (String.Format(FormatString, dActR)).Replace(",", ".").TrimEnd(new char[] { '0' });
                    }
                    else if (tbTemp == textRwearT)
                    {
                        bActValue = true;
                        if (textRwearT.Text.Length == 0)
                        {
                            dActRw = 0;
                        }
                        else
                        {
                            dActRw = Convert.ToDouble(textRwearT.Text, nfi);
                        }
                        dActR = dActRg + dActRw;
                        labelSum4.Text = "= " + (String.Format(FormatString, dActR)).Replace(",", ".").TrimEnd(new char[] { '0' });
                    }
                    else if (tbTemp == textTAngle)
                    {
                        // Changing the angle sets bTryAngle, so the diameter box is recomputed
                        // after the parsing block.
                        bTryAngle = true;
                        bActValue = true;
                        if (textTAngle.Text.Length == 0)
                        {
                            dActAngle = double.NaN;
                        }
                        else
                        {
                            dActAngle = Convert.ToDouble(textTAngle.Text, nfi);
                        }
                        try
                        {
                            bsetTtype = true;
                            bool bTl = dActAngle < 0;
                            // On lathe tools, when the sign of the angle no longer matches
                            // bInvTaper, the type handler runs again, and only for type 5 +
                            // iNrLatheTool, with bsetTtype held around the call.
                            if (!modMill && (bTl != bInvTaper)) // Inverted, then check
                            {
                                if (comboTypeT.SelectedIndex == (5 + iNrLatheTool))
                                {
                                    ComboTypeT_SelectedIndexChanged(null, null);
                                }
                            }
                        }
                        catch { }
                        bsetTtype = false;
                    }
                    else if (tbTemp == textTwidth)
                    {
                        // Changing the width also triggers the diameter recomputation. An empty
                        // width is stored as NaN.
                        bTryAngle = true;
                        if (textTwidth.Text.Length == 0)
                        {
                            dActTCwidth = double.NaN;
                        }
                        else
                        {
                            dActTCwidth = Convert.ToDouble(textTwidth.Text, nfi);
                        }
                    }
                    else if (tbTemp == textExtraC)
                    {
                        // Type indices above iNrLatheTool are shifted down by it, so index 10 and
                        // index 10 + iNrLatheTool both refresh the picture.
                        int iTemp = comboTypeT.SelectedIndex;
                        if (iTemp > iNrLatheTool) iTemp -= iNrLatheTool;
                        if (iTemp == 10)
                        {
                            pictureBoxT.Refresh();
                        }
                    }
                }
            }
            catch { }

            // Recalcfor Dm if type, angle or a width has changed
            if (bTryAngle)
            {
                double dDM = 0;
                try
                {
                    // For type 1, the subtype picks one of three formulas below. The switches do
                    // not overlap, so at most one assigns dDM, and subtypes in none of them leave
                    // dDM at 0.
                    if (comboTypeT.SelectedIndex == 1) // Drill with taperangle relative drilldepth
                    {
                        switch (comboSubtype.SelectedIndex)
                        {
                            case 4:
                            case 6:
                            case 21:
                            case 22:
                                dDM = dActTCwidth;
                                break;
                        }

                        switch (comboSubtype.SelectedIndex)
                        {
                            case 1:
                            case 5:
                            case 7:
                            case 8:
                            case 15:
                            case 19:
                            case 20:
                            case 23:
                                // Uses width / tan(angle in degrees), with angle 90 taking the
                                // width directly. For example, width 10 at 45 degrees gives 10 / 1
                                // = 10, and a NaN angle leaves dDM at 0.
                                if (dActAngle == 90) dDM = dActTCwidth; // this way to avoid div zero
                                else if (!Double.IsNaN(dActAngle)) dDM = dActTCwidth * 1 / (Math.Tan(((Math.PI) / 180) * dActAngle));
                                break;
                        }

                        switch (comboSubtype.SelectedIndex)
                        {
                            case 2:
                            case 12:
                            case 13:
                            case 14:
                            case 18:
                            case 24:
                                // Uses width * sin(angle in degrees). For example, width 10 at 30
                                // degrees gives 10 * 0.5 = 5.
                                dDM = dActTCwidth * Math.Sin((Math.PI * dActAngle) / 180);
                                break;
                        }
                    }
                    // For type 4 the width box text is used directly as the diameter, and an empty
                    // box gives 0.
                    if (comboTypeT.SelectedIndex == 4) // Drill without taperangle relative drilldepth
                    {
                        if (textTwidth.Text.Length == 0)
                        {
                            dDM = 0;
                        }
                        else
                        {
                            dDM = Convert.ToDouble(textTwidth.Text, nfi);
                        }
                    }
                }
                catch { dDM = 0; }
                // Commas are turned into dots so the diameter text always uses a dot as the
                // decimal separator.
                textTDia.Text = String.Format(FormatString, dDM).Replace(",", ".");
            }

        }

        /// <summary>
        /// When the hand combo gains focus, bHandChanged is set. After load (GetAfterLoad), the
        /// picture box switches to the hand image, flipped when direction index 3 is selected.
        /// ResetColorValues runs for every sender, and any exception is swallowed.
        /// </summary>
        private void comboLathe_GotFocus(object sender, EventArgs e)
        {
            try
            {
                if (sender == comboHandType)
                {
                    bHandChanged = true;
                    if (GetAfterLoad())
                    {
                        pictureBoxT.Image = ResourceBitmap.ToolHand; // Initial makning of handle or toolpicture
                        if (comboDir.SelectedIndex == 3)
                        {
                            // RotateFlip changes the image object assigned just above, in place,
                            // rather than returning a new image.
                            pictureBoxT.Image.RotateFlip(RotateFlipType.Rotate180FlipX);
                        }
                    }
                }
                ResetColorValues(); // Reset this anyway
            }
            catch { }
        }

        /// <summary>
        /// Sets every normal and handle highlight colour to black. A repaint happens only when one
        /// of the last-highlight indices is set, so repeated calls with nothing highlighted do not
        /// redraw.
        /// </summary>
        private void ResetColorValues()
        {
            for (int i = 0; i < colorDraw.Length; i++) colorDraw[i] = Color.Black;
            for (int i = 0; i < colorDrawH.Length; i++) colorDrawH[i] = Color.Black;
            if (lastColorInd > -1 || lastColorIndH > -1) // Fix to allow alltaps if changes
            {
                using (Graphics g = pictureBoxT.CreateGraphics())
                {
                    // The paint handler is called directly with a Graphics made from the picture
                    // box, and that Graphics is disposed right after. It runs while lastColorInd
                    // and lastColorIndH still hold their previous values, because they are reset
                    // only after this block.
                    PictureBoxT_Paint(null, new PaintEventArgs(g, pictureBoxT.ClientRectangle));
                }
            }

            lastColorInd = -1;
            lastColorIndH = -1;
        }
    }
}
