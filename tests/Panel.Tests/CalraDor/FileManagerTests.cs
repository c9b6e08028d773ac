using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalraDor;
using Xunit;

namespace Panel.Tests.CalraDorTests
{
    /// <summary>
    /// The file manager: two DirectoryWnd panes wired as a window of the program wires them (each knows its window:
    /// GetThisForm, whose soft-key menu the copy dialog takes over); copy and delete
    /// run through VELRETORCopyForm and the CopyClass / DeleteClass threads. The free space comes from the
    /// kernel32 stand-in, the delete into the recycle folder goes through the shell32 stand-in, whose
    /// recycle folder the test points into its temp folder (SHELL32_STANDIN_RECYCLER).
    /// </summary>
    [Collection("CalraDor")]
    public class FileManagerTests : IDisposable
    {
        readonly string tmp = Path.Combine(Path.GetTempPath(), "calrador-fm-" + Guid.NewGuid().ToString("N")) + "/";

        public FileManagerTests()
        {
            Directory.CreateDirectory(tmp + "src");
            Directory.CreateDirectory(tmp + "dst");
            Environment.SetEnvironmentVariable("SHELL32_STANDIN_RECYCLER", tmp + "RECYCLER");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SHELL32_STANDIN_RECYCLER", null);
            Directory.Delete(tmp, true);
        }

        static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return condition();
        }

        [Fact]
        public void CopiesAFileAndDeletesOneIntoTheRecycleFolder()
        {
            string src = tmp + "src/", dst = tmp + "dst/";
            File.WriteAllText(src + "A.nc", "N10 G0 X1\r\n");
            File.WriteAllText(src + "B.nc", "N20 M30\r\n");
            using (TelmeDor.VELRETORForm host = new TelmeDor.VELRETORForm())
            {
                DirectoryWnd left = new DirectoryWnd(), right = new DirectoryWnd();
                left.Index = 0;
                right.Index = 1;
                foreach (DirectoryWnd pane in new[] { left, right })
                {
                    pane.GetThisForm = host;
                    pane.MainWndLeft = left;
                    pane.MainWndRight = right;
                    host.Controls.Add(pane);
                }
                right.Left = 300;
                host.Show();
                left.RefreshListView(src);
                right.RefreshListView(dst);
                Assert.True(WaitFor(() => left.DiskFreeSpace > 0 && right.DiskFreeSpace > 0));   // kernel32 stand-in: statvfs

                Assert.True(left.CopyBreakable(src, dst, false, new[] { "A.nc" }));
                Assert.Equal("N10 G0 X1\r\n", File.ReadAllText(dst + "A.nc"));
                Assert.True(File.Exists(src + "A.nc"));

                Assert.True(left.DelBreakable(src, null, true, new[] { "B.nc" }));
                Assert.False(File.Exists(src + "B.nc"));
                host.Close();
            }
            // in the recycle folder: the file under its recycle name, and its info (stored name, name, folder, time)
            string[] info = File.ReadAllLines(Assert.Single(Directory.GetFiles(tmp + "RECYCLER", "*.$info")));
            Assert.Equal("B.nc", info[1]);
            Assert.Equal(src, info[2]);
            Assert.Equal("N20 M30\r\n", File.ReadAllText(tmp + "RECYCLER/" + info[0]));
        }
    }
}
