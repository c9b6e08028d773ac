/*
 * Numbers tool holder kinds so that each left-hand variant is exactly 20 above its counterpart,
 * leaving 9, 10, 14 to 19, 29, 30 and 34 to 39 unused.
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

    public enum eToolHolderTypeNET
    {
        /// <summary>
        /// Holder_Default 1 through Holder_GenericG 8 take their implicit values counting up from
        /// here.
        /// </summary>
        Holder_None = 0,
        Holder_Default,
        Holder_GenericA,
        Holder_GenericB,
        Holder_GenericC,
        Holder_GenericD,
        Holder_GenericE,
        Holder_GenericF,
        Holder_GenericG,
        Holder_BoreA = 11,
        Holder_BoreB = 12,
        Holder_BoreC = 13,
        Holder_NoneLeft = 20,
        Holder_DefaultLeft = 21,
        /// <summary>
        /// For example, Holder_GenericA is 2, so Holder_GenericALeft is 22; subtracting 20 from any
        /// left value from 20 to 33 gives the right-hand kind.
        /// </summary>
        Holder_GenericALeft = 22,
        Holder_GenericBLeft = 23,
        Holder_GenericCLeft = 24,
        Holder_GenericDLeft = 25,
        Holder_GenericELeft = 26,
        Holder_GenericFLeft = 27,
        Holder_GenericGLeft = 28,
        Holder_BoreALeft = 31,
        Holder_BoreBLeft = 32,
        Holder_BoreCLeft = 33,
        // Holder kinds GarviNia names: drill, side, tapping, upwards.
        Holder_Drill = 40,
        Holder_Side = 41,
        Holder_Tapping = 42,
        Holder_Up = 43,
    }
}
