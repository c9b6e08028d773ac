/*
 * Declares a void callback whose only argument is a raw sbyte pointer, which the garbage collector
 * does not track, so invoking it needs unsafe code.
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

    public unsafe delegate void GetCPPhmiMessageDelegate(sbyte* A_0);
}
