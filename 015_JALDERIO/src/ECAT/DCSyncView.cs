/*
 * A user control for viewing and editing the distributed-clock (DC) sync settings of one slave.
 * Init stores the slave, fills the operation-mode list from its DC options plus a trailing
 * user-settings entry, and reads two latch bits and the XML sync/latch data. Picking a mode copies
 * that DC entry into the edit boxes and the assign-activate field and makes it the slave's active
 * configuration. Edits in the boxes and check boxes are written into the slave's user DC entry,
 * and the derived SYNC0/SYNC1 times are recomputed. Two flags, fromInit and fromOpModeChanged,
 * stop handlers from writing back while the code itself is filling controls. A 50 ms timer reads
 * controller registers to fill the SYNC HW check box.
 */
namespace JALDERIO.ECAT
{
    #region Using-Directives

    using System;
    using System.Windows.Forms;
    using System.Drawing;

    // NCT-imports
    using CalraDor;
    using AlnoTo.Direct.EtherCAT;
    using TelmeDor;

    #endregion

    /// <summary>
    /// This class represents the DC synchronisation view.
    /// </summary>
    public partial class DCSyncView : UserControl
    {

        #region Private attributes

        /// <summary>
        /// Slave whose DC settings are shown. It is set only by Init, and every handler reads and
        /// writes through it.
        /// </summary>
        private Slave sl;
        /// <summary>
        /// True only while Init runs, so the latch and DC-sync-used handlers do not push the values
        /// that Init itself loads.
        /// </summary>
        private bool fromInit;
        /// <summary>
        /// True while a mode change fills the edit boxes, so their change handlers do not copy
        /// those values into dcUser.
        /// </summary>
        private bool fromOpModeChanged;
        /// <summary>
        /// Number of timer ticks used so far by the register poll. Both read phases share it, so
        /// the whole poll gets 10 ticks.
        /// </summary>
        private int tOut;
        /// <summary>
        /// Phase of the register poll: true reads the 2-byte value at address 0x0, false reads the
        /// byte at 0x141.
        /// </summary>
        private bool reqToggle;
        /// <summary>
        /// Unit suffix added to times that showTimeWithPrefix leaves in microseconds.
        /// </summary>
        string uSec = " μs";
        /// <summary>
        /// Receive buffer for the 4-byte ESC memory read in GetDcDebugbitState.
        /// </summary>
        byte[] getSlArray = new byte[4];

        /// <summary>
        /// Polls register reads every 50 ms after GetDCUnitESCDetails starts it, and stops itself
        /// on a result, an error or a timeout.
        /// </summary>
        private Timer getRegTimer = new Timer();
        /// <summary>
        /// Receive buffer shared by both poll phases. Only the first byte is used in the 0x141
        /// phase.
        /// </summary>
        byte[] data = new byte[2];

        #endregion

        /// <summary>
        /// View of the DC unit settings
        /// </summary>
        public DCSyncView()
        {
            // The designer code must run first, because every following line uses the controls it
            // creates.
            InitializeComponent();
            SetMyFormStyle();

            // Start with both guard flags cleared, so handlers behave normally until Init or a
            // mode change sets them.
            fromInit = false;
            fromOpModeChanged = false;

            // The poll stays off until the advanced settings are opened. Each tick then makes one
            // read attempt.
            getRegTimer.Enabled = false;
            getRegTimer.Interval = 50;
            getRegTimer.Tick += new EventHandler(getRegTimer_Tick);

            checkBox_Sync0Enabled.Enabled = true;
            checkBox_Sync1Enabled.Enabled = true;
            checkBox_DcUnitEnabled.Enabled = true;
            // The SYNC HW box only shows the value read from the register, so the user cannot
            // change it.
            checkBox_SyncHwEnabled.Enabled = false;
            // The calculated-times panel is output only and is filled by calcDcTimes.
            nctPanel_CalculatedTimes.Enabled = false;
            nctPanel_SyncLatchConfig.Enabled = true;
            // DropDownList lets the user pick only listed modes. The index-to-entry mapping in the
            // handler depends on this.
            comboBoxOpMode.DropDownStyle = ComboBoxStyle.DropDownList;
            nctButton_ShowSettings.Enabled = true;
            // The details button stays disabled until the advanced settings are shown, because the
            // details section sits below them.
            nctButton_ShowDetails.Enabled = false;
            //xml features away
            nctLabel_DCDetails.Visible = false;
            // The settings and details sections start hidden. The two buttons place and show them
            // later.
            nctPanel_DCDetails.Visible = false;
            nctLabel_DCAdvanced.Visible = false;
            nctPanel_DCAdvanced.Visible = false;
            nctLabel_DCFeatures.Visible = false;
            nctPanel_DCFeatures.Visible = false;
            nctLabel_SyncLatchConfig.Visible = false;
            nctPanel_SyncLatchConfig.Visible = false;
            // The XML-derived controls are made read-only once here. xmlFillXmlPanel only sets
            // their values.
            xmlFeaturesDisable();
            nctLabelOpMode.Text = ZentaDex_Resource.DC_OPERATIONMODE; // "DC Operation Mode:";

        }


