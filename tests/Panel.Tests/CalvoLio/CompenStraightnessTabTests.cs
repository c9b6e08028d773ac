using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalvoLio;
using TelmeDor;
using Xunit;

namespace Panel.Tests.CalvoLioTests
{
    /// <summary>
    /// Parameters > Compensation as the program opens it, then its straightness tab: the grid of the straightness tables
    /// shows each table's axes, and a moving axis picked in its box shows in the table's row; the axes of a row, saved at a
    /// switch to the pitch tab, show in the row again back on the straightness tab; after a switch an axis picked goes to the
    /// row the grid highlights, and a row pressed after another shows its own cells and axes; a saved row with a value
    /// changed is checked without error (not as another row over it); a saved row with an analog output compensated is
    /// checked against a row over it; a saved bidirectional row keeps its N2600 bit and its cells are named by its axes; a
    /// pitch cell changed and not saved at a tab switch (its check cancelled) is saved at the next switch.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class CompenStraightnessTabTests : ShellTests.StartedProgram
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void TheStraightnessTabShowsItsTablesAndAPickedAxis()
        {
            Exception painted = null;
            ThreadExceptionEventHandler paint = delegate (object s, ThreadExceptionEventArgs e) { painted = painted ?? e.Exception; };
            Application.ThreadException += paint;
            try
            {
                Form_Compen compensation = Straightness();

                DataGrid tables = Field<DataGrid>(compensation, "grAxis");
                Assert.True(tables.Visible);
                Assert.Equal("1", tables[0, 0].ToString());     // table 1, its axes not used yet
                Field<ComboBox>(compensation, "comboMov").SelectedValue = 1;    // its moving axis X, as a user picks it
                Application.DoEvents();
                Assert.Equal("A1-X", tables[0, 1]);
                Assert.Null(painted);
            }
            finally
            {
                Application.ThreadException -= paint;
            }
        }

        [Fact]
        public void TheAxesOfARowStayAfterATabSwitch()
        {
            Form_Compen compensation = Straightness();
            TabControl tabs = Field<TabControl>(compensation, "tabMain");

            // row 1: moving axis A3-Z, compensated A2-Y, start cell 5 (typed, Enter)
            Field<ComboBox>(compensation, "comboMov").SelectedValue = 3;
            Field<ComboBox>(compensation, "comboComp").SelectedValue = 2;
            TextBox start = Field<TextBox>(compensation, "textStraSmall");
            start.Text = "5";
            start.Modified = true;
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(start, new object[] { new KeyPressEventArgs('\r') });

            // to the pitch tab and back; the boxes (save? / the cells / the next free cell) answered with their first button
            AnsweredWithFirstButton(delegate
            {
                tabs.SelectedIndex = 0;
                Application.DoEvents();
                tabs.SelectedIndex = 1;
                Application.DoEvents();
            });

            DataGrid tables = Field<DataGrid>(compensation, "grAxis");
            Assert.Equal("A3-Z", tables[0, 1]);
            Assert.Equal("A2-Y", tables[0, 2]);
        }

        [Fact]
        public void ACellKeptByAnUnsavedTabSwitchIsSavedAtTheNext()
        {
            Form_Compen compensation = OpenFromFolder<Form_Compen>("Parameters", "Compensation");
            TabControl tabs = Field<TabControl>(compensation, "tabMain");
            int cell = (int)Field<DataGrid>(compensation, "dGr")[0, 0];
            // the pitch tab's first cell set to 5 (typed, Enter)
            NumericTextBox value = Field<NumericTextBox>(compensation, "textVal");
            value.Text = "5";
            value.Modified = true;
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, new object[] { new KeyPressEventArgs('\r') });

            // to the straightness tab: save? Yes, its cells check closed (Cancel), so nothing is saved; back to the pitch
            // tab: save? Yes, the check OK
            AnsweredWithFirstButton(delegate { tabs.SelectedIndex = 1; Application.DoEvents(); }, "Errors");
            AnsweredWithFirstButton(delegate { tabs.SelectedIndex = 0; Application.DoEvents(); });

