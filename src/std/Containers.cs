// The C++ standard library's owning pointers, vectors, strings and allocators, by size.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// The tests store a NativePSPropertyReader pointer in bz and expect a move out of it to leave
    /// 0 behind.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct bz
    {
        private long value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ca
    {
        private long value;
    }

    /// <summary>
    /// A move into cb is expected to receive the reader's address unchanged.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct cb
    {
        private long value;
    }

    /// <summary>
    /// aba frees ar through afo, so the same null check and clearing apply to it.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ar
    {
        private long value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct bd
    {
        private long value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct dh
    {
        private long value;
    }

    /// <summary>
    /// afo reads di's first slot as a pointer, frees it with NativeMemory.Free only when it is not
    /// null, and then nulls it, so calling afo again does nothing.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct di
    {
        private long value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct dj
    {
        private long value;
    }

    /// <summary>
    /// The tests fill these three pointer slots from one allocation and expect all three to be null
    /// after DestroyVector.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct cs
    {
        private long value;
    }

    /// <summary>
    /// aey frees the first slot of dd through afo and then nulls its second and third slots.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct dd
    {
        private long value;
    }

    /// <summary>
    /// AllocateVectorElements counts in 40-byte dc elements, so 103 elements come to the 4120 bytes
    /// the tests delete.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct dc
    {
        private long value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct exception
    {
        private long value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct m
    {
        private long value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct n
    {
        private long value;
    }

    /// <summary>
    /// o and p each hold a nested 16-byte _Bxty within their 32 bytes.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct o
    {
        private long value;

        [NativeCppClass]
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal struct _Bxty
        {
            private long value;
        }
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct p
    {
        private long value;

        [NativeCppClass]
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal struct _Bxty
        {
            private long value;
        }
    }

    /// <summary>
    /// These tags carry only one byte each.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct j
    {
        private byte value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct k
    {
        private byte value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct q
    {
        private byte value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct s
    {
        private byte value;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct df
    {
        private byte value;
    }
}
