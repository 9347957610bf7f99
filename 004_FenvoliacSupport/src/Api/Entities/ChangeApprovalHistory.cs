/*
 * Defines the ChangeApprovalHistory data contract for the API: an identifier, a creation date, an
 * entry text and an owning support representative. An explicit operator builds it from the
 * internal entity of the same name. It copies Identifier every time and copies each other field
 * only when that field's LoadSpan entry has Load set or its State is not Loaded.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{
    [DataContract(Namespace = "http://fenvolia.com/")]
    public class ChangeApprovalHistory
    {
        private int _identifier;
        [DataMember]
        public int Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        /// <summary>
        /// Left as DateTime.MinValue when the conversion skips the created date.
        /// </summary>
        private DateTime _createdDate = DateTime.MinValue;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        private string _entry;
        [DataMember]
        public string Entry
        {
            get { return _entry; }
            set { _entry = value; }
        }

        private SupportRepresentative _owner;
        [DataMember]
        public SupportRepresentative Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// The entity must be non-null, since its Identifier and LoadSpan are read directly. A
        /// field is skipped only when its load-span entry has Load false and State exactly Loaded.
        /// </summary>
        public static explicit operator ChangeApprovalHistory(Fenvolia.cSupport.Entities.ChangeApprovalHistory changeApprovalHistoryEntity)
        {
            ChangeApprovalHistory c = new ChangeApprovalHistory();

            c.Identifier = changeApprovalHistoryEntity.Identifier;
            if (changeApprovalHistoryEntity.LoadSpan.CreatedDate.Load || changeApprovalHistoryEntity.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
                c.CreatedDate = changeApprovalHistoryEntity.CreatedDate;
            if (changeApprovalHistoryEntity.LoadSpan.Entry.Load || changeApprovalHistoryEntity.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
                c.Entry = changeApprovalHistoryEntity.Entry;
            // The owner is converted by casting to the API SupportRepresentative type, and stays
            // null when skipped.
            if (changeApprovalHistoryEntity.LoadSpan.Owner.Load || changeApprovalHistoryEntity.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
                c.Owner = (SupportRepresentative)changeApprovalHistoryEntity.Owner;

            return c;
        }
    }
}
