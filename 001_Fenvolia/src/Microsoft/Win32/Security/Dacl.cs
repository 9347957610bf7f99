namespace Microsoft.Win32.Security
{
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// The discretionary access list of a security descriptor: the entries added here are
    /// written with the descriptor's SetFileSecurity, next to the entries already there.
    /// </summary>
    public class Dacl
    {
        private readonly List<AceAccessAllowed> _added = new List<AceAccessAllowed>();

        public void AddAce(AceAccessAllowed ace)
        {
            if (ace == null)
                throw new ArgumentNullException("ace");
            _added.Add(ace);
        }

        /// <summary>
        /// The entries added since the list was read.
        /// </summary>
        public IList<AceAccessAllowed> AddedAces
        {
            get { return _added.AsReadOnly(); }
        }
    }
}
