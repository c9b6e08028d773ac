using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CalraDor;
using AlnoTo;
using AlnoTo.Direct.EtherCAT;
using static AlnoTo.Direct.EtherCAT.MailBox;
using AlnoTo.EtherCAT;
using MailBox = AlnoTo.EtherCAT.MailBox;
using TelmeDor;
using MiriRel;

namespace JALDERIO
{
    /// <summary>
    /// Startup user control.
    /// </summary>
    public class StartupView : UserControl
    {
        /// <summary>
        /// Flags to determine the row state.
        /// </summary>
        [Flags]
        public enum StartupViewRowInfo
        {
            /// <summary>
            /// Startup request flag.
            /// </summary>
            StUpReq = 0b0000_0001,
            /// <summary>
            /// Startup response flag.
            /// </summary>
            StUpRes = 0b0000_0010,
            /// <summary>
            /// Attribute reading flag.
            /// </summary>
            Attr = 0b0000_0100,
            /// <summary>
            /// Name reading flag.
            /// </summary>
            Name = 0b0000_1000,

            Ready = StUpReq | StUpRes | Attr | Name,
        }
        /// <summary>
        /// Columns in the startup list view.
        /// </summary>
        private enum Col { Fix=0, Mbx, Idx, Chn, Name, Data, Tran, Size, Comm }
        /// <summary>
        /// Startup writing modes.
        /// </summary>
        private enum StartupValueSource { Actual, Default, Zeros };
        /// <summary>
        /// State machine states.
        /// </summary>
        private enum stStChk
        {
            Idle,
            /// <summary>
            /// First step of a check. It remembers the SoE drive channel that is active now, so
            /// Error, Success and Cancel can switch back to it.
            /// </summary>
            SaveChannel,
            /// <summary>
            /// Waits until the channel's SoE IDN list is ready, then asks for the attributes of
            /// S-0-0018 and S-0-0019, whichever of them exist.
            /// </summary>
            GetS17,
            GetS18AttrResp,
            GetS18ValResp,
            GetS19AttrResp,
            GetS19ValResp,
            /// <summary>
            /// Sends one list-index request per IDN of the channel; reqForListIndexCallBack sorts
            /// the answers into the missing, multiple and invalid lists.
            /// </summary>
            StListReq,
            /// <summary>
            /// Pure wait state. Only reqForListIndexCallBack moves it on, to StListResp or to
            /// Error.
            /// </summary>
            StListIdle,
            /// <summary>
            /// Reached once every list-index answer has been counted. It decides whether names must
            /// be fetched for missing IDNs before the dialog opens.
            /// </summary>
            StListResp,
            /// <summary>
            /// Name request and its completion wait. They serve only the checker dialog's display
            /// of missing IDNs.
            /// </summary>
            GetNameReq,
            GetNameResp,
            /// <summary>
            /// Opens the StartupChecker dialog and turns its result into the next state: write
            /// entries, retry on another channel, or stop.
            /// </summary>
            ShowWindow,

            /// <summary>
            /// Optional step that asks the slave to delete the checked channel's startup entries
            /// before they are written again.
            /// </summary>
            DelStartupCh,
            /// <summary>
            /// The attribute and then the value of every IDN in listMissingIDNs are read before any
            /// startup entry is written.
            /// </summary>
            GetAttrReq,
            GetAttrResp,

            GetValueReq,
            GetValueResp,
            /// <summary>
            /// Entered only when the chosen value source is StartupValueSource.Default.
            /// </summary>
            GetDefValReq,
            GetDefValResp,

            /// <summary>
            /// Writes one new startup entry per missing IDN. reqNewAlwaysCallBack counts the
            /// answers and moves SendValResp on to Success.
            /// </summary>
            SendValReq,
            SendValResp,

            /// <summary>
            /// Terminal states. Both restore the channel, show a message box, rebuild the list and
            /// return false.
            /// </summary>
            Error,
            Success
        }

        /// <summary>
        /// Member of the actual slave instance.
        /// </summary>
        private Slave actualSlave;
        /// <summary>
        /// Menu enabler.
        /// </summary>
        private MailBoxWin.ecatMenuHandlerDlg enaEcatMenu;
        /// <summary>
        /// Menu disabler.
        /// </summary>
        private MailBoxWin.ecatMenuHandlerDlg disEcatMenu;
        /// <summary>
        /// List of the startup commands.
        /// </summary>
        private List<MBDataHeader> listHeaders = new List<MBDataHeader>();
        /// <summary>
        /// Data of the list of the startup commands.
        /// </summary>
        private List<byte[]> listDatas = new List<byte[]>();
        /// <summary>
        /// Header of the startup command.
        /// </summary>
        private MBDataHeader gHead;
        /// <summary>
        /// CoE dictionary entry.
        /// </summary>
        private tCoEEntry tEntry;
        /// <summary>
        /// CoE syntax information.
        /// </summary>
        private InfoState infSt;
        /// <summary>
        /// SoE access state.
        /// </summary>
        private commStat temporaryAccessState;
        /// <summary>
        /// Temporary string.
        /// </summary>
        private string tempString;
        /// <summary>
        /// Temporary value.
        /// </summary>
        private int tempInt;
        /// <summary>
        /// List of the CoE values.
        /// </summary>
        private List<string> valueTextList;
        /// <summary>
        /// List of the slaves.
        /// </summary>
        private List<Slave> slaveList;
        /// <summary>
        /// Supporting CoE.
        /// </summary>
        private bool supportCoE;
        /// <summary>
        /// Supporting SoE.
        /// </summary>
        private bool supportSoE;
        /// <summary>
        /// Stop timer.
        /// </summary>
        private bool stopTimer = false;
        /// <summary>
        /// List is ready.
        /// </summary>
        private bool dListViewStartupRdy = false;
        /// <summary>
        /// Warning dialog enabler.
        /// </summary>
        private bool dataFormatWarning = true;
        /// <summary>
        /// Ignore errors in all operations.
        /// </summary>
        private bool ignoreAll = true;
        /// <summary>
        /// Check operation is running.
        /// </summary>
        private bool checkInProgress = false;
        /// <summary>
        /// Actual PIC number.
        /// </summary>
        private ushort startUpNum = 0;
        /// <summary>
        /// State number of the internal state machine.
        /// </summary>
        private stStChk stStartupCheck;

        /// <summary>
        /// Values for check operations.
        /// </summary>
        private tSoEParam gParS18 = null;
        /// <summary>
        /// Values for check operations.
        /// </summary>
        private tSoEParam gParS19 = null;
        /// <summary>
        /// Values for check operations.
        /// </summary>
        private tSoEParam gPar = null;
        /// <summary>
        /// List of the IDN's in the PIC list.
        /// </summary>
        private List<ushort> listS18 = null;
        /// <summary>
        /// List of the IDN's in the PIC List.
        /// </summary>
        private List<ushort> listS19 = null;
        /// <summary>
        /// List od the required IDN's.
        /// </summary>
        private List<ushort> listS18S19Req = null;
        /// <summary>
        /// List of the missing IDN's.
        /// </summary>
        private List<ushort> listMissingIDNs = null;
        /// <summary>
        /// List of the multiple IDN's.
        /// </summary>
        private List<ushort> listMultipleIDNs = null;
        /// <summary>
        /// List of the invalid IDN's.
        /// </summary>
        private List<ushort> listInvalidTransition = null;
        /// <summary>
        /// List of the all IDN's.
        /// </summary>
        private List<ushort> listAllIDNs = null;
        /// <summary>
        /// Error string.
        /// </summary>
        private string errStr;
        /// <summary>
        /// Sent callback count.
        /// </summary>
        private int sentCallCount = 0;
        /// <summary>
        /// Actual callback counter.
        /// </summary>
        private int actCallCounter = 0;
        /// <summary>
        /// Waiting time coutner.
        /// </summary>
        private int timeOutCounter = 0;
        /// <summary>
        /// Callback error occured.
        /// </summary>
        private bool callbackError = false;
        /// <summary>
        /// Number og the checked channel.
        /// </summary>
        private byte checkChannelNo = 0;
        /// <summary>
        /// Stored channel.
        /// </summary>
        private byte saveChannelNo = 0;
        /// <summary>
        /// Parent form.
        /// </summary>
        private VELRETORFormPanelBase parentForm = null;

        /// <summary>
        /// Parameter for startup checker.
        /// </summary>
        private int parDelChannel = 0;
        /// <summary>
        /// Parameter for startup checker.
        /// </summary>
        private int parSourceChannel = 0;
        /// <summary>
        /// Parameter for startup checker.
        /// </summary>
        private int parSourceValue = 0;
        /// <summary>
        /// Parameter for startup checker.
        /// </summary>
        private bool parDelStartup = true;
        /// <summary>
        /// Parameter for startup checker.
        /// </summary>
        private bool skipS15S16S24 = true;

        /// <summary>
        /// Startup checker dialog.
        /// </summary>
        private ECAT.StartupChecker startUpChecker;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Each item's Tag holds StartupViewRowInfo flags, and item i describes the same entry as
        /// listHeaders[i] and listDatas[i]; the nine subitems follow the order of the Col enum.
        /// </summary>
        private DataListView dListViewStartup;
        private VELRETORButton nctButton_Up;
        private VELRETORButton nctButton_Down;
        private VELRETORButton nctButton_Advanced;
        private VELRETORButton nctButton_AddInitCmd;
        private VELRETORButton nctButton_DelInitCmd;
        /// <summary>
        /// Kept hidden and disabled by the constructor.
        /// </summary>
        private VELRETORLabel nctLabel_Teszt;
        private VELRETORButton nctButton_ListOperations;

        /// <summary>
        /// Creates a new instance of StartupView class.
        /// </summary>
        public StartupView()
        {
            // Must run before dListViewStartup_Columns and SetMyFormStyle, because both use the
            // controls it creates.
            InitializeComponent();
            // DataListView columns filling.
            dListViewStartup_Columns();

            // Initialize form according to language file.
            nctButton_Advanced.Enabled = true;
            nctButton_Advanced.Text = "Advanced";
            nctButton_AddInitCmd.Text = CommonText.MenuNew;
            nctButton_DelInitCmd.Text = ZentaDex_Resource.DEL;
            nctButton_ListOperations.Text = ZentaDex_Resource.STARTUP_LISTOPERATIONS; // List Operations

            // The test label stays hidden and disabled at run time.
            nctLabel_Teszt.Enabled = false;
            nctLabel_Teszt.Visible = false;

            // Colors are applied last, after the list view's columns exist.
            SetMyFormStyle();
        }
        /// <summary>
        /// Initialize controls.
        /// </summary>
        /// <param name="sl">A EtherCAT slave.</param>
        /// <param name="slList">List of the slaves.</param>
        public void Init(Slave sl, List<Slave> slList)
        {
            dListViewStartupRdy = false;
            stopTimer = true;
            // Any running startup check is dropped. stStartupCheck itself is not reset here; the
            // next List Operations run sets it to SaveChannel again.
            checkInProgress = false;

            slaveList = slList;
            actualSlave = sl;
            if (actualSlave != null)
            {
                listHeaders.Clear();
                listDatas.Clear();
                // The slave's mailbox protocol bitmask decides which protocol the list is shown
                // for.
                supportCoE = (sl.mailProt & MailProt.COE) == MailProt.COE;
                supportSoE = (sl.mailProt & MailProt.SOE) == MailProt.SOE;

                if (supportCoE ^ supportSoE)
                {
                    // only one of them supporting
                    createDListViewRows();
                    // Resumed only after createDListViewRows has built the rows and set
                    // dListViewStartupRdy.
                    stopTimer = false;
                }
                else
                {
                    // none of them
                }
            }
        }
        /// <summary>
        /// Sets the colors of the controls.
        /// </summary>
        public void SetMyFormStyle()
        {
            // Layout is suspended while the list view and the six buttons get their colors from
            // the shared Display palette, and resumed at the end.
            this.SuspendLayout();
            this.ForeColor = this.ForeColor;
            this.BackColor = this.BackColor;
            dListViewStartup.SetColors(
                Display.ColorActiveCaptionText,
                Display.ColorActiveCaption,
                Display.ColorInactiveBack,
                Display.ColorActiveText,
                Display.ColorActiveBack,
                Display.ColorAlternateBack,
                Display.ColorActiveForm,
                Display.ColorActiveCaptionText,
                Display.ColorActiveCaption,
                Display.ColorActiveBorder,
                Display.ColorHeaderBorder,
                Display.ColorHeaderText,
                Display.ColorHeaderBack,
                Display.ColorAltHeaderBack);
            // All six buttons get the same four Display colors in the same order.
            nctButton_DelInitCmd.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_AddInitCmd.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_Up.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_Down.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_Advanced.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_ListOperations.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.ResumeLayout();
        }
        /// <summary>
        /// Sets the parent form.
        /// </summary>
        /// <param name="iParentForm">The parent form.</param>
        public void SetParentForm(VELRETORFormPanelBase iParentForm)
        {
            // Used only to center the StartupChecker dialog in the ShowWindow state. With null,
            // the dialog keeps its default location.
            parentForm = iParentForm;
        }

