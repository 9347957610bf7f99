/*
 * Converts an incident approval-history entity into a serializable API object holding its
 * identifier, creation date, entry text and owning representative. The identifier is copied
 * unconditionally. Each other member is copied only when the entity's LoadSpan requests it or
 * reports a state other than NotLoaded; otherwise it keeps its default, MinValue for the date and
 * null for the rest.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{
	[DataContract(Namespace = "http://fenvolia.com/")]
	public class IncidentApprovalHistory
	{
		#region Explicit conversion

		public static explicit operator IncidentApprovalHistory(Fenvolia.cSupport.Entities.IncidentApprovalHistory incidentApprovalHistoryEntity)
		{
			IncidentApprovalHistory apiIncidentApprovalHistory = new IncidentApprovalHistory();
			apiIncidentApprovalHistory.Identifier = incidentApprovalHistoryEntity.Identifier;
			if (incidentApprovalHistoryEntity.LoadSpan.CreatedDate.Load || incidentApprovalHistoryEntity.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentApprovalHistory.CreatedDate = incidentApprovalHistoryEntity.CreatedDate;
			if (incidentApprovalHistoryEntity.LoadSpan.Entry.Load || incidentApprovalHistoryEntity.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentApprovalHistory.Entry = incidentApprovalHistoryEntity.Entry;
			// The owner goes through SupportRepresentative's explicit operator; when not loaded,
			// Owner stays null.
			if (incidentApprovalHistoryEntity.LoadSpan.Owner.Load || incidentApprovalHistoryEntity.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentApprovalHistory.Owner = (SupportRepresentative)incidentApprovalHistoryEntity.Owner;

			return apiIncidentApprovalHistory;
		}

		#endregion

		#region Fields and accessors

		private int _identifier;
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}
		
		/// <summary>
		/// An unloaded creation date is serialized as DateTime.MinValue.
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

		#endregion
	}
}
