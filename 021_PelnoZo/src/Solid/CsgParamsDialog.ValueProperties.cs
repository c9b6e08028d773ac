/*
 * Converts the dialog's text boxes and check boxes into typed values for callers, and back again.
 * The light-direction, material, timing and contrast getters repair their box in place: short text
 * has its commas replaced by dots and is parsed with the invariant culture, while empty, overlong
 * or out-of-range text is overwritten with a default, which is then returned. The other numeric
 * getters instead set the shared error flag, store 4 in Parerror, and return -50 or a default, so
 * a caller checks Paramerror and Parerr afterwards. Float setters write the value with commas
 * turned into dots, and usernumtextbox1c and Resolutionc also move their linked value controls.
 * lightpos_keyup colours an indicator by whether all three light components are integers from 0 to
 * 100.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace PelnoZo.Solid
{
    public partial class CsgParamsDialog : CalraDor.TouchRealForm
    {
        /// <summary>
        /// Judges the three light-direction boxes and shows the verdict on lightpictrld. All three
        /// must be non-empty, at most 16 characters long and whole numbers from 0 to 100 to get a
        /// green background; e.g. 0, 50 and 100 pass, while 101 or -1 do not.
        /// </summary>
        private void lightpos_keyup(object sender, KeyEventArgs e)
        {
            try
            {
                if ((LightdirectionX.Text == string.Empty || LightdirectionX.Text.Length > 16) ||
                    (LightdirectionY.Text == string.Empty || LightdirectionY.Text.Length > 16) ||
                    (LightdirectionZ.Text == string.Empty || LightdirectionZ.Text.Length > 16))
                {
                    // Empty or overlong text gets the Fault glyph on a black background without
                    // any attempt to parse.
                    lightpictrld.GlyphImage = Solid.Fault;
                    lightpictrld.BackColor = Color.FromArgb(0, 0, 0);
                }
                else
                {
                    // Convert.ToInt32 uses the current culture and accepts only whole numbers, so
                    // text such as 1.5 throws FormatException and ends in the catch below.
                    int lightX = Convert.ToInt32(LightdirectionX.Text);
                    int lightY = Convert.ToInt32(LightdirectionY.Text);
                    int lightZ = Convert.ToInt32(LightdirectionZ.Text);
                    if (lightX < 101 && lightX >= 0 && (lightY < 101 && lightY >= 0) && (lightZ < 101 && lightZ >= 0))
                        lightpictrld.BackColor = Color.FromArgb(0, 180, 0);
                    else
                    {
                        lightpictrld.GlyphImage = Solid.Fault;
                        // Parsed but out of range: Fault glyph on a near-black background, which
                        // differs from the pure black used for empty or overlong text.
                        lightpictrld.BackColor = Color.FromArgb(10, 0, 0);
                    }
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                // Text that does not parse, or a number too large for Int32, only swaps in the
                // Fault glyph; the background keeps its current colour.
                lightpictrld.GlyphImage = Solid.Fault;
            }
        }

        public float LighdirectionXe
        {
            // Reading changes the box. Text of one to three characters keeps its value with commas
            // turned into dots, e.g. "2,5" becomes "2.5" and 2.5 is returned. Empty or longer
            // text, such as "12.5", is replaced by "10", and 10 is returned.
            get
            {
                try
                {
                    if (LightdirectionX.Text != string.Empty && LightdirectionX.Text.Length < 4)
                        LightdirectionX.Text = LightdirectionX.Text.Replace(',', '.');
                    else
                        LightdirectionX.Text = "10";
                    // The invariant culture always treats the dot as the decimal separator,
                    // whatever the user's locale, which is why commas are replaced first.
                    return Convert.ToSingle(LightdirectionX.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    // Text such as "abc" fails here; 10 is returned, but the box keeps the text as
                    // typed.
                    return 10f;
                }
            }
            set
            {
                // value.ToString() follows the current culture, so replacing the comma keeps the
                // box in the form the invariant-culture getter reads.
                LightdirectionX.Text = value.ToString();
                LightdirectionX.Text = LightdirectionX.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Same repair-and-parse rules as LighdirectionXe, applied to the Y box.
        /// </summary>
        public float LighdirectionYe
        {
            get
            {
                try
                {
                    if (LightdirectionY.Text != string.Empty && LightdirectionY.Text.Length < 4)
                        LightdirectionY.Text = LightdirectionY.Text.Replace(',', '.');
                    else
                        LightdirectionY.Text = "10";
                    return Convert.ToSingle(LightdirectionY.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    return 10f;
                }
            }
            set
            {
                LightdirectionY.Text = value.ToString();
                LightdirectionY.Text = LightdirectionY.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Same repair-and-parse rules as LighdirectionXe, applied to the Z box.
        /// </summary>
        public float LighdirectionZe
        {
            get
            {
                try
                {
                    if (LightdirectionZ.Text != string.Empty && LightdirectionZ.Text.Length < 4)
                        LightdirectionZ.Text = LightdirectionZ.Text.Replace(',', '.');
                    else
                        LightdirectionZ.Text = "10";
                    return Convert.ToSingle(LightdirectionZ.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    return 10f;
                }
            }
            set
            {
                LightdirectionZ.Text = value.ToString();
                LightdirectionZ.Text = LightdirectionZ.Text.Replace(',', '.');
            }
        }

        public float materialexp
        {
            // Text of one to three characters is parsed first and kept only if the value lies
            // strictly between 0 and 101, so "0" and "101" are both replaced by "10"; empty or
            // longer text is replaced as well. The final parse of the box text gives the result.
            get
            {
                try
                {
                    if (materialexponent.Text != string.Empty && materialexponent.Text.Length < 4)
                    {
                        float single = Convert.ToSingle(materialexponent.Text, System.Globalization.CultureInfo.InvariantCulture);
                        if (single > 0.0 && single < 101.0)
                            materialexponent.Text = materialexponent.Text.Replace(',', '.');
                        else
                            materialexponent.Text = "10";
                    }
                    else
                        materialexponent.Text = "10";
                    return Convert.ToSingle(materialexponent.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    // A FormatException from either parse returns 10 and leaves the box text as
                    // typed.
                    return 10f;
                }
            }
            set
            {
                materialexponent.Text = value.ToString();
                materialexponent.Text = materialexponent.Text.Replace(',', '.');
            }
        }

        public float AutoLHChangeTime
        {
            // Allows up to four characters and a value from 0 inclusive to 3000 exclusive; e.g.
            // "2500" is kept, while "3000" and "12000" become "200", the default that is then
            // returned.
            get
            {
                try
                {
                    if (AutoLHChangeTimeC.Text != string.Empty && AutoLHChangeTimeC.Text.Length < 5)
                    {
                        float single = Convert.ToSingle(AutoLHChangeTimeC.Text, System.Globalization.CultureInfo.InvariantCulture);
                        if (single >= 0.0 && single < 3000.0)
                            AutoLHChangeTimeC.Text = AutoLHChangeTimeC.Text.Replace(',', '.');
                        else
                            AutoLHChangeTimeC.Text = "200";
                    }
                    else
                        AutoLHChangeTimeC.Text = "200";
                    return Convert.ToSingle(AutoLHChangeTimeC.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    return 200f;
                }
            }
            set
            {
                AutoLHChangeTimeC.Text = value.ToString();
                AutoLHChangeTimeC.Text = AutoLHChangeTimeC.Text.Replace(',', '.');
            }
        }

        public float basiccontrast
        {
            // Accepts one to three characters in the open range from -30 to 1001. Three characters
            // cannot reach the upper bound, so in effect "-29" to "999" pass, while "-30" or empty
            // text become "70".
            get
            {
                try
                {
                    if (contrast.Text != string.Empty && contrast.Text.Length < 4)
                    {
                        float single = Convert.ToSingle(contrast.Text, System.Globalization.CultureInfo.InvariantCulture);
                        if (single > -30.0 && single < 1001.0)
                            contrast.Text = contrast.Text.Replace(',', '.');
                        else
                            contrast.Text = "70";
                    }
                    else
                        contrast.Text = "70";
                    return Convert.ToSingle(contrast.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    return 70f;
                }
            }
            set
            {
                contrast.Text = value.ToString();
                contrast.Text = contrast.Text.Replace(',', '.');
            }
        }

        public float HQdrawtimeout
        {
            // Accepts up to six characters strictly between 200 and 300001, so "201" to "300000"
            // pass, while "200", "150" or the seven-character "1000000" become "5000".
            get
            {
                try
                {
                    if (drawtimeout.Text != string.Empty && drawtimeout.Text.Length < 7)
                    {
                        float single = Convert.ToSingle(drawtimeout.Text, System.Globalization.CultureInfo.InvariantCulture);
                        if (single > 200.0 && single < 300001.0)
                            drawtimeout.Text = drawtimeout.Text.Replace(',', '.');
                        else
                            drawtimeout.Text = "5000";
                    }
                    else
                        drawtimeout.Text = "5000";
                    return Convert.ToSingle(drawtimeout.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    return 5000f;
                }
            }
            set
            {
                drawtimeout.Text = value.ToString();
                drawtimeout.Text = drawtimeout.Text.Replace(',', '.');
            }
        }

        public bool checkbasicarea
        {
            // Converts the CheckState enum through its underlying number, so Indeterminate reads
            // as true, like Checked; the setter only ever writes Checked or Unchecked.
            get
            {
                return Convert.ToBoolean(basicareacheckbox.CheckState);
            }
            set
            {
                if (value)
                    basicareacheckbox.CheckState = CheckState.Checked;
                else
                    basicareacheckbox.CheckState = CheckState.Unchecked;
            }
        }

        public bool CheckDent
        {
            // CheckDent and the properties after it, through ChangeCoordXY, read Checked directly
            // and write either Checked or Unchecked.
            get
            {
                return Convert.ToBoolean(dentistcheckbox.Checked);
            }
            set
            {
                if (value)
                    dentistcheckbox.CheckState = CheckState.Checked;
                else
                    dentistcheckbox.CheckState = CheckState.Unchecked;
            }
        }

        public bool CheckDrawTime
        {
            get
            {
                return Convert.ToBoolean(DrawTime.Checked);
            }
            set
            {
                if (value)
                    DrawTime.CheckState = CheckState.Checked;
                else
                    DrawTime.CheckState = CheckState.Unchecked;
            }
        }

        public bool InvertXCoord
        {
            get
            {
                return Convert.ToBoolean(CheckInvertXCoord.Checked);
            }
            set
            {
                if (value)
                    CheckInvertXCoord.CheckState = CheckState.Checked;
                else
                    CheckInvertXCoord.CheckState = CheckState.Unchecked;
            }
        }

        public bool InvertYCoord
        {
            get
            {
                return Convert.ToBoolean(CheckInvertYCoord.Checked);
            }
            set
            {
                if (value)
                    CheckInvertYCoord.CheckState = CheckState.Checked;
                else
                    CheckInvertYCoord.CheckState = CheckState.Unchecked;
            }
        }

        public bool InvertZCoord
        {
            get
            {
                return Convert.ToBoolean(CheckInvertZCoord.Checked);
            }
            set
            {
                if (value)
                    CheckInvertZCoord.CheckState = CheckState.Checked;
                else
                    CheckInvertZCoord.CheckState = CheckState.Unchecked;
            }
        }

        public bool ChangeCoordXY
        {
            get
            {
                return Convert.ToBoolean(CheckChangeXY.Checked);
            }
            set
            {
                if (value)
                    CheckChangeXY.CheckState = CheckState.Checked;
                else
                    CheckChangeXY.CheckState = CheckState.Unchecked;
            }
        }

        public int SectionSplitterNumboxc
        {
            // Parses with the current culture as a whole number. Text that is not an integer, or
            // does not fit in Int32, sets the error flag and code 4 and returns -50, so a result
            // of -50 always comes with Paramerror set.
            get
            {
                try
                {
                    return Convert.ToInt32(SectionSplitterNumbox.Text);
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                {
                    error = true;
                    Parerror = 4;
                    return -50;
                }
            }
            set
            {
                SectionSplitterNumbox.Text = value.ToString();
            }
        }

        public float MCTresholdangleTbox
        {
            get
            {
                // Commas become dots in the box before any check. Empty or overlong text sets the
                // flag and code 4, but parsing still goes ahead: empty text then throws and
                // returns -50, while a 17-character number still parses and is returned with the
                // flag set.
                try
                {
                    epsilonMCnumtextbox.Text = epsilonMCnumtextbox.Text.Replace(',', '.');
                    if (epsilonMCnumtextbox.Text == string.Empty || epsilonMCnumtextbox.Text.Length > 16)
                    {
                        error = true;
                        Parerror = 4;
                    }
                    // After the replacement the invariant culture reads "0,5" as 0.5.
                    return Convert.ToSingle(epsilonMCnumtextbox.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    error = true;
                    Parerror = 4;
                    return -50f;
                }
            }
            set
            {
                epsilonMCnumtextbox.Text = value.ToString();
                epsilonMCnumtextbox.Text = epsilonMCnumtextbox.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Same replacement, length check and -50 failure result as MCTresholdangleTbox, for
        /// atomicnumtextbox.
        /// </summary>
        public float atomicnumtextboxc
        {
            get
            {
                try
                {
                    atomicnumtextbox.Text = atomicnumtextbox.Text.Replace(',', '.');
                    if (atomicnumtextbox.Text == string.Empty || atomicnumtextbox.Text.Length > 16)
                    {
                        error = true;
                        Parerror = 4;
                    }
                    return Convert.ToSingle(atomicnumtextbox.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    error = true;
                    Parerror = 4;
                    return -50f;
                }
            }
            set
            {
                atomicnumtextbox.Text = value.ToString();
                atomicnumtextbox.Text = atomicnumtextbox.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Same replacement, length check and -50 failure result as MCTresholdangleTbox, for
        /// maxErrornumtextbox.
        /// </summary>
        public float maxErrornumtextboxc
        {
            get
            {
                try
                {
                    maxErrornumtextbox.Text = maxErrornumtextbox.Text.Replace(',', '.');
                    if (maxErrornumtextbox.Text == string.Empty || maxErrornumtextbox.Text.Length > 16)
                    {
                        error = true;
                        Parerror = 4;
                    }
                    return Convert.ToSingle(maxErrornumtextbox.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    error = true;
                    Parerror = 4;
                    return -50f;
                }
            }
            set
            {
                maxErrornumtextbox.Text = value.ToString();
                maxErrornumtextbox.Text = maxErrornumtextbox.Text.Replace(',', '.');
            }
        }

        public float usernumtextbox1c
        {
            // Unlike the getters above, empty or overlong text is reset to "1" before parsing, so
            // that case returns 1 with the flag set; a FormatException also returns 1 but leaves
            // the text as typed.
            get
            {
                try
                {
                    usernumtextbox1.Text = usernumtextbox1.Text.Replace(',', '.');
                    if (usernumtextbox1.Text == string.Empty || usernumtextbox1.Text.Length > 16)
                    {
                        error = true;
                        Parerror = 4;
                        usernumtextbox1.Text = "1";
                    }
                    return Convert.ToSingle(usernumtextbox1.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    error = true;
                    Parerror = 4;
                    return 1f;
                }
            }
            set
            {
                // Writes the text and then moves MCstepRes through ChangeMCstepRes; e.g. 2.5 puts
                // it at 250, while 12 is out of range and puts it at 100.
                try
                {
                    usernumtextbox1.Text = value.ToString();
                    usernumtextbox1.Text = usernumtextbox1.Text.Replace(',', '.');
                    ChangeMCstepRes(value);
                }
                catch (FormatException ex)
                {
                    error = true;
                    Parerror = 4;
                }
            }
        } 

        public float Resolutionc
        {
            // The result comes from MCQuality, not from the text. A bad Resolution box is only
            // flagged with code 4 and reset to "64", while the returned number is still the
            // control's current value.
            get
            {
                try
                {
                    Resolution.Text = Resolution.Text.Replace('.', ',');
                    if (Resolution.Text == string.Empty || Resolution.Text.Length > 3)
                    {
                        error = true;
                        Parerror = 4;
                        Resolution.Text = "64";
                    }
                    return Convert.ToSingle(MCQuality.Value);
                }
                catch (FormatException ex)
                {
                    error = true;
                    Parerror = 4;
                    return 64f;
                }
            }
            set
            {
                // The text always shows the given value, but MCQuality takes it only when it is
                // above 30 and at most 128; e.g. 100 sets both to 100, while 200 shows "200" and
                // puts the control at 64. Convert.ToInt32 rounds half to even, so 30.5 lands on
                // 30.
                try
                {
                    Resolution.Text = value.ToString();
                    Resolution.Text = Resolution.Text.Replace(',', '.');
                    if (value > 30.0 && value <= 128.0)
                        MCQuality.Value = Convert.ToInt32(value);
                    else
                        MCQuality.Value = 64;
                }
                catch (Exception ex)
                {
                    // Any exception, such as a value the control rejects, also leaves MCQuality at
                    // 64.
                    MCQuality.Value = 64;
                }
            }
        }

        /// <summary>
        /// The MCSwitchNNc properties from here on map check boxes to booleans. MCSwitch1c and
        /// MCSwitch14c assign Checked, while the rest assign CheckState; each setter writes only a
        /// checked or an unchecked state.
        /// </summary>
        public bool MCSwitch1c
        {
            get
            {
                return Convert.ToBoolean(MCswitch1.Checked);
            }
            set
            {
                if (value)
                    MCswitch1.Checked = true;
                else
                    MCswitch1.Checked = false;
            }
        }

        public bool MCSwitch2c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch2.Checked);
            }
            set
            {
                if (value)
                    MCSwitch2.CheckState = CheckState.Checked;
                else
                    MCSwitch2.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch3c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch3.Checked);
            }
            set
            {
                if (value)
                    MCSwitch3.CheckState = CheckState.Checked;
                else
                    MCSwitch3.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch5c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch5.Checked);
            }
            set
            {
                if (value)
                    MCSwitch5.CheckState = CheckState.Checked;
                else
                    MCSwitch5.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch6c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch6.Checked);
            }
            set
            {
                if (value)
                    MCSwitch6.CheckState = CheckState.Checked;
                else
                    MCSwitch6.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch7c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch7.Checked);
            }
            set
            {
                if (value)
                    MCSwitch7.CheckState = CheckState.Checked;
                else
                    MCSwitch7.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch8c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch8.Checked);
            }
            set
            {
                if (value)
                    MCSwitch8.CheckState = CheckState.Checked;
                else
                    MCSwitch8.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch9c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch9.Checked);
            }
            set
            {
                if (value)
                    MCSwitch9.CheckState = CheckState.Checked;
                else
                    MCSwitch9.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch10c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch10.Checked);
            }
            set
            {
                if (value)
                    MCSwitch10.CheckState = CheckState.Checked;
                else
                    MCSwitch10.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch11c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch11.Checked);
            }
            set
            {
                if (value)
                    MCSwitch11.CheckState = CheckState.Checked;
                else
                    MCSwitch11.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch12c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch12.Checked);
            }
            set
            {
                if (value)
                    MCSwitch12.CheckState = CheckState.Checked;
                else
                    MCSwitch12.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch13c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch13.Checked);
            }
            set
            {
                if (value)
                    MCSwitch13.CheckState = CheckState.Checked;
                else
                    MCSwitch13.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch14c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch14.Checked);
            }
            set
            {
                if (value)
                    MCSwitch14.Checked = true;
                else
                    MCSwitch14.Checked = false;
            }
        }

        public bool MCSwitch15c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch15.Checked);
            }
            set
            {
                if (value)
                    MCSwitch15.CheckState = CheckState.Checked;
                else
                    MCSwitch15.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch16c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch16.Checked);
            }
            set
            {
                if (value)
                    MCSwitch16.CheckState = CheckState.Checked;
                else
                    MCSwitch16.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch17c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch17.Checked);
            }
            set
            {
                if (value)
                    MCSwitch17.CheckState = CheckState.Checked;
                else
                    MCSwitch17.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch18c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch18.Checked);
            }
            set
            {
                if (value)
                    MCSwitch18.CheckState = CheckState.Checked;
                else
                    MCSwitch18.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch19c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch19.Checked);
            }
            set
            {
                if (value)
                    MCSwitch19.CheckState = CheckState.Checked;
                else
                    MCSwitch19.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch20c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch20.Checked);
            }
            set
            {
                if (value)
                    MCSwitch20.CheckState = CheckState.Checked;
                else
                    MCSwitch20.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch21c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch21.Checked);
            }
            set
            {
                if (value)
                    MCSwitch21.CheckState = CheckState.Checked;
                else
                    MCSwitch21.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch22c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch22.Checked);
            }
            set
            {
                if (value)
                    MCSwitch22.CheckState = CheckState.Checked;
                else
                    MCSwitch22.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch23c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch23.Checked);
            }
            set
            {
                if (value)
                    MCSwitch23.CheckState = CheckState.Checked;
                else
                    MCSwitch23.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch24c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch24.Checked);
            }
            set
            {
                if (value)
                    MCSwitch24.CheckState = CheckState.Checked;
                else
                    MCSwitch24.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch25c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch25.Checked);
            }
            set
            {
                if (value)
                    MCSwitch25.CheckState = CheckState.Checked;
                else
                    MCSwitch25.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch26c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch26.Checked);
            }
            set
            {
                if (value)
                    MCSwitch26.CheckState = CheckState.Checked;
                else
                    MCSwitch26.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch27c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch27.Checked);
            }
            set
            {
                if (value)
                    MCSwitch27.CheckState = CheckState.Checked;
                else
                    MCSwitch27.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch28c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch28.Checked);
            }
            set
            {
                if (value)
                {
                    MCSwitch28.CheckState = CheckState.Checked;
                }
                else
                {
                    MCSwitch28.CheckState = CheckState.Unchecked;
                }
            }
        }

        public bool MCSwitch29c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch29.Checked);
            }
            set
            {
                if (value)
                    MCSwitch29.CheckState = CheckState.Checked;
                else
                    MCSwitch29.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch30c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch30.Checked);
            }
            set
            {
                if (value)
                    MCSwitch30.CheckState = CheckState.Checked;
                else
                    MCSwitch30.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch31c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch31.Checked);
            }
            set
            {
                if (value)
                    MCSwitch31.CheckState = CheckState.Checked;
                else
                    MCSwitch31.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch32c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch32.Checked);
            }
            set
            {
                if (value)
                    MCSwitch32.CheckState = CheckState.Checked;
                else
                    MCSwitch32.CheckState = CheckState.Unchecked;
            }
        }


        public bool MCSwitch33c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch33.Checked);
            }
            set
            {
                if (value)
                    MCSwitch33.CheckState = CheckState.Checked;
                else
                    MCSwitch33.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch34c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch34.Checked);
            }
            set
            {
                if (value)
                    MCSwitch34.CheckState = CheckState.Checked;
                else
                    MCSwitch34.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch35c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch35.Checked);
            }
            set
            {
                if (value)
                    MCSwitch35.CheckState = CheckState.Checked;
                else
                    MCSwitch35.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch36c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch36.Checked);
            }
            set
            {
                if (value)
                    MCSwitch36.CheckState = CheckState.Checked;
                else
                    MCSwitch36.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch37c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch37.Checked);
            }
            set
            {
                if (value)
                    MCSwitch37.CheckState = CheckState.Checked;
                else
                    MCSwitch37.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch38c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch38.Checked);
            }
            set
            {
                if (value)
                    MCSwitch38.CheckState = CheckState.Checked;
                else
                    MCSwitch38.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch39c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch39.Checked);
            }
            set
            {
                if (value)
                    MCSwitch39.CheckState = CheckState.Checked;
                else
                    MCSwitch39.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch40c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch40.Checked);
            }
            set
            {
                if (value)
                    MCSwitch40.CheckState = CheckState.Checked;
                else
                    MCSwitch40.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch41c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch41.Checked);
            }
            set
            {
                if (value)
                    MCSwitch41.CheckState = CheckState.Checked;
                else
                    MCSwitch41.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch42c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch42.Checked);
            }
            set
            {
                if (value)
                    MCSwitch42.CheckState = CheckState.Checked;
                else
                    MCSwitch42.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch43c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch43.Checked);
            }
            set
            {
                if (value)
                    MCSwitch43.CheckState = CheckState.Checked;
                else
                    MCSwitch43.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch44c
        {
            get
            {
                return Convert.ToBoolean(MCSwitch44.Checked);
            }
            set
            {
                if (value)
                    MCSwitch44.CheckState = CheckState.Checked;
                else
                    MCSwitch44.CheckState = CheckState.Unchecked;
            }
        }
    }
}
