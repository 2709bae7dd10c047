// A tag of the variant's visitation.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace boost.bl
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct has_fallback_type_
    {
        private byte value;
    }
}
