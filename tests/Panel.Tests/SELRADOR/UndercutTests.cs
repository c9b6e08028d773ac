using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using SELRADOR.Forms;
using Xunit;
using Xunit.Abstractions;

namespace Panel.Tests.SELRADORTests
{
    /// <summary>
    /// The undercut dialogs as the turning contour panel uses them: a row of the table is chosen,
    /// OK stores it with the panel's options as they open (DIN 76: external, start point,
    /// cutting left, standard length; DIN 509: form E, corner, cutting left, external),
    /// and the dialog gives the contour lines of the undercut.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class UndercutTests
    {
        readonly ITestOutputHelper output;
        public UndercutTests(ITestOutputHelper o) { output = o; }

        // Chooses the first row whose column col reads text, then presses OK.
        internal static void ChooseRowAndOk(DatalistFormBase form, int col, string text)
        {
            int row = -1;
            for (int i = 0; i < form.listViewVELRETOR.Items.Count && row < 0; i++)
                if (form.listViewVELRETOR.Items[i].SubItems[col].Text == text) row = i;
            Assert.True(row >= 0);
            form.listViewVELRETOR.CurrentRowIndex = row;
            form.GetType().GetMethod("OkBtn_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }

        static List<string> Trim(List<string> l) => l.ConvertAll(s => s.Trim());

        // M10 (pitch 1.5), external thread, standard undercut from X10 Z0 cutting left: the table
        // gives dg = d - 2.3, g1 = 3.2, g2 = 5.2, r = 0.8. The undercut runs down to X7.7 within
        // g2 - g1, along its bottom, and rises with r to end g2 from the start.
        [Fact]
        public void Din76UndercutOfM10GivesTheTableDimensions()
        {
            using (var parent = new Form())
            using (var form = new DIN76Form(parent))
            {
                ChooseRowAndOk(form, 1, "10");
                bool corner = true;
                var moves = Trim(form.CalcDin76(10, 0, ref corner));
                output.WriteLine(string.Join("\n", moves));
                Assert.False(corner);
                Assert.Equal(new[] { "G1 Z-2 X7.7 ,R0.8", "G1 Z-4.4 X7.7", "G2 Z-5.2 X9.3 R0.8" }, moves);
            }
        }

        // M10 internal thread, standard undercut from X10 Z0 cutting left: the table gives dg = d + 0.5,
        // g1 = 6.0, g2 = 7.8, r = 0.8. The undercut rises to X10.5 on its flank, runs along its bottom
        // and ends with r, (g1 + g2) / 2 plus half the flank (0.433 / 2) from the start.
        [Fact]
        public void Din76InternalUndercutOfM10GivesTheTableDimensions()
        {
            using (var parent = new Form())
            using (var form = new DIN76Form(parent))
            {
                // as the dialog's thread type switching to internal does
                typeof(DIN76Form).GetMethod("DinPanelInput1_threadPlaceValue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { false });
                ChooseRowAndOk(form, 1, "10");
                bool corner = true;
                var moves = Trim(form.CalcDin76(10, 0, ref corner));
                output.WriteLine(string.Join("\n", moves));
                Assert.Equal(new[] { "G1 Z-0.433 X10.5 ,R0.8", "G1 Z-6.317 X10.5", "G3 Z-7.117 X8.9 R0.8" }, moves);
            }
        }

        // DIN 509 form E, r 0.6, t1 0.2, f 2, with the shoulder corner at X20 Z0 (the dialog's first
        // place, the corner) cutting left: the undercut starts f + 0.1 before the corner, reaches
        // depth t1 + 0.05 on a 15 degree flank and ends on the corner with the radius r.
        [Fact]
        public void Din509FormEGivesTheTableDimensions()
        {
            using (var parent = new Form())
            using (var form = new DIN509Form(parent))
            {
                ChooseRowAndOk(form, 0, "0.6");
                bool corner = false;
                var moves = Trim(form.CalcDin509(20, 0, ref corner));
                output.WriteLine(string.Join("\n", moves));
                Assert.True(corner);
                Assert.Equal(new[] { "G1 Z2.1 X20", "G1 Z1.167 X19.5 ,R0.6", "G1 Z0.6 X19.5", "G2 Z0 X20.7 R0.6" }, moves);
            }
        }
    }
}
