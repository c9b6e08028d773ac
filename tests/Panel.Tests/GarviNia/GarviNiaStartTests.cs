using System;
using System.Diagnostics;
using System.IO;
using GarviNia;
using Xunit;

namespace Panel.Tests.GarviNiaTests
{
    /// <summary>
    /// GarviNia's own start, run as the README runs it, in a process of its own (a failed load ends its process): with the
    /// kernel stand-in's zeros the turning option is off, so the model's loading stops at the option check and the program
    /// closes, with no error of its own.
    /// </summary>
    public class GarviNiaStartTests
    {
        [Fact]
        public void TheStartEndsAtTheTurningOptionCheck()
        {
            string exe = new Uri(typeof(CanvasForm).Assembly.CodeBase).LocalPath;
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                WorkingDirectory = Path.GetDirectoryName(exe),
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            };
            using (Process program = Process.Start(start))
            {
                var errors = program.StandardError.ReadToEndAsync();
                var output = program.StandardOutput.ReadToEndAsync();
                bool ended = program.WaitForExit(60000);
                if (!ended)
                    program.Kill();
                Assert.True(ended, "still running: the option check was passed");
                Assert.Equal(0, program.ExitCode);
                Assert.DoesNotContain("Exception", errors.Result + output.Result);
            }
        }
    }
}
