/*
 * The shell's NC editor: CalraDor's EditorWnd with the jobs it leaves to the program: Run aut sends the
 * program to the kernel's channel.
 */
using CalraDor;
using TelmeDor;

namespace TaldaNor
{
    public class ShellEditorWnd : EditorWnd
    {
        /// <summary>Run aut: the file becomes the channel's program (AUTO when aut), as the CAM screen runs its file.</summary>
        protected override void SetProgramName(bool aut, string filename, int iCh)
        {
            string errText = "";
            if (AlnoTo.Channel.Programs.SetProgramNameToRT(aut, iCh, filename, ref errText) != 1)
                VELRETORMessageBox.Show(this, errText);
        }
    }
}
