using System;
using System.IO;
using System.Linq;
using CalvoLio;
using Panel.Tests.ShellTests;
using Xunit;

namespace Panel.Tests.CalvoLioTests
{
    /// <summary>
    /// A group with no .sys file yet (a fresh tree): its defaults are written to the file whole and read back at the next opening.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ParamDefaultsTests : StartedProgram
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "paramdefaults_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string[] paths = { global::TelmeDor.Config.PathParams, global::TelmeDor.Config.PathNameMemConfig };

        public ParamDefaultsTests()
        {
            Directory.CreateDirectory(dir);
            global::TelmeDor.Config.PathParams = dir;
            global::TelmeDor.Config.PathNameMemConfig = dir + "Mem" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(global::TelmeDor.Config.PathNameMemConfig);
        }

        public override void Dispose()
        {
            base.Dispose();
            global::TelmeDor.Config.PathParams = paths[0];
            global::TelmeDor.Config.PathNameMemConfig = paths[1];
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EveryGroupsDefaultsAreSavedAndOpenedAgain()
        {
            foreach (GroupElements group in new ParamClass().ParamGroup)
            {
                Assert.True(group.Open(dir), group.Name + ": defaults not saved");      // no file: defaults, then Save
                Assert.True(group.Open(dir), group.Name + ": not read back");
            }
        }
    }
}
