/*
 * Tests TelmeDor's message box, pop-up input, grid, label, DXF reader, editor save, time control,
 * ini reader, HTML parser and sound player. Each test builds the control or helper itself and
 * drives it through non-public handlers called by reflection, or through a timer that acts on a
 * modal form. It then checks public state, a rendered bitmap, a temp file or whether an object is
 * still alive after a collection. Modal calls block until their form closes, so WhenShown must be
 * armed before Show or ShowDialog. File tests write a uniquely named temp file and delete it in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TelmeDor;
using Xunit;

namespace Panel.Tests.TelmeDorTests
{
    /// <summary>TelmeDor jobs: message box, pop-up input, the editor's save, DXF reading, ini reading.</summary>
    public class TelmeDorTests
    {
        /// <summary>Runs act on the open form of type T with the caption given once the modal loop shows it.</summary>
        private static void WhenShown<T>(string caption, Action<T> act) where T : Form
        {
            // At 50 ms per tick and a limit of 100 ticks, polling gives up after about five
            // seconds without calling act.
            Timer timer = new Timer { Interval = 50 };
            int ticks = 0;
            // The tick runs on the UI thread's message loop, which the modal loop keeps pumping,
            // so it fires while Show or ShowDialog is still blocking the test.
            timer.Tick += delegate
            {
                // A null caption accepts any open form of type T; otherwise Text must equal the
                // caption exactly.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => caption == null || f.Text == caption);
                // The counter only grows while no form is found, so the first match or the 101st
                // empty tick ends the polling.
                if (form != null || ++ticks > 100)
                {
                    // The timer is stopped and disposed before act, so act runs at most once even
                    // if it closes the form slowly.
                    timer.Stop();
                    timer.Dispose();
                    if (form != null) act(form);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Depth-first walk that yields each control before its descendants, so buttons and labels
        /// nested in panels are found too.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c)) yield return child;
            }
        }

        /// <summary>Presses a touch button the way its Click reaches the form.</summary>
        private static void Press(Control button)
        {
            // OnClick is protected, so it is called through reflection on Control; virtual
            // dispatch reaches the button's own override and raises Click without a mouse
            // position.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(button, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void MessageBox_ReturnsTheButtonPressed()
        {
            // Armed before Show because Show blocks until the box closes; pressing "No" ends the
            // modal loop.
            WhenShown<VELRETORMessageForm>("Files", f => Press(All(f).OfType<VELRETORButton>().First(b => b.Text == "No")));
            VELRETORDialogResult result = VELRETORMessageBox.Show((Control)null, "Delete file?", "Files",
                VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1);
            // The returned value must be the pressed button's, not the default button's.
            Assert.Equal(VELRETORDialogResult.No, result);
        }

        [Fact]
        public void MessageBox_ShowsATextWiderThanItsBoxWhole()
        {
            // The shot is taken inside the timer callback, before Show returns; the checks below
            // need it set, so it stays null if the box never appears.
            Bitmap shot = null;
            WhenShown<VELRETORMessageForm>("Search", f =>
            {
                VELRETORLabel label = All(f).OfType<VELRETORLabel>().First();
                shot = new Bitmap(label.Width, label.Height);
                label.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
                // Closing the form ends the modal Show so the test can go on.
                f.Close();
            });
            VELRETORMessageBox.Show((Control)null, "BlockSearch - START goto ->Err  0Row6(96) L1, 0Row4(53) L1, 0Row4(41) L2,Err", "Search",
                VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information, VELRETORMessageBoxDefaultButton.Button1);
            // Collects the linear index i = y·width + x of each pixel darker than 0.5; i % width
            // gives the column and i / width the row. Example: width 200, i = 605 is column 5, row
            // 3.
            int[] ink = Enumerable.Range(0, shot.Width * shot.Height).Where(i => shot.GetPixel(i % shot.Width, i / shot.Width).GetBrightness() < 0.5f).ToArray();
            // No dark pixel may lie in the three outermost columns on either side.
            Assert.DoesNotContain(ink, i => i % shot.Width < 3 || i % shot.Width >= shot.Width - 3);   // not cut at the box's sides
            // The indexes ascend, so First is in the top row with ink and Last in the bottom row;
            // a gap greater than one font height means the text wrapped.
            Assert.True(ink.Last() / shot.Width - ink.First() / shot.Width > Control.DefaultFont.Height);   // on more than one line
        }

        [Fact]
        public void PopUp_ReturnsTheValueTyped()
        {
            // Built with a null owner; title, number mode and value are set before ShowDialog.
            using (VELRETORPopUpForm popUp = new VELRETORPopUpForm(null))
            {
                popUp.TextTitle = "M code:";
                popUp.OnlyNumber = true;
                popUp.TextValue = "0";
                WhenShown<VELRETORPopUpForm>(null, f =>
                {
                    // The first visible NumericTextBox is the one typed into, then OK is pressed
                    // by its control name.
                    All(f).OfType<NumericTextBox>().First(t => t.Visible).Text = "42";
                    Press(All(f).OfType<VELRETORButton>().First(b => b.Name == "velretorButtonOK"));
                });
                // ShowDialog returns only after the timer has pressed OK inside its loop.
                Assert.Equal(DialogResult.OK, popUp.ShowDialog());
                Assert.Equal("42", popUp.TextValue);
            }
        }

        [Fact]
        public void PopUp_Cancel_DropsTheValueTyped()
        {
            using (VELRETORPopUpForm popUp = new VELRETORPopUpForm(null))
            {
                popUp.TextValue = "7";
                WhenShown<VELRETORPopUpForm>(null, f =>
                {
                    All(f).OfType<NumericTextBox>().First(t => t.Visible).Text = "42";
                    Press(All(f).OfType<VELRETORButton>().First(b => b.Name == "velretorButtonCancel"));
                });
                Assert.Equal(DialogResult.Cancel, popUp.ShowDialog());
                // After Cancel the value reads empty, neither the typed "42" nor the preset "7".
                Assert.Equal("", popUp.TextValue);
            }
        }

        [Fact]
        public void DataListView_TakesAndGivesBackACellValue_AndRefusesAnInvalidOne()
        {
            using (Form form = new Form { Width = 400, Height = 300 })
            {
                DataListView grid = new DataListView { Dock = DockStyle.Fill };
                // One TextBox column; the row text "T1" is its label and "1.0" its first cell.
                grid.Columns.Add("Value", CellType.TextBox);
                DataListViewItem row = new DataListViewItem("T1");
                row.SubItems.Add("1.0");
                grid.Items.Add(row);
                // Refuses any value that does not parse as an invariant-culture float by setting
                // Cancel.
                grid.ValidatingData += delegate (object sender, string value, int id, int r, int c, System.ComponentModel.CancelEventArgs e)
                {
                    e.Cancel = !double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _);
                };
                form.Controls.Add(grid);
                // Shown and pumped so the grid is laid out before the tap reads its layout fields.
                form.Show();
                Application.DoEvents();
                TapFirstCell(grid);     // a tap on the value cell of the first row
                Assert.Equal(0, grid.CurrentRowIndex);

                // SetString writes into the current cell, which the tap selected.
                grid.SetString("12.5");
                Assert.Equal("12.5", grid.Items[0].SubItems[grid.CurrentColIndex].Text);
                // "abc" fails the handler above, so the cell keeps 12.5.
                grid.SetString("abc");
                Assert.Equal("12.5", grid.Items[0].SubItems[grid.CurrentColIndex].Text);
            }
        }

        /// <summary>Taps the cell of the first row in the grid's first column, as a user does.</summary>
        private static void TapFirstCell(DataListView grid)
        {
            BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
            // x lies 5 px past widthMain and y half a line below heightMain, in the first row's
            // first cell. Example: widthMain 60, heightMain 20, lineHeight 16 give (65, 28).
            int x = (int)typeof(DataListView).GetField("widthMain", hidden).GetValue(grid) + 5;
            int y = (int)typeof(DataListView).GetField("heightMain", hidden).GetValue(grid)
                + (int)typeof(DataListView).GetField("lineHeight", hidden).GetValue(grid) / 2;
            // Down, up, then click, in the order a real tap raises them, each through the grid's
            // non-public handler.
            typeof(DataListView).GetMethod("OnMouseDown", hidden).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            typeof(DataListView).GetMethod("OnMouseUp", hidden).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            typeof(DataListView).GetMethod("OnClick", hidden).Invoke(grid, new object[] { EventArgs.Empty });
            // Pumps pending messages so the tap's effects are in place before the caller checks.
            Application.DoEvents();
        }

        [Fact]
        public void DataListView_TakesAValueTypedInACellItsRowLacks()
        {
            using (Form form = new Form { Width = 400, Height = 300 })
            {
                DataListView grid = new DataListView { Dock = DockStyle.Fill };
                grid.Columns.Add("Value", CellType.TextBox);
                // The row has no sub-item, so SubItems[0] exists only once the entry adds it.
                grid.Items.Add(new DataListViewItem("T1"));     // a row without its value yet
                form.Controls.Add(grid);
                form.Show();
                Application.DoEvents();
                TapFirstCell(grid);
                // The grid's private NumericTextBox is the box that takes the typed value.
                NumericTextBox textbox = (NumericTextBox)typeof(DataListView).GetField("textbox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
                textbox.Text = "7";
                // The key handler is called directly with Return; the check is that the value
                // lands in a cell the row lacked.
                typeof(DataListView).GetMethod("textbox_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { textbox, new KeyEventArgs(Keys.Return) });     // Return ends the entry
                Assert.Equal("7", grid.Items[0].SubItems[0].Text);
            }
        }

        [Fact]
        public void DataListView_DrawsASelectedFullRowThatLacksACell()
        {
            using (Form form = new Form { Width = 400, Height = 300 })
            {
                // Full-row selection with two columns but only one cell given, so the selected row
                // is drawn without its Value cell.
                DataListView grid = new DataListView { Dock = DockStyle.Fill, SelectFullRow = true };
                grid.Columns.Add("Name", CellType.TextBox);
                grid.Columns.Add("Value", CellType.TextBox);
                DataListViewItem row = new DataListViewItem("T1");
                row.SubItems.Add("Drill");      // its value not given yet
                grid.Items.Add(row);
                form.Controls.Add(grid);
                form.Show();
                Application.DoEvents();
                grid.CurrentRowIndex = 0;
                // Requests a redraw of the whole grid while row 0 is selected; the selection must
                // stay on row 0.
                grid.InvalidateAll();
                Assert.Equal(0, grid.CurrentRowIndex);
            }
        }

        // A binding source over a list of objects, as the control's DataSource takes "a table or list": each object's properties fill its row.
        [Fact]
        public void DataListView_ShowsTheObjectsOfABoundList()
        {
            using (DataListView grid = new DataListView())
            {
                // An empty data member binds to the list itself; the row's cells follow the
                // anonymous type's property order, Name then Length.
                grid.DataSource = new BindingSource(new[] { new { Name = "Drill", Length = 12.5 } }, "");
                // 12.5 is formatted with the current culture, as the grid shows it, so the test
                // holds where the decimal sign is a comma.
                Assert.Equal(new[] { "Drill", 12.5.ToString() }, grid.Items[0].SubItems.Select(c => c.Text));
            }
        }

        // An image that a label's line starts with (no characters before it) is followed by the text, not drawn over by it.
        [Fact]
        public void Label_DrawsItsTextAfterTheImageItStartsWith()
        {
            using (Form form = new Form { Width = 300, Height = 100 })
            using (Bitmap image = new Bitmap(20, 20))
            {
                // The image is all red except its top-left pixel.
                using (Graphics g = Graphics.FromImage(image))
                    g.Clear(Color.Red);
                image.SetPixel(0, 0, Color.White);      // its corner's colour is the one drawn see-through
                // TextCharNrBeforeImage 0 puts the image at the line's start; black on white keeps
                // image, text and background pixels apart.
                VELRETORLabel label = new VELRETORLabel { Dock = DockStyle.Fill, TextAlign = VELRETORLabel.tTextAlign.MiddleLeft, ForeColor = Color.Black, BackColor = Color.White,
                    TextImage = image, TextCharNrBeforeImage = 0, Text = "WWWW" };
                form.Controls.Add(label);
                form.Show();
                Application.DoEvents();
                using (Bitmap shot = new Bitmap(label.Width, label.Height))
                {
                    label.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
                    // imageEnd is the rightmost column with an exact red pixel (-1 if none);
                    // textStart is the leftmost column with a pixel darker than 0.3 (width if
                    // none).
                    int imageEnd = -1, textStart = shot.Width;
                    for (int x = 0; x < shot.Width; x++)
                        for (int y = 0; y < shot.Height; y++)
                        {
                            Color c = shot.GetPixel(x, y);
                            if (c.ToArgb() == Color.Red.ToArgb())
                                imageEnd = x;
                            else if (c.GetBrightness() < 0.3f)
                                textStart = Math.Min(textStart, x);
                        }
                    // Fails when any dark text pixel lies in or left of the last red column.
                    Assert.True(textStart > imageEnd, "text from " + textStart + ", image to " + imageEnd);
                }
            }
        }

        // Marquee switched on for a label already painted: its text, wider than the label, starts to scroll.
        [Fact]
        public void Label_ScrollsItsTextOnceMarqueeIsSwitchedOnAfterItsFirstPaint()
        {
            using (Form form = new Form { Width = 300, Height = 100 })
            {
                // A width of 60 leaves the text wider than the label.
                VELRETORLabel label = new VELRETORLabel { Width = 60, Text = "A text far wider than its label" };
                form.Controls.Add(label);
                form.Show();
                // The first paint happens before marquee is switched on, which is the case under
                // test.
                Application.DoEvents();
                label.TextMarquee = true;
                Application.DoEvents();
                // The label's private marquee timer running shows the scrolling has started.
                Assert.True(((Timer)typeof(VELRETORLabel).GetField("timMarquee", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(label)).Enabled);
            }
        }

        [Fact]
        public void DxfConverter_ScalesTheSplinePointsWithTheDrawing()
        {
            var spline = new DxfConverter.GraphObject("S1", DxfConverter.DxfItemType.Spline);
            spline.EndPoint = new DxfConverter.DoublePoint(1, 2);
            spline.SplinePoints = new List<DxfConverter.SplinePointsItem> { new DxfConverter.SplinePointsItem(1, 2, 0, 3, 90) };   // an arc of 90 degrees, radius 3
            // Scale factor 2: X 1→2, Y 2→4, radius 3→6; the angle stays 90.
            DxfConverter.GraphObject scaled = new DxfConverter().GetTransformObject(0, spline, 2);
            Assert.Equal(2.0, scaled.EndPoint.X, 6);
            Assert.Equal(2.0, scaled.SplinePoints[0].PointX, 6);
            Assert.Equal(4.0, scaled.SplinePoints[0].PointY, 6);
            Assert.Equal(6.0, scaled.SplinePoints[0].Radius, 6);
            Assert.Equal(90.0, scaled.SplinePoints[0].Alpha, 6);     // an angle keeps its size
        }

        /// <summary>Reads the entities given as the DXF import reads a drawing that holds them; fails where the reading does not end.</summary>
        private static List<DxfConverter.GraphObject> ReadDxf(params string[] entities)
        {
            // A unique name per call keeps tests from sharing files.
            string file = Path.Combine(Path.GetTempPath(), "telmedor_test_" + Guid.NewGuid().ToString("N") + ".dxf");
            // A minimal DXF of code/value line pairs: an ENTITIES section holding the given
            // entities, then ENDSEC and EOF.
            File.WriteAllLines(file, new[] { "0", "SECTION", "2", "ENTITIES" }.Concat(entities).Concat(new[] { "0", "ENDSEC", "0", "EOF" }));
            try
            {
                DxfConverter converter = new DxfConverter();
                // The layer list read from the same file is passed on to the full read.
                var layers = converter.GetLayerListFromDxf(file);
                // Scale 1 on both factors returns coordinates as written.
                var transform = new DxfConverter.TransformStruct { ScaleI = 1, ScaleII = 1 };
                var counts = new List<int>();
                var version = new DxfConverter.DxfVersion();
                var lineTypes = new List<DxfConverter.DxfLineType>();
                // Runs on a pool thread so a read that never ends fails after 10 s instead of
                // hanging the run; the timed-out task is not stopped.
                var reading = System.Threading.Tasks.Task.Run(() => converter.GetAllDataFromDxf(file, layers, transform, ref counts, ref version, ref lineTypes));
                Assert.True(reading.Wait(10000), "the reading does not end");
                return reading.Result;
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DxfConverter_ReadsLinesAndArc()
        {
            // Group 8 is the layer, 10/20/30 the start or center, 11/21/31 the end, 40 the radius,
            // 50/51 the angles: lines (0,0)-(10,0) and (10,0)-(10,5), and a 90° arc of radius 5
            // around (5,5).
            List<DxfConverter.GraphObject> objects = ReadDxf(
                "0", "LINE", "8", "0", "10", "0.0", "20", "0.0", "30", "0.0", "11", "10.0", "21", "0.0", "31", "0.0",
                "0", "LINE", "8", "0", "10", "10.0", "20", "0.0", "30", "0.0", "11", "10.0", "21", "5.0", "31", "0.0",
                "0", "ARC", "8", "0", "10", "5.0", "20", "5.0", "30", "0.0", "40", "5.0", "50", "0.0", "51", "90.0");

            var lines = objects.Where(o => o.Type == DxfConverter.DxfItemType.Line).ToList();
            var arc = Assert.Single(objects, o => o.Type == DxfConverter.DxfItemType.Arc);
            Assert.Equal(2, lines.Count);
            // Lines come back in file order, told apart by their end points.
            Assert.Equal(10.0, lines[0].EndPoint.X, 6);
            Assert.Equal(5.0, lines[1].EndPoint.Y, 6);
            Assert.Equal(5.0, arc.Radius, 6);
            Assert.Equal(5.0, arc.CenterPoint.X, 6);
        }

        // A text whose last characters hold a unicode mark (a path "C:\U") is read, its full escapes decoded, the mark kept.
        [Fact]
        public void DxfConverter_ReadsATextThatEndsInAUnicodeMark()
        {
            // Group 1 holds the text; "\U+00D8" is a full escape and is decoded, while the final
            // "\U" has no code after it and stays literal.
            var text = Assert.Single(ReadDxf("0", "TEXT", "8", "0", "10", "0.0", "20", "0.0", "40", "2.5", "1", @"\U+00D810 C:\U"),
                o => o.Type == DxfConverter.DxfItemType.Text);
            Assert.Equal(@"Ø10 C:\U", text.Text);
        }

        // An ellipse without start and end parameters: the end of its minor axis lies beside its center
        // when the major axis points up or down.
        [Fact]
        public void DxfConverter_ReadsTheMinorAxisEndOfAnUprightEllipse()
        {
            // Both ellipses centered at (10,20) with ratio 0.5; the major axis (0,5) or (0,-5) is
            // relative to the center. The minor end is center + 0.5·(majorY, −majorX): (12.5, 20)
            // upward, (7.5, 20) downward.
            var ellipses = ReadDxf(
                "0", "ELLIPSE", "8", "0", "10", "10.0", "20", "20.0", "30", "0.0", "11", "0.0", "21", "5.0", "31", "0.0", "40", "0.5",
                "0", "ELLIPSE", "8", "0", "10", "10.0", "20", "20.0", "30", "0.0", "11", "0.0", "21", "-5.0", "31", "0.0", "40", "0.5")
                .Where(o => o.Type == DxfConverter.DxfItemType.Ellipse).ToList();
            Assert.Equal(2, ellipses.Count);
            Assert.Equal(12.5, ellipses[0].EndPoint.X, 6);
            Assert.Equal(20.0, ellipses[0].EndPoint.Y, 6);
            Assert.Equal(7.5, ellipses[1].EndPoint.X, 6);
            Assert.Equal(20.0, ellipses[1].EndPoint.Y, 6);
        }

        [Fact]
        public void Editor_SavesAnAnsiProgramInAnsi()
        {
            string file = Path.Combine(Path.GetTempPath(), "telmedor_test_" + Guid.NewGuid().ToString("N") + ".prg");
            // One-byte encoded "(Ä)" line, then "N20", each ending in CR LF.
            File.WriteAllBytes(file, new byte[] { (byte)'(', 0xC4, (byte)')', 13, 10, (byte)'N', (byte)'2', (byte)'0', 13, 10 });    // "(Ä)" in ANSI, then N20
            try
            {
                VELRETOREditor editor = new VELRETOREditor();
                Assert.True(editor.OpenFile(file));
                // The expected bytes show the insert lands at the file's start.
                editor.TextInsert("N10 ");      // edited
                Assert.True(editor.SaveFile(true, file));
                // 0xC4 stays one byte and the CR LF endings remain, so the save kept the file's
                // one-byte encoding rather than writing UTF-8.
                Assert.Equal(new byte[] { (byte)'N', (byte)'1', (byte)'0', (byte)' ', (byte)'(', 0xC4, (byte)')', 13, 10, (byte)'N', (byte)'2', (byte)'0', 13, 10 }, File.ReadAllBytes(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TimeSpan_ATimerResetToZeroShowsZero()
        {
            using (VELRETORTimeSpanControl time = new VELRETORTimeSpanControl())
            {
                time.TimeType = VELRETORTimeSpanControl.TimeValueType.DayHourMinSec;
                // The DateTime's ticks equal 90 minutes.
                time.TimeValue = new DateTime(TimeSpan.FromMinutes(90).Ticks);     // as the part counters' screen loads a timer
                time.TimeValueTicks = 0;                                            // the timer reset, as the screen's refresh hands it on
                // The later ticks value of 0 must win, read back both as DateTime and as ticks.
                Assert.Equal(new DateTime(0), time.TimeValue);
                Assert.Equal(0, time.TimeValueTicks);
            }
        }

        [Fact]
        public void IniParser_ReadsKeys_AndRefusesABadNumber()
        {
            string file = Path.Combine(Path.GetTempPath(), "telmedor_test_" + Guid.NewGuid().ToString("N") + ".ini");
            // Name carries a ';' comment, Speed is hex text, Limit is not a number, Offset has
            // spaces around '='.
            File.WriteAllText(file, "[Axis]\r\nName=X ; the first axis\r\nSpeed=1F\r\nLimit=abc\r\nOffset = -5\r\n");
            try
            {
                IniParser ini = new IniParser();
                ini.Load(file, IniParser.eReadMode.ReadAll, false);
                // "axis" finds [Axis] and "NAME" finds Name, so lookups ignore case.
                var group = ini.GetGroup("axis", false);
                Assert.True(ini.TryGetVal(group, "NAME", out string name));
                // Compared trimmed, since text before the ';' comment may keep its spaces.
                Assert.Equal("X", name.Trim());
                int speed = 0;
                Assert.True(ini.TryGetVal(group, "Speed", ref speed, false, true));
                // With these flags "1F" is read as hex: 0x1F, that is 31.
                Assert.Equal(0x1F, speed);
                int limit = 7;
                // A failed parse returns false and leaves the variable at its prior 7.
                Assert.False(ini.TryGetVal(group, "Limit", ref limit));
                Assert.Equal(7, limit);
                int offset = 0;
                Assert.True(ini.TryGetVal(group, "Offset", ref offset));
                Assert.Equal(-5, offset);
                // An unknown group gives null.
                Assert.Null(ini.GetGroup("Spindle", false));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AMacroFormWithNestedBlocksAndAValuelessAttributeGivesItsInputs()
        {
            // The unary tag list is static, so each test sets it before parsing.
            TelmeDor.HtmlElement.UnaryTagList = new List<string>();
            // Nested divs and a bare "checked" attribute on the input.
            TelmeDor.HtmlDocument doc = new TelmeDor.HtmlDocument("<div><div>Depth</div><input name=\"Z\" value=\"5\" checked></div>");

            TelmeDor.HtmlElement input = Assert.Single(doc.GetAllElement("input"));
            string value;
            Assert.True(input.GetAttribute(out value, "value"));
            Assert.Equal("5", value);
        }

        [Fact]
        public void AMacroFormWithADoctypeGivesItsInputsAndKeepsTheDoctype()
        {
            TelmeDor.HtmlElement.UnaryTagList = new List<string>();
            TelmeDor.HtmlDocument doc = new TelmeDor.HtmlDocument("<!DOCTYPE html><html><body><input name=\"Z\" value=\"5\"></body></html>");

            Assert.Single(doc.GetAllElement("input"));
            // The doctype is written back first, directly followed by <html>.
            Assert.StartsWith("<!DOCTYPE html><html>", doc.WriteHtmlDocument());
        }

        /// <summary>Plays a sound from bytes as a button's click does: a Sound of its own, dropped after Play.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static WeakReference PlayFromBytes()
        {
            // NoInlining keeps this frame apart from the test's, so after return the array is held
            // only by whatever the Sound keeps.
            byte[] wave = new byte[64];
            new Sound(wave).Play();
            // The weak reference lets the test see whether the bytes are still held without
            // holding them itself.
            return new WeakReference(wave);
        }

        // A sound from memory plays on after Play returns, so its bytes stay in place until the next Play stops it.
        [Fact]
        public void Sound_FromBytes_KeepsItsBytesUntilTheNextPlay()
        {
            WeakReference wave = PlayFromBytes();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // After a full collection the bytes are still alive, although the Sound object is no
            // longer referenced here.
            Assert.True(wave.IsAlive);

            new Sound(new byte[64]).Play();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // A second Play lets the first sound's bytes go, so they are collected now.
            Assert.False(wave.IsAlive);
        }
    }
}
