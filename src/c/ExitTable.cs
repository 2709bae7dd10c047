// A slot of the module's exit tables.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace c
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ai
    {
        private long value;
    }
}
