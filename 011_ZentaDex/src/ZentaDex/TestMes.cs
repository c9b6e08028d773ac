/*
 * Shows live axis and spindle measurement values in two read-only grids on a touch form, with the
 * axis grid on top and the spindle grid in a bottom panel below a splitter. The measurement events
 * deliver full record arrays. RefreshAx and RefreshSp copy the in-use entries into two ArrayLists,
 * which feed BindingSources bound to the grids, and the form timer repaints both grids on each
 * tick. The Checked state of the items under the Axis and Spindle menus decides which columns
 * CreateTableStyle and CreateSpTableStyle build, and each item's Command rebuilds its grid's
 * style. incCalc must set the number formats before the styles are built, and a GridTest child
 * window can be opened on the same lists through miGridT or CallWindow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AlnoTo;
using TelmeDor;


namespace ZentaDex
{
	/// <summary>
	/// Service form derived from TouchForm. The constructor subscribes it to two static measurement
	/// events and OnClosed detaches them. Because a static event holds references to its handlers,
	/// the instance stays reachable until it is closed.
	/// </summary>
	public class TestMes : CalraDor.TouchForm
	{
		/// <summary>
		/// Numeric format for most axis position, velocity and error columns, and also for several
		/// spindle position columns. incCalc builds it as "F" plus the largest configured axis
		/// increment, so the "F2" set in the constructor holds only until incCalc runs.
		/// </summary>
		private string incFormat;
		/// <summary>
		/// Numeric format for the spindle speed columns NSet and NAkt. incCalc builds it as "F"
		/// plus the largest spindle increment.
		/// </summary>
		private string spFormat;
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Axis grid, docked Fill in ClientPanel so that it takes the space left above the splitter
		/// and the bottom spindle panel.
		/// </summary>
		private System.Windows.Forms.DataGrid dGrAx;
		/// <summary>
		/// Parent of the axis column toggles. InitializeComponent wires every child item's Command
		/// to CreateTableStyle.
		/// </summary>
		private TelmeDor.VelretorMenuItem menuAxis;
		/// <summary>
		/// Parent of the spindle column toggles. Each child item's Command is wired to
		/// CreateSpTableStyle.
		/// </summary>
		private TelmeDor.VelretorMenuItem menuSpindle;
		/// <summary>
		/// Axis column toggles. The items that InitializeComponent sets to Checked (Status, ComPos,
		/// ActPos, FolErr, ComVel, Command and PosErr) make up the default axis column set.
		/// </summary>
		private TelmeDor.VelretorMenuItem menuAxStatus;
		private TelmeDor.VelretorMenuItem menuAxComPos;
		private TelmeDor.VelretorMenuItem menuAxActPos;
		private TelmeDor.VelretorMenuItem menuAxFolErr; 
		private TelmeDor.VelretorMenuItem menuAxComVel;
		private TelmeDor.VelretorMenuItem menuAxComm;
		private TelmeDor.VelretorMenuItem menuAxPosErr;
		private TelmeDor.VelretorMenuItem menuAxTacho;
		private TelmeDor.VelretorMenuItem menuAxRotPos;
		private TelmeDor.VelretorMenuItem menuAxPerPos;
		private TelmeDor.VelretorMenuItem menuAxMSDiff;
		private TelmeDor.VelretorMenuItem menuAxCurVal;
		private TelmeDor.VelretorMenuItem menuAxCurLimit;
		private TelmeDor.VelretorMenuItem menuAxCircVal;
		private TelmeDor.VelretorMenuItem menuAxVisible;
		private TelmeDor.VelretorMenuItem menuAxMtnDis;
		private TelmeDor.VelretorMenuItem menuAxLock;
		private TelmeDor.VelretorMenuItem menuAxSupMaster;
		private TelmeDor.VelretorMenuItem menuAxMMI;
		private TelmeDor.VelretorMenuItem menuAxCalcPos;
		private TelmeDor.VelretorMenuItem menuAxRefOK;
		/// <summary>
		/// Spindle toggle declared among the axis items. It sits in the Spindle menu and rebuilds
		/// only the spindle style.
		/// </summary>
		private TelmeDor.VelretorMenuItem menuSpRefOK;
		private Label label1;
		private Label label2;
		/// <summary>
		/// Spindle grid, docked Fill inside panel2 below the label2 heading.
		/// </summary>
		private System.Windows.Forms.DataGrid dGrSp;
		/// <summary>
		/// Spindle column toggles. Only Status, NSet and NAkt start as Checked, so the spindle grid
		/// first shows the ID column plus these three.
		/// </summary>
		private TelmeDor.VelretorMenuItem menuSpStatus;
		private TelmeDor.VelretorMenuItem menuSpNSet;
		private TelmeDor.VelretorMenuItem menuSpNAkt;
		private TelmeDor.VelretorMenuItem menuSpImpPos;
		private TelmeDor.VelretorMenuItem menuSpComPos;
		private TelmeDor.VelretorMenuItem menuSpActPos;
		private TelmeDor.VelretorMenuItem menuSpFolErr;
		private TelmeDor.VelretorMenuItem menuSpComVel;
		private TelmeDor.VelretorMenuItem menuSpComm;
		private TelmeDor.VelretorMenuItem menuSpPosErr; 
		private TelmeDor.VelretorMenuItem menuSpMotDrvRPM;
		private TelmeDor.VelretorMenuItem menuSpMotDrvAbsCurr;
		private TelmeDor.VelretorMenuItem menuSpMotDrvBusVolt;
		private TelmeDor.VelretorMenuItem menuSpMotDrvMotTemp;
		private TelmeDor.VelretorMenuItem menuSpMotDrvMotPwr;
		/// <summary>
		/// Normal (non-check) main-menu item whose Command opens the GridTest window through
		/// miGridT_Command.
		/// </summary>
		private TelmeDor.VelretorMenuItem miGridT;
		/// <summary>
		/// miTest4 to miTest9 are added to the main menu with empty text, and no Command handler is
		/// attached to them in this class.
		/// </summary>
		private TelmeDor.VelretorMenuItem miTest4;
		private TelmeDor.VelretorMenuItem miTest5;
		private TelmeDor.VelretorMenuItem miTest6;
		private TelmeDor.VelretorMenuItem miTest7;
		private TelmeDor.VelretorMenuItem miTest8;
		private TelmeDor.VelretorMenuItem miTest9;
		private TelmeDor.VelretorMenuItem menuAxPhaseShift;
		private TelmeDor.VelretorMenuItem menuAxTachoReal;
		private TelmeDor.VelretorMenuItem menuSpSyncErr;
		private TelmeDor.VelretorMenuItem menuSpPhShift;
		private TelmeDor.VelretorMenuItem menuSpRndNum;


        /// <summary>
        /// Splitter docked at the bottom, above panel2. OnLoad replaces the red color that
        /// InitializeComponent gives it.
        /// </summary>
        private TelmeDor.TouchSplitter splitter1;
        private Panel panel1;
        /// <summary>
        /// Bottom-docked container that holds the Spindle label and dGrSp. It is 100 pixels high in
        /// InitializeComponent.
        /// </summary>
        private Panel panel2;
        private VelretorMenuItem menuAxDualPosErr;
        private VelretorMenuItem menuAxDualPosVal;
        private VelretorMenuItem menuAxMaxEPosEr;
        private VelretorMenuItem menuSpMaxEPosEr;
        private VelretorMenuItem menuAxCompBacklash;
        private VelretorMenuItem menuAxCompPitch;
        private VelretorMenuItem menuAxCompStraight;
        private VelretorMenuItem menuAxComp5D;
        private VelretorMenuItem menuAxMotDrvRPM;
        private VelretorMenuItem menuAxMotDrvAbsCurr;
        private VelretorMenuItem menuAxMotDrvBusVolt;
        private VelretorMenuItem menuAxMotDrvMotTemp;
        private VelretorMenuItem menuAxMotDrvMotPwr;


        /// <summary>
        /// Backing list of bsAx, holding the axis records kept by RefreshAx. The same instance is
        /// passed to GridTest.Initial, and RefreshAx empties and refills this object in place
        /// rather than replacing it.
        /// </summary>
        private System.Collections.ArrayList listAx;
        /// <summary>
        /// Backing list of bsSp, holding the spindle records kept by RefreshSp. It is also handed
        /// to GridTest.Initial and refilled in place.
        /// </summary>
        private System.Collections.ArrayList listSp;
        /// <summary>
        /// Sits between listAx and dGrAx. AllowNew is turned off, and after each rebuild RefreshAx
        /// calls ResetBindings so that the grid reads the list again.
        /// </summary>
        private System.Windows.Forms.BindingSource bsAx;
        private System.Windows.Forms.BindingSource bsSp;

        /// <summary>
        /// Child window created on first use. miGridT_Command creates a new one when this field is
        /// null or the old one reports DisposedForm.
        /// </summary>
        private GridTest formGridT;

        public TestMes()
        {
            // The configured counts are only initial capacities. The lists grow if more records
            // pass the filters in the refresh handlers.
            listAx = new System.Collections.ArrayList(Config.NumberOfAxes);
            listSp = new System.Collections.ArrayList(Config.NumberOfSpindles);
            bsAx = new BindingSource();
            bsSp = new BindingSource();

            // Placeholder formats that incCalc overwrites a few lines below.
            incFormat = "F2";
            spFormat = "F0";

            ChannelIndex = -1;

            // Creates the grids, panels and menu items. Every step below that touches dGrAx, dGrSp
            // or a menu item's Checked state depends on this call having run first.
            InitializeComponent();

            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            captionBar.MoveBtnVisible = true;

            // Must run before CreateTableStyle and CreateSpTableStyle, because they copy incFormat
            // and spFormat into each column's Format when the style is built. A later change to
            // the formats has no effect until a style is rebuilt.
            this.incCalc();

            this.Caption = "TestMes";
            this.Text = "TestMes";
            // Both handlers receive the full record array of each measurement cycle. OnClosed
            // detaches them again.
            AlnoTo.Measure.Axes.EventAxData += new AlnoTo.Measure.Axes.AxDataDelegate(this.RefreshAx);
            AlnoTo.Measure.Spindles.EventSpData += new AlnoTo.Measure.Spindles.SpDataDelegate(this.RefreshSp);
            // The timer only repaints the grids. New data arrives through the two events above.
            base.TimerTick += new VELRETORFormPanel.TimerEvent(this.TestMes_TimerTick);

            // Binding chain: list to BindingSource to grid. The grids pick up the table styles
            // built below through the shared MappingName "ArrayList".
            this.bsAx.DataSource = this.listAx;
            this.bsSp.DataSource = this.listSp;
            // Rows come only from the refresh handlers, so the grids cannot add new ones.
            this.bsAx.AllowNew = false;
            this.bsSp.AllowNew = false;
            this.dGrAx.DataSource = this.bsAx;
            this.dGrSp.DataSource = this.bsSp;
            // First build of both styles, using the default Checked items and the formats from
            // incCalc. The lists are still empty at this point.
            this.CreateTableStyle();
            this.CreateSpTableStyle();

            this.SetMyFormStyle();
            this.ServiceWindow = true;
            this.dGrAx.CaptionVisible = false;
            this.dGrSp.CaptionVisible = false;
            // Replaces the fixed "TestMes" caption and text set above with the localized title,
            // and localizes the top menu texts.
            this.SetLanguageModified();
        }

        #region Overide ClientPanel.Style ===============================================

        /// <summary>
        /// Empty override, so this form's controls are not resized through this call.
        /// </summary>
        public override void DoResizeControls() { }

        /// <summary>
        /// Empty override, so no original control sizes are recorded for this form.
        /// </summary>
        public override void StoreOriginalSizes() { }
        #endregion

        #region Klassenweit gültige Windows-Style abhaengige Methoden ===================
        /// <summary>
        /// Aufruf aller Methoden zur Einstellung der Form-Optik, überschreibt die Methode
        /// in der Basisklasse.
        /// </summary>
        public override void SetFormStyle()
        {
            // Base styling runs first, then this form's own adjustments, so that the latter take
            // effect last.
            base.SetFormStyle();
            this.SetMyFormStyle();
        }
        /// <summary>
        /// Einstellung des Formstyle und anliegenden Controlstyle.
        /// </summary>
        private void SetMyFormStyle()
        {
            // Suspends and resumes layout with nothing in between. ResumeLayout still performs any
            // layout that was pending.
            this.SuspendLayout();
            this.ResumeLayout();
        }

        /// <summary>
        /// Setup language dependent Methods.
        /// </summary>
		protected override void SetLanguageModified()
		{
			// Switches the resource culture only when it is unset or its name differs from the
			// current UI language, so repeated calls with the same language leave it as it is.
			if (ZentaDex_Resource.Culture == null || (ZentaDex_Resource.Culture.Name != TelmeDor.Language.Culture.Name))
			{
				ZentaDex_Resource.Culture = TelmeDor.Language.Culture;
			}
			
			// Caption and Text both get the same localized window title.
			this.Caption = ZentaDex_Resource.ServiceFormTestMes;
			this.Text = ZentaDex_Resource.ServiceFormTestMes;
			
			// Only the two parent menus and miGridT are localized. The column toggles and the grid
			// headers built in the style methods keep their fixed English texts.
			this.menuAxis.Text = TelmeDor.ResourceDirectory.ServiceHelpAxis;
            this.menuSpindle.Text = TelmeDor.ResourceDirectory.ServiceHelpSpindle;
			this.miGridT.Text =  ZentaDex_Resource.ServiceFormGridTest;

			// The base call comes last, after this form's own texts are set.
			base.SetLanguageModified();
		}
        #endregion

        #region Dispose =================================================================
        /// <summary>
        /// Clears both data lists, disposes the GridTest child if one exists and clears the binding
        /// sources, then runs the base cleanup. Each member is checked for null before use.
        /// </summary>
        protected override void DisposeAll()
        {
            // listAx and listSp are the same instances that were passed to GridTest.Initial, so
            // this clears the lists that window was given.
            if (this.listAx != null)
            {
				this.listAx.Clear();
            }
            if (this.listSp != null)
            {
				this.listSp.Clear();
            }
            // Once disposed, the child window reports DisposedForm, which makes miGridT_Command
            // build a new one if it is called again.
            if (this.formGridT != null)
            {
                formGridT.Dispose();
            }
            if (this.bsAx != null)
            {
                this.bsAx.Clear();
            }
            if (this.bsSp != null)
            {
                this.bsSp.Clear();
            }

            // Base cleanup runs last, after the form's own data is released.
            base.DisposeAll();
        }
        #endregion

        #region Window Events ===========================================================
        protected override void OnClosed(EventArgs e)
        {
            // A new delegate with the same target and method removes the handler that the
            // constructor added, because delegates compare equal by target and method. Without
            // this, the static events would keep calling into a closed form.
            AlnoTo.Measure.Axes.EventAxData -= new AlnoTo.Measure.Axes.AxDataDelegate(this.RefreshAx);
            AlnoTo.Measure.Spindles.EventSpData -= new AlnoTo.Measure.Spindles.SpDataDelegate(this.RefreshSp);

            // The base close handling runs after the data handlers are detached, so no refresh
            // reaches the form during its close.
            base.OnClosed(e);
        }
        protected override void OnLoad (EventArgs e)
        {
            base.OnLoad(e);

            // Replaces the red splitter color set in InitializeComponent with the system
            // active-caption color.
            this.splitter1.BackColor = System.Drawing.SystemColors.ActiveCaption;

            // hard performance penalty 
            if (!SystemInformation.TerminalServerSession)
            {
                // DoubleBuffered is a protected Control property, so it is set through reflection
                // with NonPublic, Instance and SetProperty. Double buffering lessens flicker from
                // the frequent timer repaints of the axis grid.
                typeof (Control).InvokeMember("DoubleBuffered", 
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, 
                    null, dGrAx, new object[] { true });
                
                // Same reflective setting for the spindle grid.
                typeof (Control).InvokeMember("DoubleBuffered",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, 
                    null, dGrSp, new object[] { true });
            }
        }

        #endregion

        #region Refresh =================================================================
        /// <summary>
        /// Derives the display precision from the parameters. It takes the largest axis increment
        /// and the largest spindle increment as the number of decimals. Example: AxIncrement {3, 4,
        /// 2} gives incFormat "F4", and spindle increments {0, 1} give spFormat "F1".
        /// </summary>
        private void incCalc()
        {
            // Starts from element 0, so AxIncrement must have at least one entry. The loop then
            // compares the rest, beginning at index 1.
            int decNr = AlnoTo.Parameters.Params.AxIncrement[0] ;
            for (int i=1; i<AlnoTo.Parameters.Params.AxIncrement.Length; i++)
            {
                if (decNr < AlnoTo.Parameters.Params.AxIncrement[i])
                {
                    decNr = AlnoTo.Parameters.Params.AxIncrement[i];
                }
            }
            // The value becomes the digit count of a standard fixed-point format; for example
            // decNr 4 yields "F4", which shows 1.5 as 1.5000.
            this.incFormat = "F" + decNr.ToString();
            // The spindle scan starts from 0, so an empty spindle array, or one with only zero
            // increments, yields spFormat "F0".
            decNr = 0;
            for (int i=0; i<AlnoTo.Parameters.Params.Spindle.Length; i++)
            {
                if (decNr < AlnoTo.Parameters.Params.Spindle[i].Increment)
                {
                    decNr = AlnoTo.Parameters.Params.Spindle[i].Increment;
                }
            }
            this.spFormat = "F" + decNr.ToString();
        }

        /// <summary>
        /// Rebuilds listAx from one measurement event. The work is done only when the handler runs
        /// on the grid's own thread. From any other thread the method returns at once, and the list
        /// keeps its previous rows.
        /// </summary>
        private void RefreshAx(AlnoTo.Direct.Measure.Axes.tAxData[] axData)
        {
            if (!dGrAx.InvokeRequired)
            {
                // Row count before the rebuild, used below to decide whether the column style has
                // to be rebuilt.
                int oldCount = this.listAx.Count;
                // Empties the list in place, so that bsAx and GridTest keep referring to the same
                // instance.
                this.listAx.RemoveRange(0, this.listAx.Count);
                for (int i=0; i<axData.Length; i++)
                {
                    // An axis is listed only when its status is not AxNotUsed and its flag in
                    // ArrayAxisUsed is true. Both arrays are read with the same index i, so
                    // ArrayAxisUsed must be at least as long as axData.
                    if (axData[i].Status != AlnoTo.Direct.Measure.Axes.PhysAxStates.AxNotUsed
                        && AlnoTo.Parameters.Params.ArrayAxisUsed[i])
                    {
                        this.listAx.Add(axData[i]);
                    }
                }
                // The style is rebuilt only when the number of rows changes, for example from 3
                // axes to 4. With an equal count the existing style stays.
                if (oldCount != this.listAx.Count)
                {
                    this.CreateTableStyle();
                }
                // false means the item type and its properties are unchanged. The grid rereads the
                // rows and values without new metadata.
                this.bsAx.ResetBindings(false);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Spindle counterpart of RefreshAx. It acts only on the grid's thread and refills listSp
        /// from the in-use spindle records.
        /// </summary>
        private void RefreshSp(AlnoTo.Direct.Measure.Spindles.tSpData[] spData)
        {
            if (!dGrSp.InvokeRequired)
            {
                int oldCount = this.listAx.Count;
                oldCount = this.listSp.Count;
                // RemoveRange over the whole list empties it while keeping the instance that bsSp
                // and GridTest hold.
                this.listSp.RemoveRange(0, this.listSp.Count);
                for (int i=0; i<spData.Length; i++)
                {
                    // A spindle is listed when its status is not AxNotUsed and its flag in
                    // ArraySpindlesUsed, read with the same index i, is true.
                    if (spData[i].Status != AlnoTo.Direct.Measure.Axes.PhysAxStates.AxNotUsed
                        && AlnoTo.Parameters.Params.ArraySpindlesUsed[i])
                    {
                        this.listSp.Add(spData[i]);
                    }
                }
                // As with the axes, a changed spindle count, such as 2 before and 1 now, triggers
                // a style rebuild.
                if (oldCount != this.listSp.Count)
                {
                    this.CreateSpTableStyle();
                }
                // Rereads the refilled list without changing the binding metadata.
                this.bsSp.ResetBindings(false);
            }
            else
            {
                return;
            }
        }
        #endregion

        #region Create Tablestyle =======================================================
        /// <summary>
        /// Builds a fresh axis table style from the current Checked states and swaps it into dGrAx.
        /// It is the Command handler of every axis toggle, so toggling one item rebuilds all
        /// columns. Column order follows the order of the if-blocks here, not the menu order; for
        /// example, Command comes before ComVel even though the menu lists ComVel first.
        /// </summary>
        private void CreateTableStyle()
        {
            DataGridTableStyle tsax = new DataGridTableStyle();
            // The DataGrid applies a table style only when its MappingName matches the name it
            // gives the bound list. Both style methods use "ArrayList" for their grids.
            tsax.MappingName = "ArrayList"; 
            tsax.RowHeadersVisible = false;

            // The axis ID column is always present. Unlike the numeric columns it sets no Format.
            DataGridTextBoxColumn colStylax = new DataGridTextBoxColumn();
            colStylax.MappingName = "AxFullID";
            colStylax.HeaderText = "Axis";
            colStylax.Width = 60;
            // All value columns use the invariant culture, so the decimal separator stays "."
            // whatever the UI language.
            colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
            tsax.GridColumnStyles.Add(colStylax);

            // The status column sets neither FormatInfo nor Format, so the value's own text is
            // shown.
            if (this.menuAxStatus.Checked)
            {
                DataGridTextBoxColumn colaxstatus = new DataGridTextBoxColumn();
                colaxstatus.MappingName = "Status";
                colaxstatus.HeaderText = "Status";
                colaxstatus.Width = 100;
                tsax.GridColumnStyles.Add(colaxstatus);
            }

            if (this.menuAxComPos.Checked)
            {
                DataGridTextBoxColumn colcompos = new DataGridTextBoxColumn();
                colcompos.MappingName = "ComPos";
                colcompos.HeaderText = "ComPos [mm]";
                colcompos.Width = 100;
                colcompos.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                // Position, error and velocity columns share incFormat; for example, with "F3" the
                // value 12.3456 is shown as 12.346.
                colcompos.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colcompos);
            }

            if (this.menuAxActPos.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "ActPos";
                colStylax.HeaderText = "ActPos [mm]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxCalcPos.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "CalcPos";
                colStylax.HeaderText = "CalcPos [mm]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxFolErr.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "FolErr";
                colStylax.HeaderText = "FolErr [mm]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxPosErr.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "PosErr";
                colStylax.HeaderText = "PosErr [mm]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxComm.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "Command";
                colStylax.HeaderText = "Command [mm/s]";
                colStylax.Width = 120;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxComVel.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "ComVel";
                colStylax.HeaderText = "ComVel [mm/s]";
                colStylax.Width = 120;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            // The Tacho column reads the record member "Tach", which differs from the menu text.
            // MappingName must name the member exactly, or the column stays empty.
            if (this.menuAxTacho.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "Tach";
                colStylax.HeaderText = "Tacho [mm/s]";
                colStylax.Width = 120;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxRotPos.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "RotPos";
                colStylax.HeaderText = "Rotary [°]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxPerPos.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "PerPos";
                colStylax.HeaderText = "Periodic [°]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxDualPosErr.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "DualPosErr";
                colStylax.HeaderText = "DualErr [mm]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxDualPosVal.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "DualPosVal";
                colStylax.HeaderText = "DualVal [mm]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxMSDiff.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "MSDiff";
                colStylax.HeaderText = "SynchErr [°]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxPhaseShift.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "PhaseVal";
                colStylax.HeaderText = "PhaseSh [°]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxMaxEPosEr.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "MaxePosErr";
                colStylax.HeaderText = "MaxEPosErr [mm]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            // Raw counts and flag-like values (TachoReal, CurVal, CircVal, Visible, RefOK, MtnDis,
            // Lock, SupMaster, MMI) use a fixed "F0" instead of incFormat.
            if (this.menuAxTachoReal.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "TachReal";
                colStylax.HeaderText = "TachR [imp/cycle]";
                colStylax.Width = 120;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxCurVal.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "CurVal";
                colStylax.HeaderText = "CurVal [%]";
                colStylax.Width = 80;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            // The current limit column maps to the member TorqueLimit and, unlike CurVal, uses
            // incFormat.
            if (this.menuAxCurLimit.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "TorqueLimit";
                colStylax.HeaderText = "CurLimit [%]";
                colStylax.Width = 80;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxCircVal.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "CircVal";
                colStylax.HeaderText = "CircVal []";
                colStylax.Width = 80;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxVisible.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "Visible";
                colStylax.HeaderText = "Visible";
                colStylax.Width = 60;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxRefOK.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "RefOK";
                colStylax.HeaderText = "RefOK";
                colStylax.Width = 60;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxMtnDis.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "MtnDis";
                colStylax.HeaderText = "MtnDis";
                colStylax.Width = 60;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxLock.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "Lock";
                colStylax.HeaderText = "Lock";
                colStylax.Width = 60;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxSupMaster.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "SupMaster";
                colStylax.HeaderText = "SupMaster";
                colStylax.Width = 60;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxMMI.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "MMI";
                colStylax.HeaderText = "MMI";
                colStylax.Width = 60;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            // The compensation value columns for backlash, pitch, straightness and 5D use
            // incFormat, like the positions.
            if (this.menuAxCompBacklash.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "CompBacklashVal";
                colStylax.HeaderText = "Comp.Bcklsh [mm]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxCompPitch.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "CompPitchVal";
                colStylax.HeaderText = "Comp.Pitch [mm]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxCompStraight.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "CompStraightVal";
                colStylax.HeaderText = "Comp.Strght [mm]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxComp5D.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "Comp5DVal";
                colStylax.HeaderText = "Comp.5D [mm]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = this.incFormat;
                tsax.GridColumnStyles.Add(colStylax);
            }

            // Motor drive columns use fixed formats: speed, temperature and bus voltage with "F0",
            // current and power with "F2".
            if (this.menuAxMotDrvRPM.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "MotDrvRPM";
                colStylax.HeaderText = "Mot.Spd.[RPM]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxMotDrvMotTemp.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "MotTemp";
                colStylax.HeaderText = "Mot.Temp.[°C]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxMotDrvAbsCurr.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "MotDrvAbsCurr";
                colStylax.HeaderText = "Mot.Curr.[A]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F2";
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxMotDrvMotPwr.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "MotPower";
                colStylax.HeaderText = "Mot.Pwr.[kW]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F2";
                tsax.GridColumnStyles.Add(colStylax);
            }

            if (this.menuAxMotDrvBusVolt.Checked)
            {
                colStylax = new DataGridTextBoxColumn();
                colStylax.MappingName = "MotDrvBusVoltage";
                colStylax.HeaderText = "Drv.Bus[V]";
                colStylax.Width = 100;
                colStylax.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStylax.Format = "F0";
                tsax.GridColumnStyles.Add(colStylax);
            }

            // Stylen des Tables uebergeben
            this.dGrAx.TableStyles.Clear();
            // Clear followed by Add leaves exactly one style, so the grid never holds two styles
            // with the same MappingName. The table style collection rejects a duplicate
            // MappingName.
            this.dGrAx.TableStyles.Add(tsax);
        }

        /// <summary>
        /// Builds the spindle table style the same way from the spindle toggles and swaps it into
        /// dGrSp. Every spindle item's Command calls it. Column order again follows the if-blocks;
        /// for example, Command comes before ComVel even though the menu lists ComVel first.
        /// </summary>
        private void CreateSpTableStyle()
        {
            DataGridTableStyle ts = new System.Windows.Forms.DataGridTableStyle();
            ts.MappingName = "ArrayList"; 
            ts.RowHeadersVisible = false;

			// The spindle ID column is always first and has no Format.
			DataGridTextBoxColumn colStyl = new DataGridTextBoxColumn();
			colStyl.MappingName = "SpFullID";
			colStyl.HeaderText = "Spindle";
			colStyl.Width = 60;
			colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
			ts.GridColumnStyles.Add(colStyl);

            // The status column has no FormatInfo or Format, so the value's own text is shown.
            if (this.menuSpStatus.Checked)
            {
                DataGridTextBoxColumn colspstatus = new DataGridTextBoxColumn();
                colspstatus.MappingName = "Status";
                colspstatus.HeaderText = "Status";
                colspstatus.Width = 100;
                ts.GridColumnStyles.Add(colspstatus);
            }

            // Only the two speed columns use spFormat; for example, "F1" shows 1500.46 as 1500.5.
            if (this.menuSpNSet.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "NSet";
                colStyl.HeaderText = "NSet [rev/min]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = this.spFormat;
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpNAkt.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "NAkt";
                colStyl.HeaderText = "NAkt [rev/min]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = this.spFormat;
                ts.GridColumnStyles.Add(colStyl);
            }

            // CyclePos maps to the member "ECikl" and, like the spindle position, error and
            // velocity columns, uses the axis format incFormat rather than spFormat.
            if (this.menuSpImpPos.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "ECikl";
                colStyl.HeaderText = "CyclePos [imp]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = this.incFormat;
                ts.GridColumnStyles.Add(colStyl);
            }

			if (this.menuSpComPos.Checked)
			{
				DataGridTextBoxColumn colSpCompos = new DataGridTextBoxColumn();
				colSpCompos.MappingName = "ComPos";
				colSpCompos.HeaderText = "ComPos [rev]";
				colSpCompos.Width = 100;
				colSpCompos.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
				colSpCompos.Format = this.incFormat;
				ts.GridColumnStyles.Add(colSpCompos);
			}

			if (this.menuSpActPos.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "ActPos";
                colStyl.HeaderText = "ActPos [rev]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = this.incFormat;
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpFolErr.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "FolErr";
                colStyl.HeaderText = "FolErr [rev]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = this.incFormat;
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpPosErr.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "PosErr";
                colStyl.HeaderText = "PosErr [rev]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = this.incFormat;
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpComm.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "Command";
                colStyl.HeaderText = "Command [rev/s]";
                colStyl.Width = 120;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = this.incFormat;
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpComVel.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "ComVel";
                colStyl.HeaderText = "ComVel [rev/s]";
                colStyl.Width = 120;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = this.incFormat;
                ts.GridColumnStyles.Add(colStyl);
            }

            // Sync error, phase shift and round count are shown with a fixed "F0", so any fraction
            // is rounded away; 7.6 appears as 8.
            if (this.menuSpSyncErr.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "SyncDiff";
                colStyl.HeaderText = "SynchErr [imp]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = "F0";
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpPhShift.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "PhaseShift";
                colStyl.HeaderText = "PhaseSh [imp]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = "F0";
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpRndNum.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "RndNum";
                colStyl.HeaderText = "RndNum [rev]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = "F0";
                ts.GridColumnStyles.Add(colStyl);
            }

            // MaxEPosErr again uses incFormat, even though its header gives the unit as impulses.
            if (this.menuSpMaxEPosEr.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "MaxePosErr";
                colStyl.HeaderText = "MaxEPosErr [imp]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = this.incFormat;
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpRefOK.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "RefOK";
                colStyl.HeaderText = "RefOK";
                colStyl.Width = 60;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = "F0";
                ts.GridColumnStyles.Add(colStyl);
            }

            // Motor drive columns mirror the axis style: speed, temperature and bus voltage with
            // "F0", current and power with "F2".
            if (this.menuSpMotDrvRPM.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "MotDrvRPM";
                colStyl.HeaderText = "Mot.Spd.[RPM]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = "F0";
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpMotDrvMotTemp.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "MotTemp";
                colStyl.HeaderText = "Mot.Temp.[°C]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = "F0";
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpMotDrvAbsCurr.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "MotDrvAbsCurr";
                colStyl.HeaderText = "Mot.Curr.[A]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = "F2";
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpMotDrvMotPwr.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "MotPower";
                colStyl.HeaderText = "Mot.Pwr.[kW]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = "F2";
                ts.GridColumnStyles.Add(colStyl);
            }

            if (this.menuSpMotDrvBusVolt.Checked)
            {
                colStyl = new DataGridTextBoxColumn();
                colStyl.MappingName = "MotDrvBusVoltage";
                colStyl.HeaderText = "Drv.Bus[V]";
                colStyl.Width = 100;
                colStyl.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
                colStyl.Format = "F0";
                ts.GridColumnStyles.Add(colStyl);
            }

            // Stylen des Tables uebergeben
            this.dGrSp.TableStyles.Clear();
            // Same single-style replacement as in CreateTableStyle, for the spindle grid.
            this.dGrSp.TableStyles.Add(ts);
        }

        /// <summary>
        /// EventHandler auf Timer-Events innerhalb des Fensters.
        /// </summary>
        private void TestMes_TimerTick(object sender, System.EventArgs e)
        {
            // Repaints both grids on every tick of the form timer, which InitializeComponent sets
            // to an interval of 150. Row and column changes still come only from the refresh
            // handlers and style rebuilds.
            this.dGrAx.Refresh();
            this.dGrSp.Refresh();
        }
        #endregion

        /// <summary>
        /// Handler for cursor moved out, it re-select the current row.
        /// </summary>
        private void dGrAx_CurrentCellChanged(object sender, EventArgs e)
        {
            try
            {
                // Selecting the whole current row keeps the row highlighted when the cursor moves
                // to another cell. The row number is checked to be non-negative, and the empty
                // catch drops any exception from reading CurrentCell or selecting, so a cell
                // change never throws out of this handler.
                if (dGrAx.CurrentCell.RowNumber >= 0)
                {
                    dGrAx.Select(dGrAx.CurrentCell.RowNumber);
                }
            }
            catch { }
        }

        /// <summary>
        /// Handler for cursor moved out, it re-select the current row.
        /// </summary>
        private void dGrSp_CurrentCellChanged(object sender, EventArgs e)
        {
            try
            {
                // Same row reselection for the spindle grid, with the same negative-row check and
                // the same swallowed exceptions.
                if (dGrSp.CurrentCell.RowNumber >= 0)
                {
                    dGrSp.Select(dGrSp.CurrentCell.RowNumber);
                }
            }
            catch { }
        }

        /// <summary>
        /// Mit Call_Window aufrufbares Fenster - hier Menuepunkt 1
        /// </summary>
        private void miGridT_Command()
        {
			// A new GridTest is built only when none exists or the previous one reports
			// DisposedForm. Otherwise the existing window is shown again as it is, without a new
			// Initial call.
			if ((formGridT == null) || formGridT.DisposedForm)
			{
				this.formGridT = new GridTest();
				// Registers the new window with softkeyForm before its parent links are filled in.
				this.softkeyForm.AddNctForm(this.formGridT);
				// Provide information about the parent form for standardized 
				// form handling like switching windows with the rocker switch.
				this.formGridT.FatherForm = this;
				// The softkey menu of the child gets this form, panel and current menu value as
				// its parents.
				this.formGridT.skeyAllMenu.ParentForm = this.GetThisForm;
				this.formGridT.skeyAllMenu.ParentPanel= this.GetThisPanel;
				this.formGridT.skeyAllMenu.ParentMenu = this.skeyAllMenu.MenuValue;
				// Passes the same ArrayList instances that RefreshAx and RefreshSp empty and
				// refill.
				this.formGridT.Initial(this.listAx, this.listSp);
			}
			// Runs on every call, whether the window was just created or reused.
			this.formGridT.ShowWindow();
        }

        #region "Call_Window methods" 
        /// <summary>
        /// Opens a sub-window by number. formCl 0 opens GridTest and returns true, and any other
        /// value returns false without doing anything.
        /// </summary>
        public bool CallWindow(int formCl, int iview)
        {
            switch (formCl)
            {
                case 0:
                    this.miGridT_Command();
                    break;
                default:
                    return false;
            }
            return true;
        }
        #endregion

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose call. When disposing is false,
			// the method goes straight to the base.
			if( disposing && components != null)
			{
				components.Dispose();
			}
			// Base disposal always runs, whether or not components was set.
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.dGrAx = new System.Windows.Forms.DataGrid();
			this.menuAxis = new TelmeDor.VelretorMenuItem();
			this.menuAxStatus = new TelmeDor.VelretorMenuItem();
			this.menuAxComPos = new TelmeDor.VelretorMenuItem();
			this.menuAxActPos = new TelmeDor.VelretorMenuItem();
			this.menuAxCalcPos = new TelmeDor.VelretorMenuItem();
			this.menuAxFolErr = new TelmeDor.VelretorMenuItem();
			this.menuAxComVel = new TelmeDor.VelretorMenuItem();
			this.menuAxComm = new TelmeDor.VelretorMenuItem();
			this.menuAxPosErr = new TelmeDor.VelretorMenuItem();
			this.menuAxTacho = new TelmeDor.VelretorMenuItem();
			this.menuAxRotPos = new TelmeDor.VelretorMenuItem();
			this.menuAxPerPos = new TelmeDor.VelretorMenuItem();
            this.menuAxDualPosErr = new TelmeDor.VelretorMenuItem();
            this.menuAxDualPosVal = new TelmeDor.VelretorMenuItem();
			this.menuAxMSDiff = new TelmeDor.VelretorMenuItem();
			this.menuAxPhaseShift = new TelmeDor.VelretorMenuItem();
			this.menuAxMaxEPosEr =new TelmeDor.VelretorMenuItem();
			this.menuAxTachoReal = new TelmeDor.VelretorMenuItem();
			this.menuAxCurVal = new TelmeDor.VelretorMenuItem();
			this.menuAxCurLimit = new TelmeDor.VelretorMenuItem();
			this.menuAxCircVal = new TelmeDor.VelretorMenuItem();
			this.menuAxVisible = new TelmeDor.VelretorMenuItem();
			this.menuAxMtnDis = new TelmeDor.VelretorMenuItem();
			this.menuAxLock = new TelmeDor.VelretorMenuItem();
			this.menuAxSupMaster = new TelmeDor.VelretorMenuItem();
			this.menuAxMMI = new TelmeDor.VelretorMenuItem();
			this.menuAxRefOK = new TelmeDor.VelretorMenuItem();
			this.menuSpRefOK = new TelmeDor.VelretorMenuItem();
            this.menuAxCompBacklash = new TelmeDor.VelretorMenuItem();
            this.menuAxCompPitch = new TelmeDor.VelretorMenuItem();
            this.menuAxCompStraight = new TelmeDor.VelretorMenuItem();
            this.menuAxComp5D = new TelmeDor.VelretorMenuItem();
            this.menuAxMotDrvRPM = new TelmeDor.VelretorMenuItem();
            this.menuAxMotDrvAbsCurr = new TelmeDor.VelretorMenuItem();
            this.menuAxMotDrvBusVolt = new TelmeDor.VelretorMenuItem();
            this.menuAxMotDrvMotTemp = new TelmeDor.VelretorMenuItem();
            this.menuAxMotDrvMotPwr = new TelmeDor.VelretorMenuItem();
			this.menuSpindle = new TelmeDor.VelretorMenuItem();
            this.menuSpStatus = new TelmeDor.VelretorMenuItem();
            this.menuSpNSet = new TelmeDor.VelretorMenuItem();
            this.menuSpNAkt = new TelmeDor.VelretorMenuItem();
            this.menuSpImpPos = new TelmeDor.VelretorMenuItem();
            this.menuSpComPos = new TelmeDor.VelretorMenuItem();
			this.menuSpActPos = new TelmeDor.VelretorMenuItem();
			this.menuSpFolErr = new TelmeDor.VelretorMenuItem();
            this.menuSpComVel = new TelmeDor.VelretorMenuItem();
            this.menuSpComm = new TelmeDor.VelretorMenuItem();
			this.menuSpPosErr = new TelmeDor.VelretorMenuItem();
			this.menuSpSyncErr = new TelmeDor.VelretorMenuItem();
			this.menuSpPhShift = new TelmeDor.VelretorMenuItem();
			this.menuSpRndNum = new TelmeDor.VelretorMenuItem();
            this.menuSpMaxEPosEr = new TelmeDor.VelretorMenuItem();
            this.menuSpMotDrvRPM = new TelmeDor.VelretorMenuItem();
            this.menuSpMotDrvAbsCurr = new TelmeDor.VelretorMenuItem();
            this.menuSpMotDrvBusVolt = new TelmeDor.VelretorMenuItem();
            this.menuSpMotDrvMotTemp = new TelmeDor.VelretorMenuItem();
            this.menuSpMotDrvMotPwr = new TelmeDor.VelretorMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.dGrSp = new System.Windows.Forms.DataGrid();
			this.miGridT = new TelmeDor.VelretorMenuItem();
			this.miTest4 = new TelmeDor.VelretorMenuItem();
			this.miTest5 = new TelmeDor.VelretorMenuItem();
			this.miTest6 = new TelmeDor.VelretorMenuItem();
			this.miTest7 = new TelmeDor.VelretorMenuItem();
			this.miTest8 = new TelmeDor.VelretorMenuItem();
			this.miTest9 = new TelmeDor.VelretorMenuItem();
			this.splitter1 = new TelmeDor.TouchSplitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.ClientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dGrAx)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dGrSp)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.captionBar.Size = new System.Drawing.Size(190, 22);
			this.captionBar.Text = "TestMes";
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.dGrAx);
			this.ClientPanel.Controls.Add(this.splitter1);
			this.ClientPanel.Controls.Add(this.panel2);
			this.ClientPanel.Controls.Add(this.label1);
			this.ClientPanel.Size = new System.Drawing.Size(190, 142);
			// 
			// mainMenuVELRETOR
			// 
			this.mainMenuVELRETOR.MenuItems.Add(this.menuAxis);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuSpindle);
			this.mainMenuVELRETOR.MenuItems.Add(this.miGridT);
			this.mainMenuVELRETOR.MenuItems.Add(this.miTest4);
			this.mainMenuVELRETOR.MenuItems.Add(this.miTest5);
			this.mainMenuVELRETOR.MenuItems.Add(this.miTest6);
			this.mainMenuVELRETOR.MenuItems.Add(this.miTest7);
			this.mainMenuVELRETOR.MenuItems.Add(this.miTest8);
			this.mainMenuVELRETOR.MenuItems.Add(this.miTest9);
			// 
			// dGrAx
			// 
			this.dGrAx.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.dGrAx.DataMember = "";
			this.dGrAx.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dGrAx.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.dGrAx.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dGrAx.Location = new System.Drawing.Point(0, 20);
			this.dGrAx.Name = "dGrAx";
			this.dGrAx.ReadOnly = true;
			this.dGrAx.RowHeadersVisible = false;
			this.dGrAx.Size = new System.Drawing.Size(190, 12);
			this.dGrAx.TabIndex = 0;
			this.dGrAx.ReadOnly = true;
			this.dGrAx.CurrentCellChanged += new System.EventHandler(this.dGrAx_CurrentCellChanged);
			// 
			// menuAx
			// 
			this.menuAxis.MenuImage = null;
			this.menuAxis.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                    this.menuAxStatus,
                                    this.menuAxComPos,
                                    this.menuAxActPos,
                                    this.menuAxCalcPos,
                                    this.menuAxFolErr,
									this.menuAxComVel,
                                    this.menuAxComm,
									this.menuAxPosErr,
                                    this.menuAxTacho,
									this.menuAxRotPos,
									this.menuAxPerPos,
                                    this.menuAxDualPosErr,
                                    this.menuAxDualPosVal,
                                    this.menuAxMSDiff,
									this.menuAxPhaseShift,
									this.menuAxMaxEPosEr,
									this.menuAxTachoReal,
									this.menuAxCurVal,
									this.menuAxCurLimit,
                                    this.menuAxCircVal,
									this.menuAxVisible,
									this.menuAxMtnDis,
									this.menuAxLock,
                                    this.menuAxSupMaster,
									this.menuAxMMI,
                                    this.menuAxRefOK,
                                    this.menuAxCompBacklash,
                                    this.menuAxCompPitch,
                                    this.menuAxCompStraight,
                                    this.menuAxComp5D,
                                    this.menuAxMotDrvRPM,
                                    this.menuAxMotDrvMotTemp,
                                    this.menuAxMotDrvAbsCurr,
                                    this.menuAxMotDrvMotPwr,
									this.menuAxMotDrvBusVolt});
			this.menuAxis.Text = "Axis";
			this.menuAxis.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
			// 
			// menuAxStatus
			// 
            this.menuAxStatus.Checked = true;
            this.menuAxStatus.MenuImage = null;
            this.menuAxStatus.Text = "Status";
            this.menuAxStatus.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxStatus.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxComPos
			// 
			this.menuAxComPos.Checked = true;
			this.menuAxComPos.MenuImage = null;
			this.menuAxComPos.Text = "ComPos";
			this.menuAxComPos.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxComPos.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxActPos
			// 
			this.menuAxActPos.Checked = true;
			this.menuAxActPos.MenuImage = null;
			this.menuAxActPos.Text = "ActPos";
			this.menuAxActPos.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxActPos.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxCalcPos
			// 
			this.menuAxCalcPos.MenuImage = null;
			this.menuAxCalcPos.Text = "CalcPos";
			this.menuAxCalcPos.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxCalcPos.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxFolErr
			// 
			this.menuAxFolErr.Checked = true;
			this.menuAxFolErr.MenuImage = null;
			this.menuAxFolErr.Text = "FolErr";
			this.menuAxFolErr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxFolErr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxComVel
			// 
			this.menuAxComVel.Checked = true;
			this.menuAxComVel.MenuImage = null;
			this.menuAxComVel.Text = "ComVel";
			this.menuAxComVel.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxComVel.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxComm
			// 
			this.menuAxComm.Checked = true;
			this.menuAxComm.MenuImage = null;
			this.menuAxComm.Text = "Command";
			this.menuAxComm.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxComm.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxPosErr
			// 
			this.menuAxPosErr.Checked = true;
			this.menuAxPosErr.MenuImage = null;
			this.menuAxPosErr.Text = "PosErr";
			this.menuAxPosErr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxPosErr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxTacho
			// 
			this.menuAxTacho.MenuImage = null;
			this.menuAxTacho.Text = "Tacho";
			this.menuAxTacho.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxTacho.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxRotPos
			// 
			this.menuAxRotPos.MenuImage = null;
			this.menuAxRotPos.Text = "RotPos";
			this.menuAxRotPos.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxRotPos.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxPerPos
			// 
			this.menuAxPerPos.MenuImage = null;
			this.menuAxPerPos.Text = "PerPos";
			this.menuAxPerPos.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxPerPos.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxDualPosErr
            // 
            this.menuAxDualPosErr.MenuImage = null;
            this.menuAxDualPosErr.Text = "DualPosErr";
            this.menuAxDualPosErr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxDualPosErr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxDualPosVal
            // 
            this.menuAxDualPosVal.MenuImage = null;
            this.menuAxDualPosVal.Text = "DualPosVal";
            this.menuAxDualPosVal.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxDualPosVal.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxMSDiff
			// 
			this.menuAxMSDiff.MenuImage = null;
			this.menuAxMSDiff.Text = "Synchron";
			this.menuAxMSDiff.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxMSDiff.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxPhaseShift
			// 
			this.menuAxPhaseShift.MenuImage = null;
			this.menuAxPhaseShift.Text = "PhaseShift";
			this.menuAxPhaseShift.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxPhaseShift.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxMaxEPosEr
			// 
			this.menuAxMaxEPosEr.MenuImage = null;
			this.menuAxMaxEPosEr.Text = "MaxEPosErr";
			this.menuAxMaxEPosEr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxMaxEPosEr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxTachoReal
			// 
			this.menuAxTachoReal.MenuImage = null;
			this.menuAxTachoReal.Text = "TachoReal";
			this.menuAxTachoReal.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxTachoReal.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxCurVal
			// 
			this.menuAxCurVal.MenuImage = null;
			this.menuAxCurVal.Text = "Current value";
			this.menuAxCurVal.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxCurVal.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxCurLimit
			// 
			this.menuAxCurLimit.MenuImage = null;
			this.menuAxCurLimit.Text = "Current limit";
			this.menuAxCurLimit.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxCurLimit.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxCircVal
			// 
			this.menuAxCircVal.MenuImage = null;
			this.menuAxCircVal.Text = "Circle value";
			this.menuAxCircVal.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxCircVal.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxVisible
			// 
			this.menuAxVisible.MenuImage = null;
			this.menuAxVisible.Text = "Visible";
			this.menuAxVisible.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxVisible.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxMtnDis
			// 
			this.menuAxMtnDis.MenuImage = null;
			this.menuAxMtnDis.Text = "Motion dis.";
			this.menuAxMtnDis.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxMtnDis.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxLock
			// 
			this.menuAxLock.MenuImage = null;
			this.menuAxLock.Text = "Lock";
			this.menuAxLock.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxLock.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxSupMaster
			// 
			this.menuAxSupMaster.MenuImage = null;
			this.menuAxSupMaster.Text = "Sup.Master";
			this.menuAxSupMaster.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxSupMaster.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxMMI
			// 
			this.menuAxMMI.MenuImage = null;
			this.menuAxMMI.Text = "MMI";
			this.menuAxMMI.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxMMI.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
			// 
			// menuAxRefOK
			// 
			this.menuAxRefOK.MenuImage = null;
			this.menuAxRefOK.Text = "RefOK";
			this.menuAxRefOK.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuAxRefOK.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxCompBacklash
            // 
            this.menuAxCompBacklash.MenuImage = null;
            this.menuAxCompBacklash.Text = "Comp. Bcklsh";
            this.menuAxCompBacklash.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxCompBacklash.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxCompPitch
            // 
            this.menuAxCompPitch.MenuImage = null;
            this.menuAxCompPitch.Text = "Comp. Pitch";
            this.menuAxCompPitch.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxCompPitch.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxCompStraight
            // 
            this.menuAxCompStraight.MenuImage = null;
            this.menuAxCompStraight.Text = "Comp. Strght";
            this.menuAxCompStraight.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxCompStraight.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxComp5D
            // 
            this.menuAxComp5D.MenuImage = null;
            this.menuAxComp5D.Text = "Comp. 5D";
            this.menuAxComp5D.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxComp5D.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxMotDrvRPM
            // 
            this.menuAxMotDrvRPM.MenuImage = null;
            this.menuAxMotDrvRPM.Text = "Motor RPM";
            this.menuAxMotDrvRPM.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxMotDrvRPM.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxMotDrvAbsCurr
            // 
            this.menuAxMotDrvAbsCurr.MenuImage = null;
            this.menuAxMotDrvAbsCurr.Text = "Motor Current";
            this.menuAxMotDrvAbsCurr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxMotDrvAbsCurr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxMotDrvBusVolt
            // 
            this.menuAxMotDrvBusVolt.MenuImage = null;
            this.menuAxMotDrvBusVolt.Text = "Bus Voltage";
            this.menuAxMotDrvBusVolt.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxMotDrvBusVolt.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxMotDrvMotTemp
            // 
            this.menuAxMotDrvMotTemp.MenuImage = null;
            this.menuAxMotDrvMotTemp.Text = "Motor Temp.";
            this.menuAxMotDrvMotTemp.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxMotDrvMotTemp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuAxMotDrvMotPwr
            // 
            this.menuAxMotDrvMotPwr.MenuImage = null;
            this.menuAxMotDrvMotPwr.Text = "Motor Power";
            this.menuAxMotDrvMotPwr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuAxMotDrvMotPwr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateTableStyle);
            // 
            // menuSp
            // 
			this.menuSpindle.MenuImage = null;
			this.menuSpindle.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									this.menuSpStatus,
									this.menuSpNSet,
									this.menuSpNAkt,
                                    this.menuSpImpPos,
									this.menuSpComPos,
									this.menuSpActPos,
									this.menuSpFolErr,
									this.menuSpComVel,
                                    this.menuSpComm,
									this.menuSpPosErr,
									this.menuSpSyncErr,
									this.menuSpPhShift,
									this.menuSpRndNum,
									this.menuSpRefOK,
                                    this.menuSpMaxEPosEr,
                                    this.menuSpMotDrvRPM,
                                    this.menuSpMotDrvMotTemp,
                                    this.menuSpMotDrvAbsCurr,
                                    this.menuSpMotDrvMotPwr,
									this.menuSpMotDrvBusVolt});
			this.menuSpindle.Text = "Spindle";
			this.menuSpindle.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
			// 
			// menuSpStatus
			// 
            this.menuSpStatus.Checked = true;
            this.menuSpStatus.MenuImage = null;
            this.menuSpStatus.Text = "Status";
            this.menuSpStatus.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuSpStatus.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpNSet
			// 
			this.menuSpNSet.Checked = true;
			this.menuSpNSet.MenuImage = null;
			this.menuSpNSet.Text = "NSet";
			this.menuSpNSet.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpNSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpNAkt
			// 
			this.menuSpNAkt.Checked = true;
			this.menuSpNAkt.MenuImage = null;
			this.menuSpNAkt.Text = "NAkt";
			this.menuSpNAkt.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpNAkt.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpImpPos
			// 
			this.menuSpImpPos.MenuImage = null;
			this.menuSpImpPos.Text = "CyclePos";
			this.menuSpImpPos.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpImpPos.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpComPos
			// 
			this.menuSpComPos.MenuImage = null;
			this.menuSpComPos.Text = "ComPos";
			this.menuSpComPos.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpComPos.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpActPos
			// 
			this.menuSpActPos.MenuImage = null;
			this.menuSpActPos.Text = "ActPos";
			this.menuSpActPos.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpActPos.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpFolErr
			// 
			this.menuSpFolErr.MenuImage = null;
			this.menuSpFolErr.Text = "FolErr";
			this.menuSpFolErr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpFolErr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpComVel
			// 
			this.menuSpComVel.MenuImage = null;
			this.menuSpComVel.Text = "ComVel";
			this.menuSpComVel.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpComVel.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpComm
			// 
			this.menuSpComm.MenuImage = null;
			this.menuSpComm.Text = "Command";
			this.menuSpComm.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpComm.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpPosErr
			// 
			this.menuSpPosErr.MenuImage = null;
			this.menuSpPosErr.Text = "PosErr";
			this.menuSpPosErr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpPosErr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpSyncErr
			// 
			this.menuSpSyncErr.MenuImage = null;
			this.menuSpSyncErr.Text = "Synchron";
			this.menuSpSyncErr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpSyncErr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpPhShift
			// 
			this.menuSpPhShift.MenuImage = null;
			this.menuSpPhShift.Text = "PhaseShift";
			this.menuSpPhShift.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpPhShift.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpRndNum
			// 
			this.menuSpRndNum.MenuImage = null;
			this.menuSpRndNum.Text = "RndNum";
			this.menuSpRndNum.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpRndNum.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpMaxEPosEr
			// 
			this.menuSpMaxEPosEr.MenuImage = null;
			this.menuSpMaxEPosEr.Text = "MaxEPosErr";
			this.menuSpMaxEPosEr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpMaxEPosEr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// menuSpRefOK
			// 
			this.menuSpRefOK.MenuImage = null;
			this.menuSpRefOK.Text = "RefOK";
			this.menuSpRefOK.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuSpRefOK.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
            // 
            // menuSpMotDrvRPM
            // 
            this.menuSpMotDrvRPM.MenuImage = null;
            this.menuSpMotDrvRPM.Text = "Motor RPM";
            this.menuSpMotDrvRPM.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuSpMotDrvRPM.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
            // 
            // menuSpMotDrvAbsCurr
            // 
            this.menuSpMotDrvAbsCurr.MenuImage = null;
            this.menuSpMotDrvAbsCurr.Text = "Motor Current";
            this.menuSpMotDrvAbsCurr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuSpMotDrvAbsCurr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
            // 
            // menuSpMotDrvBusVolt
            // 
            this.menuSpMotDrvBusVolt.MenuImage = null;
            this.menuSpMotDrvBusVolt.Text = "Bus Voltage";
            this.menuSpMotDrvBusVolt.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuSpMotDrvBusVolt.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
            // 
            // menuSpMotDrvMotTemp
            // 
            this.menuSpMotDrvMotTemp.MenuImage = null;
            this.menuSpMotDrvMotTemp.Text = "Motor Temp.";
            this.menuSpMotDrvMotTemp.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuSpMotDrvMotTemp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
            // 
            // menuSpMotDrvMotPwr
            // 
            this.menuSpMotDrvMotPwr.MenuImage = null;
            this.menuSpMotDrvMotPwr.Text = "Motor Power";
            this.menuSpMotDrvMotPwr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.menuSpMotDrvMotPwr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.CreateSpTableStyle);
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(190, 20);
			this.label1.TabIndex = 3;
			this.label1.Text = "Axis";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(190, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Spindle";
			// 
			// dGrSp
			// 
			this.dGrSp.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.dGrSp.DataMember = "";
			this.dGrSp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dGrSp.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.dGrSp.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dGrSp.Location = new System.Drawing.Point(0, 20);
			this.dGrSp.Name = "dGrSp";
			this.dGrSp.ReadOnly = true;
			this.dGrSp.RowHeadersVisible = false;
			this.dGrSp.Size = new System.Drawing.Size(190, 80);
			this.dGrSp.TabIndex = 2;
			this.dGrSp.ReadOnly = true;
			this.dGrSp.CurrentCellChanged += new System.EventHandler(this.dGrSp_CurrentCellChanged);
			// 
			// miGridT
			// 
			this.miGridT.MenuImage = null;
			this.miGridT.Text = "GridTest";
			this.miGridT.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			this.miGridT.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miGridT_Command);
			// 
			// miTest4
			// 
			this.miTest4.MenuImage = null;
			this.miTest4.Text = "";
			this.miTest4.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// miTest5
			// 
			this.miTest5.MenuImage = null;
			this.miTest5.Text = "";
			this.miTest5.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// miTest6
			// 
			this.miTest6.MenuImage = null;
			this.miTest6.Text = "";
			this.miTest6.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// miTest7
			// 
			this.miTest7.MenuImage = null;
			this.miTest7.Text = "";
			this.miTest7.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// miTest8
			// 
			this.miTest8.MenuImage = null;
			this.miTest8.Text = "";
			this.miTest8.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// miTest9
			// 
			this.miTest9.MenuImage = null;
			this.miTest9.Text = "";
			this.miTest9.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.Red;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 32);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(190, 10);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(100, 100);
			this.panel1.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dGrSp);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 42);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(190, 100);
			this.panel2.TabIndex = 2;
			// 
			// TestMes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSizeMain = new System.Drawing.Size(190, 142);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "TestMes";
			this.SavedBounds = new System.Drawing.Rectangle(15, 86, 194, 168);
			this.Size = new System.Drawing.Size(194, 168);
			this.TimerEnabled = true;
			this.TimerInterval = 150;
			this.ClientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dGrAx)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dGrSp)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion
    }
}
