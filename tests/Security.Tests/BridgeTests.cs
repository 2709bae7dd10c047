/*
 * Drives the bridge's managed half through the raw layouts native code uses: 16-byte objects with
 * a GCHandle slot at offset 8, and bare 8-byte slots filled with GCHandle values. Each test builds
 * its native state on the stack or with new, hands pointers to Module1, checks what comes back,
 * and frees what it allocated. Several tests also require that a freed slot reads 0. The
 * classification test pins down each DataType answer, including which inputs fall to eUnknown.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation;
using System.Runtime.InteropServices;
using Microsoft.ActiveDirectory.Management;
using Xunit;
using DataType = BasePSPropertyReader.DataType;

public unsafe class BridgeTests
{
    [Fact]
    public void CreatePowerShellHoldsAPowerShellThatRunsScripts()
    {
        IPowerShell* bridge = Module1.CreatePowerShell(false);
        Blob8Twelve* handle = (Blob8Twelve*)((byte*)bridge + 8);
        using (PowerShell shell = Module1.GetPowerShellFromHandle(handle))
        {
            // One script writes a warning and produces 42; the value must land in the results and
            // the warning only in the warning stream.
            Collection<PSObject> results = shell.AddScript("Write-Warning 'low'; 6 * 7").Invoke();

            Assert.Equal(42, results.Single().BaseObject);
            Assert.Equal("low", shell.Streams.Warning.Single().Message);
        }
        Module1.FreePowerShellHandle(handle);
        // Freeing zeroes the slot, which is the same 0 that aiu treats as no object.
        Assert.Equal(0L, *(long*)handle);
        Module1.delete(bridge, 16UL);
    }

    [Fact]
    public void HasPropertyLooksUpTheReadersObjectByName()
    {
        PSObject item = new PSObject();
        item.Properties.Add(new PSNoteProperty("Name", "staff"));
        // An uninitialized stack reader is enough here, because only its handle slot at offset 8
        // is allocated and read.
        NativePSPropertyReader reader;
        Blob8Thirteen* handle = Module1.AllocObjectHandle((Blob8Thirteen*)((byte*)&reader + 8));
        fixed (char* name = "Name", missing = "Mail")
        {
            // A fresh handle has no target yet, so HasProperty is expected to answer false rather
            // than fail.
            Assert.False(Module1.HasProperty(&reader, name));

            Module1.SetObjectHandleTarget(handle, item);

            Assert.True(Module1.HasProperty(&reader, name));
            // Lookup is by exact name, so a name the object lacks answers false.
            Assert.False(Module1.HasProperty(&reader, missing));
        }
        Module1.FreeObjectHandle(handle);
    }

    [Fact]
    public void GetDataTypeClassifiesEveryKind()
    {
        // Collections are classed by their content. Strings, dates, and a bool even beside a
        // string each give their own kind, while ints fall to eUnknown.
        ADPropertyValueCollection strings = new ADPropertyValueCollection { "alice" };
        ADPropertyValueCollection dates = new ADPropertyValueCollection { DateTime.Now };
        ADPropertyValueCollection flags = new ADPropertyValueCollection { true, "mixed" };
        ADPropertyValueCollection numbers = new ADPropertyValueCollection { 1 };

        Assert.Equal(DataType.eNull, Module1.GetDataType(null));
        Assert.Equal(DataType.eStringArr, Module1.GetDataType(new[] { "a" }));
        Assert.Equal(DataType.eBoolArr, Module1.GetDataType(new[] { true }));
        Assert.Equal(DataType.eByteArr, Module1.GetDataType(new byte[] { 1 }));
        Assert.Equal(DataType.eUnknown, Module1.GetDataType(new[] { 1 }));
        Assert.Equal(DataType.eBool, Module1.GetDataType(false));
        Assert.Equal(DataType.eInt32, Module1.GetDataType(1));
        Assert.Equal(DataType.eInt64, Module1.GetDataType(1L));
        // Int32 and Int64 are the only integer kinds, so a short is classed as eUnknown.
        Assert.Equal(DataType.eUnknown, Module1.GetDataType((short)1));
        Assert.Equal(DataType.eString, Module1.GetDataType("a"));
        Assert.Equal(DataType.eDateTime, Module1.GetDataType(DateTime.Now));
        Assert.Equal(DataType.eDateTimeOffset, Module1.GetDataType(DateTimeOffset.Now));
        Assert.Equal(DataType.eStringColl, Module1.GetDataType(strings));
        Assert.Equal(DataType.eDateTimeColl, Module1.GetDataType(dates));
        Assert.Equal(DataType.eBoolColl, Module1.GetDataType(flags));
        Assert.Equal(DataType.eUnknown, Module1.GetDataType(numbers));
        Assert.Equal(DataType.eStringColl, Module1.GetDataType(new ADPropertyValueCollection()));
    }

    [Fact]
    public void ReflectionReaderAnswersEmpty()
    {
        ReflectionPSPropertyReader reader;
        fixed (char* name = "Name")
        {
            Assert.True(Module1.ReflectionReaderGetString(&reader, name) == null);
            Assert.Equal(0L, Module1.ReflectionReaderGetInt64(&reader, name));
            Assert.True(Module1.ReflectionReaderGetCollection(&reader, name) == null);
            Assert.True(Module1.ReflectionReaderGetFirstArray(&reader, name) == null);
        }
    }

    [Fact]
    public void ReaderMovesLeaveOnlyTheDestinationOwning()
    {
        // The source slot starts with the reader's address. After both moves only the base slot
        // holds it, and each slot it passed through reads 0.
        NativePSPropertyReader reader;
        std.bz source, destination;
        std.cb baseSlot;
        *(NativePSPropertyReader**)&source = &reader;

        Module1.MoveNativeReader(&destination, &source);
        Module1.MoveNativeReaderToBase(&baseSlot, &destination);

        Assert.Equal(0L, *(long*)&source);
        Assert.Equal(0L, *(long*)&destination);
        Assert.True(*(NativePSPropertyReader**)&baseSlot == &reader);
    }

    [Fact]
    public void HandleHelpersHandTheResultsBackAndFreeTheirSlot()
    {
        Collection<PSObject> results = new Collection<PSObject> { new PSObject(1) };
        PSDataCollection<ErrorRecord> errors = new PSDataCollection<ErrorRecord>();
        // The handles are made by hand with GCHandle.Alloc, as the example does, so each getter
        // must return the very same collection.
        Blob8Four resultsHandle;
        Blob8Seven errorsHandle;
        *(IntPtr*)&resultsHandle = GCHandle.ToIntPtr(GCHandle.Alloc(results));
        *(IntPtr*)&errorsHandle = GCHandle.ToIntPtr(GCHandle.Alloc(errors));

        Assert.Same(results, Module1.GetPSObjectCollectionFromHandle(&resultsHandle));
        Assert.Same(errors, Module1.GetErrorRecordsFromHandleCopy(&errorsHandle));

        Module1.FreePSObjectCollectionHandle(&resultsHandle);
        Module1.FreeErrorRecordsHandle(&errorsHandle);
        Assert.Equal(0L, *(long*)&resultsHandle);
        Assert.Equal(0L, *(long*)&errorsHandle);
    }

    [Fact]
    public void CopyObjectHandleMakesAnIndependentHandle()
    {
        object target = new object();
        Blob8Thirteen original, copy;
        Module1.SetObjectHandleTarget(Module1.AllocObjectHandle(&original), target);

        // The copy is taken before the original is freed and must still reach the target
        // afterwards, so it must hold its own GCHandle.
        Module1.CopyObjectHandle(&copy, &original);
        Module1.FreeObjectHandle(&original);

        Assert.Same(target, Module1.GetObjectFromHandle(&copy));
        Module1.FreeObjectHandle(&copy);
    }
}
