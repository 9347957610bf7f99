/*
 * Maps change audit history entries into the entity model. Besides CreatedDate and Entry, the API
 * conversion also carries ChangeNumber across and turns the owner into an identifier-only
 * SupportRepresentative. Fixed HistoryType and TimeWorked values let it be handled as an
 * IHistoryContainer.
 */
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Api;
using Apis = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class ChangeAuditHistory : ChangeAuditHistoryBase, IHistoryContainer
    {

        public ChangeAuditHistory() : base(0)
        {
        }

        public ChangeAuditHistory(int identifier) : base(identifier, new ChangeAuditHistoryLoadSpan(false))
        {
        }
        
        public ChangeAuditHistory(int identifier, ChangeAuditHistoryLoadSpan changeAuditHistoryLoadSpan) : base(identifier, changeAuditHistoryLoadSpan)
        {
        }

        /// <summary>
        /// Assigns through the base setters, so Entry and ChangeNumber are trimmed and a null
        /// string becomes empty.
        /// </summary>
        public static explicit operator ChangeAuditHistory( Apis.ChangeAuditHistory apiChangeAuditHistory )
        {
            ChangeAuditHistory converted = new ChangeAuditHistory( apiChangeAuditHistory.Identifier );
            converted.CreatedDate = apiChangeAuditHistory.CreatedDate;
            converted.Entry = apiChangeAuditHistory.Entry;
            converted.ChangeNumber = apiChangeAuditHistory.ChangeNumber;
            // Owner survives only when it is non-null with Identifier above 0. For example,
            // Identifier -1 yields a null Owner, and Identifier 5 yields a SupportRepresentative
            // built from 5 alone.
            if ( apiChangeAuditHistory.Owner != null && apiChangeAuditHistory.Owner.Identifier > 0 ) {
                converted.Owner = new SupportRepresentative( apiChangeAuditHistory.Owner.Identifier );
            }
            else {
                converted.Owner = null;
            }
            return converted;
        }

        /// <summary>
        /// Fixed value 1 for every instance.
        /// </summary>
        public int HistoryType {
            get {
                return 1;
            }
        }

        /// <summary>
        /// Reads 0 in every case, and assignments are ignored, so time worked is never stored here.
        /// </summary>
        public int TimeWorked {
            get {
                return 0;
            }
            set {
                // No time worked associated with ChangeAuditHistory
            }
        }

        /// <summary>
        /// Only forwards to the base, which cascades read-only to a held owner.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

    }

}
