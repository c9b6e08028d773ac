using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlnoTo.Parameters;
using PelnoZo.Solid;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.PelnoZoTests
{
    /// <summary>
    /// The solid simulation keeps its stock (billet) definition in Config.PathNameConfig/SolidGraphPar.s3d:
    /// SolidGraphCtrl.SaveTempOpglPar writes it, LoadPar opens it back and derives the body type for the renderer.
    /// FSolidGrap, the window of the simulation, opens with its view under Xvfb over the renderer stand-in (stubs/opengl).
    /// </summary>
    [Collection("AlnoTo kernel")]   // sets the parameter model's channels, as the kernel tests do
    public class SolidGraphicsTests : IDisposable
    {
        /// <summary>
        /// The trailing separator is needed because the tests build file paths by plain
        /// concatenation (dir + name); without it the names would be glued onto the directory's own
        /// name.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "pelnozo_solid_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Kept so that Dispose can put the shared static setting back for the other tests of the
        /// collection.
        /// </summary>
        readonly string configDir = Config.PathNameConfig;

        public SolidGraphicsTests()
        {
            Directory.CreateDirectory(dir);
            Config.PathNameConfig = dir;
        }

        public void Dispose()
        {
            Config.PathNameConfig = configDir;
            // A recursive delete, because the directory holds the .s3d files and, in one test, the
            // kernel log.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Sets exactly the named flag to true and the other two to false; a name outside the three
        /// clears all of them.
        /// </summary>
        static void Billet(string kind)
        {
            foreach (string k in new[] { "BilletCube", "BilletCyl", "BilletHexa" })
                typeof(SolidGraphCtrl).GetField(k, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, k == kind);
        }

        [Fact]
        public void ACylinderStockIsSavedAndOpenedBack()
        {
            Billet("BilletCyl");
            SolidGraphCtrl.CubeMinSizeX = -30;
            SolidGraphCtrl.CubeMaxSizeX = 50;
            SolidGraphCtrl.CubeMinSizeZ = -80;
            Assert.True(SolidGraphCtrl.SaveTempOpglPar());

            // The state is changed to a cube and the sizes are zeroed, so the values checked below
            // can only have come from the file.
            Billet("BilletCube");
            SolidGraphCtrl.CubeMinSizeX = SolidGraphCtrl.CubeMaxSizeX = SolidGraphCtrl.CubeMinSizeZ = 0;
            Assert.True(SolidGraphCtrl.LoadPar());

            Assert.Equal(-30f, SolidGraphCtrl.CubeMinSizeX);
            Assert.Equal(50f, SolidGraphCtrl.CubeMaxSizeX);
            Assert.Equal(-80f, SolidGraphCtrl.CubeMinSizeZ);
            // a cylinder: body type 1, its Y range the mean radius round the axis
            Assert.Equal(1, SolidGraphCtrl.PdiagBtype);
            // For a cylinder the Y range is half the X width: (50 - (-30)) / 2 = 40, so Y runs
            // from -40 to 40.
            Assert.Equal(40f, SolidGraphCtrl.CubeMaxSizeY);
            Assert.Equal(-40f, SolidGraphCtrl.CubeMinSizeY);
        }

        [Fact]
        public void AStockFileOfANewerVersionIsNotRead()
        {
            SolidGraphCtrl.CubeMinSizeX = -30;
            Assert.True(SolidGraphCtrl.SaveTempOpglPar());
            string file = dir + "SolidGraphPar.s3d";
            byte[] bytes = File.ReadAllBytes(file);
            // Raises the Int32 in the file's first four bytes by one, which this test treats as
            // the file's version number.
            BitConverter.GetBytes(BitConverter.ToInt32(bytes, 0) + 1).CopyTo(bytes, 0);
            File.WriteAllBytes(file, bytes);

            // A sentinel: if LoadPar read the altered file, this field would be back at -30.
            SolidGraphCtrl.CubeMinSizeX = -7;
            // The return value is not checked; only the unchanged field counts.
            SolidGraphCtrl.LoadPar();
            Assert.Equal(-7f, SolidGraphCtrl.CubeMinSizeX);
        }

        [Fact]
        public void AStockFileCutShortIsNotRead()
        {
            Assert.True(SolidGraphCtrl.SaveTempOpglPar());
            Assert.True(SolidGraphCtrl.SaveTempMCPar());
            foreach (string name in new[] { "SolidGraphPar.s3d", "SolidGraphMCPar.s3d" })
                using (FileStream f = File.Open(dir + name, FileMode.Open))
                    f.SetLength(12);

            Assert.False(SolidGraphCtrl.LoadPar());
            Assert.False(SolidGraphCtrl.LoadParMC());
        }

        // A key typed into a box of the dialog, as it arrives: key down, the text takes the key, key up.
        static void Type(CsgParamsDialog dialog, string box, string text)
        {
            Control c = (Control)typeof(CsgParamsDialog).GetField(box, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            // Keys.D0 only carries the key events; the text itself is set directly between key
            // down and key up, the order in which a real keystroke arrives.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { new KeyEventArgs(Keys.D0) });
            c.Text = text;
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { new KeyEventArgs(Keys.D0) });
        }

        [Fact]
        public void TheSettingsDialogHandsBackTheValuesItWasGivenOrTyped()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // With en-US the decimal point is the separator, so the typed "2.5" means two and a
            // half whatever the machine's culture is.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                using (CsgParamsDialog dialog = new CsgParamsDialog())
                {
                    // as SolidGraphCtrl opens it and reads it back at OK
                    dialog.CubecoordX = 12.5f;
                    dialog.MCTresholdangleTbox = 0.93f;
                    dialog.LighdirectionXe = 1.5f;
                    dialog.materialexp = 2.5f;
                    Assert.Equal(12.5f, dialog.CubecoordX);
                    Assert.Equal(0.93f, dialog.MCTresholdangleTbox);
                    Assert.Equal(1.5f, dialog.LighdirectionXe);
                    Assert.Equal(2.5f, dialog.materialexp);
                }
                using (CsgParamsDialog dialog = new CsgParamsDialog())
                {
                    // "12" made 120 and "2" made 2.5 by the last key; the pointer then passes over the step's slider, which writes its value back
                    dialog.Resolutionc = 12;
                    Type(dialog, "Resolution", "120");
                    dialog.usernumtextbox1c = 2;
                    Type(dialog, "usernumtextbox1", "2.5");
                    Control slider = (Control)typeof(CsgParamsDialog).GetField("MCstepRes", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(slider, new object[] { new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0) });
                    Assert.Equal(120f, dialog.Resolutionc);
                    Assert.Equal(2.5f, dialog.usernumtextbox1c);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheSimulationWindowsKeysSetTheStatesOfItsOwnChannel()
        {
            string log = Path.Combine(dir, "kernel.log");
            // The log variable is set and the interface closed before Init, so the connection made
            // in the test writes to this test's own log file.
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            try
            {
                Assert.True(Interface.Init());
                Params.InitVariablesOnly();
                // Empty channel slots are filled so that every index of Params.Channel holds an
                // object.
                for (int i = 0; i < Params.Channel.Length; i++)
                    Params.Channel[i] = Params.Channel[i] ?? new Params.Ch();
                // The window is built with 1 as its second argument, and every logged
                // SetGraphStates line is expected to carry channel 1.
                FSolidGrap window = new FSolidGrap(0, 1, FormClassEnum.Graphic, "");
                try
                {
                    foreach (string key in new[] { "AutoClear", "miNolimit" })
                    {
                        // as the soft-key bar presses it: a check key toggles, then fires
                        VelretorMenuItem item = (VelretorMenuItem)typeof(FSolidGrap).GetField(key, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                        // A check key is toggled first and then fired, while other keys are only
                        // fired; either way the assertion expects Checked to be true afterwards,
                        // so a check key has to start unchecked.
                        if (item.Type == VelretorMenuItem.tItemMode.Check)
                            item.Checked = !item.Checked;
                        item.Fire();
                        Assert.True(item.Checked);
                    }
                }
                finally
                {
                    window.CloseItReally();
                }
                // The connection is closed before the log is read. Close is called again in
                // finally, and before Init at the start, so it has to bear repeated calls.
                Interface.Close();

                // SetGraphStates (70609): channel, state (0 auto clear, 4 no limit), value
                string[] sets = File.ReadAllLines(log).Where(l => l.StartsWith("70609 ")).Select(l => l.Trim()).ToArray();
                // AutoClear is pressed first and sends state 0 with value 1; miNolimit is pressed
                // last and sends state 4 with value 1.
                Assert.Equal("70609 1 0 1", sets.First());
                Assert.Equal("70609 1 4 1", sets.Last());
                Assert.All(sets, l => Assert.StartsWith("70609 1 ", l));
            }
            finally
            {
                Interface.Close();
                Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            }
        }

        [Fact]
        public void TheSimulationWindowOpensWithItsView()
        {
            Params.InitVariablesOnly();
            for (int i = 0; i < Params.Channel.Length; i++)
                Params.Channel[i] = Params.Channel[i] ?? new Params.Ch();
            // Channel 0, the one this window is built for, is marked as used.
            Params.ArrayChannelsUsed[0] = true;
            using (Form host = new Form { ClientSize = new System.Drawing.Size(700, 500) })
            {
                FSolidGrap window = new FSolidGrap(0, 0, FormClassEnum.Graphic, "") { Dock = DockStyle.Fill };
                host.Controls.Add(window);
                try
                {
                    host.Show();
                    window.ShowWindow();
                    Application.DoEvents();
                    // Single fails the test if the client panel holds no SolidGraphics view or
                    // more than one.
                    SolidGraphics view = window.ClientPanel.Controls.OfType<SolidGraphics>().Single();
                    Assert.True(view.Visible && view.Width > 0);
                }
                finally
                {
                    window.CloseItReally();
                }
            }
        }
    }
}
