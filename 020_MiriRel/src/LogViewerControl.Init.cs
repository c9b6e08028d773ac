/*
 * Creates the viewer's child controls, hooks their click, double-click, focus and key handlers,
 * and adds them to the control. All ten group buttons, btn0 to btn9, share the single btn_Click
 * handler.
 */
using System;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;

namespace MiriRel
{
    // What the partials of LogViewerControl use but none of them holds: the delegates of its events
    // (FLog subscribes to them), the flags that they read, and the designer code that creates its controls.
    public partial class LogViewerControl : UserControl
    {
        public delegate void EventItemsClickDelegate(int senderInd, bool dclick, EventArgs e);
        public delegate void EventSelectLineChangedDelegate(int line, bool changescroll);

        /// <summary>
        /// Viewer run on an office PC (no kernel). The panel program never sets it.
        /// </summary>
        bool PCVersion = false;

        /// <summary>
        /// Read the jog buttons from the log (FLog's "read jog" soft key sets it).
        /// </summary>
        public static bool bReadJogButton = false;

        /// <summary>
        /// Date labels placed in front (left), the diagram buttons at the right. Never set: layout as designed.
        /// </summary>
        bool DateToFront = false;

        #region Component Designer generated code

        /// <summary>
        /// The other partials use these fields and the handlers wired here. They hold null until
        /// this method has run, and layout stays suspended while the controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LDateFrom = new TelmeDor.VELRETORLabel();
            this.LDateTo = new TelmeDor.VELRETORLabel();
            this.LDateText = new TelmeDor.VELRETORLabel();
            this.LViewer = new TelmeDor.VELRETORLabel();
            this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
            this.velretorViewer1 = new TelmeDor.NCTViewer();
            this.timeLogDiagram = new TelmeDor.TimeLogDiagram();
            this.btnSetDate = new CalraDor.Btn();
            this.btn0 = new CalraDor.Btn();
            this.btn1 = new CalraDor.Btn();
            this.btn2 = new CalraDor.Btn();
            this.btn3 = new CalraDor.Btn();
            this.btn4 = new CalraDor.Btn();
            this.btn5 = new CalraDor.Btn();
            this.btn6 = new CalraDor.Btn();
            this.btn7 = new CalraDor.Btn();
            this.btn8 = new CalraDor.Btn();
            this.btn9 = new CalraDor.Btn();
            this.btnBack = new CalraDor.Btn();
            this.btnFore = new CalraDor.Btn();
            this.btnDay = new CalraDor.Btn();
            this.btnWeek = new CalraDor.Btn();
            this.btnMonth = new CalraDor.Btn();
            this.btnRefresh = new CalraDor.Btn();
            this.SuspendLayout();
            // 
            // date labels
            // 
            this.LDateFrom.Name = "LDateFrom";
            this.LDateFrom.Click += new System.EventHandler(this.LDateFrom_Click);
            this.LDateFrom.DoubleClick += new System.EventHandler(this.LDateFrom_DoubleClick);
            this.LDateFrom.GotFocus += new System.EventHandler(this.LDateFrom_GotFocus);
            this.LDateTo.Name = "LDateTo";
            this.LDateTo.Click += new System.EventHandler(this.LDateTo_Click);
            this.LDateTo.DoubleClick += new System.EventHandler(this.LDateTo_DoubleClick);
            this.LDateTo.GotFocus += new System.EventHandler(this.LDateTo_GotFocus);
            this.LDateText.Name = "LDateText";
            this.LDateText.Visible = false;
            this.LDateText.Click += new System.EventHandler(this.LDateText_Click);
            this.LDateText.DoubleClick += new System.EventHandler(this.LDateText_DoubleClick);
            this.LDateText.GotFocus += new System.EventHandler(this.LDateText_GotFocus);
            this.LViewer.Name = "LViewer";
            this.LViewer.DoubleClick += new System.EventHandler(this.LViewer_DoubleClick);
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.Visible = false;
            this.monthCalendar1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.monthCalendar1_KeyUp);
            // 
            // velretorViewer1, timeLogDiagram
            // 
            this.velretorViewer1.Name = "velretorViewer1";
            this.timeLogDiagram.Name = "timeLogDiagram";
            // 
            // group buttons btn0..btn9
            // 
            this.btn0.Name = "btn0"; this.btn0.Text = "0"; this.btn0.Click += new System.EventHandler(this.btn_Click);
            this.btn1.Name = "btn1"; this.btn1.Text = "1"; this.btn1.Click += new System.EventHandler(this.btn_Click);
            this.btn2.Name = "btn2"; this.btn2.Text = "2"; this.btn2.Click += new System.EventHandler(this.btn_Click);
            this.btn3.Name = "btn3"; this.btn3.Text = "3"; this.btn3.Click += new System.EventHandler(this.btn_Click);
            this.btn4.Name = "btn4"; this.btn4.Text = "4"; this.btn4.Click += new System.EventHandler(this.btn_Click);
            this.btn5.Name = "btn5"; this.btn5.Text = "5"; this.btn5.Click += new System.EventHandler(this.btn_Click);
            this.btn6.Name = "btn6"; this.btn6.Text = "6"; this.btn6.Click += new System.EventHandler(this.btn_Click);
            this.btn7.Name = "btn7"; this.btn7.Text = "7"; this.btn7.Click += new System.EventHandler(this.btn_Click);
            this.btn8.Name = "btn8"; this.btn8.Text = "8"; this.btn8.Click += new System.EventHandler(this.btn_Click);
            this.btn9.Name = "btn9"; this.btn9.Text = "9"; this.btn9.Click += new System.EventHandler(this.btn_Click);
            // 
            // other buttons
            // 
            this.btnSetDate.Name = "btnSetDate";
            this.btnSetDate.Click += new System.EventHandler(this.btnSetDate_Click);
            this.btnBack.Name = "btnBack";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            this.btnBack.DoubleClick += new System.EventHandler(this.btnBack_DoubleClick);
            this.btnFore.Name = "btnFore";
            this.btnFore.Click += new System.EventHandler(this.btnFore_Click);
            this.btnFore.DoubleClick += new System.EventHandler(this.btnFore_DoubleClick);
            this.btnDay.Name = "btnDay";
            this.btnDay.Click += new System.EventHandler(this.btnDay_Click);
            this.btnWeek.Name = "btnWeek";
            this.btnWeek.Click += new System.EventHandler(this.btnWeek_Click);
            this.btnMonth.Name = "btnMonth";
            this.btnMonth.Click += new System.EventHandler(this.btnMonth_Click);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // LogViewerControl
            // 
            this.Controls.Add(this.monthCalendar1);
            this.Controls.Add(this.LDateText);
            this.Controls.Add(this.btnSetDate);
            this.Controls.Add(this.timeLogDiagram);
            this.Controls.Add(this.velretorViewer1);
            this.Controls.Add(this.LViewer);
            this.Controls.Add(this.LDateFrom);
            this.Controls.Add(this.LDateTo);
            this.Controls.Add(this.btn0);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btn3);
            this.Controls.Add(this.btn4);
            this.Controls.Add(this.btn5);
            this.Controls.Add(this.btn6);
            this.Controls.Add(this.btn7);
            this.Controls.Add(this.btn8);
            this.Controls.Add(this.btn9);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnFore);
            this.Controls.Add(this.btnDay);
            this.Controls.Add(this.btnWeek);
            this.Controls.Add(this.btnMonth);
            this.Controls.Add(this.btnRefresh);
            this.Name = "LogViewerControl";
            this.Size = new System.Drawing.Size(590, 400);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
