using System;
using System.IO;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;
using PlcSymb;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>
    /// The PLC compiler's pieces: instruction arguments as the ladder writes them, and a command (ALRF)
    /// generating its intermediate code and listing line.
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
    }
}
