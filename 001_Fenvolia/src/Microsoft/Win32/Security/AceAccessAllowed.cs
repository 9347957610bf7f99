namespace Microsoft.Win32.Security
{
    using System;
    using System.Security.AccessControl;
    /// <summary>
    /// An access-allowed entry: the rights granted to one security identifier. Added to a
    /// directory's list, it is inherited by the files and folders below.
    /// </summary>
    public class AceAccessAllowed
    {
        private readonly Sid _sid;
        private readonly AccessType _accessType;

        public AceAccessAllowed(Sid sid, AccessType accessType)
        {
            _sid = sid;
            _accessType = accessType;
        }

        public Sid Sid
        {
            get { return _sid; }
        }

        public AccessType AccessType
        {
            get { return _accessType; }
        }

        internal FileSystemAccessRule ToRule(bool isDirectory)
        {
            return new FileSystemAccessRule(_sid.Identifier, (FileSystemRights)_accessType,
                isDirectory ? InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit : InheritanceFlags.None,
                PropagationFlags.None, AccessControlType.Allow);
        }
    }
}
