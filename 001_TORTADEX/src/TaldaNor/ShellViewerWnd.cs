/*
 * The shell's NC viewer: CalraDor's ViewerWnd with the block search that it leaves to the program: its keys open
 * the seek form (VELRETORSeekForm, one for the viewer, closed with it) on the viewed line, whose Search / Goto, L++
 * and L-- send the viewed program's levels to the kernel's block search of the channel; the search's outcome shows
 * in the shell's message box.
 */
using System.Collections.Generic;
using AlnoTo.Direct.Channel;
using CalraDor;
using TelmeDor;

namespace TaldaNor
{
    public class ShellViewerWnd : ViewerWnd
    {
        public ShellViewerWnd()
        {
            SoftKeyForm.AddSoftKey(mainMenuVELRETOR, "Search", delegate { OpenSeekForm(1); });
            SoftKeyForm.AddSoftKey(mainMenuVELRETOR, "Goto", delegate { OpenSeekForm(0); });
        }

        /// <summary>The seek form of Search / Goto: one for the viewer, closed with it.</summary>
        private VELRETORSeekForm seekForm;
        private int seekType;

        /// <summary>The seek form (1 search, 0 goto) on the viewed line: file, row, repeat count, its first character and length.</summary>
        private void OpenSeekForm(int type)
        {
            if (seekForm != null && !seekForm.DisposedForm)
            {
                if (seekType == type)
                {
                    seekForm.ShowWindow();      // the one that is open
                    return;
                }
                seekForm.Close();       // the other key's form gives way
            }
            if (Comment.Length == 0)
                return;     // no program viewed: nothing to search in
            SetFormProperties(0, Comment);
            SetFormProperties(1, Getline.ToString());
            SetFormProperties(2, ProgramRepeat.ToString());
            SetFormProperties(3, GetLineChar.ToString());
            SetFormProperties(4, GetLineActLength.ToString());
            if (GetOpenListItems == null)
                SetOpenListItems = new List<OpenList>();    // no calling levels above the viewed program
            seekForm = new VELRETORSeekForm(this, type);
            seekType = type;
            seekForm.ShowWindow();
        }

        /// <summary>One level of the block search: the program, the character of its line, the line's length, the repeat count (channel 1, AUTO).</summary>
        public override int SetRtProgramSearch(string name, int charnr, int linelength, int internr)
        {
            return BlockSearch.SetProgramSearch(0, 1, name, charnr, linelength, internr);
        }

        public override int SetRtProgramSearchState(BlockSearch.BlockSearchState state)
        {
            return BlockSearch.SetProgramSearchState(0, 1, state);
        }

        /// <summary>The block search's outcome that the seek form builds: the shell logs it and shows it, as it does a screen's messages.</summary>
        public override void SetMsgFromWnd(string MsgPs)
        {
            ((SoftKeyForm)Config.MainForm).SetMsgForLog(true, 902, (int)CommonText.MsgBoxType.Info, MsgPs);
        }

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            if (seekForm != null && !seekForm.DisposedForm)
                seekForm.Close();       // it would stay over the next screens, its keys on a closed viewer
            seekForm = null;
        }
    }
}
