/*
 * Shows NCTViewer docked in a shown Form, opens a temporary program file in it, and checks what
 * the viewer holds once its reader thread has delivered the lines. The reader and the search
 * answer through the message loop, so every wait goes through PumpUntil, which pumps until a
 * condition holds or a deadline passes. The tests cover a comment spanning two lines, forward
 * search by text and by line number, a missing file, and a file over Config.FileSizeLimit read as
 * a window. Temporary files and the changed limit are restored in finally.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TelmeDor;
using Xunit;

namespace Panel.Tests.TelmeDorTests
{
    /// <summary>The NC viewer: its reader thread fills it from a program file, its search finds a text (in the lines read, and in the file for a big one read as a window); a missing file.</summary>
    public class NCTViewerTests
    {
        /// <summary>Pumps the form's messages (the reader and the search answer through them) until done holds.</summary>
        private static void PumpUntil(Func<bool> done, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // Running out of time does not fail here; the assertion after each call reports a
            // result that never came.
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // One more pump handles messages queued by the step that made done true.
            Application.DoEvents();
        }

        [Fact]
        public void Viewer_LoadsAProgramFile_AndFindsAText()
        {
            string file = Path.Combine(Path.GetTempPath(), "telmedor_test_" + Guid.NewGuid().ToString("N") + ".nc");
            // This gives six lines: "%" at index 0, a comment opened by "(" on index 1 and closed
            // by ")" on index 2, then N20, N30 and M30 at indexes 3 to 5.
            File.WriteAllText(file, "%\nN10 G00 X0 Y0 (START\nPOINT) M03\nN20 G01 X10 F100\nN30 G01 Y10\nM30\n");
            try
            {
                using (Form form = new Form { Width = 500, Height = 400 })
                {
                    NCTViewer viewer = new NCTViewer { Dock = DockStyle.Fill, StatusVisible = true };
                    form.Controls.Add(viewer);
                    form.Show();
                    Assert.True(viewer.OpenText(file, true, 0));
                    PumpUntil(() => viewer.Lines.Count == 6);

                    Assert.Equal(6, viewer.Lines.Count);
                    Assert.Equal("N20 G01 X10 F100\n", viewer.Lines[3].strLine);
                    // the comment opened on line 2 runs on into line 3 and closes there
                    Assert.True(viewer.Lines[2].IsBracket);
                    Assert.False(viewer.Lines[2].BracketList[0].OpenBracket);
                    Assert.Equal(6, viewer.Lines[2].BracketList[0].iCharNumber);

                    // Setting the text alone already moves to the first match, "N20 G01" on index
                    // 3, without pressing the search key.
                    viewer.Settextbox("G01");
                    PumpUntil(() => viewer.GetLine() == 3);
                    Assert.Equal(3, viewer.GetLine());
                    viewer.SearchString(true, false);
                    PumpUntil(() => viewer.GetLine() == 4);
                    Assert.Equal("N30 G01 Y10\n", viewer.GetActLine());
                    viewer.SearchString(true, false);
                    // There is no later G01, so the line is given a full second to move and must
                    // stay at index 4.
                    PumpUntil(() => false, 1);
                    Assert.Equal(4, viewer.GetLine());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Viewer_SearchKeyGoesToTheLastLine_ForTheLineNumberAfterIt()
        {
            string file = Path.Combine(Path.GetTempPath(), "telmedor_test_" + Guid.NewGuid().ToString("N") + ".nc");
            File.WriteAllText(file, "N10 G00 X0\nN20 G01 X10\nM30\n");
            try
            {
                using (Form form = new Form { Width = 500, Height = 400 })
                {
                    NCTViewer viewer = new NCTViewer { Dock = DockStyle.Fill, StatusVisible = true, StatusSearchRowNumber = true };
                    form.Controls.Add(viewer);
                    form.Show();
                    Assert.True(viewer.OpenText(file, true, 0));
                    PumpUntil(() => viewer.Lines.Count == 3);

                    // With StatusSearchRowNumber the text is a line number. 4 is one past the last
                    // of three lines, and the viewer goes to the last one, index 2.
                    viewer.Settextbox("4");     // one past the last line
                    viewer.SearchString(true, false);   // its search key
                    Application.DoEvents();
                    Assert.Equal(2, viewer.GetLine());
                    Assert.Equal("M30\n", viewer.GetActLine());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Viewer_MissingFile_ShowsNotFound()
        {
            using (Form form = new Form())
            {
                NCTViewer viewer = new NCTViewer();
                form.Controls.Add(viewer);
                form.Show();
                string file = Path.Combine(Path.GetTempPath(), "telmedor_missing_" + Guid.NewGuid().ToString("N") + ".nc");
                // Opened with false, the missing file is refused; opened with true, it is accepted
                // and shows one line holding the not-found text.
                Assert.False(viewer.OpenText(file, false, 0));
                Assert.True(viewer.OpenText(file, true, 0));
                Assert.Equal(ResourceDirectory.ExceptionFileNotFound, Assert.Single(viewer.Lines).strLine);
            }
        }

        [Fact]
        public void Viewer_BigFile_ReadsAWindow_AndFindsATextFarOn()
        {
            string file = Path.Combine(Path.GetTempPath(), "telmedor_test_" + Guid.NewGuid().ToString("N") + ".nc");
            System.Text.StringBuilder program = new System.Text.StringBuilder();
            // This writes 500 lines of 11 to 15 characters, several thousand bytes, far over the
            // limit of 1000 set below.
            for (int i = 1; i <= 500; i++)
            {
                program.Append("N" + i * 10 + " G01 X" + i + "\n");
            }
            File.WriteAllText(file, program.ToString());
            long limit = Config.FileSizeLimit;
            Config.FileSizeLimit = 1000;
            try
            {
                using (Form form = new Form { Width = 500, Height = 400 })
                {
                    NCTViewer viewer = new NCTViewer { Dock = DockStyle.Fill, StatusVisible = true };
                    form.Controls.Add(viewer);
                    form.Show();
                    Assert.True(viewer.OpenText(file, true, 0));
                    PumpUntil(() => viewer.Lines.Count > 0);
                    // Only a window of the file is read, with DNC mode on: between 1 and 100
                    // lines, starting with the file's first line.
                    Assert.True(viewer.GetDNCmode());
                    Assert.InRange(viewer.Lines.Count, 1, 100);
                    Assert.Equal("N10 G01 X1\n", viewer.Lines[0].strLine);

                    viewer.Settextbox("N4500 ");
                    PumpUntil(() => viewer.GetActLine() == "N4500 G01 X450\n");
                    Assert.Equal("N4500 G01 X450\n", viewer.GetActLine());
                }
            }
            finally
            {
                Config.FileSizeLimit = limit;
                File.Delete(file);
            }
        }
    }
}
