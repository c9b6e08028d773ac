using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using Panel.Tests.ShellTests;
using WelvoNia;
using Xunit;

namespace Panel.Tests.WelvoNiaTests
{
    /// <summary>The DXF-to-NC screen as the main window opens it from its Program keys, on the kernel stand-in's mill.</summary>
    [Collection("AlnoTo kernel")]
    public class FDXFConvertModeTests : StartedProgram
    {
        [Fact]
        public void OnAMill_TheScreenStandsInMillMode()
        {
            // the screen asks for a DXF at its first paint: no file
            bool asked = false;
            Timer cancel = FDXFConvertTests.OnDialog<TouchOpenForm>(dialog =>
            {
                dialog.DialogResult = DialogResult.Cancel;
                asked = true;
            });
            FDXFConvert screen = OpenFromFolder<FDXFConvert>("Program", "DXF");
            Assert.True(WaitFor(() => asked), "no file dialog");
            cancel.Dispose();
            int type = Field<ComboBox>(screen, "comboType").SelectedIndex;
            bool mill = Field<CheckBox>(screen, "CbMill").Checked;
            int plane = Field<ComboBox>(screen, "CbPlane").SelectedIndex;
            bool modeMill = Field<FDXFcontrol>(screen, "dxfControl").TypeModeMill;
            screen.CloseItReally();    // off the static events before later tests fire them

            // the type box's entry 0 is the mill: G49 in the header, plane XY, the drawing's mill mode
            Assert.Equal(0, type);
            Assert.True(mill);
            Assert.Equal(0, plane);
            Assert.True(modeMill);
        }

        private static T Field<T>(FDXFConvert screen, string name)
        {
            return (T)typeof(FDXFConvert).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
        }
    }
}
