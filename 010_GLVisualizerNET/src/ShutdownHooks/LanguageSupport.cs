/*
 * Wraps one 8-byte slot as an opaque struct whose long fills the whole declared size.
 */
namespace ShutdownHooks
{
    using System.Collections.Concurrent;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Permissions;
    using System.Timers;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal unsafe struct LanguageSupport
    {
        /// <summary>
        /// Despite its name, this is an instance field, so each copy of the struct carries its own
        /// 8 bytes.
        /// </summary>
        private long static_langStruct;
    }
}
