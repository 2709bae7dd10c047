// The variant's visitors, which carry no state.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace boost.detail.variant
{
    /// <summary>
    /// Each visitor is an empty one-byte struct, so a local of its type can be passed by address as
    /// the visitation's visitor without carrying data.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct bp
    {
        private byte value;
    }

    /// <summary>
    /// age passes a destroyer local to DestroyVariantContent when a variant's content is destroyed.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct destroyer
    {
        private byte value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct dy
    {
        private byte value;
    }

    /// <summary>
    /// The tests pass dz to GetStringCollectionFromVariant and ed to GetStringArrayFromVariant.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct dz
    {
        private byte value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct ea
    {
        private byte value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct eb
    {
        private byte value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct ec
    {
        private byte value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct ed
    {
        private byte value;
    }
}
