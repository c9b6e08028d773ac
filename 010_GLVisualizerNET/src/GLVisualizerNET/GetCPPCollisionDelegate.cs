/*
 * Declares a callback type that takes one int and returns nothing; any method with that signature
 * can be bound to it.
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

    public delegate void GetCPPCollisionDelegate(int A_0);
}
