// Plays the library's native caller: makes a PowerShell through the bridge, runs a script on it,
// reads each result object's properties through a native reader and the warning and error streams
// through their handles, then frees what it made.
using System;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Runtime.InteropServices;
using msclr.interop;

internal static class Program
{
    private static unsafe int Main(string[] args)
    {
        // Both the script and the property name are required; with fewer than two arguments the
        // usage text is printed and the exit code is 2, before any native object is made.
        if (args.Length < 2)
        {
            Console.WriteLine("usage: dotnet run --project example -- \"<PowerShell script>\" <PropertyName>");
            return 2;
        }
        IPowerShell* bridge = Module1.CreatePowerShell(false);
        // The PowerShell handle sits 8 bytes into the 16-byte bridge. It lives inside the bridge's
        // own memory, so it must be freed before the bridge is deleted.
        Blob8Twelve* shellHandle = (Blob8Twelve*)((byte*)bridge + 8);
        PowerShell shell = Module1.GetPowerShellFromHandle(shellHandle);
        Console.WriteLine($"IPowerShell version: {Module1.GetIPowerShellVersion()}");

        // The context owns the marshaled property name, so the name pointer is valid only inside
        // this block, and every HasProperty call happens within it.
        using (marshal_context context = new marshal_context())
        {
            char* name;
            context._clean_up_list.AddLast(new MarshaledString(&name, args[1]));
            Collection<PSObject> results = shell.AddScript(args[0]).Invoke();
            foreach (PSObject result in results)
            {
                // Each result gets its own 16-byte reader whose offset-8 slot is made a handle and
                // then pointed at that result.
                NativePSPropertyReader* reader = (NativePSPropertyReader*)Module1.@new(16UL);
                Blob8Thirteen* objectHandle = Module1.AllocObjectHandle((Blob8Thirteen*)((byte*)reader + 8));
                Module1.SetObjectHandleTarget(objectHandle, result);
                Console.WriteLine($"object has {args[1]}: {Module1.HasProperty(reader, name)}");
                foreach (PSPropertyInfo property in result.Properties)
                {
                    Console.WriteLine($"  {property.Name}: {Module1.GetDataType(property.Value)}");
                }
                // The handle is freed before the reader's memory is deleted, with the same 16
                // bytes it was made with.
                Module1.FreeObjectHandle(objectHandle);
                Module1.delete(reader, 16UL);
            }
        }

        // These handles are filled directly with GCHandle values, matching the single 64-bit slot
        // of these structs, and each is freed once its stream has been read.
        Blob8Eleven warnings;
        Blob8Seven errors;
        *(IntPtr*)&warnings = GCHandle.ToIntPtr(GCHandle.Alloc(shell.Streams.Warning));
        *(IntPtr*)&errors = GCHandle.ToIntPtr(GCHandle.Alloc(shell.Streams.Error));
        foreach (WarningRecord warning in Module1.GetWarningRecordsFromHandle(&warnings))
        {
            Console.WriteLine($"warning: {warning.Message}");
        }
        foreach (ErrorRecord error in Module1.GetErrorRecordsFromHandle(&errors))
        {
            Console.WriteLine($"error: {error}");
        }
        Module1.FreeWarningRecordsHandle(&warnings);
        Module1.FreeErrorRecordsHandle(&errors);

        // The order matters: dispose the shell, free its handle, then delete the bridge that holds
        // the handle.
        shell.Dispose();
        Module1.FreePowerShellHandle(shellHandle);
        Module1.delete(bridge, 16UL);
        return 0;
    }
}
