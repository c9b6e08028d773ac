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

    /// <summary>
    /// Explicitly starts at 0; the rest count up to Solid_DirAxBi at 4.
    /// </summary>
    public enum eSolidToolDirNET
    {
        Solid_DirAxial = 0,
        Solid_DirRadial,
        Solid_DirAxRev,
        Solid_DirRadBack,
        Solid_DirAxBi,
        // Main directions of a lathe tool (GarviNia), numbered as AlnoTo's ToolSolidLathe.eSolidToolDir:
        // along Z is axial, +X radial, -X back radial, +Y / -Y 5 / 6.
        Solid_DirTurnZ = Solid_DirAxial,
        Solid_DirXPos = Solid_DirRadial,
        Solid_DirXNeg = Solid_DirRadBack,
        Solid_DirYPos = 5,
        Solid_DirYNeg = 6,
    }
}
