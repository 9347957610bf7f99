namespace Microsoft.Win32.Security
{
    using System;
    using System.IO;
    using System.Security.AccessControl;
    /// <summary>
    /// The security descriptor of a file or directory, read with GetFileSecurity and written
    /// back with SetFileSecurity.
    /// </summary>
    public class SecurityDescriptor
    {
        private readonly FileSystemSecurity _security;
        private readonly bool _isDirectory;
        private Dacl _dacl = new Dacl();

        private SecurityDescriptor(FileSystemSecurity security, bool isDirectory)
        {
            _security = security;
            _isDirectory = isDirectory;
        }

        /// <summary>
        /// Reads the descriptor of the file or directory at the path.
        /// </summary>
        public static SecurityDescriptor GetFileSecurity(string path, SECURITY_INFORMATION info)
        {
            AccessControlSections sections = ToSections(info);
            if (Directory.Exists(path))
                return new SecurityDescriptor(Directory.GetAccessControl(path, sections), true);
            if (File.Exists(path))
                return new SecurityDescriptor(File.GetAccessControl(path, sections), false);
            throw new FileNotFoundException("The file or directory does not exist.", path);
        }

        public Dacl Dacl
        {
            get { return _dacl; }
        }

        public void SetDacl(Dacl dacl)
        {
            _dacl = dacl;
        }

        /// <summary>
        /// Writes the entries added to the access list onto the file or directory at the path.
        /// </summary>
        public void SetFileSecurity(string path, SECURITY_INFORMATION info)
        {
            foreach (AceAccessAllowed ace in _dacl.AddedAces)
                _security.AddAccessRule(ace.ToRule(_isDirectory));

            if (_isDirectory)
                Directory.SetAccessControl(path, (DirectorySecurity)_security);
            else
                File.SetAccessControl(path, (FileSecurity)_security);
        }

        private static AccessControlSections ToSections(SECURITY_INFORMATION info)
        {
            AccessControlSections sections = AccessControlSections.None;
            if ((info & SECURITY_INFORMATION.OWNER_SECURITY_INFORMATION) != 0) sections |= AccessControlSections.Owner;
            if ((info & SECURITY_INFORMATION.GROUP_SECURITY_INFORMATION) != 0) sections |= AccessControlSections.Group;
            if ((info & SECURITY_INFORMATION.DACL_SECURITY_INFORMATION) != 0) sections |= AccessControlSections.Access;
            if ((info & SECURITY_INFORMATION.SACL_SECURITY_INFORMATION) != 0) sections |= AccessControlSections.Audit;
            return sections;
        }
    }
}
