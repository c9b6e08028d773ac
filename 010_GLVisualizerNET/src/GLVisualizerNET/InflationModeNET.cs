/*
 * Names two inflation modes with implicit values: BoundingBoxScale is 0 and TriangleOffset is 1.
 */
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

    public enum InflationModeNET
    {
        /// <summary>
        /// At value 0, this is also what an unassigned field of this enum holds.
        /// </summary>
        BoundingBoxScale,
        TriangleOffset,
    }
}
