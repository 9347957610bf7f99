/*
 * Defines the serializable Change data contract that the API exposes, together with an explicit
 * conversion from the internal Fenvolia.cSupport.Entities.Change entity. Each public property is a
 * plain get/set over a private field and is marked [DataMember], so the serializer reads and
 * writes the properties by name. The conversion creates a new instance and always copies
 * Identifier. It copies every other mapped field only when that field's LoadSpan entry passes a
 * Load-or-not-Loaded test, so skipped fields keep their initializer defaults. Related objects are
 * cast to their API types, and custom field values go through
 * CustomFieldValueCollection.ConvertToApiList.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Fenvolia.cSupport.Api.Entities
{
	/// <summary>
	/// The namespace URI is part of the serialized contract, so changing it, or renaming any
	/// [DataMember] property, changes what clients must send and expect on the wire.
	/// </summary>
	[DataContract(Namespace="http://fenvolia.com/")]
	public class Change
	{
		/// <summary>
		/// Filled unconditionally by the conversion operator, so it is the one value a converted
		/// Change always carries, whatever the entity's load span says.
		/// </summary>
		private int _identifier;
		[DataMember]public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}
		private string _number;
		[DataMember]public string Number
		{
			get { return _number; }
			set { _number = value; }
		}
		/// <summary>
		/// DateTime.MinValue is the value a client receives for any date the conversion skips,
		/// because the operator leaves the initializer untouched when a field fails its load-span
		/// test; the same holds for the other date fields below.
		/// </summary>
		private DateTime _createdDate = DateTime.MinValue;
		[DataMember]public DateTime CreatedDate
		{
			get { return _createdDate; }
			set { _createdDate = value; }
		}
		private DateTime _modifiedDate = DateTime.MinValue;
		[DataMember]public DateTime ModifiedDate
		{
			get { return _modifiedDate; }
			set { _modifiedDate = value; }
		}
		private DateTime _closedDate = DateTime.MinValue;
		[DataMember]public DateTime ClosedDate
		{
			get { return _closedDate; }
			set { _closedDate = value; }
		}
		private DateTime _authorizationDate = DateTime.MinValue;
		[DataMember]public DateTime AuthorizationDate
		{
			get { return _authorizationDate; }
			set { _authorizationDate = value; }
		}
		private DateTime _scheduleImplementationDate = DateTime.MinValue;
		[DataMember]public DateTime ScheduleImplementationDate
		{
			get { return _scheduleImplementationDate; }
			set { _scheduleImplementationDate = value; }
		}
		private DateTime _actualImplementationDate = DateTime.MinValue;
		[DataMember]public DateTime ActualImplementationDate
		{
			get { return _actualImplementationDate; }
			set { _actualImplementationDate = value; }
		}
		private DateTime _reviewDate = DateTime.MinValue;
		[DataMember]public DateTime ReviewDate
		{
			get { return _reviewDate; }
			set { _reviewDate = value; }
		}
		private DateTime _dueDate = DateTime.MinValue;
		[DataMember]public DateTime DueDate
		{
			get { return _dueDate; }
			set { _dueDate = value; }
		}
		private string _reason;
		[DataMember]public string Reason
		{
			get { return _reason; }
			set { _reason = value; }
		}
		private string _description;
		[DataMember]public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		/// <summary>
		/// The conversion operator in this class does not assign this property, so after a cast it
		/// stays null until some caller sets it.
		/// </summary>
		private string _descriptionTruncated;
		[DataMember]public string DescriptionTruncated
		{
			get { return _descriptionTruncated; }
			set { _descriptionTruncated = value; }
		}
		private string _results;
		[DataMember]public string Results
		{
			get { return _results; }
			set { _results = value; }
		}
		private string _customNumber;
		[DataMember]public string CustomNumber
		{
			get { return _customNumber; }
			set { _customNumber = value; }
		}
		/// <summary>
		/// Starts as IncidentPriority.Null, and Source below starts as IncidentSource.Null, so a
		/// skipped priority or source reaches clients as that Null member rather than as the enum's
		/// zero value.
		/// </summary>
		private IncidentPriority _priority = IncidentPriority.Null;
		[DataMember]public IncidentPriority Priority
		{
			get { return _priority; }
			set { _priority = value; }
		}
		private IncidentSource _source = IncidentSource.Null;
		[DataMember]public IncidentSource Source
		{
			get { return _source; }
			set { _source = value; }
		}

		/// <summary>
		/// Determines the process/workflow that this change uses.
		/// </summary>
		private CustomChangeType _changeType;
		[DataMember] public CustomChangeType ChangeType
		{
			get { return _changeType; }
			set { _changeType = value; }
		}
		private SupportRepresentative _assignee;
		[DataMember]public SupportRepresentative Assignee
		{
			get { return _assignee; }
			set { _assignee = value; }
		}
		private SupportRepresentative _previousAssignee;
		[DataMember]public SupportRepresentative PreviousAssignee
		{
			get { return _previousAssignee; }
			set { _previousAssignee = value; }
		}
		private SupportRepresentative _author;
		[DataMember]public SupportRepresentative Author
		{
			get { return _author; }
			set { _author = value; }
		}
		private SupportRepresentative _modifiedBy;
		[DataMember]public SupportRepresentative ModifiedBy
		{
			get { return _modifiedBy; }
			set { _modifiedBy = value; }
		}
		private SupportRepresentative _closedBy;
		[DataMember]public SupportRepresentative ClosedBy
		{
			get { return _closedBy; }
			set { _closedBy = value; }
		}
		private SupportRepresentative _authorizer;
		[DataMember]public SupportRepresentative Authorizer
		{
			get { return _authorizer; }
			set { _authorizer = value; }
		}
		private Customer _customerAuthorizer;
		[DataMember]public Customer CustomerAuthorizer
		{
			get{ return _customerAuthorizer;}
			set{ _customerAuthorizer = value;}
		}
		private Customer _customer;
		[DataMember]public Customer Customer
		{
			get{ return _customer;}
			set{ _customer = value;}
		}
		private Company _company;
		[DataMember]public Company Company
		{
			get{ return _company;}
			set{ _company = value;}
		}
		private Category _category;
		[DataMember]public Category Category
		{
			get { return _category; }
			set { _category = value; }
		}
		private Group _group;
		[DataMember]public Group Group
		{
			get{ return _group;}
			set{ _group = value;}
		}
		private ChangeStatus _status;
		[DataMember]public ChangeStatus Status
		{
			get{ return _status;}
			set{ _status = value;}
		}
		private Impact _impact;
		[DataMember]public Impact Impact
		{
			get{ return _impact;}
			set{ _impact = value;}
		}
		private Urgency _urgency;
		[DataMember]public Urgency Urgency
		{
			get{ return _urgency;}
			set{ _urgency = value;}
		}
		private ServiceLevelAgreement _staticEffectiveSla;
		[DataMember]public ServiceLevelAgreement StaticEffectiveSla
		{
			get{ return _staticEffectiveSla;}
			set{ _staticEffectiveSla = value;}
		}
		/// <summary>
		/// Copied by the conversion under the same load-span test as the other scalar fields; when
		/// skipped it stays false.
		/// </summary>
		private bool _isPendingApproval;
		[DataMember] public bool IsPendingApproval
	    {
	        get { return _isPendingApproval; }
            set { _isPendingApproval = value; }
	    }
		/// <summary>
		/// Stays null when the conversion skips it; otherwise it holds the list returned by
		/// CustomFieldValueCollection.ConvertToApiList for the entity's collection.
		/// </summary>
		private List<CustomFieldValue> _customFields;
		[DataMember] public List<CustomFieldValue> CustomFields
		{
			get { return _customFields; }
			set { _customFields = value; }
		}
		/// <summary>
		/// This flag and the members down to HasChildren (the open-children, open-incidents and
		/// open-problem flags, IsWorkflowParent, the three result and resolution strings,
		/// IsSourceChange) are never assigned by the conversion operator, so a cast leaves them
		/// false or null.
		/// </summary>
		private bool _hasOpenChildren;
		[DataMember] public bool HasOpenChildren
		{
			get { return _hasOpenChildren; }
			set { _hasOpenChildren = value; }
		}
		private bool _hasOpenIncidents;
		[DataMember] public bool HasOpenIncidents
		{
			get { return _hasOpenIncidents; }
			set { _hasOpenIncidents = value; }
		}
		private bool _hasOpenProblem;
		[DataMember] public bool HasOpenProblem
		{
			get { return _hasOpenProblem; }
			set { _hasOpenProblem = value; }
		}
		private bool _isWorkflowParent;
		[DataMember] public bool IsWorkflowParent
		{
			get { return _isWorkflowParent; }
			set { _isWorkflowParent = value; }
		}
		private string _resultForChildren;
		[DataMember] public string ResultForChildren
		{
			get { return _resultForChildren; }
			set { _resultForChildren = value; }
		}
		private string _resolutionForIncidents;
		[DataMember] public string ResolutionForIncidents
		{
			get { return _resolutionForIncidents; }
			set { _resolutionForIncidents = value; }
		}
		private string _resolutionForProblem;
		[DataMember] public string ResolutionForProblem
		{
			get { return _resolutionForProblem; }
			set { _resolutionForProblem = value; }
		}
		private bool _isSourceChange;
		[DataMember] public bool IsSourceChange
		{
			get { return _isSourceChange; }
			set { _isSourceChange = value; }
		}
		private bool _hasChildren;
		[DataMember] public bool HasChildren
		{
			get { return _hasChildren; }
			set { _hasChildren = value; }
		}

		
		/// <summary>
		/// Builds the API contract from an internal entity field by field. Each guarded copy runs
		/// when the field's LoadSpan entry has Load set, or when its State is anything other than
		/// LoadSpanState.Loaded. So a field is skipped only when Load is false and State equals
		/// Loaded; skipped fields keep the defaults set above. The entity must be non-null, because
		/// Identifier and LoadSpan are read without a check.
		/// </summary>
		public static explicit operator Change(Fenvolia.cSupport.Entities.Change changeEntity)
		{
			Change c = new Change();

			// No load-span check here: the identifier is copied for every entity, so even a mostly
			// skipped conversion still identifies the record.
			c.Identifier = changeEntity.Identifier;
			// Worked cases for this test, which every field below repeats: Load=true copies the
			// value whatever the State is; Load=false with a State other than Loaded also copies
			// it; Load=false with State=Loaded leaves Number null.
			if (changeEntity.LoadSpan.Number.Load || changeEntity.LoadSpan.Number.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.Number = changeEntity.Number;
			if (changeEntity.LoadSpan.CreatedDate.Load || changeEntity.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.CreatedDate = changeEntity.CreatedDate;
			if (changeEntity.LoadSpan.ModifiedDate.Load || changeEntity.LoadSpan.ModifiedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.ModifiedDate = changeEntity.ModifiedDate;
			if (changeEntity.LoadSpan.ClosedDate.Load || changeEntity.LoadSpan.ClosedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.ClosedDate = changeEntity.ClosedDate;
			if (changeEntity.LoadSpan.AuthorizationDate.Load || changeEntity.LoadSpan.AuthorizationDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.AuthorizationDate = changeEntity.AuthorizationDate;
			if (changeEntity.LoadSpan.ScheduleImplementationDate.Load || changeEntity.LoadSpan.ScheduleImplementationDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.ScheduleImplementationDate = changeEntity.ScheduleImplementationDate;
			if (changeEntity.LoadSpan.ActualImplementationDate.Load || changeEntity.LoadSpan.ActualImplementationDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.ActualImplementationDate = changeEntity.ActualImplementationDate;
			if (changeEntity.LoadSpan.ReviewDate.Load || changeEntity.LoadSpan.ReviewDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.ReviewDate = changeEntity.ReviewDate;
			if (changeEntity.LoadSpan.DueDate.Load || changeEntity.LoadSpan.DueDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.DueDate = changeEntity.DueDate;

			if (changeEntity.LoadSpan.Reason.Load || changeEntity.LoadSpan.Reason.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.Reason = changeEntity.Reason;
			if (changeEntity.LoadSpan.Description.Load || changeEntity.LoadSpan.Description.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.Description = changeEntity.Description;
			if (changeEntity.LoadSpan.Results.Load || changeEntity.LoadSpan.Results.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.Results = changeEntity.Results;
			if (changeEntity.LoadSpan.CustomNumber.Load || changeEntity.LoadSpan.CustomNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.CustomNumber = changeEntity.CustomNumber;			
			// Goes through int so the internal and API enums are matched by numeric value; both
			// enums must keep the same numbers for a priority to survive the conversion, and
			// Source below depends on the same rule.
			if (changeEntity.LoadSpan.Priority.Load || changeEntity.LoadSpan.Priority.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.Priority = (IncidentPriority)(int) changeEntity.Priority;
			if (changeEntity.LoadSpan.Source.Load || changeEntity.LoadSpan.Source.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.Source = (IncidentSource)(int) changeEntity.Source;
			// Unlike Priority and Source, this is a single direct cast from the entity's
			// ChangeType to CustomChangeType, with no cast through int.
			if (changeEntity.LoadSpan.ChangeType.Load || changeEntity.LoadSpan.ChangeType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.ChangeType = (CustomChangeType) changeEntity.ChangeType;

			// Related objects from here down are turned into their API types by casting the
			// entity's value. Each cast runs only when the same load-span test passes; otherwise
			// the property stays null.
			if( changeEntity.LoadSpan.Assignee.Load || changeEntity.LoadSpan.Assignee.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.Assignee = (SupportRepresentative) changeEntity.Assignee;
			if (changeEntity.LoadSpan.PreviousAssignee.Load || changeEntity.LoadSpan.PreviousAssignee.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.PreviousAssignee = (SupportRepresentative)changeEntity.PreviousAssignee;
			if (changeEntity.LoadSpan.Author.Load || changeEntity.LoadSpan.Author.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.Author = (SupportRepresentative) changeEntity.Author;

			if( changeEntity.LoadSpan.ModifiedBy.Load || changeEntity.LoadSpan.ModifiedBy.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.ModifiedBy = (SupportRepresentative) changeEntity.ModifiedBy;
			if( changeEntity.LoadSpan.ClosedBy.Load || changeEntity.LoadSpan.ClosedBy.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.ClosedBy = (SupportRepresentative) changeEntity.ClosedBy;
			if( changeEntity.LoadSpan.Authorizer.Load || changeEntity.LoadSpan.Authorizer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.Authorizer = (SupportRepresentative) changeEntity.Authorizer;
			
			

			if( changeEntity.LoadSpan.CustomerAuthorizer.Load || changeEntity.LoadSpan.CustomerAuthorizer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.CustomerAuthorizer = (Customer) changeEntity.CustomerAuthorizer;
			if( changeEntity.LoadSpan.Customer.Load || changeEntity.LoadSpan.Customer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.Customer = (Customer) changeEntity.Customer;

			if( changeEntity.LoadSpan.Company.Load || changeEntity.LoadSpan.Company.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.Company = (Company) changeEntity.Company;
			
			if( changeEntity.LoadSpan.Category.Load || changeEntity.LoadSpan.Category.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.Category = (Category) changeEntity.Category;
			if( changeEntity.LoadSpan.Group.Load || changeEntity.LoadSpan.Group.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.Group = (Group) changeEntity.Group;
			if( changeEntity.LoadSpan.Status.Load || changeEntity.LoadSpan.Status.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.Status = (ChangeStatus) changeEntity.Status;

			if( changeEntity.LoadSpan.Impact.Load || changeEntity.LoadSpan.Impact.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.Impact = (Impact) changeEntity.Impact;
			if( changeEntity.LoadSpan.Urgency.Load || changeEntity.LoadSpan.Urgency.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.Urgency = (Urgency) changeEntity.Urgency;

			if( changeEntity.LoadSpan.StaticEffectiveSla.Load || changeEntity.LoadSpan.StaticEffectiveSla.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded )
				c.StaticEffectiveSla = (ServiceLevelAgreement)changeEntity.StaticEffectiveSla;

			if (changeEntity.LoadSpan.IsPendingApproval.Load || changeEntity.LoadSpan.IsPendingApproval.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.IsPendingApproval = changeEntity.IsPendingApproval;

			// The entity's custom field collection is handed to
			// CustomFieldValueCollection.ConvertToApiList, and the property takes whatever list it
			// returns.
			if (changeEntity.LoadSpan.CustomFields.Load || changeEntity.LoadSpan.CustomFields.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				c.CustomFields = Fenvolia.cSupport.Entities.Collections.CustomFieldValueCollection.ConvertToApiList(changeEntity.CustomFields);

			// The caller receives a new instance, with unmapped or skipped members still at their
			// defaults.
			return c;
		}
	}
}
