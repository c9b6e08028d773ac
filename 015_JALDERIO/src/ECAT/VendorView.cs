using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;
using CalraDor;
using AlnoTo;
using GalveNia;
using MiriRel;
using static AlnoTo.Direct.EtherCAT.MailBox;
using System.ComponentModel;


namespace JALDERIO.ECAT
{
	/// <summary>
	/// Summary description for VendorView.
	/// </summary>
	public class VendorView : System.Windows.Forms.UserControl
	{		
        /// <summary>
        /// The slave currently shown; it is null until Init gets a non-null slave, and most
        /// handlers test it for null before using it.
        /// </summary>
        private Slave sl;

        /// <summary>
        /// Searched by id in Init to pick the icon and name shown for the slave; the lookup only
        /// runs when both this list and imL are non-null.
        /// </summary>
        private List<Vendor> vendors;
        /// <summary>
        /// Icons indexed by each vendor's bmp value.
        /// </summary>
        private ImageList imL;
        /// <summary>
        /// Gate for showDeviceInfoInformation: while false, a polling step does nothing at all, not
        /// even clearing the version boxes.
        /// </summary>
        private bool vendorTabVisible;
        /// <summary>
        /// All slaves; used only to check that a typed address is not already held by another
        /// slave.
        /// </summary>
        private List<Slave> slaves;
        /// <summary>
        /// Held as a plain object and cast to EtherCat at each use; while it is null, delete,
        /// disable, detach, copy and rescan requests are skipped without a message.
        /// </summary>
        private object pEtherCAT;
        /// <summary>
        /// Exclusive upper bound for physNum when the offline mode is sent to the slave; it keeps
        /// the value given to SetAccess and does not follow later changes to the slave list.
        /// </summary>
        private int numOfSlave;

        
		private System.Windows.Forms.TextBox textB_DriveType;
        private System.Windows.Forms.Label label_DriveType;
        private VELRETORButton nctB_ReReadXml;  
        private System.Windows.Forms.TextBox textVendor;
        private System.Windows.Forms.Label labelVendor;
        private System.Windows.Forms.TextBox textB_HwVersion;
        private System.Windows.Forms.TextBox textB_SwVersion;
        private System.Windows.Forms.Label label_HwVersion;
        private System.Windows.Forms.Label label_SwVersion;
        private NumericTextBox textECATAddr;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cBType;
        private System.Windows.Forms.TextBox textRev;
        private System.Windows.Forms.TextBox textSer;
        private System.Windows.Forms.TextBox textPC;
        private System.Windows.Forms.CheckBox ch_Disabled;
        private VELRETORButton nctB_DelSl;
        private System.Windows.Forms.CheckBox slave_offline;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labVen;
        private System.Windows.Forms.PictureBox pBVend;

        /// <summary>
        /// Init enables Delete only when this is below 1, so with the default of 1 the button stays
        /// disabled until SetSecurityLevel lowers it or SetSlaveDelEnable overrides it.
        /// </summary>
        private int securityLevel = 1;
        private VELRETORButton nctButton_CopySettings;
        private System.Windows.Forms.CheckBox ch_Detach;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds the designer controls, then replaces the designer button texts with resource
		/// strings and makes the vendor icon box a square of EcatXMLReader.sizeTVBMP pixels.
		/// </summary>
		public VendorView()
		{
			InitializeComponent();
            // DropDownList allows no free text, so the selection is always one of the list entries
            // that the type handler casts to SlType.
            cBType.DropDownStyle = ComboBoxStyle.DropDownList;
            nctB_ReReadXml.Text = ZentaDex_Resource.DEVICE_XML_REREAD;
            nctButton_CopySettings.Text = ZentaDex_Resource.COPY_SETTINGS;
            int pbSize = EcatXMLReader.sizeTVBMP;
            pBVend.Size = new Size(pbSize, pbSize);
            // Example: with a size of 32 the icon box becomes 32x32 at x 7, so the name label
            // moves to x 39 at the icon's top with a height of 32; at 16 or less the designer
            // position at x 29 is kept.
            if (pbSize > 16)
            {
                labVen.Bounds = new Rectangle(pBVend.Left + pBVend.Width, pBVend.Top, labVen.Width, pBVend.Height);
            }
            SetMyFormStyle();
		}

        /// <summary>
        /// Set my form style
        /// </summary>
        private void SetMyFormStyle()
        {
            // Suspending layout lets all the color changes be applied in a single layout pass.
            this.SuspendLayout();
            nctB_DelSl.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctB_ReReadXml.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_CopySettings.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText, Color.Blue);
            textECATAddr.BackColor = Display.ColorEditBack;
            textECATAddr.ForeColor = Display.ColorEditText;
            this.ResumeLayout();
        }

        /// <summary>
        /// Set accessory
        /// </summary>
        /// <param name="iVendors">List of vendors</param>
        /// <param name="iImL">List of images</param>
        /// <param name="iSlaves">List of slaves</param>
        /// <param name="iNumSlave">Number of slaves</param>
        /// <param name="iEtherCAT">EtherCat</param>
        public void SetAccess(List<Vendor> iVendors, ImageList iImL, List<Slave> iSlaves, int iNumSlave, object iEtherCAT)
        { 
            // Only references are stored, so later changes the caller makes to these lists are
            // seen here. Call this before Init, because Init skips the vendor lookup while vendors
            // or imL is null.
            vendors = iVendors;
            imL = iImL;
            slaves = iSlaves;
            numOfSlave = iNumSlave;
            pEtherCAT = iEtherCAT;
        }

