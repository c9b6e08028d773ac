/*
 * Builds eight static thread tables through helpers that derive the dimensions from a diameter and
 * either the pitch or the threads per inch. It lists the names of the table picked in a combo box
 * and, on OK, writes the chosen pitch as an F word into the input line. The constructor selects
 * the metric table, and the change handler then fills the list. OutString falls back to
 * Inputstring when OK never succeeded.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CalraDor
{
    /// <summary>
    /// Thread table for the G76 turning cycle: the user picks a standard thread, its pitch is
    /// written into the cycle line (F word). Tables: Whitworth (BSW, BSF), metric (coarse,
    /// fine), UNC, UNF, UNEF and BSPP, from the usual ISO/ASME/BS formulas.
    /// </summary>
    public class G76Form : TouchRealForm
    {
        /// <summary>
        /// Each table is built once, when the type is initialised; the helpers below take threads
        /// per inch (W, U, B) or the pitch in mm (M).
        /// </summary>
        public static ThreadDataW[] WithWorth = { W("1/4", 6.35, 20), W("3/8", 9.525, 16), W("1/2", 12.7, 12), W("3/4", 19.05, 10), W("1", 25.4, 8) };
        public static ThreadDataW[] WithWorthFine = { W("1/4", 6.35, 26), W("3/8", 9.525, 20), W("1/2", 12.7, 16), W("3/4", 19.05, 12), W("1", 25.4, 10) };
        public static ThreadDataM[] Metric = { M("M4", 4, 0.7), M("M5", 5, 0.8), M("M6", 6, 1), M("M8", 8, 1.25), M("M10", 10, 1.5), M("M12", 12, 1.75), M("M16", 16, 2), M("M20", 20, 2.5) };
        public static ThreadDataM[] MetricFine = { M("M8x1", 8, 1), M("M10x1", 10, 1), M("M10x1.25", 10, 1.25), M("M12x1.5", 12, 1.5), M("M16x1.5", 16, 1.5), M("M20x1.5", 20, 1.5) };
        public static ThreadDataUNC[] UNC = { U("1/4-20", 6.35, 20), U("5/16-18", 7.9375, 18), U("3/8-16", 9.525, 16), U("1/2-13", 12.7, 13), U("3/4-10", 19.05, 10) };
        public static ThreadDataUNC[] UNF = { U("1/4-28", 6.35, 28), U("5/16-24", 7.9375, 24), U("3/8-24", 9.525, 24), U("1/2-20", 12.7, 20), U("3/4-16", 19.05, 16) };
        public static ThreadDataUNC[] UNEF = { U("1/4-32", 6.35, 32), U("3/8-32", 9.525, 32), U("1/2-28", 12.7, 28), U("3/4-20", 19.05, 20) };
        public static ThreadDataBSPP[] BSPP = { B("G1/8", 9.728, 28), B("G1/4", 13.157, 19), B("G3/8", 16.662, 19), B("G1/2", 20.955, 14), B("G3/4", 26.441, 14), B("G1", 33.249, 11) };

        /// <summary>
        /// The pitch comes from threads per inch: 1/4 at 20 tpi gives p = 25.4 / 20 = 1.27 mm, h =
        /// 0.8132 and d - 2h = 4.7236; tpi is also passed as invariant text, so a fractional count
        /// keeps its '.'.
        /// </summary>
        private static ThreadDataW W(string name, double d, double tpi)
        {
            double p = 25.4 / tpi, h = 0.640327 * p;
            return new ThreadDataW(name, d, p, tpi.ToString(CultureInfo.InvariantCulture), d - h, d - 2 * h, h, d - 2 * h);
        }

        /// <summary>
        /// Metric threads are given by their pitch directly; every value is d or a multiple of p,
        /// e.g. M10 at 1.5 gives d - p = 8.5.
        /// </summary>
        private static ThreadDataM M(string name, double d, double p)
        {
            return new ThreadDataM(name, p, 0.144338 * p, d - 0.649519 * p, d - 1.226869 * p, d - 1.082532 * p, 0.613435 * p, 0.541266 * p, d - p);
        }

        /// <summary>
        /// 1/2-13 gives p = 25.4 / 13 = 1.9538 mm and d - 1.082532p = 10.5849.
        /// </summary>
        private static ThreadDataUNC U(string name, double d, double tpi)
        {
            double p = 25.4 / tpi;
            return new ThreadDataUNC(name, d, d - 1.082532 * p, tpi, p, 0.541266 * p, 0.6134345 * p);
        }

        /// <summary>
        /// Same derivation as W, only into a ThreadDataBSPP: G1/2 at 14 tpi gives p = 1.8143 mm and
        /// h = 1.1617.
        /// </summary>
        private static ThreadDataBSPP B(string name, double d, double tpi)
        {
            double p = 25.4 / tpi, h = 0.640327 * p;
            return new ThreadDataBSPP(name, d, p, tpi.ToString(CultureInfo.InvariantCulture), d - h, d - 2 * h, h, d - 2 * h);
        }

        private ComboBox comboTable = new ComboBox();
        private ListBox listThreads = new ListBox();
        private Btn btnOk = new Btn();
        private Btn btnCancel = new Btn();
        /// <summary>
        /// Stays null until OK succeeds, which is how OutString tells a cancelled form.
        /// </summary>
        private string outString;

        /// <summary>The G76 line the editor hands over.</summary>
        public string Inputstring { get; set; }

        /// <summary>The line with the chosen pitch (the input when cancelled).</summary>
        public string OutString
        {
            get { return outString ?? Inputstring; }
        }

        public G76Form()
        {
            Size = new System.Drawing.Size(360, 320);
            Text = "G76";
            comboTable.DropDownStyle = ComboBoxStyle.DropDownList;
            comboTable.Items.AddRange(new object[] { "BSW", "BSF", "M", "MF", "UNC", "UNF", "UNEF", "BSPP" });
            comboTable.Dock = DockStyle.Top;
            listThreads.Dock = DockStyle.Fill;
            Panel buttons = new Panel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            btnOk.Text = ResourceMain.miOK;
            btnCancel.Text = ResourceMain.miCancel;
            btnOk.Bounds = new System.Drawing.Rectangle(4, 2, 100, 32);
            btnCancel.Bounds = new System.Drawing.Rectangle(108, 2, 100, 32);
            buttons.Controls.AddRange(new Control[] { btnOk, btnCancel });
            // listThreads is added first, so in docking it is laid out last and its Fill takes the
            // space left between the top combo and the bottom panel.
            ClientPanel.Controls.AddRange(new Control[] { listThreads, comboTable, buttons });
            comboTable.SelectedIndexChanged += new EventHandler(comboTable_SelectedIndexChanged);
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Click += delegate { DialogResult = DialogResult.Cancel; Close(); };
            // This is set after the handler is attached, so the change event fills the list with
            // the metric names at once; the drop-down list style lets the index change only to
            // another of the eight entries.
            comboTable.SelectedIndex = 2;
        }

        private void comboTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps the list's indices matching the entries of the current table,
            // which GetPitch relies on.
            listThreads.Items.Clear();
            switch (comboTable.SelectedIndex)
            {
                case 0: foreach (ThreadDataW t in WithWorth) listThreads.Items.Add(t.name); break;
                case 1: foreach (ThreadDataW t in WithWorthFine) listThreads.Items.Add(t.name); break;
                case 2: foreach (ThreadDataM t in Metric) listThreads.Items.Add(t.name); break;
                case 3: foreach (ThreadDataM t in MetricFine) listThreads.Items.Add(t.name); break;
                case 4: foreach (ThreadDataUNC t in UNC) listThreads.Items.Add(t.name); break;
                case 5: foreach (ThreadDataUNC t in UNF) listThreads.Items.Add(t.name); break;
                case 6: foreach (ThreadDataUNC t in UNEF) listThreads.Items.Add(t.name); break;
                case 7: foreach (ThreadDataBSPP t in BSPP) listThreads.Items.Add(t.name); break;
            }
        }

        /// <summary>Pitch (mm) of the chosen thread.</summary>
        private double GetPitch()
        {
            // i indexes the same table that filled the list; btnOk_Click has already rejected -1.
            int i = listThreads.SelectedIndex;
            switch (comboTable.SelectedIndex)
            {
                // Whitworth and BSPP records expose the pitch as P, the other record types as p.
                case 0: return WithWorth[i].P;
                case 1: return WithWorthFine[i].P;
                case 2: return Metric[i].p;
                case 3: return MetricFine[i].p;
                case 4: return UNC[i].p;
                case 5: return UNF[i].p;
                case 6: return UNEF[i].p;
                // The default case covers index 7, BSPP.
                default: return BSPP[i].P;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Without a selected thread, OK does nothing and the form stays open.
            if (listThreads.SelectedIndex < 0)
                return;
            // The pitch is rounded to four decimals in invariant culture: UNC 1/2-13 gives
            // F1.9538.
            string f = "F" + Math.Round(GetPitch(), 4).ToString(CultureInfo.InvariantCulture);
            // A null input line is treated as a bare G76.
            string input = Inputstring ?? "G76";
            // Every F word with a number is replaced: "G76 X10 F1.5" with M8 becomes "G76 X10
            // F1.25". A line with no F word is trimmed at its end and the F word is appended: "G76
            // X10 " becomes "G76 X10 F1.25".
            outString = Regex.IsMatch(input, @"F[-+]?[0-9.]+") ? Regex.Replace(input, @"F[-+]?[0-9.]+", f) : input.TrimEnd() + " " + f;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
