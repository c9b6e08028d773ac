/*
 * Mirrors a graph's view settings in editable fields and reports operator edits back through
 * EventNewSetValue. SetInitValues copies the graph's Trans values into the fields through the
 * property setters, which raise the filling flag so these writes never reach the listener. An edit
 * reaches Changed from a text box's Enter key or Leave, or from a check box's CheckedChanged.
 * Changed raises the event with the one flag that names the changed field. The new value can then
 * be read through the matching property, which parses the text with the invariant culture.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PelnoZo
{
    /// <summary>
    /// Settings panel of the graph window (FGrap): shows the view of its GraphControl (angles Theta and Fi, shift OX/OY,
    /// scale, mirror X/Y, axis swap) in fields the operator can edit, and a line of information (counters, the clicked
    /// graph item). An edited field, confirmed with Enter or by leaving it, is reported by EventNewSetValue.
    /// </summary>
    public class GraphSetControl : Panel
    {
        /// <summary>
        /// In each raise exactly one of the eight flags is true: the one whose control Changed
        /// received.
        /// </summary>
        public delegate void EventNewSetValueDelegate(bool Theta, bool Fi, bool OX, bool OY, bool Scaling, bool MirrorX, bool MirrorY, bool AxChange, EventArgs e);
        public event EventNewSetValueDelegate EventNewSetValue;

        readonly TextBox tbTheta, tbFi, tbOX, tbOY, tbScaling;
        readonly CheckBox cbMirrorX, cbMirrorY, cbAxChange;
        readonly Label lbInfo;
        /// <summary>
        /// True while a setter writes a field, so the CheckedChanged that a programmatic Checked
        /// change raises does not reach the listener.
        /// </summary>
        bool filling;

        public GraphSetControl(FGrap owner)
        {
            // Layout in panel pixels: five fields of 24 and three check boxes of 22 move y from 4
            // to 190, so the information label spans 190 to 246 and, anchored on all sides, grows
            // with the panel.
            Size = new Size(160, 250);
            int y = 4;
            tbTheta = AddField("Theta", ref y);
            tbFi = AddField("Fi", ref y);
            tbOX = AddField("OX", ref y);
            tbOY = AddField("OY", ref y);
            tbScaling = AddField("Scaling", ref y);
            cbMirrorX = AddCheck("Mirror X", ref y);
            cbMirrorY = AddCheck("Mirror Y", ref y);
            cbAxChange = AddCheck("Axis change", ref y);
            lbInfo = new Label { Location = new Point(4, y), Size = new Size(Width - 8, Height - y - 4), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom };
            Controls.Add(lbInfo);
        }

        TextBox AddField(string name, ref int y)
        {
            Controls.Add(new Label { Text = name, Location = new Point(4, y + 3), Size = new Size(60, 20) });
            // The width is taken from the panel at creation (160 - 70 = 90 pixels) and does not
            // follow later resizing.
            TextBox tb = new TextBox { Name = name, Location = new Point(66, y), Size = new Size(Width - 70, 20) };
            tb.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Changed(tb); };
            tb.Leave += (s, e) => Changed(tb);
            Controls.Add(tb);
            y += 24;
            return tb;
        }

        CheckBox AddCheck(string name, ref int y)
        {
            CheckBox cb = new CheckBox { Text = name, Location = new Point(4, y), Size = new Size(Width - 8, 20) };
            cb.CheckedChanged += (s, e) => Changed(cb);
            Controls.Add(cb);
            y += 22;
            return cb;
        }

        void Changed(Control c)
        {
            if (filling)
                return;
            // A text box reports only when Modified is true, that is, typed in since the last fill
            // or report; clearing it makes Enter followed by leaving the box report once, not
            // twice.
            if (c is TextBox && !(c as TextBox).Modified)
                return;
            if (c is TextBox)
                (c as TextBox).Modified = false;
            EventNewSetValue?.Invoke(c == tbTheta, c == tbFi, c == tbOX, c == tbOY, c == tbScaling, c == cbMirrorX, c == cbMirrorY, c == cbAxChange, EventArgs.Empty);
        }

        /// <summary>
        /// Unparsable text, including "1,5" with a comma, reads as 0; NumberStyles.Float accepts a
        /// sign, a dot and an exponent, so "1e2" reads as 100.
        /// </summary>
        static double Get(TextBox tb)
        {
            double v;
            return double.TryParse(tb.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        void Set(TextBox tb, double v)
        {
            filling = true;
            // Format "0.###" keeps at most three decimals and drops trailing zeros: 12.34567 shows
            // as "12.346" and 2.0 as "2"; Modified is cleared so the written text is not later
            // reported as an edit.
            tb.Text = v.ToString("0.###", CultureInfo.InvariantCulture);
            tb.Modified = false;
            filling = false;
        }

        void Set(CheckBox cb, bool v)
        {
            filling = true;
            cb.Checked = v;
            filling = false;
        }

        public double Theta { get { return Get(tbTheta); } set { Set(tbTheta, value); } }
        public double Fi { get { return Get(tbFi); } set { Set(tbFi, value); } }
        public double OX { get { return Get(tbOX); } set { Set(tbOX, value); } }
        public double OY { get { return Get(tbOY); } set { Set(tbOY, value); } }
        public double Scaling { get { return Get(tbScaling); } set { Set(tbScaling, value); } }
        public bool MirrorX { get { return cbMirrorX.Checked; } set { Set(cbMirrorX, value); } }
        public bool MirrorY { get { return cbMirrorY.Checked; } set { Set(cbMirrorY, value); } }
        public bool AxChange { get { return cbAxChange.Checked; } set { Set(cbAxChange, value); } }

        /// <summary>The information line.</summary>
        public string TextInfo { get { return lbInfo.Text; } set { lbInfo.Text = value; } }

        /// <summary>Shows what the graph knows of its clicked item (show false: leaves the line as it is).</summary>
        public void TextInfoFromGraphItem(bool show, GraphControl graph, string info)
        {
            if (show && graph != null)
                TextInfo = info;
        }

        /// <summary>Fills every field from the view of the graph.</summary>
        public void SetInitValues(GraphControl graph)
        {
            // graph must not be null; every write goes through a setter, so filling the fields
            // raises no EventNewSetValue.
            Theta = graph.TransTheta;
            Fi = graph.TransFi;
            OX = graph.TransOX;
            OY = graph.TransOY;
            Scaling = graph.TransScaling;
            MirrorX = graph.TransMirrorX;
            MirrorY = graph.TransMirrorY;
            AxChange = graph.TransAxChange;
        }

        public void SetColors(Color back, Color fore, Color border, Color editBack, Color editText)
        {
            BackColor = back;
            ForeColor = fore;
            // Only TextBox children receive the edit colours here; labels and check boxes are not
            // set.
            foreach (Control c in Controls)
                if (c is TextBox)
                {
                    c.BackColor = editBack;
                    c.ForeColor = editText;
                }
        }
    }
}
