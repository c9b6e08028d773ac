/*
 * Shows modal VELRETORMessageForm dialogs and tracks their window handles so that another part of
 * the program can close an open dialog by posting WM_CLOSE. The public Show overloads fill in
 * defaults such as the OK button, the exclamation icon, the first button as default, and the
 * owner's bounds or the main screen's client rectangle when there is no owner, then funnel into
 * one private Show. That method turns the owner's position into top-level coordinates, records the
 * dialog's handle in the general slot or a per-channel slot, blocks on ShowDialog, clears the slot
 * and returns the form's result. CheckIsMSGbox and the Close methods read the same slots.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TelmeDor
{
    public class VELRETORMessageBox
    {

        /// <summary>
        /// Handle of the dialog shown without a valid channel index; IntPtr.Zero means none is
        /// open.
        /// </summary>
        static IntPtr mbWnd; //handle of VELRETOR message box

        /// <summary>
        /// One handle slot per channel index, sized Config.NumberOfChannels + 1 when the type is
        /// first used; a slot holds one handle, so a second dialog on the same channel replaces the
        /// first one's handle, and whichever closes first clears it.
        /// </summary>
        private static IntPtr[] mbWndArr;

        //init the static variable of VELRETORMessageBox
        static VELRETORMessageBox()
        {
            mbWnd = IntPtr.Zero;
            
            mbWndArr = new IntPtr[Config.NumberOfChannels + 1];
            for (int iInd = 0; iInd < mbWndArr.Length; iInd++)
            {
                mbWndArr[iInd] = IntPtr.Zero;
            }
        }

        //check is message box currently launched
        public static bool CheckIsMSGbox()
        {
            // True as soon as the general slot or any channel slot holds a handle; false only when
            // every slot is IntPtr.Zero.
            bool checkResult = (mbWnd != IntPtr.Zero);
            if (checkResult == false)
            {
                for (int iInd = 0; iInd < mbWndArr.Length; iInd++)
                {
                    checkResult = (mbWndArr[iInd] != IntPtr.Zero);
                    if (checkResult == true)
                    {
                        break;
                    }
                }
            }
            return checkResult;
        }

        //only shows text with OK button
        public static VELRETORDialogResult Show(string text)
        {
            // -1 selects the general handle slot, and all three custom button texts are passed as
            // null.
            return Show(null, -1, text, null, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation,
                VELRETORMessageBoxDefaultButton.Button1, 
                DisplayScreen.ClientRectangleMain, 
                null, null, null);
        }

        public static VELRETORDialogResult Show(Rectangle ownerRect, string text)
        {
            return Show(null, -1, text, null, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation, 
                VELRETORMessageBoxDefaultButton.Button1, ownerRect, null, null, null);
        }

        /// <summary>
        /// A null owner uses the main screen's client rectangle; otherwise owner.Bounds is passed
        /// and converted to top-level coordinates in the private Show.
        /// </summary>
        public static VELRETORDialogResult Show(Control owner, string text)
        {
            //launch VELRETOR message box
            if (owner == null)
            {
                return Show(null, -1, text, null, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation,
                    VELRETORMessageBoxDefaultButton.Button1, 
                    DisplayScreen.ClientRectangleMain, 
                    null, null, null);
            }
            else
            {
                return Show(owner, -1, text, null, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation,
                    VELRETORMessageBoxDefaultButton.Button1, owner.Bounds, null, null, null);
            }
        }

        public static VELRETORDialogResult Show(Control owner, string text, string caption)
        {
            //launch VELRETOR message box
            if (owner == null)
            {
                return Show(null, -1, text, caption, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation,
                    VELRETORMessageBoxDefaultButton.Button1, 
                    DisplayScreen.ClientRectangleMain, 
                    null, null, null);
            }
            else
            {
                return Show(owner, -1, text, caption, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation, 
                    VELRETORMessageBoxDefaultButton.Button1, owner.Bounds, null, null, null);
            }
        }

        public static VELRETORDialogResult Show(Rectangle ownerRect, string text, string caption,
            VELRETORMessageBoxButtons buttons, VELRETORMessageBoxIcon icon, VELRETORMessageBoxDefaultButton defaultButton)
        {
            return Show(null, -1, text, caption, buttons, icon, defaultButton, ownerRect, null, null, null);
        }

        //with text, caption and buttons and icon
        public static VELRETORDialogResult Show(Control owner, string text, string caption,
            VELRETORMessageBoxButtons buttons, VELRETORMessageBoxIcon icon, VELRETORMessageBoxDefaultButton defaultButton)
        {
            //launch VELRETOR message box
            if (owner == null)
            {
                return Show(null, -1, text, caption,
                    buttons,
                    icon,
                    defaultButton,
                    DisplayScreen.ClientRectangleMain,
                    null, null, null);
            }
            else
            {
                return Show(owner, -1, text, caption,
                    buttons,
                    icon,
                    defaultButton,
                    owner.Bounds,
                    null, null, null);
            }
        }

        public static VELRETORDialogResult Show(Control owner, string text, string caption, VELRETORMessageBoxButtons buttons,
            VELRETORMessageBoxIcon icon, VELRETORMessageBoxDefaultButton defaultButton, 
            string button1Text, string button2Text, string button3Text)
        {
            if (owner == null)
            {
                return Show(null, -1, text, caption, buttons, icon, defaultButton,
                   DisplayScreen.ClientRectangleMain, 
                    button1Text, button2Text, button3Text);
            }
            else
            {
                return Show(owner, -1, text, caption, buttons, icon, defaultButton,
                    owner.Bounds, button1Text, button2Text, button3Text);
            }
        }

        public static VELRETORDialogResult Show(Control owner, string text, string caption, VELRETORMessageBoxButtons buttons, VELRETORMessageBoxIcon icon)
        {
            // Supplies Button1 as the default and goes through the six-argument overload, which
            // does the null-owner check.
            return Show(owner, text, caption, buttons, icon, VELRETORMessageBoxDefaultButton.Button1);
        }

        public static VELRETORDialogResult Show(Control owner, string text, string caption, VELRETORMessageBoxButtons buttons)
        {
            if (owner == null)
            {
                return Show(null, -1, text, caption, buttons, VELRETORMessageBoxIcon.Exclamation,
                    VELRETORMessageBoxDefaultButton.Button1, DisplayScreen.ClientRectangleMain, 
                    null, null, null);
            }
            else
            {
                return Show(owner, -1, text, caption, buttons, VELRETORMessageBoxIcon.Exclamation,
                    VELRETORMessageBoxDefaultButton.Button1, owner.Bounds, null, null, null);
            }
        }

        /// <summary>
        /// The only public overload that takes a channel index; an index at or above the slot count
        /// falls back to the general slot in the private Show.
        /// </summary>
        public static VELRETORDialogResult Show(Control owner, int chInd, string text, string caption, VELRETORMessageBoxButtons buttons)
        {
            if (owner == null)
            {
                return Show(null, chInd, text, caption, buttons, VELRETORMessageBoxIcon.Exclamation,
                    VELRETORMessageBoxDefaultButton.Button1, DisplayScreen.ClientRectangleMain, 
                    null, null, null);
            }
            else
            {
                return Show(owner, chInd, text, caption, buttons, VELRETORMessageBoxIcon.Exclamation,
                    VELRETORMessageBoxDefaultButton.Button1, owner.Bounds, null, null, null);
            }
        }
        
        //bottom-level execution
        private static VELRETORDialogResult Show(Control owner, int arrInd, string text, string caption,
            VELRETORMessageBoxButtons buttons, VELRETORMessageBoxIcon icon, VELRETORMessageBoxDefaultButton defaultButton, 
            Rectangle ownerRect, string strButton1 = null, string strButton2 = null, string strButton3 = null)
        {
            // For a control that is not a VELRETORFormBase, Bounds is relative to its parent, so
            // each ancestor's Left and Top are added up to the top-level control. Example: owner
            // Bounds at (10,5) in a panel at (20,30) on a form at (100,50) gives (30,35) inside
            // the loop and (130,85) after it.
            if (owner != null && owner as VELRETORFormBase == null)
            {
                if (owner != null && owner.Parent != null)
                {
                    Control c = owner.Parent;
                    while (c.Parent != null)
                    {
                        ownerRect.Location = new Point(ownerRect.Left + c.Left, ownerRect.Top + c.Top);

                        c = c.Parent;
                    }
                    ownerRect.Location = new Point(ownerRect.Location.X + c.Left,
                        ownerRect.Location.Y + c.Top);
                }
            }
            else
            {
                if (owner != null && (owner is VELRETORFormBase || owner is Form))
                {
                    // For a minimized form, the main screen rectangle is moved to the main form's
                    // last location, or to (0,0) without a main form, and the owner is dropped, so
                    // the dialog's Owner becomes Config.MainForm below.
                    if (((Form)owner).WindowState == FormWindowState.Minimized)
                    {
                        ownerRect = DisplayScreen.ClientRectangleMain;
                        if (Config.MainForm != null)
                            ownerRect.Location = Config.MainForm.GetLastLocation;
                        else  ownerRect.Location = new Point(0, 0);   
                        owner = null;
                    }
                }
            }

            VELRETORMessageForm msgForm = new VELRETORMessageForm(text, caption, buttons, icon, defaultButton, owner, ownerRect);

            msgForm.SetButtonText(strButton1, strButton2, strButton3);

            try
            {
                // Owner is the owner's top-level form, or Config.MainForm when there is no owner;
                // any exception while setting it is swallowed and the dialog is shown without an
                // owner.
                Control parentControl = null;
                if (owner != null)
                {
                    parentControl = owner.TopLevelControl;
                }
                else
                {
                    parentControl = Config.MainForm;
                }
                if(parentControl != null && parentControl is Form)
                {
                    msgForm.Owner = (Form)parentControl;
                }
            }
            catch {}

            // Indexes at or above the slot count, like negative ones, use the general slot.
            if (arrInd >= mbWndArr.Length)
            {
                // index is out of range
                arrInd = -1;
            }

            // Reading Handle creates the window, so the handle is stored before ShowDialog blocks,
            // which lets Close post to it while the dialog is open.
            if (arrInd < 0)
            {
                mbWnd = msgForm.Handle;
            }
            else
            {
                mbWndArr[arrInd] = msgForm.Handle;
            }
            // Cancel stays the result unless the form supplies one after ShowDialog.
            VELRETORDialogResult result = VELRETORDialogResult.Cancel;
            //show VELRETOR MSg box
            msgForm.ShowDialog();

            // Cleared once ShowDialog returns, however the dialog was closed, so this slot reads
            // as empty again for CheckIsMSGbox and Close.
            if (arrInd < 0)
            {
                mbWnd = IntPtr.Zero;
            }
            else
            {
                mbWndArr[arrInd] = IntPtr.Zero;
            }
            if (msgForm != null)
            {
                result = msgForm.GetDialogResult;
            }
            // The result has already been read before Dispose releases the form.
            msgForm.Dispose();
            return result;
        }

        /// <summary>
        /// Posts WM_CLOSE without waiting and touches only the general slot; returns false when no
        /// general dialog is open, otherwise PostMessage's result.
        /// </summary>
        public static bool Close()
        {
            bool ret = false;
            if (mbWnd != IntPtr.Zero)
            {
                ret = WinCEAPI.PostMessage(mbWnd, 0x0010/*WM_CLOSE*/, IntPtr.Zero, IntPtr.Zero);
            }
            return ret;
        }

        public static bool Close(int chInd)
        {
            bool ret = false;
            // Negative or too-large channel indexes target the general slot, matching how Show
            // stores handles.
            if (chInd >= mbWndArr.Length)
            {
                chInd = -1;
            }
            if (chInd >= 0)
            {
                if (mbWndArr[chInd] != IntPtr.Zero)
                {
                    ret = WinCEAPI.PostMessage(mbWndArr[chInd], 0x0010/*WM_CLOSE*/, IntPtr.Zero, IntPtr.Zero);
                }
            }
            else
            {
                if (mbWnd != IntPtr.Zero)
                {
                    ret = WinCEAPI.PostMessage(mbWnd, 0x0010/*WM_CLOSE*/, IntPtr.Zero, IntPtr.Zero);
                }
            }
            return ret;
        }
    }
}
