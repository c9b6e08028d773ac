/*
 * Lists scene node kinds with implicit values 0 to 4, with ntNone first.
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

    public enum NodeTypeNET
    {
        /// <summary>
        /// At 0, ntNone is what an unset field or default(NodeTypeNET) holds.
        /// </summary>
        ntNone,
        ntTransformation,
        ntSwitch,
        ntGroup,
        ntShape,
    }
}
