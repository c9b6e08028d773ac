/*
 * Edits the life values of one tool row (state, count, max and notice) and keeps two views of each
 * number in step: a NumericTextBox holding the value as plain milliseconds, and a time-span
 * control at the same spot holding it as a time. GetData fills both views from a ToolTable row and
 * uses the 2 bit of the row's Info to choose which view is shown. An edit in either view is tested
 * through SingleEditTool and, when accepted, copied into the other view. SendData writes the
 * fields back to the row. CartAndPotNum must be set before any handler runs, because each handler
 * reads the tool row from it.
 */
using System;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo.Direct.ToolManagement;
using System.Drawing;
using CalraDor;

namespace VelriMex.SingleEditPanels {
    public partial class EditPanelToolLife : EditPanelBase {
        /// <summary>
        /// Snapshot of the row's life values, taken each time a non-null CartAndPotNum is assigned.
        /// </summary>
        private int OldLifeState;
        private uint OldLifeCount, OldLifeMax, OldLifeNotice;
        private bool fLifeCountTimeBased;
        /// <summary>
        /// Chooses which of each pair of controls is visible. The designer places every
        /// NumericTextBox and its time-span twin at the same location, so exactly one of each pair
        /// is visible at a time.
        /// </summary>
        public bool LifeCountTimeBased {
            get { return fLifeCountTimeBased; }
            set {
                fLifeCountTimeBased = value;
                if (fLifeCountTimeBased) {
                    // The inner assignment sets the time control visible and yields true, so the
                    // numeric box is hidden; the else branch does the reverse.
                    LifeCount.Visible = !(TLifeCount.Visible = true);
                    LifeMax.Visible = !(TLifeMax.Visible = true);
                    LifeNotice.Visible = !(TLifeNotice.Visible = true);
                } else {
                    TLifeCount.Visible = !(LifeCount.Visible = true);
                    TLifeMax.Visible = !(LifeMax.Visible = true);
                    TLifeNotice.Visible = !(LifeNotice.Visible = true);
                }
            }
        }
        EditPanelToolPot fCartAndPotNum;
        public override EditPanelToolPot CartAndPotNum {
            get { return fCartAndPotNum; }
            set {
                // A null assignment is ignored, so the previous panel and snapshot stay in place.
                if (value != null) {
                    fCartAndPotNum = value;
                    OldLifeState = ToolTable.getToolRow_LifeState(CartAndPotNum.ToolRow);
                    OldLifeCount = ToolTable.getToolRow_LifeCount(CartAndPotNum.ToolRow);
                    OldLifeMax = ToolTable.getToolRow_LifeMax(CartAndPotNum.ToolRow);
                    OldLifeNotice = ToolTable.getToolRow_LifeNotice(CartAndPotNum.ToolRow);
                }
            }
        }
        /// <summary>
        /// The combobox items must be added in this order, because a life state value is used
        /// directly as an item index (0 disabled through 4 breakage).
        /// </summary>
        public EditPanelToolLife() {
            InitializeComponent();
            labelLifeState.Text = VelriMex_Language.tool_lifestatus + ":";
            labelLifeCount.Text = VelriMex_Language.tool_lifecount + ":";
            labelLifeMax.Text = VelriMex_Language.tool_lifemax + ":";
            labelLifeNotice.Text = VelriMex_Language.tool_lifenotice + ":";
            LifeState.Items.Add(VelriMex_Language.tool_lifestatus_disabled);
            LifeState.Items.Add(VelriMex_Language.tool_lifestatus_notused);
            LifeState.Items.Add(VelriMex_Language.tool_lifestatus_remains);
            LifeState.Items.Add(VelriMex_Language.tool_lifestatus_expired);
            LifeState.Items.Add(VelriMex_Language.tool_lifestatus_breakage);
            // The time-change handlers are attached only at runtime, so the designer never runs
            // code that needs a tool row.
            if (!DesignMode) {
                TLifeCount.EventTimeValueChange += new VELRETORTimeSpanControl.EventTimeValueChangeDelegate(T_EventTimeValueChange);
                TLifeMax.EventTimeValueChange += new VELRETORTimeSpanControl.EventTimeValueChangeDelegate(T_EventTimeValueChange);
                TLifeNotice.EventTimeValueChange += new VELRETORTimeSpanControl.EventTimeValueChangeDelegate(T_EventTimeValueChange);
            }
        }
        public override string EditColumnName {
            get { return VelriMex_Language.tool_lifesimple; }
        }

