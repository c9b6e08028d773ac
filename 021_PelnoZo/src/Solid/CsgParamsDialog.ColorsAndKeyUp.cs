/*
 * Reads, writes and checks the colour fields of the CSG parameter dialog, and runs key-up checks
 * on several other numeric fields. Each colour is three text boxes (red, green, blue): the float
 * properties read one box with an invariant parse, marking error and a Parerror code on bad input,
 * and write it back with a dot as decimal separator. colorchange reads five colour groups as
 * integers and paints each preview control with its colour, or with a Fault glyph on black when a
 * channel is outside 0 to 255. The colour KeyUp handlers check that every box of a group is filled
 * and at most three characters long, and keep a success flag per group. They call colorchange only
 * once the line, tool, shock and basic groups are all flagged good; the palette buttons fill a
 * group from a ColorDialog and refresh through colorchangeFromDialog.
 */
using System;
using System.Windows.Forms;
using CalraDor;

namespace PelnoZo.Solid
{
    public partial class CsgParamsDialog : TouchRealForm
    {

        /// <summary>
        /// Blue channel of the line colour, read from linecolortextboxblue. Text that is non-empty
        /// and at most three characters has its commas turned into dots in the box itself, then is
        /// parsed, so "1,5" becomes "1.5" and returns 1.5. Empty text or four or more characters
        /// sets error and Parerror 25, writes "0" into the box and returns 0. Text that still fails
        /// to parse, such as "ab", sets the same flags and returns 0 but leaves the box as typed;
        /// the getter therefore changes the box it reads.
        /// </summary>
        public float toolcscolorbl
        {
            get
            {
                try
                {
                    if (linecolortextboxblue.Text != String.Empty && linecolortextboxblue.Text.Length < 4)
                    {
                        linecolortextboxblue.Text = linecolortextboxblue.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 25;
                        linecolortextboxblue.Text = "0";
                    }
                    // The parse uses the invariant culture, so the dot written above is the
                    // decimal separator whatever the operator's culture is.
                    return Convert.ToSingle(linecolortextboxblue.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 25;
                    return 0;
                }
            }
            // value.ToString() follows the current culture, so a comma separator is replaced by a
            // dot to match the getter's invariant parse: 0.5 formatted as "0,5" is stored as
            // "0.5".
            set
            {
                linecolortextboxblue.Text = value.ToString();
                linecolortextboxblue.Text = linecolortextboxblue.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Opens a ColorDialog preset to the shock preview's current colour. On OK the chosen
        /// channels go into the three shock boxes as decimal text from 0 to 255, which always
        /// passes the three-character length check.
        /// </summary>
        private void ChangeShockColorPalette_Click(object sender, EventArgs e)
        {
            ColorDialog colDialog = new ColorDialog();
            colDialog.Color = Shock_color_image_control.BackColor;
            if (colDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                shockredTextBox.Text = Convert.ToString(colDialog.Color.R);
                shockgreenTextBox.Text = Convert.ToString(colDialog.Color.G);
                shockblueTextBox.Text = Convert.ToString(colDialog.Color.B);
                // colorchange reads every colour group, so an empty or non-integer box in another
                // group makes it throw before any preview changes; colorchangeFromDialog turns
                // that into error = true.
                colorchangeFromDialog();

            }
        }

        /// <summary>
        /// Same read and write pattern as toolcscolorbl, for the shock red box, with Parerror 26
        /// and 0 as fallback.
        /// </summary>
        public float shockcolorR
        {
            get
            {
                try
                {
                    if (shockredTextBox.Text != String.Empty && shockredTextBox.Text.Length < 4)
                    {
                        shockredTextBox.Text = shockredTextBox.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 26;
                        shockredTextBox.Text = "0";
                    }
                    return Convert.ToSingle(shockredTextBox.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 26;
                    return 0;
                }
            }
            set
            {
                shockredTextBox.Text = value.ToString();
                shockredTextBox.Text = shockredTextBox.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Shock green box, Parerror 27, fallback 0.
        /// </summary>
        public float shockcolorG
        {
            get
            {
                try
                {
                    if (shockgreenTextBox.Text != String.Empty && shockgreenTextBox.Text.Length < 4)
                    {
                        shockgreenTextBox.Text = shockgreenTextBox.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 27;
                        shockgreenTextBox.Text = "0";
                    }
                    return Convert.ToSingle(shockgreenTextBox.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 27;
                    return 0;
                }
            }
            set
            {
                shockgreenTextBox.Text = value.ToString();
                shockgreenTextBox.Text = shockgreenTextBox.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Shock blue box, Parerror 28; here the fallback written into the box and returned is 200,
        /// not 0.
        /// </summary>
        public float shockcolorB
        {
            get
            {
                try
                {
                    if (shockblueTextBox.Text != String.Empty && shockblueTextBox.Text.Length < 4)
                    {
                        shockblueTextBox.Text = shockblueTextBox.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 28;
                        shockblueTextBox.Text = "200";
                    }
                    return Convert.ToSingle(shockblueTextBox.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 28;
                    return 200;
                }
            }
            set
            {
                shockblueTextBox.Text = value.ToString();
                shockblueTextBox.Text = shockblueTextBox.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Same flow as the shock palette button, for the three basic-colour boxes and the basic
        /// preview's current colour.
        /// </summary>
        private void ChangeBasicColorPalette_Click(object sender, EventArgs e)
        {
            ColorDialog colDialog = new ColorDialog();
            colDialog.Color = Basic_color_image_control.BackColor;
            if (colDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                basicredTextBox.Text = Convert.ToString(colDialog.Color.R);
                basicgreenTextBox.Text = Convert.ToString(colDialog.Color.G);
                basicblueTextBox.Text = Convert.ToString(colDialog.Color.B);
                colorchangeFromDialog();

            }
        }

        /// <summary>
        /// Basic red box, Parerror 29, fallback 200.
        /// </summary>
        public float basiccolorR
        {
            get
            {
                try
                {
                    if (basicredTextBox.Text != String.Empty && basicredTextBox.Text.Length < 4)
                    {
                        basicredTextBox.Text = basicredTextBox.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 29;
                        basicredTextBox.Text = "200";
                    }
                    return Convert.ToSingle(basicredTextBox.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 29;
                    return 200;
                }
            }
            set
            {
                basicredTextBox.Text = value.ToString();
                basicredTextBox.Text = basicredTextBox.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Basic green box, Parerror 30, fallback 200.
        /// </summary>
        public float basiccolorG
        {
            get
            {
                try
                {
                    if (basicgreenTextBox.Text != String.Empty && basicgreenTextBox.Text.Length < 4)
                    {
                        basicgreenTextBox.Text = basicgreenTextBox.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 30;
                        basicgreenTextBox.Text = "200";
                    }
                    return Convert.ToSingle(basicgreenTextBox.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 30;
                    return 200;
                }
            }
            set
            {
                basicgreenTextBox.Text = value.ToString();
                basicgreenTextBox.Text = basicgreenTextBox.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Basic blue box, Parerror 31, fallback 200.
        /// </summary>
        public float basiccolorB
        {
            get
            {
                try
                {
                    if (basicblueTextBox.Text != String.Empty && basicblueTextBox.Text.Length < 4)
                    {
                        basicblueTextBox.Text = basicblueTextBox.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 31;
                        basicblueTextBox.Text = "200";
                    }
                    return Convert.ToSingle(basicblueTextBox.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 31;
                    return 200;
                }
            }
            set
            {
                basicblueTextBox.Text = value.ToString();
                basicblueTextBox.Text = basicblueTextBox.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Basic area red box, Parerror 32, fallback 0.
        /// </summary>
        public float basicareacolorR
        {
            get
            {
                try
                {
                    if (basicareatextred.Text != String.Empty && basicareatextred.Text.Length < 4)
                    {
                        basicareatextred.Text = basicareatextred.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 32;
                        basicareatextred.Text = "0";
                    }
                    return Convert.ToSingle(basicareatextred.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 32;
                    return 0;
                }
            }
            set
            {
                basicareatextred.Text = value.ToString();
                basicareatextred.Text = basicareatextred.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Basic area green box, Parerror 33, fallback 240.
        /// </summary>
        public float basicareacolorG
        {
            get
            {
                try
                {
                    if (basicareatextgreen.Text != String.Empty && basicareatextgreen.Text.Length < 4)
                    {
                        basicareatextgreen.Text = basicareatextgreen.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 33;
                        basicareatextgreen.Text = "240";
                    }
                    return Convert.ToSingle(basicareatextgreen.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 33;
                    return 240;
                }
            }
            set
            {
                basicareatextgreen.Text = value.ToString();
                basicareatextgreen.Text = basicareatextgreen.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Basic area blue box, Parerror 34, fallback 0.
        /// </summary>
        public float basicareacolorB
        {
            get
            {
                try
                {
                    if (basicareatextblue.Text != String.Empty && basicareatextblue.Text.Length < 4)
                    {
                        basicareatextblue.Text = basicareatextblue.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 34;
                        basicareatextblue.Text = "0";
                    }
                    return Convert.ToSingle(basicareatextblue.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 34;
                    return 0;
                }
            }
            set
            {
                basicareatextblue.Text = value.ToString();
                basicareatextblue.Text = basicareatextblue.Text.Replace(',', '.');
            }
        }
        

        /// <summary>colorchange for a colour picked in a dialog; a value it cannot read marks the error.</summary>
        private void colorchangeFromDialog()
        {
            try
            {
                colorchange();
            }
            catch (FormatException)
            {
                error = true;
            }
        }

        /// <summary>
        /// Redraws the background, line, basic, tool and shock previews from their boxes. Each
        /// group is judged on its own, so one bad group shows Fault while the others still show
        /// their colours. It sets error but never clears it.
        /// </summary>
        public void colorchange()
        {
            // The starting values are overwritten by the conversions that follow. Convert.ToInt32
            // uses the current culture and throws FormatException for empty text or text such as
            // "1.5", so one bad box in any of the five groups stops the method before any preview
            // is touched.
            int R = 255;
            int G = 255;
            int B = 255;
            R = Convert.ToInt32(BackColorTextBoxRed.Text);
            G = Convert.ToInt32(BackColorTextBoxGreen.Text);
            B = Convert.ToInt32(BackColorTextBoxBlue.Text);

            int Lr = 200;
            int Lg = 200;
            int Lb = 200;
            Lr = Convert.ToInt32(linecolortextboxred.Text);
            Lg = Convert.ToInt32(linecolortextboxgreen.Text);
            Lb = Convert.ToInt32(linecolortextboxblue.Text);

            int r = 200;
            int g = 200;
            int b = 200;
            r = Convert.ToInt32(basicredTextBox.Text);
            g = Convert.ToInt32(basicgreenTextBox.Text);
            b = Convert.ToInt32(basicblueTextBox.Text);

            int tr = 200;
            int tg = 200;
            int tb = 200;
            tr = Convert.ToInt32(toolcolortextboxred.Text);
            tg = Convert.ToInt32(toolcolortextboxgreen.Text);
            tb = Convert.ToInt32(toolcolortextboxblue.Text);

            int sr = 200;
            int sg = 200;
            int sb = 200;
            sr = Convert.ToInt32(shockredTextBox.Text);
            sg = Convert.ToInt32(shockgreenTextBox.Text);
            sb = Convert.ToInt32(shockblueTextBox.Text);

            // All three channels must lie in 0 to 255 inclusive: 255,0,0 paints red, while 256 in
            // any channel shows black and sets error.
            if (R < 256 & R >= 0 & G < 256 & G >= 0 & B < 256 & B >= 0)
            {
                back_color_imageControl.BackColor = System.Drawing.Color.FromArgb(R, G, B);
            }
            else
            {
                back_color_imageControl.GlyphImage = Solid.Fault;
                this.back_color_imageControl.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                error = true;
            }

            // A valid line group also restores the line_view glyph, replacing a Fault glyph left
            // by an earlier failed check.
            if (Lr < 256 & Lr >= 0 & Lg < 256 & Lg >= 0 & Lb < 256 & Lb >= 0)
            {
                Line_color_image_control.GlyphImage = Solid.line_view;
                this.Line_color_image_control.BackColor = System.Drawing.Color.FromArgb(Lr, Lg, Lb);
            }
            else
            {
                Line_color_image_control.GlyphImage = Solid.Fault;
                this.Line_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                error = true;
            }

            if (r < 256 & r >= 0 & g < 256 & g >= 0 & b < 256 & b >= 0)
            {
                Basic_color_image_control.GlyphImage = Solid.cp2_0007_basiccolor;
                this.Basic_color_image_control.BackColor = System.Drawing.Color.FromArgb(r, g, b);
            }
            else
            {
                Basic_color_image_control.GlyphImage = Solid.Fault;
                this.Basic_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                error = true;
            }

            if (tr < 256 & tr >= 0 & tg < 256 & tg >= 0 & tb < 256 & tb >= 0)
            {
                Tool_color_image_control.GlyphImage = Solid.cp2_0013_maro;
                this.Tool_color_image_control.BackColor = System.Drawing.Color.FromArgb(tr, tg, tb);
            }
            else
            {
                Tool_color_image_control.GlyphImage = Solid.Fault;
                this.Tool_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                error = true;
            }

            if (sr < 256 & sr >= 0 & sg < 256 & sg >= 0 & sb < 256 & sb >= 0)
            {
                Shock_color_image_control.GlyphImage = Solid.empty;
                this.Shock_color_image_control.BackColor = System.Drawing.Color.FromArgb(sr, sg, sb);
                Shock_color_image_control.GlyphImage = Solid.cp2_0014_maroutk;
            }
            else
            {
                Shock_color_image_control.GlyphImage = Solid.Fault;
                this.Shock_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                error = true;
            }
        }

        /// <summary>
        /// Checks only the shape of the line-colour boxes: any empty box, or one longer than three
        /// characters, shows Fault on black, sets error and clears successlinecv. Otherwise the
        /// group is flagged good. colorchange runs only when the tool, shock and basic flags are
        /// also set, so the previews are not redrawn here until all four groups have passed this
        /// check.
        /// </summary>
        private void linecoloruserchecking_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (linecolortextboxred.Text == string.Empty | linecolortextboxred.Text.Length > 3 | linecolortextboxgreen.Text == string.Empty | linecolortextboxgreen.Text.Length > 3 | linecolortextboxblue.Text == string.Empty | linecolortextboxblue.Text.Length > 3)
                {
                    Line_color_image_control.GlyphImage = Solid.Fault;
                    this.Line_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                    error = true;
                    successlinecv = false;
                }
                else
                {
                    successlinecv = true;
                    if (successtoolcv && successshockcv && successbasiccv)
                    {
                        colorchange();
                    }
                }
            }
            catch (FormatException)
            {
                Line_color_image_control.GlyphImage = Solid.Fault;
                this.Line_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                successlinecv = false;
                error = true;
            }
        }

        /// <summary>
        /// Same check for the tool-colour boxes with successtoolcv. The toolres glyph set before
        /// colorchange is replaced there by the tool preview glyph when the channels are in range,
        /// or by Fault when they are not.
        /// </summary>
        private void Toolcoloruserchecking_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (toolcolortextboxred.Text == string.Empty | toolcolortextboxred.Text.Length > 3 | toolcolortextboxgreen.Text == string.Empty | toolcolortextboxgreen.Text.Length > 3 | toolcolortextboxblue.Text == string.Empty | toolcolortextboxblue.Text.Length > 3)
                {
                    Tool_color_image_control.GlyphImage = Solid.Fault;
                    this.Tool_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                    successtoolcv = false;
                    error = true;
                }
                else
                {
                    successtoolcv = true;
                    if (successlinecv && successshockcv && successbasiccv)
                    {
                        Tool_color_image_control.GlyphImage = Solid.toolres;
                        colorchange();
                    }
                }
            }
            catch (FormatException)
            {
                successtoolcv = false;
                Tool_color_image_control.GlyphImage = Solid.Fault;
                this.Tool_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                error = true;
            }
        }

        /// <summary>
        /// Same check for the shock-colour boxes, using successshockcv.
        /// </summary>
        private void Shockcoloruserchecking_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (shockredTextBox.Text == string.Empty | shockredTextBox.Text.Length > 3 | shockgreenTextBox.Text == string.Empty | shockgreenTextBox.Text.Length > 3 | shockblueTextBox.Text == string.Empty | shockblueTextBox.Text.Length > 3)
                {
                    Shock_color_image_control.GlyphImage = Solid.Fault;
                    this.Shock_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                    successshockcv = false;
                    error = true;
                }
                else
                {
                    successshockcv = true;
                    if (successlinecv && successtoolcv && successbasiccv)
                    {
                        colorchange();
                        Shock_color_image_control.GlyphImage = Solid.cp2_0014_maroutk;
                    }
                }
            }
            catch (FormatException)
            {
                Shock_color_image_control.GlyphImage = Solid.Fault;
                this.Shock_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                successshockcv = false;
                error = true;
            }
        }

        /// <summary>
        /// Same check for the basic-colour boxes, using successbasiccv.
        /// </summary>
        private void Basiccoloruserchecking_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (basicredTextBox.Text == string.Empty | basicredTextBox.Text.Length > 3 | basicgreenTextBox.Text == string.Empty | basicgreenTextBox.Text.Length > 3 | basicblueTextBox.Text == string.Empty | basicblueTextBox.Text.Length > 3)
                {
                    Basic_color_image_control.GlyphImage = Solid.Fault;
                    this.Basic_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                    successbasiccv = false;
                    error = true;
                }
                else
                {
                    successbasiccv = true;
                    if (successlinecv && successtoolcv && successshockcv)
                    {
                        colorchange();
                    }
                }
            }
            catch (FormatException)
            {
                error = true;
                successbasiccv = false;
                Basic_color_image_control.GlyphImage = Solid.Fault;
                this.Basic_color_image_control.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);

            }
        }

        /// <summary>
        /// Checks toolresolution as it is typed; only the indicator Toolresctrldi changes, and
        /// error is not touched. One to three characters are parsed with the current culture and
        /// must lie strictly between 1 and 360: "1" is refused, while "2" and "359" are accepted.
        /// Empty or longer text shows the Toolres_Fault glyph instead of Fault.
        /// </summary>
        private void Toolresolution_keyup(object sender, KeyEventArgs e)
        {
            try
            {
                if (toolresolution.Text != String.Empty && toolresolution.Text.Length < 4)
                {
                    float resolutionValue = Convert.ToSingle(toolresolution.Text);
                    if (resolutionValue > 1 && resolutionValue < 360)
                    {
                        Toolresctrldi.GlyphImage = Solid.toolres;
                        this.Toolresctrldi.BackColor = System.Drawing.Color.FromArgb(0, 100, 0);
                    }
                    else
                    {
                        Toolresctrldi.GlyphImage = Solid.Fault;
                        this.Toolresctrldi.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
                    }
                }
                else
                {
                    Toolresctrldi.GlyphImage = Solid.Toolres_Fault;
                    this.Toolresctrldi.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
                }
            }
            catch (FormatException)
            {
                Toolresctrldi.GlyphImage = Solid.Toolres_Fault;
                this.Toolresctrldi.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
            }
        }


        private void brightness_keyup(object sender, KeyEventArgs e)
        {
            try
            {
                if (AutoLHChangeTimeC.Text != String.Empty && AutoLHChangeTimeC.Text.Length < 5)
                {
                    Convert.ToSingle(AutoLHChangeTimeC.Text);
                }
            }
            catch (FormatException)
            {
            }
        }




        /// <summary>
        /// The three-character limit and the open range -30 &lt; v &lt; 1001 together accept whole
        /// numbers from -29 to 999: "-30" fails the range and "1000" fails the length. Only
        /// imageControl4 is recoloured.
        /// </summary>
        private void contrast_keyup(object sender, KeyEventArgs e)
        {
            try
            {
                if (contrast.Text != String.Empty && contrast.Text.Length < 4)
                {
                    float contrastValue = Convert.ToSingle(contrast.Text);
                    if (contrastValue > -30 && contrastValue < 1001)
                    {
                        imageControl4.GlyphImage = Solid.cp2_0010_contrast;
                        this.imageControl4.BackColor = System.Drawing.Color.FromArgb(0, 100, 0);
                    }
                    else
                    {
                        imageControl4.GlyphImage = Solid.Fault;
                        this.imageControl4.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
                    }
                }
                else
                {
                    imageControl4.GlyphImage = Solid.Fault;
                    this.imageControl4.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
                }
            }
            catch (FormatException)
            {
                imageControl4.GlyphImage = Solid.Fault;
                this.imageControl4.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
            }
        }
        /// <summary>
        /// Up to seven characters, parsed with the current culture, must lie strictly between 200
        /// and 30001: 200 is refused, while 201 and 30000 are accepted. Only imageControl10
        /// changes.
        /// </summary>
        private void drawtimeout_keyup(object sender, KeyEventArgs e)
        {
            try
            {
                if (drawtimeout.Text != String.Empty && drawtimeout.Text.Length < 8)
                {
                    float timeoutValue = Convert.ToSingle(drawtimeout.Text);
                    if (timeoutValue > 200 && timeoutValue < 30001)
                    {
                        imageControl10.GlyphImage = Solid.cp2_0011_timeout;
                        this.imageControl10.BackColor = System.Drawing.Color.FromArgb(0, 100, 0);
                    }
                    else
                    {
                        imageControl10.GlyphImage = Solid.Fault;
                        this.imageControl10.BackColor = System.Drawing.Color.FromArgb(254, 0, 0);
                    }
                }
                else
                {
                    imageControl10.GlyphImage = Solid.Fault;
                    this.imageControl10.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
                }
            }
            catch (FormatException)
            {
                imageControl10.GlyphImage = Solid.Fault;
                this.imageControl10.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
            }
        }

        /// <summary>
        /// Checks the three basic-area colour boxes the way the colour-group handlers do, but on
        /// its own indicator basicareaictrld: first the length check, then an integer parse and the
        /// 0 to 255 test, so 0,240,0 paints green. It sets no success flag, does not call
        /// colorchange and leaves error as it is.
        /// </summary>
        private void basicareatext_keyup(object sender, KeyEventArgs e)
        {
            try
            {
                if (basicareatextred.Text == string.Empty | basicareatextred.Text.Length > 3 | basicareatextgreen.Text == string.Empty | basicareatextgreen.Text.Length > 3 | basicareatextblue.Text == string.Empty | basicareatextblue.Text.Length > 3)
                {
                    basicareaictrld.GlyphImage = Solid.Fault;
                    this.basicareaictrld.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                }
                else {
                    int R = Convert.ToInt32(basicareatextred.Text);
                    int G = Convert.ToInt32(basicareatextgreen.Text);
                    int B = Convert.ToInt32(basicareatextblue.Text);

                    if (R < 256 & R >= 0 & G < 256 & G >= 0 & B < 256 & B >= 0)
                    {
                        basicareaictrld.GlyphImage = Solid.cp2_0007_basiccolor;
                        this.basicareaictrld.BackColor = System.Drawing.Color.FromArgb(R, G, B);
                    }
                    else
                    {
                        basicareaictrld.GlyphImage = Solid.Fault;
                        this.basicareaictrld.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
                    }
                }
            }
            catch (FormatException)
            {
                basicareaictrld.GlyphImage = Solid.Fault;
                this.basicareaictrld.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            }
        }

        /// <summary>
        /// The coordinate boxes take up to 16 characters, enough for numbers outside the int range,
        /// so Convert.ToInt32 can throw OverflowException as well as FormatException; both are
        /// caught.
        /// </summary>
        private void Basicbodycoord_keyup(object sender, KeyEventArgs e)
        {
            try
            {
                // An empty or over-long box darkens the background but leaves the glyph as it was.
                if (bbodycoordXtextbox.Text == string.Empty | bbodycoordXtextbox.Text.Length > 16 | bbodycoordYtextbox.Text == string.Empty | bbodycoordYtextbox.Text.Length > 16 | bbodycoordZtextbox.Text == string.Empty | bbodycoordZtextbox.Text.Length > 16)
                {
                    
                    bbodyictrl.BackColor = System.Drawing.Color.FromArgb(100, 0, 0);
                }
                else
                {
                    int X = Convert.ToInt32(bbodycoordXtextbox.Text);
                    int Y = Convert.ToInt32(bbodycoordYtextbox.Text);
                    int Z = Convert.ToInt32(bbodycoordZtextbox.Text);

                    // Each coordinate must lie in -3000 to 3000 inclusive: -3000 passes, 3001
                    // fails.
                    if (X < 3001 & X >= -3000 & Y < 3001 & Y >= -3000 & Z < 3001 & Z >= -3000)
                    {
                        bbodyictrl.GlyphImage = Solid.cp2_0008_coord;
                        this.bbodyictrl.BackColor = System.Drawing.Color.FromArgb(0, 150, 0);
                    }
                    else
                    {
                        bbodyictrl.GlyphImage = Solid.Fault;
                        this.bbodyictrl.BackColor = System.Drawing.Color.FromArgb(100, 0, 0);
                    }
                }
            }
            catch (FormatException)
            {
                bbodyictrl.GlyphImage = Solid.Fault;
            }
            catch (OverflowException)
            {
                bbodyictrl.GlyphImage = Solid.Fault;
            }
        }
        /// <summary>
        /// Same scheme as Basicbodycoord for basicareatextX, basicareatestY and basicareatestZ,
        /// with the range 0 to 3000 inclusive. In the normal path only the background of bareaictrl
        /// changes, green (0,150,0) or dark red, and the glyph switches to Fault only when a parse
        /// throws.
        /// </summary>
        private void basicareasize_keyup(object sender, KeyEventArgs e)
        {
            try
            {
                if (basicareatextX.Text == string.Empty | basicareatextX.Text.Length > 16 | basicareatestY.Text == string.Empty | basicareatestY.Text.Length > 16 | basicareatestZ.Text == string.Empty | basicareatestZ.Text.Length > 16)
                {
                    bareaictrl.BackColor = System.Drawing.Color.FromArgb(100, 0, 0);
                }
                else
                {
                    int X = Convert.ToInt32(basicareatextX.Text);
                    int Y = Convert.ToInt32(basicareatestY.Text);
                    int Z = Convert.ToInt32(basicareatestZ.Text);

                    if (X < 3001 & X >= 0 & Y < 3001 & Y >= 0 & Z < 3001 & Z >= 0)
                    {
                        this.bareaictrl.BackColor = System.Drawing.Color.FromArgb(0, 150, 0);
                    }
                    else
                    {
                        bareaictrl.BackColor = System.Drawing.Color.FromArgb(100, 0, 0);
                    }
                }
            }
            catch (FormatException)
            {
                bareaictrl.GlyphImage = Solid.Fault;
            }
            catch (OverflowException)
            {
                bareaictrl.GlyphImage = Solid.Fault;
            }
        }
    }
}
