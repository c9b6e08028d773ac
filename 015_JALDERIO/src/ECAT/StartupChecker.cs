/*
 * Reports the startup list state of an SoE slave for one channel and collects the user's choices
 * for changing it. Init takes the slave, the channel and IDN lists that are already computed,
 * fills the combo boxes and sets defaults while fromInit keeps the change handlers silent. It then
 * calls FillMessageLabel for the summary text and StartupDiagnostic for the detailed list. Later
 * checkbox or delete-channel changes only refresh the summary, but picking a different source
 * channel closes the dialog with Retry. The public properties expose the checkbox states and combo
 * indexes.
 */
namespace JALDERIO.ECAT
{

   public partial class StartupChecker : CalraDor.TouchRealForm  
   {
      /// <summary>
      /// Slave whose mailSoE and xmlSoEChannel drive the channel list, the parameter name lookup
      /// and the channel suffixes in the texts.
      /// </summary>
      private Slave actSlave;
      /// <summary>
      /// IDNs the device reports in S18/S19. They are counted only when the current startup list is
      /// to be deleted.
      /// </summary>
      private System.Collections.Generic.List<ushort> listDeviceS18S19 = new System.Collections.Generic.List<ushort>();
      /// <summary>
      /// Stays true until Init finishes, so the SelectedIndex and Checked assignments made there do
      /// not run the handlers. Without it, the source channel handler could close the dialog during
      /// setup.
      /// </summary>
      private bool fromInit = true;
      private System.Collections.Generic.List<ushort> listMissingS18S19 = new System.Collections.Generic.List<ushort>();
      private System.Collections.Generic.List<ushort> listMulitpleIDN = new System.Collections.Generic.List<ushort>();
      private System.Collections.Generic.List<ushort> listInvalidTransition = new System.Collections.Generic.List<ushort>();
      private System.Collections.Generic.List<ushort> listDoNotExist = new System.Collections.Generic.List<ushort>();
      private System.Collections.Generic.List<AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader> listActStartup = new System.Collections.Generic.List<AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader>();
      /// <summary>
      /// Channel the check was run for, 0 to 7. It picks the letter shown in every message, so
      /// channel 0 is shown as A and 2 as C, whatever channel is currently selected in the combos.
      /// </summary>
      private int checkChannel = 0;
      /// <summary>
      /// True while the settings area is expanded. The constructor sets it to true before calling
      /// the toggle, so the form opens collapsed.
      /// </summary>
      private bool settingsVisible;

