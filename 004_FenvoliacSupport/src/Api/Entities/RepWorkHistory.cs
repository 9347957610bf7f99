
/*
 * Defines the work-history record that the API serializes, plus an explicit conversion that builds
 * it from the internal entity of the same name. The conversion always copies the identifier. It
 * copies each other mapped value only when the entity's load span has that value requested or in a
 * state other than NotLoaded. Values left uncopied keep the defaults set on this class. The owner
 * and owner group are built through explicit casts to the API SupportRepresentative and Group
 * types.
 */
namespace Fenvolia.cSupport.Api.Entities
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://fenvolia.com/")]
    public class RepWorkHistory
    {
        private int _identifier;
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        /// <summary>
        /// Starts at DateTime.MinValue, so a record converted without its created date carries
        /// MinValue instead of a real timestamp.
        /// </summary>
        private System.DateTime _createdDate = System.DateTime.MinValue;
        [System.Runtime.Serialization.DataMemberAttribute]
        public System.DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        private string _entry;
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Entry
        {
            get { return _entry; }
            set { _entry = value; }
        }

        private int _incidentIdentifier;
        [System.Runtime.Serialization.DataMemberAttribute]
        public int IncidentIdentifier
        {
            get { return _incidentIdentifier; }
            set { _incidentIdentifier = value; }
        }

        private string _incidentNumber;
        [System.Runtime.Serialization.DataMemberAttribute]
        public string IncidentNumber
        {
            get { return _incidentNumber; }
            set { _incidentNumber = value; }
        }

        private int _timeWorked;
        [System.Runtime.Serialization.DataMemberAttribute]
        public int TimeWorked
        {
            get { return _timeWorked; }
            set { _timeWorked = value; }
        }

        private SupportRepresentative _owner;
        [System.Runtime.Serialization.DataMemberAttribute]
        public SupportRepresentative Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        private Group _ownerGroup;
        [System.Runtime.Serialization.DataMemberAttribute]
        public Group OwnerGroup
        {
            get { return _ownerGroup; }
            set { _ownerGroup = value; }
        }

        /// <summary>
        /// Requires a non-null entity, because Identifier is read before any check. Example: if
        /// only Entry is requested and every other span is NotLoaded, the result has Identifier and
        /// Entry set, CreatedDate at MinValue, TimeWorked 0, and IncidentNumber, Owner and
        /// OwnerGroup null.
        /// </summary>
        public static explicit operator RepWorkHistory(Fenvolia.cSupport.Entities.RepWorkHistory repWorkHistoryEntity)
        {
            RepWorkHistory repWorkHistory = new RepWorkHistory();
            repWorkHistory.Identifier = repWorkHistoryEntity.Identifier;
            // A value is copied when Load is true (requested for this load) or when its state is
            // anything but NotLoaded, so a value loaded earlier still passes through even if this
            // span did not request it.
            if ((repWorkHistoryEntity.LoadSpan.CreatedDate.Load == true) || (repWorkHistoryEntity.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                repWorkHistory.CreatedDate = repWorkHistoryEntity.CreatedDate;
            }
            if ((repWorkHistoryEntity.LoadSpan.Entry.Load == true) || (repWorkHistoryEntity.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                repWorkHistory.Entry = repWorkHistoryEntity.Entry;
            }

            if ((repWorkHistoryEntity.LoadSpan.IncidentNumber.Load == true) || (repWorkHistoryEntity.LoadSpan.IncidentNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                repWorkHistory.IncidentNumber = repWorkHistoryEntity.IncidentNumber;
            }

            if ((repWorkHistoryEntity.LoadSpan.TimeWorked.Load == true) || (repWorkHistoryEntity.LoadSpan.TimeWorked.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                repWorkHistory.TimeWorked = repWorkHistoryEntity.TimeWorked;
            }

            if ((repWorkHistoryEntity.LoadSpan.Owner.Load == true) || (repWorkHistoryEntity.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                // An explicit cast to the API SupportRepresentative type builds the nested owner;
                // that conversion fills the nested fields, not this method.
                repWorkHistory.Owner = (SupportRepresentative)repWorkHistoryEntity.Owner;
            }
            if ((repWorkHistoryEntity.LoadSpan.OwnerGroupIdentifier.Load == true) || (repWorkHistoryEntity.LoadSpan.OwnerGroupIdentifier.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                // The group is built from the entity's OwnerGroupIdentifier member through an
                // explicit conversion to Group. It is guarded by that member's span, not by one
                // named OwnerGroup.
                repWorkHistory.OwnerGroup = (Group)repWorkHistoryEntity.OwnerGroupIdentifier;
            }
            return repWorkHistory;
        }
    }
}
