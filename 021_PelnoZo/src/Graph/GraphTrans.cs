using System;
using System.Drawing;

namespace PelnoZo
{
    /// <summary>
    /// View transform of a GraphControl: angles, scale, shift, mirror and axis swap. Points given to Vector
    /// widen the projected extent (MinX..MaxY) that Fit scales to.
    /// </summary>
    public struct GraphTrans
    {
        public double Fi, Theta, Scaling, OX, OY;
        public bool MirrorX, MirrorY, AxChange;
        public double MinX, MaxX, MinY, MaxY;
        bool firstStart, firstVector;
        int eventStops;
        GraphicProjectPhase.NVector actNVector;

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

        /// <summary>true while the view is being changed (calls nest).</summary>
        public void SetEventStartStop(bool start)
        {
            eventStops += start ? 1 : -1;
            if (eventStops < 0) eventStops = 0;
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
