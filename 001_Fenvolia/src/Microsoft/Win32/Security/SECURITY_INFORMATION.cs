namespace Microsoft.Win32.Security
{
    using System;
    /// <summary>
    /// Which parts of a security descriptor a call reads or writes.
    /// </summary>
    [Flags]
    public enum SECURITY_INFORMATION : uint
    {
        OWNER_SECURITY_INFORMATION = 0x00000001,
        GROUP_SECURITY_INFORMATION = 0x00000002,
        DACL_SECURITY_INFORMATION = 0x00000004,
        SACL_SECURITY_INFORMATION = 0x00000008,
    }
}
