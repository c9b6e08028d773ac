using System.Drawing;
using System.Windows.Forms;
using static AlnoTo.Direct.EtherCAT.MailBox;


namespace JALDERIO
{
    public partial class MailBoxWin : UserControl
    {
        #region Datenfelder
        private System.Windows.Forms.Timer TimerData;
       
        private tALStatus slState;
 
        private int errTimer;          //Zähler für Zeitintervall
        private bool supportCoE;       //gibt an, ob hier CoE gesupported wird
        private bool errClear;
        private bool dotB;            //dauerhaft aktualisierte Textüberwachungsanzeige
  
        private Slave actSl;      //aktuell angwählter Slave
        #endregion
        #region Konstruktor
        //---------------------------------------------------------------------------
        public MailBoxWin()
        {
            InitializeComponent();

            // The timer is created disabled, so nothing is polled until MailBox_Start. At 100 ms,
            // the once-per-second check in TimerData_Tick compares errTimer against 1000 / 100 =
            // 10.
            TimerData = new System.Windows.Forms.Timer();
            TimerData.Enabled = false;
            TimerData.Interval = 100;
            TimerData.Tick += new System.EventHandler(TimerData_Tick);

            // This runs after InitializeComponent because it styles the designer-created text box
            // and both views.
            SetMyFormStyle();
        }
        //---------------------------------------------------------------------------
        public void ChangeActSlave(Slave iActSl)
        {
            // The CoE mode and view visibility are chosen here and fixed until this method is
            // called again. ChangedTabReInit keeps whichever mode was chosen last.
            actSl = iActSl;
            //immer wenn ein neuer Modul angewaehlt wird
            if (iActSl.mailCoE != null)
            {
                supportCoE = true;
                configurationView1.Visible = false;
                configurationViewCoE1.Visible = true;
            }
            else
            {
                supportCoE = false;
                configurationView1.Visible = true;
                configurationViewCoE1.Visible = false;
            }
            txtState.Text = ZentaDex_Resource.PAR_DIAGNOSTIC_READING;
            dListCom_Fill(iActSl);
        }

        /// <summary>
        /// Unlike ChangeActSlave, this neither rechecks mailCoE nor resets the state text. It only
        /// reinitialises the current view and reloads the error list.
        /// </summary>
        public void ChangedTabReInit(Slave iActSl)
        {
            actSl = iActSl;
            dListCom_Fill(iActSl);
        }

