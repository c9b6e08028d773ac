using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace PelnoZo.Solid
{
    // The dialog's layout, which none of its files held: its controls on five pages (colours, work area, light and
    // drawing, the switches of the simulation, its quality), each control wired to the handler named after it.
    public partial class CsgParamsDialog
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageControl1 = new ImageControl(); this.imageControl19 = new ImageControl(); this.back_color_imageControl = new ImageControl(); this.Basic_color_image_control = new ImageControl();
            this.Shock_color_image_control = new ImageControl(); this.Tool_color_image_control = new ImageControl(); this.Line_color_image_control = new ImageControl(); this.basicareaictrld = new ImageControl();
            this.bbodyictrl = new ImageControl(); this.bareaictrl = new ImageControl(); this.lightpictrld = new ImageControl(); this.imageControl4 = new ImageControl();
            this.imageControl10 = new ImageControl(); this.Toolresctrldi = new ImageControl(); this.imageControl26 = new ImageControl();
            this.btn7 = new CalraDor.Btn(); this.btn5 = new CalraDor.Btn(); this.btn8 = new CalraDor.Btn();
            this.radioButton3 = new RadioButton(); this.checkrbnorm1 = new RadioButton(); this.checkrbcyl1 = new RadioButton(); this.engraving1 = new RadioButton();
            this.numericTextBox3 = new NumericTextBox(); this.numericTextBox2 = new NumericTextBox(); this.basicbodysxTB = new NumericTextBox(); this.numericTextBox38 = new NumericTextBox();
            this.BackColorTextBoxBlue = new NumericTextBox(); this.BackColorTextBoxGreen = new NumericTextBox(); this.BackColorTextBoxRed = new NumericTextBox(); this.basicblueTextBox = new NumericTextBox();
            this.basicgreenTextBox = new NumericTextBox(); this.basicredTextBox = new NumericTextBox(); this.shockblueTextBox = new NumericTextBox(); this.shockgreenTextBox = new NumericTextBox();
            this.shockredTextBox = new NumericTextBox(); this.linecolortextboxblue = new NumericTextBox(); this.linecolortextboxgreen = new NumericTextBox(); this.linecolortextboxred = new NumericTextBox();
            this.toolcolortextboxblue = new NumericTextBox(); this.toolcolortextboxgreen = new NumericTextBox(); this.toolcolortextboxred = new NumericTextBox(); this.basicareatextblue = new NumericTextBox();
            this.basicareatextgreen = new NumericTextBox(); this.basicareatextred = new NumericTextBox(); this.bbodycoordZtextbox = new NumericTextBox(); this.bbodycoordYtextbox = new NumericTextBox();
            this.bbodycoordXtextbox = new NumericTextBox(); this.basicareatestZ = new NumericTextBox(); this.basicareatestY = new NumericTextBox(); this.basicareatextX = new NumericTextBox();
            this.LightdirectionX = new NumericTextBox(); this.LightdirectionY = new NumericTextBox(); this.LightdirectionZ = new NumericTextBox(); this.AutoLHChangeTimeC = new NumericTextBox();
            this.contrast = new NumericTextBox(); this.materialexponent = new NumericTextBox(); this.drawtimeout = new NumericTextBox(); this.toolresolution = new NumericTextBox();
            this.numericTextBox13 = new NumericTextBox(); this.numericTextBox14 = new NumericTextBox(); this.numericTextBox15 = new NumericTextBox(); this.Resolution = new NumericTextBox();
            this.usernumtextbox1 = new NumericTextBox(); this.maxErrornumtextbox = new NumericTextBox(); this.atomicnumtextbox = new NumericTextBox(); this.epsilonMCnumtextbox = new NumericTextBox();
            this.SectionSplitterNumbox = new NumericTextBox();
            this.OK = new Button(); this.ChangeBackcolorPalette = new Button(); this.ChangeBasicColorPalette = new Button(); this.ChangeShockColorPalette = new Button();
            this.ChangeToolColorPalette = new Button(); this.ChangeLinecolorPalette = new Button();
            this.SolidsetTab = new TabControl();
            this.ColorT = new TabPage(); this.tabPage1 = new TabPage(); this.OtherT = new TabPage(); this.SetupMC = new TabPage();
            this.MCbasic = new TabPage();
            this.velretorPanel4 = new VELRETORPanel(); this.WorkareaP = new VELRETORPanel(); this.Advancedtab = new VELRETORPanel(); this.velretorPanel7 = new VELRETORPanel();
            this.velretorPanel1 = new VELRETORPanel(); this.SetMCsetup = new VELRETORPanel();
            this.velretorLabel21 = new VELRETORLabel(); this.velretorLabel15 = new VELRETORLabel(); this.velretorLabel14 = new VELRETORLabel(); this.velretorLabel13 = new VELRETORLabel();
            this.Linecolor = new VELRETORLabel(); this.velretorLabel5 = new VELRETORLabel(); this.velretorLabel6 = new VELRETORLabel(); this.SetWpars = new VELRETORLabel();
            this.velretorLabel12 = new VELRETORLabel(); this.velretorLabel11 = new VELRETORLabel(); this.velretorLabel10 = new VELRETORLabel(); this.velretorLabel9 = new VELRETORLabel();
            this.velretorLabel8 = new VELRETORLabel(); this.velretorLabel7 = new VELRETORLabel(); this.fiveDparpanel = new VELRETORLabel(); this.velretorLabel20 = new VELRETORLabel();
            this.velretorLabel1 = new VELRETORLabel(); this.velretorLabel3 = new VELRETORLabel(); this.user1 = new VELRETORLabel(); this.velretorLabel17 = new VELRETORLabel();
            this.velretorLabel16 = new VELRETORLabel(); this.velretorLabel2 = new VELRETORLabel(); this.SkipCoordtext = new VELRETORLabel();
            this.label21 = new Label(); this.label22 = new Label(); this.label23 = new Label(); this.label18 = new Label();
            this.label19 = new Label(); this.label20 = new Label(); this.label9 = new Label(); this.label10 = new Label();
            this.label11 = new Label(); this.label8 = new Label(); this.label7 = new Label(); this.label4 = new Label();
            this.label26 = new Label(); this.label56 = new Label(); this.label57 = new Label(); this.label71 = new Label();
            this.label72 = new Label(); this.label73 = new Label(); this.label61 = new Label(); this.label62 = new Label();
            this.label63 = new Label(); this.label64 = new Label(); this.label49 = new Label(); this.label37 = new Label();
            this.label38 = new Label(); this.label24 = new Label(); this.label17 = new Label(); this.label35 = new Label();
            this.label36 = new Label(); this.label81 = new Label(); this.label82 = new Label(); this.label83 = new Label();
            this.label84 = new Label();
            this.checkshock = new CheckBox(); this.basicareacheckbox = new CheckBox(); this.DrawTime = new CheckBox(); this.dentistcheckbox = new CheckBox();
            this.CheckInvertXCoord = new CheckBox(); this.CheckChangeXY = new CheckBox(); this.CheckInvertYCoord = new CheckBox(); this.CheckInvertZCoord = new CheckBox();
            this.MCSwitch60 = new CheckBox(); this.MCSwitch45 = new CheckBox(); this.MCSwitch30 = new CheckBox(); this.MCSwitch15 = new CheckBox();
            this.MCSwitch55 = new CheckBox(); this.MCSwitch56 = new CheckBox(); this.MCSwitch57 = new CheckBox(); this.MCSwitch58 = new CheckBox();
            this.MCSwitch59 = new CheckBox(); this.MCSwitch54 = new CheckBox(); this.MCSwitch40 = new CheckBox(); this.MCSwitch41 = new CheckBox();
            this.MCSwitch42 = new CheckBox(); this.MCSwitch43 = new CheckBox(); this.MCSwitch44 = new CheckBox(); this.MCSwitch39 = new CheckBox();
            this.MCSwitch25 = new CheckBox(); this.MCSwitch26 = new CheckBox(); this.MCSwitch27 = new CheckBox(); this.MCSwitch28 = new CheckBox();
            this.MCSwitch29 = new CheckBox(); this.MCSwitch24 = new CheckBox(); this.MCSwitch10 = new CheckBox(); this.MCSwitch11 = new CheckBox();
            this.MCSwitch12 = new CheckBox(); this.MCSwitch13 = new CheckBox(); this.MCSwitch9 = new CheckBox(); this.MCSwitch47 = new CheckBox();
            this.MCSwitch48 = new CheckBox(); this.MCSwitch49 = new CheckBox(); this.MCSwitch50 = new CheckBox(); this.MCSwitch51 = new CheckBox();
            this.MCSwitch52 = new CheckBox(); this.MCSwitch53 = new CheckBox(); this.MCSwitch46 = new CheckBox(); this.MCSwitch32 = new CheckBox();
            this.MCSwitch33 = new CheckBox(); this.MCSwitch34 = new CheckBox(); this.MCSwitch35 = new CheckBox(); this.MCSwitch36 = new CheckBox();
            this.MCSwitch37 = new CheckBox(); this.MCSwitch38 = new CheckBox(); this.MCSwitch31 = new CheckBox(); this.MCSwitch17 = new CheckBox();
            this.MCSwitch18 = new CheckBox(); this.MCSwitch19 = new CheckBox(); this.MCSwitch20 = new CheckBox(); this.MCSwitch21 = new CheckBox();
            this.MCSwitch22 = new CheckBox(); this.MCSwitch23 = new CheckBox(); this.MCSwitch16 = new CheckBox(); this.MCSwitch2 = new CheckBox();
            this.MCSwitch3 = new CheckBox(); this.MCSwitch5 = new CheckBox(); this.MCSwitch6 = new CheckBox(); this.MCSwitch7 = new CheckBox();
            this.MCSwitch8 = new CheckBox();
            this.panel1 = new Panel();
            this.MCswitch1 = new SwitchControl(); this.MCSwitch14 = new SwitchControl();
            this.MCQuality = new TrackBar(); this.MCstepRes = new TrackBar();
            this.SuspendLayout();
            this.SolidsetTab.Dock = DockStyle.Fill;
            this.SolidsetTab.Controls.AddRange(new Control[] { this.ColorT, this.tabPage1, this.OtherT, this.SetupMC, this.MCbasic });
            this.ColorT.Text = "Colours";
            this.tabPage1.Text = "Work area";
            this.OtherT.Text = "Other";
            this.SetupMC.Text = "Setup";
            this.MCbasic.Text = "Quality";
            Place(this.ColorT, this.velretorPanel4);
            Place(this.tabPage1, this.WorkareaP);
            Place(this.OtherT, this.Advancedtab, this.velretorPanel7, this.velretorPanel1);
            Place(this.SetupMC, this.SetMCsetup);
            Place(this.MCbasic, this.panel1);
            Place(this.velretorPanel4,
                this.back_color_imageControl, this.BackColorTextBoxBlue, this.BackColorTextBoxGreen, this.BackColorTextBoxRed, this.ChangeBackcolorPalette,
                this.ChangeBasicColorPalette, this.ChangeShockColorPalette, this.ChangeToolColorPalette, this.ChangeLinecolorPalette, this.Linecolor,
                this.Basic_color_image_control, this.Shock_color_image_control, this.Tool_color_image_control, this.Line_color_image_control, this.linecolortextboxblue,
                this.linecolortextboxgreen, this.linecolortextboxred, this.toolcolortextboxblue, this.toolcolortextboxgreen, this.toolcolortextboxred,
                this.basicredTextBox, this.basicgreenTextBox, this.basicblueTextBox, this.shockredTextBox, this.shockgreenTextBox,
                this.shockblueTextBox);
            Place(this.WorkareaP,
                this.radioButton3, this.basicbodysxTB, this.basicareacheckbox, this.basicareaictrld, this.basicareatextblue,
                this.basicareatextgreen, this.basicareatextred, this.bbodyictrl, this.bareaictrl, this.bbodycoordZtextbox,
                this.bbodycoordYtextbox, this.bbodycoordXtextbox, this.basicareatestZ, this.basicareatestY, this.basicareatextX,
                this.checkrbnorm1, this.checkrbcyl1, this.engraving1);
            Place(this.velretorPanel7,
                this.checkshock, this.DrawTime, this.dentistcheckbox, this.LightdirectionX, this.LightdirectionY,
                this.LightdirectionZ, this.lightpictrld, this.AutoLHChangeTimeC, this.contrast, this.materialexponent,
                this.drawtimeout, this.Toolresctrldi, this.toolresolution, this.CheckInvertXCoord, this.CheckChangeXY,
                this.CheckInvertYCoord, this.CheckInvertZCoord, this.SkipCoordtext);
            Place(this.SetMCsetup,
                this.MCSwitch60, this.MCSwitch45, this.MCSwitch30, this.MCSwitch15, this.MCSwitch55,
                this.MCSwitch56, this.MCSwitch57, this.MCSwitch58, this.MCSwitch59, this.MCSwitch54,
                this.MCSwitch40, this.MCSwitch41, this.MCSwitch42, this.MCSwitch43, this.MCSwitch44,
                this.MCSwitch39, this.MCSwitch25, this.MCSwitch26, this.MCSwitch27, this.MCSwitch28,
                this.MCSwitch29, this.MCSwitch24, this.MCSwitch10, this.MCSwitch11, this.MCSwitch12,
                this.MCSwitch13, this.MCSwitch9, this.MCSwitch47, this.MCSwitch48, this.MCSwitch49,
                this.MCSwitch50, this.MCSwitch51, this.MCSwitch52, this.MCSwitch53, this.MCSwitch46,
                this.MCSwitch32, this.MCSwitch33, this.MCSwitch34, this.MCSwitch35, this.MCSwitch36,
                this.MCSwitch37, this.MCSwitch38, this.MCSwitch31, this.MCSwitch17, this.MCSwitch18,
                this.MCSwitch19, this.MCSwitch20, this.MCSwitch21, this.MCSwitch22, this.MCSwitch23,
                this.MCSwitch16, this.MCSwitch2, this.MCSwitch3, this.MCSwitch5, this.MCSwitch6,
                this.MCSwitch7, this.MCSwitch8);
            Place(this.panel1,
                this.Resolution, this.MCswitch1, this.MCQuality, this.usernumtextbox1, this.MCstepRes,
                this.MCSwitch14, this.maxErrornumtextbox, this.atomicnumtextbox, this.epsilonMCnumtextbox, this.SectionSplitterNumbox);
            Place(this.velretorPanel1,
                this.imageControl1, this.btn7, this.btn5, this.btn8, this.imageControl19,
                this.numericTextBox3, this.numericTextBox2, this.numericTextBox38, this.velretorLabel21, this.velretorLabel15,
                this.velretorLabel14, this.velretorLabel13, this.velretorLabel5, this.label21, this.label22,
                this.label23, this.label18, this.label19, this.label20, this.label9,
                this.label10, this.label11, this.label8, this.label7, this.label4,
                this.velretorLabel6, this.label26, this.label56, this.label57, this.label71,
                this.label72, this.label73, this.SetWpars, this.label61, this.label62,
                this.label63, this.label64, this.label49, this.velretorLabel12, this.label37,
                this.velretorLabel11, this.velretorLabel10, this.velretorLabel9, this.velretorLabel8, this.velretorLabel7,
                this.imageControl4, this.imageControl10, this.label38, this.label24, this.label17,
                this.label35, this.label36, this.imageControl26, this.label81, this.label82,
                this.label83, this.numericTextBox13, this.label84, this.numericTextBox14, this.numericTextBox15,
                this.fiveDparpanel, this.velretorLabel20, this.velretorLabel1, this.velretorLabel3, this.user1,
                this.velretorLabel17, this.velretorLabel16, this.velretorLabel2);
            this.MCQuality.Minimum = 30;
            this.MCQuality.Maximum = 128;
            this.MCQuality.Value = 64;
            this.MCstepRes.Maximum = 1000;
            this.MCstepRes.Value = 100;
            this.OK.Text = "OK";
            this.OK.Dock = DockStyle.Bottom;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            this.ChangeBackcolorPalette.Click += new System.EventHandler(this.ChangeBackcolorPalette_Click);
            this.ChangeBasicColorPalette.Click += new System.EventHandler(this.ChangeBasicColorPalette_Click);
            this.ChangeShockColorPalette.Click += new System.EventHandler(this.ChangeShockColorPalette_Click);
            this.ChangeToolColorPalette.Click += new System.EventHandler(this.ChangeToolColorPalette_Click);
            this.ChangeLinecolorPalette.Click += new System.EventHandler(this.ChangeLinecolorPalette_Click);
            KeyUp(this.linecoloruserchecking_KeyUp, this.linecolortextboxred, this.linecolortextboxgreen, this.linecolortextboxblue);
            KeyUp(this.Toolcoloruserchecking_KeyUp, this.toolcolortextboxred, this.toolcolortextboxgreen, this.toolcolortextboxblue);
            KeyUp(this.Shockcoloruserchecking_KeyUp, this.shockredTextBox, this.shockgreenTextBox, this.shockblueTextBox);
            KeyUp(this.Basiccoloruserchecking_KeyUp, this.basicredTextBox, this.basicgreenTextBox, this.basicblueTextBox);
            KeyUp(this.basicareatext_keyup, this.basicareatextred, this.basicareatextgreen, this.basicareatextblue);
            KeyUp(this.Basicbodycoord_keyup, this.bbodycoordXtextbox, this.bbodycoordYtextbox, this.bbodycoordZtextbox);
            KeyUp(this.basicareasize_keyup, this.basicareatextX, this.basicareatestY, this.basicareatestZ);
            KeyUp(this.lightpos_keyup, this.LightdirectionX, this.LightdirectionY, this.LightdirectionZ);
            KeyUp(this.brightness_keyup, this.AutoLHChangeTimeC);
            KeyUp(this.contrast_keyup, this.contrast);
            KeyUp(this.drawtimeout_keyup, this.drawtimeout);
            KeyUp(this.Toolresolution_keyup, this.toolresolution);
            this.CheckInvertXCoord.CheckedChanged += new System.EventHandler(this.CheckInvertXCoord_CheckedChanged);
            this.MCQuality.MouseMove += new MouseEventHandler(this.MCQuality_MouseMove);
            this.Resolution.KeyUp += new KeyEventHandler(this.Resolution_KeyDown);
            this.MCstepRes.MouseMove += new MouseEventHandler(this.MCstepRes_MouseMove);
            this.MCstepRes.Scroll += new System.EventHandler(this.MCstepRes_Scroll);
            this.usernumtextbox1.KeyUp += new KeyEventHandler(this.usernumtextbox1_KeyDown);
            this.ClientPanel.Controls.Add(this.SolidsetTab);
            this.ClientPanel.Controls.Add(this.OK);
            this.ClientSizeMain = new Size(640, 480);
            this.Name = "CsgParamsDialog";
            this.Text = "Solid graphics parameters";
            this.ResumeLayout(false);
        }

        /// <summary>Puts the controls into the parent row by row.</summary>
        private static void Place(Control parent, params Control[] controls)
        {
            int x = 4, y = 4, rowHeight = 0;
            foreach (Control c in controls)
            {
                if (x + c.Width > 620 && x > 4)
                {
                    x = 4;
                    y += rowHeight + 4;
                    rowHeight = 0;
                }
                c.Location = new Point(x, y);
                parent.Controls.Add(c);
                x += c.Width + 4;
                rowHeight = System.Math.Max(rowHeight, c.Height);
            }
            if (!(parent is TabPage) && controls.Length > 0)
                parent.Size = new Size(628, y + rowHeight + 4);
        }

        private static void KeyUp(KeyEventHandler handler, params Control[] controls)
        {
            foreach (Control c in controls)
                c.KeyUp += handler;
        }
    }
}
