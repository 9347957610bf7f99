/*
 * Holds the default owner type, owner and owner group as read-only properties. The email owner and
 * email owner group fields are stored too but have no public property, so only code in the same
 * assembly can read them.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
    /// <summary>
    /// Summary description for AssignmentConfig.
    /// </summary>
    public class AssignmentConfig
    {
        internal OwnerType defaultOwnerType;
        /// <summary>
        /// The ID fields read 0 until assigned.
        /// </summary>
        internal int defaultOwnerID;
        internal int defaultOwnerGroupID;

        internal int defaultEmailOwnerID;
        internal int defaultEmailOwnerGroupID;

        #region Configurable Members

        public OwnerType DefaultOwnerType
        {
            get { return this.defaultOwnerType; }
        }

        public int DefaultOwnerID
        {
            get { return this.defaultOwnerID; }
        }

        public int DefaultOwnerGroupID
        {
            get { return this.defaultOwnerGroupID; }
        }

        #endregion
    }
}
