using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using TelmeDor;
using CalraDor;
using MiriRel;


namespace JALDERIO.ECAT
{
    /// <summary>
    /// Provides diagnostic view for slave via SoE
    /// </summary>
    public class DiagnosticView: UserControl
    {
        private enum tStDiagSoE
        {
            Idle = 0,
            GetS17List = 1,
            GetChanges = 2,
            GetS390 = 3,
            GetS435 = 4,
            GetS436 = 5,
            GetP300 = 6,
            GetP301 = 7,
            GetS374 = 8,
            GetS375 = 9,
            GetC1D = 10,
            GetC2D = 11,
            GetC3D = 12
        };

        private enum tStDiagCoE
        {
            Idle = 0,
            GetODList = 1,
            Get10F3 = 2
        };

        private enum diagTypeIndex
        {
            S375 = 0,
            P300 = 1,
            S374 = 2,
            S11  = 3,
            S12  = 4,
            S13  = 5
        };


        //----------------------------private members--------------------------
        tStDiagSoE stDiagSoE;
        tStDiagCoE stDiagCoE;
        bool       timerStopped;
        /// <summary>
        /// Set by the type combo handler just before it writes SelectedIndex back to the previous
        /// value, so that the event raised by the write-back returns early instead of being handled
        /// as a new selection; the early return clears it again.
        /// </summary>
        bool       alreadyCalled;
        Slave      sl;
        /// <summary>
        /// Passed by reference to every GetSoEPar call and overwritten each time; each state reads
        /// it only right after its own call, so it holds that state's IDN when used.
        /// </summary>
        tSoEParam  tPar;
        int        slowingCounter;
        bool       isDataListReady;
        /// <summary>
        /// Error-code texts from the last P300 answer, kept from the GetP300 state until the
        /// GetP301 state pairs them with error times; stays null until a P300 answer with data
        /// arrives.
        /// </summary>
        List<string>   errCodeStr;
        /// <summary>
        /// Raw bytes of the same P300 answer, decoded again as 32-bit codes to look up the
        /// diagnostic message for each row.
        /// </summary>
        byte[]     errCodeRaw;
        /// <summary>
        /// Axis number copied from comboBox_SoE_Channel in the GetChanges state and used as the
        /// drive number for every request in that cycle, so an axis change takes effect only at the
        /// next GetChanges.
        /// </summary>
        byte       ch;
        int        diagType;
        /// <summary>
        /// Diagnostic message catalogue of the slave's first profile, or null; while null no
        /// message is looked up, and the Type and Message text columns of the error history are not
        /// filled.
        /// </summary>
        tDiagnosticMessages diagMessages;
        /// <summary>
        /// Cached diagnostic messages for a current error list view
        /// </summary>
        SortedList <int, tDiagMessage> storedDiagMessages = new SortedList <int, tDiagMessage> ();


        //----------------------------controls---------------------------------
        private System.ComponentModel.IContainer components;
        private VELRETORPanel       velretorPanelSoE;
        private ComboBox       comboBox_SoE_Channel;
        private ComboBox       comboBox_SoE_DiagType;
        private NumericTextBox numTextBox_SoE_PwrOpTime;
        private NumericTextBox numTextBox_SoE_DrvOpTime;
        private NumericTextBox numTextBox_SoE_DiagNumber;
        private VELRETORLabel       velretorLabel_SoE_DiagType;
        private VELRETORLabel       velretorLabel_SoE_PowerOpTime;
        private VELRETORLabel       velretorLabel_SoE_DriveOpTime;
        private VELRETORLabel       velretorLabel_SoE_DiagNumber;
        private VELRETORLabel       velretorLabel_SoE_ActualChannel;
        /// <summary>
        /// Read-only multi-line box below the table; fillDetails_P300 writes the details of the
        /// selected error here, and each cell change clears it first.
        /// </summary>
        private NumericTextBox numTextBox_ErrorDetails;
        /// <summary>
        /// Table whose columns and rows are rebuilt by the dlistView_SoE_Create methods whenever
        /// the diagnostic type changes.
        /// </summary>
        private DataListView   dListView_Diagnostic;
        private SplitContainer splitContainer1;


        /// <summary>
        /// C-1-D Class diagnostic texts
        /// </summary>
        string[] c1dText = {"Overload shut down",
                            "Amplifier over temperature shut down",
                            "Motor over temperature shut down",
                            "Cooling error shut down",
                            "Control voltage error",
                            "Feedback error",
                            "Commutation error",
                            "Overcurrent error",
                            "Overvoltage error",
                            "Undervoltage error",
                            "Power supply phase error",
                            "Excessive position deviation",
                            "Communication error bit",
                            "Overtravel limit exceeded (shut down)",
                            "RESERVED",
                            "Manufacturer specific error"};

        /// <summary>
        /// C-1-D Class diagnostic notes
        /// </summary>
        string[] c1dNotes = {"S-0-0114",
                             "S-0-0203",
                             "S-0-0204",
                             "S-0-0205",
                             "-",
                             "-",
                             "-",
                             "-",
                             "-",
                             "-",
                             "-",
                             "S-0-0159, S-0-0391",
                             "S-0-0014",
                             "S-0-0049, S-0-0050",
                             "-",
                             "S-0-0129"};

        /// <summary>
        /// C-2-D Class diagnostic texts
        /// </summary>
        string[] c2dText = {"Overload warning",
                            "Amplifier over temperature warning",
                            "Motor over temperature warning",
                            "Cooling error warning",
                            "RESERVED",
                            "Positioning velocity > nLimit",
                            "RESERVED",
                            "RESERVED",
                            "RESERVED",
                            "Undervoltage warning (bus voltage)",
                            "RESERVED",
                            "Excessive velocity deviation",
                            "Communication warning",
                            "Target position outside of travel range",
                            "RESERVED",
                            "Manufacturer-specific warning"};

        /// <summary>
        /// C-2-D Class diagnostic notes
        /// </summary>
        string[] c2dNotes = {"S-0-0310",
                             "S-0-0311",
                             "S-0-0312",
                             "S-0-0313",
                             "-",
                             "S-0-0315",
                             "-",
                             "-",
                             "-",
                             "-",
                             "-",
                             "S-0-0377",
                             "-",
                             "-",
                             "-",
                             "S-0-0181"};


        /// <summary>
        /// Line break for the multi-line details box, appended between the sections written by
        /// fillDetails_P300.
        /// </summary>
        private string newLine = "\r\n";
        /// <summary>
        /// Rows built for the P300 error history; dlistView_SoE_Fill_ErrNumberHistory stops at the
        /// last row, so entries past the twentieth are not shown.
        /// </summary>
        int errNumberHistoryRowCount = 20;


        //---------------------------Constructor-------------------------------
        public DiagnosticView ()
        {
            // Must run first: every statement below uses controls that InitializeComponent
            // creates, and it also wires the SelectedIndexChanged handler.
            InitializeComponent();

            comboBox_SoE_DiagType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_SoE_Channel.DropDownStyle = ComboBoxStyle.DropDownList;
            dListView_Diagnostic.CaptionVisible = false;
            dListView_Diagnostic.SelectFullRow = true;

            // Item positions here are the diagTypeIndex values used everywhere else in the class.
            comboBox_SoE_DiagType.Items.Add ("S375 - Diagnostic History");
            comboBox_SoE_DiagType.Items.Add ("P300 - Error Number History");
            comboBox_SoE_DiagType.Items.Add ("S374 - Procedure Command error list");
            comboBox_SoE_DiagType.Items.Add ("S11 - C1D Class 1 Diagnostic");
            comboBox_SoE_DiagType.Items.Add ("S12 - C2D Class 2 Diagnostic");
            comboBox_SoE_DiagType.Items.Add ("S13 - C3D Class 3 Diagnostic (VELRETOR specific)");
            // Selecting index 0 raises SelectedIndexChanged; selectedSupported rejects S375, so
            // the handler sets alreadyCalled and writes diagType back, and Init clears the flag
            // before it chooses the real starting type.
            comboBox_SoE_DiagType.SelectedIndex = 0;

            // These four boxes only show values read from the slave, so the user cannot type into
            // them.
            numTextBox_ErrorDetails.ReadOnly   = true;
            numTextBox_SoE_DiagNumber.ReadOnly = true;
            numTextBox_SoE_DrvOpTime.ReadOnly  = true;
            numTextBox_SoE_PwrOpTime.ReadOnly  = true;

            // Applies the control's current colours now that all child controls exist.
            SetMyFormStyle ();
        }


