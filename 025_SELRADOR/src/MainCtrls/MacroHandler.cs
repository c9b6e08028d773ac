/*
 * Compares the macro files bundled as byte-array resources with the copies installed under the
 * control's system macro folder, and replaces the installed copies on request. The constructor
 * loads the resources that match the machine type into FileNamesList, then picks the resource with
 * the newest date found in its first lines. Only that macro's installed copy is date-checked;
 * every other one is only checked for existence. UpdateMacros asks for confirmation and refuses
 * while any used channel is busy. It then moves each installed file into a dated backup folder,
 * writes the resource text, stamps its date and marks it read-only. Dialogs, messages and the
 * progress bar are raised as events, and a temporary FileHandler's events are forwarded through
 * them.
 */
using TelmeDor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text;


namespace SELRADOR.MainCtrls
{
    public class MacroHandler
    {
        /// <summary>
        /// GetAllFile has to run first, since GetMacroOkdate scans the list it fills.
        /// </summary>
        public MacroHandler()
        {
            this.GetAllFile();
            this.GetMacroOkdate();
        }

        /// <summary>
        /// Appended to every resource key to form the installed file name.
        /// </summary>
        private const String velretorAttrib = ".VELRETOR";
               
        /// <summary>
        /// Name and date of the resource with the newest embedded date; both stay at their defaults
        /// if no resource holds a readable date, and then no macro is version-checked.
        /// </summary>
        string checkedMacroName = "";
        DateTime macroOkDate = DateTime.MinValue;
        String name = "MacroHandler";

        /// <summary>
        /// Keys are resource names with every '_' turned into '\', e.g. "Macro_Sub_X" becomes
        /// "Macro\Sub\X"; values are the raw macro text. SortedList keeps the keys ordered and
        /// throws on a duplicate key.
        /// </summary>
        SortedList<string, byte[]> FileNamesList = new SortedList<string, byte[]>();
        SELRADOR.MachinePostProc.NCCodeRader reader = new SELRADOR.MachinePostProc.NCCodeRader();

        #region "Events"


        public event lorleToMainData.ShowMessageBoxEvent ShowMessageBoxEventValue { add { _ShowMessageBoxEvent += value; } remove { _ShowMessageBoxEvent -= value; } }
        private lorleToMainData.ShowMessageBoxEvent _ShowMessageBoxEvent;

        private void ShowMessageBoxEventFire(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg)
        {
            if (_ShowMessageBoxEvent != null)
            {
                _ShowMessageBoxEvent(sender, e, iSenderName, iMSGBOXmsg);
            }
        }



        public event lorleToMainData.CallWantToSaveEvent CallWantToSaveEventValue { add { _CallWantToSaveEvent += value; } remove { _CallWantToSaveEvent -= value; } }
        private lorleToMainData.CallWantToSaveEvent _CallWantToSaveEvent;

        private void CallWantToSaveEventFire(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, TelmeDor.VELRETORMessageBoxButtons messageBtnType)
        {
            if (_CallWantToSaveEvent != null)
            {
                _CallWantToSaveEvent(this, new EventArgs(), ref digResData, fPath, headermsg, messageBtnType);
            }
        }

        public event lorleToMainData.ProgressBarEvent ProgressBarEventValue { add { _ProgressBarEvent += value; } remove { _ProgressBarEvent -= value; } }
        private lorleToMainData.ProgressBarEvent _ProgressBarEvent;

        private void ProgressBarEventFire(ref lorleToProgressBarData progBarData, bool openOrClose)
        {
            if (_ProgressBarEvent != null)
            {
                _ProgressBarEvent(this, new EventArgs(), ref progBarData, openOrClose);
            }
        }
        #endregion

        #region Macro Version Check

        private void GetMacroOkdate()
        {
            // A later key wins only with a strictly newer date, so a tie keeps the first key in
            // sorted order.
            foreach(string txt in FileNamesList.Keys)
            {
                DateTime myDate = GetThisResourceFileDate(txt);
                if (myDate>macroOkDate)
                {
                    macroOkDate = myDate;
                    checkedMacroName = txt;
                }
            }
           
           
        }

