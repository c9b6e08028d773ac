using System;
using System.Drawing;

namespace PelnoZo
{
    /// <summary>
    /// View transform of a GraphControl: angles, scale, shift, mirror and axis swap. Points given to Vector
    /// widen the projected extent (MinX..MaxY) that Fit scales to. A change of the view is told by Changed
    /// (flags of what changed); between SetEventStartStop(true) and (false) the changes are told once, at the end.
    /// </summary>
    public class GraphTrans
    {
        public delegate void ChangedDelegate(bool Theta, bool Fi, bool OX, bool OY, bool Scaling, bool MirrorX, bool MirrorY, bool AxChange);
        public event ChangedDelegate Changed;

        double fi, theta, scaling, ox, oy;
        bool mirrorX, mirrorY, axChange;
        // what changed since the last telling: Theta, Fi, OX, OY, Scaling, MirrorX, MirrorY, AxChange
        readonly bool[] changed = new bool[8];

        public double Fi { get { return fi; } set { Set(ref fi, value, 1); } }
        public double Theta { get { return theta; } set { Set(ref theta, value, 0); } }
        public double Scaling { get { return scaling; } set { Set(ref scaling, value, 4); } }
        public double OX { get { return ox; } set { Set(ref ox, value, 2); } }
        public double OY { get { return oy; } set { Set(ref oy, value, 3); } }
        public bool MirrorX { get { return mirrorX; } set { Set(ref mirrorX, value, 5); } }
        public bool MirrorY { get { return mirrorY; } set { Set(ref mirrorY, value, 6); } }
        public bool AxChange { get { return axChange; } set { Set(ref axChange, value, 7); } }
        public double MinX, MaxX, MinY, MaxY;
        bool firstStart, firstVector;
        int eventStops;
        GraphicProjectPhase.NVector actNVector;

        void Set<T>(ref T field, T value, int flag)
        {
            if (Equals(field, value))
                return;
            field = value;
            changed[flag] = true;
            if (eventStops == 0)
                Tell();
        }

        void Tell()
        {
            if (Array.IndexOf(changed, true) < 0)
                return;
            bool[] c = (bool[])changed.Clone();
            Array.Clear(changed, 0, changed.Length);
            Changed?.Invoke(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7]);
        }

        public GraphicProjectPhase.TransData Trans
        {
            get
            {
                GraphicProjectPhase.TransData t = new GraphicProjectPhase.TransData();
                t.Fi = Fi; t.Theta = Theta; t.Scaling = Scaling; t.OX = OX; t.OY = OY;
                t.MirrorX = MirrorX; t.MirrorY = MirrorY; t.AxChange = AxChange;
                return t;
            }
        }

        public GraphicProjectPhase.NVector ActNVector { get { return actNVector; } }

        /// <summary>Refreshes the angle vector the next points are projected with.</summary>
        public void GetRefresh()
        {
            actNVector = GraphicProjectPhase.CalculateNormalVector(Color.Empty, Trans);
        }

        public void SetOX_OY(double ox, double oy)
        {
            OX = ox;
            OY = oy;
        }

        /// <summary>true: the view is being changed, its changes are told at the next false.</summary>
        public void SetEventStartStop(bool start)
        {
            eventStops = start ? 1 : 0;
            if (!start)
                Tell();
        }

        /// <summary>Forgets the extent; with all also the shift.</summary>
        public void Clear(bool all)
        {
            MinX = MaxX = MinY = MaxY = 0;
            firstVector = true;
            if (all)
            {
                OX = 0;
                OY = 0;
            }
        }

        /// <summary>true: the next Vector starts a new extent.</summary>
        public bool SetFirstStart
        {
            set
            {
                firstStart = value;
                if (value) firstVector = true;
            }
        }

        /// <summary>Widens the extent by the projected point.</summary>
        public GraphicTestVector Vector
        {
            set
            {
                GraphicTestVector p = GraphicProjectPhase.ProjectPhaseI(value, Trans, GraphicProjectPhase.CalculateNormalVector(Color.Empty, Trans));
                double a, b;
                GraphicProjectPhase.ToScreenAxes(p, Trans, out a, out b);
                if (firstVector)
                {
                    MinX = MaxX = a;
                    MinY = MaxY = b;
                    firstVector = false;
                    return;
                }
                MinX = Math.Min(MinX, a); MaxX = Math.Max(MaxX, a);
                MinY = Math.Min(MinY, b); MaxY = Math.Max(MaxY, b);
            }
        }
    }
}
