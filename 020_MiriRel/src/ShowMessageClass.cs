/*
 * Shows a blocking message box for one channel on a worker thread and writes the user's choice
 * into an indexed slot through Direct.Common.Messages. The constructor stores the channel, text,
 * caption and buttons, and SetThread records the thread that runs DoWork. Setting WorkBreak to
 * true clears the slot, closes the box and pauses briefly. DoWork clears the channel's index in
 * CMessages when it finishes. fRun and fBreak are volatile because they are read and written from
 * different threads.
 */
using System;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;
using Direct = AlnoTo.Direct;
using static TelmeDor.Config;
using static MiriRel.CMessages;
using System.Threading;

namespace MiriRel
{
    /// <summary>
    /// Válasz üzenet kijelzés
    /// </summary>
    public class ShowMessageClass
    {
        /// <summary>
        /// Set from another thread through WorkBreak; DoWork checks it before showing the box and
        /// again before storing the result, so a break skips both.
        /// </summary>
        volatile bool fBreak;
        volatile bool fRun;

        public bool WorkBreak
        {
            set
            {
                fBreak = value;
                try
                {
                    // Acts only when a break is requested and a thread was registered through
                    // SetThread; setting the property to false just records the flag.
                    if (fBreak && threadCall != null)
                    {
                        Direct.Common.Messages.SetNCMsgboxValue((short)(chInd - 1), 0, 0); // törlés
                        VELRETORMessageBox.Close(chInd);
                        Application.DoEvents();// formok bezárása
                        // Short pause so the worker can finish before IsAlive is checked; a thread
                        // that is still alive is only logged, not stopped.
                        Thread.Sleep(30);
                        if (threadCall != null)
                        {
                            if (threadCall.IsAlive)
                            {
                                Debug.Write("VELRETORMessageBox.szál nem állt le " + DateTime.Now.ToString(" mm.fffff"));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debug.Write("Thead MSGbox WorkBreak Err:" + ex.Message);
                }
            }
        }


        public bool WorkRun
        {
            get { return fRun; }
        }


        /// <summary>
        /// Válasz üzenet kijelzés
        /// Message with return value
        /// </summary>
        /// <param name="message">message text</param>
        /// <param name="caption">Caption of message balloon</param>
        /// <param name="buttons">Button type</param>
        public ShowMessageClass(int ich, string message, string caption, VELRETORMessageBoxButtons buttons)
        {
            chInd = ich;
            strMessage = message;
            strCaption = caption;
            btnButtons = buttons;
        }

        int chInd = 0;
        VELRETORMessageBoxButtons btnButtons;
        string strMessage = "";
        string strCaption = "Caption";
        Thread threadCall = null;

        /// <summary>
        /// Add track program thread
        /// </summary>
        /// <param name="thread">Thread to control</param>
        public void SetThread(Thread thread)
        {
            threadCall = thread;
        }


        public void DoWork()
        {
            try
            {
                fRun = true;
                // The slot index is zero-based, so channel 1 writes slot 0.
                short sd = (short)(chInd - 1);
                // If the box is skipped, this Abort default would reach the switch's default case
                // and write 0.
                VELRETORDialogResult retvalue = VELRETORDialogResult.Abort;
                if (!fBreak)
                    retvalue = VELRETORMessageBox.Show(null, chInd, strMessage, caption: strCaption, btnButtons);
                // Runs whether or not the box was shown.
                CMessages.ClearMsgboxInd(chInd);
                if (!fBreak)
                    switch (retvalue)
                    {
                        // Choice codes are OK 1, Yes 2 and No 3; any other result writes 0, the
                        // same value WorkBreak writes when it clears the slot.
                        case VELRETORDialogResult.OK: Direct.Common.Messages.SetNCMsgboxValue(sd, 0, 1); break;
                        case VELRETORDialogResult.Yes: Direct.Common.Messages.SetNCMsgboxValue(sd, 0, 2); break; ;
                        case VELRETORDialogResult.No: Direct.Common.Messages.SetNCMsgboxValue(sd, 0, 3); break; ;
                        default: Direct.Common.Messages.SetNCMsgboxValue(sd, 0, 0); break; ;
                    }
                strCaption = null;
                strMessage = null;
            }
            catch (Exception e)
            {
                fRun = false;
                threadCall = null;
                string st = e.Message;
                try
                {
                    CMessages.ClearMsgboxInd(chInd);
                }
                catch
                {
                    Debug.Write("Thead MSGboxErrCatch ");
                }

            }
            // Reached after both the normal path and the caught-exception path, so WorkRun reads
            // false once DoWork returns.
            fRun = false;
            threadCall = null;
        }
    }
}