        /// <summary>
        /// If the TimeSpanControl data have changed, this is the event which will be execute.
        /// </summary>
        private void T_EventTimeValueChange(object sender, TimeSpan neuvalue) {
            // Any exception, such as a null CartAndPotNum, lands in the catch and paints the
            // sender Tomato.
            try {
                int iret = 0;
                string senderName = "";
                // The handler is shared by all three time controls, so the sender's name selects
                // the field. Only the part before the first space is compared.
                if (sender is VELRETORTimeSpanControl) senderName = ((VELRETORTimeSpanControl)sender).Name;
                string[] nameParts = senderName.Split(' ');
                bool ohneAenderung = false;
                // Converts the time span to whole milliseconds, which is the unit the row stores.
                // For example, 1 h 30 min is 54,000,000,000 ticks, divided by 10,000 ticks per
                // millisecond gives 5,400,000.
                uint orgValue = (uint)(neuvalue.Ticks / TimeSpan.TicksPerMillisecond);
                switch (nameParts[0]) {
                    case "TLifeCount":
                        // The flag is set when the edited value differs from the stored row value;
                        // it later selects the SpringGreen colour.
                        if (ToolTable.getToolRow_LifeCount(CartAndPotNum.ToolRow) != orgValue) ohneAenderung = true; // testen auf Änderung
                        TLifeCount.TimeValue = new DateTime(neuvalue.Ticks); // Org-Wert an das des Bedieners anpassen
                        iret = SingleEditTool.testToolRow_dataUInt(SingleEditTool.eDataTypes.tLifeCount, orgValue);
                        // After the count is tested, the life state held by SingleEditTool is read
                        // back and shown. Setting SelectedIndex raises
                        // LifeState_SelectedIndexChanged if the index changes.
                        LifeState.SelectedIndex = SingleEditTool.gettestToolRow_dataInt(SingleEditTool.eDataTypes.tLifeState);
                        // The numeric twin is updated only when the test accepts the value, so a
                        // rejected time never reaches the text box.
                        if (iret == 0) LifeCount.Text = orgValue.ToString();
                        break;
                    case "TLifeMax":
                        if (ToolTable.getToolRow_LifeMax(CartAndPotNum.ToolRow) != orgValue) ohneAenderung = true; // testen auf Änderung
                        TLifeMax.TimeValue = new DateTime(neuvalue.Ticks); // Org-Wert an das des Bedieners anpassen
                        iret = SingleEditTool.testToolRow_dataUInt(SingleEditTool.eDataTypes.tLifeMax, orgValue);
                        LifeState.SelectedIndex = SingleEditTool.gettestToolRow_dataInt(SingleEditTool.eDataTypes.tLifeState);
                        if (iret == 0) LifeMax.Text = orgValue.ToString();
                        break;
                    // Unlike count and max, a notice change does not refresh the life state.
                    case "TLifeNotice":
                        if (ToolTable.getToolRow_LifeNotice(CartAndPotNum.ToolRow) != orgValue) ohneAenderung = true; // testen auf Änderung
                        TLifeNotice.TimeValue = new DateTime(neuvalue.Ticks); // Org-Wert an das des Bedieners anpassen
                        iret = SingleEditTool.testToolRow_dataUInt(SingleEditTool.eDataTypes.tLifeNotice, orgValue);
                        if (iret == 0) LifeNotice.Text = orgValue.ToString();
                        break;
                }
                // Colours only editable controls: Tomato when the test returned nonzero,
                // SpringGreen when the value differs from the row, White when it equals the row.
                if (!((VELRETORTimeSpanControl)sender).ReadOnly) {
                    if (iret != 0) ((Control)sender).BackColor = Color.Tomato;
                    else if (ohneAenderung) ((Control)sender).BackColor = Color.SpringGreen;
                    else ((Control)sender).BackColor = Color.White;
                }
            }
            catch {
                ((Control)sender).BackColor = Color.Tomato;
            }
        }

