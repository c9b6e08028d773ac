/*
 * A function plot: curves (FunctionDatas, each a list of FData points with its own ordinate range and
 * marks) over one abscissa range, with a frame, the abscissa marks and a title.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public struct FData
    {
        public double abcisszadata;
        public double ordinatadata;
    }

    public struct FunctionDatas
    {
        public List<FData> dataslist;
        public string name;
        public Color color;
        public string comment;
        public double maxordinata, minordinata, ordinatamark;
    }

    public class Function : UserControl
    {
        /// <summary>
        /// Curves are kept in the order they were added and drawn in that order, so later ones lie
        /// on top; the first one alone supplies the ordinate marks.
        /// </summary>
        private readonly List<FunctionDatas> functions = new List<FunctionDatas>();
        /// <summary>
        /// Shifts are keyed by curve name and outlive the curve, so a replacement curve of the same
        /// name keeps the accumulated shift.
        /// </summary>
        private readonly Dictionary<string, double> shifts = new Dictionary<string, double>();
        private bool marks;

        public Function()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public int controlwidth { get { return Width; } set { Width = value; Invalidate(); } }
        public int controlheight { get { return Height; } set { Height = value; Invalidate(); } }
        public double minabcisszavalue { get; set; }
        public double maxabcisszavalue { get; set; }
        public double abcisszamarkvalue { get; set; }
        public string TitleText { get; set; } = "";

        /// <summary>From now on the frame, the abscissa marks and the first curve's ordinate marks are drawn.</summary>
        public void MarkDraw()
        {
            marks = true;
            Invalidate();
        }

        /// <summary>Adds a curve; one of the same name is replaced.</summary>
        public void AddFunctionList(FunctionDatas f)
        {
            // The name match keeps at most one curve per name; the new curve goes to the end, so
            // replacing the first curve hands the ordinate marks to the next one.
            functions.RemoveAll(x => x.name == f.name);
            functions.Add(f);
            Invalidate();
        }

        /// <summary>Moves the curve of that name up (positive) or down by shift, in its ordinate units.</summary>
        public void SetOrdinataShift(string name, double shift)
        {
            double s;
            // An unknown name leaves s at 0, so shifts add up: 2 then -0.5 gives 1.5.
            shifts.TryGetValue(name, out s);
            shifts[name] = s + shift;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The plot area leaves 40 px on the left for ordinate labels, a title row above and
            // room for ticks and labels below; e.g. a 300×200 control with Font.Height 13 gives
            // (40, 17, 250, 162).
            Rectangle r = new Rectangle(40, Font.Height + 4, Width - 50, Height - 2 * Font.Height - 12);
            double xr = maxabcisszavalue - minabcisszavalue;
            using (Brush text = new SolidBrush(ForeColor))
            using (Pen axis = new Pen(ForeColor))
            {
                g.DrawString(TitleText, Font, text, r.Left, 2);
                // The title is drawn first; a collapsed area or empty abscissa range stops here,
                // before any division by xr.
                if (r.Width <= 0 || r.Height <= 0 || xr <= 0)
                    return;
                if (marks)
                {
                    g.DrawRectangle(axis, r);
                    // The mark step must be positive, or the loop would never end; e.g. 0 to 10 by
                    // 2.5 puts x = 5 at 40 + 125 = 165 px.
                    for (double x = minabcisszavalue; abcisszamarkvalue > 0 && x <= maxabcisszavalue; x += abcisszamarkvalue)
                    {
                        float px = r.Left + (float)((x - minabcisszavalue) / xr * r.Width);
                        g.DrawLine(axis, px, r.Bottom, px, r.Bottom + 4);
                        g.DrawString(x.ToString(), Font, text, px, r.Bottom + 4);
                    }
                    if (functions.Count > 0 && functions[0].ordinatamark > 0 && functions[0].maxordinata > functions[0].minordinata)
                    {
                        FunctionDatas f = functions[0];
                        for (double y = f.minordinata; y <= f.maxordinata; y += f.ordinatamark)
                        {
                            // Ordinates grow upward: minordinata sits on the frame's bottom edge.
                            float py = r.Bottom - (float)((y - f.minordinata) / (f.maxordinata - f.minordinata) * r.Height);
                            g.DrawLine(axis, r.Left - 4, py, r.Left, py);
                            g.DrawString(y.ToString(), Font, text, 0, py - Font.Height / 2);
                        }
                    }
                }
                foreach (FunctionDatas f in functions)
                {
                    double yr = f.maxordinata - f.minordinata;
                    // DrawLines needs at least two points, and a zero ordinate range would divide
                    // by zero.
                    if (f.dataslist == null || f.dataslist.Count < 2 || yr <= 0)
                        continue;
                    double shift;
                    // A curve without a name uses the shift stored under the empty name.
                    shifts.TryGetValue(f.name ?? "", out shift);
                    // The shift is added before scaling; with range 0 to 100 and 162 px height, a
                    // shift of 10 lifts the curve 16.2 px, and points beyond the ranges are drawn
                    // outside the frame.
                    PointF[] pts = f.dataslist.ConvertAll(d => new PointF(
                        r.Left + (float)((d.abcisszadata - minabcisszavalue) / xr * r.Width),
                        r.Bottom - (float)((d.ordinatadata + shift - f.minordinata) / yr * r.Height))).ToArray();
                    using (Pen pen = new Pen(f.color))
                        g.DrawLines(pen, pts);
                }
            }
        }
    }
}
