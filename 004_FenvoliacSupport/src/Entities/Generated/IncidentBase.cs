using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <remarks>Warning: This base class is generated. To add customizations, see the <see cref="Incident" /> object.</remarks>
	public abstract class IncidentBase : EntityBase
	{
		/// <summary>Initializes a new instance of the <see cref="Incident" /> object.</summary>
		/// <remarks>This creates a new instance which will be inserted into the database when SaveChanges() is called.</remarks>
		public IncidentBase()
			: this(default(int))
		{
		}

		/// <summary>Initializes a new instance of the <see cref="Incident" /> object.</summary>
		/// <param name="identifier">Database Identifier</param>
		public IncidentBase(int identifier)
			: this(identifier, default(IncidentLoadSpan))
		{
		}

		/// <summary>Initializes a new instance of the <see cref="Incident" /> class.</summary>
		/// <param name="identifier">Database Identifier</param>
		/// <param name="incidentLoadSpan">Determines the properties that will be lazy-loaded. If null, all properties will be lazy-loaded.</param>
		/// <remarks>This should only be called from a service.</remarks>
		public IncidentBase(int identifier, IncidentLoadSpan incidentLoadSpan)
			: base(identifier)
		{
			// A null span means nothing is known to be loaded. In that case every property starts
			// NotLoaded and loads on its first read.
			if (incidentLoadSpan == null)
			{
				loadSpan = new IncidentLoadSpan(false);
			}
			else
			{
				// The entity keeps a new span object built from the one given rather than the
				// given reference itself. State recorded on this incident is written to its own
				// span object.
				loadSpan = new IncidentLoadSpan(incidentLoadSpan);
			}
		}

		#region Optional Loading Functionality
		/// <summary>
		/// Each property's load state lives in this span: NotLoaded, Loaded, or Dirty. There is
		/// also a Load flag recording that a lazy load was requested. Linked entities share the
		/// matching child span.
		/// </summary>
		private IncidentLoadSpan loadSpan = null;

		/// <summary>Gets a value that determines what parts of this entity have been loaded from the database.</summary>
		/// <value>The load span.</value>
		/// <remarks>This value should only be used when passing this entity to <see cref="IncidentService.SaveChanges(Incident, bool)" />, or when passing a collection of entities to <see cref="IncidentService.SaveChanges(EntityCollection{Incident})" />.</remarks>
		public IncidentLoadSpan LoadSpan
		{
			get
			{
				// The field is only null before the constructor body has run, for example if it is
				// read from the base constructor. An all-lazy span is created then, and the
				// constructor body replaces it afterwards.
				if (loadSpan == null)
				{
					loadSpan = new IncidentLoadSpan(false);
				}

				// Every property reaches the span through this getter, so it never returns null.
				return loadSpan;
			}
		}
		#endregion

		#region Guid

		/// <summary>
		/// Column Description: Unique GUID for each incident/record
		/// </summary>
		protected System.Guid guid = System.Guid.Empty;

		/// <summary>
		/// Gets or sets the GUID for the incident. All incidents should have a unique GUID to keep them uniquely
		/// identified across databases. In replication scenarios if two records are created in different databases
		/// they should have different Guid values to allow both incidents to be imported into the other database.
		/// </summary>
		/// <remarks>
		/// Column Description: Unique GUID for each incident/record
		/// </remarks>
		public virtual System.Guid Guid
		{
			get
			{
				// There is no fill while IsLoading, so a getter read during population cannot
				// start a nested fill. New incidents have no database row to read from, so their
				// fields keep their initial values until set.
				if (!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Guid.Load)
					{
						// The log entry and the Load flag are written together. Once Load is true,
						// later reads that still find the property NotLoaded call Fill again
						// without logging again.
						LogLazyLoad();
						// The field is written directly here. This is safe because LoadSpan was
						// read in the condition above, and that read guarantees loadSpan is no
						// longer null.
						loadSpan.Guid.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.guid;
			}
			set
			{
				// This is checked before the load span or the field is touched, so a rejected set
				// changes neither.
				this.VerifyIsEditable();

				System.Guid newValue = value;

				if (IsLoading)
				{
					// Values written by the loading code record the property as Loaded, not Dirty,
					// so freshly loaded data is not reported as a change.
					LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// A NotLoaded property holds only its initial default, not the stored value,
					// so any assignment to it counts as a change. Once it is Loaded, assigning an
					// equal value leaves the state alone. Example: loaded 7, set 7, state stays
					// Loaded; set 8, state becomes Dirty.
					if (LoadSpan.Guid.State == LoadSpanState.NotLoaded || this.guid != newValue)
					{
						LoadSpan.Guid.SetState(LoadSpanState.Dirty);
					}
				}

				// The field is written even when the state does not change. On a Loaded or Dirty
				// property, assigning an equal value leaves the state alone and still overwrites
				// the field with that equal value.
				this.guid = newValue;
			}
		}
		#endregion

		#region RouteCount

		/// <summary>
		/// Column Description: Routing counter to keep track of the number of times this message is auto-reassigned. It is used to break the auto-reassignment cycle.
		/// </summary>
		protected int routeCount = default(int);

		/// <summary>
		/// Gets or sets the number of times the incident has been automatically reassigned. See
		/// IncidentAutoRouteLevel for routing information.
		/// </summary>
		/// <remarks>
		/// Column Description: Routing counter to keep track of the number of times this message is auto-reassigned. It is used to break the auto-reassignment cycle.
		/// </remarks>
		public virtual int RouteCount
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.RouteCount.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.RouteCount.Load)
					{
						LogLazyLoad();
						loadSpan.RouteCount.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// This class only stores the count. Nothing in it increments it or bounds it.
				return this.routeCount;
			}
			set
			{
				this.VerifyIsEditable();

				int newValue = value;

				if (IsLoading)
				{
					LoadSpan.RouteCount.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.RouteCount.State == LoadSpanState.NotLoaded || this.routeCount != newValue)
					{
						LoadSpan.RouteCount.SetState(LoadSpanState.Dirty);
					}
				}

				this.routeCount = newValue;
			}
		}
		#endregion

		#region ClosedDate

		/// <summary>
		/// Column Description: The time the incident was closed
		/// </summary>
		protected System.DateTime closedDate = System.DateTime.MinValue;

		/// <summary>
		/// Gets or sets the date the incident was closed. If the incident is re-opened, this value is removed.
		/// </summary>
		/// <remarks>
		/// Column Description: The time the incident was closed
		/// </remarks>
		public virtual System.DateTime ClosedDate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ClosedDate.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ClosedDate.Load)
					{
						LogLazyLoad();
						loadSpan.ClosedDate.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// A new incident reads DateTime.MinValue here until a value is set, because IsNew
				// skips the fill.
				return this.closedDate;
			}
			set
			{
				this.VerifyIsEditable();

				System.DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ClosedDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.ClosedDate.State == LoadSpanState.NotLoaded || this.closedDate != newValue)
					{
						LoadSpan.ClosedDate.SetState(LoadSpanState.Dirty);
					}
				}

				this.closedDate = newValue;
			}
		}
		#endregion

		#region CreatedDate

		/// <summary>
		/// Column Description: The time the incident was created or first saved to the database.
		/// </summary>
		protected System.DateTime createdDate = System.DateTime.MinValue;

		/// <summary>
		/// Gets the date and time the incident was first saved to the database or created.
		/// </summary>
		/// <value>The created date.</value>
		/// <remarks>
		/// Column Description: The time the incident was created or first saved to the database.
		/// </remarks>
		public virtual System.DateTime CreatedDate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();
						loadSpan.CreatedDate.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// CreatedDate has a public setter and the usual dirty check, so assigning a
				// different date outside loading marks it Dirty like any other field.
				return this.createdDate;
			}
			set
			{
				this.VerifyIsEditable();

				System.DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || this.createdDate != newValue)
					{
						LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
					}
				}

				this.createdDate = newValue;
			}
		}
		#endregion

		#region FollowupDate

		/// <summary>
		/// Column Description: The time the incident will become overdue
		/// </summary>
		protected System.DateTime followupDate = System.DateTime.MinValue;

		/// <summary>
		/// Gets or sets the followup date which is also the incident due date
		/// </summary>
		/// <remarks>
		/// Column Description: The time the incident will become overdue
		/// </remarks>
		public virtual System.DateTime FollowupDate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.FollowupDate.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.FollowupDate.Load)
					{
						LogLazyLoad();
						loadSpan.FollowupDate.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// FollowupDate is stored exactly as given. Nothing here checks it against
				// CreatedDate or any other date.
				return this.followupDate;
			}
			set
			{
				this.VerifyIsEditable();

				System.DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.FollowupDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.FollowupDate.State == LoadSpanState.NotLoaded || this.followupDate != newValue)
					{
						LoadSpan.FollowupDate.SetState(LoadSpanState.Dirty);
					}
				}

				this.followupDate = newValue;
			}
		}
		#endregion

		#region LastEscalationDate

		/// <summary>
		/// Column Description: The time the last escalation was sent
		/// </summary>
		protected System.DateTime lastEscalationDate = System.DateTime.MinValue;

		/// <summary>
		/// Gets the last time the incident was escalated. This value is removed when the incident is re-opened or an
		/// escalation is reversed. ("Normal" and "Emergency" escalations are considered reversed when their
		/// condition is no longer true).
		/// </summary>
		/// <remarks>
		/// Column Description: The time the last escalation was sent
		/// </remarks>
		public virtual System.DateTime LastEscalationDate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.LastEscalationDate.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.LastEscalationDate.Load)
					{
						LogLazyLoad();
						loadSpan.LastEscalationDate.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// Like the other dates, this keeps DateTime.MinValue until it is loaded or set.
				return this.lastEscalationDate;
			}
			set
			{
				this.VerifyIsEditable();

				System.DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.LastEscalationDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.LastEscalationDate.State == LoadSpanState.NotLoaded || this.lastEscalationDate != newValue)
					{
						LoadSpan.LastEscalationDate.SetState(LoadSpanState.Dirty);
					}
				}

				this.lastEscalationDate = newValue;
			}
		}
		#endregion

		#region ModifiedDate

		/// <summary>
		/// Column Description: The time the incident was last modified
		/// </summary>
		protected System.DateTime modifiedDate = System.DateTime.MinValue;

		/// <summary>
		/// Gets the date and time the incident was last modified.
		/// </summary>
		/// <value>The modified date.</value>
		/// <remarks>
		/// Column Description: The time the incident was last modified
		/// </remarks>
		public virtual System.DateTime ModifiedDate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ModifiedDate.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ModifiedDate.Load)
					{
						LogLazyLoad();
						loadSpan.ModifiedDate.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.modifiedDate;
			}
			set
			{
				this.VerifyIsEditable();

				System.DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ModifiedDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Unlike the other scalar setters, this does not compare old and new values.
					// Any assignment outside loading marks ModifiedDate as Dirty, even when it
					// writes back the same timestamp.
					LoadSpan.ModifiedDate.SetState(LoadSpanState.Dirty);
				}

				this.modifiedDate = newValue;
			}
		}
		#endregion

		#region Number

		/// <summary>
		/// Column Description: The support.Library generated number for the incident. This number is unique for each incident.
		/// </summary>
		protected string number = string.Empty;

		/// <summary>
		/// Gets or sets the unique number given to this incident. The number is generated automatically when a new incident is inserted.
		/// </summary>
		/// <remarks>
		/// Column Description: The support.Library generated number for the incident. This number is unique for each incident.
		/// </remarks>
		public virtual string Number
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Number.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Number.Load)
					{
						LogLazyLoad();
						loadSpan.Number.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.number;
			}
			set
			{
				this.VerifyIsEditable();

				// Null becomes an empty string and surrounding whitespace is removed before
				// comparing. Example: loaded "A-100", set "  A-100 ", state stays Loaded; set null
				// on a NotLoaded Number, the field becomes "" and the state becomes Dirty.
				string newValue = value == null ? String.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.Number.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Number.State == LoadSpanState.NotLoaded || this.number != newValue)
					{
						LoadSpan.Number.SetState(LoadSpanState.Dirty);
					}
				}

				this.number = newValue;
			}
		}
		#endregion

		#region IssueDescription

		/// <summary>
		/// Column Description: The description of the incident
		/// </summary>
		protected string issueDescription = string.Empty;

		/// <summary>
		/// Gets or sets the incident description. This may be the same as the incident's
		/// <see cref="ShortDescription" />.
		/// </summary>
		/// <remarks>
		/// Column Description: The description of the incident
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Description", false, false, false, false, 7)] 
		public virtual string IssueDescription
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IssueDescription.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.IssueDescription.Load)
					{
						LogLazyLoad();
						loadSpan.IssueDescription.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.issueDescription;
			}
			set
			{
				this.VerifyIsEditable();

				// The trimmed value is both compared and stored. Leading or trailing spaces in the
				// description are never kept, and a whitespace-only description is stored as an
				// empty string.
				string newValue = value == null ? String.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.IssueDescription.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.IssueDescription.State == LoadSpanState.NotLoaded || this.issueDescription != newValue)
					{
						LoadSpan.IssueDescription.SetState(LoadSpanState.Dirty);
					}
				}

				this.issueDescription = newValue;
			}
		}
		#endregion

		#region IssueResolution

		/// <summary>
		/// Column Description: The resolution that was provided for the incident
		/// </summary>
		protected string issueResolution = string.Empty;

		/// <summary>
		/// Gets or sets the incident resolution. In some languages this property is known as "Solution."
		/// </summary>
		/// <remarks>
		/// Column Description: The resolution that was provided for the incident
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Resolution", false, false, false, false, 8)] 
		public virtual string IssueResolution
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IssueResolution.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.IssueResolution.Load)
					{
						LogLazyLoad();
						loadSpan.IssueResolution.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.issueResolution;
			}
			set
			{
				this.VerifyIsEditable();

				// Null or padded text is normalized to a trimmed string before the change check,
				// as for the other text fields.
				string newValue = value == null ? String.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.IssueResolution.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.IssueResolution.State == LoadSpanState.NotLoaded || this.issueResolution != newValue)
					{
						LoadSpan.IssueResolution.SetState(LoadSpanState.Dirty);
					}
				}

				this.issueResolution = newValue;
			}
		}
		#endregion

		#region SlaPriorityWarningSent

		/// <summary>
		/// Column Description: Indicates whether the sla priority warning has been sent
		/// </summary>
		protected bool slaPriorityWarningSent = default(bool);

		/// <summary>
		/// Gets or sets a value indicating whether an SLA "priority change" warning has been sent.
		/// </summary>
		/// <remarks>
		/// Column Description: Indicates whether the sla priority warning has been sent
		/// </remarks>
		public virtual bool SlaPriorityWarningSent
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.SlaPriorityWarningSent.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.SlaPriorityWarningSent.Load)
					{
						LogLazyLoad();
						loadSpan.SlaPriorityWarningSent.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.slaPriorityWarningSent;
			}
			set
			{
				this.VerifyIsEditable();

				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.SlaPriorityWarningSent.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.SlaPriorityWarningSent.State == LoadSpanState.NotLoaded || this.slaPriorityWarningSent != newValue)
					{
						LoadSpan.SlaPriorityWarningSent.SetState(LoadSpanState.Dirty);
					}
				}

				this.slaPriorityWarningSent = newValue;
			}
		}
		#endregion

		#region SlaAutoReassignmentWarningSent

		/// <summary>
		/// Column Description: Indicates whether the sla auto-reassignment warning has been sent
		/// </summary>
		protected bool slaAutoReassignmentWarningSent = default(bool);

		/// <summary>
		/// Gets or sets a value indicating whether an SLA "auto-reassignment" warning has been sent.
		/// </summary>
		/// <remarks>
		/// Column Description: Indicates whether the sla auto-reassignment warning has been sent
		/// </remarks>
		public virtual bool SlaAutoReassignmentWarningSent
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.SlaAutoReassignmentWarningSent.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.SlaAutoReassignmentWarningSent.Load)
					{
						LogLazyLoad();
						loadSpan.SlaAutoReassignmentWarningSent.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.slaAutoReassignmentWarningSent;
			}
			set
			{
				this.VerifyIsEditable();

				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.SlaAutoReassignmentWarningSent.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.SlaAutoReassignmentWarningSent.State == LoadSpanState.NotLoaded || this.slaAutoReassignmentWarningSent != newValue)
					{
						LoadSpan.SlaAutoReassignmentWarningSent.SetState(LoadSpanState.Dirty);
					}
				}

				this.slaAutoReassignmentWarningSent = newValue;
			}
		}
		#endregion

		#region ScheduledConversionWarningSent

		/// <summary>
		/// Column Description: Indicates whether the scheduled conversion warning has been sent
		/// </summary>
		protected bool scheduledConversionWarningSent = default(bool);

		/// <summary>
		/// Gets or sets a value indicating whether a scheduled conversion warning has been sent
		/// </summary>
		/// <remarks>
		/// Column Description: Indicates whether the scheduled conversion warning has been sent
		/// </remarks>
		public virtual bool ScheduledConversionWarningSent
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ScheduledConversionWarningSent.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ScheduledConversionWarningSent.Load)
					{
						LogLazyLoad();
						loadSpan.ScheduledConversionWarningSent.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.scheduledConversionWarningSent;
			}
			set
			{
				this.VerifyIsEditable();

				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.ScheduledConversionWarningSent.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The flag only becomes Dirty when it actually changes on a loaded property,
					// or on any assignment while it is NotLoaded.
					if (LoadSpan.ScheduledConversionWarningSent.State == LoadSpanState.NotLoaded || this.scheduledConversionWarningSent != newValue)
					{
						LoadSpan.ScheduledConversionWarningSent.SetState(LoadSpanState.Dirty);
					}
				}

				this.scheduledConversionWarningSent = newValue;
			}
		}
		#endregion

		#region MissedEscalationsCount

		/// <summary>
		/// Column Description: The number of escalations that have been missed. When an incident is opened or modified and escalations are enabled
		/// the number of missed escalations is calculated based on the "escalations sent" record for the incident. Finally, bear in mind that the
		/// actual notification escalation is processed later by the sla agent.
		/// </summary>
		protected int missedEscalationsCount = default(int);

		/// <summary>
		/// Gets or sets the amount of missed SLA ("normal") escalations this incident has that occurred since the
		/// incident was last opened or modified. This property is based on the values determined when the incident
		/// is constructed or saved to the database (as opposed to a currently known value that has not been saved).
		/// </summary>
		/// <remarks>
		/// Column Description: The number of escalations that have been missed. When an incident is opened or modified and escalations are enabled
		/// the number of missed escalations is calculated based on the "escalations sent" record for the incident. Finally, bear in mind that the
		/// actual notification escalation is processed later by the sla agent.
		/// </remarks>
		public virtual int MissedEscalationsCount
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.MissedEscalationsCount.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.MissedEscalationsCount.Load)
					{
						LogLazyLoad();
						loadSpan.MissedEscalationsCount.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.missedEscalationsCount;
			}
			set
			{
				this.VerifyIsEditable();

				int newValue = value;

				if (IsLoading)
				{
					LoadSpan.MissedEscalationsCount.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.MissedEscalationsCount.State == LoadSpanState.NotLoaded || this.missedEscalationsCount != newValue)
					{
						LoadSpan.MissedEscalationsCount.SetState(LoadSpanState.Dirty);
					}
				}

				// The count is stored as given, with no range check. Negative values are accepted.
				this.missedEscalationsCount = newValue;
			}
		}
		#endregion

		#region MissedEmergencyEscalationsCount

		/// <summary>
		/// Column Description: The number of escalations that have been missed. When an incident is opened or modified and escalations are enabled
		/// the number of missed escalations is calculated based on the "escalations sent" record for the incident. Finally, bear in mind that the
		/// actual notification escalation is processed later by the sla agent.
		/// </summary>
		protected int missedEmergencyEscalationsCount = default(int);

		/// <summary>
		/// Gets or sets the amount of missed SLA "emergency" escalations this incident has that occurred since the
		/// incident was last opened or modified.
		/// </summary>
		/// <remarks>
		/// Column Description: The number of escalations that have been missed. When an incident is opened or modified and escalations are enabled
		/// the number of missed escalations is calculated based on the "escalations sent" record for the incident. Finally, bear in mind that the
		/// actual notification escalation is processed later by the sla agent.
		/// </remarks>
		public virtual int MissedEmergencyEscalationsCount
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.MissedEmergencyEscalationsCount.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.MissedEmergencyEscalationsCount.Load)
					{
						LogLazyLoad();
						loadSpan.MissedEmergencyEscalationsCount.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.missedEmergencyEscalationsCount;
			}
			set
			{
				this.VerifyIsEditable();

				int newValue = value;

				if (IsLoading)
				{
					LoadSpan.MissedEmergencyEscalationsCount.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.MissedEmergencyEscalationsCount.State == LoadSpanState.NotLoaded || this.missedEmergencyEscalationsCount != newValue)
					{
						LoadSpan.MissedEmergencyEscalationsCount.SetState(LoadSpanState.Dirty);
					}
				}

				// This has the same rule as MissedEscalationsCount: the value is stored as given,
				// and only a different value on a loaded property marks it Dirty.
				this.missedEmergencyEscalationsCount = newValue;
			}
		}
		#endregion

		#region GeneratedDate

		/// <summary>
		/// Column Description: The date the recurring incident was generated
		/// </summary>
		protected System.DateTime generatedDate = System.DateTime.MinValue;

		/// <summary>
		/// Gets or sets the generated date of the recurring incident.
		/// </summary>
		/// <remarks>
		/// Column Description: The date the recurring incident was generated
		/// </remarks>
		public virtual System.DateTime GeneratedDate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.GeneratedDate.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.GeneratedDate.Load)
					{
						LogLazyLoad();
						loadSpan.GeneratedDate.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.generatedDate;
			}
			set
			{
				this.VerifyIsEditable();

				System.DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.GeneratedDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.GeneratedDate.State == LoadSpanState.NotLoaded || this.generatedDate != newValue)
					{
						LoadSpan.GeneratedDate.SetState(LoadSpanState.Dirty);
					}
				}

				// GeneratedDate is stored as given. Nothing here checks it against CreatedDate.
				this.generatedDate = newValue;
			}
		}
		#endregion

		#region ConversionDate

		/// <summary>
		/// Column Description: The date a back-office ticket was converted to a front-office ticket
		/// </summary>
		protected System.DateTime conversionDate = System.DateTime.MinValue;

		/// <summary>
		/// Gets or sets the date this issue was converted from a back-office ticket to a front-office issue.
		/// </summary>
		/// <remarks>
		/// Column Description: The date a back-office ticket was converted to a front-office ticket
		/// </remarks>
		public virtual System.DateTime ConversionDate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ConversionDate.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ConversionDate.Load)
					{
						LogLazyLoad();
						loadSpan.ConversionDate.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.conversionDate;
			}
			set
			{
				this.VerifyIsEditable();

				System.DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ConversionDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.ConversionDate.State == LoadSpanState.NotLoaded || this.conversionDate != newValue)
					{
						LoadSpan.ConversionDate.SetState(LoadSpanState.Dirty);
					}
				}

				// ConversionDate keeps DateTime.MinValue on new incidents until it is set.
				this.conversionDate = newValue;
			}
		}
		#endregion

		#region CurrentApprovalWorkflowGuid

		/// <summary>
		/// Column Description: The GUID of the approval that's assigned to this incident, null if no approval is assigned
		/// </summary>
		protected System.Guid currentApprovalWorkflowGuid = System.Guid.Empty;

		/// <summary>
		/// Gets or sets the GUID of the workflow in charge of the approval process. This property is null if no
		/// approval (or "order") is assigned to this incident.
		/// </summary>
		/// <remarks>
		/// Column Description: The GUID of the approval that's assigned to this incident, null if no approval is assigned
		/// </remarks>
		public virtual System.Guid CurrentApprovalWorkflowGuid
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.CurrentApprovalWorkflowGuid.Load)
					{
						LogLazyLoad();
						loadSpan.CurrentApprovalWorkflowGuid.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.currentApprovalWorkflowGuid;
			}
			set
			{
				this.VerifyIsEditable();

				System.Guid newValue = value;

				if (IsLoading)
				{
					LoadSpan.CurrentApprovalWorkflowGuid.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.NotLoaded || this.currentApprovalWorkflowGuid != newValue)
					{
						LoadSpan.CurrentApprovalWorkflowGuid.SetState(LoadSpanState.Dirty);
					}
				}

				this.currentApprovalWorkflowGuid = newValue;
			}
		}
		#endregion

		#region IsCurrentApprovalCycleAdHoc

		/// <summary>
		/// Column Description: Determines whether the current approval cycle is an "adhoc" notification group. If it is not it must be a legacy
		/// approval system approval that must be processed with the legacy approval agent.
		/// </summary>
		protected bool isCurrentApprovalCycleAdHoc = default(bool);

		/// <summary>
		/// Gets or sets a value indicating whether the current approval cycle is an AdHoc approval cycle.
		/// </summary>
		/// <remarks>
		/// Column Description: Determines whether the current approval cycle is an "adhoc" notification group. If it is not it must be a legacy
		/// approval system approval that must be processed with the legacy approval agent.
		/// </remarks>
		public virtual bool IsCurrentApprovalCycleAdHoc
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.IsCurrentApprovalCycleAdHoc.Load)
					{
						LogLazyLoad();
						loadSpan.IsCurrentApprovalCycleAdHoc.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.isCurrentApprovalCycleAdHoc;
			}
			set
			{
				this.VerifyIsEditable();

				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.IsCurrentApprovalCycleAdHoc.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.NotLoaded || this.isCurrentApprovalCycleAdHoc != newValue)
					{
						LoadSpan.IsCurrentApprovalCycleAdHoc.SetState(LoadSpanState.Dirty);
					}
				}

				// As a plain bool with the usual check, assigning true twice marks the property
				// Dirty at most once per change from the loaded value.
				this.isCurrentApprovalCycleAdHoc = newValue;
			}
		}
		#endregion

		#region ShortDescription

		/// <summary>
		/// Column Description: A short description of the issue, usually used as a subject line
		/// </summary>
		protected string shortDescription = string.Empty;

		/// <summary>
		/// Gets or sets the short description of the incident. This short description may be the same as the
		/// <see cref="IssueDescription" /> (full description) on some incidents.
		/// </summary>
		/// <remarks>
		/// Column Description: A short description of the issue, usually used as a subject line
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Short Description", false, false, false, false, 6)] 
		public virtual string ShortDescription
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ShortDescription.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ShortDescription.Load)
					{
						LogLazyLoad();
						loadSpan.ShortDescription.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.shortDescription;
			}
			set
			{
				this.VerifyIsEditable();

				// Trimmed the same way as IssueDescription. This is done per property, so the two
				// descriptions are only equal if their trimmed texts match.
				string newValue = value == null ? String.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.ShortDescription.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.ShortDescription.State == LoadSpanState.NotLoaded || this.shortDescription != newValue)
					{
						LoadSpan.ShortDescription.SetState(LoadSpanState.Dirty);
					}
				}

				this.shortDescription = newValue;
			}
		}
		#endregion

		#region CustomNumber

		/// <summary>
		/// Column Description: Record number from 3rd party. This is not the id that is automatically generated.
		/// </summary>
		protected string customNumber = string.Empty;

		/// <summary>
		/// Gets or sets the custom number (also known as the "alternate number" in the user interface) for the customer.
		/// </summary>
		/// <remarks>
		/// Column Description: Record number from 3rd party. This is not the id that is automatically generated.
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Alternate Number", true, false, false, false, 14)] 
		public virtual string CustomNumber
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CustomNumber.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.CustomNumber.Load)
					{
						LogLazyLoad();
						loadSpan.CustomNumber.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.customNumber;
			}
			set
			{
				this.VerifyIsEditable();

				// A whitespace-only alternate number is stored as an empty string, and so is null.
				string newValue = value == null ? String.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.CustomNumber.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.CustomNumber.State == LoadSpanState.NotLoaded || this.customNumber != newValue)
					{
						LoadSpan.CustomNumber.SetState(LoadSpanState.Dirty);
					}
				}

				// The stored value is the trimmed one, so the next read returns it without any
				// leading or trailing spaces.
				this.customNumber = newValue;
			}
		}
		#endregion

		#region IsCourtesyTicket

		/// <summary>
		/// Column Description: Indicates whether the ticket is a "Courtesy Ticket"
		/// </summary>
		protected bool isCourtesyTicket = default(bool);

		/// <summary>
		/// Gets or sets a value indicating whether the incident is a courtesy ticket.
		/// </summary>
		/// <remarks>
		/// Column Description: Indicates whether the ticket is a "Courtesy Ticket"
		/// </remarks>
		public virtual bool IsCourtesyTicket
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IsCourtesyTicket.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.IsCourtesyTicket.Load)
					{
						LogLazyLoad();
						loadSpan.IsCourtesyTicket.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.isCourtesyTicket;
			}
			set
			{
				this.VerifyIsEditable();

				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.IsCourtesyTicket.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.IsCourtesyTicket.State == LoadSpanState.NotLoaded || this.isCourtesyTicket != newValue)
					{
						LoadSpan.IsCourtesyTicket.SetState(LoadSpanState.Dirty);
					}
				}

				// This bool follows the common rule. Re-setting the loaded value keeps the state
				// Loaded.
				this.isCourtesyTicket = newValue;
			}
		}
		#endregion

		#region TotalTimeWorked

		/// <summary>
		/// Column Description: The total amount of time collected by activities on this incident
		/// </summary>
		protected int totalTimeWorked = default(int);

		/// <summary>
		/// Gets the total amount of time (in hours) found on this incident's activities.
		/// </summary>
		/// <remarks>
		/// Column Description: The total amount of time collected by activities on this incident
		/// </remarks>
		public virtual int TotalTimeWorked
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.TotalTimeWorked.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.TotalTimeWorked.Load)
					{
						LogLazyLoad();
						loadSpan.TotalTimeWorked.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.totalTimeWorked;
			}
			internal set
			{
				this.VerifyIsEditable();

				int newValue = value;

				if (IsLoading)
				{
					LoadSpan.TotalTimeWorked.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// TotalTimeWorked can only receive a value while the entity is loading. This
					// throw happens after VerifyIsEditable and before the field is written, so a
					// rejected set leaves the stored value unchanged. The property can never
					// become Dirty through this setter.
					throw new InvalidOperationException("A set operation on the property can only be performed when loading the entity object.");
				}

				this.totalTimeWorked = newValue;
			}
		}
		#endregion

		#region CreatedRelatedProblem

		/// <summary>
		/// Column Description: Determines if a related problem has been created for this incident yet
		/// </summary>
		protected bool createdRelatedProblem = default(bool);

		/// <summary>
		/// Gets or sets a value indicating whether a related problem ticket has been created for this incident.
		/// </summary>
		/// <remarks>
		/// Column Description: Determines if a related problem has been created for this incident yet
		/// </remarks>
		public virtual bool CreatedRelatedProblem
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CreatedRelatedProblem.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.CreatedRelatedProblem.Load)
					{
						LogLazyLoad();
						loadSpan.CreatedRelatedProblem.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.createdRelatedProblem;
			}
			internal set
			{
				this.VerifyIsEditable();

				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.CreatedRelatedProblem.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// As with TotalTimeWorked, CreatedRelatedProblem can only be assigned while
					// loading. Any other assignment throws and leaves both the field and the load
					// state untouched.
					throw new InvalidOperationException("A set operation on the property can only be performed when loading the entity object.");
				}

				this.createdRelatedProblem = newValue;
			}
		}
		#endregion

		#region CurrentWorkflowGroup

		/// <summary>
		/// Column Description: The GUID of the notification group currently active on the incident. This attribute is populated
		/// preemptively when escalations or reminders are scheduled. ("Currently Active" meaning when the escalation currently being
		/// processed... not the "current day/time").
		/// </summary>
		protected System.Guid currentWorkflowGroup = System.Guid.Empty;

		/// <summary>
		/// Gets the Guid of the current notification group. This property will be null if no notification group
		/// is currently determined to be relevant to this incident's issue level.
		/// </summary>
		/// <remarks>
		/// Column Description: The GUID of the notification group currently active on the incident. This attribute is populated
		/// preemptively when escalations or reminders are scheduled. ("Currently Active" meaning when the escalation currently being
		/// processed... not the "current day/time").
		/// </remarks>
		public virtual System.Guid CurrentWorkflowGroup
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CurrentWorkflowGroup.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.CurrentWorkflowGroup.Load)
					{
						LogLazyLoad();
						loadSpan.CurrentWorkflowGroup.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.currentWorkflowGroup;
			}
			internal set
			{
				this.VerifyIsEditable();

				System.Guid newValue = value;

				if (IsLoading)
				{
					LoadSpan.CurrentWorkflowGroup.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// CurrentWorkflowGroup follows the same rule: it can only be set during
					// loading, and it can never be marked Dirty here.
					throw new InvalidOperationException("A set operation on the property can only be performed when loading the entity object.");
				}

				this.currentWorkflowGroup = newValue;
			}
		}
		#endregion

		#region AutoRouteLevel

		protected IncidentAutoRouteLevel autoRouteLevel = IncidentAutoRouteLevel.Null;

		/// <summary>
		/// Gets or sets a value on how aggressively this incident should be routed.
		/// </summary>
		public virtual IncidentAutoRouteLevel AutoRouteLevel
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AutoRouteLevel.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.AutoRouteLevel.Load)
					{
						LogLazyLoad();
						loadSpan.AutoRouteLevel.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.autoRouteLevel;
			}
			set
			{
				this.VerifyIsEditable();

				IncidentAutoRouteLevel newValue = value;

				if (IsLoading)
				{
					LoadSpan.AutoRouteLevel.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.AutoRouteLevel.State == LoadSpanState.NotLoaded || this.autoRouteLevel != newValue)
					{
						LoadSpan.AutoRouteLevel.SetState(LoadSpanState.Dirty);
					}
				}

				// Any value of the enum's underlying type is accepted here, including numbers with
				// no named member. The default before loading is Unknown.
				this.autoRouteLevel = newValue;
			}
		}
		#endregion

		#region Priority

		/// <summary>
		/// Column Description: Priority level, used to determine SLAs
		/// </summary>
		protected IncidentPriority priority = IncidentPriority.Null;

		/// <summary>
		/// Gets or sets the incident priority.
		/// </summary>
		/// <remarks>
		/// Column Description: Priority level, used to determine SLAs
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Priority", true, false, 0)] 
		public virtual IncidentPriority Priority
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Priority.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Priority.Load)
					{
						LogLazyLoad();
						loadSpan.Priority.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.priority;
			}
			set
			{
				this.VerifyIsEditable();

				IncidentPriority newValue = value;

				if (IsLoading)
				{
					LoadSpan.Priority.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Priority.State == LoadSpanState.NotLoaded || this.priority != newValue)
					{
						LoadSpan.Priority.SetState(LoadSpanState.Dirty);
					}
				}

				// Priority is compared by value, so assigning the current priority again does not
				// mark the property Dirty.
				this.priority = newValue;
			}
		}
		#endregion

		#region Source

		/// <summary>
		/// Column Description: How did this customer contact us? By phone, email, website, or sys-generated?
		/// </summary>
		protected IncidentSource source = IncidentSource.Null;

		/// <summary>
		/// Gets or sets the source from which this incident originated.
		/// </summary>
		/// <remarks>
		/// Column Description: How did this customer contact us? By phone, email, website, or sys-generated?
		/// </remarks>
		public virtual IncidentSource Source
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Source.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Source.Load)
					{
						LogLazyLoad();
						loadSpan.Source.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.source;
			}
			set
			{
				this.VerifyIsEditable();

				IncidentSource newValue = value;

				if (IsLoading)
				{
					LoadSpan.Source.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Source.State == LoadSpanState.NotLoaded || this.source != newValue)
					{
						LoadSpan.Source.SetState(LoadSpanState.Dirty);
					}
				}

				this.source = newValue;
			}
		}
		#endregion

		#region SlaClosureNotificationStatus

		/// <summary>
		/// Column Description: Incident closure notification status (meaning: not sent, needs to be sent, given notice that it will be
		/// sent, or already sent)
		/// </summary>
		protected IncidentClosureNotificationStatus slaClosureNotificationStatus = IncidentClosureNotificationStatus.Null;

		/// <summary>
		/// Gets or sets the closure notification status.
		/// </summary>
		/// <value>The sla closure notification status.</value>
		/// <remarks>
		/// Column Description: Incident closure notification status (meaning: not sent, needs to be sent, given notice that it will be
		/// sent, or already sent)
		/// </remarks>
		public virtual IncidentClosureNotificationStatus SlaClosureNotificationStatus
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.SlaClosureNotificationStatus.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.SlaClosureNotificationStatus.Load)
					{
						LogLazyLoad();
						loadSpan.SlaClosureNotificationStatus.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				return this.slaClosureNotificationStatus;
			}
			set
			{
				this.VerifyIsEditable();

				IncidentClosureNotificationStatus newValue = value;

				if (IsLoading)
				{
					LoadSpan.SlaClosureNotificationStatus.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.SlaClosureNotificationStatus.State == LoadSpanState.NotLoaded || this.slaClosureNotificationStatus != newValue)
					{
						LoadSpan.SlaClosureNotificationStatus.SetState(LoadSpanState.Dirty);
					}
				}

				// Assigning the current status again leaves the property's state unchanged, as for
				// the other enum-backed fields.
				this.slaClosureNotificationStatus = newValue;
			}
		}
		#endregion

		#region Assignee

		/// <summary>
		/// Column Description:	The persons responsible for serving this call.
		/// </summary>
		protected SupportRepresentative assignee;

		/// <summary>
		/// Gets or sets the assigned support representative. Note that assignment may be to either a
		/// <see cref="Group" />, <see cref="SupportRepresentative" />, or both.
		/// </summary>
		/// <value>The assignee.</value>
		/// <remarks>
		/// Column Description:	The persons responsible for serving this call.
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Assignee", true, false, 4)] 
		public virtual SupportRepresentative Assignee
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Assignee.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Assignee.Load)
					{
						LogLazyLoad();
						// Reaching the span through the property rather than the field also works
						// here. The condition above has already created the span if it was
						// missing.
						LoadSpan.Assignee.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// Relation getters never return null. When nothing was loaded, or the field was
				// set to null, a new empty instance is created here and kept, so later reads
				// return that same placeholder. Creating it does not change the load state, so it
				// is never reported as Dirty. It runs after the fill attempt, so a value the fill
				// supplied wins over the placeholder.
				if ((object)assignee == null)
				{
					assignee = new SupportRepresentative();
					// The placeholder's own span is merged into this incident's span before the
					// placeholder is pointed at it. Reversing the two steps would merge the span
					// into itself and drop whatever state the placeholder started with.
					LoadSpan.Assignee.Merge(assignee.LoadSpan);
					assignee.SetLoadSpan(LoadSpan.Assignee);
					// Placeholders are locked like assigned children. Edits have to go through the
					// incident's setter, not through the object this getter returns.
					assignee.SetReadOnly();
				}

				return this.assignee;
			}
			set
			{
				this.VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (IsLoading)
				{
					LoadSpan.Assignee.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The cast to object makes this a reference comparison, so any == overload on
					// the entity type is bypassed. A different instance for the same database row
					// still marks the property Dirty, while assigning the very same instance again
					// leaves the state as it was.
					if (LoadSpan.Assignee.State == LoadSpanState.NotLoaded || (object)this.assignee != newValue)
					{
						LoadSpan.Assignee.SetState(LoadSpanState.Dirty);
					}
				}

				// Null is accepted and stored, and outside loading it counts as a change. The next
				// read of Assignee then returns a fresh empty read-only placeholder rather than
				// null.
				this.assignee = newValue;
				if ((object)this.assignee != null)
				{
					// The merge is skipped when the child already uses this incident's span, for
					// example when the placeholder from the getter or the current value is
					// assigned again. Otherwise a span would be merged into itself.
					if (!ReferenceEquals(this.assignee.LoadSpan, LoadSpan.Assignee))
					{
						LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
						this.assignee.SetLoadSpan(LoadSpan.Assignee);
					}
					// The instance passed in is changed by the assignment. It now shares this
					// incident's span and is locked read-only, even if the incident itself stays
					// editable, so the caller can no longer edit that object directly.
					this.assignee.SetReadOnly();
				}
			}
		}
		#endregion

		#region PreviousAssignee

		/// <summary>
		/// Column Description:	The person last responsible for serving this call.
		/// </summary>
		protected SupportRepresentative previousAssignee;

		/// <summary>
		/// Gets or sets the previous assignee. This value is used to avoid tickets bouncing between two
		/// representatives in an automatic reassignment scenario.
		/// </summary>
		/// <value>The previous assignee.</value>
		/// <remarks>
		/// Column Description:	The person last responsible for serving this call.
		/// </remarks>
		public virtual SupportRepresentative PreviousAssignee
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.PreviousAssignee.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.PreviousAssignee.Load)
					{
						LogLazyLoad();
						// Setting Load only once keeps the lazy-load log entry to a single one per
						// property on each incident.
						LoadSpan.PreviousAssignee.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// PreviousAssignee follows the same placeholder rule as Assignee, so comparisons
				// against it never hit a null reference.
				if ((object)previousAssignee == null)
				{
					previousAssignee = new SupportRepresentative();
					LoadSpan.PreviousAssignee.Merge(previousAssignee.LoadSpan);
					previousAssignee.SetLoadSpan(LoadSpan.PreviousAssignee);
					previousAssignee.SetReadOnly();
				}

				return this.previousAssignee;
			}
			set
			{
				this.VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (IsLoading)
				{
					LoadSpan.PreviousAssignee.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.PreviousAssignee.State == LoadSpanState.NotLoaded || (object)this.previousAssignee != newValue)
					{
						LoadSpan.PreviousAssignee.SetState(LoadSpanState.Dirty);
					}
				}

				this.previousAssignee = newValue;
				if ((object)this.previousAssignee != null)
				{
					if (!ReferenceEquals(this.previousAssignee.LoadSpan, LoadSpan.PreviousAssignee))
					{
						LoadSpan.PreviousAssignee.Merge(this.previousAssignee.LoadSpan);
						this.previousAssignee.SetLoadSpan(LoadSpan.PreviousAssignee);
					}
					// The instance assigned as previous assignee is locked and rebound to this
					// incident's span, just like Assignee.
					this.previousAssignee.SetReadOnly();
				}
			}
		}
		#endregion

		#region Author

		/// <summary>
		/// Column Description: The person who submitted or entered the call.
		/// </summary>
		protected SupportRepresentative author;

		/// <summary>
		/// Gets or sets the person who created this incident. In a case where the request was submitted through
		/// a web site this property will be null, unless one is specified behind the scenes.
		/// </summary>
		/// <remarks>
		/// Column Description: The person who submitted or entered the call.
		/// </remarks>
		public virtual SupportRepresentative Author
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Author.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Author.Load)
					{
						LogLazyLoad();
						LoadSpan.Author.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// Author is never returned as null. An incident with no author yields an empty
				// read-only SupportRepresentative.
				if ((object)author == null)
				{
					author = new SupportRepresentative();
					LoadSpan.Author.Merge(author.LoadSpan);
					author.SetLoadSpan(LoadSpan.Author);
					author.SetReadOnly();
				}

				return this.author;
			}
			set
			{
				this.VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (IsLoading)
				{
					LoadSpan.Author.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Author.State == LoadSpanState.NotLoaded || (object)this.author != newValue)
					{
						LoadSpan.Author.SetState(LoadSpanState.Dirty);
					}
				}

				this.author = newValue;
				if ((object)this.author != null)
				{
					if (!ReferenceEquals(this.author.LoadSpan, LoadSpan.Author))
					{
						LoadSpan.Author.Merge(this.author.LoadSpan);
						this.author.SetLoadSpan(LoadSpan.Author);
					}
					// The author instance is locked when assigned, so edits to it must happen
					// before it is attached.
					this.author.SetReadOnly();
				}
			}
		}
		#endregion

		#region ModifiedBy

		/// <summary>
		/// Column Description: The person who last modified the call.
		/// </summary>
		protected SupportRepresentative modifiedBy;

		/// <summary>
		/// Gets the person who last modified this incident.
		/// </summary>
		/// <value>The modified by.</value>
		/// <remarks>
		/// Column Description: The person who last modified the call.
		/// </remarks>
		public virtual SupportRepresentative ModifiedBy
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ModifiedBy.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ModifiedBy.Load)
					{
						LogLazyLoad();
						LoadSpan.ModifiedBy.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				if ((object)modifiedBy == null)
				{
					modifiedBy = new SupportRepresentative();
					LoadSpan.ModifiedBy.Merge(modifiedBy.LoadSpan);
					modifiedBy.SetLoadSpan(LoadSpan.ModifiedBy);
					modifiedBy.SetReadOnly();
				}

				return this.modifiedBy;
			}
			set
			{
				this.VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (IsLoading)
				{
					LoadSpan.ModifiedBy.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Like ModifiedDate, ModifiedBy becomes Dirty on every assignment outside
					// loading. There is no reference comparison, so reassigning the current
					// representative still counts as a change. The linking and locking below still
					// apply as for the other relations.
					LoadSpan.ModifiedBy.SetState(LoadSpanState.Dirty);
				}

				this.modifiedBy = newValue;
				if ((object)this.modifiedBy != null)
				{
					if (!ReferenceEquals(this.modifiedBy.LoadSpan, LoadSpan.ModifiedBy))
					{
						LoadSpan.ModifiedBy.Merge(this.modifiedBy.LoadSpan);
						this.modifiedBy.SetLoadSpan(LoadSpan.ModifiedBy);
					}
					this.modifiedBy.SetReadOnly();
				}
			}
		}
		#endregion

		#region ClosedBy

		/// <summary>
		/// Column Description: The person that closed this call
		/// </summary>
		protected SupportRepresentative closedBy;

		/// <summary>
		/// Gets the support representative who closed this incident. This property will be set back to null when
		/// the incident is reopened. 
		/// </summary>
		/// <value>The closed by.</value>
		/// <remarks>
		/// Column Description: The person that closed this call
		/// </remarks>
		public virtual SupportRepresentative ClosedBy
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ClosedBy.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ClosedBy.Load)
					{
						LogLazyLoad();
						LoadSpan.ClosedBy.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// When no closing representative is stored, the result is an empty read-only
				// SupportRepresentative rather than null.
				if ((object)closedBy == null)
				{
					closedBy = new SupportRepresentative();
					LoadSpan.ClosedBy.Merge(closedBy.LoadSpan);
					closedBy.SetLoadSpan(LoadSpan.ClosedBy);
					closedBy.SetReadOnly();
				}

				return this.closedBy;
			}
			set
			{
				this.VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (IsLoading)
				{
					LoadSpan.ClosedBy.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.ClosedBy.State == LoadSpanState.NotLoaded || (object)this.closedBy != newValue)
					{
						LoadSpan.ClosedBy.SetState(LoadSpanState.Dirty);
					}
				}

				this.closedBy = newValue;
				if ((object)this.closedBy != null)
				{
					if (!ReferenceEquals(this.closedBy.LoadSpan, LoadSpan.ClosedBy))
					{
						LoadSpan.ClosedBy.Merge(this.closedBy.LoadSpan);
						this.closedBy.SetLoadSpan(LoadSpan.ClosedBy);
					}
					// Assigning null here is allowed. The next read then yields an empty read-only
					// representative rather than null.
					this.closedBy.SetReadOnly();
				}
			}
		}
		#endregion

		#region Customer

		/// <summary>
		/// Column Description: The (primary) contact for this incident
		/// </summary>
		protected Customer customer;

		/// <summary>
		/// Gets or sets the primary customer (the person that either submitted the request or was listed as the one
		/// with the issue). This is the first customer in the incident's list of customers, not all customers, not
		/// all company employees, and also does no cover incidents without any customers (which may happen in very
		/// rare cases).
		/// </summary>
		/// <value>The customer.</value>
		/// <remarks>
		/// Column Description: The (primary) contact for this incident
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Customer", true, false, 2)] 
		public virtual Customer Customer
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Customer.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Customer.Load)
					{
						LogLazyLoad();
						LoadSpan.Customer.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// Customer is never null when read. An incident stored without a customer yields
				// an empty read-only Customer.
				if ((object)customer == null)
				{
					customer = new Customer();
					LoadSpan.Customer.Merge(customer.LoadSpan);
					customer.SetLoadSpan(LoadSpan.Customer);
					customer.SetReadOnly();
				}

				return this.customer;
			}
			set
			{
				this.VerifyIsEditable();

				Customer newValue = value;

				if (IsLoading)
				{
					LoadSpan.Customer.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Customer.State == LoadSpanState.NotLoaded || (object)this.customer != newValue)
					{
						LoadSpan.Customer.SetState(LoadSpanState.Dirty);
					}
				}

				this.customer = newValue;
				if ((object)this.customer != null)
				{
					if (!ReferenceEquals(this.customer.LoadSpan, LoadSpan.Customer))
					{
						LoadSpan.Customer.Merge(this.customer.LoadSpan);
						this.customer.SetLoadSpan(LoadSpan.Customer);
					}
					// The customer object passed in is locked by this assignment and shares the
					// incident's span from here on.
					this.customer.SetReadOnly();
				}
			}
		}
		#endregion

		#region Company

		/// <summary>
		/// Column Description: The company related to the call
		/// </summary>
		protected Company company;

		/// <summary>
		/// Gets or sets the company for which this issue applies to.
		/// </summary>
		/// <value>The company.</value>
		/// <remarks>
		/// Column Description: The company related to the call
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Company", false, false, 16)] 
		public virtual Company Company
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Company.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Company.Load)
					{
						LogLazyLoad();
						LoadSpan.Company.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				if ((object)company == null)
				{
					company = new Company();
					LoadSpan.Company.Merge(company.LoadSpan);
					company.SetLoadSpan(LoadSpan.Company);
					company.SetReadOnly();
				}

				return this.company;
			}
			set
			{
				this.VerifyIsEditable();

				Company newValue = value;

				if (IsLoading)
				{
					LoadSpan.Company.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Company.State == LoadSpanState.NotLoaded || (object)this.company != newValue)
					{
						LoadSpan.Company.SetState(LoadSpanState.Dirty);
					}
				}

				this.company = newValue;
				if ((object)this.company != null)
				{
					if (!ReferenceEquals(this.company.LoadSpan, LoadSpan.Company))
					{
						LoadSpan.Company.Merge(this.company.LoadSpan);
						this.company.SetLoadSpan(LoadSpan.Company);
					}
					// Company is locked here regardless of whether the incident is read-only.
					this.company.SetReadOnly();
				}
			}
		}
		#endregion

		#region Category

		/// <summary>
		/// Column Description: The category for the call
		/// </summary>
		protected Category category;

		/// <summary>
		/// Gets or sets the category applied to this incident.
		/// </summary>
		/// <value>The category.</value>
		/// <remarks>
		/// Column Description: The category for the call
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Category", true, false, 3)] 
		public virtual Category Category
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Category.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Category.Load)
					{
						LogLazyLoad();
						LoadSpan.Category.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				if ((object)category == null)
				{
					category = new Category();
					LoadSpan.Category.Merge(category.LoadSpan);
					category.SetLoadSpan(LoadSpan.Category);
					category.SetReadOnly();
				}

				return this.category;
			}
			set
			{
				this.VerifyIsEditable();

				Category newValue = value;

				if (IsLoading)
				{
					LoadSpan.Category.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Category.State == LoadSpanState.NotLoaded || (object)this.category != newValue)
					{
						LoadSpan.Category.SetState(LoadSpanState.Dirty);
					}
				}

				this.category = newValue;
				if ((object)this.category != null)
				{
					if (!ReferenceEquals(this.category.LoadSpan, LoadSpan.Category))
					{
						LoadSpan.Category.Merge(this.category.LoadSpan);
						this.category.SetLoadSpan(LoadSpan.Category);
					}
					// The category object passed in becomes read-only as part of being attached.
					this.category.SetReadOnly();
				}
			}
		}
		#endregion

		#region Group

		/// <summary>
		/// Column Description: The group (department) for serving this call
		/// </summary>
		protected Group group;

		/// <summary>
		/// Gets or sets the group associated with this incident. This is the group to which the incident
		/// has been transferred, or an empty entity if it has not been transferred.
		/// </summary>
		/// <value>The group.</value>
		/// <remarks>
		/// Column Description: The group (department) for serving this call
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Group", true, false, 5)] 
		public virtual Group Group
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Group.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Group.Load)
					{
						LogLazyLoad();
						LoadSpan.Group.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// With no group set, an empty Group entity comes back rather than null, which
				// matches the property's documentation.
				if ((object)group == null)
				{
					group = new Group();
					LoadSpan.Group.Merge(group.LoadSpan);
					group.SetLoadSpan(LoadSpan.Group);
					group.SetReadOnly();
				}

				return this.group;
			}
			set
			{
				this.VerifyIsEditable();

				Group newValue = value;

				if (IsLoading)
				{
					LoadSpan.Group.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Group.State == LoadSpanState.NotLoaded || (object)this.group != newValue)
					{
						LoadSpan.Group.SetState(LoadSpanState.Dirty);
					}
				}

				this.group = newValue;
				if ((object)this.group != null)
				{
					if (!ReferenceEquals(this.group.LoadSpan, LoadSpan.Group))
					{
						LoadSpan.Group.Merge(this.group.LoadSpan);
						this.group.SetLoadSpan(LoadSpan.Group);
					}
					// Assigning the group that this getter returned as a placeholder is allowed.
					// Its span already matches, so only the lock is applied again.
					this.group.SetReadOnly();
				}
			}
		}
		#endregion

		#region Template

		/// <summary>
		/// Column Description: A template by which each incident can inherit global attributes from
		/// </summary>
		protected IncidentTemplate template;

		/// <summary>
		/// Gets or sets the incident template. Usually this is used to initialize the incident to its default state.
		/// </summary>
		/// <value>The template.</value>
		/// <remarks>
		/// Column Description: A template by which each incident can inherit global attributes from
		/// </remarks>
		public virtual IncidentTemplate Template
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Template.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Template.Load)
					{
						LogLazyLoad();
						LoadSpan.Template.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				if ((object)template == null)
				{
					template = new IncidentTemplate();
					LoadSpan.Template.Merge(template.LoadSpan);
					template.SetLoadSpan(LoadSpan.Template);
					template.SetReadOnly();
				}

				return this.template;
			}
			set
			{
				this.VerifyIsEditable();

				IncidentTemplate newValue = value;

				if (IsLoading)
				{
					LoadSpan.Template.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Template.State == LoadSpanState.NotLoaded || (object)this.template != newValue)
					{
						LoadSpan.Template.SetState(LoadSpanState.Dirty);
					}
				}

				this.template = newValue;
				if ((object)this.template != null)
				{
					if (!ReferenceEquals(this.template.LoadSpan, LoadSpan.Template))
					{
						LoadSpan.Template.Merge(this.template.LoadSpan);
						this.template.SetLoadSpan(LoadSpan.Template);
					}
					// As with every relation here, assigning a template also locks it, so later
					// edits to that template object have to be made outside this incident.
					this.template.SetReadOnly();
				}
			}
		}
		#endregion

		#region Status

		/// <summary>
		/// Column Description: The status by which to identify the current status of the call: awaiting follow-up,
		/// unassigned, on hold, closed, open, waiting on invoice, etc.
		/// </summary>
		protected IncidentStatus status;

		/// <summary>
		/// Gets or sets the incident status.
		/// </summary>
		/// <value>The status.</value>
		/// <remarks>
		/// Column Description: The status by which to identify the current status of the call: awaiting follow-up,
		/// unassigned, on hold, closed, open, waiting on invoice, etc.
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Status", true, false, 1)] 
		public virtual IncidentStatus Status
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Status.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Status.Load)
					{
						LogLazyLoad();
						LoadSpan.Status.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// Status is never null when read. An incident with no stored status returns an
				// empty, read-only IncidentStatus here.
				if ((object)status == null)
				{
					status = new IncidentStatus();
					LoadSpan.Status.Merge(status.LoadSpan);
					status.SetLoadSpan(LoadSpan.Status);
					status.SetReadOnly();
				}

				return this.status;
			}
			set
			{
				this.VerifyIsEditable();

				IncidentStatus newValue = value;

				if (IsLoading)
				{
					LoadSpan.Status.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Status.State == LoadSpanState.NotLoaded || (object)this.status != newValue)
					{
						LoadSpan.Status.SetState(LoadSpanState.Dirty);
					}
				}

				this.status = newValue;
				if ((object)this.status != null)
				{
					if (!ReferenceEquals(this.status.LoadSpan, LoadSpan.Status))
					{
						// The merge folds the incoming status's span state into this incident's
						// child span before the status is repointed, so that state is not lost.
						LoadSpan.Status.Merge(this.status.LoadSpan);
						this.status.SetLoadSpan(LoadSpan.Status);
					}
					this.status.SetReadOnly();
				}
			}
		}
		#endregion

		#region CurrentSlaMatrix

		/// <summary>
		/// Column Description: The current SLA matrix (configuration) assigned to this incident
		/// </summary>
		protected ServiceLevelAgreementMatrix currentSlaMatrix;

		/// <summary>
		/// Gets or sets the currently active sla matrix (the sla matrix entity determines which sla to process).
		/// </summary>
		/// <value>The current sla matrix.</value>
		/// <remarks>
		/// Column Description: The current SLA matrix (configuration) assigned to this incident
		/// </remarks>
		public virtual ServiceLevelAgreementMatrix CurrentSlaMatrix
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CurrentSlaMatrix.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.CurrentSlaMatrix.Load)
					{
						LogLazyLoad();
						LoadSpan.CurrentSlaMatrix.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// An empty matrix is returned instead of null when none is assigned or loaded.
				// Assignments through the setter below lock the matrix read-only.
				if ((object)currentSlaMatrix == null)
				{
					currentSlaMatrix = new ServiceLevelAgreementMatrix();
					LoadSpan.CurrentSlaMatrix.Merge(currentSlaMatrix.LoadSpan);
					currentSlaMatrix.SetLoadSpan(LoadSpan.CurrentSlaMatrix);
					currentSlaMatrix.SetReadOnly();
				}

				return this.currentSlaMatrix;
			}
			set
			{
				this.VerifyIsEditable();

				ServiceLevelAgreementMatrix newValue = value;

				if (IsLoading)
				{
					LoadSpan.CurrentSlaMatrix.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.CurrentSlaMatrix.State == LoadSpanState.NotLoaded || (object)this.currentSlaMatrix != newValue)
					{
						LoadSpan.CurrentSlaMatrix.SetState(LoadSpanState.Dirty);
					}
				}

				this.currentSlaMatrix = newValue;
				if ((object)this.currentSlaMatrix != null)
				{
					if (!ReferenceEquals(this.currentSlaMatrix.LoadSpan, LoadSpan.CurrentSlaMatrix))
					{
						// The matrix is rebound to this incident's span only when it carries a
						// different span object. Otherwise only the lock is reapplied.
						LoadSpan.CurrentSlaMatrix.Merge(this.currentSlaMatrix.LoadSpan);
						this.currentSlaMatrix.SetLoadSpan(LoadSpan.CurrentSlaMatrix);
					}
					this.currentSlaMatrix.SetReadOnly();
				}
			}
		}
		#endregion

		#region CurrentAcknowledgment

		/// <summary>
		/// Gets the current acknowledgment for the incident. This property will be set to null when this incident
		/// is reset (by command via "DownAgent" or by escalation).
		/// </summary>
		/// <value>The current acknowledgment.</value>
		protected Acknowledgment currentAcknowledgment;

		/// <summary>
		/// Gets or sets the current acknowledgment if one exists.
		/// </summary>
		public virtual Acknowledgment CurrentAcknowledgment
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CurrentAcknowledgment.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.CurrentAcknowledgment.Load)
					{
						LogLazyLoad();
						LoadSpan.CurrentAcknowledgment.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// With no acknowledgment, an empty read-only Acknowledgment is returned instead of
				// null.
				if ((object)currentAcknowledgment == null)
				{
					currentAcknowledgment = new Acknowledgment();
					LoadSpan.CurrentAcknowledgment.Merge(currentAcknowledgment.LoadSpan);
					currentAcknowledgment.SetLoadSpan(LoadSpan.CurrentAcknowledgment);
					currentAcknowledgment.SetReadOnly();
				}

				return this.currentAcknowledgment;
			}
			set
			{
				this.VerifyIsEditable();

				Acknowledgment newValue = value;

				if (IsLoading)
				{
					LoadSpan.CurrentAcknowledgment.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.CurrentAcknowledgment.State == LoadSpanState.NotLoaded || (object)this.currentAcknowledgment != newValue)
					{
						LoadSpan.CurrentAcknowledgment.SetState(LoadSpanState.Dirty);
					}
				}

				this.currentAcknowledgment = newValue;
				if ((object)this.currentAcknowledgment != null)
				{
					if (!ReferenceEquals(this.currentAcknowledgment.LoadSpan, LoadSpan.CurrentAcknowledgment))
					{
						LoadSpan.CurrentAcknowledgment.Merge(this.currentAcknowledgment.LoadSpan);
						// After this step the acknowledgment and this incident read and write the
						// same span object for its fields.
						this.currentAcknowledgment.SetLoadSpan(LoadSpan.CurrentAcknowledgment);
					}
					this.currentAcknowledgment.SetReadOnly();
				}
			}
		}
		#endregion

		#region CurrentApprovalCycle

		/// <summary>
		/// Gets the current "approval cycle" for this incident. The "approval cycle" is the ad-hoc approval process
		/// and must only be used on incidents that have the "IsCurrentApprovalCycleAdHoc" flag set.
		/// </summary>
		/// <value>The current approval cycle.</value>
		protected ApprovalCycle currentApprovalCycle;

		/// <summary>
		/// Gets or sets the current approval cycle (the notification escalation process). This value is set to null
		/// if the incident is not awaiting approval.
		/// </summary>
		public virtual ApprovalCycle CurrentApprovalCycle
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CurrentApprovalCycle.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.CurrentApprovalCycle.Load)
					{
						LogLazyLoad();
						LoadSpan.CurrentApprovalCycle.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// Reading this on an incident that is not awaiting approval returns an empty
				// read-only ApprovalCycle, not null.
				if ((object)currentApprovalCycle == null)
				{
					currentApprovalCycle = new ApprovalCycle();
					LoadSpan.CurrentApprovalCycle.Merge(currentApprovalCycle.LoadSpan);
					currentApprovalCycle.SetLoadSpan(LoadSpan.CurrentApprovalCycle);
					currentApprovalCycle.SetReadOnly();
				}

				return this.currentApprovalCycle;
			}
			set
			{
				this.VerifyIsEditable();

				ApprovalCycle newValue = value;

				if (IsLoading)
				{
					LoadSpan.CurrentApprovalCycle.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.CurrentApprovalCycle.State == LoadSpanState.NotLoaded || (object)this.currentApprovalCycle != newValue)
					{
						LoadSpan.CurrentApprovalCycle.SetState(LoadSpanState.Dirty);
					}
				}

				this.currentApprovalCycle = newValue;
				if ((object)this.currentApprovalCycle != null)
				{
					if (!ReferenceEquals(this.currentApprovalCycle.LoadSpan, LoadSpan.CurrentApprovalCycle))
					{
						LoadSpan.CurrentApprovalCycle.Merge(this.currentApprovalCycle.LoadSpan);
						// The same merge-then-rebind order as the other relations applies here.
						// Swapping the two steps would merge the span into itself.
						this.currentApprovalCycle.SetLoadSpan(LoadSpan.CurrentApprovalCycle);
					}
					this.currentApprovalCycle.SetReadOnly();
				}
			}
		}
		#endregion

		#region StaticEffectiveSla

		/// <summary>
		/// Stores the Static Effective Sla for this incident, meaning the *current* SLA (as in which
		/// SLA at this current time covers this incident).   As time passes and new SLAs are created,
		/// this non-changing SLA will be kept as a record of what was in place "now".   This value
		/// is used for auditing purposes.
		/// </summary>
		protected ServiceLevelAgreement staticEffectiveSla;

		/// <summary>
		/// Gets the static effective SLA, which is the "current" SLA. Generally you will want to use the
		/// <see cref="CurrentSlaMatrix" /> property instead. This property will always represent the current
		/// SLA based on this incidents issue level and customer. In other words, this will be an SLA that
		/// is correct and up to date but it's not meant to act as an assigned SLA. Assigned SLAs are
		/// part of the SLA matrix, and are accessible only through "CurrentSlaMatrix". This value is used
		/// for service reporting.
		/// </summary>
		/// <value>The static (current) sla. A newly constructed UNSAVED instance will return an empty SLA.</value>
		public virtual ServiceLevelAgreement StaticEffectiveSla
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.StaticEffectiveSla.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.StaticEffectiveSla.Load)
					{
						LogLazyLoad();
						LoadSpan.StaticEffectiveSla.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				// A new, unsaved incident never fills, so this returns an empty read-only SLA
				// until one is assigned.
				if ((object)staticEffectiveSla == null)
				{
					staticEffectiveSla = new ServiceLevelAgreement();
					LoadSpan.StaticEffectiveSla.Merge(staticEffectiveSla.LoadSpan);
					staticEffectiveSla.SetLoadSpan(LoadSpan.StaticEffectiveSla);
					staticEffectiveSla.SetReadOnly();
				}

				return this.staticEffectiveSla;
			}
			set
			{
				this.VerifyIsEditable();

				ServiceLevelAgreement newValue = value;

				if (IsLoading)
				{
					LoadSpan.StaticEffectiveSla.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.StaticEffectiveSla.State == LoadSpanState.NotLoaded || (object)this.staticEffectiveSla != newValue)
					{
						LoadSpan.StaticEffectiveSla.SetState(LoadSpanState.Dirty);
					}
				}

				this.staticEffectiveSla = newValue;
				if ((object)this.staticEffectiveSla != null)
				{
					if (!ReferenceEquals(this.staticEffectiveSla.LoadSpan, LoadSpan.StaticEffectiveSla))
					{
						LoadSpan.StaticEffectiveSla.Merge(this.staticEffectiveSla.LoadSpan);
						this.staticEffectiveSla.SetLoadSpan(LoadSpan.StaticEffectiveSla);
					}
					// Locked even when the incident is editable. The SLA is meant to be replaced
					// through this setter, not edited in place.
					this.staticEffectiveSla.SetReadOnly();
				}
			}
		}
		#endregion

		#region Impact

		/// <summary>
		/// Column Description: Issue impact level
		/// </summary>
		protected Impact impact;

		/// <summary>
		/// Gets or sets the impact (or "issue impact" in some languages) for this incident.
		/// </summary>
		/// <value>The impact.</value>
		/// <remarks>
		/// Column Description: Issue impact level
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Impact", true, false, 9)] 
		public virtual Impact Impact
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Impact.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Impact.Load)
					{
						LogLazyLoad();
						LoadSpan.Impact.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				if ((object)impact == null)
				{
					impact = new Impact();
					LoadSpan.Impact.Merge(impact.LoadSpan);
					impact.SetLoadSpan(LoadSpan.Impact);
					impact.SetReadOnly();
				}

				return this.impact;
			}
			set
			{
				this.VerifyIsEditable();

				Impact newValue = value;

				if (IsLoading)
				{
					LoadSpan.Impact.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Impact.State == LoadSpanState.NotLoaded || (object)this.impact != newValue)
					{
						LoadSpan.Impact.SetState(LoadSpanState.Dirty);
					}
				}

				this.impact = newValue;
				if ((object)this.impact != null)
				{
					if (!ReferenceEquals(this.impact.LoadSpan, LoadSpan.Impact))
					{
						LoadSpan.Impact.Merge(this.impact.LoadSpan);
						// The impact instance now shares this incident's span. If it is assigned
						// again, the ReferenceEquals check above skips the merge.
						this.impact.SetLoadSpan(LoadSpan.Impact);
					}
					this.impact.SetReadOnly();
				}
			}
		}
		#endregion

		#region Urgency

		/// <summary>
		/// Column Description: Special notification to expedite servicing this call
		/// </summary>
		protected Urgency urgency;

		/// <summary>
		/// Gets or sets the issue urgency for this incident.
		/// </summary>
		/// <value>The urgency.</value>
		/// <remarks>
		/// Column Description: Special notification to expedite servicing this call
		/// </remarks>
		[Fenvolia.cSupport.Services.Auditable("Urgency", true, false, 10)] 
		public virtual Urgency Urgency
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Urgency.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Urgency.Load)
					{
						LogLazyLoad();
						LoadSpan.Urgency.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				if ((object)urgency == null)
				{
					urgency = new Urgency();
					LoadSpan.Urgency.Merge(urgency.LoadSpan);
					urgency.SetLoadSpan(LoadSpan.Urgency);
					urgency.SetReadOnly();
				}

				return this.urgency;
			}
			set
			{
				this.VerifyIsEditable();

				Urgency newValue = value;

				if (IsLoading)
				{
					LoadSpan.Urgency.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Urgency.State == LoadSpanState.NotLoaded || (object)this.urgency != newValue)
					{
						LoadSpan.Urgency.SetState(LoadSpanState.Dirty);
					}
				}

				this.urgency = newValue;
				if ((object)this.urgency != null)
				{
					if (!ReferenceEquals(this.urgency.LoadSpan, LoadSpan.Urgency))
					{
						LoadSpan.Urgency.Merge(this.urgency.LoadSpan);
						// The urgency is rebound the same way. Its state is merged first so it is
						// not lost when its span is replaced.
						this.urgency.SetLoadSpan(LoadSpan.Urgency);
					}
					this.urgency.SetReadOnly();
				}
			}
		}
		#endregion

		#region EmailServerAccount

		/// <summary>
		/// Column Description: Team relationship field which will instruct support.Library what email account
		/// will be used as the originator of all inbound/outbound messages for a record. Values are respected during
		/// email notification processing events only. 
		/// </summary>
		protected EmailServerAccount emailServerAccount;

		/// <summary>
		/// Gets or sets the email server account object.
		/// </summary>
		/// <value>The email server account.</value>
		/// <remarks>
		/// Column Description: Team relationship field which will instruct support.Library what email account
		/// will be used as the originator of all inbound/outbound messages for a record. Values are respected during
		/// email notification processing events only. 
		/// </remarks>
		public virtual EmailServerAccount EmailServerAccount
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.EmailServerAccount.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.EmailServerAccount.Load)
					{
						LogLazyLoad();
						LoadSpan.EmailServerAccount.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				if ((object)emailServerAccount == null)
				{
					emailServerAccount = new EmailServerAccount();
					LoadSpan.EmailServerAccount.Merge(emailServerAccount.LoadSpan);
					emailServerAccount.SetLoadSpan(LoadSpan.EmailServerAccount);
					emailServerAccount.SetReadOnly();
				}

				return this.emailServerAccount;
			}
			set
			{
				this.VerifyIsEditable();

				EmailServerAccount newValue = value;

				if (IsLoading)
				{
					LoadSpan.EmailServerAccount.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.EmailServerAccount.State == LoadSpanState.NotLoaded || (object)this.emailServerAccount != newValue)
					{
						LoadSpan.EmailServerAccount.SetState(LoadSpanState.Dirty);
					}
				}

				this.emailServerAccount = newValue;
				if ((object)this.emailServerAccount != null)
				{
					if (!ReferenceEquals(this.emailServerAccount.LoadSpan, LoadSpan.EmailServerAccount))
					{
						LoadSpan.EmailServerAccount.Merge(this.emailServerAccount.LoadSpan);
						this.emailServerAccount.SetLoadSpan(LoadSpan.EmailServerAccount);
					}
					// The account becomes read-only through this assignment, even when it was
					// editable before.
					this.emailServerAccount.SetReadOnly();
				}
			}
		}
		#endregion

		#region ServiceContract

		/// <summary>
		/// Column Description: The service contract for this incident
		/// </summary>
		protected ServiceContract serviceContract;

		/// <summary>
		/// Gets or sets the incident's service contract.
		/// </summary>
		/// <value>The service contract.</value>
		/// <remarks>
		/// Column Description: The service contract for this incident
		/// </remarks>
		public virtual ServiceContract ServiceContract
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ServiceContract.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ServiceContract.Load)
					{
						LogLazyLoad();
						LoadSpan.ServiceContract.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill((Incident)this);
				}

				if ((object)serviceContract == null)
				{
					serviceContract = new ServiceContract();
					LoadSpan.ServiceContract.Merge(serviceContract.LoadSpan);
					serviceContract.SetLoadSpan(LoadSpan.ServiceContract);
					serviceContract.SetReadOnly();
				}

				return this.serviceContract;
			}
			set
			{
				this.VerifyIsEditable();

				ServiceContract newValue = value;

				if (IsLoading)
				{
					LoadSpan.ServiceContract.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.ServiceContract.State == LoadSpanState.NotLoaded || (object)this.serviceContract != newValue)
					{
						LoadSpan.ServiceContract.SetState(LoadSpanState.Dirty);
					}
				}

				this.serviceContract = newValue;
				if ((object)this.serviceContract != null)
				{
					if (!ReferenceEquals(this.serviceContract.LoadSpan, LoadSpan.ServiceContract))
					{
						LoadSpan.ServiceContract.Merge(this.serviceContract.LoadSpan);
						this.serviceContract.SetLoadSpan(LoadSpan.ServiceContract);
					}
					// Null is accepted and marks the property Dirty outside loading. The next read
					// then returns an empty read-only ServiceContract.
					this.serviceContract.SetReadOnly();
				}
			}
		}
		#endregion

		#region SetReadOnly
		/// <summary>
		/// This replaces the span reference outright, without the Merge step the relation setters
		/// use. Any state held in the previous span no longer applies to this incident. Linked
		/// entities are given a parent-owned span this way, as the relation setters in this class
		/// do with their own children.
		/// </summary>
		internal void SetLoadSpan(IncidentLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				// Null is rejected because every property reads the span unguarded once the
				// constructor has run.
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// This locks the incident and then every linked entity it already holds.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			// The fields are read directly, not through the properties. Locking therefore never
			// starts a lazy fill or creates placeholders. Children that are still null are
			// skipped, and placeholders the getters create later lock themselves when they are
			// made.
			if ((object)this.assignee != null) { this.assignee.SetReadOnly();}
			if ((object)this.previousAssignee != null) { this.previousAssignee.SetReadOnly();}
			if ((object)this.author != null) { this.author.SetReadOnly();}
			if ((object)this.modifiedBy != null) { this.modifiedBy.SetReadOnly();}
			if ((object)this.closedBy != null) { this.closedBy.SetReadOnly();}
			if ((object)this.customer != null) { this.customer.SetReadOnly();}
			if ((object)this.company != null) { this.company.SetReadOnly();}
			if ((object)this.category != null) { this.category.SetReadOnly();}
			if ((object)this.group != null) { this.group.SetReadOnly();}
			if ((object)this.template != null) { this.template.SetReadOnly();}
			if ((object)this.status != null) { this.status.SetReadOnly();}
			if ((object)this.currentSlaMatrix != null) { this.currentSlaMatrix.SetReadOnly();}
			if ((object)this.currentAcknowledgment != null) { this.currentAcknowledgment.SetReadOnly();}
			if ((object)this.currentApprovalCycle != null) { this.currentApprovalCycle.SetReadOnly();}
			if ((object)this.staticEffectiveSla != null) { this.staticEffectiveSla.SetReadOnly();}
			if ((object)this.impact != null) { this.impact.SetReadOnly();}
			if ((object)this.urgency != null) { this.urgency.SetReadOnly();}
			if ((object)this.emailServerAccount != null) { this.emailServerAccount.SetReadOnly();}
			if ((object)this.serviceContract != null) { this.serviceContract.SetReadOnly();}
		}
		#endregion
	}
}
