using System;
using System.Collections.Generic;
using System.IO;
using AlnoTo.Direct.PLC;
using MelbeDor;
using Panel.Tests.ShellTests;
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
            PlcForm editor = OpenFromFolder<PlcForm>("PLC", "PLC editor");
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