        /// <summary>
        /// Initialize vendor view
        /// </summary>
        /// <param name="iSl">Slave to set data</param>
        public void Init(Slave iSl, bool iVisible)
        {
            // Any exception in here ends Init quietly through the empty catch, leaving the
            // controls set only as far as it got.
            try
            {
                // Stored even when iSl is null, so a call with a null slave can still switch
                // polling on or off.
                vendorTabVisible = iVisible;
                if (iSl != null)
                {
                    // The identity fields, address, type and version boxes are rebuilt only when a
                    // different slave is passed. A repeated Init with the same slave refreshes
                    // just the checkboxes and buttons below and keeps any version text already
                    // read.
                    if (sl != iSl)
                    {
                        // sl must be switched before the address and type controls are set,
                        // because their change handlers write into sl.
                        sl = iSl;
                        if (vendors != null && imL != null)
                        {
                            // The first vendor with a matching id wins; when none matches, the
                            // icon and name of the previously shown slave stay on screen.
                            foreach (Vendor v in vendors)
                            {
                                if (sl.vendId == v.id)
                                {
                                    pBVend.Image = imL.Images[v.bmp];
                                    labVen.Text = v.name;
                                    break;
                                }
                            }
                        }
                        //Set general data
                        textVendor.Text = "0x" + sl.vendId.ToString("X");
                        // Ids are shown in uppercase hex with a 0x prefix, so a product code of
                        // 256 shows as 0x100; the serial number stays decimal.
                        textPC.Text = "0x" + sl.prodCode.ToString("X");
                        textRev.Text = "0x" + sl.revNum.ToString("X");
                        textSer.Text = sl.serNum.ToString();
                        // Setting the text fires textECATAddr_TextChanged, which checks the
                        // address against the other slaves and colors the box red if one of them
                        // already uses it.
                        textECATAddr.Text = sl.ecatAddr.ToString();
                        // Only this one vendor and product pair gets a disabled address box; every
                        // other slave re-enables it, so the state left by the previous slave does
                        // not carry over.
                        if ((sl.vendId == 0x0000052e) && (sl.prodCode == 0x100))
                        {   // PS0 dont use ECAT address
                            textECATAddr.Enabled = false;
                        }
                        else
                        {
                            textECATAddr.Enabled = true;
                        }
                        try
                        {
                            // This fires cBType_SelectedIndexChanged, which writes the same value
                            // back to sl.type. The enum value is used directly as the index, so
                            // the combo entries must follow SlType order.
                            cBType.SelectedIndex = (int)sl.type;
                        }
                        catch
                        {
                            // A type with no matching entry lands here, for example any type of 5
                            // or more while only the five designer entries are loaded and
                            // FillDeviceTypeCombobox has not run. Selecting 0 also makes the
                            // change handler set sl.type to (SlType)0.
                            cBType.SelectedIndex = 0;
                        }
                        //Enable/disable HW, SW version
                        if (((sl.mailProt & MailProt.SOE) == MailProt.SOE) || ((sl.mailProt & MailProt.COE) == MailProt.COE))
                        {   // This slave uses SOE or COE mail protocol
                            // Show version info
                            textB_SwVersion.Visible = true;
                            label_SwVersion.Visible = true;
                            // The "-" text, set in both branches, is the marker that
                            // showDeviceInfoInformation tests to know the SoE values still have to
                            // be read.
                            textB_SwVersion.Text = "-";
                            textB_HwVersion.Visible = true;
                            label_HwVersion.Visible = true;
                            textB_HwVersion.Text = "-";
                            label_DriveType.Visible = true;
                            textB_DriveType.Visible = true;
                            textB_DriveType.Text = "-";
                        }
                        else
                        {   // This slabe mustn't use SOE or COE mail protocol
                            // Hide version info
                            textB_SwVersion.Visible = false;
                            // Slaves without SoE or CoE have no source for these values, so the
                            // boxes are hidden, but the "-" marker is still reset.
                            label_SwVersion.Visible = false;
                            textB_SwVersion.Text = "-";
                            textB_HwVersion.Visible = false;
                            label_HwVersion.Visible = false;
                            textB_HwVersion.Text = "-";
                            label_DriveType.Visible = false;
                            textB_DriveType.Visible = false;
                            textB_DriveType.Text = "-";
                        }
                    }
                    //Set secure values
                    slave_offline.Checked = sl.offline;
                    ch_Disabled.Checked = sl.Disabled;
                    ch_Detach.Checked = sl.Detachable;

                    // Delete needs both a security level below 1 and a slave that is not
                    // connected.
                    nctB_DelSl.Enabled = (securityLevel < 1) && !sl.Connected;

                    // Copy is offered only for slaves that are not connected, and any stay-down
                    // state set by StayDownCopyButton is cleared back to normal.
                    nctButton_CopySettings.Visible = !sl.Connected;
                    nctButton_CopySettings.ButtonState = VELRETORButton.tButtonState.Normal;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs one polling step for the version boxes. A step sends at most one request or takes
        /// one result for each value, so several calls are needed before values appear.
        /// </summary>
        public void ToDo()
        {
            showDeviceInfoInformation();
        }

        /// <summary>
        /// Re-read slave from XML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nctB_ReReadXml_Click(object sender, EventArgs e)
        {
            // Any exception, from the mailbox calls or the message boxes, ends in the catch below
            // with error code 0xC183.
            try
            {
                // Without this permission the click does nothing, and this method shows no
                // message.
                if (CUser.GetPermissions(this, CUser.iUt.EditOemLevelMachineParameter))
                {
                    // Allowed only while the machine is off; otherwise an error message is shown
                    // and nothing changes.
                    if (!AlnoTo.Common.State.MchOn)
                    {   // Machine is in power off state
                        if (sl != null)
                        {
                            if (!sl.Deleted)
                            {
                                // An operational slave needs an extra confirmation because the
                                // rescan restarts the network; any answer other than Yes returns
                                // before anything is changed.
                                if ((sl.Connected) && (sl.ALstate == tALStatus.Op))
                                {   // Slave is in op state
                                    if (
                                        VELRETORMessageBox.Show(this,
                                        "Slave is in Operational state and this operation will\n" +
                                        "restart the EtherCAT network!\nContinue?",
                                        CommonText.TextWarning,
                                        VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning,
                                        VELRETORMessageBoxDefaultButton.Button1) != VELRETORDialogResult.Yes)
                                    {
                                        return;
                                    }
                                }
                                // This second confirmation is asked for every slave, and only Yes
                                // continues.
                                if (VELRETORMessageBox.Show(this,
                                "All the settings of this slave will be lost:\n" +
                                sl.deviceNameType.Text() + "\nContinue?",
                                CommonText.TextWarning,
                                VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning,
                                VELRETORMessageBoxDefaultButton.Button1) != VELRETORDialogResult.Yes)
                                {
                                    return;
                                }
                                // The four flags are cleared before the startup-list question, so
                                // they stay cleared even if the user declines to clear that list.
                                sl.savedSuccesfully = false;
                                sl.pdoSettingValid = false;
                                sl.xmlConnected = false;
                                sl.conf = false;
                                // The option to clear the startup list is offered only for SoE or
                                // CoE slaves.
                                if (((sl.mailProt & MailProt.SOE) == MailProt.SOE) || ((sl.mailProt & MailProt.COE) == MailProt.COE))
                                {
                                    if (VELRETORMessageBox.Show(this, "Would you like to clear the startup list too?",
                                                        CommonText.TextQuestion,
                                                        VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question,
                                                        VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                                    {   // Clear StartUpList
                                        // A reset request with mail type 31 and no payload is sent
                                        // through the mailbox for this slave's physNum.
                                        MBDataHeader mh = new MBDataHeader();
                                        mh.MailType = 31;
                                        AlnoTo.EtherCAT.MailBox.AskReq(mh, null, 0, sl.physNum, (MailTypes)mh.MailType, MailRequest.MailReq_Reset, null);
                                    }
                                }
                                // The log entry carries physNum plus one and the device name, and
                                // it is written before the rescan is requested.
                                CMessages.SetMsgFromCSharp(
                                0, 9, 167, (sl.physNum + 1), 0, 0, 0,
                                "Re-reading of slave data from xml: " + sl.deviceNameType.Text());
                                // Without an EtherCat object, the flags are still cleared and the
                                // log entry is still written, but no rescan is requested.
                                if (pEtherCAT != null)
                                {
                                    ((EtherCat)pEtherCAT).AskAutoScan();
                                }
                            }
                            else
                            {
                                // Error code 0xC184 is used for a deleted slave.
                                VELRETORMessageBox.Show(this, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC184\n" +
                                                    "Selected slave is deleted!",
                                                        CommonText.TextError,
                                                        VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error,
                                                        VELRETORMessageBoxDefaultButton.Button1);
                            }
                        }
                        else
                        {
                            // Error code 0xC182 is used when no slave is selected.
                            VELRETORMessageBox.Show(this, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC182\n" +
                                                    "Select a slave!",
                                                        CommonText.TextError,
                                                        VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error,
                                                        VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                    else
                    {   // Machine power is on now, it isn't possible to re-read slaves now
                        VELRETORMessageBox.Show(this, ZentaDex_Resource.MACHINE_IS_SWITCHEDON,
                                                CommonText.TextError,
                                                VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error,
                                                VELRETORMessageBoxDefaultButton.Button1);
                    }
                }
            }
            catch
            {
                VELRETORMessageBox.Show(this, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC183",
                                        CommonText.TextError,
                                        VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error,
                                        VELRETORMessageBoxDefaultButton.Button1);
            }
        }
        
        /// <summary>
        ///     Fill device type combobox
        /// </summary>
        internal void FillDeviceTypeCombobox()
        {
            // Clearing first replaces the five designer entries and lets this method run more than
            // once without duplicates. The 15 entries, index 0 to 14, must stay in SlType order,
            // because the type handler casts SelectedIndex straight to SlType.
            cBType.Items.Clear();
            cBType.Items.Add(ZentaDex_Resource.Unknown);
            cBType.Items.Add(ZentaDex_Resource.KB2ECAT);
            cBType.Items.Add(ZentaDex_Resource.HEAD);
            cBType.Items.Add(ZentaDex_Resource.INPUT);
            cBType.Items.Add(ZentaDex_Resource.OUTPUT);
            cBType.Items.Add(ZentaDex_Resource.HWHEEL);
            cBType.Items.Add(ZentaDex_Resource.DRIVE);
            cBType.Items.Add(ZentaDex_Resource.ISA);
            cBType.Items.Add(ZentaDex_Resource.PROBE);
            cBType.Items.Add(ZentaDex_Resource.ANALOG);
            cBType.Items.Add(ZentaDex_Resource.INPUT + "-" + ZentaDex_Resource.OUTPUT);
            cBType.Items.Add("BBOX");
            cBType.Items.Add("NCSYM");
            cBType.Items.Add(ZentaDex_Resource.SLAVE_NAME_PWRMEAS);
            cBType.Items.Add("PID");
        }

        /// <summary>
        /// Show device info (software/hardware version, drive type) read through SOE or COE
        /// </summary>
        private void showDeviceInfoInformation()
        {
            // An exception ends the step silently, and the next call starts the checks over.
            try
            {
                // While the tab is hidden nothing happens, not even the reset of the boxes to "-".
                if (vendorTabVisible)
                {
                    if (sl != null)
                    {
                        commStat readStat = commStat.Stat_Init;
                        string retString = null;
                        tSoEParam par = null;
                        // The low four bits of ALstate must be 2 or more, so a state whose low
                        // bits are 1 fails. A slave that is disconnected, deleted, below that
                        // state or in Bootstrap goes to the else branch, which resets the boxes to
                        // "-" so reading starts again once it qualifies.
                        if (sl.Connected && !sl.Deleted &&
                            (((short)sl.ALstate & 15) >= 2) &&
                            ((sl.ALstate & tALStatus.AllStates) != tALStatus.Bootstrap))
                        {   // Check only after Pre-op state and avoid reading in bootstrap state
                            if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)
                            {   // This slave uses SOE mail protocol
                                // SoE reads wait until the parameter list is ready and no other
                                // mailbox transfer is busy.
                                if ((sl.mailSoE != null) && sl.mailSoE.IsListRdy() && !sl.mailSoE.getBusyFlag())
                                {
                                    // Each SoE value follows the same steps while its box still
                                    // shows "-". An attribute that is not ready yet is requested,
                                    // a ready attribute lets the value be fetched, and a fetch
                                    // that reports Stat_Error resets the parameter to Stat_Init so
                                    // a later call can try again. Once the box holds text, the
                                    // ident is not read again until Init or ClearVersionInfo puts
                                    // "-" back.
                                    if (sl.mailSoE.GetSoEPar(30, 0, ref par))
                                    {   // Slave has ident #30 (Sw version), check it
                                        if (par != null)
                                        {
                                            if (textB_SwVersion.Text == "-")
                                            {   // The Sw version isn't readed
                                                if ((par.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                                                {   // Ident attribute name is ready
                                                    if (sl.mailSoE.GetData(30, 0, attrReq.Value, ref retString, ref readStat))
                                                    {   // Sw version is ready
                                                        textB_SwVersion.Text = retString;
                                                    }
                                                    else
                                                    {
                                                        // A failed fetch without an error status is left
                                                        // alone, so the next call tries GetData again.
                                                        if (readStat == commStat.Stat_Error)
                                                        {   // There is some error with reading
                                                            if (sl.mailSoE.GetSoEPar(30, 0, ref par))
                                                            {
                                                                if (par != null)
                                                                {
                                                                    par.ChangeCommunicationState(commStat.Stat_Init);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Ask again.
                                                    sl.mailSoE.NewAskReq(30, attrReq.Attribute, false);
                                                }
                                            }
                                        }
                                    }
                                    // These are the same steps for ident 31, written into the Hw
                                    // box; par is shared with the step above, so it is loaded
                                    // again here.
                                    if (sl.mailSoE.GetSoEPar(31, 0, ref par))
                                    {   // Slave has ident #31 (Hw version), check it
                                        if (par != null)
                                        {
                                            if (textB_HwVersion.Text == "-")
                                            {   // The Hw version isn't readed, read it now
                                                if ((par.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                                                {   // Ident attribute name is ready
                                                    if (sl.mailSoE.GetData(31, 0, attrReq.Value, ref retString, ref readStat))
                                                    {   // Hw version is ready
                                                        textB_HwVersion.Text = retString;
                                                    }
                                                    else
                                                    {
                                                        if (readStat == commStat.Stat_Error)
                                                        {   // There is some error with reading
                                                            if (sl.mailSoE.GetSoEPar(31, 0, ref par))
                                                            {
                                                                if (par != null)
                                                                {
                                                                    par.ChangeCommunicationState(commStat.Stat_Init);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Ask again.
                                                    sl.mailSoE.NewAskReq(31, attrReq.Attribute, false);
                                                }
                                            }
                                        }
                                    }
                                    // Ident 32789 fills the Sw box only for this vendor and
                                    // product, and only when the slave lists neither 30 nor 31, so
                                    // it never runs alongside the read of ident 30 or 31.
                                    if ((sl.vendId == 0x0000052e) && (sl.prodCode == 100) &&
                                        !(sl.mailSoE.GetIDNList()).Contains(30) &&
                                        !(sl.mailSoE.GetIDNList()).Contains(31) &&
                                        sl.mailSoE.GetSoEPar(32789, 0, ref par))
                                    {   // Slave has ident #32789 (Sw version), check it
                                        if (par != null)
                                        {
                                            if (textB_SwVersion.Text == "-")
                                            {   // The Sw version isn't readed
                                                if ((par.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                                                {   // Ident attribute name is ready
                                                    if (sl.mailSoE.GetData(32789, 0, attrReq.Value, ref retString, ref readStat))
                                                    {   // Sw version is ready
                                                        textB_SwVersion.Text = retString;
                                                    }
                                                    else
                                                    {
                                                        if (readStat == commStat.Stat_Error)
                                                        {   // There is some error with reading
                                                            if (sl.mailSoE.GetSoEPar(32789, 0, ref par))
                                                            {
                                                                if (par != null)
                                                                {
                                                                    par.ChangeCommunicationState(commStat.Stat_Init);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Ask again.
                                                    sl.mailSoE.NewAskReq(32789, attrReq.Attribute, false);
                                                }
                                            }
                                        }
                                    }

                                    // The drive type is read through ident 32788 only for this
                                    // vendor and product pair.
                                    if ((sl.vendId == 0x0000052e) && (sl.prodCode == 100) && 
                                        sl.mailSoE.GetSoEPar(32788, 0, ref par))
                                    {   // Slave has ident #32788 (Drive type), check it
                                        if (par != null)
                                        {
                                            if (textB_DriveType.Text == "-")
                                            {   // The Drive type isn't read
                                                if ((par.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                                                {   // Ident attribute name is ready
                                                    if (sl.mailSoE.GetData(32788, 0, attrReq.Value, ref retString, ref readStat))
                                                    {   // Drive type is ready
                                                        // The fetched string is not shown. The box instead
                                                        // gets the description decoded from par and the port
                                                        // type of physNum, joined as "type, port".
                                                        retString = EtherCat.DescriptionCodeToDriveType(par) + ", " + EtherCat.GetDevicePortType(sl.physNum);
                                                        textB_DriveType.Text = retString;
                                                    }
                                                    else
                                                    {
                                                        if (readStat == commStat.Stat_Error)
                                                        {   // There is some error with reading
                                                            if (sl.mailSoE.GetSoEPar(32788, 0, ref par))
                                                            {
                                                                if (par != null)
                                                                {
                                                                    par.ChangeCommunicationState(commStat.Stat_Init);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Ask again.
                                                    sl.mailSoE.NewAskReq(32788, attrReq.Attribute, false);
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            // This is not an else, so a slave flagged with both protocols runs the
                            // SoE reads above and then this CoE part, which writes the same Sw and
                            // Hw boxes.
                            if ((sl.mailProt & MailProt.COE) == MailProt.COE)
                            {   // This slave uses COE mail protocol
                                if ((sl.mailCoE != null) && sl.mailCoE.IsListRdy())
                                {
                                    // CoE object 0x100A fills the Sw box and 0x1009 fills the Hw
                                    // box. A value is taken only when its info state is Rdy and
                                    // GetSDOInfo also succeeds.
                                    if ((sl.mailCoE.IsSDOInfoRdy(0x100A, 0) == InfoState.Rdy) &&
                                        sl.mailCoE.GetSDOInfo(0x100A, 0, MailCoE.SDOInfoSel.Value, ref retString))
                                    {   // SDO info is ready (and for safety get the content too)
                                        if (retString != null)
                                        {
                                            // Unlike the SoE reads, there is no "-" gate here: the
                                            // box is rewritten on any call where the read value
                                            // differs from the text shown.
                                            if (retString != textB_SwVersion.Text)
                                            {
                                                textB_SwVersion.Text = retString;
                                            }
                                        }
                                        // Clearing retString means that if the next GetSDOInfo
                                        // leaves it untouched, the null check skips the write
                                        // instead of showing this value as the hardware version.
                                        retString = null;
                                    }
                                    if ((sl.mailCoE.IsSDOInfoRdy(0x1009, 0) == InfoState.Rdy) &&
                                        sl.mailCoE.GetSDOInfo(0x1009, 0, MailCoE.SDOInfoSel.Value, ref retString))
                                    {   // SDO info is ready (and for safety get the content too)
                                        if (retString != null)
                                        {
                                            if (retString != textB_HwVersion.Text)
                                            {
                                                textB_HwVersion.Text = retString;
                                            }
                                        }
                                        retString = null;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Resetting to "-" lets the SoE reads start again once the slave
                            // qualifies.
                            ClearVersionInfo("-");
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// New ECAT address
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textECATAddr_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // ushort.Parse throws on empty text, on non-digits and on values over 65535 such
                // as "70000". In each case the catch only colors the box red, and sl.ecatAddr
                // keeps its old value.
                ushort temp = ushort.Parse(textECATAddr.Text);
                Slave sl1 = sl;
                bool unique = true;
                // Address 0 skips the uniqueness check, so any number of slaves can hold 0.
                if (temp != 0) // auto-increment addressing
                {
                    // Example: if other slaves hold 1001 and 1002, typing 1002 here marks the box
                    // red and keeps the old address, while typing 1003 stores it. The shown slave
                    // is skipped by physNum, so re-entering its own address passes.
                    foreach (Slave sl2 in slaves)
                    {
                        if (sl2.physNum != sl1.physNum)
                        {
                            if (temp == sl2.ecatAddr)
                            {
                                // The loop does not stop at a match; a single match is enough to
                                // refuse the address.
                                unique = false;
                            }
                        }
                    }
                }
                if (unique)
                {
                    // The address goes straight into the shared Slave object on every text change
                    // that parses and is not taken.
                    sl1.ecatAddr = temp;
                    textECATAddr.BackColor = Display.ColorEditBack;
                }
                else
                {
                    textECATAddr.BackColor = Display.ColorError;
                }
            }
            catch
            {
                textECATAddr.BackColor = Display.ColorError;
            }
        }


        /// <summary>
        /// Set button enable for active slave
        /// </summary>
        /// <param name="iEnable"></param>
        public void SetSlaveDelEnable(bool iEnable)
        {
            // This overrides the enable state set by Init until the next Init with a slave
            // recalculates it.
            nctB_DelSl.Enabled = iEnable;
        }

        /// <summary>
        /// Change slave type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cBType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (sl != null)
                {   // Get device type
                    // This also runs when Init sets the index, and then it writes back the value
                    // that was just read.
                    sl.type = (SlType)cBType.SelectedIndex;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Request to delete slave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nctB_DelSl_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (sl != null)
                {   // Request to delete slave
                    // The deletion itself is left to the EtherCat object; this view only passes
                    // the slave.
                    if (pEtherCAT != null)
                    {
                        ((EtherCat)pEtherCAT).DeleteSlaveRequest(sl);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Slave offline state
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void slave_offline_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (sl != null)
                {
                    // The comparison keeps Init's syncing of the checkbox from sending anything.
                    if (sl.offline != ((CheckBox)sender).Checked)
                    {
                        sl.offline = ((CheckBox)sender).Checked;
                        // Example: with numOfSlave 4, physNum 0 to 3 are sent to the slave, and
                        // any other value only changes the flag stored in the Slave object.
                        if ((sl.physNum >= 0) && (sl.physNum < numOfSlave))
                        {   // Send value only to valid slave
                            // The mode byte is 1 for online and 0 for offline, taken from
                            // Convert.ToByte of the negated flag.
                            AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(sl.physNum, Convert.ToByte(!(sl.offline)));
                        }
                    }
                }
            }
            catch
            { }
        }

        private void ch_Disabled_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (sl != null)
                {
                    // Unlike the offline box, this handler does not set sl.Disabled; the change is
                    // only requested, and the box shows the slave's value again on the next Init
                    // with a slave.
                    if (sl.Disabled != ((CheckBox)sender).Checked)
                    {
                        if (pEtherCAT != null)
                        {
                            ((EtherCat)pEtherCAT).DisableSlaveRequest(sl, ((CheckBox)sender).Checked);
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// This is write-only, and Init reads it when it enables Delete, so a new level takes
        /// effect on the next Init with a slave.
        /// </summary>
        public int SetSecurityLevel
        {
            set
            {
                securityLevel = value;
            }
        }

        private void nctButton_CopySettings_Click(object sender, EventArgs e)
        {
            // This needs the same permission as the XML re-read and passes the currently shown
            // slave to the EtherCat object.
            if (CUser.GetPermissions(this, CUser.iUt.EditOemLevelMachineParameter))
            {
                if (pEtherCAT != null)
                {
                    ((EtherCat)pEtherCAT).SlaveSettingsCopySwichOn(sl);
                }
            }
        }
        /// <summary>
        /// Switch-on stay down mode of "copy setings" button
        /// </summary>
        internal void StayDownCopyButton(bool stayDown)
        {
            // The owner can keep the copy button pressed while copy mode is on; Init puts it back
            // to normal.
            if (stayDown)
            {   // Stay down mode
                nctButton_CopySettings.ButtonState = VELRETORButton.tButtonState.StayDown;
            }
            else
            {   // Normal mode
                nctButton_CopySettings.ButtonState = VELRETORButton.tButtonState.Normal;
            }
        }

        /// <summary>
        /// Clear version info
        /// </summary>
        /// <param name="emptyText">Empty text</param>
        public void ClearVersionInfo(string emptyText)
        {
            try
            {
                // The polling step calls this with "-", which lets the SoE reads start again. Any
                // other text leaves the SoE boxes without the marker, so no SoE reads run until
                // "-" is set again.
                textB_SwVersion.Text = emptyText;
                textB_HwVersion.Text = emptyText;
                textB_DriveType.Text = emptyText;
            }
            catch 
            { }
        }

        private void ch_Detach_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sl != null)
                {
                    // As with Disabled, the change is only requested from the EtherCat object, and
                    // sl.Detachable is not changed here.
                    if (sl.Detachable != ((CheckBox)sender).Checked)
                    {
                        if (pEtherCAT != null)
                        {
                            ((EtherCat)pEtherCAT).DetachSlaveRequest(sl, ((CheckBox)sender).Checked);
                        }
                    }
                }
            }
            catch
            {}
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Only the components container is disposed here; the child controls are disposed by
			// base.Dispose.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textB_DriveType = new System.Windows.Forms.TextBox();
            this.label_DriveType = new System.Windows.Forms.Label();
            this.nctB_ReReadXml = new TelmeDor.VELRETORButton();
            this.textVendor = new System.Windows.Forms.TextBox();
            this.labelVendor = new System.Windows.Forms.Label();
            this.textB_HwVersion = new System.Windows.Forms.TextBox();
            this.textB_SwVersion = new System.Windows.Forms.TextBox();
            this.label_HwVersion = new System.Windows.Forms.Label();
            this.label_SwVersion = new System.Windows.Forms.Label();
            this.textECATAddr = new TelmeDor.NumericTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cBType = new System.Windows.Forms.ComboBox();
            this.textRev = new System.Windows.Forms.TextBox();
            this.textSer = new System.Windows.Forms.TextBox();
            this.textPC = new System.Windows.Forms.TextBox();
            this.ch_Disabled = new System.Windows.Forms.CheckBox();
            this.nctB_DelSl = new TelmeDor.VELRETORButton();
            this.slave_offline = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labVen = new System.Windows.Forms.Label();
            this.pBVend = new System.Windows.Forms.PictureBox();
            this.nctButton_CopySettings = new TelmeDor.VELRETORButton();
            this.ch_Detach = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pBVend)).BeginInit();
            this.SuspendLayout();
            // 
            // textB_DriveType
            // 
            this.textB_DriveType.Location = new System.Drawing.Point(331, 242);
            this.textB_DriveType.Name = "textB_DriveType";
            this.textB_DriveType.ReadOnly = true;
            this.textB_DriveType.Size = new System.Drawing.Size(162, 20);
            this.textB_DriveType.TabIndex = 99;
            // 
            // label_DriveType
            // 
            this.label_DriveType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_DriveType.Location = new System.Drawing.Point(247, 244);
            this.label_DriveType.Name = "label_DriveType";
            this.label_DriveType.Size = new System.Drawing.Size(81, 20);
            this.label_DriveType.TabIndex = 100;
            this.label_DriveType.Text = "Drive type:";
            // 
            // nctB_ReReadXml
            // 
            this.nctB_ReReadXml.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctB_ReReadXml.BorderRounded = true;
            this.nctB_ReReadXml.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.nctB_ReReadXml.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctB_ReReadXml.CaptureFocus = true;
            this.nctB_ReReadXml.EnableBeepByDown = false;
            this.nctB_ReReadXml.EnableStay = false;
            this.nctB_ReReadXml.GlyphImage = null;
            this.nctB_ReReadXml.ImageChangeClick = true;
            this.nctB_ReReadXml.ImageChecked = false;
            this.nctB_ReReadXml.ImageFromTwoBitmap = false;
            this.nctB_ReReadXml.ImageMiddle = false;
            this.nctB_ReReadXml.ImageNextText = false;
            this.nctB_ReReadXml.ImageTransparent = false;
            this.nctB_ReReadXml.ImageZoomFit = false;
            this.nctB_ReReadXml.Inactiv = false;
            this.nctB_ReReadXml.InactivVisible = false;
            this.nctB_ReReadXml.Location = new System.Drawing.Point(8, 281);
            this.nctB_ReReadXml.Multiline = false;
            this.nctB_ReReadXml.Name = "nctB_ReReadXml";
            this.nctB_ReReadXml.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctB_ReReadXml.Size = new System.Drawing.Size(100, 30);
            this.nctB_ReReadXml.TabIndex = 98;
            this.nctB_ReReadXml.Text = "Xml újraolvasás";
            this.nctB_ReReadXml.VisibleFocus = true;
            this.nctB_ReReadXml.Click += new System.EventHandler(this.nctB_ReReadXml_Click);
            // 
            // textVendor
            // 
            this.textVendor.Location = new System.Drawing.Point(117, 55);
            this.textVendor.Name = "textVendor";
            this.textVendor.ReadOnly = true;
            this.textVendor.Size = new System.Drawing.Size(100, 20);
            this.textVendor.TabIndex = 96;
            // 
            // labelVendor
            // 
            this.labelVendor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelVendor.Location = new System.Drawing.Point(7, 58);
            this.labelVendor.Name = "labelVendor";
            this.labelVendor.Size = new System.Drawing.Size(96, 20);
            this.labelVendor.TabIndex = 97;
            this.labelVendor.Text = "Vendor ID:";
            // 
            // textB_HwVersion
            // 
            this.textB_HwVersion.Location = new System.Drawing.Point(331, 119);
            this.textB_HwVersion.Multiline = true;
            this.textB_HwVersion.Name = "textB_HwVersion";
            this.textB_HwVersion.ReadOnly = true;
            this.textB_HwVersion.Size = new System.Drawing.Size(162, 52);
            this.textB_HwVersion.TabIndex = 86;
            // 
            // textB_SwVersion
            // 
            this.textB_SwVersion.Location = new System.Drawing.Point(331, 55);
            this.textB_SwVersion.Multiline = true;
            this.textB_SwVersion.Name = "textB_SwVersion";
            this.textB_SwVersion.ReadOnly = true;
            this.textB_SwVersion.Size = new System.Drawing.Size(162, 52);
            this.textB_SwVersion.TabIndex = 85;
            // 
            // label_HwVersion
            // 
            this.label_HwVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_HwVersion.Location = new System.Drawing.Point(247, 121);
            this.label_HwVersion.Name = "label_HwVersion";
            this.label_HwVersion.Size = new System.Drawing.Size(81, 20);
            this.label_HwVersion.TabIndex = 87;
            this.label_HwVersion.Text = "Hw. version:";
            // 
            // label_SwVersion
            // 
            this.label_SwVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_SwVersion.Location = new System.Drawing.Point(247, 58);
            this.label_SwVersion.Name = "label_SwVersion";
            this.label_SwVersion.Size = new System.Drawing.Size(81, 20);
            this.label_SwVersion.TabIndex = 88;
            this.label_SwVersion.Text = "Sw. version:";
            // 
            // textECATAddr
            // 
            this.textECATAddr.AllEnabled = false;
            this.textECATAddr.AutoBackColor = false;
            this.textECATAddr.LimitValEnable = false;
            this.textECATAddr.Location = new System.Drawing.Point(117, 207);
            this.textECATAddr.MaxVal = 0D;
            this.textECATAddr.MinVal = 0D;
            this.textECATAddr.Name = "textECATAddr";
            this.textECATAddr.Size = new System.Drawing.Size(100, 20);
            this.textECATAddr.TabIndex = 84;
            this.textECATAddr.ToleranceInput = false;
            this.textECATAddr.VisibleDecimal = true;
            this.textECATAddr.VisibleHashMark = false;
            this.textECATAddr.VisibleIncrement = false;
            this.textECATAddr.VisibleNegative = true;
            this.textECATAddr.TextChanged += new System.EventHandler(this.textECATAddr_TextChanged);
            // 
            // label10
            // 
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(7, 208);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(96, 20);
            this.label10.TabIndex = 89;
            this.label10.Text = "ECAT Address:";
            // 
            // label1
            // 
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(247, 209);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 19);
            this.label1.TabIndex = 90;
            this.label1.Text = "Type:";
            // 
            // cBType
            // 
            this.cBType.Items.AddRange(new object[] {
            "UNKNOWN",
            "KB2ECAT",
            "ECAT_HEAD",
            "ECAT_IN",
            "ECAT_OUT"});
            this.cBType.Location = new System.Drawing.Point(331, 208);
            this.cBType.Name = "cBType";
            this.cBType.Size = new System.Drawing.Size(162, 21);
            this.cBType.TabIndex = 77;
            this.cBType.SelectedIndexChanged += new System.EventHandler(this.cBType_SelectedIndexChanged);
            // 
            // textRev
            // 
            this.textRev.Location = new System.Drawing.Point(117, 119);
            this.textRev.Name = "textRev";
            this.textRev.ReadOnly = true;
            this.textRev.Size = new System.Drawing.Size(100, 20);
            this.textRev.TabIndex = 80;
            // 
            // textSer
            // 
            this.textSer.Location = new System.Drawing.Point(117, 151);
            this.textSer.Name = "textSer";
            this.textSer.ReadOnly = true;
            this.textSer.Size = new System.Drawing.Size(100, 20);
            this.textSer.TabIndex = 79;
            // 
            // textPC
            // 
            this.textPC.Location = new System.Drawing.Point(117, 87);
            this.textPC.Name = "textPC";
            this.textPC.ReadOnly = true;
            this.textPC.Size = new System.Drawing.Size(100, 20);
            this.textPC.TabIndex = 78;
            // 
            // ch_Disabled
            // 
            this.ch_Disabled.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ch_Disabled.Location = new System.Drawing.Point(391, 285);
            this.ch_Disabled.Name = "ch_Disabled";
            this.ch_Disabled.Size = new System.Drawing.Size(98, 20);
            this.ch_Disabled.TabIndex = 83;
            this.ch_Disabled.Text = "Disabled";
            this.ch_Disabled.CheckedChanged += new System.EventHandler(this.ch_Disabled_CheckedChanged);
            // 
            // nctB_DelSl
            // 
            this.nctB_DelSl.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctB_DelSl.BorderRounded = true;
            this.nctB_DelSl.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.nctB_DelSl.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctB_DelSl.CaptureFocus = true;
            this.nctB_DelSl.EnableBeepByDown = false;
            this.nctB_DelSl.EnableStay = false;
            this.nctB_DelSl.GlyphImage = null;
            this.nctB_DelSl.ImageChangeClick = true;
            this.nctB_DelSl.ImageChecked = false;
            this.nctB_DelSl.ImageFromTwoBitmap = false;
            this.nctB_DelSl.ImageMiddle = false;
            this.nctB_DelSl.ImageNextText = false;
            this.nctB_DelSl.ImageTransparent = false;
            this.nctB_DelSl.ImageZoomFit = false;
            this.nctB_DelSl.Inactiv = false;
            this.nctB_DelSl.InactivVisible = false;
            this.nctB_DelSl.Location = new System.Drawing.Point(117, 281);
            this.nctB_DelSl.Multiline = false;
            this.nctB_DelSl.Name = "nctB_DelSl";
            this.nctB_DelSl.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctB_DelSl.Size = new System.Drawing.Size(100, 30);
            this.nctB_DelSl.TabIndex = 82;
            this.nctB_DelSl.Text = "Delete";
            this.nctB_DelSl.VisibleFocus = true;
            this.nctB_DelSl.Click += new System.EventHandler(this.nctB_DelSl_Click);
            // 
            // slave_offline
            // 
            this.slave_offline.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.slave_offline.Location = new System.Drawing.Point(265, 285);
            this.slave_offline.Name = "slave_offline";
            this.slave_offline.Size = new System.Drawing.Size(110, 20);
            this.slave_offline.TabIndex = 81;
            this.slave_offline.Text = "Offline work";
            this.slave_offline.CheckedChanged += new System.EventHandler(this.slave_offline_CheckedChanged);
            // 
            // label4
            // 
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(7, 122);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(105, 20);
            this.label4.TabIndex = 91;
            this.label4.Text = "Revision Number:";
            // 
            // label3
            // 
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(7, 154);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 20);
            this.label3.TabIndex = 92;
            this.label3.Text = "Serial Number:";
            // 
            // label2
            // 
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(7, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 20);
            this.label2.TabIndex = 93;
            this.label2.Text = "Product Code:";
            // 
            // labVen
            // 
            this.labVen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labVen.Location = new System.Drawing.Point(29, 9);
            this.labVen.Name = "labVen";
            this.labVen.Size = new System.Drawing.Size(160, 20);
            this.labVen.TabIndex = 94;
            this.labVen.Text = "VendorName";
            this.labVen.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pBVend
            // 
            this.pBVend.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pBVend.Location = new System.Drawing.Point(7, 11);
            this.pBVend.Name = "pBVend";
            this.pBVend.Size = new System.Drawing.Size(16, 14);
            this.pBVend.TabIndex = 95;
            this.pBVend.TabStop = false;
            // 
            // nctButton_CopySettings
            // 
            this.nctButton_CopySettings.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_CopySettings.BorderRounded = true;
            this.nctButton_CopySettings.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.nctButton_CopySettings.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_CopySettings.CaptureFocus = true;
            this.nctButton_CopySettings.EnableBeepByDown = false;
            this.nctButton_CopySettings.EnableStay = false;
            this.nctButton_CopySettings.GlyphImage = null;
            this.nctButton_CopySettings.ImageChangeClick = true;
            this.nctButton_CopySettings.ImageChecked = false;
            this.nctButton_CopySettings.ImageFromTwoBitmap = false;
            this.nctButton_CopySettings.ImageMiddle = false;
            this.nctButton_CopySettings.ImageNextText = false;
            this.nctButton_CopySettings.ImageTransparent = false;
            this.nctButton_CopySettings.ImageZoomFit = false;
            this.nctButton_CopySettings.Inactiv = false;
            this.nctButton_CopySettings.InactivVisible = false;
            this.nctButton_CopySettings.Location = new System.Drawing.Point(7, 321);
            this.nctButton_CopySettings.Multiline = false;
            this.nctButton_CopySettings.Name = "nctButton_CopySettings";
            this.nctButton_CopySettings.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_CopySettings.Size = new System.Drawing.Size(100, 30);
            this.nctButton_CopySettings.TabIndex = 101;
            this.nctButton_CopySettings.Text = "Beállítás másolás";
            this.nctButton_CopySettings.VisibleFocus = true;
            this.nctButton_CopySettings.Click += new System.EventHandler(this.nctButton_CopySettings_Click);
            // 
            // ch_Detach
            // 
            this.ch_Detach.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ch_Detach.Location = new System.Drawing.Point(317, 311);
            this.ch_Detach.Name = "ch_Detach";
            this.ch_Detach.Size = new System.Drawing.Size(98, 20);
            this.ch_Detach.TabIndex = 102;
            this.ch_Detach.Text = "Detachable";
            this.ch_Detach.CheckedChanged += new System.EventHandler(this.ch_Detach_CheckedChanged);
            // 
            // VendorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ch_Detach);
            this.Controls.Add(this.nctButton_CopySettings);
            this.Controls.Add(this.textB_DriveType);
            this.Controls.Add(this.label_DriveType);
            this.Controls.Add(this.nctB_ReReadXml);
            this.Controls.Add(this.textVendor);
            this.Controls.Add(this.labelVendor);
            this.Controls.Add(this.textB_HwVersion);
            this.Controls.Add(this.textB_SwVersion);
            this.Controls.Add(this.label_HwVersion);
            this.Controls.Add(this.label_SwVersion);
            this.Controls.Add(this.textECATAddr);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cBType);
            this.Controls.Add(this.textRev);
            this.Controls.Add(this.textSer);
            this.Controls.Add(this.textPC);
            this.Controls.Add(this.ch_Disabled);
            this.Controls.Add(this.nctB_DelSl);
            this.Controls.Add(this.slave_offline);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labVen);
            this.Controls.Add(this.pBVend);
            this.Name = "VendorView";
            this.Size = new System.Drawing.Size(517, 395);
            ((System.ComponentModel.ISupportInitialize)(this.pBVend)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
