/*
 * Manages the EtherCAT XML device-description directory at Config.PathECATXml. It lists the
 * directory, shows the devices parsed from one or all XML files in a tree, checks a file against
 * XSD schemas, renames files, and opens a file or the folder in external programs. The list box
 * and the tree view share one place on screen; the show buttons toggle between them and disable
 * the other buttons while the tree or the device-file list is up. The validation mode and the
 * external-XSD choice are read from, and written back to, static settings on JALDERIO.EtherCat,
 * and the fromInit flag mutes that write-back while the constructor or Init set the controls. Init
 * must be called with the current slave list before the device-files view has anything to show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

using TelmeDor;

using CalraDor;

using AlnoTo;


namespace JALDERIO.ECAT
{
  /// <summary>
  /// ECAT xml control
  /// </summary>
  public partial class XmlSettingsView : System.Windows.Forms.UserControl
  {
#region LOCAL VARIABLES
    //-------------------------------------------------------------------------------//
    // variables
    //-------------------------------------------------------------------------------//

    string                  errString;
    /// <summary>
    /// Set true while the constructor or Init change checkbox and radio states, so the
    /// CheckedChanged handlers do not write those programmatic changes back to the static EtherCat
    /// settings.
    /// </summary>
    bool                    fromInit;

    /// <summary>
    /// Slave list handed to Init. The device-files view lists its entries that have an xmlEsiFile,
    /// and the open handler indexes into it by list position. Until Init is called it is null, and
    /// the device-files button then does nothing.
    /// </summary>
    List<Slave>             actualSlaveList;
    
    /// <summary>
    /// True while the list box shows per-slave device-file lines instead of the directory. It flips
    /// on each click of the show-device-files button and changes how the open handler maps a
    /// selection to a file.
    /// </summary>
    bool                    activeShowDeviceFiles;

    /// <summary>
    /// Name of the file as it was when the rename panel opened, kept so the OK handler can still
    /// move it after the text box has been edited.
    /// </summary>
    string                  renameFile;

    /// <summary>
    /// Shared between CheckXmlFile and the validation event handler: CheckXmlFile resets both, the
    /// handler clears the flag and stores the message on an error, and the read loop stops once the
    /// flag is false.
    /// </summary>
    bool                    noErrorFound;
    string                  strErrmessge;

    /// <summary>
    /// Form handed in through SetParentForm and passed on to the XML reader in
    /// CheckXmlFile_OBSOLETE.
    /// </summary>
    TouchForm               parentForm;
#endregion

#region CONSTRUCTOR
    public XmlSettingsView()
    {
      InitializeComponent();

      this.velretorButton_CheckXmlFile.Text      = "Check XML file";
      this.velretorButton_ShowAllDevices.Text    = "Show all devices";
      this.velretorButton_ShowDevicesFromFile.Text = "Show file devices";
      this.velretorButton_OpenFile.Text          = "Open XML file";
      this.velretorButton_OpenXmlDirectory.Text  = "Open XML directory";
      this.velretorButton_ShowDeviceFiles.Text   = "Show device files";
      this.velretorButton_Rename.Text            = "Rename XML file";

      // The error label and box start hidden, and nothing in this class shows them again; they are
      // only recolored.
      this.label_XmlErrors.Visible = false;
      this.textBox_XmlErrors.Visible = false;

      this.checkBox_CheckWithValidation.Checked = true;   // default is check with validation
      // The dictionary check is off and locked, so only the validation checkbox affects
      // CheckXmlFile; the dictionary option is read only by CheckXmlFile_OBSOLETE.
      this.checkBox_CheckXmlDictionary.Enabled  = false;
      this.checkBox_CheckXmlDictionary.Checked  = false;  // default is check without dictionary check

      // The rename panel sits over the list box and is shown only through the rename button.
      this.panelRename.Visible = false;

      this.checkBox_SkipSoEDictionary.Enabled = false;  //not implemented yet.
      this.checkBox_ReadXmlDiagnostic.Enabled = false;  //not implemented yet.

      this.checkBox_UseExternalXsd.Checked   = false;
      // Setting a radio button's Checked raises radioButton_ValidationCheckedChanged, and setting
      // the XSD checkbox raises its own handler; with fromInit true, both skip writing the same
      // values back to EtherCat.
      this.fromInit = true;

      // Only the radio matching the current mode is checked; if the mode is none of the three, no
      // radio is checked.
      if (JALDERIO.EtherCat.CurrentValdationMode == AlnoTo.ValidationMode.NecessaryValidation)
      {
        this.radioButton_NecessaryValidation.Checked = true;
      }
      if (JALDERIO.EtherCat.CurrentValdationMode == AlnoTo.ValidationMode.AlwaysValidate)
      {
        this.radioButton_AlwaysValidate.Checked = true;
      }
      if (JALDERIO.EtherCat.CurrentValdationMode == AlnoTo.ValidationMode.NeverValidate)
      {
        this.radioButton_NeverValidate.Checked = true;
      }

      this.checkBox_UseExternalXsd.Checked = JALDERIO.EtherCat.validationExternalXsd;
      
      this.fromInit = false;

      // Applies colors once all controls exist; the BackColor and ForeColor overrides call it
      // again whenever those change.
      SetMyFormStyle();
    }
    #endregion

    /// <summary>
    /// Resets the view to the directory list with every button enabled and released, stores the
    /// slave list for the device-files view, and refills the list with XML files only.
    /// </summary>
    public void Init(List<Slave> slaveList)
    {
      this.fromInit = true;
      this.actualSlaveList = slaveList;

      this.listBox_XmlDirectory.Visible = true;
      this.treeView_XmlDevices.Visible  = false;

      ButtonsEnable(true);
      this.velretorButton_ShowAllDevices.ButtonState    = VELRETORButton.tButtonState.Released;
      this.velretorButton_ShowDevicesFromFile.ButtonState= VELRETORButton.tButtonState.Released;
      this.velretorButton_ShowDeviceFiles.ButtonState  = VELRETORButton.tButtonState.Released;
      this.activeShowDeviceFiles       = false;
      
      // Assigning true to an already checked box raises no CheckedChanged event, so the handler is
      // called directly; otherwise the assignment raises it. Either way fillFileList(true) runs
      // once.
      if (this.checkBox_ShowXmlFilesOnly.Checked)
      {
        checkBox_ShowXmlFilesOnly_CheckedChanged(null,null);
      }
      else 
      {
        this.checkBox_ShowXmlFilesOnly.Checked = true;
      }
      this.fromInit = false;
    }
    
    /// <summary>
    /// Until this is called, parentForm is null, and null is what CheckXmlFile_OBSOLETE passes to
    /// xmlRead.
    /// </summary>
    public void SetParentForm(TouchForm iParentForm)
    {
      this.parentForm = iParentForm;
    }

    #region SET FORM STYLE
    /// <summary>
    /// Function to set form style dependent of color setting
    /// </summary>
    private void SetMyFormStyle()
    {
      // Buttons take the shared Display palette, while labels, the list, group boxes and option
      // controls copy this control's own ForeColor and BackColor; layout is suspended so the many
      // property changes cause only one layout pass.
      this.SuspendLayout();
      
      this.velretorButton_ShowDeviceFiles.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      this.velretorButton_Import.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      this.velretorButton_Rename.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      this.velretorButton_OpenFile.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      this.velretorButton_CheckXmlFile.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      this.velretorButton_ShowAllDevices.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      this.velretorButton_OpenXmlDirectory.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      this.velretorButton_ShowDevicesFromFile.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);

      this.label_XmlErrors.ForeColor                = this.ForeColor;
      this.label_XmlErrors.BackColor                = this.BackColor;
      this.label_FileContent.ForeColor              = this.ForeColor;
      this.label_FileContent.BackColor              = this.BackColor;
      this.textBox_XmlErrors.ForeColor              = this.ForeColor;
      this.textBox_XmlErrors.BackColor              = this.BackColor;
      this.listBox_XmlDirectory.ForeColor           = this.ForeColor;
      this.listBox_XmlDirectory.BackColor           = this.BackColor;

      this.groupBox_XmlBehavior.ForeColor           = this.ForeColor;
      this.groupBox_XmlBehavior.BackColor           = this.BackColor;
      this.groupBox_CheckSettings.ForeColor         = this.ForeColor;
      this.groupBox_CheckSettings.BackColor         = this.BackColor;
      
      this.checkBox_ShowXmlFilesOnly.ForeColor      = this.ForeColor;
      this.checkBox_ShowXmlFilesOnly.BackColor      = this.BackColor;
      this.checkBox_CheckXmlDictionary.ForeColor    = this.ForeColor;
      this.checkBox_CheckXmlDictionary.BackColor    = this.BackColor;
      
      this.checkBox_SkipSoEDictionary.ForeColor     = this.ForeColor;
      this.checkBox_SkipSoEDictionary.BackColor     = this.BackColor;
      this.checkBox_ReadXmlDiagnostic.ForeColor     = this.ForeColor;
      this.checkBox_ReadXmlDiagnostic.BackColor     = this.BackColor;
      this.checkBox_UseExternalXsd.ForeColor        = this.ForeColor;
      this.checkBox_UseExternalXsd.BackColor        = this.BackColor;

      this.radioButton_AlwaysValidate.ForeColor     = this.ForeColor;
      this.radioButton_AlwaysValidate.BackColor     = this.BackColor;
      this.radioButton_NecessaryValidation.ForeColor= this.ForeColor;
      this.radioButton_NecessaryValidation.BackColor= this.BackColor;
      this.radioButton_NeverValidate.ForeColor      = this.ForeColor;
      this.radioButton_NeverValidate.BackColor      = this.BackColor;

      this.ResumeLayout();
    }

    /// <summary>
    /// Property BackColor
    /// </summary>
    public override Color BackColor
    {
      get
      {
        return base.BackColor;
      }
      set
      {
        // Recolors the child controls so they follow the new value; the ForeColor setter below
        // does the same.
        base.BackColor = value;
        SetMyFormStyle();
      }
    }

    /// <summary>
    /// Property ForeColor
    /// </summary>
    public override Color ForeColor
    {
      get
      {
        return base.ForeColor;
      }
      set
      {
        base.ForeColor = value;
        SetMyFormStyle();
      }
    }
    #endregion

    private void velretorButton_Import_Click(object sender, EventArgs e)
    {
      try
      {
        // Runs the import prompt, then refreshes the list so an imported file shows up; an
        // exception from either step is swallowed and the list stays as it was.
        EtherCat.xmlAskImport(null);

        fillFileList(this.checkBox_ShowXmlFilesOnly.Checked);
      }
      catch {}
    }

    /// <summary>
    /// Function to fill the Xml file directory list box
    /// </summary>
    /// <returns>false, if xmlDirectory can't be read</returns>
    bool fillFileList(bool xmlShowFilesOnly)
    {
      try
      {
        // List entries carry a six-character tag ("XML   ", "DIR   " or six spaces) before the
        // name. Other handlers strip it with Substring(6), so the tag width must stay six.
        if (xmlShowFilesOnly)
        {
          List<FileInfo> xmlFiles = new List<FileInfo>();
          DirectoryInfo ecatXmlDirInfo = new DirectoryInfo(Config.PathECATXml);
          // The *.xml pattern also matches longer extensions that start with xml, such as .xmlx,
          // so the EndsWith check keeps only names ending exactly in .xml, in any letter case.
          foreach (FileInfo xmlFileInfo in ecatXmlDirInfo.GetFiles("*.xml"))
          {                
            if (xmlFileInfo.Name.ToUpper().EndsWith(".XML"))
            {
              xmlFiles.Add(xmlFileInfo);
            }
          }

          // The list is cleared only after the directory has been read, so if reading throws, the
          // old entries remain and false is returned; callers then clear the list themselves.
          listBox_XmlDirectory.Items.Clear();
          foreach (FileInfo xmlFileInfo in xmlFiles)
          {
            listBox_XmlDirectory.Items.Add("XML   " +  xmlFileInfo.Name);
          }
        }
        else
        {
          listBox_XmlDirectory.Items.Clear();

          // Subdirectories are added first, then all files; non-XML files get a blank tag so the
          // names still line up.
          DirectoryInfo ecatXmlDirInfo = new DirectoryInfo(Config.PathECATXml);

          // odd the directories first
          foreach (DirectoryInfo ecatXmlSubDirInfo in ecatXmlDirInfo.GetDirectories())
          {            
            listBox_XmlDirectory.Items.Add("DIR   " +  ecatXmlSubDirInfo.Name);
          }
          foreach (FileInfo xmlFileInfo in ecatXmlDirInfo.GetFiles())
          {                
            if (xmlFileInfo.Name.ToUpper().EndsWith(".XML"))
            {
              listBox_XmlDirectory.Items.Add("XML   " +  xmlFileInfo.Name);
            }
            else
            {
              listBox_XmlDirectory.Items.Add("      " +  xmlFileInfo.Name);
            }
          }
        }
      }
      catch
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Functione to fill the treeView listing EtherCat devices
    /// </summary>
    /// <param name="showAllDevices">Switch to select either the xml file selected in the xml directory
    /// or all xml files in the xml directory</param>
    bool fillDeviceTreeView(bool showAllDevices)
    {
      try
      {
        List<Vendor>    ecatVendorList       = new List<Vendor>();
        List<Slave>     ecatSlaveList        = new List<Slave>();
        List<EcatGroup> ecatGroupList        = new List<EcatGroup>();
        
        FileInfo[]      xmlFilesInfoList    = new FileInfo[0];

        // With showAllDevices the input is every .xml file in the directory. Otherwise it is only
        // the file behind the selected list entry, and a directory entry or a vanished file leaves
        // the array empty.
        if (showAllDevices)
        {
          List<FileInfo> xmlFiles = new List<FileInfo>();
          DirectoryInfo ecatXmlDirInfo = new DirectoryInfo(Config.PathECATXml);
          foreach (FileInfo xmlFileInfo in ecatXmlDirInfo.GetFiles("*.xml"))
          {                
            if (xmlFileInfo.Name.ToUpper().EndsWith(".XML"))
            {
              xmlFiles.Add(xmlFileInfo);
            }
          }
          xmlFilesInfoList = xmlFiles.ToArray();
        }
        else
        {
          if (listBox_XmlDirectory.SelectedItem != null)
          {
            // Example: the entry "XML   Foo.xml" gives Config.PathECATXml + "\Foo.xml".
            string   filename = Config.PathECATXml + @"\" + ((string)(listBox_XmlDirectory.SelectedItem)).Substring(6);
            if (File.Exists(filename))
            {
              xmlFilesInfoList    = new FileInfo[1];
              xmlFilesInfoList[0] = new FileInfo(filename);
            }            
          }
        }

        // An empty input is reported here, and false is returned before any parsing.
        if (xmlFilesInfoList == null || xmlFilesInfoList.Length == 0)
        {
          VELRETORMessageBox.Show(null, "No selected file or file not found!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
          return false;
        }

        // The lister fills the vendor, group and slave lists and returns an empty string on
        // success. The tree is filled only then, and true comes back only when filling the tree
        // also returns an empty string.
        errString = DeviceXMLLister.EcatDeviceLister(xmlFilesInfoList, ref ecatVendorList, ref ecatGroupList, ref ecatSlaveList);

        if (errString == "")
        {
          if (JALDERIO.ECAT.EcatXmlDeviceView.fillXmlTreeView(ecatVendorList, ecatGroupList, ecatSlaveList, treeView_XmlDevices) == "")
          {
            return true;
          }
        }
        else
        {
          VELRETORMessageBox.Show(null, errString, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
        }
      }
      catch 
      { 
      }
      // Any exception, a lister error or a tree-fill error ends here with false; a tree-fill error
      // shows no message.
      return false;
    }

    private void velretorButton_CheckXmlFile_Click(object sender, EventArgs e)
    {
      CheckXmlFile();
    }

    /// <summary>
    /// Checks the selected file by reading it to the end with an XmlReader and reports the result
    /// in a message box.
    /// </summary>
    private void CheckXmlFile()
    {
      try
      {
        if (listBox_XmlDirectory.SelectedItem != null)
        {
          string   filename = Config.PathECATXml + @"\" + ((string)(listBox_XmlDirectory.SelectedItem)).Substring(6);
        
          // Reset before each check, because the event handler only ever sets the flag to false.
          this.noErrorFound = true;
          this.strErrmessge = "";

          if (File.Exists(filename))
          {
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();

            // Without the validation box only well-formedness is checked: a malformed file makes
            // Read throw, and the catch below shows it as an exception message.
            if (checkBox_CheckWithValidation.Checked)
            {
              if (checkBox_UseExternalXsd.Checked)
              {
                // The five schemas are loaded either from files in the XML directory or, by
                // default, from resources embedded in this assembly; a missing file or resource
                // throws and is reported by the catch.
                xmlReaderSettings.Schemas.Add("", Config.PathECATXml + @"EtherCATInfo.xsd");  // full pathname for xsd
                xmlReaderSettings.Schemas.Add("", Config.PathECATXml + @"EtherCATBase.xsd");  // full pathname for xsd
                xmlReaderSettings.Schemas.Add("", Config.PathECATXml + @"EtherCATDiag.xsd");  // full pathname for xsd
                xmlReaderSettings.Schemas.Add("", Config.PathECATXml + @"EtherCATDict.xsd");  // full pathname for xsd
                xmlReaderSettings.Schemas.Add("", Config.PathECATXml + @"EtherCATModule.xsd");// full pathname for xsd
              }
              else 
              {
                Assembly assembly = Assembly.GetExecutingAssembly();
                xmlReaderSettings.Schemas.Add(XmlSchema.Read(assembly.GetManifestResourceStream("JALDERIO.XSD.EtherCATInfo.xsd"), null));
                xmlReaderSettings.Schemas.Add(XmlSchema.Read(assembly.GetManifestResourceStream("JALDERIO.XSD.EtherCATBase.xsd"), null));
                xmlReaderSettings.Schemas.Add(XmlSchema.Read(assembly.GetManifestResourceStream("JALDERIO.XSD.EtherCATDiag.xsd"), null));
                xmlReaderSettings.Schemas.Add(XmlSchema.Read(assembly.GetManifestResourceStream("JALDERIO.XSD.EtherCATDict.xsd"), null));
                xmlReaderSettings.Schemas.Add(XmlSchema.Read(assembly.GetManifestResourceStream("JALDERIO.XSD.EtherCATModule.xsd"), null));
              }

              // Because a ValidationEventHandler is attached, schema errors are passed to
              // ecatXmlValidationEventHandler instead of being thrown.
              xmlReaderSettings.ValidationType = ValidationType.Schema;
              xmlReaderSettings.ValidationEventHandler += new ValidationEventHandler(ecatXmlValidationEventHandler);
            }

            // The empty loop reads node by node and stops at end of file or as soon as the handler
            // has recorded an error, so only errors raised up to that read are seen.
            using (XmlReader  xmlreader = XmlReader.Create(filename, xmlReaderSettings))
            {
              // nor loop through whole file and validate
              do { } while (xmlreader.Read() && noErrorFound);
            }

            if (this.noErrorFound)
            {
              VELRETORMessageBox.Show(null, "No errors were found the selected file is valid!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information, VELRETORMessageBoxDefaultButton.Button1);
            }
            else
            {
              VELRETORMessageBox.Show(null, "Errors were found! First error:\n" + this.strErrmessge, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
            return;
          }
        }
        // Reached when nothing is selected or the file does not exist.
        VELRETORMessageBox.Show(null, "No selected file, file not found or the selected file\ndoes not contain slave devices!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
      }
      catch (Exception ex)
      {
        VELRETORMessageBox.Show(null, "Exception occured:\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
      }
    }

    /// <summary>
    /// Ignores warnings and records errors by storing the message and clearing noErrorFound; a
    /// later error raised during the same read overwrites the stored message.
    /// </summary>
    private void ecatXmlValidationEventHandler(object sender, ValidationEventArgs e)
    {
      // Miss validation warnings
      if (e.Severity != XmlSeverityType.Warning)
      {
        if (e.Severity == XmlSeverityType.Error)
        {
          this.strErrmessge = e.Message;
          this.noErrorFound = false;
        }
      }
    }

    /// <summary>
    /// Checks the selected file by first parsing it into vendors and slaves, then reading it with
    /// EcatXMLReader under always or never validation, chosen by the checkbox. When the dictionary
    /// box is checked, it also builds CoE parameters for every slave that supports CoE and has
    /// dictionary objects.
    /// </summary>
    private void CheckXmlFile_OBSOLETE()
    {
      try
      {
        if (listBox_XmlDirectory.SelectedItem != null)
        {
          string   filename = Config.PathECATXml + @"\" + ((string)(listBox_XmlDirectory.SelectedItem)).Substring(6);

          if (File.Exists(filename))
          {
            List<Vendor>    ecatVendorList     = new List<Vendor>();
            List<Slave>     ecatSlaveList      = new List<Slave>();
            List<EcatGroup> ecatGroupList      = new List<EcatGroup>();

            FileInfo[]      xmlFilesInfoList = new FileInfo[0];

            xmlFilesInfoList    = new FileInfo[1];
            xmlFilesInfoList[0] = new FileInfo(filename);
          
            if ((errString = DeviceXMLLister.EcatDeviceLister(xmlFilesInfoList, ref ecatVendorList, ref ecatGroupList, ref ecatSlaveList)) != "")
            {
              VELRETORMessageBox.Show(null, errString, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
              return;
            }

            // Files that yield no slaves fall through to the shared message at the end.
            if (ecatSlaveList != null && ecatSlaveList.Count > 0)
            {
              bool xmlReadError = false;

              ImageList imageList = null;
              
              // test xmlread
              EcatXMLReader ecatXmlReader = new EcatXMLReader(xmlFilesInfoList, ref imageList);
              ecatXmlReader.XmlValidation = checkBox_CheckWithValidation.Checked ? ValidationMode.AlwaysValidate : ValidationMode.NeverValidate;
              
              if (checkBox_CheckXmlDictionary.Checked)
              {
                ecatXmlReader.readDictionary = true;
              }

              // xmlReadError is passed by reference so the reader can report its own failures
              // alongside the later dictionary step.
              ecatXmlReader.xmlRead(ecatVendorList, ecatSlaveList, ref xmlReadError, this.parentForm);
            
              if (checkBox_CheckXmlDictionary.Checked)
              {
                foreach (Slave ecatSlave in ecatSlaveList)
                {
                  string        strErr;
                  // Only slaves whose mailbox protocols include CoE get a new MailCoE. The first
                  // slave whose dictionary fails to convert shows its name and error, marks the
                  // read as failed and ends the loop.
                  if ((ecatSlave.xmlMbxProtocols & MailProt.COE) == MailProt.COE)
                  {
                    // first make a CoE
                    ecatSlave.mailCoE = new MailCoE(0, ecatSlave);
                    if (ecatSlave.profiles != null && ecatSlave.profiles.Count > 0 && 
                        ecatSlave.profiles[0].Dictionary != null && ecatSlave.profiles[0].Dictionary.Objects != null &&
                        ecatSlave.profiles[0].Dictionary.Objects.Length > 0)
                    {
                      if (MailCoE.BuildCoEParamsFromDictionary(ecatSlave, out strErr) == false)
                      {
                        VELRETORMessageBox.Show(null, ecatSlave.name + "\n" + ZentaDex_Resource.PAR_ERR_OBJDICTERROR + "\n" + strErr, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        xmlReadError = true;
                        break;
                      }
                    }
                  }
                }
              }

              if (xmlReadError == false)
              {
                VELRETORMessageBox.Show(null, "No errors were found!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information, VELRETORMessageBoxDefaultButton.Button1);
              }
              else
              {
                VELRETORMessageBox.Show(null, "Errors were found!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
              }
              return;
            }
          }
        }
        VELRETORMessageBox.Show(null, "No selected file, file not found or the selected file\ndoes not contain slave devices!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
      }
      catch (Exception ex)
      {
        VELRETORMessageBox.Show(null, "Exception occured:\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
      }
    }

    private void velretorButton_ShowAllDevices_Click(object sender, EventArgs e)
    {
      try
      {
        // The tree's visibility decides the direction: hidden means switch to the all-devices
        // tree, visible means return to the directory list.
        if (treeView_XmlDevices.Visible == false)
        {
          if (fillDeviceTreeView(true))
          {
            // While the tree is shown, every other button is disabled, so no action relies on a
            // list selection; only this button stays enabled to switch back.
            velretorButton_ShowDeviceFiles.Enabled       = false;
            velretorButton_Import.Enabled               = false;
            velretorButton_Rename.Enabled                = false;
            velretorButton_OpenFile.Enabled              = false;
            velretorButton_CheckXmlFile.Enabled          = false;            
            velretorButton_OpenXmlDirectory.Enabled      = false;
            velretorButton_ShowDevicesFromFile.Enabled    = false;

            velretorButton_ShowAllDevices.ButtonState   = VELRETORButton.tButtonState.Pushed;
            listBox_XmlDirectory.Visible             = false;
            treeView_XmlDevices.Visible              = true;
          }
          else
          {
            // On failure the list stays visible and any old tree nodes are dropped.
            this.treeView_XmlDevices.Nodes.Clear();
          }
        }
        else
        {
          // Returning refills the list from disk, so changes made in the meantime are picked up.
          // If that fails, the list is emptied and the tree stays shown with the buttons still
          // disabled.
          if (fillFileList(this.checkBox_ShowXmlFilesOnly.Checked))
          {
            velretorButton_ShowDeviceFiles.Enabled       = true;
            velretorButton_Import.Enabled               = true;
            velretorButton_Rename.Enabled                = true;
            velretorButton_OpenFile.Enabled              = true;
            velretorButton_CheckXmlFile.Enabled          = true;
            velretorButton_OpenXmlDirectory.Enabled      = true;
            velretorButton_ShowDevicesFromFile.Enabled    = true;

            velretorButton_ShowAllDevices.ButtonState   = VELRETORButton.tButtonState.Released;
            
            listBox_XmlDirectory.Visible             = true;
            treeView_XmlDevices.Visible              = false;
          }
          else
          {
            this.listBox_XmlDirectory.Items.Clear();
          }
        }
      }
      catch { }
    }

    private void velretorButton_ShowDevicesFromFile_Click(object sender, EventArgs e)
    {
      try
      {
        // Same toggle as the all-devices button, except that the tree holds only the selected
        // file's devices and the all-devices button is disabled along with the others.
        if (treeView_XmlDevices.Visible == false)
        {
          if (fillDeviceTreeView(false))
          {
            velretorButton_ShowDeviceFiles.Enabled       = false;
            velretorButton_Import.Enabled               = false;
            velretorButton_Rename.Enabled                = false;
            velretorButton_OpenFile.Enabled              = false;
            velretorButton_CheckXmlFile.Enabled          = false;            
            velretorButton_OpenXmlDirectory.Enabled      = false;
            velretorButton_ShowAllDevices.Enabled         = false;

            velretorButton_ShowDevicesFromFile.ButtonState= VELRETORButton.tButtonState.Pushed;

            listBox_XmlDirectory.Visible             = false;
            treeView_XmlDevices.Visible              = true;
          }
          else
          {
            this.treeView_XmlDevices.Nodes.Clear();
          }
        }
        else
        {
          if (fillFileList(this.checkBox_ShowXmlFilesOnly.Checked))
          {
            velretorButton_ShowDeviceFiles.Enabled       = true;
            velretorButton_Import.Enabled               = true;
            velretorButton_Rename.Enabled                = true;
            velretorButton_OpenFile.Enabled              = true;
            velretorButton_CheckXmlFile.Enabled          = true;
            velretorButton_OpenXmlDirectory.Enabled      = true;
            velretorButton_ShowAllDevices.Enabled         = true;

            velretorButton_ShowDevicesFromFile.ButtonState= VELRETORButton.tButtonState.Released;

            listBox_XmlDirectory.Visible             = true;
            treeView_XmlDevices.Visible              = false;
          }
          else
          {
            this.listBox_XmlDirectory.Items.Clear();
          }
        }
      }
      catch { }
    }

    private void velretorButton_Rename_Click(object sender, EventArgs e)
    {
      try
      {
        if (listBox_XmlDirectory.SelectedItem != null)
        {          
          // The button toggles the panel. The first click copies the selected name, without its
          // six-character tag, into both the text box and renameFile; the second click only hides
          // the panel.
          if (panelRename.Visible == false)
          {
            this.textBox_FileName.Text = this.renameFile = ((string)(listBox_XmlDirectory.SelectedItem)).Substring(6);
            // The position is half the control's size minus half the panel's, offset by this
            // control's Location. At Location (0,0) and size 614x577, the 399x107 panel lands at
            // (307-199, 288-53) = (108, 235).
            panelRename.Location = new Point(this.Location.X + this.Width / 2  - panelRename.Width / 2, this.Location.Y + this.Height / 2  - panelRename.Height / 2);
            panelRename.BringToFront();
            panelRename.Visible = true;
          }
          else
          {
            this.panelRename.Visible = false;
          }
        }
        else
        {
          VELRETORMessageBox.Show(null, "No selected file, or file not found!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
        }
      }
      catch
      {
        this.panelRename.Visible = false;
      }
    }

    private void button_RenameOK_Click(object sender, EventArgs e)
    {
      try
      {
        // The panel is hidden before the move, so it stays closed even if the move throws.
        this.panelRename.Visible = false;
        // Both names are taken relative to the XML directory. File.Move throws if the source is
        // gone or the target already exists, and the catch shows the reason.
        System.IO.File.Move(Config.PathECATXml + @"\" + this.renameFile, Config.PathECATXml + @"\" + this.textBox_FileName.Text);
        // Turned off because the directory listing does not use the wide horizontal scrolling of
        // the device-files view.
        listBox_XmlDirectory.HorizontalScrollbar = false;
        if (fillFileList(this.checkBox_ShowXmlFilesOnly.Checked))
        {
          this.listBox_XmlDirectory.Visible = true;
          treeView_XmlDevices.Visible = false;
        }
        else
        {
          this.listBox_XmlDirectory.Items.Clear();
        }

        // With the XML-only filter on, a file renamed to another extension (e.g. x_ml, as the
        // panel suggests) is no longer listed, hence the warning.
        if (this.checkBox_ShowXmlFilesOnly.Checked)
        {
          VELRETORMessageBox.Show(null, "If XML extension has been changed the file will disappear from the XML file list!\nSwitch off the \"Show XML files only\" option to show it again.", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
        }
      }
      catch(Exception ex)
      {
        VELRETORMessageBox.Show(null, "Error occured!\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
      }
    }

    private void button_RenameClose_Click(object sender, EventArgs e)
    {
      this.panelRename.Visible = false;
    }

    private void velretorButton_ShowDeviceFiles_Click(object sender, EventArgs e)
    {
      try
      {
        // activeShowDeviceFiles drives the toggle; with no slave list from Init, the first click
        // does nothing.
        if (this.activeShowDeviceFiles == false)
        {
          if (this.actualSlaveList != null)
          {
            this.activeShowDeviceFiles = true;
            // All buttons are disabled, then only this toggle and the open button are re-enabled,
            // since opening a slave's file is the one action this view supports.
            ButtonsEnable(false);
            velretorButton_ShowDeviceFiles.Enabled       = true;
            velretorButton_ShowDeviceFiles.ButtonState = VELRETORButton.tButtonState.Pushed;
            velretorButton_OpenFile.Enabled              = true;

            listBox_XmlDirectory.HorizontalScrollbar = true;

            // The first pass finds the longest device type and file name among slaves with an
            // xmlEsiFile, so the second pass can pad both to a fixed width; the Courier New list
            // font keeps the columns aligned.
            int lenFilename = 0;
            int lenDeviceType = 0;
            foreach(Slave ecatSlave in this.actualSlaveList)
            {
              if (ecatSlave.xmlEsiFile != null)
              {
                if (Path.GetFileName(ecatSlave.xmlEsiFile).Length > lenFilename)
                {
                  lenFilename = Path.GetFileName(ecatSlave.xmlEsiFile).Length;
                }
                if (ecatSlave.xmlDeviceType.Length > lenDeviceType)
                {
                  lenDeviceType = ecatSlave.xmlDeviceType.Length;
                }
              }
            }

            int count = 1;

            listBox_XmlDirectory.Items.Clear();
            foreach(Slave ecatSlave in this.actualSlaveList)
            {
              if (ecatSlave.xmlEsiFile != null)
              {
                // Example: with count 1, type "EK1100" padded to 6 and file "a.xml" padded to 5,
                // the line reads "(01) EK1100  a.xml (Line: 12, Column:3, FileVersion: N / A)"
                // when the version is null or empty.
                listBox_XmlDirectory.Items.Add("(" + count++.ToString("D2") + ") " + ecatSlave.xmlDeviceType.PadRight(lenDeviceType) + "  " + Path.GetFileName(ecatSlave.xmlEsiFile).PadRight(lenFilename) + " (Line: " + ecatSlave.xmlEsiLine + ", Column:" + ecatSlave.xmlEsiColumn + ", FileVersion: " + ((ecatSlave.xmlEsiVersion == null || ecatSlave.xmlEsiVersion == "") ? "N / A" : ecatSlave.xmlEsiVersion) + ")");
              }
            }
          }
        }
        else
        {
          // Leaving the view reloads the directory listing and re-enables every button.
          this.activeShowDeviceFiles = false;
          listBox_XmlDirectory.HorizontalScrollbar = false;
          if (fillFileList(this.checkBox_ShowXmlFilesOnly.Checked))
          {
            ButtonsEnable(true);
            velretorButton_ShowDeviceFiles.ButtonState = VELRETORButton.tButtonState.Released;
            this.listBox_XmlDirectory.Visible = true;
            treeView_XmlDevices.Visible = false;
          }
          else
          {
            this.listBox_XmlDirectory.Items.Clear();
          }
        }
      }
      catch
      {
        // On any exception the view is left in the pushed state, with an empty list and all
        // buttons enabled.
        this.activeShowDeviceFiles = true;
        velretorButton_ShowDeviceFiles.ButtonState = VELRETORButton.tButtonState.Pushed;
        listBox_XmlDirectory.Items.Clear();
        listBox_XmlDirectory.HorizontalScrollbar = false;
        ButtonsEnable(true);
      }
    }

    private void listBox_XmlDirectory_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    private void velretorButton_OpenXmlDirectory_Click(object sender, EventArgs e)
    {
      try
      {
        // Starts Explorer with the XML directory as its argument; a start failure is shown with
        // the exception message.
        var psi          = new System.Diagnostics.ProcessStartInfo
        {
          FileName = "explorer.exe",
          Arguments = Config.PathECATXml
        };
        System.Diagnostics.Process.Start(psi);
      }
      catch (Exception ex2)
      {
        VELRETORMessageBox.Show(ex2.Message);
      }
    }

    private void checkBox_ShowXmlFilesOnly_CheckedChanged(object sender, EventArgs e)
    {
      // Also called directly by Init with null arguments. Only the checkbox state decides the
      // filter, and the result of fillFileList is ignored here.
      fillFileList(this.checkBox_ShowXmlFilesOnly.Checked);
    }

    private void velretorButton_Open_Click(object sender, EventArgs e)
    {
      string filename = "";
      int line        = 0;
      try
      {
        if (listBox_XmlDirectory.SelectedItem != null)
        {
          // In device-files mode, the selected row number indexes actualSlaveList to get that
          // slave's file and line. Otherwise the name comes from the list entry after its
          // six-character tag, and the line is 0.
          if (this.activeShowDeviceFiles)
          {
            filename        = Config.PathECATXml + @"\" + actualSlaveList[listBox_XmlDirectory.SelectedIndex].xmlEsiFile;
            line            = actualSlaveList[listBox_XmlDirectory.SelectedIndex].xmlEsiLine;
          }
          else
          {
            filename        = Config.PathECATXml + @"\" + ((string)(listBox_XmlDirectory.SelectedItem)).Substring(6);
            line            = 0;
          }

          if (System.IO.File.Exists(filename))
          {
            // if notepad++ installed
            if (System.IO.File.Exists(@"c:\Program Files (x86)\Notepad++\notepad++.exe"))
            {
              // call "c:\Program Files (x86)\Notepad++\notepad++.exe" "C:\_MOTION_DATA\ECAT\XML\TwinCAT\Beckhoff_EL72xx.xml" -nline
              var psi          = new System.Diagnostics.ProcessStartInfo();
              psi.FileName = @"c:\Program Files (x86)\Notepad++\notepad++.exe";              
              // The editor at the fixed path gets the quoted file followed by -n and the line,
              // e.g. "\"C:\x\a.xml\" -n42", so it opens at that line; plain Notepad gets only the
              // quoted file and no line.
              psi.Arguments    = "\"" + filename + "\"" + " -n" + line;
              System.Diagnostics.Process.Start(psi);
            }
            else
            {
              // call "notepad.exe <file>
              var psi          = new System.Diagnostics.ProcessStartInfo();
              psi.FileName = @"notepad.exe";              
              psi.Arguments    = "\"" + filename + "\"";
              System.Diagnostics.Process.Start(psi);
            }
            
            return;
          }
        }

        // Reached when nothing is selected or the file does not exist.
        VELRETORMessageBox.Show(null, "No selected file or device, or file not found!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
      }
      catch (Exception ex)
      {
        VELRETORMessageBox.Show(null, "Error occured!\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
      }
    }

    private void checkBox_UseExternalXsd_CheckedChanged(object sender, EventArgs e)
    {
      // Only user changes update the global external-XSD setting; changes made during construction
      // are skipped through fromInit.
      if (this.fromInit == false)
      {
        JALDERIO.EtherCat.validationExternalXsd = this.checkBox_UseExternalXsd.Checked;
      }
    }

    private void checkBox_ReadXmlDiagnostic_CheckedChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// All three radios share this handler, and a switch fires it for both the radio being
    /// unchecked and the one being checked. Since it reads which radio is checked, both calls store
    /// the same mode.
    /// </summary>
    private void radioButton_ValidationCheckedChanged(object sender, EventArgs e)
    {
      if (this.fromInit == false)
      {
        if (radioButton_NecessaryValidation.Checked)
        {
          JALDERIO.EtherCat.CurrentValdationMode = AlnoTo.ValidationMode.NecessaryValidation;
        }
        if (radioButton_AlwaysValidate.Checked)
        {
          JALDERIO.EtherCat.CurrentValdationMode = AlnoTo.ValidationMode.AlwaysValidate;
        }
        if (radioButton_NeverValidate.Checked)
        {
          JALDERIO.EtherCat.CurrentValdationMode = AlnoTo.ValidationMode.NeverValidate;
        }
      }
    }

    /// <summary>
    /// Reports this view's checkbox state, not the static EtherCat setting directly.
    /// </summary>
    public bool XsdExternalsource
    {
      get
      {
        return this.checkBox_UseExternalXsd.Checked;
      }
    }

    /// <summary>
    /// Uses the same .xml filter as fillFileList but has no catch, so a missing or unreadable
    /// directory throws to the caller.
    /// </summary>
    public static List<FileInfo> GetXmlFileList()
    {
      List<FileInfo> xmlFiles = new List<FileInfo>();
      DirectoryInfo ecatXmlDirInfo = new DirectoryInfo(Config.PathECATXml);
      foreach (FileInfo xmlFileInfo in ecatXmlDirInfo.GetFiles("*.xml"))
      {
        if (xmlFileInfo.Name.ToUpper().EndsWith(".XML"))
        {
          xmlFiles.Add(xmlFileInfo);
        }
      }

      return xmlFiles;
    }

    /// <summary>
    /// Walks the top-level controls and one level of their children, which reaches the buttons
    /// inside the group boxes. Plain Buttons, such as those in the rename panel, are not touched,
    /// and exceptions are swallowed.
    /// </summary>
    private void ButtonsEnable(bool iEnabled)
    {
      try
      {
        foreach (Control control in this.Controls)
        {
          if (control is VELRETORButton)
          {
            ((VELRETORButton)(control)).Enabled = iEnabled;
          }
          foreach (Control childControl in control.Controls)
          {
            if (childControl is VELRETORButton)
            {
              ((VELRETORButton)(childControl)).Enabled = iEnabled;
            }
          }
        }
      }
      catch {}
    }
  }
}
