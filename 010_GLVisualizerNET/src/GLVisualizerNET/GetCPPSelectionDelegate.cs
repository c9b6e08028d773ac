/*
 * Defines a void callback taking one int; its signature equals the collision and manip-mode
 * callbacks, so one handler method can bind to any of them.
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

    public delegate void GetCPPSelectionDelegate(int A_0);
}
