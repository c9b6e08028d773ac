/*
 * Lists four stock shapes numbered 0 to 3 by position; inserting a member before eSTLst would
 * shift its value away from 3.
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

    public enum StockTypeNET
    {
        eCubeSt,
        eCylst,
        eHexst,
        eSTLst,
    }
}
