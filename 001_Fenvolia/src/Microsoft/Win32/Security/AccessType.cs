/*
 * Bit flags for file and directory access rights, combined with | into one uint mask.
 */
namespace Microsoft.Win32.Security
{
    using System;
    /// <summary>
    /// File and directory access rights (the Win32 FILE_* and standard rights values).
    /// </summary>
    [Flags]
    public enum AccessType : uint
    {
        ReadData = 0x0001,
        /// <summary>
        /// Pairs share a bit because they are the file and directory meanings of one right, so
        /// Enum.ToString shows only one name for that bit.
        /// </summary>
        ListDirectory = 0x0001,
        WriteData = 0x0002,
        AddFile = 0x0002,
        AppendData = 0x0004,
        AddSubdirectory = 0x0004,
        ReadExtendedAttributes = 0x0008,
        WriteExtendedAttributes = 0x0010,
        Execute = 0x0020,
        Traverse = 0x0020,
        DeleteChild = 0x0040,
        ReadAttributes = 0x0080,
        WriteAttributes = 0x0100,
        Delete = 0x00010000,
        ReadControl = 0x00020000,
        WriteDac = 0x00040000,
        WriteOwner = 0x00080000,
        Synchronize = 0x00100000,
    }
}
