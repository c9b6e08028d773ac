/*
 * Runs viewer searches on worker threads: SearchTextClass finds a text either in the viewer's
 * loaded lines or by reading the file again, and SearchNrTextClass counts the file's lines to find
 * where a given line starts. The caller sets the public options (and filePos in DNC mode) before
 * DoWork, and reads filePos and brLevel back once the answer arrives. Each DoWork posts its answer
 * or error to the viewer with BeginInvoke and sets WorkRunFinish in its finally block. WorkBreak,
 * set from another thread, stops the loop at the next line and suppresses any answer not yet
 * delivered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace TelmeDor
{
    /// <summary>
    /// Text search of an NCTViewer (DoWork runs on the viewer's ViewSearchThread). From the selected line and the
    /// last hit in it (searchStart) it looks forward (WorkFront) or back for the text, the hit itself included when
    /// WorkFirst (the text was just typed), case-blind when WorkLower, and answers SearchReady(column, line), -1: not
    /// found. In the lines read; in DNC mode in the file, where filePos (the viewer's window start) becomes the start
    /// of the line hit, brLevel its bracket level and the line is counted from the window start.
    /// </summary>
    public class SearchTextClass
    {
        private readonly NCTViewer parent;
        private readonly string text;
        /// <summary>
        /// Column of the last hit in the selected line; a negative value means there is none, so
        /// the first line is searched whole and, in DNC mode, the start column counts as 0.
        /// </summary>
        private readonly int searchStart;
        private readonly int openCt;
        /// <summary>
        /// Only its Name is used: SearchFile opens the file again with a stream of its own.
        /// </summary>
        private readonly FileStream fStream;
        /// <summary>
        /// Only read for its CurrentEncoding; when it is null, Config.EncodingDefault is used
        /// instead.
        /// </summary>
        private readonly StreamReader readStream;
        /// <summary>
        /// Volatile because the UI thread sets it while the worker loop and the posted delegates
        /// read it.
        /// </summary>
        private volatile bool workBreak;

        /// <summary>
        /// Options read by DoWork; they must be set before it runs.
        /// </summary>
        public bool WorkFront;
        public bool WorkFirst;
        public bool WorkLower;
        public bool Dncmode;
        /// <summary>
        /// In DNC mode both input and output: on entry it is the position of the viewer's window
        /// start, and after a hit it is the position of the hit line's start; a miss leaves it
        /// unchanged.
        /// </summary>
        public int filePos;
        /// <summary>
        /// Bracket level in front of the hit line, written only on a hit in DNC mode.
        /// </summary>
        public int brLevel;

        public SearchTextClass(NCTViewer parent, string text, int searchStart, int openCt, FileStream fStream, StreamReader readStream)
        {
            this.parent = parent;
            this.text = text;
            this.searchStart = searchStart;
            this.openCt = openCt;
            this.fStream = fStream;
            this.readStream = readStream;
        }

        public bool WorkBreak
        {
            get { return workBreak; }
            set { workBreak = value; }
        }

        /// <summary>
        /// Set in the finally block, so it turns true after a hit, a miss, a break, an error or an
        /// abort alike.
        /// </summary>
        public bool WorkRunFinish { get; private set; }

        /// <summary>File position the search has come to (DNC mode).</summary>
        public long SearchPos { get; private set; }

        public void DoWork()
        {
            try
            {
                // index stays -1 unless a search reports a hit; indexLine defaults to 0.
                int index = -1, indexLine = 0;
                StringComparison compare = WorkLower ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                bool found = Dncmode ? SearchFile(compare, ref index, ref indexLine) : SearchLines(compare, ref index, ref indexLine);
                // A backward file search stopped by WorkBreak after a hit has already written
                // index, so a miss is forced back to -1 here.
                if (!found)
                {
                    index = -1;
                }
                // The answer runs on the viewer's thread, where WorkBreak is checked again, so a
                // search cancelled after it finished but before the delegate ran reports nothing.
                parent.BeginInvoke(new Action(delegate
                {
                    if (!workBreak)
                    {
                        parent.SearchReady(index, indexLine);
                    }
                }));
            }
            catch (ThreadAbortException)
            {
                // Cancels the abort, so the thread ends normally after the catch instead of the
                // exception being raised again.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                try
                {
                    // Errors go to the viewer with openCt; if BeginInvoke itself throws, for
                    // instance because the viewer's handle is gone, the error is dropped.
                    parent.BeginInvoke(parent.SetErrorMess, "Viewer search: " + ex.Message, 0, 0L, 0L, 0, openCt, 0, "");
                }
                catch
                {
                }
            }
            finally
            {
                WorkRunFinish = true;
            }
        }

        /// <summary>Column of the hit in s: the first from 'from' on (forward) or the last up to 'limit' (back).</summary>
        private int Find(string s, int from, int limit, StringComparison compare)
        {
            // Forward: the from < s.Length check keeps IndexOf from starting at or past the end.
            // For s "abcabc" and text "bc", from 2 gives 4 and from 6 gives -1.
            if (WorkFront)
            {
                return from < s.Length ? s.IndexOf(text, from, compare) : -1;
            }
            // Backward: walks every hit from the left, restarting one column after each hit so
            // overlapping hits count, and keeps the last one that starts at or before limit. Hits
            // of "bc" in "abcabc" are at 1 and 4, so limit 3 gives 1 and a negative limit gives
            // -1.
            int last = -1;
            int pos = s.IndexOf(text, compare);
            while (pos >= 0 && pos <= limit)
            {
                last = pos;
                pos = pos + 1 < s.Length ? s.IndexOf(text, pos + 1, compare) : -1;
            }
            return last;
        }

        private bool SearchLines(StringComparison compare, ref int index, ref int indexLine)
        {
            List<ViewerStruct> lines = parent.Lines;
            int line = Math.Max(parent.GetLine(), 0);
            // Only the first line searched is narrowed by searchStart: WorkFirst keeps the hit at
            // searchStart, otherwise that hit is skipped. With searchStart 5, a forward search
            // starts at column 5 or 6 and a backward one stops at 5 or 4; with searchStart 0 and
            // no WorkFirst, limit -1 skips that line backward.
            int from = searchStart < 0 ? 0 : (WorkFirst ? searchStart : searchStart + 1);
            int limit = searchStart < 0 ? int.MaxValue : (WorkFirst ? searchStart : searchStart - 1);
            // Walks down or up from the selected line to either end of the list; every other line
            // is searched whole, and a null line counts as empty.
            for (int i = line; i >= 0 && i < lines.Count; i += WorkFront ? 1 : -1)
            {
                if (workBreak)
                {
                    return false;
                }
                int pos = Find(lines[i].strLine ?? "", i == line ? from : 0, i == line ? limit : int.MaxValue, compare);
                if (pos >= 0)
                {
                    index = pos;
                    indexLine = i;
                    return true;
                }
            }
            return false;
        }

        private bool SearchFile(StringComparison compare, ref int index, ref int indexLine)
        {
            // Reference position: GetReadPosStart() plus the searchStart column, counted the same
            // way as linePos below. withCurrent says whether a hit starting exactly there is
            // allowed.
            long current = parent.GetReadPosStart() + Math.Max(searchStart, 0);
            bool withCurrent = WorkFirst || searchStart < 0;
            Encoding enc = readStream != null ? readStream.CurrentEncoding : Config.EncodingDefault;
            // A separate read-only stream opened by name and shared for read, write and delete, so
            // the search never reads through or moves the viewer's own stream.
            using (FileStream fs = new FileStream(fStream.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (StreamReader reader = new StreamReader(fs, enc))
            {
                StringBuilder sb = new StringBuilder();
                long linePos = 0, hitPos = -1;
                int lineNr = 0, windowLine = -1, level = 0, hitLine = 0, hitLevel = 0;
                string s;
                // Positions are sums of the string lengths ReadLine returns, counted from the file
                // start, so they count characters, not bytes.
                while ((s = ViewClass.ReadLine(reader, sb)) != null)
                {
                    if (workBreak)
                    {
                        return false;
                    }
                    // Updated at each line, so another thread can see how far the search has come.
                    SearchPos = linePos;
                    // windowLine is the number of the first line starting at or after filePos, the
                    // window start; the hit line is given relative to it.
                    if (windowLine < 0 && linePos >= filePos)
                    {
                        windowLine = lineNr;
                    }
                    // Backward: a line that starts after the reference cannot hold an earlier hit,
                    // so reading ends here.
                    if (!WorkFront && linePos > current)
                    {
                        break;
                    }
                    // Forward start column: the reference's offset in this line, plus 1 to skip
                    // the current hit, clamped to 0..int.MaxValue. With current 120 and a line
                    // starting at 100, it is 21, or 20 with withCurrent. Later lines start at
                    // column 0, and earlier lines get a start past their end and so give no hit.
                    int from = WorkFront ? (int)Math.Max(0, Math.Min(current - linePos + (withCurrent ? 0 : 1), int.MaxValue)) : 0;
                    // Backward last allowed column: the reference's offset, less 1 without
                    // withCurrent. With current 120 and a line starting at 100, it is 19; earlier
                    // lines allow any column, and a line starting exactly at current gets 0 or -1.
                    int limit = WorkFront ? int.MaxValue : (int)Math.Min(current - linePos - (withCurrent ? 0 : 1), int.MaxValue);
                    // A negative limit leaves the line out, as for a line starting at the
                    // reference when the current hit is excluded.
                    int pos = limit < 0 ? -1 : Find(s, from, limit, compare);
                    // Backward keeps overwriting the hit while it reads on, so the last hit before
                    // the reference wins; forward takes the first hit.
                    if (pos >= 0)
                    {
                        hitPos = linePos;
                        index = pos;
                        hitLine = lineNr;
                        hitLevel = level;
                        if (WorkFront)
                        {
                            break;
                        }
                    }
                    // hitLevel was taken before this call, so it is the bracket level in front of
                    // the hit line.
                    ViewClass.MakeLine(s, ref level);
                    linePos += s.Length;
                    lineNr++;
                }
                if (hitPos < 0)
                {
                    return false;
                }
                indexLine = windowLine < 0 || hitLine < windowLine ? -1 : hitLine - windowLine;
                filePos = (int)hitPos;
                brLevel = hitLevel;
                return true;
            }
        }
    }

    /// <summary>
    /// Line-number search of an NCTViewer in DNC mode (ViewSearchThread2): counts the lines of the file up to row
    /// (0-based) and answers SearchNrReady(start of the line before it, its length - 1), -2 for the first line, -1 when
    /// the file has fewer lines. While it counts, the viewer's status shows how far it has come.
    /// </summary>
    public class SearchNrTextClass
    {
        /// <summary>
        /// Every time this many lines have been counted, the viewer's status gets the count.
        /// </summary>
        private const int progressLines = 100000;

        private readonly NCTViewer parent;
        /// <summary>
        /// Target line, 0-based.
        /// </summary>
        private readonly int row;
        private readonly int openCt;
        private volatile bool workBreak;

        public SearchNrTextClass(NCTViewer parent, int row, int openCt)
        {
            this.parent = parent;
            this.row = row;
            this.openCt = openCt;
        }

        public bool WorkBreak
        {
            get { return workBreak; }
            set { workBreak = value; }
        }

        public bool WorkRunFinish { get; private set; }

        public void DoWork()
        {
            try
            {
                int index = -1, indexLine = 0;
                // A row of 0 or less is answered at once with -2, without opening the file.
                if (row <= 0)
                {
                    index = -2;
                }
                else
                {
                    string fileName = parent.GetFileName();
                    Encoding enc;
                    // The encoding comes from Config.DetectUTF8 on the file name, not from any
                    // stream the viewer holds.
                    Config.DetectUTF8(fileName, out enc);
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    using (StreamReader reader = new StreamReader(fs, enc))
                    {
                        StringBuilder sb = new StringBuilder();
                        long linePos = 0;
                        int lineNr = 0;
                        string s;
                        while ((s = ViewClass.ReadLine(reader, sb)) != null)
                        {
                            if (workBreak)
                            {
                                // A return inside the try: finally still sets WorkRunFinish, and
                                // nothing is reported.
                                return;
                            }
                            // Reading stops once line row is reached, because its content is never
                            // needed.
                            if (lineNr == row)
                            {
                                break;
                            }
                            // Line row-1: with line lengths 10, 12 and 8 and row 3, index becomes
                            // 22 and indexLine becomes 7.
                            if (lineNr == row - 1)
                            {
                                index = (int)linePos;
                                indexLine = s.Length - 1;
                            }
                            linePos += s.Length;
                            lineNr++;
                            // Progress report: no error text, only the line count.
                            if (lineNr % progressLines == 0)
                            {
                                Report(parent.SetErrorMess, null, lineNr);
                            }
                        }
                        // The file ended before line row-1 was read. A file of exactly row lines
                        // still answers with the start of its last line.
                        if (lineNr < row)
                        {
                            index = -1;
                        }
                    }
                }
                int foundIndex = index, foundLine = indexLine;
                parent.BeginInvoke(new Action(delegate
                {
                    if (!workBreak)
                    {
                        parent.SearchNrReady(foundIndex, foundLine);
                    }
                }));
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                try
                {
                    Report(parent.SetErrorMess, "Viewer search: " + ex.Message, 0);
                }
                catch
                {
                }
            }
            finally
            {
                WorkRunFinish = true;
            }
        }

        /// <summary>
        /// Posts a status or error to target on the viewer's thread, with the line count, openCt
        /// and the viewer's file name at that moment; it is dropped if WorkBreak is set by the time
        /// it runs.
        /// </summary>
        private void Report(NCTViewer.ReadReadyDelegate target, string errorText, int lines)
        {
            parent.BeginInvoke(new Action(delegate
            {
                if (!workBreak)
                {
                    target(errorText, lines, 0L, 0L, 0, openCt, 0, parent.GetFileName());
                }
            }));
        }
    }
}
