using System.IO;
using System.Text;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Operation codes of the PLC intermediate code. The kernel's own numbering is not known:
    /// these are free numbers, in the order the commands were written.
    /// </summary>
    public enum PlcCommand
    {
        ALRF = 1,
        /// <summary>Load (the result), and-in (N: inverted) a bit; set a bit to the result (N: inverted), set, reset it.</summary>
        LD, LDN, AND, ANDN, OUT, OUTN, SET, RST,
        /// <summary>An instruction box: its mnemonic follows the code.</summary>
        BOX,
        /// <summary>
        /// Or-in a bit (N: inverted); and, or the result with the value popped from the logic stack (the rung's
        /// parts in series, in parallel); push the result on the logic stack (it stays the result).
        /// </summary>
        OR, ORN, ANB, ORB, PUSH,
    }

    /// <summary>
    /// Where the commands of a program are generated to: the intermediate code (Code), the mnemonic
    /// listing beside it (one line a command) and the depth of the logic stack (Sp: values pushed, not popped).
    /// </summary>
    public class CommandArg
    {
        public readonly MemoryStream Code = new MemoryStream();
        public readonly BinaryWriter Writer;
        public readonly StringBuilder Listing = new StringBuilder();
        public int Sp;
        public int NumberOfCommands;

        public CommandArg()
        {
            Writer = new BinaryWriter(Code);
        }
    }

    /// <summary>
    /// A PLC command with an address and up to three arguments (null when unused), made from a ladder
    /// element of line nrLine; iTail: the element ends its rung. The code of a command is: operation code,
    /// tail flag, line, then each argument as kind (-1: none), register, bit, integer value, float value.
    /// </summary>
    public abstract class MsgBase4ArgCmd
    {
        protected readonly bool fTail;
        protected readonly PlcArg[] fArgs;
        protected readonly int fNrLine;
        /// <summary>How the command changes the depth of the logic stack.</summary>
        protected int fDeltaSp;

        protected MsgBase4ArgCmd(bool iTail, PlcArg addr, PlcArg arg1, PlcArg arg2, PlcArg arg3, int nrLine)
        {
            fTail = iTail;
            fArgs = new PlcArg[] { addr, arg1, arg2, arg3 };
            fNrLine = nrLine;
        }

        /// <summary>Generates the command's intermediate code.</summary>
        public abstract void InterpreterCode(CommandArg ca);

        /// <summary>The command's name in the listing.</summary>
        public abstract string MnemonicCommandName { get; }

        protected void CreateCode(CommandArg ca, PlcCommand cmd)
        {
            ca.Writer.Write((int)cmd);
            ca.Writer.Write(fTail);
            ca.Writer.Write(fNrLine);
            StringBuilder line = new StringBuilder(fNrLine.ToString().PadLeft(5) + "  " + MnemonicCommandName);
            string sep = " ";
            foreach (PlcArg a in fArgs)
            {
                ca.Writer.Write(a == null ? -1 : (int)a.Kind);
                ca.Writer.Write(a == null ? 0 : a.Register);
                ca.Writer.Write(a == null ? -1 : a.Bit);
                ca.Writer.Write(a == null ? 0 : a.IntValue);
                ca.Writer.Write(a == null ? 0.0 : a.FloatValue);
                if (a != null)
                {
                    line.Append(sep + a);
                    sep = ",";
                }
            }
            ca.Listing.AppendLine(line.ToString());
            ca.Sp += fDeltaSp;
            ca.NumberOfCommands++;
        }
    }

    /// <summary>The command of one ladder element (a contact, a coil, an instruction box by its mnemonic), or a logic stack command (no arguments).</summary>
    public class ElementCmd : MsgBase4ArgCmd
    {
        private readonly PlcCommand code;
        private readonly string mnemonic;

        public ElementCmd(PlcCommand code, string mnemonic, bool iTail, PlcArg addr, PlcArg arg1, PlcArg arg2, PlcArg arg3, int nrLine)
            : base(iTail, addr, arg1, arg2, arg3, nrLine)
        {
            this.code = code;
            this.mnemonic = mnemonic;
            fDeltaSp = code == PlcCommand.PUSH ? 1 : code == PlcCommand.ANB || code == PlcCommand.ORB ? -1 : 0;
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, code);
            if (code == PlcCommand.BOX)
                ca.Writer.Write(mnemonic);
        }

        public override string MnemonicCommandName { get { return mnemonic; } }
    }
}
