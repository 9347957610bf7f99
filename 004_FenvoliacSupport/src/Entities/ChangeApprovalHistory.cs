/*
 * Maps change approval history entries into the entity model. The constructors choose the load
 * span passed to the generated base. Two explicit conversions build an entity from a web-service
 * object or from an API object. Fixed HistoryType and TimeWorked values let it be handled as an
 * IHistoryContainer. The conversions assign through the base setters, so each copied value gets
 * their trimming and load-span state tracking.
 */
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Api;
using Apis = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class ChangeApprovalHistory : ChangeApprovalHistoryBase, IHistoryContainer
    {

        public ChangeApprovalHistory() : base(0)
        {
        }

        /// <summary>
        /// Starts from a fresh span built with false; the base constructor then builds its own span
        /// from it.
        /// </summary>
        public ChangeApprovalHistory(int identifier) : base(identifier, new ChangeApprovalHistoryLoadSpan(false))
        {
        }
        
        public ChangeApprovalHistory(int identifier, ChangeApprovalHistoryLoadSpan changeApprovalHistoryLoadSpan) : base(identifier, changeApprovalHistoryLoadSpan)
        {
        }

        /// <summary>
        /// Fixed value 8 for every instance, independent of any loaded data.
        /// </summary>
        public int HistoryType {
            get {
                return 8;
            }
        }

        /// <summary>
        /// Always reads 0, and the setter discards whatever it is given, so time worked is never
        /// kept for this entity.
        /// </summary>
        public int TimeWorked {
            get {
                return 0;
            }
            set {
                // No time worked associated with ChangeApprovalHistory
            }
        }

        /// <summary>
        /// Copies only Identifier, CreatedDate and Entry; Owner and ChangeNumber are not assigned
        /// here.
        /// </summary>
        public static explicit operator ChangeApprovalHistory( global::Fenvolia.cSupport.WebServices.Entities.ChangeApprovalHistory webServiceChangeApprovalHistory )
        {
            return new ChangeApprovalHistory( webServiceChangeApprovalHistory.Identifier ) {
                CreatedDate = webServiceChangeApprovalHistory.CreatedDate,
                Entry = webServiceChangeApprovalHistory.Entry
            };
        }

        public static explicit operator ChangeApprovalHistory( Apis.ChangeApprovalHistory apiChangeApprovalHistory )
        {
            ChangeApprovalHistory converted = new ChangeApprovalHistory( apiChangeApprovalHistory.Identifier );
            converted.CreatedDate = apiChangeApprovalHistory.CreatedDate;
            converted.Entry = apiChangeApprovalHistory.Entry;
            // An owner is kept only when it is present with a positive Identifier. For example,
            // Identifier 0 or a null Owner leaves converted.Owner null, while Identifier 17
            // becomes a SupportRepresentative holding just that identifier.
            if ( apiChangeApprovalHistory.Owner != null && apiChangeApprovalHistory.Owner.Identifier > 0 ) {
                converted.Owner = new SupportRepresentative( apiChangeApprovalHistory.Owner.Identifier );
            }
            else {
                converted.Owner = null;
            }
            return converted;
        }

        /// <summary>
        /// Only forwards to the base, which also marks any held owner read-only.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
        
    }

}
