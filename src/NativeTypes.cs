// Native types of the library that the managed half handles by pointer only.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Each Blob8 holds one GCHandle as a 64-bit value, as a native gcroot does.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8One
{
    /// <summary>
    /// The 8 bytes form one slot that code reads and writes as a long or an IntPtr through a
    /// pointer cast; a value of 0 marks a handle that was freed or never set.
    /// </summary>
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Two
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Three
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Four
{
    private long value;
}

/// <summary>
/// The tests fill this one with a handle to a Collection of PSObject results.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Five
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Six
{
    private long value;
}

/// <summary>
/// The example and tests store a handle to the error stream's collection here.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Seven
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Eight
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Nine
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Ten
{
    private long value;
}

/// <summary>
/// The example stores a handle to the warning stream's collection here.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Eleven
{
    private long value;
}

/// <summary>
/// This handle is stored at offset 8 of the bridge and of PowerShellImpl; yz allocates it there and
/// points it at a new PowerShell.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Twelve
{
    private long value;
}

/// <summary>
/// This handle is stored at offset 8 of a property reader; aiu gives null when the slot is 0 and
/// otherwise gives the PSObject it targets.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Thirteen
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Blob8Fourteen
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IPowerShell
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IPSObjectCollection
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IPSObjectPropertyReader
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IPSStream
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IArrayProperty
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ICollectionProperty
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IDateTimeOffset
{
    private long value;
}

/// <summary>
/// The IPowerShell part at offset 0, the PowerShell handle (a Blob8Twelve) at offset 8.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct PowerShellImpl
{
    /// <summary>
    /// Only the first 8 bytes are declared. The Size of 16 reserves the handle that is reached at
    /// offset 8 by pointer arithmetic.
    /// </summary>
    private long value;
}

/// <summary>
/// The reader interface at offset 0, the object handle (a Blob8Thirteen) at offset 8.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct BasePSPropertyReader
{
    /// <summary>
    /// As with PowerShellImpl, the declared field covers only offset 0, and the handle slot exists
    /// only because Size is 16.
    /// </summary>
    private long value;

    /// <summary>
    /// GetDataType returns this classification. eUnknown is the default 0 and covers any value that
    /// no other kind matches.
    /// </summary>
    internal enum DataType
    {
        eUnknown,
        eNull,
        eString,
        eBool,
        eInt32,
        eInt64,
        eDateTime,
        eDateTimeOffset,
        /// <summary>
        /// The Arr kinds are for .NET arrays; the tests class string, bool and byte arrays here and
        /// an int array as eUnknown.
        /// </summary>
        eStringArr,
        eBoolArr,
        eByteArr,
        /// <summary>
        /// The Coll kinds are decided by what a collection contains; in the tests an empty
        /// collection counts as eStringColl and a collection of ints as eUnknown.
        /// </summary>
        eStringColl,
        eDateTimeColl,
        eBoolColl,
    }
}

/// <summary>
/// This reader has the same 16 bytes as the base reader, and the example and tests allocate its
/// object handle at offset 8.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct NativePSPropertyReader
{
    private long value;
}

/// <summary>
/// In the tests this reader answers null or 0 for any name, even when it is never initialized.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct ReflectionPSPropertyReader
{
    private long value;
}

/// <summary>
/// The kind as an int at offset 0, the alternative's 8-byte storage at offset 8.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct PSVariant
{
    /// <summary>
    /// The first int is the kind index. age and the variant accessors take the kind and the storage
    /// at offset 8 as separate arguments.
    /// </summary>
    private long value;
}

/// <summary>
/// Each of the collection and array types is a single 8-byte slot.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct StringCollection
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DateTimeCollection
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct BoolCollection
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct BoolArray
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct StringArray
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct __std_exception_data
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _s__ThrowInfo
{
    private long value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _EXCEPTION_POINTERS
{
    private long value;
}

/// <summary>
/// Only the uninitialized state is declared; Module1 keeps the current value in a fixed-address
/// static.
/// </summary>
internal enum __scrt_native_startup_state
{
    uninitialized
}
