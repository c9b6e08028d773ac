/*
 * Tests the backup and mail paths of the settings screen through the program's main window. The
 * constructor points every Config path and the registry root at a per-test temp folder and a
 * CurrentUser key, seeds BackupPath there, and opens a fresh shell. Dispose closes the shell and
 * restores each Config value captured in the field initializers. The tests reach the screen's
 * private check boxes and click handlers by reflection, save a backup, delete the sources, and
 * load the single Backup_*.zip back through shell.BackupLoad. The mail tests store SMTP settings
 * for a local listener on a free port and run ShellTests' one-mail server on a thread of its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalraDor;
using Microsoft.Win32;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.ShellTests
{
    /// <summary>
    /// Settings > System (Save backup, Load backup) and the mails of Settings > IP > Mail, through the program's
    /// main window: the settings screen is opened by the shell's Settings key, its choices go to the shell.
    /// Folders lie in a temp folder; settings go to a registry key of the test under CurrentUser.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ShellBackupTests : IDisposable
    {
        /// <summary>Where the test's mail server listens: a setting of the test.</summary>
        static readonly string SmtpHost = Environment.GetEnvironmentVariable("SHELL_TEST_SMTP_HOST") ?? "127.0.0.1";

        /// <summary>
        /// The GUID keeps each test instance's backups apart from any other run. The trailing
        /// separator lets the constructor build every subfolder by plain string concatenation.
        /// </summary>
        readonly string tmp = Path.Combine(Path.GetTempPath(), "shellbackup_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string testKey = @"Software\PanelTests\Shell" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// These field initializers run before the constructor overwrites Config, so Dispose can
        /// put back the values that the rest of the suite expects.
        /// </summary>
        readonly RegistryKey rkeyMain = Config.RkeyMain;
        readonly string registryPath = Config.RegistryPathName, system = Config.PathNameSystem, programs = Config.PathProgramPrimaryName, logs = Config.PathLogs, drives = Config.PathECATDrv, config = Config.PathNameConfig;
        readonly TORTADEX.SoftKeyForm shell;

        public ShellBackupTests()
        {
            Config.RkeyMain = Registry.CurrentUser;
            Config.RegistryPathName = testKey;
            Config.PathNameSystem = tmp;
            Config.PathProgramPrimaryName = tmp + "Programs" + Path.DirectorySeparatorChar;
            Config.PathLogs = tmp + "Logs" + Path.DirectorySeparatorChar;
            Config.PathECATDrv = tmp + "Drv" + Path.DirectorySeparatorChar;   // saved with the system report: below the temp folder too
            Config.PathNameConfig = tmp + "Config" + Path.DirectorySeparatorChar;
            // Programs and Logs are created up front because the tests write into them before any
            // save. Drv and Config are created only by the tests that use them.
            Directory.CreateDirectory(Config.PathProgramPrimaryName);
            Directory.CreateDirectory(Config.PathLogs);
            // The save reads its target folder from the test's own registry key, which the lines
            // above made the settings root.
            Set("BackupPath", tmp + "Backup");
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", tmp + "kernel.log");
            Interface.Close();
            shell = new TORTADEX.SoftKeyForm();
            shell.Show();
        }

        public void Dispose()
        {
            // The shell is closed before the kernel interface and the environment are reset, and
            // those are reset before the Config values they were built from are restored.
            shell.CloseReally();
            shell.Dispose();
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            Config.RkeyMain = rkeyMain;
            Config.RegistryPathName = registryPath;
            Config.PathNameSystem = system;
            Config.PathProgramPrimaryName = programs;
            Config.PathLogs = logs;
            Config.PathECATDrv = drives;
            Config.PathNameConfig = config;
            // This clears the graph data that the graphics test loads into index 0 with
            // OpenGraphData, so it does not leak into later tests.
            PelnoZo.GraphReadFromRt.Clear(0);
            // DeleteSubKeyTree throws ArgumentException when the key does not exist.
            try { Registry.CurrentUser.DeleteSubKeyTree(testKey); } catch (ArgumentException) { }
            // Any failure is swallowed, for example a file still held open, so cleanup never fails
            // a test.
            try { Directory.Delete(tmp, true); } catch { }
        }

        void Set(string name, object value)
        {
            // CreateSubKey opens the key when it already exists, so repeated Set calls add values
            // to the same key.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(testKey))
                key.SetValue(name, value);
        }

        /// <summary>The settings screen as the shell's Settings key opens it.</summary>
        StyleForm OpenSettings()
        {
            // First throws if no top-level Settings item exists. Single then requires that exactly
            // one settings screen is hosted in the shell.
            shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().OfType<VelretorMenuItem>().First(k => k.Text == "Settings").Fire();
            return shell.Controls.OfType<StyleForm>().Single();
        }

        static void Check(StyleForm page, params string[] boxes)
        {
            // The field is looked up by its private name. A renamed field yields null, and the
            // cast then throws NullReferenceException.
            foreach (string box in boxes)
                ((CheckBox)typeof(StyleForm).GetField(box, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).Checked = true;
        }

        static void Press(StyleForm page, string handler)
        {
            // The handler is called with the page as sender and EventArgs.Empty, the same
            // arguments a button click passes.
            typeof(StyleForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, EventArgs.Empty });
        }

        [Fact]
        public void ASavedBackupOfTheChosenFoldersLoadsBack()
        {
            string nc = Config.PathProgramPrimaryName + "PART1.nc", log = Config.PathLogs + "today.log", oldLog = Config.PathLogs + "old.log";
            File.WriteAllText(nc, "N10 G0 X0\r\n");
            File.WriteAllText(log, "started");
            File.WriteAllText(oldLog, "last month");
            // With the 30-day age, the log is outside the saved range, so the assertion that it
            // stays absent after loading shows the age filter applied.
            File.SetLastWriteTime(oldLog, DateTime.Now.AddDays(-30));   // older than the page's log age (one week)
            StyleForm page = OpenSettings();
            Check(page, "checkBoxZip", "checkBoxLogs");
            Press(page, "btnBackupSave_Click");

            // Single requires that the save wrote exactly one archive.
            string backup = Directory.GetFiles(tmp + "Backup", "Backup_*.zip").Single();
            File.Delete(nc);
            File.Delete(log);
            File.Delete(oldLog);
            // All three sources are deleted first, so anything present after the load came from
            // the archive.
            shell.BackupLoad(0, backup);

            Assert.Equal("N10 G0 X0\r\n", File.ReadAllText(nc));
            Assert.Equal("started", File.ReadAllText(log));
            Assert.False(File.Exists(oldLog));
        }

        [Fact]
        public void TheSystemReportChoiceLoadsBackTheReport()
        {
            string drive = Config.PathECATDrv + "Drive.mol";
            Directory.CreateDirectory(Config.PathECATDrv);
            File.WriteAllText(drive, "P0");
            StyleForm page = OpenSettings();
            Check(page, "checkBoxSystemReport");
            Press(page, "btnBackupSave_Click");

            File.Delete(drive);
            shell.BackupLoad(0, Directory.GetFiles(tmp + "Backup", "Backup_*.zip").Single());
            // The report's first line is checked in the Logs folder, where the load restores it.
            Assert.StartsWith("System Report;", File.ReadAllLines(Config.PathLogs + "SystemReport.csv")[0]);
            Assert.Equal("P0", File.ReadAllText(drive));   // the drives' files go with the report
        }

        [Fact]
        public void TheUserProgramsMachineModelGraphicsAndErrorDescriptionAreSavedAndLoadBack()
        {
            string user = Config.PathNameConfig + "Usersexe/probe.exe", model = Config.PathNameConfig + "MachData/Machine/Mill.xml", xyz = tmp + "path.xyz";
            Directory.CreateDirectory(Path.GetDirectoryName(user));
            Directory.CreateDirectory(Path.GetDirectoryName(model));
            File.WriteAllText(user, "user program");
            File.WriteAllText(model, "<machine/>");
            File.WriteAllLines(xyz, new[] { "0 0 0", "40 0 0", "40 30 0" });
            // The path is loaded as graphics data at index 0 so that checkBoxExportGraph has
            // something to save.
            PelnoZo.GraphReadFromRt.OpenGraphData(xyz, 0);   // a path drawn in channel 1 (Graphics' import)
            StyleForm page = OpenSettings();
            Check(page, "checkBoxUsersExe", "checkBoxCopyMachine", "checkBoxExportGraph", "checkBoxLogs");
            ((Control)typeof(StyleForm).GetField("textBoxDescr", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).Text = "spindle stops at M3";
            Press(page, "btnBackupSave_Click");

            // Whole folders are deleted, so the load must also recreate the nested Usersexe and
            // MachData/Machine directories.
            Directory.Delete(Config.PathNameConfig, true);
            Directory.Delete(Config.PathLogs, true);
            shell.BackupLoad(0, Directory.GetFiles(tmp + "Backup", "Backup_*.zip").Single());
            Assert.Equal("user program", File.ReadAllText(user));
            Assert.Equal("<machine/>", File.ReadAllText(model));
            // Each point comes back with a fourth column of 1. For example, "40 0 0" is read back
            // as "40 0 0 1".
            Assert.Equal(new[] { "0 0 0 1", "40 0 0 1", "40 30 0 1" }, File.ReadAllLines(Config.PathLogs + "GraphicData1.xyz"));
            Assert.Equal("spindle stops at M3", File.ReadAllText(Config.PathLogs + "error.txt"));
        }

        static string ServeOneMail(TcpListener server)
        {
            // Reflection calls ShellTests' private static server, so both classes use one SMTP
            // implementation.
            return (string)typeof(ShellTests).GetMethod("ServeOneMail", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { server });
        }

        /// <summary>Stores the mail page's server, sender and recipients; returns the listener that takes one mail.</summary>
        TcpListener StoreMailSettings()
        {
            // Port 0 lets the OS pick a free port. The next lines read the actual port back from
            // LocalEndpoint for the stored settings.
            TcpListener server = new TcpListener(IPAddress.Parse(SmtpHost), 0);
            server.Start();
            Set("MailSmtp", SmtpHost);
            Set("MailSmtpPort", ((IPEndPoint)server.LocalEndpoint).Port.ToString());
            Set("MailSendFrom", "panel@example.com");
            Set("MailSendTo", "service@example.com");
            Set("MailSendToAuto", "operator@example.com");
            return server;
        }

        [Fact]
        public void SendingEmailMailsTheBackupToTheStoredRecipient()
        {
            TcpListener server = StoreMailSettings();
            string received = null;
            Thread serve = new Thread(() => received = ServeOneMail(server));
            serve.Start();
            StyleForm page = OpenSettings();
            Check(page, "checkBoxSending");
            Press(page, "btnBackupSave_Click");
            // The 10-second join keeps the test from hanging. If no mail arrives, received stays
            // null and the Contains assertions fail.
            serve.Join(10000);
            // Stopping the listener releases the port whether or not a client was served.
            server.Stop();

            // No pattern is given, so Single requires the backup folder to hold exactly one file
            // of any name.
            string backup = Directory.GetFiles(tmp + "Backup").Single();
            Assert.Contains("RCPT TO:<service@example.com>", received);
            Assert.Contains(Path.GetFileName(backup), received);
            // Loading the attached file after the send shows that the mail no longer holds it
            // open.
            shell.BackupLoad(0, backup);   // the mail has let go of the file
        }

        [Fact]
        public void SendAutomaticallyOpensItsRecipientAndEvents()
        {
            StyleForm page = OpenSettings();
            // A local function that reads any private control of the page by its field name.
            Control Box(string name) { return (Control)typeof(StyleForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page); }
            ((CheckBox)Box("checkBoxMailSend")).CheckState = CheckState.Checked;   // as a click sets it
            // The box name is passed as the assertion message, so a failure names the control that
            // stayed disabled.
            foreach (string box in new[] { "textBoxMailSendToAuto", "checkBoxMailAutoErr", "checkBoxMailAutoFin", "checkBoxMailAutoFinNr" })
                Assert.True(Box(box).Enabled, box);
        }

        [Fact]
        public void AnEmgSendsTheAutomaticMailWhenItsBoxIsChecked()
        {
            TcpListener server = StoreMailSettings();
            // The automatic-mail switches are stored as the string "true".
            Set("MailSendAuto", "true");
            Set("MailAutoErr", "true");
            string received = null;
            Thread serve = new Thread(() => received = ServeOneMail(server));
            serve.Start();
            AlnoTo.Common.State.EventEmgFire(0);   // the machine-OK change of the kernel's status (the stand-in raises none)
            serve.Join(10000);
            server.Stop();

            Assert.Contains("RCPT TO:<operator@example.com>", received);
            // The subject shows the mail was sent for the EMG event and not for another one.
            Assert.Contains("Subject: EMG", received);
        }
    }
}
