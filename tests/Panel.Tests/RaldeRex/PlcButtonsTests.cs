using System;
using System.IO;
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
    }
}
