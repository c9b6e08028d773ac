using System;
using System.IO;
using System.Runtime.InteropServices;
using AlnoTo.Direct.Channel;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.Kernel
{
    public class KernelTests
    {
        // xunit runs the tests from shadow copies of the assemblies, and Mono looks for a DllImport
        // library beside the copy. Load the kernel stand-in from the test output folder first: the
        // DllImport("libNCTpthreadIO.so") of AlnoTo then finds it loaded under that name.
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static KernelTests()
        {
            dlopen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libNCTpthreadIO.so"), 0x102);
        }

        [Fact]
        public void SetWorkOffset_ReachesKernelAndReturnsZero()
        {
            string log = Path.Combine(Path.GetTempPath(), "kernel-standin-" + Guid.NewGuid().ToString("N") + ".log");
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            try
            {
                Assert.True(Interface.Init());
                Assert.True(Interface.Connected);

                int ret = WorkOffsets.Set_Offset(3, 1, 12.5);

                Assert.Equal(0, ret);
                Assert.Contains("71102 3 1 12.5", File.ReadAllLines(log));
            }
            finally
            {
                Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
                File.Delete(log);
            }
        }
    }
}