        private void GetAllFile()
        {
            ResourceManager myResourceClass = new System.Resources.ResourceManager(typeof(SELRADOR.ResourceMacro));

            // Milling resources load on non-turn controls and on turn machines with milling. Turn
            // resources load on every turn control, so a turn machine with milling gets both sets,
            // and a key present in both would make Add throw.
            if (!MachinePostProc.MachineData.GetControlisTurn() || MachinePostProc.MachineData.GetTurnMachineWithMillingFunction())
            {
                myResourceClass = new ResourceManager(typeof(SELRADOR.ResourceMacro));
                this.AddResourcesToFileNamesList(myResourceClass);
            }
            if (MachinePostProc.MachineData.GetControlisTurn())
            {
                myResourceClass = new ResourceManager(typeof(SELRADOR.ResourceMacroTurn));
                this.AddResourcesToFileNamesList(myResourceClass);
            }
        }

        private void AddResourcesToFileNamesList(System.Resources.ResourceManager myResourceClass)
        {
            // Enumerate all resources.
            System.Resources.ResourceSet rs = myResourceClass.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture,
                                                                             createIfNotExists: true,
                                                                             tryParents: true);
            // Only byte-array entries are taken; string or other resource values are skipped.
            foreach (System.Collections.DictionaryEntry entry in rs)
            {
                string macroName = entry.Key.ToString();
                object item = entry.Value;
                if (item is byte[])
                {
                    // Underscores encode folder separators in resource names, so an underscore
                    // meant as part of a file name would also become a folder level.
                    macroName = macroName.Replace('_', '\\');
                    FileNamesList.Add(macroName, item as byte[]);
                }
            }
        }


        public bool CheckmyVELRETORMacroFiles(bool showErrorLink)
        {
            string filesNotExist = lorleToLang.Message_MissingMacros + "\r\n";
            bool missingMacroFiles = false;
            bool macroVersionOk = true;
            // Every key is checked for existence, but the loop stops at the first failed version
            // check, and missing files after that point are not recorded.
            for (int i = 0; i <= this.FileNamesList.Count - 1; i++)
            {
                this.CheckMacrosExist(ref missingMacroFiles, ref macroVersionOk, ref filesNotExist, this.FileNamesList.Keys[i], showErrorLink);
                if (!macroVersionOk)
                {break;}
            }
            // True only when no installed file is missing and the newest macro's installed copy is
            // at least as recent as its resource.
            return ((!missingMacroFiles) && (macroVersionOk));
        }

        private void CheckMacrosExist(ref bool missingMacroFiles, ref bool macroVersionOk, ref string filesNotExist, string macroName, bool showErrorLink)
        {
            FileHandler myFile = new FileHandler();
            // The handler is attached for the length of this check and removed at the end; removal
            // with a new delegate works because delegates compare equal by target and method.
            myFile.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(Fh_ShowMessageBoxEventValue);


            // For example, key "Macro\Sub\X" gives fileNameNoAttr "X.VELRETOR" and filepath "Sub".
            // That makes macroLoc SystemMacros + "Channel1\lorleTo\Sub\X.VELRETOR".
            string fileNameNoAttr = myFile.GetFilePathWithoutExtension(macroName) + velretorAttrib;
            string fileName = macroName + velretorAttrib;
            string filepath = myFile.GetFileNameRemoved(fileName);
            // Replace drops every "Macro\" in the path, not only the leading one, so
            // "Macro\A\Macro\B" becomes "A\B".
            if (filepath.StartsWith("Macro\\"))
            {
                filepath = filepath.Replace("Macro\\", "");
            }
            string macroLoc = AlnoTo.Common.Path.SystemMacros + @"Channel1\lorleTo\" + filepath + "\\" + fileNameNoAttr;
            // A missing file only sets the flag and appends its path; macroVersionOk changes only
            // for files that exist.
            if (!System.IO.File.Exists(macroLoc))
            {
                missingMacroFiles = true;
                filesNotExist = filesNotExist + macroLoc + "\r\n";
            }
            else
            {
                macroVersionOk = this.CheckMacroVersion(macroName, macroLoc, showErrorLink);
            }
            myFile.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(Fh_ShowMessageBoxEventValue);
        }

        private void Fh_ShowMessageBoxEventValue(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg)
        {
            ShowMessageBoxEventFire(sender, e, iSenderName, iMSGBOXmsg);
        }

        private bool CheckMacroVersion(string macroName, string filePath, bool showErrorLink)
        {
            bool macroVersionOk = true;
            // Only the macro picked by GetMacroOkdate is compared; every other name returns true.
            if (macroName == checkedMacroName)
            {
                DateTime secondeDate = GetThisMacroFileDate(macroName, filePath);
                // Only calendar dates count: an installed copy dated the same day as the resource
                // or later passes, one a day older fails, and a file with no readable date gives
                // DateTime.MinValue and fails.
                if (macroOkDate.Date <= secondeDate.Date)
                {
                    macroVersionOk = true;
                }
                else
                {
                    macroVersionOk = false;
                }
                if (!macroVersionOk)
                {
                    this.ShowMacroLink(showErrorLink);
                }
            }
            return macroVersionOk;
        }


