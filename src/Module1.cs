/*
 * Connects native structures to managed PowerShell objects. Each Blob8* slot keeps a GCHandle as a
 * 64-bit integer in its first 8 bytes, and matching Alloc, Set, Get and Free helpers create,
 * retarget, read and release that handle. Native memory comes from NativeMemory through @new and
 * goes back through delete and DeleteArray, and the size-checked allocators send requests of 4096
 * bytes or more to xa. GetDataType classifies property values, and the variant visitors pick one
 * alternative out of tagged storage by logical_which, ending the process on indexes their switch
 * does not accept. The remaining code runs module load and unload: InitializeLanguageSupport
 * counts a reference in tv and turns any failure into a ModuleLoadException, OnAppDomainUnload
 * releases that reference once, and the _initatexit methods create a reference-counted state
 * object before allocating exit-callback lists.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Management.Automation;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1 {
    /// <summary>
    /// Each static field here carries FixedAddressValueType, which keeps the field at one address
    /// so native code can hold a pointer to it.
    /// </summary>
    [FixedAddressValueType]
    internal static c.ai ExitTableA;
    [FixedAddressValueType]
    internal static c.ai ExitTableB;
    [FixedAddressValueType]
    internal static c.ai ExitTableC;
    [FixedAddressValueType]
    internal static c.ai ExitTableD;
    [FixedAddressValueType]
    internal static c.ai ExitTableE;
    [FixedAddressValueType]
    internal static c.ai ExitTableF;
    [FixedAddressValueType]
    internal static c.ai ExitTableG;
    /// <summary>
    /// OnAppDomainUnload flips this flag from 0 to 1 with Interlocked.Exchange, so its shutdown
    /// work runs at most once until ResetShutdownStarted puts it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int ShutdownStarted;
    /// <summary>
    /// Set back to NotStarted by ResetProgressFirst; the other three Progress fields each have
    /// their own Reset method.
    /// </summary>
    [FixedAddressValueType]
    internal static d.Progress ProgressFirst;
    [FixedAddressValueType]
    internal static d.Progress ProgressSecond;
    /// <summary>
    /// OnAppDomainUnload does nothing while this is 0; ResetActiveDomainCount zeroes it.
    /// </summary>
    [FixedAddressValueType]
    internal static int ActiveDomainCount;
    [FixedAddressValueType]
    internal static bool IsInitialized;
    [FixedAddressValueType]
    internal static d.Progress ProgressThird;
    [FixedAddressValueType]
    internal static d.Progress ProgressFourth;
    /// <summary>
    /// _initatexit_app_domain sets this equal to __onexitbegin_app_domain, so a newly created list
    /// starts with its end at its begin.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw GCHandle value that GetStateValue rebuilds through GCHandle.FromIntPtr; null means there
    /// is no handle, and SetStateValue clears it before calling akm.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* StateHandle;
    /// <summary>
    /// Use count for the state object: IncrementStateRef restarts it at 0 whenever a new object is
    /// created, and DecrementStateRef calls ako when it reaches exactly 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int RefCount;
    /// <summary>
    /// Set to 32 together with the 256-byte block that _initatexit_app_domain allocates.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;
    /// <summary>
    /// Holds the start of the list in the encoded form that EncodePointer returns, so it must go
    /// through DecodePointer before it is dereferenced.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// Reverses EncodePointer; a pointer stored in encoded form can be used only after decoding it
    /// in the same process.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static unsafe extern void* DecodePointer(void* _Ptr);
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static unsafe extern void* EncodePointer(void* _Ptr);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0, ulong p1);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void delete(void* p0, ulong p1) {
        NativeMemory.Free(p0);
    }
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);
    /// <summary>
    /// Returns p0 bytes of native memory that are not zeroed; NativeMemory.Alloc throws
    /// OutOfMemoryException when it fails instead of returning null.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void* @new(ulong p0) {
        return NativeMemory.Alloc((nuint)p0);
    }
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(ulong p0);
    /// <summary>
    /// One-argument overload used by ReleaseCharBuffer; NativeMemory.Free ignores a null pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void DeleteArray(void* p0) {
        NativeMemory.Free(p0);
    }
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FreeNarrowString(sbyte* p0);
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _invoke_watson(char* p0, char* p1, char* p2, uint p3, ulong p4);
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern long _Xtime_get_ticks();
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ReportInvalidParameter();
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern int _purecall();
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void** __current_exception_context();
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void terminate();
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void** __current_exception();
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void* _getFiberPtrId();
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void Sleep(uint p0);
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    internal static extern void __security_init_cookie();
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    internal static extern void _Init_thread_wait_v2();
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    internal static extern void _Init_thread_notify();
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    internal static extern void _Init_thread_unlock();
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    internal static extern void _Init_thread_lock();
    internal static unsafe void DestroyArrayProperty(IArrayProperty* a) {}
    /// <summary>
    /// Reads the 64-bit handle value from the first 8 bytes of the blob, rebuilds the GCHandle and
    /// casts its target to Array. A zeroed slot makes the GCHandle conversion throw
    /// InvalidOperationException, a target of another type throws InvalidCastException, and a null
    /// target comes back as null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Array GetArrayFromHandle(Blob8Two* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (Array)handle.Target;
    }
    /// <summary>
    /// Frees the handle and writes 0 into the slot, so a second free or read fails in the GCHandle
    /// conversion instead of using the released value.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeArrayHandle(Blob8Two* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    internal static unsafe void DestroyCollectionProperty(ICollectionProperty* a) {}
    /// <summary>
    /// Reads the handle in the same way as GetArrayFromHandle, but casts the target to
    /// CollectionBase.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CollectionBase GetCollectionFromHandle(Blob8Three* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (CollectionBase)handle.Target;
    }
    /// <summary>
    /// Behaves exactly like GetCollectionFromHandle: both return the object the handle targets, not
    /// a duplicate of it.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CollectionBase GetCollectionFromHandleCopy(Blob8Three* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (CollectionBase)handle.Target;
    }
    /// <summary>
    /// Releases the collection handle and zeroes the slot; this must run once for each allocated
    /// handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeCollectionHandle(Blob8Three* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    internal static unsafe void DestroyDateTimeOffset(IDateTimeOffset* a) {}
    /// <summary>
    /// Casts the target to ValueType, so a target that is not a boxed struct or enum throws
    /// InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ValueType GetValueTypeFromHandle(Blob8Five* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (ValueType)handle.Target;
    }
    /// <summary>
    /// Frees the boxed-value handle and clears the slot to 0.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeValueTypeHandle(Blob8Five* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    /// <summary>
    /// Allocates 16 native bytes and passes them to yz. If yz throws, constructed is still false
    /// and the finally block frees the 16 bytes before the exception leaves, so a failed call leaks
    /// nothing.
    /// </summary>
    internal static unsafe IPowerShell* CreatePowerShell([MarshalAs(UnmanagedType.U1)] bool A_0) {
        PowerShellImpl* ptr = (PowerShellImpl*)@new(16UL);
        bool constructed = false;
        PowerShellImpl* result;
        try {
            if (ptr != null) {
                result = yz(ptr);
                constructed = true;
            }
            else {
                result = null;
                constructed = true;
            }
        }
        finally {
            if (!constructed) {
                // Runs only on the exceptional path; on success the block is handed back to the
                // caller as the result.
                delete(ptr, 16UL);
            }
        }
        return (IPowerShell*)result;
    }
    internal static int GetIPowerShellVersion() {
        return 15;
    }
    /// <summary>
    /// Copies the characters up to the first null char into a new managed string; a null pointer
    /// gives an empty string, and the native buffer is left as it is.
    /// </summary>
    internal static unsafe string ToSystemString(char* p_String) {
        return new string(p_String);
    }
    /// <summary>
    /// Takes the first 8 bytes of the object as the buffer pointer and frees it with the
    /// one-argument DeleteArray.
    /// </summary>
    internal static unsafe void ReleaseCharBuffer(msclr.interop.details.bj* a) {
        DeleteArray((void*)*(long*)a);
    }
    internal static unsafe void DestroyWideStringStorage(std.m* a) {}
    internal static unsafe void DestroyWideStringBuffer(std.o._Bxty* a) {}
    internal static unsafe ulong GetWideStringMaxSize(std.k* a) {
        return 9223372036854775806uL;
    }
    internal static unsafe char* AllocateWideChars(std.s* a, ulong _Count) {
        // Counts above long.MaxValue would overflow the doubling below, so they are passed to wl
        // first.
        if (_Count > long.MaxValue) {
            wl();
        }
        ulong num = _Count * 2;
        void* result;
        if (num == 0) {
            result = null;
        }
        else if (num >= 4096) {
            result = xa(num);
        }
        else {
            result = @new(num);
        }
        return (char*)result;
    }
    /// <summary>
    /// Calls the C runtime abort, which ends the process at once; no code after the call in any
    /// caller runs.
    /// </summary>
    internal static void AbortProcess() {
        abort();
    }
    /// <summary>
    /// Gets the PSObject behind the reader through aiu and looks the name up in its Properties. A
    /// missing PSObject gives false, and any member that is found gives true, even if its value is
    /// null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasProperty(NativePSPropertyReader* a, char* p_Name) {
        PSObject pSObject = aiu((BasePSPropertyReader*)a);
        if (pSObject == null) {
            return false;
        }
        return pSObject.Properties[ToSystemString(p_Name)] != null;
    }
    internal static unsafe void DestroyNarrowStringStorage(std.n* a) {}
    internal static unsafe void DestroyNarrowStringBuffer(std.p._Bxty* a) {}
    internal static unsafe void DestroyVariantStorage(boost.bn* a) {}
    internal static unsafe ulong GetNarrowStringMaxSize(std.j* a) {
        return long.MaxValue;
    }
    internal static unsafe sbyte* AllocateNarrowChars(std.q* a, ulong _Count) {
        void* result;
        if (_Count == 0) {
            result = null;
        }
        else if (_Count >= 4096) {
            result = xa(_Count);
        }
        else {
            result = @new(_Count);
        }
        return (sbyte*)result;
    }
    /// <summary>
    /// Dispatches on logical_which: alternatives 0 to 11 need no work and return at once, while 12
    /// to 19 and every other value end the process through FailVariantDestroy.
    /// </summary>
    internal static unsafe void DestroyVariantContent(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage, boost.mpl.bk __unnamed004, boost.bl.has_fallback_type_ no_backup_flag, boost.mpl.bo* __unnamed006, boost.detail.variant.bp* __unnamed007) {
        switch (logical_which) {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
                break;
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            default:
                FailVariantDestroy();
                break;
        }
    }
    /// <summary>
    /// Called by DestroyVariantContent for an index outside 0 to 11; the process ends through
    /// abort.
    /// </summary>
    internal static void FailVariantDestroy() {
        AbortProcess();
    }
    internal static unsafe void DestroyPowerShell(IPowerShell* a) {}
    /// <summary>
    /// Reads the handle from the blob and casts its target to PowerShell.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe PowerShell GetPowerShellFromHandle(Blob8Twelve* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PowerShell)handle.Target;
    }
    /// <summary>
    /// Returns the same PowerShell instance as GetPowerShellFromHandle, not a copy of it.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe PowerShell GetPowerShellFromHandleCopy(Blob8Twelve* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PowerShell)handle.Target;
    }
    /// <summary>
    /// Retargets the existing handle in place, so the value in the slot stays the same and anyone
    /// holding the blob sees the new PowerShell. AllocPowerShellHandle must have filled the slot
    /// first.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe Blob8Twelve* SetPowerShellHandleTarget(Blob8Twelve* a, PowerShell t) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Target = t;
        return a;
    }
    /// <summary>
    /// Releases the handle and zeroes the slot, after which a later Get or Set on this blob throws.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreePowerShellHandle(Blob8Twelve* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    /// <summary>
    /// Allocates a handle with a null target and stores its value in the first 8 bytes, overwriting
    /// what was there. The slot is then filled by SetPowerShellHandleTarget, read by the Get
    /// methods, and released once by FreePowerShellHandle.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe Blob8Twelve* AllocPowerShellHandle(Blob8Twelve* a) {
        // GCHandle.Alloc gives a Normal handle, so whatever target is set later stays alive until
        // the handle is freed.
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)a = handle.ToInt64();
        return a;
    }
    internal static unsafe void ReleaseOwnedStorage(std.bd* a) {
        aba((std.ar*)a);
    }
    internal static unsafe void DestroyPSObjectCollection(IPSObjectCollection* a) {}
    /// <summary>
    /// Moves ownership: copies the reader pointer from _Right into a and zeroes _Right, so
    /// afterwards only a points at the reader and _Right holds null.
    /// </summary>
    internal static unsafe std.cb* MoveNativeReaderToBase(std.cb* a, std.bz* _Right) {
        NativePSPropertyReader* reader = *(NativePSPropertyReader**)_Right;
        *(long*)_Right = 0L;
        *(NativePSPropertyReader**)a = reader;
        return a;
    }
    /// <summary>
    /// Same ownership move as MoveNativeReaderToBase, for a reflection reader.
    /// </summary>
    internal static unsafe std.cb* MoveReflectionReaderToBase(std.cb* a, std.ca* _Right) {
        ReflectionPSPropertyReader* reader = *(ReflectionPSPropertyReader**)_Right;
        *(long*)_Right = 0L;
        *(ReflectionPSPropertyReader**)a = reader;
        return a;
    }
    /// <summary>
    /// Casts the handle target to Collection&lt;PSObject&gt;.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Collection<PSObject> GetPSObjectCollectionFromHandle(Blob8Four* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (Collection<PSObject>)handle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe Collection<PSObject> GetPSObjectCollectionFromHandleCopy(Blob8Four* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (Collection<PSObject>)handle.Target;
    }
    /// <summary>
    /// Releases the PSObject collection handle and clears the slot to 0.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreePSObjectCollectionHandle(Blob8Four* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    internal static unsafe void DestroyPSObjectPropertyReader(IPSObjectPropertyReader* a) {}
    /// <summary>
    /// Same move between two slots of the same type; the pointer is read before _Right is zeroed,
    /// so moving a slot onto itself leaves it holding the reader.
    /// </summary>
    internal static unsafe std.bz* MoveNativeReader(std.bz* a, std.bz* _Right) {
        NativePSPropertyReader* reader = *(NativePSPropertyReader**)_Right;
        *(long*)_Right = 0L;
        *(NativePSPropertyReader**)a = reader;
        return a;
    }
    internal static unsafe std.ca* MoveReflectionReader(std.ca* a, std.ca* _Right) {
        ReflectionPSPropertyReader* reader = *(ReflectionPSPropertyReader**)_Right;
        *(long*)_Right = 0L;
        *(ReflectionPSPropertyReader**)a = reader;
        return a;
    }
    /// <summary>
    /// Frees the general object handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeObjectHandle(Blob8Thirteen* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    /// <summary>
    /// Creates an empty Normal handle in the slot; SetObjectHandleTarget or CopyObjectHandle
    /// supplies its target.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe Blob8Thirteen* AllocObjectHandle(Blob8Thirteen* a) {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)a = handle.ToInt64();
        return a;
    }
    internal static unsafe void DestroyPSStream(IPSStream* a) {}
    /// <summary>
    /// Each stream record kind below has the same set: a Get, a Get...Copy that returns the same
    /// instance, and a Free that releases the handle and zeroes the slot.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<WarningRecord> GetWarningRecordsFromHandle(Blob8Eleven* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<WarningRecord>)handle.Target;
    }
    /// <summary>
    /// Returns the very PSDataCollection that GetWarningRecordsFromHandle returns.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<WarningRecord> GetWarningRecordsFromHandleCopy(Blob8Eleven* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<WarningRecord>)handle.Target;
    }
    /// <summary>
    /// Releases the warning-record handle; the collection itself stays alive only as long as other
    /// references to it do.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeWarningRecordsHandle(Blob8Eleven* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<VerboseRecord> GetVerboseRecordsFromHandle(Blob8Ten* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<VerboseRecord>)handle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<VerboseRecord> GetVerboseRecordsFromHandleCopy(Blob8Ten* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<VerboseRecord>)handle.Target;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeVerboseRecordsHandle(Blob8Ten* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<ProgressRecord> GetProgressRecordsFromHandle(Blob8Nine* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<ProgressRecord>)handle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<ProgressRecord> GetProgressRecordsFromHandleCopy(Blob8Nine* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<ProgressRecord>)handle.Target;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeProgressRecordsHandle(Blob8Nine* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<InformationRecord> GetInformationRecordsFromHandle(Blob8Eight* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<InformationRecord>)handle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<InformationRecord> GetInformationRecordsFromHandleCopy(Blob8Eight* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<InformationRecord>)handle.Target;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeInformationRecordsHandle(Blob8Eight* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<ErrorRecord> GetErrorRecordsFromHandle(Blob8Seven* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<ErrorRecord>)handle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<ErrorRecord> GetErrorRecordsFromHandleCopy(Blob8Seven* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<ErrorRecord>)handle.Target;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeErrorRecordsHandle(Blob8Seven* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<DebugRecord> GetDebugRecordsFromHandle(Blob8Six* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<DebugRecord>)handle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe PSDataCollection<DebugRecord> GetDebugRecordsFromHandleCopy(Blob8Six* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (PSDataCollection<DebugRecord>)handle.Target;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDebugRecordsHandle(Blob8Six* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    /// <summary>
    /// Passes the same address to aey, once as std.dd and once as std.df.
    /// </summary>
    internal static unsafe void DestroyVector(std.cs* a) {
        aey((std.dd*)a, (std.df*)a);
    }
    /// <summary>
    /// Releases the helper handle and clears the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHelperHandle(Blob8One* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    /// <summary>
    /// Allocates an empty handle for a Helper; SetHelperHandleTarget must run before
    /// GetHelperFromHandle returns anything but null.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe Blob8One* AllocHelperHandle(Blob8One* a) {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)a = handle.ToInt64();
        return a;
    }
    /// <summary>
    /// Casts the handle target to Helper.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Helper GetHelperFromHandle(Blob8One* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (Helper)handle.Target;
    }
    /// <summary>
    /// Retargets the helper handle in place and returns the same blob so calls can be chained.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe Blob8One* SetHelperHandleTarget(Blob8One* a, Helper t) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Target = t;
        return a;
    }
    internal static unsafe void ReleaseVectorStorage(std.dh* a) {
        afo((std.di*)a);
    }
    /// <summary>
    /// Overwrites the first 8 bytes of the vector with the value afn returns for it.
    /// </summary>
    internal static unsafe void ResetVectorPointer(std.cs* a) {
        *(long*)a = (long)afn((std.df*)a);
    }
    internal static unsafe void ReleaseOtherVectorStorage(std.dj* a) {
        afo((std.di*)a);
    }
    internal static unsafe ulong GetVectorMaxSize(std.cs* a) {
        return 461168601842738790uL;
    }
    internal static unsafe std.dc* AllocateVectorElements(std.df* a, ulong _Count) {
        if (_Count > 461168601842738790) {
            wl();
        }
        ulong num = _Count * 40;
        void* result;
        if (num == 0) {
            result = null;
        }
        else if (num >= 4096) {
            result = xa(num);
        }
        else {
            result = @new(num);
        }
        return (std.dc*)result;
    }
    internal static unsafe void DestroyException(std.exception* A_0) {}
    /// <summary>
    /// A null instance is ignored; otherwise age runs on the instance before its 16 bytes are
    /// freed, so the instance must not be touched after this call.
    /// </summary>
    internal static unsafe void ReleaseVariant(PSVariant* p_Instance) {
        if (p_Instance != null) {
            age(p_Instance);
            delete(p_Instance, 16UL);
        }
    }
    /// <summary>
    /// Returns storage itself, read as this type, only when logical_which is 1. The other
    /// alternatives from 0 to 11 give null, telling the caller the variant holds another type, and
    /// 12 to 19 or any other value abort the process.
    /// </summary>
    internal static unsafe IDateTimeOffset** GetDateTimeOffsetFromVariant(int internal_which, int logical_which, boost.detail.variant.dy* visitor, void* storage, boost.mpl.bk __unnamed004, boost.bl.has_fallback_type_ no_backup_flag, boost.mpl.bo* __unnamed006, boost.detail.variant.bp* __unnamed007) {
        switch (logical_which) {
            case 0:
                return null;
            case 1:
                return (IDateTimeOffset**)storage;
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
                return null;
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            default:
                // The process ends inside this call, so the return after the switch only completes
                // the method.
                FailDateTimeOffsetVisit();
                break;
        }
        return null;
    }
    /// <summary>
    /// Same visitor shape as GetDateTimeOffsetFromVariant; here alternative 5 returns the storage,
    /// and 0 to 4 and 6 to 11 give null.
    /// </summary>
    internal static unsafe StringCollection* GetStringCollectionFromVariant(int internal_which, int logical_which, boost.detail.variant.dz* visitor, void* storage, boost.mpl.bk __unnamed004, boost.bl.has_fallback_type_ no_backup_flag, boost.mpl.bo* __unnamed006, boost.detail.variant.bp* __unnamed007) {
        switch (logical_which) {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                return null;
            case 5:
                return (StringCollection*)storage;
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
                return null;
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            default:
                FailStringCollectionVisit();
                break;
        }
        return null;
    }
    /// <summary>
    /// Alternative 6 returns the storage; the rest of 0 to 11 give null, and 12 or more aborts.
    /// </summary>
    internal static unsafe DateTimeCollection* GetDateTimeCollectionFromVariant(int internal_which, int logical_which, boost.detail.variant.ea* visitor, void* storage, boost.mpl.bk __unnamed004, boost.bl.has_fallback_type_ no_backup_flag, boost.mpl.bo* __unnamed006, boost.detail.variant.bp* __unnamed007) {
        switch (logical_which) {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                return null;
            case 6:
                return (DateTimeCollection*)storage;
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
                return null;
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            default:
                FailDateTimeCollectionVisit();
                break;
        }
        return null;
    }
    /// <summary>
    /// Alternative 7 returns the storage; the rest of 0 to 11 give null, and 12 or more aborts.
    /// </summary>
    internal static unsafe BoolCollection* GetBoolCollectionFromVariant(int internal_which, int logical_which, boost.detail.variant.eb* visitor, void* storage, boost.mpl.bk __unnamed004, boost.bl.has_fallback_type_ no_backup_flag, boost.mpl.bo* __unnamed006, boost.detail.variant.bp* __unnamed007) {
        switch (logical_which) {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
                return null;
            case 7:
                return (BoolCollection*)storage;
            case 8:
            case 9:
            case 10:
            case 11:
                return null;
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            default:
                FailBoolCollectionVisit();
                break;
        }
        return null;
    }
    /// <summary>
    /// Alternative 10 returns the storage; the rest of 0 to 11 give null, and 12 or more aborts.
    /// </summary>
    internal static unsafe BoolArray* GetBoolArrayFromVariant(int internal_which, int logical_which, boost.detail.variant.ec* visitor, void* storage, boost.mpl.bk __unnamed004, boost.bl.has_fallback_type_ no_backup_flag, boost.mpl.bo* __unnamed006, boost.detail.variant.bp* __unnamed007) {
        switch (logical_which) {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                return null;
            case 10:
                return (BoolArray*)storage;
            case 11:
                return null;
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            default:
                FailBoolArrayVisit();
                break;
        }
        return null;
    }
    /// <summary>
    /// Alternative 11 returns the storage; 0 to 10 give null, and 12 or more aborts.
    /// </summary>
    internal static unsafe StringArray* GetStringArrayFromVariant(int internal_which, int logical_which, boost.detail.variant.ed* visitor, void* storage, boost.mpl.bk __unnamed004, boost.bl.has_fallback_type_ no_backup_flag, boost.mpl.bo* __unnamed006, boost.detail.variant.bp* __unnamed007) {
        switch (logical_which) {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                return null;
            case 11:
                return (StringArray*)storage;
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            default:
                FailStringArrayVisit();
                break;
        }
        return null;
    }
    /// <summary>
    /// Ends the process; the null return only completes the signature, and the same holds for the
    /// five Fail methods below.
    /// </summary>
    internal static unsafe IDateTimeOffset** FailDateTimeOffsetVisit() {
        AbortProcess();
        return null;
    }
    internal static unsafe StringCollection* FailStringCollectionVisit() {
        AbortProcess();
        return null;
    }
    internal static unsafe DateTimeCollection* FailDateTimeCollectionVisit() {
        AbortProcess();
        return null;
    }
    internal static unsafe BoolCollection* FailBoolCollectionVisit() {
        AbortProcess();
        return null;
    }
    internal static unsafe BoolArray* FailBoolArrayVisit() {
        AbortProcess();
        return null;
    }
    internal static unsafe StringArray* FailStringArrayVisit() {
        AbortProcess();
        return null;
    }
    internal static unsafe IDateTimeOffset* ReflectionReaderGetDateTimeOffset(ReflectionPSPropertyReader* a, char* p_Name) {
        return null;
    }
    internal static unsafe char* ReflectionReaderGetString(ReflectionPSPropertyReader* a, char* p_Name) {
        return null;
    }
    internal static unsafe long ReflectionReaderGetInt64(ReflectionPSPropertyReader* a, char* p_Name) {
        return 0L;
    }
    internal static unsafe ICollectionProperty* ReflectionReaderGetCollection(ReflectionPSPropertyReader* a, char* p_Name) {
        return null;
    }
    internal static unsafe IArrayProperty* ReflectionReaderGetFirstArray(ReflectionPSPropertyReader* a, char* p_Name) {
        return null;
    }
    internal static unsafe IArrayProperty* ReflectionReaderGetSecondArray(ReflectionPSPropertyReader* a, char* p_Name) {
        return null;
    }
    /// <summary>
    /// Returns the target without any cast, so any object, or null, comes back.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe object GetObjectFromHandle(Blob8Thirteen* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return handle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe object GetObjectFromHandleCopy(Blob8Thirteen* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return handle.Target;
    }
    /// <summary>
    /// Retargets the general handle in place; the slot must already hold a handle from
    /// AllocObjectHandle or CopyObjectHandle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe Blob8Thirteen* SetObjectHandleTarget(Blob8Thirteen* a, object t) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Target = t;
        return a;
    }
    /// <summary>
    /// Gives a its own new handle to the object that r targets instead of copying r's handle value,
    /// so a and r are freed separately and each must be freed once. a is expected to be an unfilled
    /// slot, because its previous value is overwritten.
    /// </summary>
    [SpecialName]
    internal static unsafe Blob8Thirteen* CopyObjectHandle(Blob8Thirteen* a, Blob8Thirteen* r) {
        GCHandle source = (GCHandle)new IntPtr(*(long*)r);
        // The new handle is Normal, so the target stays reachable while either handle remains
        // unfreed.
        IntPtr handle = (IntPtr)GCHandle.Alloc(source.Target);
        *(long*)a = handle.ToInt64();
        return a;
    }
    /// <summary>
    /// Classifies a value in a fixed order: null first, then three array types recognised by type
    /// name, then exact runtime types, then collections whose type name is
    /// ADPropertyValueCollection; anything else is eUnknown.
    /// </summary>
    internal static BasePSPropertyReader.DataType GetDataType(object p_Obj) {
        if (null == p_Obj) {
            return BasePSPropertyReader.DataType.eNull;
        }
        // Arrays other than String[], Boolean[] and Byte[] continue past this block, and because
        // no later test matches an array type they end as eUnknown; an Int32[], for example, gives
        // eUnknown.
        if (p_Obj.GetType().IsArray) {
            if (p_Obj.GetType().Name == "String[]") {
                return BasePSPropertyReader.DataType.eStringArr;
            }
            if (p_Obj.GetType().Name == "Boolean[]") {
                return BasePSPropertyReader.DataType.eBoolArr;
            }
            if (p_Obj.GetType().Name == "Byte[]") {
                return BasePSPropertyReader.DataType.eByteArr;
            }
        }
        // The tests compare exact types, so a boxed short or uint gives eUnknown rather than
        // eInt32, and an int gives eInt32 rather than eInt64.
        if (p_Obj.GetType() == typeof(bool)) {
            return BasePSPropertyReader.DataType.eBool;
        }
        if (p_Obj.GetType() == typeof(int)) {
            return BasePSPropertyReader.DataType.eInt32;
        }
        if (p_Obj.GetType() == typeof(long)) {
            return BasePSPropertyReader.DataType.eInt64;
        }
        if (p_Obj.GetType() == typeof(string)) {
            return BasePSPropertyReader.DataType.eString;
        }
        if (p_Obj.GetType() == typeof(DateTime)) {
            return BasePSPropertyReader.DataType.eDateTime;
        }
        if (p_Obj.GetType() == typeof(DateTimeOffset)) {
            return BasePSPropertyReader.DataType.eDateTimeOffset;
        }
        // The collection check looks only at the type's Name and then casts to CollectionBase, so
        // a type with that name that does not derive from CollectionBase throws
        // InvalidCastException.
        if (p_Obj.GetType().Name == "ADPropertyValueCollection") {
            CollectionBase collectionBase = (CollectionBase)p_Obj;
            if (null != collectionBase) {
                IEnumerator enumerator = collectionBase.GetEnumerator();
                // Only the first element decides the kind: a first string gives eStringColl even
                // if later items differ, and a first element of any other type ends as eUnknown.
                if (enumerator.MoveNext()) {
                    if (enumerator.Current.GetType() == typeof(string)) {
                        return BasePSPropertyReader.DataType.eStringColl;
                    }
                    if (enumerator.Current.GetType() == typeof(DateTime)) {
                        return BasePSPropertyReader.DataType.eDateTimeColl;
                    }
                    if (enumerator.Current.GetType() == typeof(bool)) {
                        return BasePSPropertyReader.DataType.eBoolColl;
                    }
                }
                else {
                    // An empty collection is reported as eStringColl, since there is no element to
                    // inspect.
                    return BasePSPropertyReader.DataType.eStringColl;
                }
            }
        }
        return BasePSPropertyReader.DataType.eUnknown;
    }
    /// <summary>
    /// Keeps both the original failure and the one raised while handling it, so both can be seen in
    /// the thrown exception.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException) {
        throw new d.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }
    internal static void ThrowModuleLoadException(string errorMessage) {
        throw new d.ModuleLoadException(errorMessage);
    }
    /// <summary>
    /// Keeps innerException as the cause; InitializeLanguageSupport passes the message currently
    /// stored in its handle.
    /// </summary>
    internal static void ThrowModuleLoadExceptionWithInner(string errorMessage, Exception innerException) {
        throw new d.ModuleLoadException(errorMessage, innerException);
    }
    internal static void RegisterUninitializeHandler(EventHandler handler) {
        d.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }
    /// <summary>
    /// Returns false when __scrt_native_dllmain_reason is 0 or 1, and true for every other value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code() {
        switch (__scrt_native_dllmain_reason) {
            case 0u:
            case 1u:
                return false;
        }
        return true;
    }
    /// <summary>
    /// Returns 0 whatever the cookie is.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCallback(void* cookie) {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }
    /// <summary>
    /// True in two cases: ajf() holds while tu is false, or ajg() holds while ua is false and the
    /// native startup state is still uninitialized.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeInitializationNeeded() {
        return (ajf() && !tu) || (ajg() && !ua && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDefaultDomainInitialized() {
        return ts;
    }
    /// <summary>
    /// Each reset returns one module-level field to its starting value and touches nothing else, so
    /// a full reset needs every one of them.
    /// </summary>
    internal static void ResetActiveDomainCount() {
        ActiveDomainCount = 0;
    }
    internal static void ResetShutdownStarted() {
        ShutdownStarted = 0;
    }
    internal static void ResetIsInitialized() {
        IsInitialized = false;
    }
    internal static void ResetProgressThird() {
        ProgressThird = d.Progress.NotStarted;
    }
    internal static void ResetProgressFirst() {
        ProgressFirst = d.Progress.NotStarted;
    }
    internal static void ResetProgressFourth() {
        ProgressFourth = d.Progress.NotStarted;
    }
    internal static void ResetProgressSecond() {
        ProgressSecond = d.Progress.NotStarted;
    }
    /// <summary>
    /// Stores the stage message in the handle before calling ajj, so if ajj throws, a message read
    /// back from this LanguageSupport afterwards names this stage.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(d.LanguageSupport* a) {
        SetErrorMessageTarget((Blob8Fourteen*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        ajj();
    }
    /// <summary>
    /// Records its message first and then registers OnAppDomainUnload, so a failure during
    /// registration is reported with the unload-events message.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(d.LanguageSupport* a) {
        SetErrorMessageTarget((Blob8Fourteen*)a, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUninitializeHandler(new EventHandler(OnAppDomainUnload));
    }
    [SecurityCritical]
    internal static void RunAppExitCallback() {
        _app_exit_callback();
    }
    /// <summary>
    /// Runs _exit_callback and clears tu. When tx is set it also runs the C runtime _cexit, puts
    /// the native startup state back to uninitialized and clears tx. ua is cleared last. After
    /// this, the startup state and ua allow IsNativeInitializationNeeded to report true again.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int RunExitCallbacks(void* cookie) {
        _exit_callback();
        tu = false;
        if (tx) {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            tx = false;
        }
        ua = false;
        return 0;
    }
    /// <summary>
    /// Acts only while ActiveDomainCount is non-zero, and Interlocked.Exchange lets exactly one
    /// caller move ShutdownStarted from 0 to 1, so repeated unload events do the work once. With tv
    /// at 1, for example, the decrement gives 0, the exit callbacks run, and then aka runs.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void OnAppDomainUnload(object sender, EventArgs e) {
        // The decrement result is captured before the callbacks run, so aka depends on the count
        // at that moment and not on anything the callbacks change.
        if (ActiveDomainCount != 0 && Interlocked.Exchange(ref ShutdownStarted, 1) == 0) {
            bool lastReference = Interlocked.Decrement(ref tv) == 0;
            RunAppExitCallback();
            if (lastReference) {
                aka();
            }
        }
    }
    /// <summary>
    /// Gives back the tv reference taken in InitializeLanguageSupport, in the same order as
    /// OnAppDomainUnload. Any failure here is rethrown as a nested module load exception that keeps
    /// innerException alongside the new error.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void ReleaseDomainReference(d.LanguageSupport* a, Exception innerException) {
        try {
            bool lastReference = Interlocked.Decrement(ref tv) == 0;
            RunAppExitCallback();
            if (lastReference) {
                aka();
            }
        }
        catch (Exception nestedException) {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }
    /// <summary>
    /// Only allocates the error-message handle in the first 8 bytes of the LanguageSupport;
    /// SetErrorMessageTarget needs this slot filled before any stage message can be stored.
    /// </summary>
    [SecurityCritical]
    internal static unsafe d.LanguageSupport* AddDomainReference(d.LanguageSupport* a) {
        AllocErrorMessageHandle((Blob8Fourteen*)a);
        return a;
    }
    /// <summary>
    /// Frees that handle and zeroes the slot; after this, GetErrorMessageFromHandle on the same
    /// object throws.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void FreeLanguageSupportHandle(d.LanguageSupport* a) {
        FreeErrorMessageHandle((Blob8Fourteen*)a);
    }
    /// <summary>
    /// Stores the generic load message, takes a reference in tv, then calls ajx. If anything
    /// throws, the reference is given back only if it was taken, and a ModuleLoadException is
    /// raised with whatever message the handle holds then, which a later stage may have replaced
    /// with a more specific one.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void InitializeLanguageSupport(d.LanguageSupport* a) {
        bool referenceTaken = false;
        // Prepares the constrained region in advance, so the catch blocks can still run their
        // cleanup when resources are short.
        RuntimeHelpers.PrepareConstrainedRegions();
        try {
            SetErrorMessageTarget((Blob8Fourteen*)a, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment is placed in a finally block of a constrained region so a thread abort
            // cannot land between the increment and setting referenceTaken, which then tells the
            // catch blocks whether a reference must be released.
            try {
            }
            finally {
                Interlocked.Increment(ref tv);
                referenceTaken = true;
            }
            ajx(a);
        }
        catch (Exception innerException) {
            // ReleaseDomainReference throws its own nested exception if the release fails, and the
            // throw below is then not reached.
            if (referenceTaken) {
                ReleaseDomainReference(a, innerException);
            }
            // The message is read at the time of the throw, so it names the last stage that stored
            // one before the failure.
            ThrowModuleLoadExceptionWithInner(GetErrorMessageFromHandle((Blob8Fourteen*)a), innerException);
        }
        catch {
            if (referenceTaken) {
                ReleaseDomainReference(a, null);
            }
            ThrowModuleLoadExceptionWithInner(GetErrorMessageFromHandle((Blob8Fourteen*)a), null);
        }
    }
    /// <summary>
    /// Casts the handle target to string; a slot that has not been set yet gives null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetErrorMessageFromHandle(Blob8Fourteen* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        return (string)handle.Target;
    }
    /// <summary>
    /// Replaces the message in place; each initialization stage calls this to describe itself
    /// before doing its work.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe Blob8Fourteen* SetErrorMessageTarget(Blob8Fourteen* a, string t) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Target = t;
        return a;
    }
    /// <summary>
    /// Releases the error-message handle and clears the slot to 0.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeErrorMessageHandle(Blob8Fourteen* a) {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
        handle.Free();
        *(long*)a = 0L;
    }
    /// <summary>
    /// Allocates an empty Normal handle for the message and stores its value in the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe Blob8Fourteen* AllocErrorMessageHandle(Blob8Fourteen* a) {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)a = handle.ToInt64();
        return a;
    }
    /// <summary>
    /// Rebuilds a GCHandle from StateHandle and returns it boxed as ValueType, or null when
    /// StateHandle is null; the caller gets the handle itself, not its target.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetStateValue() {
        if (StateHandle != null) {
            return GCHandle.FromIntPtr((IntPtr)StateHandle);
        }
        return null;
    }
    /// <summary>
    /// Clears StateHandle before handing the value to akm, so from then on GetStateValue returns
    /// null unless StateHandle is set again.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void SetStateValue(object value) {
        StateHandle = null;
        akm(value);
    }
    /// <summary>
    /// Tests the result of akn() for null; StateHandle is not consulted.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasStateValue() {
        return akn() != null;
    }
    /// <summary>
    /// When no state object exists, creates a new object and restarts RefCount at 0 before
    /// counting, so the first call leaves RefCount at 1. Two calls give 2, and two
    /// DecrementStateRef calls then bring it back to 0 and call ako.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void IncrementStateRef() {
        if (!HasStateValue()) {
            SetStateValue(new object());
            RefCount = 0;
        }
        RefCount++;
    }
    /// <summary>
    /// Calls ako only when the count lands exactly on 0; a count already at 0 goes to -1 without
    /// calling ako.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void DecrementStateRef() {
        RefCount--;
        if (RefCount == 0) {
            ako();
        }
    }
    /// <summary>
    /// Locks on the object that akn returns; Monitor.Enter throws ArgumentNullException for null,
    /// and TryEnterStateLock checks HasStateValue first so it can return false instead.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterStateLock() {
        Monitor.Enter(akn());
    }
    /// <summary>
    /// Must run on the thread that entered, with the same object from akn, or Monitor.Exit throws
    /// SynchronizationLockException.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitStateLock() {
        Monitor.Exit(akn());
    }
    /// <summary>
    /// Returns true only when it actually took the lock, so the exit calls belong only after a true
    /// result.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterStateLock() {
        bool result = false;
        if (HasStateValue()) {
            EnterStateLock();
            result = true;
        }
        return result;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitStateLock() {
        bool result = false;
        if (HasStateValue()) {
            ExitStateLock();
            result = true;
        }
        return result;
    }
    /// <summary>
    /// Each call adds a reference that ReleaseStateInitialization must balance, and the result
    /// tells whether a state object is now present.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureStateInitialized() {
        IncrementStateRef();
        return HasStateValue();
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseStateInitialization() {
        DecrementStateRef();
    }
    /// <summary>
    /// Only when the state object is present, allocates 256 bytes of unmanaged memory, stores its
    /// EncodePointer form in both um and uq, sets un to 32 and returns 1. Otherwise it returns 0
    /// and leaves those fields unchanged. The reference from EnsureStateInitialized is kept in both
    /// cases.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m() {
        int result = 0;
        if (EnsureStateInitialized()) {
            // AllocHGlobal throws OutOfMemoryException on failure, so this never encodes a null
            // block.
            um = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
            uq = um;
            un = 32uL;
            result = 1;
        }
        return result;
    }
    /// <summary>
    /// Same setup for the app-domain list, writing the same encoded pointer to begin and end and 32
    /// to the size, but it returns 1 even when the state object is absent and nothing was
    /// allocated.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain() {
        if (EnsureStateInitialized()) {
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32uL;
        }
        return 1;
    }
    /// <summary>
    /// Uses the module that declares d.ThisModule, so tokens resolved against this handle must come
    /// from that same module.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle() {
        return typeof(d.ThisModule).Module.ModuleHandle;
    }
    /// <summary>
    /// Treats the incoming pointer value as a metadata method token: it is narrowed to int,
    /// resolved against this module, and the method's native entry point is returned as a function
    /// pointer. A value that is not a valid method token in this module makes ResolveMethodHandle
    /// throw.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken) {
        RuntimeMethodHandle runtimeMethodHandle = GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken);
        IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