        /// <summary>
        /// Periodic processing of the startup list.
        /// </summary>
        public void ToDo()
        {
            // The outer try swallows every exception, so one failing call does not stop later
            // calls. Errors while filling rows are reported by the inner catch instead.
            try
            {
                // Set during edits, dialogs and message boxes, and whenever Init found no single
                // supported protocol.
                if (stopTimer)
                {
                    return; // nincs startup kezelés
                }
                // False while createDListViewRows rebuilds the rows, so no request goes out for an
                // index that is being recreated.
                if (!dListViewStartupRdy)
                {
                    return; // nincs még inicializálva
                }
                // While the CoE dictionary is being read, all row work waits, because the data
                // format and name lookups depend on that dictionary.
                if (actualSlave.mailCoE != null)
                {
                    if (actualSlave.mailCoE.DicionaryInProcress)
                    {
                        return;
                    }
                }
                // A busy SoE interface blocks the whole call, including the startup check state
                // machine below.
                if (actualSlave.mailSoE != null)
                {
                    if (actualSlave.mailSoE.getBusyFlag())
                    {
                        return; // az soe interface még dolgozik, ezért ne csináljunk semmit
                    }
                }
                // startup list checker
                if (checkInProgress)
                {
                    // During a check, one state machine step runs per call and row filling is
                    // skipped. The false result of Idle, Error or Success ends the check.
                    checkInProgress = stateMachineStartupChecker();
                    return;
                }
                // filling of the dlistview
                bool refreshRow = false;
                // refreshRow is set when a request was sent or a response filled in, so the
                // scrollbar is redrawn once at the end of the call.
                try
                {
                    // Only rows on screen are processed, from VisibleItemsMin up to but not
                    // including VisibleItemsMax. Rows scrolled into view are loaded on later
                    // calls.
                    for (int i = dListViewStartup.VisibleItemsMin; i < dListViewStartup.VisibleItemsMax; i++)
                    {
                        // Stops when the visible range reaches past the existing rows. Example: 5
                        // rows and a range ending at 12 stop at i = 5.
                        if (dListViewStartup.Items.Count <= i) break;
                        // The Tag holds the boxed row flags. A row starts at 0 and gains one flag
                        // per finished step.
                        StartupViewRowInfo rowInfo = (StartupViewRowInfo)(dListViewStartup.Items[i].Tag);
                        if (rowInfo != StartupViewRowInfo.Ready)
                        {
                            // Step 1: ask the slave for entry i once. The flag is set only when
                            // AskReq accepted the request, so a refused request is retried on the
                            // next call.
                            if ((rowInfo & StartupViewRowInfo.StUpReq) != StartupViewRowInfo.StUpReq)
                            {
                                if (SendStartUpMBRequest(i))
                                {
                                    refreshRow = true;
                                    rowInfo |= StartupViewRowInfo.StUpReq;
                                    dListViewStartup.Items[i].Tag = rowInfo;
                                }
                            }
                            // Step 2: the response counts as arrived once MBStartUpCallBack has
                            // stored non-null data for this row. If the callback has already run,
                            // this can happen in the same call as step 1.
                            if ((rowInfo & StartupViewRowInfo.StUpRes) != StartupViewRowInfo.StUpRes)
                            {
                                // Once the stored response is in the cells, the row gets StUpRes,
                                // and any stale SoE error state on its parameter is cleared so
                                // that steps 3 and 4 can request it again.
                                if (FilldListViewStartup_InitCmd(i))
                                {
                                    refreshRow = true;
                                    rowInfo |= StartupViewRowInfo.StUpRes;
                                    dListViewStartup.Items[i].Tag = rowInfo;
                                    // old error state erase
                                    eraseParamErrorState(i);
                                }
                            }
                            // Steps 3 and 4 need the header from the response, because they look
                            // up the parameter by its mail type, index and subindex.
                            if ((rowInfo & StartupViewRowInfo.StUpRes) == StartupViewRowInfo.StUpRes)
                            {
                                // data format reading
                                if ((rowInfo & StartupViewRowInfo.Attr) != StartupViewRowInfo.Attr)
                                {
                                    // When the slave is offline, the step is marked done even
                                    // without a result, so the row can reach Ready and stops being
                                    // polled.
                                    if (FilldListViewStartup_DataFormat(i) || !actualSlave.Connected)
                                    {
                                        rowInfo |= StartupViewRowInfo.Attr;
                                        dListViewStartup.Items[i].Tag = rowInfo;
                                    }
                                }
                                // parameter name reading
                                if ((rowInfo & StartupViewRowInfo.Name) != StartupViewRowInfo.Name)
                                {
                                    // Same offline rule as the data format step.
                                    if (FilldListViewStartup_Name(i) || !actualSlave.Connected)
                                    {
                                        rowInfo |= StartupViewRowInfo.Name;
                                        dListViewStartup.Items[i].Tag = rowInfo;
                                    }
                                }
                            }
                        }
                    } // for
                }
                catch
                {
                    stopTimer = MessageHalt("General error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC03D", true); // A lista feldolgozásakor hiba történt!
                }
                if (refreshRow)
                {
                    // Redraws the scrollbar once per call after any row changed.
                    dListViewStartup.InvalidateScrollbar(false);
                }
            }
            catch
            {
                // Unknown error
            }
        }
        /// <summary>
        /// Send the startup list.
        /// </summary>
        /// <param name="row">The row number.</param>
        /// <returns></returns>
        private bool SendStartUpMBRequest(int row)
        {
            // Reuses the shared gHead: only ListIndex and MailType are set, and the other fields
            // keep what the last use left in them. Row numbers fit into the ushort because the row
            // count itself comes from a 16-bit value.
            gHead.ListIndex = (ushort)row;
            gHead.MailType = 0;
            try
            {
                // Start a request. If any other request is already running, it returns with an error code
                MailBox.MBCallBack callBackFunction = new MailBox.MBCallBack(MBStartUpCallBack);
                // The answer arrives later through MBStartUpCallBack, which stores it under the
                // ListIndex carried back in the header.
                if (!MailBox.AskReq(gHead, null, 0, actualSlave.physNum, (MailTypes)gHead.MailType, MailRequest.MailReq_GetInitCmd, callBackFunction))
                {
                    stopTimer = MessageHalt("AskRequest error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC040", true); // Startup olvasási hiba
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Funcion to filling up the DataListView.
        /// </summary>
        private void dListViewStartup_Columns()
        {
            dListViewStartup.RowHeadersTextMax = "88"; 
            dListViewStartup.CaptionVisible = false;
            dListViewStartup.SelectFullRow = true;
            
            // Adds nine columns, indices 0 to 8, one per Col member. Each column first gets
            // text-cell defaults, then the block for its Col value overrides them.
            for (int i = 0; i <= 8; i++)
            {
                dListViewStartup.Columns.Add(new DataListView.DataColumnItem());
                dListViewStartup.Columns[i].CellType = CellType.Text;
                dListViewStartup.Columns[i].TextAlign = TextAlignH.Center;
                dListViewStartup.Columns[i].Width = 60;
                if (i == (int)Col.Fix)
                {
                    dListViewStartup.Columns[i].Text = "Fix";
                    dListViewStartup.Columns[i].CellType = CellType.TextBox;
                    dListViewStartup.Columns[i].TextAlign = TextAlignH.Center;
                    dListViewStartup.Columns[i].Width = 30;
                }
                if (i == (int)Col.Mbx)
                {
                    dListViewStartup.Columns[i].Text = "Prot.";
                    dListViewStartup.Columns[i].CellType = CellType.TextBox;
                    dListViewStartup.Columns[i].TextAlign = TextAlignH.Center;
                    dListViewStartup.Columns[i].Width = 70;
                }
                if (i == (int)Col.Idx)
                {
                    dListViewStartup.Columns[i].Text = "Index";
                    dListViewStartup.Columns[i].CellType = CellType.TextBox;
                    dListViewStartup.Columns[i].TextAlign = TextAlignH.Center;
                    dListViewStartup.Columns[i].Width = 60;
                }
                // The channel combo lists A to H, the same letters FilldListViewStartup_InitCmd
                // shows for SoE subindex 0 to 7. The column starts hidden, and createDListViewRows
                // shows it only for SoE slaves.
                if (i == (int)Col.Chn)
                {
                    dListViewStartup.Columns[i].Text = "Ch.";
                    dListViewStartup.Columns[i].CellType = CellType.ComboBox;
                    dListViewStartup.Columns[i].TextAlign = TextAlignH.Center;
                    dListViewStartup.Columns[i].Visible = false;
                    dListViewStartup.Columns[i].Width = 30;
                    dListViewStartup.Columns[i].ComboList.Clear();
                    dListViewStartup.Columns[i].ComboList.Add("A");
                    dListViewStartup.Columns[i].ComboList.Add("B");
                    dListViewStartup.Columns[i].ComboList.Add("C");
                    dListViewStartup.Columns[i].ComboList.Add("D");
                    dListViewStartup.Columns[i].ComboList.Add("E");
                    dListViewStartup.Columns[i].ComboList.Add("F");
                    dListViewStartup.Columns[i].ComboList.Add("G");
                    dListViewStartup.Columns[i].ComboList.Add("H");
                }
                if (i == (int)Col.Name)
                {
                    dListViewStartup.Columns[i].Text = ZentaDex_Resource.SOE_TXT_NAME;
                    dListViewStartup.Columns[i].CellType = CellType.TextBox;
                    dListViewStartup.Columns[i].TextAlign = TextAlignH.Center;
                    dListViewStartup.Columns[i].Width = 200;
                }
                if (i == (int)Col.Data)
                {
                    dListViewStartup.Columns[i].Text = ZentaDex_Resource.DATA;
                    dListViewStartup.Columns[i].CellType = CellType.TextBox;
                    dListViewStartup.Columns[i].TextAlign = TextAlignH.Center;
                    dListViewStartup.Columns[i].Width = 150;
                }
                if (i == (int)Col.Tran)
                {
                    // The transition combo takes its items from generateTransitionList, i.e. the
                    // same Transitions names that strFromTran produces, so shown values match the
                    // combo entries.
                    dListViewStartup.Columns[i].Text = ZentaDex_Resource.SOE_TXT_TRANSITION;
                    dListViewStartup.Columns[i].CellType = CellType.ComboBox;
                    dListViewStartup.Columns[i].Width = 80;
                    dListViewStartup.Columns[i].ComboList.Clear();
                    foreach (string item in generateTransitionList())
                    {
                        dListViewStartup.Columns[i].ComboList.Add(item);
                    }
                }
                if (i == (int)Col.Size)
                {
                    dListViewStartup.Columns[i].Text = ZentaDex_Resource.Size;
                    dListViewStartup.Columns[i].CellType = CellType.TextBox; 
                    dListViewStartup.Columns[i].TextAlign = TextAlignH.Center;
                    dListViewStartup.Columns[i].Width = 50;
                }
                if (i == (int)Col.Comm)
                {
                    dListViewStartup.Columns[i].Text = "    " + ZentaDex_Resource.COMMENT;
                    dListViewStartup.Columns[i].CellType = CellType.TextBox;
                    dListViewStartup.Columns[i].TextAlign = TextAlignH.Left;
                    dListViewStartup.Columns[i].Width = 200;
                }
            }
            dListViewStartup.InvalidateColumn();
        } // dListViewColumns
        /// <summary>
        /// Lower control click.
        /// </summary>
        /// <param name="sender">An object.</param>
        /// <param name="e">Event data.</param>
        private void nctButton_Down_Click(object sender, EventArgs e)
        {
            initCmd_Down();
        }
        /// <summary>
        /// Upper control click.
        /// </summary>
        /// <param name="sender">An object.</param>
        /// <param name="e">Event data.</param>
        private void nctButton_Up_Click(object sender, EventArgs e)
        {
            initCmd_Up();
        }
        /// <summary>
        /// Move an item up on click.
        /// </summary>
        private void initCmd_Up()
        {
            try
            {
                // A move is allowed only when a row above exists, both rows have their response
                // loaded and neither is marked FIX. Otherwise the click does nothing.
                if ((0 < dListViewStartup.CurrentRowIndex)
                    && ((StartupViewRowInfo)(dListViewStartup.Items[dListViewStartup.CurrentRowIndex].Tag) & StartupViewRowInfo.StUpRes) == StartupViewRowInfo.StUpRes
                    && ((StartupViewRowInfo)(dListViewStartup.Items[dListViewStartup.CurrentRowIndex - 1].Tag) & StartupViewRowInfo.StUpRes) == StartupViewRowInfo.StUpRes
                    && dListViewStartup.Items[dListViewStartup.CurrentRowIndex].SubItems[(int)Col.Fix].Text.ToUpper() != "FIX"
                    && dListViewStartup.Items[dListViewStartup.CurrentRowIndex - 1].SubItems[(int)Col.Fix].Text.ToUpper() != "FIX")
                {
                    // start moving procedure
                    stopTimer = true;
                    // A fresh header carries only the position of the entry to move up.
                    MBDataHeader gSendHead = new MBDataHeader();
                    gSendHead.ListIndex = (ushort)dListViewStartup.CurrentRowIndex;
                    gSendHead.MailType = 0;
                    // No callback is given, so success is judged only by AskReq's return value.
                    if (!MailBox.AskReq(gSendHead, new byte[0], 0, actualSlave.physNum, (MailTypes)gSendHead.MailType, MailRequest.MailReq_MovUpInitCmd, null))
                    {
                        // error occured
                        VELRETORMessageBox.Show(ZentaDex_Resource.INITCMD_CHANGE_ERR); // Opcode hiba
                        stopTimer = false;
                        return;
                    }
                    // Logged before the rows are reset, while listHeaders and the Name cell still
                    // describe the moved entry.
                    logStartupOperation(ZentaDex_Resource.SOE_TXT_UP, null, listHeaders[dListViewStartup.CurrentRowIndex], " '" + dListViewStartup.Items[dListViewStartup.CurrentRowIndex].SubItems[(int)Col.Name].Text + "' ");
                    // modify the start up list
                    reloadRowAfterClear(dListViewStartup.CurrentRowIndex);
                    reloadRowAfterClear(dListViewStartup.CurrentRowIndex - 1);
                    // change actual selected row
                    dListViewStartup.CurrentRowIndex = dListViewStartup.CurrentRowIndex - 1;
                    // Marks the slave's parameters as changed since the last save.
                    actualSlave.savedSuccesfully = false;
                    stopTimer = false;
                }
            }
            catch (Exception ex)
            {
                // General error
                MessageHalt(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC041" + "\nException: " + ex.Message, false);
            }
        }
        /// <summary>
        /// Move an item down on click.
        /// </summary>
        private void initCmd_Down()
        {
            try
            {
                // Moving down needs a selection (CurrentRowIndex is -1 without one), a row below,
                // both rows loaded and the selected row not marked FIX.
                if (-1 < dListViewStartup.CurrentRowIndex
                    && dListViewStartup.CurrentRowIndex < (dListViewStartup.Items.Count - 1)
                    && ((StartupViewRowInfo)(dListViewStartup.Items[dListViewStartup.CurrentRowIndex].Tag) & StartupViewRowInfo.StUpRes) == StartupViewRowInfo.StUpRes
                    && ((StartupViewRowInfo)(dListViewStartup.Items[dListViewStartup.CurrentRowIndex + 1].Tag) & StartupViewRowInfo.StUpRes) == StartupViewRowInfo.StUpRes
                    && dListViewStartup.Items[dListViewStartup.CurrentRowIndex].SubItems[(int)Col.Fix].Text.ToUpper() != "FIX"
                    )
                {
                    // start moving procedure
                    stopTimer = true;
                    MBDataHeader gSendHead = new MBDataHeader();
                    gSendHead.ListIndex = (ushort)dListViewStartup.CurrentRowIndex;
                    gSendHead.MailType = 0;
                    if (!MailBox.AskReq(gSendHead, new byte[0], 0, actualSlave.physNum, (MailTypes)gSendHead.MailType, MailRequest.MailReq_MovDwnInitCmd, null))
                    {
                        // error occured
                        VELRETORMessageBox.Show(ZentaDex_Resource.INITCMD_CHANGE_ERR); // Opcode hiba
                        stopTimer = false;
                        return;
                    }
                    logStartupOperation(ZentaDex_Resource.SOE_TXT_DOWN, null, listHeaders[dListViewStartup.CurrentRowIndex], " '" + dListViewStartup.Items[dListViewStartup.CurrentRowIndex].SubItems[(int)Col.Name].Text + "' ");
                    // modify the start up list
                    reloadRowAfterClear(dListViewStartup.CurrentRowIndex);
                    // As with moving up, but the row below is reloaded and the selection follows
                    // the entry downward.
                    reloadRowAfterClear(dListViewStartup.CurrentRowIndex + 1);
                    // change actual selected row
                    dListViewStartup.CurrentRowIndex = dListViewStartup.CurrentRowIndex + 1;
                    actualSlave.savedSuccesfully = false;
                    stopTimer = false;
                }              
            }
            catch (Exception ex)
            {
                // General error
                MessageHalt(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC042" + "\nException: " + ex.Message, false);
            }
        }
        /// <summary>
        /// Convert a value to string with a specific name.
        /// </summary>
        /// <param name="_mailType">Mail type (EtherCAT protocol).</param>
        /// <returns>Returns with the converted string.</returns>
        public static string mailTypeToString(MailTypes _mailType)
        {
            // Maps each mailbox protocol to the short label shown in the Prot. column. Unknown
            // values and NOTSUP both give "ERR". strToMailType reverses the mapping, e.g.
            // ECT_MBXPROT_COE gives "CoE", and "CoE" gives ECT_MBXPROT_COE.
            switch (_mailType)
            {
                case MailTypes.ECT_MBXPROT_NOTSUP: return "ERR";
                case MailTypes.ECT_MBXPROT_AOE: return "AoE";
                case MailTypes.ECT_MBXPROT_EOE: return "EoE";
                case MailTypes.ECT_MBXPROT_COE: return "CoE";
                case MailTypes.ECT_MBXPROT_FOE: return "FoE";
                case MailTypes.ECT_MBXPROT_SOE: return "SoE";
                case MailTypes.ECT_MBXPROT_VOE: return "VoE";
                case MailTypes.ECT_MBXPROT_VELRETOR: return "NCT";
                default: return "ERR";
            }
        }
        /// <summary>
        /// Convert a specific name value to string.
        /// </summary>
        /// <param name="_mailTypeStr">EtherCAT mail type.</param>
        /// <returns>Returns with the converted value.</returns>
        public static MailTypes strToMailType(string _mailTypeStr)
        {
            // Case-insensitive reverse of mailTypeToString: "soe" and "SOE" both give
            // ECT_MBXPROT_SOE, and any unknown text gives NOTSUP. A null argument throws on
            // ToUpper.
            switch (_mailTypeStr.ToUpper())
            {
                case "ERR": return MailTypes.ECT_MBXPROT_NOTSUP;
                case "AOE": return MailTypes.ECT_MBXPROT_AOE;
                case "EOE": return MailTypes.ECT_MBXPROT_EOE;
                case "COE": return MailTypes.ECT_MBXPROT_COE;
                case "FOE": return MailTypes.ECT_MBXPROT_FOE;
                case "SOE": return MailTypes.ECT_MBXPROT_SOE;
                case "VOE": return MailTypes.ECT_MBXPROT_VOE;
                case "NCT": return MailTypes.ECT_MBXPROT_VELRETOR;
                default: return MailTypes.ECT_MBXPROT_NOTSUP;
            }
        }
        /// <summary>
        /// Check the 'complete access' bit in the mail data header for CoE.
        /// </summary>
        /// <param name="mbxHead">Actual mail data header.</param>
        /// <returns>Returns with ' / CA' if complete access used, ohterwise ''.</returns>
        private string checkCoECA(MBDataHeader mbxHead)
        {
            // Only CoE headers can carry the suffix, and only a Flag of exactly 1 counts. Example:
            // Flag 1 on a CoE entry shows "CoE / CA"; Flag 2 shows "CoE".
            if (mbxHead.MailType == (byte)MailTypes.ECT_MBXPROT_COE)
            {
                return (mbxHead.Flag == 0x01) ? " / CA" : "";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Validation of data before editing the list view ITEM.
        /// </summary>
        /// <param name="sender">An object.</param>
        /// <param name="value">Actual value.</param>
        /// <param name="id">Identifier number.</param>
        /// <param name="row">Row number.</param>
        /// <param name="col">Column number.</param>
        /// <param name="e">Eveent data.</param>
        private void dListViewStartup_ValidatingData(object sender, string value, int id, int row, int col, CancelEventArgs e)
        {
            // Only the channel and transition cells react to grid edits. Other columns are changed
            // by double-click through ModifyStartupElement, and this handler leaves their edits
            // alone.
            switch ((Col)col)
            {
                case Col.Fix:
                    break;
                case Col.Mbx:
                    break;
                case Col.Idx:
                    break;
                case Col.Chn:
                    // PIC channel changed
                    initCmd_ChannelChange(row, value, e);
                    // Channel edits are always cancelled, after initCmd_ChannelChange has run, so
                    // the cell keeps its value.
                    e.Cancel = true;
                    break;
                case Col.Name:
                    break;
                case Col.Data:
                    break;
                case Col.Tran:
                    // state transition changed
                    initCmd_StateChange(row, value, e);
                    // initCmd_StateChange sets e.Cancel itself when it rejects the new value.
                    break;
                case Col.Size:
                    break;
                case Col.Comm:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Channel within a list item have been changed.
        /// </summary>
        /// <param name="row">Row number.</param>
        /// <param name="value">Actual value.</param>
        /// <param name="e">Event data.</param>
        private void initCmd_ChannelChange(int row, string value, CancelEventArgs e)
        {
        }
        /// <summary>
        /// State transition of a list item have been changed.
        /// </summary>
        /// <param name="row">Row number.</param>
        /// <param name="value">Actual value.</param>
        /// <param name="e">Event data.</param>
        private void initCmd_StateChange(int row, string value, CancelEventArgs e)
        {
            stopTimer = true;
            try
            {
                // Only PS, SO and EXCLUDED pass. Any other transition name is rejected before
                // anything is sent.
                if (isStateTansitionAllowed(value))
                {
                    if (-1 < row)
                    {
                        // The row's header must already have arrived, because the new flag byte is
                        // built from it.
                        if (((StartupViewRowInfo)(dListViewStartup.Items[row].Tag) & StartupViewRowInfo.StUpRes) == StartupViewRowInfo.StUpRes)
                        {
                            // Bit 0 of ExtraFlag marks a fixed entry, and fixed entries are
                            // rejected through e.Cancel.
                            if ((listHeaders[row].ExtraFlag & 0b0000_0001) != 0x01)
                            {
                                // Bits 1 to 4 of ExtraFlag hold the transition. Nothing is sent
                                // when the chosen transition equals the current one.
                                if ((listHeaders[row].ExtraFlag & 0b0001_1110) != (byte)tranFromStr(value))
                                {                                    
                                    MBDataHeader tempListHead = listHeaders[row];
                                    // Keeps bit 0 and bits 5 to 7 and replaces bits 1 to 4.
                                    // Example: ExtraFlag 0b0010_0100 masked with 0b1110_0001 gives
                                    // 0b0010_0000, and the new transition's bits are ORed into
                                    // that.
                                    tempListHead.ExtraFlag = (byte)((listHeaders[row].ExtraFlag & 0b1110_0001) | (byte)tranFromStr(value));
                                    // The entry is rewritten with its stored data; only the
                                    // transition bits in the header differ.
                                    if (!MailBox.AskReq(tempListHead, listDatas[row], (uint)listDatas[row].Length, actualSlave.physNum, (MailTypes)tempListHead.MailType, MailRequest.MailReq_ModExistInitCmd, null))
                                    {
                                        // error occured
                                        VELRETORMessageBox.Show(ZentaDex_Resource.INITCMD_CHANGE_ERR); // Opcode hiba
                                        stopTimer = false;
                                        return;
                                    }
                                    // Logs the old transition from the cell and the new value.
                                    logStartupOperation(ZentaDex_Resource.SOE_TXT_TRANSITION + ": " + dListViewStartup.Items[row].SubItems[(int)Col.Tran].Text + " -> " + value, null, listHeaders[dListViewStartup.CurrentRowIndex], "(" + dListViewStartup.Items[row].SubItems[(int)Col.Name].Text + ")");
                                    // modify the start up list
                                    reloadRowAfterClear(row);
                                    actualSlave.savedSuccesfully = false;
                                    // Stored after the row reset. The header is replaced again
                                    // when the reread answer arrives through MBStartUpCallBack.
                                    listHeaders[row] = tempListHead;
                                }
                            }
                            else
                            {
                                // fixed item
                                e.Cancel = true;
                            }
                        }
                        else
                        {
                            // row not ready
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        // out of range
                        e.Cancel = true;
                    }
                }
                else
                {
                    // not a valid transition string
                    e.Cancel = true;
                }
            }
            catch
            {
                // general exception
                e.Cancel = true;
            }
            stopTimer = false;
        }
        /// <summary>
        /// Modify an item to write.
        /// </summary>
        /// <param name="sender">An object.</param>
        /// <param name="e">Event data.</param>
        private void dListViewStartup_DoubleClick(object sender, EventArgs e)
        {
            // modify fix, mailbox type, index, name, data, length
            try
            {
                // Double-click on the Fix, Prot., Index, Name, Data or Size column opens an editor
                // for the selected row. Channel and transition are edited in the grid instead, so
                // double-click does nothing on them.
                switch ((Col)dListViewStartup.CurrentColIndex)
                {
                    case Col.Fix:
                    case Col.Mbx:
                    case Col.Idx:
                    case Col.Name:
                    case Col.Data:
                    case Col.Size:
                        ModifyStartupElement();
                        break;
                    case Col.Comm:
                        VELRETORMessageBox.Show(null, "Comments are mobifiable only\non SoE/CoE tab!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                        break;
                }
            }
            catch
            {
                // Any exception from the editors ends in this error box, and the list is not
                // reloaded.
                VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_INITCMDMODERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC03A", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Modify the actual startup item.
        /// </summary>
        private void ModifyStartupElement()
        {
            try
            {
                // Works on the selected row. With no selection (-1), or a row whose response has
                // not arrived, it does nothing.
                int index = dListViewStartup.CurrentRowIndex;
                byte[] newData = null;
                if (index > -1)
                {
                    if (((StartupViewRowInfo)(dListViewStartup.Items[index].Tag) & StartupViewRowInfo.StUpRes) == StartupViewRowInfo.StUpRes)
                    {
                        // Only the Data column gets a typed editor. Every other column opens the
                        // raw editor for the whole entry.
                        if (dListViewStartup.CurrentColIndex == (int)Col.Data)
                        {
                            // modify the data part of the selected row
                            switch ((MailTypes)listHeaders[index].MailType)
                            {
                                case MailTypes.ECT_MBXPROT_COE:
                                    // Flag 0 is single-entry access. A non-zero Flag (complete
                                    // access, shown with ' / CA') falls back to the raw editor.
                                    if (listHeaders[index].Flag == 0)
                                    {
                                        // single access
                                        editCoEData(index, out newData);
                                    }
                                    else
                                    {
                                        // complete access not supported yet!
                                        editRawData(index);
                                    }
                                    break;
                                case MailTypes.ECT_MBXPROT_SOE:
                                    editSoEData(index, out newData);
                                    break;
                                default:
                                    // others not supported yet!
                                    editRawData(index);
                                    break;
                            }
                        }
                        else
                        {
                            // edit all of values in raw format
                            editRawData(index);
                        }                        
                        // newData is set only by the CoE and SoE editors on OK. The raw editor
                        // leaves it null, so this block is skipped for raw edits.
                        if (newData != null)
                        {
                            // try to modify data
                            AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader tempHead = listHeaders[index];
                            // ListIndex selects which existing entry the ModExistInitCmd request
                            // rewrites.
                            tempHead.ListIndex = (ushort)index;
                            // Service, OpCode and Flag are overwritten with fixed values per
                            // protocol. The SoE values (0, 3, 0x40) are the same ones SendValReq
                            // uses when the startup check writes new SoE entries.
                            if (listHeaders[index].MailType == (byte)MailTypes.ECT_MBXPROT_COE)
                            {
                                tempHead.Service = 2;
                                tempHead.OpCode = 1;
                                tempHead.Flag = 0;
                            }
                            else
                            {
                                tempHead.Service = 0;
                                tempHead.OpCode = 3;
                                tempHead.Flag = 0x40;
                            }
                            // The edited bytes replace the stored data. Their length comes from
                            // the editor and can differ from the old one.
                            if (!MailBox.AskReq(tempHead, newData, (uint)newData.Length, actualSlave.physNum, (MailTypes)tempHead.MailType, MailRequest.MailReq_ModExistInitCmd, null))
                            {
                                // error exit
                                VELRETORMessageBox.Show(
                                    null,
                                    ZentaDex_Resource.STARTUP_INITCMDMODERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC039",
                                    CommonText.TextError,
                                    VELRETORMessageBoxButtons.OK,
                                    VELRETORMessageBoxIcon.Error,
                                    VELRETORMessageBoxDefaultButton.Button1);
                                // Besides the dialog, the failure also goes to the message bar,
                                // with the device shown 1-based: physNum 0 appears as (1).
                                CMessages.SetMsgFromCSharp(
                                    (byte)CMessages.enumRefresh.MSGBAR_ALL,
                                    (byte)CMessages.enumErrorNumber.MBAPP_ERR,
                                    (byte)CMessages.enumMessageCode.ADDITIONAL_MESSAGE,
                                    (char)(actualSlave.physNum + 1), 0, 0, 0,
                                    "STARTUP, (" + (actualSlave.physNum + 1).ToString() + ") " + ZentaDex_Resource.DEVICE + ", 0x" + tempHead.Index.ToString("X4") + ":" + tempHead.SubIndex.ToString("X2") + ", " + ZentaDex_Resource.STARTUP_INITCMDMODERROR + " " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC039");
                            }
                            // modify the start up list
                            reloadRowAfterClear(index);

                            actualSlave.savedSuccesfully = false;
                        }
                    }
                }                
            }
            catch
            {
                // Catch-all with its own error code, separate from the request failure above.
                VELRETORMessageBox.Show(
                    null,
                    ZentaDex_Resource.STARTUP_INITCMDMODERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC180",
                    CommonText.TextError,
                    VELRETORMessageBoxButtons.OK,
                    VELRETORMessageBoxIcon.Error,
                    VELRETORMessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Edit SoE data.
        /// </summary>
        /// <param name="row">An integer.</param>
        /// <param name="newData">The modified values in the form of an array.</param>
        private void editSoEData(int row, out byte[] newData)
        {
            tSoEParam dataPar = null;
            tSoEParam newPar;
            int sizeCorr = 0;
            byte[] tattr = null;
            string oldValue = null;
            // For SoE rows, the header's Index is the IDN number and SubIndex is the drive
            // channel.
            ushort idnnum = listHeaders[row].Index;
            byte channel = listHeaders[row].SubIndex;

            newData = null;
            // newPar is a fresh parameter built here from the chosen attribute and the row's
            // stored data, and it is used for decoding and editing.
            newPar = new tSoEParam(idnnum);
            // Prefers the attribute the slave already knows for this IDN and channel. Without it,
            // the type is guessed from the data length below.
            if (actualSlave.mailSoE.GetSoEPar(idnnum, channel, ref dataPar) && dataPar != null)
            {
                // parameter known in slave object
                if ((dataPar.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                {
                    // attribute ready
                    tattr = dataPar.GetDataByte2(attrReq.Attribute);
                    tattr[3] &= 0x0F; // erase data length flags
                }
                else
                {
                    // attribute missing
                    if (dataFormatWarning)
                    {
                        // YesToAll clears dataFormatWarning, so later guesses on this control run
                        // without asking. No and NoToAll both return with newData null. Yes
                        // continues this one time.
                        switch (VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_NODATATYPE + "\n" + CommonText.TextContinue, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1))
                        {
                            case VELRETORDialogResult.YesToAll:
                                dataFormatWarning = false;
                                break;
                            case VELRETORDialogResult.No:
                            case VELRETORDialogResult.NoToAll:
                                return;
                        }
                    }
                    // try to define according to length only
                    if (listDatas[row].Length >= 4)                    
                    {
                        // Length rules for data of 4 or more bytes: if the first 16-bit value
                        // equals the length minus a 4-byte prefix, the data is a list, and an even
                        // length picks one list attribute and an odd length the other. Otherwise
                        // exactly 4 or exactly 8 bytes pick fixed attributes, and any other length
                        // is an error. After this block, exactly 2 bytes is taken as a word and
                        // shorter lengths are errors. Example: 10 bytes starting 06 00 give 6 ==
                        // 10 - 4, so a list, and 10 is even.
                        int comparer = BitConverter.ToUInt16(listDatas[row], 0);
                        if (comparer == (listDatas[row].Length - 4))
                        {
                            // list written as a list
                            if ((listDatas[row].Length % 2) == 0)
                            {
                                //S16324
                                tattr = BitConverter.GetBytes((UInt32)0x34E600);
                            }
                            else
                            {
                                //S16448
                                tattr = BitConverter.GetBytes((UInt32)0x43DC00);
                            }
                        }
                        else if (listDatas[row].Length == 4)
                        {
                            // dword assumed
                            //S4
                            tattr = BitConverter.GetBytes((UInt32)0x320000);
                        }
                        else if (listDatas[row].Length == 8)
                        {
                            // double assumed
                            //F4
                            tattr = BitConverter.GetBytes((UInt32)0x330000);
                        }
                        else
                        {
                            // list with unknown type
                            VELRETORMessageBox.Show(
                                null,
                                ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC049",
                                CommonText.TextError,
                                VELRETORMessageBoxButtons.OK,
                                VELRETORMessageBoxIcon.Error,
                                VELRETORMessageBoxDefaultButton.Button1);
                            // Unknown length: the error is shown and the method returns with
                            // newData null.
                            return;
                        }
                    }
                    else if (listDatas[row].Length == 2)
                    {
                        // word assumed
                        //S2
                        tattr = BitConverter.GetBytes((UInt32)0x310000);
                    }
                    else
                    {
                        // ingunkown type
                        VELRETORMessageBox.Show(
                            null,
                            ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC043",
                            CommonText.TextError,
                            VELRETORMessageBoxButtons.OK,
                            VELRETORMessageBoxIcon.Error,
                            VELRETORMessageBoxDefaultButton.Button1);
                    }
                } // Attr data not ready
            }
            else
            {
                // Attr data unknown error
                if (dataFormatWarning)
                {
                    // Same prompt and the same length rules as above, used when the slave has no
                    // parameter object for this IDN and channel.
                    switch (VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_NODATATYPE + "\n" + CommonText.TextContinue, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1))
                    {
                        case VELRETORDialogResult.YesToAll:
                            dataFormatWarning = false;
                            break;
                        case VELRETORDialogResult.No:
                        case VELRETORDialogResult.NoToAll:
                            return;
                    }
                }
                // try to define according to length only
                if (listDatas[row].Length >= 4)
                {
                    int comparer = BitConverter.ToUInt16(listDatas[row], 0);
                    if (comparer == (listDatas[row].Length - 4))
                    {
                        // list written as a list
                        if ((listDatas[row].Length % 2) == 0)
                        {
                            //S16324
                            tattr = BitConverter.GetBytes((UInt32)0x34E600);
                        }
                        else
                        {
                            //S16448
                            tattr = BitConverter.GetBytes((UInt32)0x43DC00);
                        }
                    }
                    else if (listDatas[row].Length == 4)
                    {
                        // dword assumed
                        //S4
                        tattr = BitConverter.GetBytes((UInt32)0x320000);
                    }
                    else if (listDatas[row].Length == 8)
                    {
                        // double assumed
                        //F4
                        tattr = BitConverter.GetBytes((UInt32)0x330000);
                    }
                    else
                    {
                        // list with unknown type
                        VELRETORMessageBox.Show(
                            null,
                            ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC049",
                            CommonText.TextError,
                            VELRETORMessageBoxButtons.OK,
                            VELRETORMessageBoxIcon.Error,
                            VELRETORMessageBoxDefaultButton.Button1);
                    }
                }
                else if (listDatas[row].Length == 2)
                {
                    // word assumed
                    //S2
                    tattr = BitConverter.GetBytes((UInt32)0x310000);
                }
                else
                {
                    // ingunkown type
                    VELRETORMessageBox.Show(
                        null,
                        ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC043",
                        CommonText.TextError,
                        VELRETORMessageBoxButtons.OK,
                        VELRETORMessageBoxIcon.Error,
                        VELRETORMessageBoxDefaultButton.Button1);
                }
            }

            // With no attribute chosen, nothing is edited and newData stays null.
            if (tattr != null)
            {
                // Sets the scratch parameter's type from the attribute. SetAttr writes a size
                // correction into sizeCorr.
                if (newPar.SetAttr(tattr, 0, ref sizeCorr))
                {
                    // ok
                    if (newPar.SetData(listDatas[row], 64))
                    {
                        // ok
                        if ((int)newPar.Attr.DataLen > 4)
                        {
                            // viewer window
                            if (dListViewStartup.Items[row].SubItems[(int)Col.Fix].Text.ToUpper() != "FIX")
                            {
                                // Entries with a data length code above 4 open the list editor. A
                                // fixed row gets the read-only viewer instead, and newData stays
                                // null.
                                using (EcatSoEListDialog dlg = new EcatSoEListDialog())
                                {
                                    dlg.SetData(newPar, tALStatus.PreOp);
                                    // Only OK copies the edited values back as bytes. Cancel
                                    // leaves newData null.
                                    if (dlg.ShowDialog() == DialogResult.OK)
                                    {
                                        // OK
                                        newData = newPar.GetDataByte2(attrReq.Value);
                                    }
                                }
                            }
                            else
                            {
                                // Read-only view for a fixed entry; nothing is taken back from it.
                                using (ECAT.SoEListViewer dlg = new ECAT.SoEListViewer(idnnum, newPar.GetData()))
                                {
                                    dlg.ShowDialog();
                                }
                            }
                        }
                        else
                        {
                            // edit window
                            if (dListViewStartup.Items[row].SubItems[(int)Col.Fix].Text.ToUpper() != "FIX")
                            {
                                // A single value in a non-fixed row opens the edit dialog. A fixed
                                // row with a single value opens no dialog at all.
                                using (EcatSoEEditDialog dlg = new EcatSoEEditDialog())
                                {
                                    // The old text is kept for the log line below, but only if
                                    // SetData marked the value as ready.
                                    if ((newPar.AttrRdy & attrReq.Value) == attrReq.Value)
                                    {
                                        oldValue = newPar.GetData()[0];
                                    }

                                    // The first decoded value is what the dialog starts with.
                                    dlg.SetData(newPar, newPar.GetData()[0]);
                                    if (dlg.ShowDialog() == DialogResult.OK)
                                    {
                                        newData = newPar.GetDataByte2(attrReq.Value);
                                    }
                                }
                            }
                        }
                        // Only changes the user confirmed are logged.
                        if (newData != null) 
                        {
                            // OK
                            logSoEValueChange(oldValue, newPar, channel, dListViewStartup.Items[row].SubItems[(int)Col.Name].Text);
                        }
                    }
                    else
                    {
                        // unknown error
                        VELRETORMessageBox.Show(
                            null,
                            ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC044",
                            CommonText.TextError,
                            VELRETORMessageBoxButtons.OK,
                            VELRETORMessageBoxIcon.Error,
                            VELRETORMessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    // unkonw error
                    VELRETORMessageBox.Show(
                        null,
                        ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC045",
                        CommonText.TextError,
                        VELRETORMessageBoxButtons.OK,
                        VELRETORMessageBoxIcon.Error,
                        VELRETORMessageBoxDefaultButton.Button1);

                }
            }
        }
        /// <summary>
        /// Edit CoE data.
        /// </summary>
        /// <param name="row">An integer.</param>
        /// <param name="newData">The modified data in the form of an array.</param>
        private void editCoEData(int row, out byte[] newData)
        {
            // For CoE rows, the header's Index and SubIndex are the object dictionary address.
            ushort idnnum = listHeaders[row].Index;
            byte subindex = listHeaders[row].SubIndex;

            tCoEEntry dataEntry = null;
            ushort CoEDataType = 0;
            newData = null;
            // Fixed rows cannot be edited: no dialog opens and newData stays null.
            if (dListViewStartup.Items[row].SubItems[(int)Col.Fix].Text.ToUpper() != "FIX")
            {
                // editable parameter
                if (!actualSlave.mailCoE.GetEntry(idnnum, subindex, ref dataEntry) || dataEntry == null)
                {
                    // Attr data unknown
                    if (dataFormatWarning)
                    {
                        // Reached when the dictionary has no entry for this address. YesToAll
                        // disables the prompt for later edits on this control; No and NoToAll
                        // return with newData null.
                        switch (VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_NODATATYPE + "\n" + CommonText.TextContinue, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1))
                        {
                            case VELRETORDialogResult.YesToAll:
                                dataFormatWarning = false;
                                break;
                            case VELRETORDialogResult.No:
                            case VELRETORDialogResult.NoToAll:
                                return;
                        }
                    }
                    // Switches on the bit count. Example: 4 bytes give 32 bits and type 7. Lengths
                    // of 0, 3, or more than 8 bytes leave CoEDataType at 0, so after the error box
                    // nothing is edited.
                    switch (listDatas[row].Length * 8)
                    {
                        case 1 * 8:
                            CoEDataType = 5; // UNSIGNED8
                            break;
                        case 2 * 8:
                            CoEDataType = 6; // UNSIGNED16
                            break;
                        case 4 * 8:
                            CoEDataType = 7; // UNSIGNED32
                            break;
                        case 5 * 8:
                            CoEDataType = 24; // UNSIGNED40
                            break;
                        case 6 * 8:
                            CoEDataType = 25; // UNSIGNED48
                            break;
                        case 7 * 8:
                            CoEDataType = 26; // UNSIGNED56
                            break;
                        case 8 * 8:
                            CoEDataType = 27; // UNSIGNED64
                            break;
                        default:
                            VELRETORMessageBox.Show(
                            null,
                            ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC046",
                            CommonText.TextError,
                            VELRETORMessageBoxButtons.OK,
                            VELRETORMessageBoxIcon.Error,
                            VELRETORMessageBoxDefaultButton.Button1);
                            break;
                    }
                }
                else
                {
                    // A known dictionary entry supplies its data type directly.
                    CoEDataType = dataEntry.DataType;
                }
                // 0 here means no usable type.
                if (CoEDataType != 0)
                {
                    // OK
                    tCoEEntry newEntry = new tCoEEntry(subindex);
                    // Types in the range 0x0800 to 0x0FFF are edited as type 7; all other types
                    // are kept as they are.
                    newEntry.SetDataType = (0x0800 <= CoEDataType && CoEDataType <= 0x0FFF) ? (ushort)7 : CoEDataType;
                    // The bit length comes from the stored data, e.g. 2 bytes give 16 bits.
                    newEntry.SetBitLength = (ushort)(listDatas[row].Length * 8);
                    // Loads the stored bytes as the current value. On failure the 0xC048 error box
                    // is shown.
                    if (newEntry.SetValue(listDatas[row], 0, (ushort)listDatas[row].Length, false))
                    {
                        // OK
                        using (EcatCoEEditDialog dlg = new EcatCoEEditDialog())
                        {
                            // If SetData returns false, the 0xC047 error box is shown and no
                            // dialog opens.
                            if (dlg.SetData(newEntry, null, null))
                            {
                                // Only OK takes the modified value from the dialog.
                                if (dlg.ShowDialog() == DialogResult.OK)
                                {
                                    // value modified on OK
                                    newData = dlg.GetModValue();
                                }

                                // Logs old and new values, both decoded with the resolved data
                                // type.
                                if (newData != null)
                                {
                                    // log list write
                                    logCoEValueChange(listDatas[row], newData, CoEDataType, idnnum, subindex, dListViewStartup.Items[row].SubItems[(int)Col.Name].Text);
                                }
                            }
                            else
                            {
                                // unknown error
                                VELRETORMessageBox.Show(
                                    null,
                                    ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC047",
                                    CommonText.TextError,
                                    VELRETORMessageBoxButtons.OK,
                                    VELRETORMessageBoxIcon.Error,
                                    VELRETORMessageBoxDefaultButton.Button1);
                            }
                        }
                    }
                    else
                    {
                        // Attr data unknown
                        VELRETORMessageBox.Show(
                            null,
                            ZentaDex_Resource.STARTUP_INVALIDATAFORMAT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC048",
                            CommonText.TextError,
                            VELRETORMessageBoxButtons.OK,
                            VELRETORMessageBoxIcon.Error,
                            VELRETORMessageBoxDefaultButton.Button1);
                    }
                }
            }
        }
        /// <summary>
        /// Edit raw data.
        /// </summary>
        /// <param name="row">An integer.</param>
        private void editRawData(int row)
        {
            // The raw editor gets the row index here, whereas nctButton_AddInitCmd_Click passes -1
            // for a new entry.
            ECAT.StartupCmdEditor dlgStEdit = new ECAT.StartupCmdEditor();
            dlgStEdit.Init(actualSlave, listHeaders[row], listDatas[row], row);
            if (dlgStEdit.ShowDialog() == DialogResult.OK)
            {
                actualSlave.savedSuccesfully = false;
                reloadRowAfterClear(row);
            }
        }
        /// <summary>
        /// Error messsage.
        /// </summary>
        /// <param name="messageText">Actual message text.</param>
        /// <param name="question">True if the message passes as a question.</param>
        /// <returns>Returns with true if the user does not want to continue.</returns>
        private bool MessageHalt(string messageText, bool question)
        {
            bool messageResult;
            stopTimer = true;
            if (!question)
            {
                VELRETORMessageBox.Show(null, messageText, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                messageResult = false;
            }
            else
            {
                // The question form appends a continue prompt. The result is true only for No,
                // which callers treat as halt.
                messageResult = VELRETORMessageBox.Show(
                    null,
                    messageText + "\n" + CommonText.TextContinue, 
                    CommonText.TextError, 
                    VELRETORMessageBoxButtons.YesNo,
                    VELRETORMessageBoxIcon.Error,
                    VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No;                
            }
            stopTimer = false;
            return messageResult;
        }
        /// <summary>
        /// Opens a file browser dialog.
        /// </summary>
        /// <param name="sender">An object.</param>
        /// <param name="e">Event data.</param>
        private void nctButton_Advanced_Click(object sender, EventArgs e)
        {
            // Imports a whole startup list from a saved drive file into the connected slave,
            // replacing the entries it holds.
            using (ECAT.DriveFileBrowser dlg = new ECAT.DriveFileBrowser(slaveList))
            {
                List<MBDataHeader> addableListHeaders = new List<MBDataHeader>();
                List<byte[]> addableListDatas = new List<byte[]>();
                uint fileCRC;
                bool crcOk;
                // A throwaway Slave that ParseDeviceBIN fills from the file. Only the header and
                // data lists are used afterwards.
                Slave lSlave = new Slave("", 0, 0, 0, 0, 0, 0);

                dlg.Init();
                // A null or empty file name counts as no selection.
                if (dlg.ShowDialog() == DialogResult.OK && dlg.SelectedFile != null && dlg.SelectedFile != "")
                {
                    // file selected
                    // check file CRC
                    if (ECAT.DriveFileBrowser.checkCRC(dlg.SelectedFile, out fileCRC, out crcOk))
                    {
                        // A false checkCRC result goes to the open-error branch. crcOk decides
                        // whether parsing goes ahead, and the fileCRC it produced is passed to the
                        // parser by reference.
                        if (crcOk)
                        {
                            // CRC OK
                            // read data
                            if (!ECAT.DriveFileBrowser.ParseDeviceBIN(dlg.SelectedFile, ref lSlave, ref fileCRC, ref addableListHeaders, ref addableListDatas))
                            {
                                VELRETORMessageBox.Show("Selected slave has no saved parameters or an\nunknown error occured!");
                                return;
                            }
                            // The parser filled the header and data lists in parallel. An empty
                            // list stops here, before anything on the slave is touched.
                            if (addableListHeaders.Count == 0)
                            {
                                VELRETORMessageBox.Show("Startup list is empty!");
                                return;
                            }
                        }
                        else
                        {
                            // CRC error
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_TXT_CRCERROR, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                            return;
                        }
                    }
                    else
                    {
                        // open error
                        VELRETORMessageBox.Show(
                            null,
                            ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0A3\n" + ZentaDex_Resource.SOE_ERR_ERRORPARAMFILE,
                            CommonText.TextError,
                            VELRETORMessageBoxButtons.OK,
                            VELRETORMessageBoxIcon.Error,
                            VELRETORMessageBoxDefaultButton.Button1);
                        return;
                    }

                    // Last chance to cancel: nothing on the slave has changed before this point.
                    if (VELRETORMessageBox.Show(
                        null,
                        ZentaDex_Resource.STARTUP_EXISTINGDELETE + "\n" + CommonText.TextContinue,
                        CommonText.TextQuestion, 
                        VELRETORMessageBoxButtons.YesNo,
                        VELRETORMessageBoxIcon.Question,
                        VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No)
                    {
                        return;
                    }

                    // if OK, erase all old items in the list. 
                    MBDataHeader gSendHead = new MBDataHeader();
                    // The same MailReq_NewAlwaysInitCmd code is used below to add entries. Here it
                    // goes out with a blank header and no data.
                    gSendHead.MailType = 0;
                    if (!MailBox.AskReq(gSendHead, new byte[0], 0, actualSlave.physNum, (MailTypes)gSendHead.MailType, MailRequest.MailReq_NewAlwaysInitCmd, null))
                    {
                        // error occured
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_DELETINGERROR, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        // If clearing fails, nothing is added and the list view is not rebuilt.
                        return;
                    }
                    // add the new items
                    MailRequest addRequest = MailRequest.MailReq_NewAlwaysInitCmd;
                    // Entries are added in file order. Fixed entries (bit 0 of ExtraFlag) are
                    // skipped.
                    for (int i = 0; i < addableListHeaders.Count; i++)
                    {
                        if ((addableListHeaders[i].ExtraFlag & 0b0000_0001) != 0x01)
                        {
                            // Each header keeps the mail type it had in the file.
                            if (!MailBox.AskReq(addableListHeaders[i], addableListDatas[i], (uint)addableListDatas[i].Length, actualSlave.physNum, (MailTypes)addableListHeaders[i].MailType, addRequest, null))
                            {
                                // error occured                                
                                if (ignoreAll)
                                {
                                    // ignoreAll starts true, meaning ask. YesToAll sets it false,
                                    // so later failures in this import and in later imports on
                                    // this control pass silently. No or NoToAll stop the import;
                                    // entries already added stay on the slave, and the view is not
                                    // rebuilt.
                                    switch (VELRETORMessageBox.Show(
                                        null,
                                        ZentaDex_Resource.STARTUP_ADD_ERROR + "\n" + CommonText.TextContinue, 
                                        CommonText.TextError, 
                                        VELRETORMessageBoxButtons.YesNoYesToAllNoToAll,
                                        VELRETORMessageBoxIcon.Error,
                                        VELRETORMessageBoxDefaultButton.Button1))
                                    {
                                        case VELRETORDialogResult.No:
                                        case VELRETORDialogResult.NoToAll:
                                            return;
                                        case VELRETORDialogResult.YesToAll:
                                            ignoreAll = false;
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    // refresh data 
                    dListViewStartupRdy = false;
                    createDListViewRows();
                }
            }
        }
        /// <summary>
        /// Deletes the selecte item on click. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nctButton_DelInitCmd_Click(object sender, EventArgs e)
        {
            stopTimer = true;
            if (-1 < dListViewStartup.CurrentRowIndex)
            {
                // Only rows whose response has arrived can be deleted, because the log line needs
                // their header.
                if (((StartupViewRowInfo)(dListViewStartup.Items[dListViewStartup.CurrentRowIndex].Tag) & StartupViewRowInfo.StUpRes)
                    == StartupViewRowInfo.StUpRes)
                {
                    // enable only if the response has been arrived
                    if (dListViewStartup.Items[dListViewStartup.CurrentRowIndex].SubItems[(int)Col.Fix].Text.ToUpper() != "FIX")
                    {
                        // editable parameter, erase it
                        MBDataHeader gSendHead = new MBDataHeader();
                        // Once an entry is removed, the row indices after it no longer match, so
                        // the whole list is rebuilt below instead of one row.
                        gSendHead.ListIndex = (ushort)dListViewStartup.CurrentRowIndex;
                        gSendHead.MailType = 0;
                        if (!MailBox.AskReq(gSendHead, new byte[0], 0, actualSlave.physNum, (MailTypes)gSendHead.MailType, MailRequest.MailReq_DelInitCmd, null))
                        {
                            // error occured
                            VELRETORMessageBox.Show(null, "InitCmd erase error!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                            stopTimer = false;
                            return;
                        }
                        // logging
                        actualSlave.savedSuccesfully = false;
                        
                        // Logged before createDListViewRows clears listHeaders and the cells this
                        // line reads.
                        logStartupOperation("DelInitCmd ", null, listHeaders[dListViewStartup.CurrentRowIndex], " '" + dListViewStartup.Items[dListViewStartup.CurrentRowIndex].SubItems[(int)Col.Name].Text + "' ");
                        
                        
                        // refresh data 
                        dListViewStartupRdy = false;
                        createDListViewRows();
                    }
                    else
                    {
                        // Fixed entries cannot be deleted from here.
                        VELRETORMessageBox.Show("This parameter is fixed!\nYou cannot delete it.");
                    }
                }
            }
            stopTimer = false;
        }
        /// <summary>
        /// Add a new startup item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nctButton_AddInitCmd_Click(object sender, EventArgs e)
        {
            try
            {
                int index = -1;
                ECAT.StartupCmdEditor dlgStEdit = new ECAT.StartupCmdEditor();
                // A loaded, selected row serves as the editor's template. Otherwise the shared
                // gHead is used with no data.
                if (-1 < (index = dListViewStartup.CurrentRowIndex))
                {
                    // one item selected
                    if (((StartupViewRowInfo)(dListViewStartup.Items[dListViewStartup.CurrentRowIndex].Tag) & StartupViewRowInfo.StUpRes) == StartupViewRowInfo.StUpRes)
                    {
                        // ready
                        dlgStEdit.Init(actualSlave, listHeaders[index], listDatas[index], -1);
                    }
                    else
                    {
                        // not ready
                        dlgStEdit.Init(actualSlave, gHead, null, -1);
                    }
                }
                else
                {
                    // none of items selected
                    dlgStEdit.Init(actualSlave, gHead, null, -1);
                }
                // Row index -1 marks a new entry for the editor. On OK the slave is marked unsaved
                // and the whole list is rebuilt, since a new entry changes the count and the
                // positions.
                if (dlgStEdit.ShowDialog() == DialogResult.OK)
                {
                    actualSlave.savedSuccesfully = false;
                    dListViewStartupRdy = false;
                    createDListViewRows();                    
                }
            }
            catch
            {
                // error occured
                VELRETORMessageBox.Show(null, "InitCmd error!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Refresh list view.
        /// </summary>
        private void createDListViewRows()
        {
            startUpNum = 0;
            byte[] Attr8Data = new byte[2];
            // Items, listHeaders and listDatas are cleared together and refilled in step, keeping
            // index i the same entry in all three.
            dListViewStartup.Items.Clear();
            dListViewStartup.InvalidateScrollbar(true);

            listHeaders.Clear();
            listDatas.Clear();

            // display messages according to mailbox prtcol
            if ((actualSlave.mailProt & MailProt.SOE) == MailProt.SOE)
            {
                // SoE rows show an IDN and a channel column. CoE and other protocols get a wider
                // Index column and the channel column is hidden.
                dListViewStartup.Columns[(int)Col.Idx].Text = "IDN";
                dListViewStartup.Columns[(int)Col.Idx].Width = 60;
                dListViewStartup.Columns[(int)Col.Chn].Visible = true;
            }
            else
            {
                dListViewStartup.Columns[(int)Col.Idx].Text = "Index";
                dListViewStartup.Columns[(int)Col.Idx].Width = 90;
                dListViewStartup.Columns[(int)Col.Chn].Visible = false;
            }

            // Reads the entry count as two bytes through SlaveInfo.GetSlData; a return value of 1
            // means success. Example: bytes 05 00 give 5 rows.
            if (SlaveInfo.GetSlData(ref Attr8Data, 2, actualSlave.physNum, 8) == 1)
            {
                startUpNum = BitConverter.ToUInt16(Attr8Data, 0);
            }
            else
            {
                // Any other return value leaves the list empty.
                startUpNum = 0;
            }
            // filling of the header and data part
            for (int i = 0; i < startUpNum; i++)
            {
                dListViewStartup.Items.Add(new DataListViewItem());
                // The row header shows the 1-based position.
                dListViewStartup.Items[i].Text = (i + 1).ToString();
                // Nine blank subitems follow, one per Col value from Fix to Comm.
                dListViewStartup.Items[i].SubItems.Add("");
                dListViewStartup.Items[i].SubItems.Add("");
                dListViewStartup.Items[i].SubItems.Add("");
                dListViewStartup.Items[i].SubItems.Add("");
                dListViewStartup.Items[i].SubItems.Add("");
                dListViewStartup.Items[i].SubItems.Add("");
                dListViewStartup.Items[i].SubItems.Add("");
                dListViewStartup.Items[i].SubItems.Add("");
                dListViewStartup.Items[i].SubItems.Add("");
                // Tag 0 means no step has been done yet.
                dListViewStartup.Items[i].Tag = (StartupViewRowInfo)0;
                // Null data marks the row as waiting for its response; MBStartUpCallBack replaces
                // it.
                listDatas.Add(null);
                listHeaders.Add(new MBDataHeader());
            }
            dListViewStartup.InvalidateScrollbar(true);
            dListViewStartupRdy = true;
        }
        /// <summary>
        /// Converting a byte array to string.
        /// </summary>
        /// <param name="bArr">Array of bytes.</param>
        /// <param name="showSingle">Indicate a single or a binary format.</param>
        /// <returns>Returns with a string.</returns>
        public static string byteArrToString(byte[] bArr, bool showSingle)
        {
            string returnString = "";
            try
            {
                // An empty array gives an empty string. A null array throws inside the try and
                // gives "err".
                if (bArr.Length != 0)
                {
                    // More than four bytes are shown as hex bytes, each followed by a space, e.g.
                    // {01,02,03,04,05} gives "01 02 03 04 05 ".
                    if (bArr.Length > 4)
                    {
                        foreach (byte item in bArr)
                        {
                            returnString += item.ToString("X2") + " ";
                        }
                    }
                    else
                    {
                        // Up to four bytes are zero-padded to four and read as one Int32 in the
                        // machine's byte order. Example on little-endian hardware: {0x01,0x02}
                        // gives "0x00000201 (513)".
                        byte[] fourBytes = new byte[4];
                        Array.Copy(bArr, 0, fourBytes, 0, bArr.Length);
                        if (showSingle)
                        {
                            // With showSingle and exactly four bytes, the same bits are also shown
                            // as a float. Example: 00 00 80 3F gives "0x3F800000 (1065353216 /
                            // 1.0)".
                            returnString =
                                "0x" + BitConverter.ToInt32(fourBytes, 0).ToString("X8") +
                                " (" + BitConverter.ToInt32(fourBytes, 0) +
                                ((bArr.Length == 4) ? " / " + BitConverter.ToSingle(fourBytes, 0).ToString("0.0###########") : "") +
                                ")";
                        }
                        else
                        {
                            returnString =
                                "0x" + BitConverter.ToInt32(fourBytes, 0).ToString("X8") +
                                " (" + BitConverter.ToInt32(fourBytes, 0) +
                                ")";
                        }

                    }
                }
            }
            catch
            {
                return "err";
            }

            return returnString;
        }
        /// <summary>
        /// Request callback function.
        /// </summary>
        /// <param name="iHeader">Actual mail data header.</param>
        /// <param name="iData">Actual mail data.</param>
        /// <param name="iDataSize">Actual data size.</param>
        /// <param name="iErrCode">Actual error code.</param>
        /// <param name="iMBState">Actual mail data state.</param>
        /// <param name="iLastReq">Last mail request code.</param>
        /// <param name="iSlaveIndex">Actual slave index number.</param>
        public void MBStartUpCallBack(MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
        {
            // Callbacks for other slaves are ignored.
            if (actualSlave.physNum != iSlaveIndex)
            {
                return; // not for this device
            }

            if (iMBState == MBDataState.MBDataSt_Rdy)
            {
                // Ignores answers for rows that no longer exist after a rebuild with fewer
                // entries. With an empty list, Count - 1 is -1 and nothing is stored.
                if (iHeader.ListIndex <= listHeaders.Count - 1)
                {
                    // if the table has been refreshed
                    listHeaders[iHeader.ListIndex] = iHeader;
                    // The header is stored before the data. The non-null data check in
                    // FilldListViewStartup_InitCmd is what marks the row as answered.
                    listDatas[iHeader.ListIndex] = iData;
                }
            }
        }
        /// <summary>
        /// Filling some list view cells.
        /// </summary>
        /// <param name="_row">Actual row number.</param>
        /// <returns>Returns with 'true' if succesfull.</returns>
        private bool FilldListViewStartup_InitCmd(int _row)
        {
            try
            {
                // Returns false while the response is pending and true once the cells are filled.
                if (listDatas[_row] != null)
                {
                    // Bit 0 of ExtraFlag shows as FIX, otherwise "-". Other handlers compare this
                    // cell text to decide whether a row is fixed.
                    dListViewStartup.Items[_row].SubItems[(int)Col.Fix].Text = ((listHeaders[_row].ExtraFlag & 0b0000_0001) == 0x01) ? "FIX" : "-";
                    // Protocol label, plus " / CA" for complete-access CoE entries.
                    dListViewStartup.Items[_row].SubItems[(int)Col.Mbx].Text = mailTypeToString((MailTypes)listHeaders[_row].MailType) + checkCoECA(listHeaders[_row]);
                    dListViewStartup.Items[_row].SubItems[(int)Col.Data].Text = byteArrToString(listDatas[_row], true);
                    // Transition name taken from bits 1 to 4 of ExtraFlag.
                    dListViewStartup.Items[_row].SubItems[(int)Col.Tran].Text = strFromTran((ExtraFlags)listHeaders[_row].ExtraFlag);
                    dListViewStartup.Items[_row].SubItems[(int)Col.Size].Text = listDatas[_row].Length.ToString();

                    if (listHeaders[_row].MailType == (byte)MailTypes.ECT_MBXPROT_COE)
                    {
                        // Example: Index 0x6040 and SubIndex 0 are shown as "0x6040:00".
                        dListViewStartup.Items[_row].SubItems[(int)Col.Idx].Text = "0x" + listHeaders[_row].Index.ToString("X4") + ":" + listHeaders[_row].SubIndex.ToString("X2");
                    }
                    else if (listHeaders[_row].MailType == (byte)MailTypes.ECT_MBXPROT_SOE)
                    {
                        dListViewStartup.Items[_row].SubItems[(int)Col.Idx].Text = new tIDN(listHeaders[_row].Index).IDN_txt;
                        // Channel letter for subindex 0 to 7 (0 gives A, 1 gives B); a decimal
                        // number from 8 upward.
                        dListViewStartup.Items[_row].SubItems[(int)Col.Chn].Text = (listHeaders[_row].SubIndex < 8) ? ((Char)(65 + listHeaders[_row].SubIndex)).ToString() : listHeaders[_row].SubIndex.ToString();
                    }
                    else if (listHeaders[_row].MailType == (byte)MailTypes.ECT_MBXPROT_AOE || listHeaders[_row].MailType == (byte)MailTypes.ECT_MBXPROT_EOE || listHeaders[_row].MailType == (byte)MailTypes.ECT_MBXPROT_VOE)
                    {
                        dListViewStartup.Items[_row].SubItems[(int)Col.Idx].Text = "0x" + listHeaders[_row].Index.ToString("X4") ;
                        dListViewStartup.Items[_row].SubItems[(int)Col.Chn].Text = "-";
                        dListViewStartup.Items[_row].SubItems[(int)Col.Comm].Text = "Sub: " + listHeaders[_row].SubIndex.ToString("D1") + " Service: 0x" + listHeaders[_row].Service.ToString("X2") + " OpCode: 0x" + listHeaders[_row].OpCode.ToString("X2") + " Flag: 0x" + listHeaders[_row].Flag.ToString("X2") ;
                    }
                    else
                    {
                        dListViewStartup.Items[_row].SubItems[(int)Col.Idx].Text = "-";
                        dListViewStartup.Items[_row].SubItems[(int)Col.Chn].Text = "-";
                    }

                    // The Comm cell is filled from the slave's comment list for every row.
                    // CommentFromParameters returns an empty string for protocols other than CoE
                    // and SoE, and when no comment matches.
                    dListViewStartup.Items[_row].SubItems[(int)Col.Comm].Text = CommentFromParameters(listHeaders[_row].Index, listHeaders[_row].SubIndex, (MailTypes)listHeaders[_row].MailType, actualSlave.commentList);
                    return true;
                }
                return false;
            }
            catch
            {
                // An exception counts as filled, so a broken row is not retried forever.
                return true;
            }
        }
        /// <summary>
        /// Filling the data format in the list view.
        /// </summary>
        /// <param name="row">Actual row number.</param>
        /// <returns>Returns with true if the cell is finished.</returns>
        private bool FilldListViewStartup_DataFormat(int row)
        {
            try
            {
                // Only CoE and SoE rows need a lookup; other protocols finish at once.
                if (listHeaders[row].MailType == (byte)MailTypes.ECT_MBXPROT_COE) // CoE
                {
                    return Get_CoE_ParDataFormat(row);
                }
                else if (listHeaders[row].MailType == (byte)MailTypes.ECT_MBXPROT_SOE) // SoE
                {
                    return Get_SoE_ParDataFormat(row);
                }
                return true;
            }
            catch
            {
                // After the prompt, the step still reports finished, so the row does not raise the
                // same error on every call.
                stopTimer = MessageHalt("Data format error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC03E", true);
                return true;
            }
        }
        /// <summary>
        /// Filling the name of the parameter in the list view.
        /// </summary>
        /// <param name="row">Actual row number.</param>
        /// <returns>Returns with true if the cell is finished.</returns>
        private bool FilldListViewStartup_Name(int row)
        {
            try
            {
                if (listHeaders[row].MailType == (byte)MailTypes.ECT_MBXPROT_COE) // CoE
                {
                    return Get_CoE_ParName(row);
                }
                else if (listHeaders[row].MailType == (byte)MailTypes.ECT_MBXPROT_SOE) // SoE
                {
                    return Get_SoE_ParName(row);
                }
                else if (listHeaders[row].MailType == (byte)MailTypes.ECT_MBXPROT_EOE) // EoE
                {
                    // EoE entries with Service 2 get a fixed label. Other EoE entries keep an
                    // empty name.
                    if (listHeaders[row].Service == 0x2)
                    {
                        dListViewStartup.Items[row].SubItems[(int)Col.Name].Text = "EoE Init Command";
                    }
                    return true;
                }
                return true;
            }
            catch
            {
                stopTimer = MessageHalt("Name error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC03F", true);
                return true;
            }
        }
        /// <summary>
        /// Filling the name of the parameter for CoE pipe.
        /// </summary>
        /// <param name="listIndex">Actual list index.</param>
        /// <returns>Returns with true if the cell is finished.</returns>
        private bool Get_CoE_ParName(int listIndex)
        {
            // Without a CoE interface there is nothing to wait for, so the step finishes (true at
            // the end).
            if (actualSlave.mailCoE != null)
            {
                // Returns false, meaning try again on a later call, until the dictionary list is
                // ready.
                if (actualSlave.mailCoE.IsListRdy())
                {
                    ushort idnnum = listHeaders[listIndex].Index;
                    byte subindex = listHeaders[listIndex].SubIndex;
                    // Rdy reads the name. Err and NotExist write a placeholder and finish. Any
                    // other state returns false, so the row is polled again.
                    if ((infSt = actualSlave.mailCoE.IsSDOInfoRdy(idnnum, subindex)) == InfoState.Rdy)
                    {
                        // getting information state
                        string parName = "";
                        // If reading the name fails despite Rdy, false is returned and the lookup
                        // is repeated.
                        if (actualSlave.mailCoE.GetSDOInfo(idnnum, subindex, MailCoE.SDOInfoSel.Name, ref parName))
                        {
                            dListViewStartup.Items[listIndex].SubItems[(int)Col.Name].Text = parName;
                            return true;
                        }
                    }
                    else
                    {
                        if (infSt == InfoState.Err)
                        {
                            dListViewStartup.Items[listIndex].SubItems[(int)Col.Name].Text = "NoName";
                            return true;
                        }
                        else if (infSt == InfoState.NotExist)
                        {
                            dListViewStartup.Items[listIndex].SubItems[(int)Col.Name].Text = "Not exist, or offline mode!";
                            return true;
                        }
                    }
                    return false;
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Filling parameter data format on the SoE pipe.
        /// </summary>
        /// <param name="listIndex">Actual list index number.</param>
        /// <returns>Returns with true if the cell is finished.</returns>
        private bool Get_SoE_ParDataFormat(int listIndex)
        {
            if (actualSlave.mailSoE != null)
            {
                if (actualSlave.mailSoE.IsListRdy())
                {
                    tSoEParam par = null;
                    List<string> dataObjects = null;
                    ushort idnnum = listHeaders[listIndex].Index;
                    byte channel = listHeaders[listIndex].SubIndex;

                    if (actualSlave.mailSoE.GetSoEPar(idnnum, channel, ref par) && par != null)
                    {
                        // it known valid
                        if (actualSlave.mailSoE.GetData(par.GetIDNNum(), channel, attrReq.Attribute, ref tempString, ref temporaryAccessState)) // noAsk = 1
                        {
                            // ok, newAsk, startup type detection
                            if (temporaryAccessState == commStat.Stat_Error)
                            {
                                // a communication error has been occured
                                return true;
                            }
                            // no communication error
                            tSoEParam newPar = new tSoEParam(0);
                            // A scratch parameter gets the slave's attribute, so the startup bytes
                            // are decoded with the right type. tempInt receives SetAttr's size
                            // correction.
                            if (newPar.SetAttr(par.GetDataByte2(attrReq.Attribute), 0, ref tempInt))
                            {
                                // Decodes the stored startup bytes, not the slave's live value.
                                if (newPar.SetData(listDatas[listIndex], 64))
                                {
                                    // One decoded value is shown as is, several show the list
                                    // label, and zero values leave the cell unchanged.
                                    dataObjects = newPar.GetData();
                                    if (dataObjects.Count > 0)
                                        dListViewStartup.Items[listIndex].SubItems[(int)Col.Data].Text =
                                            (dataObjects.Count == 1) ?
                                                newPar.GetData()[0]
                                            : ZentaDex_Resource.SOE_TXT_LIST;
                                }
                                else
                                {
                                    // parameter not read yet or reading error
                                    dListViewStartup.Items[listIndex].SubItems[(int)Col.Data].Text = "Err";
                                }
                            }
                            else
                            {
                                // error on attribute reading
                                dListViewStartup.Items[listIndex].SubItems[(int)Col.Data].Text = "Err";
                            }
                            // Finished whether decoding succeeded or wrote Err.
                            return true;
                        }
                        else if (temporaryAccessState == commStat.Stat_Error)
                        {
                            // a communication error has been occured
                            par.ChangeCommunicationState(commStat.Stat_Init);
                            // A communication error resets the parameter to Init and ends this
                            // step for the row.
                            return true;
                        }
                    }
                    else
                    {
                        // parameter not known in list
                        return false;
                    }
                }
                // False while the IDN list is not ready, or when GetData neither succeeded nor
                // reported an error, so the row is tried again.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Filling parameter data format on the CoE pipe.
        /// </summary>
        /// <param name="listIndex">Actual list index number.</param>
        /// <returns>Returns with true if the cell is finished.</returns>
        private bool Get_CoE_ParDataFormat(int listIndex)
        {
            // Single-access entries are decoded through the dictionary. Complete-access entries
            // (non-zero Flag) show raw bytes via byteArrToString.
            if (listHeaders[listIndex].Flag == 0x00)
            {
                if (actualSlave.mailCoE != null)
                {
                    if (actualSlave.mailCoE.IsListRdy())
                    {
                        ushort idnnum = listHeaders[listIndex].Index;
                        byte subindex = listHeaders[listIndex].SubIndex;
                        if ((infSt = actualSlave.mailCoE.IsSDOInfoRdy(idnnum, subindex)) == InfoState.Rdy)
                        {
                            // tEntry and valueTextList are shared fields, reused for every row.
                            if (actualSlave.mailCoE.GetEntry(idnnum, subindex, ref tEntry))
                            {
                                // Decodes the row's stored data with the entry's type. One text is
                                // shown directly; several give COMPOUND.
                                if (MailCoE.getSimpleTextFromValue(
                                    idnnum,
                                    subindex,
                                    listDatas[listIndex],
                                    tEntry.DataType,
                                    ref valueTextList))
                                {
                                    // written OK
                                    if (valueTextList.Count == 1)
                                    {
                                        dListViewStartup.Items[listIndex].SubItems[(int)Col.Data].Text =
                                            valueTextList[0];
                                    }
                                    else
                                    {
                                        dListViewStartup.Items[listIndex].SubItems[(int)Col.Data].Text = "COMPOUND";
                                    }
                                }
                                else
                                {
                                    dListViewStartup.Items[listIndex].SubItems[(int)Col.Data].Text = "VALUE ERROR";
                                }
                                return true;
                            }
                        }
                        else
                        {
                            if (infSt == InfoState.Err)
                            {
                                dListViewStartup.Items[listIndex].SubItems[(int)Col.Data].Text = "Info Error";
                                return true;
                            }
                            else if (infSt == InfoState.NotExist)
                            {
                                // Objects the dictionary reports as not existing fall back to the
                                // formatted raw bytes.
                                dListViewStartup.Items[listIndex].SubItems[(int)Col.Data].Text = byteArrToString(listDatas[listIndex], true);
                                return true;
                            }
                        }
                        // Pending SDO info, or a failed GetEntry, returns false so the row is
                        // tried again.
                        return false;
                    }
                    return false;
                }
                // startupCmd is not CoE!?
                return true;
            }
            else
            {
                dListViewStartup.Items[listIndex].SubItems[(int)Col.Data].Text = byteArrToString(listDatas[listIndex], true);
                return true;
            }
        }
        /// <summary>
        /// Filling parameter name on the SoE pipe.
        /// </summary>
        /// <param name="listIndex">Actual list index number.</param>
        /// <returns>Returns with true if the cell is finished.</returns>
        private bool Get_SoE_ParName(int listIndex)
        {
            if (actualSlave.mailSoE != null)
            {
                if (actualSlave.mailSoE.IsListRdy())
                {
                    tSoEParam par = null;
                    ushort idnnum = listHeaders[listIndex].Index;
                    byte channel = listHeaders[listIndex].SubIndex;
                    // Unlike the data format lookup, an IDN missing from the slave's parameter
                    // list finishes here with Name Error.
                    if (actualSlave.mailSoE.GetSoEPar(idnnum, channel, ref par) && par != null)
                    {
                        // it known valid
                        if ((par.AttrRdy & attrReq.Name) == attrReq.Name)
                        {
                            // A name that has already been read is shown at once.
                            dListViewStartup.Items[listIndex].SubItems[(int)Col.Name].Text = par.Name;
                            return true;
                        }
                        else
                        {
                            // Otherwise GetData is asked for the name. The row stays pending
                            // (false) until the name arrives, unless the access state reports an
                            // error.
                            if (!actualSlave.mailSoE.GetData(par.GetIDNNum(), channel, attrReq.Name, ref tempString, ref temporaryAccessState))
                            {
                                if (temporaryAccessState == commStat.Stat_Error)
                                {
                                    dListViewStartup.Items[listIndex].SubItems[(int)Col.Name].Text = "Name Error";
                                    return true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // error
                        dListViewStartup.Items[listIndex].SubItems[(int)Col.Name].Text = "Name Error";
                        return true;
                    }

                    return false;
                }
                return false;
            }
            else
            {
                // startupCmd is not SoE!?
            }
            return true;
        }
        /// <summary>
        /// Opens a list operations dialog.
        /// </summary>
        /// <param name="sender">An object.</param>
        /// <param name="e">Event data.</param>
        private void nctButton_ListOperations_Click(object sender, EventArgs e)
        {
            ECAT.StartupAdvanced dlg = new ECAT.StartupAdvanced();

            // Ignored while a check runs or while the rows are being rebuilt.
            if (checkInProgress)
            {
                return;
            }
            if (!dListViewStartupRdy)
            {
                return;
            }

            stopTimer = false;
            dlg.Init(actualSlave);
            if (dlg.ShowDialog() != DialogResult.Cancel)
            {
                int selectedOperation = dlg.SelectedOperation;
                if (selectedOperation == 0 || selectedOperation == 1)
                {
                    // startup check or list update
                    stStartupCheck = stStChk.SaveChannel;
                    // Resets the counter that GetS17 uses to give up waiting for the IDN list.
                    timeOutCounter = 0;
                    checkInProgress = true;
                }
                // Whatever the operation, a reload request from the dialog rebuilds all rows.
                if (dlg.ReloadRequest)
                {
                    // list modified
                    dListViewStartupRdy = false;
                    createDListViewRows();
                }
            }
            stopTimer = false;
        }
        /// <summary>
        /// Convertes a string to transition flags.
        /// </summary>
        /// <param name="tranString">A transition string.</param>
        /// <returns>Returns with transition value.</returns>
        public static ExtraFlags tranFromStr(string tranString)
        {
            // Case-insensitive. EXCLUDED maps to ExtraFlags.StateMask; UNDEFINED and any unknown
            // text map to ExtraFlags.UNDEFINED. A null string throws.
            switch (tranString.ToUpper())
            {
                case "IP":
                    return ExtraFlags.IP;
                case "PS":
                    return ExtraFlags.PS;
                case "PI":
                    return ExtraFlags.PI;
                case "SP":
                    return ExtraFlags.SP;
                case "SO":
                    return ExtraFlags.SO;
                case "SI":
                    return ExtraFlags.SI;
                case "OS":
                    return ExtraFlags.OS;
                case "OP":
                    return ExtraFlags.OP;
                case "OI":
                    return ExtraFlags.OI;
                case "EXCLUDED":
                    return ExtraFlags.StateMask;
                case "UNDEFINED":
                    return ExtraFlags.UNDEFINED;
                default:
                    return ExtraFlags.UNDEFINED;
            }
        }
        /// <summary>
        /// Fill combobox items.
        /// </summary>
        /// <returns>Returns with transition list.</returns>
        public static List<string> generateTransitionList()
        {
            // Names and order come from the Transitions enum. isStateTansitionAllowed compares
            // against the upper-case form of these names.
            return new List<string>()
            {
                Transitions.IP.ToString(),
                Transitions.PS.ToString(),
                Transitions.PI.ToString(),
                Transitions.SP.ToString(),
                Transitions.SO.ToString(),
                Transitions.SI.ToString(),
                Transitions.OS.ToString(),
                Transitions.OP.ToString(),
                Transitions.OI.ToString(),
                Transitions.Excluded.ToString(),
                Transitions.Undefined.ToString()
            };
        }
        /// <summary>
        /// Convert transition flags to string.
        /// </summary>
        /// <param name="iFlag">Transition flags.</param>
        /// <returns>Returns with transition state.</returns>
        public static string strFromTran(ExtraFlags iFlag)
        {
            // Keeps bits 1 to 4 and names the result by Transitions. Example: flags 0b0000_0111
            // give 0b0000_0110 (6); if Transitions has no member with that value, ToString gives
            // "6".
            return ((Transitions)(byte)((byte)iFlag & 0b00011110)).ToString();
        }
        /// <summary>
        /// Reload a specific item.
        /// </summary>
        /// <param name="_row">Actual row number.</param>
        private void reloadRowAfterClear(int _row)
        {
            // Blanks one subitem per column. The row header number is kept.
            for (int i = 0; i < dListViewStartup.Columns.Count; i++)
            {
                dListViewStartup.Items[_row].SubItems[i].Text = "";
            }
            listDatas[_row] = null;
            dListViewStartup.Items[_row].Tag = (StartupViewRowInfo)0;
        }
        /// <summary>
        /// Erase the error state of a SoE object.
        /// </summary>
        /// <param name="listIndex">Actual list index number.</param>
        private void eraseParamErrorState(int listIndex)
        {
            try
            {
                // Dispatches by the row's protocol. Exceptions are swallowed, so a failed reset
                // does not affect row filling.
                if (listHeaders[listIndex].MailType == (byte)MailTypes.ECT_MBXPROT_COE) // CoE
                {
                    eraseCoE_StatError(listIndex);
                }
                else if (listHeaders[listIndex].MailType == (byte)MailTypes.ECT_MBXPROT_SOE) // SoE
                {
                    eraseSoE_StatError(listIndex);
                }
            }
            catch
            {
                // Errro on parameter error state reset
            }
        }
        /// <summary>
        /// Erase the error state of a parameter object on the SoE pipe.
        /// </summary>
        /// <param name="listIndex">Actual list index number.</param>
        private void eraseSoE_StatError(int listIndex)
        {
            tSoEParam par = null;
            if (actualSlave.mailSoE != null)
            {
                
                // Looks the parameter up by IDN and channel. Only a parameter in Stat_Error is set
                // back to Stat_Init; other states are left alone.
                if (actualSlave.mailSoE.GetSoEPar(
                    listHeaders[listIndex].Index,
                    listHeaders[listIndex].SubIndex,
                    ref par))
                {
                    if (par!=null)
                    {
                        if (par.CommunicationState == commStat.Stat_Error)
                        {
                            par.ChangeCommunicationState(commStat.Stat_Init);
                        }
                    }
                } 
                else
                {
                    // error                    
                }
            }
            else
            {
                // slave do not supports SoE
            }
        }
        /// <summary>
        /// Erase the error state of a parameter object on the CoE pipe.
        /// </summary>
        /// <param name="listIndex">Actual list index number.</param>
        private void eraseCoE_StatError(int listIndex)
        {
            
        }
        /// <summary>
        /// State machine controller for start up and parameter list check.
        /// </summary>
        /// <returns>Return with false if the state machine idles.</returns>
        private bool stateMachineStartupChecker()
        {
            switch (stStartupCheck)
            {
                //  0, Inheritance values for new start up items.
                case stStChk.Idle:
                    return false;
                // GetActDriveNo is read twice: once as the channel to restore at the end, and once
                // as the first channel to check.
                case stStChk.SaveChannel:
                    // save actual PIC number 
                    saveChannelNo = actualSlave.mailSoE.GetActDriveNo;
                    checkChannelNo = actualSlave.mailSoE.GetActDriveNo;
                    // go to the next state
                    stStartupCheck = stStChk.GetS17;                   
                    return true;
                //  1,
                case stStChk.GetS17:
                    // get list of the PICs
                    if (actualSlave.Connected)
                    {
                        // SoE must be in the protocol mask, and the SoE interface must exist.
                        if ((actualSlave.mailProt & MailProt.SOE) == MailProt.SOE && actualSlave.mailSoE != null)
                        {
                            // Switches the SoE interface to the channel under check. From here
                            // until Error, Success or Cancel, the active channel can differ from
                            // saveChannelNo.
                            if (!actualSlave.mailSoE.SetActualDriveNumber(checkChannelNo))
                            {
                                // error on channel set
                                errStr = "Invalid channel!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B5";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }
                            else
                            {
                                // While the IDN list is not ready, this state repeats, bounded by
                                // the timeout counter below.
                                if (actualSlave.mailSoE.IsListRdy())
                                {
                                    gParS18 = null;
                                    gParS19 = null;
                                    // The channel's full IDN list. Every IDN in it gets a
                                    // list-index request in StListReq.
                                    listAllIDNs = actualSlave.mailSoE.GetIDNList();
                                    if (listAllIDNs != null)
                                    {
                                        // The non-short-circuit | runs both lookups, so gParS18
                                        // and gParS19 are both filled even when the first
                                        // succeeds. The branch is taken if at least one exists.
                                        if (actualSlave.mailSoE.GetSoEPar(18, checkChannelNo, ref gParS18) | actualSlave.mailSoE.GetSoEPar(19, checkChannelNo, ref gParS19))
                                        {
                                            // S19 is requested first and S18 second, so when both
                                            // exist the state set last (GetS18AttrResp) wins, and
                                            // S19's attribute is requested again after S18's
                                            // value.
                                            if (gParS19 != null)
                                            {
                                                // S0-19 
                                                // clears the attribute and the value flags and the communication state
                                                gParS19.AttrRdy &= ~(attrReq.Attribute | attrReq.Value);
                                                // Clearing the ready flags and the communication
                                                // state makes the later checks wait for this fresh
                                                // read instead of seeing old data.
                                                gParS19.ChangeCommunicationState(commStat.Stat_Init);
                                                if (!actualSlave.mailSoE.NewAskReq(
                                                        19,
                                                        attrReq.Attribute,
                                                        false))
                                                {
                                                    // error exit
                                                    errStr = "Request error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B8";
                                                    stStartupCheck = stStChk.Error;
                                                    return true;
                                                }                                                    
                                                stStartupCheck = stStChk.GetS19AttrResp;
                                            }
                                            if (gParS18 != null)
                                            {
                                                // S0-18
                                                // clears the attribute and the value flags and the communication state
                                                gParS18.AttrRdy &= ~(attrReq.Attribute | attrReq.Value);
                                                gParS18.ChangeCommunicationState(commStat.Stat_Init);
                                                if (!actualSlave.mailSoE.NewAskReq(
                                                        18,
                                                        attrReq.Attribute,
                                                        false))
                                                {
                                                    // error exit
                                                    errStr = "Request error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B8";
                                                    stStartupCheck = stStChk.Error;
                                                    return true;
                                                }                                                   
                                                stStartupCheck = stStChk.GetS18AttrResp;
                                            }

                                            // clear lists
                                            listS18 = null;
                                            listS19 = null;
                                            // The required list starts empty; StListReq refills it
                                            // from S18 and S19.
                                            listS18S19Req = new List<ushort>();


                                            // progress bar
                                            NCTProgressBarBox.SetValue(10);
                                            // The progress box and the disabled menus stay until
                                            // Error, Success or a cancel in the dialog.
                                            // disEcatMenu must have been set through
                                            // SetDisEnaMenuFunc before a check starts.
                                            NCTProgressBarBox.Show(null, "Wait...");
                                            disEcatMenu();

                                            return true;
                                        }
                                        else
                                        {
                                            // S-0-0018 and S-0-0019 not exist!
                                            errStr =
                                                ZentaDex_Resource.SOE_TXT_NOIDNS18 + "\n" +
                                                ZentaDex_Resource.SOE_TXT_NOIDNS19;
                                            stStartupCheck = stStChk.Error;
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        // S-0-0017 not exists!
                                        errStr = 
                                            ZentaDex_Resource.SOE_TXT_NOIDNS17 + "\n" +
                                            ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC078";
                                        stStartupCheck = stStChk.Error;
                                        return true;
                                    }
                                }
                                else
                                {
                                    // do nothing.
                                    if (timeOutCounter++ > 10)
                                    {
                                        // Reached when the post-increment test saw an old value
                                        // above 10, i.e. on the twelfth call that found the list
                                        // not ready. List Operations and Retry reset the counter.
                                        errStr = 
                                            ZentaDex_Resource.SOE_TXT_NOIDNS17 + "\n" +
                                            ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC077";
                                        stStartupCheck = stStChk.Error;
                                    }
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            errStr = ZentaDex_Resource.PAR_MSG_SOENOTSUPPORTED; // A slave nem tud SoE-t!
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    else
                    {
                        errStr = ZentaDex_Resource.PAR_MSG_DEVICENOTCONNECTED; // Nem létezik kommunikáció!
                        stStartupCheck = stStChk.Error;
                        return true;
                    }
                //  2, PIC3 read attribute response wait
                case stStChk.GetS18AttrResp:
                    // Polls the parameter filled in GetS17. Stat_OK with the attribute flag
                    // requests the value; Stat_OK without the flag, or Stat_Error, fails; any
                    // other state keeps waiting.
                    if (gParS18.CommunicationState == commStat.Stat_OK)
                    {
                        // PIC3 exists
                        if ((gParS18.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                        {
                            // attribute reading OK
                            if (!actualSlave.mailSoE.NewAskReq(
                                18,
                                attrReq.Value,
                                false))
                            {
                                errStr = "Request error: S-0-0018!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B8";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }
                            // read PIC3 attribute

                            stStartupCheck = stStChk.GetS18ValResp;
                            return true; // forever in this state
                        }
                        else
                        {
                            // PIC attribute not ready
                            errStr = "Attribute error: S-0-0018!";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    else 
                    {
                        if (gParS18.CommunicationState == commStat.Stat_Error)
                        {
                            // PIC3 attribute error
                            errStr = "Attribute error: S-0-0018!";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    return true;  // forever in this state
                //  3, PIC3 read value response wait
                case stStChk.GetS18ValResp:                  
                    // Same polling for the value. Once the value is in, S18's IDN list is
                    // extracted from it.
                    if (gParS18.CommunicationState == commStat.Stat_OK)
                    {
                        // PIC3 exists
                        if ((gParS18.AttrRdy & attrReq.Value) == attrReq.Value)
                        {
                            // value reading OK
                            // read PIC3 value
                            listS18 = gParS18.GetIDNList();
                            // A null list means the value could not be read as an IDN list.
                            if (listS18 != null)
                            {
                                // S-0-0018 is ready
                                NCTProgressBarBox.SetValue(20);
                                // If S19 exists, its attribute is requested now, whether or not
                                // GetS17 already requested it.
                                if (gParS19 != null)
                                {
                                    if (!actualSlave.mailSoE.NewAskReq(
                                            19,
                                            attrReq.Attribute,
                                            false))
                                    {
                                        errStr = "Request error: S-0-0019!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B8";
                                        stStartupCheck = stStChk.Error;
                                        return true;
                                    }

                                    stStartupCheck = stStChk.GetS19AttrResp;
                                }
                                else
                                {
                                    // Without S19, the list comparison starts straight away.
                                    stStartupCheck = stStChk.StListReq;
                                }
                            }
                            else
                            {
                                // error on value read
                                errStr = 
                                    ZentaDex_Resource.SOE_TXT_NOIDNS18 + "\n" +
                                    ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC079";
                                stStartupCheck = stStChk.Error;
                            }
                        }
                        else
                        {
                            // PIC attribute not ready
                            errStr = "Value error: S-0-0018!";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    else 
                    {
                        if (gParS18.CommunicationState == commStat.Stat_Error)
                        {
                            // PIC3 value error
                            errStr = "Value error: S-0-0018!";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    return true;
                //  4, PIC2 read attribute response wait
                case stStChk.GetS19AttrResp:
                    // Same attribute polling for S19. It is reached from GetS17 when only S19
                    // exists, or from GetS18ValResp.
                    if (gParS19.CommunicationState == commStat.Stat_OK)
                    {
                        // PIC2 exists
                        if ((gParS19.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                        {
                            // attribute reading OK
                            if (!actualSlave.mailSoE.NewAskReq(
                                    19,
                                    attrReq.Value,
                                    false))
                            {
                                errStr = "Request error: S-0-0019!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B8";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }                            

                            stStartupCheck = stStChk.GetS19ValResp;
                            return true; // forever in this state
                        }
                        else
                        {
                            // PIC attribute not ready
                            errStr = "Attribute error: S-0-0019!";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    else 
                    {
                        if (gParS19.CommunicationState == commStat.Stat_Error)
                        {
                            // PIC2 attribute error
                            errStr = "Attribute error: S-0-0019!";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    return true; // forever in this state
                //  5, PIC2 read value response wait
                case stStChk.GetS19ValResp:
                    if (gParS19.CommunicationState == commStat.Stat_OK)
                    {
                        // PIC2 exists
                        if ((gParS19.AttrRdy & attrReq.Value) == attrReq.Value)
                        {
                            // value reading OK
                            // read PIC2 value
                            listS19 = gParS19.GetIDNList();
                            // A null list fails the check, just as for S18.
                            if (listS19 != null)
                            {
                                // S-0-0019 is ready
                                NCTProgressBarBox.SetValue(30);
                                stStartupCheck = stStChk.StListReq;
                            }
                            else
                            {
                                // error on value read
                                errStr = 
                                    ZentaDex_Resource.SOE_TXT_NOIDNS19 + "\n" +
                                    ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC079";
                                stStartupCheck = stStChk.Error;
                            }
                        }
                        else
                        {
                            // PIC attribute not ready
                            errStr = "Value error: S-0-0019!";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    else 
                    {
                        if (gParS19.CommunicationState == commStat.Stat_Error)
                        {
                            // PIC2 value error
                            errStr = "Value error: S-0-0019!";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    return true;
                //  6, Ask for data of the shadow register: Read commands ended?
                case stStChk.StListReq:
                    // Fresh result lists for this pass. reqForListIndexCallBack fills them, and
                    // the checker dialog reads them.
                    listMissingIDNs = new List<ushort>();
                    listMultipleIDNs = new List<ushort>();
                    listInvalidTransition = new List<ushort>();
                    // Required IDNs are S18's followed by S19's. An IDN present in both appears
                    // twice.
                    listS18S19Req = new List<ushort>();
                    if (listS18 != null)
                        listS18S19Req.AddRange(listS18);
                    if (listS19 != null)
                        listS18S19Req.AddRange(listS19);
                    // One request per IDN in the channel's full list; the callback counts answers
                    // up to this number.
                    sentCallCount = listAllIDNs.Count;
                    if (sentCallCount > 0)
                    {
                        gHead.Index = 0;
                        gHead.SubIndex = 0;
                        gHead.MailType = 0;
                        MailBox.MBCallBack callBackFunction = new MailBox.MBCallBack(reqForListIndexCallBack);
                        // Cleared before sending, so the callback accepts answers.
                        callbackError = false;
                        actCallCounter = 0;
                        // The wait state is set before the requests go out, because
                        // reqForListIndexCallBack rejects any answer that arrives while another
                        // state is active.
                        stStartupCheck = stStChk.StListIdle;
                        foreach (ushort iIndex in listAllIDNs)
                        {
                            gHead.Index = iIndex;
                            // SubIndex carries the checked channel in every request.
                            gHead.SubIndex = checkChannelNo;
                            // A refusal stops the pass. callbackError makes answers to requests
                            // already sent be ignored.
                            if (!MailBox.AskReq(gHead, null, 0, actualSlave.physNum, (MailTypes)gHead.MailType, MailRequest.MailReq_GetInitCmdListIndex, callBackFunction))
                            {
                                // AskReq error
                                callbackError = true;
                                errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC081\nAskReq error!";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }
                        }
                        return true;
                    }
                    else
                    {
                        // An empty IDN list skips the wait.
                        stStartupCheck = stStChk.StListResp;
                        return true;
                    }
                //  7, Wait for read commands response.
                case stStChk.StListIdle:
                    // waiting forever in this case on response
                    return true;
                //  8, Read commands response ended
                case stStChk.StListResp:
                    NCTProgressBarBox.SetValue(40);
                    // Names are fetched only for IDNs the checker will show as missing.
                    if (listMissingIDNs.Count > 0)
                    {
                        // only names!
                        stStartupCheck = stStChk.GetNameReq;
                        return true;
                    }
                    else
                    {
                        // finish
                        stStartupCheck = stStChk.ShowWindow;
                        return true;
                    }
                //  9, Missing check
                case stStChk.GetNameReq:
                    // IDNs the slave does not know are skipped here; GetNameResp then reports them
                    // as an error.
                    foreach (ushort iIndex in listMissingIDNs)
                    {
                        if (actualSlave.mailSoE.GetSoEPar(iIndex, checkChannelNo, ref gPar))
                        {
                            // A parameter that is still reading or writing cannot take a new
                            // request, so the check fails instead of waiting.
                            if (gPar.CommunicationState == commStat.Stat_Reading || gPar.CommunicationState == commStat.Stat_Writing)
                            {
                                // busy interface error
                                errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC156\nInterface busy!";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }
                            else
                            {
                                if (gPar.CommunicationState == commStat.Stat_Error)
                                {
                                    gPar.ChangeCommunicationState(commStat.Stat_Init); // erase error state
                                }
                            }
                            // Request name
                            actualSlave.mailSoE.NewAskReq(iIndex, checkChannelNo, attrReq.Name, false);                            
                        }
                    }
                    stStartupCheck = stStChk.GetNameResp;
                    return true;
                // 10, Missing Name response
                case stStChk.GetNameResp:
                    // Waits until every missing IDN's parameter is Stat_OK or Stat_Error. A failed
                    // name read does not stop the check.
                    foreach (ushort iIndex in listMissingIDNs)
                    {
                        if (actualSlave.mailSoE.GetSoEPar(iIndex, checkChannelNo, ref gPar))
                        {
                            if (gPar.CommunicationState != commStat.Stat_OK && gPar.CommunicationState != commStat.Stat_Error)
                            {
                                return true; // forever in this state
                            } 
                        }
                        else
                        {
                            errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE +" 0xC157\nIDN does not exit!";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    NCTProgressBarBox.SetValue(80);
                    stStartupCheck = stStChk.ShowWindow;
                    return true;
                // 11, 
                case stStChk.ShowWindow:
                    parDelStartup = true;
                    skipS15S16S24 = true;
                    parDelChannel = 0;
                    parSourceChannel = 0;
                    parSourceValue = 0;
                    // open dialg on to see the difference lists
                    stopTimer = true;
                    // A new dialog is created for each pass. It receives the lists from StListReq
                    // and the channel now set on the SoE interface.
                    startUpChecker = new ECAT.StartupChecker();
                    if(startUpChecker.Init(
                        // startup list data
                        actualSlave,
                        actualSlave.mailSoE.GetActDriveNo,
                        listS18S19Req,
                        listMissingIDNs,
                        listMultipleIDNs,
                        listInvalidTransition,
                        null
                        ))
                    {
                        if (parentForm != null)
                        {
                            // Centers the dialog horizontally over the parent and puts its bottom
                            // edge at the parent's vertical middle. Example: parent Y 100, parent
                            // height 400 and dialog height 200 give Y = 100 + 200 - 200 = 100.
                            startUpChecker.Location =
                                new System.Drawing.Point(
                                    parentForm.Location.X + parentForm.Width / 2 - startUpChecker.Width / 2,
                                    parentForm.Location.Y + parentForm.Height / 2 - startUpChecker.Height);
                        }
                        NCTProgressBarBox.SetValue(100);
                        // OK starts the write phase, Retry reruns the check on another channel,
                        // and any other result ends the check.
                        switch (startUpChecker.ShowDialog())
                        {
                            case DialogResult.OK:
                                // take action
                                skipS15S16S24 = startUpChecker.SkipS15S16S24;
                                // The dialog's choices are copied before it is left for garbage
                                // collection.
                                parDelStartup = startUpChecker.DelStartup;
                                parDelChannel = startUpChecker.DelChannel;
                                parSourceChannel = startUpChecker.SourceChannel;
                                parSourceValue = startUpChecker.SourceValue;

                                // perform operations
                                stStartupCheck = (parDelStartup) ? stStChk.DelStartupCh : stStChk.GetAttrReq;

                                // Set missing item list for the operations
                                if (parDelStartup)
                                {
                                    // When the channel's entries are deleted, every required IDN
                                    // has to be written again, so the missing list becomes all of
                                    // S18 and S19.
                                    listMissingIDNs.Clear();
                                    if (listS18 != null)
                                        listMissingIDNs.AddRange(listS18);
                                    if (listS19 != null)
                                        listMissingIDNs.AddRange(listS19);
                                }
                                if (skipS15S16S24)
                                {
                                    // IDNs 15, 16 and 24 are taken out of the list to write when
                                    // the dialog asked to skip them.
                                    if (listMissingIDNs.Contains(15)) listMissingIDNs.Remove(15);
                                    if (listMissingIDNs.Contains(16)) listMissingIDNs.Remove(16);
                                    if (listMissingIDNs.Contains(24)) listMissingIDNs.Remove(24);
                                }

                                stopTimer = false;
                                return true;
                            case DialogResult.Retry:

                                // Retry keeps saveChannelNo, so the channel that was active before
                                // the first pass is still the one restored at the end.
                                timeOutCounter = 0;
                                checkChannelNo = (byte)startUpChecker.SourceChannel;
                                stStartupCheck = stStChk.GetS17;
                                stopTimer = false;
                                return true;
                            case DialogResult.Cancel:
                            default:
                                // restore original channel
                                NCTProgressBarBox.SetValue(100);
                                enaEcatMenu();
                                stopTimer = false;
                                if (saveChannelNo != actualSlave.mailSoE.GetActDriveNo)
                                {
                                    actualSlave.mailSoE.SetActualDriveNumber(saveChannelNo);
                                }
                                stStartupCheck = stStChk.Idle;
                                return true;
                        }
                        
                    }
                    else
                    {
                        // A failed dialog initialization becomes an error with only a code.
                        errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC158";
                        stStartupCheck = stStChk.Error;
                        return true;
                    }
                // ...., Delete startup list of channel.
                case stStChk.DelStartupCh:
                    {
                        // This delete header sets only SubIndex (the channel) and MailType 0,
                        // whereas the single-row delete in nctButton_DelInitCmd_Click sets
                        // ListIndex.
                        MBDataHeader gDelHead = new MBDataHeader();
                        gDelHead.SubIndex = checkChannelNo;
                        gDelHead.MailType = 0; // ERR
                        MailBox.AskReq(gDelHead, new byte[0], 0, actualSlave.physNum, (MailTypes)gDelHead.MailType, MailRequest.MailReq_DelInitCmd, null);
                        // With nothing to write, the check ends successfully.
                        if (listMissingIDNs.Count > 0)
                        {
                            stStartupCheck = stStChk.GetAttrReq;
                            return true;
                        }
                        else
                        {
                            stStartupCheck = stStChk.Success;
                            return true;
                        }
                    }
                // ...., Get attribute request 
                case stStChk.GetAttrReq:
                    // Requests the attribute of every missing IDN in one pass. IDNs the slave does
                    // not know are skipped here, but GetAttrResp fails on them.
                    foreach (ushort iMissingIDN in listMissingIDNs)
                    {
                        if (actualSlave.mailSoE.GetSoEPar(iMissingIDN, checkChannelNo, ref gPar))
                        {
                            if (gPar.CommunicationState == commStat.Stat_Reading || gPar.CommunicationState == commStat.Stat_Writing)
                            {
                                // busy interface error
                                errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC080\nInterface busy!";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }
                            else
                            {
                                if (gPar.CommunicationState == commStat.Stat_Error)
                                {
                                    gPar.ChangeCommunicationState(commStat.Stat_Init); // erase error state
                                }
                            }
                            // Request attribute
                            if (!actualSlave.mailSoE.NewAskReq(iMissingIDN, checkChannelNo, attrReq.Attribute, false))
                            {
                                errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC07F\nAskReq error!";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }
                        }
                    }
                    stStartupCheck = stStChk.GetAttrResp;
                    return true;
                // ...., Get attribute response.
                case stStChk.GetAttrResp:
                    // Unlike the name phase, a parameter that ends in Stat_Error fails the whole
                    // check here.
                    foreach (ushort iMissingIDN in listMissingIDNs)
                    {
                        if (actualSlave.mailSoE.GetSoEPar(iMissingIDN, checkChannelNo, ref gPar))
                        {
                            if (gPar.CommunicationState != commStat.Stat_OK && gPar.CommunicationState != commStat.Stat_Error)
                            {
                                return true; // forever in this state
                            }
                            else if (gPar.CommunicationState == commStat.Stat_Error)
                            {
                                errStr = "Attribute reading error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC181";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }
                        }
                        else
                        {
                            errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC083";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    NCTProgressBarBox.SetValue(80);
                    stStartupCheck = stStChk.GetValueReq;
                    return true;
                // ...., 
                case stStChk.GetValueReq:
                    // Same pattern as GetAttrReq, requesting values instead of attributes.
                    foreach (ushort iMissingIDN in listMissingIDNs)
                    {
                        if (actualSlave.mailSoE.GetSoEPar(iMissingIDN, checkChannelNo, ref gPar))
                        {
                            if (gPar.CommunicationState == commStat.Stat_Reading || gPar.CommunicationState == commStat.Stat_Writing)
                            {
                                // busy interface error
                                errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC080\nInterface busy!";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }
                            else
                            {
                                if (gPar.CommunicationState == commStat.Stat_Error)
                                {
                                    gPar.ChangeCommunicationState(commStat.Stat_Init); // erase error state
                                }
                            }
                            // Request value
                            if (!actualSlave.mailSoE.NewAskReq(iMissingIDN, checkChannelNo, attrReq.Value, false))
                            {
                                errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC07F\nAskReq error!";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }
                        }
                    }
                    stStartupCheck = stStChk.GetValueResp;
                    return true;
                // ...., 
                case stStChk.GetValueResp:
                    // Waits for every value. An error state or an unknown IDN fails the check.
                    foreach (ushort iMissingIDN in listMissingIDNs)
                    {
                        if (actualSlave.mailSoE.GetSoEPar(iMissingIDN, checkChannelNo, ref gPar))
                        {
                            if (gPar.CommunicationState != commStat.Stat_OK && gPar.CommunicationState != commStat.Stat_Error)
                            {
                                return true; // forever in this state
                            }
                            else if (gPar.CommunicationState == commStat.Stat_Error)
                            {
                                errStr = "Value reading error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC082";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }
                        }
                        else
                        {
                            errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC083";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    NCTProgressBarBox.SetValue(80);
                    // send req value states
                    if (parSourceValue == (int)StartupValueSource.Default)
                    {
                        // Default values are read only for the Default source. Actual and Zeros go
                        // straight to writing.
                        stStartupCheck = stStChk.GetDefValReq;
                    }
                    else
                    {
                        stStartupCheck = stStChk.SendValReq;
                    }
                    return true;
                case stStChk.GetDefValReq:
                    // An empty list has nothing to write, so the check ends successfully.
                    if (listMissingIDNs.Count > 0)
                    {
                        foreach (ushort iMissingIDN in listMissingIDNs)
                        {
                            if (actualSlave.mailSoE.GetSoEPar(iMissingIDN, checkChannelNo, ref gPar))
                            {
                                if (gPar.CommunicationState == commStat.Stat_Reading || gPar.CommunicationState == commStat.Stat_Writing)
                                {
                                    errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC160\nDefault value reading: interface busy!"; // Az SoE interface foglalt a defailt érték olvasásakor!
                                    stStartupCheck = stStChk.Error;
                                    return true;
                                }
                                if (gPar.CommunicationState == commStat.Stat_Error)
                                {
                                    // clear error state
                                    gPar.ChangeCommunicationState(commStat.Stat_Init);
                                }
                                // read default value
                                if (!actualSlave.mailSoE.NewAskReq(iMissingIDN, checkChannelNo, attrReq.Default, false))
                                {
                                    errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC161\nDefault value: AskReq error!";
                                    stStartupCheck = stStChk.Error;
                                    return true;
                                }
                            }
                        }

                        stStartupCheck = stStChk.GetDefValResp;
                    }
                    else
                    {
                        stStartupCheck = stStChk.Success;
                    }
                    return true;
                // default value read
                case stStChk.GetDefValResp:
                    foreach (ushort iMissingIDN in listMissingIDNs)
                    {
                        if (actualSlave.mailSoE.GetSoEPar(iMissingIDN, checkChannelNo, ref gPar))
                        {
                            // Stat_Error is accepted here. SendValReq then keeps the actual value
                            // when no default is available.
                            if (gPar.CommunicationState == commStat.Stat_OK || gPar.CommunicationState == commStat.Stat_Error)
                            {
                                // continue
                            }
                            else
                            {
                                return true; // forever in this stateg
                            }
                        }
                        else
                        {
                            errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC162";
                            stStartupCheck = stStChk.Error;
                            return true;
                        }
                    }
                    stStartupCheck = stStChk.SendValReq;
                    return true;
                case stStChk.SendValReq:
                    {
                        // One header is reused for every entry. Service 0, OpCode 3 and Flag 0x40
                        // match the values ModifyStartupElement uses for SoE.
                        MBDataHeader gSCheckHead = new MBDataHeader();
                        MailBox.MBCallBack callBackFunction = new MailBox.MBCallBack(reqNewAlwaysCallBack);
                        callbackError = false;
                        actCallCounter = 0;
                        // The answer counter and its target are reset before sending.
                        sentCallCount = listMissingIDNs.Count;
                        // As in StListReq, the wait state is set before the requests, because
                        // reqNewAlwaysCallBack rejects answers in any other state. With no
                        // entries, the check goes to Success.
                        stStartupCheck = (sentCallCount > 0) ? stStChk.SendValResp : stStChk.Success;
                        gSCheckHead.Index = 0;
                        gSCheckHead.SubIndex = checkChannelNo;
                        gSCheckHead.Service = 0;
                        gSCheckHead.OpCode = 3;
                        gSCheckHead.Flag = 0x40;
                        gSCheckHead.MailType = (byte)MailTypes.ECT_MBXPROT_SOE;
                        byte[] newData;
                        foreach (ushort iMissingIDN in listMissingIDNs)
                        {
                            if (actualSlave.mailSoE.GetSoEPar(iMissingIDN, ref gPar))
                            {
                                gSCheckHead.Index = iMissingIDN;
                                gSCheckHead.SubIndex = checkChannelNo;
                                // S18 members get the PS transition and S19 members SO; an IDN in
                                // neither gets all four transition bits (0b0001_1110). S18 is
                                // checked first, so an IDN in both gets PS.
                                gSCheckHead.ExtraFlag = (listS18 != null && listS18.Contains(iMissingIDN)) ? (byte)ExtraFlags.PS : (listS19 != null && listS19.Contains(iMissingIDN)) ? (byte)ExtraFlags.SO : (byte)0b0001_1110;
                                // Starts from the value read in GetValueReq. A missing value fails
                                // the check.
                                if ((newData = gPar.GetDataByte2(attrReq.Value)) != null)
                                {
                                    // Default replaces the value when one was read. Zeros keeps
                                    // the length but sets every byte to 0, e.g. 4 bytes become 00
                                    // 00 00 00. Actual sends the value unchanged.
                                    switch ((StartupValueSource)parSourceValue)
                                    {
                                        case StartupValueSource.Default:
                                            if (gPar.GetDataByte2(attrReq.Default) != null)
                                            {
                                                newData = gPar.GetDataByte2(attrReq.Default);
                                            }
                                            break;                                    
                                        case StartupValueSource.Zeros:                                        
                                            Array.Clear(newData, 0, newData.Length);
                                            break;
                                        case StartupValueSource.Actual:
                                            break;
                                    }
                                    // Each entry is added as new, with the checked channel in
                                    // SubIndex; reqNewAlwaysCallBack counts the answers.
                                    if (!MailBox.AskReq(gSCheckHead, newData, (uint)newData.Length, actualSlave.physNum, (MailTypes)gSCheckHead.MailType, MailRequest.MailReq_NewAlwaysInitCmd, callBackFunction))
                                    {
                                        // AskReq error
                                        callbackError = true;
                                        errStr = "AskReq error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC084";
                                        stStartupCheck = stStChk.Error;
                                        return true;
                                    }
                                }
                                else
                                {
                                    callbackError = true;
                                    errStr = "Value error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B6";
                                    stStartupCheck = stStChk.Error;
                                    return true;
                                }
                            }
                            else
                            {
                                callbackError = true;
                                errStr = "IDN error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B7";
                                stStartupCheck = stStChk.Error;
                                return true;
                            }
                        }
                        return true;
                    }
                // Waits for reqNewAlwaysCallBack only.
                case stStChk.SendValResp:
                    // wait
                    return true;
                // failed: all other cases
                case stStChk.Error:
                    stStartupCheck = stStChk.Idle;
                    stopTimer = true;
                    NCTProgressBarBox.SetValue(100);
                    // enaEcatMenu must have been set through SetDisEnaMenuFunc.
                    enaEcatMenu();
                    // restore channel
                    if (saveChannelNo != actualSlave.mailSoE.GetActDriveNo)
                    {
                        // The SoE channel is switched back only if the check changed it.
                        actualSlave.mailSoE.SetActualDriveNumber(saveChannelNo);
                    }
                    
                    VELRETORMessageBox.Show(
                        null,
                        ZentaDex_Resource.PAR_MSG_OPERATIONFAILED + "\n" + errStr, // A műveletet nem valósítható meg! Hiba oka:
                        CommonText.TextError,
                        VELRETORMessageBoxButtons.OK,
                        VELRETORMessageBoxIcon.Error,
                        VELRETORMessageBoxDefaultButton.Button1);
                    // Rebuilt after a failure too, because the failure can come after entries were
                    // already deleted or added.
                    dListViewStartupRdy = false;
                    createDListViewRows();
                    stopTimer = false;
                    return false;
                // finish: channel A merged
                case stStChk.Success:
                    stStartupCheck = stStChk.Idle;
                    stopTimer = true;
                    NCTProgressBarBox.SetValue(100);
                    enaEcatMenu();
                    // restore channel
                    if (saveChannelNo != actualSlave.mailSoE.GetActDriveNo)
                    {
                        actualSlave.mailSoE.SetActualDriveNumber(saveChannelNo);
                    }
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_MSG_OPERATIONCOMPLETED, "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information, VELRETORMessageBoxDefaultButton.Button1); // A művelet véget ért!
                    dListViewStartupRdy = false;
                    // The rebuild shows the entries the check wrote.
                    createDListViewRows();
                    stopTimer = false;
                    return false;
                default:
                    // Any state value not listed above becomes an error on the next call.
                    errStr = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC085";
                    stStartupCheck = stStChk.Error;
                    return true;
            }
        }
        /// <summary>
        /// Request callback function.
        /// </summary>
        /// <param name="iHeader">Actual mail data header.</param>
        /// <param name="iData">Actual mail data.</param>
        /// <param name="iDataSize">Actual data size.</param>
        /// <param name="iErrCode">Actual error code.</param>
        /// <param name="iMBState">Actual mail data state.</param>
        /// <param name="iLastReq">Last mail request code.</param>
        /// <param name="iSlaveIndex">Actual slave index number.</param>
        private void reqForListIndexCallBack(MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
        {
            if (actualSlave.physNum != iSlaveIndex)
            {
                return;
            }
            // After an error, every further answer of this pass is ignored.
            if (callbackError)
            {
                return;
            }
            // Answers are accepted only while waiting in StListIdle. An answer arriving in any
            // other state fails the check.
            if (stStartupCheck == stStChk.StListIdle)
            {
                // ReadTimeout counts as an answer meaning the IDN has no entry on the channel. Any
                // other state fails the check.
                if (iMBState == MBDataState.MBDataSt_Rdy || iMBState == MBDataState.MBDataSt_ReadTimeout)
                {
                    actCallCounter++;
                    // A Flag above 1 puts the IDN on the multiple list, whatever the found or
                    // missing decision below.
                    if (iHeader.Flag > 1)
                    {
                        // multi array item;
                        listMultipleIDNs.Add(iHeader.Index);
                    }
                    // Not found: the IDN counts as missing only if S18 or S19 requires it; others
                    // are ignored.
                    if (iMBState != MBDataState.MBDataSt_Rdy)
                    {
                        // writable parameter list items
                        if (listS18S19Req != null && listS18S19Req.Contains(iHeader.Index))
                        {
                            listMissingIDNs.Add(iHeader.Index);
                        }
                    }
                    else
                    {
                        // found
                        if ((iHeader.ExtraFlag & 0b0001_1110) != (byte)ExtraFlags.PS && (iHeader.ExtraFlag & 0b0001_1110) != (byte)ExtraFlags.SO)
                        {
                            // wrong state
                            listInvalidTransition.Add(iHeader.Index);
                            // A found entry whose transition is neither PS nor SO is recorded as
                            // invalid, and if it is required it is also added to the missing list.
                            if (listS18S19Req != null && listS18S19Req.Contains(iHeader.Index))
                            {
                                listMissingIDNs.Add(iHeader.Index);
                            }
                        }
                    }
                    // Example: with 3 IDNs sent, the third counted answer moves the check to
                    // StListResp, whichever IDN answered last.
                    if (actCallCounter == sentCallCount)
                    {
                        stStartupCheck = stStChk.StListResp;
                        return;
                    }
                }
                else
                {
                    // other state canceled
                    errStr = "Callback error: " + iMBState.ToString() + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC07D";
                    callbackError = true;
                    stStartupCheck = stStChk.Error;
                    return;
                }
            }
            else
            {
                errStr = "Callback error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC07E";
                callbackError = true;
                stStartupCheck = stStChk.Error;
            }
        }
        /// <summary>
        /// New ask request callback function.
        /// </summary>
        /// <param name="iHeader">Actual mail data header.</param>
        /// <param name="iData">Actual mail data.</param>
        /// <param name="iDataSize">Actual data size.</param>
        /// <param name="iErrCode">Actual error code.</param>
        /// <param name="iMBState">Actual mail data state.</param>
        /// <param name="iLastReq">Last mail request code.</param>
        /// <param name="iSlaveIndex">Actual slave index number.</param>
        private void reqNewAlwaysCallBack(MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
        {
            if (actualSlave.physNum != iSlaveIndex)
            {
                return;
            }
            if (callbackError)
            {
                return;
            }
            // Only Rdy answers count; any other state, or an answer arriving outside SendValResp,
            // sets Error. Example: with 2 entries sent, the second Rdy answer moves the check to
            // Success.
            if (stStartupCheck == stStChk.SendValResp)
            {
                if (iMBState == MBDataState.MBDataSt_Rdy)
                {
                     actCallCounter++;
                    if (actCallCounter == sentCallCount)
                    {
                        stStartupCheck = stStChk.Success;
                        return;
                    } 
                }
                else
                {
                    // other state canceled
                    errStr = "Callback error: " + iMBState.ToString() + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC086";
                    callbackError = true;
                    stStartupCheck = stStChk.Error;
                    return;
                }
            }
            else
            {
                errStr = "Callback error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC087";
                callbackError = true;
                stStartupCheck = stStChk.Error;
            }            
        }
        /// <summary>
        /// Set enabler and disabler functions.
        /// </summary>
        /// <param name="enaFunc">The enabler function.</param>
        /// <param name="disFunc">The disabler funciton.</param>
        public void SetDisEnaMenuFunc(MailBoxWin.ecatMenuHandlerDlg enaFunc, MailBoxWin.ecatMenuHandlerDlg disFunc)
        {
            // Both delegates are invoked by the state machine without a null check, so they must
            // be set before a check starts.
            enaEcatMenu = enaFunc;
            disEcatMenu = disFunc;
        }
        /// <summary>
        /// Log an operation.
        /// </summary>
        /// <param name="strOperation">Operation string.</param>
        /// <param name="iInitCmdData">Data from the request.</param>
        /// <param name="iInitCmdHead">Header from the request.</param>
        /// <param name="extraString">Additional information.</param>
        private void logStartupOperation(string strOperation, byte[] iInitCmdData, MBDataHeader iInitCmdHead, string extraString)
        {
            try
            {
                // Writes one message bar line with the 1-based device number, protocol, operation,
                // formatted index and the extra text. A null extraString adds nothing.
                string mailT = mailTypeToString((MailTypes)iInitCmdHead.MailType);
                CMessages.SetMsgFromCSharp((byte)CMessages.enumRefresh.MSGBAR_ALL,
                                   (byte)CMessages.enumErrorNumber.MBAPP_ERR,
                                   (byte)CMessages.enumMessageCode.ADDITIONAL_MESSAGE,
                                   (char)(actualSlave.physNum + 1), 0, 0, 0,
                                   "STARTUP, (" + (actualSlave.physNum + 1).ToString() + ") " + ZentaDex_Resource.DEVICE + ", Prot:" + mailT + ", " + strOperation +
                                   ", " + indexToStr(iInitCmdHead.MailType, iInitCmdHead.Index, iInitCmdHead.SubIndex) + ", " + ((extraString == null) ? "" : extraString));
                
            }
            catch (Exception ex)
            {
                // Any exception is reported as a bar message instead of propagating.
                CMessages.SetMsgFromCSharp((byte)CMessages.enumRefresh.MSGBAR_ALL,
                   (byte)CMessages.enumErrorNumber.MBAPP_ERR,
                   (byte)CMessages.enumMessageCode.ADDITIONAL_MESSAGE,
                   (char)(actualSlave.physNum + 1), 0, 0, 0,
                   ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C1 " + ex.Message);
            }
        }
        /// <summary>
        /// Log SoE value change.
        /// </summary>
        /// <param name="oldValue">Old data.</param>
        /// <param name="iPar">New parameter.</param>
        /// <param name="iCh">Actual channel number.</param>
        /// <param name="iName">Actual name.</param>
        private void logSoEValueChange(string oldValue, tSoEParam iPar, byte iCh, string iName)
        {
            try
            {
                // Data length codes below 4 log old -> new as single values, with a null old value
                // shown as NULL. All other lengths log only the list label.
                if ((int)iPar.Attr.DataLen < 4)
                {
                    // Single datatype
                    CMessages.SetMsgFromCSharp((byte)CMessages.enumRefresh.MSGBAR_ALL,
                                   (byte)CMessages.enumErrorNumber.MBAPP_ERR,
                                   (byte)CMessages.enumMessageCode.ADDITIONAL_MESSAGE,                                   
                                   (char)(actualSlave.physNum + 1), 0, 0, 0,
                                   "STARTUP, (" + (actualSlave.physNum + 1).ToString() + ") " + ZentaDex_Resource.DEVICE + ", Prot: SoE, " + indexToStr((byte)MailTypes.ECT_MBXPROT_SOE, iPar.GetIDNNum(), iCh) +
                                   ((iName != "") ? " '"+ iName +"' " : "") +
                                   ZentaDex_Resource.PARLOG_MSG_WRITING +
                                   ", (" + ((oldValue == null) ? "NULL" : oldValue) +
                                   " -> " + iPar.GetData()[0] + ")");
                }
                else
                {
                    CMessages.SetMsgFromCSharp((byte)CMessages.enumRefresh.MSGBAR_ALL,
                                   (byte)CMessages.enumErrorNumber.MBAPP_ERR,
                                   (byte)CMessages.enumMessageCode.ADDITIONAL_MESSAGE,
                                   (char)(actualSlave.physNum + 1), 0, 0, 0,
                                   "STARTUP, (" + (actualSlave.physNum + 1).ToString() + ") " + ZentaDex_Resource.DEVICE + ", Prot: SoE, " + indexToStr((byte)MailTypes.ECT_MBXPROT_SOE, iPar.GetIDNNum(), iCh) +
                                   ((iName != "") ? " '" + iName + "' " : "") +
                                   ZentaDex_Resource.PARLOG_MSG_WRITING +
                                   ", (" + ZentaDex_Resource.SOE_TXT_LIST +")");
                }
            }
            catch (Exception ex)
            {
                CMessages.SetMsgFromCSharp((byte)CMessages.enumRefresh.MSGBAR_ALL,
                   (byte)CMessages.enumErrorNumber.MBAPP_ERR,
                   (byte)CMessages.enumMessageCode.ADDITIONAL_MESSAGE,
                   (char)(actualSlave.physNum + 1), 0, 0, 0,
                   ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C2 " + ex.Message);
            }
        }
        /// <summary>
        /// Log CoE value changes.
        /// </summary>
        /// <param name="oldValue">Old data.</param>
        /// <param name="newValue">New value.</param>
        /// <param name="iDataType">Data type information.</param>
        /// <param name="iIndex">Actual index.</param>
        /// <param name="iSubindex">Actual subindex.</param>
        /// <param name="iName">Actual name.</param>
        private void logCoEValueChange(byte[] oldValue, byte[] newValue, ushort iDataType, ushort iIndex, byte iSubindex, string iName)
        {
            try
            {
                string oldValString = "";
                List<string> oldValList = new List<string>();
                string newValString = "";
                List<string> newValList = new List<string>();

                // Both values are decoded with index and subindex 0 and the given type. No text
                // gives NOVALUE; more than one text gives the list label.
                MailCoE.getSimpleTextFromValue(0, 0, oldValue, iDataType, ref oldValList);
                oldValString = (oldValList == null || oldValList.Count < 1) ? "NOVALUE" : (oldValList.Count > 1) ? ZentaDex_Resource.SOE_TXT_LIST : oldValList[0];
                MailCoE.getSimpleTextFromValue(0, 0, newValue, iDataType, ref newValList);
                newValString = (newValList == null || newValList.Count < 1) ? "NOVALUE" : (newValList.Count > 1) ? ZentaDex_Resource.SOE_TXT_LIST : newValList[0];

                CMessages.SetMsgFromCSharp((byte)CMessages.enumRefresh.MSGBAR_ALL,
                   (byte)CMessages.enumErrorNumber.MBAPP_ERR,
                   (byte)CMessages.enumMessageCode.ADDITIONAL_MESSAGE,
                   (char)(actualSlave.physNum + 1), 0, 0, 0,
                   "STARTUP, (" + (actualSlave.physNum + 1).ToString() + ") " + ZentaDex_Resource.DEVICE + ", Prot: CoE, 0x" + iIndex.ToString("X4") + ":" + iSubindex.ToString("X2") +
                   ((iName != "") ? " '" + iName + "' " : "") +
                   ZentaDex_Resource.PARLOG_MSG_WRITING +
                   ", (" + oldValString +
                   " -> " + newValString + ")");
            }
            catch (Exception ex)
            {
                CMessages.SetMsgFromCSharp((byte)CMessages.enumRefresh.MSGBAR_ALL,
                   (byte)CMessages.enumErrorNumber.MBAPP_ERR,
                   (byte)CMessages.enumMessageCode.ADDITIONAL_MESSAGE,
                   (char)(actualSlave.physNum + 1), 0, 0, 0,
                   ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C3 " + ex.Message);
            }
        }
        /// <summary>
        /// Convert index and subindex to string.
        /// </summary>
        /// <param name="iMailType">EtherCAT mail type.</param>
        /// <param name="index">Actual index.</param>
        /// <param name="subindex">Actual subindex.</param>
        /// <returns>Returns with the convertd string.</returns>
        public static string indexToStr(byte iMailType, ushort index, byte subindex)
        {
            try
            {
                // SoE: IDN text plus a channel suffix only for non-zero channels, e.g. channel 2
                // gives "(C)", 9 gives "(9)" and 0 gives none. Other protocols: 0x, 4 hex digits,
                // a colon and 2 hex digits, e.g. 0x1C12 and 1 give "0x1C12:01".
                if (iMailType == (byte)MailTypes.ECT_MBXPROT_SOE)
                {
                    return (new tIDN(index).IDN_txt) + ((subindex != 0) ? "(" + ((subindex < 8) ? ((char)(65 + subindex)).ToString() : subindex.ToString()) + ")" : "");
                }
                else
                {
                    return "0x" + index.ToString("X4") + ":" + subindex.ToString("X2");
                }
            }
            catch
            {
                return "err";
            }
        }
        /// <summary>
        /// Refreshes the startup list.
        /// </summary>
        /// <param name="iSl">Updating slave.</param>
        public void refreshStartupView(Slave iSl)
        {
            // A null slave always triggers a rebuild. A slave whose vendor, product, revision or
            // serial differs from the shown one is ignored.
            if (iSl != null)
            {
                if (iSl.vendId != actualSlave.vendId ||
                    (iSl.prodCode != actualSlave.prodCode || iSl.revNum != actualSlave.revNum || iSl.serNum != actualSlave.serNum))
                {
                    // error
                    return;
                }
            }
            dListViewStartupRdy = false;
            createDListViewRows();
        }
        /// <summary>
        /// Check for commen from parameters.
        /// </summary>
        /// <param name="iIndex">Actual index of the item.</param>
        /// <param name="iSubindex">Actual subindex.</param>
        /// <param name="initCmdType">Mail type.</param>
        /// <param name="commentList">Comment list.</param>
        /// <returns>Returns with the comment of the actual parameter.</returns>
        private string CommentFromParameters(int iIndex, int iSubindex, MailTypes initCmdType, List<string> commentList)
        {
            try
            {
                // Only CoE and SoE entries can have a comment; other types get an empty string.
                if (initCmdType == MailTypes.ECT_MBXPROT_COE || initCmdType == MailTypes.ECT_MBXPROT_SOE)
                {
                    int CommentIndex = -1;
                    int CommentSubindex = -1;
                    if (commentList != null && commentList.Count > 0)
                    {
                        string actComment;
                        foreach (var item in commentList)
                        {
                            try
                            {
                                CommentIndex = -1;
                                CommentSubindex = -1;
                                // Parsing works on a trimmed, upper-case copy, while the returned
                                // text comes from the original item.
                                actComment = item.Trim().ToUpper();
                                // Items of 3 characters or fewer are skipped.
                                if (actComment.Length > 3)
                                {
                                    if (initCmdType == MailTypes.ECT_MBXPROT_SOE)
                                    {
                                        if (actComment.StartsWith("*P-") || actComment.StartsWith("*S-"))
                                        {
                                            // SoE form: the 8 characters after the leading '*' are
                                            // parsed as an IDN, and the character at position 10
                                            // minus 'A' is the channel, so 'A' gives 0 and 'B'
                                            // gives 1.
                                            CommentIndex = new tIDN(actComment.Substring(1, 8)).IDN;
                                            CommentSubindex = actComment.Substring(10, 1)[0] - 65;
                                        }
                                    }
                                    else if (initCmdType == MailTypes.ECT_MBXPROT_COE)
                                    {
                                        if (actComment.StartsWith("*0x") || actComment.StartsWith("*0X"))
                                        {
                                            // CoE form: 4 hex digits after the X and 2 after the
                                            // colon. Example: "*0x6040:00 Control" gives index
                                            // 0x6040 and subindex 0.
                                            CommentIndex = Convert.ToInt32(actComment.Substring(actComment.IndexOf("X") + 1, 4), 16);
                                            CommentSubindex = Convert.ToInt32(actComment.Substring(actComment.IndexOf(":") + 1, 2), 16);
                                        }
                                    }
                                    // The first matching item wins, and its text after the first
                                    // space is returned, e.g. "Control" for the example above. A
                                    // parsing error skips only that item.
                                    if (CommentIndex == iIndex && CommentSubindex == iSubindex)
                                    {
                                        return item.Substring(item.IndexOf(" ") + 1);
                                    }
                                }                              
                            }
                            catch
                            {
                                // error on trim format comment!
                            }
                        }
                    }
                }
                return "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Checks whether the transition can be set.
        /// </summary>
        /// <param name="stTran">Transition string.</param>
        /// <returns>Returns with true if the transition is allowed.</returns>
        private static bool isStateTansitionAllowed(string stTran)
        {
            // Case-insensitive. Only PS, SO and EXCLUDED are accepted, e.g. "ps" passes and "IP"
            // does not.
            string actString = stTran.ToUpper();
            if (actString == "PS" || actString == "SO" || actString == "EXCLUDED")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container's components; the child controls are disposed by the
            // base UserControl.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.nctButton_DelInitCmd = new VELRETORButton();
            this.nctButton_AddInitCmd = new VELRETORButton();
            this.nctButton_Advanced = new VELRETORButton();
            this.nctButton_Down = new VELRETORButton();
            this.nctButton_Up = new VELRETORButton();
            this.dListViewStartup = new DataListView();
            this.nctLabel_Teszt = new VELRETORLabel();
            this.nctButton_ListOperations = new VELRETORButton();
            this.SuspendLayout();
            // 
            // nctButton_DelInitCmd
            // 
            this.nctButton_DelInitCmd.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_DelInitCmd.BorderRounded = true;
            this.nctButton_DelInitCmd.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctButton_DelInitCmd.ButtonState = VELRETORButton.tButtonState.Normal;
            this.nctButton_DelInitCmd.CaptureFocus = true;
            this.nctButton_DelInitCmd.EnableBeepByDown = false;
            this.nctButton_DelInitCmd.EnableStay = false;
            this.nctButton_DelInitCmd.ImageChangeClick = true;
            this.nctButton_DelInitCmd.ImageChecked = false;
            this.nctButton_DelInitCmd.ImageFromTwoBitmap = false;
            this.nctButton_DelInitCmd.ImageMiddle = false;
            this.nctButton_DelInitCmd.ImageNextText = false;
            this.nctButton_DelInitCmd.ImageTransparent = false;
            this.nctButton_DelInitCmd.ImageZoomFit = false;
            this.nctButton_DelInitCmd.Inactiv = false;
            this.nctButton_DelInitCmd.InactivVisible = false;
            this.nctButton_DelInitCmd.Location = new System.Drawing.Point(149, 43);
            this.nctButton_DelInitCmd.Multiline = false;
            this.nctButton_DelInitCmd.Name = "nctButton_DelInitCmd";
            this.nctButton_DelInitCmd.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_DelInitCmd.Size = new System.Drawing.Size(60, 30);
            this.nctButton_DelInitCmd.TabIndex = 6;
            this.nctButton_DelInitCmd.Text = "Del";
            this.nctButton_DelInitCmd.VisibleFocus = true;
            this.nctButton_DelInitCmd.Click += new System.EventHandler(this.nctButton_DelInitCmd_Click);
            // 
            // nctButton_AddInitCmd
            // 
            this.nctButton_AddInitCmd.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_AddInitCmd.BorderRounded = true;
            this.nctButton_AddInitCmd.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctButton_AddInitCmd.ButtonState = VELRETORButton.tButtonState.Normal;
            this.nctButton_AddInitCmd.CaptureFocus = true;
            this.nctButton_AddInitCmd.EnableBeepByDown = false;
            this.nctButton_AddInitCmd.EnableStay = false;
            this.nctButton_AddInitCmd.ImageChangeClick = true;
            this.nctButton_AddInitCmd.ImageChecked = false;
            this.nctButton_AddInitCmd.ImageFromTwoBitmap = false;
            this.nctButton_AddInitCmd.ImageMiddle = false;
            this.nctButton_AddInitCmd.ImageNextText = false;
            this.nctButton_AddInitCmd.ImageTransparent = false;
            this.nctButton_AddInitCmd.ImageZoomFit = false;
            this.nctButton_AddInitCmd.Inactiv = false;
            this.nctButton_AddInitCmd.InactivVisible = false;
            this.nctButton_AddInitCmd.Location = new System.Drawing.Point(149, 6);
            this.nctButton_AddInitCmd.Multiline = false;
            this.nctButton_AddInitCmd.Name = "nctButton_AddInitCmd";
            this.nctButton_AddInitCmd.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_AddInitCmd.Size = new System.Drawing.Size(60, 30);
            this.nctButton_AddInitCmd.TabIndex = 4;
            this.nctButton_AddInitCmd.Text = "Add";
            this.nctButton_AddInitCmd.VisibleFocus = true;
            this.nctButton_AddInitCmd.Click += new System.EventHandler(this.nctButton_AddInitCmd_Click);
            // 
            // nctButton_Advanced
            // 
            this.nctButton_Advanced.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Advanced.BorderRounded = true;
            this.nctButton_Advanced.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctButton_Advanced.ButtonState = VELRETORButton.tButtonState.Normal;
            this.nctButton_Advanced.CaptureFocus = true;
            this.nctButton_Advanced.EnableBeepByDown = false;
            this.nctButton_Advanced.EnableStay = false;
            this.nctButton_Advanced.ImageChangeClick = true;
            this.nctButton_Advanced.ImageChecked = false;
            this.nctButton_Advanced.ImageFromTwoBitmap = false;
            this.nctButton_Advanced.ImageMiddle = false;
            this.nctButton_Advanced.ImageNextText = false;
            this.nctButton_Advanced.ImageTransparent = false;
            this.nctButton_Advanced.ImageZoomFit = false;
            this.nctButton_Advanced.Inactiv = false;
            this.nctButton_Advanced.InactivVisible = false;
            this.nctButton_Advanced.Location = new System.Drawing.Point(8, 43);
            this.nctButton_Advanced.Multiline = false;
            this.nctButton_Advanced.Name = "nctButton_Advanced";
            this.nctButton_Advanced.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Advanced.Size = new System.Drawing.Size(134, 30);
            this.nctButton_Advanced.TabIndex = 3;
            this.nctButton_Advanced.Text = "Advanced";
            this.nctButton_Advanced.VisibleFocus = true;
            this.nctButton_Advanced.Click += new System.EventHandler(this.nctButton_Advanced_Click);
            // 
            // nctButton_Down
            // 
            this.nctButton_Down.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Down.BorderRounded = true;
            this.nctButton_Down.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctButton_Down.ButtonState = VELRETORButton.tButtonState.Normal;
            this.nctButton_Down.CaptureFocus = true;
            this.nctButton_Down.EnableBeepByDown = false;
            this.nctButton_Down.EnableStay = false;
            this.nctButton_Down.ImageChangeClick = true;
            this.nctButton_Down.ImageChecked = false;
            this.nctButton_Down.ImageFromTwoBitmap = false;
            this.nctButton_Down.ImageMiddle = false;
            this.nctButton_Down.ImageNextText = false;
            this.nctButton_Down.ImageTransparent = false;
            this.nctButton_Down.ImageZoomFit = false;
            this.nctButton_Down.Inactiv = false;
            this.nctButton_Down.InactivVisible = false;
            this.nctButton_Down.Location = new System.Drawing.Point(216, 43);
            this.nctButton_Down.Multiline = false;
            this.nctButton_Down.Name = "nctButton_Down";
            this.nctButton_Down.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Down.Size = new System.Drawing.Size(60, 30);
            this.nctButton_Down.TabIndex = 2;
            this.nctButton_Down.Text = "\\/";
            this.nctButton_Down.VisibleFocus = true;
            this.nctButton_Down.Click += new System.EventHandler(this.nctButton_Down_Click);
            // 
            // nctButton_Up
            // 
            this.nctButton_Up.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Up.BorderRounded = true;
            this.nctButton_Up.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctButton_Up.ButtonState = VELRETORButton.tButtonState.Normal;
            this.nctButton_Up.CaptureFocus = true;
            this.nctButton_Up.EnableBeepByDown = false;
            this.nctButton_Up.EnableStay = false;
            this.nctButton_Up.ImageChangeClick = true;
            this.nctButton_Up.ImageChecked = false;
            this.nctButton_Up.ImageFromTwoBitmap = false;
            this.nctButton_Up.ImageMiddle = false;
            this.nctButton_Up.ImageNextText = false;
            this.nctButton_Up.ImageTransparent = false;
            this.nctButton_Up.ImageZoomFit = false;
            this.nctButton_Up.Inactiv = false;
            this.nctButton_Up.InactivVisible = false;
            this.nctButton_Up.Location = new System.Drawing.Point(216, 6);
            this.nctButton_Up.Multiline = false;
            this.nctButton_Up.Name = "nctButton_Up";
            this.nctButton_Up.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Up.Size = new System.Drawing.Size(60, 30);
            this.nctButton_Up.TabIndex = 1;
            this.nctButton_Up.Text = "/\\";
            this.nctButton_Up.VisibleFocus = true;
            this.nctButton_Up.Click += new System.EventHandler(this.nctButton_Up_Click);
            // 
            // dListViewStartup
            // 
            this.dListViewStartup.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.dListViewStartup.Location = new System.Drawing.Point(-1, 82);
            this.dListViewStartup.Name = "dListViewStartup";
            this.dListViewStartup.Size = new System.Drawing.Size(658, 311);
            this.dListViewStartup.TabIndex = 0;
            this.dListViewStartup.DoubleClick += new System.EventHandler(this.dListViewStartup_DoubleClick);
            this.dListViewStartup.ValidatingData += new DataListView.CancelDataEventHandler(this.dListViewStartup_ValidatingData);
            // 
            // nctLabel_Teszt
            // 
            this.nctLabel_Teszt.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Teszt.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Teszt.Location = new System.Drawing.Point(292, 10);
            this.nctLabel_Teszt.MultiLine = false;
            this.nctLabel_Teszt.Name = "nctLabel_Teszt";
            this.nctLabel_Teszt.ScrollEnable = false;
            this.nctLabel_Teszt.Size = new System.Drawing.Size(148, 20);
            this.nctLabel_Teszt.TabIndex = 7;
            this.nctLabel_Teszt.Text = "Teszt";
            this.nctLabel_Teszt.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Teszt.VisibleAllText = true;
            // 
            // nctButton_ListOperations
            // 
            this.nctButton_ListOperations.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_ListOperations.BorderRounded = true;
            this.nctButton_ListOperations.BorderStyle = VELRETORButton.tBorderStyle.Double;
            this.nctButton_ListOperations.ButtonState = VELRETORButton.tButtonState.Normal;
            this.nctButton_ListOperations.CaptureFocus = true;
            this.nctButton_ListOperations.EnableBeepByDown = false;
            this.nctButton_ListOperations.EnableStay = false;
            this.nctButton_ListOperations.ImageChangeClick = true;
            this.nctButton_ListOperations.ImageChecked = false;
            this.nctButton_ListOperations.ImageFromTwoBitmap = false;
            this.nctButton_ListOperations.ImageMiddle = false;
            this.nctButton_ListOperations.ImageNextText = false;
            this.nctButton_ListOperations.ImageTransparent = false;
            this.nctButton_ListOperations.ImageZoomFit = false;
            this.nctButton_ListOperations.Inactiv = false;
            this.nctButton_ListOperations.InactivVisible = false;
            this.nctButton_ListOperations.Location = new System.Drawing.Point(8, 6);
            this.nctButton_ListOperations.Multiline = false;
            this.nctButton_ListOperations.Name = "nctButton_ListOperations";
            this.nctButton_ListOperations.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_ListOperations.Size = new System.Drawing.Size(134, 30);
            this.nctButton_ListOperations.TabIndex = 8;
            this.nctButton_ListOperations.Text = "List Operations";
            this.nctButton_ListOperations.VisibleFocus = true;
            this.nctButton_ListOperations.Click += new System.EventHandler(this.nctButton_ListOperations_Click);
            // 
            // StartupView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.nctButton_ListOperations);
            this.Controls.Add(this.nctLabel_Teszt);
            this.Controls.Add(this.nctButton_DelInitCmd);
            this.Controls.Add(this.nctButton_AddInitCmd);
            this.Controls.Add(this.nctButton_Advanced);
            this.Controls.Add(this.nctButton_Down);
            this.Controls.Add(this.nctButton_Up);
            this.Controls.Add(this.dListViewStartup);
            this.Name = "StartupView";
            this.Size = new System.Drawing.Size(658, 393);
            this.ResumeLayout(false);
        }
    }
}
