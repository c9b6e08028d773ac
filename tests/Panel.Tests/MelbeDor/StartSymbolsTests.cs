using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelbeDor;
using Panel.Tests.ShellTests;
using ServiceApps;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>
    /// The program's start reads the symbols of the PLC program that Config/PlcFileName.Config names, so that the IO
    /// test's pick lists them before the PLC editor has opened the program, and still after it was opened empty.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class StartSymbolsTests : IDisposable
    {
        readonly string tmp = Path.Combine(Path.GetTempPath(), "melbedor_start_" + Guid.NewGuid().ToString("N"));
        readonly string pathNameConfig = Config.PathNameConfig;

        public StartSymbolsTests()
        {
            Directory.CreateDirectory(tmp);
            Config.PathNameConfig = tmp + Path.DirectorySeparatorChar;
            // the program that the editor compiled last: its .plc and its name in PlcFileName.Config (folder, name)
            using (PlcForm editor = new PlcForm(false))
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(tmp, "door.plc"))))
            {
                editor.PlcProgram.SymbolicView.AddItems("START", "0012.06", "", "", "", "");
                editor.PlcProgram.SymbolicView.AddItems("DOOR", "0012.05", "door closed", "", "", "");
                editor.PlcProgram.SaveAllLadder(false, bw, Path.Combine(tmp, "door.plc"), null);
            }
            File.WriteAllLines(Path.Combine(tmp, "PlcFileName.Config"), new[] { tmp, "/door" });
            CPlcSymbTable.PlcSymbTable = new PlcSymb.tPlcSymbTable();
            ShellStartTests.StartProgram();
        }

        public void Dispose()
        {
            Interface.Close();
            Config.PathNameConfig = pathNameConfig;
            Directory.Delete(tmp, true);
        }

        /// <summary>Presses a pick, whose form picks DOOR: the names listed, and the boxes shown.</summary>
        static List<string> Pick(List<string> listed, object screen)
        {
            List<string> shown = new List<string>();
            using (new OscilloscopeTests.Answerer(shown))
            using (Timer pick = new Timer())
            {
                pick.Tick += delegate
                {
                    foreach (PickForm m in Application.OpenForms.OfType<PickForm>().Where(f => f.Visible).ToArray())
                    {
                        listed.AddRange(OscilloscopeTests.Field<ListBox>(m, "list").Items.Cast<string>());
                        m.Picked = "DOOR";
                        m.DialogResult = DialogResult.OK;
                    }
                };
                pick.Start();
                OscilloscopeTests.Call(screen, "pickButton_Click", null, EventArgs.Empty);
                return shown;
            }
        }

        /// <summary>Opens the IO test's pick, which picks DOOR: the names listed, and the address that the screen shows.</summary>
        static string Pick(List<string> listed)
        {
            using (IOTest screen = new IOTest(0, 0, FormClassEnum.ServiceIOTest, "IOTest"))
            {
                Pick(listed, screen);
                return OscilloscopeTests.Field<TextBox>(screen, "SetBitBox").Text;
            }
        }

        [Fact]
        public void TheIOTestsPickListsTheSymbolsOfTheProgramRightAfterTheStart()
        {
            List<string> listed = new List<string>();
            Assert.Equal("0012.05", Pick(listed));
            Assert.Equal(new[] { "DOOR", "START" }, listed);
        }

        // the symbolic IO test's row picks from the program in force, with no PLC editor open: the address goes into the row
        [Fact]
        public void TheSymbolicIOTestsPickPutsTheProgramsSymbolInTheRow()
        {
            List<string> listed = new List<string>();
            using (NewSymIOTest screen = new NewSymIOTest())
            {
                PickAndTranslateBox box = OscilloscopeTests.Field<PickAndTranslateBox[]>(OscilloscopeTests.Field<object>(screen, "analPickBoxes1"), "Boxes")[1];
                Assert.Empty(Pick(listed, box));
                Assert.Equal(new[] { "DOOR", "START" }, listed);
                Assert.Equal(new[] { "12", "5" }, new[] { box.p1box.Text, box.p2box.Text });
            }
        }

        // the PLC editor opened empty and closed leaves the program's symbols to the pick; a symbol that it adds is
        // picked once it has saved the program
        [Fact]
        public void TheIOTestsPickListsTheProgramsSymbolsAfterTheEditorOpenedEmptyAndOneItSaved()
        {
            new PlcForm(false).Dispose();
            List<string> listed = new List<string>();
            Assert.Equal("0012.05", Pick(listed));
            Assert.Equal(new[] { "DOOR", "START" }, listed);

            string plc = Path.Combine(tmp, "door.plc");
            using (PlcForm editor = new PlcForm(false))
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(plc)))
                    Assert.True(editor.PlcProgram.OpenAllLadder(br, false, null));
                editor.PlcProgram.SymbolicView.AddItems("LAMP", "0020.00", "", "", "", "");
                using (BinaryWriter bw = new BinaryWriter(File.Create(plc)))
                    editor.PlcProgram.SaveAllLadder(false, bw, plc, null);
            }
            listed.Clear();
            Pick(listed);
            Assert.Equal(new[] { "DOOR", "LAMP", "START" }, listed);
        }
    }
}
