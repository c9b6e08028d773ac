#pragma warning disable 1591

namespace MathTypes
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

    /// <summary>
    /// Matrix4A is 64 bytes but names only a 4-byte int; the other 60 bytes have no field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct Matrix4A
    {
        private int data;
    }

    /// <summary>
    /// Matrix4B, Matrix4C and Matrix4D share the 64-byte size but begin with an 8-byte long, which
    /// leaves 56 bytes unnamed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct Matrix4B
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct Matrix4C
    {
        private long data;
    }

    /// <summary>
    /// The attributes are listed in a different order here, which has no effect on layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct Matrix4D
    {
        private long data;
    }

    /// <summary>
    /// The type is 8 bytes in total; its int covers the first 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct Vector2Pack
    {
        private int data;

        /// <summary>
        /// Each view is a separate 8-byte type, not a field of Vector2Pack, so declaring it does
        /// not change the outer size.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 8)]
        [NativeCppClass]
        internal struct IntView
        {
            /// <summary>
            /// Explicit layout requires an offset on every field; another field given offset 0
            /// would share these bytes, as in a union.
            /// </summary>
            [FieldOffset(0)]
            private int data;

            // Nested Types
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewX
            {
                /// <summary>
                /// The 4-byte float fills half of this type's 8 bytes; all twelve float views have
                /// this same layout.
                /// </summary>
                private float data;
            }

            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewY
            {
                private float data;
            }

            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewZ
            {
                private float data;
            }
        }

        /// <summary>
        /// This has the same layout as IntView: 8 bytes, an int at offset 0, and three nested float
        /// views.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 8)]
        [NativeCppClass]
        internal struct UIntView
        {
            [FieldOffset(0)]
            private int data;

            // Nested Types
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewU
            {
                private float data;
            }

            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewV
            {
                private float data;
            }

            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewW
            {
                private float data;
            }
        }

        [StructLayout(LayoutKind.Explicit, Size = 8)]
        [NativeCppClass]
        internal struct ShortView
        {
            [FieldOffset(0)]
            private int data;

            // Nested Types
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewS
            {
                private float data;
            }

            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewR
            {
                private float data;
            }

            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewT
            {
                private float data;
            }
        }

        [StructLayout(LayoutKind.Explicit, Size = 8)]
        [NativeCppClass]
        internal struct IdView
        {
            [FieldOffset(0)]
            private int data;

            // Nested Types
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewI
            {
                private float data;
            }

            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewO
            {
                private float data;
            }

            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [NativeCppClass]
            internal struct FloatViewP
            {
                private float data;
            }
        }
    }
}

#pragma warning restore 1591
