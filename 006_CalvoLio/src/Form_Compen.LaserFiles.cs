/*
 * Imports laser pitch-error measurements from text files into the form's compensation data, and
 * handles gradient-position input, clearing of points and the off-axis program panel. Each of the
 * four readers turns every measured point into a compensation value. It stores that value under an
 * integer key in a local SortedList and merges the list into the shared modList. It then sets
 * saved to false and calls dGrRelation. Keys of the forward run count up from the start field.
 * After a turning point, the keys of the return run count down from endplus + (end - start). The
 * readers share velretorOpenFileDialog1, so a filter set by one reader stays in effect for the
 * next.
 */
namespace CalvoLio;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using System.IO;
using System.Windows.Forms;

using CalraDor;
using TelmeDor;
using MiriRel;

public partial class Form_Compen : TouchForm {
   #region Konvertieren Textfiles zu NCT-Format
   /// <summary>
   /// Validates a gradient position box only when its text was changed. The box's Tag is the index
   /// into gradPar. For indexes below 5 the four fields A to D must also stay in non-decreasing
   /// order: 10, 20, 20, 30 passes, but 10, 30, 20, 40 throws. Any exception, including a Tag or
   /// field text that doesn't convert, lands in the catch, which marks the box yellow and leaves
   /// Modified set.
   /// </summary>
   private void TextGraPosA_Validating ( object sender , System.ComponentModel.CancelEventArgs e ) {
      NumericTextBox t = (NumericTextBox)sender;
      try {
         // Unchanged text skips all checks, so leaving an untouched box never recolors it or calls
         // dGrRelation.
         if ( t.Modified == true ) {
            int indexval = Convert.ToInt32(t.Tag);
            gradPar [ indexval ].CheckValue(t.Text);
            if ( indexval < 5 ) {
               // All four boxes are compared, not just the one being edited, and equal neighbours
               // are allowed.
               if ( ( Convert.ToDouble(TextGraPosA.Text , inNumFormat) > Convert.ToDouble(TextGraPosB.Text , inNumFormat) ) || ( Convert.ToDouble(TextGraPosB.Text , inNumFormat) > Convert.ToDouble(TextGraPosC.Text , inNumFormat) ) || ( Convert.ToDouble(TextGraPosC.Text , inNumFormat) > Convert.ToDouble(TextGraPosD.Text , inNumFormat) ) ) {
                  throw new System.ArgumentException(CalvoLio_Resource.Compen_PosErr);
               }
            }
            // Reached only when every check passed. Clearing Modified makes the next validation
            // skip this box until it is edited again, and the window color replaces any earlier
            // yellow.
            saved = false;
            t.Modified = false;
            t.BackColor = SystemColors.Window;
            dGrRelation();
         }
      } catch {
         t.BackColor = Color.Yellow;
         // Focus is held in the failing box only once Opened is true; before that the yellow mark
         // is the only effect.
         if ( Opened == true ) {
            e.Cancel = true;
         }
      }
   }

   /// <summary>
   /// Enter runs the same validation at once. Its CancelEventArgs is discarded, so a failure here
   /// colors the box but doesn't hold focus. Setting Handled stops further processing of the Enter
   /// key.
   /// </summary>
   private void TextGraPosA_KeyPress ( object sender , System.Windows.Forms.KeyPressEventArgs e ) {
      if ( e.KeyChar == (char)Keys.Enter ) {
         TextGraPosA_Validating(sender , new CancelEventArgs());
         e.Handled = true;
      }
   }

   private void menu_LoadTxt_Command ( ) {
   }
   /* Text format: 
 *  floating point axis position;floating compensation value
  Messwerte des APS:
  x=-550 y=0.5 z=-350
  x=1400 y=0.5 z=-350

 * x=  -550.000000;  0.000000; -350.000000
 *   -516.004415;   0.002067; -350.000000
 *  x= -130.000000;   0.002067; -350.000000
 *   -120.325211;   0.001902; -350.000000
 *  x=1400.000000; -0.000272; -350.000000
 */

