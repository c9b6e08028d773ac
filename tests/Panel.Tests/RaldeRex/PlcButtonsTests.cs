using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalraDor;
using RaldeRex;
using Xunit;

namespace Panel.Tests.RaldeRexTests
{
    /// <summary>
    /// The PLC buttons editor as the PLC editor joins it: its part of the PLC project file is opened,
    /// and compiling the project writes one .btn text file a language.
    /// </summary>
    public class PlcButtonsTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "plcbuttons_" + Guid.NewGuid().ToString("N"));
        readonly TouchForm plcForm = new TouchForm();

        public PlcButtonsTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            plcForm.Dispose();
            Directory.Delete(dir, true);
        }

        PlcButtons NewEditor()
        {
            PlcButtons buttons = new PlcButtons();
            buttons.SetLanguageListItems(new[] { "en-US", "de-DE" });
            buttons.SetFatherForm(plcForm);
            return buttons;
        }

        // The button texts of a PLC project file (file version 32 and later): a block a language
        // (its name, 32 button texts, the error text), then the pictures (none here).
        static MemoryStream ProjectPart(int bitmapSize)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write("en-US");
            for (int i = 0; i < 32; i++)
                bw.Write("Button " + (i + 1));
            bw.Write("Error");
            bw.Write("EndLanguageButtonText");
            bw.Write("de-DE");
            bw.Write("Taste 1");
            bw.Write("EndLanguageButtonText");
            bw.Write("EndAllButtonText");
            bw.Write(0);
            bw.Write(bitmapSize);
            bw.Write("EndAllButtonPics");
            bw.Flush();
            ms.Position = 0;
            return ms;
        }

        [Fact]
        public void CompileWritesTheTextsOfEachLanguageToBtnFiles()
        {
            PlcButtons buttons = NewEditor();
            using (BinaryReader br = new BinaryReader(ProjectPart(64)))
                buttons.Open(br, 32);

            string prog = Path.Combine(dir, "prog.plc");
            buttons.Compile(prog, new ProgressBar());

            string[] en = File.ReadAllLines(Path.Combine(dir, "prog.en-US.btn"));
            string[] de = File.ReadAllLines(Path.Combine(dir, "prog.de-DE.btn"));
            Assert.Equal("Button 1", en[0]);
            Assert.Equal("Button 32", en[31]);
            Assert.Equal("Taste 1", de[0]);
            // a text missing in a language is taken from en-US
            Assert.Equal("Button 2", de[1]);
        }

        [Fact]
        public void ProjectWithAWrongPictureSizeIsRefused()
        {
            PlcButtons buttons = NewEditor();
            using (BinaryReader br = new BinaryReader(ProjectPart(1000)))
                Assert.Throws<InvalidDataException>(() => buttons.Open(br, 32));
        }

        // The project cut short among the texts of its first language, before any end marker (the
        // parts of versions 17, 18-23 and 24 on are read by loops of their own): the open ends with
        // the read error instead of reading past the end for ever.
        [Theory]
        [InlineData(17)]
        [InlineData(20)]
        [InlineData(32)]
        public void ProjectCutShortInItsTextsIsRefused(int version)
        {
            PlcButtons buttons = NewEditor();
            MemoryStream part = ProjectPart(64);
            part.SetLength(40);
            using (BinaryReader br = new BinaryReader(part))
            {
                Task open = Task.Run(() => buttons.Open(br, version));
                Assert.IsType<EndOfStreamException>(Assert.Throws<AggregateException>(() => open.Wait(10000)).InnerException);
            }
        }

        // A click on the rows' panel when no button has a picture deletes all pictures (none): the panel
        // keeps the rows it had instead of taking 33 more.
        [Fact]
        public void ClickingThePanelWithNoPicturesAddsNoRows()
        {
            PlcButtons buttons = NewEditor();
            buttons.SetCallBack(() => false);
            Control panel = (Control)typeof(PlcButtons).GetField("MainPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(buttons);
            int controls = panel.Controls.Count;
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { EventArgs.Empty });
            Assert.Equal(controls, panel.Controls.Count);
        }
    }
}
