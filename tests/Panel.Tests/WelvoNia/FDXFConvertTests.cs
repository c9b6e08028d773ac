/*
 * Tests for the DXF-to-NC screen, hosted in a plain Form on the test's own thread. Each test drops
 * a drawing through the static drag-drop event and pumps messages until the NC viewer fills. It
 * then sets layer tool values through private fields reached by reflection and checks the program,
 * the saved files or the message shown. The constructor points Config's dialog directory and
 * memory-config path at a fresh temp folder; Dispose restores them and the demo mode, then deletes
 * the folder. Modal dialogs are answered by a timer started before the call that shows them,
 * because that call blocks until the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using WelvoNia;
using Xunit;

namespace Panel.Tests.WelvoNiaTests
{
    /// <summary>The DXF-to-NC screen: a dropped drawing is converted with the tool values of its layers and saved.</summary>
    public class FDXFConvertTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each test instance gets its own
        /// folder and never meets a leftover from another run.
        /// </summary>
        private readonly string tmp = Path.Combine(Path.GetTempPath(), "welvonia_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// These static Config values are captured at construction so Dispose can put them back for
        /// whatever test runs next.
        /// </summary>
        private readonly string dialogDir = Config.DialogDefInitDirectory;
        private readonly string memDir = Config.PathNameMemConfig;
        private readonly bool demo = Config.DemoMode;
        private Form host;
        private FDXFConvert screen;

        public FDXFConvertTests()
        {
            Directory.CreateDirectory(tmp);
            // Points the save dialog's start directory here, which is why SaveAs("PART") is later
            // looked for as tmp/PART.nct.
            Config.DialogDefInitDirectory = tmp;
            // The trailing separator matters: the settings test expects the copy at
            // tmp/Mem/DXFSettings.ini, under this folder.
            Config.PathNameMemConfig = Path.Combine(tmp, "Mem") + Path.DirectorySeparatorChar;
        }

        /// <summary>Opens the screen in a window, as the shell does, on the test's thread.</summary>
        private void Open()
        {
            // A fixed client size gives the docked screen a real area to lay out and draw into.
            host = new Form { ClientSize = new Size(1000, 700) };
            screen = new FDXFConvert { Dock = DockStyle.Fill };
            host.Controls.Add(screen);
            host.Show();
            // OnActivated is non-public, so it is found by reflection, picking the overload that
            // takes EventArgs, and run directly because nothing activates the screen here.
            typeof(FDXFConvert).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null)
                .Invoke(screen, new object[] { EventArgs.Empty });
            // Processes the paint and layout messages queued by Show and the activation before the
            // test goes on.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // host stays null when a test fails before Open, and then there is nothing to close.
            if (host != null)
            {
                host.Close();
                host.Dispose();
            }
            Config.DialogDefInitDirectory = dialogDir;
            Config.PathNameMemConfig = memDir;
            Config.DemoMode = demo;
            // The recursive delete also removes every file the tests saved into the folder.
            Directory.Delete(tmp, true);
        }

        private T F<T>(string name)
        {
            // Reads a private instance field by name. A wrong name makes GetField return null, so
            // GetValue throws; a wrong T makes the cast throw.
            return (T)typeof(FDXFConvert).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Walks depth first, yielding each control before its own children, through a nested
            // iterator.
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c)) yield return child;
            }
        }

        private static void Click(Control button)
        {
            // Raises Control.OnClick directly, so the Click handlers of any control type run
            // without a mouse.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>Runs act on the first form of type T that the modal loop shows (not one that another test left open).</summary>
        internal static Timer OnDialog<T>(Action<T> act) where T : Form
        {
            // Forms already open are recorded so that a dialog left over from an earlier test is
            // never picked.
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            Timer timer = new Timer { Interval = 50 };
            int ticks = 0;
            // The WinForms timer ticks on the UI thread, and its messages keep flowing inside the
            // modal loop. So act reaches the dialog while the call that showed it is still
            // blocked.
            timer.Tick += delegate
            {
                // Visible skips a form that exists but is not yet shown.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                // Gives up after about ten seconds: on tick 201 the counter passes 200, the timer
                // stops and act never runs. The caller still disposes the returned timer.
                if (form != null || ++ticks > 200)
                {
                    timer.Stop();
                    if (form != null) act(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Saves what the screen's Save key saves in the view that is checked, under the name typed into its dialog.</summary>
        private void SaveAs(string name)
        {
            Timer timer = OnDialog<TouchOpenForm>(form =>
            {
                // The name goes into the dialog's first visible editable text box; the OK button
                // is then found by its caption.
                All(form).OfType<TextBox>().First(t => !t.ReadOnly && t.Visible).Text = name;
                Click(All(form).OfType<Btn>().First(b => b.Text == "OK"));
            });
            // Fire blocks until the dialog is closed by the timer's callback, so the timer can be
            // disposed right after.
            F<VelretorMenuItem>("MiDxfSave").Fire();
            timer.Dispose();
        }

        private void Drop(string file)
        {
            // The screen only hears this static event once Open has created and activated it.
            VELRETOREventClass.EventDragDropFire(new[] { file }, 0);
        }

        private void SetLayerValues(string layer, string feed, string depth)
        {
            ComboBox layers = F<ComboBox>("CbLayer");
            // Layer entries begin with the quoted layer name, e.g. "Contour" in quotes. A missing
            // name gives FindIndex -1, which leaves no layer selected.
            layers.SelectedIndex = layers.Items.Cast<object>().ToList().FindIndex(i => i.ToString().StartsWith("\"" + layer + "\""));
            F<Control>("TbFeed").Text = feed;
            F<Control>("TbDepth").Text = depth;
            // These fixed values show in the expected programs as Z2.0 safe height, F30.0 plunge,
            // F500.0 retract and S1200.0.
            F<Control>("TbSafe").Text = "2";
            F<Control>("TbPlunge").Text = "30";
            F<Control>("TbRetract").Text = "500";
            F<Control>("TbRev").Text = "1200";
            // Entry 0 of the rotation box yields M3 in the expected programs.
            F<ComboBox>("CbRotDir").SelectedIndex = 0;
        }

        private List<string> Program()
        {
            return F<NCTViewer>("nctViewer1").Lines.Select(l => l.strLine).ToList();
        }

        /// <summary>The drawing dropped, converted, then converted again with Z moves on (the check box off),
        /// the values of each layer and what <paramref name="choose"/> sets; <paramref name="mark"/>: a word of the new program.</summary>
        private List<string> Converted(string dxf, Action choose, string mark)
        {
            Open();
            Drop(dxf);
            // Two layers and a non-empty program mean the first conversion, with default values,
            // is done.
            Assert.True(FDXFcontrolTests.Pump(() => F<ComboBox>("CbLayer").Items.Count == 2 && Program().Count > 0), "not converted");
            CheckBox noZ = F<CheckBox>("checkDispZaxis");
            // Checking and then unchecking guarantees at least one state change that ends
            // unchecked, even if the box was already unchecked.
            noZ.CheckState = CheckState.Checked;
            noZ.CheckState = CheckState.Unchecked;
            SetLayerValues("Contour", "250", "-3");
            SetLayerValues("Hole", "80", "-6");
            choose();
            Click(F<Control>("ReButton"));
            // Waiting for the mark shows that the reconverted program has replaced the first one.
            Assert.True(FDXFcontrolTests.Pump(() => Program().Any(l => l.Contains(mark))), "not converted again");
            return Program();
        }

        [Fact]
        public void DroppedDxf_ConvertsWithItsLayersToolValues_AndSavesTheNct()
        {
            string dxf = FDXFcontrolTests.WriteDrawing();
            try
            {
                // Trace: the spindle starts and the tool moves to 0,0 at Z2. It plunges to -3,
                // runs the 40 x 20 rectangle at F250 and retracts. It then goes to 25,10 and
                // plunges to -6. The G3 arc with I-5.0 runs about the centre 20,10 to 15,10 at
                // F80.
                List<string> prog = Converted(dxf, () => { }, "F250");
                Assert.Equal("G17 G40 G49 G54 G80 G90", prog[0]);
                Assert.Equal(new[]
                {
                    "S1200.0 M3", "G0 X0.0 Y0.0 Z2.0", "G1 Z-3.0 F30.0",
                    "G1 X40.0 Y0.0 F250.0", "G1 X40.0 Y20.0 F250.0", "G1 X0.0 Y20.0 F250.0", "G1 X0.0 Y0.0 F250.0",
                    "G1 Z2.0 F500.0", "G0 X25.0 Y10.0 Z2.0", "G1 Z-6.0 F30.0",
                    "G3 X15.0 Y10.0 I-5.0 J0.0 F80.0", "G1 Z2.0 F500.0", "M5", "M30",
                }, prog.Skip(1).ToArray());

                // the program view's Save writes it as .nct
                F<VelretorMenuItem>("MiDxfSet").Checked = false;
                F<VelretorMenuItem>("MiDxfText").Checked = true;
                SaveAs("PART");
                Assert.Equal(prog, File.ReadAllLines(Path.Combine(tmp, "PART.nct")).ToList());
            }
            finally
            {
                File.Delete(dxf);
            }
        }

        [Fact]
        public void PlaneZX_WithXDiameter_WritesZAndTwiceX_ArcsKI_DepthOnY()
        {
            string dxf = FDXFcontrolTests.WriteDrawing();
            try
            {
                List<string> prog = Converted(dxf, () =>
                {
                    // With ZX and X as a diameter, drawing X becomes Z and drawing Y becomes X
                    // doubled. So the rectangle's height of 20 becomes X40.0, the hole centre's Y
                    // of 10 becomes X20.0, and the arc's I-5 becomes K-5.0.
                    F<ComboBox>("CbPlane").SelectedIndex = 1;   // G18 ZX
                    F<ComboBox>("CbDiam").SelectedIndex = 1;    // XDiam; ZRad
                }, " K");

                // the drawing's horizontal is Z, its vertical X as a diameter; the depth on Y
                Assert.Equal(new[]
                {
                    "S1200.0 M3", "G0 Z0.0 X0.0 Y2.0", "G1 Y-3.0 F30.0",
                    "G1 Z40.0 X0.0 F250.0", "G1 Z40.0 X40.0 F250.0", "G1 Z0.0 X40.0 F250.0", "G1 Z0.0 X0.0 F250.0",
                    "G1 Y2.0 F500.0", "G0 Z25.0 X20.0 Y2.0", "G1 Y-6.0 F30.0",
                    "G3 Z15.0 X20.0 K-5.0 I0.0 F80.0", "G1 Y2.0 F500.0", "M5", "M30",
                }, prog.Skip(1).ToArray());
            }
            finally
            {
                File.Delete(dxf);
            }
        }

        [Fact]
        public void ToolSettings_SaveToAnIni_AndLoadBack()
        {
            string dxf = FDXFcontrolTests.WriteDrawing();
            try
            {
                Open();
                Drop(dxf);
                Assert.True(FDXFcontrolTests.Pump(() => Program().Count > 0), "not converted");
                SetLayerValues("Contour", "250", "-3");
                SetLayerValues("Hole", "80", "-6");

                ShellTests.ShellStartTests.StartProgram();   // the program's start takes the demo mode from the kernel
                string ini = Path.Combine(tmp, "TOOLS.ini");
                bool saved = false;
                // Message number 193 naming the ini path counts as the settings written. The
                // handler is removed afterwards so later tests firing the static event are not
                // affected.
                VELRETOREventClass.EventSetMsgFromCSharpDelegate onMessage = (i, g, n, c, m) => saved |= n == 193 && m.Contains(ini);
                VELRETOREventClass.EventSetMsgFromCSharp += onMessage;
                SaveAs("TOOLS");         // the settings view is the one checked after loading
                Assert.True(FDXFcontrolTests.Pump(() => saved), "no settings file");
                VELRETOREventClass.EventSetMsgFromCSharp -= onMessage;
                string[] lines = File.ReadAllLines(ini);
                Assert.Equal("Version: 1.1", lines[0]);
                Assert.Contains("Contour 0 Feed 250.0", lines);
                Assert.Contains("Hole 0 WorkDepth -6.0", lines);
                // Saving also writes an identical copy into the memory-config folder.
                Assert.Equal(lines, File.ReadAllLines(Path.Combine(tmp, "Mem", "DXFSettings.ini")));

                // Contour is changed to 111 and -1 before loading, so the later check proves the
                // loaded file overwrote them.
                SetLayerValues("Contour", "111", "-1");
                Drop(ini);
                // This also selects Hole, so switching back to Contour below reloads its text
                // boxes.
                SetLayerValues("Hole", "80", "-6");
                ComboBox layers = F<ComboBox>("CbLayer");
                layers.SelectedIndex = 0; // "Contour"
                // Loaded values come back formatted with one decimal, e.g. 250.0 rather than the
                // 250 typed.
                Assert.Equal("250.0", F<Control>("TbFeed").Text);
                Assert.Equal("-3.0", F<Control>("TbDepth").Text);
            }
            finally
            {
                File.Delete(dxf);
            }
        }

        [Fact]
        public void SavedSettings_LoadBack_ToTheSameProgram()
        {
            string dxf = FDXFcontrolTests.WriteDrawing();
            try
            {
                Open();
                Drop(dxf);
                Assert.True(FDXFcontrolTests.Pump(() => Program().Count > 0), "not converted");
                // the values of the layer (its colour "Layer colour"); the arc has the layer's colour 1, the lines 7; spindle M5
                SetLayerValues("Hole", "77", "-3.5");
                // Entry 2 of the rotation box is saved with the settings and must come back after
                // loading.
                F<ComboBox>("CbRotDir").SelectedIndex = 2;
                Click(F<Control>("ReButton"));
                Assert.True(FDXFcontrolTests.Pump(() => Program().Any(l => l.Contains("F77"))), "not converted again");
                List<string> before = Program();

                ShellTests.ShellStartTests.StartProgram();   // the program's start takes the demo mode from the kernel
                bool saved = false;
                VELRETOREventClass.EventSetMsgFromCSharpDelegate onMessage = (i, g, n, c, m) => saved |= n == 193;
                VELRETOREventClass.EventSetMsgFromCSharp += onMessage;
                SaveAs("TOOLS");
                Assert.True(FDXFcontrolTests.Pump(() => saved), "no settings file");
                VELRETOREventClass.EventSetMsgFromCSharp -= onMessage;

                // other values (and M3) converted, then the settings loaded back and converted again
                SetLayerValues("Hole", "11", "-1");
                Click(F<Control>("ReButton"));
                Assert.True(FDXFcontrolTests.Pump(() => Program().Any(l => l.Contains("F11"))), "not converted again");
                Drop(Path.Combine(tmp, "TOOLS.ini"));
                Click(F<Control>("ReButton"));
                // The program no longer containing F11 shows the reconversion after loading has
                // finished. Equality with the earlier program then proves that feed, depth and
                // rotation were all restored.
                Assert.True(FDXFcontrolTests.Pump(() => Program().Count > 0 && !Program().Any(l => l.Contains("F11"))), "not converted after loading");
                Assert.Equal(before, Program());
            }
            finally
            {
                File.Delete(dxf);
            }
        }

        [Fact]
        public void TheWholeDrawing_IsInsideThePicture()
        {
            string dxf = FDXFcontrolTests.WriteDrawing();
            try
            {
                Open();
                Drop(dxf);
                Assert.True(FDXFcontrolTests.Pump(() => Program().Count > 0), "not converted");
                // the rectangle (40 x 20) fills the picture's width: its right edge is the last column
                using (Bitmap picture = F<FDXFcontrol>("dxfControl").GetBitmapGraph())
                    Assert.Contains(Enumerable.Range(0, picture.Height), y => picture.GetPixel(picture.Width - 1, y).ToArgb() != SystemColors.Window.ToArgb());
            }
            finally
            {
                File.Delete(dxf);
            }
        }

        [Fact]
        public void AFileThatIsNoDxf_IsRefusedWithItsMessage()
        {
            // The file has a .dxf name but plain text content, so only its content can get it
            // refused.
            string file = Path.Combine(tmp, "notes.dxf");
            File.WriteAllText(file, "just some notes\r\nno drawing in here\r\n");
            Open();
            Drop(file);
            // The condition is never true, so this just pumps messages for 2000 ms while the drop
            // is handled.
            FDXFcontrolTests.Pump(() => false, 2000);
            string shown = null;
            Timer timer = OnDialog<VELRETORMessageForm>(form =>
            {
                // All control texts are joined with "|" so a single Contains can find the error
                // text anywhere in the dialog.
                shown = string.Join("|", All(form).Select(c => c.Text));
                Click(All(form).OfType<VELRETORButton>().First());
            });
            // Opening the program view is what shows the error dialog here.
            F<VelretorMenuItem>("MiDxfText").Fire();
            timer.Dispose();
            Assert.Contains("DXF error", shown);
            Assert.Empty(Program());
        }

        [Fact]
        public void TheDrawing_SavesAsAPicture()
        {
            string dxf = FDXFcontrolTests.WriteDrawing();
            try
            {
                Open();
                Drop(dxf);
                Assert.True(FDXFcontrolTests.Pump(() => Program().Count > 0), "not converted");
                F<VelretorMenuItem>("MiDxfSet").Checked = false;
                F<VelretorMenuItem>("MiDxfGraph").Checked = true;
                // The name carries its .bmp extension, and the file is looked for under exactly
                // that name.
                SaveAs("DRAW.bmp");
                string picture = Path.Combine(tmp, "DRAW.bmp");
                Assert.True(FDXFcontrolTests.Pump(() =>
                {
                    // The Bitmap constructor throws while the file is missing or unreadable, so
                    // the poll keeps going until it opens.
                    try { using (new Bitmap(picture)) return true; }
                    catch (Exception) { return false; } // not there or not written through yet
                }), "no picture");
                using (Bitmap saved = new Bitmap(picture))
                    Assert.Equal(F<FDXFcontrol>("dxfControl").GetBitmapGraph().Size, saved.Size);
            }
            finally
            {
                File.Delete(dxf);
            }
        }

        [Fact]
        public void InDemoMode_TheSettingsAreNotSaved()
        {
            string dxf = FDXFcontrolTests.WriteDrawing();
            try
            {
                Open();
                Drop(dxf);
                Assert.True(FDXFcontrolTests.Pump(() => Program().Count > 0), "not converted");
                // Demo mode is set only after the conversion; Dispose restores the earlier value.
                Config.DemoMode = true;
                string shown = null;
                Timer timer = OnDialog<VELRETORMessageForm>(form =>
                {
                    shown = string.Join("|", All(form).Select(c => c.Text));
                    // The click is posted to run after this tick handler returns, rather than from
                    // inside it.
                    form.BeginInvoke(new Action(() => Click(All(form).OfType<VELRETORButton>().First())));
                });
                SaveAs("TOOLS");
                // Waits up to 5000 ms for the message to be captured.
                Assert.True(FDXFcontrolTests.Pump(() => shown != null, 5000), "no message");
                timer.Dispose();
                Assert.Contains(CommonText.TextDemoNoSave, shown);
                Assert.False(File.Exists(Path.Combine(tmp, "TOOLS.ini")));
                // Neither the ini nor the memory-config folder was created.
                Assert.False(Directory.Exists(Path.Combine(tmp, "Mem")));
            }
            finally
            {
                File.Delete(dxf);
            }
        }
    }
}
