using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using SELRADOR.InputCtrl;
using SELRADOR.MainCtrls;
using TelmeDor;
using Xunit;

namespace Panel.Tests.SELRADORTests
{
    /// <summary>The CAM screen opened from the main window (Program > CAM) and used through its soft keys and its panels' buttons.</summary>
    [Collection("AlnoTo kernel")]
    public class CamScreenTests : IDisposable
    {
        readonly string log = Path.Combine(Path.GetTempPath(), "selrador_" + Guid.NewGuid().ToString("N") + ".log");
        readonly bool rtBefore = Config.RT_OK;
        readonly string dialogDir = Config.DialogDefInitDirectory;
        readonly TORTADEX.SoftKeyForm shell = new TORTADEX.SoftKeyForm();

        public CamScreenTests()
        {
            ProgramTests.OpenKernel(log, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
            shell.Show();
            Config.RT_OK = true;
        }

        public void Dispose()
        {
            shell.CloseReally();
            shell.Dispose();
            Config.RT_OK = rtBefore;
            Config.DialogDefInitDirectory = dialogDir;
            VELRETORInternal.Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        SELRADOR.lorleToSmartDialog OpenCam() =>
            (SELRADOR.lorleToSmartDialog)shell.OpenScreen(FormClassEnum.lorleTo, "", -1, -1, true);

        static void Key(SELRADOR.lorleToSmartDialog cam, string item) =>
            ((VelretorMenuItem)typeof(SELRADOR.lorleToSmartDialog).GetField(item, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cam)).Fire();

        static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        static void Invoke(Control c, string method) =>
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });

        /// <summary>Chooses the item of value val on the list control's own combo box, as a mouse choice does; returns that box.</summary>
        static ComboBox Pick(InputCtrlComboBox ctrl, string val)
        {
            ComboBox list = All(ctrl).OfType<ComboBox>().Single();
            list.SelectedItem = list.Items.Cast<SELRADOR.InputData.ComboListItemBase>().Single(i => i.Val.ToString() == val);
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
            Application.DoEvents();
            return list;
        }