   private void readPitchTXT_NCTLASER ( ) {
      // Nothing happens unless a file was chosen. This reader sets no filter, so the dialog shows
      // whatever filter an earlier reader left on it.
      if ( velretorOpenFileDialog1.ShowDialog() == DialogResult.OK && velretorOpenFileDialog1.FileName != "" ) {
         // Counts the lines read; the catch reports this count so the user sees where reading
         // stopped.
         int i = 0;
         try {
            int line , prevline = 0;
            long bytecount = 0;
            string text = "";
            //Pr???fetingeben:
            checkVal(1);
            // Each of these conversions throws on non-numeric field text, which lands in the outer
            // catch and reports a read error with a count of 0. deltaV starts from the interval
            // field and is replaced from the file's second point.
            double deltaV = Convert.ToDouble(textInterVal.Text , inNumFormat);
            double prevAxisValue = 0;
            double AxisValue = 0;
            int zero = Convert.ToInt32(textZero.Text);
            int start = Convert.ToInt32(textSmall.Text);
            int end = Convert.ToInt32(textLarge.Text);
            int endplus = Convert.ToInt32(textDir.Text);
            double endplusAxisVal = Convert.ToDouble(textDist.Text , inNumFormat);
            double addLastPoint = Convert.ToDouble(textSInt.Text , inNumFormat);
            int flatDistLimiter = Convert.ToInt32(textSsm.Text);
            int flatInterval = Convert.ToInt32(textSla.Text);
            double squareDistLimiter = Convert.ToDouble(textSper.Text , inNumFormat);
            // j is the key under which the next line's value is stored; it starts at the start
            // field and moves as described below.
            int j = start;
            SortedList NCTteachList = new SortedList();
            FileStream tsr = new FileStream(velretorOpenFileDialog1.FileName , FileMode.Open);
            using ( StreamReader sr = new StreamReader(tsr) ) {
               while ( sr.Peek() >= 0 ) {
                  // Percentage read so far, from characters consumed (line breaks excluded)
                  // against the stream length; the progress bar is only updated when the
                  // whole-number percentage changes.
                  line = (int)( ( (double)bytecount / tsr.Length ) * 100 );
                  if ( ( prevline != line ) )
                     compRef_MessagePBar(line);
                  prevline = line;

                  text = sr.ReadLine();
                  bytecount += text.Length;
                  i++;
                  text = text.Trim();
                  // textsearch gives the position where the axis value ends; a negative result
                  // means the line can't be split, and the import stops.
                  int limiterPos = textsearch(text);
                  if ( limiterPos < 0 ) {
                     throw new System.ArgumentNullException();
                  }

                  double NCTaxis = Convert.ToDouble(text.Substring(0 , limiterPos) , inNumFormat);
                  // On the line stored one key above start, the interval is taken from the file:
                  // axis values -550 then -540 give deltaV 10, replacing the field value.
                  if ( j - start == 1 ) {
                     deltaV = Math.Abs(NCTaxis - prevAxisValue);
                     int b = (int)( ( 0 - prevAxisValue ) / deltaV );

                  } else if ( ( NCTteachList.Count > 1 ) && ( ( Math.Abs(NCTaxis - prevAxisValue) - deltaV ) > CompenEpsilon ) ) {
                     // From then on, a step whose size exceeds deltaV by more than CompenEpsilon
                     // aborts the import. The test is one-sided, so only steps that are too large
                     // are caught here.
                     throw new System.ArgumentNullException();
                  }

                  text = text.Remove(0 , limiterPos);
                  text = text.Trim();
                  float compensationVal = 0;
                  // The compensation value is the second number minus the axis position: axis
                  // -516.004415 and second number -516.002348 give about 0.002067. Values above 10
                  // in magnitude are rejected.
                  compensationVal = Convert.ToSingle(Convert.ToDouble(text , inNumFormat) - NCTaxis , inNumFormat);
                  if ( Math.Abs(compensationVal) > 10 ) {
                     throw new System.ArgumentNullException();
                  }
                  // The value is added to the current compRef entry for the same key. A key
                  // already in NCTteachList makes SortedList.Add throw, which ends the import.
                  NCTteachList.Add(j , compensationVal + compRef [ j ]);

                  if ( ( i - 1 ) <= ( end - start ) ) {
                     if ( ( i - 1 ) == ( end - start ) ) {
                        if ( checkBDC.Checked == false ) {
                           break;
                        }
                        j = endplus + end - start;
                     } else {
                        j = j + 1;
                     }
                  } else if ( checkBDC.Checked == true ) {
                     j = j - 1;
                  }
                  // Kept so that the next line's step can be measured.
                  prevAxisValue = NCTaxis;
               }
            }
            saved = false;
            // The interval actually used, possibly taken from the file, is written back to its
            // field.
            textInterVal.Text = deltaV.ToString(inNumFormat);
            // Merges into modList. When Add rejects an existing key with ArgumentException, the
            // entry is overwritten instead, so imported keys replace older values and all other
            // keys stay.
            for ( int l = 0 ; l < NCTteachList.Count ; l++ ) {
               try {
                  modList.Add(NCTteachList.GetKey(l) , NCTteachList.GetByIndex(l));
               } catch ( ArgumentException ) {
                  modList [ NCTteachList.GetKey(l) ] = NCTteachList.GetByIndex(l);
               }
            }
            // Called after modList has changed, so it sees the merged values.
            dGrRelation();
         } catch {
            // Any failure, including the bare exceptions thrown above, shows the read error with
            // the number of lines read.
            _ = VELRETORMessageBox.Show(this , CalvoLio_Resource.Compen_ReadErr + i);
         }
      }
   }

   /* Text format: 
 *  floating point axis position    floating compensation value
0.0000      0.000107
-0.001      0.000096
-0.002      0.000102
-0.003      0.000092
*/