      public StartupChecker()
      {
            // Designer controls must exist before their DropDownStyle and Text are set below.
            InitializeComponent();
            CloseReally = true;
            comboBox_DelAtChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;//csak olvashatnak egyeniek a toltesek
            comboBox_SourceChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBox_StartupValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Text = ZentaDex_Resource.STARTUP_LISTOPERATIONS;
            nctButton_Cancel.Text = TelmeDor.CommonText.TextMenuCancel;
            checkBox_SkipS15S16S24.Text = ZentaDex_Resource.SOE_TXT_SKIPS15S16S24;
            checkBox_DelStartup.Text = ZentaDex_Resource.PAR_TXT_CHKDELSTARTUP;
            nctLabel_SourceOfData.Text = ZentaDex_Resource.PAR_TXT_CHKSTARTUPSRCDATA;
            settingsVisible = true;
            // With settingsVisible set to true, this call takes the collapse branch and shrinks
            // the form to 130 pixels high.
            nctButton_Settings_Click(null, null);//bezarjuk a beallitasok oldalt
            SetMyFormStyle();

      }
      /// <summary>
      /// Returns false if anything inside throws, including the FormatException for a channel
      /// outside 0..7. Returns true both after a full setup and for a non-SoE slave, where the form
      /// is only disabled. Null lists are replaced with empty ones, so later Count and Contains
      /// calls need no null checks.
      /// </summary>
      public bool Init(Slave iSl, int iCheckChannel, System.Collections.Generic.List<ushort> iListS18S19,
                       System.Collections.Generic.List<ushort> iListMissingS18S19,
                       System.Collections.Generic.List<ushort> iListMultiple,
                       System.Collections.Generic.List<ushort> iListInvalidTransition,
                       System.Collections.Generic.List<AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader> iListStartup)
      {
         try
         {
            actSlave = iSl;
            checkChannel = iCheckChannel;
            listActStartup = iListStartup;
            listDeviceS18S19 = iListS18S19!= null ? iListS18S19 : new System.Collections.Generic.List<ushort>();
            listMulitpleIDN = iListMultiple != null ? iListMultiple : new System.Collections.Generic.List<ushort>();
            listMissingS18S19 = iListMissingS18S19 != null ? iListMissingS18S19 : new System.Collections.Generic.List<ushort>();
            listInvalidTransition = iListInvalidTransition != null ? iListInvalidTransition : new System.Collections.Generic.List<ushort>();
            // Only slaves that have the SoE bit in mailProt get the channel and value choices.
            if ((iSl.mailProt & MailProt.SOE) == MailProt.SOE)//SOE?
            {
               if (0 > checkChannel || checkChannel > 7)
                  throw new System.FormatException("Invalid SoE channel count!");
               // The bound is inclusive, so a GetMaxDriveNo of 1 adds two entries, "A" and "B". 65
               // + i is the character code of the channel letter.
               for (int i = 0; i <= iSl.mailSoE.GetMaxDriveNo; i++)
               {
                  comboBox_SourceChannel.Items.Add(ZentaDex_Resource.SOE_TXT_CHANNEL + " " + ((char)(65 + i)));
                  comboBox_DelAtChannel.Items.Add(ZentaDex_Resource.SOE_TXT_CHANNEL + " " + ((char)(65 + i)));
               }
               // If checkChannel has no combo entry, for example channel 3 on a two-channel slave,
               // both combos fall back to the first channel.
               if (checkChannel < comboBox_SourceChannel.Items.Count)
               {
                  comboBox_SourceChannel.SelectedIndex = checkChannel;
                  comboBox_DelAtChannel.SelectedIndex = checkChannel;
               }
               else
               {
                  comboBox_SourceChannel.SelectedIndex = 0;
                  comboBox_DelAtChannel.SelectedIndex = 0;
               }

               // The order of these three entries is the meaning of SourceValue: 0 actual, 1
               // default, 2 zeros.
               comboBox_StartupValue.Items.Add(ZentaDex_Resource.STARTUP_VALUES_ACTUAL);
               comboBox_StartupValue.Items.Add(ZentaDex_Resource.STARTUP_VALUES_DEFAULT);
               comboBox_StartupValue.Items.Add(ZentaDex_Resource.STARTUP_VALUES_ZEROS);
               comboBox_StartupValue.SelectedIndex = 0;
            }
            else
            {
               // Non-SoE case: OK and the settings are disabled, so the dialog can only be
               // cancelled. The method returns before fromInit is cleared.
               this.nctLabel_Message.Text = "This function is applicable only on SoE devices!";
               listBox_Message.Text = "";
               listBox_Message.Enabled = false;
               nctPanel_Settings.Enabled = false;
               nctButton_OK.Enabled = false;
               return true;
            }
            // OK is enabled only when something is missing from S18/S19. Later checkbox changes
            // update the text but do not change this.
            nctButton_OK.Enabled = listMissingS18S19.Count > 0;
            checkBox_SkipS15S16S24.Checked = true;
            checkBox_DelStartup.Checked = false;
            // Repeats the selection made above. While fromInit is true, the assignment cannot
            // trigger the Retry close.
            comboBox_SourceChannel.SelectedIndex = checkChannel < comboBox_SourceChannel.Items.Count ? checkChannel : 0;
            comboBox_DelAtChannel.SelectedIndex = comboBox_SourceChannel.SelectedIndex;
            comboBox_StartupValue.SelectedIndex = 0;

            // The delete channel always follows the source channel and cannot be picked by the
            // user.
            comboBox_DelAtChannel.Enabled = false;
            comboBox_DelAtChannel.Visible = true;

            // Both run while fromInit is still true. fromInit is cleared only after all defaults
            // are in place.
            FillMessageLabel();
            StartupDiagnostic();
            fromInit = false;
            return true;
         }
         catch
         {
            return false;
         }
      }

