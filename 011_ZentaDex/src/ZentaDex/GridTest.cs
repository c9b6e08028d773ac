/*
 * Shows a service list of axes and spindles and runs a grid test for the selected row on request.
 * Initial builds six columns and one row per axis, then one per spindle. The START and STOP menu
 * commands read the row's number and hidden spindle flag and call the Axes or Spindles grid test
 * functions. Each started test is kept in reqList; a timer tick polls its status, counts down its
 * timeout and writes results back into the row through its stored row index. The tick right after
 * a start is skipped, and the timer stops once no request is left.
 */
namespace ZentaDex
{
    using AlnoTo.Direct.Measure;    
    using TelmeDor;
    using CalraDor;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Zusammenfassung für GridTest.
    /// </summary>
    public class GridTest : TouchForm
    {
        /// <summary>
        /// Set by a successful start so that the next timer tick only clears it instead of polling;
        /// the first poll therefore comes on the second tick after the start.
        /// </summary>
        bool startRq;
        /// <summary>
        /// One running grid test: AxNr is the 1-based axis or spindle number shown in column 0,
        /// GrRowNr the list row to update, Sp tells a spindle from an axis, and Tout the remaining
        /// timer ticks before the test is cancelled.
        /// </summary>
        private struct ReqNr
        {
            public int AxNr;
            public int GrRowNr;
            public bool Sp;
            public int Tout;
            public ReqNr( int axNr, int grRowNr, bool sp )
            {
                AxNr = axNr;
                GrRowNr = grRowNr;
                Sp = sp;
                // Every request starts with 60 ticks, counted at the TimerInterval of 1000 set in
                // InitializeComponent; the remaining count is shown next to the status.
                Tout = 60;
            }
        }        
        /// <summary>
        /// Pending tests. Entries are added only in mStart_Command after find, so there is at most
        /// one per number and kind; the timer tick removes an entry once its status reads NoTest.
        /// </summary>
        private List<ReqNr> reqList;
        private System.ComponentModel.IContainer components;
        VelretorMenuItem mStart;
        VelretorMenuItem mStop;
        private DataListView dListView1;

        public GridTest()
        {
            reqList = new List<ReqNr>();
            this.ChannelIndex = -1;
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            SetMultiChannel = false;
            this.MultiChannel = false;
            AutoDrawCaption = false;
            ServiceWindow = true;
            captionBar.MoveBtnVisible = true;
            // The tick handler does all polling and only runs while TimerEnabled is set, which
            // mStart_Command does.
            TimerTick += new VELRETORFormPanel.TimerEvent(this.GridTest_TimerTick);
            // Both style and language steps touch dListView1 and the menu items, which exist only
            // after InitializeComponent has run.
            SetMyFormStyle();
            // Runs before Initial has added any columns, so only the caption and menu texts are
            // set here and the column relabeling is skipped.
            SetLanguageModified();
        }

        public override void DoResizeControls()
        {            
        }

        public override void StoreOriginalSizes()
        {
        }

        #region SetFormStyle

        public override void SetFormStyle()
        {
            // The base style is applied first, then the list view colors are set again from the
            // current Display colors.
            base.SetFormStyle();
            SetMyFormStyle();
        }

        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            dListView1.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
                Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder,
                Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            this.ResumeLayout();
        }

        #endregion
        #region Language

        /// <summary>
        /// Sets the language to the current value. Note that this is a library but the VELRETOR core language attribute
        /// will call this method for existing instances. Therefore we have to make sure that all typeswitches include
        /// cases that are connected to the current instance.
        /// </summary>
        protected override void SetLanguageModified()
        {
            // The resource culture is only reassigned when it is unset or differs from the current
            // language, so repeated calls leave it alone.
            if (ZentaDex_Resource.Culture == null || ZentaDex_Resource.Culture.Name != Language.Culture.Name)
            {
                ZentaDex_Resource.Culture = Language.Culture;
            }
            
            Caption = ZentaDex_Resource.ServiceFormGridTest;
            this.Text = ZentaDex_Resource.ServiceFormGridTest;
            mStart.Text = ResourceDirectory.ServiceMenuStart;
            mStop.Text = ResourceDirectory.ServiceMenuStop;

            // All six columns exist only after Initial; before that this block is skipped and
            // Initial sets the column texts itself.
            if (dListView1.Columns.Count > 5)
            {
                dListView1.Columns[0].Text = ZentaDex_Resource.ServiceTextIdx;
                dListView1.Columns[1].Text = ResourceDirectory.miName;
                dListView1.Columns[2].Text = ZentaDex_Resource.ServiceTextMode;
                dListView1.Columns[3].Text = ZentaDex_Resource.ServiceTextImp;
                dListView1.Columns[4].Text = ZentaDex_Resource.ServiceTextPos;
                dListView1.Columns[5].Text = ZentaDex_Resource.ServiceTextSp;
            }
            base.SetLanguageModified();
        }

