/*
 * Saves global macro variables 500 to 999 for every channel into one binary file per channel, and
 * refuses to save when CUser.CurrentPermis or demo mode is set. Each value is read live from the
 * channel, and the Variable500 tables are used instead when that read does not return 1. A
 * channel's file is written only after its whole buffer is complete, and it is then copied into
 * the variable directory after backing up the copy already there. The constructor flag chooses
 * between a cancellable progress box and progress events.
 */
using System;
using System.Windows.Forms;
using System.IO;
using MiriRel;
using GalveNia;
using TelmeDor;
using AlnoTo;
using Direct = AlnoTo.Direct;
using static TortaTro.TortaTro;

namespace SyroNex
{
    public class CvariableThread
    {
       // switches
        private bool fBreak;
        private bool fRun;
        public NCTSoftKeyForm softkeyForm;
        /// <summary>
        /// True shows a progress box whose cancel can stop the save; false reports progress through
        /// the welcome event, which cannot set stop.
        /// </summary>
        private bool PrivateThread = false;

        public bool WorkBreak {set {fBreak = value;}}
        public bool WorkRun   {get {return fRun;}}

        /// <summary>
        /// Message type for exception reports; the success and abort messages use 0.
        /// </summary>
        int MsgType = 3;

        public CvariableThread(bool PThread)
        {
            PrivateThread = PThread;
        }

        public void Savevariable()
        {
            if (CUser.CurrentPermis || Config.DemoMode)
            {
                VELRETORMessageBox.Show(null, CommonText.TextDemoNoSave);
                return;
            }
            bool  erroret = false;
            VELRETORForm f = null;
            if (PrivateThread == true)
                NCTProgressBarBox.Show(f, FVarCommon_Language.Variables_Save);

            string pathname = Config.PathNameMemConfig;
            Config.DirCreate(pathname);
            double total = 0;
            bool stop = false;
            bool FileExists = false;
            int i2=500;
            for (int ii = 0; ii < Config.NumberOfChannels ; ii++)
            {
                if (stop) break;
                // Per-channel progress for the event, for example channel index 1 of 4 gives 25.
                total = 100.0 * ii / Config.NumberOfChannels;
                BinaryWriter binWriter = null;
                try
                {
                    // Channel numbers start at 1 and are padded to two digits, so index 0 gives
                    // Variable500_01.ini.
                    string newfilename = "Variable500_" + (ii + 1).ToString().PadLeft(2, '0') + ".ini";
                    string oldfilename = "Variable500_" + (ii + 1).ToString().PadLeft(2, '0') + ".old";
                    // Checked before writing so the modified event can tell whether the file
                    // already existed.
                    FileExists = (new FileInfo(pathname + newfilename)).Exists;
                    MemoryStream buffer = new MemoryStream();   // the file is written once the channel is complete
                    binWriter = new BinaryWriter(buffer);
                    if (!PrivateThread)
                        VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Macro,(int) total ,  FVarCommon_Language.Variables_Save  );
                    // Layout: a version marker, then 500 records, each a double value, a null byte
                    // and a comment string.
                    binWriter.Write(CVariable.versionAct);
                    {
                        double value = 0;
                        byte nu = 0; 
                        for (int i = 0; i < 500; i++)
                        {
                            // Maps loop index 0..499 to variable numbers 500..999; the abort
                            // message reports the last number reached.
                            i2 =(int) (i + 500);
                            if (Direct.Channel.MacroVariables.GetMacroGlobalVar(i2, ii, ref value, ref nu) != 1)
                            {
                                value = Variable500.Value[i2, ii];
                                nu = Variable500.Null[i2, ii];
                            }
                            binWriter.Write(value);
                            binWriter.Write(nu);
                            binWriter.Write(Variable500.Comment[i2, ii]);

                            if (PrivateThread)
                            {
                                // Example with 2 channels: i = 249 on ii = 1 gives 100 * 750 /
                                // 1000 = 75.
                                total = 100.0 * ((i + 1 + ii * 500) / (500.0 * Config.NumberOfChannels));
                                if (NCTProgressBarBox.SetValue((int)total))
                                {
                                    stop = true;
                                    break;
                                }
                            }
                        }
                        // Closing flushes the writer before buffer.ToArray() reads the bytes.
                        binWriter.Close();
                        if (!stop)
                        {
                            // A cancelled channel is never written, so its previous file stays
                            // untouched.
                            File.WriteAllBytes(pathname + newfilename, buffer.ToArray());
                            VELRETOREventClass.EventFileModifiedFire(pathname + newfilename,FileExists);
                            Config.DirCreate(Config.PathVarConfig);
                            Config.DirCreate(Config.PathNameMemConfig);

                            try
                            {
                                // The existing copy becomes .old, overwriting any older backup;
                                // failures here are ignored.
                                FileInfo FI = new FileInfo(Config.PathVarConfig + newfilename);
                                if (FI.Exists)
                                    FI.CopyTo(Config.PathVarConfig + oldfilename, true);
                            }
                            catch { }

                            {
                                // Copies the new file into the variable directory; an exception
                                // here goes to the outer catch.
                                FileInfo FI = new FileInfo(Config.PathNameMemConfig + newfilename);
                                if (FI.Exists)
                                    FI.CopyTo(Config.PathVarConfig + newfilename, true);
                            }
                            VELRETOREventClass.EventFileModifiedFire(Config.PathVarConfig + newfilename, false);

                        }
                        else
                        {
                            erroret = true;
                            // Once stop is set, the outer loop breaks before the next channel
                            // starts.
                            CMessages.SetMsgFromCSharp(0, 9, 105, 0, 0, 0, 0, CommonText.TextAborted + " Ch" + (ii + 1) + " #"+i2);
                            if (softkeyForm != null)
                                softkeyForm.Invoke(CVariable.MessageShowFv, FVarCommon_Language.Saving_break + "\r\nCh" + (ii + 1) + " #"+i2);
                            else
                                    MessageBox.Show(FVarCommon_Language.Saving_break);
                        }
                    }
                }
                catch( Exception ex) 
                {
                    string Str;
                    Str = ex.Message;
                    if (ex.InnerException != null) Str += " - " + ex.InnerException.Message;
                    CMessages.SetMsgFromCSharp(MsgType, 9, 106, 0, 0, 0, 0, Str);
                    erroret = true;
                    // After a failure the writer is closed and the loop goes on to the next
                    // channel.
                    if (binWriter != null)
                        try { binWriter.Close(); } catch { }
                }
            }
            // Runs whether the save succeeded, failed or was aborted.
            CVariable.ResetVarSaveEnable();
            // Posts an empty message only when no channel failed or was aborted.
            if (!erroret)
                CMessages.SetMsgFromCSharp(0, 9, 105, 0, 0, 0, 0, "");
        }
    }
}
