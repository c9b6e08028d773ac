using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using CynoNex;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>
    /// The mill tool offset table (OffsetDataMill, the data of OffsetTableTool): a value typed into a row goes
    /// to the kernel; a text that is no number is refused before anything is sent; the table is exported as
    /// .nct text and such a file is imported into the kernel.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class MillToolOffsetTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static MillToolOffsetTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string dir = Path.Combine(Path.GetTempPath(), "cynonex_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string log;

        public MillToolOffsetTests()
        {
            Directory.CreateDirectory(dir);
            log = dir + "kernel.log";
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
            AlnoTo.Parameters.Params.InitVariablesOnly();      // a mill channel 1
            AlnoTo.Parameters.Params.ArrayChannelsUsed[0] = true;
            AlnoTo.Parameters.Params.Channel[0] = AlnoTo.Parameters.Params.Channel[0] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[0].Used = true;
            AlnoTo.Parameters.Params.Channel[0].Type = AlnoTo.Parameters.Params.FormTypeEnum.Mill;
            AlnoTo.Parameters.Params.ChIncrement[0] = 0;            // its increment (a started program leaves the kernel's)
            AlnoTo.Channel.ModalInfo.Init();                      // the modal G codes the table reads (G21)
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            Directory.Delete(dir, true);
        }

        string[] Log() => File.Exists(log) ? File.ReadAllLines(log) : new string[0];

        [Fact]
        public void ARowValueGoesToTheKernel()
        {
            OffsetDataMill mill = new OffsetDataMill(0, 10);
            File.Delete(log);
            OffsetDataBase.eOffsetResult r = mill.SetFieldValue(2, OffsetDataMill.ColIdx_LGeom, "12.5");
            Assert.Equal(OffsetDataBase.eOffsetResult.Success, r);
            // ToolCompMillSerialize.SetToolOffsetMill_LGeom (71202): channel, offset, value
            Assert.Contains("71202 0 2 12.5", Log());
        }

        [Fact]
        public void ATextThatIsNoNumberIsRefusedAndNotSent()
        {
            OffsetDataMill mill = new OffsetDataMill(0, 10);
            File.Delete(log);
            // the table's validating handler (OffsetTableTool) shows the error of the exception
            Assert.Throws<FormatException>(() => mill.SetFieldValue(2, OffsetDataMill.ColIdx_LGeom, "abc"));
            Assert.DoesNotContain(Log(), l => l.StartsWith("71202 "));
        }
    
        [Fact]
        public void TheTableIsExportedAsNcTextAndImportedIntoTheKernel()
        {
            OffsetDataMill mill = new OffsetDataMill(0, 3);
            string file = dir + "toffmill.nct";
            Assert.True(mill.Export(file, "2026-12-18"));
            string[] lines = File.ReadAllLines(file);
            Assert.EndsWith("(Ch1 Tool offset mill table  2026-12-18)", lines[0]);
            Assert.Contains("G21", lines);
            Assert.Contains(lines, l => l.StartsWith("#_OFS[3] = "));   // one block per tool offset N1..N3 (with the values the kernel keeps)

            // the same file with N2: length geometry 25.5, radius wear -0.1
            File.WriteAllLines(file, lines.Select(l => l.StartsWith("#_OFS[2] = ") ? "#_OFS[2] =  25.5" :
                                                       l.StartsWith("#_OFSDW[2] = ") ? "#_OFSDW[2] =  -0.1" : l));
            File.Delete(log);
            Exception error = null;
            System.Threading.Thread t = new System.Threading.Thread(() =>
            {
                try { mill.Import(file, 0, null); } catch (Exception ex) { error = ex; }
            });
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(60000), "the import did not return");
            Assert.Null(error);

            Assert.Contains("71202 0 1 25.5", Log());                  // SetToolOffsetMill_LGeom: channel, offset, value
            Assert.Contains(Log(), l => l.StartsWith("712") && l.EndsWith(" 0 1 -0.1"));
        }

        [Theory]
        [InlineData(13, "12", "71714 0 1 12")]       // the lathe table's cut length: ToolSolidLathe.SetCutLength
        [InlineData(14, "45", "71716 0 1 45")]       // its angle: ToolSolidLathe.SetFormAngle
        [InlineData(15, "30", "71722 0 1 30")]       // its bottom angle: ToolSolidLathe.SetLengthExtraE
        [InlineData(18, "2.5", "71720 0 1 2.5")]     // its extra length D: ToolSolidLathe.SetLengthExtraD
        public void AValueTypedIntoALatheToolColumnGoesToItsField(int column, string value, string sent)
        {
            AlnoTo.Measure.Axes.InitVariablesOnly();
            OffsetDataLathe lathe = new OffsetDataLathe(0);
            File.Delete(log);
            Assert.Equal(OffsetDataBase.eOffsetResult.Success, lathe.SetFieldValue(1, column, value));
            Assert.Contains(sent, Log());
        }

        [Theory]
        [InlineData(false, OffsetDataMill.ColIdx_LatheDir, 1, "71704 ")]   // mill-lathe tool direction radial: ToolSolidLathe.SetToolDir
        [InlineData(true, 10, 21, "71702 ")]                               // the lathe table's tool type (turning): ToolSolidLathe.SetType
        [InlineData(true, 17, "2.5", "71718 ")]                            // the lathe table's extra length C: ToolSolidLathe.SetLengthExtraC
        public void UndoOfALatheToolFieldSetsThatFieldBack(bool lathe, int column, object value, string set)
        {
            AlnoTo.Measure.Axes.InitVariablesOnly();
            OffsetDataBase table = lathe ? (OffsetDataBase)new OffsetDataLathe(0) : new OffsetDataMill(0, 10);
            Assert.Equal(OffsetDataBase.eOffsetResult.Success, table.SetFieldValue(1, column, value));
            File.Delete(log);
            System.Threading.Thread t = new System.Threading.Thread(() => COffset.WoffDataUndoRedo(COffset.WoffUndoList[0], true, 0));
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(60000), "the undo did not return");
            Assert.Contains(Log(), l => l.StartsWith(set));
        }

        [Fact]
        public void AToolWithoutTurningTypeGetsNoImageFromTheQOrDirectionColumn()
        {
            Exception error = null;
            int image = 0;
            System.Threading.Thread t = new System.Threading.Thread(() =>
            {
                try
                {
                    AlnoTo.Measure.Axes.InitVariablesOnly();               // the axes' diameter states that the X/Y columns read
                    COffsetInterface.EnabledMillLatheCorr[0] = true;       // mill-lathe: Q, direction and the turning tool types shown
                    OffsetDataMill mill = new OffsetDataMill(0, 3);
                    using (OffsetTableTool table = new OffsetTableTool(0, 0, FormClassEnum.formToffMillTable, ""))
                    {
                        typeof(OffsetTableBase).GetProperty("OffsetData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(table, mill);
                        typeof(OffsetTableBase).GetMethod("InitTable", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, null);
                        DataListView list = (DataListView)typeof(OffsetTableBase).GetField("dataListViewTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(table);
                        typeof(OffsetTableBase).GetMethod("DataReFresh", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, null);
                        image = list.Items[0].ImageIndex;
                        table.CloseItReally();
                    }
                }
                catch (Exception ex) { error = ex; }
                finally { COffsetInterface.EnabledMillLatheCorr[0] = false; }
            });
            t.SetApartmentState(System.Threading.ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(60000), "the table did not return");
            if (error != null) throw new Exception(error.ToString());
            // N1: Q 0 and direction axial (each the first of its list), tool type 0: none of the turning types, so no image
            Assert.Equal(-1, image);
        }

        [Fact]
        public void TheOffsetsOfTheThirdChannelFollowThoseOfTheSecond()
        {
            int common = COffsetInterface.ToolOffsetCommonM;
            int[] counts = (int[])COffsetInterface.ToolOffsetOfChannels.Clone();
            try
            {
                // 10 common offsets; channels 1..3 hold 40, 30 and 20 numbers, the common ones among them
                COffsetInterface.ToolOffsetCommonM = 10;
                COffsetInterface.ToolOffsetOfChannels[0] = 40;
                COffsetInterface.ToolOffsetOfChannels[1] = 30;
                COffsetInterface.ToolOffsetOfChannels[2] = 20;
                var mill = AlnoTo.Parameters.Params.FormTypeEnum.Mill;
                Assert.Equal(4, COffset.CalGlobalToolOffsetNumberStatic(5, 2, mill));      // a common one
                Assert.Equal(59, COffset.CalGlobalToolOffsetNumberStatic(30, 1, mill));    // the last one of channel 2
                Assert.Equal(60, COffset.CalGlobalToolOffsetNumberStatic(11, 2, mill));    // the first own one of channel 3
                Assert.Equal(60, COffset.CalGlobalToolOffsetNumber(2, 10, mill));
            }
            finally
            {
                COffsetInterface.ToolOffsetCommonM = common;
                Array.Copy(counts, COffsetInterface.ToolOffsetOfChannels, counts.Length);
            }
        }
    }
}
