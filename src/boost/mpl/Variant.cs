// Tags of the variant's visitation.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace boost.mpl
{
    /// <summary>
    /// Both tags are empty one-byte structs that are used only as types.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct bk
    {
        private byte value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct bo
    {
        private byte value;
    }
}
