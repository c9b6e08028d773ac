using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ServiceApps;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>
    /// The IO test screen against the kernel stand-in: a bit set on the selected register line and a register
    /// set from its hexadecimal box go to the kernel (KERNEL_STANDIN_LOG: PlcSetBit 30203, PlcSetReg 30204).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class IOTestTests : IDisposable
    {
        readonly string log = Path.Combine(Path.GetTempPath(), "melbedor_io_" + Guid.NewGuid().ToString("N") + ".log");
        /// <summary>
        /// Saved so Dispose can put back whatever protection was set before the test.
        /// </summary>
        readonly int accessProtect = AlnoTo.Common.State.NCAccessProtect.IntNumber;

        public IOTestTests()
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
            AlnoTo.Common.State.NCAccessProtect.IntNumber = 0;
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            AlnoTo.Common.State.NCAccessProtect.IntNumber = accessProtect;
            File.Delete(log);
        }

        string[] Requests(string methodId)
        {
            // Keeps the lines whose first word is the method number; with no log file nothing was
            // requested yet, and the result is empty.
            return File.Exists(log) ? File.ReadAllLines(log).Where(l => l.Split(' ')[0] == methodId).ToArray() : new string[0];
        }

        [Fact]
        public void BitAndRegisterAreSetInTheKernel()
        {
            using (IOTest screen = new IOTest(0, 0, FormClassEnum.ServiceIOTest, "IOTest"))
            {
                IOTestCtrl lines = OscilloscopeTests.Field<IOTestCtrl>(screen, "ioTestCtrl1");
                // Register 12, bit 5; bit 5 gives the mask 1 << 5 = 32 expected in the log below.
                lines.SetAbsolutSelectedLineIndex(12, 5);
                Assert.Equal(12, lines.GetAbsolutSelectedLineIndex());
                OscilloscopeTests.Call(screen, "BitSetButton_Click", null, null);

                // Hexadecimal 1f is 31, the value expected in the PlcSetReg line.
                OscilloscopeTests.Field<TextBox>(screen, "HexaBox").Text = "1f";
                OscilloscopeTests.Call(screen, "miHexaSet_Command");
            }
            // PlcSetBit(12, mask of bit 5, bit 5 set); PlcSetReg(12, 0x1f)
            Assert.Equal(new[] { "30203 12 32 32" }, Requests("30203"));
            Assert.Equal(new[] { "30204 12 31" }, Requests("30204"));
        }

        [Fact]
        public void ProtectedServiceSetsNothing()
        {
            // access protection 12 (service, AccessPlc12_SVRC): the screen says so and sends nothing
            AlnoTo.Common.State.NCAccessProtect.IntNumber = 1 << 12;
            List<string> shown = new List<string>();
            using (IOTest screen = new IOTest(0, 0, FormClassEnum.ServiceIOTest, "IOTest"))
            using (new OscilloscopeTests.Answerer(shown))
            {
                OscilloscopeTests.Field<IOTestCtrl>(screen, "ioTestCtrl1").SetAbsolutSelectedLineIndex(12, 5);
                OscilloscopeTests.Call(screen, "BitSetButton_Click", null, null);
            }
            // Exactly one message, collected by the Answerer, and no PlcSetBit line in the log.
            Assert.Single(shown);
            Assert.Empty(Requests("30203"));
        }
    }
}