            Assert.Equal(5f, Field<Compensation>(compensation, "compRef")[cell]);
        }

        public override void Dispose()
        {
            // a screen left with a typed start asks at its close whether to save: the box is answered
            using (new MelbeDorTests.OscilloscopeTests.Answerer(new System.Collections.Generic.List<string>()))
                base.Dispose();
        }

        /// <summary>Parameters > Compensation on its straightness tab.</summary>
        Form_Compen Straightness()
        {
            Form_Compen compensation = OpenFromFolder<Form_Compen>("Parameters", "Compensation");
            Field<TabControl>(compensation, "tabMain").SelectedIndex = 1;
            Application.DoEvents();
            return compensation;
        }

        /// <summary>Runs the presses with each box that comes answered with its first button (one with the caption closed:
        /// closed, as Cancel); the boxes' texts.</summary>
        static System.Collections.Generic.List<string> AnsweredWithFirstButton(Action presses, string closed = null)
        {
            System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                answer.Tick += delegate
                {
                    foreach (VELRETORMessageForm box in Application.OpenForms.OfType<VELRETORMessageForm>().Where(f => f.Visible).ToArray())
                    {
                        shown.Add(box.Controls.OfType<VELRETORLabel>().Single().Text);
                        if (box.Text == closed)
                            box.Close();
                        else
                            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                                .Invoke(box.Controls.Find("button1", true).Single(), new object[] { EventArgs.Empty });
                    }
                };
                answer.Start();
                presses();
            }
            return shown;
        }

        /// <summary>The row's start cell typed and left.</summary>
        static void TypeStart(Form_Compen compensation, string cell)
        {
            TextBox start = Field<TextBox>(compensation, "textStraSmall");
            start.Text = cell;
            start.Modified = true;
            typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(start, new object[] { new System.ComponentModel.CancelEventArgs() });
        }

        /// <summary>The screen's key pressed.</summary>
        static void Press(Form_Compen compensation, string key)
        {
            compensation.mainMenuVELRETOR.MenuItems.Cast<VelretorMenuItem>().Single(k => k.Text == key).Fire();
            Application.DoEvents();
        }

        [Fact]
        public void AnAxisPickedAfterATabSwitchGoesToTheHighlightedRow()
        {
            Form_Compen compensation = Straightness();
            DataGrid tables = Field<DataGrid>(compensation, "grAxis");
            tables.CurrentRowIndex = 1;     // row 2 pressed, then the pitch tab and back (nothing changed: no box)
            Application.DoEvents();
            Field<TabControl>(compensation, "tabMain").SelectedIndex = 0;
            Application.DoEvents();
            Field<TabControl>(compensation, "tabMain").SelectedIndex = 1;
            Application.DoEvents();

            Field<ComboBox>(compensation, "comboMov").SelectedValue = 2;    // A2-Y, picked for the row the grid highlights
            Application.DoEvents();
            Assert.Equal("A2-Y", tables[tables.CurrentRowIndex, 1]);
        }

        [Fact]
        public void APressedRowShowsItsOwnCellsAndAxes()
        {
            Form_Compen compensation = Straightness();
            DataGrid tables = Field<DataGrid>(compensation, "grAxis");
            // row 1: Z moving, X compensated, from cell 3; row 2: X moving, Y compensated, from cell 9 (each typed, left)
            foreach (int[] row in new[] { new[] { 0, 3, 1, 3 }, new[] { 1, 1, 2, 9 } })
            {
                tables.CurrentRowIndex = row[0];
                Application.DoEvents();
                Field<ComboBox>(compensation, "comboMov").SelectedValue = row[1];
                Field<ComboBox>(compensation, "comboComp").SelectedValue = row[2];
                TypeStart(compensation, row[3].ToString());
            }

            tables.CurrentRowIndex = 0;     // row 1 pressed after row 2
            Application.DoEvents();
            Assert.Equal("3", Field<TextBox>(compensation, "textStraZero").Text);
            Assert.Equal(3, Field<DataGrid>(compensation, "dGr")[0, 0]);
            Assert.Equal("A1-X", Field<ComboBox>(compensation, "comboComp").Text);
        }

        [Fact]
        public void ASavedRowWithAValueChangedIsCheckedWithoutError()
        {
            Form_Compen compensation = Straightness();
            // row 1: X moving, Y compensated, from cell 12 (typed, left), saved by its Save key; the boxes (the check / the next
            // free cell) answered with their first button
            Field<ComboBox>(compensation, "comboMov").SelectedValue = 1;
            Field<ComboBox>(compensation, "comboComp").SelectedValue = 2;
            TypeStart(compensation, "12");
            AnsweredWithFirstButton(() => Press(compensation, "Save"));

            System.Collections.Generic.List<string> shown = AnsweredWithFirstButton(delegate
            {
                // the value of its cell 12 changed (typed, Enter), then its Check key
                NumericTextBox value = Field<NumericTextBox>(compensation, "textVal");
                value.Text = "5";
                value.Modified = true;
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, new object[] { new KeyPressEventArgs('\r') });
                Press(compensation, "Check");
                // then an analog output compensated: no axis names it
                Field<ComboBox>(compensation, "comboComp").SelectedValue = 100;
                Press(compensation, "Check");
            });
            Assert.Contains("Noerror", shown[0]);     // the edited row is the saved one, not another one over it
            Assert.Contains("X~ANOUT0", shown.Last());
        }

        [Fact]
        public void ASavedAnalogOutputRowIsCheckedAgainstARowOverIt()
        {
            Form_Compen compensation = Straightness();
            DataGrid tables = Field<DataGrid>(compensation, "grAxis");
            // row 1: Y moving, ANOUT0 compensated, saved; row 2: Y moving, X compensated, checked; each from cell 70 (typed, left)
            System.Collections.Generic.List<string> shown = AnsweredWithFirstButton(delegate
            {
                foreach (int[] row in new[] { new[] { 0, 100 }, new[] { 1, 1 } })
                {
                    tables.CurrentRowIndex = row[0];
                    Application.DoEvents();
                    Field<ComboBox>(compensation, "comboMov").SelectedValue = 2;
                    Field<ComboBox>(compensation, "comboComp").SelectedValue = row[1];
                    TypeStart(compensation, "70");
                    Press(compensation, row[0] == 0 ? "Save" : "Check");
                }
            });
            Assert.Contains("First err", shown.Last());     // the saved ANOUT row is under the edited one
            Assert.Contains("Y~ANOUT0, Comp: Stra in [70,", shown.Last());
            Assert.Contains("Y~X, Comp: Stra in [70,", shown.Last());
        }

        [Fact]
        public void ABidirectionalRowIsNamedByItsAxesAndKeptBySave()
        {
            Form_Compen compensation = Straightness();
            DataGrid tables = Field<DataGrid>(compensation, "grAxis");
            Field<StraightnessComp>(compensation, "straPar").SetVal(0, 0, "4");    // N2600: row 1 bidirectional, as set in Parameters
            // row 1: Y moving, ANOUT3 compensated, from cell 70, saved; row 2: Y moving, X compensated, from cell 71 (its
            // bidirectional cells), checked
            System.Collections.Generic.List<string> shown = AnsweredWithFirstButton(delegate
            {
                foreach (int[] row in new[] { new[] { 0, 103, 70 }, new[] { 1, 1, 71 } })
                {
                    tables.CurrentRowIndex = row[0];
                    Application.DoEvents();
                    Field<ComboBox>(compensation, "comboMov").SelectedValue = 2;
                    Field<ComboBox>(compensation, "comboComp").SelectedValue = row[1];
                    TypeStart(compensation, row[2].ToString());
                    Press(compensation, row[0] == 0 ? "Save" : "Check");
                }
            });
            // the saved row's bidirectional cells kept, named by its axes, under the edited row
            Assert.Matches(@"First err[\s\S]*Y~ANOUT3, Comp: StraN in \[71, 71\]", shown.Last());
        }
    }
}
