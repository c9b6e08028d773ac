using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using MelbeDor;
using MelbeDor.Commands;
using MelbeDor.Elements;
using MelbeDor.PlcInterpreter;
using PlcSymb;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>
    /// The PLC compiler's pieces: instruction arguments as the ladder writes them, a command (ALRF)
    /// generating its intermediate code and listing line, and the ladder's rungs with branches compiled.
    /// </summary>
    public class CompilerTests
    {
        [Fact]
        public void ArgumentsAreReadAsConstantsAddressesAndSymbols()
        {
            tPlcSymbTable symbols = new tPlcSymbTable();
            symbols.AddSymb("Door", "0012.05", "", "", "", "", tPlcSymb.GroupEnum.Normal);

            Assert.Equal(-7, new PlcArg("#-7", symbols).IntValue);
            Assert.Equal(1.5, new PlcArg("*1.5", symbols).FloatValue);
            PlcArg reg = new PlcArg("0100", symbols);
            Assert.Equal(PlcArg.ArgKind.Register, reg.Kind);
            Assert.Equal(100, reg.Register);
            PlcArg door = new PlcArg("-Door", symbols);
            Assert.Equal(PlcArg.ArgKind.Bit, door.Kind);
            Assert.Equal("0012.05", door.ToString());
        }

        [Theory]
        [InlineData("Window")]     // no such symbol
        [InlineData("0012.32")]    // bit beyond 31
        [InlineData("#1.5")]       // not an integer
        [InlineData("99999")]      // beyond the PLC memory
        public void WrongArgumentIsRefused(string text)
        {
            Assert.Throws<ApplicationException>(() => new PlcArg(text, new tPlcSymbTable()));
        }

        [Fact]
        public void AlrfGeneratesItsCodeAndListingLine()
        {
            CommandArg ca = new CommandArg();
            AlrfCmd cmd = new AlrfCmd(true, new PlcArg("0010", null), new PlcArg("#2", null), new PlcArg("0020", null), null, 7);
            cmd.InterpreterCode(ca);

            Assert.Equal("    7  ALRF 0010,#2,0020", ca.Listing.ToString().TrimEnd());
            Assert.Equal(1, ca.NumberOfCommands);
            Assert.Equal(0, ca.Sp);
            BinaryReader br = new BinaryReader(new MemoryStream(ca.Code.ToArray()));
            Assert.Equal((int)PlcCommand.ALRF, br.ReadInt32());
            Assert.True(br.ReadBoolean());
            Assert.Equal(7, br.ReadInt32());
            Assert.Equal((int)PlcArg.ArgKind.Register, br.ReadInt32());
            Assert.Equal(10, br.ReadInt32());
        }
    

        /// <summary>
        /// Draws the rows on a new ladder (A-F: contacts on the bits 0012.00-05, a-f: closed ones, ?: a contact with no address, 0-9: coils on
        /// 0020.0n, line pieces as drawn, blank: empty) and compiles it: the listing's commands, else the errors.
        /// </summary>
        static string CompileDrawing(params string[] rows)
        {
            Type[] pieces = { typeof(SimpleLine), typeof(Vertical), typeof(Down), typeof(Up), typeof(Right), typeof(Left), typeof(NormalL), typeof(LForm) };
            string dir = Path.Combine(Path.GetTempPath(), "melbedor_cc_" + Guid.NewGuid().ToString("N"));
            List<string> errors = new List<string>();
            Directory.CreateDirectory(dir);
            try
            {
                using (LadderDiagramCtrl ladder = new LadderDiagramCtrl())
                {
                    ladder.CompileError += errors.Add;
                    for (int y = 0; y < rows.Length; y++)
                        for (int x = 0; x < rows[y].Length; x++)
                        {
                            char c = rows[y][x];
                            int piece = "─│┬┴├┤└┌".IndexOf(c);
                            LadderElement e = piece >= 0 ? (LadderElement)Activator.CreateInstance(pieces[piece], ladder)
                                : char.IsUpper(c) || c == '?' ? new Opened(ladder) : char.IsLower(c) ? new Closed(ladder) : char.IsDigit(c) ? new Out(ladder) : null;
                            if (e == null)
                                continue;
                            e.ElemName = char.IsLetter(c) ? "0012.0" + (char.ToUpper(c) - 'A') : char.IsDigit(c) ? "0020.0" + c : "";
                            ladder.Elements[x, y] = e;
                            e.myIndex = new Point(x, y);
                        }
                    if (!ladder.Compile(Path.Combine(dir, "t.plc"), null))
                        return string.Join(" | ", errors);
                }
                Assert.Empty(errors);
                return string.Join(" / ", File.ReadAllLines(Path.Combine(dir, "bin", "t.Main.lst")).Select(l => l.Substring(7)));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Theory]
        // (A or B) and C: contacts from one wire in parallel are or-ed in
        [InlineData("LD 0012.00 / OR 0012.01 / AND 0012.02 / OUT 0020.00",
            "A┬C        0",
            "B┴")]
        // A and (C or not B): a parallel block after a series part goes over the logic stack
        [InlineData("LD 0012.00 / PUSH / LD 0012.02 / ORN 0012.01 / ANB / OUT 0020.00",
            "A┬C┬       0",
            " └b┴")]
        // (A and B) or (C and D), and a second coil on the same result: not built again
        [InlineData("LD 0012.00 / AND 0012.01 / PUSH / LD 0012.02 / AND 0012.03 / ORB / OUT 0020.00 / OUT 0020.01",
            "AB┬        0",
            "CD┤        ",
            "  └────────1")]
        public void RungWithBranchesCompilesToSeriesParallelCode(string listing, params string[] rows)
        {
            Assert.Equal(listing, CompileDrawing(rows));
        }

        [Fact]
        public void BranchNotClosedCoilWithoutPowerAndBackwardJoinAreReported()
        {
            string errors = CompileDrawing(
                "A┬C        0",
                " └B",                  // B leads nowhere
                "     ┌     1",         // the coil's wire comes from nowhere
                "┌F┬        2",         // F's output is led back to its input
                "└─┤");
            Assert.Contains("[1] Opened 0012.01: leads nowhere", errors);
            Assert.Contains("[2] Out 0020.01: not connected to power", errors);
            Assert.Contains("[3] Opened 0012.05: its input is joined backwards", errors);
            Assert.DoesNotContain("[0]", errors);
        }

        [Fact]
        public void ContactWithoutAddressIsReported()
        {
            Assert.Contains("[0] Opened : has no address or symbol", CompileDrawing("A?         0"));
        }
    }
}
