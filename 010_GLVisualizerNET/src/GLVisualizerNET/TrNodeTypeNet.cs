/*
 * Tags transformation nodes with ten kinds, implicitly numbered 0 to 9 in declaration order.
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

    public enum TrNodeTypeNet
    {
        trWRFTrafoType,
        trJointTrafoTypeR,
        trJointTrafoTypeT,
        trJointTrafoTypeF,
        trLinkTrafoType,
        trToolTrafoType,
        trStockType,
        trPlacementType,
        /// <summary>
        /// The unknown marker is 8 and is not the largest value; trJointPlacementType after it
        /// takes 9.
        /// </summary>
        trUnknownTrNode,
        trJointPlacementType,
    }
}
