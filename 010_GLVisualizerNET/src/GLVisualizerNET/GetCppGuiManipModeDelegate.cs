/*
 * Declares a void callback with one int argument; as a plain int rather than an enum, any value,
 * negatives included, passes through unchecked.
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

    public delegate void GetCppGuiManipModeDelegate(int A_0);
}
