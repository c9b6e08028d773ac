/*
 * Reads the ladders stored in a .plc file one after another from a single BinaryReader. Each
 * ladder is shown in its own disabled tab, one tab per channel.
 */
using System.IO;
using System.Windows.Forms;

namespace MelbeDor.PlcEmu
{
    /// <summary>
    /// The ladders of a .plc file shown read-only, a tab a channel, to compare with the program in the editor.
    /// </summary>
    public class LadderComp : CalraDor.TouchForm
    {
        public LadderComp(string fileName, bool pcVersion)
        {
            Text = Path.GetFileName(fileName);
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            ClientPanel.Controls.Add(tabs);
            // The tab control is added first, so a missing file or a wrong header leaves an empty
            // window.
            if (!File.Exists(fileName))
                return;
            using (BinaryReader br = new BinaryReader(File.OpenRead(fileName)))
            {
                if (br.ReadString() != "PLC")
                    return;
                // These two header fields are only skipped; the ladder count comes next.
                br.ReadInt32();
                br.ReadBoolean();
                int count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    LadderDiagramCtrl ladder = new LadderDiagramCtrl();
                    ladder.Open(br);
                    ladder.LadderEnabled = false;
                    ladder.Dock = DockStyle.Fill;
                    // The tab is named by casting the index to the channel enum; an index with no
                    // matching member shows as its number.
                    TabPage page = new TabPage(((ConvertMnemonicToBin.PlcChannel)i).ToString());
                    page.Controls.Add(ladder);
                    tabs.TabPages.Add(page);
                }
            }
        }
    }
}
