/*
 * Checks the module's start and shutdown state, which the module initializer has set up before any
 * test runs, and the lookup of a method pointer by metadata token. The unload test plants one
 * entry in the app-domain exit list, then unloads twice to show that the list runs once and is
 * then freed.
 */
using System;
using System.Reflection;
using Xunit;

public unsafe class ModuleTests
{
    private static int exitsRun;

    private static void CountExit()
    {
        exitsRun++;
    }

    [Fact]
    public void LoadStartsTheModuleAndUnloadTearsItDownOnce()
    {
        Assert.True(Module1.IsDefaultDomainInitialized());
        Assert.True(Module1.IsInitialized);
        Assert.Equal(1, Module1.ActiveDomainCount);
        // Both exit lists start with 32 slots.
        Assert.Equal(32UL, Module1.un);
        Assert.Equal(32UL, Module1.__exit_list_size_app_domain);
        Assert.True(Module1.HasStateValue());

        // One entry in the app-domain exit list, encoded as the list keeps its entries.
        delegate*<void>* end = (delegate*<void>*)Module1.DecodePointer(Module1.__onexitend_app_domain);
        *end = (delegate*<void>)Module1.EncodePointer((delegate*<void>)&CountExit);
        // The entry and the end pointer are stored encoded, because RunExitList decodes both
        // before it calls anything.
        Module1.__onexitend_app_domain = (delegate*<void>*)Module1.EncodePointer(end + 1);

        Module1.OnAppDomainUnload(null, EventArgs.Empty);
        // The second unload finds the lists already null and runs nothing, so exitsRun stays at 1.
        Module1.OnAppDomainUnload(null, EventArgs.Empty);

        Assert.Equal(1, exitsRun);
        Assert.True(Module1.__onexitbegin_app_domain == null && Module1.um == null);
        Assert.Equal(0UL, Module1.un);
        Assert.Equal(0UL, Module1.__exit_list_size_app_domain);
        Assert.False(Module1.HasStateValue());
    }

    [Fact]
    public void ResolveMethodPointerCallsTheMethodOfTheToken()
    {
        int token = typeof(Module1).GetMethod(nameof(Module1.GetIPowerShellVersion), BindingFlags.Static | BindingFlags.NonPublic).MetadataToken;

        delegate*<int> method = (delegate*<int>)Module1.ResolveMethodPointer((delegate*<void*>)(nint)token);

        Assert.Equal(15, method());
    }
}
