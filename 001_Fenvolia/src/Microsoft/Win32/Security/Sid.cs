namespace Microsoft.Win32.Security
{
    using System;
    using System.Security.Principal;
    /// <summary>
    /// A security identifier, from its binary form (as directory entries give objectSid).
    /// </summary>
    public class Sid
    {
        private readonly SecurityIdentifier _identifier;

        public Sid(byte[] binaryForm)
        {
            _identifier = new SecurityIdentifier(binaryForm, 0);
        }

        public Sid(string sddlForm)
        {
            _identifier = new SecurityIdentifier(sddlForm);
        }

        internal SecurityIdentifier Identifier
        {
            get { return _identifier; }
        }

        /// <summary>
        /// The account as "DOMAIN\name", looked up through the system's account names.
        /// </summary>
        public string CanonicalName
        {
            get { return ((NTAccount)_identifier.Translate(typeof(NTAccount))).Value; }
        }

        /// <summary>
        /// The domain (or computer) part of CanonicalName; empty for a well-known account
        /// without one.
        /// </summary>
        public string DomainName
        {
            get
            {
                string name = CanonicalName;
                int index = name.IndexOf('\\');
                return index < 0 ? string.Empty : name.Substring(0, index);
            }
        }

        /// <summary>
        /// The account part of CanonicalName.
        /// </summary>
        public string AccountName
        {
            get
            {
                string name = CanonicalName;
                return name.Substring(name.IndexOf('\\') + 1);
            }
        }

        /// <summary>
        /// The SDDL form, e.g. "S-1-5-21-...".
        /// </summary>
        public override string ToString()
        {
            return _identifier.Value;
        }
    }
}
