/*
 * Handles the offset form's submenu commands and its disposal. Three commands select a fixed work
 * offset number, store it in the slot for the current tool or work state, and return the softkeys
 * to the value menu. Other commands toggle measuring flags, choose the font, or set the reference
 * axis from the menu items built in RtInterface_EventRTInit. Font and reference-axis changes end
 * with MoveControls so the layout is redone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Screen = System.Windows.Forms.Screen;
using GalveNia;
using TelmeDor;
using AlnoTo;
using CalraDor;
using MiriRel;
using AlnoTo.Parameters;

namespace CynoNex
{
    public partial class FWoff : TouchForm
    {

        private void misubwoffkrd55_Command()
        {
            // The command only acts while bEnWorkNr is set, and otherwise does nothing.
            if (bEnWorkNr)
            {
                // The number goes to workoffsetnumberWP in work state and to workoffsetnumberT in
                // tool state, so each state keeps its own selection.
                workoffsetnumber = 1;
                if (bStateWork)
                    workoffsetnumberWP = workoffsetnumber;
                else
                    workoffsetnumberT = workoffsetnumber;
                SetListOfWork(bStateWork);
                LWorkoffsetTb.Text = misubwoffkrd55.Text;
                // textBoxNr is hidden only when it sits right of LWorkoffsetTb at locWorkNr,
                // vertically centred on the label. If it is placed elsewhere it stays visible.
                if (textBoxNr.Visible == true && textBoxNr.Left == locWorkNr.X + LWorkoffsetTb.Width && textBoxNr.Top == locWorkNr.Y + (LWorkoffsetTb.Height - textBoxNr.Height) / 2)
                {
                    textBoxNr.Visible = false;
                }
                // The label gets RWorkoffsetTb's size back, then the work-coordinate menu is
                // closed and the value menu made active.
                LWorkoffsetTb.Size = RWorkoffsetTb.Size;
                SetMenuWorkCoords(false);
                skeyAllMenu.ActiveMenu = skeyAllMenu.MenuValue;
            }
        }

        private void misubwoffkrd54_Command()
        {
            if (bEnWorkNr)
            {
                // These are the same steps as misubwoffkrd55_Command, with number 0.
                workoffsetnumber = 0;
                if (bStateWork)
                    workoffsetnumberWP = workoffsetnumber;
                else
                    workoffsetnumberT = workoffsetnumber;
                SetListOfWork(bStateWork);
                LWorkoffsetTb.Text = misubwoffkrd54.Text;
                if (textBoxNr.Visible == true && textBoxNr.Left == locWorkNr.X + LWorkoffsetTb.Width && textBoxNr.Top == locWorkNr.Y + (LWorkoffsetTb.Height - textBoxNr.Height) / 2)
                {
                    textBoxNr.Visible = false;
                }
                LWorkoffsetTb.Size = RWorkoffsetTb.Size;
                SetMenuWorkCoords(false);
                skeyAllMenu.ActiveMenu = skeyAllMenu.MenuValue;
            }
        }

        private void misubwoffkrd53_Command()
        {
            if (bEnWorkNr)
            {
                // These are the same steps as misubwoffkrd55_Command, with number -2.
                workoffsetnumber = -2;
                if (bStateWork)
                    workoffsetnumberWP = workoffsetnumber;
                else
                    workoffsetnumberT = workoffsetnumber;
                SetListOfWork(bStateWork);
                LWorkoffsetTb.Text = misubwoffkrd53.Text;
                if (textBoxNr.Visible == true && textBoxNr.Left == locWorkNr.X + LWorkoffsetTb.Width && textBoxNr.Top == locWorkNr.Y + (LWorkoffsetTb.Height - textBoxNr.Height) / 2)
                {
                    textBoxNr.Visible = false;
                }
                LWorkoffsetTb.Size = RWorkoffsetTb.Size;
                SetMenuWorkCoords(false);
                skeyAllMenu.ActiveMenu = skeyAllMenu.MenuValue;
            }
        }

        private void miwoffmes8_Command()
        {
            ClearListOfWork();
        }

        private void misubwoff5_Command()
        {
            // This is a static field, so the setting is shared by every FWoff instance.
            FWoff.NoChangeTWpNr = misubwoff5.Checked;
        }


        private void miwoffmes5_Command()
        {
            // The flag is inverted: NeedMachPos is true while the item is unchecked.
            NeedMachPos = !miwoffmes5.Checked;
        }

        private void miwoffmes6_Command()
        {
            NeedCommonAngle = miwoffmes6.Checked;
        }

        private void miwoffmes7_Command()
        {
            // The flag is inverted like miwoffmes5: oldG7_1Call is true while the item is
            // unchecked.
            oldG7_1Call = !miwoffmes7.Checked;
        }
        

        private void Mi_EventUp(object sender, EventArgs e)
        {
            
            // Items with empty text or a negative ItemIndex are ignored. ItemIndex is the local
            // axis index set when the menu was built.
            if (((MenuItem)sender).Text != "" && ((VelretorMenuItem)sender).ItemIndex > -1)
            {
                int kod = ((VelretorMenuItem)sender).ItemIndex;
                // Mill shows the chosen axis name in LRefaxisTb, Lathe clears it, and other form
                // types leave it as is. RefAxis is set in every case.
                switch (formTypeActive)
                {
                    case Params.FormTypeEnum.Mill:
                        LRefaxisTb.Text = ((MenuItem)sender).Text;
                        break;
                    case Params.FormTypeEnum.Lathe:
                        LRefaxisTb.Text = "";
                        break;
                    default:
                        break;
                }
                RefAxis = kod;
                MoveControls();
             }
        }

        private void misubwoffsettah_Command()
        {
            // The three font items behave as a radio group: the chosen item is checked and the
            // other two are cleared.
            FontType = "Tahoma";
            misubwoffsettah.Checked = true;
            misubwoffsetari.Checked = false;
            misubwoffsetmon.Checked = false;
            // Softkey texts are refreshed only when a softkey form exists and this form is active.
            // The layout is redone either way.
            if ((softkeyForm != null) && Activ)
            {
                softkeyForm.softkey.ChangeText();
            }
            MoveControls();
        }

        private void misubwoffsetmon_Command()
        {
            FontType = "Courier New";
            misubwoffsetmon.Checked = true;
            misubwoffsetari.Checked = false;
            misubwoffsettah.Checked = false;
            if ((softkeyForm != null) && Activ)
            {
                softkeyForm.softkey.ChangeText();
            }
            MoveControls();
        }

        private void misubwoffsetari_Command()
        {
            FontType = "Arial";
            misubwoffsetari.Checked = true;
            misubwoffsetmon.Checked = false;
            misubwoffsettah.Checked = false;
            if ((softkeyForm != null) && Activ)
            {
                softkeyForm.softkey.ChangeText();
            }
            MoveControls();
        }

        private void misubwoffsetslt_Command()
        {
            
        }

        private void misubwoffsetblt_Command()
        {
           
        }

        private void misubwoffsetmlt_Command()
        {
            
        }

       

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
                // Designer components are released only on an explicit Dispose, not during
                // finalization, while base.Dispose runs in both cases.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
        }

       
    }
}
