/*
 * Lists insert shapes followed by two orientation entries, numbered 0 to 10 by position in one
 * enum.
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

    public enum eInsertNET
    {
        IT_TRIANGLE,
        IT_DIAMOND,
        IT_PARALLELOGRAM,
        IT_SQUARE,
        IT_OCTAGONAL,
        IT_PENTAGONAL,
        IT_ROUND,
        IT_HEXAGONAL,
        IT_GROOVE,
        /// <summary>
        /// IT_ORI_LEFT 9 and IT_ORI_RIGHT 10 follow the shapes, so every value below 9 is one of
        /// the nine insert shapes.
        /// </summary>
        IT_ORI_LEFT,
        IT_ORI_RIGHT,
    }
}
