using System.Drawing;
using ScrollableControl;

namespace MelbeDor.Elements
{
    /// <summary>Normally open contact -| |-: passes while its bit is 1.</summary>
    public class Opened : LadderElement
    {
        public Opened(MyScrollableControl par) : base(par) { }

        protected override void PaintSymbol(Graphics g, Rectangle r)
        {
            g.FillRectangle(Brushes.White, r);
            g.DrawLine(Pens.Black, r.Left, r.Top, r.Left, r.Bottom);
            g.DrawLine(Pens.Black, r.Right, r.Top, r.Right, r.Bottom);
        }
    }

    /// <summary>Normally closed contact -|/|-: passes while its bit is 0.</summary>
    public class Closed : Opened
    {
        public Closed(MyScrollableControl par) : base(par) { }

        protected override void PaintSymbol(Graphics g, Rectangle r)
        {
            base.PaintSymbol(g, r);
            g.DrawLine(Pens.Black, r.Left, r.Bottom, r.Right, r.Top);
        }
    }

    /// <summary>Coil -( )-: its bit takes the state of the rung.</summary>
    public class Out : LadderElement
    {
        public Out(MyScrollableControl par) : base(par) { NeighBourEnabled = new bool[] { false, false, false, true }; }

        protected virtual string Letter { get { return ""; } }

        protected override void PaintSymbol(Graphics g, Rectangle r)
        {
            g.FillEllipse(Brushes.White, r);
            g.DrawEllipse(Pens.Black, r);
            using (Font f = new Font(FontFamily.GenericSansSerif, System.Math.Max(6, r.Height / 2)))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(Letter, f, Brushes.Black, r, sf);
        }
    }

    /// <summary>Inverted coil -(/)-: its bit takes the opposite of the rung.</summary>
    public class OutNot : Out
    {
        public OutNot(MyScrollableControl par) : base(par) { }
        protected override string Letter { get { return "/"; } }
    }

    /// <summary>Set coil -(S)-: sets its bit while the rung is on.</summary>
    public class Set : Out
    {
        public Set(MyScrollableControl par) : base(par) { }
        protected override string Letter { get { return "S"; } }
    }

    /// <summary>Reset coil -(R)-: clears its bit while the rung is on.</summary>
    public class Reset : Out
    {
        public Reset(MyScrollableControl par) : base(par) { }
        protected override string Letter { get { return "R"; } }
    }
}