      /// <summary>
      /// Makes the child controls use the form's own fore and back colours, so the dialog appears
      /// in one colour scheme.
      /// </summary>
      private void SetMyFormStyle()
      {
         
         nctLabel_SourceOfData.ForeColor = this.ForeColor;
         nctLabel_SourceOfData.BackColor = this.BackColor;
         this.nctLabel_Message.ForeColor = this.ForeColor;
         this.nctLabel_Message.BackColor = this.BackColor;
         checkBox_SkipS15S16S24.ForeColor = this.ForeColor;
         checkBox_SkipS15S16S24.BackColor = this.BackColor;
         checkBox_DelStartup.ForeColor = this.ForeColor;
         checkBox_DelStartup.BackColor = this.BackColor;
         comboBox_SourceChannel.ForeColor = this.ForeColor;
         comboBox_SourceChannel.BackColor = this.BackColor;
         comboBox_StartupValue.ForeColor = this.ForeColor;
         comboBox_StartupValue.BackColor = this.BackColor;
         comboBox_DelAtChannel.ForeColor = this.ForeColor;
         comboBox_DelAtChannel.BackColor = this.BackColor;
         listBox_Message.ForeColor = this.ForeColor;
         listBox_Message.BackColor = this.BackColor;
         nctPanel_Settings.ForeColor = this.ForeColor;
         nctPanel_Settings.BackColor = this.BackColor;
         nctButton_OK.ForeColor = this.ForeColor;
         nctButton_OK.BackColor = this.BackColor;
         nctButton_Cancel.ForeColor = this.ForeColor;
         nctButton_Cancel.BackColor = this.BackColor;
         nctButton_Settings.ForeColor = this.ForeColor;
         nctButton_Settings.BackColor = this.BackColor;

      }

      /// <summary>
      /// OK and Cancel only set DialogResult and close. The choices are read afterwards through the
      /// public properties.
      /// </summary>
      private void nctButton_OK_Click(object sender, System.EventArgs e)
      {
         this.DialogResult = System.Windows.Forms.DialogResult.OK;
         CloseItReally();
      }

      private void nctButton_Cancel_Click(object sender, System.EventArgs e)
      {
         this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         CloseItReally();
      }
      /// <summary>
      /// Toggles the height between 130 (collapsed) and 385 (expanded). ClientPanel is kept 30
      /// pixels shorter, which gives 100 or 355. The arrow in the button text points the way the
      /// next click will move.
      /// </summary>
      private void nctButton_Settings_Click(object sender, System.EventArgs e)
      {
         int iHeight;

         if (settingsVisible)
         {
            iHeight = 130;
            this.Size = new System.Drawing.Size(this.Width, iHeight);
            ClientPanel.Size = new System.Drawing.Size(ClientPanel.Size.Width, iHeight - 30);
            nctButton_Settings.Text = ZentaDex_Resource.PAR_TXT_SETTINGS + "   \\/";
            nctButton_Settings.ButtonState = default(TelmeDor.VELRETORButton.tButtonState);
            settingsVisible = false;
         }
         else
         {
            iHeight = 385;
            this.Size = new System.Drawing.Size(this.Width, iHeight);
            ClientPanel.Size = new System.Drawing.Size(ClientPanel.Size.Width, iHeight - 30);
            nctButton_Settings.Text = ZentaDex_Resource.PAR_TXT_SETTINGS + "   /\\";
            nctButton_Settings.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
            settingsVisible = true;
         }
      }

      private void comboBox_StartupValue_SelectedIndexChanged(object sender, System.EventArgs e)
      {

      }

      /// <summary>
      /// Both overrides are empty, so the base class resizes nothing. The height changes only in
      /// nctButton_Settings_Click.
      /// </summary>
      public override void DoResizeControls()
      {
      }

      public override void StoreOriginalSizes()
      {
      }

      private void comboBox_DelAtChannel_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         if (fromInit)
            return;
         FillMessageLabel();
      }