        //---------------------------------------------------------------------------
        /// <summary>
        /// Setzt die jeweils aktuellen Werte, unabhängig von der Einstellung
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value; 
                // Reapplying the style makes both child views follow this control's colours
                // whenever BackColor changes.
                SetMyFormStyle();
            }
        }

        //---------------------------------------------------------------------------
        private void SetMyFormStyle()
        {
            SuspendLayout();
            txtState.BackColor = CalraDor.Display.ColorEditBack;
            txtState.ForeColor = CalraDor.Display.ColorEditText;

            configurationView1.ForeColor = this.ForeColor;
            configurationView1.BackColor = this.BackColor;
            configurationView1.SetMyFormStyle();

            configurationViewCoE1.ForeColor = this.ForeColor;
            configurationViewCoE1.BackColor = this.BackColor;
            configurationViewCoE1.SetMyFormStyle();

            ResumeLayout();
        }

        #endregion

        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            //Timer deaktivieren, wenn die Handles destroyed werden
            if (TimerData != null)
            {
                // The timer is stopped before disposal so no tick reaches controls whose handles
                // are gone.
                TimerData.Enabled = false;
                TimerData.Dispose();
            }
            base.OnHandleDestroyed(e);
        }


        public void MailBox_Start()
        {
            TimerData.Enabled = true;
            if (supportCoE)
                configurationViewCoE1.MailBox_Start();
        }

        public void MailBox_Stop()
        {
            TimerData.Enabled = false;
            if (supportCoE)
                configurationViewCoE1.MailBox_Stop();
        }


        #region Ereignisbehandlung
        //---------------------------------------------------------------------------
        /// <summary>
        /// alle 100ms kurze Anfragen -> todo-Liste abarbeiten
        /// </summary>
        void TimerData_Tick(object sender, System.EventArgs e)
        {
            //Alles 1s die StateAnzeige updaten
            if (errTimer == 1000 / TimerData.Interval)
            {
                // After the first pass, errTimer restarts at 0 and is incremented once per tick,
                // so this block runs every 10 ticks, about once a second. The state text is
                // replaced only when the view reports text, and it keeps its previous value
                // otherwise.
                string errStr = "";
                if (supportCoE == false)
                {
                    if (configurationView1.GetErrTxt_S95(ref errStr) == true)
                    {
                        txtState.Text = dotBlink() + errStr;
                    }
                }
                else
                {
                    if (configurationViewCoE1.GetErrTxt(ref errStr) == true)
                    {
                        txtState.Text = dotBlink() + errStr;
                    }

                }
                errTimer = 0;
                errTextShow();
            }

            errTimer++;

            if (supportCoE == false)
            {
                configurationView1.ToDo();   
            }
            else
            {
                configurationViewCoE1.ToDo();   
            }
        
            if (supportCoE == false)
            {
                // The flag takes ClearError_S99's return value, so the clear call repeats on every
                // tick while it returns true and stops once it returns false.
                if (errClear)
                    errClear = configurationView1.ClearError_S99();
            }
            else
            {
                // In CoE mode a clear request is simply dropped on the next tick.
                if (errClear)
                    errClear = false;
            }
        }
        #endregion
 
        //---------------------------------------------------------------------------------------
        private void dListCom_Fill(Slave iActSl)
        {
            actSl = iActSl;
            // The slave's current AL state is cached here. ChangeAktSlState later overwrites it.
            slState = iActSl.ALstate;

            if (supportCoE == false)
            {
                configurationView1.Init(iActSl);
            }
            else
            {
                configurationViewCoE1.Init(iActSl);
            }
            errListBoxFill();
        }

        //---------------------------------------------------------------------------------------
        public void ChangeAktSlState(tALStatus _slState)
        {
            if (slState != _slState)
            {
                slState = _slState;
            }

        }

        /// <summary>
        /// only if a ErrorAck is done succesful, the error will be cleared
        /// </summary>
        void nctB_ErrClr_Click(object sender, System.EventArgs e)
        {
            errClear = true;
        }


        private void errTextShow()
        {
            try
            {
                // The initial NOTSUP value is always replaced by one of the two branches. The
                // protocol name is the enum member's text, for example ECT_MBXPROT_COE.
                var mailProt = MailTypes.ECT_MBXPROT_NOTSUP.ToString();
                if (supportCoE)
                {
                    mailProt = MailTypes.ECT_MBXPROT_COE.ToString();
                }
                else
                {
                    mailProt = MailTypes.ECT_MBXPROT_SOE.ToString();
                }
                // Only what GetNewErrMsgList returns is appended, and the list then scrolls to its
                // last entry. Any exception, including a null actSl, is swallowed.
                var dateMb = actSl.GetNewErrMsgList(mailProt);
                if (dateMb != null)
                {
                    foreach (var s in dateMb)
                    {
                        listB_Err.Items.Add(s);
                    }
                    listB_Err.TopIndex = listB_Err.Items.Count-1;
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// fills the error list with the entries of the current mailbox protocol
        /// </summary>
        public void errListBoxFill()
        {
            try
            {
                // The list is rebuilt from scratch and keeps only entries whose text contains the
                // protocol name. In CoE mode, for example, only lines containing ECT_MBXPROT_COE
                // are shown.
                listB_Err.Items.Clear();
                var dateMb = actSl.GetErrorList();
                if (dateMb != null)
                {
                    var mailProt = MailTypes.ECT_MBXPROT_NOTSUP.ToString();
                    if (supportCoE)
                    {
                        mailProt = MailTypes.ECT_MBXPROT_COE.ToString();
                    }
                    else
                    {
                        mailProt = MailTypes.ECT_MBXPROT_SOE.ToString();                            
                    }

                    foreach (var s in dateMb)
                    {
                        if (s.Contains(mailProt))
                            { listB_Err.Items.Add(s);}
                    }
                    listB_Err.TopIndex = listB_Err.Items.Count - 1;
                }
            }
            catch
            {
            }
        }

        private void listB_Err_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Backspace removes just the selected line and Delete empties the list. Both
                // affect only the displayed list, not the slave's stored errors.
                if ((e.KeyCode == Keys.Back) && listB_Err.Items.Count > 0 && listB_Err.SelectedIndex >= 0)
                {
                    listB_Err.Items.RemoveAt(listB_Err.SelectedIndex);
                }
                //clear
                if ((e.KeyCode == Keys.Delete) && listB_Err.Items.Count > 0)
                {
                    listB_Err.Items.Clear();
                }
            }
            catch
            {
            }
        }

        public void GetRefreshConfigView(Slave iSl)
        {
            // This is a bit test on the slave's mailbox protocols. The SoE view is refreshed only
            // when the SoE flag is set, whatever other flags are set.
            if ((iSl.mailProt & MailProt.SOE) == MailProt.SOE)
            {
                configurationView1.refreshParamdListView(iSl);
            }
        }


        private string dotBlink()
        {
            // Each call flips the prefix between " . " and three spaces, so the state text visibly
            // changes every second while updates arrive.
            dotB = !dotB;
            if (dotB == true)
            {
                return " . ";
            }
            return "   ";
        }

        public bool PreOpRequest()
        {
            // The request is read and reset in one step, so each request from the view is reported
            // only once.
            if (configurationView1.PreOpReq)
            {
                configurationView1.PreOpReq = false;
                return true;
            }
            return false;
        }

        public delegate void ecatMenuHandlerDlg();

        public void SetDisEnaMenuFunc(ecatMenuHandlerDlg enaFunc, ecatMenuHandlerDlg disFunc)
        {
            // Both views get the same delegates, so whichever view is visible can enable or
            // disable the menu.
            configurationView1.enaEcatMenu = enaFunc;
            configurationView1.disEcatMenu = disFunc;

            configurationViewCoE1.enaEcatMenu = enaFunc;
            configurationViewCoE1.disEcatMenu = disFunc;
        }
    }
}