        //------------------------Form style-----------------------------------
        public void SetMyFormStyle ()
        {
            // Copies this control's ForeColor and BackColor to the panel, both combo boxes, the
            // three value boxes and the five labels, and gives the table its own colour set;
            // layout is suspended so the batch of changes is laid out once. The BackColor and
            // ForeColor setters call this again, so the children follow any later colour change.
            this.SuspendLayout();

            velretorPanelSoE.ForeColor = this.ForeColor;
            velretorPanelSoE.BackColor = this.BackColor;

            comboBox_SoE_DiagType.ForeColor = this.ForeColor;
            comboBox_SoE_DiagType.BackColor = this.BackColor;

            comboBox_SoE_Channel.ForeColor = this.ForeColor;
            comboBox_SoE_Channel.BackColor = this.BackColor;

            numTextBox_SoE_DiagNumber.ForeColor = this.ForeColor;
            numTextBox_SoE_DiagNumber.BackColor = this.BackColor;

            numTextBox_SoE_DrvOpTime.ForeColor = this.ForeColor;
            numTextBox_SoE_DrvOpTime.BackColor = this.BackColor;

            numTextBox_SoE_PwrOpTime.ForeColor = this.ForeColor;
            numTextBox_SoE_PwrOpTime.BackColor = this.BackColor;

            velretorLabel_SoE_DiagType.ForeColor = this.ForeColor;
            velretorLabel_SoE_DiagType.BackColor = this.BackColor;

            velretorLabel_SoE_ActualChannel.ForeColor = this.ForeColor;
            velretorLabel_SoE_ActualChannel.BackColor = this.BackColor;

            velretorLabel_SoE_DiagNumber.ForeColor = this.ForeColor;
            velretorLabel_SoE_DiagNumber.BackColor = this.BackColor;

            velretorLabel_SoE_DriveOpTime.ForeColor = this.ForeColor;
            velretorLabel_SoE_DriveOpTime.BackColor = this.BackColor;

            velretorLabel_SoE_PowerOpTime.ForeColor = this.ForeColor;
            velretorLabel_SoE_PowerOpTime.BackColor = this.BackColor;


            // The table takes its colours from the Display palette rather than from this control's
            // two colours.
            dListView_Diagnostic.SetColors (
                                  Display.ColorActiveCaptionText, Display.ColorActiveCaption,
                                  Display.ColorInactiveBack, Display.ColorActiveText,
                                  Display.ColorActiveBack, Display.ColorAlternateBack,
                                  Display.ColorActiveForm, Display.ColorActiveCaptionText,
                                  Display.ColorActiveCaption, Display.ColorActiveBorder,
                                  Display.ColorHeaderBorder, Display.ColorHeaderText,
                                  Display.ColorHeaderBack, Display.ColorAltHeaderBack);


            this.ResumeLayout();
        }


