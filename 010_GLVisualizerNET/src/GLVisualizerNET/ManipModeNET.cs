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
    /// Values run 0 to 7 in the order listed. Some members are one-shot commands such as FitScene,
    /// not lasting modes.
    /// </summary>
    public enum ManipModeNET
    {
        Rot,
        Pan,
        RotSelect,
        ResetMaterial,
        NextView,
        PrevView,
        FitScene,
        Select,
        // No manipulation mode chosen (GarviNia resets to it when the motor stops).
        Undefined,
    }
}
