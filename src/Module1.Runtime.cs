using System;
using System.Management.Automation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1 {
    [FixedAddressValueType]
    internal static bool tu;
    [FixedAddressValueType]
    internal static bool ua;
    [FixedAddressValueType]
    internal static bool tx;
    [FixedAddressValueType]
    internal static bool ts;
    [FixedAddressValueType]
    internal static int tv;
    // The process exit list as _initatexit_m fills it: encoded begin and end, and its size in slots.
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* um;
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* uq;
    [FixedAddressValueType]
    internal static ulong un;
    // No native DllMain call is under way, so managed code is safe to run.
    [FixedAddressValueType]
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
    [FixedAddressValueType]
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    /// <summary>
    /// The module's constructor: loading the assembly starts the language support, and the
    /// failure text's handle is freed whether the start succeeds or not.
    /// </summary>
    [ModuleInitializer]
    internal static unsafe void InitializeModule() {
        d.LanguageSupport languageSupport;
        AddDomainReference(&languageSupport);
        try {
            InitializeLanguageSupport(&languageSupport);
        }
        finally {
            FreeLanguageSupportHandle(&languageSupport);
        }
    }
    internal static unsafe void ajx(d.LanguageSupport* a) {
        _initatexit_m();
        _initatexit_app_domain();
        InitializeDefaultAppDomain(a);
        InitializeUninitializer(a);
        ActiveDomainCount = 1;
        IsInitialized = true;
    }
    internal static void ajj() {
        ts = true;
    }
    internal static unsafe void aka() {
        RunExitCallbacks(null);
    }
    // This assembly holds no native initializers, so none waits to run.
    internal static bool ajf() {
        return false;
    }
    internal static bool ajg() {
        return false;
    }
    internal static unsafe void _app_exit_callback() {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
    }
    internal static unsafe void _exit_callback() {
        RunExitList(ref um, ref uq, ref un);
    }
    /// <summary>
    /// Calls each entry of an exit list, last first, then frees the list and gives back the state
    /// reference that made it. A list that was never made is left alone.
    /// </summary>
    private static unsafe void RunExitList(ref delegate*<void>* begin, ref delegate*<void>* end, ref ulong size) {
        if (begin == null) {
            return;
        }
        delegate*<void>* first = (delegate*<void>*)DecodePointer(begin);
        for (delegate*<void>* entry = (delegate*<void>*)DecodePointer(end); --entry >= first;) {
            ((delegate*<void>)DecodePointer(*entry))();
        }
        Marshal.FreeHGlobal((IntPtr)first);
        begin = null;
        end = null;
        size = 0;
        ReleaseStateInitialization();
    }
    internal static unsafe void akm(object value) {
        StateHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }
    internal static unsafe object akn() {
        return StateHandle == null ? null : GCHandle.FromIntPtr((IntPtr)StateHandle).Target;
    }
    internal static unsafe void ako() {
        GCHandle.FromIntPtr((IntPtr)StateHandle).Free();
        StateHandle = null;
    }
    internal static unsafe PowerShellImpl* yz(PowerShellImpl* a) {
        Blob8Twelve* handle = AllocPowerShellHandle((Blob8Twelve*)((byte*)a + 8));
        SetPowerShellHandleTarget(handle, PowerShell.Create());
        return a;
    }
    internal static unsafe PSObject aiu(BasePSPropertyReader* a) {
        Blob8Thirteen* handle = (Blob8Thirteen*)((byte*)a + 8);
        return *(long*)handle == 0L ? null : (PSObject)GetObjectFromHandle(handle);
    }
    internal static unsafe void age(PSVariant* a) {
        boost.detail.variant.destroyer visitor;
        DestroyVariantContent(*(int*)a, *(int*)a, &visitor, (byte*)a + 8, default, default, null, null);
    }
    internal static unsafe void ala(void* p) {
        DeleteArray(p);
    }
    /// <summary>
    /// Large blocks are aligned to 32 bytes, as the native allocator aligns them.
    /// </summary>
    internal static unsafe void* xa(ulong size) {
        return NativeMemory.AlignedAlloc((nuint)size, 32);
    }
    internal static void wl() {
        throw new OutOfMemoryException();
    }
    internal static unsafe void afo(std.di* a) {
        if (*(void**)a != null) {
            NativeMemory.Free(*(void**)a);
            *(void**)a = null;
        }
    }
    internal static unsafe void aba(std.ar* a) {
        afo((std.di*)a);
    }
    internal static unsafe void aey(std.dd* a, std.df* al) {
        afo((std.di*)a);
        ((void**)a)[1] = null;
        ((void**)a)[2] = null;
    }
    internal static unsafe std.dc* afn(std.df* a) {
        return null;
    }
}