        // Receiver by leaving NumericTextBox
        private void Data_Validating(object sender, EventArgs e) {
            // Leaving a numeric box runs the same check that Return runs in Data_KeyDown.
            DataValidating_Event(sender);
        }
        // Receiver is enter by NumericTextBox
        private void Data_KeyDown(object sender, KeyEventArgs e) {
            // Only Return triggers validation; every other key is left to the text box.
            if (e.KeyCode == Keys.Return) {
                DataValidating_Event(sender);
            }
        }

        /// <summary>
        /// Select the right value and test the input data.
        /// </summary>
        private bool DataValidating_Event(object sender) {
            // Set to true only after the switch finishes without an exception, so a conversion
            // failure returns false.
            bool value = false; // 返回值
            try {
                uint tempuint = 0; // for test
                int iret = 0;
                string senderName = "";
                string senderText = "";
                // Senders of any other type keep an empty name, which matches no case, so only the
                // colouring step runs.
                if (sender is NumericTextBox) {
                    senderName = ((NumericTextBox)sender).Name;
                    senderText = ((NumericTextBox)sender).Text;
                }
                else if (sender is ComboBox) {
                    senderName = ((ComboBox)sender).Name;
                    senderText = ((ComboBox)sender).Text;
                }
                string[] nameParts = senderName.Split(' ');
                bool ohneAenderung = false; // Wert noch nicht geändert
                int iVal = 0; // for test
                bool einGesperrterText = false;  // 有编辑时的错误    

                switch (nameParts[0]) {
                    case "LifeState":
                        // A combobox text that is not numeric makes Convert throw, and the catch
                        // then paints the control Tomato.
                        iVal = Convert.ToInt32(senderText);
                        if (ToolTable.getToolRow_LifeState(CartAndPotNum.ToolRow) != iVal) { // testen auf Änderung
                            ohneAenderung = true;
                            iret = SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tLifeState, LifeState.SelectedIndex);
                        }
                        break;
                    case "LifeCount":
                        // The text is parsed twice: as int to compare with the row, and as uint to
                        // test. Text above int range throws even when it would fit in a uint.
                        iVal = Convert.ToInt32(senderText);
                        if (ToolTable.getToolRow_LifeCount(CartAndPotNum.ToolRow) != iVal) ohneAenderung = true; // testen auf Änderung
                        tempuint = Convert.ToUInt32(senderText);
                        // uint.MaxValue is not passed to the test; iret is forced to -1, so that
                        // value always shows as an error.
                        if (tempuint != uint.MaxValue) iret = SingleEditTool.testToolRow_dataUInt(SingleEditTool.eDataTypes.tLifeCount, tempuint);
                        else iret = -1;
                        LifeState.SelectedIndex = SingleEditTool.gettestToolRow_dataInt(SingleEditTool.eDataTypes.tLifeState);
                        // Milliseconds are multiplied up to ticks in long arithmetic. For example,
                        // 5,400,000 ms times 10,000 gives 54,000,000,000 ticks, shown as 1 h 30
                        // min.
                        if (iret == 0) TLifeCount.TimeValue = new DateTime(tempuint * TimeSpan.TicksPerMillisecond);
                        break;
                    case "LifeMax":
                        iVal = Convert.ToInt32(senderText);
                        if (ToolTable.getToolRow_LifeMax(CartAndPotNum.ToolRow) != iVal) ohneAenderung = true; // testen auf Änderung
                        tempuint = Convert.ToUInt32(senderText);
                        if (tempuint != uint.MaxValue) iret = SingleEditTool.testToolRow_dataUInt(SingleEditTool.eDataTypes.tLifeMax, tempuint);
                        else iret = -1;
                        LifeState.SelectedIndex = SingleEditTool.gettestToolRow_dataInt(SingleEditTool.eDataTypes.tLifeState);
                        if (iret == 0) TLifeMax.TimeValue = new DateTime(tempuint * TimeSpan.TicksPerMillisecond);
                        break;
                    case "LifeNotice":
                        iVal = Convert.ToInt32(senderText);
                        if (ToolTable.getToolRow_LifeNotice(CartAndPotNum.ToolRow) != iVal) ohneAenderung = true; // testen auf Änderung
                        tempuint = Convert.ToUInt32(senderText);
                        // The time control receives the notice value here before the test runs; on
                        // success it is set again to the same value.
                        TLifeNotice.TimeValue = new DateTime(tempuint * TimeSpan.TicksPerMillisecond);
                        if (tempuint != uint.MaxValue) iret = SingleEditTool.testToolRow_dataUInt(SingleEditTool.eDataTypes.tLifeNotice, tempuint);
                        else iret = -1;
                        if (iret == 0) TLifeNotice.TimeValue = new DateTime(tempuint * TimeSpan.TicksPerMillisecond);
                        break;
                }
                value = true; // return value for DataValidating
                // Defaults to true, so a non-NumericTextBox sender such as the combobox is never
                // recoloured here.
                bool readOnly = true;
                if (sender is NumericTextBox) readOnly = ((NumericTextBox)sender).ReadOnly; // read only (edit protection)
                if (!readOnly) {
                    if (iret != 0 || einGesperrterText) ((Control)sender).BackColor = Color.Tomato;
                    else if (ohneAenderung) ((Control)sender).BackColor = Color.SpringGreen;
                    else ((Control)sender).BackColor = Color.White;
                }
            }
            catch {
                ((Control)sender).BackColor = Color.Tomato;
            }
            return value;
        }
        /// <summary>
        /// Event, user change the LifeState.
        /// </summary>
        private void LifeState_SelectedIndexChanged(object sender, EventArgs e) {
            bool ohneAenderung = false; // Wert noch nicht geändert
            // The index is compared straight against the stored state, which works because item
            // positions equal state values.
            if (ToolTable.getToolRow_LifeState(CartAndPotNum.ToolRow) != LifeState.SelectedIndex) ohneAenderung = true; // testen auf Änderung
            if (SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tLifeState, LifeState.SelectedIndex) != 0) ((ComboBox)sender).BackColor = Color.Tomato;
            else if (ohneAenderung) ((ComboBox)sender).BackColor = Color.SpringGreen;
            else ((ComboBox)sender).BackColor = Color.White;
        }
        /// <summary>
        /// Loads the whole row from the table into a transfer struct, then fills the panel from it.
        /// </summary>
        public override void GetData(int iToolRow) {
            ToolTable.sRowTransfer oneToolData = new ToolTable.sRowTransfer();
            ToolTable.getToolRow_AllData(iToolRow, ref oneToolData);
            GetData(oneToolData, iToolRow);
        }

        /// <summary>
        /// Get data from CarterAndPotNum.
        /// </summary>
        public override void GetData(ToolTable.sRowTransfer oneToolData, int iToolRow) {
            try {
                // A state of 256 leaves the combobox text unchanged. A state past the last item
                // clears the text, so for example 3 shows the expired entry and 7 shows an empty
                // box.
                if (oneToolData.LifeState != 256) {
                    if (this.LifeState != null && this.LifeState.Items.Count > oneToolData.LifeState) {
                        // The state is also passed to SingleEditTool, so later tests and
                        // gettestToolRow_dataInt calls start from the loaded values.
                        SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tLifeState, (int)oneToolData.LifeState);
                        this.LifeState.Text = LifeState.Items[(int)oneToolData.LifeState].ToString();
                    }
                    else this.LifeState.Text = "";
                }
                long life_span = oneToolData.LifeCount;
                long life_max = oneToolData.LifeMax;
                long life_notice = oneToolData.LifeNotice;
                SingleEditTool.testToolRow_dataUInt(SingleEditTool.eDataTypes.tLifeCount, (uint)life_span);
                SingleEditTool.testToolRow_dataUInt(SingleEditTool.eDataTypes.tLifeMax, (uint)life_max);
                SingleEditTool.testToolRow_dataUInt(SingleEditTool.eDataTypes.tLifeNotice, (uint)life_notice);
                // Both views of each value are filled, whichever one is visible, so switching
                // modes never shows stale data.
                LifeCount.Text = life_span.ToString();
                LifeMax.Text = life_max.ToString();
                LifeNotice.Text = life_notice.ToString();
                TLifeCount.TimeValue = new System.DateTime(life_span * TimeSpan.TicksPerMillisecond);
                TLifeMax.TimeValue = new System.DateTime(life_max * TimeSpan.TicksPerMillisecond);
                TLifeNotice.TimeValue = new System.DateTime(life_notice * TimeSpan.TicksPerMillisecond);
                // The view is chosen only after both views hold the new values.
                LifeCountTimeBased = (oneToolData.Info & 2) != 0;
                // The state is read a second time, from the table row by index rather than from
                // the struct. When it is not 256, this second result decides the combobox text.
                int iLifeState = ToolTable.getToolRow_LifeState(iToolRow);
                if (iLifeState != 256) {
                    if (this.LifeState != null && this.LifeState.Items.Count > iLifeState) {
                        SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tLifeState, iLifeState);
                        this.LifeState.Text = LifeState.Items[iLifeState].ToString();
                    }
                    else this.LifeState.Text = "";
                }
            }
            catch {
                // Any failure during loading is reported in a message box, and the fields may be
                // left partly filled.
                VELRETORMessageBox.Show(null, "Overload Exception");
            }
        }

        /// <summary>
        /// If the TextBox input data test correct, the data should be send to the attach TOOL_TAB.
        /// </summary>
        /// <returns>Result</returns>
        public override string SendData() {
            try {
                uint tempuint = 0; // for test
                int iret = 0;

                // The state is written first. Its return code is overwritten by the count write
                // and is never reported.
                iret = ToolTable.setToolRow_LifeState(CartAndPotNum.ToolRow, LifeState.SelectedIndex, true);

                // Re-reads the row's Info instead of using LifeCountTimeBased, so the value source
                // follows the stored flag: the time control converted to milliseconds, or the
                // parsed text.
                if (Convert.ToBoolean(ToolTable.getToolRow_Info(CartAndPotNum.ToolRow) & 2))
                    tempuint = (uint)(TLifeCount.TimeValue.Ticks / TimeSpan.TicksPerMillisecond);
                else
                    tempuint = Convert.ToUInt32(LifeCount.Text);
                if (tempuint != uint.MaxValue) iret = ToolTable.setToolRow_LifeCount(CartAndPotNum.ToolRow, tempuint, true);
                else iret = -1;
                // Each field is written in order: count, max, notice. The first one rejected
                // returns its localized out-of-range message, and fields already written stay in
                // the row.
                if (iret != 0) return VelriMex_Language.tool_lifecount + " " + VelriMex_Language.value_out_of_range + ".";

                if (Convert.ToBoolean(ToolTable.getToolRow_Info(CartAndPotNum.ToolRow) & 2))
                    tempuint = (uint)(TLifeMax.TimeValue.Ticks / TimeSpan.TicksPerMillisecond);
                else
                    tempuint = Convert.ToUInt32(LifeMax.Text);
                if (tempuint != uint.MaxValue) iret = ToolTable.setToolRow_LifeMax(CartAndPotNum.ToolRow, tempuint, true);
                else iret = -1;
                if (iret != 0) return VelriMex_Language.tool_lifemax + " " + VelriMex_Language.value_out_of_range + ".";

                if (Convert.ToBoolean(ToolTable.getToolRow_Info(CartAndPotNum.ToolRow) & 2))
                    tempuint = (uint)(TLifeNotice.TimeValue.Ticks / TimeSpan.TicksPerMillisecond);
                else
                    tempuint = Convert.ToUInt32(LifeNotice.Text);
                if (tempuint != uint.MaxValue) iret = ToolTable.setToolRow_LifeNotice(CartAndPotNum.ToolRow, tempuint, true);
                else iret = -1;
                if (iret != 0) return VelriMex_Language.tool_lifenotice + " " + VelriMex_Language.value_out_of_range + ".";

                // After a full write, reloads the panel from the row so both views show what was
                // stored. An empty string means success.
                GetData(CartAndPotNum.ToolRow);
                return "";
            }
            catch {
                // On an exception the panel is still reloaded from the row, so the fields show
                // what was actually stored, and the generic sending error is returned.
                GetData(CartAndPotNum.ToolRow);
                return VelriMex_Language.data_sendingerror;
            }
        }
    }
}
