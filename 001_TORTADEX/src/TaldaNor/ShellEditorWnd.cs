/*
 * The shell's NC editor: CalraDor's EditorWnd with the jobs it leaves to the program: Run aut sends the
 * program to the kernel's channel; Ins coord inserts the positions of the axes chosen in the coordinate form, which
 * closes with the editor.
 */
using System.Collections.Generic;
using AlnoTo.Channel;
using AlnoTo.Parameters;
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

        /// <summary>The coordinate form of Ins coord: one for the editor, closed with it.</summary>
        private VELRETORCoordSelectForm coordForm;

        /// <summary>Ins coord: the form lists each channel's axes; its Insert writes the chosen axes' actual positions (machine positions after G53), a line feed when asked.</summary>
        protected override void miInsCoord_Command()
        {
            if (coordForm != null && !coordForm.DisposedForm)
            {
                coordForm.ShowWindow();     // the one that is open
                return;
            }
            List<List<AxisNameSelect>> axes = new List<List<AxisNameSelect>>();
            List<string> names = new List<string>();
            foreach (List<int> channel in Positions.ChannelAxisList)
            {
                List<AxisNameSelect> list = new List<AxisNameSelect>();
                foreach (int ax in channel)
                    if (ax > -1)
                        list.Add(new AxisNameSelect { AxisName = Params.Axis[ax].DispName1, AxisIndex = ax });
                axes.Add(list);
                names.Add("Channel " + axes.Count);
            }
            VELRETORCoordSelectForm form = new VELRETORCoordSelectForm(this, axes, names);
            form.EventInsertCoordinate += delegate
            {
                string text = form.DataIsG53 ? "G53" : "";
                foreach (AxisNameSelect ax in axes[form.ChannelIndex])
                    if (ax.Select)
                        text += (text.Length > 0 ? " " : "") + ax.AxisName + (form.DataIsG53 ? Positions.AxPosAllData[ax.AxisIndex].Machine_ActPos : Positions.AxPosAllData[ax.AxisIndex].Iptr_ActPos).ToString("F3", Config.DirNumberFormat);
                TextInsert(form.DataIsNewLine ? text + "\r\n" : text);
            };
            coordForm = form;
            form.ShowWindow();
        }

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            if (coordForm != null && !coordForm.DisposedForm)
                coordForm.Close();      // its "Text coord paste" window would stay on top of the next screens
            coordForm = null;
        }
    }
}
