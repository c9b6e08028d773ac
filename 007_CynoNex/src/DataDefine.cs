using System;
using TelmeDor;

namespace CynoNex
{
    public struct Ax5FixAngleProp
    {
        public Boolean Enabled;            // Flag if angle is used
        public Int32   AngleDir;           // Rotation direction (pos or neg.)
        public Double  AngleValue;         // Fixed angle value
    }

    public struct SlantAngleProp
    {
        public Boolean Enabled;           // Flag if angle is used
        public Double  AngleValue;        // Fixed angle value
        public Int32   AxisNrSlant;       // Original slant axis (AC/CA tilt)
        public Int32   AxisNrCartesian;   // Opposite axis for fixed angle
    }

    public struct tWorkOffset
    {
        public Double[] Offset;
        public Double[] Rotate; // Rotation Angle x;y;z Winkel in °Deg
        public String Comment;
    }
}