        //--------------------setup BackColor of control--------------------
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // The base value is stored first so that SetMyFormStyle copies the new colour to
                // the children rather than the old one.
                base.BackColor = value;
                SetMyFormStyle ();
            }
        }


        //--------------------setup ForeColor of control--------------------
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // Same order as in BackColor: store the value first, then copy it to the children.
                base.ForeColor = value;
                SetMyFormStyle ();
            }
        }


        //---------------------------Init--------------------------------------
        /// <summary>
        /// Initialization of diagnostic view
        /// </summary>
        /// <param name="iSl">Slave</param>
        public void Init (Slave iSl)
        {
           try
           {
              sl = iSl;
              timerStopped = true;
              // Cleared here so that the type change made just below is handled as a real
              // selection and not skipped as the echo of a write-back.
              alreadyCalled = false;
              // Emptied before being refilled so that a second Init with another slave does not
              // keep the axes of the first one.
              comboBox_SoE_Channel.Items.Clear();

              //--------SoE part------------
              if (sl != null && ((sl.mailProt & MailProt.SOE) == MailProt.SOE) && sl.mailSoE != null)
              {
                  // A slave whose vendId equals 2 starts on P300 (index 1) and any other on S11
                  // (index 3); both pass selectedSupported, so the combo handler clears the table
                  // and stores diagType.
                  if (sl.vendId == 0x00000002)
                      comboBox_SoE_DiagType.SelectedIndex = 1;
                  else
                      comboBox_SoE_DiagType.SelectedIndex = 3;

                  if (sl.mailSoE != null)
                  {
                     // The bound is inclusive: a GetMaxDriveNo of 1 gives two entries, for axes 0
                     // and 1, and an entry's position later becomes the drive number ch.
                     for (int i = 0; i <= sl.mailSoE.GetMaxDriveNo; i++)
                        comboBox_SoE_Channel.Items.Add ("Axis " + MailSoE.AxisToLetter (i));

                     comboBox_SoE_Channel.SelectedIndex = 0;
                  }
                  else
                     comboBox_SoE_Channel.Enabled = false;

                  // Only the first profile's diagnostic messages are used; with no profiles or no
                  // messages, diagMessages is null and no message lookup happens.
                  if (sl.profiles != null && sl.profiles.Count > 0)
                  {
                      if (sl.profiles[0].DiagMessages != null)
                          diagMessages = sl.profiles[0].DiagMessages;
                      else
                          diagMessages = null;
                  }
                  else
                      diagMessages = null;

                  // A fresh cache, so codes resolved for a previously shown slave are not reused
                  // for this one.
                  storedDiagMessages = new SortedList <int, tDiagMessage> ();

                  stDiagSoE = tStDiagSoE.Idle;
                  stDiagCoE = tStDiagCoE.Idle;
                  // Inside this branch the SoE flag is always set, so the SoE machine starts at
                  // GetS17List and the CoE state stays Idle.
                  if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)
                     stDiagSoE = tStDiagSoE.GetS17List;
                  else if ((sl.mailProt & MailProt.COE) == MailProt.COE)
                     stDiagCoE = tStDiagCoE.GetODList;

                  // The table is emptied and marked not ready, so the first pass through the
                  // GetS436 state builds the layout for the selected type.
                  isDataListReady = false;
                  dlistView_SoE_Create_Dummy ();

                  slowingCounter = 1;
                  timerStopped = false;
              }
           }
           catch (Exception ex)
           {
              CMessages.SetMsgFromCSharp (CMessages.msgType.COMMFAIL, 9, 166,
                                          sl.physNum+1, 0, 0, 0, "Debug diagonstic: " + ex.Message + " (" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC166)");
              timerStopped = false;
           }
        }


        //---------------------------Fill dataListView-------------------------
        void dlistView_CoE_Create (int diagType)
        {
        }


        void dlistView_SoE_Create_ProcCommandErrList ()
        {
        }


        /// <summary>
        /// Empties rows and columns and redraws the table; isDataListReady is left unchanged.
        /// </summary>
        void dlistView_SoE_Create_Dummy ()
        {
           dListView_Diagnostic.Items.Clear();
           dListView_Diagnostic.Columns.Clear();
           dListView_Diagnostic.InvalidateAll();
        }


        /// <summary>
        /// Builds the P300 table: four columns (error time, error code, type, message text) and
        /// errNumberHistoryRowCount empty rows. Each row carries four empty sub-items, one per
        /// column, that dlistView_SoE_Fill_ErrNumberHistory writes by column index.
        /// </summary>
        void dlistView_SoE_Create_ErrNumberHistory ()
        {
            dListView_Diagnostic.Items.Clear();
            dListView_Diagnostic.Columns.Clear();

            dListView_Diagnostic.RowHeadersTextMax = ".XXXX.";
            dListView_Diagnostic.CaptionVisible = false;
            // Each new column first gets right-aligned, 60-wide text defaults, and the block for
            // its index then sets the header and width; only Error time and Message text switch to
            // left alignment.
            for (int i = 0; i <= 3; i++)
            {
                dListView_Diagnostic.Columns.Add (new DataListView.DataColumnItem());
                dListView_Diagnostic.Columns[i].CellType  = CellType.Text;
                dListView_Diagnostic.Columns[i].TextAlign = TextAlignH.Right;
                dListView_Diagnostic.Columns[i].Width     = 60;
                if (i == 0)
                {
                   dListView_Diagnostic.Columns[i].Text      = "Error time";
                   dListView_Diagnostic.Columns[i].CellType  = CellType.Text;
                   dListView_Diagnostic.Columns[i].TextAlign = TextAlignH.Left;
                   dListView_Diagnostic.Columns[i].Width     = 130;
                }
                if (i == 1)
                {
                   dListView_Diagnostic.Columns[i].Text      = "Error code";
                   dListView_Diagnostic.Columns[i].CellType  = CellType.Text;
                   dListView_Diagnostic.Columns[i].Width     = 80;
                }
                if (i == 2)
                {
                   dListView_Diagnostic.Columns[i].Text      = "Type";
                   dListView_Diagnostic.Columns[i].CellType  = CellType.Text;
                   dListView_Diagnostic.Columns[i].Width     = 80;
                }
                if (i == 3)
                {
                   dListView_Diagnostic.Columns[i].Text      = "Message text";
                   dListView_Diagnostic.Columns[i].CellType  = CellType.Text;
                   dListView_Diagnostic.Columns[i].TextAlign = TextAlignH.Left;
                   dListView_Diagnostic.Columns[i].Width     = 300;
                }
            }

            // The row header text is the row index, so the rows read 0 to 19 with the default
            // count.
            for (int i = 0; i < errNumberHistoryRowCount; i++)
            {
               dListView_Diagnostic.Items.Add (new DataListViewItem());
               dListView_Diagnostic.Items[i].Text = i.ToString();
               dListView_Diagnostic.Items[i].SubItems.Add ("");
               dListView_Diagnostic.Items[i].SubItems.Add ("");
               dListView_Diagnostic.Items[i].SubItems.Add ("");
               dListView_Diagnostic.Items[i].SubItems.Add ("");
            }
            dListView_Diagnostic.InvalidateColumn();
            isDataListReady = true;
        }


        void dlistView_SoE_Create_DiagHistory ()
        {
            for (int i = 0; i <= 3; i++)
            {
               dListView_Diagnostic.Columns.Add (new DataListView.DataColumnItem());
               dListView_Diagnostic.Columns[i].CellType  = CellType.Text;
               dListView_Diagnostic.Columns[i].TextAlign = TextAlignH.Right;
               dListView_Diagnostic.Columns[i].Width     = 60;
               if (i == 0)
               {
                   dListView_Diagnostic.Columns[i].Text      = "Error time";
                   dListView_Diagnostic.Columns[i].CellType  = CellType.Text;
                   dListView_Diagnostic.Columns[i].TextAlign = TextAlignH.Right;
                   dListView_Diagnostic.Columns[i].Width     = 60;
               }
               if (i == 1)
               {
                   dListView_Diagnostic.Columns[i].Text      = "Error code";
                   dListView_Diagnostic.Columns[i].CellType  = CellType.Text;
                   dListView_Diagnostic.Columns[i].Width     = 200;
               }
               if (i == 2)
               {
                   dListView_Diagnostic.Columns[i].Text      = "Type";
                   dListView_Diagnostic.Columns[i].CellType  = CellType.Text;
                   dListView_Diagnostic.Columns[i].Width     = 130;
               }
               if (i == 3)
               {
                   dListView_Diagnostic.Columns[i].Text      = "Message text";
                   dListView_Diagnostic.Columns[i].CellType  = CellType.Text;
                   dListView_Diagnostic.Columns[i].Width     = 60;
               }
            }
            dListView_Diagnostic.InvalidateColumn();
        }


        /// <summary>
        /// Builds the class 1 table: one row per bit of the S11 word, with the description and
        /// related IDNs already filled. Columns are added without clearing, so it expects an empty
        /// table, as left by the combo handler or by Init; the Columns[j] indexing assumes column j
        /// is the one just added.
        /// </summary>
        void dlistView_SoE_Create_Class1Diag ()
        {
           for (int j = 0; j <= 3; j++)
           {
              dListView_Diagnostic.Columns.Add (new DataListView.DataColumnItem());
              dListView_Diagnostic.Columns[j].CellType = CellType.Text;
              dListView_Diagnostic.Columns[j].TextAlign = TextAlignH.Left;
              dListView_Diagnostic.Columns[j].Width = 60;
              // Only the Error column is right-aligned; the description and IDN columns keep the
              // left-aligned default set above.
              if (j == 0)
              {
                  dListView_Diagnostic.Columns[j].Text      = "Error";
                  dListView_Diagnostic.Columns[j].CellType  = CellType.Text;
                  dListView_Diagnostic.Columns[j].TextAlign = TextAlignH.Right;
                  dListView_Diagnostic.Columns[j].Width     = 60;
              }
              if (j == 1)
              {
                  dListView_Diagnostic.Columns[j].Text     = "Description";
                  dListView_Diagnostic.Columns[j].CellType = CellType.Text;
                  dListView_Diagnostic.Columns[j].Width    = 240;
              }
              if (j == 2)
              {
                  dListView_Diagnostic.Columns[j].Text     = "Related IDNs";
                  dListView_Diagnostic.Columns[j].CellType = CellType.Text;
                  dListView_Diagnostic.Columns[j].Width    = 130;
              }
           }

           // Row j stands for bit j of the 16-bit class word: sub-items 1 and 2 take c1dText[j]
           // and c1dNotes[j], and sub-item 0 receives Err or 0 from dlistView_SoE_Fill_C123D; both
           // arrays therefore need 16 entries.
           for (int j = 0; j < 16; j++)
           {
              dListView_Diagnostic.Items.Add (new DataListViewItem());
              dListView_Diagnostic.Items[j].SubItems.Add ("");
              dListView_Diagnostic.Items[j].SubItems.Add ("");
              dListView_Diagnostic.Items[j].SubItems.Add ("");
              dListView_Diagnostic.Items[j].SubItems[1].Text = "";
              dListView_Diagnostic.Items[j].SubItems[1].Text = "  " + c1dText[j];
              dListView_Diagnostic.Items[j].SubItems[2].Text = "  " + c1dNotes[j];
           }

           dListView_Diagnostic.InvalidateColumn();
           // Marks the table ready so the GetC1D state may fill the bit column.
           isDataListReady = true;
        }


        /// <summary>
        /// Same layout as the class 1 table, with a narrower description column and texts and IDNs
        /// taken from the class 2 arrays; like that method it adds columns without clearing and
        /// expects an empty table.
        /// </summary>
        void dlistView_SoE_Create_Class2Diag ()
        {
            for (int j = 0; j <= 3; j++)
            {
               dListView_Diagnostic.Columns.Add (new DataListView.DataColumnItem());
               dListView_Diagnostic.Columns[j].CellType  = CellType.Text;
               dListView_Diagnostic.Columns[j].TextAlign = TextAlignH.Left;
               dListView_Diagnostic.Columns[j].Width     = 60;
               if (j == 0)
               {
                  dListView_Diagnostic.Columns[j].Text      = "Error";
                  dListView_Diagnostic.Columns[j].CellType  = CellType.Text;
                  dListView_Diagnostic.Columns[j].TextAlign = TextAlignH.Right;
                  dListView_Diagnostic.Columns[j].Width     = 60;
               }
               if (j == 1)
               {
                  dListView_Diagnostic.Columns[j].Text     = "Description";
                  dListView_Diagnostic.Columns[j].CellType = CellType.Text;
                  dListView_Diagnostic.Columns[j].Width    = 200;
               }
               if (j == 2)
               {
                  dListView_Diagnostic.Columns[j].Text     = "Related IDNs";
                  dListView_Diagnostic.Columns[j].CellType = CellType.Text;
                  dListView_Diagnostic.Columns[j].Width    = 130;
               }
            }
            dListView_Diagnostic.InvalidateColumn();

            // Row j is bit j of the S12 word, filled from c2dText[j] and c2dNotes[j].
            for (int j = 0; j < 16; j++)
            {
               dListView_Diagnostic.Items.Add (new DataListViewItem());
               dListView_Diagnostic.Items[j].SubItems.Add ("");
               dListView_Diagnostic.Items[j].SubItems.Add ("");
               dListView_Diagnostic.Items[j].SubItems.Add ("");
               dListView_Diagnostic.Items[j].SubItems[1].Text = "";
               dListView_Diagnostic.Items[j].SubItems[1].Text = "  " + c2dText[j];
               dListView_Diagnostic.Items[j].SubItems[2].Text = "  " + c2dNotes[j];
            }

            dListView_Diagnostic.InvalidateColumn();
            // Marks the table ready so the GetC2D state may fill the bit column.
            isDataListReady = true;
        }


        void numTextBox_SoE_DrvOpTime_TextChanged (object sender, EventArgs e)
        {

        }



        //------------------------ToDo-----------------------------------------
        /// <summary>
        /// Cyclic forcing of certain actions
        /// </summary>
        public void ToDo()
        {
           // Called repeatedly by the host; a stopped view returns before the throttle counter is
           // touched.
           if (timerStopped == true)
              return;

           //-----dataListView0.ToDo is called with delay-----
           if (slowingCounter++ < 2)
              return;
           // Reached only when the counter was 2 before the increment. Resetting it to 0 means the
           // next two calls return (0 to 1, 1 to 2) and the third runs, so after Init's value of 1
           // the state machine runs on calls 2, 5, 8 and so on.
           slowingCounter = 0;

           //------not during Init state-----
           if (!sl.Connected || (sl.ALstate & tALStatus.AllStates) == tALStatus.Init ||
              (sl.ALstate & tALStatus.AllStates) == tALStatus.Bootstrap)
              return;

           // Reached only while the slave is connected and its AL state is neither Init nor
           // Bootstrap. SoE takes precedence when both mailbox flags are set, and any exception is
           // swallowed; a state that throws before assigning its successor is therefore run again
           // on the next pass.
           try
           {
              if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)
                 ToDo_SoE ();
              else if ((sl.mailProt & MailProt.COE) == MailProt.COE)
                 ToDo_CoE ();
           }
           catch { }
        }


        //------------------------ToDo via SoE---------------------------------
        private void ToDo_SoE ()
        {
           // Each call handles exactly one state and sets the next one. Most read states follow
           // the same pattern: take what GetSoEPar returns for the IDN on axis ch, show or store
           // it, call NewAskReq for the attribute and value of the same IDN, then move on whether
           // or not the read succeeded.
           switch (stDiagSoE)
           {
              case tStDiagSoE.GetS17List:                      //---S17 - IDNs of diag lists---
                 // The machine stays in this state on every run until the mailbox object exists,
                 // is not busy and reports its list ready; there is no timeout.
                 if (sl.mailSoE != null && !sl.mailSoE.getBusyFlag())
                    if (sl.mailSoE.IsListRdy())
                    {
                        stDiagSoE = tStDiagSoE.GetChanges;
                    }
                 break;

              case tStDiagSoE.GetChanges:                      //---------reset request flags--------
                 // Both combo selections are taken once per cycle here, so every request in the
                 // cycle uses the same axis and type.
                 ch = (byte)comboBox_SoE_Channel.SelectedIndex;
                 diagType = comboBox_SoE_DiagType.SelectedIndex;
                 stDiagSoE = tStDiagSoE.GetS390;
                 break;

              case tStDiagSoE.GetS390:                          //---S390 - Diagnostic number---
                 // A false return or a null parameter shows "-" and sends no new request for this
                 // cycle.
                 if (sl.mailSoE.GetSoEPar (390, ch, ref tPar))
                 {
                    if (tPar != null)
                    {
                       if (tPar.GetData() != null && tPar.GetData().Count > 0)
                       {
                          try
                          {
                             // The first data string is shown as it is given; a conversion error
                             // shows "-".
                             numTextBox_SoE_DiagNumber.Text = tPar.GetData()[0];
                          }
                          catch
                          {
                             numTextBox_SoE_DiagNumber.Text = "-";
                          }
                       }
                       else
                          numTextBox_SoE_DiagNumber.Text = "-";

                       sl.mailSoE.NewAskReq (390, ch, attrReq.Attribute | attrReq.Value, false);
                    }
                    else
                       numTextBox_SoE_DiagNumber.Text = "-";
                 }
                 else
                    numTextBox_SoE_DiagNumber.Text = "-";
                 stDiagSoE = tStDiagSoE.GetS435;
                 break;

              case tStDiagSoE.GetS435:                          //---S435 - Drive operation time---
                 // The value bytes are read as an unsigned 32-bit count of seconds from offset 0,
                 // in machine byte order, and shown through secToHMS, so 3725 is shown as "1H 2M
                 // 5S ". An empty data list leaves the previous text in place, but the request is
                 // still sent.
                 if (sl.mailSoE.GetSoEPar (435, ch, ref tPar))
                 {
                    if (tPar != null)
                    {
                       if (tPar.GetData() != null && tPar.GetData().Count > 0)
                       {
                          try
                          {
                             numTextBox_SoE_DrvOpTime.Text = secToHMS (BitConverter.ToUInt32 (tPar.GetDataByte (attrReq.Value), 0));
                          }
                          catch
                          {
                             numTextBox_SoE_DrvOpTime.Text = "-";
                          }
                       }
                       sl.mailSoE.NewAskReq (435, ch, attrReq.Attribute | attrReq.Value, false);
                    }
                    else
                       numTextBox_SoE_DrvOpTime.Text = "-";
                 }
                 else
                    numTextBox_SoE_DrvOpTime.Text = "-";
                 stDiagSoE = tStDiagSoE.GetS436;
                 break;

              case tStDiagSoE.GetS436:                          //---S436 - Power stage operation time---
                 // Same handling as S435, for the power stage operation time.
                 if (sl.mailSoE.GetSoEPar (436, ch, ref tPar))
                 {
                    if (tPar != null)
                    {
                       if (tPar.GetData() != null && tPar.GetData().Count > 0)
                       {
                          try
                          {
                             numTextBox_SoE_PwrOpTime.Text = secToHMS (BitConverter.ToUInt32 (tPar.GetDataByte (attrReq.Value), 0));
                          }
                          catch
                          {
                             numTextBox_SoE_PwrOpTime.Text = "-";
                          }
                       }
                       sl.mailSoE.NewAskReq (436, ch, attrReq.Attribute | attrReq.Value, false);
                    }
                    else
                       numTextBox_SoE_PwrOpTime.Text = "-";
                 }
                 else
                    numTextBox_SoE_PwrOpTime.Text = "-";

                 // Picks the list state for the selected type; a table is built only when none is
                 // ready, and a list is read only if the slave's parameter list contains its IDN,
                 // otherwise the cycle restarts at GetChanges.
                 switch ((diagTypeIndex) diagType)
                 {
                    case diagTypeIndex.S375:
                       // For this type no list is read; the table is emptied on every cycle.
                       dlistView_SoE_Create_Dummy ();
                       stDiagSoE = tStDiagSoE.GetChanges;
                       break;
                    case diagTypeIndex.P300:
                       // The P300 path reads two lists in turn, first the codes (GetP300), then
                       // the times (GetP301); the key checked here is the IDN that the GetP300
                       // state requests.
                       if (!isDataListReady)
                          dlistView_SoE_Create_ErrNumberHistory();
                       if (sl.mailSoE.GetParamList.ContainsKey (33068))
                          stDiagSoE = tStDiagSoE.GetP300;
                       else
                          stDiagSoE = tStDiagSoE.GetChanges;
                       break;
                    case diagTypeIndex.S374:
                       dlistView_SoE_Create_Dummy ();
                       stDiagSoE = tStDiagSoE.GetChanges;
                       break;
                    case diagTypeIndex.S11:
                       // Class 1 path: builds the 16-row table once and reads IDN 11 in the GetC1D
                       // state if the slave has it.
                       if (!isDataListReady)
                          dlistView_SoE_Create_Class1Diag ();
                       if (sl.mailSoE.GetParamList.ContainsKey (11))
                          stDiagSoE = tStDiagSoE.GetC1D;
                       else
                          stDiagSoE = tStDiagSoE.GetChanges;
                       break;
                    case diagTypeIndex.S12:
                       // Class 2 path: same as class 1, with IDN 12 and the GetC2D state.
                       if (!isDataListReady)
                          dlistView_SoE_Create_Class2Diag ();
                       if (sl.mailSoE.GetParamList.ContainsKey (12))
                          stDiagSoE = tStDiagSoE.GetC2D;
                       else
                          stDiagSoE = tStDiagSoE.GetChanges;
                       break;
                    default:
                       // The default branch covers S13 and any other index; like S375 and S374, it
                       // empties the table and reads nothing.
                       dlistView_SoE_Create_Dummy ();
                       stDiagSoE = tStDiagSoE.GetChanges;
                       break;
                 }
                 break;

              case tStDiagSoE.GetS375:                          //---S375 - Diagnostic history---
                 if (sl.mailSoE.GetSoEPar (375, ch, ref tPar))
                 {
                    if (tPar != null)
                    {
                       sl.mailSoE.NewAskReq (375, ch, attrReq.Attribute | attrReq.Value, false);
                    }
                 }
                 stDiagSoE = tStDiagSoE.GetChanges;
                 break;

              case tStDiagSoE.GetP300:                          //---P300 - Error number list---
                 // Stores the code texts and raw bytes for the following GetP301 state; an answer
                 // without data keeps the codes of the previous cycle.
                 if (sl.mailSoE.GetSoEPar (33068, ch, ref tPar))
                 {
                    if (tPar != null)
                    {
                       if (tPar.GetData() != null && tPar.GetData().Count > 0)
                       {
                          errCodeStr = tPar.GetData();
                          errCodeRaw = tPar.GetDataByte (attrReq.Value);
                       }

                       sl.mailSoE.NewAskReq (33068, ch, attrReq.Attribute | attrReq.Value, false);
                    }
                 }
                 // Moves to GetP301 even when the read failed, so the time list is requested on
                 // every cycle.
                 stDiagSoE = tStDiagSoE.GetP301;
                 break;

              case tStDiagSoE.GetP301:                          //---P301 - Error number history---
                 // Reads the error time list and writes it, together with the codes stored in the
                 // GetP300 state, into the table; this happens only while the table is ready, and
                 // fill errors are ignored.
                 if (sl.mailSoE.GetSoEPar (33069, ch, ref tPar))
                 {
                    if (tPar != null)
                    {
                       if (tPar.GetData() != null && tPar.GetData().Count > 0)
                       {
                          try
                          {
                             if (isDataListReady)
                                dlistView_SoE_Fill_ErrNumberHistory (tPar.GetDataByte (attrReq.Value), errCodeRaw, errCodeStr);
                          }
                          catch
                          {
                          }
                       }
                       sl.mailSoE.NewAskReq (33069, ch, attrReq.Attribute | attrReq.Value, false);
                    }
                 }
                 stDiagSoE = tStDiagSoE.GetChanges;
                 break;

              case tStDiagSoE.GetC1D:                           //---S11 - Class 1 Diagnostic---
                 // Passes the raw value bytes of the class 1 word to dlistView_SoE_Fill_C123D,
                 // only while the class 1 table is ready.
                 if (sl.mailSoE.GetSoEPar (11, ch, ref tPar))
                 {
                    if (tPar != null)
                    {
                       if (tPar.GetData() != null && tPar.GetData().Count > 0)
                       {
                          try
                          {
                             if (isDataListReady)
                                dlistView_SoE_Fill_C123D (tPar.GetDataByte (attrReq.Value));
                          }
                          catch
                          {
                          }
                       }
                       sl.mailSoE.NewAskReq (11, ch, attrReq.Attribute | attrReq.Value, false);
                    }
                 }
                 stDiagSoE = tStDiagSoE.GetChanges;
                 break;

              case tStDiagSoE.GetC2D:                           //---S12 - Class 2 Diagnostic---
                 // Same as the class 1 state, for the S12 word.
                 if (sl.mailSoE.GetSoEPar (12, ch, ref tPar))
                 {
                    if (tPar != null)
                    {
                       if (tPar.GetData() != null && tPar.GetData().Count > 0)
                       {
                          try
                          {
                             if (isDataListReady)
                                dlistView_SoE_Fill_C123D (tPar.GetDataByte (attrReq.Value));
                          }
                          catch
                          {
                          }
                       }
                       sl.mailSoE.NewAskReq (12, ch, attrReq.Attribute | attrReq.Value, false);
                    }
                 }
                 stDiagSoE = tStDiagSoE.GetChanges;
                 break;

              case tStDiagSoE.GetC3D:                           //---S13 - Class 3 Diagnostic---
                 if (sl.mailSoE.GetSoEPar (13, ch, ref tPar))
                 {
                    if (tPar != null)
                    {
                       if (tPar.GetData() != null && tPar.GetData().Count > 0)
                       {
                          try
                          {
                             if (isDataListReady)
                                dlistView_SoE_Fill_C123D (tPar.GetDataByte (attrReq.Value));
                          }
                          catch
                          {
                          }
                       }
                       sl.mailSoE.NewAskReq (13, ch, attrReq.Attribute | attrReq.Value, false);
                    }
                 }
                 stDiagSoE = tStDiagSoE.GetChanges;
                 break;

              case tStDiagSoE.GetS374:
                 stDiagSoE = tStDiagSoE.GetChanges;
                 break;
           }
        }


        //------------------------ToDo via CoE---------------------------------
        private void ToDo_CoE ()
        {
        }


        /// <summary>
        /// Gets diagnostic messages
        /// </summary>
        /// <param name="sl">Slave</param>
        /// <param name="code">Code to resolve</param>
        /// <returns>True if success</returns>
        public static bool getDiagnosticMessage (Slave sl, uint code)
        {
            return true;
        }


        /// <summary>
        /// Handles a new diagnostic type selection: a supported type empties the table and stores
        /// the index, so the next pass through the GetS436 state builds the matching layout; an
        /// unsupported type is undone.
        /// </summary>
        private void comboBox_SoE_DiagType_SelectedIndexChanged (object sender, EventArgs e)
        {
            try
            {
                // This event comes from the write-back below, not from the user; the flag is
                // cleared and nothing else happens.
                if (alreadyCalled)
                {
                    alreadyCalled = false;
                    return;
                }

                // A supported type is never written back, so isDataListReady is cleared and the
                // table emptied before the state machine can fill the old layout again.
                if (selectedSupported (comboBox_SoE_DiagType.SelectedIndex))
                {
                    isDataListReady = false;
                    dListView_Diagnostic.Items.Clear();
                    dListView_Diagnostic.Columns.Clear ();
                    dListView_Diagnostic.InvalidateAll ();
                    diagType = comboBox_SoE_DiagType.SelectedIndex;
                }
                else
                {
                    // The flag must be set before SelectedIndex is assigned, because the
                    // assignment raises this handler again.
                    alreadyCalled = true;
                    comboBox_SoE_DiagType.SelectedIndex = diagType;
                }
            }
            catch (Exception ex)
            {
                // Reports the exception as a communication failure tagged with code 0xC165.
                CMessages.SetMsgFromCSharp (CMessages.msgType.COMMFAIL, 9, 166,
                                            sl.physNum+1, 0, 0, 0, "Debug diagonstic: " + ex.Message + " (" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC165)");
            }
        }


        /// <summary>
        /// Converts time in seconds to Hours:Minutes:Seconds text format
        /// </summary>
        /// <param name="secTime">Time in seconds</param>
        /// <returns>Time in HMS format</returns>
        public static string secToHMS (uint secTime)
        {
            // Splits the seconds into days, hours, minutes and seconds; days appear only when
            // above zero, and each part ends with a space. For example, 90061 gives "1D 1H 1M 1S "
            // and 59 gives "0H 0M 59S ".
            TimeSpan timeInSec = TimeSpan.FromSeconds (secTime);
            string secToHMStext = "";
            if (timeInSec.Days > 0)
                secToHMStext = secToHMStext + timeInSec.Days.ToString() + "D ";
            secToHMStext = secToHMStext + timeInSec.Hours.ToString() + "H ";
            secToHMStext = secToHMStext + timeInSec.Minutes.ToString() + "M ";
            secToHMStext = secToHMStext + timeInSec.Seconds.ToString() + "S ";
            return secToHMStext;
        }


        private void DiagnosticView_Click (object sender, EventArgs e)
        {
        }



        //---------------Fill diagnostic list with class 1, 2 and 3 diag data---
        private void dlistView_SoE_Fill_C123D (byte[] diagData)
        {
            // Marks each of the 16 table rows with Err or 0 from one 16-bit class word; failures
            // are swallowed and leave the rows as they were.
            try
            {
                // Only an answer of exactly two bytes is used; any other length leaves the rows
                // unchanged.
                if (diagData != null && diagData.Length == 2)
                {
                    // The two bytes are read in machine byte order; row n gets Err when bit n is
                    // set, so bytes 0x05, 0x00 give the value 5, which marks rows 0 and 2 and sets
                    // every other row to 0.
                    ushort rawValue = BitConverter.ToUInt16 (diagData, 0);
                    for (int row = 0; row < 16; row++)
                    {
                        if ((rawValue & (1 << row)) > 0)
                           dListView_Diagnostic.Items[row].SubItems[0].Text = "Err";
                        else
                           dListView_Diagnostic.Items[row].SubItems[0].Text = "0";
                    }
                }
            }
            catch
            {
            }
        }


        //--------Fill diagnostic list with the error number history-----------
        private void dlistView_SoE_Fill_ErrNumberHistory (byte[] errTime, byte[] errCodeRaw, List<string> errCode)
        {
            // Writes one row per P300 entry: the time from the P301 bytes, the code text, and the
            // class and message text of the diagnostic message found for the code.
            try
            {
                if (errTime != null && errCode != null)
                {
                    tDiagMessage dMsg;
                    // The loop runs over the code list and stops at the last table row, so the
                    // time list is read only at the indexes the codes reach.
                    for (int realCount = 0; realCount < errCode.Count; realCount++)
                    {
                        if (realCount >= dListView_Diagnostic.Items.Count) break;
                        try
                        {
                            // The first four bytes of the time list are not read as entries, so
                            // entry i starts at byte 4+4i; entry 2 starts at byte 12. A too-short
                            // time list leaves that row's time cell unchanged.
                            dListView_Diagnostic.Items[realCount].SubItems[0].Text = secToHMS (BitConverter.ToUInt32 (errTime, 4 + 4*realCount));
                        }
                        catch { }

                        dListView_Diagnostic.Items[realCount].SubItems[1].Text = errCode[realCount];
                        // The code is decoded from the P300 bytes at the same offset as its time,
                        // so row i pairs code i with time i.
                        int curErrCode = BitConverter.ToInt32 (errCodeRaw, 4 + 4*realCount);

                        dMsg = null;
                        // The cache is consulted only when a message catalogue exists; a key whose
                        // value is null records a code that was already searched and not found, so
                        // the catalogue is searched at most once per code.
                        if (diagMessages != null)
                            if (storedDiagMessages != null && storedDiagMessages.ContainsKey (curErrCode))
                            {
                                if (storedDiagMessages[curErrCode] != null)
                                   dMsg = storedDiagMessages[curErrCode];
                            }
                            else
                            {
                                try
                                {
                                   // The search result is cached even when null, for the reason
                                   // given above; a failed search leaves the code uncached, so it
                                   // is searched again on the next fill.
                                   dMsg = DiagXMLReader.FindErrorMessage (diagMessages, curErrCode);
                                   if (dMsg != null)
                                      storedDiagMessages.Add (curErrCode, dMsg);
                                   else
                                      storedDiagMessages.Add (curErrCode, null); 
                                }
                                catch { }
                            }

                        // Rows whose code has no message keep whatever the Type and Message text
                        // cells held before.
                        if (dMsg != null)
                            dListView_Diagnostic.Items[realCount].SubItems[2].Text = dMsg.FlagDiagClass != null ? dMsg.FlagDiagClass : "";
                        if (dMsg != null)
                            dListView_Diagnostic.Items[realCount].SubItems[3].Text = dMsg.MessageText != null ? dMsg.MessageText.Text () : "";
                    }
                }
            }
            catch {}
        }


        /// <summary>
        /// Rebuilds the details box for the row just selected; only the P300 type has details, and
        /// the other types leave the box empty.
        /// </summary>
        private void dListView_Diagnostic_CurrentCellChanged (object sender, EventArgs e)
        {
            try
            {
                numTextBox_ErrorDetails.Text = "";
                switch ((diagTypeIndex) comboBox_SoE_DiagType.SelectedIndex)
                {
                    case diagTypeIndex.P300:                      // P300 - Error number history
                       // An exception here, for example from a row whose code cell is still empty,
                       // is swallowed and leaves the box empty.
                       fillDetails_P300 ();
                       break;
                    case diagTypeIndex.S375:                      // S375 - Diagnostic history
                       break;
                    case diagTypeIndex.S374:                      // S374 - Procedure Command error list
                       break;
                    case diagTypeIndex.S11:                       // S11 - C1D Class 1 Diagnostic
                       break;
                    case diagTypeIndex.S12:                       // S12 - C2D Class 2 Diagnostic
                       break;
                    case diagTypeIndex.S13:                       // S13 - C3D Class 3 Diagnostic
                       break;
                }
            }
            catch { }
        }


        /// <summary>
        /// Decides which combo entries may be selected: S375, S374 and S13 are refused, and every
        /// other index, including ones outside the enum, is accepted.
        /// </summary>
        bool selectedSupported (int selDiag)
        {
            switch ((diagTypeIndex) selDiag)
            {
               case diagTypeIndex.S375:                         // S375 - Diagnostic history is not fully supported
               case diagTypeIndex.S374:                         // S374 - Procedure Command error list is not supported
               case diagTypeIndex.S13:                          // S13 - C3D Class 3 Diagnostic is not supported
                  return false;
               default:
                  return true;
            }
        }


        /// <summary>
        /// Writes the cached message of the selected row's code into the details box, one titled
        /// section per field that is present; it does nothing unless P300 is selected, a row is
        /// current and the cache holds at least one entry.
        /// </summary>
        void fillDetails_P300 ()
        {
            if (comboBox_SoE_DiagType.SelectedIndex == 1 &&
                  dListView_Diagnostic.CurrentRowIndex > -1 &&
                    storedDiagMessages != null && storedDiagMessages.Count > 0)
            {
                // The code cell text is read as hexadecimal after dropping its first two
                // characters, so "0x1A2B" gives 6699; the same number is the cache key used when
                // the row was filled.
                int errCode = Convert.ToInt32 (dListView_Diagnostic.Items[dListView_Diagnostic.CurrentRowIndex].SubItems[1].Text.Substring (2), 16);

                // Codes cached as not found, or not cached at all, produce no details.
                if (storedDiagMessages.ContainsKey (errCode)  && storedDiagMessages[errCode] != null)
                {
                    // The code is shown in hexadecimal with at least four digits and in decimal,
                    // for example "Error code: 0x1A2B (6699)".
                    numTextBox_ErrorDetails.Text += "Error code: 0x" + errCode.ToString ("X4") + " (" + errCode.ToString() + ")";
                    numTextBox_ErrorDetails.Text += newLine;
                    // A flag value of -1 marks an absent field; this applies to the type, reset
                    // and reaction flags, which are resolved to text through DiagXMLReader.
                    if (storedDiagMessages[errCode].FlagDiagType != -1)
                    {
                        numTextBox_ErrorDetails.Text += "Error type:";
                        numTextBox_ErrorDetails.Text += " " + DiagXMLReader.FindDiagType (diagMessages, storedDiagMessages[errCode].FlagDiagType);
                        numTextBox_ErrorDetails.Text += newLine;
                        numTextBox_ErrorDetails.Text += newLine;
                    }
                    if (storedDiagMessages[errCode].MessageText != null)
                    {
                        numTextBox_ErrorDetails.Text += "Error message:";
                        numTextBox_ErrorDetails.Text += newLine + storedDiagMessages[errCode].MessageText.Text();
                        numTextBox_ErrorDetails.Text += newLine;
                        numTextBox_ErrorDetails.Text += newLine;
                    }
                    if (storedDiagMessages[errCode].Description != null)
                    {
                        numTextBox_ErrorDetails.Text += "Error description:";
                        numTextBox_ErrorDetails.Text += newLine + storedDiagMessages[errCode].Description.Text();
                        numTextBox_ErrorDetails.Text += newLine;
                        numTextBox_ErrorDetails.Text += newLine;
                    }
                    if (storedDiagMessages[errCode].FlagDiagReset != -1)
                    {
                        numTextBox_ErrorDetails.Text += "Error reset description:";
                        numTextBox_ErrorDetails.Text += newLine + DiagXMLReader.FindDiagReset (diagMessages, storedDiagMessages[errCode].FlagDiagReset);
                        numTextBox_ErrorDetails.Text += newLine;
                        numTextBox_ErrorDetails.Text += newLine;
                    }
                    if (storedDiagMessages[errCode].FlagDiagReaction != -1)
                    {
                        numTextBox_ErrorDetails.Text += "Error reaction:";
                        numTextBox_ErrorDetails.Text += newLine + DiagXMLReader.FindDiagReaction (diagMessages, storedDiagMessages[errCode].FlagDiagReaction);
                        numTextBox_ErrorDetails.Text += newLine;
                        numTextBox_ErrorDetails.Text += newLine;
                    }
                    if (storedDiagMessages[errCode].Info != null)
                    {
                        numTextBox_ErrorDetails.Text += "Error information:";
                        numTextBox_ErrorDetails.Text += newLine + storedDiagMessages[errCode].Info.Text();
                        numTextBox_ErrorDetails.Text += newLine;
                        numTextBox_ErrorDetails.Text += newLine;
                    }
                    if (storedDiagMessages[errCode].Hint != null)
                    {
                        numTextBox_ErrorDetails.Text += "Error hints:";
                        numTextBox_ErrorDetails.Text += newLine + storedDiagMessages[errCode].Hint.Text();
                        numTextBox_ErrorDetails.Text += newLine;
                        numTextBox_ErrorDetails.Text += newLine;
                    }
                    if (storedDiagMessages[errCode].URL != null)
                    {
                        numTextBox_ErrorDetails.Text += "Error related URL:";
                        numTextBox_ErrorDetails.Text += newLine + storedDiagMessages[errCode].URL.Text();
                        numTextBox_ErrorDetails.Text += newLine;
                        numTextBox_ErrorDetails.Text += newLine;                        
                    }
                    // Each cause and remedy pair is numbered from 1, for example "Problem1" and
                    // "Solution1", in the order the list holds them.
                    if (storedDiagMessages[errCode].CauseRemedy != null && storedDiagMessages[errCode].CauseRemedy.Count > 0)
                    {
                        int recCount = 1;
                        foreach (tCauseRemedy cR in storedDiagMessages[errCode].CauseRemedy)
                        {
                            numTextBox_ErrorDetails.Text += "Problem" + recCount + ": ";
                            numTextBox_ErrorDetails.Text += newLine + cR.Causes.Text();
                            numTextBox_ErrorDetails.Text += newLine + "Solution" + recCount + ": ";
                            numTextBox_ErrorDetails.Text += newLine + cR.Remendies.Text();
                            numTextBox_ErrorDetails.Text += newLine;
                            numTextBox_ErrorDetails.Text += newLine;
                            recCount++;
                        }
                    }
                }
            }
        }


        private void comboBox_SoE_Channel_SelectedIndexChanged (object sender, EventArgs e)
        {
        }

        private void DiagnosticView_Load (object sender, EventArgs e)
        {

        }


        //------------------------Dispose--------------------------------------
        protected override void Dispose (bool disposing)
        {
            // Releases the components container created by InitializeComponent before the base
            // control is disposed.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose (disposing);
        }


        //------------------------Designer layout------------------------------
        private void InitializeComponent ()
        {
            // Designer layout: an options panel at the top with the type and axis combo boxes and
            // the three value boxes, and below it a horizontal split with the table above the
            // details box.
            this.components = new System.ComponentModel.Container();
            this.velretorPanelSoE                = new VELRETORPanel (this.components);
            this.velretorLabel_SoE_DriveOpTime   = new VELRETORLabel();
            this.velretorLabel_SoE_DiagNumber    = new VELRETORLabel();
            this.velretorLabel_SoE_ActualChannel = new VELRETORLabel();
            this.velretorLabel_SoE_DiagType      = new VELRETORLabel();
            this.numTextBox_SoE_PwrOpTime   = new NumericTextBox();
            this.numTextBox_SoE_DrvOpTime   = new NumericTextBox();
            this.numTextBox_SoE_DiagNumber  = new NumericTextBox();
            this.comboBox_SoE_Channel       = new ComboBox();
            this.comboBox_SoE_DiagType      = new ComboBox();
            this.velretorLabel_SoE_PowerOpTime   = new VELRETORLabel();
            this.numTextBox_ErrorDetails    = new NumericTextBox();
            this.dListView_Diagnostic       = new DataListView();
            this.splitContainer1            = new SplitContainer();
            // Layout is suspended for the panel, the split container and its panels while the
            // children are set up, and resumed at the end.
            this.velretorPanelSoE.SuspendLayout();
            ((ISupportInitialize) this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            //
            // velretorPanelSoE
            //
            this.velretorPanelSoE.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.velretorPanelSoE.BorderColor = SystemColors.GrayText;
            this.velretorPanelSoE.BorderStyle = VELRETORPanel.tBorderStyle.FixedSingle;
            this.velretorPanelSoE.Controls.Add (this.velretorLabel_SoE_DriveOpTime);
            this.velretorPanelSoE.Controls.Add (this.velretorLabel_SoE_DiagNumber);
            this.velretorPanelSoE.Controls.Add (this.velretorLabel_SoE_ActualChannel);
            this.velretorPanelSoE.Controls.Add (this.velretorLabel_SoE_DiagType);
            this.velretorPanelSoE.Controls.Add (this.numTextBox_SoE_PwrOpTime);
            this.velretorPanelSoE.Controls.Add (this.numTextBox_SoE_DrvOpTime);
            this.velretorPanelSoE.Controls.Add (this.numTextBox_SoE_DiagNumber);
            this.velretorPanelSoE.Controls.Add (this.comboBox_SoE_Channel);
            this.velretorPanelSoE.Controls.Add (this.comboBox_SoE_DiagType);
            this.velretorPanelSoE.Controls.Add (this.velretorLabel_SoE_PowerOpTime);
            this.velretorPanelSoE.Location = new Point (2, 7);
            this.velretorPanelSoE.Name = "velretorPanelSoE";
            this.velretorPanelSoE.Size = new Size (653, 112);
            this.velretorPanelSoE.TabIndex = 11;
            //
            // velretorLabel_SoE_DriveOpTime
            //
            this.velretorLabel_SoE_DriveOpTime.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_SoE_DriveOpTime.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_SoE_DriveOpTime.Location = new Point (294, 43);
            this.velretorLabel_SoE_DriveOpTime.MultiLine = false;
            this.velretorLabel_SoE_DriveOpTime.Name = "velretorLabel_SoE_DriveOpTime";
            this.velretorLabel_SoE_DriveOpTime.ScrollEnable = false;
            this.velretorLabel_SoE_DriveOpTime.Size = new Size (213, 23);
            this.velretorLabel_SoE_DriveOpTime.TabIndex = 8;
            this.velretorLabel_SoE_DriveOpTime.Text = "Drive operation time (S435):";
            this.velretorLabel_SoE_DriveOpTime.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_SoE_DriveOpTime.TextImage = null;
            this.velretorLabel_SoE_DriveOpTime.TextMarquee = false;
            this.velretorLabel_SoE_DriveOpTime.VisibleAllText = true;
            //
            // velretorLabel_SoE_DiagNumber
            //
            this.velretorLabel_SoE_DiagNumber.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_SoE_DiagNumber.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_SoE_DiagNumber.Location = new Point (8, 76);
            this.velretorLabel_SoE_DiagNumber.MultiLine = false;
            this.velretorLabel_SoE_DiagNumber.Name = "velretorLabel_SoE_DiagNumber";
            this.velretorLabel_SoE_DiagNumber.ScrollEnable = false;
            this.velretorLabel_SoE_DiagNumber.Size = new Size (164, 23);
            this.velretorLabel_SoE_DiagNumber.TabIndex = 7;
            this.velretorLabel_SoE_DiagNumber.Text = "Diagnostic number (S390):";
            this.velretorLabel_SoE_DiagNumber.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_SoE_DiagNumber.TextImage = null;
            this.velretorLabel_SoE_DiagNumber.TextMarquee = false;
            this.velretorLabel_SoE_DiagNumber.VisibleAllText = true;
            //
            // velretorLabel_SoE_ActualChannel
            //
            this.velretorLabel_SoE_ActualChannel.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_SoE_ActualChannel.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_SoE_ActualChannel.Location = new Point (8, 44);
            this.velretorLabel_SoE_ActualChannel.MultiLine = false;
            this.velretorLabel_SoE_ActualChannel.Name = "velretorLabel_SoE_ActualChannel";
            this.velretorLabel_SoE_ActualChannel.ScrollEnable = false;
            this.velretorLabel_SoE_ActualChannel.Size = new Size (159, 23);
            this.velretorLabel_SoE_ActualChannel.TabIndex = 6;
            this.velretorLabel_SoE_ActualChannel.Text = "Selected SoE axis:";
            this.velretorLabel_SoE_ActualChannel.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_SoE_ActualChannel.TextImage = null;
            this.velretorLabel_SoE_ActualChannel.TextMarquee = false;
            this.velretorLabel_SoE_ActualChannel.VisibleAllText = true;
            //
            // velretorLabel_SoE_DiagType
            //
            this.velretorLabel_SoE_DiagType.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_SoE_DiagType.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_SoE_DiagType.Location = new Point (8, 10);
            this.velretorLabel_SoE_DiagType.MultiLine = false;
            this.velretorLabel_SoE_DiagType.Name = "velretorLabel_SoE_DiagType";
            this.velretorLabel_SoE_DiagType.ScrollEnable = false;
            this.velretorLabel_SoE_DiagType.Size = new Size (117, 23);
            this.velretorLabel_SoE_DiagType.TabIndex = 5;
            this.velretorLabel_SoE_DiagType.Text = "Diagnostic Type:";
            this.velretorLabel_SoE_DiagType.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_SoE_DiagType.TextImage = null;
            this.velretorLabel_SoE_DiagType.TextMarquee = false;
            this.velretorLabel_SoE_DiagType.VisibleAllText = true;
            //
            // numTextBox_SoE_PwrOpTime
            //
            this.numTextBox_SoE_PwrOpTime.AllEnabled = false;
            this.numTextBox_SoE_PwrOpTime.Location = new Point (513, 77);
            this.numTextBox_SoE_PwrOpTime.Name = "numTextBox_SoE_PwrOpTime";
            this.numTextBox_SoE_PwrOpTime.Size = new Size (115, 20);
            this.numTextBox_SoE_PwrOpTime.TabIndex = 4;
            this.numTextBox_SoE_PwrOpTime.VisibleDecimal = true;
            this.numTextBox_SoE_PwrOpTime.VisibleHashMark = false;
            this.numTextBox_SoE_PwrOpTime.VisibleIncrement = false;
            this.numTextBox_SoE_PwrOpTime.VisibleNegative = true;
            //
            // numTextBox_SoE_DrvOpTime
            //
            this.numTextBox_SoE_DrvOpTime.AllEnabled = false;
            this.numTextBox_SoE_DrvOpTime.Location = new Point (513, 44);
            this.numTextBox_SoE_DrvOpTime.Name = "numTextBox_SoE_DrvOpTime";
            this.numTextBox_SoE_DrvOpTime.Size = new Size (115, 20);
            this.numTextBox_SoE_DrvOpTime.TabIndex = 3;
            this.numTextBox_SoE_DrvOpTime.VisibleDecimal = true;
            this.numTextBox_SoE_DrvOpTime.VisibleHashMark = false;
            this.numTextBox_SoE_DrvOpTime.VisibleIncrement = false;
            this.numTextBox_SoE_DrvOpTime.VisibleNegative = true;
            //
            // numTextBox_SoE_DiagNumber
            //
            this.numTextBox_SoE_DiagNumber.AllEnabled = false;
            this.numTextBox_SoE_DiagNumber.Location = new Point (173, 77);
            this.numTextBox_SoE_DiagNumber.Name = "numTextBox_SoE_DiagNumber";
            this.numTextBox_SoE_DiagNumber.Size = new Size (115, 20);
            this.numTextBox_SoE_DiagNumber.TabIndex = 2;
            this.numTextBox_SoE_DiagNumber.VisibleDecimal = true;
            this.numTextBox_SoE_DiagNumber.VisibleHashMark = false;
            this.numTextBox_SoE_DiagNumber.VisibleIncrement = false;
            this.numTextBox_SoE_DiagNumber.VisibleNegative = true;
            //
            // comboBox_SoE_Channel
            //
            this.comboBox_SoE_Channel.Location = new Point (173, 44);
            this.comboBox_SoE_Channel.Name = "comboBox_SoE_Channel";
            this.comboBox_SoE_Channel.Size = new Size (115, 21);
            this.comboBox_SoE_Channel.TabIndex = 1;
            // The axis handler has no body; a new axis is taken up in the GetChanges state of the
            // polling cycle.
            this.comboBox_SoE_Channel.SelectedIndexChanged += new EventHandler (this.comboBox_SoE_Channel_SelectedIndexChanged);
            //
            // comboBox_SoE_DiagType
            //
            this.comboBox_SoE_DiagType.Location = new Point (173, 10);
            this.comboBox_SoE_DiagType.Name = "comboBox_SoE_DiagType";
            this.comboBox_SoE_DiagType.Size = new Size (455, 21);
            this.comboBox_SoE_DiagType.TabIndex = 0;
            // This is the handler that accepts or reverts a new diagnostic type.
            this.comboBox_SoE_DiagType.SelectedIndexChanged += new EventHandler (this.comboBox_SoE_DiagType_SelectedIndexChanged);
            //
            // velretorLabel_SoE_PowerOpTime
            //
            this.velretorLabel_SoE_PowerOpTime.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_SoE_PowerOpTime.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_SoE_PowerOpTime.Location = new Point (294, 76);
            this.velretorLabel_SoE_PowerOpTime.MultiLine = false;
            this.velretorLabel_SoE_PowerOpTime.Name = "velretorLabel_SoE_PowerOpTime";
            this.velretorLabel_SoE_PowerOpTime.ScrollEnable = false;
            this.velretorLabel_SoE_PowerOpTime.Size = new Size (219, 23);
            this.velretorLabel_SoE_PowerOpTime.TabIndex = 9;
            this.velretorLabel_SoE_PowerOpTime.Text = "Power stage operation time (S436):";
            this.velretorLabel_SoE_PowerOpTime.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_SoE_PowerOpTime.TextImage = null;
            this.velretorLabel_SoE_PowerOpTime.TextMarquee = false;
            this.velretorLabel_SoE_PowerOpTime.VisibleAllText = true;
            //
            // numTextBox_ErrorDetails
            //
            this.numTextBox_ErrorDetails.AllEnabled = true;
            this.numTextBox_ErrorDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.numTextBox_ErrorDetails.Location = new Point (0, 0);
            this.numTextBox_ErrorDetails.Multiline = true;
            this.numTextBox_ErrorDetails.Name = "numTextBox_ErrorDetails";
            this.numTextBox_ErrorDetails.ReadOnly = true;
            this.numTextBox_ErrorDetails.ScrollBars = ScrollBars.Vertical;
            this.numTextBox_ErrorDetails.Size = new Size (652, 99);
            this.numTextBox_ErrorDetails.TabIndex = 10;
            this.numTextBox_ErrorDetails.VisibleDecimal = true;
            this.numTextBox_ErrorDetails.VisibleHashMark = false;
            this.numTextBox_ErrorDetails.VisibleIncrement = false;
            this.numTextBox_ErrorDetails.VisibleNegative = true;
            //
            // dListView_Diagnostic
            //
            this.dListView_Diagnostic.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dListView_Diagnostic.BackColor = SystemColors.Window;
            this.dListView_Diagnostic.BackColorAlternating = SystemColors.ControlLight;
            this.dListView_Diagnostic.BackgroundColor = SystemColors.AppWorkspace;
            this.dListView_Diagnostic.CaptionBackColor = SystemColors.ActiveCaption;
            this.dListView_Diagnostic.CaptionForeColor = SystemColors.ActiveCaptionText;
            this.dListView_Diagnostic.CaptionText = "";
            this.dListView_Diagnostic.CaptionTextUnit = "";
            // The constructor overrides this after InitializeComponent and hides the caption; it
            // also turns on full-row selection.
            this.dListView_Diagnostic.CaptionVisible = true;
            this.dListView_Diagnostic.CurrentRowIndex = -1;
            this.dListView_Diagnostic.DataSource = null;
            this.dListView_Diagnostic.DataSourceIDIndexToFixText = 0;
            this.dListView_Diagnostic.EnableRowGoto = false;
            this.dListView_Diagnostic.EnterToNext = true;
            this.dListView_Diagnostic.Location = new Point (0, 0);
            this.dListView_Diagnostic.Name = "dListView_Diagnostic";
            this.dListView_Diagnostic.ReadOnly = false;
            this.dListView_Diagnostic.RowGotoText = "";
            this.dListView_Diagnostic.RowHeadersCommon = 0;
            this.dListView_Diagnostic.RowHeadersText = "";
            this.dListView_Diagnostic.RowHeadersTextMax = "";
            this.dListView_Diagnostic.RowHeadersVisible = true;
            this.dListView_Diagnostic.SearchNextNoLabel = false;
            this.dListView_Diagnostic.SelectFullRow = false;
            this.dListView_Diagnostic.Size = new Size (648, 257);
            this.dListView_Diagnostic.TabIndex = 1;
            // A row change in the table rebuilds the details box.
            this.dListView_Diagnostic.CurrentCellChanged += new EventHandler (this.dListView_Diagnostic_CurrentCellChanged);
            //
            // splitContainer1
            //
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.Location = new Point (4, 125);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add (this.dListView_Diagnostic);
            this.splitContainer1.Panel2.Controls.Add (this.numTextBox_ErrorDetails);
            this.splitContainer1.Size = new Size (653, 366);
            // The table gets the upper 257 pixels of the split, and the details box gets the rest
            // below the 10-pixel splitter.
            this.splitContainer1.SplitterDistance = 257;
            this.splitContainer1.SplitterWidth = 10;
            this.splitContainer1.TabIndex = 12;
            //
            // DiagnosticView
            //
            this.AutoScaleDimensions = new SizeF (96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add (this.splitContainer1);
            this.Controls.Add (this.velretorPanelSoE);
            this.Name = "DiagnosticView";
            this.Size = new Size (660, 494);
            this.Load += new EventHandler (this.DiagnosticView_Load);
            this.Click += new EventHandler (this.DiagnosticView_Click);
            this.velretorPanelSoE.ResumeLayout (false);
            this.velretorPanelSoE.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout (false);
            this.splitContainer1.Panel2.ResumeLayout (false);
            this.splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize) this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout (false);
            this.ResumeLayout (false);
        }
    }
}
