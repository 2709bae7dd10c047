// The storage of the property value variant.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace boost
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct bn
    {
        private long value;
    }
}
