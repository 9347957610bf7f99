/*
 * Turns an incident domain entity into a flat data-contract object that DataContractSerializer can
 * write out to service callers. The explicit operator copies the identifier unconditionally. Every
 * other mapped member is copied only when the entity's LoadSpan marks it as requested or not in
 * the NotLoaded state, so unloaded members keep the field initializers declared below. Nested
 * objects go through the explicit operators of other API entity types, enums go through an integer
 * cast, and custom fields go through a collection helper. A few serialized flags and strings are
 * never set by the operator.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Api.Entities
{
	/// <summary>
	/// Every public property carries DataMember, so all of them are written on serialization,
	/// including those left at their defaults. With no Order given, DataContractSerializer writes
	/// them alphabetically rather than in declaration order.
	/// </summary>
	[DataContract(Namespace = "http://fenvolia.com/")]
	public class Incident
	{
		#region Explicit conversion

		/// <summary>
		/// The argument is read without a null check, so a null entity throws
		/// NullReferenceException. Each call builds a new API instance.
		/// </summary>
		public static explicit operator Incident(Fenvolia.cSupport.Entities.Incident incidentEntity)
		{
			Incident apiIncident = new Incident();
			// The identifier bypasses the LoadSpan test, so even an entity loaded with nothing
			// else converts to an object carrying its key.
			apiIncident.Identifier = incidentEntity.Identifier;
			// Each guard passes when the member was requested (Load) or its State is anything
			// other than NotLoaded. Example: Load false with State NotLoaded skips the copy, and
			// ClosedDate stays DateTime.MinValue. Load true copies the entity value even while
			// State is still NotLoaded.
			if (incidentEntity.LoadSpan.ClosedDate.Load || incidentEntity.LoadSpan.ClosedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.ClosedDate = incidentEntity.ClosedDate;
			if (incidentEntity.LoadSpan.CreatedDate.Load || incidentEntity.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.CreatedDate = incidentEntity.CreatedDate;
			if (incidentEntity.LoadSpan.FollowupDate.Load || incidentEntity.LoadSpan.FollowupDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.FollowupDate = incidentEntity.FollowupDate;
			if (incidentEntity.LoadSpan.ModifiedDate.Load || incidentEntity.LoadSpan.ModifiedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.ModifiedDate = incidentEntity.ModifiedDate;
			if (incidentEntity.LoadSpan.Number.Load || incidentEntity.LoadSpan.Number.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Number = incidentEntity.Number;
			if (incidentEntity.LoadSpan.CustomNumber.Load || incidentEntity.LoadSpan.CustomNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.CustomNumber = incidentEntity.CustomNumber;
			if (incidentEntity.LoadSpan.IssueDescription.Load || incidentEntity.LoadSpan.IssueDescription.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.IssueDescription = incidentEntity.IssueDescription;
			if (incidentEntity.LoadSpan.IssueResolution.Load || incidentEntity.LoadSpan.IssueResolution.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.IssueResolution = incidentEntity.IssueResolution;
			if (incidentEntity.LoadSpan.ShortDescription.Load || incidentEntity.LoadSpan.ShortDescription.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.ShortDescription = incidentEntity.ShortDescription;
			// Priority and Source are mapped through int, so the domain and API enums must keep
			// the same numeric values. An entity value of 3 becomes whichever API member has value
			// 3. A number with no matching API member still casts without error, giving an
			// undefined enum value.
			if (incidentEntity.LoadSpan.Priority.Load || incidentEntity.LoadSpan.Priority.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Priority = (IncidentPriority)(int)incidentEntity.Priority;
			if (incidentEntity.LoadSpan.Source.Load || incidentEntity.LoadSpan.Source.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Source = (IncidentSource)(int)incidentEntity.Source;
			// Related objects go through the explicit conversion operator of the cast's target API
			// type, chosen at compile time. When the member isn't loaded, the API field stays
			// null.
			if (incidentEntity.LoadSpan.Assignee.Load || incidentEntity.LoadSpan.Assignee.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Assignee = (SupportRepresentative)incidentEntity.Assignee;
			if (incidentEntity.LoadSpan.PreviousAssignee.Load || incidentEntity.LoadSpan.PreviousAssignee.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.PreviousAssignee = (SupportRepresentative)incidentEntity.PreviousAssignee;
			if (incidentEntity.LoadSpan.Author.Load || incidentEntity.LoadSpan.Author.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Author = (SupportRepresentative)incidentEntity.Author;
			if (incidentEntity.LoadSpan.ModifiedBy.Load || incidentEntity.LoadSpan.ModifiedBy.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.ModifiedBy = (SupportRepresentative)incidentEntity.ModifiedBy;
			if (incidentEntity.LoadSpan.ClosedBy.Load || incidentEntity.LoadSpan.ClosedBy.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.ClosedBy = (SupportRepresentative)incidentEntity.ClosedBy;
			if (incidentEntity.LoadSpan.Customer.Load || incidentEntity.LoadSpan.Customer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Customer = (Customer)incidentEntity.Customer;
			if (incidentEntity.LoadSpan.Company.Load || incidentEntity.LoadSpan.Company.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Company = (Company)incidentEntity.Company;
			if (incidentEntity.LoadSpan.Category.Load || incidentEntity.LoadSpan.Category.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Category = (Category)incidentEntity.Category;
			if (incidentEntity.LoadSpan.Group.Load || incidentEntity.LoadSpan.Group.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Group = (Group)incidentEntity.Group;
			// This calls the operator in IncidentStatus.cs, which reads its argument's members
			// with no null check. A Status that counts as loaded but is null therefore makes this
			// whole conversion throw NullReferenceException.
			if (incidentEntity.LoadSpan.Status.Load || incidentEntity.LoadSpan.Status.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Status = (IncidentStatus)incidentEntity.Status;
			if (incidentEntity.LoadSpan.CurrentAcknowledgment.Load || incidentEntity.LoadSpan.CurrentAcknowledgment.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.CurrentAcknowledgment = (Acknowledgment)incidentEntity.CurrentAcknowledgment;
			if (incidentEntity.LoadSpan.StaticEffectiveSla.Load || incidentEntity.LoadSpan.StaticEffectiveSla.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.StaticEffectiveSla = (ServiceLevelAgreement)incidentEntity.StaticEffectiveSla;
			if (incidentEntity.LoadSpan.Impact.Load || incidentEntity.LoadSpan.Impact.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Impact = (Impact)incidentEntity.Impact;
			if (incidentEntity.LoadSpan.Urgency.Load || incidentEntity.LoadSpan.Urgency.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.Urgency = (Urgency)incidentEntity.Urgency;
			if (incidentEntity.LoadSpan.IsPendingApproval.Load || incidentEntity.LoadSpan.IsPendingApproval.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.IsPendingApproval = incidentEntity.IsPendingApproval;
			// Custom field values are converted as a whole list by a helper from the entities
			// collections namespace. When they aren't loaded, CustomFields stays null rather than
			// empty.
			if (incidentEntity.LoadSpan.CustomFields.Load || incidentEntity.LoadSpan.CustomFields.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncident.CustomFields = CustomFieldValueCollection.ConvertToApiList(incidentEntity.CustomFields);

			return apiIncident;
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
		/// Dates start at DateTime.MinValue, so an unloaded date is serialized as that value. A
		/// reader of the result can't tell an unloaded date from one that really holds MinValue.
		/// </summary>
		private DateTime _closedDate = DateTime.MinValue;
		[DataMember]
		public DateTime ClosedDate
		{
			get { return _closedDate; }
			set { _closedDate = value; }
		}

		private DateTime _createdDate = DateTime.MinValue;
		[DataMember]
		public DateTime CreatedDate
		{
			get { return _createdDate; }
			set { _createdDate = value; }
		}

		private DateTime _followupDate = DateTime.MinValue;
		[DataMember]
		public DateTime FollowupDate
		{
			get { return _followupDate; }
			set { _followupDate = value; }
		}

		private DateTime _modifiedDate = DateTime.MinValue;
		[DataMember]
		public DateTime ModifiedDate
		{
			get { return _modifiedDate; }
			set { _modifiedDate = value; }
		}

		private string _number;
		[DataMember]
		public string Number
		{
			get { return _number; }
			set { _number = value; }
		}

		private string _issueDescription;
		[DataMember]
		public string IssueDescription
		{
			get { return _issueDescription; }
			set { _issueDescription = value; }
		}

		/// <summary>
		/// The conversion operator never assigns this, so it stays null unless code sets it after
		/// conversion.
		/// </summary>
		private string _issueDescriptionTruncated;
		[DataMember]
		public string IssueDescriptionTruncated
		{
			get { return _issueDescriptionTruncated; }
			set { _issueDescriptionTruncated = value; }
		}

		private string _issueResolution;
		[DataMember]
		public string IssueResolution
		{
			get { return _issueResolution; }
			set { _issueResolution = value; }
		}

		private string _shortDescription;
		[DataMember]
		public string ShortDescription
		{
			get { return _shortDescription; }
			set { _shortDescription = value; }
		}

		/// <summary>
		/// Priority and Source default to their Null members, which is what a caller receives when
		/// those members weren't loaded.
		/// </summary>
		private IncidentPriority _priority = IncidentPriority.Null;
		[DataMember]
		public IncidentPriority Priority
		{
			get { return _priority; }
			set { _priority = value; }
		}

		private IncidentSource _source = IncidentSource.Null;
		[DataMember]
		public IncidentSource Source
		{
			get { return _source; }
			set { _source = value; }
		}

		private SupportRepresentative _assignee;
		[DataMember]
		public SupportRepresentative Assignee
		{
			get { return _assignee; }
			set { _assignee = value; }
		}

		private SupportRepresentative _previousAssignee;
		[DataMember]
		public SupportRepresentative PreviousAssignee
		{
			get { return _previousAssignee; }
			set { _previousAssignee = value; }
		}

		private SupportRepresentative _author;
		[DataMember]
		public SupportRepresentative Author
		{
			get { return _author; }
			set { _author = value; }
		}

		private SupportRepresentative _modifiedBy;
		[DataMember]
		public SupportRepresentative ModifiedBy
		{
			get { return _modifiedBy; }
			set { _modifiedBy = value; }
		}

		private SupportRepresentative _closedBy;
		[DataMember]
		public SupportRepresentative ClosedBy
		{
			get { return _closedBy; }
			set { _closedBy = value; }
		}

		private Customer _customer;
		[DataMember]
		public Customer Customer
		{
			get { return _customer; }
			set { _customer = value; }
		}

		private Company _company;
		[DataMember]
		public Company Company
		{
			get { return _company; }
			set { _company = value; }
		}

		private Category _category;
		[DataMember]
		public Category Category
		{
			get { return _category; }
			set { _category = value; }
		}

		private Group _group;
		[DataMember]
		public Group Group
		{
			get { return _group; }
			set { _group = value; }
		}

		private IncidentStatus _status;
		[DataMember]
		public IncidentStatus Status
		{
			get { return _status; }
			set { _status = value; }
		}

		private Acknowledgment _currentAcknowledgment;
		[DataMember]
		public Acknowledgment CurrentAcknowledgment
		{
			get { return _currentAcknowledgment; }
			set { _currentAcknowledgment = value; }
		}

		private Impact _impact;
		[DataMember]
		public Impact Impact
		{
			get { return _impact; }
			set { _impact = value; }
		}

		private Urgency _urgency;
		[DataMember]
		public Urgency Urgency
		{
			get { return _urgency; }
			set { _urgency = value; }
		}

		private ServiceLevelAgreement _staticEffectiveSla;
		[DataMember]
		public ServiceLevelAgreement StaticEffectiveSla
		{
			get { return _staticEffectiveSla; }
			set { _staticEffectiveSla = value; }
		}

		/// <summary>
		/// HasOpenChildren, HasChildren, IsWorkflowParent and IsSourceIncident are not filled by
		/// the conversion operator. They serialize as false unless assigned afterwards.
		/// </summary>
		private bool _hasOpenChildren;
		[DataMember]
		public bool HasOpenChildren
		{
			get { return _hasOpenChildren; }
			set { _hasOpenChildren = value; }
		}

		private bool _hasChildren;
		[DataMember]
		public bool HasChildren
		{
			get { return _hasChildren; }
			set { _hasChildren = value; }
		}

		private bool _isWorkflowParent;
		[DataMember]
		public bool IsWorkflowParent
		{
			get { return _isWorkflowParent; }
			set { _isWorkflowParent = value; }
		}

		private bool _isSourceIncident;
		[DataMember]
		public bool IsSourceIncident
		{
			get { return _isSourceIncident; }
			set { _isSourceIncident = value; }
		}

		/// <summary>
		/// Unlike the flags above it, this one is copied by the operator under the usual LoadSpan
		/// rule. When not loaded it reads false.
		/// </summary>
		private bool _isPendingApproval;
		[DataMember]
		public bool IsPendingApproval
		{
			get { return _isPendingApproval; }
			set { _isPendingApproval = value; }
		}

		/// <summary>
		/// Left null by the conversion operator; only a later assignment gives it a value.
		/// </summary>
		private string _resolutionForChildren;
		[DataMember]
		public string ResolutionForChildren
		{
			get { return _resolutionForChildren; }
			set { _resolutionForChildren = value; }
		}

		/// <summary>
		/// Receives the list built by the collection helper in the operator; null when custom
		/// fields weren't loaded.
		/// </summary>
		private List<CustomFieldValue> _customFields;
		[DataMember]
		public List<CustomFieldValue> CustomFields
		{
			get { return _customFields; }
			set { _customFields = value; }
		}

		/// <summary>
		/// Declared last but mapped right after Number in the operator. Declaration order here
		/// affects neither the mapping nor the serialized order.
		/// </summary>
		private string _customNumber;
		[DataMember]
		public string CustomNumber
		{
			get { return _customNumber; }
			set { _customNumber = value; }
		}

		#endregion
	}
}
