using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CalraDor;
using RaldeRex;
using TelmeDor;

namespace MelbeDor
{
    /// <summary>
    /// The PLC project of the editor: its ladder diagrams (one a channel), its symbol table and its add-ins
    /// (messages, buttons, M codes, keyboard). Reads and writes the .plc project file and compiles the add-ins.
    /// The .plc file: "PLC" and its version, whether it holds the ladders only, the number of ladders and each
    /// ladder; then (not ladders only) the symbols and the add-ins' parts.
    /// </summary>
    public class PlcProgram
    {
        /// <summary>Version of the .plc files written (the add-ins read their parts by it; the messages, M codes and keyboard from 33).</summary>
        public const int FileVersion = 33;
        private readonly List<LadderDiagramCtrl> ladders;
        private readonly TextBox summaryBox;
        private readonly SymbolicListView symbolicView;
        private readonly PlcMessageView messages;
        private readonly PlcButtons plcButtons;
        private readonly MCodesView mCodes;
        private readonly newKeyboard keyboard;
        private readonly TouchForm parentForm;

        public PlcProgram(List<LadderDiagramCtrl> ladders, TextBox summaryBox, SymbolicListView symbolicView, PlcMessageView messages,
            PlcButtons plcButtons, newPlcButtons newButtons, MCodesView mCodes, newKeyboard keyboard, TouchForm parentForm)
        {
            this.ladders = ladders;
            this.summaryBox = summaryBox;
            this.symbolicView = symbolicView;
            this.messages = messages;
            this.plcButtons = plcButtons;
            this.mCodes = mCodes;
            this.keyboard = keyboard;
            this.parentForm = parentForm;
        }

        public TouchForm ParentForm
        {
            get { return parentForm; }
        }

        public SymbolicListView SymbolicView
        {
            get { return symbolicView; }
        }

        public void SaveAllLadder(bool ladderOnly, BinaryWriter bw, string fileName, PlcForm.tWriteToStatusDelegate writeStatus)
        {
            bw.Write("PLC");
            bw.Write(FileVersion);
            bw.Write(ladderOnly);
            bw.Write(ladders.Count);
            foreach (LadderDiagramCtrl ladder in ladders)
            {
                if (writeStatus != null)
                    writeStatus(PLC_Language.State_Saving1 + " " + ladder.Text + "...");
                ladder.Save(bw);
                ladder.Modified = false;
            }
            if (ladderOnly)
                return;
            symbolicView.Save(bw, writeStatus);
            // the service screens (IO test) look the names up in the table of the program opened or saved
            CPlcSymbTable.PlcSymbTable = symbolicView.PlcSymbTable;
            if (writeStatus != null)
                writeStatus(PLC_Language.State_SavingPLCmessages + "...");
            messages.Save(bw);
            plcButtons.Save(bw, fileName);
            if (writeStatus != null)
                writeStatus(PLC_Language.State_SavingMcodes + "...");
            mCodes.Save(bw);
            if (writeStatus != null)
                writeStatus(PLC_Language.State_SavingMachineKeyb + "...");
            keyboard.Save(bw);
        }