   private void readPitchTXT_NCTLASER2 ( ) {

      // This filter stays on the shared dialog for later opens.
      velretorOpenFileDialog1.Filter = "TXT files (*.txt)|*.txt|" + "All files (*.*)|*.*";
      if ( velretorOpenFileDialog1.ShowDialog() == DialogResult.OK && velretorOpenFileDialog1.FileName != "" ) {
         int i = 0;
         try {
            int line , prevline = 0;
            long bytecount = 0;
            string text = "";
            //Pr???fetingeben:
            checkVal(1);
            // Unlike the first reader, this one derives the interval, the zero key, end, endplus,
            // the cycle distance and the direction flag from the file; only the start key comes
            // from the form.
            double deltaV = 0;
            double prevAxisVal = 0;
            int zero = 0;
            int start = Convert.ToInt32(textSmall.Text);
            int end = 0;
            int endplus = 0;
            double endplusAxisVal = 0;
            bool BDC = false;
            int j = start;
            SortedList NCTteachList = new SortedList();
            FileStream tsr = new FileStream(velretorOpenFileDialog1.FileName , FileMode.Open);
            using ( StreamReader sr = new StreamReader(tsr) ) {
               while ( sr.Peek() >= 0 ) {
                  line = (int)( ( (double)bytecount / tsr.Length ) * 100 );
                  if ( ( prevline != line ) )
                     compRef_MessagePBar(line);
                  prevline = line;

                  text = sr.ReadLine();
                  bytecount += text.Length;
                  i++;
                  text = text.Trim();
                  int limiterPos = textsearch(text);
                  if ( limiterPos < 0 ) {
                     throw new System.ArgumentException("Limiter Error");
                  }

                  double NCTaxis = Convert.ToDouble(text.Substring(0 , limiterPos) , inNumFormat);
                  // The second line fixes the interval and the key of axis position 0 as zero =
                  // start + (int)(-first / deltaV). With start 1, a first axis value of -550 and a
                  // second of -540, deltaV is 10 and zero is 1 + 55 = 56.
                  if ( NCTteachList.Count == 1 ) {
                     deltaV = Math.Abs(NCTaxis - prevAxisVal);
                     zero = (int)( ( 0 - prevAxisVal ) / deltaV ) + start;
                  } else if ( ( NCTteachList.Count > 1 ) && ( ( Math.Abs(Math.Abs(NCTaxis - prevAxisVal) - deltaV) ) > CompenEpsilon ) ) {
                     // A step that doesn't match deltaV is accepted only once, and only if it is
                     // zero within CompenEpsilon, meaning the same position was measured twice;
                     // that marks the turn from the forward to the return run. Any other mismatch,
                     // or a second repeat, throws Interval Error.
                     if ( ( Math.Abs(NCTaxis - prevAxisVal) < CompenEpsilon ) && ( BDC == false ) ) {
                        BDC = true;
                        // end becomes the last forward key and endplus the key after it: start 1
                        // with five forward points gives end 5 and endplus 6.
                        end = start + NCTteachList.Count - 1;
                        endplus = end + 1;
                        if ( checkCYC.Checked == true ) {
                           // With cycle checking, endplusAxisVal is the distance from the axis
                           // position of key start, (start - zero) * deltaV, to the turning
                           // position, and it must be a whole multiple of deltaV: -550 to 1400 is
                           // 1950, and 1950 % 10 = 0.
                           endplusAxisVal = Math.Abs(NCTaxis - ( ( start - zero ) * deltaV ));
                           if ( ( Math.Abs(endplusAxisVal % deltaV) ) > CompenEpsilon ) {
                              throw new System.ArgumentException("Distance of Cycle Error!");
                           }
                        }
                        // The turning point's key mirrors the last forward key as endplus + end -
                        // start, here 6 + 4 = 10, so five return points take keys 10 down to 6.
                        j = endplus + end - start;


                     } else {
                        throw new System.ArgumentException("Interval Error");
                     }
                  }

                  text = text.Remove(0 , limiterPos);
                  text = text.Trim();
                  float compensationVal = 0;
                  // As in the first reader, the second number minus the axis position, limited to
                  // 10 in magnitude.
                  compensationVal = Convert.ToSingle(Convert.ToDouble(text , inNumFormat) - NCTaxis , inNumFormat);
                  if ( Math.Abs(compensationVal) > 10 ) {
                     throw new System.ArgumentException("Compensation value >10mm");
                  }
                  // With overwriteExistVals the imported value stands alone; otherwise it is added
                  // to compRef. A return run longer than the forward run reaches a key already
                  // used (key 5 after 10 to 6), which SortedList.Add rejects, ending the import.
                  if ( overwriteExistVals ) {
                     //add without +compRef [ j ]
                     NCTteachList.Add(j , compensationVal);
                  } else {
                     NCTteachList.Add(j , compensationVal + compRef [ j ]);
                  }
                  // After the turn, keys count down.
                  if ( BDC == true ) {
                     j--;
                  } else {
                     j++;
                  }

                  prevAxisVal = NCTaxis;
               }
            }
            // Without a turn, end is the last key written, and with cycle checking the cycle
            // distance is the span (end - start) * deltaV.
            if ( BDC == false ) {
               end = start + NCTteachList.Count - 1;
               if ( checkCYC.Checked == true ) {
                  endplusAxisVal = Math.Abs(( end - start ) * deltaV);
                  if ( ( Math.Abs(endplusAxisVal % deltaV) ) > CompenEpsilon ) {
                     throw new System.ArgumentException("Distance of Cycle Error!");
                  }
               }
            }
            saved = false;
            textInterVal.Text = deltaV.ToString(inNumFormat);
            // Same merge into modList as in the first reader.
            for ( int l = 0 ; l < NCTteachList.Count ; l++ ) {
               try {
                  modList.Add(NCTteachList.GetKey(l) , NCTteachList.GetByIndex(l));
               } catch ( ArgumentException ) {
                  modList [ NCTteachList.GetKey(l) ] = NCTteachList.GetByIndex(l);
               }
            }
            // The derived parameters replace the form fields, and checkBDC shows whether a return
            // run was found.
            textInterVal.Text = deltaV.ToString(inNumFormat);
            textZero.Text = zero.ToString();
            textSmall.Text = start.ToString();
            textLarge.Text = end.ToString();
            textDir.Text = endplus.ToString();
            textDist.Text = endplusAxisVal.ToString(inNumFormat);
            checkBDC.Checked = BDC;

            dGrRelation();
            return;

         } catch ( Exception ex ) {
            // The message carries the line count and the exception text.
            _ = VELRETORMessageBox.Show(this , CalvoLio_Resource.Compen_ReadErr + i + "\n" + ex.Message);
         }

      }
   }
   /* Text format:
    ;Design Axis Position;ReadBack Axis Position;Setpoint Readback Error..
    *     
    *     ;[[LinearSensorHead]][[TaperSensorMod]]
  * ;Axis:      ==       -
  * ;Units:     ==       mm
  * ;Sample:    ==       Nominal Overlap
  * ;Mode:      ==       Setpoint
  * ;DOF:       ==       X
  * ;Export Date==        Donnerstag, 26. Juni 2008 13:48:10
  * ;MIN:       ==        -521,000000
  * ;MAX:       ==         418,000000
  * ;Step: Input ==           1,000000
  * ;Step:Actual ==           1,000000
  * 
  * ;Design Axis Pos.;ReadBack Axis Pos;
  -521,000000    -8,19250E-7
  -520,000000    -8,19250E-7

    */
   private void readPitchTXT_Renishaw_RTL ( bool angular ) {
      // Angular mode accepts .rta files and scales errors to degrees; otherwise .rtl files are
      // expected.
      velretorOpenFileDialog1.Filter = ( angular == true ? "RTA files (*.rta)|*.rta|" : "RTL files (*.rtl)|*.rtl|" ) + "All files (*.*)|*.*";
      int line;
      int prevline = 0;
      long bytecount = 0;
      string text = "";
      bool strFehler = false;
      ulong naxis = 0;
      uint n_positions = 0;
      uint n_runs = 0;
      // rtlState drives the parser: 1 reads the header, 2 the target positions, 3 the run header
      // and 4 the run data. runState tells the first and second run apart within state 4.
      int rtlState = 1;
      int runState = 1;
      // positions holds the target positions, followed with two runs by the second run's
      // positions; errors holds one measured error per data line, in file order.
      List<double> positions = new List<double>();
      List<double> errors = new List<double>();
      checkVal(1);
      double deltaV = 0;
      double prevAxisValue = 0;
      int zero = 0;
      int start = Convert.ToInt32(textSmall.Text);
      int end = 0;
      int endplusval = 0;
      double endplus = 0;
      bool BDC = false;
      int NCTlistpos = start;
      SortedList NCTteachList = new SortedList();
      if ( velretorOpenFileDialog1.ShowDialog() == DialogResult.OK && velretorOpenFileDialog1.FileName != "" ) {
         int i = 0;
         try {
            FileStream tsr = new FileStream(velretorOpenFileDialog1.FileName , FileMode.Open);
            using ( StreamReader sr = new StreamReader(tsr) ) {
               // readOn stays true until state 4 finishes; an empty file skips parsing altogether.
               bool readOn = sr.Peek() >= 0;
               while ( readOn ) {
                  switch ( rtlState ) {
                     case 1:
                        text = sr.ReadLine();
                        i++;
                        // The first line must contain HEADER:: and the second RTA or RTL,
                        // according to the mode, compared in upper case; strFehler collects both
                        // checks.
                        strFehler |= !text.ToUpper().Contains("HEADER::");
                        text = sr.ReadLine();
                        i++;
                        if ( angular == true ) {
                           strFehler |= !text.ToUpper().Contains("RTA");
                        } else {
                           strFehler |= !text.ToUpper().Contains("RTL");
                        }
                        if ( !strFehler ) {//Data (Target-)
                           // Skips lines up to the one containing Target-count:. Reaching the end
                           // of the file here is reported as a bad file.
                           while ( text.IndexOf("Target-count:") < 0 ) {
                              text = sr.ReadLine();
                              i++;
                              if ( text == null ) {
                                 _ = VELRETORMessageBox.Show(null , CalvoLio_Resource.Param_Err_RTLfile);
                                 sr.Close(); return;
                              }
                           }
                           // The count is parsed from two characters after the colon, so exactly
                           // one separator character is skipped.
                           n_positions = System.UInt32.Parse(text.Substring(text.IndexOf(":") + 1 + 1));
                           //Data
                           text = sr.ReadLine();
                           i++;
                           // The line after the count line is read without being parsed; target
                           // lines follow in state 2.
                           rtlState = 2;
                        } else {
                           _ = VELRETORMessageBox.Show(null , CalvoLio_Resource.Param_Err_RTLfile);
                           sr.Close();
                           return;
                        }
                        break;
                     case 2:
                        // Progress is shown only while target lines are read, from characters
                        // consumed against the stream length.
                        line = (int)( ( (double)bytecount / tsr.Length ) * 100 );
                        if ( ( prevline != line ) )
                           compRef_MessagePBar(line);
                        prevline = line;

                        text = sr.ReadLine();
                        i++;
                        if ( text == null ) {
                           _ = VELRETORMessageBox.Show(null , CalvoLio_Resource.Param_Err_RTLfile);
                           sr.Close(); return;
                        }
                        // Every line before the one containing Flags is split on single spaces.
                        // Each non-empty token is a target position, so one line may carry
                        // several, and any token that isn't a number ends the import.
                        if ( text.IndexOf("Flags") < 0 ) {
                           if ( text != null ) {
                              bytecount += text.Length;

                              string [ ] items = text.Split(' ');
                              foreach ( string item in items ) {
                                 try {
                                    {
                                       if ( item != "" ) {
                                          positions.Add(Convert.ToDouble(item , inNumFormat));
                                          naxis++;
                                       }
                                    }
                                 } catch {
                                    _ = VELRETORMessageBox.Show(null , CalvoLio_Resource.Param_Err_RTLfile);
                                    sr.Close();
                                    return;
                                 }
                              }
                           }
                        } else {
                           // At the Flags line, the number of positions read must equal
                           // Target-count.
                           if ( naxis == n_positions ) {
                              rtlState = 3;
                           } else {
                              _ = VELRETORMessageBox.Show(null , CalvoLio_Resource.Param_Err_RTLfile);
                              sr.Close();
                              return;
                           }
                        }
                        break;
                     case 3://Data (Run\n Axis)
                        // The search starts with the Flags line itself and reads on to Run-count:,
                        // then later to Run Target Data:. A missing marker is reported as a bad
                        // file.
                        while ( text.IndexOf("Run-count:") < 0 ) {
                           text = sr.ReadLine();
                           i++;
                           if ( text == null ) {
                              _ = VELRETORMessageBox.Show(null , CalvoLio_Resource.Param_Err_RTLfile);
                              sr.Close(); return;
                           }
                        }
                        // Only one or two runs are accepted.
                        n_runs = UInt32.Parse(text.Substring(text.IndexOf(":") + 1));
                        if ( n_runs != 1 && n_runs != 2 ) {
                           _ = VELRETORMessageBox.Show(null , CalvoLio_Resource.Param_Err_RTLrun);
                           sr.Close(); return;
                        }
                        while ( text.IndexOf("Run Target Data:") < 0 ) {
                           text = sr.ReadLine();
                           i++;
                           if ( text == null ) {
                              _ = VELRETORMessageBox.Show(null , CalvoLio_Resource.Param_Err_RTLfile);
                              sr.Close(); return;
                           }
                        }
                        // From here on, naxis counts the data lines of the current run.
                        naxis = 0; rtlState = 4;
                        break;


                     case 4://Data (Run\n Axis)
                        //run = item nr, Axis  = first item, second item = errors
                        text = sr.ReadLine();
                        i++;
                        // Each data line starts with a run label before the first space and ends
                        // with the error after the last space; the first line sets the label of
                        // run one.
                        string focAxis = text.Substring(0 , text.IndexOf(" "));
                        double focAxErr = double.Parse(text.Substring(text.LastIndexOf(" ")) , inNumFormat);
                        // Multiplying by 180/π converts radians to degrees.
                        if ( angular == true ) { focAxErr *= 180 / Math.PI; }
                        errors.Add(focAxErr);
                        naxis++;

                        text = sr.ReadLine(); i++;

                        // Data lines are read until an empty line or the end of the file.
                        while ( ( text != null ) && ( text != "" ) ) {
                           switch ( runState ) {
                              case 1:
                                 string firstpart = text.Substring(text.LastIndexOf(" "));
                                 double valu = double.Parse(text.Substring(text.LastIndexOf(" ")) , inNumFormat);
                                 if ( angular == true ) { valu *= 180 / Math.PI; }
                                 // The error is stored before the label check, so the first line
                                 // of run two is already at index n_positions in errors when the
                                 // switch below happens.
                                 errors.Add(valu); naxis++;
                                 // A new label starts run two, which requires run one to have
                                 // exactly n_positions lines and Run-count to be 2. The last
                                 // target position is appended again, so the first point of run
                                 // two sits at the same position as the last of run one; the
                                 // second phase reads that repeat as the turning point.
                                 if ( focAxis != text.Substring(0 , text.IndexOf(" ")) ) {
                                    naxis--;
                                    if ( naxis != n_positions || n_runs != 2 ) {
                                       _ = VELRETORMessageBox.Show(null , CalvoLio_Resource.Param_Err_RTLfile);
                                       sr.Close(); return;
                                    }
                                    positions.Add(positions [ (int)n_positions - 1 ]);
                                    // The line just stored counts as the first line of run two.
                                    naxis = 1;
                                    runState = 2;
                                 }
                                 focAxis = text.Substring(0 , text.IndexOf(" "));
                                 break;
                              case 2:
                                 // Every line of run two must keep its label; a third label is
                                 // reported as a run error.
                                 if ( focAxis != text.Substring(0 , text.IndexOf(" ")) ) {
                                    _ = VELRETORMessageBox.Show(null , CalvoLio_Resource.Param_Err_RTLrun);
                                    sr.Close(); return;
                                 }
                                 focAxis = text.Substring(0 , text.IndexOf(" "));
                                 valu = double.Parse(text.Substring(text.LastIndexOf(" ")) , inNumFormat);
                                 if ( angular == true ) { valu *= 180 / Math.PI; }
                                 errors.Add(valu);
                                 naxis++;
                                 // Run two walks the targets backwards: its k-th line uses
                                 // position n_positions - k, so with targets 0, 10, 20 its lines
                                 // map to 20, 10, 0.
                                 positions.Add(positions [ (int)( n_positions - naxis ) ]);
                                 break;
                           }
                           text = sr.ReadLine();
                           i++;
                        }
                        sr.Close();
                        readOn = false;
                        // The last run read must contain exactly n_positions lines.
                        if ( naxis != n_positions ) {
                           _ = VELRETORMessageBox.Show(null , CalvoLio_Resource.Param_Err_RTLfile);
                           return;
                        }
                        // All errors become relative to the first one. errors[0] is cleared only
                        // after the loop, because every subtraction still needs its original
                        // value.
                        for ( int n = 1 ; n < errors.Count ; n++ ) {
                           errors [ n ] -= errors [ 0 ];
                        }
                        errors [ 0 ] = 0;
                        break;
                  }

               }
            }
         } catch ( Exception ex ) {
            _ = VELRETORMessageBox.Show(this , CalvoLio_Resource.Compen_ReadErr + i + "\n" + ex.Message);
            return;
         }
         //check for ascending order!
         if ( positions.Count > 1 && positions [ 0 ] > positions [ 1 ] ) {
            // Descending data is turned upward. A single run is reversed as a whole. With two
            // runs, the two blocks of n_positions entries swap places: run one 20, 10, 0 and run
            // two 0, 10, 20 become 0, 10, 20 then 20, 10, 0, which keeps the repeated position at
            // the turn.
            if ( n_runs == 1 ) {
               errors.Reverse();
               positions.Reverse();
            } else {
               //every run his one array of positions+errors...
               for ( int n = 0 ; n < n_positions ; n++ ) {
                  {
                     double err = errors [ n ];
                     double pos = positions [ n ];
                     errors [ n ] = errors [ n + (int)n_positions ];
                     positions [ n ] = positions [ n + (int)n_positions ];
                     errors [ n + (int)n_positions ] = err;
                     positions [ n + (int)n_positions ] = pos;
                  }
               }
            }
         }
         try {
            naxis = 0;
            if ( n_runs == 2 ) {
               // With two runs both blocks are processed, so the loop bound doubles.
               n_positions *= 2;
            }
            while ( naxis < n_positions ) {
               // Progress here follows the number of points processed.
               line = (int)( ( (double)naxis / n_positions ) * 100 );
               if ( ( prevline != line ) )
               {
                  compRef_MessagePBar(line);
               }
               prevline = line;
               bytecount += text?.Length ?? 0;
               double pos_val = positions [ (int)naxis ];
               // Uses the same interval, zero and turning-point logic as the second NCT reader,
               // but the interval test uses a fixed tolerance of 1.0E-06 while the cycle test uses
               // CompenEpsilon. With targets 0, 10, 20 and start 1, keys 1 to 3 are filled; the
               // repeat at 20 sets end 3, endplusval 4 and key 6, and the return run then fills
               // keys 6, 5, 4.
               if ( NCTteachList.Count == 1 ) {
                  deltaV = Math.Abs(pos_val - prevAxisValue);
                  zero = (int)( ( 0 - prevAxisValue ) / deltaV ) + start;
               } else if ( ( NCTteachList.Count > 1 ) && ( ( Math.Abs(Math.Abs(pos_val - prevAxisValue) - deltaV) ) > 1.0E-06 ) ) {
                  if ( ( Math.Abs(pos_val - prevAxisValue) < 1.0E-06 ) && ( BDC == false ) ) {
                     BDC = true;
                     end = start + NCTteachList.Count - 1;
                     endplusval = end + 1;
                     if ( checkCYC.Checked == true ) {
                        endplus = Math.Abs(pos_val - ( ( start - zero ) * deltaV ));
                        if ( ( Math.Abs(endplus % deltaV) ) > CompenEpsilon ) {
                           throw new System.ArgumentException("Distance of Cycle Error!");
                        }
                     }
                     //pruefung, ob wert gleich und eins darunter liegt
                     //pruefung, ob abstand ok ist
                     NCTlistpos = endplusval + end - start;
                  } else {
                     throw new System.ArgumentException("Interval Error");
                  }
               }
               //pos_val -> Position von NCT
               float compensationVal = 0;
               // The error is divided by 1000 to give the compensation value, so 5 becomes 0.005,
               // and the result must stay within 10 in magnitude.
               compensationVal = (float)( errors [ (int)naxis ] / 1000 );
               if ( Math.Abs(compensationVal) > 10 ) {
                  throw new System.ArgumentException("Compensation value >10mm");
               }
               // With overwriteExistVals the value stands alone; otherwise it is added to compRef.
               // A key that repeats ends the import through SortedList.Add.
               if ( overwriteExistVals ) {
                  NCTteachList.Add(NCTlistpos , compensationVal);
               } else {
                  NCTteachList.Add(NCTlistpos , compensationVal + compRef [ NCTlistpos ]);
               }
               if ( BDC == true ) {
                  NCTlistpos--;
               } else {
                  NCTlistpos++;
               }
               prevAxisValue = pos_val; naxis++;
            }
            // Without a turn, end is the last key written, and the cycle distance is the span (end
            // - start) * deltaV.
            if ( BDC == false ) {
               end = start + NCTteachList.Count - 1;
               if ( checkCYC.Checked == true ) {
                  endplus = Math.Abs(( end - start ) * deltaV);
                  if ( ( Math.Abs(endplus % deltaV) ) > CompenEpsilon ) {
                     throw new System.ArgumentException("Distance of Cycle Error!");
                  }
               }
            }
            // Merge and write-back work as in the NCT readers.
            saved = false;
            textInterVal.Text = deltaV.ToString(inNumFormat);
            for ( int l = 0 ; l < NCTteachList.Count ; l++ ) {
               try {
                  modList.Add(NCTteachList.GetKey(l) , NCTteachList.GetByIndex(l));
               } catch ( ArgumentException ) {
                  modList [ NCTteachList.GetKey(l) ] = NCTteachList.GetByIndex(l);
               }
            }
            textInterVal.Text = deltaV.ToString(inNumFormat);
            textZero.Text = zero.ToString();
            textSmall.Text = start.ToString();
            textLarge.Text = end.ToString();
            textDir.Text = endplusval.ToString();
            textDist.Text = endplus.ToString(inNumFormat);
            checkBDC.Checked = BDC;
            dGrRelation();
         } catch ( Exception ex ) {
            // Failures in this phase report the point index naxis rather than a line number.
            _ = VELRETORMessageBox.Show(this , CalvoLio_Resource.Compen_ReadErr_Point + naxis + "\n" + ex.Message);
         }
      }
   }

