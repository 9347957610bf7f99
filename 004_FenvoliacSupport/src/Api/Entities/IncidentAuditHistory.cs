/*
 * Converts an incident audit-history entity into a serializable API object. Identifier is copied
 * unconditionally. The creation date, entry text, incident number and owning representative are
 * each copied only when the entity's LoadSpan requests the member or reports a state other than
 * NotLoaded. Members that aren't copied keep the initializers below.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{
	[DataContract(Namespace = "http://fenvolia.com/")]
	public class IncidentAuditHistory
	{
		#region Explicit conversion

		public static explicit operator IncidentAuditHistory(Fenvolia.cSupport.Entities.IncidentAuditHistory incidentAuditHistoryEntity)
		{
			IncidentAuditHistory apiIncidentAuditHistory = new IncidentAuditHistory();
			apiIncidentAuditHistory.Identifier = incidentAuditHistoryEntity.Identifier;
			if (incidentAuditHistoryEntity.LoadSpan.CreatedDate.Load || incidentAuditHistoryEntity.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentAuditHistory.CreatedDate = incidentAuditHistoryEntity.CreatedDate;
			if (incidentAuditHistoryEntity.LoadSpan.Entry.Load || incidentAuditHistoryEntity.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentAuditHistory.Entry = incidentAuditHistoryEntity.Entry;
			// The incident is referenced by its number as a plain string copied from the entity,
			// not by a converted Incident object, so no nested conversion runs for it.
			if (incidentAuditHistoryEntity.LoadSpan.IncidentNumber.Load || incidentAuditHistoryEntity.LoadSpan.IncidentNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentAuditHistory.IncidentNumber = incidentAuditHistoryEntity.IncidentNumber;
			// The owner goes through SupportRepresentative's explicit operator and stays null when
			// not loaded.
			if (incidentAuditHistoryEntity.LoadSpan.Owner.Load || incidentAuditHistoryEntity.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentAuditHistory.Owner = (SupportRepresentative)incidentAuditHistoryEntity.Owner;

			return apiIncidentAuditHistory;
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
		/// An unloaded creation date reaches the caller as DateTime.MinValue.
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

		private string _incidentNumber;
		[DataMember]
		public string IncidentNumber
		{
			get { return _incidentNumber; }
			set { _incidentNumber = value; }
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