        /// <summary>Reads a .plc file into the editor; false when it is no PLC project of a known version.</summary>
        public bool OpenAllLadder(BinaryReader br, bool ladderOnly, PlcForm.tWriteToStatusDelegate writeStatus)
        {
            if (br.ReadString() != "PLC")
                return false;
            int version = br.ReadInt32();
            bool fileLadderOnly = br.ReadBoolean();
            int count = br.ReadInt32();
            if (version > FileVersion || count > ladders.Count)
                return false;
            for (int i = 0; i < count; i++)
            {
                if (writeStatus != null)
                    writeStatus(PLC_Language.State_Loading1 + " " + ladders[i].Text + "...");
                ladders[i].Open(br);
                ladders[i].ResetHistory();
            }
            if (ladderOnly || fileLadderOnly)
                return true;
            int symbols = br.ReadInt32();
            symbolicView.New();
            for (int i = 0; i < symbols; i++)
            {
                PlcSymb.tPlcSymb s = new PlcSymb.tPlcSymb(symbolicView.PlcSymbTable);
                s.Open(br, version);
                symbolicView.PlcSymbTable.AddSymb(s);
            }
            symbolicView.Open();
            CPlcSymbTable.PlcSymbTable = symbolicView.PlcSymbTable;
            if (writeStatus != null)
                writeStatus(PLC_Language.State_LoadingPLCmessages + "...");
            messages.Open(br, version);
            plcButtons.Open(br, version);
            if (writeStatus != null)
                writeStatus(PLC_Language.State_LoadingMcodes + "...");
            mCodes.Open(br, version);
            if (writeStatus != null)
                writeStatus(PLC_Language.State_LoadingMachineKeyb + "...");
            keyboard.Open(br, version);
            return true;
        }

        /// <summary>
        /// The start's PLC stage: the program that Config/PlcFileName.Config names (its folder and name, a line each, as
        /// the editor writes them when it compiles) is read as the editor reads it, so that its symbols are in CPlcSymbTable,
        /// where the service screens (IO test) look them up before the editor has opened it.
        /// </summary>
        public static void LoadSymbols()
        {
            string config = Config.PathNameConfig + "PlcFileName.Config";
            if (!File.Exists(config))
                return;
            string plcName;
            using (StreamReader reader = new StreamReader(config, Config.EncodingDefault, true, 512))
                plcName = reader.ReadLine() + reader.ReadLine() + ".plc";
            if (File.Exists(plcName))
                using (BinaryReader br = new BinaryReader(File.OpenRead(plcName)))
                    new PlcProgram(new List<LadderDiagramCtrl> { new LadderDiagramCtrl(), new LadderDiagramCtrl() }, null, new SymbolicListView(),
                        new PlcMessageView(), new PlcButtons(), null, new MCodesView(), new newKeyboard(), null).OpenAllLadder(br, false, null);
        }

        /// <summary>Compiles the add-ins (button texts and pictures) and writes the project's summary.</summary>
        public void Compile(string fileName, ErrorBox eBx)
        {
            eBx.progressBar1.Value = 0;
            plcButtons.Compile(fileName, eBx.progressBar1);
            List<string> items = new List<string>();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine(Path.GetFileName(fileName) + "  " + DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
            foreach (LadderDiagramCtrl ladder in ladders)
                sb.AppendLine(ladder.Text + ": " + ladder.ReviewList(items, ladder.Text) + " elements, " + ladder.GetArraySizeY() + " lines");
            sb.AppendLine("Symbols: " + symbolicView.PlcSymbTable.Count);
            summaryBox.Text = sb.ToString();
        }

        /// <summary>Writes the symbols (name, address, remark ... a line each) to a file for the oscilloscope.</summary>
        public void exportScopeSymbols_Click()
        {
            FileDialogSaveNew dialog = new FileDialogSaveNew(parentForm);
            dialog.Filter = CommonText.TextFilesFilterAll;
            if (dialog.ShowDialog() == DialogResult.OK)
                using (StreamWriter sw = new StreamWriter(dialog.FileName))
                    symbolicView.Export(sw);
            dialog.Dispose();
        }

        /// <summary>Adds the symbols of such a file (same names replaced).</summary>
        public void importScopeSymbols_Click()
        {
            FileDialogOpenNew dialog = new FileDialogOpenNew(parentForm);
            dialog.Filter = CommonText.TextFilesFilterAll;
            if (dialog.ShowDialog() == DialogResult.OK)
                using (StreamReader sr = new StreamReader(dialog.FileName))
                    symbolicView.OpenAllSym(sr, ImportSymbolsForm.ImportResults.AddAndReplace);
            dialog.Dispose();
        }
    }
}
