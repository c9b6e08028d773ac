/*
 * Selects what is shown, numbered 0 to 6 by position; the default 0 is vStock, not vNone.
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

    public enum VisibilityTypeNET
    {
        vStock,
        vTool,
        vMachine,
        vTrace,
        vFrame,
        /// <summary>
        /// These are plain values, not bit flags: vAll is 5, while OR-ing vStock through vFrame
        /// gives 7.
        /// </summary>
        vAll,
        // Nothing visible.
        vNone,
    }
}
