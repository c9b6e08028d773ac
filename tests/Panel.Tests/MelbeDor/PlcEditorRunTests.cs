using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlnoTo.Direct.PLC;
using MelbeDor;
using Panel.Tests.ShellTests;
using TelmeDor;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>The PLC editor as the main window opens it from its PLC keys, with the PLC program that the kernel runs.</summary>
    [Collection("AlnoTo kernel")]
    public class PlcEditorRunTests : StartedProgram
    {
        [Fact]
        public void RunStopStopsTheRunningPlcAndGivesTheProgramBackToEditing()
        {
            List<string> shown = new List<string>();
            shell.Show();
            Menu plc = shell.mainMenuVELRETOR.MenuItems.Cast<Menu>().Single(m => ((MenuItem)m).Text == "PLC");
            plc.MenuItems.Cast<VelretorMenuItem>().Single(k => k.Text == "PLC editor").Fire();   // as the bar does at a press
            Application.DoEvents();
            PlcForm editor = shell.Controls.OfType<PlcForm>().Single();
            // the kernel runs the program, and the editor shows it running, as after its Run > Start
            Assert.Equal(1, PLCStates.StartPlc(Path.Combine(Path.GetTempPath(), "door")));
            editor.runDisplay();

            using (new OscilloscopeTests.Answerer(shown))
                OscilloscopeTests.Call(editor, "miStop_Click", editor, EventArgs.Empty);

            Assert.Empty(shown);
            Assert.Equal(PLCStates.PlcStates.psStop, PLCStates.PlcGetStatus());
            Assert.False(editor.EditDisabled);
        }
    }
}
