using System;
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities
{
	/// <summary>
	/// Work history represents all tracks by a particular customer for any incidents created by
	/// the customer or delegated to the customer.
	/// </summary>
	[DataContract(Namespace = "http://csupport.example/")]
	public class CustomerWorkHistory
	{
		private int _identifier;
		private string _entry;
		private int _incidentIdentifier;
		private string _incidentNumber;
		private SupportRepresentative _owner;
		/// <summary>
		/// Starts at DateTime.MinValue. The converter leaves it there when CreatedDate was neither
		/// loaded nor set, so MinValue reads as "no date" rather than a real creation time.
		/// </summary>
		private DateTime _createdDate = DateTime.MinValue;
		
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		/// <summary>If the track was created then this is the date it was created.
		/// If a track has yet to be created this date is undefined.
		/// </summary>
		[DataMember]
		public DateTime CreatedDate
		{
			get { return _createdDate; }
			set { _createdDate = value; }
		}

		/// <summary>The body of the work history item.
		/// </summary>
		[DataMember]
		public string Entry
		{
			get { return _entry; }
			set { _entry = value; }
		}

		/// <summary>An incident identifier used to sequence work history items together.
		/// </summary>
		[DataMember]
		public int IncidentIdentifier
		{
			get { return _incidentIdentifier; }
			set { _incidentIdentifier = value; }
		}

		/// <summary>An incident number, like CS65000, that groups work history items together.
		/// </summary>
		[DataMember]
		public string IncidentNumber
		{
			get { return _incidentNumber; }
			set { _incidentNumber = value; }
		}

		/// <summary>The user that created the work history item.
		/// </summary>
		[DataMember]
		public SupportRepresentative Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}
		
		/// <summary>
		/// Converter
		/// </summary>
		public static explicit operator CustomerWorkHistory(Fenvolia.cSupport.Entities.CustomerWorkHistory customerWorkHistoryEntity)
		{
		    // The entity must be non-null because its Identifier is read first. CreatedDate,
		    // Entry, IncidentNumber and Owner are copied only when their LoadSpan entry was
		    // requested or their state is not Default.
		    CustomerWorkHistory customerWorkHistory = new CustomerWorkHistory();
		    customerWorkHistory.Identifier = customerWorkHistoryEntity.Identifier;
		    if (customerWorkHistoryEntity.LoadSpan.CreatedDate.Load ||
		        customerWorkHistoryEntity.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customerWorkHistory.CreatedDate = customerWorkHistoryEntity.CreatedDate;
		    if (customerWorkHistoryEntity.LoadSpan.Entry.Load ||
		        customerWorkHistoryEntity.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customerWorkHistory.Entry = customerWorkHistoryEntity.Entry;
		    if (customerWorkHistoryEntity.LoadSpan.IncidentNumber.Load ||
		        customerWorkHistoryEntity.LoadSpan.IncidentNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customerWorkHistory.IncidentNumber = customerWorkHistoryEntity.IncidentNumber;
		    // Owner goes through the SupportRepresentative explicit operator. When it is not
		    // loaded, Owner stays null.
		    if (customerWorkHistoryEntity.LoadSpan.Owner.Load ||
		        customerWorkHistoryEntity.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customerWorkHistory.Owner = (SupportRepresentative)customerWorkHistoryEntity.Owner;
		    return customerWorkHistory;
		}			
	}
}
