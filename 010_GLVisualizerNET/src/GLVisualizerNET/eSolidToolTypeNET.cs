/*
 * Numbers solid tool kinds in sparse groups: milling kinds count up implicitly from
 * Solid_NotDefined 0, lathe kinds take the odd values 21 to 27, robot kinds 1001 to 1003, and
 * Solid_Unknown is 9999.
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

    public enum eSolidToolTypeNET
    {
        /// <summary>
        /// Default 0; the members after it have no initializers and count up by one each, which
        /// gives Solid_FaceMill 11.
        /// </summary>
        Solid_NotDefined = 0,
        Solid_EndMill,
        Solid_Ballnose,
        Solid_Drill,
        Solid_Drilltap,
        Solid_TaperMill,
        Solid_TSlot,
        Solid_Lollipop,
        Solid_Probe,
        Solid_CornerRounder,
        Solid_Threadmill,
        Solid_FaceMill,
        Solid_Turn = 21,
        Solid_Groove = 23,
        Solid_Parting = 25,
        Solid_Thread = 27,
        Solid_RobotToolFull = 1001,
        Solid_RobotToolBase = 1002,
        Solid_RobotToolOnly = 1003,
        Solid_Unknown = 9999,
        // GarviNia's tool kinds that have no solid of their own: a 90 degree tap, a custom drill.
        Solid_Drilltap90 = 15, // as AlnoTo's ToolSolid.eToolSolidType.eTapTool90
        /// <summary>
        /// A member added after this one without a value would take 1006, the previous member's
        /// value plus one.
        /// </summary>
        Solid_CustDrill = 1005,
    }
}
