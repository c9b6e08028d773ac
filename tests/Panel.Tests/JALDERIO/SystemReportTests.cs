using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using JALDERIO;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.JALDERIOTests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, not in parallel, and these share
    /// the kernel interface, the static XML path and the log variable.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class SystemReportTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        /// <summary>
        /// Runs once before the first test of the class and loads libNCTpthreadIO.so from the
        /// folder the Interface assembly was loaded from, its CodeBase turned into a local path.
        /// </summary>
        static SystemReportTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        /// <summary>
        /// Ends with a separator, so the report files and the Xml subfolder are built by plain
        /// string concatenation.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "jalderio_report_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string log = Path.Combine(Path.GetTempPath(), "jalderio-report-" + Guid.NewGuid().ToString("N") + ".log");
        /// <summary>
        /// The configured description folder, kept so Dispose can put it back.
        /// </summary>
        readonly string xmlPath = global::TelmeDor.Config.PathECATXml;

        public SystemReportTests()
        {
            Directory.CreateDirectory(dir + "Xml");
            global::TelmeDor.Config.PathECATXml = dir + "Xml" + Path.DirectorySeparatorChar;
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            global::TelmeDor.Config.PathECATXml = xmlPath;
            File.Delete(log);
            Directory.Delete(dir, true);
        }

        // The system report lists the EtherCAT slaves (named by the device description file) and the versions in SystemReport.csv
        // (and writes no HTML page); the machine type is asked of the kernel (Params.GetString, method 20106).
        [Fact]
        public void GenerateSystemReport_WritesCsvWithSlavesAndVersions()
        {
            File.WriteAllText(global::TelmeDor.Config.PathECATXml + "TestDrive.xml",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<EtherCATInfo><Vendor><Id>#x0000ABCD</Id><Name>Test vendor</Name></Vendor>" +
                "<Descriptions><Groups><Group><Type>Drives</Type><Name>Drives</Name></Group></Groups><Devices><Device Physics=\"YY\">" +
                "<Type ProductCode=\"#x00001234\" RevisionNo=\"#x00000001\">TD1</Type><Name>Test drive</Name><GroupType>Drives</GroupType>" +
                "</Device></Devices></Descriptions></EtherCATInfo>");
            string result = null;
            EtherCatWindow.Run(ec =>
            {
                // This slave's vendor, product code and revision match the description file, and
                // its empty name lets the report take "Test drive" from there; the deleted slave
                // below must not show up at all.
                ec.GetSlaveList.Add(new Slave("", 0x1234, 1, 7, 0xABCD, 1, 0));
                ec.GetSlaveList.Add(new Slave("Gone", 0x99, 1, 8, 0xABCD, 2, 0) { Deleted = true });
                result = ZentaDex.SystemReport.GenerateSystemReport(ec, dir, new List<string> { "HMI", "" }, new List<string> { "1.2\r\n3", "" }, "job7");
            });

            Assert.Equal("", result);
            string[] csv = File.ReadAllLines(dir + "SystemReport.csv");
            Assert.Equal("Job number;JOB7", csv[1]);
            Assert.Equal(new[] { "HMI;1.2 3", ";", ";", "Device name;Test drive", "Device index;2",
                "EtherCAT identifiers;Vendor: 0xABCD, Product code: 0x1234, Revision number: 0x1, Serial number: 7" }, new ArraySegment<string>(csv, 3, 6));
            Assert.DoesNotContain(csv, l => l.Contains("Gone"));
            Assert.False(File.Exists(dir + "SystemReport.html"));
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("20106 9040 "));
        }
    }
}
