/*
 * Holds a change template's values and loads them on demand, tracking the load state of each field
 * in a ChangeTemplateLoadSpan. Each property getter checks its slot in that span and, for an
 * existing entity that is not mid-load, calls ChangeTemplateService.Fill before it returns the
 * backing field. Each setter first calls VerifyIsEditable, then marks its slot Loaded while the
 * entity is loading, or Dirty when the value is new or the slot was never loaded. Properties that
 * hold related entities also bind each child to the matching slot of this span and mark it
 * read-only. SetReadOnly repeats that marking across all children already held.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// The getters pass `this as ChangeTemplate`, so lazy loading hands the service a non-null
	/// entity only when the runtime instance is a ChangeTemplate.
	/// </summary>
	public abstract class ChangeTemplateBase : EntityBase
	{
		
		/// <summary>
		/// Chains to identifier 0 and then to a null span, so a parameterless instance ends up with
		/// a fresh span built from false.
		/// </summary>
		public ChangeTemplateBase()
			: this(0)
		{}
		
		public ChangeTemplateBase(int identifier)
			:this(identifier, null)
		{	}
		
		/// <summary>
		/// The identifier goes to EntityBase, and the span argument decides how this entity's own
		/// span is created.
		/// </summary>
		public ChangeTemplateBase(int identifier, ChangeTemplateLoadSpan changeTemplateLoadSpan)
			: base(identifier)
		{
			if (changeTemplateLoadSpan == null)
			{
				// With no span given, a fresh span is built from false.
				loadSpan = new ChangeTemplateLoadSpan(false);
			}
			else
			{
				// A non-null argument goes to a ChangeTemplateLoadSpan constructor, so this entity
				// holds a new span instance rather than the caller's reference. SetLoadSpan, by
				// contrast, stores the reference itself.
				loadSpan = new ChangeTemplateLoadSpan(changeTemplateLoadSpan);
			}
		}
		/// <summary>
		/// String fields start as String.Empty, and the setters turn null into String.Empty, so a
		/// string getter does not return null while only the setters write these fields.
		/// </summary>
		protected string name = String.Empty;
		protected string reason = String.Empty;
		protected string description = String.Empty;
		protected string results = String.Empty;
		/// <summary>
		/// `new bool()` and `new int()` give false and 0, the same values these fields would have
		/// without an initializer.
		/// </summary>
		protected bool availableToCustomers = new bool();
		protected bool availableToReps = new bool();
		protected bool displayCallScript = new bool();
		protected int defaultScheduledImplementationInterval = new int();
		protected int defaultReviewInterval = new int();
		protected int defaultDueInterval = new int();
		protected bool isWorkflowTemplate = new bool();
		/// <summary>
		/// Guid.Empty is the starting value until the field is set or filled.
		/// </summary>
		protected System.Guid guid = System.Guid.Empty;
		protected string header = String.Empty;
		protected string footer = String.Empty;
		protected bool appendText = new bool();
		/// <summary>
		/// The two enum fields start at -1 cast to the enum type, not at the enum's default of
		/// zero.
		/// </summary>
		protected IncidentRouteMethod routeMethod = (IncidentRouteMethod) (-1);
		protected DefaultAssignee defaultAssigneeOption = (DefaultAssignee) (-1);
		/// <summary>
		/// Related-entity fields start as null. Their getters replace null with an empty
		/// placeholder on read, so null shows in the field but never through the property.
		/// </summary>
		protected UrgencyImpactMapping defaultMapping = null;
		protected ChangeStatus defaultStatus = null;
		protected CustomChangeType defaultChangeType = null;
		protected SupportRepresentative assignee = null;
		protected Group assigneeGroup = null;
		protected ServiceLevelAgreement serviceLevelAgreement = null;
		protected Category category = null;
		protected Group loadBalancedRouteGroup = null;
		protected Location loadBalancedRouteLocation = null;
		/// <summary>
		/// Per-field load state. Properties read it through LoadSpan but write the Load flags
		/// straight to this field.
		/// </summary>
		private ChangeTemplateLoadSpan loadSpan;
		public ChangeTemplateLoadSpan LoadSpan
		{
			get
			{
				// Rebuilds a span from false if the field is null, so callers of LoadSpan always
				// get a non-null span.
				if (loadSpan == null) loadSpan = new ChangeTemplateLoadSpan(false);
				return loadSpan;
			}
		}
		
		public virtual string Name
		{
			get
			{
				// Lazy loading runs only for an entity that is neither new nor currently loading
				// and whose Name slot is still NotLoaded. A new entity, or one in the middle of
				// being filled, just gets the field.
				if (!IsLoading && !IsNew && LoadSpan.Name.State == LoadSpanState.NotLoaded)
				{
					// On the first request for a slot, the access is logged and the slot's Load
					// flag is raised. Later reads while the slot is still NotLoaded find the flag
					// set, so they skip logging but still call Fill again.
					if (!LoadSpan.Name.Load)
					{
						LogLazyLoad();
						loadSpan.Name.Load = true;
					}
					// Fill receives the whole entity, not the single field. The getter then
					// returns whatever `name` holds once that call returns.
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				// If Fill leaves the field untouched, the starting String.Empty is what comes
				// back.
				return name;
			}
			set
			{
				// Runs before the span or the field is changed.
				VerifyIsEditable();
				// Null becomes String.Empty and anything else is trimmed. For example, "  Reset  "
				// is stored as "Reset", and this trimmed value is the one compared with the
				// current field.
				string newValue = value == null ? String.Empty : value.Trim();
				// While loading, any assigned value marks the slot Loaded. Otherwise the slot
				// turns Dirty if it was NotLoaded, even for an equal value, or if the trimmed
				// value differs. With "Reset" already Loaded, assigning " Reset " leaves the state
				// unchanged. Outside loading the state is only ever raised to Dirty, so restoring
				// the old value does not clear it.
				if (IsLoading)
					LoadSpan.Name.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.Name.State == LoadSpanState.NotLoaded || name != newValue)
					LoadSpan.Name.SetState(LoadSpanState.Dirty);
				// The field is written after the state update, so the inequality test above
				// compares against the old value.
				name = newValue;
			}
		}
		
		/// <summary>
		/// Same lazy loading, trimming and dirty tracking as Name, applied to the Reason slot.
		/// </summary>
		public virtual string Reason
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Reason.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Reason.Load)
					{
						LogLazyLoad();
						loadSpan.Reason.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return reason;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
					LoadSpan.Reason.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.Reason.State == LoadSpanState.NotLoaded || reason != newValue)
					LoadSpan.Reason.SetState(LoadSpanState.Dirty);
				reason = newValue;
			}
		}
		
		/// <summary>
		/// Same pattern as Name for the Description slot, with null stored as String.Empty.
		/// </summary>
		public virtual string Description
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Description.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Description.Load)
					{
						LogLazyLoad();
						loadSpan.Description.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return description;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
					LoadSpan.Description.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.Description.State == LoadSpanState.NotLoaded || description != newValue)
					LoadSpan.Description.SetState(LoadSpanState.Dirty);
				description = newValue;
			}
		}
		
		/// <summary>
		/// Same pattern as Name for the Results slot.
		/// </summary>
		public virtual string Results
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Results.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Results.Load)
					{
						LogLazyLoad();
						loadSpan.Results.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return results;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
					LoadSpan.Results.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.Results.State == LoadSpanState.NotLoaded || results != newValue)
					LoadSpan.Results.SetState(LoadSpanState.Dirty);
				results = newValue;
			}
		}
		
		/// <summary>
		/// Value-type properties follow the same pattern without normalization. The value is stored
		/// as given and the Dirty test is a plain inequality, so assigning false to a NotLoaded
		/// slot outside loading still marks it Dirty.
		/// </summary>
		public virtual bool AvailableToCustomers
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AvailableToCustomers.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.AvailableToCustomers.Load)
					{
						LogLazyLoad();
						loadSpan.AvailableToCustomers.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return availableToCustomers;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;
				if (IsLoading)
					LoadSpan.AvailableToCustomers.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.AvailableToCustomers.State == LoadSpanState.NotLoaded || availableToCustomers != newValue)
					LoadSpan.AvailableToCustomers.SetState(LoadSpanState.Dirty);
				availableToCustomers = newValue;
			}
		}
		
		public virtual bool AvailableToReps
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AvailableToReps.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.AvailableToReps.Load)
					{
						LogLazyLoad();
						loadSpan.AvailableToReps.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return availableToReps;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;
				if (IsLoading)
					LoadSpan.AvailableToReps.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.AvailableToReps.State == LoadSpanState.NotLoaded || availableToReps != newValue)
					LoadSpan.AvailableToReps.SetState(LoadSpanState.Dirty);
				availableToReps = newValue;
			}
		}
		
		public virtual bool DisplayCallScript
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DisplayCallScript.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.DisplayCallScript.Load)
					{
						LogLazyLoad();
						loadSpan.DisplayCallScript.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return displayCallScript;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;
				if (IsLoading)
					LoadSpan.DisplayCallScript.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.DisplayCallScript.State == LoadSpanState.NotLoaded || displayCallScript != newValue)
					LoadSpan.DisplayCallScript.SetState(LoadSpanState.Dirty);
				displayCallScript = newValue;
			}
		}
		
		/// <summary>
		/// Interval values are stored as given. No range check is made here, so zero or negative
		/// numbers pass through unchanged.
		/// </summary>
		public virtual int DefaultScheduledImplementationInterval
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultScheduledImplementationInterval.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.DefaultScheduledImplementationInterval.Load)
					{
						LogLazyLoad();
						loadSpan.DefaultScheduledImplementationInterval.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return defaultScheduledImplementationInterval;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if (IsLoading)
					LoadSpan.DefaultScheduledImplementationInterval.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.DefaultScheduledImplementationInterval.State == LoadSpanState.NotLoaded || defaultScheduledImplementationInterval != newValue)
					LoadSpan.DefaultScheduledImplementationInterval.SetState(LoadSpanState.Dirty);
				defaultScheduledImplementationInterval = newValue;
			}
		}
		
		/// <summary>
		/// Same unchecked int handling as DefaultScheduledImplementationInterval, for the review
		/// interval slot.
		/// </summary>
		public virtual int DefaultReviewInterval
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultReviewInterval.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.DefaultReviewInterval.Load)
					{
						LogLazyLoad();
						loadSpan.DefaultReviewInterval.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return defaultReviewInterval;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if (IsLoading)
					LoadSpan.DefaultReviewInterval.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.DefaultReviewInterval.State == LoadSpanState.NotLoaded || defaultReviewInterval != newValue)
					LoadSpan.DefaultReviewInterval.SetState(LoadSpanState.Dirty);
				defaultReviewInterval = newValue;
			}
		}
		
		/// <summary>
		/// Same unchecked int handling, for the due interval slot.
		/// </summary>
		public virtual int DefaultDueInterval
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultDueInterval.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.DefaultDueInterval.Load)
					{
						LogLazyLoad();
						loadSpan.DefaultDueInterval.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return defaultDueInterval;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if (IsLoading)
					LoadSpan.DefaultDueInterval.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.DefaultDueInterval.State == LoadSpanState.NotLoaded || defaultDueInterval != newValue)
					LoadSpan.DefaultDueInterval.SetState(LoadSpanState.Dirty);
				defaultDueInterval = newValue;
			}
		}
		
		public virtual bool IsWorkflowTemplate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IsWorkflowTemplate.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.IsWorkflowTemplate.Load)
					{
						LogLazyLoad();
						loadSpan.IsWorkflowTemplate.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return isWorkflowTemplate;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;
				if (IsLoading)
					LoadSpan.IsWorkflowTemplate.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.IsWorkflowTemplate.State == LoadSpanState.NotLoaded || isWorkflowTemplate != newValue)
					LoadSpan.IsWorkflowTemplate.SetState(LoadSpanState.Dirty);
				isWorkflowTemplate = newValue;
			}
		}
		
		/// <summary>
		/// Guid.Empty is accepted like any other value. Assigning Guid.Empty to a Loaded slot that
		/// already holds Guid.Empty leaves the slot clean.
		/// </summary>
		public virtual System.Guid Guid
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Guid.Load)
					{
						LogLazyLoad();
						loadSpan.Guid.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return guid;
			}
			set
			{
				VerifyIsEditable();
				System.Guid newValue = value;
				if (IsLoading)
					LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.Guid.State == LoadSpanState.NotLoaded || guid != newValue)
					LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				guid = newValue;
			}
		}
		
		/// <summary>
		/// Header and Footer trim their input and map null to String.Empty, the same as Name.
		/// </summary>
		public virtual string Header
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Header.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Header.Load)
					{
						LogLazyLoad();
						loadSpan.Header.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return header;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
					LoadSpan.Header.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.Header.State == LoadSpanState.NotLoaded || header != newValue)
					LoadSpan.Header.SetState(LoadSpanState.Dirty);
				header = newValue;
			}
		}
		
		public virtual string Footer
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Footer.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Footer.Load)
					{
						LogLazyLoad();
						loadSpan.Footer.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return footer;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
					LoadSpan.Footer.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.Footer.State == LoadSpanState.NotLoaded || footer != newValue)
					LoadSpan.Footer.SetState(LoadSpanState.Dirty);
				footer = newValue;
			}
		}
		
		/// <summary>
		/// Stored as given, with the same Loaded and Dirty rules as the other flags.
		/// </summary>
		public virtual bool AppendText
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AppendText.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.AppendText.Load)
					{
						LogLazyLoad();
						loadSpan.AppendText.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return appendText;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;
				if (IsLoading)
					LoadSpan.AppendText.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.AppendText.State == LoadSpanState.NotLoaded || appendText != newValue)
					LoadSpan.AppendText.SetState(LoadSpanState.Dirty);
				appendText = newValue;
			}
		}
		
		/// <summary>
		/// Any IncidentRouteMethod value is stored without validation, including numbers with no
		/// named member, such as the starting -1.
		/// </summary>
		public virtual IncidentRouteMethod RouteMethod
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.RouteMethod.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.RouteMethod.Load)
					{
						LogLazyLoad();
						loadSpan.RouteMethod.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return routeMethod;
			}
			set
			{
				VerifyIsEditable();
				IncidentRouteMethod newValue = value;
				if (IsLoading)
					LoadSpan.RouteMethod.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.RouteMethod.State == LoadSpanState.NotLoaded || routeMethod != newValue)
					LoadSpan.RouteMethod.SetState(LoadSpanState.Dirty);
				routeMethod = newValue;
			}
		}
		
		/// <summary>
		/// Same unvalidated enum handling as RouteMethod, for the DefaultAssigneeOption slot.
		/// </summary>
		public virtual DefaultAssignee DefaultAssigneeOption
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultAssigneeOption.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.DefaultAssigneeOption.Load)
					{
						LogLazyLoad();
						loadSpan.DefaultAssigneeOption.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				return defaultAssigneeOption;
			}
			set
			{
				VerifyIsEditable();
				DefaultAssignee newValue = value;
				if (IsLoading)
					LoadSpan.DefaultAssigneeOption.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.DefaultAssigneeOption.State == LoadSpanState.NotLoaded || defaultAssigneeOption != newValue)
					LoadSpan.DefaultAssigneeOption.SetState(LoadSpanState.Dirty);
				defaultAssigneeOption = newValue;
			}
		}
		
		public virtual UrgencyImpactMapping DefaultMapping
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultMapping.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.DefaultMapping.Load)
					{
						LogLazyLoad();
						loadSpan.DefaultMapping.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				// After the lazy-load step, a field that is still null is replaced by a new, empty
				// UrgencyImpactMapping, so this getter never returns null. Reading it assigns the
				// field as a side effect, without marking the slot Dirty.
				if (defaultMapping == null)
				{
					defaultMapping = new UrgencyImpactMapping();
					// The placeholder's own span is merged into this template's DefaultMapping
					// slot before the placeholder is pointed at that slot. From then on, the two
					// share one span.
					LoadSpan.DefaultMapping.Merge(defaultMapping.LoadSpan);
					defaultMapping.SetLoadSpan(LoadSpan.DefaultMapping);
					// The placeholder is marked read-only, like any mapping assigned through the
					// setter.
					defaultMapping.SetReadOnly();
				}
				return defaultMapping;
			}
			set
			{
				VerifyIsEditable();
				UrgencyImpactMapping newValue = value;
				// Dirty detection uses `!=`. For a NotLoaded slot outside loading, even assigning
				// null marks the slot Dirty.
				if (IsLoading)
					LoadSpan.DefaultMapping.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.DefaultMapping.State == LoadSpanState.NotLoaded || defaultMapping != newValue)
					LoadSpan.DefaultMapping.SetState(LoadSpanState.Dirty);
				defaultMapping = newValue;
				// Null is stored as is, and the getter swaps it for a placeholder on the next
				// read.
				if (defaultMapping != null)
				{
					// Merge and rebind happen only when the incoming entity does not already use
					// this template's slot. Reassigning a child that is already bound here skips
					// the merge.
					if (defaultMapping.LoadSpan != LoadSpan.DefaultMapping)
					{
						LoadSpan.DefaultMapping.Merge(defaultMapping.LoadSpan);
						defaultMapping.SetLoadSpan(LoadSpan.DefaultMapping);
					}
					// Every entity stored here is marked read-only, whether or not it was just
					// rebound.
					defaultMapping.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Same placeholder, span-sharing and read-only handling as DefaultMapping, applied to the
		/// DefaultStatus slot.
		/// </summary>
		public virtual ChangeStatus DefaultStatus
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultStatus.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.DefaultStatus.Load)
					{
						LogLazyLoad();
						loadSpan.DefaultStatus.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				if (defaultStatus == null)
				{
					defaultStatus = new ChangeStatus();
					LoadSpan.DefaultStatus.Merge(defaultStatus.LoadSpan);
					defaultStatus.SetLoadSpan(LoadSpan.DefaultStatus);
					defaultStatus.SetReadOnly();
				}
				return defaultStatus;
			}
			set
			{
				VerifyIsEditable();
				ChangeStatus newValue = value;
				if (IsLoading)
					LoadSpan.DefaultStatus.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.DefaultStatus.State == LoadSpanState.NotLoaded || defaultStatus != newValue)
					LoadSpan.DefaultStatus.SetState(LoadSpanState.Dirty);
				defaultStatus = newValue;
				if (defaultStatus != null)
				{
					if (defaultStatus.LoadSpan != LoadSpan.DefaultStatus)
					{
						LoadSpan.DefaultStatus.Merge(defaultStatus.LoadSpan);
						defaultStatus.SetLoadSpan(LoadSpan.DefaultStatus);
					}
					defaultStatus.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Same placeholder, span-sharing and read-only handling as DefaultMapping, applied to the
		/// DefaultChangeType slot.
		/// </summary>
		public virtual CustomChangeType DefaultChangeType
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultChangeType.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.DefaultChangeType.Load)
					{
						LogLazyLoad();
						loadSpan.DefaultChangeType.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				if (defaultChangeType == null)
				{
					defaultChangeType = new CustomChangeType();
					LoadSpan.DefaultChangeType.Merge(defaultChangeType.LoadSpan);
					defaultChangeType.SetLoadSpan(LoadSpan.DefaultChangeType);
					defaultChangeType.SetReadOnly();
				}
				return defaultChangeType;
			}
			set
			{
				VerifyIsEditable();
				CustomChangeType newValue = value;
				if (IsLoading)
					LoadSpan.DefaultChangeType.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.DefaultChangeType.State == LoadSpanState.NotLoaded || defaultChangeType != newValue)
					LoadSpan.DefaultChangeType.SetState(LoadSpanState.Dirty);
				defaultChangeType = newValue;
				if (defaultChangeType != null)
				{
					if (defaultChangeType.LoadSpan != LoadSpan.DefaultChangeType)
					{
						LoadSpan.DefaultChangeType.Merge(defaultChangeType.LoadSpan);
						defaultChangeType.SetLoadSpan(LoadSpan.DefaultChangeType);
					}
					defaultChangeType.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Same handling as DefaultMapping. An unset assignee reads back as an empty, read-only
		/// SupportRepresentative bound to the Assignee slot.
		/// </summary>
		public virtual SupportRepresentative Assignee
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Assignee.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Assignee.Load)
					{
						LogLazyLoad();
						loadSpan.Assignee.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				if (assignee == null)
				{
					assignee = new SupportRepresentative();
					LoadSpan.Assignee.Merge(assignee.LoadSpan);
					assignee.SetLoadSpan(LoadSpan.Assignee);
					assignee.SetReadOnly();
				}
				return assignee;
			}
			set
			{
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				if (IsLoading)
					LoadSpan.Assignee.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.Assignee.State == LoadSpanState.NotLoaded || assignee != newValue)
					LoadSpan.Assignee.SetState(LoadSpanState.Dirty);
				assignee = newValue;
				if (assignee != null)
				{
					if (assignee.LoadSpan != LoadSpan.Assignee)
					{
						LoadSpan.Assignee.Merge(assignee.LoadSpan);
						assignee.SetLoadSpan(LoadSpan.Assignee);
					}
					assignee.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Same handling as DefaultMapping, using the AssigneeGroup slot.
		/// </summary>
		public virtual Group AssigneeGroup
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssigneeGroup.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.AssigneeGroup.Load)
					{
						LogLazyLoad();
						loadSpan.AssigneeGroup.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				if (assigneeGroup == null)
				{
					assigneeGroup = new Group();
					LoadSpan.AssigneeGroup.Merge(assigneeGroup.LoadSpan);
					assigneeGroup.SetLoadSpan(LoadSpan.AssigneeGroup);
					assigneeGroup.SetReadOnly();
				}
				return assigneeGroup;
			}
			set
			{
				VerifyIsEditable();
				Group newValue = value;
				if (IsLoading)
					LoadSpan.AssigneeGroup.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.AssigneeGroup.State == LoadSpanState.NotLoaded || assigneeGroup != newValue)
					LoadSpan.AssigneeGroup.SetState(LoadSpanState.Dirty);
				assigneeGroup = newValue;
				if (assigneeGroup != null)
				{
					if (assigneeGroup.LoadSpan != LoadSpan.AssigneeGroup)
					{
						LoadSpan.AssigneeGroup.Merge(assigneeGroup.LoadSpan);
						assigneeGroup.SetLoadSpan(LoadSpan.AssigneeGroup);
					}
					assigneeGroup.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Same handling as DefaultMapping, for the ServiceLevelAgreement slot. The property shares
		/// its type's name, so inside this class `new ServiceLevelAgreement()` still resolves to
		/// the type.
		/// </summary>
		public virtual ServiceLevelAgreement ServiceLevelAgreement
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ServiceLevelAgreement.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ServiceLevelAgreement.Load)
					{
						LogLazyLoad();
						loadSpan.ServiceLevelAgreement.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				if (serviceLevelAgreement == null)
				{
					serviceLevelAgreement = new ServiceLevelAgreement();
					LoadSpan.ServiceLevelAgreement.Merge(serviceLevelAgreement.LoadSpan);
					serviceLevelAgreement.SetLoadSpan(LoadSpan.ServiceLevelAgreement);
					serviceLevelAgreement.SetReadOnly();
				}
				return serviceLevelAgreement;
			}
			set
			{
				VerifyIsEditable();
				ServiceLevelAgreement newValue = value;
				if (IsLoading)
					LoadSpan.ServiceLevelAgreement.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.ServiceLevelAgreement.State == LoadSpanState.NotLoaded || serviceLevelAgreement != newValue)
					LoadSpan.ServiceLevelAgreement.SetState(LoadSpanState.Dirty);
				serviceLevelAgreement = newValue;
				if (serviceLevelAgreement != null)
				{
					if (serviceLevelAgreement.LoadSpan != LoadSpan.ServiceLevelAgreement)
					{
						LoadSpan.ServiceLevelAgreement.Merge(serviceLevelAgreement.LoadSpan);
						serviceLevelAgreement.SetLoadSpan(LoadSpan.ServiceLevelAgreement);
					}
					serviceLevelAgreement.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Same handling as DefaultMapping, for the Category slot, with the same shared type and
		/// property name as ServiceLevelAgreement.
		/// </summary>
		public virtual Category Category
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Category.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Category.Load)
					{
						LogLazyLoad();
						loadSpan.Category.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				if (category == null)
				{
					category = new Category();
					LoadSpan.Category.Merge(category.LoadSpan);
					category.SetLoadSpan(LoadSpan.Category);
					category.SetReadOnly();
				}
				return category;
			}
			set
			{
				VerifyIsEditable();
				Category newValue = value;
				if (IsLoading)
					LoadSpan.Category.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.Category.State == LoadSpanState.NotLoaded || category != newValue)
					LoadSpan.Category.SetState(LoadSpanState.Dirty);
				category = newValue;
				if (category != null)
				{
					if (category.LoadSpan != LoadSpan.Category)
					{
						LoadSpan.Category.Merge(category.LoadSpan);
						category.SetLoadSpan(LoadSpan.Category);
					}
					category.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Uses the same Group type as AssigneeGroup but a separate slot and field, so the two
		/// groups load, become Dirty and get placeholders independently.
		/// </summary>
		public virtual Group LoadBalancedRouteGroup
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.LoadBalancedRouteGroup.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.LoadBalancedRouteGroup.Load)
					{
						LogLazyLoad();
						loadSpan.LoadBalancedRouteGroup.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				if (loadBalancedRouteGroup == null)
				{
					// This placeholder is distinct from any placeholder created by AssigneeGroup.
					loadBalancedRouteGroup = new Group();
					LoadSpan.LoadBalancedRouteGroup.Merge(loadBalancedRouteGroup.LoadSpan);
					loadBalancedRouteGroup.SetLoadSpan(LoadSpan.LoadBalancedRouteGroup);
					loadBalancedRouteGroup.SetReadOnly();
				}
				return loadBalancedRouteGroup;
			}
			set
			{
				VerifyIsEditable();
				Group newValue = value;
				if (IsLoading)
					LoadSpan.LoadBalancedRouteGroup.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.LoadBalancedRouteGroup.State == LoadSpanState.NotLoaded || loadBalancedRouteGroup != newValue)
					LoadSpan.LoadBalancedRouteGroup.SetState(LoadSpanState.Dirty);
				loadBalancedRouteGroup = newValue;
				if (loadBalancedRouteGroup != null)
				{
					if (loadBalancedRouteGroup.LoadSpan != LoadSpan.LoadBalancedRouteGroup)
					{
						LoadSpan.LoadBalancedRouteGroup.Merge(loadBalancedRouteGroup.LoadSpan);
						loadBalancedRouteGroup.SetLoadSpan(LoadSpan.LoadBalancedRouteGroup);
					}
					loadBalancedRouteGroup.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Same handling as DefaultMapping, for the LoadBalancedRouteLocation slot.
		/// </summary>
		public virtual Location LoadBalancedRouteLocation
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.LoadBalancedRouteLocation.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.LoadBalancedRouteLocation.Load)
					{
						LogLazyLoad();
						loadSpan.LoadBalancedRouteLocation.Load = true;
					}
					ChangeTemplateService.Fill(this as ChangeTemplate);
				}
				if (loadBalancedRouteLocation == null)
				{
					loadBalancedRouteLocation = new Location();
					LoadSpan.LoadBalancedRouteLocation.Merge(loadBalancedRouteLocation.LoadSpan);
					loadBalancedRouteLocation.SetLoadSpan(LoadSpan.LoadBalancedRouteLocation);
					loadBalancedRouteLocation.SetReadOnly();
				}
				return loadBalancedRouteLocation;
			}
			set
			{
				VerifyIsEditable();
				Location newValue = value;
				if (IsLoading)
					LoadSpan.LoadBalancedRouteLocation.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.LoadBalancedRouteLocation.State == LoadSpanState.NotLoaded || loadBalancedRouteLocation != newValue)
					LoadSpan.LoadBalancedRouteLocation.SetState(LoadSpanState.Dirty);
				loadBalancedRouteLocation = newValue;
				if (loadBalancedRouteLocation != null)
				{
					if (loadBalancedRouteLocation.LoadSpan != LoadSpan.LoadBalancedRouteLocation)
					{
						LoadSpan.LoadBalancedRouteLocation.Merge(loadBalancedRouteLocation.LoadSpan);
						loadBalancedRouteLocation.SetLoadSpan(LoadSpan.LoadBalancedRouteLocation);
					}
					loadBalancedRouteLocation.SetReadOnly();
				}
			}
		}
		
		/// <summary>
		/// Replaces this entity's span with the given instance. Null is rejected with
		/// ArgumentNullException, which leaves the current span in place.
		/// </summary>
		internal void SetLoadSpan(ChangeTemplateLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			// Stores the reference itself, unlike the constructor, so this entity and whoever
			// passed the span then work on the same span object.
			this.loadSpan = loadSpan;
		}
		
		/// <summary>
		/// Marks this entity read-only through EntityBase, then marks each related entity it
		/// currently holds.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			// Null fields are skipped here. Placeholders that a getter creates later mark
			// themselves read-only when they are created.
			if(defaultMapping != null)
			{
				defaultMapping.SetReadOnly();
			}
			if(defaultStatus != null)
			{
				defaultStatus.SetReadOnly();
			}
			if(defaultChangeType != null)
			{
				defaultChangeType.SetReadOnly();
			}
			if(assignee != null)
			{
				assignee.SetReadOnly();
			}
			if(assigneeGroup != null)
			{
				assigneeGroup.SetReadOnly();
			}
			if(serviceLevelAgreement != null)
			{
				serviceLevelAgreement.SetReadOnly();
			}
			if(category != null)
			{
				category.SetReadOnly();
			}
			if(loadBalancedRouteGroup != null)
			{
				loadBalancedRouteGroup.SetReadOnly();
			}
			if(loadBalancedRouteLocation != null)
			{
				loadBalancedRouteLocation.SetReadOnly();
			}
		}
	}
}
