/*
 * Describes a tool's type, diameter, length and direction, plus the node and frame IDs it belongs
 * to; NodeID -1 means that no tool exists. Setting L recomputes FramePlace from the new length and
 * the current Direction.
 */
using System;

using GLVisualizerNET;

namespace GarviNia.ModelTree.DataHandling
{
    public class ToolData
    {
        public int NodeID { get; private set; } = -1;
        public int FrameID { get; private set; } = -1;
        public double D { get; set; }
        public ToolTypeNET Type;

        //====================<<DIRTY BEGINN>>====================
        private double length = 0;

        public bool Visible = false;

        public double L
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
                // Every length change rebuilds FramePlace, including the changes made by Init, Set
                // and Remove.
                UpdateFramePlace();
            }
        }

        public double[] Direction { get; private set; } = new double[] { 0, 0, -1 };
        public matH4 FramePlace { get; private set; } = new matH4();

        public bool Exists
        {
            get
            {
                return NodeID > -1;
            }
        }
        //=====================<<DIRTY END>>=====================
        public ToolData() { }

        public void Set(ToolData copy)
        {
            // Inside Set, L is assigned before Direction, so FramePlace is computed with the
            // direction held before the call.
            Set(copy.Type, copy.D, copy.L, copy.NodeID, copy.FrameID, copy.Direction);
        }

        public void Init(int toolNodeID, int toolFrameID)
        {
            Type = ToolTypeNET.Solid_EndMill;
            D = 10;
            L = 50;
            NodeID = toolNodeID;
            FrameID = toolFrameID;
        } 

        public void SetDirection(double[] newDir)
        {
            // The caller's array is stored as it is, and FramePlace is not recomputed until L is
            // next set.
            Direction = newDir;
        }

        private void Set(ToolTypeNET iType, double diam, double length, int toolNodeID, int frameID, double[] dir)
        {
            Type = iType;
            D = diam;
            L = length;
            NodeID = toolNodeID;
            FrameID = frameID;

            // A new array is built so that this tool does not share the source's direction array.
            Direction = new double[] { dir[0], dir[1],dir[2] } ;
        }

        public void Remove()
        {
            NodeID = -1;
            D = 0;
            L = 0;
        }

        private void UpdateFramePlace()
        {
            // Only a direction pointing toward negative Z rebuilds the matrix. The length goes
            // into the Z translation, and x.X and z.Z are scaled by the Z component of Direction,
            // so the default (0, 0, -1) negates both. Any other direction leaves FramePlace at its
            // last value.
            if(Direction != null && Direction[2] < 0)
            {
                FramePlace = new matH4();
                FramePlace.w.Z = L;
                FramePlace.x.X *= Direction[2];
                FramePlace.z.Z *= Direction[2];
            }
        }
    } //end class ToolData
}