      /// <summary>
      /// If the user picks a different source channel than the one the lists were built for, the
      /// dialog closes with Retry. SourceChannel then reports the new index. Choosing the same
      /// channel again does nothing.
      /// </summary>
      private void comboBox_SourceChannel_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         if (fromInit)
            return;
         if (checkChannel != comboBox_SourceChannel.SelectedIndex)
         {//nem a menu indito csatval ellenorzunk
            this.DialogResult = System.Windows.Forms.DialogResult.Retry;
            CloseItReally();
         }
      }

      private void checkBox_DelStartup_CheckStateChanged(object sender, System.EventArgs e)
      {
         if (fromInit)
            return;
         FillMessageLabel();
      }

      private void checkBox_SkipS15S16S24_CheckStateChanged(object sender, System.EventArgs e)
      {
         if (fromInit)
            return;
         FillMessageLabel();
      }

      /// <summary>
      /// az 15 16 24 tuti megvan alapbol, osszeszamolhatjuk hany van a toroltbol az ott es legalul kiirni
      /// </summary>
      private void FillMessageLabel()
      {
         try
         {
            int iCount;//megmarad a elem?
            if (checkBox_DelStartup.Checked)
            {
               iCount = listDeviceS18S19.Count;
               if (checkBox_SkipS15S16S24.Checked)
               {
                  if (listDeviceS18S19.Contains(15))
                     iCount--;
                  if (listDeviceS18S19.Contains(16))
                     iCount--;
                  if (listDeviceS18S19.Contains(24))
                     iCount--;
               }
            }
            else
            {
               iCount = listMissingS18S19.Count;
               if (checkBox_SkipS15S16S24.Checked)
               {//így csak azok maradnak benn amelyiket hozaadjuk, enelkul benne maradnanaka hna torljuk, eddig benne maradtak
                  if (listMissingS18S19.Contains(15))
                     iCount--;
                  if (listMissingS18S19.Contains(16))
                     iCount--;
                  if (listMissingS18S19.Contains(24))
                     iCount--;
               }
            }
            if (iCount > 0)
            {
               // In this branch the channel suffix depends on xmlSoEChannel > 1. The no-missing
               // branch below uses GetMaxDriveNo > 0 instead, so the two can differ for the same
               // slave.
               nctLabel_Message.Text = ZentaDex_Resource.PAR_CHECKSTARTUP_MISSING + " " + 
                                       iCount + 
                                       (actSlave.xmlSoEChannel > 1 ? " (" + ZentaDex_Resource.SOE_TXT_CHANNEL + ":" + ((char)(65 + checkChannel)).ToString() + ")" : "") 
                                        + "\n" + ZentaDex_Resource.STARTUP_ASK_ADDMISSING;
            }
            else
            { 
               nctLabel_Message.Text = ZentaDex_Resource.STARTUP_NOMISSINGELEMENTS;
               if (actSlave.mailSoE.GetMaxDriveNo > 0)
               {
                  nctLabel_Message.Text += " (" + ZentaDex_Resource.SOE_TXT_CHANNEL + " " + ((char)(65 + checkChannel)).ToString() + ")";
               }
            }
            // When delete is checked, a line is appended naming the channel being cleared, or a
            // blank in place of the channel on single-channel slaves.
            if (checkBox_DelStartup.Checked)
            {
               if (actSlave.xmlSoEChannel > 1)
               {
                  nctLabel_Message.Text += "\n" + string.Format(ZentaDex_Resource.STARTUP_DELALLFROMCHANNEL, " (" + ZentaDex_Resource.SOE_TXT_CHANNEL + " " + ((char)(65 + checkChannel)).ToString() + ") ");
               }
               else
               {
                  nctLabel_Message.Text += "\n" + string.Format(ZentaDex_Resource.STARTUP_DELALLFROMCHANNEL, " ");
               }
            }
         }
         catch (System.Exception ex)
         {
            // On error the label shows code 0xC155 and the exception text, and both OK and
            // Settings are disabled. They stay disabled, because no code shown here enables them
            // again.
            nctLabel_Message.Text = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC155\n" + ex.Message;
            nctButton_OK.Enabled = false;
            nctButton_Settings.Enabled = false;
         }
      }

      /// <summary>
      /// Rebuilds the detail list from scratch, one section per non-empty list. Each IDN is looked
      /// up with GetSoEPar(usIDN, 0, ref ...). Only IDNs the lookup finds are listed, and an empty
      /// or null name is shown as "Nameless parameter".
      /// </summary>
      private void StartupDiagnostic()
      {
         try
         {
            listBox_Message.Items.Clear();
            tSoEParam par;
            if (listMissingS18S19.Count > 0)
            {
               par = null;
               listBox_Message.Items.Add(" Missing parameters according to S18/S19:");
               listBox_Message.Items.Add(" ----------------------------------------");
               listBox_Message.Items.Add("");
               if (actSlave.mailSoE.GetMaxDriveNo > 0)
               {
                  listBox_Message.Items.Add(" (" + ZentaDex_Resource.SOE_TXT_CHANNEL + " " + ((char)(65 + checkChannel)) + ")");
                  listBox_Message.Items.Add("");
               }
               foreach (ushort usIDN in listMissingS18S19)
               {
                  if (actSlave.mailSoE.GetSoEPar(usIDN, 0, ref par))
                     listBox_Message.Items.Add(" " + par.IDN + "  " + ((par.Name != null && par.Name != "") ? par.Name : "Nameless parameter"));
               }
               listBox_Message.Items.Add("");
            }
            if (listMulitpleIDN.Count > 0)
            {
               tSoEParam multipleSoEPar = null;
               listBox_Message.Items.Add(" Multiple parameters:");
               listBox_Message.Items.Add(" --------------------");
               listBox_Message.Items.Add("");
               foreach (ushort usIDN in listMulitpleIDN)
               {
                  if (actSlave.mailSoE.GetSoEPar(usIDN, 0, ref multipleSoEPar))
                     listBox_Message.Items.Add(" " + multipleSoEPar.IDN + "  " + ((multipleSoEPar.Name != null && multipleSoEPar.Name != "") ? multipleSoEPar.Name : "Nameless parameter"));
               }
               listBox_Message.Items.Add("");
            }
            if (listInvalidTransition.Count > 0)
            {
               tSoEParam incorrectSoEPar = null;
               listBox_Message.Items.Add(" Invalid download states:");
               listBox_Message.Items.Add(" ------------------------");
               listBox_Message.Items.Add("");
               foreach (ushort usIDN in listInvalidTransition)
               {
                  if (actSlave.mailSoE.GetSoEPar(usIDN, 0, ref incorrectSoEPar))
                     listBox_Message.Items.Add(" " + incorrectSoEPar.IDN + "  " + ((incorrectSoEPar.Name != null && incorrectSoEPar.Name != "") ? incorrectSoEPar.Name : "Nameless parameter"));
               }
               listBox_Message.Items.Add("");
            }
            // This section adds only its heading and blank lines, with no IDNs under it.
            if (listDoNotExist.Count > 0)
            {
               listBox_Message.Items.Add(" These startup elements do not exist in the device:");
               listBox_Message.Items.Add(" --------------------------------------------------");
               listBox_Message.Items.Add("");
               listBox_Message.Items.Add("");
            }
            // The OK line appears only if no section was written. Any non-empty list adds header
            // lines, even when none of its IDNs could be looked up.
            if (listBox_Message.Items.Count == 0)
            {
               if (actSlave.mailSoE.GetMaxDriveNo > 0)
               {
                  listBox_Message.Items.Add(" Startup  (" + ZentaDex_Resource.SOE_TXT_CHANNEL + " " + ((char)(65 + checkChannel)) + ") list: OK!");
               }
               else
               {
                  listBox_Message.Items.Add(" Startup list: OK!");
               }
            }
         }
         catch (System.Exception ex)
         {
            // Lines already added stay in the list, and the error code and message are appended
            // after them.
            listBox_Message.Items.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC159");
            listBox_Message.Items.Add(ex.Message);
         }
      }

      protected override void OnLoad(System.EventArgs e)
      {
         base.OnLoad(e);

      }

      /// <summary>
      /// The checkbox state is read live, so it reflects the dialog's last state, including when it
      /// closed with Cancel or Retry.
      /// </summary>
      public bool DelStartup
      {
         get
         {
            return checkBox_DelStartup.Checked;
         }
      }

      public bool SkipS15S16S24
      {
         get
         {
            return checkBox_SkipS15S16S24.Checked;
         }
      }
      /// <summary>
      /// This is the combo index, which is the channel number because the entries were added from
      /// channel 0 upward. It is −1 if the combo was never filled, as for a non-SoE slave.
      /// </summary>
      public int DelChannel
      {
         get
         {
            return comboBox_DelAtChannel.SelectedIndex;
         }
      }

      public int SourceChannel
      {
         get
         {
            return comboBox_SourceChannel.SelectedIndex;
         }
      }
      /// <summary>
      /// 0, 1 or 2 following the order of the entries added in Init, or −1 if the combo was never
      /// filled.
      /// </summary>
      public int SourceValue
      {
         get
         {
            return comboBox_StartupValue.SelectedIndex;
         }
      }
   }
}
