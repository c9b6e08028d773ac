/*
 * Lists three joint kinds, numbered 0 to 2 by their position.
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

    public enum JointTypeNET
    {
        /// <summary>
        /// Rotational is 0 here but 1 in AXIS_JOINT_TYPE_NET, so a numeric cast between the two
        /// enums swaps it with translational; only the fixed kind keeps its number, 2.
        /// </summary>
        eRotational,
        eTranslational,
        eFixed,
    }
}