        private DateTime GetThisResourceFileDate(string macroName)
        {
            byte[] item = this.FileNamesList[macroName];
            // The bytes are decoded with the same encoding FileHandler uses for the installed
            // files, so both sides are parsed alike.
            string resourceText = Config.EncodingDefault.GetString(item);
            List<string> resLines = this.reader.SplitbyChar(resourceText, '\n');
            return GetDateFromThisLines(resLines);
        }

        private DateTime GetDateFromThisLines(List<string> resLines)
        {
            // Only indexes 1 to 4 are scanned, i.e. the second to fifth lines; with three lines
            // just indexes 1 and 2 are looked at, and the first line is never used.
            int numLinesNeeded = 5;
            if (resLines.Count < 5)
            {
                numLinesNeeded = resLines.Count;
            }
            DateTime macroDate = DateTime.MinValue;
            for (int j = 1; j < numLinesNeeded; j++)
            {
                // The first scanned line holding a dot and the text "20" is taken as the date line
                // and returned at once, even if parsing it fails.
                if (resLines[j].Contains('.'))
                {
                    if(resLines[j].Contains("20"))
                    {
                        return this.GetMacroDate(resLines[j], ref macroDate);
                    }                    
                }
            }
            // DateTime.MinValue here means no date line was found.
            return macroDate;
        }

        private DateTime GetThisMacroFileDate(string macroName, string filePath)
        {
            DateTime macroDate = DateTime.MinValue;
            FileHandler myFile = new FileHandler();
            // This class's own fire methods are attached directly, so FileHandler events are
            // raised again as MacroHandler events while the read runs.
            myFile.CallWantToSaveEventValue += new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
            myFile.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);

            // 5 sort elegendő lesz, itt lesz a dátum
            string errorMSG = "";
            // ReadNCCodeFromFile counts empty lines toward the five but drops them from the list,
            // so the list can be shorter than five.
            List<string> resLines = myFile.ReadNCCodeFromFile(filePath, 5, ref errorMSG);
            if (errorMSG != "")
            {
                // A read failure is shown to the user, and the null result leaves the date at
                // DateTime.MinValue.
                this.ShowMessageBoxEventFire(this, new EventArgs(), name, errorMSG);
            }
                      
            if (resLines != null)
            {
                macroDate = GetDateFromThisLines(resLines);
            }



