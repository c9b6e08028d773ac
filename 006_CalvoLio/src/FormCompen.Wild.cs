/*
 * Builds and drives a touch-screen form for editing compensation tables: it creates the controls,
 * applies localized texts and colors, and binds grids, text boxes and combo boxes to the
 * Compensation, PitchErrComp, StraightnessComp and GradientComp objects passed to Init. Init must
 * run before any data handler, because those handlers read the stored references and binding
 * sources. Editing a table value goes from textVal through textVal_Validating, which writes the
 * current ListAr row, derives its error position, records the change in modList and clears saved.
 * Moving to another straightness row fires bsStra_PositionChanged, which realigns the moving and
 * compensating axis lists and, when checkSY is ticked, fills the A–D boxes from straSy while
 * currChange is held true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Globalization;
using CalraDor;
using TelmeDor;
using AlnoTo;

namespace CalvoLio
{
	public partial class Form_Compen : CalraDor.TouchForm
	{
		/// <summary>
		/// Changed values keyed by ListAr.Id. textVal_Validating adds a key on the first edit and
		/// overwrites it on later ones, so each Id keeps only its latest float value.
		/// </summary>
		System.Collections.SortedList modList;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Current-row source for the table rows; textVal is bound to the Value property of its
		/// current item, so the grid selection decides which row an edit changes.
		/// </summary>
		private BindingSource bs = new BindingSource();
		/// <summary>
		/// This source and bsComAx back the moving-axis and compensating-axis lists;
		/// bsStra_PositionChanged filters bsComAx so that it leaves out the axis selected in this
		/// one.
		/// </summary>
		private BindingSource bsMovAx = new BindingSource();
		private BindingSource bsComAx = new BindingSource();
		/// <summary>
		/// Straightness rows read by index in bsStra_PositionChanged: column 0 holds the row id, 3
		/// the moving-axis Idx, 4 the compensating-axis Idx, and the column named Small feeds
		/// textStraSmall.
		/// </summary>
		private BindingSource bsStra = new BindingSource();
		/// <summary>
		/// List handed to bs in Init; its items are cast to ListAr whenever a value is edited.
		/// </summary>
		private ArrayList dlist;
		/// <summary>
		/// Kept from Init so that its MessagePBar event can drive progressBar1.
		/// </summary>
		private Compensation compRef;
        private PitchErrComp pitchPar;
        private StraightnessComp straPar;
        private GradientComp gradPar;
        private AxisLimits limitPar;
        private double[] refpos;
		
		/// <summary>
		/// Starts true and turns false after any accepted edit in textVal_Validating.
		/// </summary>
		private bool saved=true;
		/// <summary>
		/// Raised to true while bsStra_PositionChanged rewrites the boxes and combo boxes, and set
		/// back in its finally block to the value it had on entry.
		/// </summary>
		private bool currChange;
		/// <summary>
		/// Twelve rows of (position, value) pairs, read in blocks of four: column 0 fills the
		/// textStraPos boxes and column 1 the textStraVal boxes.
		/// </summary>
		private double[,] straSy=new double[12,2];
		private bool[] straBD=new bool[6];
		private int actTabMain=0;
		private int actTab1=0;
		private int actAxId=-1;
		/// <summary>
		/// A new NumberFormatInfo carries invariant settings, so '.' is the decimal separator for
		/// parsing and formatting whatever the machine's culture is; four decimal digits is the
		/// default precision.
		/// </summary>
		private NumberFormatInfo inNumFormat=new NumberFormatInfo();
		private bool overwriteExistVals;
		/// <summary>
		/// Set again in Init once comboAxis has its data source, so it then holds the initial
		/// selection rather than the index of the empty box.
		/// </summary>
		private int prevSelAxis;
		public bool Active;
		private double CompenEpsilon = 1e-06;
        private VelretorMenuItem menu_Import;
        private VelretorMenuItem menu_Export;
        private VelretorMenuItem menu_Save;
        private VelretorMenuItem menu_PrgOffAxis;
        private System.Windows.Forms.DataGrid dGr;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
        private TelmeDor.NumericTextBox textVal;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.ComboBox comboAxis;
        private System.Windows.Forms.Label labelAxis;
        private System.Windows.Forms.CheckBox checkEPC;
        private System.Windows.Forms.CheckBox checkBDC;
        private System.Windows.Forms.CheckBox checkCYC;
        private TelmeDor.NumericTextBox textInterVal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private TelmeDor.NumericTextBox textZero;
        private System.Windows.Forms.Label label3;
        private TelmeDor.NumericTextBox textSmall;
        private TelmeDor.NumericTextBox textLarge;
        private System.Windows.Forms.Label label4;
        private TelmeDor.NumericTextBox textDir;
        private System.Windows.Forms.Label label5;
        private TelmeDor.VELRETORPanel panel1;
        private TelmeDor.NumericTextBox textDist;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPry;
        private System.Windows.Forms.TabPage tabSec;
        private System.Windows.Forms.CheckBox checkESC;
        private TelmeDor.NumericTextBox textSper;
        private System.Windows.Forms.Label label7;
        private TelmeDor.NumericTextBox textSsm;
        private System.Windows.Forms.Label label8;
        private TelmeDor.NumericTextBox textSInt;
        private System.Windows.Forms.Label label10;
        private TelmeDor.NumericTextBox textSla;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panelBar;
        private System.Windows.Forms.ProgressBar progressBar1;
        private CalraDor.FileDialogOpenNew velretorOpenFileDialog1;
        private CalraDor.FileDialogSaveNew velretorSaveFileDialog1;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage pitch;
        private System.Windows.Forms.TabPage stra;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboChannel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGrid grAxis;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox comboComp;
        private System.Windows.Forms.ComboBox comboMov;
        private System.Windows.Forms.Panel panelStraNorm;
        private TelmeDor.NumericTextBox textStraSmall;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textStraZero;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textStraLarge;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.TextBox textStraInterVal;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckBox checkSY;
        private System.Windows.Forms.Panel panelStraSimp;
        private TelmeDor.NumericTextBox textStraPosD;
        private TelmeDor.NumericTextBox textStraPosC;
        private TelmeDor.NumericTextBox textStraPosB;
        private TelmeDor.NumericTextBox textStraPosA;
        private System.Windows.Forms.Label label18;
        private TelmeDor.NumericTextBox textStraValD;
        private TelmeDor.NumericTextBox textStraValC;
        private TelmeDor.NumericTextBox textStraValB;
        private TelmeDor.NumericTextBox textStraValA;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TabPage tabGrad;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private TelmeDor.NumericTextBox TextGraValD;
        private TelmeDor.NumericTextBox TextGraValC;
        private TelmeDor.NumericTextBox TextGraValB;
        private TelmeDor.NumericTextBox TextGraValA;
        private TelmeDor.NumericTextBox TextGraPosD;
        private TelmeDor.NumericTextBox TextGraPosC;
        private TelmeDor.NumericTextBox TextGraPosB;
        private TelmeDor.NumericTextBox TextGraPosA;
        private System.Windows.Forms.CheckBox checkGraGCY;
        private System.Windows.Forms.CheckBox checkGraEGC;
        private System.Windows.Forms.Panel panel3;
        private TelmeDor.TouchSplitter splitter1;
        private VelretorMenuItem menu_ClrPoints;
        private VelretorMenuItem menu_Check;
        private VelretorMenuItem menu_Prg;
        private TelmeDor.VELRETORPanel panelPrg;
        private TelmeDor.NumericTextBox prg_numTxtMLim;
        private System.Windows.Forms.Label prg_LabelName;
        private System.Windows.Forms.Label label31;
        private TelmeDor.NumericTextBox prg_numTxtPLim;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label prg_LabMM1;
        private TelmeDor.VELRETORPanel velretorPanel1;
        private TelmeDor.VELRETORButton prg_ButtonLim;
        private TelmeDor.VELRETORPanel velretorPanel2;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.CheckBox prg_ChkReturn;
        private TelmeDor.NumericTextBox prg_numTxtDist;
        private TelmeDor.VELRETORButton prg_ButtonPrg;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label labelOverrun;
        private TelmeDor.NumericTextBox prg_numTxtOvrrn;
        private System.Windows.Forms.Label label_EndPoint;
        private System.Windows.Forms.Label label_StartPoint;
        private TelmeDor.NumericTextBox prg_numCells;
        private TelmeDor.NumericTextBox prg_numLength;
        private TelmeDor.NumericTextBox prg_numEndPoint;
        private TelmeDor.NumericTextBox prg_numStrPoint;
        private System.Windows.Forms.Label prg_LabMM2;
        private System.Windows.Forms.Label prg_LabMM3;
        private TelmeDor.VELRETORPanel panelPrg_OffAxis;
        private TelmeDor.NumericTextBox prg_numTBOffAxCells;
        private TelmeDor.NumericTextBox prg_numTBOffAxEndPt;
        private TelmeDor.NumericTextBox prg_numTBOffAxStartPt;
        private System.Windows.Forms.Label prg_labelOffAxEndPt;
        private System.Windows.Forms.Label prg_labelOffAxStartPt;
        private System.Windows.Forms.Label prg_labelOffAxCells;
        private System.Windows.Forms.Label prg_labelOffAxStart;
        private TelmeDor.VELRETORPanel velretorPanel_OffAxisParams;
        private System.Windows.Forms.Label prg_labelOffAxOverrun;
        private TelmeDor.VELRETORButton prg_ButtonPrg_OffAxis;
        private TelmeDor.NumericTextBox prg_numTBOffAxOverrun;
        private System.Windows.Forms.Label label_OffAxis_Unit1;
        private TelmeDor.NumericTextBox prg_numTBOffAxDistance;
        private TelmeDor.NumericTextBox prg_numTBoffAxStart;
        private System.Windows.Forms.Label prg_labelOffAxDistance;
        private System.Windows.Forms.CheckBox checkBox_OffAxis_Bidir;
        private TelmeDor.NumericTextBox prg_numTBOffAxEnd;
        private System.Windows.Forms.Label label_prgOffAxis;
        private System.Windows.Forms.ComboBox comboBox_MeasPrg_Linear;
        private System.Windows.Forms.ComboBox comboBox_MeasPrg_Rotary;
        private TelmeDor.VELRETORPanel velretorPanel_OffAxisOffset;
        private TelmeDor.NumericTextBox numericTB_OffAxis_Linear2;
        private TelmeDor.NumericTextBox numericTB_OffAxis_Angle1;
        private TelmeDor.NumericTextBox numericTB_OffAxis_Angle2;
        private TelmeDor.NumericTextBox numericTB_OffAxis_Linear1;
        private TelmeDor.VELRETORButton velretorButton_GetPos3;
        private TelmeDor.NumericTextBox numericTB_OffAxis_Linear3;
        private TelmeDor.NumericTextBox numericTB_OffAxis_Angle3;
        private System.Windows.Forms.Label label_OffAxis_Pos2;
        private System.Windows.Forms.Label label_OffAxis_Pos1;
        private TelmeDor.NumericTextBox numericTB_OffAxis_Offset;
        private System.Windows.Forms.Label prg_labelOffAxNoOfRuns;
        private TelmeDor.NumericTextBox prg_numTBOffAxNoOfRuns;
        private System.Windows.Forms.Label label_OffAxis_Offset;
        private System.Windows.Forms.Label label_OffAxis_Pos3;
        private System.Windows.Forms.Label label_OffAxis_LinearUnit;
        private System.Windows.Forms.Label label_OffAxis_RotaryUnit;
        private System.Windows.Forms.Label label22;
        private TelmeDor.NumericTextBox prg_numPoints;
        private System.Windows.Forms.Label prg_LabMM4;
        private TelmeDor.VELRETORButton velretorButton_Clear_OffAxisOffset;
        private TelmeDor.NumericTextBox prg_numTBOffAxPoints;
        private System.Windows.Forms.Label prg_labelOffAxPoints;
        private System.Windows.Forms.Label prg_labelOffAxEnd;
        private System.Windows.Forms.Label label_OffAxis_Unit2;
        private System.Windows.Forms.Label label_MeasPrg_Linear;
        private System.Windows.Forms.Label label_MeasPrg_Rotary;
        private System.Windows.Forms.Label label_OffAxis_Unit3;
        private System.Windows.Forms.Label prg_labelOffAxDwellTime;
        private TelmeDor.NumericTextBox prg_numTBOffAxDwellTime;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label prg_labelDwellTime;
        private System.Windows.Forms.Label prg_labelNoOfRuns;
        private TelmeDor.NumericTextBox prg_numTBDwellTime;
        private TelmeDor.NumericTextBox prg_numTBNoOfRuns;
        private System.Windows.Forms.CheckBox checkGraGTB;
        private System.Windows.Forms.Panel panelGraTbl;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Panel panelGraSim;
        private TelmeDor.NumericTextBox textGraLarge;
        private TelmeDor.NumericTextBox textGraSmall;
        private TelmeDor.NumericTextBox textGraInterVal;
        private TelmeDor.NumericTextBox textGraMinVal;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label36;
        private TelmeDor.NumericTextBox textGraTimeConst;
        private System.Windows.Forms.Label label37;
        int activeOffAxis_TextBox;
        private double offAxisOffset;
        private double offAxisFi0;
        private double offAxisX0;

        /// <summary>
        /// Builds the controls, makes the four combo boxes pick-only, applies resource texts and
        /// colors, and leaves the table grid read-only, so values change only through textVal.
        /// </summary>
        public Form_Compen()
		{
			// Assigned before InitializeComponent, so the value is already -1 while the
			// designer-generated code runs.
			this.ChannelIndex=-1;
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			captionBar.MoveBtnVisible=true;
			this.SetMultiChannel=false;
			this.AutoDrawCaption=false;
			inNumFormat.NumberDecimalDigits=4;
			this.comboAxis.DropDownStyle=ComboBoxStyle.DropDownList;
			this.comboChannel.DropDownStyle=ComboBoxStyle.DropDownList;
			this.comboComp.DropDownStyle=ComboBoxStyle.DropDownList;
			this.comboMov.DropDownStyle=ComboBoxStyle.DropDownList;
			prevSelAxis=comboAxis.SelectedIndex; 

            //Firstly add default menu items
            while (this.mainMenuVELRETOR.MenuItems.Count < 9)
            {
                // Fills the main menu up to nine entries with empty items and adds none when nine
                // or more already exist.
                this.mainMenuVELRETOR.MenuItems.Add(new VelretorMenuItem());
            }
            Height = 450; Width = 600;
            
            this.Text=CalvoLio_Resource.WindowCompenaText;
            this.captionBar.Text= CalvoLio_Resource.WindowCompencaption;
            label1.Text= CalvoLio_Resource.WindowCompenlabel1;
            label10.Text= CalvoLio_Resource.WindowCompenlabel10;
            label11.Text= CalvoLio_Resource.WindowCompenlabel11;
            label12.Text= CalvoLio_Resource.WindowCompenlabel12;
            label13.Text= CalvoLio_Resource.WindowCompenlabel13;
            label14.Text= CalvoLio_Resource.WindowCompenlabel14;
            label15.Text= CalvoLio_Resource.WindowCompenlabel15;
            label16.Text= CalvoLio_Resource.WindowCompenlabel16;
            label17.Text= CalvoLio_Resource.WindowCompenlabel17;
            label2.Text= CalvoLio_Resource.WindowCompenlabel2;
            label3.Text= CalvoLio_Resource.WindowCompenlabel3;
            label30.Text= CalvoLio_Resource.WindowCompenlabel30;
            label31.Text= CalvoLio_Resource.WindowCompenlabel31;
            label32.Text= CalvoLio_Resource.WindowCompenlabel32;
            label33.Text= CalvoLio_Resource.WindowCompenlabel33;
            label35.Text= CalvoLio_Resource.WindowCompenlabel35;
            label4.Text= CalvoLio_Resource.WindowCompenlabel4;
            label5.Text= CalvoLio_Resource.WindowCompenlabel5;
            label6.Text= CalvoLio_Resource.WindowCompenlabel6;
            label7.Text= CalvoLio_Resource.WindowCompenlabel7;
            label8.Text= CalvoLio_Resource.WindowCompenlabel8;
            label9.Text= CalvoLio_Resource.WindowCompenlabel9;
            label23.Text= CalvoLio_Resource.WindowCompenlabel23;
            label24.Text= CalvoLio_Resource.WindowCompenlabel24;
            label34.Text= CalvoLio_Resource.WindowCompenlabel34;
            label36.Text= CalvoLio_Resource.WindowCompenlabel36;
            label37.Text= CalvoLio_Resource.WindowCompenlabel37;
            labelAxis.Text= CalvoLio_Resource.WindowCompenlabelAxis;
            this.menu_Check.Text= CalvoLio_Resource.WindowCompenmenu_Check;
            this.menu_ClrPoints.Text= CalvoLio_Resource.WindowCompenmenu_ClrPoints;
            this.menu_Export.Text= CalvoLio_Resource.WindowCompenmenu_Export;
            this.menu_Import.Text= CalvoLio_Resource.WindowCompenmenu_Import;
            this.menu_Prg.Text= CalvoLio_Resource.WindowCompenmenu_Prg;
            this.menu_Save.Text = CalvoLio_Resource.WindowCompenmenu_Save;
            // This caption is a literal and stays the same in every language, unlike the resource
            // texts around it.
            this.menu_PrgOffAxis.Text = "Meas OffAxis";
            pitch.Text= CalvoLio_Resource.WindowCompenpitch;
            prg_ButtonLim.Text= CalvoLio_Resource.WindowCompenprg_ButtonLim;
            prg_ButtonPrg.Text= CalvoLio_Resource.WindowCompenprg_ButtonPrg;
            prg_ChkReturn.Text= CalvoLio_Resource.WindowCompenprg_ChkReturn;
            prg_LabelName.Text= CalvoLio_Resource.WindowCompenprg_LabelName;
            stra.Text= CalvoLio_Resource.WindowCompenstra;
            tabGrad.Text= CalvoLio_Resource.WindowCompentabGrad;
            tabPry.Text= CalvoLio_Resource.WindowCompentabPry;
            tabSec.Text= CalvoLio_Resource.WindowCompentabSec;


            // Runs after the texts are set, so the colors apply to fully configured controls;
            // SetFormStyle repeats the same call whenever the style changes later.
            this.SetMyFormStyle();
			this.SendShowKeyboardVisible=true;
			// The grid only selects rows; values are typed into textVal, which is bound to the
			// current row.
			dGr.ReadOnly=true;
			this.ServiceWindow=true;
            this.checkBox_OffAxis_Bidir.Enabled = false;
        }

		/// <summary>
		/// These overrides have empty bodies and do not call base, so none of the base class's
		/// resizing or size bookkeeping runs for this form.
		/// </summary>
		public override void DoResizeControls()
		{						
		}

		public override void StoreOriginalSizes()
		{
		}

		public override void SetFormStyle()
		{
            // The base style comes first, and the form's own colors are then laid over it for the
            // program panels and buttons.
            base.SetFormStyle();
            this.SetMyFormStyle();
        }
        private void SetMyFormStyle()
        {
			// Layout is suspended so that the many color changes below cause a single layout pass
			// at ResumeLayout.
			this.SuspendLayout();
            panelPrg.BackColor = this.BackColor;
            velretorPanel1.BackColor = this.BackColor;
            velretorPanel2.BackColor = this.BackColor;

            // Both program buttons use the active color set, while the numeric boxes below take
            // the edit colors.
            prg_ButtonLim.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            prg_ButtonPrg.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            prg_LabelName.BackColor = this.BackColor;
            prg_LabelName.ForeColor = this.ForeColor;
            prg_numTxtDist.BackColor = Display.ColorEditBack;
            prg_numTxtDist.ForeColor = Display.ColorEditText;
            prg_numTxtMLim.BackColor = Display.ColorEditBack;
            prg_numTxtMLim.ForeColor = Display.ColorEditText;
            prg_numTxtPLim.BackColor = Display.ColorEditBack;
            prg_numTxtPLim.ForeColor = Display.ColorEditText;
            labelOverrun.BackColor = this.BackColor;
            labelOverrun.ForeColor = this.ForeColor;
            prg_numTxtOvrrn.BackColor = Display.ColorEditBack;
            prg_numTxtOvrrn.ForeColor = Display.ColorEditText;

            prg_ButtonPrg_OffAxis.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_GetPos3.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_Clear_OffAxisOffset.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);

            this.ResumeLayout();
        }

		/// <summary>
		/// Receives progress values from compRef; the event may be raised off the UI thread, so the
		/// method checks InvokeRequired before it touches progressBar1.
		/// </summary>
		private void compRef_MessagePBar(int val)
		{
			if(this.InvokeRequired==false)
			{
				try
				{
					// ProgressBar throws when the value lies outside Minimum..Maximum; such values
					// are swallowed, leaving the bar where it was.
					progressBar1.Value=val;
				}
				catch{}
			}
			else
			{
				// Re-enters this same method on the UI thread. Invoke is synchronous, so the
				// thread raising the event waits until the bar has been updated.
				Delegate del = new Compensation.PBar(this.compRef_MessagePBar);
				this.Invoke(del, new object[] {val});
			}
		}

		/// <summary>
		/// Stores the compensation objects, binds the axis and channel combo boxes and textVal,
		/// builds the grid's column style, runs dataRelations and subscribes to the progress event;
		/// this must all be done before the tables are shown or edited.
		/// </summary>
		public void Init(ref Compensation comp, ref PitchErrComp pitch, ref StraightnessComp stra, ref GradientComp grad, double[] refp,AxisLimits limits)
		{
			compRef=comp;
			pitchPar=pitch;
			straPar=stra;
			gradPar=grad;
            refpos = refp;
            limitPar=limits;
			// DisplayMember and ValueMember are set before DataSource, so the box shows the Name
			// column and SelectedValue returns Idx from the first bind onward.
			comboAxis.DisplayMember="Name";
			comboAxis.ValueMember="Idx";
			comboAxis.DataSource=pitchPar.GetNameTable(true,0);
			prevSelAxis=comboAxis.SelectedIndex;

			comboChannel.DisplayMember="Name";
			comboChannel.ValueMember="Idx";
			comboChannel.DataSource=straPar.GetNameTable(true,0);
			bs.DataSource=dlist;
			// The value is formatted as "0.0000" with inNumFormat, and an empty text stands for a
			// null value. OnValidation writes back only when textVal validates, which
			// textVal_KeyPress also triggers on Enter.
			textVal.DataBindings.Add("Text", bs, "Value", true, DataSourceUpdateMode.OnValidation,"","0.0000",inNumFormat);
            textStraSmall.DataBindings.Add("Text",bsStra,"Small");

            // Subscribed before dataRelations runs, so positions set during that rebinding already
            // reach bsStra_PositionChanged.
            bsStra.PositionChanged+=new EventHandler(bsStra_PositionChanged);

            DataGridTableStyle ts4c=new DataGridTableStyle();
            ts4c.ReadOnly = true;
            // A DataGrid matches a table style to an ArrayList source by the list's type name, so
            // this style applies only while the grid shows an ArrayList.
            ts4c.MappingName="ArrayList";
            
            DataGridTextBoxColumn col=new DataGridTextBoxColumn();
			col.MappingName="Id";
			col.HeaderText="Id";
			col.Width=45;
			ts4c.GridColumnStyles.Add(col);
            
            col=new DataGridTextBoxColumn();
			col.MappingName="Pos";
			col.HeaderText="Position";
			col.Width=90;
            // Positions are shown with invariant formatting, while Value and ErrValue use
            // inNumFormat.
            col.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
            ts4c.GridColumnStyles.Add(col);
            
            col=new DataGridTextBoxColumn();
			col.MappingName="Value";
			col.HeaderText="Value";
			col.Width=65;
			col.FormatInfo=inNumFormat;
			col.Format="0.0000";
            ts4c.GridColumnStyles.Add(col);
            
            col = new DataGridTextBoxColumn();
           // This column sets no Format string, so ErrValue appears exactly as stored, which is
           // the F4 text built in textVal_Validating.
           col.MappingName="ErrValue";
			col.HeaderText="ErrPos";
			col.Width=65;
			col.FormatInfo=inNumFormat;
            ts4c.GridColumnStyles.Add(col);

            dGr.TableStyles.Clear();
			dGr.TableStyles.Add(ts4c);
			
			// Runs after every binding and grid style above exists, and before the progress
			// handler is attached.
			dataRelations();
			compRef.MessagePBar+=new Compensation.PBar(compRef_MessagePBar);
		}

        /// <summary>
        /// Returns one ListAr per straightness slot 1 to 6 for channel ch. A slot shows "moving •••
        /// compensating" names only when both slot s and its partner s+6 hold a nonzero Idx that is
        /// found in the name table; otherwise it shows Table_NotUsed.
        /// </summary>
        private ArrayList getStraVal(int ch)
        {
            ArrayList ret = new ArrayList();
            // This local name table hides the field bs and is used only for Find lookups by Idx;
            // column 1 of a found row gives the displayed name.
            BindingSource bs = new BindingSource(straPar.GetAxisName(ch+1, true), "");
            int pos = -1;
            string val2show = "";

            // A negative channel produces a single Table_NotUsed row with id 0 in place of the six
            // slots.
            if (ch >= 0)
            {
                for (int s = 1; s < 7; s++)
                {
                    // The stored value is cast to uint, so 0 marks an empty slot and any fraction
                    // is cut off before the Idx lookup.
                    if ((uint)straPar[s].values[ch] == 0)
                    {
                        ret.Add(new ListAr(s, CalvoLio_Resource.Table_NotUsed, 0, ""));
                    }
                    else if ((pos = bs.Find("Idx", (uint)(straPar[s].values[ch]))) > -1)
                    {
                        val2show = ((DataRowView)(bs[pos]))[1].ToString();
                        // Example: slot 2 holds Idx 3 and slot 8 holds Idx 5; if the table names
                        // them A and B, the row reads "A ••• B". If slot 8 is 0 or not found, the
                        // row falls back to Table_NotUsed even though slot 2 matched.
                        if ((uint)straPar[s + 6].values[ch] != 0)
                        {
                            if ((pos = bs.Find("Idx",(uint)(straPar[s+6].values[ch]))) > -1)
                            {
                                val2show += " ••• " + ((DataRowView)(bs[pos]))[1].ToString();
                                ret.Add(new ListAr(s, val2show, 0, ""));
                            }
                            else
                            {
                                ret.Add(new ListAr(s, CalvoLio_Resource.Table_NotUsed, 0, ""));
                            }
                        }
                        else
                        {
                            ret.Add(new ListAr(s, CalvoLio_Resource.Table_NotUsed, 0, ""));
                        }
                    }
                    else
                    {
                        ret.Add(new ListAr(s, CalvoLio_Resource.Table_NotUsed, 0, ""));
                    }
               }
            }
            else
            {
                // Keeps the list non-empty, so a grid bound to it still has one row.
                ret.Add(new ListAr(0, CalvoLio_Resource.Table_NotUsed, 0, ""));
            }
            return ret;
        }

        /// <summary>
        /// Brings the axis selectors and simple-mode boxes into line with the newly current
        /// straightness row. Each of the two blocks swallows its own exceptions, so a missing
        /// Current row or a null SelectedValue just leaves the controls as they were.
        /// </summary>
        private void bsStra_PositionChanged(object sender, EventArgs e)
        {
            bool wasChange = currChange;    // a rebinding (dataRelations) keeps its guard over the combo boxes after this
            try
            {
                // Held true for the whole update, including the combo box changes below.
                currChange = true;
                textStraSmall.Text = ((DataRowView)bsStra.Current)["Small"].ToString();   // the moving axis' box computes from it below, before its binding takes the new row

                int chIdx = (int)comboChannel.SelectedValue;

                // Both filters are cleared first, so the Find calls search the full lists and not
                // a list still filtered for the previous row.
                bsMovAx.RemoveFilter();
                bsComAx.RemoveFilter();
                // Position is set to 0 before the Find result is assigned, so the new position
                // never depends on the previous row's selection.
                bsMovAx.Position = 0;   
                bsMovAx.Position = bsMovAx.Find("Idx", ((DataRowView)bsStra.Current)[3]);
                // Only a match past row 0 filters the compensating list; a match at row 0 or no
                // match leaves every axis in it.
                if (bsMovAx.Position > 0)
                {
                    // Example: if the moving-axis Idx is 3, the filter is "NOT Idx = 3", so that
                    // axis cannot also be chosen as the compensating axis.
                    bsComAx.Filter = "NOT Idx = " + ((DataRowView)bsStra.Current)[3].ToString();

                }
                else
                {
                    bsComAx.RemoveFilter();
                }
            }
            catch {};
            // This runs as a separate try, so the compensating axis and simple-mode boxes are
            // still updated even when the filtering above threw.
            try
            {
                bsComAx.Position=bsComAx.Find("Idx",((DataRowView)bsStra.Current)[4]);
                comboComp.SelectedIndex = bsComAx.Position;     // Mono's combo box is emptied when its list's filter changes, and a position that stays the same is not shown again
             
                // When checkSY is ticked, each straightness row is shown as four position/value
                // pairs from straSy.
                if (checkSY.Checked)
                {
                    // Row ids 1, 2 and 3 map to start rows 0, 4 and 8, the three four-row blocks
                    // of straSy; for example id 3 reads rows 8 to 11.
                    int bloc = (int)((DataRowView)bsStra.Current)[0] - 1;
                    if (bloc == 1)
                        bloc = 4;
                    else if (bloc == 2)
                        bloc = 8;
                    // The decimal count comes from the selected moving axis, Idx - 1, floored at
                    // 0. If AxIncrement for it is 3, the format is "F3", so 12.5 is shown as
                    // "12.500".
                    int savP=(int)comboMov.SelectedValue-1;
                    if(savP<0)
                        savP=0;
                    textStraPosA.Text = straSy[bloc, 0].ToString("F" + AlnoTo.Parameters.Params.AxIncrement[savP], inNumFormat);
                    textStraPosB.Text = straSy[bloc + 1, 0].ToString("F" + AlnoTo.Parameters.Params.AxIncrement[savP], inNumFormat);
                    textStraPosC.Text = straSy[bloc + 2, 0].ToString("F" + AlnoTo.Parameters.Params.AxIncrement[savP], inNumFormat);
                    textStraPosD.Text = straSy[bloc + 3, 0].ToString("F" + AlnoTo.Parameters.Params.AxIncrement[savP], inNumFormat);

                    textStraValA.Text = straSy[bloc, 1].ToString("F" + AlnoTo.Parameters.Params.AxIncrement[savP], inNumFormat);
                    textStraValB.Text = straSy[bloc + 1, 1].ToString("F" + AlnoTo.Parameters.Params.AxIncrement[savP], inNumFormat);
                    textStraValC.Text = straSy[bloc + 2, 1].ToString("F" + AlnoTo.Parameters.Params.AxIncrement[savP], inNumFormat);
                    textStraValD.Text = straSy[bloc + 3, 1].ToString("F" + AlnoTo.Parameters.Params.AxIncrement[savP], inNumFormat);
                }
            }
            catch{}
            finally
            {   
                currChange=wasChange;
            }
        }

		/// <summary>
		/// Pressing Enter commits the typed value straight away, without the user having to leave
		/// the box.
		/// </summary>
		private void textVal_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r') 
			{
				try{
					// A fresh CancelEventArgs is passed, so a Cancel set inside has no effect on
					// focus here; failures are only shown by the yellow background.
					textVal_Validating(textVal, new System.ComponentModel.CancelEventArgs());
					// Marking the key handled keeps the carriage return from reaching the text
					// box.
					e.Handled = true;
				}
				catch(Exception ex){ VELRETORMessageBox.Show(ex.Message); }
			}  
		}

		/// <summary>
		/// Parses the typed value, stores it in the current ListAr, builds its ErrValue from the
		/// row position plus the value, records it in modList and marks the form unsaved. Any
		/// failure colors the box yellow instead.
		/// </summary>
		private void textVal_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{

				// Modified is cleared at the end, so validating twice without new typing does
				// nothing.
				if(textVal.Modified)
				{
					// Parsed with inNumFormat, so "0.0025" is accepted but a comma decimal such as
					// "0,0025" is not read as a decimal fraction.
					float  valf=Convert.ToSingle(textVal.Text, inNumFormat);
					((ListAr)bs.Current).Value=valf;
					
					// Pos is display text that may end in non-digit characters; they are removed
					// before the number is parsed.
					string tmp=((ListAr)bs.Current).Pos;
					
					// Trim removes the last character from both ends of the string. For "125.000
					// mm", 'm' goes first, then ' ', leaving "125.000". A Pos with no digits is
					// emptied, and the indexing then throws into the catch below.
					while(!Char.IsNumber(tmp[tmp.Length-1]))
						tmp=tmp.Trim(new char[]{tmp[tmp.Length-1]});

					((ListAr)bs.Current).ErrValue=(Convert.ToSingle(tmp, inNumFormat)+valf).ToString("F4", inNumFormat);
					// Example: Pos 125.000 with value 0.0025 gives an ErrValue of "125.0025".
					try
					{
						// SortedList.Add throws ArgumentException for a key that already exists,
						// and the catch then overwrites that entry in place.
						modList.Add(((ListAr)bs.Current).Id,valf);
					}
					catch(System.ArgumentException)
					{
						modList[((ListAr)bs.Current).Id]=valf;
					}
					// Cleared only after the row and modList have both been updated.
					saved=false;
					// Without this reset the next Validating pass would apply the same text again.
					textVal.Modified=false;
					textVal.BackColor=System.Drawing.SystemColors.Window;
					// The grid is repainted so the new Value and ErrPos show at once.
					dGr.Invalidate();
				}
			}
			catch
			{
				// Yellow marks input that could not be parsed or stored; the row keeps its
				// previous value.
				textVal.BackColor=System.Drawing.Color.Yellow;
				// Focus is held in the box only while the form is Opened; otherwise the bad entry
				// is flagged but not blocked.
				if(this.Opened)
					e.Cancel=true;
			}
		}

		private void textVal_Validated(object sender, System.EventArgs e)
		{
		}

        private void menu_Save_Click()
        {
             save_Click(true);
        }


        private void menu_Check_Command()
        {
            paramCheck(true);
        }
    }
}
