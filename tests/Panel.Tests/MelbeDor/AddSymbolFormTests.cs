using System.Linq;
using System.Windows.Forms;
using MelbeDor;
using TelmeDor;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>
    /// The PLC editor's dialog for a new symbol: a name with an address of the PLC memory is taken,
    /// a wrong address ("12.5", not "0012.05") is refused with a message.
    /// </summary>
    public class AddSymbolFormTests
    {
        static bool Apply(string name, string address, out string message)
        {
            string shown = null;
            using (Timer boxes = new Timer { Interval = 100 })
            using (SymbolicListView symbols = new SymbolicListView())
            using (AddSymbolForm dialog = new AddSymbolForm(symbols, 100, 100))
            {
                boxes.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is VELRETORMessageForm && f.Visible).ToArray())
                    {
                        shown = string.Concat(f.Controls.Cast<Control>().Select(c => c.Text));
                        f.Close();
                    }
                };
                boxes.Start();
                OscilloscopeTests.Field<TextBox>(dialog, "OriginalTextBox").Text = name;
                OscilloscopeTests.Field<TextBox>(dialog, "PhysAddrBox").Text = address;
                OscilloscopeTests.Field<RadioButton>(dialog, "ValueButton").Checked = true;
                bool ok = (bool)OscilloscopeTests.Call(dialog, "ApplyAddSymbol");
                message = shown;
                if (ok)
                {
                    Assert.Equal(name, dialog.SymbolicText);
                    Assert.Equal(address, dialog.NewText);
                }
                return ok;
            }
        }

        [Fact]
        public void SymbolWithMemoryAddressIsTaken()
        {
            string message;
            Assert.True(Apply("Door", "0012.05", out message));
            Assert.Null(message);
        }

        [Fact]
        public void WrongAddressIsRefused()
        {
            string message;
            Assert.False(Apply("Door", "12.5", out message));
            Assert.NotNull(message);
        }
    }
}
