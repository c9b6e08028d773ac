/*
 * Chooses between perspective projection, value 0 and the default, and orthographic projection,
 * value 1.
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

    public enum ProjectionTypeNET
    {
        ptPERSPECTIVE,
        /// <summary>
        /// Any other integer cast to this enum names neither projection.
        /// </summary>
        ptORTHOGRAPHIC,
    }
}