        #region SetMyFormStyle
        /// <summary>
        /// form color settings
        /// </summary>
        public void SetMyFormStyle()
        {
            // Layout is suspended so the many colour changes below lead to a single relayout.
            SuspendLayout();
            #region fix control
            // Every child gets this control's current colours. The BackColor and ForeColor setters
            // call this method again, so children follow theme changes.
            comboBoxOpMode.ForeColor = this.ForeColor;
            comboBoxOpMode.BackColor = this.BackColor;

            // color 
            this.nctButton_ShowSettings.SetColors(
                CalraDor.Display.ColorActiveBack,
                CalraDor.Display.ColorActiveText,
                CalraDor.Display.ColorActiveBorder,
                CalraDor.Display.ColorSelectedText);

            // Both toggle buttons use the same palette taken from the shared display settings.
            this.nctButton_ShowDetails.SetColors(
                CalraDor.Display.ColorActiveBack,
                CalraDor.Display.ColorActiveText,
                CalraDor.Display.ColorActiveBorder,
                CalraDor.Display.ColorSelectedText);

            this.nctPanel_DCOpMode.ForeColor = this.ForeColor;
            this.nctPanel_DCOpMode.BackColor = this.BackColor;
            this.nctPanel_DCDetails.ForeColor = this.ForeColor;
            this.nctPanel_DCDetails.BackColor = this.BackColor;
            this.nctPanel_SYNC0.ForeColor = this.ForeColor;
            this.nctPanel_SYNC0.BackColor = this.BackColor;
            this.nctPanel_SYNC1.ForeColor = this.ForeColor;
            this.nctPanel_SYNC1.BackColor = this.BackColor;
            this.nctPanel_AssignActReg.ForeColor = this.ForeColor;
            this.nctPanel_AssignActReg.BackColor = this.BackColor;
            this.nctPanel_DCAdvanced.ForeColor = this.ForeColor;
            this.nctPanel_DCAdvanced.BackColor = this.BackColor;
            this.nctPanel_CalculatedTimes.ForeColor = this.ForeColor;
            this.nctPanel_CalculatedTimes.BackColor = this.BackColor;

            this.checkBox_DCSyncUsed.ForeColor = this.ForeColor;
            this.checkBox_DCSyncUsed.BackColor = this.BackColor;
            this.checkBox_SyncHwEnabled.ForeColor = this.ForeColor;
            this.checkBox_SyncHwEnabled.BackColor = this.BackColor;

            this.checkBox_Sync0Enabled.ForeColor = this.ForeColor;
            this.checkBox_Sync0Enabled.BackColor = this.BackColor;
            this.checkBox_Sync1Enabled.ForeColor = this.ForeColor;
            this.checkBox_Sync1Enabled.BackColor = this.BackColor;

            this.checkBox_EcatLatch.ForeColor = this.ForeColor;
            this.checkBox_EcatLatch.BackColor = this.BackColor;
            this.checkBox_PDILatch.ForeColor = this.ForeColor;
            this.checkBox_PDILatch.BackColor = this.BackColor;

            this.nctLabelOpMode.ForeColor = this.ForeColor;
            this.nctLabelOpMode.BackColor = this.BackColor;
            this.nctLabel_ActivateReg.ForeColor = this.ForeColor;
            this.nctLabel_ActivateReg.BackColor = this.BackColor;
            this.nctLabel_DCDetails.ForeColor = this.ForeColor;
            this.nctLabel_DCDetails.BackColor = this.BackColor;
            this.nctLabel_DCAdvanced.ForeColor = this.ForeColor;
            this.nctLabel_DCAdvanced.BackColor = this.BackColor;

            this.nctLabelCycleT0.ForeColor = this.ForeColor;
            this.nctLabelCycleT0.BackColor = this.BackColor;
            this.nctLabelFactorT0.ForeColor = this.ForeColor;
            this.nctLabelFactorT0.BackColor = this.BackColor;
            this.nctLabelShiftT0.ForeColor = this.ForeColor;
            this.nctLabelShiftT0.BackColor = this.BackColor;
            this.nctLabelFtrShT0.ForeColor = this.ForeColor;
            this.nctLabelFtrShT0.BackColor = this.BackColor;

            this.nctLabelCycleT1.ForeColor = this.ForeColor;
            this.nctLabelCycleT1.BackColor = this.BackColor;
            this.nctLabelFactorT1.ForeColor = this.ForeColor;
            this.nctLabelFactorT1.BackColor = this.BackColor;
            this.nctLabelShiftT1.ForeColor = this.ForeColor;
            this.nctLabelShiftT1.BackColor = this.BackColor;
            this.nctLabelFtrShT1.ForeColor = this.ForeColor;
            this.nctLabelFtrShT1.BackColor = this.BackColor;

            this.nctLabel_EcatCycleTime.ForeColor = this.ForeColor;
            this.nctLabel_EcatCycleTime.BackColor = this.BackColor;
            this.nctLabel_CycleSYNC0.ForeColor = this.ForeColor;
            this.nctLabel_CycleSYNC0.BackColor = this.BackColor;
            this.nctLabel_ShiftSYNC0.ForeColor = this.ForeColor;
            this.nctLabel_ShiftSYNC0.BackColor = this.BackColor;
            this.nctLabel_CycleSYNC1.ForeColor = this.ForeColor;
            this.nctLabel_CycleSYNC1.BackColor = this.BackColor;
            this.nctLabel_ShiftSYNC1.ForeColor = this.ForeColor;
            this.nctLabel_ShiftSYNC1.BackColor = this.BackColor;

            this.nctPanel_DCFeatures.ForeColor = this.ForeColor;
            this.nctPanel_DCFeatures.BackColor = this.BackColor;
            this.nctLabel_DCFeatures.ForeColor = this.ForeColor;
            this.nctLabel_DCFeatures.BackColor = this.BackColor;
            this.checkBox_UnknownFRMW.ForeColor = this.ForeColor;
            this.checkBox_UnknownFRMW.BackColor = this.BackColor;
            this.checkBox_Unknown64Bit.ForeColor = this.ForeColor;
            this.checkBox_Unknown64Bit.BackColor = this.BackColor;
            this.checkBox_TimeLoopOnly.ForeColor = this.ForeColor;
            this.checkBox_TimeLoopOnly.BackColor = this.BackColor;
            this.checkBox_PotRefClock.ForeColor = this.ForeColor;
            this.checkBox_PotRefClock.BackColor = this.BackColor;
            this.checkBox_ExtRefClock.ForeColor = this.ForeColor;
            this.checkBox_ExtRefClock.BackColor = this.BackColor;

            this.numTextB_EcatCycleTime.ForeColor = this.ForeColor;
            this.numTextB_EcatCycleTime.BackColor = this.BackColor;
            this.numTextB_CycleSYNC0.ForeColor = this.ForeColor;
            this.numTextB_CycleSYNC0.BackColor = this.BackColor;
            this.numTextB_ShiftSYNC0.ForeColor = this.ForeColor;
            this.numTextB_ShiftSYNC0.BackColor = this.BackColor;
            this.numTextB_CycleSYNC1.ForeColor = this.ForeColor;
            this.numTextB_CycleSYNC1.BackColor = this.BackColor;
            this.numTextB_ShiftSYNC1.ForeColor = this.ForeColor;
            this.numTextB_ShiftSYNC1.BackColor = this.BackColor;

            this.numTextBox_AssignActReg.ForeColor = this.ForeColor;
            this.numTextBox_AssignActReg.BackColor = this.BackColor;

            this.numTextB_CycT0.ForeColor = this.ForeColor;
            this.numTextB_CycT0.BackColor = this.BackColor;
            this.numTextB_CycFactor0.ForeColor = this.ForeColor;
            this.numTextB_CycFactor0.BackColor = this.BackColor;
            this.numTextB_ShiftT0.ForeColor = this.ForeColor;
            this.numTextB_ShiftT0.BackColor = this.BackColor;
            this.numTextB_ShiftFactor0.ForeColor = this.ForeColor;
            this.numTextB_ShiftFactor0.BackColor = this.BackColor;

            this.numTextB_CycT1.ForeColor = this.ForeColor;
            this.numTextB_CycT1.BackColor = this.BackColor;
            this.numTextB_CycFactor1.ForeColor = this.ForeColor;
            this.numTextB_CycFactor1.BackColor = this.BackColor;
            this.numTextB_ShiftT1.ForeColor = this.ForeColor;
            this.numTextB_ShiftT1.BackColor = this.BackColor;
            this.numTextB_ShiftFactor1.ForeColor = this.ForeColor;
            this.numTextB_ShiftFactor1.BackColor = this.BackColor;

            this.checkBox_PDIControlSync.ForeColor = this.ForeColor;
            this.checkBox_PDIControlSync.BackColor = this.BackColor;
            this.checkBox_PDIControlLatch0.ForeColor = this.ForeColor;
            this.checkBox_PDIControlLatch0.BackColor = this.BackColor;
            this.checkBox_PDIControlLatch1.ForeColor = this.ForeColor;
            this.checkBox_PDIControlLatch1.BackColor = this.BackColor;

            this.nctLabel_PulseLength.ForeColor = this.ForeColor;
            this.nctLabel_PulseLength.BackColor = this.BackColor;
            this.nctPanel_PulseLength.ForeColor = this.ForeColor;
            this.nctPanel_PulseLength.BackColor = this.BackColor;
            this.numTextBox_PulseLEngth.ForeColor = this.ForeColor;
            this.numTextBox_PulseLEngth.BackColor = this.BackColor;

            this.nctPanel_SyncLatchConfig.ForeColor = this.ForeColor;
            this.nctPanel_SyncLatchConfig.BackColor = this.BackColor;
            this.nctLabel_SyncLatchConfig.ForeColor = this.ForeColor;
            this.nctLabel_SyncLatchConfig.BackColor = this.BackColor;
            this.nctLabel_DcPowerSave.ForeColor = this.ForeColor;
            this.nctLabel_DcPowerSave.BackColor = this.BackColor;
            this.nctLabel_DcPowerSaveO.ForeColor = this.ForeColor;
            this.nctLabel_DcPowerSaveO.BackColor = this.BackColor;
            this.nctLabel_DcPowerSaveI.ForeColor = this.ForeColor;
            this.nctLabel_DcPowerSaveI.BackColor = this.BackColor;
            this.nctLabel_OutDrvPol.ForeColor = this.ForeColor;
            this.nctLabel_OutDrvPol.BackColor = this.BackColor;
            this.nctLabel_OutDrvPol0.ForeColor = this.ForeColor;
            this.nctLabel_OutDrvPol0.BackColor = this.BackColor;
            this.nctLabel_OutDrvPol1.ForeColor = this.ForeColor;
            this.nctLabel_OutDrvPol1.BackColor = this.BackColor;
            this.nctLabel_SyncLach.ForeColor = this.ForeColor;
            this.nctLabel_SyncLach.BackColor = this.BackColor;
            this.nctLabel_SyncLach0.ForeColor = this.ForeColor;
            this.nctLabel_SyncLach0.BackColor = this.BackColor;
            this.nctLabel_SyncLach1.ForeColor = this.ForeColor;
            this.nctLabel_SyncLach1.BackColor = this.BackColor;
            this.nctLabel_EventMap.ForeColor = this.ForeColor;
            this.nctLabel_EventMap.BackColor = this.BackColor;
            this.nctLabel_EventMap0.ForeColor = this.ForeColor;
            this.nctLabel_EventMap0.BackColor = this.BackColor;
            this.nctLabel_EventMap1.ForeColor = this.ForeColor;
            this.nctLabel_EventMap1.BackColor = this.BackColor;
            this.nctPanel_DcPowerSave.ForeColor = this.ForeColor;
            this.nctPanel_DcPowerSave.BackColor = this.BackColor;
            this.nctPanel_DcPowerSave0.ForeColor = this.ForeColor;
            this.nctPanel_DcPowerSave0.BackColor = this.BackColor;
            this.nctPanel_DcPowerSave1.ForeColor = this.ForeColor;
            this.nctPanel_DcPowerSave1.BackColor = this.BackColor;
            this.nctPanel_OutDrvPol.ForeColor = this.ForeColor;
            this.nctPanel_OutDrvPol.BackColor = this.BackColor;
            this.nctPanel_OutDrvPol0.ForeColor = this.ForeColor;
            this.nctPanel_OutDrvPol0.BackColor = this.BackColor;
            this.nctPanel_OutDrvPol1.ForeColor = this.ForeColor;
            this.nctPanel_OutDrvPol1.BackColor = this.BackColor;
            this.nctPanel_SyncLatch.ForeColor = this.ForeColor;
            this.nctPanel_SyncLatch.BackColor = this.BackColor;
            this.nctPanel_EventMapping.ForeColor = this.ForeColor;
            this.nctPanel_EventMapping.BackColor = this.BackColor;

            // Re-enables these two labels in case a parent panel's state left them greyed.
            this.nctLabel_EcatCycleTime.Enabled = true;
            this.nctLabel_ShiftSYNC1.Enabled = true;

            #endregion

            // Ends the batch started above and applies one layout pass.
            ResumeLayout();
        }
        #endregion