            myFile.CallWantToSaveEventValue -= new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
            myFile.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
            return macroDate;
        }

        private DateTime GetMacroDate(string line, ref DateTime macroDate)
        {
            try
            {
                // The date comes from the text between the first and second colon, so a line with
                // no colon leaves macroDate unchanged.
                string[] macroDateFromLine = line.Split(new char[]
                {
                ':'
                });
                if (macroDateFromLine.Length >= 2)
                {
                    macroDate = this.reader.GetDateFromString(macroDateFromLine[1], '.', 4);
                }
            }
            catch (Exception errorMsg)
            {
                // Parse errors are logged through the message event class and also shown as a
                // message box; the unchanged macroDate is returned.
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo: " + errorMsg.Message);
                this.ShowMessageBoxEventFire(this, new EventArgs(), name, lorleToLang.Message_Error + " " + lorleToLang.Message_MacroCheckingError);
            }
            return macroDate;
        }

        private void ShowMacroLink(bool showErrorLink)
        {
            if (showErrorLink)
            {
                this.ShowMessageBoxEventFire(this, new EventArgs(), name, lorleToLang.Message_MacrosOld + "\r\n");
            }
        }

        #endregion Macro Version Check

        #region Update Macros

        /// <summary>
        /// Update Macros
        /// </summary>
        public void UpdateMacros()
        {
            // myres starts as OK, and the update runs only if it is still OK after the handlers
            // ran; with no subscriber it stays OK and the update goes ahead.
            DialogresultData.VELRETORDialogResultData myres = DialogresultData.VELRETORDialogResultData.OK;
            CallWantToSaveEventFire(this, new EventArgs(), ref myres, lorleToLang.Message_MacroUpdate, "", TelmeDor.VELRETORMessageBoxButtons.YesNo);
            if(myres == DialogresultData.VELRETORDialogResultData.OK)
            {
                bool allowCopy = true;

                for (int i = 0; i < Config.NumberOfChannels; i++)
                {
                    if (AlnoTo.Parameters.Params.ArrayChannelsUsed[i])
                    {
                        // Copying is refused if any used channel reports Start, Stop or INTD equal
                        // to 1; unused channels are not looked at.
                        if ((AlnoTo.Channel.State.ChMemState[i].Start == 1) || (AlnoTo.Channel.State.ChMemState[i].Stop == 1) || (AlnoTo.Channel.State.ChMemState[i].INTD == 1))
                        {
                            allowCopy = false;
                            break;
                        }
                    }
                }

                if (allowCopy)
                {
                    CopyMacrosToSystemMacro();
                }
                else
                {
                    ShowMessageBoxEventFire(this, new EventArgs(), name, lorleToLang.Message_MacroCopyError);
                }
            }
        }

        private void CopyMacrosToSystemMacro()
        {
            string macroDir = AlnoTo.Common.Path.SystemMacros + "Channel1\\";
            // The backup folder is named after today's date, so updates on the same day share one
            // folder and a later backup replaces an earlier file there.
            string oldMacroDir = Config.PathNameSystem + "Backup\\" + DateTime.Now.ToString("yyyy.MM.dd") + "\\SystemMacros\\" + "Channel1\\";

            FileHandler myFile = new FileHandler();
            myFile.CallWantToSaveEventValue += new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
            myFile.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);

            lorleToProgressBarData pb = new lorleToProgressBarData();
            // Show the progress bar
            this.ProgressBarEventFire(ref pb, true);
            pb.SetStep(FileNamesList.Count);
            pb.Show();

            for (int i = 0; i < FileNamesList.Count; i++)
            {
                string fileNameNoAttr = this.FileNamesList.Keys[i] + velretorAttrib;

                string filepath = myFile.GetFileNameRemoved(fileNameNoAttr);
                if (filepath.StartsWith("Macro\\"))
                {
                    filepath = filepath.Replace("Macro\\", "");
                }

                // For the key "Macro\Sub\X" this gives the folder SystemMacros +
                // "Channel1\lorleTo\Sub" and, below, the file name "X.VELRETOR".
                String oldLorleToMacroLoc = macroDir + "lorleTo\\" + filepath;
                string fileNameRemoved = myFile.GetFilePathWithoutExtension(FileNamesList.Keys[i]) + velretorAttrib;

                // The counter is zero-based, so the first caption reads 0/N and the last (N-1)/N,
                // matching the value set at the end of each pass.
                string CaptionBarText = i + @"/" + FileNamesList.Count + @" | " + fileNameRemoved;
                pb.SetCaptionBarText("Backup: " + CaptionBarText);

                //előbb mentsük ki
                myFile.CopyFile(oldLorleToMacroLoc, oldMacroDir, fileNameRemoved);

                // By now the installed file has been moved to the backup folder; an empty resource
                // text skips the rewrite.
                string macroCode = GetMacroCode(FileNamesList.Keys[i]);
                if (macroCode != "")
                {
                    pb.SetCaptionBarText("Copying: " + CaptionBarText);
                    // Because the old file was just moved away, CreateFile normally finds no file
                    // and creates it without asking; it prompts only if a file is still in place.
                    myFile.CreateFile(oldLorleToMacroLoc, fileNameRemoved, true);
                    myFile.WriteNCCodeToFile(oldLorleToMacroLoc + @"\" + fileNameRemoved, macroCode);
                    // The date is read back from the written file, so the file times match the
                    // date inside the macro text. Read-only is set last, after the timestamp, and
                    // CopyFile clears it again on the next update.
                    DateTime dateOfMacro = GetThisMacroFileDate(FileNamesList.Keys[i], oldLorleToMacroLoc + "\\" + fileNameRemoved);
                    myFile.SetFileModificationDate(oldLorleToMacroLoc + "\\" + fileNameRemoved, dateOfMacro);
                    myFile.SetReadOnly(oldLorleToMacroLoc + "\\" + fileNameRemoved);
                }
                pb.SetCurrentValue(i);
            }

            myFile.CallWantToSaveEventValue -= new lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
            myFile.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
            // Close the progress bar
            this.ProgressBarEventFire(ref pb, false);
        }

        /// <summary>
        /// Returns the decoded macro text, or an empty string when the key is unknown.
        /// </summary>
        private string GetMacroCode(string fileNameNoAttr)
        {
            string macroCode = "";

            if (FileNamesList.ContainsKey(fileNameNoAttr))
            {
                byte[] item = this.FileNamesList[fileNameNoAttr];
                macroCode = Config.EncodingDefault.GetString(item);
            }
            return macroCode;
        }

        #endregion

    }
}