   /* Text format:
    ;Design Axis Position;ReadBack Axis Position;Setpoint Readback Error..
    *     
    *     ;[[LinearSensorHead]][[TaperSensorMod]]
  * ;Axis:      ==       -
  * ;Units:     ==       mm
  * ;Sample:    ==       Nominal Overlap
  * ;Mode:      ==       Setpoint
  * ;DOF:       ==       X
  * ;Export Date==        Donnerstag, 26. Juni 2008 13:48:10
  * ;MIN:       ==        -521,000000
  * ;MAX:       ==         418,000000
  * ;Step: Input ==           1,000000
  * ;Step:Actual ==           1,000000
  * 
  * ;Design Axis Pos.;ReadBack Axis Pos;
  -521,000000    -8,19250E-7
  -520,000000    -8,19250E-7

    *     Design Axis Position;ReadBack Axis Position;Setpoint Readback Error (reverse Axis first Min first)
-90,000000;   -90,0000009;        0,0000000000

     */
   private void readPitchTXT_Renishaw_CSV ( ) {
      // This filter stays on the shared dialog for later opens.
      velretorOpenFileDialog1.Filter = "CSV files (*.csv)|*.csv|" + "All files (*.*)|*.*";
      if ( velretorOpenFileDialog1.ShowDialog() == DialogResult.OK && velretorOpenFileDialog1.FileName != "" ) {
         int i = 0;
         try {
            int line , prevline = 0;
            long bytecount = 0;
            string text = "";
            //Pruefeingabe:
            checkVal(1);
            double deltaV = 0;
            double prevAxisVal = 0;
            int zero = 0;
            int start = Convert.ToInt32(textSmall.Text);
            int end = 0;
            int endplus = 0;
            double endplusAxisVal = 0;
            bool BDC = false;
            int NCTlistpos = start;
            SortedList NCTteachList = new SortedList();

            FileStream tsr = new FileStream(velretorOpenFileDialog1.FileName , FileMode.Open);
            using ( StreamReader sr = new StreamReader(tsr) ) {
               while ( sr.Peek() >= 0 ) {
                  line = (int)( ( (double)bytecount / tsr.Length ) * 100 );
                  if ( ( prevline != line ) )
                     compRef_MessagePBar(line);
                  prevline = line;
                  text = sr.ReadLine();
                  bytecount += text.Length;
                  i++;
                  text = text.Trim();
                  // Each line must be splittable by textsearch and start with a semicolon; any
                  // line without one, such as a header line, ends the import.
                  if ( textsearch(text) < 0 )
                     throw new System.ArgumentException("Limiter Error");
                  if ( text [ 0 ] != ';' )
                     throw new System.ArgumentException("Limiter Error");
                  {
                     double NCTaxis = 0;      //wert in Row1
                     int offsetToValInStr = 0, rest = 0, countOfSemicolons = 0, posOfOffsetToValInStr = 0, posOfTerminateCharPos= 0;
                     // Locates the field after the fifth semicolon: one position is set just after
                     // semicolon five and the other just after semicolon six, and the value spans
                     // between them, minus that semicolon. For ";a;b;c;d; -90,0;-90,0000009;" the
                     // field is " -90,0".
                     while ( ( ( offsetToValInStr = text.IndexOf(';' , rest) ) != -1 ) && ( countOfSemicolons <= 5 ) ) {
                        {
                           rest = offsetToValInStr + 1;
                           if ( countOfSemicolons == 4 )
                              posOfOffsetToValInStr = rest;
                           if ( countOfSemicolons == 5 )
                              posOfTerminateCharPos = rest;
                           countOfSemicolons++;
                        }
                     }
                     while ( text [ posOfOffsetToValInStr ] == ' ' ) posOfOffsetToValInStr++;
                     // Leading spaces are skipped first. A line with fewer than six semicolons
                     // leaves the end position at 0, so Substring gets a negative length and the
                     // import stops with a read error.
                     NCTaxis = Convert.ToDouble(text.Substring(posOfOffsetToValInStr , posOfTerminateCharPos - posOfOffsetToValInStr - 1) , inNumFormat);

                     // Uses the same interval, zero and turning-point logic as the second NCT
                     // reader, with CompenEpsilon as the tolerance.
                     if ( NCTteachList.Count == 1 ) {
                        deltaV = Math.Abs(NCTaxis - prevAxisVal);
                        zero = (int)( ( 0 - prevAxisVal ) / deltaV ) + start;
                     } else if ( ( NCTteachList.Count > 1 ) && ( ( Math.Abs(Math.Abs(NCTaxis - prevAxisVal) - deltaV) ) > CompenEpsilon ) ) {
                        if ( ( Math.Abs(NCTaxis - prevAxisVal) < CompenEpsilon ) && ( BDC == false ) ) {
                           BDC = true;
                           end = start + NCTteachList.Count - 1;
                           endplus = end + 1;
                           if ( checkCYC.Checked == true ) {
                              endplusAxisVal = Math.Abs(NCTaxis - ( ( start - zero ) * deltaV ));
                              if ( ( Math.Abs(endplusAxisVal % deltaV) ) > CompenEpsilon ) {
                                 throw new System.ArgumentException("Distance of Cycle Error!");
                              }
                           }
                           //pruefung, ob wert gleich und eins darunter liegt
                           //pruefung, ob abstand ok ist
                           NCTlistpos = endplus + end - start;
                        } else {
                           throw new System.ArgumentException("Interval Error");
                        }
                     }


                     float compensationVal = 0;
                     rest = 0; offsetToValInStr = 0; countOfSemicolons = 0; posOfOffsetToValInStr = 0; posOfTerminateCharPos = 0;
                     // The measured value is the next field, between semicolons six and seven
                     // (-90,0000009 in the example above); the compensation value is that field
                     // minus the axis value.
                     while ( ( ( offsetToValInStr = text.IndexOf(';' , rest) ) != -1 ) && ( countOfSemicolons <= 6 ) ) {
                        {
                           rest = offsetToValInStr + 1;
                           if ( countOfSemicolons == 5 )
                              posOfOffsetToValInStr = rest;
                           if ( countOfSemicolons == 6 )
                              posOfTerminateCharPos = rest;
                           countOfSemicolons++;
                        }
                     }
                     while ( text [ posOfOffsetToValInStr ] == ' ' ) posOfOffsetToValInStr++;
                     compensationVal = Convert.ToSingle(Convert.ToDouble(text.Substring(posOfOffsetToValInStr , posOfTerminateCharPos - posOfOffsetToValInStr - 1) , inNumFormat) - NCTaxis , inNumFormat);
                     if ( Math.Abs(compensationVal) > 10 ) {
                        throw new System.ArgumentException("Compensation value >10mm");
                     }
                     // With overwriteExistVals the value stands alone; otherwise it is added to
                     // compRef.
                     if ( overwriteExistVals ) {
                        NCTteachList.Add(NCTlistpos , compensationVal);
                     } else {
                        NCTteachList.Add(NCTlistpos , compensationVal + compRef [ NCTlistpos ]);
                     }

                     // After the turn, keys count down.
                     if ( BDC == true ) {
                        NCTlistpos--;
                     } else {
                        NCTlistpos++;
                     }
                     prevAxisVal = NCTaxis;
                  }
               }
            }
            // Without a turn, end is the last key written, and the cycle distance is the span (end
            // - start) * deltaV.
            if ( BDC == false ) {
               end = start + NCTteachList.Count - 1;
               if ( checkCYC.Checked == true ) {
                  endplusAxisVal = Math.Abs(( end - start ) * deltaV);
                  if ( ( Math.Abs(endplusAxisVal % deltaV) ) > CompenEpsilon ) {
                     throw new System.ArgumentException("Distance of Cycle Error!");
                  }
               }
            }
            saved = false;
            textInterVal.Text = deltaV.ToString(inNumFormat);
            // Merge into modList, overwriting any keys that already exist.
            for ( int l = 0 ; l < NCTteachList.Count ; l++ ) {
               try {
                  modList.Add(NCTteachList.GetKey(l) , NCTteachList.GetByIndex(l));
               } catch ( ArgumentException ) {
                  modList [ NCTteachList.GetKey(l) ] = NCTteachList.GetByIndex(l);
               }
            }
            // The derived parameters replace the form fields, and checkBDC shows whether a return
            // run was found.
            textInterVal.Text = deltaV.ToString(inNumFormat);
            textZero.Text = zero.ToString();
            textSmall.Text = start.ToString();
            textLarge.Text = end.ToString();
            textDir.Text = endplus.ToString();
            textDist.Text = endplusAxisVal.ToString(inNumFormat);
            checkBDC.Checked = BDC;
            dGrRelation();

         } catch ( Exception ex ) {
            _ = VELRETORMessageBox.Show(this , CalvoLio_Resource.Compen_ReadErr + i + "\n" + ex.Message);
         }

      }
   }

