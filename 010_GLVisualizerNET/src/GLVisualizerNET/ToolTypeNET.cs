/*
 * Numbers tool kinds explicitly: None is 0, the solids 1 to 11 carry the same numbers as the
 * same-named members of eSolidToolTypeNET, and RectangularToolTube is 12.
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

    public enum ToolTypeNET
    {
        Solid_EndMill = 1,
        Solid_Ballnose = 2,
        Solid_Drill = 3,
        Solid_Drilltap = 4,
        Solid_TaperMill = 5,
        Solid_TSlot = 6,
        Solid_Lollipop = 7,
        Solid_Probe = 8,
        Solid_CornerRounder = 9,
        Solid_Threadmill = 10,
        Solid_FaceMill = 11,
        // No tool, and the rectangular tube GarviNia draws for an edited tool.
        None = 0,
        /// <summary>
        /// The value 12 has no named member in eSolidToolTypeNET, whose values jump from 11 to 15.
        /// </summary>
        RectangularToolTube = 12,
    }
}
