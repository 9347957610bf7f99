namespace Microsoft.Win32.Security
{
    using System;
    /// <summary>
    /// Rights asked for when opening a process (the Win32 PROCESS_* values).
    /// </summary>
    [Flags]
    public enum ProcessAccessType : uint
    {
        PROCESS_TERMINATE = 0x0001,
        PROCESS_VM_READ = 0x0010,
        PROCESS_QUERY_INFORMATION = 0x0400,
        SYNCHRONIZE = 0x00100000,
    }
}