        #region override color override procs
        /// <summary>
        /// Back color overrided method
        /// </summary>
        public override Color BackColor
        {
            // Returns the stored colour unchanged. Only the setter adds behaviour.
            get
            {
                return base.BackColor;
            }

            set
            {
                // The base colour is set first, because SetMyFormStyle reads this.BackColor to
                // colour the children.
                base.BackColor = value;
                SetMyFormStyle();
            }
        }
        /// <summary>
        /// Fore color overrided method
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }

            set
            {
                // As with BackColor: the base value is stored, then all children are recoloured
                // from it.
                base.ForeColor = value;
                SetMyFormStyle();
            }
        }
        #endregion

        /// <summary>
        /// Init DC the settings
        /// </summary>
        /// <param name="_sl">Slave</param>
        public void Init(Slave _sl)
        {
            // Any failure only resets fromInit, so a broken slave record leaves the view partly
            // filled instead of throwing to the caller.
            try
            {
                this.sl = _sl;

                // If the advanced panels are open from an earlier slave, the toggle handler is
                // called with null arguments to close them. That also resets the details panels
                // and button states.
                if (nctPanel_DCDetails.Visible == true)
                {
                    nctButton_ShowSettings_Click(null, null); //close in before
                }
                // The flag is set before the refresh, so check boxes that the refresh and the
                // debug-bit read set do not write back to the slave.
                this.fromInit = true;
                // Order matters here: the mode list and selection come first, then the latch bits,
                // then the XML panel. fromInit is cleared only after all three.
                RefreshDcSettingsPanel();
                GetDcDebugbitState();

                xmlFillXmlPanel(this.sl);
                this.fromInit = false;
            }
            catch
            {
                this.fromInit = false;
            }
        }

        private void RefreshDcSettingsPanel()
        {
            //DC settings panel
            try
            {
                // The list is rebuilt from scratch each time, so item index i maps to sl.dcOpt[i]
                // and the last item is always user settings.
                comboBoxOpMode.Items.Clear();

                // With no DC options the list stays empty, and neither DC-sync-used nor the
                // selection is updated.
                if ((this.sl.dcOpt != null) && (this.sl.dcOpt.Count > 0))
                {
                    String description = "";
                    foreach (DC dc in this.sl.dcOpt)
                    {
                        description = "";
                        try
                        {
                            // The description is turned into bytes with the system default code
                            // page and read back as UTF-8. If that throws, the description is left
                            // empty and only the name is shown.
                            Byte[] b = System.Text.Encoding.Default.GetBytes(dc.description);
                            description = System.Text.Encoding.UTF8.GetString(b, 0, b.Length);
                        }
                        catch { }
                        // An entry reads as "name (description)", or just "name" when there is no
                        // description.
                        comboBoxOpMode.Items.Add(dc.name + ((description == "") ? "" : (" (" + description + ")")));
                    }
                    // This extra last entry stands for sl.dcUser. The selection handler treats
                    // index Count-1 as that entry.
                    this.comboBoxOpMode.Items.Add(ZentaDex_Resource.DC_USER_SETTINGS); // "User settings"

                    // The user entry is created once, as a clone of the current configuration, so
                    // later edits change only the clone.
                    if (this.sl.dcUser == null)
                    {
                        this.sl.dcUser = DC.Clone(this.sl.dcConf);
                    }

                    checkBox_DCSyncUsed.Checked = sl.dcSyncUsed;

                    // If the active configuration equals one of the options, that option is
                    // selected. Otherwise the user-settings entry is selected. Either way the
                    // selection handler runs and fills the boxes.
                    if (sl.dcOpt.FindIndex(tDC => DC.IsEqual(tDC, sl.dcConf)) > -1)
                    {
                        comboBoxOpMode.SelectedIndex = sl.dcOpt.FindIndex(tDC => DC.IsEqual(tDC, sl.dcConf));
                    }
                    else
                    {
                        comboBoxOpMode.SelectedIndex = comboBoxOpMode.Items.Count - 1;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Reads the two output/input SM latch enable bits from ESC memory into the advanced check
        /// boxes.
        /// </summary>
        private void GetDcDebugbitState()
        {
            try
            {
                // Both boxes are cleared first, so a failed read shows them unchecked instead of
                // keeping the previous slave's state.
                checkBox_EcatLatch.Checked = false;
                checkBox_PDILatch.Checked = false;
                // Bit 0 of the 32-bit value feeds the ECAT latch box and bit 1 feeds the PDI latch
                // box. For example, a value of 2 checks only the PDI box.
                if (Convert.ToBoolean(SlaveInfo.GetSlData(ref getSlArray, 4, sl.physNum, (int)SlaveInfo.SlData.EscMemory)))
                {
                    if (getSlArray != null)
                    {
                        checkBox_EcatLatch.Checked = (BitConverter.ToUInt32(getSlArray, 0) & 1) == 1;
                        checkBox_PDILatch.Checked = (BitConverter.ToUInt32(getSlArray, 0) & 2) == 2;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Starts the two-phase register poll, or stops it with an error mark if it is already
        /// running, so two calls in a row toggle it.
        /// </summary>
        private void GetDCUnitESCDetails()
        {
            // The label is reset to its plain text before the poll adds a result in parentheses.
            checkBox_SyncHwEnabled.Text = "SYNC HW enable (0x141.2)";
            if (!getRegTimer.Enabled)
            {
                // A fresh poll starts with phase one (address 0x0), an empty buffer and a full
                // 10-tick budget.
                tOut = 0;
                reqToggle = true;
                Array.Clear(data, 0, data.Length);
                getRegTimer.Enabled = true;
            }
            else
            {
                // If a poll is still running when this is called again, it is stopped and reported
                // as an error instead of restarted.
                getRegTimer.Enabled = false;
                checkBox_SyncHwEnabled.Text = "SYNC HW enable (ERROR)";
            }
        }

        /// <summary>
        /// One poll step per 50 ms tick. A return code of 0 keeps polling, 1 means the read
        /// succeeded, and any other value stops the poll with an error.
        /// </summary>
        private void getRegTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // If the slave is not connected, the poll ends at once with the error label.
                if (sl.Connected)
                {
                    // The counter is checked before it is incremented, so ticks with tOut 0 to 9
                    // try a read and the 11th tick gives up (about 500 ms).
                    if (tOut++ < 10)
                    {
                        byte rc;
                        if (reqToggle)
                        {
                            // Phase one reads the 2-byte value at address 0x0 to decide how the
                            // SYNC HW state is found.
                            rc = Memory.GetECatMemory(sl.physNum, 0x0, 2, ref data);
                            // Return code 0: the read is not finished, so the timer stays on and
                            // the same read is tried next tick.
                            if (rc == 0) return;
                            if (rc == 1)
                            {
                                // For value 0x0012 the box is checked directly and no register
                                // read follows.
                                if (BitConverter.ToUInt16(data, 0) == 0x0012)
                                {
                                    getRegTimer.Enabled = false;
                                    checkBox_SyncHwEnabled.Checked = true;
                                    checkBox_SyncHwEnabled.Text = "SYNC HW enable (ET1200)";
                                }
                                else
                                {
                                    // For value 0x0011 the poll moves to phase two on the next
                                    // tick, with the remaining tick budget.
                                    if (BitConverter.ToUInt16(data, 0) == 0x0011)
                                    {
                                        checkBox_SyncHwEnabled.Text = "SYNC HW enable (ET1100)";
                                        reqToggle = false;
                                    }
                                    else
                                    {
                                        // Any other value ends the poll, unchecks the box and
                                        // marks the controller as unknown.
                                        getRegTimer.Enabled = false;
                                        checkBox_SyncHwEnabled.Text = "SYNC HW enable (UNKNOWESC)";
                                        checkBox_SyncHwEnabled.Checked = false;
                                    }
                                }
                            }
                            else
                            {
                                getRegTimer.Enabled = false;
                                checkBox_SyncHwEnabled.Text = "SYNC HW enable (ERROR)";
                            }
                        }
                        //reqToggle
                        else
                        {
                            // Phase two reads one byte at 0x141. Bit 2 (mask 0x4) gives the SYNC
                            // HW enable state, matching the label text.
                            rc = Memory.GetECatMemory(sl.physNum, 0x141, 1, ref data);
                            if (rc == 0) return;
                            if (rc == 1)
                            {
                                getRegTimer.Enabled = false;
                                checkBox_SyncHwEnabled.Checked = (data[0] & 0x4) == 0x4;
                            }
                            else
                            {
                                getRegTimer.Enabled = false;
                                checkBox_SyncHwEnabled.Text = "SYNC HW enable (ERROR)";
                            }
                        }
                    }
                    else
                    {
                        // The tick budget is used up without a final answer, so the poll stops
                        // with an error.
                        getRegTimer.Enabled = false;
                        checkBox_SyncHwEnabled.Text = "SYNC HW enable (ERROR)";
                    }
                }
                else
                {
                    getRegTimer.Enabled = false;
                    checkBox_SyncHwEnabled.Text = "SYNC HW enable (ERROR)";
                }
            }
            catch { getRegTimer.Enabled = false; }
        }

        /// <summary>
        /// Loads the chosen mode into the edit boxes and makes it the slave's active DC
        /// configuration.
        /// </summary>
        private void comboBoxOpMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Set before any box is filled. Otherwise each Text assignment below would be
                // copied into dcUser by numTextB_TextChanged.
                this.fromOpModeChanged = true;

                // last choice dcUser
                DC dcRestore = (comboBoxOpMode.SelectedIndex == comboBoxOpMode.Items.Count - 1) ? this.sl.dcUser : this.sl.dcOpt[comboBoxOpMode.SelectedIndex];

                // The eight boxes show the raw values of the chosen entry. Their change handlers
                // run but do not store anything while the flag is set.
                numTextB_CycT0.Text = dcRestore.cycleT0.ToString();
                numTextB_CycFactor0.Text = dcRestore.factorTimeT0.ToString();
                numTextB_ShiftT0.Text = dcRestore.shiftT0.ToString();
                numTextB_ShiftFactor0.Text = dcRestore.factorShTimeT0.ToString();
                numTextB_CycT1.Text = dcRestore.cycleT1.ToString();
                numTextB_CycFactor1.Text = dcRestore.factorTimeT1.ToString();
                numTextB_ShiftT1.Text = dcRestore.shiftT1.ToString();
                numTextB_ShiftFactor1.Text = dcRestore.factorShTimeT1.ToString();

                // dcConf now refers to the chosen entry. With user settings selected, later edits
                // to dcUser also change the active configuration.
                this.sl.dcConf = (comboBoxOpMode.SelectedIndex == comboBoxOpMode.Items.Count - 1) ? this.sl.dcUser : this.sl.dcOpt[comboBoxOpMode.SelectedIndex];

                // Shown as four hex digits; for example 0x300 becomes "0x0300". This text change
                // updates the six assign-activate check boxes through
                // numTextBox_AssignActReg_TextChanged.
                numTextBox_AssignActReg.Text = ("0x" + (this.sl.dcConf.assignActivate).ToString("X4"));
                // Clears red error marks left by invalid input under the previous mode.
                setTextBoxBackColor();
                // The derived times are recomputed for the new configuration, using the realtime
                // time slice as the communication cycle in microseconds.
                calcDcTimes(this.sl.dcConf, Config.RT_TimeSlice);
                // When the box is not visible, the handler is called directly so the check boxes
                // still follow the new value.
                if (!numTextBox_AssignActReg.Visible)
                {
                    numTextBox_AssignActReg_TextChanged(null, null);
                }

                // Only the user-settings entry can be edited. Predefined modes are shown but their
                // details panel is disabled.
                nctPanel_DCDetails.Enabled = (comboBoxOpMode.SelectedIndex == comboBoxOpMode.Items.Count - 1);
                this.fromOpModeChanged = false;
            }

            catch { this.fromOpModeChanged = false; }
        }

        /// <summary>
        /// Parses the assign-activate text and sets the six related check boxes from its bits. The
        /// box stays red if parsing fails.
        /// </summary>
        private void numTextBox_AssignActReg_TextChanged(object sender, EventArgs e)
        {
            // Red is set first and cleared only after a successful parse, so any exception leaves
            // the box marked.
            numTextBox_AssignActReg.BackColor = System.Drawing.Color.Red;
            Int16 val;
            try
            {
                // A "0x"/"0X" prefix means hex and anything else means decimal. Hex accepts all 16
                // bits (0xFFFF gives -1), but decimal input above 32767 throws and leaves the box
                // red.
                if ((numTextBox_AssignActReg.Text.StartsWith("0x")) || (numTextBox_AssignActReg.Text.StartsWith("0X")))
                    val = Convert.ToInt16(numTextBox_AssignActReg.Text.Substring(2), 16);
                else
                    val = Convert.ToInt16(numTextBox_AssignActReg.Text);
                // Bit masks: 0x200 SYNC0, 0x400 SYNC1, 0x100 DC unit, 0x1 PDI sync, 0x10 and 0x20
                // the two latch units. For example, 0x0700 checks the DC unit, SYNC0 and SYNC1
                // boxes.
                checkBox_Sync0Enabled.Checked = ((val & 0x200) == 0x200);
                checkBox_Sync1Enabled.Checked = ((val & 0x400) == 0x400);
                checkBox_DcUnitEnabled.Checked = ((val & 0x100) == 0x100);
                checkBox_PDIControlSync.Checked = ((val & 0x1) == 0x1);
                checkBox_PDIControlLatch0.Checked = ((val & 0x10) == 0x10);
                checkBox_PDIControlLatch1.Checked = ((val & 0x20) == 0x20);
                // The value is stored in dcUser only for user edits. Values loaded by a mode
                // change stay out of dcUser.
                if (this.fromOpModeChanged == false)
                {
                    sl.dcUser.assignActivate = val;
                }

                numTextBox_AssignActReg.BackColor = this.BackColor;
            }
            catch
            {
                numTextBox_AssignActReg.BackColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Writes the ECAT latch enable to the slave right away, passing selector 101 and value 1
        /// or 0, unless Init is loading the box.
        /// </summary>
        private void checkBox_EcatLatch_CheckStateChanged(object sender, EventArgs e)
        {
            if (fromInit == false)
            {
                if (checkBox_EcatLatch.Checked == true)
                    SlaveSettings.SetDcSync(sl.physNum, 101, 1);
                else
                    SlaveSettings.SetDcSync(sl.physNum, 101, 0);
            }
        }

        /// <summary>
        /// Same as the ECAT latch handler but with selector 102, for the PDI latch bit.
        /// </summary>
        private void checkBox_PDILatch_CheckStateChanged(object sender, EventArgs e)
        {
            if (fromInit == false)
            {
                SlaveSettings.SetDcSync(sl.physNum, 102, (checkBox_PDILatch.Checked == true) ? 1 : 0);
            }
        }

        /// <summary>
        /// Copies the DC-sync-used choice into the slave record for user changes only. During Init,
        /// RefreshDcSettingsPanel sets the box from that same field.
        /// </summary>
        private void checkBox_DCSyncUsed_CheckStateChanged(object sender, EventArgs e)
        {
            if (fromInit == false)
            {
                if (checkBox_DCSyncUsed.Checked == true)
                    sl.dcSyncUsed = true;
                else
                    sl.dcSyncUsed = false;
            }
        }

        /// <summary>
        /// Fills the calculated-times panel from a DC entry. Fixed times in the entry are in
        /// nanoseconds, and the cycle argument and all results are in microseconds. Each label gets
        /// a suffix naming the rule used.
        /// </summary>
        private void calcDcTimes(DC iDc, int iEcatCycleTime) // time in us
        {
            // Holds the computed SYNC0 cycle so the SYNC1 factor rule can use it. It stays 0 if
            // SYNC0 is single shot or an error.
            double ctTime0 = 0F;
            nctLabel_CycleSYNC0.Text = "Cycle time of SYNC0 signal"; // "Cycle time of SYNC0 signal";
            nctLabel_ShiftSYNC0.Text = "Shift of start time SYNC0"; // "Shift of start time SYNC0";
            nctLabel_CycleSYNC1.Text = "Cycle time of SYNC1 signal"; // "Cycle time of SYNC1 signal";

            // Outputs start as "-", which is what is shown when iDc is null.
            numTextB_EcatCycleTime.Text = "-";
            numTextB_CycleSYNC0.Text = "-";
            numTextB_ShiftSYNC0.Text = "-";
            numTextB_CycleSYNC1.Text = "-";
            numTextB_ShiftSYNC1.Text = "-";

            try
            {
                if (iDc != null)
                {
                    // The communication cycle is shown as given, for example 1000 becomes "1000
                    // μs".
                    numTextB_EcatCycleTime.Text = iEcatCycleTime.ToString() + uSec;

                    // cycle time sync0
                    if (iDc.cycleT0 > 0)
                    {
                        // A positive cycleT0 is a fixed time in ns. For example, 1000000 ns
                        // becomes 1000 µs.
                        numTextB_CycleSYNC0.Text = showTimeWithPrefix(ctTime0 = (iDc.cycleT0 / 1000d));
                        nctLabel_CycleSYNC0.Text += " (fix):";
                    }
                    else if (iDc.cycleT0 == 0)
                    {
                        // With cycleT0 at 0, the sign of the factor picks the rule: positive
                        // multiplies, negative divides, and zero means a single shot.
                        if (iDc.factorTimeT0 != 0)
                        {
                            if (iDc.factorTimeT0 > 0)
                            {
                                // Example: Tecat 1000 µs and F0 = 2 give 2000 µs.
                                numTextB_CycleSYNC0.Text = showTimeWithPrefix(ctTime0 = ((double)iEcatCycleTime * Math.Abs(iDc.factorTimeT0)));
                                nctLabel_CycleSYNC0.Text += " (Tecat*|F0|):";
                            }
                            else
                            {
                                // Example: Tecat 1000 µs and F0 = -4 give 250 µs.
                                numTextB_CycleSYNC0.Text = showTimeWithPrefix(ctTime0 = ((double)iEcatCycleTime / Math.Abs(iDc.factorTimeT0)));
                                nctLabel_CycleSYNC0.Text += " (Tecat/|F0|):";
                            }
                        }
                        else   // Single shot
                        {
                            // Single shot shows 0, which showTimeWithPrefix prints as "0 ns".
                            numTextB_CycleSYNC0.Text = showTimeWithPrefix(ctTime0 = 0F);
                            nctLabel_CycleSYNC0.Text += " (Single Shot):";
                        }
                    }
                    else
                    {
                        // A negative cycleT0 has no rule and is shown as an error text.
                        numTextB_CycleSYNC0.Text = " " + CommonText.TextError + "!";
                        nctLabel_CycleSYNC0.Text += ":";
                    }

                    // shift sync0
                    if (iDc.factorShTimeT0 != 0)
                    {
                        // The shift is the fixed shiftT0 in µs plus Tecat times or divided by
                        // |Fsh0|. Example: shiftT0 = 5000 ns, Tecat 1000 µs and Fsh0 = -2 give 5 +
                        // 500 = 505 µs.
                        if (iDc.factorShTimeT0 > 0)
                        {
                            numTextB_ShiftSYNC0.Text = showTimeWithPrefix((iDc.shiftT0 / 1000d) + ((double)iEcatCycleTime * Math.Abs(iDc.factorShTimeT0)));
                            nctLabel_ShiftSYNC0.Text += " (Tsh0+Tecat*|Fsh0|):";
                        }
                        else
                        {
                            numTextB_ShiftSYNC0.Text = showTimeWithPrefix((iDc.shiftT0 / 1000d) + ((double)iEcatCycleTime / Math.Abs(iDc.factorShTimeT0)));
                            nctLabel_ShiftSYNC0.Text += " (Tsh0+Tecat/|Fsh0|):";
                        }
                    }
                    else
                    {
                        // A zero factor leaves only the fixed shift.
                        numTextB_ShiftSYNC0.Text = showTimeWithPrefix((iDc.shiftT0 / 1000d));
                        nctLabel_ShiftSYNC0.Text += " (fix):";
                    }

                    // cycle time sync1
                    if (iDc.cycleT1 > 0)
                    {
                        // Same fixed rule as SYNC0: the ns value divided by 1000.
                        numTextB_CycleSYNC1.Text = showTimeWithPrefix((iDc.cycleT1 / 1000d));
                        nctLabel_CycleSYNC1.Text += " (fix):";
                    }
                    else if (iDc.cycleT1 == 0)
                    {
                        if (iDc.factorTimeT1 != 0)
                        {
                            if (iDc.factorTimeT1 > 0)
                            {
                                // A positive F1 scales the SYNC0 cycle computed above. Example:
                                // SYNC0 at 2000 µs and F1 = 3 give 6000 µs.
                                numTextB_CycleSYNC1.Text = showTimeWithPrefix(ctTime0 * Math.Abs(iDc.factorTimeT1));
                                nctLabel_CycleSYNC1.Text += " (Tsync0*|F1|):";
                            }
                            else
                            {
                                // A negative F1 multiplies the communication cycle by |F1|, as the
                                // label suffix states.
                                numTextB_CycleSYNC1.Text = showTimeWithPrefix(iEcatCycleTime * Math.Abs(iDc.factorTimeT1));
                                nctLabel_CycleSYNC1.Text += " (Tecat*|F1|):";
                            }
                        }
                        else
                        {
                            numTextB_CycleSYNC1.Text = showTimeWithPrefix(0F);
                            nctLabel_CycleSYNC1.Text += " (Single Shot):";
                        }
                    }
                    else
                    {
                        // A negative cycleT1 is shown as an error, like SYNC0.
                        numTextB_CycleSYNC1.Text = " " + CommonText.TextError + "!";
                        nctLabel_CycleSYNC1.Text += ":";
                    }

                    // shift sync1
                    numTextB_ShiftSYNC1.Text = showTimeWithPrefix(iDc.shiftT1 / 1000d);
                }
            }
            catch
            {
                // On any exception, for example Math.Abs on int.MinValue, all outputs go back to
                // "-".
                numTextB_EcatCycleTime.Text = "-";
                numTextB_CycleSYNC0.Text = "-";
                numTextB_ShiftSYNC0.Text = "-";
                numTextB_CycleSYNC1.Text = "-";
                numTextB_ShiftSYNC1.Text = "-";
            }
        }

        /// <summary>
        /// Formats a microsecond value with a unit: above 9999 µs in ms, below 1 µs in whole ns,
        /// otherwise in µs.
        /// </summary>
        private string showTimeWithPrefix(double microSec)
        {
            try
            {
                // Examples: 25000 gives "25 ms", 0.5 gives "500 ns", and 250 gives "250 μs".
                // Negative values are also below 1 and print in ns, so -2 gives "-2000 ns".
                if (microSec > 9999)
                    return (microSec / 1000F).ToString() + " ms";
                else if (microSec < 1F)
                    return ((int)(microSec * 1000F)).ToString() + " ns";
                else
                    return (microSec).ToString() + uSec;
            }
            catch
            {
                // Only a formatting failure gets here, and it shows the same "-" placeholder as
                // calcDcTimes.
                return "-";
            }
        }

        /// <summary>
        /// Shared change handler for the eight SYNC edit boxes. It stores a valid value into the
        /// matching dcUser field and then recomputes the derived times.
        /// </summary>
        private void numTextB_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Values loaded by a mode change are skipped. Only typing by the user reaches
                // dcUser.
                if ((this.fromOpModeChanged == false) && (sender is NumericTextBox))
                {
                    NumericTextBox tb = null;
                    try
                    {
                        tb = sender as NumericTextBox;
                        Int32 itm;
                        // Same parsing as assign-activate but to Int32: "0x" means hex, and
                        // anything else is decimal.
                        if ((tb.Text.StartsWith("0x")) || (tb.Text.StartsWith("0X")))
                            itm = Convert.ToInt32(tb.Text.Substring(2), 16);
                        else
                            itm = Convert.ToInt32(tb.Text);

                        // The control's Name picks the dcUser field, so renaming a box in the
                        // designer stops its value being stored.
                        switch (tb.Name)
                        {
                            case "numTextB_CycT0":
                                sl.dcUser.cycleT0 = itm;
                                break;
                            case "numTextB_CycFactor0":
                                sl.dcUser.factorTimeT0 = itm;
                                break;
                            case "numTextB_ShiftT0":
                                sl.dcUser.shiftT0 = itm;
                                break;
                            case "numTextB_ShiftFactor0":
                                sl.dcUser.factorShTimeT0 = itm;
                                break;
                            case "numTextB_CycT1":
                                sl.dcUser.cycleT1 = itm;
                                break;
                            case "numTextB_CycFactor1":
                                sl.dcUser.factorTimeT1 = itm;
                                break;
                            case "numTextB_ShiftT1":
                                sl.dcUser.shiftT1 = itm;
                                break;
                            case "numTextB_ShiftFactor1":
                                sl.dcUser.factorShTimeT1 = itm;
                                break;
                        }
                        // A successful store clears any red mark. A parse error or a missing sl
                        // turns the box red instead.
                        tb.BackColor = this.BackColor;
                    }
                    catch { if (tb != null) tb.BackColor = System.Drawing.Color.Red; }
                    // Times are recomputed from dcUser even if this box was invalid, so the panel
                    // shows the last valid values.
                    calcDcTimes(this.sl.dcUser, Config.RT_TimeSlice);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Decodes the slave's XML EEPROM config hex string and shows power-saving,
        /// driver/polarity, sync/latch, event-mapping and pulse-length settings in the read-only
        /// panel.
        /// </summary>
        private void xmlFillXmlPanel(Slave iSl)
        {
            string xmlEepromConfigData = null;
            byte[] val = new byte[14];
            try
            {
                if (iSl != null)
                {
                    // Earlier values are cleared first, so a slave without config data shows "-"
                    // and nothing selected.
                    checkBox_UnknownFRMW.Checked = false;
                    checkBox_Unknown64Bit.Checked = false;
                    checkBox_TimeLoopOnly.Checked = false;
                    checkBox_PotRefClock.Checked = false;
                    checkBox_ExtRefClock.Checked = false;

                    xmlFeaturesClear();

                    if ((xmlEepromConfigData = iSl.xmlEepromConfigData) != null)
                    {
                        try
                        {
                            // The string is padded on the right with '0' to at least 28 hex
                            // digits, the 14 bytes that val holds, before conversion.
                            val = EcatXMLReader.hexBinConv(xmlEepromConfigData.PadRight(28, '0'));
                        }
                        catch
                        {
                            // A conversion failure shows a modal error box and leaves the panel in
                            // its cleared state.
                            VELRETORMessageBox.Show(
                                    null,
                                    ZentaDex_Resource.SOE_ERR_ERRORCODE /* "Errorcode" */ + " 0xC10F" +
                                        "\nXml ConfigData error!",
                                    CommonText.TextError,
                                    VELRETORMessageBoxButtons.OK,
                                    VELRETORMessageBoxIcon.Error);
                            return;
                        }

                        // Byte 1 bit 0x04 selects the out-unit radio button and bit 0x08 the
                        // in-unit radio button. In each pair exactly one gets checked.
                        if ((val[1] & 0x04) > 0) radioButton_DCSyncOutEna.Checked = true;
                        else radioButton_DCSyncOutDisa.Checked = true;
                        if ((val[1] & 0x08) > 0) radioButton_DCSyncInEna.Checked = true;
                        else radioButton_DCSyncInDisa.Checked = true;

                        // Bits 0-1 of byte 3 give the SYNC0 driver/polarity code 0-3. Bits 4-5
                        // give the same for SYNC1. Example: 0x25 gives code 1 for SYNC0 and code 2
                        // for SYNC1.
                        int i = val[3] & 3;
                        switch (i)
                        {
                            case 0: radioButton_Sync0_PPAL.Checked = true; break;
                            case 1: radioButton_Sync0_ODAL.Checked = true; break;
                            case 2: radioButton_Sync0_PPAH.Checked = true; break;
                            case 3: radioButton_Sync0_OSAH.Checked = true; break;
                        }

                        i = (val[3] & 0x30) >> 4;
                        switch (i)
                        {
                            case 0: radioButton_Sync1_PPAL.Checked = true; break;
                            case 1: radioButton_Sync1_ODAL.Checked = true; break;
                            case 2: radioButton_Sync1_PPAH.Checked = true; break;
                            case 3: radioButton_Sync1_OSAH.Checked = true; break;
                        }

                        // Byte 3 bit 2 (DC0) and bit 6 (DC1) choose sync output or latch input.
                        // Bits 3 and 7 choose whether the event mapping is enabled.
                        nctLabel_SyncLach0.Text = "DC0: " + ((val[3] & 4) > 0 ? "SYNC0 Output" : "LATCH0 Input");
                        nctLabel_SyncLach1.Text = "DC1: " + ((val[3] & 0x40) > 0 ? "SYNC1 Output" : "LATCH1 Input");

                        nctLabel_EventMap0.Text = "SYNC0: " + ((val[3] & 8) > 0 ? "Enabled (0x220.2)" : "Mapping disabled");
                        nctLabel_EventMap1.Text = "SYNC1: " + ((val[3] & 0x80) > 0 ? "Enabled (0x220.3)" : "Mapping disabled");

                        // Bytes 4 and 5 are read as a UInt16 in 10 ns steps. On a little-endian
                        // host, bytes 0x64, 0x00 give "1000 ns".
                        numTextBox_PulseLEngth.Text = (10 * BitConverter.ToUInt16(new byte[] { val[4], val[5] }, 0)).ToString() + " ns";

                        // These five boxes come from flags stored on the slave record, not from
                        // the hex string.
                        checkBox_UnknownFRMW.Checked = iSl.xmlDCUnknownFRMW;
                        checkBox_Unknown64Bit.Checked = iSl.xmlDCUnknown64;
                        checkBox_ExtRefClock.Checked = iSl.xmlDCExtRefClock;
                        checkBox_PotRefClock.Checked = iSl.xmlDCPotRefClock;
                        checkBox_TimeLoopOnly.Checked = iSl.xmlDCTimeLoopOnly;

                    }//data
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Puts the XML panel in its "no data" state. Each radio button is unchecked explicitly,
        /// because setting Checked to false does not select a sibling.
        /// </summary>
        private void xmlFeaturesClear()
        {
            nctLabel_SyncLach0.Text = " -";
            nctLabel_SyncLach1.Text = " -";
            nctLabel_EventMap0.Text = " -";
            nctLabel_EventMap1.Text = " -";
            numTextBox_PulseLEngth.Text = " -";

            radioButton_DCSyncOutEna.Checked = false;
            radioButton_DCSyncOutDisa.Checked = false;
            radioButton_DCSyncInDisa.Checked = false;
            radioButton_DCSyncInEna.Checked = false;

            radioButton_Sync0_PPAL.Checked = false;
            radioButton_Sync0_ODAL.Checked = false;
            radioButton_Sync0_PPAH.Checked = false;
            radioButton_Sync0_OSAH.Checked = false;

            radioButton_Sync1_PPAL.Checked = false;
            radioButton_Sync1_ODAL.Checked = false;
            radioButton_Sync1_PPAH.Checked = false;
            radioButton_Sync1_OSAH.Checked = false;

            checkBox_UnknownFRMW.Checked = false;
            checkBox_Unknown64Bit.Checked = false;
            checkBox_TimeLoopOnly.Checked = false;
            checkBox_PotRefClock.Checked = false;
            checkBox_ExtRefClock.Checked = false;
        }

        /// <summary>
        /// Makes every XML-derived control read-only. It is called once from the constructor.
        /// </summary>
        private void xmlFeaturesDisable()
        {
            radioButton_DCSyncOutEna.Enabled = false;
            radioButton_DCSyncOutDisa.Enabled = false;
            radioButton_DCSyncInDisa.Enabled = false;
            radioButton_DCSyncInEna.Enabled = false;

            radioButton_Sync0_PPAL.Enabled = false;
            radioButton_Sync0_ODAL.Enabled = false;
            radioButton_Sync0_PPAH.Enabled = false;
            radioButton_Sync0_OSAH.Enabled = false;

            radioButton_Sync1_PPAL.Enabled = false;
            radioButton_Sync1_ODAL.Enabled = false;
            radioButton_Sync1_PPAH.Enabled = false;
            radioButton_Sync1_OSAH.Enabled = false;

            checkBox_UnknownFRMW.Enabled = false;
            checkBox_Unknown64Bit.Enabled = false;
            checkBox_TimeLoopOnly.Enabled = false;
            checkBox_PotRefClock.Enabled = false;
            checkBox_ExtRefClock.Enabled = false;

            numTextBox_PulseLEngth.Enabled = false;
        }

        /// <summary>
        /// Setzt alle uns bekannten numerischen TextBoxes auf die BackColor des DCSyncViews
        /// (Außer numTextB_EcatCycleTime, da sie nicht vom User bedient werden kann)
        /// </summary>
        private void setTextBoxBackColor()
        {
            // numTextB_EcatCycleTime is left out, as the existing summary says. Only boxes the
            // user can edit get their error colour reset.
            numTextB_CycT0.BackColor = this.BackColor;
            numTextB_CycFactor0.BackColor = this.BackColor;
            numTextB_ShiftT0.BackColor = this.BackColor;
            numTextB_ShiftFactor0.BackColor = this.BackColor;
            numTextB_CycT1.BackColor = this.BackColor;
            numTextB_CycFactor1.BackColor = this.BackColor;
            numTextB_ShiftT1.BackColor = this.BackColor;
            numTextB_ShiftFactor1.BackColor = this.BackColor;
            numTextBox_AssignActReg.BackColor = this.BackColor;
        }

        /// <summary>
        /// Setzt das AssignActivate-Register von der Oberfläche bzw. schreibt damit in "sl.dcUser".
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_CheckStateChanged(object sender, EventArgs e)
        {
            // Parse failures in the assign-activate text end up in the catch, and nothing changes.
            try
            {
                // During a mode change, numTextBox_AssignActReg_TextChanged sets these boxes, and
                // writing back here would be redundant.
                if ((sender is CheckBox) && (this.fromOpModeChanged == false))
                {
                    // Mit CheckBoxes aus dem DC-Bereich wird der sl.dcUser.assignActivate beeinflusst,
                    // egal welcher DC Mode (z.B. DC Low-Jitter) gerade ausgewählt ist.
                    Int16 assignActiv;
                    CheckBox cb = null;
                    // The current register value is parsed from the text box, not from dcUser, so
                    // each toggle builds on what is displayed.
                    if ((numTextBox_AssignActReg.Text.StartsWith("0x")) || (numTextBox_AssignActReg.Text.StartsWith("0X")))
                        assignActiv = Convert.ToInt16(numTextBox_AssignActReg.Text.Substring(2), 16);
                    else
                        assignActiv = Convert.ToInt16(numTextBox_AssignActReg.Text);
                    //convert OK
                    UInt32 assignMask = 0;
                    // Each check box maps to one bit. Boxes not listed, such as the SYNC HW box,
                    // return without change.
                    switch ((sender as CheckBox).Name)
                    {
                        case "checkBox_DcUnitEnabled": cb = checkBox_DcUnitEnabled; assignMask = 0x00000100; break;
                        case "checkBox_Sync0Enabled": cb = checkBox_Sync0Enabled; assignMask = 0x00000200; break;
                        case "checkBox_Sync1Enabled": cb = checkBox_Sync1Enabled; assignMask = 0x00000400; break;
                        case "checkBox_PDIControlSync": cb = checkBox_PDIControlSync; assignMask = 0x00000001; break;
                        case "checkBox_PDIControlLatch0": cb = checkBox_PDIControlLatch0; assignMask = 0x00000010; break;
                        case "checkBox_PDIControlLatch1": cb = checkBox_PDIControlLatch1; assignMask = 0x00000020; break;
                        default: return;
                    }
                    // nur in numTextBox_AssignActReg schreiben, wenn tatsaechlich ein Unterschied besteht
                    if (cb != null && (cb.Checked ^ ((assignActiv & assignMask) == assignMask)))
                    {
                        if (cb.Checked == true)
                        {
                            // Example: at 0x0200, checking the DC unit box gives 0x0300. Setting
                            // this text also runs numTextBox_AssignActReg_TextChanged, which
                            // stores the same value again.
                            numTextBox_AssignActReg.Text = ("0x" + ((UInt16)(assignActiv | assignMask)).ToString("X4"));
                            // The OR is done unsigned and then cast to Int16, so bit 15 survives:
                            // 0x8000 is stored as -32768.
                            this.sl.dcUser.assignActivate = (Int16)((UInt16)(assignActiv | assignMask));
                        }
                        else
                        {
                            // Example: at 0x0300, unchecking SYNC0 clears 0x200 and gives 0x0100.
                            numTextBox_AssignActReg.Text = ("0x" + ((UInt16)(assignActiv & ~assignMask)).ToString("X4"));
                            this.sl.dcUser.assignActivate = (Int16)((UInt16)(assignActiv & ~assignMask));
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Public refresh from outside. It reloads the mode list only if the given slave matches
        /// the one shown, or if no slave is given.
        /// </summary>
        public void refreshDcSyncView(Slave iSl)
        {
            try
            {
                if (iSl != null)
                {
                    // A slave counts as the same only when vendor ID, product code, revision and
                    // serial number all match.
                    if ((iSl.vendId != sl.vendId)
                      || ((iSl.prodCode != sl.prodCode) || (iSl.revNum != sl.revNum))
                      || (iSl.serNum != sl.serNum))
                        return; // Slave entspricht nicht dem, für den gerade die Infos angezeigt werden
                }
                // Only the mode list and selection are rebuilt. The latch bits and XML panel keep
                // what Init loaded.
                RefreshDcSettingsPanel();
            }
            catch { }
        }

        /// <summary>
        /// Toggles the DC details and advanced sections. Opening places them under the mode panel
        /// and starts the SYNC HW register poll.
        /// </summary>
        private void nctButton_ShowSettings_Click(object sender, EventArgs e)
        {
            try
            {
                if (!nctPanel_DCDetails.Visible)
                {
                    // The sections are positioned from the mode panel's location, so they line up
                    // even if that panel moves. The offsets 77, 98, 510 and 529 give the
                    // label/panel spacing.
                    nctLabel_DCDetails.Location = new System.Drawing.Point(nctPanel_DCOpMode.Location.X, nctPanel_DCOpMode.Location.Y + 77);
                    nctPanel_DCDetails.Location = new System.Drawing.Point(nctPanel_DCOpMode.Location.X, nctPanel_DCOpMode.Location.Y + 98);
                    nctLabel_DCAdvanced.Location = new System.Drawing.Point(nctPanel_DCOpMode.Location.X, nctPanel_DCOpMode.Location.Y + 510);
                    nctPanel_DCAdvanced.Location = new System.Drawing.Point(nctPanel_DCOpMode.Location.X, nctPanel_DCOpMode.Location.Y + 529);

                    nctLabel_DCDetails.Visible = true;
                    nctPanel_DCDetails.Visible = true;
                    nctLabel_DCAdvanced.Visible = true;
                    nctPanel_DCAdvanced.Visible = true;
                    // The details button only works while these sections are open, because its
                    // sections are placed below them.
                    nctButton_ShowDetails.Enabled = true;
                    nctButton_ShowSettings.ButtonState = VELRETORButton.tButtonState.StayDown;

                    // Each opening starts a fresh register poll to fill the SYNC HW box.
                    GetDCUnitESCDetails();
                }
                else
                {
                    // Closing also hides the features and sync/latch sections and resets the
                    // details button, so none of them stays open on its own.
                    nctLabel_DCDetails.Visible = false;
                    nctPanel_DCDetails.Visible = false;
                    nctLabel_DCAdvanced.Visible = false;
                    nctPanel_DCAdvanced.Visible = false;
                    nctButton_ShowDetails.Enabled = false;
                    nctButton_ShowDetails.ButtonState = VELRETORButton.tButtonState.Up;
                    nctLabel_DCFeatures.Visible = false;
                    nctPanel_DCFeatures.Visible = false;

                    nctPanel_SyncLatchConfig.Visible = false;
                    nctLabel_SyncLatchConfig.Visible = false;
                    nctButton_ShowSettings.ButtonState = VELRETORButton.tButtonState.Released;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Toggles the DC features and XML sync/latch sections. This only works while the advanced
        /// settings are open.
        /// </summary>
        private void nctButton_ShowDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked explicitly because Init and the settings toggle change this Enabled
                // flag.
                if (nctButton_ShowDetails.Enabled)
                {
                    if (!nctPanel_SyncLatchConfig.Visible)
                    {
                        nctLabel_SyncLatchConfig.Location = new System.Drawing.Point(nctButton_ShowSettings.Location.X, nctButton_ShowSettings.Location.Y + 77);//distance 77pix
                        // The sync/latch section goes to the right column under the buttons, and
                        // the features section goes under the advanced panel in the left column
                        // (offsets 594 and 613).
                        nctPanel_SyncLatchConfig.Location = new System.Drawing.Point(nctButton_ShowSettings.Location.X, nctButton_ShowSettings.Location.Y + 98);
                        nctLabel_DCFeatures.Location = new System.Drawing.Point(nctPanel_DCOpMode.Location.X, nctPanel_DCOpMode.Location.Y + 594);
                        nctPanel_DCFeatures.Location = new System.Drawing.Point(nctPanel_DCOpMode.Location.X, nctPanel_DCOpMode.Location.Y + 613);
                        nctLabel_DCFeatures.Visible = true;
                        nctPanel_DCFeatures.Visible = true;

                        nctPanel_SyncLatchConfig.Visible = true;
                        nctLabel_SyncLatchConfig.Visible = true;
                        nctButton_ShowDetails.ButtonState = VELRETORButton.tButtonState.StayDown;
                    }
                    else
                    {
                        // Hiding leaves the advanced settings open. Only this button's sections
                        // close.
                        nctLabel_DCFeatures.Visible = false;
                        nctPanel_DCFeatures.Visible = false;

                        nctPanel_SyncLatchConfig.Visible = false;
                        nctLabel_SyncLatchConfig.Visible = false;
                        nctButton_ShowDetails.ButtonState = VELRETORButton.tButtonState.Released;
                    }
                }
            }
            catch (Exception) { }
        }

    }
}
