using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using SeldeDex;
using VELRETORInternal;
using Xunit;
using PalletLib = AlnoTo.Direct.PalletManagement.PalletTable;

namespace Panel.Tests.SeldeDexTests
{
    /// <summary>
    /// The pallet table's jobs as its menu runs them (PalletGlobal): a new pallet goes to the kernel's table, the table is
    /// exported as CSV while the kernel holds it for saving. The kernel stand-in's log (KERNEL_STANDIN_LOG) shows the requests.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class PalletTableTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static PalletTableTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string log = Path.Combine(Path.GetTempPath(), "pallet_" + Guid.NewGuid().ToString("N") + ".log");
        readonly string csv = Path.Combine(Path.GetTempPath(), "pallet_" + Guid.NewGuid().ToString("N") + ".csv");

        public PalletTableTests()
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
            File.Delete(csv);
        }

        [Fact]
        public void ANewPalletReachesTheKernelsTable()
        {
            Assert.Equal(0, PalletGlobal.AddNewPallet(1, 0, PalletLib.ePalletSt.WaitingToReady, 5, "P1"));
            // setPallet_AddNew (110111): cartridge 1, place 0, pallet id 0, state 3, priority 5, name, with the mutex
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("110111 1 0 0 3 5 \"P1\""));
        }

        [Fact]
        public void APalletOutsideTheManualCartridgeIsRefused()
        {
            Assert.Equal(-6, PalletGlobal.AddNewPallet(2, 0, PalletLib.ePalletSt.Empty, 1, "P2"));
            Assert.DoesNotContain(File.ReadAllLines(log), l => l.StartsWith("110111 "));
        }

        [Fact]
        public void TheTableIsExportedAsCsvWhileTheKernelHoldsIt()
        {
            Assert.Equal(0, PalletGlobal.ToolCSVExport(csv, true, false));
            string[] rows = File.ReadAllLines(csv);
            Assert.Equal("PALLET_START,", rows[0]);
            Assert.StartsWith("RowId,ID,Cartridge,Place,Name,State,Priority,", rows[1]);
            Assert.Equal("PALLET_END,", rows.Last());
            // the table is locked for saving (110001) before it is read and released (110002) after
            string[] ids = File.ReadAllLines(log).Select(l => l.Split(' ')[0]).ToArray();
            Assert.True(Array.IndexOf(ids, "110001") >= 0 && Array.LastIndexOf(ids, "110002") > Array.IndexOf(ids, "110001"));
        }

        [Fact]
        public void AnImportWithoutItsStartLineLeavesTheTableAsItWas()
        {
            File.WriteAllLines(csv, new[] { "RowId,ID,Cartridge,Place,Name,State,Priority,", "1,5,0,0,P1,0,10,", "PALLET_END," });
            using (CSV_ExportImport import = new CSV_ExportImport(false, csv, true))
            {
                import.Handle.ToString();
                Assert.Equal(-1, import.ToolCSVImport(csv, true));
            }
            // the table is not cleared (setPallet_ClearTable, 110006) and is released (110002)
            string[] ids = File.ReadAllLines(log).Select(l => l.Split(' ')[0]).ToArray();
            Assert.DoesNotContain("110006", ids);
            Assert.Contains("110002", ids);
        }
    }
}
