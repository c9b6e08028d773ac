/*
 * Mirrors each channel's program state (level list, macro level, iteration and run flag per MDI,
 * AUTO and SBex mode) from Direct.Channel.Programs into ChProgLevelMdiAut. It fires events when
 * the line, level or run state changes. InitVariablesOnly or Init must run first: until then
 * RefreshProg does nothing and SetNewBlock has no ActiveSingleBlock array. RefreshProg polls every
 * used channel and mode through RefreshChProg, while SetProgramNameToRT and SetNewBlock push
 * programs and blocks to the kernel. Successful program loads also feed a recently-used list that
 * is persisted beside the configuration.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AlnoTo.Channel
{
    /// <summary>
    /// Programs of each channel as AutoRefresh keeps them: the program levels of MDI, AUTO and SBex
    /// (ChProgLevelMdiAut[channel, mode]), their events, and the starting of a program or a block.
    /// </summary>
    public class Programs
    {
        public delegate void EventProgramRunDelegate(int chIndex, int chModes, int chRun, EventArgs e);
        public delegate void EventNewLineLevelDelegate(int chIndex, int chModes, int levNumber, int charnumber, int bracketLevel, int iterNr);

        /// <summary>modes: Direct.Channel.Programs.ProgState MDI, Auto, SBex</summary>
        const int NumberOfModes = 3;
        /// <summary>entries kept in the list of recently started programs</summary>
        const int MRUfileListMax = 10;
        /// <summary>
        /// Joined to Common.Path.Config by plain concatenation, with no separator added.
        /// </summary>
        const string MRUfileListName = "ProgramsMRU.txt";

        /// <summary>Program levels of [channel, mode]</summary>
        public static Direct.Channel.Programs.RunPrgChAutMDI[,] ChProgLevelMdiAut;
        /// <summary>Block of the active single block execution of each channel (null: none)</summary>
        public static string[] ActiveSingleBlock;

        /// <summary>
        /// Most recent first; it also serves as the lock that guards MRUfileListChanged.
        /// </summary>
        private static List<string> MRUfileList = new List<string>();
        /// <summary>
        /// Set by each successful program load and cleared only after a successful write.
        /// </summary>
        private static bool MRUfileListChanged;

        /// <summary>NC program extensions (lower case, with the dot)</summary>
        private static readonly string[] NCExtensions = { ".velretor", ".nc", ".prg", ".txt" };

        public static void InitVariablesOnly()
        {
            // Allocates only once, so a second call keeps the existing state.
            if (ChProgLevelMdiAut == null)
            {
                ChProgLevelMdiAut = new Direct.Channel.Programs.RunPrgChAutMDI[Direct.Config.NumberOfChannels, NumberOfModes];
                for (int c = 0; c < Direct.Config.NumberOfChannels; c++)
                    for (int m = 0; m < NumberOfModes; m++)
                    {
                        // level 0, the channel's main program, is always there (no program: "")
                        Direct.Channel.Programs.RunPrgProp main = new Direct.Channel.Programs.RunPrgProp();
                        // Level 0 starts with an empty name, so RefreshChProg can index list[0]
                        // before anything was read.
                        main.ProgramName = "";
                        ChProgLevelMdiAut[c, m].PrgList = new List<Direct.Channel.Programs.RunPrgProp> { main };
                    }
                // Entries start null, meaning no single block has been sent to that channel.
                ActiveSingleBlock = new string[Direct.Config.NumberOfChannels];
            }
        }

        public static void Init()
        {
            InitVariablesOnly();
            // The forced refresh below fires both events for every used channel and mode, even
            // when nothing differs.
            MRUfileListLoad();
            for (int c = 0; c < Direct.Config.NumberOfChannels; c++)
                if (Parameters.Params.ArrayChannelsUsed[c])
                    for (int m = 0; m < NumberOfModes; m++)
                        RefreshChProg(c, m, true);
        }

        /// <summary>
        /// Reads the program levels of every used channel and fires the events for what changed.
        /// </summary>
        public static void RefreshProg(uint iRepeatNr)
        {
            // Polling before initialisation is ignored rather than failing.
            if (ChProgLevelMdiAut == null)
                return;
            for (int c = 0; c < Direct.Config.NumberOfChannels; c++)
                if (Parameters.Params.ArrayChannelsUsed[c])
                    for (int m = 0; m < NumberOfModes; m++)
                        RefreshChProg(c, m, false);
        }

        private static void RefreshChProg(int iCh, int iMode, bool iForce)
        {
            int level = 0, charNumber = 0, repeatNumber = 0, bracket = 0, iterNumb = 0;
            string program = "";
            bool listEn = false;
            // A result of 0 or less leaves the stored state untouched and fires no events.
            if (Direct.Channel.Programs.GetPrgAndLevel(iCh, iMode, ref level, ref program, ref charNumber, ref repeatNumber, ref listEn, ref bracket, ref iterNumb) <= 0)
                return;

            Direct.Channel.Programs.RunPrgChAutMDI old = ChProgLevelMdiAut[iCh, iMode];
            Direct.Channel.Programs.RunPrgProp prop = new Direct.Channel.Programs.RunPrgProp();
            prop.ProgramName = program;
            prop.ProgramCharNumber = charNumber;
            prop.ProgramRepeatNumber = repeatNumber;
            prop.ProgramEnList = listEn;
            prop.ProgramBracketLevel = bracket;

            // The list is padded so index level exists: level 2 with Count 1 adds two empty
            // entries (Count 3). Entries above the current level are kept, not removed.
            List<Direct.Channel.Programs.RunPrgProp> list = old.PrgList ?? new List<Direct.Channel.Programs.RunPrgProp>();
            while (list.Count <= level)
                list.Add(new Direct.Channel.Programs.RunPrgProp());
            // Compared before list[level] is overwritten. Bracket level and list flag are not
            // compared, so a change in only those fires no line event.
            bool lineChanged = iForce || old.ProgramLevel != level || list[level].ProgramCharNumber != charNumber
                               || list[level].ProgramName != program || list[level].ProgramRepeatNumber != repeatNumber;
            list[level] = prop;

            int macroLevel = old.MacroLevel;
            // Seeded with the previous macro level and passed by reference to the kernel call.
            Direct.Channel.Programs.GetMacroLevelValue(iCh, iMode, ref macroLevel);
            // Running means below the main program or past its first character: level 0 with
            // charNumber 0 gives 0, and level 0 with charNumber 15 gives 1.
            int run = level > 0 || charNumber > 0 ? 1 : 0;

            ChProgLevelMdiAut[iCh, iMode].PrgList = list;
            ChProgLevelMdiAut[iCh, iMode].ProgramLevel = level;
            ChProgLevelMdiAut[iCh, iMode].MacroLevel = macroLevel;
            ChProgLevelMdiAut[iCh, iMode].IterNumber = iterNumb;
            ChProgLevelMdiAut[iCh, iMode].ProgramRun = run;

            // Events fire after the array is updated, so handlers that read ChProgLevelMdiAut see
            // the new values.
            if (lineChanged)
                EventNewLineLevelFire(iCh, iMode, level, charNumber, bracket, iterNumb);
            // Compared with the run flag stored before this refresh.
            if (iForce || run != old.ProgramRun)
                EventProgramRunFire(iCh, iMode, run);
        }

        /// <summary>
        /// Loads the file into the channel (AUTO when iAut, else MDI). 1 when the kernel took it; else
        /// oErrText tells why.
        /// </summary>
        public static int SetProgramNameToRT(bool iAut, int iCh, string iFileName, ref string oErrText)
        {
            // Returns 0 without touching oErrText.
            if (string.IsNullOrEmpty(iFileName))
                return 0;
            // Lower-cased so "PART.NC" gives ".nc" and is accepted.
            if (!CheckFileExtensionForNC(Path.GetExtension(iFileName).ToLower()))
            {
                oErrText = "Not an NC program: " + iFileName;
                return -1;
            }
            string dir = Path.GetDirectoryName(iFileName);
            // A trailing separator is added to a non-empty directory; a bare file name leaves dir
            // empty.
            if (dir.Length > 0 && dir[dir.Length - 1] != Path.DirectorySeparatorChar)
                dir += Path.DirectorySeparatorChar;
            // Directory, base name and extension keep their original case; mode 1 is AUTO, 0 is
            // MDI.
            int ret = Direct.Channel.Programs.SetProgram(iCh, iAut ? 1 : 0, dir, Path.GetFileNameWithoutExtension(iFileName), Path.GetExtension(iFileName));
            if (ret == 1)
            {
                lock (MRUfileList)
                {
                    // Moves an existing entry to the front instead of duplicating it; Remove
                    // matches the exact string, including case.
                    MRUfileList.Remove(iFileName);
                    MRUfileList.Insert(0, iFileName);
                    // After the insert the count is at most MRUfileListMax + 1, so removing one
                    // entry at index MRUfileListMax restores the limit.
                    if (MRUfileList.Count > MRUfileListMax)
                        MRUfileList.RemoveAt(MRUfileListMax);
                    MRUfileListChanged = true;
                }
            }
            else if (oErrText != null && oErrText.Length == 0)
                oErrText = "Program not loaded (" + ret + ")";
            return ret;
        }

        /// <summary>
        /// Sends one block to the channel to execute. Greater than 0 when the kernel took it.
        /// </summary>
        public static int SetNewBlock(string iBlock, int iCh, ref string oErrText)
        {
            // ActiveSingleBlock changes only when the kernel accepts the block.
            int ret = Direct.Channel.Programs.SetBlock(iCh, iBlock);
            if (ret > 0)
                ActiveSingleBlock[iCh] = iBlock;
            else if (oErrText != null)
                oErrText = "Block not taken (" + ret + ")";
            return ret;
        }

        public static bool CheckFileExtensionForNC(string iExtension)
        {
            // An exact, case-sensitive match that includes the dot.
            return Array.IndexOf(NCExtensions, iExtension) >= 0;
        }

        /// <summary>
        /// Writes the machine positions of the axes of the channel into the message log.
        /// </summary>
        public static void SetMPosToLog(int iCh)
        {
            string text = "MPos:";
            int number = Direct.Channel.Positions.GetAxisNumber(iCh);
            for (int a = 0; a < number; a++)
            {
                Direct.Channel.Positions.sAxisData data = new Direct.Channel.Positions.sAxisData();
                // Axes whose position cannot be read are skipped, so the numbering can have gaps.
                if (Direct.Channel.Positions.GetAxisPosition(iCh, a, ref data) < 0)
                    continue;
                // Axes are numbered from 1, and the invariant culture always gives a decimal
                // point: for example "MPos: 1=12.5 3=0" when axis 2 failed.
                text += " " + (a + 1) + "=" + data.Machine_ActPos.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, iCh, 0, 0, text);
        }

        /// <summary>
        /// Saves the list of recently started programs (Common.Path.Config) when it changed.
        /// </summary>
        public static void MRUfileListSave()
        {
            lock (MRUfileList)
            {
                // Nothing is written when no program was loaded since the last save.
                if (!MRUfileListChanged)
                    return;
                try
                {
                    File.WriteAllLines(Common.Path.Config + MRUfileListName, MRUfileList.ToArray());
                    // Stays set if the write throws, so the next call tries again.
                    MRUfileListChanged = false;
                }
                catch (Exception) { }
            }
        }

        private static void MRUfileListLoad()
        {
            lock (MRUfileList)
            {
                try
                {
                    string file = Common.Path.Config + MRUfileListName;
                    // A missing file keeps the current list; a read error is swallowed.
                    if (File.Exists(file))
                    {
                        MRUfileList.Clear();
                        MRUfileList.AddRange(File.ReadAllLines(file));
                    }
                }
                catch (Exception) { }
            }
        }

        #region Events
        private static EventProgramRunDelegate _rProgramRun;
        public static event EventProgramRunDelegate EventProgramRun
        {
            add { _rProgramRun += value; }
            remove { _rProgramRun -= value; }
        }

        private static void EventProgramRunFire(int chIndex, int chModes, int chRun)
        {
            if (_rProgramRun == null)
                return;
            // Control.Invoke runs the handlers on the control's thread and blocks the polling
            // caller until they return.
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rProgramRun, chIndex, chModes, chRun, new EventArgs());
            else
                _rProgramRun(chIndex, chModes, chRun, new EventArgs());
        }

        private static EventNewLineLevelDelegate _rNewLineLevel;
        public static event EventNewLineLevelDelegate EventNewLineLevel
        {
            add { _rNewLineLevel += value; }
            remove { _rNewLineLevel -= value; }
        }

        private static void EventNewLineLevelFire(int chIndex, int chModes, int levNumber, int charnumber, int bracketLevel, int iterNr)
        {
            if (_rNewLineLevel == null)
                return;
            // Same marshalling as EventProgramRunFire.
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rNewLineLevel, chIndex, chModes, levNumber, charnumber, bracketLevel, iterNr);
            else
                _rNewLineLevel(chIndex, chModes, levNumber, charnumber, bracketLevel, iterNr);
        }
        #endregion Events
    }
}
