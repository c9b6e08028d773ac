/*
 * Declares opaque fixed-size value types at global scope. Each type sets its byte length with
 * StructLayout Size, and a single private int or long names only the leading bytes. Every Size
 * here is a multiple of its field's width, 4 for int and 8 for long. Explicit-layout types place
 * that field at offset 0. The nested types only group declarations and never add bytes to their
 * parent. The two variant families each repeat one pattern seven times.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// This type is 36 bytes, with a 4-byte int named; the remaining 32 bytes have no field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[UnsafeValueType]
[NativeCppClass]
internal struct _s__CatchableType
{
    private int data;
}

/// <summary>
/// This is also 36 bytes and begins with an int, so it matches _s__CatchableType in layout; only
/// the attribute order differs.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
[UnsafeValueType]
internal struct _s__RTTIBaseClassDescriptor2
{
    private int data;
}

/// <summary>
/// This type is 20 bytes: an int in the first 4, then 16 unnamed bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct _s__RTTIClassHierarchyDescriptor
{
    private int data;
}

/// <summary>
/// This is 36 bytes like the first two types, but without UnsafeValueType.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct _s__RTTICompleteObjectLocator2
{
    private int data;
}

/// <summary>
/// This type is 28 bytes: one int plus 24 unnamed bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct _s__ThrowInfo
{
    private int data;
}

/// <summary>
/// This type is 48 bytes and begins with an 8-byte long, the same size and field as stat below.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
[UnsafeValueType]
[NativeCppClass]
internal struct _stat64i32
{
    private long data;
}

/// <summary>
/// This is the only type in this file whose field fills its whole declared size: an 8-byte long in
/// 8 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct PackedHandle
{
    private long data;
}

/// <summary>
/// At 152 bytes, this is the largest top-level type here after uToolData's 272.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 152)]
[NativeCppClass]
internal struct lconv
{
    /// <summary>
    /// Only these first 8 of the 152 bytes have a field; the other 144 have none.
    /// </summary>
    private long data;
}

/// <summary>
/// At 12 bytes, this is the smallest int-led type in this file; 8 of its bytes are unnamed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
[UnsafeValueType]
internal struct sRes
{
    private int data;
}

/// <summary>
/// It has the same 48 bytes and long field as _stat64i32, so the two have identical managed layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
[UnsafeValueType]
[NativeCppClass]
internal struct stat
{
    private long data;
}

/// <summary>
/// This type is 48 bytes and begins with a long, but it lacks the UnsafeValueType that stat and
/// _stat64i32 carry.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct tagMSG
{
    private long data;
}

/// <summary>
/// This type is 24 bytes; its seven nested union types A to G add no bytes, because they are types,
/// not fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct tagPROPVARIANT
{
    private long data;

    /// <summary>
    /// This explicit 24-byte type has its long at offset 0; nested inside it are a 24-byte
    /// sequential inner type and a 16-byte explicit leaf.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct VariantUnionA
    {
        /// <summary>
        /// Another field placed at offset 0 would share these same 8 bytes.
        /// </summary>
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionAInner
        {
            private long data;

            /// <summary>
            /// At 16 bytes, the leaf is 8 bytes smaller than the inner type that encloses its
            /// declaration; enclosing a declaration does not mean containing its bytes.
            /// </summary>
            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionALeaf
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }

    /// <summary>
    /// This follows the same three-level pattern as VariantUnionA; B through G each repeat it with
    /// only the names and attribute order changed.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct VariantUnionB
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionBInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionBLeaf
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct VariantUnionC
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionCInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionCLeaf
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct VariantUnionD
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionDInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionDLeaf
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct VariantUnionE
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionEInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionELeaf
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct VariantUnionF
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionFInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionFLeaf
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }

    /// <summary>
    /// VariantUnionG is the last of the tagPROPVARIANT family; like all seven leaves, its leaf has
    /// no further nested type.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct VariantUnionG
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionGInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionGLeaf
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }
}

/// <summary>
/// This type is 16 bytes and begins with an int, leaving 12 bytes unnamed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
[UnsafeValueType]
internal struct tagRECT
{
    private int data;
}

/// <summary>
/// This type is 56 bytes; tagTEXTMETRICW below is 4 bytes longer, at 60.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)]
[UnsafeValueType]
[NativeCppClass]
internal struct tagTEXTMETRICA
{
    private int data;
}

/// <summary>
/// This type is 60 bytes and begins with an int, leaving 56 bytes unnamed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 60)]
[UnsafeValueType]
[NativeCppClass]
internal struct tagTEXTMETRICW
{
    private int data;
}

/// <summary>
/// This is 24 bytes like tagPROPVARIANT and has seven union types, H to N, each one nesting level
/// deeper than A to G.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct tagVARIANT
{
    /// <summary>
    /// The struct's own field is sequential and starts at byte 0 of its 24 bytes.
    /// </summary>
    private long data;

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct VariantUnionH
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionHInner
        {
            private long data;

            /// <summary>
            /// This leaf holds a further 16-byte nested type, a level that the tagPROPVARIANT
            /// leaves do not have.
            /// </summary>
            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionHLeaf
            {
                [FieldOffset(0)]
                private long data;

                /// <summary>
                /// This type is 16 bytes, the same size as the leaf that encloses it, with one long
                /// at the start.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct VariantUnionHLeafExtra
                {
                    private long data;
                }
            }
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct VariantUnionI
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionIInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionILeaf
            {
                [FieldOffset(0)]
                private long data;

                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct VariantUnionILeafExtra
                {
                    private long data;
                }
            }
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct VariantUnionJ
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionJInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionJLeaf
            {
                [FieldOffset(0)]
                private long data;

                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct VariantUnionJLeafExtra
                {
                    private long data;
                }
            }
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct VariantUnionK
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionKInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionKLeaf
            {
                [FieldOffset(0)]
                private long data;

                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct VariantUnionKLeafExtra
                {
                    private long data;
                }
            }
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct VariantUnionL
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionLInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionLLeaf
            {
                [FieldOffset(0)]
                private long data;

                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct VariantUnionLLeafExtra
                {
                    private long data;
                }
            }
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct VariantUnionM
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionMInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionMLeaf
            {
                [FieldOffset(0)]
                private long data;

                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct VariantUnionMLeafExtra
                {
                    private long data;
                }
            }
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct VariantUnionN
    {
        [FieldOffset(0)]
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VariantUnionNInner
        {
            private long data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VariantUnionNLeaf
            {
                [FieldOffset(0)]
                private long data;

                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct VariantUnionNLeafExtra
                {
                    private long data;
                }
            }
        }
    }
}

/// <summary>
/// This type is 24 bytes and begins with a long; only the first 8 bytes are named.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
[UnsafeValueType]
internal struct type_info
{
    private long data;
}

/// <summary>
/// This is the only public type in this file, at 272 bytes; its three nested explicit types stay
/// internal and are 264 bytes each, 8 fewer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 272)]
[NativeCppClass]
public struct uToolData
{
    /// <summary>
    /// As in every type here, the field is private, so code outside the struct cannot reach any of
    /// the 272 bytes by name.
    /// </summary>
    private long data;

    /// <summary>
    /// Each of the three union types is 264 bytes with a long at offset 0; declaring them does not
    /// grow uToolData.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 264)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct ToolDataUnionA
    {
        [FieldOffset(0)]
        private long data;
    }

    /// <summary>
    /// This has the same 264-byte explicit layout as ToolDataUnionA.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 264)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct ToolDataUnionB
    {
        [FieldOffset(0)]
        private long data;
    }

    [StructLayout(LayoutKind.Explicit, Size = 264)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct ToolDataUnionC
    {
        [FieldOffset(0)]
        private long data;
    }
}
