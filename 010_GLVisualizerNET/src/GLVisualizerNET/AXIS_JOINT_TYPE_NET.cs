namespace GLVisualizerNET
{
    using System.Collections.Concurrent;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Permissions;
    using System.Timers;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    /// <summary>
    /// Members take 0 to 5 in the order listed. Reordering changes the integer passed across the
    /// native boundary.
    /// </summary>
    public enum AXIS_JOINT_TYPE_NET
    {
        Translational,
        Rotational,
        Fixed,
        RelativFixed,
        Subtree,
        NotDefJoint,
        // Axis kinds GarviNia names that this scene does not build (a NURBS path axis, a geometry axis).
        Nurbs,
        GeometryAxis,
    }
}
