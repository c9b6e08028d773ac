using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using Microsoft.Win32;
using PelnoZo;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.CalraDorTests
{
    /// <summary>
    /// Settings > System's backup boxes (Copy UsersExe(s), Copy Machine Model, Export GraphicData, Export Logs and error.txt with
    /// the error description) through the program's main window; the folders lie in a temp folder, settings go to a registry key of the test.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class StyleFormBackupTests : IDisposable
    {
        readonly string tmp = Path.Combine(Path.GetTempPath(), "calrador-backup-" + Guid.NewGuid().ToString("N")) + "/";
        readonly string testKey = @"Software\PanelTests\Backup" + Guid.NewGuid().ToString("N");
        readonly RegistryKey rkeyMain = Config.RkeyMain;
        readonly string registryPath = Config.RegistryPathName, system = Config.PathNameSystem, config = Config.PathNameConfig, logs = Config.PathLogs;
        readonly TORTADEX.SoftKeyForm shell;

        public StyleFormBackupTests()
        {
            Config.RkeyMain = Registry.CurrentUser;
            Config.RegistryPathName = testKey;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(testKey))
                key.SetValue("BackupPath", tmp + "Backup");
            Interface.Close();
            shell = new TORTADEX.SoftKeyForm();
            shell.Show();
            Config.PathNameSystem = tmp;
            Config.PathNameConfig = tmp + "Config/";
            Config.PathLogs = tmp + "Logs/";
        }

        public void Dispose()
        {
            shell.CloseReally();
            shell.Dispose();
            Interface.Close();
            GraphReadFromRt.Clear(0);
            Config.RkeyMain = rkeyMain;
            Config.RegistryPathName = registryPath;
            Config.PathNameSystem = system;
            Config.PathNameConfig = config;
            Config.PathLogs = logs;
            try { Registry.CurrentUser.DeleteSubKeyTree(testKey); } catch (ArgumentException) { }
            try { Directory.Delete(tmp, true); } catch { }
        }

        [Fact]
        public void TheUserProgramsMachineModelGraphicsAndErrorDescriptionAreSavedAndLoadBack()
        {
            string user = tmp + "Config/Usersexe/probe.exe", model = tmp + "Config/MachData/Machine/Mill.xml", xyz = tmp + "path.xyz";
            Directory.CreateDirectory(Path.GetDirectoryName(user));
            Directory.CreateDirectory(Path.GetDirectoryName(model));
            Directory.CreateDirectory(Config.PathLogs);
            File.WriteAllText(user, "user program");
            File.WriteAllText(model, "<machine/>");
            File.WriteAllLines(xyz, new[] { "0 0 0", "40 0 0", "40 30 0" });
            GraphReadFromRt.OpenGraphData(xyz, 0);   // a path drawn in channel 1 (Graphics' import)

            shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().OfType<VelretorMenuItem>().First(k => k.Text == "Settings").Fire();
            StyleForm page = shell.Controls.OfType<StyleForm>().Single();
            Func<string, Control> box = name => (Control)typeof(StyleForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
            foreach (string name in new[] { "checkBoxUsersExe", "checkBoxCopyMachine", "checkBoxExportGraph", "checkBoxLogs" })
                ((CheckBox)box(name)).Checked = true;
            box("textBoxDescr").Text = "spindle stops at M3";
            typeof(StyleForm).GetMethod("btnBackupSave_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, EventArgs.Empty });

            Directory.Delete(tmp + "Config", true);
            Directory.Delete(tmp + "Logs", true);
            shell.BackupLoad(0, Directory.GetFiles(tmp + "Backup", "Backup_*.zip").Single());
            Assert.Equal("user program", File.ReadAllText(user));
            Assert.Equal("<machine/>", File.ReadAllText(model));
            Assert.Equal(new[] { "0 0 0 1", "40 0 0 1", "40 30 0 1" }, File.ReadAllLines(tmp + "Logs/GraphicData1.xyz"));
            Assert.Equal("spindle stops at M3", File.ReadAllText(tmp + "Logs/error.txt"));
        }
    }
}