        /// <summary>Runs act on each new form of type T that shows while the timer lives.</summary>
        static Timer OnDialog<T>(Action<T> act) where T : Form
        {
            var seen = new List<Form>(Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (T form in Application.OpenForms.OfType<T>().Where(f => f.Visible && !seen.Contains(f)).ToList())
                {
                    seen.Add(form);
                    act(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>The file dialog: opens the folders in turn (as far as they are there), then takes the name (Open: cancels when it is not listed).</summary>
        static void Choose(TouchOpenForm dialog, string[] folders, string name, List<string> listed)
        {
            ListBox list = All(dialog).OfType<ListBox>().Single();
            foreach (string folder in folders)
            {
                if (!list.Items.Contains("[" + folder + "]"))
                    break;
                list.SelectedItem = "[" + folder + "]";
                Invoke(list, "OnDoubleClick");
            }
            listed.AddRange(list.Items.Cast<string>());
            All(dialog).OfType<TextBox>().First(t => !t.ReadOnly).Text = name;
            bool ok = !dialog.WindowOpen || list.Items.Contains(name);
            Invoke(All(dialog).OfType<Btn>().First(b => b.Text == (ok ? "OK" : "Cancel")), "OnClick");
        }

        // Add > Contour, then the contour panel's add button five times: five elements, and no
        // message box (the panel's refresh after each add found the new element's button).
        [Fact]
        public void FiveContourElementsAreAddedWithoutAnErrorBox()
        {
            var cam = OpenCam();
            var boxes = new List<string>();
            using (OnDialog<VELRETORMessageForm>(f => { boxes.Add(string.Join("|", All(f).Select(c => c.Text))); f.Close(); }))
            using (OnDialog<SELRADOR.Forms.OperationForms>(f => Invoke(All(f).OfType<OperationBtn>().First(b => b.IdNCCode == "CONTOURROUGHINGOPERATION"), "OnClick")))
            {
                Key(cam, "menuItem3");
                for (int i = 0; i < 5; i++)
                {
                    Invoke(All(All(cam).OfType<InputCtrlButton>().Single(b => b.Address == "BTN")).OfType<Button>().Single(), "OnClick");
                    Application.DoEvents();
                }
                Panel.Tests.WelvoNiaTests.FDXFcontrolTests.Pump(() => false, 500);
            }
            Assert.Empty(boxes);
            Assert.Equal(new[] { "BTN1", "BTN2", "BTN3", "BTN4", "BTN5", "BTNStartPoint" },
                All(cam).OfType<InputCtrlButton>().Select(b => b.Address).Where(a => a.StartsWith("BTN") && a != "BTN" && a != "BTNDEL").OrderBy(a => a, StringComparer.Ordinal));
        }

        // Add > Contour, one element, and in its "Contour type" list the CW arc chosen as the
        // operator does (on the list's own combo box): the element becomes an arc (G2, with its R field).
        [Fact]
        public void AnArcChosenInTheContourTypeListMakesTheElementAnArc()
        {
            var cam = OpenCam();
            using (OnDialog<SELRADOR.Forms.OperationForms>(f => Invoke(All(f).OfType<OperationBtn>().First(b => b.IdNCCode == "CONTOURROUGHINGOPERATION"), "OnClick")))
            {
                Key(cam, "menuItem3");
                Invoke(All(All(cam).OfType<InputCtrlButton>().Single(b => b.Address == "BTN")).OfType<Button>().Single(), "OnClick");
                Application.DoEvents();
            }
            ComboBox list = Pick(All(cam).OfType<InputCtrlComboBox>().Single(c => c.Address == "Line"), "G2");

            Assert.Equal("G2", ((SELRADOR.InputData.ComboListItemBase)list.SelectedItem).Val.ToString());
            Assert.True(All(cam).OfType<InputCtrlBase>().Single(c => c.Address == "R").Visible, "no R field for the arc");
        }

        // Add > Drilling, its Tool page: diameter 12, spindle 1000, then "Tool cutting speed" chosen on the
        // spindle type list's own combo box: the spindle field shows the cutting speed π·12·1000/1000, converted once.
        [Fact]
        public void CuttingSpeedChosenInTheSpindleTypeListConvertsTheSpindleOnce()
        {
            var cam = OpenCam();
            using (OnDialog<SELRADOR.Forms.OperationForms>(f => Invoke(All(f).OfType<OperationBtn>().First(b => b.IdNCCode == "HOLE"), "OnClick")))
                Key(cam, "menuItem3");
            Invoke(All(All(cam).OfType<SubOperationCtrl>().Single()).OfType<OperationBtn>().ElementAt(1), "OnClick");
            Application.DoEvents();
            All(cam).OfType<InputCtrlBase>().Single(c => c.Address == "Diameter" && c.Visible).NCValue = "12";
            All(cam).OfType<InputCtrlBase>().Single(c => c.Address == "Spindle" && c.Visible).NCValue = "1000";
            Pick(All(cam).OfType<InputCtrlComboBox>().Single(c => c.Address == "CutSpeed" && c.Visible), "G96");

            Assert.Equal("37.699", All(cam).OfType<InputCtrlBase>().Single(c => c.Address == "Spindle" && c.Visible).NCValue);
        }

        // Save puts the program into the CAM folder (Programs/lorleTo, below where the program
        // runs) as .my.nct, a name typed without its type too; a new CAM screen's Open starts there, lists it and opens it.
        [Fact]
        public void ASavedCamFileIsListedByOpenAndOpens()
        {
            string file = Path.GetFullPath(Path.Combine("Programs", "lorleTo", "CAM1.my.nct"));
            Config.DialogDefInitDirectory = Directory.GetCurrentDirectory();
            var listed = new List<string>();
            try
            {
                var cam = OpenCam();
                using (OnDialog<TouchOpenForm>(d => Choose(d, new[] { "Programs", "lorleTo" }, "CAM1", new List<string>())))
                    Key(cam, "menuItem4");
                Assert.True(File.Exists(file), "not saved as " + file);
                cam.CloseItReally();

                cam = OpenCam();
                using (OnDialog<TouchOpenForm>(d => Choose(d, new string[0], "CAM1.my.nct", listed)))
                    Key(cam, "menuItem2");
                Assert.Contains("CAM1.my.nct", listed);
                Assert.Equal(file, cam.Comment);
            }
            finally
            {
                File.Delete(file);
            }
        }

        // A DXF stock with a drawing loaded (layers Contour and Hole), then Add > Contour with a start
        // point and one element, which it draws into the drawing view every tile shares: Save still
        // writes the drawing's layers as the stock's sheets, not the contour's own layer.
        [Fact]
        public void AContourTileThatDrawsLeavesTheDxfStockItsSheets()
        {
            string dxf = Panel.Tests.WelvoNiaTests.FDXFcontrolTests.WriteDrawing();
            string file = Path.GetFullPath(Path.Combine("Programs", "lorleTo", "CAM2.my.nct"));
            Config.DialogDefInitDirectory = Directory.GetCurrentDirectory();
            try
            {
                var cam = OpenCam();
                var view = All(cam).OfType<WelvoNia.FDXFcontrol>().Single();
                All(cam).OfType<SwitchCtrl>().Single(s => s.Visible).Checked = true;
                All(cam).OfType<InputCtrlBase>().Single(c => c.Address == "DXFFile" && c.Visible).NCValue = dxf;
                Assert.True(Panel.Tests.WelvoNiaTests.FDXFcontrolTests.Pump(() => view.LayerListCount == 2 && view.GetGraphObjectListOk), "the drawing did not load");
                Panel.Tests.WelvoNiaTests.FDXFcontrolTests.Pump(() => false, 500);
                using (OnDialog<SELRADOR.Forms.OperationForms>(f => Invoke(All(f).OfType<OperationBtn>().First(b => b.IdNCCode == "CONTOURROUGHINGOPERATION"), "OnClick")))
                    Key(cam, "menuItem3");
                void Type(string address, string text)
                {
                    TextBox box = All(All(cam).OfType<InputCtrlTextBox>().Single(c => c.Address == address && c.Visible)).OfType<TextBox>().Single();
                    box.Text = text;
                    typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
                }
                Type("X", "0");
                Type("Y", "0");
                Invoke(All(All(cam).OfType<InputCtrlButton>().Single(b => b.Address == "BTN")).OfType<Button>().Single(), "OnClick");
                Type("X", "50");
                Panel.Tests.WelvoNiaTests.FDXFcontrolTests.Pump(() => false, 500);
                using (OnDialog<TouchOpenForm>(d => Choose(d, new[] { "Programs", "lorleTo" }, "CAM2", new List<string>())))
                    Key(cam, "menuItem4");

                Assert.Contains("SheetSelect=\"Contour;Hole\"", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
                File.Delete(dxf);
            }
        }
    }
}
