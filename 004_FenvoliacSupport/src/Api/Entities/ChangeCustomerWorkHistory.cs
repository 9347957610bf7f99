/*
 * Defines the ChangeCustomerWorkHistory data contract: an identifier, a creation date, an entry
 * text, a change identifier, a change number and an owning support representative. An explicit
 * operator builds it from the internal entity. It copies Identifier every time, and copies the
 * date, entry, change number and owner only when their LoadSpan entry has Load set or a State
 * other than Loaded. ChangeIdentifier is a member of the contract but is not assigned by that
 * operator.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{
    [DataContract(Namespace="http://fenvolia.com/")]
    public class ChangeCustomerWorkHistory
    {
        private int _identifier;
        [DataMember]
        public int Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        /// <summary>
        /// DateTime.MinValue is the value clients see when the conversion skips the created date.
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
        /// The conversion operator below never sets this, so a converted instance carries 0 here
        /// until a caller assigns it.
        /// </summary>
        private int _changeIdentifier;
        [DataMember]        
        public int ChangeIdentifier
        {
            get { return _changeIdentifier; }
            set { _changeIdentifier = value; }
        }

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
        /// Reads the entity's Identifier and LoadSpan without a null check. Each guarded field is
        /// skipped only when Load is false and State equals Loaded, leaving its default (MinValue,
        /// null or 0).
        /// </summary>
        public static explicit operator ChangeCustomerWorkHistory(Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory changeCustomerWorkHistoryEntity)
        {
            ChangeCustomerWorkHistory c = new ChangeCustomerWorkHistory();

            c.Identifier = changeCustomerWorkHistoryEntity.Identifier;
            if( changeCustomerWorkHistoryEntity.LoadSpan.CreatedDate.Load || changeCustomerWorkHistoryEntity.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
                c.CreatedDate = changeCustomerWorkHistoryEntity.CreatedDate;
            if( changeCustomerWorkHistoryEntity.LoadSpan.Entry.Load || changeCustomerWorkHistoryEntity.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
                c.Entry = changeCustomerWorkHistoryEntity.Entry;
            if( changeCustomerWorkHistoryEntity.LoadSpan.ChangeNumber.Load || changeCustomerWorkHistoryEntity.LoadSpan.ChangeNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
                c.ChangeNumber = changeCustomerWorkHistoryEntity.ChangeNumber;
            // The owner is cast to the API SupportRepresentative type and stays null when its
            // load-span test fails.
            if( changeCustomerWorkHistoryEntity.LoadSpan.Owner.Load || changeCustomerWorkHistoryEntity.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
                c.Owner = (SupportRepresentative)changeCustomerWorkHistoryEntity.Owner;

            return c;
        }
    }
}
