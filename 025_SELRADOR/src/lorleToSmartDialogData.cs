/*
 * Drives the file actions of the lorleTo dialog on top of one lorleToMainData instance: open, new,
 * save, import, export and DXF layer settings. Open and import set Handled through
 * EnablemyVELRETOR(false) while mainData.OpenFile runs, and clear it afterwards. The outcome flags
 * from OpenFile go to SetOpenedFileName, which decides whether SetFileName stores the name and
 * raises NewmyVELRETOROpenedEventValue. Open requests raised by mainData come back through the
 * handler the constructor subscribes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using TelmeDor;

namespace SELRADOR
{
    namespace MainCtrls
    {
        /// <summary>
        /// Dialog-side wrapper around lorleToMainData. Handled works as a busy flag: open, new,
        /// save, import and export return at once while it is true.
        /// </summary>
        public class lorleToSmartDialogData
        {
            #region Data
            /// <summary>
            /// Caption for the message box raised when SaveFile fails.
            /// </summary>
            string name = "lorleToSmartDialog";
            public bool lorleToOnLoaded { get;  set; }
            public bool Handled { get { return mainData.Handled; } set { mainData.Handled = value; } }
            #endregion

            #region Data
            /// <summary>
            /// Backing delegate for NewmyVELRETOROpenedEventValue; FilenameChangedEventFire skips
            /// the call while it is null.
            /// </summary>
            private lorleToMainData.NewmyNCTFileEvent NewmyVELRETORFileOpenedEvent;
            #endregion


            public lorleToMainData mainData = new lorleToMainData();

            #region public custom constructor
            public lorleToSmartDialogData()
            {
                // Clears the AXS data list in MachinePostProc.MachineData each time an instance is
                // created, before any file is opened here.
                MachinePostProc.MachineData.ClearAXSDatalist();
                // Routes mainData's open requests to OpenThisVELRETORFile. myDispose removes this
                // same handler.
                mainData.OpenNewmyNCTEventValue += new lorleToMainData.NewmyNCTFileEvent(MainData_OpenNewmyNCTEventValue);
            }
            #endregion

            #region public void MainData_OpenNewmyNCTEventValue(object sender, EventArgs e, string iFileName)
            public void MainData_OpenNewmyNCTEventValue(object sender, EventArgs e, string iFileName)
            {
                OpenThisVELRETORFile(iFileName);
            }
            #endregion

            #region public void OpenThisVELRETORFile(string fileName)
            public void OpenThisVELRETORFile(string fileName)
            {
                // An empty name is ignored. Only the ".velretor" extension opens, compared in
                // lower case, so ".VELRETOR" also matches.
                if (fileName.Length > 0)
                {
                    FileInfo fInfo = new FileInfo(fileName);
                    if (fInfo.Extension.ToLower() == ".velretor")
                    {
                        OpenFileDialog(fInfo.FullName);
                    }
                }
            }
            #endregion

            #region public void OpenFileDialog()
            public void OpenFileDialog(string iFileName)
            {
                if (Handled == true)
                    return;

                // The busy flag stays set for the whole open, so another guarded action called
                // meanwhile returns at its guard.
                EnablemyVELRETOR(false);

                string helpFileName = iFileName;
                bool newCalled = false;
                bool cancelledAndNotOpeningNew = false;
                bool errorOccured = false;
                // ImportFile calls the same method with false in this position. OpenFile returns
                // the chosen name and the outcome flags through the ref arguments.
                mainData.OpenFile(ref helpFileName, ref newCalled, true, ref errorOccured, ref cancelledAndNotOpeningNew);

                SetOpenedFileName(helpFileName, newCalled, cancelledAndNotOpeningNew, errorOccured);

                EnablemyVELRETOR(true);
            }
            #endregion

            #region public void SetOpenedFileName(string value, bool isNewFileOpened, bool cancelled, bool errorOccured)
            /// <summary>
            /// An error clears the name, whatever value holds. A completed open of a new file
            /// stores value. A cancel, or an open that reports no new file, leaves the current name
            /// alone.
            /// </summary>
            public void SetOpenedFileName(string value, bool isNewFileOpened, bool cancelled, bool errorOccured)
            {
                if (errorOccured == true)
                {
                    SetFileName("");
                    return;
                }

                if (cancelled == false)
                {
                    if (isNewFileOpened == true)
                    {

                        SetFileName(value);
                    }
                }
            }
            #endregion

            #region public void SetFileName(string value)
            /// <summary>
            /// Updates mainData first and then raises the event with the same name, so listeners
            /// are told only after the name is stored.
            /// </summary>
            public void SetFileName(string value)
            {
                mainData.SetEditedFile(value);
                FilenameChangedEventFire(this, new EventArgs(), value);
            }
            #endregion

            #region private void FilenameChangedEventFire
            private void FilenameChangedEventFire(object sender, EventArgs e, string iHelpText)
            {
                if (NewmyVELRETORFileOpenedEvent != null)
                {
                    NewmyVELRETORFileOpenedEvent(sender, e, iHelpText);
                }
            }
            #endregion

            #region public event NewmyVELRETOROpenedEventValue
            public event lorleToMainData.NewmyNCTFileEvent NewmyVELRETOROpenedEventValue
            {
                add
                {                                                 
                    NewmyVELRETORFileOpenedEvent += value;
                }
                remove
                {
                   
                    NewmyVELRETORFileOpenedEvent -= value;
                }
            }
            #endregion

            #region Enable/disable lorleTo

            #region public void EnablemyVELRETOR(bool enablemyVELRETOR)
            public void EnablemyVELRETOR(bool enablemyVELRETOR)
            {
                // Inverted: enabling clears the busy flag and disabling sets it.
                Handled = !enablemyVELRETOR;
            }
            #endregion

            #endregion

            #region setters

            #region public void SetCurrentPos(int caretPos)
            public void SetCurrentPos(int caretPos)
            {
                mainData.SetCurrentPos(caretPos);
            }
            #endregion
                        
            #endregion

            #region private void myDispose()
            private void myDispose()
            {
                // A new delegate over the same instance method is equal to the one added in the
                // constructor, so this removes that subscription.
                mainData.OpenNewmyNCTEventValue -= new lorleToMainData.NewmyNCTFileEvent(MainData_OpenNewmyNCTEventValue);
            }
            #endregion

            #region public void NewFile()
            public void NewFile(ref bool newFileEnabled)
            {
                if (Handled == true)
                    return;

                // newFileEnabled is filled by mainData and is left unchanged when the guard
                // returns early.
                mainData.NewFile(ref newFileEnabled);
            }
            #endregion
                        
            #region public void RebuildOPAndClick()
            public void RebuildOPAndClick()
            {
                mainData.RebuildOPAndClick();
            }
            #endregion

            #region public void SaveFile()
            public void SaveFile()
            {
                if (Handled == true)
                    return;

                try
                {
                    // With a current name, the file is saved under it; SetFileName runs first, so
                    // listeners hear the name again before the save.
                    if(mainData.EditedFile != "")
                    {                        
                        SetFileName(mainData.EditedFile);
                        mainData.SaveBtn_Click(this, new EventArgs());
                    }
                    else
                    {
                        string FileName = "";
                        // Without a name, CreateFile(true) supplies one; an empty result means
                        // nothing is saved.
                        FileName = mainData.CreateFile(true);

                        if (FileName != "")
                        {
                            SetFileName(FileName);
                            mainData.boxData.opListData.BNoSaved = true;
                            mainData.SaveBtn_Click(this, new EventArgs());
                        }                                                                           
                    }
                }
                catch (Exception e)
                {
                    // A failed save is logged with the exception text and the file name, then
                    // shown as a save error.
                    VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 901,
                        "lorleTo: " + e.Message + mainData.EditedFile);
                    mainData.ShowMessageBoxEventFire(this, new EventArgs(), name, lorleToLang.Message_FileSaveError + " " + mainData.EditedFile);                    
                }
            }
            #endregion

            #region public void ImportFile()
            
            public void ImportFile()
            {
                if (Handled == true)
                    return;
                string helpFileName = "";
                bool newCalled = false;
                bool cancelledAndNotOpeningNew = false;
                bool errorOccured = false;
                EnablemyVELRETOR(false);
                mainData.OpenFile(ref helpFileName, ref newCalled, false, ref errorOccured, ref cancelledAndNotOpeningNew);
                
                // cancelled is passed as true, so an import never sets a new file name; only an
                // error clears it.
                SetOpenedFileName(helpFileName, newCalled, true, errorOccured);
                EnablemyVELRETOR(true);
            }


            /// <summary>
            /// Returns the name from CreateFile(false), or "" while Handled is set; unlike open and
            /// import, it does not set Handled itself.
            /// </summary>
            public string ExPortFile()
            {
                if (Handled == true)
                    return "";
                
                return mainData.CreateFile(false);
            }

            /// <summary>
            /// Reads the layer values for firstTemplate, shows them in a modal form and writes them
            /// back only when the form returns OK; the form is disposed either way.
            /// </summary>
            public void CallLayersSettings(SubOpData.DXFPanelInputListItem.DralariaDXFTemplates.TemplateDXF firstTemplate)
            {
                SubOpData.DXFPanelInputListItem.DXFLayerVals val = new SubOpData.DXFPanelInputListItem.DXFLayerVals(firstTemplate);

                var layers = val.ReadLayersValsFromFile();
                Forms.DXFLayerForm iForm = new Forms.DXFLayerForm(layers, null, lorleToLang.SheetsDefaultValues, lorleToLang.Sheets);
                if (iForm.ShowDialog() == DialogResult.OK)
                {
                    List<SELRADOR.SubOpData.DXFPanelInputListItem.DXFLayerProp> itm = iForm.AllItems as List<SELRADOR.SubOpData.DXFPanelInputListItem.DXFLayerProp>;
                    val.WriteLayersValsFromFile(itm);
                }
                iForm.Dispose();
            }

            #endregion           
        }
    }
}
