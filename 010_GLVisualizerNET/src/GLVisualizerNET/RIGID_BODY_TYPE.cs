/*
 * Classifies rigid bodies into four kinds, Link 0 through StockBase 3, by declaration order.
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

    public enum RIGID_BODY_TYPE
    {
        /// <summary>
        /// Link, not Base, is the default value 0.
        /// </summary>
        Link,
        Base,
        ToolBase,
        StockBase,
    }
}