        #endregion

        //! see base class
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            // Wheel steps scroll the list first; the base class still receives the event
            // afterwards.
            if(dListView1 != null)
            { dListView1.ScrollWheel(Clicks, Delta); }
          
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        protected override void DisposeAll()
        {
            // Only clears the local request list; no cancel calls are made here.
            if (reqList != null )
            {
                reqList.Clear();
            }            
            base.DisposeAll();
        }

        /// <summary>
        /// axL must hold only Axes.tAxData and spL only Spindles.tSpData, since the foreach casts
        /// each element and throws on anything else. Columns are cleared and rebuilt on every call,
        /// and new rows are addressed through the counter i starting at 0.
        /// </summary>
        public void Initial(ArrayList axL, ArrayList spL)
        {            
            int i = 0;
            dListView1.Columns.Clear();
            dListView1.Columns.Add(new DataListView.DataColumnItem());
            dListView1.Columns[0].Text = ZentaDex_Resource.ServiceTextIdx;
            dListView1.Columns[0].Width = 40;
            dListView1.Columns[0].TextAlign = TextAlignH.Center;

            dListView1.Columns.Add(new DataListView.DataColumnItem());
            dListView1.Columns[1].Text = ResourceDirectory.miName;
            dListView1.Columns[1].TextAlign = TextAlignH.Center;

            dListView1.Columns.Add(new DataListView.DataColumnItem());
            dListView1.Columns[2].Text = ZentaDex_Resource.ServiceTextMode;
            dListView1.Columns[2].Width = 120;
            dListView1.Columns[2].TextAlign = TextAlignH.Center;

            dListView1.Columns.Add(new DataListView.DataColumnItem());
            dListView1.Columns[3].Text = ZentaDex_Resource.ServiceTextImp;
            dListView1.Columns[3].TextAlign = TextAlignH.Center;
            dListView1.Columns[3].Width = 70;

            dListView1.Columns.Add(new DataListView.DataColumnItem());
            dListView1.Columns[4].Text = ZentaDex_Resource.ServiceTextPos;
            dListView1.Columns[4].TextAlign = TextAlignH.Center;
            dListView1.Columns[4].Width = 70;

            dListView1.Columns.Add(new DataListView.DataColumnItem());
            dListView1.Columns[5].Text = ZentaDex_Resource.ServiceTextSp;
            // Column 5 stays hidden and holds "true" for spindles or "false" for axes; START and
            // STOP parse it with Convert.ToBoolean to choose the Spindles or Axes calls.
            dListView1.Columns[5].Visible = false;
            // Axis rows come first, then spindle rows. Each row gets its number, the parameter
            // name looked up at number minus one, NoTest as status, two empty result cells and the
            // spindle flag.
            foreach (Axes.tAxData axis in axL)
            {
                dListView1.Items.Add(new DataListViewItem());
                dListView1.Items[i].SubItems.Add((axis.AxNr).ToString());
                dListView1.Items[i].SubItems.Add(AlnoTo.Parameters.Params.Axis[axis.AxNr - 1].Name);
                dListView1.Items[i].SubItems.Add(Axes.GridTestStat.NoTest.GetDisplayName());
                dListView1.Items[i].SubItems.Add("");
                dListView1.Items[i].SubItems.Add("");
                dListView1.Items[i].SubItems.Add("false");
                i++;
            }

            foreach (Spindles.tSpData spindle in spL)
            {
                dListView1.Items.Add(new DataListViewItem());
                dListView1.Items[i].SubItems.Add((spindle.SpNr).ToString());
                dListView1.Items[i].SubItems.Add(AlnoTo.Parameters.Params.Spindle[spindle.SpNr - 1].Name);
                dListView1.Items[i].SubItems.Add(Axes.GridTestStat.NoTest.GetDisplayName());
                dListView1.Items[i].SubItems.Add("");
                dListView1.Items[i].SubItems.Add("");
                dListView1.Items[i].SubItems.Add("true");
                i++;
            }            

            dListView1.SelectFullRow = true;
            dListView1.CurrentRowIndex = 0;
            dListView1.InvalidateScrollbar(true);
        }
        
