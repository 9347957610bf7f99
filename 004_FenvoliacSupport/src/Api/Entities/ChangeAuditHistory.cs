/*
 * Defines the ChangeAuditHistory data contract for the API: an identifier, a creation date, an
 * entry text, the number of the related change and an owning support representative. An explicit
 * operator builds it from the internal entity. It copies Identifier every time and copies each
 * other field only when its LoadSpan entry has Load set or its State is not Loaded; skipped fields
 * keep their defaults.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{
    [DataContract(Namespace="http://fenvolia.com/")]
    public class ChangeAuditHistory
    {
        private int _identifier;
        [DataMember]
        public int Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        /// <summary>
        /// DateTime.MinValue is what clients see when the conversion skips this field.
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

        /// <summary>
        /// Carries the change's number text directly on the audit entry, so a client can show which
        /// change an entry belongs to without converting the whole Change.
        /// </summary>
        private string _changeNumber;
        [DataMember]
        public string ChangeNumber
        {
            get { return _changeNumber; }
            set { _changeNumber = value; }
        }

        private SupportRepresentative _owner;
        [DataMember]
        public SupportRepresentative Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// Reads the entity's Identifier and LoadSpan without a null check. A field is skipped only
        /// when Load is false and State equals Loaded; for example, Load=false with State=Loaded
        /// leaves Entry null.
        /// </summary>
        public static explicit operator ChangeAuditHistory(Fenvolia.cSupport.Entities.ChangeAuditHistory changeAuditHistoryEntity)
        {
            ChangeAuditHistory c = new ChangeAuditHistory();

            c.Identifier = changeAuditHistoryEntity.Identifier;
            if( changeAuditHistoryEntity.LoadSpan.CreatedDate.Load || changeAuditHistoryEntity.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
                c.CreatedDate = changeAuditHistoryEntity.CreatedDate;
            if( changeAuditHistoryEntity.LoadSpan.Entry.Load || changeAuditHistoryEntity.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
                c.Entry = changeAuditHistoryEntity.Entry;

            if( changeAuditHistoryEntity.LoadSpan.ChangeNumber.Load || changeAuditHistoryEntity.LoadSpan.ChangeNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
                c.ChangeNumber = changeAuditHistoryEntity.ChangeNumber;
            // The owner is cast to the API SupportRepresentative type when its load-span test
            // passes, and otherwise stays null.
            if( changeAuditHistoryEntity.LoadSpan.Owner.Load || changeAuditHistoryEntity.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
                c.Owner = (SupportRepresentative)changeAuditHistoryEntity.Owner;

            return c;
        }
    }
}
