using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VellaNex;
using Xunit;

namespace Panel.Tests.VellaNexTests
{
    /// <summary>
    /// The share tool against the WMI stand-in (stubs/wmi), whose store is a fresh folder named by
    /// WMI_STANDIN_DIR. Its accounts are the machine's users in /etc/passwd (root is always there).
    /// </summary>
    public class ShareToolTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "vellanex-" + Guid.NewGuid().ToString("N"));
        readonly string store;
        readonly string dir;

        public ShareToolTests()
        {
            store = Path.Combine(root, "wmi");
            dir = Path.Combine(root, "nc");
            Environment.SetEnvironmentVariable("WMI_STANDIN_DIR", store);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WMI_STANDIN_DIR", null);
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
        }

        /// <summary>Starts VellaNex.exe in a domain of its own, as a run of the program.</summary>
        static int Run(params string[] args)
        {
            AppDomain domain = AppDomain.CreateDomain("VellaNex", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                return domain.ExecuteAssembly(typeof(SharingHelper).Assembly.Location, args);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// The share steps of Program.RefreshShareStatus, as it joins them after the folder-rights
        /// step. A run through Main stops at that step under Mono (DirectorySecurity throws
        /// PlatformNotSupportedException, which the run reports with exit code 1), so they are
        /// taken from here.
        /// </summary>
        static void ShareSteps(string dirPath, string shareName, string userName)
        {
            string unc, sharedName, msg;
            bool shared = SharingHelper.TryGetLocalFromUncDirectory(dirPath, out unc, out sharedName);
            if (!shared)
            {
                sharedName = shareName;
                shared = SharingHelper.ShareFolder(dirPath, shareName, Environment.MachineName, userName, "NC programs share", out msg);
            }
            if (shared)
            {
                SharingHelper.AddPermissions(sharedName, Environment.MachineName, userName, dirPath);
            }
        }

        XElement Kept(string className, string name)
        {
            string file = Path.Combine(store, className, Uri.EscapeDataString(name) + ".xml");
            return File.Exists(file) ? XElement.Load(file) : null;
        }

        static XElement Prop(XElement o, string name)
        {
            return o.Elements("property").Single(p => (string)p.Attribute("name") == name);
        }

        [Fact]
        public void ShareRunCreatesTheShareAndPutsTheUserInPlaceOfEveryone()
        {
            ShareSteps(dir, "NC", "root");

            XElement share = Kept("Win32_Share", "NC");
            Assert.Equal(dir, Prop(share, "Path").Value);
            Assert.Equal("5", Prop(share, "MaximumAllowed").Value);
            var aces = Prop(Prop(Kept("Win32_LogicalShareSecuritySetting", "NC"), "Descriptor").Element("object"), "DACL").Elements("item").Select(i => i.Element("object")).ToList();
            Assert.Equal(new[] { "root" }, aces.Select(a => Prop(Prop(a, "Trustee").Element("object"), "Name").Value));
            Assert.Equal(0x1f01ff.ToString(), Prop(aces[0], "AccessMask").Value);
        }

        [Fact]
        public void SecondRunFindsTheFolderSharedAndLeavesIt()
        {
            ShareSteps(dir, "NC", "root");
            string first = File.ReadAllText(Path.Combine(store, "Win32_Share", "NC.xml"));

            // Shared under any name counts: no second share is made for the folder.
            ShareSteps(dir, "NC2", "root");

            Assert.Equal(new[] { "NC.xml" }, Directory.GetFiles(Path.Combine(store, "Win32_Share")).Select(Path.GetFileName));
            Assert.Equal(first, File.ReadAllText(Path.Combine(store, "Win32_Share", "NC.xml")));
        }

        [Fact]
        public void PassExpFalseWithUserChangesThatAccountAlone()
        {
            Assert.Equal(0, Run("/passexp:false", "/user:root"));

            Assert.Equal("False", Prop(Kept("Win32_UserAccount", "root"), "PasswordExpires").Value);
            Assert.Equal(new[] { "root.xml" }, Directory.GetFiles(Path.Combine(store, "Win32_UserAccount")).Select(Path.GetFileName));
        }

        [Fact]
        public void ARunWhoseStepFailsEndsWithExitCodeOne()
        {
            Directory.CreateDirectory(dir);

            // The folder-rights step throws under Mono (see ShareSteps): the caller, StyleForm's
            // "Fix network share" key, shows the exit code.
            Assert.Equal(1, Run("/user:root", "/share:NC", "/dirpath:" + dir));
        }

        [Fact]
        public void PassExpWithoutUserChangesEveryLocalAccount()
        {
            Run("/passexp:false");

            foreach (string line in File.ReadAllLines("/etc/passwd").Where(l => l.Contains(":")))
            {
                Assert.Equal("False", Prop(Kept("Win32_UserAccount", line.Split(':')[0]), "PasswordExpires").Value);
            }
        }
    }
}