        private void mStart_Command()
        {
            // A negative row index means nothing is selected, and the command does nothing.
            if (dListView1.CurrentRowIndex >= 0)
            {
                int actNr = Convert.ToInt32(dListView1.Items[dListView1.CurrentRowIndex].SubItems[0].Text);
                bool sp = Convert.ToBoolean(dListView1.Items[dListView1.CurrentRowIndex].SubItems[5].Text);
                // A second START for a number and kind already in reqList is ignored until the
                // timer tick has removed that request.
                if (!find(actNr, sp))
                {
                    if (!sp)
                    {
                        // Any running grid test on this axis is cancelled before a new one is
                        // requested; the drive functions take a 0-based index, hence actNr - 1.
                        Axes.CancelAxGridT(actNr - 1);
                        // Only a true answer from AskAxGridT queues the request; otherwise the row
                        // and reqList stay as they are.
                        if (Convert.ToBoolean(Axes.AskAxGridT(actNr - 1)))
                        {
                            reqList.Add(new ReqNr(actNr, dListView1.CurrentRowIndex, sp));
                            // Clears the actual and nominal cells so results from an earlier run
                            // are not shown while the new test runs.
                            dListView1.Items[dListView1.CurrentRowIndex].SubItems[3].Text = "";
                            dListView1.Items[dListView1.CurrentRowIndex].SubItems[4].Text = "";
                            // Enabling the timer together with startRq makes the first poll happen
                            // on the second tick after this call.
                            TimerEnabled = true;
                            startRq = true;
                        }
                    }
                    else
                    {
                        // Same sequence as for axes, using the Spindles functions with the spindle
                        // number minus one.
                        Spindles.CancelSpGridT(actNr - 1);
                        if (Convert.ToBoolean(Spindles.AskSpGridT(actNr - 1)))
                        {
                            reqList.Add(new ReqNr(actNr, dListView1.CurrentRowIndex, sp));
                            dListView1.Items[dListView1.CurrentRowIndex].SubItems[3].Text = "";
                            dListView1.Items[dListView1.CurrentRowIndex].SubItems[4].Text = "";
                            TimerEnabled = true;
                            startRq = true;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search over reqList. Both number and Sp must match, because the same number can
        /// appear in an axis row and in a spindle row.
        /// </summary>
        private bool find(int actNr, bool sp)
        {
            bool found = false;

            foreach (ReqNr req in reqList)
            {
                if (req.AxNr == actNr && req.Sp == sp)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        private void GridTest_TimerTick(object sender, System.EventArgs e)
        {
            // Filled by reference from the Get calls and reused for every request in this tick.
            double actC = 0;
            double nomC = 0;
            
            // On the tick right after a start, only startRq is cleared and no request is polled.
            if (!startRq)
            {
                for (int i = 0; i < this.reqList.Count; i++)
                {
                    ReqNr req = reqList[i];
                    // Tout counts down once per tick, so after the first poll a fresh request
                    // shows 59. Once it reaches zero, the test is cancelled again on every further
                    // tick until its status reads NoTest.
                    if (req.Tout > 0)
                    {
                        req.Tout--;
                        // ReqNr is a struct, so req is a copy; writing it back is what keeps the
                        // decremented Tout in the list.
                        reqList[i] = req;
                    }
                    else
                    {
                        if (req.Sp)
                        {
                            Spindles.CancelSpGridT(req.AxNr - 1);
                        }
                        else
                        {
                            Axes.CancelAxGridT(req.AxNr - 1);
                        }
                    }
                    
                    Axes.GridTestStat gtStat;
                    if (req.Sp)
                    {
                        gtStat = Spindles.GetSpGridT(req.AxNr - 1, ref nomC, ref actC);                        
                    }
                    else
                    {
                        gtStat = Axes.GetAxGridT(req.AxNr - 1, ref nomC, ref actC);                        
                    }
                    // NoTest means the test is no longer running. The request is removed, and i--
                    // stops the loop from skipping the entry that moves into this index.
                    if (gtStat == Axes.GridTestStat.NoTest)
                    {
                        reqList.RemoveAt(i);
                        i--;
                        // req is still the local copy, so its row index stays usable after
                        // RemoveAt; actC goes to column 3 and nomC to column 4.
                        dListView1.Items[req.GrRowNr].SubItems[3].Text = actC.ToString();
                        dListView1.Items[req.GrRowNr].SubItems[4].Text = nomC.ToString();
                        dListView1.Items[req.GrRowNr].SubItems[2].Text = gtStat.GetDisplayName();
                    }
                    else
                    {
                        
                        // While a test runs, its status name is followed by the remaining ticks.
                        dListView1.Items[req.GrRowNr].SubItems[2].Text = gtStat.GetDisplayName() + " " + req.Tout.ToString();
                    }
                }
                // The timer stays on until the last request is gone; a later START enables it
                // again.
                if (this.reqList.Count == 0)
                {
                    TimerEnabled = false;
                }
                // The cell texts were changed directly, so the view is asked once per tick to
                // redraw its data.
                dListView1.InvalidateData();
            }
            else
            {
                startRq = false;
            }
        }

        /// <summary>
        /// Only requests a cancel for the selected row. Its entry stays in reqList, and the timer
        /// tick removes it and shows the results once the status reads NoTest.
        /// </summary>
        private void mStop_Command()
        {
            if (dListView1.CurrentRowIndex >= 0)
            {
                Int32 actNr = Convert.ToInt32(dListView1.Items[dListView1.CurrentRowIndex].SubItems[0].Text);
                Boolean sp = Convert.ToBoolean(dListView1.Items[dListView1.CurrentRowIndex].SubItems[5].Text);
                if (sp)
                    Spindles.CancelSpGridT(actNr-1);
                else
                    Axes.CancelAxGridT(actNr-1);
            }
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Bereinigung der verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are only disposed on an explicit Dispose call, not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.mStart = new TelmeDor.VelretorMenuItem();

            this.mStop = new TelmeDor.VelretorMenuItem();

            this.dListView1 = new TelmeDor.DataListView();

            this.SuspendLayout();

            // 
            // HauptMenu
            // 
            this.mainMenuVELRETOR.MenuItems.Add(mStart);
            this.mainMenuVELRETOR.MenuItems.Add(mStop);

            // 
            // mStart
            // 
            this.mStart.MenuImage = ( (System.Drawing.Image)( null ) );
            this.mStart.Text = "START";
            this.mStart.Type = ( (TelmeDor.VelretorMenuItem.tItemMode)( 3 ) );
            this.mStart.Command += new VelretorMenuItem.tCommand(this.mStart_Command);

            // 
            // mStop
            // 
            this.mStop.MenuImage = ( (System.Drawing.Image)( null ) );
            this.mStop.Text = "STOP";
            this.mStop.Type = ( (TelmeDor.VelretorMenuItem.tItemMode)( 3 ) );
            this.mStop.Command += new VelretorMenuItem.tCommand(this.mStop_Command);

            // 
            // dListView1
            // 
            this.dListView1.BackColor = System.Drawing.SystemColors.Window;
            this.dListView1.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dListView1.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dListView1.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dListView1.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dListView1.CaptionText = "";
            this.dListView1.CaptionTextUnit = "";
            this.dListView1.CaptionVisible = false;
            this.dListView1.CurrentRowIndex = -1;
            this.dListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dListView1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.dListView1.Location = new System.Drawing.Point(0, 0);
            this.dListView1.Name = "dListView1";
            this.dListView1.ReadOnly = false;
            this.dListView1.RowHeadersVisible = false;
            this.dListView1.RowHeadersTextMax = "";
            this.dListView1.SelectFullRow = false;
            this.dListView1.Size = new System.Drawing.Size(453, 317);
            this.dListView1.TabIndex = 0;


            // 
            // GridTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(453, 317);
            this.ClientPanel.Controls.Add(this.dListView1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "GridTest";
            this.Text = "GridTest";
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.TimerInterval = 1000;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
