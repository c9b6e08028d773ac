/*
 * Backs a settings form whose public properties turn the text of numeric boxes into float and int
 * values, and write values back into those boxes. The values cover coordinates, area sizes, a tool
 * resolution and RGB colour parts. Each getter fixes the decimal separator in the box itself. It
 * also swaps empty, overlong or unparsable text for a fixed default and records the failure in the
 * shared error flag and the numeric code in Parerror. Palette buttons open a ColorDialog seeded
 * from a swatch, copy the chosen RGB into the boxes, then call colorchangeFromDialog. A mouse-down
 * handler stores the click position for the graphicmouse properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TelmeDor;

namespace PelnoZo.Solid
{
    public partial class CsgParamsDialog : CalraDor.TouchRealForm
    {
        /// <summary>
        /// Last mouse-down position on the image control, in that control's client pixels; read
        /// back through graphicmousex and graphicmousey.
        /// </summary>
        private int mousex;
        private int mousey;
        /// <summary>
        /// Code of the most recent failing read: 9–11 for the coordinates, 12–14 for the area
        /// sizes, 19 for tool resolution, 20–22 for red, green and blue, 23–24 for line red and
        /// green. Each failure overwrites it, so after several bad fields only the last code is
        /// kept.
        /// </summary>
        private int Parerror;
        /// <summary>
        /// Set true by every mouse-down on the image control; callers can clear it through
        /// graphicmousenable to mark the click as handled.
        /// </summary>
        private bool grmouseena;
        public float basicviewtextX;
        public float basicviewtexty;
        public float basicviewtextz;
        public float basicviewtextxsec;
        public float basicviewtextysec;
        public float basicviewtextzsec;
        /// <summary>
        /// Shared failure flag for all the parsing getters below; they only ever set it to true, so
        /// it stays true after the first bad field until other code resets it.
        /// </summary>
        private bool error;
        public string XYZselectitem;
        public int SolidGraphicsVersion;
        public int SolidGraphicsVersionact;
        public bool SuccesbasicsizeXcv;
        public bool SuccesbasicsizeYcv;
        public bool SuccesbasicsizeZcv;
        private IContainer components;
        private ImageControl imageControl1;
        private CalraDor.Btn btn7;
        private CalraDor.Btn btn5;
        private CalraDor.Btn btn8;
        private RadioButton radioButton3;
        private ImageControl imageControl19;
        private NumericTextBox numericTextBox3;
        private NumericTextBox numericTextBox2;
        private NumericTextBox basicbodysxTB;
        private Button OK;
        private NumericTextBox numericTextBox38;
        private TabControl SolidsetTab;
        private TabPage ColorT;
        private VELRETORPanel velretorPanel4;
        public ImageControl back_color_imageControl;
        private NumericTextBox BackColorTextBoxBlue;
        private NumericTextBox BackColorTextBoxGreen;
        private NumericTextBox BackColorTextBoxRed;
        private Button ChangeBackcolorPalette;
        private VELRETORLabel velretorLabel21;
        private Button ChangeBasicColorPalette;
        private Button ChangeShockColorPalette;
        private Button ChangeToolColorPalette;
        private Button ChangeLinecolorPalette;
        private VELRETORLabel velretorLabel15;
        private VELRETORLabel velretorLabel14;
        private VELRETORLabel velretorLabel13;
        private VELRETORLabel Linecolor;
        private VELRETORLabel velretorLabel5;
        public ImageControl Basic_color_image_control;
        public ImageControl Shock_color_image_control;
        public ImageControl Tool_color_image_control;
        public ImageControl Line_color_image_control;
        private Label label21;
        private Label label22;
        private NumericTextBox basicblueTextBox;
        private Label label23;
        private NumericTextBox basicgreenTextBox;
        private NumericTextBox basicredTextBox;
        private Label label18;
        private CheckBox checkshock;
        private Label label19;
        private NumericTextBox shockblueTextBox;
        private Label label20;
        private NumericTextBox shockgreenTextBox;
        private NumericTextBox shockredTextBox;
        private Label label9;
        private Label label10;
        private NumericTextBox linecolortextboxblue;
        private Label label11;
        private NumericTextBox linecolortextboxgreen;
        private NumericTextBox linecolortextboxred;
        private Label label8;
        private Label label7;
        private NumericTextBox toolcolortextboxblue;
        private Label label4;
        private NumericTextBox toolcolortextboxgreen;
        private NumericTextBox toolcolortextboxred;
        private TabPage tabPage1;
        private VELRETORPanel WorkareaP;
        private VELRETORLabel velretorLabel6;
        private CheckBox basicareacheckbox;
        public ImageControl basicareaictrld;
        private Label label26;
        private Label label56;
        private NumericTextBox basicareatextblue;
        private Label label57;
        private NumericTextBox basicareatextgreen;
        private NumericTextBox basicareatextred;
        private Label label71;
        private Label label72;
        private Label label73;
        private VELRETORLabel SetWpars;
        private ImageControl bbodyictrl;
        private ImageControl bareaictrl;
        private Label label61;
        private Label label62;
        private Label label63;
        private NumericTextBox bbodycoordZtextbox;
        private Label label64;
        private NumericTextBox bbodycoordYtextbox;
        private NumericTextBox bbodycoordXtextbox;
        private Label label49;
        private NumericTextBox basicareatestZ;
        private NumericTextBox basicareatestY;
        private NumericTextBox basicareatextX;
        private TabPage OtherT;
        private VELRETORPanel Advancedtab;
        private CheckBox DrawTime;
        private CheckBox dentistcheckbox;
        private VELRETORLabel velretorLabel12;
        private VELRETORPanel velretorPanel7;
        private NumericTextBox LightdirectionX;
        private Label label37;
        private VELRETORLabel velretorLabel11;
        private NumericTextBox LightdirectionY;
        private VELRETORLabel velretorLabel10;
        private VELRETORLabel velretorLabel9;
        private NumericTextBox LightdirectionZ;
        private VELRETORLabel velretorLabel8;
        private ImageControl lightpictrld;
        private VELRETORLabel velretorLabel7;
        private NumericTextBox AutoLHChangeTimeC;
        private ImageControl imageControl4;
        private NumericTextBox contrast;
        private NumericTextBox materialexponent;
        private ImageControl imageControl10;
        private Label label38;
        private NumericTextBox drawtimeout;
        public ImageControl Toolresctrldi;
        private Label label24;
        private NumericTextBox toolresolution;
        private Label label17;
        private Label label35;
        private Label label36;
        private ImageControl imageControl26;
        private Label label81;
        private Label label82;
        private Label label83;
        private NumericTextBox numericTextBox13;
        private Label label84;
        private NumericTextBox numericTextBox14;
        private NumericTextBox numericTextBox15;
        private RadioButton checkrbnorm1;
        private RadioButton checkrbcyl1;
        private RadioButton engraving1;
        private VELRETORPanel velretorPanel1;
        private VELRETORLabel fiveDparpanel;
        private CheckBox CheckInvertXCoord;
        private CheckBox CheckChangeXY;
        private CheckBox CheckInvertYCoord;
        private CheckBox CheckInvertZCoord;
        private TabPage SetupMC;
        private TabPage MCbasic;
        private Panel panel1;
        private NumericTextBox Resolution;
        private VELRETORLabel velretorLabel20;
        private SwitchControl MCswitch1;
        private TrackBar MCQuality;
        private NumericTextBox usernumtextbox1;
        private TrackBar MCstepRes;
        private VELRETORLabel velretorLabel1;
        private SwitchControl MCSwitch14;
        private VELRETORLabel velretorLabel3;
        private VELRETORPanel SetMCsetup;
        private CheckBox MCSwitch60;
        private CheckBox MCSwitch45;
        private CheckBox MCSwitch30;
        private CheckBox MCSwitch15;
        private VELRETORLabel user1;
        private VELRETORLabel velretorLabel17;
        private NumericTextBox maxErrornumtextbox;
        private VELRETORLabel velretorLabel16;
        private NumericTextBox atomicnumtextbox;
        private VELRETORLabel velretorLabel2;
        private NumericTextBox epsilonMCnumtextbox;
        private VELRETORLabel SkipCoordtext;
        private NumericTextBox SectionSplitterNumbox;
        private CheckBox MCSwitch55;
        private CheckBox MCSwitch56;
        private CheckBox MCSwitch57;
        private CheckBox MCSwitch58;
        private CheckBox MCSwitch59;
        private CheckBox MCSwitch54;
        private CheckBox MCSwitch40;
        private CheckBox MCSwitch41;
        private CheckBox MCSwitch42;
        private CheckBox MCSwitch43;
        private CheckBox MCSwitch44;
        private CheckBox MCSwitch39;
        private CheckBox MCSwitch25;
        private CheckBox MCSwitch26;
        private CheckBox MCSwitch27;
        private CheckBox MCSwitch28;
        private CheckBox MCSwitch29;
        private CheckBox MCSwitch24;
        private CheckBox MCSwitch10;
        private CheckBox MCSwitch11;
        private CheckBox MCSwitch12;
        private CheckBox MCSwitch13;
        private CheckBox MCSwitch9;
        private CheckBox MCSwitch47;
        private CheckBox MCSwitch48;
        private CheckBox MCSwitch49;
        private CheckBox MCSwitch50;
        private CheckBox MCSwitch51;
        private CheckBox MCSwitch52;
        private CheckBox MCSwitch53;
        private CheckBox MCSwitch46;
        private CheckBox MCSwitch32;
        private CheckBox MCSwitch33;
        private CheckBox MCSwitch34;
        private CheckBox MCSwitch35;
        private CheckBox MCSwitch36;
        private CheckBox MCSwitch37;
        private CheckBox MCSwitch38;
        private CheckBox MCSwitch31;
        private CheckBox MCSwitch17;
        private CheckBox MCSwitch18;
        private CheckBox MCSwitch19;
        private CheckBox MCSwitch20;
        private CheckBox MCSwitch21;
        private CheckBox MCSwitch22;
        private CheckBox MCSwitch23;
        private CheckBox MCSwitch16;
        private CheckBox MCSwitch2;
        private CheckBox MCSwitch3;
        private CheckBox MCSwitch5;
        private CheckBox MCSwitch6;
        private CheckBox MCSwitch7;
        private CheckBox MCSwitch8;

        /// <summary>
        /// Records where the press happened and raises the enable flag; nothing else is done here,
        /// so any drawing that follows has to poll graphicmousenable.
        /// </summary>
        private void imageControl2_MouseDown(object sender, MouseEventArgs e)
        {
            mousex = e.X;
            mousey = e.Y;
            grmouseena = true;
        }

        public bool successtoolcv = true;
        public bool successbasiccv = true;
        public bool successshockcv = true;
        public bool successlinecv = true;

        /// <summary>
        /// InitializeComponent must run first because it creates every control the following lines
        /// hide or detach.
        /// </summary>
        public CsgParamsDialog()
        {
            InitializeComponent();
            MCstepRes.Hide();
            usernumtextbox1.Hide();
            WorkareaP.Hide();
            Advancedtab.Hide();
            SetMCsetup.Hide();
            // Removing these pages from the tab control takes them off the tab strip. The fields
            // still hold the pages and their text boxes, so the property getters keep working on
            // text the user cannot see.
            SolidsetTab.Controls.Remove(ColorT);
            SolidsetTab.Controls.Remove(tabPage1);
            SolidsetTab.Controls.Remove(OtherT);
            SolidsetTab.Controls.Remove(SetupMC);
            // CloseReally belongs to the TouchRealForm base; it is set only after the layout has
            // been trimmed.
            CloseReally = true;
        }

        public int graphicmousey
        {
            get { return mousey; }
        }

        public int graphicmousex
        {
            get { return mousex; }
        }

        /// <summary>
        /// Read-write so the caller can acknowledge a click by setting it false; the next
        /// mouse-down sets it true again.
        /// </summary>
        public bool graphicmousenable
        {
            get { return grmouseena; }
            set { grmouseena = value; }
        }

        /// <summary>
        /// Reads the X coordinate as a float. Reading has a side effect: it rewrites the box text,
        /// so the visible value may change after a read.
        /// </summary>
        public float CubecoordX
        {
            get
            {
                try
                {
                    // Turns a comma decimal into a dot before the invariant-culture parse below;
                    // "12,5" becomes "12.5" and parses as 12.5 whatever the machine culture is.
                    bbodycoordXtextbox.Text = bbodycoordXtextbox.Text.Replace(',', '.');
                    // Empty text or more than 16 characters counts as invalid: the flag and code 9
                    // are set and the box is reset to "0", so the parse below returns 0.
                    if (bbodycoordXtextbox.Text == string.Empty || bbodycoordXtextbox.Text.Length > 16)
                    {
                        error = true;
                        Parerror = 9;
                        bbodycoordXtextbox.Text = "0";
                    }
                    // InvariantCulture makes the dot the only decimal separator, which is why the
                    // comma was replaced first.
                    return Convert.ToSingle(bbodycoordXtextbox.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    // Text such as "abc" lands here: flag and code 9 are set and 0 is returned.
                    // Unlike the empty case, the bad text is left in the box.
                    error = true;
                    Parerror = 9;
                    return 0f;
                }
            }
            set
            {
                // value.ToString uses the current culture, so a comma culture writes "2,5". The
                // next line turns it into "2.5", which the getter's invariant parse reads back as
                // 2.5.
                bbodycoordXtextbox.Text = value.ToString();
                bbodycoordXtextbox.Text = bbodycoordXtextbox.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Same read and write rules as CubecoordX, using the Y box with error code 10 and default
        /// 0.
        /// </summary>
        public float CubecoordY
        {
            get
            {
                try
                {
                    bbodycoordYtextbox.Text = bbodycoordYtextbox.Text.Replace(',', '.');
                    if (bbodycoordYtextbox.Text == string.Empty || bbodycoordYtextbox.Text.Length > 16)
                    {
                        error = true;
                        Parerror = 10;
                        bbodycoordYtextbox.Text = "0";
                    }
                    return Convert.ToSingle(bbodycoordYtextbox.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 10;
                    return 0f;
                }
            }
            set
            {
                bbodycoordYtextbox.Text = value.ToString();
                bbodycoordYtextbox.Text = bbodycoordYtextbox.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Same read and write rules as CubecoordX, using the Z box with error code 11 and default
        /// 0.
        /// </summary>
        public float CubecoordZ
        {
            get
            {
                try
                {
                    bbodycoordZtextbox.Text = bbodycoordZtextbox.Text.Replace(',', '.');
                    if (bbodycoordZtextbox.Text == string.Empty || bbodycoordZtextbox.Text.Length > 16)
                    {
                        error = true;
                        Parerror = 11;
                        bbodycoordZtextbox.Text = "0";
                    }
                    return Convert.ToSingle(bbodycoordZtextbox.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 11;
                    return 0f;
                }
            }
            set
            {
                bbodycoordZtextbox.Text = value.ToString();
                bbodycoordZtextbox.Text = bbodycoordZtextbox.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Same pattern as the coordinates, but an empty, overlong or unparsable X size gives 100
        /// instead of 0, with error code 12.
        /// </summary>
        public float basicareasizex
        {
            get
            {
                try
                {
                    basicareatextX.Text = basicareatextX.Text.Replace(',', '.');
                    if (basicareatextX.Text == string.Empty || basicareatextX.Text.Length > 16)
                    {
                        error = true;
                        Parerror = 12;
                        // The reset text equals the catch default, so both failure paths return
                        // 100.
                        basicareatextX.Text = "100";
                    }
                    return Convert.ToSingle(basicareatextX.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 12;
                    return 100f;
                }
            }
            set
            {
                basicareatextX.Text = value.ToString();
                basicareatextX.Text = basicareatextX.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Y size follows basicareasizex: code 13, default 100 for empty, overlong or unparsable
        /// text.
        /// </summary>
        public float basicareasizey
        {
            get
            {
                try
                {
                    basicareatestY.Text = basicareatestY.Text.Replace(',', '.');
                    if (basicareatestY.Text == string.Empty || basicareatestY.Text.Length > 16)
                    {
                        error = true;
                        Parerror = 13;
                        basicareatestY.Text = "100";
                    }
                    return Convert.ToSingle(basicareatestY.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 13;
                    return 100f;
                }
            }
            set
            {
                basicareatestY.Text = value.ToString();
                basicareatestY.Text = basicareatestY.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// The Z size uses code 14 and falls back to 0, not 100 as the X and Y sizes do.
        /// </summary>
        public float basicareasizez
        {
            get
            {
                try
                {
                    basicareatestZ.Text = basicareatestZ.Text.Replace(',', '.');
                    if (basicareatestZ.Text == string.Empty || basicareatestZ.Text.Length > 16)
                    {
                        error = true;
                        Parerror = 14;
                        // Reset text "0" matches the 0f returned from the catch below.
                        basicareatestZ.Text = "0";
                    }
                    return Convert.ToSingle(basicareatestZ.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 14;
                    return 0f;
                }
            }
            set
            {
                basicareatestZ.Text = value.ToString();
                basicareatestZ.Text = basicareatestZ.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Reads an integer tool resolution between 1 and 360; anything outside that range, empty
        /// or longer than three characters, is replaced by 10 with error code 19.
        /// </summary>
        public int ToolResolutioParamd
        {
            get
            {
                try
                {
                    // This getter turns dots into commas, the opposite of the float getters,
                    // before the current-culture Convert.ToInt32 calls below.
                    toolresolution.Text = toolresolution.Text.Replace('.', ',');
                    // The three-character limit comes first: "1000" is reset to "10" without ever
                    // being parsed.
                    if (toolresolution.Text == string.Empty || toolresolution.Text.Length > 3)
                    {
                        error = true;
                        Parerror = 19;
                        toolresolution.Text = "10";
                    }
                    else
                    {
                        // Only reached for one to three characters. For example "400" parses to
                        // 400, which fails the range test below, so the box becomes "10" and 10 is
                        // returned.
                        int resolution = Convert.ToInt32(toolresolution.Text);
                        // Keeps the result in 1..360; 0 and negative text such as "-5" are also
                        // reset to "10".
                        if (resolution < 1 || resolution > 360)
                        {
                            error = true;
                            Parerror = 19;
                            toolresolution.Text = "10";
                        }
                    }
                    // Parses again rather than reusing resolution, so the value returned always
                    // comes from the box text as it now stands, reset or not.
                    return Convert.ToInt32(toolresolution.Text);
                }
                catch (FormatException)
                {
                    // Non-numeric text such as "ab" returns 5 and sets the flag, and the box keeps
                    // the bad text.
                    error = true;
                    return 5;
                }
            }
            set
            {
                toolresolution.Text = value.ToString();
            }
        }

        /// <summary>
        /// Reads the background red part as an int. Any integer text of one to three characters is
        /// returned as parsed, so the only bound is the length test.
        /// </summary>
        public int BackColorRed
        {
            get
            {
                try
                {
                    // Length under 4 allows "0" to "999". A dot is turned into a comma before the
                    // current-culture integer parse.
                    if (BackColorTextBoxRed.Text != string.Empty && BackColorTextBoxRed.Text.Length < 4)
                    {
                        BackColorTextBoxRed.Text = BackColorTextBoxRed.Text.Replace('.', ',');
                    }
                    else
                    {
                        // Empty text or four or more characters sets code 20 and writes "255"
                        // back. The catch below returns 200, so the two failure paths give
                        // different values.
                        error = true;
                        Parerror = 20;
                        BackColorTextBoxRed.Text = "255";
                    }
                    // Convert.ToInt32 accepts only whole numbers; text like "1,5" or "x" goes to
                    // the FormatException handler.
                    return Convert.ToInt32(BackColorTextBoxRed.Text);
                }
                catch (FormatException)
                {
                    // Code 20 is shared with toolcscolorr, so it alone does not show which of the
                    // two reds failed.
                    error = true;
                    Parerror = 20;
                    return 200;
                }
            }
            set
            {
                BackColorTextBoxRed.Text = value.ToString();
                BackColorTextBoxRed.Text = BackColorTextBoxRed.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Green follows BackColorRed: code 21, box reset to "254" for empty or overlong text, 200
        /// from the catch.
        /// </summary>
        public int BackColorGreen
        {
            get
            {
                try
                {
                    if (BackColorTextBoxGreen.Text != string.Empty && BackColorTextBoxGreen.Text.Length < 4)
                    {
                        BackColorTextBoxGreen.Text = BackColorTextBoxGreen.Text.Replace('.', ',');
                    }
                    else
                    {
                        error = true;
                        Parerror = 21;
                        BackColorTextBoxGreen.Text = "254";
                    }
                    return Convert.ToInt32(BackColorTextBoxGreen.Text);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 21;
                    return 200;
                }
            }
            set
            {
                BackColorTextBoxGreen.Text = value.ToString();
                BackColorTextBoxGreen.Text = BackColorTextBoxGreen.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Blue follows the same rules: code 22, box reset to "254", 100 returned from the catch.
        /// </summary>
        public int BackColorBlue
        {
            get
            {
                try
                {
                    if (BackColorTextBoxBlue.Text != string.Empty && BackColorTextBoxBlue.Text.Length < 4)
                    {
                        BackColorTextBoxBlue.Text = BackColorTextBoxBlue.Text.Replace('.', ',');
                    }
                    else
                    {
                        error = true;
                        Parerror = 22;
                        BackColorTextBoxBlue.Text = "254";
                    }
                    return Convert.ToInt32(BackColorTextBoxBlue.Text);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 22;
                    return 100;
                }
            }
            set
            {
                BackColorTextBoxBlue.Text = value.ToString();
                BackColorTextBoxBlue.Text = BackColorTextBoxBlue.Text.Replace(',', '.');
                // Only the blue setter calls colorchange, so setting red, green, then blue lets it
                // run once with all three boxes updated. Setting blue first runs it before red and
                // green are written.
                colorchange();
            }
        }

        /// <summary>
        /// Opens a ColorDialog on the current background swatch colour. On OK, R, G and B are
        /// written as whole-number strings into the three boxes. Cancel changes nothing.
        /// </summary>
        private void ChangeBackcolorPalette_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            // Seeding from the swatch makes the dialog open on the colour already shown rather
            // than a default colour.
            colorDialog.Color = back_color_imageControl.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                BackColorTextBoxRed.Text = Convert.ToString(colorDialog.Color.R);
                BackColorTextBoxGreen.Text = Convert.ToString(colorDialog.Color.G);
                BackColorTextBoxBlue.Text = Convert.ToString(colorDialog.Color.B);
                // Called only after all three boxes hold the new parts, so the refresh sees a
                // complete colour.
                colorchangeFromDialog();
            }
        }

        /// <summary>
        /// Same flow as the background palette button, but it reads the tool swatch and fills the
        /// tool colour boxes.
        /// </summary>
        private void ChangeToolColorPalette_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = Tool_color_image_control.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                toolcolortextboxred.Text = Convert.ToString(colorDialog.Color.R);
                toolcolortextboxgreen.Text = Convert.ToString(colorDialog.Color.G);
                toolcolortextboxblue.Text = Convert.ToString(colorDialog.Color.B);
                colorchangeFromDialog();
            }
        }

        /// <summary>
        /// Tool red as a float. Empty or four-plus-character text gives 200 with code 20, and
        /// unparsable text also returns 200.
        /// </summary>
        public float toolcscolorr
        {
            get
            {
                try
                {
                    if (toolcolortextboxred.Text != string.Empty && toolcolortextboxred.Text.Length < 4)
                    {
                        // Here commas become dots because the parse below is invariant-culture
                        // float, unlike the int background getters.
                        toolcolortextboxred.Text = toolcolortextboxred.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 20;
                        toolcolortextboxred.Text = "200";
                    }
                    // A value like "12.5" is accepted and returned as 12.5; there is no check that
                    // it lies in 0..255.
                    return Convert.ToSingle(toolcolortextboxred.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 20;
                    return 200f;
                }
            }
            set
            {
                toolcolortextboxred.Text = value.ToString();
                toolcolortextboxred.Text = toolcolortextboxred.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Tool green: code 21, default 200 on either failure path.
        /// </summary>
        public float toolcscolorg
        {
            get
            {
                try
                {
                    if (toolcolortextboxgreen.Text != string.Empty && toolcolortextboxgreen.Text.Length < 4)
                    {
                        toolcolortextboxgreen.Text = toolcolortextboxgreen.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 21;
                        toolcolortextboxgreen.Text = "200";
                    }
                    return Convert.ToSingle(toolcolortextboxgreen.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 21;
                    return 200f;
                }
            }
            set
            {
                toolcolortextboxgreen.Text = value.ToString();
                toolcolortextboxgreen.Text = toolcolortextboxgreen.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Tool blue: code 22, default 100 both when the box is reset and when parsing throws.
        /// </summary>
        public float toolcscolorb
        {
            get
            {
                try
                {
                    if (toolcolortextboxblue.Text != string.Empty && toolcolortextboxblue.Text.Length < 4)
                    {
                        toolcolortextboxblue.Text = toolcolortextboxblue.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 22;
                        toolcolortextboxblue.Text = "100";
                    }
                    return Convert.ToSingle(toolcolortextboxblue.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 22;
                    return 100f;
                }
            }
            set
            {
                toolcolortextboxblue.Text = value.ToString();
                toolcolortextboxblue.Text = toolcolortextboxblue.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Same flow as the other palette buttons, using the line swatch and the three line colour
        /// boxes.
        /// </summary>
        private void ChangeLinecolorPalette_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = Line_color_image_control.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                linecolortextboxred.Text = Convert.ToString(colorDialog.Color.R);
                linecolortextboxgreen.Text = Convert.ToString(colorDialog.Color.G);
                linecolortextboxblue.Text = Convert.ToString(colorDialog.Color.B);
                colorchangeFromDialog();
            }
        }

        /// <summary>
        /// Line red uses the float pattern with its own code 23 and default 200.
        /// </summary>
        public float toolcscolorrl
        {
            get
            {
                try
                {
                    if (linecolortextboxred.Text != string.Empty && linecolortextboxred.Text.Length < 4)
                    {
                        linecolortextboxred.Text = linecolortextboxred.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 23;
                        linecolortextboxred.Text = "200";
                    }
                    return Convert.ToSingle(linecolortextboxred.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 23;
                    return 200f;
                }
            }
            set
            {
                linecolortextboxred.Text = value.ToString();
                linecolortextboxred.Text = linecolortextboxred.Text.Replace(',', '.');
            }
        }

        /// <summary>
        /// Line green uses code 24 and falls back to 0 rather than 200.
        /// </summary>
        public float toolcscolorgl
        {
            get
            {
                try
                {
                    if (linecolortextboxgreen.Text != string.Empty && linecolortextboxgreen.Text.Length < 4)
                    {
                        linecolortextboxgreen.Text = linecolortextboxgreen.Text.Replace(',', '.');
                    }
                    else
                    {
                        error = true;
                        Parerror = 24;
                        // Reset text "0" matches the 0f from the catch, so both failure paths
                        // return 0.
                        linecolortextboxgreen.Text = "0";
                    }
                    return Convert.ToSingle(linecolortextboxgreen.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    error = true;
                    Parerror = 24;
                    return 0f;
                }
            }
            set
            {
                linecolortextboxgreen.Text = value.ToString();
                linecolortextboxgreen.Text = linecolortextboxgreen.Text.Replace(',', '.');
            }
        }
    }
}
