// The owner of a narrow char buffer that marshal_as makes.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace msclr.interop.details
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct bj
    {
        private long value;
    }
}
