/*
 * Exercises the native memory helpers: access to a variant's storage, string marshaling and its
 * cleanup, the allocators' paths by size, and the release of vectors and owned storage. Each test
 * allocates with the helpers it checks and frees with the matching size.
 */
using System;
using msclr.interop;
using Xunit;

public unsafe class NativeMemoryTests
{
    [Fact]
    public void VariantGivesItsStorageOnlyForItsOwnKindAndReleases()
    {
        PSVariant* variant = (PSVariant*)Module1.@new(16UL);
        *(int*)variant = 5;
        void* storage = (byte*)variant + 8;
        boost.detail.variant.dz strings;
        boost.detail.variant.ed stringArrays;

        Assert.True(Module1.GetStringCollectionFromVariant(5, 5, &strings, storage, default, default, null, null) == storage);
        Assert.True(Module1.GetStringArrayFromVariant(5, 5, &stringArrays, storage, default, default, null, null) == null);

        Module1.ReleaseVariant(variant);
        // ReleaseVariant is also expected to accept null.
        Module1.ReleaseVariant(null);
    }

    [Fact]
    public void StringsRoundTripAndTheirBuffersAreFreedOnce()
    {
        char* text;
        // Non-ASCII characters check that the text survives the round trip intact.
        MarshaledString marshaled = new MarshaledString(&text, "caf\u00e9 \u2713");
        marshal_context context = new marshal_context();
        context._clean_up_list.AddLast(marshaled);

        Assert.Equal("caf\u00e9 \u2713", Module1.ToSystemString(text));

        context.Dispose();
        // The context and the string are both disposed, and the buffer must be freed only once
        // across the two.
        marshaled.Dispose();
        msclr.interop.details.bj buffer;
        *(void**)&buffer = Module1.AllocateNarrowChars(null, 16);
        Module1.ReleaseCharBuffer(&buffer);
    }

    [Fact]
    public void AllocatorsTakeTheirPathBySize()
    {
        // A count of zero makes each allocator return null rather than a block.
        Assert.True(Module1.AllocateWideChars(null, 0) == null);
        Assert.True(Module1.AllocateNarrowChars(null, 0) == null);
        Assert.True(Module1.AllocateVectorElements(null, 0) == null);

        char* small = Module1.AllocateWideChars(null, 100);
        Assert.True(small != null);
        // 100 wide chars are 200 bytes, which is the size the block is deleted with.
        Module1.delete(small, 200UL);
        std.dc* large = Module1.AllocateVectorElements(null, 103);
        // 103 elements of 40 bytes come to 4120 bytes, a block large enough to take the 32-byte
        // aligned path.
        Assert.Equal(0UL, (ulong)large % 32);
        Module1.delete(large, 4120UL);

        // Counts whose byte size overflows 64 bits must throw. For example, 461168601842738791
        // elements × 40 bytes just exceeds 2^64.
        Assert.Throws<OutOfMemoryException>(() => Module1.AllocateWideChars(null, ulong.MaxValue / 2 + 1));
        Assert.Throws<OutOfMemoryException>(() => Module1.AllocateVectorElements(null, 461168601842738791UL));
    }

    [Fact]
    public void VectorAndOwnedStorageAreFreedAndCleared()
    {
        std.cs vector;
        std.dc* first = Module1.AllocateVectorElements(null, 2);
        ((std.dc**)&vector)[0] = first;
        ((std.dc**)&vector)[1] = first + 1;
        ((std.dc**)&vector)[2] = first + 2;
        std.bd owned;
        *(void**)&owned = Module1.@new(8UL);

        Module1.DestroyVector(&vector);
        Module1.ReleaseOwnedStorage(&owned);
        // The second release, made after the slot has been cleared, must do nothing.
        Module1.ReleaseOwnedStorage(&owned);

        Assert.True(((void**)&vector)[0] == null && ((void**)&vector)[1] == null && ((void**)&vector)[2] == null);
        Assert.True(*(void**)&owned == null);
    }
}
