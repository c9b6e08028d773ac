using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using Panel.Tests.WelvoNiaTests;
using WelvoNia;
using Xunit;

namespace Panel.Tests.ShellTests
{
    /// <summary>What a screen raises (VELRETOREventClass.EventSetMsgFromCSharpFire) reaches the kernel's messages through the started program.</summary>
    [Collection("AlnoTo kernel")]
    public class ShellMessageTests : StartedProgram
    {
        [Fact]
        public void ADxfOpenedFromTheProgramKeys_SendsItsMessageToTheKernel()
        {
            string dxf = Path.Combine(Path.GetTempPath(), "shell_msg_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".dxf");   // short: the message's text holds 55 characters
            File.Move(FDXFcontrolTests.WriteDrawing(), dxf);
            try
            {
                // the screen asks for a DXF at its first paint: the drawing's path typed into its name box, then OK
                Timer open = FDXFConvertTests.OnDialog<TouchOpenForm>(dialog =>
                {
                    ((TextBox)typeof(TouchOpenForm).GetField("textName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = dxf;
                    typeof(TouchOpenForm).GetMethod("btnOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
                });
                OpenFromFolder<FDXFConvert>("Program", "DXF");
                // FileOpened (group 9, number 192) with the file's name: SetMsgFromCSharp 10405, type 0, channel 0, index 0
                Assert.True(WaitFor(() => File.ReadAllLines(log).Contains("10405 0 0 9 192 0 0 0 \"Dxf: '" + dxf + "'\"")), "no message");
                open.Dispose();
            }
            finally
            {
                File.Delete(dxf);
            }
        }
    }
}
