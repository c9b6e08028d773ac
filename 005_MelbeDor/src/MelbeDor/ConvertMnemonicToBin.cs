using System.IO;
using MelbeDor.Commands;

namespace MelbeDor
{
    /// <summary>
    /// Writes the compiled program of one PLC channel for the kernel: the intermediate code (.sm) and its
    /// mnemonic listing (.lst), into the "bin" folder beside the program file.
    /// </summary>
    public static class ConvertMnemonicToBin
    {
        /// <summary>The PLC's channels: the main cycle and the interrupt.</summary>
        public enum PlcChannel { Main, Interrupt0 }

        /// <summary>The file name of a channel's compiled program (without extension).</summary>
        public static string OutputName(string plcFileName, PlcChannel channel)
        {
            FileInfo fi = new FileInfo(plcFileName);
            string dir = Path.Combine(fi.DirectoryName, "bin");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, Path.GetFileNameWithoutExtension(fi.Name) + "." + channel);
        }

        public static void Write(string plcFileName, PlcChannel channel, CommandArg ca)
        {
            string name = OutputName(plcFileName, channel);
            using (BinaryWriter bw = new BinaryWriter(File.Create(name + ".sm")))
            {
                bw.Write(ca.NumberOfCommands);
                bw.Write(ca.Code.ToArray());
            }
            File.WriteAllText(name + ".lst", ca.Listing.ToString());
        }
    }
}
