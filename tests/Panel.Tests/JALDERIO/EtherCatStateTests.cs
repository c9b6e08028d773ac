/*
 * Drives the EtherCAT window, the mailbox queue and the configuration and startup views against
 * the kernel Interface. The tests then read the log file named by KERNEL_STANDIN_LOG, picking
 * lines by their leading method number and slave. Each test gets a fresh log and a freshly
 * initialised Interface, and gets the user's permissions back at the end. Private handlers and
 * fields are reached by reflection. Message boxes and file dialogs that the code opens are
 * answered from WinForms timers running inside their modal loops. EtherCatWindow.Run closes and
 * disposes the window in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using GalveNia;
using JALDERIO;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.JALDERIOTests
{
    /// <summary>The EtherCAT window for one test. It is closed, not only disposed, when the test ends: closing takes its
    /// handler off the static GetSetRegistry.EventUserNameChange (the later tests of the process would call a disposed window).
    /// Outside the shell it has no soft-key bar, so it closes as a user of the operator level (5) would: its service keys
    /// stay as they are.</summary>
    static class EtherCatWindow
    {
        /// <summary>
        /// Runs the test body, then closes and disposes the window even if the body throws.
        /// </summary>
        public static void Run(Action<EtherCat> test)
        {
            EtherCat ec = new EtherCat();
            try
            {
                test(ec);
            }
            finally
            {
                // Level 5 is set only for the close and is put back in a finally block even if
                // CloseItReally throws; Dispose comes last.
                int permissions = CUser.CurrentUser.Permissions;
                CUser.CurrentUser.Permissions = 5;
                try { ec.CloseItReally(); }
                finally
                {
                    CUser.CurrentUser.Permissions = permissions;
                    ec.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Tests in one xUnit collection run one after another, so the kernel Interface and its log are
    /// never shared between tests at the same moment.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class EtherCatStateTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        /// <summary>
        /// Runs once, before the first instance, and loads libNCTpthreadIO.so from the folder of
        /// the assembly that holds Interface.
        /// </summary>
        static EtherCatStateTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        /// <summary>
        /// Each test instance gets its own log file, so lines from other tests never show up.
        /// </summary>
        readonly string log = Path.Combine(Path.GetTempPath(), "jalderio-kernel-" + Guid.NewGuid().ToString("N") + ".log");
        /// <summary>
        /// Captured at construction because tests change the level; Dispose restores it.
        /// </summary>
        readonly int permissions = CUser.CurrentUser.Permissions;

        public EtherCatStateTests()
        {
            // The variable is set before Interface.Init. Close comes first so Init starts from a
            // closed interface.
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
        }

        public void Dispose()
        {
            CUser.CurrentUser.Permissions = permissions;
            Interface.Close();
            // The variable is cleared and this test's log deleted after the interface is closed.
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        /// <summary>
        /// Invokes a private instance method by name. Event handlers get the sender and EventArgs
        /// that WinForms would pass.
        /// </summary>
        static void Call(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        // The EtherCAT window opens; its PreOp button asks the kernel for the next state on the way (the state request, method 50104).
        [Fact]
        public void PreOpButton_SendsStateRequestToKernel()
        {
            // Level 0 is in force for the click; Run raises it to 5 only for the close, and
            // Dispose restores the original.
            CUser.CurrentUser.Permissions = 0;
            EtherCatWindow.Run(ec =>
            {
                Call(ec, "nctB_PreOp_Click");
                // The status timer tick is run by hand, once, after the click.
                Call(ec, "TimerStatus_Tick", null, EventArgs.Empty);
            });
            string[] lines = File.ReadAllLines(log);
            int read = Array.FindIndex(lines, l => l.StartsWith("50103 "));
            Assert.True(read >= 0);
            // Skip(read) keeps only the lines from the first 50103 line on, so the request must
            // not come before that line.
            Assert.Contains(lines.Skip(read), l => l.StartsWith("50104 "));
        }

        // While no state is requested the window only reads the master's state.
        [Fact]
        public void StatusTimer_WithoutRequest_OnlyReadsState()
        {
            // A single tick with no button pressed.
            EtherCatWindow.Run(ec => Call(ec, "TimerStatus_Tick", null, EventArgs.Empty));
            string[] lines = File.ReadAllLines(log);
            Assert.Contains(lines, l => l.StartsWith("50103 "));
            Assert.DoesNotContain(lines, l => l.StartsWith("50104 "));
        }

        // Saving the configuration writes the device list: each slave of the tree with its product, revision and serial number.
        [Fact]
        public void SaveDeviceList_WritesSlavesOfTree()
        {
            // The trailing separator is needed because the list file is read as dir +
            // "DeviceList.txt".
            string dir = Path.Combine(Path.GetTempPath(), "jalderio_dev_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            try
            {
                EtherCatWindow.Run(ec =>
                {
                    // The slave tree is a private field, filled here as the window would fill it.
                    System.Windows.Forms.TreeView tree = (System.Windows.Forms.TreeView)typeof(EtherCat)
                        .GetField("tVSlaves", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ec);
                    // The coupler is connected and the drive is not; the drive is added as a child
                    // node of the coupler.
                    Slave head = new Slave("Coupler", 0x64, 2, 11, 1326, 0, 0) { Connected = true };
                    Slave drive = new Slave("Drive", 0x1234, 1, 7, 1326, 1, 0) { Connected = false };
                    System.Windows.Forms.TreeNode n = tree.Nodes.Add("1: Coupler");
                    n.Tag = head;
                    n.Nodes.Add("2: Drive").Tag = drive;

                    Call(ec, "SaveDeviceList", dir);
                });
                // Product and revision are written in hex without padding (0x64, 0x2) and the
                // serial in decimal (11). The unconnected drive's line starts with "Not connected!
                // " and a tab, and it follows its parent's line.
                Assert.Equal(new[] { "1: Coupler  (P: 0x64, R: 0x2, S: 11)", "Not connected! \t2: Drive  (P: 0x1234, R: 0x1, S: 7)" },
                    File.ReadAllLines(dir + "DeviceList.txt"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // An SoE read of a drive's IDN list goes through the mailbox queue to the kernel (DispNewRequest, method 50601, slave 2).
        [Fact]
        public void SoEReadRequest_ReachesKernelMailbox()
        {
            // Starts the mailbox queue; the finally block closes it again.
            AlnoTo.EtherCAT.MailBox.Init();
            try
            {
                Slave drive = new Slave("Drive", 0x1234, 1, 7, 1326, 2, 0);
                MailSoE soe = new MailSoE(2, drive);
                Assert.True(soe.NewAskReq(17, attrReq.Attribute | attrReq.Value, false));
                // Here the queue accepts the read of S-0-0017.
                Assert.False(soe.NewAskReq(30, attrReq.Value, true));   // a write of a parameter that was never read is refused

                DateTime end = DateTime.Now.AddSeconds(5);
                // The queue sends on its own, so the log is polled every 50 ms for up to 5 s; the
                // file may not exist yet.
                while (DateTime.Now < end && !(File.Exists(log) && File.ReadAllLines(log).Any(l => l.StartsWith("50601 2 "))))
                    System.Threading.Thread.Sleep(50);
                // Asserted again after the wait so a timeout fails with the log's contents.
                Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("50601 2 "));
            }
            finally
            {
                AlnoTo.EtherCAT.MailBox.Close();
            }
        }

        // An init command that the mailbox queue refuses (not started yet), answered with "Try again" once the queue
        // runs: the same command is sent again and reaches the kernel (DispNewRequest, method 50601, slave 2).
        [Fact]
        public void PushInitCmds_FailedCommandTriedAgain_IsSent()
        {
            JALDERIO.ECAT.SettingFlags before = JALDERIO.ECAT.ConfigurationView.SettingFlag;
            // Clears only the importInitCmdDeleteExisting bit and keeps the others; the finally
            // block restores the full value.
            JALDERIO.ECAT.ConfigurationView.SettingFlag &= ~JALDERIO.ECAT.SettingFlags.importInitCmdDeleteExisting;
            // With the queue closed, the first push is refused and a message box opens.
            AlnoTo.EtherCAT.MailBox.Close();
            try
            {
                Slave drive = new Slave("Drive", 0x1234, 1, 7, 1326, 2, 0);
                // A single init command whose data is the four bytes of the int 100.
                AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader head = new AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader { Index = 30, MailType = 5, OpCode = 3, Flag = 0x40, ExtraFlag = 0x0C };
                using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    // The queue is started before "Try again" is pressed, so the repeated command
                    // finds it running.
                    answer.Tick += delegate
                    {
                        // ToArray copies the list of forms, since pressing a button can close a
                        // form while OpenForms is being enumerated.
                        foreach (TelmeDor.VELRETORMessageForm f in System.Windows.Forms.Application.OpenForms.OfType<TelmeDor.VELRETORMessageForm>().Where(f => f.Visible).ToArray())
                        {
                            AlnoTo.EtherCAT.MailBox.Init();
                            Call(f.Controls.OfType<TelmeDor.VELRETORButton>().First(b => b.Text == "Try again"), "OnClick", EventArgs.Empty);
                        }
                    };
                    answer.Start();
                    // The push blocks inside the message box's modal loop, where this timer keeps
                    // ticking.
                    JALDERIO.ECAT.ConfigurationView.PushInitCmdsToRT(drive, 0, new System.Collections.Generic.List<AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader> { head },
                        new System.Collections.Generic.List<byte[]> { BitConverter.GetBytes(100) });
                }
                DateTime end = DateTime.Now.AddSeconds(5);
                // Same polling as above: up to 5 s for the slave 2 request.
                while (DateTime.Now < end && !(File.Exists(log) && File.ReadAllLines(log).Any(l => l.StartsWith("50601 2 "))))
                    System.Threading.Thread.Sleep(50);
                Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("50601 2 "));
            }
            finally
            {
                JALDERIO.ECAT.ConfigurationView.SettingFlag = before;
                AlnoTo.EtherCAT.MailBox.Close();
            }
        }

        // A drive parameter file chosen through the offered "Binary file (*.old)" filter is read as the binary file it is:
        // its parameter is taken for the download to the drive.
        [Fact]
        public void Import_OldBinaryFile_TakesItsParameters()
        {
            string file = Path.Combine(Path.GetTempPath(), "jalderio_" + Guid.NewGuid().ToString("N") + ".old");
            // BitConverter writes bytes in the machine's byte order.
            System.Collections.Generic.List<byte> body = new System.Collections.Generic.List<byte>(BitConverter.GetBytes(3f));   // file version 3
            body.AddRange(new byte[] { 1, 0,   30, 0,   1, 0, 0x12, 0 });   // a value follows; S-0-0030, 4-byte unsigned
            body.AddRange(BitConverter.GetBytes(1234));
            uint crc = 0xFFFFFFFF;
            // A standard CRC-32 over the body: reflected polynomial 0xEDB88320, start value all
            // ones, and the complement appended at the end.
            foreach (byte x in body)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            body.AddRange(BitConverter.GetBytes(~crc));
            File.WriteAllBytes(file, body.ToArray());

            Slave drive = new Slave("Drive", 0x1234, 1, 7, 1326, 2, 0) { Connected = true, mailProt = MailProt.SOE };
            drive.mailSoE = new MailSoE(2, drive);
            // paramList is private, so the SoE parameters are placed into it directly.
            System.Collections.Generic.SortedList<ushort, tSoEParam> pars = (System.Collections.Generic.SortedList<ushort, tSoEParam>)typeof(MailSoE)
                .GetField("paramList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(drive.mailSoE);
            pars.Add(17, new tSoEParam(17));
            // S-0-0017 is filled as if already read, with both attribute and value.
            Assert.True(pars[17].SetData(new byte[] { 0, 0, 0x55, 0,   2, 0, 2, 0,   30, 0 }, (byte)(attrReq.Attribute | attrReq.Value)));
            // S-0-0030 exists with no data; its value is to come from the file.
            pars.Add(30, new tSoEParam(30));
            JALDERIO.ECAT.SettingFlags before = JALDERIO.ECAT.ConfigurationView.SettingFlag;
            // Only importActualParameters is set for the import.
            JALDERIO.ECAT.ConfigurationView.SettingFlag = JALDERIO.ECAT.SettingFlags.importActualParameters;
            try
            {
                using (JALDERIO.ECAT.ConfigurationView view = new JALDERIO.ECAT.ConfigurationView())
                using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    // The private selection fields are set to this drive, as choosing it in the
                    // view would set them.
                    typeof(JALDERIO.ECAT.ConfigurationView).GetField("actualSlave", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, drive.mailSoE);
                    typeof(JALDERIO.ECAT.ConfigurationView).GetField("actSlRef", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, drive);
                    // The tick types the file path into the open dialog and presses OK, then
                    // presses button1 on any visible message box.
                    answer.Tick += delegate
                    {
                        foreach (CalraDor.TouchOpenForm f in System.Windows.Forms.Application.OpenForms.OfType<CalraDor.TouchOpenForm>().Where(f => f.Visible).ToArray())
                        {
                            ((System.Windows.Forms.TextBox)typeof(CalraDor.TouchOpenForm).GetField("textName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).Text = file;
                            Call(f, "btnOk_Click", null, EventArgs.Empty);
                        }
                        foreach (TelmeDor.VELRETORMessageForm f in System.Windows.Forms.Application.OpenForms.OfType<TelmeDor.VELRETORMessageForm>().Where(f => f.Visible).ToArray())
                            Call(f.Controls.Find("button1", true).First(), "OnClick", EventArgs.Empty);
                    };
                    answer.Start();
                    // The import click blocks in the dialog's modal loop until the timer answers
                    // it.
                    Call(view, "velretorButton_Import_Click", null, EventArgs.Empty);

                    System.Collections.Generic.List<tSoEParam> taken = (System.Collections.Generic.List<tSoEParam>)typeof(JALDERIO.ECAT.ConfigurationView)
                        .GetField("paramListFromImport", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                    Assert.NotNull(taken);
                    // Exactly one taken parameter is S-0-0030, and its value 1234 is the one
                    // written to the file.
                    Assert.Equal(new[] { "1234" }, Assert.Single(taken, p => p.GetIDNNum() == 30).GetData());
                }
            }
            finally
            {
                JALDERIO.ECAT.ConfigurationView.SettingFlag = before;
                File.Delete(file);
            }
        }

        // The startup check of a drive that has both lists, S-0-0018 and S-0-0019: its first step asks the drive for both.
        [Fact]
        public void StartupCheck_DriveWithS18AndS19_AsksForBoth()
        {
            AlnoTo.EtherCAT.MailBox.Init();
            try
            {
                Slave drive = new Slave("Drive", 0x1234, 1, 7, 1326, 2, 0) { Connected = true, mailProt = MailProt.SOE };
                drive.mailSoE = new MailSoE(2, drive);
                tSoEParam s17 = new tSoEParam(17), s18 = new tSoEParam(18), s19 = new tSoEParam(19);
                // SetData must accept the bytes for S-0-0017 with both attribute and value flags.
                Assert.True(s17.SetData(new byte[] { 0, 0, 0x55, 0,   4, 0, 4, 0,   18, 0, 19, 0 }, (byte)(attrReq.Attribute | attrReq.Value)));
                System.Collections.Generic.SortedList<ushort, tSoEParam> pars = (System.Collections.Generic.SortedList<ushort, tSoEParam>)typeof(MailSoE)
                    .GetField("paramList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(drive.mailSoE);
                // S-0-0017, S-0-0018 and S-0-0019 are placed in paramList so the check finds all
                // three.
                pars.Add(17, s17);
                pars.Add(18, s18);
                pars.Add(19, s19);

                using (StartupView view = new StartupView())
                {
                    // The menu enable and disable callbacks do nothing here.
                    view.SetDisEnaMenuFunc(() => { }, () => { });
                    typeof(StartupView).GetField("actualSlave", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, drive);
                    FieldInfo step = typeof(StartupView).GetField("stStartupCheck", BindingFlags.Instance | BindingFlags.NonPublic);
                    // The state field's enum is private, so its value is parsed by name from the
                    // field's own type.
                    step.SetValue(view, Enum.Parse(step.FieldType, "GetS17"));
                    // A single pass of the state machine.
                    Call(view, "stateMachineStartupChecker");
                }
                // Both parameters are in the reading state once their requests have gone out.
                Assert.Equal(commStat.Stat_Reading, s18.CommunicationState);
                Assert.Equal(commStat.Stat_Reading, s19.CommunicationState);
            }
            finally
            {
                // The shared progress box is set to 100 whatever the outcome.
                global::TelmeDor.NCTProgressBarBox.SetValue(100);
                AlnoTo.EtherCAT.MailBox.Close();
            }
        }

        // A check confirmed without deleting, with the actual values and nothing missing: nothing is to be sent, so the
        // check ends instead of waiting for answers that never come.
        [Fact]
        public void StartupCheck_NothingMissingWithActualValues_Ends()
        {
            Slave drive = new Slave("Drive", 0x1234, 1, 7, 1326, 2, 0) { Connected = true, mailProt = MailProt.SOE };
            using (StartupView view = new StartupView())
            {
                BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
                typeof(StartupView).GetField("actualSlave", hidden).SetValue(view, drive);
                // An empty missing list means there is nothing to send.
                typeof(StartupView).GetField("listMissingIDNs", hidden).SetValue(view, new System.Collections.Generic.List<ushort>());
                FieldInfo step = typeof(StartupView).GetField("stStartupCheck", hidden);
                step.SetValue(view, Enum.Parse(step.FieldType, "GetValueResp"));   // source 0: the actual values
                try
                {
                    Call(view, "stateMachineStartupChecker");
                    // Two passes are enough to reach Success here.
                    Call(view, "stateMachineStartupChecker");
                }
                finally { global::TelmeDor.NCTProgressBarBox.SetValue(100); }
                Assert.Equal("Success", step.GetValue(view).ToString());
            }
        }
    }
}
