using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace TelmeDor
{
    /// <summary>
    /// The background reader of an NCTViewer (DoWork runs on the viewer's ViewThread). It reads the file into
    /// lines with their comment brackets and hands them to the viewer on the viewer's thread: the first screenful
    /// and then the rest in parts (Lines + ReadNextScroll), at the end ReadReady. A file is read whole; in DNC mode
    /// (a file over Config.FileSizeLimit) only a window: from SetPreloadIndex lines before SetReadPosStart, as many
    /// lines as the viewer shows. A reader the viewer has replaced (WorkBreak) hands over nothing more.
    /// </summary>
    public class ViewClass
    {
        /// <summary>The viewer may abort a reader it replaces, which then catches the ThreadAbortException (Debug info's "Enabled Abort"); off, the reader stops at its WorkBreak (an abort, as at the sub program's step, can end the panel under Mono).</summary>
        public static bool bViewEnCatch = false;
        /// <summary>Reader runs started, ended, left at WorkBreak, ended by a ThreadAbortException, ended by another exception.</summary>
        public static int iNrStart, iNrEnd, iNrBreak, iNrCatch, iNrCatch1;

        private const int partLines = 2000;

        private NCTViewer parent;
        private readonly string fileName;
        private readonly bool dncMode;
        private readonly StreamReader readStream;
        private readonly int openCt;
        private long readPosStart;
        private long readPosSelect;
        private long readPos;
        private int readBrLevel;
        private int readCallNr;
        private int preloadIndex;
        private string sblock = "";
        private volatile bool workBreak;
        private volatile bool workRun;

        public ViewClass(NCTViewer parent, string filename, bool dncmode, long posSelect, FileStream fStream, StreamReader readStream, int openCt)
        {
            this.parent = parent;
            this.fileName = filename ?? "";
            this.dncMode = dncmode;
            this.readStream = fStream != null ? readStream : null;
            this.openCt = openCt;
            this.readPosSelect = posSelect;
            this.readPosStart = dncmode ? posSelect : 0;
        }

        /// <summary>The file is the program the NC runs: in DNC mode its bracket level at the start is SetReadBrLevel.</summary>
        public bool MyNCTread { get; set; }

        /// <summary>Lines the viewer shows.</summary>
        public int RowNumber { get; set; }

        /// <summary>The block of a block search (SBL): the reader points the viewer at the first line that begins with it.</summary>
        public string SetSblock { set { sblock = value ?? ""; } }

        public int SetReadCallNr { set { readCallNr = value; } }

        public int SetReadBrLevel { set { readBrLevel = value; } }

        public int SetPreloadIndex { set { preloadIndex = value; } }

        public long SetReadPosStart { set { readPosStart = value; } }

        public long SetReadPosSelect { set { Interlocked.Exchange(ref readPosSelect, value); } }

        public bool WorkBreak
        {
            get { return workBreak; }
            set { workBreak = value; }
        }

        public bool WorkRun
        {
            get { return workRun; }
        }

        /// <summary>File position of the first line read.</summary>
        public long GetReadPos
        {
            get { return readPos; }
        }

        public void SetParent(NCTViewer parent)
        {
            this.parent = parent;
        }

        public void DoWork()
        {
            workRun = true;
            iNrStart++;
            try
            {
                List<ViewerStruct> part = new List<ViewerStruct>();
                StringBuilder sb = new StringBuilder();
                long pos = 0;
                int level = 0;
                if (readStream != null)
                {
                    if (dncMode)
                    {
                        pos = LineStartBefore(readPosStart, preloadIndex);
                        if (MyNCTread)
                        {
                            level = readBrLevel;
                        }
                    }
                    readStream.BaseStream.Position = pos;
                    readStream.DiscardBufferedData();
                }
                readPos = pos;
                int maxLines = dncMode ? Math.Max(1, RowNumber + preloadIndex + 1) : int.MaxValue;
                int firstLines = Math.Max(1, RowNumber);
                int count = 0, indexMax = -1, maxLength = -1, refrInd = -1;
                bool first = true;
                long selectFor = -1;
                bool selectFound = false;
                long linePos = pos;
                string line;
                while (readStream != null && count < maxLines && (line = ReadLine(readStream, sb)) != null)
                {
                    if (workBreak)
                    {
                        iNrBreak++;
                        return;
                    }
                    long select = Interlocked.Read(ref readPosSelect);
                    if (select != selectFor)
                    {
                        selectFor = select;
                        selectFound = false;
                    }
                    if (!selectFound && (sblock.Length > 0 ? line.TrimStart().StartsWith(sblock) : select >= linePos && select < linePos + line.Length))
                    {
                        selectFound = true;
                        refrInd = count;
                    }
                    int length = line.TrimEnd('\r', '\n').Length;
                    if (length > maxLength)
                    {
                        maxLength = length;
                        indexMax = count;
                    }
                    part.Add(MakeLine(line, ref level));
                    count++;
                    linePos += line.Length;
                    if ((first && count >= firstLines) || part.Count >= partLines)
                    {
                        HandOver(part, first, refrInd);
                        part = new List<ViewerStruct>();
                        first = false;
                        refrInd = -1;
                    }
                }
                if (workBreak)
                {
                    iNrBreak++;
                    return;
                }
                HandOver(part, first, refrInd);
                Post(parent.ReadReady, "", indexMax, pos, linePos, dncMode ? 1 : 0, openCt, readCallNr, fileName);
                iNrEnd++;
            }
            catch (ThreadAbortException)
            {
                iNrCatch++;
                if (bViewEnCatch)
                {
                    Thread.ResetAbort();
                }
            }
            catch (Exception ex)
            {
                iNrCatch1++;
                try
                {
                    Post(parent.SetErrorMess, "Viewer read: " + ex.Message, 0, readPos, readPos, 0, openCt, readCallNr, fileName);
                    Post(parent.ReadReady, ex.Message, -1, readPos, readPos, 0, openCt, readCallNr, fileName);
                }
                catch
                {
                }
            }
            finally
            {
                workRun = false;
            }
        }

        /// <summary>Adds the lines read to the viewer's Lines (the first part replaces them) and lets it scroll.</summary>
        private void HandOver(List<ViewerStruct> lines, bool first, int refrInd)
        {
            NCTViewer viewer = parent;
            long select = Interlocked.Read(ref readPosSelect);
            int callNr = readCallNr;
            viewer.BeginInvoke(new Action(delegate
            {
                if (workBreak)
                {
                    return;
                }
                if (first)
                {
                    viewer.Lines.Clear();
                }
                viewer.Lines.AddRange(lines);
                viewer.ReadNextScroll(refrInd, select, openCt, callNr);
            }));
        }

        private void Post(NCTViewer.ReadReadyDelegate target, string errorText, int indexMax, long readpos, long readposEnd, int itype, int finNr, int finNrSub, string fname)
        {
            parent.BeginInvoke(new Action(delegate
            {
                if (!workBreak && target != null)
                {
                    target(errorText, indexMax, readpos, readposEnd, itype, finNr, finNrSub, fname);
                }
            }));
        }

        /// <summary>Start of the line count lines before the one that holds pos (bytes of the stream).</summary>
        private long LineStartBefore(long pos, int count)
        {
            Stream stream = readStream.BaseStream;
            long end = Math.Min(pos, stream.Length);
            byte[] buffer = new byte[4096];
            int found = 0;
            while (end > 0)
            {
                int size = (int)Math.Min(buffer.Length, end);
                long start = end - size;
                stream.Position = start;
                int got = 0;
                while (got < size)
                {
                    int read = stream.Read(buffer, got, size - got);
                    if (read <= 0)
                    {
                        break;
                    }
                    got += read;
                }
                for (int i = got - 1; i >= 0; i--)
                {
                    if (buffer[i] == '\n' && ++found > count)
                    {
                        return start + i + 1;
                    }
                }
                end = start;
            }
            return 0;
        }

        /// <summary>The next line with its line end ('\n'), or null at the end of the file.</summary>
        internal static string ReadLine(StreamReader reader, StringBuilder sb)
        {
            sb.Length = 0;
            int c;
            while ((c = reader.Read()) >= 0)
            {
                sb.Append((char)c);
                if (c == '\n')
                {
                    break;
                }
            }
            return sb.Length == 0 ? null : sb.ToString();
        }

        /// <summary>A viewer line with the comment brackets of the outer level; level carries over to the next line.</summary>
        internal static ViewerStruct MakeLine(string line, ref int level)
        {
            ViewerStruct vstr = new ViewerStruct();
            vstr.strLine = line;
            vstr.iCharNumber = line.Length;
            vstr.IsBracket = level > 0;
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '(')
                {
                    if (level == 0)
                    {
                        AddBracket(ref vstr, i, true);
                    }
                    level++;
                }
                else if (line[i] == ')' && level > 0)
                {
                    level--;
                    if (level == 0)
                    {
                        AddBracket(ref vstr, i + 1, false);
                    }
                }
            }
            return vstr;
        }

        private static void AddBracket(ref ViewerStruct vstr, int charNumber, bool open)
        {
            if (vstr.BracketList == null)
            {
                vstr.BracketList = new List<BracketList>();
            }
            BracketList bracket = new BracketList();
            bracket.iCharNumber = charNumber;
            bracket.OpenBracket = open;
            vstr.BracketList.Add(bracket);
            vstr.IsBracket = true;
        }
    }
}
