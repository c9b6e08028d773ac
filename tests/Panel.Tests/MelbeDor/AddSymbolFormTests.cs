using System.Collections.Generic;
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
            List<string> shown = new List<string>();
            using (SymbolicListView symbols = new SymbolicListView())
            using (AddSymbolForm dialog = new AddSymbolForm(symbols, 100, 100))
            using (new OscilloscopeTests.Answerer(shown))
            {
                OscilloscopeTests.Field<TextBox>(dialog, "OriginalTextBox").Text = name;
                OscilloscopeTests.Field<TextBox>(dialog, "PhysAddrBox").Text = address;
                OscilloscopeTests.Field<RadioButton>(dialog, "ValueButton").Checked = true;
                bool ok = (bool)OscilloscopeTests.Call(dialog, "ApplyAddSymbol");
                message = shown.FirstOrDefault();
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

        // an address of digits only, too long for the PLC memory and for an int, is refused like any other
        [Fact]
        public void TooLongDigitAddressIsRefused()
        {
            string message;
            Assert.False(Apply("Door", "12345678901", out message));
            Assert.NotNull(message);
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
