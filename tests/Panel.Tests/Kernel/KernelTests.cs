using System;
using System.IO;
using System.Runtime.InteropServices;
using AlnoTo.Direct.Channel;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.KernelTests
{
    public class KernelTests
    {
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
                // Cleared and deleted even when an assertion fails.
                Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
                File.Delete(log);
            }
        }
    }
}