   #endregion

   /// <summary>
   /// Sets every item listed in bs to 0 in modList, adding keys that are missing, then sets saved
   /// to false and calls dGrRelation. Any exception, such as an item that isn't a ListAr, is
   /// swallowed, and items zeroed before it stay zeroed.
   /// </summary>
   private void menu_ClrPoints_Command ( ) {
      try {
         foreach ( object o in bs.List ) {
            Form_Compen.ListAr taskItem = (Form_Compen.ListAr)o;
            try {
               modList.Add(taskItem.Id , 0f);
            } catch ( ArgumentException ) {
               modList [ taskItem.Id ] = 0f;
            }
         }
         saved = false;
         dGrRelation();
      } catch {
      }
   }

   #region use onlyx axis of MsprogOffAxis
   /// <summary>
   /// The off-axis panel excludes menu_Prg: while menu_Prg is checked, the off-axis item is
   /// unchecked and nothing else happens. Otherwise the panel is initialized, the active text box
   /// index is reset to 0 and the panel is centred in the form (an 800-wide form and a 300-wide
   /// panel give x = 250). The panel is then shown or hidden to match the off-axis item's check
   /// state.
   /// </summary>
   private void menu_PrgOffAxis_Command ( ) {
      if ( menu_Prg.Checked == true ) {
         menu_PrgOffAxis.Checked = false;
      } else {
         Init_MeasprogOffAxis();
         activeOffAxis_TextBox = 0;
         int x = ( Width / 2 ) - ( panelPrg_OffAxis.Width / 2 );
         int y = ( Height / 2 ) - ( panelPrg_OffAxis.Height / 2 );
         panelPrg_OffAxis.Location = new Point(x , y);
         panelPrg_OffAxis.Visible = menu_PrgOffAxis.Checked;
      }
   }
   #endregion

}
