/*
 * Carries one change work-history record across the service boundary as a data contract, and
 * converts the internal entity of the same name into it. The explicit conversion copies the
 * identifier unconditionally. Every other field it handles is copied only when the entity's
 * LoadSpan marks it as requested or already loaded, so the outgoing object holds just the parts
 * the entity's load brought back. The owner goes through its own cast to the API
 * SupportRepresentative type.
 */
using System;
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Api.Entities
{
    [DataContract(Namespace = "http://fenvolia.com/")]
    public class ChangeWorkHistory
    {
        private int _identifier;

        [DataMember]
        public int Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }
        /// <summary>
        /// DateTime.MinValue equals default(DateTime). DataContractSerializer does not run field
        /// initializers when it deserializes, so an instance read from a message that omits this
        /// member ends up with the same value.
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

        private int _timeWorked;

        [DataMember]
        public int TimeWorked
        {
            get { return _timeWorked; }
            set { _timeWorked = value; }
        }

        private SupportRepresentative _owner;

        [DataMember]
        public SupportRepresentative Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// Expects a non-null entity with a non-null LoadSpan, since both are dereferenced before
        /// any test. A field is copied when its span entry has Load set or its State is anything
        /// but NotLoaded. For example, Load false with State NotLoaded leaves Entry null and
        /// TimeWorked at 0.
        /// </summary>
        public static explicit operator ChangeWorkHistory(Fenvolia.cSupport.Entities.ChangeWorkHistory changeWorkHistoryEntity)
        {
            ChangeWorkHistory changeWorkHistory = new ChangeWorkHistory();

            changeWorkHistory.Identifier = changeWorkHistoryEntity.Identifier;

            if (changeWorkHistoryEntity.LoadSpan.CreatedDate.Load || changeWorkHistoryEntity.LoadSpan.CreatedDate.State != LoadSpanState.NotLoaded)
            {
                changeWorkHistory.CreatedDate = changeWorkHistoryEntity.CreatedDate;
            }

            if (changeWorkHistoryEntity.LoadSpan.Entry.Load || changeWorkHistoryEntity.LoadSpan.Entry.State != LoadSpanState.NotLoaded)
            {
                changeWorkHistory.Entry = changeWorkHistoryEntity.Entry;
            }

            if (changeWorkHistoryEntity.LoadSpan.ChangeNumber.Load || changeWorkHistoryEntity.LoadSpan.ChangeNumber.State != LoadSpanState.NotLoaded)
            {
                changeWorkHistory.ChangeNumber = changeWorkHistoryEntity.ChangeNumber;
            }

            if (changeWorkHistoryEntity.LoadSpan.TimeWorked.Load || changeWorkHistoryEntity.LoadSpan.TimeWorked.State != LoadSpanState.NotLoaded)
            {
                changeWorkHistory.TimeWorked = changeWorkHistoryEntity.TimeWorked;
            }

            if (changeWorkHistoryEntity.LoadSpan.Owner.Load || changeWorkHistoryEntity.LoadSpan.Owner.State != LoadSpanState.NotLoaded)
            {
                changeWorkHistory.Owner = (SupportRepresentative)changeWorkHistoryEntity.Owner;
            }
            
            return changeWorkHistory;
        }
    }
}
